/*
 * Keeps one shared subject id and lesson number, read from stored settings when the class is first
 * used; the name and abbreviation stay empty. ReinitializeFromIniFile rereads only the id.
 */
#pragma warning disable 1591

using lorlavan.src.XmlComm;

namespace lorlavan.src.Engine
{
    /// <summary>
    /// Предмет : language/english by instance
    /// </summary>
    public class CSubject
    {
        private static CSubject instance = new CSubject();

        private int mId;                    // Subject ID
        private string mLessonNumber;       // Initial lesson number
        private string mAbbreviation;       // Abbreviation

        private string mName;               // Subject name
        
        /// <summary>
        /// Предмет : language/english by instance
        /// </summary>
        private CSubject()
        {
            // The unboxing casts need an int subject and a string lesson number, otherwise they
            // throw. CSettings supplies 1 and "01" when nothing is stored.
            mId = (int) CSettings.Instance().GetRegistryParameter(ERegistryParameters.Subject);
            mLessonNumber = (string)CSettings.Instance().GetRegistryParameter(ERegistryParameters.LessonNumber);

            mName = "";

            mAbbreviation = "";
        }

        public static CSubject Instance()
        {
            return instance;
        }

        #region Properties

        public int pId
        {
            get
            {
                return mId;
            }
            set
            {
                mId = value;
            }
        }
        public string pLessonNumber
        {
            get
            {
                return mLessonNumber;
            }
            set
            {
                mLessonNumber = value;
            }            
        }
        public string pAbbreviation
        {
            get
            {
                return mAbbreviation;
            }
        }
        public string pName
        {
            get
            {
                return mName;
            }
        }

        #endregion

        /// <summary>
        /// Used on a course change. The lesson number keeps its earlier value.
        /// </summary>
        public void ReinitializeFromIniFile()
        {
            mId = (int)CSettings.Instance().GetRegistryParameter(ERegistryParameters.Subject);            
        }
    }
}

#pragma warning restore 1591
