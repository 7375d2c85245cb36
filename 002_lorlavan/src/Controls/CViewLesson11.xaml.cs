using System;
using System.Windows;
using System.Windows.Controls;
using lorlavan.src.Engine;

namespace lorlavan.src.Controls {
    /// <summary>
    /// Interaction logic for CViewLesson11.xaml
    /// </summary>
    public partial class CViewLesson11 : UserControl {
        CLessonController mController;
        CLessonDescription mLessonDescription;

        public CViewLesson11(CLessonDescription lessonDescription) {
            mLessonDescription = lessonDescription;
            InitializeComponent();
            this.Init();
        }

        private void Init() {
            // parse content and set all settings
            try {
                // Exceptions from the check are shown to the user, and the view stays disabled
                // with no controller.
                mLessonDescription.ParameterCheck();
            } catch (Exception e) {
                MessageBox.Show(e.ToString());
                this.IsEnabled = false;
                return;
            }

            // Print settings to console
            mLessonDescription.Dump();

            // init controller
            mController = mLessonDescription.GetController();
            mController.Init(mLessonDescription, mLessonPanel);

            this.IsEnabled = true;
            this.Focus();
        }

        #region events
        private void UserControl_Loaded(object sender, RoutedEventArgs e) {
            // The first step appears through a simulated Next click, so the controller must
            // already be initialised by the constructor; a lesson that failed its check has none.
            if (mController != null)
                mController.OnButtonNextClick(null, null);
        }

        private void UserControl_Unloaded(object sender, RoutedEventArgs e) {
        }
        #endregion
    } // CViewLesson11
} // namespace lorlavan.src.Controls
