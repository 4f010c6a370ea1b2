/*
 * Moves whole-term progress-table data between local files and a cloud folder whose base path is
 * read from inis.ini, and starts the print and export features of the edjindo form. Each cloud
 * menu handler follows the same path: a Yes/No/Cancel confirmation, a login check through
 * smhamsu.Class1, a cloud file name built from the term, ayear and either the subject in comboBox1
 * or the class number from usd.ini, and then a call into dravalio.web_hamsu.Form1 to download,
 * upload or delete. radioButton_hak2 picks the term and with it the local database file, sj1.mdb
 * or sj2.mdb. isjundam changes how names are built and blocks some menus. After a download the
 * form reloads its data and sets data_changed and jucha_changed, which save_cloud, dodo_print and
 * button_hwp_j_Click all read to decide whether to save first.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace dravalio.schoolmaster.edjindo2_form
{
    public sealed partial class edjindo : Form
    {
        /// <summary>
        /// Downloads the progress table of the single subject shown in comboBox1 for the selected
        /// term and applies it to this form. The steps are confirmation, login check, cloud name,
        /// download into .\webdown\, apply through form_webserver, then reload. A failed download
        /// is reported in one of two ways, depending on whether the cloud file exists.
        /// </summary>
        private void 시간표내려받기ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The term label keeps its leading space because it is appended straight after
            // comboBox1.Text in the question.
            string hakgi_name = " 1학기";
            if (this.radioButton_hak2.Checked)
            {
                hakgi_name = " 2학기";
            }
            string question = this.comboBox1.Text + hakgi_name + " 진도표를 학년공유 클라우드에서 내려받겠습니까?";
            // The first constructor argument is 2 here, while show_popup_message passes 1. This
            // dialog is built with three button captions and the help icon, and placed relative to
            // this form's Location and Size.
            kjuclass.Form1 form = new kjuclass.Form1(2, true, question, "예", "아니오", "취소", kjuclass.Form1.poptext_aligion.center)
            {
                kju_margin_x = 20,
                kju_image_view = true,
                kju_image_size = new System.Drawing.Size(40, 40),
                kju_image = kjuclass.Form1.image_selection.select_help_40,
                kju_Parent_location = this.Location,
                kju_Parent_size = this.Size,
                kju_X_move = -10
            };
            DialogResult dialogResult = form.ShowDialog();
            // No and Cancel both end the handler before any login check or network access.
            if (dialogResult != DialogResult.Yes)
            {
                if (dialogResult == DialogResult.No)
                {
                    return;
                }
                if (dialogResult == DialogResult.Cancel)
                {
                    return;
                }
            }
            form.Dispose();
            // The login check comes after the user confirms, so a refused login returns without
            // any message from this method.
            if (!new smhamsu.Class1().loginuserok())
            {
                return;
            }
            // server_dir comes from the server/gong_time key of inis.ini. file_exist later joins
            // it directly to cloud_name with no separator, so the stored value must already end
            // with the separator the server path needs.
            string server_dir = inicls.IniControl.getIni(".\\inis.ini", "server", "gong_time");
            string hakgi_prefix = "1학기-";
            if (this.radioButton_hak2.Checked)
            {
                hakgi_prefix = "2학기-";
            }
            // The usual name is term prefix, ayear, a hyphen, then the subject. For example, term
            // 2, ayear "3" and subject "X" give "2학기-3-X".
            string cloud_name = string.Concat(new string[]
            {
                hakgi_prefix,
                this.ayear,
                "-",
                this.comboBox1.Text
            });
            // In jundam mode comboBox1.Text holds hyphen-separated parts, and the first two are
            // swapped into the name. For example, "X-5-2" becomes "1학기-5-X" in term 1.
            if (this.isjundam)
            {
                string[] parts = this.comboBox1.Text.Split(new char[]
                {
                    '-'
                });
                cloud_name = hakgi_prefix + parts[1] + "-" + parts[0];
            }
            // down_file_fromweb takes a list even for one file, so the single name is wrapped in a
            // list. The same list is passed as both the remote and the local names.
            System.Collections.Generic.List<string> cloud_names = new System.Collections.Generic.List<string>();
            cloud_names.Add(cloud_name);
            // form_webserver is created before the download because its Ee_jban must be set first,
            // and the same instance later applies the data.
            dravalio.schoolmaster.yeartime_cloudform.form_webserver form_webserver = new dravalio.schoolmaster.yeartime_cloudform.form_webserver();
            dravalio.web_hamsu.Form1 form_web = new dravalio.web_hamsu.Form1();
            if (this.isjundam)
            {
                string[] parts = this.comboBox1.Text.Split(new char[]
                {
                    '-'
                });
                // parts[2], the third hyphen part, goes to Ee_jban. The text must therefore
                // contain at least two hyphens, or this index throws IndexOutOfRangeException.
                form_webserver.Ee_jban = parts[2];
            }

            // A false result is split into two messages by checking whether the file is on the
            // server. If it exists, the transfer failed; if not, nothing has been uploaded under
            // that name.
            if (!form_web.down_file_fromweb(server_dir, ".\\webdown\\", cloud_names, cloud_names, true, "0"))
            {
                form_webserver.Dispose();
                if (form_web.file_exist(server_dir + cloud_name))
                {
                    this.show_popup_message(this.comboBox1.Text + "과목의 진도표를 내려받는데 실패했습니다.", kjuclass.Form1.image_selection.Fail_40);
                }
                else
                {
                    this.show_popup_message("클라우드에 올라온 " + this.comboBox1.Text + "과목의 진도표가 존재하지 않습니다.", kjuclass.Form1.image_selection.Fail_40);
                }
            }
            else
            {
                // re_select_cells(true) and backup_temp() run before apply_webdown_time changes
                // anything, so they act on the form's state as it was before the download.
                re_select_cells(true);
                this.backup_temp();
                // Cursor.Current shows the wait cursor during the apply. Both exits then reset
                // base.Cursor, the success branch at its end and every path at the bottom of the
                // method.
                System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
                // The full reload below runs only when apply_webdown_time reports success. On
                // failure the method just restores the cursor, with no message and without
                // disposing form_webserver.
                if (form_webserver.apply_webdown_time(cloud_names))
                {
                    // Information is saved through downsave_gumjung_info using the same web helper
                    // and names as the download. form_webserver is disposed afterwards because
                    // this was its last use.
                    form_webserver.downsave_gumjung_info(form_web, cloud_names);
                    form_webserver.Dispose();
                    base.Cursor = Cursors.Default;
                    show_popup_message("성공적으로 진도표를 다운받아서 적용하였습니다.   ", kjuclass.Form1.image_selection.Success);

                    // apply_alldata.Form1(508) is shown modally after the success message, so it
                    // finishes before the local flags and data are rebuilt.
                    dravalio.schoolmaster.apply_alldata.Form1 apply_form = new dravalio.schoolmaster.apply_alldata.Form1(508);
                    apply_form.ShowDialog();
                    // When set_ldb_fix(false) returns true, reload_from is set and the form is
                    // asked to close. Close does not leave this method, so the reload steps below
                    // still run.
                    if (this.set_ldb_fix(false))
                    {
                        this.reload_from = true;
                        base.Close();
                    }
                    // The gumjung settings are reloaded before re_load_data, and only when
                    // canedit_gumjung is set.
                    if (this.canedit_gumjung)
                    {
                        this.load_gumjungini();
                        this.set_gumjung_subj();
                    }
                    // The subject data is reloaded first and set_tonghap_sisu runs on it
                    // afterwards.
                    this.re_load_data();
                    this.set_tonghap_sisu();
                    // Raising these flags makes the next save_cloud, dodo_print or
                    // button_hwp_j_Click treat the downloaded data as unsaved and call save_db and
                    // set_chasi.
                    this.jucha_changed = true;
                    this.data_changed = true;
                    this.data_changed_timesave = true;
                }
            }
            // This runs on every path past the download, including a failed download and a failed
            // apply_webdown_time.
            base.Cursor = Cursors.Default;
        }
        /// <summary>
        /// Opens the multi-subject cloud window in mode 1. cloudform_open passes this mode to the
        /// form_webserver constructor.
        /// </summary>
        private void 여러과목올리기ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!new smhamsu.Class1().loginuserok())
            {
                return;
            }
            this.cloudform_open(1);
        }
        /// <summary>
        /// Same as the upload handler above, but opens the cloud window in mode 2.
        /// </summary>
        private void 여러과목내려받기ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!new smhamsu.Class1().loginuserok())
            {
                return;
            }
            this.cloudform_open(2);
        }
        /// <summary>
        /// Zips the selected term's whole local database together with smm.ini and uploads them to
        /// the grade-shared cloud under the name "&lt;term&gt;-&lt;ayear&gt;-all". Jundam users are
        /// refused after they confirm.
        /// </summary>
        private void 전과목묶어서올리기ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string hakgi_name = "1학기";
            if (this.radioButton_hak2.Checked)
            {
                hakgi_name = "2학기";
            }
            string question = hakgi_name + " 전과목 진도표 하나로 묶어서 학년공유 클라우드에 올리겠습니까?";
            kjuclass.Form1 form = new kjuclass.Form1(2, true, question, "예", "아니오", "취소", kjuclass.Form1.poptext_aligion.center)
            {
                kju_margin_x = 20,
                kju_image_view = true,
                kju_image_size = new System.Drawing.Size(40, 40),
                kju_image = kjuclass.Form1.image_selection.select_help_40,
                kju_Parent_location = this.Location,
                kju_Parent_size = this.Size,
                kju_X_move = -10
            };
            DialogResult dialogResult = form.ShowDialog();
            if (dialogResult != DialogResult.Yes)
            {
                if (dialogResult == DialogResult.No)
                {
                    return;
                }
                if (dialogResult == DialogResult.Cancel)
                {
                    return;
                }
            }
            form.Dispose();
            // The jundam check follows the confirmation, so jundam users see the question before
            // the refusal message.
            if (this.isjundam)
            {
                this.show_popup_message("전담 선생님은 사용할 수 없는 메뉴입니다.", kjuclass.Form1.image_selection.Success);
                return;
            }
            if (!new smhamsu.Class1().loginuserok())
            {
                return;
            }
            // save_cloud writes pending edits with save_db before the database file is copied.
            // Otherwise the upload would carry the file as it was before those edits.
            this.save_cloud();
            string server_dir = inicls.IniControl.getIni(".\\inis.ini", "server", "gong_time");
            string hakgi_prefix = "1학기-";
            // The term decides both the cloud name prefix and which of the two local database
            // files, sj1.mdb or sj2.mdb, is uploaded.
            string mdb_name = "sj1.mdb";
            if (this.radioButton_hak2.Checked)
            {
                hakgi_prefix = "2학기-";
                mdb_name = "sj2.mdb";
            }
            // For example, term 1 and ayear "3" give "1학기-3-all". Every subject of that grade and
            // term shares this one cloud file.
            string cloud_name = hakgi_prefix + this.ayear + "-all";
            System.Collections.Generic.List<string> cloud_names = new System.Collections.Generic.List<string>();
            cloud_names.Add(cloud_name);
            System.Collections.Generic.List<string> up_files = new System.Collections.Generic.List<string>();
            up_files.Add(mdb_name);
            up_files.Add("smm.ini");
            new dravalio.schoolmaster.yeartime_cloudform.form_webserver();
            dravalio.web_hamsu.Form1 form_web = new dravalio.web_hamsu.Form1();
            // Files are copied into the webup folder and overwrite any earlier copies. Any
            // exception while creating the folder or copying, such as the database still being
            // open, shows the failure message and stops before the upload.
            try
            {
                if (!Directory.Exists("webup"))
                {
                    Directory.CreateDirectory("webup");
                }
                File.Copy(mdb_name, "webup\\" + mdb_name, true);
                File.Copy("smm.ini", "webup\\smm.ini", true);
            }
            catch
            {
                this.show_popup_message("전과목 진도표 묶음파일을 클라우드에 올리는데 실패했습니다. 진도표 편집창을 닫은 후에 다시 시도해 보세요.", kjuclass.Form1.image_selection.Fail_40);
                return;
            }
            // The staged files in up_files are zipped and uploaded under the single name in cloud_names.
            if (form_web.up_file_zip_from_webdup(server_dir, up_files, "0", cloud_names, true, "클라우드에 진도표를 올리는 중입니다.", "전과목 진도표 묶음파일을 클라우드에 성공적으로 올렸습니다."))
            {
                this.show_popup_message("성공적으로 전과목 진도표 묶음파일을 클라우드에 올렸습니다.", kjuclass.Form1.image_selection.Success);
                return;
            }
            this.show_popup_message("전과목 진도표 묶음파일을 클라우드에 올리는데 실패했습니다.", kjuclass.Form1.image_selection.Fail);
        }
        /// <summary>
        /// Downloads the grade-shared "-all" package for the selected term and replaces the local
        /// term database with it. It then copies one key from the downloaded settings and reloads
        /// the form. Jundam users are refused after they confirm.
        /// </summary>
        private void 전과목묶어서내려받기ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string hakgi_name = "1학기";
            if (this.radioButton_hak2.Checked)
            {
                hakgi_name = "2학기";
            }
            string question = hakgi_name + " 전과목 진도표 묶음파일을 학년공유 클라우드에서 내려받을까요?";
            kjuclass.Form1 form = new kjuclass.Form1(2, true, question, "예", "아니오", "취소", kjuclass.Form1.poptext_aligion.center)
            {
                kju_margin_x = 20,
                kju_image_view = true,
                kju_image_size = new System.Drawing.Size(40, 40),
                kju_image = kjuclass.Form1.image_selection.select_help_40,
                kju_Parent_location = this.Location,
                kju_Parent_size = this.Size,
                kju_X_move = -10
            };
            DialogResult dialogResult = form.ShowDialog();
            if (dialogResult != DialogResult.Yes)
            {
                if (dialogResult == DialogResult.No)
                {
                    return;
                }
                if (dialogResult == DialogResult.Cancel)
                {
                    return;
                }
            }
            form.Dispose();
            if (this.isjundam)
            {
                this.show_popup_message("전담 선생님은 사용할 수 없는 메뉴입니다.", kjuclass.Form1.image_selection.Success);
                return;
            }
            if (!new smhamsu.Class1().loginuserok())
            {
                return;
            }
            string server_dir = inicls.IniControl.getIni(".\\inis.ini", "server", "gong_time");
            string hakgi_prefix = "1학기-";
            string mdb_name = "sj1.mdb";
            if (this.radioButton_hak2.Checked)
            {
                hakgi_prefix = "2학기-";
                mdb_name = "sj2.mdb";
            }
            string cloud_name = hakgi_prefix + this.ayear + "-all";
            System.Collections.Generic.List<string> cloud_names = new System.Collections.Generic.List<string>();
            cloud_names.Add(cloud_name);
            dravalio.web_hamsu.Form1 form_web = new dravalio.web_hamsu.Form1();
            // After a successful download, webdown holds the unpacked package files that are read
            // below.
            if (form_web.down_file_fromweb(server_dir, ".\\webdown\\", cloud_names, cloud_names, true, "0"))
            {
                // One try block covers the copy, the settings update, the apply dialog and the
                // reload, so a failure at any of these steps shows the same message. If the
                // failure comes after File.Copy, the local database has already been replaced.
                try
                {
                    this.re_select_cells(true);
                    this.backup_temp();
                    // The downloaded database overwrites the local sj1.mdb or sj2.mdb outright. No
                    // merge is done with the local data.
                    File.Copy("webdown\\" + mdb_name, mdb_name, true);
                    // Only the gumjung/subj value is taken from the downloaded smm.ini. Every
                    // other key of the local smm.ini is left as it was.
                    string gumjung_subj = inicls.IniControl.getIni(".\\webdown\\smm.ini", "gumjung", "subj");
                    inicls.IniControl.setIni(".\\smm.ini", "gumjung", "subj", gumjung_subj);
                    // Unlike the single-subject download, this apply dialog is disposed as soon as
                    // it closes.
                    dravalio.schoolmaster.apply_alldata.Form1 apply_form = new dravalio.schoolmaster.apply_alldata.Form1(508);
                    apply_form.ShowDialog();
                    apply_form.Dispose();
                    this.show_popup_message("성공적으로 전과목 진도표 묶음파일을 다운받아서 적용하였습니다.   ", kjuclass.Form1.image_selection.Success);
                    // When set_ldb_fix(false) returns true, reload_from is set and the form is
                    // asked to close, but the steps below still run.
                    if (this.set_ldb_fix(false))
                    {
                        this.reload_from = true;
                        base.Close();
                    }
                    if (this.canedit_gumjung)
                    {
                        this.load_gumjungini();
                        this.set_gumjung_subj();
                    }
                    // load_data is called here, while the single-subject download uses
                    // re_load_data.
                    this.load_data();
                    this.jucha_changed = true;
                    this.data_changed = true;
                    this.data_changed_timesave = true;
                    this.set_tonghap_sisu();
                    return;
                }
                catch
                {
                    this.show_popup_message("전과목 진도표 묶음파일을 내려받아서 적용하는 데 실패했습니다. 창을 닫은 후에 다시 시도해 보세요.", kjuclass.Form1.image_selection.Fail_40);
                    return;
                }
            }
            // Reached only when the download returns false. The server check separates a failed
            // transfer from a missing package.
            if (form_web.file_exist(server_dir + cloud_name))
            {
                this.show_popup_message("전과목의 진도표 묶음파일을 내려받는데 실패했습니다.", kjuclass.Form1.image_selection.Fail_40);
                return;
            }
            this.show_popup_message("클라우드에 올라온 전과목 진도표 묶음파일이 존재하지 않습니다.", kjuclass.Form1.image_selection.Fail_40);
        }
        /// <summary>
        /// Deletes the selected term's grade-shared "-all" package from the cloud after the user
        /// confirms and logs in. Jundam users are refused after they confirm.
        /// </summary>
        private void 전과목삭제ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string hakgi_name = "1학기";
            if (this.radioButton_hak2.Checked)
            {
                hakgi_name = "2학기";
            }
            string question = "학년 공유방의 " + hakgi_name + " 전과목 진도표 묶음파일을 삭제할까요?";
            kjuclass.Form1 form = new kjuclass.Form1(2, true, question, "예", "아니오", "취소", kjuclass.Form1.poptext_aligion.center)
            {
                kju_margin_x = 20,
                kju_image_view = true,
                kju_image_size = new System.Drawing.Size(40, 40),
                kju_image = kjuclass.Form1.image_selection.select_help_40,
                kju_Parent_location = this.Location,
                kju_Parent_size = this.Size,
                kju_X_move = -10
            };
            DialogResult dialogResult = form.ShowDialog();
            if (dialogResult != DialogResult.Yes)
            {
                if (dialogResult == DialogResult.No)
                {
                    return;
                }
                if (dialogResult == DialogResult.Cancel)
                {
                    return;
                }
            }
            form.Dispose();
            if (this.isjundam)
            {
                this.show_popup_message("전담 선생님은 사용할 수 없는 메뉴입니다.", kjuclass.Form1.image_selection.Success);
                return;
            }
            if (!new smhamsu.Class1().loginuserok())
            {
                return;
            }
            string server_dir = inicls.IniControl.getIni(".\\inis.ini", "server", "gong_time");
            string hakgi_prefix = "1학기-";
            if (this.radioButton_hak2.Checked)
            {
                hakgi_prefix = "2학기-";
            }
            string cloud_name = hakgi_prefix + this.ayear + "-all";
            System.Collections.Generic.List<string> cloud_names = new System.Collections.Generic.List<string>();
            cloud_names.Add(cloud_name);
            new dravalio.schoolmaster.yeartime_cloudform.form_webserver();
            dravalio.web_hamsu.Form1 form_web = new dravalio.web_hamsu.Form1();
            // The existence check comes first, so a missing package gives its own message instead
            // of a failed delete.
            if (form_web.file_exist(server_dir + cloud_name))
            {
                if (form_web.del_file(server_dir, cloud_name))
                {
                    this.show_popup_message("전과목의 진도표 묶음파일을 삭제했습니다.", kjuclass.Form1.image_selection.Success);
                    return;
                }
                this.show_popup_message("전과목의 진도표 묶음파일을 삭제하는 데 실패했습니다.", kjuclass.Form1.image_selection.Fail_40);
                return;
            }
            this.show_popup_message("클라우드에 올려진 전과목의 진도표 묶음파일이 없습니다.", kjuclass.Form1.image_selection.Success);
        }
        /// <summary>
        /// Uploads the selected term's whole database and smm.ini to the teacher's own class area.
        /// It does this in the same way as the grade-shared upload, but under a class-specific name
        /// and without the jundam refusal.
        /// </summary>
        private void 우리반자료실에전과목올리기ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string hakgi_name = "1학기";
            if (this.radioButton_hak2.Checked)
            {
                hakgi_name = "2학기";
            }
            string question = hakgi_name + " 전과목 진도표를 선생님반의 클라우드에 올리겠습니까?";
            kjuclass.Form1 form = new kjuclass.Form1(2, true, question, "예", "아니오", "취소", kjuclass.Form1.poptext_aligion.center)
            {
                kju_margin_x = 20,
                kju_image_view = true,
                kju_image_size = new System.Drawing.Size(40, 40),
                kju_image = kjuclass.Form1.image_selection.select_help_40,
                kju_Parent_location = this.Location,
                kju_Parent_size = this.Size,
                kju_X_move = -10
            };
            DialogResult dialogResult = form.ShowDialog();
            if (dialogResult != DialogResult.Yes)
            {
                if (dialogResult == DialogResult.No)
                {
                    return;
                }
                if (dialogResult == DialogResult.Cancel)
                {
                    return;
                }
            }
            form.Dispose();
            if (!new smhamsu.Class1().loginuserok())
            {
                return;
            }
            this.save_cloud();
            string server_dir = inicls.IniControl.getIni(".\\inis.ini", "server", "gong_time");
            string hakgi_prefix = "1학기-";
            string mdb_name = "sj1.mdb";
            if (this.radioButton_hak2.Checked)
            {
                hakgi_prefix = "2학기-";
                mdb_name = "sj2.mdb";
            }
            // The class number comes from the login/aban key of usd.ini. It separates this class's
            // file from other classes of the same grade.
            string ban = inicls.IniControl.getIni(".\\usd.ini", "login", "aban");
            // The "b_" prefix keeps class files apart from grade-shared names. For example, term
            // 1, ayear "3" and class "2" give "b_1학기-3-2".
            string cloud_name = "b_" + hakgi_prefix + this.ayear + "-" + ban;
            System.Collections.Generic.List<string> cloud_names = new System.Collections.Generic.List<string>();
            cloud_names.Add(cloud_name);
            System.Collections.Generic.List<string> up_files = new System.Collections.Generic.List<string>();
            up_files.Add(mdb_name);
            up_files.Add("smm.ini");
            new dravalio.schoolmaster.yeartime_cloudform.form_webserver();
            dravalio.web_hamsu.Form1 form_web = new dravalio.web_hamsu.Form1();
            // The copy into webup overwrites older copies. Any exception shows the message
            // advising to close the progress-table editor, then returns.
            try
            {
                if (!Directory.Exists("webup"))
                {
                    Directory.CreateDirectory("webup");
                }
                File.Copy(mdb_name, "webup\\" + mdb_name, true);
                File.Copy("smm.ini", "webup\\smm.ini", true);
            }
            catch
            {
                this.show_popup_message("전과목 진도표를 클라우드에 올리는데 실패했습니다. 진도표 편집창을 닫은 후에 다시 시도해 보세요.", kjuclass.Form1.image_selection.Fail_40);
                return;
            }
            if (form_web.up_file_zip_from_webdup(server_dir, up_files, "0", cloud_names, true, "클라우드에 진도표를 올리는 중입니다.", "진도표를 클라우드에 성공적으로 올렸습니다."))
            {
                this.show_popup_message("성공적으로 전과목 진도표를 클라우드에 올렸습니다.", kjuclass.Form1.image_selection.Success);
                return;
            }
            this.show_popup_message("전과목 진도표를 클라우드에 올리는데 실패했습니다.", kjuclass.Form1.image_selection.Fail);
        }
        /// <summary>
        /// Downloads the class package built by the class upload and applies it as the grade-shared
        /// package download does. Here the gumjung reload runs before set_ldb_fix, the reverse of
        /// that handler's order.
        /// </summary>
        private void 우리반전과목내려받기ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string hakgi_name = "1학기";
            if (this.radioButton_hak2.Checked)
            {
                hakgi_name = "2학기";
            }
            string question = hakgi_name + " 전과목 진도표를 선생님반의 클라우드에서 내려받을까요?";
            kjuclass.Form1 form = new kjuclass.Form1(2, true, question, "예", "아니오", "취소", kjuclass.Form1.poptext_aligion.center)
            {
                kju_margin_x = 20,
                kju_image_view = true,
                kju_image_size = new System.Drawing.Size(40, 40),
                kju_image = kjuclass.Form1.image_selection.select_help_40,
                kju_Parent_location = this.Location,
                kju_Parent_size = this.Size,
                kju_X_move = -10
            };
            DialogResult dialogResult = form.ShowDialog();
            if (dialogResult != DialogResult.Yes)
            {
                if (dialogResult == DialogResult.No)
                {
                    return;
                }
                if (dialogResult == DialogResult.Cancel)
                {
                    return;
                }
            }
            form.Dispose();
            if (!new smhamsu.Class1().loginuserok())
            {
                return;
            }
            string server_dir = inicls.IniControl.getIni(".\\inis.ini", "server", "gong_time");
            string hakgi_prefix = "1학기-";
            string mdb_name = "sj1.mdb";
            if (this.radioButton_hak2.Checked)
            {
                hakgi_prefix = "2학기-";
                mdb_name = "sj2.mdb";
            }
            // The name is rebuilt from the same usd.ini key and term as the upload, so a download
            // finds only what this class uploaded for the same ayear.
            string ban = inicls.IniControl.getIni(".\\usd.ini", "login", "aban");
            string cloud_name = "b_" + hakgi_prefix + this.ayear + "-" + ban;
            System.Collections.Generic.List<string> cloud_names = new System.Collections.Generic.List<string>();
            cloud_names.Add(cloud_name);
            dravalio.web_hamsu.Form1 form_web = new dravalio.web_hamsu.Form1();
            if (form_web.down_file_fromweb(server_dir, ".\\webdown\\", cloud_names, cloud_names, true, "0"))
            {
                try
                {
                    this.re_select_cells(true);
                    this.backup_temp();
                    File.Copy("webdown\\" + mdb_name, mdb_name, true);
                    string gumjung_subj = inicls.IniControl.getIni(".\\webdown\\smm.ini", "gumjung", "subj");
                    inicls.IniControl.setIni(".\\smm.ini", "gumjung", "subj", gumjung_subj);
                    dravalio.schoolmaster.apply_alldata.Form1 apply_form = new dravalio.schoolmaster.apply_alldata.Form1(508);
                    apply_form.ShowDialog();
                    apply_form.Dispose();
                    this.show_popup_message("성공적으로 진도표를 다운받아서 적용하였습니다.   ", kjuclass.Form1.image_selection.Success);
                    // When canedit_gumjung is set, the gumjung settings are reloaded from the
                    // smm.ini updated just above.
                    if (this.canedit_gumjung)
                    {
                        this.load_gumjungini();
                        this.set_gumjung_subj();
                    }
                    if (this.set_ldb_fix(false))
                    {
                        this.reload_from = true;
                        base.Close();
                    }
                    this.load_data();
                    this.jucha_changed = true;
                    this.data_changed = true;
                    this.data_changed_timesave = true;
                    this.set_tonghap_sisu();
                    return;
                }
                catch
                {
                    this.show_popup_message("전과목의 진도표를 내려받아서 적용하는 데 실패했습니다. 창을 닫은 후에 다시 시도해 보세요.", kjuclass.Form1.image_selection.Fail_40);
                    return;
                }
            }
            if (form_web.file_exist(server_dir + cloud_name))
            {
                this.show_popup_message("전과목의 진도표를 내려받는데 실패했습니다.", kjuclass.Form1.image_selection.Fail_40);
                return;
            }
            this.show_popup_message("클라우드에 올라온 전과목의 진도표가 존재하지 않습니다.", kjuclass.Form1.image_selection.Fail_40);
        }
        /// <summary>
        /// Deletes the selected term's class package, the "b_" name, from the cloud after
        /// confirmation and login. It checks first that the file exists.
        /// </summary>
        private void 우리반자료전과목진도표삭제ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string hakgi_name = "1학기";
            if (this.radioButton_hak2.Checked)
            {
                hakgi_name = "2학기";
            }
            string question = string.Concat(new string[]
            {
                "우리반 자료실에 올려진 ",
                hakgi_name,
                " 전과목 진도표를 삭제할까요?"
            });
            kjuclass.Form1 form = new kjuclass.Form1(2, true, question, "예", "아니오", "취소", kjuclass.Form1.poptext_aligion.center)
            {
                kju_margin_x = 20,
                kju_image_view = true,
                kju_image_size = new System.Drawing.Size(40, 40),
                kju_image = kjuclass.Form1.image_selection.select_help_40,
                kju_Parent_location = this.Location,
                kju_Parent_size = this.Size,
                kju_X_move = -10
            };
            DialogResult dialogResult = form.ShowDialog();
            if (dialogResult != DialogResult.Yes)
            {
                if (dialogResult == DialogResult.No)
                {
                    return;
                }
                if (dialogResult == DialogResult.Cancel)
                {
                    return;
                }
            }
            form.Dispose();
            if (!new smhamsu.Class1().loginuserok())
            {
                return;
            }
            string server_dir = inicls.IniControl.getIni(".\\inis.ini", "server", "gong_time");
            string hakgi_prefix = "1학기-";
            if (this.radioButton_hak2.Checked)
            {
                hakgi_prefix = "2학기-";
            }
            string ban = inicls.IniControl.getIni(".\\usd.ini", "login", "aban");
            // This must match the name built by the class upload, or the existence check reports
            // that there is no file.
            string cloud_name = "b_" + hakgi_prefix + this.ayear + "-" + ban;
            System.Collections.Generic.List<string> cloud_names = new System.Collections.Generic.List<string>();
            cloud_names.Add(cloud_name);
            new dravalio.schoolmaster.yeartime_cloudform.form_webserver();
            dravalio.web_hamsu.Form1 form_web = new dravalio.web_hamsu.Form1();
            // The three possible outcomes are deleted, delete failed, and no such file, and each
            // shows its own popup.
            if (form_web.file_exist(server_dir + cloud_name))
            {
                if (form_web.del_file(server_dir, cloud_name))
                {
                    this.show_popup_message("우리반 자료실의 전과목 진도표를 삭제했습니다.", kjuclass.Form1.image_selection.Success);
                    return;
                }
                this.show_popup_message("우리반 자료실의 전과목 진도표를 삭제하는 데 실패했습니다.", kjuclass.Form1.image_selection.Fail_40);
                return;
            }
            else
            {
                this.show_popup_message("우리반 자료실에 전과목 진도표 파일이 없습니다.", kjuclass.Form1.image_selection.Success);
                return;
            }
        }
        /// <summary>
        /// Opens the multi-subject cloud window. It saves pending edits, reads the server file
        /// listing, builds the candidate cloud names for both terms, lets form_webserver act on
        /// them, and reloads when the user confirms. joung is passed unchanged to the
        /// form_webserver constructor.
        /// </summary>
        private void cloudform_open(int joung)
        {
            // Saving first means any upload picked in the window works from the current database
            // contents.
            this.save_cloud();
            string server_dir = inicls.IniControl.getIni(".\\inis.ini", "server", "gong_time");
            // A separate web_hamsu.Form1(1) instance fetches the file listing with the times of
            // the files under server_dir.
            System.Collections.Generic.List<string> web_files = new dravalio.web_hamsu.Form1(1).load_filename_time_from_web(server_dir);
            // A one-element list holding exactly this sentinel string is treated as a failed
            // connection. The method then stops with a notice and does not open the window.
            if (web_files.Count == 1 && web_files[0] == "ロ")
            {
                new kjuclass.Form1(1, true, "※ 클라우드 접속에 실패했습니다. 인터넷 연결을 확인하시고 다시 시도해보세요.", "확 인", "", "", kjuclass.Form1.poptext_aligion.center)
                {
                    kju_image_view = true,
                    kju_image = kjuclass.Form1.image_selection.Fail_40,
                    kju_Parent_location = this.Location,
                    kju_Parent_size = this.Size
                }.ShowDialog();
                return;
            }
            System.Collections.Generic.List<string> cloud_names = new System.Collections.Generic.List<string>();
            // The subject list is the comma-separated subjlong entry of orid.ini for ayear, with
            // "A" and "B" always added at the end.
            string[] subjects = (inicls.IniControl.getIni(".\\orid.ini", "subjlong", this.ayear) + ",A,B").Split(new char[]
            {
                    ','
            });
            // For ayear "1" and "2" the ini entry is ignored and a fixed six-item list is used
            // instead, which also ends with "A" and "B".
            if (this.ayear == "1" || this.ayear == "2")
            {
                subjects = new string[]
                {
                        "국어",
                        "수학",
                        "통합",
                        "창체",
                        "A",
                        "B"
                };
            }
            string ban = inicls.IniControl.getIni(".\\usd.ini", "login", "aban");
            // In jundam mode the names come from ar_subjnamelist_hak1 and ar_subjnamelist_hak2,
            // not from the subject list. Each entry's first two hyphen parts are swapped, the same
            // way the single-subject download builds its name.
            if (this.isjundam)
            {
                for (int i = 0; i < this.ar_subjnamelist_hak1.Count; i++)
                {
                    string[] parts = this.ar_subjnamelist_hak1[i].Split(new char[]
                    {
                            '-'
                    });
                    // For example, "X-5-2" in the first list gives "1학기-5-X". Each entry needs at
                    // least one hyphen, or parts[1] throws.
                    cloud_names.Add("1학기-" + parts[1] + "-" + parts[0]);
                }
                for (int j = 0; j < this.ar_subjnamelist_hak2.Count; j++)
                {
                    string[] parts = this.ar_subjnamelist_hak2[j].Split(new char[]
                    {
                            '-'
                    });
                    cloud_names.Add("2학기-" + parts[1] + "-" + parts[0]);
                }
            }
            else
            {
                // Each subject produces one name for each term. For example, ayear "3" with
                // subjects X, A and B gives six names, from "1학기-3-X" to "2학기-3-B".
                for (int k = 0; k < subjects.Length; k++)
                {
                    string year_subj = this.ayear + "-" + subjects[k];
                    cloud_names.Add("1학기-" + year_subj);
                    cloud_names.Add("2학기-" + year_subj);
                }
            }
            // The names are sorted before they reach form_webserver.
            cloud_names.Sort();
            // The backup and the reload after the window both depend on stok. When it is false,
            // the data is not touched before or after.
            if (this.stok)
            {
                this.re_select_cells(true);
                this.backup_temp();
            }
            dravalio.schoolmaster.yeartime_cloudform.form_webserver form_webserver = new dravalio.schoolmaster.yeartime_cloudform.form_webserver(web_files, cloud_names, joung);
            // Only an OK result leads to the apply dialog and the reload. Any other result just
            // disposes the window.
            if (form_webserver.ShowDialog() == DialogResult.OK)
            {
                form_webserver.Dispose();
                dravalio.schoolmaster.apply_alldata.Form1 form = new dravalio.schoolmaster.apply_alldata.Form1(508);
                form.ShowDialog();
                // When set_ldb_fix(false) returns true, reload_from is set and the form is asked
                // to close, and the reload below still runs.
                if (this.stok)
                {
                    if (this.set_ldb_fix(false))
                    {
                        this.reload_from = true;
                        Close();
                    }
                    if (this.canedit_gumjung)
                    {
                        this.load_gumjungini();
                        this.set_gumjung_subj();
                    }
                    this.load_data();
                    this.set_tonghap_sisu();
                    this.jucha_changed = true;
                    this.data_changed = true;
                    this.data_changed_timesave = true;
                    return;
                }
            }
            else
            {
                form_webserver.Dispose();
            }
        }
        /// <summary>
        /// Public entry point that sets ayear before opening the cloud window, for callers outside
        /// this form's own menus.
        /// </summary>
        public void cloudform_open_call(int joung)
        {
            this.ayear = inicls.IniControl.getIni(".\\usd.ini", "login", "ayear");
            // A stored ayear of "0" switches to jundam mode, and set_jundamsubj runs before
            // cloudform_open, which reads the jundam subject lists in that mode.
            if (this.ayear == "0")
            {
                this.isjundam = true;
                this.set_jundamsubj();
            }
            this.cloudform_open(joung);
        }
        /// <summary>
        /// Writes pending changes to the database and then runs set_chasi, but only if
        /// data_changed, jucha_changed or do_setchasi is set. When none is set, nothing is written.
        /// </summary>
        private void save_cloud()
        {
            if (this.data_changed || this.jucha_changed || this.do_setchasi)
            {
                this.save_db();
                this.set_chasi();
            }
        }
        /// <summary>
        /// Shows a modal one-button message with the given icon, placed relative to this form. It
        /// returns only after the user closes it, and then disposes it.
        /// </summary>
        private void show_popup_message(string aa, kjuclass.Form1.image_selection icon)
        {
            kjuclass.Form1 form = new kjuclass.Form1(1, true, aa, "확 인", "아니오", "취소", kjuclass.Form1.poptext_aligion.center)
            {
                kju_margin_x = 20,
                kju_image_view = true,
                kju_image_size = new System.Drawing.Size(40, 40),
                kju_image = icon,
                kju_Parent_location = this.Location,
                kju_Parent_size = this.Size,
                kju_X_move = -10
            };
            form.ShowDialog();
            form.Dispose();
        }
        /// <summary>
        /// Runs fix_jujaetong_subj_jindo_new for the given term and subject through a
        /// popup_subj_edit(1) instance that is never shown. The wait cursor is displayed for the
        /// duration of the call.
        /// </summary>
        private void apply_jujae_tonghap(string ahakgi, string subj)
        {
            base.Cursor = Cursors.WaitCursor;
            dravalio.schoolmaster.subj_tong.popup_subj_edit popup_subj_edit = new dravalio.schoolmaster.subj_tong.popup_subj_edit(1);
            popup_subj_edit.fix_jujaetong_subj_jindo_new(ahakgi, subj, false);
            popup_subj_edit.Dispose();
            base.Cursor = Cursors.Default;
        }
        /// <summary>
        /// Opens the prt_jujaea print form for ayear. Jundam users get a not-supported message
        /// instead.
        /// </summary>
        private void button_hwp_j_Click(object sender, EventArgs e)
        {
            if (this.isjundam)
            {
                this.show_popup_message("전담교사용은 아직 기능이 지원이 되지 않습니다.", kjuclass.Form1.image_selection.Success);
                return;
            }
            // isvisible becomes true only when unsaved changes were found and saved here, and it
            // is passed as the second constructor argument of the print form.
            bool isvisible = false;
            if (this.data_changed || this.jucha_changed)
            {
                isvisible = true;
                this.label.Focus();
                this.save_db();
                this.set_chasi();
            }
            dravalio.schoolmaster.prt_jujaea.Form1 form = new dravalio.schoolmaster.prt_jujaea.Form1(this.ayear, isvisible, false);
            form.ShowDialog();
            form.Dispose();
        }
        /// <summary>
        /// For the combined subject "통합", the button opens contextMenuStrip8 instead of printing.
        /// The menu is placed 7 pixels right of and 15 pixels above the mouse-up point, relative to
        /// button_print. Every other subject prints at once through dodo_print.
        /// </summary>
        private void button_print_MouseUp(object sender, MouseEventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            if (this.comboBox1.Text == "통합")
            {
                System.Drawing.Point location = new System.Drawing.Point(e.X + 7, e.Y - 15);
                this.contextMenuStrip8.Show(this.button_print, location);
                return;
            }
            this.dodo_print();
        }
        /// <summary>
        /// Saves pending edits so the printout reflects them, then resets the cursor and starts
        /// print_damim_hwctrl.
        /// </summary>
        private void dodo_print()
        {
            // The whole save block depends on data_changed. A pending jucha_changed alone does not
            // trigger a save here.
            if (this.data_changed)
            {
                this.save_db();
                if (this.comboBox1.Text == "통합")
                {
                    if (this.data_changed || this.jucha_changed)
                    {
                        // For the combined subject, the weekly progress is recalculated for the
                        // current term and the subject key "통". apply_alldata.Form1 is used for
                        // this without showing it, and it is disposed right after the call.
                        dravalio.schoolmaster.apply_alldata.Form1 form = new dravalio.schoolmaster.apply_alldata.Form1("1");
                        form.set_jucha_jindo_new_subj(this.get_hakgi(), "통");
                        form.Dispose();
                    }
                }
                this.set_chasi();
            }
            Cursor.Current = Cursors.Default;
            this.print_damim_hwctrl();
        }

        /// <summary>
        /// Builds the print key or keys for the current ayear, term and subject and hands them to a
        /// non-modal simple_hy.Form1. Keys are parts joined and ended by the "レ" separator. The
        /// confirmation from pop_insertok_sj must return OK first.
        /// </summary>
        private void print_damim_hwctrl()
        {
            hmake_hamsu.pop_insertok_sj popup_insertok_sj = new hmake_hamsu.pop_insertok_sj();
            // Cancelling the confirmation returns before the dialog is disposed or anything is
            // printed.
            if (popup_insertok_sj.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            popup_insertok_sj.Dispose();
            // The term is written into the key as "1" or "2".
            string hakgi = "1";
            if (this.radioButton_hak2.Checked)
            {
                hakgi = "2";
            }
            if (this.comboBox1.Text == "통합")
            {
                // With print_basuljul set, the combined subject is printed as three separate
                // subject keys that share the same ayear and term, passed as one list.
                if (this.print_basuljul)
                {
                    System.Collections.Generic.List<string> print_keys = new System.Collections.Generic.List<string>();
                    print_keys.Add(this.ayear + "レ" + hakgi + "レ바생レ");
                    print_keys.Add(this.ayear + "レ" + hakgi + "レ슬생レ");
                    print_keys.Add(this.ayear + "レ" + hakgi + "レ즐생レ");
                    dravalio.schoolmaster.simple_hy.Form1 form = new dravalio.schoolmaster.simple_hy.Form1
                    {
                        Text = "교과지도계획",
                        Pjj_arg_year = this.ayear
                    };
                    form.Show();
                    form.p_sjjindo(print_keys, "");
                    return;
                }
                else
                {
                    // Without print_basuljul, the combined subject prints from one key built on
                    // its own name. For example, ayear "2" in term 1 gives "2レ1レ통합レ".
                    System.Collections.Generic.List<string> print_keys = new System.Collections.Generic.List<string>();
                    print_keys.Add(this.ayear + "レ" + hakgi + "レ통합レ");
                    dravalio.schoolmaster.simple_hy.Form1 form2 = new dravalio.schoolmaster.simple_hy.Form1
                    {
                        Text = "통합교과지도계획",
                        Pjj_arg_year = this.ayear
                    };
                    form2.Show();
                    form2.p_sjjindo(print_keys, "");
                    return;
                }
            }
            // For example, ayear "3", term 2 and subject "X" give "3レ2レXレ".
            string print_key = this.ayear + "レ" + hakgi + "レ" + this.comboBox1.Text + "レ";
            // In jundam mode the year part is "0", which matches the ayear value that
            // cloudform_open_call reads as jundam mode.
            if (this.isjundam)
            {
                print_key = "0レ" + hakgi + "レ" + this.comboBox1.Text + "レ";
            }
            dravalio.schoolmaster.simple_hy.Form1 form3 = new dravalio.schoolmaster.simple_hy.Form1
            {
                Text = "교과지도계획",
                Pjj_arg_year = this.ayear
            };
            // The form is shown without blocking before p_sjjindo is called, so this method
            // returns while the print form stays open. The single-key call uses the string
            // overload, unlike the list used for the combined subject.
            form3.Show();
            form3.p_sjjindo(print_key, "");
        }
        private void 양식1ToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }
        private void 양식2날짜별ToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Creates the excel folder under the working directory if it is missing. make_excel_jundam
        /// runs only in jundam mode.
        /// </summary>
        private void button_excel_Click(object sender, EventArgs e)
        {
            if (!Directory.Exists("excel"))
            {
                Directory.CreateDirectory("excel");
            }
            if (this.isjundam)
            {
                this.make_excel_jundam();
            }
        }
    }
}
