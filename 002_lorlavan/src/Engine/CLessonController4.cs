/*
 * Runs a lesson in which each instruction is one line of letters, on top of the base controller's
 * key handling. Every key press restarts a 1.5-second idle timer whose tick clears the input. The
 * first typed character starts an overall limit taken from the description's timeout in seconds.
 * That limit or the Escape key stops the input without a result, and StopInputControl halts both
 * timers before the base stops the input. NextInstruction pushes the step counter and cursor mode
 * of the finished instruction onto stacks, and asks the panel to end the lesson when Next finds no
 * further instruction.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using lorlavan.src.Controls;

namespace lorlavan.src.Engine
{
    /// <summary>
    /// Letter blocks typed instruction by instruction: the traces of the typing vanish after a
    /// pause, an attempt not finished in time ends without result, Escape gives it up.
    /// </summary>
    public class CLessonController4 : CLessonController
    {
        protected CLessonDescription mLessonDescription;
        protected CLessonText mLessonText;
        protected Stack<int> mProgressStack = new Stack<int>();
        protected Stack<bool> mEasyToHard = new Stack<bool>();
        protected int mCurrentRepetition, mTest;
        protected bool mNewError, mShowCursor;
        protected System.Windows.Controls.ProgressBar mProgressBar;
        private Timer mKeyStrokeTimer = new Timer { Interval = 1500 };
        private Timer mMaxTimeTimer = new Timer();

        public CLessonController4()
        {
            mKeyStrokeTimer.Tick += OnKeyStrokeDelay;
            mMaxTimeTimer.Tick += OnMaxTimeElapsed;
        }

        public override void Init(CLessonDescription lessonDescription, CLessonPanel lessonPanel)
        {
            CViewLesson8 view = GetView(lessonPanel);
            // No progress bar is passed here, so OnKeyPress leaves the bar alone.
            Init(view.mInputTextControl12, view.mScrollableText1, lessonDescription, lessonPanel, null);
            // CLessonController60 loads its parts itself.
            if (!(this is CLessonController60))
                NextInstruction();
        }

        public virtual void Init(CInputTextControl inputControl, CScrollableRTB scrollableText, CLessonDescription lessonDescription, CLessonPanel lessonPanel, System.Windows.Controls.ProgressBar progressbar)
        {
            base.Init(lessonDescription, lessonPanel);
            InitInput(inputControl, scrollableText);
            scrollableText.mWinFormsRTB1.mWinFormsRTB.KeyDown += OnKeyDown;
            mScrollableText = scrollableText;
            mLessonDescription = lessonDescription;
            mLessonText = new CLessonText(lessonDescription.pContent, 0);
            mProgressBar = progressbar;
            mShowCursor = lessonDescription.GetParam("cursor") == "1";
            // A timeout of zero or less still gives one second: pTimeout 0 becomes 1000 ms and
            // pTimeout 90 becomes 90000 ms.
            mMaxTimeTimer.Interval = Math.Max(1, lessonDescription.pTimeout) * 1000;
        }

        public virtual void OnKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape && !mStopped)
                StopInputControl(false);
        }

        public override void OnKeyPress(object sender, KeyPressEventArgs e)
        {
            // Comparing the error count before and after the base handler tells whether this key
            // added an error.
            int errors = mErrors.Count;
            base.OnKeyPress(sender, e);
            mNewError = mErrors.Count > errors;
            if (mProgressBar != null)
                mProgressBar.Value = 100.0 * mTyped.Length / mText.Length;
            if (mTyped.Length == 1 && !mStopped)
                mMaxTimeTimer.Start();
            // Stopping and starting again resets the idle countdown; once the lesson has stopped,
            // the timer stays off.
            mKeyStrokeTimer.Stop();
            if (!mStopped)
                mKeyStrokeTimer.Start();
        }

        public virtual void OnKeyStrokeDelay(object sender, EventArgs e)
        {
            mKeyStrokeTimer.Stop();
            mInputControl.Clear();
        }

        public virtual void OnMaxTimeElapsed(object sender, EventArgs e)
        {
            if (!mStopped)
                StopInputControl(false);
        }

        protected override void StopInputControl(bool showResult)
        {
            // Stopping the timers first keeps a later tick from clearing or stopping the finished
            // input.
            mKeyStrokeTimer.Stop();
            mMaxTimeTimer.Stop();
            base.StopInputControl(showResult);
        }

        /// <summary>
        /// Keeps the attempts and the cursor mode of the finished instruction and starts the next one.
        /// </summary>
        protected void NextInstruction()
        {
            mProgressStack.Push(mCounterStep);
            mEasyToHard.Push(mShowCursor);
            PrepareParamters();
            if (!Next())
                mLessonPanel.AskForLessonEnd();
        }

        /// <summary>
        /// Counts the repetition; true when it was correct.
        /// </summary>
        protected bool Postambule()
        {
            mCurrentRepetition++;
            return mCorrect;
        }

        /// <summary>
        /// An instruction is one line of letters.
        /// </summary>
        protected virtual void PrepareParamters()
        {
            mInputControl.pTextStopLine = 1;
        }
    }
}
