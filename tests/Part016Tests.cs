/*
 * Tests pop_edit_hwp, which edits a theme of linked lessons in an hwp template and saves it to a
 * database file. The constructor seeds year_table slots 120 (12.23 화) and 121 (12.24 수), which the
 * themes' dates resolve to. open sets the theme number, grade and semester, then shows the form;
 * tests then read and write its hwp fields by name.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using AxHWPCONTROLLib;
using dravalio.schoolmaster.sm_main;
using dravalio.schoolmaster.subj_tong;
using Xunit;

namespace Tests
{
    public class Part016Tests : InScratch
    {
        public Part016Tests()
        {
            Program.make_db();
            File.WriteAllText("orid.ini", "[subj]\n3=국,수,과,창\n");
            Ui.Sql("year_table.mdb", "insert into year_table (ano, adate, aday, achasi, anow) values (1, '12.23', '화', '0', '120')",
                "insert into year_table (ano, adate, aday, achasi, anow) values (2, '12.24', '수', '0', '121')");
        }

        /// <summary>Shows the editor as its caller does; Shown opens the template and fills a stored theme.</summary>
        private static pop_edit_hwp open(string ano, out AxHwpCtrl hwp)
        {
            // An empty Ee_ano opens a new theme, while "7" loads the rows stored under ano 7.
            pop_edit_hwp f = new pop_edit_hwp { Ee_ano = ano, Ee_ayear = "3", Ee_hakgi = "1" };
            f.Show();
            Application.DoEvents();
            hwp = Ui.Field<AxHwpCtrl>(f, "axHwpCtrl1");
            return f;
        }

        [Fact]
        public void StoredThemeFillsTheRows()
        {
            Ui.Sql("sj1.mdb", "insert into tong (ano, big_title, bigo, hakgi) values (7, '겨울', '', '1학기')",
                "insert into tongnae (ano, sgno, mmdd, gyosi, subj, so_title, sdan) values (7, '121', '12.24', '0', '과', '눈 결정', '2. 물')",
                "insert into tong_h (ano, sgno, mmdd, gyosi, subj, so_title, sdan) values (7, '120', '12.23', '0', '국', '눈 이야기', '1. 겨울')");
            AxHwpCtrl hwp;
            pop_edit_hwp f = open("7", out hwp);

            // Row r is fields 1_r_0 to 1_r_5: sgno, date, period, subject, topic and unit.
            Func<int, string> row = r => string.Join("/", Enumerable.Range(0, 6).Select(c => hwp.GetFieldText("1_" + r + "_" + c)));
            // The tong_h row and the tongnae row both fill the table, ordered by slot.
            Assert.Equal("120/12.23/0/국/눈 이야기/1. 겨울", row(0));
            Assert.Equal("121/12.24/0/과/눈 결정/2. 물", row(1));
            Assert.Equal("2", hwp.GetFieldText("1_1_s"));
            f.Dispose();
        }

        [Fact]
        public void ApplyRefusesABadSubjectThenWritesTheTheme()
        {
            Ui.Sql("sj1.mdb", "insert into tong (ano, big_title, bigo, hakgi) values (7, '겨울', '', '1학기')");
            AxHwpCtrl hwp;
            pop_edit_hwp f = open("", out hwp);
            hwp.PutFieldText("$##0\u0002$##1\u0002$##2", "1학기\u0002겨울\u0002방학 전");
            // Two different date spellings, 12-23-1 and 12.24.1, are both accepted and saved as
            // 12.23 and 12.24 in slots 120 and 121.
            hwp.PutFieldText("1_1_0\u00021_1_1\u00021_1_2\u00021_1_3\u00021_1_4", "12-23-1\u0002눈사람\u0002국어\u00021. 겨울\u0002시 읽기");
            hwp.PutFieldText("1_2_0\u00021_2_1\u00021_2_2", "12.24.1\u0002겨울 놀이\u0002영");

            Assert.Contains("2번째 줄에 과목명 입력이 잘못되었습니다.", Ui.Answering(DialogResult.OK, () => Ui.Click(f, "button1_Click")).Single());
            // On refusal nothing is saved and the form stays open.
            Assert.Equal("", f.Ee_nn);
            Assert.Equal(DialogResult.None, f.DialogResult);

            hwp.PutFieldText("1_2_2", "자");
            Ui.Click(f, "button1_Click");
            Assert.Equal(DialogResult.OK, f.DialogResult);
            Assert.StartsWith("bin2/", f.Ee_nn);
            Assert.Equal("01학기レ겨울レレ방학 전", f.Ee_info);
            Assert.Equal(new[] { "1/겨울" }, Ui.Rows(f.Ee_nn, "select ano, big_title from tong"));
            Assert.Equal(new[] { "120/12.23", "121/12.24" }, Ui.Rows(f.Ee_nn, "select sgno, mmdd from tongnae where ano = 1 order by sgno"));
            // The weekday comes from the year_table day of each date.
            Assert.Equal(new[] { "화/국", "수/자" }, Ui.Rows(f.Ee_nn, "select yuil, subj from tongnae order by sgno"));
            f.Dispose();
        }

        [Fact]
        public void ClosingWithEditsAndACancelledHwpSaveKeepsTheEditorOpen()
        {
            AxHwpCtrl hwp;
            pop_edit_hwp f = open("", out hwp);
            hwp.PutFieldText("$##1", "겨울");
            // Closing with edits raises exactly one prompt, and answering No leaves the form open
            // with the edit kept.
            Assert.Single(Part002Tests.Dialogs(() => f.Close(), null, DialogResult.No));
            Assert.False(f.IsDisposed);
            Assert.Equal("겨울", hwp.GetFieldText("$##1"));
            f.Dispose();
        }
    }
}
