namespace lorlavan.src.Engine
{
    /// <summary>
    /// Level 4 that goes on to the next instruction by itself after a correct attempt.
    /// </summary>
    public class CLessonController41 : CLessonController4
    {
        protected override void StopInputControl(bool showResult)
        {
            base.StopInputControl(showResult);
            if (mCorrect)
                NextInstruction();
        }
    }
}
