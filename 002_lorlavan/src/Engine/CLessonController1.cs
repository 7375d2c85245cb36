/*
 * Runs a lesson that asks for one character at a time. Init strips the line breaks from the
 * content, hooks the control's text input and shows the first character. Each typed character is
 * then compared with the next expected one: a match advances, and otherwise the expected character
 * is recorded as an error.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using lorlavan.src.Controls;

namespace lorlavan.src.Engine
{
    /// <summary>
    /// Single-character lesson: the characters of the text are asked one by one, each until it is
    /// typed right; the label counts the key presses and errors.
    /// </summary>
    public class CLessonController1 : CLessonController
    {
        private CCharacterInputControl mInput;
        private Label mLabelAttempts;

        public void Init(CCharacterInputControl input, Label attempts)
        {
            mInput = input;
            mLabelAttempts = attempts;
            mDescription.Init();
            mText = mDescription.pContent.Replace("\r", "").Replace("\n", "");
            mStopped = false;
            input.PreviewTextInput += OnTextInput;
            input.InitProgressBars(0, mText.Length);
            // Content that is empty once its line breaks are removed makes this index throw.
            input.ChangeCharacter(mText[0]);
        }

        private void OnTextInput(object sender, TextCompositionEventArgs e)
        {
            e.Handled = true;
            if (mStopped || e.Text.Length == 0)
                return;
            // mTyped only grows by correct characters, so it is a prefix of mText and its length
            // indexes the expected character.
            char expected = mText[mTyped.Length];
            mKeyPresses++;
            mInput.SetLabelWrittenChar(Visibility.Visible, e.Text);
            if (e.Text[0] == expected)
                mTyped += expected;
            else
                mErrors.Add(expected.ToString());
            mInput.SetProgress(mTyped.Length);
            mLabelAttempts.Content = string.Format(CStrResources.GetString("lesson_attempts"), mKeyPresses, mErrors.Count, mErrorLimit);
            // An error limit of zero or less means no limit. With a limit of 3 the lesson goes on
            // through the third error and ends at the fourth.
            if (mTyped.Length < mText.Length && (mErrorLimit <= 0 || mErrors.Count <= mErrorLimit))
            {
                mInput.ChangeCharacter(mText[mTyped.Length]);
                return;
            }
            if (mTyped.Length < mText.Length)
                mReport = "FAILED";
            EndLesson();
        }
    }
}
