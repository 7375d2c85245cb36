#pragma warning disable 1591

namespace lorlavan.src.XmlComm
{
    using System;
    using System.Collections.Generic;
    using System.Configuration;
    using System.Windows;
    using lorlavan.src.Controls;
    using lorlavan.src.Engine;
	using lorlavan.src.Log;


	/// <summary>
	/// Init app settings
	/// </summary> 
    public class CSettings
    {
        // Fields

        private int  mKeyStrokeLimit;

        private string mLogDir;
        
        private bool mForceSWRendering;

        private bool mLogDebug;

        private bool mLogNet;


        // Properties

        public string pLogDir
        {
            get
            {
                return mLogDir;
            }
            set
            {
                mLogDir = value;
            }  
        }

        public bool pLogNet
        {
            get
            {
                return mLogNet;
            }
            set
            {
                mLogNet = value;
            }
        }

        public int pKeyStrokeLimit
        {
            get
            {
                // Always 30: the getter overwrites the field on every read, so no other value
                // reaches callers.
                return mKeyStrokeLimit = 30;
            }
        }

        public bool pForceSWRendering
        {
            get
            {
                return mForceSWRendering;
            }
            set
            {
                mForceSWRendering = value;
            }
        }

        public bool pLogDebug
        {
            get
            {
                return mLogDebug;
            }

            set
            {
                mLogDebug = value;
            }
        }


		
		/// <summary>
		/// Internal, so only code in this assembly can create it. Until set, the log directory is
		/// null and every flag is false.
		/// </summary>
		internal CSettings() 
        {
		}					

        // The program's settings come from App.config, the user's values from the registry key
        // LorlaVan.CONFIG.

        /// <summary>
        /// Registry names of the user's values: the settings window keys them by its controls'
        /// names.
        /// </summary>
        public const string ZOOM_NAME = "mComboBoxZoom";
        private const string PROGRESS_TYPE_NAME = "mComboBoxProgressType";

        /// <summary>
        /// How long a result label stays shown, in milliseconds.
        /// </summary>
        public const int SHOW_RESULT_LABEL_TIMEOUT = 1000;

        /// <summary>
        /// The local lesson log that CLessonLogDB reads.
        /// </summary>
        public static string fileNameLog = CDirectories.FILES + "lessonlog.xml";

        private static CSettings mInstance = new CSettings();

        /// <summary>
        /// Values a user has not stored yet. CSubject unboxes the subject as int and the lesson
        /// number as string; the settings window asserts that a progress type exists.
        /// </summary>
        private static readonly Dictionary<string, object> mDefaults = new Dictionary<string, object>
        {
            { ERegistryParameters.Subject.ToString(), 1 },
            { ERegistryParameters.LessonNumber.ToString(), "01" },
            { PROGRESS_TYPE_NAME, (int)CImageProgressbar.EType.LINE }
        };

        public static CSettings Instance()
        {
            return mInstance;
        }

        public string pWebService
        {
            get { return ConfigurationManager.AppSettings["WebService"]; }
        }

        public bool pSkipLogin
        {
            get { return Convert.ToBoolean(ConfigurationManager.AppSettings["SkipLogin"]); }
        }

        public object GetRegistryParameter(ERegistryParameters parameter)
        {
            return GetValue(parameter.ToString());
        }

        /// <summary>
        /// int.MinValue when the value is missing.
        /// </summary>
        public static int GetIntValue(string name)
        {
            return (int)(GetValue(name) ?? int.MinValue);
        }

        public static void SetIntValue(string name, int value)
        {
            RegistryHKCU.SetValue(LorlaVan.CONFIG + name, value);
        }

        public static bool GetBoolValue(string name)
        {
            return GetIntValue(name) > 0;
        }

        public static CImageProgressbar.EType GetCurrentProgressType()
        {
            return (CImageProgressbar.EType)GetIntValue(PROGRESS_TYPE_NAME);
        }

        /// <summary>
        /// Adds the results to the lesson log file (a new log where there is none).
        /// </summary>
        public static void UpdateLogFile(List<CResultItem> items)
        {
            CLessonLogDB db = CLessonLogDB.LoadFromFile(fileNameLog) ?? new CLessonLogDB();
            db.Add(items);
            db.SaveToFile(fileNameLog);
        }

        private static object GetValue(string name)
        {
            object defaultValue;
            mDefaults.TryGetValue(name, out defaultValue);
            return RegistryHKCU.GetValue(LorlaVan.CONFIG + name, defaultValue);
        }
			   
	}
}

#pragma warning restore 1591
