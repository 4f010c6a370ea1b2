using System;
using System.Windows.Forms;
using System.Data;
using System.Collections.Generic;
using System.IO;
using Properties = dravalio.schoolmaster.edjindo2_form.Properties;
using System.Data.OleDb;
using System.Text;

namespace dravalio.schoolmaster.edjindo2_form2
{
    public partial class edjindo : Form
    {
        #region 복사 붙여넣기
        /// <summary>
        /// Copies the selection's bounding rectangle, not only the selected cells. Each cell is
        /// encoded as one sortable int, so the smallest and largest keys give the corner cells.
        /// Both an HTML table and tab-separated text go on the clipboard. With nothing selected,
        /// keys[0] throws.
        /// </summary>
        private void copy_select_html(bool copyriff = false)
        {

            List<int> keys = new List<int>();
            DataGridViewSelectedCellCollection cells = dataGridView1.SelectedCells;
            for (int i = 0; i < cells.Count; i++)
            {
                // conv_threeint gives "1" plus a zero-padded three-digit number, so row 5, column
                // 3 becomes "1005"+"1003" = 10051003. The leading 1s keep the padding zeros inside
                // the int. The layout holds only for indexes below 1000.
                keys.Add(int.Parse(conv_threeint(cells[i].RowIndex) + conv_threeint(cells[i].ColumnIndex)));
            }
            // After sorting, keys run by row and then by column. The smallest key's column is the
            // leftmost of the top selected row, and the largest key's is the rightmost of the
            // bottom row. For a rectangular selection of rows 2-4 and columns 1-3, that gives
            // 10021001 and 10041003.
            keys.Sort();
            string min = keys[0].ToString();
            // Characters 1-3 and 5-7 skip the two leading 1s, so "10021001" gives row 2, column 1.
            int minrow = int.Parse(min[1].ToString() + min[2] + min[3]);
            int mincol = int.Parse(min[5].ToString() + min[6] + min[7]);
            string max = keys[keys.Count - 1].ToString();
            int maxrow = int.Parse(max[1].ToString() + max[2] + max[3]);
            int maxcol = int.Parse(max[5].ToString() + max[6] + max[7]);

            string version = "Version:1.0";
            //for Clipboard HTML Format
            string start_html = "\r\nStartHTML:0000000000";
            string end_html = "\r\nEndHTML:0000000000";
            string start_fragment = "\r\nStartFragment:0000000000";
            string end_fragment = "\r\nEndFragment:0000000000";
            string table_open = "\r\n<table>";
            string fragment_open = "\r\n<!--StartFragment-->";
            string row_open = "<tr>"; string row_close = "</tr>";
            string cell_open = "<td><p>"; string cell_close = "</p></td>";
            string fragment_close = "\r\n<!--EndFragment-->";
            string table_close = "\r\n</table>";
            //for Clipboard HTML Format
            string html_open = "<html><body>";
            string html_close = "</html></body>";
            // The builder starts with the header and the opening markup; 600 is only its initial
            // capacity.
            System.Text.StringBuilder builder = new System.Text.StringBuilder(version + start_html + end_html + start_fragment + end_fragment + html_open + table_open + fragment_open,600);
            string tab_text = "";
            // These loops cover every cell inside the corner rows and columns, whether selected or
            // not.
            for (int r = minrow; r < maxrow + 1; r++)
            {
                builder.Append(row_open);
                for (int c = mincol; c < maxcol + 1; c++)
                {
                    // HTML cells are escaped with get_text, and each CRLF becomes a paragraph
                    // break, so a multi-line value stays in one table cell. The plain-text copy
                    // keeps the raw FormattedValue.
                    builder.Append(cell_open + get_text(dataGridView1.Rows[r].Cells[c].FormattedValue.ToString()).Replace("\r\n", "</p><p>") + cell_close);
                    // Tabs go only between columns, never after the last one, and each row ends
                    // with CRLF. A 2x2 copy of a, b, c, d gives "a\tb\r\nc\td\r\n".
                    if (c != maxcol)
                    {
                        tab_text = tab_text + dataGridView1.Rows[r].Cells[c].FormattedValue.ToString() + "\t";
                    }
                    else
                    {
                        tab_text += dataGridView1.Rows[r].Cells[c].FormattedValue.ToString();
                    }
                }
                builder.Append(row_close);
                tab_text += "\r\n";
            }

            builder.Append(fragment_close + table_close + html_close);
            // SetOffsets receives the header length, which is where html_open begins in the
            // builder.
            dravalio.get_clipboard_html.Class1.SetOffsets(builder, (version + start_html + end_html + start_fragment + end_fragment).Length);
            // The HTML is stored as a UTF-8 MemoryStream, not as a string.
            MemoryStream ms = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(builder.ToString()));
            DataObject da = new DataObject();
            da.SetData(DataFormats.Html, ms);
            da.SetData(DataFormats.Text, tab_text);
            // When copyriff is true, a fixed marker string is also stored under the Riff format.
            if (copyriff)
            {
                da.SetData(DataFormats.Riff, "レ999レ");
            }
            // Passing true keeps the data on the clipboard after the application exits.
            Clipboard.SetDataObject(da, true);
        }

        private void 복사하기ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            copy_select_html();
        }

        private void 붙여넣기ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            past();
            set_jujae_color();
        }

        /// <summary>
        /// Pastes clipboard content into the grid after taking an undo snapshot. HTML wins over
        /// plain text when both are present. With neither format nothing is pasted, but save_db and
        /// the refreshes still run.
        /// </summary>
        private void past()
        {
            re_select_cells(true);
            backup_temp();
            isnotloading = false;
            IDataObject ClipData = Clipboard.GetDataObject();
            if (ClipData.GetDataPresent(DataFormats.Html))
            {
                paste_html();
            }
            else if (ClipData.GetDataPresent(DataFormats.Text))
            {
                paste_text();
            }
            save_db();
            // The data_changed flags are set only when ttemp is true after the paste.
            if (ttemp)
            {
                data_changed = true;
                data_changed_timesave = true;
            }
            set_sample_color();
            isnotloading = true;
            set_toolstrip_label();
            set_haldongsisu();
            // Pasted cells are tinted Beige after set_sample_color has run.
            set_past_cell_color();
            // When overrow is set, the grid scrolls to row overrowsell. The flag is then cleared
            // so the next paste does not scroll again.
            if (overrow)
            {
                dataGridView1.FirstDisplayedScrollingRowIndex = overrowsell;
                overrow = false;
            }
        }

        /// <summary>
        /// Overwrites column 1 of every row with the combo text. stok is false during the loop,
        /// which makes clear_undoredo_stack do nothing while these cell writes happen.
        /// </summary>
        private void set_yungyuk_afterpast()
        {
            stok = false;
            int kk = dataGridView1.Rows.Count;
            for (int i = 0; i < kk;i++ )
            {
                dataGridView1[1, i].Value = comboBox2.Text;
            }
            stok = true;
        }

        /// <summary>
        /// past_grid_row and past_grid_cell are parallel lists: entry i of each gives one pasted
        /// cell's row and column. The loop is bounded by past_grid_cell, so past_grid_row needs at
        /// least as many entries.
        /// </summary>
        private void set_past_cell_color()
        {
            for (int i = 0; i < past_grid_cell.Count; i++)
            {
                dataGridView1.Rows[past_grid_row[i]].Cells[past_grid_cell[i]].Style.BackColor = System.Drawing.Color.Beige;
            }
        }

        /// <summary>
        /// Runs the same paste sequence as past, minus backup_temp, the paste tint and the overrow
        /// scroll. The caller takes the undo snapshot itself.
        /// </summary>
        private void past_nobackup()
        {
            re_select_cells(true);
            isnotloading = false;
            IDataObject ClipData = Clipboard.GetDataObject();
            if (ClipData.GetDataPresent(DataFormats.Html))
            {
                paste_html();
            }
            else if (ClipData.GetDataPresent(DataFormats.Text))
            {
                paste_text();
            }
            save_db();
            if (ttemp)
            {
                data_changed = true;
                data_changed_timesave = true;
            }
            set_sample_color();
            isnotloading = true;
            set_toolstrip_label();
            set_haldongsisu();
        }

        private string get_text(string bb)
        {
            // "&" must be escaped first, or the "&" inside the "&lt;" and "&gt;" produced below
            // would be escaped again.
            bb = bb.Replace("&", "&amp;");
            bb = bb.Replace("<", "&lt;");
            bb = bb.Replace(">", "&gt;");
            return bb;
        }

        /// <summary>
        /// Reverses get_text's three entity replacements.
        /// </summary>
        private string set_text(string bb)
        {
            bb = bb.Replace("&amp;", "&");
            bb = bb.Replace("&lt;", "<");
            bb = bb.Replace("&gt;", ">");
            return bb;
        }

        /// <summary>
        /// Inserts as many rows as the clipboard holds, then pastes into them. The row count is the
        /// number of "&lt;tr" matches in the lower-cased HTML, or 1 for plain text. With neither
        /// format, or with HTML that has no "&lt;tr", no rows are inserted. Only the original
        /// selection's column span, from its smallest to largest column, is reused.
        /// </summary>
        private void 행추가해서붙여넣기ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;
            List<int> cols = new List<int>();
            DataGridViewSelectedCellCollection cells = dataGridView1.SelectedCells;
            for (int i = 0; i < cells.Count; i++)
            {
                cols.Add(cells[i].ColumnIndex);
            }
            cols.Sort();
            int pasterow = 0;
            IDataObject ClipData = Clipboard.GetDataObject();
            if (ClipData.GetDataPresent(DataFormats.Html))
            {
                string addstr = System.Text.Encoding.UTF8.GetString(dravalio.get_clipboard_html.Class1.GetHtml(ClipData)); // Mono gives back copy_select_html's MemoryStream
                addstr = addstr.ToLower();
                if (addstr.Contains("</table>"))
                {
                    addstr = addstr.Substring(addstr.IndexOf("<table"));
                    addstr = addstr.Replace("</span>", "");
                    addstr = addstr.Replace("<o:p>", "");
                    addstr = addstr.Replace("</o:p>", "");
                    addstr = addstr.Replace("</p>", "");
                }
                string st = "<tr";
                // Each match restarts the search three characters later, just past the "<tr"
                // found. "<tr><td>a</td></tr><tr><td>b</td></tr>" counts 2.
                for (int i = addstr.IndexOf(st); i != -1; i = addstr.IndexOf(st, i + 3))
                {
                    pasterow++;
                }
            }
            else if (ClipData.GetDataPresent(DataFormats.Text))
            {
                pasterow = 1;
            }
            re_select_cells(true);
            backup_temp();
            // Inserts start at index rerr + 2, while the paste selection below uses row rerr + 1.
            int minrow = rerr + 2;
            OleDbConnection Conn = new OleDbConnection(ConStr1);
            Conn.Open();
            for (int i = 0; i < pasterow; i++)
            {
                // Every insert except the last shares the open connection. The connection is
                // closed before the last insert, which uses the overload without one.
                if (i < pasterow - 1)
                {
                    insert_row(minrow + i, Conn);
                }
                else
                {
                    Conn.Close();
                    insert_row(minrow + i);
                }
            }
            Conn.Close();
            // Cell (0,0) is taken out of the selection before the new span is selected.
            dataGridView1.Rows[0].Cells[0].Selected = false;
            // Selects the freshly inserted row across the same column span as the original
            // selection, so the paste lands there. An empty original selection throws at cols[0].
            for (int i = cols[0]; i <= cols[cols.Count - 1];i++ )
            {
                dataGridView1.Rows[rerr + 1].Cells[i].Selected = true;
            }
            data_changed = true;
            data_changed_timesave = true;
            // past_nobackup is used because backup_temp already ran above, so the whole
            // insert-and-paste is one undo step.
            past_nobackup();
            set_past_cell_color();
            set_jujae_color();
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Prefixes "1" and pads to three digits: 7 gives "1007", 42 gives "1042" and 123 gives
        /// "1123". Values of 1000 or more give five or more characters.
        /// </summary>
        private string conv_threeint(int aa)
        {
            string tmp = "1" + aa.ToString();
            if (aa < 10)
            {
                tmp = "100" + aa.ToString();
            }
            else if (aa < 100)
            {
                tmp = "10" + aa.ToString();
            }
            return tmp;
        }

        /// <summary>
        /// Clears the selected cells to "" in one undo step. Column 0 is deselected in every row
        /// first, so it is never cleared. If nothing else is selected, the method returns before
        /// any backup. Rows with a non-empty is_hjg value are left alone.
        /// </summary>
        private void 내용지우기ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < dataGridView1.Rows.Count; i++)
            {
                dataGridView1.Rows[i].Cells[0].Selected = false;
            }
            if (dataGridView1.SelectedCells.Count == 0)
            {
                return;
            }
            re_select_cells(true);
            backup_temp();
            isnotloading = false;
            DataGridViewSelectedCellCollection cells = dataGridView1.SelectedCells;
            for (int i = 0; i < cells.Count; i++)
            {
                if (is_hjg(cells[i].RowIndex) == "")
                {
                    cells[i].Value = "";
                }
            }
            save_db();
            isnotloading = true;
            data_changed = true;
            data_changed_timesave = true;
            set_sample_color();
            set_toolstrip_label();
            set_haldongsisu();
            // When comboBox2 is not "전체", column 1 is rewritten with the combo text afterwards, so
            // cleared column-1 cells get that value back.
            if (comboBox2.Text != "전체")
            {
                set_yungyuk_afterpast();
            }
        }

        /// <summary>
        /// Cut works like clearing, except copy_select_html runs after the undo snapshot and before
        /// any cell is cleared. The clipboard therefore gets the original values.
        /// </summary>
        private void 내용짤라내기ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < dataGridView1.Rows.Count; i++)
            {
                dataGridView1.Rows[i].Cells[0].Selected = false;
            }
            if (dataGridView1.SelectedCells.Count == 0)
            {
                return;
            }
            re_select_cells(true);
            backup_temp();
            isnotloading = false;
            copy_select_html();
            DataGridViewSelectedCellCollection cells = dataGridView1.SelectedCells;
            for (int i = 0; i < cells.Count; i++)
            {
                if (is_hjg(cells[i].RowIndex) == "")
                {
                    cells[i].Value = "";
                }
            }
            save_db();
            isnotloading = true;
            data_changed = true;
            data_changed_timesave = true;
            set_sample_color();
            set_toolstrip_label();
            set_haldongsisu();
            if (comboBox2.Text != "전체")
            {
                set_yungyuk_afterpast();
            }
        }

        /// <summary>
        /// Fits value bb to column aa. Column 1 accepts only the five area names and returns "ロ"
        /// for anything else, which the caller treats as "skip this cell". Other columns are cut to
        /// MaxInputLength: a limit of 5 turns "abcdefg" into "abcde". Column aa must be a
        /// DataGridViewTextBoxColumn, or the cast throws.
        /// </summary>
        private string gumsa_count(int aa, string bb)
        {
            int maxcount = -1;
            int mycount = bb.Length;
            maxcount = ((DataGridViewTextBoxColumn)dataGridView1.Columns[aa]).MaxInputLength;
            if (aa == 1)
            {
                if (bb == "자율활동" || bb == "동아리활동" || bb == "진로활동" || bb == "봉사활동" || bb == "자율⋅자치활동")
                {
                    return bb;
                }
                else
                {
                    return "ロ";
                }
            }
            else if (maxcount < mycount)
            {
                return bb.Substring(0, maxcount);
            }
            else
            {
                return bb;
            }
        }
        /// <summary>
        /// Fills every selected cell except column 0 with text from a popup. The undo snapshot is
        /// taken only if the dialog returns Yes. A cell is skipped when gumsa_count returns "ロ" or
        /// when its row has a non-empty is_hjg value. An empty entry clears the cells.
        /// </summary>
        private void 내용채우기ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < dataGridView1.Rows.Count; i++)
            {
                dataGridView1.Rows[i].Cells[0].Selected = false;
            }
            if (dataGridView1.SelectedCells.Count == 0)
            {
                return;
            }
            isnotloading = false;
            edjindo2_form.popup_contex_chaugi sishyak = new edjindo2_form.popup_contex_chaugi();
            if (sishyak.ShowDialog() == DialogResult.Yes)
            {
                re_select_cells(true);
                backup_temp();
                string bb = sishyak.Jpoint;
                DataGridViewSelectedCellCollection cells = dataGridView1.SelectedCells;
                for (int i = 0; i < cells.Count; i++)
                {
                    string fitted = gumsa_count(cells[i].ColumnIndex, bb);
                    if (fitted != "ロ")
                    {
                        if (is_hjg(cells[i].RowIndex) == "")
                        {
                            if (bb == "" || bb == null)
                            {
                                cells[i].Value = "";
                            }
                            else
                            {
                                cells[i].Value = fitted;
                            }
                        }
                    }
                }

            }
            // save_db and the change flags run whether or not the dialog returned Yes.
            sishyak.Dispose();
            save_db();
            isnotloading = true;
            data_changed = true;
            data_changed_timesave = true;
            set_sample_color();
            if (comboBox2.Text != "전체")
            {
                set_yungyuk_afterpast();
            }
            set_toolstrip_label();
            set_haldongsisu();
            if (comboBox2.Text != "전체")
            {
                set_yungyuk_afterpast();
            }
        }

        #endregion
        #region undo
        /// <summary>
        /// Edit commands call this before touching cells, so the saved snapshot is the state an
        /// undo returns to.
        /// </summary>
        private void backup_temp()
        {
            backup_db_undoredo();
        }

        private void dataGridView1_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            MessageBox.Show("데이터가 형식에 맞지 않습니다.");
            if (comboBox2.Text != "전체")
            {
                set_yungyuk_afterpast();
            }
        }
        /// <summary>
        /// Runs only while stok is true. Empties the six stacks and recreates back_dir, ignoring
        /// file errors. undo_db and redo_db keep their serials. set_undo_redo_button needs both a
        /// serial and a stack_un1 or stack_re1 entry, so both buttons turn off.
        /// </summary>
        private void clear_undoredo_stack()
        {
            if (stok)
            {
                stack_re1.Clear();
                stack_re2.Clear();
                stack_re3.Clear();
                stack_un1.Clear();
                stack_un2.Clear();
                stack_un3.Clear();
                set_undo_redo_button();
                try
                {
                    Directory.Delete(back_dir, true);
                    Directory.CreateDirectory(back_dir);
                }
                catch
                {
                }
                backup_first_db();
            }
        }

        /// <summary>
        /// Records snapshot serial db_serial. When the list grows past db_saved_maxinum, the oldest
        /// serial's files are deleted and its entry dropped. There is one file per backup_file_arr
        /// entry, named serial_i. With a maximum of 20, the 21st push removes the first.
        /// </summary>
        private void push_undo(int db_serial)
        {
            undo_db.Add(db_serial);
            if (undo_db.Count > db_saved_maxinum)
            {
                for (int i = 0; i < backup_file_arr.Length; i++)
                {
                    File.Delete(back_dir + undo_db[0].ToString() + "_" + i);
                }
                undo_db.RemoveAt(0);
            }
        }

        /// <summary>
        /// Mirrors push_undo for the redo list.
        /// </summary>
        private void push_redo(int db_serial)
        {
            redo_db.Add(db_serial);
            if (redo_db.Count > db_saved_maxinum)
            {
                for (int i = 0; i < backup_file_arr.Length; i++)
                {
                    File.Delete(back_dir + redo_db[0].ToString() + "_" + i);
                }
                redo_db.RemoveAt(0);
            }
        }

        /// <summary>
        /// Removes and returns the newest serial. It throws on an empty list, so callers rely on
        /// the button state that set_undo_redo_button sets.
        /// </summary>
        private int pop_undo()
        {
            int kc = undo_db.Count - 1;
            int aa = undo_db[kc];
            undo_db.RemoveAt(kc);
            return aa;
        }

        private int pop_redo()
        {
            int kc = redo_db.Count - 1;
            int aa = redo_db[kc];
            redo_db.RemoveAt(kc);
            return aa;
        }

        /// <summary>
        /// Snapshots each live file in backup_file_arr to back_dir + redo_current + "_" + i,
        /// overwriting any existing copy. redo_current is the serial for undo and redo snapshots
        /// alike.
        /// </summary>
        private void copydb_to_backup_undoredo()
        {
            for (int i = 0; i < backup_file_arr.Length; i++)
            {
                string todirdb = back_dir + redo_current.ToString()
                            + "_" + i.ToString();
                File.Copy(backup_file_arr[i], todirdb, true);
            }
        }

        /// <summary>
        /// Takes the same snapshot, but each source path is prefixed with "bin/".
        /// </summary>
        private void copydb_to_backup_undoredo2()
        {
            for (int i = 0; i < backup_file_arr.Length; i++)
            {
                string todirdb = back_dir + redo_current.ToString()
                            + "_" + i.ToString();
                File.Copy("bin/" + backup_file_arr[i], todirdb, true);
            }
        }

        /// <summary>
        /// Restores snapshot fromdirdb. Each existing fromdirdb_i file overwrites live file i and
        /// is then deleted, so a serial can be restored only once. Missing files are skipped, which
        /// leaves that live file as it is.
        /// </summary>
        private void copydb_from_backup_undoredo(string fromdirdb)
        {
            for (int i = 0; i < backup_file_arr.Length; i++)
            {
                string fromfiledb = fromdirdb + "_" + i.ToString();
                if (File.Exists(fromfiledb))
                {
                    File.Copy(fromfiledb, backup_file_arr[i], true);
                    File.Delete(fromfiledb);
                }
            }
        }

        /// <summary>
        /// Leaves back_dir existing and empty; failures while deleting or recreating an existing
        /// folder are ignored.
        /// </summary>
        private void backup_first_db()
        {
            if (Directory.Exists(back_dir))
            {
                try
                {
                    Directory.Delete(back_dir, true);
                    Directory.CreateDirectory(back_dir);
                }
                catch
                {
                }
            }
            else
            {
                Directory.CreateDirectory(back_dir);
            }
        }

        /// <summary>
        /// Saves the current files under serial redo_current, pushes that serial for undo and
        /// advances the counter so the next snapshot gets a fresh name. At 7, files 7_0, 7_1 and so
        /// on are written, undo_db gains 7 and the counter becomes 8.
        /// </summary>
        private void backup_db_undoredo()
        {
            copydb_to_backup_undoredo();
            push_undo(redo_current);
            redo_current++;
            set_undo_redo_button();
            data_changed = true;
            data_changed_timesave = true;
            button_save.Enabled = true;
        }

        /// <summary>
        /// Works like backup_db_undoredo but snapshots through copydb_to_backup_undoredo2.
        /// </summary>
        private void backup_db_undoredo2()
        {
            copydb_to_backup_undoredo2();
            push_undo(redo_current);
            redo_current++;
            set_undo_redo_button();
            data_changed = true;
            data_changed_timesave = true;
            button_save.Enabled = true;
        }

        /// <summary>
        /// Saves the current state as a redo snapshot, then restores the newest undo snapshot.
        /// Example with undo_db [3] and redo_current 5: files are saved as 5 and pushed to redo,
        /// and 3 is restored and deleted, making the counter 6. undo_db is now empty, so the
        /// restored state is saved again as 6 and pushed, counter 7. Nothing happens when
        /// set_ldb_fix finds a lock file.
        /// </summary>
        private void do_undo()
        {
            if (set_ldb_fix(true))
            {
                return;
            }
            set_form_pre_undo();
            copydb_to_backup_undoredo();
            push_redo(redo_current);

            int undoindex = pop_undo();
            string fromdirdb = back_dir + undoindex.ToString();
            copydb_from_backup_undoredo(fromdirdb);
            redo_current++;
            if (undo_db.Count == 0)
            {
                copydb_to_backup_undoredo();
                push_undo(redo_current);
                redo_current++;
            }
            set_form_after_undo();
        }

        /// <summary>
        /// Mirrors do_undo with the two lists swapped; nothing is re-seeded when redo_db empties.
        /// </summary>
        private void do_redo()
        {
            if (set_ldb_fix(true))
            {
                return;
            }
            set_form_pre_redo();
            copydb_to_backup_undoredo();
            push_undo(redo_current);

            int redoindex = pop_redo();
            string fromdirdb = back_dir + redoindex.ToString();
            copydb_from_backup_undoredo(fromdirdb);
            redo_current++;
            set_form_after_redo();
        }

        /// <summary>
        /// Each button is enabled only when its serial list and its stack_un1 or stack_re1 stack
        /// are both non-empty. The flags set here gate the mouse and label handlers.
        /// </summary>
        private void set_undo_redo_button()
        {
            int minimum_maxUndo = 0;
            if (undo_db.Count > minimum_maxUndo && stack_un1.Count > 0)
            {
                picturebox_undo_enable = true;
                pictureBox_undo.Image = Properties.Resources.blue17_back;
            }
            else
            {
                picturebox_undo_enable = false;
                pictureBox_undo.Image = Properties.Resources.blue17_back_b7;
            }

            if (redo_db.Count > 0 && stack_re1.Count > 0)
            {
                picturebox_redo_enable = true;
                pictureBox_redo.Image = Properties.Resources.blue17_next;
            }
            else
            {
                picturebox_redo_enable = false;
                pictureBox_redo.Image = Properties.Resources.blue17_next_b7;
            }
        }

        private void set_form_pre_undo()
        {
            re_select_cells(false);
        }
        private void set_form_pre_redo()
        {
            re_select_cells(true);
        }

        /// <summary>
        /// Pops stack_un3, stack_un2 and stack_un1 in turn, so the three stacks must hold one entry
        /// per undo step. The semester radio and combo index are restored before load_data reloads
        /// the grid.
        /// </summary>
        private void set_form_after_undo()
        {
            string ahakgi =
                        stack_un3.Pop();
            if (get_hakgi() != ahakgi)
            {
                if (ahakgi == "1")
                {
                    radioButton_hak1.Checked = true;
                }
                else
                {
                    radioButton_hak2.Checked = true;
                }
            }
            int si = stack_un2.Pop();
            if (comboBox2.SelectedIndex != si)
            {
                comboBox2.SelectedIndex = si;
            }
            load_data();
            dataGridView1.Rows[0].Cells[0].Selected = false;
            // The selection is stored as "firstRow-lastRow-firstCol-lastCol-scrollRow".
            // "3-5-2-4-1" reselects rows 3-5 and columns 2-4, then scrolls to row 1. With fewer
            // than five parts, no selection is restored.
            string[] parts = stack_un1.Pop().Split(new char[] { '-' });
            if (parts.Length >= 5)
            {

                int first_row = int.Parse(parts[0]);
                int last_row = int.Parse(parts[1]);
                int first_col = int.Parse(parts[2]);
                int last_col = int.Parse(parts[3]);

                try
                {
                    // Rows with a non-empty is_hjg value stay unselected. Cells outside the
                    // reloaded grid are skipped by the catch.
                    for (int rc = first_row; rc <= last_row; rc++)
                    {
                        if (is_hjg(rc) == "")
                        {
                            for (int cc = first_col; cc <= last_col; cc++)
                            {
                                try
                                {
                                    dataGridView1.Rows[rc].Cells[cc].Selected = true;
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
                }
                try
                {
                    dataGridView1.FirstDisplayedScrollingRowIndex = int.Parse(parts[4]);
                }
                catch
                {
                }
            }
            set_sample_color();
            set_toolstrip_label();
            set_haldongsisu();
            data_changed = true;
            data_changed_timesave = true;
        }
        /// <summary>
        /// Mirrors set_form_after_undo using stack_re3, stack_re2 and stack_re1.
        /// </summary>
        private void set_form_after_redo()
        {
            string ahakgi =
                        stack_re3.Pop();
            if (get_hakgi() != ahakgi)
            {
                if (ahakgi == "1")
                {
                    radioButton_hak1.Checked = true;
                }
                else
                {
                    radioButton_hak2.Checked = true;
                }
            }
            int si = stack_re2.Pop();
            if (comboBox2.SelectedIndex != si)
            {
                comboBox2.SelectedIndex = si;
            }
            load_data();
            dataGridView1.Rows[0].Cells[0].Selected = false;
            string[] parts = stack_re1.Pop().Split(new char[] { '-' });
            if (parts.Length >= 5)
            {

                int first_row = int.Parse(parts[0]);
                int last_row = int.Parse(parts[1]);
                int first_col = int.Parse(parts[2]);
                int last_col = int.Parse(parts[3]);

                try
                {
                    for (int rc = first_row; rc <= last_row; rc++)
                    {
                        if (is_hjg(rc) == "")
                        {
                            for (int cc = first_col; cc <= last_col; cc++)
                            {
                                try
                                {
                                    dataGridView1.Rows[rc].Cells[cc].Selected = true;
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
                }
                try
                {
                    dataGridView1.FirstDisplayedScrollingRowIndex = int.Parse(parts[4]);
                }
                catch
                {
                }
            }
            set_sample_color();
            set_toolstrip_label();
            set_haldongsisu();
            data_changed = true;
            data_changed_timesave = true;
        }

        /// <summary>
        /// Shows only the pressed image; the action runs on MouseUp.
        /// </summary>
        private void pictureBox_undo_MouseDown(object sender, MouseEventArgs e)
        {
            if (picturebox_undo_enable)
            {
                pictureBox_undo.Image = Properties.Resources.blue17_back_c;
            }
        }

        /// <summary>
        /// Refreshes the enabled state first, then shows the hover image if undo is enabled.
        /// </summary>
        private void pictureBox_undo_MouseEnter(object sender, EventArgs e)
        {
            set_undo_redo_button();
            if (picturebox_undo_enable)
            {
                pictureBox_undo.Image = Properties.Resources.blue17_back_m;
            }
        }

        /// <summary>
        /// Runs undo only when enabled, then resets the image to normal or disabled.
        /// </summary>
        private void pictureBox_undo_MouseUp(object sender, MouseEventArgs e)
        {
            if (picturebox_undo_enable)
            {
                do_undo();
            }
            set_undo_redo_button();
        }

        private void pictureBox_undo_MouseLeave(object sender, EventArgs e)
        {
            set_undo_redo_button();
        }

        private void pictureBox_redo_MouseDown(object sender, MouseEventArgs e)
        {
            if (picturebox_redo_enable)
            {
                pictureBox_redo.Image = Properties.Resources.blue17_next_c;
            }
        }

        private void pictureBox_redo_MouseEnter(object sender, EventArgs e)
        {
            set_undo_redo_button();
            if (picturebox_redo_enable)
            {
                pictureBox_redo.Image = Properties.Resources.blue17_next_m;
            }
        }

        private void pictureBox_redo_MouseUp(object sender, MouseEventArgs e)
        {
            if (picturebox_redo_enable)
            {
                do_redo();
            }
            set_undo_redo_button();
        }

        private void pictureBox_redo_MouseLeave(object sender, EventArgs e)
        {
            set_undo_redo_button();
        }



        /// <summary>
        /// The label repeats the undo picture's press and release handling.
        /// </summary>
        private void label1_MouseDown(object sender, MouseEventArgs e)
        {
            if (picturebox_undo_enable)
            {
                pictureBox_undo.Image = Properties.Resources.blue17_back_c;
            }
        }

        /// <summary>
        /// Unlike the picture's MouseUp, this refreshes the image only when undo ran.
        /// </summary>
        private void label1_MouseUp(object sender, MouseEventArgs e)
        {
            if (picturebox_undo_enable)
            {
                do_undo();
                set_undo_redo_button();
            }
        }

        private void label2_MouseDown(object sender, MouseEventArgs e)
        {
            if (picturebox_redo_enable)
            {
                pictureBox_redo.Image = Properties.Resources.blue17_next_c;
            }
        }

        private void label2_MouseUp(object sender, MouseEventArgs e)
        {
            if (picturebox_redo_enable)
            {
                do_redo();
                set_undo_redo_button();
            }
        }

       

        /// <summary>
        /// Returns true if sj1.ldb or sj2.ldb exists in the working directory; these are lock
        /// files. With clecrstack true, it also shows a message and clears the undo/redo stacks.
        /// do_undo and do_redo stop when it returns true.
        /// </summary>
        private bool set_ldb_fix(bool clecrstack)
        {
            foreach (string file1 in new string[]{ "sj1.ldb", "sj2.ldb" })
            {
                if (File.Exists(file1))
                {
                    if (clecrstack)
                    {
                        show_popup_message("자료가 잠겨있어서 되돌릴 수가 없습니다.", kjuclass.Form1.image_selection.x);
                        clear_undoredo_stack();
                    }
                    return true;
                }
            }
            return false;
        }
        #endregion
        #region 교과이수포함 여부
        /// <summary>
        /// Opens its own ConStr connection for the overload below and closes it afterwards.
        /// </summary>
        private void apply_gridwiew_chang_yungyuk_to_year_table()
        {
            OleDbConnection Conn = new OleDbConnection(ConStr);
            Conn.Open();
            apply_gridwiew_chang_yungyuk_to_year_table(Conn);
            Conn.Close();
        }
        /// <summary>
        /// Writes the grid's column-1 areas into year_table by position: the i-th matching
        /// year_table row, in ano order, gets the i-th collected code. Rows whose is_hjg value is
        /// "1" are not collected, and neither are rows whose read throws.
        /// </summary>
        private void apply_gridwiew_chang_yungyuk_to_year_table(OleDbConnection Conn)
        {
            List<string> arr = new List<string>(200);
            for (int i = 0; i < dataGridView1.Rows.Count; i++)
            {
                try
                {
                    if (is_hjg(i) != "1")
                    {
                        // Keeps only the first character of each area name. An empty cell keeps
                        // its position in arr with '자', the same value used when arr runs out.
                        string yv = dataGridView1[1, i].FormattedValue.ToString();
                        arr.Add(yv == "" ? "자" : yv[0].ToString());
                    }
                }
                catch
                {
                }
            }
            // st2 is read once from time_table and cached in the field; later calls reuse it while
            // it is non-empty.
            if (st2 == "")
            {
                OleDbCommand OleDbComm9 = new OleDbCommand("Select st2 From time_table Where u1 = '2' ", Conn);
                OleDbDataReader rs9 = OleDbComm9.ExecuteReader();
                rs9.Read();
                st2 = rs9[0].ToString();
                rs9.Close();
            }
            // st2 splits year_table by ano: semester 1 takes rows below it, and semester 2
            // (radioButton_hak2) takes rows from it upward. Only rows with one of the six area
            // codes and ailsu 1 or 5 are rewritten.
            string myopt = "Select ano From year_table Where asubj in('자', '동', '봉', '진', '안', '창') and ailsu in('1', '5') and ano < " + st2 + " order by ano";
            if (radioButton_hak2.Checked)
            {
                myopt = "Select ano From year_table Where asubj in('자', '동', '봉', '진', '안', '창') and ailsu in('1', '5') and ano >= " + st2 + " order by ano";
            }
            OleDbCommand OleDbComm1 = new OleDbCommand(myopt, Conn);
            OleDbDataReader rs1 = OleDbComm1.ExecuteReader();
            int i1 = 0;
            while (rs1.Read())
            {
                try
                {
                    OleDbCommand OleDbComm8 = new OleDbCommand("update year_table set asubj = ? where ano = ?", Conn);
                    OleDbComm8.Parameters.AddWithValue("@asubj", arr[i1]);
                    OleDbComm8.Parameters.AddWithValue("@ano", rs1[0]);
                    OleDbComm8.ExecuteNonQuery();
                }
                catch
                {
                    // When arr has fewer entries than there are matching rows, arr[i1] throws and
                    // the row gets '자'. With arr [동, 진] and rows 10, 11 and 12, they become 동, 진,
                    // 자.
                    OleDbCommand OleDbComm8 = new OleDbCommand("update year_table set asubj = '자' where ano = ?", Conn);
                    OleDbComm8.Parameters.AddWithValue("@ano", rs1[0]);
                    OleDbComm8.ExecuteNonQuery();
                }
                i1++;
            }
            rs1.Close();
        }
        /// <summary>
        /// Returns an SQL fragment filtering column yN = '1' for a from "1" to "6"; any other value
        /// returns the string "1".
        /// </summary>
        private string year_sql(string a)
        {
            string mypy = "1";
            if (a == "1")
            {
                mypy = " and y1 = '1'";
            }
            else if (a == "2")
            {
                mypy = " and y2 = '1'";
            }
            else if (a == "3")
            {
                mypy = " and y3 = '1'";
            }
            else if (a == "4")
            {
                mypy = " and y4 = '1'";
            }
            else if (a == "5")
            {
                mypy = " and y5 = '1'";
            }
            else if (a == "6")
            {
                mypy = " and y6 = '1'";
            }
            return mypy;
        }
        /// <summary>
        /// Expands a one-character area code to a full name that gumsa_count accepts for column 1.
        /// "자" depends on ayear, where "1" or "2" gives the first form. Codes without a case,
        /// including '안' and '창', give "".
        /// </summary>
        private string conv_yukfull(string aa)
        {
            string cc = "";
            switch (aa)
            {
                case "자":
                    if (ayear == "1" || ayear == "2")
                    {
                        cc = "자율⋅자치활동";
                    }
                    else
                    {
                        cc = "자율활동";
                    }
                    break;
                case "동":
                    cc = "동아리활동";
                    break;
                case "진":
                    cc = "진로활동";
                    break;
                case "봉":
                    cc = "봉사활동";
                    break;
            }
            return cc;
        }
        #endregion
    }
}
