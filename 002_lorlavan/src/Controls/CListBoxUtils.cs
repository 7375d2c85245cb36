using System.Windows.Controls;
using System.Windows.Media;
using lorlavan.src.XmlComm;

namespace lorlavan.src.Controls
{
    /// <summary>
    /// Creates the styled lines of the course list and selects a line.
    /// </summary>
    public static class CListBoxUtils
    {
        /// <summary>
        /// Odd lines get this background, even lines none, so neighbouring lines can be told apart.
        /// </summary>
        private const string ODD_BACKGROUND = "#30FFFFFF";

        /// <summary>
        /// Course or lesson line; the course goes into the Tag.
        /// </summary>
        public static CListBoxItem CreateCourseListboxItem(int index, CCourse course, bool odd)
        {
            var item = CreateItem(index, CGlobDefs.LIST_COURSE_FACE_NORMAL);
            item.Tag = course;
            item.Background = odd ? (Brush)new BrushConverter().ConvertFrom(ODD_BACKGROUND) : Brushes.Transparent;
            return item;
        }

        /// <summary>
        /// Error or information line; its Tag stays null.
        /// </summary>
        public static CListBoxItem CreateErrorListboxItem(int index)
        {
            return CreateItem(index, "Red");
        }

        private static CListBoxItem CreateItem(int index, string foreground)
        {
            var item = new CListBoxItem();
            item.TabIndex = index;
            item.Foreground = (Brush)new BrushConverter().ConvertFrom(foreground);
            return item;
        }

        /// <summary>
        /// Selects and focuses the line, so this list box wins over the others; -1 (or an index
        /// past the end) clears the selection.
        /// </summary>
        public static void Select(ListBox listBox, int index)
        {
            listBox.SelectedIndex = index < listBox.Items.Count ? index : -1;

            if (listBox.SelectedIndex >= 0)
            {
                var item = listBox.ItemContainerGenerator.ContainerFromIndex(index) as ListBoxItem;

                if (item != null)
                {
                    item.Focus();
                }
            }
        }
    }
}
