using System.Windows.Controls;
using lorlavan.src;
using lorlavan.src.Controls;

namespace lorlavan.src.Engine
{
    /// <summary>
    /// Lesson description which uses the lesson controller with show mode.
    /// </summary>
    public class CLessonDescription7 : CLessonDescription8
    {
        public CLessonDescription7()
            : base()
        {
        }

        public CLessonDescription7(string content, CInfoPanel infoPanel, int type)
            : base(content, infoPanel, type)
        {
        }

         /// <summary>
        /// implements the abstract function GetController and
        /// returns a subclass of the CLesson
        /// </summary>
        public override CLessonController GetController()
        {
            // Returns the show-mode controller. This is where this description differs from
            // CLessonDescription8.
            return new CLessonController9();
        }

        public override void InitPatternControl(CScrollableRTB scrollableText)
        {
            CControlType control = CControlType.GetInstance();
            // The pattern comes from the static CLesson.pPatternText, not from this description's
            // content.
            control.SetText(CLesson.pPatternText, scrollableText, mInfoPanel);
        }

        /// <summary>
        /// Left empty, so the content string passed to the constructor is not parsed.
        /// </summary>
        protected override void ParseContent()
        {
        }
    }
}
