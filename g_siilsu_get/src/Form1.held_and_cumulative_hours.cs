/*
 * Counts rows of year_table in Access databases through OLE DB and turns the counts into per-slot
 * totals, per-week figures and cumulative figures for display. Most methods come in pairs: one
 * opens a Jet connection from a file path, calls the overload that takes an OleDbConnection, then
 * closes it, so callers that already hold a connection can run several queries on it. Rows count
 * only when ailsu is 1, 4 or 5, and the asubj values A and B are tallied apart from the rest. Two
 * ranges of rows are formed by comparing ano with the st2 value of the time_table row where u1 is
 * '2'. Several methods keep that value in the field st2 and read it only while it is empty. Two
 * methods work on other files: one rewrites the sil column in an sj*.mdb file, and one reads week
 * lists from sm_md.mdb.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Data.OleDb;

using dravalio.schoolmaster.inicls;

namespace dravalio.schoolmaster.g_siilsu_get
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Counts asubj values in one of the two ano ranges. hakgi 1 takes the rows below the
        /// boundary, and any other number takes the rows at or above it. Returns one counter per
        /// slot of the expanded slot list. A and B go to hakja[0] and hakja[1]. The six listed
        /// codes add to changche, and every other code adds to subjhap.
        /// </summary>
        public List<int> hakgi_subjsisu(string ayear, int hakgi, out int changche, out int subjhap, out int[] hakja, OleDbConnection Conny)
        {
            // The slot list is the getIni text for key ayear, split at commas after 창 is replaced.
            // With the default three codes, "X,창,Y" becomes X,자,동,진,Y, which is five slots.
            string[] dd = IniControl.getIni(@".\orid.ini", "subj", ayear).Replace("창", "자,동,진").Split(',');

            // For ayear 3 to 6 the text is read again and 봉 is inserted as well, so "X,창,Y" gives
            // six slots. Any other ayear, including values outside 1 to 6, keeps the three-code
            // form here.
            if (ayear == "3" || ayear == "4" || ayear == "5" || ayear == "6")
            {
                dd = IniControl.getIni(@".\orid.ini", "subj", ayear).Replace("창", "자,동,봉,진").Split(',');
            }

            // One zero counter per slot, so that the index from get_subsisu_index can be
            // incremented directly. An index outside 0..dd.Length-1 throws.
            List<int> sisu_num = new List<int>(dd.Length);

            for (int i = 0; i < dd.Length; i++)
            {
                sisu_num.Add(0);
            }

            // The out parameters are reset before any query runs, so their values start from zero
            // even when the method throws later.
            changche = 0;
            subjhap = 0;
            hakja = new int[2];

            string sql;
            // Reads the range boundary from the first matching time_table row. If no row matches,
            // reading dr[0] throws.
            sql = "Select st2 From time_table Where u1 = '2'";

            OleDbCommand cmd = new OleDbCommand(sql, Conny);
            OleDbDataReader dr = cmd.ExecuteReader();
            dr.Read();
            string siks2 = dr[0].ToString();
            dr.Close();

            if (hakgi == 1)
            {
                // siks2 is pasted into the query as number text. Rows are returned in ano order.
                sql = "Select asubj From year_table Where ailsu in ('1', '4', '5') and  ano < " + siks2 + " order by ano";
            }
            else
            {
                sql = "Select asubj From year_table Where ailsu in ('1', '4', '5') and ano >= " + siks2 + " order by ano";
            }
            OleDbCommand cmd1 = new OleDbCommand(sql, Conny);
            dr = cmd1.ExecuteReader();
            while (dr.Read())
            {
                string ye = dr[0].ToString();
                // An empty asubj is skipped and counted nowhere.
                if (ye != "")
                {
                    if (ye == "A")
                    {
                        hakja[0]++;
                    }
                    else if (ye == "B")
                    {
                        hakja[1]++;
                    }
                    else
                    {
                        // The slot counter is incremented for every code other than A and B,
                        // including the six codes that also go to changche.
                        int yey = get_subsisu_index(ye, ayear);
                        sisu_num[yey]++;
                        // Each counted row adds to exactly one of changche or subjhap. So changche
                        // + subjhap equals the number of non-empty rows that are neither A nor B.
                        if (ye == "자" || ye == "동" || ye == "봉" || ye == "진" || ye == "안" || ye == "창")
                        {
                            changche++;
                        }
                        else
                        {
                            subjhap++;
                        }
                    }
                }
            }
            dr.Close();

            return sisu_num;
        }

        /// <summary>
        /// Opens year_table.mdb relative to the working directory, counts over the whole year
        /// through the connection overload, and closes the connection.
        /// </summary>
        public List<int> year_subjsisu(string ayear, out int changche, out int subjhap, out List<int> hakja)
        {
            OleDbConnection ConnTable = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=year_table.mdb");
            ConnTable.Open();

            List<int> sisu = year_subjsisu(ayear, out changche, out subjhap, out hakja, ConnTable);

            ConnTable.Close();

            return sisu;
        }



        /// <summary>
        /// Works like hakgi_subjsisu but reads every qualifying row with no ano range. hakja comes
        /// back as a two-element list, [A count, B count].
        /// </summary>
        public List<int> year_subjsisu(string ayear, out int changche, out int subjhap, out List<int> hakja, OleDbConnection Conny)
        {
            // Here the four-code expansion with 봉 is the default.
            string[] dd = IniControl.getIni(@".\orid.ini", "subj", ayear).Replace("창", "자,동,봉,진").Split(',');

            // Only ayear 1 and 2 switch to the three-code form. An ayear outside 1 to 6 therefore
            // gets four codes here but three in hakgi_subjsisu.
            if(ayear == "1" || ayear == "2")
            {
                dd = IniControl.getIni(@".\orid.ini", "subj", ayear).Replace("창", "자,동,진").Split(',');
            }

            List<int> sisu_num = new List<int>(dd.Length);

            for (int i = 0; i < dd.Length; i++)
            {
                sisu_num.Add(0);
            }

            changche = 0;
            subjhap = 0;
            // The two zero entries must exist before the loop, because the loop increments
            // hakja[0] and hakja[1] by index.
            hakja = new List<int>(2);
            hakja.Add(0);
            hakja.Add(0);


            // The query has no range filter, so the slot counts cover all qualifying rows.
            string memo = "Select asubj From year_table Where ailsu in ('1', '4', '5') order by ano";
            OleDbCommand cmd = new OleDbCommand(memo, Conny);
            OleDbDataReader dr = cmd.ExecuteReader();
            while (dr.Read())
            {
                string ye = dr[0].ToString();
                if (ye != "")
                {
                    if (ye == "A")
                    {
                        hakja[0]++;
                    }
                    else if (ye == "B")
                    {
                        hakja[1]++;
                    }
                    else
                    {
                        int yey = get_subsisu_index(ye, ayear);
                        sisu_num[yey]++;
                        if (ye == "자" || ye == "동" || ye == "봉" || ye == "진" || ye == "안" || ye == "창")
                        {
                            changche++;
                        }
                        else
                        {
                            subjhap++;
                        }
                    }
                }
            }
            dr.Close();

            return sisu_num;
        }

        /// <summary>
        /// Opens year_table.mdb in the working directory, returns {A count, B count} over the whole
        /// table, and closes the connection.
        /// </summary>
        public int[] year_hakja_sisu(string ayear)
        {
            OleDbConnection ConnTable = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=year_table.mdb");
            ConnTable.Open();

            int[] sisu = year_hakja_sisu(ayear, ConnTable);

            ConnTable.Close();

            return sisu;
        }

        public int[] year_hakja_sisu(string ayear, OleDbConnection Conny)
        {
            int hakja_sisu_a = 0;
            int hakja_sisu_b = 0;

            // The asubj filter already limits rows to A and B, so the if/else below only decides
            // which of the two counters to increment.
            string memo = "Select asubj From year_table Where ailsu in ('1', '4', '5') and asubj in ('A', 'B')";
            OleDbCommand cmd = new OleDbCommand(memo, Conny);
            OleDbDataReader dr = cmd.ExecuteReader();
            while (dr.Read())
            {
                string ye = dr[0].ToString();
                if (ye == "A")
                {
                    hakja_sisu_a++;
                }
                else if (ye == "B")
                {
                    hakja_sisu_b++;
                }
            }
            dr.Close();

            // The result is always two elements in the order A, B.
            return new int[] { hakja_sisu_a, hakja_sisu_b };
        }


        /// <summary>
        /// Opens year_table.mdb, returns the A and B counts for the range selected by hakgi, and
        /// closes the connection.
        /// </summary>
        public int[] hakgi_hakja_sisu(string ayear, string hakgi)
        {
            OleDbConnection ConnTable = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=year_table.mdb");
            ConnTable.Open();

            int[] sisu = hakgi_hakja_sisu(ayear, hakgi, ConnTable);

            ConnTable.Close();

            return sisu;
        }


        /// <summary>
        /// hakgi is a string here: "1" selects ano below the boundary, "2" selects ano at or above
        /// it, and any other text counts all rows. Returns {A count, B count}.
        /// </summary>
        public int[] hakgi_hakja_sisu(string ayear, string hakgi, OleDbConnection Conny)
        {
            int hakja_sisu_a = 0;
            int hakja_sisu_b = 0;

            string sql;
            sql = "Select st2 From time_table Where u1 = '2'";

            OleDbCommand cmd = new OleDbCommand(sql, Conny);
            OleDbDataReader dr = cmd.ExecuteReader();
            // Only the first time_table row with u1 '2' is read. If none exists, dr[0] throws.
            dr.Read();
            string siks2 = dr[0].ToString();
            dr.Close();

            if (hakgi == "1")
            {
                sql = "Select asubj From year_table Where ailsu in ('1', '4', '5') and asubj in ('A', 'B') and ano < " + siks2;
            }
            else if (hakgi == "2")
            {
                sql = "Select asubj From year_table Where ailsu in ('1', '4', '5') and asubj in ('A', 'B') and ano >= " + siks2;
            }
            else
            {
                // The fallback query has no ano condition, so it gives the same result as
                // year_hakja_sisu.
                sql = "Select asubj From year_table Where ailsu in ('1', '4', '5') and asubj in ('A', 'B')";
            }

            OleDbCommand cmd1 = new OleDbCommand(sql, Conny);
            dr = cmd1.ExecuteReader();
            while (dr.Read())
            {
                string ye = dr[0].ToString();
                if (ye == "A")
                {
                    hakja_sisu_a++;
                }
                else if (ye == "B")
                {
                    hakja_sisu_b++;
                }
            }
            dr.Close();

            return new int[] { hakja_sisu_a, hakja_sisu_b };
        }

        /// <summary>
        /// Opens year_table.mdb, returns the four range counts from the overload below, and closes
        /// the connection.
        /// </summary>
        public int[] hakgi_hakja_sisu2(string ayear)
        {
            OleDbConnection ConnTable = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=year_table.mdb");
            ConnTable.Open();

            int[] sisu = hakgi_hakja_sisu2(ayear, ConnTable);

            ConnTable.Close();

            return sisu;
        }

        /// <summary>
        /// Runs the A/B count twice, once below the boundary and once at or above it. Returns {A1,
        /// B1, A2, B2}. Example: with boundary 20, A rows at ano 3 and 25 and one B row at ano 30
        /// give [1, 0, 1, 1].
        /// </summary>
        public int[] hakgi_hakja_sisu2(string ayear, OleDbConnection Conny)
        {
            int hakja_sisu_a1 = 0;
            int hakja_sisu_b1 = 0;

            int hakja_sisu_a2 = 0;
            int hakja_sisu_b2 = 0;


            string sql;
            sql = "Select st2 From time_table Where u1 = '2'";

            OleDbCommand cmd = new OleDbCommand(sql, Conny);
            OleDbDataReader dr = cmd.ExecuteReader();
            dr.Read();
            string siks2 = dr[0].ToString();
            dr.Close();


            sql = "Select asubj From year_table Where ailsu in ('1', '4', '5') and asubj in ('A', 'B') and ano < " + siks2;
            // The same command and reader variables are reused for the second range. The first
            // reader is closed before the next query runs.
            cmd = new OleDbCommand(sql, Conny);
            dr = cmd.ExecuteReader();
            while (dr.Read())
            {
                string ye = dr[0].ToString();
                if (ye == "A")
                {
                    hakja_sisu_a1++;
                }
                else if (ye == "B")
                {
                    hakja_sisu_b1++;
                }
            }
            dr.Close();


            sql = "Select asubj From year_table Where ailsu in ('1', '4', '5') and asubj in ('A', 'B') and ano >= " + siks2;
            cmd = new OleDbCommand(sql, Conny);
            dr = cmd.ExecuteReader();
            while (dr.Read())
            {
                string ye = dr[0].ToString();
                if (ye == "A")
                {
                    hakja_sisu_a2++;
                }
                else if (ye == "B")
                {
                    hakja_sisu_b2++;
                }
            }
            dr.Close();



            return new int[] { hakja_sisu_a1, hakja_sisu_b1, hakja_sisu_a2, hakja_sisu_b2 };
        }

        /// <summary>
        /// Doubles each apostrophe so the text can sit inside a single-quoted SQL literal. "a'b"
        /// becomes "a''b", and null becomes empty text.
        /// </summary>
        private static string sql_text(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }

        /// <summary>
        /// Opens year_table.mdb under dbpath, builds the two breakdown strings, and closes the
        /// connection.
        /// </summary>
        private string[] get_changche_silsi_nugae_sisu(string syear, string wweet, string hakgi, string hsisu, string dbpath)
        {

            OleDbConnection Conny = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + dbpath + "year_table.mdb");
            Conny.Open();

            string[] sisu = get_changche_silsi_nugae_sisu(syear, wweet, hakgi, hsisu, Conny);

            Conny.Close();

            return sisu;
        }

        /// <summary>
        /// Builds two bracketed breakdowns for the codes 자, 동, 봉 (syear 3 to 6 only) and 진. name1
        /// holds the counts in week wweet for the range chosen by hakgi: "2" means the second
        /// range, and any other value means the first. name2 holds cumulative counts up to the
        /// week's wno, limited by hsisu. Example: syear "1" with week counts 2, 1 and 0 gives
        /// "(2/1/0)".
        /// </summary>
        private string[] get_changche_silsi_nugae_sisu(string syear, string wweet, string hakgi, string hsisu, OleDbConnection Conny)
        {
            // Only the escaped week text is used in the queries that follow.
            wweet = sql_text(wweet);

            // The boundary is loaded into the field st2 only while it is empty. Later calls reuse
            // the stored value.
            if (st2 == "")
            {

                OleDbCommand cmd = new OleDbCommand("Select st2 From time_table Where u1 = '2' ", Conny);
                OleDbDataReader dr = cmd.ExecuteReader();
                dr.Read();
                st2 = dr[0].ToString();
                dr.Close();
            }

            string name1, name2;
            name1 = "(";
            name2 = "(";

            string sql;

            // Looks up the week's wno in casear. A missing row, or wno text that is not an
            // integer, throws here.
            OleDbCommand cmda = new OleDbCommand("Select wno From casear Where weekt = '" + wweet + "' ", Conny);
            OleDbDataReader dra = cmda.ExecuteReader();
            dra.Read();
            int wweea = int.Parse(dra[0].ToString());
            dra.Close();

            sql = "Select count(asubj) From year_table Where (ano < " + st2 + ") and (aweekt = '" + wweet + "') and (asubj = '자') and (ailsu in ('1', '5', '4'))";
            if (hakgi == "2")
            {
                sql = "Select count(asubj) From year_table Where (ano >= " + st2 + ") and (aweekt = '" + wweet + "') and (asubj = '자') and (ailsu in ('1', '5', '4'))";
            }
            // COUNT returns an object that is cast to int. The count for each code is appended
            // followed by a slash.
            int num = (int)new OleDbCommand(sql, Conny).ExecuteScalar();
            name1 = name1 + num.ToString() + "/";


            sql = "Select count(asubj) From year_table Where (ano < " + st2 + ") and (aweekt = '" + wweet + "') and (asubj = '동') and (ailsu in ('1', '5', '4'))";
            if (hakgi == "2")
            {
                sql = "Select count(asubj) From year_table Where (ano >= " + st2 + ") and (aweekt = '" + wweet + "') and (asubj = '동') and (ailsu in ('1', '5', '4'))";
            }
            num = (int)new OleDbCommand(sql, Conny).ExecuteScalar();
            name1 = name1 + num.ToString() + "/";

            // For syear 3 to 6 the 봉 count is included, which gives four numbers in the brackets
            // instead of three.
            if (syear == "3" || syear == "4" || syear == "5" || syear == "6")
            {
                sql = "Select count(asubj) From year_table Where (ano < " + st2 + ") and (aweekt = '" + wweet + "') and (asubj = '봉') and (ailsu in ('1', '5', '4'))";
                if (hakgi == "2")
                {
                    sql = "Select count(asubj) From year_table Where (ano >= " + st2 + ") and (aweekt = '" + wweet + "') and (asubj = '봉') and (ailsu in ('1', '5', '4'))";
                }
                num = (int)new OleDbCommand(sql, Conny).ExecuteScalar();
                name1 = name1 + num.ToString() + "/";
            }

            sql = "Select count(asubj) From year_table Where (ano < " + st2 + ") and (aweekt = '" + wweet + "') and (asubj = '진') and (ailsu in ('1', '5', '4'))";
            if (hakgi == "2")
            {
                sql = "Select count(asubj) From year_table Where (ano >= " + st2 + ") and (aweekt = '" + wweet + "') and (asubj = '진') and (ailsu in ('1', '5', '4'))";
            }
            num = (int)new OleDbCommand(sql, Conny).ExecuteScalar();
            // The last code closes the bracket, so name1 reads like "(a/b/c)" or "(a/b/c/d)".
            name1 = name1 + num.ToString() + ")";

            // The cumulative count has no week filter. It takes every row whose ano is at most the
            // week's wno. hsisu "1" or "2" further limits the rows to one range, and any other
            // value keeps all of them.
            sql = "Select count(asubj) From year_table Where (ano <= " + wweea.ToString() + ") and (asubj = '자') and (ailsu in ('1', '5', '4'))";
            if (hsisu == "1")
            {
                sql = "Select count(asubj) From year_table Where (ano < " + st2 + ") and (ano <= " + wweea.ToString() + ") and (asubj = '자') and (ailsu in ('1', '5', '4'))";
            }
            else if (hsisu == "2")
            {
                sql = "Select count(asubj) From year_table Where (ano >= " + st2 + ") and (ano <= " + wweea.ToString() + ") and (asubj = '자') and (ailsu in ('1', '5', '4'))";
            }

            num = (int)new OleDbCommand(sql, Conny).ExecuteScalar();
            name2 = name2 + num.ToString() + "/";

            sql = "Select count(asubj) From year_table Where (ano <= " + wweea.ToString() + ") and (asubj = '동') and (ailsu in ('1', '5', '4'))";
            if (hsisu == "1")
            {
                sql = "Select count(asubj) From year_table Where (ano < " + st2 + ") and (ano <= " + wweea.ToString() + ") and (asubj = '동') and (ailsu in ('1', '5', '4'))";
            }
            else if (hsisu == "2")
            {
                sql = "Select count(asubj) From year_table Where (ano >= " + st2 + ") and (ano <= " + wweea.ToString() + ") and (asubj = '동') and (ailsu in ('1', '5', '4'))";
            }
            num = (int)new OleDbCommand(sql, Conny).ExecuteScalar();
            name2 = name2 + num.ToString() + "/";

            if (syear == "3" || syear == "4" || syear == "5" || syear == "6")
            {
                sql = "Select count(asubj) From year_table Where (ano <= " + wweea.ToString() + ") and (asubj = '봉') and (ailsu in ('1', '5', '4'))";
                if (hsisu == "1")
                {
                    sql = "Select count(asubj) From year_table Where (ano < " + st2 + ") and (ano <= " + wweea.ToString() + ") and (asubj = '봉') and (ailsu in ('1', '5', '4'))";
                }
                else if (hsisu == "2")
                {
                    sql = "Select count(asubj) From year_table Where (ano >= " + st2 + ") and (ano <= " + wweea.ToString() + ") and (asubj = '봉') and (ailsu in ('1', '5', '4'))";
                }
                num = (int)new OleDbCommand(sql, Conny).ExecuteScalar();
                name2 = name2 + num.ToString() + "/";
            }

            sql = "Select count(asubj) From year_table Where (ano <= " + wweea.ToString() + ") and (asubj = '진') and (ailsu in ('1', '5', '4'))";
            if (hsisu == "1")
            {
                sql = "Select count(asubj) From year_table Where (ano < " + st2 + ") and (ano <= " + wweea.ToString() + ") and (asubj = '진') and (ailsu in ('1', '5', '4'))";
            }
            else if (hsisu == "2")
            {
                sql = "Select count(asubj) From year_table Where (ano >= " + st2 + ") and (ano <= " + wweea.ToString() + ") and (asubj = '진') and (ailsu in ('1', '5', '4'))";
            }
            num = (int)new OleDbCommand(sql, Conny).ExecuteScalar();
            name2 = name2 + num.ToString() + ")";



            // Returns {week breakdown, cumulative breakdown}, and callers append these to cell
            // text.
            return new string[] { name1, name2 };
        }

        /// <summary>
        /// Opens gsisup.mdb under dbpath, builds the breakdown text, and closes the connection.
        /// </summary>
        public string get_changche_schoolsisu_youngyuk(string syear, string hsisu, string dbpath)
        {
            OleDbConnection ConnGsisup = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + dbpath + "gsisup.mdb");
            ConnGsisup.Open();

            string stri = get_changche_schoolsisu_youngyuk(syear, hsisu, ConnGsisup);

            ConnGsisup.Close();

            return stri;
        }

        /// <summary>
        /// Formats a total followed by a bracketed breakdown, using three lists from
        /// get_school_psisu_changche_yung. List 0 is used for hsisu "1", list 1 for "2", and list 2
        /// for anything else.
        /// </summary>
        public string get_changche_schoolsisu_youngyuk(string syear, string hsisu, OleDbConnection Conn_g)
        {
            string strr = "";
            List<int>[] sisus = get_school_psisu_changche_yung(syear, Conn_g);

            // a starts as the sum of list 2. It is recomputed from list 0 or list 1 when hsisu is
            // "1" or "2".
            int a = 0;
            for (int i = 0; i < sisus[2].Count; i++)
            {
                a = a + sisus[2][i];
            }

            if (hsisu == "1")
            {
                a = 0;
                for (int i = 0; i < sisus[0].Count; i++)
                {
                    a = a + sisus[0][i];
                }
            }
            else if (hsisu == "2")
            {
                a = 0;
                for (int i = 0; i < sisus[1].Count; i++)
                {
                    a = a + sisus[1][i];
                }
            }
            // When sisus[0][0] equals -1, the breakdown is skipped and the else branch below is
            // used instead.
            if (sisus[0][0] != -1)
            {
                if (hsisu == "1")
                {
                    if (syear == "1" || syear == "2")
                    {
                        // Example: syear "1", hsisu "1" and list 0 [10, 5, 3] give "18(10/5/3)".
                        // The total sums every element of the list, not only the ones shown.
                        strr = a.ToString() + "(" + sisus[0][0].ToString() + "/" + sisus[0][1].ToString() + "/" + sisus[0][2].ToString() + ")";
                    }
                    else
                    {
                        // Years other than 1 and 2 show four elements, so the chosen list needs at
                        // least four entries.
                        strr = a.ToString() + "(" + sisus[0][0].ToString() + "/" + sisus[0][1].ToString() + "/" + sisus[0][2].ToString() + "/" + sisus[0][3].ToString() + ")";
                    }
                }
                else if (hsisu == "2")
                {
                    if (syear == "1" || syear == "2")
                    {
                        strr = a.ToString() + "(" + sisus[1][0].ToString() + "/" + sisus[1][1].ToString() + "/" + sisus[1][2].ToString() + ")";
                    }
                    else
                    {
                        strr = a.ToString() + "(" + sisus[1][0].ToString() + "/" + sisus[1][1].ToString() + "/" + sisus[1][2].ToString() + "/" + sisus[1][3].ToString() + ")";
                    }
                }
                else
                {
                    if (syear == "1" || syear == "2")
                    {
                        strr = a.ToString() + "(" + sisus[2][0].ToString() + "/" + sisus[2][1].ToString() + "/" + sisus[2][2].ToString() + ")";
                    }
                    else
                    {
                        strr = a.ToString() + "(" + sisus[2][0].ToString() + "/" + sisus[2][1].ToString() + "/" + sisus[2][2].ToString() + "/" + sisus[2][3].ToString() + ")";
                    }
                }
            }
            else
            {
                // Fallback: returns only the last element of the list from get_school_psisu_hakgi
                // (index 0 or 1) or get_school_psisu_yaer. An empty list throws.
                if (hsisu == "1")
                {
                    List<int> nug = get_school_psisu_hakgi(syear, false, Conn_g)[0];
                    strr = nug[nug.Count - 1].ToString();
                }
                else if (hsisu == "2")
                {
                    List<int> nug = get_school_psisu_hakgi(syear, false, Conn_g)[1];
                    strr = nug[nug.Count - 1].ToString();
                }
                else
                {
                    List<int> nug = get_school_psisu_yaer(syear, Conn_g);
                    strr = nug[nug.Count - 1].ToString();
                }
            }

            return strr;
        }



        /// <summary>
        /// Opens year_table.mdb under dbpath, returns the week counts, and closes the connection.
        /// </summary>
        public List<int> get_week_silsisisu(string weekt, string[] subj, string hakgi, string dbpath)
        {
            OleDbConnection ConnYear = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + dbpath + "year_table.mdb");
            ConnYear.Open();

            List<int> sisu = get_week_silsisisu(weekt, subj, hakgi, ConnYear);

            ConnYear.Close();

            return sisu;
        }

        /// <summary>
        /// Counts rows in week weekt for each subj entry. hakgi "1" or "2" limits the count to one
        /// range, and any other value counts the whole week. The sum is appended last, so the list
        /// has subj.Length + 1 entries. Example: two entries counting 3 and 2 give [3, 2, 5].
        /// </summary>
        public List<int> get_week_silsisisu(string weekt, string[] subj, string hakgi, OleDbConnection Conny)
        {
            weekt = sql_text(weekt);

            if (st2 == "")
            {
                string sql = "Select st2 From time_table Where u1 = '2' ";

                OleDbCommand cmd = new OleDbCommand(sql, Conny);
                OleDbDataReader dr = cmd.ExecuteReader();
                dr.Read();
                st2 = dr[0].ToString();
                dr.Close();
            }

            List<int> sisu = new List<int>(subj.Length);
            int hap = 0;
            for (int i = 0; i < subj.Length; i++)
            {
                // Only the first character of each subj entry is matched, so an entry "XY" counts
                // rows whose asubj is "X". An empty entry throws on subj[i][0].
                string sql = "Select count(asubj) From year_table Where (aweekt = '" + weekt + "') and (" + quarry_subj(subj[i][0].ToString()) + ") and (ailsu in ('1', '5', '4'))";
                if (hakgi == "1")
                {
                    sql = "Select count(asubj) From year_table Where (ano < " + st2 + ") and (aweekt = '" + weekt + "') and (" + quarry_subj(subj[i][0].ToString()) + ") and (ailsu in ('1', '5', '4'))";
                }
                else if (hakgi == "2")
                {
                    sql = "Select count(asubj) From year_table Where (ano >= " + st2 + ") and (aweekt = '" + weekt + "') and (" + quarry_subj(subj[i][0].ToString()) + ") and (ailsu in ('1', '5', '4'))";
                }
                int num = (int)new OleDbCommand(sql, Conny).ExecuteScalar();
                hap = hap + num;
                sisu.Add(num);
            }
            sisu.Add(hap);

            return sisu;
        }

        /// <summary>
        /// Returns the asubj condition for one code. 창 expands to itself plus 자, 동, 봉, 진 and 안, so
        /// a 창 column counts all six codes together.
        /// </summary>
        private string quarry_subj(string aa)
        {
            string aaa = "asubj = '" + sql_text(aa) + "'";
            if (aa == "창")
            {
                aaa = "asubj in ('창', '자', '동', '봉', '진', '안')";
            }

            return aaa;
        }

        /// <summary>
        /// Opens year_table.mdb under dbpath, returns the cumulative counts, and closes the
        /// connection.
        /// </summary>
        private List<int> get_week_nujuksisu(string weekt, string[] subj, string hakgi, string hsisu, string dbpath)
        {
            OleDbConnection ConnYear = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + dbpath + "year_table.mdb");
            ConnYear.Open();

            List<int> sisu = get_week_nujuksisu(weekt, subj, hakgi, hsisu, ConnYear);

            ConnYear.Close();

            return sisu;
        }

        /// <summary>
        /// Cumulative counterpart of get_week_silsisisu. For each subj entry it counts rows with
        /// ano up to the wno of week weekt in casear, then appends the total. The result has
        /// subj.Length + 1 entries.
        /// </summary>
        private List<int> get_week_nujuksisu(string weekt, string[] subj, string hakgi, string hsisu, OleDbConnection Conny)
        {
            weekt = sql_text(weekt);

            if (st2 == "")
            {
                string sql = "Select st2 From time_table Where u1 = '2' ";

                OleDbCommand cmd = new OleDbCommand(sql, Conny);
                OleDbDataReader dr = cmd.ExecuteReader();
                dr.Read();
                st2 = dr[0].ToString();
                dr.Close();
            }
            List<int> sisu = new List<int>(subj.Length);
            int hap = 0;

            // A missing casear row, or wno text that is not an integer, throws here.
            OleDbCommand cmda = new OleDbCommand("Select wno From casear Where weekt = '" + weekt + "' ", Conny);
            OleDbDataReader dra = cmda.ExecuteReader();
            dra.Read();
            int wweea = int.Parse(dra[0].ToString());
            dra.Close();

            for (int i = 0; i < subj.Length; i++)
            {
                string sql = "Select count(asubj) From year_table Where (ano <= " + wweea.ToString() + ") and (" + quarry_subj(subj[i][0].ToString()) + ") and (ailsu in ('1', '5', '4'))";
                // hakgi "1" forces the first range even when hsisu is "2". hsisu "2" takes the
                // second range only when hakgi is not "1". Any other combination has no range
                // limit.
                if (hsisu == "1" || hakgi == "1")
                {
                    sql = "Select count(asubj) From year_table Where (ano < " + st2 + ") and (ano <= " + wweea.ToString() + ") and (" + quarry_subj(subj[i][0].ToString()) + ") and (ailsu in ('1', '5', '4'))";
                }
                else if (hsisu == "2")
                {
                    sql = "Select count(asubj) From year_table Where (ano >= " + st2 + ") and  (ano <= " + wweea.ToString() + ") and (" + quarry_subj(subj[i][0].ToString()) + ") and (ailsu in ('1', '5', '4'))";
                }
                int num = (int)new OleDbCommand(sql, Conny).ExecuteScalar();
                sisu.Add(num);
                hap = hap + num;
            }
            sisu.Add(hap);

            return sisu;
        }

        /// <summary>
        /// Passes empty text as dbpath, so year_table.mdb and gsisup.mdb are opened relative to the
        /// working directory.
        /// </summary>
        public List<string>[] get_weeksisu_gaehak_silsi_nugae(string syear, string weekt, string[] subj, bool chang_youngyuk, string hakgi)
        {
            return get_weeksisu_gaehak_silsi_nugae(syear, weekt, subj, chang_youngyuk, "", hakgi);
        }


        /// <summary>
        /// Opens year_table.mdb under dbpath for the connection overload and closes it afterwards.
        /// </summary>
        public List<string>[] get_weeksisu_gaehak_silsi_nugae(string syear, string weekt, string[] subj, bool chang_youngyuk, string dbpath, string hakgi)
        {
            OleDbConnection Conny = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + dbpath + "year_table.mdb");
            Conny.Open();

            List<string>[] rt = get_weeksisu_gaehak_silsi_nugae(syear, weekt, subj, chang_youngyuk, dbpath, hakgi, Conny);

            Conny.Close();

            return rt;
        }

        public List<string>[] get_weeksisu_gaehak_silsi_nugae(string syear, string weekt, string[] subj, bool chang_youngyuk, string dbpath, string hakgi, OleDbConnection Conny)
        {
            // Passes hsisu "0", which matches neither "1" nor "2". The planned, cumulative and
            // breakdown values then use their full-range branches.
            return get_weeksisu_gaehak_silsi_nugae(syear, weekt, subj, chang_youngyuk, dbpath, hakgi, "0", Conny);
        }

        /// <summary>
        /// Returns three parallel string lists for display: planned values, counts in the given
        /// week, and cumulative counts, each ending with a total. When chang_youngyuk is set, the 창
        /// column gets the text total and bracketed breakdowns instead of plain numbers.
        /// </summary>
        public List<string>[] get_weeksisu_gaehak_silsi_nugae(string syear, string weekt, string[] subj, bool chang_youngyuk, string dbpath, string hakgi, string hsisu, OleDbConnection Conny)
        {
            List<string> silsi = new List<string>(subj.Length + 1);
            List<string> silsimk = new List<string>(subj.Length + 1);
            List<string> nujuk = new List<string>(subj.Length + 1);
            // This second connection, to gsisup.mdb, serves only get_changche_schoolsisu_youngyuk.
            // It is closed on both the success path and the error path.
            OleDbConnection Conn_g = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + dbpath + "gsisup.mdb");
            Conn_g.Open();

            try
            {

                List<int> nnug = new List<int>();
                List<int> silsisi = get_week_silsisisu(weekt, subj, hakgi, Conny);
                List<int> nujuks = get_week_nujuksisu(weekt, subj, hakgi, hsisu, Conny);
                // Planned per-slot values come from get_school_psisu_hakgi (first or second list)
                // or get_school_psisu_yaer, chosen by hsisu.
                if (hsisu == "1")
                {
                    nnug = get_school_psisu_hakgi(syear, false)[0];
                }
                else if (hsisu == "2")
                {
                    nnug = get_school_psisu_hakgi(syear, false)[1];
                }
                else
                {
                    nnug = get_school_psisu_yaer(syear);
                }

                List<int>[] hakja_sisus = get_school_sisu_hakja_hakgi(syear);
                List<string> gms = new List<string>(subj);
                // Contains compares whole strings, so A and B are appended only when subj has an
                // entry exactly equal to "A" or "B". The element taken from
                // get_school_sisu_hakja_hakgi depends on hsisu (index 0, 1 or 2).
                if (gms.Contains("A"))
                {
                    if (hsisu == "1")
                    {
                        nnug.Add(hakja_sisus[0][0]);
                    }
                    else if (hsisu == "2")
                    {
                        nnug.Add(hakja_sisus[1][0]);
                    }
                    else
                    {
                        nnug.Add(hakja_sisus[2][0]);
                    }
                }
                if (gms.Contains("B"))
                {
                    if (hsisu == "1")
                    {
                        nnug.Add(hakja_sisus[0][1]);
                    }
                    else if (hsisu == "2")
                    {
                        nnug.Add(hakja_sisus[1][1]);
                    }
                    else
                    {
                        nnug.Add(hakja_sisus[2][1]);
                    }
                }

                // The total is appended last, matching the sum element that silsisi and nujuks end
                // with.
                int tt = 0;
                foreach (int num in nnug)
                {
                    tt = tt + num;
                }
                nnug.Add(tt);

                // Indexes silsisi and nujuks at the same positions as nnug. If either list is
                // shorter than nnug, this throws and the catch handles it.
                for (int i = 0; i < nnug.Count; i++)
                {
                    silsi.Add(nnug[i].ToString());
                    silsimk.Add(silsisi[i].ToString());
                    nujuk.Add(nujuks[i].ToString());
                }

                // The breakdown strings replace or extend only the 창 column. Every other column
                // keeps its plain number.
                if (chang_youngyuk)
                {
                    string youngyuk_sisu = get_changche_schoolsisu_youngyuk(syear, hsisu, Conn_g);
                    string[] sisu_gu = get_changche_silsi_nugae_sisu(syear, weekt, hakgi, hsisu, Conny);

                    int changix = -1;
                    // Searches from the end, so the last entry starting with 창 is chosen. If no
                    // entry matches, changix stays -1, the indexing below throws, and the catch
                    // handles it.
                    for (int i = subj.Length - 1; i >= 0; i--)
                    {
                        if (subj[i][0].ToString() == "창")
                        {
                            changix = i;
                            break;
                        }
                    }

                    // The planned cell becomes the formatted text. The week and cumulative cells
                    // get the bracket appended: "5" plus "(2/1/2)" gives "5(2/1/2)".
                    silsi[changix] = youngyuk_sisu;
                    silsimk[changix] = silsimk[changix] + sisu_gu[0];
                    nujuk[changix] = nujuk[changix] + sisu_gu[1];
                }
                Conn_g.Close();
                return new List<string>[] { silsi, silsimk, nujuk };
            }
            catch
            {
                // Any exception in the block ends here. After closing gsisup.mdb, the handler
                // appends subj.Length + 1 empty strings to each list.
                if (Conn_g != null)
                {
                    Conn_g.Close();
                }
                for (int i = 0; i < subj.Length; i++)
                {
                    silsi.Add("");
                    silsimk.Add("");
                    nujuk.Add("");
                }
                silsi.Add("");
                silsimk.Add("");
                nujuk.Add("");
                return new List<string>[] { silsi, silsimk, nujuk };
            }
        }

        /// <summary>
        /// Opens the file "sj" + hakgi + ".mdb" under dbpath, rewrites the sil marks, and closes
        /// the connection.
        /// </summary>
        public void hangsa_jujaeyonghap_setting(string hakgi, string dbpath)
        {
            OleDbConnection ConnSj = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + dbpath + "sj" + hakgi + ".mdb");
            ConnSj.Open();

            hangsa_jujaeyonghap_setting(ConnSj);

            ConnSj.Close();
        }

        /// <summary>
        /// Sets sil to '2' for each 행 row whose sgno appears in tong_h. Any exception stops the
        /// work silently, and rows updated before it keep their new values.
        /// </summary>
        public void hangsa_jujaeyonghap_setting(OleDbConnection ConnSj)
        {
            try
            {
                // All marks are cleared first, so afterwards only rows listed in tong_h carry '2'.
                OleDbCommand cmd = new OleDbCommand("update 행 set sil = ''", ConnSj);
                cmd.ExecuteNonQuery();

                OleDbCommand cmd1 = new OleDbCommand("Select sgno From tong_h", ConnSj);
                OleDbDataReader dr = cmd1.ExecuteReader();
                while (dr.Read())
                {
                    string sgno = dr[0].ToString();
                    // Runs one update per tong_h row, with sgno escaped before it is placed in the
                    // literal.
                    OleDbCommand cmd2 = new OleDbCommand("update 행 set sil = '2' where sgno = '" + sql_text(sgno) + "'", ConnSj);
                    cmd2.ExecuteNonQuery();
                }
                dr.Close();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Opens sm_md.mdb under dbpath, reads the week list, and closes the connection.
        /// </summary>
        public List<string>[] get_week_gigan(string hakgi, string dbpath)
        {
            OleDbConnection Conn_smmd = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + dbpath + "sm_md.mdb");
            Conn_smmd.Open();

            List<string>[] rt = get_week_gigan(hakgi, Conn_smmd);

            Conn_smmd.Close();

            return rt;
        }

        /// <summary>
        /// Returns three parallel lists: pw text, pd text, and a running week number.
        /// </summary>
        public List<string>[] get_week_gigan(string hakgi, OleDbConnection Conn_smmd)
        {
            List<string> weekt = new List<string>(30);
            List<string> date = new List<string>(30);
            List<string> chasi = new List<string>(30);

            if (hakgi == "1")
            {
                // For hakgi "1" the week number is simply pw, taken from ypone in pw order.
                OleDbCommand cmd = new OleDbCommand("Select pw, pd From ypone order by pw", Conn_smmd);
                OleDbDataReader dr = cmd.ExecuteReader();
                while (dr.Read())
                {
                    weekt.Add(dr[0].ToString());
                    date.Add(dr[1].ToString());
                    chasi.Add(dr[0].ToString());
                }
                dr.Close();
            }
            else
            {
                // For any other hakgi, dd is the first pw of yptwo in pw order. If the table is
                // empty or pw is not an integer, the swallowed exception leaves dd at 0.
                int dd = 0;
                OleDbCommand cmd = new OleDbCommand("Select pw From yptwo order by pw", Conn_smmd);
                OleDbDataReader dr = cmd.ExecuteReader();
                try
                {
                    dr.Read();
                    dd = int.Parse(dr[0].ToString());
                }
                catch { }
                dr.Close();

                OleDbCommand cmd1 = new OleDbCommand("Select pw, pd From yptwo order by pw", Conn_smmd);
                OleDbDataReader dr1 = cmd1.ExecuteReader();
                while (dr1.Read())
                {
                    // Numbers the weeks from 1 relative to the first pw. Example: pw values 20, 21
                    // and 22 give dd 20 and week numbers 1, 2 and 3.
                    int cc = int.Parse(dr1[0].ToString()) - dd + 1;
                    weekt.Add(dr1[0].ToString());
                    date.Add(dr1[1].ToString());
                    chasi.Add(cc.ToString());
                }
                dr1.Close();

            }
            return new List<string>[] { weekt, date, chasi };
        }
    }
}
