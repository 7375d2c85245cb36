using System;
using System.Configuration;
using System.Data;
using System.Threading.Tasks;
using MySqlConnector;
using SLF;

namespace lorlavan.src.LogIn
{
    /// <summary>
    /// The program's database (connection string "lorlavan" of the config file). The own
    /// connection is opened in the background after each ResetConnection.
    /// </summary>
    public class CDbConnection
    {
        private const int WAIT_TIMEOUT = 15000;
        private static CDbConnection mInstance;

        private MySqlConnection mConnection;
        private Task mOpening;

        private CDbConnection()
        {
            ResetConnection();
        }

        public static CDbConnection Instance()
        {
            return mInstance ?? (mInstance = new CDbConnection());
        }

        private static string ConnectionString
        {
            get { return ConfigurationManager.ConnectionStrings["lorlavan"].ConnectionString; }
        }

        /// <summary>
        /// A new open connection; the caller disposes it.
        /// </summary>
        public MySqlConnection GetConnection()
        {
            MySqlConnection connection = new MySqlConnection(ConnectionString);
            connection.Open();
            return connection;
        }

        /// <summary>
        /// Drops the own connection and starts opening a new one.
        /// </summary>
        public void ResetConnection()
        {
            if (mConnection != null)
                mConnection.Dispose();

            MySqlConnection connection = new MySqlConnection(ConnectionString);
            mConnection = connection;
            mOpening = Task.Run(() => connection.Open());
        }

        /// <summary>
        /// Waits until the opening started by ResetConnection has ended (at most WAIT_TIMEOUT ms)
        /// unless the connection is in state already; gives the state reached.
        /// </summary>
        public ConnectionState WaitNewConnectionState(ConnectionState state)
        {
            try
            {
                if (mConnection.State != state)
                    mOpening.Wait(WAIT_TIMEOUT);
            }
            catch (AggregateException ex)
            {
                Logger.pInstance.Error("Database connection: " + ex.InnerException.Message);
            }
            return mConnection.State;
        }

        /// <summary>
        /// Mode slots of the lesson and the user's current slot, from the lesson's results in
        /// Exercise (exNumber = lesson number) of the user's profile and instance: one past the
        /// rows whose result is "OK", 0 when all are; null for a lesson the subject does not have.
        /// </summary>
        public CLessonProgressModeInfo GetLessonProgressMode(int userId, int subjectId, string lessonNumber)
        {
            using (MySqlCommand command = new MySqlCommand(
                "SELECT l.firstMode, l.secondMode, l.thirdMode, " +
                "(SELECT IF(COUNT(*) > 0 AND SUM(e.result = 'OK') = COUNT(*), 0, IFNULL(SUM(e.result = 'OK'), 0) + 1) FROM Exercise e " +
                "WHERE e.exNumber = l.lessonNumber AND e.profileID = @user AND e.instanceID = @instance) FROM lessons l " +
                "WHERE l.subjectID = @subject AND l.lessonNumber = @lesson", mConnection))
            {
                command.Parameters.AddWithValue("@user", userId);
                command.Parameters.AddWithValue("@instance", LorlaVan.mActualProfile.mInstanceID);
                command.Parameters.AddWithValue("@subject", subjectId);
                command.Parameters.AddWithValue("@lesson", lessonNumber);
                using (MySqlDataReader reader = command.ExecuteReader())
                {
                    if (!reader.Read())
                        return null;

                    return new CLessonProgressModeInfo
                    {
                        FirstMode = reader.GetInt32(0),
                        SecondMode = reader.GetInt32(1),
                        ThirdMode = reader.GetInt32(2),
                        CurrentMode = reader.GetInt32(3)
                    };
                }
            }
        }
    }
}
