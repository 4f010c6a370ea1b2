/*
 * Provides copy, paste, clear, cut and fill for the grid's selected cells, moves selected rows
 * between sj1.mdb and sj2.mdb, and keeps a file-based undo and redo history. Most editing commands
 * first call backup_temp, which copies each file in backup_file_arr into back_dir under a serial
 * number and pushes that serial onto undo_db. They then write cells with isnotloading false, call
 * save_db, and raise the data_changed, do_setchasi and data_changed_timesave flags. Copying puts a
 * CF_HTML table and tab-separated text on the clipboard. Pasting prefers HTML and passes values
 * through gumsa_count, which trims them or rejects them with the marker "ロ". Undo and redo swap
 * database files with back_dir, then pop the radio button, combo index and selection from the
 * stack_un or stack_re stacks.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using System.Text;

namespace dravalio.schoolmaster.edjindo2_form
{
    public sealed partial class edjindo : Form
    {
        /// <summary>
        /// Makes sure there are enough ordinary rows, counted from the top selected row down, to
        /// hold every row on the clipboard, and inserts the shortfall into selected_subj. It sets
        /// overrow and overrowsell so that past() can restore the scroll position after the reload.
        /// </summary>
        private void paste_rows_other()
        {
            //column 제목을 제외하고 몇개가 있는지 검사한다.
            //column안의 &lt:p&gt;라 던가 &lt:br/&gt;을 찾아서
            //몇 개인지 알아냄
            int copy_rows = 0;

            // Counts the rows to be pasted: each "<tr" in HTML is one row, and plain text always
            // counts as a single row.
            IDataObject iData = Clipboard.GetDataObject();

            if (iData.GetDataPresent(DataFormats.Html))
            {
                // GetHtml returns bytes, so the text is decoded as UTF-8 before it is searched.
                string ss = Encoding.UTF8.GetString(get_clipboard_html.Class1.GetHtml(iData)); // Mono hands HTML over as a stream, not a string

                // Lower-casing lets "<TR" and "<TABLE" match the lower-case searches below.
                ss = ss.ToLower();
                if (ss.Contains("</table>"))
                {
                    // Drops everything before the first "<table", so any "<tr" text in the CF_HTML
                    // header or preamble is not counted.
                    ss = ss.Substring(ss.IndexOf("<table"));
                    ss = ss.Replace("</span>", "");
                    ss = ss.Replace("<o:p>", "");
                    ss = ss.Replace("</o:p>", "");
                    ss = ss.Replace("</p>", "");
                }

                //줄수 구하기
                //<tr 이 있으면 줄바꿈임.
                string find_tr = "<tr";
                // Each match moves the search start three characters past the found "<tr", so the
                // same tag is never counted twice. For example, "<tr><td>x</td></tr><tr>" gives
                // copy_rows = 2.
                for (int a = 0; ss.IndexOf(find_tr, a) != -1; a = ss.IndexOf(find_tr, a) + 3)
                {
                    copy_rows++;
                }
            }
            else if (iData.GetDataPresent(DataFormats.Text))
            {
                copy_rows = 1;
            }

            //현재가 몇개 줄인지
            int all_ssno = dataGridView1.RowCount;
            // Counts ordinary rows only; rows where is_hjg is non-empty never receive pasted
            // values.
            int all_hjg_ssno = 0;
            int top_row = dataGridView1.SelectedCells[0].RowIndex;
            foreach (DataGridViewCell cell in dataGridView1.SelectedCells)
            {
                if (cell.RowIndex < top_row)
                    top_row = cell.RowIndex;
            }
            // Counts only ordinary rows (is_hjg empty) from the top selected row down, where the
            // paste starts, since pastes write to no other rows. Needs a selected cell.
            for (int a = top_row; a < dataGridView1.Rows.Count; a++)
            {
                if (is_hjg(a) == "")
                    all_hjg_ssno++;
            }

            // No rows are added when the available rows already cover the clipboard. Example: with
            // 5 clipboard rows and 3 ordinary rows, table_plus becomes 2.
            if (all_hjg_ssno >= copy_rows)
                return;

            // past() reads overrow after the paste, scrolls back to overrowsell and then clears
            // the flag.
            overrow = true;
            overrowsell = this.dataGridView1.FirstDisplayedScrollingRowIndex;
            int table_plus = copy_rows - all_hjg_ssno;
            OleDbConnection conn5 = new System.Data.OleDb.OleDbConnection(this.ConStr1);
            conn5.Open();
            // New rows take sno values that continue from the grid's row count. With 20 rows, the
            // two added rows get sno 21 and 22, and their sdan and ssub are the fixed texts shown.
            for (int a = 0; a < table_plus; a++)
            {
                all_ssno++;
                OleDbCommand cmd1 = new OleDbCommand("insert into " + selected_subj + "(sno, sdan, ssub) values(" + all_ssno.ToString() + ", '학기말 총정리', '한 학기 동안 배운 내용 총정리하기')", conn5);
                cmd1.ExecuteNonQuery();
            }

            //*챠시 바꾸기
            set_jucha_aweekt2.Class1.set_jucha2_hakgi(selected_subj, "", this.selected_hakgi, conn5);

            // Renumbering and reloading reuse conn5, so they see the rows just inserted before the
            // connection is closed.
            arrange_sno(selected_subj, conn5);

            load_data(conn5);
            conn5.Close();


            // Leaves isnotloading false; past() sets it back to true after the paste finishes.
            this.isnotloading = false;


        }
        /// <summary>
        /// Pastes the clipboard text into the single top-left selected cell.
        /// </summary>
        private void paste_text()
        {
            //줄수
            string textdata = Clipboard.GetText();
            // Removes every CRLF, so multi-line text such as "ab\r\ncd" is pasted as "abcd".
            textdata = textdata.Replace("\r\n", "");

            IDataObject iData = Clipboard.GetDataObject();
            
            List<string> cb = new List<string>();
            cb.Add(textdata);

            //처음 전택된 cell은?
            List<int> cb2 = new List<int>();
            // Finds the top-left selected cell by building a sortable key for each cell with
            // conv_threeint, as in copy_select_html.
            DataGridViewSelectedCellCollection selectedcells2 = this.dataGridView1.SelectedCells;
            for (int a = 0; a < selectedcells2.Count; a++)
            {
                int cr3 = selectedcells2[a].RowIndex;
                int cc3 = selectedcells2[a].ColumnIndex;
                cb2.Add(int.Parse(this.conv_threeint(cr3) + this.conv_threeint(cc3)));
            }
            cb2.Sort();
            string eff2 = cb2[0].ToString();
            // Characters 1 to 3 of the smallest key hold the row and characters 5 to 7 hold the
            // column. For example, key 10051003 gives row 5 and column 3.
            int cr2 = int.Parse("" + eff2[1] + eff2[2] + eff2[3]);
            int cc2 = int.Parse("" + eff2[5] + eff2[6] + eff2[7]);


            // A value rejected by gumsa_count ("ロ") leaves the cell untouched, as do rows where
            // is_hjg is non-empty and hidden columns.
            string tempvalue = gumsa_count(cc2, cb[0]);
            if (tempvalue != "ロ")
            {
                if (is_hjg(cr2) == ""
                    && this.dataGridView1.Columns[cc2].Visible)
                {
                    try
                    {
                        // "&nbsp;" is treated like an empty value and clears the cell. Beige marks
                        // the cell as pasted in both cases.
                        if (cb[0] != "" && cb[0] != null && cb[0] != "&nbsp;")
                        {
                            this.dataGridView1.Rows[cr2].Cells[cc2].Value = tempvalue;
                            this.dataGridView1.Rows[cr2].Cells[cc2].Style.BackColor = Color.Beige;
                        }
                        else
                        {
                            this.dataGridView1.Rows[cr2].Cells[cc2].Value = "";
                            this.dataGridView1.Rows[cr2].Cells[cc2].Style.BackColor = Color.Beige;
                        }
                    }
                    catch
                    {
                    }

                }
            }
        }
        
        private void copy_select_html()
        {
            copy_select_html(false);
        }
        /// <summary>
        /// Builds a rectangle from the first selected cell to the last one, in key order, and puts
        /// it on the clipboard as CF_HTML and as tab-separated text. When copyriff is true, it also
        /// adds a Riff entry holding a fixed marker string.
        /// </summary>
        private void copy_select_html(bool copyriff)
        {
            //처음 전택된 cell은?
            List<int> cb = new List<int>();
            DataGridViewSelectedCellCollection selectedcells = this.dataGridView1.SelectedCells;
            for (int a = 0; a < selectedcells.Count; a++)
            {
                int cr2 = selectedcells[a].RowIndex;
                int cc2 = selectedcells[a].ColumnIndex;
                // conv_threeint pads both indexes to four digits that start with "1".
                // Concatenating them gives an integer that sorts by row first and then by column,
                // for example row 5 and column 3 become 10051003. This decoding holds for indexes
                // below 1000.
                cb.Add(int.Parse(this.conv_threeint(cr2) + this.conv_threeint(cc2)));
            }
            cb.Sort();
            string eff = cb[0].ToString();
            int cr = int.Parse("" + eff[1] + eff[2] + eff[3]);
            int cc = int.Parse("" + eff[5] + eff[6] + eff[7]);


            //마지막 전택된 cell은?
            string eff2 = cb[cb.Count - 1].ToString();
            // The largest key gives the bottom row of the selection and the rightmost selected
            // column in that row. Together with cr and cc, these bound the rectangle that is
            // copied.
            int cr3 = int.Parse("" + eff2[1] + eff2[2] + eff2[3]);
            int cc3 = int.Parse("" + eff2[5] + eff2[6] + eff2[7]);


            // CF_HTML header fields; each offset is a fixed-width ten-digit number, as that format
            // requires.
            string clp1 = "Version:1.0";
            string clp2 = "\r\nStartHTML:0000000000";
            string clp3 = "\r\nEndHTML:0000000000";
            string clp4 = "\r\nStartFragment:0000000000";
            string clp5 = "\r\nEndFragment:0000000000";

            string clp6 = "\r\n<table>";
            string clp7 = "\r\n<!--StartFragment-->";
            string clp8 = "<tr>";
            string clp9 = "</tr>";
            string clp9m = "<td><p>";
            string clp9mm = "</p></td>";
            string clp10 = "\r\n<!--EndFragment-->";
            string clp11 = "\r\n</table>";
            string clp12 = "<html><body>";
            string clp13 = "</html></body>";

            // The header, html/body, table and StartFragment marker go first, so the fragment
            // offsets point at the rows that follow.
            StringBuilder b = new StringBuilder(clp1+clp2+clp3+clp4+clp5+clp12+clp6+clp7, 600);
            string clp99m = "";
            // Each row becomes one <tr> in the HTML and one CRLF-terminated line in clp99m.
            // Example: a 2×2 selection with values a, b, c, d gives "a\tb\r\nc\td\r\n".
            for (int a = cr; a < cr3 + 1; a++)
            {
                b.Append(clp8);
                for (int c = cc; c < cc3 + 1; c++)
                {
                    // Cell text is HTML-escaped by get_text, and each CRLF inside a cell becomes a
                    // paragraph break, so multi-line cells stay inside one <td>.
                    b.Append(clp9m + get_text(this.dataGridView1.Rows[a].Cells[c].FormattedValue.ToString()).Replace("\r\n", "</p><p>") + clp9mm);
                    if (c != cc3)
                    {
                        clp99m = clp99m + this.dataGridView1.Rows[a].Cells[c].FormattedValue.ToString() + "\t";
                    }
                    else
                    {
                        clp99m += this.dataGridView1.Rows[a].Cells[c].FormattedValue.ToString();
                    }
                }
                b.Append(clp9);
                clp99m += "\r\n";
            }
            b.Append(clp10 + clp11 + clp13);
            // SetOffsets receives the builder and the length of the five header lines, from which
            // the offsets are measured.
            dravalio.get_clipboard_html.Class1.SetOffsets(b, (clp1 + clp2 + clp3 + clp4 + clp5).Length);

            //MemoryStream türü의 데이터로 변환하여야 함, 重要
            System.IO.MemoryStream m = new System.IO.MemoryStream(System.Text.Encoding.UTF8.GetBytes(b.ToString()));

            // One DataObject carries both formats, so a target program can take either HTML or
            // plain text.
            DataObject d = new DataObject();
            d.SetData(DataFormats.Html, m);
            d.SetData(DataFormats.Text, clp99m);
            if (copyriff)
            {
                d.SetData(DataFormats.Riff, "レ999レ");
            }
            // Passing true asks Windows Forms to keep the data on the clipboard after the
            // application exits.
            Clipboard.SetDataObject(d, true);
        }
        private void 복사하기ToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            this.copy_select_html();
        }
        /// <summary>
        /// After pasting, set_tonghap_sisu and set_jujae_color are run so that derived values and
        /// colors reflect the new cells.
        /// </summary>
        private void 붙여넣기ToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            this.past();
            //tonghap 시수 set
            this.set_tonghap_sisu();
            this.set_jujae_color();
        }
        /// <summary>
        /// Pastes with an undo snapshot taken first. backup_temp must run before any cell changes,
        /// so that undo returns to the state before the paste.
        /// </summary>
        private void past()
        {
            re_select_cells(true);

            this.backup_temp();
            this.isnotloading = false;

            IDataObject iData = Clipboard.GetDataObject();

            // HTML is checked first, so a clipboard that holds both HTML and text is pasted as
            // HTML.
            if (iData.GetDataPresent(DataFormats.Html))
            {
                this.paste_html();
            }
            else if (iData.GetDataPresent(DataFormats.Text))
            {
                this.paste_text();
            }

            this.isnotloading = true;
            this.save_db();
            this.data_changed = true;
            this.do_setchasi = true;
            this.data_changed_timesave = true;
            // overrow is set only while a paste has added rows and reloaded the grid; the saved
            // first visible row is restored here.
            if (overrow)
            {
                this.dataGridView1.FirstDisplayedScrollingRowIndex = overrowsell;
                overrow = false;
            }

        }
        /// <summary>
        /// Same sequence as past(), but with no undo snapshot and no scroll restore.
        /// </summary>
        private void past_nobackup()
        {
            re_select_cells(true);
            
            this.isnotloading = false;
            IDataObject iData = Clipboard.GetDataObject();
            
            if (iData.GetDataPresent(DataFormats.Html))
            {
                this.paste_html();
            }
            else if (iData.GetDataPresent(DataFormats.Text))
            {
                this.paste_text();
            }

            this.isnotloading = true;
            this.save_db();
            this.data_changed = true;
            this.do_setchasi = true;
            this.data_changed_timesave = true;
        }
        /// <summary>
        /// Undoes the three escapes made by get_text, for example "a&amp;lt;b" becomes "a&lt;b".
        /// </summary>
        private string set_text(string bb)
        {
            bb = bb.Replace("&amp;", "&");
            bb = bb.Replace("&lt;", "<");
            bb = bb.Replace("&gt;", ">");
            return bb;
        }
        /// <summary>
        /// Escapes cell text before it is written into the copied HTML table.
        /// </summary>
        private string get_text(string bb)
        {
            // "&" must be escaped first. Otherwise the "&" inside "&lt;" would turn into
            // "&amp;lt;". Example: "a<b" becomes "a&lt;b".
            bb = bb.Replace("&", "&amp;");
            bb = bb.Replace("<", "&lt;");
            bb = bb.Replace(">", "&gt;");
            return bb;
        }
        /// <summary>
        /// Returns "1" followed by the number padded to three digits: 5 gives "1005", 42 gives
        /// "1042", and 123 gives "1123". The leading "1" keeps the padding zeros when the result is
        /// parsed as an int.
        /// </summary>
        private string conv_threeint(int aa)
        {
            string rvv = "1" + aa.ToString();

            if (aa < 10)
            {
                rvv = "100" + aa.ToString();
            }
            else if (aa < 100)
            {
                rvv = "10" + aa.ToString();
            }
            return rvv;
        }
        /// <summary>
        /// Clears the selected cells in ordinary rows only, after taking an undo snapshot.
        /// </summary>
        private void 내용지우기ToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            //rowheader select 하는거 해제
            for (int a = 0; a < this.dataGridView1.Rows.Count; a++)
            {
                this.dataGridView1.Rows[a].Cells[0].Selected = false;
            }
            // For the subject "국@@", column 1 is also deselected, so it is never cleared.
            if(this.selected_subj=="국@@")
            {
                for (int a = 0; a < this.dataGridView1.Rows.Count; a++)
                {
                    this.dataGridView1.Rows[a].Cells[1].Selected = false;
                }
            }


            //선택된 cell이 없으면 return
            if (this.dataGridView1.SelectedCells.Count == 0)
                return;

            // Cells are deselected and the selection count is checked before the snapshot, so an
            // empty selection does not add an undo entry.
            re_select_cells(true);

            this.backup_temp();

            this.isnotloading = false;
            DataGridViewSelectedCellCollection selectedcells = this.dataGridView1.SelectedCells;
            for (int a = 0; a < selectedcells.Count; a++)
            {

                if (this.is_hjg(selectedcells[a].RowIndex) == "")
                {
                    selectedcells[a].Value = "";
                }

            }
            this.isnotloading = true;
            this.save_db();
            this.data_changed = true;
            this.do_setchasi = true;
            this.data_changed_timesave = true;
            this.set_tonghap_sisu();
        }
        /// <summary>
        /// Cut. It runs the same steps as clear, but copies the selection to the clipboard before
        /// emptying it.
        /// </summary>
        private void 내용짤라내기ToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            //rowheader select 하는거 해제
            for (int a = 0; a < this.dataGridView1.Rows.Count; a++)
            {
                this.dataGridView1.Rows[a].Cells[0].Selected = false;
            }
            if(this.selected_subj=="국@@")
            {
                for (int a = 0; a < this.dataGridView1.Rows.Count; a++)
                {
                    this.dataGridView1.Rows[a].Cells[1].Selected = false;
                }
            }


            //선택된 cell이 없으면 return
            if (this.dataGridView1.SelectedCells.Count == 0)
                return;

            re_select_cells(true);
            this.backup_temp();

            this.isnotloading = false;
            // Must run before the loop below; copying after it would put empty values on the
            // clipboard.
            this.copy_select_html();
            DataGridViewSelectedCellCollection selectedcells = this.dataGridView1.SelectedCells;
            for (int a = 0; a < selectedcells.Count; a++)
            {
                if (this.is_hjg(selectedcells[a].RowIndex) == "")
                {
                    selectedcells[a].Value = "";
                }
            }
            this.isnotloading = true;
            this.save_db();
            this.data_changed = true;
            this.do_setchasi = true;
            this.data_changed_timesave = true;
            this.set_tonghap_sisu();
        }
        /// <summary>
        /// Fills every selected cell in ordinary rows with the text entered in popup_contex_chaugi.
        /// </summary>
        private void 내용채우기ToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            //rowheader select 하는거 해제
            for (int a = 0; a < this.dataGridView1.Rows.Count; a++)
            {
                this.dataGridView1.Rows[a].Cells[0].Selected = false;
            }
            //선택된 cell이 없으면 return
            if (this.dataGridView1.SelectedCells.Count == 0)
                return;
            // The flags and save_db below run whether or not the dialog is confirmed; the snapshot
            // and the cell edits happen only on DialogResult.Yes.
            this.isnotloading = false;

            popup_contex_chaugi filltext = new popup_contex_chaugi();
            if (filltext.ShowDialog() == DialogResult.Yes)
            {
                re_select_cells(true);

                this.backup_temp();


                string select_gasi = filltext.Jpoint;

                DataGridViewSelectedCellCollection selectedcells = this.dataGridView1.SelectedCells;
                for (int a = 0; a < selectedcells.Count; a++)
                {
                    //여기서 kyogwac, kyogwa등이 100넘는 숫자의 경우,,  
                    //숫자로 만들어서 max length 
                    string tempvalue = gumsa_count(selectedcells[a].ColumnIndex, select_gasi);
                    if (tempvalue != "ロ")
                    {
                        if (this.is_hjg(selectedcells[a].RowIndex) == "")
                        {
                            // An empty or null entry clears the cell. Any other entry is written
                            // after it has passed gumsa_count for that cell's column.
                            if (select_gasi == "" || select_gasi == null)
                            {
                                selectedcells[a].Value = "";
                            }
                            else
                            {
                                selectedcells[a].Value = tempvalue;
                            }
                        }
                    }
                }
            }
            filltext.Dispose();

            this.isnotloading = true;
            this.save_db();
            this.data_changed = true;
            this.do_setchasi = true;
            this.data_changed_timesave = true;
            this.set_tonghap_sisu();
        }
        /// <summary>
        /// Checks a value for column aaa. It returns the possibly trimmed value, or "ロ" when the
        /// value must not be written. The subject "통" uses stricter rules.
        /// </summary>
        private string gumsa_count(int aaa, string bbb)
        {
            string rvv = "";
            if (this.selected_subj == "통")
                rvv = this.gumsa_count_tong(aaa, bbb);
            else
                rvv = this.gumsa_count_other(aaa, bbb);

            return rvv;
        }
        private string gumsa_count_other(int aa, string bb)
        {
            int ca = -1;
            int cb = bb.Length;
            // Expects a DataGridViewTextBoxColumn; any other column type makes this cast throw
            // InvalidCastException.
            ca = ((DataGridViewTextBoxColumn)(this.dataGridView1.Columns[aa])).MaxInputLength;

            // Longer values are cut to MaxInputLength. With MaxInputLength 10, "abcdefghijkl"
            // becomes "abcdefghij".
            if ((ca < cb))
                return bb.Substring(0, ca);
            else
            {
                return bb;
            }
        }
        /// <summary>
        /// Column 1 accepts only one of the three exact values in okarr and reads no
        /// MaxInputLength. Every other column is trimmed as in gumsa_count_other.
        /// </summary>
        private string gumsa_count_tong(int aa, string bb)
        {
            int ca =-1 ;
            if(aa != 1)
                ca= ((DataGridViewTextBoxColumn)(this.dataGridView1.Columns[aa])).MaxInputLength;
            int cb = bb.Length;
            List<string> okarr = new List<string>(3);
            okarr.Add("바");
            okarr.Add("슬");
            okarr.Add("즐");

            // For example, "바" is returned unchanged, while "바다" or "" returns "ロ" and the cell is
            // skipped.
            if (aa == 1)
            {
                if (okarr.Contains(bb))
                    return bb;
                else
                    return "ロ";
            }
            else
            {
                if ((ca < cb))
                    return bb.Substring(0, ca);
                else
                {
                    return bb;
                }
            }
        }
        /// <summary>
        /// The first character of the clicked menu item's text decides the direction: "1" runs
        /// send_to_1hak, and any other character runs send_to_2hak.
        /// </summary>
        private void 다른학기로보내기ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;

            re_select_cells(true);
            this.backup_temp();

            int current_row = this.dataGridView1.FirstDisplayedScrollingRowIndex;


            if (((ToolStripMenuItem)sender).Text[0].ToString() == "1")
            {
                this.send_to_1hak(this.selected_subj);
            }
            else
            {
                this.send_to_2hak(this.selected_subj);
            }
            
            // The grid is reloaded because rows were inserted into one database and deleted from
            // the other.
            this.load_data();
            
            // After rows move out, the old first visible row may no longer exist, so any error
            // from restoring the scroll is ignored.
            try
            {
                this.dataGridView1.FirstDisplayedScrollingRowIndex = current_row;
            }
            catch { };

            this.data_changed = true;
            this.do_setchasi = true;
            this.data_changed_timesave = true;

            this.set_tonghap_sisu();

            Cursor.Current = Cursors.Default;
        }
        /// <summary>
        /// Moves the selected ordinary rows, identified by Column_sno2, from sj2.mdb into sj1.mdb.
        /// Rows with an empty sno2 are skipped.
        /// </summary>
        private void send_to_1hak(string subjj)
        {
            if (this.dataGridView1.SelectedCells.Count == 0)
                return;

            // Collects each selected row once, sorted, so each record is moved once and in grid
            // order.
            List<int> select_sins = new List<int>();
            DataGridViewSelectedCellCollection selectedcells = this.dataGridView1.SelectedCells;
            for (int a = 0; a < selectedcells.Count; a++)
            {
                int selrow = selectedcells[a].RowIndex;
                if (!select_sins.Contains(selrow))
                {
                    if (this.is_hjg(selrow) == "")
                    {
                        select_sins.Add(selrow);
                    }
                }

            }
            select_sins.Sort();

            List<string> sels = new List<string>(this.dataGridView1.SelectedCells.Count);
            for (int a = 0; a < select_sins.Count; a++)
            {
                int ii = select_sins[a];
                string tempvv = this.dataGridView1["Column_sno2", ii].FormattedValue.ToString();
                if (tempvv != "")
                    sels.Add(tempvv);
            }

            // Both databases are opened from the current working directory, each on its own
            // connection.
            string conStr = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=sj1.mdb";
            string connstr2 = conStr;
            System.Data.OleDb.OleDbConnection conn1_1 = new System.Data.OleDb.OleDbConnection(connstr2);
            conn1_1.Open();

            string conStr1 = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=sj2.mdb";
            string connstr3 = conStr1;
            System.Data.OleDb.OleDbConnection conn2_2 = new System.Data.OleDb.OleDbConnection(connstr3);
            conn2_2.Open();

            // Renumbers the rows in sj1 whose sdan is the fixed text used by paste_rows_other,
            // starting at sno 7000 and keeping their sno order.
            int current_sno = 7000;
            OleDbCommand cmd311 = new System.Data.OleDb.OleDbCommand("Select sno2 From " + subjj + " Where sdan = '학기말 총정리' order by sno", conn1_1);
            System.Data.OleDb.OleDbDataReader rd5 = cmd311.ExecuteReader();
            while(rd5.Read())
            {
                OleDbCommand cmd31 = new System.Data.OleDb.OleDbCommand("update " + subjj + " set sno = " + current_sno.ToString()  + " where sno2 = " + rd5[0] , conn1_1);
                cmd31.ExecuteNonQuery();
                current_sno++;
            }
            rd5.Close();

            //insert해야 하니까 rd
            current_sno = 5000;
            // Inserts the moved records into sj1 with sno counting up from 5000, so they sort
            // before the renumbered rows from 7000. current_sno advances for every record read,
            // including any the sp_i/sp1 test skips. sgno, sp_i and sp1 are not copied.
            for (int a = 0; a < sels.Count; a++)
            {
                OleDbCommand cmd2 = new System.Data.OleDb.OleDbCommand
                    ("Select sdan, ssub, scs, sct, sgs, sgt, sjun, stjun, sil, sgno, aweekt, ayoung, sp_t, sp_i, sp3, sp2, h, sp1 From " + subjj + " Where sno2 = " + sels[a], conn2_2);
                OleDbDataReader rd4 = cmd2.ExecuteReader();
                while(rd4.Read())
                {
                    //sp3 sp2는 g정보가 아니라 b정보부터 시작한다... 원래 있는걸 지우면 안됨.
                    if (rd4[13] .ToString() == "" && rd4[17].ToString() == "")
                    {
                        OleDbCommand cmd3 = new System.Data.OleDb.OleDbCommand
                            ("insert into " + subjj + "(sdan, ssub, scs, sct, sgs, sgt, sjun, stjun, sil, aweekt, ayoung, sno, sp_t, sp3, sp2, h) " +
                            "values('" + rd4[0].ToString().Replace("'", "''") + "', '" + rd4[1].ToString().Replace("'", "''") + "', '" + rd4[2].ToString().Replace("'", "''") + "', '"
                            + rd4[3].ToString().Replace("'", "''") + "', '" + rd4[4].ToString().Replace("'", "''") + "', '" + rd4[5].ToString().Replace("'", "''") + "', '"
                            + rd4[6].ToString().Replace("'", "''") + "', '" + rd4[7].ToString().Replace("'", "''") + "', '" + rd4[8].ToString().Replace("'", "''") + "', '"
                            + rd4[10].ToString().Replace("'", "''") + "', '" + rd4[11].ToString().Replace("'", "''") + "', " + current_sno.ToString() + ", '"
                            + rd4[12].ToString().Replace("'", "''") + "', '"
                            + rd4[14].ToString().Replace("'", "''") + "', '"
                            + rd4[15].ToString().Replace("'", "''") + "', '"
                            + rd4[16].ToString().Replace("'", "''")
                            + "')", conn1_1);

                        cmd3.ExecuteNonQuery();
                    }
                    current_sno++;
                }
                rd4.Close();

                // After each copy, the source records for that sno2 are removed from sj2.
                OleDbCommand cmd4 = new System.Data.OleDb.OleDbCommand("delete from " + subjj + " where sno2 = " + sels[a], conn2_2);
                cmd4.ExecuteNonQuery();
            }

            // Updates both databases through set_selected_subj_jucha_new, using year_table.mdb,
            // before the connections close.
            System.Data.OleDb.OleDbConnection conn_yeartable = new System.Data.OleDb.OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=year_table.mdb");
            conn_yeartable.Open();
            this.set_selected_subj_jucha_new("1", conn_yeartable, conn1_1);
            this.set_selected_subj_jucha_new("2", conn_yeartable, conn2_2);

            conn_yeartable.Close();
            conn1_1.Close();
            conn2_2.Close();
        }
        /// <summary>
        /// Mirror of send_to_1hak: moves the selected ordinary rows from sj1.mdb into sj2.mdb.
        /// </summary>
        private void send_to_2hak(string subjj)
        {
            if (this.dataGridView1.SelectedCells.Count == 0)
                return;

            List<int> select_sins = new List<int>();
            DataGridViewSelectedCellCollection selectedcells = this.dataGridView1.SelectedCells;
            for (int a = 0; a < selectedcells.Count; a++)
            {
                int selrow = selectedcells[a].RowIndex;
                if (!select_sins.Contains(selrow))
                {
                    if (this.is_hjg(selrow) == "")
                    {
                        select_sins.Add(selrow);
                    }
                }

            }
            select_sins.Sort();

            List<string> sels = new List<string>(this.dataGridView1.SelectedCells.Count);
            for (int a = 0; a < select_sins.Count; a++)
            {
                int ii = select_sins[a];
                string tempvv = this.dataGridView1["Column_sno2", ii].FormattedValue.ToString();
                if (tempvv != "")
                    sels.Add(tempvv);
            }


            string conStr = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=sj1.mdb";
            string connstr2 = conStr;
            System.Data.OleDb.OleDbConnection conn1_1 = new System.Data.OleDb.OleDbConnection(connstr2);
            conn1_1.Open();

            string conStr1 = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=sj2.mdb";
            string connstr3 = conStr1;
            System.Data.OleDb.OleDbConnection conn2_2 = new System.Data.OleDb.OleDbConnection(connstr3);
            conn2_2.Open();

            // Every existing row in sj2 is renumbered from 5000 upward in sno order, which leaves
            // the low numbers free.
            int current_sno = 5000;
            OleDbCommand cmd311 = new System.Data.OleDb.OleDbCommand("Select sno2 From " + subjj + " order by sno" , conn2_2);
            System.Data.OleDb.OleDbDataReader rd5 = cmd311.ExecuteReader();
            while (rd5.Read())
            {
                OleDbCommand cmd31 = new System.Data.OleDb.OleDbCommand("update " + subjj + " set sno = " + current_sno.ToString() + " where sno2 = " + rd5[0], conn2_2);
                cmd31.ExecuteNonQuery();
                current_sno++;
            }
            rd5.Close();

            // Moved records get sno starting at 1, so they sort before all of sj2's existing rows.
            current_sno = 1;
            for (int a = 0; a < sels.Count; a++)
            {
                OleDbCommand cmd2 = new System.Data.OleDb.OleDbCommand
                    ("Select sdan, ssub, scs, sct, sgs, sgt, sjun, stjun, sil, sgno, aweekt, ayoung, sp_t, sp_i, sp3, sp2, h, sp1 From " + subjj + " Where sno2 = " + sels[a], conn1_1);
                OleDbDataReader rd4 = cmd2.ExecuteReader();
                while(rd4.Read())
                {
                    //sp3 sp2는 g정보가 아니라 b정보부터 시작한다... 원래 있는걸 지우면 안됨.
                    if (rd4[13].ToString() == "" && rd4[17].ToString() == "")
                    {
                        OleDbCommand cmd3 = new System.Data.OleDb.OleDbCommand
                            ("insert into " + subjj + "(sdan, ssub, scs, sct, sgs, sgt, sjun, stjun, sil, aweekt, ayoung, sno, sp_t, sp3, sp2, h) " +
                            "values('" + rd4[0].ToString().Replace("'", "''") + "', '" + rd4[1].ToString().Replace("'", "''") + "', '" + rd4[2].ToString().Replace("'", "''") + "', '"
                            + rd4[3].ToString().Replace("'", "''") + "', '" + rd4[4].ToString().Replace("'", "''") + "', '" + rd4[5].ToString().Replace("'", "''") + "', '"
                            + rd4[6].ToString().Replace("'", "''") + "', '" + rd4[7].ToString().Replace("'", "''") + "', '" + rd4[8].ToString().Replace("'", "''") + "', '"
                            + rd4[10].ToString().Replace("'", "''") + "', '" + rd4[11].ToString().Replace("'", "''") + "', " + current_sno.ToString() + ", '"
                            + rd4[12].ToString().Replace("'", "''") + "', '"
                            + rd4[14].ToString().Replace("'", "''") + "', '"
                            + rd4[15].ToString().Replace("'", "''") + "', '"
                            + rd4[16].ToString().Replace("'", "''")
                            + "')", conn2_2);

                        cmd3.ExecuteNonQuery();
                    }
                    current_sno++;
                }
                rd4.Close();

                OleDbCommand cmd4 = new System.Data.OleDb.OleDbCommand("delete from " + subjj + " where sno2 = " + sels[a], conn1_1);
                cmd4.ExecuteNonQuery();
            }



            System.Data.OleDb.OleDbConnection conn_yeartable = new System.Data.OleDb.OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=year_table.mdb");
            conn_yeartable.Open();
            this.set_selected_subj_jucha_new("1", conn_yeartable, conn1_1);
            this.set_selected_subj_jucha_new("2", conn_yeartable, conn2_2);

            conn_yeartable.Close();
            conn1_1.Close();
            conn2_2.Close();
        }
        /// <summary>
        /// Handling this event replaces the grid's default data-error dialog with a short message
        /// box.
        /// </summary>
        private void dataGridView1_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            MessageBox.Show("데이터가 형식에 맞지 않습니다.");
        }


        /// <summary>
        /// Takes an undo snapshot of the current database files; the editing commands call it
        /// before they change anything.
        /// </summary>
        private void backup_temp()
        {
            this.backup_db_undoredo();
        }
        /// <summary>
        /// Runs only when stok is true. It empties all six form-state stacks and rebuilds back_dir
        /// empty, but it does not touch undo_db or redo_db.
        /// </summary>
        private void clear_undoredo_stack()
        {
            if (stok)
            {
                this.stack_re1.Clear();
                this.stack_re2.Clear();
                this.stack_re3.Clear();

                this.stack_un1.Clear();
                this.stack_un2.Clear();
                this.stack_un3.Clear();
                this.set_undo_redo_button();

                //여기서 backup을 새로 만들어 주어야 겠네..
                try
                {
                    // Failures while deleting or recreating the folder are ignored;
                    // backup_first_db below tries again.
                    System.IO.Directory.Delete(this.back_dir, true);
                    System.IO.Directory.CreateDirectory(this.back_dir);
                }
                catch { }
                this.backup_first_db();
            }
        }
        
        /// <summary>
        /// Records a snapshot serial as the newest undo entry. Once the list has more than
        /// db_saved_maxinum entries, the oldest serial's files are deleted and the serial is
        /// dropped. Example: with a limit of 10, the 11th push removes undo_db[0].
        /// </summary>
        private void push_undo(int db_serial)
        {
            this.undo_db.Add(db_serial);
            if (this.undo_db.Count > this.db_saved_maxinum)
            {
                for (int a = 0; a < this.backup_file_arr.Length; a++)
                {
                    System.IO.File.Delete(this.back_dir + this.undo_db[0].ToString() + "_" + a.ToString());    
                }
                
                this.undo_db.RemoveAt(0);
            }
        }
        /// <summary>
        /// Same capping as push_undo, applied to the redo list.
        /// </summary>
        private void push_redo(int db_serial)
        {
            this.redo_db.Add(db_serial);
            if (this.redo_db.Count > this.db_saved_maxinum)
            {
                for (int a = 0; a < this.backup_file_arr.Length; a++)
                {
                    System.IO.File.Delete(this.back_dir + this.redo_db[0].ToString() + "_" + a.ToString());
                } 
                
                this.redo_db.RemoveAt(0);
            }
        }
        /// <summary>
        /// Removes and returns the newest undo serial. An empty list throws, so callers rely on
        /// set_undo_redo_button keeping undo disabled when undo_db is empty.
        /// </summary>
        private int pop_undo()
        {
            int list_last = this.undo_db.Count - 1;
            int rrv = this.undo_db[list_last];
            this.undo_db.RemoveAt(list_last);

            return rrv;
        }
        private int pop_redo()
        {
            int list_last = this.redo_db.Count - 1;
            int rrv = this.redo_db[list_last];
            this.redo_db.RemoveAt(list_last);

            return rrv;
        }
        
        /// <summary>
        /// Copies each live file in backup_file_arr to back_dir + redo_current + "_" + index. For
        /// example, serial 4 with two files gives "4_0" and "4_1".
        /// </summary>
        private void copydb_to_backup_undoredo()
        {
            for (int a = 0; a < this.backup_file_arr.Length; a++)
            {
                string bb = this.back_dir + this.redo_current.ToString() + "_" + a.ToString();
                System.IO.File.Copy(this.backup_file_arr[a], bb, true);
            }
        }
        /// <summary>
        /// Same as copydb_to_backup_undoredo, but it reads each source file from the "bin/" folder.
        /// </summary>
        private void copydb_to_backup_undoredo2()
        {
            for (int a = 0; a < this.backup_file_arr.Length; a++)
            {
                string bb = this.back_dir + this.redo_current.ToString() + "_" + a.ToString();
                System.IO.File.Copy(@"bin/" + this.backup_file_arr[a], bb, true);
            }
        }

        /// <summary>
        /// Restores the snapshot files for one serial over the live files. Indexes with no backup
        /// file are skipped.
        /// </summary>
        private void copydb_from_backup_undoredo(string fromdirdb)
        {
            for (int a = 0; a < this.backup_file_arr.Length; a++)
            {
                string bb = fromdirdb + "_" + a.ToString();
                if (System.IO.File.Exists(bb))
                {
                    System.IO.File.Copy(bb, this.backup_file_arr[a], true);
                    // Each snapshot file is deleted once restored, so a serial can be restored
                    // only once.
                    System.IO.File.Delete(bb);
                }
            }
        }
        /// <summary>
        /// Leaves back_dir existing and, if the delete succeeds, empty.
        /// </summary>
        private void backup_first_db()
        {
            //redo dir을 새로 꾸민다.. 
            if (System.IO.Directory.Exists(this.back_dir))
            {
                try
                {
                    System.IO.Directory.Delete(this.back_dir, true);
                    System.IO.Directory.CreateDirectory(this.back_dir);
                }
                catch { }
            }
            else
            {
                System.IO.Directory.CreateDirectory(this.back_dir);
            }
        }
        /// <summary>
        /// Snapshots under redo_current, pushes that serial to undo and increments the counter, so
        /// a new serial is used each time. It then refreshes the buttons and enables saving.
        /// </summary>
        private void backup_db_undoredo()
        {
            copydb_to_backup_undoredo();
            this.push_undo(this.redo_current);
            this.redo_current++;
            set_undo_redo_button();

            data_changed = true;
            do_setchasi = true;
            data_changed_timesave = true;
            this.button_save.Enabled = true;
        }
        /// <summary>
        /// Same as backup_db_undoredo, but the snapshot is taken from the "bin/" copies of the
        /// files.
        /// </summary>
        private void backup_db_undoredo2()
        {
            copydb_to_backup_undoredo2();
            this.push_undo(this.redo_current);
            this.redo_current++;
            set_undo_redo_button();

            data_changed = true;
            do_setchasi = true;
            data_changed_timesave = true;
            this.button_save.Enabled = true;
        }
        /// <summary>
        /// Steps back one snapshot. The current files are saved as a redo entry before the undo
        /// entry is restored.
        /// </summary>
        private void do_undo()
        {
            // Stops when a database lock file exists; set_ldb_fix then also clears the history.
            if (this.set_ldb_fix(true) == true)
            {
                return;
            }

            // Saves the grid to the database first, so the redo snapshot taken next holds the
            // latest edits.
            this.set_form_pre_undo();

            //현재 db 보존
            copydb_to_backup_undoredo();
            this.push_redo(this.redo_current);

            //undo db 적재
            int undo_db_serial = this.pop_undo();
            string undofrom = this.back_dir + undo_db_serial.ToString();
            copydb_from_backup_undoredo(undofrom);

            this.redo_current++;

            //마지막 1개 남긴 경우 억지로 만들..
            if (this.undo_db.Count == 0)
            {
                // When the last undo entry has just been used, the restored state is snapshotted
                // again, so undo_db is never left empty after an undo.
                copydb_to_backup_undoredo();
                this.push_undo(this.redo_current);
                this.redo_current++;
            }

            //form save, loading, scroll set, re-select
            this.set_form_after_undo();
        }

        /// <summary>
        /// Steps forward one snapshot. The current files are pushed as an undo entry, the newest
        /// redo serial is restored, and the form state is popped from the stack_re stacks.
        /// </summary>
        private void do_redo()
        {
            if (set_ldb_fix(true) == true)
            {
                return;
            }

            this.set_form_pre_redo();

            //현재 db 보존
            copydb_to_backup_undoredo();
            this.push_undo(this.redo_current);

            //redo db 적재
            int redo_db_serial = this.pop_redo();
            string  redofrom = this.back_dir + redo_db_serial.ToString();
            copydb_from_backup_undoredo(redofrom);
            this.redo_current++;

            this.set_form_after_redo();
        }
        
        /// <summary>
        /// Returns true when sj1.ldb or sj2.ldb exists in the current directory; Jet creates these
        /// lock files while a database is open. When clecrstack is true, it also shows a message
        /// and clears the undo and redo history.
        /// </summary>
        private bool set_ldb_fix(bool clecrstack)
        {
            string[] check_ldb = new string[] { "sj1.ldb", "sj2.ldb" };

            foreach (string aaa in check_ldb)
            {
                if (System.IO.File.Exists(aaa) == true)
                {
                    if (clecrstack)
                    {
                        this.show_popup_message("자료가 잠겨있어서 되돌릴 수가 없습니다.", kjuclass.Form1.image_selection.배경);
                        this.clear_undoredo_stack();
                    }
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Undo is enabled only when undo_db and stack_un1 both hold entries, and redo only when
        /// redo_db and stack_re1 both do. The flags set here decide whether the mouse handlers act.
        /// </summary>
        private void set_undo_redo_button()
        {
            int zerokyo = 0;
            if (this.undo_db.Count > zerokyo && this.stack_un1.Count > 0)
            {
                this.picturebox_undo_enable = true;
                this.pictureBox_undo.Image = ((Image)(dravalio.schoolmaster.edjindo2_form.Properties.Resources.blue17_back));
            }
            else
            {
                this.picturebox_undo_enable = false;
                this.pictureBox_undo.Image = ((Image)(dravalio.schoolmaster.edjindo2_form.Properties.Resources.blue17_back_b7));
            }

            if (this.redo_db.Count > 0 && this.stack_re1.Count > 0)
            {
                this.picturebox_redo_enable = true;
                this.pictureBox_redo.Image = ((Image)(dravalio.schoolmaster.edjindo2_form.Properties.Resources.blue17_next));
            }
            else
            {
                this.picturebox_redo_enable = false;
                this.pictureBox_redo.Image = ((Image)(dravalio.schoolmaster.edjindo2_form.Properties.Resources.blue17_next_b7));
            }
        }
        /// <summary>
        /// Saves pending grid edits before the files are swapped. It calls re_select_cells(false),
        /// whereas set_form_pre_redo calls it with true.
        /// </summary>
        private void set_form_pre_undo()
        {
            //현재 data를 저장
            this.save_db();
            re_select_cells(false); 
        }
        private void set_form_pre_redo()
        {
            //현재 data를 저장
            this.save_db();
            re_select_cells(true); 
        }
        /// <summary>
        /// Pops stack_un3, stack_un2 and stack_un1 in that order. Each undo therefore needs one
        /// entry on each stack, pushed together with its snapshot.
        /// </summary>
        private void set_form_after_undo()
        {
            //학기 세팅은 여러개이다.. stack을 만드는 동시에 combo box검사하면 됨.

            string hak = this.stack_un3.Pop();
            // The radio button is changed only when the stored value differs, so a matching state
            // triggers no extra change.
            if(this.get_hakgi() != hak)
            {
                if (hak == "1")
                {
                    this.radioButton_hak1.Checked = true;
                }
                else
                {
                    this.radioButton_hak2.Checked = true;
                }
            }

            int get_oldcombo = this.stack_un2.Pop();
            if (this.comboBox1.SelectedIndex != get_oldcombo)
            {
                this.comboBox1.SelectedIndex = get_oldcombo;
            }
            // Reloads after the radio button and combo index are restored, so the grid shows the
            // restored files for that choice.
            load_data();
            this.dataGridView1.ClearSelection();

            string selectsno = this.stack_un1.Pop();
            // The selection string has the form rowStart-rowEnd-colStart-colEnd-firstVisibleRow.
            // For example, "3-5-2-4-0" selects rows 3 to 5 and columns 2 to 4 in ordinary rows,
            // then scrolls to row 0. With fewer than five parts, nothing is reselected.
            string[] selectsnoarr = selectsno.Split(new char[] { '-' });
            if (selectsnoarr.Length >= 5)
            {
                int a = int.Parse(selectsnoarr[0]);
                int b = int.Parse(selectsnoarr[1]);
                int d = int.Parse(selectsnoarr[2]);
                int e = int.Parse(selectsnoarr[3]);

                try
                {
                    for (int aa = a; aa <= b; aa++)
                    {
                        if (is_hjg(aa) == "")
                        {
                            for (int dd = d; dd <= e; dd++)
                            {
                                // Cells that no longer exist after the reload are skipped without
                                // stopping the rest of the selection.
                                try
                                {
                                    this.dataGridView1.Rows[aa].Cells[dd].Selected = true;
                                }
                                catch { };
                            }
                        }
                    }
                }
                catch { };
                try
                {
                    this.dataGridView1.FirstDisplayedScrollingRowIndex = int.Parse(selectsnoarr[4]);
                }
                catch { };
            }

            this.data_changed = true;
            this.do_setchasi = true;
            this.data_changed_timesave = true;
            this.set_tonghap_sisu();
        }
        /// <summary>
        /// Same restore sequence as set_form_after_undo, but it pops from stack_re3, stack_re2 and
        /// stack_re1.
        /// </summary>
        private void set_form_after_redo()
        {
            string hak = this.stack_re3.Pop();
            if (this.get_hakgi() != hak)
            {
                if (hak == "1")
                {
                    this.radioButton_hak1.Checked = true;
                }
                else
                {
                    this.radioButton_hak2.Checked = true;
                }
            }

            int get_oldcombo = this.stack_re2.Pop();
            if (this.comboBox1.SelectedIndex != get_oldcombo)
            {
                this.comboBox1.SelectedIndex = get_oldcombo;
            }
            load_data();
            this.dataGridView1.ClearSelection();

            
            string selectsno = this.stack_re1.Pop();
            string[] selectsnoarr = selectsno.Split(new char[] { '-' });
            if (selectsnoarr.Length >= 5)
            {
                int a = int.Parse(selectsnoarr[0]);
                int b = int.Parse(selectsnoarr[1]);
                int d = int.Parse(selectsnoarr[2]);
                int e = int.Parse(selectsnoarr[3]);

                try
                {
                    for (int aa = a; aa <= b; aa++)
                    {
                        if (is_hjg(aa) == "")
                        {
                            for (int dd = d; dd <= e; dd++)
                            {
                                try
                                {
                                    this.dataGridView1.Rows[aa].Cells[dd].Selected = true;
                                }
                                catch { };
                            }
                        }
                    }
                }
                catch { };
                try
                {
                    this.dataGridView1.FirstDisplayedScrollingRowIndex = int.Parse(selectsnoarr[4]);
                }
                catch { };
            }

            this.data_changed = true;
            this.do_setchasi = true;
            this.data_changed_timesave = true;
            this.set_tonghap_sisu();
        }

        /// <summary>
        /// Shows the pressed image, but only when the last button refresh enabled undo.
        /// </summary>
        private void pictureBox_undo_MouseDown(object sender, MouseEventArgs e)
        {
            if (this.picturebox_undo_enable)
            {
                this.pictureBox_undo.Image = ((Image)(dravalio.schoolmaster.edjindo2_form.Properties.Resources.blue17_back_c));
            }

        }
        /// <summary>
        /// Refreshes the enabled state first, so the hover image appears only when undo is
        /// possible.
        /// </summary>
        private void pictureBox_undo_MouseEnter(object sender, EventArgs e)
        {
            set_undo_redo_button();

            if (this.picturebox_undo_enable)
            {
                this.pictureBox_undo.Image = ((Image)(dravalio.schoolmaster.edjindo2_form.Properties.Resources.blue17_back_m));
            }
        }
        /// <summary>
        /// Runs the undo on release, using the flag from the last refresh, then redraws both
        /// buttons for the new history.
        /// </summary>
        private void pictureBox_undo_MouseUp(object sender, MouseEventArgs e)
        {
            if (this.picturebox_undo_enable)
            {
                this.do_undo();
            }

            set_undo_redo_button();
        }
        /// <summary>
        /// Returns the images to their normal or disabled look.
        /// </summary>
        private void pictureBox_undo_MouseLeave(object sender, EventArgs e)
        {
            set_undo_redo_button();
        }
        /// <summary>
        /// Shows the pressed redo image only when redo is enabled.
        /// </summary>
        private void pictureBox_redo_MouseDown(object sender, MouseEventArgs e)
        {
            if (this.picturebox_redo_enable)
            {
                this.pictureBox_redo.Image = ((Image)(dravalio.schoolmaster.edjindo2_form.Properties.Resources.blue17_next_c));
            }
        }
    }
}
