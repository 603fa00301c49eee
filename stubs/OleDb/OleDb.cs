// Stand-in for the System.Data.OleDb classes that DraraLin calls, since Mono's OleDb is not
// implemented. Compiled into the program, where it wins over System.Data's (warning CS0436), and
// handing on to Mono.Data.Sqlite: the Jet file named by Data Source is a SQLite file, made from
// the SQL script of the same name ending in .sql beside it when it does not exist yet.
using System.IO;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    public class OleDbConnection
    {
        internal SqliteConnection Conn;
        string strFile;

        public OleDbConnection(string connectionString)
        {
            strFile = Regex.Match(connectionString, "Data Source=([^;]*)").Groups[1].Value.Replace('\\', '/');
        }

        public void Open()
        {
            bool bNew = !File.Exists(strFile);
            Conn = new SqliteConnection("Data Source=" + strFile);
            Conn.Open();
            if (bNew)
                new OleDbCommand(File.ReadAllText(Path.ChangeExtension(strFile, ".sql")), this).ExecuteNonQuery();
        }
    }

    public class OleDbCommand
    {
        SqliteCommand Cmd;
        public OleDbParameterCollection Parameters;

        public OleDbCommand(string cmdText, OleDbConnection connection)
        {
            // Jet's boolean literals yes and no are 1 and 0 here.
            cmdText = Regex.Replace(cmdText, @"\b(yes|no)\b", m => m.Value.ToLower() == "yes" ? "1" : "0", RegexOptions.IgnoreCase);
            Cmd = new SqliteCommand(cmdText, connection.Conn);
            Parameters = new OleDbParameterCollection(Cmd);
        }

        public int ExecuteNonQuery()
        {
            return Cmd.ExecuteNonQuery();
        }

        // The rows are read at once, so no statement stays open on the shared connection.
        public OleDbDataReader ExecuteReader()
        {
            DataTable dtRows = new DataTable();
            Fill(dtRows);
            return new OleDbDataReader(dtRows.CreateDataReader());
        }

        internal void Fill(DataTable dataTable)
        {
            using (SqliteDataReader rd = Cmd.ExecuteReader())
                dataTable.Load(rd);
        }
    }

    public class OleDbParameterCollection
    {
        SqliteCommand Cmd;

        internal OleDbParameterCollection(SqliteCommand cmd)
        {
            Cmd = cmd;
        }

        // Jet binds ? by position and ignores the names, so the parameters go in unnamed.
        public void AddWithValue(string parameterName, object value)
        {
            Cmd.Parameters.Add(new SqliteParameter { Value = value });
        }
    }

    public class OleDbDataReader
    {
        DataTableReader rd;

        internal OleDbDataReader(DataTableReader rd)
        {
            this.rd = rd;
        }

        public object this[int i]
        {
            get { return rd[i]; }
        }

        public int FieldCount
        {
            get { return rd.FieldCount; }
        }

        public bool Read()
        {
            return rd.Read();
        }

        public int GetValues(object[] values)
        {
            return rd.GetValues(values);
        }

        public void Close()
        {
            rd.Close();
        }
    }

    public class OleDbDataAdapter
    {
        OleDbCommand Cmd;

        public OleDbDataAdapter(string selectCommandText, OleDbConnection selectConnection)
        {
            Cmd = new OleDbCommand(selectCommandText, selectConnection);
        }

        public int Fill(DataTable dataTable)
        {
            Cmd.Fill(dataTable);
            return dataTable.Rows.Count;
        }
    }
}
