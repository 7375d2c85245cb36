/*
 * Shows a lesson's instruction text in the mInstructions rich-text control and clears the progress
 * control, for a CMainWindow handed in through SetWindow. InitInstructions keeps the raw text so
 * that SetNextLessonNumber can rebuild the display later. The panel's own IsEnabled state decides
 * in CanCloseWindow whether the window may close at once or must first get a yes from
 * CQuestionWindow.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using lorlavan;
using lorlavan.src;
using lorlavan.src.XmlComm;
using lorlavan.src.Engine;

namespace lorlavan
{
    /// <summary>
    /// Panel showing the lesson instructions and the progress.
    /// </summary>
    public partial class CInfoPanel : UserControl
    {
        /// <summary>
        /// Stays null until SetWindow is called; the panel only stores it and returns it through
        /// GetWindow.
        /// </summary>
        CMainWindow mParentWindow;

        string mName;
        string mGrade;
        int mProgress;
        /// <summary>
        /// Keeps the raw instructions so that SetNextLessonNumber can redraw them after clearing
        /// the control.
        /// </summary>
        string mInstructionText;

        public CInfoPanel()
        {
            InitializeComponent();
        }

        /// <summary>
        /// initializes the instruction text of the panel
        /// </summary>
        public  void InitInstructions(string instructions)
        {
            mInstructionText = instructions;
            // Clearing first makes a repeated call replace the old text instead of adding to it.
            mInstructions.SetText("");
            // Every branch, including the final else, appends the same text unchanged, so the
            // value of pGrade does not change what the panel shows.
            if (CFilesAndPaths.pGrade == 7 ||
                CFilesAndPaths.pGrade == 44 ||
                CFilesAndPaths.pGrade == 9)
            {
                mInstructions.AppendRichText(instructions);
            }
            else if (CFilesAndPaths.pGrade == 6)
            {
                mInstructions.AppendRichText(instructions);
            }
            else if (CFilesAndPaths.pGrade == 5)
            {
                mInstructions.AppendRichText(instructions);
            }
            else if (CFilesAndPaths.pGrade == 45)
            {
                mInstructions.AppendRichText(instructions);
            }
            else if ((CFilesAndPaths.pGrade >= 12 && CFilesAndPaths.pGrade <= 14) || 
                (CFilesAndPaths.pGrade == 10 ||
                CFilesAndPaths.pGrade == 12 ||
                CFilesAndPaths.pGrade == 13 ||
                CFilesAndPaths.pGrade == 15 ||
                CFilesAndPaths.pGrade == 16 ||
                CFilesAndPaths.pGrade == 100 ||
                CFilesAndPaths.pGrade == 107 ||
                CFilesAndPaths.pGrade == 12)) 
            {
                mInstructions.AppendRichText(instructions);
            }
            else if (CFilesAndPaths.IsGrade12345plus())
            {
                mInstructions.AppendRichText(instructions);
            }
            else
            {
                mInstructions.AppendRichText(instructions);
            }
        }

        public void AppendInstructionText(string text)
        {
            mInstructions.AppendRichText(text);
        }

        public void SetTexts()
        {
        }

        public void InitUserResults()
        {
            // Empties the progress text, for example for the new panel that CTranscriptsWindow
            // creates before it opens a lesson.
            cProgressControl1.SetProgressText("");
        }

        public void SetNextLessonNumber(string lessonNumber)
        {
            // The display is rebuilt from the stored text, so repeated calls replace the
            // lesson-number line rather than stacking it. For example, calling with "3" and then
            // "4" leaves only the "4" line under the instructions.
            mInstructions.SetText("");
            mInstructions.AppendRichText(mInstructionText);
            AppendInstructionText("<br>" + CLanguage.GetText(62) + " " + lessonNumber);
        }

        public void SetWindow(CMainWindow window)
        {
            mParentWindow = window;
        }

        public CMainWindow GetWindow()
        {
            return mParentWindow;
        }

        public void SetNameBackground(Color color)
        {
        }

        /// <summary>
        /// Reapplies the texts of the current language.
        /// </summary>
        public void Refresh()
        {
            // Only the progress control is refreshed; the instruction text keeps whatever language
            // it was loaded in.
            cProgressControl1.SetTexts();
        }

        /// <summary>
        /// Enables the panel again once the lesson has no step left.
        /// </summary>
        public void EnableIt()
        {
            IsEnabled = true;
        }

        /// <summary>
        /// An enabled panel lets the window close; while it is disabled (a lesson runs) the user
        /// is asked first.
        /// </summary>
        public bool CanCloseWindow()
        {
            // An enabled panel means no lesson is running, so the window may close without asking.
            if (IsEnabled)
                return true;
            // The Owner is set to this panel's window, and ShowDialog blocks until the question
            // window closes.
            src.Dialogs.CQuestionWindow question = new src.Dialogs.CQuestionWindow(language.CLanguage.Get().GetString("lesson_close_question")) { Owner = Window.GetWindow(this) };
            question.ShowDialog();
            // This is true only if the user pressed Yes or Enter. No, Escape or closing the dialog
            // from its title bar all return false.
            return question.GetResult();
        }


        void mInstructions_Loaded(object sender, RoutedEventArgs e)
        {
        }
    }
}
