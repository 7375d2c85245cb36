/*
 * Runs a template lesson behind a traffic light. Init builds the template, splits it into
 * non-blank lines as steps, shows the first step and sets the light red, and a 500 ms timer then
 * turns it green. A key press that adds an error turns the light red again and restarts the timer.
 * After StartClock has set a start time, the first key press later than the description's timeout
 * is swallowed; instead it shows the result with a yellow light and ends the lesson.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Forms;
using lorlavan.src.Controls;
using lorlavan.src.service;

namespace lorlavan.src.Engine
{
    /// <summary>
    /// Template lesson with a traffic light: the input starts blocked (red) and is blocked for a
    /// moment after each wrong key; the lesson ends when its time is up.
    /// </summary>
    public class CLessonController8 : CLessonController
    {
        protected CLessonDescription8 mLessonDescription;
        protected CTemplate mTemplateText;
        protected Timer mTimer = new Timer { Interval = 500 };
        protected string mAlphabet;
        protected int mNumOfPass;
        protected CSemaphore mSemaphore;
        /// <summary>
        /// Stays DateTime.MinValue until StartClock runs, and OnKeyPress applies no time limit
        /// until then.
        /// </summary>
        private DateTime mStart;

        public override void Init(CLessonDescription lessonDescription, CLessonPanel lessonPanel)
        {
            CViewLesson8 view = GetView(lessonPanel);
            Init(view.mInputTextControl12, view.mScrollableText1, lessonDescription, new CSemaphore(), lessonPanel);
        }

        public virtual void Init(CInputTextControl inputControl, CScrollableRTB scrollableText, CLessonDescription lessonDescription, CSemaphore semaphore, CLessonPanel lessonPanel)
        {
            base.Init(lessonDescription, lessonPanel);
            InitInput(inputControl, scrollableText);
            mScrollableText = scrollableText;
            mLessonDescription = (CLessonDescription8)lessonDescription;
            mSemaphore = semaphore;
            mAlphabet = lessonDescription.GetParam("alphabet", "");
            // int.Parse throws when the passes parameter is not a whole number.
            mNumOfPass = int.Parse(lessonDescription.GetParam("passes", "1"));
            mTimer.Tick += (sender, e) => UnBlockInput();
            PrepareTemplateText();
            // Blank lines are dropped: "ab\n\ncd\n" gives the two steps ab and cd.
            mSteps = mTemplateText.pText.Split('\n').Where(s => s.Trim() != "").ToList();
            inputControl.Visibility = mTemplateText.pBlind ? Visibility.Hidden : Visibility.Visible;
            Next();
            mSemaphore.ChangeState(ESemaphoreState.red);
            mTimer.Start();
        }

        public override void OnKeyPress(object sender, KeyPressEventArgs e)
        {
            // With pTimeout 60, a key pressed 61 seconds after StartClock is not typed and ends
            // the lesson.
            if (mStart != DateTime.MinValue && !mStopped && (DateTime.Now - mStart).TotalSeconds > mLessonDescription.pTimeout)
            {
                e.Handled = true;
                ShowResult();
                EndLesson();
                mLessonPanel.AskForLessonEnd();
                return;
            }
            int errors = mErrors.Count;
            base.OnKeyPress(sender, e);
            if (mErrors.Count > errors)
            {
                mSemaphore.ChangeState(ESemaphoreState.red);
                mTimer.Start();
            }
        }

        /// <summary>
        /// The template of the description's text (or of its exercise file).
        /// </summary>
        protected override void PrepareTemplateText()
        {
            mTemplateText = new CTemplate(LoadText(mLessonDescription.mExerciseFile, LorlaVan.mLanguage.Code), null, CTemplate.ETemplateUnitType.WORD, mAlphabet, mNumOfPass, 0.0, false, false);
        }

        protected virtual void ShowResult()
        {
            StopInputControl(true);
            mSemaphore.ChangeState(ESemaphoreState.yellow);
        }

        /// <summary>
        /// The exercise file in the folder of the language; without a file the description's text.
        /// </summary>
        protected string LoadText(string file, string languageCode)
        {
            // With a file, the path is FILES, then the language code, then the file name; a
            // missing file makes ReadAllText throw.
            return file == null ? mLessonDescription.pContent : File.ReadAllText(Path.Combine(CDirectories.FILES, languageCode, file));
        }

        protected void UnBlockInput()
        {
            // Stopping the timer makes each red phase end after a single tick.
            mTimer.Stop();
            mSemaphore.ChangeState(ESemaphoreState.green);
        }

        protected void StartClock()
        {
            mStart = DateTime.Now;
        }
    }
}
