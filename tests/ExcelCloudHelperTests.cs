/*
 * Tests how progress tables leave and re-enter the semester databases: an Excel sheet saved and
 * reloaded, a cloud upload and download against a local server process, downloaded files applied
 * to a subject or to a specialist's per-class tables, 창체 files, and loaders that stop at school
 * registration. The constructor sets a grade-3, class-2 login and gives 국 two lessons in semester
 * 1. shared builds download files from a copy of sj1.mdb, and lessons flattens the compared fields
 * into one string per row.
 */
using System.Collections.Generic;
using System.Data.OleDb;
using System.IO;
using System.Windows.Forms;
using dravalio.schoolmaster.inicls;
using dravalio.schoolmaster.sm_main;
using Xunit;
using webserver = dravalio.schoolmaster.yeartime_cloudform.form_webserver;
using changche = dravalio.schoolmaster.yeartime_cloudform_changche.form_webserver;

namespace Tests
{
    /// <summary>The classes of other parts that the progress-table editors (003, 006) call for Excel and the cloud.</summary>
    public class ExcelCloudHelperTests : InScratch
    {
        /// <summary>A grade-3 homeroom teacher of class 2 with table 국 in both semesters, two lessons in semester 1.</summary>
        public ExcelCloudHelperTests()
        {
            Program.make_db();
            // Several tests overwrite usd.ini to switch to a specialist (ayear 0) or to another
            // grade.
            File.WriteAllText("usd.ini", "[login]\nayear=3\naban=2\n");
            // A condition that is never true copies 창's columns without rows, so 국 starts empty
            // with the full lesson schema.
            foreach (string db in new[] { "sj1.mdb", "sj2.mdb" }) Ui.Sql(db, "select * into 국 from 창 where 1 = 0");
            Ui.Sql("sj1.mdb", "insert into 국 (sno, sdan, ssub, sgs, scs, sct, sp_t, sp3) values (1, '1. 시', '시 읽기', '10', '1', '2', '감상', '성취')",
                "insert into 국 (sno, sdan, ssub, sgs, scs, sct) values (2, '1. 시', '시 쓰기', '12', '2', '2')");
        }

        /// <summary>A table's lessons in sno order as "sno/ssub|sp_t|sgs|scs".</summary>
        private static List<string> lessons(string db, string table)
        {
            // Rows read as sno/ssub|sp_t|sgs|scs, with ifnull showing a missing value as empty
            // text, for example "2/시 쓰기||12|2".
            return Ui.Rows(db, "select sno, ssub || '|' || ifnull(sp_t, '') || '|' || ifnull(sgs, '') || '|' || ifnull(scs, '') from [" + table + "] order by sno");
        }

        /// <summary>A file as a downloaded grade-shared progress table leaves it: a progress database whose table t holds the given lessons.</summary>
        private static void shared(string file, string t, params string[] ssub)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            // Copying sj1.mdb gives the file every table a progress database has. Only table t is
            // then refilled, with sgs '자율활동' and unit 'U'.
            File.Copy("sj1.mdb", file, true);
            Ui.Sql(file, "delete from [" + t + "]");
            for (int i = 0; i < ssub.Length; i++) Ui.Sql(file, "insert into [" + t + "] (sno, sgs, sdan, ssub) values (" + (i + 1) + ", '자율활동', 'U', '" + ssub[i] + "')");
        }

        [Fact]
        public void ExcelSaveThenLoadPutsTheSubjectRowsBackWithTheirTopics()
        {
            IniControl.setIni(".\\printhml.ini", "set", "sjbigoj", "2");
            Ui.Sql("sj1.mdb", "insert into 창 (sno, sgs, sdan, ssub) values (1, '동아리활동', '동아리', '부서 조직')", "insert into 창 (sno, sgs, sdan, ssub) values (2, '자율활동', '자치', '회의')");
            dravalio.schoolmaster.exc_jindo.Form1 f = new dravalio.schoolmaster.exc_jindo.Form1(1);
            f.save_jindo_excel(new List<string> { "국", "동" }, 1, true, "3");

            List<string> rows = new List<string>();
            OleDbConnection con = new OleDbConnection("Provider=Microsoft.ACE.OLEDB.12.0;Data Source=excel/sampexl.xlsx;Extended Properties=\"Excel 12.0 Xml;HDR=yes\"");
            con.Open();
            // The sheet has a header line. Columns read are sno, grade, semester, subject name,
            // unit, content with sp_t added in 【】, sgs, and column 8, which holds scs for 국.
            OleDbDataReader r = new OleDbCommand("select * from [empty0$]", con).ExecuteReader();
            while (r.Read()) rows.Add(r[0] + "," + r[1] + "," + r[2] + "," + r[3] + "," + r[4] + "," + r[5] + "," + r[6] + "," + r[8]);
            con.Close();
            // 동 exports only 창 rows whose sgs is 동아리활동, with the area name in the sgs column and
            // column 8 empty.
            Assert.Equal(new[] { "1,3,1,국어,1. 시,시 읽기 【감상】,10,1", "2,3,1,국어,1. 시,시 쓰기,12,2", "1,3,1,동아리활동,동아리,부서 조직,동아리활동," }, rows);

            File.Copy("excel/sampexl.xlsx", "dd.xlsx");
            Ui.Sql("sj1.mdb", "delete from 국", "insert into 국 (sno, ssub) values (1, '다른 내용')");
            // Loading replaces 국's stray row with the sheet's lessons and splits 【감상】 back into
            // sp_t. The sheet has no semester-2 rows, so the second load leaves sj2 empty.
            f.load_jindo_excel(new List<string> { "국", "수" }, 1, "3", "dd.xlsx");
            Assert.Equal(new[] { "1/시 읽기|감상|10|1", "2/시 쓰기||12|2" }, lessons("sj1.mdb", "국"));
            f.load_jindo_excel(new List<string> { "국" }, 2, "3", "dd.xlsx");
            Assert.Empty(lessons("sj2.mdb", "국"));
        }

        [Fact]
        public void CloudBrowserUploadsTheTableAndADownloadAppliesItWithTheSchoolsTextbooks()
        {
            // The store lives under dir/cloud. The finally block stops the server even when an
            // assertion fails.
            Ui.Cloud(dir, "start");
            try
            {
                List<string> names = new List<string> { "1학기-3-국어", "1학기-3-수학" };
                webserver up = new webserver(new List<string>(), names, 1);
                Ui.Field<CheckedListBox>(up, "checkedListBox1").SetItemChecked(0, true);
                Assert.Equal(new[] { "고른 진도표를 모두 클라우드에 올렸습니다." }, Ui.Answering(DialogResult.OK, () => Ui.Click(up, "button1_Click")));
                Assert.NotEqual(DialogResult.OK, up.DialogResult);

                Ui.Sql("sj1.mdb", "delete from 국");
                // These are underscore-separated values. After the download, the first part comes
                // from the server and the rest stays local.
                File.WriteAllText("smm.ini", "[gumjung]\nsubj=AAAAAAA_AAAAAAA_AAAAAAAA_AAAAAAAA\n");
                Directory.CreateDirectory("cloud/store/gong");
                File.WriteAllText("cloud/store/gong/gumjung", "BBBBBBB_CCCCCCC_DDDDDDDD_EEEEEEEE");
                List<string> onserver = new dravalio.web_hamsu.Form1(1).load_filename_time_from_web("gong/");
                // Mode 2 downloads. Of the two names, only the uploaded one is found in the server
                // listing and offered.
                webserver down = new webserver(onserver, names, 2);
                Assert.Single(Ui.Field<CheckedListBox>(down, "checkedListBox1").Items);
                Ui.Field<CheckedListBox>(down, "checkedListBox1").SetItemChecked(0, true);
                Assert.Equal(new[] { "고른 진도표를 모두 내려받아서 적용하였습니다." }, Ui.Answering(DialogResult.OK, () => Ui.Click(down, "button1_Click")));
                Assert.Equal(DialogResult.OK, down.DialogResult);
                Assert.Equal(new[] { "1/시 읽기|감상|10|1", "2/시 쓰기||12|2" }, lessons("sj1.mdb", "국"));
                Assert.Equal("BBBBBBB_AAAAAAA_AAAAAAAA_AAAAAAAA", IniControl.getIni(".\\smm.ini", "gumjung", "subj"));
            }
            finally
            {
                Ui.Cloud(dir, "stop");
            }
        }

        [Fact]
        public void ADownloadedTableGoesToTheSemestersSubjectOrToTheSpecialistsClasses()
        {
            shared("webdown/2학기-3-국어", "국", "글 읽기");
            // The homeroom login puts the semester-2 file into sj2's 국, and sj1 keeps its two
            // lessons.
            Assert.True(new webserver().apply_webdown_time(new List<string> { "2학기-3-국어" }));
            Assert.Equal(new[] { "1/글 읽기||자율활동|" }, lessons("sj2.mdb", "국"));
            Assert.Equal(2, lessons("sj1.mdb", "국").Count);
            // A name with no downloaded file returns false and changes nothing.
            Assert.False(new webserver().apply_webdown_time(new List<string> { "1학기-3-수학" }));
            Assert.Equal(2, lessons("sj1.mdb", "국").Count);

            File.WriteAllText("usd.ini", "[login]\nayear=0\n");
            Ui.Sql("jundam.mdb", "insert into jundam (jyear, jban, jsubj) values (3, 1, '국어')", "insert into jundam (jyear, jban, jsubj) values (3, 4, '국어')");
            // As a specialist teaching 국어 in 3-1 and 3-4, the same file fills one table per class,
            // named grade + short subject + class.
            Assert.True(new webserver().apply_webdown_time(new List<string> { "2학기-3-국어" }));
            Assert.Equal(new[] { "1/글 읽기||자율활동|" }, lessons("sj2.mdb", "3국_1"));
            Assert.Equal(new[] { "1/글 읽기||자율활동|" }, lessons("sj2.mdb", "3국_4"));
            shared("webdown/2학기-3-국어", "국", "새 글");
            // Ee_jban 4 limits the apply to class 4, so 3국_1 keeps the first file's lesson.
            webserver one = new webserver { Ee_jban = "4" };
            Assert.True(one.apply_webdown_time(new List<string> { "2학기-3-국어" }));
            Assert.Equal(new[] { "1/글 읽기||자율활동|" }, lessons("sj2.mdb", "3국_1"));
            Assert.Equal(new[] { "1/새 글||자율활동|" }, lessons("sj2.mdb", "3국_4"));
        }

        [Fact]
        public void ChangcheDownloadsTakeTheGradesAreasAndTheSchoolsSharedLessonsOfTheGradeAndSemester()
        {
            File.WriteAllText("usd.ini", "[login]\nayear=1\n");
            shared("webdown/1학기-2-창체", "창", "회의");
            // With Ee_fix_changyungyuk set, the file's area 자율활동 is stored as 자율⋅자치활동.
            Assert.True(new changche { Ee_fix_changyungyuk = true }.apply_webdown_time(new List<string> { "1학기-2-창체" }));
            Assert.Equal(new[] { "1/회의||자율⋅자치활동|" }, lessons("sj1.mdb", "창"));

            File.Copy("changche_h.mdb", "webdown/0학기-0-창체", true);
            // As the results show, y_h 0 reaches both semesters, 2 only the second and 1 only the
            // first; y1 marks grade 1.
            Ui.Sql("webdown/0학기-0-창체", "select * into 국어 from 자율활동 where 1 = 0",
                "insert into 자율활동 (sno, sun, sdan, ssub, y1, y3, y_h) values (1, 1, '안전', '교통 안전', '1', '1', '0')",
                "insert into 자율활동 (sno, sun, sdan, ssub, y1, y_h) values (2, 2, '안전', '화재 안전', '1', '2')",
                "insert into 국어 (sno, sun, sdan, ssub, sgs, y1, y_h) values (1, 1, '독서', '책 읽기', '5', '1', '1')");
            Ui.Sql("sj1.mdb", "delete from 국");
            changche h = new changche();
            // Semester "0" applies both semesters. 창 rows are appended after existing lessons, so
            // 교통 안전 becomes sno 2 in sj1, while sj2 gets both rows.
            Assert.True(h.apply_webdown_chanhche_h("0", false, true, ""));
            Assert.Equal(new[] { "1/회의||자율⋅자치활동|", "2/교통 안전||자율활동|" }, lessons("sj1.mdb", "창"));
            Assert.Equal(new[] { "1/책 읽기||5|" }, lessons("sj1.mdb", "국"));
            Assert.Equal(new[] { "1/교통 안전||자율활동|", "2/화재 안전||자율활동|" }, lessons("sj2.mdb", "창"));
            Assert.False(h.apply_webdown_chanhche_h("1", false, true, "자율활동"));
            // Naming 국어 applies only that table, appending a second copy and leaving 창 at two
            // rows.
            Assert.True(h.apply_webdown_chanhche_h("1", true, false, "국어"));
            Assert.Equal(new[] { "1/책 읽기||5|", "2/책 읽기||5|" }, lessons("sj1.mdb", "국"));
            Assert.Equal(2, lessons("sj1.mdb", "창").Count);
        }

        [Fact]
        public void HomeroomAndSpecialistLoadersStopAtTheRegistrationAndTakeTheSubjectsTablesFromTheClassData()
        {
            File.WriteAllText("usd.ini", "[login]\nayear=0\n");
            Ui.Sql("jundam.mdb", "insert into jundam (jyear, jban, jsubj) values (3, 2, '국어')");
            dravalio.schoolmaster.cloud_sisuhak_form.Form3 f3 = new dravalio.schoolmaster.cloud_sisuhak_form.Form3();
            Ui.Call(f3, "Form3_Load", null, System.EventArgs.Empty);
            Ui.Field<CheckedListBox>(f3, "checkedListBox1").SetItemChecked(0, true);
            // The specialist in 3-2 is refused without registration, and Ee_applydone stays false.
            Assert.Equal(new[] { "본 양식은 학교로 등록한 선생님만 이용가능합니다." }, Ui.Answering(DialogResult.OK, () => Ui.Click(f3, "button1_Click")));
            Assert.False(f3.Ee_applydone);

            // behind the registration: the class data of 3-2 as the download unzips it
            Directory.CreateDirectory("allban2/3_02");
            // The class folder is named by grade and two-digit class, 3_02.
            File.Copy("sj1.mdb", "allban2/3_02/sj1.mdb");
            File.Copy("sj2.mdb", "allban2/3_02/sj2.mdb");
            // Each triple is subject, grade and class. The class's 국 is copied into the local
            // table 3국_2.
            Assert.True((bool)Ui.Call(f3, "apply_damimdb", new List<string[]> { new[] { "국어", "3", "2" } }, "allban2"));
            Assert.Equal(new[] { "1/시 읽기|감상|10|1", "2/시 쓰기||12|2" }, lessons("sj1.mdb", "3국_2"));

            File.WriteAllText("usd.ini", "[login]\nayear=3\naban=2\n");
            dravalio.schoolmaster.cloud_sisuhak_form.Form4 f4 = new dravalio.schoolmaster.cloud_sisuhak_form.Form4 { Nomain = true };
            Ui.Field<CheckedListBox>(f4, "checkedListBox1").Items.Add("국어");
            Ui.Field<List<string>>(f4, "subjs").Add("국");
            Ui.Field<CheckedListBox>(f4, "checkedListBox1").SetItemChecked(0, true);
            // Fetching the registered class information fails and is reported, and Downloadok
            // stays false.
            Assert.Equal(new[] { "등록된 반 정보를 가져오는 데 실패했습니다.\r\n먼저 인터넷 연결을 확인해 주세요." }, Ui.Answering(DialogResult.OK, () => Ui.Click(f4, "button1_Click")));
            Assert.False(f4.Downloadok);

            // behind the registration: a specialist's data that takes 국어 in 3-2
            Directory.CreateDirectory("allban2/0_k");
            File.Copy("jundam.mdb", "allban2/0_k/jundam.mdb");
            // This copy already holds the 3국_2 written by apply_damimdb above, which is why the
            // update can mark its lessons.
            File.Copy("sj1.mdb", "allban2/0_k/sj1.mdb");
            Ui.Sql("allban2/0_k/sj1.mdb", "update [3국_2] set ssub = '전담 ' || ssub");
            Ui.Sql("sj1.mdb", "delete from 국");
            // The folder 0_x is never created, yet the call returns true and the local 국 takes the
            // specialist's 3국_2 lessons.
            Assert.True((bool)Ui.Call(f4, "apply_jundamdb", new List<string> { "국" }, new List<string> { "allban2/0_k", "allban2/0_x" }));
            Assert.Equal(new[] { "1/전담 시 읽기|감상|10|1", "2/전담 시 쓰기||12|2" }, lessons("sj1.mdb", "국"));
        }
    }
}
