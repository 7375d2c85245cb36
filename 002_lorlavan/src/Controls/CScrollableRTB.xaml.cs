using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Forms;

using lorlavan.src.service;
using lorlavan;
using lorlavan.src;
using lorlavan.src.Engine;

namespace lorlavan.src.Controls {
    /// <summary>
    /// Interaction logic for CScrollableRTB.xaml
    /// </summary>
    public partial class CScrollableRTB : System.Windows.Controls.UserControl {

        private Timer mTimer;
        private string mText;

        private int mMaxTimer;
        private bool mTextRepeat;
        /// <summary>
        /// Auto-scroll was running when the control was unloaded, so it runs again when loaded.
        /// </summary>
        private bool mResumeAutoScroll;

        /// <summary>
        /// Scrolls one line at once, whether or not the auto-scroll timer is running.
        /// </summary>
        public void ScrollLine() {
            this.mWinFormsRTB1.RunScrollLine();
        }

        public CScrollableRTB() {
            this.mTimer = new Timer();
            this.mTimer.Tick += new EventHandler(AutoTimer_Tick);
            this.mMaxTimer = 15000;
            this.mTextRepeat = false;

            this.InitializeComponent();
        }

        /// <summary>
        /// Takes the row count and total time from the global config.
        /// </summary>
        public void RunAutoScroll() {
            this.RunAutoScroll(LorlaVan.mConfig.RowsMin, LorlaVan.mConfig.MaxScrollTime);
        }

        /// <summary>
        /// If the timer is already running, the call does nothing, so new rowsMin or maxTime values
        /// apply only after StopAutoScroll.
        /// </summary>
        public void RunAutoScroll(int rowsMin, int maxTime) {
            if (!this.mTimer.Enabled) {
                // Switched off while the row count changes and back on before the timer starts.
                this.mWinFormsRTB1.IsOn = false;
                this.mWinFormsRTB1.OnCaret = false;
                this.mWinFormsRTB1.RowsMin = rowsMin;
                this.mMaxTimer = maxTime;
                // Spreads the total time evenly over the rows. For example, 15000 ms over 30 rows
                // gives one line every 500 ms.
                this.mTimer.Interval = this.mMaxTimer / this.mWinFormsRTB1.mEndRowIndex;
                this.mWinFormsRTB1.IsOn = true;
                this.mTimer.Enabled = true;
            }
        }

        public void StopAutoScroll() {
            this.mTimer.Enabled = false;
        }

        private void AutoTimer_Tick(object sender, EventArgs e) {

            this.mWinFormsRTB1.RunScrollLine();

        }

        public void RefreshUI() {
            this.InvalidateVisual(); // call to repaint itself
        }


        public void Init(String text, bool textRepeat) {
            this.mText = text;
            this.mTextRepeat = textRepeat;

        }

        public void Init(String text) {
            this.Init(text, false);
        }

        /// <summary>
        /// Joined with "\r\n" so that PrepareText splits it back into the same lines.
        /// </summary>
        public void Init(List<String> lines) {
            this.Init(String.Join("\r\n", lines), false);
        }

        /// <summary>
        /// Shows the text given to Init.
        /// </summary>
        public void Show() {
            this.PrepareText();
            this.Visibility = Visibility.Visible;
        }

        public void PrepareText() {

            int repeats = 20;
            if (!this.mTextRepeat) repeats = 0;

            List<string> lines = this.mText.Split(new string[] { "\r\n" }, StringSplitOptions.None).ToList();
            int size = lines.Count;
            for (int i = 0; i < size; i++) {
                lines[i] += " ";
                // With the repeat flag on, the number of marks grows with the line count. For
                // example, 30 lines with RowsMin 10 give 30 / 5 = 6 marks per line, and never fewer
                // than 1. With it off no marks are added.
                if (this.mTextRepeat) {
                    repeats = size / (LorlaVan.mConfig.RowsMin / 2);
                    repeats = System.Math.Max(repeats, 1);
                }
                for (int j = 0; j < repeats; j++) {
                    // Even and odd lines get different marks, so neighbouring lines can be told
                    // apart.
                    lines[i] += ((i % 2 == 0) ? Utils.TEXTLINES_MARK_EVEN : Utils.TEXTLINES_MARK_ODD);
                }
                lines[i] += " ";
            }

            this.mWinFormsRTB1.Init(lines);
        }

        // Event handlers

        private void UserControl_Loaded(object sender, RoutedEventArgs e) {
            if (this.mResumeAutoScroll) this.mTimer.Enabled = true;
        }


        private void mWinFormsRTB1_SizeChanged(object sender, SizeChangedEventArgs e) {
        }

        private void mWinFormsRTB1_Loaded(object sender, RoutedEventArgs e) {
            // The back reference is set before focus is taken, so the inner control can reach this
            // wrapper.
            this.mWinFormsRTB1.scrollableRTB = this;
            this.mWinFormsRTB1.Select();
            this.mWinFormsRTB1.Focus();
        }


        private void UserControl_Unloaded(object sender, RoutedEventArgs e) {
            // The timer stops with the control, so it no longer ticks or keeps the control alive.
            this.mResumeAutoScroll = this.mTimer.Enabled;
            this.StopAutoScroll();
        }

    }
}
