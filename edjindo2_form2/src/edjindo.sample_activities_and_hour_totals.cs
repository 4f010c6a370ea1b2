/*
 * Fills the sample grid (dataGridView2) with activity rows from a school-shared, grade-shared or
 * local Access database, and copies a chosen sample row into the selected row of the schedule grid
 * (dataGridView1). load_data2 downloads a shared file on first use through down_to_main_changche_h
 * or down_to_main_changche_y, reads the rows, then calls set_sample_color to tint samples whose
 * content already appears in the schedule. send_ex_jindo writes the chosen sample into table 창 or
 * 창y, reloads the schedule and moves the selection down. It then refreshes the hour totals through
 * set_toolstrip_label and pmnum, which pass label colours through the shared tcolor field. The
 * semester from hakgii() and the ayear field steer table filters, file names and area lists
 * throughout.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Data.OleDb;
using System.IO;
using System.Linq;

namespace dravalio.schoolmaster.edjindo2_form2
{
    public partial class edjindo : Form
    {
        /// <summary>
        /// Rebuilds dataGridView2 from scratch on each call. comboBox1 picks the source:
        /// school-shared (ConStr3), grade-shared (the per-semester changche_y file) or, for any
        /// other text, the local ConStr2 database. Every branch reads the same nine columns into
        /// grid columns 0-8 in the order sno, sgs, sdan, ssub, sjun, stjun, sgt, sp_t, ayoung.
        /// </summary>
        private void load_data2()
        {
            // Both guards return before the grid is cleared, so the previous sample rows stay on
            // screen.
            if (stokk == false)
            {
                return;
            }

            if (comboBox1.Visible == false)
            {
                return;
            }



            dataGridView2.Rows.Clear();
            // A shared file is downloaded at most once while its flag stays true. Result 0 means
            // an existing file could not be downloaded and 2 means the file is absent. Result 1
            // (success, or a failed login check) lets loading continue.
            if (comboBox1.Text == "학교공유자료" && down_changche_h == false)
            {
                int cc_result = down_to_main_changche_h();
                if (cc_result == 0)
                {
                    show_popup_message("학교 공유 자료를 내려받는 데 실패했습니다. 인터넷 연결을 확인하신 후에 다시 시도해 보세요.", kjuclass.Form1.image_selection.빨간脆하코);
                    return;
                }
                if (cc_result == 2)
                {
                    show_popup_message("클라우드에 올려진 학교공유 창체진도표가 존재하지 않습니다.", kjuclass.Form1.image_selection.빨간脆하코);
                    // Changing the selection raises comboBox1_SelectedIndexChanged, which can call
                    // load_data2 again for the first source when stok is true.
                    comboBox1.SelectedIndex = 0;
                    return;
                }
            }
            else if (comboBox1.Text == "학년공유자료")
            {
                // The grade file is tracked per semester, so each semester triggers its own first
                // download.
                if ((hakgii() == "1" && down_changche_y1 == false) || (hakgii() == "2" && down_changche_y2 == false))
                {
                    int cc_result = down_to_main_changche_y();
                    if (cc_result == 0)
                    {
                        show_popup_message("학년 공유 자료를 내려받는 데 실패했습니다. 인터넷 연결을 확인하신 후에 다시 시도해 보세요.", kjuclass.Form1.image_selection.빨간脆하코);
                        return;
                    }
                    if (cc_result == 2)
                    {
                        show_popup_message("클라우드에 올려진 학년공유 창체진도표가 존재하지 않습니다.", kjuclass.Form1.image_selection.빨간脆하코);
                        comboBox1.SelectedIndex = 0;
                        return;
                    }
                }
            }

            if (comboBox1.Text == "학교공유자료")
            {
                OleDbConnection conn = new OleDbConnection(ConStr3);
                conn.Open();

                // "@전체" reads every area table in turn, so rows come out grouped by table in array
                // order and are sorted only within each table.
                if (comboBox2.Text == "@전체")
                {
                    string[] midt = new string[] { "자율활동", "동아리활동", "봉사활동", "진로활동", "자율⋅자치활동" };
                    foreach (string yy in midt)
                    {
                        // The year column name is built from ayear; for example, ayear "3" filters
                        // on y3 = '1'. Rows with y_h '0' match in both semesters; otherwise y_h
                        // must equal the number from hakgii().
                        OleDbCommand cmd = new OleDbCommand("Select sno, sgs, sdan, ssub, sjun, stjun, sgt, sp_t, ayoung From " + yy + " where y" + ayear + " = '1' and y_h in ('0', '" + hakgii() + "') order by sdan, sun, sno ", conn);
                        OleDbDataReader odr = cmd.ExecuteReader();
                        while (odr.Read())
                        {
                            dataGridView2.Rows.Add(odr[0].ToString(), odr[1].ToString(), odr[2].ToString(), odr[3].ToString(), odr[4].ToString(), odr[5].ToString(), odr[6].ToString(), odr[7].ToString(), odr[8].ToString());
                        }
                        odr.Close();
                    }
                }
                else
                {
                    // In this database the combined area name is read from the 자율활동 table.
                    OleDbCommand cmd = new OleDbCommand("Select sno, sgs, sdan, ssub, sjun, stjun, sgt, sp_t, ayoung From " + comboBox_ex.Text.Replace("자율⋅자치활동", "자율활동") + " where y" + ayear + " = '1' and y_h in ('0', '" + hakgii() + "') order by sdan, sun, sno ", conn);
                    OleDbDataReader odr = cmd.ExecuteReader();
                    while (odr.Read())
                    {
                        dataGridView2.Rows.Add(odr[0].ToString(), odr[1].ToString(), odr[2].ToString(), odr[3].ToString(), odr[4].ToString(), odr[5].ToString(), odr[6].ToString(), odr[7].ToString(), odr[8].ToString());
                    }
                    odr.Close();

                }
                conn.Close();
            }
            else if (comboBox1.Text == "학년공유자료")
            {
                // The relative path resolves against the working directory, which is the same
                // place down_to_main_changche_y copies the downloaded file to.
                string changche_path = "changche_y" + hakgii() + ".mdb";
                OleDbConnection conn = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + changche_path);
                conn.Open();

                if (comboBox2.Text == "@전체")
                {
                    string[] midt = new string[] { "자율활동", "동아리활동", "봉사활동", "진로활동", "자율⋅자치활동" };
                    foreach (string yy in midt)
                    {
                        // Grade-shared data keeps every area in the single table 창 and tells them
                        // apart by the sgs value.
                        OleDbCommand cmd = new OleDbCommand("Select sno, sgs, sdan, ssub, sjun, stjun, sgt, sp_t, ayoung From 창 where sgs = '" + yy + "' order by sdan, sno ", conn);
                        OleDbDataReader odr = cmd.ExecuteReader();
                        while (odr.Read())
                        {
                            dataGridView2.Rows.Add(odr[0].ToString(), odr[1].ToString(), odr[2].ToString(), odr[3].ToString(), odr[4].ToString(), odr[5].ToString(), odr[6].ToString(), odr[7].ToString(), odr[8].ToString());
                        }
                        odr.Close();
                    }

                }
                else
                {
                    // OleDb binds ? placeholders by position, so the parameter name is only a
                    // label.
                    OleDbCommand cmd = new OleDbCommand("Select sno, sgs, sdan, ssub, sjun, stjun, sgt, sp_t, ayoung From 창 where sgs = ? order by sdan, sno ", conn);
                    cmd.Parameters.AddWithValue("@sgs", comboBox_ex.Text);
                    OleDbDataReader odr = cmd.ExecuteReader();
                    while (odr.Read())
                    {
                        dataGridView2.Rows.Add(odr[0].ToString(), odr[1].ToString(), odr[2].ToString(), odr[3].ToString(), odr[4].ToString(), odr[5].ToString(), odr[6].ToString(), odr[7].ToString(), odr[8].ToString());
                    }
                    odr.Close();
                }
                conn.Close();
            }
            else
            {
                OleDbConnection conn = new OleDbConnection(ConStr2);
                conn.Open();

                if (comboBox2.Text == "@전체")
                {
                    string[] midt = new string[] { "자율활동", "동아리활동", "봉사활동", "진로활동", "자율⋅자치활동" };
                    foreach (string yy in midt)
                    {
                        OleDbCommand cmd = new OleDbCommand("Select sno, sgs, sdan, ssub, sjun, stjun, sgt, sp_t, ayoung From " + yy + " where y" + ayear + " = '1' and y_h in ('0', '" + hakgii() + "') order by sdan, sun, sno ", conn);
                        OleDbDataReader odr = cmd.ExecuteReader();
                        while (odr.Read())
                        {
                            dataGridView2.Rows.Add(odr[0].ToString(), odr[1].ToString(), odr[2].ToString(), odr[3].ToString(), odr[4].ToString(), odr[5].ToString(), odr[6].ToString(), odr[7].ToString(), odr[8].ToString());
                        }
                        odr.Close();
                    }

                }
                else
                {
                    // Only for first year, first semester, and an area whose name starts with "자":
                    // opening-adaptation rows from sjall1.mdb are added ahead of the regular rows.
                    if (ayear == "1" && hakgii() == "1")
                    {
                        if (comboBox_ex.Text[0].ToString() == "자")
                        {
                            // Any failure while reading sjall1.mdb or the ini entries is
                            // swallowed, so the regular rows below still load.
                            try
                            {
                                // The table name comes from the jiyuk entry of usd.ini, or from
                                // jiyuk2 when jiyuk holds "개인".
                                string jiproc = inicls.IniControl.getIni(".\\usd.ini", "login", "jiyuk");
                                if (jiproc == "개인")
                                {
                                    jiproc = inicls.IniControl.getIni(".\\usd.ini", "login", "jiyuk2");
                                }
                                OleDbConnection conn_sj = new OleDbConnection(@"Provider=Microsoft.Jet.OLEDB.4.0;Data Source=sjall1.mdb");
                                conn_sj.Open();
                                OleDbCommand cmd_sj = new OleDbCommand("Select sno, sgs, sdan, ssub, sjun, stjun, sgt, sp_t, ayoung From " + jiproc + " where stjun = '입학 초기 적응활동' order by sno", conn_sj);
                                OleDbDataReader odr_sj = cmd_sj.ExecuteReader();
                                while (odr_sj.Read())
                                {
                                    dataGridView2.Rows.Add(odr_sj[0].ToString(), odr_sj[1].ToString(), odr_sj[2].ToString(), odr_sj[3].ToString(), odr_sj[4].ToString(), odr_sj[5].ToString(), odr_sj[6].ToString(), odr_sj[7].ToString(), odr_sj[8].ToString());
                                }
                                odr_sj.Close();
                                conn_sj.Close();
                            }
                            catch { }

                        }
                    }


                    // Here the comboBox_ex text is used as the table name unchanged, unlike in the
                    // school-shared branch.
                    OleDbCommand cmd = new OleDbCommand("Select sno, sgs, sdan, ssub, sjun, stjun, sgt, sp_t, ayoung From " + comboBox_ex.Text + " where y" + ayear + " = '1' and y_h in ('0', '" + hakgii() + "') order by sdan, sun, sno ", conn);
                    OleDbDataReader odr = cmd.ExecuteReader();
                    while (odr.Read())
                    {
                        dataGridView2.Rows.Add(odr[0].ToString(), odr[1].ToString(), odr[2].ToString(), odr[3].ToString(), odr[4].ToString(), odr[5].ToString(), odr[6].ToString(), odr[7].ToString(), odr[8].ToString());
                    }
                    odr.Close();

                }
                conn.Close();
            }

            // set_sample_color runs last so the tints match the rows just added.
            dataGridView2.ClearSelection();
            set_sample_color();

        }

        /// <summary>
        /// Returns 1 when the file was fetched and copied to changche_h.mdb, 2 when it does not
        /// exist at the server location, and 0 when it exists but could not be downloaded. A failed
        /// login check also returns 1 without downloading, so the caller goes on to query its
        /// database with no fresh copy.
        /// </summary>
        private int down_to_main_changche_h()
        {
            dravalio.schoolmaster.smhamsu.Class1 hamsu = new dravalio.schoolmaster.smhamsu.Class1();
            bool loginok = hamsu.loginuserok();
            if (loginok == false) { return 1; }

            // The base URL comes from the server/gong_time entry of inis.ini. The school file name
            // is fixed whatever the semester or grade.
            string change_url = inicls.IniControl.getIni(".\\inis.ini", "server", "gong_time");
            string changche_filename = "0학기-" + "0-창체";
            List<string> chidxlist = new List<string>();
            chidxlist.Add(changche_filename);

            dravalio.schoolmaster.yeartime_cloudform_changche.form_webserver fws = new dravalio.schoolmaster.yeartime_cloudform_changche.form_webserver();
            dravalio.web_hamsu.Form1 fm = new dravalio.web_hamsu.Form1();
            bool is_down = fm.down_file_fromweb(change_url, ".\\webdown\\", chidxlist, chidxlist, true, "0");
            if (is_down == true)
            {
                // The copy overwrites any earlier changche_h.mdb. The flag is set only after the
                // copy succeeds, so a throwing copy leaves it false for the next attempt.
                File.Copy("webdown\\" + changche_filename, "changche_h.mdb", true);
                down_changche_h = true;
                return 1;
            }
            else
            {
                // The existence probe separates a missing file (2) from a server or network
                // failure (0).
                if (fm.file_exist(change_url + changche_filename) == false)
                {
                    return 2;
                }
                else
                {
                    return 0;
                }
            }
        }

        /// <summary>
        /// Follows the same result codes as down_to_main_changche_h, for the grade file of the
        /// current semester and ayear.
        /// </summary>
        private int down_to_main_changche_y()
        {
            dravalio.schoolmaster.smhamsu.Class1 hamsu = new dravalio.schoolmaster.smhamsu.Class1();
            bool loginok = hamsu.loginuserok();
            if (loginok == false) { return 1; }

            string change_url = inicls.IniControl.getIni(".\\inis.ini", "server", "gong_time");

            string hakgi = "1학기-";
            if (radioButton_hak2.Checked == true)
            {
                hakgi = "2학기-";
            }

            // For example, with the second-semester button checked and ayear "3", the file is
            // "2학기-3-창체" and is copied to changche_y2.mdb.
            string changche_filename = hakgi + ayear + "-창체";
            List<string> chidxlist = new List<string>();
            chidxlist.Add(changche_filename);

            dravalio.schoolmaster.yeartime_cloudform_changche.form_webserver fws = new dravalio.schoolmaster.yeartime_cloudform_changche.form_webserver();
            dravalio.web_hamsu.Form1 fm = new dravalio.web_hamsu.Form1();
            bool is_down = fm.down_file_fromweb(change_url, ".\\webdown\\", chidxlist, chidxlist, true, "0");
            if (is_down == true)
            {
                File.Copy("webdown\\" + changche_filename, "changche_y" + hakgii() + ".mdb", true);
                // Only the flag for the semester just copied is set, so the other semester still
                // downloads on its first use.
                if (hakgii() == "1")
                {
                    down_changche_y1 = true;
                }
                else
                {
                    down_changche_y2 = true;
                }

                return 1;
            }
            else
            {
                if (fm.file_exist(change_url + changche_filename) == false)
                {
                    return 2;
                }
                else
                {
                    return 0;
                }
            }
        }

        /// <summary>
        /// Any state other than radioButton_hak1 being checked counts as semester "2".
        /// </summary>
        private string hakgii()
        {
            if (radioButton_hak1.Checked == true)
            {
                return "1";
            }
            else
            {
                return "2";
            }
        }

        /// <summary>
        /// Tints each sample row lavender when its column 3 text equals column 3 of any schedule
        /// row, and white otherwise. Nothing changes while button_ex reads "예시자료보기".
        /// </summary>
        private void set_sample_color()
        {
            if (button_ex.Text == "예시자료보기")
            {
                return;
            }
            int m_count = dataGridView1.Rows.Count;
            // Contains is a linear scan, so the work grows with schedule rows times sample rows.
            List<string> t_list = new List<string>(m_count);
            for (int i = 0; i < m_count; i++)
            {
                t_list.Add(dataGridView1.Rows[i].Cells[3].FormattedValue.ToString());
            }
            int ex_count = dataGridView2.Rows.Count;
            for (int j = 0; j < ex_count; j++)
            {
                if (t_list.Contains(dataGridView2.Rows[j].Cells[3].FormattedValue.ToString()) == true)
                {
                    dataGridView2.Rows[j].DefaultCellStyle.BackColor = Color.Lavender;
                }
                else
                {
                    // Rows are set to White explicitly so tints from earlier calls are cleared.
                    dataGridView2.Rows[j].DefaultCellStyle.BackColor = Color.White;
                }
            }
        }

        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // This handler checks stok; load_data2 then applies its own stokk guard.
            if (stok == true)
            {
                load_data2();
                dataGridView2.Focus();
            }
        }

        private void dataGridView2_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // Re-applies the tints after a header click on the sample grid.
            set_sample_color();
        }

        /// <summary>
        /// Stores the first and last row of dataGridView1's selected cells in first_rowindex and
        /// last_roeindex, which send_ex_jindo compares to require a single row. Each cell becomes
        /// one integer key, conv_threeint(row) followed by conv_threeint(column), so the SortedList
        /// orders keys by row, then column. At least one cell must be selected, since index 0 is
        /// read.
        /// </summary>
        private void set_selected_rows()
        {
            SortedList<int, int> list_rowidx = new SortedList<int, int>();
            DataGridViewSelectedCellCollection cccells = dataGridView1.SelectedCells;
            for (int i = 0; i < cccells.Count; i++)
            {
                list_rowidx.Add(int.Parse(conv_threeint(cccells[i].RowIndex) + conv_threeint(cccells[i].ColumnIndex)), 0);
            }
            int[] ar_listrowidx = list_rowidx.Keys.ToArray();
            string a = ar_listrowidx[0].ToString();
            // The row is read back from the second to fourth characters of the key's decimal text,
            // which matches the digit layout conv_threeint produces.
            first_rowindex = int.Parse(a[1].ToString() + a[2].ToString() + a[3].ToString());
            string b = ar_listrowidx[ar_listrowidx.Length - 1].ToString();
            last_roeindex = int.Parse(b[1].ToString() + b[2].ToString() + b[3].ToString());
        }

        private void dataGridView2_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {

            send_ex_jindo();
        }

        /// <summary>
        /// Copies the selected sample row into the schedule row selected in dataGridView1, after
        /// the selection checks, the row-kind checks and the duplicate prompt.
        /// </summary>
        private void send_ex_jindo()
        {
            if (dataGridView1.SelectedCells.Count == 0)
            {
                MessageBox.Show(" 먼저 왼쪽에서 붙여넣을 곳을 선택하신 후에 더블클릭해 주세요. ");
                return;
            }
            // These two fields come from set_selected_rows; unequal values mean the selection
            // spans more than one row.
            if (first_rowindex != last_roeindex)
            {
                MessageBox.Show(" 왼쪽에서 붙여넣을 셀을 가로로 한줄만 선택하신 후에 더블클릭해 주세요. ");
                return;
            }
            int row = dataGridView1.SelectedCells[0].RowIndex;
            int col = dataGridView1.SelectedCells[0].ColumnIndex;
            // is_hjg codes: "1" (event row) and "2" (theme-integration row) are refused, and "3"
            // (fixed-date row) asks first. Any other value goes straight on.
            string m_hjgchasi = is_hjg(row);
            if (m_hjgchasi == "1")
            {
                show_popup_message("행사로 적용된 차시입니다. 수정하시려면 해당 항목을 더블클릭하세요.", kjuclass.Form1.image_selection.빨간脆하코);
                return;
            }
            if (m_hjgchasi == "2")
            {
                show_popup_message("주제통합으로 선택된 차시입니다. 수정하시려면 주제통합메뉴를 이용하세요", kjuclass.Form1.image_selection.빨간脆하코);
                return;
            }

            if (m_hjgchasi == "3")
            {
                
                kjuclass.Form1 form0 = new kjuclass.Form1(kjuclass.Form1.show_set.cancel예아니, true, "날짜-진도표가 고정된 차시인데 클릭한 내용을 적용시킬까요?", "예", "아니오", "취소", kjuclass.Form1.poptext_aligion.center);
                form0.kju_margin_x = 20;
                form0.kju_image_view = true;
                form0.kju_image_size = new Size(40, 40);
                form0.kju_image = kjuclass.Form1.image_selection.초록비;
                form0.kju_Parent_location = this.Location;
                form0.kju_Parent_size = this.Size;
                form0.kju_X_move = -10;
                System.Windows.Forms.DialogResult reult0 = form0.ShowDialog();
                // Only Yes carries on to the copy; No and Cancel return.
                if (reult0 == System.Windows.Forms.DialogResult.Yes)
                {

                }
                else if (reult0 == System.Windows.Forms.DialogResult.No)
                {
                    return;
                }
                else if (reult0 == System.Windows.Forms.DialogResult.Cancel)
                {
                    return;
                }
                form0.Dispose();

            }

            // The scroll position is kept so it can be restored after the schedule reloads.
            int first_row = dataGridView1.FirstDisplayedScrollingRowIndex;
            int counter = 0;
            // Counts schedule rows whose column 3 already equals the sample's column 3.
            // dataGridView2 must have a selected row, since SelectedRows[0] is read.
            for (int i = 0; i < dataGridView1.Rows.Count; i++)
            {
                if (dataGridView1.Rows[i].Cells[3].FormattedValue.ToString() == dataGridView2.SelectedRows[0].Cells[3].FormattedValue.ToString())
                {
                    counter++;
                }
            }
            if (counter != 0)
            {
                // Only a No answer stops the copy; any other dialog result continues.
                if (new popup_1("선택된 것과 같은 활동 내용이 " + counter + "개 존재합니다. 추가 하시겠습니까?", "", "", "알림", 430, 2, "예", "아니오", "취 소").ShowDialog() == DialogResult.No)
                {
                    return;
                }
            }

            re_select_cells(true);

            // re_select_cells and backup_temp run before any write to the database.
            backup_temp();
            OleDbConnection conn = new OleDbConnection(ConStr1);
            conn.Open();
            List<string> gg_val = new List<string>();
            // gg_val holds sample columns 1-8, with the area in column 1 normalised by
            // fix_youngyuk. Indices 3 and 4 hold sjun and stjun in the sample grid's column order.
            gg_val.Add(fix_youngyuk(dataGridView2.SelectedRows[0].Cells[1].FormattedValue.ToString()));
            gg_val.Add(dataGridView2.SelectedRows[0].Cells[2].FormattedValue.ToString());
            gg_val.Add(dataGridView2.SelectedRows[0].Cells[3].FormattedValue.ToString());
            gg_val.Add(dataGridView2.SelectedRows[0].Cells[4].FormattedValue.ToString());
            gg_val.Add(dataGridView2.SelectedRows[0].Cells[5].FormattedValue.ToString());
            gg_val.Add(dataGridView2.SelectedRows[0].Cells[6].FormattedValue.ToString());
            gg_val.Add(dataGridView2.SelectedRows[0].Cells[7].FormattedValue.ToString());
            gg_val.Add(dataGridView2.SelectedRows[0].Cells[8].FormattedValue.ToString());
            int index = dataGridView1.SelectedCells[0].RowIndex;
            // The target record is found by the sno that get_hangsa_fix_sno returns for the
            // selected row, not by the row index.
            string jj_sno = get_hangsa_fix_sno(index).ToString();
            string old_val = dataGridView1.Rows[index].Cells[1].FormattedValue.ToString();
            string old_val2 = dataGridView1.Rows[index].Cells[2].FormattedValue.ToString();       

            isnotloading = false;
            // The update goes to 창 when comboBox2 shows "전체" and to 창y otherwise.
            string sql_save0 = "update 창 set sgs = ?, sdan = ?, ssub = ?, stjun = ?, sjun = ?, sgt = ?, sp_t = ?, ayoung = ? where sno = " + jj_sno;
            if (comboBox2.Text != "전체")
            {
                sql_save0 = "update 창y set sgs = ?, sdan = ?, ssub = ?, stjun = ?, sjun = ?, sgt = ?, sp_t = ?, ayoung = ? where sno = " + jj_sno;
            }
            OleDbCommand cmd0 = new OleDbCommand(sql_save0, conn);
            // Parameters must be added in the order of the ? marks, because OleDb ignores their
            // names. That is why stjun is added before sjun, matching the SET list.
            cmd0.Parameters.AddWithValue("@sgs", gg_val[0]);
            cmd0.Parameters.AddWithValue("@sdan", gg_val[1]);
            cmd0.Parameters.AddWithValue("@ssub", gg_val[2]);
            cmd0.Parameters.AddWithValue("@stjun", gg_val[4]);
            cmd0.Parameters.AddWithValue("@sjun", gg_val[3]);
            cmd0.Parameters.AddWithValue("@sgt", gg_val[5]);
            cmd0.Parameters.AddWithValue("@sp_t", gg_val[6]);
            cmd0.Parameters.AddWithValue("@ayoung", gg_val[7]);
            cmd0.ExecuteNonQuery();

            if (comboBox2.Text == "전체")
            {
                // In the all-areas view, the row's Column_sgno value and the area's first
                // character (for example "자" or "동") are written to year_table.
                string asg_sgno = dataGridView1["Column_sgno", index].FormattedValue.ToString();
                update_year_table_subj(asg_sgno, gg_val[0][0].ToString()); // 자율 또는 자치
            }
            else
            {
                save_selected_yungyuk(false, conn);
            }
            // load_data reuses the open connection, so conn is closed only after the reload.
            load_data(conn);

            conn.Close();
            // If the edited row is not the last, it is tinted lavender and the selection moves to
            // the row returned by find_downidx_except_fixchasi, with every column selected, so the
            // next double-click fills the following row. A result of -1 leaves nothing selected.
            if (index < dataGridView1.Rows.Count - 1)
            {
                dataGridView1.ClearSelection();
                try
                {
                    dataGridView1.Rows[index].DefaultCellStyle.BackColor = Color.Lavender;
                }
                catch
                {

                }
                int down_idx = find_downidx_except_fixchasi(index);
                if (down_idx != -1)
                {
                    for (int ccr = 0; ccr < dataGridView1.ColumnCount; ccr++)
                    {
                        dataGridView1.Rows[down_idx].Cells[ccr].Selected = true;
                    }
                }
            }
            try
            {
                // Restores the earlier scroll position; an index that no longer fits after the
                // reload is swallowed.
                dataGridView1.FirstDisplayedScrollingRowIndex = first_row;
            }
            catch
            {

            }
            // Marks the data dirty for both save flags, then refreshes the tints, status-strip
            // totals and set_haldongsisu against the reloaded schedule.
            isnotloading = true;
            data_changed = true;
            data_changed_timesave = true;
            set_sample_color();
            set_toolstrip_label();
            set_haldongsisu();

        }

        /// <summary>
        /// For ayear "1" or "2", both "자율활동" and "봉사활동" become "자율⋅자치활동". For example, ayear "2"
        /// with "봉사활동" gives "자율⋅자치활동", while for ayear "3" every input is returned unchanged.
        /// </summary>
        private string fix_youngyuk(string aa)
        {
            if (ayear == "1" || ayear == "2")
            {
                if (aa == "자율활동" || aa == "봉사활동")
                {
                    return "자율⋅자치활동";
                }
            }
            return aa;
        }

        /// <summary>
        /// Mouse-up selects the clicked sample row, so SelectedRows[0] in send_ex_jindo refers to
        /// it. A right click also opens contextMenuStrip5 slightly right of and above the cursor.
        /// Header clicks have RowIndex -1 and are ignored.
        /// </summary>
        private void dataGridView2_CellMouseUp(object sender, DataGridViewCellMouseEventArgs e)
        {
            try
            {
                if (e.RowIndex >= 0)
                {
                    dataGridView2.Rows[e.RowIndex].Selected = true;
                    if (e.Button == MouseButtons.Right)
                    {
                        Point MyPosition = new Point(MousePosition.X + 7, MousePosition.Y - 10);
                        contextMenuStrip5.Show(MyPosition);
                    }
                }
            }
            catch { }

        }

        private void 진도표에넣기ToolStripMenuItem_Click(object sender, EventArgs e)
        {

            // This menu entry runs the same copy as a double-click on a sample row.
            send_ex_jindo();
        }

        /// <summary>
        /// Opens year_table.mdb for a single update. An empty sgno, or one starting with "5", is
        /// skipped before the file is opened.
        /// </summary>
        private void update_year_table_subj(string sgno, string sub)
        {
            if (sgno == "" || sgno[0].ToString() == "5")
            {
                return;
            }
            OleDbConnection Conny = new OleDbConnection(@"Provider=Microsoft.Jet.OLEDB.4.0;Data Source=year_table.mdb");
            Conny.Open();
            update_year_table_subj(sgno, sub, Conny);
            Conny.Close();
        }

        /// <summary>
        /// Sets asubj to the area initial on year_table rows whose anow equals sgno. The skip rule
        /// is repeated so callers passing their own connection get it too.
        /// </summary>
        private void update_year_table_subj(string sgno, string sub, OleDbConnection Conny)
        {
            if (sgno == "" || sgno[0].ToString() == "5")
            {
                return;
            }           
            OleDbCommand cmd_subj = new OleDbCommand("update year_table set asubj = ? where anow = ?", Conny);
            cmd_subj.Parameters.AddWithValue("@asubj", sub);
            cmd_subj.Parameters.AddWithValue("@anow", sgno);
            cmd_subj.ExecuteNonQuery();
        }

        /// <summary>
        /// Creates apply_alldata.Form1 with "1" and sets chasi_subj2 to "창" without showing it; the
        /// wait cursor covers both steps.
        /// </summary>
        private void set_chasi()
        {
            Cursor.Current = Cursors.WaitCursor;
            dravalio.schoolmaster.apply_alldata.Form1 app = new schoolmaster.apply_alldata.Form1("1");
            app.chasi_subj2 = "창";
            Cursor.Current = Cursors.Default;
        }

        private void button7_Click_1(object sender, EventArgs e)
        {
            // When the box is unchecked, autochasi in smm.ini is forced to "1" around set_chasi
            // and set back to "0" afterwards. set_chasi therefore always runs with the setting on,
            // while the saved choice is kept.
            if (checkBox_autochasi.Checked == false)
            {
                inicls.IniControl.setIni(".\\smm.ini", "subjindo", "autochasi", "1");
            }
            set_chasi();
            if (checkBox_autochasi.Checked == false)
            {
                inicls.IniControl.setIni(".\\smm.ini", "subjindo", "autochasi", "0");
            }
            data_changed = true;
            data_changed_timesave = true;
            re_load_data();
            dataGridView1.Focus();
        }

        private void checkBox_autochasi_Click(object sender, EventArgs e)
        {
            // Saves the box state as "1" or "0" under subjindo/autochasi and raises jucha_changed.
            string jd_val = "1";
            if (checkBox_autochasi.Checked == false)
            {
                jd_val = "0";
            }
            inicls.IniControl.setIni(".\\smm.ini", "subjindo", "autochasi", jd_val);
            jucha_changed = true;
        }

        /// <summary>
        /// Writes per-area planned hours for the chosen semester to the status labels. When targets
        /// exist, it also shows the difference from changche_1hak_g or changche_2hak_g; a -1 in
        /// changche_1hak_g[0] means no targets are set.
        /// </summary>
        private void set_toolstrip_label()
        {
            // Years 1 and 2 use three areas, since 봉사 folds into 자율⋅자치. The list order gives the
            // index into ard and into the target arrays.
            List<string> m_list = new List<string>() { "자", "동", "봉", "진" };
            if (ayear == "1" || ayear == "2")
            {
                m_list = new List<string>() { "자", "동", "진" };
            }
            int[] ard;               
            if (comboBox2.Text == "전체")
            {
                ard = new int[4];
                int dayhang = 0; 
                // Only the first maxday rows are counted. A row whose column 1 is empty, or whose
                // initial is not in m_list, throws inside the try, so neither ard nor dayhang
                // counts it. For example, with ayear "3", rows "동아리활동", "진로활동" and "" give ard
                // {0,1,0,1} and dayhang 2.
                for (int i = 0; i < maxday; i++)
                {
                    try
                    {                         
                        ard[m_list.IndexOf(dataGridView1[1, i].FormattedValue.ToString()[0].ToString())]++;
                        dayhang++;
                    }
                    catch { }
                }
                int[] ar = new int[4] { 0, 0, 0, 0 };
                int[] ar2 = new int[4] { 0, 0, 0, 0 };

                string ar_val_sta = " ◆1학기 총시수(행사포함): ";
                int total_sum_num;
                int total_sum_num2;
                if (radioButton_hak1.Checked == true)
                {
                    for (int i = 0; i < ard.Length; i++)
                    {
                        ar[i] = ard[i];
                        // ar2 holds count minus target; for example, 12 counted against a target
                        // of 15 gives -3.
                        ar2[i] = ar[i] - changche_1hak_g[i];
                    }
                    total_sum_num = dayhang;
                    total_sum_num2 = total_sum_num - changche_total_1hak_g;
                    toolStripStatusLabel1.Text = "☞ 1학기 편성시수(행사포함):";
                }
                else
                {
                    for (int i = 0; i < ard.Length; i++)
                    {
                        ar[i] = ard[i];
                        ar2[i] = ar[i] - changche_2hak_g[i];
                    }
                    total_sum_num = dayhang;
                    total_sum_num2 = total_sum_num - changche_total_2hak_g;
                    ar_val_sta = " ◆2학기 총시수(행사포함): ";
                    toolStripStatusLabel1.Text = "☞ 2학기 편성시수(행사포함):";
                }

                // With no targets set, the area labels show counts only, and only the total label
                // carries a difference.
                if (changche_1hak_g[0] == -1)
                {
                    tcolor = SystemColors.Control;
                    if (ayear == "1" || ayear == "2")
                    {
                        toolStripStatusLabel2.Text = "▶자율⋅자치: " + ar[0].ToString();
                        toolStripStatusLabel2.BackColor = tcolor;
                        toolStripStatusLabel3.Text = " ▶동아리: " + ar[1].ToString();
                        toolStripStatusLabel3.BackColor = tcolor;
                        toolStripStatusLabel4.Text = " ▶진로: " + ar[2].ToString();
                        toolStripStatusLabel4.BackColor = tcolor;
                    }
                    else
                    {
                        toolStripStatusLabel2.Text = "▶자율: " + ar[0].ToString();
                        toolStripStatusLabel2.BackColor = tcolor;
                        toolStripStatusLabel3.Text = " ▶동아리: " + ar[1].ToString();
                        toolStripStatusLabel3.BackColor = tcolor;
                        toolStripStatusLabel4.Text = " ▶봉사: " + ar[2].ToString();
                        toolStripStatusLabel4.BackColor = tcolor;
                        toolStripStatusLabel5.Text = " ▶진로: " + ar[3].ToString();
                        toolStripStatusLabel5.BackColor = tcolor;
                    }
                    toolStripStatusLabel6.Text = ar_val_sta + total_sum_num.ToString() + " (" + pmnum(total_sum_num2) + ")";
                    toolStripStatusLabel6.BackColor = tcolor;
                }
                else
                {
                    if (ayear == "1" || ayear == "2")
                    {
                        // Building the label text calls pmnum before the BackColor line reads
                        // tcolor, so each label's colour follows its own difference: orange below
                        // target.
                        toolStripStatusLabel2.Text = "▶자율⋅자치: " + ar[0].ToString() + " (" + pmnum(ar2[0]) + ") ";
                        toolStripStatusLabel2.BackColor = tcolor;
                        toolStripStatusLabel3.Text = "▶동아리: " + ar[1].ToString() + " (" + pmnum(ar2[1]) + ") ";
                        toolStripStatusLabel3.BackColor = tcolor;
                        toolStripStatusLabel4.Text = "▶진로: " + ar[2].ToString() + " (" + pmnum(ar2[2]) + ") ";
                        toolStripStatusLabel4.BackColor = tcolor;
                    }
                    else
                    {
                        toolStripStatusLabel2.Text = "▶자율: " + ar[0].ToString() + " (" + pmnum(ar2[0]) + ") ";
                        toolStripStatusLabel2.BackColor = tcolor;
                        toolStripStatusLabel3.Text = "▶동아리: " + ar[1].ToString() + " (" + pmnum(ar2[1]) + ") ";
                        toolStripStatusLabel3.BackColor = tcolor;
                        toolStripStatusLabel4.Text = "▶봉사: " + ar[2].ToString() + " (" + pmnum(ar2[2]) + ") ";
                        toolStripStatusLabel4.BackColor = tcolor;
                        toolStripStatusLabel5.Text = "▶진로: " + ar[3].ToString() + " (" + pmnum(ar2[3]) + ") ";
                        toolStripStatusLabel5.BackColor = tcolor;
                    }
                    toolStripStatusLabel6.Text = ar_val_sta + total_sum_num.ToString() + " (" + pmnum(total_sum_num2) + ")";
                    toolStripStatusLabel6.BackColor = tcolor;
                }
            }
            else
            {
                // In a single-area view, every one of the first maxday rows is counted because the
                // loop body cannot throw, so the total equals the row count.
                int dayhang = 0;
                for (int i = 0; i < maxday; i++)
                {
                    try
                    {                           
                        dayhang++;
                    }
                    catch { }
                }
                int sum_idx = 0;

                // The area index comes from the first character of comboBox2; for example, "동아리활동"
                // gives index 1 and the label "▶동아리: ".
                string kji = comboBox2.Text[0].ToString();
                sum_idx = m_list.IndexOf(kji);
                string m_name = "▶" + comboBox2.Text.Replace("활동", "") + ": ";

                int total_sum_num;
                int total_sum_num2;
                if (radioButton_hak1.Checked == true)
                {

                    total_sum_num = dayhang;
                    total_sum_num2 = total_sum_num - changche_1hak_g[sum_idx];
                    toolStripStatusLabel1.Text = "☞ 1학기 편성시수(행사포함): ";
                }
                else
                {

                    total_sum_num = dayhang;
                    total_sum_num2 = total_sum_num - changche_2hak_g[sum_idx];
                    toolStripStatusLabel1.Text = "☞ 2학기 편성시수(행사포함):";
                }

                if (changche_1hak_g[0] == -1)
                {
                    tcolor = SystemColors.Control;
                    toolStripStatusLabel2.Text = m_name + total_sum_num.ToString();
                    // pmnum is called here only to set tcolor; the text shows no difference.
                    pmnum(total_sum_num2);
                    toolStripStatusLabel2.BackColor = tcolor;
                    toolStripStatusLabel3.Text = "";
                    toolStripStatusLabel3.BackColor = SystemColors.Control;
                    toolStripStatusLabel4.Text = "";
                    toolStripStatusLabel4.BackColor = SystemColors.Control;
                    toolStripStatusLabel5.Text = "";
                    toolStripStatusLabel5.BackColor = SystemColors.Control;
                    toolStripStatusLabel6.Text = "";
                    toolStripStatusLabel6.BackColor = SystemColors.Control;
                    toolStripStatusLabel_an.Text = "";
                    toolStripStatusLabel_an.BackColor = SystemColors.Control;
                }
                else
                {
                    toolStripStatusLabel2.Text = m_name + total_sum_num.ToString() + " (" + pmnum(total_sum_num2) + ") ";
                    toolStripStatusLabel2.BackColor = tcolor;
                    toolStripStatusLabel3.Text = "";
                    toolStripStatusLabel3.BackColor = SystemColors.Control;
                    toolStripStatusLabel4.Text = "";
                    toolStripStatusLabel4.BackColor = SystemColors.Control;
                    toolStripStatusLabel5.Text = "";
                    toolStripStatusLabel5.BackColor = SystemColors.Control;
                    toolStripStatusLabel6.Text = "";
                    toolStripStatusLabel6.BackColor = SystemColors.Control;
                    toolStripStatusLabel_an.Text = "";
                    toolStripStatusLabel_an.BackColor = SystemColors.Control;
                }
            }
        }

        /// <summary>
        /// Formats a difference with an explicit sign and sets tcolor as a side effect. For
        /// example, -3 gives "-3" and orange, 2 gives "+2", and 0 gives "0"; the last two use the
        /// control colour.
        /// </summary>
        private string pmnum(int num)
        {
            if (num < 0)
            {
                tcolor = Color.Orange;
                return num.ToString();
            }
            else if (num > 0)
            {
                tcolor = SystemColors.Control;
                return "+" + num.ToString();
            }
            else
            {
                tcolor = SystemColors.Control;
                return num.ToString();
            }

        }

        /// <summary>
        /// Maps an area initial to 0-3, in the same order as the four-area list in
        /// set_toolstrip_label. "안" maps to 4 and anything else to 5.
        /// </summary>
        private int get_youngindex(string youngyuk)
        {
            if (youngyuk == "자")
            {
                return 0;
            }
            else if (youngyuk == "동")
            {
                return 1;
            }
            else if (youngyuk == "봉")
            {
                return 2;
            }
            else if (youngyuk == "진")
            {
                return 3;
            }
            else if (youngyuk == "안")
            {
                return 4;
            }
            return 5;
        }

        private void button4_Click(object sender, EventArgs e)
        {
            changche_gojung gojung_form = new changche_gojung();
            gojung_form.ShowDialog();
            // The data is marked changed whatever the dialog returns.
            data_changed = true;
            data_changed_timesave = true;
        }

        /// <summary>
        /// Saves position, size and maximized state under RegSetting in HKCU, creating the key if
        /// it is absent. Nothing is written while the window is minimized, and any registry error
        /// is swallowed.
        /// </summary>
        void save_regi()
        {
            if (this.WindowState == FormWindowState.Minimized)
            {
                return;
            }
            try
            {

                Microsoft.Win32.RegistryKey hamsubase = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(RegSetting, true);
                if (hamsubase == null)
                {
                    hamsubase = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(RegSetting);
                }
                int X = 10;
                int Y = 10;
                try
                {
                    X = this.Location.X;
                    Y = this.Location.Y;
                }
                catch
                {
                    X = 10;
                    Y = 10;
                }
                // Each coordinate is checked on its own; for example, a saved X of 1400 becomes 10
                // while Y is kept.
                if (X > 1000)
                {
                    X = 10;
                }
                if (Y > 600)
                {
                    Y = 10;
                }

                hamsubase.SetValue("positionX", X, Microsoft.Win32.RegistryValueKind.DWord);
                hamsubase.SetValue("positionY", Y, Microsoft.Win32.RegistryValueKind.DWord);
                hamsubase.SetValue("sizeX", this.Size.Width, Microsoft.Win32.RegistryValueKind.DWord);
                hamsubase.SetValue("sizeY", this.Size.Height, Microsoft.Win32.RegistryValueKind.DWord);
                if (this.WindowState == FormWindowState.Maximized)
                {
                    hamsubase.SetValue("max", 1, Microsoft.Win32.RegistryValueKind.DWord);
                }
                else
                {
                    hamsubase.SetValue("max", 0, Microsoft.Win32.RegistryValueKind.DWord);
                }
                hamsubase.Close();
            }
            catch { }

        }


    }
}
