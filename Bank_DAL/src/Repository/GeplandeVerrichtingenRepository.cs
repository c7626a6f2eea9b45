/*
 * Deletes planned transactions from the GeplandeVerrichtingen table by Id, opening a fresh SQL
 * connection from the constructor's connection string on every call.
 */
using System.Data.SqlClient;
using Bank_Common;
using Bank_Models;

namespace Bank_DAL.Repository
{
    public class GeplandeVerrichtingenRepository
    {
        private readonly string _connStr;

        /// <summary>
        /// Runs against the connection string it is given.
        /// </summary>
        public GeplandeVerrichtingenRepository(string connectionString)
        {
            _connStr = connectionString;
    }

        /// <summary>
        /// An id that matches no row deletes nothing and raises no error; the affected row count is
        /// discarded.
        /// </summary>
        public void Delete(int id)
        {
            using (var conn = new SqlConnection(_connStr))
            {
                conn.Open();

                using (var cmd = new SqlCommand("DELETE FROM GeplandeVerrichtingen WHERE Id = @Id", conn))
                {
                    // Sending id as a parameter keeps it out of the SQL text.
                    cmd.Parameters.AddWithValue("@Id", id);
                    cmd.ExecuteNonQuery();
                }
            }
}
    }
}
