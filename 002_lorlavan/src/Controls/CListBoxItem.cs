using System.Windows.Controls;

namespace lorlavan.src.Controls
{
    /// <summary>
    /// Line of the course list; its Tag carries the CCourse, a CDividerEntries or a CWarnEntries.
    /// </summary>
    public class CListBoxItem : ListBoxItem
    {
    }

    /// <summary>
    /// Tag of a "TEST" divider line of the course list.
    /// </summary>
    public class CDividerEntries
    {
    }

    /// <summary>
    /// Tag of the "update required" warning line of the course list.
    /// </summary>
    public class CWarnEntries
    {
    }
}
