using System.Collections.Generic;
using System.Windows.Forms;
using dravalio.schoolmaster.gipillogin_jd;
using Xunit;

namespace Tests
{
    public class Part008Tests : InScratch
    {
        private static add_banp open_banp()
        {
            add_banp f = new add_banp { Preban = new List<string> { "1", "2", "3" } };
            f.Show();
            return f;
        }

        [Fact]
        public void AddBanpOkHandsBackDistinctRowsWithoutPunctuation()
        {
            add_banp f = open_banp();
            DataGridView grid = Ui.Field<DataGridView>(f, "dataGridView1");
            grid.Rows.Add("1", "3", "Kim", "남", "5", "2", "memo.");
            grid.Rows.Add("2", "-07", "Lee", "여", "12", "3", null);
            grid.Rows.Add("1", "3", "Kim", "남", "5", "2", "memo");

            List<string> popups = Ui.Answering(DialogResult.Yes, () => Ui.Click(f, "button1_Click"));

            Assert.Empty(popups);
            Assert.Equal(DialogResult.OK, f.DialogResult);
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
            Assert.True(grid[2, 0].Selected);
            Assert.Equal(DialogResult.None, f.DialogResult);
            Assert.Empty(f.Nae);
            f.Dispose();
        }
    }
}
