/*
 * Builds weekly class-hour tables for a school year and counts event subjects per year code,
 * reading Jet OLE DB databases through caller-supplied or self-opened connections. get_yuil_sisu
 * finds the start, split and end numbers of the year, either from sm_md tables or from a separate
 * year_table database. For every week of the two semesters it produces a row of six weekday values
 * plus their sum, and it also accumulates running totals for each semester and for the whole year.
 * get_hangsa_info reads huhangsa event rows on either side of the abase '4' split number and fills
 * per-semester dictionaries with them. It also tallies subject occurrences into 20-slot counters
 * for each of six year codes. The conv_* helpers collapse parallel value lists into one display
 * string per cell, and get_bobanghakilsu derives a day count from basesmmd and an ini flag.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using System.Data.OleDb;

using dravalio.schoolmaster.inicls;
using dravalio.schoolmaster.sm_main;


namespace dravalio.schoolmaster.g_siilsu_get{
    public partial class Form1:Form{

        /// <summary>
        /// Reads the basemd value of abase '5', keeping the last row read. If that value is "2.28"
        /// or "2.29" it returns 0. Otherwise it subtracts the baseno of abase '7' from the year
        /// length. Example: baseno 200 in a 365-day year gives 165. With no abase '7' row, st stays
        /// -1 and the result is 366 or 367.
        /// </summary>
        private int get_bobanghakilsu(OleDbConnection Connsmmd){
            string asijk5 = "";
            OleDbCommand cmd = new OleDbCommand("Select basemd From basesmmd where abase = '5'", Connsmmd);
            OleDbDataReader dr = cmd.ExecuteReader();
            while (dr.Read()) {
                asijk5 = dr[0].ToString();
            }
            dr.Close();
            if (asijk5 == "2.28" || asijk5 == "2.29") {
                return 0;
            }

            int st = -1;
            cmd = new OleDbCommand("Select baseno From basesmmd where abase = '7'", Connsmmd);
            dr = cmd.ExecuteReader();
            while (dr.Read()) {
                st = int.Parse(dr[0].ToString());
            }
            dr.Close();

            // The year length becomes 366 only when inis.ini has yun set to "1" under the ayear
            // section. Any other value, including a missing key, keeps 365.
            int allhakdoltime = 365;
            if (IniControl.getIni(".\\inis.ini", "ayear", "yun") == "1")
            {
                allhakdoltime = 366;
            }

            return (allhakdoltime - st);
        }

        /// <summary>
        /// Takes groups of parallel lists and returns one string per position. Each result is the
        /// shared value when all parallel entries match, or the comma-joined values otherwise. The
        /// result has only two groups, sized from input groups 0 and 1.
        /// </summary>
        public List<string>[][] conv_hakyun_sameilsu(List<string>[][][] w_ilsu_sisu) {
            List<string>[] wsiltest1 = new List<string>[w_ilsu_sisu[0].Length];
            for (int j = 0; j < wsiltest1.Length; j++) {
                List<string> ss = new List<string>();
                wsiltest1[j] = ss;
            }
            List<string>[] wsiltest2 = new List<string>[w_ilsu_sisu[1].Length];
            for (int j = 0; j < wsiltest2.Length; j++) {
                List<string> ss = new List<string>();
                wsiltest2[j] = ss;
            }
            List<string>[][] wsiltest = new List<string>[][] { wsiltest1, wsiltest2 };

            // Every inner list at [i][j][k2] must hold at least as many items as the list at k2 =
            // 0, because that list's Count drives k. A shorter list throws an index error.
            for (int i = 0; i < w_ilsu_sisu.Length; i++) {
                for (int j = 0; j < w_ilsu_sisu[i].Length; j++) {

                    for (int k = 0; k < w_ilsu_sisu[i][j][0].Count; k++) {
                        string allconnect = "";
                        // Joins the k-th item of each parallel list. Example: lists holding "3",
                        // "4" and "3" at position k give "3,4,3".
                        for (int k2 = 0; k2 < w_ilsu_sisu[i][j].Length; k2++) {
                            allconnect += (w_ilsu_sisu[i][j][k2][k] + ",");
                        }

                        allconnect = allconnect.TrimEnd(',');

                        bool issame = true;
                        string[] arestr = allconnect.Split(',');
                        if (arestr.Length == 0) {
                            continue;
                        }
                        string restr0 = arestr[0];
                        foreach (string s in arestr) {
                            if (restr0 != s) {
                                issame = false;
                                break;
                            }
                        }

                        // Matching values collapse to one. Example: "3,3,3" stores "3", while
                        // "3,4,3" stays whole.
                        if (issame) {
                            wsiltest[i][j].Add(restr0);
                        } else {
                            wsiltest[i][j].Add(allconnect);
                        }
                    }

                }
            }

            return wsiltest;

        }

        /// <summary>
        /// Works like conv_hakyun_sameilsu, but on integer arrays with three groups and no position
        /// dimension. Each [i][j] array becomes exactly one string. Example: {2,2,2} becomes "2",
        /// and {2,3,2} becomes "2,3,2".
        /// </summary>
        public List<string>[][] conv_ilsu_sisu_hap(int[][][] ilsu_sisu_hap) {
            List<string>[] wsiltest1 = new List<string>[ilsu_sisu_hap[0].Length];
            for (int j = 0; j < wsiltest1.Length; j++) {
                List<string> ss = new List<string>();
                wsiltest1[j] = ss;
            }
            List<string>[] wsiltest2 = new List<string>[ilsu_sisu_hap[1].Length];
            for (int j = 0; j < wsiltest2.Length; j++) {
                List<string> ss = new List<string>();
                wsiltest2[j] = ss;
            }
            List<string>[] wsiltest3 = new List<string>[ilsu_sisu_hap[2].Length];
            for (int j = 0; j < wsiltest3.Length; j++) {
                List<string> ss = new List<string>();
                wsiltest3[j] = ss;
            }
            List<string>[][] wsiltest = new List<string>[][] { wsiltest1, wsiltest2, wsiltest3 };

            for (int i = 0; i < ilsu_sisu_hap.Length; i++) {
                for (int j = 0; j < ilsu_sisu_hap[i].Length; j++) {

                    string allconnect = "";
                    for (int k2 = 0; k2 < ilsu_sisu_hap[i][j].Length; k2++) {
                        allconnect += (ilsu_sisu_hap[i][j][k2].ToString() + ",");
                    }

                    allconnect = allconnect.TrimEnd(',');

                    bool issame = true;
                    string[] arestr = allconnect.Split(',');
                    if (arestr.Length == 0) {
                        continue;
                    }
                    string restr0 = arestr[0].ToString();
                    foreach (string s in arestr) {
                        if (restr0 != s) {
                            issame = false;
                            break;
                        }
                    }

                    if (issame) {
                        wsiltest[i][j].Add(restr0);
                    } else {
                        wsiltest[i][j].Add(allconnect);
                    }
                }
            }

            return wsiltest;

        }
        
        /// <summary>
        /// When fromsmmd is true, everything is read through Connmd and the year-table connection
        /// is passed as null. Otherwise this overload opens year_table.mdb from the working
        /// directory for the duration of the call and closes it afterwards.
        /// </summary>
        public List<string>[] get_yuil_sisu(string ayear,bool fromsmmd, OleDbConnection Connmd){
            if (fromsmmd){
                return get_yuil_sisu(ayear, fromsmmd, Connmd, null);
            }
            OleDbConnection Conny = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=year_table.mdb");
            Conny.Open();
            List<string>[] retstr = get_yuil_sisu(ayear, fromsmmd, Connmd, Conny);
            Conny.Close();
            return retstr;
        }


        /// <summary>
        /// Returns three lists. The first holds one row per first-semester week and the second one
        /// row per second-semester week. The third holds three total rows: first semester, second
        /// semester and both combined. Each week row has six weekday values, each followed by "も",
        /// then the weekly sum. Example: day values 5, 6, empty, 0, 5, 4 give "5も6もも0も5も4も20". A
        /// day that no record matched stays empty.
        /// </summary>
        public List<string>[] get_yuil_sisu(string ayear, bool fromsmmd, OleDbConnection Connmd, OleDbConnection Conny) {
            List<string> ptable = new List<string>(30);
            List<string> ttable = new List<string>(30);
            List<string> alltable = new List<string>(30);


            // Each accumulator has seven slots. Slots 0 to 5 are the weekdays, and slot 6 holds
            // the running total of the weekly sums.
            int[] pweeksisuhap = new int[7];
            int[] tweeksisuhap = new int[7];
            int[] allweeksisuhap = new int[7];

            List<string>[] weeknohakgi;
            List<string>[] weeknohaksa;
            List<string>[] weeknogigan;
            List<string>[] weeklygigan;
            // weeklygigan[0] and weeklygigan[1] supply the week keys iterated below for the first
            // and second semester. The other three outputs are not used here.
            month_week_gigan_per_hakgi(out weeknohakgi,out weeknohaksa,out weeknogigan,out weeklygigan, Connmd);

            if (fromsmmd){
                string psijk0 = "";
                string psijk1 = "";
                string psijk7 = "";
                int h1hakgiEnd = 0;
                List<string> psonohuksa = new List<string>(200);
                List<string> plastilsonohaksa = new List<string>(200);
                List<string> scydanmd = new List<string>(200);
                List<string> sngdanilsu = new List<string>(200);
                List<string> hansimal = new List<string>();
                List<string> hansihu = new List<string>();
                List<string> scyhunomd = new List<string>(200);
                List<string> scyhuchasi = new List<string>(200);

                if (fromsmmd) {
                    // aj holds the baseno values for the start, semester split and end. psijk7
                    // must be numeric, because int.Parse throws on an empty string when the abase
                    // row is missing.
                    string[] aj = get_sijk_end_mdno(ayear, Connmd);
                    psijk0 = aj[0];
                    psijk1 = aj[1];
                    psijk7 = aj[2];
                    h1hakgiEnd = int.Parse(psijk7);

                    // psonohuksa collects the md values whose weekday is forced to "0". It gathers
                    // them from three sources: huhangsa rows of the listed huha codes flagged for
                    // this year, sm_md_haksa rows with bcolor 8 to 13, and every sm_md_haksa day
                    // numbered past the end value.
                    OleDbCommand cmdyh = new OleDbCommand("Select shmd From huhangsa Where huha in ('0', '31', '50', '3', '7') and y" + ayear + " = '1'", Connmd);
                    OleDbDataReader drh = cmdyh.ExecuteReader();

                    while (drh.Read()) {
                        psonohuksa.Add(drh[0].ToString());
                    }
                    drh.Close();

                    cmdyh = new OleDbCommand("Select amd From sm_md_haksa Where bcolor in ('8', '9', '10', '11', '12', '13')", Connmd);
                    drh = cmdyh.ExecuteReader();
                    while (drh.Read()) {
                        psonohuksa.Add(drh[0].ToString());
                    }
                    drh.Close();

                    OleDbCommand cmda = new OleDbCommand("Select amd From sm_md_haksa Where mdno > ?", Connmd);
                    cmda.Parameters.AddWithValue("@mdno", h1hakgiEnd);
                    drh = cmda.ExecuteReader();
                    while (drh.Read()) {
                        psonohuksa.Add(drh[0].ToString());
                    }
                    drh.Close();

                    cmdyh = new OleDbCommand("Select shmd From huhangsa Where huha = '6' and y" + ayear + " = '1'", Connmd);
                    drh = cmdyh.ExecuteReader();
                    while (drh.Read()) {
                        plastilsonohaksa.Add(drh[0].ToString());
                    }
                    drh.Close();


                    // For each dan day, the hour count is the number of comma-separated items in
                    // chasi. Example: "1,2,4" gives "3". An empty chasi still counts as 1, because
                    // Split returns one element.
                    cmdyh = new OleDbCommand("Select md, chasi From dan Where y" + ayear + " = '1'", Connmd);
                    drh = cmdyh.ExecuteReader();
                    while (drh.Read()) {
                        scydanmd.Add(drh[0].ToString());
                        sngdanilsu.Add(((drh[1].ToString()).Split(',')).Length.ToString());
                    }
                    drh.Close();

                    // The yuiltime rows give default hours for the six weekdays. Rows with hakgi
                    // "1" go to hansimal and all others to hansihu. Each row appends six entries,
                    // so indexes 0 to 5 always read the first matching row.
                    cmdyh = new OleDbCommand("Select y1, y2, y3, y4, y5, y6, hakgi From yuiltime Where ayear = ?", Connmd);
                    cmdyh.Parameters.AddWithValue("@ayear", int.Parse(ayear));
                    drh = cmdyh.ExecuteReader();
                    while (drh.Read()) {
                        if (drh[6].ToString() == "1") {
                            for (int x = 0; x < 6; x++) {
                                hansimal.Add(drh[x].ToString());
                            }
                        } else {
                            for (int x = 0; x < 6; x++) {
                                hansihu.Add(drh[x].ToString());
                            }
                        }
                    }
                    drh.Close();

                    cmdyh = new OleDbCommand("Select shmd, huchasi, yuil, huno From huhangsa Where huha = '4' and y" + ayear + " = '1'", Connmd);
                    drh = cmdyh.ExecuteReader();
                    while (drh.Read()) {
                        string mdnosisuh = drh[0].ToString();
                        // Only huhangsa '4' days that are not already in dan are recorded. This
                        // gives dan hours priority for the same md.
                        if (!scydanmd.Contains(mdnosisuh)) {
                            scyhunomd.Add(mdnosisuh);
                            int yuilindex = get_yuilidx(drh[2].ToString());
                            // The semester is decided by comparing huno against the semester split
                            // mdno: values below psijk1 are semester 1, all others semester 2.
                            string hnogigan = get_hakgi_mdno(drh[3].ToString(), int.Parse(psijk1));
                            string qw = "";
                            if (hnogigan == "1") {
                                if (yuilindex < hansimal.Count) {
                                    qw = hansimal[yuilindex];
                                }
                            } else {
                                if (yuilindex < hansihu.Count) {
                                    qw = hansihu[yuilindex];
                                }
                            }
                            // The stored hour count is the default count for that weekday and
                            // semester, merged with the row's huchasi period list by get_sigan.
                            scyhuchasi.Add(get_sigan(drh[1].ToString(), qw));
                        }
                    }
                    drh.Close();
                }


                // The first semester covers mdno from psijk0 up to, but not including, psijk1.
                // Rows whose ay is '일' are excluded, so only indexes 0 to 5 from get_yuilidx land
                // in the six-slot wdn.
                foreach (string s in weeklygigan[0]) {
                    string[] wdn = new string[] { "", "", "", "", "", "" };
                    OleDbCommand cmdmd2 = new OleDbCommand("Select amd, ay From sm_md_haksa Where atweek = ?" +
                        " and mdno >= ? and mdno < ? and ay <> '일' order by mdno", Connmd);
                    cmdmd2.Parameters.AddWithValue("@atweek", s);
                    cmdmd2.Parameters.AddWithValue("@mdnofrom", int.Parse(psijk0));
                    cmdmd2.Parameters.AddWithValue("@mdnoto", int.Parse(psijk1));
                    OleDbDataReader drmd2 = cmdmd2.ExecuteReader();

                    while (drmd2.Read()) {
                        string tmdno = drmd2[0].ToString();
                        int yuilindex = get_yuilidx(drmd2[1].ToString());

                        // The checks run in a fixed priority order: forced-zero lists, then dan
                        // hour counts, then huhangsa '4' counts, and finally the semester's
                        // weekday default. Only the first match applies.
                        if (psonohuksa.Contains(tmdno)) {
                            wdn[yuilindex] = "0";
                        } else if (plastilsonohaksa.Contains(tmdno)) {
                            wdn[yuilindex] = "0";
                        } else {
                            int xv = scydanmd.IndexOf(tmdno);
                            if (xv != -1) {
                                wdn[yuilindex] = sngdanilsu[xv];
                            }

                            if (xv == -1) {
                                xv = scyhunomd.IndexOf(tmdno);
                                if (xv != -1) {
                                    wdn[yuilindex] = scyhuchasi[xv];
                                }
                            }
                            if (xv == -1) {
                                // The fallback reads hansimal by weekday index. This needs a
                                // semester-1 yuiltime row for the year, or the list is empty and
                                // indexing throws.
                                wdn[yuilindex] = hansimal[yuilindex];
                            }
                        }

                    }
                    drmd2.Close();

                    string restr2 = "";
                    foreach (string ss in wdn) {
                        restr2 += (ss + "も");
                    }
                    int hap = get_yuilsisuhap(wdn);
                    restr2 += hap.ToString();

                    ptable.Add(restr2);

                    for (int i = 0; i < wdn.Length; i++) {//주 수업시수의 누계
                        if (wdn[i] != "") {
                            pweeksisuhap[i] += int.Parse(wdn[i]);
                        }
                    }
                    // wdn.Length is 6, so the weekly sum goes into the seventh accumulator slot.
                    pweeksisuhap[wdn.Length] += hap;
                }


                // The second semester runs from psijk1 through psijk7 inclusive. Together with the
                // first loop's exclusive upper bound, the split day therefore falls in exactly one
                // semester.
                foreach (string s in weeklygigan[1]) {
                    string[] wdn = new string[] { "", "", "", "", "", "" };
                    OleDbCommand cmdmd2 = new OleDbCommand("Select amd, ay From sm_md_haksa Where atweek = ?" +
                        " and mdno >= ? and mdno <= ? and ay <> '일' order by mdno", Connmd);
                    cmdmd2.Parameters.AddWithValue("@atweek", s);
                    cmdmd2.Parameters.AddWithValue("@mdnofrom", int.Parse(psijk1));
                    cmdmd2.Parameters.AddWithValue("@mdnoto", int.Parse(psijk7));
                    OleDbDataReader drmd2 = cmdmd2.ExecuteReader();

                    while (drmd2.Read()) {
                        string tmdno = drmd2[0].ToString();
                        int yuilindex = get_yuilidx(drmd2[1].ToString());


                        if (psonohuksa.Contains(tmdno)) {
                            wdn[yuilindex] = "0";
                        } else if (plastilsonohaksa.Contains(tmdno)) {
                            wdn[yuilindex] = "0";
                        } else {
                            int xv = scydanmd.IndexOf(tmdno);
                            if (xv != -1) {
                                wdn[yuilindex] = sngdanilsu[xv];
                            }

                            if (xv == -1) {
                                xv = scyhunomd.IndexOf(tmdno);
                                if (xv != -1) {
                                    wdn[yuilindex] = scyhuchasi[xv];
                                }
                            }

                            if (xv == -1) {
                                // The second semester falls back to the hansihu defaults, which
                                // are the yuiltime rows whose hakgi is not "1".
                                wdn[yuilindex] = hansihu[yuilindex];
                            }
                        }
                    }
                    drmd2.Close();

                    string restr2 = "";
                    foreach (string ss in wdn) {
                        restr2 += (ss + "も");
                    }

                    int hap = get_yuilsisuhap(wdn);
                    restr2 += hap.ToString();

                    ttable.Add(restr2);

                    for (int i = 0; i < wdn.Length; i++) {//주 수업시수의 누계
                        if (wdn[i] != "") {
                            tweeksisuhap[i] += int.Parse(wdn[i]);
                        }
                    }
                    tweeksisuhap[wdn.Length] += hap;
                }

            } else {

                string psijk0 = "";
                string psijk1 = "";
                string psijk7 = "";
                // In this branch the three boundaries are ano numbers in year_table, not mdno
                // values. get_sijk_end_ano already replaces an empty start with "1".
                string[] aj = get_sijk_end_ano(ayear, Connmd, Conny);
                psijk0 = aj[0];
                psijk1 = aj[1];
                psijk7 = aj[2];

                if (psijk0 == "") {
                    psijk0 = "1";
                }

                foreach (string s in weeklygigan[0]) {

                    int[] wdn = new int[6];
                    string[] wdn2 = new string[] { "", "", "", "", "", "" };

                    OleDbCommand cmdmd2 = new OleDbCommand("Select aday, ailsu, asubj From year_table Where ano >= ?" +
                        " and ano < ? and aweekt = ?", Conny);
                    cmdmd2.Parameters.AddWithValue("@anofrom", int.Parse(psijk0));
                    cmdmd2.Parameters.AddWithValue("@anoto", int.Parse(psijk1));
                    cmdmd2.Parameters.AddWithValue("@aweekt", s);
                    OleDbDataReader drmd2 = cmdmd2.ExecuteReader();

                    while (drmd2.Read()) {

                        // Despite their names, aday holds the ailsu column, atext holds asubj, and
                        // the weekday index comes from the aday column.
                        string aday = drmd2[1].ToString();
                        string atext = drmd2[2].ToString();
                        int yuilindex = get_yuilidx(drmd2[0].ToString());

                        // A record adds one hour to its weekday only when it has a subject and its
                        // ailsu is "1", "5" or "4". Example: three Monday rows with ailsu "1", "1"
                        // and "2", all with subjects, give Monday 2.
                        if (atext != "") {
                            if (aday == "1" || aday == "5" || aday == "4") {
                                if (yuilindex > -1 && yuilindex < wdn2.Length) {
                                    wdn[yuilindex]++;
                                }
                            }
                        }

                        // wdn2 only marks that a weekday had any row at all. A marked day prints
                        // its count, even 0, and an unmarked day prints empty, which matches the
                        // empty cells of the sm_md branch.
                        if (yuilindex < wdn2.Length) {
                            wdn2[yuilindex] = "0";
                        }
                    }

                    drmd2.Close();

                    string restr2 = "";

                    for (int j = 0; j < wdn.Length; j++) {
                        if (wdn2[j] == "") {
                            restr2 += "も";
                        } else {
                            restr2 += wdn[j].ToString() + "も";
                        }
                    }

                    // This uses the int overload, which is a plain sum of the six counts.
                    int hap = get_yuilsisuhap(wdn);
                    restr2 += hap.ToString();

                    ptable.Add(restr2);

                    for (int j = 0; j < wdn.Length; j++) {//주 수업시수의 누계
                        pweeksisuhap[j] += wdn[j];
                    }
                    pweeksisuhap[wdn.Length] += hap;
                }

                // The second semester again uses an inclusive upper bound at psijk7, starting from
                // the split ano psijk1.
                foreach (string s in weeklygigan[1]) {

                    int[] wdn = new int[6];
                    string[] wdn2 = new string[] { "", "", "", "", "", "" };

                    OleDbCommand cmdmd2 = new OleDbCommand("Select aday, ailsu, asubj From year_table Where ano >= ?" +
                        " and ano <= ? and aweekt = ?", Conny);
                    cmdmd2.Parameters.AddWithValue("@anofrom", int.Parse(psijk1));
                    cmdmd2.Parameters.AddWithValue("@anoto", int.Parse(psijk7));
                    cmdmd2.Parameters.AddWithValue("@aweekt", s);
                    OleDbDataReader drmd2 = cmdmd2.ExecuteReader();

                    while (drmd2.Read()) {

                        string aday = drmd2[1].ToString();
                        string atext = drmd2[2].ToString();
                        int yuilindex = get_yuilidx(drmd2[0].ToString());

                        if (atext != "") {
                            if (aday == "1" || aday == "5" || aday == "4") {
                                if (yuilindex > -1 && yuilindex < wdn2.Length) {
                                    wdn[yuilindex]++;
                                }
                            }
                        }

                        if (yuilindex < wdn2.Length) {
                            wdn2[yuilindex] = "0";
                        }
                    }

                    drmd2.Close();

                    string restr2 = "";

                    for (int j = 0; j < wdn.Length; j++) {
                        if (wdn2[j] == "") {
                            restr2 += "も";
                        } else {
                            restr2 += wdn[j].ToString() + "も";
                        }
                    }

                    int hap = get_yuilsisuhap(wdn);
                    restr2 += hap.ToString();

                    ttable.Add(restr2);

                    for (int j = 0; j < wdn.Length; j++) {//주 수업시수의 누계
                        tweeksisuhap[j] += wdn[j];
                    }
                    tweeksisuhap[wdn.Length] += hap;
                }
            }

            string restr = "";
            string restr3 = "";
            string restr4 = "";
            // Each total string gets seven values, each followed by "も". The Substring calls below
            // remove only the final separator. Example: "30も28も30も29も31も0も148".
            for (int i = 0; i < pweeksisuhap.Length; i++) {
                restr += (pweeksisuhap[i].ToString() + "も");
                restr3 += (tweeksisuhap[i].ToString() + "も");
                allweeksisuhap[i] = pweeksisuhap[i] + tweeksisuhap[i];
                restr4 += (allweeksisuhap[i].ToString() + "も");
            }
            alltable.Add(restr.Substring(0, restr.Length - 1));
            alltable.Add(restr3.Substring(0, restr3.Length - 1));
            alltable.Add(restr4.Substring(0, restr4.Length - 1));

            return new List<string>[] { ptable, ttable, alltable };

        }


        /// <summary>
        /// Returns the baseno values of the start, split and end rows as strings, or empty strings
        /// where a row is missing. For ayear "1", the start comes from abase '8' instead of '1'.
        /// For ayear "6", the end comes from abase '9' instead of '7'. The split always comes from
        /// abase '4'.
        /// </summary>
        private string[] get_sijk_end_mdno(string ayear, OleDbConnection Connmd) {
            string psijk0 = "";
            string psijk1 = "";
            string psijk7 = "";

            string cmdsql = "Select baseno, abase From basesmmd Where abase in ('1', '4', '7')";
            if (ayear == "1") {
                cmdsql = "Select baseno, abase From basesmmd Where abase in ('8', '4', '7')";
            } else if (ayear == "6") {
                cmdsql = "Select baseno, abase From basesmmd Where abase in ('1', '4', '9')";
            }

            OleDbCommand cmdmd = new OleDbCommand(cmdsql, Connmd);
            OleDbDataReader drmd = cmdmd.ExecuteReader();
            while (drmd.Read()) {
                string tbase = drmd[1].ToString();
                if (tbase == "1" || tbase == "8") {
                    psijk0 = drmd[0].ToString();
                } else if (tbase == "4") {
                    psijk1 = drmd[0].ToString();
                } else if (tbase == "7" || tbase == "9") {
                    psijk7 = drmd[0].ToString();
                }
            }
            drmd.Close();

            return new string[] { psijk0, psijk1, psijk7 };
        }

        /// <summary>
        /// Uses the same abase codes as get_sijk_end_mdno, but reads each row's basemd and maps it
        /// to a year_table ano through adate. The start and split are matched with achasi '0' and
        /// the end with achasi '9'. The split row's baseno is kept in psijk4 for the fallback
        /// below.
        /// </summary>
        private string[] get_sijk_end_ano(string ayear, OleDbConnection Connmd, OleDbConnection Conny) {
            string psijk0 = "";
            string psijk1 = "";
            string psijk7 = "";
            string psijk4 = "";
            string cmdsql = "Select basemd, abase, baseno From basesmmd Where abase in ('1', '4', '7')";
            if (ayear == "1") {
                cmdsql = "Select basemd, abase, baseno From basesmmd Where abase in ('8', '4', '7')";
            } else if (ayear == "6") {
                cmdsql = "Select basemd, abase, baseno From basesmmd Where abase in ('1', '4', '9')";
            }
            OleDbCommand cmdmd = new OleDbCommand(cmdsql, Connmd);
            OleDbDataReader drmd = cmdmd.ExecuteReader();
            while (drmd.Read()) {
                string tbase = drmd[1].ToString();
                if (tbase == "1" || tbase == "8") {
                    psijk0 = drmd[0].ToString();
                } else if (tbase == "4") {
                    psijk1 = drmd[0].ToString();
                    psijk4 = drmd[2].ToString();
                } else if (tbase == "7" || tbase == "9") {
                    psijk7 = drmd[0].ToString();
                }
            }
            drmd.Close();

            string gianno = "";
            string gianno2 = "";
            string gianno7 = "";
            cmdsql = "Select ano From year_table Where adate = ? and achasi = '0'";
            OleDbCommand cmdya = new OleDbCommand(cmdsql, Conny);
            cmdya.Parameters.AddWithValue("@adate", psijk0);
            drmd = cmdya.ExecuteReader();
            while (drmd.Read()) {
                gianno = drmd[0].ToString();
            }
            drmd.Close();
            cmdsql = "Select ano From year_table Where adate = ? and achasi = '0'";
            cmdya = new OleDbCommand(cmdsql, Conny);
            cmdya.Parameters.AddWithValue("@adate", psijk1);
            drmd = cmdya.ExecuteReader();
            while (drmd.Read()) {
                gianno2 = drmd[0].ToString();
            }
            drmd.Close();
            cmdsql = "Select ano From year_table Where adate = ? and achasi = '9'";
            cmdya = new OleDbCommand(cmdsql, Conny);
            cmdya.Parameters.AddWithValue("@adate", psijk7);
            drmd = cmdya.ExecuteReader();
            while (drmd.Read()) {
                gianno7 = drmd[0].ToString();
            }
            drmd.Close();

            // A start date that has no year_table match falls back to ano "1".
            if (gianno == "") {
                gianno = "1";
            }

            // If the split date has no year_table row, the split moves to the amd of the sm_md day
            // numbered one after the split's baseno, and the lookup is retried. Example: baseno 95
            // looks up mdno 96. psijk4 must be numeric here or int.Parse throws. The end ano has
            // no fallback and may stay empty.
            if (gianno2 == "") {
                int mdn = int.Parse(psijk4) + 1;
                cmdsql = "Select amd From sm_md Where mdno = " + mdn.ToString();
                cmdmd = new OleDbCommand(cmdsql, Connmd);
                drmd = cmdmd.ExecuteReader();
                while (drmd.Read()) {
                    psijk1 = drmd[0].ToString();
                }
                drmd.Close();

                cmdsql = "Select ano From year_table Where adate = ? and achasi = '0'";
                cmdya = new OleDbCommand(cmdsql, Conny);
                cmdya.Parameters.AddWithValue("@adate", psijk1);
                drmd = cmdya.ExecuteReader();
                while (drmd.Read()) {
                    gianno2 = drmd[0].ToString();
                }
                drmd.Close();
            }


            return new string[] { gianno, gianno2, gianno7 };
        }

        /// <summary>
        /// Maps 월 through 토 to 0 to 5. Any other text, including '일' or an empty string, gives 6,
        /// which is outside the six-slot day arrays used by the callers.
        /// </summary>
        private int get_yuilidx(string a) {
            if (a == "월") {
                return 0;
            } else if (a == "화") {
                return 1;
            } else if (a == "수") {
                return 2;
            } else if (a == "목") {
                return 3;
            } else if (a == "금") {
                return 4;
            } else if (a == "토") {
                return 5;
            } else {
                return 6;
            }
        }

        /// <summary>
        /// Builds the set "0" to "n-1" from the base count n, adds each comma item of chasi not
        /// already in the set, and returns the set size. Example: base "4" and chasi "3,5,6" give
        /// {0,1,2,3,5,6}, so the result is "6". gijuntime must parse as an integer.
        /// </summary>
        private string get_sigan(string chasi, string gijuntime) {
            int sigan = int.Parse(gijuntime);
            List<string> aa = new List<string>(10);
            for (int i = 0; i < sigan; i++) {
                aa.Add(i.ToString());
            }

            string[] cc = chasi.Split(',');
            foreach (string s in cc) {
                if (!aa.Contains(s)) {
                    aa.Add(s);
                }
            }

            int ret = aa.Count;
            return ret.ToString();

        }

        /// <summary>
        /// Example: mdno "120" with split 100 returns "2". Equality also counts as "2".
        /// </summary>
        private string get_hakgi_mdno(string mdno, int st2) {
            if (int.Parse(mdno) < st2) {
                return "1";
            } else {
                return "2";
            }
        }

        /// <summary>
        /// Sums the entries that parse as integers and silently skips empty or non-numeric ones.
        /// Example: {"5", "", "3"} gives 8.
        /// </summary>
        private int get_yuilsisuhap(string[] aa) {
            int sisu = 0;
            foreach (string s in aa) {
                try {
                    sisu += int.Parse(s);
                } catch {
                }
            }
            return sisu;
        }

        private int get_yuilsisuhap(int[] aa) {
            int sisu = 0;
            foreach (int s in aa) {
                try {
                    sisu += s;
                } catch {
                }
            }
            return sisu;
        }

        /// <summary>
        /// Opens sm_md.mdb from the working directory, or from the bin subfolder when printhml.ini
        /// has monh1 set to "1" under printform. It then runs the connection overload and closes
        /// the connection.
        /// </summary>
        public void get_hangsa_info(string syear, int hakgi, out Dictionary<string, string> dic_hang_1hak,
            out Dictionary<string, string> dic_hang_2hak, out string[][] subjj,
            out List<string> syear_subjsisu) {

            string dbp = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=sm_md.mdb";
            if (IniControl.getIni(".\\printhml.ini", "printform", "monh1") == "1") {
                dbp = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=bin\\\\sm_md.mdb";
            }
            OleDbConnection Conn = new OleDbConnection(dbp);
            Conn.Open();
            get_hangsa_info(syear, hakgi, out dic_hang_1hak,
                    out dic_hang_2hak, out subjj, out syear_subjsisu, Conn);
            Conn.Close();
        }

        /// <summary>
        /// Reads huhangsa events with huha '4', '6' or '11'. hakgi 0 reads both semesters, 1 reads
        /// only the first (huno below the split) and 2 reads only the second. Each event is stored
        /// under its semester's dictionary, and its subjects are counted for each year code it
        /// applies to. syear "0" means every year code.
        /// </summary>
        public void get_hangsa_info(string syear, int hakgi, out Dictionary<string, string> dic_hang_1hak,
            out Dictionary<string, string> dic_hang_2hak, out string[][] subjj,
            out List<string> syear_subjsisu, OleDbConnection Conn) {

            dic_hang_1hak = new Dictionary<string, string>();
            dic_hang_2hak = new Dictionary<string, string>();

            int[] allsubjsisu5 = new int[20];
            int[] allsubjsisu6 = new int[20];
            int[] allsubjsisu3 = new int[20];
            int[] allsubjsisu4 = new int[20];
            int[] allsubjsisu1 = new int[20];
            int[] allsubjsisu2 = new int[20];

            int[][] allsubjsisu = new int[][] { allsubjsisu1, allsubjsisu2, allsubjsisu3,
                                        allsubjsisu4, allsubjsisu5, allsubjsisu6 };
            // Each counter array has 20 slots. Index 19 accumulates the total of all counted
            // subjects for that year code.
            int allsisuindex = (allsubjsisu1.Length - 1);

            string[] asubjj1 = new string[] { "", "", "", "", "", "", "", "", "", "", "", "",
                                        "", "", "", "", "", "", "", "" };
            string[] asubjj2 = new string[] { "", "", "", "", "", "", "", "", "", "", "", "",
                                        "", "", "", "", "", "", "", "" };
            string[] asubjj3 = new string[] { "", "", "", "", "", "", "", "", "", "", "", "",
                                        "", "", "", "", "", "", "", "" };
            string[] asubjj4 = new string[] { "", "", "", "", "", "", "", "", "", "", "", "",
                                        "", "", "", "", "", "", "", "" };
            string[] asubjj5 = new string[] { "", "", "", "", "", "", "", "", "", "", "", "",
                                        "", "", "", "", "", "", "", "" };
            string[] asubjj6 = new string[] { "", "", "", "", "", "", "", "", "", "", "", "",
                                        "", "", "", "", "", "", "", "" };
            subjj = new string[][] { asubjj1, asubjj2, asubjj3, asubjj4, asubjj5, asubjj6 };

            syear_subjsisu = new List<string>();

            string hba = "";
            string gtSms = "Select baseno From basesmmd Where abase = '4'";
            OleDbCommand cmdsms = new OleDbCommand(gtSms, Conn);
            OleDbDataReader drsms = cmdsms.ExecuteReader();
            while (drsms.Read()) {
                hba = drsms[0].ToString();
            }
            drsms.Close();

            // Without an abase '4' split number, the method returns early. The dictionaries are
            // then empty, every subjj cell is "", and syear_subjsisu is empty.
            if (hba == "") {
                return;
            }

            if (hakgi == 0 || hakgi == 1) {
                gtSms = "Select huno, huweek, shmd, nayoung, huha, husubj, huchasi, huyear, yuil From huhangsa Where huno < ?" +
                    " and huha in ('4', '6', '11')  order by huno, nayoung, huchasi";
                if (syear != "0") {
                    gtSms = "Select huno, huweek, shmd, nayoung, huha, husubj, huchasi, huyear, yuil " +
                        "From huhangsa Where huno < ?" +
                        " and huha in ('4', '6', '11') and y" + syear + " = '1' order by huno, nayoung, huchasi";
                }

                cmdsms = new OleDbCommand(gtSms, Conn);
                cmdsms.Parameters.AddWithValue("@huno", int.Parse(hba));
                drsms = cmdsms.ExecuteReader();
                while (drsms.Read()) {

                    // The key joins huno, nayoung with spaces removed, shmd, yuil and huweek with
                    // the separator "レ". Rows with equal values therefore share a key.
                    string keystr = drsms[0].ToString() + "レ" + drsms[3].ToString().Replace(" ", "") + "レ" + drsms[2].ToString() + "レ" + drsms[8].ToString()
                                     + "レ" + drsms[1].ToString();
                    // With syear "0", the year codes come from the row's huyear list, and an empty
                    // list means all six codes. Otherwise only the requested code is used, and the
                    // query already filters on its y column.
                    string aysi = syear;
                    if (syear == "0") {
                        aysi = drsms[7].ToString();
                        if (aysi == "") {
                            aysi = "1,2,3,4,5,6";
                        }
                    }

                    foreach (string s2 in aysi.Split(',')) {

                        string hang_subj_names = convert_goju_subj_name(drsms[5].ToString(), s2);

                        string hang_chasi_names = conv_chasi_arrange(hang_subj_names, drsms[6].ToString(), drsms[4].ToString());

                        input_dic_hangsa(dic_hang_1hak, keystr, hang_chasi_names, s2);

                        int hli = get_hakidx(s2);

                        // Each non-empty name in the comma list returned by convert_goju_subj_name
                        // increments that subject's slot and the total slot of the year code's
                        // array.
                        foreach (string s in hang_subj_names.Split(',')) {
                            if (s != "") {
                                allsubjsisu[hli][get_allsubjidx(s)]++;
                                allsubjsisu[hli][allsisuindex]++;
                            }
                        }

                    }

                }
                drsms.Close();
            }
            // The second semester uses huno >= split, so the split value itself belongs to the
            // second semester, mirroring the strict < used for the first.
            if (hakgi == 0 || hakgi == 2) {
                gtSms = "Select huno, huweek, shmd, nayoung, huha, husubj, huchasi, huyear, yuil From huhangsa Where huno >= ?" +
                     " and huha in ('4', '6', '11')  order by huno, nayoung, huchasi";
                if (syear != "0") {
                    gtSms = "Select huno, huweek, shmd, nayoung, huha, husubj, huchasi, huyear, yuil " +
                        "From huhangsa Where huno >= ?" +
                        " and huha in ('4', '6', '11') and y" + syear + " = '1' order by huno, nayoung, huchasi";
                }

                cmdsms = new OleDbCommand(gtSms, Conn);
                cmdsms.Parameters.AddWithValue("@huno", int.Parse(hba));
                drsms = cmdsms.ExecuteReader();
                while (drsms.Read()) {

                    string keystr = drsms[0].ToString() + "レ" + drsms[3].ToString().Replace(" ", "") + "レ" + drsms[2].ToString() + "レ" + drsms[8].ToString()
                                     + "レ" + drsms[1].ToString();
                    string aysi = syear;
                    if (syear == "0") {
                        aysi = drsms[7].ToString();
                        if (aysi == "") {
                            aysi = "1,2,3,4,5,6";
                        }
                    }

                    foreach (string s2 in aysi.Split(',')) {

                        string hang_subj_names = convert_goju_subj_name(drsms[5].ToString(), s2);

                        string hang_chasi_names = conv_chasi_arrange(hang_subj_names, drsms[6].ToString(), drsms[4].ToString());

                        input_dic_hangsa(dic_hang_2hak, keystr, hang_chasi_names, s2);

                        int hli = get_hakidx(s2);

                        foreach (string s in hang_subj_names.Split(',')) {
                            if (s != "") {
                                allsubjsisu[hli][get_allsubjidx(s)]++;
                                allsubjsisu[hli][allsisuindex]++;
                            }
                        }

                    }
                }
                drsms.Close();
            }

            // All 20 counters are copied into subjj as strings, including the total slot.
            for (int k = 0; k < allsubjsisu.Length; k++) {
                for (int i = 0; i < allsubjsisu[k].Length; i++) {
                    subjj[k][i] = allsubjsisu[k][i].ToString();
                }
            }

            // Some subject slots are cleared for each pair of year codes. Codes 1 and 2 clear 1,
            // 2, 4 to 9 and 15. Codes 3 and 4 clear 5 and 10 to 12. Codes 5 and 6 clear 10 to 12.
            // None of the cleared slots appear in the selections below.
            subjj[0][1] = subjj[0][2] = subjj[0][4] = subjj[0][5] =
                subjj[0][6] = subjj[0][7] = subjj[0][8] = subjj[0][9] = subjj[0][15] = "";
            subjj[1][1] = subjj[1][2] = subjj[1][4] = subjj[1][5] =
                subjj[1][6] = subjj[1][7] = subjj[1][8] = subjj[1][9] = subjj[1][15] = "";
            subjj[2][5] = subjj[2][10] = subjj[2][11] = subjj[2][12] = "";
            subjj[3][5] = subjj[3][10] = subjj[3][11] = subjj[3][12] = "";
            subjj[4][10] = subjj[4][11] = subjj[4][12] = "";
            subjj[5][10] = subjj[5][11] = subjj[5][12] = "";

            // For syear 1 to 6, syear_subjsisu receives that code's selected subject slots in a
            // fixed order. Neither slot 18 nor the total slot 19 is ever selected. For syear "0"
            // or any other value the list stays empty.
            if (syear == "1" || syear == "2") {
                int h1 = 0;
                if (syear == "2") { h1 = 1; }
                foreach (int mm in new int[] { 0, 3, 10, 11, 12, 13, 14, 15, 16, 17 }) {
                    syear_subjsisu.Add(subjj[h1][mm]);
                }
            } else if (syear == "3" || syear == "4") {
                int h1 = 2;
                if (syear == "4") { h1 = 3; }
                foreach (int mm in new int[] { 0, 1, 2, 3, 4, 6, 7, 8, 9, 13, 14, 15, 16 }) {
                    syear_subjsisu.Add(subjj[h1][mm]);
                }
            } else if (syear == "5" || syear == "6") {
                int h1 = 4;
                if (syear == "6") { h1 = 5; }
                foreach (int mm in new int[] { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 13, 14, 15, 16 }) {
                    syear_subjsisu.Add(subjj[h1][mm]);
                }
            }


        }


    }
}
