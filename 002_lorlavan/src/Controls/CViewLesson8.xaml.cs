/*
 * Hosts one lesson. The constructor has the lesson description parse its content, takes the
 * controller that the description supplies, and gives that controller the lesson panel. Keys go to
 * the panel first, in the preview stage. Enter is also passed to the input control and moves the
 * controller on, as a Next click would. Loading the view prepares the pattern control and shows
 * the lesson text, and unloading stops its animation.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using lorlavan.src.Engine;

namespace lorlavan.src.Controls {
    /// <summary>
    /// Interaction logic for CViewLesson8.xaml
    /// </summary>
    public partial class CViewLesson8 : UserControl {
        private CLessonController mController;
        private CLessonDescription mLessonDescription;

        public CViewLesson8(CLessonDescription lessonDescription) {
            mLessonDescription = lessonDescription;
            InitializeComponent();
            // Init runs after InitializeComponent because it gives the controller mLessonPanel,
            // which must already exist.
            this.Init();
        }

        public override void EndInit() {
            base.EndInit();
        }

        private void Init() {
            // parse content and set all settings
            mLessonDescription.Init();

            // init controller
            mController = mLessonDescription.GetController();
            mController.Init(mLessonDescription, this.mLessonPanel);

            this.IsEnabled = true;
            this.Focus();
        }

        protected override void OnKeyDown(System.Windows.Input.KeyEventArgs e) {
            this.mInputTextControl12.OnWrittenCharReceived(e);
            e.Handled = true;
        }


        /// <summary>
        /// Each key is marked handled here, so the ordinary KeyDown path is not relied on; Enter
        /// reaches OnKeyDown only through the explicit call below.
        /// </summary>
        protected override void OnPreviewKeyDown(System.Windows.Input.KeyEventArgs e) {
            mLessonPanel.AddKey(e);
            if (e.Key == Key.Enter) {
                this.OnKeyDown(e); // workaround
                mController.OnButtonNextClick(null, null); // workaround
            }
            e.Handled = true;
        }
        #region events

        private void UserControl_Loaded(object sender, RoutedEventArgs e) {
            this.mInputTextControl12.InitPatternControl(this.mLessonPanel);
            
            // parse lesson text and show the first pattern
            this.mInputTextControl12.ProcessTextToInput(this.mLessonDescription.pContent);
        }

        private void UserControl_Unloaded(object sender, RoutedEventArgs e) {
            this.mInputTextControl12.StopAnimation();
        }
        #endregion
    } // CViewLesson8
} // namespace lorlavan.src.Controls
