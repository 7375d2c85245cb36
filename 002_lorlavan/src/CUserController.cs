using MySqlConnector;
using lorlavan.src.LogIn;

namespace lorlavan.src
{
    /// <summary>
    /// Login and logout of the current user, kept in CUserData.
    /// </summary>
    public static class CUserController
    {
        /// <summary>
        /// Fills CUserData and the grade from the users row of userName; an unknown name leaves
        /// them as they are.
        /// </summary>
        public static void Login(string userName)
        {
            using (MySqlConnection connection = CDbConnection.Instance().GetConnection())
            using (MySqlCommand command = new MySqlCommand("SELECT userID, firstName, lastName, grade FROM users WHERE userName = @name", connection))
            {
                command.Parameters.AddWithValue("@name", userName);
                using (MySqlDataReader reader = command.ExecuteReader())
                {
                    if (reader.Read())
                    {
                        CUserData data = CUserData.Instance();
                        data.UserId = reader.GetInt32(0);
                        data.UserName = userName;
                        data.UserFirstName = reader[1] as string ?? "";
                        data.UserLastName = reader[2] as string ?? "";
                        CUsers.mGrade = reader[3] as int? ?? 0;
                    }
                }
            }
        }

        /// <summary>
        /// The temporary user takes the place of the one logged out.
        /// </summary>
        public static void Logout()
        {
            Login(CGlobDefs.TMP_USER);
        }
    }
}
