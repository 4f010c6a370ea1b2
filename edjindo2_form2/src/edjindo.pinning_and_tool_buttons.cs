/*
 * Writes edited grid rows back to two Access databases, sets or clears a fixed flag on selected
 * rows, reloads the grid, and handles toolbar buttons and menu items that open other forms and
 * then refresh. apply_heditnae runs the same insert-then-update pass twice: once on sj1.mdb with
 * nn1, snoh1 and jujaesno_1hak, and once on sj2.mdb with nn2, snoh2 and jujaesno_2hak. Most
 * handlers that change data call re_select_cells(true) and backup_temp before writing. They then
 * reload through copy_selected_yungyuk and load_data and set data_changed and
 * data_changed_timesave. re_load_data keeps the grid's scroll position across a reload.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Data.OleDb;
using System.IO;
using System.Drawing;
using dravalio.schoolmaster.edjindo2_form;

namespace dravalio.schoolmaster.edjindo2_form2
{
    public partial class edjindo : Form
    {

        /// <summary>
        /// Each string in nn1 and nn2 is one grid row whose fields are joined with 'も'. Field 0 is
        /// never written; fields 1 to 9 map to the columns. Both passes write the same sgs value,
        /// taken from comboBox2, into every inserted and updated row. The 창y table is only touched
        /// when the radio button for that pass is checked.
        /// </summary>
        private void apply_heditnae(List<string> nn1, List<string> nn2)
        {
            // Single quotes are doubled because sgs is pasted into SQL string literals. It is used
            // both as the count filter and as the value written.
            string sgs = comboBox2.Text.Replace("'", "''");

            OleDbConnection DB1 = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=sj1.mdb");
            DB1.Open();

            // Counts the stored rows for this sgs only, so any surplus in nn1 is the part that has
            // no database row yet. With 12 stored rows and 15 edited rows, extra is 3 and rows 12, 13
            // and 14 are inserted.
            int next_row = (int)new OleDbCommand("Select count(sno) From 창 where sgs = '" + sgs + "'", DB1).ExecuteScalar();
            // When nn1 has no more rows than are stored, extra is zero or negative and the whole
            // insert block is skipped.
            int extra = nn1.Count - next_row;
            if (extra > 0)
            {
                // New rows take temporary sno values from 5000 upward. new_sno rises on every
                // pass, skipped rows included, so a skipped row leaves a gap. With three extra
                // rows where the second is too short, the inserted rows get 5000 and 5002.
                int new_sno = 5000;
                for (int i = 0; i < extra; i++)
                {
                    // Reads nn1[next_row] rather than nn1[i], so the inserts pick up from the first row
                    // past the stored count. next_row goes up even when a row is skipped, which
                    // keeps it lined up with the list.
                    string[] fields = nn1[next_row].Split('も');
                    // Rows of fewer than 9 fields are skipped. The statement reads fields[8],
                    // so a row needs 9 fields for the insert to run.
                    if (fields.Length >= 9)
                    {
                        // The insert caps every text field at 50 characters and ayoung at 20. It
                        // does not write sgt. The update pass below uses wider caps, such as 1000
                        // for sjun.
                        new OleDbCommand("insert into 창 (sno, sgs, sdan, ssub, scs, sct, sjun, stjun, sp_t, ayoung) values(" + new_sno.ToString() + ", '" + sgs + "', '" + fhwp(fields[1], 50) + "', '" + fhwp(fields[2], 50) + "', '" + fhwp(fields[3], 50) + "', '" + fhwp(fields[4], 50) + "', '" + fhwp(fields[5], 50) + "', '" + fhwp(fields[6], 50) + "', '" + fhwp(fields[7], 50) + "', '" + fhwp(fields[8], 20) + "')", DB1).ExecuteNonQuery();
                        // The 창y copy gets the same temporary sno as the 창 row.
                        if (radioButton_hak1.Checked)
                        {
                            new OleDbCommand("insert into 창y (sno, sgs, sdan, ssub, scs, sct, sjun, stjun, sp_t, ayoung) values(" + new_sno.ToString() + ", '" + sgs + "', '" + fhwp(fields[1], 50) + "', '" + fhwp(fields[2], 50) + "', '" + fhwp(fields[3], 50) + "', '" + fhwp(fields[4], 50) + "', '" + fhwp(fields[5], 50) + "', '" + fhwp(fields[6], 50) + "', '" + fhwp(fields[7], 50) + "', '" + fhwp(fields[8], 20) + "')", DB1).ExecuteNonQuery();
                        }
                    }
                    next_row++;
                    new_sno++;
                }

                // arrange_sno runs once, after all inserts and on the same open connection. It
                // only runs when extra was positive.
                this.arrange_sno("창", DB1);
                if (radioButton_hak1.Checked)
                {
                    this.arrange_sno("창y", DB1);
                }

            }

            int grid_pos1 = 0;
            for (int i = 0; i < nn1.Count; i++)
            {
                // grid_pos1 is the 1-based grid position. The 창y update uses it as that table's sno,
                // while 창 uses the stored key from snoh1.
                grid_pos1++;

                // snoh1 holds the stored keys by grid index. Once i passes its end, no later row
                // has a key, so the loop stops. With 15 rows and 12 keys, only rows 0 to 11 are
                // updated.
                if (i >= this.snoh1.Count)
                {
                    break;
                }
                // This update pass reads fields[9] for sgt, so a row needs 10 fields to get through
                // it.
                string[] fields = nn1[i].Split('も');
                if (fields.Length >= 10)
                {
                    // Rows whose key is listed in jujaesno_1hak are left unchanged in both tables.
                    if (this.jujaesno_1hak.Contains(this.snoh1[i]) == false)
                    {
                        new OleDbCommand("update 창 set sgs = '" + sgs + "', sdan ='" + fhwp(fields[1], 50) + "', ssub ='" + fhwp(fields[2], 200) + "', scs ='" + fhwp(fields[3], 3) + "', sct ='" + fhwp(fields[4], 3) + "', sjun ='" + fhwp(fields[5], 1000) + "', stjun ='" + fhwp(fields[6], 200) + "', sp_t ='" + fhwp(fields[7], 100) + "', ayoung = '" + fhwp(fields[8], 20) + "', sgt = '" + fhwp(fields[9], 15) + "' where sno = " + this.snoh1[i], DB1).ExecuteNonQuery();
                        if (radioButton_hak1.Checked)
                        {
                            // 창y rows are matched by position rather than by snoh1. The first grid
                            // row updates sno 1 and the fifth updates sno 5.
                            new OleDbCommand("update 창y set sgs = '" + sgs + "', sdan ='" + fhwp(fields[1], 50) + "', ssub ='" + fhwp(fields[2], 200) + "', scs ='" + fhwp(fields[3], 3) + "', sct ='" + fhwp(fields[4], 3) + "', sjun ='" + fhwp(fields[5], 1000) + "', stjun ='" + fhwp(fields[6], 200) + "', sp_t ='" + fhwp(fields[7], 100) + "', ayoung = '" + fhwp(fields[8], 20) + "', sgt = '" + fhwp(fields[9], 15) + "' where sno = " + grid_pos1.ToString(), DB1).ExecuteNonQuery();
                        }
                    }
                }
            }

            // The first database is closed before the same variable is reused for sj2.mdb.
            DB1.Close();



            // The second pass mirrors the first, using sj2.mdb, nn2, snoh2, jujaesno_2hak and
            // radioButton_hak2.
            DB1 = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=sj2.mdb");
            DB1.Open();
            // The count is taken from sj2's own 창 table, so each database decides its surplus
            // separately.
            next_row = (int)new OleDbCommand("Select count(sno) From 창 where sgs = '" + sgs + "'", DB1).ExecuteScalar();
            extra = nn2.Count - next_row;

            if (extra > 0)
            {
                // Temporary numbering restarts at 5000 for this database.
                int new_sno = 5000;
                for (int i = 0; i < extra; i++)
                {
                    string[] fields = nn2[next_row].Split('も');
                    if (fields.Length >= 9)
                    {
                        new OleDbCommand("insert into 창 (sno, sgs, sdan, ssub, scs, sct, sjun, stjun, sp_t, ayoung) values(" + new_sno.ToString() + ", '" + sgs + "', '" + fhwp(fields[1], 50) + "', '" + fhwp(fields[2], 50) + "', '" + fhwp(fields[3], 50) + "', '" + fhwp(fields[4], 50) + "', '" + fhwp(fields[5], 50) + "', '" + fhwp(fields[6], 50) + "', '" + fhwp(fields[7], 50) + "', '" + fhwp(fields[8], 20) + "')", DB1).ExecuteNonQuery();
                        if (radioButton_hak2.Checked)
                        {
                            new OleDbCommand("insert into 창y (sno, sgs, sdan, ssub, scs, sct, sjun, stjun, sp_t, ayoung) values(" + new_sno.ToString() + ", '" + sgs + "', '" + fhwp(fields[1], 50) + "', '" + fhwp(fields[2], 50) + "', '" + fhwp(fields[3], 50) + "', '" + fhwp(fields[4], 50) + "', '" + fhwp(fields[5], 50) + "', '" + fhwp(fields[6], 50) + "', '" + fhwp(fields[7], 50) + "', '" + fhwp(fields[8], 20) + "')", DB1).ExecuteNonQuery();
                        }
                    }

                    next_row++;
                    new_sno++;
                }

                this.arrange_sno("창", DB1);
                if (radioButton_hak2.Checked)
                {
                    this.arrange_sno("창y", DB1);
                }

            }

            int grid_pos2 = 0;
            for (int i = 0; i < nn2.Count; i++)
            {
                grid_pos2++;

                // snoh2 bounds this loop the same way snoh1 bounds the first one.
                if (i >= this.snoh2.Count)
                {
                    break;
                }
                string[] fields = nn2[i].Split('も');
                if (fields.Length >= 10)
                {
                    if (this.jujaesno_2hak.Contains(this.snoh2[i]) == false)
                    {
                        new OleDbCommand("update 창 set sgs = '" + sgs + "', sdan ='" + fhwp(fields[1], 50) + "', ssub ='" + fhwp(fields[2], 200) + "', scs ='" + fhwp(fields[3], 3) + "', sct ='" + fhwp(fields[4], 3) + "', sjun ='" + fhwp(fields[5], 1000) + "', stjun ='" + fhwp(fields[6], 200) + "', sp_t ='" + fhwp(fields[7], 100) + "', ayoung = '" + fhwp(fields[8], 20) + "', sgt = '" + fhwp(fields[9], 15) + "' where sno = " + this.snoh2[i], DB1).ExecuteNonQuery();
                        if (radioButton_hak2.Checked)
                        {
                            // As in the first pass, 창y is keyed by the 1-based grid position
                            // grid_pos2.
                            new OleDbCommand("update 창y set sgs = '" + sgs + "', sdan ='" + fhwp(fields[1], 50) + "', ssub ='" + fhwp(fields[2], 200) + "', scs ='" + fhwp(fields[3], 3) + "', sct ='" + fhwp(fields[4], 3) + "', sjun ='" + fhwp(fields[5], 1000) + "', stjun ='" + fhwp(fields[6], 200) + "', sp_t ='" + fhwp(fields[7], 100) + "', ayoung = '" + fhwp(fields[8], 20) + "', sgt = '" + fhwp(fields[9], 15) + "' where sno = " + grid_pos2.ToString(), DB1).ExecuteNonQuery();
                        }
                    }
                }
            }



            DB1.Close();

            // Both flags are set only after both databases have been written.
            data_changed = true;
            data_changed_timesave = true;

        }


        /// <summary>
        /// Truncates to max characters first and then doubles quotes, so the result can be longer
        /// than max. "it's" with max 3 becomes "it'" and then "it''", which is 4 characters.
        /// </summary>
        private string fhwp(string a, int max)
        {
            if (a.Length <= max)
            {
                return a.Replace("'", "''");
            }
            else
            {
                return a.Substring(0, max).Replace("'", "''");
            }
        }


        /// <summary>
        /// Passes true so that qualifying selected rows get the fixed mark.
        /// </summary>
        private void 날짜진도고정시키기ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            set_dv_gojungjindo(true);
        }


        /// <summary>
        /// Passes false so that rows carrying the mark have it cleared.
        /// </summary>
        private void 날짜진도고정해제ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            set_dv_gojungjindo(false);
        }


        /// <summary>
        /// Returns early when nothing is selected or the first selected cell is a header (index
        /// -1). For each distinct row, is_hjg decides the action. An empty value with gojung true
        /// marks the row. The value "3" with gojung false clears it. Any other value is left alone.
        /// </summary>
        private void set_dv_gojungjindo(bool gojung)
        {
            if (dataGridView1.SelectedCells.Count == 0)
            {
                return;
            }
            if (dataGridView1.SelectedCells[0].RowIndex < 0)
            {
                return;
            }
            if (dataGridView1.SelectedCells[0].ColumnIndex < 0)
            {
                return;
            }

            OleDbConnection Connsj = new OleDbConnection(this.ConStr1);
            Connsj.Open();

            bool changed = false;
            List<int> seen_rows = new List<int>();
            DataGridViewSelectedCellCollection cells = dataGridView1.SelectedCells;
            for (int i = 0; i < cells.Count; i++)
            {
                int row = cells[i].RowIndex;
                // A row can have several selected cells. seen_rows makes sure each row is handled
                // only once.
                if (seen_rows.Contains(row) == false)
                {
                    seen_rows.Add(row);
                    string hj = is_hjg(row);

                    // Uses & rather than &&. Both operands are bool, so the result is the same.
                    if (hj == "" & gojung)
                    {
                        // The selection snapshot and backup_temp run once, before the first write.
                        // They do not run at all when no row qualifies.
                        if (changed == false)
                        {
                            this.re_select_cells(true);
                            this.backup_temp();
                            changed = true;
                        }

                        // The row's sgno comes from the Column_sgno cell's formatted text, and it
                        // is the key set_gojungjndo updates by.
                        string sgno = dataGridView1["Column_sgno", row].FormattedValue.ToString();
                        this.set_gojungjndo(sgno, gojung, Connsj);
                    }
                    else if (hj == "3" && gojung == false)
                    {
                        if (changed == false)
                        {
                            this.re_select_cells(true);
                            this.backup_temp();
                            changed = true;
                        }

                        string sgno = dataGridView1["Column_sgno", row].FormattedValue.ToString();
                        this.set_gojungjndo(sgno, gojung, Connsj);
                    }
                }
            }

            // Reloads only when at least one row was written, and reuses the open connection
            // before closing it.
            if (changed)
            {
                re_load_data(Connsj);
            }

            Connsj.Close();
        }


        /// <summary>
        /// Opens its own connection for a single call, for callers that do not hold one.
        /// </summary>
        private void set_gojungjndo(string sgno, bool gojung)
        {
            OleDbConnection Connsj = new OleDbConnection(this.ConStr1);
            Connsj.Open();

            this.set_gojungjndo(sgno, gojung, Connsj);

            Connsj.Close();
        }


        /// <summary>
        /// An empty sgno returns without writing. Every 창 row with a matching sgno gets sp1 set to
        /// 'g' when gojung is true, or to an empty string when it is false.
        /// </summary>
        private void set_gojungjndo(string sgno, bool gojung, OleDbConnection Connsj)
        {
            if (sgno == "")
            {
                return;
            }

            string xj = "";
            if (gojung)
            {
                xj = "g";
            }

            new OleDbCommand("update 창 set sp1 ='" + xj.Replace("'", "''") + "' where sgno = '" + sgno.Replace("'", "''") + "'", Connsj).ExecuteNonQuery();

        }


        /// <summary>
        /// Opens a connection just for the reload and closes it afterward.
        /// </summary>
        private void re_load_data()
        {
            OleDbConnection Connsj = new OleDbConnection(this.ConStr1);
            Connsj.Open();

            re_load_data(Connsj);
            Connsj.Close();
        }


        /// <summary>
        /// The first visible row index is saved before the grid is rebuilt. copy_selected_yungyuk
        /// only runs when comboBox2 is not on "전체".
        /// </summary>
        private void re_load_data(OleDbConnection Connsj)
        {
            int scroll_row = dataGridView1.FirstDisplayedScrollingRowIndex;
            if (this.comboBox2.Text != "전체")
            {
                this.copy_selected_yungyuk(Connsj);
            }

            this.load_data(Connsj);

            // Setting FirstDisplayedScrollingRowIndex can throw when the saved index no longer
            // fits the reloaded grid. The exception is swallowed, and the grid keeps the position
            // load_data left it in.
            try
            {
                dataGridView1.FirstDisplayedScrollingRowIndex = scroll_row;
            }catch{}
        }


        /// <summary>
        /// The form is kept in the ff_haldong field so set_haldongsisu can refresh it later. It is
        /// shown modelessly and gets halgong_list and ayear.
        /// </summary>
        private void button_haldongsisu_Click(object sender, EventArgs e)
        {
            ff_haldong = new pop_haldong_sisuform();
            ff_haldong.Ee_haldong_list = halgong_list;
            ff_haldong.Ayear = ayear;
            ff_haldong.Show();
        }


        /// <summary>
        /// Refreshes only when the form was opened and is still created, so a closed or
        /// never-opened form is skipped.
        /// </summary>
        private void set_haldongsisu()
        {
            if (ff_haldong != null)
            {
                if (ff_haldong.Created)
                {
                    ff_haldong.research_sisu();
                }
            }
        }


        /// <summary>
        /// The dialog is modal. Nothing reloads unless it reports Ee_changed_apply. Here
        /// copy_selected_yungyuk runs whatever comboBox2 shows, unlike re_load_data.
        /// </summary>
        private void button_jujae_Click(object sender, EventArgs e)
        {
            edjindo2_form.pop_jujae_editform ppp = new edjindo2_form.pop_jujae_editform();
            ppp.Ee_hakgi = this.get_hakgi();
            ppp.Ee_subj = "창체";
            ppp.ShowDialog();

            if (ppp.Ee_changed_apply)
            {
                Cursor.Current = Cursors.WaitCursor;

                this.re_select_cells(true);
                this.backup_temp();

                copy_selected_yungyuk();
                load_data();

                data_changed = true;
                data_changed_timesave = true;

                Cursor.Current = Cursors.Default;
            }
        }


        /// <summary>
        /// After save_regi, each file in backup_file_arr is copied with overwrite into a bin folder
        /// under the working directory. The target is built as "bin/" plus the name, so the names
        /// are expected to be relative.
        /// </summary>
        private void button12hak_Click(object sender, EventArgs e)
        {
            this.save_regi();

            if (Directory.Exists("bin") == false)
            {
                Directory.CreateDirectory("bin");
            }
            foreach (string ab in this.backup_file_arr)
            {
                File.Copy(ab, "bin/" + ab, true);
            }

            List<string> subjlist = new List<string>();
            for (int i = 0; i < this.comboBox2.Items.Count; i++)
            {
                subjlist.Add(this.comboBox2.Items[i].ToString());
            }

            // This form is hidden while the modal view is open and shown again after ShowDialog
            // returns.
            this.Visible = false;

            //12학기뷰
            edjindo2_form.Form_12hakgiview ff = new edjindo2_form.Form_12hakgiview();
            ff.Ee_subidx = this.comboBox2.SelectedIndex;//0->전체, 1->과목0, ...
            ff.Ee_subjlist = subjlist;
            ff.Isjundam = false;
            ff.Is_changche = true;
            ff.E_halgong_list = this.halgong_list;
            ff.Ee_changche_1hak_g = changche_1hak_g;
            ff.Ee_changche_2hak_g = changche_2hak_g;

            ff.ShowDialog();

            this.Visible = true;

            // Both result flags are read before Dispose.
            bool okk = ff.Ee_changed;
            bool okksave = ff.Ee_changed_saved;
            ff.Dispose();

            if (okk)
            {
                this.re_select_cells(true);
                // This path takes its backup through backup_db_undoredo2 rather than backup_temp.
                this.backup_db_undoredo2();

                Cursor.Current = Cursors.WaitCursor;
                this.re_load_data();
                this.set_dell_rowbutton();

                data_changed = true;
                data_changed_timesave = true;

                set_sample_color();
                set_toolstrip_label();
                set_haldongsisu();

                Cursor.Current = Cursors.Default;
            }

            // This runs after the okk block. When both results are set, data_changed ends up false
            // and jucha_changed true.
            if (okksave)
            {
                data_changed = false;
                jucha_changed = true;
            }
        }


        /// <summary>
        /// One-line mode uses fixed 23-pixel rows with no wrapping. The other mode uses 30-pixel
        /// rows with 4-pixel vertical padding, wrapping in Column2 and automatic row sizing.
        /// RowTemplate only affects rows created afterward, so the grid is reloaded to rebuild its
        /// rows. That reload only happens when stok is true.
        /// </summary>
        private void checkBox_oneline_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBox_oneline.Checked)
            {
                dataGridView1.RowTemplate.DefaultCellStyle.Padding = new Padding(0, 0, 0, 0);
                dataGridView1.RowTemplate.Height = 23;
                dataGridView1.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.None;
                DataGridViewCellStyle cs = new DataGridViewCellStyle();
                cs.WrapMode = DataGridViewTriState.NotSet;
                this.Column2.DefaultCellStyle = cs;
                
                if (stok)
                {
                    re_load_data();
                }
            }
            else
            {
                dataGridView1.RowTemplate.DefaultCellStyle.Padding = new Padding(0, 4, 0, 4);
                dataGridView1.RowTemplate.Height = 30;
                dataGridView1.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
                DataGridViewCellStyle cs = new DataGridViewCellStyle();
                cs.WrapMode = DataGridViewTriState.True;
                this.Column2.DefaultCellStyle = cs;
                
                if (stok)
                {
                    re_load_data();
                }
            }
        }


        /// <summary>
        /// By the time Click fires, Checked already holds the new value. That value is saved to
        /// smm.ini as "1" or "0".
        /// </summary>
        private void checkBox_oneline_Click(object sender, EventArgs e)
        {
            string pp = "0";
            if (checkBox_oneline.Checked)
            {
                pp = "1";
            }
            inicls.IniControl.setIni(".\\smm.ini", "subjindo", "oneline", pp);
        }


        private void 학교공유창체진도표설정ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // goga is written as "0" to tempset.ini before the other form opens. Nothing here is
            // reloaded after it closes.
            inicls.IniControl.setIni(".\\tempset.ini", "set", "goga", "0");

            edjindo2_form3.edjindo ff = new dravalio.schoolmaster.edjindo2_form3.edjindo();
            ff.Ee_ayear = this.ayear;
            ff.ShowDialog();
        }


        private void 주제통합에서제외ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.outlist_jujaetinghap_sj();
        }


        /// <summary>
        /// Works only on selected rows whose is_hjg is "2". It asks for confirmation, backs up,
        /// calls outlist_jujae for each collected spi value, and then saves through
        /// apply_alldata.Form1 for the current term.
        /// </summary>
        private void outlist_jujaetinghap_sj()
        {
            List<string> senolist = this.get_jujaetonghal_senolist();
            if (senolist.Count == 0)
            {
                this.show_popup_message("선택한 진도에는 주제통합으로 선택된 진도가 없습니다.", kjuclass.Form1.image_selection.information);
                return;
            }

            subj_tong.pop_confirm_outlist ff1 = new dravalio.schoolmaster.subj_tong.pop_confirm_outlist();
            // The dialog is disposed on both paths, and nothing is written unless it returns OK.
            if (ff1.ShowDialog() != DialogResult.OK)
            {
                ff1.Dispose();
                return;
            }
            ff1.Dispose();

            this.re_select_cells(true);
            this.backup_temp();

            subj_tong.popup_subj_edit psj = new subj_tong.popup_subj_edit(1);
            foreach (string sno in senolist)
            {
                psj.outlist_jujae("", sno, false, false, this.get_hakgi());
            }
            psj.Dispose();

            //설정을 진도표에 저장
            apply_alldata.Form1 ff = new apply_alldata.Form1("1");
            ff.fix_jujae_tongnae_sj_spi("창");
            ff.set_jucha_jindo_new_subj(this.get_hakgi(), "창");
            ff.Dispose();
            this.Cursor = Cursors.Default;

            // When set_ldb_fix(false) returns true, reload_from is set and Close is requested. The
            // lines below still run in this call.
            if (this.set_ldb_fix(false))
            {
                reload_from = true;
                this.Close();
            }

            if (this.comboBox2.Text != "전체")
            {
                this.copy_selected_yungyuk();
            }
            this.load_data();

            jucha_changed = true;
            data_changed = true;
            data_changed_timesave = true;
            this.set_toolstrip_label();

        }


        /// <summary>
        /// Returns the xcolumn_spi text once per selected row whose is_hjg is "2". A row with
        /// several selected cells adds one value. The list is empty when no such row is selected.
        /// </summary>
        private List<string> get_jujaetonghal_senolist()
        {
            List<int> seen_rows = new List<int>();
            List<string> senos = new List<string>();

            DataGridViewSelectedCellCollection cells = this.dataGridView1.SelectedCells;
            for (int i = 0; i < cells.Count; i++)
            {
                int row = cells[i].RowIndex;
                if (is_hjg(row) == "2")
                {
                    if (seen_rows.Contains(row) == false)
                    {
                        seen_rows.Add(row);

                        senos.Add(this.dataGridView1[this.xcolumn_spi, row].FormattedValue.ToString());
                    }
                }
            }

            return senos;
        }


        private void button_iphak_Click(object sender, EventArgs e)
        {
            // The prompt offers Yes, No and Cancel, and only Yes continues.
            kjuclass.Form1 ff1 = new kjuclass.Form1(2, true, "입학초기 적응활동을 다시 불러올까요?", "예", "아니오", "취소", kjuclass.Form1.poptext_aligion.center);
            ff1.kju_margin_x = 20;
            ff1.kju_image_view = true;
            ff1.kju_image_size = new Size(40, 40);
            ff1.kju_image = kjuclass.Form1.image_selection.question;
            ff1.kju_Parent_location = this.TopLevelControl.Location;
            ff1.kju_Parent_size = this.TopLevelControl.Size;
            ff1.kju_X_move = -10;
            DialogResult rest = ff1.ShowDialog();
            switch (rest)
            {
                case DialogResult.Yes:
                    break;
                case DialogResult.No:
                    return;
                case DialogResult.Cancel:
                    return;
            }
            ff1.Dispose();

            this.re_select_cells(true);
            this.backup_temp();

            this.Cursor = Cursors.WaitCursor;
            // Entry data is loaded first. Then apply_alldata runs with term "1" hard-coded, not
            // get_hakgi().
            load_iphak_nae();

            apply_alldata.Form1 ff = new apply_alldata.Form1("1");
            ff.fix_jujae_tongnae_sj_spi("창");
            ff.set_jucha_jindo_new_subj("1", "창");
            ff.Dispose();
            this.Cursor = Cursors.Default;

            // As in the other handlers, a true result sets reload_from and requests Close before
            // the message and reload still run.
            if (this.set_ldb_fix(false))
            {
                reload_from = true;
                this.Close();
            }
            show_popup_message("입학초기 적응활동을 불러왔습니다.   ", kjuclass.Form1.image_selection.information);
            
            this.load_data();
            jucha_changed = true;
            data_changed = true;
            data_changed_timesave = true;

        }


        /// <summary>
        /// The region table comes from usd.ini. When the login value is "개인", the jiyuk2 entry is
        /// used instead.
        /// </summary>
        private void load_iphak_nae()
        {
            OleDbConnection DB1 = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=sj1.mdb");
            DB1.Open();
            OleDbConnection DB2 = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=sjall1.mdb");
            DB2.Open();

            string jiyuk2 = inicls.IniControl.getIni(".\\usd.ini", "login", "jiyuk");
            if (jiyuk2 == "개인")
            {
                jiyuk2 = inicls.IniControl.getIni(".\\usd.ini", "login", "jiyuk2");
            }

            // Rows whose stjun contains '입학' are removed first, so running this again replaces the
            // earlier import.
            new OleDbCommand("delete from 창 where stjun like '%입학%'", DB1).ExecuteNonQuery();

            // The remaining rows are moved to sno 1000 and up, in their current order, so the
            // imported rows can take 1, 2, 3 and sort ahead of them.
            int jj = 1000;
            OleDbCommand accmd1 = new OleDbCommand("Select sno2 From 창 order by sno", DB1);
            OleDbDataReader acrd1 = accmd1.ExecuteReader();
            while (acrd1.Read())
            {
                // Rows are matched by sno2 because sno is the column being rewritten.
                new OleDbCommand("update 창 set sno = " + jj.ToString() + " where sno2 = " + acrd1[0].ToString(), DB1).ExecuteNonQuery();
                jj++;
            }
            acrd1.Close();

            jj = 1;
            // The bracketed table name has ']' stripped so the value cannot close the brackets.
            OleDbCommand accmd = new OleDbCommand("Select sdan, ssub, scs, sct, sgs, sgt, sjun, stjun, ayoung, sp_t, sp3 From [" + jiyuk2.Replace("]", "") + "] Where stjun = '입학 초기 적응활동' order by sno", DB2);
            acrd1 = accmd.ExecuteReader();
            while (acrd1.Read())
            {
                new OleDbCommand("insert into 창(sno, sdan, ssub, scs, sct, sgs, sgt, sjun, stjun, ayoung, sp_t, sp3) values(" + jj.ToString() + ", '" + acrd1[0].ToString().Replace("'", "''") + "', '" + acrd1[1].ToString().Replace("'", "''") + "', '" + acrd1[2].ToString().Replace("'", "''") + "', '" + acrd1[3].ToString().Replace("'", "''") + "', '" + acrd1[4].ToString().Replace("'", "''") + "', '" + acrd1[5].ToString().Replace("'", "''") + "', '" + acrd1[6].ToString().Replace("'", "''") + "', '" + acrd1[7].ToString().Replace("'", "''") + "', '" + acrd1[8].ToString().Replace("'", "''") + "', '" + acrd1[9].ToString().Replace("'", "''") + "', '" + acrd1[10].ToString().Replace("'", "''") + "')", DB1).ExecuteNonQuery();
                jj++;
            }
            acrd1.Close();

            // A final pass numbers every row from 1 by the current sno order. With 3 imported rows
            // and 5 kept rows, the imports become 1 to 3 and the kept rows (1000 to 1004) become 4
            // to 8.
            jj = 1;
            OleDbCommand accmd2 = new OleDbCommand("Select sno2 From 창 order by sno", DB1);
            acrd1 = accmd2.ExecuteReader();
            while (acrd1.Read())
            {
                new OleDbCommand("update 창 set sno = " + jj.ToString() + " where sno2 = " + acrd1[0].ToString(), DB1).ExecuteNonQuery();
                jj++;
            }
            acrd1.Close();

            DB2.Close();
            DB1.Close();
        }


        /// <summary>
        /// The dialog's Ee_nn value is split on '-'. Its first two parts plus "창체" form the file
        /// name to download, such as "a-b-창체" from "a-b". A failed login check ends the handler.
        /// </summary>
        private void 다른학년창체진도표불러오기ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            pop_changjindo_hakyun ff = new pop_changjindo_hakyun();
            ff.Ee_hakgi = this.get_hakgi();

            if (ff.ShowDialog() == DialogResult.OK)
            {
                string[] mmy = ff.Ee_nn.Split('-');
                if (mmy.Length >= 2)
                {
                    smhamsu.Class1 cs = new dravalio.schoolmaster.smhamsu.Class1();
                    if (cs.loginuserok() == false)
                    {
                        return;
                    }

                    // The combo box is switched to index 0 before save_cloud runs.
                    if (this.comboBox2.SelectedIndex != 0)
                    {
                        this.comboBox2.SelectedIndex = 0;
                    }

                    this.save_cloud();

                    string urlpath = inicls.IniControl.getIni(".\\inis.ini", "server", "gong_time");
                    string tfn1 = mmy[0] + "-" + mmy[1] + "-" + "창체";
                    List<string> vcha = new List<string>();
                    vcha.Add(tfn1);

                    yeartime_cloudform_changche.form_webserver ff2 = new yeartime_cloudform_changche.form_webserver();
                    // Ee_fix_changyungyuk is set only when ayear is "1" or "2".
                    if (this.ayear == "1" || this.ayear == "2")
                    {
                        ff2.Ee_fix_changyungyuk = true;
                    }
                    web_hamsu.Form1 ffH = new web_hamsu.Form1();
                    // The file is downloaded into the webdown folder. A backup is taken just
                    // before apply_webdown_time writes anything.
                    if (ffH.down_file_fromweb(urlpath, ".\\webdown\\", vcha, vcha, true, "0"))
                    {
                        this.re_select_cells(true);
                        this.backup_temp();
                        bool okk = ff2.apply_webdown_time(vcha);
                        ff2.Dispose();

                        if (okk)
                        {
                            this.Cursor = Cursors.WaitCursor;

                            apply_alldata.Form1 ffall = new apply_alldata.Form1("1");
                            ffall.set_jucha_jindo_new_subj(this.get_hakgi(), "창");
                            ffall.Dispose();
                            this.Cursor = Cursors.Default;

                            if (this.set_ldb_fix(false))
                            {
                                reload_from = true;
                                this.Close();
                            }
                            show_popup_message("성공적으로 진도표를 다운받아서 적용하였습니다.   ", kjuclass.Form1.image_selection.information);
                            this.load_data();

                            jucha_changed = true;
                            data_changed = true;
                            data_changed_timesave = true;
                        }

                        // The downloaded file is copied to changche_y plus hakgii() plus .mdb even
                        // when apply_webdown_time returned false. The matching down flag for term
                        // 1 or the other term is then set.
                        File.Copy("webdown\\" + tfn1, "changche_y" + hakgii() + ".mdb", true);
                        if (hakgii() == "1")
                        {
                            down_changche_y1 = true;
                        }
                        else
                        {
                            down_changche_y2 = true;
                        }
                    }
                    else
                    {
                        ff2.Dispose();
                        // When the download fails, file_exist separates a file that exists but
                        // could not be fetched from one that is not on the server.
                        if (ffH.file_exist(urlpath + tfn1))
                        {
                            show_popup_message("창의적체험활동의 진도표를 내려받는데 실패했습니다.", kjuclass.Form1.image_selection.error);
                        }
                        else
                        {
                            show_popup_message("해당 창의적체험활동의 진도표가 존재하지 않습니다.", kjuclass.Form1.image_selection.error);
                        }
                    }
                }
            }
        }


        /// <summary>
        /// The flags and a backup are taken before the dialog opens. On OK, the grid reloads only
        /// when Ee_changed_jj is non-empty.
        /// </summary>
        private void button_addsj_Click(object sender, EventArgs e)
        {
            bool was_data_changed = data_changed;
            bool was_jucha_changed = jucha_changed;

            this.re_select_cells(true);
            this.backup_temp();

            pop_add_new_jindo ff = new pop_add_new_jindo();
            if (ff.ShowDialog() == DialogResult.OK)
            {
                
                if (ff.Ee_changed_jj != "")
                {
                    OleDbConnection ConA = new OleDbConnection(this.ConStr1);
                    ConA.Open();

                    this.copy_selected_yungyuk(ConA);
                    this.load_data(ConA);

                    ConA.Close();

                    set_sample_color();
                    set_toolstrip_label();
                    set_haldongsisu();
                }
            }
            else
            {
                // When the dialog is cancelled, do_undo is called if picturebox_undo_enable is
                // set. The two flags are then restored to their values from before the dialog.
                if (picturebox_undo_enable)
                {
                    do_undo();
                    set_undo_redo_button();
                }
                data_changed = was_data_changed;
                jucha_changed = was_jucha_changed;
            }
        }


        private void 날짜시간바꾸기ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            List<int> seen_rows = new List<int>();

            DataGridViewSelectedCellCollection cells = this.dataGridView1.SelectedCells;
            for (int i = 0; i < cells.Count; i++)
            {
                int row = cells[i].RowIndex;
                if (seen_rows.Contains(row) == false)
                {
                    seen_rows.Add(row);
                }
            }

            // An empty selection returns silently. More than one distinct row shows a message
            // instead of acting.
            if (seen_rows.Count < 1)
            {
                return;
            }
            if (seen_rows.Count > 1)
            {
                this.show_popup_message("다른 날짜-교시로 바꾸려는 진도를 한개만 선택하세요.", kjuclass.Form1.image_selection.information);
                return;
            }

            // Row and column come from the first selected cell, which is in the single row counted
            // above.
            int sel_row = dataGridView1.SelectedCells[0].RowIndex;
            int sel_col = dataGridView1.SelectedCells[0].ColumnIndex;

            // A header cell (row -1) is ignored.
            if (sel_row < 0)
            {
                return;
            }

            change_jindo_mmdd(sel_row, sel_col);
        }



    }
}
