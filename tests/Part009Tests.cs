/*
 * Drives the curriculum-hours plan form for grade 3 on a gsisup.mdb built by the constructor, with
 * the same file copied into the user folder kim. Each subject row gets four boxes, t1 to t108 in
 * gnum order, and each box stores its 17-week hours alongside its 16-, 17- and 18-week values.
 * Standards per grade group, 창체 area hours and concentration markers are seeded too. Tests type
 * into boxes and raise their Leave handlers, and click buttons and menu items through the Ui
 * helpers. They then check label texts and colours, and the stored values in gsisup3, changche_d3,
 * hakja3, gijun and gect.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using dravalio.schoolmaster.gosisupun;
using dravalio.schoolmaster.sm_main;
using Xunit;
using Plan = dravalio.schoolmaster.gosisupun.Form1;

namespace Tests
{
    /// <summary>The curriculum-hours plan (part 009) on a gsisup.mdb put in by hand: standard 17 weeks, grade 3 first.</summary>
    public class Part009Tests : InScratch
    {
        // subject, band, hours a week; one row of four boxes (t1..t108) each, in gnum order
        private static readonly string[] rows = { "국어,1,7", "국어,3,6", "국어,5,6", "사회,3,2", "사회,5,3", "도덕,3,1", "도덕,5,1",
            "수학,1,4", "수학,3,4", "수학,5,4", "과학,3,3", "과학,5,3", "실과,5,2", "체육,3,3", "체육,5,3", "음악,3,2", "음악,5,2",
            "미술,3,2", "미술,5,2", "영어,3,2", "영어,5,3", "바른생활,1,2", "슬기로운생활,1,3", "즐거운생활,1,6", "창체,1,3", "창체,3,3", "창체,5,3" };

        public Part009Tests()
        {
            Program.make_db();
            File.WriteAllText("usd.ini", "[login]\r\nuser=kim\r\nayear=3\r\nahak=hanbit\r\n");
            Directory.CreateDirectory("kim");
            List<string> sql = new List<string>();
            for (int r = 0; r < rows.Length; r++)
            {
                string[] v = rows[r].Split(',');
                int band = int.Parse(v[1]), w = int.Parse(v[2]);
                for (int c = 0; c < 4; c++)
                {
                    // The gnum is r*4+c+1, the grade band plus c/2 and the semester c%2+1: boxes 0
                    // and 1 are the band's grade, boxes 2 and 3 the next grade. Example: 국어,3,6 is
                    // row 1, so t5 is grade 3 semester 1 with 6*17 = 102, and 96, 102 and 108 for
                    // 16, 17 and 18 weeks.
                    int n = r * 4 + c + 1;
                    // The same rows go into gsisup7, gsisup3 and gsisup4.
                    foreach (string t in new[] { "gsisup7", "gsisup3", "gsisup4" })
                        sql.Add("insert into " + t + " values (" + n + ", '" + v[0] + "', '" + (band + c / 2) + "', '" + (c % 2 + 1) + "', "
                            + w * 17 + ", 't" + n + "', " + w * 16 + ", " + w * 17 + ", " + w * 18 + ")");
                }
            }
            // grade 3's standards: 국어 408, 사회/도덕 204, 수학 272, 과학 204, 체육 204, 음악/미술 272, 영어 136, 창체 204, all 1904
            int[][] std = { new[] { 3, 408 }, new[] { 7, 204 }, new[] { 13, 272 }, new[] { 17, 204 }, new[] { 21, 204 }, new[] { 25, 272 },
                new[] { 29, 136 }, new[] { 41, 204 }, new[] { 47, 1904 } };
            foreach (int[] s in std)
            {
                // Each standard goes in twice with the same hours: under its id for grade 3 and
                // under id+1 for grade 4.
                sql.Add("insert into gijunsisu values (" + s[0] + ", '3', '', " + s[1] + ")");
                sql.Add("insert into gijunsisu values (" + (s[0] + 1) + ", '4', '', " + s[1] + ")");
            }
            string[] areas = { "자율,20", "동아리,17", "봉사,0", "진로,14", "안전,0" };
            for (int i = 0; i < 5; i++)
            {
                string[] a = areas[i].Split(',');
                // Each area's hours fill all four hour columns of changche_d3, changche_d3b and
                // changche_d4.
                foreach (string t in new[] { "changche_d3", "changche_d3b", "changche_d4" })
                    sql.Add("insert into " + t + " values (" + (i + 1) + ", '" + a[0] + "', " + a[1] + ", " + a[1] + ", " + a[1] + ", " + a[1] + ", 0, '')");
            }
            foreach (string g in new[] { "3", "4" })
                foreach (string s in new[] { "국", "사", "도", "수", "과", "체", "음", "미", "영" })
                    sql.Add("insert into gijun values ('" + g + "', '" + s + "', '0', '0')");
            sql.Add("insert into gmemo values ('0', '0', 'plan')");
            sql.Add("insert into gmemo values ('1', '1', '')");
            sql.Add("insert into gect values ('17주', '1')");
            Ui.Sql("gsisup.mdb", sql.ToArray());
            // The user copy starts identical, so tests on it can tell whether a save has happened.
            File.Copy("gsisup.mdb", "kim/gsisup.mdb");
        }

        private static Plan open(string ayear = "3")
        {
            Plan f = new Plan(ayear);
            f.Show();
            return f;
        }

        private static T C<T>(Plan f, string name) where T : Control
        {
            // Searches all nested controls and takes the first with the name; a missing name
            // throws.
            return (T)f.Controls.Find(name, true)[0];
        }

        /// <summary>Types into a box and leaves it, as the user does.</summary>
        private static void type(Plan f, string box, string text)
        {
            TextBox t = C<TextBox>(f, box);
            t.Text = text;
            // The Leave handlers are shared: every tb_cy box uses tb_cy111_Leave and every other
            // box uses t1_Leave, each acting on the box passed as sender.
            Ui.Call(f, box.StartsWith("tb_cy") ? "tb_cy111_Leave" : "t1_Leave", t, EventArgs.Empty);
        }

        private static string hours(params int[] gnums)
        {
            // The gsisuin values of the given boxes in gsisup3, in gnum order, joined by spaces.
            return string.Join(" ", Ui.Rows("gsisup.mdb", "select gsisuin, gnum from gsisup3 where gnum in (" + string.Join(", ", gnums) + ") order by gnum")
                .ConvertAll(r => r.Split('/')[0]));
        }

        private static readonly MouseEventArgs left = new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0);

        [Fact]
        public void OpenShowsTheStoredHoursAndColoursEachGroupAgainstTheStandard()
        {
            Plan f = open();
            // label_ag3 is 국어's standard, 408. label_ag4 is the planned sum, 102 on each of t5 to
            // t8, and the difference label_a3 starts at 0.
            Assert.Equal("102", C<TextBox>(f, "t5").Text);
            Assert.Equal("408", C<Label>(f, "label_ag3").Text);
            Assert.Equal("408", C<Label>(f, "label_ag4").Text);
            Assert.Equal("0", C<Label>(f, "label_a3").Text);

            type(f, "t5", "92");    // 국어 10 short (2%): red text
            type(f, "t53", "50");   // 체육 1 short: never allowed, white on red
            type(f, "t13", "80");   // 사회/도덕 46 over (23%): white on blue
            // 92 + 3*102 = 398 against 408 gives -10.
            Assert.Equal("-10", C<Label>(f, "label_a3").Text);
            Assert.Equal(Color.Red, C<Label>(f, "label_a3").ForeColor);
            Assert.Equal(Color.PaleGoldenrod, C<Label>(f, "label_a3").BackColor);
            // 체육 boxes t53 to t56 hold 51 each, 204 in all; 50 in the first makes 203, one short.
            Assert.Equal("-1", C<Label>(f, "label_e3").Text);
            Assert.Equal(Color.Red, C<Label>(f, "label_e3").BackColor);
            // 사회 t13 to t16 hold 34 each and 도덕 t21 to t24 hold 17 each, 204 together. 80 in t13
            // adds 46, and 46/204 is about 22.5%, shown as +23%.
            Assert.Equal("+23%", C<Label>(f, "label_bp3").Text);
            Assert.Equal(Color.Blue, C<Label>(f, "label_b3").BackColor);
            f.Dispose();
        }

        [Fact]
        public void LeavingAnEditedBoxStoresItsHoursAndUpdatesTheTotals()
        {
            Plan f = open();
            type(f, "t13", "40");
            // Only the edited box changes; its pair t14 keeps 34.
            Assert.Equal("40 34", hours(13, 14));
            // 40 + 3*34 + 4*17 = 210 for 사회/도덕.
            Assert.Equal("210", C<Label>(f, "label_bg4").Text);
            // Grade 3's weekly hours add to 28, giving 28*17 = 476 for semester 1; the 6 added to
            // t13 gives 482.
            Assert.Equal("482", C<Label>(f, "label_t31").Text);

            type(f, "tb_cy311", "26");  // 자율 of 3-1: the 창체 box follows the areas
            // 자율 for grade 3 semester 1 goes from 20 to 26 in changche_d3. t101, the 창체 box for
            // grade 3 semester 1, goes from 51 to 57 by the same 6.
            Assert.Equal(new[] { "26/1" }, Ui.Rows("gsisup.mdb", "select y1, sno from changche_d3 where sno = 1"));
            Assert.Equal("57", hours(101));
            f.Dispose();
        }

        [Fact]
        public void ChangingTheWeeksAsksAndRewritesTheHoursOnlyOnYes()
        {
            Plan f = open();
            // The mouse-up comes first, as when the user opens the list before picking a value.
            Ui.Call(f, "comboBox1_MouseUp", C<ComboBox>(f, "comboBox1"), left);
            // One question is asked, and No leaves the stored hours at their 17-week values.
            List<string> asked = Ui.Answering(DialogResult.No, () => C<ComboBox>(f, "comboBox1").Text = "16주");
            Assert.Single(asked);
            Assert.Equal("102", hours(5));
            Ui.Answering(DialogResult.Yes, () => C<ComboBox>(f, "comboBox1").Text = "18주");
            // On Yes every box takes its 18-week value: 6*18 = 108 for t5 and 2*18 = 36 for t13.
            // gect then records 18주.
            Assert.Equal("108 36", hours(5, 13));
            Assert.Equal("108", C<TextBox>(f, "t5").Text);
            Assert.Equal(new[] { "18주/1" }, Ui.Rows("gsisup.mdb", "select gijun1, hakgi from gect"));
            f.Dispose();
        }

        [Fact]
        public void ResetCopiesTheTemplatesBackAfterYes()
        {
            // Three tables are changed before opening, so the reset has something to restore in
            // each.
            Ui.Sql("gsisup.mdb", "update gsisup3 set gsisuin = 1 where gnum = 5", "update changche_d3 set y1 = 30 where sno = 1",
                "update hakja3 set nn = '5' where jj = 'AA'");
            Plan f = open();
            Assert.Equal("1", C<TextBox>(f, "t5").Text);
            Ui.Answering(DialogResult.No, () => Ui.Click(f, "button5_Click"));
            Assert.Equal("1", hours(5));
            Ui.Answering(DialogResult.Yes, () => Ui.Click(f, "button5_Click"));
            // On Yes the stored and shown hours go back to the seeded 102, 자율 back to 20, and the
            // four AA rows of hakja3 back to 0.
            Assert.Equal("102", hours(5));
            Assert.Equal("102", C<TextBox>(f, "t5").Text);
            Assert.Equal(new[] { "20/1" }, Ui.Rows("gsisup.mdb", "select y1, sno from changche_d3 where sno = 1"));
            Assert.Equal(new[] { "0/0", "0/1", "0/2", "0/3" }, Ui.Rows("gsisup.mdb", "select nn, sp1 from hakja3 where jj = 'AA' order by sp1"));
            f.Dispose();
        }

        [Fact]
        public void ContextMenuConcentratesHoursAndSavingMarksTheConcentration()
        {
            Plan f = open();
            TextBox t13 = C<TextBox>(f, "t13");
            // The mouse-down on t13 makes it the box the context menu acts on.
            Ui.Call(f, "t1_MouseDown", t13, left);
            Ui.Click(f, "학기집중이수ToolStripMenuItem_Click");
            // Semester concentration moves t14's 34 into t13, giving 68 and 0.
            Assert.Equal("68 0", hours(13, 14));
            Ui.Click(f, "button1_Click");
            // Saving marks 사 of grade 3 with gjong 1.
            Assert.Equal(new[] { "1/사" }, Ui.Rows("gsisup.mdb", "select gjong, sub from gijun where gyear = '3' and gjong <> '0'"));

            Ui.Click(f, "학년집중이수ToolStripMenuItem_Click");
            // Year concentration puts all 136 hours of 사회 into grade 3 as 102 and 34, and grade
            // 4's boxes become 0.
            Assert.Equal("102 34 0 0", hours(13, 14, 15, 16));
            Ui.Click(f, "주당3시간운영ToolStripMenuItem_Click");
            // Three hours a week sets t13 to 3*17 = 51.
            Assert.Equal("51", hours(13));
            Ui.Click(f, "button1_Click");
            // The mark for grade 3 is now 3, and grade 4's stays 0.
            Assert.Equal(new[] { "3/3", "0/4" }, Ui.Rows("gsisup.mdb", "select gjong, gyear from gijun where sub = '사' order by gyear"));
            f.Dispose();
        }

        [Fact]
        public void UndoBringsTheEarlierHoursBackAndRedoTheLater()
        {
            Plan f = open();
            type(f, "t13", "40");
            // pictureBox29 undoes and pictureBox30 redoes, each updating both the stored hours and
            // the box.
            Ui.Call(f, "pictureBox29_MouseUp", null, left);
            Assert.Equal("34", hours(13));
            Assert.Equal("34", C<TextBox>(f, "t13").Text);
            Ui.Call(f, "pictureBox30_MouseUp", null, left);
            Assert.Equal("40", hours(13));
            Assert.Equal("40", C<TextBox>(f, "t13").Text);
            f.Dispose();
        }

        [Fact]
        public void SaveCopiesThePlanToTheUsersFolder()
        {
            Plan f = open();
            C<TextBox>(f, "textBox_title").Text = "new plan";
            type(f, "t13", "40");
            C<TextBox>(f, "ha31").Text = "17";
            // button6 writes the title, the hours and the hakja3 box into kim/gsisup.mdb, and
            // records gydbchanged=1 in setschool.ini.
            Ui.Click(f, "button6_Click");
            Assert.Equal(new[] { "17/0" }, Ui.Rows("kim/gsisup.mdb", "select nn, sp1 from hakja3 where jj = 'AA' and sp1 = '0'"));
            Assert.Equal(new[] { "40/13" }, Ui.Rows("kim/gsisup.mdb", "select gsisuin, gnum from gsisup3 where gnum = 13"));
            Assert.Equal(new[] { "new plan/0" }, Ui.Rows("kim/gsisup.mdb", "select gt, gg from gmemo where gg = '0'"));
            Assert.Contains("gydbchanged=1", File.ReadAllText("setschool.ini"));
            f.Dispose();
        }

        [Fact]
        public void ClosingWithChangesAsksAndCancelKeepsItOpen()
        {
            Plan f = open("4");
            type(f, "t13", "40");
            // Cancel keeps the form open and the user copy untouched.
            List<string> asked = Ui.Close(f, DialogResult.Cancel);
            Assert.Equal(new[] { "변경된 내용을 저장하시겠습니까?." }, asked);
            Assert.True(f.Visible);
            Assert.Equal(new[] { "34/13" }, Ui.Rows("kim/gsisup.mdb", "select gsisuin, gnum from gsisup3 where gnum = 13"));

            // No then closes the form without saving, leaving t13 at 34 in gsisup3.
            Ui.Close(f, DialogResult.No);
            Assert.False(f.Visible);
            Assert.Equal("34", hours(13));
        }

        [Fact]
        public void LastYearIsBehindTheRegistrationCheckAndGrade2KeepsNoServiceOrSafetyHoursOfThisYear()
        {
            Plan f = open();
            // button7 stays disabled in this setup, so load_lastyear_sisu is called directly.
            Assert.False(C<Button>(f, "button7").Enabled);
            Directory.CreateDirectory("lastyear");
            File.Copy("gsisup.mdb", "lastyear/gsisup.mdb");
            // Last year's file gets grade-1 hours copied from gsisup7 with box 1 set to 90, and 봉사
            // and 안전 given 3 hours in changche_d1.
            Ui.Sql("lastyear/gsisup.mdb", "insert into gsisup1 select * from gsisup7", "update gsisup1 set gsisuin = 90 where gnum = 1",
                "insert into changche_d1 select * from changche_d3", "update changche_d1 set y3 = 3 where joung in ('봉사', '안전')");
            f.load_lastyear_sisu("2");
            // Last year's grade 1 becomes this year's grade 2: box 1 arrives in gsisup2 as 90.
            Assert.Equal(new[] { "90/1" }, Ui.Rows("gsisup.mdb", "select gsisuin, gnum from gsisup2 where gnum = 1"));
            // 봉사 and 안전 are zeroed for grade 2 rather than taking last year's 3.
            Assert.Equal(new[] { "0/0", "0/0" }, Ui.Rows("gsisup.mdb", "select y3, y4 from changche_d2 where joung in ('봉사', '안전')"));
            // gnum 99 is 창체 row 24, box 2, so it holds 3*17 = 51.
            Assert.Equal(new[] { "51/99" }, Ui.Rows("gsisup.mdb", "select gsisuin, gnum from gsisup2 where gnum = 99"));
            f.Dispose();
        }

        [Fact]
        public void SchoolSubjectDialogStoresItsNameAndStandards()
        {
            Plan f = open();
            pop_hakja_input p = new pop_hakja_input { Ee_jj = "b", Ee_year = "3" };
            p.Show();
            Ui.Field<TextBox>(p, "textBox_title").Text = "coding";
            Ui.Field<TextBox>(p, "textBox_sungchi").Text = "first\r\n\r\nsecond";
            Ui.Click(p, "button_ok_Click");
            Assert.Equal("coding", p.Ee_title);
            // With jj b and year 3, the title is stored as nn under jj b0. Each non-empty line of
            // the second box becomes its own row under jj b, and the blank line is dropped.
            Assert.Equal(new[] { "coding/b0", "first/b", "second/b" }, Ui.Rows("gsisup.mdb", "select nn, jj from hakja3 where jj in ('b0', 'b') order by jj desc, sp1"));
            p.Dispose();
            f.Dispose();
            f = open();
            // A reopened plan shows the title on the matching button with the letter upper-cased.
            Assert.Equal("B: coding", C<Button>(f, "hakja_34b").Text);
            f.Dispose();
        }

        [Fact]
        public void SemesterDialogStoresTheEditedHours()
        {
            pop_temp p = new pop_temp();
            p.Show();
            DataGridView grid = Ui.Field<DataGridView>(p, "dataGridView1");
            Assert.Equal("국어", grid[0, 0].Value);
            grid[2, 0].Value = "99";
            Ui.Click(p, "button_ok_Click");
            Assert.Equal(DialogResult.OK, p.DialogResult);
            // Row 0 is 국어, and the 99 typed in its column 2 lands in box 6 while t5 keeps 102.
            Assert.Equal("102 99", hours(5, 6));
            p.Dispose();
        }

        [Fact]
        public void TextbookTabCountsTheLessonsOfBothSemesters()
        {
            List<string> sql = new List<string>();
            foreach (string s in new[] { "국", "사", "도", "수", "과", "체", "음", "미", "영" })
                foreach (string g in new[] { "3", "4" }) sql.Add("create table " + g + s + " (sno number)");
            sql.Add("insert into 3사 values (1)");
            sql.Add("insert into 3사 values (2)");
            Ui.Sql("sjall1.mdb", sql.ToArray());
            // sjall1.mdb gets every grade-subject table. sjall2.mdb gets only the first 18
            // statements, the creates, so 3사 in semester 1 is the only table with lessons, two of
            // them.
            Ui.Sql("sjall2.mdb", sql.GetRange(0, 18).ToArray());
            File.WriteAllText("orid.ini", "[subj]\r\n6=국,사,도,수,과,실,체,음,미,영,창\r\n");
            Plan f = open();
            C<TabControl>(f, "tabControl1").SelectedIndex = 1;
            // label155 counts 3사's two lessons and label157 shows 0.
            Assert.Equal("2", C<Label>(f, "label155").Text);
            Assert.Equal("0", C<Label>(f, "label157").Text);
            Assert.Equal(Color.Black, C<Label>(f, "label155").ForeColor);
            type(f, "t13", "1");
            // After t13 drops to 1 hour, the count turns red.
            Assert.Equal(Color.Red, C<Label>(f, "label155").ForeColor);
            f.Dispose();
        }

        [Fact]
        public void SpreadingBySchoolDaysSplitsEachSubjectsYear()
        {
            List<string> sql = new List<string> { "insert into basesmmd (abase, baseno, basemd) values ('4', 3, '8.17')" };
            for (int d = 1; d <= 6; d++) sql.Add("insert into sm_md_haksa (mdno, amd, ay, bcolor, atweek) values (" + d + ", '" + d + "', '월', '1', '1')");
            Ui.Sql("sm_md.mdb", sql.ToArray());
            Plan f = open();
            // 2 school days in the first semester, 4 in the second; 교과 only
            Ui.Answering(DialogResult.Yes, () => Ui.Click(f, "button8_Click"));
            // 국어 grade 3's 204 hours split 2:4 gives 68 and 136. 사회's 68 gives 68*2/6 ≈ 22.7,
            // rounded to 23, with the remaining 45 in semester 2.
            Assert.Equal("68 136 23 45", hours(5, 6, 13, 14));
            // 창체 box t101 keeps its 51.
            Assert.Equal("51", hours(101));
            f.Dispose();
        }
    }
}
