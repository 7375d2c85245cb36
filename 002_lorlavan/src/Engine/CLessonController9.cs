/*
 * A lesson controller that runs CLessonController2 in show mode, with a pause length read from the
 * lesson text. It makes stopping the input control and resetting lines depend on mAnswer. Init
 * sets mAnswer from ShowQuestionDialog, which returns true, so after Init both overrides act as if
 * the user had answered yes.
 */
using System;
using System.Windows.Threading;
using lorlavan.src.XmlComm;
using lorlavan;
using lorlavan.src;
using lorlavan.src.Dialogs;
using lorlavan.src.Engine;
using lorlavan.src.Controls;

namespace lorlavan.src.Engine
{
    /// <summary>
    /// Lesson controller  with show mode
    /// </summary>
    public class CLessonController9 : CLessonController2
    {
        public override void Init(CInputTextControl inputControl, CScrollableRTB scrollableText, CLessonDescription lessonDescription, CLessonPanel lessonPanel)
        {
            // The base call comes first so that mLessonText is loaded before mPauseTime is read.
            base.Init(inputControl, scrollableText, lessonDescription, lessonPanel);
            mShowMode = true;
            PauseTimeSpan = new TimeSpan(0, 0, 0);
            // The pause is given in seconds. For example, a value of 5 gives 00:00:05, while 0 or
            // a negative value keeps the zero span.
            if (this.mLessonText.mPauseTime > 0)
            {
                PauseTimeSpan = new TimeSpan(0, 0, mLessonText.mPauseTime);
            }

            mAnswer = ShowQuestionDialog();
        }

        protected bool ShowQuestionDialog()
        {
            return true;
        }

        protected override void StopInputControl(bool showResult)
        {
            // The base method is called only when mAnswer is true; otherwise stopping the input
            // control does nothing.
            if (mAnswer)
            {
                base.StopInputControl(showResult);
            }
        }

        protected override string GetGotoZeile()
        {
            string gotoZeile = base.GetGotoZeile();

            // the user is asked , the count of lines to reset should not be incremented
            mResetLine = false;
            // After this, mResetLine simply equals mAnswer.
            if (mAnswer)
            {
                mResetLine = true;
            }

            return gotoZeile;
        }

        /// <summary>
        /// This is false until Init runs.
        /// </summary>
        private bool mAnswer;
    }
}
