/*
 * Checks the progress-table documents built from the subject tables of the two term databases. The
 * constructor seeds the calendar tables (week ranges, school days, the year timetable) and copies
 * an empty table per subject from 창 into sj1.mdb and sj2.mdb. It then fills 국 and 수 lessons and a
 * 국cc restructuring table. The print helper sets the code, term, first argument and row lists,
 * runs do_print and returns the saved file's lines, each a field name, a tab and its text.
 */
using System.Collections.Generic;
using System.IO;
using AxHWPCONTROLLib;
using dravalio.schoolmaster.sm_main;
using Xunit;
using printer = dravalio.schoolmaster.simple_hy.Form1;

namespace Tests
{
    /// <summary>Part 013: the progress-table documents (교과지도계획, 진도표), built from the subject tables of sj1.mdb/sj2.mdb through do_print.</summary>
    public class Part013ProgressTests : InScratch
    {
        public Part013ProgressTests()
        {
            Program.make_db();
            File.WriteAllText("usd.ini", "[login]\nayear=3\naban=2\n");
            File.WriteAllText("orid.ini", "[subj]\n3=국,사,도,수,과,체,음,미,영,창\n");
            // ypone and yptwo hold each term's week ranges, and sm_md_haksa ties each school day
            // to its weekday and week number.
            Ui.Sql("sm_md.mdb", "insert into basesmmd (abase, baseno, basemd) values ('4', 185, '9.1')",
                "insert into ypone (pm, pw, pd) values ('3', 1, '3.2~3.3'), ('3', 2, '3.9~3.9')", "insert into yptwo (pm, pw, pd) values ('9', 25, '9.1~9.1')",
                "insert into sm_md_haksa (mdno, amd, ay, bcolor, atweek) values (2, '3.2', '월', '1', '1'), (9, '3.9', '월', '1', '2'), (185, '9.1', '화', '1', '25')");
            // year_table rows give lessons 1, 4 and 31 of 국 their dates 3.2, 3.9 and 9.1, and
            // lesson 2 of 수 the date 3.2.
            Ui.Sql("year_table.mdb", "insert into time_table (u1, st2) values ('2', 31)",
                "insert into year_table (ano, adate, aday, achasi, ailsu, asubj, aweekt, anow) values (1, '3.2', '월', '0', '1', '국', '1', '1'), (2, '3.2', '월', '1', '1', '수', '1', '2'), " +
                "(4, '3.9', '월', '0', '1', '국', '2', '4'), (31, '9.1', '화', '0', '1', '국', '25', '31')");
            // Each character of the string names one subject table, copied from 창 without rows by
            // 'where 1 = 0'.
            foreach (string sj in new[] { "sj1.mdb", "sj2.mdb" })
                foreach (char t in "국사도수과체음미영") Ui.Sql(sj, "select * into " + t + " from 창 where 1 = 0");
            // The first 국 lesson has scs 1 and sct 2, which the tables print as 1/2, and the
            // second lesson belongs to the unit 2. 문단.
            Ui.Sql("sj1.mdb", "insert into 국 (sno, sdan, ssub, scs, sct, sgs, sp3, sp_i, sgno, aweekt) values (1, '1. 시', '시 읽기', '1', '2', '10', '[4국05-01]', '7', '1', '1'), " +
                "(2, '2. 문단', '중심 문장', '2', '2', '20', '', '', '4', '2')",
                "insert into 수 (sno, sdan, ssub, scs, sct, sgno, aweekt) values (1, '1. 큰 수', '만 알기', '1', '1', '2', '1')",
                "create table 국cc (sno integer primary key, dan text, nae1 text, nae2 text, bigo text, idx int, sp3 text, pp text)",
                "insert into 국cc (dan, nae1, nae2, bigo, idx, sp3, pp) values ('1. 시', '시 읽기', '노래 부르기', '노래로', 0, '[4국05-01]', '1'), ('1. 시', '느낌', '', '노래로', 1, '', '1'), ('2. 문단', '빼기', '', '', 2, '', '0')");
            Ui.Sql("sj2.mdb", "insert into 국 (sno, sdan, ssub, scs, sct, sgno, aweekt) values (1, '1. 작품', '이야기 읽기', '1', '1', '31', '25')");
        }

        private static string[] print(string code, string term, string arg1, params string[] rows)
        {
            // Both list arguments get their own List copy of the same rows.
            printer f = new printer(code, "3") { Pjj_arg_hakgi = term, Pjj_arg1 = arg1, Pjj_list_arg1 = new List<string>(rows), Pjj_list_nae = new List<string>(rows), Edit_savefilename = "hwp/" + code + ".hwp" };
            f.do_print();
            return File.ReadAllLines("hwp/" + code + ".hwp");
        }

        [Fact]
        public void ProgressTablesHoldEachSubjectsLessonsByDateAndWeek()
        {
            string[] plan = print("vsj", "1", "3レ1レ국어レ");
            // Field x_y is column x of row y. The first lesson's date, weekday and period come out
            // as 3.2(월)-1, and its scs and sct come out as 1/2.
            Assert.Superset(new HashSet<string> { "0_0\t3", "1_0\t3.2(월)-1", "2_0\t1. 시", "3_0\t시 읽기", "4_0\t1/2", "5_0\t10" }, new HashSet<string>(plan));
            Assert.Contains("1_1\t3.9(월)-1", plan);
            // With an empty first argument, the rows come from the two list entries, one for 국어
            // and one for 수학.
            string[] two = print("vsj", "1", "", "3レ1レ국어レ", "3レ1レ수학レ");
            Assert.Contains("3_0\t만 알기", two);
            Assert.Contains("3_1\t중심 문장", two);
            // p_sjjindo fills the form's own HWP control instead of a file, so the result is read
            // from the control.
            printer editor = new printer { Pjj_arg_year = "3" };
            editor.p_sjjindo(new List<string> { "3レ1レ국어レ" }, "");
            Assert.Equal("시 읽기", Ui.Field<AxHwpCtrl>(editor, "axHwpCtrl1").GetFieldText("3_0"));

            // Term '0' with 국 takes lessons from both term databases, and 이야기 읽기 exists only in
            // sj2.mdb.
            string[] weeks = print("vsj2", "0", "국");
            Assert.Contains("4_0\t시 읽기", weeks);
            Assert.Contains("4_0\t이야기 읽기", weeks);
            // The unit label carries the lesson number over the unit's lesson count, so 1. 시
            // lesson 1 of 2 reads 1. 시(1/2).
            Assert.Contains("3_0\t1. 시(1/2)", print("sjaos2", "1", ""));
            Assert.Contains("v_dan0_수\t1. 큰 수(1/1)", print("sjj4", "1", ""));
            Assert.Contains("v_week0\t25주 ( 9.1~9.1 )", print("gong_sj", "2", ""));
            // This call makes no do_print call first; button2_Click writes the gong_sj2 document
            // to Edit_savefilename.
            printer open = new printer("gong_sj2", "3") { Edit_savefilename = "hwp/gong.hwp" };
            Ui.Click(open, "button2_Click");
            Assert.Contains("v_dan1_국\t2. 문단(2/2)", File.ReadAllLines("hwp/gong.hwp"));

            // The restructuring plan reads 국cc. The two 1. 시 rows fold into row 0, with each nae1
            // and nae2 as a numbered sub-field, bigo in column 3 and sp3 in column 6. The 2. 문단
            // row, whose pp is '0', is not printed.
            string[] again = print("vsj_jaegu2", "1", "", "3レ1レ국");
            Assert.Superset(new HashSet<string> { "0_0\t1. 시", "3_0\t노래로", "6_0\t[4국05-01]", "2_0_0\t시 읽기", "2_0_1\t느낌", "5_0_0\t노래 부르기" }, new HashSet<string>(again));
            Assert.DoesNotContain("0_1\t2. 문단", again);
        }

        [Fact]
        public void AllSubjectsTableKeepsLessonNumbersInOrderAndTakesEventsWithoutOwnHours()
        {
            // Only 국 and 바 are listed here, so the table holds just those two subjects.
            File.WriteAllText("orid.ini", "[subj]\n3=국,바\n");
            // The 행 row is an event for 바 while 바's own table stays empty.
            Ui.Sql("sj1.mdb", "insert into 국 (sno, sdan, ssub, scs, sct, sgno, aweekt) values (3, '2. 문단', '문단 쓰기', '3', '2', '10', '2')",
                "select * into 바 from 창 where 1 = 0", "insert into 행 (sno, subj, sub, sgno, aweekt, scs, sct, sp1) values (1, '바', '봄 소풍', '3', '1', '1', '1', '')");
            string[] all = print("sjaos2", "1", "");
            // 국's lessons 2 and 3 share unit 2. 문단 on the same day and merge into the range 2-3 of
            // 2.
            Assert.Contains("3_1\t2. 문단(2-3/2)", all);
            // The 바 event is printed with the ◈ mark and counts 1 of 1, although 바 has no lessons
            // of its own.
            Assert.Contains("4_0\t◈봄 소풍(1/1)", all);
        }

        [Fact]
        public void TenWeekTermPrintsItsTotalRowOnTheLastPageOnly()
        {
            // Adds weeks 3 to 10 of April with one Monday each, mdno 23 to 30, so term 1 runs ten
            // weeks.
            for (int w = 3; w <= 10; w++)
                Ui.Sql("sm_md.mdb", "insert into ypone (pm, pw, pd) values ('4', " + w + ", '4." + w + "~4." + w + "')",
                    "insert into sm_md_haksa (mdno, amd, ay, bcolor, atweek) values (" + (20 + w) + ", '4." + w + "', '월', '1', '" + w + "')");
            string[] pages = print("sjj4", "1", "");
            // Exactly one line holds the term-1 total, so the total is not repeated on every page.
            Assert.Single(pages, l => l == "$$2\t1학기 계");
        }

        [Fact]
        public void RestructuringTotalCountsEveryLineOfTheFirstRow()
        {
            // char(13, 10) joins 노래 부르기 and 율동 with CR LF, so the first 국cc row holds two nae2
            // lines.
            Ui.Sql("sj1.mdb", "update 국cc set nae2 = '노래 부르기' || char(13, 10) || '율동' where idx = 0");
            File.AppendAllText("hdb2/sj_jaegu1", "▣ 합계");
            Assert.Contains("▣ 재구성 적용 차시: 국(3)", print("vsj_jaegu1", "1", "", "국"));
        }

        [Fact]
        public void MaterialsListKeepsEachSubjectsActivitiesOfAUnitNameThatAnotherSubjectAlsoHas()
        {
            // Both terms get a 정리 unit in 국 and in 수, and a 수 event in 행 under the same unit name.
            foreach (string sj in new[] { "sj1.mdb", "sj2.mdb" })
                Ui.Sql(sj, "insert into 국 (sno, sdan, ssub, sjun) values (5, '정리', '되돌아보기', '공책')", "insert into 수 (sno, sdan, ssub, sjun) values (5, '정리', '되돌아보기', '')",
                    "insert into 행 (sno, subj, sdan, nae, sjun, sgno) values (1, '수', '정리', '수 놀이', '수 카드', '1')");

            string[] both = print("vsjjun", "0", "", "국", "수");
            // Two lines end in 수 카드, so 수's event is kept in both terms although 국 also has a unit
            // named 정리.
            Assert.Equal(2, System.Array.FindAll(both, l => l.EndsWith("\t수 카드")).Length);
        }

        [Fact]
        public void AllSubjectsTableKeepsActivityLessonNumbersInOrder()
        {
            // With 창 as the only subject, the table holds only activity lessons.
            File.WriteAllText("orid.ini", "[subj]\n3=창\n");
            Ui.Sql("sj1.mdb", "insert into 창 (sno, sgs, sdan, ssub, scs, sct, sgno, aweekt) values (1, '자율활동', '적응활동', '반 세우기', '1', '2', '9', '1'), (2, '자율활동', '적응활동', '규칙 정하기', '2', '2', '10', '1')");
            // The activity's first letter in brackets comes before the unit name, and lessons 1
            // and 2 of 적응활동 merge into 1-2 of 2.
            Assert.Contains("3_0\t[자]적응활동(1-2/2)", print("sjaos2", "1", ""));
        }
    }
}
