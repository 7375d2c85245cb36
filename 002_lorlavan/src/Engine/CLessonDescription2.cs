/*
 * Describes the scrolling-text lesson. It hands out a new CLessonController2 as its controller
 * and, once the base has parsed the content, reads the earlier typed text from the typed
 * parameter, which is empty when that parameter is missing.
 */
namespace lorlavan.src.Engine
{
    /// <summary>
    /// Scrolling-text lesson: parameter "m" is its line count, "typed" the text typed earlier.
    /// </summary>
    public class CLessonDescription2 : CLessonDescription
    {
        protected int mLinesCount;
        protected string mAlreadyTypedText = "";

        public CLessonDescription2()
        {
        }

        public CLessonDescription2(string content, CInfoPanel infoPanel, int type)
            : base(content, infoPanel, type)
        {
        }

        public override CLessonController GetController()
        {
            return new CLessonController2();
        }

        protected override void ParseContent()
        {
            base.ParseContent();
            ApplyPerfomanceVariable();
        }

        protected virtual void ApplyPerfomanceVariable()
        {
            mAlreadyTypedText = GetParam("typed", "");
        }
    }
}
