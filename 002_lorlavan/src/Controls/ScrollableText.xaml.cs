using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Timers;
using System.Threading;
using System.Windows.Threading;

namespace lorlavan.src.Controls
{
    /// <summary>
    /// Interaction logic for CScrollableText.xaml
    /// </summary>
    public partial class CScrollableText : UserControl
    {
        /// <summary>
        /// Vertical space added below each text block before the next one starts.
        /// </summary>
        const double mGap = 5; //px
        /// <summary>
        /// System.Timers fires on a thread-pool thread, so the handler hands each tick to the UI
        /// thread through Dispatcher.Invoke.
        /// </summary>
        const int mTimerInterval = 1; //ms
        /// <summary>
        /// Each tick moves every line up by this many pixels.
        /// </summary>
        const double mPixelPerTick = 1.0;//1 px/tick

        List<string> mLines;
        string mRawText;
        int mFontSize;
        string mFontFamilyName;
        bool mRepeat;
        bool mStopLastLines;

        LinkedList<TextBlock> mTextBlocks;
        System.Timers.Timer mTimer;

        //for the next (repeat) text block to be appended below
        int mTopIndent;
        int mLineSpacing;
        int mLineCounter;

        public CScrollableText()
        {
            InitializeComponent();
        }


        /// <summary>
        /// Triggers initialization 
        /// </summary>
        /// <param name="lines"></param>
        public void Init(List<string> lines)
        {
            mLines = lines;

            // Joins the lines with a separator before each one, e.g. "ab","cd" gives a separator,
            // then "ab", a separator, then "cd".
            mRawText = Engine.CConstants.EmptyString;
            foreach (string str in mLines)
            {
                mRawText += Engine.CConstants.NewLineString + str;
            }
            // Drops the separator placed before the first line; blank lines and indentation stay.
            if (mRawText.Length > 0)
                mRawText = mRawText.Substring(Engine.CConstants.NewLineString.Length);
            Init(mRawText);
        }

        /// <summary>
        /// Triggers initialization (canvas loaded event)
        /// </summary>
        /// <param name="lines"></param>
        public void Init(string text)
        {
            mCanvas.Children.Clear();
            mStopLastLines = false;
            // A timer of an earlier Init stops, so only the new one moves the lines.
            mTimer?.Dispose();
            mTimer = new System.Timers.Timer(mTimerInterval);
            mTimer.Elapsed += OnTimer_Elapsed;
            // Empty entries are kept, so blank lines stay in place.
            mLines = PrepareLinesFromText(text);

            mRawText = text;
            mFontSize = 23;
            mFontFamilyName = "Lucida Console";

            mTextBlocks = new LinkedList<TextBlock>();
            // Resets the stacking offset so the first block starts at the top.
            mTopIndent = 0;

            mCanvas.IsEnabled = false;
            mLineCounter = 0;
            mLineSpacing = 0;

            // Exceptions while building blocks are swallowed, leaving whatever was added so far.
            try
            {
                foreach (string line in mLines)
                {
                    AddTextBlock(line);
                }
            }
            catch (Exception)
            {
            }

        }

        private void Canvas_Loaded(object sender, RoutedEventArgs e)
        {
            mCanvas.Focusable = false;
            mCanvas.IsEnabled = false;
            //spacectop is required to cut off unnecessary ending of the lines
            mLineSpacing = (int)(mTextBlocks.First.Value.ActualHeight + mTextBlocks.First.Value.Margin.Top);
            // Lines that fit the canvas, e.g. 270 / 27 = 10.
            int lineCount = (int)(mCanvas.ActualHeight / mLineSpacing);

            // Repeats the whole text until the canvas is full. The inner loop always finishes a
            // pass, so it can add up to one pass more than lineCount.
            while (lineCount>0)
            {
                foreach (string line in mLines)
                {
                    AddTextBlock(line);
                    if (mTextBlocks.Last.Value.ActualHeight < 0)
                        return;
                    lineCount--;
                }
                // With the stop request set, at most one pass is added.
                if (mStopLastLines) 
                    return;
            }
        }

        private List<string> PrepareLinesFromText(string text)
        {
            if (text == null)
                return new List<string>();
            return new List<string>(text.Split(new string[] { Engine.CConstants.NewLineString }, StringSplitOptions.None));
        }

        private void OnTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // The lines, the canvas and new text blocks belong to the UI thread, so the whole tick
            // runs there.
            if (!Dispatcher.CheckAccess())
            {
                Dispatcher.Invoke(new Action(delegate { OnTimer_Elapsed(sender, e); }));
                return;
            }
            // ElementAt walks the linked list from its head on each call.
            for (int i = 0; i < mTextBlocks.Count; i++)
            {
                double newTop = mTextBlocks.ElementAt(i).Margin.Top - mPixelPerTick;
                //set new location for all lines
                Dispatcher.Invoke(new Action(
                    delegate
                    {
                        // Invoke is synchronous, so the captured i still has this iteration's
                        // value.
                        mTextBlocks.ElementAt(i).Margin = new Thickness(mCanvas.Margin.Left, newTop, 0, 0);
                    }));
                //if top is full disappeared
                if (newTop <= -mLineSpacing)
                {
                    Dispatcher.Invoke((new Action(
                        delegate
                        {
                            mCanvas.Children.Remove(mTextBlocks.ElementAt(i));
                            mTextBlocks.RemoveFirst();
                        })));
                }
                //prepare next textblock to go
                //if it is thelast line in block - and it's not yet fullydisplayed (less than child height)
                //and no childs on the canvas
                //and it's not a stop on last lines request
                if (mTextBlocks.ElementAt(i).Margin.Top + mLineSpacing == mCanvas.Height && mCanvas.ActualHeight < mCanvas.Children.Count * mLineSpacing && !mStopLastLines)
                {
                    mLineCounter++;
                    if (mLineCounter == 20) //set up time to appear next text
                    {
                        mLineCounter = 0;
                        int index = i % mLines.Count;
                        AddTextBlock(mLines.ElementAt(index));
                    }
                }
            }

            // be updatable
            Dispatcher.Invoke(new Action(delegate
            {
                // Pumps pending dispatcher work, then forces layout, so the moved lines get drawn.
                DispatcherHelper.DoEvents();
                mCanvas.UpdateLayout();
            }));
        }

        private void AddTextBlock(string text)
        {
            var line = new TextBlock();
            line.FontSize = mFontSize;
            line.FontFamily = new FontFamily(mFontFamilyName);
            line.Text = text;
            line.Margin = new Thickness(mCanvas.Margin.Left, mTopIndent, 0, 0);

            mCanvas.Children.Add(line);
            // Forces layout so ActualHeight is valid for the offset below.
            line.UpdateLayout();
            mTextBlocks.AddLast(line);
            // The next block starts below this one plus the gap, e.g. top 0 and height 27 give 32.
            mTopIndent = (int)(line.ActualHeight + line.Margin.Top + mGap);
        }

        /// <summary>
        /// start displaying lines
        /// </summary>
        public void RunAutoScroll()
        {
            // Init must run first; it creates the timer.
            mTimer.Start();
        }

        protected override Size MeasureOverride(Size constraint)
        {
            // Reports the current size and ignores the constraint, so the text cannot resize the
            // control.
            return new Size(this.ActualWidth, this.ActualHeight);
        }


        object DispatcherCallback(object state)
        {
            return "";
        }

        object DispatcherCallbackRepeat(object state)
        {
            return "";
        }
    }
}
