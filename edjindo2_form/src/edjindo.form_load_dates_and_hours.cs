/*
 * Fills the row headers of dataGridView1 with the semester's date-and-period labels, and makes
 * sure the selected subject's progress table has at least as many rows as there are class slots.
 * load_month_day and set_jindo_sisu each branch on isjundam and then on selected_subj ("국@@", "통",
 * or any other) to a matching worker. The workers read year_table and split the semester by
 * comparing ano with st2, a field filled from time_table on first use and reused while it is
 * non-empty. Their results go into shared form state: header cell values, total_datachasi,
 * psisu_tong_hangsa, the jd_month_day/jd_sgno/jd_sgno_h lists, and padded rows written through the
 * ConStr1 connection. edjindo_Load sets ayear, selected_subj and stokk before calling load_data.
 * Smaller helpers colour rows, shift period numbers by one and repair a value in smm.ini.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;


namespace dravalio.schoolmaster.edjindo2_form {
    public sealed partial class edjindo : Form {

        /// <summary>
        /// 지정 테이블이 비어 있으면 학기말 총정리 row를 하나 만든다.
        /// </summary>
        /// <param name="ss">테이블명</param>
        /// <param name="Conn"></param>
        private void fix_sj_mu(string ss, System.Data.OleDb.OleDbConnection Conn) {
            // Runs only outside specialist mode. count(sno2) counts the non-null sno2 values of
            // the whole table named by ss, so any such row, whatever it holds, prevents the
            // insert.
            if (!isjundam) {
                Int32 a1 = (Int32)new System.Data.OleDb.OleDbCommand("Select count(sno2) From " + ss, Conn).ExecuteScalar();

                if (a1 == 0) {
                    // The "통" table also gets ayoung '즐'. Other tables get the same row without
                    // ayoung. In both cases sno is 1 and scs and sct are '1'.
                    if (selected_subj == "통") {
                        int a3 = 1;
                        new System.Data.OleDb.OleDbCommand("insert into " + ss + "(sno, ayoung, sdan, ssub, scs, sct) values(" +
                                    a3.ToString() + ", '즐', '학기말 총정리', '한 학기 동안 배운 내용 총정리하기', '1', '1')", Conn).ExecuteNonQuery();
                    }
                    else {
                        int a3 = 1;
                        new System.Data.OleDb.OleDbCommand("insert into " + ss + "(sno, sdan, ssub, scs, sct) values(" +
                                    a3.ToString() + ", '학기말 총정리', '한 학기 동안 배운 내용 총정리하기', '1', '1')", Conn).ExecuteNonQuery();                                                
                    }
                }
            }
        }

        #region 다시 로딩
        /// <summary>
        /// Saves the first visible row, reloads through load_data, then scrolls back. The setter
        /// throws when the saved index no longer fits the reloaded grid (for example -1 from an
        /// empty grid, or past the new last row). The empty catch then leaves the grid at its
        /// default scroll position.
        /// </summary>
        private void re_load_data() {
            int first_row;
            first_row = dataGridView1.FirstDisplayedScrollingRowIndex;

            load_data();

            try {
                dataGridView1.FirstDisplayedScrollingRowIndex = first_row;
            }
            catch {
            }
        }
        /// <summary>
        /// Same save, reload and restore as the overload above, but it reuses the caller's open
        /// connection through load_data(Conn).
        /// </summary>
        private void re_load_data(System.Data.OleDb.OleDbConnection Conn) {
            int first_row;
            first_row = dataGridView1.FirstDisplayedScrollingRowIndex;

            load_data(Conn);

            try {
                dataGridView1.FirstDisplayedScrollingRowIndex = first_row;
            }
            catch {
            }
        }
        #endregion

        /// <summary>
        /// Exact match on the four codes "자", "동", "봉" and "진". Any other text, including "", gives
        /// false. is_chang_ya below accepts "안" as well.
        /// </summary>
        private bool is_chang_y(string a) {
            if (a == "자" || a == "동" || a == "봉" || a == "진") {
                return true;
            }
            else {
                return false;
            }
        }

        private bool is_chang_ya(string a) {
            if (a == "자" || a == "동" || a == "봉" || a == "진" || a == "안") {
                return true;
            }
            else {
                return false;
            }
        }

        /// <summary>
        /// Maps the five codes to 0–4 in the order checked. Anything else, including "", also
        /// returns 0, so the result alone cannot tell an unknown code from "자".
        /// </summary>
        private int get_changche_youngyuk_idx(string a) {
            if (a == "자") {
                return 0;
            }
            else if (a == "동") {
                return 1;
            }
            else if (a == "봉") {
                return 2;
            }
            else if (a == "진") {
                return 3;
            }
            else if (a == "안") {
                return 4;
            }
            else { return 0; }

        }

        /// <summary>
        /// Only the exact text "동아" is changed to "동아리". Every other value is returned as it is.
        /// </summary>
        private string fix_donga(string a) {
            if (a == "동아") {
                return "동아리";
            }
            return a;
        }

        /// <summary>
        /// Returns baseno from the first row where abase is '4'. The loop breaks after one Read, so
        /// when several rows match, the database's return order decides the result. With no match
        /// the result stays "0". A null column gives "", because DBNull.ToString returns an empty
        /// string.
        /// </summary>
        private string get_st2_mdno_by_smmd(System.Data.OleDb.OleDbConnection Connsmmd) {
            string a = "0";
            System.Data.OleDb.OleDbCommand cmd = new System.Data.OleDb.OleDbCommand("Select baseno From basesmmd Where abase = '4'", Connsmmd);
            System.Data.OleDb.OleDbDataReader reader = cmd.ExecuteReader();
            while (reader.Read()) {
                a = reader[0].ToString();
                break;
            }
            reader.Close();
            return a;
        }

        #region 과목별 셀 특징주기
        /// <summary>
        /// Visits every grid row and paints all of its cells when is_hjg returns a code: "1" gives
        /// SkyBlue, "3" gives PaleGreen, and any other non-empty code ("2") gives Gold. Rows where
        /// is_hjg returns "" keep whatever background they already had.
        /// </summary>
        private void set_jujae_color() {
            string st2,st4, st3;
            int a = 0;

            // This local st2 hides the form field st2 that holds the semester boundary, so that
            // field is not touched here.
            st2 = get_subj_yeargun();
            st4 = st2.Substring(1);

            for (a = 0; a < dataGridView1.Rows.Count; a++) {
                st3 = is_hjg(a);
                if (st3 != "") {
                    Color back_color = Color.Gold;
                    if (st3 == "1") {
                        back_color = Color.SkyBlue;
                    }
                    else if (st3 == "3") {
                        back_color = Color.PaleGreen;
                    }

                    for (int b = 0; b < dataGridView1.ColumnCount; b++) {
                        dataGridView1[b, a].Style.BackColor = back_color;
                    }
                }
            }
        }


        /// <summary>
        /// nae is a '_'-separated list. Only the text before the first '.' of each entry is tested
        /// against haksim_code[subj_yeargun], so "K1.a_K2" tests "K1" and then "K2". The method
        /// returns true at the first hit. Empty parts are skipped. A lookup that throws is caught
        /// and counts as no match, and the loop goes on to the next entry.
        /// </summary>
        private bool is_haksim(string subj_yeargun, string nae) {
            if (nae == "") {
                return false;
            }

            string[] st = nae.Split(new char[] { '_' });

            for (int a = 0; a < st.Length; a++) {
                string st2 = st[a].Split(new char[] { '.' })[0];
                if (st2 != "") {
                    try {
                        if (haksim_code[subj_yeargun].Contains(st2)) {
                            return true;
                        }
                    }
                    catch { }
                }
            }


            return false;
        }
        #endregion



        #region 옛날 코드
        /// <summary>
        /// Appends the grade band to selected_subj. ayear "3" or "4" gives "34", "5" or "6" gives
        /// "56", and anything else, including "1", "2" or "", gives "12". For example,
        /// selected_subj "X" with ayear "5" returns "X56".
        /// </summary>
        private string get_subj_yeargun() {
            string st = "12";
            if (ayear == "3" || ayear == "4") {
                st = "34";
            }
            else if (ayear == "5" || ayear == "6") {
                st = "56";
            }

            return selected_subj + st;

        }

        /// <summary>
        /// An empty a takes the next number from the shared counter. sson is incremented before it
        /// is read, so sson 3 returns "4" and leaves the caller's counter at 4. A non-empty a comes
        /// back unchanged and sson is not touched.
        /// </summary>
        private string conv_4_sgno(string a, ref Int32 sson) {
            if (a == "") {
                sson++;
                return sson.ToString();
            }
            else {
                return a;
            }
        }

        /// <summary>
        /// Looks up anow for the given date and period. The loop reads every match, so the last row
        /// returned wins. When nothing is found or the value is empty, it falls back to the same
        /// counter rule as conv_4_sgno.
        /// </summary>
        private string conv_4_sgno_jd(string mmdd, string chasi, System.Data.OleDb.OleDbConnection Conny, ref Int32 sson) {
            string ss = "";
            System.Data.OleDb.OleDbCommand cm1 = new System.Data.OleDb.OleDbCommand("Select anow From year_table Where adate = ? and achasi = ?", Conny);
            cm1.Parameters.AddWithValue("?", mmdd);
            cm1.Parameters.AddWithValue("?", chasi);
            System.Data.OleDb.OleDbDataReader reader = cm1.ExecuteReader();
            while (reader.Read()) {
                ss = reader[0].ToString();
            }
            reader.Close();
            if (ss == "") {
                sson++;
                return sson.ToString();
            }
            else {
                return ss;
            }
        }

        /// <summary>
        /// Numbers the xcolumn_ano cells 1, 2, 3 … in row order, so afterwards row index a holds
        /// a+1, whatever it held before.
        /// </summary>
        private void set_gridview_sno() {
            int sson = 1;
            for (int a = 0; a < dataGridView1.Rows.Count; a++) {
                dataGridView1[xcolumn_ano, a].Value = sson.ToString();
                sson++;
            }
        }

        /// <summary>
        /// Compares FormattedValue, meaning the displayed text. Any non-empty xcolumn_spi value
        /// decides the result: "h" gives "1" and anything else gives "2". Column_sp1 is checked
        /// only when that cell is empty, and "g" there gives "3". For example, spi "h" with sp1 "g"
        /// gives "1".
        /// </summary>
        private string is_hjg(int i) {
            string s1 = dataGridView1[xcolumn_spi, i].FormattedValue.ToString();
            if (s1 != "") {
                if (s1 == "h") {
                    return "1";
                }
                else {
                    return "2";
                }
            }
            if (dataGridView1["Column_sp1", i].FormattedValue.ToString() == "g") {
                return "3";
            }
            return "";


        }

        /// <summary>
        /// Specialist mode is checked before the subject, so a specialist always takes the
        /// list-based path whatever selected_subj holds. "국@@" and "통" each have their own query,
        /// and every other subject uses the generic code below.
        /// </summary>
        private void load_month_day() {

            if (isjundam) {
                load_month_day_jd();
                return;
            }
            else if(selected_subj == "국@@") {
               load_month_day_guk(); 
               return;
            }
            else if(selected_subj == "통") {
               load_month_day_tong(); 
               return;
            }

            // isnotloading stays false while the headers are rewritten and is set back to true
            // only after the query finishes.
            isnotloading = false;

            if (!stokk)
                return;
            Int32 a;

            // Clears every header first, so rows beyond the number of matching slots show no label
            // left over from an earlier subject or semester.
            for (a = 0; a < dataGridView1.Rows.Count; a++) {
                dataGridView1.Rows[a].HeaderCell.Value = "";
            }

            dataGridView1.TopLeftHeaderCell.Value = "월.일-교시";
            System.Data.OleDb.OleDbConnection Conn;

            Conn = new System.Data.OleDb.OleDbConnection(ConStr);
            Conn.Open();

            // The boundary is read from the first time_table row with u1 = '2'. If no row matches,
            // Read returns false and reading column 0 throws InvalidOperationException.
            if (st2 == "") {
                System.Data.OleDb.OleDbCommand st2_cmd = new System.Data.OleDb.OleDbCommand("Select st2 From time_table Where u1 = '2' ", Conn);
                System.Data.OleDb.OleDbDataReader st2_reader = st2_cmd.ExecuteReader();
                st2_reader.Read();
                st2 = st2_reader[0].ToString();
                st2_reader.Close();
            }

            string hakgi_where;

            // The boundary text is pasted into the SQL. With st2 "120", semester 1 selects "ano <
            // 120" and semester 2 selects "ano >= 120", so every slot falls in exactly one
            // semester.
            if (radioButton_hak1.Checked) {
                hakgi_where = "ano < " + st2;
            }
            else {
                hakgi_where = "ano >= " + st2;
            }


            Int32 row = 0;
            string header = "";
            // Lists the subject's slots with ailsu '1', '5' or '4' in ano order. Each label is
            // fixweek(aweekt), a space, adate, "(aday)-", then the periods shifted by
            // fix_chasi_p1. For example, achasi "0,1" ends the label with "-1,2".
            System.Data.OleDb.OleDbCommand cmd = new System.Data.OleDb.OleDbCommand("Select adate, aday, achasi, ailsu, aweekt From year_table Where (asubj = ?)  and (" + hakgi_where + ") and (ailsu in('1', '5', '4')) order by ano", Conn);
            cmd.Parameters.AddWithValue("?", selected_subj);
            System.Data.OleDb.OleDbDataReader reader = cmd.ExecuteReader();
            while (reader.Read()) {
                // Slots past the grid's last row get no label but are still counted, so
                // total_datachasi is the number of matching slots even when the grid is shorter.
                if (row < dataGridView1.RowCount) {
                    header = fixweek(reader[4].ToString()) + " " + reader[0].ToString() + "(" + reader[1].ToString() + ")-" + fix_chasi_p1(reader[2].ToString());
                    dataGridView1.Rows[row].HeaderCell.Value = header;
                }
                row++;
            }
            reader.Close();


            total_datachasi = row;

            Conn.Close();
            isnotloading = true;
        }

        /// <summary>
        /// Makes no database call. The labels come from jd_month_day, which load_month_day_sgno_jd
        /// must fill first for the current semester and combo selection. total_datachasi is the
        /// full list count, even when the grid has fewer rows.
        /// </summary>
        private void load_month_day_jd() {
            isnotloading = false;

            if (!stokk)
                return;

            for (int a = 0; a < dataGridView1.Rows.Count; a++) {
                dataGridView1.Rows[a].HeaderCell.Value = "";
            }

            dataGridView1.TopLeftHeaderCell.Value = "월.일-교시";
            for (int a = 0; a < jd_month_day.Count; a++) {
                if (a < dataGridView1.RowCount) {
                    dataGridView1.Rows[a].HeaderCell.Value = jd_month_day[a];
                }
            }

            total_datachasi = jd_month_day.Count;
            isnotloading = true;
        }

        /// <summary>
        /// 교과 담임용 변수 셋팅하기, 차시별
        /// </summary>
        private void load_month_day_sgno_jd() {
            // Opens year_table.mdb in the working directory through the Jet 4.0 provider instead
            // of using ConStr, and closes it once the lists are built.
            System.Data.OleDb.OleDbConnection Conny = new System.Data.OleDb.OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=year_table.mdb");
            Conny.Open();

            load_month_day_sgno_jd(Conny);

            Conny.Close();
        }

        /// <summary>
        /// Clears all three lists first, so every call rebuilds them from scratch from the semester
        /// radio button and comboBox1.
        /// </summary>
        private void load_month_day_sgno_jd(System.Data.OleDb.OleDbConnection Conny) {

            jd_month_day.Clear();
            jd_sgno.Clear();
            jd_sgno_h.Clear();


            if (st2 == "") {
                System.Data.OleDb.OleDbCommand st2_cmd = new System.Data.OleDb.OleDbCommand("Select st2 From time_table Where u1 = '2' ", Conny);
                System.Data.OleDb.OleDbDataReader st2_reader = st2_cmd.ExecuteReader();
                st2_reader.Read();
                st2 = st2_reader[0].ToString();
                st2_reader.Close();
            }


            string jd_subj, sql;

            string hakgi_where;

            if (radioButton_hak1.Checked) {
                hakgi_where = "ano < " + st2;
            }
            else {
                hakgi_where = "ano >= " + st2;
            }

            // The search key comes from the combo text, for example "실-가01" for 실과-가-01, or "창-00"
            // for 창체.
            jd_subj = get_jd_sub();
            sql = "Select adate, aday, achasi, anow, asubj, sp3, aweekt From year_table Where (asubj like ? or sp3 like ?) and (" + hakgi_where + ") and (ailsu in('1', '5', '4')) order by ano";


            System.Data.OleDb.OleDbCommand cmd = new System.Data.OleDb.OleDbCommand(sql, Conny);
            // LIKE only narrows the rows. The exact-token check below drops slots where jd_subj
            // appears only as part of a longer entry.
            cmd.Parameters.AddWithValue("?", "%" + jd_subj + "%");
            cmd.Parameters.AddWithValue("?", "%" + jd_subj + "%");


            System.Data.OleDb.OleDbDataReader reader = cmd.ExecuteReader();

            while (reader.Read()) {
                List<string> ls1 = new List<string>(reader[4].ToString().Split(new char[] { 'レ' }));
                List<string> ls2 = new List<string>(reader[5].ToString().Split(new char[] { 'レ' }));

                // asubj and sp3 hold several entries separated by 'レ'. A slot whose sp3 contains
                // jd_subj goes to jd_sgno_h, otherwise to jd_sgno. jd_month_day gets every match, so
                // its count equals the sum of the two lists.
                if (ls1.Contains(jd_subj) || ls2.Contains(jd_subj)) {
                    jd_month_day.Add(fixweek(reader[6].ToString()) + " " + reader[0].ToString() + "(" + reader[1].ToString() + ")-" + fix_chasi_p1(reader[2].ToString()));
                    if (ls2.Contains(jd_subj)) {
                        // anow is kept as text. The list it goes into depends on whether the match
                        // came from sp3. Because jd_month_day takes every match but jd_sgno and
                        // jd_sgno_h each take only part of them, an index in jd_month_day matches
                        // an index in one of those lists only when all matches go to that same
                        // list.
                        jd_sgno_h.Add(reader[3].ToString());
                    }
                    else {
                        jd_sgno.Add(reader[3].ToString());
                    }
                }
            }

            reader.Close();
        }



        /// <summary>
        /// 과목을 사용자 임의의 과목으로 바꿈 예를 들어 실과-가-01 이런식으로 바꿈  
        /// </summary>
        /// <returns></returns>
        private string get_jd_sub() {
            // 창체 is handled on its own. Any other text is split on '-', and the result is the
            // first character of part 0, '-', then parts 1 and 2 joined. Text with fewer than
            // three parts, or with an empty first part, throws IndexOutOfRangeException.
            if (comboBox1.Text == "창체") {
                return "창-00";
            }

            string[] s1 = comboBox1.Text.Split(new char[] { '-' });


            return s1[0][0].ToString() + "-" + s1[1] + s1[2];
        }




        /// <summary>
        /// Same flow as the generic load_month_day path, but it lists the slots of '국', '듣', '읽'
        /// and '쓰' together. No subject parameter is bound.
        /// </summary>
        private void load_month_day_guk() {
            isnotloading = false;

            if (!stokk)
                return;

            System.Data.OleDb.OleDbConnection Conn;

            for (int a = 0; a < dataGridView1.Rows.Count; a++) {
                dataGridView1.Rows[a].HeaderCell.Value = "";
            }

            dataGridView1.TopLeftHeaderCell.Value = "월.일-교시";

            Conn = new System.Data.OleDb.OleDbConnection(ConStr);
            Conn.Open();

            if (st2 == "") {
                System.Data.OleDb.OleDbCommand st2_cmd = new System.Data.OleDb.OleDbCommand("Select st2 From time_table Where u1 = '2' ", Conn);
                System.Data.OleDb.OleDbDataReader st2_reader = st2_cmd.ExecuteReader();
                st2_reader.Read();
                st2 = st2_reader[0].ToString();
                st2_reader.Close();
            }

            string hakgi_where;

            if (radioButton_hak1.Checked) {
                hakgi_where = "ano < " + st2;
            }
            else {
                hakgi_where = "ano >= " + st2;
            }

            Int32 row = 0;
            string header = "";

            System.Data.OleDb.OleDbCommand cmd = new System.Data.OleDb.OleDbCommand("Select adate, aday, achasi, ailsu, aweekt From year_table Where (asubj in ('국', '듣', '읽', '쓰'))  and (" + hakgi_where + ") and (ailsu in('1', '5', '4')) order by ano", Conn);
            System.Data.OleDb.OleDbDataReader reader = cmd.ExecuteReader();
            while (reader.Read()) {
                if (row < dataGridView1.RowCount) {
                    header = fixweek(reader[4].ToString()) + " " + reader[0].ToString() + "(" + reader[1].ToString() + ")-" + fix_chasi_p1(reader[2].ToString());
                    dataGridView1.Rows[row].HeaderCell.Value = header;
                }
                row++;
            }
            reader.Close();

            total_datachasi = row;

            Conn.Close();
            isnotloading = true;
        }

        /// <summary>
        /// Same header flow for '통', '바', '슬' and '즐' together. It also counts, per subject group,
        /// the slots that are not ailsu '4', in psisu_tong_hangsa.
        /// </summary>
        private void load_month_day_tong() {
             isnotloading = false;

            if (!stokk)
                return;

            for (int a = 0; a < dataGridView1.Rows.Count; a++) {
                dataGridView1.Rows[a].HeaderCell.Value = "";
            }

            dataGridView1.TopLeftHeaderCell.Value = "월.일-교시";

            // The counters are zeroed on every load, so a reload recounts them instead of adding
            // to the old totals.
            for (int a = 0; a < psisu_tong_hangsa.Length; a++) {
                psisu_tong_hangsa[a] = 0;
            }

            // The using block disposes the connection even when a query throws. The explicit Close
            // inside it runs only on the normal path.
            using (System.Data.OleDb.OleDbConnection Conn = new System.Data.OleDb.OleDbConnection(ConStr)) {
                Conn.Open();

                if (st2 == "") {
                    System.Data.OleDb.OleDbCommand st2_cmd = new System.Data.OleDb.OleDbCommand("Select st2 From time_table Where u1 = '2' ", Conn);
                    System.Data.OleDb.OleDbDataReader st2_reader = st2_cmd.ExecuteReader();
                    st2_reader.Read();
                    st2 = st2_reader[0].ToString();
                    st2_reader.Close();
                }

                string hakgi_where;

                if (radioButton_hak1.Checked) {
                    hakgi_where = "ano < " + st2;
                }
                else {
                    hakgi_where = "ano >= " + st2;
                }

                Int32 row = 0;
                string header = "";

                // asubj is selected as column 4, so aweekt moves to column 5. That is why the
                // label below reads reader[5] instead of reader[4].
                System.Data.OleDb.OleDbCommand cmd = new System.Data.OleDb.OleDbCommand("Select adate, aday, achasi, ailsu, asubj, aweekt From year_table Where (asubj in ('통', '바', '슬', '즐'))  and (" + hakgi_where + ") and (ailsu in('1', '5', '4')) order by ano", Conn);
                System.Data.OleDb.OleDbDataReader reader = cmd.ExecuteReader();
                while (reader.Read()) {
                    if (row < dataGridView1.RowCount) {
                        header = fixweek(reader[5].ToString()) + " " + reader[0].ToString() + "(" + reader[1].ToString() + ")-" + fix_chasi_p1(reader[2].ToString());
                        dataGridView1.Rows[row].HeaderCell.Value = header;
                    }
                    row++;

                    //휴업일을 반영해서 기본차시수 만들기
                    if (reader[3].ToString() != "4") {
                        // Slots with ailsu '4' get a header but are not counted. For example, 바,
                        // 바, 즐 and a 통 slot with ailsu '4' leave the counters at [2, 0, 1].
                        psisu_tong_hangsa[get_index_tongsubj(reader[4].ToString())]++;
                    }
                }
                reader.Close();

                total_datachasi = row;

                Conn.Close();
            } // 지역 data connection

            isnotloading = true;
        }


        /// <summary>
        /// '바' maps to 0 and '슬' to 1. '통', '즐' and any other code all map to 2.
        /// </summary>
        private Int32 get_index_tongsubj(string ss) {
            if (ss == "바") { return 0; }
            if (ss == "슬") { return 1; }
            return 2;
        }

        #endregion





        /// <summary>
        /// Opens a ConStr1 connection just for this call and closes it afterwards. Use the overload
        /// below when a connection is already open.
        /// </summary>
        private void set_jindo_sisu() {
            System.Data.OleDb.OleDbConnection Conn1 = new System.Data.OleDb.OleDbConnection(ConStr1);
            Conn1.Open();
            set_jindo_sisu(Conn1);
            Conn1.Close();
        }

        /// <summary>
        /// Specialist mode is checked before stokk, so specialist padding runs even while stokk is
        /// false. The other three paths need stokk to be true.
        /// </summary>
        private void set_jindo_sisu(System.Data.OleDb.OleDbConnection Conn1) {

            if (isjundam) {
                set_jindo_sisu_jd(Conn1);
                return;
            }

            if (!stokk)
                return;

            if (selected_subj == "국@@") {
                set_jindo_sisu_guk(Conn1);
                return;
            }
            else if (selected_subj == "통") {
                set_jindo_sisu_tong(Conn1);
                return;
            }

            set_jindo_sisu_other(Conn1);

        }

        /// <summary>
        /// Returns before opening any connection in specialist mode.
        /// </summary>
        private void set_jindo_sisu_other() {
            if (isjundam)
                return;
            System.Data.OleDb.OleDbConnection Conn1 = new System.Data.OleDb.OleDbConnection(ConStr1);
            Conn1.Open();
            set_jindo_sisu_other(Conn1);
            Conn1.Close();
        }

        /// <summary>
        /// Counts the semester's slots for selected_subj in the ConStr database. It then adds rows
        /// to the table of the same name through Conn1 until the row count reaches the slot count.
        /// </summary>
        private void set_jindo_sisu_other(System.Data.OleDb.OleDbConnection Conn1) {
            if (isjundam)
                return;
            System.Data.OleDb.OleDbConnection Conn;

            Conn = new System.Data.OleDb.OleDbConnection(ConStr);
            Conn.Open();

            if (st2 == "") {
                System.Data.OleDb.OleDbCommand st2_cmd = new System.Data.OleDb.OleDbCommand("Select st2 From time_table Where u1 = '2' ", Conn);
                System.Data.OleDb.OleDbDataReader st2_reader = st2_cmd.ExecuteReader();
                st2_reader.Read();
                st2 = st2_reader[0].ToString();
                st2_reader.Close();
            }

            string hakgi_where;

            if (radioButton_hak1.Checked) {
                hakgi_where = "ano < " + st2;
            }
            else {
                hakgi_where = "ano >= " + st2;
            }


            // Only ailsu '1' and '5' are counted here, while the header query also lists '4'. So
            // the number of rows padded can be lower than the number of header labels.
            System.Data.OleDb.OleDbCommand cm1 = new System.Data.OleDb.OleDbCommand("Select count(ano) From year_table Where (asubj = ?)  and (" + hakgi_where + ") and (ailsu in('1', '5'))", Conn);
            cm1.Parameters.AddWithValue("?", selected_subj);
            Int32 slot_count = (Int32)cm1.ExecuteScalar();

            // The year connection is closed before any write. All inserts below go through Conn1.
            Conn.Close();



            // Puts a floor of 5 on the slot count, so the table is padded to at least five rows
            // even for a subject with few or no slots.
            if (slot_count <= 5)
                slot_count = 5;


            // count(sno) counts the rows of the table named by selected_subj that have a non-null
            // sno.
            Int32 row_count = (Int32)new System.Data.OleDb.OleDbCommand("Select count(sno) From " + selected_subj, Conn1).ExecuteScalar();

            // Only adds rows and never deletes them, so a table that already has more rows than
            // slots is left unchanged. For example, slot_count 34 with row_count 30 inserts sno 31
            // to 34 and then calls arrange_sno once.
            if (row_count < slot_count) {
                Int32 next_sno = row_count + 1;
                Int32 add_count = slot_count - row_count;
                for (Int32 a = 0; a < add_count; a++) {
                    string ss = "insert into " + selected_subj + "(sno, sdan, ssub, scs, sct) values(" + next_sno.ToString() + ", '학기말 총정리', '한 학기 동안 배운 내용 총정리하기', '1', '1')";
                    // Tables "A" and "B" get padded rows with empty sdan and ssub instead of the
                    // summary text.
                    if (selected_subj == "A" || selected_subj == "B") {
                        ss = "insert into " + selected_subj + "(sno, sdan, ssub, scs, sct) values(" + next_sno.ToString() + ", '', '', '1', '1')";
                    }
                    new System.Data.OleDb.OleDbCommand(ss, Conn1).ExecuteNonQuery();
                    next_sno++;
                }

                arrange_sno(selected_subj, Conn1);
            }
            else if (row_count == 0 && slot_count == 0) {
                string ssongza = "insert into " + selected_subj + "(sno, sdan, ssub, scs, sct) values(1, '학기말 총정리', '한 학기 동안 배운 내용 총정리하기', '1', '1')";
                new System.Data.OleDb.OleDbCommand(ssongza, Conn1).ExecuteNonQuery();
            }

        }

        private void set_jindo_sisu_guk() {
             if (isjundam)
                return;
           System.Data.OleDb.OleDbConnection Conn1 = new System.Data.OleDb.OleDbConnection(ConStr1);
            Conn1.Open();
            set_jindo_sisu_guk(Conn1);
            Conn1.Close();
        }


        /// <summary>
        /// Same padding rule as the generic path, but the slots of '국', '듣', '읽' and '쓰' are
        /// counted together. Every added row gets ayoung '읽기'. There is no branch for an empty
        /// table.
        /// </summary>
        private void set_jindo_sisu_guk(System.Data.OleDb.OleDbConnection Conn1) {
             if (isjundam)
                return;
           System.Data.OleDb.OleDbConnection Conn;

            Conn = new System.Data.OleDb.OleDbConnection(ConStr);
            Conn.Open();

            if (st2 == "") {
                System.Data.OleDb.OleDbCommand st2_cmd = new System.Data.OleDb.OleDbCommand("Select st2 From time_table Where u1 = '2' ", Conn);
                System.Data.OleDb.OleDbDataReader st2_reader = st2_cmd.ExecuteReader();
                st2_reader.Read();
                st2 = st2_reader[0].ToString();
                st2_reader.Close();
            }

            string hakgi_where;

            if (radioButton_hak1.Checked) {
                hakgi_where = "ano < " + st2;
            }
            else {
                hakgi_where = "ano >= " + st2;
            }

            Int32 slot_count = (Int32)new System.Data.OleDb.OleDbCommand("Select count(ano) From year_table Where (asubj in('국', '듣', '읽', '쓰'))  and (" + hakgi_where + ") and (ailsu in('1', '5'))",
                Conn).ExecuteScalar();

            Conn.Close();



            if (slot_count <= 5)
                slot_count = 5;


            Int32 row_count = (Int32)new System.Data.OleDb.OleDbCommand("Select count(sno) From " + selected_subj, Conn1).ExecuteScalar();

            if (row_count < slot_count) {
                Int32 next_sno = row_count + 1;
                Int32 add_count = slot_count - row_count;

                for (Int32 a = 0; a < add_count; a++) {
                    string ssongza = "insert into " + selected_subj + "(sno, ayoung, sdan, ssub, scs, sct) values(" + next_sno.ToString() + ", '읽기', '학기말 총정리', '한 학기 동안 배운 내용 총정리하기', '1', '1')";
                    new System.Data.OleDb.OleDbCommand(ssongza, Conn1).ExecuteNonQuery();
                    next_sno++;
                }
                arrange_sno(selected_subj, Conn1);
            }

        }

        private void set_jindo_sisu_tong() {
            if (isjundam)
                return;
            System.Data.OleDb.OleDbConnection Conn1 = new System.Data.OleDb.OleDbConnection(ConStr1);
            Conn1.Open();
            set_jindo_sisu_tong(Conn1);
            Conn1.Close();
        }


        /// <summary>
        /// Reads asubj for each slot in ano order instead of only counting them, so that each
        /// padded row can take the subject of the slot at the same position.
        /// </summary>
        private void set_jindo_sisu_tong(System.Data.OleDb.OleDbConnection Conn1) {
            if (isjundam)
                return;
            System.Data.OleDb.OleDbConnection Conn;

            Conn = new System.Data.OleDb.OleDbConnection(ConStr);
            Conn.Open();

            if (st2 == "") {
                System.Data.OleDb.OleDbCommand st2_cmd = new System.Data.OleDb.OleDbCommand("Select st2 From time_table Where u1 = '2' ", Conn);
                System.Data.OleDb.OleDbDataReader st2_reader = st2_cmd.ExecuteReader();
                st2_reader.Read();
                st2 = st2_reader[0].ToString();
                st2_reader.Close();
            }

            string hakgi_where;

            if (radioButton_hak1.Checked) {
                hakgi_where = "ano < " + st2;
            }
            else {
                hakgi_where = "ano >= " + st2;
            }


            List<string> ls;

            ls = new List<string>(300);

            System.Data.OleDb.OleDbCommand cmd = new System.Data.OleDb.OleDbCommand("Select asubj From year_table Where asubj in ('통', '바', '슬', '즐') and (" + hakgi_where + ") and ailsu in ('1', '5') order by ano", Conn);
            System.Data.OleDb.OleDbDataReader reader = cmd.ExecuteReader();
            while (reader.Read()) {
                ls.Add(reader[0].ToString());
            }
            reader.Close();

            Conn.Close();

            Int32 slot_count = ls.Count;

            // When there are five slots or fewer, the count becomes 5 and five '즐' entries are
            // appended. ls then always has at least five entries, so ls[a] exists for every a
            // below slot_count. For example, [바, 슬, 통] pads rows 1–5 with 바, 슬, 통, 즐, 즐.
            if (slot_count <= 5) {
                slot_count = 5;
                ls.Add("즐");
                ls.Add("즐");
                ls.Add("즐");
                ls.Add("즐");
                ls.Add("즐");
            }

            Int32 row_count = (Int32)new System.Data.OleDb.OleDbCommand("Select count(sno) From " + selected_subj, Conn1).ExecuteScalar();

            if (row_count < slot_count) {
                Int32 next_sno = row_count + 1;

                // a starts at row_count, so the row numbered row_count+1 takes ls[row_count]. For
                // example, row_count 30 and slot_count 34 give rows 31 to 34 the subjects ls[30]
                // to ls[33]. The subject is passed as a parameter.
                for (Int32 a = row_count; a < slot_count; a++) {
                    string ssongza = "insert into " + selected_subj + "(sno, ayoung, sdan, ssub, scs, sct) values(" + next_sno.ToString() + ", ?, '학기말 총정리', '한 학기 동안 배운 내용 총정리하기', '1', '1')";
                    System.Data.OleDb.OleDbCommand cm1 = new System.Data.OleDb.OleDbCommand(ssongza, Conn1);
                    cm1.Parameters.AddWithValue("?", ls[a]);
                    cm1.ExecuteNonQuery();
                    next_sno++;
                }
                arrange_sno(selected_subj, Conn1);
            }
            else if (row_count == 0 && slot_count == 0) {
                string ssongza = "insert into " + selected_subj + "(sno, ayoung, sdan, ssub, scs, sct) values(1, '즐', '학기말 총정리', '한 학기 동안 배운 내용 총정리하기', '1', '1')";
                new System.Data.OleDb.OleDbCommand(ssongza, Conn1).ExecuteNonQuery();
            }


        }


        private void set_jindo_sisu_jd() {
            if (!isjundam)
                return;
           System.Data.OleDb.OleDbConnection Conn1 = new System.Data.OleDb.OleDbConnection(ConStr1);
            Conn1.Open();

            set_jindo_sisu_jd(Conn1);
            Conn1.Close();
        }

        /// <summary>
        /// Returns at once outside specialist mode. The semester is passed as "1" when
        /// radioButton_hak1 is checked and as "2" otherwise.
        /// </summary>
        private void set_jindo_sisu_jd(System.Data.OleDb.OleDbConnection Conn1) {
            if (!isjundam)
                return;

            string st;
            st = "2";
            if (radioButton_hak1.Checked) {
                st = "1";
            }


            System.Data.OleDb.OleDbConnection Conn;

            Conn = new System.Data.OleDb.OleDbConnection(ConStr);
            Conn.Open();

            // The actual padding is done by set_jindo_sisu_jd of a new apply_alldata.Form1("1").
            // It receives the year connection, an empty string, the semester code, the combo text
            // and the caller's Conn1.
            new apply_alldata.Form1("1").set_jindo_sisu_jd(Conn, "", st, comboBox1.Text, Conn1);

            Conn.Close();
        }

        /// <summary>
        /// 마지막 교시에서 "3,4" 는 "4,5" 로 리턴
        /// </summary>
        /// <param name="cc"></param>
        /// <returns></returns>
        private string fix_chasi_p1(string cc) {
            // Adds 1 to each comma-separated number, so "3,4" gives "4,5" and "0" gives "1". ""
            // gives "". Every part goes through Int32.Parse, so an empty or non-numeric part, as
            // in "3,", throws FormatException.
            if (cc == "") {
                return "";
            }

            string[] ss = cc.Split(new char[] { ',' });
            string ss2 = "";
            foreach (string s1 in ss) {
                Int32 aa1 = Int32.Parse(s1) + 1;
                ss2 += aa1.ToString() + ",";
            }

            return ss2.TrimEnd(new char[]{','});
        }

        /// <summary>
        /// 마지막 교시에서 "3,4" 는 "4,5" 반대 교시로 리턴
        /// </summary>
        /// <param name="cc"></param>
        /// <returns></returns>
        private string fix_chasi_m1(string cc) {
            // Subtracts 1 from each part, the reverse of fix_chasi_p1. For plain digit lists,
            // fix_chasi_m1(fix_chasi_p1("3,4")) gives "3,4" back. The same FormatException rule
            // applies.
            if (cc == "") {
                return "";
            }

            string[] ss = cc.Split(new char[] { ',' });
            string ss2 = "";
            foreach (string s1 in ss) {
                Int32 aa1 = Int32.Parse(s1) - 1;
                ss2 += aa1.ToString() + ",";
            }

            return ss2.TrimEnd(new char[] { ',' });
        }

        /// <summary>
        /// Reads settings, the user folder from usd.ini and the week ranges first. Any exception
        /// from fix_SjPage is ignored. Mode-specific setup and the data load come after.
        /// </summary>
        private void edjindo_Load(object sender, EventArgs e) {
            load_regi();

           
            userdir = inicls.IniControl.getIni(@".\usd.ini", "login", "user");

            try {
                new sm_gong_hamsu.sm_hamsu().fix_SjPage(false);
            }
            catch { }
            set_tooltip();

          
            set_ini();

            set_hakgiidx();
                
                
            loat_week_gigan();

            if (isjundam) {
                // In specialist mode the grade is the fourth character of the combo text; a shorter
                // text (창체) keeps the grade.
                if (comboBox1.Text.Length > 3)
                    ayear = comboBox1.Text[3].ToString();
                // In specialist mode the subject key is derived from the combo text. The date menu
                // item and button9 are hidden.
                selected_subj = get_jundam_st(comboBox1.Text);
                날짜교시옮기기ToolStripMenuItem.Visible = button9.Visible = false;
            }

            if (isjundam) {
                //진도관련에서 교과 전담교사 1,2학년으로 스쿨 매니저에서 보낸 경우는 최초 상태는 ee_jdmain = false;
                //이 경우는 전달된 정보로 바로 띄워야 한다.
                //전담 교사 스스로만 여는 경우는 초기상태가 ee_jdmain = true;
                if (!ee_jdmain) {
                    try {
                        if (ee_jdhakgi == "1") {
                            radioButton_hak1.Checked = true;
                        }
                        else {
                            radioButton_hak2.Checked = true;
                        }

                        // Selects the last combo item whose text equals ee_jdsubj. If nothing
                        // matches, the selection stays as it was.
                        for (int a1 = 0; a1 < comboBox1.Items.Count; a1++) {
                            if (comboBox1.Items[a1].ToString() == ee_jdsubj) {
                                comboBox1.SelectedIndex = a1;
                            }
                        }
                        if (comboBox1.Text.Length > 3)
                            ayear = comboBox1.Text[3].ToString();
                        selected_subj = get_jundam_st(comboBox1.Text);
                        // stokk must be true before load_data, because the loading routines in
                        // this file return early while it is false.
                        stokk = true;
                        load_data();
                        // After loading, scrolls to the row found for ee_jsgno and selects it. An
                        // exception anywhere in this block (radio, combo, load or scroll) is
                        // caught, and the form shows whatever state it had reached.
                        int a2 = get_dgidx(ee_jsgno);
                        dataGridView1.FirstDisplayedScrollingRowIndex = set_first_cell(a2);
                        set_editsell_sellected(a2);
                    }
                    catch { }
                }
                else {
                    stokk = true;
                    load_data();
                    try {
                        dataGridView1.ClearSelection();
                    }
                    catch { }
                }
            }
            else {
                 // Outside specialist mode, a non-zero result from fix_sj_gojung_jujae_applyall
                 // makes the three database files be copied with copy_db_to_user. The helper form
                 // is disposed as soon as its result is read.
                 dravalio.schoolmaster.apply_alldata.Form1 a1 = new apply_alldata.Form1("1");
                int a2 = a1.fix_sj_gojung_jujae_applyall(Location, Size);
                ((System.ComponentModel.Component)a1).Dispose();
                if (a2 != 0) {
                    copy_db_to_user("year_table.mdb");
                    copy_db_to_user("sj1.mdb");
                    copy_db_to_user("sj2.mdb");
                }

                stokk = true;
                load_data();
                if (ismain) {
                    try {
                        dataGridView1.ClearSelection();
                    }
                    catch { }
                }
            }
            // Brings the form forward and closes loadform. Any exception from closing it is
            // ignored.
            Activate();
            try {
                loadform.Close();
            }
            catch {
            }

            // Both flags are set only after all the loading above, so the form starts with
            // data_changed false and with stok true.
            data_changed = false;
            stok = true;

            if(!ismain)
            set_juan_visual();

            set_tonghap_sisu();

            // When reg_user_not returns true, the cloud, 담임 load and last-year buttons are
            // disabled.
            if (smhamsu.Class1.reg_user_not()) {
                button_cloud.Enabled = button_damimload.Enabled = button_lastyear.Enabled = false; 
            }

            // For grades 1 and 2, toolStripStatusLabel3 is shown only when the combo reads "통합".
            // For other grades its visibility is not changed here.
            if (ayear == "1" || ayear == "2") {
                if (comboBox1.Text != "통합") {
                    toolStripStatusLabel3.Visible = false; //학기 성취기준 확인
                }
                else {
                    toolStripStatusLabel3.Visible = true; //학기 성취기준 확인
                }
            }

            load_jindo_joungyou();

            // backup_first_db runs only when restart_form is false.
            if (!restart_form)
                backup_first_db();

        }

        /// <summary>
        /// The [gumjung] subj value in smm.ini is expected to hold four '_'-separated parts of
        /// lengths 7, 7, 8 and 8. Any part with the wrong length is replaced by the matching part
        /// of the web text when that part has the right length, or otherwise by a run of 'A' of
        /// that length. The ini is written back only if something was replaced.
        /// </summary>
        private void fix_gumjung_smm() {
            bool isc = false;
            string gustg = "";
            bool isfix = false;
            string st = inicls.IniControl.getIni(@".\smm.ini", "gumjung", "subj");
            string[] sts = st.Split(new char[] { '_' });

            if (sts.Length < 4) {
                // With fewer than four parts, the whole value is taken from the web text, which
                // always has at least four parts, so sts[0] to sts[3] can be indexed safely. isc
                // is set only here. When the ini did have four parts, each wrong-length part calls
                // get_gumjunginfo_fromweb again.
                gustg = get_gumjunginfo_fromweb();
                isc = true;
                sts = gustg.Split(new char[] { '_' });
                isfix = true;
            }

            // For example, "ABCDEFG_XYZ_12345678_87654321" keeps parts 0, 2 and 3. Part 1 ("XYZ")
            // becomes web part 1 if that is 7 characters long, and "AAAAAAA" otherwise.
            if (sts[0].Length != 7) {
                if(isc == false)
                    gustg = get_gumjunginfo_fromweb();
                string a1 = gustg.Split(new char[] { '_' })[0];
                if (a1.Length == 7) {
                    sts[0] = a1;
                }
                else {
                    sts[0] = "AAAAAAA";
                }
                isfix = true;
            }
            if (sts[1].Length != 7) {
                if (isc == false)
                    gustg = get_gumjunginfo_fromweb();
                string a1 = gustg.Split(new char[] { '_' })[1];
                if (a1.Length == 7) {
                    sts[1] = a1;
                }
                else {
                    sts[1] = "AAAAAAA";
                }
                isfix = true;
            }
            if (sts[2].Length != 8) {
                if (isc == false)
                    gustg = get_gumjunginfo_fromweb();
                string a1 = gustg.Split(new char[] { '_' })[2];
                if (a1.Length == 8) {
                    sts[2] = a1;
                }
                else {
                    sts[2] = "AAAAAAAA";
                }
                isfix = true;
            }
            if (sts[3].Length != 8) {
                if (isc == false)
                    gustg = get_gumjunginfo_fromweb();
                string a1 = gustg.Split(new char[] { '_' })[3];
                if (a1.Length == 8) {
                    sts[3] = a1;
                }
                else {
                    sts[3] = "AAAAAAAA";
                }
                isfix = true;
            }

            if (isfix) {
                inicls.IniControl.setIni(@".\smm.ini", "gumjung", "subj", sts[0] + "_" + sts[1] + "_" + sts[2] + "_" + sts[3]);
            }
        }


        /// <summary>
        /// Returns the trimmed web text unless it equals "ロ" or splits into fewer than four parts,
        /// in which case it returns the fixed 'A' string with part lengths 7, 7, 8 and 8. A
        /// four-part web text with other lengths is returned as it is. Its lengths are checked by
        /// fix_gumjung_smm.
        /// </summary>
        private string get_gumjunginfo_fromweb() {
            string gustg = "AAAAAAA_AAAAAAA_AAAAAAAA_AAAAAAAA";
            string webnae = new web_hamsu.Form1(1).gumjung_webnae.Trim();
            if (webnae != "ロ" && webnae.Split(new char[] { '_' }).Length >= 4) {
                gustg = webnae;
            }
            return gustg;
        }

    }
}
