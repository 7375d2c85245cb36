namespace lorlavan.src.Engine
{
    /// <summary>
    /// Single-character lesson, shown by CViewLesson1 with the controller made here.
    /// </summary>
    public class CLessonDescription1 : CLessonDescription
    {
        public CLessonDescription1(string content, CInfoPanel infoPanel, int type)
            : base(content, infoPanel, type)
        {
            mLessonController = GetController();
            mLessonController.Init(0, "", this);
        }

        public override CLessonController GetController()
        {
            return new CLessonController1();
        }
    }
}
