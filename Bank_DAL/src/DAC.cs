using System.Data;
using System.Data.SqlClient;

namespace Bank_DAL
{
    /// <summary>
    /// Data Access Class: runs the stored procedures of the database named by MyConnectionString.
    /// </summary>
    public static class DAC
    {
        /// <summary>
        /// Set at start-up from the database the user chose.
        /// </summary>
        public static string MyConnectionString { get; set; }

        /// <summary>
        /// A procedure parameter; ReturnValue and ID come back from the procedure (OUTPUT).
        /// </summary>
        public static SqlParameter Parameter(string name, object value)
        {
            var parameter = new SqlParameter(name, value ?? DBNull.Value);
            if (name == "ReturnValue" || name == "ID")
                parameter.Direction = ParameterDirection.InputOutput;
            return parameter;
        }

        /// <summary>
        /// Runs a reading procedure; closing the reader closes its connection.
        /// </summary>
        public static SqlDataReader GetData(string proc, params SqlParameter[] p)
        {
            var cn = new SqlConnection(MyConnectionString);
            var cmd = new SqlCommand(proc, cn) { CommandType = CommandType.StoredProcedure };
            cmd.Parameters.AddRange(p);
            cn.Open();
            return cmd.ExecuteReader(CommandBehavior.CloseConnection);
        }

        /// <summary>
        /// Runs a changing procedure. Success is false when the server refuses it (Message holds
        /// its text) or when the procedure leaves a ReturnValue other than 0.
        /// </summary>
        public static (DataTable Dt, bool Success, string Message) ExecuteDataTable(string proc, params SqlParameter[] p)
        {
            int nr = 0, id = 0;
            return ExecuteDataTable(proc, ref nr, ref id, p);
        }

        /// <summary>
        /// As above; NR and ID take the procedure's ReturnValue and ID outputs.
        /// </summary>
        public static (DataTable Dt, bool Success, string Message) ExecuteDataTable(string proc, ref int NR, ref int ID, params SqlParameter[] p)
        {
            var dt = new DataTable();
            using var cn = new SqlConnection(MyConnectionString);
            using var cmd = new SqlCommand(proc, cn) { CommandType = CommandType.StoredProcedure };
            cmd.Parameters.AddRange(p);
            try
            {
                cn.Open();
                using var da = new SqlDataAdapter(cmd);
                da.Fill(dt);
            }
            catch (SqlException ex)
            {
                return (dt, false, ex.Message);
            }
            var returnValue = cmd.Parameters["ReturnValue"]?.Value;
            var newId = cmd.Parameters["ID"]?.Value;
            if (returnValue is not null and not DBNull) NR = Convert.ToInt32(returnValue);
            if (newId is not null and not DBNull) ID = Convert.ToInt32(newId);
            if (returnValue is not null and not DBNull && NR != 0)
                return (dt, false, $"{proc} gaf ReturnValue {NR}");
            return (dt, true, string.Empty);
        }
    }
}
