// Stand-in for System.Data.OleDb over the Jet engine (Microsoft.Jet.OLEDB.4.0), which Mono lacks: Mono's own
// System.Data.OleDb throws NotImplementedException. A "Data Source=x.mdb" is a SQLite file of that name, and every
// statement goes to SQLite through Debian's Mono.Data.Sqlite after JetSql has turned Jet-only SQL into SQLite's.
// A connection string with "Extended Properties=Excel ..." opens the workbook it names instead (ExcelBook.cs).
// Only the members that the program calls are here.
using System.Collections.Generic;
using System.IO;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    public sealed class OleDbConnection : IDisposable
    {
        internal SqliteConnection sqlite;
        internal ExcelBook excel;
        internal OleDbTransaction pending;

        public OleDbConnection()
        {
        }

        public OleDbConnection(string connectionString)
        {
            ConnectionString = connectionString;
        }

        public string ConnectionString { get; set; }

        /// <summary>Opens the file that Data Source names; like Jet, a missing file is an error.</summary>
        public void Open()
        {
            string path = JetSql.FilePath(DataSource);
            if (!File.Exists(path)) throw new FileNotFoundException("Could not find file '" + Path.GetFullPath(path) + "'.", path);
            if (ExcelBook.IsExcel(ConnectionString))
            {
                excel = new ExcelBook(path);
                return;
            }
            sqlite = new SqliteConnection("Data Source=" + path + ";FailIfMissing=True");
            sqlite.Open();
            using (SqliteCommand pragma = new SqliteCommand("pragma synchronous = off; pragma busy_timeout = 5000", sqlite))
                pragma.ExecuteNonQuery();
        }

        public void Close()
        {
            excel?.Close();
            excel = null;
            if (sqlite == null) return;
            pending = null;
            sqlite.Close();
            sqlite.Dispose();
            sqlite = null;
        }

        public void Dispose()
        {
            Close();
        }

        public OleDbTransaction BeginTransaction()
        {
            return pending = new OleDbTransaction(this);
        }

        /// <summary>The "Data Source" of the connection string; the provider, Jet and password options are ignored.</summary>
        internal string DataSource
        {
            get
            {
                foreach (string part in (ConnectionString ?? "").Split(';'))
                {
                    int eq = part.IndexOf('=');
                    if (eq > 0 && part.Substring(0, eq).Trim().Equals("Data Source", StringComparison.OrdinalIgnoreCase))
                        return part.Substring(eq + 1).Trim().Trim('"');
                }
                return "";
            }
        }

        /// <summary>
        /// Tables (restrictions: [2] table name, [3] "TABLE") and Columns ([2] table name, [3] column name) in OleDb's
        /// column layout: TABLE_NAME at index 2, COLUMN_NAME at 3, then ORDINAL_POSITION.
        /// </summary>
        public DataTable GetOleDbSchemaTable(Guid schema, object[] restrictions)
        {
            string tname = restrictions != null && restrictions.Length > 2 ? restrictions[2] as string : null;
            string cname = restrictions != null && restrictions.Length > 3 ? restrictions[3] as string : null;
            DataTable dt = new DataTable(schema == OleDbSchemaGuid.Tables ? "Tables" : "Columns");
            foreach (string c in new[] { "TABLE_CATALOG", "TABLE_SCHEMA", "TABLE_NAME" }) dt.Columns.Add(c, typeof(string));

            List<string> tables = new List<string>();
            using (SqliteCommand cmd = new SqliteCommand("select name from sqlite_master where type = 'table' and name not like 'sqlite%' order by name", sqlite))
            using (SqliteDataReader r = cmd.ExecuteReader())
                while (r.Read())
                    if (tname == null || string.Equals(tname, r.GetString(0), StringComparison.OrdinalIgnoreCase)) tables.Add(r.GetString(0));

            if (schema == OleDbSchemaGuid.Tables)
            {
                dt.Columns.Add("TABLE_TYPE", typeof(string));
                foreach (string t in tables) dt.Rows.Add(null, null, t, "TABLE");
                return dt;
            }

            dt.Columns.Add("COLUMN_NAME", typeof(string));
            dt.Columns.Add("COLUMN_GUID", typeof(Guid));
            dt.Columns.Add("COLUMN_PROPID", typeof(long));
            dt.Columns.Add("ORDINAL_POSITION", typeof(long));
            foreach (string t in tables)
            {
                using (SqliteCommand cmd = new SqliteCommand("pragma table_info([" + t + "])", sqlite))
                using (SqliteDataReader r = cmd.ExecuteReader())
                    while (r.Read())
                        if (cname == null || string.Equals(cname, r.GetString(1), StringComparison.OrdinalIgnoreCase))
                            dt.Rows.Add(null, null, t, r.GetString(1), null, null, Convert.ToInt64(r.GetValue(0)) + 1);
            }
            return dt;
        }
    }

    /// <summary>SQLite's own transaction on the connection: every statement of the connection runs inside it, and each command
    /// on the connection must be given it until Commit or Rollback.</summary>
    public sealed class OleDbTransaction
    {
        private readonly OleDbConnection connection;

        internal OleDbTransaction(OleDbConnection connection)
        {
            this.connection = connection;
            run("begin");
        }

        public void Commit()
        {
            run("commit");
            connection.pending = null;
        }

        public void Rollback()
        {
            run("rollback");
            connection.pending = null;
        }

        private void run(string sql)
        {
            using (SqliteCommand c = new SqliteCommand(sql, connection.sqlite)) c.ExecuteNonQuery();
        }
    }

    public static class OleDbSchemaGuid
    {
        public static readonly Guid Tables = new Guid("c8b52229-5cf3-11ce-ade5-00aa0044773d");
        public static readonly Guid Columns = new Guid("c8b52214-5cf3-11ce-ade5-00aa0044773d");
    }
}
