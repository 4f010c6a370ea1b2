/*
 * Runs Form1's and Form_smhamsu's cloud backup and restore paths against a local server. Ui.Cloud
 * starts the server on the scratch folder, and Dispose stops it. Each test begins with usd.ini for
 * grade 3, class 2. mine writes one sm_md row into the working folder and copies it, along with
 * usd.ini, into the user folder. stored lists the files in the grade-3 folder of the server's
 * store. The tests cover manual save and load, load with no backup or no server, pruning of timed
 * backups, offering a newer backup at login, last year's class files and the registered-school
 * check.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using dravalio.schoolmaster.db_out_in;
using dravalio.schoolmaster.inicls;
using dravalio.schoolmaster.sm_main;
using dravalio.schoolmaster.smhamsu;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Part 002's cloud jobs (class backups under ban/&lt;grade&gt;/) against the server stand-in started on a scratch store.
    /// </summary>
    public class Part002CloudTests : InScratch
    {
        private const string user = "서울_한빛_3-2";
        private readonly string store;

        public Part002CloudTests()
        {
            Program.make_db();
            File.WriteAllText("usd.ini", "[login]\nuser=" + user + "\nayear=3\naban=2\naname=김선생\nyundo=2026\n");
            // ayear=3 puts the files under ban/3/, and their names carry the class number 2 from
            // aban.
            store = Path.Combine(dir, "cloud/store/ban/3/");
            Ui.Cloud(dir, "start");
            mine("월");
        }

        public override void Dispose()
        {
            Ui.Cloud(dir, "stop");
            base.Dispose();
        }

        /// <summary>The class's data as the user left it: the working folder's sm_md.mdb and its copy in the user's folder.</summary>
        private static void mine(string day)
        {
            Ui.Sql("sm_md.mdb", "delete from sm_md", "insert into sm_md (mdno, amd, ay) values (1, '3.2', '" + day + "')");
            Directory.CreateDirectory(user);
            File.Copy("sm_md.mdb", user + "/sm_md.mdb", true);
            File.Copy("usd.ini", user + "/usd.ini", true);
        }

        private List<string> stored()
        {
            // An ordinal sort orders names by code point, so b_2 comes before b_2_a and b_2_a
            // before ba_2_.
            return Directory.GetFiles(store).Select(Path.GetFileName).OrderBy(n => n, StringComparer.Ordinal).ToList();
        }

        [Fact]
        public void WebSaveThenWebLoadPutsTheClassDataBack()
        {
            Form1 f = new Form1();
            Assert.Equal(new[] { " 성공적으로 자료를 클라우드에 백업시켰습니다." }, Part002Tests.Dialogs(() => Ui.Click(f, "button4_Click"), null, DialogResult.OK));
            Part002Tests.Dialogs(() => Ui.Click(f, "button4_Click"), null, DialogResult.OK);

            List<string> names = stored();
            Assert.Equal(new[] { "b_2", "b_2_a" }, names.Take(2));
            // After two saves, the third name must be a single ba_2_ file followed by a 14-digit
            // stamp.
            Assert.Matches("^ba_2_\\d{14}$", names[2]);
            Assert.Equal("mac_2", names[3]);
            // mac_2 holds the same text as the login/last value written to usd.ini.
            Assert.Equal(IniControl.getIni(".\\usd.ini", "login", "last"), File.ReadAllText(store + "mac_2"));

            Directory.Delete(user, true);
            Ui.Sql("sm_md.mdb", "delete from sm_md");
            // With the user folder and the table both gone, loading restores the row in both
            // places.
            Assert.Equal(new[] { "성공적으로 클라우드에 백업된 자료를 불러와서 적용시켰습니다." }, Part002Tests.Dialogs(() => Ui.Click(f, "button3_Click"), null, DialogResult.OK));
            Assert.Equal(new[] { "1/월" }, Ui.Rows("sm_md.mdb", "select mdno, ay from sm_md"));
            Assert.Equal(new[] { "1/월" }, Ui.Rows(user + "/sm_md.mdb", "select mdno, ay from sm_md"));
            f.Dispose();
        }

        [Fact]
        public void WebLoadWithoutABackupOrServerLeavesTheDataAlone()
        {
            Form1 f = new Form1();
            Assert.Equal(new[] { "클라우드에 백업된 반 자료가 없습니다." }, Part002Tests.Dialogs(() => Ui.Click(f, "button3_Click"), null, DialogResult.OK));
            // The 월 data is uploaded, the local data then becomes 화, and with the server stopped
            // the load must fail and leave 화.
            new Form1(1).backupdb_cloud(false);
            mine("화");
            Ui.Cloud(dir, "stop");

            Assert.Equal(new[] { "클라우드에 백업된 자료를 불러오는데 실패했습니다. 인터넷 연결을 확인해보세요." }, Part002Tests.Dialogs(() => Ui.Click(f, "button3_Click"), null, DialogResult.OK));
            Assert.Equal(new[] { "1/화" }, Ui.Rows("sm_md.mdb", "select mdno, ay from sm_md"));
            f.Dispose();
        }

        [Fact]
        public void AutoBackupKeepsTheNewestOfNineDaysAndFourOfToday()
        {
            Directory.CreateDirectory(store);
            List<string> kept = new List<string>();
            // Today (k 0) gets five stamps, and each of the ten earlier days gets two. kept lists
            // what must survive: today's four newest (000001 goes), and only the 100000 file of
            // days 1 to 8. Days 9 and 10 vanish entirely.
            for (int k = 0; k <= 10; k++)
            {
                foreach (string t in k == 0 ? new[] { "000001", "000002", "000003", "000004", "000005" } : new[] { "090000", "100000" })
                {
                    string name = "ba_2_" + DateTime.Now.AddDays(-k).ToString("yyyyMMdd") + t;
                    File.WriteAllText(store + name, "x");
                    if ((k == 0 && t != "000001") || (k > 0 && k <= 8 && t == "100000")) kept.Add(name);
                }
            }
            // This file belongs to class 3 and must be left untouched by class 2's pruning.
            File.WriteAllText(store + "ba_3_20260101000000", "x");

            new Form1(1).auto_backupdb_cloud(false);

            // Besides the kept files, the auto backup leaves b_2_a, mac_2 and y_2 in the store and
            // no b_2.
            Assert.Equal(new[] { "b_2_a" }.Concat(kept.OrderBy(n => n, StringComparer.Ordinal)).Concat(new[] { "ba_3_20260101000000", "mac_2", "y_2" }), stored());
            Assert.Equal(IniControl.getIni(".\\usd.ini", "login", "last"), File.ReadAllText(store + "mac_2"));
        }

        [Fact]
        public void ANewerBackupIsOfferedAndYesPutsItInAfterKeepingThisOne()
        {
            mine("목");
            // The cloud now holds the 목 data, while the local copy reverts to 월.
            new Form1(1).auto_backupdb_cloud(false);
            mine("월");
            // A login/last that names another computer and a different time makes the login check
            // see the cloud copy as someone else's newer save.
            IniControl.setIni(".\\usd.ini", "login", "last", "20260101000000ヲ다른PC");

            List<string> seen = Ui.Answering(DialogResult.Yes, () => new Form1(1).auto_load_cloudbackdb_loging());

            // The single prompt shows this computer's name and today's date, and answering Yes
            // loads 목.
            Assert.Contains("▶사용 컴퓨터 이름: " + SystemInformation.ComputerName + "\r\n▶사용 시각: " + DateTime.Now.ToString("yyyy-MM-dd"), seen.Single());
            Assert.Equal(new[] { "1/목" }, Ui.Rows("sm_md.mdb", "select mdno, ay from sm_md"));
            Assert.Equal(new[] { "1/목" }, Ui.Rows(user + "/sm_md.mdb", "select mdno, ay from sm_md"));
            // The replaced 월 data was kept first, and this reads it back into the kept folder.
            Assert.True(new Form1(1).load_cloudbackdb_login_mybackup("3", "2", "kept"));
            Assert.Equal(new[] { "1/월" }, Ui.Rows("kept/sm_md.mdb", "select mdno, ay from sm_md"));
        }

        [Fact]
        public void LastYearsClassDataAreTheGradesBackupsFromBeforeMarch()
        {
            Directory.CreateDirectory(store);
            foreach (string n in new[] { "b_1", "b_2", "b_2_a", "ba_2_20260227000000", "b_4" }) File.WriteAllText(store + n, "x");
            foreach (string n in new[] { "b_1", "b_2_a", "ba_2_20260227000000" }) File.SetLastWriteTime(store + n, new DateTime(2026, 2, 27));
            File.SetLastWriteTime(store + "b_2", new DateTime(2025, 12, 1));
            File.SetLastWriteTime(store + "b_4", new DateTime(2026, 3, 2));

            // Only plain b_ names written before March count, each with its write time after a
            // caret; b_2_a, the stamped file and the March b_4 are left out.
            Assert.Equal(new[] { "b_1^2026-02-27 00:00:00", "b_2^2025-12-01 00:00:00" }, new Form_smhamsu(1).lastyear_bandb("3", 1).OrderBy(n => n));
            Assert.Empty(new Form_smhamsu(1).lastyear_bandb("5", 1));
            Ui.Cloud(dir, "stop");
            // A grade with no files gives an empty list, while an unreachable server gives null.
            Assert.Null(new Form_smhamsu(1).lastyear_bandb("3", 1));
        }

        [Fact]
        public void EveryClassesDataIsForRegisteredSchoolsOnly()
        {
            List<string> files = null;
            bool ok = true;
            // This usd.ini has no setting section, so the all-classes download is refused with one
            // message, returns false and an empty file list.
            Assert.Equal(new[] { "본 양식은 학교로 등록한 선생님만 이용가능합니다." }, Part002Tests.Dialogs(() => ok = new Form1(1).download_bandb("0", out files, "allban2", false, true), null, DialogResult.OK));
            Assert.False(ok);
            Assert.Empty(files);
        }
    }
}
