using System.Collections.Generic;
using MySqlConnector;
using lorlavan.src.LogIn;

namespace lorlavan.src
{
    /// <summary>
    /// The users of the current grade in table users: user names and user records (userID), both
    /// ordered by userID, so an index found in one list fits the other.
    /// </summary>
    public static class CUsers
    {
        /// <summary>
        /// Grade of the logged-in user (CUserController.Login sets it).
        /// </summary>
        public static int mGrade;

        public static List<string> GetUserNames()
        {
            return Read("SELECT userName FROM users WHERE grade = @grade ORDER BY userID");
        }

        public static List<string> GetUsers()
        {
            return Read("SELECT userID FROM users WHERE grade = @grade ORDER BY userID");
        }

        private static List<string> Read(string sql)
        {
            List<string> list = new List<string>();
            using (MySqlConnection connection = CDbConnection.Instance().GetConnection())
            using (MySqlCommand command = new MySqlCommand(sql, connection))
            {
                command.Parameters.AddWithValue("@grade", mGrade);
                using (MySqlDataReader reader = command.ExecuteReader())
                    while (reader.Read())
                        list.Add(reader.GetValue(0).ToString());
            }
            return list;
        }
    }

    /// <summary>
    /// One user record of table users; mPassword is the decrypted stored password.
    /// </summary>
    public class CUser
    {
        public string mUserName;
        public string mPassword;

        /// <summary>
        /// Loads the record with userID user in the given grade; an unknown one leaves both null.
        /// </summary>
        public void LoadUser(string user, int grade)
        {
            using (MySqlConnection connection = CDbConnection.Instance().GetConnection())
            using (MySqlCommand command = new MySqlCommand("SELECT userName, password FROM users WHERE userID = @id AND grade = @grade", connection))
            {
                command.Parameters.AddWithValue("@id", user);
                command.Parameters.AddWithValue("@grade", grade);
                using (MySqlDataReader reader = command.ExecuteReader())
                {
                    if (reader.Read())
                    {
                        mUserName = reader.GetString(0);
                        mPassword = CSecurity.get().Decrypt(reader[1] as string);
                    }
                }
            }
        }
    }
}
