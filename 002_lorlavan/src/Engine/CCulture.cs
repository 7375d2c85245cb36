#pragma warning disable 1591

namespace lorlavan.src.Engine
{
    using System.Collections.Generic;
    using System.Globalization;
    using System.Threading;
    using lorlavan.src.Log;
	
	/// <summary>
	/// класс - посредник для промавления kyrillic в DB из-за разной кодировки 
	/// CP1251 - для UA DB & VM3 en 
	/// CP1250 - для CZ DB & VS3 en
	/// </summary>
	public class CCulture
	{
		/// <summary>
		/// мар с котнрого можно получить CultureInfo по полю db_lang
		/// </summary>
        Dictionary<string, string> mCultures;

		/// <summary>
		/// установка UI CultureInfo
		/// </summary>
		/// <param name="culture">строка вида: "cs-CZ"</param>
		public static CultureInfo SetThreadCulture(string culture)
		{
            // Throws CultureNotFoundException for a name the system does not know.
            CultureInfo cultureInfo = new CultureInfo(culture);
			
            CCulture.SetThreadCulture(cultureInfo);

			return cultureInfo;
		}
		
        /// <summary>
        /// Sets both formatting and resource lookup culture, only for the calling thread; other
        /// threads keep theirs.
        /// </summary>
        public static void SetThreadCulture(CultureInfo cInfo)
        {
		    Thread.CurrentThread.CurrentCulture = cInfo;
            Thread.CurrentThread.CurrentUICulture = cInfo;
        }

        /// <summary>
        /// кодировка для поля db_lang в таблице LetterKey по упр. CultureInfo
        /// </summary>
        /// <returns></returns>
        public string GetDBLangCode(CultureInfo cInfo)
        {
            // Only the four names registered in the constructor are mapped; any other culture,
            // including neutral ones like "cs", throws KeyNotFoundException.
            return mCultures[cInfo.Name];
        }
        
        /// <summary>
        /// вернуть упр. CultureInfo по поулчьному в DB полю db_lang 
        /// </summary>
        /// <param name="dbName"></param>
        /// <returns></returns>
        public CultureInfo GetCultureInfoByDBName(string dbName)
        {
            // First match wins. "wc/en" belongs to both en-US and en-GB, so which English culture
            // comes back depends on enumeration order.
            foreach (KeyValuePair<string, string> item in mCultures)
            {
                if (item.Value == dbName)
                    return new CultureInfo(item.Key);
            }
            
            // Unknown db names fall back to the thread's current culture instead of failing.
            return CultureInfo.CurrentCulture;
        }

        /// <summary> Property for accessing shared instance </summary>
        public static CCulture Instance
        {
            get
            {            
                return Nested.instance;
            }
        }
        

	    /// <summary>
		/// инит для созданного экземпляра CCulture
		/// </summary>
        CCulture()
        {
            // определяем какие упр. CultureInfo могут обрабатывать DB кодировку
            mCultures = new Dictionary<string, string>();
            // Keys must be specific culture names exactly as CultureInfo.Name gives them; values
            // are the db_lang codes.
            mCultures.Add("en-US", "wc/en");
            mCultures.Add("en-GB", "wc/en");
            mCultures.Add("cs-CZ", "vc/cs");
            mCultures.Add("uk-UA", "wc/ua");
        }



        // lazy singleton holder
        class Nested
        {
            // Explicit static constructor to tell C# compiler
            // not to mark type as beforefieldinit
            static Nested()
            {}

            /// <summary>
            /// Created on first access to Instance, once, under the runtime's type-initializer
            /// lock.
            /// </summary>
            internal static readonly CCulture instance = new CCulture();
        } 
        #region Localization

        /// <summary>
        /// Only "uk-UA" gets Ukrainian ordinals; cs-CZ and every other culture get English. Grades
        /// outside "1" to "11", including "01", are returned unchanged.
        /// </summary>
        public static string GetGradeValue(string cultureName, string grade)
        {
            switch (cultureName)
            {
                case "uk-UA":
                    {
                        if (grade == "1")
                            return "Перший";
                        if (grade == "2")
                            return "Другий";
                        if (grade == "3")
                            return "Третій";
                        if (grade == "4")
                            return "Четвертий";
                        if (grade == "5")
                            return "П'ятий";
                        if (grade == "6")
                            return "Шостий";
                        if (grade == "7")
                            return "Сьомий";
                        if (grade == "8")
                            return "Восьмий";
                        if (grade == "9")
                            return "Дев'ятий";
                        if (grade == "10")
                            return "Десятий";
                        if (grade == "11")
                            return "Одинадцятий";

                        break;
                    }
                default:
                    {
                        if (grade == "1")
                            return "First";
                        if (grade == "2")
                            return "Second";
                        if (grade == "3")
                            return "Third";
                        if (grade == "4")
                            return "Fourth";
                        if (grade == "5")
                            return "Fifth";
                        if (grade == "6")
                            return "Sixth";
                        if (grade == "7")
                            return "Seventh";
                        if (grade == "8")
                            return "Eighth";
                        if (grade == "9")
                            return "Ninth";
                        if (grade == "10")
                            return "Tenth";
                        if (grade == "11")
                            return "Eleventh";

                        break;
                    }
            }

            return grade;
        }

        /// <summary>
        /// The two labels are joined with one space before matching, e.g. val "x" and shiftVal "X"
        /// give "x X"; a key with no shift label, such as "Enter", matches by its own label.
        /// Cultures other than uk-UA, and unmatched pairs, return val unchanged.
        /// </summary>
        public static string GetLetterKeyDescription(string cultureName, string val, string shiftVal)
        {
            switch (cultureName)
            {
                case "uk-UA":
                    {
                        switch ((val + " " + shiftVal).Trim())
                        {
                            case "< >":
                                return "Б";
                            case "x X":
                                return "Х";
                            case "; :":
                                return "Ж";
                            case "\' \"":
                                return "Є";
                            case "] }":
                                return "Ї";
                            case "[ {":
                                return "Х";
                            case "Caps Lock":
                                return "Зафіксувати";
                            case "Enter":
                                return "В";
                            case "Alt":
                                return "Alt";
                            case "Shift":
                                return "Великі";
                        }
                        break;
                    }
                    default:
                    {
                        return val;
                    }
            }

            return val;
        }

        /// <summary>
        /// The cultureName argument plays no part in the result. Keep this list in step with the
        /// uk-UA cases of GetLetterKeyDescription.
        /// </summary>
        public static bool IsButtonTagged( string cultureName, string shiftVal)
        {
            if (shiftVal == "Alt" || shiftVal == "Shift"|| shiftVal == "Enter"||
                 shiftVal == "x X" || shiftVal == "; :" || shiftVal == "\' \""||
                 shiftVal == "] }" || shiftVal == "[ {" || shiftVal == "Caps Lock"||
                 shiftVal == "< >")
                return true;

            return false;
        }

        #endregion
	}
}

#pragma warning restore 1591
