/*
 * Runs a lesson made of parts, on top of CLessonController4. Init and the next button both load
 * the next part of the description. Loading a part sets the template text in the input control and
 * in the scrolling text, applies the input rules for the part's kind, and shows the controls panel
 * only for emot parts. Stopping the input raises the stop line, stops the control and prepares the
 * next lesson. The base key-stroke delay, time-limit and key-press handlers are overridden with
 * empty bodies, so they do nothing here.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Controls;
using System.Threading;
using System.Windows;
using lorlavan.src.Controls;
using SLF;

namespace lorlavan.src.Engine
{
    /// <summary>
    /// black - typing
    /// </summary>
    public class CLessonController60 : CLessonController4
    {
        static Mutex mutex = new Mutex();
        protected CLessonDescription60 mLessonDescription;

        //overriden
        public override void OnKeyStrokeDelay(object sender, EventArgs e)
        {
        }


        //overriden
        public override void OnMaxTimeElapsed(object sender, EventArgs e)
        {
        }

        //overriden
        //empty (no delay between key pressed and char from text added)
        public override void OnKeyPress(object sender, KeyPressEventArgs e)
        {
        }

        //XmlVariableStructs - only for the control variables
        //overriden
        public override void Init(CInputTextControl inputControl, CScrollableRTB scrollableText, CLessonDescription lessonDescription, CLessonPanel lessonPanel, System.Windows.Controls.ProgressBar progressbar)
        {
            // base.Init must run first, so the input control, scrolling text and lesson panel
            // exist before LoadNextPart uses them.
            base.Init(inputControl, scrollableText, lessonDescription, lessonPanel, progressbar);
            mLessonDescription = lessonDescription as CLessonDescription60;
            LoadNextPart();
        }


        //overriden
        //on communication error
        public override void OnButtonNextClick(object sender, RoutedEventArgs e)
        {
            LoadNextPart();
        }

        protected override void StopInputControl(bool showResult)
        {
            // Replaces the stop line of 1 or 2 that PrepareParamters set, before the control
            // stops.
            mInputControl.pTextStopLine = 2000;
            mInputControl.Stop(showResult);
            mInputControl.Enter();
            mInputControl.Focus();

            // Runs after the input control has stopped and taken the focus back.
            PrepareNextLesson();
        }


        /// <summary>
        /// init for next in turn controller
        /// base for the next controller to start
        /// </summary>
        protected void LoadNextPart()
        {
            // The part advances first, so the template text and pLessonPart read below belong to
            // the new part.
            mLessonDescription.GetNextPart();
            mInputControl.Init(this);

            // The previous part's input and panel text are cleared before the new template is set.
            mInputControl.Clear();
            mLessonPanel.mStackPanelText.Children.Clear();

            PrepareTemplateText();
            PrepareParamters();

            mInputControl.Enter();
            mInputControl.Focus();

            mScrollableText.Show();

            // The controls panel is hidden for every part kind except emot.
            if (mLessonDescription.pLessonPart == CLessonDescription60.ELessonPart.emot)
            {
                mLessonPanel.mControlsStackPanel.Visibility = Visibility.Visible;
            }
            else
            {
                mLessonPanel.mControlsStackPanel.Visibility = Visibility.Hidden;
            }


            mLessonDescription.SetPanel();
        }

        //overriden
        protected override void PrepareTemplateText()
        {
            // The same template text is used as the input control's back text and as the scrolling
            // text.
            mInputControl.BackText = mLessonDescription.pTemplateText;
            mScrollableText.Init(mLessonDescription.pTemplateText);
        }

        //overriden
        protected override void PrepareParamters()
        {
            switch (mLessonDescription.pLessonPart)
            {
                // Both kinds stop after one line, keep the back characters visible and turn
                // mOnlyOriginalChars off.
                case CLessonDescription60.ELessonPart.emot:
                case CLessonDescription60.ELessonPart.strong:
                    //mime 1 line of emots
                    mInputControl.pTextStopLine = 1;
                    mInputControl.pBackCharsInvisibility = false;
                    mInputControl.mOnlyOriginalChars = false;
                    break;
                // A part of any kind not listed here leaves the previous part's input settings in
                // place.
                case CLessonDescription60.ELessonPart.normal:
                    mInputControl.pBackCharsInvisibility = true;
                    //perevod stroki
                    mInputControl.mOnlyOriginalChars = true;
                    mInputControl.pTextStopLine = 2;
                    // EnterChars holds the new-line string and an apostrophe.
                    mInputControl.EnterChars = new List<string> { Engine.CConstants.NewLineString, "'" };
                    break;
            }
        }
    }
}
