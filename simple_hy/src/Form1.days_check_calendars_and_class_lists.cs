using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using dravalio.schoolmaster.inicls;

namespace dravalio.schoolmaster.simple_hy
{
    /// <summary>
    /// 수업일수 및 시수 확인표(xs1, xs2, xs2y, xs3, xs3y), 주요 학사일정(xh0), 행사현황3(vh3), 학사일정표-가로형(xhakg),
    /// 반편성 통계표2(xbpt2)와 반 배치표(xbanp, xbanp1, xjundam_gipil).
    /// </summary>
    public sealed partial class Form1 : Form
    {
        #region 수업일수 및 시수 확인표

        /// <summary>
        /// 한 학기의 수업일수 및 시수 확인표. 설정은 p_sisucheck_all_hak과 같다: printhml.ini [printform] bangex의 1째 자리는
        /// 행사 과목, 2째는 반별 날짜, 3째는 월간행사(monthh); sett.ini [set] bangno는 방학 주를 빼고 st2week와 함께 2학기를 새로 센다.
        /// </summary>
        public void p_sisucheck(string syear, int hakgi, string joung, string savefilename)
        {
            string bangex = IniControl.getIni(".\\printhml.ini", "printform", "bangex") ?? "";
            Func<int, bool> on = k => bangex.Length > k && bangex[k] == '1';
            if (on(3)) monthh = true;
            bool bangno = IniControl.getIni(".\\sett.ini", "set", "bangno") == "1";
            bool st2week = IniControl.getIni(".\\sett.ini", "set", "st2week") == "1";
            p_sisucheck(syear, hakgi, joung, on(2), on(1), pjj_arg_year == "0", false, bangno, bangno || st2week, savefilename);
        }

        /// <summary>
        /// 학기(hakgi)의 수업 주마다 한 줄: 월, 주, 그리고 joung "1"(학교 전체, syear "0")은 월~토의 날과 수업일수, 시수(학년마다 다르면
        /// "1학년,…,6학년"), "2"(syear "0"은 1~6학년, "2y"는 한 학년)는 기간과 학년마다 수업일수, 시수, "3"(한 학년)은 날 아래에 그날 시수와
        /// 수업일수, 시수; 끝에 그 주 행사. 날 칸은 그날의 종류(sm_md_haksa bcolor, 전일행사 "6")로 칠한다(makedb3m_p_sisucheck3).
        /// 끝에 "y"가 붙은 것은 시수를 반의 연간시간표(year_table.mdb)에서 세고, 아니면 요일별 시수(sm_md.mdb yuiltime)로 센다.
        /// 학기 끝에 "n학기 계", 2학기는 "합계"(한 해)도 둔다. monthh이면 월간행사를 넣은 bin/sm_md.mdb를 읽는다.
        /// </summary>
        public void p_sisucheck(string syear, int hakgi, string joung, bool showbanh, bool show_hangsasubj, bool showyear, bool view_banhak, bool except_banghakweek, bool start_2hak1, string savefilename)
        {
            Cursor.Current = Cursors.WaitCursor;
            Graphics g = edit_filename == "" ? panel_progress.CreateGraphics() : null;
            string yid, dbfile, title;
            get_yid_dbfile_name_by_pjj(syear, hakgi.ToString(), true, g, out yid, out dbfile, out title);
            if (dbfile == "") return;
            if (monthh) apply_month_hangsa();
            OleDbConnection Conn = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + (monthh ? "bin/sm_md.mdb" : "sm_md.mdb"));
            Conn.Open();
            OleDbConnection Conny = null;
            if (joung.EndsWith("y"))
            {
                Conny = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=year_table.mdb");
                Conny.Open();
            }

            g_siilsu_get.Form1 v1 = new g_siilsu_get.Form1(1);
            int h = hakgi - 1;
            string[] grades = syear == "0" ? new[] { "1", "2", "3", "4", "5", "6" } : new[] { syear };
            List<string>[][][] ilsu;
            int[][][] ilsu_hap;
            List<string>[][] weeks;
            int[] banghak;
            v1.get_weekilsu_sisu_info(syear, except_banghakweek, showbanh, start_2hak1, view_banhak, out ilsu, out ilsu_hap, out weeks, out banghak, Conn);
            // 요일별 시수(학년마다 주의 "월も…も토も계", [2]는 1학기, 2학기, 한 해의 합계)와 행사는 저마다 주의 차례가 달라 주(pw)로 찾는다.
            List<string>[] all_month, all_week, all_gigan, all_weekt;
            v1.month_week_gigan_per_hakgi(out all_month, out all_week, out all_gigan, out all_weekt, Conn);
            List<string>[][] yuil = grades.Select(gr => v1.get_yuil_sisu(gr, Conny == null, Conn, Conny)).ToArray();
            List<string> bigo = v1.bigo_week(syear, showbanh, show_hangsasubj, showyear, "", showbanh, false, true, Conn)[h];
            List<string> bigo_weeks = v1.getn_month_week_gigan_perhakgi(Conn)[h][1];
            List<string[]>[] mmdd, kinds, naes;
            List<string>[] months, day_weeks;
            v1.haksailjung_g(syear, out mmdd, out kinds, out naes, out months, out day_weeks, Conn);
            Conn.Close();
            if (Conny != null) Conny.Close();

            bool bygrade = joung.StartsWith("2");
            List<string> dbarr = new List<string>();
            dbarr.Add(bygrade ? "월も주も기간も" + string.Join("も", grades.Select(gr => gr + "학년수업일수も" + gr + "학년시수")) + "も행사"
                : "월も주も월요일も화요일も수요일も목요일も금요일も토요일も수업일수も시수も행사");
            List<string> dayhuha = new List<string>();
            Func<IEnumerable<string>, string> same = v => v.Distinct().Count() == 1 ? v.First() : string.Join(",", v);
            // 한 줄: head는 { 월, 주, 기간 }, days는 여섯 날, il과 si는 학년마다 수업일수와 시수, huha는 날의 종류(쉼표로 여섯).
            Action<string[], string[], string[], string[], string, string> add = (head, days, il, si, bigonae, huha) =>
            {
                List<string> cells = new List<string> { head[0], head[1] };
                if (bygrade)
                {
                    cells.Add(head[2]);
                    for (int k = 0; k < grades.Length; k++) cells.AddRange(new[] { il[k], si[k] });
                }
                else
                {
                    cells.AddRange(days);
                    cells.AddRange(new[] { same(il), same(si) });
                }
                cells.Add(bigonae);
                dbarr.Add(string.Join("も", cells));
                dayhuha.Add(bygrade ? ",,,,," : huha);
            };
            string[] nodays = Enumerable.Repeat("", 6).ToArray();
            for (int w = 0; w < weeks[h][1].Count; w++)
            {
                string pw = weeks[h][1][w];
                int k = all_weekt[h].IndexOf(pw);
                string[][] sisu = yuil.Select(y => (k < 0 ? "もももももも0" : y[h][k]).Split('も')).ToArray();
                int x = day_weeks[h].IndexOf(pw);
                string[] day = nodays.Select((e, d) => x < 0 || d >= mmdd[h][x].Length || mmdd[h][x][d] == "" ? "" : mmdd[h][x][d].Split('.')[1]).ToArray();
                if (joung.StartsWith("3")) day = day.Select((d, i) => d == "" ? "" : d + "\r" + sisu[0][i]).ToArray();
                string huha = string.Join(",", nodays.Select((e, d) => x < 0 || d >= kinds[h][x].Length ? "" : kinds[h][x][d]));
                int b = bigo_weeks.IndexOf(pw);
                add(new[] { weeks[h][0][w], pw, weeks[h][2][w] }, day, ilsu[h][0].Select(l => l[w]).ToArray(), sisu.Select(s => s[6]).ToArray(), b < 0 ? "" : bigo[b], huha);
            }
            foreach (int t in h == 0 ? new[] { 0 } : new[] { 1, 2 })
            {
                add(new[] { t == 2 ? "합계" : (t + 1) + "학기 계", "", "" }, nodays, ilsu_hap[t][0].Select(n => n.ToString()).ToArray(), yuil.Select(y => y[2][t].Split('も')[6]).ToArray(), "", ",,,,,");
            }

            List<string> olds = new List<string> { "20○○학년도", "○학기", "○학년" };
            List<string> news = new List<string> { IniControl.getIni(".\\inis.ini", "ayear", "ayear") + "학년도", hakgi + "학기", syear == "0" ? "" : syear + "학년" };
            bool adj_height;
            int num = get_print_adjust(dbarr.Count - 1, out adj_height);
            open_file_pre(dbfile, axHwpCtrl1);
            set_printhml_font(true, false, true, false, axHwpCtrl1);
            makedb3m_p_sisucheck3(dbarr, dbfile, "", olds, news, adj_height, num, "", "", "", "", null, null, edit_past_clipboard, edit_dell_clipboard, "", false, yid, "", null, null, 0, axHwpCtrl1, dayhuha, hakgi, title, g);
            v1.Dispose();
            end_print(null, savefilename);
        }

        #endregion

        #region 학사일정, 행사

        /// <summary>
        /// 주요 학사일정(xh0): 양식의 항목 글(get_juhaksailjung의 "$입학mdy", "$여방1mdy", "$여방du" …)을 입학일, 2학기 시작일, 방학의
        /// 처음과 끝 날과 일수, 졸업일, 종업일, 공휴일과 재량휴업일(목록과 일수)로 바꾼다. "20○○"는 학년도, "○학년"은 syear("0"은 없음).
        /// </summary>
        public void p_hs_jhaksa(string syear, string savefilename)
        {
            Cursor.Current = Cursors.WaitCursor;
            string yid, dbfile, title;
            get_yid_dbfile_name_by_pjj(syear, "", true, null, out yid, out dbfile, out title);
            if (dbfile == "") return;
            OleDbConnection Conn = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=sm_md.mdb");
            Conn.Open();
            g_siilsu_get.Form1 v1 = new g_siilsu_get.Form1(1);
            string[][] items = v1.get_juhaksailjung(Conn);
            Conn.Close();
            v1.Dispose();

            open_file_pre(dbfile, axHwpCtrl1);
            set_printhml_font(true, false, true, false, axHwpCtrl1);
            dell_titelcell();
            List<string> olds = new List<string>(items[0]) { "20○○", "○학년" };
            List<string> news = new List<string>(items[1]) { IniControl.getIni(".\\inis.ini", "ayear", "ayear"), syear == "0" ? "" : syear + "학년" };
            replaceall_string(olds, news, axHwpCtrl1);
            finish_filled(yid, "", axHwpCtrl1);
            end_print(null, savefilename);
        }

        /// <summary>
        /// 행사현황3(vh3): 한 학년(syear)의 학기(hakgi, 0은 한 해) 행사(교시 수업 중 행사, 전일행사, 월간행사)를 날짜 차례로, 한 줄에
        /// 월, 날짜(요일), 행사명, 교시마다 그 교시의 과목. 전일행사와 월간행사는 교시 칸을 합쳐 칠한다(makedb_hangsa2, 행사현황2와 같다).
        /// 끝에 그 학년 행사의 과목별 시수($$1n)와 반별로 날짜가 다른 행사를 둔다.
        /// </summary>
        public void p_hangsa3_allyear(string savefilename, string syear, int hakgi)
        {
            Cursor.Current = Cursors.WaitCursor;
            Graphics g = edit_filename == "" ? panel_progress.CreateGraphics() : null;
            string yid, dbfile, title;
            get_yid_dbfile_name_by_pjj(syear, hakgi.ToString(), true, g, out yid, out dbfile, out title);
            if (yid == "" || dbfile == "") return;
            string db = "sm_md.mdb";
            if (IniControl.getIni(".\\printhml.ini", "printform", "monh1") == "1")
            {
                apply_month_hangsa();
                db = "bin/sm_md.mdb";
            }
            OleDbConnection Conn = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + db);
            Conn.Open();
            g_siilsu_get.Form1 v1 = new g_siilsu_get.Form1(1);
            Dictionary<string, string> hangsa1, hangsa2;
            string[][] subj_all;
            List<string> subj;
            v1.get_hangsa_info(syear, hakgi, out hangsa1, out hangsa2, out subj_all, out subj, Conn);
            int gysi = Math.Max(6, v1.max_gysi_hangsa("0", Conn));
            string banh_nae = v1.get_banh_nae2(syear, Conn);
            Conn.Close();
            int gi = v1.get_hakidx(syear);
            v1.Dispose();

            List<string> dbarr = new List<string> { "월も날짜も행사명も" + string.Join("も", Enumerable.Range(0, gysi).Select(p => syear + p)) };
            foreach (KeyValuePair<string, string> kv in hangsa1.Concat(hangsa2))
            {
                // 열쇠는 huno, 행사명, 날짜, 요일, 주를 'レ'로, 값은 여섯 학년의 교시별 과목(conv_chasi_arrange)을 'レ'로 이은 것.
                string[] key = kv.Key.Split('レ');
                string hv = kv.Value.Split('レ')[gi];
                IEnumerable<string> cells = hv == "0" ? Enumerable.Repeat("0", gysi)
                    : hv == "6" || hv == "11" ? new[] { hv }.Concat(Enumerable.Repeat("", gysi - 1))
                    : hv.Split(',').Take(gysi).Select(fix_0_mu);
                dbarr.Add(key[2].Split('.')[0] + "も" + key[2] + "(" + key[3] + ")も" + key[1] + "も" + string.Join("も", cells));
            }

            List<string> olds = new List<string> { "○학기", "○학년" };
            List<string> news = new List<string> { hakgi == 0 ? "" : hakgi + "학기", syear + "학년" };
            bool adj_height;
            int num = get_print_adjust(dbarr.Count - 1, out adj_height);
            title_oneline = true;
            makedb_hangsa2(dbarr, dbfile, "", olds, news, adj_height, num, "월", "월", "1", "", null, null, edit_past_clipboard, edit_dell_clipboard, "", false, yid, "", null, null, 0, axHwpCtrl1, banh_nae, title, g, gysi);
            if (subj.Count > 0)
            {
                axHwpCtrl1.PutFieldText(string.Join("\u0002", subj.Select((s, j) => "$$1" + j)), string.Join("\u0002", subj.Select(fix_0_mu)));
            }
            // 교시 머리 칸의 누름틀 이름은 채울 때만 쓴다.
            foreach (string f in new[] { "##10" }.Concat(Enumerable.Range(2, gysi - 1).Select(n => "##1_" + n)))
            {
                axHwpCtrl1.RenameField(f, "");
            }
            end_print(g, savefilename);
        }

        /// <summary>
        /// 학사일정표-가로형(xhakg): 학기의 주마다 한 줄에 월, 주, 요일(월~금, printhml.ini [set] hakg_toyuil이면 토요일까지)마다 날과
        /// 그날 행사(haksailjung_g). 날 칸은 세로형처럼 그날의 종류로 칠한다. hakgi "0"은 두 학기를 하나로 합친다.
        /// 월간행사를 넣은 학사일정을 쓰고, gg이면 그것(bin/sm_md.mdb)을 읽는다(p_haksa_s와 같다).
        /// </summary>
        public void p_haksa_g(string syear, string hakgi, bool gg, string savefilename)
        {
            apply_month_hangsa();
            string hap_dir = hakgi == "0" ? make_hap_dir() : "";
            if (hakgi == "0" && hap_dir == "") return;
            OleDbConnection Conn = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + (gg ? "bin/sm_md.mdb" : "sm_md.mdb"));
            Conn.Open();
            foreach (string h in hakgi == "0" ? new[] { "1", "2" } : new[] { hakgi })
            {
                p_haksa_g(syear, h, hap_dir == "" ? savefilename : hap_dir + "/" + h, Conn);
            }
            Conn.Close();
            if (hap_dir != "") hapchigi_hfile(hap_dir, savefilename, "", true, false, true);
        }

        private void p_haksa_g(string syear, string hakgi, string savefilename, OleDbConnection Connsmmd)
        {
            Cursor.Current = Cursors.WaitCursor;
            int h = int.Parse(hakgi) - 1;
            Graphics g = edit_filename == "" ? panel_progress.CreateGraphics() : null;
            string yid, dbfile, title;
            get_yid_dbfile_name_by_pjj(syear, hakgi, true, g, out yid, out dbfile, out title);
            if (dbfile == "") return;
            g_siilsu_get.Form1 v1 = new g_siilsu_get.Form1(1);
            List<string[]>[] mmdd, kinds, naes;
            List<string>[] months, weeks;
            v1.haksailjung_g(syear, out mmdd, out kinds, out naes, out months, out weeks, Connsmmd);
            List<string> tonggae = v1.get_tonggae(Connsmmd);
            v1.Dispose();

            int ndays = mmdd[h].Count > 0 ? mmdd[h][0].Length : 5;
            IEnumerable<int> days = Enumerable.Range(0, ndays);
            List<string> dbarr = new List<string> { "월も주も" + string.Join("も", days.Select(d => "날" + (d + 1) + "も내" + (d + 1))) };
            // 칸마다의 종류: 첫 줄은 머리, 월과 주 칸은 비운다.
            List<string> daykinds = new List<string> { dbarr[0] };
            for (int w = 0; w < weeks[h].Count; w++)
            {
                dbarr.Add(months[h][w] + "も" + weeks[h][w] + "も" + string.Join("も", days.Select(d => mmdd[h][w][d] + "も" + naes[h][w][d])));
                daykinds.Add("もも" + string.Join("も", days.Select(d => kinds[h][w][d] + "も" + kinds[h][w][d])));
            }

            List<string> olds = new List<string> { "20○○학년도", "○학기", "○학년", "○반", "▣ 합계" };
            List<string> news = new List<string> { IniControl.getIni(".\\inis.ini", "ayear", "ayear") + "학년도", hakgi + "학기",
                IniControl.getIni(".\\usd.ini", "login", "ayear") + "학년", IniControl.getIni(".\\usd.ini", "login", "aban") + "반",
                hakgi == "1" ? "◈1학기 수업일수: " + tonggae[0] + "일  ◈여름방학: " + tonggae[3]
                    : "◈2학기 수업일수: " + tonggae[1] + "일  ◈연간 수업일수: " + tonggae[2] + "일  ◈겨울방학: " + tonggae[4] };
            bool adj_height;
            int num = get_print_adjust(dbarr.Count - 1, out adj_height);
            make_line_set_field_load_db3m_haksa_s(dbarr, dbfile, "", olds, news, adj_height, num, "월", "", "1", "", null, null, edit_past_clipboard, edit_dell_clipboard, "", true, yid, "", null, null, 1, axHwpCtrl1, title, g, daykinds);
            end_print(g, savefilename);
        }

        #endregion

        #region 반편성(gipil.mdb ban)

        /// <summary>
        /// 반편성 통계표2(xbpt2): 진급반마다 이전반별로 온 학생의 남, 여, 계와 끝에 합계. 진급반 칸은 합친다.
        /// </summary>
        public void p_banp_tonggae2(string savefilename)
        {
            List<string[]> ban = load_gipil_ban();
            List<string> dbarr = new List<string> { "진급반も이전반も남も여も계" };
            foreach (IGrouping<string, string[]> gr in ban.GroupBy(r => r[5] + "も" + r[0]).OrderBy(gr => fix_num_two(gr.First()[5]) + fix_num_two(gr.First()[0])))
            {
                dbarr.Add(gr.Key + "も" + gr.Count(r => r[3] == "남") + "も" + gr.Count(r => r[3] == "여") + "も" + gr.Count());
            }
            if (ban.Count > 0)
            {
                dbarr.Add("합계もも" + ban.Count(r => r[3] == "남") + "も" + ban.Count(r => r[3] == "여") + "も" + ban.Count);
            }
            print_banp(dbarr, "진급반", savefilename);
        }

        /// <summary>
        /// 선택제 반배치표(xbanp): 진급반마다 그 반에 배정된 학생을 이름 차례로.
        /// </summary>
        public void p_banp(string savefilename)
        {
            p_banp_list(5, "", savefilename);
        }

        /// <summary>
        /// 전체통합 반배치표(xbanp1): 모든 학생을 이전반, 번호 차례로 하나의 표에, 저마다 배정된 진급반과 함께.
        /// </summary>
        public void p_banp1(string savefilename)
        {
            p_banp_list(0, "", savefilename);
        }

        /// <summary>
        /// 전담 교사의 반배치표(xjundam_gipil): arg1의 진급반들(쉼표로, ""이면 모두)마다 그 반에 배정된 학생을 이름 차례로.
        /// </summary>
        public void make_hwp_jundam_gipil(string arg1, string savefilename)
        {
            p_banp_list(5, arg1, savefilename);
        }

        /// <summary>
        /// 반 배치표: 학생을 bycol(5 진급반, 0 이전반)의 반마다 한 줄씩, 반, 번호, 이름, 성별, 석차, 다른 반(진급반이면 이전반), 비고.
        /// 진급반은 이름 차례로 새 번호 1, 2, …를, 이전반은 본래 번호 차례와 번호를 쓴다. onlyban이 ""이 아니면 그 반들만. 반 칸은 합친다.
        /// </summary>
        private void p_banp_list(int bycol, string onlyban, string savefilename)
        {
            List<string> only = onlyban.Split(',').Where(s => s != "").ToList();
            List<string> dbarr = new List<string> { "반も번호も이름も성별も석차も배정반も비고" };
            foreach (IGrouping<string, string[]> gr in load_gipil_ban().Where(r => only.Count == 0 || only.Contains(r[bycol])).GroupBy(r => r[bycol]).OrderBy(gr => fix_num_two(gr.Key)))
            {
                int no = 0;
                foreach (string[] r in bycol == 5 ? gr.OrderBy(r => r[2]) : gr.OrderBy(r => fix_num_two(r[1])))
                {
                    no++;
                    dbarr.Add(string.Join("も", gr.Key, bycol == 5 ? no.ToString() : r[1], r[2], r[3], r[4], r[5 - bycol], r[6]));
                }
            }
            print_banp(dbarr, "반", savefilename);
        }

        /// <summary>
        /// gipil.mdb ban의 학생마다 { 이전반, 번호, 이름, 성별, 석차, 진급반, 비고 }.
        /// </summary>
        private List<string[]> load_gipil_ban()
        {
            List<string[]> rows = new List<string[]>();
            OleDbConnection Conn = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=gipil.mdb");
            Conn.Open();
            OleDbDataReader dr = new OleDbCommand("Select bnow, bno, bname, bsex, bsuk, bpre, bbigo From ban", Conn).ExecuteReader();
            while (dr.Read()) rows.Add(Enumerable.Range(0, 7).Select(i => dr[i].ToString()).ToArray());
            dr.Close();
            Conn.Close();
            return rows;
        }

        /// <summary>
        /// 반편성 양식을 채운다: 대문의 "20○○학년도 ○학년"은 올해, "2○○○학년도 ○학년"은 다음 해와 그 학년(usd.ini [login] ayear + 1).
        /// </summary>
        private void print_banp(List<string> dbarr, string hap_colume, string savefilename)
        {
            Cursor.Current = Cursors.WaitCursor;
            string year = IniControl.getIni(".\\usd.ini", "login", "ayear");
            Graphics g = edit_filename == "" ? panel_progress.CreateGraphics() : null;
            string yid, dbfile, title;
            get_yid_dbfile_name_by_pjj(year, "", true, g, out yid, out dbfile, out title);
            if (dbfile == "") return;
            int ayear = int.Parse(IniControl.getIni(".\\inis.ini", "ayear", "ayear"));
            int grade;
            int.TryParse(year, out grade);
            List<string> olds = new List<string> { "20○○학년도 ○학년", "2○○○학년도 ○학년" };
            List<string> news = new List<string> { ayear + "학년도 " + year + "학년", (ayear + 1) + "학년도 " + (grade + 1) + "학년" };
            bool adj_height;
            int num = get_print_adjust(dbarr.Count - 1, out adj_height);
            make_line_set_field_load_db3m(dbarr, dbfile, "", olds, news, adj_height, num, hap_colume, "", "", "", null, null, edit_past_clipboard, edit_dell_clipboard, "", false, yid, "", null, null, 0, axHwpCtrl1, title, g, null);
            end_print(g, savefilename);
        }

        #endregion

        #region 진행과 마무리

        /// <summary>
        /// 줄 수(rows)만큼 진행 막대를 잡고(편집 파일로 만들 때는 부른 쪽에 알린다) 줄 높이 맞춤 횟수(edit_adjmaxnum, 없으면 7)를 준다.
        /// adj_height는 줄 높이를 맞출지(편집 파일로 만들 때는 edit_adjheight).
        /// </summary>
        private int get_print_adjust(int rows, out bool adj_height)
        {
            int num = edit_adjmaxnum != -1 ? edit_adjmaxnum : 7;
            adj_height = edit_filename == "" || edit_adjheight;
            progressBar1.Maximum = 10 + rows + num;
            proplusvalue = (progressBar1.Maximum - progressBar1.Value) / progressBar1.Maximum;
            if (edit_filename != "") FormSendEvent_max(progressBar1.Maximum);
            return num;
        }

        /// <summary>
        /// 다 채운 뒤: 진행 칸의 그림을 치우고, savefilename이 있으면 저장하고, 진행 막대를 닫는다.
        /// </summary>
        private void end_print(Graphics g, string savefilename)
        {
            if (g != null) g.Dispose();
            if (savefilename != "") axHwpCtrl1.SaveAs(savefilename);
            progressBar1.Value = progressBar1.Maximum;
            panel_progress.Visible = false;
            Cursor.Current = Cursors.Default;
        }

        #endregion
    }
}
