/*
 * Partial WinForms form that holds the state, constructors and small helpers for a grid editor
 * over rows kept in Jet .mdb files. The parameterless constructor shows a loading dialog on a
 * thread-pool thread, builds the designer controls, then runs a fixed chain of setup calls. The
 * other constructors build less, and some only record flags, position and size, or a connection
 * string. Subject keys read from the jundam table fill one list per semester, and the combo box
 * lists whichever one matches the checked semester radio button. Changing the combo box selection
 * saves the choice to sj.ini and reloads data only after stok is true, then runs the gumjung and
 * total-count refreshes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Data.OleDb;
using dravalio.schoolmaster.inicls;
using dravalio.schoolmaster.smhamsu;
using dravalio.schoolmaster.cloud_sisuhak_form;
using dravalio.schoolmaster.kjuclass;
using dravalio.schoolmaster.loading_form;
using dravalio.schoolmaster.apply_alldata;
using dravalio.schoolmaster.edjindoini;
using dravalio.schoolmaster.g_siilsu_get;
using dravalio.schoolmaster.edjindo2_form2;
using dravalio.schoolmaster.apply_guksun;
using dravalio.schoolmaster.hmake_hamsu;
using dravalio.schoolmaster.subj_tong;
using dravalio.schoolmaster.sm_main;
using dravalio.schoolmaster.sm_todaywork;
using dravalio.schoolmaster.edit_hangsasubjform;
using dravalio.schoolmaster.sm_gong_hamsu;
using dravalio.schoolmaster.sj_jaegusung;
using dravalio.schoolmaster.edjindo2_form3;
using dravalio.schoolmaster.prt_jujaea;
using dravalio.schoolmaster.set_jucha_aweekt2;
using dravalio.schoolmaster.exc_jindo;
using dravalio.schoolmaster;

namespace dravalio.schoolmaster.edjindo2_form
{
    public sealed partial class edjindo : Form
    {
        private IContainer components = null;
        private string ConStr = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=year_table.mdb";
        /// <summary>
        /// Holds the semester database, sj1.mdb by default; the six-argument constructor switches
        /// it to sj2.mdb when its hakgi is "2". All three Data Source paths are relative, so they
        /// resolve against the process's current directory, not the executable's folder.
        /// </summary>
        private string ConStr1 = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=sj1.mdb";
        private string ConStr_g = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=schooldata.mdb";
        /// <summary>
        /// Default subject key. comboBox1_SelectedIndexChanged overwrites it with the first
        /// character of the combo text, or with a jundam key, and writes it to sj.ini.
        /// </summary>
        private string selected_subj = "\uad6d";//국
        private string ayear = "";
        /// <summary>
        /// Assigned in view_startpage on a thread-pool thread, so it may still be null while the
        /// constructor that queued it keeps running. The form belongs to that worker thread.
        /// </summary>
        private dravalio.schoolmaster.loading_form.Form1 loadform;
        private bool isnotloading = true;// 로딩폼 실행중을 나타냄
        /// <summary>
        /// Semester as a string, starting at "1"; hakgidx is the zero-based index used for the week
        /// arrays.
        /// </summary>
        private string selected_hakgi = "1";
        int total_datachasi = 0;
        /// <summary>
        /// Gates the reload in comboBox1_SelectedIndexChanged: with stok false, the handler skips
        /// the subject change, the sj.ini write and load_data, but still runs the refreshes after
        /// it.
        /// </summary>
        bool stok = false;
        bool stokk = false;
        bool jucha_changed = false;
        bool data_changed = false;
        public bool Jucha_changed { get { return jucha_changed; } set { jucha_changed = value; } }
        /// <summary>
        /// True in every constructor except the three-argument one. When not in jundam mode,
        /// set_editsell_sellected does nothing while this is true.
        /// </summary>
        bool ismain;
        bool data_changed_timesave = false;
        bool now_changed = false;
        bool reload_from;
        bool restart_form;
        bool superuser;
        bool geinuser;
        bool save_hangsa_chasi;
        bool resave;
        bool jundam_chang;
        /// <summary>
        /// The four list arrays below are replaced as a set by loat_week_gigan through out
        /// parameters. fixweek indexes them by hakgidx, with all_weekt and all_week read as
        /// parallel lists.
        /// </summary>
        Dictionary<string, string> haksim_code;
        List<int>[] tong_schoolsisu;
        List<string>[] all_month;
        List<string>[] all_week;
        List<string>[] all_gigan;
        List<string>[] all_weekt;
        Color tcolor;
        string st2 = "";
        /// <summary>
        /// Set to false only while comboBox1_SelectedIndexChanged runs set_jindo_sisu, then back to
        /// true, so code reached from that call can see which caller it came from.
        /// </summary>
        bool ttemp = true;

        /// <summary>
        /// Settable from outside through the properties below. With the default true,
        /// set_editsell_sellected returns at once in jundam mode; ee_jdsno2 starts at -1 and the
        /// strings start empty.
        /// </summary>
        bool ee_jdmain = true;
        int ee_jdsno2 = -1;
        string ee_jdsubj = "";
        string ee_jdhakgi = "";
        string ee_jsgno = "";
        public bool Ee_jdmain { get { return ee_jdmain; } set { ee_jdmain = value; } }
        public int Ee_jdsno2 { get { return ee_jdsno2; } set { ee_jdsno2 = value; } }
        public string Ee_jdsubj { get { return ee_jdsubj; } set { ee_jdsubj = value; } }
        public string Ee_jdhakgi { get { return ee_jdhakgi; } set { ee_jdhakgi = value; } }
        public string Ee_jsgno { get { return ee_jsgno; } set { ee_jsgno = value; } }
        /// <summary>
        /// Selects every visible cell of row cc so the whole row looks selected. It returns early
        /// in jundam mode when ee_jdmain is true, and otherwise when ismain is true. Any exception,
        /// such as cc being out of range, is swallowed, and cells already selected stay selected.
        /// </summary>
        private void set_editsell_sellected(int cc)
        {
            if (isjundam)
            {
                if (ee_jdmain)
                    return;
            }
            else
            {
                if (ismain) return;
            }

            try
            {
                for (int i = 0; i < dataGridView1.ColumnCount; i++)
                {
                    if (dataGridView1.Columns[i].Visible)
                        dataGridView1[i, cc].Selected = true;
                }
            }
            catch { }
        }

        string[] subjname;
        /*
         기본값 
         xcolumn_spi, Column_spi 온교과, 부분 교과
         xcolumn_ano, Column8 일시
         xcolumn_idx, Column_sgno 진도번호
         
         */
        string xcolumn_spi = "Column_spi";
        string xcolumn_ano = "Column8";
        string xcolumn_idx = "Column_sgno";

        /// <summary>
        /// Queues the loading dialog before InitializeComponent so it can appear while the heavy
        /// setup runs. The icon and later menu images are read from relative files, and a missing
        /// file throws here before the form is usable. AutoGenerateColumns is turned off before any
        /// data is bound, so only the designer's columns are ever shown. The setup calls run in a
        /// fixed order, and the schedule totals come last.
        /// </summary>
        public edjindo()
        {
            System.Threading.ThreadPool.QueueUserWorkItem(new System.Threading.WaitCallback(view_startpage));


            InitializeComponent();
            this.Icon = new System.Drawing.Icon(@"smico6.i");
            ismain = true;
            fix_gumjung_smm();
            dataGridView1.AutoGenerateColumns = false;
            set_subj_year();
            set_contextmenu_image();
            load_gumjungini();
            load_hakgi_sub();
            set_jindo_sisu();
            set_cloude_buttonimage();
            load_tong_schoolsisu();
        }
        string sgno_come = "";
        string hakgi_come = "";
        /// <summary>
        /// Opens the editor for a given semester, subject and sgno, with ismain false so
        /// set_editsell_sellected can select rows. Unlike the parameterless constructor, it shows
        /// no loading dialog and skips fix_gumjung_smm, load_gumjungini, set_jindo_sisu and
        /// set_cloude_buttonimage. It passes the semester and subject to the two-argument
        /// load_hakgi_sub.
        /// </summary>
        public edjindo(string hakgii, string sub, string sgnoo)
        {
            InitializeComponent();
            this.Icon = new System.Drawing.Icon(@"smico6.i");
            ismain = false;
            dataGridView1.AutoGenerateColumns = false;
            // Stored for later use, after the grid has been filled.
            sgno_come = sgnoo;
            hakgi_come = hakgii;

            set_subj_year();
            set_contextmenu_image();
            load_hakgi_sub(hakgi_come, sub);
            load_tong_schoolsisu();
        }
        /// <summary>
        /// Sets only ismain. InitializeComponent is not called, so every designer control field
        /// stays null on an instance built this way.
        /// </summary>
        public edjindo(int anyok)
        {
            ismain = true;
        }
        /// <summary>
        /// Builds the controls and picks the semester radio button: hakgi 1 checks the first
        /// button, and any other value checks the second. None of the data-loading setup calls run.
        /// </summary>
        public edjindo(int hakgi, string ayearr)
        {
            InitializeComponent();
            ismain = true;
            ayear = ayearr;
            if (hakgi == 1)
            {
                radioButton_hak1.Checked = true;
            }
            else
            {
                radioButton_hak2.Checked = true;
            }
            // Both change flags are cleared after the radio selection, so the form starts with no
            // pending changes whatever that selection triggered.
            data_changed = false;
            jucha_changed = false;

        }


        /// <summary>
        /// Saved location and size, recorded with setsize set to true by the constructors that take
        /// a Point and a Size.
        /// </summary>
        System.Drawing.Point pr_point;
        System.Drawing.Size pr_size;
        bool setsize = false;

        /// <summary>
        /// Records only ismain and the requested location and size. Like the int-only overload, it
        /// does not create the designer controls.
        /// </summary>
        public edjindo(int anyok, System.Drawing.Point p_location, System.Drawing.Size p_size)
        {
            ismain = true;

            pr_point = p_location;
            pr_size = p_size;
            setsize = true;

        }

        bool outcall_hapnul = false;
        bool outcall_changche = false;

        /// <summary>
        /// Marks the instance as called from outside through outcall_hapnul, and stores changche in
        /// outcall_changche. It reads ayear from the login section of usd.ini in the working
        /// folder. Then it saves the subject key and the window placement, all without building the
        /// controls.
        /// </summary>
        public edjindo(int anyok, string hakgi, string selectsub, bool changche, System.Drawing.Point p_location, System.Drawing.Size p_size)
        {
            outcall_hapnul = true;

            outcall_changche = changche;


            // Only the exact string "2" switches to the second-semester database. "1", empty, or
            // any other value keeps sj1.mdb.
            if (hakgi == "2")
            {
                ConStr1 = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=sj2.mdb";
            }
            ayear = dravalio.schoolmaster.inicls.IniControl.getIni(".\\usd.ini", "login", "ayear");
            selected_subj = selectsub;//국
            pr_point = p_location;
            pr_size = p_size;
            setsize = true;

        }

        const string RegRoot = "Software\\BelbeVel\\SchoolMaster\\2012";
        /// <summary>
        /// Loads menu and button images from files under imag, relative to the current directory. A
        /// chained assignment gives every item in the chain the same Image object, because the
        /// single FromFile result is assigned right to left. Image.FromFile throws if a file is
        /// missing, which aborts the calling constructor.
        /// </summary>
        private void set_contextmenu_image()
        {
            선택된행아래에행추가ToolStripMenuItem.Visible = false;
            button_hwp_j.Image = 양식1ToolStripMenuItem.Image =
                양식2날짜별ToolStripMenuItem.Image = Image.FromFile(@"./imag/hwp00");

            button_excelload.Image =
            선택과목불러오기ToolStripMenuItem.Image =
                전과목불러오기ToolStripMenuItem.Image =
                선택과목저장ToolStripMenuItem.Image =
                전과목저장ToolStripMenuItem.Image = Image.FromFile(@"./imag/excelg");
            복사하기ToolStripMenuItem.Image = Image.FromFile(@"./imag/CopyHS");
            붙여넣기ToolStripMenuItem.Image = Image.FromFile(@"./imag/PasteHS");
            행추가해서붙여넣기ToolStripMenuItem.Image = Image.FromFile(@"./imag/AddTableHS");
            내용지우기ToolStripMenuItem.Image = Image.FromFile(@"./imag/DeleteHS");
            내용짤라내기ToolStripMenuItem.Image = Image.FromFile(@"./imag/CutHS");
            선택된셀삭ToolStripMenuItem.Image = Image.FromFile(@"./imag/Remove");
            제ToolStripMenuItem.Image = 선택된셀위에행추가ToolStripMenuItem.Image = Image.FromFile(@"./imag/WindowsHS");
            선택된셀아래에행추가ToolStripMenuItem.Image = 선택된행아래에행추가ToolStripMenuItem.Image 
                = Image.FromFile(@"./imag/TileWindowsHorizontallyHS");
            선택행짤라내기ToolStripMenuItem.Image = Image.FromFile(@"./imag/SplitSubdocumentHS");
            차시늘리기ToolStripMenuItem.Image = Image.FromFile(@"./imag/c_nadd");
            이전차시와합치기ToolStripMenuItem.Image = Image.FromFile(@"./imag/com_m2");
            다음차시와합치기ToolStripMenuItem.Image = Image.FromFile(@"./imag/com_m3");
            선택한차시합치기감축ToolStripMenuItem.Image = Image.FromFile(@"./imag/com_m");
            전과목묶어서올리기ToolStripMenuItem.Image = Image.FromFile(@"./imag/web_up_arrow3");
            전과목묶어서내려받기ToolStripMenuItem.Image = Image.FromFile(@"./imag/web_down_arrow3");
            우리반자료실에전과목올리기ToolStripMenuItem.Image = Image.FromFile(@"./imag/blue13_up");
            우리반전과목내려받기ToolStripMenuItem.Image = Image.FromFile(@"./imag/blue13_down");
            전과목삭제ToolStripMenuItem.Image = 우리반자료전과목진도표삭제ToolStripMenuItem.Image = Image.FromFile(@"./imag/Remove");
            진도수정재구성ToolStripMenuItem.Image = Image.FromFile(@"imag/EditInformationHS");
            날짜고정시키기ToolStripMenuItem.Image = Image.FromFile(@"imag/PushpinHS");
            날짜진도고정해제ToolStripMenuItem.Image = Image.FromFile(@"imag/CutHS");
            차시학습바로가기ToolStripMenuItem.Image = Image.FromFile(@"imag/ContactCard");
            날짜교시옮기기ToolStripMenuItem.Image = Image.FromFile(@"imag/numm");
            학교자율과목으로보내기ToolStripMenuItem.Image = Image.FromFile(@"imag/purple08_next");

            // In jundam mode, hides the bundled upload, download and delete items together with
            // their separator.
            if (isjundam)
            {
                전과목묶어서내려받기ToolStripMenuItem.Visible = 전과목묶어서올리기ToolStripMenuItem.Visible = toolStripSeparator5.Visible = 전과목삭제ToolStripMenuItem.Visible = false;

            }
        }

        /// <summary>
        /// Runs on a thread-pool thread. ShowDialog blocks that thread with its own message loop
        /// until the loading form closes, so the form belongs to that thread.
        /// </summary>
        private void view_startpage(object state)
        {

            loadform = new dravalio.schoolmaster.loading_form.Form1();// 로딩화면 불러옴
            loadform.ShowDialog();
        }

        bool isjundam;
        /// <summary>
        /// Opens jundam.mdb in the working folder, fills the semester subject lists through the
        /// overload, and closes the connection.
        /// </summary>
        private void set_jundamsubj()
        {
            OleDbConnection Conn = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;" +
"Data Source=jundam.mdb");
            Conn.Open();
            set_jundamsubj(Conn);
            Conn.Close();

        }

        /// <summary>
        /// Reads every jundam row in jsubj, jyear, jban order and builds a key of the form
        /// "jsubj-jyear-jban". A row goes into the first-semester list when hakgi1 is "1", and into
        /// the second when hakgi2 is "1"; it can go into both. Contains skips duplicates, and
        /// nothing is cleared, so repeated calls only append new keys in query order.
        /// </summary>
        private void set_jundamsubj(OleDbConnection Conn)
        {

            OleDbCommand Comm1 = new OleDbCommand("Select jyear, jban, jsubj, hakgi1, hakgi2 From jundam order by jsubj, jyear, jban", Conn);
            OleDbDataReader Reader1 = Comm1.ExecuteReader();
            while (Reader1.Read())
            {
                #region 리드 하면서 작업
                // For example, jsubj "AB", jyear 3 and jban 2 give the key "AB-3-2", which is the
                // combo text that comboBox1_SelectedIndexChanged parses later.
                string sb = Reader1[2].ToString() + "-" + Reader1[0].ToString() + "-" + Reader1[1].ToString();

                if (Reader1[3].ToString() == "1" && !ar_subjnamelist_hak1.Contains(sb))
                {

                    ar_subjnamelist_hak1.Add(sb);

                }
                if (Reader1[4].ToString() == "1" && !ar_subjnamelist_hak2.Contains(sb))
                {
                    ar_subjnamelist_hak2.Add(sb);
                }
                #endregion
            }
            Reader1.Close();

        }

        List<string> ar_jlist = new List<string>();
        List<string> ar_jlist2 = new List<string>();

        /// <summary>
        /// Initial capacity of 60 only; the lists grow past that if more keys arrive.
        /// </summary>
        List<string> ar_subjnamelist_hak1 = new List<string>(60);
        List<string> ar_subjnamelist_hak2 = new List<string>(60);

        /// <summary>
        /// Rebuilds the combo items from the list for the checked semester radio button; any other
        /// state falls to the second list. Items are copied in list order.
        /// </summary>
        private void set_combox_subjlist()
        {
            comboBox1.Items.Clear();

            List<string> abcd;
            if (radioButton_hak1.Checked)
            {
                abcd = ar_subjnamelist_hak1;
            }
            else
            {
                abcd = ar_subjnamelist_hak2;
            }
            for (int a = 0; a < abcd.Count; a++)
            {
                comboBox1.Items.Add(abcd[a]);
            }
        }


        /// <summary>
        /// Splits gumjungfull on '_' and picks a piece by ayear: "3" takes index 0, "4" index 1,
        /// "5" index 2 and "6" index 3. Any other ayear, including "0" for the fixed jundam entry,
        /// leaves gumjung unchanged. With the default string, ayear "5" gives the third piece,
        /// "AAAAAAAA". A value with fewer pieces than the index needs throws
        /// IndexOutOfRangeException.
        /// </summary>
        private void set_hak_gumjunjong()
        {
            string[] aa = gumjungfull.Split('_');
            if (ayear == "3")
            {
                gumjung = aa[0];
            }
            else if (ayear == "4")
            {
                gumjung = aa[1];
            }
            else if (ayear == "5")
            {
                gumjung = aa[2];
            }
            else if (ayear == "6")
            {
                gumjung = aa[3];
            }

        }

        /// <summary>
        /// Four '_'-separated pieces, one per ayear 3 to 6; it can be replaced through Gumjungfull.
        /// </summary>
        string gumjungfull = "AAAAAAA_AAAAAAA_AAAAAAAA_AAAAAAAA";
        string gumjung = "AAAAAAAA";

        /// <summary>
        /// When false, comboBox1_SelectedIndexChanged skips both set_hak_gumjunjong and
        /// set_gumjung_subj.
        /// </summary>
        bool canedit_gumjung = true;
        public string Gumjungfull { get { return gumjungfull; } set { gumjungfull = value; } }
        public bool Canedit_gumjung { get { return canedit_gumjung; } set { canedit_gumjung = value; } }

        /// <summary>
        /// Builds a g_siilsu_get.Form1 through its int constructor only to call
        /// month_week_gigan_per_hakgi_autoAdj. That call replaces all four week arrays at once
        /// through out parameters.
        /// </summary>
        private void loat_week_gigan()
        {
            dravalio.schoolmaster.g_siilsu_get.Form1 l10 = new dravalio.schoolmaster.g_siilsu_get.Form1(1);
            l10.month_week_gigan_per_hakgi_autoAdj(out all_month,out all_week, out all_gigan, out all_weekt);


        }


        /// <summary>
        /// Fills ee_sungchilist only while it is empty, so later edits to the grid are not picked
        /// up until the list is cleared. Each Column_sp3 cell's formatted text is split by line,
        /// trimmed, and added when non-empty and not already present. Sort then orders the list
        /// with the default culture-sensitive string comparer.
        /// </summary>
        private void set_sungcilist()
        {
            if (ee_sungchilist.Count == 0)
            {
                for (int a = 0; a < dataGridView1.Rows.Count; a++)
                {
                    string sungcti = dataGridView1["Column_sp3", a].FormattedValue.ToString();
                    if (sungcti != "")
                    {
                        // CRLF is first turned into the marker character and then split on it, so
                        // that character in the text also splits. For example, "a\r\n b\r\n"
                        // yields "a", " b" and "", which trim and filter down to "a" and "b".
                        string[] aa = sungcti.Replace("\r\n", "ロ").Split('ロ');
                        foreach (string ai in aa)
                        {
                            string ab = ai.Trim();
                            if (ab != "" && (!ee_sungchilist.Contains(ab)))
                            {
                                ee_sungchilist.Add(ab);
                            }
                        }


                    }
                }
                ee_sungchilist.Sort();
            }
        }

        private List<string> ee_sungchilist = new List<string>();
        private List<string> halgong_list = new List<string>();
        string tongbunw = "";

        /// <summary>
        /// Finds weekt in all_weekt for the current semester and returns the entry at the same
        /// index of all_week plus a suffix. For example, if weekt sits at index 4 and
        /// all_week[hakgidx][4] is "5", the result is "5" plus the suffix. A missing weekt gives an
        /// empty string. So does any exception, such as the arrays not yet being filled or the
        /// parallel lists differing in length.
        /// </summary>
        private string fixweek(string weekt)
        {
            try
            {
                int aa = all_weekt[hakgidx].IndexOf(weekt);
                if (aa != -1)
                {
                    return all_week[hakgidx][aa] + "주";
                }
                else
                {
                    return "";
                }
            }
            catch { return ""; }
        }

        int hakgidx = 0;


        /// <summary>
        /// Maps the semester radio buttons to 0 or 1; if the first is not checked, the second
        /// semester is assumed.
        /// </summary>
        private void set_hakgiidx()
        {
            if (radioButton_hak1.Checked)
            {
                hakgidx = 0;
            }
            else
            {
                hakgidx = 1;
            }
        }


        bool gumjung_copy = false;
        bool copy_newjindo = false;
        /// <summary>
        /// Shows the wait cursor, then clears gumjung_copy and sets isfirstclick on every selection
        /// change. The subject switch, the sj.ini writes and load_data run only once stok is true.
        /// The gumjung refresh, load_jindo_joungyou and set_tonghap_sisu run even when stok is
        /// false.
        /// </summary>
        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {

            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
            gumjung_copy = false;
            isfirstclick = true;
            if (stok)
            {

                if (isjundam)
                {
                    // Two fixed combo texts map to a fixed subject key with ayear "0". Every other
                    // jundam entry takes its key from get_jundam_st and its year from the fourth
                    // character of the text, so "AB-5-2" gives ayear "5".
                    if (comboBox1.Text == "창체" || comboBox1.Text == "창체-0-0")
                    {
                        selected_subj = "0창_0";
                        ayear = "0";
                    }
                    else
                    {

                        selected_subj = get_jundam_st(comboBox1.Text);
                        ayear = comboBox1.Text[3].ToString();

                    }
                    inicls.IniControl.setIni(".\\sj.ini", "subjindo", "subj", selected_subj);
                    inicls.IniControl.setIni(".\\sj.ini", "subjindo", "subjindex", comboBox1.SelectedIndex.ToString());
                }
                else
                {
                    // Outside jundam mode, the subject key is only the first character of the
                    // combo text. Both the key and the selected index are saved so they can be
                    // restored later.
                    selected_subj = comboBox1.Text[0].ToString();//국
                    inicls.IniControl.setIni(".\\sj.ini", "subjindo", "subj", selected_subj);
                    inicls.IniControl.setIni(".\\sj.ini", "subjindo", "subjindex", comboBox1.SelectedIndex.ToString());

                }
                ttemp = false;
                set_jindo_sisu();//전교과 진도표 차시수 설정 101012
                ttemp = true;
                load_data();

            }

            if (canedit_gumjung)
            {
                if (isjundam)
                {
                    // In jundam mode, gumjung is re-picked from the new ayear before
                    // set_gumjung_subj reads it.
                    set_hak_gumjunjong();
                }
                set_gumjung_subj();
            }
            load_jindo_joungyou();
            set_tonghap_sisu();
            dataGridView1.Focus();//강제 포커스
            System.Windows.Forms.Cursor.Current = Cursors.Default;

            // reload_from is set before Close, so close-time code can tell this closing is a
            // reload request and not a user close.
            if (set_ldb_fix(false))
            {
                reload_from = true;
                this.Close();
            }

        }


        /// <summary>
        /// Start and end indexes for a cell selection range, plus loose row and column counters
        /// shared by other parts of the class.
        /// </summary>
        private int scell_fidx;
        private int scell_lastidx;

        int rer = 0;
        int rerr = 0;
        int rrr = 0;
        int ccc = 0;








        bool islinebreak = false;
        bool overrow = false;
        int overrowsell = 0;



        int redo_current = 0;
        bool do_setchasi = false;

        private List<string> jindo_joungryo = new List<string>();
        bool jindo_jj_can = true;

        bool pre_tongset = true;


        /// <summary>
        /// Three totals.
        /// </summary>
        int[] psisu_tong_hangsa = new int[3];


        #region 여러차시 펼치기

        /// <summary>
        /// Parallel lists: one name per entry, with the first- and second-semester numbers at the
        /// same index.
        /// </summary>
        List<string> jundam_gijun_name = new List<string>();
        List<int> jundam_gijun_1hak = new List<int>();
        List<int> jundam_gijun_2hak = new List<int>();
        #region undo




        bool isfirstclick = true;

        /// <summary>
        /// Undo entries are spread over three stacks of types string, int and string. The redo
        /// stacks below mirror them, so a push or pop on one set has to be matched on all three of
        /// its stacks to keep them aligned.
        /// </summary>
        Stack<string> stack_un1 = new Stack<string>();
        Stack<int> stack_un2 = new Stack<int>();
        Stack<string> stack_un3 = new Stack<string>();



        Stack<string> stack_re1 = new Stack<string>();
        Stack<int> stack_re2 = new Stack<int>();
        Stack<string> stack_re3 = new Stack<string>();

        /// <summary>
        /// Relative backup folder and a limit of 30.
        /// </summary>
        string back_dir = @"./bin_hdb/";
        int db_saved_maxinum = 30;

        /// <summary>
        /// Files treated as one backup set: both semester databases, year_table.mdb named in
        /// ConStr, and two further files.
        /// </summary>
        private string[] backup_file_arr = { "sj1.mdb", "sj2.mdb", "smm.ini", "sm_md.mdb", "year_table.mdb" };

        /// <summary>
        /// Integer lists that are separate from the undo and redo stacks above.
        /// </summary>
        private List<int> undo_db = new List<int>();
        private List<int> redo_db = new List<int>();


        bool picturebox_undo_enable = true;
        bool picturebox_redo_enable = true;


        /// <summary>
        /// Registry path made from the same prefix as RegRoot plus this form's folder name.
        /// </summary>
        string RegSetting = "Software\\BelbeVel\\SchoolMaster\\2012\\" + "edjindo2_form";

        string userdir = "";
        string save_excelfilename = "";
        string save_currentdir = "";

        #endregion









        /// <summary>
        /// Two pairs of lists meant to be read index by index, each pairing an int with a string,
        /// plus per-semester string lists.
        /// </summary>
        private List<int> jujae_idx = new List<int>();
        private List<string> jujae_spi = new List<string>();

        private List<int> jujae_idx2 = new List<int>();
        private List<string> jujae_spi2 = new List<string>();

        private List<string> jujaesno_1hak = new List<string>();
        private List<string> jujaesno_2hak = new List<string>();

        #endregion




        bool print_basuljul = true;

        #region 핵심성취기준 인쇄하기

        List<string> hakja_sungchigijun_a = new List<string>();
        List<string> hakja_sungchigijun_b = new List<string>();

        #endregion
        List<string> jd_month_day = new List<string>();
        List<string> jd_sgno = new List<string>();
        List<string> jd_sgno_h = new List<string>();

        /// <summary>
        /// Designer control fields. They are created only by InitializeComponent, so they stay null
        /// on instances from the constructors that do not call it.
        /// </summary>
        private System.Windows.Forms.DataGridView dataGridView1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem 선택된셀위에행추가ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 선택된셀아래에행추가ToolStripMenuItem;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip2;
        private System.Windows.Forms.ToolStripMenuItem 선택된셀삭ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 제ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 선택된행아래에행추가ToolStripMenuItem;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel2;
        private System.Windows.Forms.ToolStripMenuItem 복사하기ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 붙여넣기ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 내용지우기ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 내용짤라내기ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 내용채우기ToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.PictureBox pictureBox_undo;
        private System.Windows.Forms.PictureBox pictureBox_redo;
        private System.Windows.Forms.Button button_excel;
        private System.Windows.Forms.Button button_cloud;
        private System.Windows.Forms.Button button_guk;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.ComboBox comboBox2;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.ComboBox comboBox1;
        private System.Windows.Forms.Button button3;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton radioButton_hak2;
        private System.Windows.Forms.RadioButton radioButton_hak1;
        private System.Windows.Forms.Button button_add;
        private System.Windows.Forms.Button button_save;
        private System.Windows.Forms.Button button_print;
        private System.Windows.Forms.Button button_dell;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Button button8;
        private System.Windows.Forms.Label label_guksun;
        private System.Windows.Forms.ToolStripMenuItem 행추가해서붙여넣기ToolStripMenuItem;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip3;
        private System.Windows.Forms.ToolStripMenuItem 올리기학년공유방으로ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 내려받기교과진도표ToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem 여러과목올리기ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 여러과목내려받기ToolStripMenuItem;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip4;
        private System.Windows.Forms.ToolStripMenuItem 선택과목저장ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 전과목저장ToolStripMenuItem;
        private System.Windows.Forms.Button button_excelload;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip5;
        private System.Windows.Forms.ToolStripMenuItem 선택과목불러오기ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 전과목불러오기ToolStripMenuItem;
        private System.Windows.Forms.GroupBox groupBox_gumjung;
        private System.Windows.Forms.ComboBox comboBox_gumjung;
        private System.Windows.Forms.Button button4;
        private System.Windows.Forms.ToolStripMenuItem 선택행짤라내기ToolStripMenuItem;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel3;
        private System.Windows.Forms.Button button_jindojoung;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip6;
        private System.Windows.Forms.ToolStripMenuItem 표준ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 증배ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 감축ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem m1ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem m2ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem m3ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem m4ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem m5ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem m6ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem m7ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem m8ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem m9ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem m10ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem m11ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem m12ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem m13ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem m14ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem m15ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem m16ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem m17ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 다른학기로보내기ToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem 차시늘리기ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 이전차시와합치기ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 다음차시와합치기ToolStripMenuItem;
        private System.Windows.Forms.Button button_autoarr;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripMenuItem 전과목묶어서올리기ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 전과목묶어서내려받기ToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripMenuItem 우리반자료실에전과목올리기ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 우리반전과목내려받기ToolStripMenuItem;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel_ba;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel_sl;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel_jul;
        private System.Windows.Forms.ToolStripMenuItem 전과목삭제ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 우리반자료전과목진도표삭제ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 진도수정재구성ToolStripMenuItem;
        private System.Windows.Forms.Button button_hwp_j;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip7;
        private System.Windows.Forms.ToolStripMenuItem 양식1ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 양식2날짜별ToolStripMenuItem;
        private System.Windows.Forms.ComboBox comboBox_jj;
        private System.Windows.Forms.Button button5;
        private System.Windows.Forms.Button button_damimload;
        private System.Windows.Forms.Button button_hwpedit;
        private System.Windows.Forms.CheckBox checkBox_autochasi;
        private System.Windows.Forms.Label label;
        private System.Windows.Forms.Button button6;
        private System.Windows.Forms.ToolStripMenuItem 날짜고정시키기ToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripMenuItem 날짜진도고정해제ToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
        private System.Windows.Forms.Button button_gojung;
        private System.Windows.Forms.ToolStripMenuItem 선택한차시합치기감축ToolStripMenuItem;
        private System.Windows.Forms.Button button_lastyear;
        private System.Windows.Forms.Button button_jujae;
        private System.Windows.Forms.ToolStripMenuItem 학교공유진도표내려받기ToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip8;
        private System.Windows.Forms.ToolStripMenuItem 바슬즐로구분해서출력ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 통합으로출력ToolStripMenuItem;
        private System.Windows.Forms.Button button12hak;
        private System.Windows.Forms.CheckBox checkBox_oneline;
        private System.Windows.Forms.ToolStripMenuItem 학교공유진도표설정ToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator9;
        private System.Windows.Forms.ToolStripMenuItem 주제통합에서제외ToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator10;
        private System.Windows.Forms.ToolStripMenuItem 차시학습바로가기ToolStripMenuItem;
        private System.Windows.Forms.Button button7;
        private System.Windows.Forms.Button button_addsj;
        private System.Windows.Forms.ToolStripMenuItem 날짜교시옮기기ToolStripMenuItem;
        /// <summary>
        /// Grid columns. Code also reaches them by name strings, such as "Column_sp3" in
        /// set_sungcilist and the xcolumn_ defaults, so renaming a column means updating those
        /// strings.
        /// </summary>
        private System.Windows.Forms.DataGridViewTextBoxColumn Column8;
        private System.Windows.Forms.DataGridViewComboBoxColumn Column10;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column1;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column2;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column5;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column6;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column3;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column4;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column7;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column9;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column55;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column_sp3;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column_sgno;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column_sp1;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column_sp2;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column_spi;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column_h;
        /// <summary>
        /// Last grid column field; any column added to the designer needs a field declared here.
        /// </summary>
        private System.Windows.Forms.DataGridViewTextBoxColumn Column_sno2;
        private System.Windows.Forms.Button button9;
        /// <summary>
        /// Shares the image file loaded for it in set_contextmenu_image.
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem 학교자율과목으로보내기ToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator11;

    }




}
