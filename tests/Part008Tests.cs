/*
 * Checks two list dialogs of the gipillogin_jd part. add_banp hands the entered rows back through
 * Nae, and add_notsamban_list stores groups of students that must not share a class in gipil.mdb.
 * Rows are typed straight into the dialogs' grids and the OK handler button1_Click is called. The
 * tests then check the pop-up messages, DialogResult and the returned or stored rows.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using dravalio.schoolmaster.sm_main;
using dravalio.schoolmaster.gipillogin_jd;
using Xunit;

namespace Tests
{
    public class Part008Tests : InScratch
    {
        private static add_banp open_banp()
        {
            // Preban is set before Show, so it is in place when the form loads.
            add_banp f = new add_banp { Preban = new List<string> { "1", "2", "3" } };
            f.Show();
            return f;
        }

        [Fact]
        public void AddBanpOkHandsBackDistinctRowsWithoutPunctuation()
        {
            add_banp f = open_banp();
            DataGridView grid = Ui.Field<DataGridView>(f, "dataGridView1");
            // The third row differs from the first only by the full stop in the memo. The second
            // row has a leading - and a null memo.
            grid.Rows.Add("1", "3", "Kim", "남", "5", "2", "memo.");
            grid.Rows.Add("2", "-07", "Lee", "여", "12", "3", null);
            grid.Rows.Add("1", "3", "Kim", "남", "5", "2", "memo");

            List<string> popups = Ui.Answering(DialogResult.Yes, () => Ui.Click(f, "button1_Click"));

            Assert.Empty(popups);
            Assert.Equal(DialogResult.OK, f.DialogResult);
            // Punctuation removal turns -07 into 07 and memo. into memo. That makes rows one and
            // three equal, so only one is kept, and the null memo becomes an empty last field.
            Assert.Equal(new[] { "1レ3レKimレ남レ5レ2レmemo", "2レ07レLeeレ여レ12レ3レ" }, f.Nae);
            f.Dispose();
        }

        [Fact]
        public void AddBanpRejectsARowWithoutANameAndSelectsTheCell()
        {
            add_banp f = open_banp();
            DataGridView grid = Ui.Field<DataGridView>(f, "dataGridView1");
            grid.Rows.Add("1", "3", null, "남", "5", "2", "");

            List<string> popups = Ui.Answering(DialogResult.Yes, () => Ui.Click(f, "button1_Click"));

            Assert.Equal(new[] { "이름을 입력하시기 바랍니다." }, popups);
            // The empty name cell is selected. The dialog stays open with no result and Nae empty.
            Assert.True(grid[2, 0].Selected);
            Assert.Equal(DialogResult.None, f.DialogResult);
            Assert.Empty(f.Nae);
            f.Dispose();
        }
    
        private static add_notsamban_list open_notsamban(string editnae, params string[] students)
        {
            // Editnae is set before Show. A non-empty group fills the grid; otherwise the students
            // passed in are split on - and typed into columns 0 to 2.
            add_notsamban_list f = new add_notsamban_list { Editnae = editnae };
            f.Show();
            DataGridView grid = Ui.Field<DataGridView>(f, "dataGridView2");
            for (int i = 0; i < students.Length; i++)
            {
                string[] s = students[i].Split('-');
                for (int k = 0; k < 3; k++) grid[k, i].Value = s[k];
            }
            return f;
        }

        [Fact]
        public void NotSameBanStoresTheGroupAndAnEditReplacesIt()
        {
            Program.make_db();
            add_notsamban_list f = open_notsamban("", "2-5-Lee", "1-3-Kim");
            Ui.Answering(DialogResult.Yes, () => Ui.Click(f, "button1_Click"));
            Assert.Equal(DialogResult.OK, f.DialogResult);
            // The group is stored as the rows joined by commas, in grid order, with jj 1.
            Assert.Equal(new[] { "2-5-Lee,1-3-Kim/1" }, Ui.Rows("gipil.mdb", "select nae, jj from nosameban"));
            f.Dispose();

            f = open_notsamban("2-5-Lee,1-3-Kim");
            DataGridView grid = Ui.Field<DataGridView>(f, "dataGridView2");
            grid[1, 0].Value = "6";
            Ui.Answering(DialogResult.Yes, () => Ui.Click(f, "button1_Click"));
            // Opening with Editnae and saving replaces the stored group in place, so there is
            // still one row.
            Assert.Equal(new[] { "2-6-Lee,1-3-Kim/1" }, Ui.Rows("gipil.mdb", "select nae, jj from nosameban"));
            f.Dispose();
        }

        [Fact]
        public void NotSameBanKeepsTheEditedGroupWhenTheEditIsRefusedAndCancelled()
        {
            Program.make_db();
            Ui.Sql("gipil.mdb", "insert into nosameban (nae, jj) values ('2-5-Lee,1-3-Kim', '1')");
            add_notsamban_list f = open_notsamban("2-5-Lee,1-3-Kim");
            Ui.Field<DataGridView>(f, "dataGridView2")[2, 1].Value = "";
            // A cleared name is refused with its line number. Cancelling afterwards leaves the
            // stored group as it was.
            Assert.Equal(new[] { "2번째 줄에 이름이 입력안되었습니다." }, Ui.Answering(DialogResult.Yes, () => Ui.Click(f, "button1_Click")));
            Ui.Click(f, "button2_Click");
            Assert.Equal(DialogResult.Cancel, f.DialogResult);
            Assert.Equal(new[] { "2-5-Lee,1-3-Kim/1" }, Ui.Rows("gipil.mdb", "select nae, jj from nosameban"));
            f.Dispose();
        }

        [Fact]
        public void NotSameBanNeedsTwoStudentsAndWholeRows()
        {
            Program.make_db();
            add_notsamban_list f = open_notsamban("", "1-3-Kim");
            // One student is refused outright.
            Assert.Equal(new[] { "같은반으로 편성을 막을 학생은 2명 이상이 입력되어야합니다." }, Ui.Answering(DialogResult.Yes, () => Ui.Click(f, "button1_Click")));

            Ui.Field<DataGridView>(f, "dataGridView2")[1, 1].Value = "4";
            // A second row with only its middle part filled is refused with its line number, and
            // nothing is stored.
            Assert.Equal(new[] { "2번째 줄에 반명이 입력안되었습니다." }, Ui.Answering(DialogResult.Yes, () => Ui.Click(f, "button1_Click")));
            Assert.Equal(DialogResult.None, f.DialogResult);
            Assert.Empty(Ui.Rows("gipil.mdb", "select nae, jj from nosameban"));
            f.Dispose();
        }
    }
}
