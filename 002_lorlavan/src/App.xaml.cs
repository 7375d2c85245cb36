/*
 * Starts the WPF application by hand. Main logs in the temporary user and loads the lesson models
 * before any window exists, then creates the App, sets the courses window as the startup URI and
 * runs the message loop. When Run starts the application, OnStartup opens a text log in the user
 * directory. It then writes two information events: the Windows version data and the managed heap
 * size.
 */
using System;
using System.Diagnostics;
using System.Management;
using System.Windows;
using lorlavan.src;
using lorlavan.src.Dialogs;
using SLF;
using System.Windows.Threading;

namespace lorlavan
{
    public class App : Application
    {
        /// <summary>
        /// Set on the first InitializeComponent call, so the startup URI is assigned only once.
        /// </summary>
        private bool _contentLoaded;

        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);

            EvenLogger.VerboseLevel = 2;

            string logFile = GetLoggerPath("BrinenixZavyuka.log", EvenLogger.GetUserDirectory());

            LogTextWriter logWriter = new LogTextWriter(logFile);

            EvenLogger.VerboseLevel = 2;
            // Logging must be initialized before LogOSVersion and LogMemory, because both write
            // through EvenLogger.
            EvenLogger.InitializeLog(logWriter);
            LogOSVersion();
            LogMemory();
        }        
        /// <summary>
        /// Joins directory and name with one backslash. A null or empty logDir falls back to the
        /// drive root: "BrinenixZavyuka.log" becomes "C:\BrinenixZavyuka.log".
        /// </summary>
        private string GetLoggerPath(string logName, string logDir)
        {
            string path = "C:\\";

            if (!string.IsNullOrEmpty(logDir))
            {
                path = logDir + "\\";
            }

            path = path + logName;

            return path;
        }
        /// <summary>
        /// Asks WMI for the Win32_Process with this id and invokes its GetOwner method, which fills
        /// argList with the user at index 0 and the domain at index 1. A return value of 0 means
        /// success. When no process matches or no call succeeds, "NO OWNER" is returned.
        /// </summary>
        private static string GetProcessOwner(int processId)
        {
            string query = "Select * From Win32_Process Where ProcessID = " + processId;
            ManagementObjectSearcher searcher = new ManagementObjectSearcher(query);
            ManagementObjectCollection processList = searcher.Get();

            foreach (ManagementObject obj in processList)
            {
                string[] argList = new string[] { string.Empty, string.Empty };

                int returnVal = Convert.ToInt32(obj.InvokeMethod("GetOwner", argList));

                if (returnVal == 0)
                {
                    // return DOMAIN\user
                    return argList[1] + "\\" + argList[0];
                }
            }

            return "NO OWNER";
        }
        protected void LogOSVersion()
        {
            CXValue value;

            value.intValue = CSystemUtils.GetWindowsVersion();
            value.longValue = CSystemUtils.GetWindowsBit();
            value.doubleValue = CSystemUtils.GetWin7Experience();

            EvenLogger.LogEvent(EvenLogger.EVEN_TYPE.INFORMATION, EvenLogger.EVEN_CLASS.OS, EvenLogger.EVEN_ID.VAL, EvenLogger.EVEN_INFO_SUBJECT.OPERATING_SYSTEM_VERSION, EvenLogger.TYPE_VALUE_INT, value);
        }
        protected void LogMemory()
        {
            CXValue value = new CXValue();
            // false returns the current heap estimate without waiting for a garbage collection
            // first.
            value.longValue = GC.GetTotalMemory(false);

            EvenLogger.LogEvent(EvenLogger.EVEN_TYPE.INFORMATION, EvenLogger.EVEN_CLASS.OS, EvenLogger.EVEN_ID.VAL, EvenLogger.EVEN_INFO_SUBJECT.TOTALMEMORY, EvenLogger.TYPE_VALUE_LONG, value);
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        public void InitializeComponent()
        {
            if (_contentLoaded)
            {
                return;
            }

            _contentLoaded = true;

            #pragma warning disable 1591

            this.StartupUri = new System.Uri("src/Dialogs/CCoursesWindow.xaml", System.UriKind.Relative);

            #pragma warning restore 1591
        }
        [System.STAThreadAttribute()]
        public static void Main()
        {
            // useful for DbControllers consistency - they automatically load 
            // temporary user when new/current user is not found
            CUserController.Login(CGlobDefs.TMP_USER);
            // Loaded before the App is created, so the courses window can use the models as soon
            // as it opens.
            CLessonEngine.Instance.LoadModels();
                                
            App app = new App();            
            // Sets StartupUri, so Run opens the courses window as the first window.
            app.InitializeComponent();
            app.Run();
        }
    }
}
