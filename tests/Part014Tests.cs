/*
 * Checks stt, which puts each subject's bare progress table under the variant chosen per term.
 * setup writes the grade and the chosen variants, adds gijun rows and zips variant databases into
 * a password archive under sjd. It then stores that password in logdbarm.smp through the form's
 * make_armh_withhangle. Every seeded table holds one row whose sdan names its source, so tables()
 * shows which content each name ended up with.
 */
using System.IO;
using System.Linq;
using dravalio.schoolmaster.apply_jindosisu;
using dravalio.schoolmaster.inicls;
using dravalio.schoolmaster.sm_main;
using Ionic.Zip;
using Xunit;

namespace Tests
{
    public class Part014Tests : InScratch
    {
        /// <summary>
        /// The same password locks the zip and is written to logdbarm.smp, so stt can open the
        /// archive.
        /// </summary>
        private const string password = "학교pw42";

        /// <summary>
        /// The grade in usd.ini, the chosen variants in sj.ini, the gijun rows ("subject, gjong"), and sjd/archive
        /// holding the databases ("file:table,table") of variant tables, each row's sdan its table's name. The archive's
        /// password goes into logdbarm.smp through the part's own make_armh_withhangle.
        /// </summary>
        private static Form1 setup(string ayear, string[] gijun, string archive, params string[] dbs)
        {
            Program.make_db();
            File.WriteAllText("usd.ini", "[login]\nayear=" + ayear + "\n");
            File.WriteAllText("sj.ini", "[jindo1]\n국=h0\n수=n1\n영=n0\n[jindo2]\n국=n0\n수=n1\n영=n0\n");
            // Replacing the comma splits a gijun entry into its sub and gjong values; '국,0' with
            // grade 1 gives ('1', '국', '0', '0').
            foreach (string g in gijun) Ui.Sql("gsisup.mdb", "insert into gijun (gyear, sub, gjong, njong) values ('" + ayear + "', '" + g.Replace(",", "', '") + "', '0')");
            Directory.CreateDirectory("sjd");
            using (ZipFile zip = new ZipFile { Password = password })
            {
                foreach (string db in dbs)
                {
                    string[] d = db.Split(':');
                    File.WriteAllBytes(d[0], new byte[0]);
                    foreach (string t in d[1].Split(',')) table(d[0], t, t);
                    // The empty directory path puts each file at the archive's root.
                    zip.AddFile(d[0], "");
                }
                zip.Save("sjd/" + archive);
            }
            Form1 f = new Form1(1);
            Ui.Call(f, "make_armh_withhangle", password, "logdbarm.smp");
            return f;
        }

        private static void table(string db, string name, string sdan)
        {
            Ui.Sql(db, "create table [" + name + "] (sno number, sdan text)", "insert into [" + name + "] values (1, '" + sdan + "')");
        }

        /// <summary>Each table as "name=sdan" in name order, the schema's own tables left out.</summary>
        private static string tables(string db)
        {
            // Names are read from sqlite_master with the schema's fixed tables excluded, and each
            // table's single sdan is appended after '='.
            return string.Join(" ", Ui.Rows(db, "select name, 0 from sqlite_master where type = 'table' and name not in ('창', 'A', 'B', '행', '통', 'tong', 'tongnae', 'tong_h', 'sqlite_sequence') order by name")
                .Select(r => r.Split('/')[0]).Select(t => t + "=" + Ui.Rows(db, "select sdan, 0 from [" + t + "]")[0].Split('/')[0]));
        }

        /// <summary>
        /// These stand for the tables in place before stt: term 1 with 국 as h0 plus a stored 국n0
        /// and 수 as n1, and term 2 with 국 as n0 and 수 as n1.
        /// </summary>
        private static void current_tables()
        {
            table("sj1.mdb", "국", "국h0-current");
            table("sj1.mdb", "국n0", "국n0");
            table("sj1.mdb", "수", "수n1-current");
            table("sj2.mdb", "국", "국n0-current");
            table("sj2.mdb", "수", "수n1-current");
        }

        [Fact]
        public void SttPointsTheBareNamesAtTheChosenVariantsAndEmptiesBin()
        {
            Form1 f = setup("1", new[] { "국,0", "수,1" }, "sjj1.sjd", "sjj1.mdb:수h0,수h1");
            current_tables();

            f.stt(1);

            // In term 1, 국 goes from h0 to n0, so the old bare table is kept as 국h0 and 국n0 takes
            // the bare name. 수 goes from n1 to h1, so 수h1 and 수h0 come from the archive, and the
            // old table is kept as 수n1.
            Assert.Equal("국=국n0 국h0=국h0-current 수=수h1 수h0=수h0 수n1=수n1-current", tables("sj1.mdb"));
            Assert.Equal("국=국n0-current 수=수n1-current", tables("sj2.mdb"));
            Assert.Equal(new[] { "n0", "h1", "n0", "n1" }, new[] { "jindo1", "jindo2" }.SelectMany(s => new[] { "국", "수" }.Select(k => IniControl.getIni("sj.ini", s, k))));
            // The bin folder is emptied once the swap is done.
            Assert.Empty(Directory.GetFileSystemEntries("bin"));
        }

        [Fact]
        public void SttWithAyearZeroChangesNothing()
        {
            Form1 f = setup("0", new[] { "국,0", "수,1" }, "sjj0.sjd", "sjj1.mdb:수h0,수h1");
            current_tables();

            f.stt(1);

            // With grade 0, the tables and sj.ini keep their state from before stt.
            Assert.Equal("국=국h0-current 국n0=국n0 수=수n1-current", tables("sj1.mdb"));
            Assert.Equal("h0", IniControl.getIni("sj.ini", "jindo1", "국"));
        }

        [Fact]
        public void EnglishOfGrade3ComesFromTheIntegratedGroupOfSmmIni()
        {
            Form1 f = setup("3", new[] { "영,1" }, "sgj3.sjd", "sgj1.mdb:영Bh0,영Ch0");
            // smm.ini's gumjung subj lists the groups joined by underscores, the first being B.
            File.WriteAllText("smm.ini", "[gumjung]\nsubj=B_C_D_E\n");
            table("sj1.mdb", "영", "영n0-current");

            f.stt(1);

            // Grade-3 English with gjong 1 takes 영Bh0 from the archive, and the old bare table is
            // kept as 영n0.
            Assert.Equal("영=영Bh0 영n0=영n0-current", tables("sj1.mdb"));
            Assert.Equal("h0", IniControl.getIni("sj.ini", "jindo1", "영"));
        }
    }
}
