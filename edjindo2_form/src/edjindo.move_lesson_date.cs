/*
 * Handles changes to lesson dates and subject tables from the edjindo progress grid: moving one
 * entry to another date, drag moves between two days, the all-subject editor, lists read from
 * gsisup.mdb, and sending selected rows to another subject table. Data goes from a grid row and a
 * dialog into two Jet databases, sj<hakgi>.mdb with per-subject tables keyed by sno and sno2 that
 * link to a day through sgno, and year_table.mdb, whose year_table rows are keyed by anow and
 * carry asubj. Writes follow a fixed order: pending grid edits are saved, re_select_cells and
 * backup_temp take an undo snapshot, the tables are updated, apply_alldata recomputes progress,
 * and load_data reloads the grid. fix_subjsave and get_subj_tablename map several subject codes
 * onto the shared tables "창" and "통", so two different codes can live in one table.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Data.OleDb;
using System.IO.Compression;
using System.Runtime.InteropServices.ComTypes;
using dravalio.schoolmaster.subj_tong;
using dravalio.schoolmaster.edjindo2_form2;
using dravalio.schoolmaster.edjindo2_form3;

namespace dravalio.schoolmaster.edjindo2_form
{
    public sealed partial class edjindo : Form
    {
        /// <summary>
        /// Moves the entry on grid row rr to a day chosen in pop_change_mmdd, then reloads and
        /// selects the row that now holds the new sgno; cc is the column to focus, and -1 means
        /// Column2.
        /// </summary>
        void change_jindo_mmdd_old(int rr, int cc)
        {
            // is_hjg returns "" for a free row. Any other code blocks the change: "2" and "3" get
            // their own messages, and every other nonempty code keeps the default message set
            // below.
            string hj = is_hjg(rr);
            if(hj != "")
            {
                string j_mess = "선택한 진도는 행사로 설정되어 있어서 변경 불가능합니다.\r\n변경을 하려면 먼저 행사를 삭제해야 합니다.";
                if (hj == "2")
                {
                    j_mess = "선택한 진도는 주제통합으로 설정되어 있어서 변경 불가능합니다.\r\n변경을 하려면 먼저 주제통합에서 제외해야 합니다.";
                }
                else if (hj == "3")
                {
                    j_mess = "선택한 진도는 고정진도로 설정되어 있어서 변경 불가능합니다.\r\n변경을 하려면 먼저 고정진도를 해제해야 합니다.";
                }
                show_popup_message(j_mess, kjuclass.Form1.image_selection.no);               
                return;
            }
            // Pending grid edits are written before the dialog reads the database, so the dialog
            // sees current data; in the 통합 view the "통" progress is recomputed as well.
            if(data_changed)
            {
                save_db();
                if (comboBox1.Text == "통합")
                {
                    if (data_changed || jucha_changed)
                    {
                        apply_alldata.Form1 af = new apply_alldata.Form1("1");
                        af.set_jucha_jindo_new_subj(get_hakgi(), "통");
                        af.Dispose();
                    }
                }
            }
            string mmdd = "";
            // The row header is split on '주' and the text after the first one is used as the date,
            // so a header like "3주 03/15" gives "03/15". A header without '주' leaves mmdd empty.
            string[] nal_this_arry = dataGridView1.Rows[rr].HeaderCell.FormattedValue.ToString().Split('주');
            if (nal_this_arry.Length >= 2)
            {
                mmdd = nal_this_arry[1].Trim();
            }
            string sgno = dataGridView1["Column_sgno", rr].FormattedValue.ToString();
            string sno2_old = dataGridView1["Column_sno2", rr].FormattedValue.ToString();
            pop_change_mmdd pcm = new pop_change_mmdd();
            pcm.Ee_load_db_hakgi = get_hakgi();
            pcm.Ee_load_db_sub = comboBox1.Text;
            pcm.Ee_load_db_sgno = sgno;
            pcm.Ee_load_db_st2 = st2;
            pcm.Ee_load_db_mmdd = mmdd;
            // Nothing is written unless the dialog returns OK with a nonempty Sgnook.
            if (pcm.ShowDialog() == DialogResult.OK)
            {
                string sgno_new = pcm.Sgnook;
                string subj_ar = pcm.Subjar;
                if (sgno_new != "")
                {
                    // The selection is reset and an undo snapshot is taken before any database
                    // write, so the whole move is one undo step.
                    re_select_cells(true);
                    backup_temp();//undo 를 위한 백업
                    Cursor.Current = Cursors.WaitCursor;
                    OleDbConnection Conn = new OleDbConnection();
                    string stext = "sj" + get_hakgi() + ".mdb";
                    Conn.ConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + stext;
                    Conn.Open();
                    OleDbConnection Conny = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=year_table.mdb");
                    Conny.Open();
                    // Only the first character of the combo text is passed as the source subject;
                    // subj_ar, from the dialog, is the subject on the target day.
                    List<string> glist = move_jndo_mmdd(comboBox1.Text[0].ToString(), subj_ar, sgno, sgno_new, sno2_old, Conn, Conny);
                    // move_jndo_mmdd returns an empty list only when the old and new sgno are
                    // equal, and in that case nothing is recomputed or reloaded.
                    if(glist.Count > 0)
                    {
                        apply_alldata.Form1 af = new apply_alldata.Form1("1");
                        // Here an empty subject string is passed together with both open
                        // connections, unlike the "통" call made before the dialog.
                        af.set_jucha_jindo_new_subj(get_hakgi(), "", Conny, Conn);
                        af.Dispose();
                        pop_add_new_jindo af2 = new pop_add_new_jindo(1);
                        // The list holds one entry for the target day, the table name and sgno
                        // joined by レ, which gojung_remove receives.
                        af2.gojung_remove(glist, Conn, Conny);
                        load_data(Conn);
                        set_tonghap_sisu();
                    }
                    Conn.Close();
                    Conny.Close();
                    Cursor.Current = Cursors.Default;
                    // After the reload the row is found by sgno rather than by index, because the
                    // moved entry usually sits on a different row. If no row matches, the current
                    // cell is left unchanged.
                    int alert_r = -1;
                    for (int i = 0; i < dataGridView1.Rows.Count; i++)
                    {
                        if (sgno_new == dataGridView1["Column_sgno", i].FormattedValue.ToString())
                        {
                            alert_r = i;
                            break;
                        }
                    }
                    if (alert_r >= 0)
                    {
                        if (cc == -1)
                        {
                            dataGridView1.CurrentCell = dataGridView1["Column2", alert_r];
                        }
                        else
                        {
                            dataGridView1.CurrentCell = dataGridView1[cc, alert_r];
                        }
                        dataGridView1["Column2", alert_r].Selected = true;
                    }
                }
            }
            pcm.Dispose();
        }

        /// <summary>
        /// Moves or swaps lesson entries between days sgno_1 and sgno_2 on the given connections.
        /// Returns false when the days are the same or both subjects are empty, and true otherwise.
        /// Codes are first mapped to table names, so two codes that share a table are handled as a
        /// reorder inside that table rather than as a swap.
        /// </summary>
        public bool do_drag_move_mmdd(string subj1, string subj2, string sgno_1, string sgno_2, string ahakgi, OleDbConnection Conn, OleDbConnection Conny)
        {//수업일시 =>수업일시
            if (sgno_1 == sgno_2)
            {
                return false;
            }
            if(subj1 == "" && subj2 == "")
            {
                return false;
            }
            string fsub1 = fix_subjsave(subj1);
            string fsub2 = fix_subjsave(subj2);
            popup_subj_edit pse = new popup_subj_edit(1);
            // Same table: the row on sgno_1 is moved to the position of the row on sgno_2.
            // get_sno_from_sj gives "" for a day with no row, and that value is passed on as it
            // is.
            if(fsub1 == fsub2)
            {
                //fsub1 == "" 도 드롭다운기능에서 통합끼리 날짜 옮기기로 할수 있음.
                string ssno1 = get_sno_from_sj(fsub1, sgno_1, Conn);
                string ssno2 = get_sno_from_sj(fsub1, sgno_2, Conn);
                pse.move_selected_row_sj(ssno1, ssno2, fsub1, "", true, Conn);
                if(fsub1 == "창" || fsub1 == "통")
                {
                    if (fsub1 == "창")
                    {
                        // Only in "창" is the year_table subject of the two days exchanged, and
                        // only when the codes differ; for "통" the year_table rows stay as they
                        // are.
                        if (subj1 != subj2)
                        {
                            //같은 창의체험이긴 한데 과목을 선택해서 바꿨을 때 그 과목을 수행해야 하는 경우임
                            edit_year_table_subj_by_anow(sgno_2, subj1, Conny);
                            edit_year_table_subj_by_anow(sgno_1, subj2, Conny);
                        }
                    }
                }
            }
            else
            {
                if (subj1 != "")
                {// sgno_1 이 "" 인 경우 표에서 과목이 비워져 있는 경우. 누가리방지. 수업을하지 않는 날의 경우는 sgno 가 "" 임
                    string ssno1 = get_sno_from_sj(fsub1, sgno_1, Conn);
                    string ssno2 = "1";
                    // Both sgno values must be integer text at this point. They are compared as
                    // numbers to tell whether the entry moves up or down.
                    int isgno1 = int.Parse(sgno_1);
                    int isgno2 = int.Parse(sgno_2);
                    // Moving up: the smallest sno among fsub1 rows with sgno between sgno_2 and
                    // sgno_1 becomes the target. For example, dragging from day 20 to day 12, with
                    // rows on days 12, 15 and 20 at sno 4, 5 and 6, gives ssno2 = 4. If no row
                    // falls in the range, ssno2 stays "1".
                    if (isgno1 > isgno2)
                    {
                        OleDbCommand comm1 = new OleDbCommand("Select sno From " + fsub1 + " Where sgno >= ? and sgno <= ? order by sno", Conn);
                        comm1.Parameters.AddWithValue("?", sgno_2);
                        comm1.Parameters.AddWithValue("?", sgno_1);
                        OleDbDataReader reader = comm1.ExecuteReader();
                        while (reader.Read())
                        {
                            ssno2 = reader[0].ToString();
                            break;
                        }
                        reader.Close();
                    }
                    else
                    {//아래로 이동
                        // Moving down: the largest sno in the range is used instead, and the row's
                        // own sno is the fallback when the range holds none.
                        ssno2 = ssno1;
                        OleDbCommand comm1 = new OleDbCommand("Select sno From " + fsub1 + " Where sgno >= ? and sgno <= ? order by sno desc", Conn);
                        comm1.Parameters.AddWithValue("?", sgno_1);
                        comm1.Parameters.AddWithValue("?", sgno_2);
                        OleDbDataReader reader = comm1.ExecuteReader();
                        while (reader.Read())
                        {
                            ssno2 = reader[0].ToString();
                            break;
                        }
                        reader.Close();
                    }
                    pse.move_selected_row_sj(ssno1, ssno2, fsub1, "", true, Conn);
                }
                // Different tables: the two days exchange their year_table subjects whether or not
                // subj1 had a row. An empty subj1 therefore clears sgno_2, and subj2 is written
                // onto sgno_1.
                edit_year_table_subj_by_anow(sgno_2, subj1, Conny);
                edit_year_table_subj_by_anow(sgno_1, subj2, Conny);
            }
            // Progress is recomputed for each distinct nonempty table. setting_con_chasi_fix then
            // gets both names joined by a comma with outer commas trimmed, so "" and "창" give "창",
            // and two equal names give "창,창".
            apply_jucha_new(fsub1, fsub2, ahakgi, Conny, Conn);
            string sa3 = fsub1 + "," + fsub2;
            pse.setting_con_chasi_fix(sa3.Trim(','), "", Conn);
            pse.Dispose();
            return true;
        }
        /// <summary>
        /// Returns the sno of the row in table subjt whose sgno matches, or "" if there is none.
        /// When several rows match, the last one read is returned.
        /// </summary>
        string get_sno_from_sj(string subjt, string sgno, OleDbConnection Connsj)
        {
            string rt = "";
            OleDbCommand comm1 = new OleDbCommand("Select sno From " + subjt + " Where sgno = ?", Connsj);
            comm1.Parameters.AddWithValue("?", sgno);
            OleDbDataReader reader = comm1.ExecuteReader();
            while (reader.Read())
            {
                rt = reader[0].ToString();
            }
            reader.Close();
            return rt;
        }
        /// <summary>
        /// Recomputes progress through one apply_alldata form. It makes a single call when both
        /// names are the same table, skips empty names, and so makes at most two calls.
        /// </summary>
        void apply_jucha_new(string fsub1, string fsub2, string ahakgi, OleDbConnection Conny, OleDbConnection Conn)
        {
            apply_alldata.Form1 af = new apply_alldata.Form1("1");
            if (fsub1 == fsub2)
            {
                if (fsub1 != "")
                {
                    af.set_jucha_jindo_new_subj(ahakgi, fsub1, Conny, Conn);
                }
            }
            else
            {
                if (fsub1 != "")
                {
                    af.set_jucha_jindo_new_subj(ahakgi, fsub1, Conny, Conn);
                }
                if (fsub2 != "")
                {
                    af.set_jucha_jindo_new_subj(ahakgi, fsub2, Conny, Conn);
                }
            }
            af.Dispose();
        }
        /// <summary>
        /// Sets asubj on the year_table day whose anow equals the given value; if no day matches,
        /// nothing changes.
        /// </summary>
        void edit_year_table_subj_by_anow(string anow, string subj, OleDbConnection Conny)
        {
            string stextx = "update year_table set asubj = ? where anow = ?";
            OleDbCommand comm2 = new OleDbCommand(stextx, Conny);
            comm2.Parameters.AddWithValue("?", subj);
            comm2.Parameters.AddWithValue("?", anow);
            comm2.ExecuteNonQuery();
        }

        /// <summary>
        /// Maps the listed codes to the table that stores them, "창" or "통", and returns any other
        /// code trimmed.
        /// </summary>
        string fix_subjsave(string subj)
        {//db에 있는 과목명으로 변경
            if (subj == "자" || subj == "동" || subj == "봉" || subj == "진" || subj == "안")
            {
                return "창";
            }
            else if (subj == "바" || subj == "슬" || subj == "즐")
            {
                return "통";
            }
            return subj.Trim();
        }
        /// <summary>
        /// Puts the sub1 entry on day sgno2, marks both that day and the row with 'g', and writes
        /// sub2 back onto the old day sgno1. The row is found by sno2 when sno21 is set, and
        /// otherwise by its old sgno. The returned list is empty only when the days are equal;
        /// otherwise it holds the one target entry.
        /// </summary>
        public List<string> move_jndo_mmdd(string sub1, string sub2, string sgno1, string sgno2, string sno21, OleDbConnection Connsj, OleDbConnection Conny)
        {
            List<string> global_list = new List<string>();
            if (sgno1 == sgno2)
            {
                return global_list;
            }
            global_list.Add(get_subj_tablename(sub1) + "レ" + sgno2);
            string stextx = "update year_table set asubj = ?, sjg = 'g' where anow = ?";
            OleDbCommand comm2 = new OleDbCommand(stextx, Conny);
            comm2.Parameters.AddWithValue("?", sub1);
            comm2.Parameters.AddWithValue("?", sgno2);
            comm2.ExecuteNonQuery();
            // sno21 goes into the SQL text directly, so when it is nonempty it must be numeric
            // sno2 text.
            stextx = "update " + get_subj_tablename(sub1) + " set sgno = ?, sp1 = 'g' where sno2 = " + sno21;
            if (sno21 == "")
            {
                stextx = "update " + get_subj_tablename(sub1) + " set sgno = ?, sp1 = 'g' where sgno = ?";
            }
            OleDbCommand comm1 = new OleDbCommand(stextx, Connsj);
            comm1.Parameters.AddWithValue("?", sgno2);
            if (sno21 == "")
            {
                comm1.Parameters.AddWithValue("?", sgno1);
            }
            comm1.ExecuteNonQuery();

            //drag 한 곳이 상대편으로 가야 하는경우
            if(get_subj_tablename(sub1) == get_subj_tablename(sub2))
            {
                // Within one table the old day takes sub2 only when the codes differ; identical
                // codes leave the old day's subject as it was.
                if (sub1 != sub2 && sgno1 != "")
                {
                    stextx = "update year_table set asubj = ? where anow = ?";
                    comm2 = new OleDbCommand(stextx, Conny);
                    comm2.Parameters.AddWithValue("?", sub2);
                    comm2.Parameters.AddWithValue("?", sgno1);
                    comm2.ExecuteNonQuery();
                }
                return global_list;
            }
            if (sgno1 != "")//sgno1 이 원래 내가 선택한 날
            {
                //sub2 는 "" 일 수 있음
                stextx = "update year_table set asubj = ? where anow = ?";
                // An empty sub2 is written as it is, which clears the subject of the old day.
                comm2 = new OleDbCommand(stextx, Conny);
                comm2.Parameters.AddWithValue("?", sub2);
                comm2.Parameters.AddWithValue("?", sgno1);
                comm2.ExecuteNonQuery();
            }
            return global_list;
        }
        /// <summary>
        /// Table lookup used by move_jndo_mmdd. Codes outside both groups come back unchanged and,
        /// unlike fix_subjsave, untrimmed.
        /// </summary>
        string get_subj_tablename(string sub)
        {
            if (sub == "바" || sub == "슬" || sub == "즐")
            {
                return "통";
            }
            else if (sub == "자" || sub == "동" || sub == "봉" || sub == "진" || sub == "안")
            {
                return "창";
            }
            return sub;
        }

        /// <summary>
        /// Opens the all-subject progress editor while this form is hidden. The flags are copied
        /// first because save_db and the later steps can change them, and the copies are restored
        /// if the editor reports no change.
        /// </summary>
        void button9_Click(object sender, EventArgs e)
        {
            bool temp_data_changed = data_changed;
            bool temp_jucha_changed = jucha_changed;
            if (data_changed)
            {
                save_db();
                if (comboBox1.Text == "통합")
                {
                    if (data_changed || jucha_changed)
                    {
                        apply_alldata.Form1 af = new apply_alldata.Form1("1");
                        af.set_jucha_jindo_new_subj(get_hakgi(), "통");
                        af.Dispose();
                    }
                }
            }
            // The undo snapshot is taken before the editor opens, so its work sits on top of a
            // known state.
            re_select_cells(true);
            backup_temp();//undo 를 위한 백업
            Visible = false;
            popup_subj_edit pse = new popup_subj_edit("전과목 진도표 편집", "", get_hakgi());
            pse.Ee_subjedit_all = true;
            pse.ShowDialog();
            bool bc = pse.Ee_changed;
            pse.Dispose();
            // When the editor reports a change, the grid and totals are reloaded, data_changed is
            // cleared and jucha_changed is raised.
            if (bc == true)
            {
                load_data();
                set_tonghap_sisu();
                data_changed = false;
                jucha_changed = true;
            }
            else
            {
                // When nothing changed, the undo step runs if undo is enabled, and both flags go
                // back to their values from before save_db.
                if (picturebox_undo_enable)
                {
                    do_undo();
                    set_undo_redo_button();
                }
                //변경이 없어도 data_changed 가 true 될수있는 경우, 시간수가 바뀌는 형식.
                data_changed = temp_data_changed;
                jucha_changed = temp_jucha_changed;
            }
            Visible = true;
        }

        /// <summary>
        /// Fills hakja_sungchigijun_a and hakja_sungchigijun_b from the table named hakja plus
        /// ayear in gsisup.mdb, sorting rows by jj 'a' or 'b' and dropping empty nn. It returns at
        /// once when isjundam is set. Entries are appended without clearing the lists or checking
        /// for duplicates, so a second call adds everything again.
        /// </summary>
        void get_hakja_sungchigijun()
        {
            if (isjundam == true) return;
            OleDbConnection gsisup_con = new OleDbConnection();
            gsisup_con.ConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=gsisup.mdb";
            gsisup_con.Open();
            OleDbCommand comm2 = new OleDbCommand("Select nn, jj From hakja" + ayear + " Where jj in ('a', 'b')", gsisup_con);
            OleDbDataReader reader = comm2.ExecuteReader();
            while (reader.Read())
            {
                string sn = reader[0].ToString();
                if (sn != "")
                {
                    if (reader[1].ToString() == "a")
                    {
                        hakja_sungchigijun_a.Add(sn);
                    }
                    else
                    {
                        hakja_sungchigijun_b.Add(sn);
                    }
                }
            }
            reader.Close();
            gsisup_con.Close();
        }
        /// <summary>
        /// Returns a sorted list of the nonempty nn values with the given jj from hakja plus syear,
        /// extended with each distinct nonempty line of the grid's Column_sp3. Duplicates within
        /// the database rows are kept; grid lines are added only when not already present.
        /// </summary>
        List<string> get_hakja_sungchigijun_jd(string syear, string jj)
        {
            List<string> returnnalist = new List<string>();
            OleDbConnection gsisup_con = new OleDbConnection();
            gsisup_con.ConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=gsisup.mdb";
            gsisup_con.Open();
            OleDbCommand comm2 = new OleDbCommand("Select nn From hakja" + syear + " Where jj = ?", gsisup_con);
            comm2.Parameters.AddWithValue("?", jj);
            OleDbDataReader reader = comm2.ExecuteReader();
            while (reader.Read())
            {
                string sn = reader[0].ToString();
                if (sn != "")
                {
                    returnnalist.Add(sn);
                }
            }
            reader.Close();
            gsisup_con.Close();
            for (int j = 0; j < dataGridView1.Rows.Count; j++)
            {
                string stext60 = dataGridView1["Column_sp3", j].FormattedValue.ToString();
                if (stext60 != "")
                {
                    // Each CRLF pair is replaced by ロ and the text is split on it, so "x\r\n y"
                    // gives "x" and "y" after trimming. A bare LF does not separate lines.
                    string[] stext600 = stext60.Replace("\r\n", "ロ").Split('ロ');
                    foreach(string s67 in stext600)
                    {
                        string s68 = s67.Trim();
                        if (!s68.Equals(""))
                        {
                            if (!returnnalist.Contains(s68))
                            {
                                returnnalist.Add(s68);
                            }
                        }
                    }
                }
            }
            returnnalist.Sort();
            return returnnalist;
        }

        /// <summary>
        /// Merges each distinct nonempty Column_sp3 line of the grid into list a when jj is "a",
        /// and into list b for any other jj. That list is sorted only when at least one line was
        /// found.
        /// </summary>
        void add_sungcilist_hakja(string jj)
        {
            bool add_b = false;
            for (int j = 0; j < dataGridView1.Rows.Count; j++)
            {
                string stext60 = dataGridView1["Column_sp3", j].FormattedValue.ToString();
                if (stext60 != "")
                {
                    string[] stext600 = stext60.Replace("\r\n", "ロ").Split('ロ');
                    foreach (string s67 in stext600)
                    {
                        string s68 = s67.Trim();
                        if (!s68.Equals(""))
                        {
                            if (jj == "a")
                            {
                                if (!hakja_sungchigijun_a.Contains(s68))
                                {
                                    hakja_sungchigijun_a.Add(s68);
                                }
                            }
                            else
                            {
                                if (!hakja_sungchigijun_b.Contains(s68))
                                {
                                    hakja_sungchigijun_b.Add(s68);
                                }
                            }
                            add_b = true;
                        }
                    }
                }
            }
            if (add_b == true)
            {
                if (jj == "a")
                {
                    hakja_sungchigijun_a.Sort();
                }
                else
                {
                    hakja_sungchigijun_b.Sort();
                }
            }
        }

        /// <summary>
        /// Sends the selected rows of selected_subj to another subject table, reloads the grid and
        /// restores the scroll position. The change flags are raised and set_tonghap_sisu runs even
        /// when sendto_hakja returned early.
        /// </summary>
        private void 학교자율과목으로보내기ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            re_select_cells(true);
            backup_temp();
            int first_rr = dataGridView1.FirstDisplayedScrollingRowIndex;
            ToolStripMenuItem dd = (ToolStripMenuItem)sender;
            sendto_hakja(selected_subj);
            load_data();
            // The saved first row can be out of range after load_data, so a failure to restore it
            // is ignored.
            try
            {
                dataGridView1.FirstDisplayedScrollingRowIndex = first_rr;
            }
            catch { }
            data_changed = true;
            do_setchasi = true;
            data_changed_timesave = true;
            set_tonghap_sisu();
            Cursor.Current = Cursors.Default;
        }
        /// <summary>
        /// Copies or moves the entries of the selected rows into a subject table picked in
        /// pop_hakja_send, possibly in another semester's database, then recomputes progress for
        /// the source and target tables.
        /// </summary>
        void sendto_hakja(string subjj_w)
        {
            //학급과목으로 보내기
            if (dataGridView1.SelectedCells.Count == 0)
            {
                return;
            }
            List<int> slist_rr = new List<int>();
            DataGridViewSelectedCellCollection ssbb = dataGridView1.SelectedCells;
            // Selected cells are reduced to distinct row indexes and sorted, so rows are handled
            // top to bottom whatever the selection order.
            for (int j = 0; j < ssbb.Count; j++)
            {
                int trr1 = ssbb[j].RowIndex;
                if (!slist_rr.Contains(trr1))
                {
                    slist_rr.Add(trr1);
                }
            }
            slist_rr.Sort();
            List<string> slist_sno2 = new List<string>(dataGridView1.SelectedCells.Count);
            List<string> slist_sno2not = new List<string>(dataGridView1.SelectedCells.Count);
            List<string> slist_hjg = new List<string>(dataGridView1.SelectedCells.Count);
            for (int j = 0; j < slist_rr.Count; j++)
            {
                int jj = slist_rr[j];
                string ss68 = is_hjg(jj);
                // Rows with code "1" are only counted and never sent. Rows with "2" or "3" are
                // copied and also listed in slist_sno2not, rows with "" are copied, and rows with
                // no sno2 are skipped.
                if (ss68 == "1")
                {
                    slist_hjg.Add(jj.ToString());
                }
                string sno21 = dataGridView1["Column_sno2", jj].FormattedValue.ToString();
                if (sno21 != "")
                {
                    if (ss68 == "2" || ss68 == "3")
                    {
                        slist_sno2.Add(sno21);
                        slist_sno2not.Add(sno21);
                    }
                    else if (ss68 == "")
                    {
                        slist_sno2.Add(sno21);
                    }
                }
            }
            // When only code-"1" rows are selected, the user is told and nothing is sent.
            if (slist_sno2.Count == 0 && slist_sno2not.Count == 0 && slist_hjg.Count > 0)
            {
                show_popup_message("행사에 적용된 진도는 학교자율과목으로 보낼 수 없습니다.", kjuclass.Form1.image_selection.no);
                return;
            }
            // With a mixed selection, Yes goes on with the other rows, and No or Cancel stops.
            if (slist_hjg.Count > 0)
            {
                kjuclass.Form1 fm = new kjuclass.Form1(2, true, " 행사로 선정된 진도는 학교자율과목으로 보낼 수 없습니다. 행사설정에서 과목명을 수정하세요.\r\n나머지 과목의 진도를 학교자율과목으로 보낼까요?", "예", "아니오", "취소", kjuclass.Form1.poptext_aligion.left_justified);
                fm.kju_margin_x = 20;
                fm.kju_image_view = true;
                fm.kju_image_size = new Size(40, 40);
                fm.kju_image = kjuclass.Form1.image_selection.mark;
                fm.kju_Parent_location = TopLevelControl.Location;
                fm.kju_Parent_size = TopLevelControl.Size;
                fm.kju_X_move = -10;
                DialogResult dr_confirm = fm.ShowDialog();
                if (dr_confirm == DialogResult.Yes)
                {
                    fm.Dispose();
                }
                else if (dr_confirm == DialogResult.No)
                {
                    fm.Dispose();
                    return;
                }
                else if (dr_confirm == DialogResult.Cancel)
                {
                    fm.Dispose();
                    return;
                }
            }
            string a_hakgi = get_hakgi();
            string b_hakgi = "";
            string c_subjjsubj = "";
            string c_subjjmove_or_copy = "";
            pop_hakja_send ph = new pop_hakja_send();
            ph.Ee_comesubj = subjj_w;
            ph.Ee_comehakgi = a_hakgi;
            if (ph.ShowDialog() == DialogResult.OK)
            {
                b_hakgi = ph.Ee_hakgi;
                c_subjjsubj = ph.Ee_subj;
                c_subjjmove_or_copy = ph.Ee_jj;
            }
            // Closing the dialog without OK leaves these values empty, so the method stops here.
            if (c_subjjmove_or_copy == "" || c_subjjsubj == "" || b_hakgi == "")
            {
                return;
            }
            OleDbConnection Conn = null;
            OleDbConnection Connb = null;
            // In the same semester one connection serves as both source and target, which is why
            // only Conn is closed later.
            if (a_hakgi == b_hakgi)
            {
                Conn = new OleDbConnection();
                string stext = "sj" + a_hakgi + ".mdb";
                Conn.ConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + stext;
                Conn.Open();
                Connb = Conn;
            }
            else
            {
                string stext = "sj" + a_hakgi + ".mdb";
                string stextb = "sj" + b_hakgi + ".mdb";
                Conn = new OleDbConnection();
                Conn.ConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + stext;
                Conn.Open();
                Connb = new OleDbConnection();
                Connb.ConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + stextb;
                Connb.Open();
            }
            // Target rows with empty sdan and ssub are renumbered from 7000 in their current sno
            // order. Inserted rows get sno from 5000, so they sort before those rows: two sent
            // rows become 5000 and 5001, while three such existing rows become 7000 to 7002.
            int new_sno = 7000;
            OleDbCommand comm1 = new OleDbCommand("Select sno2 From " + c_subjjsubj + " Where sdan = '' and ssub = '' order by sno", Connb);
            OleDbDataReader reader = comm1.ExecuteReader();
            while (reader.Read())
            {
                comm1 = new OleDbCommand("update " + c_subjjsubj + " set sno = " + new_sno.ToString() + " where sno2 = " + reader[0].ToString(), Connb);
                comm1.ExecuteNonQuery();
                new_sno += 1;
            }
            reader.Close();
            new_sno = 5000;
            // insert_cols selects reader columns for the 15 insert parameters in order: 0 to 8 are
            // sdan through sil, then aweekt, ayoung, sp_t, sp3, sp2 and h. sgno, sp_i and sp1 are
            // not copied, so the new rows have no day.
            int[] insert_cols = { 0, 1, 2, 3, 4, 5, 6, 7, 8, 10, 11, 12, 14, 15, 16 };
            for (int j = 0; j < slist_sno2.Count; j++)
            {
                comm1 = new OleDbCommand("Select sdan, ssub, scs, sct, sgs, sgt, sjun, stjun, sil, sgno, aweekt, ayoung, sp_t, sp_i, sp3, sp2, h, sp1 From " + subjj_w + " Where sno2 = " + slist_sno2[j], Conn);
                reader = comm1.ExecuteReader();
                while (reader.Read())
                {
                    comm1 = new OleDbCommand("insert into " + c_subjjsubj + "(sdan, ssub, scs, sct, sgs, sgt, sjun, stjun, sil, aweekt, ayoung, sno, sp_t, sp3, sp2, h) values(?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, " + new_sno + ", ?, ?, ?, ?)", Connb);
                    foreach (int ic in insert_cols)
                    {
                        comm1.Parameters.AddWithValue("?", reader[ic].ToString());
                    }
                    comm1.ExecuteNonQuery();
                    new_sno += 1;
                }
                reader.Close();
                if (c_subjjmove_or_copy == "0")
                {//복사 이면 원본을 지우지 않고 그대로 냅두고, 이동이면 지운다
                    // Rows with code "2" or "3" stay in the source table even on a move.
                    if(!slist_sno2not.Contains(slist_sno2[j]))
                    {
                        comm1 = new OleDbCommand("delete from " + subjj_w + " where sno2 = " + slist_sno2[j], Conn);
                        comm1.ExecuteNonQuery();
                    }                   
                }
            }
            OleDbConnection Conny = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=year_table.mdb");
            Conny.Open();
            // In the same semester one recomputation covers both tables; otherwise each semester
            // is recomputed on its own connection.
            if (b_hakgi == a_hakgi)
            {
                set_selected_subj_jucha_new(b_hakgi, subjj_w + "," + c_subjjsubj, Conny, Conn);
                Conn.Close();
            }
            else
            {
                set_selected_subj_jucha_new(a_hakgi, subjj_w, Conny, Conn);
                set_selected_subj_jucha_new(b_hakgi, c_subjjsubj, Conny, Connb);
                Conn.Close();
                Connb.Close();
            }
            Conny.Close();
        }

        /// <summary>
        /// Disposes the designer components before the base Form disposal runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
	
}
