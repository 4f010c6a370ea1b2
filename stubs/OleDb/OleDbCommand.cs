// Stand-in for System.Data.OleDb's command, parameters and reader (see OleDbConnection.cs).
// Parameters are bound by position to the "?" marks; their names are ignored, as Jet ignores them.
// Integers come back as Int32 where they fit, as Jet's Long columns and count(...) do. On a workbook (ExcelBook.cs)
// ExecuteNonQuery inserts a row and ExecuteReader reads a sheet.
using System.Collections.Generic;
using System.Data.Common;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    public sealed class OleDbCommand : IDisposable
    {
        public OleDbCommand()
        {
        }

        public OleDbCommand(string cmdText, OleDbConnection connection)
        {
            CommandText = cmdText;
            Connection = connection;
        }

        public OleDbCommand(string cmdText, OleDbConnection connection, OleDbTransaction transaction) : this(cmdText, connection)
        {
            Transaction = transaction;
        }

        public string CommandText { get; set; }

        public OleDbConnection Connection { get; set; }

        public OleDbTransaction Transaction { get; set; }

        public OleDbParameterCollection Parameters { get; } = new OleDbParameterCollection();

        public int ExecuteNonQuery()
        {
            if (Connection?.excel != null) return Connection.excel.Insert(CommandText, Parameters.values);
            int n = 0;
            run(c => n = c.ExecuteNonQuery());
            return n;
        }

        public object ExecuteScalar()
        {
            object v = null;
            run(c => v = JetSql.Value(c.ExecuteScalar()));
            return v;
        }

        public OleDbDataReader ExecuteReader()
        {
            if (Connection?.excel != null) return new OleDbDataReader(Connection.excel.Select(CommandText).CreateDataReader());
            SqliteDataReader r = null;
            run(c => r = c.ExecuteReader());
            return new OleDbDataReader(r);
        }

        /// <summary>Runs the statements that the Jet statement becomes; the parameters go to its main one.</summary>
        private void run(Action<SqliteCommand> main)
        {
            if (Connection == null || Connection.sqlite == null) throw new InvalidOperationException("The connection is not open.");
            // As in OleDb: while the connection has a pending transaction, every command on it must be given that transaction.
            if (Connection.pending != null && Transaction != Connection.pending)
                throw new InvalidOperationException("Execute requires the command to have a transaction when the connection assigned to the command is in a pending local transaction.");
            int at;
            List<string> steps = JetSql.Translate(CommandText, Connection.sqlite, out at);
            for (int i = 0; i < at; i++) step(steps[i]);
            try
            {
                SqliteCommand c = new SqliteCommand(steps[at], Connection.sqlite);
                foreach (object v in Parameters.values) c.Parameters.Add(new SqliteParameter { Value = v ?? DBNull.Value });
                main(c);
            }
            finally
            {
                for (int i = at + 1; i < steps.Count; i++) step(steps[i]);
            }
        }

        private void step(string sql)
        {
            using (SqliteCommand c = new SqliteCommand(sql, Connection.sqlite)) c.ExecuteNonQuery();
        }

        public void Dispose()
        {
        }
    }

    public sealed class OleDbParameterCollection
    {
        internal readonly List<object> values = new List<object>();

        public void AddWithValue(string parameterName, object value)
        {
            values.Add(value);
        }
    }

    public sealed class OleDbDataReader : IDisposable
    {
        // Jet lets another connection write while a reader is open; an open SQLite reader would keep the file locked,
        // so the rows are read at once.
        private readonly List<object[]> rows = new List<object[]>();
        private int at = -1;

        internal OleDbDataReader(DbDataReader reader)
        {
            FieldCount = reader.FieldCount;
            while (reader.Read())
            {
                object[] row = new object[FieldCount];
                reader.GetValues(row);
                rows.Add(row);
            }
            reader.Close();
        }

        public bool HasRows => rows.Count > 0;

        public int FieldCount { get; }

        public object this[int ordinal] => JetSql.Value(rows[at][ordinal]);

        public bool Read()
        {
            return ++at < rows.Count;
        }

        public int GetInt32(int ordinal)
        {
            return Convert.ToInt32(rows[at][ordinal]);
        }

        public void Close()
        {
        }

        public void Dispose()
        {
        }
    }
}
