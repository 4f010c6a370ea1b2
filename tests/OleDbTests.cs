/*
 * Exercises OleDb connections, commands, readers and schema queries on scratch database files.
 * Each test starts from the constructor's empty t.mdb, which holds table 창 with three rows. The
 * run and scalar helpers bind values by position, so the values must be listed in the same order
 * as the question marks. The tests cover integer result types, select-into copies, added keys and
 * columns, reading another file through an IN clause, the schema tables' column layout, and
 * refusing to open a missing file. Dispose closes the shared connection before calling the base
 * Dispose.
 */
extern alias sysdata;
using System;
using sysdata::System.Data;
using System.Data.OleDb;
using System.IO;
using System.Linq;
using Xunit;

namespace Tests
{
    /// <summary>The Jet/OleDb stand-in: the Jet-only statements the program runs, as SQLite runs them.</summary>
    public class OleDbTests : InScratch
    {
        private readonly OleDbConnection con;

        public OleDbTests()
        {
            Directory.CreateDirectory("lastyear");
            // Both database files start as zero-byte files, and the tests expect opening them and
            // creating tables inside to succeed.
            foreach (string f in new[] { "t.mdb", @"lastyear/gsisup.mdb" }) File.WriteAllBytes(f, new byte[0]);
            con = new OleDbConnection(@"Provider=Microsoft.Jet.OLEDB.4.0;Data Source=.\t.mdb;Jet OLEDB:Database Password=x");
            con.Open();
            // sno is a counter, so the three inserts get sno 1, 2 and 3; later asserts such as the
            // first row being 1 and the max being 4 depend on this.
            run("create table 창 (sno counter primary key not null, sgs varchar(10), sjun memo, n int)");
            run("insert into 창 (sgs, sjun, n) values ('1', '007', 3)");
            run("insert into 창 (sgs, sjun, n) values ('2', 'b', 4)");
            run("insert into 창 (sgs, sjun, n) values ('1', 'c', 5)");
        }

        private int run(string sql, params object[] values)
        {
            OleDbCommand cmd = new OleDbCommand(sql, con);
            // Every parameter has the same name, @p, so only its position links a value to its
            // question mark.
            foreach (object v in values) cmd.Parameters.AddWithValue("@p", v);
            return cmd.ExecuteNonQuery();
        }

        private object scalar(string sql, params object[] values)
        {
            OleDbCommand cmd = new OleDbCommand(sql, con);
            foreach (object v in values) cmd.Parameters.AddWithValue("@p", v);
            return cmd.ExecuteScalar();
        }

        [Fact]
        public void QuestionMarksBindByPositionAndCountsAreInt32()
        {
            Assert.Equal(1, run("update 창 set sjun = ? where sgs = ? and n = ?", "x", "1", 5));
            // The row was set to lower-case 'x' and is counted by 'X', so this text comparison
            // ignores case; the count must arrive as int, not long.
            object count = scalar("select count(sno) from 창 where sjun = ?", "X");
            Assert.IsType<int>(count);
            Assert.Equal(1, (int)count);

            OleDbDataReader r = new OleDbCommand("select sno, sjun from 창 where sgs = '1' order by sno", con).ExecuteReader();
            Assert.True(r.HasRows);
            Assert.True(r.Read());
            // Rows 1 and 3 both have sgs '1', and '007' comes back as text with its leading zeros
            // intact.
            Assert.Equal(1, (int)r[0]);
            Assert.Equal("007", r[1].ToString());
            Assert.True(r.Read());
            Assert.Equal(3, r.GetInt32(0));
            Assert.False(r.Read());
            r.Close();
        }

        [Fact]
        public void SelectIntoAddPrimaryKeyAndAlterColumn()
        {
            run("select * into 창y from 창 where sgs = ? order by sno", "1");
            Assert.Equal(2, (int)scalar("select count(sno) from 창y"));
            // The copy holds rows 1 and 3, so the next counter value is 4, one above the highest
            // copied sno.
            run("insert into 창y (sgs) values ('9')"); // the copied counter still counts
            Assert.Equal(4, (int)scalar("select max(sno) from 창y"));

            run("alter table 창y add primary key(sno)");
            // Once the key exists, inserting sno 1 a second time must fail.
            Assert.ThrowsAny<Exception>(() => run("insert into 창y (sno, sgs) values (1, '9')"));

            run("alter table 창y alter column sjun memo");
            Assert.ThrowsAny<Exception>(() => run("alter table 창y alter column nothere memo"));

            run("drop table 창y");
            run("drop table 창");
            // With both tables dropped no user table remains, so dropping 창 again has to throw.
            Assert.Equal(0, con.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, new object[] { null, null, null, "TABLE" }).Rows.Count);
            Assert.ThrowsAny<Exception>(() => run("drop table 창"));
        }

        [Fact]
        public void FromAnotherFileAndAddCounterColumn()
        {
            OleDbConnection last = new OleDbConnection(@"Provider=Microsoft.Jet.OLEDB.4.0;Data Source=lastyear\gsisup.mdb");
            last.Open();
            new OleDbCommand("create table gsisup1 (gnum int, gsub varchar(10))", last).ExecuteNonQuery();
            new OleDbCommand("insert into gsisup1 values (7, '국')", last).ExecuteNonQuery();
            last.Close();

            // The IN clause names a file relative to the working folder: the copy brings gnum 7
            // and the insert adds 8, giving the sum 15.
            run("select * into gsisup3 from gsisup1 in '.\\lastyear\\gsisup.mdb'");
            run("insert into gsisup3 select gnum + 1, gsub from gsisup1 in '.\\lastyear\\gsisup.mdb'");
            Assert.Equal(15, Convert.ToInt32(scalar("select sum(gnum) from gsisup3")));

            // The new counter column numbers the two existing rows 1 and 2, so the next insert
            // gets 3, and the first row in descending order is (3, 9).
            run("alter table gsisup3 add column sno2 counter primary key not null");
            run("insert into gsisup3 (gnum, gsub) values (9, '수')");
            Assert.Equal(new object[] { 3, 9 }, new OleDbCommand("select sno2, gnum from gsisup3 order by sno2 desc", con).ExecuteReader() is OleDbDataReader r && r.Read() ? new[] { r[0], r[1] } : null);
            Assert.ThrowsAny<Exception>(() => run("select * into x from gsisup1 in 'nofile.mdb'"));
        }

        [Fact]
        public void SchemaTablesInOleDbLayout()
        {
            DataTable tables = con.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, new object[] { null, null, "창", "TABLE" });
            // The table name is at index 2 of a Tables schema row, and the column name is at index
            // 3 of a Columns row.
            Assert.Equal("창", tables.Rows[0].ItemArray[2]);
            Assert.Equal(0, con.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, new object[] { null, null, "없음", "TABLE" }).Rows.Count);

            DataView dv = new DataView(con.GetOleDbSchemaTable(OleDbSchemaGuid.Columns, new object[] { null, null, "창", null }));
            dv.Sort = "ORDINAL_POSITION";
            // Sorting by ORDINAL_POSITION returns the columns in the order the create statement
            // declared them.
            Assert.Equal(new[] { "sno", "sgs", "sjun", "n" }, new[] { 0, 1, 2, 3 }.Select(i => dv[i].Row.ItemArray[3]));
        }

        [Fact]
        public void MissingFileCannotBeOpened()
        {
            Assert.ThrowsAny<Exception>(() => new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=none.mdb").Open());
            // A failed open must not leave an empty file behind.
            Assert.False(File.Exists("none.mdb"));
        }

        public override void Dispose()
        {
            con.Close();
            base.Dispose();
        }
    }
}
