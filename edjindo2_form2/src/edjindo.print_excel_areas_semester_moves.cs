/*
 * Handles exporting the 창 progress table to Excel, filtering it by area through a working table
 * 창y, moving or copying selected rows between the semester databases sj1.mdb and sj2.mdb, and
 * splitting or merging lessons in the grid. Area filtering follows a fixed cycle: a comboBox2
 * selection rebuilds 창y from that area's rows in 창, the grid then works on 창y, and
 * save_selected_yungyuk writes 창y back by first making the area's row count in 창 match 창y and then
 * copying the fields row by row. Excel export runs in two steps: save_excel_file builds the
 * workbook and records save_excelfilename and save_currentdir, and button_excel_Click later copies
 * that file to a path the user picks. The database work opens OleDb connections on relative file
 * names, so Environment.CurrentDirectory is restored after each save dialog. The split and merge
 * actions copy each file in backup_file_arr into bin/ before changing data, and record an undo
 * step only when the edit reports success.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Data.OleDb;

using dravalio.schoolmaster.kjuclass;

namespace dravalio.schoolmaster.edjindo2_form2
{
    public partial class edjindo
    {
        private void 양식2날짜별ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Passing false to save_sjindo is the only thing this menu item does.
            save_sjindo(false);
        }

        private void button_print_MouseUp(object sender, MouseEventArgs e)
        {
            // The hwp folder is created relative to the current directory before any print choice
            // from the menu can use it.
            if (!Directory.Exists("hwp")) Directory.CreateDirectory("hwp");

            // The menu opens 7 pixels right of and 15 pixels above the release point, in the
            // button's own coordinates.
            Point pp = new Point(e.X + 7, e.Y - 15);

            contextMenuStrip4.Show(button_print, pp);
        }

        private void button_excel_Click(object sender, EventArgs e)
        {
            if (!Directory.Exists("excel")) Directory.CreateDirectory("excel");

            bool setok = false;

            // The pop_excelall dialog is given only the grade; the code below relies on the
            // save_excelfilename and save_currentdir fields, which save_excel_file fills in when
            // it builds the workbook.
            edjindo2_form_changche.pop_excelall f = new edjindo2_form_changche.pop_excelall(ayear);
            f.Owner = this;
            if (f.ShowDialog() == DialogResult.OK) setok = true;
            f.Dispose();

            // A cancelled or closed dialog ends the handler here, so setok is always true in the
            // block below.
            if (setok == false) return;

            if (setok)
            {
                // excel파일로 저장
                SaveFileDialog sfd = new SaveFileDialog();
                sfd.Title = "진도표 엑셀파일로 저장하기";
				sfd.FileName = Path.GetFileName(save_excelfilename);
				sfd.Filter = "엑셀파일 (*.xlsx)|*.xlsx";
                if (sfd.ShowDialog() == DialogResult.OK)
                {
                    // Deleting the target first and then copying with overwrite set replaces any
                    // file the user chose to overwrite.
                    if (File.Exists(sfd.FileName)) File.Delete(sfd.FileName);
                    File.Copy(save_excelfilename, sfd.FileName, true);

                    string excel_path = Path.GetDirectoryName(sfd.FileName);

                    // The save dialog can change the process's current directory, and later
                    // relative paths such as excel, bin and sj1.mdb depend on it, so the directory
                    // recorded by save_excel_file is put back before anything else runs.
                    Environment.CurrentDirectory = save_currentdir;
                    Form1 f5 = new Form1(2, true, "진도표를 엑셀파일로 저장했습니다.", "닫기", "폴더열기", "취소", Form1.poptext_aligion.text_right);
                    f5.kju_margin_x = 20;
                    f5.kju_image_view = true;
                    f5.kju_image_size = new Size(40, 40);
                    f5.kju_image = Form1.image_selection.save;
                    f5.kju_Parent_location = this.TopLevelControl.Location;
                    f5.kju_Parent_size = this.TopLevelControl.Size;
                    f5.kju_X_move = -10;
					DialogResult dr_popup2 = f5.ShowDialog();
					// A DialogResult.No from the message box opens the folder that holds the saved
					// workbook in Explorer; any other result just closes it.
					if (dr_popup2 == DialogResult.No)
                    {
                        System.Diagnostics.Process.Start("explorer.exe", excel_path);
                    }
                    f5.Dispose();
                }
                else
                {
                    // The current directory is restored on cancel as well, for the same reason as
                    // on the save path.
                    Environment.CurrentDirectory = save_currentdir;
                }

            }
        }

        /// <summary>
        /// Builds the list of area codes for the export and calls save_excel_file without asking
        /// the user for a target path.
        /// </summary>
        public void save_excel_popup(bool yuyuk)
        {
            List<string> sub = new List<string>();
            if (yuyuk)
            {
                // Grades "1" and "2" get three area codes; every other grade gets four, with "봉"
                // added before "진".
                if (ayear == "1" || ayear == "2")
                {
                    sub.Add("자"); sub.Add("동"); sub.Add("진");
                }
                else
                {
                    sub.Add("자"); sub.Add("동"); sub.Add("봉"); sub.Add("진");
                }
            }
            else
            {
                // When yuyuk is false the whole table is exported under the single code "창".
                sub.Add("창");
            }
            save_excel_file(sub, yuyuk, false);
        }

        /// <summary>
        /// Builds the semester's Excel progress chart in the excel folder and, when openfile is
        /// true, also offers to copy it to a path the user chooses.
        /// </summary>
        public void save_excel_file(List<string> sub, bool yungyuk, bool openfile)
        {
            Cursor.Current = Cursors.WaitCursor;

            // Unsaved edits are written to the database, and set_jucha2 runs on "창", before the
            // export so that the workbook reflects what is on screen.
            if (jucha_changed || data_changed)
            {
                save_db();
                set_jucha_aweekt2.Class1.set_jucha2("창", "");
            }

            int hak = 1;
            if (radioButton_hak2.Checked) hak = 2;

            exc_jindo.Form1 f3 = new exc_jindo.Form1(1);
            string cur = Environment.CurrentDirectory;
            string sample_path = cur + @"/excel/sampexl.xlsx";
            // The output name comes from grade and semester; for example ayear "3" with the second
            // semester gives excel/3학년_2학기_창체진도표.xlsx under the current directory.
            string save_excelpath = cur + @"/excel/" + ayear +  @"학년_" + hak.ToString() + @"학기_창체진도표.xlsx";
            // Both fields are stored so that button_excel_Click can find this file and restore the
            // directory after its own save dialog.
            save_excelfilename = save_excelpath;
            save_currentdir = cur;

            f3.save_jindo_excel(sub, hak, yungyuk, ayear);
            f3.Dispose();

            // The workbook is a copy of excel/sampexl.xlsx taken after save_jindo_excel has run,
            // so whatever that call leaves in the sample file is what gets saved.
            if (File.Exists(save_excelpath)) File.Delete(save_excelpath);
            File.Copy(sample_path, save_excelpath, true);

            Cursor.Current = Cursors.Default;

            if (openfile)
            {
                // excel파일로 저장
                SaveFileDialog sfd = new SaveFileDialog();
                sfd.Title = "진도표 엑셀파일로 저장하기";
                sfd.FileName = Path.GetFileName(save_excelpath);
                sfd.Filter = "엑셀파일 (*.xlsx)|*.xlsx";
                if (sfd.ShowDialog() == DialogResult.OK)
                {
                    if (File.Exists(sfd.FileName)) File.Delete(sfd.FileName);
                    File.Copy(save_excelpath, sfd.FileName, true);

                    show_popup_message("진도표를 엑셀파일로 저장했습니다.", default(Form1.image_selection));
                }
                // Restoring cur undoes any change the save dialog made to the current directory,
                // whether the user saved or cancelled.
                Environment.CurrentDirectory = cur;
            }
        }

        /// <summary>
        /// Switches the grid between the whole table and one area.
        /// </summary>
        private void comboBox2_SelectedIndexChanged(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            selected_yungyuk = comboBox2.Text;

            // "전체" makes the grid work on 창 directly and leaves comboBox_ex free to choose; any
            // other area makes it work on the 창y copy, with comboBox_ex locked to the same area
            // text.
            if (comboBox2.Text == "전체")
            {
                selected_subj = "창";
                comboBox_ex.Enabled = true;
            }
            else
            {
                selected_subj = "창y";
                comboBox_ex.Text = comboBox2.Text;
                comboBox_ex.Enabled = false;
            }

			// The reload is skipped while stok is false, so the subject and combo box settings
			// above still change but no database work happens.
			if (stok)
			{
				set_datagridview_yungyuk_item();
				// 창y has to be rebuilt before load_data, because load_data reads the table named
				// by selected_subj.
				copy_selected_yungyuk();

				load_data();

				set_sample_color();
				set_toolstrip_label();
			}

			Cursor.Current = Cursors.Default;
            dataGridView1.Focus();
        }

        /// <summary>
        /// Rebuilds the 창y working table from the area chosen in comboBox2 on a connection of its
        /// own; nothing happens for "전체".
        /// </summary>
        private void copy_selected_yungyuk()
        {
            if (comboBox2.Text == "전체") return;
            OleDbConnection Conn = new OleDbConnection(ConStr1);
            Conn.Open();
            copy_selected_yungyuk(Conn);
            Conn.Close();
        }

        /// <summary>
        /// Drops and recreates 창y as a copy of the rows in 창 whose sgs equals the chosen area, then
        /// renumbers sno from 1 in order.
        /// </summary>
        private void copy_selected_yungyuk(OleDbConnection Conn)
        {
            if (comboBox2.Text == "전체") return;
            //기존테이블 삭제
            try { OleDbCommand cmd = new OleDbCommand("drop table 창y", Conn); cmd.ExecuteNonQuery(); } catch { }

            int re = 0;
            try
            {
                // SELECT INTO creates 창y with the columns of 창 and, through ExecuteNonQuery,
                // reports how many rows it copied; a failure is ignored and leaves re at 0.
                OleDbCommand cmd = new OleDbCommand("select * into 창y from 창 where sgs = ? order by sno", Conn);
                cmd.Parameters.AddWithValue("?", comboBox2.Text);
                re = cmd.ExecuteNonQuery();
            }
            catch (Exception e1)
            {
            }

            //테이블복사 실패하였으면
            try
            {
                // When nothing was copied, a single row with sno 1 and the area in sgs is
                // inserted, so the grid has at least one row for that area.
                if (re == 0) //테이블복사 실패하였으면
                {

                    OleDbCommand cmd = new OleDbCommand("insert into 창y (sno, sgs) values(1, ?)", Conn);
                    cmd.Parameters.AddWithValue("?", comboBox2.Text);
                    cmd.ExecuteNonQuery();
                }
            }
            catch (Exception e1) { }

            //일단 순번 다시 넣어주기
            OleDbCommand cmd2 = new OleDbCommand("Select sno2 From 창y order by sno", Conn);
            OleDbDataReader re2 = cmd2.ExecuteReader();
            int sno = 1;
            while (re2.Read())
            {
                // Renumbering keeps the original order but closes gaps; for example rows with sno
                // 4, 9 and 12 become 1, 2 and 3, each row found by its sno2.
                OleDbCommand cmd3 = new OleDbCommand("update 창y set sno = " + sno.ToString() + " where sno2 = " + re2[0].ToString(), Conn);
                cmd3.ExecuteNonQuery();
                sno++;
            }
            re2.Close();
        }

        /// <summary>
        /// Writes the edited 창y rows back into 창 for the area held in selected_yungyuk on a
        /// connection of its own; nothing happens for "전체".
        /// </summary>
        private void save_selected_yungyuk(bool set_sgno)
        {
            if (selected_yungyuk == "전체") return;
            OleDbConnection Conn = new OleDbConnection(ConStr1);
            Conn.Open();
            save_selected_yungyuk(set_sgno, Conn);
            Conn.Close();
        }

        /// <summary>
        /// Makes the area's row count in 창 equal the row count of 창y, then copies 17 fields from
        /// each 창y row onto the matching area row in sno order, and runs set_jucha on the same
        /// connection when set_sgno is true.
        /// </summary>
        private void save_selected_yungyuk(bool set_sgno, OleDbConnection Conn)
        {
            if (selected_yungyuk == "전체") return;
            OleDbCommand cmd1 = new OleDbCommand("Select count(sno) From 창 Where sgs = ?", Conn);
            cmd1.Parameters.AddWithValue("?", selected_yungyuk);
            // area_count is how many rows 창 holds for this area now, and copy_count is how many
            // the edited 창y holds.
            int area_count = (int)(cmd1.ExecuteScalar());
            OleDbCommand cmd2 = new OleDbCommand("Select count(sno) From 창y", Conn);
            int copy_count = (int)(cmd2.ExecuteScalar());

            OleDbCommand cmd3;
            OleDbCommand cmd4;
            OleDbDataReader re3;
            OleDbDataReader re4;
            OleDbCommand cmd5;

            if (copy_count > area_count)
            {
                OleDbCommand cmd = new OleDbCommand("Select count(sno) From 창", Conn);
                // New rows are numbered from the total row count of 창 plus one; for example with
                // 40 rows in 창, 10 in the area and 12 in 창y, two rows get sno 41 and 42.
                int new_sno = (int)cmd.ExecuteScalar() + 1;
                int add_count = copy_count - area_count;

                for (int i = 0; i < add_count; i++)
                {
                    OleDbCommand cmd11 = new OleDbCommand("insert into 창 (sno, sgs) values(" + new_sno.ToString() + ", ?)", Conn);
                    cmd11.Parameters.AddWithValue("?", selected_yungyuk);
                    cmd11.ExecuteNonQuery();
                    new_sno++;
                }
            }
            else if (copy_count < area_count)
            {
                cmd3 = new OleDbCommand("Select sno From 창 order by sno", Conn);
                re3 = cmd3.ExecuteReader();
                // Every row of 창 is first moved to sno 5000 and up in the same order, so that the
                // later renumbering from 1 cannot land on a sno that a row still holds.
                int next_sno = 5000;
                while (re3.Read())
                {
                    OleDbCommand cmd11 = new OleDbCommand("update 창 set sno = " + next_sno.ToString() + " where sno = " + re3.GetInt32(0).ToString(), Conn);
                    cmd11.ExecuteNonQuery();
                    next_sno++;
                }
                re3.Close();

                List<int> sno = new List<int>();
                cmd4 = new OleDbCommand("Select sno From 창 Where sgs = ? order by sno", Conn);
                cmd4.Parameters.AddWithValue("?", selected_yungyuk);
                re4 = cmd4.ExecuteReader();
                while (re4.Read())
                {
                    sno.Add(re4.GetInt32(0));
                }
                re4.Close();
                // After the reverse the list runs from the highest sno down. The loop therefore
                // removes the last area_count - copy_count rows of the area, for example the last
                // 3 when the area has 10 rows and 창y has 7.
                sno.Reverse();
                for (int i = 0; i < area_count - copy_count; i++)
                {
                    cmd5 = new OleDbCommand("delete from 창 where sno = " + sno[i].ToString(), Conn);
                    cmd5.ExecuteNonQuery();
                }

                // After the deletions the whole table is numbered from 1 again in its current
                // order, with each row found by its sno2.
                cmd3 = new OleDbCommand("Select sno2 From 창 order by sno", Conn);
                re3 = cmd3.ExecuteReader();
                next_sno = 1;
                while (re3.Read())
                {
                    OleDbCommand cmd11 = new OleDbCommand("update 창 set sno = " + next_sno.ToString() + " where sno2 = " + re3.GetInt32(0).ToString(), Conn);
                    cmd11.ExecuteNonQuery();
                    next_sno++;
                }
                re3.Close();
            }

            // The area's rows are listed by sno2 in sno order, so that position seq in this list
            // pairs with the seq-th row of 창y read in sno order below.
            List<int> sno2 = new List<int>();
            OleDbCommand cmd6 = new OleDbCommand("Select sno2 From 창 Where sgs = ? order by sno", Conn);
            cmd6.Parameters.AddWithValue("?", selected_yungyuk);
            OleDbDataReader re5 = cmd6.ExecuteReader();
            while (re5.Read())
            {
                sno2.Add(re5.GetInt32(0));
            }
            re5.Close();

            int seq = 0;
            OleDbCommand cmd7 = new OleDbCommand("Select sdan, ssub, scs, sct, sgs, sgt, sjun, stjun, sil, sgno, aweekt, sp_t, sp1, sp2, sp3, ayoung, h From 창y order by sno", Conn);

            OleDbDataReader reader = cmd7.ExecuteReader();
            while (reader.Read())
            {
                // The first 17 placeholders take the 17 selected columns of 창y in the same order,
                // each passed as a string, and the last takes the sno2 of the target row in 창.
                OleDbCommand cmd11 = new OleDbCommand("update 창 set sdan = ?, ssub = ?, scs = ?, sct = ?, sgs= ?, sgt = ?, sjun = ?, stjun = ?, sil = ?, sgno = ?" +
                    ", aweekt = ?, sp_t = ?, sp1 = ?, sp2 = ?, sp3 = ?, ayoung = ?, h = ? where sno2 = ?", Conn);
                for (int k = 0; k < 17; k++) cmd11.Parameters.AddWithValue("?", reader[k].ToString());
                cmd11.Parameters.AddWithValue("?", sno2[seq]);
                cmd11.ExecuteNonQuery();
                seq++;
            }
            reader.Close();

            if (set_sgno)
            {
                this.set_jucha(Conn);
            }
        }

        private void set_datagridview_yungyuk_item()
        {
		}

        /// <summary>
        /// Maps an area name to a position from 0 to 3; "전체", both 자율 names and any unknown text
        /// give 0.
        /// </summary>
        private int get_yungyuk_index(string yungyuk)
        {
            if (yungyuk == "전체") return 0;
            else if (yungyuk == "자율활동") return 0;
            else if (yungyuk == "자율⋅자치활동") return 0;
            else if (yungyuk == "동아리활동") return 1;
            else if (yungyuk == "봉사활동") return 2;
            else if (yungyuk == "진로활동") return 3;
            return 0;
        }

        /// <summary>
        /// Opens the editor on the semester chosen by the radio buttons and, when it reports
        /// Ee_reload, reloads the grid and marks the data as changed so that the save button
        /// becomes active.
        /// </summary>
        private void button5_Click(object sender, EventArgs e)
        {
            string hak = "1";
            if (radioButton_hak2.Checked) { hak = "2"; }

            edit_hangsasubjform.Form1 f = new edit_hangsasubjform.Form1(hak, true, ayear);
            f.Selectsubj = "창체";
            f.ShowDialog();
            if (f.Ee_reload)
            {
                this.load_data();

                data_changed = true;
                button_save.Enabled = true;
                data_changed_timesave = true;
            }
            f.Dispose();
        }

        /// <summary>
        /// Moves the selected rows to the other semester; a menu text starting with "1" sends them
        /// to the first semester, and any other text sends them to the second.
        /// </summary>
        private void 다른학기로보내기ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;

            re_select_cells(true);
            backup_temp();
            if (((ToolStripMenuItem)sender).Text[0].ToString() == "1") send_to_1hak(selected_subj, false);
            else send_to_2hak(selected_subj, false);

            // Only the move path reloads the grid, because a move can delete rows from a
            // semester's table.
            re_load_data();

            set_dell_rowbutton();
            data_changed = true;
            data_changed_timesave = true;

            set_sample_color();
            set_toolstrip_label();
            this.set_haldongsisu();

            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Copies the selected rows to the other semester in the same way, but with copyok set, so
        /// no source rows are deleted and the grid is not reloaded.
        /// </summary>
        private void 다른학기로복사하기ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;

            re_select_cells(true);
            backup_temp();
            if (((ToolStripMenuItem)sender).Text[0].ToString() == "1") send_to_1hak(selected_subj, true);
            else send_to_2hak(selected_subj, true);

            set_dell_rowbutton();
            data_changed = true;
            data_changed_timesave = true;

            set_sample_color();
            set_toolstrip_label();
            this.set_haldongsisu();

            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Reads the selected rows from sj2.mdb and inserts them into 창 in sj1.mdb, deleting the
        /// source rows when copyok is false.
        /// </summary>
        private void send_to_1hak(string subjj, bool copyok)
        {
            // A row can appear once per selected cell, so row indexes are collected without
            // repeats and then sorted into grid order.
            List<int> rows = new List<int>(dataGridView1.SelectedCells.Count);
            for (int i = 0; i < dataGridView1.SelectedCells.Count; ++i)
            {
                int n = dataGridView1.SelectedCells[i].RowIndex;
                if (rows.Contains(n) == false)
                {
                    rows.Add(n);
                }
            }
            rows.Sort();

            List<string> sno2s = new List<string>(dataGridView1.SelectedCells.Count);
            foreach (int j in rows)
            {
                // When moving, rows whose sno2 cell is painted LightCyan are left out; when
                // copying, every selected row is taken.
                if (copyok || dataGridView1["Column_sno2", j].Style.BackColor != Color.LightCyan)
                {
                    sno2s.Add(dataGridView1["Column_sno2", j].FormattedValue.ToString());
                }
            }

            string ndon1 = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=sj1.mdb";
            string ndon2 = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=sj2.mdb";
            OleDbConnection Conn1d = new OleDbConnection(ndon1); Conn1d.Open();
            OleDbConnection Conn2d = new OleDbConnection(ndon2); Conn2d.Open();

            // Inserted rows are numbered from 7000 upward, one per row read.
            int new_sno = 7000;
            for (int i = 0; i < sno2s.Count; ++i)
            {
                OleDbCommand cmd2 = new OleDbCommand("Select sdan, ssub, scs, sct, sgs, sgt, sjun, stjun, sil, sgno, aweekt, ayoung, sp_t, sp1, sp2, sp3, sp_i, h From 창 Where sno2 = " + sno2s[i], Conn2d);
                OleDbDataReader reader2 = cmd2.ExecuteReader();
                while (reader2.Read())
                {
                    OleDbCommand cmd3 = new OleDbCommand("insert into 창 ( sno, sdan, ssub, scs, sct, sgs, sgt, sjun, stjun, sil, ayoung, sp_t, sp2, sp3, h) values(" +
                        new_sno.ToString() + ", ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?)", Conn1d);
                    // These reader positions match the 14 placeholders in order: sdan through sil,
                    // then ayoung, sp_t, sp2, sp3 and h, so sgno, aweekt, sp1 and sp_i are not
                    // carried to the target.
                    foreach (int k in new int[] { 0, 1, 2, 3, 4, 5, 6, 7, 8, 11, 12, 14, 15, 17 })
                        cmd3.Parameters.AddWithValue("?", reader2[k].ToString());
                    cmd3.ExecuteNonQuery();
                    new_sno++;

                    // A moved row is deleted from the source only when both sp_i and sp1 are
                    // empty; otherwise it is inserted in the target and also stays where it was.
                    if (copyok == false && reader2[16].ToString() == "" && reader2[13].ToString() == "")
                    {
                        OleDbCommand cmd4 = new OleDbCommand("delete from 창 where sno2 = " + sno2s[i], Conn2d);
                        cmd4.ExecuteNonQuery();
                    }
                }
                reader2.Close();
            }

            OleDbConnection Connyd = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=year_table.mdb");
            Connyd.Open();
            apply_alldata.Form1 f99 = new apply_alldata.Form1("1");
            // Both semesters are passed through set_jucha_jindo_new_subj with year_table.mdb after
            // the transfer, since one semester gained rows and the other may have lost some.
            f99.set_jucha_jindo_new_subj("1", "창", Connyd, Conn1d);
            f99.set_jucha_jindo_new_subj("2", "창", Connyd, Conn2d);
            f99.Dispose();
            Connyd.Close();
            Conn1d.Close();
            Conn2d.Close();
        }

        /// <summary>
        /// Mirrors send_to_1hak with the direction reversed: rows are read from sj1.mdb and
        /// inserted into sj2.mdb, with the same column mapping, numbering from 7000 and rule for
        /// deleting the source.
        /// </summary>
        private void send_to_2hak(string subjj, bool copyok)
        {
            List<int> rows = new List<int>(dataGridView1.SelectedCells.Count);
            for (int i = 0; i < dataGridView1.SelectedCells.Count; ++i)
            {
                int n = dataGridView1.SelectedCells[i].RowIndex;
                if (rows.Contains(n) == false)
                {
                    rows.Add(n);
                }
            }
            rows.Sort();

            List<string> sno2s = new List<string>(dataGridView1.SelectedCells.Count);
            foreach (int j in rows)
            {
                if (copyok || dataGridView1["Column_sno2", j].Style.BackColor != Color.LightCyan)
                {
                    sno2s.Add(dataGridView1["Column_sno2", j].FormattedValue.ToString());
                }
            }

            string ndon1 = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=sj1.mdb";
            string ndon2 = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=sj2.mdb";
            OleDbConnection Conn1d = new OleDbConnection(ndon1); Conn1d.Open();
            OleDbConnection Conn2d = new OleDbConnection(ndon2); Conn2d.Open();

            int new_sno = 7000;
            for (int i = 0; i < sno2s.Count; ++i)
            {
                OleDbCommand cmd2 = new OleDbCommand("Select sdan, ssub, scs, sct, sgs, sgt, sjun, stjun, sil, sgno, aweekt, ayoung, sp_t, sp1, sp2, sp3, sp_i, h From 창 Where sno2 = " + sno2s[i], Conn1d);
                OleDbDataReader reader2 = cmd2.ExecuteReader();
                while (reader2.Read())
                {
                    OleDbCommand cmd3 = new OleDbCommand("insert into 창 ( sno, sdan, ssub, scs, sct, sgs, sgt, sjun, stjun, sil, ayoung, sp_t, sp2, sp3, h) values(" +
                        new_sno.ToString() + ", ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?)", Conn2d);
                    foreach (int k in new int[] { 0, 1, 2, 3, 4, 5, 6, 7, 8, 11, 12, 14, 15, 17 })
                        cmd3.Parameters.AddWithValue("?", reader2[k].ToString());
                    cmd3.ExecuteNonQuery();
                    new_sno++;

                    if (copyok == false && reader2[16].ToString() == "" && reader2[13].ToString() == "")
                    {
                        OleDbCommand cmd4 = new OleDbCommand("delete from 창 where sno2 = " + sno2s[i], Conn1d);
                        cmd4.ExecuteNonQuery();
                    }
                }
                reader2.Close();
            }

            OleDbConnection Connyd = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=year_table.mdb");
            Connyd.Open();
            apply_alldata.Form1 f99 = new apply_alldata.Form1("1");
            f99.set_jucha_jindo_new_subj("1", "창", Connyd, Conn1d);
            f99.set_jucha_jindo_new_subj("2", "창", Connyd, Conn2d);
            f99.Dispose();
            Connyd.Close();
            Conn1d.Close();
            Conn2d.Close();
        }

        /// <summary>
        /// Splits the lesson on the first selected cell's row for the semester chosen by the radio
        /// buttons, after copying each file in backup_file_arr into bin/.
        /// </summary>
        private void 차시늘리기ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!Directory.Exists("bin")) Directory.CreateDirectory("bin");
            foreach (string file in backup_file_arr) File.Copy(file, @"bin/" + file, true);

            string hak = "1";
            if (radioButton_hak2.Checked) { hak = "2"; }

            // This reads SelectedCells[0] without checking the count, unlike the merge handlers
            // below.
            int row = dataGridView1.SelectedCells[0].RowIndex;
            bool ok = twomake_selected_jindo(selected_subj, row, true, hak);
            if (ok) this.re_select_cells(true);
            if (ok) this.backup_db_undoredo2();
        }

        /// <summary>
        /// Merges two selected lessons; rows for which is_hjg returns a non-empty value are
        /// skipped, and only the first two remaining rows in grid order are merged, even if more
        /// are selected.
        /// </summary>
        private void 선택한차시합치기감축ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (dataGridView1.SelectedCells.Count == 0) return;
            List<int> rows = new List<int>();
            DataGridViewSelectedCellCollection cells = dataGridView1.SelectedCells;
            for (int i = 0; i < cells.Count; ++i)
            {
                int row = cells[i].RowIndex;
                if (rows.Contains(row) == false)
                {
                    if (is_hjg(row) == "")
                        rows.Add(row);
                }
            }

            rows.Sort();
            if (rows.Count >= 2)
            {
                if (!Directory.Exists("bin")) Directory.CreateDirectory("bin");
                foreach (string file in backup_file_arr) File.Copy(file, @"bin/" + file, true);

                // This merge takes its semester from get_hakgi, while the neighbour-merge handlers
                // read the radio buttons directly.
                bool ok = hapchigi_selected_jindo(selected_subj, rows[0], rows[1], true, 200, get_hakgi());
                if (ok) this.re_select_cells(true);
                if (ok) this.backup_db_undoredo2();
            }
        }

        private void 이전차시와합치기ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (dataGridView1.SelectedCells.Count == 0) return;

            string hak = "1";
            if (radioButton_hak2.Checked) { hak = "2"; }

            int row = dataGridView1.SelectedCells[0].RowIndex;
            // fix_index_except_fixchasi_up looks for a mergeable row starting at the row above and
            // returns -1 when there is none, which ends the handler with a message before any
            // backup is made.
            int prev_row = fix_index_except_fixchasi_up(row - 1);
            if (prev_row == -1)
            {
                show_popup_message("합칠 수 있는 이전 차시가 존재하지 않습니다.", Form1.image_selection.star);
                return;
            }

            if (!Directory.Exists("bin")) Directory.CreateDirectory("bin");
            foreach (string file in backup_file_arr) File.Copy(file, @"bin/" + file, true);

            bool ok = hapchigi_selected_jindo(selected_subj, prev_row, row, true, 200, hak);
            if (ok) this.re_select_cells(true);
            if (ok) this.backup_db_undoredo2();
        }

        private void 다음차시와합치기ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (dataGridView1.SelectedCells.Count == 0) return;

            string hak = "1";
            if (radioButton_hak2.Checked) { hak = "2"; }

            int row = dataGridView1.SelectedCells[0].RowIndex;
            // The search runs downward from the row below; -1 means there is no row to merge with.
            int next_row = fix_index_except_fixchasi_down(row + 1);
            if (next_row == -1)
            {
                show_popup_message("합칠 수 있는 다음 차시가 존재하지 않습니다.", Form1.image_selection.star);
                return;
            }

            if (!Directory.Exists("bin")) Directory.CreateDirectory("bin");
            foreach (string file in backup_file_arr) File.Copy(file, @"bin/" + file, true);

            bool ok = hapchigi_selected_jindo(selected_subj, row, next_row, true, 200, hak);
            if (ok) this.re_select_cells(true);
            if (ok) this.backup_db_undoredo2();
        }

        /// <summary>
        /// Returns the row where a run of numbered parts of one lesson ends, starting from the
        /// first selected row; with no selection it returns 0.
        /// </summary>
        private int conv_conmaxchais(bool ismakedouble, bool prehap)
        {
            if (dataGridView1.SelectedCells.Count == 0) return 0;
            int ad2 = -2;
            // The offset turns the first row that breaks the run into a result: -1 gives the last
            // row of the run when ismakedouble is true, and -2 gives the row before that
            // otherwise.
            if (ismakedouble) ad2 = -1;

            int i1 = dataGridView1.SelectedCells[0].RowIndex;
            int rmax = dataGridView1.RowCount;
            string j1 = dataGridView1["Column1", i1].FormattedValue.ToString();

            string re1 = smhamsu.Class1.get_continue_nae_chasi(dataGridView1["Column2", i1].FormattedValue.ToString());
            // "0" means the selected row's Column2 text is not a numbered part, and the result is
            // the selected row itself, or the row above it when prehap is true.
            if (re1 == "0")
            {
                if (prehap) return i1 - 1;
                else return i1;
            }

            // Any other result holds the lesson text and its current part number joined by 'ロ'.
            string[] sp1 = re1.Split('ロ');
            string nae = sp1[0];
            int cha = int.Parse(sp1[1]);
            int sor = -1;
            for (int i = i1; i < rmax; ++i)
            {
                // Each row is expected to read the lesson text, a space and the next number
                // between dashes; for example with i1 = 5 and part 2, rows 5 to 7 reading "-2-",
                // "-3-" and "-4-" with row 8 different give 7 when ismakedouble is true and 6
                // otherwise.
                string s2 = nae + " -" + cha.ToString() + "-";
                if (dataGridView1["Column2", i].FormattedValue.ToString() != s2)
                {
                    sor = i + ad2; break;
                }
                cha++;
            }
            // A break that would point above the first grid row falls back to the selected row.
            if (sor != -1)
            {
                if (sor >= 0) return sor;
                else return i1;
            }
            // When the run reaches the last grid row without a break, the result is counted from
            // the row count in the same way.
            sor = rmax + ad2;
            if (sor >= 0) return sor;
            return i1;
        }
    }
}
