/*
 * Handles edjindo's grid interaction: mouse events on dataGridView1 that block edits to rows
 * marked by is_hjg, the enabling of context-menu items after each mouse release, clipboard paste
 * from HTML tables or plain text, and an HTML copy of the selection. Most methods turn selected
 * cells into integer keys built from conv_threeint(row) + conv_threeint(column), sort them, and
 * read the row and column back from fixed digit positions, so the smallest key is the top selected
 * row. Clicks record the last cell in rrr and ccc, and undo/redo snapshots go onto three paired
 * stacks. Pasted cells are logged in past_grid_row and past_grid_cell. The database is written
 * through OleDb connections opened on ConStr1.
 */
namespace dravalio.schoolmaster.edjindo2_form2
{
    /// <summary>
    /// Summary description for edjindo.
    /// </summary>
    public partial class edjindo : System.Windows.Forms.Form
    {
        /// <summary>
        /// When now_changed is set, persists the grid and reloads it while trying to keep the same
        /// cells selected. It may then close the form if set_ldb_fix(false) returns true.
        /// </summary>
        private void button2_MouseLeave(object sender, System.EventArgs e)
        {
            if (now_changed) {
                // Column and row indices go into two parallel lists so the selection can be
                // reapplied by position after the reload rebuilds the grid.
                System.Collections.Generic.List<int> stlist = new System.Collections.Generic.List<int>(20);
                System.Collections.Generic.List<int> strowlist = new System.Collections.Generic.List<int>(20);
                System.Windows.Forms.DataGridViewSelectedCellCollection coll = dataGridView1.SelectedCells;
                for (int j = 0; j < coll.Count; j++) {
                    stlist.Add(coll[j].ColumnIndex);
                    strowlist.Add(coll[j].RowIndex);
                }
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                System.Data.OleDb.OleDbConnection MyConnection4;
                MyConnection4 = new System.Data.OleDb.OleDbConnection(ConStr1);
                // Saving and reloading share one open connection, so save_db writes before
                // re_load_data reads on that same connection.
                MyConnection4.Open();
                save_db(MyConnection4);
                re_load_data(MyConnection4);
                MyConnection4.Close();
                // Reselection is by index only. If the reload leaves fewer rows or columns, the
                // first out-of-range index throws, the empty catch ends the loop, and any later
                // cells are not reselected.
                try {
                    dataGridView1.ClearSelection();
                    for (int j = 0; j < stlist.Count; j++) {
                        dataGridView1[stlist[j], strowlist[j]].Selected = true;
                    }
                }
                catch { }
                set_haldongsisu();
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                // A true result marks reload_from and closes this form. The caller is left to act
                // on that flag.
                if (set_ldb_fix(false))
                {
                    reload_from = true;
                    this.Close();
                }
            }

        }
        /// <summary>
        /// Pushes one snapshot to each of three stacks on the undo side (stack_un1..3) or the redo
        /// side (stack_re1..3), so the three stacks on a side always grow in step. The snapshot
        /// holds the filter combo index, the get_hakgi result, and a dash-joined selection string.
        /// </summary>
        private void re_select_cells(bool undo)
        {
            if (undo)
            {
                stack_un2.Push(comboBox2.SelectedIndex);
                stack_un3.Push(get_hakgi());
            }
            else {
                stack_re2.Push(comboBox2.SelectedIndex);
                stack_re3.Push(get_hakgi());
            }
            System.Collections.Generic.List<int> stlist = new System.Collections.Generic.List<int>();
            System.Windows.Forms.DataGridViewSelectedCellCollection coll = dataGridView1.SelectedCells;
            // Because the row digits come before the column digits in each key, sorting orders
            // cells by row and then by column. The first key is therefore the leftmost cell of the
            // top row and the last key is the rightmost cell of the bottom row.
            if (coll.Count > 0)
            {
                for (int j = 0; j < coll.Count; j++)
                {
                    stlist.Add(int.Parse(conv_threeint(coll[j].RowIndex) + conv_threeint(coll[j].ColumnIndex)));
                }
                stlist.Sort();
                string first_key = stlist[0].ToString();
                // Characters 1–3 of the key string are the row and characters 5–7 are the column.
                // Everything here relies on conv_threeint giving parts of a fixed width.
                rer = int.Parse(first_key[1].ToString() + first_key[2].ToString() + first_key[3].ToString());
                string last_key = stlist[stlist.Count - 1].ToString();
                rerr = int.Parse(last_key[1].ToString() + last_key[2].ToString() + last_key[3].ToString());
                // first_col and last_col keep the three characters as read, while rer and rerr are
                // parsed to ints. A selection from row 4 to row 6 with the grid scrolled to row 3
                // pushes "4-6-" + first_col + "-" + last_col + "-3".
                string first_col = first_key[5].ToString() + first_key[6].ToString() + first_key[7].ToString();
                string last_col = last_key[5].ToString() + last_key[6].ToString() + last_key[7].ToString();
                int smidon = dataGridView1.FirstDisplayedScrollingRowIndex;
                if (undo)
                {
                    stack_un1.Push(rer.ToString() + "-" + rerr.ToString() + "-" + first_col + "-" + last_col + "-" + smidon.ToString());
                }
                else
                {
                    stack_re1.Push(rer.ToString() + "-" + rerr.ToString() + "-" + first_col + "-" + last_col + "-" + smidon.ToString());
                }
            }
            else
            {
                // An empty selection still pushes a placeholder, so the selection stack keeps the
                // same depth as its two companion stacks.
                if (undo)
                {
                    stack_un1.Push("0-0-0-0-0");
                }
                else { 
                stack_re1.Push("0-0-0-0-0");
                }
            }
        
        }
        /// <summary>
        /// Lighter overload that only updates rer and rerr (top and bottom selected rows) from the
        /// sorted keys. It pushes nothing, and with no selection both fields keep their previous
        /// values.
        /// </summary>
        private void re_select_cells()
        {
            System.Collections.Generic.List<int> stlist = new System.Collections.Generic.List<int>();
            System.Windows.Forms.DataGridViewSelectedCellCollection coll = dataGridView1.SelectedCells;
            if (coll.Count > 0)
            {
                for (int j = 0; j < coll.Count; j++)
                {
                    stlist.Add(int.Parse(conv_threeint(coll[j].RowIndex) + conv_threeint(coll[j].ColumnIndex)));
                }
                stlist.Sort();
                string first_key = stlist[0].ToString();
                rer = int.Parse(first_key[1].ToString() + first_key[2].ToString() + first_key[3].ToString());
                string last_key = stlist[stlist.Count - 1].ToString();
                rerr = int.Parse(last_key[1].ToString() + last_key[2].ToString() + last_key[3].ToString());
            }
          }
        /// <summary>
        /// Runs before the grid changes its selection. It rejects clicks on Column9 for rows
        /// carrying a mark, keeps a multi-cell selection when a right-click lands inside it, and
        /// records the clicked cell for the context menu.
        /// </summary>
        private void dataGridView1_CellMouseDown(object sender, System.Windows.Forms.DataGridViewCellMouseEventArgs e)
        {   //250519
          if (e.ColumnIndex == -1 || e.RowIndex == -1) {   //세로줄 날짜요일이모두는 -1값을가짐
                return;
            }
            string cName = dataGridView1.Columns[e.ColumnIndex].Name;
            string le_val = is_hjg(e.RowIndex);
            // Column9 holds the area. A row with is_hjg mark "1", "2" or "3" is locked, and so is
            // an unmarked row while the area filter is not "전체". Each case shows its own message,
            // reloads the grid and returns before the click can select anything.
            if (cName == "Column9")
            {
                if (le_val == "1")
                {
                    show_popup_message("행사에 적용된 차시입니다. 영역을 수정하시려면 행사설정메뉴에서 행사를 해제하시기 바랍니다.", kjuclass.Form1.image_selection.no);
                    re_load_data();
                    return;
                }
                else if (le_val == "2")
                {
                    show_popup_message("주제통합에 적용된 차시입니다. 영역을 바꾸시려면 주제통합메뉴에서 주제통합을 해제하시기바랍니다.", kjuclass.Form1.image_selection.no);
                    re_load_data();
                    return;
                }
                else if (le_val == "3")
                {
                    show_popup_message("날짜와 진도가 고정된 차시입니다. 영역을 변경하시려면 먼저 고정진도를 해제하시기 바랍니다.",  kjuclass.Form1.image_selection.no );
                    re_load_data();
                    return;
                }
                else if (comboBox2.Text != "전체" && le_val == "")
                {
                    show_popup_message("영역을 바꾸시려면 영역을 전체로 선택하신 후에 바꿀 수 있습니다.",  kjuclass.Form1.image_selection.no );
                    re_load_data();
                    return;
                }
            }

            // Only a left click clears isfirstclick, so the focus step further down can run only
            // on a non-left click made while the flag is still set.
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                isfirstclick = false;
            }
            if (e.RowIndex > -1 && e.ColumnIndex > -1)
            {
                // A right-click with at most one cell selected moves the single selection to the
                // clicked cell and drops the previously recorded cell. The catch covers rrr and
                // ccc pointing outside a reloaded grid.
                if (dataGridView1.SelectedCells.Count < 2 && e.Button == System.Windows.Forms.MouseButtons.Right)
                {
                    dataGridView1.Rows[e.RowIndex].Cells[e.ColumnIndex].Selected = true;
                    if (e.RowIndex != rrr || e.ColumnIndex != ccc)
                    {
                        try
                        {
                            dataGridView1.Rows[rrr].Cells[ccc].Selected = false;
                        }
                        catch
                        { }
                    }
                }
                else
                {
                    System.Collections.Generic.List<int> stlist = new System.Collections.Generic.List<int>();
                    System.Windows.Forms.DataGridViewSelectedCellCollection coll = dataGridView1.SelectedCells;
                    for (int j = 0; j < coll.Count; j++)
                    {
                        stlist.Add(int.Parse(conv_threeint(coll[j].RowIndex) + conv_threeint(coll[j].ColumnIndex)));
                    }
                    // A click on a cell already in the selection leaves the selection alone, so a
                    // right-click menu then acts on all selected cells. A click outside it clears
                    // the others unless Shift is held.
                    if (!stlist.Contains(int.Parse(conv_threeint(e.RowIndex) + conv_threeint(e.ColumnIndex))))
                    {
                        foreach (System.Windows.Forms.DataGridViewCell cell in dataGridView1.SelectedCells)
                        {
                            if ((System.Windows.Forms.Control.ModifierKeys & System.Windows.Forms.Keys.Shift) != System.Windows.Forms.Keys.Shift)
                            {
                                cell.Selected = false;
                            }
                        }
                        dataGridView1.Rows[e.RowIndex].Cells[e.ColumnIndex].Selected = true;
                    }
                }
                // rrr and ccc always hold the last clicked cell. CellClick and the right-click
                // branch above read them back.
                rrr = e.RowIndex;
                ccc = e.ColumnIndex;
                contextMenuStrip2.Enabled = true;   //new20120709
                if (isfirstclick)
                {
                    if (rrr == 0)
                    {
                        // Moving focus to label1 and back makes the grid receive focus again when
                        // the first row is clicked.
                        label1.Focus();
                        dataGridView1.Focus();
                    }
                }
            }
            else
            {
                try
                {
                    dataGridView1.Rows[rrr].Cells[ccc].Selected = false;
                    contextMenuStrip2.Enabled = false;   //new20120709
                }
                catch { }
            }
        }
        /// <summary>
        /// Runs after a click on a data cell. It refreshes rrr and ccc only for a single-cell
        /// selection and rejects area edits that the current filter or theme-integration marks
        /// forbid.
        /// </summary>
        private void dataGridView1_CellClick(object sender, System.Windows.Forms.DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex == -1) return;//new20131112
            if (e.RowIndex == -1)
            {//250519
                return;
            }
            // With nothing selected, click_chasi is cleared and no further check runs.
            if (dataGridView1.SelectedCells.Count < 1)
            {
                click_chasi = false;
                return;
            }
            if (dataGridView1.SelectedCells.Count == 1)
            {
                rrr = e.RowIndex;
                ccc = e.ColumnIndex;
            }
            // Column 1 cannot be edited while the area filter is narrowed. The grid is reloaded so
            // no edit stays open.
            if (comboBox2.Text != "전체")
            {
                if (e.ColumnIndex == 1)
                {
                    show_popup_message("영역을 바꾸시려면 영역을 전체로 선택하신 후에 바꿀 수 있습니다.",  kjuclass.Form1.image_selection.no );
                    re_load_data();
                    return;
                }
            }
            int s_row = dataGridView1.SelectedCells[0].RowIndex;
            int s_col = dataGridView1.SelectedCells[0].ColumnIndex;
            // Only the first selected cell is checked. A row with mark "2" in column 1 triggers a
            // full load_data, and the saved FirstDisplayedScrollingRowIndex is put back so the
            // view does not jump.
            if (is_hjg(s_row) == "2" && s_col == 1)
            {
                show_popup_message("주제통합으로 선택된 차시입니다. 수정하시려면 주제통합메뉴를 이용하세요",  kjuclass.Form1.image_selection.no );
                int shijuk_row = dataGridView1.FirstDisplayedScrollingRowIndex;
                load_data();
                dataGridView1.FirstDisplayedScrollingRowIndex = shijuk_row;
                return;
            }
        }
        /// <summary>
        /// Rebuilds the context-menu state after every mouse release. set_contextmenu_all runs
        /// first and sets defaults, and each later setter can only narrow them, except that
        /// set_hapchigi_contextmenu may re-enable its three merge items. Reordering these calls
        /// changes which rule wins. Exceptions from set_selected_rows are swallowed so the menu is
        /// still rebuilt.
        /// </summary>
        private void dataGridView1_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            set_contextmenu_all();
            try
            {
                set_selected_rows();
            }
            catch
            { 
            }
            set_hapchigi_contextmenu();
            set_jujae_contextmenu();
            set_youngyuk_contextmenu();
            set_selectjoung_contextmenu();
            set_gojungjindo_contextmenu();
        }
        /// <summary>
        /// Resets every item to its default, then limits items by selection and clipboard. The
        /// clear, cut and fill items are hidden here, although their Enabled state is still set.
        /// </summary>
        private void set_contextmenu_all()
        {
            내용지우기ToolStripMenuItem.Visible = 내용짤라내기ToolStripMenuItem.Visible = 내용채우기ToolStripMenuItem.Visible = false;
            붙여넣기ToolStripMenuItem.Enabled = false;
            행추가해서붙여넣기ToolStripMenuItem.Enabled = false;
            복사하기ToolStripMenuItem.Enabled = true;
            내용지우기ToolStripMenuItem.Enabled = 내용짤라내기ToolStripMenuItem.Enabled = 내용채우기ToolStripMenuItem.Enabled = 선택된셀삭ToolStripMenuItem.Enabled = 제ToolStripMenuItem.Enabled = 선택된행아래에행추가ToolStripMenuItem.Enabled = true;
            선택행복사후삭제ToolStripMenuItem.Enabled = true;
            진도수정재구성ToolStripMenuItem.Enabled = true;
            다른학기로보내기ToolStripMenuItem.Enabled = 다른학기로복사하기ToolStripMenuItem.Enabled = true;
            차시늘리기ToolStripMenuItem.Enabled = true;
            다음차시와합치기ToolStripMenuItem.Enabled = true;
            이전차시와합치기ToolStripMenuItem.Enabled = true;
            선택된셀아래에행추가ToolStripMenuItem.Enabled = true;
            if (dataGridView1.SelectedCells.Count != 0)
            {
                // A null clipboard object is replaced by an empty DataObject, so the format checks
                // simply fail and paste stays disabled.
                System.Windows.Forms.IDataObject iData = System.Windows.Forms.Clipboard.GetDataObject() ?? new System.Windows.Forms.DataObject();
                if (iData.GetDataPresent(System.Windows.Forms.DataFormats.Html) || iData.GetDataPresent(System.Windows.Forms.DataFormats.Text))
                {
                    붙여넣기ToolStripMenuItem.Enabled = true;
                    행추가해서붙여넣기ToolStripMenuItem.Enabled = true;
                }
            }
            else
            {
                복사하기ToolStripMenuItem.Enabled = false;
                내용지우기ToolStripMenuItem.Enabled = 내용짤라내기ToolStripMenuItem.Enabled = 내용채우기ToolStripMenuItem.Enabled = 선택된셀삭ToolStripMenuItem.Enabled = 제ToolStripMenuItem.Enabled = 선택된행아래에행추가ToolStripMenuItem.Enabled = false;
            }
            // This call overwrites the enabled state given above to the two other-semester items.
            set_send_contextmenu_text();

            // The add-rows-and-paste item is always hidden after this point. Later setters change
            // only its Enabled state.
            행추가해서붙여넣기ToolStripMenuItem.Visible = false;
            // Excluding from theme integration is offered only when get_jujaetonghal_senolist
            // returns at least one entry.
            if (get_jujaetonghal_senolist().Count == 0)
            {
                주제통합에서제외ToolStripMenuItem.Enabled = false;
            }
            else
            {
                주제통합에서제외ToolStripMenuItem.Enabled = true;
            }
        }
        /// <summary>
        /// Labels the send and copy items for the opposite semester: with radioButton_hak1 checked
        /// they target semester 2 with forward icons, otherwise semester 1 with back icons. They
        /// are enabled only when a cell is selected and ismain is true.
        /// </summary>
        private void set_send_contextmenu_text()
        {
            if (radioButton_hak1.Checked)
            {
                다른학기로보내기ToolStripMenuItem.Text = "2학기로 보내기";
                // Image.FromFile resolves these relative paths against the process's current
                // directory on every call and throws if a file is missing.
                다른학기로보내기ToolStripMenuItem.Image = System.Drawing.Image.FromFile("./imag/arr_forward");
                다른학기로복사하기ToolStripMenuItem.Text = "2학기로 복사하기";
                다른학기로복사하기ToolStripMenuItem.Image = System.Drawing.Image.FromFile("./imag/pink01_next");
            }
            else
            {
                다른학기로보내기ToolStripMenuItem.Text = "1학기로 보내기";
                다른학기로보내기ToolStripMenuItem.Image = System.Drawing.Image.FromFile("./imag/arr_back");
                다른학기로복사하기ToolStripMenuItem.Text = "1학기로 복사하기";
                다른학기로복사하기ToolStripMenuItem.Image = System.Drawing.Image.FromFile("./imag/pink01_back");
            }
            if (dataGridView1.SelectedCells.Count != 0 && ismain)
            {
                다른학기로보내기ToolStripMenuItem.Enabled = 다른학기로복사하기ToolStripMenuItem.Enabled = true;
            }
            else
            {
                다른학기로보내기ToolStripMenuItem.Enabled = 다른학기로복사하기ToolStripMenuItem.Enabled = false;
            }


        }
        /// <summary>
        /// Decides which period-merge items apply. Counting uses only distinct selected rows
        /// without an is_hjg mark, so marked rows neither add to nor block the count.
        /// </summary>
        private void set_hapchigi_contextmenu()
        {
            if (dataGridView1.SelectedCells.Count < 1)
            {
                차시늘리기ToolStripMenuItem.Enabled = 다음차시와합치기ToolStripMenuItem.Enabled = 이전차시와합치기ToolStripMenuItem.Enabled = 선택한차시합치기감축ToolStripMenuItem.Enabled = false;
                return;
            }
            System.Collections.Generic.List<int> stlist = new System.Collections.Generic.List<int>();
            System.Windows.Forms.DataGridViewSelectedCellCollection coll = dataGridView1.SelectedCells;

            for (int j = 0; j < coll.Count; j++)
            {
                int rowi = coll[j].RowIndex;
                if (!stlist.Contains(rowi) && is_hjg(rowi) == "")
                {
                    stlist.Add(rowi);
                }
            }
            stlist.Sort();
            // Merging the selected periods needs exactly two unmarked rows. Selecting one free and
            // one marked row counts as one.
            if (stlist.Count == 2)
            {
                선택한차시합치기감축ToolStripMenuItem.Enabled = true;
            }
            else
            {
                선택한차시합치기감축ToolStripMenuItem.Enabled = false;
            }
            // With more than one free row, extending or merging with a neighbour is ambiguous, so
            // those three items are disabled.
            if (stlist.Count > 1)
            {
                차시늘리기ToolStripMenuItem.Enabled = 다음차시와합치기ToolStripMenuItem.Enabled = 이전차시와합치기ToolStripMenuItem.Enabled = false;
                return;
            }
            // The single-row checks use the first selected cell's row. That row may itself be
            // marked if no free row was counted.
            int row = dataGridView1.SelectedCells[0].RowIndex;
            if (row < 0)
            {
                차시늘리기ToolStripMenuItem.Enabled = 다음차시와합치기ToolStripMenuItem.Enabled = 이전차시와합치기ToolStripMenuItem.Enabled = false;
                return;
            }
            차시늘리기ToolStripMenuItem.Enabled = 다음차시와합치기ToolStripMenuItem.Enabled = 이전차시와합치기ToolStripMenuItem.Enabled = true;
            int upindex = fix_index_except_fixchasi_up(row - 1);
            int downindex = fix_index_except_fixchasi_down(row + 1);
            int maxindex = dataGridView1.RowCount - 1;
            string selected_hs = dataGridView1["Column1", row].FormattedValue.ToString();
            string selected_cs = dataGridView1["Column2", row].FormattedValue.ToString();
            string upper_hs = "ロ";
            string lower_hs = "ヲ";
            if (upindex != -1)
            {
                upper_hs = dataGridView1["Column1", upindex].FormattedValue.ToString();
                string upindex_cs = dataGridView1["Column2", upindex].FormattedValue.ToString();
            }
            if (downindex != -1)
            {
                lower_hs = dataGridView1["Column1", downindex].FormattedValue.ToString();
                string downindex_cs = dataGridView1["Column2", downindex].FormattedValue.ToString();
            }
            // The first row has no previous period and the last row has no next one, so the
            // matching merge item is disabled at each end.
            if (row == 0)
            {
                이전차시와합치기ToolStripMenuItem.Enabled = false;
            }
            if (row == maxindex)
            {
                다음차시와합치기ToolStripMenuItem.Enabled = false;
            }
        }
        /// <summary>
        /// Narrows the menu for rows carrying an is_hjg mark. The whole body is wrapped in a catch
        /// that leaves the menu as it was on any exception.
        /// </summary>
        private void set_jujae_contextmenu()
        {
            try
            {
                if (dataGridView1.SelectedCells.Count < 1)
                {
                    return;
                }
                int row = dataGridView1.SelectedCells[0].RowIndex;
                System.Collections.Generic.List<int> indx_list = new System.Collections.Generic.List<int>();
                for (int j = 0; j < dataGridView1.SelectedCells.Count; j++)
                {
                    indx_list.Add(dataGridView1.SelectedCells[j].RowIndex);
                }
                // Sorting and then reversing puts the bottom-most selected row first. indx_list
                // can hold the same row once per selected cell.
                indx_list.Sort();
                indx_list.Reverse();
                // Inserting a row below the selection is refused when the row right after the
                // bottom selected row is marked.
                if (indx_list[0] < dataGridView1.Rows.Count - 1)
                {
                    if (is_hjg(indx_list[0] + 1) != "")
                    {
                        선택된행아래에행추가ToolStripMenuItem.Enabled = false;
                        선택된셀아래에행추가ToolStripMenuItem.Enabled = false;
                        행추가해서붙여넣기ToolStripMenuItem.Enabled = false;
                    }
                }
                bool ishaldong = false;
                bool isyouyuk = false;
                for (int j = 0; j < indx_list.Count; j++)
                {
                    string tem_hjg = is_hjg(indx_list[j]);
                    if (tem_hjg != "")
                    {
                        ishaldong = true;
                    }
                    if (tem_hjg == "1")
                    {
                        isyouyuk = true;
                    }
                }
                // Any marked row blocks moving, merging, deleting, clearing, filling and pasting.
                // Progress reconstruction stays enabled only when exactly one cell is selected,
                // since Count counts cells, not rows.
                if (ishaldong)
                {
                    다른학기로보내기ToolStripMenuItem.Enabled = false;
                    차시늘리기ToolStripMenuItem.Enabled = false;
                    다음차시와합치기ToolStripMenuItem.Enabled = false;
                    이전차시와합치기ToolStripMenuItem.Enabled = false;
                    제ToolStripMenuItem.Enabled = 선택된셀삭ToolStripMenuItem.Enabled = 선택행복사후삭제ToolStripMenuItem.Enabled = 행추가해서붙여넣기ToolStripMenuItem.Enabled = 내용지우기ToolStripMenuItem.Enabled = 내용짤라내기ToolStripMenuItem.Enabled = false;
                    내용채우기ToolStripMenuItem.Enabled = false;
                    진도수정재구성ToolStripMenuItem.Enabled = false;
                    붙여넣기ToolStripMenuItem.Enabled = false;
                    if (indx_list.Count == 1)
                    {
                        진도수정재구성ToolStripMenuItem.Enabled = true;
                    }
                }
                // Mark "1" rows also cannot be copied to the other semester. Other marks still
                // allow the copy.
                if (isyouyuk)
                {
                    다른학기로복사하기ToolStripMenuItem.Enabled = false;
                }
            }
            catch
            { }
        }
        /// <summary>
        /// When the first selected cell's row has an empty Column9 value, items that need an area
        /// are disabled. Only that one row is checked.
        /// </summary>
        private void set_youngyuk_contextmenu()
        {
            try
            {
                if (dataGridView1.SelectedCells.Count > 0)
                {
                    int row = dataGridView1.SelectedCells[0].RowIndex;
                    if (dataGridView1["Column9", row].FormattedValue.ToString() == "")
                    {
                        다른학기로보내기ToolStripMenuItem.Enabled = 다른학기로복사하기ToolStripMenuItem.Enabled = false;
                        차시늘리기ToolStripMenuItem.Enabled = false;
                        다음차시와합치기ToolStripMenuItem.Enabled = false;
                        이전차시와합치기ToolStripMenuItem.Enabled = false;

                        선택행복사후삭제ToolStripMenuItem.Enabled = false;
                        진도수정재구성ToolStripMenuItem.Enabled = false;
                        붙여넣기ToolStripMenuItem.Enabled = false;
                        내용짤라내기ToolStripMenuItem.Enabled = false;
                        내용채우기ToolStripMenuItem.Enabled = false;
                        선택행복사후삭제ToolStripMenuItem.Enabled = false;
                    }
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// With the area filter at "전체", the row-insert, add-and-paste and copy-then-delete items
        /// are disabled, so these actions need a specific area to be chosen.
        /// </summary>
        private void set_selectjoung_contextmenu()
        {
            if (comboBox2.Text == "전체")
            {
                행추가해서붙여넣기ToolStripMenuItem.Enabled = 선택된행아래에행추가ToolStripMenuItem.Enabled = 선택행복사후삭제ToolStripMenuItem.Enabled = false;
            }
        }
        /// <summary>
        /// Both fix and unfix start disabled. Fix is enabled if any distinct selected row is
        /// unmarked, and unfix if any row carries mark "3". Rows with marks "1" or "2" enable
        /// neither.
        /// </summary>
        private void set_gojungjindo_contextmenu()
        {
            날짜진도고정시키기ToolStripMenuItem.Enabled = false;
            날짜진도고정해제ToolStripMenuItem.Enabled = false;
            if (dataGridView1.SelectedCells.Count < 1)
            {
                return;
            }
            if (dataGridView1.SelectedCells[0].RowIndex < 0)
            {
                return;
            }
            bool gojeong = false;
            bool havegojeong = false;

            System.Collections.Generic.List<int> indx_list = new System.Collections.Generic.List<int>();
            System.Windows.Forms.DataGridViewSelectedCellCollection coll = dataGridView1.SelectedCells;
            for (int j = 0; j < coll.Count; j++)
            {
                int tem_indx = coll[j].RowIndex;
                if (!indx_list.Contains(tem_indx))
                {
                    indx_list.Add(tem_indx);
                    string tem = is_hjg(tem_indx);
                    if (tem == "")
                    {
                        gojeong = true;
                        날짜진도고정시키기ToolStripMenuItem.Enabled = true;
                    }
                    else if (tem == "3")
                    {
                        havegojeong = true;
                        날짜진도고정해제ToolStripMenuItem.Enabled = true;
                    }
                    // Once both kinds of row have been seen, no further row can change the result,
                    // so the scan stops.
                    if (gojeong && havegojeong)
                    {
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Pastes an HTML table from the clipboard into the grid starting at the top-left selected
        /// cell, inserting rows first if needed. Without a table it falls back to paste_text.
        /// past_grid_row and past_grid_cell end up listing every cell written.
        /// </summary>
        private void paste_html()
        {
            past_grid_cell.Clear();//new20131201
            past_grid_row.Clear();//new20131201
            islinebreak = false;
            string doc = "";
            System.Windows.Forms.IDataObject iData = System.Windows.Forms.Clipboard.GetDataObject();
            // With no HTML format on the clipboard, doc stays empty, so the table check below
            // fails and paste_text handles the paste.
            if (iData.GetDataPresent(System.Windows.Forms.DataFormats.Html))
            {
                byte[] bytes = dravalio.get_clipboard_html.Class1.GetHtml(iData);
                doc = System.Text.Encoding.UTF8.GetString(bytes);
            }
            // Only these exact uppercase spellings are lowered, so that the lowercase searches
            // below can find the tags.
            doc = doc.Replace("<TABLE", "<table");
            doc = doc.Replace("</TABLE>", "</table>");
            if (doc.Contains("</table>"))
            {
                // Everything outside the first table is cut away. The + 8 keeps the closing tag,
                // which is eight characters long.
                doc = doc.Substring(doc.IndexOf("<table"));
                doc = doc.Substring(0, doc.IndexOf("</table>") + 8);
                doc = doc.Replace("</TR>", "</tr>");
                doc = doc.Replace("</TD>", "</td>");
                doc = doc.Replace("</P>", "</p>");
                doc = doc.Replace("<P>", "<p>");
                doc = doc.Replace("<BR>", "<br>");

                // tdnum is the number of columns per source row, counted as the closing td tags
                // before the first </tr>. For "<tr><td>a</td><td>b</td></tr>" it is 2.
                string tem = doc.Remove(doc.IndexOf("</tr>"));
                int tdnum = 0;
                while (tem.IndexOf("</td>") != -1)
                {
                    tdnum++;
                    tem = tem.Remove(tem.IndexOf("</td>"), 5);
                }


                System.Collections.Generic.List<string> cell_list = new System.Collections.Generic.List<string>();

                // Cell values come from the clipboard's plain text, not from the HTML. The HTML is
                // used only to count columns and to locate line breaks inside cells.
                cell_list = get_list_by_tap(doc);

                System.Collections.Generic.List<int> stlist = new System.Collections.Generic.List<int>();
                System.Windows.Forms.DataGridViewSelectedCellCollection coll = dataGridView1.SelectedCells;
                for (int j = 0; j < coll.Count; j++)
                {
                    stlist.Add(int.Parse(conv_threeint(coll[j].RowIndex) + conv_threeint(coll[j].ColumnIndex)));
                }
                stlist.Sort();
                // paste_rows_other may insert rows and reload the grid. The selection keys were
                // read before that call, so the start cell is the one selected before the reload.
                paste_rows_other();
                string a = stlist[0].ToString();
                int row = int.Parse(a[1].ToString() + a[2].ToString() + a[3].ToString());
                int start_col = int.Parse(a[5].ToString() + a[6].ToString() + a[7].ToString());



                // A Riff entry holding this exact marker string forces pasting to start at column
                // 1, whatever column is selected.
                if (iData.GetDataPresent(System.Windows.Forms.DataFormats.Riff))  //new20131201
                {
                    string strRiffMarker = (string)iData.GetData(System.Windows.Forms.DataFormats.Riff);
                    if (strRiffMarker == "レ999レ")
                    {
                        start_col = 1;
                    }
                }
                int cell_idx = 0;
                // k indexes flat cells. Each pass consumes one source row of tdnum cells, because
                // k is advanced by tdnum - 1 here and by one more in the loop header.
                for (int k = 0; k < cell_list.Count; k++)
                {
                    // Before each source row, the target row is passed through
                    // find_downidx_except_fixchasi_fromidx. A negative result ends the paste.
                    row = find_downidx_except_fixchasi_fromidx(row);
                    if (row < 0) {
                        break;
                    }
                    if (row >= 0 && row < dataGridView1.Rows.Count)
                    {
                        for (int j = 0; j < tdnum; j++)
                        {
                            try
                            {
                                // gumsa_count returning "ロ" rejects the value. Rows with any
                                // is_hjg mark and hidden columns are also left untouched. cell_idx
                                // still advances for them, so later cells stay aligned with their
                                // source columns.
                                string gumsa_value = gumsa_count(start_col + j, cell_list[cell_idx]);
                                if (gumsa_value != "ロ" && is_hjg(row) == "" && dataGridView1.Columns[start_col + j].Visible)
                                {
                                    try
                                    {
                                        // A lone "&nbsp;" counts as an empty cell and clears the
                                        // target.
                                        if (cell_list[cell_idx] != "" && cell_list[cell_idx] != null && cell_list[cell_idx] != "&nbsp;")//new20131113:파워포인트에서 붙여넣을 때 빈셀을 감지 못함
                                        {
                                            dataGridView1.Rows[row].Cells[start_col + j].Value = gumsa_value;
                                        }
                                        else
                                        {
                                            dataGridView1.Rows[row].Cells[start_col + j].Value = "";
                                        }
                                        past_grid_row.Add(row);//new20131201
                                        past_grid_cell.Add(start_col + j);//new20131201
                                    }
                                    catch
                                    { }
                                }
                            }
                            catch { islinebreak = true; }
                            cell_idx++;
                        }
                    }
                    row++;
                    k = k + tdnum - 1;
                }
                // The flag only marks that some cell failed during this paste. It is cleared
                // before returning, and cells already written are kept.
                if (islinebreak)
                {
                    islinebreak = false;
                    return;
                }
            }
            else
            {
                // Any exception from paste_text, including one from an empty selection, is
                // reported with a single generic message.
                try
                {
                    paste_text();
                }
                catch
                {
                    System.Windows.Forms.MessageBox.Show("  형식에 맞는 데이터가 존재하지 않습니다.  ");
                }

            }
        }
        /// <summary>
        /// Splits the clipboard's plain text into one entry per table cell while keeping line
        /// breaks inside a cell. Tabs and line ends are first turned into the separator ヲ, and then
        /// the indices from get_rnnum_idx say which entries continue the previous cell.
        /// </summary>
        private System.Collections.Generic.List<string> get_list_by_tap(string doc)
        {
            System.Collections.Generic.List<int> row_idx = get_rnnum_idx(doc);
            // Leading and trailing line-end characters are trimmed so the split does not create
            // empty cells at either end. "a\tb\r\nc\td" becomes a, b, c, d.
            System.Collections.Generic.List<string> cell_list = new System.Collections.Generic.List<string>(System.Windows.Forms.Clipboard.GetText().TrimStart('\r').TrimStart('\n').TrimEnd('\n').TrimEnd('\r').TrimEnd('\n').TrimEnd('\r').Replace("\r\n", "ヲ").Replace("\n", "ヲ").Replace("\t", "ヲ").Split('ヲ'));
            string ct_s = "";
            for (int j = 0; j < cell_list.Count; j++)
            {
                // A marked index is appended after "\r\n" instead of the separator, so it joins
                // the previous entry. For text "x\ny\tz" with index 1 marked, ct_s becomes
                // "x\r\nyヲz", which splits into "x\r\ny" and "z".
                if (row_idx.Contains(j))
                {
                    ct_s = ct_s + "\r\n" + cell_list[j];
                }
                else
                {
                    // Index 0 is never in row_idx, because get_rnnum_idx increments its counter
                    // before adding, so the first entry always opens ct_s.
                    if (j == 0)
                    {
                        ct_s = ct_s + cell_list[j];
                    }
                    else
                    {
                        ct_s = ct_s + "ヲ" + cell_list[j];
                    }
                }
            }
            return new System.Collections.Generic.List<string>(ct_s.Split('ヲ')); ;
        }
        /// <summary>
        /// Finds, in the plain-text cell list that get_list_by_tap builds, the positions that are
        /// line-break continuations inside an HTML cell. forvar advances once for every list entry,
        /// so each added index matches a position in that list.
        /// </summary>
        private System.Collections.Generic.List<int> get_rnnum_idx(string doc)
        {
            System.Collections.Generic.List<int> mylist = new System.Collections.Generic.List<int>();
            int forvar = 0;
            try
            {
                int dgalRnum = 2;
                bool bosmu = true;
                // The HTML is split on closing td tags, so each piece holds one cell's markup
                // along with any row tags before it.
                string[] cells_list = doc.Replace("</td>", "ロ").Split('ロ');
                for (int j = 0; j < cells_list.Length; j++)
                {
                    if (cells_list[j] != "")
                    {
                        // The first non-empty piece sets the baseline. If it has no </p>, cells
                        // are taken as unwrapped and one part per cell is normal. Otherwise the
                        // empty part after each closing p tag makes two parts normal.
                        if (bosmu && !cells_list[j].Contains("</p>"))
                        {
                            dgalRnum = 1;
                        }
                        bosmu = false;
                        string[] kch_list = cells_list[j].Replace("</p>", "ヲ").Replace("<br>", "ヲ").Split('ヲ');
                        // Each part beyond the baseline is an extra line. With baseline 1,
                        // "x<br>y" gives two parts, so index 1 is added for "y", and the next cell
                        // then takes index 2.
                        if (kch_list.Length > dgalRnum)
                        {
                            for (int k = 0; k < kch_list.Length - dgalRnum; k++)
                            {
                                forvar++;
                                mylist.Add(forvar);
                            }
                        }
                        forvar++;
                    }
                }
            }
            catch
            { }
            return mylist;
        }
        /// <summary>
        /// When the area filter is "전체" and the clipboard has more rows than there are unmarked
        /// rows from the top selected row down, inserts the shortfall as new database rows and
        /// reloads the grid.
        /// </summary>
        private void paste_rows_other()
        {
            if (comboBox2.Text != "전체")
            {
                return;
            }
            int paste_rows = 0;
            System.Windows.Forms.IDataObject iData = System.Windows.Forms.Clipboard.GetDataObject();
            if (iData.GetDataPresent(System.Windows.Forms.DataFormats.Html))
            {
                string doc = System.Text.Encoding.UTF8.GetString(dravalio.get_clipboard_html.Class1.GetHtml(iData)); // Mono gives back copy_select_html's MemoryStream
                // Lowering the whole document lets the tag searches below ignore case.
                doc = doc.ToLower();
                if (doc.Contains("</table>"))
                {
                    doc = doc.Substring(doc.IndexOf("<table")); //<table>'dan önceki atık bilgi kaldırılıyor      
                    doc = doc.Replace("</span>", "");
                    doc = doc.Replace("<o:p>", "");
                    doc = doc.Replace("</o:p>", "");
                    doc = doc.Replace("</p>", "");
                }
                string tr_tag = "<tr";
                // Each occurrence of "<tr" counts one source row. Plain text without HTML counts
                // as one row.
                for (int i = 0; doc.IndexOf(tr_tag, i) != -1; i = doc.IndexOf(tr_tag, i) + 3)
                {
                    paste_rows++;
                }
            }
            else if (iData.GetDataPresent(System.Windows.Forms.DataFormats.Text))
            {
                paste_rows = 1;
            }
            int new_max_row_csy = dataGridView1.RowCount;
            int first_row = dataGridView1.SelectedCells[0].RowIndex;
            foreach (System.Windows.Forms.DataGridViewCell cell in dataGridView1.SelectedCells)
            {
                if (cell.RowIndex < first_row)
                {
                    first_row = cell.RowIndex;
                }
            }
            int row_count = dataGridView1.Rows.Count;
            int free_rows = 0;
            // free_rows counts the unmarked rows from the top selected row to the end. Only
            // these rows can receive pasted values.
            for (int j = first_row; j < row_count; j++)
            {
                if (is_hjg(j) == "")
                {
                    free_rows++;
                }
            }
            // No rows are added when the free rows are enough. For example, RowCount 30,
            // paste_rows 5 and free_rows 3 give row_ext 2, and rows with sno 31 and 32 are
            // inserted.
            if (free_rows >= paste_rows)
            {
                return;
            }
            // overrow and overrowsell record that rows were added and where the view was scrolled,
            // so other code can restore the scroll position after the reload.
            overrow = true;
            overrowsell = dataGridView1.FirstDisplayedScrollingRowIndex;
            System.Data.OleDb.OleDbConnection MyConnection3;
            MyConnection3 = new System.Data.OleDb.OleDbConnection(ConStr1);
            MyConnection3.Open();

            int row_ext = paste_rows - free_rows;

            if (comboBox2.Text != "전체")
            {
                new_max_row_csy = (int)new System.Data.OleDb.OleDbCommand("Select count(sno) From 창", MyConnection3).ExecuteScalar();
            }
            string selected_joung = "";
            if (comboBox2.Text != "전체")
            {
                selected_joung = comboBox2.Text;
            }
            for (int j = 0; j < row_ext; j++)
            {
                new_max_row_csy++;
                System.Data.OleDb.OleDbCommand insert_cmd = new System.Data.OleDb.OleDbCommand("insert into " + selected_subj + "(sno, sgs) values(?, ?)", MyConnection3);
                // OleDb binds ? placeholders by position, so the order of these AddWithValue calls
                // has to match the column order in the insert.
                insert_cmd.Parameters.AddWithValue("?", new_max_row_csy);
                insert_cmd.Parameters.AddWithValue("?", selected_joung);
                insert_cmd.ExecuteNonQuery();
            }
            MyConnection3.Close();

            // The grid, the month/day display and isnotloading are refreshed only after the
            // connection is closed and all inserts are done.
            load_data();
            load_month_day();
            isnotloading = false;
        }
        /// <summary>
        /// Pastes the plain-text clipboard as one value into the top-left selected cell. It is
        /// written only when gumsa_count accepts the value and the row carries no is_hjg mark.
        /// </summary>
        private void paste_text()
        {
            past_grid_cell.Clear();//new20131201
            past_grid_row.Clear();//new20131201
            string doc = System.Windows.Forms.Clipboard.GetText();
            //차시의 간격이 넓은 경우를 위해 수정20120131
            doc = doc.Replace("\r\n", "");
            System.Collections.Generic.List<string> cell_list = new System.Collections.Generic.List<string>();
            cell_list.Add(doc);
            System.Collections.Generic.List<int> stlist = new System.Collections.Generic.List<int>();
            System.Windows.Forms.DataGridViewSelectedCellCollection coll = dataGridView1.SelectedCells;
            for (int j = 0; j < coll.Count; j++)
            {
                stlist.Add(int.Parse(conv_threeint(coll[j].RowIndex) + conv_threeint(coll[j].ColumnIndex)));
            }
            // With nothing selected, stlist is empty and reading its first key throws.
            // paste_html's catch turns that into its message.
            stlist.Sort();
            string a = stlist[0].ToString();
            int row = int.Parse(a[1].ToString() + a[2].ToString() + a[3].ToString());
            int col = int.Parse(a[5].ToString() + a[6].ToString() + a[7].ToString());
            string gumsa_value = gumsa_count(col, cell_list[0]);
            if (gumsa_value != "ロ" && is_hjg(row) == "")
            {
                try
                {
                    if (cell_list[0] != "" && cell_list[0] != null && cell_list[0] != "&nbsp;")//new20131113:파워포인트에서 붙여넣을 때 빈셀을 감지 못함
                    {
                        dataGridView1.Rows[row].Cells[col].Value = gumsa_value;
                    }
                    else
                    {
                        dataGridView1.Rows[row].Cells[col].Value = "";
                    }
                    past_grid_row.Add(row);//new20131201
                    past_grid_cell.Add(col);//new20131201
                }
                catch
                { }

            }

        }




        /// <summary>
        /// Copies the selection as an HTML table built from the corner keys. It covers rows from
        /// the top to the bottom selected row and columns from the top row's first selected column
        /// to the bottom row's last one, so unselected cells inside that box are included.
        /// </summary>
        private void copy_select_html_old()
        {
            System.Collections.Generic.List<int> stlist = new System.Collections.Generic.List<int>();
            System.Windows.Forms.DataGridViewSelectedCellCollection coll = dataGridView1.SelectedCells;
            for (int j = 0; j < coll.Count; j++)
            {
                stlist.Add(int.Parse(conv_threeint(coll[j].RowIndex) + conv_threeint(coll[j].ColumnIndex)));
            }
            stlist.Sort();


            string a = stlist[0].ToString();
            int firstrow = int.Parse(a[1].ToString() + a[2].ToString() + a[3].ToString());
            int firstcol = int.Parse(a[5].ToString() + a[6].ToString() + a[7].ToString());
            string b = stlist[stlist.Count - 1].ToString();
            int lastrow = int.Parse(b[1].ToString() + b[2].ToString() + b[3].ToString());
            int lastcol = int.Parse(b[5].ToString() + b[6].ToString() + b[7].ToString());

            // The CF_HTML header uses fixed offset values instead of ones computed from the
            // generated text.
            string[] copied_data = { "Version:1.0", "\r\nStartHTML:0000000105", "\r\nEndHTML:0000002709", "\r\nStartFragment:0000001985", "\r\nEndFragment:0000002657", "\r\n<table>", "\r\n<!--StartFragment-->" };
            string theText = copied_data[0] + copied_data[1] + copied_data[2] + copied_data[3] + copied_data[4] + copied_data[5] + copied_data[6];//<!--StartFragment-->
            System.Text.StringBuilder sbuilder = new System.Text.StringBuilder(theText, 600);
            for (int j = firstrow; j < lastrow + 1; j++)
            {
                sbuilder.Append("<tr>");
                for (int k = firstcol; k < lastcol + 1; k++)
                {
                    // Each cell's formatted value goes through get_text before it is wrapped in td
                    // tags.
                    sbuilder.Append("<td>" + get_text(dataGridView1.Rows[j].Cells[k].FormattedValue.ToString()) + "</td>");
                }
                sbuilder.Append("</tr>");
            }
            sbuilder.Append("\r\n<!--EndFragment-->" + "\r\n</table>");//<!--EndFragment-->
            // The HTML format is stored as a UTF-8 MemoryStream, while the text format carries
            // only the top-left cell's value.
            System.IO.MemoryStream stream = new System.IO.MemoryStream(System.Text.Encoding.UTF8.GetBytes(sbuilder.ToString()));
            System.Windows.Forms.DataObject odata = new System.Windows.Forms.DataObject();
            odata.SetData(System.Windows.Forms.DataFormats.Html, stream);
            odata.SetData(System.Windows.Forms.DataFormats.Text, dataGridView1.Rows[firstrow].Cells[firstcol].FormattedValue.ToString());
            // Passing true asks the clipboard to keep the data after the application exits.
            System.Windows.Forms.Clipboard.SetDataObject(odata, true);
        }
        /// <summary>
        /// Parameterless entry point that calls copy_select_html with false.
        /// </summary>
        private void copy_select_html()
        {
            copy_select_html(false);
        }

    }
}
