using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using dravalio.schoolmaster.inicls;

namespace dravalio.schoolmaster.simple_hy
{
    /// <summary>
    /// 시간표와 시수의 양식들: 연간시간표(주별, 날짜별, 전담, 모든 반), 기초시간표, 전담·특별실 시간표, 시수 누계표, 요일별·전담 시수 책정표,
    /// 교육과정 시수 편제표, 연간 교과 시수, 월별 수업일수, 단축수업 현황.
    /// </summary>
    public sealed partial class Form1 : Form
    {
        /// <summary>
        /// 표를 채우는 일(양식 파일, 대문에서 바꿀 글과 바꿀 글, 높이 맞춤, 맞춤 횟수, 문서번호, 제목, 진행 칸).
        /// </summary>
        private delegate bool table_filler(List<string> rows, string file, List<string> olds, List<string> news, bool adjust, int downnum, string yid, string name, Graphics g);

        /// <summary>
        /// p_year_table_selectban_t가 반마다 찍을 양식: ""은 날짜별 연간시간표, "ytime"은 주별 연간시간표, "btime"은 기초시간표.
        /// </summary>
        private string selectban_print = "";

        #region 표 하나짜리 양식

        /// <summary>
        /// 양식 코드(pjj)의 양식(이름표에 없으면 hdb2의 dbfile, 제목 title)을 열어 rows(첫 줄은 머리, 칸은 'も')로 표를 채우고, 대문의
        /// 20○○학년도, ○학기, ○학년, ○반을 바꾸어(""이나 "0"이면 지운다) savefilename에 저장한다. hap_colume은 같은 글이 이어지면
        /// 합칠 칸이고, fill이 null이 아니면 그것이 표를 채운다.
        /// </summary>
        private void print_rows(List<string> rows, string syear, string hakgi, string mmbname, string dbfile, string title, string hap_colume, table_filler fill, string savefilename)
        {
            Cursor.Current = Cursors.WaitCursor;
            string yid, file, name;
            Graphics g = open_sj_yangsic(syear, hakgi, dbfile, title, out yid, out file, out name);
            string[] olds = { "20○○학년도", "○학기", "○학년", "○반" };
            string[] vals = { IniControl.getIni(".\\inis.ini", "ayear", "ayear"), hakgi, syear, mmbname };
            List<string> news = vals.Select((v, i) => v == "" || v == "0" ? "" : v + olds[i].TrimStart('2', '0', '○')).ToList();
            int downnum = edit_adjmaxnum == -1 ? 7 : edit_adjmaxnum;
            progressBar1.Maximum = 10 + rows.Count - 1 + downnum;
            if (fill == null) fill = (r, f, o, n, adjust, down, id, nm, gr) => make_line_set_field_load_db3m(r, f, "", o, n, adjust, down, hap_colume, "", "", "", null, null, edit_past_clipboard, edit_dell_clipboard, "", false, id, "", null, null, 1, axHwpCtrl1, nm, gr, null, true);
            fill(rows, file, olds.ToList(), news, edit_filename == "" || edit_adjheight, downnum, yid, name, g);
            end_sj_print(g, savefilename);
        }

        /// <summary>
        /// dbdir(""이거나 '/'로 끝난다)의 sm_md.mdb와 year_table.mdb를 열어 one(학기, 저장할 파일, sm_md 연결, year_table 연결)을
        /// 부른다. 학기 "0"은 두 학기를 합치기 폴더에 하나씩 만들어 savefilename에 합친다(합친 문서의 이름은 title).
        /// </summary>
        private void print_hakgi(string hakgi, string dbdir, string title, string savefilename, Action<string, string, OleDbConnection, OleDbConnection> one)
        {
            string dir = hakgi == "0" ? make_hap_dir() : savefilename;
            if (dir == "" && hakgi == "0") return;
            OleDbConnection[] conns = { new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + dbdir + "sm_md.mdb"), new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + dbdir + "year_table.mdb") };
            foreach (OleDbConnection c in conns) c.Open();
            foreach (string h in hakgi == "0" ? new[] { "1", "2" } : new[] { hakgi }) one(h, hakgi == "0" ? dir + "/" + h : dir, conns[0], conns[1]);
            foreach (OleDbConnection c in conns) c.Close();
            if (hakgi != "0") return;
            savefilenameonly_more = title;
            hapchigi_hfile(dir, savefilename, "", true, false, true);
        }

        #endregion

        #region 시간표

        /// <summary>
        /// 연간시간표(xt1): 주마다 요일·교시의 과목(p_year_table, 학기 "0"은 두 학기를 합친다). 연간시간표에 배정된 교시가 하나도 없으면
        /// 알리고 false를 돌려준다(양식 창을 닫는다).
        /// </summary>
        public bool p_year_time(string syear, string hakgi, string savefilename)
        {
            OleDbConnection Conn_y = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=year_table.mdb");
            Conn_y.Open();
            int slots = (int)new OleDbCommand("Select count(ano) From year_table", Conn_y).ExecuteScalar();
            Conn_y.Close();
            if (slots == 0)
            {
                show_popup_message("연간시간표가 작성되지 않아서 출력할 수 없습니다.", kjuclass.Form1.image_selection.경고);
                return false;
            }
            if (hakgi == "0") p_year_table_12hak(syear, savefilename);
            else p_year_table(syear, hakgi, savefilename);
            return true;
        }

        /// <summary>
        /// 모든 반의 기초시간표(xbtimetall): 반마다 클라우드에서 받은 자료로 기초시간표를 찍어 합친다. 반 자료를 받지 못하면 false(양식 창을 닫는다).
        /// </summary>
        public bool print_year_time_table(string syear, string hakgi, string savefilename)
        {
            selectban_print = "btime";
            return p_year_table_selectban_t(syear, hakgi, "", savefilename);
        }

        /// <summary>
        /// 모든 반의 주별 연간시간표(ytimeall, subj_only가 ""이 아니면 그 과목만): 반마다 클라우드에서 받은 자료로 찍어 합친다.
        /// </summary>
        public void p_year_table_selectban(string syear, string hakgi, string subj_only, string savefilename)
        {
            selectban_print = "ytime";
            p_year_table_selectban_t(syear, hakgi, subj_only, savefilename);
        }

        /// <summary>
        /// 동학년 연간시간표(ytimed): 그 학년 모든 반의 주별 연간시간표.
        /// </summary>
        public void p_dong_year_table(string syear, string hakgi, string savefilename)
        {
            p_year_table_selectban(syear, hakgi, "", savefilename);
        }

        /// <summary>
        /// 날짜별 연간시간표(ytime_dt, 학기 "0"은 두 학기를 합친다).
        /// </summary>
        public void p_year_table_t(string syear, string hakgi, string savefilename)
        {
            print_hakgi(hakgi, "", "날짜별_연간시간표", savefilename, (h, file, Conn_smmd, Conn_y) => p_year_table_t(syear, h, file, "", "", Conn_smmd, Conn_y));
        }

        /// <summary>
        /// 날짜별 연간시간표: 학기의 수업하는 날마다 날짜(요일), 교시마다 과목(subj_only가 ""이 아니면 그 과목만), 그날 이 학년의
        /// 행사(비고). 모든 반을 찍는 중이면(selectban_print) 그 양식을 찍는다.
        /// </summary>
        public void p_year_table_t(string syear, string hakgi, string savefilename, string mmbname, string subj_only, OleDbConnection Conn_smmd, OleDbConnection Conn_y)
        {
            if (selectban_print == "ytime") p_year_table(syear, hakgi, savefilename, mmbname, Conn_smmd, Conn_y, subj_only);
            if (selectban_print == "btime") p_btime(syear, hakgi, savefilename, mmbname, Conn_y);
            if (selectban_print != "") return;
            if (mmbname == "") mmbname = IniControl.getIni(".\\usd.ini", "login", "aban");
            int maxperiod = Math.Max(6, new g_siilsu_get.Form1(1).max_gysi_yeartable(hakgi, Conn_y));

            Dictionary<string, string> hangsa = new Dictionary<string, string>();
            OleDbDataReader dr = new OleDbCommand("Select shmd, nayoung From huhangsa Where y" + syear + " = '1' order by huno", Conn_smmd).ExecuteReader();
            while (dr.Read()) hangsa[dr[0].ToString()] = (hangsa.ContainsKey(dr[0].ToString()) ? hangsa[dr[0].ToString()] + "\r\n" : "") + dr[1];
            dr.Close();

            OleDbCommand cmd = new OleDbCommand("Select adate, aday, achasi, asubj From year_table Where ano " + (hakgi == "2" ? ">=" : "<") + " ? and ailsu not in ('8', '9', '11', '19') order by ano", Conn_y);
            cmd.Parameters.AddWithValue("?", new OleDbCommand("Select st2 From time_table Where u1 = '2' ", Conn_y).ExecuteScalar());
            dr = cmd.ExecuteReader();
            List<string[]> days = new List<string[]>();
            while (dr.Read())
            {
                if (days.Count == 0 || days[days.Count - 1][0] != dr[0].ToString()) days.Add(new[] { dr[0].ToString(), dr[1].ToString() }.Concat(Enumerable.Repeat("", maxperiod)).ToArray());
                int p;
                string subj = dr[3].ToString();
                if (int.TryParse(dr[2].ToString(), out p) && p < maxperiod && (subj_only == "" || subj.Split('レ').Contains(subj_only))) days[days.Count - 1][p + 2] = subj;
            }
            dr.Close();

            List<string> rows = new List<string> { "날짜も" + string.Join("も", Enumerable.Range(1, maxperiod).Select(p => p + "교시")) + "も비고" };
            rows.AddRange(days.Select(d => d[0] + "(" + d[1] + ")も" + string.Join("も", d.Skip(2)) + "も" + (hangsa.ContainsKey(d[0]) ? hangsa[d[0]] : "")));
            print_rows(rows, syear, hakgi, mmbname, "ytime_dt", syear + "학년 " + mmbname + "반 - 날짜별 연간시간표 - " + hakgi + "학기", "", null, savefilename);
        }

        /// <summary>
        /// 전담 교사의 연간시간표(ytime_jds5), 두 학기를 합친 것: 주마다 주, 기간, 월~금요일의 교시마다 맡은 반(subj가 ""이 아니면
        /// 그 반-과목만), 토요일 수업, 비고(그 주의 행사). dbdir은 자료 파일들의 폴더(""이거나 '/'로 끝난다).
        /// </summary>
        public void p_year_table_jdnew_12hak(string savefilename, string subj, string dbdir)
        {
            print_hakgi("0", dbdir, "전담_연간시간표", savefilename, (h, file, Conn_smmd, Conn_y) =>
            {
                List<string> month, week, gigan, saturday;
                List<int> sisu1, sisu2, hsisu1, hsisu2;
                string hangsanae;
                int maxgysi;
                List<string>[] weeks = new g_siilsu_get.Form1(1).yeartime_per_week_jd_new(int.Parse(h), out month, out week, out gigan, out hangsanae, out maxgysi, out sisu1, out sisu2, out hsisu1, out hsisu2, out saturday, subj, Conn_smmd, Conn_y);
                if (weeks[0].Count != week.Count || weeks[2].Count != week.Count)
                {
                    show_popup_message("주별 데이터 수가 일치하지 않아서 연간시간표 한글 편환 작업을 진행할 수가 없습니다.", kjuclass.Form1.image_selection.Error);
                    return;
                }
                List<string> rows = new List<string> { "주も기간も" + string.Join("も", "월화수목금".SelectMany(d => Enumerable.Range(0, maxgysi).Select(p => d + p.ToString()))) + "も토요일も비고" };
                for (int i = 0; i < week.Count; i++) rows.Add(week[i] + "も" + gigan[i] + "も" + weeks[0][i] + "も" + saturday[i] + "も" + weeks[2][i]);
                print_rows(rows, "", h, "", "ytime_jds5", "전담 연간시간표 - " + h + "학기", "", null, file);
            });
        }

        /// <summary>
        /// 기초시간표(xbtime, 학기 "0"은 두 학기를 합친다).
        /// </summary>
        public void p_btime(string syear, string hakgi, string savefilename)
        {
            print_hakgi(hakgi, "", "기초시간표", savefilename, (h, file, Conn_smmd, Conn_y) => p_btime(syear, h, file, "", Conn_y));
        }

        /// <summary>
        /// 한 반의 기초시간표: 학기(time_table u1)의 a0~f9(월~토, 1~10교시) 칸의 과목을 교시마다 한 줄로.
        /// </summary>
        private void p_btime(string syear, string hakgi, string savefilename, string mmbname, OleDbConnection Conn_y)
        {
            if (mmbname == "") mmbname = IniControl.getIni(".\\usd.ini", "login", "aban");
            string[][] cells = Enumerable.Range(0, 6).Select(d => Enumerable.Repeat("", 10).ToArray()).ToArray();
            OleDbCommand cmd = new OleDbCommand("Select " + string.Join(", ", "abcdef".SelectMany(d => Enumerable.Range(0, 10).Select(p => d.ToString() + p))) + " From time_table Where u1 = ?", Conn_y);
            cmd.Parameters.AddWithValue("?", hakgi);
            OleDbDataReader dr = cmd.ExecuteReader();
            if (dr.Read())
            {
                for (int i = 0; i < 60; i++)
                {
                    string longname = smhamsu.Class1.convert_tolongname(dr[i].ToString());
                    cells[i / 10][i % 10] = longname == "" ? dr[i].ToString() : longname;
                }
            }
            dr.Close();
            print_btimetj(syear + "학년 " + mmbname + "반 기초시간표(" + hakgi + "학기)", btime_grid(cells), savefilename);
        }

        /// <summary>
        /// 요일(월~토)마다 교시 칸의 글(cells[요일][교시])을 시간표의 줄로: 머리 "시간も월요일…", 교시마다 "n교시も…". 토요일 칸은
        /// 토요일에 글이 있을 때만, 교시는 6교시까지와 그 뒤로 글이 있는 마지막 교시까지.
        /// </summary>
        private List<string> btime_grid(string[][] cells)
        {
            int days = cells[5].Any(c => c != "") ? 6 : 5;
            int periods = Math.Max(6, Enumerable.Range(0, cells[0].Length).LastOrDefault(p => cells.Any(d => d[p] != "")) + 1);
            List<string> rows = new List<string> { "시간も" + string.Join("も", "월화수목금토".Take(days).Select(d => d + "요일")) };
            for (int p = 0; p < periods; p++) rows.Add(p + 1 + "교시も" + string.Join("も", cells.Take(days).Select(d => d[p])));
            return rows;
        }

        /// <summary>
        /// 관리자의 배정표(파일 tukbulsil, 없으면 클라우드)의 배정마다 { 요일, 교시, 이름, 학년, 반, 과목 }. 앞 부분은 특별실
        /// ("특별실ヲ요일_교시_학년_반レ…", 과목은 ""), 뒷 부분은 전담 교사("교사ヲ요일_교시_학년_반_과목レ…")이다. 배정표가 없으면 null.
        /// </summary>
        private List<string[]> tukbulsil_slots()
        {
            string all = get_fromfile("tukbulsil", Encoding.Unicode);
            if (all == "") all = new tukbulsil.Form1(1).load_tukbulsil_webdb();
            string[] parts = all.Split('ム');
            if (parts.Length < 2) return null;
            List<string[]> slots = new List<string[]>();
            for (int k = 0; k < 2; k++)
            {
                foreach (string[] item in parts[k].Split('コ').Select(x => x.Split('ヲ')).Where(x => x.Length >= 3))
                {
                    foreach (string[] s in item[1].Split('レ').Select(x => x.Split('_')).Where(x => x.Length >= 4 + k)) slots.Add(new[] { s[0], s[1], item[0], s[2], s[3], k == 1 ? s[4] : "" });
                }
            }
            return slots;
        }

        /// <summary>
        /// 전담 및 특별실 시간표2(xbtimetj2): 배정표의 모든 배정을 한 시간표에, 칸마다 "교사(학년-반-과목)", "특별실(학년-반)".
        /// </summary>
        public void print_jttime(string savefilename)
        {
            List<string[]> slots = tukbulsil_slots();
            if (slots == null) return;
            string[][] cells = Enumerable.Range(0, 6).Select(d => Enumerable.Repeat("", 8).ToArray()).ToArray();
            foreach (string[] s in slots)
            {
                int d = yuil_index_mon(s[0]), p = int.Parse(s[1]) - 1;
                cells[d][p] += (cells[d][p] == "" ? "" : "\r\n") + (s[5] == "" ? get_tukbulsilname(s[2], s[3], s[4]) : get_jundamname(s[2], s[3], s[4], s[5]));
            }
            Savefilename_come = Text = "전담 및 특별실 배정 현황";
            print_btimetj(Text, btime_grid(cells), savefilename);
        }

        /// <summary>
        /// 전담 시간 현황(btimetj3): 배정표의 전담 교사마다 한 줄, 요일마다 그날 맡은 교시("n교시 학년-반(과목)"), 끝에 주당 시수.
        /// </summary>
        public void print_jundam_time_hyunghang(string savefilename)
        {
            List<string[]> slots = tukbulsil_slots();
            if (slots == null) return;
            List<string> rows = new List<string> { "전담も" + string.Join("も", "월화수목금토".Select(d => d + "요일")) + "も계" };
            foreach (IGrouping<string, string[]> t in slots.Where(s => s[5] != "").GroupBy(s => s[2]))
            {
                rows.Add(t.Key + "も" + string.Join("も", "월화수목금토".Select(d => string.Join("\r\n", t.Where(s => s[0] == d.ToString()).OrderBy(s => int.Parse(s[1])).Select(s => s[1] + "교시 " + s[3] + "-" + s[4] + "(" + s[5] + ")")))) + "も" + t.Count());
            }
            Savefilename_come = Text = "전담 시간 현황";
            print_rows(rows, "", "", "", "btimetj3", Text, "", (r, file, o, n, adjust, down, yid, name, g) => make_line_set_field_load_db3m_jtime_hyunghang(r, file, "", o, n, adjust, down, "", "", "", "", null, null, edit_past_clipboard, edit_dell_clipboard, "", false, yid, "", null, null, 1, axHwpCtrl1, name, g, null, true), savefilename);
        }

        #endregion

        #region 시수

        /// <summary>
        /// 교과 및 창의적체험활동 시수 책정표 둘째 양식(ssi2)의 두 학기를 합친 것.
        /// </summary>
        public void p_subj_sisu2_12hak(string syear, string savefilename)
        {
            p_subj_sisu_12hak(syear, savefilename);
        }

        /// <summary>
        /// 요일별 시수 책정표(ssiy)의 두 학기를 합친 것.
        /// </summary>
        public void p_yuil_sisu_12hak(string syear, string savefilename)
        {
            print_hakgi("0", "", "요일별시수책정표_" + syear + "학년", savefilename, (h, file, Conn_smmd, Conn_y) => p_yuil_sisu(syear, h, file, "", Conn_smmd, Conn_y));
        }

        public void p_subj_sisu_nu(string syear, string hakgi, string savefilename)
        {
            print_hakgi(hakgi, "", "교과및창체시수누계표", savefilename, (h, file, Conn_smmd, Conn_y) => p_subj_sisu_nu(syear, h, file, Conn_smmd, Conn_y));
        }

        /// <summary>
        /// 교과 및 창체 시수 누계표(ssin1, ssin3, ssin5): 학기의 주마다 달, 주, 기간, 과목(orid.ini [subj], 창체는 영역마다)마다 그 주까지의
        /// 누계 시수, 교과 계, 창체 계, 총계(학교자율 A, B도 더한다).
        /// </summary>
        public void p_subj_sisu_nu(string syear, string hakgi, string savefilename, OleDbConnection Conn_smmd, OleDbConnection Conn_y)
        {
            string mmbname = IniControl.getIni(".\\usd.ini", "login", "aban");
            List<int> chang, subjhap, nusub, nuchang;
            List<string> month, week, gigan, weekt;
            List<int>[] nusubarr, hakja_nusisu, hakja_sisu;
            new g_siilsu_get.Form1(1).week_subjsisu(syear, int.Parse(hakgi), out chang, out subjhap, out month, out week, out gigan, out weekt, out nusubarr, out nusub, out nuchang, out hakja_nusisu, out hakja_sisu, Conn_smmd, Conn_y);
            string[] subjs = IniControl.getIni(".\\orid.ini", "subj", syear).Replace("창", syear == "1" || syear == "2" ? "자,동,진" : "자,동,봉,진").Split(',');
            string[] areas = { "자율", "동아리", "봉사", "진로" };
            List<string> rows = new List<string> { "월も주も기간も" + string.Join("も", subjs.Select(s => "자동봉진".Contains(s) && s != "" ? areas["자동봉진".IndexOf(s)] : smhamsu.Class1.convert_tolongname(s))) + "も교계も창계も총계" };
            for (int i = 0; i < weekt.Count; i++)
            {
                rows.Add(month[i] + "も" + week[i] + "も" + gigan[i] + "も" + string.Join("も", nusubarr.Select(n => n[i])) + "も" + nusub[i] + "も" + nuchang[i] + "も" + (nusub[i] + nuchang[i] + hakja_nusisu[0][i] + hakja_nusisu[1][i]));
            }
            print_rows(rows, syear, hakgi, mmbname, "ssin1", syear + "학년 " + mmbname + "반 - 교과 및 창체 시수 누계표 - " + hakgi + "학기", "월", null, savefilename);
        }

        /// <summary>
        /// 전담 교과 시수 책정표(p_ssij): 전담 교사가 맡은 반-과목(dbpath의 jundam.mdb)마다 한 칸, 학기의 주마다 달, 주, 기간, 칸마다 그 주의
        /// 시수와 주 계. 끝 줄에 1학기는 학기 계, 2학기는 2학기 계, 한 해 계, 편제 시수(gsisup.mdb의 그 학년 그 과목), 증감.
        /// </summary>
        public void p_subj_sisu_jd(string dbpath, string hakgi, string savefilename, OleDbConnection Conn_smmd, OleDbConnection Conn_y)
        {
            g_siilsu_get.Form1 f = new g_siilsu_get.Form1(1);
            OleDbConnection Conn_jd = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + dbpath + "jundam.mdb");
            Conn_jd.Open();
            List<string> classes = f.jundam_subj_list2_all(Conn_jd);
            Conn_jd.Close();
            List<string> keys = classes.Select(c => c.Split('-')).Select(c => c[0][0] + "-" + c[1] + c[2]).ToList();
            List<int> sisu1, sisu2, hsisu1, hsisu2;
            f.jundam_p_sisu(dbpath, keys, out sisu1, out sisu2, out hsisu1, out hsisu2, Conn_y);
            List<int> year = sisu1.Select((s, i) => s + sisu2[i]).ToList();
            OleDbConnection Conn_g = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + dbpath + "gsisup.mdb");
            Conn_g.Open();
            List<int> plan = classes.Select(c => c.Split('-')).Select(c => new { i = IniControl.getIni(".\\orid.ini", "subjlong", c[1]).Split(',').ToList().IndexOf(c[0]), y = c[1] }).Select(c => c.i < 0 ? 0 : f.get_school_psisu_hakgi(c.y, false, Conn_g)[2][c.i]).ToList();
            Conn_g.Close();
            List<int> junggam = year.Select((y, i) => y - plan[i]).ToList();

            int h = int.Parse(hakgi) - 1;
            List<string>[] month, week, gigan, weekt;
            f.month_week_gigan_per_hakgi(out month, out week, out gigan, out weekt, Conn_smmd);
            List<string> names = jfix_subjlist_sisu(classes);
            List<string> rows = new List<string> { "월も주も기간" + string.Concat(names.Select(n => "も" + n)) + "も계" };
            for (int i = 0; i < weekt[h].Count; i++)
            {
                List<int> jsisu, hsisu;
                f.jundam_p_sisu_nowweek(hakgi, dbpath, keys, out jsisu, out hsisu, weekt[h][i], Conn_y);
                rows.Add(month[h][i] + "も" + week[h][i] + "も" + gigan[h][i] + string.Concat(jsisu.Select(s => "も" + s)) + "も" + jsisu.Sum());
            }
            print_rows(rows, "", hakgi, "", "ssij", "전담 교과 시수 책정표 - " + hakgi + "학기", "월", (r, file, o, n, adjust, down, yid, name, g) => make_line_set_field_load_db3m_ssi_jd(r, file, "", o, n, adjust, down, "월", "", "2", "", null, null, edit_past_clipboard, edit_dell_clipboard, "", false, yid, "", null, null, 1, axHwpCtrl1, name, g, hakgi == "2" ? sisu2 : sisu1, year, plan, junggam, hakgi, names.Count, names), savefilename);
        }

        /// <summary>
        /// 교육과정 시수 편제표(xsp…)의 표를 p_sp가 연 양식에 채운다(gsisup_rows).
        /// </summary>
        public void p_gsisup(string syear, string joung, bool on_hak, bool on_hak2, List<int>[][] hakgun_sisu, OleDbConnection Conng)
        {
            List<string> rows = gsisup_rows(syear, joung, on_hak, on_hak2, hakgun_sisu, Conng);
            pre_openfile = true;
            make_line_set_field_load_db3m(rows, "", "", null, null, false, 0, "", "", "", "", null, null, false, false, "", false, "", "", null, null, 0, axHwpCtrl1, "", null, null, true);
            pre_openfile = false;
        }

        /// <summary>
        /// 연간 교과 시수(ygsisu): 교과(군)마다 학년별 한 해 편제 시수(gsisup.mdb), 학교자율 과목 A, B는 어느 학년에든 있을 때.
        /// </summary>
        public void p_ygsisu(string savefilename)
        {
            OleDbConnection Conng = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=gsisup.mdb");
            Conng.Open();
            List<int>[][] hakja = new g_siilsu_get.Form1(1).get_school_sisu_hakja_hakgi_hakyungun_allhakyun("0", Conng);
            List<string> rows = gsisup_rows("0", "", hakja.Any(h => h[4][0] > 0), hakja.Any(h => h[4][1] > 0), hakja, Conng);
            Conng.Close();
            print_rows(rows, "0", "0", "", "ygsisu", "연간 교과 시수", "", null, savefilename);
        }

        /// <summary>
        /// 편제 시수의 줄들. 한 학년이면 교과(군)(orid.ini [subjlong])마다 1학기, 2학기, 계, 학교자율 과목 A(on_hak), B(on_hak2), joung이
        /// "8"이면 창의적 체험활동 영역마다(changche_d학년, 홀수 학년은 y1·y2, 짝수 학년은 y3·y4), 끝에 교과와 학교자율의 계.
        /// 모든 학년("0")이면 교과(군)마다 학년별 한 해 시수와 A, B(hakgun_sisu의 학년 계), 끝에 학년마다의 계.
        /// </summary>
        private List<string> gsisup_rows(string syear, string joung, bool on_hak, bool on_hak2, List<int>[][] hakgun_sisu, OleDbConnection Conng)
        {
            g_siilsu_get.Form1 f = new g_siilsu_get.Form1(1);
            List<string> ab = new List<string>();
            if (on_hak) ab.Add("A");
            if (on_hak2) ab.Add("B");
            List<string> rows = new List<string>();
            List<int[]> sums = new List<int[]>();
            if (syear == "0")
            {
                List<string>[] names = Enumerable.Range(1, 6).Select(y => IniControl.getIni(".\\orid.ini", "subjlong", y.ToString()).Split(',').ToList()).ToArray();
                List<int>[] hours = Enumerable.Range(1, 6).Select(y => f.get_school_psisu_hakgi(y.ToString(), false, Conng)[2]).ToArray();
                rows.Add("교과(군)も1학년も2학년も3학년も4학년も5학년も6학년");
                foreach (string s in names.SelectMany(n => n).Where(s => s != "").Distinct()) sums.Add(Enumerable.Range(0, 6).Select(y => names[y].IndexOf(s) < 0 ? 0 : hours[y][names[y].IndexOf(s)]).ToArray());
                rows.AddRange(names.SelectMany(n => n).Where(s => s != "").Distinct().Select((s, i) => s + "も" + string.Join("も", sums[i])));
                foreach (string a in ab) sums.Add(hakgun_sisu.Select(h => h[4][a == "A" ? 0 : 1]).ToArray());
            }
            else
            {
                List<int>[] p = f.get_school_psisu_hakgi(syear, false, Conng);
                List<int>[] hakja = f.get_school_sisu_hakja_hakgi(syear, Conng);
                rows.Add("교과(군)も1학기も2학기も계");
                sums.AddRange(p[0].Select((h1, i) => new[] { h1, p[1][i], p[2][i] }));
                foreach (string a in ab) sums.Add(hakja.Select(h => h[a == "A" ? 0 : 1]).ToArray());
                rows.AddRange(IniControl.getIni(".\\orid.ini", "subjlong", syear).Split(',').Select((s, i) => s + "も" + string.Join("も", sums[i])));
                if (joung == "8")
                {
                    int odd = int.Parse(syear) % 2;
                    OleDbDataReader dr = new OleDbCommand("Select joung, y1, y2, y3, y4 From changche_d" + syear + " order by sno", Conng).ExecuteReader();
                    while (dr.Read()) rows.Add(" " + dr[0] + "も" + dr[odd == 1 ? 1 : 3] + "も" + dr[odd == 1 ? 2 : 4] + "も" + (Convert.ToInt32(dr[odd == 1 ? 1 : 3]) + Convert.ToInt32(dr[odd == 1 ? 2 : 4])));
                    dr.Close();
                }
            }
            rows.AddRange(ab.Select((a, i) => a + "も" + string.Join("も", sums[sums.Count - ab.Count + i])));
            rows.Add("계も" + string.Join("も", Enumerable.Range(0, rows[0].Split('も').Length - 1).Select(c => sums.Sum(s => s[c]))));
            return rows;
        }

        /// <summary>
        /// 단축수업 현황(vdan, 모든 학년은 vdana): 단축수업(sm_md의 dan)마다 날짜(요일), 학년, 줄인 교시.
        /// </summary>
        public void p_dan(string syear, string savefilename)
        {
            OleDbConnection Conn = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=sm_md.mdb");
            Conn.Open();
            OleDbDataReader dr = new OleDbCommand("Select mdlong, y0, chasi From dan" + (syear == "0" ? "" : " Where y" + syear + " = '1'") + " order by mdno", Conn).ExecuteReader();
            List<string> rows = new List<string> { "날짜も학년も교시" };
            while (dr.Read()) rows.Add(dr[0] + "も" + dr[1] + "학년も" + string.Join(",", dr[2].ToString().Split(',').Where(c => c != "").Select(c => int.Parse(c) + 1)) + "교시");
            dr.Close();
            Conn.Close();
            print_rows(rows, syear, "0", "", syear == "0" ? "dana" : "dan", "단축수업 현황", "", null, savefilename);
        }

        /// <summary>
        /// 월별 수업일수(milsu): 3월부터 2월까지 달마다 수업일수와 휴업일수, 끝에 1학기, 2학기, 한 해의 수업일수(한 해 줄에 휴업일수 계).
        /// </summary>
        public void p_milsu(string syear, string savefilename)
        {
            OleDbConnection Conn = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=sm_md.mdb");
            Conn.Open();
            string[][] ilsu = new g_siilsu_get.Form1(1).get_month_suupilsi_huupil(syear, Conn);
            Conn.Close();
            string[] names = "3,4,5,6,7,8,9,10,11,12,1,2".Split(',').Select(m => m + "월").Concat(new[] { "1학기", "2학기", "계" }).ToArray();
            List<string> rows = new List<string> { "월も수업일수も휴업일수" };
            rows.AddRange(names.Select((m, i) => m + "も" + ilsu[1][i] + "も" + (i < 12 ? ilsu[3][i] : i == 14 ? ilsu[3][12] : "")));
            print_rows(rows, syear, "0", "", "milsu", "월별 수업일수", "", null, savefilename);
        }

        #endregion
    }
}
