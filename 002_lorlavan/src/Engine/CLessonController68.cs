/*
 * A lesson controller that records when the first correctly typed key arrives. For the TAP_TEST
 * exercise, it turns the elapsed whole seconds into the clock limit when input stops. Init
 * configures the inherited clock with a key-press limit of 70 that blocks input once reached.
 * OnKeyPress only notes the start time before passing every key to the base handler.
 */
using System;

using System.Windows;
using System.Windows.Controls;

using System.Windows.Threading;
using System.Windows.Resources;

using System.Windows.Forms;

using lorlavan.src.XmlComm;
using lorlavan.src.Controls;
using lorlavan.src.Engine;
using lorlavan.src.service;
using lorlavan.language;

namespace lorlavan.src.Engine {
    public class CLessonController68 : CLessonController2 {
        /// <summary>
        /// Stays true until a key matching the character at the scrolled text's cursor is pressed;
        /// from then on mStart holds that moment.
        /// </summary>
        protected bool mFisrtKeyPress = true;
        protected int mKeyPressCount = 0;
        protected DateTime mStart;

        public override void OnKeyPress(object sender, KeyPressEventArgs e)
        {

            if (this.mFisrtKeyPress) {
                // Keys that do not match the cursor character leave the timing unstarted, so wrong
                // keys before the first correct one add nothing to the elapsed time.
                if (e.KeyChar.ToString() == this.mScrolledText.mWinFormsRTB1.pCursor.pChar) {
                    this.mStart = DateTime.Now;
                    this.mFisrtKeyPress = false;
                }
            }

            base.OnKeyPress(sender, e);

        }

        public override void Init(CInputTextControl inputControl, lorlavan.src.Controls.CScrollableRTB scrollableText, CLessonDescription lessonDescription, lorlavan.src.Controls.CLessonPanel lessonPanel)
        {
            base.Init(inputControl, scrollableText, lessonDescription, lessonPanel);

            // These assignments come after base.Init, so they replace any clock values the base
            // set.
            this.mClock.LimitUnit = CClock.EClockUnit.KEY_PRESS1;
            this.mClock.StartLimit = 70;
            this.mClock.blockWhenLimitReached = true;

        }

        protected override void StopInputControl(bool showResult)
        {
            // For TAP_TEST the limit becomes the whole seconds since the first correct key,
            // truncated, so 12.8 s counts as 12, or 0 when no correct key started the timing. This
            // runs before the base stops input.
            if (LorlaVan.mCurrentExercise == (int)Utils.EXERCISE.TAP_TEST) {
                this.mClock.UpdateLimit(CClock.EClockUnit.SECOND, this.mFisrtKeyPress ? 0 : (int) DateTime.Now.Subtract(this.mStart).TotalSeconds);
                this.UpdateTimerTime();
            }
            base.StopInputControl(showResult);
        }
    }
}
