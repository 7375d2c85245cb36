using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using lorlavan.src.Engine;

namespace lorlavan.src.Controls
{
    /// <summary>
    /// Typed text over the grey template (BackText). Enter characters break the line; after
    /// pTextStopLine lines (0: no limit) or Stop no character is taken.
    /// </summary>
    public partial class CInputTextControl : UserControl
    {
        private CLessonPanel mPanel;
        private string mBackText = "", mTyped = "";
        private bool mStopped;

        public List<string> EnterChars = new List<string> { Engine.CConstants.NewLineString };
        /// <summary>
        /// Only the character of the template at the typed position is taken.
        /// </summary>
        public bool mOnlyOriginalChars;
        /// <summary>
        /// The template is hidden where it is typed over.
        /// </summary>
        public bool pBackCharsInvisibility { get; set; }
        public int pTextStopLine { get; set; }

        public string BackText
        {
            get { return mBackText; }
            set { mBackText = value ?? ""; Render(); }
        }

        public CInputTextControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Starts empty for the lesson of the controller.
        /// </summary>
        public void Init(CLessonController controller)
        {
            Clear();
        }

        public void InitPatternControl(CLessonPanel panel)
        {
            mPanel = panel;
        }

        /// <summary>
        /// Shows the first line of the text as template unless the controller has set one.
        /// </summary>
        public void ProcessTextToInput(string text)
        {
            if (mBackText == "")
                BackText = text.Split('\n')[0].TrimEnd('\r');
            mPanel.Refresh();
        }

        public void Clear()
        {
            mTyped = "";
            mStopped = false;
            Render();
        }

        public void Enter()
        {
            mTyped += "\n";
            mStopped |= pTextStopLine > 0 && mTyped.Count(c => c == '\n') >= pTextStopLine;
            Render();
        }

        /// <summary>
        /// Takes no more characters; with the result the typed text blinks.
        /// </summary>
        public void Stop(bool showResult)
        {
            mStopped = true;
            if (showResult)
                mTypedTextBlock.BeginAnimation(OpacityProperty, new DoubleAnimation(0.2, 1.0, TimeSpan.FromMilliseconds(300)) { RepeatBehavior = new RepeatBehavior(3) });
        }

        public void StopAnimation()
        {
            mTypedTextBlock.BeginAnimation(OpacityProperty, null);
        }

        public void OnWrittenCharReceived(KeyEventArgs e)
        {
            if (e.Key == Key.Enter && !mStopped)
                Enter();
        }

        public void OnWrittenCharReceived(char typed)
        {
            if (mStopped)
                return;
            if (EnterChars.Any(s => s.IndexOf(typed) >= 0))
                Enter();
            else if (!mOnlyOriginalChars || (mTyped.Length < mBackText.Length && mBackText[mTyped.Length] == typed))
            {
                mTyped += typed;
                Render();
            }
        }

        protected override void OnTextInput(TextCompositionEventArgs e)
        {
            foreach (char typed in e.Text)
                OnWrittenCharReceived(typed == '\r' ? '\n' : typed);
            e.Handled = true;
        }

        private void Render()
        {
            mTypedTextBlock.Text = mTyped;
            int typed = Math.Min(mTyped.Length, mBackText.Length);
            mBackTextBlock.Text = pBackCharsInvisibility ? Regex.Replace(mBackText.Substring(0, typed), "[^\n]", " ") + mBackText.Substring(typed) : mBackText;
        }
    }
}
