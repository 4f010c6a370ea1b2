/*
 * Runs a WinForms editor for a semester progress table: rows come from one Jet database table
 * named by selected_subj and from the 행 table, merged into dataGridView1 and sorted by the
 * Column_sgno column. The semester radio buttons choose which database ConStr1 points at (sj1.mdb
 * or sj2.mdb), and the stok and stokk flags decide whether a switch saves the choice to usd.ini
 * and reloads the grid. load_data wraps each load in isnotloading = false so grid events can tell
 * a programmatic fill from user edits. Helpers fill per-semester standard hour arrays, map week
 * keys to week labels and list activity entries from gsisup.mdb.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;


using System.Data.OleDb;

using dravalio.schoolmaster.kjuclass;
using dravalio.schoolmaster.loading_form;
using dravalio.schoolmaster.g_siilsu_get;
using dravalio.schoolmaster.apply_alldata;
using dravalio.schoolmaster.exc_jindo;
using dravalio.schoolmaster.edjindo2_form;
using dravalio.schoolmaster.subj_tong;
using dravalio.schoolmaster.inicls;
using dravalio.schoolmaster.smhamsu;
using dravalio.schoolmaster.cloud_sisuhak_form;
using dravalio.schoolmaster.prt_jujaea;
using dravalio.schoolmaster.hmake_hamsu;
using dravalio.schoolmaster.set_jucha_aweekt2;

using dravalio.schoolmaster.edit_hangsasubjform;
using dravalio.schoolmaster.changche_nuga;

using Microsoft.Win32;


namespace dravalio.schoolmaster.edjindo2_form2
{
    public partial class edjindo : System.Windows.Forms.Form
    {
        /// <summary>
        /// Created and shown by view_startpage on a thread-pool thread, not on the UI thread that
        /// builds this form.
        /// </summary>
        loading_form.Form1 loadform;

        // DB Connection
        private int total_datachasi = 0;
        /// <summary>
        /// Set elsewhere. When false, a semester switch changes the radio styling and ConStr1 but
        /// neither writes usd.ini nor reloads the grid.
        /// </summary>
        private bool stok = false; //연결되었나?
        /// <summary>
        /// Both load_data overloads return at once while this is false, so nothing is read from
        /// ConStr1 before a database is chosen.
        /// </summary>
        private bool stokk = false; //DB 선택 되었나?
        private bool jucha_changed = false;
        private bool data_changed = false;
        private bool data_changed_timesave = false;

        /// <summary>
        /// Set to true only by the parameterless constructor. While false, set_editsell_sellected
        /// selects cells and set_contextmenu_image disables three menu items.
        /// </summary>
        private bool ismain;//메인폼에서 열려진건가? edjindo2폼에서 열려진건가?
        private bool now_changed = false;

        private int maxday;

        private int changche_total_1hak_g = 0;
        private int changche_total_2hak_g = 0;
        private int hangsa_total_1hak_h = 0;
        private int hangsa_total_2hak_h = 0;

        private bool down_changche_h = false;
        private bool down_changche_y1 = false;
        private bool down_changche_y2 = false;

        private bool reload_from = false;

        private bool restart_form = false;

        private bool save_hangsa_chasi = false;

        /// <summary>
        /// Only ConStr1 is reassigned in the code shown here: to sj1.mdb for semester 1 and to
        /// sj2.mdb for semester 2.
        /// </summary>
        private string ConStr = @"Provider=Microsoft.Jet.OLEDB.4.0;Data Source=year_table.mdb";
        private string ConStr1 = @"Provider=Microsoft.Jet.OLEDB.4.0;Data Source=sj1.mdb";
        private string ConStr2 = @"Provider=Microsoft.Jet.OLEDB.4.0;Data Source=changche.mdb";
        private string ConStr3 = @"Provider=Microsoft.Jet.OLEDB.4.0;Data Source=changche_h.mdb";

        // Globals
        private string selected_subj = "창"; //5 형기본법, 자율활동, 동아리활동, 봉사활동, 진로활동
        /// <summary>
        /// load_gijun_hangsasisu does nothing when this is "0". fix_yuounyuk_sj rewrites data only
        /// when it is "1" or "2".
        /// </summary>
        private string ayear = ""; //학년
        /// <summary>
        /// Holds the combo text "전체" by default. The radio handler calls copy_selected_yungyuk only
        /// when comboBox2 shows something else.
        /// </summary>
        private string selected_yungyuk = "전체";
        private string xcolumn_ano = "Column8";
        private string xcolumn_spi = "Column17";
        private string xcolumn_idx = "Column_sgno";
        private string st2 = "";
        /// <summary>
        /// Each of these four arrays is indexed by hakgidx and filled together by loat_week_gigan.
        /// fixweek relies on all_weekt and all_week keeping matching positions within a semester.
        /// </summary>
        private List<string>[] all_month = null;
        private List<string>[] all_week = null;
        private List<string>[] all_gigan = null;
        private List<string>[] all_weekt = null;

        /// <summary>
        /// Five slots per semester, filled by load_gijun_hangsasisu from the first two lists it
        /// gets back.
        /// </summary>
        private int[] changche_1hak_g = new int[5];
        private int[] changche_2hak_g = new int[5];
        private int[] hangsa_1hak_h = new int[5];
        private int[] hangsa_2hak_h = new int[5];

        /// <summary>
        /// 0 when radioButton_hak1 is checked and 1 otherwise, set by set_hakgiidx. It selects the
        /// semester list in fixweek.
        /// </summary>
        private int hakgidx = 0; //1,2학기구분 인덱스
        /// <summary>
        /// load_data saves this value, sets it to false while it clears and refills the grid, and
        /// then restores the saved value.
        /// </summary>
        private bool isnotloading = true; //이벤트 처리 안하기 위해
        private bool click_chasi = false;

        private string sgno_come = "";
        private string hakgi_come = "";
        private string ee_jsgno = "";

        #region === 진도 날짜시간 채우기 ===

        private int scell_fidx = 0, scell_lastidx = 0;
        private int rer = 0, rerr = 0;
        private int rrr = 0;
        private int ccc;
        #endregion

        #region === 셀 내용 복사하여서 채우기 기능 ===
        /// <summary>
        /// Set up with a capacity of 150 only. The list starts empty either way.
        /// </summary>
        private List<string> halgong_list = new List<string>();
        private List<string> sgno_list = new List<string>(150);
        private int first_rowindex = 0;
        private int last_roeindex = 0;

        #endregion
        private bool ttemp = true;

        private bool islinebreak = false;
        private bool overrow = false;
        private int overrowsell = 0;

        private System.Drawing.Color tcolor;

        private bool isfirstclick = true;

        private List<int> past_grid_row = new List<int>();
        private List<int> past_grid_cell = new List<int>();
        #region === undo & redo ===

        private int redo_current=0;

        private Stack<string> stack_un1 = new Stack<string>();
        private Stack<int> stack_un2 = new Stack<int>();
        private Stack<string> stack_un3 = new Stack<string>();

        private Stack<string> stack_re1 = new Stack<string>();
        private Stack<int> stack_re2 = new Stack<int>();
        private Stack<string> stack_re3 = new Stack<string>();
        #endregion

        #region === DB 관련 ===
        /// <summary>
        /// Backup folder path, relative to the working directory. backup_file_arr names four
        /// database files.
        /// </summary>
        private string back_dir = "./bin_hdb/";
        private int db_saved_maxinum = 30;
        private string[] backup_file_arr = new string[4] { "sj1.mdb","sj2.mdb","sm_md.mdb","year_table.mdb"};

        List<int> undo_db = new List<int>();
        List<int> redo_db = new List<int>();

        private bool picturebox_undo_enable = true;
        private bool picturebox_redo_enable = true;
        #endregion

        #region === 사용자 폴더 정보 조회 ===
        private const string RegRoot = @"Software\BelbeVel\SchoolMaster\2012";
        private string RegSetting = @"Software\BelbeVel\SchoolMaster\2012\edjindo2_form2";
        private string userdir = "";
        private string save_excelfilename = "";
        private string save_currentdir = "";

        #endregion

        // 주제통합 진도표용 사용자 함수
        List<int> jujae_idx = new List<int>();
        List<string> jujae_spi = new List<string>();

        List<int> jujae_idx2 = new List<int>();
        List<string> jujae_spi2 = new List<string>();

        List<string> snoh1 = new List<string>(100);
        List<string> snoh2 = new List<string>(100);

        // 주제통합 관련 폼
        private pop_haldong_sisuform ff_haldong = null;


        List<string> jujaesno_1hak = new List<string>();
        List<string> jujaesno_2hak = new List<string>();
        List<string> jujaesno_1hak_ysno = new List<string>();
        List<string> jujaesno_2hak_ysno = new List<string>();

        /// <summary>
        /// Queues the loading window before InitializeComponent so it can show while the form
        /// builds. ismain is set before set_contextmenu_image runs, so the semester-transfer menu
        /// items stay enabled. Only this constructor calls set_jindo_sisu.
        /// </summary>
        public edjindo()
        {
            System.Threading.ThreadPool.QueueUserWorkItem(new System.Threading.WaitCallback(view_startpage));
            InitializeComponent();
            ismain = true;
            this.Icon = new System.Drawing.Icon("smico6.i");
            dataGridView1.AutoGenerateColumns = false;
            set_subj_year();
            comboBox2.SelectedIndex = 0;
            set_contextmenu_image();
            set_cloude_buttonimage();
            load_hakgi_sub();
            set_jindo_sisu();
        }

        /// <summary>
        /// Opened for a given semester and sgno. hakgi_come makes load_hakgi_sub ignore the
        /// semester saved in usd.ini. ismain keeps its default false, so three menu items are
        /// disabled and set_editsell_sellected is active.
        /// </summary>
        public edjindo(string hakgii, string sgno)
        {
            InitializeComponent();
            this.Icon = new System.Drawing.Icon("smico6.i");
            dataGridView1.AutoGenerateColumns = false;
            sgno_come = sgno;
            hakgi_come = hakgii;
            set_subj_year();
            comboBox2.SelectedIndex = 0;
            set_contextmenu_image();
            load_hakgi_sub();
        }

        /// <summary>
        /// Leaves every field at its initializer and never calls InitializeComponent, so all
        /// controls stay null in an instance made this way.
        /// </summary>
        public edjindo(int anyok)
        {
        }

        /// <summary>
        /// ShowDialog blocks this pool thread until the loading window is closed. The UI thread
        /// keeps running meanwhile.
        /// </summary>
        private void view_startpage(object state)
        {
            loadform = new loading_form.Form1();
            loadform.ShowDialog();
        }

        #region ===  진도표 여러 번 할 때 정리해서 해주기 ===
        /// <summary>
        /// Selects cells 0 through 8 of row cc. This only happens when the form was opened with a
        /// semester and sgno. cc must be a valid row index.
        /// </summary>
        private void set_editsell_sellected(int cc)
        {
            if (ismain)
            {
                return;
            }

            int a = cc;

            dataGridView1.Rows[a].Cells[0].Selected = true;
            dataGridView1.Rows[a].Cells[1].Selected = true;
            dataGridView1.Rows[a].Cells[2].Selected = true;
            dataGridView1.Rows[a].Cells[3].Selected = true;
            dataGridView1.Rows[a].Cells[4].Selected = true;
            dataGridView1.Rows[a].Cells[5].Selected = true;
            dataGridView1.Rows[a].Cells[6].Selected = true;
            dataGridView1.Rows[a].Cells[7].Selected = true;
            dataGridView1.Rows[a].Cells[8].Selected = true;

        }
        #endregion
        #region === 기준수업시수 구하기 ===
        /// <summary>
        /// Fills the per-semester five-slot arrays and their totals for ayear. For the totals, the
        /// summed standard hours are used when any are non-zero. Otherwise it falls back to the
        /// last entry of the older per-semester lists.
        /// </summary>
        private void load_gijun_hangsasisu()
        {
            if (ayear == "0")
            {
                return;
            }
            g_siilsu_get.Form1 sl = new g_siilsu_get.Form1(1);
            List<int>[] gijunsisu_changse = sl.get_school_psisu_changche_yung(ayear);

            int[][] changche_one = sl.get_changche_subjhangsasisu_hak_year();

            int same_c = 0;
            int same_c2 = 0;
            int hsame_c1 = 0;
            int hsame_c2 = 0;
            // The loop count comes from the first semester's list, and the same index reads all
            // four sources. Example: a first list of 10,20,30,40,50 gives changche_total_1hak_g =
            // 150.
            for (int i = 0; i < gijunsisu_changse[0].Count; i++)
            {
                changche_1hak_g[i] = gijunsisu_changse[0][i];
                same_c += gijunsisu_changse[0][i];

                changche_2hak_g[i] = gijunsisu_changse[1][i];
                same_c2 += gijunsisu_changse[1][i];

                hangsa_1hak_h[i] = changche_one[0][i];
                hsame_c1 += changche_one[0][i];
                hangsa_2hak_h[i] = changche_one[1][i];
                hsame_c2 += changche_one[1][i];

            }
            // A first-semester sum of zero means no split standard hours exist. Both totals are
            // then taken from get_school_psisu_hakgi, even if the second semester's sum was
            // non-zero.
            if (same_c > 0)
            {
                changche_total_1hak_g = same_c;
                changche_total_2hak_g = same_c2;
            }
            else
            {
                List<int>[] gijuno_old = sl.get_school_psisu_hakgi(ayear);
                // Index of the last element. Example: a list of 4 values gives zzz = 3, and the
                // totals read element 3 of each semester list.
                int zzz = gijuno_old[0].Count - 1;
                changche_total_1hak_g = gijuno_old[0][zzz];
                changche_total_2hak_g = gijuno_old[1][zzz];
            }
            // The event totals are always the plain sums, whatever branch was taken above.
            hangsa_total_1hak_h = hsame_c1;
            hangsa_total_2hak_h = hsame_c2;


        }
        #endregion

        #region === 컨텍스트 메뉴에 Image 넣기 ===

        /// <summary>
        /// Loads the menu and button icons from files in the imag folder. Each FromFile call
        /// creates a new Image, so a missing file throws out of the constructor.
        /// </summary>
        private void set_contextmenu_image()
        {

            선택된행아래에행추가ToolStripMenuItem.Visible = false;

            // The chained assignment gives one Image instance to the two buttons and the two menu
            // items.
            button_hwp_j.Image = button_print.Image = 양식1주별ToolStripMenuItem.Image = 양식2날짜별ToolStripMenuItem.Image = System.Drawing.Image.FromFile("./imag/hwp00");

            복사하기ToolStripMenuItem.Image = System.Drawing.Image.FromFile("./imag/CopyHS");
            붙여넣기ToolStripMenuItem.Image = System.Drawing.Image.FromFile("./imag/PasteHS");
            행추가해서붙여넣기ToolStripMenuItem.Image = System.Drawing.Image.FromFile("./imag/AddTableHS");
            내용지우기ToolStripMenuItem.Image = System.Drawing.Image.FromFile("./imag/DeleteHS");
            내용짤라내기ToolStripMenuItem.Image = System.Drawing.Image.FromFile("./imag/CutHS");
            선택된셀삭ToolStripMenuItem.Image = System.Drawing.Image.FromFile("./imag/Remove");
            제ToolStripMenuItem.Image = 선택된셀위에행추가ToolStripMenuItem.Image = System.Drawing.Image.FromFile("./imag/WindowsHS");
            선택된셀아래에행추가ToolStripMenuItem.Image = 선택된행아래에행추가ToolStripMenuItem.Image = System.Drawing.Image.FromFile("./imag/TileWindowsHorizontallyHS");
            선택행복사후삭제ToolStripMenuItem.Image = System.Drawing.Image.FromFile("./imag/SplitSubdocumentHS");
            우리반자료실에서내려받기창체진도표ToolStripMenuItem.Image = System.Drawing.Image.FromFile("./imag/blue13_down");
            우리반자료실에올리기창체진도표ToolStripMenuItem.Image = System.Drawing.Image.FromFile("./imag/blue13_up");
            우리반자료실진도표삭제ToolStripMenuItem.Image = System.Drawing.Image.FromFile("./imag/Remove");

            차시늘리기ToolStripMenuItem.Image = System.Drawing.Image.FromFile("./imag/c_nadd");
            이전차시와합치기ToolStripMenuItem.Image = System.Drawing.Image.FromFile("./imag/com_m2");
            다음차시와합치기ToolStripMenuItem.Image = System.Drawing.Image.FromFile("./imag/com_m3");
            진도수정재구성ToolStripMenuItem.Image = System.Drawing.Image.FromFile(@"imag/EditInformationHS");

            날짜진도고정시키기ToolStripMenuItem.Image = System.Drawing.Image.FromFile(@"imag/PushpinHS");
            날짜진도고정해제ToolStripMenuItem.Image = System.Drawing.Image.FromFile(@"imag/CutHS");
            선택한차시합치기감축ToolStripMenuItem.Image = System.Drawing.Image.FromFile(@"./imag/com_m");
            날짜시간바꾸기ToolStripMenuItem.Image = System.Drawing.Image.FromFile(@"imag/numm");

            학교자율과목으로보내기ToolStripMenuItem.Image = System.Drawing.Image.FromFile(@"imag/purple08_next");
            // The three transfer items are turned off in the instance opened with a semester and
            // sgno.
            if (ismain==false)
            {
                다른학기로복사하기ToolStripMenuItem.Enabled = 학교자율과목으로보내기ToolStripMenuItem.Enabled = 다른학기로보내기ToolStripMenuItem.Enabled = false;
            }
            
            진도표에넣기ToolStripMenuItem.Image = System.Drawing.Image.FromFile(@"imag/arr_back");
        }
        #endregion

        public string Ee_jsgno
        {
            get { return ee_jsgno; }
            set { ee_jsgno = value; }
        }


        #region  === 주준 보여주기 ===
        /// <summary>
        /// Replaces all four week arrays in one call. fixweek only gives answers after this has
        /// run.
        /// </summary>
        private void loat_week_gigan()
        {
            g_siilsu_get.Form1 aa = new dravalio.schoolmaster.g_siilsu_get.Form1(1);

            aa.month_week_gigan_per_hakgi_autoAdj(out all_month, out all_week, out all_gigan, out all_weekt);
        }

        /// <summary>
        /// Returns the week label at the position where weekt is found in the current semester's
        /// list, plus "주". Example: weekt at index 3 gives all_week[hakgidx][3] + "주". A key that
        /// is not found, or any exception such as the arrays still being null, gives "".
        /// </summary>
        private string fixweek(string weekt)
        {
            try
            {

                int idxx = all_weekt[hakgidx].IndexOf(weekt);
                if (idxx != -1)
                {
                    return all_week[hakgidx][idxx]+"주";
                }
                else
                {
                    return "";
                }
            }
            catch
            {
                return "";
            }
        }
        #endregion

        private void set_hakgiidx()
        {
            if (radioButton_hak1.Checked == true)
            {
                hakgidx = 0;
            }
            else
            {
                hakgidx = 1;
            }

        }
        #region ===  학교자율과 창체 합계된 진도표 보여주기  ===
        /// <summary>
        /// Opens its own connection to gsisup.mdb, delegates to the overload, then closes the
        /// connection. If the query throws, the connection is not closed.
        /// </summary>
        public List<string> get_haldonglist(string syear, bool allnae)
        {
            System.Data.OleDb.OleDbConnection Conn = new System.Data.OleDb.OleDbConnection(@"Provider=Microsoft.Jet.OLEDB.4.0;Data Source=gsisup.mdb");
            Conn.Open();

            List<String> ss_halgong = get_haldonglist(syear, allnae, Conn);


            Conn.Close();
            return ss_halgong;
        }
        /// <summary>
        /// Builds "dae_y1レdae_y2レy-value" strings from changche_y tables on an already open
        /// connection, skipping rows whose dae_y1 is "안전한생활". The caller owns the connection.
        /// </summary>
        public List<string> get_haldonglist(string syear, bool allnae, OleDbConnection Conng)
        {
            List<string> ss_halgong = new List<string>();

            // With no particular year, it reads tables changche_y1 to changche_y6 in turn. The
            // third part is forced to "0", and repeated strings are added only once across all six
            // tables.
            if (syear == "0" || syear =="")
            {
                for (int i = 1; i < 7; i++)
                {
                    string comstr = "Select dae_y1, dae_y2, y"+i.ToString()+" From changche_y" + i.ToString() + " order by sno, sno2, dae_y2";
                    System.Data.OleDb.OleDbCommand pcommand = new System.Data.OleDb.OleDbCommand(comstr, Conng);
                    System.Data.OleDb.OleDbDataReader pdr = pcommand.ExecuteReader();
                   while (pdr.Read())
                    {
                        if (pdr[0].ToString()!="안전한생활")
                        {
                            string hstr = pdr[0].ToString() + "レ" + pdr[1].ToString() + "レ0";
                            if (!ss_halgong.Contains(hstr))
                            {
                                ss_halgong.Add(hstr);
                            }

                        }
                    }

                    pdr.Close();

                }
            }
            else
            {
                // syear goes straight into the table and column names, so it must be a table
                // number such as "3".
                string comstr = "Select dae_y1, dae_y2, y" + syear + " From changche_y" + syear + " order by sno, sno2, dae_y2";
                System.Data.OleDb.OleDbCommand pcommand = new System.Data.OleDb.OleDbCommand(comstr, Conng);
                System.Data.OleDb.OleDbDataReader pdr = pcommand.ExecuteReader();
                while (pdr.Read())
                {
                    if (pdr[0].ToString() != "안전한생활")
                    {
                        // With allnae, every row is kept, including rows with an empty or zero
                        // value. Without it, only rows whose third column is neither "" nor "0"
                        // are listed. Repeats are not removed here.
                        if (allnae == true)
                        {
                            ss_halgong.Add(pdr[0].ToString() + "レ" + pdr[1].ToString() + "レ" + pdr[2].ToString());
                        }
                        else
                        {
                            if (pdr[2].ToString() != "" && pdr[2].ToString() != "0")
                            {
                                ss_halgong.Add(pdr[0].ToString() + "レ" + pdr[1].ToString() + "レ" + pdr[2].ToString());
                            }
                        }

                    }
                }
                pdr.Close();

            }
            return ss_halgong;
        }

        #endregion

        //2학기, 1학기 라디오버튼 이벤트
        #region === 2학기 라디오버튼 이벤트 ===
        private void radioButton_hak1_CheckedChanged(object sender, EventArgs e)
        {
            // Recomputes hakgidx, restyles both radio buttons and points ConStr1 at the chosen
            // semester's database. When stok is set, it saves the semester to usd.ini and reloads
            // the grid.
            set_hakgiidx();
            isfirstclick = true; ;

            if (radioButton_hak1.Checked == true)
            {
                radioButton_hak1.ForeColor = Color.Crimson;
                radioButton_hak1.Font = new Font(this.Font, FontStyle.Bold);
                radioButton_hak2.ForeColor = Color.Black;
                radioButton_hak2.Font = new Font(this.Font, FontStyle.Regular);
                ConStr1 = @"Provider=Microsoft.Jet.OLEDB.4.0;Data Source=sj1.mdb";
                if (stok)
                {
                    inicls.IniControl.setIni(@".\usd.ini", "login", "hakgi", "1");
                }

            }
            else
            {
                radioButton_hak2.ForeColor = Color.Crimson;
                radioButton_hak2.Font = new Font(this.Font, FontStyle.Bold);
                radioButton_hak1.ForeColor = Color.Black;
                radioButton_hak1.Font = new Font(this.Font, FontStyle.Regular);
                ConStr1 = @"Provider=Microsoft.Jet.OLEDB.4.0;Data Source=sj2.mdb";

                if (stok)
                {
                    inicls.IniControl.setIni(@".\usd.ini", "login", "hakgi", "2");
                }
            }

            if (stok == true)
            {
                // ttemp is false during the reload and set back to true after it. The calls run in
                // order: hours, domain copy, grid, second grid, delete button, labels.
                ttemp = false;
                set_jindo_sisu();
                // copy_selected_yungyuk runs before load_data when a specific domain is chosen in
                // comboBox2.
                if (comboBox2.Text != "전체")
                {
                    copy_selected_yungyuk();
                }

                load_data();
                load_data2();
                set_dell_rowbutton();
                set_toolstrip_label();
                ttemp = true;

            }

            // Focus returns to the grid even when nothing was reloaded.
            dataGridView1.Focus();

        }
        #endregion

        /// <summary>
        /// Picks the start-up semester. hakgi_come, when non-empty, beats the value saved in
        /// usd.ini. Any value other than "1", including a missing entry, selects semester 2. Only
        /// the semester-2 branch styles the radio buttons here. Both combo boxes are reset to their
        /// first item.
        /// </summary>
        private void load_hakgi_sub()
        {
            string lasthakgi = inicls.IniControl.getIni(".\\usd.ini", "login", "hakgi");
            if (hakgi_come != "")
            {
                lasthakgi = hakgi_come;
            }
            if (lasthakgi == "1")
            {
                radioButton_hak1.Checked = true;
                ConStr1 = @"Provider=Microsoft.Jet.OLEDB.4.0;Data Source=sj1.mdb";

            }
            else
            {
                radioButton_hak2.Checked = true;
                radioButton_hak2.ForeColor = Color.Crimson;
                radioButton_hak2.Font = new Font(this.Font, FontStyle.Bold);
                radioButton_hak1.ForeColor = Color.Black;
                radioButton_hak1.Font = new Font(this.Font, FontStyle.Regular);
                ConStr1 = @"Provider=Microsoft.Jet.OLEDB.4.0;Data Source=sj2.mdb";


            }
            comboBox1.SelectedIndex = 0;
            comboBox_ex.SelectedIndex = 0;
        }

        /// <summary>
        /// Only aaa is used. Setting Checked raises CheckedChanged when the value actually changes.
        /// </summary>
        private void load_hakgi_sub(string aaa, string bbb)
        {
            if (aaa == "1")
            {
                radioButton_hak1.Checked = true;
            }
            else
            {
                radioButton_hak2.Checked = true;
            }

        }

        #region === 진도표 데이터 불러오기 ===

        /// <summary>
        /// Opens a connection from the current ConStr1, loads through the overload, then closes it.
        /// When stokk is false it returns before opening anything.
        /// </summary>
        private void load_data()
        {
            if (stokk == false)
            {
                return;

            }
             System.Data.OleDb.OleDbConnection Conn = new System.Data.OleDb.OleDbConnection(ConStr1);
             Conn.Open();
             load_data(Conn);

            Conn.Close();
        }

        /// <summary>
        /// Refills dataGridView1 in three steps: rows of the selected_subj table, then event rows
        /// of table 행, then a sort by Column_sgno and row renumbering. fix_yuounyuk_sj runs first,
        /// so renamed domain values already show in this load.
        /// </summary>
        private void load_data(System.Data.OleDb.OleDbConnection Conn)
        {
            if (stokk == false)
            {
                return;

            }

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            fix_yuounyuk_sj(Conn);

            // The previous isnotloading value is kept and restored at the end, so a nested call
            // does not leave it true by mistake.
            bool tmp_changed = isnotloading;
            isnotloading = false;
            dataGridView1.Rows.Clear();
            // One counter, starting at 5000, is passed by ref to conv_4_sgno for both queries. Any
            // change it makes carries over from table rows to event rows.
            int idx = 5000;


            #region ===  불러 오기 창체, 각종평가 ===
            // selected_subj is used directly as the table name.
            string comstr = "Select sno, sgs, sdan, ssub, scs, sct, sjun, stjun, sp_t, ayoung, sgt, sp_i, sgno, sp1, sp2, sp3, h, sno2 From "+selected_subj+" order by sno ";


            System.Data.OleDb.OleDbCommand tcommand = new System.Data.OleDb.OleDbCommand(comstr, Conn);
            System.Data.OleDb.OleDbDataReader tdr = tcommand.ExecuteReader();

            while (tdr.Read())
            {
                // Table rows get "1" in the first cell, and columns 1 to 17 of the reader fill the
                // next cells in order. The sgno value goes through conv_4_sgno.
                dataGridView1.Rows.Add(new object[] { "1", tdr[1].ToString(), tdr[2].ToString(), tdr[3].ToString(), tdr[4].ToString(), tdr[5].ToString(), tdr[6].ToString(), tdr[7].ToString(), tdr[8].ToString(), tdr[9].ToString(), tdr[10].ToString(), tdr[11].ToString(),conv_4_sgno(tdr[12].ToString(), ref idx), tdr[13].ToString(), tdr[14].ToString(), tdr[15].ToString(), tdr[16].ToString(), tdr[17].ToString() });

            }
            tdr.Close();

            #endregion

            #region ===  불러 오기 행사 ===
            // By default, event rows for the five activity codes are loaded. The "창y" view narrows
            // this to one code, passed as a parameter.
            string comstr2 = "Select subj, sub, nae, sp_t, sgno, ayoung, sdan, scs, sct, stjun, sgs, sgt, sjun, allnae From 행 where subj in ('창', '자', '동', '봉', '진') order by sno";
            string subj_param = null;
            if (selected_subj == "창y")
            {
                comstr2 = "Select subj, sub, nae, sp_t, sgno, ayoung, sdan, scs, sct, stjun, sgs, sgt, sjun, allnae From 행 where subj = ? order by sno";
                // The code is the first character of comboBox2's text. Empty text would throw
                // here.
                subj_param = comboBox2.Text[0].ToString();
            }

            System.Data.OleDb.OleDbCommand tcommand2 = new System.Data.OleDb.OleDbCommand(comstr2, Conn);
            if (subj_param != null)
            {
                tcommand2.Parameters.AddWithValue("@subj", subj_param);
            }
            System.Data.OleDb.OleDbDataReader tdr2 = tcommand2.ExecuteReader();

            while (tdr2.Read())
            {
                // An empty sdan falls back to sub. An empty stjun becomes "<행사>", so event rows
                // never show a blank in that cell.
                string sgss = tdr2[6].ToString();
                if (sgss == "")
                {
                    sgss = tdr2[1].ToString();
                }
                string ayo = tdr2[9].ToString();
                if (ayo == "")
                {
                    ayo = "<행사>";
                }
                // Event rows get "" in the first cell and "h" at position 11, and blanks where
                // table rows have sp1 to sp3 and sno2. This marks them apart from table rows.
                dataGridView1.Rows.Add(new object[] { "", conv_to_youngyuk(tdr2[0].ToString()), sgss, tdr2[2].ToString(), tdr2[7].ToString(), tdr2[8].ToString(), tdr2[12].ToString(), ayo, tdr2[3].ToString(), tdr2[5].ToString(), tdr2[11].ToString(), "h",conv_4_sgno(tdr2[4].ToString(), ref idx),"","","", tdr2[1].ToString(), "" });
            }
            tdr2.Close();

            // The sort mixes table rows and event rows by their converted sgno values.
            // set_gridview_sno then renumbers them in that order.
            dataGridView1.Sort((DataGridViewColumn)Column_sgno, System.ComponentModel.ListSortDirection.Ascending);
            set_gridview_sno();

            dataGridView1.ClearSelection();
            set_jujae_color();


            // The grid is marked unchanged after a load. load_month_day runs only once the rows
            // are in their final order.
            isnotloading = tmp_changed;
            now_changed = false;

            load_month_day();
            System.Windows.Forms.Cursor.Current = Cursors.Default;
            # endregion
        }
        #endregion


        #region ===  기존 DB 조정 ===
        /// <summary>
        /// For year 1 and 2, it renames sgs values "자율활동" and "봉사활동" in table 창 to "자율⋅자치활동". Each
        /// row is updated by its sno2 value while the reader is still open.
        /// </summary>
        private void fix_yuounyuk_sj(System.Data.OleDb.OleDbConnection Conn)
        {
            if (ayear == "1" || ayear == "2")
            {
                System.Data.OleDb.OleDbCommand tcommand = new System.Data.OleDb.OleDbCommand("Select sgs, sno2 From 창", Conn);
                System.Data.OleDb.OleDbDataReader tdr = tcommand.ExecuteReader();
                while (tdr.Read())
                {
                    string ssgs = tdr[0].ToString();
                    if (ssgs == "자율활동" || ssgs == "봉사활동")
                    {

                        // sno2 goes in as a parameter, so only rows sharing that sno2 change.
                        OleDbCommand ucommand = new OleDbCommand("update 창 set sgs = '자율⋅자치활동' where sno2 = ?", Conn);
                        ucommand.Parameters.AddWithValue("@sno2", tdr[1]);
                        ucommand.ExecuteNonQuery();
                    }
                }
                tdr.Close();

            }
        }

        #endregion

        /// <summary>
        /// Controls created by InitializeComponent. The code above mainly uses dataGridView1, the
        /// semester radio buttons, comboBox2 and the context menu items.
        /// </summary>
        private System.ComponentModel.IContainer components;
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
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
        private System.Windows.Forms.ToolStripMenuItem 복사하기ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 붙여넣기ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 내용지우기ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 내용짤라내기ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 내용채우기ToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.PictureBox pictureBox_undo;
        private System.Windows.Forms.PictureBox pictureBox_redo;
        private System.Windows.Forms.Button button3;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton radioButton_hak2;
        private System.Windows.Forms.RadioButton radioButton_hak1;
        private System.Windows.Forms.Button button_add;
        private System.Windows.Forms.Button button_save;
        private System.Windows.Forms.Button button_dell;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.DataGridView dataGridView2;
        private System.Windows.Forms.ComboBox comboBox1;
        private System.Windows.Forms.Button button4;
        private System.Windows.Forms.ToolStripMenuItem 행추가해서붙여넣기ToolStripMenuItem;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip3;
        private System.Windows.Forms.ToolStripMenuItem 올리기학년공유방으로ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 내려받기교과진도표ToolStripMenuItem;
        private System.Windows.Forms.Button button_cloud;
        private System.Windows.Forms.Button button_excel;
        private System.Windows.Forms.Button button_print;
        private System.Windows.Forms.ComboBox comboBox2;
        private System.Windows.Forms.Button button5;
        private System.Windows.Forms.ToolStripMenuItem 선택행복사후삭제ToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem 올리기학교공유창체진도표ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 내려받기학교공유창체진도표ToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem 우리반자료실에올리기창체진도표ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 우리반자료실에서내려받기창체진도표ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 다른학기로보내기ToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripMenuItem 차시늘리기ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 이전차시와합치기ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 다음차시와합치기ToolStripMenuItem;
        private System.Windows.Forms.Button button_ex;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel2;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel3;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel4;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel5;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel6;
        private System.Windows.Forms.ToolStripMenuItem 우리반자료실진도표삭제ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 학교공유삭제ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 진도수정재구성ToolStripMenuItem;
        private System.Windows.Forms.Button button_hwp_j;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip4;
        private System.Windows.Forms.ToolStripMenuItem 양식1주별ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 양식2날짜별ToolStripMenuItem;
        private System.Windows.Forms.CheckBox checkBox_fixx;
        private System.Windows.Forms.Button button6;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip5;
        private System.Windows.Forms.ToolStripMenuItem 진도표에넣기ToolStripMenuItem;
        private System.Windows.Forms.ComboBox comboBox_ex;
        private System.Windows.Forms.Button button_lastyear;
        private System.Windows.Forms.Button button_hwpedit;
        private System.Windows.Forms.Button button7;
        private System.Windows.Forms.CheckBox checkBox_autochasi;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel_an;
        private System.Windows.Forms.ToolStripMenuItem 날짜진도고정시키기ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 날짜진도고정해제ToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.Button button_haldongsisu;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column13;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column4;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column10;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column11;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column12;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column14;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column15;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column18;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column19;
        private System.Windows.Forms.ToolStripMenuItem 다른학기로복사하기ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 선택한차시합치기감축ToolStripMenuItem;
        private System.Windows.Forms.Button button_jujae;
        private System.Windows.Forms.Button button12hak;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.CheckBox checkBox_oneline;
        private System.Windows.Forms.ToolStripMenuItem 학교공유창체진도표설정ToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
        private System.Windows.Forms.ToolStripMenuItem 주제통합에서제외ToolStripMenuItem;
        private System.Windows.Forms.Button button_iphak;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
        private System.Windows.Forms.ToolStripMenuItem 다른학년창체진도표불러오기ToolStripMenuItem;
        private System.Windows.Forms.Button button_addsj;
        private System.Windows.Forms.ToolStripMenuItem 날짜시간바꾸기ToolStripMenuItem;
        private System.Windows.Forms.Button button_search;
        private System.Windows.Forms.TextBox textBox_search;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column8;
        private System.Windows.Forms.DataGridViewComboBoxColumn Column9;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column1;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column2;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column5;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column6;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column7;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column3;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column55;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column_ayoung;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column16;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column17;
        /// <summary>
        /// The grid column that load_data sorts by after both queries.
        /// </summary>
        private System.Windows.Forms.DataGridViewTextBoxColumn Column_sgno;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column_sp1;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column_sp2;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column_sp3;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column_h;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column_sno2;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator9;
        private System.Windows.Forms.ToolStripMenuItem 학교자율과목으로보내기ToolStripMenuItem;

    }

}
