// Stand-in for SQL Server's client, System.Data.SqlClient. SQL Server does not run on this machine,
// so these types hand every call on to MySqlConnector and a MariaDB server. Only the members that the
// program calls are here. What the program relies on from SQL Server is kept:
// - the SQL Server connection-string keywords of the settings ("Data Source=host\instance,port",
//   "Initial Catalog", "User ID", "Password", "Integrated Security"); the environment variable
//   BANK_DB_SERVER, when set, replaces the Data Source, so the settings reach a local server;
// - a bare procedure name sent as CommandType.Text runs that procedure;
// - a missing procedure raises SqlException with Number 2812 and the name between single quotes.
// SQL text is passed on unchanged.
using System.Data.Common;
using System.Text.RegularExpressions;
using MySqlConnector;

namespace System.Data.SqlClient
{
    public sealed class SqlConnection : IDisposable
    {
        internal readonly MySqlConnection Inner;

        public SqlConnection(string connectionString)
        {
            Inner = new MySqlConnection(Vertaal(connectionString));
        }

        public void Open()
        {
            try { Inner.Open(); }
            catch (MySqlException ex) { throw new SqlException(ex); }
        }

        public void Close() => Inner.Close();

        public void Dispose() => Inner.Dispose();

        /// <summary>
        /// Turns a SQL Server connection string into a MySqlConnector one.
        /// </summary>
        internal static string Vertaal(string connectionString)
        {
            var sql = new DbConnectionStringBuilder { ConnectionString = connectionString ?? "" };
            var my = new MySqlConnectionStringBuilder();
            string bron = Environment.GetEnvironmentVariable("BANK_DB_SERVER");
            if (string.IsNullOrEmpty(bron) && sql.TryGetValue("Data Source", out var ds)) bron = (string)ds;
            if (!string.IsNullOrEmpty(bron))
            {
                // host[\instance][,port]: the instance name has no meaning for MariaDB
                var delen = bron.Split(',');
                my.Server = delen[0].Split('\\')[0];
                if (delen.Length > 1) my.Port = uint.Parse(delen[1]);
            }
            if (sql.TryGetValue("Initial Catalog", out var db)) my.Database = (string)db;
            if (sql.TryGetValue("User ID", out var user)) my.UserID = (string)user;
            // Integrated Security logs in as the named user without a password.
            if (sql.TryGetValue("Password", out var pw)) my.Password = (string)pw;
            if (sql.TryGetValue("Pooling", out var pool)) my.Pooling = Convert.ToBoolean(pool);
            return my.ConnectionString;
        }
    }

    public sealed class SqlParameter
    {
        public SqlParameter() { }
        public SqlParameter(string parameterName, object value)
        {
            ParameterName = parameterName;
            Value = value;
        }
        public string ParameterName { get; set; }
        public object Value { get; set; }
        public ParameterDirection Direction { get; set; } = ParameterDirection.Input;
        internal MySqlParameter Inner;
    }

    public sealed class SqlParameterCollection : List<SqlParameter>
    {
        public SqlParameter AddWithValue(string parameterName, object value)
        {
            var p = new SqlParameter(parameterName, value);
            Add(p);
            return p;
        }

        public SqlParameter this[string parameterName] => Find(p => p.ParameterName.TrimStart('@') == parameterName.TrimStart('@'));
    }

    public sealed class SqlCommand : IDisposable
    {
        private static readonly Regex KaleNaam = new(@"^\s*\[?\w+\]?\s*$");
        private readonly SqlConnection Connection;

        public SqlCommand(string cmdText, SqlConnection connection)
        {
            CommandText = cmdText;
            Connection = connection;
        }

        public string CommandText { get; set; }
        public CommandType CommandType { get; set; } = CommandType.Text;
        public SqlParameterCollection Parameters { get; } = new SqlParameterCollection();

        internal MySqlCommand Maak()
        {
            var cmd = Connection.Inner.CreateCommand();
            // SQL Server runs a bare procedure name sent as text.
            bool procedure = CommandType == CommandType.StoredProcedure || KaleNaam.IsMatch(CommandText);
            cmd.CommandType = procedure ? CommandType.StoredProcedure : CommandType.Text;
            cmd.CommandText = procedure ? CommandText.Trim().Trim('[', ']') : CommandText;
            foreach (var p in Parameters)
            {
                p.Inner = new MySqlParameter(p.ParameterName.TrimStart('@'), p.Value ?? DBNull.Value) { Direction = p.Direction };
                cmd.Parameters.Add(p.Inner);
            }
            return cmd;
        }

        internal void LeesUitvoer()
        {
            foreach (var p in Parameters)
                if (p.Direction != ParameterDirection.Input) p.Value = p.Inner.Value;
        }

        public SqlDataReader ExecuteReader() => ExecuteReader(CommandBehavior.Default);

        public SqlDataReader ExecuteReader(CommandBehavior behavior)
        {
            return SqlException.Vang(() => new SqlDataReader(Maak().ExecuteReader(behavior)));
        }

        public int ExecuteNonQuery()
        {
            return SqlException.Vang(() =>
            {
                using var cmd = Maak();
                int n = cmd.ExecuteNonQuery();
                LeesUitvoer();
                return n;
            });
        }

        public void Dispose() { }
    }

    public sealed class SqlDataReader : IDisposable
    {
        private readonly MySqlDataReader Inner;
        internal SqlDataReader(MySqlDataReader inner) { Inner = inner; }

        public bool HasRows => Inner.HasRows;
        public object this[string name] => Inner[name];
        public object this[int i] => Inner[i];
        public bool Read() => SqlException.Vang(() => Inner.Read());
        public void Close() => Inner.Close();
        public void Dispose() => Inner.Dispose();
    }

    public sealed class SqlDataAdapter : IDisposable
    {
        private readonly SqlCommand Command;
        public SqlDataAdapter(SqlCommand selectCommand) { Command = selectCommand; }

        public int Fill(DataTable dataTable)
        {
            return SqlException.Vang(() =>
            {
                using var cmd = Command.Maak();
                int n = new MySqlDataAdapter(cmd).Fill(dataTable);
                Command.LeesUitvoer();
                return n;
            });
        }

        public void Dispose() { }
    }

    public sealed class SqlException : DbException
    {
        private static readonly Regex OntbrekendeProcedure = new(@"PROCEDURE (?:\S+\.)?(\w+) does not exist");

        internal SqlException(MySqlException inner)
            : base(Tekst(inner), inner)
        {
            Number = OntbrekendeProcedure.IsMatch(inner.Message) ? 2812 : inner.Number;
        }

        public int Number { get; }

        private static string Tekst(MySqlException inner)
        {
            var m = OntbrekendeProcedure.Match(inner.Message);
            return m.Success ? $"Could not find stored procedure '{m.Groups[1].Value}'." : inner.Message;
        }

        internal static T Vang<T>(Func<T> werk)
        {
            try { return werk(); }
            catch (MySqlException ex) { throw new SqlException(ex); }
        }
    }
}
