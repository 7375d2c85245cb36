using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using CytaRen.CompareEngine;
using lorlavan.src.Controls;
using lorlavan.src.XmlComm;

namespace lorlavan.src.Engine
{
    /// <summary>
    /// Runs a lesson whose steps are the lines of the description's text. A step is typed in the
    /// hosted rich text box and checked key by key; a step with more key-stroke errors than allowed
    /// is repeated while attempts are left. After the last step the results are sent.
    /// </summary>
    public abstract class CLessonController
    {
        protected CLessonPanel mLessonPanel;
        protected CLessonDescription mDescription;
        protected CInputTextControl mInputControl;
        protected CScrollableRTB mScrollableText;
        protected List<string> mSteps = new List<string>();
        protected List<string> mErrors = new List<string>();
        protected List<CResultItem> mResultItems = new List<CResultItem>();
        protected string mText = "", mTyped = "", mReport = "";
        protected int mCounterInstruction = -1, mCounterStep, mLimit, mErrorLimit, mKeyPresses;
        protected bool mStopped = true, mCorrect, mEnded;
        private CWinFormsRTB mBox;

        public void Init(int counterStep, string report, CLessonDescription lessonDescription)
        {
            mCounterStep = counterStep;
            mReport = report;
            mDescription = lessonDescription;
        }

        /// <summary>
        /// Takes the limits parsed for the description's controller, the steps and the panel's Next button.
        /// </summary>
        public virtual void Init(CLessonDescription lessonDescription, CLessonPanel lessonPanel)
        {
            mDescription = lessonDescription;
            mLessonPanel = lessonPanel;
            CLessonController parsed = lessonDescription.mLessonController;
            if (parsed != null)
                SetAttempts(parsed.mLimit, parsed.mErrorLimit);
            mSteps = lessonDescription.pContent.Replace("\r", "").Split('\n').Where(s => s.Trim() != "").ToList();
            lessonPanel.mButtonNext.Click += OnButtonNextClick;
        }

        /// <summary>
        /// Attempts of a step and key-stroke errors allowed in it (0: no limit).
        /// </summary>
        public void SetAttempts(int attempts, int errors)
        {
            mLimit = attempts;
            mErrorLimit = errors;
        }

        /// <summary>
        /// Repeats a failed step while attempts are left, else goes on to the next step.
        /// </summary>
        public virtual void OnButtonNextClick(object sender, RoutedEventArgs e)
        {
            if (mStopped && mCounterInstruction >= 0 && !mCorrect && !mEnded)
            {
                if (mLimit <= 0 || mCounterStep < mLimit)
                {
                    PrepareNextLesson();
                    return;
                }
                mReport = "FAILED";
            }
            if (!Next())
                mLessonPanel.AskForLessonEnd();
        }

        /// <summary>
        /// Typed characters (Enter as '\n') are checked against the text of the step; the caret of
        /// the box stays on the next character. Enter after an attempt goes on like Next.
        /// </summary>
        public virtual void OnKeyPress(object sender, KeyPressEventArgs e)
        {
            e.Handled = true;
            char typed = e.KeyChar == '\r' ? '\n' : e.KeyChar;
            if (mStopped)
            {
                if (typed == '\n' && !mEnded)
                    OnButtonNextClick(sender, null);
                return;
            }
            if (char.IsControl(typed) && typed != '\n')
                return;
            mKeyPresses++;
            if (typed != mText[mTyped.Length])
                mErrors.Add(mText[mTyped.Length].ToString());
            mTyped += typed;
            mInputControl.OnWrittenCharReceived(typed);
            System.Windows.Forms.RichTextBox box = sender as System.Windows.Forms.RichTextBox;
            if (box != null)
                box.Select(Math.Max(0, box.Text.IndexOf(mText)) + mTyped.Length, 0);
            ShowProgress();
            if (mTyped.Length >= mText.Length || (mErrorLimit > 0 && mErrors.Count > mErrorLimit))
                StopInputControl(true);
        }

        /// <summary>
        /// False when no step is left; the results are then sent.
        /// </summary>
        protected bool Next()
        {
            if (mEnded)
                return false;
            if (++mCounterInstruction >= mSteps.Count)
            {
                EndLesson();
                return false;
            }
            mCounterStep = 0;
            mText = mSteps[mCounterInstruction];
            PrepareTemplateText();
            mLessonPanel.mStackPanelText.Children.Clear();
            mLessonPanel.mStackPanelText.Children.Add(new TextBlock { Text = mText, FontSize = 20 });
            if (mInputControl != null)
                mInputControl.BackText = mText;
            if (mScrollableText != null)
            {
                mScrollableText.Init(mText);
                mScrollableText.Show();
            }
            PrepareNextLesson();
            return true;
        }

        /// <summary>
        /// Tabs cannot be typed in the box, so the text of the step has spaces instead.
        /// </summary>
        protected virtual void PrepareTemplateText()
        {
            mText = mText.Replace('\t', ' ');
        }

        /// <summary>
        /// Starts a new attempt of the current step in the box, which takes the focus.
        /// </summary>
        protected void PrepareNextLesson()
        {
            mTyped = "";
            mErrors.Clear();
            mStopped = false;
            if (mInputControl != null)
            {
                mInputControl.Clear();
                mBox.Select();
            }
            ShowProgress();
        }

        /// <summary>
        /// Ends the attempt; with a result, the typed text is compared with the step's text.
        /// </summary>
        protected virtual void StopInputControl(bool showResult)
        {
            mStopped = true;
            mCorrect = false;
            mInputControl.Stop(showResult);
            if (!showResult)
                return;
            mCounterStep++;
            CompareComponent compare = new CompareComponent { pTargetRTB = new System.Windows.Forms.RichTextBox { Text = mTyped } };
            compare.CompareWithOrigin(mText, 1, false);
            mResultItems.Add(new CResultItem(mText, compare.pErrorCount));
            mCorrect = mErrorLimit <= 0 || mErrors.Count <= mErrorLimit;
            ShowProgress();
        }

        /// <summary>
        /// Sends the results once and enables the info panel again.
        /// </summary>
        protected void EndLesson()
        {
            if (mEnded)
                return;
            mEnded = mStopped = true;
            if (mResultItems.Count == 0)
                mResultItems.Add(new CResultItem("A[1]", mErrors.Count));
            if (mReport == "")
                mReport = "OK";
            SendResults(LorlaVan.mCurrentExercise + 1, mResultItems, 0);
            if (CExercise.pMainWindow != null)
                CExercise.pMainWindow.mInfoPanel1.EnableIt();
        }

        protected virtual void SendResults(int nextExercise, List<CResultItem> resultItems, int setNthFlagBit)
        {
            new CResutAction(mDescription.pType, LorlaVan.mCurrentExercise, nextExercise, resultItems, setNthFlagBit, mReport).Send();
            new CTerminateAction(mReport).Send();
        }

        /// <summary>
        /// Shows step, attempt and errors on the lesson panel and the info panel.
        /// </summary>
        protected void ShowProgress()
        {
            string text = string.Format(CStrResources.GetString("lesson_progress"), mCounterInstruction + 1, mSteps.Count, mCounterStep, mLimit, mErrors.Count, mErrorLimit);
            mLessonPanel.mProgressText.Text = text;
            CInfoPanel infoPanel = mLessonPanel.GetInfoPanel();
            if (infoPanel != null)
                infoPanel.cProgressControl1.SetProgressText(text);
        }

        /// <summary>
        /// Takes the keys typed in the box of the scrolling text.
        /// </summary>
        protected void InitInput(CInputTextControl inputControl, CScrollableRTB scrollableText)
        {
            mInputControl = inputControl;
            mBox = scrollableText.mWinFormsRTB1;
            mBox.mWinFormsRTB.KeyPress += OnKeyPress;
            inputControl.Init(this);
        }

        protected static CViewLesson8 GetView(CLessonPanel lessonPanel)
        {
            return (CViewLesson8)((FrameworkElement)lessonPanel.Parent).Parent;
        }
    }
}
