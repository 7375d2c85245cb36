using System.Windows.Controls;

namespace lorlavan.src.Controls {
    /// <summary>
    /// Interaction logic for CViewLesson.xaml
    /// </summary>
    public partial class CViewLesson : UserControl {
        /// <summary>
        /// Empty view; the XAML holds only an empty Grid.
        /// </summary>
        public CViewLesson() {
            InitializeComponent();
        }
    }
}
