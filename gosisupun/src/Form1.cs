/*
 * Handles the hour-count editor: it colours labels and text boxes on hover, checks typed values
 * against reference numbers, saves edits to an OleDb database and reloads the whole screen from
 * it. A typed change in t2_TextChanged or the title box sets text_changed only while stok is true.
 * The Leave and MouseLeave handlers then save when that flag is set and clear it, and each save
 * that opens its own connection ends with backup_db. load_f_data is the read path: it fills
 * reference labels through input_gijunsisu, text boxes, hakja boxes, changche boxes and
 * per-subject sums in one connection, then calls set_label. Almost every branch is chosen by the
 * grade string in ayear, grouped in the pairs "1"/"2", "3"/"4" and "5"/"6"; other values match
 * none of the branches.
 */
using System;
using System.Drawing;

using System.Windows.Forms;
using System.Data.OleDb;

namespace dravalio.schoolmaster.gosisupun
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Resets one fixed group of labels to their resting colours: most get Lavender and the
        /// last four get LightSteelBlue.
        /// </summary>
        void set_subj_labelbackcolor_ini12() {
            label2.BackColor = Color.Lavender;
            label8.BackColor = Color.Lavender;
            label17.BackColor = Color.Lavender;

            label18.BackColor = Color.Lavender;
            label19.BackColor = Color.Lavender;
            label20.BackColor = Color.Lavender;
            label20.BackColor = Color.Lavender;
            label7.BackColor = Color.Lavender;

            label6.BackColor = Color.Lavender;
            label9.BackColor = Color.Lavender;
            label5.BackColor = Color.Lavender;
            label27.BackColor = Color.LightSteelBlue;
            label28.BackColor = Color.LightSteelBlue;

            label29.BackColor = Color.LightSteelBlue;
            label30.BackColor = Color.LightSteelBlue;
            // Runs after the reset so that the colours set_anjun_sisu_backcolor applies are not
            // overwritten by the Lavender above.
            set_anjun_sisu_backcolor();
        }
        void set_subj_labelbackcolor_ini34()
        {
            label75.BackColor = Color.Lavender;
            // A chained assignment gives both labels the same colour in one statement.
            label72.BackColor = label71.BackColor = Color.Lavender;

            label70.BackColor = Color.Lavender;
            label69.BackColor = Color.Lavender;
            label68.BackColor = label65.BackColor = Color.Lavender;

            label63.BackColor = Color.Lavender;
            label62.BackColor = label59.BackColor = Color.Lavender;

            label53.BackColor = Color.Lavender;
            label52.BackColor = Color.Lavender;
            label14.BackColor = Color.Lavender;
            label13.BackColor = Color.Lavender;
            label12.BackColor = Color.Lavender;
            label11.BackColor = Color.Lavender;

            // As in the other reset methods, the final four labels of the group take
            // LightSteelBlue instead of Lavender.
            label44.BackColor = Color.LightSteelBlue;
            label43.BackColor = Color.LightSteelBlue;
            label42.BackColor = Color.LightSteelBlue;
            label41.BackColor = Color.LightSteelBlue;
        }
        /// <summary>
        /// Same reset for a third label group; its last four labels again get LightSteelBlue.
        /// </summary>
        void set_subj_labelbackcolor_ini56()
        {
            label93.BackColor = Color.Lavender;
            label86.BackColor = label84.BackColor = Color.Lavender;

            label83.BackColor = Color.Lavender;
            label82.BackColor = Color.Lavender;
            label81.BackColor = label80.BackColor = Color.Lavender;

            label79.BackColor = Color.Lavender;
            label50.BackColor = Color.Lavender;
            label48.BackColor = label45.BackColor = Color.Lavender;

            label39.BackColor = Color.Lavender;
            label16.BackColor = Color.Lavender;
            label89.BackColor = Color.Lavender;
            label90.BackColor = Color.Lavender;
            label91.BackColor = Color.Lavender;
            label88.BackColor = Color.Lavender;

            label58.BackColor = Color.LightSteelBlue;
            label57.BackColor = Color.LightSteelBlue;
            label56.BackColor = Color.LightSteelBlue;
            label55.BackColor = Color.LightSteelBlue;
        }

        /// <summary>
        /// Hover highlight for an hour text box. The box turns yellow, then its Tag string and
        /// control name are handed to set_teduri, and the Tag goes to set_bsisu_bcolor_enter. Tag
        /// must be set on every box wired to this handler, because calling ToString on a null Tag
        /// throws NullReferenceException.
        /// </summary>
        private void t1_MouseEnter(object sender, EventArgs e)
        {
            // The cast throws InvalidCastException if the handler is ever attached to a control
            // that is not a TextBox.
            TextBox tm = (TextBox)sender;
            string tname = tm.Name;
            tm.BackColor = Color.Yellow;

            set_teduri(tm.Tag.ToString(), tname);

            set_bsisu_bcolor_enter(tm.Tag.ToString());
        }

        /// <summary>
        /// Undoes the hover state set by t1_MouseEnter. It hides the square marker labels for the
        /// current grade pair, sets the box back to white and resets the label colours. It then
        /// reapplies the special colour where needed and finally lets set_bsisu_bcolor_leave
        /// restore the colours linked to the box's Tag.
        /// </summary>
        private void t1_MouseLeave(object sender, EventArgs e)
        {
            TextBox tm = (TextBox)sender;
            string tname = tm.Name;

            // Only the marker labels of the pair that ayear belongs to are hidden; any other ayear
            // value hides none.
            if (ayear == "1" || ayear == "2")
            {
                label_backsquare.Visible = false;
            }
            else if (ayear == "3" || ayear == "4") 
            {
                label_squre31.Visible = false;
                label_squre32.Visible = false;
            }
            else if (ayear == "5" || ayear == "6") 
            {
                label_squre51.Visible = false;
                label_squre52.Visible = false;
            }
            tm.BackColor = Color.White;

            // This general reset also clears the colours of the special labels, which is why the
            // check below may have to reapply them.
            set_subj_labelbackcolor_ini();

            if (ayear == "1" || ayear == "2")
            {
                // For grades 1 and 2, a box whose name contains "tb_cy15" gets
                // set_anjun_sisu_backcolor reapplied after the reset above.
                if (tname.Contains("tb_cy15")) {
                    set_anjun_sisu_backcolor();
                }
            }

            set_bsisu_bcolor_leave(tm.Tag.ToString());
        }
        /// <summary>
        /// Saves on focus loss, but only when t2_TextChanged has marked an edit since the last
        /// save.
        /// </summary>
        private void t1_Leave(object sender, EventArgs e)
        {
            if (text_changed)
            {
                save_textbox_changed_db(sender);
            }
        }
        /// <summary>
        /// Writes one box's value to the table named in aayear. The row is the one whose gt column
        /// equals the box's Name, and its gsisuin column is set to the box's text. The connection
        /// is opened and closed here, the pending-edit fields sisuvalue and ttt are cleared, and
        /// backup_db runs after a successful update.
        /// </summary>
        void save_textbox_changed_db(object sender)
        {
            TextBox tm = (TextBox)sender;
            // An empty box is written back as "0", both in the control and in the stored value.
            if (tm.Text == "") tm.Text = "0";

            // The flag is checked again here, so the method is harmless if called when nothing has
            // changed.
            if (text_changed)
            {
                OleDbConnection Conn = new OleDbConnection(ConStr);
                Conn.Open();
                // OleDb binds "?" placeholders by position, not by name, so the value must be
                // added before the gt key. For example, Text "12" and Name "tb_x" would set
                // gsisuin to "12" on the row where gt is "tb_x".
                string strsk = "update " + aayear + " set gsisuin = ? where gt = ?";
                OleDbCommand cmd = new OleDbCommand(strsk, Conn);
                cmd.Parameters.AddWithValue("?", tm.Text);
                cmd.Parameters.AddWithValue("?", tm.Name);
                cmd.ExecuteNonQuery();
                Conn.Close();

                sisuvalue = "";
                ttt = "";

                backup_db();
            }
            // The flag is cleared whether or not an update ran.
            text_changed = false;//텍스트가 변하지 않았어요.
        }
        /// <summary>
        /// Variant for batch saves. It uses a connection the caller has already opened and leaves
        /// it open, and it runs no backup_db, so the caller must close the connection and back up
        /// afterwards. Unlike the other overload, it writes without checking text_changed.
        /// </summary>
        void save_textbox_changed_db(object sender, OleDbConnection Conn)
        {
            TextBox tm = (TextBox)sender;

            if (tm.Text == "") tm.Text = "0";
            string strsk = "update " + aayear + " set gsisuin = ? where gt = ?";
            OleDbCommand cmd = new OleDbCommand(strsk, Conn);
            cmd.Parameters.AddWithValue("?", tm.Text);
            cmd.Parameters.AddWithValue("?", tm.Name);
            cmd.ExecuteNonQuery();
            sisuvalue = "";
            ttt = "";
            text_changed = false;
        }
        /// <summary>
        /// Stand-alone save of one changche cell. It opens a connection, writes the cell and its
        /// mirrored gsisup value through the four-argument overload, closes the connection, runs
        /// backup_db and clears the pending-edit fields.
        /// </summary>
        void save_changche_youngyuk(string bname, string vv) {
            OleDbConnection Conn = new OleDbConnection(ConStr);
            Conn.Open();
            save_changche_youngyuk(bname, vv, true, Conn);
            Conn.Close();

            backup_db();

            sisuvalue = "";
            ttt = "";
        }
        /// <summary>
        /// Takes both the column and the row from the last two characters of bname. The last
        /// character picks the y column and the one before it picks the sno row. For example, bname
        /// "c23" with ayear "4" gives "update changche_d4 set y3 = ? where sno = 2". bname must
        /// have at least two characters and end in a digit, or indexing or int.Parse throws.
        /// </summary>
        void save_changche_youngyuk(string bname, string vv, bool save_gsisup, OleDbConnection Conn) {

            string cp = bname[bname.Length - 1].ToString();
            string st = bname[bname.Length - 2].ToString();
            string ff = "y" + cp;
            string dbname = "changche_d" + ayear;

            // The row number is pasted into the SQL text rather than bound, so it has to be the
            // single character taken from bname.
            string strsk = "update " + dbname + " set " + ff + " = ? where sno = " + st;

            OleDbCommand cmd = new OleDbCommand(strsk, Conn);
            cmd.Parameters.AddWithValue("?", vv);
            cmd.ExecuteNonQuery();

            // The column digit minus one picks the matching box in cyoung, so a "3" maps to
            // cyoung[2]. That box must exist, or the index throws once save_gsisup is true.
            int aa = int.Parse(cp) - 1;
            // When requested, the box's current text is also copied into gsisup{ayear}, keyed by
            // that box's Name, so the two tables stay in step.
            if (save_gsisup)
            {
                dbname = "gsisup" + ayear;

                strsk = "update " + dbname + " set gsisuin = ? where gt = ?";
                cmd = new OleDbCommand(strsk, Conn);
                cmd.Parameters.AddWithValue("?", cyoung[aa].Text);
                cmd.Parameters.AddWithValue("?", cyoung[aa].Name);
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Compares a typed hour count with the reference number kept in the box's AccessibleName
        /// and shows the difference as a tooltip and a text colour. For example, with reference
        /// "17", typing "20" gives rest 3, so the tooltip reads "+3" in blue. Clearing the box
        /// counts as 0 and gives "-17" in red. Both the text and AccessibleName must parse as
        /// integers, otherwise int.Parse throws.
        /// </summary>
        private void t2_TextChanged(object sender, EventArgs e)
        {
            TextBox tm = (TextBox)sender;
            string cm = "";

            if (tm.Text != "")
            {
                // set_label is refreshed here only when the text is non-empty and stok is true.
                if (stok)
                {
                    set_label();
                }
                cm = tm.Text;
            }
            else
            {
                cm = "0";
            }

            int rest = int.Parse(cm) - int.Parse(tm.AccessibleName);

            if (rest==0)
            {
                toolTip1.SetToolTip(tm, "0");
                tm.ForeColor = Color.Black;
            }
            else if (rest>0)
            {
                string ad = "+" + rest.ToString();
                toolTip1.SetToolTip(tm, ad);
                tm.ForeColor = Color.Blue;
            }
            else 
            {
                toolTip1.SetToolTip(tm, rest.ToString());
                tm.ForeColor = Color.Red;
            }

            // Only while stok is true does an edit mark the form dirty and record its value and
            // box name in sisuvalue and ttt, which is what the Leave handlers later act on. The
            // total and colour checks below run in every case.
            if (stok)
            {
                text_changed = true;
                apply_changed = true;
                ischanged = true;
                sisuvalue = tm.Text;
                ttt = tm.Name;

            }
            // These five refreshes run after every text change, so the totals and colours follow
            // each keystroke.
            set_subj_total_check();

            set_changche_totalsisu_check();

            set_bsisu_textcolor_all();

            set_yeartime_backcolor();

            set_cansisu();
        }

        /// <summary>
        /// Title edits only mark the form dirty; saving happens when the mouse or the focus leaves
        /// the box.
        /// </summary>
        private void textBox_title_TextChanged(object sender, EventArgs e)
        {
            if (stok)
            {
                ischanged = true;
                text_changed = true;
            }
        }
        /// <summary>
        /// Mouse leave and focus leave both save. Because save_title_db clears text_changed,
        /// whichever comes second finds nothing to do.
        /// </summary>
        private void textBox_title_MouseLeave(object sender, EventArgs e)
        {
            if (text_changed)
            {
                save_title_db();
            }
        }
        private void textBox_title_Leave(object sender, EventArgs e)
        {
            if (text_changed)
            {
                save_title_db();
            }
        }

        //입력중 ctl+z
        private void textBox_title_KeyDown(object sender, KeyEventArgs e)
        {
            // Modifiers must equal exactly Control, so this branch matches plain Ctrl+Z only. With
            // Shift also held, control falls through to the redo branch below.
            if (e.Modifiers == Keys.Control && e.KeyCode == Keys.Z)
            {
                if (picturebox_undo_enable)
                {
                    do_undo();
                }
                // The undo and redo buttons are refreshed even when undo was not available.
                set_undo_redo_button();

                return;
            }

            // Ctrl+Shift+Z performs a redo when one is available, then refreshes the buttons the
            // same way.
            if (e.Shift && e.Control && e.KeyCode == Keys.Z)
            {
                if (picturebox_redo_enable)
                {
                    do_redo();
                }
                set_undo_redo_button();

                return;
            }
        }

        /// <summary>
        /// Stores the title text in the gmemo row whose gg is '0'. Each single quote is doubled so
        /// that the text stays inside the SQL string literal; for example, a'b is sent as 'a''b'.
        /// backup_db runs after the update.
        /// </summary>
        void save_title_db()
        {
            OleDbConnection Conn = new OleDbConnection(ConStr);
            Conn.Open();

            string strsk = "update gmemo set gt = '" + textBox_title.Text.Replace("'", "''") + "' where gg = '0'";
            OleDbCommand cmd = new OleDbCommand(strsk, Conn);
            cmd.ExecuteNonQuery();

            Conn.Close();

            backup_db();

            text_changed = false;
        }

        /// <summary>
        /// Sets the heading labels for the current grade. First all three pair labels are cleared
        /// and only the one for ayear's pair is filled, then the six year labels are filled from
        /// the number read from inis.ini. For an odd grade, labels 1, 3 and 5 show that year and
        /// labels 2, 4 and 6 show the year after. For an even grade, labels 1, 3 and 5 show the
        /// year before and labels 2, 4 and 6 show that year. The label for ayear's own grade is
        /// highlighted yellow.
        /// </summary>
        void set_hakyun_label() {
            label25.Text = "";
            label46.Text = "";
            label60.Text = "";

            if (ayear == "1" || ayear == "2")
            {
                label25.Text = ayear + " 학년";
            }
            else if (ayear == "3" || ayear == "4")
            {
                label46.Text = ayear + " 학년";
            }
            else if (ayear == "5" || ayear == "6")
            {
                label60.Text = ayear + " 학년";
            }

            // int.Parse throws if the ini value is missing or not a number.
            int nyear = int.Parse(inicls.IniControl.getIni(".\\inis.ini", "ayear", "ayear"));

            int before_year = nyear - 1;
            int next_year = nyear + 1;

            if (ayear == "1" || ayear == "3" || ayear == "5")
            {
                string hakyun_year;

                // A chained assignment puts the same text on all three odd-grade labels.
                label_y1.Text = hakyun_year = label_y3.Text = label_y5.Text = nyear.ToString() + "년";

                label_y2.Text = hakyun_year = label_y4.Text = label_y6.Text = next_year.ToString() + "년";

                if (ayear == "1")
                {
                    label_y1.BackColor = Color.Yellow;
                }
                else if (ayear== "3")
                {
                    label_y3.BackColor = Color.Yellow;
                }
                else if (ayear == "5")
                {
                    label_y5.BackColor = Color.Yellow;
                }
            }
            else 
            {
                string hakyun_year;

                // For an even grade the base year belongs to the second year of the pair, so the
                // odd-grade labels show one year earlier.
                label_y1.Text = hakyun_year = label_y3.Text = label_y5.Text = before_year.ToString() + "년";

                label_y2.Text = hakyun_year = label_y4.Text = label_y6.Text = nyear.ToString() + "년";

                if (ayear == "2")
                {
                    label_y2.BackColor = Color.Yellow;
                }
                else if (ayear == "4")
                {
                    label_y4.BackColor = Color.Yellow;
                }
                else if (ayear == "6")
                {
                    label_y6.BackColor = Color.Yellow;
                }
            }
        }
        /// <summary>
        /// Reads the user and school settings from two ini files into fields and builds the window
        /// title from the year and school values.
        /// </summary>
        void read_userdir() {
            userdir = inicls.IniControl.getIni(".\\usd.ini", "login", "user");
            hakyear = inicls.IniControl.getIni(".\\inis.ini", "ayear", "ayear");
            ahak = inicls.IniControl.getIni(".\\usd.ini","login", "ahak");

            this.Text = hakyear + "학년도 " + ahak + "초등학교 교육과정 편제";
        }
        /// <summary>
        /// Loads everything shown for the current grade through one connection that is opened here
        /// and closed at the end. It fills, in order: reference labels from gijunsisu, reference
        /// values and then saved values for tbarr, the hakja boxes and their sums and titles, the
        /// changche boxes, and the subject sums. set_label runs last, once every label is filled.
        /// </summary>
        void load_f_data()
        {
            OleDbConnection Conn = new OleDbConnection(ConStr);
            Conn.Open();

            //기준시수
            comboBox1.Text = "17주";
            string strSql = "Select num, gsisu From gijunsisu order by num ";
            OleDbCommand Cmd = new OleDbCommand(strSql, Conn);
            OleDbDataReader myData1 = Cmd.ExecuteReader();

            // Each gijunsisu row is passed on by its num, and input_gijunsisu keeps only the
            // numbers that belong to the current grade.
            while (myData1.Read())
            {
                input_gijunsisu(myData1.GetInt32(0), myData1[1].ToString());
            }

            // The reference values go into AccessibleName before the saved values go into Text. If
            // t2_TextChanged is attached to these boxes, every reference it parses is then already
            // set.
            strSql = "Select g17주 From gsisup7 order by gnum ";
            Cmd = new OleDbCommand(strSql, Conn);
            myData1 = Cmd.ExecuteReader();

            // fv pairs the rows, in gnum order, with tbarr by position, so the table must not hold
            // more rows than tbarr has boxes.
            int fv = 0;
            while (myData1.Read())
            {
                tbarr[fv].AccessibleName = myData1[0].ToString();
                fv++;
            }
            myData1.Close();

            if (ayear == "1" || ayear == "2")
            {
                // For grades 1 and 2, these four boxes get fixed reference values in place of the
                // ones read from the table.
                tb_cy151.AccessibleName = "14";
                tb_cy152.AccessibleName = "16";

                tb_cy153.AccessibleName = "17";
                tb_cy154.AccessibleName = "17";

                // The value is worked out only while anjun_gijusisu is still 0, through another
                // form's method that reuses this open connection. Once it is non-zero, later loads
                // skip the call.
                if (anjun_gijusisu == 0)
                {
                    //학기수가 있는지 확인해서 기본db 학년별 수업주수 구해서 db에 기록하기
                    dravalio.schoolmaster.g_siilsu_get.Form1 gsisuf = new dravalio.schoolmaster.g_siilsu_get.Form1(1);
                    anjun_gijusisu = gsisuf.get_korea_anjunsisu(ayear, Conn);
                }
            }
            string sfield = "g" + comboBox1.Text;
            // Both gsisuin and the week column are selected, but only gsisuin (column 0) is copied
            // into the boxes.
            strSql = "Select gsisuin, " + sfield + "  From " + aayear + " order by gnum ";
            Cmd = new OleDbCommand(strSql, Conn);
            myData1 = Cmd.ExecuteReader();

            fv = 0;
            while (myData1.Read())
            {
                tbarr[fv].Text = myData1[0].ToString();
                fv++;
            }
            myData1.Close();

            fv = 0;
            // Rows marked 'AA' fill hj_tba in sp1 order and rows marked 'BB' fill hj_tbb. The two
            // hakja_set_hap calls after that then total each set.
            strSql = "Select nn From hakja" + ayear + " where jj = 'AA' order by sp1";
            Cmd = new OleDbCommand(strSql, Conn);
            myData1 = Cmd.ExecuteReader();

            while (myData1.Read())
            {
                hj_tba[fv].Text = myData1[0].ToString();
                fv++;
            }
            myData1.Close();

            fv = 0;
            strSql = "Select nn From hakja" + ayear + " where jj = 'BB' order by sp1";
            Cmd = new OleDbCommand(strSql, Conn);
            myData1 = Cmd.ExecuteReader();

            while (myData1.Read())
            {
                hj_tbb[fv].Text = myData1[0].ToString();
                fv++;
            }
            myData1.Close();

            hakja_set_hap("a");
            hakja_set_hap("b");

            // The 'a0' row supplies the heading for set a, shown in the label of the current grade
            // pair. If several rows match, the last one read is the one that stays.
            strSql = "Select nn From hakja" + ayear + " where jj = 'a0'";
            Cmd = new OleDbCommand(strSql, Conn);
            myData1 = Cmd.ExecuteReader();

            while (myData1.Read())
            {
                if (ayear == "1" || ayear == "2")
                {
                    hakja_12a.Text = get_hakja_titlename("a", myData1[0].ToString());
                }
                else if (ayear == "3" || ayear == "4") 
                {
                    hakja_34a.Text = get_hakja_titlename("a", myData1[0].ToString());
                }
                else if (ayear == "5" || ayear == "6") 
                {
                    hakja_56a.Text = get_hakja_titlename("a", myData1[0].ToString());
                }
            }
            myData1.Close();

            // The 'b0' row supplies the heading for set b in the same way.
            strSql = "Select nn From hakja" + ayear + " where jj = 'b0'";
            Cmd = new OleDbCommand(strSql, Conn);
            myData1 = Cmd.ExecuteReader();

            while (myData1.Read())
            {
                if (ayear == "1" || ayear == "2")
                {
                    hakja_12b.Text = get_hakja_titlename("b",myData1[0].ToString());
                }
                else if (ayear == "3" || ayear == "4") 
                {
                    hakja_34b.Text = get_hakja_titlename("b", myData1[0].ToString());
                }
                else if (ayear == "5" || ayear == "6") 
                {
                    hakja_56b.Text = get_hakja_titlename("b", myData1[0].ToString());
                }
            }
            myData1.Close();

            string dbname = "changche_d" + ayear;

            // The rows are read in sno order and mapped by position: the first row goes to
            // cyoung1, the second to cyoung2, and so on, with a fifth row going to anjun for
            // grades 1 and 2. The return value of Read is not checked, so the table must hold at
            // least four rows, or five for grades 1 and 2. With fewer rows, reading a column
            // throws InvalidOperationException.
            strSql = "Select y1, y2, y3, y4 From " + dbname + " order by sno";
            Cmd = new OleDbCommand(strSql, Conn);
            myData1 = Cmd.ExecuteReader();

            myData1.Read();
            for (int i = 0; i < 4; i++)
            {
                cyoung1[i].Text = myData1[i].ToString();
            }
            myData1.Read();
            for (int i = 0; i < 4; i++)
            {
                cyoung2[i].Text = myData1[i].ToString();
            }
            myData1.Read();
            for (int i = 0; i < 4; i++)
            {
                cyoung3[i].Text = myData1[i].ToString();
            }
            myData1.Read();
            for (int i = 0; i < 4; i++)
            {
                cyoung4[i].Text = myData1[i].ToString();
            }
            if (ayear == "1" || ayear == "2")
            {
                myData1.Read();
                for (int i = 0; i < 4; i++)
                {
                    anjun[i].Text = myData1[i].ToString();
                }
            }
            myData1.Close();

            // When changcheyoungyuk_punsung is set, every box in cyoung is disabled and the
            // per-grade totals are computed on the still-open connection. Otherwise the four
            // per-row box groups are hidden instead.
            if (changcheyoungyuk_punsung)
            {
                foreach (TextBox ct in cyoung) {
                    ct.Enabled = false;//창체 영역은 편성이 되어도 텍스트박스 사용을 하지 않습니다. 저장 시킬 필요가 없어요...
                }
                set_changche_youngyuk_hap(Conn);//학년별 합계를 계산해 줍니다.
            }
            else
            {
                //학년별 개별 창체 차시별 영역은 보이지 않게 합니다. 저장하지 않을 것임으로 숨겨서 글씨를 보이지 않게 합니다.
                foreach (TextBox ct in cyoung1)
                {
                    ct.Visible = false;
                }
                foreach (TextBox ct in cyoung2)
                {
                    ct.Visible = false;
                }
                foreach (TextBox ct in cyoung3)
                {
                    ct.Visible = false;
                }
                foreach (TextBox ct in cyoung4)
                {
                    ct.Visible = false;
                }
            }
            //과목별 합계 내기
            if (ayear == "1" || ayear == "2")
            {
                // Each query adds up gsisuin over both grades of the pair. Some labels total two
                // subjects together through IN, such as the pair at 659. If no row matches, SUM
                // returns DBNull, which ToString turns into an empty label.
                strSql = "Select sum(gsisuin) From " + aayear + " where (gsub = '국어') and (gyear in ('1', '2')) ";

                Cmd = new OleDbCommand(strSql, Conn);
                myData1 = Cmd.ExecuteReader();

                myData1.Read();
                label_ag2.Text = myData1[0].ToString();
                myData1.Close();

                strSql = "Select sum(gsisuin) From " + aayear + " where (gsub = '수학') and (gyear in ('1', '2')) ";

                Cmd = new OleDbCommand(strSql, Conn);
                myData1 = Cmd.ExecuteReader();

                myData1.Read();
                label_cg2.Text = myData1[0].ToString();
                myData1.Close();

                strSql = "Select sum(gsisuin) From " + aayear + " where (gsub = '바른생활') and (gyear in ('1', '2')) ";

                Cmd = new OleDbCommand(strSql, Conn);
                myData1 = Cmd.ExecuteReader();

                myData1.Read();
                label_hg2.Text = myData1[0].ToString();
                myData1.Close();

                strSql = "Select sum(gsisuin) From " + aayear + " where (gsub = '슬기로운생활') and (gyear in ('1', '2')) ";

                Cmd = new OleDbCommand(strSql, Conn);
                myData1 = Cmd.ExecuteReader();

                myData1.Read();
                label_ig2.Text = myData1[0].ToString();
                myData1.Close();

                strSql = "Select sum(gsisuin) From " + aayear + " where (gsub = '즐거운생활') and (gyear in ('1', '2')) ";

                Cmd = new OleDbCommand(strSql, Conn);
                myData1 = Cmd.ExecuteReader();

                myData1.Read();
                label_jg2.Text = myData1[0].ToString();
                myData1.Close();

                strSql = "Select sum(gsisuin) From " + aayear + " where (gsub = '창체') and (gyear in ('1', '2')) ";

                Cmd = new OleDbCommand(strSql, Conn);
                myData1 = Cmd.ExecuteReader();

                myData1.Read();
                label_kg2.Text = myData1[0].ToString();
                myData1.Close();
            }

            // For grades 3 and 4 the same query is repeated per subject or subject group, each sum
            // going to its own label.
            if (ayear == "3" || ayear == "4")
            {
                strSql = "Select sum(gsisuin) From " + aayear + " where (gsub = '국어') and (gyear in ('3', '4')) ";

                Cmd = new OleDbCommand(strSql, Conn);
                myData1 = Cmd.ExecuteReader();

                myData1.Read();
                label_ag4.Text = myData1[0].ToString();
                myData1.Close();

                strSql = "Select sum(gsisuin) From " + aayear + " where (gsub in ('사회', '도덕')) and (gyear in ('3', '4')) ";

                Cmd = new OleDbCommand(strSql, Conn);
                myData1 = Cmd.ExecuteReader();

                myData1.Read();
                label_bg4.Text = myData1[0].ToString();
                myData1.Close();

                strSql = "Select sum(gsisuin) From " + aayear + " where (gsub = '수학') and (gyear in ('3', '4')) ";

                Cmd = new OleDbCommand(strSql, Conn);
                myData1 = Cmd.ExecuteReader();

                myData1.Read();
                label_cg4.Text = myData1[0].ToString();
                myData1.Close();

                strSql = "Select sum(gsisuin) From " + aayear + " where (gsub in ('과학', '실과')) and (gyear in ('3', '4')) ";

                Cmd = new OleDbCommand(strSql, Conn);
                myData1 = Cmd.ExecuteReader();

                myData1.Read();
                label_dg4.Text = myData1[0].ToString();
                myData1.Close();

                strSql = "Select sum(gsisuin) From " + aayear + " where (gsub = '체육') and (gyear in ('3', '4')) ";

                Cmd = new OleDbCommand(strSql, Conn);
                myData1 = Cmd.ExecuteReader();

                myData1.Read();
                label_eg4.Text = myData1[0].ToString();
                myData1.Close();

                strSql = "Select sum(gsisuin) From " + aayear + " where (gsub in ('음악', '미술')) and (gyear in ('3', '4')) ";

                Cmd = new OleDbCommand(strSql, Conn);
                myData1 = Cmd.ExecuteReader();

                myData1.Read();
                label_fg4.Text = myData1[0].ToString();
                myData1.Close();

                strSql = "Select sum(gsisuin) From " + aayear + " where (gsub = '영어') and (gyear in ('3', '4')) ";

                Cmd = new OleDbCommand(strSql, Conn);
                myData1 = Cmd.ExecuteReader();

                myData1.Read();
                label_gg4.Text = myData1[0].ToString();
                myData1.Close();

                strSql = "Select sum(gsisuin) From " + aayear + " where (gsub = '창체') and (gyear in ('3', '4')) ";

                Cmd = new OleDbCommand(strSql, Conn);
                myData1 = Cmd.ExecuteReader();

                myData1.Read();
                label_kg4.Text = myData1[0].ToString();
                myData1.Close();

            }

            // For grades 5 and 6 the subject groups are the same as for grades 3 and 4, and the
            // sums go to the labels ending in 6.
            if (ayear == "5" || ayear == "6")
            {
                strSql = "Select sum(gsisuin) From " + aayear + " where (gsub = '국어') and (gyear in ('5', '6')) ";

                Cmd = new OleDbCommand(strSql, Conn);
                myData1 = Cmd.ExecuteReader();

                myData1.Read();
                label_ag6.Text = myData1[0].ToString();
                myData1.Close();

                strSql = "Select sum(gsisuin) From " + aayear + " where (gsub in ('사회', '도덕')) and (gyear in ('5', '6')) ";

                Cmd = new OleDbCommand(strSql, Conn);
                myData1 = Cmd.ExecuteReader();

                myData1.Read();
                label_bg6.Text = myData1[0].ToString();
                myData1.Close();

                strSql = "Select sum(gsisuin) From " + aayear + " where (gsub = '수학') and (gyear in ('5', '6')) ";

                Cmd = new OleDbCommand(strSql, Conn);
                myData1 = Cmd.ExecuteReader();

                myData1.Read();
                label_cg6.Text = myData1[0].ToString();
                myData1.Close();

                strSql = "Select sum(gsisuin) From " + aayear + " where (gsub in ('과학', '실과')) and (gyear in ('5', '6')) ";

                Cmd = new OleDbCommand(strSql, Conn);
                myData1 = Cmd.ExecuteReader();

                myData1.Read();
                label_dg6.Text = myData1[0].ToString();
                myData1.Close();

                strSql = "Select sum(gsisuin) From " + aayear + " where (gsub = '체육') and (gyear in ('5', '6')) ";

                Cmd = new OleDbCommand(strSql, Conn);
                myData1 = Cmd.ExecuteReader();

                myData1.Read();
                label_eg6.Text = myData1[0].ToString();
                myData1.Close();

                strSql = "Select sum(gsisuin) From " + aayear + " where (gsub in ('음악', '미술')) and (gyear in ('5', '6')) ";

                Cmd = new OleDbCommand(strSql, Conn);
                myData1 = Cmd.ExecuteReader();

                myData1.Read();
                label_fg6.Text = myData1[0].ToString();
                myData1.Close();

                strSql = "Select sum(gsisuin) From " + aayear + " where (gsub = '영어') and (gyear in ('5', '6')) ";

                Cmd = new OleDbCommand(strSql, Conn);
                myData1 = Cmd.ExecuteReader();

                myData1.Read();
                label_gg6.Text = myData1[0].ToString();
                myData1.Close();

                strSql = "Select sum(gsisuin) From " + aayear + " where (gsub = '창체') and (gyear in ('5', '6')) ";

                Cmd = new OleDbCommand(strSql, Conn);
                myData1 = Cmd.ExecuteReader();

                myData1.Read();
                label_kg6.Text = myData1[0].ToString();
                myData1.Close();

            }
            // The connection is closed before set_label, which works only from the labels and
            // boxes filled above.
            Conn.Close();
            set_label();


        }
        /// <summary>
        /// Routes one gijunsisu value to a reference label according to ayear. The two grades of a
        /// pair share one set of labels, and each even grade's row numbers are one higher than its
        /// odd partner's. For example, num 3 fills label_ag3 when ayear is "3", and num 4 fills the
        /// same label when ayear is "4". Numbers not listed for the current grade leave every label
        /// unchanged.
        /// </summary>
        void input_gijunsisu(int num, string gsisu)
        {
            switch (ayear)
            {
                case "1":

                    switch (num)
                    {
                        case 1:
                            label_ag1.Text = gsisu;
                            break;
                        case 11:
                            label_cg1.Text = gsisu;
                            break;
                        case 33:
                            label_hg1.Text = gsisu;
                            break;
                        case 35:
                            label_ig1.Text = gsisu;
                            break;
                        case 37:
                            label_jg1.Text = gsisu;
                            break;
                        case 39:
                            label_kg1.Text = gsisu;
                            break;
                        // These are grade 2's numbers; here they match a case that does nothing,
                        // so they leave the grade 1 labels alone.
                        case 34:
                        case 36:
                        case 38:

                            break;
                        case 45:
                            label_tg1.Text = gsisu;
                            break;
                    }
                    break;
                case "2":
                    switch (num)
                    {
                        case 2:
                            label_ag1.Text = gsisu;
                            break;
                        case 12:
                            label_cg1.Text = gsisu;
                            break;
                        case 34:
                            label_hg1.Text = gsisu;
                            break;
                        case 36:
                            label_ig1.Text = gsisu;
                            break;
                        case 38:
                            label_jg1.Text = gsisu;
                            break;
                        case 40:
                            label_kg1.Text = gsisu;
                            break;
                        // Grade 1's numbers are likewise passed over when loading grade 2.
                        case 35:
                        case 37:
                        case 39:
                            break;
                        case 46:
                            label_tg1.Text = gsisu;
                            break;
                    }
                    break;
                case "3":
                    switch (num)
                    {
                        case 3:
                            label_ag3.Text = gsisu;
                            break;
                        case 7:
                            label_bg3.Text = gsisu;
                            break;
                        case 13:
                            label_cg3.Text = gsisu;
                            break;
                        case 17:
                            label_dg3.Text = gsisu;
                            break;
                        case 21:
                            label_eg3.Text = gsisu;
                            break;
                        case 25:
                            label_fg3.Text = gsisu;
                            break;
                        case 29:
                            label_gg3.Text = gsisu;
                            break;
                        case 41:
                            label_kg3.Text = gsisu;
                            break;
                        case 47:
                            label_tg3.Text = gsisu;
                            break;
                    }
                    break;
                case "4":
                    switch (num)
                    {
                        case 4:
                            label_ag3.Text = gsisu;
                            break;
                        case 8:
                            label_bg3.Text = gsisu;
                            break;
                        case 14:
                            label_cg3.Text = gsisu;
                            break;
                        case 18:
                            label_dg3.Text = gsisu;
                            break;
                        case 22:
                            label_eg3.Text = gsisu;
                            break;
                        case 26:
                            label_fg3.Text = gsisu;
                            break;
                        case 30:
                            label_gg3.Text = gsisu;
                            break;
                        case 42:
                            label_kg3.Text = gsisu;
                            break;
                        case 48:
                            label_tg3.Text = gsisu;
                            break;
                    }
                    break;
                // Grades 5 and 6 share the labels ending in 5, with grade 6 using each number plus
                // one.
                case "5":
                    switch (num)
                    {
                        case 5:
                            label_ag5.Text = gsisu;
                            break;
                        case 9:
                            label_bg5.Text = gsisu;
                            break;
                        case 15:
                            label_cg5.Text = gsisu;
                            break;
                        case 19:
                            label_dg5.Text = gsisu;
                            break;
                        case 23:
                            label_eg5.Text = gsisu;
                            break;
                        case 27:
                            label_fg5.Text = gsisu;
                            break;
                        case 31:
                            label_gg5.Text = gsisu;
                            break;
                        case 43:
                            label_kg5.Text = gsisu;
                            break;
                        case 49:
                            label_tg5.Text = gsisu;
                            break;
                    }
                    break;
                case "6":
                    switch (num)
                    {
                        case 6:
                            label_ag5.Text = gsisu;
                            break;
                        case 10:
                            label_bg5.Text = gsisu;
                            break;
                        case 16:
                            label_cg5.Text = gsisu;
                            break;
                        case 20:
                            label_dg5.Text = gsisu;
                            break;
                        case 24:
                            label_eg5.Text = gsisu;
                            break;
                        case 28:
                            label_fg5.Text = gsisu;
                            break;
                        case 32:
                            label_gg5.Text = gsisu;
                            break;
                        case 44:
                            label_kg5.Text = gsisu;
                            break;
                        case 50:
                            label_tg5.Text = gsisu;
                            break;
                    }
                    break;
            }
        }
    }
}
