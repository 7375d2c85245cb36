using lorlavan.src.LogIn;
using MySqlConnector;

namespace lorlavan.src.XmlComm {
    /// <summary>
    /// Writes into the program's database.
    /// </summary>
    public class CDBTools {
        private static CDBTools mInstance = new CDBTools();

        public static CDBTools Get() {
            return mInstance;
        }

        /// <summary>
        /// Sets columns[i] to values[i] (as parameters) in the rows of table that match where.
        /// </summary>
        public void Update(string table, string[] columns, string[] values, string where) {
            using (MySqlConnection connection = CDbConnection.Instance().GetConnection())
            using (MySqlCommand command = new MySqlCommand()) {
                string set = "";
                for (int i = 0; i < columns.Length; i++) {
                    set += (i > 0 ? ", " : "") + "`" + columns[i] + "` = @p" + i;
                    command.Parameters.AddWithValue("@p" + i, values[i]);
                }
                command.Connection = connection;
                command.CommandText = "UPDATE `" + table + "` SET " + set + " WHERE " + where;
                command.ExecuteNonQuery();
            }
        }
    }
}
