/*
 * Turns the school-calendar tables of two Access databases, read over OLE DB, into per-week
 * strings for one semester and into display labels for week numbers. yeartime_per_week_jd_new
 * walks the semester's weeks and reads each week's year_table rows. It packs them into one
 * "も"-separated slot string per week, plus hint codes, a summary of "토" rows and a per-key list of
 * dated periods. conv_week_adjsetting turns raw pw week numbers from ypone (semester 1) or yptwo
 * (semester 2) into labels, guided by the sett.ini keys st2week and bangno and, in bangno mode, by
 * the class-week counts from conv_bangsisu. month_week_gigan_per_hakgi_autoAdj applies that to
 * both semesters and drops weeks whose label is empty. Overloads without a connection open
 * sm_md.mdb from the working directory and close it afterwards, while the others need a connection
 * that is already open.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Data.OleDb;

namespace dravalio.schoolmaster.g_siilsu_get
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Builds the slot strings for semester hakgi and returns three lists: the per-week subject
        /// slot strings, the per-week hint-code strings, and the semester's week notes from
        /// bigo_week. The out parameters carry the semester's month, week-label and period lists,
        /// the slot count per day, one "토" summary per week and the joined key/date text in
        /// hangsanae. subj_only picks the slot text: "" for the normal subject, "5" to blank
        /// entries matching the time_table grid, "h" for sp3, and any other value to keep only that
        /// exact subject.
        /// </summary>
        public List<string>[] yeartime_per_week_jd_new(int hakgi, out List<string> all_month, out List<string> all_week, out List<string> all_gigan, out string hangsanae, out int maxgysi, out List<int> sisu_1hak, out List<int> sisu_2hak, out List<int> hsisu_1hak, out List<int> hsisu_2hak, out List<string> year_time_tyo, string subj_only, OleDbConnection Connmd, OleDbConnection Conny)
        {
            string san_ory = "0";
            // hk indexes the two-element per-semester arrays, so hakgi must be 1 or 2 or the
            // lookups throw.
            int hk = hakgi - 1;

            List<string>[] k_month, k_week, k_gigan, k_weekt;
            // hk picks this semester's lists from the arrays filled here; the raw week numbers in
            // all_weekt drive the week loop below.
            month_week_gigan_per_hakgi(out k_month, out k_week, out k_gigan, out k_weekt, Connmd);
            all_gigan = k_gigan[hk];
            all_month = k_month[hk];
            all_week = k_week[hk];
            List<string> all_weekt = k_weekt[hk];

            List<string> vweek = new List<string>();
            List<string> vweekt = new List<string>();
            year_time_tyo = new List<string>();
            List<string> hintime = new List<string>();
            hangsanae = "";
            SortedDictionary<string, string> vhang_sa = new SortedDictionary<string, string>();

            sisu_1hak = new List<int>(20);
            sisu_2hak = new List<int>(20);
            hsisu_1hak = new List<int>(20);
            hsisu_2hak = new List<int>(20);
            jundam_p_sisu("", null, out sisu_1hak, out sisu_2hak, out hsisu_1hak, out hsisu_2hak, Conny);

            // The st2 value of the time_table row u1 = '2' is the ano at which semester 2 starts
            // in year_table. A missing row makes aSq[0] throw, and a non-numeric value makes
            // int.Parse throw.
            OleDbCommand ocmb = new OleDbCommand("Select st2 From time_table Where u1 = '2' ", Conny);
            OleDbDataReader aSq = ocmb.ExecuteReader();
            aSq.Read();
            int daehakyeo_jo = int.Parse(aSq[0].ToString());
            aSq.Close();

            // maxgysi is the number of slots per day. The checks below try achasi 9, 8, 7 and 6 in
            // turn, among rows with ailsu 1, 5 or 11, and stop at the first one that has a
            // non-empty asubj, setting maxgysi to that achasi plus one. If none has one, it stays
            // 6. Example: subjects exist at achasi 7 but not at 8 or 9, so maxgysi = 8.
            maxgysi = 6;
            string qrr = "Select asubj, sp3 From year_table Where (achasi = '9') and (ailsu in ('1', '5', '11'))";
            ocmb = new OleDbCommand(qrr, Conny);
            aSq = ocmb.ExecuteReader();
            bool is_his = false;
            while (aSq.Read())
            {
                if (aSq[0].ToString() != "")
                {
                    is_his = true;
                    maxgysi = 10;
                    break;
                }
            }
            aSq.Close();

            if (!is_his)
            {
                qrr = "Select asubj, sp3 From year_table Where (achasi = '8') and (ailsu in ('1', '5', '11'))";
                ocmb = new OleDbCommand(qrr, Conny);
                aSq = ocmb.ExecuteReader();
                while (aSq.Read())
                {
                    if (aSq[0].ToString() != "")
                    {
                        is_his = true;
                        maxgysi = 9;
                        break;
                    }
                }
                aSq.Close();
            }

            if (!is_his)
            {
                qrr = "Select asubj, sp3 From year_table Where (achasi = '7') and (ailsu in ('1', '5', '11'))";
                ocmb = new OleDbCommand(qrr, Conny);
                aSq = ocmb.ExecuteReader();
                while (aSq.Read())
                {
                    if (aSq[0].ToString() != "")
                    {
                        is_his = true;
                        maxgysi = 8;
                        break;
                    }
                }
                aSq.Close();
            }

            if (!is_his)
            {
                qrr = "Select asubj, sp3 From year_table Where (achasi = '6') and (ailsu in ('1', '5', '11'))";
                ocmb = new OleDbCommand(qrr, Conny);
                aSq = ocmb.ExecuteReader();
                while (aSq.Read())
                {
                    if (aSq[0].ToString() != "")
                    {
                        is_his = true;
                        maxgysi = 7;
                        break;
                    }
                }
                aSq.Close();
            }

            // first makes the leading padding run only once, for the first row of the whole
            // semester rather than per week. prev_day holds the aday of the latest row read and
            // carries across weeks, so the trailing padding after the last week uses the last day
            // seen in any week.
            bool first = true;
            string prev_day = "";
            int n1 = all_weekt.Count - 1;
            List<string> year_time_glob = new List<string>(60);
            // For subj_only "5", year_time_glob collects one key per filled cell of the 60
            // time_table columns a0 to f9 in row u1 = '1'. Each key is conv_gitime of the letter,
            // then the digit, then conv_jsub of the cell. It must match the layout prev_day +
            // achasi + asubj tested below, or no slot is blanked.
            if (subj_only == "5")
            {
                string qeryy;
                foreach (string s in new string[] { "a", "b", "c", "d", "e", "f" })
                    for (int i = 0; i < 10; i++)
                    {
                        qeryy = "Select " + s + i + " From time_table Where u1 = '1'";
                        ocmb = new OleDbCommand(qeryy, Conny);
                        aSq = ocmb.ExecuteReader();
                        while (aSq.Read())
                        {
                            year_time_glob.Add(conv_gitime(s) + i + conv_jsub(aSq[0].ToString()));
                        }
                        aSq.Close();
                    }
            }
            // maxchasi is the highest achasi fetched, so each day contributes at most maxgysi
            // rows, the same size the padding uses per day.
            int maxchasi = maxgysi - 1;
            for (int i = 0; i < all_weekt.Count; i++)
            {
                string subjsum = "";
                string weektsum = "";
                string chasisum = "";
                string week_daysum = "";
                string hangsaxx = "";

                // Semester 1 takes rows with ano below the boundary and semester 2 rows at or
                // above it. Rows are read in ano order, which is the order their slots are
                // appended. OLE DB placeholders are positional, so the two parameters must be
                // added in this order.
                qrr = "Select asubj, ailsu, achasi, aday, adate, sp2, sp3 From year_table Where ano < " +
                    daehakyeo_jo.ToString() + " and aweekt = ? and achasi <= ? order by ano";
                if (hakgi == 2)
                    qrr = "Select asubj, ailsu, achasi, aday, adate, sp2, sp3 From year_table Where ano >= " +
                        daehakyeo_jo.ToString() + " and aweekt = ? and achasi <= ? order by ano";

                ocmb = new OleDbCommand(qrr, Conny);
                ocmb.Parameters.AddWithValue("@aweekt", all_weekt[i]);
                ocmb.Parameters.AddWithValue("@achasi", maxchasi.ToString());
                aSq = ocmb.ExecuteReader();
                while (aSq.Read())
                {
                    prev_day = aSq[3].ToString();
                    if (first)
                    {

                        // Before the very first row, empty slots are added for the days that
                        // precede it: yuilindex(day) * maxgysi of them, each also getting hint
                        // code 99. Example: yuilindex returning 2 with maxgysi 6 adds 12 empty
                        // slots.
                        int p_n = yuilindex(prev_day) * maxgysi;
                        for (int pn = 0; pn < p_n; pn++)
                        {
                            subjsum += "も";
                            hangsaxx += "99も";
                        }
                        first = false;
                    }

                    // gubun, the row's ailsu, chooses the slot text below: 0, 3, 6, 11, 31 and 50
                    // take sp2; 9, 19 and 8 give an empty slot; any other code goes by subj_only.
                    // glb3 is sp3, which may hold several entries joined by "レ".
                    string gubun = aSq[1].ToString();
                    string subjj = aSq[0].ToString();
                    string glb3 = aSq[6].ToString();

                    // Hint codes take the ailsu of every row except those on "토" and "일", while
                    // subject slots skip only the "토" rows, which feed the week summary instead.
                    if (prev_day != "토" && prev_day != "일")
                        hangsaxx += gubun + "も";
                    if (prev_day == "토")
                    {
                        // A "토" row counts toward the summary only when ailsu is 1, 4, 5 or 71 and
                        // it has asubj or sp3. Its achasi goes to chasisum, and its subjects, with
                        // "レ" turned into commas, go to week_daysum. The first such row fixes the
                        // "★" date prefix for the week.
                        if (((gubun == "1") || (gubun == "4") || (gubun == "5") || (gubun == "71")) && (
                            (subjj != "") || (glb3 != "")))
                        {
                            chasisum += aSq[2].ToString() + ",";
                            if (subjj != "")
                                week_daysum += subjj.Replace("レ", ",") + ",";
                            if (glb3 != "")
                                week_daysum += glb3.Replace("レ", ",") + ",";
                            if (weektsum == "")
                                weektsum = "★" + aSq[4].ToString() + "(" + prev_day + ")-";
                        }
                    }
                    else
                        if ((gubun == "0") || (gubun == "3") || (gubun == "6") || (gubun == "11") || (gubun == "31") || (gubun == "50"))
                            subjsum = subjsum + aSq[5].ToString() + "も";
                        else
                            if ((gubun != "9") && (gubun != "19") && (gubun != "11") && (gubun != "8") && (prev_day != "토"))
                            {
                                // With no filter, ailsu 4 shows sp2 and every other code here
                                // shows asubj.
                                if (subj_only == "")
                                {
                                    if (gubun == "4")
                                        subjsum = subjsum + aSq[5].ToString() + "も";
                                    else
                                        subjsum = subjsum + subjj + "も";
                                }
                                else
                                {
                                    if (subj_only == "5")
                                    {
                                        // A slot whose day, achasi and asubj match a time_table
                                        // key is left empty, so only entries that differ from the
                                        // regular grid appear.
                                        if (!year_time_glob.Contains(prev_day + aSq[2].ToString() + subjj))

                                            subjsum += subjj + "も";
                                        else
                                            subjsum += "も";
                                    }
                                    else
                                        if (subj_only == "h")
                                            subjsum += glb3 + "も";
                                        else
                                        {
                                            // For a named subject, asubj (or sp3 when asubj is
                                            // empty) is split on "レ". The slot keeps subj_only
                                            // only when a part equals it exactly and ailsu is 1, 4
                                            // or 5; otherwise the slot is empty. Example: asubj
                                            // "AレB" with subj_only "B" and ailsu 1 gives slot "B".
                                            bool isok = false;
                                            if (subjj != "" || glb3 != "")
                                            {
                                                string ooo = subjj;
                                                if (ooo == "")
                                                    ooo = glb3;
                                                foreach (string s in ooo.Split('レ'))
                                                {
                                                    if (s == subj_only)
                                                        if ((gubun == "1") || (gubun == "4") || (gubun == "5"))
                                                        {
                                                            subjsum = subjsum + s + "も";
                                                            isok = true;
                                                        }
                                                }
                                            }
                                            if (!isok)
                                                subjsum += "も";
                                        }
                                }
                            }
                            else
                                subjsum += "も";
                    string chasi_str;
                    string str1;
                    // Every non-empty sp3 entry, whatever its day, is recorded with the row's
                    // date, day and fix_chasi_p1 of achasi followed by "교시". A repeated key
                    // collects its texts joined by "レ", and the sorted dictionary later emits the
                    // keys in order.
                    chasi_str = aSq[6].ToString();
                    if (chasi_str != "")
                    {
                        str1 = aSq[4].ToString() + "(" + aSq[3].ToString() + ")-" + fix_chasi_p1(aSq[2].ToString()) + "교시";
                        foreach (string vs in chasi_str.Split('レ'))
                        {
                            if (vs != "")
                            {
                                if (vhang_sa.ContainsKey(vs))
                                {
                                    vhang_sa[vs] = vhang_sa[vs] + "レ" + str1;
                                }
                                else
                                    vhang_sa.Add(vs, str1);
                            }
                        }
                    }
                }
                aSq.Close();
                // After the last week, trailing empty slots with hint code 99 are added unless the
                // last day seen is "금": yuilindex_rev(day) * maxgysi of them.
                if ((i == n1) && (prev_day != "금"))
                {
                    int p_n = yuilindex_rev(prev_day) * maxgysi;
                    for (int pn = 0; pn < p_n; pn++)
                    {
                        subjsum += "も";
                        hangsaxx += "99も";
                    }
                }

                // The final "も" is cut off. A week that produced no slot text adds nothing here,
                // so vweek and hintime can be shorter than all_weekt, while year_time_tyo below
                // gets one entry for every week.
                if (subjsum.Length > 0)
                    vweek.Add(subjsum.Substring(0, subjsum.Length - 1));
                if (hangsaxx.Length > 0)
                    hintime.Add(hangsaxx.Substring(0, hangsaxx.Length - 1));

                string to_year_tyo;
                to_year_tyo = "";
                if (weektsum != "")
                {
                    // Only weeks with a qualifying "토" row get a summary: the date prefix, then
                    // fix_chasi_p1 of the comma-joined achasi values plus "교시", then the subjects
                    // in brackets. Example: rows at achasi 1 and 2 give chasisum "1,2,", and "1,2"
                    // is passed to fix_chasi_p1.
                    to_year_tyo = weektsum + fix_chasi_p1(chasisum.TrimEnd(',')) + "교시[" + week_daysum.TrimEnd(',') + "]";
                }
                year_time_tyo.Add(to_year_tyo);
            }

            // vweekt, the third returned list, is this semester's entry from bigo_week, replacing
            // the empty list made earlier.
            vweekt = bigo_week(san_ory, false, false, false, "", false, false, false, Connmd)[hk];

            if (vhang_sa.Count > 0)
            {
                foreach (KeyValuePair<string, string> kvp in vhang_sa)
                {
                    // Each key becomes "◆key《text1, text2》": the texts are joined with ", " and
                    // the trailing separator is trimmed. Example: key K with value "xレy" adds
                    // "◆K《x, y》".
                    string[] vsplit1 = kvp.Value.Split('レ');
                    string sn1 = "";
                    foreach (string vs in vsplit1)
                    {
                        sn1 = sn1 + vs + ", ";
                    }
                    sn1 = sn1.TrimEnd().TrimEnd(',');
                    hangsanae = hangsanae + "◆" + kvp.Key + "《" + sn1 + "》";
                    hangsanae = hangsanae.TrimEnd();
                }
            }
            return new List<string>[] { vweek, hintime, vweekt };
        }

        /// <summary>
        /// Rearranges a time_table cell of at least three "-"-separated parts into the first
        /// character of the third part, then "-", then the first two parts joined. Example:
        /// "AB-CD-EF" gives "E-ABCD". Empty input or fewer than three parts gives "", and an empty
        /// third part makes a3[2][0] throw.
        /// </summary>
        private string conv_jsub(string a)
        {
            if (a == "") return "";
            string[] a3 = a.Split('-');
            if (a3.Length >= 3)
                return a3[2][0].ToString() + "-" + a3[0] + a3[1];
            return "";
        }

        /// <summary>
        /// Opens sm_md.mdb from the working directory with the Jet 4.0 provider, runs the
        /// connection overload and closes the connection.
        /// </summary>
        public List<string>[] conv_bangsisu()
        {
            OleDbConnection Conn_smmd = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=sm_md.mdb");
            Conn_smmd.Open();
            List<string>[] vs = conv_bangsisu(Conn_smmd);
            Conn_smmd.Close();
            return vs;
        }

        public List<string>[] conv_bangsisu2()
        {
            OleDbConnection Conn_smmd = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=sm_md.mdb");
            Conn_smmd.Open();
            List<string>[] vs = conv_bangsisu2(Conn_smmd);
            Conn_smmd.Close() ;
            return vs;
        }

        /// <summary>
        /// Numbers the class weeks of each semester. For each pw of ypone and yptwo, in order, it
        /// counts the sm_md_haksa rows of that atweek whose bcolor is not in no_class_color. The
        /// count is limited to mdno below the semester-2 start for semester 1 and at or above it
        /// for semester 2. A week with no such row gets "", and any other week gets the next number
        /// of a counter that restarts for each semester. Example: counts 3, 0, 5 give "1", "", "2".
        /// Each returned list is aligned with its pw list.
        /// </summary>
        public List<string>[] conv_bangsisu(OleDbConnection Conn_smmd)
        {
            List<int> vWeekt = new List<int>(30);
            List<int> vWeekt2 = new List<int>(30);

            List<string> vo1 = new List<string>(30);
            List<string> vo2 = new List<string>(30);

            string querz = "Select pw From ypone order by pw";
            OleDbCommand cmd1 = new OleDbCommand(querz, Conn_smmd);
            OleDbDataReader dr1 = cmd1.ExecuteReader();
            while (dr1.Read())
            {
                vWeekt.Add(dr1.GetInt32(0));
            }
            dr1.Close();

            querz = "Select pw From yptwo order by pw";
            cmd1 = new OleDbCommand(querz, Conn_smmd);
            dr1 = cmd1.ExecuteReader();
            while (dr1.Read())
            {
                vWeekt2.Add(dr1.GetInt32(0));
            }
            dr1.Close();

            int class_week = 0;

            // baseno of the basesmmd row with abase '4' is the mdno at which semester 2 begins;
            // the row must exist or dr1[0] throws.
            querz = "Select baseno From basesmmd Where abase = '4'";
            cmd1 = new OleDbCommand(querz, Conn_smmd);
            dr1 = cmd1.ExecuteReader();
            dr1.Read();
            int st2_mdno = int.Parse(dr1[0].ToString());
            dr1.Close();

            for (int i = 0; i < vWeekt.Count; i++)
            {
                if (((int)new OleDbCommand("Select count(mdno) from sm_md_haksa Where bcolor not in " + no_class_color + " and atweek = '" + vWeekt[i].ToString() + "' and mdno < " + st2_mdno.ToString(), Conn_smmd
                    ).ExecuteScalar()) == 0)
                    vo1.Add("");
                else
                {
                    class_week = class_week + 1;
                    vo1.Add(class_week.ToString());
                }
            }

            class_week = 0;
            for (int i = 0; i < vWeekt2.Count; i++)
            {
                if (((int)new OleDbCommand("Select count(mdno) from sm_md_haksa Where bcolor not in " + no_class_color + " and atweek = '" + vWeekt2[i].ToString() + "' and mdno >= " + st2_mdno.ToString(), Conn_smmd
                    ).ExecuteScalar()) == 0)
                    vo2.Add("");
                else
                {
                    class_week = class_week + 1;
                    vo2.Add(class_week.ToString());
                }
            }

            return new List<string>[] { vo1, vo2 };
        }

        /// <summary>
        /// Uses the same numbering as conv_bangsisu and also returns the raw pw values of the weeks
        /// that got "", giving {semester 1 labels, semester 2 labels, semester 1 skipped weeks,
        /// semester 2 skipped weeks}. Example: pw 5, 6, 7 with counts 2, 0, 1 give labels "1", "",
        /// "2" and the skipped list "6".
        /// </summary>
        public List<string>[] conv_bangsisu2(OleDbConnection Conn_smmd)
        {
            List<int> vWeekt = new List<int>(30);
            List<int> vWeekt2 = new List<int>(30);

            List<string> vo1 = new List<string>(30);
            List<string> vo2 = new List<string>(30);
            List<string> t1 = new List<string>(30);
            List<string> t2 = new List<string>(30);

            string querz = "Select pw From ypone order by pw";
            OleDbCommand cmd1 = new OleDbCommand(querz, Conn_smmd);
            OleDbDataReader dr1 = cmd1.ExecuteReader();
            while (dr1.Read())
            {
                vWeekt.Add(dr1.GetInt32(0));
            }
            dr1.Close();

            querz = "Select pw From yptwo order by pw";
            cmd1 = new OleDbCommand(querz, Conn_smmd);
            dr1 = cmd1.ExecuteReader();
            while (dr1.Read())
            {
                vWeekt2.Add(dr1.GetInt32(0));
            }
            dr1.Close();

            int class_week = 0;

            querz = "Select baseno From basesmmd Where abase = '4'";
            cmd1 = new OleDbCommand(querz, Conn_smmd);
            dr1 = cmd1.ExecuteReader();
            dr1.Read();
            int st2_mdno = int.Parse(dr1[0].ToString());
            dr1.Close();

            for (int i = 0; i < vWeekt.Count; i++)
            {
                if (((int)new OleDbCommand("Select count(mdno) from sm_md_haksa Where bcolor not in " + no_class_color + " and atweek = '" + vWeekt[i].ToString() + "' and mdno < " + st2_mdno.ToString(), Conn_smmd
                    ).ExecuteScalar()) == 0)
                {
                    vo1.Add("");
                    t1.Add(vWeekt[i].ToString());
                }
                else
                {
                    class_week = class_week + 1;
                    vo1.Add(class_week.ToString());
                }
            }

            class_week = 0;
            for (int i = 0; i < vWeekt2.Count; i++)
            {
                if (((int)new OleDbCommand("Select count(mdno) from sm_md_haksa Where bcolor not in " + no_class_color + " and atweek = '" + vWeekt2[i].ToString() + "' and mdno >= " + st2_mdno.ToString(), Conn_smmd
                    ).ExecuteScalar()) == 0)
                {
                    vo2.Add("");
                    t2.Add(vWeekt2[i].ToString());
                }
                else
                {
                    class_week = class_week + 1;
                    vo2.Add(class_week.ToString());
                }
            }

            return new List<string>[] { vo1, vo2, t1, t2 };
        }

        /// <summary>
        /// Parses each week string with int.Parse, so a non-numeric entry throws FormatException,
        /// then uses the int overload.
        /// </summary>
        public List<string>[] conv_week_adjsetting(List<string> weekt, string hakgi)
        {
            List<int> weekt_i = new List<int>(60);
            for (int i = 0; i < weekt.Count; i++)
            {
                weekt_i.Add(int.Parse(weekt[i]));
            }
            return conv_week_adjsetting(weekt_i, hakgi);
        }
        public List<string>[] conv_week_adjsetting(List<string> weekt, string hakgi, OleDbConnection Conn_smmd)
        {
            List<int> weekt_i = new List<int>(60);
            for (int i = 0; i < weekt.Count; i++)
            {
                weekt_i.Add(int.Parse(weekt[i]));
            }
            return conv_week_adjsetting(weekt_i, hakgi, Conn_smmd);
        }

        /// <summary>
        /// Opens sm_md.mdb, runs the connection overload and closes the connection.
        /// </summary>
        public List<string>[] conv_week_adjsetting(List<int> weekt, string hakgi)
        {
            OleDbConnection Conn_smmd = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=sm_md.mdb");
            Conn_smmd.Open();
            List<string>[] vs = conv_week_adjsetting(weekt, hakgi, Conn_smmd);
            Conn_smmd.Close();
            return vs;
        }

        /// <summary>
        /// Maps week numbers to display labels and returns {labels, pd texts}, aligned with weekt.
        /// hakgi "1" reads ypone and keeps the number; any other hakgi reads yptwo and subtracts
        /// hakgi2_sa. pd is the last pd row for that pw, or "" when there is none. With bangno =
        /// "1" the labels become class-week numbers, and for hakgi "2" without st2week = "1" they
        /// continue from semester 1's last class week.
        /// </summary>
        public List<string>[] conv_week_adjsetting(List<int> weekt, string hakgi, OleDbConnection Conn_smmd)
        {
            // firstweekt_2hak is the smallest pw in yptwo, or 0 if the table is empty.
            int firstweekt_2hak = 0;
            int hakgi2_sa = 0;
            string qtr = "Select pw From yptwo order by pw";
            OleDbCommand cmd1 = new OleDbCommand(qtr, Conn_smmd);
            OleDbDataReader dr1 = cmd1.ExecuteReader();
            while (dr1.Read())
            {
                firstweekt_2hak = int.Parse(dr1[0].ToString());
                break;
            }
            dr1.Close();
            // The double negation means st2week == "1", in which case semester 2 is renumbered
            // from 1. Example: yptwo starts at pw 20, so hakgi2_sa = 19 and pw 22 shows as 3.
            if (!(inicls.IniControl.getIni(".\\sett.ini", "set", "st2week") != "1"))
                hakgi2_sa = firstweekt_2hak - 1;

            bool isbangsisu = false;
            // bangno = "1" switches to class-week labels and applies the same offset, so the yptwo
            // labels built below match those in vstr1.
            if (inicls.IniControl.getIni(".\\sett.ini", "set", "bangno") == "1")
            {
                isbangsisu = true;
                hakgi2_sa = firstweekt_2hak - 1;
            }

            List<string> vstr1 = new List<string>(60);
            List<string> vstr2 = new List<string>(60);
            List<string> orgin;
            List<string> sosaja;

            for (int i = 0; i < weekt.Count; i++)
            {
                string str1 = "";
                if (hakgi == "1")
                {
                    qtr = "Select pd From ypone Where pw = " + weekt[i];
                    vstr1.Add(weekt[i].ToString());
                }
                else
                {
                    qtr = "Select pd From yptwo Where pw = " + weekt[i];
                    int vs = weekt[i] - hakgi2_sa;
                    vstr1.Add(vs.ToString());
                }

                cmd1 = new OleDbCommand(qtr, Conn_smmd);
                dr1 = cmd1.ExecuteReader();
                while (dr1.Read())
                {
                    str1 = dr1[0].ToString();
                }
                dr1.Close();
                vstr2.Add(str1);
            }

            // Without bangno the labels are plain numbers and never empty.
            if (!isbangsisu) return new List<string>[] { vstr1, vstr2 };

            orgin = new List<string>(60);
            sosaja = new List<string>(60);
            // sosaja holds the semester's class-week labels, and orgin holds the label of every pw
            // of that semester, built the same way as vstr1. The two lists share indexes, so a
            // label found in orgin maps to its class-week label. A label not found becomes "", as
            // does every label when hakgi is neither "1" nor "2", since orgin then stays empty.
            List<string>[] vs1 = conv_bangsisu(Conn_smmd);
            if (hakgi == "1")
                sosaja = vs1[0];
            else
                sosaja = vs1[1];

            if (hakgi == "1")
            {
                qtr = "Select pw From ypone order by pw";
                cmd1 = new OleDbCommand(qtr, Conn_smmd);
                dr1 = cmd1.ExecuteReader();
                while (dr1.Read())
                {
                    orgin.Add(dr1[0].ToString());
                }
                dr1.Close();
            }
            if (hakgi == "2")
            {
                qtr = "Select pw From yptwo order by pw";
                cmd1 = new OleDbCommand(qtr, Conn_smmd);
                dr1 = cmd1.ExecuteReader();
                while (dr1.Read())
                {
                    int s = dr1.GetInt32(0) - hakgi2_sa;
                    orgin.Add(s.ToString());
                }
                dr1.Close();
            }
            for (int i = 0; i < vstr1.Count; i++)
            {
                string s1 = vstr1[i].ToString();
                int idx1 = orgin.IndexOf(s1);
                if (idx1 != -1)
                    vstr1[i] = sosaja[idx1];
                else
                    vstr1[i] = "";
            }
            // When semester 2 is not renumbered, each non-empty semester 2 label gets the last
            // non-empty semester 1 label added; if semester 1 has none, nothing changes. The inner
            // call passes hakgi "1", which never reaches this block, so the recursion stops after
            // one level. Example: semester 1 ends at class week 17 and a semester 2 week is class
            // week 2, giving 19.
            if (hakgi == "2" && inicls.IniControl.getIni(".\\sett.ini", "set", "st2week") != "1")
            {
                List<string>[] vv = conv_week_adjsetting(get_allweekt("1", Conn_smmd), "1", Conn_smmd);
                string qwer = "";
                int jjeong = 0;
                for (int i = vv[0].Count - 1; i >= 0; i--)
                {
                    string oo = vv[0][i];
                    if (oo != "")
                    {
                        qwer = oo;
                        break;
                    }
                }
                if (qwer != "")
                {
                    jjeong = int.Parse(qwer);

                    for (int i = 0; i < vstr1.Count; i++)
                    {
                        string oo = vstr1[i];
                        if (oo != "")
                        {
                            int allofprewekt2hak = int.Parse(oo) + jjeong;
                            vstr1[i] = allofprewekt2hak.ToString();
                        }
                    }
                }
            }
            return new List<string>[] { vstr1, vstr2 };
        }

        /// <summary>
        /// Returns the pw values of ypone, or of yptwo when hakgi is "2", in order. A value that
        /// GetInt32 cannot read is skipped by the empty catch.
        /// </summary>
        private List<int> get_allweekt(string hakgi, OleDbConnection Conn_smmd)
        {
            List<int> rl = new List<int>();
            string qtr = "Select pw From ypone order by pw";
            if (hakgi == "2") qtr = "Select pw From yptwo order by pw";
            OleDbCommand cmd1 = new OleDbCommand(qtr, Conn_smmd);
            OleDbDataReader dr1 = cmd1.ExecuteReader();
            while (dr1.Read())
            {
                try
                {
                    rl.Add(dr1.GetInt32(0));
                }
                catch { };
            }
            dr1.Close();
            return rl;
        }

        /// <summary>
        /// Opens sm_md.mdb, runs the connection overload and closes the connection.
        /// </summary>
        private void make_sm_mdm_db(bool overwrite)
        {
            OleDbConnection Conn_smmd = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=sm_md.mdb");
            Conn_smmd.Open();
            make_sm_mdm_db(overwrite, Conn_smmd);
            Conn_smmd.Close();
        }

        /// <summary>
        /// Creates sm_mdm as a copy of sm_md and renumbers atweek on its "일" rows. An existing
        /// sm_mdm is kept unless overwrite is true, in which case it is dropped first, and an error
        /// from the drop is ignored.
        /// </summary>
        private void make_sm_mdm_db(bool overwrite, OleDbConnection Conn_smmd)
        {
            bool istable = false;
            // Column 2 of the Tables schema rowset is TABLE_NAME, and the "TABLE" restriction
            // leaves out views and system tables.
            DataTable tableInfoDatatable = Conn_smmd.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, new object[] { null, null, null, "TABLE" });
            for (int i = 0; i < tableInfoDatatable.Rows.Count; i++)
            {
                if (tableInfoDatatable.Rows[i].ItemArray[2].ToString() == "sm_mdm")
                {
                    istable = true;
                }
            }

            if (istable && !overwrite) return;

            try
            {
                if (istable)
                    new OleDbCommand("drop table sm_mdm", Conn_smmd).ExecuteNonQuery();
            }
            catch
            {
            }

            OleDbCommand cmd2 = new OleDbCommand("select * into sm_mdm from sm_md", Conn_smmd);
            cmd2.ExecuteNonQuery();

            // The first "일" row by mdno sets the start. If its mdno is "1", the "일" rows get
            // atweek 1, 2, 3 and so on; otherwise they get 2, 3, 4 and so on. At least one such
            // row must exist or dr1[0] throws. Only these rows are updated, and the others keep
            // the atweek copied from sm_md.
            string qtr = "Select mdno From sm_md Where ay = '일' order by mdno";
            OleDbCommand cmd1 = new OleDbCommand(qtr, Conn_smmd);
            OleDbDataReader dr1 = cmd1.ExecuteReader();
            dr1.Read();
            string value1 = dr1[0].ToString();
            dr1.Close();
            int atweek = 2;

            if (value1 == "1") atweek = 1;
            cmd1 = new OleDbCommand(qtr, Conn_smmd);
            dr1 = cmd1.ExecuteReader();
            while (dr1.Read())
            {
                new OleDbCommand("update sm_mdm set atweek = " + atweek.ToString() + " where mdno = " + dr1[0].ToString(), Conn_smmd).ExecuteNonQuery();
                atweek = atweek + 1;
            }
            dr1.Close();
        }

        /// <summary>
        /// Reduces a subject name to one character: names starting with 자, 동, 봉, 진 or 안 give "창",
        /// names starting with 바, 슬 or 즐 give "통", and any other name gives its own first
        /// character. An empty string makes subjj[0] throw.
        /// </summary>
        public string fix_subjsave(string subjj)
        {
            string s1 = subjj[0].ToString();
            if (s1 == "자" || s1 == "동" || s1 == "봉" || s1 == "진" || s1 == "안") return "창";
            if (s1 == "바" || s1 == "슬" || s1 == "즐") return "통";
            return s1;
        }

        /// <summary>
        /// Opens sm_md.mdb, runs the connection overload and closes the connection.
        /// </summary>
        public int banghak2st1()
        {
            OleDbConnection Conn_smmd = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=sm_md.mdb");
            Conn_smmd.Open();
            int r1 = banghak2st1(Conn_smmd);
            Conn_smmd.Close();
            return r1;
        }

        /// <summary>
        /// Reads the smallest pw in yptwo and returns one less when it is above 1, otherwise the
        /// value itself: 20 gives 19, 1 gives 1, and an empty table gives 0.
        /// </summary>
        public int banghak2st1(OleDbConnection Conn_smmd)
        {
            int banghak = 0;
            OleDbCommand cmd1 = new OleDbCommand("Select pw From yptwo order by pw", Conn_smmd);
            OleDbDataReader dr1 = cmd1.ExecuteReader();
            while (dr1.Read())
            {
                banghak = dr1.GetInt32(0);
                break;
            }
            dr1.Close();
            if (banghak > 1) return banghak - 1;
            return banghak;
        }


        public void month_week_gigan_per_hakgi_autoAdj(out List<string>[] all_month,
            out List<string>[] all_week, out List<string>[] all_gigan, out List<string>[] all_weekt)
        {
            OleDbConnection Conn_smmd = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=sm_md.mdb");
            Conn_smmd.Open();
            month_week_gigan_per_hakgi_autoAdj(out all_month, out all_week, out all_gigan, out all_weekt, Conn_smmd);
            Conn_smmd.Close();
        }
        /// <summary>
        /// Builds two-element arrays, with index 0 for semester 1 (ypone) and index 1 for semester
        /// 2 (yptwo). all_month holds pm, all_weekt the raw pw, and all_week and all_gigan the
        /// labels and pd texts from conv_week_adjsetting. Entries whose label is empty, which
        /// happens only in bangno mode for weeks conv_bangsisu leaves unnumbered, are removed from
        /// all four lists at the same index, so the lists stay aligned.
        /// </summary>
        public void month_week_gigan_per_hakgi_autoAdj(out List<string>[] all_month, 
            out List<string>[] all_week, out List<string>[] all_gigan, out List<string>[] all_weekt, OleDbConnection Conn_smmd)
        {
            List<string> all_mon_h1 = new List<string>();
            List<string> all_mon_h2 = new List<string>();
            List<string> all_weekt_h1 = new List<string>();
            List<string> all_weekt_h2 = new List<string>();

            OleDbCommand cmd1 = new OleDbCommand("Select pm, pw, pd From ypone order by pw", Conn_smmd);
            OleDbDataReader dr1 = cmd1.ExecuteReader();
            while (dr1.Read())
            {
                all_mon_h1.Add(dr1[0].ToString() );
                all_weekt_h1.Add(dr1[1].ToString() );
            }
            dr1.Close();

            cmd1 = new OleDbCommand("Select pm, pw, pd From yptwo order by pw", Conn_smmd);
            dr1 = cmd1.ExecuteReader();
            while (dr1.Read())
            {
                all_mon_h2.Add(dr1[0].ToString());
                all_weekt_h2.Add(dr1[1].ToString());
            }
            dr1.Close();
            List<string>[] vs1 = conv_week_adjsetting(all_weekt_h1, "1", Conn_smmd);
            List<string>[] vs2 = conv_week_adjsetting(all_weekt_h2, "2", Conn_smmd);

            // Walking backwards keeps the indexes of entries not yet visited valid while entries
            // are removed.
            for (int i = vs1[0].Count - 1; i >= 0; i --)
                if (vs1[0][i] == "")
                {
                    vs1[0].RemoveAt(i);
                    vs1[1].RemoveAt(i);

                    all_mon_h1.RemoveAt(i);
                    all_weekt_h1.RemoveAt(i);
                }

            for (int i = vs2[0].Count - 1; i >= 0; i--)
                if (vs2[0][i] == "")
                {
                    vs2[0].RemoveAt(i);
                    vs2[1].RemoveAt(i);

                    all_mon_h2.RemoveAt(i);
                    all_weekt_h2.RemoveAt(i);
                }

            all_week = new List<string>[] { vs1[0], vs2[0] };
            all_month = new List<string>[] { all_mon_h1, all_mon_h2 };
            all_gigan = new List<string>[] { vs1[1], vs2[1] };
            all_weekt = new List<string>[] { all_weekt_h1, all_weekt_h2 };
        }
        /// <summary>
        /// Opens sm_md.mdb and runs month_week_gigan_per_hakgi_autoAdj, so both methods give the
        /// same lists.
        /// </summary>
        public void month_week_gigan_per_hakgi(out List<string>[] all_month,
            out List<string>[] all_week, out List<string>[] all_gigan, out List<string>[] all_weekt)
        {
            OleDbConnection Conn_smmd = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=sm_md.mdb");
            Conn_smmd.Open();
            month_week_gigan_per_hakgi_autoAdj(out all_month, out all_week, out all_gigan, out all_weekt, Conn_smmd);
            Conn_smmd.Close();
        }
    }
}
