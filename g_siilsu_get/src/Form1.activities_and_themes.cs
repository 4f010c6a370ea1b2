/*
 * Builds lists of delimited text rows that summarize activity records read from Access databases
 * over OleDb, and returns per-area totals through out parameters. get_changche_hs merges six
 * per-grade tables into rows with six value slots. get_changche_hsy lists one grade's table.
 * get_changche_hsy2 merges the 창 and 행 tables of two databases. get_jujaea matches lesson rows
 * against area and theme lists and adds counts and dates looked up in year_table. Overloads
 * without connection arguments open their own connections and close them afterwards; the other
 * overloads need connections that are already open. Fields are joined with 'も' and sub-items with
 * 'レ'.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Windows.Forms;
using dravalio.schoolmaster.smhamsu;

namespace dravalio.schoolmaster.g_siilsu_get
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Reads changche_y1 to changche_y6 in order on an open connection. Rows with the same sno,
        /// dae_y1 and dae_y2 collapse into one entry whose six 'も' slots hold the values from each
        /// table. hapsisu[n-1] sums the values from table n; a value that doesn't parse adds 0
        /// because of TryParse.
        /// </summary>
        public List<string> get_changche_hs(out int[] hapsisu, OleDbConnection Conn_g)
        {
            hapsisu = new int[6];
            List<string> tempary = new List<string>();
            List<string> nowary = new List<string>();
            List<string> ynary = new List<string>();
            for (int n = 1; n < 7; n++)
            {
                OleDbCommand Cmd = new OleDbCommand("Select y" + n.ToString() + ", dae_y1, dae_y2, sno From changche_y" + n.ToString() + " order by sno", Conn_g);
                OleDbDataReader DReader = Cmd.ExecuteReader();
                while (DReader.Read())
                {
                    string ss = DReader[0].ToString();
                    // A blank or "0" value contributes nothing, so a key appears only if at least
                    // one table has a real value for it.
                    if ((ss != "") && (ss != "0"))
                    {
                        // Rows with this dae_y1 literal are left out of both the list and the
                        // totals.
                        if (DReader[1].ToString() == "안전한생활") continue;

                        // The key ends with 'も', so appending the slot string later gives sno も
                        // dae_y1 も dae_y2 も v1 も … v6 も.
                        string newdata = DReader[3].ToString() + "も" + DReader[1].ToString() + "も" + DReader[2].ToString() + "も";
                        int faidx = nowary.IndexOf(newdata);
                        // IndexOf does a linear search, so merging is quadratic in the number of
                        // distinct keys.
                        if (faidx == -1)
                        {
                            nowary.Add(newdata);
                            // First sighting: the value goes into slot n and every other slot gets
                            // "0".
                            ynary.Add(get_hakyun_yynae(n, ss));
                        }
                        else
                        {
                            // Later sighting from another table adds into slot n. Example: the key
                            // gets "3" from table 2 and then "2" from table 5, giving
                            // "0も3も0も0も2も0も".
                            ynary[faidx] = get_hakyun_yynae2(n, ynary[faidx], ss);
                        }

                        int lj = 0;
                        int.TryParse(ss, out lj);
                        hapsisu[n - 1] += lj;
                    }
                }
                DReader.Close();
            }

            for (int n = 0; n < nowary.Count; n++)
            {
                tempary.Add(nowary[n] + ynary[n]);
            }

            // The sort is on the whole string, which starts with sno as text, so "10" sorts before
            // "9".
            tempary.Sort();

            List<string> retary = new List<string>();
            for (int n = 0; n < tempary.Count; n++)
            {
                // Dropping everything up to the first 'も' strips the sno prefix that only served
                // as the sort key.
                retary.Add(tempary[n].Substring(tempary[n].IndexOf('も') + 1));
            }

            return retary;
        }

        /// <summary>
        /// Returns six 'も'-terminated slots with nn in slot hakyun and "0" in the others. Example:
        /// hakyun 3, nn "4" gives "0も0も4も0も0も0も". A hakyun outside 1–6 gives all zeros.
        /// </summary>
        private string get_hakyun_yynae(int hakyun, string nn)
        {
            if (hakyun == 1) { return nn + "も0も0も0も0も0も"; }
            else if (hakyun == 2) { return "0も" + nn + "も0も0も0も0も"; }
            else if (hakyun == 3) { return "0も0も" + nn + "も0も0も0も"; }
            else if (hakyun == 4) { return "0も0も0も" + nn + "も0も0も"; }
            else if (hakyun == 5) { return "0も0も0も0も" + nn + "も0も"; }
            else if (hakyun == 6) { return "0も0も0も0も0も" + nn + "も"; }
            else { return "0も0も0も0も0も0も"; }
        }

        /// <summary>
        /// Adds newnn to slot hakyun in an existing six-slot string. Because nn ends with 'も',
        /// Split yields seven parts, the last one empty. Rejoining adds an extra 'も', and the final
        /// Substring removes it. Trace: "0も3も0も0も0も0も" splits to [0,3,0,0,0,0,""]. Adding 2 at slot
        /// 2 gives "0も5も0も0も0も0もも", which trims back to "0も5も0も0も0も0も".
        /// </summary>
        private string get_hakyun_yynae2(int hakyun, string nn, string newnn)
        {
            // A blank or "0" addition returns the string unchanged, so no parse is attempted.
            if ((newnn == "") || (newnn == "0")) return nn;
            string[] ss = nn.Split('も');
            int idx = hakyun - 1;
            int sum = int.Parse(ss[idx]) + int.Parse(newnn);
            ss[idx] = sum.ToString();

            string ret = "";
            for (int n = 0; n < ss.Length; n++)
            {
                ret = ret + ss[n] + "も";
            }
            return ret.Substring(0, ret.Length - 1);
        }

        /// <summary>
        /// The database path is relative to the current working directory.
        /// </summary>
        public List<string> get_changche_hsy(string syear, out int[] hapsisu)
        {

            OleDbConnection Conn_g = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=gsisup.mdb");
            Conn_g.Open();

            List<string> retary = get_changche_hsy(syear, out hapsisu, Conn_g);

            Conn_g.Close();
            return retary;
        }

        /// <summary>
        /// hapsisu has three slots for syear "1" or "2" and four otherwise, matching the index
        /// ranges of get_chang_yuungyuk_idx. syear is spliced into the table and column names, so
        /// it must name an existing changche_y table.
        /// </summary>
        public List<string> get_changche_hsy(string syear, out int[] hapsisu, OleDbConnection Conn_g)
        {
            if (syear == "1" || syear == "2") hapsisu = new int[3];
            else hapsisu = new int[4];

            List<string> nowary = new List<string>();

            // Unlike get_changche_hs, rows here are not merged: each kept row becomes its own
            // entry, in sno order.
            OleDbCommand Cmd = new OleDbCommand("Select dae_y1, dae_y2, y" + syear + " From changche_y" + syear + " order by sno", Conn_g);
            OleDbDataReader DReader = Cmd.ExecuteReader();
            while (DReader.Read())
            {
                // Skipped rows are those with the excluded dae_y1 literal, a value of "@@0", or a
                // blank dae_y1 or dae_y2.
                if ((DReader[0].ToString() == "안전한생활") || (DReader[2].ToString() == "@@0") || (DReader[0].ToString() == "") || (DReader[1].ToString() == "")) continue;


                nowary.Add(DReader[0].ToString() + "も" + DReader[1].ToString() + "も" + DReader[2].ToString() + "も");

                int lj = 0;
                int.TryParse(DReader[2].ToString(), out lj);
                // The total slot is chosen from the first character of dae_y1. An unrecognized
                // first character counts toward slot 0.
                hapsisu[get_chang_yuungyuk_idx(DReader[0].ToString(), syear)] += lj;

            }

            DReader.Close();

            return nowary;
        }


        /// <summary>
        /// Opens sj1.mdb and sj2.mdb from the working directory and merges them through the
        /// overload below.
        /// </summary>
        public List<string> get_changche_hsy2(string syear, out int[] hapsisu)
        {
            OleDbConnection Conn1 = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=sj1.mdb");
            Conn1.Open();

            OleDbConnection Conn2 = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=sj2.mdb");
            Conn2.Open();

            List<string> retary = get_changche_hsy2(syear, out hapsisu, Conn1, Conn2);

            Conn1.Close();
            Conn2.Close();

            return retary;
        }

        /// <summary>
        /// Reads table 창 and then table 행 from Conn1, then the same from Conn2. Rows with the same
        /// key merge, and their text and row count accumulate. hapsisu[idx] counts the rows kept
        /// per area, not hours.
        /// </summary>
        public List<string> get_changche_hsy2(string syear, out int[] hapsisu, OleDbConnection Conn1, OleDbConnection Conn2)
        {
            if (syear == "1" || syear == "2") hapsisu = new int[3];
            else hapsisu = new int[4];

            List<string> nowary = new List<string>(300);
            List<string> ynary = new List<string>(300);
            List<int> lj_cntary = new List<int>(300);

            for (int n = 0; n < 2; n++)
            {
                OleDbConnection mconn = Conn1;
                if (n == 1) mconn = Conn2;

                OleDbCommand Cmd = new OleDbCommand("Select sgs, ayoung, sdan, ssub, sgno From 창 order by sno", mconn);
                OleDbDataReader DReader = Cmd.ExecuteReader();
                while (DReader.Read())
                {
                    // A 창 row needs both sgno and sdan to be non-blank to be counted.
                    if ((DReader[4].ToString() != ""))
                    {
                        int idx = get_chang_yuungyuk_idx(DReader[0].ToString(), syear);

                        if (DReader[2].ToString() != "")
                        {
                            string yy = DReader[1].ToString().Trim();
                            // When ayoung is blank, the label falls back to the sgs text.
                            if (yy == "") yy = DReader[0].ToString();
                        
                            // The area index and 'レ' prefix make the later sort group entries by
                            // area slot. The prefix is removed after sorting.
                            string dd = idx.ToString() + "レ" + DReader[0].ToString() + "も" + yy + "も" + DReader[2].ToString();
                            string nn = Class1.get_continue_nae(DReader[3].ToString());

                            int faidx = nowary.IndexOf(dd);
                            if (faidx == -1)
                            {
                                nowary.Add(dd);
                                ynary.Add(nn);
                                lj_cntary.Add(1);
                            }
                            else
                            {
                                // If the stored text is blank, it is replaced by the raw ssub.
                                // Otherwise the converted text is added on a new line, unless the
                                // stored text already contains it as a substring. The count grows
                                // in both cases.
                                string aa = ynary[faidx];
                                if (aa == "") ynary[faidx] = DReader[3].ToString();
                                else if (!aa.Contains(nn)) ynary[faidx] = aa + "\r\n" + nn;
                                lj_cntary[faidx]++;
                            }
                            hapsisu[idx]++;
                        }
                    }
                }
                DReader.Close();

                // Only 행 rows whose subj is one of these five codes are read.
                OleDbCommand Cmd2 = new OleDbCommand("Select subj, ayoung, sub, nae, sgno, sdan From 행 where subj in ('자', '동', '봉', '진', '창')", mconn);
                DReader = Cmd2.ExecuteReader();
                while (DReader.Read())
                {
                    // 행 rows key on the full area name from fix_changname_full, while 창 rows key
                    // on the raw sgs text. Rows from the two tables therefore merge only when
                    // those strings are equal.
                    string jj = fix_changname_full(DReader[0].ToString(), syear);
                    int idx = get_chang_yuungyuk_idx(DReader[0].ToString(), syear);

                    if (DReader[2].ToString() != "")
                    {
                        string yy = DReader[1].ToString().Trim();
                        if (yy == "") yy = jj;

                        string dandan = DReader[5].ToString();
                        // When sdan is blank, the sub column supplies the last key part.
                        if (dandan == "") dandan = DReader[2].ToString();
                        
                        string dd = idx.ToString() + "レ" + jj + "も" + yy + "も" + dandan;
                        string nn = Class1.get_continue_nae(DReader[3].ToString());

                        int faidx = nowary.IndexOf(dd);
                        if (faidx == -1)
                        {
                            nowary.Add(dd);
                            ynary.Add(nn);
                            lj_cntary.Add(1);                            
                        }
                        else
                        {
                            string aa = ynary[faidx];
                            if (aa == "") ynary[faidx] = DReader[3].ToString();
                            else if (!aa.Contains(nn)) ynary[faidx] = aa + "\r\n" + nn;
                            lj_cntary[faidx]++;
                        }
                        hapsisu[idx]++;
                    }
                }
                DReader.Close();
            }

            List<string> tempary = new List<string>(300);

            for (int n = 0; n < nowary.Count; n++)
            {
                // Each entry becomes idxレarea も label も sdan も merged text も row count.
                tempary.Add(nowary[n] + "も" + ynary[n] + "も" + lj_cntary[n].ToString());
            }

            tempary.Sort();

            List<string> retary = new List<string>(tempary.Count);
            for (int n = 0; n < tempary.Count; n++)
            {
                // Taking the part after 'レ' removes the area-index prefix used for ordering.
                string[] ss = tempary[n].Split('レ');
                retary.Add(ss[1]);
            }

            return retary;
        }

        


        /// <summary>
        /// Thin wrappers: the _bum overloads fix jong at "1" and the _an overloads fix jong at "2".
        /// </summary>
        public List<string> get_jujaea_bum(string syear, string subjarr, out int hapsisu)
        {
            return get_jujaea(syear, subjarr, out hapsisu, "1");
        }

        public List<string> get_jujaea_bum(string syear, string subjarr, out int hapsisu, OleDbConnection Conn1, OleDbConnection Conn2, OleDbConnection Conny)
        {
            return get_jujaea(syear, subjarr, out hapsisu, "1", Conn1, Conn2, Conny);
        }

        public List<string> get_jujaea_an(string syear, string subjarr, out int hapsisu)
        {
            return get_jujaea(syear, subjarr, out hapsisu, "2");
        }

        public List<string> get_jujaea_an(string syear, string subjarr, out int hapsisu, OleDbConnection Conn1, OleDbConnection Conn2, OleDbConnection Conny)
        {
            return get_jujaea(syear, subjarr, out hapsisu, "2", Conn1, Conn2, Conny);
        }

        /// <summary>
        /// When true, get_jujaea reads both databases regardless of the jujaehakgi setting and
        /// shows the raw sgno in place of a looked-up date.
        /// </summary>
        public bool Ee_jujaea_onlysisu
        {
            get { return this.ee_jujaea_onlysisu; }
            set { ee_jujaea_onlysisu = value; }
        }

        /// <summary>
        /// Opens sj1.mdb, sj2.mdb and year_table.mdb from the working directory and closes them
        /// after the overload below returns.
        /// </summary>
        public List<string> get_jujaea(string syear, string subjarr, out int hapsisu, string jong)
        {
            OleDbConnection Conn1 = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=sj1.mdb");
            Conn1.Open();

            OleDbConnection Conn2 = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=sj2.mdb");
            Conn2.Open();

            OleDbConnection Conny = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=year_table.mdb");
            Conny.Open();

            List<string> retlist = get_jujaea(syear, subjarr, out hapsisu, jong, Conn1, Conn2, Conny);

            Conn1.Close();
            Conn2.Close();
            Conny.Close();
            return retlist;
        }

        /// <summary>
        /// For each area in ANList, builds match lists from its themes. It then queries every
        /// subject table and 행 in the selected databases and tests each comma-separated sp_t entry
        /// with is_contain_jujae. Matches are collected, sorted, counted per theme and added to
        /// retary. ANList[0] holds area names, [1] holds 'レ'-joined themes and [2] holds numbers.
        /// </summary>
        public List<string> get_jujaea(string syear, string subjarr, out int hapsisu, string jong, OleDbConnection Conn1, OleDbConnection Conn2, OleDbConnection Conny)
        {
            hapsisu = 0;
            List<string>[] ANList = null;

            // A blank syear is taken from usd.ini. int.Parse throws if the value isn't numeric.
            if (syear == "") syear = inicls.IniControl.getIni(".\\usd.ini", "login", "ayear");
            pop_set_jujaea pj = new pop_set_jujaea(int.Parse(syear));

            if (jong == "2")  //안전
            {
                ANList = pj.get_anjun7_fromfile(false);
            }
            else if (jong == "1")  //부장
            {
                // When the bummy setting is "1", the list is loaded with true and then extended
                // with extra themes by temp_fix_bum_jungbunryu.
                if (inicls.IniControl.getIni(".\\printhml.ini", "printjj", "bummy") != "1")
                    ANList = pj.get_bum_fromfile(false);
                else
                {
                    ANList = pj.get_bum_fromfile(true);
                    temp_fix_bum_jungbunryu(ANList);
                }
            }

            // Merges repeated area names so each area is processed once.
            ANList = fix_jujaea_same_youngyuk(ANList);
            string jj = inicls.IniControl.getIni(".\\printhml.ini", "printjj", "jujaehakgi");
            // jj "1" reads only Conn1 and "2" reads only Conn2. Any other value is normalized to
            // "0", which reads both.
            if ((jj != "1") && (jj != "2")) jj = "0";

            if (ee_jujaea_onlysisu) jj = "0";

            pop_jujae_edit2 newpop = new pop_jujae_edit2(1);

            string sql = "";
            OleDbDataReader Dreader = null;

            List<string> retary = new List<string>(200);

            for (int n = 0; n < ANList[0].Count; n++)
            {
                List<string> jjlist = new List<string>();
                List<string> jjlist2 = new List<string>();
                List<string> jjlist_w = new List<string>();

                // jjlist and jjlist2 hold space-stripped "area-theme" and "theme" pairs, followed
                // by the area itself. jjlist_w holds the same entries with the original spacing at
                // the same indexes, and get_yuongyuk_jungbyryu relies on that alignment. Example:
                // area "A B" with theme "x y" gives "AB-xy", "xy", "AB".
                string youngj = ANList[0][n];
                string youngg = youngj.Replace(" ", "");
                if (youngg != "")
                {
                    string[] subjarr2 = ANList[1][n].Split('レ');
                    for (int nn = 0; nn < subjarr2.Length; nn++)
                    {
                        string ss = subjarr2[nn];
                        string ss2 = ss.Replace(" ", "");
                        if (ss2 != "")
                        {
                            jjlist.Add(youngg + "-" + ss2);
                            jjlist.Add(ss2);

                            jjlist2.Add(youngg + "-" + ss2);
                            jjlist2.Add(ss2);

                            jjlist_w.Add(youngg + "-" + ss);
                            jjlist_w.Add(ss);
                        }
                    }
                    jjlist.Add(youngg);
                    jjlist2.Add(youngg);
                    jjlist_w.Add(youngj);
                }

                string yynn = "0";
                // A jujaemmdd setting of "1" selects month and week text. Otherwise the date,
                // weekday and period form is used.
                if (inicls.IniControl.getIni(".\\printhml.ini", "printjj", "jujaemmdd") == "1") yynn = "1";

                // subjarr is assigned here, so the ini file is read only on the first area pass
                // and later passes reuse it. Each comma-separated item is used as a table name in
                // the SQL.
                if (subjarr == "") subjarr = inicls.IniControl.getIni(".\\orid.ini", "subj", syear).Replace("바,슬,즐", "통").Replace("창", "창,A,B");
                string[] subjarr3 = subjarr.Split(',');

                List<string> resultjjlist = new List<string>(300);

                foreach (string ss in subjarr3)
                {
                    // Only rows with both sp_t and sgno present are read.
                    sql = "Select sdan, ssub, sgno, sp_t, ayoung, sgs, sgt From " + ss + " Where sp_t <> '' and sp_t is not null and sgno <> '' and sgno is not null order by sno";
                    if (jj == "1" || jj=="0")
                    {
                        OleDbCommand Cmd = new OleDbCommand(sql, Conn1);
                        Dreader = Cmd.ExecuteReader();
                        while (Dreader.Read())
                        {
                            // One row can produce several records when several of its sp_t entries
                            // match.
                            string[] spt1 = Dreader[3].ToString().Split(',');
                            foreach (string s in spt1)
                            {
                                string ss1 = s.Trim();
                                string selectjj = "";
                                if (newpop.is_contain_jujae(jjlist, ss1, out selectjj))
                                {
                                    string wsubj = ss;
                                    string wsb = Dreader[5].ToString();

                                    // For table 통, the subject comes from ayoung. For 창, it is the
                                    // first character of sgs, and sgt replaces sgs in the wsb
                                    // field.
                                    if (ss == "통") wsubj = Dreader[4].ToString();
                                    else if (ss == "창")
                                    {
                                        wsubj = Dreader[5].ToString()[0].ToString();
                                        wsb = Dreader[6].ToString();
                                    }

                                    // Each match runs one lookup against year_table on Conny.
                                    string mmdd = get_mmdd_fromsgno(yynn, Dreader[2].ToString(), Conny);
                                    if (ee_jujaea_onlysisu) mmdd = Dreader[2].ToString();
                                    string[] yindzz = get_yuongyuk_jungbyryu(selectjj, youngj, jjlist2, jjlist_w); ;
                                    //무조건 수집하고/. 합치는건 나중에..//
                                    string dd = yindzz[0] + "も" + yindzz[1] + "も" + Dreader[2].ToString() + "も" + Class1.convert_tolongname(wsubj) + "も" + Dreader[0].ToString() + "も" + Dreader[1].ToString() + "も" + wsb + "も" + mmdd;
                                    resultjjlist.Add(dd);
                                }
                            }
                        }
                        Dreader.Close();
                    }
                    if (jj == "2" || jj == "0")
                    {
                        OleDbCommand Cmd = new OleDbCommand(sql, Conn2);
                        Dreader = Cmd.ExecuteReader();
                        while (Dreader.Read())
                        {
                            string[] spt2 = Dreader[3].ToString().Split(',');
                            foreach (string s in spt2)
                            {
                                string ss1 = s.Trim();
                                string selectjj = "";

                                if (newpop.is_contain_jujae(jjlist, ss1, out selectjj))
                                {
                                    string wsubj = ss;
                                    string wsb = Dreader[5].ToString();

                                    if (ss == "통") wsubj = Dreader[4].ToString();
                                    else if (ss == "창")
                                    {
                                        wsubj = Dreader[5].ToString()[0].ToString();
                                        wsb = Dreader[6].ToString();
                                    }

                                    string mmdd = get_mmdd_fromsgno(yynn, Dreader[2].ToString(), Conny);
                                    if (ee_jujaea_onlysisu) mmdd = Dreader[2].ToString();
                                    string[] yindzz = get_yuongyuk_jungbyryu(selectjj, youngj, jjlist2, jjlist_w);
                                    string dd = yindzz[0] + "も" + yindzz[1] + "も" + Dreader[2].ToString() + "も" + Class1.convert_tolongname(wsubj) + "も" + Dreader[0].ToString() + "も" + Dreader[1].ToString() + "も" + wsb + "も" + mmdd;
                                    resultjjlist.Add(dd);
                                }
                            }
                        }

                        Dreader.Close();
                    }
                }


                // Column indexes are sub 0, nae 1, sgno 2, nae 3, sgno 4, sp_t 5, subj 6, sdan 7,
                // sgs 8, sgt 9. Unlike the subject tables, there is no sgno filter here.
                sql = "Select sub, nae, sgno, nae, sgno, sp_t, subj, sdan, sgs, sgt From 행 Where sp_t <> '' and sp_t is not null";

                if (jj == "1" || jj == "0")
                {
                    OleDbCommand Cmd = new OleDbCommand(sql, Conn1);
                    Dreader = Cmd.ExecuteReader();

                    while (Dreader.Read())
                    {
                        string[] spt1 = Dreader[5].ToString().Split(',');
                        foreach (string s in spt1)
                        {
                            string ss1 = s.Trim();
                            string selectjj = "";
                            if (newpop.is_contain_jujae(jjlist, ss1, out selectjj))
                            {
                                string wsubj = Dreader[6].ToString();
                                string wsb = Dreader[7].ToString();
                                // A blank sdan is replaced by "◈" followed by sub, so the field is
                                // never empty.
                                if (wsb == "") wsb = "◈" + Dreader[0].ToString();

                                string wsg = Dreader[8].ToString();
                                // For these five subj codes, the group text comes from sgt instead
                                // of sgs.
                                if (wsubj == "자" || wsubj == "동" || wsubj == "봉" || wsubj == "진" || wsubj =="안") wsg = Dreader[9].ToString();

                                string mmdd =get_mmdd_fromsgno(yynn, Dreader[2].ToString(), Conny);
                                if (ee_jujaea_onlysisu) mmdd = Dreader[2].ToString();
                                string[] yindzz = get_yuongyuk_jungbyryu(selectjj, youngj, jjlist2, jjlist_w);
                                // Same layout as the subject-table records, except fields 4 and 5
                                // carry wsb and nae.
                                string dd = yindzz[0] + "も" + yindzz[1] + "も" + Dreader[2].ToString() + "も" + Class1.convert_tolongname(wsubj) + "も" + wsb + "も" + Dreader[1].ToString() + "も" + wsg + "も" + mmdd;
                                resultjjlist.Add(dd);
                            }
                        }
                    }
                    Dreader.Close();
                }

                if (jj == "2" || jj == "0")
                {
                    OleDbCommand Cmd = new OleDbCommand(sql, Conn2);
                    Dreader = Cmd.ExecuteReader();

                    while (Dreader.Read())
                    {
                        string[] spt2 = Dreader[5].ToString().Split(',');
                        foreach (string s in spt2)
                        {
                            string ss1 = s.Trim();
                            string selectjj = "";

                            if (newpop.is_contain_jujae(jjlist, ss1, out selectjj))
                            {
                                string wsubj = Dreader[6].ToString();
                                string wsb = Dreader[7].ToString();
                                if (wsb == "") wsb = "◈" + Dreader[0].ToString();

                                string wsg = Dreader[8].ToString();
                                if (wsubj == "자" || wsubj == "동" || wsubj == "봉" || wsubj == "진" || wsubj == "안") wsg = Dreader[9].ToString();

                                string mmdd = get_mmdd_fromsgno(yynn, Dreader[2].ToString(), Conny);
                                if (ee_jujaea_onlysisu) mmdd = Dreader[2].ToString();
                                string[] yindzz = get_yuongyuk_jungbyryu(selectjj, youngj, jjlist2, jjlist_w);
                                string dd = yindzz[0] + "も" + yindzz[1] + "も" + Dreader[2].ToString() + "も" + Class1.convert_tolongname(wsubj) + "も" + wsb + "も" + Dreader[1].ToString() + "も" + wsg + "も" + mmdd;
                                resultjjlist.Add(dd);
                            }
                        }
                    }

                    Dreader.Close();
                }

                // Sorting brings records of the same theme together. fcnt is this area's total
                // number of matches.
                resultjjlist.Sort();
                int fcnt = resultjjlist.Count;

                List<string> fullsoyk = new List<string>();
                List<int> fullsoyk_cnt = new List<int>();

                // Counts the records per theme name, which is field 1.
                foreach (string hc in resultjjlist)
                {
                    string[] ss = hc.Split('も');
                    int iidx = fullsoyk.IndexOf(ss[1]);
                    if (iidx != -1)
                    {
                        fullsoyk_cnt[iidx]++;
                    }
                    else
                    {
                        fullsoyk.Add(ss[1]);
                        fullsoyk_cnt.Add(1);
                    }
                }

                for (int hc = 0; hc < resultjjlist.Count; hc++)
                {
                    string[] ss = resultjjlist[hc].Split('も');
                    // Each output row is area\r\n(total) も theme\r\n(theme count) followed by
                    // fields 3 to 7; sgno is dropped. Example: five matches, two of them for theme
                    // T, give "area\r\n(5)" and "T\r\n(2)".
                    string dodo3 = ss[0] + "\r\n(" + fcnt.ToString() + ")";
                    int uuu = fullsoyk.IndexOf(ss[1]);
                    string soyk = ss[1] + "\r\n(" + fullsoyk_cnt[uuu].ToString() + ")";
                    retary.Add(dodo3 + "も" + soyk + "も" + ss[3] + "も" + ss[4] + "も" + ss[5] + "も" + ss[6] + "も" + ss[7]);
                }
            }

            newpop.Dispose();
            // hapsisu counts output rows across all areas, not hours.
            hapsisu = retary.Count;
            return retary;
        }

        /// <summary>
        /// Turns a matched entry into {area, display theme}. A bare name is looked up in jjlist2,
        /// and a hit returns the spacing-preserved form from jjlist_w. An unseen name is added to
        /// both lists, so later matches find it. Example: juuw "A B", selectjj "AB-xy" gives {"A
        /// B", "x y"}. The added names never reach jjlist, so they don't widen matching.
        /// </summary>
        private string[] get_yuongyuk_jungbyryu(string selectjj, string juuw, List<string> jjlist2, List<string> jjlist_w)
        {
            // Trimming dashes first keeps a leading or trailing '-' from being taken as the
            // separator.
            selectjj = selectjj.Trim('-');
            int idx = selectjj.IndexOf('-');
            if (idx == -1)
            {
                //혹시-이게 없으면 추가하고/, 있으면 그냥 리턴하고/.. 였네.
                int _fa = jjlist2.IndexOf(selectjj.Replace(" ", ""));
                if (_fa != -1) return new string[] { juuw, jjlist_w[_fa] };

                jjlist2.Add(selectjj.Replace(" ", ""));
                jjlist_w.Add(selectjj);
                return new string[] { juuw, selectjj };
            }
            else
            {
                // The split is at the first dash only, so "a-b-c" gives "a" and "b-c".
                string yy = selectjj.Substring(0, idx);
                string nn = selectjj.Substring(idx + 1);

                string yyy = yy.Replace(" ", "");
                string nnn = nn.Replace(" ", "");

                // Whichever side equals the current area, compared without spaces, the other side
                // is the theme.
                if (juuw.Replace(" ", "") == yyy)
                {
                    idx = jjlist2.IndexOf(nnn);
                    if (idx != -1) return new string[] { juuw, jjlist_w[idx] };

                    jjlist2.Add(nnn);
                    jjlist_w.Add(nn);
                    return new string[] { juuw, nn };
                }
                else if (juuw.Replace(" ", "") == nnn)
                {
                    idx = jjlist2.IndexOf(yyy);
                    if (idx != -1) return new string[] { juuw, jjlist_w[idx] };

                    jjlist2.Add(yyy);
                    jjlist_w.Add(yy);
                    return new string[] { juuw, yy };
                }
                else
                {
                    // When neither side is the current area, a known left name wins, then a known
                    // right name. Otherwise the left name is registered.
                    int fa1 = jjlist2.IndexOf(yyy);
                    int fa2 = jjlist2.IndexOf(nnn);

                    if (fa1 != -1 && fa2 != -1) return new string[] { juuw, jjlist_w[fa1] };
                    else if (fa1 != -1) return new string[] { juuw, jjlist_w[fa1] };
                    else if (fa2 != -1) return new string[] { juuw, jjlist_w[fa2] };

                    jjlist2.Add(yyy);
                    jjlist_w.Add(yy);
                    return new string[] { juuw, yy };
                }
            }
        }

        /// <summary>
        /// Merges rows with equal area names, keeping first-seen order. Themes are joined with 'レ'
        /// and the third column is summed, with non-numeric values counted as 0. Example:
        /// ("A","x","2") and ("A","y","3") give ("A","xレy","5").
        /// </summary>
        private List<string>[] fix_jujaea_same_youngyuk(List<string>[] nn)
        {
            List<string> nary = new List<string>();
            List<string> dary = new List<string>();
            List<string> sary = new List<string>();
            for (int n = 0; n < nn[0].Count; n++)
            {
                int fa = nary.IndexOf(nn[0][n]);
                if (fa == -1)
                {
                    nary.Add(nn[0][n]);
                    dary.Add(nn[1][n]);
                    sary.Add(nn[2][n]);
                }
                else
                {
                    dary[fa] = dary[fa] + "レ" + nn[1][n];
                    int aa = 0;
                    int bb = 0;
                    int.TryParse(sary[fa], out aa);
                    int.TryParse(nn[2][n], out bb);
                    int cc = aa + bb;
                    sary[fa] = cc.ToString();
                }
            }
            return new List<string>[] { nary, dary, sary };
        }

        /// <summary>
        /// Areas equal to one of four spellings get the first extra theme list. Areas containing
        /// the other literal get the second. Any exception is swallowed, leaving the changes made
        /// so far.
        /// </summary>
        private void temp_fix_bum_jungbunryu(List<string>[] anlist)
        {
            try
            {
                for (int n = 0; n < anlist[0].Count; n++)
                {
                    if (anlist[0][n] == "안전건강교육" || anlist[0][n]=="안전･건강교육" || anlist[0][n] == "안전·건강교육" || anlist[0][n] =="안전․건강교육") anlist[1][n] = add_jungjujae1(anlist[1][n]);
                    else if (anlist[0][n].Contains("인권")) anlist[1][n] = add_jungjujae2(anlist[1][n]);
                }
            }
            catch { }
        }

        /// <summary>
        /// Adds each listed theme not already present, as an exact match, keeping the existing
        /// order. A blank input returns the whole list.
        /// </summary>
        private string add_jungjujae1(string gg)
        {
            string add_ss = "성교육レ성폭력レ성폭력예방レ성폭력예방교육レ양성평등レ보건교육レ식품안전レ식품안전교육レ영양교육レ식생활교육レ영양식생활교육レ영양･식생활교육レ식품안전및영양･식생활교육レ식품안전및영양식생활교육";
            if (gg == "") return add_ss;

            List<string> ary = new List<string>(gg.Split('レ'));

            string[] adds = add_ss.Split('レ');
            foreach (string s in adds)
            {
                if (!ary.Contains(s)) ary.Add(s);
            }

            string ret = "";
            foreach (string s in ary)
            {
                ret = ret + s + "レ";
            }
            return ret.TrimEnd('レ');
        }

        /// <summary>
        /// Same union as add_jungjujae1, using a different theme list.
        /// </summary>
        private string add_jungjujae2(string gg)
        {
            string add_ss = "장애이해교육レ장애이해レ생명존중レ생명존중교육レ자살예방교육レ자살예방";
            if (gg == "") return add_ss;

            List<string> ary = new List<string>(gg.Split('レ'));

            string[] adds = add_ss.Split('レ');
            foreach (string s in adds)
            {
                if (!ary.Contains(s)) ary.Add(s);
            }

            string ret = "";
            foreach (string s in ary)
            {
                ret = ret + s + "レ";
            }
            return ret.TrimEnd('レ');
        }

        /// <summary>
        /// Looks up year_table where anow equals sgno, passed as a parameter. jj "1" gives the amm
        /// and mweek values with unit words. Other values give adate(aday)-periods with a unit
        /// word. Only the first row is used, and no row gives "".
        /// </summary>
        public string get_mmdd_fromsgno(string jj, string sgno, System.Data.OleDb.OleDbConnection Conny)
        {
            if (jj == "1")
            {
                string ret = "";
                OleDbCommand Cmd = new OleDbCommand("Select amm, mweek From year_table Where anow = ?", Conny);
                Cmd.Parameters.AddWithValue("@anow", sgno);
                OleDbDataReader DReader = Cmd.ExecuteReader();
                while (DReader.Read())
                {
                    //sgnoで指定しているので/..1のはずだが/...
                    ret = DReader[0].ToString() + "월 " + DReader[1].ToString() + "주";
                    break;
                }
                DReader.Close();
                return ret;
            }
            else
            {
                string ret = "";
                OleDbCommand Cmd = new OleDbCommand("Select adate, aday, achasi From year_table Where anow = ?", Conny);
                Cmd.Parameters.AddWithValue("@anow", sgno);
                OleDbDataReader DReader = Cmd.ExecuteReader();
                while (DReader.Read())
                {
                    // achasi numbers are shifted by one for display. Example: "0,3" becomes "1,4".
                    ret = DReader[0].ToString() + "(" + DReader[1].ToString() + ")" + "-" + fix_chasi_p1(DReader[2].ToString()) + "교시";
                    break;
                }

                DReader.Close();
                return ret;
            }
        }

        /// <summary>
        /// Left-pads to three characters: "7" gives "007" and "" gives "000". Longer strings are
        /// returned unchanged.
        /// </summary>
        public string conv_3num(string n)
        {
            if (n == "") return "000";
            if (n.Length == 1) return "00" + n;
            if (n.Length == 2) return "0" + n;
            return n;
        }

        /// <summary>
        /// Maps a one-character area code to its full name. The "자" name depends on whether syear
        /// is "1" or "2". Unknown codes get the default name.
        /// </summary>
        private string fix_changname_full(string n, string syear)
        {
            if (n == "자")
            {
                if (syear == "1" || syear == "2") return "자율⋅자치활동";
                return "자율활동";
            }
            if (n == "동") return "동아리활동";
            if (n == "봉") return "봉사활동";
            if (n == "진") return "진로활동";
            return "창의적체험활동";
        }

        /// <summary>
        /// Picks the total slot from the first character. Grades "1" and "2" have three slots, so a
        /// 봉 name falls to slot 0. Other grades have four slots. Empty or unknown names give 0.
        /// </summary>
        private int get_chang_yuungyuk_idx(string nn, string syear)
        {
            if (nn == "") return 0;
            string aa = nn[0].ToString();
            if (syear == "1" || syear == "2")
            {
                if (aa == "자") return 0;
                if (aa == "동") return 1;
                if (aa == "진") return 2;
                return 0;
            }
            else
            {
                if (aa == "자") return 0;
                if (aa == "동") return 1;
                if (aa == "봉") return 2;
                if (aa == "진") return 3;
                return 0;
            }
        }

        /// <summary>
        /// Adds one to each comma-separated number. Example: "0,3" gives "1,4".
        /// </summary>
        private string fix_chasi_p1(string cc)
        {
            if (cc == "") return "";
            string ret = "";
            foreach (string s in cc.Split(','))
            {
                int n = int.Parse(s) + 1;
                ret = ret + n.ToString() + ",";
            }
            return ret.TrimEnd(',');
        }

        /// <summary>
        /// Subtracts one from each comma-separated number. Example: "1,4" gives "0,3".
        /// </summary>
        private string fix_chasi_m1(string cc)
        {
            if (cc == "") return "";
            string ret = "";
            foreach (string s in cc.Split(','))
            {
                int n = int.Parse(s) - 1;
                ret = ret + n.ToString() + ",";
            }
            return ret.TrimEnd(',');
        }

        /// <summary>
        /// Splits on sp first and then on commas within each piece. Example: with sp '/', "1,2/5"
        /// gives "0,1/4".
        /// </summary>
        private string fix_chasi_m1(string cc, char sp)
        {
            string ret = "";
            foreach (string s in cc.Split(sp))
            {
                ret = ret + fix_chasi_m1(s) + sp;
            }
            return ret.TrimEnd(sp);
        }

        public string get_sungchicode(string nn)
        {
            if (nn == "") return "";
            return get_sungchicode(nn, "");
        }

        /// <summary>
        /// Returns the trimmed text before the first ']' plus the ']' itself, but only if that
        /// prefix is 3 to 14 characters long. Example: "[A12]rest" gives "[A12]". Text with no ']'
        /// gives "".
        /// </summary>
        public string get_sungchicode(string nn, string hakyun)
        {
            if (nn == "") return "";
            string[] ss = nn.Split(']');
            if (ss.Length >= 2)
            {
                if (ss[0].Length >= 3 && ss[0].Length < 15)
                {
                    return ss[0].Trim() + "]";
                }
                else return "";
            }
            else return "";
        }
    }
}
