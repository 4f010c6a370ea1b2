/*
 * Exports the progress schedule to Excel, imports one back, copies a class's schedule to the other
 * classes of its grade, and runs automatic period-count adjustments. Every export first calls
 * save_db and set_chasi when data_changed is set, has a writer form produce the workbook, and then
 * renames or copies excel/sampexl.xlsx under the current directory to a descriptive file name. A
 * SaveFileDialog then moves that file to where the user chooses, and Environment.CurrentDirectory
 * is restored afterwards because the relative database and ini paths used elsewhere depend on it.
 * The adjustment paths copy the semester .mdb files and year_table.mdb into ./bin first and copy
 * them back when the adjustment fails. save_excel_file stores save_excelfilename and
 * save_currentdir, and save_allsubj_execl later moves the file they name.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.IO;

using System.Data.OleDb; // oledb

using dravalio.schoolmaster.smhamsu;
using dravalio.schoolmaster.subj_tong;
using dravalio.schoolmaster.loading_form;
using dravalio.schoolmaster.edjindo2_form2;
using dravalio.schoolmaster.inicls;
using dravalio.schoolmaster.kjuclass;

namespace dravalio.schoolmaster.edjindo2_form
{
    public sealed partial class edjindo : System.Windows.Forms.Form
    {
        #region 엑셀저장

        #region 전담진도표엑셀파일 저장
        /// <summary>
        /// Exports the schedule of a subject-teacher class. comboBox1.Text is split on '-' and must
        /// have at least three parts, or der[1] and der[2] throw. The parts are rearranged into
        /// grade-class-subject, and the resulting file name is built from them.
        /// </summary>
        private void make_excel_jundam()
        {
            // Any combo text containing "창체" is refused before anything is saved or written.
            if (comboBox1.Text.Contains("창체"))
            {
                // 창체
                show_popup_message("전담교사의 창체는 엑셀파일 저장이 지원되지 않습니다.", kjuclass.Form1.image_selection.information);
                return;
            }
            
            this.Cursor = Cursors.WaitCursor;
            // Pending grid edits are written first so that the export reads the current data.
            if (data_changed) { save_db(); set_chasi(); }

            string[] der = comboBox1.Text.Split(new Char[] { '-' });
            List<string> vc = new List<string>();
            string fclassid = der[1]+"-"+der[2]+"-"+der[0];
            vc.Add(fclassid);
            int kk = 0;
            if (radioButton_hak1.Checked) { kk = 1; }
            else if (radioButton_hak2.Checked) { kk = 2;}
            hf_save_jundam.Form1 vfo = new hf_save_jundam.Form1(1);
            vfo.save_jindo_excel_jundam(vc, kk);
            vfo.Dispose();

            this.Cursor = Cursors.Default;

            // 엑셀 파일 저장하기
            string cdiv = Environment.CurrentDirectory;
            // The following steps treat excel/sampexl.xlsx as the workbook just written by the
            // export call.
            string scf = cdiv + "/excel/sampexl.xlsx";
            string uif = cdiv + "/excel/전담진도표_";
            
            // 담당학급
            foreach (string vd in vc)
            {
                string[] dvds = vd.Split(new Char[] { '-' });
                uif += dvds[0][0].ToString() + "학년_" + dvds[1] + "반_" + dvds[2] + "_";
            }

            string vzvfo = kk.ToString() + "학기";
            if (kk == 0) { vzvfo = "1_2학기"; } 
            uif += vzvfo + ".xlsx";

            // File.Move throws when the destination already exists, so an earlier export with the
            // same name is deleted first.
            if (System.IO.File.Exists(uif)) { System.IO.File.Delete(uif); }
            // This is a move, not a copy, so excel/sampexl.xlsx no longer exists under that name
            // once the step finishes. save_excel_file copies instead.
            System.IO.File.Move(scf, uif);
            
            SaveFileDialog dialog = new SaveFileDialog();
            dialog.Filter = "엑셀파일 (*.xlsx)|*.xlsx";
            dialog.Title = "진도표 엑셀파일로 저장하기";
            dialog.FileName = System.IO.Path.GetFileName(uif);
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                // The user may pick an existing file. It is deleted because File.Move does not
                // overwrite.
                if (System.IO.File.Exists(dialog.FileName)) { System.IO.File.Delete(dialog.FileName); }
                System.IO.File.Move(uif, dialog.FileName);
                string ufw = System.IO.Path.GetDirectoryName(dialog.FileName);

                // The dialog can change the process's current directory, and relative paths such
                // as ".\\printhml.ini" and "sj1.mdb" would then resolve elsewhere.
                Environment.CurrentDirectory = cdiv;
                kjuclass.Form1 yu = new kjuclass.Form1(2, true, "진도표를 엑셀파일로 저장했습니다.", "닫기", "폴더열기", "취소", kjuclass.Form1.poptext_aligion.center);
                yu.kju_margin_x = 20; yu.kju_image_view = true; yu.kju_image_size = new System.Drawing.Size(40, 40); yu.kju_image = kjuclass.Form1.image_selection.save_floppy_64;
                yu.kju_Parent_location = this.TopLevelControl.Location; yu.kju_Parent_size = this.TopLevelControl.Size; yu.kju_X_move = -10;
                // In this popup, Yes is the "닫기" button and only No opens the folder of the saved
                // file. Cancel does nothing.
                DialogResult gbv = yu.ShowDialog();
                if (gbv == DialogResult.Yes)
                {
                    // nothing
                }
                else if (gbv == DialogResult.No)
                {
                    // explorer.exe receives the directory of the chosen file, not the file itself.
                    System.Diagnostics.Process gbvf = System.Diagnostics.Process.Start("explorer.exe", ufw);
                }
                yu.Dispose();
            }
            else
            {
                Environment.CurrentDirectory = cdiv;
            }
        }

        /// <summary>
        /// The export context menu opens only when isjundam is false. For a subject teacher, this
        /// mouse-up does nothing.
        /// </summary>
        private void button_excel_MouseUp(object sender, MouseEventArgs e)
        {
            if (!isjundam)
            {
                // The menu appears slightly right of and above the cursor, relative to the button.
                Point point = new Point(e.X + 7, e.Y - 15);
                contextMenuStrip4.Show(button_excel, point); 
            }
        }

        /// <summary>
        /// Exports only the selected subject and shows the save dialog. Before the export, it asks
        /// whether keywords should be displayed.
        /// </summary>
        private void 선택과목저장ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            bool ocl = false;
            kjuclass.Form1 yu = new kjuclass.Form1(2, true, "주제어를 표시할까요?", "표시함", "표시안함", "취소", kjuclass.Form1.poptext_aligion.center);
            yu.kju_margin_x = 20; yu.kju_image_view = true; yu.kju_image_size = new System.Drawing.Size(40, 40); yu.kju_image = kjuclass.Form1.image_selection.save_floppy_64;
            yu.kju_Parent_location = this.Location; yu.kju_Parent_size = this.Size; yu.kju_X_move = -10;
            DialogResult dvv = yu.ShowDialog();
            // Only Yes sets ocl. Cancel is handled like No, and the export still runs.
            if (dvv == DialogResult.Yes)
            {
                ocl = true;
            }
            else if (dvv == DialogResult.No)
            {

            }
            yu.Dispose();
            
            // 주제어 표시유무
            string xdd = IniControl.getIni(".\\printhml.ini", "set", "sjbigoj");
            if (ocl)
            {
                xdd = "2";
            }
            else
            {
                if (xdd == "2") { xdd = "0"; }
            }
            IniControl.setIni(".\\printhml.ini", "set", "sjbigoj", xdd);

            // 진도표데이터를 엑셀파일로 저장함
            List<string> ev = new List<string>();
            // The combined subject "통합" is exported as its three parts 바, 슬 and 즐. Any other
            // selection uses selected_subj.
            if (comboBox1.Text == "통합")
            {
                ev.Add("바"); ev.Add("슬"); ev.Add("즐");
            }
            else
            {
                ev.Add(selected_subj);
            }
            // yungyuk is false and openfile is true, so the user is asked where to place the file.
            save_excel_file(ev, false, true);
        }
        
        #endregion

        #region 전과목엑셀저장
        private void 전과목저장ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            save_allsubj_execl();
        }

        /// <summary>
        /// Exports all subjects. It moves the file named by save_excelfilename, so save_excel_file
        /// must already have run with openfile false in this session, and the file must still be in
        /// the excel folder.
        /// </summary>
        public void save_allsubj_execl()
        {
            // 만약 데이터 저장이 안되어 있다면 저장하기
            if (data_changed)
            {
                save_db();
                set_chasi();
            }

            bool kkk = false;
            pop_excelall dlg1 = new pop_excelall();
            dlg1.Owner = this;
            // Only OK from pop_excelall continues. Any other result returns before the save dialog
            // is shown.
            if (dlg1.ShowDialog() == DialogResult.OK)
            {
                kkk = true;
            }
            dlg1.Close();
            if (!kkk) { return; }

            SaveFileDialog dialog = new SaveFileDialog();
            dialog.Filter = "엑셀파일 (*.xlsx)|*.xlsx";
            dialog.Title = "진도표 엑셀파일로 저장하기";
            dialog.FileName = System.IO.Path.GetFileName(save_excelfilename);
            
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                if (System.IO.File.Exists(dialog.FileName)) { System.IO.File.Delete(dialog.FileName); }
                // The workbook is moved away from the excel folder, so a second call without a new
                // export would find no source file.
                System.IO.File.Move(save_excelfilename, dialog.FileName);
                string ufw = System.IO.Path.GetDirectoryName(dialog.FileName);

                // save_currentdir is the directory that save_excel_file recorded, not the
                // directory current at this call.
                Environment.CurrentDirectory = save_currentdir;
                kjuclass.Form1 yu = new kjuclass.Form1(2, true, "진도표를 엑셀파일로 저장했습니다.", "닫기", "폴더열기", "취소", kjuclass.Form1.poptext_aligion.center);
                yu.kju_margin_x = 20; yu.kju_image_view = true; yu.kju_image_size = new System.Drawing.Size(40, 40); yu.kju_image = kjuclass.Form1.image_selection.save_floppy_64;
                yu.kju_Parent_location = this.TopLevelControl.Location; yu.kju_Parent_size = this.TopLevelControl.Size; yu.kju_X_move = -10;
                DialogResult gbv = yu.ShowDialog();
                if (gbv == DialogResult.Yes)
                {
                    // nothing
                }
                else if (gbv == DialogResult.No)
                {
                    System.Diagnostics.Process gbvf = System.Diagnostics.Process.Start("explorer.exe", ufw);
                }
                yu.Dispose();
            }
            else
            {
                Environment.CurrentDirectory = save_currentdir;
            }

            dialog.Dispose();
        }

        /// <summary>
        /// Builds the list of subjects for a full export from orid.ini, section "subj", keyed by
        /// grade. It then writes the workbook without showing a dialog.
        /// </summary>
        public void save_excelfile_allsubj(bool yungyukp)
        {
            string[] sdf = IniControl.getIni(".\\orid.ini", "subj", ayear).Split(new Char[] { ',' });

            List<string> wc = new List<string>();
            foreach (string a in sdf)
            {
                // When yungyukp is set, the "창" entry expands into its component areas: 자, 동 and 진
                // for grades 1 and 2, with 봉 added for other grades. Example: "국,수,창" for grade
                // "3" gives 국, 수, 자, 동, 봉, 진.
                if (yungyukp)
                {
                    // 통합교과
                    if (a == "창")
                    {
                        // 창체
                        if (ayear == "1" || ayear == "2")
                        {
                            wc.Add("자"); wc.Add("동"); wc.Add("진");
                        }
                        else
                        {
                            wc.Add("자"); wc.Add("동"); wc.Add("봉"); wc.Add("진");
                        }
                    }
                    else
                    {
                        // 일반교과
                        wc.Add(a);
                    }
                }
                else
                {
                    wc.Add(a);
                }
            }
            // openfile is false, so the file stays at save_excelfilename for save_allsubj_execl to
            // move.
            save_excel_file(wc, yungyukp, false);
        }

        /// <summary>
        /// Writes the schedule of the given subjects for the current grade and term. It then copies
        /// the template-named workbook to a per-grade, per-term file name, and can offer a save
        /// dialog.
        /// </summary>
        public void save_excel_file(List<string> sub, bool yungyuk, bool openfile)
        {
            exc_jindo.Form1 wg = new exc_jindo.Form1(1);

            Cursor.Current = Cursors.WaitCursor;
            // Unlike make_excel_jundam, there is no "both terms" case here. Any state other than
            // radioButton_hak2 checked means term 1.
            int hakgi = 1;
            if (radioButton_hak2.Checked)
            {
                hakgi = 2;
            }
            
            // 만약 데이터 저장이 안되어 있다면 저장하기
            if (data_changed)
            {
                save_db();
                set_chasi();
            }

            // 과목별 총수업시수가 맞지않다면... 과목총수업시수에 맞춰줌.
            if (jucha_changed || data_changed)
            {
                apply_alldata.Form1 fuv = new apply_alldata.Form1(508);
                fuv.ShowDialog();
            }

            // 엑셀 파일 저장하기
            string currentdir = save_currentdir = Environment.CurrentDirectory;
            string sourcefile = currentdir + "/excel/sampexl.xlsx";
            // Example: grade "3", term 1 gives excel/3학년_1학기_진도표.xlsx. With a single subject, the
            // full subject name from convert_to_fullname is inserted before "_진도표".
            string excelfile = save_excelfilename = currentdir + "/excel/" + ayear + "학년_" + hakgi.ToString() + "학기_진도표.xlsx";
            if (sub.Count == 1)
            {
                excelfile = save_excelfilename = currentdir + "/excel/" + ayear + "학년_" + hakgi.ToString() + "학기_" + sub[0].convert_to_fullname(ayear) + "_진도표.xlsx";
            }
                    
            wg.save_jindo_excel(sub, hakgi, yungyuk, ayear);
            wg.Dispose();
            if (System.IO.File.Exists(excelfile)) { System.IO.File.Delete(excelfile); }
            // Copy rather than move, so excel/sampexl.xlsx remains in place for the next export.
            System.IO.File.Copy(sourcefile, excelfile, true);

            Cursor.Current = Cursors.Default;
            // With openfile false, the file stays in the excel folder and nothing is shown.
            if (openfile)
            {
                SaveFileDialog dialog = new SaveFileDialog();
                dialog.Title = "진도표 엑셀파일로 저장하기";
                dialog.FileName = System.IO.Path.GetFileName(excelfile);
                dialog.Filter = "엑셀파일 (*.xlsx)|*.xlsx";

                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    if (System.IO.File.Exists(dialog.FileName)) { System.IO.File.Delete(dialog.FileName); }
                    System.IO.File.Move(excelfile, dialog.FileName);
                    string ufw = System.IO.Path.GetDirectoryName(dialog.FileName);
                    Environment.CurrentDirectory = currentdir;
                    kjuclass.Form1 yu = new kjuclass.Form1(2, true, "진도표를 엑셀파일로 저장했습니다.", "닫기", "폴더열기", "취소", kjuclass.Form1.poptext_aligion.center);
                    yu.kju_margin_x = 20; yu.kju_image_view = true; yu.kju_image_size = new System.Drawing.Size(40, 40); yu.kju_image = kjuclass.Form1.image_selection.save_floppy_64;
                    yu.kju_Parent_location = this.TopLevelControl.Location; yu.kju_Parent_size = this.TopLevelControl.Size; yu.kju_X_move = -10;
                    DialogResult gbv = yu.ShowDialog();
                    if (gbv == DialogResult.Yes)
                    {
                        // nothing
                    }
                    else if (gbv == DialogResult.No)
                    {
                        System.Diagnostics.Process gbvf = System.Diagnostics.Process.Start("explorer.exe", ufw);
                    }
                    yu.Dispose();
                }
                else
                {
                    Environment.CurrentDirectory = currentdir;
                }
            }
        }
        
        #endregion
        #endregion

        #region 읽어오기

        /// <summary>
        /// Shows the import menu, with the same cursor offset as the export menu.
        /// </summary>
        private void button_excelload_MouseUp(object sender, MouseEventArgs e)
        {
            Point point = new Point(e.X + 7, e.Y - 15);
            contextMenuStrip5.Show(button_excelload, point);
        }

        /// <summary>
        /// Imports the selected subject from a user-chosen .xlsx file. The current directory is
        /// restored right after the dialog, and a cancelled dialog returns before any data is
        /// touched.
        /// </summary>
        private void 선택과목불러오기ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string currentdir = Environment.CurrentDirectory;
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.Filter = "엑셀파일 (*.xlsx)|*.xlsx";
            dialog.Title = "진도표 엑셀파일 불러오기";
            string file = dialog.ShowDialog() == DialogResult.OK ? dialog.FileName : "";
            Environment.CurrentDirectory = currentdir;
            dialog.Dispose();
            if (file == "") { return; }

            // 선택셀 초기화
            re_select_cells(true);
            backup_temp();

            // 과목불러오기: the selected subject of the selected term and grade, as the selected-subject save writes them
            List<string> vc = new List<string>();
            if (comboBox1.Text == "통합")
            {
                vc.Add("바"); vc.Add("슬"); vc.Add("즐");
            }
            else
            {
                vc.Add(selected_subj);
            }
                      
            exc_jindo.Form1 hf = new exc_jindo.Form1(1);
            // The term is 2 only when radioButton_hak2 is checked. The grade and file path go to
            // the reader together with the subject list.
            hf.load_jindo_excel(vc, radioButton_hak2.Checked ? 2 : 1, ayear, file);
            hf.Dispose();
            // The grid is reloaded from the database, and the flags mark the imported data as
            // unsaved. Later export paths that check data_changed will then call save_db first.
            load_data();
            data_changed = true;
                    
            do_setchasi = true;
            data_changed_timesave = true;
        }

        private void 전과목불러오기ToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

        #endregion

        #region 버튼 추가
        /// <summary>
        /// For a subject teacher, this button copies the schedule to the same subject in the other
        /// classes of the grade. Otherwise it opens the event-period editor for the current term,
        /// grade and combo selection.
        /// </summary>
        private void button4_Click(object sender, System.EventArgs e)
        {
            if (isjundam) { apply_donghak_sj_jd(); return; }

            // 수업시간 시간선택
            string hakgi = "1";
            if (radioButton_hak2.Checked) { hakgi = "2"; }

            edit_hangsasubjform.Form1 ef = new edit_hangsasubjform.Form1(hakgi, false, ayear);
            ef.Selectsubj = comboBox1.Text;
            ef.ShowDialog();
            // The grid is reloaded and flagged as changed only when the editor reports Ee_reload.
            if (ef.Ee_reload)
            {
                load_data();
                data_changed = true;
                do_setchasi = true;
                data_changed_timesave = true;
                button_save.Enabled = true;    
            }
            ef.Dispose();
        }

        /// <summary>
        /// Builds a bracketed table name for the OleDb SQL strings. All '[' and ']' characters are
        /// removed first, and null becomes "[]". Example: "3국_2" gives "[3국_2]", and "a]b" gives
        /// "[ab]".
        /// </summary>
        private static string sql_table(string name)
        {
            return "[" + (name ?? "").Replace("[", "").Replace("]", "") + "]";
        }

        /// <summary>
        /// Every exception from the drop is swallowed, so a missing table and any other failure of
        /// the drop both pass silently.
        /// </summary>
        private static void drop_table_if_exists(string name, OleDbConnection conn)
        {
            try { new OleDbCommand("drop table " + sql_table(name), conn).ExecuteNonQuery(); }
            catch { }
        }

        /// <summary>
        /// Copies the current class's schedule tables over those of every other class with the same
        /// subject and grade. The combo text and each ar_jlist entry are split on '-' as
        /// subject-grade-class.
        /// </summary>
        private void apply_donghak_sj_jd()
        {
            string[] qasa = comboBox1.Text.Split(new Char[] { '-' });
            if (qasa[0] == "창체")
            {
                // 창체
                show_popup_message("창체 진도표는 본 기능이 제공되지 않습니다.", kjuclass.Form1.image_selection.information);
                return;
            }

            List<string> tac = new List<string>();
            
            foreach (string qvd in ar_jlist)
            {
                string[] qvdr = qvd.Split(new Char[] { '-' });
                // A target must match subject and grade and differ in class. Example: current
                // "국어-3-2" and entry "국어-3-1" give target "3국_1", using the grade, the first
                // character of the subject, '_' and the class.
                if ((qvdr[0] == qasa[0]) && (qvdr[1] == qasa[1]) && (qvdr[2] != qasa[2]))
                {
                    tac.Add(qvdr[1] + qvdr[0][0].ToString() + "_" + qvdr[2]);
                }
            }

            if (tac.Count == 0)
            {
                // 동학년 같은 과목이 없음
                show_popup_message(qasa[0] + " 진도표를 적용할 동학년 " + qasa[0] + " 과목이 존재하지 않습니다.", kjuclass.Form1.image_selection.warning);
                return;
            }

            // Yes proceeds. No and Cancel return. Any other dialog result also falls through to
            // the copy.
            kjuclass.Form1 sto = new kjuclass.Form1(2, true, "《 " + comboBox1.Text + " 》 " + get_hakgi() + "학기 진도표를 " + 
                qasa[1] + "학년의 모든 반 " + qasa[0] + " 진도표에 적용할까요?", "예", "아니오", "취소", kjuclass.Form1.poptext_aligion.center);
            sto.kju_margin_x = 20; sto.kju_image_view = true; sto.kju_image_size = new System.Drawing.Size(40, 40); sto.kju_image = kjuclass.Form1.image_selection.save_floppy_64;
            sto.kju_Parent_location = this.Location; sto.kju_Parent_size = this.Size; sto.kju_X_move = -10;
            DialogResult hxh = sto.ShowDialog();
            if (hxh == DialogResult.Yes)
            {
                // nothing
            }
            else if (hxh == DialogResult.No)
            {
                return;
            }
            else if (hxh == DialogResult.Cancel)
            {
                return;
            }
            sto.Dispose();

            // process started
            set_chasi();

            bool kl = true;
            // The source table name uses the same grade + first subject character + "_" + class
            // pattern as the targets, so "국어-3-2" gives "3국_2".
            string fitem = qasa[1] + qasa[0][0].ToString() + "_" + qasa[2];
            OleDbConnection Conn_sjadd = new OleDbConnection(ConStr1); // DB연결
            Conn_sjadd.Open();
            try
            {
                foreach (string sfx in new string[] { "", "mm", "cc" })
                {
                    // A count query on each source table throws if that table is missing. This
                    // stops the whole copy before any target table is dropped.
                    new OleDbCommand("select count(*) from " + sql_table(fitem + sfx), Conn_sjadd).ExecuteScalar();
                }
                foreach (string fi in tac)
                {
                    // Each target class loses its main, "mm" and "cc" tables before the copy; a
                    // table that is already missing is skipped. The source tables are checked
                    // first, so a missing source stops before any drop. The first failing
                    // statement jumps to the catch, which leaves later classes untouched.
                    drop_table_if_exists(fi, Conn_sjadd); // 쿼리준비
                    drop_table_if_exists(fi + "mm", Conn_sjadd); // 쿼리준비
                    drop_table_if_exists(fi + "cc", Conn_sjadd); // 쿼리준비
                    OleDbCommand cmd;

                    // SELECT INTO creates the target table anew with the source rows. This is why
                    // the drops above must run first.
                    cmd = new OleDbCommand("select * into " + sql_table(fi) + " from " + sql_table(fitem), Conn_sjadd); // 쿼리준비
                    cmd.ExecuteNonQuery();
                    // In the main-table copy, sp_i is set to null and sp1 to an empty string. The
                    // "mm" and "cc" copies keep all their columns.
                    cmd = new OleDbCommand("update " + sql_table(fi) + " set sp_i = null, sp1 =''", Conn_sjadd); // 쿼리준비
                    cmd.ExecuteNonQuery();

                    cmd = new OleDbCommand("select * into " + sql_table(fi + "mm") + " from " + sql_table(fitem + "mm"), Conn_sjadd); // 쿼리준비
                    cmd.ExecuteNonQuery();
                    cmd = new OleDbCommand("select * into " + sql_table(fi + "cc") + " from " + sql_table(fitem + "cc"), Conn_sjadd); // 쿼리준비
                    cmd.ExecuteNonQuery();
                }
            }
            catch
            {
                // A failure can leave earlier classes already replaced, and the current class
                // partly replaced.
                kl = false;
            }
            Conn_sjadd.Close();
            if (kl)
            {
                // 성공적으로 진도표를 추가시키였습니다.
                show_popup_message("성공적으로 진도표를 적용시켰습니다.", kjuclass.Form1.image_selection.information);
            }
            else
            {
                // 진도표를 추가시키는 데 실패했습니다.
                show_popup_message("진도표를 적용시키는 데 실패했습니다.", kjuclass.Form1.image_selection.error);
            }
        }
        #endregion

        #region 진도비율조절28
        /// <summary>
        /// Runs the automatic progress-ratio adjustment for the subject identified by the first
        /// character of the combo text. For a subject teacher, any combo text whose first part is a
        /// 창체 area name is refused.
        /// </summary>
        private void button_autoarr_Click(object sender, System.EventArgs e)
        {
            if (isjundam)
            {
                string fr = comboBox1.Text.Split(new Char[] { '-' })[0];
                if (fr == "창체" || fr == "자율" || fr == "동아리" || fr == "봉사" || fr == "진로" || fr == "안전"
                    || fr == "동아"
                    )
                {
                    // 창체의 진도비율 경우 특활부서가 없으므로 해당사항없다
                    show_popup_message("창체는 진도자동조절 기능이 지원되지 않습니다.", kjuclass.Form1.image_selection.information);
                    return;
                }
            }
            string tgtj = comboBox1.Text[0].ToString();

            re_select_cells(true);
            backup_temp();

            string ahk = "sj1.mdb";
            string jhk = "./bin/" + ahk;

            string ahkj = "sj2.mdb";
            string jhkj = "./bin/" + ahkj;
            
            // sj1.mdb, sj2.mdb and year_table.mdb are copied into ./bin before the adjustment
            // dialog runs. These paths are relative to the current directory.
            System.IO.File.Copy(ahk, jhk, true);
            System.IO.File.Copy(ahkj, jhkj, true);
            System.IO.File.Copy("year_table.mdb", "./bin/year_table.mdb", true);

            bool cccc = false;
            // The grade is passed as "0" in subject-teacher mode, together with the full combo
            // text as Ee_jundam_subj.
            string dycf = ayear; if (isjundam) { dycf = "0"; }

            pop_auto_jindo_adjust po = new pop_auto_jindo_adjust(tgtj, dycf);

            if (isjundam)
            {
                po.Ee_jundam_subj = comboBox1.Text;
            }

            // The adjustment continues only when the dialog returns OK. Otherwise the last step is
            // undone when undo is available, and the method returns.
            if (po.ShowDialog() == DialogResult.OK)
            {
                bool sucess = po.Sucess;
                bool tong = po.Tong;
            }
            else
            {
                cccc = true;
                if (picturebox_undo_enable) { do_undo(); set_undo_redo_button(); }
            }

            po.Dispose();

            if (cccc) { return; }

            // apply_alldata form 508 is shown modally after a successful dialog.
            apply_alldata.Form1 akf = new apply_alldata.Form1(508);
            akf.ShowDialog();
            akf.Dispose();

            // When set_ldb_fix(false) returns true, reload_from is set and the form is closed. The
            // method still continues to load_data afterwards.
            if (set_ldb_fix(false))
            {
                reload_from = true;
                this.Close();
            }

            load_data();

            // Weeks and data are marked changed, but do_setchasi is cleared, unlike the import
            // path.
            jucha_changed = true;
            data_changed = true;
            do_setchasi = false;

            data_changed_timesave = true;

            set_tonghap_sisu();
        }
        #endregion

        #region 바,슬,즐 맞춤

        /// <summary>
        /// Hover and press feedback for the status label that starts the combined-subject
        /// adjustment.
        /// </summary>
        private void toolStripStatusLabel3_MouseEnter(object sender, EventArgs e)
        {
            toolStripStatusLabel3.BackColor = Color.Yellow;
        }

        private void toolStripStatusLabel3_MouseLeave(object sender, EventArgs e)
        {
            toolStripStatusLabel3.BackColor = Color.Gold;
        }

        private void toolStripStatusLabel3_MouseDown(object sender, MouseEventArgs e)
        {
            toolStripStatusLabel3.BorderStyle = Border3DStyle.Sunken;
        }

        /// <summary>
        /// Releasing the label restores its raised border and asks for confirmation. Only Yes
        /// continues.
        /// </summary>
        private void toolStripStatusLabel3_MouseUp(object sender, MouseEventArgs e)
        {
            toolStripStatusLabel3.BorderStyle = Border3DStyle.Raised;

            kjuclass.Form1 po = new kjuclass.Form1(2, true, " 통합교과의 편성 시수에 맞춰 통합교과 진도표를 자동으로 조절하시겠습니까?  ",
                    "예", "아니오", "취소", kjuclass.Form1.poptext_aligion.center);
            po.kju_margin_x = 20; po.kju_image_view = true; po.kju_image_size = new System.Drawing.Size(40, 40); po.kju_image = kjuclass.Form1.image_selection.information;
            po.kju_Parent_location = this.Location; po.kju_Parent_size = this.Size; po.kju_X_move = -10;
            DialogResult sads = po.ShowDialog();
            if (sads == DialogResult.Yes)
            {
                // nothing
            }
            else if (sads == DialogResult.No)
            {
                return;
            }
            else
            {
                return;
            }
            po.Dispose();

            Cursor.Current = Cursors.WaitCursor;
            // Unsaved edits are saved, and the combined subject's week data is rebuilt for the
            // current term, before the adjustment reads it.
            if (data_changed)
            {
                save_db();
                apply_alldata.Form1 fuv = new apply_alldata.Form1("1");
                fuv.set_jucha_jindo_new_subj(get_hakgi(), "통");
                fuv.Dispose();
            }

            re_select_cells(true);
            backup_temp();
            
            int ahakgi = 1; if (radioButton_hak2.Checked) { ahakgi = 2; } // 학기은 1이면 1학기.
            
            // 현재상태백업
            string gtgt = "sj" + ahakgi.ToString() + ".mdb";
            string gtgt2 = "./bin/" + gtgt;
            System.IO.File.Copy(gtgt, gtgt2, true);

            System.IO.File.Copy("year_table.mdb", "./bin/year_table.mdb", true);

            bool jkl = false;
            try
            {
                Cursor.Current = Cursors.WaitCursor;

                // Any exception leaves jkl false, so it is handled like a reported failure and the
                // backups are restored.
                jkl = auto_adjust_tonghapsisu(ahakgi, ayear, true, true);
            }
            catch { }

            if (jkl)
            {
                Cursor.Current = Cursors.WaitCursor;

                Cursor.Current = Cursors.WaitCursor;
                apply_alldata.Form1 acv = new apply_alldata.Form1(508);
                acv.ShowDialog();
                Cursor.Current = Cursors.Default;

                show_popup_message("통합교과 진도표를 시수에 맞게 수정하였습니다.", kjuclass.Form1.image_selection.information);

                // A true result from set_ldb_fix closes the form, but the copy and reload below
                // still run.
                if (set_ldb_fix(false))
                {
                    reload_from = true;
                    this.Close();
                }

                // 문제없이 작동됨, 데이터 보존
                copy_db_to_user("sj1.mdb"); copy_db_to_user("sj2.mdb"); 
                copy_db_to_user("sm_md.mdb"); copy_db_to_user("year_table.mdb");
                copy_db_to_user("smm.ini");


                load_data();
                jucha_changed = true;
                // data_changed is cleared because the adjustment wrote its result to the database
                // files.
                data_changed = false;

                do_setchasi = false;

                set_tonghap_sisu();
            }
            else
            {
                // 실패했으면 다시 백업
                System.IO.File.Copy(gtgt2, gtgt, true);
                System.IO.File.Copy("./bin/year_table.mdb", "year_table.mdb", true);
            }
        }
        #endregion

        #region 시수이동하기
        #region 버튼클릭
        /// <summary>
        /// Moves periods for the subject named by the first character of the combo text. multifly
        /// selects multifly_jindo_num_raper, and otherwise reduce_jindo_num_raper is used. Both get
        /// the same fixed arguments and the current term and grade.
        /// </summary>
        private void test_ex(bool multifly)
        {
            Cursor.Current = Cursors.WaitCursor;
            string ctypej = comboBox1.Text[0].ToString();
            bool kklo = false;
            if (ctypej == "통") { kklo = true; }
            
            if (data_changed)
            {
                save_db();
                // For the combined subject "통", the week data of both terms is rebuilt after
                // saving, not just the current term.
                if (ctypej == "통")
                {
                    kklo = true;
                    apply_alldata.Form1 fuv = new apply_alldata.Form1("1");
                    fuv.set_jucha_jindo_new_subj("1", "통");
                    fuv.set_jucha_jindo_new_subj("2", "통");
                    fuv.Dispose();
                }
            }

            int ahakgi = 1; if (radioButton_hak2.Checked) { ahakgi = 2; } // 학기은 1이면 1학기.
            
            // 현재상태백업
            string gtgt = "sj" + ahakgi.ToString() + ".mdb";
            string gtgt2 = "./bin/" + gtgt;
            System.IO.File.Copy(gtgt, gtgt2, true);
            System.IO.File.Copy("year_table.mdb", "./bin/year_table.mdb", true);

            int yyw = 0;
            if (multifly)
            {
                yyw = multifly_jindo_num_raper(10, kklo, true,
                ctypej, ahakgi.ToString(), ayear, 70, true, true, "0", -1);
            }
            else
            {
                yyw = reduce_jindo_num_raper(10, kklo, true,
                ctypej, ahakgi.ToString(), ayear, 70, true, true, "0", -1);
            }
            // The form title shows the helper's return value. A nonzero value counts as success,
            // and zero restores the backups.
            this.Text = yyw.ToString();
            if (yyw != 0)
            {
                apply_alldata.Form1 acv = new apply_alldata.Form1(508);
                acv.ShowDialog();
                Cursor.Current = Cursors.Default;
                show_popup_message("시수늘리기성공.", kjuclass.Form1.image_selection.information);

                // 문제없이 작동됨, 데이터 보존
                copy_db_to_user("sj1.mdb"); copy_db_to_user("sj2.mdb"); 
                copy_db_to_user("sm_md.mdb"); copy_db_to_user("year_table.mdb");
                copy_db_to_user("smm.ini");

                load_data();
                jucha_changed = true;
                data_changed = false;

                do_setchasi = false;

                set_tonghap_sisu();

                this.Text = yyw.ToString();
            }
            else
            {
                // 실패했으면 다시 백업
                System.IO.File.Copy(gtgt2, gtgt, true);
                System.IO.File.Copy("./bin/year_table.mdb", "year_table.mdb", true);
            }
        }
        #endregion

        #region 시수이동하기
        /// <summary>
        /// Runs the same helpers as test_ex for a given subject, term, grade and period count
        /// asisu. It returns true when the helper returns a nonzero value. Subjects whose first
        /// character is "통" set the combined-subject flag.
        /// </summary>
        public bool auto_adjust_subjsisu(string subjj, int ahhgi, string ayearr, bool multifly, int asisu, int damimjae)
        {
            bool kklo = false;
            if (subjj[0].ToString() == "통") { kklo = true; }

            int yyw = 0;
            if (multifly)
            {
                yyw = multifly_jindo_num_raper(asisu, kklo, true,
                    subjj, ahhgi.ToString(), ayearr, 80, true, true, "0", -1);
            }
            else
            {
                yyw = reduce_jindo_num_raper(asisu, kklo, true,
                subjj, ahhgi.ToString(), ayearr, 80, true, true, "0", -1);
            }

            if (yyw != 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Same as the overload above, but the given open connection is passed on to both helpers.
        /// </summary>
        public bool auto_adjust_subjsisu(string subjj, int ahhgi, string ayearr, bool multifly, int asisu, int damimjae, OleDbConnection Conn_sj)
        {
            bool kklo = false;
            if (subjj[0].ToString() == "통") { kklo = true; }

            int yyw = 0;
            if (multifly)
            {
                yyw = multifly_jindo_num_raper(asisu, kklo, true,
                   subjj, ahhgi.ToString(), ayearr, 80, true, true, "0", -1, Conn_sj);
            }
            else
            {
                yyw = reduce_jindo_num_raper(asisu, kklo, true,
                   subjj, ahhgi.ToString(), ayearr, 80, true, true, "0", -1, Conn_sj);
            }

            if (yyw != 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        #endregion

        #region 통합교과 시수에 맞춰 진도표 자동조절
        /// <summary>
        /// Stores the given parent position and size in pr_point and pr_size and sets setsize, then
        /// delegates to the four-argument overload. This overload does not reset those fields
        /// afterwards.
        /// </summary>
        public bool auto_adjust_tonghapsisu(int ahakgi, string ayearr, bool showmessage, bool show_autoadjustmessage
                    , Point p_location, Size p_size)
        {
            pr_point = p_location;
            pr_size = p_size;
            setsize = true;
            return auto_adjust_tonghapsisu(ahakgi, ayearr, showmessage, show_autoadjustmessage);
        }
        #endregion

        #endregion
    }
}
