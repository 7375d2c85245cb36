/*
 * Shows the first lesson. The lesson description passes its log to the character input control.
 * Once the view is loaded, the description's controller is bound to that input control and to the
 * attempts label, and the input control gets the keyboard focus. A mouse click anywhere on the
 * view hands the focus back to the input control.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using SLF;
using lorlavan.src.Engine;

namespace lorlavan.src.Controls
{
    /// <summary>
    /// Interaction logic for ViewLesson1.xaml
    /// </summary>
    public partial class CViewLesson1 : UserControl
    {
        CLessonController1 mController;
        CLessonDescription mLessonDescription;

        public CViewLesson1(CLessonDescription lessonDescription)
            : this()
        {
            mLessonDescription = lessonDescription;
            mCharacterInputControl1.mLog = mLessonDescription.mLog;
        }


        public CViewLesson1()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Needs the description passed to the first constructor, because the controller comes from
        /// that description.
        /// </summary>
        private void Init()
        {
            mController = mLessonDescription.mLessonController as CLessonController1;
            mController.Init(mCharacterInputControl1, mLabelAttemps);
        }


        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // The controller is bound before the focus moves, so the input control is wired up
            // when typing starts.
            Init();
            mCharacterInputControl1.IsTabStop = true;
            mCharacterInputControl1.SetFocus();
        }

        private void UserControl_LostFocus(object sender, RoutedEventArgs e)
        {
        }


        private void UserControl_Unloaded(object sender, RoutedEventArgs e)
        {
        }

        private void UserControl_MouseDown(object sender, MouseButtonEventArgs e)
        {
            mCharacterInputControl1.SetFocus();
        }
    }
}
