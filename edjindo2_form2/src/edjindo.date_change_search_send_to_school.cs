/*
 * Handles three actions on the progress-table grid: moving a selected row's lesson to another date
 * picked in a dialog, searching activity tables into dataGridView2, and copying selected rows into
 * another subject table, possibly in another term. Both modifying paths first save the selection
 * with re_select_cells(true) and take a backup with backup_temp(). They then open Jet connections
 * to sj<term>.mdb and year_table.mdb, apply the change, and call set_jucha_jindo_new_subj to
 * rebuild the week layout. Where that path reaches the grid refresh, the form then reloads and
 * recolors. Which source a search reads depends on comboBox1's text and on the down_changche_*
 * flags.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using System.Data.OleDb;
using dravalio.schoolmaster.edjindo2_form;
using System.Collections.Generic;
using dravalio.schoolmaster.kjuclass;

namespace dravalio.schoolmaster.edjindo2_form2
{
    public partial class edjindo : Form
    {
        //------------------------------------------------
        //선택한 진도 진도채우기(mmdd 불러오기)
        private void change_jindo_mmdd(int rr, int cc)
        {
            // A row whose header cell text is empty has no date assigned, so the method stops here
            // before any dialog opens or any database is touched.
            if (dataGridView1.Rows[rr].HeaderCell.FormattedValue.ToString() == "")
            {
                //예외 - 날짜가 없다.
                show_popup_message("날짜가 배정되지 않은 차시는 바꿀 수 없습니다.", kjuclass.Form1.image_selection.경고);
                return;
            }
            //예외 1
            string jhg = is_hjg(rr);
            // is_hjg returns an empty string when the row is free to change. Codes "2" and "3"
            // each get their own warning, and any other non-empty code keeps the default message
            // set on the next line.
            if (jhg != "")
            {
                string message = "선택한 진도는 행사로 설정되어 있어서 변경 불가능합니다.\r\n변경을 하려면 먼저 행사를 삭제해야 합니다.";
                if (jhg == "2") { message = "선택한 진도는 주제통합으로 설정되어 있어서 변경 불가능합니다.\r\n변경을 하려면 먼저 주제통합에서 제외해야 합니다."; }
                else if (jhg == "3") { message = "선택한 진도는 고정진도로 설정되어 있어서 변경 불가능합니다.\r\n변경을 하려면 먼저 고정진도를 해제해야 합니다."; }
                show_popup_message(message, kjuclass.Form1.image_selection.경고);
                return;
            }
            //---------------------------------------------------
            //학기 및 우선 자료를 만들어준다.
            string move_mmdd = "";
            // The header text is split on the character '주', and the trimmed second piece becomes
            // the current date handed to the dialog. For example, a header "3주 03-18" splits into
            // "3" and " 03-18", giving "03-18". A header without that character leaves move_mmdd
            // empty.
            string[] move_mmdd2 = dataGridView1.Rows[rr].HeaderCell.FormattedValue.ToString().Split('주');
            if (move_mmdd2.Length >= 2)
            {
                move_mmdd = move_mmdd2[1].Trim();
            }
            //---------------------------------------------------
            //고유번호를 불러온다.
            //---------------------------------------------------
            string from_sisu = dataGridView1["Column9", rr].FormattedValue.ToString()[0].ToString();
            string from_sgno = dataGridView1["Column_sgno", rr].FormattedValue.ToString();
            string from_sno2 = dataGridView1["Column_sno2", rr].FormattedValue.ToString();

            string from_subj = dataGridView1["Column9", rr].FormattedValue.ToString(); //과목명 받아오기

            subj_tong.pop_change_mmdd to_change = new subj_tong.pop_change_mmdd();
            to_change.Ee_load_db_hakgi = get_hakgi();
            // The subject name is shortened before it reaches the dialog by removing "활동" and
            // "한생활". For example, "자율활동" becomes "자율".
            to_change.Ee_load_db_sub = from_subj.Replace("활동", "").Replace("한생활", "");
            to_change.Ee_load_db_sgno = from_sgno;
            to_change.Ee_load_db_st2 = st2;
            to_change.Ee_load_db_mmdd = move_mmdd;
            // Work continues only when the dialog returns OK and Sgnook is non-empty. Sgnook is
            // the target value that is later compared against Column_sgno to find the moved row
            // again.
            if (to_change.ShowDialog() == DialogResult.OK)
            {
                //선택한 진도 바꾸기
                string cc_mmdd = to_change.Sgnook;
                string cc_subj = to_change.Subjar;
                if (cc_mmdd != "")
                {
                    //현재 선택된 셀들을 백업한다..
                    re_select_cells(true);
                    // The selection and the backup copy are taken before the database is opened,
                    // so both reflect the table as it was before the move.
                    backup_temp();  //진도표 재구성관련 복사본 생성

                    //mmdd를 바꾼다.
                    System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
                    // The term database file name is built from get_hakgi(), for example "sj" +
                    // term + ".mdb". Both connections stay open through the move, the rebuild and
                    // the reload, and they are closed only afterwards.
                    OleDbConnection db = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=sj" + get_hakgi() + ".mdb");
                    db.Open();
                    OleDbConnection db_t = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=year_table.mdb");
                    db_t.Open();
                    // This instance is used only to run do_drag_move_mmdd against the two open
                    // connections, and it is disposed once they are closed.
                    edjindo2_form.edjindo ed = new edjindo2_form.edjindo(1);
                    // The rebuild and the grid refresh run only when the move reports success. On
                    // false, the connections are still closed and the cursor search below still
                    // runs against the unchanged grid.
                    if (ed.do_drag_move_mmdd(from_sisu, cc_subj, from_sgno, cc_mmdd, get_hakgi(), db, db_t))
                    {
                        //재구성(진도표도 다시 묶기) 함.
                        apply_alldata.Form1 auto_apply = new apply_alldata.Form1("1");
                        // An empty subject list is passed here. The rebuild must finish before
                        // load_data, so that the grid reads the rebuilt tables.
                        auto_apply.set_jucha_jindo_new_subj(get_hakgi(), "", db_t, db);
                        auto_apply.Dispose();

                        // These calls reuse the open term connection, so they must stay ahead of
                        // db.Close below.
                        copy_selected_yungyuk(db);
                        load_data(db);
                        set_sample_color();
                        set_toolstrip_label();
                        set_haldongsisu();
                    }//if Do_drag_move
                    db.Close();
                    db_t.Close();
                    ed.Dispose();

                    System.Windows.Forms.Cursor.Current = Cursors.Default;

                    //커서 이동
                    int new_sc = -1;
                    // After the reload, the first row whose Column_sgno equals the chosen target
                    // value is located so the cursor can follow the moved lesson. If no row
                    // matches, new_sc stays -1 and the cursor is left where the reload put it.
                    for (int i = 0; i < dataGridView1.Rows.Count; i++)
                    {
                        if (cc_mmdd == dataGridView1["Column_sgno", i].FormattedValue.ToString())
                        {
                            new_sc = i; break;
                        }
                    }
                    if (new_sc >= 0)
                    {
                        try
                        {
                            // A column index of -1 means no specific column, so Column2 is used
                            // instead. Any exception from setting the current cell is swallowed,
                            // so a failed cursor move never undoes the data change.
                            if (cc == -1) dataGridView1.CurrentCell = dataGridView1["Column2", new_sc]; else dataGridView1.CurrentCell = dataGridView1[cc, new_sc];
                            dataGridView1["Column2", new_sc].Selected = true;
                        }
                        catch { }
                    }

                }
            }
            to_change.Dispose();

        }
        //------------------------------------------------
        //선택한 진도 진도채우기(mmdd 불러오기)
        private void change_jindo_mmdd_old(int rr, int cc)
        {
            //예외 1
            string jhg = is_hjg(rr);
            // Unlike change_jindo_mmdd, this method has no check for an empty header date; only
            // the is_hjg code blocks the change.
            if (jhg != "")
            {
                string message = "선택한 진도는 행사로 설정되어 있어서 변경 불가능합니다.\r\n변경을 하려면 먼저 행사를 삭제해야 합니다.";
                if (jhg == "2") { message = "선택한 진도는 주제통합으로 설정되어 있어서 변경 불가능합니다.\r\n변경을 하려면 먼저 주제통합에서 제외해야 합니다."; }
                else if (jhg == "3") { message = "선택한 진도는 고정진도로 설정되어 있어서 변경 불가능합니다.\r\n변경을 하려면 먼저 고정진도를 해제해야 합니다."; }
                show_popup_message(message, kjuclass.Form1.image_selection.경고);
                return;
            }
            //---------------------------------------------------
            //학기 및 우선 자료를 만들어준다.
            string move_mmdd = "";
            string[] move_mmdd2 = dataGridView1.Rows[rr].HeaderCell.FormattedValue.ToString().Split('주');
            if (move_mmdd2.Length >= 2)
            {
                move_mmdd = move_mmdd2[1].Trim();
            }
            //---------------------------------------------------
            //과목번호 불러온다.
            //---------------------------------------------------
            string from_sno = dataGridView1["Column_sgno", rr].FormattedValue.ToString();
            string from_sno2 = dataGridView1["Column_sno2", rr].FormattedValue.ToString();
            // The full subject text is kept, and its first character is taken at the move call
            // below. An empty Column9 text throws there, after the backup has already been made.
            string from_subj = dataGridView1["Column9", rr].FormattedValue.ToString();

            subj_tong.pop_change_mmdd to_change = new subj_tong.pop_change_mmdd();
            to_change.Ee_load_db_hakgi = get_hakgi();
            to_change.Ee_load_db_sub = from_subj.Replace("활동", "").Replace("한생활", "");
            to_change.Ee_load_db_sgno = from_sno;
            to_change.Ee_load_db_st2 = st2;
            to_change.Ee_load_db_mmdd = move_mmdd;
            if (to_change.ShowDialog() == DialogResult.OK)
            {
                //선택한 진도 바꾸기
                string cc_mmdd = to_change.Sgnook;
                string cc_subj = to_change.Subjar;
                if (cc_mmdd != "")
                {
                    //현재 선택된 셀들을 백업한다..
                    re_select_cells(true);
                    backup_temp();  //진도표 재구성관련 복사본 생성

                    //mmdd를 바꾼다.
                    System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
                    OleDbConnection db = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=sj" + get_hakgi() + ".mdb");
                    db.Open();
                    OleDbConnection db_t = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=year_table.mdb");
                    db_t.Open();
                    edjindo2_form.edjindo ed = new edjindo2_form.edjindo(1);
                    // move_jndo_mmdd also receives the row's sno2 and returns a list. A non-empty
                    // list is treated as success and drives both the rebuild and gojung_remove.
                    List<string> asign_sisu = ed.move_jndo_mmdd(from_subj[0].ToString(), cc_subj, from_sno, cc_mmdd, from_sno2, db, db_t);
                    if (asign_sisu.Count > 0)
                    {
                        //재구성(진도표도 다시 묶기) 함.
                        apply_alldata.Form1 auto_apply = new apply_alldata.Form1("1");
                        auto_apply.set_jucha_jindo_new_subj(get_hakgi(), "", db_t, db);
                        auto_apply.Dispose();

                        edjindo2_form.pop_add_new_jindo apn = new edjindo2_form.pop_add_new_jindo(1);
                        // gojung_remove receives the list returned by the move. It runs after the
                        // rebuild but before the reload, on the same open connections.
                        apn.gojung_remove(asign_sisu, db, db_t);

                        copy_selected_yungyuk(db);
                        load_data(db);
                        set_sample_color();
                        set_toolstrip_label();
                        set_haldongsisu();
                    }//if Do_drag_move
                    db.Close();
                    db_t.Close();

                    System.Windows.Forms.Cursor.Current = Cursors.Default;

                    //커서 이동
                    int new_sc = -1;
                    for (int i = 0; i < dataGridView1.Rows.Count; i++)
                    {
                        if (cc_mmdd == dataGridView1["Column_sgno", i].FormattedValue.ToString())
                        {
                            new_sc = i; break;
                        }
                    }
                    if (new_sc >= 0)
                    {
                        try
                        {
                            if (cc == -1) dataGridView1.CurrentCell = dataGridView1["Column2", new_sc]; else dataGridView1.CurrentCell = dataGridView1[cc, new_sc];
                            dataGridView1["Column2", new_sc].Selected = true;
                        }
                        catch { }
                    }

                }
            }
            to_change.Dispose();

        }
        //-------------------------------------
        //검색관련
        private void textBox_search_KeyDown(object sender, KeyEventArgs e)
        {
            // Pressing Enter in the search box runs the same search as the button.
            if (e.KeyCode == Keys.Return)
            {
                load_search_sj();
            }
        }

        private void button_search_Click(object sender, EventArgs e)
        {
            load_search_sj();
        }

        private void load_search_sj()
        {
            // The search word is matched with string.Contains, which is a case-sensitive substring
            // test. An empty word is rejected before the result grid is cleared.
            string search_word = textBox_search.Text;
            if (search_word == "")
            {
                show_popup_message("검색어를 입력하신 후에 시도해 주세요.", kjuclass.Form1.image_selection.경고);
                return;
            }
            // The results are cleared before any download attempt, so a failed download leaves the
            // result grid empty.
            dataGridView2.Rows.Clear();
            //--------------------------------------------------------------
            if (comboBox1.Text == "학교공유자료" && down_changche_h == false)
            {
                // The download is attempted only while down_changche_h is false. A result of 0
                // means failure and 2 means there is no file in the cloud; any other value falls
                // through to the search.
                int result_down = down_to_main_changche_h();
                if (result_down == 0)
                {
                    show_popup_message("학교 공유 자료를 내려받는 데 실패했습니다. 인터넷 연결을 확인하신 후에 다시 시도해 보세요.", kjuclass.Form1.image_selection.이미지주의);
                    return;
                }
                else if (result_down == 2)
                {
                    //저장된 파일이 없음
                    show_popup_message("클라우드에 올려진 학교공유 창체진도표가 존재하지 않습니다.", kjuclass.Form1.image_selection.이미지주의);
                    // When no shared file exists, the source combo is reset to its first entry so
                    // the next search uses another source.
                    comboBox1.SelectedIndex = 0;
                    return;
                }
            }
            else if (comboBox1.Text == "학년공유자료")
            {
                // The grade-shared data is tracked per term by separate flags. A term value of "1"
                // checks down_changche_y1 and "2" checks down_changche_y2, while any other value
                // skips the download.
                if ((hakgii() == "1" && down_changche_y1 == false) || (hakgii() == "2" && down_changche_y2 == false))
                {
                    int result_down = down_to_main_changche_y();
                    if (result_down == 0)
                    {

                        show_popup_message("학년 공유 자료를 내려받는 데 실패했습니다. 인터넷 연결을 확인하신 후에 다시 시도해 보세요.", kjuclass.Form1.image_selection.이미지주의);
                        return;
                    }
                    else if (result_down == 2)
                    {
                        //저장된 파일이 없음
                        show_popup_message("클라우드에 올려진 학년공유 창체진도표가 존재하지 않습니다.", kjuclass.Form1.image_selection.이미지주의);
                        comboBox1.SelectedIndex = 0;
                        return;
                    }
                }
            }
            //--------------------------------------------------------------
            string[] subjs = { "자율활동", "동아리활동", "봉사활동", "진로활동" };
            // Three sources are possible: school-shared through ConStr3, grade-shared from
            // changche_y<term>.mdb, and otherwise ConStr2. Each source is searched across the four
            // activity tables named in subjs, in that order.
            if (comboBox1.Text == "학교공유자료")
            {
                OleDbConnection db = new OleDbConnection(ConStr3);
                db.Open();
                for (int stb = 0; stb < subjs.Length; stb++)
                {
                    // The filter column name is built from ayear, and y_h must be '0' or the
                    // current term. For example, with ayear "3" and term "2", the clause is y3 =
                    // '1' and y_h in ('0', '2').
                    OleDbCommand cm = new OleDbCommand("Select sno, sgs, sdan, ssub, sjun, stjun, sgt, sp_t, ayoung From " + subjs[stb] + " where y" + ayear + " = '1' and y_h in ('0', '" + hakgii() + "') order by sdan, sun, sno ", db);
                    OleDbDataReader rs = cm.ExecuteReader();
                    while (rs.Read())
                    {
                        // Rows are filtered in memory: a row is kept when sdan, ssub or sp_t
                        // (reader indexes 2, 3 and 7) contains the word. All nine columns are then
                        // added as strings in select order.
                        if (rs[2].ToString().Contains(search_word) || rs[3].ToString().Contains(search_word) || rs[7].ToString().Contains(search_word))
                        {
                            dataGridView2.Rows.Add(new object[] { rs[0].ToString(), rs[1].ToString(), rs[2].ToString(), rs[3].ToString(), rs[4].ToString(), rs[5].ToString(), rs[6].ToString(), rs[7].ToString(), rs[8].ToString() });
                        }
                    }
                    rs.Close();
                }
                db.Close();
            }
            else if (comboBox1.Text == "학년공유자료")
            {
                //학년공유 창체진도표에서 검색
                OleDbConnection db = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=changche_y" + hakgii() + ".mdb");
                db.Open();
                for (int stb = 0; stb < subjs.Length; stb++)
                {
                    OleDbCommand cm = new OleDbCommand("Select sno, sgs, sdan, ssub, sjun, stjun, sgt, sp_t, ayoung From 창 where sgs = '" + subjs[stb] + "' order by sdan, sno ", db);
                    OleDbDataReader rs = cm.ExecuteReader();
                    while (rs.Read())
                    {
                        if (rs[2].ToString().Contains(search_word) || rs[3].ToString().Contains(search_word) || rs[7].ToString().Contains(search_word))
                        {
                            dataGridView2.Rows.Add(new object[] { rs[0].ToString(), rs[1].ToString(), rs[2].ToString(), rs[3].ToString(), rs[4].ToString(), rs[5].ToString(), rs[6].ToString(), rs[7].ToString(), rs[8].ToString() });
                        }
                    }
                    rs.Close();
                }
                db.Close();
            }
            else
            {
                OleDbConnection db = new OleDbConnection(ConStr2);
                db.Open();
                //db[3] = 과목명
                for (int stb = 0; stb < subjs.Length; stb++)
                {
                    OleDbCommand cm = new OleDbCommand("Select sno, sgs, sdan, ssub, sjun, stjun, sgt, sp_t, ayoung From " + subjs[stb] + " where y" + ayear + " = '1' and y_h in ('0', '" + hakgii() + "') order by sdan, sun, sno ", db);
                    OleDbDataReader rs = cm.ExecuteReader();
                    while (rs.Read())
                    {
                        if (rs[2].ToString().Contains(search_word) || rs[3].ToString().Contains(search_word) || rs[7].ToString().Contains(search_word))
                        {
                            dataGridView2.Rows.Add(new object[] { rs[0].ToString(), rs[1].ToString(), rs[2].ToString(), rs[3].ToString(), rs[4].ToString(), rs[5].ToString(), rs[6].ToString(), rs[7].ToString(), rs[8].ToString() });
                        }
                    }
                    rs.Close();
                }
                // Only when ayear and the term are both "1", and comboBox_ex text starts with "자",
                // are rows also searched in sjall1.mdb whose stjun is '입학 초기 적응활동'.
                if (ayear == "1" && hakgii() == "1")
                {
                    //입학초기적응활동에서 검색한다.
                    if (comboBox_ex.Text[0].ToString() == "자")
                    {
                        try
                        {
                            // The table name comes from the jiyuk key in usd.ini, or from jiyuk2
                            // when jiyuk is "개인". Any failure in this block is swallowed, leaving
                            // only the main results in the grid.
                            string my_jiyuk = inicls.IniControl.getIni(".\\usd.ini", "login", "jiyuk");
                            if (my_jiyuk == "개인")
                            {
                                my_jiyuk = inicls.IniControl.getIni(".\\usd.ini", "login", "jiyuk2");
                            }
                            OleDbConnection db_2015 = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=sjall1.mdb");
                            db_2015.Open();
                            OleDbCommand cm = new OleDbCommand("Select sno, sgs, sdan, ssub, sjun, stjun, sgt, sp_t, ayoung From " + my_jiyuk + " where stjun = '입학 초기 적응활동' order by sno", db_2015);
                            OleDbDataReader rs = cm.ExecuteReader();
                            while (rs.Read())
                            {
                                if (rs[2].ToString().Contains(search_word) || rs[3].ToString().Contains(search_word) || rs[7].ToString().Contains(search_word))
                                {
                                    dataGridView2.Rows.Add(new object[] { rs[0].ToString(), rs[1].ToString(), rs[2].ToString(), rs[3].ToString(), rs[4].ToString(), rs[5].ToString(), rs[6].ToString(), rs[7].ToString(), rs[8].ToString() });
                                }
                            }
                            rs.Close();
                            db_2015.Close();
                        }
                        catch { }
                    }
                }
                db.Close();
            }
            // Selection is cleared so that no result row appears chosen after the grid is filled.
            dataGridView2.ClearSelection();
        }

        //--------------------------------------------
        //학교자율과목으로 보내기
        private void 학교자율과목으로보내기ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The form is marked changed and refreshed even when send_to_hakja returns early, for
            // example on an empty selection or a cancelled dialog.
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
            re_select_cells(true);
            backup_temp();
            ToolStripMenuItem a = (ToolStripMenuItem)sender;
            send_to_hakja(selected_subj);
            re_load_data();
            set_dell_rowbutton();
            data_changed = true;
            data_changed_timesave = true;
            set_sample_color();
            set_toolstrip_label();
            set_haldongsisu();
            System.Windows.Forms.Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Copies the selected grid rows from table subjj_w into a target subject table picked in
        /// pop_hakja_send, possibly in another term's database. Depending on the dialog's choice,
        /// it also deletes the copies' sources.
        /// </summary>
        private void send_to_hakja(string subjj_w) //진도표에서 학교자율이나 선택과목으로 보낼 때
        {
            // With no selected cells, nothing is copied and no dialog opens.
            if (dataGridView1.SelectedCells.Count == 0)
            {
                return;
            }

            // Several selected cells can share one row, so row indexes are de-duplicated. They are
            // then sorted so that copying follows grid order from top to bottom.
            List<int> rowss = new List<int>(dataGridView1.SelectedCells.Count);
            for (int i = 0; i < dataGridView1.SelectedCells.Count; i++)
            {
                int rowIdx = dataGridView1.SelectedCells[i].RowIndex;
                if (!rowss.Contains(rowIdx))
                {
                    rowss.Add(rowIdx);
                }
            }
            rowss.Sort();

            List<string> ss1 = new List<string>(dataGridView1.SelectedCells.Count);
            List<string> ss2 = new List<string>(dataGridView1.SelectedCells.Count);
            List<string> ss3 = new List<string>(dataGridView1.SelectedCells.Count);
            // Rows are classified by their is_hjg code. Codes "2" and "3" go into ss1 and ss2, so
            // they are copied but never deleted. An empty code goes only into ss1, so it can be
            // deleted after copying. Code "1" goes into ss3 and is excluded, and any other code is
            // ignored. For example, rows coded "", "3" and "1" give two ss1 entries, one ss2 entry
            // and one ss3 entry.
            foreach (int sti in rowss)
            {
                string jh = is_hjg(sti);
                string ssnoo = dataGridView1["Column_sno2", sti].FormattedValue.ToString();
                if (jh == "2" || jh == "3")
                {
                    ss1.Add(ssnoo);
                    ss2.Add(ssnoo);
                }
                else if (jh == "")
                {
                    ss1.Add(ssnoo);
                }
                else if (jh == "1")
                {
                    ss3.Add(sti.ToString());
                }
            }
            // If every usable row is an event row, a warning is shown and nothing is copied. In a
            // mixed selection, the confirm dialog decides: Yes continues with ss1 only, while No
            // and Cancel stop.
            if (ss1.Count == 0 && ss2.Count == 0 && ss3.Count > 0)
            {
                show_popup_message("행사에 적용된 진도는 학교자율과목으로 보낼 수 없습니다.", kjuclass.Form1.image_selection.이미지주의);
                return;
            }
            else if (ss3.Count > 0)
            {
                kjuclass.Form1 ox = new kjuclass.Form1(2, true, " 행사로 선정된 진도는 학교자율과목으로 보낼 수 없습니다. 행사설정에서 과목명을 수정하세요.\r\n나머지 과목의 진도를 학교자율과목으로 보낼까요?", "예", "아니오", "취소", kjuclass.Form1.poptext_aligion.가운데);
                ox.kju_margin_x = 20; //여유
                ox.kju_image_view = true; ox.kju_image_size = new Size(40, 40); ox.kju_image = kjuclass.Form1.image_selection.정보;
                ox.kju_Parent_location = this.TopLevelControl.Location; ox.kju_Parent_size = this.TopLevelControl.Size;
                ox.kju_X_move = -10;
                DialogResult ox_popup = ox.ShowDialog();
                if (ox_popup == System.Windows.Forms.DialogResult.Yes)
                {
                    //yes - 나머지 과목으로 보낸다.
                }
                else if (ox_popup == System.Windows.Forms.DialogResult.No)
                {
                    //no -- 일단 모든게 취소됨 
                    return;
                }
                else if (ox_popup == System.Windows.Forms.DialogResult.Cancel)
                {
                    //cancel - do nothing
                    return;
                }
                ox.Dispose();
            }
            //----------------------------------------------------------
            string hh = "";
            string jec_subj = "";
            string jec_jj = "";



            // The dialog receives the source subject and term and returns the target term, the
            // target table and the jec_jj choice. If the dialog is not OK, or any of these values
            // is empty, the method returns before opening a database.
            string from_hakgi = get_hakgi();
            pop_hakja_send hakja_pop = new pop_hakja_send();
            hakja_pop.Ee_comesubj = subjj_w;
            hakja_pop.Ee_comehakgi = from_hakgi;
            if (hakja_pop.ShowDialog() == DialogResult.OK)
            {
                hh = hakja_pop.Ee_hakgi;
                jec_subj = hakja_pop.Ee_subj;
                jec_jj = hakja_pop.Ee_jj;
            }
            if (jec_jj == "" || jec_subj == "" || hh == "")
            {
                return;
            }
            else
            {
                OleDbConnection db1 = null;
                OleDbConnection db2 = null;
                // When source and target terms match, one connection serves as both db1 and db2;
                // otherwise each term's file gets its own connection.
                if (from_hakgi == hh)
                {
                    db2 = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=sj" + from_hakgi + ".mdb");
                    db2.Open();
                    db1 = db2;
                }
                else
                {
                    OleDbConnection a = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=sj" + from_hakgi + ".mdb");
                    a.Open(); db1 = a;
                    OleDbConnection b = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=sj" + hh + ".mdb");
                    b.Open(); db2 = b;
                }
                //학교자율 db에 있는 빈 진도의 번호를 뒤로 보낸다.
                int cc_sno = 7000;
                OleDbCommand cm_j = new OleDbCommand("Select sno2 From " + jec_subj + " Where sdan = '' and ssub = '' order by sno", db2);
                OleDbDataReader rs_j = cm_j.ExecuteReader();
                while (rs_j.Read())
                {
                    OleDbCommand cm2 = new OleDbCommand("update " + jec_subj + " set sno = " + cc_sno.ToString() + " where sno2 = " + rs_j[0].ToString(), db2); cm2.ExecuteNonQuery();
                    cc_sno++;
                }
                rs_j.Close();
                //이 다음번호로 받아옴
                cc_sno = 5000;
                for (int i_j = 0; i_j < ss1.Count; i_j++)
                {
                    // Each ss1 entry is read from the source table by sno2. The reader's column
                    // indexes are used below to fill the insert.
                    OleDbCommand cm = new OleDbCommand("Select sdan, ssub, scs, sct, sgs, sgt, sjun, stjun, sil, sgno, aweekt, ayoung, sp_t, sp_i, sp3, sp2, h, sp1 From " + subjj_w + " Where sno2 = " + ss1[i_j], db1);
                    OleDbDataReader rs = cm.ExecuteReader();
                    while (rs.Read())
                    {
                        // OleDb parameters are positional, so they must be added in exactly the
                        // insert's column order. Indexes 0 to 8 fill sdan through sil, 10 and 11
                        // fill aweekt and ayoung, then comes the new sno, and finally 12, 14, 15
                        // and 16 fill sp_t, sp3, sp2 and h.
                        OleDbCommand cm2 = new OleDbCommand("insert into " + jec_subj + "(sdan, ssub, scs, sct, sgs, sgt, sjun, stjun, sil, aweekt, ayoung, sno, sp_t, sp3, sp2, h) values(?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?)", db2);
                        int[] head_cols = { 0, 1, 2, 3, 4, 5, 6, 7, 8, 10, 11 };
                        foreach (int hc in head_cols)
                        {
                            cm2.Parameters.AddWithValue("?", rs[hc].ToString());
                        }
                        // The new sno is the only parameter passed as a number rather than a
                        // string.
                        cm2.Parameters.AddWithValue("?", cc_sno);
                        int[] tail_cols = { 12, 14, 15, 16 };
                        foreach (int tc in tail_cols)
                        {
                            cm2.Parameters.AddWithValue("?", rs[tc].ToString());
                        }
                        cm2.ExecuteNonQuery();
                        cc_sno++;
                    }
                    rs.Close();
                    // When jec_jj is "0", each copied row is removed from the source table, except
                    // rows listed in ss2 (codes "2" and "3"), which stay in place. Any other
                    // jec_jj value leaves the source untouched.
                    if (jec_jj == "0" && ss2.Contains(ss1[i_j]) == false)
                    {
                        OleDbCommand cm3 = new OleDbCommand("delete from " + subjj_w + " where sno2 = " + ss1[i_j], db1); cm3.ExecuteNonQuery();
                    }
                }
                //------------------------------------------------
                OleDbConnection db_t = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=year_table.mdb");
                db_t.Open();
                apply_alldata.Form1 auto_apply = new apply_alldata.Form1("1");
                // Within one term, both table names are passed together, comma-joined, in one
                // rebuild call on the shared connection. Across terms, each side is rebuilt on its
                // own database before both connections are closed.
                if (hh == from_hakgi) //같은 학기 내에서 선택과목으로 이동하는 경우
                {
                    auto_apply.set_jucha_jindo_new_subj(hh, subjj_w + "," + jec_subj, db_t, db2);
                    db2.Close();
                }
                else
                {
                    auto_apply.set_jucha_jindo_new_subj(from_hakgi, subjj_w, db_t, db1);
                    auto_apply.set_jucha_jindo_new_subj(hh, jec_subj, db_t, db2);
                    db1.Close(); db2.Close();
                }
                auto_apply.Dispose();
                db_t.Close();
            }

        }

        /// <summary>
        /// Designer components are disposed only during an explicit dispose and only when they
        /// exist, before the base form releases its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
