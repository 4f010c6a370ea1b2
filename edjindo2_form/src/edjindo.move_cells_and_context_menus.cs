/*
 * Moves the rows of dataGridView1 up or down and keeps undo and redo snapshots of the cell
 * selection. It also tracks mouse selection, decides which context-menu items are enabled, and
 * pastes clipboard HTML tables into the grid. A move first collects the distinct selected rows
 * whose is_hjg code is empty. It then rewrites the xcolumn_idx values so the selected block sits
 * before or after a target row, sorts the grid by that column and renumbers xcolumn_ano from 1.
 * Moves set now_changed; button3_Click takes its undo snapshot only while now_changed is false,
 * and button2_MouseLeave saves and reloads while it is true. The fields rrr, ccc, rer, rerr,
 * scell_fidx and scell_lastidx carry the clicked cell, the selection bounds and the moved block
 * between handlers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data ;
using System.Data.OleDb ;
using System.Drawing;
using System.Windows.Forms ;
using dravalio;
using dravalio.get_clipboard_html;

namespace dravalio.schoolmaster.edjindo2_form
{
	public sealed partial class edjindo : System.Windows.Forms.Form
	{
    /// <summary>
    /// Moves the rows holding the selected cells down past the next movable row, then scrolls so
    /// the row after the moved block stays in view.
    /// </summary>
    private void button3_Click(object sender, System.EventArgs e)
    {
      if (dataGridView1.SelectedCells.Count == 0)
      {
        show_popup_message("이동시킬 셀을 먼저 선택해 주세요.",
          kjuclass.Form1.image_selection.처리오류);
        return;
      }

      // Distinct row indices of the selection, sorted ascending; a RowIndex of -1 is skipped.
      List<int> line_idx_list = new List<int>();

      DataGridViewSelectedCellCollection cells = dataGridView1.SelectedCells;
      for (int i = 0; i < cells.Count; i++)
      {
        int ridx = cells[i].RowIndex;
        if (ridx > -1)
        {
          if (!line_idx_list.Contains(ridx))
          {
            line_idx_list.Add(ridx);
          }
        }
      }
      line_idx_list.Sort();

      if (line_idx_list.Count == 0)
      {
        return;
      }

      // Index of the grid's last row; when the bottom selected row is already there, nothing can
      // move down.
      int rowcnt = dataGridView1.Rows.Count - 1;
      int seldcell_last_idx = line_idx_list[line_idx_list.Count - 1];
      if (seldcell_last_idx == rowcnt)
      {
        return;
      }

      // Goes ahead only if some row below the selection has an empty is_hjg code, because rows
      // with a code are never moved past.
      bool has_movable_row = false;
      for (int k = seldcell_last_idx + 1; k < dataGridView1.Rows.Count; k++)
      {
        if (is_hjg(k) == "")
        {
          has_movable_row = true;
          break;
        }
      }
      if (!has_movable_row)
      {
        return;
      }

      // The undo snapshot and backup are pushed only while now_changed is false, so repeated moves
      // before it is cleared push a single snapshot.
      if (!now_changed)
      {
        re_select_cells(true);
        backup_temp();
      }

      int first_scroll_idx = dataGridView1.FirstDisplayedScrollingRowIndex;
      // stok and isnotloading are held false while the grid is rewritten and sorted; isnotloading
      // comes back right after the move, and stok at the end of the method whether or not anything
      // moved.
      stok = false;
      isnotloading = false;
      bool moved = movedown_selectcell(-1);
      isnotloading = true;
      dataGridView1.Focus();

      if (moved)
      {
        // Scrolls only when the row after the moved block falls below the visible area. Example:
        // first shown row 10 with 15 rows shown makes row 24 the last visible one; if next_idx is
        // 26, the first shown row becomes 26 - 15 + 1 = 12.
        int next_idx = fix_index_except_fixchasi_down(scell_lastidx + 1);
        int displayed_cnt = dataGridView1.DisplayedRowCount(true);
        int last_displayed_idx = displayed_cnt + first_scroll_idx - 1;
        if (next_idx > last_displayed_idx)
        {
          first_scroll_idx = next_idx - displayed_cnt + 1;
        }
        // Setting the scroll index throws for an index outside the grid; that failure is ignored
        // and the scroll position is left as it is.
        try
        {
          dataGridView1.FirstDisplayedScrollingRowIndex = first_scroll_idx;
        }
        catch
        {
        }
        set_dell_rowbutton();
        // After a successful move, the recorded current row rrr is decremented, month/day data is
        // reloaded, and the data_changed, do_setchasi and data_changed_timesave flags are set.
        rrr--;
        load_month_day();
        data_changed = true;
        do_setchasi = true;
        data_changed_timesave = true;
      }
      stok = true;
    }

		private void button2_MouseEnter(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// When the pointer leaves button2 with a move pending, the grid is saved and reloaded
		/// through one connection and the earlier selection is restored by position. If
		/// set_ldb_fix(false) then returns true, reload_from is set and the form closes.
		/// </summary>
		private void button2_MouseLeave(object sender, System.EventArgs e)
		{
			if(now_changed)
			{
				// The column and row of each selected cell are kept in parallel lists so the same
				// positions can be reselected after re_load_data.
				List<int> scol = new List<int>(20);
				List<int>txrow = new List<int>(20);
				DataGridViewSelectedCellCollection cells = dataGridView1.SelectedCells; 
				for(int i=0; i<cells.Count; i++)
				{
					scol.Add(cells[i].ColumnIndex);
					txrow.Add(cells[i].RowIndex);
				}
				
				// save_db must run before re_load_data; both use this one connection, which is
				// closed once the reload is done.
				OleDbConnection con1 = new OleDbConnection(ConStr1);
				con1.Open();
				save_db(con1);

				Cursor.Current = Cursors.WaitCursor ;
				// 데이타베이스 쿼리 수행
				re_load_data( con1);
				con1.Close();
				set_tonghap_sisu();
				// A position that no longer exists after the reload makes the indexer throw; the
				// catch ends the restoring at that cell.
				try
				{
					dataGridView1.ClearSelection();
					for(int i=0; i<scol.Count; i++)
					{
						dataGridView1[scol[i],txrow[i]].Selected = true ;
					}
				}
				catch
				{
				}
				if(set_ldb_fix(false))
				{
					reload_from = true;
					Close();
				}
				Cursor.Current = Cursors.Default ;			
			}		
		}

		/// <summary>
		/// Turns the selection into movable rows and a target row above them, then hands the move
		/// to moveup_gridview. An upnum of -1 targets the row just above the top selected row; any
		/// other value is used directly as the target row index.
		/// </summary>
		private bool moveup_selectcell(int upnum)
		{
			DataGridView tx_datagridview1 = dataGridView1;
			List<int> idx = new List<int>();

			DataGridViewSelectedCellCollection cells = dataGridView1.SelectedCells; 
			// Cells on rows with a non-empty is_hjg code are deselected. Because such a row never
			// enters idx, every cell on it gets deselected.
			for(int i=0; i<cells.Count; i++)
			{
				int ridx = cells[i].RowIndex;
				if(!idx.Contains(ridx))
				{
					string is_fixedtimenv_izn = is_hjg(ridx); 
					if( is_fixedtimenv_izn == "")
					{
						idx.Add(ridx);
					}
					else
					{
						cells[i].Selected = false;
					}
				}
			}

			// No movable row: the message depends on whether cells were selected but all sat on
			// fixed rows, or nothing was selected at all.
			if(idx.Count == 0)
			{
				if(cells.Count > 0)
				{
					string sms = "주제통합, 고정시간, 행사적용시간은 이동할 수가 없습니다.";
					show_popup_message(sms.TrimStart(new char[]{','}),
						kjuclass.Form1.image_selection.처리오류);
				}
				else
				{
					show_popup_message("이동시킬 셀을 먼저 선택해 주세요.",
						kjuclass.Form1.image_selection.처리오류);
				}
				return false;
			}
			idx.Sort();
			// scell_fidx and scell_lastidx keep the first and last moved row indices;
			// button3_Click reads scell_lastidx to scroll.
			scell_fidx = idx[0];
			scell_lastidx = idx[idx.Count-1];

			int upto = idx[0]-1; 
			if(upnum != -1)
			{
				upto = upnum;
			}
			if(upto < 0)
			{
				show_popup_message("더이상 위로 옮길 곳이 없습니다.",
					kjuclass.Form1.image_selection.처리오류);
				return false;
			}

			// The move works on xcolumn_ano values rather than row indices, because the grid is
			// re-sorted while the move runs.
			List<string> selrows_ano = new List<string>(idx.Count);
			foreach(int i in idx)
			{
				selrows_ano.Add(tx_datagridview1[xcolumn_ano, i].FormattedValue.ToString());
			}
			string up_ano = tx_datagridview1[xcolumn_ano, upto].FormattedValue.ToString();

			return moveup_gridview(xcolumn_idx, xcolumn_ano, selrows_ano, up_ano, tx_datagridview1);
		}

		/// <summary>
		/// Reorders rows by handing out the existing columidx values again: every movable row keeps
		/// one of the current sequence values, and the selected block goes just before the nearest
		/// unselected row at or above up_ano. Example: ano 1,2,3,4 with idx 10,20,30,40, moving ano
		/// 3 with up_ano 2, gives order 1,3,2,4. So ano 3 gets 20 and ano 2 gets 30, and sorting by
		/// idx completes the move.
		/// </summary>
		private bool moveup_gridview(string columidx, string column_ano, 
		List<string> selectrows_ano, string up_ano, DataGridView dg)
		{
			//columidx : 한줄씩 이동하는 컬럼
			//column_ano : 정렬고정되는 컬럼
			//순차적으로 up_ano까지 올라간다.
			int rowcnt= dg.Rows.Count;
			if(dg.AllowUserToAddRows)
			{
				rowcnt--;
			}

			// aftidx_list holds the ano values of unselected movable rows in grid order.
			// aftseq_list holds the columidx values of all movable rows, so after the insertion
			// the two lists line up position by position.
			List<string> aftidx_list = new List<string>(rowcnt);
			List<string> aftseq_list = new List<string>(rowcnt); 
			for(int i=0; i<rowcnt; i++)
			{
				string is_fixedtimenv_izn = is_hjg(i); 
				if( is_fixedtimenv_izn == "")
				{
                    string kkk = dg[column_ano, i].FormattedValue.ToString();
                    if (!selectrows_ano.Contains(kkk))
					{
						aftidx_list.Add(kkk);
					}
					aftseq_list.Add(dg[columidx, i].FormattedValue.ToString()); 
				}
			}

			int iaftidx_aft_ins = -1;
			// Walks down from up_ano, one ano at a time, to the first value belonging to an
			// unselected movable row; its position in aftidx_list is the insertion point.
			// int.Parse throws if the ano text is not an integer.
			int pup_ano = int.Parse(up_ano); 



			for(int i=0; i<rowcnt+1; i++)
			{
				if(!selectrows_ano.Contains(pup_ano.ToString()))
				{
					int y = aftidx_list.IndexOf(pup_ano.ToString()) ;
					if(y > -1)
					{
						iaftidx_aft_ins = y;
						break;
					}
					pup_ano--;						
				}
			}
			if(iaftidx_aft_ins < 0)
			{
				show_popup_message("더이상 위로 옮길 곳이 없습니다....",
					kjuclass.Form1.image_selection.처리오류);
				return false;
			}

			// Selected rows are inserted in ascending order at the found position, which puts the
			// whole block before that row.
			for(int i=0; i< selectrows_ano.Count; i++)
			{
				aftidx_list.Insert(iaftidx_aft_ins, selectrows_ano[i]);
				iaftidx_aft_ins++;
			}


			// Fixed rows were never added to aftidx_list, so IndexOf returns -1 for them and their
			// columidx value stays unchanged.
			for(int i=0; i<rowcnt; i++)
			{
				int y = aftidx_list.IndexOf(dg[column_ano, i].FormattedValue.ToString()); 
				if(y >= 0)
				{
					dg[columidx, i].Value = aftseq_list[y];
				}
			}
			// Sorting by columidx puts the rows in their new order, and arrange_grid_ano_sun then
			// renumbers ano to match it.
			dg.Sort(dg.Columns[columidx], ListSortDirection.Ascending);
			arrange_grid_ano_sun(column_ano, dg);
			now_changed = true;
			return true;
		}

		/// <summary>
		/// Does the same as moveup_selectcell for downward moves: an upnum of -1 targets the row
		/// just below the bottom selected row. The new-row placeholder is left out of the row
		/// count, so a target past the last data row is refused.
		/// </summary>
		private bool movedown_selectcell(int upnum) 
		{
			DataGridView tx_datagridview1 = dataGridView1  ;
			List<int> idx = new List<int>();

			DataGridViewSelectedCellCollection cells = dataGridView1.SelectedCells; 
			for(int i=0; i<cells.Count; i++)
			{
				int ridx = cells[i].RowIndex;
				if(!idx.Contains(ridx))
				{
					string is_fixedtimenv_izn = is_hjg(ridx); 
					if( is_fixedtimenv_izn == "")
					{
						idx.Add(ridx);
					}
					else
					{
						cells[i].Selected = false;
					}
				}
			}

			// If cells were selected but all sat on fixed rows, the message names the row kinds
			// that cannot move; otherwise it asks for a selection. Both paths return false.
			if(idx.Count == 0)
			{
				if(cells.Count > 0)
				{
					string sms = "주제통합, 고정진도, 행사적용시간은 이동할 수가 없습니다.";
					show_popup_message(sms,
						kjuclass.Form1.image_selection.처리오류);

				}
				else
				{
					show_popup_message("이동시킬 셀을 먼저 선택해 주세요.",
						kjuclass.Form1.image_selection.처리오류);
					return false;
				}
				return false;
			}
			idx.Sort();
			scell_fidx = idx[0];
			scell_lastidx = idx[idx.Count-1];

			int upto = idx[idx.Count-1]+1; 
			if(upnum != -1)
			{
				upto = upnum;
			}
            
			int rowcnt= dataGridView1.Rows.Count;
			if(dataGridView1.AllowUserToAddRows)
			{
				rowcnt--;
			}

			if(upto > rowcnt -1)
			{
				show_popup_message("더이상 아래로 옮길 곳이 없습니다.",
					kjuclass.Form1.image_selection.처리오류);
				return false;
			}

			List<string> selrows_ano = new List<string>(idx.Count);
			foreach(int i in idx)
			{
				selrows_ano.Add(tx_datagridview1[xcolumn_ano, i].FormattedValue.ToString());
			}
			string up_ano = tx_datagridview1[xcolumn_ano, upto].FormattedValue.ToString();

			return movedown_gridview(xcolumn_idx, xcolumn_ano, selrows_ano, up_ano, tx_datagridview1);
		}

		/// <summary>
		/// Does the same reassignment as moveup_gridview, but the search walks upward from up_ano
		/// and the block goes after the row it finds. Example: ano 1,2,3,4, moving ano 2 with
		/// up_ano 3: the remaining order is 1,3,4 and 3 sits at position 1, so inserting at 2 gives
		/// 1,3,2,4.
		/// </summary>
		private bool movedown_gridview(string columidx, string column_ano, 
		List<string> selectrows_ano, string up_ano, DataGridView dg)
		{
			//columidx : 한줄씩 이동하는 컬럼
			//column_ano : 정렬고정되는 컬럼
			//순차적으로 up_ano까지 내려간다.
			int rowcnt= dg.Rows.Count;
			if(dg.AllowUserToAddRows)
			{
				rowcnt--;
			}

			List<string> aftidx_list = new List<string>(rowcnt);
			List<string> aftseq_list = new List<string>(rowcnt); 
			for(int i=0; i<rowcnt; i++)
			{
				string is_fixedtimenv_izn = is_hjg(i); 
				if( is_fixedtimenv_izn == "")
				{
					if(!selectrows_ano.Contains(dg[column_ano, i].FormattedValue.ToString()))
					{
						aftidx_list.Add(dg[column_ano, i].FormattedValue.ToString());
					}
					aftseq_list.Add(dg[columidx, i].FormattedValue.ToString()); 
				}
			}

			int iaftidx_aft_ins = -1;
			int pup_ano = int.Parse(up_ano); 



			// pup_ano rises until it names an unselected movable row; if none turns up within
			// rowcnt+1 steps, the move is refused.
			for(int i=0; i<rowcnt+1; i++)
			{
				if(!selectrows_ano.Contains(pup_ano.ToString()))
				{
					int y = aftidx_list.IndexOf(pup_ano.ToString()) ;
					if(y > -1)
					{
						iaftidx_aft_ins = y;
						break;
					}
					pup_ano++;						
				}
			}
			if(iaftidx_aft_ins < 0)
			{
				show_popup_message("더이상 아래로 옮길 곳이 없습니다.",
					kjuclass.Form1.image_selection.처리오류);
				return false;
			}

			// Inserting at iaftidx_aft_ins+1 and then advancing the index keeps the selected rows
			// after the target in their original order.
			for(int i=0; i< selectrows_ano.Count; i++)
			{
				aftidx_list.Insert(iaftidx_aft_ins+1, selectrows_ano[i]);
				iaftidx_aft_ins++;
			}


			for(int i=0; i<rowcnt; i++)
			{
				int y = aftidx_list.IndexOf(dg[column_ano, i].FormattedValue.ToString()); 
				if(y >= 0)
				{
					dg[columidx, i].Value = aftseq_list[y];
				}
			}
			dg.Sort(dg.Columns[columidx], ListSortDirection.Ascending);
			arrange_grid_ano_sun(column_ano, dg);
			now_changed = true;
			return true;
		}

		/// <summary>
		/// Writes 1, 2, 3 and so on into column_ano in the grid's current order, fixed rows
		/// included, skipping the new-row placeholder. The ano search in the move methods steps by
		/// one, which expects this consecutive numbering.
		/// </summary>
		private void arrange_grid_ano_sun(string column_ano, DataGridView dg)
		{
			int t_rowcnt = dg.Rows.Count; 
			if(dg.AllowUserToAddRows)
			{
				t_rowcnt--;
			}

			int seq = 1; 
			for(int i = 0; i < t_rowcnt; i++)
			{
				dg[column_ano, i].Value = seq.ToString();
				seq++;
			}
		}

		/// <summary>
		/// Pushes an undo snapshot when aa is true and a redo snapshot when it is false. The combo
		/// box index and get_hakgi() go onto the second and third stacks, and a selection summary
		/// string goes onto the first.
		/// </summary>
		private void re_select_cells(bool aa)
		{
			if(aa)
			{
				stack_un2.Push(comboBox1.SelectedIndex);
				stack_un3.Push(get_hakgi());
			}
			else
			{
				stack_re2.Push(comboBox1.SelectedIndex);
				stack_re3.Push(get_hakgi());
			}

            List<int> ints = new List<int>();
			DataGridViewSelectedCellCollection cells = dataGridView1.SelectedCells; 
			if(cells.Count > 0)
			{
                // Each selected cell is encoded as one integer, conv_threeint(row) followed by
                // conv_threeint(column). After sorting, the smallest and largest codes give the
                // first and last selected cells.
                for (int i = 0; i < cells.Count; i++)
				{
					ints.Add(int.Parse(conv_threeint(cells[i].RowIndex)
					+ conv_threeint(cells[i].ColumnIndex)));
				}
				ints.Sort();
				
				// The row is read from characters 1 to 3 of a code and the column from characters
				// 5 to 7; characters 0 and 4 are not part of either index.
				string strs0 = ints[0].ToString();
				rer = int.Parse(strs0[1].ToString() + strs0[2].ToString() 
					+ strs0[3].ToString());
				string strs = ints[ints.Count-1].ToString();
				rerr = int.Parse(strs[1].ToString() + strs[2].ToString() 
					+ strs[3].ToString());
			
				string ccol = strs0[5].ToString() + strs0[6].ToString() + strs0[7].ToString();
				string cclast = strs[5].ToString() + strs[6].ToString() + strs[7].ToString();

				int tp_scrlln = dataGridView1.FirstDisplayedScrollingRowIndex;

				// The pushed format is firstRow-lastRow-firstCol-lastCol-scrollRow, with the
				// column parts keeping the leading zeros read from the code. An empty selection
				// pushes all zeros.
				if(aa)
				{
					stack_un1.Push( rer.ToString() + "-" + rerr.ToString() 
						+ "-" + ccol + "-" + cclast + "-" + tp_scrlln.ToString()); 
				}
				else
				{
					stack_re1.Push( rer.ToString() + "-" + rerr.ToString() 
						+ "-" + ccol + "-" + cclast + "-" + tp_scrlln.ToString()); 
				}
			}
			else
			{
				if(aa)
				{
					stack_un1.Push("0-0-0-0-0");
				}
				else
				{
					stack_re1.Push("0-0-0-0-0");
				}
			}
		}

		/// <summary>
		/// Recomputes only rer and rerr, the first and last selected rows, using the same cell
		/// encoding as re_select_cells(bool) and touching no stack.
		/// </summary>
		private void re_select_cells()
		{
            List<int> ints = new List<int>();
            DataGridViewSelectedCellCollection cells = dataGridView1.SelectedCells; 
			if(cells.Count > 0)
			{

                for (int i = 0; i < cells.Count; i++)
				{
					ints.Add(int.Parse(conv_threeint(cells[i].RowIndex)
					+ conv_threeint(cells[i].ColumnIndex)));
				}
				ints.Sort();
				
				string strs0 = ints[0].ToString();
				rer = int.Parse(strs0[1].ToString() + strs0[2].ToString() + strs0[3].ToString());
				string strs = ints[ints.Count-1].ToString();
				rerr = int.Parse(strs[1].ToString() + strs[2].ToString() + strs[3].ToString());
			}
		}

		/// <summary>
		/// 마우스로 누른 셀을 선택한다.
    /// </summary>
		private void dataGridView1_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
		{

      // Clicks on headers, where the row or column is -1, are ignored. A right click while fewer
      // than two cells are selected moves the selection to the clicked cell and deselects the cell
      // recorded in rrr/ccc.
      if (e.ColumnIndex == -1 || e.RowIndex == -1)
      {
        return;
      }

      if (e.Button == MouseButtons.Left)
      {
        isfirstclick = false;
      }


      if (e.RowIndex > -1 && e.ColumnIndex > -1)
      {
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
            {
            }
          }
        }
        else
        {
          // Otherwise, if the clicked cell is not already selected, the selection is cleared (kept
          // when Shift is held) and the clicked cell is added. A click inside the current
          // selection leaves it intact, so a right click acts on all of it.
          List<int> ints = new List<int>();
          DataGridViewSelectedCellCollection cells = dataGridView1.SelectedCells; 
					for(int i=0; i<cells.Count; i++)
					{
						ints.Add(int.Parse(conv_threeint(cells[i].RowIndex) 
							+ conv_threeint(cells[i].ColumnIndex)));
					}
					
          if (!ints.Contains(int.Parse(conv_threeint(e.RowIndex) + conv_threeint(e.ColumnIndex))))
          {
            foreach (DataGridViewCell RBCell in dataGridView1.SelectedCells)
						{
							if((Control.ModifierKeys & Keys.Shift) != Keys.Shift)
							{
								RBCell.Selected = false;
							}
						}
				
						dataGridView1.Rows[e.RowIndex].Cells[e.ColumnIndex].Selected = true;
					}
				}

				// The clicked cell becomes the recorded current cell, and the grid's context menu
				// is enabled.
				rrr =  e.RowIndex;
				ccc = e.ColumnIndex;
				contextMenuStrip2.Enabled = true;
				// isfirstclick stays true only until a left button press; while it is true, a
				// press on row 0 moves focus to the label and back to the grid.
				if(isfirstclick)
				{
					if(rrr == 0)
					{
						this.label.Focus(); 
						dataGridView1.Focus(); 
						return;
					}
				}
			}
			else
			{
				try
				{
					dataGridView1.Rows[rrr].Cells[ccc].Selected = false;
					contextMenuStrip2.Enabled = false;
				}
				catch
				{
				}
			}
		}

    /// <summary>
    /// Reports whether Ctrl is held at the moment of the call.
    /// </summary>
    private bool ctrl_pressed()
    {
      if ((Control.ModifierKeys & Keys.Control) == Keys.Control)
      {
        return true;
      }
      else
      {
        return false;
      }
    }


		private void dataGridView1_CellClick(object sender, DataGridViewCellEventArgs e)
		{
			// rrr/ccc follow a click only when exactly one cell is selected, so a multi-cell
			// selection keeps the earlier recorded cell.
			if(dataGridView1.SelectedCells.Count == 1)
			{
				rrr =  e.RowIndex;
				ccc = e.ColumnIndex;
			}
		}

		private void dataGridView1_MouseUp(object sender, MouseEventArgs e)
		{
			// Menu states are recomputed on every mouse release so they match the selection that
			// has just ended.
			set_contextmenu_all();
		}

		/// <summary>
		/// Sets every context-menu item's state from scratch, then lets four helpers narrow it
		/// down. The order matters: set_jujae_contextmenu runs after set_hapchigi_contextmenu and
		/// can disable items that the earlier steps enabled.
		/// </summary>
		private void set_contextmenu_all()
		{
			내용짤라내기ToolStripMenuItem.Visible = 내용채우기ToolStripMenuItem.Visible 
				= 내용지우기ToolStripMenuItem.Visible = false;
			붙여넣기ToolStripMenuItem.Enabled = false; 
			행추가해서붙여넣기ToolStripMenuItem.Enabled = false; 
			복사하기ToolStripMenuItem.Enabled = true;
			내용지우기ToolStripMenuItem.Enabled = true;
			내용짤라내기ToolStripMenuItem.Enabled = true;
			내용채우기ToolStripMenuItem.Enabled = true;
			선택된셀삭ToolStripMenuItem.Enabled = true;
			제ToolStripMenuItem.Enabled = true;
			선택된행아래에행추가ToolStripMenuItem.Enabled = true; 
			다른학기로보내기ToolStripMenuItem.Enabled = true;
			차시늘리기ToolStripMenuItem.Enabled = true;
			다음차시와합치기ToolStripMenuItem.Enabled = true;
			이전차시와합치기ToolStripMenuItem.Enabled = true;
			선택행짤라내기ToolStripMenuItem.Enabled = true;
			선택된셀아래에행추가ToolStripMenuItem.Enabled = true;
			진도수정재구성ToolStripMenuItem.Enabled = true;

			if(dataGridView1.SelectedCells.Count == 0)
			{
				복사하기ToolStripMenuItem.Enabled = false; 
				내용지우기ToolStripMenuItem.Enabled = false; 
				내용짤라내기ToolStripMenuItem.Enabled = false; 
				내용채우기ToolStripMenuItem.Enabled = false; 
				선택된셀삭ToolStripMenuItem.Enabled = false; 
				제ToolStripMenuItem.Enabled = false; 
				선택된행아래에행추가ToolStripMenuItem.Enabled = false; 
			}
			else
			{
				// A null clipboard object is replaced by an empty DataObject so the format checks
				// simply fail; paste is offered only for HTML or plain text.
				IDataObject iData = Clipboard.GetDataObject() ?? new DataObject(); 
				if(iData.GetDataPresent(DataFormats.Html) || 
					iData.GetDataPresent(DataFormats.Text))
				{
					붙여넣기ToolStripMenuItem.Enabled = true;
					행추가해서붙여넣기ToolStripMenuItem.Enabled = true; 
				}
			}

			set_send_contextmenu_text(); 
			set_hapchigi_contextmenu(); 
			set_jujae_contextmenu(); 
			set_gojungjindo_contextmenu(); 

			// The paste-with-new-rows item is always hidden here, whatever Enabled state the
			// helpers gave it.
			행추가해서붙여넣기ToolStripMenuItem.Visible = false; 

			// When isjundam is set, the exclusion item keeps its earlier state; otherwise it is
			// enabled only when get_jujaetonghal_senolist returns entries.
			if(isjundam)
				return;

			if(get_jujaetonghal_senolist().Count == 0)
			{
				주제통합에서제외ToolStripMenuItem.Enabled = false; 
			}
			else
			{
				주제통합에서제외ToolStripMenuItem.Enabled = true; 
			}

		}

		/// <summary>
		/// Labels the send item with the other semester and loads its image from a relative file
		/// path on every call. The item is enabled only when cells are selected and ismain is set.
		/// </summary>
		private void set_send_contextmenu_text()
		{
			if(radioButton_hak1.Checked)
			{
				다른학기로보내기ToolStripMenuItem.Text = "2학기로 보내기";
				다른학기로보내기ToolStripMenuItem.Image = System.Drawing.Image.FromFile("imag/arr_forward");
			}
			else
			{
				다른학기로보내기ToolStripMenuItem.Text = "1학기로 보내기";
				다른학기로보내기ToolStripMenuItem.Image = System.Drawing.Image.FromFile("imag/arr_back");
			}

			if(dataGridView1.SelectedCells.Count != 0 && ismain)
			{
				다른학기로보내기ToolStripMenuItem.Enabled = true;
			}
			else
			{
				다른학기로보내기ToolStripMenuItem.Enabled = false;
			}
		}

		/// <summary>
		/// Sets the chasi merge and extend items. The merge-selected item needs exactly two
		/// distinct movable rows. The extend and merge-with-neighbour items are turned off for more
		/// than one such row; otherwise they are judged on the first selected cell's row.
		/// </summary>
		private void set_hapchigi_contextmenu()
		{
			if(dataGridView1.SelectedCells.Count < 1)
			{
				차시늘리기ToolStripMenuItem.Enabled = false;
				다음차시와합치기ToolStripMenuItem.Enabled = false;
				이전차시와합치기ToolStripMenuItem.Enabled = false;
				return;
			}

			List<int> lines = new List<int>(); 
			DataGridViewSelectedCellCollection cells = dataGridView1.SelectedCells; 
			for(int i=0; i<cells.Count; i++)
			{
				int ridx = cells[i].RowIndex;
				if(!lines.Contains(ridx))
				{
					if(is_hjg(ridx) == "")
					{
						lines.Add(ridx);
					}
				}
			}

			lines.Sort();
			if(lines.Count == 2)
			{
				선택한차시합치기감축ToolStripMenuItem.Enabled = true;
			}
			else
			{
				선택한차시합치기감축ToolStripMenuItem.Enabled = false;
			}

			if(lines.Count > 1)
			{
				차시늘리기ToolStripMenuItem.Enabled = false;
				다음차시와합치기ToolStripMenuItem.Enabled = false;
				이전차시와합치기ToolStripMenuItem.Enabled = false;
				return;
			}

			int rowindex = dataGridView1.SelectedCells[0].RowIndex ;
			if(rowindex < 0)
			{
				차시늘리기ToolStripMenuItem.Enabled = false;
				다음차시와합치기ToolStripMenuItem.Enabled = false;
				이전차시와합치기ToolStripMenuItem.Enabled = false;
				return;
			}

			차시늘리기ToolStripMenuItem.Enabled 
				= 이전차시와합치기ToolStripMenuItem.Enabled 
				= 다음차시와합치기ToolStripMenuItem.Enabled = true;

			int idx_before = fix_index_except_fixchasi_up(rowindex-1); 
			int idx_next = fix_index_except_fixchasi_down(rowindex+1); 
			int lastrow = dataGridView1.RowCount - 1;

			string chasi = dataGridView1["Column1", rowindex].FormattedValue.ToString(); 
			string t_giji = dataGridView1["Column2", rowindex].FormattedValue.ToString(); 
			string chasi_befo;
			if(idx_before == -1)
			{
				chasi_befo = "ロ";
			}
			else
			{
				chasi_befo = dataGridView1["Column1", idx_before].FormattedValue.ToString();
				string t_giji_befo = dataGridView1["Column2", idx_before].FormattedValue.ToString();
			}

			string chasi_next;
			if(idx_next == -1)
			{
				chasi_next = "ヲ";
			}
			else
			{
				chasi_next = dataGridView1["Column1", idx_next].FormattedValue.ToString();
				string t_giji_next = dataGridView1["Column2", idx_next].FormattedValue.ToString();
			}

			// Merging with the previous chasi is disabled on row 0, and merging with the next
			// chasi on the last row index, RowCount - 1.
			if(rowindex == 0)
			{
				이전차시와합치기ToolStripMenuItem.Enabled = false;
			}
			if(rowindex == lastrow)
			{
				다음차시와합치기ToolStripMenuItem.Enabled = false;
			}
		}

    /// <summary>
    /// Rows are sorted in descending order so element 0 is the bottom selected row. If a row below
    /// it exists and has a non-empty is_hjg code, the items that add rows below the selection are
    /// disabled.
    /// </summary>
    private void set_jujae_contextmenu()
    {
      if (dataGridView1.SelectedCells.Count < 1)
      {
        return;
      }

      List<int> rowidx_list = new List<int>();

      foreach (DataGridViewCell dc in dataGridView1.SelectedCells)
      {
        rowidx_list.Add(dc.RowIndex);
      }
      rowidx_list.Sort();
      rowidx_list.Reverse();
      if (rowidx_list[0] < dataGridView1.Rows.Count - 1 &&
        is_hjg(rowidx_list[0] + 1) != "")
      {
        선택된행아래에행추가ToolStripMenuItem.Enabled = false;
        선택된셀아래에행추가ToolStripMenuItem.Enabled = false;
        행추가해서붙여넣기ToolStripMenuItem.Enabled = false;
      }

      // Any selected row with a code disables the editing, moving and pasting items. rowidx_list
      // holds one entry per selected cell, not per row, so 진도수정재구성ToolStripMenuItem is re-enabled
      // only when a single cell is selected.
      bool is_fix_chasi = false;
      for (int i = 0; i < rowidx_list.Count; i++)
      {
        if (is_hjg(rowidx_list[i]) != "")
        {
          is_fix_chasi = true;
          break;
        }
      }

      if (is_fix_chasi)
      {
        다른학기로보내기ToolStripMenuItem.Enabled =
          차시늘리기ToolStripMenuItem.Enabled = 다음차시와합치기ToolStripMenuItem.Enabled =
          이전차시와합치기ToolStripMenuItem.Enabled = 제ToolStripMenuItem.Enabled =
          선택된셀삭ToolStripMenuItem.Enabled =
          선택행짤라내기ToolStripMenuItem.Enabled = 행추가해서붙여넣기ToolStripMenuItem.Enabled =
          내용지우기ToolStripMenuItem.Enabled = 내용짤라내기ToolStripMenuItem.Enabled =
          내용채우기ToolStripMenuItem.Enabled = 진도수정재구성ToolStripMenuItem.Enabled =
          붙여넣기ToolStripMenuItem.Enabled = false;
        if (rowidx_list.Count == 1)
        {
          진도수정재구성ToolStripMenuItem.Enabled = true;
        }
      }
    }

		/// <summary>
		/// Both date-fix items start disabled. Fixing is offered when any selected row has an empty
		/// is_hjg code, and releasing when any has code "3"; the scan stops once both are found.
		/// Rows with any other code enable neither item.
		/// </summary>
		private void set_gojungjindo_contextmenu()
		{

			날짜고정시키기ToolStripMenuItem.Enabled = false;
			날짜진도고정해제ToolStripMenuItem.Enabled = false;

			if(dataGridView1.SelectedCells.Count < 1)
			{
				return;
			}

			if(dataGridView1.SelectedCells[0].RowIndex < 0)
			{
				return;
			}

			bool hjg_flag = false;
			bool hjg_flag_free= false;

			List<int> row_idx = new List<int>();
			DataGridViewSelectedCellCollection cells = dataGridView1.SelectedCells; 
			for(int i=0; i<cells.Count; i++)
			{
				int ridx = cells[i].RowIndex;
				if(!row_idx.Contains(ridx))
				{
					row_idx.Add(ridx);
						
					string is_fixedtimenv_izn = is_hjg(ridx); 
	
					if( is_fixedtimenv_izn == "")
					{
						hjg_flag = 날짜고정시키기ToolStripMenuItem.Enabled = true;
					}
					else if( is_fixedtimenv_izn == "3")
					{
						hjg_flag_free = 날짜진도고정해제ToolStripMenuItem.Enabled = true;
					}


					if(hjg_flag && hjg_flag_free)
						break;
				}
			}
		}

		/// <summary>
		/// Pastes an HTML table from the clipboard into the grid, starting at the top-left selected
		/// cell and skipping rows that have an is_hjg code. When the clipboard has no table, it
		/// uses paste_text instead.
		/// </summary>
		private void paste_html()
		{
			islinebreak = false;
			string doc="";
			IDataObject iData = Clipboard.GetDataObject(); 
			if(iData.GetDataPresent(DataFormats.Html))
			{
				byte [] htmlBytes = Class1.GetHtml(iData);
				doc= System.Text.Encoding.UTF8.GetString(htmlBytes);
			}

			// Only the first table is kept, from its opening tag through its first closing tag;
			// the 8 added is the length of "</table>". Tags are lowercased so the later searches
			// match either case.
			doc = doc.Replace("<TABLE", "<table"); 
			doc = doc.Replace("</TABLE>", "</table>"); 
			if( doc.Contains("</table>"))
			{
				doc = doc.Substring(doc.IndexOf("<table")); 
				doc = doc.Substring(0, doc.IndexOf("</table>") + 8); 
				doc = doc.Replace("</TR>", "</tr>"); 
				doc = doc.Replace("</TD>", "</td>"); 
				doc = doc.Replace("</P>", "</p>"); 
				doc = doc.Replace("<P>", "<p>"); 
				doc = doc.Replace("<BR>", "<br>"); 

				// numcell is the number of </td> before the first </tr>, which is the cells per
				// row, and alines is read in steps of numcell. Example: a first row with three
				// cells gives numcell 3, so alines[0..2] fill the first target row.
				string tp_dup = doc.Remove(doc.IndexOf("</tr>")); 
				int numcell=0; 
				while(tp_dup.IndexOf("</td>") != -1)
				{
					tp_dup = tp_dup.Remove(tp_dup.IndexOf("</td>"), 5); 
					numcell++; 
				}

				List<string> alines = new List<string>(); 
				alines = get_list_by_tap(doc); 

				List<int> ints = new List<int>(); 
				DataGridViewSelectedCellCollection cells = dataGridView1.SelectedCells; 
				for(int i=0; i<cells.Count; i++)
				{
					ints.Add(int.Parse(conv_threeint(cells[i].RowIndex) 
						+ conv_threeint(cells[i].ColumnIndex)));
				}
				ints.Sort();
				paste_rows_other();

				// The start row and column come from the smallest selected-cell code;
				// paste_rows_other is called before they are read.
				string strs0 = ints[0].ToString();
				int rows = int.Parse(strs0[1].ToString() + strs0[2].ToString() + strs0[3].ToString());
				int cols = int.Parse(strs0[5].ToString() + strs0[6].ToString() + strs0[7].ToString());

				// When the clipboard's Riff format holds this specific marker string, pasting
				// starts at column 1 instead of the selected column.
				if(iData.GetDataPresent(DataFormats.Riff))
				{
					if( (string)iData.GetData(DataFormats.Riff) == "レ999レ")
					{
						cols = 1;
					}
				}

				int pp=0; 
				for(int i=0; i<alines.Count; i=i+numcell)
				{
					// Each table row goes to the next row at or below rows that
					// find_downidx_except_fixchasi_fromidx returns; a negative result ends the
					// paste.
					rows = find_downidx_except_fixchasi_fromidx(rows); 
					if(rows < 0)
					{
						break;
					}
					if( rows >= 0 && rows < dataGridView1.Rows.Count)
					{
						for(int r=0; r<numcell; r++)
						{
                            try
                            {
                                // gumsa_count receives the target column and the cell text and
                                // returns the value to write; a result of "ロ" skips the cell.
                                // Coded rows and hidden columns are skipped too, but pp still
                                // advances so the later cells stay aligned.
                                string gumsa_cnt = gumsa_count(cols + r, alines[pp]);
                                if (gumsa_cnt != "ロ")
                                {
                                    if (is_hjg(rows) == "")
                                    {
                                        if (dataGridView1.Columns[cols + r].Visible)
                                        {
                                            try
                                            {

                                                // Empty and "&nbsp;" entries clear the cell. Every
                                                // cell written is marked beige.
                                                if (alines[pp] != "" && alines[pp] != null
                                                  && alines[pp] != "&nbsp;")
                                                {
                                                    dataGridView1.Rows[rows].Cells[cols + r].Value = gumsa_cnt;
                                                    dataGridView1.Rows[rows].Cells[cols + r].Style.BackColor = Color.Beige;
                                                }
                                                else
                                                {
                                                    dataGridView1.Rows[rows].Cells[cols + r].Value = "";
                                                    dataGridView1.Rows[rows].Cells[cols + r].Style.BackColor =
                                                      Color.Beige;
                                                }

                                            }
                                            catch
                                            {
                                            }
                                        }
                                    }
                                }
                            }
                            catch
                            {
                                // A failure in this cell, such as running past alines or past the
                                // last column, sets islinebreak and the loop moves on to the next
                                // cell.
                                islinebreak = true;
                            }
                            pp++; 
						}
					}
					rows++; 
				}
				// islinebreak is reset before returning, so the next paste starts clear.
				if(islinebreak)
				{
					islinebreak = false; 
					return;
				}
			}
			else
			{
				try
				{
					// With no table, the plain-text path is tried; any exception it throws ends in
					// a message box.
					paste_text(); 
				}
				catch
				{
					MessageBox.Show("형식에 맞는 데이터가 존재하지 않습니다."); 
				}
			}
		}

		/// <summary>
		/// Splits the clipboard's plain text into one entry per table cell. Tabs and line breaks
		/// all become the ヲ delimiter, then the pieces that get_rnnum_idx marks as lines inside a
		/// cell are joined back to the previous piece with "\r\n". Example: cells "a&lt;br&gt;b"
		/// and "c" give text "a\nb\tc", which splits into a, b, c; index 1 is marked, so the result
		/// is "a\r\nb" and "c".
		/// </summary>
		private List<string> get_list_by_tap(string doc)
		{
			List<int> rownullnum = get_rnnum_idx(doc);

			// CR and LF are trimmed from both ends first so that no empty entries appear at the
			// start or end of the split.
			string cb = Clipboard.GetText().TrimStart(new char[]{'\r'}).TrimStart(new char[]{'\n'}).
				TrimEnd(new char[]{'\n'}).TrimEnd(new char[]{'\r'}).
				TrimEnd(new char[]{'\n'}).TrimEnd(new char[]{'\r'}).
				Replace("\r\n", "ヲ").Replace("\n", "ヲ").Replace("\t", "ヲ"); 

			List<string> cbbig = new List<string>(cb.Split(new char[]{'ヲ'})); 

			string cb2 = ""; 
			for(int i=0; i<cbbig.Count; i++)
			{
				if(rownullnum.Contains(i))
				{
					cb2 = cb2 + "\r\n" + cbbig[i]; 
				}
				else
				{
					if( i == 0 )
					{
						cb2 = cb2  + cbbig[i] ; 
					}
					else
					{
						cb2 = cb2 + "ヲ" + cbbig[i] ; 
					}
				}
			}

			return new List<string>(cb2.Split(new char[]{'ヲ'})); 
		}

		/// <summary>
		/// Finds which positions in the plain-text split list are extra lines inside a cell. The
		/// HTML is cut at each &lt;/td&gt;; within a chunk, each &lt;/p&gt; or &lt;br&gt; past the
		/// baseline is one extra line. The baseline is 2 when the first chunk contains &lt;/p&gt;,
		/// otherwise 1. pointer counts list positions: each extra line records the next position,
		/// then each chunk takes one more.
		/// </summary>
		private List<int> get_rnnum_idx(string doc)
		{
			List<int> inum = new List<int>(); 
			string[] trs = doc.Replace("</td>", "ロ").Split(new char[]{'ロ'}); 
			int pointer = 0; 
			try
			{
				int addsubstr = 2; 
				bool first = true; 
				foreach(string p in trs)
				{
					if(p != "")
					{
						if(first)
						{
							if(!p.Contains("</p>"))
							{
								addsubstr = 1; 
							}
						}
						first = false; 
						// Example with baseline 1: chunk "<td>a<br>b" splits in two, giving one
						// extra line. pointer goes from 0 to 1 and 1 is recorded, then pointer
						// becomes 2 for the next cell.
						string[] r1 = p.Replace("</p>", "ヲ").Replace("<br>", "ヲ").Split(new char[]{'ヲ'}); 
						if(r1.Length > addsubstr)
						{
							for(int i=0; i<r1.Length - addsubstr; i++)
							{
								pointer++; 
								inum.Add(pointer); 
							}
						}

						pointer++;
					}
				}
			}
			catch
			{
			}
			// If an exception occurs, the scan stops and the positions found so far are returned.
			return inum; 
		} 

  }



}
