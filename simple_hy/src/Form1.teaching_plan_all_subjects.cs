/*
 * Builds a weekly progress chart covering all subjects for one grade as a document in the HWP
 * control. The all-week entry point splits each requested semester's weeks into pages of four. It
 * calls the connection-taking page builder once per page, writing each page to a numbered file in
 * a merge folder, and then combines those files into one document. Each page call gathers per-week
 * unit text and lesson counts per subject into parallel name and value lists. The template routine
 * then opens a copy of the form, trims and names table cells to match those names, fills them and
 * fits row heights against the page count. The remaining overloads open database connections,
 * delegate to the connection-taking versions and close the connections afterwards.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Windows.Forms;
using System.Data.OleDb;

using HWPCONTROLLib;
using dravalio.schoolmaster.kjuclass;
using dravalio.kju_zip_class;
using dravalio.schoolmaster.hmake_hamsu;
using dravalio.schoolmaster.inicls;
using dravalio.schoolmaster.smhamsu;
using dravalio.web_hamsu;
using dravalio.schoolmaster.db_out_in;
using dravalio.schoolmaster.ss_mhangsa;
using dravalio.schoolmaster.setting_ban;
using dravalio.schoolmaster.sj_jaegusung;
using dravalio.schoolmaster.tukbulsil;

namespace dravalio.schoolmaster.simple_hy
{
	/// <summary>
	/// Form1에 대한 요약 설명입니다.
	/// </summary>
	public sealed partial class Form1 : System.Windows.Forms.Form
	{
        /// <summary>
        /// Renders the pages for semester 1, semester 2 or both (hakgi "1", "2" or "0") and merges
        /// them into savefilename. Page files go into the folder from make_hap_dir and are named by
        /// a counter that starts at 10 and keeps rising across both semesters, so page file names
        /// never collide.
        /// </summary>
        public void p_sjjindo_allsubj_allweek(string syear, string hakgi, string savefilename)
        {
            // An empty folder name ends the run before any ini value is read or any database is
            // opened.
            string hap_dirname = make_hap_dir();
            if (hap_dirname == "") return;

            // The ini value for this grade is a comma-separated list of subject codes, and each
            // code becomes one subject row on the page. Both semester lists start from this same
            // value.
            string sublist = IniControl.getIni(@".\orid.ini", @"subj", syear);
            string sublist2 = sublist;
            g_siilsu_get.Form1 fff = new g_siilsu_get.Form1(1);
            // The four counts decide whether the school-autonomy columns A and B are appended:
            // indices 0 and 1 extend the semester 1 list, and indices 2 and 3 extend the semester
            // 2 list. For example, counts {2,0,0,3} give semester 1 "...,A" and semester 2
            // "...,B".
            int[] last1 = fff.hakgi_hakja_sisu2(syear);
            if (last1[0] > 0) sublist += ",A";
            if (last1[1] > 0) sublist += ",B";
            if (last1[2] > 0) sublist2 += ",A";
            if (last1[3] > 0) sublist2 += ",B";
            List<string> sublist_list = new List<string>(sublist.Split(','));
            List<string> sublist2_list = new List<string>(sublist2.Split(','));

            // When the flag is "1", it is passed to each page as view_silsi, and the page writes
            // the same counts a second time into the v_ss/v_nn and v_tt/v_ttn cells.
            bool nusisu=false;
            if( IniControl.getIni(@".\printhml.ini", @"set", "nusisu") == "1" ) {
                nusisu=true;
            }

            // Used as the file name of each rendered page inside the merge folder; it is
            // incremented after every page call.
            int start_page_num=10;

            bool monh_sj=false;
            string monh_cs = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=sm_md.mdb";
            // With the monthly-events option on, apply_month_hangsa runs first and the calendar
            // database is read from the bin folder instead of the working folder.
            if (IniControl.getIni(@".\printhml.ini", @"printform", "monh_sjallweek") == "1")
            {
                monh_sj = true;
                apply_month_hangsa();
                monh_cs = @"Provider=Microsoft.Jet.OLEDB.4.0;Data Source=bin\sm_md.mdb";
            }
            
            OleDbConnection Conn_sm = new OleDbConnection(monh_cs);
            Conn_sm.Open();

            OleDbConnection Conn_y = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=year_table.mdb");
            Conn_y.Open();

            List<string>[] s1, s1m, s1w, s1t;
            // The lists are indexed [0] for semester 1 and [1] for semester 2. The loops below
            // read s1m, s1w and bigolist with the same index i as s1t, so each must hold at least
            // as many entries as s1t for that semester, or the indexing throws.
            fff.month_week_gigan_per_hakgi(out s1, out s1m, out s1w, out s1t, Conn_sm);
            List<string>[] bigolist = fff.bigo_week(syear, false, false, false, "", false, monh_sj, false, Conn_sm);
            fff.Dispose();

            // Reads st2 from the first time_table row whose u1 is '2', and passes it to every page
            // as st2year for the lesson-count lookups. The result of Read is not checked, so the
            // query must return a row.
            OleDbCommand cmd = new OleDbCommand("Select st2 From time_table Where u1 = '2' ", Conn_y);
            OleDbDataReader rs = cmd.ExecuteReader();
            rs.Read();
            string gt1_st2 = rs[0].ToString();
            rs.Close();



            // These buffers hold up to four weeks, the width of one printed page. They are emitted
            // and cleared when full, and emitted once more after the last week.
            List<string> weekm_list = new List<string>();
            List<string> weekt_list = new List<string>();
            List<string> bigo_list = new List<string>();
            List<string> gigan_list = new List<string>();

            // With hakgi "0", semester 1 is rendered here and semester 2 follows in the next
            // block.
            if (hakgi == "1" || hakgi == "0")
            {
                OleDbConnection Conn_sj = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=sj1.mdb");
                Conn_sj.Open();
                for (int i = 0; i < s1t[0].Count; i++)
                {

                    // A full buffer is flushed before the current week is added, so each page
                    // carries exactly four weeks, except possibly the last one.
                    if (weekt_list.Count >= 4)
                    {
                        string opt="";
                        // opt selects the page variant: "0" keeps the ##0 and ##1 rows, "1" adds
                        // the semester-total cells, and an empty value drops both. Flushes happen
                        // at i = 4, 8 and so on, so only the first flush gets "0" and later
                        // in-loop flushes get an empty option.
                        if( i<=4 ) opt="0";
                        else if( i==s1t[0].Count ) opt = "1";
                        p_sjjindo_allsubj_week(syear, "1", sublist_list, weekm_list, weekt_list, bigo_list, gigan_list, opt, gt1_st2, nusisu, hap_dirname + "\\" + start_page_num.ToString(), Conn_sj, Conn_sm, Conn_y);
                        start_page_num++;
                        weekm_list.Clear();
                        weekt_list.Clear();
                        bigo_list.Clear();
                        gigan_list.Clear();
                    }
                    weekm_list.Add(s1m[0][i]);
                    weekt_list.Add(s1t[0][i]);
                    gigan_list.Add(s1w[0][i]);
                    bigo_list.Add(bigolist[0][i]);

                    // The last week flushes whatever is buffered, from one to four weeks. Trace
                    // with 10 weeks: i=4 emits weeks 0–3 as page 10 with "0", i=8 emits weeks 4–7
                    // as page 11 with "", and i=9 emits weeks 8–9 as page 12 with "1". With four
                    // or fewer weeks, the single page gets "0" and no total row.
                    if (i == s1t[0].Count - 1)
                    {
                        string opt = "";
                        if (i <= 4) opt = "0";
                        else if (i == s1t[0].Count - 1) opt = "1";
                        p_sjjindo_allsubj_week(syear, "1", sublist_list, weekm_list, weekt_list, bigo_list, gigan_list, opt, gt1_st2, nusisu, hap_dirname + "\\" + start_page_num.ToString(), Conn_sj, Conn_sm, Conn_y);
                        start_page_num++;
                    }


                }
                Conn_sj.Close();
            }
            // The final flush does not clear the buffers, so they are cleared here to keep
            // semester 1 weeks out of semester 2.
            weekm_list.Clear();
            weekt_list.Clear();
            bigo_list.Clear();
            gigan_list.Clear();
            
            // Semester 2 repeats the same paging with sj2.mdb, the semester 2 subject list and
            // index [1] of the calendar lists. start_page_num continues from where semester 1
            // stopped.
            if( hakgi=="2" || hakgi=="0" ) {
                OleDbConnection Conn_sj = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=sj2.mdb");
                Conn_sj.Open();
                for (int i = 0; i < s1t[1].Count; i++)
                {

                    if (weekt_list.Count >= 4)
                    {
                        string opt="";
                        if( i<=4 ) opt="0";
                        else if( i==s1t[1].Count ) opt = "1";
                        p_sjjindo_allsubj_week(syear, "2", sublist2_list, weekm_list, weekt_list, bigo_list, gigan_list, opt, gt1_st2, nusisu, hap_dirname + "\\" + start_page_num.ToString(), Conn_sj, Conn_sm, Conn_y);
                        start_page_num++;
                        weekm_list.Clear();
                        weekt_list.Clear();
                        bigo_list.Clear();
                        gigan_list.Clear();
                    }
                    weekm_list.Add(s1m[1][i]);
                    weekt_list.Add(s1t[1][i]);
                    gigan_list.Add(s1w[1][i]);
                    bigo_list.Add(bigolist[1][i]);

                    if (i == s1t[1].Count - 1)
                    {
                        string opt = "";
                        if (i <= 4) opt = "0";
                        else if (i == s1t[1].Count - 1) opt = "1";
                        p_sjjindo_allsubj_week(syear, "2", sublist2_list, weekm_list, weekt_list, bigo_list, gigan_list, opt, gt1_st2, nusisu, hap_dirname + "\\" + start_page_num.ToString(), Conn_sj, Conn_sm, Conn_y);
                        start_page_num++;
                    }

                }
                Conn_sj.Close();
            }

            Conn_sm.Close();
            Conn_y.Close();

            // The title is stored in savefilenameonly_more and shown as the form caption.
            // hapchigi_hfile then combines the numbered page files in the folder into
            // savefilename.
            savefilenameonly_more = this.Text = "전과목진도표(주별)";
            hapchigi_hfile(hap_dirname, savefilename, "",true, false, true);

            axHwpCtrl1.Focus();
        }
        /// <summary>
        /// Opens year_table.mdb, sm_md.mdb from the working folder, and sj1.mdb or sj2.mdb (any
        /// hakgi other than "2" uses sj1.mdb). It then runs the connection-taking overload and
        /// closes all three connections.
        /// </summary>
        public void p_sjjindo_allsubj_week(string syear,string hakgi, List<string> sublist, List<string> weeklist, List<string> weektlist, List<string> bigo, List<string> gigan, string weekjj, string st2year, bool view_silsi, string savefilename)
        {
            OleDbConnection Conn_y = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=year_table.mdb");
            Conn_y.Open();

            OleDbConnection Conn_smmd = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=sm_md.mdb");
            Conn_smmd.Open();

            string sj_cs = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=sj1.mdb";
            if (hakgi == "2") sj_cs = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=sj2.mdb";

            OleDbConnection Conn_sj = new OleDbConnection(sj_cs);
            Conn_sj.Open();

            p_sjjindo_allsubj_week(syear, hakgi, sublist, weeklist, weektlist, bigo, gigan, weekjj, st2year, view_silsi, savefilename, Conn_sj, Conn_smmd, Conn_y);

            Conn_y.Close();
            Conn_smmd.Close();
            Conn_sj.Close();
        }
        /// <summary>
        /// Builds one page of up to four weeks. Each week and subject becomes a cell name plus a
        /// value, held in the parallel lists v_f and v_t, which are handed to the template routine
        /// to name the matching table cells and fill them. weekjj selects the page variant, and a
        /// nonempty savefilename saves the finished page there.
        /// </summary>
        public void p_sjjindo_allsubj_week(string syear, string hakgi, List<string> sublist, List<string> weeklist, List<string> weektlis, List<string> bigo, List<string> gigan, string weekjj, string st2year, bool view_silsi, string savefilename, OleDbConnection Conn_sj, OleDbConnection Conn_smmd, OleDbConnection Conn_y)
        {
            Cursor.Current = Cursors.WaitCursor;


            // int.Parse throws on any non-numeric text, so hakgi must be a number, including "0".
            int i_hakgi = int.Parse(hakgi);

            g_siilsu_get.Form1 ff = new g_siilsu_get.Form1(1);

            string yid, copyfilename, savename;
            // Looks up the field id, the template file name and the title for this grade and
            // semester. Any empty result falls back to a default: the id ends in the semester
            // number, the template is named sjaweek, and the default title is also stored in
            // savefilenameonly.
            get_yid_dbfile_name_by_pjj(syear, hakgi, false, null, out yid, out copyfilename, out savename);
            if (yid == "") yid = "$#gj_sjaweek^" + hakgi;
            if (copyfilename == "") copyfilename = "sjaweek";
            if (savename == "") savename = savefilenameonly = "교과진도표(주별) " + hakgi + "학기";
            string savename_prepare = savename;
            




            progressBar1.Maximum = 100;
            string s2;
            Graphics g = null;
            // The progress panel and its title text are shown only when no file is being edited.
            // savename is reused as that progress text. The Graphics drawn on here is handed down
            // so the template routine can append progress dots.
            if (edit_filename == "")
            {
                progressBar1.Value = 0;
                panel_progress.Visible = true;
                savename = "《 " + savename_prepare + " 》양식을 작성하고 있습니다.";
                g = this.panel_progress.CreateGraphics();
                g.DrawString(savename, this.Font, Brushes.Black, 5, 8);
            }
            else
            {
                panel_progress.Visible = false;
                savename = "";
            }

            List<string> v_f = new List<string>();
            List<string> v_t = new List<string>();



            // The week index i (0–3) becomes part of every cell name and matches the four week
            // columns that the template routine names later.
            for (int i = 0; i < weektlis.Count; i++)
            {
                v_f.Add("v_week" + i.ToString());
                // Example: week "3" with the period "3.18~3.22" yields the header text "3주 (
                // 3.18~3.22 )".
                v_t.Add(weeklist[i]+"주 ( "+gigan[i]+" )");
                v_f.Add("v_bigo" + i.ToString());
                v_t.Add(bigo[i]);

                int mul_sub = 0;
                int mul_sj = 0;
                foreach (string k in sublist)
                {
                    // For each subject code k, the unit text for the week goes to v_dan{i}_{k};
                    // for example, v_dan2_국 holds the third week of 국.
                    string dan = ff.get_week_dan_chasi(k, weektlis[i], "", syear, Conn_sj);
                    v_f.Add("v_dan" + i.ToString()+"_"+k);
                    v_t.Add(dan);

                    string[] ssl;
                    // ssl[0] and ssl[1] are the texts placed in the two count cells, and nums
                    // supplies the two numbers added into the week totals.
                    int[] nums = ff.get_subj_week_sisu(k, weektlis[i], st2year, hakgi, syear, out ssl, Conn_y);
                    v_f.Add("v_s" + i.ToString() + "_" + k);
                    v_t.Add(ssl[0]);
                    v_f.Add("v_n" + i.ToString() + "_" + k);
                    v_t.Add(ssl[1]);
                    // With view_silsi, the same two texts are repeated into the v_ss/v_nn cells of
                    // the second count row, so both rows show identical values.
                    if (view_silsi)
                    {
                        v_f.Add("v_ss" + i.ToString() + "_" + k);
                        v_t.Add(ssl[0]);
                        v_f.Add("v_nn" + i.ToString() + "_" + k);
                        v_t.Add(ssl[1]);
                    }
                    // These are totals across subjects for week i. For example, three subjects
                    // with nums[0] of 4, 3 and 2 give v_t{i} = "9".
                    mul_sub += nums[0];
                    mul_sj += nums[1];
                }
                v_f.Add("v_t" + i.ToString());
                v_t.Add(mul_sub.ToString());
                v_f.Add("v_tn" + i.ToString());
                v_t.Add(mul_sj.ToString());
                if (view_silsi)
                {
                    v_f.Add("v_tt" + i.ToString());
                    v_t.Add(mul_sub.ToString());
                    v_f.Add("v_ttn" + i.ToString());
                    v_t.Add(mul_sj.ToString());
                }

            }
                    
            // Only the last page carries semester-wide totals for all subjects. They go in $$2_0
            // and $$2_1, which the template routine creates by merging cells.
            if (weekjj == "1")
            {
                string[] str34 = ff.get_hakgi_sisu_all_subj(sublist, st2year, hakgi, syear, Conn_y);
                v_f.Add("$$2_0");
                v_t.Add(str34[0]);
                v_f.Add("$$2_1");
                v_t.Add(str34[1]);
            }


                    
            // The working template in hdb is copied from hdb2 only when it is missing and no
            // save-file edit is active; an existing hdb copy is reused.
            s2 = @"hdb/" + copyfilename;
            if (edit_savefilename == "")
            {
                if (!File.Exists(s2))
                    File.Copy(@"hdb2/"+copyfilename, s2, true);
            }
                    
            List<string> earr = new List<string>();
            List<string> rarr = new List<string>();
                    
            // Placeholder texts in the form and their replacements are paired by index. hakgi "0"
            // replaces the semester placeholder with an empty string.
            earr.Add("20○○학년도"); rarr.Add(IniControl.getIni(@".\inis.ini", @"ayear", "ayear") + "학년도");
            earr.Add("○학기");
            if (hakgi == "0") rarr.Add("");
            else rarr.Add(hakgi + "학기");
            earr.Add("○학년"); rarr.Add(syear + "학년");
            earr.Add("○반"); rarr.Add(IniControl.getIni(@".\usd.ini", @"login", "aban") + "반");
            earr.Add("○○ 교육과정 진도표"); rarr.Add("연간 교육과정 진도표");

            List<string> xrange1 = new List<string>();
            List<string> xrange2 = new List<string>();
            // downnum caps the rounds of row-height fitting and defaults to 20 unless
            // edit_adjmaxnum sets another value. Height fitting is on unless an edit file supplies
            // its own setting.
            int downnum=20;
            if (edit_adjmaxnum != -1) downnum = edit_adjmaxnum;
            bool adjheight=true;
            if( edit_filename != "" ) adjheight = edit_adjheight;
            int maxpage=0;

            // maxpage 0 lets the routine grow rows for as long as the page count holds. The save
            // name passed is empty, so the routine leaves the document open in the control. jgiho
            // receives yid, which becomes the name and bookmark of the first subject cell.
            this.make_line_set_field_load_db3m_sjaweek(v_f, copyfilename, "", earr, rarr, adjheight, downnum, "", "", "", "", null, null, edit_past_clipboard, edit_dell_clipboard, "", false, yid, "", xrange1, xrange2, maxpage, axHwpCtrl1, savename, g, null,true,v_t, weeklist, weekjj, hakgi, st2year, sublist);
            if (g != null) g.Dispose();

            // The page is saved here rather than inside the template routine.
            // p_sjjindo_allsubj_allweek passes the numbered page path.
            if (savefilename != "") axHwpCtrl1.SaveAs(savefilename);
            progressBar1.Value = progressBar1.Maximum;
            panel_progress.Visible = false;
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Opens the form and rewrites placeholder text. It shapes the table to the subject list
        /// and page variant, names the cells and fills field_list[i] with nae_list[i]. It then
        /// grows or shrinks rows against the page count and optionally saves. It returns false when
        /// field_list is empty or when any step throws, since the whole body sits in one catch-all.
        /// </summary>
        private bool make_line_set_field_load_db3m_sjaweek(List<string> field_list, string hwpfile, string open_file, List<string> st_old, List<string> st_new, bool adjust_height, int downnum, string hap_colume, string thickline, string adjcolnumidx, string savefilename, List<string> insertfile_inbookmark, List<string> dellbookmark, bool past_clipboard, bool delet_pasted, string adjust_paperblank, bool adjust_tablewidth, string jgiho, string bookmarkfiledir, List<string> st_old2,List<string> st_new2, int maxpage, AxHWPCONTROLLib.AxHwpCtrl axHwpCtrl, string yname, Graphics g, List<string> dellfield, bool is_hapsell, List<string> nae_list, List<string> weeklist, string weekjj, string hakgi, string st2year, List<string> sublist)
        {
            try
            {
                if (field_list == null || field_list.Count == 0) return false;
                string hwpf = "";
                // When pre_openfile is set, the document already in the control is used. Otherwise
                // testfile, a fresh template copy, edit_filename or open_file is opened, in that
                // order of preference.
                if (!pre_openfile)
                {

                    if (testfile != "")
                    {
                        hwpf = testfile;
                        axHwpCtrl.RegisterModule("FilePathCheckDLL", modulename);
                        axHwpCtrl.Open(hwpf);
                    }
                    else if (open_file == "")
                    {
                        if (edit_filename == "")
                        {
                            string nonefilename = Path.GetFileName(hwpfile);
                            string criad = "";
                            // A bare template name is looked up under hdb/, and a name with a
                            // folder part is used as given. The copy goes to the first unused name
                            // from bin2/<name>0 to bin2/<name>199, so earlier copies are kept.
                            if (nonefilename == hwpfile) criad = @"hdb/";
                            string out_dir = @"bin2/";
                            for (int i1 = 0; i1 < 200; i1++)
                            {
                                hwpf = out_dir + nonefilename + i1.ToString();
                                if (!File.Exists(hwpf) )
                                {
                                    File.Copy(criad + hwpfile, hwpf, true);
                                    break;
                                }
                            }
                            set_page_margine_usersetting(hwpf);
                        }
                        else hwpf = edit_filename;
                        if (hwpf == "") return false;
                        // With adjust_paperblank set, the file goes through
                        // set_tablewidth_to_pagewidth_allcell_usingxml instead of being opened
                        // directly here.
                        if (adjust_paperblank != "")
                        {
                            set_tablewidth_to_pagewidth_allcell_usingxml(false, hwpf, hwpf, true);
                        }
                        else
                        {
                            axHwpCtrl.RegisterModule("FilePathCheckDLL", modulename);
                            axHwpCtrl.Open(hwpf);
                        }
                    }
                    else
                    {
                        hwpf = open_file;
                        if (adjust_paperblank != "")
                        {
                            set_tablewidth_to_pagewidth_allcell_usingxml(false, "", hwpf, true);
                        }
                    }
                }


                set_printhml_font(true, false, true, false, axHwpCtrl);

                send_event_progress(1);
                // AllReplace runs once per placeholder over the whole document, without prompts.
                // st_new must have at least as many entries as st_old.
                if (st_old != null && st_old.Count > 0)
                {
                    DHwpAction act = (DHwpAction)axHwpCtrl.CreateAction("AllReplace");
   
                    DHwpParameterSet pset = (DHwpParameterSet)act.CreateSet();

                    for (int j = 0; j < st_old.Count; j++)
                    {
                        pset.SetItem("FindString", st_old[j] );
                        pset.SetItem("ReplaceString", st_new[j] );
                        pset.SetItem("Direction", 2);
                        pset.SetItem("IgnoreMessage", 1 );
                        act.Execute(pset);
                    }
                }
                // Pages other than the first drop the rows at ##0 and ##1, so those rows appear
                // only on a page built with weekjj "0".
                if (weekjj != "0")
                {
                    if (axHwpCtrl.MoveToField("##0"))
                    {
                        axHwpCtrl.Run("TableDeleteRow");
                    }
                    if (axHwpCtrl.MoveToField("##1"))
                    {
                        axHwpCtrl.Run("TableDeleteRow");
                    }
                }

                // The form holds rows for 13 subjects, 0_0 to 12_0, and unused rows are deleted
                // from the bottom up. For example, 10 subjects give del_count 3, which deletes
                // 12_0, 11_0 and 10_0. More than 13 subjects makes some_field below go out of
                // range, and the catch then returns false.
                string[] subject_rows = {"12_0", "11_0", "10_0", "9_0", "8_0", "7_0", "6_0", "5_0", "4_0", "3_0", "2_0", "1_0", "0_0" };
                int del_count = subject_rows.Length - sublist.Count;
                for (int i = 0; i < del_count; i++)
                {
                    if (axHwpCtrl.MoveToField(subject_rows[i]))
                    {
                        axHwpCtrl.Run("TableDeleteRow");
                    }
                }

                string[] some_field = { "0_0", "1_0", "2_0", "3_0", "4_0", "5_0", "6_0", "7_0", "8_0", "9_0", "10_0", "11_0", "12_0" };
                for (int i = 0; i < sublist.Count; i++)
                {
                    axHwpCtrl.PutFieldText(some_field[i], fix_subjname_weeksj(sublist[i]));
                    // Each subject row gets its full name in column 0. The four cells to the right
                    // of i_1 are then named v_dan0_k to v_dan3_k, which must match the names built
                    // in p_sjjindo_allsubj_week for the fill step to reach them.
                    if (axHwpCtrl.MoveToField(i.ToString() + "_1"))
                    {
                        for (int j = 0; j < 4; j++)
                        {
                            axHwpCtrl.Run("TableRightCell");
                            axHwpCtrl.SetCurFieldName("v_dan" + j.ToString() + "_" + sublist[i]);
                        }
                    }
                    // Rows i_2 and i_3 hold two cells per week, so eight moves name alternating
                    // count cells: v_s0_k, v_n0_k, v_s1_k and so on up to v_n3_k.
                    if (axHwpCtrl.MoveToField(i.ToString() + "_2"))
                    {
                        for (int j = 0; j < 4; j++)
                        {
                            axHwpCtrl.Run("TableRightCell");
                            axHwpCtrl.SetCurFieldName("v_s" + j.ToString() + "_" + sublist[i]);
                            axHwpCtrl.Run("TableRightCell");
                            axHwpCtrl.SetCurFieldName("v_n" + j.ToString() + "_" + sublist[i]);
                        }
                    }

                    if (axHwpCtrl.MoveToField(i.ToString() + "_3"))
                    {
                        for (int j = 0; j < 4; j++)
                        {
                            axHwpCtrl.Run("TableRightCell");
                            axHwpCtrl.SetCurFieldName("v_ss" + j.ToString() + "_" + sublist[i]);
                            axHwpCtrl.Run("TableRightCell");
                            axHwpCtrl.SetCurFieldName("v_nn" + j.ToString() + "_" + sublist[i]);
                        }
                    }
                }

                // On the last page, the $$0 cell is merged with the cell below it. At $$2_0, the
                // cell to its right and the seven after it (eight in all) are merged into one cell
                // named $$2_1, which receives the second semester total.
                if (weekjj == "1")
                {
                    axHwpCtrl.PutFieldText("$$1_0","실시");
                    axHwpCtrl.PutFieldText("$$2", hakgi + "학기 계");
                    if (axHwpCtrl.MoveToField("$$0"))
                    {
                        axHwpCtrl.Run("TableCellBlockExtendAbs");
                        axHwpCtrl.Run("TableLowerCell");
                        axHwpCtrl.Run("TableMergeCell");
                    }
                    if (axHwpCtrl.MoveToField("$$2_0") )
                    {
                        axHwpCtrl.Run("TableRightCell");
                        axHwpCtrl.Run("TableCellBlockExtendAbs");
                        for (int i = 0; i < 7; i++)
                        {
                            axHwpCtrl.Run("TableRightCell");
                        }
                        axHwpCtrl.Run("TableMergeCell");
                        axHwpCtrl.MoveToField("$$2_0");
                        axHwpCtrl.Run("TableRightCell");
                        axHwpCtrl.SetCurFieldName("$$2_1");
                    }
                }
                else
                {
                    // Other pages delete the $$1 row and merge $$0 with the cell below it.
                    if (axHwpCtrl.MoveToField("$$1"))
                    {
                        axHwpCtrl.Run("TableDeleteRow");
                    }
                    if (axHwpCtrl.MoveToField("$$0"))
                    {
                        axHwpCtrl.Run("TableCellBlockExtendAbs");
                        axHwpCtrl.Run("TableLowerCell");
                        axHwpCtrl.Run("TableMergeCell");

                        
                    }
                }
                

                // The week-total rows are named like the subject count rows: v_t/v_tn pairs to the
                // right of $$0_0, and v_tt/v_ttn pairs in the row below, matching the totals built
                // per week.
                if (axHwpCtrl.MoveToField("$$0_0") ) {
                    for (int i = 0; i < 4; i++)
                    {
                        axHwpCtrl.Run("TableRightCell");
                        axHwpCtrl.SetCurFieldName("v_t" + i.ToString() );
                        axHwpCtrl.Run("TableRightCell");
                        axHwpCtrl.SetCurFieldName("v_tn"+ i.ToString());
                    }
                    axHwpCtrl.MoveToField("$$0_0");
                    axHwpCtrl.Run("TableLowerCell");
                    for (int i = 0; i < 4; i++)
                    {
                        axHwpCtrl.Run("TableRightCell");
                        axHwpCtrl.SetCurFieldName("v_tt" + i.ToString() );
                        axHwpCtrl.Run("TableRightCell");
                        axHwpCtrl.SetCurFieldName("v_ttn"+ i.ToString());
                    }
                }

                List<string> fieldlist2 = new List<string>();
                string[] template_fields = axHwpCtrl.GetFieldList().Split('\x02');
                foreach (string k in template_fields)
                {
                    if (k.Length > 3 && k.Substring(0, 2) == "#$")
                    {
                        foreach (string k2 in k.Split('&'))
                        {
                            fieldlist2.Add(k2);
                        }
                    }
                }

                dell_titelcell(axHwpCtrl);
                // A failure while pasting from the clipboard is ignored, so the form is still
                // produced.
                if (past_clipboard && Clipboard.GetText() != "")
                {
                    try
                    {
                        paste_clipboard_top("", axHwpCtrl);
                    }
                    catch { }
                }

                send_event_progress(1);

                int rou = 1;
                axHwpCtrl.MoveToField("0_0");
                for (int i1 = 0; i1 < 500; i1++)
                {
                    axHwpCtrl.Run("TableRightCell");
                    if (axHwpCtrl.GetTableCellAddr(0) == 0) break;
                    rou++;
                }

                
                // For bookmark insertion, a first entry of "-1" skips the step, and an empty first
                // entry inserts from bookmarkfiledir. Otherwise each entry splits on 'レ', and
                // entries without two parts are skipped.
                if (insertfile_inbookmark != null && insertfile_inbookmark.Count > 0)
                {
                    if (insertfile_inbookmark[0] != "-1")
                    {
                        if (insertfile_inbookmark[0] == "")
                        {
                            insert_file_to_bookmark( bookmarkfiledir, axHwpCtrl);
                        }
                        else
                        {
                            foreach (string k in insertfile_inbookmark)
                            {
                                string[] k1 = k.Split('レ');
                                if (k1.Length > 1) insert_file_to_bookmark(k1[0], k1[1], bookmarkfiledir, axHwpCtrl);
                            }
                        }
                    }

                }
                // Empty names in dellbookmark are skipped.
                if (dellbookmark != null && dellbookmark.Count > 0)
                {
                    foreach (string k in dellbookmark)
                    {
                        if (k != "")
                        {
                            delete_bookmark(k, true, axHwpCtrl);
                        }
                    }
                }
                send_event_progress(1);
                // Filling happens only after all cells have been named, because PutFieldText
                // addresses cells by the names set above. nae_list must hold at least as many
                // entries as field_list.
                for (int i = 0; i < field_list.Count; i++)
                {
                    axHwpCtrl.PutFieldText(field_list[i], nae_list[i] );
                }
                send_event_progress(1);
                axHwpCtrl.MoveToField("0_0");
                axHwpCtrl.Run("TableCellBlock");
                axHwpCtrl.Run("TableCellBlockExtend");
                axHwpCtrl.Run("TableCellBlockExtend");
                axHwpCtrl.Run("TableResizeDown");
                axHwpCtrl.Run("TableResizeUp");
                axHwpCtrl.MoveToField("0_0");



                // The second replacement pass runs after filling, so it also reaches text that
                // came from nae_list. The week chart passes empty lists, so nothing is replaced.
                if (st_old2 != null && st_old2.Count>0)
                {
                    DHwpAction act = (DHwpAction)axHwpCtrl.CreateAction("AllReplace");
   
                    DHwpParameterSet pset = (DHwpParameterSet)act.CreateSet();

                    for (int j = 0; j < st_old2.Count; j++)
                    {
                        pset.SetItem("FindString", st_old2[j] );
                        pset.SetItem("ReplaceString", st_new2[j] );
                        pset.SetItem( "Direction", 2);
                        pset.SetItem("IgnoreMessage", 1 );
                        act.Execute(pset);
                    }
                }
                

                send_event_progress(1);

                int downnum1 = 0;
                // If the filled page already spills onto more pages, the unit and remarks cells
                // get smaller text. The block starting at ##2 is then shrunk downnum steps before
                // the page count is taken.
                if (adjust_height)
                {
                    if (axHwpCtrl.PageCount > 1)
                    {
                        List<string> myfieldlist = new List<string>();



                        foreach (string rrkr in sublist)
                        {
                            for (int rrki = 0; rrki < 4; rrki++)
                            {
                                myfieldlist.Add("v_dan" + rrki.ToString() + "_" + rrkr[0].ToString());
                            }
                        }

                        for (int rrki = 0; rrki < 4; rrki++)
                        {
                            myfieldlist.Add("v_bigo" + rrki.ToString() );
                        }

                        ff_font_and_size(myfieldlist, false, true, 0, true, "", "700",
                            false, "", false, "", 0, axHwpCtrl);

                        axHwpCtrl.MoveToField("##2");
                        axHwpCtrl.Run("TableCellBlock");
                        axHwpCtrl.Run("TableCellBlockExtend");
                        axHwpCtrl.Run("TableCellBlockExtend");
                        for (int rri = 0; rri < downnum; rri++)
                        {
                            axHwpCtrl.Run("TableResizeUp");
                        }
                        
                        axHwpCtrl.MoveToField("0_0");
                    }
                    // pagenum is the page count after any shrinking above, and every later fitting
                    // step compares against it.
                    int pagenum=  axHwpCtrl.PageCount;
                    bool adj_done = false;

                    // With no limit (maxpage 0), or when the page is within the limit, rows grow
                    // step by step while the page count holds.
                    if (pagenum <= maxpage || maxpage == 0)
                    {
                        List<string> donefield = new List<string>();
                        // Each round enlarges every i_1 row by one step. As soon as the page count
                        // changes, steps are undone from the newest back until the count returns,
                        // and fitting stops. Example: if growing 2_1 adds a page, 2_1 is shrunk
                        // first, and the loop ends once the count is restored.
                        for (int i = 0; i < downnum && !adj_done; i++)
                        {
                            for (int rrki = 0; rrki < sublist.Count && !adj_done; rrki++)
                            {
                                string downfield = rrki.ToString() + "_1";
                                donefield.Add(downfield);
                                axHwpCtrl.MoveToField(downfield);
                                axHwpCtrl.Run("TableCellBlockExtendAbs");
                                axHwpCtrl.Run("TableResizeDown");
                                if (axHwpCtrl.PageCount != pagenum)
                                {
                                    int ii = 0;
                                    for (int h = donefield.Count - 1; h >= 0; h--)
                                    {
                                        axHwpCtrl.MoveToField(donefield[h]);
                                        axHwpCtrl.Run("TableCellBlockExtendAbs");
                                        axHwpCtrl.Run("TableResizeUp");
                                        if (axHwpCtrl.PageCount == pagenum)
                                        {
                                            ii++;
                                            if (ii >= 0)
                                            {
                                                adj_done = true;
                                                break;
                                            }
                                        }
                                    }
                                }
                            }
                            if (adj_done) break;

                            if (yname != "" && edit_filename == "" && g != null)
                            {
                                try
                                {
                                    yname = yname + ".";
                                    panel_progress.Refresh();
                                    g.DrawString(yname, this.Font, Brushes.Black, 5, 8);
                                }
                                catch { }
                            }
                            // downnum1 counts rounds that ran to completion; each completed round
                            // also appends a dot to the progress text.
                            downnum1++;


                            // Only in the first round are the i_2 and i_3 count rows grown as
                            // well, one step each, with the same rollback rule.
                            if (i == 0)
                            {
                                for (int rrki = 0; rrki < sublist.Count && !adj_done; rrki++)
                                {
                                    string downfield = rrki.ToString() + "_2";
                                    donefield.Add(downfield);
                                    axHwpCtrl.MoveToField(downfield);
                                    axHwpCtrl.Run("TableCellBlockExtendAbs");
                                    axHwpCtrl.Run("TableResizeDown");
                                    downfield = rrki.ToString() + "_3";
                                    donefield.Add(downfield);
                                    axHwpCtrl.MoveToField(downfield);
                                    axHwpCtrl.Run("TableCellBlockExtendAbs");
                                    axHwpCtrl.Run("TableResizeDown");
                                    if (axHwpCtrl.PageCount != pagenum)
                                    {
                                        int ii = 0;
                                        for (int h = donefield.Count - 1; h >= 0; h--)
                                        {
                                            axHwpCtrl.MoveToField(donefield[h]);
                                            axHwpCtrl.Run("TableCellBlockExtendAbs");
                                            axHwpCtrl.Run("TableResizeUp");
                                            if (axHwpCtrl.PageCount == pagenum)
                                            {
                                                ii++;
                                                if (ii >= 0)
                                                {
                                                    adj_done = true;
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else
                    {

                        // When the page count exceeds a nonzero maxpage, the i_1 rows are shrunk
                        // step by step until the count equals maxpage or downnum rounds have
                        // passed.
                        for (int i = 0; i < downnum; i++)
                        {
                            for (int rrki = 0; rrki < sublist.Count; rrki++)
                            {
                                string downfield = rrki.ToString() + "_1";
                                axHwpCtrl.MoveToField(downfield);
                                axHwpCtrl.Run("TableCellBlockExtendAbs");
                                axHwpCtrl.Run("TableResizeUp");
                                if (axHwpCtrl.PageCount == maxpage)
                                    {
                                        adj_done = true;
                                        break;
                                    }
                            }
                            if (adj_done) break;
                            if (yname != "" && edit_filename == "" && g != null)
                            {
                                try
                                {
                                    yname = yname + ".";
                                    panel_progress.Refresh();
                                    g.DrawString(yname, this.Font, Brushes.Black, 5, 8);
                                    send_event_progress(1);
                                }
                                catch { }
                            }
                            downnum1++;
                        }
                    }
                }
                send_event_progress(1);
                if (g != null) g.Dispose();
                
                // This is the number of rounds left unused. For example, downnum 20 with fitting
                // stopped after 6 full rounds passes 14 to add_adjh_num_progress. Without height
                // fitting, downnum1 stays 0 and the full downnum is passed.
                int rrr = downnum - downnum1;
                if (rrr > 0)
                {
                    add_adjh_num_progress(rrr, 1);
                }
                
                axHwpCtrl.MovePos();



                // Removing a pasted top table is also allowed to fail silently.
                if(delet_pasted)
                {
                    try
                    {
                        dell_table_top( "", axHwpCtrl);
                    }
                    catch { }
                }

                
                    
                send_event_progress(1);
                // Renaming to an empty string strips each listed field name from the document.
                if (dellfield != null)
                {
                    foreach (string n in dellfield)
                    {
                        axHwpCtrl.RenameField(n,"");
                    }
                }
                // The first subject cell is renamed to jgiho and bookmarked. This removes its 0_0
                // name, so the step must come after every move to 0_0.
                if (jgiho != "")
                {
                    axHwpCtrl.MoveToField("0_0");
                    axHwpCtrl.SetCurFieldName(jgiho);
                    set_bookmark(jgiho, axHwpCtrl);
                }

                // savefilename is either a path, or two parts joined by 'レ' whose second part is
                // passed as the second argument of SaveAs. After saving, the control is cleared.
                if (savefilename != "") {
                    string[] s_temp = savefilename.Split('レ');
                    if (s_temp.Length == 1) {
                        axHwpCtrl.SaveAs(savefilename); 
                    }
                    else {
                        axHwpCtrl.SaveAs(s_temp[0],s_temp[1],"setcurdir:false");
                    }
                    axHwpCtrl.Clear(1);    
                }


                send_event_progress(1);

                return true;
            }

            catch
            {
                return false;
            }
        }


        /// <summary>
        /// Turns a one-character subject code into the name printed in column 0 of its row, with
        /// line breaks inside longer names. A and B become the school-autonomy labels. Any other
        /// code is printed as given.
        /// </summary>
        private string fix_subjname_weeksj(string s)
        {
            if (s == "국") return "국어";
            else if (s == "사") return "사회";
            else if (s == "도") return "도덕";
            else if (s == "수") return "수학";
            else if (s == "과") return "과학";
            else if (s == "실") return "실과";
            else if (s == "체") return "체육";
            else if (s == "음") return "음악";
            else if (s == "미") return "미술";
            else if (s == "영") return "영어";
            else if (s == "창") return "창의적\r\n체험\r\n활동";
            else if (s == "바") return "바른\r\n생활";
            else if (s == "슬") return "슬기\r\n로운\r\n생활";
            else if (s == "즐") return "즐거운\r\n생활";
            else if (s == "A") return "학교\r\n자율\r\nA";
            else if (s == "B") return "학교\r\n자율\r\nB";
            return s;
        }




        

        /// <summary>
        /// Opens sm_md.mdb and the semester database named from hakgi; for example, "2" opens
        /// sj2.mdb. It passes both connections to the connection-taking overload and closes them
        /// afterwards.
        /// </summary>
        public void p_sjjindo_allone(string syear, string hakgi, string savefilename, bool nusisu, bool sero, bool onepage)
        {
            OleDbConnection Conn_sm = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=sm_md.mdb");
            Conn_sm.Open();

            OleDbConnection Conn_sj = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=sj" + hakgi + ".mdb");
            Conn_sj.Open();

            p_sjjindo_allone(syear, hakgi, savefilename, nusisu, sero, onepage, Conn_sm, Conn_sj);

            Conn_sm.Close();
            Conn_sj.Close();
        }

	}
}
