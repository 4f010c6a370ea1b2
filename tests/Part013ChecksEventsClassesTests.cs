/*
 * Seeds a small calendar with the weekday hours of each grade, prints several simple_hy reports
 * through do_print, and reads back the written file. The reports are hours checks, event lists,
 * key dates and class lists. print turns the file's tab-separated key/value lines, keyed
 * "column_row", back into table rows. The last value written for a key wins. The expectations are
 * literal row strings, or single key/value lines of the file.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using dravalio.schoolmaster.sm_main;
using Xunit;
using simple = dravalio.schoolmaster.simple_hy.Form1;

namespace Tests
{
    /// <summary>Part 013's hours checks, events and class lists, printed as the start prints them (do_print).</summary>
    public class Part013ChecksEventsClassesTests : InScratch
    {
        public Part013ChecksEventsClassesTests()
        {
            Program.make_db();
            Ui.Sql("sm_md.mdb",
                "insert into basesmmd (abase, baseno, basemd) values ('1', 2, '3.2'), ('8', 2, '3.2'), ('2', 150, '7.20'), ('3', 178, '8.17'), ('4', 185, '9.1'), ('5', 300, '12.27'), ('6', 320, '1.15'), ('7', 340, '2.13'), ('9', 335, '2.8')",
                "insert into ypone (pm, pw, pd) values ('3', 1, '3.2~3.6'), ('3', 2, '3.9~3.13')",
                "insert into yptwo (pm, pw, pd) values ('9', 25, '9.1~9.4')",
                "insert into sm_md_haksa (mdno, amd, ay, bcolor, atweek) values (2, '3.2', '월', '1', '1'), (3, '3.3', '화', '1', '1'), (4, '3.4', '수', '1', '1'), " +
                "(5, '3.5', '목', '1', '1'), (6, '3.6', '금', '1', '1'), (9, '3.9', '월', '1', '2'), (10, '3.10', '화', '1', '2'), (11, '3.11', '수', '1', '2'), " +
                "(12, '3.12', '목', '1', '2'), (13, '3.13', '금', '12', '2'), (185, '9.1', '화', '1', '25'), (186, '9.2', '수', '1', '25'), (187, '9.3', '목', '0', '25'), (188, '9.4', '금', '1', '25')",
                "insert into huhangsa (huno, sno, shmd, huchasi, huha, huyear, huweek, nayoung, yuil, y1, y2, y3, y4, y5, y6) values " +
                "(3, 2, '3.3', '', '6', '1,2,3,4,5,6', '1', '학부모총회', '화', '1', '1', '1', '1', '1', '1'), (187, 6, '9.3', '', '0', '1,2,3,4,5,6', '25', '개천절', '목', '1', '1', '1', '1', '1', '1')",
                "insert into huhangsa (huno, sno, shmd, huchasi, huha, huyear, huweek, nayoung, yuil, husubj, y3) values (10, 3, '3.10', '2,3', '4', '3', '2', '현장체험학습', '화', '사,과', '1')");
            foreach (string g in new[] { "1", "2", "3", "4", "5", "6" })
                foreach (string h in new[] { "1", "2" })
                    Ui.Sql("sm_md.mdb", "insert into yuiltime (ayear, hakgi, y1, y2, y3, y4, y5, y6) values ('" + g + "', '" + h + "', " + (g == "3" ? "'6', '6', '5', '6', '5'" : "'6', '6', '6', '6', '6'") + ", '0')");
        }

        /// <summary>The printed table: a row a line, its cells from the second column on joined by " | ".</summary>
        private static List<string> print(string code, string year, string term, string arg1 = "")
        {
            // The form is disposed when the block ends; the save file name points output into hwp/
            // under the report code.
            using (simple f = new simple(code, year) { Pjj_arg_hakgi = term, Pjj_arg1 = arg1, Edit_savefilename = "hwp/" + code + ".hwp" })
            {
                f.do_print();
                // For xjundam_gipil the hwp control's document is saved to the same path before it
                // is read.
                if (code == "xjundam_gipil") Ui.Field<AxHWPCONTROLLib.AxHwpCtrl>(f, "axHwpCtrl1").SaveAs("hwp/" + code + ".hwp");
            }
            // Only lines with exactly one tab count; GroupBy with Last keeps the final value when
            // a cell key repeats.
            Dictionary<string, string> cell = File.ReadAllLines("hwp/" + code + ".hwp").Select(l => l.Split('\t')).Where(c => c.Length == 2)
                .GroupBy(c => c[0]).ToDictionary(c => c.Key, c => c.Last()[1]);
            // Columns are counted from 1 while the header row holds "c_0", up to 20. Rows run from
            // 0 while column 1 has a value, up to 40. A missing cell becomes an empty string.
            int cols = Enumerable.Range(1, 20).TakeWhile(c => cell.ContainsKey(c + "_0")).Count();
            return Enumerable.Range(0, 40).TakeWhile(r => cell.ContainsKey("1_" + r))
                .Select(r => string.Join(" | ", Enumerable.Range(1, cols).Select(c => cell.ContainsKey(c + "_" + r) ? cell[c + "_" + r] : ""))).ToList();
        }

        [Fact]
        public void HoursCheckGivesEachWeeksDaysHoursAndEventsAndTheTermSums()
        {
            // Week 1: 22 = 6 + 0 + 5 + 6 + 5; no dan row shortens 3.4 here. Week 2: 23 = 6 + 6 + 5
            // + 6 + 0, with 3.13 at 0. The closing row sums them: 9 days and 45 hours.
            Assert.Equal(new[] { "1 | 2 6 | 3 0 | 4 5 | 5 6 | 6 5 |  | 5 | 22 | 3.3(화) 학부모총회", "2 | 9 6 | 10 6 | 11 5 | 12 6 | 13 0 |  | 4 | 23 | 3.10(화) 현장체험학습",
                " |  |  |  |  |  |  | 9 | 45 | " }, print("xs3", "3", "1"));
            // Grades side by side; term 2 ends with its sum and the year's.
            Assert.Equal(new[] { "25 | 9.1~9.4 | 4 | 18 | 4 | 18 | 4 | 16 | 4 | 18 | 4 | 18 | 4 | 18 | 9.3(목) 개천절",
                " |  | 4 | 18 | 4 | 18 | 4 | 16 | 4 | 18 | 4 | 18 | 4 | 18 | ", " |  | 13 | 66 | 13 | 66 | 13 | 61 | 13 | 66 | 13 | 66 | 13 | 66 | " }, print("xs2", "0", "2"));
        }

        [Fact]
        public void GradesEventsPutTheLessonsInTheirPeriodsAndCountThemBySubject()
        {
            // In the 3.10 row, 사 and 과 sit in the cells for periods 2 and 3; the whole-school 3.3
            // row reads 전일행사 instead.
            List<string> rows = print("vh3", "3", "1");
            Assert.StartsWith("3.3(화) | 학부모총회 | 전일행사 |  | ", rows[0]);
            Assert.StartsWith("3.10(화) | 현장체험학습 |  |  | 사 | 과 |  | ", rows[1]);
            string[] lines = File.ReadAllLines("hwp/vh3.hwp");
            // The file is expected to hold the lines $$11 and $$14, each with the value 1.
            Assert.Contains("$$11\t1", lines);
            Assert.Contains("$$14\t1", lines);
            // The key dates replace the form's item texts.
            print("xh0", "6", "1");
            // 29 days counts both ends: 7.20 to 7.31 is 12 days, and 8.1 to 8.17 is 17 more.
            Assert.Contains("여름방학\t7월 20일 ~ 8월 17일 (29일)", File.ReadAllLines("hwp/xh0.hwp"));
        }

        [Fact]
        public void ClassListsGoByTheNewClassOrTheOldOne()
        {
            Ui.Sql("gipil.mdb", "insert into ban (bnow, bno, bname, bsex, bsuk, bpre, bpri, bbigo) values ('1', 1, '김하나', '남', 3, '2', '1', ''), ('1', 2, '이두리', '여', 1, '1', '1', '학습부진'), " +
                "('2', 1, '최가람', '여', 2, '1', '1', ''), ('10', 1, '윤다온', '남', 1, '2', '1', '')");
            // With arg1 "1", only the two students with bpre '1' are listed, numbered in order;
            // bsuk and bnow fill the fourth and fifth columns.
            Assert.Equal(new[] { "1 | 이두리 | 여 | 1 | 1 | 학습부진", "2 | 최가람 | 여 | 2 | 2 | " }, print("xjundam_gipil", "0", "1", "1"));
            // Every student appears in bnow order with their own bno; bpre fills the fifth column.
            Assert.Equal(new[] { "1 | 김하나 | 남 | 3 | 2 | ", "2 | 이두리 | 여 | 1 | 1 | 학습부진", "1 | 최가람 | 여 | 2 | 1 | ", "1 | 윤다온 | 남 | 1 | 2 | " }, print("xbanp1", "0", "1"));
            // The closing row's 4 counts the four seeded students.
            Assert.Equal(new[] { "1 | 0 | 1 | 1", "2 | 0 | 1 | 1", "1 | 1 | 0 | 1", "10 | 1 | 0 | 1", " | 2 | 2 | 4" }, print("xbpt2", "0", "1"));
        }
    }
}
