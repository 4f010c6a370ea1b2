/*
 * Builds a small school year in scratch databases, drives the helpers that the progress-table
 * editors call, and checks the rows those helpers leave. xUnit runs the constructor anew for each
 * test: it marks where semester 2 starts, fills year_table with six dated slots and creates an
 * empty 국 table in both semester databases. korean puts lessons in, and lay places them on slots.
 * Dialogs open modally through run, where a lambda plays the user, and results are read back with
 * Ui.Rows as "a/b" strings.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Linq;
using System.Windows.Forms;
using dravalio.schoolmaster.inicls;
using dravalio.schoolmaster.sm_main;
using dravalio.schoolmaster.subj_tong;
using Xunit;

namespace Tests
{
    /// <summary>The classes of other parts that the progress-table editors (003, 006) call to edit their data.</summary>
    public class EditingHelperTests : InScratch
    {
        /// <summary>
        /// Semester 1: 3.15(월) 1교시 국 1151, 2교시 수 1152; 3.16(화) 국 1161, 1162 (week 1); 3.23(월) 국 1231 (week 2).
        /// Semester 2 (from ano 100): 9.1(화) 국 2011 (week 20). Table 국 in both semesters.
        /// </summary>
        public EditingHelperTests()
        {
            // Runs first, because every insert below targets tables this call is relied on to have
            // created in the scratch folder.
            Program.make_db();
            // st2 100 is the first ano of semester 2, which is why the 9.1 slot gets ano 100 and
            // pop_change_mmdd is given Ee_load_db_st2 "100".
            Ui.Sql("year_table.mdb", "insert into time_table (u1, st2) values ('2', 100)");
            // Each entry holds ano, date, weekday, zero-based period, slot code, subject and week.
            // For example, "2,3.15,월,1,1152,수,1" is period 2 of 3.15, taught as 수 in week 1. A
            // lesson's sgno stores the slot code anow.
            foreach (string r in new[] { "1,3.15,월,0,1151,국,1", "2,3.15,월,1,1152,수,1", "3,3.16,화,0,1161,국,1", "4,3.16,화,1,1162,국,1",
                "5,3.23,월,0,1231,국,2", "100,9.1,화,0,2011,국,20" })
            {
                string[] c = r.Split(',');
                // ailsu is always '1'. The values go straight into the SQL text, which works only
                // because none of them contains a quote.
                Ui.Sql("year_table.mdb", "insert into year_table (ano, adate, aday, achasi, anow, asubj, ailsu, aweekt) values (" + c[0] + ", '" + c[1] + "', '" +
                    c[2] + "', '" + c[3] + "', '" + c[4] + "', '" + c[5] + "', '1', '" + c[6] + "')");
            }
            // Both semester databases get the same 국 columns: sno orders the lessons, sgno ties a
            // lesson to a slot and aweekt holds its week.
            foreach (string db in new[] { "sj1.mdb", "sj2.mdb" })
                Ui.Sql(db, "create table 국 (sno number, sdan text, ssub text, scs text, sct text, sgs text, sgt text, sjun text, stjun text, sp_t text, sp3 text, ayoung text, sgno text, aweekt text, sp_i text, sp1 text, sno2 integer primary key autoincrement)");
        }

        private static void korean(string db, params string[] ssub)
        {
            // Lessons get sno 1, 2, 3… in argument order, all in unit 'U' and with an empty sgno,
            // so none sits on a slot until a helper places it.
            for (int i = 0; i < ssub.Length; i++) Ui.Sql(db, "insert into 국 (sno, sdan, ssub, sgno) values (" + (i + 1) + ", 'U', '" + ssub[i] + "', '')");
        }

        /// <summary>Lays semester 1's 국 lessons on their slots, as the editors do through set_jucha_aweekt2.</summary>
        private static void lay()
        {
            OleDbConnection sj = open("sj1.mdb"), yt = open("year_table.mdb");
            // The helper reads slots from year_table and writes each lesson's sgno into sj1.
            // Lessons A, B, "B -2-" and C fill the 국 slots 1151, 1161, 1162 and 1231 in sno order.
            // Slot 1152 is skipped because it is 수.
            new dravalio.schoolmaster.set_jucha_aweekt2.Form1("1").set_jucha_jindo_new_subj("1", "국", yt, sj);
            sj.Close(); yt.Close();
        }

        /// <summary>Lessons of 국 in sno order as "ssub/sgno".</summary>
        private static List<string> lessons(string db)
        {
            return Ui.Rows(db, "select ssub, sgno from 국 order by sno");
        }

        private static OleDbConnection open(string db)
        {
            OleDbConnection con = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + db);
            con.Open();
            return con;
        }

        /// <summary>Shows the dialog; once it is on screen, act plays the user's part.</summary>
        private static DialogResult run(Form f, Action act)
        {
            // Shown fires once ShowDialog has the form on screen, so act sees loaded controls. If
            // act leaves DialogResult at None, the form is closed so that ShowDialog returns
            // instead of waiting; a modal form closed this way reports Cancel.
            f.Shown += (s, e) => { act(); if (f.DialogResult == DialogResult.None) f.Close(); };
            return f.ShowDialog();
        }

        [Fact]
        public void ALessonMovesToTheDateAndPeriodPickedAndItsContinuedPeriodsAreRenumbered()
        {
            korean("sj1.mdb", "A", "B", "B -2-", "C");
            lay();
            Assert.Equal(new[] { "A/1151", "B/1161", "B -2-/1162", "C/1231" }, lessons("sj1.mdb"));

            pop_change_mmdd pcm = new pop_change_mmdd { Ee_load_db_hakgi = "1", Ee_load_db_sub = "국어", Ee_load_db_sgno = "1162", Ee_load_db_st2 = "100", Ee_load_db_mmdd = "3.16(화)-2" };
            Assert.Equal(DialogResult.OK, run(pcm, () =>
            {
                // The dialog opens on the lesson's own date, and the period list marks the
                // lesson's current period with "◀ 지금".
                Assert.Equal("3.16(화)", Ui.Field<ListBox>(pcm, "listBox1").SelectedItem);
                Assert.Equal(new[] { "1교시 국", "2교시 국  ◀ 지금" }, Ui.Field<ListBox>(pcm, "listBox2").Items.Cast<string>());
                // Picking the first date and first period (3.15, period 1) makes the dialog return
                // slot 1151 and the short name 국, even though it was loaded with 국어.
                Ui.Field<ListBox>(pcm, "listBox1").SelectedIndex = 0;
                Ui.Field<ListBox>(pcm, "listBox2").SelectedIndex = 0;
                Ui.Click(pcm, "button1_Click");
            }));
            Assert.Equal("1151", pcm.Sgnook);
            Assert.Equal("국", pcm.Subjar);

            // As 003's do_drag_move_mmdd does for two slots of one subject.
            OleDbConnection sj = open("sj1.mdb"), yt = open("year_table.mdb");
            popup_subj_edit pse = new popup_subj_edit(1);
            // These three calls run in the drag handler's order: reorder the 국 rows, place every 국
            // lesson on its slot again, then renumber continued periods for the two slots'
            // subjects "국,국".
            pse.move_selected_row_sj("3", "1", "국", "", true, sj);
            new dravalio.schoolmaster.apply_alldata.Form1("1").set_jucha_jindo_new_subj("1", "국", yt, sj);
            pse.setting_con_chasi_fix("국,국", "", sj);
            sj.Close(); yt.Close();
            // B now comes first on 1151 and A moves down to 1161, while "B -2-" and C keep their
            // slots.
            Assert.Equal(new[] { "B/1151", "A/1161", "B -2-/1162", "C/1231" }, lessons("sj1.mdb"));
        }

        [Fact]
        public void WeekNumbersFollowTheSubjectSlotsInOneOrBothSemesters()
        {
            korean("sj1.mdb", "A", "B", "C", "D");
            korean("sj2.mdb", "X");
            OleDbConnection sj = open("sj1.mdb");
            // Works on one semester through the given connection. sj1's lessons take 1151, 1161
            // and 1162 in week 1 and 1231 in week 2; sj2 stays unplaced ("/").
            dravalio.schoolmaster.set_jucha_aweekt2.Class1.set_jucha2_hakgi("국", "", "1", sj);
            sj.Close();
            Assert.Equal(new[] { "1151/1", "1161/1", "1162/1", "1231/2" }, Ui.Rows("sj1.mdb", "select sgno, aweekt from 국 order by sno"));
            Assert.Equal(new[] { "/" }, Ui.Rows("sj2.mdb", "select sgno, aweekt from 국"));

            // Without a connection it covers both semesters, so X lands on semester 2's only slot,
            // 2011, in week 20.
            dravalio.schoolmaster.set_jucha_aweekt2.Class1.set_jucha2("국", "");
            Assert.Equal(new[] { "2011/20" }, Ui.Rows("sj2.mdb", "select sgno, aweekt from 국"));
        }

        [Fact]
        public void KoreanPeriodsAreRenumberedWithinEachUnit()
        {
            // Units are grouped by sdan, not by position, so sno 1 and 3 of '1. 봄' become 1/2 and
            // 2/2 around '2. 여름' at 1/1. The stale 5/9 is overwritten.
            Ui.Sql("sj1.mdb", "insert into 국 (sno, sdan, scs, sct) values (1, '1. 봄', '5', '9'), (2, '2. 여름', '', ''), (3, '1. 봄', '1', '1')");
            Ui.Sql("sj2.mdb", "insert into 국 (sno, sdan) values (1, '3. 가을')");

            new dravalio.schoolmaster.apply_guksun.Class1().set_chasi_all();

            Assert.Equal(new[] { "1/2", "1/1", "2/2" }, Ui.Rows("sj1.mdb", "select scs, sct from 국 order by sno"));
            Assert.Equal(new[] { "1/1" }, Ui.Rows("sj2.mdb", "select scs, sct from 국"));
        }

        [Fact]
        public void ChangeNotesOfEventHoursAreClearedForTheSubjectOrAll()
        {
            // Rows 1 and 2 name 국, alone or inside '수,국'. Row 3 names only 수 and must keep its
            // note.
            Ui.Sql("sm_md.mdb", "insert into hangsasubj (ano, ahmd, huchasi, huyear, ahsubj, w_nae) values (1, '3.15', '0', '3', '국', '시 낭송'), (2, '3.16', '1', '3,4', '수,국', '도형'), (3, '3.16', '2', '3', '수', '측정')");
            Ui.Sql("sm_md.mdb", "insert into hangsasubj_j (ano, ahmd, ahchasi, ahsubj, w_nae) values (1, '3.15', '0', '과학', '실험')");
            IniControl.setIni(@".\usd.ini", "login", "ayear", "3");

            // With ayear 3, clearing touches only hangsasubj. Subject 국 clears both rows that list
            // it, and an empty subject then clears every row.
            new Form_haksa(1).jindo_dell_wnae("", "", "", "국");
            Assert.Equal(new[] { "1/", "2/", "3/측정" }, Ui.Rows("sm_md.mdb", "select ano, w_nae from hangsasubj order by ano"));
            new Form_haksa(1).jindo_dell_wnae("", "", "", "");
            Assert.Equal(new[] { "1/", "2/", "3/" }, Ui.Rows("sm_md.mdb", "select ano, w_nae from hangsasubj order by ano"));
            Assert.Equal(new[] { "1/실험" }, Ui.Rows("sm_md.mdb", "select ano, w_nae from hangsasubj_j"));

            // With ayear 0 the target becomes hangsasubj_j, where the short name 과 clears the row
            // whose ahsubj is 과학.
            IniControl.setIni(@".\usd.ini", "login", "ayear", "0");
            new Form_haksa(1).jindo_dell_wnae("", "", "", "과");
            Assert.Equal(new[] { "1/" }, Ui.Rows("sm_md.mdb", "select ano, w_nae from hangsasubj_j"));
        }

        [Fact]
        public void TopicItemsPinTheirLessonsAndAnItemTakenOutGoesBackToTheSubject()
        {
            korean("sj1.mdb", "A", "B", "C");
            // Item seno 5 pins lesson C of 국 to slot 1151. Item 6 belongs to 수 and must survive
            // everything below.
            Ui.Sql("sj1.mdb", "insert into tongnae (ano, seno, sgno, subj, sdan, ssub) values (1, 5, '1151', '국', 'U', 'C'), (1, 6, '1152', '수', 'V', 'D')");
            popup_subj_edit pse = new popup_subj_edit(1);

            // C goes on 1151 and records seno 5 in sp_i. The unpinned A and B then fill 1161 and
            // 1162 in sno order.
            pse.fix_jujaetong_subj_jindo_new("1", "", false);
            Assert.Equal(new[] { "C/1151", "A/1161", "B/1162" }, lessons("sj1.mdb"));
            Assert.Equal(new[] { "C/5" }, Ui.Rows("sj1.mdb", "select ssub, sp_i from 국 where sp_i is not null"));

            // Taking item 5 out deletes its tongnae row and clears sp_i on its lesson.
            pse.outlist_jujae("", "5", false, false, "1");
            Assert.Equal(new[] { "6/수" }, Ui.Rows("sj1.mdb", "select seno, subj from tongnae"));
            Assert.Empty(Ui.Rows("sj1.mdb", "select ssub, sp_i from 국 where sp_i is not null"));
        }

        [Fact]
        public void AllSubjectEditorSavesTheChangedContentOfASlotsLesson()
        {
            korean("sj1.mdb", "A", "B");
            lay();
            // Slot 1162 has no 국 lesson once A and B are placed, so the editor shows this event
            // row there instead.
            Ui.Sql("sj1.mdb", "insert into 행 (sno, subj, sub, sgno) values (1, '국', '운동회', '1162')");
            popup_subj_edit pse = new popup_subj_edit("전과목 진도표 편집", "", "1") { Ee_subjedit_all = true };

            Assert.Equal(DialogResult.OK, run(pse, () =>
            {
                DataGridView g = Ui.Field<DataGridView>(pse, "dataGridView1");
                // The grid has one row per slot in date order: date, 1-based period, subject,
                // unit, content. Slots 1152 and 1231 are blank because nothing is placed on them.
                Assert.Equal(new[] { "3.15(월) 1 국 U A", "3.15(월) 2 수  ", "3.16(화) 1 국 U B", "3.16(화) 2 국 <행사> 운동회", "3.23(월) 1 국  " },
                    g.Rows.Cast<DataGridViewRow>().Select(r => string.Join(" ", r.Cells.Cast<DataGridViewCell>().Select(c => c.Value))));
                // Row 2 is 3.16 period 1 (lesson B), and cell 4 is its content.
                g.Rows[2].Cells[4].Value = "B 고침";
                Ui.Click(pse, "button1_Click");
            }));
            Assert.True(pse.Ee_changed);
            Assert.Equal(new[] { "A/1151", "B 고침/1161" }, lessons("sj1.mdb"));
        }

        [Fact]
        public void UpdateReplacesTheChosenSubjectsWithTheirMasterTables()
        {
            // The ini lists 국, 수 and 창 for grade 3, yet the dialog below offers only 국어 and 수학.
            IniControl.setIni(@".\orid.ini", "subj", "3", "국,수,창");
            korean("sj1.mdb", "옛 진도");
            foreach (string h in new[] { "1", "2" })
                Ui.Sql("sjall" + h + ".mdb", "create table 3국 (sno number, sdan text, ssub text, sgno text, sno2 integer)", "insert into 3국 (sno, sdan, ssub) values (1, 'U', '새 진도 " + h + "')");
            dravalio.schoolmaster.edjindoini.Form1 fm = new dravalio.schoolmaster.edjindoini.Form1("3", true);

            Assert.Equal(DialogResult.OK, run(fm, () =>
            {
                CheckedListBox list = Ui.Field<CheckedListBox>(fm, "checkedListBox1");
                Assert.Equal(new[] { "국어", "수학" }, list.Items.Cast<string>());
                list.SetItemChecked(0, true);
                Ui.Click(fm, "button1_Click");
            }));
            // Each replaced table is recorded as its full subject name and semester, joined by レ.
            Assert.Equal(new[] { "국어レ1", "국어レ2" }, fm.Ee_nae);
            // The old lesson is gone, and the master lesson arrives with an empty sgno, so it sits
            // on no slot.
            Assert.Equal(new[] { "새 진도 1/" }, lessons("sj1.mdb"));
            Assert.Equal(new[] { "새 진도 2/" }, lessons("sj2.mdb"));
        }

        [Fact]
        public void AnEventHourTakenForTheSubjectBecomesItsEventLessonAndReleasingItRemovesIt()
        {
            // ano 1 is grade 3 on 3.15 at zero-based period 1 (slot 1152). ano 2 falls in semester
            // 2 and ano 3 is for grade 5, so only ano 1 reaches the grid.
            Ui.Sql("sm_md.mdb", "insert into hangsasubj (ano, mdno, ahmd, huchasi, huyear, ahname, ahsubj, w_nae) values (1, 1, '3.15', '1', '3', '과학의 날', '', '탐구 발표'), (2, 2, '9.1', '0', '3', '개학식', '', ''), (3, 1, '3.16', '0', '5', '5학년 행사', '', '')");
            dravalio.schoolmaster.edit_hangsasubjform.Form1 ef = new dravalio.schoolmaster.edit_hangsasubjform.Form1("1", false, "3") { Selectsubj = "국어" };
            run(ef, () =>
            {
                DataGridView g = Ui.Field<DataGridView>(ef, "dataGridView1");
                Assert.Equal(1, g.Rows.Count);
                g.Rows[0].Cells[0].Value = true;
                Ui.Click(ef, "button1_Click");
            });
            Assert.True(ef.Ee_reload);
            // Taking the event adds a 행 row with the event name, its w_nae, slot 1152 and week 1.
            // It also turns slot 1152 in year_table from 수 into 국 and writes 국 into ahsubj.
            Assert.Equal(new[] { "국/과학의 날/탐구 발표/1152/1" }, Ui.Rows("sj1.mdb", "select subj, sub || '/' || nae || '/' || sgno || '/' || aweekt from 행"));
            Assert.Equal(new[] { "1152/국" }, Ui.Rows("year_table.mdb", "select anow, asubj from year_table where ano = 2"));
            Assert.Equal(new[] { "1/국" }, Ui.Rows("sm_md.mdb", "select ano, ahsubj from hangsasubj where ano = 1"));

            ef = new dravalio.schoolmaster.edit_hangsasubjform.Form1("1", false, "3") { Selectsubj = "국어" };
            run(ef, () =>
            {
                DataGridView g = Ui.Field<DataGridView>(ef, "dataGridView1");
                // A new form shows the taken event ticked. Unticking it and saving removes the 행
                // row and empties ahsubj.
                Assert.Equal(true, g.Rows[0].Cells[0].Value);
                g.Rows[0].Cells[0].Value = false;
                Ui.Click(ef, "button1_Click");
            });
            Assert.Empty(Ui.Rows("sj1.mdb", "select subj, sub from 행"));
            Assert.Equal(new[] { "1/" }, Ui.Rows("sm_md.mdb", "select ano, ahsubj from hangsasubj where ano = 1"));
        }

        [Fact]
        public void CumulativeRecordListsBothSemestersByDateCountsAreasAndShowsTheOwnerAgainOnClose()
        {
            // sno 3 has no sgno, so it must not be listed. 행's 봉 entry appears under the area
            // 봉사활동.
            Ui.Sql("sj1.mdb", "insert into 창 (sno, sgs, ssub, sgno) values (1, '동아리활동', '밴드', '1161'), (2, '자율활동', '입학', '1151'), (3, '자율활동', '칸 없음', '')");
            Ui.Sql("sj1.mdb", "insert into 행 (sno, subj, sub, nae, sgno) values (1, '봉', '봉사의 날', '', '1152')");
            Ui.Sql("sj2.mdb", "insert into 창 (sno, sgs, ssub, sgno) values (1, '진로활동', '직업 탐색', '2011')");
            Form owner = new Form();
            owner.Show();
            // The owner is shown and then hidden, so the test can see the record form make it
            // visible again on close.
            owner.Visible = false;
            dravalio.schoolmaster.changche_nuga.Form1 f = new dravalio.schoolmaster.changche_nuga.Form1 { Owner = owner };
            f.Show();

            Assert.Equal(new[] { "1 3.15(월) 1 자율활동 입학", "1 3.15(월) 2 봉사활동 봉사의 날", "1 3.16(화) 1 동아리활동 밴드", "2 9.1(화) 1 진로활동 직업 탐색" },
                Ui.Field<DataGridView>(f, "dataGridView1").Rows.Cast<DataGridViewRow>().Select(r => string.Join(" ", r.Cells.Cast<DataGridViewCell>().Select(c => c.Value))));
            // Hours are counted per area in name order, one per listed row, followed by the total.
            Assert.Equal("동아리활동 1시간,  봉사활동 1시간,  자율활동 1시간,  진로활동 1시간  (모두 4시간)", Ui.Field<Label>(f, "label1").Text);
            f.Close();
            Assert.True(owner.Visible);
            owner.Dispose();
        }

        [Fact]
        public void OriginalTableViewSendsThePickedMasterLesson()
        {
            // Only sjall2 gets 3국, so the semester-2 view has rows and the semester-1 view has
            // none.
            Ui.Sql("sjall2.mdb", "create table 3국 (sno number, sdan text, ssub text, scs text, sct text, sgs text, sgt text, sjun text, stjun text, sp_t text, sp3 text, ayoung text)",
                "insert into 3국 values (1, 'U', 'A', '1', '2', '10', '', '', '', '', '', ''), (2, 'U', 'B', '2', '2', '12', '', '공책', '', '', '[4국01]', '')");
            dravalio.schoolmaster.edjindo2_form_gun.edjindo fm = new dravalio.schoolmaster.edjindo2_form_gun.edjindo("3", "국어", "2")
            {
                Ee_subjlist = new List<string> { "3학년_1학기_국어", "3학년_2학기_국어" },
                Ee_nowsubj = "3학년_2학기_국어"
            };
            List<string> sent = new List<string>();
            fm.FormSendEvent_sj += new dravalio.schoolmaster.edjindo2_form_gun.edjindo.FormSendDataHandler(o => sent.Add(o.ToString()));
            fm.Show();
            DataGridView g = Ui.Field<DataGridView>(fm, "dataGridView1");
            // The current cell picks the second row. The sent text is that row's twelve fields in
            // table order, joined by レ, with empty fields kept.
            g.CurrentCell = g.Rows[1].Cells[1];
            Ui.Click(fm, "button1_Click");
            Assert.Equal(new[] { "2レUレBレ2レ2レ12レレ공책レレレ[4국01]レ" }, sent);

            // Index 0 is the semester-1 entry. sjall1 has no 3국, so the grid empties and the label
            // reports it.
            Ui.Field<ComboBox>(fm, "comboBox1").SelectedIndex = 0;
            Assert.Equal(0, g.Rows.Count);
            Assert.Equal("원본 진도표(3국)가 없습니다.", Ui.Field<Label>(fm, "label1").Text);
            fm.Close();
        }

        [Fact]
        public void SchoolSharedTableKeepsItsRowsGradesAndHiddenFieldsAndANewRowIsForTheTeachersGrade()
        {
            Ui.Sql("changche_h.mdb", "insert into 자율활동 (sno, sun, sdan, ssub, sgs, y3, y_h) values (1, 1, '적응', '학교 둘러보기', '12', '1', '1')");
            IniControl.setIni(@".\tempset.ini", "set", "goga", "0");
            dravalio.schoolmaster.edjindo2_form3.edjindo f = new dravalio.schoolmaster.edjindo2_form3.edjindo { Ee_ayear = "4" };
            Assert.Equal(DialogResult.OK, run(f, () =>
            {
                Assert.Contains("자율활동", Ui.Field<ComboBox>(f, "comboBox1").Items.Cast<string>());
                Ui.Field<ComboBox>(f, "comboBox1").SelectedItem = "자율활동";
                DataGridView g = Ui.Field<DataGridView>(f, "dataGridView1");
                // The grade-4 teacher ticks y4, unticks y3 and adds a row that has only content.
                g.Rows[0].Cells["y4"].Value = true;
                g.Rows[0].Cells["y3"].Value = false;
                g.Rows[g.Rows.Add()].Cells["ssub"].Value = "새 활동";
                Ui.Click(f, "button1_Click");
            }));
            // The existing row keeps sgs 12 and y_h 1 and stores y3 as empty. The new row gets y4
            // 1 for the teacher's grade and y_h 0.
            Assert.Equal(new[] { "학교 둘러보기/12||1|||1", "새 활동/||1|||0" },
                Ui.Rows("changche_h.mdb", "select ssub, sgs || '|' || y3 || '|' || y4 || '|' || y5 || '|' || y6 || '|' || y_h from 자율활동 order by sno"));

            // goga 1 with goga2 국어 limits the combo box to that table. Opening the form without
            // edits adds no rows to it.
            IniControl.setIni(@".\tempset.ini", "set", "goga", "1");
            IniControl.setIni(@".\tempset.ini", "set", "goga2", "국어");
            f = new dravalio.schoolmaster.edjindo2_form3.edjindo { Ee_ayear = "4" };
            run(f, () => Assert.Equal(new[] { "국어" }, Ui.Field<ComboBox>(f, "comboBox1").Items.Cast<string>()));
            Assert.Empty(Ui.Rows("changche_h.mdb", "select sno, ssub from 국어"));
        }
    }
}
