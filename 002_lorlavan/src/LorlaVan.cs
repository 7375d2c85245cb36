using System.Collections.Generic;
using MySqlConnector;
using lorlavan.src.LogIn;

namespace lorlavan.src
{
    /// <summary>
    /// Application globals. The user's values live under the registry key CONFIG.
    /// </summary>
    public static class LorlaVan
    {
        internal const string CONFIG = @"Software\PELNOTEC\lorlavan\Config\";

        /// <summary>
        /// Number of the running exercise, compared with (int)Utils.EXERCISE.
        /// </summary>
        public static int mCurrentExercise;
        public static CAppSettings mSettings = new CAppSettings();
        public static CConfig mConfig = new CConfig();
        public static CLanguageInfo mLanguage = new CLanguageInfo();
        public static CProfile mActualProfile = new CProfile();

        /// <summary>
        /// Named string settings; SetSetting keeps a value for this run, and Save writes the
        /// persistent ones to the registry. The setting "Password" is the logged-in user's
        /// users.password (CUserData), as CSecurity encrypts it.
        /// </summary>
        public class CAppSettings
        {
            private const string PASSWORD = "Password";

            private Dictionary<string, string> mValues = new Dictionary<string, string>();
            private HashSet<string> mToSave = new HashSet<string>();

            public string GetSetting(string name)
            {
                if (name == PASSWORD)
                    return UserPassword("SELECT password FROM users WHERE userID = @id", null) as string ?? "";

                string value;
                return mValues.TryGetValue(name, out value) ? value : (string)RegistryHKCU.GetValue(CONFIG + name, "");
            }

            public void SetSetting(string name, string value, bool persistent)
            {
                mValues[name] = value;
                if (persistent)
                    mToSave.Add(name);
            }

            public void Save()
            {
                foreach (string name in mToSave)
                    if (name == PASSWORD)
                        UserPassword("UPDATE users SET password = @password WHERE userID = @id", mValues[name]);
                    else
                        RegistryHKCU.SetValue(CONFIG + name, mValues[name]);
                mToSave.Clear();
            }

            private static object UserPassword(string sql, string password)
            {
                using (MySqlConnection connection = CDbConnection.Instance().GetConnection())
                using (MySqlCommand command = new MySqlCommand(sql, connection))
                {
                    command.Parameters.AddWithValue("@id", CUserData.Instance().UserId);
                    command.Parameters.AddWithValue("@password", password);
                    return command.ExecuteScalar();
                }
            }
        }

        /// <summary>
        /// Auto-scroll: rows kept in view (RowsMin/2 must not be 0) and total time in ms.
        /// </summary>
        public class CConfig
        {
            public int RowsMin
            {
                get { return (int)RegistryHKCU.GetValue(CONFIG + "RowsMin", 10); }
            }

            public int MaxScrollTime
            {
                get { return (int)RegistryHKCU.GetValue(CONFIG + "MaxScrollTime", 15000); }
            }
        }

        /// <summary>
        /// The UI language: Code is the culture name from language.lng, e.g. "de-DE".
        /// </summary>
        public class CLanguageInfo
        {
            public string Code
            {
                get { return CLanguage.mUILanguage; }
            }
        }

        /// <summary>
        /// The active profile: the logged-in user, and the instance of this program's data
        /// (registry value InstanceID, 1 when missing).
        /// </summary>
        public class CProfile
        {
            public int ProfileID
            {
                get { return CUserData.Instance().UserId; }
            }

            public int mInstanceID = (int)RegistryHKCU.GetValue(CONFIG + "InstanceID", 1);
        }
    }
}
