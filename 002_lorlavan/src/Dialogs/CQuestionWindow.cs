/*
 * A modal yes/no question that shows the given text in a label and records the answer in mResult.
 * Callers read that answer with GetResult after ShowDialog returns, as CInfoPanel.CanCloseWindow
 * does.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

namespace lorlavan.src.Dialogs
{
    /// <summary>
    /// Interaction logic for CQuestionWindow.xaml
    /// </summary>
    public partial class CQuestionWindow : Window
    {
        /// <summary>
        /// This starts as false, so closing the window from its title bar counts as No.
        /// </summary>
        private bool mResult;

        public bool GetResult()
        {
            return mResult;
        }

        /// <summary>
        /// This constructor leaves the label and the icon as the XAML defines them.
        /// </summary>
        public CQuestionWindow()
        {
            InitializeComponent();
        }

        public CQuestionWindow(string question)
        {
            InitializeComponent();
            label1.Content = question;
            try
            {
                var uri = new Uri(@"Images/minilogo.ico", UriKind.Relative);
                this.Icon = BitmapFrame.Create(uri);
            }
            catch (Exception err)
            {
            }
        }

        private void mButtonNO_Click(object sender, RoutedEventArgs e)
        {
            mResult = false;
            Close();
        }

        private void mButtonYes_Click(object sender, RoutedEventArgs e)
        {
            mResult = true;
            Close();
        }

        /// <summary>
        /// Escape answers No and Enter answers Yes. Every other key is ignored by this override.
        /// </summary>
        protected override void OnKeyDown(System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Escape)
            {
                mResult = false;
                Close();
            }

            if (e.Key == System.Windows.Input.Key.Enter)
            {
                mResult = true;
                Close();
            }
        }
    }
}
