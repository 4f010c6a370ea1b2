/*
 * Checks the plan documents Form1 builds from a code and a term: a theme plan, school
 * creative-activity hours and two assessment plans. Each test seeds scratch databases through
 * Ui.Sql. It then either shows the form and reads the HWP table back through the private print
 * helper, or calls do_print with a save file and reads its lines. The constructor's make_db call
 * and ini files give every test grade 3, class 2 and the subject lists the builders read.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using AxHWPCONTROLLib;
using dravalio.schoolmaster.sm_main;
using Xunit;

namespace Tests
{
    /// <summary>Part 013's theme, creative-activity and assessment-plan documents, built by do_print as the start runs them.</summary>
    public class Part013PlanTests : InScratch
    {
        public Part013PlanTests()
        {
            Program.make_db();
            File.WriteAllText("usd.ini", "[login]\nayear=3\naban=2\n");
            // The subj section holds short names and subjlong holds the long names printed in the
            // tables, matched by position.
            File.WriteAllText("orid.ini", "[subj]\n3=국,창\n[subjlong]\n3=국어,수학\n");
        }

        /// <summary>Shows the form as its callers do; Shown runs do_print. Returns the table's rows, cells joined with '/'.</summary>
        private static string[] print(string code, string hakgi, int cols)
        {
            // Pjj_arg_hakgi is set in the initializer, before Show, so the term is in place when
            // Shown runs do_print.
            dravalio.schoolmaster.simple_hy.Form1 f = new dravalio.schoolmaster.simple_hy.Form1(code, "3") { Pjj_arg_hakgi = hakgi };
            f.Show();
            Application.DoEvents();
            AxHwpCtrl hwp = Ui.Field<AxHwpCtrl>(f, "axHwpCtrl1");
            // Reads rows 0 to 4, joining fields 1_r up to (cols-1)_r with '/'. Rows whose cells
            // are all empty are dropped, and column 0 is never read, so with cols 7 each row holds
            // six cells.
            string[] rows = Enumerable.Range(0, 5).Select(r => string.Join("/", Enumerable.Range(1, cols - 1).Select(c => hwp.GetFieldText(c + "_" + r))))
                .Where(r => r.Trim('/') != "").ToArray();
            f.Dispose();
            return rows;
        }

        [Fact]
        public void ThemePlanKeepsTheTermsLessonsOfTheTheme()
        {
            // Because 'where 0' matches no rows, each term database gets an empty 국 table with 창's
            // columns.
            foreach (string h in new[] { "1", "2" }) Ui.Sql("sj" + h + ".mdb", "create table 국 as select * from 창 where 0");
            Ui.Sql("sj1.mdb", "insert into 국 (sno, sgs, sdan, ssub, sgno, sp_t) values (1, '듣기', '1. 우리 땅', '독도 이야기', '101', '독도교육, 생활안전')");
            Ui.Sql("sj2.mdb", "insert into 국 (sno, sgs, sdan, ssub, sgno, sp_t) values (1, '쓰기', '5. 독도', '편지 쓰기', '201', '독도교육')",
                "insert into 국 (sno, sgs, sdan, ssub, sgno, sp_t) values (2, '쓰기', '6. 마을', '마을 지도', '202', '환경·지속가능발전교육')");
            // The year_table rows give lesson 101 the date 3.4 and lesson 201 the date 9.1, and
            // time_table's st2 of 2 goes with u1 '2'.
            Ui.Sql("year_table.mdb", "insert into year_table (ano, adate, aday, achasi, anow) values (1, '3.4', '화', '0', '101')",
                "insert into year_table (ano, adate, aday, achasi, anow) values (2, '9.1', '월', '2', '201')",
                "insert into time_table (u1, st2) values ('2', 2)");

            // Only the term-2 lesson tagged 독도교육 is kept: the term-1 row and the 환경 row are not
            // printed. The date column shows 9.1(월) with period 3 for the row whose achasi is '2'.
            Assert.Equal(new[] { "독도교육\r\n(1)/국어/5. 독도/편지 쓰기/쓰기/9.1(월)-3교시" }, print("vjujdok", "2", 7));
        }

        [Fact]
        public void SchoolCreativeHoursFoldTheGradesOfAnActivity()
        {
            // Each changche_y table stands for one grade's hours, keyed by sno and activity.
            Ui.Sql("gsisup.mdb", "insert into changche_y1 (sno, dae_y1, dae_y2, y1) values (10, '자율활동', '적응활동', '8')",
                "insert into changche_y3 (sno, dae_y1, dae_y2, y3) values (10, '자율활동', '적응활동', '5')",
                "insert into changche_y3 (sno, dae_y1, dae_y2, y3) values (11, '동아리활동', '독서반', '12')");

            // 적응활동 has 8 in the first grade column and 5 in the third, and 독서반 has 12 in the
            // third. The total row therefore holds 8 and 5 + 12 = 17.
            Assert.Equal(new[] { "적응활동/8/0/5/0/0/0", "독서반/0/0/12/0/0/0", "/8/0/17/0/0/0" }, print("chang_hs", "1", 8));
        }

        [Fact]
        public void AssessmentPlanRunsInTheOrderOfItsWeeks()
        {
            // Both subject tables are empty copies of ex; only their term-1 rows should reach the
            // plan.
            Ui.Sql("suh_s.mdb", "create table 국어 as select * from ex where 0", "create table 수학 as select * from ex where 0",
                "insert into 국어 (sno, ahak, sdan, anae, ayung, asigim, asigiw, ayu, sungchi) values (1, '1', '1. 시', '낭송', '문학', '4', '2', '구술', '[4국05-01] 시를 낭송한다.')",
                "insert into 수학 (sno, ahak, sdan, anae, ayung, asigim, asigiw, ayu, sungchi) values (1, '1', '2. 곱셈', '곱셈 풀기', '수와 연산', '3', '3', '지필', '[4수01-03] 곱셈을 한다.')",
                "insert into 수학 (sno, ahak, sdan, anae, ayung, asigim, asigiw, ayu, sungchi) values (2, '2', '1. 분수', '분수', '수와 연산', '9', '2', '관찰', '')");

            // Rows run in month-and-week order, so 수학's 3월 3주 comes before 국어's 4월 2주. The
            // achievement code is cut down to its bracketed code without brackets or text, and the
            // term-2 수학 row is left out.
            Assert.Equal(new[] { "2. 곱셈/곱셈 풀기/수와 연산/3월 3주/지필/4수01-03", "1. 시/낭송/문학/4월 2주/구술/4국05-01" }, print("suhp3s", "1", 7));
        }

        [Fact]
        public void ShortAssessmentScheduleCountsEachSubjectUnderItsOwnColumn()
        {
            // This orid.ini has only a subjlong section, listing 창체 before 국어.
            File.WriteAllText("orid.ini", "[subjlong]\n3=창체,국어\n");
            // Tables A and B are created empty beside the two subjects.
            foreach (string t in new[] { "창체", "국어", "A", "B" }) Ui.Sql("suh_s.mdb", "create table " + t + " as select * from ex where 0");
            Ui.Sql("suh_s.mdb", "insert into 국어 (sno, ahak, sdan, anae, asigim, asigiw, aweekt) values (1, '1', '1. 시', '낭송', '3', '1', '1'), (2, '1', '2. 글', '쓰기', '3', '2', '2')",
                "insert into 창체 (sno, ahak, sdan, anae, asigim, asigiw, aweekt) values (1, '1', '자율', '토의', '3', '1', '1')");

            new dravalio.schoolmaster.simple_hy.Form1("suhplan", "3") { Pjj_arg_hakgi = "1", Edit_savefilename = "hwp/suhplan.hwp" }.do_print();
            // In the written file 국어 takes column 0 and 창체 column 1, although subjlong lists 창체
            // first. Each count field holds that subject's rows: 2 for 국어 and 1 for 창체.
            Assert.Superset(new HashSet<string> { "##2_0\t국어", "##2_1\t창체", "$$_0\t2", "$$_1\t1" }, new HashSet<string>(File.ReadAllLines("hwp/suhplan.hwp")));
        }
    }
}
