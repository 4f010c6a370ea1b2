/*
 * Seeds a school calendar, then builds the hours check sheet in its whole-school ("00"),
 * grades-side-by-side ("0") and one-grade ("3") forms and compares the table rows each writes. The
 * calendar holds base dates, week periods, school days with colour codes, events for the whole
 * school, for one grade or for one class, a shortened day, and weekday hours for each grade and
 * semester. rows parses the written hwp XML into strings joined with " | ", so each expectation is
 * a literal row of the sheet. Whole-school events zero a day's hours, and a grade's hours come
 * from its own weekday hours.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Xml;
using dravalio.schoolmaster.sm_main;
using Xunit;
using sheet = dravalio.schoolmaster.hf_save_sisucheck12.Form1;

namespace Tests
{
    /// <summary>Part 011: the three school-days and hours check sheets.</summary>
    public class Part011Tests : InScratch
    {
        public Part011Tests()
        {
            Program.make_db();
            // Only grade 3's yuiltime hours differ (월 6, 화 6, 수 5, 목 6, 금 5). The dan row shortens
            // 3.4 to 4 hours for grade 3 alone (sheet3 shows 4/4). 3.16 is the only day of week 3,
            // and it is not coloured '1'; the whole-school test expects no row for that week.
            Ui.Sql("sm_md.mdb",
                "insert into basesmmd (abase, baseno, basemd) values ('1', 2, 3.02), ('8', 2, 3.02), ('4', 170, 8.17), ('7', 340, 2.13), ('9', 335, 2.08)",
                "insert into ypone (pm, pw, pd) values ('3', 1, '3.2~3.6'), ('3', 2, '3.9~3.13'), ('3', 3, '3.16~3.20')",
                "insert into yptwo (pm, pw, pd) values ('9', 25, '9.1~9.4')",
                "insert into sm_md_haksa (mdno, amd, ay, bcolor, atweek) values (2, '3.2', '월', '1', '1'), (3, '3.3', '화', '1', '1'), " +
                "(4, '3.4', '수', '1', '1'), (5, '3.5', '목', '1', '1'), (6, '3.6', '금', '1', '1'), (9, '3.9', '월', '1', '2'), " +
                "(10, '3.10', '화', '1', '2'), (11, '3.11', '수', '1', '2'), (12, '3.12', '목', '1', '2'), (13, '3.13', '금', '12', '2'), " +
                "(16, '3.16', '월', '9', '3'), (185, '9.1', '화', '1', '25'), (186, '9.2', '수', '1', '25'), (187, '9.3', '목', '0', '25'), (188, '9.4', '금', '1', '25')",
                "insert into huhangsa (huno, sno, shmd, huchasi, huha, huyear, huweek, nayoung, yuil, y1) values (2, 1, '3.2', '1', '4', '1', '1', '입학식', '월', '1')",
                "insert into huhangsa (huno, sno, shmd, huchasi, huha, huyear, huweek, nayoung, yuil, y1, y2, y3, y4, y5, y6) values " +
                "(3, 2, '3.3', '', '6', '1,2,3,4,5,6', '1', '학부모총회', '화', '1', '1', '1', '1', '1', '1'), " +
                "(187, 6, '9.3', '', '0', '1,2,3,4,5,6', '25', '개천절', '목', '1', '1', '1', '1', '1', '1')",
                "insert into huhangsa (huno, sno, shmd, huchasi, huha, huyear, huweek, nayoung, yuil, y3) values (10, 3, '3.10', '', '6', '3', '2', '현장체험학습', '화', '1')",
                "insert into banh_bigo (ban, huyear, shmd, nayoung, huchasi, amd, yuil, husubj) values ('3-2', '3', '3.10', '현장체험학습', '', '3.11', '수', '')",
                "insert into dan (mdno, md, mdlong, chasi, y3) values (4, '3.4', '3월 4일', '0,1,2,3', '1')");
            // Hours a weekday (월~토) for each grade and semester; grade 3 has its own.
            foreach (string g in new[] { "1", "2", "3", "4", "5", "6" })
                foreach (string h in new[] { "1", "2" })
                    Ui.Sql("sm_md.mdb", "insert into yuiltime (ayear, hakgi, y1, y2, y3, y4, y5, y6) values ('" + g + "', '" + h + "', " +
                        (g == "1" ? "'4', '4', '4', '4', '4'" : g == "3" ? "'6', '6', '5', '6', '5'" : "'6', '6', '6', '6', '6'") + ", '0')");
        }

        /// <summary>The written sheet's table rows, each as its cells' texts joined by " | " (a cell's lines by "/").</summary>
        private static List<string> rows(System.Action make, string file)
        {
            try { make(); }
            catch (Win32Exception) { } // the word processor that would open the file is the host's
            // A CELL's text is spread over CHAR elements; joining them with "/" is what gives
            // one-grade cells such as "2/6" (day/hours).
            XmlDocument doc = new XmlDocument();
            doc.Load("hwp/" + file + ".hwp");
            return doc.GetElementsByTagName("ROW").Cast<XmlNode>().Select(r => string.Join(" | ", r.SelectNodes("CELL").Cast<XmlNode>()
                .Select(c => string.Join("/", c.SelectNodes(".//CHAR").Cast<XmlNode>().Select(ch => ch.InnerText.Trim()))))).ToList();
        }

        [Fact]
        public void WholeSchoolSheetShowsOneValueOrEachGradesAndLeavesOutWeeksWithoutSchool()
        {
            List<string> sheet1 = rows(() => new sheet("00"), "수업일수및시수확인표_전체");
            // Grade 3's 21 = 6 (3.2) + 0 (3.3, whole-school event) + 4 (3.4, shortened) + 6 (3.5)
            // + 5 (3.6), as the one-grade sheet shows cell by cell. Grade 1 gets 16 = 4 × 4, with
            // no shortened day.
            Assert.Contains("3 | 1 | 2 | ③ | 4 | 5 | 6 |  | 5 | 16,24,21,24,24,24 | 3.2(월) 입학식(1학년)/3.3(화) 학부모총회", sheet1);
            Assert.Contains("9 | 25 |  | 1 | 2 | ❸ | 4 |  | 4 | 12,18,16,18,18,18 | 9.3(목) 개천절", sheet1);
            // 13 days = 5 + 4 + 4 over the three printed weeks; grade 3's 54 = 21 + 17 + 16.
            Assert.Contains("합계 |  |  |  |  |  |  |  | 13 | 44,66,54,66,66,66 | ", sheet1);
            Assert.DoesNotContain(sheet1, r => r.StartsWith("3 | 3 |"));
        }

        [Fact]
        public void GradeSheetPutsTheGradesSideBySide()
        {
            List<string> sheet2 = rows(() => new sheet("0"), "수업일수및시수확인표_학년별");
            // Grade 3 has 17 = 6 + 0 (3.10, its event) + 5 + 6, with 3.13 not counted; the note
            // names the grade because only y3 is set on that event.
            Assert.Contains("3 | 2 | 3.9~3.13 | 4 | 16 | 4 | 24 | 4 | 17 | 4 | 24 | 4 | 24 | 4 | 24 | 3.10(화) 현장체험학습(3학년)", sheet2);
            Assert.Contains("2학기 계 |  |  | 4 | 12 | 4 | 18 | 4 | 16 | 4 | 18 | 4 | 18 | 4 | 18 | ", sheet2);
        }

        [Fact]
        public void OneGradeSheetWithClassDatesMovesTheEventToTheClassDate()
        {
            // The second argument turns on class dates: the banh_bigo row moves class 3-2's 3.10
            // event to 3.11, and the note shows that date with the class name.
            List<string> sheet3 = rows(() => new sheet("3", true), "수업일수및시수확인표_3학년");
            Assert.Contains(sheet3, r => r.StartsWith("3 | 2 | 9/6 | ⑩/0 | 11/5 | 12/6 |") && r.EndsWith("| / | 4 | 17 | 3.11(수) 현장체험학습(3-2)"));
        }

        [Fact]
        public void OneGradeSheetTakesOnlyThatGradesEventsHoursAndShortDays()
        {
            List<string> sheet3 = rows(() => new sheet("3"), "수업일수및시수확인표_3학년");
            // The grade-1-only 입학식 is left out of the note, which keeps only the event that
            // includes grade 3.
            Assert.Contains("3 | 1 | 2/6 | ③/0 | 4/4 | 5/6 | 6/5 | / | 5 | 21 | 3.3(화) 학부모총회", sheet3);
            Assert.Contains(sheet3, r => r.EndsWith("| 4 | 17 | 3.10(화) 현장체험학습"));
            Assert.Contains("합계 |  |  |  |  |  |  |  | 13 | 54 | ", sheet3);
        }

        [Fact]
        public void EventHoursInTheSecondSemesterFollowThatSemestersWeekdayHours()
        {
            // Grade 3's semester-2 Wednesday hours drop to 4, and a grade-3 event is placed on
            // Wednesday 9.2. The expected 15 = 6 (9.1) + 4 (9.2) + 5 (9.4), against 16 before the
            // change.
            Ui.Sql("sm_md.mdb", "update yuiltime set y3 = '4' where ayear = '3' and hakgi = '2'",
                "insert into huhangsa (huno, sno, shmd, huchasi, huha, huyear, huweek, nayoung, yuil, y3) values (186, 7, '9.2', '0', '4', '3', '25', '과학의 날', '수', '1')");
            List<string> sheet3 = rows(() => new sheet("3"), "수업일수및시수확인표_3학년");
            Assert.Contains("2학기 계 |  |  |  |  |  |  |  | 4 | 15 | ", sheet3);
        }
    }
}
