using lorlavan.src.Controls;

namespace lorlavan.src.Engine
{
    /// <summary>
    /// Shows the pattern text of a show-mode lesson.
    /// </summary>
    public class CControlType
    {
        private static readonly CControlType mInstance = new CControlType();

        public static CControlType GetInstance()
        {
            return mInstance;
        }

        /// <summary>
        /// Puts the text into the scrolling text and adds it to the info panel.
        /// </summary>
        public void SetText(string text, CScrollableRTB scrollableText, CInfoPanel infoPanel)
        {
            scrollableText.Init(text);
            scrollableText.Show();
            infoPanel.AppendInstructionText("<br>" + text);
        }
    }
}
