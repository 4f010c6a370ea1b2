/*
 * Moves one teacher's school data between the working folder, the user folder named by usd.ini
 * login/user, password-protected archives picked in file dialogs, and class folders on the cloud
 * server. Loads extract into a scratch folder such as bin, check or rewrite the identity keys in
 * its usd.ini, then copy files or merge Access tables through OleDb. Cloud backups use a manual
 * slot b_<class>, an automatic slot b_<class>_a, dated ba_ copies pruned after upload, and a
 * mac_<class> time marker read at login. Dialog methods restore Environment.CurrentDirectory in
 * finally, and setsize chooses popups over MessageBox.
 */
namespace dravalio.schoolmaster.db_out_in
{
    /// <summary>
    /// The constructors come in two groups. The ones without an int call InitializeComponent and
    /// build four buttons. The int-taking ones build no controls and serve as a helper object;
    /// cloud_sisuhak_form.Form2 creates one with new Form1(1).
    /// </summary>
    public class Form1 : System.Windows.Forms.Form
    {

        [System.Runtime.InteropServices.DllImport("wininet.dll")]
        private static extern bool InternetGetConnectedState(out int Description, int ReservedValue);

        /// <summary>
        /// Called only by ghm_mouse_event, which sends a key press and release through it while
        /// fixhangul64 is on.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        private static extern uint keybd_event(byte bVk, byte bScan, int dwFlags, int dwExtraInfo);

        /// <summary>
        /// Password for local data archives: the .smbd, .smsm and .smst files this class writes and
        /// reads, and the local .asmst backups.
        /// </summary>
        private const string data_zip_password = "DATA_ZIP_PASSWORD";
        /// <summary>
        /// Password for the archives exchanged with the cloud server: class backups, mybackup and
        /// downloaded class files. It is internal so other classes in the assembly can open the
        /// same archives.
        /// </summary>
        internal const string cloud_zip_password = "CLOUD_ZIP_PASSWORD";
        /// <summary>
        /// Replaces the amho argument "a" in save_db_to_file and load_db_from_file, so callers can
        /// request the shared password without knowing it.
        /// </summary>
        private const string shared_zip_password = "SHARED_ZIP_PASSWORD";

        /// <summary>
        /// Parent position and size handed to each popup so it can place itself relative to the
        /// caller. Form1() and Form1(int) leave both at their defaults.
        /// </summary>
        private System.Drawing.Point pr_point;
        private System.Drawing.Size pr_size;
        /// <summary>
        /// Set to true only by the position-taking constructors. From then on, results go through
        /// show_popup_message instead of MessageBox.Show.
        /// </summary>
        private bool setsize = false;  

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Default file name offered by savefile_progressbar_zip, out_user_db_subjmal and
        /// out_user_total_subj. It stays empty unless a caller sets Ee_save_filename first.
        /// </summary>
        string ee_save_filename = "";
        public string Ee_save_filename { set { ee_save_filename = value; } }

        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Button button3;
        private System.Windows.Forms.Button button4;

        /// <summary>
        /// Raised when a save-dialog method starts and lowered in its finally block.
        /// ghm_mouse_event does nothing while it is false, so the hook only acts inside those
        /// calls.
        /// </summary>
        private bool fixhangul64 = false;

        /// <summary>
        /// Save methods subscribe ghm_mouse_event and call hook only when is_mouse_hooking is
        /// false, and they call unhook in finally.
        /// </summary>
        global_mouse_hook.globalMouseHook gmh = new global_mouse_hook.globalMouseHook();

        public Form1()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Stores the caller's rectangle for popups and turns on setsize. The form's own Location
        /// is left unchanged, unlike the four-argument constructor.
        /// </summary>
        public Form1(System.Drawing.Point p_location, System.Drawing.Size p_size)
        {
            InitializeComponent();
            this.pr_point = p_location;
            this.pr_size = p_size;
            setsize = true;

        }

        /// <summary>
        /// Builds no controls; anyok only selects this overload. Methods that use pr_point and
        /// pr_size then pass their default values.
        /// </summary>
        public Form1(int anyok)
        {
        }

        /// <summary>
        /// Also moves and resizes this form to the given rectangle before turning on popups.
        /// </summary>
        public Form1(int anyok, System.Drawing.Point p_location, System.Drawing.Size p_size)
        {
            this.Location = this.pr_point = p_location;
            this.Size = this.pr_size = p_size;
            setsize = true;
        }

        /// <summary>
        /// Button 불러오기: the full data load with year and user checks.
        /// </summary>
        private void button1_Click(object sender, System.EventArgs e)
        {

            load_user_db_progressbar();
        }

        /// <summary>
        /// Button 저장하기: saves the user folder as an .smbd archive.
        /// </summary>
        private void button2_Click(object sender, System.EventArgs e)
        {
            out_user_db_progressbar();
        }

        /// <summary>
        /// Loads an .smbd, .asmst, .asmbd or .smst archive, or hands an .smdy file to
        /// Form_savefile_yangsic. The archive goes into a fresh bin folder, and its usd.ini must
        /// carry this install's school year. Another user's data must pass the checks below and a
        /// confirmation; the loaded usd.ini is then rewritten to the current login. An .smst
        /// archive loads only bname.mdb; other types continue in pop_selectdb with the flags
        /// gathered here.
        /// </summary>
        public void load_user_db_progressbar()
        {
            // The current usd.ini is kept in temp so it can be put back at the end if another
            // user's data was loaded.
            if (!System.IO.Directory.Exists("temp")) { System.IO.Directory.CreateDirectory("temp"); }
            System.IO.File.Copy("usd.ini", "temp/usd.ini", true);
            // This install's school year. The archive's login/yundo must equal it, which is
            // checked after extraction.
            string ayear = inicls.IniControl.getIni(".\\inis.ini", "ayear", "ayear");
            // Current login values, read before anything changes usd.ini. They are written into
            // the loaded usd.ini if the user accepts another user's data.
            string orginayear = inicls.IniControl.getIni(".\\usd.ini", "login", "ayear");
            string orginjiyuk = inicls.IniControl.getIni(".\\usd.ini", "login", "jiyuk");
            string orginahak = inicls.IniControl.getIni(".\\usd.ini", "login", "ahak");
            string originaban = inicls.IniControl.getIni(".\\usd.ini", "login", "aban");
            string orginaname = inicls.IniControl.getIni(".\\usd.ini", "login", "aname");
            string orginreg = inicls.IniControl.getIni(".\\usd.ini", "setting", "reg");
            bool am_is_diff_user = false;
            // Saved so finally can restore it, because the open dialog may change the process
            // directory.
            string current_dir = System.Environment.CurrentDirectory;
            try
            {
                string curentuser = inicls.IniControl.getIni(".\\usd.ini", "login", "user");
                // The current user's folder, passed to pop_selectdb as Userdir.
                string chdrusd = System.IO.Directory.GetCurrentDirectory() + "\\" + curentuser;
                // Extraction target. It is emptied and refilled on every load, so it holds only
                // the chosen archive's files.
                string bindir = System.IO.Directory.GetCurrentDirectory() + "/bin";
                string tempdir = System.IO.Directory.GetCurrentDirectory() + "\\temp";

                System.Windows.Forms.OpenFileDialog ofile = new System.Windows.Forms.OpenFileDialog();

                ofile.Filter = "*.smbd;*.asmst;*.asmbd;*.smdy;*.smst|*.smbd;*.asmst;*.asmbd;*.smdy;*.smst";
                ofile.Title = "스쿨마스터 파일 불러오기";

                if (ofile.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    string tobackup_file = ofile.FileName;

                    // .smdy files are not extracted here; Form_savefile_yangsic opens them itself
                    // in open mode.
                    if (System.IO.Path.GetExtension(tobackup_file) == ".smdy")
                    {
                        dravalio.schoolmaster.hmake_hamsu.Form_savefile_yangsic fs = new hmake_hamsu.Form_savefile_yangsic();
                        fs.Openfilemode = true;
                        fs.Openfilename = tobackup_file;
                        fs.ShowDialog();
                        fs.Dispose();
                    }
                    else
                    {
                        bool chemjung_same_year_diff = false;

                        try
                        {
                            // Deleting bin first keeps files from an earlier load out of this one.
                            // Deleting a missing folder throws, and that error is ignored.
                            System.IO.Directory.Delete(bindir, true);
                        }
                        catch
                        {
                        }

                        System.IO.Directory.CreateDirectory(bindir);

                        dravalio.kju_zip_class.Form_progressbar fpro = new dravalio.kju_zip_class.Form_progressbar(tobackup_file, bindir, data_zip_password, "데이터를 불러오고 있습니다.");
                        fpro.ShowDialog();

                        if (fpro.Zipok)
                        {
                            string bayear = inicls.IniControl.getIni(bindir + "\\usd.ini", "login", "ayear");
                            // A year mismatch ends the load at once, before any identity check.
                            if (inicls.IniControl.getIni(bindir + "\\usd.ini", "login", "yundo") != ayear)
                            {
                                show_popup_message("불러오려는 자료의 학년도가 지금 학년도와 일치하지 않아서 자료를 불러올 수 없습니다!", kjuclass.Form1.image_selection.완료알림X_알림_이미지);
                                return;
                            }

                            bool notsame_year = false;
                            string buser = inicls.IniControl.getIni(bindir + "\\usd.ini", "login", "user");
                            string baname = inicls.IniControl.getIni(bindir + "\\usd.ini", "login", "aname");
                            bool iis_meadmin_db = false;
                            // Data saved under the name 교육과정담당자 is flagged to pop_selectdb as the
                            // administrator's data.
                            if (baname == "교육과정담당자") { iis_meadmin_db = true; }


                            // Both comparisons always run (non-short-circuit |). A different user
                            // key or a different name marks the data as another user's.
                            if (curentuser != buser | orginaname != baname)
                            {
                                am_is_diff_user = true;
                                // When the school years differ, the load is refused if the current
                                // login has year "0", or if the archive has year "0" and was not
                                // saved as 교육과정담당자. Any other pair, such as current 3 and archive
                                // 5, sets chemjung_same_year_diff and goes on to the confirmation.
                                if (bayear != orginayear)
                                {
                                    if (orginayear == "0" | (bayear == "0" && baname != "교육과정담당자"))
                                    {
                                        if (!setsize)
                                        { System.Windows.Forms.MessageBox.Show("다른 사용자의 자료는 불러올 수 없습니다."); }
                                        else
                                        { show_popup_message("다른 사용자의 자료는 불러올 수 없습니다.", kjuclass.Form1.image_selection.완료알림X_알림_이미지); }
                                        return;
                                    }
                                    chemjung_same_year_diff = true;
                                }
                                // Reached only when the years are equal. In that case, year "0"
                                // data from another user loads only when both the current name and
                                // the archive's name are 교육과정담당자.
                                if (!chemjung_same_year_diff)
                                {
                                    if (bayear != orginayear)
                                    {
                                        notsame_year = true;
                                        if (!setsize)
                                        { System.Windows.Forms.MessageBox.Show("다른 학년의 자료는 불러올 수 없습니다."); }
                                        else
                                        { show_popup_message("다른 학년의 자료는 불러올 수 없습니다.", kjuclass.Form1.image_selection.완료알림X_알림_이미지); }
                                        return;
                                    }
                                    else
                                    {
                                        if (bayear == "0")
                                        {
                                            if (orginaname != "교육과정담당자" | baname != "교육과정담당자")
                                            {
                                                if (!setsize)
                                                { System.Windows.Forms.MessageBox.Show("다른 사용자의 자료는 불러올 수 없습니다."); }
                                                else
                                                { show_popup_message("다른 사용자의 자료는 불러올 수 없습니다.", kjuclass.Form1.image_selection.완료알림X_알림_이미지); }
                                                return;
                                            }
                                        }

                                    }
                                }



                                string bbjiyuk = inicls.IniControl.getIni(bindir + "\\usd.ini", "login", "jiyuk");
                                string bbahak = inicls.IniControl.getIni(bindir + "\\usd.ini", "login", "ahak");
                                string bbaban = inicls.IniControl.getIni(bindir + "\\usd.ini", "login", "aban");

                                // Built from the archive's own region, school, year and class so
                                // the user sees whose data it is. With year "0", the class field
                                // is shown as a teacher's name instead.
                                string message = "불러오려는 자료는 " + bbjiyuk + " " + bbahak + "초등학교 " + bayear + "학년 " + bbaban + "반 자료입니다.\r\n사용자 정보가 달라도 자료를 불러오겠습니까?";

                                if (bayear == "0")
                                { message = "불러오려는 자료는 " + bbjiyuk + " " + bbahak + "초등학교 " + bbaban + "선생님 자료입니다.\r\n사용자 정보가 달라도 자료를 불러오겠습니까?"; }

                                // Yes (불러오기) writes the current region, school, class, name, user
                                // and year into the extracted usd.ini, so the data is filed under
                                // the current login. No ends the load with nothing copied.
                                kjuclass.Form1 ff = new kjuclass.Form1(2, true, message, "불러오기", "취 소", "취소", kjuclass.Form1.poptext_aligion.가운데);
                                ff.kju_margin_x = 20; ff.kju_image_view = true; ff.kju_image_size = new System.Drawing.Size(40, 40); ff.kju_button_width = 120;
                                ff.kju_image = kjuclass.Form1.image_selection.완료알림X_알림_이미지; ff.kju_Parent_location = this.pr_point; ff.kju_Parent_size = this.pr_size; ff.kju_X_move = -10;
                                ff.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
                                System.Windows.Forms.DialogResult sfd = ff.ShowDialog();
                                if (sfd == System.Windows.Forms.DialogResult.Yes)
                                {
                                    inicls.IniControl.setIni(bindir + "\\usd.ini", "login", "jiyuk", orginjiyuk);
                                    inicls.IniControl.setIni(bindir + "\\usd.ini", "login", "ahak", orginahak);
                                    inicls.IniControl.setIni(bindir + "\\usd.ini", "login", "aban", originaban);
                                    inicls.IniControl.setIni(bindir + "\\usd.ini", "login", "aname", orginaname);
                                    inicls.IniControl.setIni(bindir + "\\usd.ini", "login", "user", curentuser);
                                    inicls.IniControl.setIni(bindir + "\\usd.ini", "login", "ayear", orginayear);

                                    ff.Dispose();
                                }
                                else if (sfd == System.Windows.Forms.DialogResult.No)
                                {
                                    ff.Dispose();
                                    return;
                                }
                            }



                            // The registration setting always comes from the current install,
                            // whoever saved the archive.
                            inicls.IniControl.setIni(bindir + "\\usd.ini", "setting", "reg", orginreg);
                            // Resets the directory that the dialog and extraction may have
                            // changed, before the relative copies below.
                            System.Environment.CurrentDirectory = current_dir;

                            // An .smst archive carries only scores: bname.mdb is copied to the
                            // working folder and the user folder, and pop_selectdb is skipped.
                            if (System.IO.Path.GetExtension(tobackup_file) == ".smst")
                            {
                                System.IO.File.Copy(bindir + "/bname.mdb", "bname.mdb", true);
                                System.IO.File.Copy(bindir + "/bname.mdb", curentuser + "/bname.mdb", true);

                                if (!setsize)
                                { System.Windows.Forms.MessageBox.Show(" 성적 파일을 불러왔습니다. "); }
                                else
                                { show_popup_message("성적 파일을 불러왔습니다.", kjuclass.Form1.image_selection.완료_알림_이미지); }

                            }
                            else
                            {
                                // pop_selectdb receives bindir and the flags gathered above and
                                // carries out the rest of the load.
                                pop_selectdb p12 = new pop_selectdb(bindir, this.pr_point, this.pr_size);
                                p12.Isadmin_db = iis_meadmin_db;
                                p12.Notsame_year = notsame_year;
                                p12.Different_user = am_is_diff_user;
                                p12.Userdir = chdrusd;
                                p12.Ee_different_year = chemjung_same_year_diff;
                                p12.ShowDialog();
                            }

                            // Restores the usd.ini saved in temp, so loading another user's data
                            // leaves the current login in the working folder.
                            if (am_is_diff_user) { System.IO.File.Copy("temp/usd.ini", "usd.ini", true); }

                        }
                        else
                        {
                            if (!setsize) { System.Windows.Forms.MessageBox.Show(" 파일을 불러오는데 실패했습니다! "); }
                            else
                            { show_popup_message("파일을 불러오는데 실패했습니다!", kjuclass.Form1.image_selection.완료취소X_알림_이미지); }

                        }

                        fpro.Dispose();
                    }
                }
                ofile.Dispose();
            }
            catch
            {
                if (!setsize)
                { System.Windows.Forms.MessageBox.Show(" 파일을 불러오는데 실패했습니다! "); }
                else
                { show_popup_message("파일을 불러오는데 실패했습니다!", kjuclass.Form1.image_selection.완료취소X_알림_이미지); }
            }
            finally
            {
                System.Environment.CurrentDirectory = current_dir;
            }

        }

        /// <summary>
        /// Resets data from the user's archive .\inidb\&lt;user&gt;. It is extracted twice, first
        /// into the working folder and then into the user folder, and a failed pass stops with a
        /// message before the next one.
        /// </summary>
        public void load_user_inidb_progressbar()
        {
            string curentuser = inicls.IniControl.getIni(".\\usd.ini", "login", "user");

            string orgfile = ".\\inidb\\" + curentuser;

            dravalio.kju_zip_class.Form_progressbar fpro = new dravalio.kju_zip_class.Form_progressbar(orgfile, ".\\", "0", "데이터를 초기화하고 있습니다.");
            fpro.ShowDialog();

            if (!fpro.Zipok) { show_popup_message(" 파일을 초기화하는 데 실패했습니다!", kjuclass.Form1.image_selection.완료취소X_알림_이미지); return; }

            fpro = new dravalio.kju_zip_class.Form_progressbar(orgfile, curentuser, "0", "데이터를 초기화하고 있습니다.");
            fpro.ShowDialog();


            if (!fpro.Zipok) { show_popup_message(" 파일을 초기화 하는 데 실패했습니다!", kjuclass.Form1.image_selection.완료취소X_알림_이미지); return; }


            show_popup_message(" 데이터 파일을 초기화했으며 초기화된 데이터를 적용시키겠습니다.", kjuclass.Form1.image_selection.완료_알림_이미지);
            fpro.Dispose();
        }

        /// <summary>
        /// Extracts an .smbd archive straight into the user folder and copies every file from there
        /// into the working folder, skipping the year and user checks of load_user_db_progressbar.
        /// </summary>
        public void load_user_db_progressbar_no_compare()
        {
            string current_dir = System.Environment.CurrentDirectory;
            string to_dir = System.IO.Directory.GetCurrentDirectory() + "/";
            string curentuser = inicls.IniControl.getIni(".\\usd.ini", "login", "user");
            string chdrusd = System.IO.Directory.GetCurrentDirectory() + "/" + curentuser;
            try
            {
                System.Windows.Forms.OpenFileDialog ofile = new System.Windows.Forms.OpenFileDialog();
                ofile.Filter = "*.smbd|*.smbd";
                ofile.Title = "스쿨마스터 파일 불러오기";
                if (ofile.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    dravalio.kju_zip_class.Form_progressbar fpro = new dravalio.kju_zip_class.Form_progressbar(ofile.FileName, chdrusd, data_zip_password, "데이터를 불러오고 있습니다.");
                    fpro.ShowDialog();

                    if (fpro.Zipok)
                    {
                        // Top-level files only; each one overwrites the same-named file in the
                        // working folder.
                        foreach (string a in System.IO.Directory.GetFiles(chdrusd))
                        {
                            System.IO.File.Copy(a, to_dir + System.IO.Path.GetFileName(a), true);
                        }
                        System.Windows.Forms.MessageBox.Show(" 파일을 불러오는 데 성공했습니다. ");
                    }
                    else
                    {
                        System.Windows.Forms.MessageBox.Show(" 파일을 불러오는 데 실패했습니다! ");
                    }

                    fpro.Dispose();
                }
                ofile.Dispose();
            }
            catch
            {
                System.Windows.Forms.MessageBox.Show(" 파일을 불러오는 데 실패했습니다! ");
            }
            finally
            {
                System.Environment.CurrentDirectory = current_dir;
            }
        }

        /// <summary>
        /// Saves the user's data as an .smbd archive. copy_userdir in arrange_ending.Form1 first
        /// copies the working *.mdb files and usd.ini into the user folder, so the archive holds
        /// the latest working data.
        /// </summary>
        public void out_user_db_progressbar()
        {
            string curent_dir = System.Environment.CurrentDirectory;
            fixhangul64 = true;
            // The save dialog runs with fixhangul64 raised and the global mouse hook active;
            // finally undoes both.
            if (this.gmh.is_mouse_hooking == false) { this.gmh.ButtonDown += new System.Windows.Forms.MouseEventHandler(this.ghm_mouse_event); this.gmh.hook(); }

            try
            {

                string username = inicls.IniControl.getIni(".\\usd.ini", "login", "user");

                dravalio.schoolmaster.arrange_ending.Form1 ff = new dravalio.schoolmaster.arrange_ending.Form1(1, username);
                ff.copy_userdir();


                // Directory.GetFiles on a relative folder returns relative paths such as
                // user\file. Each gets the current directory prefixed below, so the zip receives
                // absolute paths.
                string[] strarr = System.IO.Directory.GetFiles(username);
                System.Collections.Generic.List<string> tt_ = new System.Collections.Generic.List<string>(strarr.Length);

                string current_dir2 = System.IO.Directory.GetCurrentDirectory() + "\\";
                for (int i = 0; i < strarr.Length; i++)
                {
                    // Any path containing busd.ams is left out of the archive.
                    if (strarr[i].Contains("busd.ams")) { continue; }
                    tt_.Add(current_dir2 + strarr[i]);
                }

                string[] needarr = new string[tt_.Count];
                tt_.CopyTo(needarr);

                string ayear = inicls.IniControl.getIni(".\\inis.ini", "ayear", "ayear");
                System.DateTime sysdate1 = System.DateTime.Now;
                // The default name joins the first three '_' parts of the user key, the year and
                // the day. User A_B_C, year 2, month 11 and day 7 give ABC_v2_11월7일. A user key
                // with fewer than three parts throws and ends in the failure message.
                string[] strr = username.Split(new char[] { '_' });
                string dayss = sysdate1.Month.ToString() + "월" + sysdate1.Day.ToString() + "일";

                string db_save_nae = strr[0] + strr[1] + strr[2] + "_v" + ayear + "_" + dayss;

                System.Windows.Forms.SaveFileDialog ofile = new System.Windows.Forms.SaveFileDialog();
                ofile.Title = "스쿨마스터 자료 파일로 저장하기";
                ofile.Filter = "*.smbd|*.smbd";
                ofile.FileName = db_save_nae;
                if (ofile.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {

                    // Zips needarr into the chosen file with the data password; Zipok decides
                    // which message appears.
                    dravalio.kju_zip_class.Form_progressbar fpro = new dravalio.kju_zip_class.Form_progressbar(needarr, ofile.FileName, data_zip_password, "데이터를 저장하고 있습니다.");
                    fpro.ShowDialog();

                    if (fpro.Zipok)
                    {
                        if (!setsize)
                        { System.Windows.Forms.MessageBox.Show(" 저장을 완료했습니다. "); }
                        else
                        { show_popup_message("저장을 완료했습니다.", kjuclass.Form1.image_selection.완료_알림_이미지); }
                    }
                    else
                    {
                        if (!setsize)
                        { System.Windows.Forms.MessageBox.Show("자료를 저장하는 데 실패했습니다."); }
                        else
                        { show_popup_message("자료를 저장하는 데 실패했습니다!", kjuclass.Form1.image_selection.완료취소X_알림_이미지); }
                    }
                    fpro.Dispose();
                }
                ofile.Dispose();
            }
            catch
            {
                if (!setsize)
                { System.Windows.Forms.MessageBox.Show(" 자료를 저장하는 데 실패했습니다! "); }
                else
                { show_popup_message("자료를 저장하는 데 실패했습니다!", kjuclass.Form1.image_selection.완료취소X_알림_이미지); }
            }
            finally
            {
                System.Environment.CurrentDirectory = curent_dir;
                fixhangul64 = false;
                gmh.unhook();
            }
        }

        /// <summary>
        /// Checks an archive before use. It is extracted into a fresh bin2, and for each *.mdb name
        /// in the current user folder the same-named file in bin2 must pass is_ok_mdb_fixsung. A
        /// failed extraction or any failing database returns false.
        /// </summary>
        private bool test_db_ok(string ff)
        {
            // bin2 is kept apart from bin, so a check does not disturb files that a load has
            // placed in bin.
            string userdir = "bin2";
            try
            {
                System.IO.Directory.Delete(userdir, true);
            }
            catch
            {
            }
            System.IO.Directory.CreateDirectory(userdir);

            dravalio.kju_zip_class.Form_progressbar fpro = new dravalio.kju_zip_class.Form_progressbar(ff, userdir, data_zip_password, "데이터를 점검하고 있습니다.");
            fpro.ShowDialog();

            if (fpro.Zipok)
            {
                yeti.schoolmaster.login_com.popup2 pp0 = new yeti.schoolmaster.login_com.popup2(1);

                // The names to check come from the user folder, not from bin2.
                string[] mdbss = System.IO.Directory.GetFiles(inicls.IniControl.getIni(".\\usd.ini", "login", "user"), "*.mdb", System.IO.SearchOption.TopDirectoryOnly);

                foreach (string qq in mdbss)
                {
                    string onlyf = System.IO.Path.GetFileName(qq);
                    if (!pp0.is_ok_mdb_fixsung(userdir + "\\" + onlyf))
                    { return false; }
                }

            }
            else
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Wraps a single file name in a list for the list overload.
        /// </summary>
        public bool savefile_progressbar_zip(string filename, string fileFilter, string armho, string titleText, bool showmessage)
        {
            System.Collections.Generic.List<string> oo = new System.Collections.Generic.List<string>();
            oo.Add(filename);

            return savefile_progressbar_zip(oo, fileFilter, armho, titleText, showmessage);
        }

        /// <summary>
        /// Zips the named files, given relative to the current directory, into a file the user
        /// picks, using armho as the password. Returns false when zipping fails or throws; a
        /// cancelled dialog returns true. Success is announced only when showmessage is set, but
        /// failure is always shown.
        /// </summary>
        public bool savefile_progressbar_zip(System.Collections.Generic.List<string> filenames, string fileFilter, string armho, string titleText, bool showmessage)
        {
            string curent_dir = System.Environment.CurrentDirectory;
            bool retrun_ok = true;
            fixhangul64 = true;
            if (this.gmh.is_mouse_hooking == false) { this.gmh.ButtonDown += new System.Windows.Forms.MouseEventHandler(this.ghm_mouse_event); this.gmh.hook(); }

            try
            {
                System.Collections.Generic.List<string> tt_ = new System.Collections.Generic.List<string>(filenames.Count);
                // Relative names become absolute, so the zip step does not depend on the directory
                // the dialog leaves behind.
                string current_dir2 = System.IO.Directory.GetCurrentDirectory() + "\\";
                for (int i = 0; i < filenames.Count; i++)
                {
                    tt_.Add(current_dir2 + filenames[i]);
                }
                string[] needarr = new string[tt_.Count];
                tt_.CopyTo(needarr);

                System.Windows.Forms.SaveFileDialog ofile = new System.Windows.Forms.SaveFileDialog();
                ofile.Title = titleText;
                ofile.Filter = fileFilter;
                ofile.FileName = this.ee_save_filename;

                if (ofile.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {

                    dravalio.kju_zip_class.Form_progressbar fpro = new dravalio.kju_zip_class.Form_progressbar(needarr, ofile.FileName, armho, "데이터를 저장하고 있습니다.");
                    fpro.ShowDialog();

                    if (fpro.Zipok)
                    {
                        if (!setsize)
                        { if (showmessage) { System.Windows.Forms.MessageBox.Show(" 저장을 완료했습니다. "); } }
                        else
                        { if (showmessage) { show_popup_message("저장을 완료했습니다.", kjuclass.Form1.image_selection.완료_알림_이미지); } }

                    }
                    else
                    {
                        if (!setsize)
                        { System.Windows.Forms.MessageBox.Show(" 자료를 저장하는 데 실패했습니다! "); retrun_ok = false; }
                        else
                        { show_popup_message("자료를 저장하는 데 실패했습니다!", kjuclass.Form1.image_selection.완료취소X_알림_이미지); retrun_ok = false; }
                    }
                    fpro.Dispose();
                }
                ofile.Dispose();
            }
            catch
            {
                if (!setsize)
                { System.Windows.Forms.MessageBox.Show(" 자료를 저장하는 데 실패했습니다! "); retrun_ok = false; }
                else
                { show_popup_message("자료를 저장하는 데 실패했습니다!", kjuclass.Form1.image_selection.완료취소X_알림_이미지); retrun_ok = false; }
            }
            finally
            {
                System.Environment.CurrentDirectory = curent_dir;
                fixhangul64 = false;
                gmh.unhook();
            }

            return retrun_ok;

        }

        /// <summary>
        /// Extracts a picked archive into the current directory plus des_dir. des_dir is appended
        /// without a separator, so it must start with one (for example \x). Returns false on cancel
        /// or on any exception.
        /// </summary>
        public bool loadfile_progressbar_unzip(string des_dir, string fileFilter, string armho, string titleText, bool showmessage)
        {

            bool retrun_ok = true;
            string curent_dir = System.Environment.CurrentDirectory;

            string userdir = System.IO.Directory.GetCurrentDirectory() + des_dir;

            try
            {
                System.Windows.Forms.OpenFileDialog ofile = new System.Windows.Forms.OpenFileDialog();
                ofile.Filter = fileFilter;
                ofile.Title = titleText;

                if (ofile.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {

                    dravalio.kju_zip_class.kju_zip kiz_24 = new dravalio.kju_zip_class.kju_zip();

                    string ArriveName = armho;

                    // armho is used unchanged as the archive password.
                    kiz_24.unzip_files(ofile.FileName, userdir, ArriveName);

                    if (!setsize)
                    { if (showmessage) { System.Windows.Forms.MessageBox.Show("파일을 불러오는데 성공했습니다."); } }
                    else
                    { if (showmessage) { show_popup_message("파일을 불러오는데 성공했습니다.", kjuclass.Form1.image_selection.완료_알림_이미지); } }

                }
                else
                { retrun_ok = false; }

                ofile.Dispose();
            }
            catch
            {
                if (!setsize)
                {
                    System.Windows.Forms.MessageBox.Show("파일을 불러오는데 실패했습니다. ");
                    retrun_ok = false;
                }
                else
                { show_popup_message("파일을 불러오는데 실패했습니다.", kjuclass.Form1.image_selection.완료취소X_알림_이미지); retrun_ok = false; }
            }
            finally
            {
                System.Environment.CurrentDirectory = curent_dir;
            }

            return retrun_ok;

        }


        /// <summary>
        /// Merges opinion tables from a picked .smsm or .smbd archive into the working
        /// subsammy.mdb. The archive goes into bin. For each user table other than TMPCLP copies
        /// and ttemp, rows of the same table in bin\subsammy.mdb are appended and exact duplicates
        /// removed. With sort_bytable, the table is then rebuilt grouped by sdan.
        /// </summary>
        public void load_user_db_subjmal_sort(bool sort_bytable)
        {
            string curent_dir = System.Environment.CurrentDirectory;
            string bindir = System.IO.Directory.GetCurrentDirectory() + "\\bin";

            try
            {
                System.Windows.Forms.OpenFileDialog ofile = new System.Windows.Forms.OpenFileDialog();

                ofile.Filter = "*.smsm;*.smbd|*.smsm;*.smbd";
                ofile.Title = "스쿨마스터 교과의견 파일 불러오기";

                if (ofile.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    dravalio.kju_zip_class.kju_zip kiz_24 = new dravalio.kju_zip_class.kju_zip();
                    string pewrewr = data_zip_password;

                    kiz_24.unzip_files(ofile.FileName, bindir, pewrewr);

                    System.Collections.Generic.List<string> sdan_list = new System.Collections.Generic.List<string>();

                    System.Data.OleDb.OleDbConnection Conn = new System.Data.OleDb.OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + curent_dir + "\\subsammy.mdb");
                    Conn.Open();

                    System.Collections.Generic.List<string> subj_row_data = new System.Collections.Generic.List<string>(20);

                    // The restriction array is catalog, schema, table name and table type; TABLE
                    // limits the list to user tables. Column 2 of each schema row holds the table
                    // name.
                    System.Data.DataTable userTable = Conn.GetOleDbSchemaTable(System.Data.OleDb.OleDbSchemaGuid.Tables, new object[] { null, null, null, "TABLE" });
                    for (int i = 0; i < userTable.Rows.Count; i++)
                    {

                        subj_row_data.Clear();
                        // Each table has its own try. A table that fails, for example one missing
                        // from the archive, is skipped silently.
                        try
                        {
                            string tname = userTable.Rows[i].ItemArray[2].ToString();
                            if (tname.Contains("TMPCLP") | tname == "ttemp") { continue; }
                            sdan_list.Clear();
                            // Jet's IN 'path' clause reads the same-named table from the extracted
                            // file, so both databases must share table names. Only the five text
                            // columns are copied.
                            System.Data.OleDb.OleDbCommand OleDbCommand100 = new System.Data.OleDb.OleDbCommand("insert into " + tname + " select sdan, snae, snaea, snaeb, snaec  from  " + tname + " in '" + curent_dir + "\\bin\\subsammy.mdb'", Conn);
                            OleDbCommand100.ExecuteNonQuery();


                            // Ordered by sno so the first copy of each row (lowest sno) survives
                            // and later copies are deleted.
                            System.Data.OleDb.OleDbCommand OleDbCommand17 = new System.Data.OleDb.OleDbCommand("Select snaea, snaeb, snaec, sdan, snae, sno From " + tname + " order by sno", Conn);
                            System.Data.OleDb.OleDbDataReader OleDbDataReader17 = OleDbCommand17.ExecuteReader();

                            while (OleDbDataReader17.Read())
                            {
                                string ff1 = OleDbDataReader17[3].ToString();
                                string ff2 = OleDbDataReader17[4].ToString();
                                // The key joins snaea, snaeb, snaec, sdan and snae; rows with
                                // equal keys count as duplicates.
                                string ff = OleDbDataReader17[0].ToString() + OleDbDataReader17[1].ToString() + OleDbDataReader17[2].ToString() + ff1 + ff2;
                                if (!subj_row_data.Contains(ff)) // 행 데이터가 다른 것들만..
                                {
                                    subj_row_data.Add(ff);
                                }
                                else
                                {
                                    System.Data.OleDb.OleDbCommand OleDbCommand1899 = new System.Data.OleDb.OleDbCommand("delete from " + tname + " where sno = " + OleDbDataReader17[5].ToString(), Conn);
                                    OleDbCommand1899.ExecuteNonQuery();
                                }

                                // Collects the distinct sdan values of rows that have both sdan
                                // and snae; these become the groups of the rebuild.
                                if (!sdan_list.Contains(ff1) && ff1 != "" && ff2 != "") { sdan_list.Add(ff1); }
                            }
                            OleDbDataReader17.Close();


                            // The rebuild runs only with at least two groups. The table is copied
                            // to ttemp, emptied, and refilled one group at a time in sorted sdan
                            // order, each group in its old sno order.
                            if (sort_bytable && sdan_list.Count > 1) // 각각의 성취기준에 따라 정렬한다. 
                            {
                                sdan_list.Sort();

                                try
                                {
                                    // A ttemp left by an earlier run is removed first; the error
                                    // when none exists is ignored.
                                    System.Data.OleDb.OleDbCommand OleDbCommand187fff = new System.Data.OleDb.OleDbCommand("drop table ttemp", Conn);
                                    OleDbCommand187fff.ExecuteNonQuery();
                                }
                                catch
                                {
                                }


                                System.Data.OleDb.OleDbCommand OleDbCommand187 = new System.Data.OleDb.OleDbCommand("select * into ttemp from " + tname, Conn);
                                OleDbCommand187.ExecuteNonQuery();

                                System.Data.OleDb.OleDbCommand OleDbCommand997 = new System.Data.OleDb.OleDbCommand("delete from " + tname, Conn);
                                OleDbCommand997.ExecuteNonQuery();


                                for (int j = 0; j < sdan_list.Count; j++)
                                {
                                    // Quotes are doubled for the SQL literal, and the doubled form
                                    // is used both as the filter and as the inserted value.
                                    string sdan = sdan_list[j].Replace("'", "''");
                                    System.Data.OleDb.OleDbCommand OleDbCommand17dd = new System.Data.OleDb.OleDbCommand("Select snae, snaea, snaeb, snaec, sco From ttemp where sdan = '" + sdan + "' order by sno", Conn);
                                    OleDbDataReader17 = OleDbCommand17dd.ExecuteReader();

                                    while (OleDbDataReader17.Read())
                                    {
                                        System.Data.OleDb.OleDbCommand OleDbCommand1899 = new System.Data.OleDb.OleDbCommand("insert into " + tname + "(sdan, snae, snaea, snaeb, snaec, sco) values('" + sdan + "', '" + OleDbDataReader17[0].ToString().Replace("'", "''") + "', '" + OleDbDataReader17[1].ToString().Replace("'", "''") + "', '" + OleDbDataReader17[2].ToString().Replace("'", "''") + "', '" + OleDbDataReader17[3].ToString().Replace("'", "''") + "', " + OleDbDataReader17[4].ToString() + ")", Conn);
                                        OleDbCommand1899.ExecuteNonQuery();
                                    }
                                    OleDbDataReader17.Close();

                                    // A row holding only sco = 0 separates groups, and none
                                    // follows the last group. With groups A and B, the table
                                    // becomes the A rows, one separator, then the B rows.
                                    if (j != (sdan_list.Count - 1))
                                    {
                                        System.Data.OleDb.OleDbCommand OleDbCommand1899 = new System.Data.OleDb.OleDbCommand("insert into " + tname + "(sco) values(0)", Conn);
                                        OleDbCommand1899.ExecuteNonQuery();
                                    }
                                }
                            }

                        }
                        catch
                        {
                        }
                    }
                    // ttemp is dropped once more after all tables are done.
                    try
                    {
                        System.Data.OleDb.OleDbCommand OleDbCommand100 = new System.Data.OleDb.OleDbCommand("drop table ttemp", Conn);
                        OleDbCommand100.ExecuteNonQuery();
                    }
                    catch
                    {
                    }
                    Conn.Close();

                    if (!setsize)
                    { System.Windows.Forms.MessageBox.Show(" 지정한 파일을 불러오는데 성공했습니다. "); }
                    else
                    { show_popup_message("지정한 파일을 불러오는데 성공했습니다.", kjuclass.Form1.image_selection.완료_알림_이미지); }
                }
                ofile.Dispose();
            }
            catch
            {
                if (!setsize)
                { System.Windows.Forms.MessageBox.Show(" 지정한 파일을 불러오는데 실패했습니다. "); }
                else
                { show_popup_message("지정한 파일을 불러오는데 실패했습니다.", kjuclass.Form1.image_selection.완료취소X_알림_이미지); }
            }
            finally
            {
                System.Environment.CurrentDirectory = curent_dir;
            }

        }


        // 표 안에서 단원별로 다시 정렬
        public void user_db_subjmal_sort_by_table(System.Collections.Generic.List<string> subjj)
        {
            // Opens the working subsammy.mdb and runs the connection overload on it.
            System.Data.OleDb.OleDbConnection Conn = new System.Data.OleDb.OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=subsammy.mdb");
            Conn.Open();
            user_db_subjmal_sort_by_table(subjj, Conn);
            Conn.Close();
        }

        // 표 안에서 단원별로 다시 정렬
        public void user_db_subjmal_sort_by_table(System.Collections.Generic.List<string> subjj, System.Data.OleDb.OleDbConnection Conn)
        {
            // Renumbers sp1 in each listed table so rows run in sdan-then-sp1 order, with a blank
            // separator row between sdan groups. Rows whose sdan and four text columns are all
            // empty, such as separators from an earlier run, are deleted first, so repeated runs
            // do not pile them up.
            System.Collections.Generic.List<string> subj_row_data = new System.Collections.Generic.List<string>(); // 단원과 과단원으로 정렬하기 위해
            foreach (string bb in subjj)
            {
                subj_row_data.Clear();

                string tname = bb;
                System.Data.OleDb.OleDbCommand OleDbCommand17 = new System.Data.OleDb.OleDbCommand("Select sdan, sp1, sno, snae, snaea, snaeb, snaec From " + tname, Conn);
                System.Data.OleDb.OleDbDataReader OleDbDataReader17 = OleDbCommand17.ExecuteReader();


                while (OleDbDataReader17.Read())
                {
                    if ((OleDbDataReader17[0].ToString() + OleDbDataReader17[3].ToString() + OleDbDataReader17[4].ToString() + OleDbDataReader17[5].ToString() + OleDbDataReader17[6].ToString()) == "")
                    {
                        System.Data.OleDb.OleDbCommand OleDbCommand1899 = new System.Data.OleDb.OleDbCommand("delete from " + tname + " where sno = " + OleDbDataReader17[2].ToString(), Conn);
                        OleDbCommand1899.ExecuteNonQuery();
                    }
                    else
                    {
                        // The key is sdan レ sp1 レ sno. The separator lets Split recover the parts
                        // after sorting, and the whole string is sorted as text.
                        subj_row_data.Add(OleDbDataReader17[0].ToString() + "レ" + OleDbDataReader17[1].ToString() + "レ" + OleDbDataReader17[2].ToString());
                    }

                }
                OleDbDataReader17.Close();


                subj_row_data.Sort();

                // qq is the next sp1 number, shared by data rows and separators.
                int qq = 0;
                string old = "";
                for (int gg = 0; gg < subj_row_data.Count; gg++)
                {
                    string[] mmm1 = subj_row_data[gg].Split(new char[] { 'レ' });

                    // When sdan changes, a separator row takes the next number before the new
                    // group starts. Rows (A, sno 1), (A, sno 2), (B, sno 3) get 00000 and 00001,
                    // the separator gets 00002, and sno 3 gets 00003.
                    if (mmm1[0] != old && old != "")
                    {
                        System.Data.OleDb.OleDbCommand OleDbCommand18991 = new System.Data.OleDb.OleDbCommand("insert into " + tname + " (sp1) values('" + conv_5num(qq.ToString()) + "')", Conn);
                        OleDbCommand18991.ExecuteNonQuery();
                        qq++;
                    }
                    System.Data.OleDb.OleDbCommand OleDbCommand1899 = new System.Data.OleDb.OleDbCommand("update " + tname + " set sp1 = '" + conv_5num(qq.ToString()) + "' where sno = " + mmm1[2], Conn);
                    OleDbCommand1899.ExecuteNonQuery();
                    old = mmm1[0];

                    qq++;
                }

            }
        }

        /// <summary>
        /// Left-pads a number string to five digits for sp1. "" gives 00000 and "42" gives 00042;
        /// anything longer than five characters becomes 99999.
        /// </summary>
        private string conv_5num(string a)
        {
            if (a == "") { return "00000"; }
            if (a.Length == 1) { return "0000" + a; }
            if (a.Length == 2) { return "000" + a; }
            if (a.Length == 3) { return "00" + a; }
            if (a.Length == 4) { return "0" + a; }
            if (a.Length == 5) { return a; }
            return "99999";
        }

        /// <summary>
        /// Extracts a picked .smsm or .smbd archive into bin, then merges bin\subsammy.mdb through
        /// load_user_db_subjmal_fromdb, which asks which tables to take. An exception shows the
        /// failure message.
        /// </summary>
        public bool load_user_db_subjmal()
        {
            bool return_ok = false;

            string curent_dir = System.Environment.CurrentDirectory;
            string bindir = System.IO.Directory.GetCurrentDirectory() + "\\bin";

            try
            {
                System.Windows.Forms.OpenFileDialog ofile = new System.Windows.Forms.OpenFileDialog();

                ofile.Filter = "*.smsm;*.smbd|*.smsm;*.smbd";
                ofile.Title = "스쿨마스터 교과의견 파일 불러오기";

                if (ofile.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    dravalio.kju_zip_class.kju_zip kiz_24 = new dravalio.kju_zip_class.kju_zip();
                    string pewrewr = data_zip_password;

                    kiz_24.unzip_files(ofile.FileName, bindir, pewrewr);

                    // The source path is relative to curent_dir, which matches how
                    // load_user_db_subjmal_fromdb builds its IN clause.
                    return_ok = load_user_db_subjmal_fromdb(curent_dir, "bin\\subsammy.mdb");


                }
                ofile.Dispose();
                return_ok = true;

            }
            catch
            {
                if (!setsize)
                { System.Windows.Forms.MessageBox.Show(" 지정한 파일을 불러오는데 실패했습니다. "); }
                else
                { show_popup_message("지정한 파일을 불러오는데 실패했습니다.", kjuclass.Form1.image_selection.완료취소X_알림_이미지); }
            }
            finally
            {
                System.Environment.CurrentDirectory = curent_dir;
            }

            return return_ok;
        }

        /// <summary>
        /// Single-source wrapper for the list overload.
        /// </summary>
        public bool load_user_db_subjmal_fromdb(string current_dir, string fromdb)
        {
            System.Collections.Generic.List<string> needdb = new System.Collections.Generic.List<string>();
            needdb.Add(fromdb);
            return load_user_db_subjmal_fromdb(current_dir, needdb);
        }
        /// <summary>
        /// Uses the process's current directory as the base for subsammy.mdb and for the source
        /// paths.
        /// </summary>
        public bool load_user_db_subjmal_fromdb(System.Collections.Generic.List<string> fromdblist)
        {
            string current_dir = System.Environment.CurrentDirectory;
            return this.load_user_db_subjmal_fromdb(current_dir, fromdblist);
        }

        /// <summary>
        /// Merges the tables the user selects from each source database into
        /// current_dir\subsammy.mdb, removing duplicates, then offers to regroup them with
        /// user_db_subjmal_sort_by_table. Returns false if the selection dialog is not confirmed;
        /// otherwise returns true once at least one source has been processed.
        /// </summary>
        public bool load_user_db_subjmal_fromdb(string current_dir, System.Collections.Generic.List<string> fromdblist)
        {
            bool return_ok = false;
            System.Data.OleDb.OleDbConnection Conn = new System.Data.OleDb.OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + current_dir + "\\subsammy.mdb");
            Conn.Open();

            // 우선 어떤 탭을 불러올 것인지를 선택한다. 
            System.Collections.Generic.List<string> tablenamelist_all = new System.Collections.Generic.List<string>(20);
            System.Collections.Generic.List<string> subj_row_data = new System.Collections.Generic.List<string>(20);

            System.Data.DataTable userTable2 = Conn.GetOleDbSchemaTable(System.Data.OleDb.OleDbSchemaGuid.Tables, new object[] { null, null, null, "TABLE" });
            // The choices are the working database's own user tables, minus TMPCLP copies. A
            // source that lacks a chosen table fails inside the per-table try and is skipped.
            for (int i = 0; i < userTable2.Rows.Count; i++)
            {
                string dumystr = userTable2.Rows[i].ItemArray[2].ToString();
                if (!dumystr.Contains("TMPCLP")) { tablenamelist_all.Add(dumystr); }
            }



            System.Collections.Generic.List<string> selected_list = new System.Collections.Generic.List<string>(20);

            pop_select_subj ffww = new pop_select_subj();
            ffww.Subarr = tablenamelist_all;
            if (ffww.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                selected_list = ffww.Subarr_done;
            }
            else
            {
                Conn.Close();
                return false;
            }

            // Sources are merged one after another, with duplicates removed after each, so a row
            // present in several sources is kept once.
            foreach (string q in fromdblist)
            {


                foreach (string mhs in selected_list)
                {
                    subj_row_data.Clear();
                    try
                    {
                        string tname = mhs;

                        System.Data.OleDb.OleDbCommand OleDbCommand100 = new System.Data.OleDb.OleDbCommand("insert into " + tname + " select sdan, snae, snaea, snaeb, snaec  from  " + tname + " in '" + current_dir + "\\" + q + "'", Conn);
                        OleDbCommand100.ExecuteNonQuery();


                        System.Data.OleDb.OleDbCommand OleDbCommand17 = new System.Data.OleDb.OleDbCommand("Select snaea, snaeb, snaec, sdan, snae, sno From " + tname + " order by sno", Conn);
                        System.Data.OleDb.OleDbDataReader OleDbDataReader17 = OleDbCommand17.ExecuteReader();

                        while (OleDbDataReader17.Read())
                        {

                            string ff = OleDbDataReader17[0].ToString() + OleDbDataReader17[1].ToString() + OleDbDataReader17[2].ToString() + OleDbDataReader17[3].ToString() + OleDbDataReader17[4].ToString();
                            if (!subj_row_data.Contains(ff)) // 행 데이터가 다른 것들만..
                            {
                                subj_row_data.Add(ff);
                            }
                            else
                            {
                                System.Data.OleDb.OleDbCommand OleDbCommand1899 = new System.Data.OleDb.OleDbCommand("delete from " + tname + " where sno = " + OleDbDataReader17[5].ToString(), Conn);
                                OleDbCommand1899.ExecuteNonQuery();
                            }

                        }
                        OleDbDataReader17.Close();

                    }
                    catch
                    {
                    }
                }
                return_ok = true;
            }
            // Yes regroups only the tables picked above, reusing the open connection before it is
            // closed.
            kjuclass.Form1 xxx2 = new kjuclass.Form1(2, true, "불러온 자료를 단원(영역)별로 정렬할까요?  ", "예", "아니오", "취소", kjuclass.Form1.poptext_aligion.가운데);
            xxx2.kju_margin_x = 20; xxx2.kju_image_view = true; xxx2.kju_image_size = new System.Drawing.Size(40, 40); xxx2.kju_image = kjuclass.Form1.image_selection.전문_큰_외모티콘_이미지;
            // This popup is positioned from the form's own Location and Size rather than from
            // pr_point and pr_size.
            xxx2.kju_Parent_location = this.Location; xxx2.kju_Parent_size = this.Size; xxx2.kju_X_move = -10;
            System.Windows.Forms.DialogResult xxxxyesno = xxx2.ShowDialog();
            if (xxxxyesno == System.Windows.Forms.DialogResult.Yes)
            {
                this.user_db_subjmal_sort_by_table(selected_list, Conn);
            }
            xxx2.Dispose();
            Conn.Close();

            if (!setsize)
            { System.Windows.Forms.MessageBox.Show("성공적으로 자료를 불러왔습니다."); }
            else
            { show_popup_message("성공적으로 자료를 불러왔습니다.", kjuclass.Form1.image_selection.완료_알림_이미지); }

            return return_ok;
        }

        /// <summary>
        /// The same merge as load_user_db_subjmal_sort without the sorting step: every user table
        /// except TMPCLP copies gets the archive's rows appended and its duplicates removed.
        /// </summary>
        public bool load_user_db_subjmal_old()
        {
            bool return_ok = false;
            string curent_dir = System.Environment.CurrentDirectory;
            string bindir = System.IO.Directory.GetCurrentDirectory() + "\\bin";

            try
            {
                System.Windows.Forms.OpenFileDialog ofile = new System.Windows.Forms.OpenFileDialog();

                ofile.Filter = "*.smsm;*.smbd|*.smsm;*.smbd";
                ofile.Title = "스쿨마스터 교과의견 파일 불러오기";

                if (ofile.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    dravalio.kju_zip_class.kju_zip kiz_24 = new dravalio.kju_zip_class.kju_zip();
                    string pewrewr = data_zip_password;

                    kiz_24.unzip_files(ofile.FileName, bindir, pewrewr);


                    System.Data.OleDb.OleDbConnection Conn = new System.Data.OleDb.OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + curent_dir + "\\subsammy.mdb");
                    Conn.Open();

                    System.Collections.Generic.List<string> subj_row_data = new System.Collections.Generic.List<string>(20);

                    System.Data.DataTable userTable = Conn.GetOleDbSchemaTable(System.Data.OleDb.OleDbSchemaGuid.Tables, new object[] { null, null, null, "TABLE" });
                    for (int i = 0; i < userTable.Rows.Count; i++)
                    {
                        subj_row_data.Clear();
                        try
                        {
                            string dumystr = userTable.Rows[i].ItemArray[2].ToString();
                            if (dumystr.Contains("TMPCLP")) { continue; }
                            System.Data.OleDb.OleDbCommand OleDbCommand100 = new System.Data.OleDb.OleDbCommand("insert into " + dumystr + " select sdan, snae, snaea, snaeb, snaec  from  " + dumystr + " in '" + curent_dir + ".\\bin\\subsammy.mdb'", Conn);
                            OleDbCommand100.ExecuteNonQuery();

                            System.Data.OleDb.OleDbCommand OleDbCommand17 = new System.Data.OleDb.OleDbCommand("Select snaea, snaeb, snaec, sdan, snae, sno From " + dumystr + " order by sno", Conn);
                            System.Data.OleDb.OleDbDataReader OleDbDataReader17 = OleDbCommand17.ExecuteReader();

                            while (OleDbDataReader17.Read())
                            {
                                string ff = OleDbDataReader17[0].ToString() + OleDbDataReader17[1].ToString() + OleDbDataReader17[2].ToString() + OleDbDataReader17[3].ToString() + OleDbDataReader17[4].ToString();
                                if (!subj_row_data.Contains(ff)) // 행 데이터가 다른 것들만..
                                {
                                    subj_row_data.Add(ff);
                                }
                                else
                                {
                                    System.Data.OleDb.OleDbCommand OleDbCommand1899 = new System.Data.OleDb.OleDbCommand("delete from " + dumystr + " where sno = " + OleDbDataReader17[5].ToString(), Conn);
                                    OleDbCommand1899.ExecuteNonQuery();
                                }
                            }
                            OleDbDataReader17.Close();
                        }
                        catch
                        {
                        }
                    }

                    Conn.Close();

                    if (!setsize)
                    { System.Windows.Forms.MessageBox.Show(" 지정한 파일을 불러오는데 성공했습니다. "); }
                    else
                    { show_popup_message("지정한 파일을 불러오는데 성공했습니다.", kjuclass.Form1.image_selection.완료_알림_이미지); }

                    return_ok = true;
                }
                ofile.Dispose();

            }
            catch
            {
                if (!setsize)
                { System.Windows.Forms.MessageBox.Show(" 지정한 파일을 불러오는데 실패했습니다. "); }
                else
                { show_popup_message("지정한 파일을 불러오는데 실패했습니다.", kjuclass.Form1.image_selection.완료취소X_알림_이미지); }
            }
            finally
            {
                System.Environment.CurrentDirectory = curent_dir;
            }

            return return_ok;
        }

        /// <summary>
        /// Zips only the working subsammy.mdb into an .smsm file with the data password.
        /// </summary>
        public void out_user_db_subjmal()
        {
            string curent_dir = System.Environment.CurrentDirectory;
            fixhangul64 = true;
            if (this.gmh.is_mouse_hooking == false) { this.gmh.ButtonDown += new System.Windows.Forms.MouseEventHandler(this.ghm_mouse_event); this.gmh.hook(); }


            string dd12 = System.IO.Directory.GetCurrentDirectory() + "\\subsammy.mdb";
            string[] needarr = { dd12 };

            try
            {
                System.Windows.Forms.SaveFileDialog ofile = new System.Windows.Forms.SaveFileDialog();
                ofile.Title = "스쿨마스터 교과의견 입력자료 파일로 저장하기";
                ofile.Filter = "*.smsm|*.smsm";

                ofile.FileName = this.ee_save_filename;
                if (ofile.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    dravalio.kju_zip_class.kju_zip kiz_24 = new dravalio.kju_zip_class.kju_zip();
                    string pewrewr = data_zip_password;

                    kiz_24.zip_files(needarr, ofile.FileName, pewrewr);

                    if (!setsize)
                    { System.Windows.Forms.MessageBox.Show(" 선택한 파일로 저장을 완료했습니다. "); }
                    else
                    { show_popup_message("선택한 파일로 저장을 완료했습니다.", kjuclass.Form1.image_selection.완료_알림_이미지); }
                }
                ofile.Dispose();

            }
            catch
            {
                if (!setsize)
                { System.Windows.Forms.MessageBox.Show(" 선택한 파일로 저장하는 데 실패했습니다. "); }
                else
                { show_popup_message("선택한 파일로 저장하는 데 실패했습니다.", kjuclass.Form1.image_selection.완료_알림_이미지); }
            }
            finally
            {
                System.Environment.CurrentDirectory = curent_dir;
                fixhangul64 = false;
                gmh.unhook();
            }
        }

        /// <summary>
        /// Same load with messages turned on.
        /// </summary>
        public bool load_user_total_subj(string ban_nae, string ahakk)
        {
            return load_user_total_subj(ban_nae, ahakk, true);
        }

        // ahakk -> 1 2의 학기 문자
        public bool load_user_total_subj(string ban_nae, string ahakk, bool showmessage)
        {
            // Copies one semester's opinions (ahakk "1" or "2") from a picked .smst or .smbd
            // archive into the working bname.mdb. ban_nae is a comma-separated list of
            // year-class_column entries; a trailing j means the targets are per-class tables
            // rather than the single ban table. Only entries that the archive's own list also
            // names are copied.
            bool return_ok = true;
            string curent_dir = System.Environment.CurrentDirectory;
            string bindir = System.IO.Directory.GetCurrentDirectory() + "\\bin";

            try
            {
                System.Windows.Forms.OpenFileDialog ofile = new System.Windows.Forms.OpenFileDialog();

                ofile.Filter = "*.smst;*.smbd|*.smst;*.smbd";
                ofile.Title = "스쿨마스터 교과-종합의견 파일 불러오기";


                if (ofile.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    dravalio.kju_zip_class.kju_zip kiz_24 = new dravalio.kju_zip_class.kju_zip();
                    string pewrewr = data_zip_password;

                    kiz_24.unzip_files(ofile.FileName, bindir, pewrewr);

                    // mdb_de_amho2 runs on bin before any database there is opened.
                    yeti.schoolmaster.login_com.popup2 tyre = new yeti.schoolmaster.login_com.popup2(1);
                    tyre.mdb_de_amho2(bindir);
                    tyre.Dispose();


                    bool same_ban = true;
                    bool same_grade = true;
                    string selected_table_list = "";
                    string orgy_ayear = inicls.IniControl.getIni(bindir + "\\usd.ini", "login", "ayear");
                    string orgy_aban = inicls.IniControl.getIni(bindir + "\\usd.ini", "login", "aban");

                    // An archive saved with year "0" takes its list from bin\jundam.mdb. Each row
                    // ticked for this semester gives an entry such as 3-2_국어1 (jyear 3, jban 2,
                    // subject, semester), with 동아리 shortened to 동아 by fix_subj_jdd. same_grade
                    // becomes false, so reads use per-class tables.
                    if (orgy_ayear == "0")
                    {
                        same_grade = false;
                        System.Data.OleDb.OleDbConnection Conn = new System.Data.OleDb.OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + bindir + "\\jundam.mdb");
                        Conn.Open();
                        string hakgi_column = "hakgi1";
                        if (ahakk == "2") { hakgi_column = "hakgi2"; }
                        // Semester 2 reads hakgi2; a row counts when that column holds '1'.
                        System.Data.OleDb.OleDbCommand OleDbCommand = new System.Data.OleDb.OleDbCommand("Select jyear, jban, jsubj From jundam Where " + hakgi_column + " = '1'", Conn);
                        System.Data.OleDb.OleDbDataReader OleDbDataReader = OleDbCommand.ExecuteReader();

                        while (OleDbDataReader.Read())
                        {
                            selected_table_list = selected_table_list + OleDbDataReader[0].ToString() + "-" + OleDbDataReader[1].ToString() + "_" + fix_subj_jdd(OleDbDataReader[2].ToString()) + ahakk + ",";
                        }

                        OleDbDataReader.Close();
                        Conn.Close();
                    }
                    else
                    {
                        // Otherwise the list comes from orid.ini subjlong for the archive's year,
                        // plus 종합 and 진로, plus 통합 for years 1 and 2, plus A and B. Year 3, class
                        // 2, subjlong 국어,수학 and semester 1 give
                        // 3-2_국어1,3-2_수학1,3-2_종합1,3-2_진로1,3-2_A1,3-2_B1.
                        string self_taglist = inicls.IniControl.getIni(curent_dir + "\\orid.ini", "subjlong", orgy_ayear);
                        self_taglist = self_taglist + ",종합,진로";
                        if (orgy_ayear == "1" || orgy_ayear == "2") { self_taglist = self_taglist + ",통합"; }

                        self_taglist += ",A,B";
                        string[] tolist = self_taglist.Split(new char[] { ',' });
                        foreach (string aa in tolist)
                        {
                            selected_table_list = selected_table_list + orgy_ayear + "-" + orgy_aban + "_" + aa + ahakk + ",";
                        }

                    }


                    selected_table_list = selected_table_list.TrimEnd(new char[] { ',' });

                    // 학년과 반은 바꿔서는 안됨.
                    if (ban_nae[ban_nae.Length - 1] == 'j') { same_ban = false; }
                    // A trailing j switches writes from the ban table to per-class tables, and it
                    // is removed before splitting. An empty ban_nae throws at the index and ends
                    // in the failure message.
                    if (!same_ban)
                    {
                        ban_nae = ban_nae.TrimEnd(new char[] { 'j' });
                    }

                    string[] ban_names_all = ban_nae.Split(new char[] { ',' });

                    // An empty table list ends with the failure message and false; the directory
                    // is restored here and again by finally.
                    if (selected_table_list == "" | ban_names_all.Length == 0)
                    {
                        if (showmessage)
                        {
                            if (!setsize)
                            { System.Windows.Forms.MessageBox.Show(" 지정한 파일을 불러오는데 실패했습니다. "); }
                            else
                            { show_popup_message("지정한 파일을 불러오는데 실패했습니다.", kjuclass.Form1.image_selection.완료취소X_알림_이미지); }
                        }
                        System.Environment.CurrentDirectory = curent_dir;
                        return false;
                    }

                    System.Collections.Generic.List<string> samb = new System.Collections.Generic.List<string>(12);

                    // An entry is kept when it appears anywhere in the archive's list as a
                    // substring.
                    foreach (string n in ban_names_all)
                    {
                        if (selected_table_list.Contains(n))
                        {
                            samb.Add(n);
                        }
                    }
                    System.Collections.Generic.List<string> needdg = new System.Collections.Generic.List<string>(12);
                    System.Collections.Generic.List<string> needdj = new System.Collections.Generic.List<string>(12);
                    System.Collections.Generic.List<string> needsub = new System.Collections.Generic.List<string>(12);

                    // For each kept entry, the write table is ban, or the class part with its dash
                    // removed when same_ban is false (3-2 becomes 32). The read table follows the
                    // same rule using same_grade, and the column is the part after '_'. With a j
                    // suffix and a year-"0" archive, 3-2_국어1 reads and writes table 32, column
                    // 국어1.
                    foreach (string qq in samb)
                    {
                        if (same_ban == true)
                        {
                            needdg.Add("ban");
                        }
                        else { string wwwwe = qq.Split(new char[] { '_' })[0].ToString(); needdg.Add(wwwwe.Replace("-", "")); }

                        if (same_grade == true)
                        {
                            needdj.Add("ban");
                        }
                        else { string wwwwe = qq.Split(new char[] { '_' })[0].ToString(); needdj.Add(wwwwe.Replace("-", "")); }

                        needsub.Add(qq.Split(new char[] { '_' })[1].ToString());
                    }

                    bool iisover_xx = false;
                    // Yes (덮어쓰기) replaces existing opinions; No (이어붙이기) sets iisover_xx so the new
                    // text is appended to what is already there.
                    kjuclass.Form1 xxx1 = new kjuclass.Form1(2, true, "기존에 입력된 내용이 있으면 어떻게 할까요? ", "덮어쓰기", "이어붙이기", "취소", kjuclass.Form1.poptext_aligion.가운데);
                    xxx1.kju_margin_x = 20; xxx1.kju_image_view = true; xxx1.kju_image_size = new System.Drawing.Size(40, 40); xxx1.kju_image = kjuclass.Form1.image_selection.전문_큰_외모티콘_이미지;
                    xxx1.kju_Parent_location = this.TopLevelControl.Location; xxx1.kju_Parent_size = this.TopLevelControl.Size; xxx1.kju_X_move = -10;

                    iisover_xx = false;

                    System.Windows.Forms.DialogResult xxxxyesno = xxx1.ShowDialog();
                    if (xxxxyesno == System.Windows.Forms.DialogResult.Yes)
                    {
                        iisover_xx = false;
                    }
                    else if (xxxxyesno == System.Windows.Forms.DialogResult.No)
                    {
                        iisover_xx = true;
                    }

                    xxx1.Dispose();



                    string ss1 = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + curent_dir + "\\bname.mdb";
                    string ss2 = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + curent_dir + "\\bin\\bname.mdb";


                    // Conn1 is the working bname.mdb, which is written; Conn2 is the extracted
                    // one, which is read. The using blocks dispose both.
                    using (System.Data.OleDb.OleDbConnection Conn1 = new System.Data.OleDb.OleDbConnection(ss1))
                    {
                        using (System.Data.OleDb.OleDbConnection Conn2 = new System.Data.OleDb.OleDbConnection(ss2))
                        {
                            // ban_names_all 는 이미 선택된 반이기 때문에 중복이 없다.

                            Conn1.Open();
                            Conn2.Open();

                            bool any_loaded = false;
                            System.Collections.Generic.List<string> loaded_subjs = new System.Collections.Generic.List<string>(12);

                            for (int ii = 0; ii < needsub.Count; ii++)
                            {
                                try
                                {
                                    // Each column has its own try, so a missing column or table
                                    // skips that entry without a message.
                                    System.Data.OleDb.OleDbCommand OleDbCommand17 = new System.Data.OleDb.OleDbCommand("Select bno, bname, " + needsub[ii] + "  From " + needdj[ii] + " order by bno", Conn2);
                                    System.Data.OleDb.OleDbDataReader OleDbDataReader17 = OleDbCommand17.ExecuteReader();

                                    while (OleDbDataReader17.Read())
                                    {
                                        string opinion = OleDbDataReader17[2].ToString();
                                        // An empty opinion in the archive never overwrites
                                        // existing text.
                                        if (opinion != "" && opinion != null)
                                        {
                                            if (iisover_xx)
                                            {
                                                // When appending, the current text is read by bno
                                                // and joined with get_pasterr_nae; 좋음. plus 성실함
                                                // gives 좋음. 성실함.
                                                string old_opinion = get_subjmal(OleDbDataReader17[0].ToString(), needdg[ii], needsub[ii], Conn1);
                                                opinion = get_pasterr_nae(old_opinion, opinion);
                                            }

                                            // The student is matched by bno alone. An update that
                                            // touches a row marks the load as done and records the
                                            // column once.
                                            System.Data.OleDb.OleDbCommand OleDbCommand17dd3 = new System.Data.OleDb.OleDbCommand("update " + needdg[ii] + " set " + needsub[ii] + " = '" + opinion.Replace("'", "''") + "' where bno = " + OleDbDataReader17.GetInt32(0).ToString(), Conn1);
                                            if (OleDbCommand17dd3.ExecuteNonQuery() > 0)
                                            {
                                                any_loaded = true;
                                                if (!loaded_subjs.Contains(needsub[ii])) { loaded_subjs.Add(needsub[ii]); }
                                            }
                                        }
                                    }
                                    OleDbDataReader17.Close();

                                }
                                catch
                                {
                                }
                            }

                            Conn1.Close();
                            Conn2.Close();

                            // The message names the other semester, since each run loads only one.
                            string other_hakgi = "1";
                            if (ahakk == "1") { other_hakgi = "2"; }

                            string ren = "" + " 지정한 파일에서 " + ahakk + "학기 교과, 창체, 종합의견 자료를 불러왔습니다.\r\n\r\n ( " + other_hakgi + "학기 자료를 불러오시려면 학기선택에서 " + other_hakgi + "학기를 선택한 후에 불러오기를 하면 됩니다.)";
                            // When exactly one of same_ban and same_grade is false, the message
                            // names the loaded subjects by the first two characters of each column
                            // (국어1 shows as 국어). TrimEnd with an empty array trims white space,
                            // and then the trailing comma is removed.
                            if (same_ban != same_grade)
                            {
                                ren = "";
                                foreach (string subj in loaded_subjs)
                                {
                                    ren = ren + subj[0].ToString() + subj[1].ToString() + ", ";
                                }
                                ren = ren.TrimEnd(new char[] { }).TrimEnd(new char[] { ',' });

                                ren = "지정한 파일에서 " + ren + "과에 입력된 " + ahakk + "학기 교과의견을 불러왔습니다.\r\n\r\n ( " + other_hakgi + "학기 자료를 불러오시려면 학기선택에서 " + other_hakgi + "학기를 선택한 후에 불러오기를 하면 됩니다.)";
                            }

                            if (showmessage)
                            {
                                if (!setsize)
                                {
                                    if (any_loaded)
                                    { System.Windows.Forms.MessageBox.Show(ren); }
                                    else
                                    { System.Windows.Forms.MessageBox.Show(" 선택한 파일에는 " + ahakk + "학기 선생님의 반 아동에 해당되는 교과(창체, 종합)의견이 하나도 입력되어있지 않습니다. "); }
                                }
                                else
                                {
                                    if (any_loaded)
                                    { show_popup_message(ren, kjuclass.Form1.image_selection.완료_알림_이미지); }
                                    else
                                    { show_popup_message("선택한 파일에는 " + ahakk + "학기 선생님의 반 아동에 해당되는 교과(창체, 종합)의견 하나도 입력되어있지 않습니다.", kjuclass.Form1.image_selection.완료_알림_이미지); }
                                }
                            }
                        }
                    }
                }
                ofile.Dispose();

            }
            catch
            {
                return_ok = false;
                if (showmessage)
                {

                    if (!setsize)
                    { System.Windows.Forms.MessageBox.Show(" 지정한 파일을 불러오는데 실패했습니다. "); }
                    else
                    { show_popup_message("지정한 파일을 불러오는데 실패했습니다.", kjuclass.Form1.image_selection.완료취소X_알림_이미지); }
                }
            }
            finally
            {
                System.Environment.CurrentDirectory = curent_dir;
            }

            return return_ok;
        }

        /// <summary>
        /// Requires the usd.ini in curentdir and in cdir to share yundo and user. It then refreshes
        /// the student name tables in curentdir\bname.mdb from cdir\bname.mdb, but only tables
        /// whose bname column is still empty in every row.
        /// </summary>
        private bool is_bin_and_sameini(string curentdir, string cdir)
        {
            string aa5 = inicls.IniControl.getIni(curentdir + "\\usd.ini", "login", "yundo");
            string aa3 = inicls.IniControl.getIni(curentdir + "\\usd.ini", "login", "user");
            string aa8 = inicls.IniControl.getIni(cdir + "\\usd.ini", "login", "yundo");
            string aa6 = inicls.IniControl.getIni(cdir + "\\usd.ini", "login", "user");
            if (aa5 != aa8 | aa3 != aa6) { return false; }

            // For year "0", the tables to refresh are named jyear+jban from jundam.mdb (for
            // example 32). Each must exist and contain no names; otherwise the method returns
            // false before anything is dropped.
            if (inicls.IniControl.getIni(curentdir + "\\usd.ini", "login", "ayear") == "0")
            {
                // 아동은 진급명단을 잘못 불러 왔는지 확인
                System.Collections.Generic.List<string> cnameb = new System.Collections.Generic.List<string>(20);

                System.Data.OleDb.OleDbConnection Conn = new System.Data.OleDb.OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + curentdir + "\\jundam.mdb");
                Conn.Open();
                System.Data.OleDb.OleDbCommand OleDbCommand17 = new System.Data.OleDb.OleDbCommand("Select jyear, jban From jundam", Conn);
                System.Data.OleDb.OleDbDataReader OleDbDataReader17 = OleDbCommand17.ExecuteReader();

                while (OleDbDataReader17.Read())
                {
                    cnameb.Add(OleDbDataReader17[0].ToString() + OleDbDataReader17[1].ToString());
                }
                OleDbDataReader17.Close();
                Conn.Close();


                System.Data.OleDb.OleDbConnection Conn999 = new System.Data.OleDb.OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + curentdir + "\\bname.mdb");
                Conn999.Open();

                try
                {
                    foreach (string kk in cnameb)
                    {
                        if (!table_exists(Conn999, kk)) { Conn999.Close(); return false; }
                        bool ishbn = false;
                        System.Data.OleDb.OleDbCommand OleDbCommand17qq = new System.Data.OleDb.OleDbCommand("Select bname From " + kk, Conn999);
                        System.Data.OleDb.OleDbDataReader OleDbDataReader17rr = OleDbCommand17qq.ExecuteReader();

                        while (OleDbDataReader17rr.Read())
                        {
                            if (OleDbDataReader17rr[0].ToString() != "")
                            {
                                ishbn = true;
                                break;
                            }
                        }
                        OleDbDataReader17rr.Close();
                        if (ishbn) { Conn999.Close(); return false; }
                    }

                    // Each table is dropped, recreated from the other file with SELECT INTO, and
                    // then given bno as its primary key.
                    foreach (string mm in cnameb)
                    {
                        System.Data.OleDb.OleDbCommand OleDbCommand1899 = new System.Data.OleDb.OleDbCommand("drop table " + mm, Conn999);
                        OleDbCommand1899.ExecuteNonQuery();

                        System.Data.OleDb.OleDbCommand OleDbCommandff = new System.Data.OleDb.OleDbCommand("select * into " + mm + " from " + mm + " in '" + cdir + "\\bname.mdb'", Conn999);
                        OleDbCommandff.ExecuteNonQuery();

                        System.Data.OleDb.OleDbCommand OleDbCommand89999 = new System.Data.OleDb.OleDbCommand("alter table " + mm + " add primary key(bno)", Conn999);
                        OleDbCommand89999.ExecuteNonQuery();
                    }


                }
                catch
                {
                    Conn999.Close(); return false;
                }


                Conn999.Close();



            }
            else
            {
                // Any other year uses the single ban table with the same emptiness check,
                // replacement and key, and returns true after replacing it.
                System.Data.OleDb.OleDbConnection Conn999 = new System.Data.OleDb.OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + curentdir + "\\bname.mdb");
                Conn999.Open();

                bool ishbn = false;
                System.Data.OleDb.OleDbCommand OleDbCommand17qq = new System.Data.OleDb.OleDbCommand("Select bname From ban", Conn999);
                System.Data.OleDb.OleDbDataReader OleDbDataReader17rr = OleDbCommand17qq.ExecuteReader();

                while (OleDbDataReader17rr.Read())
                {
                    if (OleDbDataReader17rr[0].ToString() != "")
                    {
                        ishbn = true;
                        break;
                    }
                }
                OleDbDataReader17rr.Close();
                if (ishbn) { Conn999.Close(); return false; }

                System.Data.OleDb.OleDbCommand OleDbCommand1899 = new System.Data.OleDb.OleDbCommand("drop table ban", Conn999);
                OleDbCommand1899.ExecuteNonQuery();

                System.Data.OleDb.OleDbCommand OleDbCommandff = new System.Data.OleDb.OleDbCommand("select * into ban from ban in '" + cdir + "\\bname.mdb'", Conn999);
                OleDbCommandff.ExecuteNonQuery();

                System.Data.OleDb.OleDbCommand OleDbCommand89999 = new System.Data.OleDb.OleDbCommand("alter table ban add primary key(bno)", Conn999);
                OleDbCommand89999.ExecuteNonQuery();


                Conn999.Close();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Asks the schema for user tables with exactly this name; true when at least one row comes
        /// back.
        /// </summary>
        private static bool table_exists(System.Data.OleDb.OleDbConnection Conn, string tname)
        {
            System.Data.DataTable tables = Conn.GetOleDbSchemaTable(System.Data.OleDb.OleDbSchemaGuid.Tables, new object[] { null, null, tname, "TABLE" });
            return tables != null && tables.Rows.Count > 0;
        }

        /// <summary>
        /// Returns the column value of the first row with this bno, or "" when there is none. bno
        /// must parse as Int32, otherwise the call throws.
        /// </summary>
        private string get_subjmal(string bno, string tablename, string columnname, System.Data.OleDb.OleDbConnection Conn)
        {
            string returns = "";
            System.Data.OleDb.OleDbCommand OleDbCommand17 = new System.Data.OleDb.OleDbCommand("Select " + columnname + " From " + tablename + " Where bno = ?", Conn);
            OleDbCommand17.Parameters.AddWithValue("?", System.Int32.Parse(bno));
            System.Data.OleDb.OleDbDataReader OleDbDataReader17 = OleDbCommand17.ExecuteReader();

            while (OleDbDataReader17.Read())
            {
                returns = OleDbDataReader17[0].ToString();
                break;
            }
            OleDbDataReader17.Close();

            return returns;
        }

        /// <summary>
        /// Joins old text a with new text b for appending. Equal texts give one copy, and either
        /// text empty gives the other. Two different texts give a without trailing dots, then ". ",
        /// then b, so 잘함.. and 성실 give 잘함. 성실.
        /// </summary>
        private string get_pasterr_nae(string a, string b)
        {
            if (a == "" && b == "") { return ""; }
            if (a == b) { return b; }
            if (a != "" && b != "") { return a.TrimEnd(new char[] { '.' }) + ". " + b; }
            if (a == "" && b != "") { return b; }
            if (a != "" && b == "") { return a; }
            return "";
        }

        /// <summary>
        /// Maps the jundam subject 동아리 to the column prefix 동아; other names pass through unchanged.
        /// </summary>
        private string fix_subj_jdd(string s)
        {
            if (s == "동아리") { return "동아"; }
            return s;
        }

        /// <summary>
        /// Loads both semesters from a picked archive into the working bname.mdb in one call. It
        /// follows load_user_total_subj, but asks nothing, always overwrites, matches rows by bno
        /// and bname together, uses jsubj as stored, and adds no 통합, A or B tags.
        /// </summary>
        public bool load_user_total_subj_12hak(string ban_nae, bool showmessage)
        {
            bool return_ok = true;
            System.Collections.Generic.List<string> makesno = new System.Collections.Generic.List<string>(12);
            string curent_dir = System.Environment.CurrentDirectory;
            string bindir = System.IO.Directory.GetCurrentDirectory() + "\\bin";

            try
            {
                System.Windows.Forms.OpenFileDialog ofile = new System.Windows.Forms.OpenFileDialog();

                ofile.Filter = "*.smst;*.smbd|*.smst;*.smbd";
                ofile.Title = "스쿨마스터 교과-종합의견 파일 불러오기";

                if (ofile.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    dravalio.kju_zip_class.kju_zip kiz_24 = new dravalio.kju_zip_class.kju_zip();
                    string pewrewr = data_zip_password;

                    kiz_24.unzip_files(ofile.FileName, bindir, pewrewr);

                    string ss1 = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + curent_dir + "\\bname.mdb";
                    string ss2 = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + curent_dir + "\\bin\\bname.mdb";

                    System.Data.OleDb.OleDbConnection Conn1 = new System.Data.OleDb.OleDbConnection(ss1);
                    Conn1.Open();

                    System.Data.OleDb.OleDbConnection Conn2 = new System.Data.OleDb.OleDbConnection(ss2);
                    Conn2.Open();



                    // same_ban and same_grade are set before the loop and never reset. The j found
                    // on the first pass keeps same_ban false on the second pass, after the suffix
                    // has already been trimmed.
                    bool same_ban = true;
                    bool same_grade = true;
                    string selected_table_list = "";
                    string orgy_ayear = inicls.IniControl.getIni(bindir + "\\usd.ini", "login", "ayear");
                    string orgy_aban = inicls.IniControl.getIni(bindir + "\\usd.ini", "login", "aban");

                    bool chk_ok = false;
                    foreach (string pp in new string[] { "1", "2" })
                    {
                        if (orgy_ayear == "0")
                        {
                            same_grade = false;
                            System.Data.OleDb.OleDbConnection Conn = new System.Data.OleDb.OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + bindir + "\\jundam.mdb");
                            Conn.Open();
                            string hakgi_column = "hakgi1";
                            if (pp == "2") { hakgi_column = "hakgi2"; }
                            System.Data.OleDb.OleDbCommand OleDbCommand = new System.Data.OleDb.OleDbCommand("Select jyear, jban, jsubj From jundam Where " + hakgi_column + " = '1'", Conn);
                            System.Data.OleDb.OleDbDataReader OleDbDataReader = OleDbCommand.ExecuteReader();

                            while (OleDbDataReader.Read())
                            {
                                selected_table_list = selected_table_list + OleDbDataReader[0].ToString() + "-" + OleDbDataReader[1].ToString() + "_" + OleDbDataReader[2].ToString() + pp + ",";
                            }

                            OleDbDataReader.Close();
                            Conn.Close();
                        }
                        else
                        {
                            string self_taglist = inicls.IniControl.getIni(curent_dir + "\\orid.ini", "subjlong", orgy_ayear) + ",종합,진로";

                            string[] tolist = self_taglist.Split(new char[] { ',' });
                            foreach (string aa in tolist)
                            {
                                selected_table_list = selected_table_list + orgy_ayear + "-" + orgy_aban + "_" + aa + pp + ",";
                            }

                        }
                        selected_table_list = selected_table_list.TrimEnd(new char[] { ',' });

                        // 학년과 반은 바꿔서는 안됨.
                        if (ban_nae[ban_nae.Length - 1] == 'j') { same_ban = false; }
                        if (!same_ban)
                        {
                            ban_nae = ban_nae.TrimEnd(new char[] { 'j' });
                        }

                        string[] ban_names_all = ban_nae.Split(new char[] { ',' });

                        if (selected_table_list == "" | ban_names_all.Length == 0)
                        {
                            if (showmessage)
                            {
                                if (!setsize)
                                { System.Windows.Forms.MessageBox.Show(" 지정한 파일을 불러오는 데 실패했습니다. "); }
                                else
                                { show_popup_message("지정한 파일을 불러오는 데 실패했습니다.", kjuclass.Form1.image_selection.완료취소X_알림_이미지); }
                            }
                            System.Environment.CurrentDirectory = curent_dir;
                            return false;
                        }

                        System.Collections.Generic.List<string> samb = new System.Collections.Generic.List<string>(12);

                        foreach (string n in ban_names_all)
                        {
                            if (selected_table_list.Contains(n))
                            {
                                samb.Add(n);
                            }
                        }
                        System.Collections.Generic.List<string> needdg = new System.Collections.Generic.List<string>(12);
                        System.Collections.Generic.List<string> needdj = new System.Collections.Generic.List<string>(12);
                        System.Collections.Generic.List<string> needsub = new System.Collections.Generic.List<string>(12);

                        foreach (string qq in samb)
                        {
                            if (same_ban == true)
                            {
                                needdg.Add("ban");
                            }
                            else { string wwwwe = qq.Split(new char[] { '_' })[0].ToString(); needdg.Add(wwwwe.Replace("-", "")); }

                            if (same_grade == true)
                            {
                                needdj.Add("ban");
                            }
                            else { string wwwwe = qq.Split(new char[] { '_' })[0].ToString(); needdj.Add(wwwwe.Replace("-", "")); }

                            needsub.Add(qq.Split(new char[] { '_' })[1].ToString());
                        }


                        for (int ii = 0; ii < needsub.Count; ii++)
                        {
                            try
                            {
                                System.Data.OleDb.OleDbCommand OleDbCommand17 = new System.Data.OleDb.OleDbCommand("Select bno, bname, " + needsub[ii] + "  From " + needdj[ii] + " order by bno", Conn2);
                                System.Data.OleDb.OleDbDataReader OleDbDataReader17 = OleDbCommand17.ExecuteReader();

                                while (OleDbDataReader17.Read())
                                {
                                    string opinion = OleDbDataReader17[2].ToString();
                                    if (opinion != "" && opinion != null)
                                    {
                                        // Both bno and the student name must match, so a student
                                        // who appears under a different name in the archive's
                                        // roster is left untouched.
                                        System.Data.OleDb.OleDbCommand OleDbCommand17dd3 = new System.Data.OleDb.OleDbCommand("update " + needdg[ii] + " set " + needsub[ii] + " = '" + opinion.Replace("'", "''") + "' where bno = " + OleDbDataReader17.GetInt32(0).ToString() + " and  bname = '" + OleDbDataReader17[1].ToString().Replace("'", "''") + "'", Conn1);
                                        if (OleDbCommand17dd3.ExecuteNonQuery() > 0)
                                        {
                                            chk_ok = true;
                                            if (!makesno.Contains(needsub[ii])) { makesno.Add(needsub[ii]); }
                                        }
                                    }
                                }
                                OleDbDataReader17.Close();

                            }
                            catch
                            {
                            }
                        }
                    }
                    Conn1.Close();
                    Conn2.Close();

                    string ren = "" + " 지정한 파일에서 성적자료를 불러오는데 성공했습니다. ";
                    if (same_ban != same_grade)
                    {
                        ren = "";
                        foreach (string subj in makesno)
                        {
                            ren = ren + subj[0].ToString() + subj[1].ToString() + ", ";
                        }
                        ren = ren.TrimEnd(new char[] { }).TrimEnd(new char[] { ',' });

                        ren = "지정한 파일에서 " + ren + "과에 입력된 내용을 불러왔습니다.";
                    }

                    if (showmessage)
                    {
                        if (!setsize)
                        {
                            if (chk_ok)
                            { System.Windows.Forms.MessageBox.Show(ren); }
                            else
                            { System.Windows.Forms.MessageBox.Show(" 선택한 파일에는 선생님의 반 아동에 해당되는 성적자료가 하나도 입력되어있지 않습니다. "); }
                        }
                        else
                        {
                            if (chk_ok)
                            { show_popup_message(ren, kjuclass.Form1.image_selection.완료_알림_이미지); }
                            else
                            { show_popup_message("선택한 파일에는 선생님의 반 아동에 해당되는 성적자료가 하나도 입력되어있지 않습니다.", kjuclass.Form1.image_selection.완료_알림_이미지); }
                        }
                    }
                }
                ofile.Dispose();
            }
            catch
            {
                return_ok = false;
                if (showmessage)
                {
                    if (!setsize)
                    { System.Windows.Forms.MessageBox.Show(" 지정한 파일을 불러오는데 실패했습니다. "); }
                    else
                    { show_popup_message("지정한 파일을 불러오는데 실패했습니다.", kjuclass.Form1.image_selection.완료취소X_알림_이미지); }
                }
            }
            finally
            {
                System.Environment.CurrentDirectory = curent_dir;
            }
            return return_ok;
        }

        /// <summary>
        /// Zips the working bname.mdb and usd.ini, plus jundam.mdb when is_jundam is set, into an
        /// .smst file with the data password.
        /// </summary>
        public void out_user_total_subj(bool is_jundam)
        {
            string curent_dir = System.Environment.CurrentDirectory;
            fixhangul64 = true;
            if (this.gmh.is_mouse_hooking == false) { this.gmh.ButtonDown += new System.Windows.Forms.MouseEventHandler(this.ghm_mouse_event); this.gmh.hook(); }

            try
            {
                string dd11 = System.IO.Directory.GetCurrentDirectory() + "\\bname.mdb";
                string dd12 = System.IO.Directory.GetCurrentDirectory() + "\\usd.ini";
                string dd13 = System.IO.Directory.GetCurrentDirectory() + "\\jundam.mdb";
                string[] needarr = null;

                if (is_jundam) { needarr = new string[] { dd11, dd12, dd13 }; }
                else { needarr = new string[] { dd11, dd12 }; }


                System.Windows.Forms.SaveFileDialog ofile = new System.Windows.Forms.SaveFileDialog();
                ofile.Title = "스쿨마스터 교과-종합의견 입력자료 파일로 저장하기";
                ofile.Filter = "*.smst|*.smst";

                ofile.FileName = this.ee_save_filename;
                if (ofile.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    dravalio.kju_zip_class.kju_zip kiz_24 = new dravalio.kju_zip_class.kju_zip();
                    string pewrewr = data_zip_password;

                    kiz_24.zip_files(needarr, ofile.FileName, pewrewr);

                    if (!setsize)
                    { System.Windows.Forms.MessageBox.Show(" 선택한 파일로 저장을 완료했습니다. "); }
                    else
                    { show_popup_message("선택한 파일로 저장을 완료했습니다.", kjuclass.Form1.image_selection.완료_알림_이미지); }
                }
                ofile.Dispose();

            }
            catch
            {
                if (!setsize)
                { System.Windows.Forms.MessageBox.Show(" 선택한 파일로 저장하는 데 실패했습니다. "); }
                else
                { show_popup_message("선택한 파일로 저장하는 데 실패했습니다.", kjuclass.Form1.image_selection.완료_알림_이미지); }
            }
            finally
            {
                System.Environment.CurrentDirectory = curent_dir;
                fixhangul64 = false;
                gmh.unhook();
            }
        }


        public void auto_backup_totalsibj()
        {
            auto_backup_totalsibj("", false);
        }
        /// <summary>
        /// Keeps a rolling local backup of bname.mdb in backup_db\&lt;user&gt;, named by the
        /// current time as yyyy_MM_dd_HH_mm_ss.asmst. The fields are fixed-width, so text order
        /// matches time order and sorting the names finds the oldest. usdir "" means the login
        /// user.
        /// </summary>
        public void auto_backup_totalsibj(string usdir, bool copy_userdir)
        {
            string user_dir = usdir;
            if (usdir == "") { user_dir = inicls.IniControl.getIni(".\\usd.ini", "login", "user"); }

            string backup_dir = "backup_db/" + user_dir;
            if (!System.IO.Directory.Exists(backup_dir)) { System.IO.Directory.CreateDirectory(backup_dir); }

            System.DateTime sysdate = System.DateTime.Now;
            string new_save_nae = sysdate.Year.ToString() + "_" + two_out(sysdate.Month) + "_" + two_out(sysdate.Day) + "_" + two_out(sysdate.Hour) + "_" + two_out(sysdate.Minute)
                + "_" + two_out(sysdate.Second) + ".asmst";

            int max_file = 100;

            string[] strarr = System.IO.Directory.GetFiles(backup_dir, "*.asmst");
            // Holds at most 100 archives. With n already present and n >= 100, the n - 99 oldest
            // are deleted before the new one is added, so 103 files become 99 and then 100.
            if (strarr.Length >= max_file) { // max_file 개까지 저장

                System.Collections.Generic.List<string> naems1 = new System.Collections.Generic.List<string>();
                foreach (string qq in strarr)
                {
                    string fname = System.IO.Path.GetFileName(qq);

                    naems1.Add(fname);
                }
                naems1.Sort();

                int delnum = strarr.Length - max_file + 1;
                if (delnum > 0)
                {
                    for (int jj = 0; jj < delnum; jj++)
                    {
                        System.IO.File.Delete(backup_dir + "/" + naems1[jj]);
                    }
                }
            }

            string[] clientarr = { ".\\bname.mdb", };

            string pewrewr = data_zip_password;

            dravalio.kju_zip_class.kju_zip kiz_24 = new dravalio.kju_zip_class.kju_zip();
            kiz_24.zip_files(clientarr, backup_dir + "\\" + new_save_nae, pewrewr);


            // With copy_userdir, the user folder's bname.mdb is refreshed as well.
            if (copy_userdir)
            {
                System.IO.File.Copy("bname.mdb", user_dir + "/bname.mdb", true);
            }
        }
        /// <summary>
        /// Two-digit padding: 5 gives 05 and 12 stays 12.
        /// </summary>
        private string two_out(int aa)
        {
            string c = aa.ToString();
            if (c.Length > 1) { return c; }
            c = "0" + c;
            return c;
        }




        /// <summary>
        /// Zips the named files, given relative to the current directory, into a file the user
        /// picks, using amho as the password (or the shared one for "a"). Empty messages and an
        /// empty savefilename fall back to defaults; the default name is titlename without spaces,
        /// then _, then the login user. Returns false only when an exception occurs; a cancelled
        /// dialog returns true.
        /// </summary>
        public bool save_db_to_file(System.Collections.Generic.List<string> dblist, string savefilename, string titlename, string filter, string amho, bool showmessage
            , string sucessmessag, string failmessage)
        {
            bool return_ok = true;
            string curent_dir = System.Environment.CurrentDirectory;
            fixhangul64 = true;
            if (this.gmh.is_mouse_hooking == false)
            {
                this.gmh.ButtonDown += new System.Windows.Forms.MouseEventHandler(this.ghm_mouse_event);
                this.gmh.hook();
            }

            string sucess = sucessmessag;
            if (sucess == "") { sucess = "파일 저장을 완료했습니다."; }
            string failm = failmessage;
            if (failm == "") { failm = "파일로 저장하는 데 실패했습니다."; }

            try
            {
                string current_dir2 = System.IO.Directory.GetCurrentDirectory();

                System.Collections.Generic.List<string> needarl = new System.Collections.Generic.List<string>(dblist.Count);
                foreach (string db in dblist)
                {
                    needarl.Add(current_dir2 + "\\" + db);
                }

                string[] needarr = needarl.ToArray();

                System.Windows.Forms.SaveFileDialog ofile = new System.Windows.Forms.SaveFileDialog();
                ofile.Title = titlename;
                ofile.Filter = filter;
                if (savefilename == "") { ofile.FileName = titlename.Replace(" ", "") + "_" + inicls.IniControl.getIni(".\\usd.ini", "login", "user"); }
                else { ofile.FileName = savefilename; }

                if (ofile.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    dravalio.kju_zip_class.kju_zip kiz_24 = new dravalio.kju_zip_class.kju_zip();

                    if (amho == "a")
                    {
                        amho = shared_zip_password;
                    }


                    kiz_24.zip_files(needarr, ofile.FileName, amho);

                    if (!setsize)
                    {
                        if (showmessage) { System.Windows.Forms.MessageBox.Show(sucess); }
                    }
                    else
                    {
                        if (showmessage) { show_popup_message(sucess, kjuclass.Form1.image_selection.완료_알림_이미지); }
                    }
                }
                ofile.Dispose();

            }
            catch
            {
                return_ok = false;
                if (!setsize)
                {
                    if (showmessage) { System.Windows.Forms.MessageBox.Show(failm); }
                }
                else
                {
                    if (showmessage) { show_popup_message(failm, kjuclass.Form1.image_selection.완료_알림_이미지); }
                }
            }
            finally
            {
                System.Environment.CurrentDirectory = curent_dir;
                fixhangul64 = false;
                gmh.unhook();
            }
            return return_ok;
        }

        /// <summary>
        /// Extracts a picked archive into a freshly emptied todir and runs mdb_de_amho2 on it.
        /// Returns todir on success, "ロ" when the dialog is cancelled, and "" when todir cannot be
        /// reset or anything throws, so callers can tell the three cases apart.
        /// </summary>
        public string load_db_from_file(string todir, string filter, string titlename, string amho, bool showmessage)
        {
            try
            {
                // todir is removed and recreated before the dialog, so even a cancelled load
                // leaves it empty.
                if (System.IO.Directory.Exists(todir)) { System.IO.Directory.Delete(todir, true); }
                System.IO.Directory.CreateDirectory(todir);
            }
            catch
            {
                return "";
            }


            string return_user = todir;
            string curent_dir = System.Environment.CurrentDirectory;
            string userdir = System.IO.Directory.GetCurrentDirectory() + "\\" + todir;

            try
            {
                System.Windows.Forms.OpenFileDialog ofile = new System.Windows.Forms.OpenFileDialog();
                ofile.Filter = filter;
                ofile.Title = titlename;

                if (ofile.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {

                    dravalio.kju_zip_class.kju_zip kiz_24 = new dravalio.kju_zip_class.kju_zip();

                    if (amho == "a")
                    {
                        amho = shared_zip_password;
                    }

                    kiz_24.unzip_files(ofile.FileName, userdir, amho);

                    yeti.schoolmaster.login_com.popup2 tyre = new yeti.schoolmaster.login_com.popup2(1);
                    tyre.mdb_de_amho2(userdir);
                    tyre.Dispose();

                    if (showmessage)
                    {
                        if (!setsize)
                        { System.Windows.Forms.MessageBox.Show("지정한 파일을 불러왔습니다."); }
                        else
                        { show_popup_message("지정한 파일을 불러왔습니다.", kjuclass.Form1.image_selection.완료_알림_이미지); }

                    }

                    System.Environment.CurrentDirectory = curent_dir;
                }
                else
                {
                    System.Environment.CurrentDirectory = curent_dir;
                    return_user = "ロ";
                }
                ofile.Dispose();

            }
            catch
            {
                return_user = "";
                if (showmessage)
                {
                    if (!setsize)
                    { System.Windows.Forms.MessageBox.Show("지정한 파일을 불러오는데 실패했습니다."); }
                    else
                    { show_popup_message("지정한 파일을 불러오는데 실패했습니다.", kjuclass.Form1.image_selection.완료취소X_알림_이미지); }
                }
            }
            finally
            {
                System.Environment.CurrentDirectory = curent_dir;
            }

            return return_user;

        }

        /// <summary>
        /// Delegates to smhamsu.Class1.
        /// </summary>
        public static bool IsConnectedToInternet()
        {
            return dravalio.schoolmaster.smhamsu.Class1.IsConnectedToInternet();
        }

        /// <summary>
        /// Button 웹서버자료불러오기.
        /// </summary>
        private void button3_Click(object sender, System.EventArgs e)
        {

            load_cloudbackdb();
        }
        public void load_cloudbackdb()
        {
            load_cloudbackdb_copy_ornot(true);
        }

        /// <summary>
        /// Loads the manual cloud backup b_&lt;class&gt;; each "0" argument selects the built-in
        /// message.
        /// </summary>
        public void load_cloudbackdb_copy_ornot(bool copy_to_user)
        {
            string aban = inicls.IniControl.getIni(".\\usd.ini", "login", "aban");
            string dbname = "b_" + aban;
            load_cloudbackdb_copy_ornot(copy_to_user, dbname, "0", "0", "0", "0", "0", true);
        }

        public void load_cloudbackdb_copy_ornot(bool copy_to_user, string dbname)
        {
            load_cloudbackdb_copy_ornot(copy_to_user, dbname, "0", "0", "0", "0", "0", true);
        }


        /// <summary>
        /// Loads the checked data b_&lt;class&gt;_as1 into the working folder without messages. If
        /// that succeeds, it deletes the file from the cloud folder, so the data is applied only
        /// once.
        /// </summary>
        public bool load_cloudbackdb_copy_ornot_as1()
        {
            string aban = inicls.IniControl.getIni(".\\usd.ini", "login", "aban");
            string dbname = "b_" + aban + "_as1";

            if (load_cloudbackdb_copy_ornot(true, dbname, "점검완료한 자료를 다운받아 적용시켰습니다."
            , "점검 완료된 자료를 다운받아 적용시켰습니다.", "점검 완료된 자료를 다운받는데 실패헀습니다."
            , "점검 완료된 자료를 다운받는데 실패헀습니다. 인터넷 연결을 확인한 후 다시 시도해 보세요.", "점검 완료된 파일이 존재하지 않습니다.", false))
            {
                dravalio.web_hamsu.Form1 wc = new dravalio.web_hamsu.Form1(1);

                string userdir = "ban/" + inicls.IniControl.getIni(".\\usd.ini", "login", "ayear") + "/";
                if (inicls.IniControl.getIni(".\\usd.ini", "login", "jiyuk") == "개인")
                {
                    userdir = get_gaein_webdir();
                }

                wc.del_file(userdir, dbname);

                return true;
            }
            return false;
        }

        /// <summary>
        /// Downloads dbname from the class cloud folder into the user folder with the cloud
        /// password. If the downloaded usd.ini names a different user or name, its login keys are
        /// reset to the current ones. With copy_to_user, the files are then copied into the working
        /// folder. Message arguments other than "0" replace the defaults. Returns true only on full
        /// success.
        /// </summary>
        public bool load_cloudbackdb_copy_ornot(bool copy_to_user, string dbname, string successmm1, string successmm2, string failmm1, string failmm2, string failmm3, bool show_message)
        {
            bool returns = false;

            string ayear = inicls.IniControl.getIni(".\\usd.ini", "login", "ayear");
            string jiyuk = inicls.IniControl.getIni(".\\usd.ini", "login", "jiyuk");
            string ahak = inicls.IniControl.getIni(".\\usd.ini", "login", "ahak");
            string aban = inicls.IniControl.getIni(".\\usd.ini", "login", "aban");
            string aname = inicls.IniControl.getIni(".\\usd.ini", "login", "aname");
            string curentuser = inicls.IniControl.getIni(".\\usd.ini", "login", "user");

            string sucksmm1 = "성공적으로 클라우드에 백업된 자료를 불러와서 적용시켰습니다.";
            string sucksmm2 = "성공적으로 클라우드에 백업된 자료를 불러왔습니다.";
            string failsmm1 = "클라우드에 백업된 자료를 불러와서 적용시키는데 실패했습니다.";
            string failsmm2 = "클라우드에 백업된 자료를 불러오는데 실패했습니다. 인터넷 연결을 확인해보세요.";
            string failsmm3 = "클라우드에 백업된 반 자료가 없습니다. ";

            if (successmm1 != "0") { sucksmm1 = successmm1; }
            if (successmm2 != "0") { sucksmm2 = successmm2; }
            if (failmm1 != "0") { failsmm1 = failmm1; }
            if (failmm2 != "0") { failsmm2 = failmm2; }
            if (failmm3 != "0") { failsmm3 = failmm3; }

            // The cloud folder is ban/<year>/, or the ano-based personal folder when the region is
            // 개인.
            string userdir = "ban/" + ayear + "/";
            if (jiyuk == "개인")
            {
                userdir = get_gaein_webdir();
            }

            string buserdir = ".\\" + curentuser + "\\";

            dravalio.web_hamsu.Form1 ee = new dravalio.web_hamsu.Form1(1);

            if (ee.down_one_file_fromweb(userdir, buserdir, dbname, "mybackupdb", true, cloud_zip_password))
            {
                // Only region, school, class, name and user are overwritten; the downloaded year
                // is kept.
                if (inicls.IniControl.getIni(buserdir + "usd.ini", "login", "user") != curentuser | aname != inicls.IniControl.getIni(buserdir + "usd.ini", "login", "aname"))
                {
                    inicls.IniControl.setIni(buserdir + "usd.ini", "login", "jiyuk", jiyuk);
                    inicls.IniControl.setIni(buserdir + "usd.ini", "login", "ahak", ahak);
                    inicls.IniControl.setIni(buserdir + "usd.ini", "login", "aban", aban);
                    inicls.IniControl.setIni(buserdir + "usd.ini", "login", "aname", aname);
                    inicls.IniControl.setIni(buserdir + "usd.ini", "login", "user", curentuser);
                }

                if (copy_to_user)
                {
                    if (copydb_fromuser_toworkdir())
                    {
                        if (!setsize)
                        {
                            if (show_message) { System.Windows.Forms.MessageBox.Show(sucksmm1); } returns = true;
                        }
                        else
                        {
                            if (show_message) { show_popup_message(sucksmm1, kjuclass.Form1.image_selection.완료_알림_이미지); } returns = true;
                        }
                    }
                    else
                    {
                        if (!setsize)
                        {
                            if (show_message) { System.Windows.Forms.MessageBox.Show(failsmm1); }
                        }
                        else
                        { if (show_message) { show_popup_message(failsmm1, kjuclass.Form1.image_selection.완료취소X_알림_이미지); } }

                    }
                }
                else
                {
                    if (!setsize)
                    {
                        if (show_message) { System.Windows.Forms.MessageBox.Show(sucksmm2); } returns = true;
                    }
                    else
                    {
                        if (show_message) { show_popup_message(sucksmm2, kjuclass.Form1.image_selection.완료_알림_이미지); } returns = true;
                    }
                }
            }
            else
            {
                // After a failed download, file_exist tells a connection problem (the file is
                // there) apart from a class that has no backup.
                if (ee.file_exist(userdir + dbname))
                {
                    if (!setsize)
                    {
                        if (show_message) { System.Windows.Forms.MessageBox.Show(failsmm2); }
                    }
                    else
                    {
                        if (show_message) { show_popup_message(failsmm2, kjuclass.Form1.image_selection.완료취소X_알림_이미지); }
                    }
                }
                else
                {

                    if (!setsize)
                    {
                        if (show_message) { System.Windows.Forms.MessageBox.Show(failsmm3); }
                    }
                    else
                    {
                        if (show_message) { show_popup_message(failsmm3, kjuclass.Form1.image_selection.완료알림X_알림_이미지); }
                    }
                }
            }
            ee.Dispose();


            // After any successful load, gydbchanged and gydbchanged2 in setschool.ini are set to
            // 1, so the class information is fetched again.
            if (returns)
            {
                // 반 정보는 모두 사라지니까 다시 받아야 한다. 
                inicls.IniControl.setIni(".\\setschool.ini", "school", "gydbchanged", "1");

                inicls.IniControl.setIni(".\\setschool.ini", "school", "gydbchanged2", "1");
            }

            return returns;
        }

        /// <summary>
        /// Builds the personal cloud folder from the login ano: its last character, a slash, the
        /// full value and a slash. ano abc7 gives 7/abc7/; an empty ano throws.
        /// </summary>
        private string get_gaein_webdir()
        {
            string gang_user = inicls.IniControl.getIni(".\\usd.ini", "login", "ano");
            return gang_user[gang_user.Length - 1].ToString() + "/" + gang_user + "/";
        }

        /// <summary>
        /// Loads the automatic backup b_&lt;class&gt;_a.
        /// </summary>
        public void auto_load_cloudbackdb_copy_ornot(bool copy_to_user)
        {
            string aban = inicls.IniControl.getIni(".\\usd.ini", "login", "aban");
            string dbname = "b_" + aban + "_a";

            load_cloudbackdb_copy_ornot(copy_to_user, dbname);
        }

        /// <summary>
        /// Same as load_cloudbackdb_copy_ornot for b_&lt;class&gt;_a, but with fixed messages and
        /// always from ban/&lt;year&gt;/, even for 개인.
        /// </summary>
        public void auto_load_cloudbackdb_copy_ornot_old(bool copy_to_user)
        {

            string ayear = inicls.IniControl.getIni(".\\usd.ini", "login", "ayear");
            string jiyuk = inicls.IniControl.getIni(".\\usd.ini", "login", "jiyuk");
            string ahak = inicls.IniControl.getIni(".\\usd.ini", "login", "ahak");
            string aban = inicls.IniControl.getIni(".\\usd.ini", "login", "aban");
            string aname = inicls.IniControl.getIni(".\\usd.ini", "login", "aname");
            string curentuser = inicls.IniControl.getIni(".\\usd.ini", "login", "user");

            string classnae = aban + "_a";
            string filename = "b_" + classnae;

            string userdir = "ban/" + ayear + "/";
            string buserdir = ".\\" + curentuser + "\\";

            dravalio.web_hamsu.Form1 ee = new dravalio.web_hamsu.Form1(1);

            if (ee.down_one_file_fromweb(userdir, buserdir, filename, "mybackupdb", true, cloud_zip_password))
            {
                if (inicls.IniControl.getIni(buserdir + "usd.ini", "login", "user") != curentuser | aname != inicls.IniControl.getIni(buserdir + "usd.ini", "login", "aname"))
                {
                    inicls.IniControl.setIni(buserdir + "usd.ini", "login", "jiyuk", jiyuk);
                    inicls.IniControl.setIni(buserdir + "usd.ini", "login", "ahak", ahak);
                    inicls.IniControl.setIni(buserdir + "usd.ini", "login", "aban", aban);
                    inicls.IniControl.setIni(buserdir + "usd.ini", "login", "aname", aname);
                    inicls.IniControl.setIni(buserdir + "usd.ini", "login", "user", curentuser);
                }


                if (copy_to_user)
                {
                    if (copydb_fromuser_toworkdir())
                    {
                        if (!setsize)
                        {
                            System.Windows.Forms.MessageBox.Show("성공적으로 클라우드에 자동 백업된 자료를 불러와서 적용시켰습니다.");
                        }
                        else
                        {
                            show_popup_message("성공적으로 클라우드에 자동 백업된 자료를 불러와서 적용시켰습니다.", kjuclass.Form1.image_selection.완료_알림_이미지);
                        }
                    }
                    else
                    {
                        if (!setsize)
                        { System.Windows.Forms.MessageBox.Show(" 클라우드에 자동 백업된 자료를 불러와서 적용시키는데 실패했습니다. "); }
                        else
                        { show_popup_message("클라우드에 자동 백업된 자료를 불러와서 적용시키는데 실패했습니다.", kjuclass.Form1.image_selection.완료취소X_알림_이미지); }

                    }
                }
                else
                {
                    if (!setsize)
                    { System.Windows.Forms.MessageBox.Show("성공적으로 클라우드에 자동 백업된 자료를 불러왔습니다."); }
                    else
                    { show_popup_message("성공적으로 클라우드에 자동 백업된 자료를 불러왔습니다.", kjuclass.Form1.image_selection.완료_알림_이미지); }
                }
            }
            else
            {
                if (ee.file_exist(userdir + filename))
                {
                    if (!setsize)
                    { System.Windows.Forms.MessageBox.Show(" 클라우드에 자동 백업된 자료를 불러오는데 실패했습니다. 인터넷 연결을 확인해보세요. "); }
                    else
                    { show_popup_message("클라우드에 자동 백업된 자료를 불러오는데 실패했습니다. 인터넷 연결을 확인해보세요.", kjuclass.Form1.image_selection.완료취소X_알림_이미지); }
                }
                else
                {

                    if (!setsize)
                    { System.Windows.Forms.MessageBox.Show(" 클라우드에 자동 백업된 반 자료가 없습니다. "); }
                    else
                    { show_popup_message("클라우드에 자동 백업된 반 자료가 없습니다.", kjuclass.Form1.image_selection.완료알림X_알림_이미지); }
                }
            }
            ee.Dispose();
        }


        /// <summary>
        /// Login-time load of b_&lt;class&gt; into another folder.
        /// </summary>
        public bool load_cloudbackdb_login(string ayear, string ban_name, string usedir)
        {
            string filename = "b_" + ban_name;
            return load_cloudbackdb_login(ayear, ban_name, usedir, filename);
        }

        /// <summary>
        /// Loads b_&lt;class&gt;_as3 and, if that worked, deletes it from ban/&lt;year&gt;/. The
        /// method then returns the result of the deletion.
        /// </summary>
        public bool load_cloudbackdb_login_as3(string ayear, string ban_name, string usedir)
        {

            string filename = "b_" + ban_name + "_as3";
            if (!load_cloudbackdb_login(ayear, ban_name, usedir, filename))
            {
                return false;
            }

            dravalio.web_hamsu.Form1 ff = new dravalio.web_hamsu.Form1(1);
            return ff.del_file("ban/" + ayear + "/", filename);

        }

        /// <summary>
        /// Downloads dbname from ban/&lt;ayear&gt;/ into .\&lt;usedir&gt;\. The identity in that
        /// folder's usd.ini is read before the download; if the downloaded file names another user
        /// or name, those saved values are written back, except the year.
        /// </summary>
        public bool load_cloudbackdb_login(string ayear, string ban_name, string usedir, string dbname)
        {
            string chuserini = ".\\" + usedir + "\\" + "usd.ini";
            string origyear = inicls.IniControl.getIni(chuserini, "login", "ayear");
            string jiyuk = inicls.IniControl.getIni(chuserini, "login", "jiyuk");
            string ahak = inicls.IniControl.getIni(chuserini, "login", "ahak");
            string originalban = inicls.IniControl.getIni(chuserini, "login", "aban");
            string aname = inicls.IniControl.getIni(chuserini, "login", "aname");
            string curentuser = inicls.IniControl.getIni(chuserini, "login", "user");

            bool returs = false;

            string userdir = "ban/" + ayear + "/"; // webserver
            string buserdir = ".\\" + usedir + "\\"; // usedir

            dravalio.web_hamsu.Form1 ee = new dravalio.web_hamsu.Form1(1);
            if (ee.down_one_file_fromweb(userdir, buserdir, dbname, "mybackupdb", true, cloud_zip_password))
            {
                if (inicls.IniControl.getIni(buserdir + "usd.ini", "login", "user") != curentuser | aname != inicls.IniControl.getIni(buserdir + "usd.ini", "login", "aname"))
                {
                    inicls.IniControl.setIni(chuserini, "login", "jiyuk", jiyuk);
                    inicls.IniControl.setIni(chuserini, "login", "ahak", ahak);
                    inicls.IniControl.setIni(chuserini, "login", "aban", originalban);
                    inicls.IniControl.setIni(chuserini, "login", "aname", aname);
                    inicls.IniControl.setIni(chuserini, "login", "user", curentuser);
                }

                returs = true;
            }
            ee.Dispose();
            return returs;
        }

        /// <summary>
        /// At login, offers to load the automatic backup if it was saved after this computer last
        /// synced. The cloud text mac_&lt;class&gt; is split on ^, and its first part, the
        /// timestamp-ヲ-computer-name marker written by the backups, is compared with usd.ini
        /// login/last. A marker lacking either separator ends the check silently.
        /// </summary>
        public void auto_load_cloudbackdb_loging()
        {
            string ayear = inicls.IniControl.getIni(".\\usd.ini", "login", "ayear");
            string jiyuk = inicls.IniControl.getIni(".\\usd.ini", "login", "jiyuk");
            string ahak = inicls.IniControl.getIni(".\\usd.ini", "login", "ahak");
            string aban = inicls.IniControl.getIni(".\\usd.ini", "login", "aban");
            string aname = inicls.IniControl.getIni(".\\usd.ini", "login", "aname");
            string curentuser = inicls.IniControl.getIni(".\\usd.ini", "login", "user");

            string classnae = aban + "_a";
            string filename = "b_" + classnae;

            string userdir = "ban/" + ayear + "/";
            if (jiyuk == "개인")
            {
                userdir = get_gaein_webdir();
            }
            string buserdir = ".\\";

            dravalio.web_hamsu.Form1 ee = new dravalio.web_hamsu.Form1(1);

            string enddate = inicls.IniControl.getIni(".\\usd.ini", "login", "last");

            string[] user_macaddress_lastsave = ee.get_web_textfile_time(userdir + "mac_" + aban).Split(new char[] { '^' });
            if (user_macaddress_lastsave.Length < 2) { return; }
            string new_save_time = user_macaddress_lastsave[0];
            // An equal value means this install already holds that save.
            if (enddate == new_save_time) { ee.Dispose(); return; }

            string[] nowsave = new_save_time.Split(new char[] { 'ヲ' });
            if (nowsave.Length < 2) { return; }
            // The part after ヲ is the saving computer's name; the second ^ part is shown as the
            // time.
            string aaaaa = "최근에 사용했던 교육과정자료를 불러올까요?\r\n\r\n▶사용 컴퓨터 이름: " + nowsave[1] + "\r\n▶사용 시각: " + user_macaddress_lastsave[1];

            kjuclass.Form1 ff = new kjuclass.Form1(2, true, aaaaa, "예", "아니오", "취소", kjuclass.Form1.poptext_aligion.가운데);
            ff.kju_margin_x = 20; ff.kju_image_view = true; ff.kju_image_size = new System.Drawing.Size(40, 40);
            ff.kju_image = kjuclass.Form1.image_selection.전문_큰_외모티콘_이미지; ff.kju_Parent_location = this.pr_point; ff.kju_Parent_size = this.pr_size; ff.kju_X_move = -10;
            System.Windows.Forms.DialogResult sfd = ff.ShowDialog();
            // No stores the cloud marker in login/last, so the same save is not offered again.
            // Cancel leaves login/last unchanged, so the offer returns at the next login. Yes
            // continues.
            if (sfd != System.Windows.Forms.DialogResult.Yes)
            {
                if (sfd == System.Windows.Forms.DialogResult.No)
                {
                    inicls.IniControl.setIni(".\\usd.ini", "login", "last", user_macaddress_lastsave[0]);
                    return;
                }
                else if (sfd == System.Windows.Forms.DialogResult.Cancel)
                {
                    return;
                }
            }
            ff.Dispose();




            // webdown is emptied to receive the extraction.
            string temp_dir = "webdown";
            if (System.IO.Directory.Exists(temp_dir)) { System.IO.Directory.Delete(temp_dir, true); }
            System.IO.Directory.CreateDirectory(temp_dir);
            string filename2 = "mybackupdb";

            // The archive is saved in the working folder as mybackupdb.
            if (ee.down_one_file_fromweb(userdir, buserdir, "b_" + classnae, filename2, false, cloud_zip_password))
            {
                // Before the current files are replaced, the user folder is uploaded as the
                // class's one-time mybackup through cloud_sisuhak_form.Form2.backup_db_auto.
                dravalio.schoolmaster.cloud_sisuhak_form.Form2 ff23 = new dravalio.schoolmaster.cloud_sisuhak_form.Form2(1);
                ff23.backup_db_auto(curentuser);
                ff23.Dispose();


                dravalio.kju_zip_class.kju_zip kiz_2 = new dravalio.kju_zip_class.kju_zip();
                // Each extracted file overwrites its copy in both the working folder and the user
                // folder; the downloaded archive is deleted afterwards.
                kiz_2.unzip_files(filename2, temp_dir, cloud_zip_password);


                string[] fnamelist = System.IO.Directory.GetFiles(temp_dir);
                foreach (string h1 in fnamelist)
                {
                    string h3 = System.IO.Path.GetFileName(h1);

                    System.IO.File.Copy(h1, h3, true);
                    System.IO.File.Copy(h1, curentuser + "/" + h3, true);
                }
                System.IO.File.Delete(filename2);

                // If the backup came from another user or name, the working usd.ini identity is
                // reset to the values read at the start.
                if (inicls.IniControl.getIni(buserdir + "usd.ini", "login", "user") != curentuser | aname != inicls.IniControl.getIni(buserdir + "usd.ini", "login", "aname"))
                {

                    inicls.IniControl.setIni(buserdir + "usd.ini", "login", "jiyuk", jiyuk);
                    inicls.IniControl.setIni(buserdir + "usd.ini", "login", "ahak", ahak);
                    inicls.IniControl.setIni(buserdir + "usd.ini", "login", "aban", aban);
                    inicls.IniControl.setIni(buserdir + "usd.ini", "login", "aname", aname);
                    inicls.IniControl.setIni(buserdir + "usd.ini", "login", "user", curentuser);
                }
            }
            else
            {
                if (ee.file_exist(userdir + filename))
                {
                    System.Windows.Forms.MessageBox.Show(" 클라우드에 자동 백업된 자료를 불러오는데 실패했습니다. ");
                }
            }

            ee.Dispose();
        }

        /// <summary>
        /// Restores the one-time mybackup from ban/&lt;year&gt;/&lt;class&gt;/ into the user
        /// folder, then copies it into the working folder.
        /// </summary>
        public void load_cloudbackdb_mybackup()
        {
            string userdir = "ban/" + inicls.IniControl.getIni(".\\usd.ini", "login", "ayear") + "/" + inicls.IniControl.getIni(".\\usd.ini", "login", "aban") + "/";
            string buserdir = ".\\" + inicls.IniControl.getIni(".\\usd.ini", "login", "user") + "\\";

            dravalio.web_hamsu.Form1 ee = new dravalio.web_hamsu.Form1(1);

            if (ee.down_one_file_fromweb(userdir, buserdir, "mybackup", "mybackup", true, cloud_zip_password))
            {
                if (copydb_fromuser_toworkdir())
                {
                    System.Windows.Forms.MessageBox.Show(" 성공적으로 클라우드에 백업된 자료를 불러왔습니다. ");
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show(" 클라우드에 백업된 자료를 불러와서 적용시키는데 실패했습니다. ");
                }
            }
            else
            {
                if (ee.file_exist(userdir + "mybackup"))
                {
                    System.Windows.Forms.MessageBox.Show(" 클라우드에 백업된 자료를 불러오는데 실패했습니다. 인터넷 연결을 확인해보세요. ");
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show(" 클라우드에 백업된 반 자료가 없습니다. ");
                }
            }
            ee.Dispose();


        }

        /// <summary>
        /// Downloads mybackup into .\&lt;usedir&gt;\ without copying it anywhere else; true when
        /// the download succeeds.
        /// </summary>
        public bool load_cloudbackdb_login_mybackup(string ayear, string ban_name, string usedir)
        {
            bool returs = false;

            string userdir = "ban/" + ayear + "/" + ban_name + "/"; // webserver
            string buserdir = ".\\" + usedir + "\\"; // usedir

            dravalio.web_hamsu.Form1 ee = new dravalio.web_hamsu.Form1(1);
            if (ee.down_one_file_fromweb(userdir, buserdir, "mybackup", "mybackup", true, cloud_zip_password))
            {
                returs = true;
            }
            ee.Dispose();
            return returs;
        }

        /// <summary>
        /// Copies every top-level file of the user folder over the working folder. Any exception
        /// returns false, and files copied before it stay in place.
        /// </summary>
        public bool copydb_fromuser_toworkdir()
        {
            bool return_ok = true;
            try
            {
                string to_dir = System.IO.Directory.GetCurrentDirectory() + "/";
                string[] names = System.IO.Directory.GetFiles(System.IO.Directory.GetCurrentDirectory() + "/" + inicls.IniControl.getIni(".\\usd.ini", "login", "user"));
                foreach (string a in names)
                {
                    System.IO.File.Copy(a, to_dir + System.IO.Path.GetFileName(a), true);
                }
            }
            catch
            {
                return_ok = false;
            }
            return return_ok;
        }

        /// <summary>
        /// Button 웹서버저장: manual backup with popups.
        /// </summary>
        private void button4_Click(object sender, System.EventArgs e)
        {
            backupdb_cloud(true);
        }

        public bool backupdb_cloud()
        {
            return backupdb_cloud(false);
        }

        /// <summary>
        /// Manual backup to b_&lt;class&gt;. kjumessage both chooses popups over MessageBox and
        /// turns messages on.
        /// </summary>
        public bool backupdb_cloud(bool kjumessage) // 웹 자료를 백업시키는 것 
        {
            string failmessage = "자료를 클라우에 백업시키는데 실패했습니다. 인터넷연결을 확인해보세요.";
            string sucessmessage = " 성공적으로 자료를 클라우드에 백업시켰습니다.";
            string classnae = inicls.IniControl.getIni(".\\usd.ini", "login", "aban");
            string filename = "b_" + classnae;
            return backupdb_cloud(kjumessage, filename, failmessage, sucessmessage, kjumessage);
        }

        /// <summary>
        /// Uploads the user folder to the class cloud folder as upfilename. Four files are never
        /// uploaded: bname.mdb, gipil.mdb, danwonp.mdb and busd.ams. A file named like x.mdb.y,
        /// where y is not pie, stops everything with a warning before anything is uploaded.
        /// </summary>
        public bool backupdb_cloud(bool kjumessage, string upfilename, string failmessage, string sucessmessage, bool showmessage)
        {
            bool returns = false;

            System.Collections.Generic.List<string> nntr = new System.Collections.Generic.List<string>();
            nntr.Add("bname.mdb");
            nntr.Add("gipil.mdb");
            nntr.Add("danwonp.mdb");
            nntr.Add("busd.ams");

            System.Collections.Generic.List<string> cu_file = new System.Collections.Generic.List<string>();
            string[] needarr2 = System.IO.Directory.GetFiles(inicls.IniControl.getIni(".\\usd.ini", "login", "user"));
            string userdir = System.IO.Directory.GetCurrentDirectory() + "\\";
            foreach (string a in needarr2)
            {
                string toname = System.IO.Path.GetFileName(a);

                // sj1.mdb.abc has three parts with mdb second, so it stops the upload; sj1.mdb.pie
                // and sj1.mdb pass.
                string[] name_parts = System.IO.Path.GetFileName(toname).Split(new char[] { '.' });
                if (name_parts.Length >= 3)
                {
                    if (name_parts[1] == "mdb" && name_parts[2] != "pie")
                    {
                        System.Windows.Forms.MessageBox.Show("선생님 컴퓨터가 랜섬웨어에 감염된 것 같습니다.\r\n" +
                            "컴퓨터 바이러스 치료를 하셔야 합니다.");
                        return false;
                    }
                }

                if (!nntr.Contains(toname))
                {
                    // Prefixing the current directory turns the relative path a into an absolute
                    // one.
                    cu_file.Add(userdir + a);
                }
            }

            System.Collections.Generic.List<string> t_fname = new System.Collections.Generic.List<string>();
            t_fname.Add(upfilename);

            string ayear = inicls.IniControl.getIni(".\\usd.ini", "login", "ayear");
            string userdir2 = "ban/" + ayear + "/";

            if (inicls.IniControl.getIni(".\\usd.ini", "login", "jiyuk") == "개인")
            {
                userdir2 = get_gaein_webdir();
            }

            dravalio.web_hamsu.Form1 ja2 = new dravalio.web_hamsu.Form1(1);
            if (ja2.up_file_zip(userdir2, cu_file, cloud_zip_password, t_fname, true, "교육과정자료를 클라우드에 올리는 중입니다.", "성공적으로 교육과정자료를 클라우드에 올렸습니다."))
            {
                // For names with an underscore, such as b_3, the class part 3 names the backup
                // prefix and the marker. The existing b_3_a is passed to
                // bakcup_cloudfile_noloadingform with prefix ba_3_, the prefix the pruning step
                // looks for. The new upload is then copied to b_3_a and the time marker is
                // written.
                string[] arr24 = upfilename.Split(new char[] { '_' });
                if (arr24.Length >= 2)
                {
                    try
                    {
                        string downfilename = userdir2 + upfilename + "_a";
                        string backupfilename = "ba_" + arr24[1] + "_";
                        ja2.bakcup_cloudfile_noloadingform(downfilename, userdir2, backupfilename);
                    }
                    catch
                    {

                    }

                    try
                    {
                        ja2.copy_file(userdir2 + upfilename, userdir2 + upfilename + "_a");

                        System.DateTime dd = System.DateTime.Now;
                        // Marker format: yyyyMMddHHmmss, each part two digits via conv_2num, then
                        // ヲ and the computer name. It goes to login/last and to mac_<class>, which
                        // auto_load_cloudbackdb_loging compares.
                        string save_time = dd.Year + conv_2num(dd.Month.ToString()) + conv_2num(dd.Day.ToString()) + conv_2num(dd.Hour.ToString()) + conv_2num(dd.Minute.ToString()) + conv_2num(dd.Second.ToString()) + "ヲ" + System.Windows.Forms.SystemInformation.ComputerName;
                        inicls.IniControl.setIni(".\\usd.ini", "login", "last", save_time);
                        ja2.edit_web_textfile_withoutform(userdir2 + "mac_" + arr24[1], save_time);
                    }
                    catch
                    {

                    }
                }

                if (showmessage)
                {
                    if (kjumessage)
                    {
                        show_popup_message(sucessmessage, kjuclass.Form1.image_selection.완료_알림_이미지);
                    }
                    else
                    {
                        System.Windows.Forms.MessageBox.Show(sucessmessage);
                    }
                }
                returns = true;
            }
            else
            {
                if (showmessage)
                {
                    if (kjumessage)
                    {
                        show_popup_message(failmessage, kjuclass.Form1.image_selection.완료_알림_이미지);
                    }
                    else
                    {
                        System.Windows.Forms.MessageBox.Show(failmessage);
                    }
                }
            }
            ja2.Dispose();
            return returns;

        }

        /// <summary>
        /// Login-time manual backup of userdir to ban/&lt;year&gt;/b_&lt;ban_name&gt;. It uses the
        /// same four exclusions but has no file-name check, no _a copy and no marker.
        /// </summary>
        public bool backupdb_cloud_login(string year, string ban_name, string userdir)
        {
            bool returns = false;

            System.Collections.Generic.List<string> nntr = new System.Collections.Generic.List<string>();
            nntr.Add("bname.mdb");
            nntr.Add("gipil.mdb");
            nntr.Add("danwonp.mdb");
            nntr.Add("busd.ams");

            System.Collections.Generic.List<string> cu_file = new System.Collections.Generic.List<string>();
            string[] needarr2 = System.IO.Directory.GetFiles(userdir);
            string userd = System.IO.Directory.GetCurrentDirectory() + "\\";
            foreach (string a in needarr2)
            {
                if (!nntr.Contains(System.IO.Path.GetFileName(a)))
                {
                    cu_file.Add(userd + a);
                }
            }

            System.Collections.Generic.List<string> t_fname = new System.Collections.Generic.List<string>();
            t_fname.Add("b_" + ban_name);

            string userdir2 = "ban/" + year + "/";
            dravalio.web_hamsu.Form1 ja2 = new dravalio.web_hamsu.Form1(1);
            if (ja2.up_file_zip(userdir2, cu_file, cloud_zip_password, t_fname, true, "우리반 자료를 클라우드에 백업하는 중입니다.", "성공적으로 우리반 자료를 클라우드에 백업시켰습니다."))
            {
                returns = true;
            }

            ja2.Dispose();
            return returns;
        }

        // 웹 자동 백업
        public void auto_backupdb_cloud(bool failmessage)
        {
            if (!dravalio.schoolmaster.smhamsu.Class1.IsConnectedToInternet())
            {
                if (failmessage)
                {
                    System.Windows.Forms.MessageBox.Show("교육과정자료를 클라우에 백업하는 데 실패했습니다.\r\n" +
                           "다른 컴퓨터에서 교육과정작업을 이어서 하시려면 자료관리-도움말에서 파일로 저장해서 옮겨야합니다.");
                }
                return;
            }
            System.Collections.Generic.List<string> nntr = new System.Collections.Generic.List<string>();
            nntr.Add("bname.mdb");
            nntr.Add("gipil.mdb");
            nntr.Add("danwonp.mdb");
            nntr.Add("busd.ams");

            System.Collections.Generic.List<string> cu_file = new System.Collections.Generic.List<string>();
            string curentuser = inicls.IniControl.getIni(".\\usd.ini", "login", "user");
            string[] needarr2 = System.IO.Directory.GetFiles(curentuser);
            string userdir = System.IO.Directory.GetCurrentDirectory() + "\\";
            foreach (string a in needarr2)
            {
                string aa = System.IO.Path.GetFileName(a);
                string[] name_parts = System.IO.Path.GetFileName(aa).Split(new char[] { '.' });
                if (name_parts.Length >= 3)
                {
                    if (name_parts[1] == "mdb" && name_parts[2] != "pie")
                    {
                        System.Windows.Forms.MessageBox.Show("선생님 컴퓨터가 랜섬웨어에 감염된 것 같습니다.\r\n" +
                            "컴퓨터 바이러스 치료를 하셔야합니다.");
                        return;
                    }
                }

                if (!nntr.Contains(aa))
                {
                    cu_file.Add(userdir + a);
                }

            }

            System.DateTime sysdates = System.DateTime.Now;
            string allvbackups = sysdates.Year + conv_2num(sysdates.Month.ToString()) + conv_2num(sysdates.Day.ToString()) + conv_2num(sysdates.Hour.ToString()) + conv_2num(sysdates.Minute.ToString()) + conv_2num(sysdates.Second.ToString())
                + "ヲ" + System.Windows.Forms.SystemInformation.ComputerName;
            // The marker is written to both usd.ini files before the upload, so the user folder
            // carries the same value that mac_<class> receives afterwards.
            inicls.IniControl.setIni(".\\" + curentuser + "\\usd.ini", "login", "last", allvbackups);
            inicls.IniControl.setIni(".\\usd.ini", "login", "last", allvbackups);

            string classnae2 = inicls.IniControl.getIni(".\\usd.ini", "login", "aban");
            System.Collections.Generic.List<string> t_fname = new System.Collections.Generic.List<string>();
            t_fname.Add("b_" + classnae2 + "_a");

            string year = inicls.IniControl.getIni(".\\usd.ini", "login", "ayear");
            string userdirj = "ban/" + year + "/";

            bool is_gaein = false;
            if (inicls.IniControl.getIni(".\\usd.ini", "login", "jiyuk") == "개인")
            {
                is_gaein = true;
                userdirj = get_gaein_webdir();
            }


            System.Collections.Generic.List<string> needname = new System.Collections.Generic.List<string>();
            string upname1 = "webup\\b_" + classnae2 + "_a";
            string upname2 = "webup\\y_" + classnae2;

            string[] ddddd = cu_file.ToArray();
            dravalio.kju_zip_class.kju_zip kiz_24 = new dravalio.kju_zip_class.kju_zip();
            kiz_24.zip_files(ddddd, upname1, cloud_zip_password);
            needname.Add(upname1);

            if (classnae2 != "교육과정담당자")
            {
                // year_table.mdb is zipped without a password argument.
                kiz_24.zip_files(new string[] { "year_table.mdb" }, upname2);
                needname.Add(upname2);
            }



            dravalio.web_hamsu.Form1 iu45 = new dravalio.web_hamsu.Form1(1);

            // auto file backup
            try
            {
                // The current b_<class>_a and the prefix ba_<class>_ go to
                // bakcup_cloudfile_noloadingform before the upload replaces the file. An exception
                // here is ignored, and the upload still runs.
                string ayear = inicls.IniControl.getIni(".\\usd.ini", "login", "ayear");
                string userdiro = "ban/" + ayear + "/";
                if (is_gaein)
                {
                    userdiro = userdirj;
                }

                string downfilename = userdiro + "b_" + classnae2 + "_a";
                string backupfilename = "ba_" + classnae2 + "_";
                iu45.bakcup_cloudfile_noloadingform(downfilename, userdiro, backupfilename);
            }
            catch
            {
            }


            if (iu45.up_file(userdirj, needname, "클라우드에 자료를 백업하고 있습니다.", "자료를 성공적으로 저장시켰습니다."))
            {
                // The marker and the pruning run only after a successful upload.
                iu45.edit_web_textfile_withoutform(userdirj + "mac_" + classnae2, allvbackups);

                arragng_user_backup_db(iu45);
            }
            else
            {
                if (failmessage)
                {
                    System.Windows.Forms.MessageBox.Show("교육과정자료를 클라우에 백업하는 데 실패했습니다.\r\n다른 컴퓨터에서 교육과정작업을 이어서 하시려면 자료관리-도움말에서 파일로 저장해서 옮겨야합니다.");

                }
            }
            iu45.Dispose();
        }


        /// <summary>
        /// Writes this computer's MAC address, when one is found, into mac_&lt;class&gt; under
        /// ban/&lt;year&gt;/. Returns whether the write succeeded, and false on any exception.
        /// </summary>
        private bool auto_backup_macadress_cloud()
        {
            bool returns = false;
            try
            {
                string ayear = inicls.IniControl.getIni(".\\usd.ini", "login", "ayear");
                string userdir2 = "ban/" + ayear + "/";
                string classnae2 = inicls.IniControl.getIni(".\\usd.ini", "login", "aban");
                dravalio.web_hamsu.Form1 ja2 = new dravalio.web_hamsu.Form1(1);

                dravalio.schoolmaster.smhamsu.Form_smhamsu wwq = new dravalio.schoolmaster.smhamsu.Form_smhamsu(1);
                string macqq = wwq.GetMacAddress(true);
                if (macqq != null && macqq != "")
                {
                    returns = ja2.edit_web_textfile_withoutform(userdir2 + "mac_" + classnae2, macqq);
                }
                ja2.Dispose();
            }
            catch
            {
            }
            return returns;
        }

        /// <summary>
        /// Prunes the dated ba_&lt;class&gt;_&lt;stamp&gt; copies in the class cloud folder.
        /// </summary>
        private bool arragng_user_backup_db(dravalio.web_hamsu.Form1 webham)
        {
            string ayear = inicls.IniControl.getIni(".\\usd.ini", "login", "ayear");
            string classnae = inicls.IniControl.getIni(".\\usd.ini", "login", "aban");

            string userdir2 = "ban/" + ayear + "/";

            if (inicls.IniControl.getIni(".\\usd.ini", "login", "jiyuk") == "개인")
            {
                userdir2 = get_gaein_webdir();
            }

            // A single ロ entry means the listing failed. Otherwise the first entry, which must be
            // 14 characters, gives the reference day in its first 8 characters.
            System.Collections.Generic.List<string> filenames = webham.load_filename_nowtime_from_web_noform(userdir2);

            if (filenames.Count == 1 && filenames[0] == "ロ") { return false; }
            string newup_date = filenames[0];
            if (newup_date.Length == 14) { newup_date = newup_date.Substring(0, 8); } else { return false; }
            // With five entries or fewer, nothing is pruned.
            if (filenames.Count <= 5) { return true; }

            System.Collections.Generic.List<string> filenamesbak = new System.Collections.Generic.List<string>();
            foreach (string q1 in filenames)
            {
                try
                {
                    if (q1.Length < 3) { continue; }
                    string prefix = q1.Substring(0, 3);

                    if (prefix == "ba_")
                    {
                        string[] name_parts = q1.Split(new char[] { '_' });
                        // Only names with exactly three '_' parts, starting with ba and this
                        // class, are counted.
                        if (name_parts.Length != 3) { continue; }

                        if (name_parts[0] != "ba") { continue; }
                        if (name_parts[1] != classnae) { continue; }

                        filenamesbak.Add(q1);
                    }
                }
                catch
                {

                }
            }


            int maxfilecount = 8; //full backup_file
            // Keeps the newest copy from each of up to nine distinct days, plus up to three more
            // from the reference day, and deletes the rest. It runs only when more than eight
            // copies exist. Twelve copies all from the reference day keep four and delete eight.
            int parameterw = maxfilecount + 1; //full backup_file

            if (filenamesbak.Count > maxfilecount) { // max_file 개까지 저장

                // Stamps are fixed-width, so descending text order puts the newest first. A stamp
                // that is not 14 characters is skipped and never deleted.
                filenamesbak.Sort();
                filenamesbak.Reverse();


                System.Collections.Generic.List<string> alldates = new System.Collections.Generic.List<string>();
                System.Collections.Generic.List<string> olddelete = new System.Collections.Generic.List<string>();
                System.Collections.Generic.List<string> update3max = new System.Collections.Generic.List<string>();

                foreach (string q2 in filenamesbak)
                {

                    string[] name_parts = q2.Split(new char[] { '_' });
                    if (name_parts.Length != 3) { continue; }
                    if (name_parts[2].Length != 14) { continue; }

                    string alldate = name_parts[2].Substring(0, 8);
                    if (!alldates.Contains(alldate) && alldates.Count < parameterw) { alldates.Add(alldate); } //full backup_file
                    else
                    {
                        try
                        {

                            if (alldate == newup_date)
                            {
                                if (update3max.Count < 3)
                                {
                                    update3max.Add(alldate);
                                }
                                else { olddelete.Add(q2); }
                            }
                            else
                            {
                                olddelete.Add(q2);
                            }
                        }
                        catch
                        {
                            continue;
                        }
                    }
                }

                if (olddelete.Count > 0)
                {
                    try
                    {
                        webham.del_files_noform(userdir2, olddelete);
                    }
                    catch
                    {
                    }
                }

            }
            return true;
        }

        /// <summary>
        /// Creates its own web object for the overload below and disposes it afterwards.
        /// </summary>
        public bool arragng_user_backup_db2(string dir_fromschool, string filejj, int maxnum)
        {
            dravalio.web_hamsu.Form1 where = new dravalio.web_hamsu.Form1(1);
            bool returns = arragng_user_backup_db2(where, dir_fromschool, filejj, maxnum);
            where.Dispose();
            return returns;
        }

        /// <summary>
        /// General form of arragng_user_backup_db for any folder and name prefix filejj. maxnum
        /// replaces both the five-entry threshold and the eight-copy limit, so maxnum + 1 days are
        /// kept. Any exception returns false.
        /// </summary>
        public bool arragng_user_backup_db2(dravalio.web_hamsu.Form1 webham, string dir_fromschool, string filejj, int maxnum)
        {
            try
            {

                System.Collections.Generic.List<string> filenames = webham.load_filename_nowtime_from_web_noform(dir_fromschool);

                if (filenames.Count == 1 && filenames[0] == "ロ") { return false; }
                string newup_date = filenames[0];
                if (newup_date.Length == 14) { newup_date = newup_date.Substring(0, 8); } else { return false; }
                if (filenames.Count <= maxnum) { return true; }

                System.Collections.Generic.List<string> filenamesbak = new System.Collections.Generic.List<string>();
                foreach (string q1 in filenames)
                {
                    try
                    {
                        if (q1.Length <= filejj.Length) { continue; }

                        // A starts-with test: replacing filejj by の leaves の first only when the
                        // name begins with filejj, as in ba_3_ followed by a stamp.
                        if (q1.Replace(filejj, "の")[0].ToString() == "の")
                        {
                            filenamesbak.Add(q1);
                        }
                    }
                    catch
                    {

                    }
                }

                int maxfilecount = maxnum;
                int parameterw = maxfilecount + 1; //full backup_file

                if (filenamesbak.Count > maxfilecount) { // max_file 개까지 저장

                    filenamesbak.Sort();
                    filenamesbak.Reverse();


                    System.Collections.Generic.List<string> alldates = new System.Collections.Generic.List<string>();
                    System.Collections.Generic.List<string> olddelete = new System.Collections.Generic.List<string>();
                    System.Collections.Generic.List<string> update3max = new System.Collections.Generic.List<string>();

                    foreach (string q2 in filenamesbak)
                    {

                        // What remains after removing filejj must be a 14-character stamp.
                        string alldate123 = q2.Replace(filejj, "");
                        if (alldate123.Length != 14) { continue; }

                        string alldate = alldate123.Substring(0, 8);
                        if (!alldates.Contains(alldate) && alldates.Count < parameterw) { alldates.Add(alldate); } //full backup_file
                        else
                        {
                            try
                            {
                                if (alldate == newup_date)
                                {
                                    if (update3max.Count < 3)
                                    {
                                        update3max.Add(alldate);
                                    }
                                    else { olddelete.Add(q2); }
                                }
                                else
                                {
                                    olddelete.Add(q2);
                                }
                            }
                            catch
                            {
                                continue;
                            }
                        }
                    }

                    if (olddelete.Count > 0)
                    {
                        try
                        {
                            webham.del_files_noform(dir_fromschool, olddelete);
                        }
                        catch
                        {
                        }
                    }

                }
                return true;

            }
            catch
            {
                return false;
            }

        }


        // 웹 자동 백업 -- 일회용 클라우드 자료
        public void backupdb_cloud_mybackup()
        {
            System.Collections.Generic.List<string> nntr = new System.Collections.Generic.List<string>();
            nntr.Add("bname.mdb");
            nntr.Add("gipil.mdb");

            System.Collections.Generic.List<string> cu_file = new System.Collections.Generic.List<string>();
            string[] needarr2 = System.IO.Directory.GetFiles(inicls.IniControl.getIni(".\\usd.ini", "login", "user"));
            string userdir = System.IO.Directory.GetCurrentDirectory() + "\\";
            foreach (string a in needarr2)
            {
                if (!nntr.Contains(System.IO.Path.GetFileName(a)))
                {
                    cu_file.Add(userdir + a);
                }

            }

            System.Collections.Generic.List<string> t_fname = new System.Collections.Generic.List<string>();
            t_fname.Add("mybackup");

            string userdir2 = "ban/" + inicls.IniControl.getIni(".\\usd.ini", "login", "ayear") + "/" + inicls.IniControl.getIni(".\\usd.ini", "login", "aban") + "/";
            dravalio.web_hamsu.Form1 ja = new dravalio.web_hamsu.Form1(1);
            if (ja.up_file_zip(userdir2, cu_file, cloud_zip_password, t_fname, true, "우리반 교육과정자료를 클라우드에 백업하는 중입니다.", "성공적으로 교육과정자료를 클라우드에 백업시켰습니다."))
            {
                System.Windows.Forms.MessageBox.Show(" 성공적으로 자료를 클라우드에 백업시켰습니다. ");
            }
            else
            {
                System.Windows.Forms.MessageBox.Show(" 자료를 클라우에 백업시키는데 실패했습니다. 인터넷연결을 확인해보세요. ");
            }
            ja.Dispose();
        }

        /// <summary>
        /// Uploads every file of userdir, with no exclusions, as mybackup under
        /// ban/&lt;year&gt;/&lt;ban_name&gt;/. cloud_sisuhak_form.Form2.backup_db_auto calls it
        /// before auto_load_cloudbackdb_loging replaces local data.
        /// </summary>
        public bool backupdb_cloud_login_mybackup(string year, string ban_name, string userdir)
        {
            bool returns = false;

            System.Collections.Generic.List<string> cu_file = new System.Collections.Generic.List<string>();
            string[] needarr2 = System.IO.Directory.GetFiles(userdir);
            string userd = System.IO.Directory.GetCurrentDirectory() + "\\";
            foreach (string a in needarr2)
            {
                cu_file.Add(userd + a);

            }

            System.Collections.Generic.List<string> t_fname = new System.Collections.Generic.List<string>();
            t_fname.Add("mybackup");

            string userdir2 = "ban/" + year + "/" + ban_name + "/";
            dravalio.web_hamsu.Form1 ja = new dravalio.web_hamsu.Form1(1);
            if (ja.up_file_zip(userdir2, cu_file, cloud_zip_password, t_fname, true, "우리반 교육과정자료를 클라우드에 백업하는 중입니다.", "성공적으로 교육과정자료를 클라우드에 백업시켰습니다."))
            {
                returns = true;
            }
            ja.Dispose();
            return returns;
        }

        /// <summary>
        /// Pads a one-character number string: 9 gives 09.
        /// </summary>
        private string conv_2num(string a)
        {
            if (a.Length == 1) { return ("0" + a); }
            return a;
        }

        /// <summary>
        /// Single-button popup (확 인) positioned from pr_point and pr_size; its result is not used.
        /// </summary>
        private void show_popup_message(string aa, kjuclass.Form1.image_selection icon)
        {
            kjuclass.Form1 fcc = new kjuclass.Form1(1, true, aa, "확 인", "아니오", "취소", kjuclass.Form1.poptext_aligion.가운데);
            fcc.kju_margin_x = 20; fcc.kju_image_view = true; fcc.kju_image_size = new System.Drawing.Size(40, 40);
            fcc.kju_image = icon; fcc.kju_Parent_location = pr_point; fcc.kju_Parent_size = pr_size; fcc.kju_X_move = -10;
            System.Windows.Forms.DialogResult sdf = fcc.ShowDialog();
            fcc.Dispose();
        }

        /// <summary>
        /// Downloads class backups for one grade (syear), or for every grade with "0", into allban
        /// and extracts them under unzipdir. It stops with a popup when the user is not registered,
        /// the computer is offline, the class information cannot be fetched, or a needed grade has
        /// no classes. tosavefiles returns the local names &lt;grade&gt;_&lt;class&gt;, sorted.
        /// </summary>
        public bool download_bandb(string syear, out System.Collections.Generic.List<string> tosavefiles, string unzipdir, bool jundam, bool confirm_baninfo)
        {

            tosavefiles = new System.Collections.Generic.List<string>();

            if (dravalio.schoolmaster.smhamsu.Class1.reg_user_not())
            {
                show_popup_message("본 양식은 학교로 등록한 선생님만 이용가능합니다.", kjuclass.Form1.image_selection.완료취소X_알림_이미지);
                return false;
            }

            if (!dravalio.schoolmaster.smhamsu.Class1.IsConnectedToInternet())
            {
                show_popup_message("컴퓨터가 인터넷에 연결되지 않았습니다.\r\n전학년 시간표 출력은 인터넷에 연결되어야지 출력 가능합니다\r\n먼저 인터넷 연결을 확인해 주세요.", kjuclass.Form1.image_selection.완료취소X_알림_이미지);
                return false;
            }


            System.Collections.Generic.List<string>[] banswq = new dravalio.schoolmaster.setting_ban.Form1(1).get_baninfo(false, false);
            if (banswq == null)
            {
                show_popup_message("등록된 반 정보를 가져오는 데 실패했습니다.\r\n먼저 인터넷 연결을 확인해 주세요.", kjuclass.Form1.image_selection.완료취소X_알림_이미지);
                return false;
            }

            string aa = "";
            // Grades 1 to 6 with no classes are collected, for example 2,5. With syear "0" any
            // such grade blocks the download; otherwise only the chosen grade matters.
            for (int i = 1; i < 7; i++)
            {
                if (banswq[i].Count == 0) { aa = aa + i.ToString() + ","; }
            }
            aa = aa.TrimEnd(new char[] { ',' });
            if (syear == "0" && aa != "")
            {
                show_popup_message(aa + "학년의 반 정보가 등록되지 않았습니다.\r\n먼저 교육과정담당자로 로그인해서 반등록-관리 메뉴에서 반정보를 입력해 주세요.", kjuclass.Form1.image_selection.완료취소X_알림_이미지);
                return false;
            }

            else if (syear != "0" && aa.Contains(syear))
            {
                show_popup_message(syear + "학년의 반 정보가 등록되지 않았습니다.\r\n먼저 교육과정담당자로 로그인해서 반등록-관리 메뉴에서 반정보를 입력해 주세요.", kjuclass.Form1.image_selection.완료취소X_알림_이미지);
                return false;
            }




            System.Collections.Generic.List<string> aaa1 = new System.Collections.Generic.List<string>();
            System.Collections.Generic.List<string> aaa2 = new System.Collections.Generic.List<string>();
            System.Collections.Generic.List<string> aaa3 = new System.Collections.Generic.List<string>();
            System.Collections.Generic.List<string> aaa4 = new System.Collections.Generic.List<string>();

            System.Collections.Generic.List<string> needdown12 = new System.Collections.Generic.List<string>();
            System.Collections.Generic.List<string> needdown13 = new System.Collections.Generic.List<string>();
            System.Collections.Generic.List<string> needdown14 = new System.Collections.Generic.List<string>();
            System.Collections.Generic.List<string> needdown15 = new System.Collections.Generic.List<string>();
            System.Collections.Generic.List<string> needdown16 = new System.Collections.Generic.List<string>();
            System.Collections.Generic.List<string> needdown17 = new System.Collections.Generic.List<string>();
            System.Collections.Generic.List<string> needdown18 = new System.Collections.Generic.List<string>();
            System.Collections.Generic.List<string>[] need9 = { needdown12, needdown13, needdown14, needdown15, needdown16, needdown17, needdown18 };

            string por0 = "▶전담: ";
            string por1 = "▶1학년: ";
            string por2 = "▶2학년: ";
            string por3 = "▶3학년: ";
            string por4 = "▶4학년: ";
            string por5 = "▶5학년: ";
            string por6 = "▶6학년: ";
            string[] palist = { por0, por1, por2, por3, por4, por5, por6 };



            string diss1d = "";

            // For all grades, index 0 (the 전담 list) is included only when jundam is set.
            if (syear == "0")
            {
                int qqt = 1;
                if (jundam) { qqt = 0; }

                for (int i = qqt; i < banswq.Length - 1; i++)
                {
                    foreach (string alltag in banswq[i])
                    {
                        // conv_2_isnum pads numeric class names (3 becomes 03) so local names sort
                        // by class. Each class keeps its cloud folder, automatic name, manual name
                        // and local name at the same index.
                        need9[i].Add(conv_2_isnum(alltag));
                        aaa1.Add("ban/" + i.ToString() + "/");
                        aaa2.Add("b_" + alltag + "_a");
                        aaa3.Add("b_" + alltag);
                        tosavefiles.Add(i.ToString() + "_" + conv_2_isnum(alltag));
                    }
                }

                for (int i = 0; i < need9.Length; i++)
                {
                    need9[i].Sort();
                    foreach (string oper in need9[i])
                    {
                        // Summary lines read like ▶3학년: 1반, 2반; the 전담 line has no 반.
                        if (i != 0)
                        {
                            palist[i] = palist[i] + conv_isnum_string(oper) + "반, ";
                        }
                        else
                        {
                            palist[i] = palist[i] + conv_isnum_string(oper) + ", ";
                        }
                    }
                }

                for (int i = qqt; i < palist.Length; i++)
                {
                    diss1d += palist[i].Trim().TrimEnd(new char[] { ',' }) + "\r\n";
                }
            }
            else
            {
                int cls = System.Int32.Parse(syear);

                foreach (string alltag in banswq[cls])
                {
                    need9[cls].Add(conv_2_isnum(alltag));
                    aaa1.Add("ban/" + cls.ToString() + "/");
                    aaa2.Add("b_" + alltag + "_a");
                    aaa3.Add("b_" + alltag);
                    tosavefiles.Add(cls.ToString() + "_" + conv_2_isnum(alltag));
                }
                need9[cls].Sort();
                foreach (string oper in need9[cls])
                {
                    if (cls != 0)
                    {
                        palist[cls] = palist[cls] + conv_isnum_string(oper) + "반, ";
                    }
                    else
                    {
                        palist[cls] = palist[cls] + conv_isnum_string(oper) + ", ";
                    }
                }

                diss1d += palist[cls].Trim().TrimEnd(new char[] { ',' }) + "\r\n";
            }

            bool same_ban = true;
            if (inicls.IniControl.getIni(".\\sj.ini", "set", "baninfomenu") == "0")
            {
                same_ban = false;
            }

            // The confirmation appears only when requested and sj.ini set/baninfomenu is not 0;
            // any result other than OK cancels.
            if (confirm_baninfo && same_ban)
            {
                pop_confirm popp = new pop_confirm();
                popp.Nae = diss1d.Trim().TrimEnd(new char[] { '\n' }).TrimEnd(new char[] { '\r' });

                if (popp.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                {
                    return false;
                }
            }




            if (!System.IO.Directory.Exists("allban")) { System.IO.Directory.CreateDirectory("allban"); }

            // Downloads happen once. When they finish, sj1.ini down/allbdown is set to 1, and
            // later calls return the sorted names right away, without downloading or extracting.
            if (inicls.IniControl.getIni(".\\sj1.ini", "down", "allbdown") != "1")
            {
                dravalio.web_hamsu.Form1 qqqqq = new dravalio.web_hamsu.Form1(1);

                qqqqq.Center_position = true;
                if (!qqqqq.down_file_fromweb(aaa1, ".\\allban\\", aaa2, tosavefiles, false, "0"))
                {
                    this.Cursor = System.Windows.Forms.Cursors.Default;
                    show_popup_message("반별자료를 내려받는 데 실패했습니다. 인터넷 연결을 확인하신 후에 다시 시도해 보세요.", kjuclass.Form1.image_selection.완료알림X_알림_이미지);
                    return false;
                }


                System.Collections.Generic.List<string> needdown1 = new System.Collections.Generic.List<string>();
                System.Collections.Generic.List<string> needdown2 = new System.Collections.Generic.List<string>();
                System.Collections.Generic.List<string> needdown3 = new System.Collections.Generic.List<string>();
                for (int i = 0; i < tosavefiles.Count; i++)
                {
                    // A class whose automatic file is missing or smaller than 2000 bytes is
                    // fetched again under its manual name b_<class>.
                    if (aaa2[i][0].ToString() == "b")
                    {
                        string ff23r2 = "allban\\" + tosavefiles[i];
                        if (!System.IO.File.Exists(ff23r2))
                        {
                            needdown2.Add(aaa3[i]);
                            needdown1.Add(aaa1[i]);
                            needdown3.Add(tosavefiles[i]);
                        }
                        else
                        {
                            System.IO.FileInfo ff2 = new System.IO.FileInfo(ff23r2);
                            if (ff2.Length < 2000)
                            {
                                needdown2.Add(aaa3[i]);
                                needdown1.Add(aaa1[i]);
                                needdown3.Add(tosavefiles[i]);
                            }
                        }
                    }
                }

                if (needdown2.Count > 0)
                {
                    qqqqq.down_file_fromweb(needdown1, ".\\allban\\", needdown2, needdown3, false, "0");
                }

                inicls.IniControl.setIni(".\\sj1.ini", "down", "allbdown", "1");
            }
            else
            {
                tosavefiles.Sort();
                return true;
            }


            // Sorting waits until after the retry loop, which pairs entries by index.
            tosavefiles.Sort();

            if (unzipdir != "")
            {
                if (!System.IO.Directory.Exists(unzipdir)) { System.IO.Directory.CreateDirectory(unzipdir); }

                string ff4444 = cloud_zip_password;

                dravalio.kju_zip_class.kju_zip kiz_24 = new dravalio.kju_zip_class.kju_zip();
                foreach (string aab in tosavefiles)
                {
                    string fullname2 = "allban\\" + aab;
                    if (System.IO.File.Exists(fullname2))
                    {
                        string todir = unzipdir + "\\" + aab;
                        if (!System.IO.Directory.Exists(todir)) { System.IO.Directory.CreateDirectory(todir); }

                        // Grade 0 archives are extracted only with jundam. Each goes to
                        // unzipdir\<local name> with the cloud password, and a failure is ignored.
                        if (aab[0].ToString() != "0" || jundam)
                        {
                            try
                            {
                                dravalio.kju_zip_class.Form_progressbar ddde4 = new dravalio.kju_zip_class.Form_progressbar(fullname2, todir, ff4444, "반자료를 정렬하고 있습니다.");
                                ddde4.ShowDialog();
                                ddde4.Dispose();
                            }
                            catch
                            {
                            }
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Defaults: unzipdir allban2 and padded class numbers.
        /// </summary>
        public bool download_bandb_fromlist(System.Collections.Generic.List<string> downfiles, bool jundam, bool autosave)
        {

            return download_bandb_fromlist(downfiles, jundam, autosave, "allban2");
        }

        public bool download_bandb_fromlist(System.Collections.Generic.List<string> downfiles, bool jundam, bool autosave, string unzipdir)
        {
            return download_bandb_fromlist(downfiles, jundam, autosave, unzipdir, true);
        }

        /// <summary>
        /// Downloads the listed &lt;grade&gt;_&lt;class&gt; backups into allban and extracts them
        /// under unzipdir. autosave selects b_&lt;class&gt;_a, and ban2num pads the local name (3_3
        /// becomes 3_03). Unlike download_bandb, there is no confirmation and no once-only download
        /// flag.
        /// </summary>
        public bool download_bandb_fromlist(System.Collections.Generic.List<string> downfiles, bool jundam, bool autosave, string unzipdir, bool ban2num)
        {
            if (dravalio.schoolmaster.smhamsu.Class1.reg_user_not())
            {
                show_popup_message("본 양식은 학교로 등록한 선생님만 이용가능합니다.", kjuclass.Form1.image_selection.완료취소X_알림_이미지);
                return false;
            }

            if (!dravalio.schoolmaster.smhamsu.Class1.IsConnectedToInternet())
            {
                show_popup_message("컴퓨터가 인터넷에 연결되지 않았습니다.\r\n인터넷에 연결되어야지 출력 가능합니다\r\n먼저 인터넷 연결을 확인해 주세요.", kjuclass.Form1.image_selection.완료취소X_알림_이미지);
                return false;
            }

            // An empty unzipdir falls back to allban2, so the extraction block below always runs.
            if (unzipdir == "") { unzipdir = "allban2"; }

            System.Collections.Generic.List<string> aaa1 = new System.Collections.Generic.List<string>();
            System.Collections.Generic.List<string> aaa2 = new System.Collections.Generic.List<string>();
            System.Collections.Generic.List<string> aaa3 = new System.Collections.Generic.List<string>();
            foreach (string ff3 in downfiles)
            {
                string[] ffhhgh = ff3.Split(new char[] { '_' });
                if (ffhhgh.Length >= 2)
                {
                    aaa1.Add("ban/" + ffhhgh[0] + "/");
                    if (ban2num)
                    {
                        aaa3.Add(ffhhgh[0] + "_" + conv_2_isnum(ffhhgh[1]));
                    }
                    else
                    {
                        aaa3.Add(ffhhgh[0] + "_" + ffhhgh[1]);
                    }

                    if (autosave)
                    {
                        aaa2.Add("b_" + ffhhgh[1] + "_a");
                    }
                    else
                    {
                        aaa2.Add("b_" + ffhhgh[1]);
                    }
                }
            }

            if (!System.IO.Directory.Exists("allban")) { System.IO.Directory.CreateDirectory("allban"); }

            dravalio.web_hamsu.Form1 qqqqq = new dravalio.web_hamsu.Form1(1);

            qqqqq.Center_position = true;
            if (qqqqq.down_file_fromweb(aaa1, ".\\allban\\", aaa2, aaa3, false, "0"))
            {
                this.Cursor = System.Windows.Forms.Cursors.Default;
            }
            else
            {
                this.Cursor = System.Windows.Forms.Cursors.Default;
                return false;
            }

            // 다운로드되지 않은 파일을 체크함. 
            if (autosave)
            {
                // Only with autosave: a file that is missing or smaller than 2760 bytes is fetched
                // again under the name without _a, made by cutting the last two characters.
                System.Collections.Generic.List<string> needdown1 = new System.Collections.Generic.List<string>();
                System.Collections.Generic.List<string> needdown2 = new System.Collections.Generic.List<string>();
                System.Collections.Generic.List<string> needdown3 = new System.Collections.Generic.List<string>();
                for (int i = 0; i < aaa3.Count; i++)
                {
                    string ff23r2 = "allban\\" + aaa3[i];
                    if (System.IO.File.Exists(ff23r2))
                    {
                        System.IO.FileInfo ff2 = new System.IO.FileInfo(ff23r2);
                        if (ff2.Length < 2760)
                        {
                            needdown1.Add(aaa2[i].Substring(0, aaa2[i].Length - 2));
                            needdown2.Add(aaa3[i]);
                            needdown3.Add(aaa1[i]);
                        }
                    }
                    else
                    {
                        needdown1.Add(aaa2[i].Substring(0, aaa2[i].Length - 2));
                        needdown2.Add(aaa3[i]);
                        needdown3.Add(aaa1[i]);
                    }
                }
                if (needdown1.Count > 0)
                {
                    qqqqq.down_file_fromweb(needdown3, ".\\allban\\", needdown1, needdown2, false, "0");
                }
            }

            if (unzipdir != "")
            {
                if (!System.IO.Directory.Exists(unzipdir)) { System.IO.Directory.CreateDirectory(unzipdir); }

                string ff4444 = cloud_zip_password;

                dravalio.kju_zip_class.kju_zip kiz_24 = new dravalio.kju_zip_class.kju_zip();
                foreach (string aab in aaa3)
                {
                    string fullname2 = "allban\\" + aab;
                    if (System.IO.File.Exists(fullname2))
                    {
                        string[] aabparts = aab.Split(new char[] { '_' });
                        string todir = unzipdir + "\\" + aab;
                        if (!System.IO.Directory.Exists(todir)) { System.IO.Directory.CreateDirectory(todir); }

                        // Grade 0 needs jundam, and names without an underscore are not extracted.
                        if ((aabparts[0] != "0" || jundam) && aabparts.Length >= 2)
                        {
                            try
                            {
                                dravalio.kju_zip_class.Form_progressbar ddde4 = new dravalio.kju_zip_class.Form_progressbar(fullname2, todir, ff4444, "반자료를 정렬하고 있습니다.");
                                ddde4.ShowDialog();
                                ddde4.Dispose();
                            }
                            catch
                            {
                            }
                        }
                    }
                }
            }

            return true;
        }


        /// <summary>
        /// Prepares one week's data for each requested &lt;grade&gt;_&lt;class&gt;. When the cloud
        /// has a weekly file h_&lt;semester&gt;_&lt;week&gt;_&lt;grade&gt;_&lt;class&gt; in
        /// jugan/&lt;semester&gt;/, that file is used; otherwise the class backup is fetched as in
        /// download_bandb_fromlist. Optionally one gy_ file per grade is added. downok_list
        /// receives allban2\&lt;folder&gt;\ for each class that took the backup route.
        /// </summary>
        public bool download_bandb_for_weekhwp(System.Collections.Generic.List<string> downfiles, bool jundam, bool autosave, string hakgi
                               , string weekt, out System.Collections.Generic.List<string> downok_list, bool down_gajungtong)
        {
            bool retok = true;
            downok_list = new System.Collections.Generic.List<string>();

            if (dravalio.schoolmaster.smhamsu.Class1.reg_user_not())
            {
                show_popup_message("본 양식은 학교로 등록한 선생님만 이용가능합니다.", kjuclass.Form1.image_selection.완료취소X_알림_이미지);
                return false;
            }

            if (!dravalio.schoolmaster.smhamsu.Class1.IsConnectedToInternet())
            {
                show_popup_message("컴퓨터가 인터넷에 연결되지 않았습니다.\r\n인터넷에 연결되어야지 출력 가능합니다\r\n먼저 인터넷 연결을 확인해 주세요.", kjuclass.Form1.image_selection.완료취소X_알림_이미지);
                return false;
            }


            // Class backups are always extracted under allban2 here.
            string unzipdir = "allban2";

            System.Collections.Generic.List<string> aaa1 = new System.Collections.Generic.List<string>();
            System.Collections.Generic.List<string> aaa2 = new System.Collections.Generic.List<string>();
            System.Collections.Generic.List<string> aaa4 = new System.Collections.Generic.List<string>();
            System.Collections.Generic.List<string> aaa3 = new System.Collections.Generic.List<string>();

            dravalio.web_hamsu.Form1 ff23r2 = new dravalio.web_hamsu.Form1(1);


            System.Collections.Generic.List<string> aaw = new System.Collections.Generic.List<string>(30);
            System.Collections.Generic.List<string> cloud_nae = new System.Collections.Generic.List<string>(30);
            // Cloud weekly names are split into at least five parts, and those for this semester
            // and week are kept as grade_class with the class unpadded. h_1_12_3_02, for semester
            // 1 and week 12, gives 3_2 and matches the request 3_2.
            foreach (string q1 in get_webweekhwp_filelist(hakgi, ff23r2))
            {
                string[] q2 = q1.Split(new char[] { '_' });
                if (q2.Length >= 5)
                {
                    if (q2[1] != hakgi || q2[2] != weekt) { continue; }

                    cloud_nae.Add(q2[3] + "_" + q2[4]);
                    aaw.Add(q2[3] + "_" + conv_isnum_string(q2[4]));
                }
            }



            System.Collections.Generic.List<string> gajungtong_down = new System.Collections.Generic.List<string>();
            foreach (string ff3 in downfiles)
            {
                string[] ffhhgh = ff3.Split(new char[] { '_' });


                if (ffhhgh.Length >= 2)
                {
                    if (aaw.Contains(ff3))
                    {
                        // Weekly file: its local name h_<grade>_<class> has three parts, which the
                        // extraction step uses to send it to weekhwp. The value 000 fills the
                        // fallback slot.
                        aaa1.Add("jugan/" + hakgi + "/");
                        aaa3.Add("h_" + ffhhgh[0] + "_" + conv_2_isnum(ffhhgh[1]));
                        aaa2.Add("h_" + hakgi + "_" + weekt + "_" + ffhhgh[0] + "_" + conv_2_isnum(ffhhgh[1]));
                        aaa4.Add("000");
                    }
                    else
                    {
                        aaa1.Add("ban/" + ffhhgh[0] + "/");

                        string ban_folder = ffhhgh[0] + "_" + conv_2_isnum(ffhhgh[1]);
                        aaa3.Add(ban_folder);
                        downok_list.Add(unzipdir + "\\" + ban_folder + "\\");

                        // The fallback slot holds the other backup name, so a failed _a download
                        // is retried as b_<class>, and the reverse.
                        if (autosave)
                        {
                            aaa2.Add("b_" + ffhhgh[1] + "_a");
                            aaa4.Add("b_" + ffhhgh[1]);
                        }
                        else
                        {
                            aaa2.Add("b_" + ffhhgh[1]);
                            aaa4.Add("b_" + ffhhgh[1] + "_a");
                        }
                    }

                    // One gy_ file per grade, taken from jugan/<semester>/ga<grade>/ and saved as
                    // gy_<semester>_<week>_<grade>.
                    if (down_gajungtong)
                    {
                        if (!gajungtong_down.Contains(ffhhgh[0]))
                        {
                            string todown = "jugan/" + hakgi + "/" + "ga" + ffhhgh[0] + "/";
                            string gy_name = "gy_" + hakgi + "_" + weekt;

                            aaa1.Add(todown);
                            aaa2.Add(gy_name);
                            aaa4.Add("000");
                            aaa3.Add(gy_name + "_" + ffhhgh[0]);

                            gajungtong_down.Add(ffhhgh[0]);
                        }
                    }

                }
            }

            if (!System.IO.Directory.Exists("allban")) { System.IO.Directory.CreateDirectory("allban"); }

            ff23r2.Center_position = true;
            if (ff23r2.down_file_fromweb(aaa1, ".\\allban\\", aaa2, aaa3, false, "0"))
            {
                if (retok)
                {
                    System.Collections.Generic.List<string> needdown1 = new System.Collections.Generic.List<string>();
                    System.Collections.Generic.List<string> needdown2 = new System.Collections.Generic.List<string>();
                    System.Collections.Generic.List<string> needdown3 = new System.Collections.Generic.List<string>();
                    for (int i = 0; i < aaa3.Count; i++)
                    {
                        // Retries apply only to class backups (names beginning with b) and use the
                        // fallback name at the same index.
                        if (aaa2[i][0].ToString() == "b")
                        {
                            string ff23r21 = "allban\\" + aaa3[i];
                            if (System.IO.File.Exists(ff23r21))
                            {
                                System.IO.FileInfo ff2 = new System.IO.FileInfo(ff23r21);
                                if (ff2.Length < 2000)
                                {
                                    needdown2.Add(aaa4[i]);
                                    needdown1.Add(aaa1[i]);
                                    needdown3.Add(aaa3[i]);
                                }
                            }
                            else
                            {

                                needdown2.Add(aaa4[i]);
                                needdown1.Add(aaa1[i]);
                                needdown3.Add(aaa3[i]);
                            }
                        }
                    }
                    if (needdown2.Count > 0)
                    {
                        ff23r2.down_file_fromweb(needdown1, ".\\allban\\", needdown2, needdown3, false, "0");
                    }
                }
                this.Cursor = System.Windows.Forms.Cursors.Default;
            }
            else
            {
                this.Cursor = System.Windows.Forms.Cursors.Default;
                return false;
            }


            if (unzipdir != "")
            {
                if (!System.IO.Directory.Exists(unzipdir)) { System.IO.Directory.CreateDirectory(unzipdir); }

                string ff4444 = cloud_zip_password;

                dravalio.kju_zip_class.kju_zip kiz_24 = new dravalio.kju_zip_class.kju_zip();
                foreach (string aab in aaa3)
                {
                    string fullname2 = "allban\\" + aab;

                    if (System.IO.File.Exists(fullname2))
                    {
                        string[] name_parts = aab.Split(new char[] { '_' });

                        // Extraction is chosen by local name. gy_ files go into webdown and
                        // three-part h_ files into weekhwp, each with "0" as the password argument
                        // and deleted afterwards. Class backups go to allban2\<folder> with the
                        // cloud password, grade 0 only with jundam.
                        if (name_parts.Length >= 3 && name_parts[0] == "gy")
                        {
                            string todownjundamzero = "webdown";

                            try
                            {
                                dravalio.kju_zip_class.Form_progressbar ddde4 = new dravalio.kju_zip_class.Form_progressbar(fullname2, todownjundamzero, "0", "반자료를 정렬하고 있습니다.");
                                ddde4.ShowDialog();
                                ddde4.Dispose();
                            }
                            catch
                            {
                            }

                            System.IO.File.Delete(fullname2);

                        }
                        else if (name_parts.Length == 3)
                        {
                            string todownall = "weekhwp";
                            if (!System.IO.Directory.Exists(todownall)) { System.IO.Directory.CreateDirectory(todownall); }

                            if (name_parts.Length >= 2)
                            {
                                try
                                {
                                    dravalio.kju_zip_class.Form_progressbar ddde4 = new dravalio.kju_zip_class.Form_progressbar(fullname2, todownall, "0", "반자료를 정렬하고 있습니다.");
                                    ddde4.ShowDialog();
                                    ddde4.Dispose();
                                }
                                catch
                                {
                                }


                                System.IO.File.Delete(fullname2);
                            }
                        }
                        else
                        {
                            string todir = unzipdir + "\\" + aab;
                            if (!System.IO.Directory.Exists(todir)) { System.IO.Directory.CreateDirectory(todir); }

                            if ((name_parts[0] != "0" || jundam) && name_parts.Length >= 2)
                            {
                                try
                                {
                                    dravalio.kju_zip_class.Form_progressbar ddde4 = new dravalio.kju_zip_class.Form_progressbar(fullname2, todir, ff4444, "반자료를 정렬하고 있습니다.");
                                    ddde4.ShowDialog();
                                    ddde4.Dispose();
                                }
                                catch
                                {
                                }
                            }
                        }
                    }
                }
            }

            return retok;
        }

        /// <summary>
        /// Downloads into a freshly emptied webdown the weekly files for one class across the weeks
        /// in weekt_list and, optionally, the grade's gy_ file for each week. gy_ files are
        /// extracted into webdown. Weekly files are extracted into bin, and the resulting
        /// bin\&lt;grade&gt;_&lt;class&gt; is moved to bin3\&lt;week&gt;. Returns webdown, or ""
        /// when the user is unregistered, offline, or the download fails.
        /// </summary>
        public string download_hwp_gajungtong_for_weekhwp(string syear, string aban, string hakgi
            , System.Collections.Generic.List<string> weekt_list, bool down_weekhwp, bool down_gajungtong)
        {

            string to_aban = conv_2_isnum(aban);
            string todownjundamzero = "webdown";
            if (System.IO.Directory.Exists(todownjundamzero)) { System.IO.Directory.Delete(todownjundamzero, true); }
            System.IO.Directory.CreateDirectory(todownjundamzero);

            if (dravalio.schoolmaster.smhamsu.Class1.reg_user_not()) { return ""; }
            if (!dravalio.schoolmaster.smhamsu.Class1.IsConnectedToInternet()) { return ""; }

            System.Collections.Generic.List<string> aaa1 = new System.Collections.Generic.List<string>();
            System.Collections.Generic.List<string> aaa2 = new System.Collections.Generic.List<string>();
            System.Collections.Generic.List<string> aaa3 = new System.Collections.Generic.List<string>();

            string hwp_webdir = "jugan/" + hakgi + "/";

            dravalio.web_hamsu.Form1 qq23r2 = new dravalio.web_hamsu.Form1(1);
            if (down_weekhwp)
            {
                foreach (string q1 in get_webweekhwp_filelist(hakgi, qq23r2))
                {
                    string[] q2 = q1.Split(new char[] { '_' });
                    if (q2.Length >= 5)
                    {
                        // Weekly names must match the semester, one of the weeks, the grade and
                        // the padded class; for grade 3 with aban 2, h_1_7_3_02 matches.
                        if (q2[1] != hakgi || !weekt_list.Contains(q2[2]) || q2[3] != syear || q2[4] != to_aban) { continue; }

                        aaa1.Add(hwp_webdir);
                        aaa2.Add(q1); // download
                        aaa3.Add(q1); // tosavename
                    }
                }
            }

            if (down_gajungtong)
            {
                foreach (string q1 in weekt_list)
                {
                    string userjunGadir = "jugan/" + hakgi + "/" + "ga" + syear + "/";
                    string gy_name = "gy_" + hakgi + "_" + q1;

                    aaa1.Add(userjunGadir);
                    aaa2.Add(gy_name);
                    aaa3.Add(gy_name);
                }
            }




            qq23r2.Center_position = true;
            if (qq23r2.down_file_fromweb(aaa1, ".\\" + todownjundamzero + "\\", aaa2, aaa3, false, "0"))
            {
                this.Cursor = System.Windows.Forms.Cursors.Default;
            }
            else
            {
                this.Cursor = System.Windows.Forms.Cursors.Default;
                return "";
            }


            // The path the weekly archives are expected to leave in bin, with the class padded
            // (for example bin\3_02).
            string org_json = "bin\\" + syear + "_" + to_aban;


            dravalio.kju_zip_class.kju_zip kiz_24 = new dravalio.kju_zip_class.kju_zip();
            foreach (string aab in aaa3)
            {
                string fullname2 = todownjundamzero + "\\" + aab;

                // Names of three characters or fewer are skipped.
                if (System.IO.File.Exists(fullname2) && aab.Length > 3)
                {
                    if (aab.Substring(0, 2) == "gy")
                    {
                        string todownjundamzerot = "webdown";
                        try
                        {
                            dravalio.kju_zip_class.Form_progressbar ddde4 = new dravalio.kju_zip_class.Form_progressbar(fullname2, todownjundamzerot, "0", "반자료를 정렬하고 있습니다.");
                            ddde4.ShowDialog();
                            ddde4.Dispose();
                        }
                        catch
                        { }

                        // 바로 다운받았으므로 이것을 삭제.
                        System.IO.File.Delete(fullname2);
                    }
                    else
                    {
                        string[] name_parts = aab.Split(new char[] { '_' });

                        if (name_parts.Length >= 5)
                        {
                            string todownjundamzerot90 = "bin";
                            try
                            {
                                dravalio.kju_zip_class.Form_progressbar ddde4 = new dravalio.kju_zip_class.Form_progressbar(fullname2, todownjundamzerot90, "0", "반자료를 정렬하고 있습니다.");
                                ddde4.ShowDialog();
                                ddde4.Dispose();
                            }
                            catch
                            { }

                            try
                            {
                                // Grade 3, class 2, week 7 moves bin\3_02 to bin3\07. If the move
                                // throws, for example because the target already exists, the error
                                // is ignored.
                                System.IO.File.Move(org_json, "bin3\\" + conv_2num(name_parts[2]));
                            }
                            catch
                            { }
                            System.IO.File.Delete(fullname2);
                        }
                    }
                }
            }

            return todownjundamzero;
        }

        /// <summary>
        /// Pads a numeric one-character string: 3 gives 03. 12 and non-numeric text such as 가 stay
        /// unchanged.
        /// </summary>
        private string conv_2_isnum(string aa)
        {
            int cc = 0;
            if (int.TryParse(aa, out cc))
            {
                if (aa.Length == 1) { return "0" + aa; }
                return aa;
            }
            return aa;
        }
        /// <summary>
        /// Reverses the padding for display: 03 gives 3. Non-numeric text stays unchanged.
        /// </summary>
        public string conv_isnum_string(string aa)
        {
            int cc = 0;
            if (int.TryParse(aa, out cc))
            {
                return cc.ToString();
            }
            return aa;
        }



        // 한주한파일에서 목록을 불러옴
        public System.Collections.Generic.List<string> get_webweekhwp_filelist(string hakgi)
        {
            // Creates a new web object for the listing.
            dravalio.web_hamsu.Form1 qqqqq = new dravalio.web_hamsu.Form1(1);
            return get_webweekhwp_filelist(hakgi, qqqqq);
        }
        // 한주한파일에서 목록을 불러옴
        public System.Collections.Generic.List<string> get_webweekhwp_filelist(string hakgi, dravalio.web_hamsu.Form1 webhamsu)
        {
            dravalio.web_hamsu.Form1 qqqqq = webhamsu;
            // Lists the file names in the week folder jugan/<semester>/.
            return qqqqq.load_filename_from_web("jugan/" + hakgi + "/");
        }

        private void ghm_mouse_event(object sender, System.Windows.Forms.MouseEventArgs e)
        {

            // On each mouse button down, sends a press and then a release of the same key 10 ms
            // apart (dwFlags 0, then the key-up flag 2). This happens only while a save-dialog
            // call has fixhangul64 raised.
            if (fixhangul64)
            {
                keybd_event(28, 0, 0, 0);
                System.Threading.Thread.Sleep(10);
                keybd_event(28, 0, 2, 0);

            }

        }

        // hangul_64
        public string save_file_dialoguebox_fix_64hangul(string default_filename, string filter, string title)
        {
            // Shows a save dialog with the same hook handling as the save methods and returns the
            // chosen path, or "" on cancel or error. Empty arguments keep the dialog's defaults.
            string returns = "";
            string curent_dir = System.Environment.CurrentDirectory;
            fixhangul64 = true;
            if (this.gmh.is_mouse_hooking == false) { this.gmh.ButtonDown += new System.Windows.Forms.MouseEventHandler(this.ghm_mouse_event); this.gmh.hook(); }
            try
            {
                System.Windows.Forms.SaveFileDialog ofile = new System.Windows.Forms.SaveFileDialog();
                if (title != "") { ofile.Title = title; }
                if (filter != "") { ofile.Filter = filter; }
                if (default_filename != "") { ofile.FileName = default_filename; }
                if (ofile.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    returns = ofile.FileName;
                }
                ofile.Dispose();
            }
            catch
            {
                System.Windows.Forms.MessageBox.Show("파일로 저장하는 데 실패했습니다! ");
            }
            finally
            {
                System.Environment.CurrentDirectory = curent_dir;
                fixhangul64 = false;
                gmh.unhook();
            }


            return returns;
        }


        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Four buttons: 불러오기 runs load_user_db_progressbar, 저장하기 runs out_user_db_progressbar,
        /// 웹서버자료불러오기 runs load_cloudbackdb, and 웹서버저장 runs backupdb_cloud(true).
        /// </summary>
        private void InitializeComponent()
        {
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.button3 = new System.Windows.Forms.Button();
            this.button4 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(67, 12);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(87, 30);
            this.button1.TabIndex = 0;
            this.button1.Text = "불러오기";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(187, 12);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(87, 30);
            this.button2.TabIndex = 1;
            this.button2.Text = "저장하기";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // button3
            // 
            this.button3.Location = new System.Drawing.Point(12, 76);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(130, 30);
            this.button3.TabIndex = 2;
            this.button3.Text = "웹서버자료불러오기";
            this.button3.UseVisualStyleBackColor = true;
            this.button3.Click += new System.EventHandler(this.button3_Click);
            // 
            // button4
            // 
            this.button4.Location = new System.Drawing.Point(187, 76);
            this.button4.Name = "button4";
            this.button4.Size = new System.Drawing.Size(130, 30);
            this.button4.TabIndex = 3;
            this.button4.Text = "웹서버저장";
            this.button4.UseVisualStyleBackColor = true;
            this.button4.Click += new System.EventHandler(this.button4_Click);
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(424, 118);
            this.Controls.Add(this.button4);
            this.Controls.Add(this.button3);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "Form1";
            this.Text = "Form1";
            this.ResumeLayout(false);

        }
    }
}
