// Stand-in for the OLE DB provider (Jet), which Mono does not have: the System.Data.OleDb members
// that cModule calls, compiled into the program in place of Mono's own, handing the work on to
// SQLite through Mono.Data.Sqlite. The Data Source of the connection string names the SQLite file.
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    class OleDbConnection
    {
        internal SqliteConnection sqlite;

        public OleDbConnection(string connection_str)
        {
            string data_source = Regex.Match(connection_str, "Data Source=([^;]*)").Groups[1].Value;
            // A missing file fails on Open, as with Jet, and is never created empty.
            sqlite = new SqliteConnection("Data Source=" + data_source + ";FailIfMissing=True");
        }

        public void Open()
        {
            sqlite.Open();
        }

        public void Close()
        {
            sqlite.Close();
        }
    }//end OleDbConnection

    class OleDbCommand
    {
        internal SqliteCommand sqlite;

        public OleDbCommand(string cmd_text, OleDbConnection conn)
        {
            sqlite = new SqliteCommand(cmd_text, conn.sqlite);
        }

        // SQLite binds the ? marks by position, as OLE DB does; the names play no part.
        public SqliteParameterCollection Parameters
        {
            get { return sqlite.Parameters; }
        }

        public OleDbDataReader ExecuteReader()
        {
            return new OleDbDataReader { sqlite = sqlite.ExecuteReader() };
        }

        public void Dispose()
        {
            sqlite.Dispose();
        }
    }//end OleDbCommand

    class OleDbDataReader
    {
        internal SqliteDataReader sqlite;

        public bool Read()
        {
            return sqlite.Read();
        }

        public object this[int i]
        {
            get { return sqlite[i]; }
        }

        public void Close()
        {
            sqlite.Close();
        }
    }//end OleDbDataReader

    class OleDbDataAdapter
    {
        SqliteDataAdapter sqlite;

        public OleDbDataAdapter(OleDbCommand cmd)
        {
            sqlite = new SqliteDataAdapter(cmd.sqlite);
        }

        public int Fill(DataTable table)
        {
            return sqlite.Fill(table);
        }

        public void Dispose()
        {
            sqlite.Dispose();
        }
    }//end OleDbDataAdapter
}
