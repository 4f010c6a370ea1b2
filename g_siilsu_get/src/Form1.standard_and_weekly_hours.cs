/*
 * Counts rows of the Jet database year_table.mdb by subject code, by ailsu value and by whether
 * ano falls below or at-or-above the st2 boundary read from time_table, and sets such counts
 * against the gijun figures. Most public methods come in pairs: one overload opens the .mdb files
 * it needs (year_table.mdb, plus sm_md.mdb or gsisup.mdb), calls the overload that takes open
 * connections, then closes them. Most counting overloads first read st2 from the time_table row
 * whose u1 is '2', so that row must exist before they run. Subject lists come from the subj
 * section of orid.ini keyed by ayear, and several methods fall back to the ayear under login in
 * usd.ini. Results are parallel arrays or lists: one for rows before st2, one for rows from st2
 * on, and often their element-wise sum.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Data.OleDb;
using System.Drawing.Imaging;
using dravalio.schoolmaster.inicls;






namespace dravalio.schoolmaster.g_siilsu_get
{
    public partial class Form1 : Form
    {
   /// <summary>
   /// Opens year_table.mdb for one call of the connection-taking overload below and closes it
   /// before returning that overload's three lists.
   /// </summary>
   public List<int>[] get_subj_subjhangsasisu_hak_year_changche_yuongyuk(string ayear)
        {
          OleDbConnection Connc = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;" + "Data Source=year_table.mdb");
          Connc.Open();
          List<int>[] subjc = get_subj_subjhangsasisu_hak_year_changche_yuongyuk(ayear, Connc);
          Connc.Close();
          return subjc;
        }

        /// <summary>
        /// Builds per-subject counts for ailsu '4' from two sources: the orid.ini subject counts
        /// from get_subj_psisu_hak_year without their last entry, followed by the five per-code
        /// counts from get_changche_subjhangsasisu_hak_year. The three lists stay parallel: [0]
        /// before st2, [1] from st2 on, [2] their sum. For a 10-subject orid.ini list each list
        /// ends up with 9 + 5 = 14 entries.
        /// </summary>
        public List<int>[] get_subj_subjhangsasisu_hak_year_changche_yuongyuk(string ayear, OleDbConnection Conn)
        {
          int[][] subjc = get_changche_subjhangsasisu_hak_year(Conn);

          int[][] subjy = get_subj_psisu_hak_year(ayear, Conn, "4");

          List<int> sar = new List<int>(15);
          List<int> sbr = new List<int>(15);
          List<int> shapr = new List<int>(15);

          // Stops one short of the end, so the last orid.ini subject is left out and the five
          // per-code counts appended below follow in its place; with a one-entry list nothing is
          // copied from subjy.
          for (int j = 0; j < subjy[0].Length - 1; j++)
          {
            sar.Add(subjy[0][j]);
            sbr.Add(subjy[1][j]);
            shapr.Add(subjy[2][j]);
          }

          // All five per-code entries are appended, in the fixed code order used by
          // get_changche_subjhangsasisu_hak_year.
          for (int j = 0; j < subjc[0].Length; j++)
          {
            sar.Add(subjc[0][j]);
            sbr.Add(subjc[1][j]);
            shapr.Add(subjc[2][j]);
          }

          return new List<int>[] { sar, sbr, shapr };
        }



        /// <summary>
        /// The using block disposes the connection even if a query throws, and the overload's three
        /// arrays are returned unchanged.
        /// </summary>
        public int[][] get_changche_subjsisu_hak_year()
        {

          using (OleDbConnection CONNY = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;" + "Data Source=year_table.mdb"))
          {
            CONNY.Open();
            return get_changche_subjsisu_hak_year(CONNY);
          }
        }
        /// <summary>
        /// Counts year_table rows with ailsu '1' or '5' for each of the five codes in subjs, split
        /// by whether ano is below st2. The arrays are indexed like subjs: [0] before st2, [1] from
        /// st2 on, [2] their sum; a code with no rows stays 0.
        /// </summary>
        public int[][] get_changche_subjsisu_hak_year(OleDbConnection Conn)
        {
          string ysearch = "'1', '5'";

          List<string> subjs = new List<string>(5);
          subjs.Add("자");
          subjs.Add("동");
          subjs.Add("봉");
          subjs.Add("진");
          subjs.Add("안");
          int[] subjsisu_ha = new int[5];
          int[] subjsisu_hb = new int[5];
          int[] subjsisu_hap = new int[5];


          // st2 is the ano boundary shared by both queries below; if time_table has no row with u1
          // '2', reading OREADER[0] after the failed Read throws, and a non-numeric value makes
          // int.Parse throw.
          OleDbCommand CONA = new OleDbCommand("Select st2 From time_table where u1 = '2'", Conn);
          OleDbDataReader OREADER = CONA.ExecuteReader();
          OREADER.Read();
          int st2i = int.Parse(OREADER[0].ToString());

          OREADER.Close();
          // st2i goes back into the SQL as the text of a parsed integer; the IN list already
          // limits asubj to the five codes.
          OleDbCommand CONB = new OleDbCommand("Select asubj From year_table Where ailsu in (" + ysearch + ") and asubj in ('자', '동', '봉', '진', '안') and ano < " + st2i.ToString(), Conn);
          OREADER = CONB.ExecuteReader();

          while (OREADER.Read())
          {
            // IndexOf maps the code to its position in subjs; the -1 guard skips any value that
            // does not match an entry exactly.
            int ii = subjs.IndexOf(OREADER[0].ToString());
            if (ii != -1)
            {
              subjsisu_ha[ii]++;
            }
          }
          OREADER.Close();

          // Same filter with ano >= st2i, so every matching row falls into exactly one of the two
          // arrays.
          OleDbCommand CONC = new OleDbCommand("Select asubj From year_table Where ailsu in (" + ysearch + ") and asubj in ('자', '동', '봉', '진', '안') and ano >= " + st2i.ToString(), Conn);
          OREADER = CONC.ExecuteReader();

          while (OREADER.Read())
          {
            int iii = subjs.IndexOf(OREADER[0].ToString());
            if (iii != -1)
            {
              subjsisu_hb[iii]++;
            }
          }
          OREADER.Close();

          // Element-wise sum; e.g. 3 rows before st2 and 5 from st2 for the first code give
          // subjsisu_hap[0] = 8.
          for (int i = 0; i < subjsisu_hap.Length; i++)
          {
            subjsisu_hap[i] = subjsisu_ha[i] + subjsisu_hb[i];
          }


          return new int[][] { subjsisu_ha, subjsisu_hb, subjsisu_hap };

        }


   
   
        public int[][] get_changche_subjsisu_witjhangsa_year()
        {
          using (OleDbConnection CONNY = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;" + "Data Source=year_table.mdb"))
          {
            CONNY.Open();
            return get_changche_subjsisu_witjhangsa_year(CONNY);
          }
        }

        /// <summary>
        /// Counts rows with ailsu '1', '5' or '4' per code, but which codes are tracked depends on
        /// the ayear stored under login in usd.ini, not on any argument. With ayear '1' or '2'
        /// three codes sit at indexes 0-2; otherwise four sit at indexes 0-3.
        /// </summary>
        public int[][] get_changche_subjsisu_witjhangsa_year(OleDbConnection Conn)
        {
          string ysearch = "'1', '5', '4'";
          string ay = IniControl.getIni(".\\usd.ini", "login", "ayear");
          List<string> subjs = new List<string>(5);
          {
            // For ayear '1' or '2' the code '봉' is not in subjs, so its rows still come back from
            // the queries but IndexOf returns -1 and they are skipped.
            if (ay == "1" || ay == "2")
            {
              subjs.Add("자");
              subjs.Add("동");
              subjs.Add("진");
            }
            else 
            {
              subjs.Add("자");
              subjs.Add("동");
              subjs.Add("봉");
              subjs.Add("진");
          
            }
          }

          // Length 5 does not follow subjs.Count, so the unused trailing entries stay 0; with
          // three codes tracked, index 3 is always 0.
          int[] subjsisu_ha = new int[5];
          int[] subjsisu_hb = new int[5];
          int[] subjsisu_hap = new int[5];


          OleDbCommand CONA = new OleDbCommand("Select st2 From time_table where u1 = '2'", Conn);
          OleDbDataReader OREADER = CONA.ExecuteReader();
          OREADER.Read();
          int st2i = int.Parse(OREADER[0].ToString());

          OREADER.Close();
          // This IN list names four codes, so rows with '안' are never counted by this method.
          OleDbCommand CONB = new OleDbCommand("Select asubj From year_table Where ailsu in (" + ysearch + ") and asubj in ('자', '동', '봉', '진') and ano < " + st2i.ToString(), Conn);
          OREADER = CONB.ExecuteReader();

          while (OREADER.Read())
          {
            int ii = subjs.IndexOf(OREADER[0].ToString());
            if (ii != -1)
            {
              subjsisu_ha[ii]++;
            }
          }
          OREADER.Close();

          OleDbCommand CONC = new OleDbCommand("Select asubj From year_table Where ailsu in (" + ysearch + ") and asubj in ('자', '동', '봉', '진') and ano >= " + st2i.ToString(), Conn);
          OREADER = CONC.ExecuteReader();

          while (OREADER.Read())
          {
            int iii = subjs.IndexOf(OREADER[0].ToString());
            if (iii != -1)
            {
              subjsisu_hb[iii]++;
            }
          }
          OREADER.Close();

          // Element-wise total of the two halves, including the always-zero trailing entries.
          for (int i = 0; i < subjsisu_hap.Length; i++)
          {
            subjsisu_hap[i] = subjsisu_ha[i] + subjsisu_hb[i];
          }


          return new int[][] { subjsisu_ha, subjsisu_hb, subjsisu_hap };

        }




   /// <summary>
   /// The using block disposes the connection even if a query throws.
   /// </summary>
   public int[][] get_changche_subjhangsasisu_hak_year()
        {

          using (OleDbConnection CONNY = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;" + "Data Source=year_table.mdb"))
          {
            CONNY.Open();
            return get_changche_subjhangsasisu_hak_year(CONNY);
          }
        }
        /// <summary>
        /// Same counting as get_changche_subjsisu_hak_year over the same five codes, but restricted
        /// to rows whose ailsu is '4'.
        /// </summary>
        public int[][] get_changche_subjhangsasisu_hak_year(OleDbConnection Conn)
        {
          string ysearch = "'4'";

          List<string> subjs = new List<string>(5);
          subjs.Add("자");
          subjs.Add("동");
          subjs.Add("봉");
          subjs.Add("진");
          subjs.Add("안");
          int[] subjsisu_ha = new int[5];
          int[] subjsisu_hb = new int[5];
          int[] subjsisu_hap = new int[5];


          OleDbCommand CONA = new OleDbCommand("Select st2 From time_table where u1 = '2'", Conn);
          OleDbDataReader OREADER = CONA.ExecuteReader();
          OREADER.Read();
          int st2i = int.Parse(OREADER[0].ToString());

          OREADER.Close();
          OleDbCommand CONB = new OleDbCommand("Select asubj From year_table Where ailsu in (" + ysearch + ") and asubj in ('자', '동', '봉', '진', '안') and ano < " + st2i.ToString(), Conn);
          OREADER = CONB.ExecuteReader();

          while (OREADER.Read())
          {
            int ii = subjs.IndexOf(OREADER[0].ToString());
            if (ii != -1)
            {
              subjsisu_ha[ii]++;
            }
          }
          OREADER.Close();

          OleDbCommand CONC = new OleDbCommand("Select asubj From year_table Where ailsu in (" + ysearch + ") and asubj in ('자', '동', '봉', '진', '안') and ano >= " + st2i.ToString(), Conn);
          OREADER = CONC.ExecuteReader();

          while (OREADER.Read())
          {
            int iii = subjs.IndexOf(OREADER[0].ToString());
            if (iii != -1)
            {
              subjsisu_hb[iii]++;
            }
          }
          OREADER.Close();

          // Element-wise total; e.g. 2 rows before st2 and 1 from st2 give 3.
          for (int i = 0; i < subjsisu_hap.Length; i++)
          {
            subjsisu_hap[i] = subjsisu_ha[i] + subjsisu_hb[i];
          }


          return new int[][] { subjsisu_ha, subjsisu_hb, subjsisu_hap };

        }
        /// <summary>
        /// The using block disposes the connection even if a query throws.
        /// </summary>
        public int[][] get_changche_subjsisu_subjhangsasisu()
        {

          using (OleDbConnection CONNY = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;" + "Data Source=year_table.mdb"))
          {
            CONNY.Open();
            return get_changche_subjsisu_subjhangsasisu(CONNY);
          }
        }
        /// <summary>
        /// Reads ailsu '1', '4' and '5' in one query per half and routes each row by its ailsu: '4'
        /// rows go to the arrays ending in a, all others to the plain arrays. Result order is [0]
        /// non-'4' before st2, [1] non-'4' from st2, [2] their sum, [3] '4' before st2, [4] '4'
        /// from st2, [5] their sum, each indexed like subjs.
        /// </summary>
        public int[][] get_changche_subjsisu_subjhangsasisu(OleDbConnection Conn)
        {
          string ysearch = "'1', '4', '5'";

          List<string> subjs = new List<string>(5);
          subjs.Add("자");
          subjs.Add("동");
          subjs.Add("봉");
          subjs.Add("진");
          subjs.Add("안");
          int[] subjsisu_ha = new int[5];
          int[] subjsisu_hb = new int[5];
          int[] subjsisu_hap = new int[5];
          int[] subjsisu_haa = new int[5];
          int[] subjsisu_hba = new int[5];
          int[] subjsisu_hapa = new int[5];


          OleDbCommand CONA = new OleDbCommand("Select st2 From time_table where u1 = '2'", Conn);
          OleDbDataReader OREADER = CONA.ExecuteReader();
          OREADER.Read();
          int st2i = int.Parse(OREADER[0].ToString());

          OREADER.Close();
          // ailsu is selected as the second column so the loop can tell '4' rows from '1' and '5'
          // rows without another query.
          OleDbCommand CONB = new OleDbCommand("Select asubj, ailsu From year_table Where ailsu in (" + ysearch + ") and asubj in ('자', '동', '봉', '진', '안') and ano < " + st2i.ToString(), Conn);
          OREADER = CONB.ExecuteReader();

          while (OREADER.Read())
          {
            int ij = subjs.IndexOf(OREADER[0].ToString());
            if (ij != -1)
            {
              // The test is an exact text match on the column; every other ailsu that passed the
              // IN filter lands in the plain arrays.
              if (OREADER[1].ToString() == "4")
                subjsisu_haa[ij]++;
              else
                subjsisu_ha[ij]++;
            }
          }
          OREADER.Close();

          OleDbCommand CONC = new OleDbCommand("Select asubj, ailsu From year_table Where ailsu in (" + ysearch + ") and asubj in ('자', '동', '봉', '진', '안') and ano >= " + st2i.ToString(), Conn);
          OREADER = CONC.ExecuteReader();

          while (OREADER.Read())
          {
            int iij = subjs.IndexOf(OREADER[0].ToString());
            if (iij != -1)
            {
              if (OREADER[1].ToString() == "4")
                subjsisu_hba[iij]++;
              else
                subjsisu_hb[iij]++;
            }
          }
          OREADER.Close();

          // Both totals come from the same loop; e.g. subjsisu_haa[2] = 1 and subjsisu_hba[2] = 2
          // give subjsisu_hapa[2] = 3.
          for (int i = 0; i < subjsisu_hap.Length; i++)
          {
            subjsisu_hap[i] = subjsisu_ha[i] + subjsisu_hb[i];
            subjsisu_hapa[i] = subjsisu_haa[i] + subjsisu_hba[i];
          }


          return new int[][] { subjsisu_ha, subjsisu_hb, subjsisu_hap, subjsisu_haa, subjsisu_hba, subjsisu_hapa };

        }




        /// <summary>
        /// Takes ayear from the login section of usd.ini, so callers only pass the ailsu values.
        /// </summary>
        public int[][] get_subj_psisu_hak_year(string ilsuu)
        {
          string ay = IniControl.getIni(".\\usd.ini", "login", "ayear");
          return get_subj_psisu_hak_year(ay, ilsuu);
        }
        /// <summary>
        /// Opens year_table.mdb, passes it to the three-argument overload and closes it afterwards.
        /// </summary>
        public int[][] get_subj_psisu_hak_year(string ayear, string ilsuu)
        {
            OleDbConnection CONNY = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;" + "Data Source=year_table.mdb");
            CONNY.Open();
            int[][] subjc = get_subj_psisu_hak_year(ayear, CONNY, ilsuu);
            CONNY.Close();
            return subjc;
        }

        /// <summary>
        /// Counts year_table rows for each subject in the comma-separated orid.ini list for ayear,
        /// restricted to the ailsu values in ilsuu. Arrays are indexed like that list: [0] before
        /// st2, [1] from st2 on, [2] the sum. Rows whose subject is missing from the list but is
        /// one of the five codes are counted under the list's '창' entry.
        /// </summary>
        public int[][] get_subj_psisu_hak_year(string ayear, OleDbConnection Conn, string ilsuu)
        {
          // Split keeps entries exactly as written, so each must equal an asubj value character
          // for character, spaces included.
          string[] subjsilb = IniControl.getIni(".\\orid.ini", "subj", ayear).Split(',');
          int l = subjsilb.Length;
          List<string> subjs = new List<string>(subjsilb);
          int[] subjsisu_ha = new int[l];
          int[] subjsisu_hb = new int[l];
          int[] subjsisu_hap = new int[l];


          OleDbCommand CONA = new OleDbCommand("Select st2 From time_table where u1 = '2'", Conn);
          OleDbDataReader OREADER = CONA.ExecuteReader();
          OREADER.Read();
          int st2i = int.Parse(OREADER[0].ToString());

          OREADER.Close();
          // One ? placeholder is emitted per ailsu value; e.g. "1,4,5" gives "?, ?, ?" once
          // TrimEnd drops the trailing space and then the trailing comma.
          string[] ilsus = ilsuu.Split(',');
          string ssearch = "";
          foreach (string s in ilsus)
          {
            ssearch += "?, ";
          }
          ssearch = ssearch.TrimEnd().TrimEnd(',');
          // asubj <> '' excludes empty subjects, and NULL subjects too, since the comparison is
          // not true for NULL.
          OleDbCommand CONB = new OleDbCommand("Select asubj From year_table Where ailsu in (" + ssearch + ") and asubj <> '' and ano < " + st2i.ToString(), Conn);
          // OleDb binds ? placeholders by position, so values are added in placeholder order and
          // the repeated name @ailsu plays no part in matching.
          foreach (string il in ilsus)
            CONB.Parameters.AddWithValue("@ailsu", il);
          OREADER = CONB.ExecuteReader();

          while (OREADER.Read())
          {
            int ii = subjs.IndexOf(OREADER[0].ToString());
            if (ii != -1)
            {
              subjsisu_ha[ii]++;
            }
            else
            {
              string s = OREADER[0].ToString();
              // The five codes fall back to the '창' entry; if the list has no '창', IndexOf returns
              // -1 and the increment throws IndexOutOfRangeException.
              if (s == "자" || s == "동" || s == "봉" || s == "진" || s == "안")
                subjsisu_ha[subjs.IndexOf("창")]++;
            }
          }
          OREADER.Close();

          // CONC gets its own parameters, as parameters belong to a command and CONB's are not
          // shared.
          OleDbCommand CONC = new OleDbCommand("Select asubj From year_table Where ailsu in (" + ssearch + ") and asubj <> '' and ano >= " + st2i.ToString(), Conn);
          foreach (string il in ilsus)
            CONC.Parameters.AddWithValue("@ailsu", il);
          OREADER = CONC.ExecuteReader();

          while (OREADER.Read())
          {
            int iii = subjs.IndexOf(OREADER[0].ToString());
            if (iii != -1)
            {
              subjsisu_hb[iii]++;
            }
            else
            {
              string s = OREADER[0].ToString();
              if (s == "자" || s == "동" || s == "봉" || s == "진" || s == "안")
                subjsisu_hb[subjs.IndexOf("창")]++;
            }

          }
          OREADER.Close();

          // Element-wise total over every subject in the list.
          for (int i = 0; i < subjsisu_hap.Length; i++)
          {
            subjsisu_hap[i] = subjsisu_ha[i] + subjsisu_hb[i];
          }


          return new int[][] { subjsisu_ha, subjsisu_hb, subjsisu_hap };

        }



        /// <summary>
        /// Opens year_table.mdb for one call of the overload below and closes it afterwards;
        /// get_school_psisu_hakgi_chang_yung inside that overload is not given this connection.
        /// </summary>
        public List<int>[] get_allsubj_sisu_junggam(string ayear)
        {
          OleDbConnection Conn = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;" + "Data Source=year_table.mdb");
          Conn.Open();
          List<int>[] sisuu = get_allsubj_sisu_junggam(ayear, Conn);
          Conn.Close();
          return sisuu;
        }

        /// <summary>
        /// Returns two lists: busisu minus gijunsisu and bdangsu minus gijundangsu, entry by entry.
        /// gijun figures come from get_school_psisu_hakgi_chang_yung and bu figures from
        /// load_subj_psisu_hak_year; the flag ch decides how each side is trimmed and extended so
        /// both line up index for index.
        /// </summary>
        public List<int>[] get_allsubj_sisu_junggam(string ayear, OleDbConnection Conn)
        {
          bool ch = true;

          List<int> gijunsisu = new List<int>(15);
          List<int> gijundangsu = new List<int>(15);
          List<int>[] temp = get_school_psisu_hakgi_chang_yung(ayear);
          // A -1 in the last entry of temp[0] clears ch: the last four entries of temp[0] and
          // temp[1] are dropped and the pair in temp[3] is appended as one more entry, so 12
          // entries become 8 + 1 = 9.
          if (temp[0][temp[0].Count - 1] == -1)
          {
            ch = false;
            int tc = temp[0].Count - 4;
            for (int i = 0; i < tc; i++)
              { gijunsisu.Add(temp[0][i]); gijundangsu.Add(temp[1][i]); }
            gijunsisu.Add(temp[3][0]);
            gijundangsu.Add(temp[3][1]);
          }
          else
          {
            for (int i = 0; i < temp[0].Count; i++)
              { gijunsisu.Add(temp[0][i]); gijundangsu.Add(temp[1][i]); }
          }
          /// 여기까지는 기준 시수
          List<int> busisu = new List<int>(15);
          List<int> bdangsu = new List<int>(15);
          int[][] temp2 = load_subj_psisu_hak_year(ayear, Conn);
          // With ch false every temp2 entry is taken as it stands, matching the trimmed gijun
          // lists.
          if (!ch)
          {
            for (int i = 0; i < temp2[0].Length; i++)
              { busisu.Add(temp2[0][i]); bdangsu.Add(temp2[1][i]); }
          }
          else
          {
            // With ch true the last temp2 entry is dropped and the four code counts below are
            // appended instead, the first array going to busisu and the second to bdangsu.
            for (int i = 0; i < temp2[0].Length - 1; i++)
              { busisu.Add(temp2[0][i]); bdangsu.Add(temp2[1][i]); }

            // get_changche_subjsisu_witjhangsa_year picks its codes from the usd.ini ayear, not
            // this method's ayear argument; with '1' or '2' stored there, index 3 of each array is
            // always 0.
            int[][] temp3 = get_changche_subjsisu_witjhangsa_year(Conn);
            for (int i = 0; i < 4; i++)///실제 시수값을 만든다  
              { busisu.Add(temp3[0][i]); bdangsu.Add(temp3[1][i]); }
          }

          List<int> sisuchai = new List<int>(15);
          List<int> dangsuchai = new List<int>(15);
          // The loop runs over gijunsisu.Count, so busisu and bdangsu need at least that many
          // entries or the indexer throws, and any extra entries are ignored. E.g. busisu 34
          // against gijunsisu 32 gives +2.
          for (int qh = 0; qh < gijunsisu.Count; qh++)
          {
            sisuchai.Add(busisu[qh] - gijunsisu[qh]);
            dangsuchai.Add(bdangsu[qh] - gijundangsu[qh]);
          }

          return new List<int>[] { sisuchai, dangsuchai };
        }




       
        /// <summary>
        /// Opens year_table.mdb, counts through the overload below and closes it afterwards.
        /// </summary>
        public int get_subj_year_sisu( string sub)
        {
            OleDbConnection Connny = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;" + "Data Source=year_table.mdb");
            Connny.Open();
            int i = get_subj_year_sisu(sub, Connny);
            Connny.Close();
            return i;
        }

        /// <summary>
        /// Counts year_table rows with ailsu '1', '4' or '5' for one subject over both sides of
        /// st2, since no ano filter is applied. '통' counts four codes together and '창' counts six,
        /// both through fixed SQL without parameters; any other value is bound to the ?
        /// placeholder.
        /// </summary>
        public int get_subj_year_sisu( string sub, OleDbConnection Conny)
        {
            string CS = "Select count (ano) From year_table Where ailsu in ('1', '4', '5') and asubj = ?";
            bool bysub = true;

            if (sub == "통")
            {
                CS = "Select count (ano) From year_table Where ailsu in ('1', '4', '5') and asubj in ('바', '슬', '즐', '통')";
                bysub = false;
            }
            else if (sub == "창")
            {
                CS = "Select count (ano) From year_table Where ailsu in ('1', '4', '5') and asubj in ('자', '동', '봉', '진', '안', '창')";
                bysub = false;
            }
            OleDbCommand Comx = new OleDbCommand(CS, Conny);
            if (bysub)
                Comx.Parameters.AddWithValue("@asubj", sub ?? "");
            // ExecuteScalar returns the single COUNT value, which is unboxed as int.
            int i = (int)Comx.ExecuteScalar();
            return i;
        }


        /// <summary>
        /// Only an empty ayear falls back to the login ayear in usd.ini; null passes through
        /// because only "" is tested. Both gsisup.mdb and year_table.mdb stay open for the one call
        /// and are closed after it.
        /// </summary>
        public int[] get_gijunsisu_yearsisu_perhakgi(string ayear)
        {
          if (ayear == "") ayear = IniControl.getIni(".\\usd.ini", "login", "ayear");

          OleDbConnection CONN_G = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;" + "Data Source=gsisup.mdb");
          CONN_G.Open();
          OleDbConnection CONNY = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;" + "Data Source=year_table.mdb");
          CONNY.Open();
          
          int[] arr = get_gijunsisu_yearsisu_perhakgi(ayear, CONN_G, CONNY);

          CONN_G.Close();
          CONNY.Close();
        
          return arr;
        
        }
        /// <summary>
        /// Returns four numbers: the sum of psisu[0], the sum of psisu[1] from
        /// get_school_psisu_hakgi on gsisup.mdb, then the counts of non-empty-subject rows with
        /// ailsu '1', '5' or '4' before st2 and from st2 on. E.g. psisu[0] = {2, 3} gives 5 in the
        /// first slot.
        /// </summary>
        public int[] get_gijunsisu_yearsisu_perhakgi(string ayear, OleDbConnection Conn_g, OleDbConnection Conny)
        {
            // Repeats the fallback so callers supplying their own connections get the same ayear
            // handling.
            if (ayear == "") ayear = IniControl.getIni(".\\usd.ini", "login", "ayear");
            int gijunsisu = 0;
            int gijundangsu = 0;
            int yearsisu1 = 0;
            int yearsisu2 = 0;
            List<int>[] psisu = get_school_psisu_hakgi(ayear, true, Conn_g);

            for (int i = 0; i < psisu[0].Count; i++)
            {
                gijunsisu += psisu[0][i];
                gijundangsu += psisu[1][i];
            }
            
            OleDbCommand Comy = new OleDbCommand("Select st2 From time_table Where u1 = '2' ", Conny);
            OleDbDataReader Dty = Comy.ExecuteReader();
            Dty.Read();
            // st2 is used as read, without int.Parse, and spliced straight into both counts.
            string st2 = Dty[0].ToString();
            Dty.Close();
           
            // The two counts use complementary ano tests, so each matching row is counted once
            // across yearsisu1 and yearsisu2.
            yearsisu1 = (int)new OleDbCommand("Select count(ano) From year_table Where ailsu in ( '1', '5', '4') and asubj <> '' and asubj is not null and ano < " + st2, Conny).ExecuteScalar();
            yearsisu2 = (int)new OleDbCommand("Select count(ano) From year_table Where ailsu in ( '1', '5', '4') and asubj <> '' and asubj is not null and ano >= " + st2, Conny).ExecuteScalar();

            return new int[] { gijunsisu, gijundangsu, yearsisu1, yearsisu2 };
        }



        /// <summary>
        /// Opens sm_md.mdb and year_table.mdb for one call of the overload below and closes both
        /// afterwards.
        /// </summary>
        public List<int>[] week_subjsisu(string ayear, int hakgi, out List<int> changche, out List<int> weeksubjhap, out List<string> all_month, out List<string> all_week, out List<string> all_gigan, out List<string> all_weekt, out List<int>[] nusubarr, out List<int> nusub, out List<int> nuchang, out List<int>[] hakja_nusisu, out List<int>[] hakja_sisu)
        {
          OleDbConnection Conmd = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;" + "Data Source=sm_md.mdb");
          Conmd.Open();
          OleDbConnection Conny = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;" + "Data Source=year_table.mdb");
          Conny.Open();

          List<int>[] aa = week_subjsisu(ayear, hakgi, out changche, out weeksubjhap, out all_month, out all_week, out all_gigan, out all_weekt, out nusubarr, out nusub, out nuchang, out hakja_nusisu, out hakja_sisu, Conmd, Conny);

          Conny.Close();
          Conmd.Close();

          return aa;
        }
        /// <summary>
        /// Counts year_table rows week by week for one hakgi: per subject, for the code group, for
        /// other subjects and for 'A' and 'B', each also as a running total. Week labels come from
        /// month_week_gigan_per_hakgi on sm_md.mdb, and every list has one entry per week in
        /// all_weekt[hakgi - 1].
        /// </summary>
        public List<int>[] week_subjsisu(string ayear, int hakgi, out List<int> changche, out List<int> weeksubjhap, out List<string> aall_month, out List<string> aall_week, out List<string> aall_gigan, out List<string> aall_weekt, out List<int>[] nusubarr, out List<int> nusub, out List<int> nuchang, out List<int>[] hakja_nusisu, out List<int>[] hakja_sisu, OleDbConnection Connmd, OleDbConnection Conny)
        {
          // hakgi is 1-based; hakind indexes the per-hakgi arrays, so a hakgi outside their range
          // makes the indexer throw.
          int hakind = hakgi - 1;

          List<string>[] all_month;
          List<string>[] all_week;
          List<string>[] all_gigan;
          List<string>[] all_weekt;
          month_week_gigan_per_hakgi(out all_month, out all_week, out all_gigan, out all_weekt, Connmd);
          aall_gigan = all_gigan[hakind];
          aall_month = all_month[hakind];
          aall_week = all_week[hakind];
          aall_weekt = all_weekt[hakind];
          weeksubjhap = new List<int>();
          changche = new List<int>();
          nusub = new List<int>();
          nuchang = new List<int>();

          string[] subjsilb;
          // The '창' entry is expanded into member codes before splitting so each code gets its own
          // column; e.g. "x,y,창" becomes five entries for ayear '1' or '2' and six otherwise.
          if (ayear == "1" || ayear == "2")
            subjsilb = IniControl.getIni(".\\orid.ini", "subj", ayear).Replace("창", "자,동,진").Split(',');
          else
            subjsilb = IniControl.getIni(".\\orid.ini", "subj", ayear).Replace("창", "자,동,봉,진").Split(',');

          // alls and nusubarr hold one list per subject entry, each pre-filled with a zero per
          // week so the loop can index by week directly.
          List<int>[] alls = new List<int>[subjsilb.Length];

          nusubarr = new List<int>[subjsilb.Length];
          for (int i = 0; i < alls.Length; i++)
          {
            alls[i] = new List<int>();
            nusubarr[i] = new List<int>();
            for (int j = 0; j < all_weekt[hakind].Count; j++)
            {
              alls[i].Add(0);
              nusubarr[i].Add(0);
            }
          }

          for (int j = 0; j < all_weekt[hakind].Count; j++)
          {
            changche.Add(0);
            weeksubjhap.Add(0);
            nusub.Add(0);
            nuchang.Add(0);
          }

          // Index 0 of the hakja arrays tracks rows with subject 'A' and index 1 rows with 'B'.
          string[] abcs = new string[] { "A", "B" };
          hakja_nusisu = new List<int>[abcs.Length];
          hakja_sisu = new List<int>[abcs.Length];
          for (int i = 0; i < hakja_nusisu.Length; i++)
          {
            hakja_nusisu[i] = new List<int>();
            hakja_sisu[i] = new List<int>();
            for (int j = 0; j < all_weekt[hakind].Count; j++)
            {
              hakja_nusisu[i].Add(0);
              hakja_sisu[i].Add(0);
            }
          }

         
          // st2 is read once and spliced into every weekly query below.
          string CSS = "Select st2 From time_table Where u1 = '2'";
          OleDbCommand Comm0 = new OleDbCommand(CSS, Conny);
          OleDbDataReader Reader0 = Comm0.ExecuteReader();
          Reader0.Read();
          string st2 = Reader0[0].ToString();
          Reader0.Close();


          for (int i = 0; i < all_weekt[hakind].Count; i++)
          {
            // Each week first copies the previous week's running totals and then adds its own
            // rows, so weekly counts of 3 then 4 give nusub values 3 and 7; week 0 starts from the
            // zeros filled in above.
            if (i > 0)
            {
              int ii = i - 1;
              nuchang[i] = nuchang[ii];/// 누계를 계산한다
              nusub[i] = nusub[ii];

              

              for (int j = 0; j < subjsilb.Length; j++)
              {
                nusubarr[j][i] = nusubarr[j][ii];
              }

              hakja_nusisu[0][i] = hakja_nusisu[0][ii];
              hakja_nusisu[1][i] = hakja_nusisu[1][ii];
            }

            string gg = all_weekt[hakind][i].ToString();
            // aweekt is bound as a parameter; only hakgi == 1 selects ano below st2, so 2 and any
            // other value both select rows from st2 on.
            if (hakgi == 1)
              CSS = "Select asubj From year_table Where ailsu in ('1', '4', '5') and aweekt = ? and ano < " + st2 + " order by ano";
            else
              CSS = "Select asubj From year_table Where ailsu in ('1', '4', '5') and aweekt = ? and ano >= " + st2 + " order by ano";
            OleDbCommand Comm = new OleDbCommand(CSS, Conny);
            Comm.Parameters.AddWithValue("@aweekt", gg);
            OleDbDataReader Reader = Comm.ExecuteReader();

            while (Reader.Read())
            {
              string s = Reader[0].ToString();
              // Empty subjects are skipped; 'A' and 'B' count only in the hakja arrays and never
              // reach alls, changche or weeksubjhap.
              if (s != "")
              {
                if (s == "A")
                { hakja_sisu[0][i]++; hakja_nusisu[0][i]++; }
                else if (s == "B")
                { hakja_sisu[1][i]++; hakja_nusisu[1][i]++; }
                else
                {
                  // The index from get_subsisu_index is used without a range check, so it must
                  // fall within subjsilb for every subject reaching this point.
                  int j = get_subsisu_index(s, ayear);
                  alls[j][i]++;
                  nusubarr[j][i]++;
                  // Every other row adds to exactly one of changche or weeksubjhap, so for each
                  // week changche[i] + weeksubjhap[i] equals the alls counts summed over subjects.
                  if (s == "자" || s == "동" || s == "봉" || s == "진" || s == "안" || s== "창")
                  {
                    changche[i]++;
                    nuchang[i]++;
                  }
                  else
                  {
                    weeksubjhap[i]++;
                    nusub[i]++;
                  }
                }
              }
            }

            Reader.Close();

          }

          return alls;
        }
        /// <summary>
        /// Opens sm_md.mdb and passes it to the overload below, which opens year_table.mdb itself.
        /// </summary>
        public List<int> weeksisu_by_yeartable(string syear, int hakgi)
        {
          OleDbConnection Connmd = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;" + "Data Source=sm_md.mdb");
          Connmd.Open();
          List<int> All_Weekt = weeksisu_by_yeartable(syear, hakgi, Connmd);
          Connmd.Close();
          return All_Weekt;
        }
        /// <summary>
        /// Returns one total per week, changche[i] + weeksubjhap[i] from week_subjsisu, which
        /// leaves out empty subjects and the 'A'/'B' rows; the other outputs of week_subjsisu are
        /// discarded.
        /// </summary>
        public List<int> weeksisu_by_yeartable(string syear, int hakgi, OleDbConnection Connmd)
        {
          List<int> changche;
          List<int> weeksubjhap;
          List<string> all_month;
          List<string> all_week;
          List<string> all_gigan;
          List<string> all_weekg;
          List<int>[] alls;
          List<int> nusub;
          List<int> nuchang;
          List<int>[] hakja_nusisu;
          List<int>[] hakja_sisu;

          // year_table.mdb is opened only around the week_subjsisu call and closed before the
          // totals are summed.
          OleDbConnection Conny = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;" + "Data Source=year_table.mdb");
          Conny.Open();
          
          week_subjsisu(syear, hakgi, out changche, out weeksubjhap, out all_month, out all_week, out all_gigan, out all_weekg, out alls, out nusub, out nuchang, out hakja_nusisu, out hakja_sisu, Connmd, Conny);
          Conny.Close();
          List<int> ryu = new List<int>(changche.Count);
          for (int i = 0; i < changche.Count; i++)
          {
            ryu.Add(changche[i] + weeksubjhap[i]);
          }
          return ryu;
        }
        
         /// <summary>
         /// Same weekly totals as the overload above, but both connections belong to the caller and
         /// stay open.
         /// </summary>
         public List<int> weeksisu_by_yeartable(string syear, int hakgi, OleDbConnection Connmd, OleDbConnection Conny)
        {
          List<int> changche;
          List<int> weeksubjhap;
          List<string> all_month;
          List<string> all_week;
          List<string> all_gigan;
          List<string> all_weekg;
          List<int>[] alls;
          List<int> nusub;
          List<int> nuchang;
          List<int>[] hakja_nusisu;
          List<int>[] hakja_sisu;

          week_subjsisu(syear, hakgi, out changche, out weeksubjhap, out all_month, out all_week, out all_gigan, out all_weekg, out alls, out nusub, out nuchang, out hakja_nusisu, out hakja_sisu, Connmd, Conny);

          List<int> ryu = new List<int>(changche.Count);
          for (int i = 0; i < changche.Count; i++)
          {
            ryu.Add(changche[i] + weeksubjhap[i]);
          }
          return ryu;
        }

        /// <summary>
        /// Opens year_table.mdb for one call of the overload below and closes it afterwards.
        /// </summary>
        public int[] get_yearsisu_sisu_from_yeartable()
        {
          OleDbConnection Connny = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;" + "Data Source=year_table.mdb");
          Connny.Open();

          int[] aa = get_yearsisu_sisu_from_yeartable(Connny);

          Connny.Close();

          return aa;
        }

        /// <summary>
        /// Counts non-empty-subject rows with ailsu '1', '4' or '5', split at st2: [0] ano below
        /// st2, [1] from st2 on. These match yearsisu1 and yearsisu2 of
        /// get_gijunsisu_yearsisu_perhakgi, whose ailsu set is the same.
        /// </summary>
        public int[] get_yearsisu_sisu_from_yeartable(OleDbConnection Conny)
        { 
          int z1 = 0;
          int z2 = 0;

          OleDbCommand Comy = new OleDbCommand("Select st2 From time_table Where u1 = '2' ", Conny);
          OleDbDataReader Dty = Comy.ExecuteReader();
          Dty.Read();
          string st2 = Dty[0].ToString();
          Dty.Close();
          z1 = (int)new OleDbCommand("Select count(ano) From year_table Where ano < " + st2 + " and ailsu in ('1', '4', '5') and asubj <> '' and asubj is not null", Conny).ExecuteScalar();
          z2 = (int)new OleDbCommand("Select count(ano) From year_table Where ano >= " + st2 + " and ailsu in ('1', '4', '5') and asubj <> '' and asubj is not null", Conny).ExecuteScalar();

          return new int[] { z1, z2 };
        }


        /// <summary>
        /// Opens year_table.mdb for one call of the connection-taking overload and closes it
        /// afterwards; changche, subjhap and hakja are filled by that overload.
        /// </summary>
        public List<int> hakgi_subjsisu(string ayear, int hakgi, out int changche, out int subjhap, out int[] hakja)
        {
          OleDbConnection CONy = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;" + "Data Source=year_table.mdb");
          CONy.Open();

          List<int> aa = hakgi_subjsisu(ayear, hakgi, out changche, out subjhap, out hakja, CONy);

          CONy.Close();

          return aa;
        }

    }

}
