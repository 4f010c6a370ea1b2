/*
 * Drives the monthly-events part (mhangsa) against the event store reached through web_hamsu_ss,
 * with a cloud server started in the scratch folder for each test and stopped on dispose. Events
 * are written straight to the store with rec and put, or through the form's add, edit, delete and
 * import handlers, and are then read back as raw separator-joined records with events. The form's
 * own school lookup leaves the school number empty, so part and shown set it to 126 by hand before
 * anything touches the store. The month-plan test reads the generated calendar file back as XML.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;
using dravalio.schoolmaster.sm_main;
using Xunit;
using mhangsa = dravalio.schoolmaster.ss_mhangsa.Form1;
using schedule = dravalio.schoolmaster.school_schedule.Form1;
using web = dravalio.web_hamsu_ss.Form1;

namespace Tests
{
    /// <summary>
    /// Part 005: the school's monthly events on the event store (web_hamsu_ss over the started cloud server stand-in).
    /// The school registration never answers, so the jobs run behind it with the school number set by hand.
    /// </summary>
    public class Part005Tests : InScratch
    {
        /// <summary>
        /// Writer tag matching the usd.ini login written in the constructor. Events the part writes
        /// are expected to carry it, and only events with it can be edited or deleted.
        /// </summary>
        private const string me = "김교사(3-2)";
        private readonly string store;

        public Part005Tests()
        {
            Program.make_db();
            File.WriteAllText("usd.ini", "[login]\naname=김교사\nayear=3\naban=2\n");
            // Attachment files are looked for under this folder, in chum/<year>/6/126.
            store = Path.Combine(dir, "cloud/store/");
            Ui.Cloud(dir, "start");
        }

        public override void Dispose()
        {
            Ui.Cloud(dir, "stop");
            base.Dispose();
        }

        /// <summary>An event as the part writes it: haksno 126, kind 행사, start and end from the dates.</summary>
        private static string rec(string name, string target, string dates, string print, string writer, string year = "2026", string chum = "")
        {
            // Fields are joined by レ with an empty first field, which the store fills with its own
            // running number. The attachment sits in field 12 and the year in field 16, followed
            // by start and end taken from the first and last comma-separated dates. Example:
            // "20261022,20261023" gives start 20261022 and end 20261023, and a single date gives
            // the same value twice. A range such as "20250520~20250522" has no comma, so the whole
            // range lands in both.
            return "レ126レ0レ" + name + "レレ" + target + "レ" + dates + "レ행사レレレ" + print + "レ" + writer + "レ" + chum + "レレレレ" + year
                + "レ" + dates.Split(',').First() + "レ" + dates.Split(',').Last() + "レレ";
        }

        private static string put(params string[] records)
        {
            // Returns the store's answer: the numbers given to the new records joined by commas,
            // or ロ when the server is down.
            return new web(1).ss_insert_iljung_webdb(records.ToList());
        }

        private static List<string> events(string year)
        {
            string w = new web(1).ss_select_iljung_from_webdb(year, "126", "0", "행사");
            // Records come back joined by ヲ. ロ means nothing was found and becomes an empty list
            // rather than a one-item list.
            return w == "ロ" ? new List<string>() : w.Split('ヲ').ToList();
        }

        /// <summary>The part as its outside callers make it; the registration lookup leaves the school number empty.</summary>
        private static mhangsa part()
        {
            mhangsa f = new mhangsa(1);
            // Checks the premise of the other tests: a form built with the argument 1 has no
            // school number yet.
            Assert.Equal("", f.Ee_haksno);
            f.Ee_haksno = "126";
            return f;
        }

        /// <summary>The form as the start shows it, with the school number set once it has loaded.</summary>
        private static DataGridView shown(mhangsa f)
        {
            // Subscribed before Show so the number is in place once Load runs. DoEvents then lets
            // pending window messages finish before the grid is read.
            f.Load += (s, e) => f.Ee_haksno = "126";
            f.Show();
            Application.DoEvents();
            return Ui.Field<DataGridView>(f, "dataGridView1");
        }

        private static List<string> column(DataGridView grid, string name)
        {
            // FormattedValue makes the assertions see the text as displayed, for instance the
            // weekday-formatted dates.
            return grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[name].FormattedValue.ToString()).ToList();
        }

        private static void select(DataGridView grid, params int[] rows)
        {
            grid.ClearSelection();
            foreach (int r in rows) grid.Rows[r].Selected = true;
        }

        /// <summary>Runs act; the add/edit dialog it opens gets the event name and its 확인 is clicked.</summary>
        private static void entering(string name, Action act)
        {
            // A Windows Forms timer ticks on the UI thread, so it keeps firing while act waits in
            // the dialog's message loop. It stops itself at the first visible dialog, so the name
            // is typed and 확인 clicked only once.
            Timer t = new Timer { Interval = 50 };
            t.Tick += (s, e) =>
            {
                Form f = Application.OpenForms.OfType<dravalio.schoolmaster.school_schedule.Form_add_injung>().FirstOrDefault(x => x.Visible);
                if (f == null) return;
                t.Stop();
                f.Controls.OfType<TextBox>().First().Text = name;
                f.Controls.OfType<Button>().First(b => b.Text == "확인").PerformClick();
            };
            t.Start();
            act();
            t.Dispose();
        }

        [Fact]
        public void StartShowsTheRegistrationMessageAndCloses()
        {
            // Built without an argument, the form runs its own registration check, which finds no
            // school, shows the message and disposes itself.
            mhangsa f = new mhangsa();
            Assert.Equal(new[] { "학교등록이 올바르게 되지 않았습니다." }, Ui.Answering(DialogResult.OK, () => { f.Show(); Application.DoEvents(); }));
            Assert.True(f.IsDisposed);
        }

        [Fact]
        public void ListIsSortedByStartAndOnlyTheWriterEditsOrDeletes()
        {
            // Put in out of date order, with one event by another writer whose print flag is 0, so
            // sorting, the ○ print mark and ownership are all exercised.
            put(rec("학예회", "", "20261022,20261023", "0", "박교사(1-1)"), rec("운동회", "전학년", "20260507", "1", me), rec("입학식", "1학년", "20260302", "1", me));
            mhangsa f = new mhangsa();
            DataGridView grid = shown(f);
            // Sorted by start date: 0302, 0507, 1022.
            Assert.Equal(new[] { "입학식", "운동회", "학예회" }, column(grid, "Column1"));
            Assert.Equal(new[] { "○", "○", "" }, column(grid, "Column3"));
            // Both days of the two-day event are listed with their weekdays; 2026-10-22 is a
            // Thursday.
            Assert.Equal("10.22(목), 10.23(금)", column(grid, "Column4")[2]);

            string refused = "본 글은 작성한 본인만 수정이나 삭제를 할 수 있습니다.";
            select(grid, 2);
            // Row 2 belongs to 박교사(1-1). Edit refuses at once, while delete first asks for
            // confirmation and refuses only after the Yes. The store still holds all three.
            Assert.Equal(new[] { refused }, Ui.Answering(DialogResult.OK, () => Ui.Call(f, "edit_mhangsa")));
            Assert.Equal(new[] { "선택한 항목을 삭제하겠습니까? ", refused }, Ui.Answering(DialogResult.Yes, () => Ui.Click(f, "button3_Click")));
            Assert.Equal(3, events("2026").Count);

            select(grid, 0, 1);
            // Both selected rows are this writer's, so one Yes removes them from the grid and from
            // the store together.
            Ui.Answering(DialogResult.Yes, () => Ui.Click(f, "button3_Click"));
            Assert.Equal(new[] { "학예회" }, column(grid, "Column1"));
            Assert.Single(events("2026"));
            f.Dispose();
        }

        [Fact]
        public void AddedEventIsStoredAndAnEditReplacesIt()
        {
            mhangsa f = new mhangsa();
            DataGridView grid = shown(f);
            entering("현장학습", () => Ui.Click(f, "button1_Click"));
            string today = DateTime.Today.ToString("yyyyMMdd");
            // The new event gets store number 1, target 전학년, today as its only date and as start
            // and end, print flag 1 and this writer.
            Assert.Equal(new[] { "1レ126レ0レ현장학습レレ전학년レ" + today + "レ행사レレレ1レ" + me + "レレレレレ2026レ" + today + "レ" + today + "レレ" }, events("2026"));
            Assert.Equal(new[] { "현장학습" }, column(grid, "Column1"));

            select(grid, 0);
            entering("현장체험학습", () => Ui.Call(f, "edit_mhangsa"));
            // Still one record, now numbered 2: the edit lands as a new store record and the old
            // one is gone.
            Assert.Equal(new[] { "2レ126レ0レ현장체험학습レレ전학년レ" + today + "レ행사レレレ1レ" + me + "レレレレレ2026レ" + today + "レ" + today + "レレ" }, events("2026"));
            Assert.Equal(new[] { "현장체험학습" }, column(grid, "Column1"));
            f.Dispose();
        }

        [Fact]
        public void CurriculumEventsAreImportedWithThisYearsDatesLeavingOutThoseAlreadyThere()
        {
            Assert.Equal(new[] { "교육과정행사가 설정된 것이 없습니다." }, Ui.Answering(DialogResult.OK, () => part().load_gy_hangsa(true)));

            // Four curriculum rows go in. 입학식 is already stored and 현장학습 is not imported either,
            // leaving the two reported.
            Ui.Sql("sm_md.mdb", "insert into huhangsa (huno, shmd, huha, huyear, nayoung) values " +
                "(2, '3.2', '4', '1', '입학식'), (3, '3.3', '6', '1,2,3,4,5,6', '학부모총회'), (300, '2.5', '6', '3,4', '졸업식'), (9, '3.9', '5', '1', '현장학습')");
            put(rec("입학식", "1학년", "20260302", "1", me));
            Assert.Equal("2개 행사를 추가했습니다.", Ui.Answering(DialogResult.OK, () => part().load_gy_hangsa(true)).Last());

            List<string> ev = events("2026");
            Assert.Equal(3, ev.Count);
            // The month.day 3.3 becomes 20260303, and a year list covering all six grades becomes
            // 전학년.
            Assert.Contains("レ126レ0レ학부모총회レレ전학년レ20260303レ행사レレレ1レ" + me + "レレレレレ2026レ20260303レ20260303レレ", ev[1]);
            // 2.5 falls in the following calendar year, 20270205, and the year list 3,4 becomes
            // 3학년,4학년.
            Assert.Contains("レ졸업식レレ3학년,4학년レ20270205レ", ev[2]);
        }

        [Fact]
        public void LastYearsEventsComeWithThisYearsDatesTheWriterAndCopiedAttachments()
        {
            Assert.Equal(new[] { "작년에 설정된 월간행사가 없습니다." }, Ui.Answering(DialogResult.OK, () => part().load_lastyear_mhangsa(true)));

            string other = "이교사(1-1)";
            put(rec("입학식", "1학년", "20250303", "1", other, "2025"), rec("운동회", "전학년", "20250507,20250508", "1", other, "2025", "comコ2025_126_01_poster"),
                rec("졸업식", "6학년", "20260212", "0", other, "2025"));
            // This year's 입학식 already exists, so only 운동회 and 졸업식 come across.
            put(rec("입학식", "1학년", "20260303", "1", me));
            Directory.CreateDirectory(store + "chum/2025/6/126");
            File.WriteAllText(store + "chum/2025/6/126/2025_126_01_poster", "poster");
            Assert.Equal("2개 행사를 추가했습니다.", Ui.Answering(DialogResult.OK, () => part().load_lastyear_mhangsa(true)).Last());

            List<string> ev = events("2026");
            Assert.Equal(3, ev.Count);
            // Dates move forward one year and the writer becomes this user. The attachment name
            // gets the new year plus an a and two digits, hence the pattern.
            Assert.Matches("^2レ126レ0レ운동회レレ전학년レ20260507,20260508レ행사レレレ1レ" + Regex.Escape(me) + "レcomコ2026_126_01a\\d\\d_posterレレレレ2026レ20260507レ20260508レレ$", ev[1]);
            Assert.Contains("レ졸업식レレ6학년レ20270212レ", ev[2]);
            // The attachment is copied under the new year's folder with the same content. Its file
            // name is exactly the one stored in field 12 after the コ.
            string copy = Directory.GetFiles(store + "chum/2026/6/126").Single();
            Assert.Equal(ev[1].Split('レ')[12].Split('コ')[1], Path.GetFileName(copy));
            Assert.Equal("poster", File.ReadAllText(copy));
        }

        [Fact]
        public void LastYearsEventOverADateRangeGetsThisYearsStartAndEnd()
        {
            put(rec("수학여행", "6학년", "20250520~20250522", "1", "이교사(1-1)", "2025"));
            Assert.Equal("1개 행사를 추가했습니다.", Ui.Answering(DialogResult.OK, () => part().load_lastyear_mhangsa(true)).Last());
            // Both ends of the ~ range move forward one year and become separate start and end
            // fields, unlike the fields rec wrote.
            Assert.Contains("レ수학여행レレ6학년レ20260520~20260522レ행사レレレ1レ" + me + "レレレレレ2026レ20260520レ20260522レレ", events("2026").Single());
        }

        [Fact]
        public void MonthPlanPutsThePrintedEventsOnTheirDays()
        {
            // 학부모상담 has print flag 0 and must stay off the plan. 개교기념일 is another writer's but is
            // printed.
            put(rec("운동회", "전학년", "20260506,20260507", "1", me), rec("학부모상담", "전학년", "20260512", "0", me), rec("개교기념일", "", "20260501", "1", "박교사(1-1)"));
            try { new schedule(1).print_month_plane_calender("202605", -1, "126", me); }
            catch (Win32Exception) { } // the word processor that would open the file is the host's

            XmlDocument doc = new XmlDocument();
            doc.Load("hwp/월간행사계획.hwp");
            // Each ROW becomes its cells joined by " | ", and each cell is the text of its CHAR
            // nodes joined by /.
            List<string> rows = doc.GetElementsByTagName("ROW").Cast<XmlNode>().Select(r => string.Join(" | ", r.SelectNodes("CELL").Cast<XmlNode>()
                .Select(c => string.Join("/", c.SelectNodes(".//CHAR").Cast<XmlNode>().Select(ch => ch.InnerText))))).ToList();
            // May 2026 starts on a Friday, so the first week row is blank up to 금. A two-day event
            // appears on each of its days.
            Assert.Equal(new[] { "일 | 월 | 화 | 수 | 목 | 금 | 토", " |  |  |  |  | 1/개교기념일 | 2", "3 | 4 | 5 | 6/운동회 | 7/운동회 | 8 | 9" }, rows.Take(3));
            // May has 31 days, so the sixth week holds only Sunday the 31st, giving a header and
            // six week rows.
            Assert.Equal("31 |  |  |  |  |  | ", rows[6]);
            Assert.Equal(7, rows.Count);
            Assert.DoesNotContain("학부모상담", doc.OuterXml);
            Assert.Contains("2026년 5월 월간 행사", doc.OuterXml);
        }

        [Fact]
        public void DatesAreShownWithTheirWeekdays()
        {
            mhangsa f = part();
            Assert.Equal("03.02(월), 03.05(목)", f.conv_yymmdd_view("20260302,20260305"));
            Assert.Equal("매일", f.conv_yymmdd_view(""));
            // A part that is not a full yyyyMMdd date makes the whole result empty, not just that
            // part.
            Assert.Equal("", f.conv_yymmdd_view("20260302,2026"));
        }

        [Fact]
        public void StoreNumbersTheEventsAndAStoppedServerAnswersRo()
        {
            // Numbers keep running across calls: the second put continues at 3.
            Assert.Equal("1,2", put(rec("입학식", "1학년", "20260302", "1", me), rec("운동회", "", "20260507", "1", me)));
            Assert.Equal("3", put(rec("졸업식", "6학년", "20270212", "1", me)));

            Ui.Cloud(dir, "stop");
            // With the server stopped, both reading and writing answer ロ rather than throwing.
            Assert.Equal("ロ", new web(1).ss_select_iljung_from_webdb("2026", "126", "0", "행사"));
            Assert.Equal("ロ", put(rec("학예회", "", "20261022", "1", me)));
        }
    }
}
