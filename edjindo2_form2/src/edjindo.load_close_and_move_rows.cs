namespace dravalio.schoolmaster.edjindo2_form2
{
    partial class edjindo
    {
        private void arrange_sno()
        {
            System.Data.OleDb.OleDbConnection ConnSj = new System.Data.OleDb.OleDbConnection(ConStr1);
            ConnSj.Open();
            arrange_sno(selected_subj, ConnSj);
            ConnSj.Close();
        }
        private void arrange_sno(System.Data.OleDb.OleDbConnection ConnSj)
        {
            arrange_sno(selected_subj, ConnSj);
        }
        private void arrange_sno(string subjj, System.Data.OleDb.OleDbConnection ConnSj)
        {
            int nb = 1;
            string sel = "Select sno2 From " + subjj + " order by sno";
            System.Data.OleDb.OleDbCommand cmd = new System.Data.OleDb.OleDbCommand(sel, ConnSj);
            System.Data.OleDb.OleDbDataReader dr = cmd.ExecuteReader();
            while (dr.Read())
            {
                string upd = "update " + subjj + " set sno =" + nb.ToString() + " where sno2 = " + dr[0].ToString();
                System.Data.OleDb.OleDbCommand cmd1 = new System.Data.OleDb.OleDbCommand(upd, ConnSj);
                cmd1.ExecuteNonQuery();
                nb++;
            }
            dr.Close();
        }
        private void save_sgno_to_list()
        {
            sgno_list.Clear();
            for (int n = 0; n < dataGridView1.Rows.Count; n++)
            {
                if (is_hjg(n) != "1")
                {
                    string ds = dataGridView1[xcolumn_idx, n].FormattedValue.ToString();
                    sgno_list.Add(sgno_conv(ds));
                }
            }
        }
        private void save_sgno_to_db()
        {
            System.Data.OleDb.OleDbConnection Conn = new System.Data.OleDb.OleDbConnection(ConStr1);
            Conn.Open();
            save_sgno_to_db(Conn);
            Conn.Close();
        }
        private void save_sgno_to_db(System.Data.OleDb.OleDbConnection Conn)
        {
            System.Collections.Generic.List<string> scln = new System.Collections.Generic.List<string>(150);
            string sel = "Select sno2 From " + selected_subj + " order by sno";
            System.Data.OleDb.OleDbCommand cmd = new System.Data.OleDb.OleDbCommand(sel, Conn);
            System.Data.OleDb.OleDbDataReader dr;
            dr = cmd.ExecuteReader();
            while (dr.Read())
            {
                scln.Add(dr[0].ToString());
            }
            dr.Close();
            int k = scln.Count - sgno_list.Count;
            if (k > 0)
            {
                for (int n = 0; n < k; n++)
                {
                    sgno_list.Add("");
                }
            }
            for (int n = 0; n < scln.Count; n++)
            {
                string upd = "update " + selected_subj + " set sgno = ? where sno2 = " + scln[n];
                System.Data.OleDb.OleDbCommand cmd1 = new System.Data.OleDb.OleDbCommand(upd, Conn);
                cmd1.Parameters.AddWithValue("?", sgno_list[n] ?? "");
                cmd1.ExecuteNonQuery();
            }
        }

        private void edjindo_Load(object sender, System.EventArgs e)
        {
            userdir = inicls.IniControl.getIni(".\\usd.ini", "login", "user");
            set_tooltip();
            load_ini();
            set_hakgiidx();
            loat_week_gigan();
            dravalio.schoolmaster.apply_alldata.Form1 aa = new dravalio.schoolmaster.apply_alldata.Form1("1");
            int kq = aa.fix_sj_gojung_jujae_applyall(this.Location, this.Size);
            aa.Dispose();
            if (kq != 0)
            {
                copy_db_to_user("year_table.mdb");
                copy_db_to_user("sj1.mdb");
                copy_db_to_user("sj2.mdb");
            }
            stokk = true;
            if (fix_youngyuk_from_yeartable())
            {
                jucha_changed = true;
            }
            load_data();
            load_data2();
            load_gijun_hangsasisu();
            halgong_list = get_haldonglist(ayear, true);
            load_regi();
            this.Activate();
            try
            {
                loadform.Close();
            }
            catch (System.Exception)
            {
            }
            try
            {
                dataGridView1.ClearSelection();
            }
            catch (System.Exception)
            {
            }
            set_toolstrip_label();
            if (!ismain)
            {
                set_juan_visual();
            }
            stok = true;
            if (dravalio.schoolmaster.smhamsu.Class1.reg_user_not())
            {
                button_cloud.Enabled = button_lastyear.Enabled = false;
            }
            if (!restart_form)
            {
                backup_first_db();
            }
            data_changed = false;
        }

        private void set_tooltip()
        {
            toolTip1.SetToolTip(checkBox_fixx, "날짜고정을 체크하면 영역변경시 나머지 진도표들이 자동으로 순서가 조절되지 않습니다.");
            toolTip1.SetToolTip(pictureBox_undo, "되돌리기");
            toolTip1.SetToolTip(pictureBox_redo, "다시실행");
            toolTip1.SetToolTip(button5, "행사에 적용된 시간을 조회하여 내용을 수정할 수 있습니다.");
            toolTip1.SetToolTip(checkBox_autochasi, "체크하면 진도표를 닫을 때마다 자동으로 차시를 재정렬해줍니다.");
            toolTip1.SetToolTip(button7, "자동으로 차시를 재정렬합니다.");
            toolTip1.SetToolTip(button_excel, "진도표를 나이스용 엑셀파일로 저장할 수 있습니다.");
            toolTip1.SetToolTip(button_cloud, "진도표를 동학년이나 우리반 클라우드에 올리거나 내려받을 수 있습니다.");
            toolTip1.SetToolTip(button6, "나이스에 창체 누가기록을 쉽게 올릴 수 있습니다.");
            toolTip1.SetToolTip(button_lastyear, "작년 창체 진도표를 불러올 수 있습니다.");
            toolTip1.SetToolTip(button_hwpedit, "아래한글 프로그램으로 진도표를 편집할 수 있습니다.");
            toolTip1.SetToolTip(button_haldongsisu, "활동별 시수를 볼 수 있습니다.");
            toolTip1.SetToolTip(button12hak, "1,2학기 진도표를 모두 보며 편집할 수 있습니다.");
            toolTip1.SetToolTip(checkBox_oneline, "체크하면 진도내용들이 한줄로 보여집니다.");
            toolTip1.SetToolTip(button_iphak, "입학초기적응활동 진도표를 다시 불러옵니다.");
            toolTip1.SetToolTip(button_addsj, "원하는 날짜와 시간에 새로운 진도를 추가할 수 있습니다.");
        }

        private void load_ini()
        {
            if (inicls.IniControl.getIni(".\\smm.ini", "subjindo", "autochasi") == "0")
            {
                checkBox_autochasi.Checked = false;
            }
            else
            {
                checkBox_autochasi.Checked = true;
            }
            if (inicls.IniControl.getIni(".\\smm.ini", "subjindo", "oneline") == "1")
            {
                checkBox_oneline.Checked = true;
            }
        }

        private void set_juan_visual()
        {
            radioButton_hak1.Enabled = false;
            radioButton_hak2.Enabled = false;
            button4.Enabled = false;
            button_print.Visible = button_cloud.Visible = button6.Visible
                = button_lastyear.Visible = button_hwpedit.Visible = button_haldongsisu.Visible
                = button_excel.Visible = button_ex.Visible = false;
            button12hak.Visible = button_addsj.Visible = false;
            학교자율과목으로보내기ToolStripMenuItem.Enabled = false;
        }

        private void edjindo_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            if (reload_from)
            {
                return;
            }
            if (data_changed)
            {
                kjuclass.Form1 kf = new kjuclass.Form1(3, true, " 변경된 내용을 저장하시겠습니까?  ", "예", "아니오", "취소",
                     kjuclass.Form1.poptext_aligion.가운데_정렬)
                {
                    kju_margin_x = 20,
                    kju_image_view = true,
                    kju_image_size = new System.Drawing.Size(40, 40),
                    kju_image = kjuclass.Form1.image_selection.question_mark,
                    kju_Parent_location = this.Location,
                    kju_Parent_size = this.Size,
                    kju_X_move = -10
                };
                System.Windows.Forms.DialogResult dr = kf.ShowDialog();
                if (dr == System.Windows.Forms.DialogResult.Yes)
                {
                    save_db();
                    jucha_changed = true;
                    inicls.IniControl.setIni(".\\setschool.ini", "school", "gydbchanged", "1");
                    inicls.IniControl.setIni(".\\setschool.ini", "school", "gydbchanged2", "1");
                    inicls.IniControl.setIni(".\\tempset.ini", "set", "timem", "창체진도표 작업 후");
                }
                else if (dr == System.Windows.Forms.DialogResult.Cancel)
                {
                    e.Cancel = true;
                }
                else if (dr == System.Windows.Forms.DialogResult.No)
                {
                    copy_db_form_user("sj1.mdb");
                    copy_db_form_user("sj2.mdb");
                    copy_db_form_user("sm_md.mdb");
                    copy_db_form_user("year_table.mdb");
                }
                kf.Dispose();
            }
            save_regi();
        }

        private void edjindo_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
        {
            if (reload_from)
            {
                inicls.IniControl.setIni(".\\setm.ini", "set", "ldb", "1");
                inicls.IniControl.setIni(".\\setm.ini", "set", "ldbnum", stack_un1.Count.ToString() + "-" + stack_re1.Count.ToString());
                save_undoredo_db();
                System.Diagnostics.Process prs = new System.Diagnostics.Process();
                prs.StartInfo.FileName = "edjindo2_form2.dll";
                prs.StartInfo.UseShellExecute = false;
                prs.Start();
                return;
            }

            if (ayear != "0")
            {
                string srepsgs = "자율활동";
                if (ayear == "1" || ayear == "2")
                {
                    srepsgs = "자율⋅자치활동";
                }
                System.Data.OleDb.OleDbConnection Connsj1 = new System.Data.OleDb.OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=sj1.mdb");
                Connsj1.Open();
                string sel;
                sel = "Select sno2, sgs From 창";
                System.Data.OleDb.OleDbCommand cmd1 = new System.Data.OleDb.OleDbCommand(sel, Connsj1);
                System.Data.OleDb.OleDbDataReader dr1;
                dr1 = cmd1.ExecuteReader();
                while (dr1.Read())
                {
                    bool ischng = false;
                    string sgs = dr1[1].ToString();
                    if (sgs == "")
                    {
                        ischng = true;
                    }
                    else
                    {
                        string sgs1 = sgs[0].ToString();
                        if (!(sgs1 == "자" || sgs1 == "동" || sgs1 == "진" || sgs1 == "봉"))
                        {
                            ischng = true;
                        }
                    }
                    if (ischng)
                    {
                        string upd = "update 창 set sgs = '" + srepsgs + "' where sno2 = " + dr1[0].ToString();
                        System.Data.OleDb.OleDbCommand cmd2 = new System.Data.OleDb.OleDbCommand(upd, Connsj1);
                        cmd2.ExecuteNonQuery();
                        rerr++;
                    }
                }
                dr1.Close();
                Connsj1.Close();

                System.Data.OleDb.OleDbConnection Connsj2 = new System.Data.OleDb.OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=sj2.mdb");
                Connsj2.Open();
                cmd1 = new System.Data.OleDb.OleDbCommand(sel, Connsj2);
                dr1 = cmd1.ExecuteReader();
                while (dr1.Read())
                {
                    bool ischng = false;
                    string sgs = dr1[1].ToString();
                    if (sgs == "")
                    {
                        ischng = true;
                    }
                    else
                    {
                        string sgs1 = sgs[0].ToString();
                        if (!(sgs1 == "자" || sgs1 == "동" || sgs1 == "진" || sgs1 == "봉"))
                        {
                            ischng = true;
                        }
                    }
                    if (ischng)
                    {
                        string upd = "update 창 set sgs = '" + srepsgs + "' where sno2 = " + dr1[0].ToString();
                        System.Data.OleDb.OleDbCommand cmd2 = new System.Data.OleDb.OleDbCommand(upd, Connsj2);
                        cmd2.ExecuteNonQuery();
                        rerr++;
                    }
                }
                dr1.Close();
                Connsj2.Close();
            }

            if (save_hangsa_chasi)
            {
                dravalio.schoolmaster.apply_alldata.Form1 aaa = new dravalio.schoolmaster.apply_alldata.Form1(1);
                aaa.save_hangsa_chasi_hangsasubj();
                aaa.Dispose();
            }
            if (jucha_changed)
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                dravalio.schoolmaster.apply_alldata.Form1 aa = new dravalio.schoolmaster.apply_alldata.Form1(509);
                aa.ShowDialog();
                aa.Dispose();
                dravalio.schoolmaster.apply_alldata.Form1 aa1 = new dravalio.schoolmaster.apply_alldata.Form1("1");
                aa1.fix_sj_gojung_jujae_applyall(this.Location, this.Size);
                aa1.Dispose();
                copy_db_to_user("sj1.mdb");
                copy_db_to_user("sj2.mdb");
                copy_db_to_user("sm_md.mdb");
                copy_db_to_user("year_table.mdb");
                this.DialogResult = System.Windows.Forms.DialogResult.Retry;
            }
            if (System.IO.Directory.Exists(back_dir))
            {
                try
                {
                    System.IO.Directory.Delete(back_dir, true);
                    System.IO.Directory.CreateDirectory(back_dir);
                }
                catch
                {
                }
            }
            else
            {
                System.IO.Directory.CreateDirectory(back_dir);
            }
            if (!System.IO.Directory.Exists("excel"))
            {
                System.IO.Directory.CreateDirectory("excel");
            }
            if (ismain)
            {
                dravalio.schoolmaster.smhamsu.Class1.copy_sj_to_backupdir();
                try
                {
                    System.Diagnostics.Process prs = new System.Diagnostics.Process();
                    prs.StartInfo.FileName = "ssmain.dll";
                    prs.StartInfo.UseShellExecute = false;
                    prs.Start();
                }
                catch
                {
                }
            }

        }
        private void save_undoredo_db()
        {
            string s = "";
            for (int i = 0; i < undo_db.Count; i++)
            {
                s += undo_db[i].ToString() + ",";
            }
            inicls.IniControl.setIni(".\\setm.ini", "set", "ldb_undodb", s.TrimEnd(','));
            s = "";
            for (int i = 0; i < redo_db.Count; i++)
            {
                s += redo_db[i].ToString() + ",";
            }
            inicls.IniControl.setIni(".\\setm.ini", "set", "ldb_redodb", s.TrimEnd(','));
            inicls.IniControl.setIni(".\\setm.ini", "set", "ldb_redo_current", redo_current.ToString());
        }
        private int get_dgidx(string sgno)
        {
            string s = conv_4sgnojd(sgno);
            int k = 0;
            for (int i = 0; i < dataGridView1.Rows.Count; i++)
            {
                if (dataGridView1[xcolumn_idx, i].FormattedValue.ToString() == s)
                {
                    k = i;
                    break;
                }
            }
            return k;
        }
        private string conv_4sgnojd(string a)
        {
            if (a.Length == 4)
            {
                return a;
            }
            else
            {
                return "0" + a;
            }
        }

        private void dataGridView1_CellBeginEdit(object sender, System.Windows.Forms.DataGridViewCellCancelEventArgs e)
        {
            // Mono begins an edit on Ctrl+letter (.NET does not): Ctrl+Z/Y are for dataGridView1_KeyDown.
            if (System.Windows.Forms.Control.ModifierKeys == System.Windows.Forms.Keys.Control) { e.Cancel = true; return; }
            if (e.ColumnIndex != 1)
            {
                System.Windows.Forms.DataGridView dg = dataGridView1 as System.Windows.Forms.DataGridView;
                if (dg["Column9", e.RowIndex].FormattedValue.ToString() == "")
                {
                    show_popup_message("먼저 영역을 선택해 주세요", kjuclass.Form1.image_selection.exclamation_mark);
                    int m = dataGridView1.FirstDisplayedScrollingRowIndex;
                    load_data();
                    dataGridView1.FirstDisplayedScrollingRowIndex = m;
                    e.Cancel = true; // the reloaded grid has no cell to edit (Mono would still edit the removed one)
                    return;
                }
            }
            string coln = dataGridView1.Columns[e.ColumnIndex].Name;
            if (coln == "Column5" || coln == "Column6")
            {
                click_chasi = true;
                if (checkBox_autochasi.Checked)
                {
                    show_popup_message("위의 <차시정렬> 버튼을 클릭하면 차시가 자동 정렬됩니다." +
                        "\r\n차시를 직접 지정하려면 위에 있는 <차시자동정렬>을 체크하지 않아야 합니다.",
                        kjuclass.Form1.image_selection.exclamation_mark);
                    return;
                }
            }
            else
            {
                click_chasi = false;
                dataGridView1.EndEdit();
                edit_selectt_jindo();
                e.Cancel = e.ColumnIndex != 1; // edited in the popup and the grid reloaded (the area column is edited in place)
            }
        }

        private void dataGridView1_CellValueChanged(object sender, System.Windows.Forms.DataGridViewCellEventArgs e)
        {
            if (dataGridView1.SelectedCells.Count == 0)
            {
                return;
            }
            if (stok && isnotloading)
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                int i = dataGridView1.SelectedCells[0].RowIndex;
                if (i > -1 && dataGridView1.SelectedCells[0].ColumnIndex == 1)
                {
                    re_select_cells(true);
                    backup_temp();
                    if (checkBox_fixx.Checked)
                    {
                        apply_gridwiew_chang_yungyuk_to_year_table();
                    }
                    else
                    {
                        System.Data.OleDb.OleDbConnection ConnY = new System.Data.OleDb.OleDbConnection(ConStr);
                        ConnY.Open();
                        System.Data.OleDb.OleDbConnection ConnSj = new System.Data.OleDb.OleDbConnection(ConStr1);
                        ConnSj.Open();
                        string area = dataGridView1["Column9", i].FormattedValue.ToString();
                        string sgno = dataGridView1["Column_sgno", i].FormattedValue.ToString();
                        if (area != "" && sgno != "" && sgno[0].ToString() != "5")
                        {
                            string upd = "update year_table set asubj = ? where anow = ?";
                            System.Data.OleDb.OleDbCommand cmd1 = new System.Data.OleDb.OleDbCommand(upd, ConnY);
                            cmd1.Parameters.AddWithValue("?", area[0].ToString());
                            cmd1.Parameters.AddWithValue("?", sgno);
                            cmd1.ExecuteNonQuery();
                            string gstr = get_hakgi();
                            dravalio.schoolmaster.apply_alldata.Form1 aa = new dravalio.schoolmaster.apply_alldata.Form1("1");
                            aa.set_jucha_jindo_new_subj(gstr, "창", ConnY, ConnSj);
                            aa.Dispose();
                        }
                        else if (sgno != "" && sgno[0].ToString() == "5")
                        {
                            int rowidx = dataGridView1.SelectedCells[0].RowIndex;
                            string k = get_hangsa_fix_sno(rowidx).ToString();
                            string row_area = dataGridView1["Column9", rowidx].FormattedValue.ToString();
                            string upd = "update 창 set sgs ='" + row_area.Replace("'", "''") + "' where sno = " + k;
                            System.Data.OleDb.OleDbCommand cmd1 = new System.Data.OleDb.OleDbCommand(upd, ConnSj);
                            cmd1.ExecuteNonQuery();
                        }
                        int m = dataGridView1.FirstDisplayedScrollingRowIndex;
                        load_data(ConnSj);
                        ConnSj.Close();
                        ConnY.Close();
                        dataGridView1.FirstDisplayedScrollingRowIndex = m;
                        dataGridView1.Focus();
                    }
                }
                else
                {
                    if (i > -1)
                    {
                        if (click_chasi)
                        {
                            re_select_cells(true);
                            backup_temp();
                            save_db();
                        }
                    }
                }
                if (ttemp)
                {
                    data_changed = true;
                    data_changed_timesave = true;
                    set_toolstrip_label();
                    set_haldongsisu();
                }
                set_sample_color();
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
        }
        private string get_hakgi()
        {
            if (radioButton_hak2.Checked)
            {
                return "2";
            }
            else
            {
                return "1";
            }
        }
        private void set_jucha()
        {
            System.Data.OleDb.OleDbConnection ConnY = new System.Data.OleDb.OleDbConnection(ConStr);
            ConnY.Open();
            System.Data.OleDb.OleDbConnection ConnSj = new System.Data.OleDb.OleDbConnection(ConStr1);
            ConnSj.Open();
            string gstr = get_hakgi();
            dravalio.schoolmaster.apply_alldata.Form1 aa = new dravalio.schoolmaster.apply_alldata.Form1("1");
            aa.set_jucha_jindo_new_subj(gstr, "창", ConnY, ConnSj);
            aa.Dispose();
            ConnSj.Close();
            ConnY.Close();
        }
        private void set_jucha(System.Data.OleDb.OleDbConnection Connsj)
        {
            System.Data.OleDb.OleDbConnection ConnY = new System.Data.OleDb.OleDbConnection(ConStr);
            ConnY.Open();
            string gstr = get_hakgi();
            dravalio.schoolmaster.apply_alldata.Form1 aa = new dravalio.schoolmaster.apply_alldata.Form1("1");
            aa.set_jucha_jindo_new_subj(gstr, "창", ConnY, Connsj);
            aa.Dispose();
            ConnY.Close();
        }
        private void set_jucha(System.Data.OleDb.OleDbConnection ConnY, System.Data.OleDb.OleDbConnection Connsj)
        {
            string gstr = get_hakgi();
            dravalio.schoolmaster.apply_alldata.Form1 aa = new dravalio.schoolmaster.apply_alldata.Form1("1");
            aa.set_jucha_jindo_new_subj(gstr, "창", ConnY, Connsj);
            aa.Dispose();
        }
        private void button2_Click(object sender, System.EventArgs e) //진도 한칸 위로
        {
            if (dataGridView1.SelectedCells.Count == 0)
            {
                show_popup_message("이동시킬 셀을 먼저 선택해 주세요.", kjuclass.Form1.image_selection.exclamation_mark);
                return;
            }
            System.Collections.Generic.List<int> orglist = new System.Collections.Generic.List<int>();
            System.Windows.Forms.DataGridViewSelectedCellCollection dc = dataGridView1.SelectedCells;
            for (int i = 0; i < dc.Count; i++)
            {
                int k = dc[i].RowIndex;
                if (k > -1 && !orglist.Contains(k))
                {
                    orglist.Add(k);
                }
            }
            orglist.Sort();
            if (orglist.Count == 0)
            {
                return;
            }
            if (orglist[0] == 0)
            {
                return;
            }
            bool has_free_row = false;
            for (int i = orglist[0] - 1; i >= 0; i--)
            {
                if (is_hjg(i) == "")
                {
                    has_free_row = true;
                    break;
                }
            }
            if (!has_free_row)
            {
                return;
            }
            if (!now_changed)
            {
                re_select_cells(true);
                backup_temp();
            }
            int top_row = dataGridView1.FirstDisplayedScrollingRowIndex;
            isnotloading = false;
            stok = false;
            bool moved = moveup_selectcell(-1);
            isnotloading = true;
            dataGridView1.Focus();
            if (moved)
            {
                int edge_row = fix_index_except_fixchasi_up(scell_fidx - 1);
                if (edge_row < top_row)
                {
                    top_row = edge_row;
                }
                try
                {
                    dataGridView1.FirstDisplayedScrollingRowIndex = top_row;
                }
                catch
                { }
                set_dell_rowbutton();
                rrr--;
                load_month_day();
                data_changed = true;
                data_changed_timesave = true;
                set_dell_rowbutton();
                set_toolstrip_label();
            }
            stok = true;
        }
        private int get_fselectcellidx()
        {
            int k = 0;
            for (int i = 0; i < dataGridView1.Rows.Count; i++)
            {
                for (int j = 0; j < dataGridView1.ColumnCount; j++)
                {
                    if (dataGridView1[j, i].Selected)
                    {
                        return i;
                    }
                }
            }
            return k;
        }
        private void button3_Click(object sender, System.EventArgs e) // 진도 한칸 아래로
        {
            if (dataGridView1.SelectedCells.Count == 0)
            {
                show_popup_message("이동시킬 셀을 먼저 선택해 주세요.", kjuclass.Form1.image_selection.exclamation_mark);
                return;
            }
            System.Collections.Generic.List<int> orglist = new System.Collections.Generic.List<int>();
            System.Windows.Forms.DataGridViewSelectedCellCollection dc = dataGridView1.SelectedCells;
            for (int i = 0; i < dc.Count; i++)
            {
                int k = dc[i].RowIndex;
                if (k > -1 && !orglist.Contains(k))
                {
                    orglist.Add(k);
                }
            }
            orglist.Sort();
            if (orglist.Count == 0)
            {
                return;
            }
            int allrows = dataGridView1.Rows.Count - 1;
            int lastrow = orglist[orglist.Count - 1];
            if (lastrow == allrows)
            {
                return;
            }
            bool has_free_row = false;
            for (int i = lastrow + 1; i < dataGridView1.Rows.Count; i++)
            {
                if (is_hjg(i) == "")
                {
                    has_free_row = true;
                    break;
                }
            }
            if (!has_free_row)
            {
                return;
            }
            if (!now_changed)
            {
                re_select_cells(true);
                backup_temp();
            }
            int top_row = dataGridView1.FirstDisplayedScrollingRowIndex;
            stok = false;
            isnotloading = false;
            bool moved = movedown_selectcell(-1);
            isnotloading = true;

            dataGridView1.Focus();
            if (moved)
            {
                int edge_row = fix_index_except_fixchasi_down(scell_lastidx + 1);
                int m = dataGridView1.DisplayedRowCount(true);
                int n = m + top_row - 1;
                if (edge_row > n)
                {
                    top_row = edge_row - m + 1;
                }
                try
                {
                    dataGridView1.FirstDisplayedScrollingRowIndex = top_row;
                }
                catch
                { }
                set_dell_rowbutton();
                rrr--;
                load_month_day();
                data_changed = true;
                data_changed_timesave = true;
                set_toolstrip_label();
            }
            stok = true;
        }
        private bool moveup_selectcell(int upnum)
        {
            System.Windows.Forms.DataGridView dg = dataGridView1;
            System.Collections.Generic.List<int> orglist = new System.Collections.Generic.List<int>();
            System.Windows.Forms.DataGridViewSelectedCellCollection dc = dataGridView1.SelectedCells;
            for (int i = 0; i < dc.Count; i++)
            {
                int k = dc[i].RowIndex;
                if (!orglist.Contains(k))
                {
                    string hjs = is_hjg(k);
                    if (hjs == "")
                    {
                        orglist.Add(k);
                    }
                    else
                    {
                        dc[i].Selected = false;
                    }
                }
            }
            if (orglist.Count == 0)
            {
                if (dc.Count > 0)
                {
                    string s = "주제통합, 고정진도, 행사적용시간";
                    s+= "은 이동시킬 수가 없습니다.";
                    show_popup_message(s.TrimStart(','), kjuclass.Form1.image_selection.exclamation_mark);
                }
                else
                {
                    show_popup_message("이동시킬 셀을 먼저 선택해 주세요.", kjuclass.Form1.image_selection.exclamation_mark);
                }
                return false;
            }
            orglist.Sort();
            scell_fidx = orglist[0];
            scell_lastidx = orglist[orglist.Count - 1];
            int upidx = orglist[0] - 1;
            if (upnum != -1)
            {
                upidx = upnum;
            }
            if (upidx < 0)
            {
                show_popup_message("더이상 위로 옮길 곳이 없습니다.", kjuclass.Form1.image_selection.exclamation_mark);
                return false;
            }
            System.Collections.Generic.List<string> rowanoa = new System.Collections.Generic.List<string>(orglist.Count);
            foreach (int ii in orglist)
            {
                rowanoa.Add(dg[xcolumn_ano, ii].FormattedValue.ToString());
            }
            string up_ano = dg[xcolumn_ano, upidx].FormattedValue.ToString();
            return moveup_gridview(xcolumn_idx, xcolumn_ano, rowanoa, up_ano, dg);
        }
        private bool moveup_gridview(string columidx, string column_ano, System.Collections.Generic.List<string> selectrows_ano, string up_ano, System.Windows.Forms.DataGridView dg)
        {
            int jj = dg.Rows.Count;
            if (dg.AllowUserToAddRows)
            {
                jj = jj - 1;
            }
            System.Collections.Generic.List<string> org = new System.Collections.Generic.List<string>(jj); //ano
            System.Collections.Generic.List<string> idx = new System.Collections.Generic.List<string>(jj);
            for (int i = 0; i < jj; i++)
            {
                if (is_hjg(i) == "")
                {
                    if (!selectrows_ano.Contains(dg[column_ano, i].FormattedValue.ToString()))
                    {
                        org.Add(dg[column_ano, i].FormattedValue.ToString());
                    }
                    idx.Add(dg[columidx, i].FormattedValue.ToString());
                }
            }
            int point_idx = -1;
            int unow = int.Parse(up_ano);
            for (int i = 0; i < jj + 1; i++)
            {
                if (!selectrows_ano.Contains(unow.ToString()))
                {
                    int tp = org.IndexOf(unow.ToString());
                    if (tp > -1)
                    {
                        point_idx = tp;
                        break;
                    }
                    unow--;
                }
            }
            if (point_idx < 0)
            {
                show_popup_message("더이상 위로 옮길 곳이 없습니다....", kjuclass.Form1.image_selection.exclamation_mark);
                return false;
            }
            for (int i = 0; i < selectrows_ano.Count; i++)
            {
                org.Insert(point_idx, selectrows_ano[i]);
                point_idx++;
            }
            for (int i = 0; i < jj; i++)
            {
                int k = org.IndexOf(dg[column_ano, i].FormattedValue.ToString());
                if (k >= 0)
                {
                    dg[columidx, i].Value = idx[k];
                }
            }
            dg.Sort(dg.Columns[columidx], System.ComponentModel.ListSortDirection.Ascending);
            arrange_grid_ano_sun(column_ano, dg);
            now_changed = true;
            return true;
        }
        private bool movedown_selectcell(int upnum)
        {
            System.Windows.Forms.DataGridView dg = dataGridView1;
            System.Collections.Generic.List<int> orglist = new System.Collections.Generic.List<int>();
            System.Windows.Forms.DataGridViewSelectedCellCollection dc = dataGridView1.SelectedCells;
            for (int i = 0; i < dc.Count; i++)
            {
                int k = dc[i].RowIndex;
                if (!orglist.Contains(k))
                {
                    string hjs = is_hjg(k);
                    if (hjs == "")
                    {
                        orglist.Add(k);
                    }
                    else
                    {
                        dc[i].Selected = false;
                    }
                }
            }
            if (orglist.Count == 0)
            {
                if (dc.Count > 0)
                {
                    string s = "주제통합, 고정진도, 행사적용시간은 이동시킬 수가 없습니다.";
                    show_popup_message(s, kjuclass.Form1.image_selection.exclamation_mark);
                }
                else
                {
                    show_popup_message("이동시킬 셀을 먼저 선택해 주세요.", kjuclass.Form1.image_selection.exclamation_mark);
                }
                return false;
            }
            orglist.Sort();
            scell_fidx = orglist[0];
            scell_lastidx = orglist[orglist.Count - 1];
            int downidx = orglist[orglist.Count - 1] + 1;
            if (upnum != -1)
            {
                downidx = upnum;
            }
            int allrows = dg.Rows.Count;
            if (dg.AllowUserToAddRows)
            {
                allrows = allrows - 1;
            }
            if (downidx > allrows - 1)
            {
                show_popup_message("더이상 아래로 옮길 곳이 없습니다.", kjuclass.Form1.image_selection.exclamation_mark);
                return false;
            }
            System.Collections.Generic.List<string> rowanoa = new System.Collections.Generic.List<string>(orglist.Count);
            foreach (int ii in orglist)
            {
                rowanoa.Add(dg[xcolumn_ano, ii].FormattedValue.ToString());
            }
            string up_ano = dg[xcolumn_ano, downidx].FormattedValue.ToString();
            return movedown_gridview(xcolumn_idx, xcolumn_ano, rowanoa, up_ano, dg);
        }
        private bool movedown_gridview(string columidx, string column_ano, System.Collections.Generic.List<string> selectrows_ano, string up_ano, System.Windows.Forms.DataGridView dg)
        {
            int jj = dg.Rows.Count;
            if (dg.AllowUserToAddRows)
            {
                jj = jj - 1;
            }
            System.Collections.Generic.List<string> org = new System.Collections.Generic.List<string>(jj); //ano
            System.Collections.Generic.List<string> idx = new System.Collections.Generic.List<string>(jj);
            for (int i = 0; i < jj; i++)
            {
                if (is_hjg(i) == "")
                {
                    if (!selectrows_ano.Contains(dg[column_ano, i].FormattedValue.ToString()))
                    {
                        org.Add(dg[column_ano, i].FormattedValue.ToString());
                    }
                    idx.Add(dg[columidx, i].FormattedValue.ToString());
                }
            }
            int point_idx = -1;
            int unow = int.Parse(up_ano);
            for (int i = 0; i < jj + 1; i++)
            {
                if (!selectrows_ano.Contains(unow.ToString()))
                {
                    int tp = org.IndexOf(unow.ToString());
                    if (tp > -1)
                    {
                        point_idx = tp;
                        break;
                    }
                    unow++;
                }
            }
            if (point_idx < 0)
            {
                show_popup_message("더이상 아래로 옮길 곳이 없습니다..", kjuclass.Form1.image_selection.exclamation_mark);
                return false;
            }
            for (int i = 0; i < selectrows_ano.Count; i++)
            {
                org.Insert(point_idx + 1, selectrows_ano[i]);
                point_idx++;
            }
            for (int i = 0; i < jj; i++)
            {
                int k = org.IndexOf(dg[column_ano, i].FormattedValue.ToString());
                if (k >= 0)
                {
                    dg[columidx, i].Value = idx[k];
                }
            }
            dg.Sort(dg.Columns[columidx], System.ComponentModel.ListSortDirection.Ascending);
            arrange_grid_ano_sun(column_ano, dg);
            now_changed = true;
            return true;
        }
        private void arrange_grid_ano_sun(string column_ano, System.Windows.Forms.DataGridView dg)
        {
            int jj = dg.Rows.Count;
            if (dg.AllowUserToAddRows)
            {
                jj = jj - 1;
            }
            int ss = 1;
            for (int i = 0; i < jj; i++)
            {
                dg[column_ano, i].Value = ss.ToString();
                ss++;
            }
        }
        private void button2_MouseEnter(object sender, System.EventArgs e)
        {
        }
    }
}
