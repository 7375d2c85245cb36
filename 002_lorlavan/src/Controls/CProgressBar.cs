using System.Windows.Controls;
using lorlavan.src.XmlComm;

namespace lorlavan.src.Controls
{
    /// <summary>
    /// Long-term progress bar of the phone canvas.
    /// </summary>
    public class CProgressBar : ProgressBar
    {
        /// <summary>
        /// Shows the item's mean result; the tooltip names it and its courses (the caller skips items
        /// without courses).
        /// </summary>
        public void Fill(CProgressDataItem item)
        {
            Maximum = 100;
            Value = item.Average;
            ToolTip = item.Name + ": " + string.Join(", ", item.Courses);
        }
    }
}
