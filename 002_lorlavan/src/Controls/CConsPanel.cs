namespace lorlavan.src.Controls
{
    /// <summary>
    /// Scrolling text used as a console: a number of rows, starting with the text typed before.
    /// </summary>
    public class CConsPanel : CScrollableRTB
    {
        public void SetMaxLines(int lines, string alreadyTyped)
        {
            mWinFormsRTB1.RowsMin = lines;
            mWinFormsRTB1.SetText(alreadyTyped);
        }
    }
}
