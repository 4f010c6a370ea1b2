/*
 * Covers Form1's file-based export and import. The user folder is saved to an encrypted zip and
 * loaded back, and data from another school year is refused. Subject-opinion and grade files are
 * merged, and the generic save_db_to_file and load_db_from_file are round-tripped. Dialogs answers
 * every modal window from a 50 ms timer while the action runs on the test thread. login rewrites
 * usd.ini with a chosen yundo and reg=1. The constructor adds one ban row that the round trips
 * must bring back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using dravalio.kju_zip_class;
using dravalio.schoolmaster.db_out_in;
using dravalio.schoolmaster.sm_main;
using Ionic.Zip;
using Xunit;

namespace Tests
{
    public class Part002Tests : InScratch
    {
        private const string user = "서울_한빛_3-2";

        public Part002Tests()
        {
            Program.make_db();
            login("2026");
            Ui.Sql("bname.mdb", "insert into ban (bno, bname) values (1, '김하나')");
        }

        private static void login(string yundo)
        {
            File.WriteAllText("usd.ini", "[login]\nuser=" + user + "\nayear=3\naban=2\naname=김선생\nyundo=" + yundo + "\n[setting]\nreg=1\n");
        }

        /// <summary>
        /// Runs act; a file dialog it opens gets the path file (null: cancelled), the progress bar runs by itself, and every other new
        /// dialog is answered with the next answer (the last one repeats), after the tick, since closing a dialog may open
        /// the next. Returns the answered dialogs' texts.
        /// </summary>
        internal static List<string> Dialogs(Action act, string file, params DialogResult[] answers)
        {
            // Mono's file dialog opens in the desktop folder and stops at a message when it is missing (a fresh machine)
            Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory));
            List<string> seen = new List<string>();
            Queue<DialogResult> queue = new Queue<DialogResult>(answers);
            // Forms open before act starts count as handled, so only dialogs that act opens are
            // answered.
            List<Form> done = Application.OpenForms.Cast<Form>().ToList();
            Timer t = new Timer { Interval = 50 };
            t.Tick += (s, e) =>
            {
                // The list is copied with ToList because answering forms changes OpenForms while
                // it is being walked.
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => !done.Contains(f) && f.Visible && f.Modal && !(f is Form_progressbar)).ToList())
                {
                    done.Add(f);
                    // A combo box in DropDown style is taken as the file dialog's name box.
                    ComboBox name = f.Controls.OfType<ComboBox>().FirstOrDefault(c => c.DropDownStyle == ComboBoxStyle.DropDown);
                    if (name != null && file == null) { f.BeginInvoke((Action)(() => f.DialogResult = DialogResult.Cancel)); continue; }
                    if (name != null) { name.Text = file; f.BeginInvoke((Action)f.AcceptButton.PerformClick); continue; }
                    // Message boxes of this program keep their text in msgbox_text, and other
                    // forms fall back to their joined label texts.
                    FieldInfo text = f.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                    seen.Add(text != null ? ((string)text.GetValue(f)).Trim() : string.Join(" ", f.Controls.OfType<Label>().Select(l => l.Text)));
                    // Answers are dequeued while more than one is left, and the last is then
                    // peeked for good: with (OK, Yes) the first dialog gets OK and every later one
                    // Yes.
                    DialogResult answer = queue.Count > 1 ? queue.Dequeue() : queue.Peek();
                    // BeginInvoke sets the result after the tick returns, and assigning
                    // DialogResult to a modal form closes it.
                    f.BeginInvoke((Action)(() => f.DialogResult = answer));
                }
            };
            t.Start();
            try { act(); }
            finally { t.Stop(); t.Dispose(); }
            return seen;
        }

        [Fact]
        public void SaveThenLoadPutsTheUsersDataBack()
        {
            Directory.CreateDirectory(user);
            // busd.ams is placed in the user folder to show that saving leaves it out of the zip.
            File.WriteAllText(user + "/busd.ams", "x");
            Form1 f = new Form1();
            string file = Path.Combine(dir, "a.smbd");

            Assert.Equal(new[] { "저장을 완료했습니다." }, Dialogs(() => Ui.Click(f, "button2_Click"), file, DialogResult.OK));
            using (ZipFile zip = ZipFile.Read(file))
            {
                Assert.Equal(Directory.GetFiles(user).Select(Path.GetFileName).Where(n => n != "busd.ams").OrderBy(n => n), zip.EntryFileNames.OrderBy(n => n));
                Assert.True(zip["bname.mdb"].UsesEncryption);
            }

            Ui.Sql("bname.mdb", "delete from ban");
            List<string> seen = Dialogs(() => Ui.Click(f, "button1_Click"), file, DialogResult.OK);

            // Loading first asks which files to take from the archive, then confirms.
            Assert.Equal(new[] { "불러온 자료에서 가져올 파일을 고르세요.", "선택한 자료를 불러왔습니다." }, seen);
            Assert.Equal(new[] { "1/김하나" }, Ui.Rows("bname.mdb", "select bno, bname from ban"));
            Assert.Equal(new[] { "1/김하나" }, Ui.Rows(user + "/bname.mdb", "select bno, bname from ban"));
            f.Dispose();
        }

        [Fact]
        public void LoadRefusesTheDataOfAnotherSchoolYear()
        {
            login("2025");
            Form1 f = new Form1();
            string file = Path.Combine(dir, "old.smbd");
            // The file is saved under the older yundo, then login switches back to the current one
            // before loading.
            Dialogs(() => Ui.Click(f, "button2_Click"), file, DialogResult.OK);
            login("2026");
            Ui.Sql("bname.mdb", "delete from ban");

            List<string> seen = Dialogs(() => Ui.Click(f, "button1_Click"), file, DialogResult.OK);

            Assert.Equal(new[] { "불러오려는 자료의 학년도가 지금 학년도와 일치하지 않아서 자료를 불러올 수 없습니다!" }, seen);
            // The refused load must leave the emptied ban table empty.
            Assert.Empty(Ui.Rows("bname.mdb", "select bno, bname from ban"));
            f.Dispose();
        }

        [Fact]
        public void SubjectOpinionsArriveOnceAndSortedByUnit()
        {
            Ui.Sql("subsammy.mdb", "create table 국어 (sdan text, snae text, snaea text, snaeb text, snaec text, sco number, sno counter primary key, sp1 text)",
                "insert into 국어 (sdan, snae, sco) values ('2단원', '시 읽기', 0)", "insert into 국어 (sdan, snae, sco) values ('1단원', '낱말', 0)");
            Form1 f = new Form1(1);
            string file = Path.Combine(dir, "a.smsm");
            Dialogs(() => f.out_user_db_subjmal(), file, DialogResult.OK);
            Ui.Sql("subsammy.mdb", "delete from 국어 where snae = '낱말'", "insert into 국어 (sdan, snae, sco) values ('2단원', '이야기', 0)");

            bool ok = false;
            // The answer list is (OK, Yes): the first prompt gets OK and every later question Yes.
            List<string> seen = Dialogs(() => ok = f.load_user_db_subjmal(), file, DialogResult.OK, DialogResult.Yes);

            Assert.True(ok);
            Assert.Equal("성공적으로 자료를 불러왔습니다.", seen.Last());
            // The deleted 낱말 comes back, 시 읽기 is not duplicated, 이야기 stays, and rows come out
            // ordered by unit through sp1.
            Assert.Equal(new[] { "1단원/낱말", "/", "2단원/시 읽기", "2단원/이야기" }, Ui.Rows("subsammy.mdb", "select sdan, snae from 국어 order by sp1"));
        }

        [Fact]
        public void GradesAreOverwrittenOrAppended()
        {
            File.WriteAllText("orid.ini", "[subjlong]\n3=국어,창체\n");
            Ui.Sql("bname.mdb", "alter table ban add column 국어1 text", "update ban set 국어1 = '읽기를 잘함'");
            Form1 f = new Form1(1);
            string file = Path.Combine(dir, "a.smst");
            Dialogs(() => f.out_user_total_subj(false), file, DialogResult.OK);
            Ui.Sql("bname.mdb", "update ban set 국어1 = '발표를 잘함'");

            Dialogs(() => f.load_user_total_subj("3-2_국어1", "1"), file, DialogResult.No);
            // No appends: the current text, then ". ", then the file's text.
            Assert.Equal(new[] { "1/발표를 잘함. 읽기를 잘함" }, Ui.Rows("bname.mdb", "select bno, 국어1 from ban"));

            List<string> seen = Dialogs(() => f.load_user_total_subj("3-2_국어1", "1"), file, DialogResult.Yes);
            // Yes replaces the current text with the file's.
            Assert.Equal(new[] { "1/읽기를 잘함" }, Ui.Rows("bname.mdb", "select bno, 국어1 from ban"));
            Assert.StartsWith("지정한 파일에서 1학기 교과, 창체, 종합의견 자료를 불러왔습니다.", seen.Last());
        }

        [Fact]
        public void FilesGoToAZipAndBackWithTheSharedPassword()
        {
            Form1 f = new Form1(1);
            string file = Path.Combine(dir, "a.smsh");
            Dialogs(() => f.save_db_to_file(new List<string> { "bname.mdb" }, "", "자료 저장", "*.smsh|*.smsh", "a", false, "", ""), file, DialogResult.OK);
            string got = null;

            Dialogs(() => got = f.load_db_from_file("back", "*.smsh|*.smsh", "자료 불러오기", "a", false), file, DialogResult.OK);
            Assert.Equal("back", got);
            Assert.Equal(new[] { "1/김하나" }, Ui.Rows("back/bname.mdb", "select bno, bname from ban"));

            Dialogs(() => got = f.load_db_from_file("back", "*.smsh|*.smsh", "자료 불러오기", "a", false), null, DialogResult.OK);
            // A cancelled file dialog yields the marker string "ロ" instead of a folder name.
            Assert.Equal("ロ", got);
        }

        [Fact]
        public void SaveDialogGivesThePathOrNothing()
        {
            Form1 f = new Form1(1);
            string got = null;
            Dialogs(() => got = f.save_file_dialoguebox_fix_64hangul("시간표", "*.hwp|*.hwp", "저장"), Path.Combine(dir, "a.hwp"), DialogResult.OK);
            Assert.Equal(Path.Combine(dir, "a.hwp"), got);
            Dialogs(() => got = f.save_file_dialoguebox_fix_64hangul("", "", ""), null, DialogResult.OK);
            // Cancelling the save dialog yields an empty string.
            Assert.Equal("", got);
        }
    }
}
