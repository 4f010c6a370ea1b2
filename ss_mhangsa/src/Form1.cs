/*
 * Shows one school year's "행사" schedule records in a grid and lets the user view, add, edit,
 * delete, import and print them. Records travel as strings: 'ヲ' separates records and 'レ'
 * separates fields, and a reply equal to "ロ" is treated as no data or failure. load_haksno reads
 * haksno, hakyundo and writer from ini files. Every web query, insert and permission check depends
 * on those three fields. Form1_Shown loads the grid only after the identity and internet checks
 * pass, and each later change reloads it through load_mhangsa_fromwebdb. Window placement is
 * restored from the registry in Form1_Load and saved in Form1_FormClosing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;

namespace dravalio.schoolmaster.ss_mhangsa
{
    public partial class Form1 : Form
    {
        const string RegRoot = @"Software\BelbeVel\SchoolMaster\2012";
        /// <summary>
        /// HKCU subkey that save_regi writes and load_regi reads. It holds positionX, positionY,
        /// sizeX, sizeY and max.
        /// </summary>
        string RegSetting = @"Software\BelbeVel\SchoolMaster\2012\ss_mhangsa";


        /// <summary>
        /// Filled by load_haksno. An empty string means it could not be resolved, which is why
        /// Form1_Shown, load_mhangsa_fromwebdb_print and both import methods test for "" before
        /// going further.
        /// </summary>
        string haksno = "";
        string hakyundo = "";
        /// <summary>
        /// Author label built in load_haksno. It is stamped on new and imported records and is
        /// passed to can_edit and dell_iljung_web to decide what this user may change.
        /// </summary>
        string writer = "";

        /// <summary>
        /// (-1, -1) is the sentinel that makes show_popup_message place popups over
        /// TopLevelControl. Only the third constructor replaces it with caller-supplied bounds.
        /// </summary>
        Point pr_point = new Point(-1, -1);
        Size pr_size = new Size(-1, -1);

        public Form1()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Runs load_haksno but not InitializeComponent, so this instance has its identity fields
        /// but no designer controls.
        /// </summary>
        public Form1(int anyok)
        {
            load_haksno();
        }
        /// <summary>
        /// Only records the caller's location and size for popup placement. It neither builds the
        /// controls nor loads the identity fields.
        /// </summary>
        public Form1(int anyok, Point p_location, Size p_size)
        {
            pr_point = p_location;
            pr_size = p_size;
        }

        /// <summary>
        /// A value set here before the form loads is replaced, because Form1_Load calls load_haksno
        /// again.
        /// </summary>
        public string Ee_haksno
        {
            get { return haksno; }
            set { haksno = value; }
        }
        public string Ee_hakyundo
        {
            get { return hakyundo; }
            set { hakyundo = value; }
        }

        /// <summary>
        /// load_regi runs here, before the form is displayed, so a restored Manual start position
        /// and size take effect on first show.
        /// </summary>
        private void Form1_Load(object sender, EventArgs e)
        {
            this.Icon = new Icon(@"smico6.i");
            load_regi();
            set_image();
            load_haksno();
        }
        /// <summary>
        /// Example: aname "X", ayear "3", aban "2" gives writer "X(3-2)". ayear "0" gives "X(전담)".
        /// The one aname checked on the first branch gives "관리자" whatever the other values are.
        /// </summary>
        void load_haksno()
        {
            hakyundo = inicls.IniControl.getIni(@".\inis.ini", "ayear", "ayear");
            string aname_ = inicls.IniControl.getIni(@".\usd.ini", "login", "aname");
            string ayear_ = inicls.IniControl.getIni(@".\usd.ini", "login", "ayear");
            string aban_ = inicls.IniControl.getIni(@".\usd.ini", "login", "aban");
            if (aname_ == "교육과정담당자") writer = "관리자";
            else if (ayear_ == "0") writer = aname_ + "(전담)";
            else
            {
                writer = aname_ + "(" + ayear_ + "-" + aban_ + ")";
            }

            // haksno comes from another form's get_haksno_fromdb, using the jiyuk and ahak login
            // values. That helper form is created only for this lookup and is disposed straight
            // after.
            dravalio.schoolmaster.school_schedule.Form1 f1 = new dravalio.schoolmaster.school_schedule.Form1(1);
            haksno = f1.get_haksno_fromdb(
                    inicls.IniControl.getIni(@".\usd.ini", "login", "jiyuk"),
                    inicls.IniControl.getIni(@".\usd.ini", "login", "ahak"));
            f1.Dispose();
        }

        /// <summary>
        /// Loads menu and button images from relative paths under imag. Image.FromFile throws if a
        /// file cannot be opened, and nothing here catches it.
        /// </summary>
        void set_image()
        {
            삭제ToolStripMenuItem.Image = Image.FromFile(@"imag/Remove");
            수정ToolStripMenuItem.Image = Image.FromFile(@"imag/EditInformationHS");
            내용보기ToolStripMenuItem.Image = Image.FromFile(@"imag/ActualSizeHS");
            button1.Image = Image.FromFile(@"imag/c_fadd");

            toolTip1.SetToolTip(button4, "교육과정 작성 시 설정된 행사를 추가할 수 있습니다.");

        }

        /// <summary>
        /// These checks run in Shown so the popup can be positioned over a visible window. Close
        /// then raises FormClosing and FormClosed, so the registry save and the process launch
        /// still happen on these early exits.
        /// </summary>
        private void Form1_Shown(object sender, EventArgs e)
        {
            if (haksno == "")
            {
                show_popup_message("학교등록이 올바르게 되지 않았습니다.",
                kjuclass.Form1.image_selection.Cancel);
                this.Close();
                return;
            }
            if (!dravalio.schoolmaster.smhamsu.Class1.IsConnectedToInternet())
            {
                show_popup_message("컴퓨터가 인터넷에 연결되지 않았습니다. 본 기능은 인터넷에 연결이 되어야만 이용하실 수 있습니다."
                    , kjuclass.Form1.image_selection.Cancel);
                this.Close();
                return;
            }
            load_mhangsa_fromwebdb();



        }

        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {
            save_regi();
        }

        /// <summary>
        /// After the window closes, starts ssmain.dll, or ssmain_adm.dll for the same aname value
        /// that load_haksno maps to "관리자". UseShellExecute is false, and any failure to start is
        /// ignored.
        /// </summary>
        private void Form1_FormClosed(object sender, FormClosedEventArgs e)
        {
            try
            {
                string call_fname = "ssmain.dll";
                if (inicls.IniControl.getIni(@".\usd.ini", "login", "aname") == "교육과정담당자")
                    call_fname = "ssmain_adm.dll";

                new Process
                {
                    StartInfo = new ProcessStartInfo(call_fname) { UseShellExecute = false }
                }.Start();
            }
            catch { }
        }

        /// <summary>
        /// With FullRowSelect, one selected row yields several selected cells that share a row
        /// index, so duplicates are dropped before counting rows. Exactly one distinct row must
        /// remain.
        /// </summary>
        private void 내용보기ToolStripMenuItem_Click(object sender, EventArgs e)
        {

            List<int> rr = new List<int>();
            DataGridViewSelectedCellCollection cc = dataGridView1.SelectedCells;
            for (int n = 0; n < cc.Count; n++)
            {
                int rn = cc[n].RowIndex;
                if (!rr.Contains(rn))
                    rr.Add(rn);
            }
            if (rr.Count == 0)
            {
                show_popup_message("항목을 선택하시기 바랍니다.", kjuclass.Form1.image_selection.Cancel);
                return;
            }
            if (rr.Count > 1)
            {
                show_popup_message("항목을 한개만 선택하시기 바랍니다.", kjuclass.Form1.image_selection.Cancel);
                return;
            }
            show_nae(rr[0]);

        }

        /// <summary>
        /// Column7 holds the whole raw record, so fields 4 and 12 are read from it. Name and date
        /// come from the grid's formatted Column1 and Column4. Rows added by load_mhangsa_fromwebdb
        /// have at least 19 fields, so index 12 exists.
        /// </summary>
        void show_nae(int rr)
        {
            //Column7.Name 풀네임 텍스트
            string nnc = dataGridView1["Column7", rr].FormattedValue.ToString();
            string[] nncc = nnc.Split('レ');
            string nn1 = dataGridView1["Column1", rr].FormattedValue.ToString();
            string nn2 = nncc[4];
            string nn3 = dataGridView1["Column4", rr].FormattedValue.ToString();
            string nn4 = nncc[12];

            pop_naeview pp = new pop_naeview
            {
                Ee_nn1 = nn1,
                Ee_nn2 = nn2,
                Ee_nn3 = nn3,
                Ee_nn4 = nn4
            };
            pp.ShowDialog();

        }


        /// <summary>
        /// The grid is reloaded only when dell_mhangsa_selected_grid_by_mainform reports success. A
        /// cancelled confirmation leaves the rows as they are.
        /// </summary>
        private void 삭제ToolStripMenuItem_Click(object sender, EventArgs e)
        {

            if (dell_mhangsa_selected_grid_by_mainform())
            { load_mhangsa_fromwebdb(); }
        }

        private void 수정ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            edit_mhangsa();


        }


        /// <summary>
        /// Field mapping per record: 3 name, 11 writer, 10 print flag, 6 dates, 5 target, 17 hidden
        /// sort key, and the whole string into hidden Column7. Records with fewer than 19 fields
        /// are skipped, including the empty piece after a trailing 'ヲ'.
        /// </summary>
        bool load_mhangsa_fromwebdb()
        {
            dataGridView1.Rows.Clear();
            dravalio.web_hamsu_ss.Form1 fws = new dravalio.web_hamsu_ss.Form1(1);
            string wht = fws.ss_select_iljung_from_webdb(hakyundo, haksno, "0", "행사");
            fws.Dispose();

            // The grid was cleared above, so a "ロ" reply leaves it empty and returns false.
            if (wht == "ロ") return false;
            string[] wn = wht.Split('ヲ');
            foreach (string wnn in wn)
            {
                string[] wnns = wnn.Split('レ');
                if (wnns.Length >= 19)
                {
                    dataGridView1.Rows.Add(new object[] {
                        wnns[3],
                        wnns[11],
                        fix_print(wnns[10]),
                        conv_yymmdd_view(wnns[6]),
                        fix_daesang_view(wnns[5]),
                        wnns[17],
                        wnn});
                }
            }
            // Sorts on the hidden Column6, which holds field 17. In records built by the two
            // import methods, field 17 is the start date.
            this.dataGridView1.Sort(this.Column6, ListSortDirection.Ascending);
            // Clears selection so that no row is preselected. View, edit and delete therefore need
            // an explicit pick by the user.
            dataGridView1.ClearSelection();
            return true;
        }

        /// <summary>
        /// Empty target becomes "전학년". The import methods apply the same mapping when building
        /// duplicate-check keys, so those keys match the grid's Column5 text.
        /// </summary>
        string fix_daesang_view(string n)
        {
            if (n == "") return "전학년";
            else return n;
        }


        /// <summary>
        /// Returns raw records for the current year, or for hakyundo minus one when lastyear is
        /// set. It returns an empty list when haksno cannot be resolved, a single "ロ" entry when
        /// the service replies "ロ", and otherwise every non-empty record.
        /// </summary>
        public List<string> load_mhangsa_fromwebdb_print(bool lastyear)
        {
            List<string> hangsa_lists = new List<string>(100);
            if (haksno == "")
            {
                load_haksno();
                if (haksno == "") return hangsa_lists;
            }

            dravalio.web_hamsu_ss.Form1 wee = new dravalio.web_hamsu_ss.Form1(1);
            string wk = this.hakyundo;
            // int.Parse throws if hakyundo is not numeric; nothing here catches it.
            if (lastyear)
                wk = (int.Parse(this.hakyundo) - 1).ToString();
            string wht = wee.ss_select_iljung_hangsaprint(wk, haksno, "0", "행사");
            if (wht == "ロ") hangsa_lists.Add("ロ");
            else
            {
                foreach (string wn in wht.Split('ヲ'))
                {
                    if (wn == "") continue;
                    hangsa_lists.Add(wn);
                }
            }
            return hangsa_lists;
        }

        /// <summary>
        /// "" or "매일" give "매일". Otherwise each comma piece's first eight characters are read as
        /// yyyymmdd and shown as mm.dd(weekday), with pieces joined by ", ".
        /// </summary>
        public string conv_yymmdd_view(string ymd)
        {
            if (ymd == "" || ymd == "매일") return "매일";
            try
            {
                string rs = "";
                string[] ymds = ymd.Split(',');
                foreach (string yymmdd in ymds)
                {
                    DateTime t = new DateTime(
                        int.Parse(yymmdd.Substring(0, 4)),
                        int.Parse(yymmdd.Substring(4, 2)),
                        int.Parse(yymmdd.Substring(6, 2)));
                    string dd = GetDayOfWeek(t);

                    rs = rs + yymmdd.Substring(4, 2) + "." + yymmdd.Substring(6, 2)
                        + "(" + dd + "), ";
                }
                // TrimEnd() removes the trailing space and TrimEnd(',') the comma left by the last
                // piece.
                return rs.TrimEnd().TrimEnd(',');
            }
            catch
            {
                // A piece shorter than eight characters, or one that is not a valid date, makes
                // the whole result empty rather than partial.
                return "";
            }
        }
        /// <summary>
        /// Maps DayOfWeek to a one-syllable Korean day name. Every enum value has a case, so the
        /// result is never empty.
        /// </summary>
        private string GetDayOfWeek(DateTime dateTime)
        {
            DayOfWeek d = dateTime.DayOfWeek;
            string s = string.Empty;
            switch (d)
            {
                case DayOfWeek.Monday: s = "월"; break;
                case DayOfWeek.Tuesday: s = "화"; break;
                case DayOfWeek.Wednesday: s = "수"; break;
                case DayOfWeek.Thursday: s = "목"; break;
                case DayOfWeek.Friday: s = "금"; break;
                case DayOfWeek.Saturday: s = "토"; break;
                case DayOfWeek.Sunday: s = "일"; break;
            }
            return s;
        }

        /// <summary>
        /// Only the exact value "1" gets the "○" mark. Anything else, including "", shows blank.
        /// </summary>
        string fix_print(string n)
        {
            if (n == "1") return "○";
            return "";
        }
        /// <summary>
        /// Opens the shared entry form limited to the single category "행사" and reloads the grid on
        /// OK. It returns true whether or not the dialog was confirmed.
        /// </summary>
        bool add_mhangsa()
        {
            bool res = true;

            List<string> bunry = new List<string>();
            bunry.Add("행사");

            dravalio.schoolmaster.school_schedule.Form_add_injung f
                = new dravalio.schoolmaster.school_schedule.Form_add_injung
            {
                Ee_haksno = haksno,
                Ee_writer = writer,
                Ee_bunryu_list = bunry,
                Ee_bjj = "1"
            };

            if (f.ShowDialog() == DialogResult.OK)
            {
                load_mhangsa_fromwebdb();
            }
            return res;
        }

        /// <summary>
        /// Needs exactly one distinct selected row, and can_edit must accept writer for that row's
        /// raw record. The raw record is passed as Ee_nae so the entry form opens with its
        /// contents.
        /// </summary>
        bool edit_mhangsa()
        {
            List<int> rr = new List<int>();
            DataGridViewSelectedCellCollection cc = dataGridView1.SelectedCells;
            for (int n = 0; n < cc.Count; n++)
            {
                int rn = cc[n].RowIndex;
                if (!rr.Contains(rn))
                    rr.Add(rn);
            }
            if (rr.Count == 0)
            {
                show_popup_message("수정하려는 항목을 선택하시기 바랍니다.", kjuclass.Form1.image_selection.Cancel);
                return false;
            }
            if (rr.Count > 1)
            {
                show_popup_message("수정하려는 항목을 한개만 선택하시기 바랍니다.", kjuclass.Form1.image_selection.Cancel);
                return false;
            }
            string mwebnn = dataGridView1["Column7", rr[0]].FormattedValue.ToString();
            if (!can_edit(mwebnn))
            {
                show_popup_message("본 글은 작성한 본인만 수정이나 삭제를 할 수 있습니다.", kjuclass.Form1.image_selection.Cancel);
                return false;
            }
            //해당 자료의 글 원본을 불러오고
            bool res = true;

            List<string> bunry = new List<string>();
            bunry.Add("행사");

            dravalio.schoolmaster.school_schedule.Form_add_injung f
                = new dravalio.schoolmaster.school_schedule.Form_add_injung
                {
                    Ee_haksno = haksno,
                    Ee_nae = mwebnn,
                    Ee_writer = writer,
                    Ee_bunryu_list = bunry,
                    Ee_bjj = "1"
                };

            if (f.ShowDialog() == DialogResult.OK)
            {
                load_mhangsa_fromwebdb();
            }
            return res;
        }

        /// <summary>
        /// Delegates the permission test to school_schedule.Form1.can_edit with the raw record and
        /// the current writer, using a throwaway instance.
        /// </summary>
        private bool can_edit(string wnn)
        {
            dravalio.schoolmaster.school_schedule.Form1 fws = new dravalio.schoolmaster.school_schedule.Form1(1);
            bool res = fws.can_edit(wnn, writer);
            fws.Dispose();
            return res;
        }


        /// <summary>
        /// Unlike view and edit, this accepts any number of rows. Each selected row's raw Column7
        /// record is sent in one call.
        /// </summary>
        bool dell_mhangsa_selected_grid_by_mainform()
        {
            List<int> rr = new List<int>();
            DataGridViewSelectedCellCollection cc = dataGridView1.SelectedCells;
            for (int n = 0; n < cc.Count; n++)
            {
                int rn = cc[n].RowIndex;
                if (!rr.Contains(rn))
                    rr.Add(rn);
            }
            if (rr.Count == 0)
            {
                show_popup_message("삭제할 항목을 선택하시기 바랍니다.", kjuclass.Form1.image_selection.Cancel);
                return false;
            }

            kjuclass.Form1 f = new kjuclass.Form1(2, true, "선택한 항목을 삭제하겠습니까? ", "예", "아니오", "취소", kjuclass.Form1.poptext_aligion.Center);
            f.kju_margin_x = 20;
            f.kju_image_view = true;
            f.kju_image_size = new Size(40, 40);
            f.kju_image = kjuclass.Form1.image_selection.Question2;
            f.kju_Parent_location = this.TopLevelControl.Location;
            f.kju_Parent_size = this.TopLevelControl.Size;
            f.kju_X_move = -10;

            // Yes continues to the deletion, and No or Cancel return false without deleting.
            DialogResult dr = f.ShowDialog();
            if (dr == DialogResult.Yes) { }
            else if (dr == DialogResult.No) return false;
            else if (dr == DialogResult.Cancel) return false;
            f.Dispose();

            List<string> dell_nns = new List<string>();

            foreach (int n in rr)
            {
                dell_nns.Add(dataGridView1["Column7", n].FormattedValue.ToString());
            }

            //메인폼 dell_iljung_web 에 직접 넘겨서 처리해 준다.
            dravalio.schoolmaster.school_schedule.Form1 fe = new dravalio.schoolmaster.school_schedule.Form1(1, this.Location, this.Size);
            // Returns dell_iljung_web's result, which the callers use to decide whether to reload
            // the grid.
            bool res = fe.dell_iljung_web(dell_nns, writer, true, true);
            fe.Dispose();
            return res;
        }

        private void button1_Click(object sender, EventArgs e)
        {
            add_mhangsa();
        }

        /// <summary>
        /// false means the duplicate-check keys come from this form's grid, and the grid is
        /// reloaded after a successful insert.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            load_lastyear_mhangsa(false);
        }

        private void button3_Click(object sender, EventArgs e)
        {
            if (dell_mhangsa_selected_grid_by_mainform())
            { load_mhangsa_fromwebdb(); }
        }

        /// <summary>
        /// outcall selects where the current year's keys come from, either a fresh web query or the
        /// grid. It also decides whether the grid is reloaded afterwards. The return value is false
        /// only for the early exits and true once the selection dialog has been shown, whatever the
        /// dialog or insert result.
        /// </summary>
        public bool load_lastyear_mhangsa(bool outcall)
        {
            if (!dravalio.schoolmaster.smhamsu.Class1.IsConnectedToInternet())
            {
                show_popup_message("컴퓨가 인터넷에 연결되지 않았습니다. 인터넷에 연결되어야지 작년 월간행사를 불러올 수 있습니다."
                         , kjuclass.Form1.image_selection.Cancel);
                return false;
            }
            if (haksno == "") load_haksno();

            //올해 행사목록을 먼저 확인하고
            List<string> wht_ck = new List<string>();
            // Web records go through the same fix_daesang_view and conv_yymmdd_view transforms as
            // the grid columns. A key "name レ target レ date text" therefore looks the same from
            // either source.
            if (outcall)
            {
                dravalio.web_hamsu_ss.Form1 fws = new dravalio.web_hamsu_ss.Form1(1);
                string wht = fws.ss_select_iljung_from_webdb(hakyundo, haksno, "0", "행사");
                fws.Dispose();
                if (wht != "ロ")
                {
                    string[] wn = wht.Split('ヲ');
                    foreach (string wnn in wn)
                    {
                        string[] wnns = wnn.Split('レ');
                        if (wnns.Length >= 19)
                        {
                            wht_ck.Add(wnns[3] + "レ" + fix_daesang_view(wnns[5]) + "レ" + conv_yymmdd_view(wnns[6]));
                        }
                    }
                }
            }
            else
            {
                for (int n = 0; n < dataGridView1.Rows.Count; n++)
                {
                    wht_ck.Add(dataGridView1["Column1", n].FormattedValue.ToString()
                        + "レ" + dataGridView1["Column5", n].FormattedValue.ToString()
                         + "レ" + dataGridView1["Column4", n].FormattedValue.ToString());
                }
            }

            //작년 행사를 가져온다
            List<string> hangsa_lists = new List<string>();
            // Last year's records arrive already rewritten for this year, with haksno, writer and
            // hakyundo replaced.
            hangsa_lists = load_lastyear_hangsa();
            if (hangsa_lists.Count == 0)
            {
                show_popup_message("작년에 설정된 월간행사가 없습니다.", kjuclass.Form1.image_selection.Information);
                return false;
            }

            pop_select_lastyearhangsaForm f = new pop_select_lastyearhangsaForm();
            f.Ee_nn = hangsa_lists;
            f.Ee_text = "작년 월간행사 불러오기";
            f.Ee_pre_web_hangsa = wht_ck;
            if (f.ShowDialog() == DialogResult.OK)
            {

                List<string> hangsa_list_0 = new List<string>();

                List<string> copynames = new List<string>();
                List<string> frnames = new List<string>();

                // This runs over hangsa_lists after the dialog closes, and the count shown later
                // comes from the dialog's Ee_num.
                foreach (string n in hangsa_lists)
                {
                    string[] blocks = n.Split('レ');
                    string blockname = blocks[12];
                    // A non-empty field 12 is renamed through fix_chumfile. Old and new names are
                    // kept pairwise so the files can be copied after the insert.
                    if (blockname != "") //표지가 있으면
                    {
                        string new_filename = fix_chumfile(blockname);
                        copynames.Add(blockname);
                        frnames.Add(new_filename);

                        blocks[12] = new_filename;
                        string temps = "";
                        for (int nnn = 0; nnn < blocks.Length; nnn++)
                        {
                            temps = temps + blocks[nnn] + "レ";
                        }
                        // Drops the 'レ' appended after the last field, giving the same field count
                        // as the input record.
                        temps = temps.Substring(0, temps.Length - 1);
                        hangsa_list_0.Add(temps);
                    }
                    else
                    {
                        hangsa_list_0.Add(n);
                    }
                }

                dravalio.web_hamsu_ss.Form1 w
                     = new dravalio.web_hamsu_ss.Form1(1);
                string reses = w.ss_insert_iljung_webdb(hangsa_list_0);
                // Any "ロ" anywhere in the insert reply counts as failure. In that case no files
                // are copied and the grid is not reloaded.
                if (!reses.Contains("ロ"))
                {
                    //이미지 파일이 있으면 webdir로 넘겨준다.
                    if (copynames.Count > 0)
                    {
                        string copynames0 = "";
                        string frnames0 = "";
                        for (int m = 0; m < copynames.Count; m++)
                        {
                            // Both lists go through the same path conversion and are joined with
                            // 'る', keeping the same order so ss_copy_files can pair source and
                            // target.
                            copynames0 = copynames0 + fix_chumfile_webdir(copynames[m]) + "る";
                            frnames0 = frnames0 + fix_chumfile_webdir(frnames[m]) + "る";
                        }
                        copynames0 = copynames0.TrimEnd('る');
                        frnames0 = frnames0.TrimEnd('る');
                        w.ss_copy_files(copynames0, frnames0);
                    }

                    if (!outcall)
                        load_mhangsa_fromwebdb();
                    int k = f.Ee_num;
                    show_popup_message(k.ToString() + "개 행사를 추가했습니다.",
                        kjuclass.Form1.image_selection.Information);
                }
                else
                    show_popup_message("작년 월간행사를 입력하는 데 실패했습니다.",
                        kjuclass.Form1.image_selection.Error);
                w.Dispose();

            }
            return true;
        }

        /// <summary>
        /// One random number from 10 to 98 is drawn per call and shared by every 'ム'-separated
        /// entry. For each entry with at least four '_' parts, part 2 gets "a" plus that number,
        /// and part 0 keeps its text before the first 'コ' followed by "コ" and hakyundo. Example
        /// with hakyundo "h" and 37: "aコb_c_d_e" becomes "aコh_c_da37_e". Entries with fewer parts
        /// are kept unchanged.
        /// </summary>
        string fix_chumfile(string cc)
        {
            //컴, 일련번호, 그룹명, 강좌명, 첨부파일명
            //120_126
            int i = new Random().Next(10, 99);
            string rss = "";
            string[] ss = cc.Split('ム');
            foreach (string s in ss)
            {
                string[] sss = s.Split('_');
                if (sss.Length >= 4)
                {
                    sss[2] = sss[2] + "a" + i.ToString();
                    sss[0] = sss[0].Split('コ')[0] + "コ" + hakyundo;
                }
                string temp = "";
                for (int n = 0; n < sss.Length; n++)
                    temp = temp + sss[n] + "_";
                rss = rss + temp.TrimEnd('_') + "ム";
            }
            return rss.TrimEnd('ム');
        }
        /// <summary>
        /// Turns each 'ム' entry with at least four '_' parts into a directory path. Example:
        /// "aコh_c12_d_e" becomes "h/2/c12/h_c12_d_e", built from the text after 'コ' in part 0, the
        /// last character of part 1, part 1 itself, and the text after the entry's first 'コ'.
        /// Entries with fewer parts are dropped, and results are joined with 'る'.
        /// </summary>
        string fix_chumfile_webdir(string cc)
        {
            //컴, 일련번호, 그룹명, 강좌명, 첨부파일명
            //120_126
            string rss = "";
            string[] ss = cc.Split('ム');
            foreach (string s in ss)
            {
                string[] sss = s.Split('_');
                if (sss.Length >= 4)
                {
                    // 0/4/126/com05_126_01_wewap
                    rss = rss + sss[0].Split('コ')[1] + "/" + sss[1].Substring(sss[1].Length - 1) + "/" + sss[1] + "/"
                        + s.Split('コ')[1] + "る";
                }
            }
            return rss.TrimEnd('る');
        }

        /// <summary>
        /// Queries the year before hakyundo and keeps records with at least 21 fields. The date
        /// field is shifted into the current year.
        /// </summary>
        private List<string> load_lastyear_hangsa()
        {
            List<string> res = new List<string>();

            int last_hakyundo = int.Parse(hakyundo) - 1;
            dravalio.web_hamsu_ss.Form1 fws = new dravalio.web_hamsu_ss.Form1(1);
            string wht = fws.ss_select_iljung_from_webdb(last_hakyundo.ToString(), haksno, "0", "행사");
            fws.Dispose();

            if (wht == "ロ") return res;

            string[] wn = wht.Split('ヲ');
            foreach (string wnn in wn)
            {
                if (wnn == "") continue;
                string[] wnns = wnn.Split('レ');
                if (wnns.Length >= 21)
                {
                    try
                    {
                        string ymds = get_fix_ymd_thisyear(wnns[6]);
                        string[] yyyymmdds = get_start_end_yymmdd(ymds);

                        // The rebuilt record has 21 fields in the grid's layout. Name stays at 3,
                        // target at 5, dates at 6, print flag at 10 and attachment at 12. writer
                        // replaces the original author at 11, hakyundo goes at 16, and the start
                        // and end dates at 17 and 18.
                        res.Add("レ" + haksno + "レ0レ" + wnns[3] + "レ" + wnns[4] + "レ" + wnns[5] + "レ" + ymds + "レ행사レ" + wnns[8]
                            + "レレ" + wnns[10] + "レ" + writer + "レ" + wnns[12] + "レレレレ"
                            + hakyundo + "レ" + yyyymmdds[0] + "レ" + yyyymmdds[1] + "レレ");
                    }
                    catch { }
                }
            }
            return res;
        }
        /// <summary>
        /// '~' is treated like ',', and the first and last values are taken as written, with no
        /// sorting. Example: "p~q,r" gives start "p" and end "r". A single value is used for both.
        /// </summary>
        string[] get_start_end_yymmdd(string nn)
        {
            string[] rr = { "", "" };
            string[] ss = nn.Replace("~", ",").Split(',');
            if (ss.Length == 1)
            {
                rr[0] = nn;
                rr[1] = nn;
            }
            else
            {
                rr[0] = ss[0];
                rr[1] = ss[ss.Length - 1];
            }
            return rr;
        }

        private void button4_Click(object sender, EventArgs e)
        {
            load_gy_hangsa(false);
        }

        /// <summary>
        /// Works like load_lastyear_mhangsa, but the candidates come from the local sm_md.mdb table
        /// huhangsa, limited to rows whose huha is '4' or '6'.
        /// </summary>
        public bool load_gy_hangsa(bool outcall)
        {
            if (!dravalio.schoolmaster.smhamsu.Class1.IsConnectedToInternet())
            {
                show_popup_message("컴퓨가 인터넷에 연결되지 않았습니다. 인터넷에 연결되어야지 작년 월간행사를 설정할 수 있습니다."
                         , kjuclass.Form1.image_selection.Cancel);
                return false;
            }
            if (haksno == "") load_haksno();

            //올해 행사목록을 먼저 확인하고
            List<string> wht_ck = new List<string>();
            if (outcall)
            {
                dravalio.web_hamsu_ss.Form1 fws = new dravalio.web_hamsu_ss.Form1(1);
                string wht = fws.ss_select_iljung_from_webdb(hakyundo, haksno, "0", "행사");
                fws.Dispose();
                if (wht != "ロ")
                {
                    string[] wn = wht.Split('ヲ');
                    foreach (string wnn in wn)
                    {
                        string[] wnns = wnn.Split('レ');
                        if (wnns.Length >= 19)
                        {
                            wht_ck.Add(wnns[3] + "レ" + fix_daesang_view(wnns[5]) + "レ" + conv_yymmdd_view(wnns[6]));
                        }
                    }
                }
            }
            else
            {
                for (int n = 0; n < dataGridView1.Rows.Count; n++)
                {
                    wht_ck.Add(dataGridView1["Column1", n].FormattedValue.ToString()
                        + "レ" + dataGridView1["Column5", n].FormattedValue.ToString()
                         + "レ" + dataGridView1["Column4", n].FormattedValue.ToString());
                }
            }


            List<string> hangsa_lists = new List<string>();

            System.Data.OleDb.OleDbConnection Conn = new System.Data.OleDb.OleDbConnection(@"Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + "sm_md.mdb");
            Conn.Open();

            System.Data.OleDb.OleDbCommand Comm = new System.Data.OleDb.OleDbCommand(@"Select shmd, nayoung, huyear From huhangsa Where huha in ('4', '6')", Conn);
            System.Data.OleDb.OleDbDataReader sdr = Comm.ExecuteReader();
            while (sdr.Read())
            {
                string syu_ = "1";
                string nn1 = sdr[1].ToString();
                string dsang = get_daesang_by_huyear(sdr[2].ToString());
                string yymmdd_ = get_yymmdd_by_md(sdr[0].ToString());

                if (nn1 != "")
                {
                    // Builds the same 21-field layout as load_lastyear_hangsa. Here field 4 and
                    // the attachment field 12 are empty, and the print flag is "1". Start and end
                    // are the same single date, and rows with an empty name are not offered.
                    hangsa_lists.Add("レ" + haksno + "レ0レ" + nn1 + "レレ" + dsang + "レ" + yymmdd_ + "レ행사レレレ"
                        + syu_ + "レ" + writer + "レレレレレ"
                        + hakyundo + "レ" + yymmdd_ + "レ" + yymmdd_ + "レレ");
                }
            }
            sdr.Close();
            Conn.Close();

            if (hangsa_lists.Count == 0)
            {
                show_popup_message("교육과정행사가 설정된 것이 없습니다.", kjuclass.Form1.image_selection.Information);
                return false;
            }

            pop_select_lastyearhangsaForm f = new pop_select_lastyearhangsaForm();
            f.Ee_nn = hangsa_lists;
            f.Ee_text = "교육과정행사 불러오기";
            f.Ee_pre_web_hangsa = wht_ck;
            if (f.ShowDialog() == DialogResult.OK)
            {
                dravalio.web_hamsu_ss.Form1 w
                     = new dravalio.web_hamsu_ss.Form1(1);
                string reses = w.ss_insert_iljung_webdb(hangsa_lists);
                w.Dispose();
                if (!reses.Contains("ロ"))
                {
                    if (!outcall)
                        load_mhangsa_fromwebdb();
                    int k = f.Ee_num;
                    show_popup_message(k.ToString() + "개 행사를 추가했습니다.",
                        kjuclass.Form1.image_selection.Information);
                }
                else
                    show_popup_message("교육과정행사를 입력하는 데 실패했습니다.",
                        kjuclass.Form1.image_selection.Error);
            }
            return true;
        }
        /// <summary>
        /// Only the exact string "1,2,3,4,5,6" becomes "전학년". Otherwise each value gets "학년"
        /// appended, so "3,4" gives "3학년,4학년".
        /// </summary>
        string get_daesang_by_huyear(string nn)
        {
            if (nn == "1,2,3,4,5,6") return "전학년";
            else
            {
                string rr = "";
                string[] sss = nn.Split(',');
                foreach (string s in sss)
                {
                    rr = rr + s + "학년,";
                }
                return rr.TrimEnd(',');
            }
        }

        /// <summary>
        /// Expects "month.day" with exactly one dot, otherwise it returns "". With hakyundo N,
        /// "3.5" gives N followed by "0305", and "1.15" gives N+1 followed by "0115", because yundo
        /// picks the year.
        /// </summary>
        string get_yymmdd_by_md(string md)
        {
            string[] ss = md.Split('.');
            if (ss.Length == 2)
            {
                return yundo(ss[0]) + conv_2numstring(ss[0]) + conv_2numstring(ss[1]);
            }
            else
                return "";
        }

        /// <summary>
        /// Pads one-character values only, so "5" becomes "05", while "" and longer values pass
        /// through unchanged.
        /// </summary>
        string conv_2numstring(string n)
        {
            if (n.Length == 1) return "0" + n;
            else return n;
        }

        string yundo(string m)
        {
            //1, 2월은 내년연도로 반환
            if (m == "1" || m == "01" || m == "2" || m == "02")
                return (int.Parse(this.hakyundo) + 1).ToString();
            else
                return this.hakyundo;
        }

        /// <summary>
        /// For each ',' piece and each '~' part, the first four characters are replaced by the year
        /// yundo chooses from the month digits at positions 4–5. With hakyundo N,
        /// "abcd0310~abcd0312" becomes "N0310~N0312" and "abcd0105" becomes N+1 followed by "0105".
        /// Parts shorter than six characters throw.
        /// </summary>
        string get_fix_ymd_thisyear(string ymd)
        {
            string res = "";
            string[] ss = ymd.Split(',');
            foreach (string s in ss)
            {
                string part = "";
                foreach (string t in s.Split('~'))
                    part = part + yundo(t.Substring(4, 2)) + t.Substring(4) + "~";
                res = res + part.TrimEnd('~') + ",";
            }
            return res.TrimEnd(',');
        }
        /// <summary>
        /// Shows a modal one-button message through kjuclass.Form1. It is centred on the
        /// caller-supplied bounds when the third constructor set them, and on TopLevelControl
        /// otherwise.
        /// </summary>
        void show_popup_message(string aa, kjuclass.Form1.image_selection icon)
        {
            kjuclass.Form1 f = new kjuclass.Form1(1, true, aa, "확 인", "아니오", "취소", kjuclass.Form1.poptext_aligion.Center);
            f.kju_margin_x = 20;
            f.kju_image_view = true;
            f.kju_image_size = new Size(40, 40);
            f.kju_image = icon;
            if (pr_point.X == -1)
            {
                f.kju_Parent_location = this.TopLevelControl.Location;
                f.kju_Parent_size = this.TopLevelControl.Size;
            }
            else
            {
                f.kju_Parent_location = pr_point;
                f.kju_Parent_size = pr_size;
            }
            f.kju_X_move = -10;

            DialogResult dr = f.ShowDialog();
            if (dr == DialogResult.Yes) { }
            f.Dispose();
        }

        void save_regi()
        {
            // Skipping this keeps the last saved normal-state values in the registry.
            if (this.WindowState == FormWindowState.Minimized)
                return;
            try
            {
                // Opens the subkey writable, or creates it on first use. Any registry failure is
                // swallowed so that closing the form is never blocked.
                RegistryKey regkey = Registry.CurrentUser.OpenSubKey(RegSetting, true);
                if (regkey == null)
                {
                    regkey = Registry.CurrentUser.CreateSubKey(RegSetting);
                }
                //'최소화로 종료시 -32000 나옴
                int pX = 10;
                int pY = 10;
                try
                {
                    pX = this.Location.X;
                    pY = this.Location.Y;
                }
                catch { pX = 10; pY = 10; }
                regkey.SetValue("positionX", pX, RegistryValueKind.DWord);
                regkey.SetValue("positionY", pY, RegistryValueKind.DWord);

                // When maximized, these are the maximized bounds, and the max flag below records
                // that state.
                regkey.SetValue("sizeX", this.Size.Width, RegistryValueKind.DWord);
                regkey.SetValue("sizeY", this.Size.Height, RegistryValueKind.DWord);


                if (this.WindowState == FormWindowState.Maximized)
                    regkey.SetValue("max", 1, RegistryValueKind.DWord);
                else
                    regkey.SetValue("max", 0, RegistryValueKind.DWord);
                regkey.Close();
            }
            catch { }
        }
        /// <summary>
        /// Each of the three settings is read in its own try, so a missing or bad value leaves only
        /// that setting at its designer default.
        /// </summary>
        void load_regi()
        {
            RegistryKey regkey = Registry.CurrentUser.OpenSubKey(RegSetting);
            if (regkey != null)
            {
                int maxWidth = Screen.PrimaryScreen.Bounds.Width;
                int maxHeight = Screen.PrimaryScreen.Bounds.Height;
                try
                {
                    int pX = 10;
                    int pY = 10;
                    string pXs = regkey.GetValue("positionX").ToString();
                    string pYs = regkey.GetValue("positionY").ToString();
                    // Strings of five or more characters are ignored and the default 10 is kept. X
                    // above 1000 or Y above 600 is also reset to 10. Example: a stored 1200,300
                    // restores at (10,300).
                    if (pXs.Length < 5 && pYs.Length < 5)
                    {
                        pX = int.Parse(pXs);
                        pY = int.Parse(pYs);
                    }
                    if (pX > 1000) pX = 10;
                    if (pY > 600) pY = 10;
                    // Only a positive point inside the primary screen gives a Manual position.
                    // Anything else falls back to CenterParent.
                    if (pX < maxWidth && pY < maxHeight && pX > 0 && pY > 0)
                    {
                        this.StartPosition = FormStartPosition.Manual;
                        this.Location = new Point(pX, pY);
                    }
                    else
                        this.StartPosition = FormStartPosition.CenterParent;
                }
                catch { }
                try
                {
                    string sx = regkey.GetValue("sizeX").ToString();
                    string sy = regkey.GetValue("sizeY").ToString();
                    int iX = this.Width;
                    int iY = this.Height;
                    if (sx.Length < 5 && sy.Length < 5)
                    {
                        iX = int.Parse(sx);
                        iY = int.Parse(sy);
                    }
                    // Size is applied only when both sides are over 100 and smaller than the
                    // primary screen.
                    if (iX < maxWidth && iY < maxHeight && iX > 100 && iY > 100)
                        this.Size = new Size(iX, iY);
                }
                catch { }
                try
                {
                    // A DWORD comes back boxed as int. A missing value makes the cast throw, which
                    // the catch ignores.
                    if ((int)regkey.GetValue("max") == 1)
                        this.WindowState = FormWindowState.Maximized;
                }
                catch { }

                regkey.Close();
            }
        }

        /// <summary>
        /// A right-click on a cell selects its row so the context menu acts on that row. Rows
        /// selected earlier are not cleared, so the single-row menu actions can still report more
        /// than one row.
        /// </summary>
        private void dataGridView1_CellMouseUp(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.RowIndex >= 0 && e.ColumnIndex >= 0 &&
       e.Button == MouseButtons.Right)
            {
                // 선택된 DataGridViewRow 획득
                dataGridView1.Rows[e.RowIndex].Selected = true;
            }
        }

        private void dataGridView1_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            int rr = e.RowIndex;
            // A negative row index means the column header was double-clicked, so nothing opens.
            if (rr < 0) return;
            show_nae(rr);
        }

        /// <summary>
        /// Hands haksno and writer to school_schedule.Form1's print_month_plane_calender, passing
        /// "" and -1 as its first two arguments.
        /// </summary>
        private void button5_Click(object sender, EventArgs e)
        {
            dravalio.schoolmaster.school_schedule.Form1 ff = new dravalio.schoolmaster.school_schedule.Form1(1);
            ff.print_month_plane_calender("", -1, haksno, writer);

        }

    }
}
