/*
 * Drives the progress-table editor form end to end. The test fills the form's input lists with
 * rows whose cells are joined by も and shows the form so its HWP control holds the table. It then
 * edits field cells and clicks save, and checks the rows handed back. An edited cell of a
 * first-list row comes back in place, and a newly filled second-list row comes back after the row
 * that was already there.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using AxHWPCONTROLLib;
using dravalio.schoolmaster.simple_hy;
using Xunit;

namespace Tests
{
    /// <summary>Part 013's HWP editor of the progress tables (Form_sj), opened as 003 and 006 open it.</summary>
    public class Part013EditTests : InScratch
    {
        [Fact]
        public void EditedTableComesBackAsTheCallersRows()
        {
            Form_sj f = new Form_sj
            {
                Ee_hakgi = "2",
                Ee_nae1 = new List<string> { "바も1. 학교もも1も3もももも공책もも", "즐も1. 학교も학교 노래も2も3もももももも독도교육" },
                Ee_nae2 = new List<string> { "슬も5. 가을も나뭇잎も1も2も10も11も잎も비고もも[2슬04-01]" },
                Ee_openfile = "통",
                Ee_jujae1 = new List<string> { "2" },
                Ee_jujae2 = new List<string>(),
            };
            f.Show();
            // Pending messages from Show are processed here so that the field reads below see the
            // loaded table.
            Application.DoEvents();
            AxHwpCtrl hwp = Ui.Field<AxHwpCtrl>(f, "axHwpCtrl1");
            Assert.Equal("1. 학교", hwp.GetFieldText("1_1_1"));
            Assert.Equal("성취기준", hwp.GetFieldText("1_0_10"));

            hwp.PutFieldText("1_1_2", "우리 학교");
            hwp.PutFieldText("2_2_0\u00022_2_1\u00022_2_2\u00022_2_3\u00022_2_4", "슬\u00025. 가을\u0002낙엽\u00022\u00022");
            Ui.Click(f, "button1_Click");

            Assert.Equal(DialogResult.OK, f.DialogResult);
            Assert.True(f.Ee_save);
            Assert.Equal(new[] { "바も1. 학교も우리 학교も1も3もももも공책もも", "즐も1. 학교も학교 노래も2も3もももももも독도교육" }, f.Ee_nae11);
            // Unfilled cells of the new row come back as empty cells between も separators.
            Assert.Equal(new[] { "슬も5. 가을も나뭇잎も1も2も10も11も잎も비고もも[2슬04-01]", "슬も5. 가을も낙엽も2も2もももももも" }, f.Ee_nae22);
            f.Dispose();
        }
    }
}
