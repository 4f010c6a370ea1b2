/*
 * Saves and loads the lesson grid for one subject table in an Access database through OleDb.
 * save_db rebuilds the subject table from the grid inside a transaction. It also writes the hour
 * counts of event rows back to the 행 table or, in the isjundam mode, to hangsasubj_j in sm_md.mdb.
 * load_hakgi_sub picks the semester, connection string and subject, load_subj_other shapes the
 * grid columns for that subject, and load_data_another fills the grid with lesson rows and event
 * rows, then sorts them by the hidden sgno column. The column order built in load_subj_other must
 * match the positional value arrays given to Rows.Add and read back by save_db.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Data.OleDb;

namespace dravalio.schoolmaster.edjindo2_form
{
    public sealed partial class edjindo : Form
    {
        /// <summary>
        /// Adds each value as a positional "?" parameter. OleDb binds these by order, not by name,
        /// so values must be passed in exactly the order of the placeholders in the command text.
        /// </summary>
        private static void add_params(System.Data.OleDb.OleDbCommand cmd, params object[] values)
        {
            foreach (object value in values)
                cmd.Parameters.AddWithValue("?", value);
        }

        /// <summary>
        /// Rebuilds the current subject table from the grid. Lesson rows are inserted again with
        /// sno renumbered from 1 in grid order. Event rows are not inserted; only their hour counts
        /// are written back to the table they came from. Nothing happens unless both stokk and stok
        /// are true.
        /// </summary>
        private void save_db(System.Data.OleDb.OleDbConnection Conn)
        {
            // 저장
            if (!stokk || !stok)
                return;

            Cursor.Current = Cursors.WaitCursor;

            DataGridView dataGridView1 = this.dataGridView1;
            // EndEdit commits a cell that is still being edited, so its value shows in
            // FormattedValue when the rows are read below.
            dataGridView1.EndEdit();

            // mdsno stays empty outside the isjundam mode; it is only used by the hangsasubj_j
            // updates, which also run only in that mode.
            string mdsno = "";

            System.Data.OleDb.OleDbConnection ConnMd = null;
            // In the isjundam mode the event rows live in sm_md.mdb, so a second connection is
            // opened there; it is closed after the commit.
            if (isjundam)
            {
                // 현재 학급의 학년-반을 구한다
                ConnMd = new System.Data.OleDb.OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=sm_md.mdb");

                ConnMd.Open();

                // The combo text is split on '-'. For a text such as "국어-3-2", the second and
                // third parts give mdsno "3-2", the grade-class key matched against sp1 in
                // hangsasubj_j. With fewer than three parts mdsno stays empty.
                string[] aaa = comboBox1.Text.Split('-');
                if (aaa.Length >= 3)
                    mdsno = aaa[1] + "-" + aaa[2];
            }

            // 기존항목 삭제
            System.Data.OleDb.OleDbTransaction trans = Conn.BeginTransaction();
            try
            {
            System.Data.OleDb.OleDbCommand olCmd = new System.Data.OleDb.OleDbCommand("delete from " + selected_subj, Conn, trans);
            // Every row of the subject table is removed first and lesson rows are then inserted
            // again. The statements on Conn run in one transaction, so if an insert throws
            // partway, the deleted rows are restored.
            olCmd.ExecuteNonQuery();

            // Integrated subject: the grid has the extra Column10 (영역), so this insert writes
            // ayoung from it as well as sp3. The test matches the plain code "통" or, in the
            // isjundam mode, a subject key whose first character is "통".
            if (selected_subj == "통" || (isjundam && selected_subj[0].ToString() == "통"))
            {
                // 통합
                int ii = 1;

                for (int i = 0; i < dataGridView1.Rows.Count; i++)
                {
                    // Rows for which is_hjg returns "1" are event rows added by load_data_another;
                    // they are updated in their own table instead of inserted here.
                    if (is_hjg(i) != "1")
                    {
                        string spi = dataGridView1[xcolumn_spi, i].FormattedValue.ToString();

                        object spi_value = spi;
                        // An empty sp_i cell is stored as DBNull rather than as an empty string.
                        if (spi == "")
                        {
                            spi_value = DBNull.Value;
                        }

                        olCmd = new System.Data.OleDb.OleDbCommand("insert into " + selected_subj + " (sno, sdan, ssub, sgs, sgt, sjun, stjun, sp_t, sp3, sgno, sp_i, ayoung, scs, sct, sp1, sp2, h) values(?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?)", Conn, trans);
                        // Values follow the column list one for one. The sgno cell goes through
                        // sgno_conv, so a leading "0" is dropped and a value starting with "5" is
                        // stored empty.
                        add_params(olCmd, ii, dataGridView1["Column1", i].FormattedValue.ToString(), dataGridView1["Column2", i].FormattedValue.ToString(), dataGridView1["Column3", i].FormattedValue.ToString(), dataGridView1["Column4", i].FormattedValue.ToString(), dataGridView1["Column7", i].FormattedValue.ToString(), dataGridView1["Column9", i].FormattedValue.ToString(), dataGridView1["Column55", i].FormattedValue.ToString(), dataGridView1["Column_sp3", i].FormattedValue.ToString(), sgno_conv((dataGridView1["Column_sgno", i].FormattedValue.ToString())), spi_value, dataGridView1["Column10", i].FormattedValue.ToString(), dataGridView1["Column5", i].FormattedValue.ToString(), dataGridView1["Column6", i].FormattedValue.ToString(), dataGridView1["Column_sp1", i].FormattedValue.ToString(), dataGridView1["Column_sp2", i].FormattedValue.ToString(), dataGridView1["Column_h", i].FormattedValue.ToString());
                        olCmd.ExecuteNonQuery();

                        ii += 1;
                    }
                    else
                    {
                        if (isjundam)
                        {
                            // Column5 and Column6 are joined with "レ" into sp2, the form
                            // load_data_another splits apart again. The row is found by its
                            // hangsasubj_j sno, kept in Column_sno2, and the class key mdsno. This
                            // command runs on ConnMd without the transaction, so a rollback on
                            // Conn does not undo it.
                            System.Data.OleDb.OleDbCommand olCmd2 = new System.Data.OleDb.OleDbCommand("update hangsasubj_j set sp2 = ? where sno = ? and sp1 = ?", ConnMd);
                            add_params(olCmd2, dataGridView1["Column5", i].FormattedValue.ToString() + "レ" + dataGridView1["Column6", i].FormattedValue.ToString(), dataGridView1["Column_sno2", i].FormattedValue.ToString(), mdsno);
                            olCmd2.ExecuteNonQuery();
                        }
                        else
                        {
                            // Outside the isjundam mode the event row's hour counts go into the 행
                            // table, matched by the raw Column_sgno value without sgno_conv.
                            olCmd = new System.Data.OleDb.OleDbCommand("update 행 set scs = ?, sct = ? where sgno = ?", Conn, trans);
                            add_params(olCmd, dataGridView1["Column5", i].FormattedValue.ToString(), dataGridView1["Column6", i].FormattedValue.ToString(), dataGridView1["Column_sgno", i].FormattedValue.ToString());
                            olCmd.ExecuteNonQuery();

                            // save_hangsa_chasi records that 행 was written during this save.
                            save_hangsa_chasi = true;
                        }
                    }
                }

            }
            else
            {
                // Creative-activity subject in the isjundam mode. Here Column_sp3 holds ayoung,
                // because load_data_another reads ayoung into it, so its value is written to
                // ayoung and sp3 is not written at all.
                if (jundam_chang)
                {
                    int ii = 1;

                    for (int i = 0; i < dataGridView1.Rows.Count; i++)
                    {
                        if (is_hjg(i) != "1")
                        {
                            string spi = dataGridView1[xcolumn_spi, i].FormattedValue.ToString();

                            object spi_value = spi;
                            if (spi == "")
                            {
                                spi_value = DBNull.Value;
                            }

                            olCmd = new System.Data.OleDb.OleDbCommand("insert into " + selected_subj + " (sno, sdan, ssub, sgs, sgt, sjun, stjun, sp_t, ayoung, sgno, sp_i, scs, sct, sp1, sp2, h) values(?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?)", Conn, trans);
                            // fix_jcyy fills an empty Column3 (sgs) from the subject key: if the
                            // key's second character is "창" the value stays empty; otherwise
                            // fix_cyungyukfull is applied to that character.
                            add_params(olCmd, ii, dataGridView1["Column1", i].FormattedValue.ToString(), dataGridView1["Column2", i].FormattedValue.ToString(), fix_jcyy(dataGridView1["Column3", i].FormattedValue.ToString(), selected_subj), dataGridView1["Column4", i].FormattedValue.ToString(), dataGridView1["Column7", i].FormattedValue.ToString(), dataGridView1["Column9", i].FormattedValue.ToString(), dataGridView1["Column55", i].FormattedValue.ToString(), dataGridView1["Column_sp3", i].FormattedValue.ToString(), sgno_conv((dataGridView1["Column_sgno", i].FormattedValue.ToString())), spi_value, dataGridView1["Column5", i].FormattedValue.ToString(), dataGridView1["Column6", i].FormattedValue.ToString(), dataGridView1["Column_sp1", i].FormattedValue.ToString(), dataGridView1["Column_sp2", i].FormattedValue.ToString(), dataGridView1["Column_h", i].FormattedValue.ToString());
                            olCmd.ExecuteNonQuery();

                            ii += 1;
                        }
                        else
                        {
                            // Every event row in this branch goes to hangsasubj_j, because
                            // jundam_chang is set true only in the isjundam mode by
                            // load_subj_other.
                            string tp_yy = dataGridView1["Column5", i].FormattedValue.ToString() + "レ" + dataGridView1["Column6", i].FormattedValue.ToString();
                            System.Data.OleDb.OleDbCommand olCmd2 = new System.Data.OleDb.OleDbCommand("update hangsasubj_j set sp2 = ? where sno = ? and sp1 = ?", ConnMd);
                            add_params(olCmd2, tp_yy, dataGridView1["Column_sno2", i].FormattedValue.ToString(), mdsno);
                            olCmd2.ExecuteNonQuery();
                        }
                    }
                }
                else
                {
                    // Ordinary subject: sp3 comes from Column_sp3 and there is no ayoung column.
                    int ii = 1;

                    for (int i = 0; i < dataGridView1.Rows.Count; i++)
                    {
                        if (is_hjg(i) != "1")
                        {
                            string spi = dataGridView1[xcolumn_spi, i].FormattedValue.ToString();

                            object spi_value = spi;
                            if (spi == "")
                            {
                                spi_value = DBNull.Value;
                            }

                            olCmd = new System.Data.OleDb.OleDbCommand("insert into " + selected_subj + " (sno, sdan, ssub, sgs, sgt, sjun, stjun, sp_t, sp3, sgno, sp_i, scs, sct, sp1, sp2, h) values(?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?)", Conn, trans);
                            add_params(olCmd, ii, dataGridView1["Column1", i].FormattedValue.ToString(), dataGridView1["Column2", i].FormattedValue.ToString(), dataGridView1["Column3", i].FormattedValue.ToString(), dataGridView1["Column4", i].FormattedValue.ToString(), dataGridView1["Column7", i].FormattedValue.ToString(), dataGridView1["Column9", i].FormattedValue.ToString(), dataGridView1["Column55", i].FormattedValue.ToString(), dataGridView1["Column_sp3", i].FormattedValue.ToString(), sgno_conv((dataGridView1["Column_sgno", i].FormattedValue.ToString())), spi_value, dataGridView1["Column5", i].FormattedValue.ToString(), dataGridView1["Column6", i].FormattedValue.ToString(), dataGridView1["Column_sp1", i].FormattedValue.ToString(), dataGridView1["Column_sp2", i].FormattedValue.ToString(), dataGridView1["Column_h", i].FormattedValue.ToString());
                            olCmd.ExecuteNonQuery();

                            ii += 1;
                        }
                        else
                        {
                            if (isjundam)
                            {
                                string tp_yy = dataGridView1["Column5", i].FormattedValue.ToString() + "レ" + dataGridView1["Column6", i].FormattedValue.ToString();
                                System.Data.OleDb.OleDbCommand olCmd2 = new System.Data.OleDb.OleDbCommand("update hangsasubj_j set sp2 = ? where sno = ? and sp1 = ?", ConnMd);
                                add_params(olCmd2, tp_yy, dataGridView1["Column_sno2", i].FormattedValue.ToString(), mdsno);
                                olCmd2.ExecuteNonQuery();
                            }
                            else
                            {
                                olCmd = new System.Data.OleDb.OleDbCommand("update 행 set scs = ?, sct = ? where sgno = ?", Conn, trans);
                                add_params(olCmd, dataGridView1["Column5", i].FormattedValue.ToString(), dataGridView1["Column6", i].FormattedValue.ToString(), dataGridView1["Column_sgno", i].FormattedValue.ToString());
                                olCmd.ExecuteNonQuery();

                                save_hangsa_chasi = true;
                            }
                        }
                    }
                }
            }

                // The commit comes only after every row was written. Any exception rolls back the
                // statements on Conn and is rethrown to the caller.
                trans.Commit();
            }
            catch
            {
                trans.Rollback();
                throw;
            }

            if (isjundam)
                ConnMd.Close();

            // The grid now matches the database, so now_changed is cleared; jucha_changed is set
            // to true after every successful save.
            now_changed = false;
            jucha_changed = true;

            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Turns an sgno cell value back into the form stored in the subject table. Empty stays
        /// empty, a leading "0" is removed ("0123" gives "123"), a value starting with "5" becomes
        /// empty, and any other value is returned unchanged.
        /// </summary>
        private string sgno_conv(string nn)
        {
            // sgno를 정렬과 고유치 부여를 위한 형태에서 원상복구

            if (nn == "")
                return "";

            string hj = nn[0].ToString();
            if (hj == "0")
            {
                return nn.Substring(1);
            }
            else if (hj == "5")
            {
                return "";
            }
            else
            {
                return nn;
            }
        }

        /// <summary>
        /// Returns yy unless it is empty. Otherwise the second character of the subject key ss
        /// decides: "창" gives an empty string, and any other character goes through
        /// fix_cyungyukfull. A key shorter than two characters, or an exception from
        /// fix_cyungyukfull, also gives an empty string.
        /// </summary>
        private string fix_jcyy(string yy, string ss)
        {
            if (yy != "")
                return yy;

            try
            {
                string ss2 = ss[1].ToString();

                if (ss2 == "창")
                    return "";
                else
                    return fix_cyungyukfull(ss2);
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// Sets up the semester and subject at startup from ini files. The hakgi key in usd.ini
        /// decides the semester: "1" selects the first semester. Any other value, including a
        /// missing key, selects the second semester, highlights its radio button and points ConStr1
        /// at sj2.mdb. The first-semester branch leaves ConStr1 unchanged.
        /// </summary>
        private void load_hakgi_sub()
        {
            if (dravalio.schoolmaster.inicls.IniControl.getIni(".\\usd.ini", "login", "hakgi") == "1")
            {
                radioButton_hak1.Checked = true;
                selected_hakgi = "1";
            }
            else
            {
                radioButton_hak2.Checked = true;
                selected_hakgi = "2";
                radioButton_hak2.ForeColor = Color.Crimson;
                radioButton_hak2.Font = new Font(Font, FontStyle.Bold);
                radioButton_hak1.ForeColor = Color.Black;
                radioButton_hak1.Font = new Font(Font, FontStyle.Regular);
                ConStr1 = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=sj2.mdb";
            }

            // This is the saved subject index; if the ini value is missing or not a number,
            // TryParse leaves 0.
            int itgi = 0;
            int.TryParse(dravalio.schoolmaster.inicls.IniControl.getIni(".\\sj.ini", "subjindo", "subjindex"), out itgi);

            if (isjundam)
            {
                try
                {
                    // An index past either the class list or the combo items falls back to the
                    // first entry.
                    if (itgi >= ar_jlist.Count || itgi >= comboBox1.Items.Count)
                        itgi = 0;

                    comboBox1.SelectedIndex = itgi;
                    // For a combo text such as "국어-3-2", the character at index 3 is "3", and that
                    // becomes ayear.
                    if (comboBox1.Text.Length > 3)
                        ayear = comboBox1.Text[3].ToString();
                    selected_subj = get_jundam_st(comboBox1.Text);
                }
                catch
                {
                    // Any failure in this block, such as an empty combo list, is treated as a
                    // missing base timetable. The loading form and this form are closed, and when
                    // ismain is set, ssmain.dll is started as a process.
                    loadform.Close();
                    MessageBox.Show("기초시간표가 설정되지 않았습니다. 먼저 기초시간표를 설정하세요.");
                    Close();
                    if (ismain)
                    {
                        System.Diagnostics.Process prs2 = new System.Diagnostics.Process();
                        prs2.StartInfo.FileName = "ssmain.dll";
                        prs2.StartInfo.UseShellExecute = false;
                        prs2.Start();
                    }
                }
            }
            else
            {
                try
                {
                    // Outside the isjundam mode the subject key is the first character of the
                    // combo text, so "국어" gives "국". An out-of-range index selects item 0 without
                    // setting selected_subj here.
                    if (comboBox1.Items.Count > itgi)
                    {
                        comboBox1.SelectedIndex = itgi;
                        selected_subj = comboBox1.Text[0].ToString();
                    }
                    else
                    {
                        comboBox1.SelectedIndex = 0;
                    }
                }
                catch
                {
                    comboBox1.SelectedIndex = 0;
                }
            }
        }

        /// <summary>
        /// Builds the isjundam table name from a combo text in subject-grade-class form: "국어-3-2"
        /// gives "3국_2" (grade, first character of the subject, "_", class). "창체" maps to "0창_0". A
        /// text with fewer than two '-' separators throws IndexOutOfRangeException.
        /// </summary>
        private string get_jundam_st(string aa)
        {
            if (aa == "창체")
            {
                return "0창_0";
            }

            string[] aaa = aa.Split('-');
            return aaa[1] + aaa[0][0].ToString() + "_" + aaa[2];
        }

        /// <summary>
        /// Returns the part of the combo text before the first '-', such as "국어" for "국어-3-2", or
        /// the whole text if it has no '-'.
        /// </summary>
        private string get_jundam_subj2()
        {
            string[] jdsu = comboBox1.Text.Split('-');
            return jdsu[0];
        }

        /// <summary>
        /// Does the same semester setup as the parameterless overload, but from arguments instead
        /// of ini files. ss becomes selected_subj directly, and only the combo text is derived from
        /// it.
        /// </summary>
        private void load_hakgi_sub(string yhk, string ss)
        {
            if (yhk == "1")
            {
                radioButton_hak1.Checked = true;
                selected_hakgi = "1";
            }
            else
            {
                radioButton_hak2.Checked = true;
                selected_hakgi = "2";
                radioButton_hak2.ForeColor = Color.Crimson;
                radioButton_hak2.Font = new Font(Font, FontStyle.Bold);
                radioButton_hak1.ForeColor = Color.Black;
                radioButton_hak1.Font = new Font(Font, FontStyle.Regular);
                ConStr1 = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=sj2.mdb";
            }

            selected_subj = ss;

            // Maps the one-character subject code to the full name shown in the combo. An unknown
            // code shows "국어" while selected_subj keeps the given code.
            switch (selected_subj)
            {
                case "국": comboBox1.Text = "국어"; break;
                case "도": comboBox1.Text = "도덕"; break;
                case "사": comboBox1.Text = "사회"; break;
                case "수": comboBox1.Text = "수학"; break;
                case "과": comboBox1.Text = "과학"; break;
                case "실": comboBox1.Text = "실과"; break;
                case "체": comboBox1.Text = "체육"; break;
                case "음": comboBox1.Text = "음악"; break;
                case "미": comboBox1.Text = "미술"; break;
                case "영": comboBox1.Text = "영어"; break;
                case "통": comboBox1.Text = "통합"; break;
                case "즐": comboBox1.Text = "즐거운생활"; break;
                case "슬": comboBox1.Text = "슬기로운생활"; break;
                case "바": comboBox1.Text = "바른생활"; break;
                case "창": comboBox1.Text = "창의적체험활동"; break;
                default: comboBox1.Text = "국어"; break;
            }
        }

        /// <summary>
        /// isnotloading is false only while load_subj_other runs, so grid changes made by loading
        /// can be told apart from edits.
        /// </summary>
        private void load_data()
        {
            // 로딩 상태로 들어감
            isnotloading = false;
            load_subj_other();
            isnotloading = true;
            now_changed = false; // 처음 로딩 후에는 무조건 false임
        }

        /// <summary>
        /// Same as load_data, but passes an already open connection down instead of letting
        /// load_data_another open one from ConStr1.
        /// </summary>
        private void load_data(System.Data.OleDb.OleDbConnection Conn)
        {
            // 로딩 상태로 들어감
            isnotloading = false;
            load_subj_other(Conn);
            isnotloading = true;
            now_changed = false; // 처음 로딩 후에는 무조건 false임
        }

        private void load_subj_other()
        {
            load_subj_other(null);
        }

        /// <summary>
        /// Prepares the grid for selected_subj and then fills it. Columns are rebuilt only when
        /// stok is false or ayear is "1" or "2", and then only when the layout must change.
        /// pre_tongset records whether the current layout is the integrated one with Column10. A
        /// null Conn makes load_data_another open its own connection.
        /// </summary>
        private void load_subj_other(System.Data.OleDb.OleDbConnection Conn)
        {
            if (!stok || ayear == "1" || ayear == "2")
            {
                // 최초에만 컬럼 만든다1
                bool ispre = false;
                // The integrated subject uses 18 columns, with Column10 (영역) after the row number;
                // other subjects use 17. The order given to AddRange sets the column indexes that
                // the value arrays in load_data_another rely on.
                if (selected_subj == "통" || (isjundam && selected_subj[0].ToString() == "통"))
                {
                    // 필요하다
                    if (!pre_tongset)
                    {
                        pre_tongset = true;
                        ispre = true;

                        dataGridView1.Columns.Clear();
                        dataGridView1.Columns.AddRange(new DataGridViewColumn[18]
                        {
                        Column8, Column10, Column1, Column2, Column5, Column6, Column3, Column4, Column7, Column9, Column55, Column_sp3, Column_sgno, Column_sp1, Column_sp2, Column_spi, Column_h, Column_sno2
                        });

                        // 컬럼 순서 조정
                        dataGridView1.Columns[xcolumn_ano].DisplayIndex = 0;
                        // The DisplayIndex values repeat the AddRange order, so the visible order
                        // equals the index order.
                        dataGridView1.Columns["Column10"].DisplayIndex = 1;
                        dataGridView1.Columns["Column1"].DisplayIndex = 2;
                        dataGridView1.Columns["Column2"].DisplayIndex = 3;
                        dataGridView1.Columns["Column5"].DisplayIndex = 4;
                        dataGridView1.Columns["Column6"].DisplayIndex = 5;
                        dataGridView1.Columns["Column3"].DisplayIndex = 6;
                        dataGridView1.Columns["Column4"].DisplayIndex = 7;
                        dataGridView1.Columns["Column7"].DisplayIndex = 8;
                        dataGridView1.Columns["Column9"].DisplayIndex = 9;
                        dataGridView1.Columns["Column55"].DisplayIndex = 10;
                        dataGridView1.Columns["Column_sp3"].DisplayIndex = 11;
                        dataGridView1.Columns["Column_sgno"].DisplayIndex = 12;
                        dataGridView1.Columns["Column_sp1"].DisplayIndex = 13;
                        dataGridView1.Columns["Column_sp2"].DisplayIndex = 14;
                        dataGridView1.Columns["Column_spi"].DisplayIndex = 15;
                        dataGridView1.Columns["Column_h"].DisplayIndex = 16;
                        dataGridView1.Columns["Column_sno2"].DisplayIndex = 17;
                    }
                }
                else
                {
                    // 필요없다
                    if (pre_tongset)
                    {
                        pre_tongset = false;
                        ispre = true;

                        dataGridView1.Columns.Clear();
                        dataGridView1.Columns.AddRange(new DataGridViewColumn[17]
                        {
                        Column8, Column1, Column2, Column5, Column6, Column3, Column4, Column7, Column9, Column55, Column_sp3, Column_sgno, Column_sp1, Column_sp2, Column_spi, Column_h, Column_sno2
                        });

                        // 컬럼 순서 조정
                        dataGridView1.Columns[xcolumn_ano].DisplayIndex = 0;
                        dataGridView1.Columns["Column1"].DisplayIndex = 1;
                        dataGridView1.Columns["Column2"].DisplayIndex = 2;
                        dataGridView1.Columns["Column5"].DisplayIndex = 3;
                        dataGridView1.Columns["Column6"].DisplayIndex = 4;
                        dataGridView1.Columns["Column3"].DisplayIndex = 5;
                        dataGridView1.Columns["Column4"].DisplayIndex = 6;
                        dataGridView1.Columns["Column7"].DisplayIndex = 7;
                        dataGridView1.Columns["Column9"].DisplayIndex = 8;
                        dataGridView1.Columns["Column55"].DisplayIndex = 9;
                        dataGridView1.Columns["Column_sp3"].DisplayIndex = 10;
                        dataGridView1.Columns["Column_sgno"].DisplayIndex = 11;
                        dataGridView1.Columns["Column_sp1"].DisplayIndex = 12;
                        dataGridView1.Columns["Column_sp2"].DisplayIndex = 13;
                        dataGridView1.Columns["Column_spi"].DisplayIndex = 14;
                        dataGridView1.Columns["Column_h"].DisplayIndex = 15;
                        dataGridView1.Columns["Column_sno2"].DisplayIndex = 16;
                    }
                }

                // Widths, fill weights, input lengths and visibility are applied after each
                // rebuild. The hidden columns carry values save_db needs, such as the sgno key,
                // the event flag in Column_spi and the hangsasubj_j sno in Column_sno2.
                if (ispre)
                {
                    // 컬럼 서식 변경
                    DataGridViewCellStyle defaultcellstyle = new DataGridViewCellStyle();

                    Column8.DataPropertyName = "sno";
                    Column8.HeaderText = "순";
                    Column8.Name = "Column8";
                    Column8.ReadOnly = true;
                    Column8.Resizable = DataGridViewTriState.False;
                    Column8.SortMode = DataGridViewColumnSortMode.NotSortable;
                    Column8.Width = 30;

                    Column10.DataPropertyName = "ayoung";
                    Column10.HeaderText = "영역";
                    // These three codes match the 행 subjects that load_data_another reads for the
                    // integrated subject and puts into this column.
                    Column10.Items.AddRange(new object[3]
                    {
                    "바", "슬", "즐"
                    });
                    Column10.Name = "Column10";
                    Column10.Width = 46;

                    Column1.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                    Column1.DataPropertyName = "sdan";
                    Column1.FillWeight = 70f;
                    Column1.HeaderText = "단  원";
                    Column1.MaxInputLength = 50;
                    Column1.MinimumWidth = 80;
                    Column1.Name = "Column1";
                    Column1.SortMode = DataGridViewColumnSortMode.NotSortable;

                    Column2.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                    Column2.DataPropertyName = "ssub";

                    // Only Column2 gets the wrapping style; the style object is assigned to it
                    // alone.
                    defaultcellstyle.WrapMode = DataGridViewTriState.True;
                    Column2.DefaultCellStyle = defaultcellstyle;
                    Column2.FillWeight = 150f;
                    Column2.HeaderText = "학 습 내 용";

                    Column2.MaxInputLength = 200;
                    Column2.MinimumWidth = 150;
                    Column2.Name = "Column2";
                    Column2.SortMode = DataGridViewColumnSortMode.NotSortable;

                    Column5.HeaderText = "해당";
                    Column5.MaxInputLength = 5;
                    Column5.MinimumWidth = 20;
                    Column5.Name = "Column5";
                    Column5.Resizable = DataGridViewTriState.True;
                    Column5.SortMode = DataGridViewColumnSortMode.NotSortable;
                    Column5.Width = 20;

                    Column6.HeaderText = "전체";
                    Column6.MaxInputLength = 5;
                    Column6.MinimumWidth = 20;
                    Column6.Name = "Column6";
                    Column6.SortMode = DataGridViewColumnSortMode.NotSortable;
                    Column6.Width = 20;

                    Column3.DataPropertyName = "sgs";
                    Column3.HeaderText = "쪽수";
                    Column3.MaxInputLength = 30;
                    Column3.MinimumWidth = 65;
                    Column3.Name = "Column3";
                    Column3.Resizable = DataGridViewTriState.True;
                    Column3.SortMode = DataGridViewColumnSortMode.NotSortable;
                    Column3.Width = 65;

                    Column4.DataPropertyName = "sgt";
                    Column4.HeaderText = "보조쪽";
                    Column4.MaxInputLength = 30;
                    Column4.MinimumWidth = 65;
                    Column4.Name = "Column4";
                    Column4.Resizable = DataGridViewTriState.True;
                    Column4.SortMode = DataGridViewColumnSortMode.NotSortable;
                    Column4.Width = 65;

                    Column7.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                    Column7.DataPropertyName = "sjun";
                    Column7.FillWeight = 40f;
                    Column7.HeaderText = "준 비 물";
                    Column7.MaxInputLength = 1500;
                    Column7.MinimumWidth = 40;
                    Column7.Name = "Column7";
                    Column7.SortMode = DataGridViewColumnSortMode.NotSortable;

                    Column9.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                    Column9.DataPropertyName = "stjun";
                    Column9.FillWeight = 40f;
                    Column9.HeaderText = "비고";
                    Column9.MaxInputLength = 200;
                    Column9.MinimumWidth = 40;
                    Column9.Name = "Column9";
                    Column9.SortMode = DataGridViewColumnSortMode.NotSortable;

                    Column55.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                    Column55.DataPropertyName = "sp_t";
                    Column55.FillWeight = 40f;
                    Column55.HeaderText = "주제어";
                    Column55.MaxInputLength = 100;
                    Column55.MinimumWidth = 40;
                    Column55.Name = "Column55";
                    Column55.SortMode = DataGridViewColumnSortMode.NotSortable;

                    Column_sp3.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                    Column_sp3.FillWeight = 40f;
                    Column_sp3.HeaderText = "성취기준";
                    Column_sp3.MaxInputLength = 2500;
                    Column_sp3.MinimumWidth = 40;
                    Column_sp3.Name = "Column_sp3";
                    Column_sp3.SortMode = DataGridViewColumnSortMode.NotSortable;

                    // Column_sgno holds the sort key: load_data_another sorts the grid by it, and
                    // save_db turns it back into sgno.
                    Column_sgno.HeaderText = "sgno";
                    Column_sgno.MaxInputLength = 4;
                    Column_sgno.Name = "Column_sgno";
                    Column_sgno.Visible = false;
                    Column_sp1.HeaderText = "sp1";
                    Column_sp1.MaxInputLength = 10;
                    Column_sp1.Name = "Column_sp1";
                    Column_sp1.Visible = false;
                    Column_sp2.HeaderText = "sp2";
                    Column_sp2.MaxInputLength = 100;
                    Column_sp2.Name = "Column_sp2";
                    Column_sp2.Visible = false;
                    Column_spi.DataPropertyName = "sp_i";
                    Column_spi.HeaderText = "spi";
                    Column_spi.Name = "Column_spi";
                    Column_spi.Visible = false;
                    Column_h.HeaderText = "핵심";
                    Column_h.MaxInputLength = 100;
                    Column_h.Name = "Column_h";
                    Column_h.SortMode = DataGridViewColumnSortMode.NotSortable;
                    Column_h.Visible = false;
                    Column_sno2.HeaderText = "sno2";
                    Column_sno2.Name = "Column_sno2";
                    Column_sno2.Visible = false;
                }
            }

            // 문제의 과목은 따로 셋팅한다.
            jundam_chang = false;
            // In the isjundam mode, a subject key whose second character is "창", or for which
            // is_chang_y is true, is a creative-activity subject. Its headers are relabeled, and
            // jundam_chang makes load_data_another and save_db use ayoung in place of sp3. The
            // Length check keeps index 1 in range.
            if (isjundam && selected_subj.Length > 3)
            {
                string yy = selected_subj[1].ToString();
                if (yy == "창" || is_chang_y(yy))
                {
                    Column_sp3.HeaderText = "활동";
                    Column3.HeaderText = "영역";
                    Column4.HeaderText = "쪽수";
                    jundam_chang = true;
                }
                else
                {
                    Column_sp3.HeaderText = "성취기준";
                    Column3.HeaderText = "쪽수";
                    Column4.HeaderText = "보조쪽";
                }
            }

            // Both paths end in load_month_day once the rows are in the grid.
            if (Conn == null)
                load_data_another();
            else
                load_data_another(Conn);

            load_month_day();
        }

        /// <summary>
        /// Opens a connection from ConStr1 for a single load; load_hakgi_sub may have switched
        /// ConStr1 to sj2.mdb before this.
        /// </summary>
        private void load_data_another()
        {
            OleDbConnection Conn = new OleDbConnection(ConStr1);
            Conn.Open();
            load_data_another(Conn);
            Conn.Close();
        }

        /// <summary>
        /// Clears and refills the grid. Lesson rows come from the subject table, then event rows
        /// from 행 or, in the isjundam mode, from hangsasubj_j. Everything is then sorted by
        /// Column_sgno so event rows fall between lessons. Lesson rows carry "1" in the first
        /// column; event rows carry an empty first column and "h" in Column_spi. Runs only when
        /// stokk is true.
        /// </summary>
        private void load_data_another(System.Data.OleDb.OleDbConnection Conn)
        {
            if (!stokk) // soksub에 접근할 수 있는 권한이 있는 사람만 로딩함
                return;

            dataGridView1.Rows.Clear();
            ee_sungchilist.Clear();

            // GridView에 로딩한다.

            int dd_sgno = 5000;

            if (isjundam)
            {
                // In the isjundam mode load_month_day_sgno_jd runs before any row is read; the
                // hangsasubj_j loop below takes event sgno values from jd_sgno_h.
                load_month_day_sgno_jd();
            }

            OleDbDataReader readdd;

            string cmdquery;

            // Each value array follows the column index order, not the select order. sp_i (reader
            // index 10) belongs in Column_spi near the end, so index 10 is skipped and used later.
            // The 18 values start with "1", ayoung, sdan, ssub, scs, sct.
            if (selected_subj == "통")
            {
                // 통합이면 기본단원표와 달리 각 시간마다 sgno를 달리해야 한다.
                cmdquery = "Select ayoung, sdan, ssub, scs, sct, sgs, sgt, sjun, stjun, sp_t, sp_i, sp3, sgno, sp1, sp2, h, sno2 From " + selected_subj + " order by sno ";

                OleDbCommand olCmdd = new OleDbCommand(cmdquery, Conn);
                readdd = olCmdd.ExecuteReader();
                while (readdd.Read())
                {
                    dataGridView1.Rows.Add(new object[18]
                    {
                    "1", readdd[0].ToString(), readdd[1].ToString(), readdd[2].ToString(), readdd[3].ToString(), readdd[4].ToString(), readdd[5].ToString(), readdd[6].ToString(), readdd[7].ToString(), readdd[8].ToString(), readdd[9].ToString(), readdd[11].ToString(), conv_4_sgno(readdd[12].ToString(), ref dd_sgno), readdd[13].ToString(), readdd[14].ToString(), readdd[10].ToString(), readdd[15].ToString(), readdd[16].ToString()
                    });
                }
                readdd.Close();
            }
            else
            {
                // 일반
                cmdquery = "Select sdan, ssub, scs, sct, sgs, sgt, sjun, stjun, sp_t, sp_i, sp3, sgno, sp1, sp2, h, sno2 From " + selected_subj + " order by sno ";
                // For a creative-activity subject, ayoung is selected in place of sp3 at the same
                // reader index, so it lands in Column_sp3.
                if (jundam_chang)
                {
                    cmdquery = "Select sdan, ssub, scs, sct, sgs, sgt, sjun, stjun, sp_t, sp_i, ayoung, sgno, sp1, sp2, h, sno2 From " + selected_subj + " order by sno ";
                }

                OleDbCommand olCmdd = new OleDbCommand(cmdquery, Conn);
                readdd = olCmdd.ExecuteReader();
                while (readdd.Read())
                {
                    dataGridView1.Rows.Add(new object[17]
                    {
                    "1", readdd[0].ToString(), readdd[1].ToString(), readdd[2].ToString(), readdd[3].ToString(), readdd[4].ToString(), readdd[5].ToString(), readdd[6].ToString(), readdd[7].ToString(), readdd[8].ToString(), readdd[10].ToString(), conv_4_sgno(readdd[11].ToString(), ref dd_sgno), readdd[12].ToString(), readdd[13].ToString(), readdd[9].ToString(), readdd[14].ToString(), readdd[15].ToString()
                    });
                }
                readdd.Close();
            }

            // Event rows come from 행 and are matched by the subject code. For the integrated
            // subject the match uses the three codes 바, 슬 and 즐, and the code is shown in
            // Column10.
            if (!isjundam)
            {
                // 행사 붙이자
                if (selected_subj == "통")
                {
                    // sp3 is selected here, but allnae (index 13) is the value placed in
                    // Column_sp3.
                    cmdquery = "Select sub, nae, sp_t, sgno, subj, sp3, sdan, scs, sct, stjun, sgs, sgt, sjun, allnae From 행 where subj in ('바', '슬', '즐') order by sno ";
                    OleDbCommand olCmdd2 = new OleDbCommand(cmdquery, Conn);
                    readdd = olCmdd2.ExecuteReader();
                    while (readdd.Read())
                    {
                        // An event row shows sdan when it is set and otherwise its name (sub).
                        // stjun falls back to the "<행사>" marker, and sub itself is kept in the
                        // hidden Column_h.
                        string f2 = readdd[6].ToString();
                        if (f2 == "")
                            f2 = readdd[0].ToString();

                        string f3 = readdd[13].ToString();
                        string tnt = readdd[9].ToString();
                        if (tnt == "") tnt = "<행사>";

                        dataGridView1.Rows.Add(new object[18]
                        {
                        "", readdd[4].ToString(), f2, readdd[1].ToString(), readdd[7].ToString(), readdd[8].ToString(),
                  readdd[10].ToString(), readdd[11].ToString(), readdd[12].ToString(), tnt, readdd[2].ToString(), f3,
                        conv_4_sgno(readdd[3].ToString(), ref dd_sgno), "", "", "h", readdd[0].ToString(), ""
                        });
                    }
                    readdd.Close();
                }
                else
                {
                    cmdquery = "Select sub, nae, sp_t, sgno, sp3, sdan, scs, sct, stjun, sgs, sgt, sjun, allnae From 행 where subj = ? order by sno ";
                    OleDbCommand olCmdd2 = new OleDbCommand(cmdquery, Conn);
                    add_params(olCmdd2, selected_subj);
                    readdd = olCmdd2.ExecuteReader();
                    while (readdd.Read())
                    {
                        string f2 = readdd[5].ToString();
                        if (f2 == "")
                            f2 = readdd[0].ToString();
                        string f3 = readdd[12].ToString();
                        string tnt = readdd[8].ToString();
                        if (tnt == "") tnt = "<행사>";

                        dataGridView1.Rows.Add(new object[17]
                        {
                        "", f2, readdd[1].ToString(), readdd[6].ToString(), readdd[7].ToString(), readdd[9].ToString(),
                  readdd[10].ToString(), readdd[11].ToString(), tnt, readdd[2].ToString(), f3,
                        conv_4_sgno(readdd[3].ToString(), ref dd_sgno), "", "", "h", readdd[0].ToString(), ""
                        });
                    }
                    readdd.Close();
                }
            }
            else
            {
                // 새로운 처리방식 -> 직접 연동
                string[] jdsu = comboBox1.Text.Split('-');
                // 문제의 과목과 학년-반을 구해서 GridView에 삽입 (학년-반을 가지고 Md.mdb에 접근)

                if (jdsu.Length >= 3 && jdsu[0] != "창체")
                {
                    string mdsu = jdsu[1] + "-" + jdsu[2];
                    string ah_yy = jdsu[0];
                    // For a creative-activity subject, the ahsubj key is fix_donga of the subject
                    // name followed by "(창체)".
                    if (jundam_chang)
                        ah_yy = fix_donga(jdsu[0]) + "(창체)";

                    OleDbConnection ConnSmMd = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=sm_md.mdb");
                    ConnSmMd.Open();
                    // s2chasi splits the mdno range between the semesters: the first semester
                    // reads mdno below it and the second reads mdno at or above it. int.Parse
                    // throws if the stored value is not an integer.
                    int s2chasi = int.Parse(get_st2_mdno_by_smmd(ConnSmMd));

                    // i_dd walks jd_sgno_h by row position. Once that list runs out, sgno values
                    // count upward from 9501 instead.
                    int i_dd = 0;
                    int i_zz = 9500;

                    if (radioButton_hak1.Checked)
                    {
                        cmdquery = "Select ahname, ahsubjcon, sp_t, sp3, ahmd, ahchasi, ayoung, sp2, sno, exx From hangsasubj_j Where mdno < " + s2chasi.ToString() + " and sp1 = ? and ahsubj = ? order by mdno, ahchasi";
                    }
                    else
                    {
                        cmdquery = "Select ahname, ahsubjcon, sp_t, sp3, ahmd, ahchasi, ayoung, sp2, sno, exx From hangsasubj_j Where mdno >= " + s2chasi.ToString() + " and sp1 = ? and ahsubj = ? order by mdno, ahchasi";
                    }

                    OleDbCommand olCmdd2 = new OleDbCommand(cmdquery, ConnSmMd);
                    add_params(olCmdd2, mdsu, ah_yy);
                    readdd = olCmdd2.ExecuteReader();
                    while (readdd.Read())
                    {
                        string f2 = "";
                        if (jd_sgno_h.Count > i_dd)
                            f2 = jd_sgno_h[i_dd];
                        else
                        {
                            i_zz++;
                            f2 = i_zz.ToString();
                        }

                        string f3 = readdd[3].ToString();
                        if (f3 == "")
                            f3 = readdd[0].ToString();

                        string ss_cs = "";
                        string ss_ct = "";
                        // sp2 holds the two hour counts joined by "レ", as save_db writes them; if
                        // there is no "レ", both stay empty.
                        string[] aaa = readdd[7].ToString().Split('レ');
                        if (aaa.Length >= 2)
                        {
                            ss_cs = aaa[0];
                            ss_ct = aaa[1];
                        }

                        // exx packs five "レ"-separated fields, and get_exx pads missing ones with
                        // "". Fields 1, 2 and 4 fill Column3, Column4 and Column7, and field 0
                        // fills Column9. Field 3 fills Column_sp3 unless jundam_chang puts ayoung
                        // there.
                        string[] exp = get_exx(readdd[9].ToString());
                        string tnt = exp[0];
                        if (tnt == "") tnt = "<행사>";

                        string lun_yo = exp[3];
                        if (jundam_chang)
                        {
                            lun_yo = readdd[6].ToString();
                        }

                        // The hangsasubj_j sno goes into Column_sno2, the key save_db uses to
                        // update this row. f2 is stored as is, without conv_4_sgno.
                        dataGridView1.Rows.Add(new object[17]
                        {
                    "", f3, readdd[1].ToString(), ss_cs, ss_ct, exp[1],
                        exp[2], exp[4], tnt, readdd[2].ToString(), lun_yo,
                        f2, "", "", "h", readdd[0].ToString(), readdd[8].ToString()
                        });

                        i_dd++;
                    }
                    readdd.Close();

                    ConnSmMd.Close();
                }
            }

            // Sort compares the Column_sgno cell values, which are strings here, so the order is
            // textual. Lesson and event rows are merged by this key, and the calls that follow
            // work on the sorted rows.
            dataGridView1.Sort(Column_sgno, System.ComponentModel.ListSortDirection.Ascending);

            set_gridview_sno();
            dataGridView1.ClearSelection();

            set_jujae_color();

            set_sungcilist();
        }

        /// <summary>
        /// Splits nn on 'レ' into exactly five fields, and parts beyond the fifth are ignored. When
        /// fewer parts exist, the IndexOutOfRangeException ends the copying and the rest stay
        /// empty: "aレb" gives "a", "b", "", "", "". Split always returns at least one element, so
        /// the first field is always set.
        /// </summary>
        private string[] get_exx(string nn)
        {
            string[] ggg = { "", "", "", "", "" };
            string[] aa = nn.Split('レ');
            ggg[0] = aa[0];
            try
            {
                ggg[1] = aa[1];
                ggg[2] = aa[2];
                ggg[3] = aa[3];
                ggg[4] = aa[4];
            }
            catch
            { }
            return ggg;
        }
    }
}
