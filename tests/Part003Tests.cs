/*
 * Drives the subject progress-table editor against scratch databases and ini files, then checks
 * both the grid and the stored rows after each action. The constructor builds the databases,
 * writes the login and subject ini files, and seeds timetable slots and 국 and 수 lessons before any
 * test runs. Each test opens the form through open, acts through handlers or methods called by
 * name, and reads the database back through lessons or Ui.Rows. with_dialog and Ui.Answering
 * answer the modal windows an action raises, so the action can return while the test keeps
 * running.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using AxHWPCONTROLLib;
using dravalio.schoolmaster.edjindo2_form;
using dravalio.schoolmaster.simple_hy;
using dravalio.schoolmaster.sm_main;
using Xunit;
using printer = dravalio.schoolmaster.simple_hy.Form1;

namespace Tests
{
    /// <summary>
    /// Part 003: the subject progress-table editor on rows put in by hand: user kim of grade 3, semester 1; 국어 with two lessons
    /// and 수학 in sj1.mdb, their slots in year_table.mdb (semester 2 from period 31).
    /// </summary>
    public class Part003Tests : InScratch
    {
        public Part003Tests()
        {
            // The databases are made first, because every later statement in the constructor
            // writes into them.
            Program.make_db();
            Directory.CreateDirectory("kim");
            // hakgi=1 makes the editor start on the semester-1 file sj1.mdb, and user=kim names
            // the folder that CellAndEditorChangesAreSavedAndCopiedToTheUserFolder expects saved
            // copies in.
            File.WriteAllText("usd.ini", "[login]\nuser=kim\nayear=3\naban=2\nhakgi=1\n");
            // Grade 3 lists 국, 수, 창 with the long names 국어, 수학, 창체, so comboBox1 starts on 국어 and
            // index 1 is 수학.
            File.WriteAllText("orid.ini", "[subj]\n3=국,수,창\n[subjlong]\n3=국어,수학,창체\n");
            // In year_table, 국 holds slots anow 1 (3.2 월, achasi '0') and 4 (3.9 월, achasi '0');
            // the first test expects slot 1 shown as " 3.2(월)-1", so achasi '0' is displayed as
            // period 1.
            Ui.Sql("year_table.mdb", "insert into time_table (u1, st2) values ('2', 31)",
                "insert into year_table (ano, adate, aday, achasi, ailsu, asubj, aweekt, anow) values (1, '3.2', '월', '0', '1', '국', '1', '1'), " +
                "(2, '3.2', '월', '1', '1', '수', '1', '2'), (3, '3.2', '월', '2', '1', '자', '1', '3'), (4, '3.9', '월', '0', '1', '국', '2', '4'), " +
                "(5, '3.9', '월', '1', '1', '동', '2', '5'), (31, '9.1', '화', '0', '1', '국', '25', '31')");
            // Each select into ... where 1 = 0 copies 창's columns into a new table with no rows,
            // because the condition matches nothing.
            foreach (string sj in new[] { "sj1.mdb", "sj2.mdb" })
                Ui.Sql(sj, "select * into 국 from 창 where 1 = 0", "select * into 수 from 창 where 1 = 0");
            // The lessons' sgno values '1' and '4' are the year_table anow slots their dates come
            // from, and sgs holds the 10 and 12 that the grid shows in Column3.
            Ui.Sql("sj1.mdb", "insert into 국 (sno, sdan, ssub, scs, sct, sgs, sgno, aweekt) values (1, '1. 시', '시 읽기', '1', '2', '10', '1', '1'), " +
                "(2, '1. 시', '시 쓰기', '2', '2', '12', '4', '2')",
                "insert into 수 (sno, sdan, ssub, scs, sct, sgno, aweekt) values (1, '1. 큰 수', '만 알기', '1', '1', '2', '1')");
        }

        /// <summary>Shows the editor as the start does (new edjindo()); Load and Shown run.</summary>
        public static edjindo open()
        {
            // The caller owns the returned form and disposes it at the end of each test.
            edjindo f = new edjindo();
            f.Show();
            Application.DoEvents();
            return f;
        }

        [Fact]
        public void OpenShowsTheFirstSubjectsLessonsWithTheirDates()
        {
            edjindo f = open();
            DataGridView grid = Ui.Field<DataGridView>(f, "dataGridView1");
            Assert.Equal("국어", Ui.Field<ComboBox>(f, "comboBox1").Text);
            Assert.Equal(2, grid.Rows.Count);
            Assert.Equal(" 3.2(월)-1", grid.Rows[0].HeaderCell.Value);
            Assert.Equal("1. 시/시 읽기/10", grid["Column1", 0].Value + "/" + grid["Column2", 0].Value + "/" + grid["Column3", 0].Value);
            Assert.Equal(" 3.9(월)-1", grid.Rows[1].HeaderCell.Value);
            // Opening the editor also puts a copy of sj1.mdb in the kim folder.
            Assert.True(File.Exists("kim/sj1.mdb"));
            f.Dispose();
        }

        [Fact]
        public void CopyAndPasteACell()
        {
            edjindo f = open();
            DataGridView grid = Ui.Field<DataGridView>(f, "dataGridView1");
            // Copying takes the selected Column2 cell of row 0.
            select(grid, 0);
            Ui.Call(f, "copy_select_html");
            select(grid, 1);
            Ui.Click(f, "붙여넣기ToolStripMenuItem_Click");
            // Only the topic moves: row 1 keeps its own sgs of 12.
            Assert.Equal("시 읽기", grid["Column2", 1].Value);
            Assert.Equal("시 읽기/10 시 읽기/12", lessons("sj1.mdb"));
            f.Dispose();
        }

        private static void select(DataGridView grid, int row)
        {
            // Clearing first leaves exactly one selected cell, because the editor's actions work
            // on every selected cell.
            grid.ClearSelection();
            grid["Column2", row].Selected = true;
        }

        /// <summary>Runs act; the dialog T it opens is worked by inside, every other popup is answered OK.</summary>
        private static void with_dialog<T>(Action<T> inside, Action act) where T : Form
        {
            // Forms open before act, such as the editor itself, are left out, so only windows that
            // the action raises get answered.
            List<Form> before = Application.OpenForms.Cast<Form>().ToList();
            // A Windows Forms timer ticks on the UI thread's message loop, which a modal
            // ShowDialog keeps pumping, so the callback runs while act is still blocked inside the
            // dialog.
            Timer t = new Timer { Interval = 50 };
            t.Tick += (s, e) =>
            {
                // The filter skips hidden, modeless and already-answered forms, and ToList copies
                // the collection because answering a dialog can change OpenForms while it is
                // enumerated.
                foreach (Form d in Application.OpenForms.Cast<Form>().Where(x => !before.Contains(x) && x.Visible && x.Modal && x.DialogResult == DialogResult.None).ToList())
                {
                    // Adding the dialog to before handles it once, even if it is still open on the
                    // next tick.
                    before.Add(d);
                    if (d is T) inside((T)d);
                    else d.DialogResult = DialogResult.OK;
                }
            };
            t.Start();
            // The finally block stops the timer even when act throws, so it cannot answer windows
            // in later tests.
            try { act(); }
            finally { t.Stop(); t.Dispose(); }
        }

        private static string lessons(string db)
        {
            // Each row comes back as "ssub/sgs", for example "시 읽기/10 시 쓰기/12".
            return string.Join(" ", Ui.Rows(db, "select ssub, sgs from 국 order by sno"));
        }

        [Fact]
        public void SemesterAndSubjectSwitchReload()
        {
            edjindo f = open();
            DataGridView grid = Ui.Field<DataGridView>(f, "dataGridView1");
            // The row goes into sj2.mdb after the form has opened, so the check shows that
            // switching semester reads the file again; its sgno '31' is the semester-2 slot.
            Ui.Sql("sj2.mdb", "insert into 국 (sno, sdan, ssub, scs, sct, sgno) values (1, '5. 책', '책 읽기', '1', '1', '31')");
            Ui.Field<RadioButton>(f, "radioButton_hak2").Checked = true;
            Assert.Equal("책 읽기", grid["Column2", 0].Value);
            Ui.Field<RadioButton>(f, "radioButton_hak1").Checked = true;
            // Index 1 is 수, whose only lesson is 만 알기.
            Ui.Field<ComboBox>(f, "comboBox1").SelectedIndex = 1;
            Assert.Equal("만 알기", grid["Column2", 0].Value);
            f.Dispose();
        }

        [Fact]
        public void CellAndEditorChangesAreSavedAndCopiedToTheUserFolder()
        {
            edjindo f = open();
            DataGridView grid = Ui.Field<DataGridView>(f, "dataGridView1");
            grid["Column3", 0].Value = "99";
            Ui.Call(f, "do_save");
            // The save reaches the copy in the user folder, as the read from kim/sj1.mdb shows.
            Assert.Equal("시 읽기/99 시 쓰기/12", lessons("kim/sj1.mdb"));
            f.Dispose();
            // Opening a fresh form proves that the 99 comes from storage and not from the old
            // grid.
            f = open();
            Assert.Equal("99", Ui.Field<DataGridView>(f, "dataGridView1")["Column3", 0].Value);
            select(Ui.Field<DataGridView>(f, "dataGridView1"), 1);
            with_dialog<pop_edit_nae>(d =>
            {
                // textBox_page1 edits the pages of the selected row 1, so 시 쓰기 goes from 12 to 77.
                Ui.Field<TextBox>(d, "textBox_page1").Text = "77";
                Ui.Click(d, "button_ok_Click");
            }, () => Ui.Click(f, "진도수정재구성ToolStripMenuItem_Click"));
            Assert.Equal("시 읽기/99 시 쓰기/77", lessons("sj1.mdb"));
            f.Dispose();
        }

        [Fact]
        public void MoveDeleteAndAddRowsKeepTheDatesInPlace()
        {
            edjindo f = open();
            DataGridView grid = Ui.Field<DataGridView>(f, "dataGridView1");
            select(grid, 0);
            // The move takes effect in the database only once button2_MouseLeave fires, and the
            // test checks the database after that.
            Ui.Click(f, "button3_Click");
            Ui.Click(f, "button2_MouseLeave");
            // The topics swap but sgno stays 1 and 4, so each date keeps its slot: sno 1 now holds
            // 시 쓰기 with sgno 1.
            Assert.Equal("시 쓰기/1 시 읽기/4", string.Join(" ", Ui.Rows("sj1.mdb", "select ssub, sgno from 국 order by sno")));
            Assert.Equal(" 3.2(월)-1", grid.Rows[0].HeaderCell.Value);
            select(grid, 1);
            // Row 1 now holds 시 읽기, so deleting it leaves only 시 쓰기/12.
            Ui.Call(f, "dell_selected_row");
            Assert.Equal("시 쓰기/12", lessons("sj1.mdb"));
            select(grid, 0);
            Ui.Click(f, "선택된셀위에행추가ToolStripMenuItem_Click");
            // The new row has an empty topic and empty pages, hence the leading "/".
            Assert.Equal("/ 시 쓰기/12", lessons("sj1.mdb"));
            f.Dispose();
        }

        [Fact]
        public void UndoAndRedoRestoreTheTable()
        {
            edjindo f = open();
            DataGridView grid = Ui.Field<DataGridView>(f, "dataGridView1");
            // The edit reaches the database at once, so undo and redo are checked against stored
            // rows as well as the grid.
            grid["Column3", 0].Value = "99";
            Ui.Call(f, "do_undo");
            Assert.Equal("시 읽기/10 시 쓰기/12", lessons("sj1.mdb"));
            Assert.Equal("10", grid["Column3", 0].Value);
            Ui.Call(f, "do_redo");
            Assert.Equal("시 읽기/99 시 쓰기/12", lessons("sj1.mdb"));
            f.Dispose();
        }

        [Fact]
        public void SelectedLessonsGoToTheOtherSemesterOrASchoolSubject()
        {
            edjindo f = open();
            DataGridView grid = Ui.Field<DataGridView>(f, "dataGridView1");
            select(grid, 1);
            // The sender is a menu item whose text names semester 2, and the row it sends leaves
            // sj1.mdb and arrives in sj2.mdb with its pages.
            Ui.Call(f, "다른학기로보내기ToolStripMenuItem_Click", new ToolStripMenuItem("2학기로 보내기"), System.EventArgs.Empty);
            Assert.Equal("시 읽기/10", lessons("sj1.mdb"));
            Assert.Equal("시 쓰기/12", lessons("sj2.mdb"));

            select(grid, 0);
            // Confirming pop_hakja_send moves the last 국 lesson into table A of the same file,
            // which leaves 국 empty.
            with_dialog<pop_hakja_send>(d => Ui.Click(d, "button_ok_Click"), () => Ui.Click(f, "학교자율과목으로보내기ToolStripMenuItem_Click"));
            Assert.Equal("", lessons("sj1.mdb"));
            Assert.Equal(new[] { "시 읽기/10" }, Ui.Rows("sj1.mdb", "select ssub, sgs from A"));
            f.Dispose();
        }

        [Fact]
        public void SplitMergeAndSortLessons()
        {
            // Setting both rows to scs '7' makes the renumbering visible: button6 rewrites them as
            // 1/2 and 2/2, position over the count of rows.
            Ui.Sql("sj1.mdb", "update 국 set scs = '7'");
            edjindo f = open();
            DataGridView grid = Ui.Field<DataGridView>(f, "dataGridView1");
            Ui.Click(f, "button6_Click");
            Assert.Equal("1/2 2/2", string.Join(" ", Ui.Rows("sj1.mdb", "select scs, sct from 국 order by sno")));
            // These two actions work on CurrentCell and not on the selection; the row count goes
            // from 2 to 3 and back to 2.
            grid.CurrentCell = grid["Column2", 0];
            Ui.Click(f, "차시늘리기ToolStripMenuItem_Click");
            // The constant 0 only fills the second column.
            Assert.Equal(3, Ui.Rows("sj1.mdb", "select ssub, 0 from 국").Count);
            grid.CurrentCell = grid["Column2", 0];
            Ui.Click(f, "다음차시와합치기ToolStripMenuItem_Click");
            Assert.Equal(2, Ui.Rows("sj1.mdb", "select ssub, 0 from 국").Count);
            f.Dispose();
        }
        [Fact]
        public void AutoAdjustSplitsTheLongestTopicAndMergesBackToTheTarget()
        {
            // This topic is made the longest one so that the split lands on sno 1.
            Ui.Sql("sj1.mdb", "update 국 set ssub = '시를 소리 내어 읽고 느낌 나누기' where sno = 1");
            edjindo f = new edjindo(1);
            Assert.True(f.auto_adjust_subjsisu("국", 1, "3", true, 2, 0));
            // The split gives three copies suffixed -1- to -3-, each keeping sgs 10, ahead of 시
            // 쓰기.
            Assert.Equal("시를 소리 내어 읽고 느낌 나누기 -1-/10 시를 소리 내어 읽고 느낌 나누기 -2-/10 시를 소리 내어 읽고 느낌 나누기 -3-/10 시 쓰기/12",
                lessons("sj1.mdb"));
            // The same call with false merges the copies back into one row with the original
            // topic.
            Assert.True(f.auto_adjust_subjsisu("국", 1, "3", false, 2, 0));
            Assert.Equal("시를 소리 내어 읽고 느낌 나누기/10 시 쓰기/12", lessons("sj1.mdb"));
        }
        [Fact]
        public void MoveALessonToAnotherPeriodThenPinAndUnpinIt()
        {
            edjindo f = open();
            DataGridView grid = Ui.Field<DataGridView>(f, "dataGridView1");
            with_dialog<dravalio.schoolmaster.subj_tong.pop_change_mmdd>(d =>
            {
                Ui.Field<ListBox>(d, "listBox1").SelectedIndex = 0;
                Ui.Field<ListBox>(d, "listBox2").SelectedIndex = 1;
                Ui.Click(d, "button1_Click");
            }, () => Ui.Call(f, "change_jindo_mmdd", 1, -1));
            Assert.Equal(" 3.2(월)-2", grid.Rows[1].HeaderCell.Value);
            // The two slots swap subjects: 국 takes anow 2 and 수 moves into the freed anow 4.
            Assert.Equal(new[] { "국/2", "수/4" }, Ui.Rows("year_table.mdb", "select asubj, anow from year_table where anow in ('2', '4') order by anow"));
            select(grid, 1);
            Ui.Click(f, "날짜고정시키기ToolStripMenuItem_Click");
            // Pinning puts 'g' in sp1 for sno 2 only, and unpinning clears it to empty.
            Assert.Equal(new[] { "/1", "g/2" }, Ui.Rows("sj1.mdb", "select sp1, sno from 국 order by sno"));
            select(grid, 1);
            Ui.Click(f, "날짜진도고정해제ToolStripMenuItem_Click");
            Assert.Equal(new[] { "/1", "/2" }, Ui.Rows("sj1.mdb", "select sp1, sno from 국 order by sno"));
            f.Dispose();
        }

        [Fact]
        public void CloudUploadIsRefusedWithoutSignIn()
        {
            edjindo f = open();
            // Every prompt is answered Yes, so the upload goes on until the sign-in check refuses
            // it, and no file is put in webup.
            List<string> popups = Ui.Answering(DialogResult.Yes, () => Ui.Click(f, "시간표올리기ToolStripMenuItem_Click"));
            Assert.Contains("로그인 서버에 연결할 수 없습니다", string.Join(" ", popups));
            Assert.False(File.Exists("webup/sj1.mdb"));
            f.Dispose();
        }

        [Fact]
        public void LastYearsTableComesInAndKoreanOrderRenumbers()
        {
            Directory.CreateDirectory("lastyear");
            File.Copy("sj1.mdb", "lastyear/sj1.mdb");
            // The last-year rows sit out of unit order and one is pinned with 'g'.
            Ui.Sql("lastyear/sj1.mdb", "delete from 국", "insert into 국 (sno, sdan, ssub, sp1, ayoung) values (1, '2. 글', '작년 글', 'g', '읽기'), (2, '1. 시', '작년 시', '', '읽기')");
            edjindo f = open();
            Ui.Call(f, "apply_downdb", "국", "lastyear/sj1.mdb");
            // Import keeps the stored order but clears sp1 on every row.
            Assert.Equal("작년 글/ 작년 시/", string.Join(" ", Ui.Rows("sj1.mdb", "select ssub, sp1 from 국 order by sno")));
            Ui.Answering(DialogResult.OK, () => Ui.Click(f, "button_guk_Click"));
            // The Korean-order button puts unit "1. 시" before "2. 글", and each row gets scs 1
            // because it is the first lesson in its unit.
            Assert.Equal("작년 시/1 작년 글/1", string.Join(" ", Ui.Rows("sj1.mdb", "select ssub, scs from 국 order by sno")));
            f.Dispose();
        }
        [Fact]
        public void TopicWordsAreWrittenToTheTable()
        {
            edjindo f = open();
            with_dialog<pop_jujae_editform>(d =>
            {
                // Column4 of row 1 becomes sp_t of sno 2, and the main grid shows it in Column55.
                Ui.Field<DataGridView>(d, "dataGridView1")["Column4", 1].Value = "시";
                Ui.Click(d, "button_ok_Click");
            }, () => Ui.Click(f, "button_jujae_Click"));
            Assert.Equal(new[] { "/1", "시/2" }, Ui.Rows("sj1.mdb", "select sp_t, sno from 국 order by sno"));
            Assert.Equal("시", Ui.Field<DataGridView>(f, "dataGridView1")["Column55", 1].Value);
            f.Dispose();
        }

        [Fact]
        public void UpdateBringsTheTextbooksTableBackAndEventHoursCountAsLessons()
        {
            edjindo f = open();
            // Rows come back with their columns joined by '/', so Split('/')[0] keeps the create
            // statement and drops the constant 0.
            string sj = Ui.Rows("sj1.mdb", "select sql, 0 from sqlite_master where name = '국'")[0].Split('/')[0];
            foreach (string all in new[] { "sjall1.mdb", "sjall2.mdb" })
                Ui.Sql(all, sj.Replace("국 (", "[3수A] ("), "insert into [3수A] (sno, sdan, ssub) values (1, '1. 수', '수 세기')");
            with_dialog<dravalio.schoolmaster.edjindoini.Form1>(d =>
            {
                Ui.Field<CheckedListBox>(d, "checkedListBox1").SetItemChecked(1, true);
                Ui.Click(d, "button1_Click");
            }, () => Ui.Click(f, "button1_Click"));
            // Ticking item 1 and confirming brings 수 세기 into the semester-2 table 수, with sno2 1.
            Assert.Equal(new[] { "수 세기/1" }, Ui.Rows("sj2.mdb", "select ssub, sno2 from 수"));

            // The event is set on 3.9, period 1, where year_table slot 5 holds 동.
            Ui.Sql("sm_md.mdb", "insert into hangsasubj (ano, mdno, ahmd, huchasi, ahname, ahsubj, huyear, w_nae) values (1, 9, '3.9', '1', '운동회', '', '3', '달리기')");
            with_dialog<dravalio.schoolmaster.edit_hangsasubjform.Form1>(d =>
            {
                Ui.Field<DataGridView>(d, "dataGridView1")["Column1", 0].Value = true;
                Ui.Click(d, "button1_Click");
            }, () => Ui.Click(f, "button4_Click"));
            // The event hour is written to table 행 as a 국 lesson on slot 5, and year_table slot 5
            // changes from 동 to 국, which adds a third grid row " 3.9(월)-2".
            Assert.Equal(new[] { "국/운동회" }, Ui.Rows("sj1.mdb", "select subj, sub from 행 where sgno = '5'"));
            Assert.Equal(new[] { "국/0" }, Ui.Rows("year_table.mdb", "select asubj, 0 from year_table where anow = '5'"));
            Assert.Equal(" 3.9(월)-2", Ui.Field<DataGridView>(f, "dataGridView1").Rows[2].HeaderCell.Value);
            f.Dispose();
        }

        [Fact]
        public void TheTwoSemesterViewMovesALessonOver()
        {
            edjindo f = open();
            with_dialog<Form_12hakgiview>(d =>
            {
                DataGridView left = Ui.Field<DataGridView[]>(d, "grids")[0];
                left.ClearSelection();
                left.Rows[1].Selected = true;
                // move_rows(0) sends the selected row of the left grid, which holds sj1.mdb's
                // lessons, to the other semester.
                Ui.Call(d, "move_rows", 0);
                Ui.Click(d, "button_save_Click");
            }, () => Ui.Click(f, "button12hak_Click"));
            Assert.Equal("시 읽기/10", lessons("sj1.mdb"));
            Assert.Equal("시 쓰기/12", lessons("sj2.mdb"));
            // After the save the main grid reloads and shows only the lesson that is left.
            Assert.Equal(1, Ui.Field<DataGridView>(f, "dataGridView1").Rows.Count);
            f.Dispose();
        }
        [Fact]
        public void PrintFillsTheProgressPlanAndAnHwpEditComesBack()
        {
            edjindo f = open();
            Ui.Answering(DialogResult.OK, () => Ui.Call(f, "dodo_print"));
            printer plan = Application.OpenForms.OfType<printer>().Single();
            // Field "3_0" of the plan holds the first lesson's topic.
            Assert.Equal("시 읽기", Ui.Field<AxHwpCtrl>(plan, "axHwpCtrl1").GetFieldText("3_0"));
            plan.Dispose();
            with_dialog<Form_sj>(d =>
            {
                // Field "1_1_1" is the first lesson's topic, and confirming writes it back while
                // sgs stays 10.
                Ui.Field<AxHwpCtrl>(d, "axHwpCtrl1").PutFieldText("1_1_1", "시 감상");
                Ui.Click(d, "button1_Click");
            }, () => Ui.Click(f, "button_hwpedit_Click"));
            Assert.Equal("시 감상/10 시 쓰기/12", lessons("sj1.mdb"));
            f.Dispose();
        }
        [Fact]
        public void ExcelSaveWritesTheSubjectsLessonsAndLoadingTheFilePutsThemBack()
        {
            edjindo f = open();
            Ui.Answering(DialogResult.OK, () => f.save_excel_file(new List<string> { "국" }, false, false));
            List<string> rows = new List<string>();
            // The file name is built from grade, semester and subject long name; HDR=yes makes the
            // first sheet row the header, so reads start at the lessons.
            OleDbConnection con = new OleDbConnection("Provider=Microsoft.ACE.OLEDB.12.0;Data Source=excel/3학년_1학기_국어_진도표.xlsx;Extended Properties=\"Excel 12.0 Xml;HDR=yes\"");
            con.Open();
            OleDbDataReader r = new OleDbCommand("select * from [empty0$]", con).ExecuteReader();
            while (r.Read()) rows.Add(r[3] + "," + r[5] + "," + r[6]);
            con.Close();
            Assert.Equal(new[] { "국어,시 읽기,10", "국어,시 쓰기,12" }, rows);

            Ui.Sql("sj1.mdb", "delete from 국", "insert into 국 (sno, ssub, sgs) values (1, '다른 내용', '1')");
            // The saved workbook's full path is handed to the file dialog the menu opens, and
            // loading it replaces the changed row with both saved lessons.
            Part002Tests.Dialogs(() => Ui.Click(f, "선택과목불러오기ToolStripMenuItem_Click"), Path.Combine(dir, "excel/3학년_1학기_국어_진도표.xlsx"), DialogResult.OK);
            Assert.Equal("시 읽기/10 시 쓰기/12", lessons("sj1.mdb"));
            f.Dispose();
        }

        [Fact]
        public void ApplyingToTheGradesClassesCopiesTheTableToAClassWithoutItsSideTables()
        {
            // ayear=0 and aban=0 log in a user without a class of their own, and jundam gives that
            // user 과학 for grade 5, classes 1 and 2.
            File.WriteAllText("usd.ini", "[login]\nuser=kim\nayear=0\naban=0\nhakgi=1\n");
            Ui.Sql("jundam.mdb", "insert into jundam (jyear, jban, jsubj, hakgi1, hakgi2) values (5, 1, '과학', '1', '1'), (5, 2, '과학', '1', '1')");
            foreach (string sj in new[] { "sj1.mdb", "sj2.mdb" })
                Ui.Sql(sj, "select * into [5과_1] from 국 where 1 = 0", "select * into [5과_2] from 국 where 1 = 0", "create table [5과_1mm] (sno counter primary key, dan varchar(50))",
                    "create table [5과_1cc] (sno counter primary key, dan varchar(50))");
            Ui.Sql("sj1.mdb", "insert into [5과_1] (sno, sdan, ssub, sgno) values (1, '1. 물질', '물질 알기', '1')", "insert into [5과_2] (sno, sdan, ssub, sgno) values (1, '1. 물질', '옛 진도', '1')");
            edjindo f = open();
            Ui.Answering(DialogResult.Yes, () => Ui.Click(f, "button4_Click"));
            // Applying answers Yes and overwrites class 2's 옛 진도 with class 1's 물질 알기.
            Assert.Equal(new[] { "물질 알기/1" }, Ui.Rows("sj1.mdb", "select ssub, sno from [5과_2]"));
            f.Dispose();
        }

        [Fact]
        public void ASaveThatFailsPartwayKeepsTheStoredRows()
        {
            // The database refuses a topic longer than its field (255 characters, as Jet's text fields).
            Ui.Sql("sj1.mdb", "create trigger field_size before insert on 국 when length(new.ssub) > 255 begin select raise(abort, 'The field is too small to accept the amount of data you attempted to add.'); end");
            edjindo f = open();
            DataGridView grid = Ui.Field<DataGridView>(f, "dataGridView1");
            Assert.ThrowsAny<Exception>(() =>
            {
                // The 256-character topic goes to row 1, so the failure comes after row 0 has been
                // written.
                grid["Column2", 1].Value = new string('시', 256);
                Ui.Call(f, "do_save");
            });
            // Both original rows are still there, so a save that fails partway must not leave rows
            // deleted or half written.
            Assert.Equal("시 읽기/10 시 쓰기/12", lessons("sj1.mdb"));
            f.Dispose();
        }
    }
}
