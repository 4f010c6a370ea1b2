/*
 * Three report builders sit on this part of Form1. p_subj_sisu2 hands everything to p_subj_sisu.
 * The other two follow the same path: look up a template id, file and title, and fall back to
 * defaults when none is found. They then read the semester's week calendar from a
 * g_siilsu_get.Form1 and join each table row's cells with "も". Next they swap the template's ○
 * placeholders, fill the table through make_line_set_field_load_db3m, save when a path is given,
 * and hide the progress panel.
 */
using System.Collections.Generic;
using System.Data.OleDb;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using dravalio.schoolmaster.inicls;

namespace dravalio.schoolmaster.simple_hy
{
    /// <summary>
    /// 짧은 겹쳐 부르기가 감싸는 일꾼들: 시수 책정표(양식 2), 요일별 시수 책정표, 모든 과목 진도표.
    /// </summary>
    public sealed partial class Form1 : Form
    {
        /// <summary>
        /// 교과 및 창의적체험활동 시수 책정표의 둘째 양식(ssi2): 같은 주별 시수를 그 양식이 고른 칸(#$4)과 차례로 찍는다.
        /// </summary>
        public void p_subj_sisu2(string syear, string hakgi, string savefilename, string mmbname, OleDbConnection Conn_smmd, OleDbConnection Conn_y)
        {
            // Every argument is forwarded unchanged, so the output is exactly what p_subj_sisu
            // produces.
            p_subj_sisu(syear, hakgi, savefilename, mmbname, Conn_smmd, Conn_y);
        }

        /// <summary>
        /// 요일별 시수 책정표: 학기의 주마다 달, 주, 기간, 월~토요일의 시수와 주 합계(연간시간표에서 센 것), 끝에 학기 합계.
        /// </summary>
        public void p_yuil_sisu(string syear, string hakgi, string savefilename, string mmbname, OleDbConnection Conn_smmd, OleDbConnection Conn_y)
        {
            Cursor.Current = Cursors.WaitCursor;
            // An empty class name is replaced by the "aban" value in the [login] section of
            // usd.ini.
            if (mmbname == "") mmbname = IniControl.getIni(".\\usd.ini", "login", "aban");
            // Semester "1" becomes index 0 into the per-semester lists; a non-numeric value makes
            // int.Parse throw.
            int h = int.Parse(hakgi) - 1;
            // A progress drawing surface exists only when no edit file is open; otherwise it stays
            // null and is never disposed.
            Graphics g = edit_filename == "" ? panel_progress.CreateGraphics() : null;
            string yid, dbfile, title;
            get_yid_dbfile_name_by_pjj(syear, hakgi, true, g, out yid, out dbfile, out title);
            // With no template found, the defaults below also set savefilenameonly, which later
            // serves as the saved name.
            if (dbfile == "")
            {
                yid = "$#gs_ssiy^" + hakgi;
                dbfile = "ssiy";
                title = savefilenameonly = syear + "학년 " + mmbname + "반 - 요일별 시수 책정표 - " + hakgi + "학기";
            }

            g_siilsu_get.Form1 f = new g_siilsu_get.Form1(1);
            List<string>[] month, week, gigan, weekt;
            f.month_week_gigan_per_hakgi(out month, out week, out gigan, out weekt, Conn_smmd);
            List<string>[] yuil = f.get_yuil_sisu(syear, false, Conn_smmd, Conn_y);
            // The helper form is needed only for the two reads above, so it is disposed before the
            // table is built.
            f.Dispose();

            List<string> rows = new List<string> { "월も주も기간も월요일も화요일も수요일も목요일も금요일も토요일も계" };
            // The loop stops at the shorter of the two lists, but week[h] and gigan[h] are indexed
            // without a check.
            for (int i = 0; i < yuil[h].Count && i < month[h].Count; i++) rows.Add(month[h][i] + "も" + week[h][i] + "も" + gigan[h][i] + "も" + yuil[h][i]);
            // The total row reads per-semester sums from yuil[2]; its two empty cells push the sum
            // past the 주 and 기간 columns.
            rows.Add("계ももも" + yuil[2][h]);

            List<string> olds = new List<string> { "20○○학년도", "○학기", "○학년", "○반" };
            List<string> news = new List<string> { IniControl.getIni(".\\inis.ini", "ayear", "ayear") + "학년도", hakgi + "학기", syear + "학년", mmbname + "반" };
            int downnum = edit_adjmaxnum != -1 ? edit_adjmaxnum : 7;
            // The bar counts 10 steps, one per row after the header, and downnum. For example, 18
            // weeks give 20 rows, so 10 + 19 + 7 = 36.
            progressBar1.Maximum = 10 + rows.Count - 1 + downnum;
            make_line_set_field_load_db3m(rows, dbfile, "", olds, news, edit_filename == "" || edit_adjheight, downnum, "월", "", "", "", null, null, edit_past_clipboard, edit_dell_clipboard, "", false, yid, "", null, null, 1, axHwpCtrl1, title, g, null);
            if (g != null) g.Dispose();
            if (savefilename != "") axHwpCtrl1.SaveAs(savefilename);
            progressBar1.Value = progressBar1.Maximum;
            panel_progress.Visible = false;
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// 한 학기 모든 과목(orid.ini [subj])의 진도를 한 표로: 주마다 달, 주, 기간, 과목마다 그 주의 단원(차시), 비고(그 주의 행사).
        /// nusisu이면 과목 칸에 그 주까지의 누계 시수를 붙이고, sero이면 과목을 줄로 주를 칸으로 세우며, onepage이면 한 쪽에 맞춘다.
        /// </summary>
        public void p_sjjindo_allone(string syear, string hakgi, string savefilename, bool nusisu, bool sero, bool onepage, OleDbConnection Conn_sm, OleDbConnection Conn_sj)
        {
            Cursor.Current = Cursors.WaitCursor;
            int h = int.Parse(hakgi) - 1;
            Graphics g = edit_filename == "" ? panel_progress.CreateGraphics() : null;
            string yid, dbfile, title;
            get_yid_dbfile_name_by_pjj(syear, hakgi, true, g, out yid, out dbfile, out title);
            if (dbfile == "")
            {
                yid = "$#gj_sjallone^" + hakgi;
                dbfile = "sjallone";
                title = savefilenameonly = syear + "학년 교과진도표 - " + hakgi + "학기";
            }

            g_siilsu_get.Form1 f = new g_siilsu_get.Form1(1);
            List<string>[] month, week, gigan, weekt;
            f.month_week_gigan_per_hakgi(out month, out week, out gigan, out weekt, Conn_sm);
            List<string> bigo = f.bigo_week(syear, false, false, false, "", false, false, false, Conn_sm)[h];
            // Empty entries are dropped, so a trailing comma in orid.ini adds no blank subject
            // column.
            List<string> subj = IniControl.getIni(".\\orid.ini", "subj", syear).Split(',').Where(s => s != "").ToList();

            List<List<string>> table = new List<List<string>> { new List<string> { "월", "주", "기간" } };
            table[0].AddRange(subj.Select(s => smhamsu.Class1.convert_tolongname(s)));
            table[0].Add("비고");
            // Running totals start at zero on each call, so they count from the semester's first
            // week.
            int[] nujuk = new int[subj.Count];
            for (int i = 0; i < weekt[h].Count; i++)
            {
                List<string> row = new List<string> { month[h][i], week[h][i], gigan[h][i] };
                for (int s = 0; s < subj.Count; s++)
                {
                    string dan = f.get_week_dan_chasi(subj[s], weekt[h][i], "", syear, Conn_sj);
                    if (nusisu)
                    {
                        // The subject name goes straight into the SQL as the table name. Each
                        // week's row count is added to the total, so weeks of 3 and 2 show "[3]"
                        // and then "[5]".
                        OleDbCommand cmd = new OleDbCommand("Select count(sno) From [" + subj[s] + "] Where aweekt = ?", Conn_sj);
                        cmd.Parameters.AddWithValue("?", weekt[h][i]);
                        nujuk[s] += (int)cmd.ExecuteScalar();
                        dan += "\r\n[" + nujuk[s] + "]";
                    }
                    row.Add(dan);
                }
                // Weeks beyond the end of the event list get an empty 비고 cell.
                row.Add(i < bigo.Count ? bigo[i] : "");
                table.Add(row);
            }
            f.Dispose();
            // The table is transposed, so column c becomes row c. This works because every row has
            // 3 + subj.Count + 1 cells.
            if (sero) table = Enumerable.Range(0, table[0].Count).Select(c => table.Select(r => r[c]).ToList()).ToList();

            List<string> rows = table.Select(r => string.Join("も", r)).ToList();
            List<string> olds = new List<string> { "20○○학년도", "○학기", "○학년" };
            List<string> news = new List<string> { IniControl.getIni(".\\inis.ini", "ayear", "ayear") + "학년도", hakgi + "학기", syear + "학년" };
            int downnum = edit_adjmaxnum != -1 ? edit_adjmaxnum : 7;
            progressBar1.Maximum = 10 + rows.Count - 1 + downnum;
            // In sero layout the "월" key is dropped, since months no longer run down the first
            // column; onepage selects mode 1, otherwise 0.
            make_line_set_field_load_db3m(rows, dbfile, "", olds, news, edit_filename == "" || edit_adjheight, downnum, sero ? "" : "월", "", "", "", null, null, edit_past_clipboard, edit_dell_clipboard, "", false, yid, "", null, null, onepage ? 1 : 0, axHwpCtrl1, title, g, null);
            if (g != null) g.Dispose();
            if (savefilename != "") axHwpCtrl1.SaveAs(savefilename);
            progressBar1.Value = progressBar1.Maximum;
            panel_progress.Visible = false;
            Cursor.Current = Cursors.Default;
        }
    }
}
