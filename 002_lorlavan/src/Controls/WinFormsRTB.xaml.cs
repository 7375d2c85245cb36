using System;
using System.Collections.Generic;
using System.Net;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using CytaRen.RTB;
using System.Windows.Forms;
using SLF;

namespace lorlavan.src.Controls
{
    /// <summary>
    /// Interaction logic for WinFormsRTB.xaml
    /// </summary>
    public partial class CWinFormsRTB : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// State used to prepare the hosted rich text box.
        /// </summary>
        protected string mText;
        protected bool mIsLoaded;
        /// <summary>
        /// Keyboard processor available to code in the same assembly.
        /// </summary>
        internal IKeyboardProcessor mKeyboardProcessor;

        /// <summary>
        /// Scrolling: IsOn allows it, OnCaret moves the caret along to the top row, the last
        /// RowsMin rows stay in view at the end; mEndRowIndex is the last top row (at least 1).
        /// </summary>
        public bool IsOn = true;
        public bool OnCaret;
        public int mEndRowIndex = 1;
        protected int mRowsMin = 1;

        /// <summary>
        /// The scrollable wrapper holding this control, if any.
        /// </summary>
        public CScrollableRTB scrollableRTB;

        private const int EM_LINESCROLL = 0xB6, EM_GETFIRSTVISIBLELINE = 0xCE;

        [DllImport("user32.dll")]
        private static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

        public int RowsMin
        {
            get { return mRowsMin; }
            set { mRowsMin = value; RecalcRows(); }
        }

        public CCursor pCursor
        {
            get { return new CCursor(mWinFormsRTB); }
        }

        /// <summary>
        /// InitializeComponent creates mWinHost and the hosted CMyRTB from the XAML, so it must run
        /// before either is used.
        /// </summary>
        public CWinFormsRTB()
        {
            InitializeComponent();
        }

        //prepare for play
        public void Init(string text)
        {
            mText = text;
            SetText(text);
            mWinFormsRTB.Select(0, 0);
        }

        /// <summary>
        /// Replaces the content with plain text ("" clears).
        /// </summary>
        public void SetText(string text)
        {
            mWinFormsRTB.Text = text;
            RecalcRows();
        }

        /// <summary>
        /// Appends markup: &lt;br&gt; and &lt;/p&gt; break the line, &lt;b&gt;, &lt;i&gt;, &lt;u&gt; (and
        /// their end tags) switch the style, other tags are dropped, entities are decoded.
        /// </summary>
        public void AppendRichText(string text)
        {
            var style = System.Drawing.FontStyle.Regular;
            foreach (string part in Regex.Split(text ?? "", "(<[^>]*>)"))
            {
                Match tag = Regex.Match(part, @"^<\s*(/?)\s*(\w+)");
                string name = tag.Groups[2].Value.ToLowerInvariant();
                bool end = tag.Groups[1].Value == "/";
                var bit = name == "b" || name == "strong" ? System.Drawing.FontStyle.Bold
                    : name == "i" || name == "em" ? System.Drawing.FontStyle.Italic
                    : name == "u" ? System.Drawing.FontStyle.Underline : System.Drawing.FontStyle.Regular;
                if (!tag.Success)
                    AppendRun(WebUtility.HtmlDecode(part), style);
                else if (name == "br" || (name == "p" && end))
                    AppendRun("\n", style);
                else
                    style = end ? style & ~bit : style | bit;
            }
            RecalcRows();
        }

        private void AppendRun(string run, System.Drawing.FontStyle style)
        {
            if (run.Length == 0)
                return;
            mWinFormsRTB.Select(mWinFormsRTB.TextLength, 0);
            mWinFormsRTB.SelectionFont = new System.Drawing.Font(mWinFormsRTB.Font, style);
            mWinFormsRTB.SelectedText = run;
        }

        /// <summary>
        /// Gives the hosted box the keyboard focus.
        /// </summary>
        public void Select()
        {
            mWinHost.Focus();
            mWinFormsRTB.Select();
        }

        /// <summary>
        /// Scrolls the view one line down while IsOn and the last top row is not reached.
        /// </summary>
        public void RunScrollLine()
        {
            RecalcRows();
            if (!IsOn || !mIsLoaded)
                return;
            int top = (int)SendMessage(mWinFormsRTB.Handle, EM_GETFIRSTVISIBLELINE, IntPtr.Zero, IntPtr.Zero);
            if (top >= mEndRowIndex)
                return;
            SendMessage(mWinFormsRTB.Handle, EM_LINESCROLL, IntPtr.Zero, (IntPtr)1);
            if (OnCaret)
                mWinFormsRTB.Select(mWinFormsRTB.GetFirstCharIndexFromLine(top + 1), 0);
        }

        /// <summary>
        /// Real (wrapped) line count, known once the box is loaded.
        /// </summary>
        private void RecalcRows()
        {
            if (mIsLoaded)
                mEndRowIndex = Math.Max(1, mWinFormsRTB.GetLineFromCharIndex(mWinFormsRTB.TextLength) - mRowsMin + 1);
        }



        //fortest problem with focus and keycodes
        protected override void OnGotKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
            base.OnGotKeyboardFocus(e);
            if (e.NewFocus == this)
                Select();
        }



        //to turn on after the lesson is recalculatede
        //auto scroll did not work without this.
        public void RunAutoScroll()
        {
            RecalcRows();
            IsOn = true;
        }

        //recalc real linecount every tic
        //called at the very begining of the timer
        private void AutoTimer_Tick(object sender, EventArgs e)
        {
            RecalcRows();
        }

        /// <summary>
        /// Prepares the lines for play, one per row; returns the text shown.
        /// </summary>
        internal string Init(List<string> patterns)
        {
            string text = string.Join("\n", patterns);
            Init(text);
            return text;
        }


        //for endgame when losing focus
        public void RefreshUI()
        {
            mWinFormsRTB.Refresh();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            mIsLoaded = true;
            RecalcRows();
        }

        private void UserControl_Unloaded(object sender, RoutedEventArgs e)
        {
            mIsLoaded = false;
        }
    }

    /// <summary>
    /// The caret of a hosted rich text box; pChar is the character at it ("" at the end).
    /// </summary>
    public class CCursor
    {
        private System.Windows.Forms.RichTextBox mRTB;

        internal CCursor(System.Windows.Forms.RichTextBox rtb)
        {
            mRTB = rtb;
        }

        public string pChar
        {
            get
            {
                string text = mRTB.Text;
                int pos = mRTB.SelectionStart;
                return pos < text.Length ? text.Substring(pos, 1) : "";
            }
        }
    }
}
