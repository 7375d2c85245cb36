using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;

namespace lorlavan.src.Dialogs
{
    /// <summary>
    /// Interaction logic for CBrowserWindow.xaml
    /// </summary>
    public partial class CBrowserWindow : Window
    {
        protected string mUrl;

        public CBrowserWindow() {
            InitializeComponent();
        }

        /// <summary>
        /// mUrl is set first and used only when the window loads. The parameterless constructor
        /// leaves it null.
        /// </summary>
        public CBrowserWindow(string url) {
            this.mUrl = url;
            InitializeComponent();
        }

        /// <summary>
        /// Shows the window at url; navigation happens on Loaded as with the url constructor.
        /// </summary>
        public void Show(string url) {
            this.mUrl = url;
            this.Show();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e) {
            // Navigation waits until Loaded, when the hosted browser is in place.
            this.mBrowser.Navigate(this.mUrl);
        }

        private void mButtonPreview_Click(object sender, RoutedEventArgs e) {
            // Going back happens only when there is history.
            if (this.mBrowser.CanGoBack) this.mBrowser.GoBack();
        }

        private void mButtonPrint_Click(object sender, RoutedEventArgs e)
        {
            this.mBrowser.ShowPrintDialog();
        }
    }
}
