/*
 * Builds two report documents in the document control axHwpCtrl1: per-semester hour totals for
 * cross-curricular and seven-area safety themes, and a weekly subject and creative-activity hours
 * plan for one grade and class. Both paths resolve a template id and template database name,
 * falling back to built-in defaults, and show a progress panel unless edit_filename is set. They
 * collect 'も'-separated row strings from g_siilsu_get.Form1 queries and pass those rows, with
 * placeholder/value pairs, to a make_line_set_field_load_db3m variant. They save only when a file
 * name is given. The theme path goes get_jujaea_jong, then get_conv_jujae_hakgi_sisu, then the
 * template fill.
 */
using System;
using System.Collections.Generic;
using System.IO;
using dravalio.schoolmaster.kjuclass;
using System.Windows.Forms;
using System.Data.OleDb;
using dravalio.schoolmaster.inicls;

namespace dravalio.schoolmaster.simple_hy
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Fills the theme-hours template for jong "1" (cross-curricular), "2" (safety) or "3"
        /// (both merged) and saves to savefilename if it is not empty. It also sets the
        /// savefilenameonly field to the report title whenever it falls back to a default title.
        /// </summary>
        public void p_jujaea_hakgi_sisu(string syear, string subjarr, string jong, string savefilename)
        {
            


            Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            g_siilsu_get.Form1 rpFm = new g_siilsu_get.Form1(1);
            // Set before rpFm is handed to get_jujaea_jong, so every query made there sees this
            // flag.
            rpFm.Ee_jujaea_onlysisu = true;

            string Eestr_yid, Eestr_svrdbname, Eestr_filename;
            Eestr_filename = "";
            // Looked up with grade "0" and an empty semester. Empty results are replaced below.
            get_yid_dbfile_name_by_pjj("0", "", false, null, out Eestr_yid, out Eestr_svrdbname, out Eestr_filename);

            // If either the id or the database name is missing, both are replaced: the database
            // becomes "jujaea_hs", and the yid and title are picked by jong. A jong outside
            // "1"–"3" leaves the yid empty here.
            if (Eestr_yid == "" || Eestr_svrdbname == "")
            {
                Eestr_svrdbname = "jujaea_hs";
                
                if (jong == "1")
                {
                    Eestr_yid = "$#gj_jujaea_hs_bum" ;
                    Eestr_filename = savefilenameonly = "범교과 교육 학기별 실시 현황";
                }
                else if (jong == "2")
                {
                    Eestr_yid = "$#gj_jujaea_hs_an";
                    Eestr_filename = savefilenameonly = "7대안전 교육 학기별 실시 현황";
                }
                else if (jong == "3")
                {
                    Eestr_yid = "$#gj_jujaea_hs_buman";
                    Eestr_filename = savefilenameonly = "범교과-7대안전 교육 학기별 실시 현황";
                }
            }

            // Covers a lookup that returned an id and a database but no title, so the title still
            // follows jong.
            if (Eestr_filename == "")
            {
                if (jong == "1")
                {
                    Eestr_filename = savefilenameonly = "범교과 교육 학기별 실시 현황";
                }
                else if (jong == "2")
                {
                    Eestr_filename = savefilenameonly = "7대안전 교육 학기별 실시 현황";
                }
                else if (jong == "3")
                {
                    Eestr_filename = savefilenameonly = "범교과-7대안전 교육 학기별 실시 현황";
                }
            }



            progressBar1.Maximum = 100;

            // Keeps the plain title because Eestr_filename is reused below as the progress
            // message, or cleared in edit mode.
            String title = Eestr_filename;

          
            System.Drawing.Graphics g = null;
            // Normal mode (no edit_filename) shows the panel and draws the message straight onto
            // it. Edit mode hides the panel and leaves g null, and that null is passed to the fill
            // call.
            if (edit_filename == "")
            {
                progressBar1.Value = 0;
                panel_progress.Visible = true;
                Eestr_filename = "《 " + title + " 》양식을 작성하고 있습니다.";

                g = panel_progress.CreateGraphics();
                g.DrawString(Eestr_filename, this.Font, System.Drawing.Brushes.Black, 5, 8);
            }
            else
            {
                panel_progress.Visible = false;
                Eestr_filename = "";
            }

            // The working template database under hdb is copied from hdb2 only when it does not
            // exist yet, so an existing copy is kept.
            string dbfilepath = "hdb" + "/" + Eestr_svrdbname;
            if (!File.Exists(dbfilepath))
            {
                File.Copy("hdb2" + "/" + Eestr_svrdbname, dbfilepath, true); 
            }

            List<string> ssigap = new List<string>();


            bool edit_conv_month_hide = (inicls.IniControl.getIni(".\\printhml.ini", "printjj", "jujaemmdd") == "1");


            int jujaemaxsisu;
            string st2_sgno;
            // Besides the rows, this yields the total hours for the "○시간" field and the lesson
            // number at which semester 2 starts.
            foreach (string mp in get_jujaea_jong(rpFm, syear, subjarr, jong, out jujaemaxsisu, out st2_sgno))
            {
                ssigap.Add(mp);
            }

            // Turns the per-lesson rows into one row per area with semester 1/2 subject and
            // creative-activity counts. A header row comes first.
            List<string> rssigap = get_conv_jujae_hakgi_sisu(ssigap, st2_sgno);
            



            // bege_table and bege_values are parallel lists: the template placeholder text and its
            // replacement share an index. The year and semester placeholders are replaced with
            // empty strings.
            List<string> bege_table = new List<string>();
            List<string> bege_values = new List<string>();
            bege_table.Add("20○○학년도"); //0
            bege_values.Add("");
            string hakgi_str = "";

            bege_table.Add("○학기");
            bege_values.Add(hakgi_str);



            bege_table.Add("○학년");
            // The grade and class numbers come from the login section of usd.ini, in the working
            // directory or in the sj_dbpath folder when that is set.
            if (sj_dbpath == "")
            {
                bege_values.Add(IniControl.getIni(@".\usd.ini", "login", "ayear") + "학년");
            }
            else
            {
                bege_values.Add(IniControl.getIni(sj_dbpath + "\\usd.ini", "login", "ayear") + "학년");
            }


            bege_table.Add("○반");

            if (sj_dbpath == "")
            {
                bege_values.Add(IniControl.getIni(@".\usd.ini", "login", "aban") + "반");
            }
            else
            {
                bege_values.Add(IniControl.getIni(sj_dbpath + "\\usd.ini", "login", "aban") + "반");
            }


            bege_table.Add("○시간");
            bege_values.Add(jujaemaxsisu.ToString() + "시간");

            // Only jong "2", or an unknown jong, adds this pair, so the template's "범교과" heading
            // reads "7대 안전" for the safety-only report.
            if (jong != "1" && jong != "3")
            {
                bege_table.Add("범교과");
                bege_values.Add("7대 안전");
            }


            List<string> table3 = new List<string>();
            List<string> table4 = new List<string>();

            // Defaults to 7 unless edit_adjmaxnum holds an override; -1 means no override.
            int Next_pnum = 7;
            if (edit_adjmaxnum != -1)
            {
                Next_pnum = edit_adjmaxnum;
            }

            
            // Normal mode always adjusts heights. Edit mode uses the edit_adjheight setting.
            bool adj_py_height = true;
            if (edit_filename != "")
            {
                adj_py_height = edit_adjheight;
            }

            int rssigap_max = ssigap.Count - 1;

            // Example: 21 rows and Next_pnum 7 give Maximum 10 + 20 + 7 = 37. With Value 0, hem is
            // 37 and the integer division gives proplusvalue 1.
            progressBar1.Maximum = 10 + rssigap_max + Next_pnum;
            int hem = progressBar1.Maximum - progressBar1.Value;
            proplusvalue = hem / progressBar1.Maximum;
            // In edit mode the maximum is reported through FormSendEvent_max, since the local
            // panel is hidden.
            if (edit_filename != "")
            {
                FormSendEvent_max( progressBar1.Maximum);
            }

            string sagochahi = "";
            make_line_set_field_load_db3m(rssigap, Eestr_svrdbname, "", 
                bege_table, bege_values, adj_py_height, 
                Next_pnum, sagochahi, 
                "", "", "",  null, null, 
                edit_past_clipboard, edit_dell_clipboard, "", false, 
                Eestr_yid,  "",
                table3, table4, 0,  axHwpCtrl1, Eestr_filename, g, null, true);



            // The graphics object is disposed only after the fill call, which receives it for
            // progress drawing.
            if (g != null) {
                g.Dispose();
            }

            // With an empty savefilename the filled document stays in the control unsaved.
            if (savefilename != "")
            {
                axHwpCtrl1.SaveAs(savefilename);
            }


            progressBar1.Value = progressBar1.Maximum;

            panel_progress.Visible = false;
         
            Cursor.Current = System.Windows.Forms.Cursors.Default;
        }

        /// <summary>
        /// 범교과(jong "1"), 7대 안전("2"), 둘을 합친("3") 주제의 수업들(get_jujaea의 줄)과 그 시수, 2학기가 시작하는 수업 번호(st2_sgno).
        /// sj_dbpath가 있으면 그 폴더의 디비를 읽는다.
        /// </summary>
        private List<string> get_jujaea_jong(g_siilsu_get.Form1 rpFm, string syear, string subjarr, string jong, out int jujaemaxsisu, out string st2_sgno)
        {
            // By default all three Jet databases are opened from the working directory. A
            // non-empty sj_dbpath redirects all three to that folder.
            string printConnstr = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=sj1.mdb";	//printConnstr
            string printConnstr2 = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=sj2.mdb";	//printConnstr2
            string printConnstr_year = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=year_table.mdb";	//printConnstr_year

            if (sj_dbpath != "")
            {
                printConnstr = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + sj_dbpath + "\\sj1.mdb";	//printConnstr
                printConnstr2 = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + sj_dbpath + "\\sj2.mdb";	//printConnstr2
                printConnstr_year = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + sj_dbpath + "\\year_table.mdb";	//printConnstr_year


                // When reading another folder, its anjuns and jujaea files (if present) overwrite
                // the copies in the working directory before the queries run.
                string file_path;
                file_path = sj_dbpath + "\\anjuns";
                if (File.Exists(file_path))
                {
                    File.Copy(file_path, "anjuns", true);
                }

                file_path = sj_dbpath + "\\jujaea";
                if (File.Exists(file_path))
                {
                    File.Copy(file_path, "jujaea", true);
                }
            }

            // All three connections stay open until the end of the method and are shared by every
            // rpFm query and by get_st2_sgno.
            OleDbConnection Conn = new OleDbConnection(printConnstr);
            Conn.Open();
            OleDbConnection Conn2 = new OleDbConnection(printConnstr2);
            Conn2.Open();
            OleDbConnection Conn_year = new OleDbConnection(printConnstr_year);
            Conn_year.Open();

            jujaemaxsisu = 0;
            List<string> jj3 = null;

            // Any jong other than "1", "2" or "3" returns null, with jujaemaxsisu 0.
            if (jong == "1")
            {
                jj3 = rpFm.get_jujaea_bum(syear, subjarr, out jujaemaxsisu, Conn, Conn2, Conn_year);

            }
            else if (jong == "2")
            {
                jj3 = rpFm.get_jujaea_an(syear, subjarr, out jujaemaxsisu , Conn, Conn2, Conn_year);
            }
            else if (jong == "3")
            {
                int jujaemaxsisu_an = 0;
                int jujaemaxsisu_bum = 0;

                // jj1 holds the safety lessons and jj2 the cross-curricular lessons. The merge
                // below keeps jj2's order and inserts all of jj1 once.
                List<string> jj1 = rpFm.get_jujaea_an(syear, subjarr, out jujaemaxsisu_an , Conn, Conn2, Conn_year);

                List<string> jj2 = rpFm.get_jujaea_bum(syear, subjarr, out jujaemaxsisu_bum , Conn, Conn2, Conn_year);

                jj3 = new List<string>(200);

                string angunggang_youngyukname = "";
                bool is_yy3 = false;

                foreach (string s in jj2)
                {
                    // The area name is the first field up to its first '(', without trailing
                    // CR/LF. The four accepted spellings differ only in the middle-dot character.
                    string[] ss = s.Split(new char[] { 'も' }); 
                    string s2 = ss[0].Split(new char[] { '(' })[0].TrimEnd('\n').TrimEnd('\r');
                    if (s2 == "안전건강교육" || s2 == "안전･건강교육" || s2 == "안전·건강교육" || s2 == "안전․건강교육")
                    {
                        // At each safety-health area row, the heading's hour count is raised by
                        // the safety hours. At the first such row, all safety rows are inserted
                        // before it with that new heading. The row itself is then relabelled too.
                        angunggang_youngyukname = get_angunggang_youngyukname(ss[0], jujaemaxsisu_an);

                        if (is_yy3 == false)
                        {
                            foreach (string s3 in jj1)
                            {
                                jj3.Add(fix_angunggang_youngyukname(angunggang_youngyukname, s3));
                            }
                            is_yy3 = true;
                        }


                        jj3.Add(fix_bum_anyoungyukname(angunggang_youngyukname, s));
                    }
                    else
                    {
                        jj3.Add(s);
                    }
                }

                // With no safety-health area in jj2, the safety rows go at the end under a heading
                // built from "(0)". For example, 17 safety hours give "안전･건강교육\r\n(17)".
                if (is_yy3 == false)
                {
                    angunggang_youngyukname = get_angunggang_youngyukname("안전･건강교육(0)", jujaemaxsisu_an);
                    foreach (string s3 in jj1)
                    {
                        jj3.Add(fix_angunggang_youngyukname(angunggang_youngyukname, s3));
                    }
                    is_yy3 = true;
                }


                // The combined report's hour total is the sum of both theme totals.
                jujaemaxsisu = jujaemaxsisu_an + jujaemaxsisu_bum;
            }

            


             st2_sgno = get_st2_sgno( Conn_year);

            Conn.Close();	//printConnstr
            Conn2.Close();	//printConnstr2
            Conn_year.Close();
            return jj3;
        }

        /// <summary>
        /// Adds annum to the number in the last parentheses and puts the number on a new line. For
        /// example, "안전･건강교육\r\n(12)" with annum 17 gives "안전･건강교육\r\n(29)". It returns bum
        /// unchanged when there is no '(', when the number is empty, or when parsing fails.
        /// </summary>
        private string get_angunggang_youngyukname(string bum, int annum)
        {
            try
            {
                int nn2 = bum.LastIndexOf('(');
                if (nn2 == -1) {
                    return bum;
                }
                    
                string s2 = bum.Substring(nn2+1).Split(new char[] {')'})[0];

                if (s2 == "") {
                    return bum;
                 }
                  
                int ii1 = int.Parse(s2) + annum;

                return bum.Substring(0, nn2).TrimEnd('\n').TrimEnd('\r') + "\r\n(" + ii1.ToString() + ")";
            }
            catch
            {
                return bum;
            }
        }

        /// <summary>
        /// Rewrites one safety lesson row: field 0 becomes agname, and field 1 gets the "[7대안전]"
        /// prefix with its CR/LF removed. Later fields are kept. For example, "교통안전(3)も보행(1)もx"
        /// gives field 1 "[7대안전]\r\n교통안전-보행(1)", because "보행" differs from the old heading "교통안전".
        /// If anything throws, nn is returned unchanged.
        /// </summary>
        private string fix_angunggang_youngyukname(string agname, string nn)
        {
            try
            {
                string[] nn2 = nn.Split(new char[] { 'も' });
                string eky = "";
                string nnou = "";
                for (int t = 0; t < nn2.Length; t++)
                {
                    if (t == 0)
                    {
                        int ii1 = nn2[t].LastIndexOf('(');
                        if (ii1 == -1)
                        {
                            nnou = nnou + agname;
                            nnou = nnou + "も";
                            eky = nn2[t];
                        }
                        else
                        {
                            nnou = nnou + agname;
                            nnou = nnou + "も";
                            // eky is the old heading without its count. It decides below whether
                            // the heading is prefixed to field 1.
                            eky = nn2[t].Substring(0, ii1).TrimEnd('\n').TrimEnd('\r');
                        }
                    }
                    else if (t == 1)
                    {
                        if (eky == "" || is_same_yuong_jungbunryu(eky, nn2[t]))
                        {
                            nnou = nnou + "[7대안전]\r\n" + nn2[t].Replace("\r\n", "");
                            nnou = nnou + "も";
                        }
                        else
                        {
                            nnou = nnou + "[7대안전]\r\n" + eky + "-" + nn2[t].Replace("\r\n", "");
                            nnou = nnou + "も";
                        }
                    }
                    else
                    {
                        nnou = nnou + nn2[t];
                        nnou = nnou + "も";
                    }
                }

                // Drops the trailing separator added after the last field.
                return nnou.Substring(0, nnou.Length - 1);


            }
            catch
            {
                return nn;
            }
        }

        /// <summary>
        /// Replaces only field 0 of a cross-curricular row with agname and keeps the other 'も'
        /// fields. An input with no separator becomes agname alone.
        /// </summary>
        private string fix_bum_anyoungyukname(string agname, string nn)
        {
            try
            {
                string[] nn2 = nn.Split(new char[] { 'も' });
                string nnou = "";
                for (int t = 0; t < nn2.Length; t++)
                {
                    if (t == 0)
                    {
                        nnou = nnou + agname;
                        nnou = nnou + "も";
                    }
                    else
                    {
                        nnou = nnou + nn2[t];
                        nnou = nnou + "も";
                    }
                }

                return nnou.Substring(0, nnou.Length - 1);
            }
            catch
            {
                return nn;
            }
        }

        /// <summary>
        /// True when b, cut at its last '(' and stripped of trailing CR/LF, equals y. Without a '('
        /// the whole of b must equal y.
        /// </summary>
        private bool is_same_yuong_jungbunryu(string y, string b)
        {
            try
            {
                int nn2 = b.LastIndexOf('(');
                if (nn2 == -1)
                {
                    if (y == b)
                    {
                        return true;
                    } else
                    {
                        return false;
                    }
                }
                string s2 = b.Substring(0, nn2).TrimEnd('\n').TrimEnd('\r');

                if (s2 == y)
                {
                    return true;
                }
                else
                {
                    return false;
                }


            }
            catch
            {
                return false;
            }
        }


        /// <summary>
        /// Counts lessons per area: each row with at least 7 fields adds one hour, and shorter rows
        /// are skipped. A row goes to semester 1 when field 6 (lesson number) is below st2_sgno,
        /// and to the creative-activity columns when field 2 is one of the five listed categories.
        /// st2_sgno and each counted field 6 must parse as integers. For example, with st2 100,
        /// three "인성교육" rows (10 "국어", 95 "자율", 120 "자율") give "인성교육も1も0も1も1も1も2も3".
        /// </summary>
        private List<string> get_conv_jujae_hakgi_sisu(List<string> nn, string st2_sgno)
        {
            int nns2 = int.Parse(st2_sgno);
            List<string> ll2 = new List<string>();
            List<int> ll3 = new List<int>();
            List<int> ll4 = new List<int>();
            List<int> ll5 = new List<int>();
            List<int> ll6 = new List<int>();

            for (int i = 0; i < nn.Count; i++)
            {
                string[] nn2 = nn[i].Split(new char[] { 'も' });
                if (nn2.Length >= 7)
                {
                    int[] ss = new int[4]; //1학기교과-2학기교과-1학기창체-2학기창체

                    // The grouping key is field 0 up to its first CR, so headings that differ only
                    // after the line break merge.
                    string nn3 = nn2[0].Split(new char[] { '\r' })[0];    //first

                    string nn4 = "2";
                    if (int.Parse(nn2[6]) < nns2)
                    {
                        nn4 = "1";
                    }

                    if (nn2[2] == "자율" || nn2[2] == "동아리" || nn2[2] == "봉사" || nn2[2] == "진로" || nn2[2] == "안전")
                    {
                        if (nn4 == "1")
                        {
                            ss[2] = 1;
                        }
                        else
                        {
                            ss[3] = 1;
                        }
                    }
                    else
                    {
                        if (nn4 == "1")
                        {
                            ss[0] = 1;
                        }
                        else
                        {
                            ss[1] = 1;
                        }
                    }

                    // ll2..ll6 are parallel lists. A new key appends a slot, and a repeated key
                    // adds into its slot, so output keeps first-seen order.
                    int uudx = ll2.IndexOf(nn3);
                    if (uudx == -1)
                    {
                        ll2.Add(nn3);
                        ll3.Add(ss[0]);
                        ll4.Add(ss[1]);
                        ll5.Add(ss[2]);
                        ll6.Add(ss[3]);
                    }
                    else
                    {
                        ll3[uudx] = ll3[uudx] + ss[0];
                        ll4[uudx] = ll4[uudx] + ss[1];
                        ll5[uudx] = ll5[uudx] + ss[2];
                        ll6[uudx] = ll6[uudx] + ss[3];
                    }

                }
            }


            List<string> rssigap = new List<string>();
            rssigap.Add("영역も교과1학기시수も교과2학기시수も교과계も창체1학기시수も창체2학기시수も창체계も합계");

            for (int i = 0; i < ll2.Count; i++)
            {
                int gggg = ll3[i] + ll4[i];
                int cccc = ll5[i] + ll6[i];
                int dddd = gggg + cccc;

                string rss = ll2[i] + "も" + ll3[i].ToString() + "も" + ll4[i].ToString() + "も" + gggg.ToString() + "も" + ll5[i].ToString()
                    + "も" + ll6[i].ToString() + "も" + cccc.ToString() + "も" + dddd.ToString();

                rssigap.Add(rss);
            }


            return rssigap;
        }


        /// <summary>
        /// Reads st2 from the first time_table row with u1 = '2', then returns anow from the first
        /// year_table row whose ano equals it. It returns an empty string when no row matches or
        /// st2 is not numeric.
        /// </summary>
        private string get_st2_sgno(OleDbConnection Conny)
        {
            string xst2_sgno = "";

            string startyid = "";
            long startano;

            string sssg;
            sssg = "Select st2 From time_table Where u1 = '2' ";

            OleDbCommand mdm = new OleDbCommand(sssg, Conny);
            OleDbDataReader mDr = mdm.ExecuteReader();


            while (mDr.Read())
            {
                startyid = mDr[0].ToString();
                break;
            }

            mDr.Close();

            if (startyid != "" && long.TryParse(startyid, out startano))
            {
                sssg = "Select anow From year_table Where ano = ?";
                OleDbCommand cm = new OleDbCommand(sssg, Conny);
                // Jet OLE DB parameters are positional, so the "?" name only marks the single
                // placeholder.
                cm.Parameters.AddWithValue("?", startano);
                mDr = cm.ExecuteReader();


                while (mDr.Read())
                {
                    xst2_sgno = mDr[0].ToString();
                    break;
                }

                mDr.Close();
            }


            return xst2_sgno;

        }

        /// <summary>
        /// Opens year_table.mdb and sm_md.mdb from the working directory, runs the full overload
        /// with an empty class name (so the class is read from usd.ini), then closes both.
        /// </summary>
        public void p_subj_sisu(string syear, string hakgi, string savefilename)
        {
            OleDbConnection Conny = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=year_table.mdb");
            Conny.Open();

            OleDbConnection Connmd = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=sm_md.mdb");
            Connmd.Open();

            p_subj_sisu(syear, hakgi, savefilename, "", Connmd, Conny);

            Conny.Close();
            Connmd.Close();
        }

        /// <summary>
        /// Fills the subject and creative-activity hours plan: one row per week, plus total rows
        /// passed separately. Semester "2" also adds year totals, yearly planned hours and
        /// remaining hours.
        /// </summary>
        public void p_subj_sisu(string syear, string hakgi, string savefilename, string mmbname, OleDbConnection Conn_smmd, OleDbConnection Conn_y)
        {
            // In admin test mode the grade is always forced to "3".
            if (this.isadmin && this.istestmode)
            {
                syear = "3";
            }


            if (mmbname == "")
            {
                mmbname = IniControl.getIni(@".\usd.ini", "login", "aban");
            }

            Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            // hakgi must parse as an integer. hakgi_no_1 is the zero-based semester index into
            // bigos and asjsisus.
            int hakgi_no = int.Parse(hakgi);
            int hakgi_no_1 = hakgi_no - 1;

            g_siilsu_get.Form1 rpFm = new g_siilsu_get.Form1(1);

            string Eestr_yid, Eestr_svrdbname, Eestr_filename;
            get_yid_dbfile_name_by_pjj(syear, hakgi, false, null, out Eestr_yid, out Eestr_svrdbname, out Eestr_filename);

            if (Eestr_yid == "")
            {
                Eestr_yid = "$#gs_ssi^" + hakgi;
            }

            if (Eestr_svrdbname == "")
            {
                Eestr_svrdbname = "ssi";
            }

            if (Eestr_filename == "")
            {
                savefilenameonly= Eestr_filename = syear + "학년 " + mmbname + "반 - 교과 및 창의적체험활동 시수 책정표 - " + hakgi + "학기"; ;
            }
           


            progressBar1.Maximum = 100;

            String file12 = Eestr_filename;

          
            System.Drawing.Graphics ig22 = null;
            if (edit_filename == "")
            {
                progressBar1.Value = 0;
                panel_progress.Visible = true;
                Eestr_filename = "《 " + file12 + " 》양식을 작성하고 있습니다.";

                ig22 = panel_progress.CreateGraphics();
                ig22.DrawString(Eestr_filename, this.Font, System.Drawing.Brushes.Black, 5, 8);
            }
            else
            {
                panel_progress.Visible = false;
                Eestr_filename = "";
            }


            string keyssub1000;
            string[] mysubtuk;

            
            // The subject columns come from orid.ini subjlong for the grade, with the ",창체" entry
            // removed. For example, "국어,수학,창체" gives two subject columns.
            keyssub1000 = IniControl.getIni(@".\orid.ini", "subjlong", syear);
            keyssub1000 = keyssub1000.Replace(",창체", "");
            mysubtuk = keyssub1000.Split(',');

            // Number of creative-activity columns: 3 for grades 1–4 (no 봉사 column in the header
            // below), 4 for grades 5 and 6.
            int total_subjno = 3;
            if (syear == "5" || syear == "6")
            {
                total_subjno = 4;
            }


            List<int> hangailsubtuk;
            List<int> junilsubtuk;
            List<string> banilstrs;
            List<string> dates;
            List<string> youngils;
            List<string> week_keys;
            List<int>[] asjsisus_total;
            List<int> hangasisu;
            List<int> suup_ilsu;
            List<int>[] yybbana_totals;
            List<int>[] yybbanas;

            // asjsisus holds one weekly list per column, subject columns first and
            // creative-activity columns last. The out lists are per week, except the *_total
            // lists, which are read at their last index below.
            List<int>[] asjsisus = rpFm.week_subjsisu(syear, hakgi_no, 
                out hangailsubtuk, out junilsubtuk, out banilstrs, out dates, out youngils, out week_keys, out asjsisus_total, out hangasisu,
                out suup_ilsu, out yybbana_totals, out yybbanas, Conn_smmd, Conn_y);

            List<int>[] suup_hangajunils = rpFm.get_suup_ilsu_junilhangsailsu_per_week(syear, hakgi, week_keys, Conn_smmd);

            List<string>[] bigos = rpFm.bigo_week(syear, false,false, false, "", false, false, false, Conn_smmd);

            int[] monthilsu = rpFm.get_monthilsu_hakgi(syear, hakgi_no, Conn_smmd);

            // The weekly notes, dates, semester column data and weekly day counts must all have
            // the same number of weeks. Otherwise a popup is shown and the method returns before
            // building anything.
            if (bigos[hakgi_no_1].Count != dates.Count || dates.Count!= asjsisus[hakgi_no_1].Count || dates.Count != suup_hangajunils[0].Count)
            {
                show_popup_message("주별 데이터 수가 일치하지 않아서 수업시수 책정표 한글 변환 작업을 진행할 수가 없습니다.", kjuclass.Form1.image_selection.간단한확인알림);
                panel_progress.Visible = false;
                return;
            }
                

            // Four extra rows for the template: rssigap_xyp is the semester totals, rssigap_xxp is
            // the year totals, rspyeongu_xyp is the yearly planned hours and rspyeongu_xxp is the
            // remaining hours. The last three are filled only for semester "2".
            List<int> rssigap_xyp = new List<int>();
            List<int> rssigap_xxp = new List<int>();
            List<int> rspyeongu_xyp = new List<int>();
            List<int> rspyeongu_xxp = new List<int>();

            int asjxxx = hangasisu.Count - 1;
            // Entries follow the header column order after 기간: three day counts, then each
            // subject, subject total, each creative column, creative total, optional extra
            // columns, grand total.
            rssigap_xyp.Add(suup_hangajunils[3][0]);
            rssigap_xyp.Add(suup_hangajunils[3][1]);
            rssigap_xyp.Add(suup_hangajunils[3][2]);

            for (int i = 0; i < mysubtuk.Length; i++)
            {
                rssigap_xyp.Add(asjsisus_total[i][asjxxx]);
            }

            int ul27 = hangasisu[asjxxx];
            rssigap_xyp.Add(ul27);

            for (int i = mysubtuk.Length; i < mysubtuk.Length + total_subjno; i++)
            {
                rssigap_xyp.Add(asjsisus_total[i][asjxxx]);
            }

            int ul20 = suup_ilsu[asjxxx];

            rssigap_xyp.Add(ul20);

            bool yzodacho = false;
            bool yzodaung = false;
            int yzodazero = 0;

            int[] year_hakjasisu = rpFm.year_hakja_sisu(syear, Conn_y);
            List<int>[] year_school_sisu_hakja_hakgi = rpFm.get_school_sisu_hakja_hakgi(syear);

            int jung1 = yybbana_totals[0][asjxxx];
            int jung2 = yybbana_totals[1][asjxxx];

            // An extra column appears when the year or school setting for that slot is positive.
            // yzodazero counts the extra columns (0–2) for the fill call, and the two flags also
            // shape the header and weekly rows.
            if (year_hakjasisu[0] > 0 || year_school_sisu_hakja_hakgi[2][0] > 0)
            {
                rssigap_xyp.Add(jung1);

                yzodazero++;
                yzodacho = true;
            }
            if (year_hakjasisu[1] > 0 || year_school_sisu_hakja_hakgi[2][1] > 0)
            {
                rssigap_xyp.Add(jung2);

                yzodazero++;
                yzodaung = true;
            }


            // jung1 and jung2 are added to the grand total whether or not their columns were
            // appended.
            int usss = ul27 + ul20 + jung1 + jung2;


            rssigap_xyp.Add(usss);



            if (hakgi == "2")
            {
                int yyby1, yyby2;

                int[] yub = rpFm.get_suup_ilsu_junilhangsailsu_per_week_year(syear, Conn_smmd);

                rssigap_xxp.Add(yub[0]);
                rssigap_xxp.Add(yub[1]);
                rssigap_xxp.Add(yub[2]);

                

                // feb holds the year total per column. yyby2 goes in the subject-total position
                // and yyby1 in the creative-total position, matching the order of the semester
                // row.
                List<int> feb = rpFm.year_subjsisu(syear, out yyby1, out yyby2, out List<int> stdhak, Conn_y);



                for (int i = 0; i < mysubtuk.Length; i++)
                {
                    rssigap_xxp.Add(feb[i]);
                }
                rssigap_xxp.Add(yyby2);

                for (int i = mysubtuk.Length; i < mysubtuk.Length + total_subjno; i++)
                {
                    rssigap_xxp.Add(feb[i]);
                }

                rssigap_xxp.Add(yyby1);

                if (yzodacho)
                {
                    rssigap_xxp.Add(stdhak[0]);
                }

                if (yzodaung)
                {
                    rssigap_xxp.Add(stdhak[1]);
                }


                rssigap_xxp.Add(yyby1 + yyby2 + stdhak[0] + stdhak[1]);








                //연간시수

                List<int> found = rpFm.get_school_psisu_yaer(syear);
                int yearsum = 0;
                int ssi1sum = 0;


                // Every entry of found except the last is a subject value and is summed into
                // yearsum; the last entry is the creative value. For example, [100, 120, 50] adds
                // 100, 120, 220 and 50, and ssi1sum is 270.
                for (int i = 0; i < found.Count - 1; i++)
                {
                    rspyeongu_xyp.Add(found[i]);
                    yearsum = yearsum + found[i];
                }

                rspyeongu_xyp.Add(yearsum);
                rspyeongu_xyp.Add(found[found.Count - 1]);

                ssi1sum = yearsum + found[found.Count - 1];

                if (yzodacho)
                {
                    rspyeongu_xyp.Add(year_school_sisu_hakja_hakgi[2][0]);
                }

                if (yzodaung)
                {
                    rspyeongu_xyp.Add(year_school_sisu_hakja_hakgi[2][1]);
                }

                // Both school extra values enter the total even when their columns are omitted.
                rspyeongu_xyp.Add(ssi1sum + year_school_sisu_hakja_hakgi[2][0] + year_school_sisu_hakja_hakgi[2][1]);



                //남은시수

                for (int i = 0; i < found.Count - 1; i++)
                {
                    // Remaining hours per subject are the year total minus the planned value. For
                    // example, feb 102 against found 100 gives 2.
                    int namg = feb[i] - found[i];

                    rspyeongu_xxp.Add(namg);
                }


                int uu9 = yyby2 - yearsum;


                rspyeongu_xxp.Add(uu9);

                int uu02 = yyby1 - found[found.Count - 1];
                rspyeongu_xxp.Add(uu02);

                int zeroo = 0;
                if (yzodacho)
                {
                    int psum = stdhak[0] - year_school_sisu_hakja_hakgi[2][0];
                    rspyeongu_xxp.Add(psum);
                    zeroo = psum;
                }

                if (yzodaung)
                {
                    int psum = stdhak[1] - year_school_sisu_hakja_hakgi[2][1];
                    rspyeongu_xxp.Add(psum);
                    zeroo = zeroo + psum;
                }


                rspyeongu_xxp.Add(uu9 + uu02 + zeroo);
            }

            

            // The template database is copied from hdb2 only when edit_savefilename is empty and
            // the file does not exist yet.
            string file1 = "hdb" + "/" + Eestr_svrdbname;

            if (edit_savefilename == "")
            {
                if (!File.Exists(file1))
                {
                    File.Copy("hdb2" + "/" + Eestr_svrdbname, file1, true);
                }
            }


            List<string> nn3 = new List<string>();

            // The header row: fixed leading columns, the subject names, then the creative columns
            // (including 봉사 only outside grades 1–4).
            string men = "월も주も기간も교육과정も행사일も계";
            string menc = "";
            for (int i = 0; i < mysubtuk.Length; i++)
            {
                string mats = mysubtuk[i];
                menc = menc + "も" + mats;
            }
            string renc = "も교계も자율も동아리も봉사も진로も창계も총계も비고";
            if (syear=="1" || syear == "2" || syear == "3" || syear == "4")
            {
                renc = "も교계も자율も동아리も진로も창계も총계も비고";
            }
            


            // "총계" is preceded by two placeholder columns "aもb" when both extra columns apply, or
            // by one "학" when only one applies. This keeps the header width equal to the weekly
            // rows.
            if (yzodacho && yzodaung)
            {
                renc = renc.Replace("총계", "aもbも총계");
            }
            else if (yzodacho || yzodaung)
            {
                renc = renc.Replace("총계", "학も총계");
            }

            nn3.Add(men + menc + renc);

            for (int i = 0; i < week_keys.Count; i++)
            {
                // Each week starts with the month label and that month's day count in brackets,
                // chosen through idx_month, followed by the date, the weekday field and three day
                // counts.
                string first = banilstrs[i] + "\r\n[" + monthilsu[idx_month(banilstrs[i])].ToString()
                    + "]も" + dates[i] + "も" + youngils[i] + "も" + suup_hangajunils[0][i] + "も" + suup_hangajunils[1][i] + "も" + suup_hangajunils[2][i];

                string second = "";
                // The first Length - total_subjno columns are subjects. Their count must equal the
                // subject names in the header for the columns to line up.
                for (int j = 0; j < asjsisus.Length - total_subjno; j++)
                {
                    second = second + "も" +  asjsisus[j][i];
                }
                string second2 = "も" + junilsubtuk[i];


                string second3 = "";
                for (int j = asjsisus.Length - total_subjno; j < asjsisus.Length; j++)
                {
                    second3 = second3 + "も" + asjsisus[j][i];
                }


                string third = "も" + hangailsubtuk[i];

                if (yzodacho)
                {
                    third = third + "も" + yybbanas[0][i];
                }

                if (yzodaung)
                {
                    third = third + "も" + yybbanas[1][i];
                }

                // The row total always adds both extra weekly values, even when their fields are
                // left out of the row.
                int third123 = hangailsubtuk[i] + junilsubtuk[i] + yybbanas[0][i] + yybbanas[1][i];

                string third23 = "も" + third123.ToString();
                string third2 = "も" + bigos[hakgi_no_1][i];
                string third4 = first + second + second2 + second3 + third + third23 + third2;

                nn3.Add(third4);
            }



            List<string> bege_table = new List<string>();
            List<string> uuxx7 = new List<string>();
            bege_table.Add("20○○학년도"); //0
            // The school year comes from inis.ini. Semester "0" leaves the semester placeholder
            // empty.
            uuxx7.Add(IniControl.getIni(@".\inis.ini", "ayear", "ayear") + "학년도");

            bege_table.Add("○학기");
            if (hakgi == "0")
            {
                uuxx7.Add("");
            }
            else
            {
                uuxx7.Add(hakgi + "학기");
            }

            // Semester 1 replaces the "증감 현황" heading with "1학기 계".
            if (hakgi == "1")
            {
                bege_table.Add("증감 현황");
                uuxx7.Add("1학기 계");
            }
            bege_table.Add("○학년");
            uuxx7.Add(syear + "학년");

            bege_table.Add("○반");
            uuxx7.Add(mmbname + "반");


            List<string> table3 = new List<string>();
            List<string> table4 = new List<string>();

            int Next_pnum = 7;
            if (edit_adjmaxnum != -1)
            {
                Next_pnum = edit_adjmaxnum;
            }

            bool adj_py_height = true;
            if (edit_filename != "")
            {
                adj_py_height = edit_adjheight;
            }


            int nn3_c = nn3.Count - 1;

            // Same progress sizing as the theme report, based on the header plus one row per week.
            progressBar1.Maximum = 10 + nn3_c + Next_pnum;
            int hem = progressBar1.Maximum - progressBar1.Value;
            proplusvalue = hem / progressBar1.Maximum;
            if (edit_filename != "")
            {
                FormSendEvent_max( progressBar1.Maximum);
            }

            // Passes the weekly rows, the four total rows, the number of subject columns and
            // yzodazero so the fill can place the total rows and optional columns.
            make_line_set_field_load_db3m_ssi(nn3, Eestr_svrdbname, "", bege_table, uuxx7,
                        adj_py_height, Next_pnum, "월", 
                        "월^4", "2", "",  null , null , edit_past_clipboard, edit_dell_clipboard, "", false, Eestr_yid,  "",
                        table3, table4, 1,  axHwpCtrl1, Eestr_filename, ig22, rssigap_xyp, rssigap_xxp, rspyeongu_xyp, 
                        rspyeongu_xxp, hakgi, mysubtuk.Length, syear,  yzodazero);


            if (ig22!=null)
            {
                ig22.Dispose();
            }
            // An empty savefilename leaves the filled document open in the control without saving.
            if (savefilename != "")
            {
                axHwpCtrl1.SaveAs(savefilename);
            }

           

            progressBar1.Value = progressBar1.Maximum;
            panel_progress.Visible = false;
            Cursor.Current = System.Windows.Forms.Cursors.Default;
        }



    }
}
