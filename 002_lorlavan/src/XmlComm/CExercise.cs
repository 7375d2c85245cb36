#pragma warning disable 1591

namespace lorlavan.src.XmlComm
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Xml;
    using lorlavan.src.Exceptions;
    using lorlavan.src.Log;
    using lorlavan.src.XmlComm;

    /// <summary>
    ///   Base class for all exercise types
    /// </summary>
    public class CExercise : CResponseObject
    {
        // Fields
        
        protected string mContent;

        protected int mType;

        private static CMainWindow mMainWindow;
             
       
        // Properties

        internal int pType
        {
            get { return mType; }
            set { mType = value; }
        }

        public string pContent
        {
          get { return mContent; }
        }


        // Methods

        /// <summary>
        ///   The window that shows the lessons of the answers
        /// </summary>
        internal static CMainWindow pMainWindow
        {
            get { return mMainWindow; }
        }

        public static void SetMainWindow(CMainWindow window)
        {
            mMainWindow = window;
        }

        /// <summary>
        ///   Creates the exercise of the given type (CXmlLoader.ElementType); every type is a CExercise
        /// </summary>
        public static CExercise CreateObject(string elementType)
        {
            CExercise exercise = new CExercise();
            exercise.mType = int.Parse(elementType);
            return exercise;
        }

        public override void LoadFromElement(XmlElement element)
        {
            base.LoadFromElement(element);
            mContent = Get(element, "content", true);        
            mType = GetInt(element, "type", true);
        }  
          
        /// <summary>
        ///   Acquire exercise index number
        /// </summary>
        /// <returns>Lesson number converted to int</returns>
        public int GetIndex()
        {
            // Padding does not change the numeric value, e.g. "7" becomes "07", which is 7. A
            // non-numeric lesson number throws FormatException; a null one throws in
            // NormalizeLessonNumber.
            return Convert.ToInt32(NormalizeLessonNumber(mLessonNumber));
        }

        /// <summary>
        /// Normalize lesson number parameter is parameter is less then 2 chars.
        /// </summary>
        /// <param name="lessonNumber">Raw lesson number string</param>
        /// <returns>Normalized lesson number string</returns>
        public static string NormalizeLessonNumber(string lessonNumber)
        {
            // Left-pads with zeros to at least two characters: "7" gives "07", "" gives "00",
            // "123" is unchanged. A null argument throws on the Length check.
            string normNumber = lessonNumber;

            while (normNumber.Length < 2) 
                    normNumber = "0" + normNumber;

            return normNumber;
        }
    }
}

#pragma warning restore 1591
