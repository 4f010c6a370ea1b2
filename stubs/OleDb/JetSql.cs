// Part of the Jet/OleDb stand-in (see OleDbConnection.cs): turns the Jet-only statements that the program runs
// into SQLite ones, maps Jet's paths and values.
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    internal static class JetSql
    {
        private const RegexOptions I = RegexOptions.IgnoreCase | RegexOptions.Singleline;

        /// <summary>A Windows-style path relative to the working directory ("." and "\" accepted).</summary>
        internal static string FilePath(string path)
        {
            return Regex.Replace(path.Trim().Replace('\\', '/'), "/+", "/");
        }

        /// <summary>SQLite's 64-bit integers as Jet's Int32 where they fit.</summary>
        internal static object Value(object v)
        {
            return v is long && (long)v >= int.MinValue && (long)v <= int.MaxValue ? (object)(int)(long)v : v;
        }

        /// <summary>
        /// The SQLite statements that one Jet statement becomes, in order; main is the one that takes the parameters
        /// and gives the result.
        /// </summary>
        internal static List<string> Translate(string sql, SqliteConnection con, out int main)
        {
            string s = sql.Trim().TrimEnd(';').Trim();
            List<string> steps = new List<string>();
            Match m;
            string create, src_file;

            // a table name that starts with a digit (3과_2, 3국mm): Jet takes it bare, SQLite in brackets
            s = Regex.Replace(s, @"'(?:[^']|'')*'|""[^""]*""|\[[^\]]*\]|(?<![\w.])\d+(?![eE][-+]?\d)[^\W\d]\w*",
                x => "'\"[".IndexOf(x.Value[0]) >= 0 ? x.Value : "[" + x.Value + "]");

            // alter table t alter column c type: SQLite keeps any value in any column, so only the column must exist
            if ((m = Regex.Match(s, @"^alter\s+table\s+(\S+)\s+alter\s+column\s+(\S+)", I)).Success)
                s = "select " + m.Groups[2].Value + " from " + m.Groups[1].Value + " where 0";

            // alter table t add primary key(c)
            else if ((m = Regex.Match(s, @"^alter\s+table\s+(\S+)\s+add\s+primary\s+key\s*\((.+)\)$", I)).Success)
                s = "create unique index [pk_" + m.Groups[1].Value.Trim('[', ']') + "] on " + m.Groups[1].Value + " (" + m.Groups[2].Value + ")";

            // alter table t add column c counter primary key: the table is rebuilt with c last, numbering the rows
            else if ((m = Regex.Match(s, @"^alter\s+table\s+(\S+)\s+add\s+column\s+(\S+)\s+counter\s+primary\s+key", I)).Success)
            {
                string t = m.Groups[1].Value;
                create = CreateOf(con, t);
                if (create == null) throw new InvalidOperationException("The table '" + t + "' does not exist.");
                List<string> cols = new List<string>();
                using (SqliteCommand c = new SqliteCommand("pragma table_info(" + t + ")", con))
                using (SqliteDataReader r = c.ExecuteReader())
                    while (r.Read()) cols.Add("[" + r.GetString(1) + "]");
                create = Regex.Replace(create, @"^(create\s+table\s+)(\[[^\]]*\]|""[^""]*""|[^\s(]+)", "$1[jet_rebuild]", I);
                steps.Add(create.Substring(0, create.LastIndexOf(')')) + ", " + m.Groups[2].Value + " integer primary key autoincrement not null)");
                steps.Add("insert into [jet_rebuild] (" + string.Join(", ", cols) + ") select " + string.Join(", ", cols) + " from " + t + " order by rowid");
                steps.Add("drop table " + t);
                s = "alter table [jet_rebuild] rename to " + t;
            }

            // Jet's type names in create table and add column
            else if (Regex.IsMatch(s, @"^(create\s+table|alter\s+table\s+\S+\s+add\s+column)\b", I))
            {
                s = Regex.Replace(s, @"\bcounter\s+primary\s+key\b", "integer primary key autoincrement", I);
                s = Regex.Replace(s, @"\bcounter\b", "integer", I);
                s = Regex.Replace(s, @"\bmemo\b", "text collate nocase", I);
                s = Regex.Replace(s, @"\bvarchar\s*\(\s*\d+\s*\)", "$0 collate nocase", I);
            }

            // select * into t from s [in 'file.mdb'] ...: Jet makes t with the columns of s, an AutoNumber staying one, and
            // answers the number of rows copied
            else if ((m = Regex.Match(s, @"^select\s+\*\s+into\s+(\S+)\s+from\s+(\[[^\]]*\]|[^\s,()\[]+)(\s+in\s+'((?:[^']|'')*)')?(\s+(?:where|order)\s.*)?$", I)).Success
                && ((src_file = m.Groups[4].Success ? FilePath(m.Groups[4].Value.Replace("''", "'")) : null) == null || File.Exists(src_file))
                && (create = CreateOf(src_file != null ? new SqliteConnection("Data Source=" + src_file) : con, m.Groups[2].Value)) != null)
            {
                steps.Add(Regex.Replace(create, @"^(create\s+table\s+)(\[[^\]]*\]|""[^""]*""|[^\s(]+)", "$1" + m.Groups[1].Value, I));
                s = "insert into " + m.Groups[1].Value + " select * from " + m.Groups[2].Value + m.Groups[3].Value + m.Groups[5].Value;
            }

            // select ... into t from ...
            else if ((m = Regex.Match(s, @"^select\s+(.+?)\s+into\s+(\S+)\s+from\s+(.+)$", I)).Success)
                s = "create table " + m.Groups[2].Value + " as select " + m.Groups[1].Value + " from " + m.Groups[3].Value;

            // insert into t select a, b from ...: Jet appends each selected column to t's column of that name
            else if ((m = Regex.Match(s, @"^insert\s+into\s+(\S+)\s+(select\s+((?:[\w\[\]]+\s*,\s*)*[\w\[\]]+)\s+from\s.*)$", I)).Success)
                s = "insert into " + m.Groups[1].Value + " (" + m.Groups[3].Value + ") " + m.Groups[2].Value;

            // ... from t in 'file.mdb': the file is attached for this statement
            List<string> after = new List<string>();
            s = Regex.Replace(s, @"\bfrom\s+(\[[^\]]*\]|[^\s,()\[]+)\s+in\s+'((?:[^']|'')*)'", x =>
            {
                string alias = "jet_in" + after.Count;
                string file = FilePath(x.Groups[2].Value.Replace("''", "'"));
                if (!File.Exists(file)) throw new FileNotFoundException("Could not find file '" + Path.GetFullPath(file) + "'.", file);
                steps.Add("attach database '" + file.Replace("'", "''") + "' as " + alias);
                after.Add("detach database " + alias);
                return "from " + alias + "." + x.Groups[1].Value;
            }, I);

            main = steps.Count;
            steps.Add(s);
            steps.AddRange(after);
            return steps;
        }

        /// <summary>The create statement of table t in the database of con (opened and closed here if it is not open), or null.</summary>
        private static string CreateOf(SqliteConnection con, string t)
        {
            bool open = con.State != ConnectionState.Open;
            if (open) con.Open();
            try
            {
                using (SqliteCommand c = new SqliteCommand("select sql from sqlite_master where type = 'table' and name = ?", con))
                {
                    c.Parameters.Add(new SqliteParameter { Value = t.Trim('[', ']') });
                    return c.ExecuteScalar() as string;
                }
            }
            finally
            {
                if (open) con.Dispose();
            }
        }
    }
}
