/*
 * Checks many document codes of the printer. These cover calendars, event lists, hour sheets,
 * timetables and planned hours, plus a class list, save and PDF output, form-file lookup, merged
 * opinion and assessment pages, and default fonts. The constructor builds a grade-3 calendar of
 * three school days, 3.2, 3.3 and 9.1, with two events. It also builds a year timetable of ten
 * periods per day. Most tests call the print helper, which runs do_print into hwp/<code>.hwp and
 * returns the lines as field-tab-text pairs.
 */
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using AxHWPCONTROLLib;
using HWPCONTROLLib;
using dravalio.schoolmaster.sm_main;
using Xunit;
using printer = dravalio.schoolmaster.simple_hy.Form1;

namespace Tests
{
    /// <summary>Part 013: the document printer's builders, run through do_print as the form's Shown does.</summary>
    public class Part013Tests : InScratch
    {
        public Part013Tests()
        {
            Program.make_db();
            File.WriteAllText("usd.ini", "[login]\nayear=3\naban=2\n");
            File.WriteAllText("orid.ini", "[subj]\n3=국,수,창\n[subjlong]\n3=국어,수학,창체\n");
            // basesmmd holds the base dates by abase, and huhangsa holds the two events: 입학식 on
            // 3.2 for 국 and 학부모총회 on 3.3 with no subject.
            Ui.Sql("sm_md.mdb",
                "insert into basesmmd (abase, baseno, basemd) values ('1', 2, '3.2'), ('4', 185, '9.1'), ('7', 185, '9.1')",
                "insert into ypone (pm, pw, pd) values ('3', 1, '3.2~3.3')", "insert into yptwo (pm, pw, pd) values ('9', 25, '9.1~9.1')",
                "insert into sm_md_haksa (mdno, amd, ay, bcolor, atweek) values (2, '3.2', '월', '1', '1'), (3, '3.3', '화', '1', '1'), (185, '9.1', '화', '1', '25')",
                "insert into huhangsa (huno, sno, shmd, huchasi, huha, huyear, huweek, nayoung, yuil, husubj, y3) values (2, 1, '3.2', '0', '4', '3', '1', '입학식', '월', '국', '1'), " +
                "(3, 2, '3.3', '', '6', '3', '1', '학부모총회', '화', '', '1')");
            Ui.Sql("year_table.mdb", "insert into time_table (u1, st2) values ('2', 21)");
            // ano runs from 1 to 30, ten per day, and anow repeats it.
            int ano = 1;
            foreach (string day in new[] { "3.2/월/1", "3.3/화/1", "9.1/화/25" })
            {
                string[] d = day.Split('/');
                // Period 0 is 국 and period 1 is 수, both with ailsu '1'; periods 2 to 9 get ailsu
                // '9' and an empty subject. For example, day 3.3 period 1 becomes ano 12 with
                // achasi '1', ailsu '1', 수 and week 1.
                for (int p = 0; p < 10; p++, ano++)
                    Ui.Sql("year_table.mdb", "insert into year_table (ano, adate, aday, achasi, ailsu, asubj, aweekt, anow) values (" + ano + ", '" + d[0] + "', '" + d[1] + "', '" + p + "', '" +
                        (p < 2 ? "1', '" + (p == 0 ? "국" : "수") : "9', '") + "', '" + d[2] + "', '" + ano + "')");
            }
        }

        /// <summary>Builds the code's document as the start does and returns the written file's lines.</summary>
        private static string[] print(string code, string term, string arg1 = "", params string[] rows)
        {
            // arg1 defaults to empty and rows to none, so most tests pass only the code and the
            // term.
            printer f = new printer(code, "3") { Pjj_arg_hakgi = term, Pjj_arg1 = arg1, Pjj_list_arg1 = new List<string>(rows), Edit_savefilename = "hwp/" + code + ".hwp" };
            f.do_print();
            return File.ReadAllLines("hwp/" + code + ".hwp");
        }

        [Fact]
        public void CalendarsHoldTheMonthsEventsAndTheDays()
        {
            // The March line lists each event as ∎ day(weekday) name, in date order.
            Assert.Contains("#$13b\t∎2(월) 입학식 ∎3(화) 학부모총회", print("xhakc1", "1"));
            string[] days = print("xhaks", "1");
            Assert.Contains("\t 2 (월)", days);
            Assert.Contains("1_1\t∎입학식", days);
        }

        [Fact]
        public void EventListsHoldEachEventWithItsDateAndSubject()
        {
            string[] rows = print("vh4", "1");
            Assert.Contains("1_0\t3.2(월)", rows);
            Assert.Contains("4_0\t국", rows);
            Assert.Contains("0_0\t입학식", print("vh1", "1"));
        }

        [Fact]
        public void HoursSheetsCountTheWeeksLessonsAndTheAllClassesJobStopsAtRegistration()
        {
            // Each March day has two periods with ailsu '1', which matches the day count of 2 and
            // the total of 4.
            string[] week = print("ssiy", "1");
            Assert.Contains("2_0\t3.2~3.3", week);
            Assert.Contains("3_0\t2", week);
            Assert.Contains("9_0\t4", week);
            Assert.Contains("2_0\t3.2~3.3", print("ssi", "1"));
            // Dialogs records each message box shown while the job runs and answers it with OK.
            List<string> shown = Part002Tests.Dialogs(() => new printer("ssiall", "3").do_print(), null, DialogResult.OK);
            Assert.Equal(new[] { "본 양식은 학교로 등록한 선생님만 이용가능합니다." }, shown);
        }

        [Fact]
        public void HoursByWeekdayLeaveOutSundayRowsOfTheYearTimetable()
        {
            // Term 2's base date moves to 9.6 so that the Sunday row added below falls inside the
            // term.
            Ui.Sql("sm_md.mdb", "update basesmmd set basemd = '9.6' where abase = '7'");
            // Shifting ano above 20 up by one frees 21 for a Sunday 3.8 row; the old 21 to 30
            // become 22 to 31 and a Sunday 9.6 row takes 32.
            Ui.Sql("year_table.mdb", "update year_table set ano = ano + 1 where ano > 20",
                "insert into year_table (ano, adate, aday, achasi, ailsu, asubj, aweekt, anow) values (21, '3.8', '일', '0', '1', '국', '1', '21'), (32, '9.6', '일', '9', '1', '국', '25', '32')");
            string[] one = print("ssiy", "1");
            Assert.Contains("3_0\t2", one);
            Assert.Contains("9_0\t4", one);
            // In term 2 only 9.1, a Tuesday, is left, so its 2 lessons show in the Tuesday column
            // and as the total.
            string[] two = print("ssiy", "2");
            Assert.Contains("4_0\t2", two);
            Assert.Contains("9_0\t2", two);
        }

        [Fact]
        public void TimetablesPutEachPeriodInItsDayAndEachRoomInItsSlot()
        {
            // Period 0's 국 and period 1's 수 fill consecutive rows of the first day.
            string[] year = print("ytime", "1");
            Assert.Contains("3_0\t국", year);
            Assert.Contains("4_0\t수", year);
            Assert.Contains("9_0\t국", year);
            // tukbulsil is written as UTF-16 with ヲ and ム as separators. The room entry for 화 with
            // 2, 3 and 1 comes back as 과학실(3-1) in field 2_1.
            File.WriteAllText("tukbulsil", "과학실ヲ화_2_3_1ヲ1ム", System.Text.Encoding.Unicode);
            Assert.Contains("2_1\t과학실(3-1)", print("xbtimet", "1"));
        }

        [Fact]
        public void TimetablesByBaseWeekDateAndSpecialistAndAnEmptyYearClosesTheForm()
        {
            // The short names in time_table's cells are printed through subjlong, so 국 becomes 국어
            // and 수 becomes 수학.
            Ui.Sql("year_table.mdb", "insert into time_table (u1, a0, b1) values ('1', '국', '수')");
            string[] btime = print("xbtime", "1");
            Assert.Contains("1_0\t국어", btime);
            Assert.Contains("2_1\t수학", btime);
            string[] days = print("ytime_dt", "1");
            Assert.Contains("0_0\t3.2(월)", days);
            Assert.Contains("1_0\t국", days);
            Assert.Contains("7_1\t학부모총회", days);
            // The second entry adds a specialist with two slots, each tagged 영어 and separated by
            // レ.
            File.WriteAllText("tukbulsil", "과학실ヲ화_2_3_1ヲ1ム김영어ヲ월_2_3_2_영어レ수_1_4_1_영어ヲ1", System.Text.Encoding.Unicode);
            string[] jundam = print("btimetj3", "1");
            Assert.Contains("1_0\t2교시 3-2(영어)", jundam);
            Assert.Contains("7_0\t2", jundam);

            // With year_table emptied, xt1 shows one message and writes no file.
            Ui.Sql("year_table.mdb", "delete from year_table");
            List<string> shown = Part002Tests.Dialogs(() => new printer("xt1", "3") { Edit_savefilename = "hwp/xt1.hwp" }.do_print(), null, DialogResult.OK);
            Assert.Equal(new[] { "연간시간표가 작성되지 않아서 출력할 수 없습니다." }, shown);
            Assert.False(File.Exists("hwp/xt1.hwp"));
        }

        [Fact]
        public void HoursSumTheWeeksLessonsTheMonthsDaysAndThePlannedHours()
        {
            // Ten subjects make the hours table wide enough to reach column 16.
            File.WriteAllText("orid.ini", "[subj]\n3=국,사,도,수,과,체,음,미,영,창\n[subjlong]\n3=국어,사회,도덕,수학,과학,체육,음악,미술,영어,창체\n");
            string[] nu = print("ssin1", "1");
            Assert.Contains("3_0\t2", nu);
            Assert.Contains("6_0\t2", nu);
            Assert.Contains("16_0\t4", nu);
            string[] month = print("milsu", "1");
            Assert.Contains("1_0\t2", month);
            // gsisup3 gives 국어 102 and 100 hours in the two terms, hakja3's AA rows get 10 and 12,
            // and changche_d3 adds the 자율 activity.
            Ui.Sql("gsisup.mdb", "insert into gsisup3 (gnum, gsub, gyear, ghakgi, gsisuin) values (1, '국어', '3', '1', 102), (2, '국어', '3', '2', 100)",
                "update hakja3 set nn = '10' where jj = 'AA' and sp1 = '0'", "update hakja3 set nn = '12' where jj = 'AA' and sp1 = '1'", "insert into changche_d3 (sno, joung, y1, y2) values (1, '자율', 20, 21)");
            string[] plan = print("xsp8c3", "1", "8");
            Assert.Contains("3_0\t202", plan);
            Assert.Contains("\t 자율", plan);
            // The total 224 equals 국어's 202 plus the AA values 10 and 12.
            Assert.Contains("3_12\t224", plan);
        }

        [Fact]
        public void ClassListCountsStudentsOfEachFormerClass()
        {
            // Three pupils: two from former class 1 (one 남, one 여) and one 여 from former class 2,
            // two of them with a note.
            Ui.Sql("gipil.mdb", "insert into ban (bpre, bpri, bsex, bbigo) values ('1', '1', '남', '기초수급'), ('1', '2', '여', ''), ('2', '1', '여', '학습부진')");
            string[] rows = print("xbpt", "1");
            Assert.Contains("1_0\t1", rows);
            Assert.Contains("3_0\t2", rows);
            Assert.Contains("4_0\t1", rows);
            Assert.Contains("6_1\t1", rows);
        }

        [Fact]
        public void SaveAndPdfWriteTheDocumentThroughTheSaveDialog()
        {
            printer f = new printer("vh1", "3");
            f.do_print();
            // The save and PDF buttons write to the path the save dialog returns, which Dialogs
            // supplies.
            Part002Tests.Dialogs(() => Ui.Click(f, "button_save_Click"), Path.Combine(dir, "a.hwp"), DialogResult.OK);
            Assert.Contains("0_0\t입학식", File.ReadAllLines("a.hwp"));
            Part002Tests.Dialogs(() => Ui.Click(f, "button_pdf_Click"), Path.Combine(dir, "a.pdf"), DialogResult.OK);
            Assert.True(File.Exists("a.pdf"));
        }

        [Fact]
        public void EachCodeNamesItsFormFileAndTitle()
        {
            printer f = new printer(1) { Pjj = "ytime" };
            // The method fills its last three arguments by reference; through reflection, the new
            // values come back in this args array.
            object[] args = { "3", "1", false, null, null, null, null };
            Ui.Call(f, "get_yid_dbfile_name_by_pjj", args);
            // For ytime, term 1 yields the form id, the form file name and the title, writes
            // hdb/ytime and sets Savefilename_come to the title.
            Assert.Equal(new object[] { "$#gt_ytime^1", "ytime", "연간시간표_1학기" }, new[] { args[4], args[5], args[6] });
            Assert.True(File.Exists("hdb/ytime"));
            Assert.Equal("연간시간표_1학기", f.Savefilename_come);
            f.Pjj = "xsp8c";
            // xsp8c yields three empty strings, so a code without a form entry clears the outputs.
            Ui.Call(f, "get_yid_dbfile_name_by_pjj", args);
            Assert.Equal(new object[] { "", "", "" }, new[] { args[4], args[5], args[6] });
        }

        [Fact]
        public void OpinionSheetsAndAssessmentResultsMergeOnePagePerPupilOrSubject()
        {
            Ui.Sql("bname.mdb", "alter table ban add column 국어1 text", "alter table ban add column 종합1 text",
                "insert into ban (bno, bname, 국어1, 종합1) values (1, '김하나', '시를 읽음', '성실함'), (2, '이두리', '글씨가 바름', '친절함')");
            // Each pupil page takes the 국어1 text with a full stop added.
            new printer().save_subjmal2("1", new[] { "국어" }, "2,1", "종합의견", "a.hwp");
            Assert.Equal(new[] { "1_0\t시를 읽음.", "1_0\t글씨가 바름." }, System.Array.FindAll(File.ReadAllLines("a.hwp"), l => l.StartsWith("1_0")));
            // Only pupil 2 is asked for, so the single page carries that pupil's 종합1 text.
            new printer().save_subjmal3("1", new[] { "국어" }, "2", "성취수준", "2025. 7. 18.", "b.hwp");
            Assert.Contains("$$0\t친절함.", File.ReadAllLines("b.hwp"));

            Ui.Sql("suh_s.mdb", "create table 국어 as select * from ex where 0", "insert into 국어 (sno, ahak, anae) values (1, '1', '낭송'), (2, '2', '감상')");
            // Only the term-1 row gets a page named 국어-1, and the term-2 row makes no page. The
            // pupil names from bname.mdb fill the list on each page.
            new printer().p_suh_result_subj_hap(new List<string> { "국어" }, "1", "c.hwp");
            string[] c = File.ReadAllLines("c.hwp");
            Assert.Contains("pn0\t국어-1", c);
            Assert.Contains("#p0_1\t낭송", c);
            Assert.DoesNotContain("pn1\t국어-2", c);
            Assert.Contains("1_1\t이두리", c);
        }

        [Fact]
        public void DefaultFontsComeFromPrinthmlIniUnlessTurnedOff()
        {
            // Font names and heights are separated by ロ, and this call sets 라, the fourth name, as
            // the Hangul face.
            File.WriteAllText("printhml.ini", "[gyangsic]\ngfont=가ロ나ロ다ロ라ロ마ロ0ロ0\ngheight=10ロ10ロ10ロ10ロ10ロ0\n");
            AxHwpCtrl hwp = new AxHwpCtrl();
            Ui.Call(new printer(1), "set_printhml_font", true, false, true, false, hwp);
            Assert.Equal("라", ((DHwpParameterSet)hwp.CharShape).Item("FaceNameHangul"));

            // With notgibon=1 under [set], no face name is set at all.
            File.AppendAllText("printhml.ini", "[set]\nnotgibon=1\n");
            hwp = new AxHwpCtrl();
            Ui.Call(new printer(1), "set_printhml_font", true, false, true, false, hwp);
            Assert.Null(((DHwpParameterSet)hwp.CharShape).Item("FaceNameHangul"));
        }
    }
}
