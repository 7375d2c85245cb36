using System.Windows.Forms;

namespace CytaRen.RTB
{
    /// <summary>
    /// The rich text box the typed text is entered in.
    /// </summary>
    public class CMyRTB : RichTextBox
    {
        /// <summary>
        /// Alternate characters and, at the same place, the plain ones the source uses.
        /// </summary>
        const string kAlternationChars = "\u00A0\u2018\u2019\u201A\u201C\u201D\u201E\u2013\u2014";
        const string kPlainChars = " '''\"\"\"--";

        /// <summary>
        /// Replaces each alternate character in the box by its plain one, in place, so formatting
        /// and the caret stay.
        /// </summary>
        public void ReplaceAlternationChars()
        {
            int start = SelectionStart, length = SelectionLength;
            string text = Text;
            for (int i = 0; i < text.Length; i++)
            {
                int k = kAlternationChars.IndexOf(text[i]);
                if (k < 0)
                    continue;
                Select(i, 1);
                SelectedText = kPlainChars[k].ToString();
            }
            Select(start, length);
        }
    }
}
