/*
 * Saves the rows of dataGridView1 to the database and edits the stored rows. save_db deletes the
 * table named by selected_subj and re-inserts each grid row inside one transaction. insert_row and
 * insert_row2 shift sno values in the database before adding a blank row, and dell_selected_row
 * removes rows by sno2; after either, the area data is re-applied and the grid reloaded. is_hjg
 * sorts rows into plain and special kinds, and its codes decide what is saved, deleted, colored
 * and counted. Row headers come from year_table dates filtered by area code and by the term split
 * st2, which is read once and then kept.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Data.OleDb;

using dravalio.schoolmaster.subj_tong;

using dravalio.schoolmaster.set_jucha_aweekt2;
using dravalio.schoolmaster.changche_nuga;

namespace dravalio.schoolmaster.edjindo2_form2
{
    public partial class edjindo : Form
    {
        /// <summary>
        /// Returns at once unless both stok and stokk are true. It opens its own connection from
        /// ConStr1 for the save and closes it afterward; the overload below repeats the guard for
        /// callers that pass their own connection.
        /// </summary>
        private void save_db()
        {
            if (!stok || !stokk) return;
            OleDbConnection Conn = new OleDbConnection(ConStr1);
            Conn.Open();
            save_db(Conn);
            Conn.Close();
        }

        private void save_db(OleDbConnection Conn)
        {
            if (!stok || !stokk) return;
            Cursor.Current = Cursors.WaitCursor;            
            DataGridView jdg = dataGridView1;

            // EndEdit commits the cell being edited, so its text is included when FormattedValue
            // is read below.
            jdg.EndEdit();

            string spi;
            int sno = 1;
            OleDbCommand cmd;

            // The delete and every per-row insert or update either all commit or all roll back. On
            // any exception the rollback runs and the exception is rethrown, so the area and
            // set_jucha steps after the try block do not run.
            OleDbTransaction tr = Conn.BeginTransaction();
            try
            {
            // Every stored row of the selected_subj table is removed first. The loop then
            // re-creates the table in grid order, so grid order becomes sno order.
            cmd = new OleDbCommand("delete from " + selected_subj, Conn, tr);
            cmd.ExecuteNonQuery();
            
            int ii;

            for (ii = 0; ii < jdg.Rows.Count; ii++)
            {
                // Rows that is_hjg classes as "1" (spi text "h") are not written to selected_subj.
                // Every other row, including "2" and "3" rows, is inserted.
                if (is_hjg(ii) != "1")
                {
                    spi = jdg[xcolumn_spi, ii].FormattedValue.ToString();
                    // An empty spi becomes the SQL literal null. Any other spi text goes into the
                    // statement without quotes, while every other column is quoted and has its
                    // single quotes doubled.
                    if (spi == "") spi = "null";
                    
                    // sgno passes through sgno_conv first, so "0123" is stored as "123" and a
                    // value starting with "5" is stored as empty.
                    cmd = new OleDbCommand("insert into " + selected_subj + " (sno, sdan, ssub, sgs, sgt, sjun, stjun, sp_t, sgno, sp_i, scs, sct, ayoung, sp1, sp2, sp3, h) " +
                       "values(" + sno.ToString() + ", '" + jdg["Column1", ii].FormattedValue.ToString().Replace("'", "''") + "', '" + jdg["Column2", ii].FormattedValue.ToString().Replace("'", "''") + "', '" + 
                       jdg["Column9", ii].FormattedValue.ToString().Replace("'", "''") + "', '" + jdg["Column16", ii].FormattedValue.ToString().Replace("'", "''") + "', '" + 
                       jdg["Column7", ii].FormattedValue.ToString().Replace("'", "''") + "', '" + jdg["Column3", ii].FormattedValue.ToString().Replace("'", "''") + "', '" + 
                       jdg["Column55", ii].FormattedValue.ToString().Replace("'", "''") + "', '" + sgno_conv(jdg["Column_sgno", ii].FormattedValue.ToString()).Replace("'", "''") + "', " + spi + ", " +
                       "'" + jdg["Column5", ii].FormattedValue.ToString().Replace("'", "''") + "', '" + jdg["Column6", ii].FormattedValue.ToString().Replace("'", "''") + "', '" + jdg["Column_ayoung", ii].FormattedValue.ToString().Replace("'", "''") + "', " +
                       "'" + jdg["Column_sp1", ii].FormattedValue.ToString().Replace("'", "''") + "', '" + jdg["Column_sp2", ii].FormattedValue.ToString().Replace("'", "''") + "', '" + jdg["Column_sp3", ii].FormattedValue.ToString().Replace("'", "''") + "', '" +
                       jdg["Column_h", ii].FormattedValue.ToString().Replace("'", "''") + "')", Conn, tr);
                    cmd.ExecuteNonQuery();                    
                    // sno goes up only for inserted rows, so it stays gap-free even when "1" rows
                    // sit between them.
                    sno++;
                }
                else
                {
                    // A "1" row instead updates scs and sct in table 행 for the record with the
                    // same sgno; here the sgno is used as shown, without sgno_conv.
                    // save_hangsa_chasi records that such an update ran.
                    cmd = new OleDbCommand("update 행 set scs ='" + jdg["Column5", ii].FormattedValue.ToString().Replace("'", "''") + "', sct = '" + jdg["Column6", ii].FormattedValue.ToString().Replace("'", "''") + "' " +
                        "where sgno = '" + jdg["Column_sgno", ii].FormattedValue.ToString().Replace("'", "''") + "'", Conn, tr);
                    cmd.ExecuteNonQuery();
                    save_hangsa_chasi = true;
                }
            }
            tr.Commit();
            }
            catch
            {
                tr.Rollback();
                throw;
            }
            
            // These steps run after the commit, on the same connection but outside the
            // transaction. For 창, year_table.mdb is opened separately and passed with Conn and the
            // current term to apply_jindo_chang_yungyuk_year_table.
            if (selected_subj != "창")
                save_selected_yungyuk(false, Conn);
            else
            {
                OleDbConnection Conn2 = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=year_table.mdb");
                Conn2.Open();
                new apply_alldata.Form1("1").apply_jindo_chang_yungyuk_year_table(get_hakgi(), Conn2, Conn);
                Conn2.Close();
            }
            
            set_jucha(Conn);
            
            now_changed = false;

            jucha_changed = true;
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Fills empty sgs values in table 창 of both sj1.mdb and sj2.mdb with area names found
        /// through the year table. Returns true when at least one row was updated.
        /// </summary>
        private bool fix_youngyuk_from_yeartable()
        {
            bool changed = false;
            OleDbConnection Connawt = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=year_table.mdb");
            OleDbConnection Connsj;
            OleDbCommand cmd;
            OleDbDataReader rs;
            Connawt.Open();
            Connsj = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=sj1.mdb");
            Connsj.Open();
            // Only rows whose sgs is exactly empty are selected. A row whose lookup returns "" is
            // left as it is, so a later run selects it again.
            string sq = "Select sgno, sno2 From 창 where sgs = ''";
            cmd = new OleDbCommand(sq, Connsj);
            rs = cmd.ExecuteReader();
            while (rs.Read())
            {
                string cy = get_cyoungyuk_from_year_table(rs[0].ToString(), Connawt);
                if (cy != "")
                {
                    // The update is keyed on the sno2 of the row just read, and it runs while the
                    // reader over the same table is still open on the same connection.
                    OleDbCommand cmdu = new OleDbCommand("update 창 set sgs = '" + cy + "' where sno2 = " + rs[1].ToString(), Connsj);
                    cmdu.ExecuteNonQuery();
                    changed = true;
                }
            }
            rs.Close();
            Connsj.Close();

            // The second database goes through the same select-and-update pass. Connawt stays open
            // across both passes and is closed last.
            Connsj = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=sj2.mdb");
            Connsj.Open();
            cmd = new OleDbCommand(sq, Connsj);
            rs = cmd.ExecuteReader();
            while (rs.Read())
            {
                string cy = get_cyoungyuk_from_year_table(rs[0].ToString(), Connawt);
                if (cy != "")
                {
                    OleDbCommand cmdu = new OleDbCommand("update 창 set sgs = '" + cy + "' where sno2 = " + rs[1].ToString(), Connsj);
                    cmdu.ExecuteNonQuery();
                    changed = true;
                }
            }
            rs.Close();
            Connsj.Close();
            Connawt.Close();
            return changed;
        }

        /// <summary>
        /// An empty sgno gets the default autonomous-activity name, in its 자율⋅자치활동 form when ayear
        /// is "1" or "2". Any other sgno is looked up in year_table by anow.
        /// </summary>
        private string get_cyoungyuk_from_year_table(string sgno, OleDbConnection Conny)
        {
            string cy = "자율활동";
            if (ayear == "1" || ayear == "2") cy = "자율⋅자치활동";
            if (sgno == "") 
                return cy;
            else
            {
                string chars = "";
                OleDbCommand cmdy;
                OleDbDataReader rsy;
                string sq = "Select asubj From year_table where anow = '" + sgno + "'";
                cmdy = new OleDbCommand(sq, Conny); 
                rsy = cmdy.ExecuteReader();
                // When several year_table rows share the anow value, the last one read decides the
                // result. With no matching row, or with an asubj code that get_cy_full does not
                // know, the result is "".
                while (rsy.Read())
                {
                    chars = get_cy_full(rsy[0].ToString());

                }
                rsy.Close();
                return chars;
            }
        }

        /// <summary>
        /// Maps a one-character area code to its full name, choosing the 자율 form by ayear. Unknown
        /// codes give "".
        /// </summary>
        private string get_cy_full(string a)
        {
            if (a == "자")
            {
                if (ayear == "1" || ayear == "2")
                    return "자율⋅자치활동";
                else
                    return "자율활동";
            }
            else if (a == "동")
                return "동아리활동";
            else if (a == "봉")
                return "봉사활동";
            else if (a == "진")
                return "진로활동";
            else
                return "";
        }

        /// <summary>
        /// Colors every cell of special rows by their is_hjg class: "1" sky blue, "3" pale green,
        /// and "2" gold, the default before the two checks. Plain rows are not touched, so any
        /// color they already had stays.
        /// </summary>
        private void set_jujae_color()
        {            
            int ii;
            for (ii = 0; ii < dataGridView1.Rows.Count; ii++)
            {
                string jj = is_hjg(ii);
                if (jj != "")
                {
                    System.Drawing.Color yy = Color.Gold;
                    if (jj == "1") yy = Color.SkyBlue;
                    else if (jj == "3") yy = Color.PaleGreen;
                    int gg;
                    for (gg = 0; gg < dataGridView1.ColumnCount; gg++)
                        dataGridView1[gg, ii].Style.BackColor = yy;
                }
            }
        }

        /// <summary>
        /// spi is checked before Column_sp1, so a row with spi "h" and sp1 "g" is class "1". Any
        /// non-empty spi other than "h" gives "2". "3" needs spi to be empty.
        /// </summary>
        private string is_hjg(int i)
        {
            //hangsa jujae fixchasi
            string aa = dataGridView1[xcolumn_spi, i].FormattedValue.ToString();
            if (aa != "")
            {
                if (aa == "h")
                    return "1";
                else
                    return "2";
            }
            else if (dataGridView1["Column_sp1", i].FormattedValue.ToString() == "g")
                return "3";
            else
                return "";
        }

        /// <summary>
        /// Same mapping as get_cy_full, except that an unknown input comes back unchanged: "창"
        /// stays "창" here, where get_cy_full gives "".
        /// </summary>
        private string conv_to_youngyuk(string a)
        {
            if (a == "자")
            {
                if (ayear == "1" || ayear =="2")
                    return "자율⋅자치활동";
                else
                    return "자율활동";
            }
            else if (a == "동")
                return "동아리활동";
            else if (a == "봉")
                return "봉사활동";
            else if (a == "진")
                return "진로활동";
            else
                return a;            
        }

        /// <summary>
        /// A leading "0" is dropped ("0123" gives "123"), a value starting with "5" becomes empty,
        /// and all other values pass unchanged. conv_4_sgno adds the "0" for three-character
        /// values.
        /// </summary>
        private string sgno_conv(string nn)
        {
            if (nn == "") return "";
            string ss = nn[0].ToString();
            if (ss == "0")
                return nn.Substring(1);
            else if (ss == "5")
                return "";
            else
                return nn;
        }

        /// <summary>
        /// Uses all five area codes, or only the first character of comboBox2's text when
        /// selected_subj is "창y"; that text must not be empty, or indexing it throws. The earlier
        /// isnotloading value is restored afterward, replacing whatever the inner call leaves.
        /// </summary>
        private void load_month_day()
        {
            if (!stokk) return;
            bool tl = isnotloading;
            isnotloading = true;
            string yungyuk = "'창', '자', '동', '봉', '진'";
            if (selected_subj == "창y")
                yungyuk = "'" + comboBox2.Text[0] + "'";
            load_month_day_select_yungyuk(yungyuk);
            isnotloading = tl;
        }

        /// <summary>
        /// Same as the overload above, but it reuses the caller's open connection instead of
        /// opening one from ConStr.
        /// </summary>
        private void load_month_day(OleDbConnection Conny)
        {
            if (!stokk) return;
            bool tl = isnotloading;
            isnotloading = true;
            string yungyuk = "'창', '자', '동', '봉', '진'";
            if (selected_subj == "창y")
                yungyuk = "'" + comboBox2.Text[0] + "'";
            load_month_day_select_yungyuk(yungyuk, Conny);
            isnotloading = tl;
        }
        
        /// <summary>
        /// Opens its connection from ConStr rather than from ConStr1, which the save path uses.
        /// </summary>
        private void load_month_day_select_yungyuk(string yungyuk)
        {
            if (!stokk) return;
            OleDbConnection Conny = new OleDbConnection(ConStr);
            Conny.Open();
            load_month_day_select_yungyuk(yungyuk, Conny);
            Conny.Close();
        }

        /// <summary>
        /// Every row header is cleared first, so rows past the last matching date end up with empty
        /// headers. isnotloading stays false until the labels are written.
        /// </summary>
        private void load_month_day_select_yungyuk(string yungyuk, OleDbConnection Conny)
        {
            isnotloading = false;
            string add1;
            if (!stokk) return;
            int jj;
            for (jj = 0; jj < dataGridView1.Rows.Count; jj++)
                dataGridView1.Rows[jj].HeaderCell.Value = "";
            dataGridView1.TopLeftHeaderCell.Value = "월.일-교시";
            // st2 is read from time_table only while it is empty, then kept in the field for later
            // calls. Rows with ano below st2 form the term chosen by radioButton_hak1, and the
            // rest form the other term; the two padding methods below use the same split.
            if (st2 == "")
            {
                OleDbCommand cmd = new OleDbCommand("Select st2 From time_table Where u1 = '2' ", Conny);
                OleDbDataReader rs = cmd.ExecuteReader();
                rs.Read();
                st2 = rs[0].ToString();
                rs.Close();
            }
            if (radioButton_hak1.Checked)
                add1 = "ano < " + st2;
            else 
                add1 = "ano >= " + st2;
            string add2, adddan;
            int row = 0;
            maxday = 0;
            string ddt;
            // Dates with ailsu "1", "5" or "4" are listed in ano order. The padding counts in
            // set_jundo_sisu_all and set_jindo_sisu_yungyuk include only "1" and "5".
            add2 = "Select adate, aday, achasi, ailsu, aweekt From year_table Where (asubj in(" + yungyuk + "))  and (" + add1 + ") and (ailsu in('1', '5', '4')) order by ano";
            OleDbCommand cmdm = new OleDbCommand(add2, Conny);
            OleDbDataReader rsm = cmdm.ExecuteReader();
            while (rsm.Read())
            {
                // Only the first RowCount dates get a header, and maxday counts those. row keeps
                // counting, so total_datachasi holds every matching date even when there are more
                // dates than rows.
                if (row < dataGridView1.RowCount)
                {
                    ddt = rsm[4].ToString();
                    // A header joins fixweek(aweekt), a space, adate, aday in parentheses, a dash
                    // and the periods shifted up by one. For example, achasi "0,2" ends the header
                    // with "-1,3".
                    adddan = fixweek(ddt) + " " + rsm[0].ToString() + "(" + rsm[1].ToString() + ")-" + fix_chasi_p1(rsm[2].ToString());
                    dataGridView1.Rows[row].HeaderCell.Value = adddan;
                    maxday = maxday + 1;
                }
                row++;                
            }
            rsm.Close();

            total_datachasi = row;
            isnotloading = true;
        }

        /// <summary>
        /// Adds one to each comma-separated period: "0,2" gives "1,3", and "" gives "". Each piece
        /// goes through int.Parse, so a blank or non-numeric piece throws FormatException.
        /// </summary>
        private string fix_chasi_p1(string cc)
        {
            if (cc == "") return "";
            string dd = "";
            foreach (string ss in cc.Split(','))
            {
                int aa = int.Parse(ss) + 1;
                dd = dd + aa.ToString() + ",";
            }
            return dd.TrimEnd(',');
        }

        /// <summary>
        /// The inverse of fix_chasi_p1: "1,3" gives "0,2". Pieces are parsed the same way.
        /// </summary>
        private string fix_chasi_m1(string cc)
        {
            if (cc == "") return "";
            string dd = "";
            foreach (string ss in cc.Split(','))
            {
                int aa = int.Parse(ss) - 1;
                dd = dd + aa.ToString() + ",";
            }
            return dd.TrimEnd(',');
        }
        
        private void set_jindo_sisu()
        {
            set_jindo_sisu_yungyuk();
        }

        /// <summary>
        /// Counts the year_table dates of all five area codes in the current term, raises that
        /// count to at least 5, and adds blank rows when the stored table has fewer rows.
        /// </summary>
        private void set_jundo_sisu_all()
        {
            if (!stokk) return;
            int tt = 0;
            OleDbConnection Conny = new OleDbConnection(ConStr);
            Conny.Open();
            if (st2 == "")
            {

                OleDbCommand cmd = new OleDbCommand("Select st2 From time_table Where u1 = '2' ", Conny);
                OleDbDataReader rs = cmd.ExecuteReader();
                rs.Read();
                st2 = rs[0].ToString();
                rs.Close();
            }
            string add1, add2;
            add1 = "";
            if (radioButton_hak1.Checked)
                add1 = "ano < " + st2;
            else 
                add1 = "ano >= " + st2;
            add2 = "Select count(ano) From year_table Where (asubj in('창', '자', '동', '봉', '진'))  and (" + add1 + ") and (ailsu in('1', '5'))";
            OleDbCommand cmdm = new OleDbCommand(add2, Conny);
            tt = int.Parse(cmdm.ExecuteScalar().ToString());
            Conny.Close();

            if (tt < 5) tt = 5;
            OleDbConnection Conn = new OleDbConnection(ConStr1);
            Conn.Open();
            add2 = "Select count(sno) From 창";
            int ttd;
            cmdm = new OleDbCommand(add2, Conn);
            ttd = int.Parse(cmdm.ExecuteScalar().ToString());
            // The row count comes from table 창, while the new rows go to the table named by
            // selected_subj. For example, 12 dates and 9 stored rows insert sno 10, 11 and 12 with
            // empty sgs, sdan and ssub; 3 dates give a target of 5.
            if (ttd < tt)
            {
                int jj = ttd + 1;
                int ii = tt - ttd;
                int kk = 0;
                while (kk < ii)
                {
                    add2 = "insert into " + selected_subj + "(sno, sgs, sdan, ssub) values(" + jj.ToString() + ", '', '', '')";
                    cmdm = new OleDbCommand(add2, Conn);
                    cmdm.ExecuteNonQuery();
                    kk++;
                    jj++;
                }
            }
            Conn.Close();
            
        }

        /// <summary>
        /// Does the same padding as set_jundo_sisu_all, but runs only when comboBox2 shows 전체. New
        /// rows get sgs from g1.
        /// </summary>
        private void set_jindo_sisu_yungyuk()
        {
            if (!stokk) return;
            if (comboBox2.Text != "전체") return;
            int tt = 0;
            OleDbConnection Conny = new OleDbConnection(ConStr);
            Conny.Open();
            if (st2 == "")
            {

                OleDbCommand cmd = new OleDbCommand("Select st2 From time_table Where u1 = '2' ", Conny);
                OleDbDataReader rs = cmd.ExecuteReader();
                rs.Read();
                st2 = rs[0].ToString();
                rs.Close();
            }
            string add1, add2;
            add1 = "";
            if (radioButton_hak1.Checked)
                add1 = "ano < " + st2;
            else
                add1 = "ano >= " + st2;

            string yy = "'창', '자', '동', '봉', '진'", g1 = "";
            if (comboBox2.Text != "전체" || comboBox2.Text == "")
            {
                yy = "'" + comboBox2.Text[0] + "'";
                g1 = comboBox2.Text;
            }

            add2 = "Select count(ano) From year_table Where (asubj in(" + yy + "))  and (" + add1 + ") and (ailsu in('1', '5'))";
            OleDbCommand cmdm = new OleDbCommand(add2, Conny);
            tt = int.Parse(cmdm.ExecuteScalar().ToString());
            Conny.Close();

            if (tt < 5) tt = 5;
            OleDbConnection Conn = new OleDbConnection(ConStr1);
            Conn.Open();
            add2 = "Select count(sno) From 창";
            string cf = comboBox2.Text[0].ToString();
            if (cf == "자" || cf == "동" || cf == "봉" || cf == "진")
                add2 = "Select count(sno) From 창y";
                
            int ttd;
            cmdm = new OleDbCommand(add2, Conn);
            ttd = int.Parse(cmdm.ExecuteScalar().ToString());
            if (ttd < tt)
            {
                int jj = ttd + 1;
                int ii = tt - ttd;
                int kk = 0;
                while (kk < ii)
                {
                    add2 = "insert into " + selected_subj + "(sno, sgs, sdan, ssub) values(" + jj.ToString() + ", '" + g1 + "', '', '')";                        
                    cmdm = new OleDbCommand(add2, Conn);
                    cmdm.ExecuteNonQuery();
                    kk++;
                    jj++;
                }
            }
            Conn.Close();
        }

        private void button_save_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Saving runs on mouse-up. save_db returns without saving when stok or stokk is false, yet
        /// the file copies, the backup check and the INI writes below still run.
        /// </summary>
        private void button_save_MouseUp(object sender, MouseEventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;
            save_db();
            data_changed = false;
            jucha_changed = true;

            // sj1.mdb, sj2.mdb, sm_md.mdb and year_table.mdb are each passed to copy_db_to_user.
            copy_db_to_user("sj1.mdb");
            copy_db_to_user("sj2.mdb");
            copy_db_to_user("sm_md.mdb");
            copy_db_to_user("year_table.mdb");
            // data_changed_timesave is set by the insert and delete paths below and cleared here
            // after the cloud backup, so a second save with no edits in between skips the backup.
            if (data_changed_timesave)
            {
                cloud_sisuhak_form.Form2 cla12 = new cloud_sisuhak_form.Form2(1);
                cla12.backup_db2("창체진도표 작업 중 저장 클릭", false);
                cla12.Dispose();
                data_changed_timesave = false;
            }

            smhamsu.Class1.copy_sj_to_backupdir();
            
            // Both gydbchanged keys in setschool.ini are set to "1", and timem in tempset.ini
            // records the label text.
            inicls.IniControl.setIni(".\\setschool.ini", "school", "gydbchanged", "1");
            inicls.IniControl.setIni(".\\setschool.ini", "school", "gydbchanged2", "1");
            inicls.IniControl.setIni(".\\tempset.ini", "set", "timem", "창체진도표 작업 후");
            this.Cursor = Cursors.Default;
        }

        private void button_save_MouseEnter(object sender, EventArgs e)
        {

        }
        
        /// <summary>
        /// Reads settings from INI files. ldb "1" in setm.ini sets restart_form, ayear from usd.ini
        /// picks the area lists, and chang_ex "1" in smm.ini shows the example panel and its
        /// controls. button_iphak is only ever made visible here, never hidden.
        /// </summary>
        private void set_subj_year()
        {
            if (inicls.IniControl.getIni(".\\setm.ini", "set", "ldb") == "1")
                restart_form = true;
            ayear = inicls.IniControl.getIni(".\\usd.ini", "login", "ayear");
            if (ayear == "1") button_iphak.Visible = true;
            set_youngyuk_item();
            
            if (inicls.IniControl.getIni(".\\smm.ini", "setm", "chang_ex") == "1")
            {
                button_ex.Text = "예시자료감추기";
                comboBox1.Visible = true;
                comboBox_ex.Visible = true;
                textBox_search.Visible = button_search.Visible = true;
                splitContainer1.Panel2Collapsed = false;
            }
            else
            {
                button_ex.Text = "예시자료보기";
                comboBox1.Visible = false;
                comboBox_ex.Visible = false;
                textBox_search.Visible = button_search.Visible = false;
                splitContainer1.Panel2Collapsed = true;
            }

        }        

        /// <summary>
        /// Returns vv minus 5, but never less than 0: 12 gives 7, and 5 or less gives 0.
        /// </summary>
        private int set_first_cell(int vv)
        {
            int vvv = vv;            
            int tt = 0;
            if (vvv > 5)
                tt = vvv - 5;
            return tt;
        }

        /// <summary>
        /// An empty input returns the current counter as text and increments sson through ref, so
        /// successive empty values get consecutive numbers. A three-character value gets a leading
        /// "0" ("123" gives "0123"), which sgno_conv strips again; other lengths pass unchanged.
        /// </summary>
        private string conv_4_sgno(string a, ref int sson)
        {
            if (a == "")
            {
                string b = sson.ToString();
                sson += 1;
                return b;
            }
            else
            {
                if (a.Length == 3)
                    return "0" + a;
                else
                    return a;
            }
        }

        /// <summary>
        /// Numbers the xcolumn_ano column from 1 to n over all rows, special rows included.
        /// get_hangsa_fix_sno reads this column.
        /// </summary>
        private void set_gridview_sno()
        {
           
            int xx = 1;
            int ii;
            for (ii = 0; ii < dataGridView1.Rows.Count; ii++)
            {
                    dataGridView1[xcolumn_ano, ii].Value = xx.ToString();
                    xx += 1;
                
            }

        }

        /// <summary>
        /// For ayear "1" or "2", the lists of comboBox2, comboBox_ex and the Column9 editor are
        /// replaced with three areas, using 자율⋅자치활동 and leaving out 봉사활동. For other years the lists
        /// are left as they were. In comboBox2, 전체 comes first, and that value routes row inserts
        /// to insert_row2.
        /// </summary>
        private void set_youngyuk_item()
        {
            if (ayear == "1" || ayear=="2")
            {
                comboBox2.Items.Clear();
                comboBox2.Items.Add("전체");
                comboBox2.Items.Add("자율⋅자치활동");
                comboBox2.Items.Add("동아리활동");
                comboBox2.Items.Add("진로활동");
                comboBox_ex.Items.Clear();
                comboBox_ex.Items.Add("자율⋅자치활동");
                comboBox_ex.Items.Add("동아리활동");
                comboBox_ex.Items.Add("진로활동");
                Column9.Items.Clear();
                Column9.Items.Add("자율⋅자치활동");
                Column9.Items.Add("동아리활동");
                Column9.Items.Add("진로활동");
            }
        }

        private void button_add_MouseUp(object sender, MouseEventArgs e)
        {
            // A cell must be selected before a row can be added; otherwise a popup asks for one.
            if (dataGridView1.SelectedCells.Count == 0)
            {
                show_popup_message("행을 추가하실 위치를 먼저 선택해주세요.", kjuclass.Form1.image_selection.ohyo);
                return;
            }
            insert_up_blank_row();
        }
        
        private void 선택된셀위에행추가ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            insert_up_blank_row();
        }

        private void 선택된셀아래에행추가ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            insert_down_blank_row();
        }

        private void 제ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            insert_up_blank_row();
        }

        private void 선택된행아래에행추가ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            insert_down_blank_row();
        }

        /// <summary>
        /// re_select_cells(true) runs before rer is read, and backup_temp runs before any change.
        /// rer + 1 turns the 0-based first selected row into the 1-based number insert_row expects,
        /// so the blank row lands at index rer. The whole new row at rer is then selected.
        /// </summary>
        private void insert_up_blank_row()
        {
            Cursor.Current = Cursors.WaitCursor;
            re_select_cells(true);
            backup_temp();
            int cc = rer + 1;
            insert_row(cc);
            dataGridView1.Rows[0].Cells[0].Selected = false;
            int ee = dataGridView1.ColumnCount;
            int ii;
            for (ii = 0; ii < ee; ii++)
                dataGridView1.Rows[rer].Cells[ii].Selected = true;

            data_changed = true;
            data_changed_timesave = true;
            set_toolstrip_label();
            set_haldongsisu();
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Inserts below the last selected row rerr instead: rerr + 2 is the 1-based number of the
        /// row after it, and row rerr + 1 is selected afterward. This path does not switch to the
        /// wait cursor.
        /// </summary>
        private void insert_down_blank_row()
        {
            re_select_cells(true);
            backup_temp();
            int cc = rerr + 2;
            insert_row(cc);
            dataGridView1.Rows[0].Cells[0].Selected = false;
            int ee = dataGridView1.ColumnCount;
            int ii;
            for (ii = 0; ii < ee; ii++)
                dataGridView1.Rows[rerr + 1].Cells[ii].Selected = true;

            data_changed = true;
            data_changed_timesave = true;
            set_toolstrip_label();
            set_haldongsisu();
        }

        private void insert_row(int aa)
        {
            OleDbConnection Conn = new OleDbConnection(ConStr1);
            Conn.Open();
            insert_row(aa, Conn);
            Conn.Close();
        }

        private void insert_row(int aa, bool loaddb)
        {
            OleDbConnection Conn = new OleDbConnection(ConStr1);
            Conn.Open();
            insert_row(aa, Conn, loaddb);
            Conn.Close();
        }

        private void insert_row(int aa, OleDbConnection Conn)
        {
            insert_row(aa, Conn, true);
        }

        /// <summary>
        /// With 전체 shown, it hands the 0-based index to insert_row2. Otherwise it shifts sno values
        /// in selected_subj and inserts the new row there.
        /// </summary>
        private void insert_row(int aa, OleDbConnection Conn, bool loaddb)
        {
            if (comboBox2.Text == "전체")
            {
                Cursor.Current = Cursors.WaitCursor;
                insert_row2(aa - 1, Conn, loaddb);
            }
            else
            {
                // 주의!! aa는 행번호이며 1부터 시작함
                aa -= get_hangsa_up_num(aa - 1);

                // aa has already been reduced by the "1" rows above the target, since save_db
                // never stores those rows in selected_subj. For example, row number 5 with two "1"
                // rows among indexes 0 to 3 gives sno 3.
                int i = dataGridView1.Rows.Count + 1; // sno의 값  
                int j = i + 1;

                OleDbCommand cmd;
                // Moves each sno from one past the row count down to aa up by one, highest first.
                // Each update then lands on an sno the previous step just freed, so no two rows
                // share an sno during the shift.
                for (int ii = i; ii >= aa; ii--)
                {
                    cmd = new OleDbCommand("update " + selected_subj + " set sno = " + j.ToString() + " where sno = " + ii.ToString(), Conn);
                    cmd.ExecuteNonQuery();
                    j -= 1;
                }

                string kk = "";
                if (comboBox2.Text != "전체")
                    kk = comboBox2.Text;
                else
                    kk = dataGridView1["Column9", aa].FormattedValue.ToString();

                // The new row takes sno aa and the area name in sgs. arrange_sno then runs over
                // the table, and the area data is saved through save_selected_yungyuk(true, Conn)
                // before the optional reload.
                cmd = new OleDbCommand("insert into " + selected_subj + "(sno, sgs) values(" + aa.ToString() + ", '" + kk.Replace("'", "''") + "')", Conn);
                cmd.ExecuteNonQuery();
                arrange_sno(selected_subj, Conn);

                if (comboBox2.Text != "전체")
                    save_selected_yungyuk(true, Conn);
                else
                {
                    OleDbConnection Conn2 = new OleDbConnection(ConStr);
                    Conn2.Open();
                    apply_alldata.Form1 cla = new apply_alldata.Form1("1");
                    cla.set_jucha_jindo_new_subj(get_hakgi(), selected_subj, Conn2, Conn);
                    Conn2.Close();
                    cla.Dispose();
                }   
                
                if (loaddb) re_load_data(Conn);
                data_changed = true;
                data_changed_timesave = true;
                if (comboBox2.Text == "전체")
                    set_toolstrip_label();
            }
        }

        /// <summary>
        /// Inserts for the 전체 view directly into table 창, with aa 0-based. Rows before the target's
        /// sno2, in sno order, get sno -4000, -3999 and so on, and the new row gets 0. For example,
        /// A(1), B(2), target C(3) become A -4000, B -3999, new 0, C 3. If no sno2 matches, every
        /// row turns negative and the new row sorts last.
        /// </summary>
        private void insert_row2(int aa, OleDbConnection Conn, bool loaddb)
        {
            string sno2 = dataGridView1["Column_sno2", aa].FormattedValue.ToString();
            int jj = -4000;
            OleDbCommand cmd;
            cmd = new OleDbCommand("Select sno2 From 창 order by sno", Conn);
            OleDbDataReader rs = cmd.ExecuteReader();
            while (rs.Read())
            {
                if (rs[0].ToString() == sno2) break;
                cmd = new OleDbCommand("update 창 set sno = " + jj.ToString() + " where sno2 = " + rs[0].ToString(), Conn);
                cmd.ExecuteNonQuery();
                jj++;
            }
            rs.Close();
            // With 전체 shown, the new row takes its sgs from the Column9 area of the target row.
            string kk = "";
            if (comboBox2.Text != "전체")
                kk = comboBox2.Text;
            else
                kk = dataGridView1["Column9", aa].FormattedValue.ToString();

            cmd = new OleDbCommand("insert into 창 (sno, sgs) values(0, '" + kk.Replace("'", "''") + "')", Conn);
            cmd.ExecuteNonQuery();
            arrange_sno("창", Conn);

            // set_jucha_jindo_new_subj is run again for 창 with the ConStr and ConStr1 connections
            // and the current term. The grid reloads only when loaddb is true.
            OleDbConnection Conn2 = new OleDbConnection(ConStr);
            Conn2.Open();
            apply_alldata.Form1 cla = new apply_alldata.Form1("1");
            cla.set_jucha_jindo_new_subj(get_hakgi(), "창", Conn2, Conn);
            Conn2.Close();
            cla.Dispose();
            
            if (loaddb) re_load_data(Conn);
            data_changed = true;
            data_changed_timesave = true;
            if (comboBox2.Text == "전체")
                set_toolstrip_label();
        }

        private void 선택된셀삭ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (rer == -1)
            {
                MessageBox.Show("삭제하실 행을 먼저 선택해 주세요.");
                return;
            }
            Cursor.Current = Cursors.WaitCursor;
            dell_selected_row();
            Cursor.Current = Cursors.Default;
        }

        private void button_dell_Click(object sender, EventArgs e)
        {
            // rer equal to -1 means no row is selected. The button also refuses when no cell is
            // selected.
            if (rer == -1 || dataGridView1.SelectedCells.Count == 0)
            {
                MessageBox.Show("삭제하실 행을 먼저 선택해 주세요.");
                return;
            }
            Cursor.Current = Cursors.WaitCursor;
            dell_selected_row();
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// In rows rer to rerr, every plain row (is_hjg "") with a non-empty sno2 is deleted from
        /// table 창 by sno2; special rows and rows without sno2 stay. After that,
        /// set_jucha_jindo_new_subj runs for selected_subj, and the grid reloads and refreshes its
        /// colors, label and counts.
        /// </summary>
        private void dell_selected_row()
        {
            re_select_cells(true);
            backup_temp();
            OleDbConnection Conn = new OleDbConnection(ConStr1);
            Conn.Open();
            OleDbCommand cmd;
            OleDbConnection Conn2 = new OleDbConnection(ConStr);
            Conn2.Open();
            for (int ii = rer; ii <= rerr; ii++)
            {
                if (is_hjg(ii) == "")
                {
                    string aa = dataGridView1["Column_sno2", ii].FormattedValue.ToString();
                    if (aa != "")
                    {
                        cmd = new OleDbCommand("delete from 창 where sno2 = " + aa, Conn);
                        cmd.ExecuteNonQuery();
                    }
                }
            }

            apply_alldata.Form1 cla = new apply_alldata.Form1("1");
            cla.set_jucha_jindo_new_subj(get_hakgi(), selected_subj, Conn2, Conn);
            cla.Dispose();
            re_load_data(Conn);
            Conn.Close();
            Conn2.Close();
            set_dell_rowbutton();
            data_changed = true;
            data_changed_timesave = true;
            set_sample_color();
            set_toolstrip_label();
            set_haldongsisu();
        }

        /// <summary>
        /// Re-enables both the delete button and its context-menu item.
        /// </summary>
        private void set_dell_rowbutton()
        {
            button_dell.Enabled = true;
            선택된셀삭ToolStripMenuItem.Enabled = true;            
        }

        private void dataGridView1_KeyDown(object sender, KeyEventArgs e)
        {
            // Any exception raised by delete, undo or redo is caught and discarded here.
            try
            {
                // Delete removes rows only when there are more rows than timetable dates, so the
                // grid never drops below the date count.
                if (e.KeyCode == Keys.Delete)
                {
                    if (dataGridView1.SelectedRows.Count != 0 && dataGridView1.RowCount > total_datachasi)
                        dell_selected_row();
                    // Handled is set on every Delete press, whether or not any rows were removed.
                    e.Handled = true;
                }
                else if (e.Modifiers == Keys.Control && e.KeyCode == Keys.Z)
                {
                    // Ctrl+Z and Ctrl+Y act only when their picture-box flags allow it, and they
                    // refresh the undo and redo buttons afterward.
                    if (picturebox_undo_enable)
                    {
                        do_undo();
                        set_undo_redo_button();
                    }
                }
                else if (e.Modifiers == Keys.Control && e.KeyCode == Keys.Y)
                {
                    if (picturebox_redo_enable)
                    {
                        do_redo();
                        set_undo_redo_button();
                    }
                }

            }
            catch { }
        }

        /// <summary>
        /// Cut widens the selected cells to whole rows from first_row to last_row, copies them with
        /// copy_select_html(true), and then deletes them through dell_selected_row, so its
        /// plain-row rule applies here too.
        /// </summary>
        private void 선택행복사후삭제ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (rer == -1)
            {
                MessageBox.Show("잘라내기 할 행을 먼저 선택해 주세요.");
                return;
            }
            Cursor.Current = Cursors.WaitCursor;
            int first_row = 0, last_row = 0;
            List<int> keys = new List<int>();
            DataGridViewSelectedCellCollection cells = dataGridView1.SelectedCells;
            if (cells.Count > 0)
            {
                for (int i = 0; i < cells.Count; i++)
                {
                    // Each key joins conv_threeint of the row and the column index into one
                    // integer. After sorting, characters 1 to 3 of the smallest and the largest
                    // key are read back as the first and last row. With no selected cells, both
                    // stay 0 and row 0 is used.
                    keys.Add(int.Parse(conv_threeint(cells[i].RowIndex) + conv_threeint(cells[i].ColumnIndex)));
                }
                keys.Sort();
                string key;
                key = keys[0].ToString();
                first_row = int.Parse(key[1].ToString() + key[2].ToString() + key[3].ToString());
                key = keys[keys.Count -1].ToString();
                last_row = int.Parse(key[1].ToString() + key[2].ToString() + key[3].ToString());
            }
            for (int row = first_row; row <= last_row; row++)
            {
                for (int col = 0; col < dataGridView1.ColumnCount; col++)
                    dataGridView1.Rows[row].Cells[col].Selected = true;
            }

            copy_select_html(true);
            dell_selected_row();
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Counts the "1" rows among indexes 0 to idx-1, with idx capped at the row count. For
        /// example, idx 4 with "1" rows at 1 and 3 gives 2.
        /// </summary>
        private int get_hangsa_up_num(int idx)
        {
            int ss = 0;
            if (idx > dataGridView1.Rows.Count) idx = dataGridView1.Rows.Count;
            for (int ii = 0; ii < idx; ii++)
                if (is_hjg(ii) == "1")
                    ss = ss + 1;
            return ss;
        }

        /// <summary>
        /// Same as get_hangsa_up_num, but counts every special row, whether its class is "1", "2"
        /// or "3".
        /// </summary>
        private int get_hangsa_jujae_up_num(int idx)
        {
            int ss = 0;
            if (idx > dataGridView1.Rows.Count) idx = dataGridView1.Rows.Count;
            for (int ii = 0; ii < idx; ii++)
                if (is_hjg(ii) != "")
                    ss = ss + 1;
            return ss;
        }

        /// <summary>
        /// Gives the sno that save_db assigns to the row: its xcolumn_ano number minus the "1" rows
        /// above it. For example, ano 7 with two "1" rows above gives 5. When the number cannot be
        /// parsed, or idx is outside the grid, idx + 1 is returned.
        /// </summary>
        private int get_hangsa_fix_sno(int idx)
        {
            try
            {
                int ss = get_hangsa_up_num(idx);
                return (int.Parse(dataGridView1[xcolumn_ano, idx].FormattedValue.ToString()) - ss);
            }
            catch
            {
                return idx + 1;
            }
        }

        /// <summary>
        /// Adds the count of "1" rows above idx to idx. For example, idx 4 with "1" rows at 0 and 2
        /// gives 6; the count is taken above idx, not above the result.
        /// </summary>
        private int fix_hangsa_index(int idx)
        {
            int up = get_hangsa_up_num(idx);
            return (idx + up);
        }

        /// <summary>
        /// Walks upward from idx, idx included, and returns the nearest plain row. Returns -1 when
        /// idx is outside the grid, when no plain row is found, or when reading fails.
        /// </summary>
        private int fix_index_except_fixchasi_up(int idx)
        {
            try
            {
                if (idx < 0 || idx >= dataGridView1.Rows.Count ) return -1;
                for (int ii = idx; ii >= 0; ii--)
                {
                    if (is_hjg(ii) == "") return ii;
                }
                return -1;
            }
            catch
            {
                return -1;
            }
        }

        /// <summary>
        /// Same search, but walking downward from idx, idx included.
        /// </summary>
        private int fix_index_except_fixchasi_down(int idx)
        {
            try
            {
                if (idx < 0 || idx >= dataGridView1.Rows.Count) return -1;
                for (int ii = idx; ii < dataGridView1.Rows.Count; ii++)
                {
                    if (is_hjg(ii) == "") return ii;
                }
                return -1;
            }
            catch
            {
                return -1;
            }
        }

        /// <summary>
        /// Returns the nearest plain row strictly below idx. Returns -1 when idx is the last row or
        /// beyond, or when no plain row follows.
        /// </summary>
        private int find_downidx_except_fixchasi(int idx)
        {
            int maxidx = dataGridView1.Rows.Count - 1;
            if (idx >= maxidx) return -1;
            try
            {
                for (int ii = idx + 1; ii < dataGridView1.Rows.Count; ii++)
                {
                    if (is_hjg(ii) == "") return ii;
                }
                return -1;
            }
            catch
            {
                return -1;
            }
        }

        /// <summary>
        /// Passing idx - 1 makes the search start at idx itself: idx 3 checks row 3 first. An idx
        /// of 0 passes -1, which still clears the range check.
        /// </summary>
        private int find_downidx_except_fixchasi_fromidx(int idx)
        {
            return find_downidx_except_fixchasi(idx - 1);
        }
    }
}
