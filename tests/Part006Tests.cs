using System.IO;
using System.Windows.Forms;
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
            Ui.Sql("year_table.mdb", "insert into time_table (u1, st2) values ('2', 31)",
                "insert into year_table (ano, adate, aday, achasi, ailsu, asubj, aweekt, anow) values (1, '3.2', '월', '0', '1', '국', '1', '1'), " +
                "(3, '3.2', '월', '2', '1', '자', '1', '3'), (5, '3.9', '월', '1', '1', '동', '2', '5'), (31, '9.1', '화', '0', '1', '자', '25', '31')");
            Ui.Sql("sj1.mdb", "insert into 창 (sno, sgs, sdan, ssub, scs, sct, ayoung, sgno, aweekt) values (1, '자율활동', '입학', '학급 세우기', '1', '2', '자', '3', '1'), " +
                "(2, '동아리활동', '동아리', '부서 정하기', '2', '2', '동', '5', '2')");
            Ui.Sql("gsisup.mdb", "insert into gmemo values ('0', '0', 'plan'), ('1', '1', '')",
                "insert into changche_d3 values (1, '자율활동', 20, 17, 0, 0, 0, ''), (2, '동아리활동', 17, 17, 0, 0, 0, ''), (3, '봉사활동', 0, 0, 0, 0, 0, ''), " +
                "(4, '진로활동', 14, 14, 0, 0, 0, '')");
            Ui.Sql("changche.mdb", "insert into 자율활동 (sno, sgs, sdan, ssub, ayoung, y3, y_h, sun) values (1, '자율활동', '적응', '학급 규칙 정하기', '자', '1', '0', 1)",
                "insert into 동아리활동 (sno, sgs, sdan, ssub, ayoung, y3, y_h, sun) values (1, '동아리활동', '동아리', '동아리 소개', '동', '1', '0', 1)");
            Ui.Sql("changche_h.mdb", "insert into 진로활동 (sno, sgs, sdan, ssub, ayoung, y3, y_h, sun, sp1) values (1, '진로활동', '꿈', '나의 꿈 그리기', '진', '1', '0', 1, '1')");
        }

        /// <summary>Shows the editor as the start does (new edjindo()); Load and Shown run.</summary>
        public static edjindo open()
        {
            edjindo f = new edjindo();
            f.Show();
            Application.DoEvents();
            return f;
        }

        [Fact]
        public void OpenShowsTheLessonsByAreaAndTheExamples()
        {
            edjindo f = open();
            DataGridView grid = Ui.Field<DataGridView>(f, "dataGridView1");
            Assert.Equal(2, grid.Rows.Count);
            Assert.Equal(" 3.2(월)-3", grid.Rows[0].HeaderCell.Value);
            Assert.Equal("자율활동/학급 세우기", grid["Column9", 0].Value + "/" + grid["Column2", 0].Value);
            Assert.Equal("동아리활동/ 3.9(월)-2", grid["Column9", 1].Value + "/" + grid.Rows[1].HeaderCell.Value);
            DataGridView examples = Ui.Field<DataGridView>(f, "dataGridView2");
            Assert.Equal("학급 규칙 정하기", examples.Rows[0].Cells["Column11"].Value);
            f.Dispose();
        }
    }
}
