/*
 * Hosts an HWP editing control in a form whose many public properties let a caller hand in
 * parameters, lists, grids and paragraph settings before or after the form is created. Progress is
 * reported in one of two ways: when edit_filename is non-empty it is raised through FormSendEvent
 * to the caller, otherwise progressBar1 on this form is advanced. Window position, size and
 * maximized state go to one registry subkey through save_regi and are read back by load_regi at
 * the start of Form1_Load. The constructors that take no int empty and recreate a "bin2" working
 * directory, and the load handler makes "bin" and "hwp", shows the PDF button depending on the
 * control's version and records that version in syss.ini.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using dravalio.schoolmaster.kjuclass;
using dravalio.web_hamsu;

namespace dravalio.schoolmaster.simple_hy {
    public sealed partial class Form1 : Form {
        #region 변수...
        /// <summary>
        /// Set by the string-taking constructors or through Pjj; stays empty with the parameterless
        /// and int constructors.
        /// </summary>
        string pjj = "";
        private int ver;
        /// <summary>
        /// Threshold compared with axHwpCtrl1.Version in Form1_Load; at or above it button_pdf is
        /// made visible, below it the button keeps its designer visibility.
        /// </summary>
        private int ver2010 = 0x08000002;
        private bool monthh;
        private string testfile = "";
        private bool istestmode;
        /// <summary>
        /// Year for the run. The Testfile and Istestmode setters fill it from usd.ini only while it
        /// is still empty, so a year given earlier through the two-string constructor or
        /// Pjj_arg_year takes precedence.
        /// </summary>
        private string pjj_arg_year = "";
        private string pjj_arg_hakgi = "1";
        private string pjj_yid = "";
        private bool ee_suh_checklist_dell;
        private bool ee_suh_checklist_name;
        private DataGridView dg;
        private string pjj_arg1 = "";
        private string pjj_arg2 = "";
        private string pjj_arg3 = "";
        private string pjj_arg4 = "";
        private string pjj_arg5 = "";
        private string pjj_arg6 = "";
        private string pjj_arg7 = "";
        private string pjj_arg8 = "";
        private string pjj_arg9 = "";
        private string pjj_arg10 = "";
        /// <summary>
        /// These lists start out empty rather than null so a caller can Add to them at once; their
        /// setters can still replace them, including with null.
        /// </summary>
        List<string> pjj_list_nae = new List<string>();
        List<string> pjj_list_arg1 = new List<string>();
        List<string> pjj_list_arg2 = new List<string>();
        List<string> pjj_list_arg3 = new List<string>();
        List<string> pjj_list_arg4 = new List<string>();
        List<int> pjj_int_arg = new List<int>();
        List<float> pjj_float_arg = new List<float>();
        private bool pjj_bool_arg;
        private bool pjj_bool_arg1;
        private bool ee_no_user_pagesize;
        private string edit_filename = "";
        private string edit_savefilename = "";
        private bool edit_update;
        private bool edit_past_clipboard;
        private bool edit_dell_clipboard;
        private bool pre_openfile;
        /// <summary>
        /// Defaults to true, while edit_adjmaxnum and edit_dbnum below default to -1 until a caller
        /// assigns them.
        /// </summary>
        private bool edit_adjheight = true;
        private int edit_adjmaxnum = -1;
        private int edit_dbnum = -1;
        private bool edit_preyangsic;
        // 서식파일 들어갈 문단 셋팅값
        private List<HWPCONTROLLib.DHwpParameterSet> edit_pp_mundan = new List<HWPCONTROLLib.DHwpParameterSet>();
        /// <summary>
        /// Each list here is paired by suffix with an edit_pp_mundan list; all eight can only be
        /// assigned from outside through write-only properties.
        /// </summary>
        private List<HWPCONTROLLib.DHwpParameterSet> edit_pp_chair = new List<HWPCONTROLLib.DHwpParameterSet>();
        private List<HWPCONTROLLib.DHwpParameterSet> edit_pp_mundan0 = new List<HWPCONTROLLib.DHwpParameterSet>();
        private List<HWPCONTROLLib.DHwpParameterSet> edit_pp_chair0 = new List<HWPCONTROLLib.DHwpParameterSet>();
        private List<HWPCONTROLLib.DHwpParameterSet> edit_pp_mundan1 = new List<HWPCONTROLLib.DHwpParameterSet>();
        private List<HWPCONTROLLib.DHwpParameterSet> edit_pp_chair1 = new List<HWPCONTROLLib.DHwpParameterSet>();
        private List<HWPCONTROLLib.DHwpParameterSet> edit_pp_mundan2 = new List<HWPCONTROLLib.DHwpParameterSet>();
        private List<HWPCONTROLLib.DHwpParameterSet> edit_pp_chair2 = new List<HWPCONTROLLib.DHwpParameterSet>();
        private bool isadmin;
        private bool ee_lastyear;
        /// <summary>
        /// Raised by the progress helpers when edit_filename is non-empty. It is invoked without a
        /// null check, so in that mode a handler must be attached before any progress is reported
        /// or the call throws NullReferenceException.
        /// </summary>
        public event FormSendDataHandler FormSendEvent;
        public delegate void FormSendDataHandler(int data);
        /// <summary>
        /// In edit mode forwards pro unchanged. Otherwise it ignores pro and adds proplusvalue to
        /// progressBar1 only while Value is below Maximum. Example: Maximum 10, Value 9, step 1
        /// gives 10, and the next call changes nothing.
        /// </summary>
        private void send_event_progress(int pro) {
            if (edit_filename != "") {
                FormSendEvent(pro);
            } else {
                try {
                    // The bound check keeps Value from passing Maximum, which would throw
                    // ArgumentOutOfRangeException; any exception is swallowed anyway.
                    if (progressBar1.Value < this.progressBar1.Maximum)
                        this.progressBar1.Value += proplusvalue;
                } catch { }
            }
        }
        /// <summary>
        /// Reports numm steps: raises the event numm times with pro, or adds proplusvalue numm
        /// times without checking Maximum. The first increment past Maximum throws, and the catch
        /// skips every remaining step. A numm of zero or less does nothing.
        /// </summary>
        private void add_adjh_num_progress(int numm, int pro) {
            if (edit_filename != "") {
                for (int i = 0; i < numm; ++i)
                    FormSendEvent(pro);
            } else {
                try {
                    for (int i = 0; i < numm; ++i)
                        this.progressBar1.Value += proplusvalue;
                } catch { }
            }
        }
        /// <summary>
        /// Unlike send_event_progress, the event here receives proplusvalue itself rather than a
        /// value from the caller, so both modes advance by the same single step.
        /// </summary>
        private void add_dbnum_num_progress() {
            if (edit_filename != "") {
                FormSendEvent(proplusvalue);
            } else {
                try {
                    this.progressBar1.Value += proplusvalue;
                } catch { }
            }
        }
        /// <summary>
        /// Step added per progress unit in both the event and the progress bar paths.
        /// </summary>
        private int proplusvalue = 1;

        #region 최대값 구할때..
        public event FormSendDataHandler_max FormSendEvent_max;
        public delegate void FormSendDataHandler_max(int data);
        #endregion

        private string savefilenameonly = "";
        /// <summary>
        /// Plain wrapper over savefilenameonly; nothing on this form reads or writes the field
        /// except through this property.
        /// </summary>
        public string Savefilename_come {
            get { return savefilenameonly; }
            set { savefilenameonly = value; }
        }
        private string savefilenameonly_more = "";
        public string Savefilenameonly_more {
            get { return savefilenameonly_more; }
            set { savefilenameonly_more = value; }
        }

        public bool Ee_lastyear {
            get { return ee_lastyear; }
            set { ee_lastyear = value; }
        }
        #endregion

        #region 컨트롤
        private System.ComponentModel.IContainer components;
        private AxHWPCONTROLLib.AxHwpCtrl axHwpCtrl1;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.Button button_save;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Panel panel_progress;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Button button_pdf;
        private System.Windows.Forms.Panel panel_progress2;
        private System.Windows.Forms.ProgressBar progressBar2;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
        private System.Windows.Forms.TextBox textBox1;
        #endregion

        #region 레지시트리
        private System.Xml.XmlDocument xdo = new System.Xml.XmlDocument();
        // 폼위치 레지시트리...
        private const string RegRoot = "Software\\BelbeVel\\SchoolMaster\\2012";
        /// <summary>
        /// Subkey under HKEY_CURRENT_USER shared by save_regi and load_regi; the value names
        /// written in one must match those read in the other.
        /// </summary>
        private string RegSetting = RegRoot + "\\hmake_simple";
        /** 폼 위치와 크기를 레지시트리에 저장 */
        private void save_regi() {
            // A minimized form is skipped so its off-screen location and shrunken size never
            // overwrite the last usable geometry.
            if (this.WindowState == FormWindowState.Minimized) {
                return;
            } else {
                try {
                    Microsoft.Win32.RegistryKey regw;
                    // Opened writable; if the subkey does not exist yet it is created, so the
                    // first save also works.
                    regw = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(RegSetting, true);
                    if (regw == null) {
                        regw = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(RegSetting);
                    }

                    // Defaults used if reading Location throws, so the stored position is never
                    // left unset.
                    int px = 10, py = 10;
                    try {
                        px = this.Location.X;
                        py = this.Location.Y;
                    } catch { px = 10; py = 10; }
                    // Stored as DWORD so load_regi can later unbox "max" directly as int.
                    regw.SetValue("positionX", px, Microsoft.Win32.RegistryValueKind.DWord);
                    regw.SetValue("positionY", py, Microsoft.Win32.RegistryValueKind.DWord);
                    regw.SetValue("sizeX", this.Size.Width, Microsoft.Win32.RegistryValueKind.DWord);
                    regw.SetValue("sizeY", this.Size.Height, Microsoft.Win32.RegistryValueKind.DWord);
                    // max, min, normal...
                    if (this.WindowState == FormWindowState.Maximized) {
                        regw.SetValue("max", 1, Microsoft.Win32.RegistryValueKind.DWord);
                    } else {
                        regw.SetValue("max", 0, Microsoft.Win32.RegistryValueKind.DWord);
                    }
                    regw.Close();
                } catch { }
            }
        }
        /** 레지시트리에서 폼 위치와 크기를 읽음 */
        private void load_regi() {
            Microsoft.Win32.RegistryKey regr;
            // Opened read-only; when the subkey is absent nothing is applied and the designer's
            // position and size stay.
            regr = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(RegSetting);
            if (regr != null) {
                int maxx = Screen.PrimaryScreen.Bounds.Width;
                int maxy = Screen.PrimaryScreen.Bounds.Height;
                try {
                    int px = 10, py = 10;
                    // GetValue returns null for a missing value, so ToString throws and the catch
                    // skips the whole position block, leaving StartPosition untouched.
                    string tmp_px = regr.GetValue("positionX").ToString();
                    string tmp_py = regr.GetValue("positionY").ToString();
                    // Strings of five or more characters are not parsed and px, py stay 10.
                    // Example: "-32000" has six characters, so the window falls back to 10,10.
                    if (tmp_px.Length < 5 && tmp_py.Length < 5) {
                        px = int.Parse(tmp_px);
                        py = int.Parse(tmp_py);
                    }
                    // Clamps a parsed position to 0..1200 horizontally and 0..800 vertically;
                    // anything outside becomes 10.
                    if (px > 1200 || px < 0) {
                        px = 10;
                    }
                    if (py > 800 || py < 0) {
                        py = 10;
                    }
                    // The position is applied only if strictly positive and inside the primary
                    // screen. Example: a stored X of 0 passes the clamp but fails px > 0, so the
                    // form opens CenterParent.
                    if (px < maxx && py < maxy && px > 0 && py > 0) {
                        this.StartPosition = FormStartPosition.Manual;
                        this.Location = new Point(px, py);
                    } else {
                        this.StartPosition = FormStartPosition.CenterParent;
                    }
                } catch {
                }
                try {
                    // The current size is the fallback, and a stored size is used only if each
                    // side is over 100 and strictly under the screen size. On a 1920-pixel-wide
                    // screen a width of 1920 is rejected.
                    string tmp_sx = regr.GetValue("sizeX").ToString();
                    string tmp_sy = regr.GetValue("sizeY").ToString();
                    int sx = this.Width, sy = this.Height;
                    if (tmp_sx.Length < 5 && tmp_sy.Length < 5) {
                        sx = int.Parse(tmp_sx);
                        sy = int.Parse(tmp_sy);
                    }
                    if (sx < maxx && sy < maxy && sx > 100 && sy > 100) {
                        this.Size = new Size(sx, sy);
                    }
                } catch {
                }
                try {
                    // Unboxing cast: works for the DWORD written by save_regi; a missing value
                    // gives null, the cast throws, and the catch leaves the window state
                    // unchanged.
                    if ((int)regr.GetValue("max") == 1) {
                        this.WindowState = FormWindowState.Maximized;
                    }
                } catch { }
                regr.Close();
            }
        }
        #endregion
        /// <summary>
        /// Loads the icon from "smico6.i" in the working directory without a catch, so a missing
        /// file makes construction fail. bin2 is then deleted recursively and recreated in separate
        /// try blocks, so a failed delete still lets the create run.
        /// </summary>
        public Form1() {
            InitializeComponent();
            this.Icon = new System.Drawing.Icon("smico6.i");


            try {
                System.IO.Directory.Delete("bin2", true);
            } catch { }
            try {
                System.IO.Directory.CreateDirectory("bin2");
            } catch { }
        }

        /// <summary>
        /// Same setup as the parameterless constructor, also storing the value exposed through Pjj.
        /// </summary>
        public Form1(string p_jj) {
            InitializeComponent();
            pjj = p_jj;
            this.Icon = new System.Drawing.Icon("smico6.i");
            try {
                System.IO.Directory.Delete("bin2", true);
            } catch { }
            try {
                System.IO.Directory.CreateDirectory("bin2");
            } catch { }
        }

        /// <summary>
        /// Because the year is set here, the Testfile and Istestmode setters will not consult
        /// usd.ini for it.
        /// </summary>
        public Form1(string p_jj, string syearr) {
            InitializeComponent();
            pjj = p_jj;
            pjj_arg_year = syearr;
            this.Icon = new System.Drawing.Icon("smico6.i");
            try {
                System.IO.Directory.Delete("bin2", true);
            } catch { }
            try {
                System.IO.Directory.CreateDirectory("bin2");
            } catch { }
        }

        /// <summary>
        /// Does not call InitializeComponent, so no controls, icon or bin2 handling exist on an
        /// instance built this way.
        /// </summary>
        public Form1(int anyok) {
        }

        public string Pjj {
            get { return pjj; }
            set { pjj = value; }
        }
        public string Testfile {
            get { return testfile; }
            // Setting this also loads the year from the login section of usd.ini, but only when no
            // year has been set yet.
            set {
                testfile = value;
                if (pjj_arg_year == "") {
                    pjj_arg_year = inicls.IniControl.getIni("." + "\\" + "usd.ini", "login", "ayear");
                }
            }
        }
        public bool Monthh {
            get { return monthh; }
            set { monthh = value; }
        }
        public bool Istestmode {
            get { return istestmode; }
            // Shares the Testfile setter's side effect: an empty year is filled from usd.ini.
            set {
                istestmode = value;
                if (pjj_arg_year == "") {
                    pjj_arg_year = inicls.IniControl.getIni("." + "\\" + "usd.ini", "login", "ayear");
                }
            }
        }
        public string Pjj_arg_year {
            get { return pjj_arg_year; }
            set { pjj_arg_year = value; }
        }
        public string Pjj_arg_hakgi {
            get { return pjj_arg_hakgi; }
            set { pjj_arg_hakgi = value; }
        }
        public string Pjj_yid {
            get { return pjj_yid; }
            set { pjj_yid = value; }
        }
        public bool Ee_suh_checklist_dell {
            get { return ee_suh_checklist_dell; }
            set { ee_suh_checklist_dell = value; }
        }
        public bool Ee_suh_checklist_name {
            get { return ee_suh_checklist_name; }
            set { ee_suh_checklist_name = value; }
        }
        public System.Windows.Forms.DataGridView Dg {
            // Holds the caller's grid by reference; the form does not create one itself.
            get { return dg; }
            set { dg = value; }
        }

        public string Pjj_arg1 {
            get { return pjj_arg1; }
            set { pjj_arg1 = value; }
        }
        public string Pjj_arg2 {
            get { return pjj_arg2; }
            set { pjj_arg2 = value; }
        }
        public string Pjj_arg3 {
            get { return pjj_arg3; }
            set { pjj_arg3 = value; }
        }
        public string Pjj_arg4 {
            get { return pjj_arg4; }
            set { pjj_arg4 = value; }
        }
        public string Pjj_arg5 {
            get { return pjj_arg5; }
            set { pjj_arg5 = value; }
        }
        public string Pjj_arg6 {
            get { return pjj_arg6; }
            set { pjj_arg6 = value; }
        }
        public string Pjj_arg7 {
            get { return pjj_arg7; }
            set { pjj_arg7 = value; }
        }
        public string Pjj_arg8 {
            get { return pjj_arg8; }
            set { pjj_arg8 = value; }
        }
        public string Pjj_arg9 {
            get { return pjj_arg9; }
            set { pjj_arg9 = value; }
        }
        public string Pjj_arg10 {
            get { return pjj_arg10; }
            set { pjj_arg10 = value; }
        }
        public System.Collections.Generic.List<string> Pjj_list_nae {
            get { return pjj_list_nae; }
            set { pjj_list_nae = value; }
        }
        public System.Collections.Generic.List<string> Pjj_list_arg1 {
            get { return pjj_list_arg1; }
            set { pjj_list_arg1 = value; }
        }
        public System.Collections.Generic.List<string> Pjj_list_arg2 {
            get { return pjj_list_arg2; }
            set { pjj_list_arg2 = value; }
        }
        public System.Collections.Generic.List<string> Pjj_list_arg3 {
            get { return pjj_list_arg3; }
            set { pjj_list_arg3 = value; }
        }
        public System.Collections.Generic.List<string> Pjj_list_arg4 {
            get { return pjj_list_arg4; }
            set { pjj_list_arg4 = value; }
        }
        public System.Collections.Generic.List<int> Pjj_int_arg {
            get { return pjj_int_arg; }
            set { pjj_int_arg = value; }
        }
        public System.Collections.Generic.List<float> Pjj_float_arg {
            get { return pjj_float_arg; }
            set { pjj_float_arg = value; }
        }
        public bool Pjj_bool_arg {
            get { return pjj_bool_arg; }
            set { pjj_bool_arg = value; }
        }
        public bool Pjj_bool_arg1 {
            get { return pjj_bool_arg1; }
            set { pjj_bool_arg1 = value; }
        }
        public bool Ee_no_user_pagesize {
            get { return ee_no_user_pagesize; }
            set { ee_no_user_pagesize = value; }
        }
        public string Edit_filename {
            get { return edit_filename; }
            set { edit_filename = value; }
        }
        public string Edit_savefilename {
            get { return edit_savefilename; }
            set { edit_savefilename = value; }
        }

        public bool Edit_update {
            get { return edit_update; }
            set { edit_update = value; }
        }
        public bool Edit_past_clipboard {
            get { return edit_past_clipboard; }
            set { edit_past_clipboard = value; }
        }
        public bool Edit_dell_clipboard {
            get { return edit_dell_clipboard; }
            set { edit_dell_clipboard = value; }
        }

        public bool Edit_adjheight {
            get { return edit_adjheight; }
            set { edit_adjheight = value; }
        }
        public int Edit_adjmaxnum {
            get { return edit_adjmaxnum; }
            set { edit_adjmaxnum = value; }
        }
        public int Edit_dbnum {
            get { return edit_dbnum; }
            set { edit_dbnum = value; }
        }
        public bool Edit_preyangsic {
            get { return edit_preyangsic; }
            set { edit_preyangsic = value; }
        }
        public System.Collections.Generic.List<HWPCONTROLLib.DHwpParameterSet> Edit_pp_mundan {
            // Write-only: callers can assign the paragraph settings but never read them back
            // through this form.
            set { edit_pp_mundan = value; }
        }
        public System.Collections.Generic.List<HWPCONTROLLib.DHwpParameterSet> Edit_pp_chair {
            set { edit_pp_chair = value; }
        }
        public System.Collections.Generic.List<HWPCONTROLLib.DHwpParameterSet> Edit_pp_mundan0 {
            set { edit_pp_mundan0 = value; }
        }
        public System.Collections.Generic.List<HWPCONTROLLib.DHwpParameterSet> Edit_pp_chair0 {
            set { edit_pp_chair0 = value; }
        }
        public System.Collections.Generic.List<HWPCONTROLLib.DHwpParameterSet> Edit_pp_mundan1 {
            set { edit_pp_mundan1 = value; }
        }
        public System.Collections.Generic.List<HWPCONTROLLib.DHwpParameterSet> Edit_pp_chair1 {
            set { edit_pp_chair1 = value; }
        }
        public System.Collections.Generic.List<HWPCONTROLLib.DHwpParameterSet> Edit_pp_mundan2 {
            set { edit_pp_mundan2 = value; }
        }
        public System.Collections.Generic.List<HWPCONTROLLib.DHwpParameterSet> Edit_pp_chair2 {
            set { edit_pp_chair2 = value; }
        }

        /// <summary>
        /// Points the HWP control's module entry at a DLL beside the working directory.
        /// GetFullPath(".\\") ends with a backslash, so appending modulename and ".dll" gives a
        /// full file path. The value is written when GetValue returns null (key absent), the "Not
        /// Exist" default (value absent), or a different path.
        /// </summary>
        public void reg_hwpmoudule() {
            #region 모듈 레지
            string sfilename = System.IO.Path.GetFullPath(".\\");
            Object objFilePathCheckerModuleExampleDrive = Microsoft.Win32.Registry.GetValue("HKEY_Current_User\\Software\\HNC\\HwpCtrl\\Modules", modulename, "Not Exist");
            string moduleend = sfilename + modulename + ".dll";
            if (objFilePathCheckerModuleExampleDrive == null || objFilePathCheckerModuleExampleDrive.Equals("Not Exist")) {
                Microsoft.Win32.Registry.SetValue("HKEY_Current_User\\Software\\HNC\\HwpCtrl\\Modules", modulename, moduleend);
            } else {
                if (objFilePathCheckerModuleExampleDrive.ToString() != moduleend) {
                    Microsoft.Win32.Registry.SetValue("HKEY_Current_User\\Software\\HNC\\HwpCtrl\\Modules", modulename, moduleend);
                }
            }
            #endregion
        }

        /// <summary>
        /// Registry value name and DLL base name used by reg_hwpmoudule.
        /// </summary>
        string modulename = "FilePathCheckerModuleExample_sm";

        string sj_dbpath = "";

        string hakja_subjname_a = "";
        string hakja_subjname_b = "";
        string ddyear = "";
        List<string> dban_list = new List<string>();

        private string ee_tj_jj = "111";
        /// <summary>
        /// load_regi runs first so the stored geometry is in place before the form is shown.
        /// Image.FromFile on "imag/hwp0" and "imag/pdf" is not caught, so a missing image stops the
        /// rest of the handler. Missing "bin" and "hwp" directories are then created.
        /// </summary>
        private void Form1_Load(object sender, EventArgs e) {
            #region 폼레지
            load_regi();
            #endregion
            #region ♠♠♠♠♠툴바변경  6-28..추가...
            sethwptoolbar();
            #endregion

            button_save.Image = Image.FromFile("imag/hwp0");
            button_pdf.Image = Image.FromFile("imag/pdf");


            if (!System.IO.Directory.Exists("bin")) {
                System.IO.Directory.CreateDirectory("bin");
            }
            if (!System.IO.Directory.Exists("hwp")) {
                System.IO.Directory.CreateDirectory("hwp");
            }
            // The control's version decides the PDF button here and is also written to syss.ini
            // below.
            ver = axHwpCtrl1.Version;
            if (ver >= ver2010) {
                button_pdf.Visible = true;
            }

            // isadmin becomes true only when the "aban" entry in the login section of usd.ini
            // exactly equals this literal; it is never reset to false here.
            if (inicls.IniControl.getIni("." + "\\" + "usd.ini", "login", "aban") == "교육과정담당자") {
                isadmin = true;
            }

            // Stored as a decimal string under software/hwpversion in syss.ini on every load.
            inicls.IniControl.setIni("." + "\\" + "syss.ini", "software", "hwpversion", ver.ToString());
        }


        private List<string> gg_gijunpoint = new List<string>();
        private List<int> gg_gijunpoint2 = new List<int>();
        private List<string> dd_gijunpoint = new List<string>();
        private List<int> dd_gijunpoint2 = new List<int>();

        string st2_yymmdd = "";

        private List<string> daejujae_gubun_giho = new List<string>();

        /// <summary>
        /// Held as fields so one open connection can be kept for the form's lifetime instead of per
        /// call.
        /// </summary>
        private System.Data.OleDb.OleDbConnection Conn_gipil;
        private System.Data.OleDb.OleDbConnection Conn_dan;

        /// <summary>
        /// The 10 is only the initial capacity; both lists start empty and can grow past it.
        /// </summary>
        private List<string> fixxsubj1 = new List<string>(10);
        private List<string> fixxsubj2 = new List<string>(10);



        private bool fixxload = false;

        #region 기말용 만들기
        private List<string> gipil_hakpygun = new List<string>();
        private List<string> gipil_hakpygun2 = new List<string>();
        private int gipil_pp1 = -1;
        private int gipil_pp2 = -1;
        private int gipil_pp3 = -1;
        private int gipil_pp4 = -1;
        private string gipil_pyun = "";
        #endregion
        #region 발달사항
        private string mal_fix = "", mal_manjum = "";
        private List<int> mal_level = new List<int>();
        /// <summary>
        /// Stays null until assigned, unlike mal_level, which starts as an empty list.
        /// </summary>
        private string[] mal_dan;
        #endregion

        /// <summary>
        /// Six counters, zero-initialized by the array allocation.
        /// </summary>
        private int[] hakja_gsisu_hakyun_punp = new int[6];

        private string[] suh_pungga_dangae;
        private int suh_checklist_num;
        private bool set_bno_bname_list;
        private List<string> suh_bno_list;
        private List<string> suh_bname_list;
        private string suh_checklist_mdd = "";

        #region 한교실 용 2018.09.06
        private int joungryu;
        public int Joungryu {
            get { return joungryu; }
            set { joungryu = value; }
        }
        /// <summary>
        /// Null by default, unlike the pjj_ lists above, so code reading it must allow for a caller
        /// that never set it.
        /// </summary>
        private List<string> dbarr_come;
        public List<string> Dbarr_come {
            get { return dbarr_come; }
            set { dbarr_come = value; }
        }
        private string hwpfile_come;
        public string Hwpfile_come {
            get { return hwpfile_come; }
            set { hwpfile_come = value; }
        }
        private bool adjust_height_come;
        public bool Adjust_height_come {
            get { return adjust_height_come; }
            set { adjust_height_come = value; }
        }
        private int downnum_come;
        public int Downnum_come {
            get { return downnum_come; }
            set { downnum_come = value; }
        }

        private string hap_colume;
        public string Hap_colume {
            get { return hap_colume; }
            set { hap_colume = value; }
        }


        private string thickline_come;
        public string Thickline_come {
            get { return thickline_come; }
            set { thickline_come = value; }
        }


        private string adjcolnumidx_come;
        public string Adjcolnumidx_come {
            get { return adjcolnumidx_come; }
            set { adjcolnumidx_come = value; }
        }

        #endregion
        /// <summary>
        /// Starts false; the initializer only makes the default explicit.
        /// </summary>
        private bool title_oneline = false;
    }
}
