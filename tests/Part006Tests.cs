/*
 * Exercises the creative-activities progress-table editor (edjindo) for user kim, grade 3,
 * semester 1, on lessons, slots, hours and examples inserted by the constructor. Each test opens
 * the editor as the start does, selects cells and calls the form's handlers by name through the Ui
 * helpers. It then checks the grid and the 창 table in sj1.mdb or sj2.mdb, the slots in
 * year_table.mdb, the user copy under kim, the excel output or the print form. A lesson's sgno
 * names the year_table slot with the same ano, which gives the grid its row headers and carries
 * area changes back to year_table.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using AxHWPCONTROLLib;
using dravalio.schoolmaster.edjindo2_form2;
using dravalio.schoolmaster.sm_main;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Part 006: the creative-activities progress-table editor on rows put in by hand: user kim of grade 3, semester 1; two 창 lessons
    /// in sj1.mdb on their slots in year_table.mdb, the areas' hours in gsisup.mdb, examples in changche.mdb and changche_h.mdb, the
    /// example pane shown (smm.ini [setm] chang_ex).
    /// </summary>
    public class Part006Tests : InScratch
    {
        public Part006Tests()
        {
            Program.make_db();
            Directory.CreateDirectory("kim");
            File.WriteAllText("usd.ini", "[login]\nuser=kim\nayear=3\naban=2\nhakgi=1\n");
            File.WriteAllText("orid.ini", "[subj]\n3=국,수,창\n[subjlong]\n3=국어,수학,창체\n");
            File.WriteAllText("smm.ini", "[setm]\nchang_ex=1\n");
            // Slots 3 and 5 carry the areas 자 and 동, and the two 창 lessons point at them through
            // sgno. Slot 31 is a 9.1 slot that the second-semester view shows.
            Ui.Sql("year_table.mdb", "insert into time_table (u1, st2) values ('2', 31)",
                "insert into year_table (ano, adate, aday, achasi, ailsu, asubj, aweekt, anow) values (1, '3.2', '월', '0', '1', '국', '1', '1'), " +
                "(3, '3.2', '월', '2', '1', '자', '1', '3'), (5, '3.9', '월', '1', '1', '동', '2', '5'), (31, '9.1', '화', '0', '1', '자', '25', '31')");
            // Two semester-1 lessons: sno 1 for 자율활동 on slot 3 in week 1, and sno 2 for 동아리활동 on
            // slot 5 in week 2.
            Ui.Sql("sj1.mdb", "insert into 창 (sno, sgs, sdan, ssub, scs, sct, ayoung, sgno, aweekt) values (1, '자율활동', '입학', '학급 세우기', '1', '2', '자', '3', '1'), " +
                "(2, '동아리활동', '동아리', '부서 정하기', '2', '2', '동', '5', '2')");
            // changche_y3 holds the planned yearly hours per area, 10 for 자 and 17 for 동, which
            // the hours panel compares with the lesson counts.
            Ui.Sql("gsisup.mdb", "insert into gmemo values ('0', '0', 'plan'), ('1', '1', '')", "insert into changche_y3 (sno, sno2, dae_y1, dae_y2, y3) values (1, 1, '자율활동', '자', '10'), (2, 1, '동아리활동', '동', '17')",
                "insert into changche_d3 values (1, '자율활동', 20, 17, 0, 0, 0, ''), (2, '동아리활동', 17, 17, 0, 0, 0, ''), (3, '봉사활동', 0, 0, 0, 0, 0, ''), " +
                "(4, '진로활동', 14, 14, 0, 0, 0, '')");
            // Example rows per area. With chang_ex set, the example grid opens on 학급 규칙 정하기, the
            // first 자율활동 example.
            Ui.Sql("changche.mdb", "insert into 자율활동 (sno, sgs, sdan, ssub, ayoung, y3, y_h, sun) values (1, '자율활동', '적응', '학급 규칙 정하기', '자', '1', '0', 1), " +
                "(2, '자율활동', '적응', 'UCC 만들기', '자', '1', '0', 2)",
                "insert into 동아리활동 (sno, sgs, sdan, ssub, ayoung, y3, y_h, sun) values (1, '동아리활동', '동아리', '동아리 소개', '동', '1', '0', 1)");
            Ui.Sql("changche_h.mdb", "insert into 진로활동 (sno, sgs, sdan, ssub, ayoung, y3, y_h, sun, sp1) values (1, '진로활동', '꿈', '나의 꿈 그리기', '진', '1', '0', 1, '1')");
        }

        /// <summary>Shows the editor as the start does (new edjindo()); Load and Shown run.</summary>
        public static edjindo open()
        {
            edjindo f = new edjindo();
            f.Show();
            // DoEvents lets Load and Shown finish, so the grids are filled before a test reads
            // them.
            Application.DoEvents();
            return f;
        }

        [Fact]
        public void OpenShowsTheLessonsByAreaAndTheExamples()
        {
            edjindo f = open();
            DataGridView grid = Ui.Field<DataGridView>(f, "dataGridView1");
            Assert.Equal(2, grid.Rows.Count);
            // The header is adate(aday) followed by achasi plus one. Slot 3 has achasi 2, giving
            // -3, and slot 5 with achasi 1 gives -2.
            Assert.Equal(" 3.2(월)-3", grid.Rows[0].HeaderCell.Value);
            Assert.Equal("자율활동/학급 세우기", grid["Column9", 0].Value + "/" + grid["Column2", 0].Value);
            Assert.Equal("동아리활동/ 3.9(월)-2", grid["Column9", 1].Value + "/" + grid.Rows[1].HeaderCell.Value);
            DataGridView examples = Ui.Field<DataGridView>(f, "dataGridView2");
            Assert.Equal("학급 규칙 정하기", examples.Rows[0].Cells["Column11"].Value);
            f.Dispose();
        }

        private static DataGridView grid(edjindo f)
        {
            return Ui.Field<DataGridView>(f, "dataGridView1");
        }

        /// <summary>The rows of 창 in a semester's database as "sno/ssub", in order.</summary>
        private static List<string> lessons(string db)
        {
            return Ui.Rows(db, "select sno, ssub from 창 order by sno");
        }

        /// <summary>Selects the cells (column, row) as a click does; the mouse-up sets the row range and the menu states.</summary>
        private static void select(edjindo f, string column, params int[] rows)
        {
            DataGridView g = grid(f);
            g.CurrentCell = g[column, rows[0]];
            foreach (int r in rows) g[column, r].Selected = true;
            // Right button, as when the context menu is opened over the selection.
            Ui.Call(f, "dataGridView1_MouseUp", g, new MouseEventArgs(MouseButtons.Right, 1, 0, 0, 0));
        }

        /// <summary>Chooses a menu item of the table (its handler) over the lessons of the rows.</summary>
        private static void menu(edjindo f, string handler, params int[] rows)
        {
            select(f, "Column2", rows);
            Ui.Click(f, handler);
        }

        [Fact]
        public void SemesterAndAreaChoicesFilterTheTable()
        {
            edjindo f = open();
            // Index 2 leaves only the 동아리활동 lesson. Index 0 shows all areas again before the
            // semester switch.
            Ui.Field<ComboBox>(f, "comboBox2").SelectedIndex = 2;
            Assert.Equal("부서 정하기", grid(f)["Column2", 0].Value);
            Assert.Equal(1, grid(f).Rows.Count);
            Ui.Field<ComboBox>(f, "comboBox2").SelectedIndex = 0;
            // In semester 2 the table shows the 9.1 slot (achasi 0, so -1) and none of semester
            // 1's lessons.
            Ui.Field<RadioButton>(f, "radioButton_hak2").Checked = true;
            Assert.Equal(" 9.1(화)-1", grid(f).Rows[0].HeaderCell.Value);
            Assert.DoesNotContain(grid(f).Rows.Cast<DataGridViewRow>(), r => r.Cells["Column2"].Value + "" == "학급 세우기");
            f.Dispose();
        }

        [Fact]
        public void AnExampleGoesIntoTheChosenRowAndTheSearchFindsOne()
        {
            edjindo f = open();
            select(f, "Column2", 0);
            DataGridView examples = Ui.Field<DataGridView>(f, "dataGridView2");
            examples.Rows[0].Selected = true;
            // Double-clicking an example copies its ssub into the selected lesson and writes
            // sj1.mdb at once, without a separate save.
            Ui.Call(f, "dataGridView2_CellDoubleClick", examples, new DataGridViewCellEventArgs(3, 0));
            Assert.Equal("학급 규칙 정하기", grid(f)["Column2", 0].Value);
            Assert.Equal("1/학급 규칙 정하기", lessons("sj1.mdb")[0]);

            // The search replaces the example list with the matching examples, leaving one.
            Ui.Field<TextBox>(f, "textBox_search").Text = "UCC";
            Ui.Click(f, "button_search_Click");
            Assert.Equal(new[] { "UCC 만들기" }, examples.Rows.Cast<DataGridViewRow>().Select(r => r.Cells["Column11"].Value + ""));
            f.Dispose();
        }

        [Fact]
        public void RowChangesAndEditsAreSavedAndKeptOnReopening()
        {
            edjindo f = open();
            // Inserting above row 0 shifts the existing lessons down and renumbers sno from 1,
            // leaving sno 1 blank.
            menu(f, "선택된셀위에행추가ToolStripMenuItem_Click", 0);
            Assert.Equal(new[] { "1/", "2/학급 세우기", "3/부서 정하기" }, lessons("sj1.mdb"));
            // Deleting that blank row renumbers the rest back to 1 and 2.
            menu(f, "button_dell_Click", 0);
            Assert.Equal(new[] { "1/학급 세우기", "2/부서 정하기" }, lessons("sj1.mdb"));
            // button3 moves the selected lesson below the next one. sj1.mdb is read only after the
            // button's mouse-leave has run.
            menu(f, "button3_Click", 0);
            Ui.Call(Ui.Field<Button>(f, "button3"), "OnMouseLeave", System.EventArgs.Empty);
            Assert.Equal(new[] { "1/부서 정하기", "2/학급 세우기" }, lessons("sj1.mdb"));
            grid(f)["Column3", 0].Value = "운동장";
            // The save writes to the copy under the user folder kim, where the stjun column holds
            // the Column3 text.
            Ui.Call(f, "button_save_MouseUp", null, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
            Assert.Equal(new[] { "부서 정하기/운동장", "학급 세우기/" }, Ui.Rows("kim/sj1.mdb", "select ssub, stjun from 창 order by sno"));
            f.Dispose();

            // A freshly opened editor shows the reordered lessons with the saved Column3 text.
            f = open();
            Assert.Equal("부서 정하기/운동장", grid(f)["Column2", 0].Value + "/" + grid(f)["Column3", 0].Value);
            f.Dispose();
        }

        [Fact]
        public void PasteDelAndUndoRedoWorkOnTheTable()
        {
            edjindo f = open();
            // Copy row 0, then paste over row 1, so both lessons read 학급 세우기 in sj1.mdb.
            menu(f, "복사하기ToolStripMenuItem_Click", 0);
            menu(f, "붙여넣기ToolStripMenuItem_Click", 1);
            Assert.Equal(new[] { "1/학급 세우기", "2/학급 세우기" }, lessons("sj1.mdb"));

            // Ctrl+Z brings back row 1's earlier ssub in the grid, and Ctrl+Y puts the pasted one
            // back.
            Ui.Call(f, "dataGridView1_KeyDown", grid(f), new KeyEventArgs(Keys.Control | Keys.Z));
            Assert.Equal("부서 정하기", grid(f)["Column2", 1].Value);
            Ui.Call(f, "dataGridView1_KeyDown", grid(f), new KeyEventArgs(Keys.Control | Keys.Y));
            Assert.Equal("학급 세우기", grid(f)["Column2", 1].Value);

            // Adds a blank lesson below row 0, making three. Delete on that new row removes it, so
            // two stay stored.
            menu(f, "선택된셀아래에행추가ToolStripMenuItem_Click", 0);
            grid(f).CurrentCell = grid(f)["Column2", 1];
            grid(f).Rows[1].Selected = true;
            Ui.Call(f, "dataGridView1_KeyDown", grid(f), new KeyEventArgs(Keys.Delete));
            Assert.Equal(2, lessons("sj1.mdb").Count);
            f.Dispose();
        }

        [Fact]
        public void ChangingARowsAreaWritesItsSlotBackToYearTable()
        {
            edjindo f = open();
            select(f, "Column9", 0);
            // Row 0's lesson points at slot 3, so setting its area changes that slot's asubj from
            // 자 to 진, the short form year_table uses.
            grid(f)["Column9", 0].Value = "진로활동";
            Assert.Equal("진", Ui.Rows("year_table.mdb", "select asubj, anow from year_table where anow = '3'")[0].Split('/')[0]);
            f.Dispose();
        }

        [Fact]
        public void RowsGoToTheOtherSemesterAndLessonsSplitAndMerge()
        {
            edjindo f = open();
            select(f, "Column2", 1);
            // The lesson moves to sj2.mdb as sno 1 and is removed from sj1.mdb, leaving one lesson
            // there.
            Ui.Call(f, "다른학기로보내기ToolStripMenuItem_Click", Ui.Field<ToolStripMenuItem>(f, "다른학기로보내기ToolStripMenuItem"), System.EventArgs.Empty);
            Assert.Equal(new[] { "1/부서 정하기" }, lessons("sj2.mdb"));
            Assert.Equal(new[] { "1/학급 세우기" }, lessons("sj1.mdb"));

            // Splitting a lesson into two periods suffixes the names with -1- and -2-. Merging the
            // two selected rows gives back one lesson with the plain name.
            menu(f, "차시늘리기ToolStripMenuItem_Click", 0);
            Assert.Equal(new[] { "1/학급 세우기 -1-", "2/학급 세우기 -2-" }, lessons("sj1.mdb"));
            menu(f, "선택한차시합치기감축ToolStripMenuItem_Click", 0, 1);
            Assert.Equal(new[] { "1/학급 세우기" }, lessons("sj1.mdb"));
            f.Dispose();
        }

        [Fact]
        public void ALessonIsPinnedToItsDateAndUnpinned()
        {
            edjindo f = open();
            // Pinning marks sp1 of the stored lesson with g, and unpinning clears it to an empty
            // string.
            menu(f, "날짜진도고정시키기ToolStripMenuItem_Click", 1);
            Assert.Equal("g", Ui.Rows("sj1.mdb", "select sp1, sno from 창 where sno = 2")[0].Split('/')[0]);
            menu(f, "날짜진도고정해제ToolStripMenuItem_Click", 1);
            Assert.Equal("", Ui.Rows("sj1.mdb", "select sp1, sno from 창 where sno = 2")[0].Split('/')[0]);
            f.Dispose();
        }

        [Fact]
        public void ActivityHoursPanelCountsTheLessonsOfEachActivity()
        {
            edjindo f = open();
            Ui.Click(f, "button_haldongsisu_Click");
            DataGridView hours = Ui.Field<DataGridView>(Application.OpenForms.OfType<pop_haldong_sisuform>().Single(), "dataGridView1");
            // Columns 1, 2, 3 and 6 read area, planned hours from changche_y3, lesson count and
            // hours still left: 10 - 1 = 9 and 17 - 1 = 16.
            Assert.Equal(new[] { "자/10/1/9", "동/17/1/16" }, hours.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[1].Value + "/" + r.Cells[2].Value + "/" + r.Cells[3].Value + "/" + r.Cells[6].Value));
            Ui.Field<CheckBox>(f, "checkBox_oneline").Checked = true;
            // Checked is set first, then the click handler runs, which stores oneline=1 in
            // smm.ini.
            Ui.Click(f, "checkBox_oneline_Click");
            Assert.Contains("oneline=1", File.ReadAllText("smm.ini"));
            f.Dispose();
        }

        [Fact]
        public void EntryActivitiesAndLastYearsTableReplaceTheRows()
        {
            // Grade 1 with region 서울, matching the name of the table created in sjall1.mdb below.
            File.WriteAllText("usd.ini", "[login]\nuser=kim\nayear=1\naban=2\nhakgi=1\njiyuk=서울\n");
            Ui.Sql("sjall1.mdb", "create table 서울 (sno number, sdan text, ssub text, scs text, sct text, sgs text, sgt text, sjun text, stjun text, ayoung text, sp_t text, sp3 text)",
                "insert into 서울 values (1, '입학', '학교 둘러보기', '1', '1', '자율⋅자치활동', '', '', '입학 초기 적응활동', '적응', '', ''), (2, '기타', '다른 것', '1', '1', '', '', '', '', '', '', '')");
            edjindo f = open();
            Ui.Answering(DialogResult.Yes, () => Ui.Click(f, "button_iphak_Click"));
            Assert.Equal(new[] { "1/학교 둘러보기", "2/학급 세우기", "3/부서 정하기" }, lessons("sj1.mdb"));

            Directory.CreateDirectory("lastyear");
            File.Copy("sj1.mdb", "lastyear/sj1.mdb");
            // Last year's table holds one pinned 봉사활동 lesson.
            Ui.Sql("lastyear/sj1.mdb", "delete from 창", "insert into 창 (sno, sgs, ssub, sp1) values (1, '봉사활동', '작년 봉사', 'g')");
            // apply_downdb replaces this year's 창 rows with last year's.
            Ui.Call(f, "apply_downdb", "창", "lastyear/sj1.mdb");
            Ui.Sql("sj1.mdb", "insert into 창 (sno, ssub) values (2, '더하기')");
            // The area name comes back as 자율⋅자치활동 rather than 봉사활동, and the row added by hand
            // afterwards has no area.
            Assert.Equal(new[] { "자율⋅자치활동/작년 봉사", "/더하기" }, Ui.Rows("sj1.mdb", "select sgs, ssub from 창 order by sno"));
            // Two distinct sno2 values and an empty largest sp1 show that last year's pin g is not
            // carried over.
            Assert.Equal("2/", Ui.Rows("sj1.mdb", "select count(distinct sno2), max(sp1) from 창")[0]);
            f.Dispose();
        }

        [Fact]
        public void TheTableIsSavedAsExcelAndPrintedInForm2()
        {
            edjindo f = open();
            f.save_excel_popup(false);
            List<string> rows = new List<string>();
            // The workbook is named after grade and semester and read back through the ACE OLE DB
            // provider with the first row as headers. Columns 4 and 5 are sdan and ssub.
            System.Data.OleDb.OleDbConnection con = new System.Data.OleDb.OleDbConnection("Provider=Microsoft.ACE.OLEDB.12.0;Data Source=excel/3학년_1학기_창체진도표.xlsx;Extended Properties=\"Excel 12.0 Xml;HDR=yes\"");
            con.Open();
            System.Data.OleDb.OleDbDataReader r = new System.Data.OleDb.OleDbCommand("select * from [empty0$]", con).ExecuteReader();
            while (r.Read()) rows.Add(r[4] + "/" + r[5]);
            con.Close();
            Assert.Equal(new[] { "입학/학급 세우기", "동아리/부서 정하기" }, rows);

            // Form 2 by date opens the print form, whose hwp field 3_1 gets the second lesson's
            // ssub.
            Ui.Click(f, "양식2날짜별ToolStripMenuItem_Click");
            Form print = Application.OpenForms.OfType<dravalio.schoolmaster.simple_hy.Form1>().Single();
            Assert.Equal("부서 정하기", Ui.Field<AxHwpCtrl>(print, "axHwpCtrl1").GetFieldText("3_1"));
            print.Dispose();
            f.Dispose();
        }

        [Fact]
        public void WithDatesFixedARowWithoutAreaDoesNotShiftTheLaterAreasInYearTable()
        {
            // Lesson 2 now has no area and points at a new 창 slot 4, while 부서 정하기 becomes sno 3 on
            // slot 5.
            Ui.Sql("sj1.mdb", "update 창 set sno = 3, sgno = '5' where sno = 2", "insert into 창 (sno, sgs, sdan, ssub, scs, sct, sgno, aweekt) values (2, '', '입학', '빈 영역', '1', '1', '4', '1')");
            Ui.Sql("year_table.mdb", "insert into year_table (ano, adate, aday, achasi, ailsu, asubj, aweekt, anow) values (4, '3.2', '월', '3', '1', '창', '1', '4')");
            edjindo f = open();
            Ui.Field<CheckBox>(f, "checkBox_fixx").Checked = true;
            select(f, "Column9", 2);
            grid(f)["Column9", 2].Value = "진로활동";
            // With dates fixed, changing the third row's area makes slot 5 진, slot 3 keeps 자, and
            // slot 4 reads 자.
            Assert.Equal(new[] { "자/3", "자/4", "진/5" }, Ui.Rows("year_table.mdb", "select asubj, ano from year_table where ano in (3, 4, 5) order by ano"));
            f.Dispose();
        }

        [Fact]
        public void ASaveThatFailsPartwayKeepsTheStoredRows()
        {
            edjindo f = open();
            // An x in Column17 of row 1 makes save_db throw part way. The stored lessons must
            // still read as before the save.
            grid(f)["Column17", 1].Value = "x";
            Assert.ThrowsAny<System.Exception>(() => Ui.Call(f, "save_db"));
            Assert.Equal(new[] { "1/학급 세우기", "2/부서 정하기" }, lessons("sj1.mdb"));
            f.Dispose();
        }
    }
}
