/*
 * Turns the special-room and subject-teacher assignment data into a weekly grid and prints it
 * through a document template. The data comes from a local file or from the web database of the
 * `tukbulsil` form. It is split into records, and each slot is placed into six day arrays of eight
 * period cells. Those arrays are flattened into 'も'-separated rows and passed to `print_btimetj`,
 * which fills the template and can save it. `print_jundam_tuk_dmaim` depends on the `ee_tj_jj`
 * flag string being set beforehand through `Ee_tj_jj`.
 */
using System.Collections.Generic;
using System;
using System.IO;
using dravalio.schoolmaster.db_out_in;
using dravalio.schoolmaster.ss_mhangsa;
using dravalio.schoolmaster.setting_ban;
using dravalio.schoolmaster.tukbulsil;
namespace dravalio.schoolmaster.simple_hy
{
    public partial class Form1 : System.Windows.Forms.Form
    {
        public void print_tukbulsil(string savefilename)
        {
            // An empty file result falls back to loading the same text from the web database.
            string a_cs = get_fromfile("tukbulsil", System.Text.Encoding.Unicode);
            if (a_cs == "") a_cs = new dravalio.schoolmaster.tukbulsil.Form1(1).load_tukbulsil_webdb();
            // The text must split into exactly two parts on 'ム'; anything else returns without
            // printing, and only the first part is used here.
            string[] ar_a = a_cs.Split(new char[] { 'ム' });
            if (ar_a.Length != 2) return;
            string[] mon1 = new string[] { "", "", "", "", "", "", "", "" };//월1교시
            string[] mon2 = new string[] { "", "", "", "", "", "", "", "" };
            string[] mon3 = new string[] { "", "", "", "", "", "", "", "" };
            string[] mon4 = new string[] { "", "", "", "", "", "", "", "" };
            string[] mon5 = new string[] { "", "", "", "", "", "", "", "" };
            string[] mon6 = new string[] { "", "", "", "", "", "", "", "" };//토
            // Grid indexed as `maim[day][period]`; the day index comes from `yuil_index_mon` and
            // each day holds periods 1 to 8.
            string[][] maim = new string[][] { mon1, mon2, mon3, mon4, mon5, mon6 };

            foreach (string ato in ar_a[0].Split(new char[] { 'コ' }))
            {
                // Records are separated by 'コ' and fields by 'ヲ'; `sub[0]` is the room name shown
                // in each cell and `sub[1]` is a 'レ'-separated list of slots.
                string[] sub = ato.Split(new char[] { 'ヲ' });
                if (sub.Length >= 3) //요일레교시랑_학년반_선택된것
                {
                    foreach (string b in sub[1].Split(new char[] { 'レ' }))
                    {
                        // Each slot splits on '_' into day, period, grade and class.
                        string[] yoil = b.Split(new char[] { '_' });
                        if (yoil.Length >= 4)//요일z교시z학년z반z선택값
                        {
                            //변수이름 = 요일z교시z학년z반z선택값

                            int a_yo_yone = yuil_index_mon(yoil[0]);
                            // Periods are 1-based in the data, so "3" lands in index 2; the period
                            // must parse as an integer from 1 to 8 to fit the array.
                            int pos = int.Parse(yoil[1]) - 1;
                            // The first entry fills the cell and later ones are appended after a
                            // line break, so two rooms in one slot print as "A(3-1)" and "B(3-2)"
                            // on separate lines.
                            if (maim[a_yo_yone][pos] == "") maim[a_yo_yone][pos] = get_tukbulsilname(sub[0], yoil[2], yoil[3]);
                            else maim[a_yo_yone][pos] += "\r\n" + get_tukbulsilname(sub[0], yoil[2], yoil[3]);

                        }
                    }
                }
            }

            List<string> dbnae = new List<string>();
            bool FF = false;
            // A Saturday column header is added only when at least one Saturday cell holds text.
            foreach (string a in mon6) if (a != "") { FF = true; break; }

            if (FF)
            {
                dbnae.Add("시간も월요일も화요일も수요일も목요일も금요일も토요일");
                // Row 0 is the header, so period i+1 ends up at `dbnae[i+1]`; each row is the
                // period label followed by the cells joined with 'も'.
                for (int i = 0; i < mon1.Length; i++) dbnae.Add((i + 1).ToString() + "교시も" + maim[0][i] + "も" + maim[1][i] + "も" + maim[2][i] + "も" + maim[3][i] + "も" + maim[4][i] + "も" + maim[5][i]);
            }
            else
            {
                dbnae.Add("시간も월요일も화요일も수요일も목요일も금요일");
                for (int i = 0; i < mon1.Length; i++) dbnae.Add((i + 1).ToString() + "교시も" + maim[0][i] + "も" + maim[1][i] + "も" + maim[2][i] + "も" + maim[3][i] + "も" + maim[4][i] + "も" + maim[5][i]);
            }

            try
            {
                // Rows for periods 8 and 7 are dropped when every cell is empty. Removing 8 first
                // keeps index 7 pointing at period 7, and the catch covers a list too short for
                // these indexes.
                if (dbnae[8].Replace("8교시も", "").Replace("も", "") == "") dbnae.RemoveAt(8);
                if (dbnae[7].Replace("7교시も", "").Replace("も", "") == "") dbnae.RemoveAt(7);
            }
            catch { }



            string title = "특별실 배정 현황";
            // The title also becomes the save name and the window caption before printing.
            Savefilename_come = title;
            this.Text = title;
            print_btimetj(title, dbnae, savefilename);
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
        }
        string get_tukbulsilname(string tname, string hak, string ban)
        {
            // Cell text has the form "name(grade-class)", e.g. "Lab(3-2)".
            return tname + "(" + hak + "-" + ban + ")";
        }
        /// <summary>
        /// `ee_tj_jj` is read character by character. A '1' at [0] restricts output to the user's
        /// own class; otherwise the whole grade is shown. A '1' at [1] includes part `ar_a[1]`, and
        /// a '1' at [2] includes part `ar_a[0]`.
        /// </summary>
        public string Ee_tj_jj
        {
            set { ee_tj_jj = value; }
            get { return ee_tj_jj; }
        }
        public void print_jundam_tuk_dmaim(string savefilename)
        {
            // The logged-in grade and class come from the `login` section of usd.ini and are
            // compared as strings with the grade and class fields of each slot.
            string ayear = inicls.IniControl.getIni(".\\usd.ini", "login", "ayear");
            string aban = inicls.IniControl.getIni(".\\usd.ini", "login", "aban");
          
            // A grade of "0" means the user has no homeroom, so the report is refused.
            if (ayear == "0"){System.Windows.Forms.MessageBox.Show("본 기능은 담임만 출력할 수 있습니다.");return;}

            if( inicls.IniControl.getIni(".\\usd.ini", "login", "jiyuk")=="개인"){System.Windows.Forms.MessageBox.Show("본 기능은 학교-사용자만 사용할 수 있습니다.");return;}

            dravalio.schoolmaster.tukbulsil.Form1 a = new dravalio.schoolmaster.tukbulsil.Form1(1);
            // Unlike `print_tukbulsil`, this always loads from the web database.
            string[] ar_a = a.load_tukbulsil_webdb().Split(new char[] { 'ム' });
            
            // Both parts are required; with fewer, a message is shown and nothing is printed.
            if (ar_a.Length < 2) { System.Windows.Forms.MessageBox.Show("관리자가 설정한 전담-특별실 내역이 없습니다."); return; }
             
            string[] mon1 = new string[] { "", "", "", "", "", "", "", "" };//월1교시
            string[] mon2 = new string[] { "", "", "", "", "", "", "", "" };
            string[] mon3 = new string[] { "", "", "", "", "", "", "", "" };
            string[] mon4 = new string[] { "", "", "", "", "", "", "", "" };
            string[] mon5 = new string[] { "", "", "", "", "", "", "", "" };
            string[] mon6 = new string[] { "", "", "", "", "", "", "", "" };//토
            string[][] maim = new string[][] { mon1, mon2, mon3, mon4, mon5, mon6 };

            //ar_a[0]은전담등ar_a[1]은특별실
            foreach (string ato in ar_a[1].Split(new char[] { 'コ' }))
            {
                string[] sub = ato.Split(new char[] { 'ヲ' });
                if (sub.Length >= 3) //교과변수ヲ요일z교시z학년z반레교시z학년z반
                {
                    foreach (string b in sub[1].Split(new char[] { 'レ' }))
                    {
                        string[] yoil = b.Split(new char[] { '_' });
                        // These slots need a fifth field, `yoil[4]`, which is shown inside the
                        // parentheses of each cell.
                        if (yoil.Length >= 5) //요일z교시z학년z반z카드정보z본정보
                        {
                            // In class mode the cell shows the subject with `yoil[4]` passed
                            // through `convert_tolongname`; in grade mode it shows
                            // "grade-class-field", e.g. "Music(3-2-x)".
                            if (ee_tj_jj[0].ToString() == "1")//글형식 == 진담
                            {
                                if (ee_tj_jj[1].ToString() == "1" && yoil[2] == ayear && yoil[3] == aban)
                                {
                                    //변수이름 = 요일z교시z학년z반z선택값
                                    int a_yo_yone = yuil_index_mon(yoil[0]);
                                    int pos = int.Parse(yoil[1]) - 1;
                                    if (maim[a_yo_yone][pos] == "") maim[a_yo_yone][pos] = sub[0] + "(" + smhamsu.Class1.convert_tolongname(yoil[4]) + ")";
                                    else maim[a_yo_yone][pos] += "\r\n" + sub[0] + "(" + smhamsu.Class1.convert_tolongname(yoil[4]) + ")";
                                }
                            }
                            else if (ee_tj_jj[1].ToString() == "1" && yoil[2] == ayear)//글형식 == 진담+특별실
                            {
                                //변수이름 = 요일z교시z학년z반z선택값
                                int a_yo_yone = yuil_index_mon(yoil[0]);
                                int pos = int.Parse(yoil[1]) - 1;
                                // Grade mode keeps every class of the user's grade, so one period
                                // can collect several lines.
                                if (maim[a_yo_yone][pos] == "") maim[a_yo_yone][pos] = sub[0] + "(" + yoil[2] + "-" + yoil[3] + "-" + yoil[4] + ")";
                                else maim[a_yo_yone][pos] += "\r\n" + sub[0] + "(" + yoil[2] + "-" + yoil[3] + "-" + yoil[4] + ")";

                            }

                        }
                    }
                }
            }
            // This second pass runs after the first and appends into the same cells, so `ar_a[1]`
            // entries appear above `ar_a[0]` entries in a shared slot.
            foreach (string ato in ar_a[0].Split(new char[] { 'コ' }))
            {
                string[] sub = ato.Split(new char[] { 'ヲ' });
                if (sub.Length >= 3) //교과변수ヲ요일z교시z학년z반레교시z학년z반
                {
                    foreach (string b in sub[1].Split(new char[] { 'レ' }))
                    {
                        string[] yoil = b.Split(new char[] { '_' });
                        // These slots need only four fields; the entries are marked with "◆ " to
                        // tell them apart from the first pass.
                        if (yoil.Length >= 4) //요일z교시z학년z반z선택
                        {
                            if (ee_tj_jj[0].ToString() == "1")//글형식 == 진담
                            {
                                if (ee_tj_jj[2].ToString() == "1" && ayear == yoil[2] && aban == yoil[3])
                                {
                                    //변수이름 = 요일z교시z학년z반z선택값
                                    int a_yo_yone = yuil_index_mon(yoil[0]);
                                    int pos = int.Parse(yoil[1]) - 1;
                                    if (maim[a_yo_yone][pos] == "") maim[a_yo_yone][pos] = "◆ " + sub[0];
                                    else maim[a_yo_yone][pos] += "\r\n◆ " + sub[0];
                                }
                            }
                            else if (ee_tj_jj[2].ToString() == "1" && ayear == yoil[2])//글형식 == 진담+특별실
                            {
                                //변수이름 = 요일z교시z학년z반z선택값
                                int a_yo_yone = yuil_index_mon(yoil[0]);
                                int pos = int.Parse(yoil[1]) - 1;
                                // Grade mode adds "(grade-class)" because several classes share
                                // the grid.
                                if (maim[a_yo_yone][pos] == "") maim[a_yo_yone][pos] = "◆ " + sub[0] + "(" + yoil[2] + "-" + yoil[3] + ")";
                                else maim[a_yo_yone][pos] += "\r\n◆ " + sub[0] + "(" + yoil[2] + "-" + yoil[3] + ")";

                            }

                        }
                    }
                }
            }


            List<string> dbnae = new List<string>();
            bool FF = false;
            foreach (string a_st in mon6) if (a_st != "") { FF = true; break; }

            if (FF)
            {
                dbnae.Add("시간も월요일も화요일も수요일も목요일も금요일も토요일");
                for (int i = 0; i < mon1.Length; i++) dbnae.Add((i + 1).ToString() + "교시も" + maim[0][i] + "も" + maim[1][i] + "も" + maim[2][i] + "も" + maim[3][i] + "も" + maim[4][i] + "も" + maim[5][i]);
            }
            else
            {
                dbnae.Add("시간も월요일も화요일も수요일も목요일も금요일");
                for (int i = 0; i < mon1.Length; i++) dbnae.Add((i + 1).ToString() + "교시も" + maim[0][i] + "も" + maim[1][i] + "も" + maim[2][i] + "も" + maim[3][i] + "も" + maim[4][i] + "も" + maim[5][i]);
            }

            try
            {
                if (dbnae[8].Replace("8교시も", "").Replace("も", "") == "") dbnae.RemoveAt(8);
                if (dbnae[7].Replace("7교시も", "").Replace("も", "") == "") dbnae.RemoveAt(7);
            }
            catch { }


            // Title prefix: with flag [1] '1' and [2] '0' it becomes "전담"; with [1] '0' and [2]
            // '1' it becomes "특별실"; every other combination keeps the combined default.
            string cc = "전담-특별실";
            if (ee_tj_jj[1].ToString() == "1")
            {
                if (ee_tj_jj[2].ToString() == "0") cc = "전담";
            }
            else if (ee_tj_jj[1].ToString() == "0")
            {
                if (ee_tj_jj[2].ToString() == "1") cc = "특별실";
            }

            string dd = " 배정 현황 (" + ayear + "학년 " + aban + "반)";
            // Class mode names both grade and class in the title, while grade mode names only the
            // grade.
            if (ee_tj_jj[0].ToString() == "0")  dd = " 배정 현황 (" + ayear + "학년)";

            string title = cc + dd;
            Savefilename_come = title;
            this.Text = title;
            print_btimetj(title, dbnae, savefilename);
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
        }
        public void print_btimetj(string title, List<string> dbnae, string savefilename)
        {

            // The wait cursor stays until the end of this method, and callers reset it again after
            // returning.
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            string templatefile = "";
            string templatefile_file = "";
            string title2 = "";

            System.Drawing.Graphics g = null;
            // The progress panel is drawn on only outside edit mode, that is, when `edit_filename`
            // is empty.
            if (edit_filename == "") g = panel_progress.CreateGraphics();
            get_yid_dbfile_name_by_pjj("", "", true, g, out templatefile, out templatefile_file, out title2);
            // With no registered template, the template names, save name and progress caption are
            // set to defaults here.
            if (templatefile == "")
            {
                // Fallback when no template is registered. The progress text is drawn only when g
                // is set, so edit mode skips it.
                templatefile = "$ggg"; templatefile_file = "btimetj"; title2 = savefilenameonly= title;

                progressBar1.Value = 0; panel_progress.Visible = true;
                title2 = "《 " + title2 + " 》양식을 작성하고 있습니다.";
                if (g != null) g.DrawString(title2, this.Font, System.Drawing.Brushes.Black, 5, 8);
            }

            // The template key depends on whether the title contains "전담", so the title chosen by
            // the caller selects the layout.
            if (title.Contains("전담")) templatefile = "$#gt_xbtimej"; else templatefile = "$#gt_xbtimet";

            string dbpath = "hdb/" + templatefile_file;
            // A missing working copy in hdb is restored from hdb2 before the template is filled.
            if (File.Exists(dbpath) == false) File.Copy("hdb2/" + templatefile_file, dbpath, true);

            List<string> charss = new List<string>();
            List<string> text_x = new List<string>();

            // `charss` and `text_x` are parallel lists; each placeholder at index i is replaced by
            // the text at the same index, here the school year from inis.ini and the title.
            charss.Add("20○○학년도");
            text_x.Add(inicls.IniControl.getIni(".\\inis.ini", "ayear", "ayear") + "학년도");

            charss.Add("○○ 시간표");
            text_x.Add(title);
            

            List<string> char2_f2 = new List<string>();
            List<string> char2_f1 = new List<string>();
            List<string> char2_f3 = new List<string>();

            // The default of 3 is replaced by `edit_adjmaxnum` whenever that is not -1.
            int printcount = 3;
            if (edit_adjmaxnum != -1) printcount = edit_adjmaxnum;
            bool heigthjeojang = true;
            if (edit_filename != "") heigthjeojang = edit_adjheight;


            // The header row is not counted.
            int maxcount = dbnae.Count - 1;

            // The progress maximum covers a fixed 10 steps plus rows and print count; e.g. 9 rows
            // gives 10 + 8 + 3 = 21.
            progressBar1.Maximum = 10 + maxcount + printcount;
            int a = progressBar1.Maximum - progressBar1.Value;
            proplusvalue = a / progressBar1.Maximum;
            // In edit mode the maximum is reported to the listener through `FormSendEvent_max`.
            if (edit_filename != "") FormSendEvent_max.Invoke(progressBar1.Maximum);

            string db111_text = "";

            // The table rows, placeholder pairs, clipboard edit lists, template key and the
            // `axHwpCtrl1` control are handed over in one call that builds the document.
            make_line_set_field_load_db3m_btimetj(dbnae, templatefile_file, "", charss, text_x, heigthjeojang, printcount, "", "", "1", "", null, null, edit_past_clipboard, edit_dell_clipboard, db111_text, true, templatefile, "", char2_f2, char2_f1, 1, axHwpCtrl1, title2, g, char2_f3, false);

            // The graphics object came from `CreateGraphics` and is disposed only after filling,
            // because the fill call draws progress text on it.
            if (g != null) g.Dispose();

            if (savefilename != "")
            {
                // Saving happens only when a file name is given; otherwise the result stays in the
                // control.
                axHwpCtrl1.SaveAs(savefilename);
            }

            progressBar1.Value = progressBar1.Maximum;
            panel_progress.Visible = false;
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
        }
    }
}
