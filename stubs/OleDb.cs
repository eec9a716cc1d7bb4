// Stand-in for System.Data.OleDb, which Mono does not implement: only the members Back end calls,
// handing the work to MariaDB through MySqlConnector. Of the OLE DB connection string it reads
// Initial Catalog as the database and Integrated Security as signing in as the current OS account;
// OLEDB_DATA_SOURCE, when set, stands in for Data Source (a host, or a local socket's path).
using System.Data.Common;
using MySqlConnector;

namespace System.Data.OleDb
{
    public class OleDbConnection
    {
        internal readonly MySqlConnection Connection;

        public OleDbConnection(string connectionString)
        {
            var given = new DbConnectionStringBuilder { ConnectionString = connectionString };
            var target = new MySqlConnectionStringBuilder
            {
                Server = Environment.GetEnvironmentVariable("OLEDB_DATA_SOURCE") ?? (string)given["Data Source"],
                Database = (string)given["Initial Catalog"],
            };
            if (given.ContainsKey("Integrated Security"))
                target.UserID = Environment.UserName;
            Connection = new MySqlConnection(target.ConnectionString);
        }

        public ConnectionState State => Connection.State;

        public void Open() => Connection.Open();

        public void Close() => Connection.Close();
    }

    public class OleDbCommand : IDisposable
    {
        internal readonly MySqlCommand Command;

        public OleDbCommand(string cmdText, OleDbConnection connection)
        {
            Command = new MySqlCommand(cmdText, connection.Connection);
        }

        public MySqlParameterCollection Parameters => Command.Parameters;

        public int ExecuteNonQuery() => Command.ExecuteNonQuery();

        public void Dispose() => Command.Dispose();
    }

    public class OleDbDataAdapter
    {
        private readonly MySqlDataAdapter adapter;

        public OleDbCommand SelectCommand { get; }

        public OleDbDataAdapter(string selectCommandText, OleDbConnection selectConnection)
        {
            SelectCommand = new OleDbCommand(selectCommandText, selectConnection);
            adapter = new MySqlDataAdapter(SelectCommand.Command);
        }

        public int Fill(DataSet dataSet, string srcTable) => adapter.Fill(dataSet, srcTable);
    }
}
