/*
 * A lesson controller on top of CLessonController4 that reworks the text for repeating errors.
 * Ctrl+F4 pushes the step and instruction counters to their ends and moves to the next
 * instruction. PrepareTemplateText rebuilds mText for the next run and always clears the collected
 * errors. StopInputControl either evaluates and shows the result, or drops the current progress
 * and difficulty entries and moves on.
 */
using System;
using System.Windows.Threading;
using System.Windows.Forms;

using System.Linq;

namespace lorlavan.src.Engine
{
    // Error Repetition
    public class CLessonController6 : CLessonController4
    {
        public override void OnKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F4 && e.Control)
            {
                mTest = 3456;

                mCounterStep = mLimit;
                mCounterInstruction = 30000;

                NextInstruction();

                e.Handled = true;
            }

            // The key still goes to the base handler, even after being marked handled.
            base.OnKeyDown(sender, e);
        }

        protected override void PrepareTemplateText()
        {
            // The remaining room: MAX_REPETITION minus the errors collected. With the cursor shown
            // and at least 10 left, the loop below runs. Otherwise text generated from the class
            // file is put in front.
            int size = mLessonText.MAX_REPETITION - mErrors.Count;

            // change cursor only if there is Easy to Hard sequence
            if (mShowCursor && size >= 10)
            {
                size = mErrors.Count;     // this hack gets strait order

                float difficulty = CLessonHelper.GetDifficulty(mLessonDescription);

                for (int i = size; i < mLessonText.MAX_REPETITION; i++)
                {
                    int end = CLessonHelper.DOG_YEAR;

                    difficulty = CLessonHelper.GetDifficulty(mLessonDescription);

                    // Difficulty below 5 searches for word position 0 and 6 or more for half of
                    // DOG_YEAR; from 5 up to 6 it keeps DOG_YEAR.
                    if (difficulty < 5)
                        end = 0;

                    if (difficulty >= 6.0)
                        end = CLessonHelper.DOG_YEAR / 2;

                    int position = CLessonHelper.BinSearch(mLessonText.GetWordPosition(end), mText);

                    string prefix = mText.Substring(0, position);

                    // Each pass puts a prefix of mText, up to the searched position, in front of
                    // mText, so the text grows. The loop ends early once it holds exactly DOG_YEAR
                    // spaces.
                    mText = mText.Insert(0, prefix);

                    if (mShowCursor && mText.Count(x => x == ' ') == CLessonHelper.DOG_YEAR)
                    {
                        break;
                    }
                }                

            }
            else
            {
                mText = CFile.GenerateFromFile(CDirectories.STORE + @"class_" + mLessonDescription.Class.ToString()) + " " + mText;
            }            

            // clear previous errors
            mErrors.Clear();

            mCurrentRepetition = 0;
            mNewError = false;
        }

        /// <summary>
        /// The ratio is truncated to an integer: 50 and 40 give 1 (1.25), while 40 and 50 give 0
        /// (0.8).
        /// </summary>
        public int GetCompletness(float minValueToProgress, float actValue)
        {
            return (int)(minValueToProgress / actValue);
        }

        protected override void StopInputControl(bool showResult)
        {
            base.StopInputControl(showResult);
            // Blocks the calling thread for 100 ms before the result is handled.
            System.Threading.Thread.Sleep(100);

            if (showResult)
            {
                mCorrect = Postambule();
                mLessonPanel.Refresh();

                if (mCorrect)
                {
                    mLessonPanel.FocusText(CGlobDefs.MSG_KEY1_CONTINUE);
                }
            }
            else
            {
                // Without a result, the current counter and difficulty entries are popped before
                // the next instruction starts, so both stacks must hold an entry here.
                mProgressStack.Pop();       // pop current counter
                mEasyToHard.Pop();          // pop current EasyToHard

                NextInstruction();
            }

            mStopped = false;
        }
    }
}
