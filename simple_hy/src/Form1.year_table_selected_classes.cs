/*
 * Builds yearly timetable documents and subject-hour summaries for school classes.
 * get_hakgi_subjsisu counts year_table rows per subject for one semester, split on an ano
 * threshold, and for the whole year, then formats the counts as text lines.
 * p_year_table_selectban_t downloads per-class archives and unzips each into its own numbered bin2
 * folder. It then opens the two Jet databases inside and calls p_year_table_t for semester 1, 2 or
 * both, and merges the results with hapchigi_hfile. p_year_table_gridview turns a DataGridView
 * timetable into header rows, data rows and a per-subject count summary, and passes them to
 * make_line_set_field_load_db3m_ytimeban to fill axHwpCtrl1. Progress text is drawn directly onto
 * a panel's Graphics, which is disposed when the work ends.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using System.Drawing;

using dravalio.schoolmaster.kjuclass;

using System.Data.OleDb;

using dravalio.schoolmaster.g_siilsu_get;

namespace dravalio.schoolmaster.simple_hy
{
    public sealed partial class Form1 : Form
    {
        /// <summary>
        /// Takes its subject list from the "subjlong" ini key for syear and runs one count query
        /// per subject on Conn_y, which must already be open. It returns one semester line and, for
        /// any hakgi other than "1", a second "◈총계" line of whole-table counts, joined with "\r".
        /// </summary>
        private string get_hakgi_subjsisu(string syear, string st2, string hakgi, OleDbConnection Conn_y)
        {
            bool hassagyo = false;
            bool hascheyuk = false;
            // Elements 0 and 1 of the returned array decide whether A and B are added to the list,
            // so the array must have at least two elements.
            int[] hasheyuk = new g_siilsu_get.Form1(1).year_hakja_sisu(syear, Conn_y);
            if (hasheyuk[0] > 0)
            {
                hassagyo = true;
            }
            if (hasheyuk[1] > 0)
            {
                hascheyuk = true;
            }


            string subj1 = inicls.IniControl.getIni(".\\orid.ini", "subjlong", syear);

            // Years 1 to 4 expand 창체 into four entries and other years into five, adding 봉사. For
            // example, "국어,창체" with syear "5" becomes "국어,창체,자율,동아리,봉사,진로".
            if (syear == "1" || syear == "2" || syear == "3" || syear == "4")
            {
                subj1 = subj1.Replace("창체", "창체,자율,동아리,진로");
            }
            else
            {
                subj1 = subj1.Replace("창체", "창체,자율,동아리,봉사,진로");
            }

            // Replace acts on every occurrence of 진로, so A and B appear only if 진로 is in the list,
            // which the expansion above guarantees whenever 창체 was present.
            if (hassagyo && hascheyuk)
            {
                subj1 = subj1.Replace("진로", "진로,A,B");
            }
            else if (hassagyo)
            {
                subj1 = subj1.Replace("진로", "진로,A");
            }
            else if (hascheyuk)
            {
                subj1 = subj1.Replace("진로", "진로,B");
            }
            int st2num;
            // If st2 is not numeric, st2num stays 0, so semester 1 filters on "ano < 0" and
            // semester 2 on "ano >= 0".
            int.TryParse(st2, out st2num);
            // Any hakgi other than "2", including "0", uses the semester-1 filter.
            string hak_where = " and ano < " + st2num.ToString();
            if (hakgi == "2")
            { hak_where = " and ano >= " + st2num.ToString(); }

            int geupsui3 = 0;
            string[] subjs = subj1.Split(',');
            string resultString = "";
            foreach (string subj0 in subjs)
            {
                // Only the first character of each entry is matched against asubj, so "자율" queries
                // asubj = '자'. An empty entry, for example from a doubled comma, would throw here.
                string str0 = subj0[0].ToString();
                string sql0 = "Select count(ano) From year_table Where asubj = ? and ailsu in ('1', '4', '5')" + hak_where;
                if (str0 == "창")
                {
                    // An entry starting with 창 counts all five codes together, so 창체 reports the
                    // combined creative total.
                    sql0 = "Select count(ano) From year_table Where asubj in ('창', '자', '동', '봉', '진') and ailsu in ('1', '4', '5')" + hak_where;
                }

                OleDbCommand cmd0 = new OleDbCommand(sql0, Conn_y);
                if (str0 != "창") { cmd0.Parameters.AddWithValue("?", str0); }
                int geupsui2 = (int)cmd0.ExecuteScalar();
                resultString = resultString + subj0 + "(" + geupsui2.ToString() + ") ";

                // 자, 동, 봉 and 진 are left out of the total because 창 already includes them. For
                // example, 국어(3) 창체(5) 자율(2) 동아리(3) gives a total of 8, not 13.
                if (str0 != "자" && str0 != "동" && str0 != "봉" && str0 != "진")
                {
                    geupsui3 = geupsui3 + geupsui2;
                }
            }

            string result0 = "◈" + hakgi + "학기: " + geupsui3.ToString() + "시간 ▶" + (resultString).TrimEnd();


            // This second pass repeats the same queries without hak_where, so it counts rows from
            // both semesters.
            if (hakgi != "1")
            {
                int geupsui = 0;
                string resultString2 = "";
                foreach (string subj0 in subjs)
                {
                    string str0 = subj0[0].ToString();
                    string sql0 = "Select count(ano) From year_table Where asubj = ? and ailsu in ('1', '4', '5')";
                    if (str0 == "창")
                    {
                        sql0 = "Select count(ano) From year_table Where asubj in ('창', '자', '동', '봉', '진') and ailsu in ('1', '4', '5')";
                    }

                    OleDbCommand cmd0 = new OleDbCommand(sql0, Conn_y);
                    if (str0 != "창") { cmd0.Parameters.AddWithValue("?", str0); }
                    int geupsui2 = (int)cmd0.ExecuteScalar();
                    resultString2 = resultString2 + subj0 + "(" + geupsui2.ToString() + ") ";

                    if (str0 != "자" && str0 != "동" && str0 != "봉" && str0 != "진")
                    {
                        geupsui = geupsui + geupsui2;
                    }
                }

                string result2 = "◈총계: " + geupsui.ToString() + "시간 ▶" + (resultString2).TrimEnd();

                return result0 + "\r" + result2;
            }
            else
            {
                return result0;
            }
        }

        /// <summary>
        /// Returns false if the download yields null or make_hap_dir returns an empty path.
        /// Otherwise it processes each archive, merges the outputs into savefilename and returns
        /// true. An syear of "0" requests the download with different flags.
        /// </summary>
        public bool p_year_table_selectban_t(string syear, string hakgi, string subj_only, string savefilename)
        {
            List<string> downfilenames = null;
            if (syear == "0")
            {
                downfilenames = downweb_allbandb(syear, false, true, true);
            }
            else
            {
                downfilenames = downweb_allbandb(syear, true, false, true);
            }
            if (downfilenames == null)
            {
                return false;
            }

            // Each per-class output file is written under inidbpath, and hapchigi_hfile later
            // combines everything in that folder.
            string inidbpath = make_hap_dir();
            if (inidbpath == "")
            {
                return false;
            }

            if (!Directory.Exists("bin2")) { Directory.CreateDirectory("bin2"); }

            Graphics panel_graphics = null;

            panel_progress2.Visible = true;
            progressBar2.Maximum = downfilenames.Count;
            progressBar2.Value = 0;
            panel_graphics = panel_progress2.CreateGraphics();
            string message = "전체 진행 상황  [ 데이터 정렬 중 ] .....";
            // Refresh erases the panel before DrawString, so each new message replaces the old one
            // instead of overlapping it.
            panel_progress2.Refresh();
            panel_graphics.DrawString(message, this.Font, Brushes.Black, 5f, 8f);

            Cursor.Current = Cursors.WaitCursor;


            // openindex grows by two per unzipped archive and gives each archive a unique folder
            // and unique output suffixes. For example, the first archive uses bin2/0 with outputs
            // ending "0" and "1", and the second uses bin2/2.
            int openindex = 0;
            int downfilecount = 0;
            string keytext = "ZIP_PASSWORD_PLACEHOLDER";
            kju_zip_class.kju_zip klz = new kju_zip_class.kju_zip();

            foreach (string onefilename in downfilenames)
            {
                // The counter also includes files missing on disk, so the progress label shows the
                // position in the download list.
                downfilecount++;

                string filepath = "allban" + "/" + onefilename;

                if (!File.Exists(filepath))
                {
                    continue;
                }

                // Names are split on '_' into year and class parts. For example, "3_02_…" shows as
                // "3학년 2반" after leading zeros are trimmed.
                string[] openfiles = onefilename.Split('_');

                if (panel_progress2.Visible)
                {
                    try
                    {
                        // Any exception from updating the progress display is ignored, so a
                        // display problem does not stop the export.
                        progressBar2.Value++;
                        message = openfiles[0] + "학년 " + openfiles[1].TrimStart(new char[] { '0' }) + "반 출력중  [ " + downfilecount.ToString() + " / " + ((downfilenames).Count).ToString() + " ] .....";
                        panel_progress2.Refresh();
                        panel_graphics.DrawString(message, this.Font, Brushes.Black, 5f, 8f);
                    }
                    catch
                    {
                    }
                }

                // Entries whose year part is "0" are skipped entirely and do not raise
                // send_event_progress.
                if (openfiles[0] != "0")
                {
                    string ba = conv_isnum_string(openfiles[1]);

                    if (openfiles.Length >= 2)
                    {
                        string dbfilefolderpath = "bin2" + "/" + openindex.ToString();
                        try
                        {
                            Directory.CreateDirectory(dbfilefolderpath);
                        }
                        catch
                        {
                        }

                        // keytext is the archive password. The databases are opened only when
                        // extraction succeeds, and a failed archive produces no output.
                        if (klz.unzip_files(filepath, dbfilefolderpath, keytext))
                        {
                            // year_table.mdb supplies the timetable rows, and sm_md.mdb is passed
                            // separately as Conn_h.
                            OleDbConnection Conn_y = new OleDbConnection(@"Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + dbfilefolderpath + "\\year_table.mdb");
                            Conn_y.Open();

                            OleDbConnection Conn_h = new OleDbConnection(@"Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + dbfilefolderpath + "\\sm_md.mdb");
                            Conn_h.Open();

                            // An hakgi of "0" produces both semesters, while "1" or "2" produces
                            // one. openindex still advances twice, so suffixes and folders stay
                            // aligned whichever semesters are chosen.
                            if (hakgi == "0" || hakgi == "1")
                            {
                                p_year_table_t(openfiles[0], "1", inidbpath + "\\" + onefilename + openindex.ToString(), ba, subj_only, Conn_h, Conn_y);
                            }
                            openindex++;
                            if (hakgi == "0" || hakgi == "2")
                            {
                                p_year_table_t(openfiles[0], "2", inidbpath + "\\" + onefilename + openindex.ToString(), ba, subj_only, Conn_h, Conn_y);
                            }
                            openindex++;

                            // Both connections are closed before the next archive opens its own
                            // folder.
                            Conn_y.Close();
                            Conn_h.Close();
                        }
                    }

                    send_event_progress(1);
                }
            }


            if (panel_progress2.Visible)
            {
                try
                {
                    progressBar2.Value = progressBar2.Maximum;
                    panel_progress2.Visible = false;
                    panel_graphics.Dispose();
                }
                catch
                {
                }
            }
            savefilenameonly_more = "학급별_연간시간표";
            hapchigi_hfile(inidbpath, savefilename, "", true, false, true);


            return true;
        }



        /// <summary>
        /// Converts the grid into rows for the template document, adds a subject-count summary
        /// unless syear is "주별", fills axHwpCtrl1, and saves it when savefilename is given.
        /// </summary>
        public void p_year_table_gridview(DataGridView dg, List<string> ilsu, string syear, string ban, string savefilename, string subj_only)
        {
            Cursor.Current = Cursors.WaitCursor;
            List<string> copyfiles = new List<string>();
            g_siilsu_get.Form1 finclass = new g_siilsu_get.Form1(1);
            string fieldname = "";
            string dbfilename = "";
            string savefilename2 = "";
            // These fall back to fixed values ($ggg, ytimeban and 연간시간표), and the last one is also
            // stored in savefilenameonly.
            if (fieldname == "") { fieldname = "$ggg"; }
            if (dbfilename == "") { dbfilename = "ytimeban"; }
            if (savefilename2 == "") { savefilename2 = savefilenameonly = "연간시간표"; }
            string savefilenameonly2 = savefilename2;

            progressBar1.Maximum = 100;


            Graphics panel_graphics = null;
            // With no edit_filename, a progress panel is drawn and savefilename2 becomes its
            // message. In edit mode the message is empty and panel_graphics stays null.
            if (edit_filename == "")
            {
                progressBar1.Value = 0;
                panel_progress.Visible = true;
                savefilename2 = "《 " + savefilenameonly2 + " 》양식을 작성하고 있습니다.";
                panel_graphics = panel_progress.CreateGraphics();
                panel_graphics.DrawString(savefilename2, this.Font, Brushes.Black, 5f, 8f);
            }
            else
            {
                panel_progress.Visible = false;
                savefilename2 = "";
            }



            // gysi is the number of periods per day taken from the grid. It sets how many header
            // keys each weekday gets.
            int gysi = get_maxgysi_by_dg890(dg);

            bool tchmode = true;
            // "주별" turns off tchmode and skips the subject summary below.
            if (syear == "주별")
            {
                tchmode = false;
            }

            // result[0] supplies the data rows, result[1] is passed through to the filler, and
            // result[2] lists one subject per cell for counting.
            List<string>[] result = get_datagridview_list_errortext(dg, false, true, subj_only, tchmode, gysi);

            string file1 = "hdb" + "/" + dbfilename;
            // The template is copied from hdb2 only when it is missing and edit_savefilename is
            // empty, so an existing hdb copy is kept.
            if (edit_savefilename == "" && !File.Exists(file1))
            {
                File.Copy("hdb2" + "/" + dbfilename, file1, true);
            }

            List<string> m3m = new List<string>();

            // The header row is "주기간" followed by "も"-separated day+period keys. For example, gysi
            // 2 yields 주기간も월0も월1も화0… up to 토1.
            string minfo3 = "주기간";
            foreach (string hyoil in new string[] { "월", "화", "수", "목", "금", "토" })
            {
                for (int gi = 0; gi < gysi; gi++)
                {
                    minfo3 = minfo3 + "も" + hyoil + gi.ToString();
                }
            }
            m3m.Add(minfo3);
            for (int i = 0; i < result[0].Count; i++)
            {
                m3m.Add(result[0][i]);
            }

            string sisu_summary = "";

            if (syear != "주별")
            {
                // 창 is expanded to 자,동,진, and years 5 and 6 also include 봉.
                string[] subjaa = inicls.IniControl.getIni(".\\orid.ini", "subj", syear).Replace("창", "자,동,진").Split(',');
                if (syear == "5" || syear == "6") { subjaa = inicls.IniControl.getIni(".\\orid.ini", "subj", syear).Replace("창", "자,동,봉,진").Split(','); }
                List<string> subjaa2 = new List<string>(subjaa);

                bool sagyo = false;
                bool cheyuk = false;
                foreach (string subj in result[2])
                {
                    if (subj == "A") { sagyo = true; }
                    if (subj == "B") { cheyuk = true; }
                }

                // A and B are appended only when they occur in the grid, after the ini subjects.
                if (sagyo)
                {
                    subjaa2.Add("A");
                }
                if (cheyuk)
                {
                    subjaa2.Add("B");
                }

                int[] sisuints = new int[subjaa2.Count];
                int creative = 0;
                foreach (string subj in result[2])
                {
                    // A subject missing from subjaa2 gives IndexOf -1, which throws and is caught,
                    // so it gets no column. It is still counted in 총계, which uses result[2].Count.
                    try
                    {
                        sisuints[subjaa2.IndexOf(subj)] = sisuints[subjaa2.IndexOf(subj)] + 1;
                        // creative adds up the four codes for the 창 figure, and each of them is
                        // also counted in its own column.
                        if (subj == "자" || subj == "동" || subj == "봉" || subj == "진") { creative++; }
                    }
                    catch
                    {
                    }
                }

                for (int i = 0; i < subjaa2.Count; i++)
                {
                    sisu_summary = sisu_summary + subjaa2[i] + "(" + sisuints[i].ToString() + "), ";
                }

                // Example: cells 국,국,자,동,진 give "국(2), 자(1), 동(1), 진(1), 창(3), 총계(5)" for an ini
                // list of 국,창.
                sisu_summary = sisu_summary + "창(" + creative.ToString() + "), ";

                sisu_summary = sisu_summary + "총계(" + result[2].Count.ToString() + ")";
            }

            // minfo and minfo2 are passed as a pair whose entries match by index, and each minfo
            // text has its minfo2 value at the same position.
            List<string> minfo = new List<string>();
            List<string> minfo2 = new List<string>();
            minfo.Add("20○○학년도");
            minfo2.Add(inicls.IniControl.getIni(".\\inis.ini", "ayear", "ayear") + "학년도");
            minfo.Add("▣시수");
            minfo2.Add(sisu_summary);
            if (syear == "주별")
            {
                minfo.Add("과목별 시수");
                minfo2.Add("비고");
                minfo.Add("○학년 ○반");
                minfo2.Add(ban);
                minfo.Add("주-기간");
                minfo2.Add("학년-반");
            }
            else
            {
                minfo.Add("○학년");
                minfo2.Add(syear + "학년");
                minfo.Add("○반");
                minfo2.Add(ban + "반");
            }

            List<string> m2m = new List<string>();
            List<string> m2m2 = new List<string>();

            int adjmaxnum = 4;
            // The default of 4 applies unless edit_adjmaxnum has been set to something other than
            // -1.
            if (edit_adjmaxnum != -1) { adjmaxnum = edit_adjmaxnum; }

            bool adjheight = true;
            if (edit_filename != "") { adjheight = edit_adjheight; }

            int maxcount = m3m.Count - 1;
            // The maximum is 10 plus the data rows (maxcount excludes the header row) plus
            // adjmaxnum. In edit mode this maximum is reported through FormSendEvent_max.
            progressBar1.Maximum = 10 + maxcount + (adjmaxnum);
            int progressvalue1 = progressBar1.Maximum - progressBar1.Value;
            proplusvalue = progressvalue1 / progressBar1.Maximum;
            if (edit_filename != "")
            {
                FormSendEvent_max(progressBar1.Maximum);
            }
            int cellmerge = 1;

            make_line_set_field_load_db3m_ytimeban(m3m, dbfilename, "", minfo, minfo2, adjheight, adjmaxnum, "", "", "2", "", null, null, edit_past_clipboard, edit_dell_clipboard, "", false, fieldname, "", m2m, m2m2, cellmerge, axHwpCtrl1, savefilename2, panel_graphics, result[1], syear, "", gysi);

            if (panel_graphics != null)
            {
                panel_graphics.Dispose();
            }

            foreach (string one in copyfiles)
            {
                axHwpCtrl1.RenameField(one, "");
            }

            // Without a filename, the filled document stays in axHwpCtrl1 unsaved.
            if (savefilename != "")
            {
                axHwpCtrl1.SaveAs(savefilename);
            }

            progressBar1.Value = progressBar1.Maximum;
            panel_progress.Visible = false;

            Cursor.Current = Cursors.Default;


        }



    }
}
