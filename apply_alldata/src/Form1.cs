/*
 * Rebuilds lesson-to-slot assignments for subject tables in sj1.mdb (semester 1) or sj2.mdb
 * (semester 2), using the slot rows of year_table.mdb and the subject/grade/class list in
 * jundam.mdb. The public set_jindo_sisu_jd overloads differ mainly in which connections they open.
 * The outer ones read jundam rows into "jsubj-jyear-jban" keys and loop over them, and the
 * five-argument overload does the work for one subject table. That work records pinned lessons in
 * year_table's asubj lists, clears the table's placement, pads it with filler rows when slots
 * outnumber lessons, hands free slots to unpinned lessons in sno order, restores pinned ones and
 * renumbers sno by slot. The other helpers map subject codes per grade, edit 'レ'-joined text lists
 * in year_table, and shuffle lists in place.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Data.OleDb;
using System.Runtime.InteropServices;
using System.IO.Compression;
using System.Diagnostics.Eventing.Reader;
using System.Drawing.Imaging;
using dravalio.schoolmaster.inicls;
using dravalio.schoolmaster.g_siilsu_get;

namespace dravalio.schoolmaster.apply_alldata
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Finds the year_table row for date mmdd and period chasi and appends jj followed by nn to
        /// its 'レ'-separated sp1 list. If no row matches, nothing is written. Example: oldsp1 "pA",
        /// jj "h", nn "B" gives "pAレhB".
        /// </summary>
        private void save_nono(string mmdd, string chasi, string nn, string jj, OleDbConnection Conny)
        {
            string ano = "";
            string oldsp1 = "";
            OleDbCommand ocm; OleDbDataReader ord;

            // Only the first matching row is read, so with duplicate date/period rows only one of
            // them is updated.
            ocm = new OleDbCommand("Select sp1, ano From year_table Where adate = ? and achasi = ?", Conny);
            ocm.Parameters.AddWithValue("@adate", mmdd ?? "");
            ocm.Parameters.AddWithValue("@achasi", chasi ?? "");
            ord = ocm.ExecuteReader();
            if (ord.HasRows)
            {
                ord.Read();
                oldsp1 = ord[0].ToString();
                ano = ord[1].ToString();
            }
            ord.Close();

            // An empty ano means no row was found, so there is nothing to update.
            if (ano != "")
            {
                // This is a substring test on the whole sp1 text, so nn counts as present if it
                // appears inside any longer entry.
                if (oldsp1.Contains(nn) == false)
                {
                    string sp1 = oldsp1 + "レ" + jj + nn;
                    // When sp1 was empty, this drops the leading separator that the line above
                    // would have produced.
                    if (oldsp1 == "") sp1 = jj + nn;
                    // ano comes from the row just read, so the row that gets updated is the one
                    // matched by date and period.
                    OleDbCommand ocmu = new OleDbCommand("update year_table set sp1 = ? where ano = " + ano, Conny);
                    ocmu.Parameters.AddWithValue("@sp1", sp1);
                    ocmu.ExecuteNonQuery();
                }
            }
        }
        
        /// <summary>
        /// Maps the code strings "3", "4", "6" and "11" to single letters. Any other value,
        /// including null, gives an empty string.
        /// </summary>
        private string conv_jj(string a)
        {
            if (a == "3") return "p";
            if (a == "4") return "h";
            if (a == "6") return "j";
            if (a == "11") return "d";
            return "";
        }

        /// <summary>
        /// Returns, comma-separated, the digits 0 to 9 that occur nowhere in chasi. Example: "135"
        /// gives "0,2,4,6,7,8,9", and an empty chasi gives all ten digits. A null chasi throws at
        /// Contains.
        /// </summary>
        private string danchasi(string chasi)
        {
            string dan = "";
            for (int i = 0; i < 10; i++)
            {
                if (chasi.Contains(i.ToString()) == false) dan = dan + i.ToString() + ",";
            }
            return dan.TrimEnd(',');
        }

        /// <summary>
        /// For the one login name tested here the rebuild is skipped entirely. For any other
        /// account the full rebuild runs with an empty st2, which makes the per-subject step read
        /// the semester boundary from time_table itself.
        /// </summary>
        public void set_jindo_sisu_jd()
        {
            if (IniControl.getIni(".\\usd.ini", "login", "aname") == "교육과정담당자")
            {
                return;
            }
            else
            {
                set_jindo_sisu_jd("");
            }
        }

        /// <summary>
        /// Opens jundam.mdb only long enough to collect the keys, then keeps sj1.mdb, sj2.mdb and
        /// year_table.mdb open while each key is rebuilt for semester 1 against sj1 and semester 2
        /// against sj2.
        /// </summary>
        public void set_jindo_sisu_jd(string st2)
        {
            List<string> list_jsubj_jyear_jban = new List<string>(20);

            OleDbConnection Connjd = new OleDbConnection(
                "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=jundam.mdb");
            Connjd.Open();
            OleDbCommand ocm = new OleDbCommand("Select jsubj, jyear, jban From jundam", Connjd);
            OleDbDataReader ord = ocm.ExecuteReader();
            while (ord.Read())
            {
                // The key must split on '-' into exactly the three parts that the per-subject step
                // indexes, so a jsubj that contains '-' would shift the year and class parts. A
                // DBNull column yields an empty string here.
                list_jsubj_jyear_jban.Add(ord[0]?.ToString() + "-" + ord[1].ToString() + "-" + 
                    ord[2].ToString());
            }
            ord.Close();
            Connjd.Close();

            OleDbConnection Conn1 = new OleDbConnection(
                "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=sj1.mdb");
            Conn1.Open();
            OleDbConnection Conn2 = new OleDbConnection(
                "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=sj2.mdb");
            Conn2.Open();

            OleDbConnection Conny = new OleDbConnection(
                "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=year_table.mdb");
            Conny.Open();

            foreach (string jsubj_jyear_jban in list_jsubj_jyear_jban)
            {
                set_jindo_sisu_jd(Conny, st2, "1", jsubj_jyear_jban, Conn1);
                set_jindo_sisu_jd(Conny, st2, "2", jsubj_jyear_jban, Conn2);
            }

            Conn1.Close();
            Conn2.Close();
            Conny.Close();
        }

        /// <summary>
        /// Same as the overload that opens sj1.mdb and sj2.mdb itself, except the caller supplies
        /// both semester connections already open and keeps ownership of them. Only the jundam and
        /// year_table connections are opened and closed here.
        /// </summary>
        public void set_jindo_sisu_jd(string st2, OleDbConnection Connj1, OleDbConnection Connj2)
        {
            List<string> list_jsubj_jyear_jban = new List<string>(20);

            OleDbConnection Connjd = new OleDbConnection(
                "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=jundam.mdb");
            Connjd.Open();
            OleDbCommand ocm = new OleDbCommand("Select jsubj, jyear, jban From jundam", Connjd);
            OleDbDataReader ord = ocm.ExecuteReader();
            while (ord.Read())
            {
                list_jsubj_jyear_jban.Add(ord[0]?.ToString() + "-" + ord[1].ToString() + "-" + 
                    ord[2].ToString());
            }
            ord.Close();
            Connjd.Close();

            OleDbConnection Conny = new OleDbConnection(
                "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=year_table.mdb");
            Conny.Open();

            foreach (string jsubj_jyear_jban in list_jsubj_jyear_jban)
            {
                set_jindo_sisu_jd(Conny, st2, "1", jsubj_jyear_jban, Connj1);
                set_jindo_sisu_jd(Conny, st2, "2", jsubj_jyear_jban, Connj2);
            }

            Conny.Close();
        }

        /// <summary>
        /// Rebuilds every subject for a single semester. hakgi "2" opens sj2.mdb and any other
        /// value opens sj1.mdb. hakgi is then passed on unchanged, and it also decides which side
        /// of st2 the slots are taken from.
        /// </summary>
        public void set_jindo_sisu_jd(string st2, string hakgi)
        {
            string pv1 = ("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=sj1.mdb");
            if (hakgi == "2")
            {
                pv1 = ("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=sj2.mdb");
            }
            OleDbConnection Conn = new OleDbConnection(pv1);
            Conn.Open();

            OleDbConnection Conny = new OleDbConnection(
                "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=year_table.mdb");
            Conny.Open();

            // The four-argument overload reads jundam itself, so this path needs no key list of
            // its own.
            set_jindo_sisu_jd(Conny, st2, hakgi, Conn);

            Conn.Close();
            Conny.Close();
        }

        /// <summary>
        /// Runs the per-subject rebuild for every jundam key against one semester connection. Conny
        /// and Conn1 must already be open and are left open. jundam.mdb is reopened and reread on
        /// every call.
        /// </summary>
        public void set_jindo_sisu_jd(OleDbConnection Conny, string st2, string hakgi, OleDbConnection Conn1)
        {
            List<string> list_jsubj_jyear_jban = new List<string>(20);

            OleDbConnection Connjd = new OleDbConnection(
                "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=jundam.mdb");
            Connjd.Open();
            OleDbCommand ocm = new OleDbCommand("Select jsubj, jyear, jban From jundam", Connjd);
            OleDbDataReader ord = ocm.ExecuteReader();
            while (ord.Read())
            {
                list_jsubj_jyear_jban.Add(ord[0]?.ToString() + "-" + ord[1].ToString() + "-" + 
                    ord[2].ToString());
            }
            ord.Close();
            Connjd.Close();
            
            foreach (string jsubj_jyear_jban in list_jsubj_jyear_jban)
            {
                set_jindo_sisu_jd(Conny, st2, hakgi, jsubj_jyear_jban, Conn1);
            }
        }
        
        /// <summary>
        /// Rebuilds the placement of one subject table. Each lesson row ends up with a slot number
        /// (sgno) and week (aweekt), and the rows are renumbered by slot. Conny must reach
        /// year_table and time_table, and Conn1 the semester database that holds the table named by
        /// s1.
        /// </summary>
        public void set_jindo_sisu_jd(OleDbConnection Conny, string st2, string hakgi, 
            string selected_subj, OleDbConnection Conn1)
        {
            // An empty st2 is looked up from the time_table row with u1 = '2'. The local copy is
            // the only one changed, so a loop that passes "" repeats this query on every call. If
            // that row is missing, the indexer after Read throws.
            if (st2 == "") 
            {
                OleDbCommand ocm1 = new OleDbCommand("Select st2 From time_table Where u1 = '2' ", Conny);
                OleDbDataReader ord1 = ocm1.ExecuteReader();
                ord1.Read();
                st2 = ord1[0].ToString();
                ord1.Close();
            }

            // Example: selected_subj "AB-3-2" splits into "AB", "3", "2", giving s2 "A-32" (the
            // text searched in year_table's asubj) and s1 "3A_2" (the table name in Conn1). The
            // key needs three parts and a non-empty first part, or indexing throws.
            string[] ss = selected_subj.Split('-');
            string s2 = ss[0][0].ToString() + "-" + ss[1] + ss[2];
            string s1 = ss[1] + ss[0][0].ToString() + "_" + ss[2];

            string htext;
            // st2 is a numeric ano boundary placed straight into SQL. Semester 1 takes slots
            // before it and any other hakgi takes slots from it onward.
            if (hakgi == "1") htext = "ano < " + st2; else htext = "ano >= " + st2;
            // slots and slot_weeks hold, in parallel, every matching year_table slot and its week.
            // free_slots and free_weeks hold the subset not held by a pinned lesson.
            List<string> slots = new List<string>();
            List<string> slot_weeks = new List<string>();
            List<string> free_slots = new List<string>();
            List<string> free_weeks = new List<string>();
            List<string> placed_sgnos = new List<string>();
            List<string> pinned_slots = new List<string>();
            List<string> pinned_weeks = new List<string>();
            List<string> pinned_sno2 = new List<string>();
            List<string> unpinned_sno2 = new List<string>();
            List<string> pinned_sgnos = new List<string>();

            // Rows with an empty sgno are not placed yet and take no part in pinning.
            OleDbCommand ocm = new OleDbCommand(
                "Select sgno, sno2, sp_i, aweekt, sp1 From " + s1 + " order by sgno", Conn1);
            OleDbDataReader ord = ocm.ExecuteReader();
            while (ord.Read())
            {
                string sgno = ord[0].ToString();
                if (sgno != "")
                {
                    placed_sgnos.Add(sgno);
                    // A lesson is pinned when sp_i is set or sp1 is "g", and it keeps its slot and
                    // week. pinned_slots, pinned_sno2, pinned_weeks and pinned_sgnos stay
                    // index-aligned, with one entry per pinned row.
                    if (ord[2].ToString() != "" || ord[4].ToString() == "g")
                    {
                        pinned_slots.Add(sgno);
                        pinned_sno2.Add(ord[1].ToString());
                        pinned_weeks.Add(ord[3].ToString());
                        pinned_sgnos.Add(sgno);
                    }
                    else
                    {
                        unpinned_sno2.Add(ord[1].ToString());
                    }
                }
            }
            ord.Close();

            // This runs before the slot query on purpose. It adds "A-32"-style text to the asubj
            // of year_table rows that pinned lessons occupy, so those rows match the LIKE below
            // and are counted in tmaxno.
            set_jd_gosgno_yeartable(s1, pinned_sgnos, Conny);

            // LIKE with '%' on both sides is a substring match. "%A-32%" also matches an asubj
            // holding "A-321". ailsu must be one of the three listed codes, and the rows come in
            // ano order, which fixes the order free slots are handed out.
            OleDbCommand ocmy = new OleDbCommand("Select anow, aweekt From year_table Where (asubj like ?) and (" + 
                htext + ") and (ailsu in('1', '5', '4')) order by ano", Conny);
            ocmy.Parameters.AddWithValue("@asubj", "%" + s2 + "%");
            ord = ocmy.ExecuteReader();
            while (ord.Read())
            {
                slots.Add(ord[0].ToString());
                slot_weeks.Add(ord[1].ToString());
            }
            ord.Close();

            // free_slots and free_weeks keep the free slots and their weeks in ano order,
            // skipping slots a pinned lesson already holds.
            for (int i = 0; i < slots.Count; i++)
            {
                string slot = slots[i];
                if (pinned_slots.Contains(slot) == false)
                {
                    free_slots.Add(slot);
                    free_weeks.Add(slot_weeks[i]);
                }
            }

            // Clears the placement of every row in the table. From here on the old placement
            // exists only in the pinned lists in memory, so a failure after this leaves the table
            // without slots.
            new OleDbCommand("update " + s1 + " set sgno = '', aweekt = ''", Conn1).ExecuteNonQuery();

            // tmaxno counts pinned and free slots together, so padding below makes room for one
            // lesson per slot.
            int tmaxno = slots.Count;
            int lesson_count = (int)new OleDbCommand("Select count(sno) From " + s1, Conn1).ExecuteScalar();
            // Example: 30 slots and 27 lessons insert 3 filler rows with sno 28, 29 and 30. With
            // as many lessons as slots or more, nothing is inserted.
            if (lesson_count < tmaxno)
            {
                int new_sno = lesson_count + 1;
                int add_count = tmaxno - lesson_count;
                for (int i = 0; i < add_count; i++)
                {
                    string sdan = "학기말 총정리";
                    string ssub = "한 학기 동안 배운 내용 총정리하기";
                    string ayoung = "";
                    string sgs = "";
                    // The second character of the table name is the subject's first character. For
                    // example "3자_2" gives the matching activity text in sgs, while names shorter
                    // than four characters, or other characters, leave sgs empty.
                    if (s1.Length >= 4)
                    {
                        string cj = s1[1].ToString();
                        switch (cj)
                        {
                            case "자":
                                sgs = "자율활동";
                                break;
                            case "동":
                                sgs = "동아리활동";
                                break;
                            case "봉":
                                sgs = "봉사활동";
                                break;
                            case "진":
                                sgs = "진로활동";
                                break;
                            default:
                                break;
                        }
                    }
                    new OleDbCommand("insert into " + s1 + "(sno, sdan, ssub, scs, sct, ayoung, sgs) values(" +
                        new_sno.ToString() + ", '" + sdan + "', '" + ssub + "', '1', '1', '" + ayoung + "', '" + sgs + "')",
                        Conn1).ExecuteNonQuery();
                    new_sno++;
                }
            }

            // Walks the lessons in sno order, skipping pinned ones, and gives the n-th unpinned
            // lesson the n-th free slot and its week. Example: 3 free slots and 5 unpinned lessons
            // leave the last two without a slot. Filler rows inserted above take part like any
            // other lesson.
            int msmax = free_slots.Count;
            int miterator = 0;
            if (msmax > 0)
            {
                // ocm is reused on Conn1 with new text, because its earlier reader was closed.
                ocm.CommandText = "Select sno2 From " + s1 + " order by sno";
                ord = ocm.ExecuteReader();
                while (ord.Read())
                {
                    string sno2 = ord[0].ToString();
                    if (pinned_sno2.Contains(sno2) == false)
                    {
                        if (miterator >= msmax) break;
                        OleDbCommand ocmu = new OleDbCommand("update " + s1 + " set sgno = ?, aweekt = ? where sno2 = " + 
                            sno2, Conn1);
                        ocmu.Parameters.AddWithValue("@sgno", free_slots[miterator]);
                        ocmu.Parameters.AddWithValue("@aweekt", free_weeks[miterator]);
                        ocmu.ExecuteNonQuery();
                        miterator++;
                    }
                }
                ord.Close();
            }
            
            // Writes each pinned lesson's old slot and week back, undoing the clear above. This
            // relies on pinned_sno2, pinned_slots and pinned_weeks being index-aligned.
            for (int m = 0; m < pinned_sno2.Count; m++)
            {
                OleDbCommand ocmu = new OleDbCommand("update " + s1 + " set sgno = ?, aweekt = ? where sno2 = " + 
                    pinned_sno2[m], Conn1);
                ocmu.Parameters.AddWithValue("@sgno", pinned_slots[m]);
                ocmu.Parameters.AddWithValue("@aweekt", pinned_weeks[m]);
                ocmu.ExecuteNonQuery();
            }
        
            // Builds the renumbering order keyed by slot. conv_4sgno pads three-character sgno
            // values to four so string order matches numeric order, and gives each empty sgno a
            // rising number from 8001. Unplaced lessons therefore sort after placed ones. Example:
            // sgno "512", "1030", "" become keys "0512", "1030", "8001".
            int mmax = 8000;
            SortedDictionary<string, string> dic2 = new SortedDictionary<string, string>();
            ocm.CommandText = "Select sgno, sno2 From " + s1 + " order by sno";
            ord = ocm.ExecuteReader();
            while (ord.Read())
            {
                string sgno = conv_4sgno(ord[0].ToString(), ref mmax);
                // When two rows share a slot, only the first one read is kept, and the other row
                // keeps its previous sno.
                if (dic2.ContainsKey(sgno) == false)
                {
                    dic2.Add(sgno, ord[1].ToString());
                }
            }
            ord.Close();

            // Assigns sno 1, 2, 3 and so on in sorted key order. In the example, "0512" becomes 1,
            // "1030" becomes 2 and "8001" becomes 3.
            mmax = 1;
            foreach (KeyValuePair<string, string> kv in dic2)
            {
                new OleDbCommand("update " + s1 + " set sno = " + mmax.ToString() + " where sno2 = " + kv.Value,
                    Conn1).ExecuteNonQuery();
                mmax++;
            }
        }
        
        /// <summary>
        /// For each pinned slot, adds this subject's asubj entry to every year_table row whose anow
        /// equals that slot, unless the row's sp1 lists the subject. Example: subt "3A_2" gives
        /// subt_only "3-2" and asubj_1 "A-32". subt needs an '_' and at least two characters before
        /// it, or nothing is done.
        /// </summary>
        private void set_jd_gosgno_yeartable(string subt, List<string> sj_sgno_g, OleDbConnection Conny)
        {
            string[] subt_sp = subt.Split('_');
            if (subt_sp.Length >= 2 && subt_sp[0].Length >= 2)
            {
                string subt_only = subt[0].ToString() + "-" + subt_sp[1];
                string asubj_1 = subt[1].ToString() + "-"  + subt[0].ToString() + subt_sp[1];

                foreach (string sj_sgno in sj_sgno_g)
                {
                    OleDbCommand ocm = new OleDbCommand("Select asubj, sp1, ano From year_table Where anow = ?", Conny);
                    ocm.Parameters.AddWithValue("@anow", sj_sgno ?? "");
                    OleDbDataReader ord = ocm.ExecuteReader();
                    while (ord.Read())
                    {
                        bool isgo = true;
                        string s_sp1 = ord[1].ToString();
                        if (s_sp1 != "")
                        {
                            string[] ssp = s_sp1.Split('レ');
                            foreach (string s_sp in ssp)
                            {
                                // sp1 entries carry a one-character prefix, so the comparison
                                // skips the first character. An entry "h3-2" therefore blocks the
                                // update for "3A_2".
                                if (s_sp != "" && subt_only == s_sp.Substring(1))
                                {
                                    isgo = false;
                                    break;
                                }
                            }
                        }
                        if (isgo == true)
                        {
                            string s_asj = ord[0].ToString();
                            // The entry is appended only if it is not already a whole
                            // 'レ'-separated item. The row is still rewritten when nothing changed.
                            List<string> s_asj2 = new List<string>(s_asj.Split('レ'));
                            if (s_asj2.Contains(asubj_1) == false)
                            {
                                s_asj = s_asj + "レ" + asubj_1;
                            }
                            // Removes the separator left at the front when asubj was empty before
                            // the append.
                            s_asj = s_asj.TrimStart('レ');

                            OleDbCommand ocmu = new OleDbCommand("update year_table set asubj = ? where ano = " +
                                ord[2].ToString(), Conny);
                            ocmu.Parameters.AddWithValue("@asubj", s_asj);
                            ocmu.ExecuteNonQuery();
                        }
                    }
                    ord.Close();
                }
            }
        }
        
        /// <summary>
        /// Returns a new list without the seven listed codes, keeping the order of the rest. The
        /// input list is not changed.
        /// </summary>
        private List<string> dell_youngyuk(List<string> ss)
        {
            List<string> aa = new List<string>(new string[]{"바", "슬", "즐", "자", "동", "봉", "진"});
            List<string> bb = new List<string>();
            foreach (string s in ss)
            {
                if (aa.Contains(s) == false)
                {
                    bb.Add(s);
                }
            }
            return bb;
        }
        
        /// <summary>
        /// Folds the four activity codes into "창" and returns every other value unchanged.
        /// </summary>
        private string conv_y_to_chang(string ss)
        {
            if (ss == "자" || ss == "동" || ss == "봉" || ss == "진") return "창";
            return ss;
        }

        /// <summary>
        /// Like conv_y_to_chang, but also folds the three codes "바", "슬" and "즐" into "통".
        /// </summary>
        private string conv_y_to_chang_tong(string ss)
        {
            if (ss == "바" || ss == "슬" || ss == "즐") return "통";
            if (ss == "자" || ss == "동" || ss == "봉" || ss == "진") return "창";
            return ss;
        }

        /// <summary>
        /// Expands an activity code to its full name. For "자" the name depends on syear, with years
        /// "1" and "2" getting a different form. Unknown codes are returned as given.
        /// </summary>
        private string conv_chang_youngyukfull(string ss, string syear)
        {
            if (ss == "자")
            {
                if (syear == "1" || syear == "2") return "자율⋅자치활동";
                return "자율활동";
            }
            if (ss == "동") return "동아리활동";
            if (ss == "봉") return "봉사활동";
            if (ss == "진") return "진로활동";
            return ss;
        }

        /// <summary>
        /// True for the three integrated-subject codes and for their folded form "통".
        /// </summary>
        private bool is_tonghap(string yy)
        {
            if (yy == "즐" || yy == "슬" || yy == "바" || yy == "통") return true;
            return false;
        }

        /// <summary>
        /// Accepts "안" and the folded "창" in addition to the four codes that is_changchey accepts.
        /// </summary>
        private bool is_changche(string yy)
        {
            if (yy == "자" || yy == "동" || yy == "봉" || yy == "진" || yy == "안" || yy == "창") return true;
            return false;
        }

        /// <summary>
        /// True only for the four activity codes, not for "안" or "창".
        /// </summary>
        private bool is_changchey(string yy)
        {
            if (yy == "자" || yy == "동" || yy == "봉" || yy == "진") return true;
            return false;
        }

        /// <summary>
        /// num is passed by reference so that successive empty values get distinct rising numbers.
        /// Example: starting at 8000, two empties give "8001" and then "8002". A three-character
        /// value gets one leading "0", and any other value is returned as is.
        /// </summary>
        private string conv_4sgno(string a, ref int num)
        {
            if (a == "") 
            {
                num = num + 1;
                return num.ToString();
            }
            if (a.Length == 3)
            {
                return "0" + a;
            }
            return a;
        }

        /// <summary>
        /// Undoes the padding of conv_4sgno. Values starting with "8" or "9", such as its generated
        /// "8001", become empty, and a leading "0" is dropped ("0512" becomes "512"). An empty
        /// string throws at the first index.
        /// </summary>
        private string conv_3sgno(string a)
        {
            string a1 = a[0].ToString();
            if (a1 == "8" || a1 == "9") return "";
            if (a1 == "0") return a.Substring(1);
            return a;
        }

        /// <summary>
        /// Returns the week of the last year_table row whose anow matches, or an empty string if
        /// none does.
        /// </summary>
        private string get_aweekt_from_yeartable(string sgno, OleDbConnection Conny)
        {
            string aweekt = "";
            OleDbCommand ocm = new OleDbCommand("Select aweekt From year_table Where anow = ?", Conny);
            ocm.Parameters.AddWithValue("@anow", sgno ?? "");
            OleDbDataReader ord = ocm.ExecuteReader();
            while (ord.Read())
            {
                aweekt = ord[0].ToString();
            }
            ord.Close();
            return aweekt;
        }

        /// <summary>
        /// Fills the ayear field from usd.ini if it is still empty, then returns the matching " and
        /// yN = '1'" filter for years 1 to 6. Any other year gives "1".
        /// </summary>
        private string year_sql()
        {
            if (ayear == "")
            {
                ayear = IniControl.getIni(".\\usd.ini", "login", "ayear");
            }
            string aa = ayear;
            string year_con = "1";
            if (aa == "1") year_con = " and y1 = '1'";
            else if (aa == "2") year_con = " and y2 = '1'";
            else if (aa == "3") year_con = " and y3 = '1'";
            else if (aa == "4") year_con = " and y4 = '1'";
            else if (aa == "5") year_con = " and y5 = '1'";
            else if (aa == "6") year_con = " and y6 = '1'";
            return year_con;
        }

        /// <summary>
        /// Same mapping as year_sql, but for the given year, without touching ayear or the ini
        /// file.
        /// </summary>
        private string year_sql(string syear)
        {
            string aa = syear;
            string year_con = "1";
            if (aa == "1") year_con = " and y1 = '1'";
            else if (aa == "2") year_con = " and y2 = '1'";
            else if (aa == "3") year_con = " and y3 = '1'";
            else if (aa == "4") year_con = " and y4 = '1'";
            else if (aa == "5") year_con = " and y5 = '1'";
            else if (aa == "6") year_con = " and y6 = '1'";
            return year_con;
        }

        /// <summary>
        /// Renumbers sno from 1. Rows that have a slot come first, in slot and then old sno order,
        /// followed by rows without one in the same order. A null sgno reads as empty and goes to
        /// the second group.
        /// </summary>
        private void sj_arrange_sno_by_sgno2(string subj, OleDbConnection Connsj)
        {
            //sgno == ""인것 분리하기
            List<string> sgno4 = new List<string>();
            List<string> sgno8 = new List<string>();
            OleDbCommand ocm01 = new OleDbCommand("Select sgno, sno2 From " + subj + " order by sgno, sno", Connsj);
            OleDbDataReader ord01 = ocm01.ExecuteReader();
            while (ord01.Read())
            {
                if (ord01[0].ToString() != "")
                    sgno4.Add(ord01[1].ToString());
                else sgno8.Add(ord01[1].ToString());
            }
            ord01.Close();

            int maxx = 1;
            for (int m = 0; m < sgno4.Count; m++)
            {
                new OleDbCommand("update " + subj + " set sno = " + maxx.ToString() + " where sno2 = " +
                    sgno4[m], Connsj).ExecuteNonQuery();
                maxx++;
            }
            for (int m = 0; m < sgno8.Count; m++)
            {
                new OleDbCommand("update " + subj + " set sno = " + maxx.ToString() + " where sno2 = " +
                    sgno8[m], Connsj).ExecuteNonQuery();
                maxx++;
            }
        }

        /// <summary>
        /// Pads only by a single "0". "512" becomes "0512", but "12" becomes "012", and
        /// four-character values are unchanged.
        /// </summary>
        private string conv_4num_sgno(string a)
        {
            if (a.Length == 4)
            {
                return a;
            }
            return "0" + a;
        }

        /// <summary>
        /// Fills ayear from usd.ini when it is empty, then converts for that year.
        /// </summary>
        public string[] convert_goju_subj_name(string[] aa)
        {
            if (ayear == "")
            {
                ayear = IniControl.getIni(".\\usd.ini", "login", "ayear");
            }
            return convert_goju_subj_name(aa, ayear);
        }

        /// <summary>
        /// Rewrites subject codes in place for the given grade. The same array that was passed in
        /// is returned, so the caller's array changes too. Years outside 1 to 6 leave it unchanged.
        /// Example for year "2": "체" becomes "즐" and "사" becomes "바".
        /// </summary>
        public string[] convert_goju_subj_name(string[] aa, string syear)
        {
            string[] bb = aa;
            switch (syear)
            {
                case "5":
                case "6":
                    for (int j = 0; j < bb.Length; j++)
                    {
                        if (bb[j] == "안") bb[j] = "자";
                    }
                    break;
                case "3":
                case "4":
                    for (int j = 0; j < bb.Length; j++)
                    {
                        switch( bb[j])
                        {
                            case "실":
                                bb[j] = "과";
                                break;
                            case "안":
                                bb[j] = "자";
                                break;
                        }
                    }
                    break;
                case "1":
                case "2":
                    for (int j = 0; j < bb.Length; j++)
                    {
                        switch (bb[j])
                        {
                            case "실":
                            case "과":
                                bb[j] = "슬";
                                break;
                            case "영":
                                bb[j] = "자";
                                break;
                            case "체":
                            case "음":
                            case "미":
                                bb[j] = "즐";
                                break;
                            case "도":
                            case "사":
                                bb[j] = "바";
                                break;
                            case "봉":
                                bb[j] = "자";
                                break;
                        }
                    }
                    break;
            }
            return bb;
        }

        /// <summary>
        /// Single-character form of convert_goju_subj_name, using ayear, which is loaded from
        /// usd.ini when empty.
        /// </summary>
        public char convert_goju_subj_name2(char aa)
        {
            if (ayear == "")
            {
                ayear = IniControl.getIni(".\\usd.ini", "login", "ayear");
            }
            return convert_goju_subj_name2(aa, ayear);
        }

        /// <summary>
        /// Same per-grade mapping as the array version for one character, except that years 1 and 2
        /// have no case for '영', which is returned unchanged.
        /// </summary>
        public char convert_goju_subj_name2(char aa, string syear)
        {
            char bb = aa;
            switch (syear)
            {
                case "5":
                case "6":
                    if (bb == '안') bb = '자';
                    break;
                case "3":
                case "4":
                    switch (bb)
                    {
                        case '실':
                            bb = '과';
                            break;
                        case '안':
                            bb = '자';
                            break;
                    }
                    break;
                case "1":
                case "2":
                    switch (bb)
                    {
                        case '과':
                        case '실':
                            bb = '슬';
                            break;
                        case '봉':
                            bb = '자';
                            break;
                        case '체':
                        case '음':
                        case '미':
                            bb = '즐';
                            break;
                        case '도':
                        case '사':
                            bb = '바';
                            break;
                    }
                    break;
            }
            return bb;
        }

        /// <summary>
        /// For year 1, sets ailsu to '8' on every year_table row before the period-0 row of the
        /// date stored under abase '8'. For year 6, does the same for rows after the period-9 row
        /// of the abase '9' date. Other years change nothing. The basesmmd row and the matching
        /// year_table row must both exist, or the reads throw.
        /// </summary>
        private void set_iphak_jolup(OleDbConnection Conn_year_table, OleDbConnection Conn2_sm_md)
        {
            if (ayear == "")
            {
                ayear = IniControl.getIni(".\\usd.ini", "login", "ayear");
            }
            if (ayear == "1")
            {
                OleDbCommand ocm1 = new OleDbCommand("Select basemd From basesmmd Where abase = '8' ", Conn2_sm_md);
                OleDbDataReader ord1 = ocm1.ExecuteReader();
                ord1.Read();
                string sangban_ymd = ord1[0].ToString();
                ord1.Close();

                OleDbCommand ocm2 = new OleDbCommand("Select ano From year_table Where adate = ? and achasi = '0'", 
                    Conn_year_table);
                ocm2.Parameters.AddWithValue("@adate", sangban_ymd);
                OleDbDataReader ord2 = ocm2.ExecuteReader();
                ord2.Read();
                // The cast assumes ano is stored as a 32-bit integer column.
                int ano0 = (int)ord2[0];
                ord2.Close();

                new OleDbCommand("update year_table set ailsu = '8' where ano < " +
                    ano0.ToString(), Conn_year_table).ExecuteNonQuery();
            }
            else if (ayear == "6")
            {
                OleDbCommand ocm1 = new OleDbCommand("Select basemd From basesmmd Where abase = '9' ", Conn2_sm_md);
                OleDbDataReader ord1 = ocm1.ExecuteReader();
                ord1.Read();
                string sangban_ymd = ord1[0].ToString();
                ord1.Close();

                OleDbCommand ocm2 = new OleDbCommand("Select ano From year_table Where adate = ? and achasi = '9'", 
                    Conn_year_table);
                ocm2.Parameters.AddWithValue("@adate", sangban_ymd);
                OleDbDataReader ord2 = ocm2.ExecuteReader();
                ord2.Read();
                int ano9 = (int)ord2[0];
                ord2.Close();

                new OleDbCommand("update year_table set ailsu = '8' where ano > " +
                    ano9.ToString(), Conn_year_table).ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Edits the 'レ'-joined asubj lists around the entry date and the graduation date. The
        /// third character of each entry is the grade digit, as in "A-32". jd_1hak and jd_2hak
        /// entries must be non-empty, since only their first character is checked.
        /// </summary>
        private void set_iphak_jolup_jd(OleDbConnection Conn_year_table, OleDbConnection Conn2_sm_md, 
            List<string> jd_1hak, List<string> jd_2hak)
        {
            bool teaches_grade1 = false;
            bool teaches_grade6 = false;
            foreach(string s1 in jd_1hak)
            {
                if (s1[0] == '1') teaches_grade1 = true;
            }
            foreach (string s1 in jd_2hak)
            {
                if (s1[0] == '6') teaches_grade6 = true;
            }

            if (teaches_grade1)
            {
                OleDbCommand ocm1 = new OleDbCommand("Select basemd From basesmmd Where abase = '8' ", Conn2_sm_md);
                OleDbDataReader ord1 = ocm1.ExecuteReader();
                ord1.Read();
                string sangban_ymd = ord1[0].ToString();
                ord1.Close();

                OleDbCommand ocm2 = new OleDbCommand("Select ano From year_table Where adate = ? and achasi = '0'", 
                    Conn_year_table);
                ocm2.Parameters.AddWithValue("@adate", sangban_ymd);
                OleDbDataReader ord2 = ocm2.ExecuteReader();
                ord2.Read();
                int ano0 = (int)ord2[0];
                ord2.Close();

                // Before the entry-date row, drops grade-1 entries from each non-empty asubj,
                // sorts the rest and joins them again. A list with only grade-1 entries is written
                // back as an empty string.
                OleDbCommand ocm3 = new OleDbCommand("Select ano, asubj From year_table Where ano < " +
                    ano0.ToString(), Conn_year_table);
                OleDbDataReader ord3 = ocm3.ExecuteReader();
                while (ord3.Read())
                {
                    string sy_subj = ord3[1].ToString();
                    if (sy_subj != "")
                    {
                        string[] entries = sy_subj.Split('レ');
                        List<string> kept = new List<string>();
                        foreach (string s in entries)
                        {
                            if (s != "")
                            {
                                // Entries shorter than three characters throw here.
                                if (s[2].ToString() != "1") kept.Add(s);
                            }
                        }
                        kept.Sort();
                        string joined = "";
                        foreach (string s in kept)
                        {
                            joined = joined + s + "レ";
                        }
                        joined = joined.TrimEnd('レ');
                        OleDbCommand ocmu = new OleDbCommand("update year_table set asubj = ? where ano = " +
                            ord3[0].ToString(), Conn_year_table);
                        ocmu.Parameters.AddWithValue("@asubj", joined);
                        ocmu.ExecuteNonQuery();
                    }
                }
                ord3.Close();
            }
            // This branch and the teaches_grade6 branch are exclusive. When jolup_later is true,
            // teaches_grade6 is not looked at.
            if (jolup_later(Conn2_sm_md))
            {
                // Here the graduation date comes from abase '7'. After its period-9 row only
                // grade-6 entries are kept, which is the opposite filter to the teaches_grade6
                // branch.
                OleDbCommand ocm1 = new OleDbCommand("Select basemd From basesmmd Where abase = '7' ", Conn2_sm_md);
                OleDbDataReader ord1 = ocm1.ExecuteReader();
                ord1.Read();
                string sangban_ymd = ord1[0].ToString();
                ord1.Close();

                OleDbCommand ocm2 = new OleDbCommand("Select ano From year_table Where adate = ? and achasi = '9'", 
                    Conn_year_table);
                ocm2.Parameters.AddWithValue("@adate", sangban_ymd);
                OleDbDataReader ord2 = ocm2.ExecuteReader();
                ord2.Read();
                int ano9 = (int)ord2[0];
                ord2.Close();

                OleDbCommand ocm3 = new OleDbCommand("Select ano, asubj From year_table Where ano > " +
                    ano9.ToString(), Conn_year_table);
                OleDbDataReader ord3 = ocm3.ExecuteReader();
                while (ord3.Read())
                {
                    string sy_subj = ord3[1].ToString();
                    if (sy_subj != "")
                    {
                        string[] entries = sy_subj.Split('レ');
                        List<string> kept = new List<string>();
                        foreach (string s in entries)
                        {
                            if (s != "")
                            {
                                if (s[2].ToString() == "6") kept.Add(s);
                            }
                        }
                        kept.Sort();
                        string joined = "";
                        foreach (string s in kept)
                        {
                            joined = joined + s + "レ";
                        }
                        joined = joined.TrimEnd('レ');
                        OleDbCommand ocmu = new OleDbCommand("update year_table set asubj = ? where ano = " +
                            ord3[0].ToString(), Conn_year_table);
                        ocmu.Parameters.AddWithValue("@asubj", joined);
                        ocmu.ExecuteNonQuery();
                    }
                }
                ord3.Close();

            }
            else if (teaches_grade6)
            {
                // Uses the abase '9' date and removes grade-6 entries from every row after its
                // period-9 row.
                OleDbCommand ocm1 = new OleDbCommand("Select basemd From basesmmd Where abase = '9' ", Conn2_sm_md);
                OleDbDataReader ord1 = ocm1.ExecuteReader();
                ord1.Read();
                string sangban_ymd = ord1[0].ToString();
                ord1.Close();

                OleDbCommand ocm2 = new OleDbCommand("Select ano From year_table Where adate = ? and achasi = '9'", 
                    Conn_year_table);
                ocm2.Parameters.AddWithValue("@adate", sangban_ymd);
                OleDbDataReader ord2 = ocm2.ExecuteReader();
                ord2.Read();
                int ano9 = (int)ord2[0];
                ord2.Close();

                OleDbCommand ocm3 = new OleDbCommand("Select ano, asubj From year_table Where ano > " +
                    ano9.ToString(), Conn_year_table);
                OleDbDataReader ord3 = ocm3.ExecuteReader();
                while (ord3.Read())
                {
                    string sy_subj = ord3[1].ToString();
                    if (sy_subj != "")
                    {
                        string[] entries = sy_subj.Split('レ');
                        List<string> kept = new List<string>();
                        foreach (string s in entries)
                        {
                            if (s != "")
                            {
                                if (s[2].ToString() != "6") kept.Add(s);
                            }
                        }
                        kept.Sort();
                        string joined = "";
                        foreach (string s in kept)
                        {
                            joined = joined + s + "レ";
                        }
                        joined = joined.TrimEnd('レ');
                        OleDbCommand ocmu = new OleDbCommand("update year_table set asubj = ? where ano = " +
                            ord3[0].ToString(), Conn_year_table);
                        ocmu.Parameters.AddWithValue("@asubj", joined);
                        ocmu.ExecuteNonQuery();
                    }
                }
                ord3.Close();
            }
        }

        /// <summary>
        /// Shuffles the list in place by swapping each position with a random index anywhere in the
        /// list. The seed comes from the clock ticks cast to int.
        /// </summary>
        private void set_random_arry(List<string> alist)
        {
            System.Random random = new System.Random((int)DateTime.Now.Ticks);
            int wee;
            string sss;
            for (int i = 0;  i < alist.Count; i++)
            {
                wee = random.Next(alist.Count);
                sss = alist[i];
                alist[i] = alist[wee];
                alist[wee] = sss;
            }
        }

        /// <summary>
        /// Same in-place shuffle for integers, seeded from the millisecond part of the current
        /// time.
        /// </summary>
        private void set_random_arry(List<int> alist)
        {
            System.Random random = new System.Random(DateTime.Now.Millisecond);
            int wee, sss;
            for (int i = 0; i < alist.Count; i++)
            {
                wee = random.Next(alist.Count);
                sss = alist[i];
                alist[i] = alist[wee];
                alist[wee] = sss;
            }
        }
        /// <summary>
        /// Plain string inequality, with no folding of subject codes.
        /// </summary>
        public bool isdifferentsubj(string aa, string bb)
        {
            if (aa == bb) return false;
            return true;
        }

        /// <summary>
        /// Like isdifferentsubj, but "창" counts as the same subject as "자", "동", "봉", "진" and "안",
        /// in either argument order. Example: ("창", "동") is false, while ("동", "봉") is true.
        /// </summary>
        private bool isdifferentsubj2(string aa, string bb)
        {
            if (aa == bb) return false;
            if (aa == "창")
            {
                if (bb == "자" || bb == "동" || bb == "봉" || bb == "진" || bb == "안") return false;
                return true;
            }
            if (bb == "창")
            {
                if (aa == "자" || aa == "동" || aa == "봉" || aa == "진" || aa == "안") return false;
                return true;
            }
            return true;
        }

        /// <summary>
        /// 사용 중인 모든 리소스를 정리합니다.
        /// </summary>
        /// <param name="disposing">관리되는 리소스를 삭제해야 하면 true이고, 그렇지 않으면 false입니다.</param>
        protected override void Dispose(bool disposing)
        {
            // components is disposed only on the explicit disposing path, and the base Form then
            // releases the window resources.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
