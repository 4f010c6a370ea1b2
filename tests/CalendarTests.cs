/*
 * Each test runs in a scratch copy of the output folder, with a school calendar database built in
 * the constructor: week ranges for both halves of the year, school days, events and one class's
 * moved date. Two tests build the vertical and horizontal calendar documents through their forms
 * and check the written text. The other three call g_siilsu_get helpers directly on the same rows.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.OleDb;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using dravalio.schoolmaster.sm_main;
using Xunit;
using siil = dravalio.schoolmaster.g_siilsu_get.Form1;

namespace Tests
{
    /// <summary>The school calendars (parts 004, 012) and the part 007 rules they rest on.</summary>
    public class CalendarTests : InScratch
    {
        public CalendarTests()
        {
            // The InScratch base constructor has already changed the current directory, so
            // sm_md.mdb and the other relative paths refer to the scratch copy.
            Program.make_db();
            Ui.Sql("sm_md.mdb",
                "insert into basesmmd (abase, baseno, basemd) values ('4', 170, '8.17')",
                "insert into ypone (pm, pw, pd) values ('3', 1, '3.2~3.6')",
                "insert into ypone (pm, pw, pd) values ('3', 2, '3.9~3.13')",
                "insert into yptwo (pm, pw, pd) values ('9', 25, '9.1~9.4')");
            // Each entry is mdno, amd, ay, bcolor, atweek, as the insert below takes them; for
            // example "13", "3.13", "금", "12", "2" is a Friday in week 2 with bcolor "12".
            string[][] days = {
                new[] { "1", "3.1", "일", "9", "0" }, new[] { "2", "3.2", "월", "1", "1" }, new[] { "3", "3.3", "화", "1", "1" },
                new[] { "4", "3.4", "수", "1", "1" }, new[] { "5", "3.5", "목", "1", "1" }, new[] { "6", "3.6", "금", "1", "1" },
                new[] { "9", "3.9", "월", "1", "2" }, new[] { "10", "3.10", "화", "1", "2" }, new[] { "11", "3.11", "수", "1", "2" },
                new[] { "12", "3.12", "목", "1", "2" }, new[] { "13", "3.13", "금", "12", "2" },
                new[] { "185", "9.1", "화", "1", "25" }, new[] { "186", "9.2", "수", "1", "25" } };
            foreach (string[] d in days)
                Ui.Sql("sm_md.mdb", "insert into sm_md_haksa (mdno, amd, ay, bcolor, atweek) values (" + d[0] + ", '" + d[1] + "', '" + d[2] + "', '" + d[3] + "', '" + d[4] + "')");
            // The entrance ceremony is for grade 1 only, the parent meeting and the opening
            // ceremony are for all grades, and the field trip is for grade 3. The banh_bigo row
            // gives class 3-2 the field trip on 3.11 in place of 3.10.
            Ui.Sql("sm_md.mdb",
                "insert into huhangsa (huno, sno, shmd, huchasi, huha, huyear, huweek, nayoung, yuil, y1) values (2, 1, '3.2', '1', '4', '1', '1', '입학식', '월', '1')",
                "insert into huhangsa (huno, sno, shmd, huchasi, huha, huyear, huweek, nayoung, yuil, y1, y2, y3, y4, y5, y6) values (3, 2, '3.3', '', '6', '1,2,3,4,5,6', '1', '학부모총회', '화', '1', '1', '1', '1', '1', '1')",
                "insert into huhangsa (huno, sno, shmd, huchasi, huha, huyear, huweek, nayoung, yuil, y3) values (10, 3, '3.10', '', '6', '3', '2', '현장체험학습', '화', '1')",
                "insert into huhangsa (huno, sno, shmd, huchasi, huha, huyear, huweek, nayoung, yuil, y1, y2, y3, y4, y5, y6) values (186, 5, '9.2', '1', '4', '1,2,3,4,5,6', '25', '개학식', '수', '1', '1', '1', '1', '1', '1')",
                "insert into banh_bigo (ban, huyear, shmd, nayoung, huchasi, amd, yuil, husubj) values ('3-2', '3', '3.10', '현장체험학습', '', '3.11', '수', '')");
            // The horizontal-calendar test adds its extra events to this bin copy and leaves
            // sm_md.mdb unchanged.
            Directory.CreateDirectory("bin");
            File.Copy("sm_md.mdb", "bin/sm_md.mdb");
        }

        /// <summary>The word processor that would open the written file is the host's; it is missing here.</summary>
        internal static string write(System.Action make, string file)
        {
            try { make(); }
            catch (Win32Exception) { }
            // A written file that is not well-formed XML makes LoadXml throw, which fails the
            // test.
            string text = File.ReadAllText(file);
            new XmlDocument().LoadXml(text);
            return text;
        }

        [Fact]
        public void VerticalCalendarForOneGradeKeepsItsEventsAndItsClassDates()
        {
            string hwp = write(() => new dravalio.schoolmaster.hf_save_sisucheck_s.Form1("3"), "hwp/학사일정표_세로.hwp");
            // Grade 3 sees the all-grade events and its class's dated field trip, but not the
            // grade-1 entrance ceremony.
            Assert.Contains("<CHAR>3(화)</CHAR>", hwp);
            Assert.Contains("‣학부모총회", hwp);
            Assert.Contains("‣현장체험학습(3-2)", hwp);
            Assert.DoesNotContain("입학식", hwp);
            Assert.Contains("‣개학식", hwp);
            Assert.Contains("3학년 학사 일정", hwp);
        }

        [Fact]
        public void HorizontalCalendarForAllGradesShowsGradesAndNeedsWeeksInBothHalves()
        {
            Ui.Sql("bin/sm_md.mdb",
                "insert into huhangsa (huno, sno, shmd, huchasi, huha, huyear, huweek, nayoung, yuil, y1, y2, y3, y4, y5, y6) values (4, 6, '3.4', '', '6', '1,2,3,4,5,6', '1', '주간 달리기', '수', '1', '1', '1', '1', '1', '1')",
                "insert into huhangsa (huno, sno, shmd, huchasi, huha, huyear, huweek, nayoung, yuil, y1, y2, y3, y4, y5, y6) values (185, 7, '9.1', '', '6', '1,2,3,4,5,6', '25', '달맞이 주간', '화', '1', '1', '1', '1', '1', '1')");
            string hwp = write(() => new dravalio.schoolmaster.hf_save_sisucheck_g.Form1("0"), "hwp/학사일정표_가로.hwp");
            Assert.Contains("∎입학식(1학년)", hwp);
            Assert.Contains("∎학부모총회</CHAR>", hwp);
            Assert.Contains("∎주간 달리기</CHAR>", hwp);
            Assert.Contains("∎달맞이 주간</CHAR>", hwp);
            Assert.Contains("학년도 하반기", hwp);

            // The file is deleted first, so the last assertion can tell whether a new file was
            // written after the second-half weeks were removed.
            File.Delete("hwp/학사일정표_가로.hwp");
            Ui.Sql("bin/sm_md.mdb", "delete from yptwo");
            // With yptwo empty, the form opens exactly one popup and writes no file.
            List<string> shown = Ui.Answering(DialogResult.OK, () => new dravalio.schoolmaster.hf_save_sisucheck_g.Form1("0"));
            Assert.Single(shown);
            Assert.False(File.Exists("hwp/학사일정표_가로.hwp"));
        }

        [Fact]
        public void DayTextMergesGradesOfOneEventAndLabelsClasses()
        {
            siil g = new siil(1);
            // conv_3_int pads to three digits: "7" gives "007", while "123" is unchanged.
            Assert.Equal("007", g.conv_3_int("7"));
            Assert.Equal("123", g.conv_3_int("123"));
            List<string> day = new List<string> { "010ロ체육대회ロ3.10ロ화ロ4ロ", "003ロ입학식ロ3.10ロ화ロ1ロ", "010ロ체육 대회ロ3.10ロ화ロ2,3ロ", "010ロ수업공개ロ3.10ロ화ロ3-2ロ" };
            // Entries are sorted by their leading number, so 003 comes before 010. The three
            // gym-day entries, for grades 4, 2 and 3 and written with or without a space, merge
            // into one line reading "2~4학년". The class entry keeps its "(3-2)" label.
            Assert.Equal("∎입학식(1학년)\r\n∎수업공개(3-2)\r\n∎체육 대회(2~4학년)", g.set_day_nae(day, false, true, "∎"));
            // When the third argument is false, grade labels are dropped but the class label
            // stays.
            Assert.Equal("‣입학식\r\n‣수업공개(3-2)\r\n‣체육 대회", g.set_day_nae(day, false, false, "‣"));
            Assert.Equal("", g.set_day_nae(new List<string>(), false, true, "∎"));
        }

        [Fact]
        public void ClassDatesHideTheGradeEventAndGoToTheirWeek()
        {
            OleDbConnection con = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=sm_md.mdb");
            con.Open();
            List<string> hide;
            // For grade 3, the 3.10 field trip is returned for hiding, and the moved 3.11 date is
            // filed under its week "2". Grade 4 has no class rows, so nothing is hidden.
            Dictionary<string, string> byweek = new siil(1).get_banh_bigo(con, "3", out hide);
            Assert.Equal(new[] { "3レ3.10ヲ현장체험학습ヲ" }, hide);
            Assert.Equal("11ロ현장체험학습ロ3.11ロ수ロ3-2ロ", byweek["2"]);
            new siil(1).get_banh_bigo(con, "4", out hide);
            Assert.Empty(hide);
            con.Close();
        }

        [Fact]
        public void SchoolDaysPerHalfAndWeeksWithoutVacation()
        {
            // The fixture has nine bcolor "1" days in March and two in September, eleven in all.
            Assert.Equal(new[] { "9", "2", "11" }, new siil(1).get_suupilsu_hakgi("0"));

            // Week 3 is added with only a bcolor "9" day, and the expected first-half list
            // weekt[0] leaves it out.
            Ui.Sql("sm_md.mdb", "insert into ypone (pm, pw, pd) values ('3', 3, '3.16~3.20')",
                "insert into sm_md_haksa (mdno, amd, ay, bcolor, atweek) values (16, '3.16', '월', '9', '3')");
            List<string>[] month, week, gigan, weekt;
            OleDbConnection con = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=sm_md.mdb");
            con.Open();
            new siil(1).month_week_gigan_per_hakgi(out month, out week, out gigan, out weekt, con);
            con.Close();
            Assert.Equal(new[] { "1", "2" }, weekt[0]);
            Assert.Equal(new[] { "25" }, weekt[1]);
        }
    }
}
