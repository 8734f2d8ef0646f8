// Stand-in for Access' Jet OLE DB provider (System.Data.OleDb), which Mono does not implement.
// Only the members the program calls; each call is handed on to SQLite through Mono.Data.Sqlite.
using System.Collections;
using System.IO;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    class OleDbConnection
    {
        internal SqliteConnection sqlite = new SqliteConnection();
        public OleDbConnection() { }
        public OleDbConnection(string connectionString) { ConnectionString = connectionString; }
        public string ConnectionString { get; set; }
        public ConnectionState State { get { return sqlite.State; } }
        /// <summary>
        /// Opens the Data Source file (|DataDirectory| is the program's folder); a new file is
        /// first filled by data.sql from the program's folder.
        /// </summary>
        public void Open()
        {
            string folder = AppDomain.CurrentDomain.GetData("DataDirectory") as string ?? AppDomain.CurrentDomain.BaseDirectory;
            string file = Regex.Match(ConnectionString, "Data Source=([^;]*)").Groups[1].Value.Replace("|DataDirectory|", folder + "/").Replace('\\', '/');
            bool create = !File.Exists(file);
            sqlite.ConnectionString = "Data Source=" + file;
            sqlite.Open();
            if (create)
            {
                new SqliteCommand(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data.sql")), sqlite).ExecuteNonQuery();
            }
        }
        public void Close() { sqlite.Close(); }
    }

    class OleDbParameterCollection
    {
        internal ArrayList values = new ArrayList();
        /// <summary>
        /// Jet binds ? placeholders in the order the parameters are added; the name is not used.
        /// </summary>
        public void AddWithValue(string name, object value) { values.Add(value); }
    }

    class OleDbCommand
    {
        public OleDbConnection Connection { get; set; }
        public string CommandText { get; set; }
        public OleDbParameterCollection Parameters = new OleDbParameterCollection();
        public OleDbDataReader ExecuteReader() { return new OleDbDataReader(Sqlite().ExecuteReader()); }
        public int ExecuteNonQuery() { return Sqlite().ExecuteNonQuery(); }
        /// <summary>
        /// The same statement in SQLite's dialect: Access' "delete * from" becomes "delete from".
        /// </summary>
        internal SqliteCommand Sqlite()
        {
            SqliteCommand command = new SqliteCommand(Regex.Replace(CommandText, @"delete\s*\*\s*from", "delete from", RegexOptions.IgnoreCase), Connection.sqlite);
            foreach (object value in Parameters.values)
            {
                command.Parameters.Add(new SqliteParameter { Value = value });
            }
            return command;
        }
    }

    class OleDbDataReader
    {
        SqliteDataReader reader;
        internal OleDbDataReader(SqliteDataReader reader) { this.reader = reader; }
        public bool Read() { return reader.Read(); }
        public object this[string name] { get { return reader[name]; } }
        public object this[int i] { get { return reader[i]; } }
    }

    class OleDbDataAdapter
    {
        OleDbCommand select = new OleDbCommand();
        public OleDbDataAdapter(string selectCommandText, OleDbConnection connection)
        {
            select.CommandText = selectCommandText;
            select.Connection = connection;
        }
        /// <summary>
        /// Like Jet's, opens a closed connection for the fill and closes it again after.
        /// </summary>
        public int Fill(DataSet dataSet, string srcTable)
        {
            bool closed = select.Connection.State == ConnectionState.Closed;
            if (closed)
            {
                select.Connection.Open();
            }
            try
            {
                return new SqliteDataAdapter(select.Sqlite()).Fill(dataSet, srcTable);
            }
            finally
            {
                if (closed)
                {
                    select.Connection.Close();
                }
            }
        }
        public void Dispose() { }
    }
}
