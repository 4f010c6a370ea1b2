/*
 * Drives the progress-table editing form from opening to closing, and inserts blank rows into the
 * selected subject's table. When the form is shown it applies INI settings, restores user copies
 * of backed-up files, and selects and scrolls to the row named by sgno_come. After a relaunch
 * flagged in setm.ini, it rebuilds the undo/redo stacks from the counts and index lists saved
 * there. On closing it offers to save; once closed it either saves undo/redo state and relaunches,
 * or re-sorts the week and lesson data, empties the backup folder and may start ssmain.dll. Row
 * insertion raises every sno at or after the insertion point by one, inserts a blank record,
 * recomputes weeks and reloads the grid.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace dravalio.schoolmaster.edjindo2_form
{
    public sealed partial class edjindo : Form
    {
        /// <summary>
        /// Assigns a tooltip to each button and check box. button_damimload and button4 get
        /// different texts depending on isjundam, because in each mode they load a different kind
        /// of data and do a different job.
        /// </summary>
        private void set_tooltip()
        {
            toolTip1.SetToolTip(pictureBox_undo, "되돌리기");
            toolTip1.SetToolTip(pictureBox_redo, "다시실행");
            toolTip1.SetToolTip(checkBox_autochasi, "체크하면 진도표를 닫을 때마다 자동으로 차시를 재정렬해줍니다.");
            toolTip1.SetToolTip(button1, "진도표를 최신자료로 업데이트하며 초기화합니다.");
            toolTip1.SetToolTip(button8, "학년군 진도표를 조회하고 필요한 부분을 복사할 수 있습니다.");
            toolTip1.SetToolTip(button5, "재구성 현황을 조회하고 수정 및 출력할 수 있습니다.");
            toolTip1.SetToolTip(button_autoarr, "평성시수에 알맞게 진도표를 자동으로 조절해 줍니다.");
            toolTip1.SetToolTip(button_cloud, "진도표를 동학년이나 우리반 클라우드에 올리거나 내려받을 수 있습니다.");
            toolTip1.SetToolTip(button_hwpedit, "아래한글 프로그램으로 진도표를 편집할 수 있습니다.");
            toolTip1.SetToolTip(button6, "자동으로 차시를 재정렬합니다.");
            toolTip1.SetToolTip(button_excel, "진도표를 나이스용 엑셀파일로 저장할 수 있습니다.");
            toolTip1.SetToolTip(button_gojung, "날짜-진도를 고정시킨 진도들을 조회할 수 있습니다.");
            toolTip1.SetToolTip(button_lastyear, "작년에 사용한 진도표를 조회하고 불러올 수 있습니다.");
            toolTip1.SetToolTip(button_jujae, "주제어를 쉽게 입력할 수 있습니다.");
            toolTip1.SetToolTip(button12hak, "1-2학기 진도표를 모두 보며 편집할 수 있습니다.");
            toolTip1.SetToolTip(checkBox_oneline, "체크하면 진도내용들이 한줄로 보여집니다.");
            toolTip1.SetToolTip(button_addsj, "원하는 날짜와 시간에 새로운 진도를 추가할 수 있습니다.");
            toolTip1.SetToolTip(button9, "전과목 진도표를 보며 편집할 수 있습니다.");
            toolTip1.SetToolTip(button2, "진도표에서 선택한 줄들을 한 칸 위로 올릴 수 있습니다.");
            toolTip1.SetToolTip(button3, "진도표에서 선택한 줄들을 한 칸 아래로 내릴 수 있습니다.");


            if(isjundam == true)
            {
                toolTip1.SetToolTip(button_damimload, "담임자료를 가져올 수 있습니다.");
                toolTip1.SetToolTip(button4, "현재 선택된 과목의 진도표를 동학년의 모든 반 같은 과목에 동일하게 적용합니다.");
            }
            else
            {
                toolTip1.SetToolTip(button_damimload, "전담자료를 가져올 수 있습니다.");
                toolTip1.SetToolTip(button4, "행사에 적용된 시간을 조회하여 내용을 수정할 수 있습니다.");
            }
        }

        /// <summary>
        /// checkBox_autochasi is checked unless smm.ini holds exactly "0", so a missing or
        /// unreadable key leaves it checked. checkBox_oneline is only ever set to true here, so it
        /// keeps its designer state unless the value is "1".
        /// </summary>
        private void set_ini()
        {
            if(inicls.IniControl.getIni(".\\smm.ini", "subjindo", "autochasi") == "0")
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

        private void edjindo_Shown(object sender, EventArgs e)
        {
            // On a normal open of the main form, each file in backup_file_arr goes through
            // copy_db_to_user before any editing begins. A relaunched form skips this step.
            if(ismain==true && restart_form==false)
            {
                foreach(string one in backup_file_arr)
                {
                    copy_db_to_user(one);
                }
            }

            // sgno_come names a row to focus on. The first row whose Column_sgno text matches gets
            // all of its visible cells selected.
            if(sgno_come != "")
            {
                for (int i = 0; i < dataGridView1.Rows.Count; i++)
                {
                    if (dataGridView1["Column_sgno", i].FormattedValue.ToString() == sgno_come)
                    {
                        for (int j = 0; j < dataGridView1.ColumnCount;j++)
                        {
                            if(dataGridView1[j, i].Visible==true)
                            {
                                dataGridView1[j, i].Selected = true;
                            }
                        }

                        // Only matches below row 5 are scrolled. For example, a match at i=12
                        // makes row 8 the first displayed row, so the match sits four rows below
                        // the top. If setting the scroll index throws, setting CurrentCell to
                        // column 3 of that row makes the grid bring it into view instead.
                        if(i>5)
                        {
                            try
                            {
                                dataGridView1.FirstDisplayedScrollingRowIndex = i - 4;
                            }
                            catch
                            {
                                dataGridView1.CurrentCell = dataGridView1[3, i];
                            }
                        }

                        
                        break;
                    }
                }
            }
            
            // For grades 1 and 2 of a homeroom table, a tongbun value of "1" is switched to "0" in
            // smm.ini while the form is open. tongbunw keeps the old value and resave tells
            // FormClosed to write it back. button7 is hidden for these grades regardless.
            if (isjundam == false)
            {
                if(ayear=="1" || ayear== "2")
                {
                    tongbunw = inicls.IniControl.getIni(".\\smm.ini", "subjindo", "tongbun");
                    if(tongbunw=="1")
                    {
                        inicls.IniControl.setIni(".\\smm.ini", "subjindo", "tongbun", "0");
                        resave = true;
                    }
                    

                    button7.Visible = false;
                }
            }

            //처음에 시수 다시 세기
            if (restart_form == true)
            {
                // Runs only in an instance started by the relaunch in FormClosed. Clearing ldb
                // keeps a later normal open from rebuilding undo state. The previous instance
                // returned from FormClosing before its save prompt, so data_changed and
                // jucha_changed are set here to make this instance prompt and re-sort on close.
                inicls.IniControl.setIni(".\\setm.ini", "set", "ldb", "0");

                restart_form = false;
                data_changed = jucha_changed = true;

                set_restart_stack();
            }

            stokk = true;
            this.dataGridView1.Focus();

            superuser = true;

            // geinuser is set only when the login region in usd.ini equals "개인". superuser is set
            // unconditionally just above.
            if (inicls.IniControl.getIni(".\\usd.ini", "login", "jiyuk") == "개인")
            {
                geinuser = true;
            }

            if(isjundam==false)
            {
                get_hakja_sungchigijun();
            }

            //1학기 진도표를 2학기 진도표 업데이트되었을 때 가장 윗줄에 있는 진도에 들어가는 경우가 있다. t_msg를 체크해서 팝업 보여주기
            if(get_hakgi()=="1")
            {
                // The last grid row is not checked. The popup is shown at most once, however many
                // rows contain the notice text.
                for (int i = 0; i < dataGridView1.Rows.Count-1;i++)
                {
                    if (dataGridView1["Column2", i].FormattedValue.ToString().Contains("업데이트될 예정입니다"))
                    {
                        show_popup_message("1학기 진도표가 업데이트되었습니다. <진도표업데이트> 버튼을 클릭해서 업데이트하시면 됩니다.", default(kjuclass.Form1.image_selection));
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds the undo and redo stacks after a relaunch. ldbnum holds "undo-redo" counts
        /// written by FormClosed; for example, "3-1" pushes three undo entries and one redo entry.
        /// Each entry is a "0" placeholder with the current subject index and semester. The undo_db
        /// and redo_db index lists and redo_current are then reloaded from setm.ini. Any parse
        /// failure clears all six stacks and calls backup_first_db. set_undo_redo_button runs in
        /// every case.
        /// </summary>
        private void set_restart_stack()
        {
            try
            {
                string[] tt = inicls.IniControl.getIni(".\\setm.ini", "set", "ldbnum").Split('-');
                // If ldbnum does not split into exactly two parts, nothing is restored, but the
                // buttons are still refreshed below.
                if(tt.Length==2)
                {
                    //hakgi
                    string hakgi0 = get_hakgi();

                    //subj
                    int subj0 = comboBox1.SelectedIndex;

                    //undo
                    int num1 = int.Parse(tt[0]);

                    //redo
                    int num2 = int.Parse(tt[1]);

                    for (int i = 0; i < num1; i++)
                    {
                        stack_un1.Push("0");
                        stack_un2.Push(subj0);
                        stack_un3.Push(hakgi0);
                    }

                    for (int i = 0; i < num2; i++)
                    {
                        stack_re1.Push("0");
                        stack_re2.Push(subj0);
                        stack_re3.Push(hakgi0);
                    }

                    //undo db 추가
                    string undodbs = inicls.IniControl.getIni(".\\setm.ini", "set", "ldb_undodb");
                    // The string "error" from getIni is treated as "no saved list", which leaves
                    // undo_db unchanged.
                    if(undodbs!="error")
                    {
                        //1,2,3,.. 형태
                        tt = undodbs.Split(',');
                        foreach (string t in tt)
                        {
                            // Empty pieces are skipped, so an empty list written by
                            // save_undoredo_db adds nothing. A value such as "4,,7" yields 4 and
                            // 7.
                            if(t!="")
                            {
                                undo_db.Add(int.Parse(t));
                            }
                        }
                    }

                    //redo db, current 추가
                    undodbs = inicls.IniControl.getIni(".\\setm.ini", "set", "ldb_redodb");
                    if (undodbs != "error")
                    {
                        //1,2,3,.. 형태
                        tt = undodbs.Split(',');
                        foreach (string t in tt)
                        {
                            if (t != "")
                            {
                                redo_db.Add(int.Parse(t));
                            }
                        }
                    }

                    undodbs = inicls.IniControl.getIni(".\\setm.ini", "set", "ldb_redo_current");
                    if(undodbs!="error")
                    {
                        // A non-numeric value throws here and falls into the catch below, which
                        // clears the stacks.
                        redo_current = int.Parse(undodbs);
                    }
                }
            }
            catch
            {
                stack_un1.Clear(); stack_un2.Clear(); stack_un3.Clear();
                stack_re1.Clear(); stack_re2.Clear(); stack_re3.Clear();
                backup_first_db();
            }

            set_undo_redo_button();//redo
        }

        /// <summary>
        /// save_regi always runs first, even during a relaunch. When reload_from is set the method
        /// returns before the save prompt, and FormClosed then stores undo state and starts a new
        /// instance.
        /// </summary>
        private void edjindo_FormClosing(object sender, FormClosingEventArgs e)
        {
            save_regi();

            if(reload_from==true)
            {
                return;
            }

            set_tonghap_yungyuk_bin();

            // Commits any cell still being edited, so that edit counts before data_changed is
            // checked and before save_db runs.
            dataGridView1.EndEdit();

            if (data_changed==true)
            {
                // Three-way prompt. Yes saves and writes change markers to setschool.ini and
                // tempset.ini. Cancel sets e.Cancel, which keeps the form open. No, or any other
                // result, calls copy_db_form_user for the four databases and smm.ini. The dialog
                // is disposed after every branch.
                kjuclass.Form1 f = new kjuclass.Form1(3, true,
                             " 변경된 내용을 저장하시겠습니까?  ",
                             "예", "아니오", "취소");
                f.kju_image = kjuclass.Form1.image_selection.question_32;
                f.kju_image_view = true;
                f.kju_image_size = new Size(40, 40);
                f.kju_margin_x = 20;
                f.kju_Parent_location = this.Location;
                f.kju_Parent_size = this.Size;
                f.kju_X_move = -10;
                DialogResult updateOK = f.ShowDialog();
                if (updateOK == DialogResult.Yes)
                {
                    Cursor.Current = Cursors.WaitCursor;
                    save_db();
                    // Setting jucha_changed makes FormClosed run the week and lesson re-sorting on
                    // the saved data.
                    jucha_changed = true;
                    //개인 진도 소유 표시해둠.... myown-sj-school....
                    inicls.IniControl.setIni(".\\setschool.ini", "school", "gydbchanged", "1");
                    inicls.IniControl.setIni(".\\setschool.ini", "school", "gydbchanged2", "1");
                    inicls.IniControl.setIni(".\\tempset.ini", "set", "timem", "교과진도표 작업 후");
                    Cursor.Current = Cursors.Default;
                }
                else if (updateOK == DialogResult.Cancel)
                {
                    e.Cancel = true;
                }
                else
                {
                    copy_db_form_user("sj1.mdb");
                    copy_db_form_user("sj2.mdb");
                    copy_db_form_user("sm_md.mdb");
                    copy_db_form_user("year_table.mdb");
                    copy_db_form_user("smm.ini");
                }
                f.Dispose();
            }
        }

        private void edjindo_FormClosed(object sender, FormClosedEventArgs e)
        {
            //강제 종료 시 필요한 기능
            if (reload_from == true)
            {
                //undo, redo 저장
                inicls.IniControl.setIni(".\\setm.ini", "set", "ldb", "1");

                // Undo and redo depths joined by "-". For example, 3 undo and 1 redo entries give
                // "3-1", which set_restart_stack reads in the relaunched instance.
                string undoredocnt = stack_un1.Count.ToString() + "-" + stack_re1.Count.ToString();

                inicls.IniControl.setIni(".\\setm.ini", "set", "ldbnum", undoredocnt);

                save_undoredo_db();

                // Starts edjindo2_form.dll as a new process. The return then skips the re-sorting,
                // the backup-folder cleanup and the ldb reset below, so ldb stays "1" for
                // set_subj_year in the new instance.
                System.Diagnostics.Process proc1 = new System.Diagnostics.Process();
                proc1.StartInfo.FileName = "edjindo2_form.dll";
                proc1.StartInfo.UseShellExecute = false;
                proc1.Start();
                return;
            }

            //for cursor
            Cursor.Current = Cursors.WaitCursor;

            //나이스 보안패치로 인한 수업일수에 행사 반영된 진도표 시수 -1되는 현상 
            if (save_hangsa_chasi == true && isjundam == false)
            {
                dravalio.schoolmaster.apply_alldata.Form1 t1 = new dravalio.schoolmaster.apply_alldata.Form1(1);
                t1.save_hangsa_chasi_hangsasubj();
                t1.Dispose();
            }

            // The main form shows the apply_alldata dialog and then fixes fixed lessons and topics
            // across all data. After that, copy_db_to_user refreshes the four databases and
            // smm.ini. A non-main form only recomputes weeks for the current semester and the
            // subject given by the first character of comboBox1.Text. It then returns
            // DialogResult.Retry to whoever opened it.
            if (jucha_changed == true)
            {
                Cursor.Current = Cursors.WaitCursor;

                if (ismain==true)
                {
                    //1-2학기인 경우 주차, 주제, 고정진도 정렬 및 재설정 후
                    dravalio.schoolmaster.apply_alldata.Form1 t1 = new dravalio.schoolmaster.apply_alldata.Form1(508);
                    t1.ShowDialog();
                    t1.Dispose();
                    
                    //apply_alldata 에서 재구성 재정렬 해야 함.
                    dravalio.schoolmaster.apply_alldata.Form1 t2 = new dravalio.schoolmaster.apply_alldata.Form1("1");
                    t2.fix_sj_gojung_jujae_applyall(this.Location, this.Size);
                    t2.Dispose();

                    copy_db_to_user("sj1.mdb");
                    copy_db_to_user("sj2.mdb");
                    copy_db_to_user("sm_md.mdb");
                    copy_db_to_user("year_table.mdb");
                    copy_db_to_user("smm.ini");
                }
                else
                {
                    //1.5 해당 과목만 재설정 및 기타 주제 재설정 후
                    dravalio.schoolmaster.apply_alldata.Form1 t1 = new dravalio.schoolmaster.apply_alldata.Form1("1");
                    t1.set_jucha_jindo_new_subj(get_hakgi(), comboBox1.Text[0].ToString());
                    t1.Dispose();

                    this.DialogResult = System.Windows.Forms.DialogResult.Retry;
                }

            }

            // Writes back the tongbun value that edjindo_Shown reset to "0".
            if (resave == true)
            {
                inicls.IniControl.setIni(".\\smm.ini", "subjindo", "tongbun", tongbunw);
            }

            //백업파일 삭제
            try
            {
                // The backup folder is deleted recursively, with any error ignored, and then
                // recreated. It therefore exists, empty or not, after this block.
                System.IO.Directory.Delete(back_dir, true);
            }
            catch
            {
                
            }

            if (!System.IO.Directory.Exists(back_dir))
            {
                System.IO.Directory.CreateDirectory(back_dir);
            }

            //excel export 폴더 생성
            if (!System.IO.Directory.Exists("excel"))
            {
                System.IO.Directory.CreateDirectory("excel");
            }

            //undo,redo 복구여부 체크해제
            inicls.IniControl.setIni(".\\setm.ini", "set", "ldb", "0");

            // A subject teacher's form acts on ee_jdmain and a homeroom form acts on ismain. In
            // either case it copies data to the backup directory and tries to start ssmain.dll,
            // ignoring any launch failure.
            if (isjundam == true)
            {
                if (ee_jdmain == true)
                {
                    //백업 파일 생성
                    smhamsu.Class1.copy_sj_to_backupdir();

                    try
                    {
                        System.Diagnostics.Process proc1 = new System.Diagnostics.Process();

                        proc1.StartInfo.FileName = "ssmain.dll";
                        proc1.StartInfo.UseShellExecute = false;
                        proc1.Start();
                    }
                    catch
                    {

                    }
                }
            }
            else
            {
                if (ismain == true)
                {
                    //백업 파일 생성
                    smhamsu.Class1.copy_sj_to_backupdir();

                    try
                    {
                        System.Diagnostics.Process proc1 = new System.Diagnostics.Process();

                        proc1.StartInfo.FileName = "ssmain.dll";
                        proc1.StartInfo.UseShellExecute = false;
                        proc1.Start();
                    }
                    catch
                    {

                    }
                }
            }
        }

        /// <summary>
        /// Stores undo_db and redo_db as comma lists, for example [4,7,9] as "4,7,9". An empty list
        /// is stored as "", which set_restart_stack skips. redo_current is stored as a plain
        /// number, ready for the relaunched form to rebuild its state.
        /// </summary>
        private void save_undoredo_db()
        {
            //1. undo db 리스트 재정리
            string undodbs = "";
            for(int i = 0; i < undo_db.Count;i++)
            {
                undodbs += undo_db[i].ToString() + ",";
            }
            undodbs = undodbs.TrimEnd(',');

            inicls.IniControl.setIni(".\\setm.ini", "set", "ldb_undodb", undodbs);

            //2. redo db 리스트 재정리
            undodbs = "";
            for (int i = 0; i < redo_db.Count; i++)
            {
                undodbs += redo_db[i].ToString() + ",";
            }
            undodbs = undodbs.TrimEnd(',');

            inicls.IniControl.setIni(".\\setm.ini", "set", "ldb_redodb", undodbs);

            inicls.IniControl.setIni(".\\setm.ini", "set", "ldb_redo_current", redo_current.ToString());
        }

        private void set_tonghap_yungyuk_bin()
        {
            //1-2학기 통합에서 ayoung 영역에 아무 값이 없다면 '즐'이라는 문자 표현해 줌
            if (isjundam==true)
            {
                return;
            }

            try
            {
                // Works on grades 1 and 2 only, and applies the same pass to sj1.mdb and then
                // sj2.mdb. A null ayoung also prints as "", so it is filled as well. Updates run
                // on the same connection while the reader is still open. Any exception ends the
                // pass silently, which can leave later rows or the second database unfilled.
                if (ayear == "1" || ayear == "2")
                {
                    System.Data.OleDb.OleDbConnection Conn = new System.Data.OleDb.OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=sj1.mdb");
                    Conn.Open();
                    System.Data.OleDb.OleDbCommand oledbcomm = new System.Data.OleDb.OleDbCommand("Select sno2, ayoung From 통", Conn);
                    System.Data.OleDb.OleDbDataReader reader = oledbcomm.ExecuteReader();

                    while (reader.Read())
                    {
                        string tt = reader[1].ToString();
                        if (tt == "")
                        {
                            //ayoung
                            System.Data.OleDb.OleDbCommand oledbcomm3 = new System.Data.OleDb.OleDbCommand("update 통 set ayoung ='즐' where sno2 = ?", Conn);
                            oledbcomm3.Parameters.AddWithValue("?", reader[0]);
                            oledbcomm3.ExecuteNonQuery();
                        }
                    }

                    reader.Close();
                    Conn.Close();

                    Conn = new System.Data.OleDb.OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=sj2.mdb");
                    Conn.Open();
                    System.Data.OleDb.OleDbCommand oledbcommxx = new System.Data.OleDb.OleDbCommand("Select sno2, ayoung From 통", Conn);
                    reader = oledbcommxx.ExecuteReader();

                    while (reader.Read())
                    {
                        string tt = reader[1].ToString();
                        if (tt == "")
                        {
                            //ayoung
                            System.Data.OleDb.OleDbCommand oledbcomm3 = new System.Data.OleDb.OleDbCommand("update 통 set ayoung ='즐' where sno2 = ?", Conn);
                            oledbcomm3.Parameters.AddWithValue("?", reader[0]);
                            oledbcomm3.ExecuteNonQuery();
                        }
                    }

                    reader.Close();
                    Conn.Close();
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Gets haksim_code for the current ayear from g_siilsu_get.Form1.
        /// </summary>
        private void get_haksim_no()
        {
            dravalio.schoolmaster.g_siilsu_get.Form1 t1 = new g_siilsu_get.Form1(1);
            haksim_code = t1.sungch_get_haksim_code(ayear);
        }

        /// <summary>
        /// Returns the index of the first row whose xcolumn_idx cell text equals sgno. If no row
        /// matches it returns 0, which a caller cannot tell apart from a match in row 0.
        /// </summary>
        private int get_dgidx(string sgno)
        {
            string ss = sgno;
            int found = 0;
            for (int i = 0; i < dataGridView1.Rows.Count;i++)
            {
                if(dataGridView1[xcolumn_idx, i].FormattedValue.ToString()==ss)
                {
                    found = i;
                    break;
                }
            }
            return found;
        }

        /// <summary>
        /// Locks the semester and subject choice. It also disables or hides the buttons that reset,
        /// load, export, print, reorganize or share the table, and the menu item that sends rows to
        /// the school's own subjects.
        /// </summary>
        private void set_juan_visual()
        {
            radioButton_hak1.Enabled = false;
            radioButton_hak2.Enabled = false;
            button_guk.Enabled = false;

            comboBox1.Enabled = false;
            comboBox2.Enabled = false;

            button1.Enabled = false;
            button8.Enabled = false;

            button_autoarr.Visible = false;
            button_print.Visible = false;
            button_excel.Visible = false;
            button_jindojoung.Visible = false;
            button_cloud.Visible = false;
            button_hwp_j.Visible = false;
            comboBox_jj.Visible = false;
            button5.Enabled = false;
            button_cloud.Visible = button_damimload.Visible = button_lastyear.Visible = false;
            button5.Visible = button1.Visible = button8.Visible = false;
            학교자율과목으로보내기ToolStripMenuItem.Enabled = false;
            button12hak.Visible = button9.Visible = button_addsj.Visible = false;
        }

        /// <summary>
        /// Reads the grade from usd.ini. When ldb in setm.ini is "1", restart_form is set, and
        /// edjindo_Shown uses it to rebuild undo state. Grade "0" switches to subject-teacher mode
        /// and loads subjects from jundam.mdb. Grades 1 and 2 use a fixed list. Any other grade
        /// reads its list from orid.ini.
        /// </summary>
        private void set_subj_year()
        {
            ayear = inicls.IniControl.getIni(".\\usd.ini", "login", "ayear");

            //냉가슴 체크
            if (inicls.IniControl.getIni(".\\setm.ini", "set", "ldb") == "1")
            {
                restart_form = true;
            }

            if (ayear == "0")
            {
                isjundam = true;
                button4.Text = "동학년모두적용";
                button_hwp_j.Visible = false;
                button_lastyear.Visible = false;

                set_subj_year_jundam();
                set_ini_jundamsubj();

                set_haldonglist();
                학교자율과목으로보내기ToolStripMenuItem.Visible = toolStripSeparator10.Visible = false;

            }
            else
            {
                if (ayear == "1" || ayear == "2")
                {
                    string[] yslong = { "국어", "수학", "통합", "A", "B" };
                    comboBox1.Items.Clear();
                    comboBox1.Items.AddRange(yslong);
                }
                else
                {
                    // Each ",창체" entry is replaced by two entries, A and B. For example,
                    // "국어,수학,창체" becomes 국어, 수학, A, B. The match needs the preceding comma, so 창체
                    // as the first item would stay as it is.
                    string[] yslong = inicls.IniControl.getIni(".\\orid.ini", "subjlong", ayear).Replace(",창체", ",A,B").Split(',');
                    comboBox1.Items.Clear();
                    comboBox1.Items.AddRange(yslong);
                }
            }
        }

        /// <summary>
        /// Reads every teaching assignment, ordered by subject, year and class. ar_jlist gets
        /// "subject-year-class"; for example, subject 과학, year 5, class 2 gives "과학-5-2". ar_jlist2
        /// gets year, first subject letter, "_" and class, giving "5과_2", with duplicates skipped.
        /// </summary>
        private void set_subj_year_jundam()
        {
            string ConStr1 = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=jundam.mdb";
            System.Data.OleDb.OleDbConnection Conn = new System.Data.OleDb.OleDbConnection(ConStr1);
            Conn.Open();
            System.Data.OleDb.OleDbCommand oledbcomm = new System.Data.OleDb.OleDbCommand("Select jyear, jban, jsubj From jundam order by jsubj, jyear, jban", Conn);
            System.Data.OleDb.OleDbDataReader reader = oledbcomm.ExecuteReader();

            while (reader.Read())
            {
                string tt = reader[2].ToString() + "-" + reader[0].ToString() + "-" + reader[1].ToString();
                ar_jlist.Add(tt);

                string tt2 = reader[0] + reader[2].ToString()[0].ToString() + "_" + reader[1].ToString();
                if (!ar_jlist2.Contains(tt2))
                {
                    ar_jlist2.Add(tt2);
                }
            }
            // The reader is closed before set_jundamsubj reuses the same connection.
            // set_combox_subjlist runs only after the connection is closed.
            reader.Close();

            set_jundamsubj(Conn);

            Conn.Close();

            set_combox_subjlist();
        }

        /// <summary>
        /// Returns five less than vv, and never less than zero. For example, 12 gives 7, while 5 or
        /// less gives 0.
        /// </summary>
        private int set_first_cell(int vv)
        {
            int ss = vv;
            int rr = 0;
            if (ss > 5)
            {
                rr = ss - 5;
            }

            return rr;
        }

        /// <summary>
        /// If any subject in comboBox1 starts with one of the five activity letters, the activity
        /// list is loaded once from edjindo2_form2. An empty item would throw on [0], and the catch
        /// skips it.
        /// </summary>
        private void set_haldonglist()
        {
            bool tru1 = false;
            //halgong_list
            for (int i = 0; i < comboBox1.Items.Count; i++)
            {
                try
                {
                    string ss = comboBox1.Items[i].ToString()[0].ToString();

                    if (ss == "자" || ss == "동" || ss == "봉" || ss == "진" || ss == "안")
                    {
                        tru1 = true;
                        break;
                    }
                }
                catch
                {
                    
                }
            }

            if(tru1==true)
            {
                dravalio.schoolmaster.edjindo2_form2.edjindo gong = new edjindo2_form2.edjindo(1);
                halgong_list = gong.get_haldonglist("0", true);
            }
        }

        private void button_save_Click(object sender, EventArgs e)
        {
            
        }

        /// <summary>
        /// Saving is wired to mouse-up; the Click handler above is empty.
        /// </summary>
        private void button_save_MouseUp(object sender, MouseEventArgs e)
        {
            do_save();
        }

        /// <summary>
        /// save_db runs first. data_changed is then cleared so closing does not prompt again, and
        /// jucha_changed is set so FormClosed re-sorts. The data files are then copied to the user
        /// folder. If an insert happened since the last cloud backup, a labeled backup is made and
        /// data_changed_timesave is cleared until it is set again. Finally the backup copy and the
        /// change markers are written.
        /// </summary>
        private void do_save()
        {
            this.Cursor = Cursors.WaitCursor;
            save_db();
            data_changed = false;
            jucha_changed = true;

            //myown 수정되었음을 표시해줌.
            copy_db_to_user("sj1.mdb");
            copy_db_to_user("sj2.mdb");
            copy_db_to_user("sm_md.mdb");
            copy_db_to_user("year_table.mdb");

            copy_db_to_user("smm.ini");

            if (data_changed_timesave == true)
            {
                dravalio.schoolmaster.cloud_sisuhak_form.Form2 t1 = new cloud_sisuhak_form.Form2(1);
                t1.backup_db2("교과진도표 작업 중 저장 클릭", false);
                t1.Dispose();

                data_changed_timesave = false;
            }

            smhamsu.Class1.copy_sj_to_backupdir();

            inicls.IniControl.setIni(".\\setschool.ini", "school", "gydbchanged", "1");
            inicls.IniControl.setIni(".\\setschool.ini", "school", "gydbchanged2", "1");
            inicls.IniControl.setIni(".\\tempset.ini", "set", "timem", "교과진도표 작업 후");

            this.Cursor = Cursors.Default;
        }

        private void button_save_MouseEnter(object sender, EventArgs e)
        {

        }

        private void button_add_MouseUp(object sender, MouseEventArgs e)
        {
            // The context menu opens at offset (35, 5) from button_add, and only when at least one
            // cell is selected.
            if(this.dataGridView1.SelectedCells.Count !=0)
                this.contextMenuStrip1.Show(button_add, 35, 5);
            else
            {
                MessageBox.Show("행을 추가하실 위치를 먼저 선택해주세요.");
            }
        }

        private void 선택된셀위에행추가ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            insert_up_blank_row();

        }

        private void 선택된셀아래에행추가ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            insert_down_blank_row();
        }

        /// <summary>
        /// Same action as the menu item above that inserts above the selected cell; both call
        /// insert_up_blank_row.
        /// </summary>
        private void 제ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            insert_up_blank_row();
        }

        private void 선택된행아래에행추가ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            insert_down_blank_row();
        }

        /// <summary>
        /// rer and rerr are read after re_select_cells(true). backup_temp is called before
        /// insert_row, so whatever it records comes before the new row exists.
        /// </summary>
        private void insert_up_blank_row()//07.18
        {
            re_select_cells(true);

            backup_temp();

            // sno is one-based, so rer+1 places the new row at grid index rer, directly above the
            // old selection. For example, with rer=4 the new row gets sno 5 and grid row 4, and
            // that blank row is what gets selected below.
            int bbc = rer+1;
            insert_row(bbc);
            // Clears the top-left selection so only the new row ends up selected.
            dataGridView1.Rows[0].Cells[0].Selected = false;
            for (int i = dataGridView1.ColumnCount, j = 0; j < i; j++)
            {
                dataGridView1.Rows[rer].Cells[j].Selected = true;
            }
            data_changed = true;
            now_changed = true;

            do_setchasi = true;

            set_tonghap_sisu();
        }

        private void insert_down_blank_row()//07.19
        {
            re_select_cells(true);

            backup_temp();

            // rerr+2 is the sno right after row rerr. The new row therefore sits at grid index
            // rerr+1, just below the selection, and that row is selected.
            int bbc = rerr + 2;
            insert_row(bbc);
            dataGridView1.Rows[0].Cells[0].Selected = false;
            for (int i = dataGridView1.ColumnCount, j = 0; j < i; j++)
            {
                dataGridView1.Rows[rerr+1].Cells[j].Selected = true;
            }
            data_changed = true;
            now_changed = true;

            do_setchasi = true;

            set_tonghap_sisu();
        }

        /// <summary>
        /// Opens its own connection from ConStr1 and reloads the grid after inserting.
        /// </summary>
        private void insert_row(int aa)//07.16
        {
            System.Data.OleDb.OleDbConnection Conn = new System.Data.OleDb.OleDbConnection(ConStr1);
            Conn.Open();

            insert_row(aa, Conn);

            Conn.Close();
        }

        /// <summary>
        /// Like the overload above, but the caller decides whether the grid is reloaded.
        /// </summary>
        private void insert_row(int aa, bool loaddb)
        {
            System.Data.OleDb.OleDbConnection Conn = new System.Data.OleDb.OleDbConnection(ConStr1);
            Conn.Open();

            insert_row(aa, Conn, loaddb);

            Conn.Close();
        }

        /// <summary>
        /// Uses the caller's connection and always reloads.
        /// </summary>
        private void insert_row(int aa, System.Data.OleDb.OleDbConnection Conn)
        {
            insert_row(aa, Conn, true);
        }

        /// <summary>
        /// aa is the one-based sno where the blank record goes, and the first line lowers it by the
        /// count of event rows above. The loop moves each sno from dg_r0+1 down to aa up by one, so
        /// the slot at aa is free. The first-character checks on comboBox1.Text throw if it is
        /// empty.
        /// </summary>
        private void insert_row(int aa, System.Data.OleDb.OleDbConnection Conn, bool loaddb)
        {
            //먼저 차시 스킵할 수 있으므로 aa를 적용해서 보정해준다.
            //치화열이 우선이냐?? 보정된 sno 가 우선이냐~~~~ integer형식으로 컨버전이 되었는지가 관건.
            aa = aa - get_hangsa_up_num(aa - 1);

            // Moving the largest sno first means no record is ever renumbered onto an sno that is
            // still in use. For example, with 10 rows and aa=6, sno 11 becomes 12, then 10 becomes
            // 11, and so on until 6 becomes 7.
            int dg_r0 = dataGridView1.Rows.Count;
            //aa는 삽입선
            int cc = dg_r0 + 2;

            for (int i = dg_r0 + 1; i >= aa; i--)
            {
                //sgno 부터 바꿔준다.
                System.Data.OleDb.OleDbCommand oledbcommSty = new System.Data.OleDb.OleDbCommand("update " + selected_subj + " set sno = " + cc.ToString() + " where sno = " + i.ToString(), Conn);
                oledbcommSty.ExecuteNonQuery();

                cc--;
            }

            // The new record gets a default area that depends on the table: 국@@ gets '읽기' and 통
            // gets '즐', the same filler set_tonghap_yungyuk_bin uses. For activity subjects in
            // subject-teacher mode, sgs gets the full activity name unless the subject starts with
            // 창.
            if (selected_subj == "국@@")
            {
                System.Data.OleDb.OleDbCommand oledbcomm2 = new System.Data.OleDb.OleDbCommand("insert into " + selected_subj + "(sno, ayoung) values(" + aa.ToString() + ", '읽기')", Conn);
                oledbcomm2.ExecuteNonQuery();
            }
            else if (selected_subj == "통")
            {
                System.Data.OleDb.OleDbCommand oledbcomm2 = new System.Data.OleDb.OleDbCommand("insert into " + selected_subj + "(sno, ayoung) values(" + aa.ToString() + ", '즐')", Conn);
                oledbcomm2.ExecuteNonQuery();
            }
            else
            {
                if(jundam_chang==true)
                {
                    if (comboBox1.Text[0].ToString() == "창")
                    {
                        System.Data.OleDb.OleDbCommand oledbcomm2 = new System.Data.OleDb.OleDbCommand("insert into " + selected_subj + "(sno) values(" + aa.ToString() + ")", Conn);
                        oledbcomm2.ExecuteNonQuery();
                    }
                    else
                    {
                        string ccs = fix_cyungyukfull(comboBox1.Text[0].ToString());
                        //창체라면..
                        System.Data.OleDb.OleDbCommand oledbcomm2 = new System.Data.OleDb.OleDbCommand("insert into " + selected_subj + "(sno, sgs) values(" + aa.ToString() + ", ?)", Conn);
                        oledbcomm2.Parameters.AddWithValue("?", ccs);
                        oledbcomm2.ExecuteNonQuery();
                    }
                }
                else
                {
                    System.Data.OleDb.OleDbCommand oledbcomm2 = new System.Data.OleDb.OleDbCommand("insert into " + selected_subj + "(sno) values(" + aa.ToString() + ")", Conn);
                    oledbcomm2.ExecuteNonQuery();
                }
            }


            //jucha 설정해주고...   e1, e2에서도 차시가 변경되었는지 체크해서 진도를 다시 불러오도록 추가해야 함. 안그러면 체허열이 변경되지 않음.
            System.Data.OleDb.OleDbConnection Conn2 = new System.Data.OleDb.OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=year_table.mdb");
            Conn2.Open();
            // Weeks for the selected subject are recomputed against year_table.mdb before the grid
            // is reloaded, so the reloaded rows show the new numbering.
            set_selected_subj_jucha_new(get_hakgi(), Conn2, Conn);
            Conn2.Close();

            if (loaddb == true)
            {
                re_load_data(Conn);
            }

            data_changed = true;
            do_setchasi = true;

            // Tells do_save to make a cloud backup the next time it runs.
            data_changed_timesave = true;
        }

        /// <summary>
        /// Expands a one-letter activity prefix into its full name, for example "동" into "동아리활동".
        /// Any other input is returned unchanged.
        /// </summary>
        private string fix_cyungyukfull(string y)
        {
            if (y == "자")
            {
                return "자율활동";
            }
            else if (y == "동")
            {
                return "동아리활동";
            }
            else if (y == "봉")
            {
                return "봉사활동";
            }
            else if (y == "진")
            {
                return "진로활동";
            }
            else if (y == "안")
            {
                return "안전한생활";
            }
            else
            {
                return y;
            }
        }

        /// <summary>
        /// Counts rows before idx for which is_hjg returns "1". idx is capped at the row count, and
        /// zero or a negative idx gives 0. For example, with such rows at indices 2 and 5, idx=6
        /// gives 2.
        /// </summary>
        private int get_hangsa_up_num(int idx)
        {
            //본 idx 이전에 있는 행사 갯수를 반영해서 결과를 리턴함.
            int result = 0;

            if(idx > dataGridView1.Rows.Count)
            {
                idx = dataGridView1.Rows.Count;
            }

            for(int i=0; i < idx;i++)
            {
                string ss = is_hjg(i);

                if(ss=="1")
                {
                    result++;
                }
            }

            return result;
        }

        /// <summary>
        /// Subtracts the count of "1" rows above idx from the row's ano value; for example, ano 10
        /// with two such rows gives 8. If parsing fails or idx is out of range, it falls back to
        /// idx+1.
        /// </summary>
        private int get_hangsa_fix_sno(int idx)
        {
            try
            {
                int hh = get_hangsa_up_num(idx);

                return int.Parse(dataGridView1[xcolumn_ano, idx].FormattedValue.ToString()) - hh;
            }
            catch
            {
                return idx + 1;
            }
        }

        /// <summary>
        /// The reverse direction: adds the count of event rows above idx to idx.
        /// </summary>
        private int fix_hangsa_index(int idx)
        {
            return idx + get_hangsa_up_num(idx);
        }

        /// <summary>
        /// Searches upward from idx, including idx itself, for the nearest row where is_hjg returns
        /// "". It returns -1 if idx is out of range, if no such row exists, or if is_hjg throws.
        /// </summary>
        private int fix_index_except_fixchasi_up(int idx) //상단의 차시보정하지 않는 차시 무시 index를 리턴해 줌
        {
            try
            {
                if (idx < 0 || idx >= dataGridView1.Rows.Count)
                {
                    return -1;
                }

                for (int i = idx; i >= 0; i--)
                {
                    if (is_hjg(i) == "")
                    {
                        return i;
                    }
                }

                return -1;
            }
            catch
            {
                return -1;
            }
        }

        /// <summary>
        /// Searches downward from idx, including idx itself, for the nearest row where is_hjg
        /// returns "". The -1 cases are the same as for the upward search.
        /// </summary>
        private int fix_index_except_fixchasi_down(int idx) //하단의 차시보정하지 않는 차시 무시 index를 리턴해 줌
        {
            try
            {
                if (idx < 0 || idx >= dataGridView1.Rows.Count)
                {
                    return -1;
                }

                for (int i = idx; i < dataGridView1.Rows.Count; i++)
                {
                    if (is_hjg(i) == "")
                    {
                        return i;
                    }
                }

                return -1;
            }
            catch
            {
                return -1;
            }
        }

        /// <summary>
        /// Looks only at rows strictly below idx. It returns -1 at once when idx is the last row or
        /// beyond.
        /// </summary>
        private int find_downidx_except_fixchasi(int idx)//idx 하단의 차시보정하지 않는 차시를 찾아서 리턴해줌. 세로가 끝이면 -1임.
        {
            int rc = dataGridView1.Rows.Count - 1;

            if(idx >= rc)
            {
                return -1;
            }

            try
            {
                for(int i=idx+1;i<dataGridView1.Rows.Count;i++)
                {
                    if(is_hjg(i)=="")
                    {
                        return i;
                    }
                }
                return -1;
            }
            catch
            {
                return -1;
            }
        }

        /// <summary>
        /// Starting the strict search at idx-1 makes idx itself the first candidate. For example,
        /// idx=3 begins checking at row 3.
        /// </summary>
        private int find_downidx_except_fixchasi_fromidx(int idx)//idx가 포함된 자리부터 시작함
        {
            return find_downidx_except_fixchasi(idx - 1);
        }

        private void 선택된셀삭ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // rer of -1 means nothing is selected. This menu path deletes directly, without the
            // protected-row checks that button_dell_Click performs.
            if (this.rer != -1)
            {
                dell_selected_row();
                //다른 연산에서는 set_tonghap_sisu가 사용되기 때문에 안되므로.. 연산이 끝나고 함수 내로 이동	 
            }
            else
            {
                MessageBox.Show("삭제하실 행을 먼저 선택해 주세요.");
            }
        }

        private void button_dell_Click(object sender, EventArgs e)
        {
            if (this.rer != -1)
            {
                //삭제 버튼 누룸.
                if (this.dataGridView1.SelectedCells.Count != 0)
                {
                    //다른 연산에서는 set_tonghap_sisu가 사용되기 때문에 안되므로.. 연산이 끝나고 함수 내로 이동
                    
                    //단일 선택일 때만 경고창을 출력한다.
                    List<int> list_idx_dell = new List<int>();

                    //지우고자 하는 선택만 모아둔다.
                    System.Windows.Forms.DataGridViewSelectedCellCollection scc0 = this.dataGridView1.SelectedCells;              //선택셀 
                    // Collects the distinct row indices of all selected cells, so a row with
                    // several selected cells counts once.
                    for (int i = 0; i < scc0.Count; i++)
                    {
                        int cidx = scc0[i].RowIndex;
                        //cidx가 list_idx_dell에 없다면 넣는다.
                        if (list_idx_dell.Contains(cidx) == false)
                        {
                            list_idx_dell.Add(cidx);
                        }
                    }

                    // Protection applies only when exactly one row is selected. Codes "2", "1" and
                    // "3" block the deletion and show a message naming the menu to use instead. A
                    // selection spanning several rows skips these checks and goes straight to
                    // dell_selected_row.
                    if (list_idx_dell.Count==1)
                    {
                        //선택이 한 줄 일때만..
                        foreach(int t in list_idx_dell)
                        {
                            string ddd = is_hjg(t);
                            if(ddd=="2")
                            {
                                show_popup_message("주제 통합으로 선택된 차시입니다. 삭제하려면 주제통합메뉴에서 삭제하시기 바랍니다.", kjuclass.Form1.image_selection.information_16);
                                return;
                            }
                            else if(ddd=="1")
                            {
                                show_popup_message("행사에 적용된 차시입니다. 삭제하려면 행사설정메뉴를 이용하시기 바랍니다.", kjuclass.Form1.image_selection.information_16);
                                return;
                            }
                            else if(ddd=="3")
                            {
                                show_popup_message("고정진도로 설정된 차시입니다. 삭제하려면 우클릭을 해서 고정진도를 해제하시기 바랍니다.", kjuclass.Form1.image_selection.information_16);
                                return;
                            }
                        }
                    }

                    dell_selected_row();
                }
                else
                {
                    MessageBox.Show("삭제하실 행을 먼저 선택해 주세요.");
                }
            }
            else
            {
                MessageBox.Show("삭제하실 행을 먼저 선택해 주세요.");
            }
        }
    }
}
