/*
 * Drives Form1's lesson-scheduling routines on freshly made databases and checks the rows they
 * leave. timetable seeds the year_table slots, subject_table creates one subject table in both
 * sj1.mdb and sj2.mdb, and korean adds a fixed week of 국 slots plus an event row. lessons reads a
 * subject table back as sno/ssub/sgno/aweekt/sp1 strings, in sno order. The tests cover laying
 * lessons onto class slots around pinned ones, grade-dependent subject codes, the dialogs opened
 * by numeric Form1 arguments, and releasing pins and topic marks that no longer match.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using dravalio.schoolmaster.apply_alldata;
using dravalio.schoolmaster.inicls;
using dravalio.schoolmaster.sm_main;
using Xunit;

namespace Tests
{
    public class Part001Tests : InScratch
    {
        /// <summary>The databases, the semester boundary (ano 100) and one timetable row per (ano, anow, asubj, ailsu, aweekt).</summary>
        private static void timetable(params string[] rows)
        {
            Program.make_db();
            Ui.Sql("year_table.mdb", "insert into time_table (u1, st2) values ('2', 100)");
            foreach (string r in rows)
            {
                // Each row string is ano,anow,asubj,ailsu,aweekt; for example "4,1041,과-32,3,2"
                // becomes ano 4, adate '3.4', slot 1041, ailsu '3', week '2'.
                string[] c = r.Split(',');
                Ui.Sql("year_table.mdb", "insert into year_table (ano, adate, achasi, anow, asubj, ailsu, aweekt) values (" + c[0] +
                    ", '3." + c[0] + "', '1', '" + c[1] + "', '" + c[2] + "', '" + c[3] + "', '" + c[4] + "')");
            }
        }

        private static void subject_table(string name)
        {
            foreach (string db in new[] { "sj1.mdb", "sj2.mdb" })
                Ui.Sql(db, "create table [" + name + "] (sno number, sdan text, ssub text, scs text, sct text, ayoung text, sgs text, sgno text, aweekt text, sp_i text, sp1 text, sno2 integer primary key autoincrement)");
        }

        private static List<string> lessons(string table)
        {
            // A null sp1 shows as an empty last field, as in "1/A/1011/1/".
            return Ui.Rows("sj1.mdb", "select sno, ssub || '/' || sgno || '/' || aweekt || '/' || ifnull(sp1, '') from [" + table + "] order by sno");
        }

        [Fact]
        public void SpecialistLessonsAreLaidOnTheClassSlotsAroundAPinnedOne()
        {
            timetable("1,1011,과-32,1,1", "2,1012,국,1,1", "3,1021,과-31レ과-32,1,1", "4,1041,과-32,3,2", "5,1051,과-32,1,3", "6,1061,,1,3", "100,2011,과-32,1,20");
            // This row gives grade 3, class 2 a 과학 teacher, so the class's 과-32 slots and the ones
            // it shares are the slots to fill.
            Ui.Sql("jundam.mdb", "insert into jundam (jsubj, jyear, jban) values ('과학', 3, 2)");
            subject_table("3과_2");
            Ui.Sql("sj1.mdb", "insert into [3과_2] (sno, ssub, sgno, aweekt, sp1) values (1, 'A', '9999', '9', ''), (2, 'B', '1061', '3', 'g'), (3, 'C', '', '', '')");

            new Form1("1").set_jindo_sisu_jd("");

            // A's slot 9999 is not a class slot and gives way to 1011. C takes 1021, and 1041
            // (ailsu 3) is passed over. A review lesson is inserted for 1051, pushing B to sno 4
            // on its pinned 1061.
            Assert.Equal(new[] { "1/A/1011/1/", "2/C/1021/1/", "3/한 학기 동안 배운 내용 총정리하기/1051/3/", "4/B/1061/3/g" }, lessons("3과_2"));
            // Slot 1061 had no subject, and the lesson pinned to it has marked it with the class's
            // subject code.
            Assert.Equal(new[] { "6/과-32" }, Ui.Rows("year_table.mdb", "select ano, asubj from year_table where ano = 6"));
            // The ano 100 slot falls past the boundary row, so its end-of-term lesson goes to
            // sj2.mdb, not sj1.mdb.
            Assert.Equal(new[] { "1/학기말 총정리/2011" }, Ui.Rows("sj2.mdb", "select sno, sdan || '/' || sgno from [3과_2]"));

            Ui.Sql("sj1.mdb", "update [3과_2] set sgno = '', aweekt = '' where ssub = 'C'");
            new Form1("1").set_jucha_jindo_new_subj("1", "3과_2");
            // With C's slot cleared, the per-subject routine puts C back on 1021.
            Assert.Equal("2/C/1021/1/", lessons("3과_2")[1]);
        }

        [Fact]
        public void SubjectCodesFollowTheGrade()
        {
            Form1 f = new Form1("1");
            // For grade 2, each code is mapped to that grade's subject code, and 안 stays as it is.
            Assert.Equal(new[] { "슬", "자", "바", "즐", "안" }, f.convert_goju_subj_name(new[] { "과", "영", "도", "음", "안" }, "2"));
            Assert.Equal(new[] { "과", "영", "자" }, f.convert_goju_subj_name(new[] { "실", "영", "안" }, "4"));
            IniControl.setIni(@".\usd.ini", "login", "ayear", "6");
            // Without a grade argument, the grade is read from usd.ini's ayear, here 6.
            Assert.Equal(new[] { "실", "자" }, f.convert_goju_subj_name(new[] { "실", "안" }));
            Assert.Equal('영', f.convert_goju_subj_name2('영', "1"));
            Assert.Equal('슬', f.convert_goju_subj_name2('실', "1"));
        }

        /// <summary>국 slots 1011, 1031, 1051, 1061; 1021 holds an event, 1012 is 수, 1041 a holiday.</summary>
        private static void korean(params string[] rows)
        {
            timetable("1,1011,국,1,1", "2,1012,수,1,1", "3,1021,국,4,1", "4,1031,국,1,2", "5,1041,국,3,2", "6,1051,국,1,3", "7,1061,국,1,3");
            subject_table("국");
            // This row ties an event to slot 1021, so that slot is not free for 국 lessons.
            Ui.Sql("sj1.mdb", "insert into 행 (sno, subj, sub, sgno, scs, sct) values (1, '국', '운동회', '1021', '1', '1')");
            foreach (string r in rows) Ui.Sql("sj1.mdb", "insert into 국 (sno, ssub, sgno, sp1, sp_i) values (" + r + ")");
        }

        [Fact]
        public void SubjectWeeksFollowItsSlotsAndAPinnedLessonKeepsItsSlot()
        {
            korean("1, 'A', '', '', null", "2, 'B', '1051', 'g', null", "3, 'C', '', '', null", "4, 'D', '', '', null", "5, 'E', '', '', null");

            new Form1("1").set_jucha_jindo_new_subj("1", "국");

            // A, C and D fill the free slots in sno order, and B keeps 1051 with its g mark. E
            // gets no slot because the four usable slots are taken.
            Assert.Equal(new[] { "1/A/1011/1/", "2/C/1031/2/", "3/B/1051/3/g", "4/D/1061/3/", "5/E///" }, lessons("국"));
        }

        [Fact]
        public void ApplyAllFormReappliesTheWeeksAndTheSavedEventHoursThenClosesWithOk()
        {
            korean("1, 'A', '', '', null", "2, 'B', '', '', null");
            IniControl.setIni(@".\usd.ini", "login", "ayear", "3");
            Ui.Sql("sm_md.mdb", "insert into hangsasubj (ano, ahmd, huchasi, huyear, ahsubj) values (1, '3.3', '1', '3', '국어')");
            Ui.Sql("sj1.mdb", "update 행 set scs = '2', sct = '3'");
            // The event's hours (scs 2, sct 3) are saved, then the row is reset and every week
            // shifted by one, so the dialog below has both to restore.
            new Form1(1).save_hangsa_chasi_hangsasubj();
            Ui.Sql("sj1.mdb", "update 행 set scs = '1', sct = '1'");
            Ui.Sql("year_table.mdb", "update year_table set aweekt = aweekt + 1");

            Form1 f = new Form1(508);
            Assert.Equal(DialogResult.OK, f.ShowDialog());

            // The weeks read one higher because aweekt was incremented before the dialog ran.
            Assert.Equal(new[] { "1/A/1011/2/", "2/B/1031/3/" }, lessons("국"));
            Assert.Equal(new[] { "2/2レ3" }, Ui.Rows("sj1.mdb", "select aweekt, scs || 'レ' || sct from 행"));
        }

        [Fact]
        public void PinsOffTheSubjectSlotsAndLostTopicsAreReleased()
        {
            // A is pinned to 1012, which is a 수 slot. B's topic 7 has no tongnae row, while C's
            // topic 8 matches one on 1061.
            korean("1, 'A', '1012', 'g', null", "2, 'B', '', '', '7'", "3, 'C', '1061', '', '8'");
            Ui.Sql("sj1.mdb", "insert into tongnae (seno, sgno, subj) values (8, '1061', '국')");

            int n = 0;
            List<string> popups = Ui.Answering(DialogResult.Yes, () => n = new Form1("1").fix_sj_gojung_jujae_applyall(new Point(0, 0), new Size(800, 600)));

            // Two items are released, A's pin and B's topic, after a single confirmation that is
            // answered Yes.
            Assert.Equal(2, n);
            Assert.Single(popups);
            Assert.Equal(new[] { "1/A/1011/1/", "2/B/1031/2/", "3/C/1061/3/" }, lessons("국"));
            Assert.Equal(new[] { "/8" }, Ui.Rows("sj1.mdb", "select '', group_concat(sp_i) from 국"));
        }

        [Fact]
        public void TopicMarksAreReadFromTheTopicPlan()
        {
            korean("1, 'A', '', '', '3'", "2, 'B', '', '', null");
            // Topic 5 belongs to another subject (바), and topic 6 matches 국 with the same unit and
            // lesson name.
            Ui.Sql("sj1.mdb", "update 국 set sdan = '1단원'", "insert into tongnae (seno, sgno, subj, sdan, ssub) values (5, '1061', '바', '1단원', 'B'), (6, '1051', '국', '1단원', 'B')");

            new Form1("1").fix_jujae_tongnae_sj_spi("국");

            // A's mark 3 has no plan row and is cleared, while B takes topic 6 and that topic's
            // slot 1051.
            Assert.Equal(new[] { "A/", "B/6" }, Ui.Rows("sj1.mdb", "select ssub, sp_i from 국 order by sno"));
            Assert.Equal(new[] { "B/1051" }, Ui.Rows("sj1.mdb", "select ssub, sgno from 국 where sgno <> ''"));
        }

        [Fact]
        public void ChangcheWindowWritesTheAreasAndAfterTheClosingDayKeepsOnlyTheSixthGrade()
        {
            timetable("10,1101,자,1,1", "11,1111,자,1,1", "12,1121,창,5,1", "51,1511,,1,9", "52,1521,과-61レ과-32,1,9");
            Ui.Sql("year_table.mdb", "update year_table set achasi = '9' where ano = 51");
            IniControl.setIni(@".\usd.ini", "login", "ayear", "0");
            Ui.Sql("sm_md.mdb", "insert into basesmmd (abase, baseno, basemd) values ('7', 300, '3.51'), ('9', 310, '3.61')");
            // The two 창 areas are in sno order, and the expected result maps them onto slots 10
            // and 11 by their first letters.
            Ui.Sql("sj1.mdb", "insert into 창 (sno, sgs) values (1, '동아리활동'), (2, '봉사활동')");

            Form1 f = new Form1(509);
            Assert.Equal(DialogResult.OK, f.ShowDialog());

            // 12 becomes 자, 51 stays empty, and the shared slot 52 keeps only its sixth-grade
            // part.
            Assert.Equal(new[] { "10/동", "11/봉", "12/자", "52/과-61" }, Ui.Rows("year_table.mdb", "select ano, asubj from year_table where asubj <> '' order by ano"));
        }
    }
}
