using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace lorlavan.src.Controls
{
    /// <summary>
    /// Panel of a lesson view: the text of the step, the progress, the time, a prompt and the Next
    /// button the controller listens to.
    /// </summary>
    public partial class CLessonPanel : UserControl
    {
        public CLessonPanel()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Key 1 answers the prompt shown with FocusText like the Next button.
        /// </summary>
        public void AddKey(KeyEventArgs e)
        {
            if (mFocusText.Visibility == Visibility.Visible && (e.Key == Key.D1 || e.Key == Key.NumPad1))
                mButtonNext.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent));
        }

        /// <summary>
        /// Asks whether to end the lesson; if so the main window loads the next one.
        /// </summary>
        public void AskForLessonEnd()
        {
            CMainWindow window = Window.GetWindow(this) as CMainWindow;
            if (window != null && MessageBox.Show(CStrResources.GetString("lesson_end"), "", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                window.LoadLesson();
        }

        public void FocusText(string text)
        {
            mFocusText.Text = text;
            mFocusText.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// The info panel of the main window; null while the panel is not shown.
        /// </summary>
        public CInfoPanel GetInfoPanel()
        {
            CMainWindow window = Window.GetWindow(this) as CMainWindow;
            return window == null ? null : window.mInfoPanel1;
        }

        /// <summary>
        /// Hides the prompt and lays the panel out anew.
        /// </summary>
        public void Refresh()
        {
            mFocusText.Visibility = Visibility.Collapsed;
            UpdateLayout();
        }
    }
}
