/*
 * Checks the notice editor pop_alrimjang. The form opens with a class and its notice text and
 * hands the text back with Ee_changed set on save. The default button reloads the notice from
 * gaesung.mdb after a confirmation, and closing with changes asks first.
 */
using System.Collections.Generic;
using System.Data.OleDb;
using System.Windows.Forms;
using dravalio.schoolmaster.sm_main;
using dravalio.schoolmaster.sm_todaywork;
using Xunit;

namespace Tests
{
    public class Part015Tests : InScratch
    {
        private static pop_alrimjang open(string hwp)
        {
            pop_alrimjang f = new pop_alrimjang { Ee_jj = "1", Ee_hwp = hwp };
            f.Show();
            return f;
        }

        [Fact]
        public void SaveClosesAndHandsBackTheDocument()
        {
            pop_alrimjang f = open("1. 준비물: 색연필");
            Ui.Click(f, "button1_Click");
            // Saving hides the form, and the text it hands back is the text it opened with.
            Assert.False(f.Visible);
            Assert.True(f.Ee_changed);
            Assert.Equal("1. 준비물: 색연필", f.Ee_hwp);
        }

        [Fact]
        public void DefaultReloadsTheNoticeFromGaesungAfterYes()
        {
            Program.make_db();
            // ww is filled through Jet OLE DB; only the sno 2 text is expected back, so the other
            // row shows which one is read.
            OleDbConnection con = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=gaesung.mdb");
            con.Open();
            new OleDbCommand("insert into ww (sno, nn) values (1, '다른 것')", con).ExecuteNonQuery();
            new OleDbCommand("insert into ww (sno, nn) values (2, '기본 알림장')", con).ExecuteNonQuery();
            con.Close();

            pop_alrimjang f = open("지금 알림장");
            // Answering No leaves both the text and the flag as they were.
            Ui.Answering(DialogResult.No, () => Ui.Click(f, "button2_Click"));
            Assert.False(f.Ee_changed);
            Assert.Equal("지금 알림장", f.Ee_hwp);

            List<string> asked = Ui.Answering(DialogResult.Yes, () => Ui.Click(f, "button2_Click"));
            Assert.Equal(new[] { "알림장 원본을 기본값으로 되돌릴까요?" }, asked);
            Assert.True(f.Ee_changed);
            Assert.Equal("기본 알림장", f.Ee_hwp);
            f.Dispose();
        }

        [Fact]
        public void ClosingWithChangesAsksAndCancelKeepsTheFormOpen()
        {
            Program.make_db();
            pop_alrimjang f = open("지금 알림장");
            Ui.Close(f, DialogResult.Yes);
            Assert.False(f.Visible);

            f = open("지금 알림장");
            Ui.Answering(DialogResult.Yes, () => Ui.Click(f, "button2_Click"));
            // The flag is cleared by hand, yet the close question still comes; Cancel keeps the
            // form open and the flag unset.
            f.Ee_changed = false;
            Assert.Equal(new[] { " 변경된 내용을 저장하시겠습니까?  " }, Ui.Close(f, DialogResult.Cancel));
            Assert.True(f.Visible);
            Assert.False(f.Ee_changed);

            // Answering Yes asks once, hides the form and sets Ee_changed, while Ee_hwp still
            // holds the opening text.
            Assert.Single(Ui.Close(f, DialogResult.Yes));
            Assert.False(f.Visible);
            Assert.True(f.Ee_changed);
            Assert.Equal("지금 알림장", f.Ee_hwp);
        }
    }
}
