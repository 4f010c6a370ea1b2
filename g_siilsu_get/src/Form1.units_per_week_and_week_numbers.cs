/*
 * Reads the semester week tables (ypone for the first semester, yptwo for the second) and
 * per-subject lesson rows from Access databases through OleDb. It turns them into lists aligned by
 * week index and into per-week lesson summaries for each subject. Weeks flagged by an empty entry
 * from conv_bangsisu or conv_bangsisu2 are removed by index, walking backward so that parallel
 * lists stay aligned. Overloads without a connection open their own connection, delegate to the
 * overload that takes one, then close it. Flags in printhml.ini switch optional title prefixes and
 * type lines in the summaries, and get_juhaksailjung fills a label/value pair of arrays from
 * basesmmd rows keyed by an abase code.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Data.OleDb;
using dravalio.schoolmaster.inicls;
using dravalio.schoolmaster.sm_main;

namespace dravalio.schoolmaster.g_siilsu_get
{
    public partial class Form1 : System.Windows.Forms.Form
    {
        /// <summary>
        /// 반주차별 월, 주, 기간, week 가져옴.
        /// </summary>
        /// <param name="all_month"></param>
        /// <param name="all_week"></param>
        /// <param name="all_gigan"></param>
        /// <param name="all_weekt"></param>
        public void month_week_gigan_per_hakgi(out List<string>[] all_month, out List<string>[] all_week,
                    out List<string>[] all_gigan, out List<string>[] all_weekt, OleDbConnection Conn_smmd)
        {
            // These are three parallel lists per semester (month, week, period), filled in one
            // loop so that index i refers to the same week in each.
            List<string> ypone_month = new List<string>();
            List<string> yptwo_month = new List<string>();
            List<string> ypone_week = new List<string>();
            List<string> yptwo_week = new List<string>();
            List<string> ypone_gigan = new List<string>();
            List<string> yptwo_gigan = new List<string>();


            // Ordering by pw keeps index i in step with the flag lists from conv_bangsisu, which
            // the backward removal below relies on.
            string strSql = "Select pm, pw, pd From ypone order by pw";
            OleDbCommand Cmd1 = new OleDbCommand(strSql, Conn_smmd);
            OleDbDataReader Rd1 = Cmd1.ExecuteReader();

            while (Rd1.Read() == true)
            {
                ypone_month.Add(Rd1[0].ToString());
                ypone_week.Add(Rd1[1].ToString());
                ypone_gigan.Add(Rd1[2].ToString());
            }
            // The reader is closed before the same connection runs the next command.
            Rd1.Close();


            strSql = "Select pm, pw, pd From yptwo order by pw";
            OleDbCommand Cmd2 = new OleDbCommand(strSql, Conn_smmd);
            Rd1 = Cmd2.ExecuteReader();

            while (Rd1.Read() == true)
            {
                yptwo_month.Add(Rd1[0].ToString());
                yptwo_week.Add(Rd1[1].ToString());
                yptwo_gigan.Add(Rd1[2].ToString());
            }
            Rd1.Close();


            //--------------------------------
            // 방학주차 제거
            //--------------------------------
            List<string>[] all_bansisu = conv_bangsisu(Conn_smmd);

            // conv_week_adjsetting returns lists whose [0] becomes all_week and whose [1] becomes
            // all_gigan. The first semester is passed as "1" and the second as "2".
            List<string>[] con_hyangsang = conv_week_adjsetting(ypone_week, "1", Conn_smmd);
            List<string>[] con_hyangsang2 = conv_week_adjsetting(yptwo_week, "2", Conn_smmd);

            // Removal below is purely by index, so the flag lists must have the same length as the
            // week lists and the converted lists.
            if (all_bansisu[0].Count != ypone_week.Count ||
                all_bansisu[1].Count != yptwo_week.Count ||
                all_bansisu[0].Count != con_hyangsang[0].Count ||
                all_bansisu[1].Count != con_hyangsang2[0].Count)
            {
                MessageBox.Show("설정된 주 개수가 다릅니다.");

                // On a count mismatch each out array has two null slots, so a caller reading
                // all_week[0] gets null rather than a list.
                all_week = new List<string>[2];
                all_month = new List<string>[2];
                all_gigan = new List<string>[2];
                all_weekt = new List<string>[2];

                return;
            }
            // Walking backward keeps indexes still to be visited valid after RemoveAt. For
            // example, flags ["x","","y",""] remove index 3 and then index 1, leaving the rows at
            // 0 and 2.
            for (int i = all_bansisu[0].Count - 1; i >= 0; i--)
            {
                if (all_bansisu[0][i] == "")
                {
                    con_hyangsang[0].RemoveAt(i);
                    con_hyangsang[1].RemoveAt(i);

                    ypone_month.RemoveAt(i);
                    ypone_week.RemoveAt(i);
                }
            }
            for (int i = all_bansisu[1].Count - 1; i >= 0; i--)
            {
                if (all_bansisu[1][i] == "")
                {
                    con_hyangsang2[0].RemoveAt(i);
                    con_hyangsang2[1].RemoveAt(i);

                    yptwo_month.RemoveAt(i);
                    yptwo_week.RemoveAt(i);
                }
            }


            // all_week and all_gigan hold the converted values, while all_weekt keeps the raw pw
            // strings. Both are pruned by the same indexes, so position i matches across all four
            // outputs.
            all_week = new List<string>[2] { con_hyangsang[0], con_hyangsang2[0] };
            all_month = new List<string>[2] { ypone_month, yptwo_month };
            all_gigan = new List<string>[2] { con_hyangsang[1], con_hyangsang2[1] };
            all_weekt = new List<string>[2] { ypone_week, yptwo_week };
        }


        /// <summary>
        /// 과목별 주간수업을 가져옴. 자동보강 반영-기본값 day/empty끄기/제1매/눌단원
        /// </summary>
        /// <param name="subj"></param>
        /// <param name="hakgi"></param>
        /// <returns></returns>
        public List<string> dan_cha_per_week_autoAdj(string subj, string hakgi, out List<int> sisuhap)
        {
            // This overload opens sm_md.mdb for the ypone/yptwo tables and sj plus hakgi .mdb for
            // the subject tables, both relative to the working directory. For example, hakgi "2"
            // gives sj2.mdb.
            OleDbConnection Conn_smmd = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=sm_md.mdb");
            Conn_smmd.Open();
            OleDbConnection Conn_sj = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=sj" + hakgi + ".mdb");
            Conn_sj.Open();

            List<string> sisu = dan_cha_per_week_autoAdj(subj, hakgi, out sisuhap, Conn_smmd, Conn_sj);

            Conn_smmd.Close(); Conn_sj.Close();

            return sisu;
        }
        /// <summary>
        /// 과목별 주간수업을 가져옴. 자동보강 반영-기본값 day/empty끄기/제1매/눌단원
        /// </summary>
        /// <param name="subj"></param>
        /// <param name="hakgi"></param>
        /// <returns></returns>
        public List<string> dan_cha_per_week_autoAdj(string subj, string hakgi, out List<int> sisuhap, OleDbConnection Conn_smmd, OleDbConnection Conn_sj)
        {
            // The single subject is wrapped in a list and element 0 of the per-subject result is
            // returned, so sisuhap ends up with exactly one total.
            List<string> subj2 = new List<string>();
            subj2.Add(subj);

            return dan_cha_per_week_autoAdj(subj2, hakgi, out sisuhap, Conn_smmd, Conn_sj)[0];
        }
        /// <summary>
        /// 과목별 주간수업을 가져옴. 자동보강 반영-기본값 day/empty끄기/제1매/눌단원
        /// </summary>
        /// <param name="subj"></param>
        /// <param name="hakgi"></param>
        /// <returns></returns>
        public List<string>[] dan_cha_per_week_autoAdj(List<string> subj, string hakgi, out List<int> sisuhap)
        {
            OleDbConnection Conn_smmd = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=sm_md.mdb");
            Conn_smmd.Open();
            OleDbConnection Conn_sj = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=sj" + hakgi + ".mdb");
            Conn_sj.Open();

            List<string>[] sisu = dan_cha_per_week_autoAdj(subj, hakgi, out sisuhap, Conn_smmd, Conn_sj);

            Conn_smmd.Close(); Conn_sj.Close();

            return sisu;
        }
        /// <summary>
        /// 과목별 주간수업을 가져옴. 자동보강 반영-기본값 눌단원
        /// </summary>
        /// <param name="subj"></param>
        /// <param name="hakgi"></param>
        /// <returns></returns>
        public List<string>[] dan_cha_per_week_autoAdj(List<string> subj, string hakgi, out List<int> sisuhap, OleDbConnection Conn_smmd, OleDbConnection Conn_sj)
        {
            // Passing false for nojujae leaves the type-line option to the printhml.ini danjujae
            // setting.
            return dan_cha_per_week_autoAdj(subj, hakgi, out sisuhap, false, Conn_smmd, Conn_sj);
        }
        /// <summary>
        /// 과목별 주간수업을 가져옴. 자동보강 반영제目-기본값 눌단원
        /// </summary>
        /// <param name="subj"></param>
        /// <param name="hakgi"></param>
        /// <returns></returns>
        public List<string>[] dan_cha_per_week_autoAdj(List<string> subj, string hakgi, out List<int> sisuhap, bool nojujae, OleDbConnection Conn_smmd, OleDbConnection Conn_sj)
        {
            // When the printhml.ini set/daejujae value is "1", units get a 《title》 prefix looked
            // up through get_daejujae_byseno or get_daejujae_hangsa_bysgno.
            bool daejujae = false;
            if (IniControl.getIni(".\\printhml.ini", "set", "daejujae") == "1")
                daejujae = true;

            sisuhap = new List<int>();

            // hakgi "1" maps to 0 and "2" maps to 1, indexing week_en. A non-numeric hakgi throws
            // FormatException here.
            int weekset_hak = Int32.Parse(hakgi) - 1;

            List<string>[] week = new List<string>[subj.Count];
            List<string>[] week_en = null;

            // week_en has the same form as all_bansisu: an empty entry at index i drops week i
            // from each subject's output.
            week_en = conv_bangsisu(Conn_smmd);

            bool danjujae = false;
            // Type merging and the 【】 lines are on only when nojujae is false and the ini value is
            // "1".
            if (nojujae == false && IniControl.getIni(".\\printhml.ini", "set", "danjujae") == "1")
                danjujae = true;


            // Despite its name, this list holds yptwo weeks when hakgi is "2". Any other hakgi
            // value reads ypone.
            List<string> ypone_weekt = new List<string>();

            string strSql = "Select pw From ypone order by pw";

            if (hakgi == "2")
            {
                strSql = "Select pw From yptwo order by pw";
            }

            OleDbCommand Cmd1 = new OleDbCommand(strSql, Conn_smmd);
            OleDbDataReader Rd1 = Cmd1.ExecuteReader();
            while (Rd1.Read() == true)
            {
                ypone_weekt.Add(Rd1[0].ToString());
            }
            Rd1.Close();



            for (int subj_idx = 0; subj_idx < subj.Count; subj_idx++)
            {
                // Only the first character of each subject entry is used, and it serves as both a
                // table name and a subj filter value. An empty entry throws
                // IndexOutOfRangeException.
                string sel_subj = subj[subj_idx][0].ToString();


                List<string> alldata = new List<string>();

                // sumsisu is a running total of rows across all weeks of this subject, while
                // thissisu restarts at zero each week. Both count subject-table rows and 행 rows.
                int sumsisu = 0;

                for (int weekt = 0; weekt < ypone_weekt.Count; weekt++)//모든 주에 대해... 
                {
                    int thissisu = 0;


                    List<string> all_data1 = new List<string>();
                    List<string> all_data2_sun = new List<string>();
                    List<string> all_data3_type = new List<string>();

                    string week_now = ypone_weekt[weekt];


                    // Week and subject are concatenated into the SQL text. Columns 0 to 3 are read
                    // as the unit text, the number to merge, the type, and the key for the title
                    // lookup.
                    strSql = "Select sdan, scs, sp_t, sp_i From " + sel_subj +
                               " Where aweekt = '" + week_now + "' order by sno";

                    OleDbCommand Cmd = new OleDbCommand(strSql, Conn_sj);
                    OleDbDataReader Rd = Cmd.ExecuteReader();

                    while (Rd.Read() == true)
                    {
                        string sseon = Rd[0].ToString();
                        if (daejujae && Rd[3].ToString() != "")
                        {
                            sseon = "《" + get_daejujae_byseno(Rd[3].ToString(), Conn_sj) + "》" + sseon;
                        }


                        // Rows with the same unit text, including any title prefix, collapse into
                        // one entry and their numbers are joined by commas. For example, rows
                        // (A,3), (A,1), (B,2) give units [A,B] and numbers ["3,1","2"].
                        int inddex = all_data1.IndexOf(sseon);

                        if (inddex == -1)
                        {
                            all_data1.Add(sseon);
                            all_data2_sun.Add(Rd[1].ToString() );
                            all_data3_type.Add(Rd[2].ToString());
                        }
                        else
                        {
                            all_data2_sun[inddex] = all_data2_sun[inddex] + "," + Rd[1].ToString();

                            // When danjujae is off, an entry keeps only the type of its first row.
                            // When on, a new type is appended once: "x" plus "y" builds "x, y, ",
                            // which Trim and TrimEnd(',') reduce to "x, y".
                            if (danjujae && Rd[2].ToString() != "")
                            {
                                if (all_data3_type[inddex] == "")
                                {
                                    all_data3_type[inddex] = Rd[2].ToString();
                                }
                                else
                                {
                                    string[] ars2 = all_data3_type[inddex].Split(',');
                                    List<string> als = new List<string>(ars2.Length);
                                    foreach (string s in ars2)
                                        als.Add(s.Trim());

                                    if (!als.Contains(Rd[2].ToString()))
                                        als.Add(Rd[2].ToString());

                                    string totstr = "";
                                    foreach (string s in als)
                                    {
                                        if (s != "")
                                            totstr += s + ", ";
                                    }

                                    all_data3_type[inddex] = totstr.Trim().TrimEnd(',');
                                }
                            }
                        }

                        // Every row counts toward the week and the total, including rows merged
                        // into an existing entry.
                        thissisu++;
                        sumsisu++;
                    }
                    Rd.Close();


                    // -------------------
                    // 행..
                    // -------------------
                    strSql = "Select sub, sp_t, sgno, sdan, scs From 행 Where aweekt = '" + week_now +
                            "' and subj = '" + sel_subj + "' order by sgno";

                    if (sel_subj == "창")
                    {
                        strSql = "Select sub, sp_t, sgno, sdan, scs From 행 Where aweekt = '" + week_now +
                                        "' and subj in ('자', '동', '봉', '진', '안') order by sgno";
                    }
                    else if (sel_subj == "통")
                    {
                        strSql = "Select sub, sp_t, sgno, sdan, scs From 행 Where aweekt = '" + week_now +
                                        "' and subj in ('바', '슬', '즐') order by sgno";
                    }
                    else if (sel_subj == "바")
                    {
                        strSql = "Select sub, sp_t, sgno, sdan, sp1 From 행 Where aweekt = '" + week_now +
                                        "' and subj = '" + sel_subj + "' order by sgno";
                    }
                    else if (sel_subj == "슬")
                    {
                        strSql = "Select sub, sp_t, sgno, sdan, sp2 From 행 Where aweekt = '" + week_now +
                                        "' and subj = '" + sel_subj + "' order by sgno";
                    }
                    else if (sel_subj == "즐")
                    {
                        strSql = "Select sub, sp_t, sgno, sdan, sp3 From 행 Where aweekt = '" + week_now +
                                        "' and subj = '" + sel_subj + "' order by sgno";
                    }

                    OleDbCommand Cmd4 = new OleDbCommand(strSql, Conn_sj);
                    Rd = Cmd4.ExecuteReader();

                    while (Rd.Read() == true)
                    {
                        // A 행 row without sdan is keyed as "◈" plus its sub text.
                        string sseon = Rd[3].ToString();

                        if (sseon == "")
                        {
                            sseon = "◈" + Rd[0].ToString();
                        }
                        
                        // sseon3 is the merge key. With a title found it becomes "◈《title》" plus
                        // sseon, so a row already keyed with ◈ ends up as "◈《T》◈sub".
                        string sseon3 = sseon;

                        if (daejujae)
                        {
                            string daejujae_hang = get_daejujae_hangsa_bysgno(Rd[2].ToString(), Conn_sj);
                            if (daejujae_hang != "")
                            {
                                sseon3 = "◈《" + daejujae_hang + "》" + sseon;
                            }
                        }


                        string sun = "";
                        // For 바, 슬 and 즐 only the text before the first 'レ' in sp1, sp2 or sp3 is
                        // kept as the number.
                        if (sel_subj == "바" || sel_subj == "슬" || sel_subj == "즐")
                            sun = Rd[4].ToString().Split('レ')[0];
                        else
                            sun += Rd[4].ToString();

                        int inddex = all_data1.IndexOf(sseon3);

                        if (inddex == -1)
                        {
                            all_data1.Add(sseon3);
                            all_data2_sun.Add(sun);
                            all_data3_type.Add(Rd[1].ToString());  //type
                        }
                        else
                        {
                            try
                            {
                                all_data2_sun[inddex] = all_data2_sun[inddex] + "," + sun;
                            }
                            catch { }
                            if (danjujae && Rd[1].ToString() != "")
                            {
                                if (all_data3_type[inddex] == "")
                                {
                                    all_data3_type[inddex] = Rd[1].ToString();
                                }
                                else
                                {
                                    string[] ars2 = all_data3_type[inddex].Split(',');
                                    List<string> als = new List<string>(ars2.Length);

                                    foreach (string s in ars2)
                                        als.Add(s.Trim());

                                    if (!als.Contains(Rd[1].ToString()))
                                        als.Add(Rd[1].ToString());

                                    string totstr = "";
                                    foreach (string s in als)
                                    {
                                        if (s != "")
                                            totstr += s + ", ";
                                    }

                                    all_data3_type[inddex] = totstr.Trim().TrimEnd(',');
                                }
                            }
                        }
                        thissisu++;
                        sumsisu++;
                    }
                    Rd.Close();


                    // Each unit becomes one line. Its numbers are sorted by arragne_sunnum and
                    // shown in parentheses, so unit A with "3,1" prints "A(1,3)", and the type
                    // follows on its own line in 【】 when danjujae is on.
                    string totstr2 = "";
                    for (int aa = 0; aa < all_data1.Count; aa++)
                    {
                        if (all_data2_sun[aa] == "")
                        {
                            totstr2 = totstr2 + all_data1[aa] + "\r\n";
                        }
                        else
                        {
                            totstr2 = totstr2 + all_data1[aa] + "(" + arragne_sunnum(all_data2_sun[aa].Trim(',')) + ")\r\n";
                        }


                        if (danjujae && all_data3_type[aa] != "")
                        {
                            totstr2 = totstr2 + "【" + all_data3_type[aa] + "】\r\n";
                        }
                    }

                    // A week entry has the form text, "レ", rows this week, "レ", running total. For
                    // example, 2 rows and then 3 rows give "…レ2レ2" and "…レ3レ5", and a week with no
                    // rows gives "レ0レ" plus the total so far.
                    alldata.Add(totstr2.TrimEnd('\n').TrimEnd('\r') + "レ" + thissisu.ToString()
                        + "レ" + sumsisu.ToString());
                }

                // Weeks are removed only when the flag count equals the week count; otherwise
                // every week is kept. Running totals already written into kept entries still
                // include rows from removed weeks.
                if (week_en[weekset_hak].Count == alldata.Count)
                {
                    for (int i = week_en[weekset_hak].Count - 1; i >= 0; i--)
                    {
                        if (week_en[weekset_hak][i] == "")
                        {
                            alldata.RemoveAt(i);
                        }
                    }
                }

                week[subj_idx] = alldata;
                // sisuhap[k] pairs with subj[k] and counts every row of every week, removed or
                // not.
                sisuhap.Add(sumsisu);
            }


            return week;
        }
        /// <summary>
        /// Comma-separated parts are parsed as integers. Parts that fail to parse are skipped by
        /// the empty catch, the rest are sorted ascending and rejoined, and duplicates stay. For
        /// example, "3,1,x,2,2" becomes "1,2,2,3".
        /// </summary>
        private string arragne_sunnum(string nn)
        {
            List<int> ints = new List<int>();
            foreach (string n in nn.Split(','))
            {
                if (n != "")
                {
                    try
                    {
                        ints.Add(Int32.Parse(n));
                    }
                    catch { }
                }
            }

            ints.Sort();

            string totstr = "";

            foreach (int num in ints)
            {
                totstr += num.ToString() + ",";
            }
            return totstr.TrimEnd(',');
        }
        /// <summary>
        /// 과목은 ini에서 설정. '창-', 등 없음. . 자동보강 반영-기본값 day/empty끄기/제1매/눌단원
        /// </summary>
        /// <param name="ayearr"></param>
        /// <param name="hakgi"></param>
        /// <returns></returns>
        public List<string>[] dan_cha_per_week_allsubj_autoAdj(string ayearr, string hakgi , out List<int> sisuhap)
        {
            // This overload opens sm_md.mdb and sj plus hakgi .mdb itself, delegates, then closes
            // both.
            OleDbConnection Conn_smmd = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=sm_md.mdb");
            Conn_smmd.Open();
            OleDbConnection Conn_sj = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=sj" + hakgi + ".mdb");
            Conn_sj.Open();

            List<string>[] sisu = dan_cha_per_week_allsubj_autoAdj(ayearr, hakgi, out sisuhap, Conn_smmd, Conn_sj);

            Conn_smmd.Close(); Conn_sj.Close();

            return sisu;
        }
        /// <summary>
        /// 과목은 ini에서 설정. '창-', 등 없음. . 자동보강 반영-기본값 day/empty끄기/제1매/눌단원
        /// </summary>
        /// <param name="ayearr"></param>
        /// <param name="hakgi"></param>
        /// <returns></returns>
        public List<string>[] dan_cha_per_week_allsubj_autoAdj(string ayearr, string hakgi, out List<int> sisuhap, OleDbConnection Conn_smmd, OleDbConnection Conn_sj)
        {
            // The subject list comes from the orid.ini subj section under the ayearr key. Entries
            // are not trimmed, so a space after a comma becomes the first character used as the
            // table name.
            List<string> subj = new List<string>(IniControl.getIni(".\\orid.ini", "subj", ayearr).Split(','));
            return dan_cha_per_week_autoAdj(subj, hakgi, out sisuhap, Conn_smmd, Conn_sj);
        }






        /// <summary>
        /// The string is left-padded with zeros to four characters: "7" becomes "0007". Length 0 or
        /// more than 4 yields "0000".
        /// </summary>
        private string conv_4num(string a)
        {
            int slength = a.Length;
            if (slength == 4)
                return a;
            else if (slength == 3)
                return "0" + a;
            else if (slength == 2)
                return "00" + a;
            else if (slength == 1)
                return "000" + a;
            else
                return "0000";
        }
        /// <summary>
        /// The input is expected as "m.d~m.d" and the parts after each dot are returned, so
        /// "3.2~3.8" gives "2~8". Any missing part throws inside the try and the input is returned
        /// unchanged.
        /// </summary>
        public string conv_gigan_nomonth(string gigan)
        {
            try
            {
                string[] data = gigan.Split('~');

                string start = data[0].Split('.')[1];
                string end = data[1].Split('.')[1];

                return start + "~" + end;
            }
            catch
            {
                return gigan;
            }
        }
        /// <summary>
        /// This is a two-step lookup: the first tongnae row for seno gives ano, then the first tong
        /// row for ano gives big_title. It returns "" when either lookup finds nothing, and seno is
        /// inserted unquoted, so it must form a valid numeric literal.
        /// </summary>
        private string get_daejujae_byseno(string seno, OleDbConnection Conn_sj)
        {
            string daeju = "";
            string ano = "";

            string strSql = "Select ano From tongnae Where seno = " + seno;
            OleDbCommand Cmd = new OleDbCommand(strSql, Conn_sj);
            OleDbDataReader Rd = Cmd.ExecuteReader();
            while (Rd.Read() == true)
            {
                ano = Rd[0].ToString();
                break;
            }
            Rd.Close();

            if (ano != "")
            {
                strSql = "Select big_title From tong Where ano = " + ano;
                Cmd = new OleDbCommand(strSql, Conn_sj);
                Rd = Cmd.ExecuteReader();
                while (Rd.Read() == true)
                {
                    daeju = Rd[0].ToString();
                    break;
                }
                Rd.Close();
            }

            return daeju;
        }
        /// <summary>
        /// This lookup works like get_daejujae_byseno but starts from tong_h by sgno. It is used
        /// for 행 rows.
        /// </summary>
        private string get_daejujae_hangsa_bysgno(string sgno, OleDbConnection Conn_sj)
        {
            string daeju = "";
            string ano = "";

            string strSql = "Select ano From tong_h Where sgno = " + sgno;
           
            OleDbCommand Cmd = new OleDbCommand(strSql, Conn_sj);
            OleDbDataReader Rd = Cmd.ExecuteReader();
            while (Rd.Read() == true)
            {
                ano = Rd[0].ToString();
                break;
            }
            Rd.Close();

            if (ano != "")
            {
                strSql = "Select big_title From tong Where ano = " + ano;
                Cmd = new OleDbCommand(strSql, Conn_sj);
                Rd = Cmd.ExecuteReader();
                while (Rd.Read() == true)
                {
                    daeju = Rd[0].ToString();
                    break;
                }
                Rd.Close();
            }

            return daeju;
        }
        /// <summary>
        /// 벙학주차외(break)를 제외하지 않는다.. ypone/tw을 그대로 가져옴 반해서 month_week_nobanghak
        /// </summary>
        /// <returns></returns>
        public List<string>[][] getn_month_week_gigan_perhakgi()
        {
            // The connection comes from ConStr2, and this overload opens and closes it around the
            // call.
            OleDbConnection Conn_smmd = new OleDbConnection(ConStr2);
            Conn_smmd.Open();
            List<string>[][] val = getn_month_week_gigan_perhakgi(Conn_smmd);
            Conn_smmd.Close();

            return val;
        }
        /// <summary>
        /// 벙학주차외(break)를 제외하지 않는다.. ypone/tw을 그대로 가져옴 반해서 month_week_nobanghak
        /// </summary>
        /// <returns></returns>
        public List<string>[][] getn_month_week_gigan_perhakgi(OleDbConnection Conn_smmd)
        {
            // Unlike month_week_gigan_per_hakgi, no weeks are removed here. The capacity of 30
            // only presizes the lists.
            List<string> ypone_month = new List<string>(30);
            List<string> ypone_week = new List<string>(30);
            List<string> ypone_gigan = new List<string>(30);
            List<string> yptwo_month = new List<string>(30);
            List<string> yptwo_week = new List<string>(30);
            List<string> yptwo_gigan = new List<string>(30);


            string strSql = "Select pm, pw, pd From ypone order by pw";
            OleDbCommand Cmd1 = new OleDbCommand(strSql, Conn_smmd);
            OleDbDataReader Rd1 = Cmd1.ExecuteReader();

            while (Rd1.Read() == true)
            {
                ypone_month.Add(Rd1[0].ToString());
                ypone_week.Add(Rd1[1].ToString());
                ypone_gigan.Add(Rd1[2].ToString());
            }
            Rd1.Close();


            strSql = "Select pm, pw, pd From yptwo order by pw";
            OleDbCommand Cmd2 = new OleDbCommand(strSql, Conn_smmd);
            Rd1 = Cmd2.ExecuteReader();

            while (Rd1.Read() == true)
            {
                yptwo_month.Add(Rd1[0].ToString());
                yptwo_week.Add(Rd1[1].ToString());
                yptwo_gigan.Add(Rd1[2].ToString());
            }
            Rd1.Close();



            List<string>[] hak1 = new List<string>[] { ypone_month, ypone_week, ypone_gigan };
            List<string>[] hak2 = new List<string>[] { yptwo_month, yptwo_week, yptwo_gigan };

            // The layout is result[semester][0] for month, [1] for pw and [2] for the period, and
            // all three lists of a semester have the same length.
            return new List<string>[2][] { hak1, hak2 };
        }
        public List<string>[][] get_weeknum_info(bool view_banhak, bool except_banghakweek, bool start_2hak1)
        {
            OleDbConnection Conn_mmdd = new OleDbConnection(ConStr2);
            Conn_mmdd.Open();
            List<string>[][] val = get_weeknum_info(view_banhak, except_banghakweek, start_2hak1, Conn_mmdd);
            Conn_mmdd.Close();

            return val;
        }
        /// <summary>
        /// 벙학주차외(break)를 제외. 근데 row는 그래로 둠(이벤 등...), 월 무관
        /// 2-base시작무시 2학기항상. except_banghakweek=true면 강제 start_2hak1=true....
        /// </summary>
        /// <returns></returns>
        public List<string>[][] get_weeknum_info(bool view_banhak, bool except_banghakweek, bool start_2hak1, OleDbConnection Conn_mmdd)
        {
            // except_banghakweek forces start_2hak1 to true.
            if (except_banghakweek)
                start_2hak1 = true;

            List<string> ypone_month = new List<string>();
            List<string> ypone_week = new List<string>();
            List<string> ypone_gigan = new List<string>();
            List<string> yptwo_month = new List<string>();
            List<string> yptwo_week = new List<string>();
            List<string> yptwo_gigan = new List<string>();

            // Each semester holds five lists: month, week, period, the period after dell_month,
            // and the output of get_days_week_except_sunday.
            List<string>[] hak1 = new List<string>[]{ ypone_month, ypone_week, ypone_gigan, new List<string>(),
                new List<string>()};
            List<string>[] hak2 = new List<string>[]{ yptwo_month, yptwo_week, yptwo_gigan, new List<string>(),
                new List<string>()};
            List<string>[][] val = new List<string>[][] { hak1, hak2 };

            string mdno = get_st2_mdno(Conn_mmdd);
            // nums is read through the parameterless overload's own connection. Slots 0 to 2 below
            // reuse its list objects, so removals from val also shrink nums.
            List<string>[][] nums = getn_month_week_gigan_perhakgi();

            for (int hak = 0; hak < nums.Length; hak++)
            {
                string hakgi = "1";
                if (hak == 1)
                    hakgi = "2";


                val[hak][0] = nums[hak][0];     //월.
                val[hak][1] = nums[hak][1];     //주.
                val[hak][2] = nums[hak][2];     //주.m/d-m/d.

                // Slot 3 is filled per period and slot 4 per week, so all five lists of a semester
                // share one length.
                for (int i = 0; i < val[hak][2].Count; i++)
                {
                    val[hak][3].Add(dell_month(val[hak][2][i]));    //월.
                }

                foreach (string m_dw in val[hak][1])
                {
                    val[hak][4].Add(get_days_week_except_sunday(m_dw, hakgi, mdno, Conn_mmdd));    //m/d(w)
                }
            }

            List<string>[] month_week = null;
            // The flags from conv_bangsisu2 are needed both to replace week values and to find
            // weeks to remove.
            if (!view_banhak || except_banghakweek)
            {
                month_week = conv_bangsisu2(Conn_mmdd);
            }

            if (except_banghakweek)
            {
                for (int hak = 0; hak < nums.Length; hak++)
                {
                    // Raw week values are replaced by the converted ones, which are empty for
                    // flagged weeks. month_week[hak] needs at least as many entries as the
                    // semester has weeks.
                    for (int i = 0; i < nums[hak][1].Count; i++)
                        val[hak][1][i] = month_week[hak][i];
                }
            }

            if (!view_banhak)
            {
                // Indexes are collected in ascending order, then removed backward from all five
                // lists so they stay aligned. For example, [2,5] removes 5 and then 2 in every
                // list.
                List<int> ints1 = new List<int>();
                List<int> ints2 = new List<int>();
                List<int>[] ints = new List<int>[] { ints1, ints2 };

                for (int hak = 0; hak < nums.Length; hak++)
                {
                    for (int i = 0; i < nums[hak][1].Count; i++)
                    {
                        if (month_week[hak][i] == "")
                            ints[hak].Add(i);
                    }
                }

                for (int hak = 0; hak < 2; hak++)
                {
                    if (ints[hak].Count > 0)
                    {
                        for (int i = ints[hak].Count - 1; i >= 0; i--)
                        {
                            for (int j = 0; j < val[hak].Length; j++)
                            {
                                val[hak][j].RemoveAt(ints[hak][i]);
                            }
                        }
                    }
                }
            }

            // This step shifts second-semester week numbers so that the week returned by
            // get_st2_weekt becomes 1. For example, "16" gives minus 15, so pw "17" becomes "2";
            // empty weeks are skipped and a non-numeric week throws.
            if (!except_banghakweek)
            {
                if (start_2hak1)
                {
                    //2-base시작 무시.. 
                    string st2_weekt = get_st2_weekt(Conn_mmdd);
                    if (st2_weekt != "")
                    {
                        int minus = Int32.Parse(st2_weekt) - 1;

                        for (int i = 0; i < nums[1][1].Count; i++)
                        {
                            string yp = val[1][1][i];
                            if (yp != "")
                            {
                                int sum = Int32.Parse(yp) - minus;
                                val[1][1][i] = sum.ToString();

                            }
                        }
                    }
                }
            }
            return val;
        }



        public void make_spt_column_sj()
        {
        }
        public void make_spt_column_sj(OleDbConnection Conn1, OleDbConnection Conn2)
        {
        }

        public void make_spt_column_smmd()
        {
        }
        public void make_spt_column_smmd(OleDbConnection Conn)
        {
        }
        /// <summary>
        /// 학사일정 항목 키와 값을 가져옴.
        /// </summary>
        /// <returns></returns>
        public string[][] get_juhaksailjung()
        {
            OleDbConnection Conn = new OleDbConnection(ConStr2);
            Conn.Open();

            string[][] val = get_juhaksailjung(Conn);

            Conn.Close();

            return val;
        }
        /// <summary>
        /// 학사일정 항목 키와 값을 가져옴.
        /// </summary>
        /// <returns></returns>
        public string[][] get_juhaksailjung(OleDbConnection Conn)
        {
            // strs holds the keys and strs2 the matching labels at the same index. Each label is
            // overwritten by a value, but a code with no basesmmd row leaves its label in place.
            string[] strs = new string[] { "$입학mdy", "$2학시mdy", "$여방1mdy", "$여방2mdy", "$겨방1mdy", "$겨방2mdy",
                "$말방1mdy", "$말방2mdy", "$졸업mdy", "$종업mdy","$공휴mdy", "$재휴mdy", "$1단방mdy", "$2단방mdy",
                "$여방du", "$겨방du", "$말방du", "$1단방du", "$2단방du", "$재휴du", "$공휴du", "$총방du" };

            string[] strs2 = new string[] { "0입학일", "1_2학기시작일", "2_여름방학시작일", "3_여름방학마지막일", "4_겨울방학시작일", "5_겨울방학마지막일",
                "6_학년말방학시작일", "7_학년말방학마지막일", "8_졸업일", "9_종업일", "10_공휴일", "11_재량휴업일", 
                "12_1학기단기방학", "13_2학기단기방학", "14_여름방학일수", "15_겨울방학일수", "16_학년말방학일수", "17_1학기단기방학일수",
                "18_2학기단기방학일수", "19_재량휴업일수", "20_공휴일수", "21_총방학일수" };


            // These counters hold day numbers taken from baseno. Int32.Parse throws on a
            // non-numeric baseno.
            int xmon = 0; int huetook = 0;
            int yeboong = 0; int geboong = 0; int hebook = 0; int syearssu = 0;

            string today = "";

            string strSql = "Select abase, basemd, baseno From basesmmd";

            OleDbCommand Cmd2 = new OleDbCommand(strSql, Conn);
            OleDbDataReader Rd2 = Cmd2.ExecuteReader();

            // abase codes map to slots: 2 to 2, 3 to 3, 4 to 1, 5 to 4, 6 to 5, 7 to 9 (and 6 via
            // day syearssu+1), 8 to 0 and 9 to 8. Code 4 keeps its baseno as text for
            // get_dangibanghak_num.
            while (Rd2.Read() == true)
            {
                switch (Rd2[0].ToString())
                {

                    case "2":
                        strs2[2] = conv_mmdd_view_yuil(Rd2[1].ToString(), Conn);
                        yeboong = Int32.Parse(Rd2[2].ToString());
                        break;
                    case "3":
                        strs2[3] = conv_mmdd_view_yuil(Rd2[1].ToString(), Conn); huetook = Int32.Parse(Rd2[2].ToString());
                        break;
                    case "4":
                        strs2[1] = conv_mmdd_view_yuil(Rd2[1].ToString(), Conn); today = Rd2[2].ToString();
                        break;
                    case "5":
                        strs2[4] = conv_mmdd_view_yuil(Rd2[1].ToString(), Conn); geboong = Int32.Parse(Rd2[2].ToString());
                        break;
                    case "6":
                        strs2[5] = conv_mmdd_view_yuil(Rd2[1].ToString(), Conn); hebook = Int32.Parse(Rd2[2].ToString());
                        break;
                    case "7":
                        strs2[9] = conv_mmdd_view_yuil(Rd2[1].ToString(), Conn); syearssu = Int32.Parse(Rd2[2].ToString());

                        int midchulbuldaei = syearssu + 1;
                        strs2[6] = conv_mmdd_view_yuil(get_mmdd_by_mdno(midchulbuldaei.ToString(), Conn), Conn);
                        break;
                    case "8":
                        strs2[0] = conv_mmdd_view_yuil(Rd2[1].ToString(), Conn);
                        break;
                    case "9":
                        strs2[8] = conv_mmdd_view_yuil(Rd2[1].ToString(), Conn);
                        break;
                }
            }
            Rd2.Close();

            //여름방학일수
            int es_per = 0;
            // Break lengths are inclusive day counts, end minus start plus 1. For example, days
            // 200 to 230 give 31.
            xmon = huetook - yeboong + 1;
            strs2[14] = xmon.ToString();
            es_per += xmon;

            //겨울방학
            xmon = hebook - geboong + 1;
            strs2[15] = xmon.ToString();
            es_per += xmon;


            //마지막 학년말방학.
            int lastDay = 365;

            if (IniControl.getIni(".\\inis.ini", "ayear", "yun") == "1")
                lastDay = 366;

            xmon = lastDay - syearssu;
            strs2[16] = xmon.ToString();
            strs2[7] = conv_mmdd_view_yuil(get_mmdd_by_mdno(lastDay.ToString(), Conn), Conn);
            es_per += xmon;



            //겨울방학이 올겨울부터 다음년 1월까지일경우.
            if (nowinterbanghak(Conn))
            {
                strs2[4] = strs2[6];
                strs2[5] = strs2[7];
                strs2[15] = strs2[16];
                strs2[6] = strs2[7] = "";
                strs2[16] = "0";

                es_per -= 2;
            }



            //단축방학
            string[] dans = get_dangibanghak_num(Conn, today);
            strs2[12] = dans[2];
            strs2[13] = dans[5];
            strs2[17] = dans[1];
            strs2[18] = dans[4];

            if (dans[1] != "0")
                es_per += Int32.Parse(dans[1]);

            if (dans[4] != "0")
                es_per += Int32.Parse(dans[4]);



            strs2[21] = es_per.ToString();

            //0없애기
            foreach (int ii in new int[] { 12, 13 })
            {
                if (strs2[ii] == "0")
                    strs2[ii] = "";
            }

            string cb = "∎";
            // Entries in huupils are 'レ'-separated fields. In list 0, field 2 of each entry
            // becomes one "∎" line in slot 11, and the entry count goes to slot 19.
            List<string>[] huupils = get_huupil_gonghuil("0", true, Conn);
            string sum1 = "";
            for (int i = 0; i < huupils[0].Count; i++)
            {
                string[] ars = huupils[0][i].Split('レ');
                sum1 += cb + ars[2] + "\r";
            }
            strs2[11] = sum1.TrimEnd('\r');


            strs2[19] = huupils[0].Count.ToString();

            Dictionary<string, string> daes = new Dictionary<string, string>();


            // List 1 is grouped by name (field 3), with spaces removed from the date. A repeated
            // name containing "대체" appends ", date". Any other repeated name keeps its first date
            // and replaces the text after ヲ, so dates d1, d2, d3 end as "d1ヲd3".
            for (int i = 0; i < huupils[1].Count; i++)
            {
                string[] ars = huupils[1][i].Split('レ');

                string sum = cb + ars[3] + ": " + ars[2].Replace(" ", "");

                if (daes.ContainsKey(ars[3]))
                {
                    if (ars[3].Contains("대체"))
                        daes[ars[3]] += ", " + ars[2].Replace(" ", "");
                    else
                    {
                        string[] ars2 = daes[ars[3]].Split('ヲ');
                        daes[ars[3]] = ars2[0] + "ヲ" + ars[2].Replace(" ", "");
                    }
                }
                else
                    daes.Add(ars[3], sum);
            }
            sum1 = "";
            foreach (KeyValuePair<string, string> kvp in daes)
            {
                // A value split at ヲ prints as the range "d1 ~ d3". A single value is printed with
                // its trailing spaces and commas trimmed.
                string[] ars = kvp.Value.Split('ヲ');
                if (ars.Length >= 2)
                {
                    sum1 += ars[0] + " ~ " + ars[1] + "\r";
                }
                else
                {
                    sum1 += ars[0].TrimEnd().TrimEnd(',') + "\r";
                }
            }

            strs2[10] = sum1.TrimEnd('\r');
            strs2[20] = huupils[1].Count.ToString();

            return new string[][] { strs, strs2 };
        } 



        /// <summary>
        /// [p/v][p/v][p/v][p/v]日で返す, year는 해의 숫자-4/3이면 4,..
        /// </summary>
        /// <param name="syear"></param>
        /// <param name="conv3num_mdno">각 요일을 *0333*처럼 변환</param>
        /// <returns></returns>
        public List<string>[] get_huupil_gonghuil(string syear, bool conv3num_mdno)
        {
            OleDbConnection Conn = new OleDbConnection(ConStr2);
            Conn.Open();
            List<string>[] prvs = get_huupil_gonghuil(syear, conv3num_mdno, Conn);
            Conn.Close();

            return prvs;
        }
    }
}
