/*
 * A lesson controller built on CLessonController8 that starts at once: Init unblocks input and
 * starts the clock. Its template text is split into word units, with blind mode on only for
 * BLIND_TEXT. Showing the result just stops input with showResult true. Key presses reach the base
 * handler only while mTimer is disabled.
 */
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

namespace lorlavan.src.Engine
{
    public class CLessonController7 : CLessonController8
    {
        public override void Init(CInputTextControl inputControl, lorlavan.src.Controls.CScrollableRTB scrollableText, CLessonDescription lessonDescription, lorlavan.src.Controls.CSemaphore semaphore, lorlavan.src.Controls.CLessonPanel lessonPanel)
        {
            base.Init(inputControl, scrollableText, lessonDescription, semaphore, lessonPanel);

            // Runs after base.Init, so input is open and the clock is running as soon as setup
            // ends, with no separate start step.
            this.UnBlockInput();
            this.StartClock();
        }

        protected override void PrepareTemplateText()
        {
            this.mTemplateText = new CTemplate(this.LoadText(mLessonDescription.mExerciseFile, LorlaVan.mLanguage.Code), null, CTemplate.ETemplateUnitType.WORD, this.mAlphabet, this.mNumOfPass,0.0, LorlaVan.mCurrentExercise == (int)Utils.EXERCISE.BLIND_TEXT, false);
        }

        protected override void ShowResult()
        {
            this.StopInputControl(true);
        }

        public override void OnKeyPress(object sender, KeyPressEventArgs e)
        {
            if (!this.mTimer.Enabled) {
                base.OnKeyPress(sender, e);
            }
        }
    }
}
