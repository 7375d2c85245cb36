/*
 * Shows lesson progress as twelve rectangles from the XAML, plus labels for a name, lesson numbers
 * and a mark. The constructor collects the rectangles into a list and builds a twelve-entry color
 * table. SetProgress then writes the percentage text and paints every rectangle in the single
 * color that GetColor picks from that table. Captions are localized each time the control loads,
 * and the other public setters each write one label.
 */
#pragma warning disable 1591

namespace lorlavan.src.Controls
{
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;
    using System.Windows.Ink;
    using System.Windows.Input;
    using System.Windows.Media;
    using System.Windows.Media.Animation;
    using System.Windows.Shapes;
    using lorlavan.src.Engine;
    using lorlavan.src.Exceptions;
    using lorlavan.src.Log;


    /// <summary>
    /// Interaction logic for CProgressControl.xaml
    /// </summary>
    public partial class CProgressControl : UserControl
    {
        #region Locals

        /// <summary>
        /// Holds mR1 to mR12 in order, but SetColor paints them all alike.
        /// </summary>
        List<Rectangle> mRectangles;
        /// <summary>
        /// Twelve colors in three bands of four, indexed by tens of percent.
        /// </summary>
        List<Color> mColors;

        #endregion


        #region Common Methods

        public CProgressControl()
        {
            // Must come before InitRectangles, because it assigns the mR1 to mR12 fields that the
            // list collects.
            InitializeComponent();
            
            // Create List of rectangles
            InitRectangles();

            InitColors();
            
            // Starts at 0% with a white name. SetProgress(0) shows an empty value and a black name
            // instead.
            mProgressVal.Content = "0%";
            mProgressName.Foreground = new SolidColorBrush(Colors.White);
        }

        #endregion


        #region Init Methods

        private void InitColors()
        {
            mColors = new List<Color>();

            mColors.Add(Colors.LightSeaGreen);
            mColors.Add(Colors.LightSeaGreen);
            mColors.Add(Colors.LightSeaGreen);
            mColors.Add(Colors.LightSeaGreen);
            mColors.Add(Colors.DodgerBlue);
            mColors.Add(Colors.DodgerBlue);
            mColors.Add(Colors.DodgerBlue);
            mColors.Add(Colors.DodgerBlue);
            mColors.Add(Colors.Red);
            mColors.Add(Colors.Red);
            mColors.Add(Colors.Red);
            mColors.Add(Colors.Red);
        }

        #endregion


        #region Progress Manipulation Methods

        /// <summary>
        /// Divides by ten and clamps to the last entry. So 45 gives index 4 (DodgerBlue), 100 gives
        /// 10 (Red), and 130 gives 13, clamped to 11 (Red). Division truncates toward zero, so -5
        /// gives 0 but -15 gives -1, which the list indexer rejects.
        /// </summary>
        private Color GetColor(int progress)
        {
            int colorIndex = progress / 10;

            if (colorIndex >= mColors.Count)
                colorIndex = mColors.Count - 1;

            return mColors[colorIndex];            
        }

        private void InitRectangles()
        {
            mRectangles = new List<Rectangle>();

            mRectangles.Add(mR1);
            mRectangles.Add(mR2);
            mRectangles.Add(mR3);
            mRectangles.Add(mR4);
            mRectangles.Add(mR5);
            mRectangles.Add(mR6);
            mRectangles.Add(mR7);
            mRectangles.Add(mR8);
            mRectangles.Add(mR9);
            mRectangles.Add(mR10);
            mRectangles.Add(mR11);
            mRectangles.Add(mR12);
        }


        /// <summary>
        /// Each rectangle gets its own new brush of the given color.
        /// </summary>
        private void SetColor(Color color)
        {
            foreach (Rectangle rect in mRectangles)
                rect.Fill = new SolidColorBrush( color );
        }

        public void SetLessonNumber(string lessonNumber)
        {
            mLabelLessonField.Content = lessonNumber;
        }

        public void SetNextLessonNumber(string lessonNumber)
        {
            mLabelNextLessonField.Content = lessonNumber;
        }

        public void HideNextLessonFields()
        {
            // Hidden keeps the labels' layout space, unlike Collapsed.
            mLabelNextLesson.Visibility = Visibility.Hidden;
            mLabelNextLessonField.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Turns the lesson label into a fixed performance readout. SetTexts runs on Loaded and
        /// rewrites the lesson caption, so a call made before loading loses the caption but keeps
        /// the field.
        /// </summary>
        public void SetPerformance2()
        {
            mLabelNextLesson.Visibility = Visibility.Hidden;
            mLabelNextLessonField.Visibility = Visibility.Hidden;

            mLabelLesson.Content = "Performance:";

            mLabelLessonField.Content = "2";
        }

        public void SetProgress(int progress)
        {
            // Zero clears the value and darkens the name, but leaves the rectangles in their
            // previous color. Above zero, the name turns white only from 50 up; lower values keep
            // its current color.
            if (progress == 0)
            {
                mProgressVal.Content = "";
                mProgressName.Foreground = new SolidColorBrush(Colors.Black);
            }
            else
            {
                mProgressVal.Content = progress.ToString() + "%";

                if (progress >= 50)
                    mProgressName.Foreground = new SolidColorBrush(Colors.White);

                SetColor(GetColor(progress));
            }
        }

        /// <summary>
        /// Puts text in place of the progress value; "" clears it.
        /// </summary>
        public void SetProgressText(string text)
        {
            mProgressVal.Content = text;
        }

        public void SetName(string name)
        {
            mProgressName.Content = name;
        }

        public void SetNameBackground(Color color)
        {
            mProgressName.Background = new SolidColorBrush(color);
        }

        public void SetGrade(string grade)
        {
            mLabelMarkText.Content = grade;
        }

        #endregion


        #region Event Handlers

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Runs on every Loaded and overwrites captions set earlier by other methods.
            SetTexts();
        }
        
        #endregion


        #region Control Methods

        public void SetTexts()
        {
            mLabelName.Content = CLang.GetString(87 /*"Name"*/);
            mLabelLesson.Content = CLang.GetString(159 /*"Lesson N:"*/);
            mLabelNextLesson.Content = CLang.GetString(160 /*"Next Lesson N:"*/);
            mLabelMark.Content = CLang.GetString(88 /*"Mark"*/);
        }
        #endregion
    }
}
#pragma warning restore 1591
