using System;

namespace lorlavan.src.Engine
{
    /// <summary>
    /// Lesson in parts: the text is "part@@@part...", each part "emot: text", "strong: text" or
    /// "normal: text".
    /// </summary>
    public class CLessonDescription60 : CLessonDescription
    {
        public enum ELessonPart { normal, emot, strong }

        private string[] mParts;
        private int mPart = -1;

        public ELessonPart pLessonPart { get; private set; }
        public string pTemplateText { get; private set; }

        public CLessonDescription60(string content, CInfoPanel infoPanel, int type)
            : base(content, infoPanel, type)
        {
        }

        public override CLessonController GetController()
        {
            return new CLessonController60();
        }

        protected override void ParseContent()
        {
            base.ParseContent();
            mParts = mContent.Split(new[] { mContentSeparator }, StringSplitOptions.RemoveEmptyEntries);
        }

        /// <summary>
        /// Goes on to the next part, after the last to the first again.
        /// </summary>
        public void GetNextPart()
        {
            mPart = (mPart + 1) % mParts.Length;
            string[] part = mParts[mPart].Split(new[] { ':' }, 2);
            pLessonPart = (ELessonPart)Enum.Parse(typeof(ELessonPart), part[0].Trim());
            pTemplateText = part[1].Trim();
        }

        /// <summary>
        /// Shows the instructions and the kind of the part in the info panel.
        /// </summary>
        public void SetPanel()
        {
            mInfoPanel.InitInstructions(mInstructions + "<br>" + (mPart + 1) + "/" + mParts.Length + " " + pLessonPart);
        }
    }
}
