/*
 * Provides the editing side of the edjindo form for the lesson-progress grid, working on Jet .mdb
 * databases through OLE DB. Double-clicking a cell leads to edit_selectt_jindo. That method
 * gathers suggestion lists from the grid and a sample database, opens pop_edit_nae, then reloads
 * the grid. Other handlers import a downloaded table 창 into the current semester database, pass
 * one area's rows of sj1.mdb and sj2.mdb to Form_sj for editing in hwp, and rebuild undo/redo
 * stacks from setm.ini after a restart. Each change first calls a backup method (backup_temp or
 * backup_db_undoredo2), then writes, then calls load_data, and sets the data_changed flags.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.IO;
using System.Windows.Forms;
using dravalio.schoolmaster.edjindo2_form;
using dravalio.schoolmaster.simple_hy;
using image_selection = dravalio.schoolmaster.kjuclass.Form1.image_selection;


namespace dravalio.schoolmaster.edjindo2_form2
{
    public partial class edjindo : System.Windows.Forms.Form
    {
        /// <summary>
        /// Renumbers sno in table 창 so rows that carry an sp_i are moved to the positions listed in
        /// jujae_idx2. It does nothing when ayear is "0" or when jujae_idx2 is empty.
        /// </summary>
        private void set_jujae_sunse_fix2(string sub, OleDbConnection Connsj)
        {
            if (ayear == "0") return;
            if (jujae_idx2.Count == 0) return;

            // The sub argument is overwritten, so every query below runs against table 창.
            sub = "창";
            List<string> spi_sj_que = new List<string>();
            List<string> spi_sj_spi = new List<string>();
            // Rows with an sp_i are read in sno order into two parallel lists, so index k of
            // spi_sj_que and index k of spi_sj_spi describe the same row.
            OleDbCommand com = new OleDbCommand("Select sno, sp_i From  " + sub + " Where sp_i is not null order by sno", Connsj);
            OleDbDataReader reader = com.ExecuteReader();
            while (reader.Read())
            {
                spi_sj_que.Add(reader[0].ToString());
                spi_sj_spi.Add(reader[1].ToString());
            }
            reader.Close();

            List<string> a_sj_que = new List<string>();
            // Rows without an sp_i form the base order that the sp_i rows are inserted into.
            com = new OleDbCommand("Select sno From  " + sub + " Where sp_i is null order by sno", Connsj);
            reader = com.ExecuteReader();
            while (reader.Read())
            {
                a_sj_que.Add(reader[0].ToString());
            }
            reader.Close();
            try
            {
                for (int i = 0; i < jujae_idx2.Count; i++)
                {
                    // For each i, the row whose sp_i equals jujae_spi2[i] has its sno inserted at
                    // index jujae_idx2[i] of the base list. Example: base [1,3,4], a row with sno
                    // 2 and sp_i "a", jujae_idx2 [0] and jujae_spi2 ["a"] give [2,1,3,4]. An index
                    // larger than the list's count makes Insert throw, and control goes to the
                    // catch block.
                    if (spi_sj_spi.Contains(jujae_spi2[i]))
                    {
                        a_sj_que.Insert(jujae_idx2[i], spi_sj_que[spi_sj_spi.IndexOf(jujae_spi2[i])]);
                    }
                }

                // First pass: each listed row gets sno 5000, 5001, … in the new order, so a new
                // number never collides with an old one. Rows whose sp_i matched nothing keep
                // their old sno; if that sno is below 5000, the second pass sorts them ahead of
                // the moved rows.
                int m = 5000;
                for (int i = 0; i < a_sj_que.Count; i++)
                {
                    com = new OleDbCommand("update " + sub + " set sno = " + m.ToString() + " where sno = " + a_sj_que[i], Connsj);
                    com.ExecuteNonQuery();
                    m = m + 1;
                }

                m = 1;
                // Second pass: sno is reassigned 1, 2, 3 … by the current sort order. The updates
                // run on the same connection while the reader is still open.
                com = new OleDbCommand("Select sno From  " + sub + " order by sno", Connsj);
                reader = com.ExecuteReader();
                while (reader.Read())
                {
                    com = new OleDbCommand("update " + sub + " set sno = " + m.ToString() + " where sno = " + reader[0].ToString(), Connsj);
                    com.ExecuteNonQuery();
                    m = m + 1;
                }
                reader.Close();
            }
            catch
            {
                {
                    // Fallback: keeps the existing order and only compacts sno to 1..n, without
                    // the reordering.
                    int m = 1;
                    com = new OleDbCommand("Select sno From  " + sub + " order by sno", Connsj);
                    reader = com.ExecuteReader();
                    while (reader.Read())
                    {
                        com = new OleDbCommand("update " + sub + " set sno = " + m.ToString() + " where sno = " + reader[0].ToString(), Connsj);
                        com.ExecuteNonQuery();
                        m = m + 1;
                    }
                    reader.Close();
                }
            }
        }


        /// <summary>
        /// Handles a double-click on the grid. A double-click on a row header with a valid row
        /// calls change_jindo_mmdd(row, -1). A double-click on a column header clears click_chasi.
        /// Any other cell goes through the area checks below before the editor opens.
        /// </summary>
        private void dataGridView1_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.ColumnIndex < 0)
            {
                if (e.RowIndex >= 0) change_jindo_mmdd(e.RowIndex, -1);
                return;
            }
            // Negative column indexes have already returned above, so this branch is reached only
            // for RowIndex < 0, a column-header double-click.
            if (e.RowIndex < 0 || e.ColumnIndex < 0)
            {
                click_chasi = false;
                return;
            }
            // Column9 holds the row's area. Editing is refused until an area is set.
            string y = dataGridView1["Column9", e.RowIndex].FormattedValue.ToString();
            if (y == "")
            {
                show_popup_message("먼저 영역을 선택해 주세요",
                           image_selection.Warning);
                return;
            }
            string cn = dataGridView1.Columns[e.ColumnIndex].Name;
            // While comboBox2 filters to a single area, the area column cannot be changed, and
            // re_load_data reverts the grid.
            if (comboBox2.Text != "전체")
            {
                if (cn == "Column9")
                {
                    show_popup_message("영역을 바꾸시려면 영역을 전체로 선택하신 후에 바꿀 수 있습니다.",
                               image_selection.Warning);
                    re_load_data();
                    return;
                }
            }
            // Column5 and Column6 only set click_chasi. If checkBox_autochasi is checked, a
            // message explains that these values are ordered automatically. No editor opens for
            // these columns.
            if (cn == "Column5" || cn == "Column6")
            {
                click_chasi = true;
                if (checkBox_autochasi.Checked)
                {
                    show_popup_message("위의 <차시정렬> 버튼을 클릭하면 차시가 자동 정렬됩니다.\r\n차시를 직접 지정하시려면 위에 있는 <차시자동정렬>을 체크하지 않아야 합니다.",
                               image_selection.Warning);
                    return;
                }
            }
            else
            {
                // Every other column opens the editor for the selected cell.
                click_chasi = false;
                edit_selectt_jindo();
            }
        }
        #region -------------------------------------------------------
        /// <summary>
        /// Menu entry that opens the same editor as a double-click.
        /// </summary>
        private void 진도수정재구성ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            edit_selectt_jindo();
        }

        /// <summary>
        /// Opens pop_edit_nae for the first selected cell. It collects unit and content suggestions
        /// from grid rows of the same area and from the sample database. On OK it backs up for undo
        /// and marks the data changed. It always reloads the grid and restores the selection and
        /// scroll position.
        /// </summary>
        private void edit_selectt_jindo()
        {
            if (dataGridView1.SelectedCells.Count == 0) return;
            int rowindex = dataGridView1.SelectedCells[0].RowIndex;
            if (rowindex < 0) return;
            int colndex = dataGridView1.SelectedCells[0].ColumnIndex;
            if (colndex < 0) return;
            // is_hjg returns "1" for a row that the dialog edits in hangsa mode and "2" for a row
            // that is blocked from editing while ayear is not "0".
            string ishjg = is_hjg(rowindex);
            if (ishjg == "2")
            {
                if (ayear != "0")
                {
                    show_popup_message("주제 통합으로 선택된 차시입니다. 내용을 수정하시려면 주제통합메뉴에서 수정하세요.",
                           image_selection.Warning);
                    // Marks the cell read-only so that it cannot be typed into after the message.
                    dataGridView1[colndex, rowindex].ReadOnly = true;
                    return;
                }
            }
            if (colndex == 1) return;
            string y = dataGridView1["Column9", rowindex].FormattedValue.ToString();
            if (y == "")
            {
                show_popup_message("먼저 영역을 선택해 주세요",
                           image_selection.Warning);
                int fi;
                // Keeps the first visible row so the reload does not scroll the grid back to the
                // top.
                fi = dataGridView1.FirstDisplayedScrollingRowIndex;
                load_data();
                dataGridView1.FirstDisplayedScrollingRowIndex = fi;

                return;
            }
            int fist_index;
            fist_index = dataGridView1.FirstDisplayedScrollingRowIndex;

            // The relative path "bin" is under the current directory. Each name in backup_file_arr
            // is used both as the source and under bin/ as the destination, and Copy overwrites
            // existing files.
            if (!Directory.Exists("bin")) Directory.CreateDirectory("bin");
            foreach (string files in backup_file_arr)
            {
                System.IO.File.Copy(files, "bin/" + files, true);
            }
            string yystr = "";
            // The text after the first '주' in the row header, trimmed, plus "교시" gives yystr.
            // Example: a header "3주 2" gives "2교시". A header without '주' makes index 1 throw, and
            // yystr stays "".
            try { yystr = dataGridView1.Rows[rowindex].HeaderCell.Value.ToString().Split('주')[1].Trim() + "교시"; }
            catch { }
            List<string> dan_e = new List<string>();
            List<string> nae_e = new List<string>();
            List<string> mergednae_e = new List<string>();
            List<string> naein_e = new List<string>();
            // Unit (Column1) and content (Column2) values are collected only from rows whose area
            // equals y. Every list skips duplicates.
            for (int a = 0; a < dataGridView1.RowCount; a++)
            {
                string youngyuk = dataGridView1["Column9", a].FormattedValue.ToString();
                string dan_p = "";
                string nae_p = "";
                if (y == youngyuk)
                {
                    dan_p = dataGridView1["Column1", a].FormattedValue.ToString();
                    if (dan_p != "")
                    {
                        if (!dan_e.Contains(dan_p)) dan_e.Add(dan_p);
                    }
                    nae_p = dataGridView1["Column2", a].FormattedValue.ToString();
                    if (nae_p != "")
                    {
                        if (!nae_e.Contains(nae_p)) nae_e.Add(nae_p);
                    }
                }
                // A unit and a content are joined with "レ" only when both are non-empty, so each
                // merged entry always has a value on both sides of the separator.
                if (dan_p != "" && nae_p != "")
                {
                    string mergedstr = dan_p + "レ" + nae_p;
                    if (!mergednae_e.Contains(mergedstr)) mergednae_e.Add(mergedstr);
                }

                // naein_e holds only the grid's own contents. nae_e also receives the sample
                // contents below.
                if (nae_p != "")
                {
                    if (!naein_e.Contains(nae_p))
                    {
                        naein_e.Add(nae_p);
                    }
                }
            }
            List<string> sdan_p = new List<string>();
            List<string> ssub_p = new List<string>();
            // sdan_p and ssub_p are parallel, so entry i of each forms one unit/content pair. The
            // pairs are added to the same lists without duplicates.
            load_sample_dbnae(y, out sdan_p, out ssub_p);
            for (int i = 0; i < sdan_p.Count; i++)
            {
                if (!dan_e.Contains(sdan_p[i])) dan_e.Add(sdan_p[i]);
                if (!nae_e.Contains(ssub_p[i])) nae_e.Add(ssub_p[i]);
                string mergedstr = sdan_p[i] + "レ" + ssub_p[i];
                if (!mergednae_e.Contains(mergedstr)) mergednae_e.Add(mergedstr);
            }

            pop_edit_nae pop_edit_nae_form = new pop_edit_nae();
            if (ishjg == "1")
            {
                pop_edit_nae_form.Is_hangsa = true;
                pop_edit_nae_form.Sgno = sgno_conv(dataGridView1["Column_sgno", rowindex].FormattedValue.ToString());
                pop_edit_nae_form.Ee_hname = dataGridView1["Column_h", rowindex].FormattedValue.ToString();
            }
            // Each list is passed to the dialog only when it is non-empty; otherwise the dialog
            // keeps its own default.
            if (naein_e.Count > 0) pop_edit_nae_form.Naein = naein_e;
            if (mergednae_e.Count > 0) pop_edit_nae_form.Dannaearr = mergednae_e;
            if (dan_e.Count > 0) pop_edit_nae_form.Danarr = dan_e;
            if (nae_e.Count > 0) pop_edit_nae_form.Naearr = nae_e;
            pop_edit_nae_form.Ayear = ayear;
            pop_edit_nae_form.Sp_t = dataGridView1["Column55", rowindex].FormattedValue.ToString();
            pop_edit_nae_form.Mmdd = yystr;
            int hangsa_fix_sno = get_hangsa_fix_sno(rowindex);
            pop_edit_nae_form.Sno = hangsa_fix_sno.ToString();
            pop_edit_nae_form.Clickindex = colndex;
            pop_edit_nae_form.Hakgi = get_hakgi();
            // Subject, unit, content, materials and note come from columns 1, 2, 3, 6 and 7 by
            // position, so reordering the grid columns would change what the dialog shows.
            pop_edit_nae_form.Subj = dataGridView1[1, rowindex].FormattedValue.ToString();
            pop_edit_nae_form.dan = dataGridView1[2, rowindex].FormattedValue.ToString();
            pop_edit_nae_form.nae = dataGridView1[3, rowindex].FormattedValue.ToString();
            pop_edit_nae_form.page1 = "";
            pop_edit_nae_form.page2 = dataGridView1["Column16", rowindex].FormattedValue.ToString();
            pop_edit_nae_form.Junbimul = dataGridView1[6, rowindex].FormattedValue.ToString();
            pop_edit_nae_form.Bigo = dataGridView1[7, rowindex].FormattedValue.ToString();
            pop_edit_nae_form.Sungchi = dataGridView1["Column_ayoung", rowindex].FormattedValue.ToString();
            pop_edit_nae_form.Ee_haldong_list = halgong_list;
            if (comboBox2.Text != "전체") pop_edit_nae_form.Isyoungyuk = true;
            string endss = "";
            // re_select_cells and backup_db_undoredo2 run before the dialog's changes are read
            // into endss, so the undo snapshot is taken at this point.
            if (pop_edit_nae_form.ShowDialog() == DialogResult.OK)
            {
                re_select_cells(true);
                backup_db_undoredo2();
                endss = pop_edit_nae_form.Ee_jin_sno2;
                if (comboBox2.Text != "전체") save_selected_yungyuk(true);
                data_changed = true;
                data_changed_timesave = true;
            }
            // A non-empty Ee_jin_sno2 reruns set_jucha_jindo_new_subj for table 창 on a ConStr
            // connection and a ConStr1 connection. load_data reuses the ConStr1 connection before
            // both connections are closed.
            if (endss != "")
            {
                OleDbConnection Connsjdb = new OleDbConnection(ConStr1);
                Connsjdb.Open();

                OleDbConnection Connchando = new OleDbConnection(ConStr);
                Connchando.Open();
                apply_alldata.Form1 f7 = new apply_alldata.Form1("1");
                f7.set_jucha_jindo_new_subj(get_hakgi(), "창", Connchando, Connsjdb);
                f7.Dispose();

                load_data(Connsjdb);
                Connsjdb.Close();
                Connchando.Close();
            }
            else
            {
                load_data();
            }
            // After the reload, the default selection at cell [0,0] is cleared and the edited cell
            // is selected again. The scroll restore is wrapped in try because the old index may no
            // longer be valid.
            dataGridView1.Rows[0].Cells[0].Selected = false;
            dataGridView1.Rows[rowindex].Cells[colndex].Selected = true;
            try
            {
                dataGridView1.FirstDisplayedScrollingRowIndex = fist_index;
            }
            catch { }
            set_sample_color();
            set_toolstrip_label();
            set_haldongsisu();
        }
        #endregion
        #region -------------------------------------------------------
        /// <summary>
        /// Reads the sample suggestions for one area from the ConStr2 database. The table is named
        /// by the area, and only rows whose column "y" + ayear equals '1' are read. The results
        /// come back as two parallel lists.
        /// </summary>
        private void load_sample_dbnae(string youngk, out List<string> sdan, out List<string> ssub)
        {
            sdan = new List<string>();
            ssub = new List<string>();
            OleDbConnection Connsj = new OleDbConnection(ConStr2);
            Connsj.Open();
            OleDbCommand comsj;
            OleDbDataReader readersj;
            comsj = new OleDbCommand("Select sdan, ssub, sgs From " + youngk + " where y" + ayear + " = '1'", Connsj);
            readersj = comsj.ExecuteReader();
            while (readersj.Read())
            {
                sdan.Add(readersj[0].ToString());
                ssub.Add(readersj[1].ToString());
            }
            readersj.Close();
            Connsj.Close();
        }
        #endregion

        #region -------------------------------------------------------
        /// <summary>
        /// If anything changed, runs check_hangsasunj_huhangsa and the apply_alldata dialog (mode
        /// 509) with a wait cursor. It then opens changche_nuga.Form1, owned by this form, and
        /// hides this form.
        /// </summary>
        private void button6_Click(object sender, EventArgs e)
        {
            if (data_changed || jucha_changed)
            {
                Cursor.Current = Cursors.WaitCursor;
                smhamsu.Form_smhamsu f1 = new smhamsu.Form_smhamsu(1);
                f1.check_hangsasunj_huhangsa();

                apply_alldata.Form1 f7 = new apply_alldata.Form1(509);
                f7.ShowDialog();
                Cursor.Current = Cursors.Default;
            }
            changche_nuga.Form1 f = new changche_nuga.Form1();
            f.Owner = this;
            f.Show();
            this.Visible = false;
        }
        #endregion

        #region -------------------------------------------------------
        /// <summary>
        /// When sgno_come is set, the first row whose Column_sgno matches gets every visible cell
        /// from column 2 onward selected. For a row index above 5 the grid scrolls so the row is 4
        /// rows below the top; if that fails, the row's column-3 cell is made current instead.
        /// </summary>
        private void edjindo_Shown(object sender, EventArgs e)
        {
            if (sgno_come != "")
            {
                for (int i = 0; i < dataGridView1.Rows.Count; i++)
                {
                    if (dataGridView1["Column_sgno", i].FormattedValue.ToString() == sgno_come)
                    {
                        for (int j = 2; j < dataGridView1.ColumnCount; j++)
                        {
                            if (dataGridView1[j, i].Visible)
                            {
                                dataGridView1[j, i].Selected = true;
                            }
                        }
                        if (i > 5)
                        {
                            try
                            {
                                dataGridView1.FirstDisplayedScrollingRowIndex = i - 4;
                            }
                            catch
                            {
                                dataGridView1.CurrentCell = dataGridView1[3, i];
                            }
                        }
                        break;
                    }
                }
            }
            // After a restart, ldb in setm.ini is reset to "0" and both change flags are set, so
            // the next exit saves again. The undo/redo stacks are then rebuilt from the ini file.
            if (restart_form)
            {
                inicls.IniControl.setIni(".\\setm.ini", "set", "ldb", "0");
                restart_form = false;
                data_changed = true;
                jucha_changed = true;
                set_restart_stack();
            }
            stokk = true;
            dataGridView1.Focus();
        }
        /// <summary>
        /// Rebuilds the undo/redo state from setm.ini. ldbnum has the form "undo-redo". Example:
        /// "3-1" pushes 3 placeholder entries ("0", the comboBox1 index, the semester) onto each
        /// undo stack and 1 entry onto each redo stack.
        /// </summary>
        private void set_restart_stack()
        {
            try
            {
                string[] aaa = inicls.IniControl.getIni(".\\setm.ini", "set", "ldbnum").Split('-');
                // Any value that does not split into exactly two parts skips the restore without
                // an error.
                if (aaa.Length == 2)
                {
                    string hakgi = get_hakgi();
                    int combo1_selectedindex_p = comboBox1.SelectedIndex;
                    int undonum = int.Parse(aaa[0]);
                    int redonum = int.Parse(aaa[1]);
                    for (int i = 0; i < undonum; i++)
                    {
                        stack_un1.Push("0");
                        stack_un2.Push(combo1_selectedindex_p);
                        stack_un3.Push(hakgi);
                    }
                    for (int i = 0; i < redonum; i++)
                    {
                        stack_re1.Push("0");
                        stack_re2.Push(combo1_selectedindex_p);
                        stack_re3.Push(hakgi);
                    }
                    string gja = inicls.IniControl.getIni(".\\setm.ini", "set", "ldb_undodb");
                    // getIni returns "error" when a key is absent. Empty items are skipped, so
                    // "4,5," adds 4 and 5.
                    if (gja != "error")
                    {
                        aaa = gja.Split(',');
                        for (int i = 0; i < aaa.Length; i++)
                        {
                            if (aaa[i] != "") undo_db.Add(int.Parse(aaa[i]));
                        }
                    }
                    gja = inicls.IniControl.getIni(".\\setm.ini", "set", "ldb_redodb");
                    if (gja != "error")
                    {
                        aaa = gja.Split(',');
                        for (int i = 0; i < aaa.Length; i++)
                        {
                            if (aaa[i] != "") redo_db.Add(int.Parse(aaa[i]));
                        }
                    }
                    gja = inicls.IniControl.getIni(".\\setm.ini", "set", "ldb_redo_current");
                    if (gja != "error")
                    {
                        redo_current = int.Parse(gja);
                    }
                }
            }
            catch
            {
                // A parse failure empties all six stacks, and backup_first_db starts a fresh
                // baseline.
                stack_un1.Clear();
                stack_un2.Clear();
                stack_un3.Clear();
                stack_re1.Clear();
                stack_re2.Clear();
                stack_re3.Clear();
                backup_first_db();
            }
            set_undo_redo_button();
        }
        #endregion

        /// <summary>
        /// Gives this grid focus as soon as the pointer hovers over it.
        /// </summary>
        private void dataGridView2_MouseHover(object sender, EventArgs e)
        {
            dataGridView2.Focus();
        }
        /// <summary>
        /// Gives the main grid focus when the pointer enters it.
        /// </summary>
        private void dataGridView1_MouseEnter(object sender, EventArgs e)
        {
            dataGridView1.Focus();
        }
        #region -------------------------------------------------------
        /// <summary>
        /// Imports last year's 창체 table. It needs an internet connection and a non-empty list from
        /// lastyear_bandb(ayear, 1). pop_lastdb supplies the path of the downloaded database.
        /// </summary>
        private void button7_Click(object sender, EventArgs e)
        {
            if (smhamsu.Class1.IsConnectedToInternet() == false)
            {
                show_popup_message("본 기능은 컴퓨터가 인터넷에 연결되어있어야 가능합니다. 먼저 인터넷 연결을 확인해 보세요.",
                           image_selection.Warning);
                return;
            }

            smhamsu.Form_smhamsu f1 = new smhamsu.Form_smhamsu(1);
            List<string> ss1 = f1.lastyear_bandb(ayear, 1);
            if (ss1 == null || ss1.Count == 0)
            {
                show_popup_message("작년에 사용했던 창체진도표가 존재하지 않습니다.",
                           image_selection.Warning);
                return;
            }
            pop_lastdb f = new pop_lastdb();
            f.Ee_nae = ss1;
            f.Ee_ayear = ayear;
            f.Ee_hakgi = hakgii();
            f.Ee_subj = "창체";
            if (f.ShowDialog() == DialogResult.OK)
            {
                string downdb = f.Ee_downdb;

                // The filter is reset to all areas before the import, and backup_temp runs before
                // any table is replaced.
                if (comboBox2.SelectedIndex != 0) comboBox2.SelectedIndex = 0;
                re_select_cells(true);

                backup_temp();

                Cursor = Cursors.WaitCursor;
                // apply_downdb replaces table 창. After that, fix_jujae_tongnae_sj_spi and
                // set_jucha_jindo_new_subj recompute data for it.
                apply_downdb("창", downdb);
                apply_alldata.Form1 f7 = new apply_alldata.Form1("1");
                f7.fix_jujae_tongnae_sj_spi("창");
                f7.set_jucha_jindo_new_subj(get_hakgi(), "창");
                f7.Dispose();
                Cursor = Cursors.Default;

                // Close does not leave this method, so the message and the reload below still run
                // after a true result.
                if (set_ldb_fix(false))
                {
                    reload_from = true;
                    Close();
                }

                show_popup_message("성공적으로 진도표를 다운받아서 적용하였습니다.   ",
                           image_selection.Checked);
                load_data();
                jucha_changed = true;
                data_changed = true;
                data_changed_timesave = true;
            }
        }

        /// <summary>
        /// Replaces table ssub in sj&lt;semester&gt;.mdb with the table of the same name from
        /// downdb. Single quotes in the path are doubled because the path sits inside a quoted IN
        /// clause.
        /// </summary>
        private void apply_downdb(string ssub, string downdb)
        {
            OleDbConnection Connsj = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=sj" + hakgii() + ".mdb");
            Connsj.Open();

            OleDbCommand Comsj = new OleDbCommand("drop table " + ssub, Connsj);
            Comsj.ExecuteNonQuery();

            Comsj = new OleDbCommand("select * into " + ssub + " from " + ssub + " in '" + downdb.Replace("'", "''") + "'", Connsj);
            Comsj.ExecuteNonQuery();

            // Imported rows have sp1 cleared and sp_i set to null, so no imported row keeps an
            // sp_i link.
            Comsj = new OleDbCommand("update " + ssub + " set sp1 =" + "'', " + "sp_i = null", Connsj);
            Comsj.ExecuteNonQuery();

            if (ssub == "창")
            {
                // For ayear 1 or 2 the areas 자율활동 and 봉사활동 are merged into 자율⋅자치활동, and rows of
                // 안전한생활 are deleted.
                if (ayear == "1" || ayear == "2")
                {
                    Comsj = new OleDbCommand("update 창 set sgs = '자율⋅자치활동' where sgs in ('자율활동', '봉사활동')", Connsj);
                    Comsj.ExecuteNonQuery();

                    Comsj = new OleDbCommand("delete from 창 where sgs = '안전한생활'", Connsj);
                    Comsj.ExecuteNonQuery();
                }
            }
            Connsj.Close();
        }

        /// <summary>
        /// Copies the table the same way, then brings the copy up to the current column layout.
        /// </summary>
        private void apply_downdb_old(string ssub, string downdb)
        {
            OleDbConnection Connsj = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=sj" + hakgii() + ".mdb");
            Connsj.Open();

            OleDbCommand Comsj = new OleDbCommand("drop table " + ssub, Connsj);
            Comsj.ExecuteNonQuery();

            Comsj = new OleDbCommand("select * into " + ssub + " from " + ssub + " in '" + downdb.Replace("'", "''") + "'", Connsj);
            Comsj.ExecuteNonQuery();

            List<string> col_arr = new List<string>(20);
            DataView dv = new DataView(Connsj.GetOleDbSchemaTable(OleDbSchemaGuid.Columns,
                new object[] { null, null, ssub, null }));
            dv.Sort = "ORDINAL_POSITION";

            for (int i = 0; i < dv.Count; i++)
            {
                DataRowView row = dv[i];
                // In the OLE DB Columns schema rowset, item 3 is COLUMN_NAME, and sorting by
                // ORDINAL_POSITION keeps the table's column order.
                col_arr.Add(row.Row.ItemArray[3].ToString());
            }

            if (!col_arr.Contains("sp1"))
            {
                Comsj = new OleDbCommand("alter table " + ssub + " add column sp1 varchar(10)", Connsj);
                Comsj.ExecuteNonQuery();
            }
            if (!col_arr.Contains("sp2"))
            {
                Comsj = new OleDbCommand("alter table " + ssub + " add column sp2 varchar(100)", Connsj);
                Comsj.ExecuteNonQuery();
            }
            if (!col_arr.Contains("sp3"))
            {
                Comsj = new OleDbCommand("alter table " + ssub + " add column sp3 memo", Connsj);
                Comsj.ExecuteNonQuery();
            }
            if (!col_arr.Contains("h"))
            {
                Comsj = new OleDbCommand("alter table " + ssub + " add column h varchar(1)", Connsj);
                Comsj.ExecuteNonQuery();
            }
            if (!col_arr.Contains("sno2"))
            {
                // sno2 is added as an autonumber primary key only when it is missing.
                Comsj = new OleDbCommand("alter table " + ssub + " add column sno2 counter primary key not null", Connsj);
                Comsj.ExecuteNonQuery();
            }

            // sjun is widened to memo and stjun to varchar(200) on every call, whether or not the
            // columns were just added.
            Comsj = new OleDbCommand("alter table " + ssub + " alter column sjun memo", Connsj);
            Comsj.ExecuteNonQuery();
            Comsj = new OleDbCommand("alter table " + ssub + " alter column stjun varchar(200)", Connsj);
            Comsj.ExecuteNonQuery();
            Connsj.Close();
        }
        #endregion
        #region -------------------------------------------------------
        /// <summary>
        /// Opens Form_sj to edit one area of both semesters. The message when "전체" is selected
        /// names the merged area for ayear 1 or 2.
        /// </summary>
        private void button_hwpedit_Click(object sender, EventArgs e)
        {
            if (comboBox2.Text == "전체")
            {
                if (ayear == "1" || ayear == "2")
                {
                    show_popup_message("hwp에서 편집을 하시려면 영역을 전체가 아니라 자율⋅자치활동, 동아리활동, 진로활동 등으로 맞춰놓고 하시면 됩니다.",
                           image_selection.Checked);
                }
                else
                {
                    show_popup_message("hwp에서 편집을 하시려면 영역을 전체가 아니라 자율활동, 동아리활동, 진로활동 등으로 맞춰놓고 하시면 됩니다.",
                           image_selection.Checked);
                }
                return;
            }
            string openfile = "창";
            string hak_selec = "1";
            if (radioButton_hak2.Checked) hak_selec = "2";

            List<string> hakstr1;
            List<string> hakstr2;
            // This call must come before the dialog, because it fills the jujaesno_*_ysno lists
            // handed to Form_sj.
            select_sj_heditnae(out hakstr1, out hakstr2);
            Form_sj f2 = new Form_sj();
            f2.Ee_hakgi = hak_selec;
            f2.Ee_nae1 = hakstr1;
            f2.Ee_nae2 = hakstr2;
            f2.Ee_openfile = openfile;
            f2.Ee_jujae1 = jujaesno_1hak_ysno;
            f2.Ee_jujae2 = jujaesno_2hak_ysno;
            f2.ShowDialog();
            // On save, backup_temp runs before apply_heditnae writes the edited lists of both
            // semesters.
            if (f2.Ee_save)
            {
                Cursor.Current = Cursors.WaitCursor;
                re_select_cells(true);
                backup_temp();
                apply_heditnae(f2.Ee_nae11, f2.Ee_nae22);
                load_data();
                data_changed = true;
                data_changed_timesave = true;
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Runs save_selected_yungyuk(false) against sj1.mdb and then against sj2.mdb, each on its
        /// own connection.
        /// </summary>
        private void update_yuongyuk_sj12()
        {
            OleDbConnection Connsjdb = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=sj1.mdb");
            Connsjdb.Open();

            save_selected_yungyuk(false, Connsjdb);
            Connsjdb.Close();

            Connsjdb = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=sj2.mdb");
            Connsjdb.Open();

            save_selected_yungyuk(false, Connsjdb);
            Connsjdb.Close();

        }

        /// <summary>
        /// Reads the rows of the area in comboBox2 from table 창 of sj1.mdb and sj2.mdb in sno
        /// order. Each row becomes ten fields joined by "も": sgs, sdan, ssub, scs, sct, sjun,
        /// stjun, sp_t, ayoung, sgt. sno and sp_i are left out of the joined string.
        /// </summary>
        private void select_sj_heditnae(out List<string> nn1, out List<string> nn2)
        {
            snoh1.Clear();
            snoh2.Clear();
            jujaesno_1hak.Clear();
            jujaesno_2hak.Clear();
            jujaesno_1hak_ysno.Clear();
            jujaesno_2hak_ysno.Clear();
            nn1 = new List<string>();
            nn2 = new List<string>();
            int i = 1;

            OleDbConnection Connsjdb = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=sj1.mdb");
            Connsjdb.Open();
            OleDbCommand comj = new OleDbCommand("Select sgs, sdan, ssub, scs, sct, sjun, stjun, sp_t, sno, sp_i, ayoung, sgt From 창 where sgs = ? order by sno",
            Connsjdb);
            // The ? placeholder is bound by position to the selected area.
            comj.Parameters.AddWithValue("?", comboBox2.Text);
            OleDbDataReader reader = comj.ExecuteReader();
            while (reader.Read())
            {
                nn1.Add(reader[0].ToString() + "も"
                    + reader[1].ToString() + "も"
                    + reader[2].ToString() + "も" + reader[3].ToString() + "も"
                    + reader[4].ToString() + "も" + reader[5].ToString()
                    + "も" + reader[6].ToString()
                    + "も" + reader[7].ToString()
                    + "も" + reader[10].ToString()
                    + "も" + reader[11].ToString()
                    );
                // snoh1 keeps each row's sno in the same order as nn1. Rows with an sp_i also
                // record their sno and their 1-based position. Example: if the third row has an
                // sp_i, jujaesno_1hak_ysno gets "3".
                snoh1.Add(reader[8].ToString());
                if (reader[9].ToString() != "")
                {
                    jujaesno_1hak.Add(reader[8].ToString());
                    jujaesno_1hak_ysno.Add(i.ToString());
                }
                i = i + 1;
            }
            reader.Close();
            Connsjdb.Close();

            // The counter restarts so semester 2 positions also begin at 1.
            i = 1;
            Connsjdb = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=sj2.mdb");
            Connsjdb.Open();
            OleDbCommand comm = new OleDbCommand("Select sgs, sdan, ssub, scs, sct, sjun, stjun, sp_t, sno, sp_i, ayoung, sgt From 창 where sgs = ? order by sno",
            Connsjdb);
            comm.Parameters.AddWithValue("?", comboBox2.Text);
            reader = comm.ExecuteReader();
            while (reader.Read())
            {
                nn2.Add(reader[0].ToString() + "も"
                    + reader[1].ToString() + "も"
                    + reader[2].ToString() + "も" + reader[3].ToString() + "も"
                    + reader[4].ToString() + "も" + reader[5].ToString()
                    + "も" + reader[6].ToString()
                    + "も" + reader[7].ToString()
                    + "も" + reader[10].ToString() + "も" + reader[11].ToString()
                    );
                snoh2.Add(reader[8].ToString());
                if (reader[9].ToString() != "")
                {
                    jujaesno_2hak.Add(reader[8].ToString());
                    jujaesno_2hak_ysno.Add(i.ToString());
                }
                i = i + 1;
            }
            reader.Close();
            Connsjdb.Close();



        }
        #endregion
    }
}
