// Stand-in for the COM libraries ADODB (Microsoft ActiveX Data Objects) and ADOX (ADO Extensions for DDL), which
// can't run here. It works on the same SQLite files as the Jet/OleDb stand-in (stubs/OleDb/): a connection opens the
// file that "Data Source" names, and a catalog's table is renamed in place. Only the members that the program calls
// are here.
using System;
using System.Data.OleDb;
using Mono.Data.Sqlite;

namespace ADODB
{
    public class Connection
    {
        internal readonly OleDbConnection con = new OleDbConnection();

        /// <summary>Opens the file that Data Source names; user, password and options are ignored. A missing file is an error.</summary>
        public void Open(string ConnectionString, string UserID, string Password, int Options)
        {
            con.ConnectionString = ConnectionString;
            con.Open();
        }

        public void Close()
        {
            con.Close();
        }
    }
}

namespace ADOX
{
    public class Catalog
    {
        /// <summary>An open ADODB.Connection.</summary>
        public object ActiveConnection { get; set; }

        public Tables Tables => new Tables(((ADODB.Connection)ActiveConnection).con.sqlite);
    }

    public class Tables
    {
        private readonly SqliteConnection sqlite;

        internal Tables(SqliteConnection sqlite)
        {
            this.sqlite = sqlite;
        }

        /// <summary>The table of that name; as in ADOX, a name that isn't in the catalog throws.</summary>
        public Table this[object Item]
        {
            get
            {
                using (SqliteCommand c = new SqliteCommand("select name from sqlite_master where type = 'table' and name = ? collate nocase", sqlite))
                {
                    c.Parameters.Add(new SqliteParameter { Value = Item.ToString() });
                    string name = c.ExecuteScalar() as string;
                    if (name == null) throw new ArgumentException("Item cannot be found in the collection corresponding to the requested name or ordinal.");
                    return new Table(sqlite, name);
                }
            }
        }
    }

    public class Table
    {
        private readonly SqliteConnection sqlite;
        private string name;

        internal Table(SqliteConnection sqlite, string name)
        {
            this.sqlite = sqlite;
            this.name = name;
        }

        /// <summary>
        /// Setting it renames the table; a name that another table holds throws. The primary key that the Jet stand-in
        /// gave the table ("pk_" + name) goes with it under the new name, as Jet's key belongs to its table.
        /// </summary>
        public string Name
        {
            get { return name; }
            set
            {
                exec("alter table [" + name + "] rename to [" + value + "]");
                using (SqliteCommand c = new SqliteCommand("select sql from sqlite_master where type = 'index' and name = ?", sqlite))
                {
                    c.Parameters.Add(new SqliteParameter { Value = "pk_" + name });
                    string sql = c.ExecuteScalar() as string;
                    if (sql != null)
                    {
                        exec("drop index [pk_" + name + "]");
                        exec("create unique index [pk_" + value + "] on [" + value + "] " + sql.Substring(sql.LastIndexOf('(')));
                    }
                }
                name = value;
            }
        }

        private void exec(string sql)
        {
            using (SqliteCommand c = new SqliteCommand(sql, sqlite)) c.ExecuteNonQuery();
        }
    }
}
