/*
 * Hosts an embedded HWP editor in a modal popup where a table of integrated-subject lesson rows is
 * edited, then checked and written out either to a new Access database under bin2 or to an HWP
 * file the user picks. The caller sets the Ee_ properties before showing the form: Load uses
 * Ee_ayear to build the allowed subject codes, and Shown opens a timestamped copy of the template
 * and fills it from record Ee_ano of sj1.mdb or sj2.mdb. Rows move from the database into the
 * document as strings joined with 'レ', and from the table into the output database as strings
 * joined with 'も'. On a successful apply, Ee_nn holds the new database path, Ee_info holds a
 * summary line, and okclick stops FormClosing from asking about unsaved edits. Window position,
 * size and maximised state persist per user in the registry.
 */
namespace dravalio.schoolmaster.subj_tong
{
    public partial class pop_edit_hwp : System.Windows.Forms.Form
    {
        /// <summary>
        /// True when the apply or cancel button starts the close, so FormClosing skips its
        /// unsaved-changes prompt. It stays false for closes through the window box.
        /// </summary>
        private bool okclick;
        /// <summary>
        /// Record number whose rows load_nae copies in; empty leaves the blank template. It is
        /// parsed with TryParse, so a non-numeric value queries ano 0.
        /// </summary>
        private string ee_ano = "";
        private string ee_ayear = "";
        /// <summary>
        /// Digit appended to "sj" to pick the source database; save_nae_mdb overwrites it with the
        /// term typed into the document.
        /// </summary>
        private string ee_hakgi = "";
        /// <summary>
        /// Result for the caller: the path of the generated database, or empty when nothing was
        /// applied.
        /// </summary>
        private string ee_nn = "";
        /// <summary>
        /// Summary of the applied record, built at the end of save_nae_mdb.
        /// </summary>
        private string ee_info = "";
        /// <summary>
        /// Key under HKEY_CURRENT_USER where save_regi writes the window geometry and load_regi
        /// reads it back.
        /// </summary>
        private string RegSetting = "Software\\BelbeVel\\SchoolMaster\\2012\\pop_edit_hwp";
        /// <summary>
        /// Passed to RegisterModule in open_file before any document is opened.
        /// </summary>
        private string modulename = "FilePathCheckerModuleExample_sm";
        /// <summary>
        /// Allowed one-character subject codes. set_subjlist replaces the whole list on Load.
        /// </summary>
        private System.Collections.Generic.List<string> list_subj = new System.Collections.Generic.List<string>(20);
        /// <summary>
        /// Comma-joined form of list_subj; it is also shown to the user as the example in subject
        /// error messages.
        /// </summary>
        private string subj_exp = "";

        public pop_edit_hwp()
        {
            InitializeComponent();
            // The icon path is relative to the current directory, and the Icon constructor throws
            // if that file is missing.
            this.Icon = new System.Drawing.Icon("smico6.i");
        }

        /// <summary>
        /// The Ee_ properties are plain accessors. Callers set them before ShowDialog, because Load
        /// and Shown read them, and read Ee_nn and Ee_info after the dialog returns.
        /// </summary>
        public string Ee_ano
        {
            get { return ee_ano; }
            set { ee_ano = value; }
        }

        public string Ee_ayear
        {
            get { return ee_ayear; }
            set { ee_ayear = value; }
        }

        public string Ee_hakgi
        {
            get { return ee_hakgi; }
            set { ee_hakgi = value; }
        }

        public string Ee_nn
        {
            get { return ee_nn; }
            set { ee_nn = value; }
        }

        public string Ee_info
        {
            get { return ee_info; }
            set { ee_info = value; }
        }

        /// <summary>
        /// Runs before the form first appears, so restored geometry takes effect on first display.
        /// set_subjlist needs Ee_ayear set by the caller. The wait cursor set here is reset at the
        /// end of Shown.
        /// </summary>
        private void pop_edit_hwp_Load(object sender, System.EventArgs e)
        {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            load_regi();
            load_image();
            sethwptoolbar();
            set_subjlist();
        }

        private void load_image()
        {
            // Both buttons share one Image instance, loaded from a relative path; Image.FromFile
            // throws if the file is missing.
            button3.Image = button4.Image = System.Drawing.Image.FromFile("imag/hwp0");
        }

        private void pop_edit_hwp_Shown(object sender, System.EventArgs e)
        {
            // open_file must run first, because load_nae moves through the fields of the template
            // it opens.
            open_file();
            load_nae();
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
        }

        private void pop_edit_hwp_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            // Geometry is saved on every close, including closes through the buttons.
            save_regi();
            // Only a close with okclick false and edits the control reports as unsaved reaches the
            // three-way prompt.
            if (!okclick && axHwpCtrl1.IsModified == 1)
            {
                kjuclass.Form1 pop = new kjuclass.Form1(3, true, "변경된 내용을 저장하시겠습니까?", "스쿨마스터에 적용", "한글파일로 저장", "저장 안함", kjuclass.Form1.poptext_aligion.center)
                {
                    kju_margin_x = 20,
                    kju_button_width = 120,
                    kju_Formwidth = 400,
                    kju_Formheight = 100,
                    kju_image_view = true,
                    kju_image_size = new System.Drawing.Size(40, 40),
                    kju_image = kjuclass.Form1.image_selection.question,
                    kju_Parent_location = this.TopLevelControl.Location,
                    kju_Parent_size = this.TopLevelControl.Size,
                    kju_X_move = -10
                };
                // The branches below treat Yes as apply, No as save to HWP and Cancel as discard.
                // Any other result sets nothing, and the close goes ahead.
                System.Windows.Forms.DialogResult result = pop.ShowDialog();
                if (result == System.Windows.Forms.DialogResult.Yes)
                {
                    // Same path as button1: a non-empty path means every row passed validation and
                    // the database was written.
                    ee_nn = save_nae_mdb();
                    panel_progress.Visible = false;
                    if (ee_nn != "")
                    {
                        // mdgijun in sj.ini is reset to "0" on every successful apply, as in
                        // button1.
                        inicls.IniControl.setIni(".\\sj.ini", "subjindo", "mdgijun", "0");
                        this.DialogResult = System.Windows.Forms.DialogResult.OK;
                    }
                    else
                    {
                        // Validation failed and save_nae_mdb has already shown why, so the close
                        // is cancelled to let the user correct the table.
                        okclick = false;
                        e.Cancel = true;
                    }
                }
                else if (result == System.Windows.Forms.DialogResult.No)
                {
                    // No saves to an HWP file, then closes with an empty ee_nn so the caller
                    // receives no database path; a cancelled file dialog keeps the form open.
                    if (save_hwpfile())
                    {
                        ee_nn = "";
                        this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
                    }
                    else
                    {
                        e.Cancel = true;
                    }
                }
                else if (result == System.Windows.Forms.DialogResult.Cancel)
                {
                    // Discard: the caller gets no database path and the edits are dropped.
                    ee_nn = "";
                    this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
                }
                pop.Dispose();
            }
        }

        private void sethwptoolbar()
        {
            // Toolbar 0 is limited to preview, print, undo/redo, character height, spelling, find,
            // view properties and zoom commands.
            axHwpCtrl1.SetToolBar(0, "FilePreview, Print, Separator, Undo, Redo, Separator, CharShapeHeight, SpellingCheck, FindDlg, ViewProperties, ViewZoom");
            axHwpCtrl1.ShowToolBar(1);
        }

        private void save_regi()
        {
            // A minimised window reports an off-screen location, so nothing is saved and the last
            // normal geometry stays in the registry.
            if (this.WindowState == System.Windows.Forms.FormWindowState.Minimized)
            {
                return;
            }
            // Every registry failure is swallowed, so losing the geometry never blocks closing.
            try
            {
                Microsoft.Win32.RegistryKey rk = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(this.RegSetting, true);
                // The key does not exist on first run and is created here.
                if (rk == null)
                {
                    rk = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(this.RegSetting);
                }
                // 10,10 is the fallback if reading the location fails.
                int xx = 10;
                int yy = 10;
                try
                {
                    xx = this.Location.X;
                    yy = this.Location.Y;
                }
                catch
                {
                    xx = 10; yy = 10;
                }
                // Positions are clamped before saving. X above 1000 or Y above 600 resets that
                // axis to 10, and any negative coordinate resets both, e.g. (-8, 300) is stored as
                // (10, 10). Size is stored unchecked and filtered by load_regi instead.
                if (xx > 1000) { xx = 10; }
                if (yy > 600) { yy = 10; }
                if (xx < 0 || yy < 0) { xx = 10; yy = 10; }
                rk.SetValue("positionX", xx, Microsoft.Win32.RegistryValueKind.DWord);
                rk.SetValue("positionY", yy, Microsoft.Win32.RegistryValueKind.DWord);
                rk.SetValue("sizeX", this.Size.Width, Microsoft.Win32.RegistryValueKind.DWord);
                rk.SetValue("sizeY", this.Size.Height, Microsoft.Win32.RegistryValueKind.DWord);
                // When the form is maximised, Size is the maximised size; the max flag restores
                // the state on the next open.
                if (this.WindowState == System.Windows.Forms.FormWindowState.Maximized)
                {
                    rk.SetValue("max", 1, Microsoft.Win32.RegistryValueKind.DWord);
                }
                else
                {
                    rk.SetValue("max", 0, Microsoft.Win32.RegistryValueKind.DWord);
                }
                rk.Close();
            }
            catch
            {

            }
        }

        private void load_regi()
        {
            // Opened read-only. With no key, the designer defaults (CenterParent, 800x450 client
            // area) stay.
            Microsoft.Win32.RegistryKey rk = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(this.RegSetting);
            if (rk != null)
            {
                int screen_w = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width;
                int screen_h = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height;
                // Each value group has its own try block, so a bad or missing position does not
                // stop size or maximised state from being restored.
                try
                {
                    int xx = 10;
                    int yy = 10;
                    // A missing value makes GetValue return null and ToString throw; the catch
                    // then leaves the designer's StartPosition in place.
                    string sx = rk.GetValue("positionX").ToString();
                    string sy = rk.GetValue("positionY").ToString();
                    // Numbers are parsed only when both strings have fewer than five characters,
                    // e.g. "1234" parses but "12345" keeps the default 10.
                    if (sx.Length < 5 && sy.Length < 5)
                    {
                        xx = int.Parse(sx);
                        yy = int.Parse(sy);
                    }
                    // Out-of-range coordinates fall back to 10, but 0 stays 0 and fails the strict
                    // > 0 test below. For example, a stored (10, 0) opens centred on the parent
                    // instead.
                    if (xx > 1200 || xx < 0) { xx = 10; }
                    if (yy > 800 || yy < 0) { yy = 10; }
                    // The position must also lie inside the primary screen; Manual is needed or
                    // Location set during Load is ignored.
                    if (xx < screen_w && yy < screen_h && xx > 0 && yy > 0)
                    {
                        this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
                        this.Location = new System.Drawing.Point(xx, yy);
                    }
                    else
                    {
                        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
                    }
                }
                catch
                {
                }
                try
                {
                    string sw = rk.GetValue("sizeX").ToString();
                    string sh = rk.GetValue("sizeY").ToString();
                    int ww = this.Width;
                    int hh = this.Height;
                    if (sw.Length < 5 && sh.Length < 5)
                    {
                        ww = int.Parse(sw);
                        hh = int.Parse(sh);
                    }
                    // Size is applied only when both sides exceed 100 and are smaller than the
                    // primary screen, e.g. width 1920 is rejected on a 1920-pixel screen.
                    if (ww < screen_w && hh < screen_h && ww > 100 && hh > 100)
                    {
                        this.Size = new System.Drawing.Size(ww, hh);
                    }
                }
                catch
                {
                }
                try
                {
                    // The DWORD comes back boxed as int. If the value is absent, the cast of null
                    // throws and the catch leaves the window normal.
                    if ((int)rk.GetValue("max") == 1)
                    {
                        this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
                    }
                }
                catch
                {
                }
                rk.Close();
            }
        }

        private void set_subjlist()
        {
            // The subject string for grade Ee_ayear comes from orid.ini. 창 is expanded into area
            // codes plus A and B, with 봉 added except in grades 1 and 2. For example, "국,수,창" for
            // grade 3 becomes "국,수,자,동,봉,진,A,B".
            string hap = inicls.IniControl.getIni(".\\orid.ini", "subj", ee_ayear);
            if (ee_ayear == "1" || ee_ayear == "2")
            {
                subj_exp = hap.Replace("창", "자,동,진,A,B");
            }
            else
            {
                subj_exp = hap.Replace("창", "자,동,봉,진,A,B");
            }
            // Split keeps spaces around commas, and save_nae_mdb compares a single character
            // against these entries, so only one-character entries with no spaces can match.
            list_subj = new System.Collections.Generic.List<string>(subj_exp.Split(','));
        }

        private void open_file()
        {
            // The template is copied and the copy is opened, so edits and the Save in load_nae
            // never touch the template file.
            string templatepath = "hdb22/sjt";
            string templatename = "sjt";
            // The module is registered before Open, which is the first time the control loads a
            // file.
            axHwpCtrl1.RegisterModule("FilePathCheckDLL", modulename);
            System.DateTime now = System.DateTime.Now;
            // The work name is day_hour_minute_second_sjt under bin2; File.Copy overwrites any
            // file already there with that name.
            string workpath = "bin2/" + now.Day.ToString() + "_" + now.Hour.ToString() + "_" + now.Minute.ToString() + "_" + now.Second.ToString() + "_" + templatename;
            System.IO.File.Copy(templatepath, workpath, true);
            axHwpCtrl1.Open(workpath);
        }

        private void load_nae()
        {
            // With no record number there is nothing to load, and the blank template stays as
            // opened.
            if (ee_ano == "")
            {
                return;
            }
            panel_progress.Visible = true;
            progressBar1.Maximum = 100;
            progressBar1.Value = 0;
            // The message is drawn once on the panel's surface and not repainted, so it can
            // disappear if the panel is invalidated.
            System.Drawing.Graphics gr = panel_progress.CreateGraphics();
            gr.DrawString("데이터를 불러오고 있습니다....", this.Font, System.Drawing.Brushes.Black, 5f, 8f);
            // Index 0 holds the data rows and index 1 holds the tong title pairs.
            System.Collections.Generic.List<string>[] nae = get_jt_nae();
            // The cursor is placed at the fields "0_0" and then "##0"; each row pass below starts
            // from the cell the cursor is in.
            axHwpCtrl1.MoveToField("0_0");
            axHwpCtrl1.MoveToField("##0");
            int rowno = 1;
            for (int row = 0; row < nae[0].Count; row++)
            {
                // Each pass moves to the first column and one row down, so record n lands n rows
                // below the starting cell.
                axHwpCtrl1.Run("TableColBegin");
                axHwpCtrl1.Run("TableLowerCell");
                // Splitting on 'レ' gives the 13 columns from get_jt_nae, sgno first, written one
                // cell further right each time.
                string[] cells = nae[0][row].Split('レ');
                // Field names use the 0-based row index while the visible number is 1-based, e.g.
                // the first record writes "1" into field 1_0_s.
                string fieldname = "1_" + row.ToString() + "_s";
                axHwpCtrl1.SetCurFieldName(fieldname);
                axHwpCtrl1.PutFieldText(fieldname, rowno.ToString());
                for (int col = 0; col < cells.Length; col++)
                {
                    axHwpCtrl1.Run("TableRightCell");
                    string cellname = "1_" + row.ToString() + "_" + col.ToString();
                    axHwpCtrl1.SetCurFieldName(cellname);
                    axHwpCtrl1.PutFieldText(cellname, cells[col]);
                }
                rowno++;
                // Value++ throws once it passes Maximum (100), so beyond 100 rows the bar stays
                // full and the loop continues.
                try
                {
                    progressBar1.Value++;
                }
                catch
                {
                }
            }
            // Writes the filled document back to its work copy under bin2.
            axHwpCtrl1.Save();
            panel_progress.Visible = false;
            gr.Dispose();
        }

        /// <summary>
        /// Reads record ano from sj{Ee_hakgi}.mdb. tong adds big_title and bigo pairs to the second
        /// list. Rows from tongnae and tong_h both go into the first list, each as 13 columns
        /// joined with 'レ'.
        /// </summary>
        private System.Collections.Generic.List<string>[] get_jt_nae()
        {
            System.Collections.Generic.List<string> listt = new System.Collections.Generic.List<string>();
            System.Collections.Generic.List<string> list_title = new System.Collections.Generic.List<string>();
            int ano_value = 0;
            // A non-numeric ano leaves ano_value at 0.
            int.TryParse(ee_ano, out ano_value);
            System.Data.OleDb.OleDbConnection jconnection = new System.Data.OleDb.OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=sj" + ee_hakgi + ".mdb");
            jconnection.Open();
            System.Data.OleDb.OleDbCommand tong_command = new System.Data.OleDb.OleDbCommand("Select big_title, bigo From tong Where ano = ?", jconnection);
            // OleDb matches ? placeholders by position, not by name, so the order of
            // Parameters.Add calls is what counts.
            tong_command.Parameters.AddWithValue("?", ano_value);
            System.Data.OleDb.OleDbDataReader reader = tong_command.ExecuteReader();
            while (reader.Read())
            {
                list_title.Add(reader[0].ToString());
                list_title.Add(reader[1].ToString());
            }
            reader.Close();
            System.Data.OleDb.OleDbCommand tongnae_command = new System.Data.OleDb.OleDbCommand("Select sgno, mmdd, gyosi, subj, so_title, sdan, ssub, sgs, sgt, sjun, stjun, sp_t, sp3 From tongnae Where ano = ?", jconnection);
            tongnae_command.Parameters.AddWithValue("?", ano_value);
            reader = tongnae_command.ExecuteReader();
            while (reader.Read())
            {
                listt.Add(reader[0].ToString() + "レ" + reader[1].ToString() + "レ" + reader[2].ToString() + "レ" + reader[3].ToString() + "レ" + reader[4].ToString() + "レ" + reader[5].ToString() + "レ" + reader[6].ToString() + "レ" + reader[7].ToString() + "レ" + reader[8].ToString() + "レ" + reader[9].ToString() + "レ" + reader[10].ToString() + "レ" + reader[11].ToString() + "レ" + reader[12].ToString());
            }
            reader.Close();
            System.Data.OleDb.OleDbCommand tong_h_command = new System.Data.OleDb.OleDbCommand("Select sgno, mmdd, gyosi, subj, so_title, sdan, ssub, sgs, sgt, sjun, stjun, sp_t, sp3 From tong_h Where ano = ?", jconnection);
            tong_h_command.Parameters.AddWithValue("?", ano_value);
            reader = tong_h_command.ExecuteReader();
            while (reader.Read())
            {
                listt.Add(reader[0].ToString() + "レ" + reader[1].ToString() + "レ" + reader[2].ToString() + "レ" + reader[3].ToString() + "レ" + reader[4].ToString() + "レ" + reader[5].ToString() + "レ" + reader[6].ToString() + "レ" + reader[7].ToString() + "レ" + reader[8].ToString() + "レ" + reader[9].ToString() + "レ" + reader[10].ToString() + "レ" + reader[11].ToString() + "レ" + reader[12].ToString());
            }
            reader.Close();
            // Whole rows are compared as strings with the default comparer, so they order by sgno
            // text first: "10レ…" comes before "9レ…".
            listt.Sort();
            jconnection.Close();
            return new System.Collections.Generic.List<string>[] { listt, list_title };
        }

        /// <summary>
        /// ToWin32 packs the colour as 0x00BBGGRR, e.g. Color.Red becomes 255, and the result goes
        /// to the int overload.
        /// </summary>
        internal static void set_field_backcolor(string fieldname, System.Drawing.Color c, int alpha, AxHWPCONTROLLib.AxHwpCtrl hwpctrl)
        {
            set_field_backcolor(fieldname, System.Drawing.ColorTranslator.ToWin32(c), alpha, hwpctrl);
        }

        /// <summary>
        /// An alpha of -1 leaves WinBrushAlpha unset.
        /// </summary>
        internal static void set_field_backcolor(string fieldname, int bbrrgg, AxHWPCONTROLLib.AxHwpCtrl hwpctrl)
        {
            set_field_backcolor(fieldname, bbrrgg, -1, hwpctrl);
        }

        /// <summary>
        /// An empty field name fills the cell at the current cursor position without moving.
        /// </summary>
        internal static void set_field_backcolor(string fieldname, int bbrrgg, int alpha, AxHWPCONTROLLib.AxHwpCtrl hwpctrl)
        {
            if (fieldname != "")
                hwpctrl.MoveToField(fieldname);
            // Builds a CellFill action with a FillAttr item set. Face and hatch colours both get
            // bbrrgg, and Type and WinBrushFaceStyle are set to fixed values before Execute
            // applies the set.
            HWPCONTROLLib.DHwpAction actfill = ((HWPCONTROLLib.DHwpAction)(hwpctrl.CreateAction("CellFill")));
            HWPCONTROLLib.DHwpParameterSet setfill = ((HWPCONTROLLib.DHwpParameterSet)(actfill.CreateSet()));
            HWPCONTROLLib.DHwpParameterSet setfillattr = ((HWPCONTROLLib.DHwpParameterSet)(setfill.CreateItemSet("FillAttr", "DrawFillAttr")));
            setfillattr.SetItem("Type", 1);
            setfillattr.SetItem("WinBrushFaceColor", bbrrgg);
            setfillattr.SetItem("WinBrushHatchColor", bbrrgg);
            setfillattr.SetItem("WinBrushFaceStyle", 6);
            if (alpha >= 0)
            {
                setfillattr.SetItem("WinBrushAlpha", alpha);
            }
            actfill.Execute(setfill);
        }

        /// <summary>
        /// Same fill as the static overload, but the action and parameter set are created once and
        /// reused for each field. The items are set again before every Execute.
        /// </summary>
        private void set_field_backcolor(System.Collections.Generic.List<string> fieldname, int bbrrgg, int alpha, AxHWPCONTROLLib.AxHwpCtrl hwpctrl)
        {
            HWPCONTROLLib.DHwpAction actfill = ((HWPCONTROLLib.DHwpAction)(hwpctrl.CreateAction("CellFill")));
            HWPCONTROLLib.DHwpParameterSet setfill = ((HWPCONTROLLib.DHwpParameterSet)(actfill.CreateSet()));
            HWPCONTROLLib.DHwpParameterSet setfillattr = ((HWPCONTROLLib.DHwpParameterSet)(setfill.CreateItemSet("FillAttr", "DrawFillAttr")));
            foreach (string field in fieldname)
            {
                hwpctrl.MoveToField(field);
                setfillattr.SetItem("Type", 1);
                setfillattr.SetItem("WinBrushFaceColor", bbrrgg);
                setfillattr.SetItem("WinBrushHatchColor", bbrrgg);
                setfillattr.SetItem("WinBrushFaceStyle", 6);
                if (alpha >= 0)
                {
                    setfillattr.SetItem("WinBrushAlpha", alpha);
                }
                actfill.Execute(setfill);
            }
        }

        /// <summary>
        /// Apply button: a non-empty path from save_nae_mdb means the data is valid and written.
        /// </summary>
        private void button1_Click(object sender, System.EventArgs e)
        {
            ee_nn = save_nae_mdb();
            panel_progress.Visible = false;
            if (ee_nn != "")
            {
                // Marks the close as handled, so FormClosing does not prompt again.
                okclick = true;
                inicls.IniControl.setIni(".\\sj.ini", "subjindo", "mdgijun", "0");
                this.DialogResult = System.Windows.Forms.DialogResult.OK;
            }
        }

        /// <summary>
        /// Validates the document and writes it to a new database, returning its path. On any
        /// problem it shows a message and returns empty, and in every such case no database file
        /// has been created yet. On success it also sets ee_hakgi and ee_info.
        /// </summary>
        private string save_nae_mdb()
        {
            string dbpath = "";
            string hakgi = "";
            string big_title = "";
            string bigo = "";
            System.Collections.Generic.List<string> rows = new System.Collections.Generic.List<string>();
            string fieldname = "$##0";
            // $##0 is the term field; only its first character counts, so "2학기" reads as "2".
            if (axHwpCtrl1.MoveToField(fieldname))
            {
                hakgi = axHwpCtrl1.GetFieldText(fieldname).ToString();
                if (hakgi != "")
                {
                    hakgi = hakgi[0].ToString();
                }
                else
                {
                    show_popup_message("학기를 입력해주세요.", kjuclass.Form1.image_selection.information);
                    return "";
                }
            }
            else
            {
                show_popup_message("현재 열려있는 한글양식이 올바르지 않습니다.\r\n (학기입력난이 올바르지 않습니다.)", kjuclass.Form1.image_selection.warning);
                return "";
            }
            // ee_hakgi follows the typed term, and hakgi becomes e.g. "2학기", the value stored in
            // tong.hakgi.
            if (hakgi == "1" || hakgi == "2")
            {
                ee_hakgi = hakgi;
                hakgi += "학기";
            }
            else
            {
                show_popup_message("학기에는 1 또는 2를 입력하세요.)", kjuclass.Form1.image_selection.warning);
                return "";
            }
            // The title and remark fields must exist but may be empty here.
            fieldname = "$##1";
            if (axHwpCtrl1.MoveToField(fieldname))
            {
                big_title = axHwpCtrl1.GetFieldText(fieldname);
            }
            else
            {
                show_popup_message("현재 열려있는 한글양식이 올바르지 않습니다.\r\n(대주제 입력난이 올바르지 않습니다.)", kjuclass.Form1.image_selection.warning);
                return "";
            }
            fieldname = "$##2";
            if (axHwpCtrl1.MoveToField(fieldname))
            {
                bigo = axHwpCtrl1.GetFieldText(fieldname);
            }
            else
            {
                show_popup_message("현재 열려있는 한글양식이 올바르지 않습니다.\r\n(비고 입력난이 올바르지 않습니다.)", kjuclass.Form1.image_selection.warning);
                return "";
            }
            // This check also leaves the cursor at field 0_0, which is where the row walk starts.
            if (!axHwpCtrl1.MoveToField("0_0"))
            {
                show_popup_message("현재 열려있는 한글양식이 올바르지 않습니다.\r\n(지도내용 입력난이 올바르지 않습니다.)", kjuclass.Form1.image_selection.warning);
                return "";
            }
            panel_progress.Visible = true;
            progressBar1.Maximum = 100;
            progressBar1.Value = 0;
            System.Drawing.Graphics gr = panel_progress.CreateGraphics();
            gr.DrawString("데이터를 저장하고 있습니다....", this.Font, System.Drawing.Brushes.Black, 5f, 8f);
            // The walk covers at most 999 table rows of 11 columns and ends early at the row whose
            // first cell is named $$0.
            int maxrow = 1000;
            int colcount = 11;
            for (int row = 1; row < maxrow; row++)
            {
                string line = "";
                axHwpCtrl1.Run("TableColBegin");
                // Row 1 is read on the row the cursor already sits on after MoveToField("0_0");
                // each later pass steps down one row.
                if (row != 1)
                {
                    axHwpCtrl1.Run("TableLowerCell");
                }
                if (axHwpCtrl1.GetCurFieldName() == "$$0")
                {
                    break;
                }
                for (int col = 0; col < colcount; col++)
                {
                    if (col != 0)
                    {
                        axHwpCtrl1.Run("TableRightCell");
                    }
                    fieldname = "1_" + row.ToString() + "_" + col.ToString();
                    // Each cell is renamed 1_{row}_{col} before its text is read by that name, so
                    // reading follows table position whatever names the file carried.
                    axHwpCtrl1.SetCurFieldName(fieldname);
                    string val = axHwpCtrl1.GetFieldText(fieldname).ToString();
                    if (col == 0)
                    {
                        // An empty date cell ends this row's column loop with line still empty, so
                        // the row is skipped and the walk goes on to the next row.
                        if (val == "")
                        {
                            break;
                        }
                        // Commas and dots are accepted as separators: "12.23.1" and "12,23,1" both
                        // become "12-23-1".
                        val = val.Replace(',', '-').Replace('.', '-');
                        string[] parts = val.Split('-');
                        int month = 0;
                        int day = 0;
                        int period = 0;
                        string date_err = "";
                        // The value needs exactly three integer parts, and the checks then run in
                        // order: month 1-12, day 1-31, period 1-10. Only the first failure is
                        // reported.
                        if (parts.Length != 3 || !int.TryParse(parts[0], out month) || !int.TryParse(parts[1], out day) || !int.TryParse(parts[2], out period))
                        {
                            date_err = row.ToString() + "번째 줄에 월 -일-교시 입력에 오류가 있습니다.\r\n 입력 예) 12-23-1";
                        }
                        else if (month < 1 || month > 12)
                        {
                            date_err = row.ToString() + "번째 줄의 월 입력에 오류가 있습니다. 월은 1과 12 사이에 있어야 합니다.\r\n 입력 예) 12-23-1";
                        }
                        else if (day < 1 || day > 31)
                        {
                            date_err = row.ToString() + "번째 줄의 월-일-교시 입력에 오류가 있습니다. 일은 1과 31사이에 있어야 합니다.\r\n 입력 예) 12-23-1";
                        }
                        else if (period < 1 || period > 10)
                        {
                            date_err = row.ToString() + "번째 줄의 교시 입력에 오류가 있습니다. 교시는 1과 10 사이에 있어야 합니다.\r\n 입력 예) 12-23-1";
                        }
                        // Every early exit inside the loop hides the panel and disposes its
                        // Graphics before returning.
                        if (date_err != "")
                        {
                            show_popup_message(date_err, kjuclass.Form1.image_selection.warning);
                            panel_progress.Visible = false;
                            gr.Dispose();
                            return "";
                        }
                        // The period is stored zero-based and without padding: "03-05-2" becomes
                        // "3-5-1", which get_sgno_from_mmddcc looks up as date "3.5" and achasi
                        // "1".
                        period--;
                        val = month.ToString() + "-" + day.ToString() + "-" + period.ToString();
                    }
                    else if (col == 2)
                    {
                        // The subject must be non-empty; only its first character is kept and
                        // checked, e.g. "국어" becomes "국".
                        if (val == "")
                        {
                            show_popup_message(row.ToString() + "번째 줄에 과목명을 입력을 해주세요.\r\n 입력 예) 국", kjuclass.Form1.image_selection.warning);
                            panel_progress.Visible = false;
                            gr.Dispose();
                            return "";
                        }
                        val = val[0].ToString();
                        if (!list_subj.Contains(val))
                        {
                            string msg = row.ToString() + "번째 줄에 과목명 입력이 잘못되었습니다.\r\n 입력 예) " + subj_exp;
                            // 통 and 창 get their own hints. 창 never matches because set_subjlist
                            // replaces it with its area codes.
                            if (val == "통")
                            {
                                msg = row.ToString() + "번째 줄에 통합교과명을 (바,슬,즐) 등으로 입력해주세요.";
                            }
                            else if (val == "창")
                            {
                                msg = row.ToString() + "번째 줄에 창체를 영역명 (자,동,진) 등으로 입력해주세요.";
                            }
                            show_popup_message(msg, kjuclass.Form1.image_selection.warning);
                            panel_progress.Visible = false;
                            gr.Dispose();
                            return "";
                        }
                    }
                    // Cells are joined with 'も' and the trailing one is removed. A complete row
                    // yields 11 values, which get_vv reads as n[0] to n[10].
                    line = line + val + "も";
                }
                if (line != "")
                {
                    rows.Add(line.Substring(0, line.Length - 1));
                }
                try
                {
                    // Reading moves the bar at most to 70; the inserts below take it up to 100.
                    if (progressBar1.Value < 70)
                    {
                        progressBar1.Value++;
                    }
                }
                catch
                {
                }
            }
            System.DateTime now = System.DateTime.Now;
            dbpath = "bin2/" + now.Day.ToString() + "_" + now.Hour.ToString() + "_" + now.Minute.ToString() + "_" + now.Second.ToString() + "_sj.mdb";
            // A blank database is copied into bin2 under a timestamped name, overwriting any file
            // with that name.
            System.IO.File.Copy("sdb/test/sj1.mdb", dbpath, true);
            System.Data.OleDb.OleDbConnection outconnection = new System.Data.OleDb.OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + dbpath);
            outconnection.Open();
            System.Data.OleDb.OleDbConnection yearconnection = new System.Data.OleDb.OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=year_table.mdb");
            yearconnection.Open();
            // One tong header row goes in first, and every tongnae row below is inserted with ano
            // fixed at 1.
            System.Data.OleDb.OleDbCommand insert_tong = new System.Data.OleDb.OleDbCommand("insert into tong (big_title, bigo, hakgi) values(?, ?, ?)", outconnection);
            insert_tong.Parameters.AddWithValue("?", big_title);
            insert_tong.Parameters.AddWithValue("?", bigo);
            insert_tong.Parameters.AddWithValue("?", hakgi);
            insert_tong.ExecuteNonQuery();
            foreach (string rowtext in rows)
            {
                string[] cells = rowtext.Split('も');
                string[] sgno = get_sgno_from_mmddcc(cells[0], yearconnection);
                // A row whose date and period match no year_table entry, even after the one-day
                // retry, is dropped without a message.
                if (sgno[0] != "")
                {
                    string[] vv = get_vv(cells);
                    // The first four placeholders take sgno, mmdd, yuil and gyosi from
                    // get_sgno_from_mmddcc's result. The next 13 take get_vv's values for w_ssub
                    // through sp3, in the order of the column list.
                    System.Data.OleDb.OleDbCommand insert_nae = new System.Data.OleDb.OleDbCommand("insert into tongnae (ano, sgno, mmdd, yuil, gyosi, w_ssub, subj, w_nae, so_title, sno, sdan, ssub, sgs, sgt, stjun, sjun, sp_t, sp3) values(1, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?)", outconnection);
                    for (int i = 0; i < 4; i++)
                    {
                        insert_nae.Parameters.AddWithValue("?", sgno[i]);
                    }
                    for (int i = 0; i < 13; i++)
                    {
                        insert_nae.Parameters.AddWithValue("?", vv[i]);
                    }
                    insert_nae.ExecuteNonQuery();
                    try
                    {
                        if (progressBar1.Value < 100)
                        {
                            progressBar1.Value++;
                        }
                    }
                    catch
                    {
                    }
                }
            }
            outconnection.Close();
            yearconnection.Close();
            System.Collections.Generic.List<string> titles = new System.Collections.Generic.List<string>();
            // Existing titles are read from sj1.mdb or sj2.mdb, picked by the term digit, to see
            // whether this term and title pair is already there.
            System.Data.OleDb.OleDbConnection sjconnection = new System.Data.OleDb.OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=sj" + hakgi[0].ToString() + ".mdb");
            sjconnection.Open();
            System.Data.OleDb.OleDbCommand select_tong = new System.Data.OleDb.OleDbCommand("Select hakgi, big_title From tong order by sigi, ano", sjconnection);
            System.Data.OleDb.OleDbDataReader reader = select_tong.ExecuteReader();
            while (reader.Read())
            {
                titles.Add(reader[0].ToString() + reader[1].ToString());
            }
            reader.Close();
            sjconnection.Close();
            // A match prefixes ee_info with "0". Otherwise it reads term, title, an empty slot and
            // remark joined with 'レ', e.g. "2학기レ봄レレ" for title 봄 with no remark.
            if (titles.Contains(hakgi + big_title))
            {
                ee_info = "0" + hakgi + "レ" + big_title + "レレ" + bigo;
            }
            else
            {
                ee_info = hakgi + "レ" + big_title + "レレ" + bigo;
            }
            return dbpath;
        }

        /// <summary>
        /// Turns the 11 table values into the 13 insert values and changes n in place. Lengths are
        /// cut first. For the area codes 자, 동, 진 and 봉, n[6] is then combined with n[5], and n[5]
        /// is replaced by the area's full name.
        /// </summary>
        private string[] get_vv(string[] n)
        {
            string sno = "1";
            n[1] = cut_maxstring(n[1], 90);
            n[3] = cut_maxstring(n[3], 40);
            n[4] = cut_maxstring(n[4], 230);
            n[5] = cut_maxstring(n[5], 25);
            n[6] = cut_maxstring(n[6], 25);
            n[8] = cut_maxstring(n[8], 190);
            if (n[2] == "자" || n[2] == "동" || n[2] == "진" || n[2] == "봉")
            {
                n[6] = get_changche_page(n[5], n[6]);
                n[5] = get_changche_youngyuk(n[2]);
            }
            // w_nae packs seven values (n[3], n[5] to n[10]) joined with 'レ' into one column.
            string w_nae = n[3] + "レ" + n[5] + "レ" + n[6] + "レ" + n[7] + "レ" + n[8] + "レ" + n[9] + "レ" + n[10];
            // The order must match the insert column list: w_ssub and ssub both take n[4], sdan
            // takes n[3], sgs n[5], sgt n[6], stjun n[8] and sjun n[7].
            return new string[] { n[4], n[2], w_nae, n[1], sno, n[3], n[4], n[5], n[6], n[8], n[7], n[9], n[10] };
        }

        /// <summary>
        /// "3" and "12" give "3(12)"; "" and "12" give "12"; "3" and "" give "3"; two empty strings
        /// give "".
        /// </summary>
        private string get_changche_page(string n1, string n2)
        {
            if (n1 != "" && n2 != "")
            {
                return n1 + "(" + n2 + ")";
            }
            if (n1 == "" && n2 != "")
            {
                return n2;
            }
            return n1;
        }

        /// <summary>
        /// Any code other than the four listed gets the same name as 자.
        /// </summary>
        private string get_changche_youngyuk(string n)
        {
            if (n == "자")
            {
                return "자율활동";
            }
            if (n == "동")
            {
                return "동아리활동";
            }
            if (n == "봉")
            {
                return "봉사활동";
            }
            if (n == "진")
            {
                return "진로활동";
            }
            return "자율활동";
        }

        /// <summary>
        /// Looks up the calendar row for "month-day-period", with the period already zero-based.
        /// For example, "3-5-1" queries adate "3.5" and achasi "1". It returns anow, adate, aday
        /// and the period, and an empty anow means no match.
        /// </summary>
        private string[] get_sgno_from_mmddcc(string mdc, System.Data.OleDb.OleDbConnection Conny)
        {
            string anow = "";
            string adate = "";
            string aday = "";
            string[] parts = mdc.Split('-');
            string datekey = parts[0] + "." + parts[1];
            System.Data.OleDb.OleDbCommand cmd = new System.Data.OleDb.OleDbCommand("Select anow, aday, adate From year_table Where adate = ? and achasi = ?", Conny);
            cmd.Parameters.AddWithValue("?", datekey);
            cmd.Parameters.AddWithValue("?", parts[2]);
            System.Data.OleDb.OleDbDataReader reader = cmd.ExecuteReader();
            // If several rows match, the last one read wins.
            while (reader.Read())
            {
                anow = reader[0].ToString();
                aday = reader[1].ToString();
                adate = reader[2].ToString();
            }
            reader.Close();
            // One retry with the day moved toward mid-month: days below 15 try the next day and
            // the others the previous day, e.g. 3.14 retries 3.15 and 3.20 retries 3.19. adate
            // then holds the shifted date.
            if (anow == "")
            {
                int dd = 0;
                if (int.TryParse(parts[1], out dd))
                {
                    if (dd < 15)
                    {
                        dd++;
                    }
                    else
                    {
                        dd--;
                    }
                    datekey = parts[0] + "." + dd.ToString();
                    System.Data.OleDb.OleDbCommand cmd2 = new System.Data.OleDb.OleDbCommand("Select anow, aday, adate From year_table Where adate = ? and achasi = ?", Conny);
                    cmd2.Parameters.AddWithValue("?", datekey);
                    cmd2.Parameters.AddWithValue("?", parts[2]);
                    reader = cmd2.ExecuteReader();
                    while (reader.Read())
                    {
                        anow = reader[0].ToString();
                        aday = reader[1].ToString();
                        adate = reader[2].ToString();
                    }
                    reader.Close();
                }
            }
            // The period comes from the input, not from the table row.
            return new string[] { anow, adate, aday, parts[2] };
        }

        /// <summary>
        /// Length and Substring count UTF-16 code units, so the cut is by characters as .NET
        /// strings count them.
        /// </summary>
        private string cut_maxstring(string n, int maxx)
        {
            if (n.Length <= maxx)
            {
                return n;
            }
            return n.Substring(0, maxx);
        }

        /// <summary>
        /// Cancel button: okclick stops FormClosing from prompting, so unsaved edits are dropped
        /// and the caller gets no path.
        /// </summary>
        private void button2_Click(object sender, System.EventArgs e)
        {
            ee_nn = "";
            okclick = true;
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        }

        /// <summary>
        /// Shows a modal one-message dialog with the given icon, placed using the top-level form's
        /// location and size, and disposes it once it is dismissed.
        /// </summary>
        private void show_popup_message(string message, kjuclass.Form1.image_selection icon)
        {
            kjuclass.Form1 pop = new kjuclass.Form1(1, true, message, "확 인", "아니오", "취소", kjuclass.Form1.poptext_aligion.center)
            {
                kju_margin_x = 20,
                kju_image_view = true,
                kju_image_size = new System.Drawing.Size(40, 40),
                kju_image = icon,
                kju_Parent_location = this.TopLevelControl.Location,
                kju_Parent_size = this.TopLevelControl.Size,
                kju_X_move = -10
            };
            pop.ShowDialog();
            pop.Dispose();
        }

        private void button3_Click(object sender, System.EventArgs e)
        {
            save_hwpfile();
        }

        /// <summary>
        /// Offers a Save dialog whose default name is built from the document, e.g. "교과주제통합_봄_1학기".
        /// The term part is added only when the title field also exists. Returns true only when the
        /// user picked a path, which is what FormClosing relies on.
        /// </summary>
        private bool save_hwpfile()
        {
            string filename = "교과주제통합";
            string fieldname = "$##0";
            string hakgi = "";
            string big_title = "";
            if (axHwpCtrl1.MoveToField(fieldname))
            {
                hakgi = axHwpCtrl1.GetFieldText(fieldname).ToString();
                if (hakgi != "")
                {
                    hakgi = hakgi[0].ToString() + "학기";
                }
            }
            fieldname = "$##1";
            if (axHwpCtrl1.MoveToField(fieldname))
            {
                big_title = axHwpCtrl1.GetFieldText(fieldname);
                if (big_title != "")
                {
                    filename = filename + "_" + big_title;
                }
                if (hakgi != "")
                {
                    filename = filename + "_" + hakgi;
                }
            }
            // Names longer than 100 characters are cut to 90.
            if (filename.Length > 100)
            {
                filename = filename.Substring(0, 90);
            }
            dravalio.schoolmaster.db_out_in.Form1 dbform = new dravalio.schoolmaster.db_out_in.Form1(1);
            // The helper returns an empty string when the dialog is cancelled.
            string savepath = dbform.save_file_dialoguebox_fix_64hangul(filename, "*.hwp|*.hwp", "HWP파일로 저장하기");
            if (savepath != "")
            {
                // SaveAs writes the chosen path in HWP format with the "lock:FALSE" option, and
                // Save follows it.
                axHwpCtrl1.SaveAs(savepath, "HWP", "lock:FALSE");
                axHwpCtrl1.Save();
            }
            dbform.Dispose();
            axHwpCtrl1.Focus();
            return savepath != "";
        }

        private void button4_Click(object sender, System.EventArgs e)
        {
            load_save_hwpfile();
        }

        /// <summary>
        /// Replaces the open document with a copy of a user-chosen HWP file, then checks that it
        /// has the four fields save_nae_mdb needs. If a check fails, the loaded file stays open and
        /// a message tells the user what is missing.
        /// </summary>
        private bool load_save_hwpfile()
        {
            string filepath = open_hwpfile();
            if (filepath == "")
            {
                return false;
            }
            // The current document is cleared before the copy is opened.
            axHwpCtrl1.Clear(1);
            axHwpCtrl1.Open(filepath);
            axHwpCtrl1.Focus();
            string fieldname = "$##0";
            if (!axHwpCtrl1.MoveToField(fieldname))
            {
                show_popup_message("현재 열려있는 한글양식이 올바르지 않습니다.\r\n (학기입력난이 올바르지 않습니다.)", kjuclass.Form1.image_selection.warning);
                return false;
            }
            fieldname = "$##1";
            if (!axHwpCtrl1.MoveToField(fieldname))
            {
                show_popup_message("현재 열려있는 한글양식이 올바르지 않습니다.\r\n(대주제 입력난이 올바르지 않습니다.)", kjuclass.Form1.image_selection.warning);
                return false;
            }
            fieldname = "$##2";
            if (!axHwpCtrl1.MoveToField(fieldname))
            {
                show_popup_message("현재 열려있는 한글양식이 올바르지 않습니다.\r\n(비고 입력난이 올바르지 않습니다.)", kjuclass.Form1.image_selection.warning);
                return false;
            }
            if (!axHwpCtrl1.MoveToField("0_0"))
            {
                show_popup_message("현재 열려있는 한글양식이 올바르지 않습니다.\r\n(지도내용 입력난이 올바르지 않습니다.)", kjuclass.Form1.image_selection.warning);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Copies the chosen file into bin2 under a timestamped name, so the user's original is
        /// never edited. Returns the relative path, or empty on cancel or failure.
        /// </summary>
        private string open_hwpfile()
        {
            System.DateTime now = System.DateTime.Now;
            string filename_02 = now.Day.ToString() + "_" + now.Hour.ToString() + "_" + now.Minute.ToString() + "_" + now.Second.ToString() + "_jujaetong.hwp";
            // OpenFileDialog can change the process's current directory. Restoring it in finally
            // keeps relative paths such as bin2, sj1.mdb and .\sj.ini pointing where the rest of
            // the form expects.
            string basicpath = System.Environment.CurrentDirectory;
            try
            {
                string binpath = System.IO.Directory.GetCurrentDirectory() + "/bin2";
                System.Windows.Forms.OpenFileDialog filedig = new System.Windows.Forms.OpenFileDialog();
                filedig.Filter = "*.hwp|*.hwp";
                filedig.Title = "교과주제통합 한글 파일 불러오기";
                if (filedig.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    System.IO.File.Copy(filedig.FileName, binpath + "/" + filename_02, true);
                }
                else
                { filename_02 = ""; }
                filedig.Dispose();
            }
            catch
            {
                show_popup_message("파일을 불러오는데 실패했습니다!", kjuclass.Form1.image_selection.error_icon);
                filename_02 = "";
            }
            finally
            {
                System.Environment.CurrentDirectory = basicpath;
            }
            if (filename_02 == "")
            {
                return "";
            }
            else
            {
                // The path returned is relative and is resolved against the current directory
                // restored above.
                return "bin2\\" + filename_02;
            }
        }
    }
}
