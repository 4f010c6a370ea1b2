/*
 * Seeds one specialist-taught class (grade 3, class 2, English) with a timetable, a unit table for
 * each semester and one class-specific event. The tests then drive the jundam form's day plan,
 * week plan and Excel exports, and check what they write. The hwp outputs are searched as text for
 * row order and totals. The workbooks are read back through OLE DB by sheet, which compares
 * unit/content pairs row by row. Some tests add rows first, to probe a unit with no lesson left
 * for it or an event after the last unit.
 */
using System.Collections.Generic;
using System.Data.OleDb;
using System.IO;
using System.Windows.Forms;
using dravalio.schoolmaster.sm_main;
using Xunit;
using jundam = dravalio.schoolmaster.hf_save_jundam.Form1;

namespace Tests
{
    /// <summary>The specialist teacher's plans (part 010) on one class laid out as apply_alldata keeps it.</summary>
    public class Part010Tests : InScratch
    {
        /// <summary>
        /// The class list handed to every export, in grade-class-subject form; only this class is
        /// seeded, so output for any other class (such as 3학년 1반) is expected to be absent.
        /// </summary>
        private static readonly List<string> class32 = new List<string> { "3-2-영어" };

        public Part010Tests()
        {
            // Builds fresh databases in the scratch folder; every insert below depends on their
            // tables existing.
            Program.make_db();
            Ui.Sql("jundam.mdb", "insert into jundam (jyear, jban, jsubj) values (3, 2, '영어')");
            // Semester 1 gets two English lessons for class 3-2, on 3.2 (week 1) and 3.9 (week 2);
            // semester 2 gets one, on 9.1 (week 21). The 수-32 lesson on 3.9 belongs to another
            // subject, so the expected semester-1 total of 3 leaves it out.
            Ui.Sql("year_table.mdb", "insert into time_table (u1, st2, stw) values ('1', 100, 0)", "insert into time_table (u1, st2, stw) values ('2', 50, 20)",
                "insert into year_table (ano, adate, aday, achasi, ailsu, asubj, aweekt) values (1, '3.2', '월', '1', '1', '영-32', '1')",
                "insert into year_table (ano, adate, aday, achasi, ailsu, asubj, aweekt) values (2, '3.9', '월', '1', '1', '영-32', '2')",
                "insert into year_table (ano, adate, aday, achasi, ailsu, asubj, aweekt) values (3, '3.9', '월', '2', '1', '수-32', '2')",
                "insert into year_table (ano, adate, aday, achasi, ailsu, asubj, aweekt) values (60, '9.1', '화', '3', '1', '영-32', '21')");
            // "select * into ... where 1 = 0" copies the 창 table's columns into an empty [3영_2]
            // table in each unit database; sj1 feeds semester 1 and sj2 semester 2, as the
            // week-plan test shows.
            foreach (string sj in new[] { "sj1.mdb", "sj2.mdb" }) Ui.Sql(sj, "select * into [3영_2] from 창 where 1 = 0");
            Ui.Sql("sj1.mdb", "insert into [3영_2] (sno, sdan, ssub, scs, sct, sgs) values (1, 'Hello', '인사 나누기', '1', '2', '6')",
                "insert into [3영_2] (sno, sdan, ssub, scs, sct, sgs) values (2, 'Hello', '이름 말하기', '2', '2', '8')");
            Ui.Sql("sj2.mdb", "insert into [3영_2] (sno, sdan, ssub, scs, sct, sgs) values (1, 'Colors', '색 말하기', '1', '1', '60')");
            // The 3.5 event falls between the 3.2 and 3.9 lessons, which is why the plans expect
            // it between 인사 나누기 and 이름 말하기; hangsasubj_j ties it to class 3-2 through sp1. The
            // yptwo row gives week 21 the period text that the week plan prints.
            Ui.Sql("sm_md.mdb", "insert into sm_md (mdno, amd, atweek, ay) values (4, '3.5', '1', '목')",
                "insert into hangsasubj (ano, mdno, ahname, ahsubjcon, ahmd, ahsubj, huyear) values (3051, 4, '현장체험학습', '견학', '3.5', '영어', '3')",
                "insert into hangsasubj_j (ano, mdno, ahname, ahsubjcon, ahmd, ahsubj, sp1) values (3051, 4, '현장체험학습', '견학', '3.5', '영어', '3-2')",
                "insert into yptwo (pm, pw, pd) values ('9', 21, '9.1~9.4')");
        }

        /// <summary>Columns 단원 and 학습내용 of a sheet, read as the program reads a workbook.</summary>
        private static List<string> sheet(string book, string table)
        {
            List<string> rows = new List<string>();
            // HDR=yes makes the first sheet row the header, so r[4] and r[5] below are the fifth
            // and sixth columns of each data row.
            OleDbConnection con = new OleDbConnection("Provider=Microsoft.ACE.OLEDB.12.0;Data Source=" + book + @";Extended Properties=""Excel 12.0 Xml;HDR=yes""");
            con.Open();
            // Excel sheets are addressed by their name with "$" appended.
            OleDbDataReader r = new OleDbCommand("select * from [" + table + "$]", con).ExecuteReader();
            while (r.Read()) rows.Add(r[4] + "/" + r[5]);
            con.Close();
            return rows;
        }

        [Fact]
        public void DatePlanAndExcelExportReadTheSameClassRows()
        {
            jundam f = new jundam();
            // textBox2 set to "1" makes button1_Click write the first-semester file named on the
            // next line.
            Ui.Field<TextBox>(f, "textBox2").Text = "1";
            string hwp = CalendarTests.write(() => Ui.Click(f, "button1_Click"), "hwp/전담교과지도계획_1학기.hwp");
            Assert.Contains("3학년 2반", hwp);
            // Checks the order by position: the event must come after the first lesson's content
            // and before the second lesson's.
            Assert.True(hwp.IndexOf("인사 나누기") < hwp.IndexOf("◈현장체험학습") && hwp.IndexOf("◈현장체험학습") < hwp.IndexOf("이름 말하기"));
            // 3 hours = the two English lessons plus the 3.5 event, matching the three rows the
            // Excel export lists.
            Assert.Contains("▶ 1학기 총 시수: 3시간", hwp);
            Assert.DoesNotContain("3학년 1반", hwp);

            new jundam(1).save_jindo_excel_jundam(class32, 1);
            // In this export an event row shows ◈ and the event name in place of the unit name.
            Assert.Equal(new[] { "Hello/인사 나누기", "◈현장체험학습/견학", "Hello/이름 말하기" }, sheet("excel/sampexl.xlsx", "empty0"));

            // ace12ok is expected to flip from true to false once hdb22/excel.xlsx is deleted, so
            // the check depends on that file.
            Assert.True(new jundam(1).ace12ok());
            File.Delete("hdb22/excel.xlsx");
            Assert.False(new jundam(1).ace12ok());
        }

        [Fact]
        public void WeekPlanShowsTheWeeksPeriodAndTheYearTotal()
        {
            string hwp = CalendarTests.write(() => new jundam(1).save_jindo_week_hml_jundam(class32, 2), "hwp/전담교과지도계획_2학기.hwp");
            Assert.Contains("<CHAR>9.1~9.4</CHAR>", hwp);
            Assert.Contains("색 말하기", hwp);
            // The year total of 4 = semester 1's 3 hours + semester 2's 1 lesson on 9.1.
            Assert.Contains("▶ 2학기 총 시수: 1시간    ▶ 연간 총 시수: 4시간", hwp);
        }

        [Fact]
        public void OlderExportFillsTheXlsSheetByColumnName()
        {
            new jundam(1).save_jindo_excel_jundam_old(class32, 2);
            // The older export writes the .xls sheet 학습내용자료; for semester 2 only sj2's single unit
            // appears.
            Assert.Equal(new[] { "Colors/색 말하기" }, sheet(@".\excel\sampexl.xls", "학습내용자료"));
        }

        [Fact]
        public void UnitsBeyondTheTimetableAreLeftOutAndTheLastRowKeepsItsOwnUnit()
        {
            // A third semester-1 unit with no third lesson to fill; it must not appear, and the
            // last lesson must keep Hello rather than take Goodbye.
            Ui.Sql("sj1.mdb", "insert into [3영_2] (sno, sdan, ssub, scs, sct, sgs) values (3, 'Goodbye', '작별 인사', '1', '1', '10')");
            string hwp = CalendarTests.write(() => new jundam(1).save_jindo_nal_hml_jundam(class32, 1), "hwp/전담교과지도계획_1학기.hwp");
            Assert.Contains("이름 말하기", hwp);
            Assert.DoesNotContain("Goodbye", hwp);

            new jundam(1).save_jindo_excel_jundam(class32, 1);
            // Same rows as in the first test, so the extra unit changes nothing in the workbook
            // either.
            Assert.Equal(new[] { "Hello/인사 나누기", "◈현장체험학습/견학", "Hello/이름 말하기" }, sheet("excel/sampexl.xlsx", "empty0"));
        }

        [Fact]
        public void ExcelExportsPutAnEventAfterTheLastUnitAtTheEnd()
        {
            // each semester gets one more lesson than it has units, and an event after it
            Ui.Sql("year_table.mdb", "insert into year_table (ano, adate, aday, achasi, ailsu, asubj, aweekt) values (4, '3.16', '월', '1', '1', '영-32', '3')",
                "insert into year_table (ano, adate, aday, achasi, ailsu, asubj, aweekt) values (61, '9.8', '화', '3', '1', '영-32', '22')");
            // The 3.19 event follows the new 3.16 lesson, and the 9.15 event follows the new 9.8
            // lesson. Both lessons come after the last unit of their semester.
            Ui.Sql("sm_md.mdb", "insert into sm_md (mdno, amd, atweek, ay) values (6, '3.19', '3', '목')",
                "insert into sm_md (mdno, amd, atweek, ay) values (101, '9.15', '23', '화')",
                "insert into hangsasubj (ano, mdno, ahname, ahsubjcon, ahmd, ahsubj, huyear) values (3191, 6, '학예회', '발표', '3.19', '영어', '3')",
                "insert into hangsasubj (ano, mdno, ahname, ahsubjcon, ahmd, ahsubj, huyear) values (9151, 101, '체육대회', '응원', '9.15', '영어', '3')",
                "insert into hangsasubj_j (ano, mdno, ahname, ahsubjcon, ahmd, ahsubj, sp1) values (3191, 6, '학예회', '발표', '3.19', '영어', '3-2')",
                "insert into hangsasubj_j (ano, mdno, ahname, ahsubjcon, ahmd, ahsubj, sp1) values (9151, 101, '체육대회', '응원', '9.15', '영어', '3-2')");

            new jundam(1).save_jindo_excel_jundam_old(class32, 0);
            // With term 0 both semesters appear in date order. The lessons on 3.16 and 9.8 have no
            // unit and add no row, yet the events after them still come last. The old export
            // labels each event with the unit before it (Hello/발표, Colors/응원).
            Assert.Equal(new[] { "Hello/인사 나누기", "Hello/견학", "Hello/이름 말하기", "Hello/발표", "Colors/색 말하기", "Colors/응원" },
                sheet(@".\excel\sampexl.xls", "학습내용자료"));
            // This export overwrites the same .xls sheet; unlike the old one, it labels events
            // with ◈ and the event name.
            new jundam(1).save_jindo_excel_jundam12(class32, 0);
            Assert.Equal(new[] { "Hello/인사 나누기", "◈현장체험학습/견학", "Hello/이름 말하기", "◈학예회/발표", "Colors/색 말하기", "◈체육대회/응원" },
                sheet(@".\excel\sampexl.xls", "학습내용자료"));

            new jundam(1).save_jindo_excel_jundam(class32, 0);
            Assert.Equal(new[] { "Hello/인사 나누기", "◈현장체험학습/견학", "Hello/이름 말하기", "◈학예회/발표", "Colors/색 말하기", "◈체육대회/응원" },
                sheet("excel/sampexl.xlsx", "empty0"));
        }
    }
}
