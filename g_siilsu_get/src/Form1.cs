/*
 * Reads per-grade hour and count figures from .mdb files over OleDb and reshapes them into arrays
 * of integer lists for callers. Most public methods come in pairs: a wrapper opens gsisup.mdb or
 * year_table.mdb, calls the overload that takes an open connection, then closes it, so several
 * connection overloads can share one connection. Many readers first read two gmemo flags: gg '0'
 * picks the shared changche_g table or a per-grade changche_d table, and gg '1' decides whether
 * rows are read or -1 placeholders are emitted. set_changchesisu_yungyukpungsung sets the gg '1'
 * flag to '1' in the database. The year_table counters split rows at an ano threshold stored in
 * time_table.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Data.OleDb;
using dravalio.schoolmaster.inicls;

namespace dravalio.schoolmaster.g_siilsu_get
{
    public partial class Form1 : Form
    {

        #region 활동별

        /// <summary>
        /// Returns five lists. The first four hold nn values from hakja{ayear}, grouped by sp1 code
        /// "0" to "3", with all jj 'AA' rows first and then all 'BB' rows. The fifth holds two
        /// totals: the AA sum, then the BB sum. Example: AA rows (sp1 "0", nn 3) and (sp1 "1", nn
        /// 2) plus a BB row (sp1 "0", nn 4) give list0 [3,4], list1 [2] and totals [5,4].
        /// </summary>
        List<int>[] get_school_sisu_hakja_hakgi_hakyungun(string ayear, OleDbConnection Conn_g)
        {
            List<int> sisu_hakja_hakgi_hakyungun_1_hakgi = new List<int>();
            List<int> sisu_hakja_hakgi_hakyungun_2_hakgi = new List<int>();
            List<int> sisu_hakja_hakgi_hakyungun_3_hakgi = new List<int>();
            List<int> sisu_hakja_hakgi_hakyungun_4_hakgi = new List<int>();
            List<int> sisu_hakja_hakgi_hakyungun_totalhakyung = new List<int>();

            // "-1" is the value the allhakyun overload passes for grades that were not requested.
            // No query runs, and every list gets two zeros so callers can still index [0] and [1].
            if (ayear == "-1")
            {
                sisu_hakja_hakgi_hakyungun_1_hakgi.Add(0);
                sisu_hakja_hakgi_hakyungun_1_hakgi.Add(0);
                sisu_hakja_hakgi_hakyungun_2_hakgi.Add(0);
                sisu_hakja_hakgi_hakyungun_2_hakgi.Add(0);
                sisu_hakja_hakgi_hakyungun_3_hakgi.Add(0);
                sisu_hakja_hakgi_hakyungun_3_hakgi.Add(0);
                sisu_hakja_hakgi_hakyungun_4_hakgi.Add(0);
                sisu_hakja_hakgi_hakyungun_4_hakgi.Add(0);
                sisu_hakja_hakgi_hakyungun_totalhakyung.Add(0);
                sisu_hakja_hakgi_hakyungun_totalhakyung.Add(0);

                return new List<int>[] 
				{
					sisu_hakja_hakgi_hakyungun_1_hakgi,
					sisu_hakja_hakgi_hakyungun_2_hakgi,
					sisu_hakja_hakgi_hakyungun_3_hakgi,
					sisu_hakja_hakgi_hakyungun_4_hakgi,
					sisu_hakja_hakgi_hakyungun_totalhakyung
				};
            }

            // The sums are kept apart so the fifth list can report AA and BB separately.
            int totalhakyunj1 = 0;
            int totalhakyung2 = 0;

            String str_gsisuhakja = "hakja" + ayear;

            // The table name is ayear appended to "hakja", so ayear must match an existing hakja
            // table.
            OleDbCommand command1 = new OleDbCommand("Select nn, sp1 From " + str_gsisuhakja + " where jj = 'AA' order by sp1", Conn_g);

            OleDbDataReader dr = command1.ExecuteReader();
            while (dr.Read())
            {
                int ilsu = 0;
                // If nn does not parse, ilsu stays 0, so the row is still placed in its list as a
                // 0.
                int.TryParse(dr[0].ToString(), out ilsu);

                String hakyunCode = dr[1].ToString();
                // A code outside "0" to "3" goes into no list, but its value still adds to the
                // total below.
                if (hakyunCode == "0")
                {
                    sisu_hakja_hakgi_hakyungun_1_hakgi.Add(ilsu);
                }
                else if (hakyunCode == "1")
                {
                    sisu_hakja_hakgi_hakyungun_2_hakgi.Add(ilsu);
                }
                else if (hakyunCode == "2")
                {
                    sisu_hakja_hakgi_hakyungun_3_hakgi.Add(ilsu);
                }
                else if (hakyunCode == "3")
                {
                    sisu_hakja_hakgi_hakyungun_4_hakgi.Add(ilsu);
                }

                totalhakyunj1 += ilsu;
            }
            // The reader is closed here so the same connection can run the BB query next.
            dr.Close();

            // This pass matches the first but for jj 'BB'. Its values are appended after the AA
            // values in the same code lists.
            command1 = new OleDbCommand("Select nn, sp1 From " + str_gsisuhakja + " where jj = 'BB' order by sp1", Conn_g);

            dr = command1.ExecuteReader();
            while (dr.Read())
            {
                int ilsu = 0;
                int.TryParse(dr[0].ToString(), out ilsu);

                String hakyunCode = dr[1].ToString();
                if (hakyunCode == "0")
                {
                    sisu_hakja_hakgi_hakyungun_1_hakgi.Add(ilsu);
                }
                else if (hakyunCode == "1")
                {
                    sisu_hakja_hakgi_hakyungun_2_hakgi.Add(ilsu);
                }
                else if (hakyunCode == "2")
                {
                    sisu_hakja_hakgi_hakyungun_3_hakgi.Add(ilsu);
                }
                else if (hakyunCode == "3")
                {
                    sisu_hakja_hakgi_hakyungun_4_hakgi.Add(ilsu);
                }

                totalhakyung2 += ilsu;
            }
            dr.Close();

            sisu_hakja_hakgi_hakyungun_totalhakyung.Add(totalhakyunj1);
            sisu_hakja_hakgi_hakyungun_totalhakyung.Add(totalhakyung2);

            return new List<int>[]
			{
				sisu_hakja_hakgi_hakyungun_1_hakgi,
				sisu_hakja_hakgi_hakyungun_2_hakgi,
				sisu_hakja_hakgi_hakyungun_3_hakgi,
				sisu_hakja_hakgi_hakyungun_4_hakgi,
				sisu_hakja_hakgi_hakyungun_totalhakyung
			};
        }

        /// <summary>
        /// Wrapper: opens gsisup.mdb, runs the connection overload and closes the connection.
        /// </summary>
        public List<int>[][] get_school_sisu_hakja_hakgi_hakyungun_allhakyun(string ayear)
        {
            OleDbConnection conn_g = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=gsisup.mdb");
            conn_g.Open();
            List<int>[][] result = get_school_sisu_hakja_hakgi_hakyungun_allhakyun(ayear, conn_g);
            conn_g.Close();
            return result;
        }

        /// <summary>
        /// Returns six five-list arrays, one per grade 1 to 6. With "0" all six are read. With any
        /// other value only that grade's slot is read and the rest get the "-1" placeholder arrays.
        /// </summary>
        public List<int>[][] get_school_sisu_hakja_hakgi_hakyungun_allhakyun(string ayear, OleDbConnection Conn_g)
        {

            if (ayear == "0")
            {
                List<int>[] list_1_hakyun = get_school_sisu_hakja_hakgi_hakyungun("1", Conn_g);
                List<int>[] list_2_hakyun = get_school_sisu_hakja_hakgi_hakyungun("2", Conn_g);
                List<int>[] list_3_hakyun = get_school_sisu_hakja_hakgi_hakyungun("3", Conn_g);
                List<int>[] list_4_hakyun = get_school_sisu_hakja_hakgi_hakyungun("4", Conn_g);
                List<int>[] list_5_hakyun = get_school_sisu_hakja_hakgi_hakyungun("5", Conn_g);
                List<int>[] list_6_hakyun = get_school_sisu_hakja_hakgi_hakyungun("6", Conn_g);

                return new List<int>[][]{list_1_hakyun, list_2_hakyun, list_3_hakyun, list_4_hakyun, list_5_hakyun, list_6_hakyun};
            }
            else
            {
                // Example: ayear "3" gives ccIndex 2, so gg becomes {-1,-1,"3",-1,-1,-1} and only
                // the third array holds data.
                String[] gg = new String[] { "-1", "-1", "-1", "-1", "-1", "-1" };

                // ayear must be "1" to "6" here. int.Parse throws on other text, and numbers
                // outside that range fall outside gg.
                int ccIndex = int.Parse(ayear) - 1;
                gg[ccIndex] = ayear;

                List<int>[] list_1 = get_school_sisu_hakja_hakgi_hakyungun(gg[0], Conn_g);
                List<int>[] list_2 = get_school_sisu_hakja_hakgi_hakyungun(gg[1], Conn_g);
                List<int>[] list_3 = get_school_sisu_hakja_hakgi_hakyungun(gg[2], Conn_g);
                List<int>[] list_4 = get_school_sisu_hakja_hakgi_hakyungun(gg[3], Conn_g);
                List<int>[] list_5 = get_school_sisu_hakja_hakgi_hakyungun(gg[4], Conn_g);
                List<int>[] list_6 = get_school_sisu_hakja_hakgi_hakyungun(gg[5], Conn_g);

                return new List<int>[][] { list_1, list_2, list_3, list_4, list_5, list_6 };
            }
        }

        /// <summary>
        /// Wrapper over the connection overload below, using its own connection to gsisup.mdb.
        /// </summary>
        public int get_school_sisu_hakja_hkayungun(string ayear)
        {
            OleDbConnection conn_g = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=gsisup.mdb");
            conn_g.Open();
            int result = get_school_sisu_hakja_hkayungun(ayear, conn_g);
            conn_g.Close();
            return result;
        }

        /// <summary>
        /// Sums nn over all AA and BB rows of hakja{ayear} in one query. The result equals the two
        /// totals of get_school_sisu_hakja_hakgi_hakyungun added together, because an unparsable nn
        /// counts as 0 there and is skipped here.
        /// </summary>
        public int get_school_sisu_hakja_hkayungun(string ayear, OleDbConnection Conn_g)
        {
            int totalhakyunj1 = 0;

            String str_gsisuhakja = "hakja" + ayear;

            OleDbCommand command1 = new OleDbCommand("Select nn From " + str_gsisuhakja + " where jj in ('AA', 'BB')", Conn_g);

            OleDbDataReader dr = command1.ExecuteReader();
            while (dr.Read())
            {
                int ilsu = 0;
                if (int.TryParse(dr[0].ToString(), out ilsu))
                {
                    totalhakyunj1 += ilsu;
                }
            }
            dr.Close();

            return totalhakyunj1;
        }

        /// <summary>
        /// Wrapper over the connection overload below, using its own connection to gsisup.mdb.
        /// </summary>
        public string[] get_hakja_subjname(string syear)
        {
            OleDbConnection conn_g = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=gsisup.mdb");
            conn_g.Open();
            string[] result = get_hakja_subjname(syear, conn_g);
            conn_g.Close();
            return result;
        }

        /// <summary>
        /// Returns {nn of the 'a0' row, nn of the 'b0' row} from hakja{syear}. A missing row leaves
        /// an empty string. If several rows share a code, the last one read wins.
        /// </summary>
        public string[] get_hakja_subjname(string syear, OleDbConnection Conn_g)
        {
            String asubjname = "";
            String bsubjname = "";

            String table_hakja = "hakja" + syear;

            OleDbCommand command1 = new OleDbCommand("Select nn, jj From " + table_hakja + " where jj in ('a0', 'b0')", Conn_g);

            OleDbDataReader dr = command1.ExecuteReader();
            while (dr.Read())
            {
                if (dr[1].ToString() == "a0")
                {
                    asubjname = dr[0].ToString();
                } 
                else if (dr[1].ToString() == "b0")
                {
                    bsubjname = dr[0].ToString();
                }
            }
            dr.Close();

            return new String[] {asubjname, bsubjname};
        }

        /// <summary>
        /// Wrapper over the connection overload below, using its own connection to gsisup.mdb.
        /// </summary>
        public List<int>[] get_school_psisu_hakgi_chang_yung(string ayear)
        {
            OleDbConnection conn_g = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=gsisup.mdb");
            conn_g.Open();
            List<int>[] result = get_school_psisu_hakgi_chang_yung(ayear, conn_g);
            conn_g.Close();
            return result;
        }

        /// <summary>
        /// Result layout is seven lists. First come the three get_school_psisu_hakgi lists with
        /// their last element removed and changche values appended. Next is a six-entry summary:
        /// the three removed last elements, then the sums of what remained. Last come the first
        /// three lists of get_school_sisu_hakja_hakgi.
        /// </summary>
        public List<int>[] get_school_psisu_hakgi_chang_yung(string ayear, OleDbConnection Conn_g)
        {
			List<int>[] changches = get_school_psisu_hakgi(ayear, false, Conn_g);

            List<int> sydkyt_chansyu = new List<int>();
            // Each of the three lists must be non-empty. Example: [10,20,5] puts 5 into the
            // summary, and the list becomes [10,20].
            sydkyt_chansyu.Add(changches[0][changches[0].Count - 1]);
            sydkyt_chansyu.Add(changches[1][changches[1].Count - 1]);
            sydkyt_chansyu.Add(changches[2][changches[2].Count - 1]);

            changches[0].RemoveAt(changches[0].Count - 1);
            changches[1].RemoveAt(changches[1].Count - 1);
            changches[2].RemoveAt(changches[2].Count - 1);


            // The sums run after the removal and before the changche rows are appended. With
            // [10,20] the sum is 30, so the summary ends [.., 30, ..].
            int sum_allsisu = 0;
            for (int i = 0; i < changches[0].Count; i++)
            {
                sum_allsisu += changches[0][i];
            }
            sydkyt_chansyu.Add(sum_allsisu);

            sum_allsisu = 0;
            for (int i = 0; i < changches[1].Count; i++)
            {
                sum_allsisu += changches[1][i];
            }
            sydkyt_chansyu.Add(sum_allsisu);

            sum_allsisu = 0;
            for (int i = 0; i < changches[2].Count; i++)
            {
                sum_allsisu += changches[2][i];
            }
            sydkyt_chansyu.Add(sum_allsisu);

            //창체간별 이수량 학급수에 추가

            OleDbCommand command = new OleDbCommand("Select gc From gmemo Where gg = '0' ", Conn_g);

            // Only the first gmemo row is read, and the Read result is not checked.
            OleDbDataReader drr = command.ExecuteReader();
            drr.Read();
            string allyooyksa_d_or_g = drr[0].ToString();
            drr.Close();

            ///////////////////////////////////////////////////////////////
            /////////////////창체수행담당년도 여부 확인
            command = new OleDbCommand("Select gc From gmemo Where gg = '1' ", Conn_g);

            drr = command.ExecuteReader();
            drr.Read();
            string changche_dodgubun = drr[0].ToString();
            drr.Close();

            // With the gg '1' flag at "0", no changche rows are read. Three -1 entries are added
            // for grades 1 and 2 and four for the others. These counts match what
            // get_school_gijunsisu_allsubj_fix_changcheyounk strips when it sees a trailing -1.
            if (changche_dodgubun == "0")
            {
                int tag_lim = 4;
                if (ayear == "1" || ayear == "2") tag_lim = 3;

                for (int i = 0; i < tag_lim; i++)
                {
                    changches[0].Add(-1);
                    changches[1].Add(-1);
                    changches[2].Add(-1);
                }
            }
            else
            {
                // Flag value "1" selects the shared changche_g table; any other value selects
                // changche_d{ayear}.
                String changche_tablename =
                    (allyooyksa_d_or_g != "1") ? ("changche_d" + ayear) : ("changche_g");

                // Column choice: in a per-grade table, even grades read y3/y4 and odd grades
                // y1/y2. In changche_g the columns carry the grade, for example ayear "3" gives
                // y31 and y32.
                String yd1 = "y1";
                String yd2 = "y2";

                //담당년도 3,4 일때는 1,2에다 몰아넣어져있음
                if (changche_tablename != "changche_g")
                {
                    if (ayear == "2" || ayear == "4" || ayear == "6")
                    {
                        yd1 = "y3";
                        yd2 = "y4";
                    }
                }
                else
                {
                    yd1 = "y" + ayear + "1";
                    yd2 = "y" + ayear + "2";
                }
                /////////////////////////////////////

                if (ayear == "1" || ayear == "2")
                {
                    // Grades 1 and 2 leave out rows whose joung is '봉사' or '안전'; other grades take
                    // every row. Rows keep sno order, and list 2 gets the sum of the two columns.
                    command = new OleDbCommand("Select " + yd1 + ", " + yd2 + " From " + changche_tablename + " where joung <> '봉사' and joung <> '안전' order by sno", Conn_g);
                    drr = command.ExecuteReader();
                    while (drr.Read())
                    {
                        // GetInt32 reads the value directly, so both columns must hold integer
                        // values.
                        int jd1 = drr.GetInt32(0);
                        int jd2 = drr.GetInt32(1);

                        changches[0].Add(jd1);
                        changches[1].Add(jd2);
                        int add = jd1 + jd2;
                        changches[2].Add(add);
                    }
                    drr.Close();
                }
                else
                {
                    command = new OleDbCommand("Select " + yd1 + ", " + yd2 + " From " + changche_tablename + " order by sno", Conn_g);
                    drr = command.ExecuteReader();
                    while (drr.Read())
                    {
                        int jd1 = drr.GetInt32(0);
                        int jd2 = drr.GetInt32(1);

                        changches[0].Add(jd1);
                        changches[1].Add(jd2);
                        int add = jd1 + jd2;
                        changches[2].Add(add);
                    }
                    drr.Close();
                }
            }

            // The first three hakja lists are appended after the summary; the result depends on at
            // least three being returned.
            List<int>[] sisuhakja_posuguns = get_school_sisu_hakja_hakgi(ayear, Conn_g);

            return new List<int>[] 
				{
					changches[0], 
					changches[1], 
					changches[2],
					sydkyt_chansyu,
					sisuhakja_posuguns[0],
					sisuhakja_posuguns[1],
					sisuhakja_posuguns[2],
				};
        }

        /// <summary>
        /// Wrapper over the connection overload below, using its own connection to gsisup.mdb.
        /// </summary>
        public List<int>[] get_school_psisu_changche_yung(string ayear)
        {
            OleDbConnection conn_g = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=gsisup.mdb");
            conn_g.Open();
            List<int>[] result = get_school_psisu_changche_yung(ayear, conn_g);
            conn_g.Close();
            return result;
        }

        /// <summary>
        /// Returns three lists for changche rows whose joung starts with a letter in the grade's
        /// set: first column, second column and their sum. Grades 1 and 2 use three letters, and
        /// other grades add '봉'.
        /// </summary>
        public List<int>[] get_school_psisu_changche_yung(string ayear, OleDbConnection Conn_g)
        {
            List<String> joungs = new List<String>();
            if (ayear == "1" || ayear == "2")
            {
                joungs.Add("자");
                joungs.Add("동");
                joungs.Add("진");
            }
            else
            {
                joungs.Add("자");
                joungs.Add("동");
                joungs.Add("봉");
                joungs.Add("진");
            }

            List<int> d_changsisu_yoongua = new List<int>();
            List<int> g_changsisu_yoongua = new List<int>();
            List<int> t_changsisu_yoongua = new List<int>();

            OleDbCommand command = new OleDbCommand("Select gc From gmemo Where gg = '0' ", Conn_g);

            OleDbDataReader drr = command.ExecuteReader();
            drr.Read();
            string allyooyksa_d_or_g = drr[0].ToString();
            drr.Close();

            ///////////////////////////////////////////////////////////////
            /////////////////창체수행담당년도 여부 확인
            command = new OleDbCommand("Select gc From gmemo Where gg = '1' ", Conn_g);

            drr = command.ExecuteReader();
            drr.Read();
            string changche_dodgubun = drr[0].ToString();
            drr.Close();

            if (changche_dodgubun == "0")
            {
                // The placeholder count equals joungs.Count, so it is 3 or 4 by grade.
                for (int i = 0, len = joungs.Count; i < len; i++)
                {
                    d_changsisu_yoongua.Add(-1);
                    g_changsisu_yoongua.Add(-1);
                    t_changsisu_yoongua.Add(-1);
                }
            }
            else
            {
                String changche_tablename =
                    (allyooyksa_d_or_g != "1") ? ("changche_d" + ayear) : ("changche_g");


                String yd1 = "y1";
                String yd2 = "y2";

                //담당년도 3,4 일때는 1,2에다 몰아넣어져있음
                if (changche_tablename != "changche_g")
                {
                    if (ayear == "2" || ayear == "4" || ayear == "6")
                    {
                        yd1 = "y3";
                        yd2 = "y4";
                    }
                }
                else
                {
                    yd1 = "y" + ayear + "1";
                    yd2 = "y" + ayear + "2";
                }
                /////////////////////////////////////
            
                command = new OleDbCommand("Select " + yd1 + ", " + yd2 + ", joung From " + changche_tablename + " order by sno", Conn_g);
                drr = command.ExecuteReader();
                while (drr.Read())
                {
                    // Only the first character of joung is compared. Example: '봉사' is kept for
                    // grade 3 but skipped for grade 1, whose set lacks '봉'.
                    if (joungs.Contains(drr[2].ToString()[0].ToString()))
                    {
                        int n1 = drr.GetInt32(0);
                        int n2 = drr.GetInt32(1);

                        d_changsisu_yoongua.Add(n1);
                        g_changsisu_yoongua.Add(n2);
                        int add = n1 + n2;
                        t_changsisu_yoongua.Add(add);
                    }
                }
                drr.Close();
            }

            return new List<int>[] 
				{
					d_changsisu_yoongua, 
					g_changsisu_yoongua, 
					t_changsisu_yoongua,
				};
        }

        /// <summary>
        /// Wrapper over the connection overload below, using its own connection to gsisup.mdb.
        /// </summary>
        public List<int>[] get_school_psisu_changche_yung_jd(string ayear)
        {
            OleDbConnection conn_g = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=gsisup.mdb");
            conn_g.Open();
            List<int>[] result = get_school_psisu_changche_yung_jd(ayear, conn_g);
            conn_g.Close();
            return result;
        }

        /// <summary>
        /// The flag is set before the read, so get_school_psisu_changche_yung always reads rows
        /// here. The update is saved in gmemo and changes the branch that every later flag reader
        /// takes.
        /// </summary>
        public List<int>[] get_school_psisu_changche_yung_jd(string ayear, OleDbConnection Conn_g)
        {
            set_changchesisu_yungyukpungsung(Conn_g);
            return get_school_psisu_changche_yung(ayear, Conn_g);
        }

        public void set_changchesisu_yungyukpungsung()
        {
            OleDbConnection conn_g = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=gsisup.mdb");
            conn_g.Open();
            set_changchesisu_yungyukpungsung(conn_g);
            conn_g.Close();
        }

        /// <summary>
        /// Writes gc '1' to every gmemo row with gg '1'. This is the flag the readers compare
        /// against "0".
        /// </summary>
        public void set_changchesisu_yungyukpungsung(OleDbConnection Conn_g)
        {
            string querystring = "update gmemo set gc ='1' Where gg = '1' ";
            OleDbCommand command = new OleDbCommand(querystring, Conn_g);
            command.ExecuteNonQuery();
        }

        /// <summary>
        /// Wrapper over the connection overload below, using its own connection to gsisup.mdb.
        /// </summary>
        public List<int>[] get_school_psisu_hakgi_chang_yung_only(string ayear)
        {
            OleDbConnection conn_g = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=gsisup.mdb");
            conn_g.Open();
            List<int>[] result = get_school_psisu_hakgi_chang_yung_only(ayear, conn_g);
            conn_g.Close();
            return result;
        }

        /* 창체 수행담당학년 제외한 나머지 학년을 위해 창체 시수와 수련활동시간 시수만을 뽑음 */
        /* 반환순서는 (시수 창체, 시수 인정, 시수 계) 총 세개가 반환됨 */
        public List<int>[] get_school_psisu_hakgi_chang_yung_only(string ayear, OleDbConnection Conn_g)
        {
            // Uses the same letter filter and table and column choice as
            // get_school_psisu_changche_yung. The only difference is the placeholder branch, which
            // always adds four -1 entries, even for grades 1 and 2, whose set has three letters.
            List<String> joungs = new List<String>();
            if (ayear == "1" || ayear == "2")
            {
                joungs.Add("자");
                joungs.Add("동");
                joungs.Add("진");
            }
            else
            {
                joungs.Add("자");
                joungs.Add("동");
                joungs.Add("봉");
                joungs.Add("진");
            }

            List<int> d_changsisu_yoongua = new List<int>();
            List<int> g_changsisu_yoongua = new List<int>();
            List<int> t_changsisu_yoongua = new List<int>();

            OleDbCommand command = new OleDbCommand("Select gc From gmemo Where gg = '0' ", Conn_g);

            OleDbDataReader drr = command.ExecuteReader();
            drr.Read();
            string allyooyksa_d_or_g = drr[0].ToString();
            drr.Close();

            ///////////////////////////////////////////////////////////////
            /////////////////창체수행담당년도 여부 확인
            command = new OleDbCommand("Select gc From gmemo Where gg = '1' ", Conn_g);

            drr = command.ExecuteReader();
            drr.Read();
            string changche_dodgubun = drr[0].ToString();
            drr.Close();

            if (changche_dodgubun == "0")
            {
                // The count is fixed at four here rather than taken from joungs.Count.
                for (int i = 0, len = 4; i < len; i++)
                {
                    d_changsisu_yoongua.Add(-1);
                    g_changsisu_yoongua.Add(-1);
                    t_changsisu_yoongua.Add(-1);
                }
            }
            else
            {
                String changche_tablename =
                    (allyooyksa_d_or_g != "1") ? ("changche_d" + ayear) : ("changche_g");

                String yd1 = "y1";
                String yd2 = "y2";

                //담당년도 3,4 일때는 1,2에다 몰아넣어져있음
                if (changche_tablename != "changche_g")
                {
                    if (ayear == "2" || ayear == "4" || ayear == "6")
                    {
                        yd1 = "y3";
                        yd2 = "y4";
                    }
                }
                else
                {
                    yd1 = "y" + ayear + "1";
                    yd2 = "y" + ayear + "2";
                }
                /////////////////////////////////////
            
                command = new OleDbCommand("Select " + yd1 + ", " + yd2 + ", joung From " + changche_tablename + " order by sno", Conn_g);
                drr = command.ExecuteReader();
                while (drr.Read())
                {
                    if (joungs.Contains(drr[2].ToString()[0].ToString()))
                    {
                        int n1 = drr.GetInt32(0);
                        int n2 = drr.GetInt32(1);
                        int add = n1 + n2;

                        d_changsisu_yoongua.Add(n1);
                        g_changsisu_yoongua.Add(n2);
                        t_changsisu_yoongua.Add(add);
                    }
                }
                drr.Close();
            }

            return new List<int>[] 
				{
					d_changsisu_yoongua, 
					g_changsisu_yoongua, 
					t_changsisu_yoongua,
				};
        }

		/// <summary>
		/// Opens its own connection through get_school_psisu_hakgi_chang_yung. Returns {scsk from
		/// list 0, scsk_floated from list 1, a one-entry marker}. The marker is 0 when changche
		/// rows were read and -1 when placeholders were found.
		/// </summary>
		public List<int>[] get_school_gijunsisu_allsubj_fix_changcheyounk(string ayear)
		{
			string[] subjOn = inicls.IniControl.getIni(".\\orid.ini", "subj", ayear).Split(',');
			int subjOnLen = subjOn.Length;


			//재량이 있는지 여부를 서브리스트로
			List<string> List_subjOr = new List<string>(subjOn);

			bool changyeonk = true; //기본값은 있음임
			//재량이 있으면 true로

			List<int> scsk = new List<int>(15);
			List<int> scsk_floated = new List<int>(15);
			//학교시수를 저장, 중간세칸은 보류(나중에 창체와 수련활동시간을 넣기위해)

			List<int>[] list_sydkytfullchangche = get_school_psisu_hakgi_chang_yung(ayear);
			// A trailing -1 in list 0 is how this method detects the placeholder branch of
			// get_school_psisu_hakgi_chang_yung.
			if (list_sydkytfullchangche[0][list_sydkytfullchangche[0].Count - 1] == -1)
			{
				//여기에 걸리는건 현황이 치지 않은것을 뜻함
				changyeonk = false;

				// This must equal the placeholder count that method adds: 3 for grades 1 and 2, 4
				// otherwise.
				int loopLimit = 4;

				if (ayear == "1" || ayear == "2")
					loopLimit = 3;


				// Copies everything before the placeholders. Example: grade 3 with list0
				// [10,20,-1,-1,-1,-1] gives len 2, so scsk gets [10,20].
				for (int i = 0, len = list_sydkytfullchangche[0].Count - loopLimit; i < len; i++)
				{
					scsk.Add(list_sydkytfullchangche[0][i]);
					scsk_floated.Add(list_sydkytfullchangche[1][i]);
				}

				// Puts back the last elements that get_school_psisu_hakgi_chang_yung had moved
				// into the summary list: [3][0] came from list 0 and [3][1] from list 1.
				scsk.Add(list_sydkytfullchangche[3][0]);
				scsk_floated.Add(list_sydkytfullchangche[3][1]);
			}
			else
			{
				// When rows were read, the lists are copied whole and the moved last elements are
				// not restored.
				for (int i = 0; i < list_sydkytfullchangche[0].Count; i++)
				{
					scsk.Add(list_sydkytfullchangche[0][i]);
					scsk_floated.Add(list_sydkytfullchangche[1][i]);
				}
			}

			List<int> changyeonk_uneungs = new List<int>(1);
			if (changyeonk == true) changyeonk_uneungs.Add(0);
			else changyeonk_uneungs.Add(-1);

			// The first two entries of hakja lists [4] and [5] are appended last, so each list
			// needs at least two entries.
			scsk.Add(list_sydkytfullchangche[4][0]);
			scsk.Add(list_sydkytfullchangche[4][1]);

			scsk_floated.Add(list_sydkytfullchangche[5][0]);
			scsk_floated.Add(list_sydkytfullchangche[5][1]);

			return new List<int>[]
				{
					scsk,
					scsk_floated,
					changyeonk_uneungs
				};
		}

		/// <summary>
		/// Wrapper over the connection overload below, using its own connection to gsisup.mdb.
		/// </summary>
		public List<int>[] get_school_gijunsisu_allsubj_chang_yungyuk(string ayear, bool add_hakja)
		{
			OleDbConnection conn_g = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=gsisup.mdb");
			conn_g.Open();
			List<int>[] result = get_school_gijunsisu_allsubj_chang_yungyuk(ayear, add_hakja, conn_g);
			conn_g.Close();
			return result;
		}

		/* 창체 수행담당은 창체 시수를 포함하고 그 이외의 담당은 수련 활동시간만 포함시킴 */
		public List<int>[] get_school_gijunsisu_allsubj_chang_yungyuk(string ayear, bool add_hakja, OleDbConnection Conn_g)
		{
            // The get_school_psisu_hakgi lists are extended in place and returned. The _only lists
            // are appended element by element, followed by the hakja lists when add_hakja is true.
            List<int>[] sisulist = get_school_psisu_hakgi(ayear, false, Conn_g);
            List<int>[] psisu_chang_yung_only = get_school_psisu_hakgi_chang_yung_only(ayear, Conn_g);
            // Count of list 0 bounds all three appends, which works because the _only lists are
            // built to equal lengths.
            for (int i = 0; i < psisu_chang_yung_only[0].Count; i++)
            {
                sisulist[0].Add(psisu_chang_yung_only[0][i]);
                sisulist[1].Add(psisu_chang_yung_only[1][i]);
                sisulist[2].Add(psisu_chang_yung_only[2][i]);
            }

            if (add_hakja)
            {
                List<int>[] hakjasisus = get_school_sisu_hakja_hakgi(ayear, Conn_g);
                // Hakja lists [1] and [2] must be at least as long as [0], because only [0]'s
                // count is checked.
                for (int i = 0; i < hakjasisus[0].Count; i++)
                {
                    sisulist[0].Add(hakjasisus[0][i]);
                    sisulist[1].Add(hakjasisus[1][i]);
                    sisulist[2].Add(hakjasisus[2][i]);
                }
            }

            return sisulist;
		}

		/// <summary>
		/// Wrapper over the connection overload below, using its own connection to gsisup.mdb.
		/// </summary>
		public int[] get_school_psisu_gunyear(string ayear)
		{
			OleDbConnection conn_g = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=gsisup.mdb");
			conn_g.Open();
			int[] result = get_school_psisu_gunyear(ayear, conn_g);
			conn_g.Close();
			return result;
		}

		/// <summary>
		/// Adds up gsisuin per subject group for the grade pair containing ayear. get_gun_index
		/// picks each row's slot, in a results array sized by the entries in the orid.ini subjlong
		/// key. Example: grade 4 reads gyear '3' and '4', and a gsub '사회' row with 34 adds 34 to
		/// results[1].
		/// </summary>
		public int[] get_school_psisu_gunyear(string ayear, OleDbConnection Conn_g)
		{
			OleDbCommand command = new OleDbCommand("Select gc From gmemo Where gg = '0' ", Conn_g);

			OleDbDataReader drr = command.ExecuteReader();
			drr.Read();
			string allyooyksa_d_or_g = drr[0].ToString();
			drr.Close();

			// Flag value "1" selects the shared gsisup table; any other value selects
			// gsisup{ayear}.
			String table_gsisu = (allyooyksa_d_or_g == "1") ? "gsisup" : ("gsisup" + ayear);

			// Grades are read in pairs: 1–2, 3–4 and 5–6.
			String ayearr = "('1', '2')";
			if (ayear == "3" || ayear == "4") ayearr = "('3', '4')";
			else if (ayear == "5" || ayear == "6") ayearr = "('5', '6')";

			string[] subjOn = inicls.IniControl.getIni(".\\orid.ini", "yeargun", ayear).Split(',');
			string[] subjOr = inicls.IniControl.getIni(".\\orid.ini", "subjlong", ayear).Split(',');


			List<string> List_subjOr = new List<string>(subjOr);


			// The subjlong entry must list at least as many items as the largest index
			// get_gun_index returns: 6 entries for grades 1 and 2, 8 for the others.
			int[] results = new int[subjOr.Length];

			command = new OleDbCommand("Select gsisuin, gsub From " + table_gsisu + " where gyear in " + ayearr + " order by gnum", Conn_g);
			drr = command.ExecuteReader();
			while (drr.Read())
			{
				int iarr = get_gun_index(drr[1].ToString(), ayear);

				int sum = results[iarr] + drr.GetInt32(0);

				results[iarr] = sum;

			}
			drr.Close();
			return results;
		}

		/// <summary>
		/// Maps a subject to a slot by its first character, using one table for grades 1 and 2 and
		/// another for the rest. Any unmatched character returns 0, so such rows are added to the
		/// first slot.
		/// </summary>
		public int get_gun_index(string subj, string ayearr)
		{
			string ch = subj[0].ToString();
			if (ayearr == "1" || ayearr == "2")
			{
				if (ch == "국") return 0;
				else if (ch == "수") return 1;
				else if (ch == "바") return 2;
				else if (ch == "슬") return 3;
				else if (ch == "즐") return 4;
				else if (ch == "창") return 5;
			}
			else
			{
				if (ch == "국") return 0;
				else if (ch == "사" || ch == "도") return 1;
				else if (ch == "수") return 2;
				else if (ch == "과" || ch == "실") return 3;
				else if (ch == "체") return 4;
				else if (ch == "예" || ch == "음" || ch == "미") return 5;
				else if (ch == "영") return 6;
				else if (ch == "창") return 7;
			}

			return 0;
		}

		public int get_korea_anjunsisu(string ayear, OleDbConnection Conn_g)
		{
			int resu = 0;
			OleDbCommand command = new OleDbCommand("Select gsisu From gijunsisu Where subj = '안' and hak = ?", Conn_g);
			command.Parameters.AddWithValue("@hak", ayear);

			OleDbDataReader drr = command.ExecuteReader();
			while (drr.Read())
			{
				resu = int.Parse(drr[0].ToString());
			}
			drr.Close();
			return resu;
		}

		/// <summary>
		/// Reads y1 to y4 of the sno 5 row in changche_d{ayear}, adding four values per matching
		/// row. hap is their total. With no rows the list is empty and hap is 0, and int.Parse
		/// throws on non-numeric text.
		/// </summary>
		public List<int> get_school_anjunsisu_hakgi(string ayear, out int hap, OleDbConnection Conn_g)
		{
			List<int> results = new List<int>();

			OleDbCommand command = new OleDbCommand("Select y1, y2, y3, y4 From changche_d" + ayear + " Where sno = 5", Conn_g);

			OleDbDataReader drr = command.ExecuteReader();
			while (drr.Read())
			{
				results.Add(int.Parse(drr[0].ToString()));
				results.Add(int.Parse(drr[1].ToString()));
				results.Add(int.Parse(drr[2].ToString()));
				results.Add(int.Parse(drr[3].ToString()));
			}
			drr.Close();

			hap = 0;
			foreach (int i in results)
			{
				hap = hap + i;
			}

			return results;
		}

		/// <summary>
		/// Overload chain: add_hakja defaults to false. Without ayear, the year comes from the
		/// usd.ini login section, and without a connection, year_table.mdb is opened.
		/// </summary>
		public int[][] load_subj_psisu_hak_year()
		{
			return load_subj_psisu_hak_year(false);
		}

		public int[][] load_subj_psisu_hak_year(string ayear)
		{
			return load_subj_psisu_hak_year(ayear, false);
		}

		public int[][] load_subj_psisu_hak_year(string ayear, OleDbConnection Conn)
		{
			return load_subj_psisu_hak_year(ayear, Conn, false);
		}

		public int[][] load_subj_psisu_hak_year(bool add_hakja)
		{
			string ayear = inicls.IniControl.getIni(".\\usd.ini", "login", "ayear");
			return load_subj_psisu_hak_year(ayear, add_hakja);
		}


		/// <summary>
		/// Opens year_table.mdb, runs the full overload and closes the connection.
		/// </summary>
		public int[][] load_subj_psisu_hak_year(string ayear, bool add_hakja)
		{
			OleDbConnection conn_t = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=year_table.mdb");
			conn_t.Open();
			int[][] subjPsisu_hakYear = load_subj_psisu_hak_year(ayear, conn_t, add_hakja);
			conn_t.Close();

			return subjPsisu_hakYear;
		}

		/// <summary>
		/// Counts year_table rows per subject for the subjects listed under orid.ini subj for
		/// ayear, plus A and B when add_hakja is true. Rows with ano below discCode go to the first
		/// array and the rest to the second, and the third array holds their sum.
		/// </summary>
		public int[][] load_subj_psisu_hak_year(string ayear, OleDbConnection Conn, bool add_hakja)
		{
			string subjOr = inicls.IniControl.getIni(".\\orid.ini", "subj", ayear);

			if (add_hakja)
			{
				subjOr += ",A,B";
			}

			string[] asubj = subjOr.Split(',');

			int subj_len = asubj.Length;

			//재량포함 인식용 리스트
			List<string> List_subjOr = new List<string>(asubj);

			//재량포함인 과목만큼 배열만들기 : 조회년도 ,1학년 , 2학년.
			int[] sisu_hak_yearTot = new int[subj_len];
			//조회년도의 학점수의 학기별 수합
			int[] sisu_hak_yearTot_mad = new int[subj_len];
			//학기별 학년도 수의 수합
			int[] sisu_hak_yearTot_all = new int[subj_len];
			//조회년도 수의 수합*(1,2)학년


			#region 조회년도 교과별 학점수 확인


			OleDbCommand command = new OleDbCommand("Select st2 From time_table where u1 = '2'", Conn);
			OleDbDataReader drr = command.ExecuteReader();
			drr.Read();
			// The threshold is the st2 value of the first time_table row with u1 '2', and it must
			// parse as an integer.
			int discCode = int.Parse(drr[0].ToString());
			drr.Close();

			// Only rows with ailsu '1', '4' or '5' and a non-empty asubj are counted.
			command = new OleDbCommand("Select asubj From year_table Where ailsu in ('1', '4', '5') and asubj <> '' and ano < " + discCode.ToString(), Conn);
			drr = command.ExecuteReader();
			while (drr.Read())
			{
				int inde = List_subjOr.IndexOf(drr[0].ToString());
				if (inde != -1)
				{
					// Example: with subj "국,수,창", two '수' rows below the threshold make
					// sisu_hak_yearTot [0,2,0].
					sisu_hak_yearTot[inde] = sisu_hak_yearTot[inde] + 1;
				}
				else
				{
					string peop = drr[0].ToString();
					if (peop == "자" || peop == "동" || peop == "봉" || peop == "진")
					{
						// '자', '동', '봉' and '진' rows are counted in the "창" slot, so "창" must
						// appear in the configured list. Any other unlisted subject is ignored.
						sisu_hak_yearTot[List_subjOr.IndexOf("창")] = sisu_hak_yearTot[List_subjOr.IndexOf("창")] + 1;
					}
				}
			}
			drr.Close();


			command = new OleDbCommand("Select asubj From year_table Where ailsu in ('1', '4', '5') and asubj <> '' and ano >= " + discCode.ToString(), Conn);
			drr = command.ExecuteReader();
			while (drr.Read())
			{
				int inde = List_subjOr.IndexOf(drr[0].ToString());
				if (inde != -1)
				{
					sisu_hak_yearTot_mad[inde] = sisu_hak_yearTot_mad[inde] + 1;
				}
				else
				{
					string peop = drr[0].ToString();
					if (peop == "자" || peop == "동" || peop == "봉" || peop == "진")
					{
						sisu_hak_yearTot_mad[List_subjOr.IndexOf("창")] = sisu_hak_yearTot_mad[List_subjOr.IndexOf("창")] + 1;
					}
				}
			}
			drr.Close();

			// Each subject's total covers rows on both sides of the threshold.
			for (int i = 0; i < sisu_hak_yearTot_all.Length; i++)
			{
				sisu_hak_yearTot_all[i] = sisu_hak_yearTot[i] + sisu_hak_yearTot_mad[i];
			}

			#endregion

			return new int[][] 
		{
			sisu_hak_yearTot,
			sisu_hak_yearTot_mad,
			sisu_hak_yearTot_all
		};
		}

		/// <summary>
		/// Without ayear, the year comes from the usd.ini login section.
		/// </summary>
		public int[][] load_hakja_psisu_hak_year()
		{
			string ayear = inicls.IniControl.getIni(".\\usd.ini", "login", "ayear");
			return load_hakja_psisu_hak_year(ayear);
		}

		/// <summary>
		/// Opens year_table.mdb, runs the connection overload and closes the connection.
		/// </summary>
		public int[][] load_hakja_psisu_hak_year(string ayear)
		{
			OleDbConnection conn_t = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=year_table.mdb");
			conn_t.Open();
			int[][] hakjaPsisu_hakYear = load_hakja_psisu_hak_year(ayear, conn_t);
			conn_t.Close();

			return hakjaPsisu_hakYear;
		}

		/// <summary>
		/// Uses the same threshold split as load_subj_psisu_hak_year, but only for A (index 0) and
		/// B (index 1). The query already keeps only those two values.
		/// </summary>
		public int[][] load_hakja_psisu_hak_year(string ayear, OleDbConnection Conn)
		{
			string subjOr = "A,B";

			string[] asubj = subjOr.Split(',');

			int subj_len = asubj.Length;

			//재량포함 인식용 리스트
			List<string> List_subjOr = new List<string>(asubj);

			//재량포함인 과목만큼 배열만들기 : 조회년도 ,1학년 , 2학년.
			int[] sisu_hak_yearTot = new int[subj_len];
			//조회년도의 학점수의 학기별 수합
			int[] sisu_hak_yearTot_mad = new int[subj_len];
			//학기별 학년도 수의 수합
			int[] sisu_hak_yearTot_all = new int[subj_len];
			//조회년도 수의 수합*(1,2)학년


			#region 조회년도 교과별 학점수 확인


			OleDbCommand command = new OleDbCommand("Select st2 From time_table where u1 = '2'", Conn);
			OleDbDataReader drr = command.ExecuteReader();
			drr.Read();
			int discCode = int.Parse(drr[0].ToString());
			drr.Close();

			// Rows before the threshold go to sisu_hak_yearTot.
			command = new OleDbCommand("Select asubj From year_table Where ailsu in ('1', '4', '5') and asubj in ('A', 'B') and ano < " + discCode.ToString(), Conn);
			drr = command.ExecuteReader();
			while (drr.Read())
			{
				int inde = List_subjOr.IndexOf(drr[0].ToString());
				if (inde != -1)
				{
					sisu_hak_yearTot[inde] = sisu_hak_yearTot[inde] + 1;
				}
			}
			drr.Close();


			// Rows at or after the threshold go to sisu_hak_yearTot_mad.
			command = new OleDbCommand("Select asubj From year_table Where ailsu in ('1', '4', '5') and asubj in ('A', 'B') and ano >= " + discCode.ToString(), Conn);
			drr = command.ExecuteReader();
			while (drr.Read())
			{
				int inde = List_subjOr.IndexOf(drr[0].ToString());
				if (inde != -1)
				{
					sisu_hak_yearTot_mad[inde] = sisu_hak_yearTot_mad[inde] + 1;
				}
			}
			drr.Close();

			for (int i = 0; i < sisu_hak_yearTot_all.Length; i++)
			{
				sisu_hak_yearTot_all[i] = sisu_hak_yearTot[i] + sisu_hak_yearTot_mad[i];
			}

			#endregion

			return new int[][] 
		{
			sisu_hak_yearTot,
			sisu_hak_yearTot_mad,
			sisu_hak_yearTot_all
		};
		}

		/// <summary>
		/// These three overloads follow the same no-year, year and year-plus-connection pattern.
		/// Each passes "4" as the last argument to get_subj_psisu_hak_year.
		/// </summary>
		public int[][] get_subj_subjhangsasisu_hak_year()
		{
			return get_subj_psisu_hak_year("4");
		}

		public int[][] get_subj_subjhangsasisu_hak_year(string ayear)
		{
			return get_subj_psisu_hak_year(ayear, "4");
		}

		public int[][] get_subj_subjhangsasisu_hak_year(string ayear, OleDbConnection Conn)
		{
			return get_subj_psisu_hak_year(ayear, Conn, "4");
		}
        #endregion
    }
}
