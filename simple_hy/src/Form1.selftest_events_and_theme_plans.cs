/*
 * Fills document templates in axHwpCtrl1 to build a subject self-assessment sheet, an event status
 * sheet and theme-integrated teaching plans, and can save each one to a file. Each generator runs
 * in the same order: set the wait cursor, copy its template from hdb2 into hdb if hdb has none,
 * build parallel key/value lists of header texts, size progressBar1, pass the rows to
 * make_line_set_field_load_db3m or its _jujaetong variant, then save and hide the progress panel.
 * The theme plans get their rows from g_siilsu_get.Form1.jujaetong_nae, split each row on 'も' and
 * reorder the fields into the column layout that jj selects. The bundle method runs the
 * single-theme generator once per entry, writing into a folder from make_hap_dir, and merges the
 * pieces with hapchigi_hfile.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

using dravalio.schoolmaster.hmake_hamsu;
using dravalio.schoolmaster.g_siilsu_get;
using dravalio.schoolmaster.smhamsu;
using dravalio.web_hamsu;
using System.Data.OleDb;

namespace dravalio.schoolmaster.simple_hy
{
    public sealed partial class Form1 : Form
    {
        /// <summary>
        /// Builds the self-assessment sheet for subj from the rows in dbnae, pairing the key "○○과
        /// 평가지" with subj + "과 평가지". An empty savefilename leaves the result only in axHwpCtrl1.
        /// </summary>
        public void pr_selftest(string subj, List<string> dbnae, string savefilename)
        {
            Cursor.Current = Cursors.WaitCursor;
            string giho = "";
            string filename1 = "";
            string filenameonly = "";
            Graphics g = null;
            // Progress text is drawn straight onto panel_progress only when edit_filename is
            // empty. Otherwise g stays null, the drawing is skipped, and the maximum is reported
            // through FormSendEvent_max instead.
            if (edit_filename == "") g = panel_progress.CreateGraphics();

            // giho was set to empty just above, so this block runs on every call.
            if (giho == "")
            {
                //처음 한번만

                //문서번호
                giho = "$ggg";

                //파일이름
                filename1 = "selftest";//파일명

                // The chained assignment stores the bare name in the savefilenameonly field. Only
                // the local filenameonly is then wrapped into the progress message. For example,
                // subj "국어" gives "국어  자기평가지".
                filenameonly = savefilenameonly = subj + "  자기평가지";//파일명

                //초기화
                progressBar1.Value = 0;
                panel_progress.Visible = true;

                filenameonly = "《 " + filenameonly + " 》양식을 작성하고 있습니다.";
                if (g != null) g.DrawString(filenameonly, this.Font, Brushes.Black, 5, 8);

            }
            //hdb2의 원본디비에서 hdb내 새로운 디비로 복사한다.
            string filename2 = "hdb/" + filename1;
            // The template in hdb2 is copied into hdb only when hdb has no copy yet, so an
            // existing hdb file is reused as it is.
            if (!File.Exists(filename2))
            {
                File.Copy("hdb2/" + filename1, filename2, true);
            }


            // daekey and dae are parallel lists: the key at index i goes with the value at index
            // i, so entries must always be added in pairs.
            List<string> daekey = new List<string>();
            List<string> dae = new List<string>();
            daekey.Add("○○과 평가지");
            dae.Add(subj + "과 평가지");


            List<string> gubunkey = new List<string>();
            List<string> gubun = new List<string>();
            List<string> giho_nae = new List<string>();

            //표 정보
            int edit_line;
            // The table row count defaults to 7. edit_adjmaxnum replaces it unless it holds -1,
            // which means no override.
            edit_line = 7;
            if (edit_adjmaxnum != -1)
            {
                edit_line = edit_adjmaxnum;
            }
            bool edit_height = true;
            // Row-height adjustment is on by default and follows edit_adjheight only when an edit
            // target file is set.
            if (edit_filename != "")
            {
                edit_height = edit_adjheight;
            }




            //진행률 표시
            int d_count = dbnae.Count - 1;
            // The maximum is dbnae.Count - 1 plus edit_line plus 10 fixed steps. For example, 5
            // entries with edit_line 7 give 10 + 4 + 7 = 21.
            progressBar1.Maximum = 10 + d_count + edit_line;
            int plusnum = progressBar1.Maximum - progressBar1.Value;
            // Value was reset to 0 above, so plusnum equals Maximum and the integer division gives
            // 1.
            proplusvalue = plusnum / progressBar1.Maximum;
            if (edit_filename != "")
            {
                FormSendEvent_max(progressBar1.Maximum);
            }


            //내용 찍기
            make_line_set_field_load_db3m(dbnae, filename1, "",
                daekey, dae, edit_height, edit_line, "단원", "단원", "0", "",
                null, null, edit_past_clipboard, edit_dell_clipboard, "", true, giho, "",
                gubunkey, gubun, 0, axHwpCtrl1, filenameonly, g, giho_nae

                );
            // g is disposed only after the fill call returns, because that call receives it.
            if (g != null)
            {
                g.Dispose();
            }

            // An empty savefilename skips saving and leaves the document open in the control.
            if (savefilename != "")
            {
                axHwpCtrl1.SaveAs(savefilename);
            }

            // The bar is set to full before the panel is hidden, whatever count the fill call
            // reached.
            progressBar1.Value = progressBar1.Maximum;
            panel_progress.Visible = false;

            Cursor.Current = Cursors.Default;


        }
        /// <summary>
        /// Builds the event status sheet for a subject-specialist teacher from dbnae, following the
        /// same steps as pr_selftest but with different header pairs and grouping keys.
        /// </summary>
        public void pr_hangsa_jd(List<string> dbnae, string savefilename)
        {
            Cursor.Current = Cursors.WaitCursor;
            string giho = "";
            string filename1 = "";
            string filenameonly = "";
            Graphics g = null;
            if (edit_filename == "") g = panel_progress.CreateGraphics();

            if (giho == "")
            {
                //처음 한번만

                //문서번호
                giho = "$ggg";

                //파일이름
                filename1 = "hangsa_jd";//파일명

                filenameonly = savefilenameonly = "행사현황-전담용";//파일명

                //초기화
                progressBar1.Value = 0;
                panel_progress.Visible = true;

                filenameonly = "《 " + filenameonly + " 》양식을 작성하고 있습니다.";
                if (g != null) g.DrawString(filenameonly, this.Font, Brushes.Black, 5, 8);

            }
            //hdb2의 원본디비에서 hdb내 새로운 디비로 복사한다.
            string filename2 = "hdb/" + filename1;
            if (!File.Exists(filename2))
            {
                File.Copy("hdb2/" + filename1, filename2, true);
            }


            List<string> daekey = new List<string>();
            List<string> dae = new List<string>();
            daekey.Add("20○○학년도 ○학기");
            // The year text from inis.ini gets "학년도" appended and is paired with the
            // year-and-semester key.
            dae.Add(inicls.IniControl.getIni(".\\inis.ini", "ayear", "ayear") + "학년도");
            daekey.Add("○학년 ○반");
            // The logged-in name from usd.ini follows "전담: ". The "▶합계" key is paired with an
            // empty value.
            dae.Add("전담: " + inicls.IniControl.getIni(".\\usd.ini", "login", "aname"));
            daekey.Add("▶합계");
            dae.Add("");


            List<string> gubunkey = new List<string>();
            List<string> gubun = new List<string>();
            List<string> giho_nae = new List<string>();

            //표 정보
            int edit_line;
            edit_line = 7;
            if (edit_adjmaxnum != -1)
            {
                edit_line = edit_adjmaxnum;
            }
            bool edit_height = true;
            if (edit_filename != "")
            {
                edit_height = edit_adjheight;
            }




            //진행률 표시
            int d_count = dbnae.Count - 1;
            // The progress size is worked out the same way as in pr_selftest, from dbnae.Count - 1
            // and edit_line.
            progressBar1.Maximum = 10 + d_count + edit_line;
            int plusnum = progressBar1.Maximum - progressBar1.Value;
            proplusvalue = plusnum / progressBar1.Maximum;
            if (edit_filename != "")
            {
                FormSendEvent_max(progressBar1.Maximum);
            }


            make_line_set_field_load_db3m(dbnae, filename1, "",
                daekey, dae, edit_height, edit_line, "학년반^날짜^요일", "학년반", "3", "",
                null, null, edit_past_clipboard, edit_dell_clipboard, "", true, giho, "",
                gubunkey, gubun, 0, axHwpCtrl1, filenameonly, g, giho_nae
                );
            if (g != null)
            {
                g.Dispose();
            }

            if (savefilename != "")
            {
                axHwpCtrl1.SaveAs(savefilename);
            }

            progressBar1.Value = progressBar1.Maximum;
            panel_progress.Visible = false;

            Cursor.Current = Cursors.Default;


        }

        /// <summary>
        /// 주제통합지도계획
        /// </summary>
        /// <param name="hakgi">0(연간), 1, 2</param>
        /// <param name="jj">1, 2, 3, a1, a2</param>
        /// <param name="savefilename"></param>
        public void p_jujae_tonghap(string hakgi, string jj, string savefilename)
        {
            Cursor.Current = Cursors.WaitCursor;

            // f supplies the row data through jujaetong_nae. It is disposed once the rows are
            // built, before the header pairs are added.
            g_siilsu_get.Form1 f = new g_siilsu_get.Form1(1);
            string giho = "";
            string filename1 = "";
            string filenameonly = "";
            Graphics g = null;
            if (edit_filename == "") g = panel_progress.CreateGraphics();

            if (giho == "")
            {
                //처음 한번만

                //문서번호
                giho = "$#jujaetong" + jj;
                //파일이름
                filename1 = "jujaetong" + jj;//파일명

                // hakgi "0" means the annual plan, so the name becomes "주제통합지도계획_연간" instead of,
                // for example, "주제통합지도계획_1학기".
                filenameonly = savefilenameonly = "주제통합지도계획_" + hakgi + "학기";//파일명
                if (hakgi == "0")//연간
                {
                    filenameonly = savefilenameonly = "주제통합지도계획_연간";//파일명
                }

                //초기화
                progressBar1.Value = 0;
                panel_progress.Visible = true;

                filenameonly = "《 " + filenameonly + " 》양식을 작성하고 있습니다.";
                if (g != null) g.DrawString(filenameonly, this.Font, Brushes.Black, 5, 8);

            }
            //hdb2의 원본디비에서 hdb내 새로운 디비로 복사한다.
            string filename2 = "hdb/" + filename1;
            if (!File.Exists(filename2))
            {
                File.Copy("hdb2/" + filename1, filename2, true);
            }


            List<string> daekey = new List<string>();
            List<string> dae = new List<string>();


            //내용 만들기
            List<string> gubun = new List<string>();
            List<string> giho_nae = new List<string>();

            string edit_subj;
            // edit_subj is read character by character: index 1 goes to get_bigonae and index 2
            // goes to f_wchasi.
            edit_subj = inicls.IniControl.getIni(".\\smm.ini", "subjindo", "jutong");
            // A value shorter than four characters is replaced with "0010" and written back to
            // smm.ini. This also guarantees that indexes 1 and 2 exist; with "0010" they are '0'
            // and '1'.
            if (edit_subj.Length < 4)
            {
                edit_subj = "0010";
                inicls.IniControl.setIni(".\\smm.ini", "subjindo", "jutong", edit_subj);
            }

            List<string> j_jjnn = new List<string>(); //배열의 대소주제관련 이름
            // The shared daejujae_gubun_giho collection is emptied before the row loop calls
            // get_sojujae_gubun_giho, so it starts empty on each call.
            daejujae_gubun_giho.Clear();

            string gkey = "";
            string gkey_nn = "";

            //총시수
            int chasi_sum = 0;

            //영역별 시수
            Dictionary<string, int> chasidic_sum = new Dictionary<string, int>();

            // jujaetong_nae returns one 'も'-separated record per row. It also fills chasi_sum and
            // chasidic_sum, the total and per-area hour counts used later in the summary line.
            List<string> dbarr1 = f.jujaetong_nae(hakgi, jj, out chasidic_sum, out chasi_sum, "");

            if (jj == "1")
            {
                // Each jj layout first adds a header row whose column count matches the fields
                // joined for each record. That header is later left out of d_count.
                j_jjnn.Add("대주제も소주제も날짜も과목も단원も내용も차시も쪽수も성취기준");

                gkey = "대주제^소주제^날짜";
                gkey_nn = "대주제";//가장 큰 주제로 정리

                foreach (string bb in dbarr1)
                {
                    string[] arr = bb.Split('も');
                    // One marker is made per record, and gubun and giho_nae each gain one entry
                    // per row, so both stay aligned with the data rows.
                    string gubungiho = get_sojujae_gubun_giho(arr[1]);

                    gubun.Add(gubungiho);
                    giho_nae.Add("");

                    // Layout 1 has nine columns. arr[2] has the sub-theme marker appended, and
                    // arr[5] has f_wchasi of arr[7] appended, so arr[7] gets no column of its own.
                    // arr[0] is not used.
                    j_jjnn.Add(
                        arr[1] + "も" + arr[2] + gubungiho + "も" + arr[3] + "も" + arr[4] + "も" + arr[5]
                        + f_wchasi(arr[7], edit_subj[2].ToString()) + "も"
                        + arr[6] + "も" + arr[8] + "も" + arr[9] + "も" + arr[10]
                        );
                }

            }
            else if (jj == "2")
            {
                j_jjnn.Add("대주제も날짜も과목も단원も내용も차시も쪽수も성취기준");

                gkey = "대주제^날짜";
                gkey_nn = "대주제";//가장 큰 주제로 정리

                foreach (string bb in dbarr1)
                {
                    string[] arr = bb.Split('も');
                    // Layout 2 drops the sub-theme column, leaving eight fields: arr[1], arr[3] to
                    // arr[6], and arr[8] to arr[10].
                    j_jjnn.Add(
                        arr[1] + "も" + arr[3] + "も" + arr[4] + "も" + arr[5]
                        + f_wchasi(arr[7], edit_subj[2].ToString()) + "も"
                        + arr[6] + "も" + arr[8] + "も" + arr[9] + "も" + arr[10]
                        );
                }

            }
            else if (jj == "3")
            {
                j_jjnn.Add("대주제も날짜も과목も재구성전も재구성후も차시も쪽수も성취기준");

                gkey_nn = "대주제";

                gkey = "대주제^날짜";

                foreach (string bb in dbarr1)
                {
                    string[] arr = bb.Split('も');

                    // Layout 3 puts arr[11] and arr[12] where unit and content would be and leaves
                    // out arr[5] to arr[7], so each record needs at least 13 fields.
                    j_jjnn.Add(
                        arr[1] + "も" + arr[3] + "も" + arr[4] + "も" + arr[11] + "も" + arr[12] + "も"
                        + arr[8] + "も" + arr[9] + "も" + arr[10]
                        );
                }
            }

            else if (jj == "a1")
            {
                j_jjnn.Add("날짜も대주제も과목も단원명も학습내용も차시も쪽も비고");

                // Layout a1 groups by date first, so the date arr[3] comes before the theme
                // arr[1].
                gkey = "날짜^대주제";

                for (int ba = 0; ba < dbarr1.Count; ba++)
                {
                    string bb = dbarr1[ba];
                    string[] arr = bb.Split('も');

                    // get_bigonae returns two strings. Index 0 fills the remarks column, and index
                    // 1 is added as a "비고" value. That makes one pair per record, so the number of
                    // "비고" keys equals the row count.
                    string[] idic = get_bigonae(arr, edit_subj[1].ToString());
                    daekey.Add("비고");
                    dae.Add(idic[1]);
                    j_jjnn.Add(
                        arr[3] + "も" + arr[1] + "も" + arr[4] + "も" + arr[5]
                         + f_wchasi(arr[7], edit_subj[2].ToString()) + "も"
                         + arr[6] + "も" + arr[8] + "も" + arr[9] + "も" + idic[0]
                        );
                }
            }
            else if (jj == "a2")
            {
                // Layout a2 uses layout 1's nine columns but puts remarks in place of arr[10].
                j_jjnn.Add("대주제も소주제も날짜も과목も단원명も학습내용も차시も쪽も비고");

                gkey = "대주제^소주제^날짜";

                foreach (string bb in dbarr1)
                {
                    string[] arr = bb.Split('も');

                    string[] idic = get_bigonae(arr, edit_subj[1].ToString());
                    daekey.Add("비고");
                    dae.Add(idic[1]);

                    string gubungiho = get_sojujae_gubun_giho(arr[1]);

                    gubun.Add(gubungiho);
                    giho_nae.Add("");

                    j_jjnn.Add(
                        arr[1] + "も" + arr[2] + gubungiho + "も" + arr[3] + "も" + arr[4] + "も" + arr[5]
                         + f_wchasi(arr[7], edit_subj[2].ToString()) + "も"
                         + arr[6] + "も" + arr[8] + "も" + arr[9] + "も" + idic[0]
                        );
                }

            }
            f.Dispose();

            // These header pairs come after any per-row "비고" pairs already in daekey.
            if (hakgi == "0")
            {
                daekey.Add("○○ 지도계획");
                dae.Add("주제통합 연간지도계획");

            }
            else
            {
                daekey.Add("○○ 지도계획");
                dae.Add("주제통합 지도계획");

            }

            daekey.Add("20○○학년도");
            dae.Add(inicls.IniControl.getIni(".\\inis.ini", "ayear", "ayear") + "학년도");

            // The annual plan pairs the semester key with empty text.
            if (hakgi == "0")//연간
            {
                daekey.Add("○학기");
                dae.Add("");

            }
            else
            {
                daekey.Add("○학기");
                dae.Add(hakgi + "학기");

            }

            daekey.Add("○학년");
            // Grade and class come from the login section of usd.ini, separate from the school
            // year read from inis.ini.
            dae.Add(inicls.IniControl.getIni(".\\usd.ini", "login", "ayear") + "학년");
            daekey.Add("○반");
            dae.Add(inicls.IniControl.getIni(".\\usd.ini", "login", "aban") + "반");


            //합계의 내용
            string chasi_sum2 = "▣ " + hakgi + "학기 총 시수: " + chasi_sum.ToString() + "시간 ";
            // With hakgi "1", chasi_sum 34 and areas {A:10, B:24}, the loop below produces "▣ 1학기
            // 총 시수: 34시간 ◆ A(10), B(24), ".
            if (hakgi == "0") chasi_sum2 = "▣ 연간 총 시수: " + chasi_sum.ToString() + "시간 ";
            string chasi_sum3 = "◆ ";

            foreach (KeyValuePair<string, int> entry in chasidic_sum)
            {
                chasi_sum3 += entry.Key + "(" + entry.Value.ToString() + "), ";
            }

            daekey.Add("▣ 합계");
            // TrimEnd() and then TrimEnd(',') remove the trailing ", " that the loop leaves. With
            // no areas at all, the text ends in "◆".
            dae.Add(chasi_sum2 + chasi_sum3.TrimEnd().TrimEnd(','));

            // savename is created empty and passed as the last list argument of the fill call.
            List<string> savename = new List<string>();
            //표 정보
            int edit_line;
            edit_line = 7;
            if (edit_adjmaxnum != -1)
            {
                edit_line = edit_adjmaxnum;
            }
            bool edit_height = true;
            if (edit_filename != "")
            {
                edit_height = edit_adjheight;
            }



            //진행률 표시
            int d_count = j_jjnn.Count - 1;
            // d_count counts only data rows, because the first entry of j_jjnn is the header.
            progressBar1.Maximum = 10 + d_count + edit_line;
            int plusnum = progressBar1.Maximum - progressBar1.Value;
            proplusvalue = plusnum / progressBar1.Maximum;
            if (edit_filename != "")
            {
                FormSendEvent_max(progressBar1.Maximum);
            }


            //내용 찍기
            make_line_set_field_load_db3m(j_jjnn, filename1, "",
                daekey, dae, edit_height, edit_line, gkey, gkey_nn, "4", "",
                null, null, edit_past_clipboard, edit_dell_clipboard, "", true, giho, "",
                gubun, giho_nae, 0, axHwpCtrl1, filenameonly, g, savename
                );
            // g is released only after the fill call, which receives it.
            if (g != null)
            {
                g.Dispose();
            }
            if (savefilename != "")
            {
                axHwpCtrl1.SaveAs(savefilename);
            }

            progressBar1.Value = progressBar1.Maximum;
            panel_progress.Visible = false;

            Cursor.Current = Cursors.Default;


        }

        #region 주제통합 묶음만들기
        /// <summary>
        /// Builds one theme plan for each index of the parallel lists ano, hakgi, daejujae and
        /// jjnn, so each list needs at least ano.Count entries. The plans are written as numbered
        /// files into the folder from make_hap_dir and then merged into savefilename.
        /// </summary>
        public void p_jujae_tonghap_daej_many(List<string> ano, List<string> hakgi, List<string> daejujae, List<string> jjnn, string jj, string savefilename)
        {
            string fldname = make_hap_dir();
            // An empty folder name returns before any database is opened.
            if (fldname == "") { return; }
            int i_dan = 0;

            OleDbConnection Conn1;
            OleDbConnection Conn2;
            // Both semester databases are opened once here and shared by every piece instead of
            // being reopened for each theme.
            Conn1 = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=sj1.mdb");
            Conn1.Open();
            Conn2 = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=sj2.mdb");
            Conn2.Open();
            OleDbConnection Connsj;

            for (int h = 0; h < ano.Count; h++)
            {
                // hakgi "1" reads sj1.mdb. Any other value, including "0", reads sj2.mdb.
                if (hakgi[h] == "1")
                {
                    Connsj = Conn1;
                }
                else
                {
                    Connsj = Conn2;
                }

                // Pieces are saved as fldname\0, fldname\1 and so on, so i_dan always equals h.
                p_jujae_tonghap_daej(ano[h], hakgi[h], daejujae[h], jjnn[h], jj, fldname + "\\" + i_dan.ToString(), Connsj);
                i_dan++;
            }
            Conn1.Close();
            Conn2.Close();

            // The window title and savefilenameonly_more use the theme name only when there is
            // exactly one entry. An empty list also gets the generic title.
            if (ano.Count == 1)
            {
                this.Text = savefilenameonly_more = "주제통합 - " + daejujae[0];
            }
            else
            {
                this.Text = savefilenameonly_more = "주제통합 프로젝트";
            }
            hapchigi_hfile(fldname, savefilename, "", true, false, true);

            axHwpCtrl1.Focus();

        }

        /// <summary>
        /// Builds the plan for one main theme identified by ano. Its rows are read through Connsj,
        /// which the caller opens and closes, and the result is saved to savefilename.
        /// </summary>
        public void p_jujae_tonghap_daej(string ano, string hakgi, string daejujae, string jjnn, string jj, string savefilename, OleDbConnection Connsj)
        {
            Cursor.Current = Cursors.WaitCursor;

            g_siilsu_get.Form1 f = new g_siilsu_get.Form1(1);
            string giho = "";
            string filename1 = "";
            string filenameonly = "";
            Graphics g = null;
            if (edit_filename == "") g = panel_progress.CreateGraphics();

            if (giho == "")
            {
                //처음 한번만

                //문서번호
                giho = "$#jujaetong_dae" + jj;
                //파일이름
                filename1 = "jujaetong" + jj;//파일명

                // The document number uses the "$#jujaetong_dae" prefix, but the template file is
                // the same jujaetong<jj> file that p_jujae_tonghap uses.
                filenameonly = savefilenameonly = "주제통합 지도계획_" + daejujae;//파일명

                //초기화
                progressBar1.Value = 0;
                panel_progress.Visible = true;

                filenameonly = "《 " + filenameonly + " 》양식을 작성하고 있습니다.";
                if (g != null) g.DrawString(filenameonly, this.Font, Brushes.Black, 5, 8);

            }
            //hdb2의 원본디비에서 hdb내 새로운 디비로 복사한다.
            string filename2 = "hdb/" + filename1;
            if (!File.Exists(filename2))
            {
                File.Copy("hdb2/" + filename1, filename2, true);
            }


            List<string> daekey = new List<string>();
            List<string> dae = new List<string>();


            //내용 만들기
            List<string> gubun = new List<string>();
            List<string> giho_nae = new List<string>();

            string edit_subj;
            edit_subj = inicls.IniControl.getIni(".\\smm.ini", "subjindo", "jutong");
            if (edit_subj.Length < 4)
            {
                edit_subj = "0010";
                inicls.IniControl.setIni(".\\smm.ini", "subjindo", "jutong", edit_subj);
            }

            List<string> j_jjnn = new List<string>(); //배열의 대소주제관련 이름

            string gkey = "";
            string gkey_nn = "";

            //총시수
            int chasi_sum = 0;

            //영역별 시수
            Dictionary<string, int> chasidic_sum = new Dictionary<string, int>();



            // This overload of jujaetong_nae takes ano and Connsj, so rows come from the caller's
            // open connection.
            List<string> dbarr1 = f.jujaetong_nae(hakgi, jj, out chasidic_sum, out chasi_sum, ano, Connsj);

            if (jj == "b1")
            {
                j_jjnn.Add("소주제も날짜も과목も단원も내용も차시も쪽수も비고");


                gkey = "소주제^날짜";
                gkey_nn = "소주제";//가장 큰 주제로 정리

                foreach (string bb in dbarr1)
                {
                    string[] arr = bb.Split('も');
                    string[] idic = get_bigonae(arr, edit_subj[1].ToString());
                    daekey.Add("비고");
                    dae.Add(idic[1]);

                    // Layout b1 starts with the sub-theme arr[2], because the main theme goes into
                    // the title pair. Remarks from get_bigonae form the last of its eight columns.
                    j_jjnn.Add(
                        arr[2] + "も" + arr[3] + "も" + arr[4] + "も" + arr[5]
                        + f_wchasi(arr[7], edit_subj[2].ToString()) + "も"
                        + arr[6] + "も" + arr[8] + "も" + arr[9] + "も" + idic[0]
                        );
                }

            }
            else if (jj == "b2")
            {
                j_jjnn.Add("소주제も날짜も과목も재구성전も재구성후も비고");

                gkey = "소주제^날짜";
                gkey_nn = "소주제";//가장 큰 주제로 정리

                foreach (string bb in dbarr1)
                {
                    string[] arr = bb.Split('も');
                    string[] idic = get_bigonae(arr, edit_subj[1].ToString());
                    daekey.Add("비고");
                    dae.Add(idic[1]);
                    // Layout b2 has six columns: arr[2], arr[3], arr[4], arr[11], arr[12] and the
                    // remarks text.
                    j_jjnn.Add(
                        arr[2] + "も" + arr[3] + "も" + arr[4] + "も" + arr[11] + "も" + arr[12] + "も"
                        + idic[0]);
                }

            }


            f.Dispose();


            daekey.Add("○○ 지도계획");
            // The title pair names the main theme; for example, daejujae "X" gives "《 X 》지도계획".
            dae.Add("《 " + daejujae + " 》지도계획");

            daekey.Add("20○○학년도");
            dae.Add(inicls.IniControl.getIni(".\\inis.ini", "ayear", "ayear") + "학년도");

            if (hakgi == "0")//연간
            {
                daekey.Add("○학기");
                dae.Add("");

            }
            else
            {
                daekey.Add("○학기");
                dae.Add(hakgi + "학기");

            }

            daekey.Add("○학년");
            dae.Add(inicls.IniControl.getIni(".\\usd.ini", "login", "ayear") + "학년");
            daekey.Add("○반");
            dae.Add(inicls.IniControl.getIni(".\\usd.ini", "login", "aban") + "반");


            //합계의 내용
            string chasi_sum2 = "▣ " + hakgi + "학기 총 시수: " + chasi_sum.ToString() + "시간 ";
            if (hakgi == "0") chasi_sum2 = "▣ 연간 총 시수: " + chasi_sum.ToString() + "시간 ";
            string chasi_sum3 = "◆ ";

            foreach (KeyValuePair<string, int> entry in chasidic_sum)
            {
                chasi_sum3 += entry.Key + "(" + entry.Value.ToString() + "), ";
            }

            daekey.Add("▣ 합계");
            dae.Add(chasi_sum2 + chasi_sum3.TrimEnd().TrimEnd(','));

            // The learning period comes from the dates recorded for ano. It is empty when there
            // are no rows, which gives "학습시기 []".
            string gisungnale = get_jujaetong_sigi(ano, Connsj);
            daekey.Add("○학습시기");
            dae.Add("학습시기 [" + gisungnale + "]");



            List<string> exdae = new List<string>();
            List<string> exdae_nae = new List<string>();
            // exdae and exdae_nae form an extra key/value pair, "daenn" with jjnn, that only the
            // _jujaetong fill method receives.
            exdae.Add("daenn");
            exdae_nae.Add(jjnn);

            List<string> savename = new List<string>();
            //표 정보
            int edit_line;
            edit_line = 7;
            if (edit_adjmaxnum != -1)
            {
                edit_line = edit_adjmaxnum;
            }
            bool edit_height = true;
            if (edit_filename != "")
            {
                edit_height = edit_adjheight;
            }



            //진행률 표시
            int d_count = j_jjnn.Count - 1;
            progressBar1.Maximum = 10 + d_count + edit_line;
            int plusnum = progressBar1.Maximum - progressBar1.Value;
            proplusvalue = plusnum / progressBar1.Maximum;
            if (edit_filename != "")
            {
                FormSendEvent_max(progressBar1.Maximum);
            }


            //내용 찍기
            make_line_set_field_load_db3m_jujaetong(
                j_jjnn, filename1, "",
                daekey, dae, edit_height, edit_line, gkey, gkey_nn, "4", "",
                null, null, edit_past_clipboard, edit_dell_clipboard, "", true, giho, "",
                gubun, giho_nae, 0, axHwpCtrl1, filenameonly, g, savename,
                true, exdae, exdae_nae
                );
            // g is disposed only after the fill call, which receives it.
            if (g != null)
            {
                g.Dispose();
            }
            if (savefilename != "")
            {
                axHwpCtrl1.SaveAs(savefilename);
            }

            progressBar1.Value = progressBar1.Maximum;
            panel_progress.Visible = false;

            Cursor.Current = Cursors.Default;

        }

        /// <summary>
        /// Opens sj&lt;hakgi&gt;.mdb itself (for example, hakgi "2" opens sj2.mdb) and hands ano to
        /// the connection overload. The arguments are hakgi first, then ano.
        /// </summary>
        private string get_jujaetong_sigi(string hakgi, string ano)
        {
            OleDbConnection aConnection;
            aConnection = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=sj" + hakgi + ".mdb");
            aConnection.Open();
            string giho = get_jujaetong_sigi(ano, aConnection);
            aConnection.Close();
            return giho;
        }

        private string get_jujaetong_sigi(string ano, OleDbConnection Connsj)
        {
            List<string> michaolist = new List<string>(100);

            // OleDb binds '?' placeholders by position, so the name "@ano" plays no part in
            // matching.
            OleDbCommand cmd = new OleDbCommand("Select sgno, mmdd From tongnae Where ano = ?", Connsj);
            cmd.Parameters.AddWithValue("@ano", ano);
            OleDbDataReader rd = cmd.ExecuteReader();
            while (rd.Read())
            {
                // Rows from tongnae and tong_h go into one list, each joined as sgno + 'レ' + mmdd,
                // so sorting orders by sgno first.
                michaolist.Add(rd[0].ToString() + "レ" + rd[1].ToString());
            }
            rd.Close();

            OleDbCommand cmdh = new OleDbCommand("Select sgno, mmdd From tong_h Where ano = ?", Connsj);
            cmdh.Parameters.AddWithValue("@ano", ano);
            rd = cmdh.ExecuteReader();
            while (rd.Read())
            {
                michaolist.Add(rd[0].ToString() + "レ" + rd[1].ToString());
            }
            rd.Close();


            // Sort compares the joined strings as text, so the order follows how sgno reads as
            // text. The mmdd parts of the first and last entries give the range.
            michaolist.Sort();

            if (michaolist.Count == 0)
            {
                return "";
            }
            else if (michaolist.Count == 1)
            {
                // One row gives a single date. Two or more give "first ~ last", for example "3월 2일
                // ~ 4월 10일".
                return get_mmddsigi(michaolist[0].Split('レ')[1]);
            }
            else
            {
                return get_mmddsigi(michaolist[0].Split('レ')[1]) + " ~ " + get_mmddsigi(michaolist[michaolist.Count - 1].Split('レ')[1]);
            }
        }

        /// <summary>
        /// Turns "M.D" text into month/day text; for example, "3.15" becomes "3월 15일". Any parts
        /// after the second are dropped, and text without a dot is returned unchanged.
        /// </summary>
        private string get_mmddsigi(string mmdd)
        {
            string[] arr = mmdd.Split('.');
            if (arr.Length >= 2)
            {
                return arr[0] + "월 " + arr[1] + "일";
            }
            return mmdd;
        }
        #endregion
    }
}
