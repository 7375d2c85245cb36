using System;
using System.Threading.Tasks;
using System.Windows.Forms;
using lorlavan.src.Controls;
using lorlavan.src.service;

namespace lorlavan.src.Engine
{
    /// <summary>
    /// Typing line by line along a scrolling text; the clock may block the input at its limit,
    /// which ends the lesson. In show mode the text scrolls by itself after the pause.
    /// </summary>
    public class CLessonController2 : CLessonController
    {
        protected CClock mClock = new CClock();
        protected CScrollableRTB mScrolledText;
        protected CLessonText mLessonText;
        protected bool mShowMode, mResetLine;

        protected TimeSpan PauseTimeSpan { get; set; }

        public override void Init(CLessonDescription lessonDescription, CLessonPanel lessonPanel)
        {
            CViewLesson8 view = GetView(lessonPanel);
            Init(view.mInputTextControl12, view.mScrollableText1, lessonDescription, lessonPanel);
        }

        public virtual void Init(CInputTextControl inputControl, CScrollableRTB scrollableText, CLessonDescription lessonDescription, CLessonPanel lessonPanel)
        {
            base.Init(lessonDescription, lessonPanel);
            InitInput(inputControl, scrollableText);
            mScrolledText = scrollableText;
            mLessonText = new CLessonText(lessonDescription.pContent, int.Parse(lessonDescription.GetParam("pause", "0")));
            lessonDescription.InitPatternControl(scrollableText);
            mCounterInstruction = int.Parse(GetGotoZeile()) - 2;
            Next();
        }

        public override void OnKeyPress(object sender, KeyPressEventArgs e)
        {
            if (mClock.pBlocked)
            {
                e.Handled = true;
                return;
            }
            mClock.KeyPress();
            base.OnKeyPress(sender, e);
            UpdateTimerTime();
            if (mShowMode && mKeyPresses == 1)
                Task.Delay(PauseTimeSpan).ContinueWith(t => mScrolledText.RunAutoScroll(), TaskScheduler.FromCurrentSynchronizationContext());
            if (mClock.pBlocked)
            {
                if (!mStopped)
                    StopInputControl(true);
                EndLesson();
                mLessonPanel.AskForLessonEnd();
            }
        }

        /// <summary>
        /// Number of the line to start at: parameter "line", or 1 when the line is reset.
        /// </summary>
        protected virtual string GetGotoZeile()
        {
            return mResetLine ? "1" : mDescription.GetParam("line", "1");
        }

        protected void UpdateTimerTime()
        {
            mLessonPanel.mTimeText.Text = mClock.ToString();
        }
    }
}
