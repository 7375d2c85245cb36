namespace lorlavan.src.LogIn
{
    /// <summary>
    /// Progress in a lesson: CurrentMode is the mode slot the user is at (1..3, 0 when all are
    /// done); each slot holds a mode: 1 lesson, 2 auto_lesson, 3 test_run.
    /// </summary>
    public class CLessonProgressModeInfo
    {
        public int CurrentMode { get; set; }
        public int FirstMode { get; set; }
        public int SecondMode { get; set; }
        public int ThirdMode { get; set; }
    }
}
