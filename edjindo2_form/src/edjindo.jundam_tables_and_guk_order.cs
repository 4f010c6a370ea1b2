/*
 * Drives the edjindo form's undo/redo buttons, automatic hour assignment, a secondary
 * progress-picking window, creation of per-subject progress tables, and ordering of the 국 progress
 * tables. Every editing path first calls re_select_cells(true) and then backup_temp(), so do_undo
 * can restore the grid. set_undo_redo_button refreshes picturebox_undo_enable and
 * picturebox_redo_enable, which the mouse handlers read. Table work opens sj1.mdb and sj2.mdb,
 * plus jundam.mdb, bname.mdb and suh_s.mdb, by relative path through the Jet OLE DB provider. The
 * same change is applied to both sj1.mdb and sj2.mdb.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Data.OleDb;


namespace dravalio.schoolmaster.edjindo2_form
{
    public sealed partial class edjindo : Form
    {
        #region Methods

        /// <summary>
        /// Hovering shows the highlighted redo image, but only after the enable flag has been
        /// refreshed, so a redo that is not available never lights up.
        /// </summary>
        private void pictureBox_redo_MouseEnter(object sender, EventArgs e)
        {
            // This call must come first, because it updates picturebox_redo_enable, which the
            // check below reads.
            set_undo_redo_button();
            if (picturebox_redo_enable)
            {
                pictureBox_redo.Image = Properties.Resources.blue17_next_m;
            }
        }

        /// <summary>
        /// The redo runs only when it is enabled, but the button state is refreshed in either case,
        /// because a redo changes what can be undone or redone next.
        /// </summary>
        private void pictureBox_redo_MouseUp(object sender, MouseEventArgs e)
        {
            if (picturebox_redo_enable)
            {
                do_redo();
            }
            set_undo_redo_button();
        }

        /// <summary>
        /// Leaving the button puts back the normal image that set_undo_redo_button chooses for the
        /// current state, replacing the hover image.
        /// </summary>
        private void pictureBox_redo_MouseLeave(object sender, EventArgs e)
        {
            set_undo_redo_button();
        }

        /// <summary>
        /// Pressing the label gives the pressed undo image and red text, so the label works as a
        /// second undo control.
        /// </summary>
        private void label1_MouseDown(object sender, MouseEventArgs e)
        {
            if (picturebox_undo_enable)
            {
                pictureBox_undo.Image = Properties.Resources.blue17_back_c;
                label.ForeColor = Color.Red;
            }
        }

        /// <summary>
        /// The label's colour goes back to black before the undo, and the buttons are refreshed
        /// afterwards because the undo changes what is available.
        /// </summary>
        private void label1_MouseUp(object sender, MouseEventArgs e)
        {
            if (picturebox_undo_enable)
            {
                label.ForeColor = Color.Black;
                do_undo();
                set_undo_redo_button();
            }
        }

        /// <summary>
        /// label2 is the redo counterpart of label1: pressing it shows the pressed redo image when
        /// redo is enabled.
        /// </summary>
        private void label2_MouseDown(object sender, MouseEventArgs e)
        {
            if (picturebox_redo_enable)
            {
                pictureBox_redo.Image = Properties.Resources.blue17_next_c;
            }
        }

        /// <summary>
        /// Releasing label2 performs the redo and then refreshes both buttons, doing nothing when
        /// redo is disabled.
        /// </summary>
        private void label2_MouseUp(object sender, MouseEventArgs e)
        {
            if (picturebox_redo_enable)
            {
               do_redo();
                set_undo_redo_button();
            }
        }


        /// <summary>
        /// Automatic assignment of the base hours. It takes a snapshot, writes automake=0 to
        /// gset.ini and opens the assignment dialog. On OK it applies the returned list, runs the
        /// data-apply form and reloads the grid. On cancel it rolls back to the snapshot. In both
        /// cases the form closes when set_ldb_fix(false) returns true.
        /// </summary>
        void button1_Click(object sender, EventArgs e)
        {
            //기준시수 자동배정
            re_select_cells(true);
            // The snapshot is taken before the dialog opens, so the cancel branch can return to
            // exactly this state with do_undo.
            backup_temp();
            // isot is passed to the dialog as true in normal mode and false in jundam mode.
            bool isot = true;
            if (isjundam){isot = false;}

            // Writes "0" to key automake in section gset of gset.ini before the dialog is created.
            inicls.IniControl.setIni(@".\gset.ini", "gset", "automake", "0");
            dravalio.schoolmaster.edjindoini.Form1 fm = new dravalio.schoolmaster.edjindoini.Form1(ayear, isot);
            if (fm.ShowDialog() == DialogResult.OK)
            {
                // Ee_nae is read before Dispose, because the form's data goes away once it is
                // disposed.
                List<string> na = fm.Ee_nae;
                fm.Dispose();
                sm_main.Form_haksa o = new sm_main.Form_haksa(1);
                // jindo_dell_wnae is called with four empty strings before down_hakgongsj2 applies
                // the list returned by the dialog.
                o.jindo_dell_wnae("", "", "", "");
                o.Dispose();
                down_hakgongsj2(na);
                // Only normal (non-jundam) mode runs fix_jujaetong_subj_jindo_new for the semester
                // from get_hakgi(), with a wait cursor shown during the call.
                if (isjundam == false)
                {
                    Cursor.Current = Cursors.WaitCursor;
                    dravalio.schoolmaster.subj_tong.popup_subj_edit oo = new dravalio.schoolmaster.subj_tong.popup_subj_edit(1);
                    oo.fix_jujaetong_subj_jindo_new(get_hakgi(), "", false);
                    oo.Dispose();
                    Cursor.Current = Cursors.Default;
                }
                // The data-apply form is created with code 508 and shown modally, so the steps
                // below wait until it closes.
                dravalio.schoolmaster.apply_alldata.Form1 fm2 = new dravalio.schoolmaster.apply_alldata.Form1(508);
                fm2.ShowDialog();
                fm2.Dispose();

                // When set_ldb_fix(false) returns true, reload_from is set so the form is marked
                // for reloading, and the form is closed.
                if (set_ldb_fix(false))
                {
                    reload_from = true;
                    this.Close();
                }
                // When checking is editable, the check ini and check subjects are reloaded before
                // load_data, so the grid is rebuilt with current settings.
                if (canedit_gumjung)
                {
                    load_gumjungini();
                    set_gumjung_subj();
                }
                load_data();

                // These flags mark the data as changed for later saving. do_setchasi is false on
                // this path, while DieaseUpdateEventMethod sets it to true.
                jucha_changed = true;
                data_changed = true;
                do_setchasi = false;
                data_changed_timesave = true;
                set_tonghap_sisu();
            }
            else
            {
                // On cancel the dialog is disposed and the snapshot from backup_temp is undone.
                // This happens only if undo is enabled.
                fm.Dispose();
                if (picturebox_undo_enable)
                {
                    do_undo();
                    set_undo_redo_button();
                }
            }
            // set_ldb_fix is checked again after either branch, so the form can also close after a
            // cancel.
            if (set_ldb_fix(false))
            {
                reload_from = true;
                this.Close();
            }
        }

        /// <summary>
        /// Opens the edjindo2_form_gun window without blocking, passing it a list of subject keys
        /// in the form grade학년_semester학기_subject for both semesters, plus the current key. The
        /// window reports the chosen progress row back through FormSendEvent_sj, which
        /// DieaseUpdateEventMethod handles.
        /// </summary>
        private void button8_Click(object sender, EventArgs e)
        {
            // The semester passed to the window is "1" by default, or "2" when radioButton_hak2 is
            // checked.
            string gs = "1";                     
            if (radioButton_hak2.Checked) { gs = "2"; }
            if (isjundam)
            {
                // In jundam mode the combo text has the form subject-grade, so gr_ban[0] is the
                // subject and gr_ban[1] is the grade. Every item must contain "-", because fg[1]
                // is read for each one.
                string[] gr_ban = comboBox1.Text.Split(new string[] { "-" }, StringSplitOptions.None);
                bool b1 = false;
                bool b2 = false;
                
                List<string> fij = new List<string>();

                // Example: item "X-3" adds "3학년_1학기_X" and "3학년_2학기_X". Items for the same subject
                // and grade add nothing new, because of the Contains checks.
                for (int i = 0; i < comboBox1.Items.Count; i++)
                {
                    string[] fg = comboBox1.Items[i].ToString().Split(new string[] { "-" }, StringSplitOptions.None);
                    if (fg[0] != "창체")
                    {
                        // Skips "창체", "A", "B", and items whose first character is_chang_y
                        // accepts. These items still count toward the grade flags below.
                        if (is_chang_y(fg[0][0].ToString()) == false && fg[0] != "A" && fg[0] != "B")
                        {
                            string ssj = fg[1] + "학년_1학기_" + fg[0];
                            if (fij.Contains(ssj) == false) { fij.Add(ssj); }
                            ssj = fg[1] + "학년_2학기_" + fg[0];
                            if (fij.Contains(ssj) == false) { fij.Add(ssj); }
                        }
                    }
                    // b1 and b2 record whether any item belongs to grade 1 or grade 2. Each such
                    // grade gets its two "통합" keys appended once, after the loop.
                    if (fg[1] == "1") { b1 = true; }
                    else if (fg[1] == "2") { b2 = true; }
                }
                if (b1) { fij.Add("1학년_1학기_통합"); fij.Add("1학년_2학기_통합"); }
                if (b2) { fij.Add("2학년_1학기_통합"); fij.Add("2학년_2학기_통합"); }
                string[] ddd = comboBox1.Text.Split(new string[] { "-" }, StringSplitOptions.None);
                // The current key uses the semester from get_hakgi(), for example "3학년_2학기_X" when
                // the combo shows "X-3" in semester 2.
                string now_sj = ddd[1] + "학년_" + get_hakgi() + "학기_" + ddd[0];
                dravalio.schoolmaster.edjindo2_form_gun.edjindo fm = new dravalio.schoolmaster.edjindo2_form_gun.edjindo(gr_ban[1], gr_ban[0], gs);
                fm.Ee_subjlist = fij;
                fm.Ee_nowsubj = now_sj;
                // Only jundam mode passes selected_subj to the window.
                fm.Ee_jdsubt = selected_subj;
                fm.FormSendEvent_sj += new dravalio.schoolmaster.edjindo2_form_gun.edjindo.FormSendDataHandler(DieaseUpdateEventMethod);
                fm.Show();
            }
            else
            {
                // In normal mode each combo item is only a subject name, so the grade comes from
                // ayear; "A" and "B" are left out.
                List<string> fij = new List<string>();

                for (int i = 0; i < comboBox1.Items.Count; i++)
                {
                    if (comboBox1.Items[i].ToString() != "A" && comboBox1.Items[i].ToString() != "B")
                    {
                        fij.Add(ayear + "학년_1학기_" + comboBox1.Items[i].ToString());
                        fij.Add(ayear + "학년_2학기_" + comboBox1.Items[i].ToString());
                    }
                }
                string now_sj = ayear + "학년_" + get_hakgi() + "학기_" + comboBox1.Text;
                dravalio.schoolmaster.edjindo2_form_gun.edjindo fm = new dravalio.schoolmaster.edjindo2_form_gun.edjindo(ayear, comboBox1.Text, gs);
                fm.Ee_subjlist = fij;
                fm.Ee_nowsubj = now_sj;
                fm.FormSendEvent_sj += new dravalio.schoolmaster.edjindo2_form_gun.edjindo.FormSendDataHandler(DieaseUpdateEventMethod);
                fm.Show();
            }
        }
        /// <summary>
        /// Applies a row sent back by the picking window. arg is split on "レ". Fields 1 to 10 go
        /// into fixed columns of one selected row, and field 11 goes into Column10 only when the
        /// combo shows "통합". Field 0 is not used. Fewer than 11 fields, or no selected cell, ends
        /// the method with no change.
        /// </summary>
        private void DieaseUpdateEventMethod(object arg)
        {
            string[] a = arg.ToString().Split(new string[] { "レ" }, StringSplitOptions.None);
            if (a.Length < 11) { return; }
            // Collects each selected row index once, because several selected cells can share a
            // row, then sorts the indexes ascending.
            List<int> selnum = new List<int>();
            DataGridViewSelectedCellCollection d = dataGridView1.SelectedCells;
            for (int i = 0; i < d.Count; i++)
            {
                int snum = d[i].RowIndex;
                if (selnum.Contains(snum) == false)
                {
                    selnum.Add(snum);
                }
            }
            if (selnum.Count == 0) { return; }
            selnum.Sort();
            int o_row = -1;
            string kind = "";
            // o_row ends as the highest selected row for which is_hjg returns "". kind holds the
            // label of the last locked row seen. Example: rows 3, 4, 5 with is_hjg "", "2", ""
            // give o_row = 5 and kind "주제통합".
            for (int i = 0; i < selnum.Count; i++)
            {
                int mnum = selnum[i];
                string hjg = is_hjg(mnum);
                if (hjg == "") { o_row = mnum; }
                else if (hjg == "1") { kind = "행사"; }
                else if (hjg == "2") { kind = "주제통합"; }
                else if (hjg == "3") { kind = "고정진도"; }
            }
            // If every selected row is locked, the message names the locked kind and nothing is
            // written.
            if (o_row == -1)
            {
                show_popup_message("선택한 진도는 《" + kind + "》이기 때문에 변경할 수 없습니다.", kjuclass.Form1.image_selection._convert);
                return;
            }
            // The snapshot is taken before any cell is written, so undo returns the row to its
            // earlier values.
            re_select_cells(true);
            backup_temp();
            re_select_cells(true);
            backup_temp();
            // isnotloading stays false while the ten or eleven cells are assigned and is set back
            // to true afterwards.
            isnotloading = false;
            dataGridView1["Column1", o_row].Value = a[1];
            dataGridView1["Column2", o_row].Value = a[2];
            dataGridView1["Column5", o_row].Value = a[3];
            dataGridView1["Column6", o_row].Value = a[4];
            dataGridView1["Column3", o_row].Value = a[5];
            dataGridView1["Column4", o_row].Value = a[6];
            dataGridView1["Column7", o_row].Value = a[7];
            dataGridView1["Column9", o_row].Value = a[8];
            dataGridView1["Column55", o_row].Value = a[9];
            dataGridView1["Column_sp3", o_row].Value = a[10];
            if (a.Length >= 12)
            {
                if (comboBox1.Text == "통합")
                {
                    dataGridView1["Column10", o_row].Value = a[11];
                }
            }
            isnotloading = true;
            // The row is saved at once. do_setchasi is set to true so the change is handled as one
            // that needs its periods recalculated.
            save_db();
            data_changed = true;
            do_setchasi = true;
            data_changed_timesave = true;
        }

        /// <summary>
        /// Checks that every name in ar_jlist2 exists as a table in sj1.mdb, and then in sj2.mdb.
        /// If either database lacks any name, add_jundamsubj(false) runs once, creating only
        /// missing tables and clearing none.
        /// </summary>
        public void set_ini_jundamsubj()
        {
            List<string> file_list = new List<string>();
            OleDbConnection Conns = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + @"sj1.mdb");
            Conns.Open();
            // The restriction array filters on TABLE_TYPE "TABLE", so views and system tables are
            // left out; ItemArray[2] is the TABLE_NAME column.
            DataTable Tablef = Conns.GetOleDbSchemaTable(OleDbSchemaGuid.Tables,
                new object[] { null, null, null, "TABLE" });
            for (int i = 0; i < Tablef.Rows.Count; i++)
            {
                string ss = Tablef.Rows[i].ItemArray[2].ToString();
                // file_list gets only names that appear in ar_jlist2, each one once, so its count
                // matches ar_jlist2.Count only when every listed name was found.
                if (ar_jlist2.Contains(ss))
                {
                    if (file_list.Contains(ss) == false) { file_list.Add(ss); }
                }
            }
            Conns.Close();
            // Returning here skips the sj2.mdb check, because add_jundamsubj already handles both
            // databases.
            if (file_list.Count != ar_jlist2.Count)
            {
                add_jundamsubj(false);
                return;
            }
            file_list.Clear();
            Conns = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + @"sj2.mdb");
            Conns.Open();
            Tablef = Conns.GetOleDbSchemaTable(OleDbSchemaGuid.Tables,
                new object[] { null, null, null, "TABLE" });
            for (int i = 0; i < Tablef.Rows.Count; i++)
            {
                string ss = Tablef.Rows[i].ItemArray[2].ToString();
                if (ar_jlist2.Contains(ss))
                {
                    if (file_list.Contains(ss) == false) { file_list.Add(ss); }
                }
            }
            Conns.Close();
            if (file_list.Count != ar_jlist2.Count)
            {
                add_jundamsubj(false);
            }
        }
        /// <summary>
        /// Builds the jundam progress tables. After a check that must return "2", it reads the
        /// jundam assignments, makes sure the class and subject tables exist, and copies the
        /// progress tables. It then makes sure four tables per assignment key exist in both sj1.mdb
        /// and sj2.mdb. With overwrite set to true, tables that already exist are first emptied.
        /// </summary>
        public void add_jundamsubj(bool overwrite)
        {
            dravalio.schoolmaster.smhamsu.Form_smhamsu fm = new dravalio.schoolmaster.smhamsu.Form_smhamsu(1, Location, Size);
            string ad_am = fm.gaedb_amho_search();
            fm.Dispose();
            
            // Any result other than "2" leaves every database unchanged.
            if (ad_am != "2") { return; }
            string ba = "0";
            List<string> jd = new List<string>();


            OleDbConnection Conns = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + @"jundam.mdb");
            Conns.Open();
            OleDbCommand Comm = new OleDbCommand("Select jyear, jsubj, jban, hakgi1, hakgi2 From jundam order by jyear, jsubj", Conns);
            OleDbDataReader Readers = Comm.ExecuteReader();
            while (Readers.Read())
            {
                // The key is year_firstletter_class. Example: jyear "3", jsubj "XY", jban "2"
                // gives "3_X_2". Subjects that share a first character give the same key, and
                // jsubj must not be empty.
                string ss = Readers[0].ToString() + "_" + Readers[1].ToString()[0] + "_" + Readers[2].ToString();
                if (jd.Contains(ss) == false) { jd.Add(ss); }
            }
            Readers.Close();
            // Receives the open jundam.mdb connection, so it must run before Conns.Close().
            add_bname_suh_s_db_j(Conns);
            Conns.Close();
            // The check subjects are read from key subj in section gumjung of smm.ini and split on
            // "_".
            string[] gumjung_subj = inicls.IniControl.getIni(@".\smm.ini", "gumjung", "subj").Split(new string[] { "_" }, StringSplitOptions.None);
            new smhamsu.Class1().copy_jindo_table_j("sj", jd, ba, gumjung_subj, overwrite);

            OleDbConnection Conn1 = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + @"sj1.mdb");
            Conn1.Open();
            OleDbConnection Conn2 = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + @"sj2.mdb");
            Conn2.Open();

            List<string> ja1 = new List<string>();
            List<string> ja2 = new List<string>();
            // Table names containing TMPCLP are left out of both lists of existing names.
            DataTable Table_sj1 = Conn1.GetOleDbSchemaTable(OleDbSchemaGuid.Tables,
                new object[] { null, null, null, "TABLE" });
            for (int i = 0; i < Table_sj1.Rows.Count; i++)
            {
                string ss = Table_sj1.Rows[i].ItemArray[2].ToString();
                if (!ss.Contains("TMPCLP")) { ja1.Add(ss); }
            }
            DataTable Table_sj2 = Conn2.GetOleDbSchemaTable(OleDbSchemaGuid.Tables,
                new object[] { null, null, null, "TABLE" });
            for (int i = 0; i < Table_sj2.Rows.Count; i++)
            {
                string ss = Table_sj2.Rows[i].ItemArray[2].ToString();
                if (!ss.Contains("TMPCLP")) { ja2.Add(ss); }
            }

            foreach (string e_ve in jd)
            {
                string[] dd = e_ve.Split(new string[] { "_" }, StringSplitOptions.None);
                // For "3_X_2": ddd is "3X" and ddd_gyo is "3X_2", which gives the tables 3Xcc,
                // 3Xmm, 3X_2cc and 3X_2mm.
                string ddd = (dd[0] + dd[1]);
                string ddd_gyo = dd[0] + dd[1] + "_" + dd[2];

                string m1c1 = ddd + "mm";
                string m1c2 = ddd + "cc";
                string m2c1 = ddd_gyo + "mm";
                string m2c2 = ddd_gyo + "cc";
                string[] list = { m1c2, m1c1, m2c2, m2c1 };
                // Overwrite deletes every row of each table that already exists, in both
                // databases, but keeps the table itself.
                if (overwrite == true)
                {
                    foreach (string e_ve2 in list)
                    {
                        if (ja1.Contains(e_ve2))
                        {
                            OleDbCommand Comminfo3 = new OleDbCommand("delete from " + e_ve2, Conn1);
                            Comminfo3.ExecuteNonQuery();
                        }
                        if (ja2.Contains(e_ve2))
                        {
                            OleDbCommand Comminfo3 = new OleDbCommand("delete from " + e_ve2, Conn2);
                            Comminfo3.ExecuteNonQuery();
                        }
                    }
                }
                foreach (string e_ve2 in list)
                {
                    if (ja1.Contains(e_ve2) == false)
                    {
                        // Layout: sno is the autonumber key. Three groups of dan, dana, nae and
                        // youngyuk follow, with suffixes none, 1 and 2. Then come idx, bigo, jj,
                        // pp (default 1) and sp1 to sp3.
                        string yc1 = "Create table " + e_ve2
                            + " (sno counter primary key not null, "  //0
                            + "dan varchar(50), "                        //1
                            + "dana memo, "                              //2
                            + "nae varchar(200), "                       //3
                            + "youngyuk varchar(10), "                   //4
                            + "dan1 varchar(50), "                       //5
                            + "dana1 memo, "                             //6
                            + "nae1 varchar(200), "                      //7
                            + "youngyuk1 varchar(10), "                  //8
                            + "dan2 varchar(50), "                       //9
                            + "dana2 memo, "                             //10
                            + "nae2 varchar(200), "                      //11
                            + "youngyuk2 varchar(10), "                  //12
                            + "idx int, "                                //13
                            + "bigo memo, "                              //14
                            + "jj varchar(1), "                          //15
                            + "pp varchar(1) default 1, "                //16
                            + "sp1 varchar(100), "                       //17
                            + "sp2 varchar(200), "                       //18
                            + "sp3 memo)";                               //19
                        OleDbCommand Comminfo = new OleDbCommand(yc1, Conn1);
                        Comminfo.ExecuteNonQuery();
                        // Adding the name to the list means a later key that gives the same table
                        // name skips the create. For example, "3_X_1" and "3_X_2" both give 3Xmm
                        // and 3Xcc.
                        ja1.Add(e_ve2);
                    }
                    // sj2.mdb gets the same layout, so both databases hold matching tables.
                    if (ja2.Contains(e_ve2) == false)
                    {
                        string yc1 = "Create table " + e_ve2
                            + " (sno counter primary key not null, "  //0
                            + "dan varchar(50), "                        //1
                            + "dana memo, "                              //2
                            + "nae varchar(200), "                       //3
                            + "youngyuk varchar(10), "                   //4
                            + "dan1 varchar(50), "                       //5
                            + "dana1 memo, "                             //6
                            + "nae1 varchar(200), "                      //7
                            + "youngyuk1 varchar(10), "                  //8
                            + "dan2 varchar(50), "                       //9
                            + "dana2 memo, "                             //10
                            + "nae2 varchar(200), "                      //11
                            + "youngyuk2 varchar(10), "                  //12
                            + "idx int, "                                //13
                            + "bigo memo, "                              //14
                            + "jj varchar(1), "                          //15
                            + "pp varchar(1) default 1, "                //16
                            + "sp1 varchar(100), "                       //17
                            + "sp2 varchar(200), "                       //18
                            + "sp3 memo)";                               //19
                        OleDbCommand Comminfo = new OleDbCommand(yc1, Conn2);
                        Comminfo.ExecuteNonQuery();
                        ja2.Add(e_ve2);
                    }
                }
            }
            Conn1.Close();
            Conn2.Close();
        }

        /// <summary>
        /// Uses the open jundam connection to collect year+class keys and year+subject keys.
        /// Example: jyear "3", jban "2" gives "32". For each class key missing from bname.mdb, it
        /// copies table ban into the key name and table seat into "s_" plus the key. For each
        /// subject key missing from suh_s.mdb, it copies table ex. Both files are then copied with
        /// copy_db_to_user.
        /// </summary>
        private void add_bname_suh_s_db_j(OleDbConnection Connj)
        {
            List<string> ja = new List<string>();
            List<string> ja_suh = new List<string>();
            OleDbCommand Comm_ban = new OleDbCommand("Select jyear, jban, jsubj From jundam order by jyear, jban", Connj);
            OleDbDataReader Readers_ban = Comm_ban.ExecuteReader();
            while (Readers_ban.Read())
            {
                string ss = (Readers_ban[0].ToString() + Readers_ban[1].ToString());
                if (ja.Contains(ss) == false) { ja.Add(ss); }
                ss = (Readers_ban[0].ToString() + Readers_ban[2].ToString());
                if (ja_suh.Contains(ss) == false) { ja_suh.Add(ss); }
            }
            Readers_ban.Close();

            List<string> file_list = new List<string>();
            OleDbConnection Conns = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + @"bname.mdb");
            Conns.Open();
            DataTable Table = Conns.GetOleDbSchemaTable(OleDbSchemaGuid.Tables,
                new object[] { null, null, null, "TABLE" });
            for (int i = 0; i < Table.Rows.Count; i++)
            {
                string ss = Table.Rows[i].ItemArray[2].ToString();
                if (!ss.Contains("TMPCLP"))
                {
                    file_list.Add(ss);
                }
            }
            foreach (string e_ve in ja)
            {
                if (file_list.Contains(e_ve) == false)
                {
                    // SELECT INTO copies the template's columns and rows but not its key, so bno
                    // is made the primary key in the next statement.
                    OleDbCommand Comminfo = new OleDbCommand("select * into " + e_ve + " from ban", Conns);
                    Comminfo.ExecuteNonQuery();
                    Comminfo = new OleDbCommand("alter table " + e_ve + " add primary key(bno)", Conns);
                    Comminfo.ExecuteNonQuery();
                    Comminfo = new OleDbCommand("select * into s_" + e_ve + " from seat", Conns);
                    Comminfo.ExecuteNonQuery();
                    Comminfo = new OleDbCommand("alter table s_" + e_ve + " add primary key(bno)", Conns);
                    Comminfo.ExecuteNonQuery();
                }
            }
            Conns.Close();

            file_list.Clear();
            Conns = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + @"suh_s.mdb");
            Conns.Open();
            Table = Conns.GetOleDbSchemaTable(OleDbSchemaGuid.Tables,
                new object[] { null, null, null, "TABLE" });
            for (int i = 0; i < Table.Rows.Count; i++)
            {
                string ss = Table.Rows[i].ItemArray[2].ToString();
                if (!ss.Contains("TMPCLP"))
                {
                    file_list.Add(ss);
                }
            }
            foreach (string e_ve in ja_suh)
            {
                if (file_list.Contains(e_ve) == false)
                {
                    // New subject tables come from template ex, and prim is then set as their
                    // primary key.
                    OleDbCommand Comminfo = new OleDbCommand("select * into " + e_ve + " from ex", Conns);
                    Comminfo.ExecuteNonQuery();
                    Comminfo = new OleDbCommand("alter table " + e_ve + " add primary key(prim)", Conns);
                    Comminfo.ExecuteNonQuery();
                }
            }
            Conns.Close();
            // The copies are made only after both connections are closed.
            copy_db_to_user("bname.mdb");
            copy_db_to_user("suh_s.mdb");
        }

        #endregion Methods

        /// <summary>
        /// Korean (국어) ordering. The dialog opens with gs "1" when the label shows weekday-fixed
        /// mode. On OK it snapshots the grid and applies the chosen mode: "1" orders by weekday,
        /// anything else by unit. It then recomputes the periods for all rows and reloads the grid.
        /// </summary>
        private void button_guk_Click(object sender, EventArgs e)
        {
            //국어
            string gs = "0";
            if (label_guksun.Text == "(요일별고정)") { gs = "1"; }
            popup_guk fm2 = new popup_guk(ayear, gs);
            if (fm2.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                re_select_cells(true);
                backup_temp();
                if (fm2.Guksun == "1")
                {
                    // The label text stores the current mode, which guksun_set_jindo and the next
                    // dialog read back.
                    label_guksun.Text = "(요일별고정)";
                    guk_youl();
                }
                else
                {
                    label_guksun.Text = "(단원별)";
                    guk_sun();
                }
                data_changed = true;
                new apply_guksun.Class1().set_chasi_all();
                load_data();
                this.Cursor = System.Windows.Forms.Cursors.Default;
            }
            fm2.Dispose();
        }

        /// <summary>
        /// Reapplies the mode stored in the label. Any text other than "(단원별)" leads to guk_youl.
        /// </summary>
        private void guksun_set_jindo()
        {
            if (label_guksun.Text == "(단원별)")
            {
                guk_sun();
            }
            else
            {
                guk_youl();
            }
        }
        /// <summary>
        /// Orders by unit. First, in the ConStr database, year_table rows with asubj 듣, 읽 or 쓰 and
        /// ailsu 1 or 5 get asubj 국. Then, in sj1.mdb and sj2.mdb, table 국's sno is renumbered in
        /// three passes. The renumbering assumes 국 has fewer than 5000 rows, so new numbers stay
        /// below the 5000 mark.
        /// </summary>
        private void guk_sun()
        {
            OleDbConnection Conn = new OleDbConnection(ConStr);
            Conn.Open();
            OleDbCommand Commu = new OleDbCommand("update year_table set asubj = '국' where asubj in ('듣', '읽', '쓰') and ailsu in ('1', '5')", Conn);
            Commu.ExecuteNonQuery();
            Conn.Close();
            OleDbConnection Conns = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + @"sj1.mdb");
            Conns.Open();
            // First pass: each row moves to 5000 upward in its current order. This frees 1 upward,
            // and "sno >= 5000" then marks rows not yet placed.
            int i = 5000;
            OleDbCommand Comm1 = new OleDbCommand("Select sno2 From 국 order by sno", Conns);
            OleDbDataReader Readers = Comm1.ExecuteReader();
            while (Readers.Read())
            {
                // Rows are found by sno2, which the renumbering does not change.
                OleDbCommand Comm0 = new OleDbCommand("update 국 set sno = " + i.ToString() + " where sno2 = " + Readers[0].ToString(), Conns);
                Comm0.ExecuteNonQuery();
                i++;
            }
            Readers.Close();
            // The unit prefixes "1." through "10." are LIKE patterns; "1.%" needs the dot second,
            // so it does not take a unit starting "10.".
            string[] dan = { "1.%", "2.%", "3.%", "4.%", "5.%", "6.%", "7.%", "8.%", "9.%", "10.%" };
            string[] youngyuk;
            // ayear 11, 12 and 13 use three areas; any other value uses two.
            if (ayear == "11" || ayear == "12" || ayear == "13")
            {
                youngyuk = new string[3] { "듣말", "읽기", "쓰기" };
            }
            else
            {
                youngyuk = new string[2] { "듣말쓰", "읽기" };
            }
            i = 1;
            // Second pass: numbers run from 1, unit by unit and area by area. Example: with two
            // areas, unit 1's 듣말쓰 rows come first, then unit 1's 읽기 rows, then unit 2.
            foreach (string ds in dan)
            {
                for (int j = 0; j < youngyuk.Length; j++)
                {
                    OleDbCommand Comm = new OleDbCommand("Select sno2 From 국 where sno >= 5000 and ayoung = '" + youngyuk[j] + "' and sdan like '" + ds.Replace("'", "''") + "' order by sno", Conns);
                    Readers = Comm.ExecuteReader();
                    while (Readers.Read())
                    {
                        OleDbCommand Comm0 = new OleDbCommand("update 국 set sno = " + i.ToString() + " where sno2 = " + Readers[0].ToString(), Conns);
                        Comm0.ExecuteNonQuery();
                        i++;
                    }
                    Readers.Close();
                }
            }
            // Third pass: rows that matched no unit or area keep their earlier relative order and
            // are numbered after the placed ones.
            OleDbCommand Comm2 = new OleDbCommand("Select sno2 From 국 where sno >= 5000 order by sno", Conns);
            Readers = Comm2.ExecuteReader();
            while (Readers.Read())
            {
                OleDbCommand Comm0 = new OleDbCommand("update 국 set sno = " + i.ToString() + " where sno2 = " + Readers[0].ToString(), Conns);
                Comm0.ExecuteNonQuery();
                i++;
            }
            Readers.Close();
            Conns.Close();
            // sj2.mdb goes through the same three passes with the same unit and area lists.
            Conns = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + @"sj2.mdb");
            Conns.Open();
            i = 5000;
            OleDbCommand Comm11 = new OleDbCommand("Select sno2 From 국 order by sno", Conns);
            Readers = Comm11.ExecuteReader();
            while (Readers.Read())
            {
                OleDbCommand Comm0 = new OleDbCommand("update 국 set sno = " + i.ToString() + " where sno2 = " + Readers[0].ToString(), Conns);
                Comm0.ExecuteNonQuery();
                i++;
            }
            Readers.Close();
            i = 1;
            foreach (string ds in dan)
            {
                for (int j = 0; j < youngyuk.Length; j++)
                {
                    OleDbCommand Comm = new OleDbCommand("Select sno2 From 국 where sno >= 5000 and ayoung = '" + youngyuk[j].Replace("'", "''") + "' and sdan like '" + ds.Replace("'", "''") + "' order by sno", Conns);
                    Readers = Comm.ExecuteReader();
                    while (Readers.Read())
                    {
                        OleDbCommand Comm0 = new OleDbCommand("update 국 set sno = " + i.ToString() + " where sno2 = " + Readers[0].ToString(), Conns);
                        Comm0.ExecuteNonQuery();
                        i++;
                    }
                    Readers.Close();
                }
            }
            OleDbCommand Comm21 = new OleDbCommand("Select sno2 From 국 where sno >= 5000 order by sno", Conns);
            Readers = Comm21.ExecuteReader();
            while (Readers.Read())
            {
                OleDbCommand Comm0 = new OleDbCommand("update 국 set sno = " + i.ToString() + " where sno2 = " + Readers[0].ToString(), Conns);
                Comm0.ExecuteNonQuery();
                i++;
            }
            Readers.Close();
            Conns.Close();
        }
        /// <summary>
        /// Orders by weekday. The area list is chosen by the same ayear rule as guk_sun, and
        /// guk_youl_gojung does the ordering.
        /// </summary>
        private void guk_youl()
        {
            if (ayear == "11" || ayear == "12" || ayear == "13")
            {
                string[] youngyuk = { "듣말", "읽기", "쓰기" };
                guk_youl_gojung(youngyuk);
            }
            else
            {
                string[] youngyuk = { "듣말쓰", "읽기" };
                guk_youl_gojung(youngyuk);
            }
        }
    }
}
