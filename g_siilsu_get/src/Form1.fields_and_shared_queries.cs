using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Linq;
using System.Windows.Forms;

using dravalio.schoolmaster.inicls;

namespace dravalio.schoolmaster.g_siilsu_get
{
    public partial class Form1 : Form
    {
        private System.ComponentModel.IContainer components = null;
        private Button button1;

        /// <summary>
        /// 2학기가 시작하는 ano(time_table u1 = '2'의 st2). 처음 읽은 뒤로 다시 쓴다.
        /// </summary>
        private string st2 = "";
        private string ConStr2 = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=sm_md.mdb";
        private bool ee_jujaea_onlysisu = false;
        private List<string> nayoung_arr = new List<string>();
        private List<string> nayoung_arr_trim = new List<string>();

        /// <summary>
        /// 수업이 없는 날의 sm_md_haksa bcolor.
        /// </summary>
        private const string no_class_color = "('8', '9', '10', '11', '12', '13', '30')";

        public Form1()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 함수 모음으로만 쓸 때(화면 없음).
        /// </summary>
        public Form1(int mode)
        {
        }

        /// <summary>
        /// 시험용 단추.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
        }

        #region 학사일정(sm_md.mdb)

        /// <summary>
        /// "5"를 "005"처럼 세 자리로. 날짜 번호(huno)를 글자로 정렬할 때 쓴다.
        /// </summary>
        public string conv_3_int(string num)
        {
            return num.PadLeft(3, '0');
        }

        /// <summary>
        /// 첫 줄 첫 칸의 글, 줄이 없으면 "".
        /// </summary>
        private static string scalar_text(string sql, OleDbConnection Conn, params object[] values)
        {
            OleDbCommand cmd = new OleDbCommand(sql, Conn);
            foreach (object v in values) cmd.Parameters.AddWithValue("?", v);
            object r = cmd.ExecuteScalar();
            return r == null ? "" : r.ToString();
        }

        private static string get_base(string abase, OleDbConnection Conn)
        {
            return scalar_text("Select baseno From basesmmd Where abase = ?", Conn, abase);
        }

        /// <summary>
        /// 2학기 시작 날짜 번호(basesmmd abase '4').
        /// </summary>
        private int get_hakgi2_mdno(OleDbConnection Conn)
        {
            return int.Parse(get_st2_mdno(Conn));
        }

        private List<string[]> select_rows(string sql, OleDbConnection Conn, params object[] values)
        {
            OleDbCommand cmd = new OleDbCommand(sql, Conn);
            foreach (object v in values) cmd.Parameters.AddWithValue("?", v);
            List<string[]> rows = new List<string[]>();
            OleDbDataReader dr = cmd.ExecuteReader();
            while (dr.Read())
            {
                string[] row = new string[dr.FieldCount];
                for (int i = 0; i < row.Length; i++) row[i] = dr[i].ToString();
                rows.Add(row);
            }
            dr.Close();
            return rows;
        }

        private int count_class_days(string where, OleDbConnection Conn, params object[] values)
        {
            OleDbCommand cmd = new OleDbCommand("Select count(mdno) From sm_md_haksa Where bcolor not in " + no_class_color + where, Conn);
            foreach (object v in values) cmd.Parameters.AddWithValue("?", v);
            return (int)cmd.ExecuteScalar();
        }

        /// <summary>
        /// 날짜 번호의 날짜("3.2").
        /// </summary>
        public string get_mmdd_by_mdno(string mdno, OleDbConnection Conn)
        {
            return scalar_text("Select amd From sm_md_haksa Where mdno = ?", Conn, mdno);
        }

        /// <summary>
        /// "3.2"를 "3월 2일(월)"로. 요일은 sm_md_haksa에서 찾고, 없으면 요일 없이.
        /// </summary>
        public string conv_mmdd_view_yuil(string mmdd, OleDbConnection Conn)
        {
            string[] md = mmdd.Split('.');
            if (md.Length < 2) return mmdd;
            string yuil = scalar_text("Select ay From sm_md_haksa Where amd = ?", Conn, mmdd);
            return md[0] + "월 " + md[1] + "일" + (yuil == "" ? "" : "(" + yuil + ")");
        }

        /// <summary>
        /// 겨울방학이 따로 없이 종업 뒤 학년말방학으로 이어지면(겨울방학 시작이 종업일 뒤) true.
        /// </summary>
        public bool nowinterbanghak(OleDbConnection Conn)
        {
            int winter, close;
            return int.TryParse(get_base("5", Conn), out winter) && int.TryParse(get_base("7", Conn), out close) && winter > close;
        }

        /// <summary>
        /// d2가 d1 바로 다음 수업일(사이에 수업일이 없음)이면 true.
        /// </summary>
        public bool is_conday_month(string d1, string d2, OleDbConnection Conn)
        {
            int m1, m2;
            if (!int.TryParse(get_mdno_by_mmdd(d1, Conn), out m1) || !int.TryParse(get_mdno_by_mmdd(d2, Conn), out m2) || m2 <= m1) return false;
            return count_class_days(" and mdno > ? and mdno < ?", Conn, m1, m2) == 0;
        }

        private string get_mdno_by_mmdd(string mmdd, OleDbConnection Conn)
        {
            return scalar_text("Select mdno From sm_md_haksa Where amd = ?", Conn, mmdd);
        }

        /// <summary>
        /// 학기별 수업일수 { 1학기, 2학기, 계 }. 수업일은 bcolor가 쉬는 날이 아닌 날이다.
        /// </summary>
        public string[] get_suupilsu_hakgi(string syear)
        {
            OleDbConnection Conn = new OleDbConnection(ConStr2);
            Conn.Open();
            string[] result = get_suupilsu_hakgi(Conn, syear);
            Conn.Close();
            return result;
        }

        public string[] get_suupilsu_hakgi(OleDbConnection Conn, string syear)
        {
            return get_suupilsu_hakgi(Conn, syear, "", "");
        }

        /// <summary>
        /// from_mdno, to_mdno가 ""이 아니면 그 날짜 번호 사이(끝 포함)만 센다.
        /// </summary>
        public string[] get_suupilsu_hakgi(OleDbConnection Conn, string syear, string from_mdno, string to_mdno)
        {
            int split = get_hakgi2_mdno(Conn);
            int from = from_mdno == "" ? int.MinValue : int.Parse(from_mdno);
            int to = to_mdno == "" ? int.MaxValue : int.Parse(to_mdno);
            int h1 = count_class_days(" and mdno < ? and mdno >= ? and mdno <= ?", Conn, split, from, to);
            int h2 = count_class_days(" and mdno >= ? and mdno >= ? and mdno <= ?", Conn, split, from, to);
            return new string[] { h1.ToString(), h2.ToString(), (h1 + h2).ToString() };
        }

        private static readonly string[] months = { "3", "4", "5", "6", "7", "8", "9", "10", "11", "12", "1", "2" };

        /// <summary>
        /// 3월부터 2월까지 달마다의 수업일수.
        /// </summary>
        public string[] get_monthilsu_all(OleDbConnection Conn, string syear)
        {
            return months.Select(m => count_class_days(" and amd like ?", Conn, m + ".%").ToString()).ToArray();
        }

        /// <summary>
        /// 한 학기의 달마다 수업일수, 3월(0)부터 2월(11)까지의 자리에 둔다. 다른 학기의 날은 세지 않는다.
        /// </summary>
        public int[] get_monthilsu_hakgi(string syear, int hakgi_no, OleDbConnection Conn)
        {
            string half = hakgi_no == 2 ? " and mdno >= ?" : " and mdno < ?";
            int split = get_hakgi2_mdno(Conn);
            return months.Select(m => count_class_days(" and amd like ?" + half, Conn, m + ".%", split)).ToArray();
        }

        /// <summary>
        /// 주마다 { 수업일수, 전일행사일수(huha '6'), 둘의 차 } 목록과 [3]에 세 합계.
        /// </summary>
        public List<int>[] get_suup_ilsu_junilhangsailsu_per_week(string syear, string hakgi, List<string> weeks, OleDbConnection Conn)
        {
            int split = get_hakgi2_mdno(Conn);
            string half = hakgi == "2" ? " and mdno >= ?" : " and mdno < ?";
            string grade = syear == "0" ? "" : " and y" + syear + " = '1'";
            List<int>[] ret = { new List<int>(), new List<int>(), new List<int>(), new List<int> { 0, 0, 0 } };
            foreach (string week in weeks)
            {
                int suup = count_class_days(" and atweek = ?" + half, Conn, week, split);
                OleDbCommand cmd = new OleDbCommand("Select count(huno) From huhangsa Where huha = '6' and huweek = ?" + half.Replace("mdno", "huno") + grade, Conn);
                cmd.Parameters.AddWithValue("?", week);
                cmd.Parameters.AddWithValue("?", split);
                int junil = (int)cmd.ExecuteScalar();
                int[] v = { suup, junil, suup - junil };
                for (int i = 0; i < 3; i++)
                {
                    ret[i].Add(v[i]);
                    ret[3][i] += v[i];
                }
            }
            return ret;
        }

        /// <summary>
        /// get_suup_ilsu_junilhangsailsu_per_week의 세 합계를 두 학기 모두에 대해.
        /// </summary>
        public int[] get_suup_ilsu_junilhangsailsu_per_week_year(string syear, OleDbConnection Conn)
        {
            List<string>[][] weeks = getn_month_week_gigan_perhakgi(Conn);
            List<int> h1 = get_suup_ilsu_junilhangsailsu_per_week(syear, "1", weeks[0][1], Conn)[3];
            List<int> h2 = get_suup_ilsu_junilhangsailsu_per_week(syear, "2", weeks[1][1], Conn)[3];
            return new int[] { h1[0] + h2[0], h1[1] + h2[1], h1[2] + h2[2] };
        }

        /// <summary>
        /// 단기방학(huha '3'이면서 이름에 방학이 든 날). 학기마다 { 첫 날짜 번호, 일수, 날짜 글 }을 이어 6개를 돌려준다.
        /// 날짜 글은 이어진 날이면 "3월 2일(월)~3월 4일(수)", 아니면 "3.2_월^3.9_월". split이 ""이면 2학기 시작을 읽는다.
        /// </summary>
        public string[] get_dangibanghak_num(OleDbConnection Conn, string split)
        {
            int hakgi2 = split == "" ? get_hakgi2_mdno(Conn) : int.Parse(split);
            List<string[]> days = select_rows("Select distinct huno, shmd, yuil From huhangsa Where huha = '3' and nayoung like ? order by huno", Conn, "%방학%");
            List<string> ret = new List<string>();
            foreach (List<string[]> half in new[] { days.Where(d => int.Parse(d[0]) < hakgi2).ToList(), days.Where(d => int.Parse(d[0]) >= hakgi2).ToList() })
            {
                if (half.Count == 0)
                {
                    ret.AddRange(new[] { "", "0", "" });
                    continue;
                }
                bool run = int.Parse(half[half.Count - 1][0]) - int.Parse(half[0][0]) == half.Count - 1;
                string text = run ? conv_mmdd_view_yuil(half[0][1], Conn) + "~" + conv_mmdd_view_yuil(half[half.Count - 1][1], Conn)
                    : string.Join("^", half.Select(d => d[1] + "_" + d[2]));
                ret.AddRange(new[] { half[0][0], half.Count.ToString(), text });
            }
            return ret.ToArray();
        }

        #endregion

        #region 반별로 날짜가 다른 행사(sm_md.mdb banh_bigo)

        private List<string[]> select_banh(string syear, OleDbConnection Conn)
        {
            List<string[]> rows = select_rows("Select ban, huyear, shmd, nayoung, huchasi, amd, yuil, husubj From banh_bigo order by ban, amd", Conn);
            if (syear == "0") return rows;
            return rows.Where(r => r[0].Split('-')[0] == syear).ToList();
        }

        /// <summary>
        /// 반별로 날짜가 다른 행사. tdly에는 그 반 학년에서 가릴 본래 행사의 열쇠 "학년レ날짜ヲ행사ヲ차시"를 담고,
        /// 돌려주는 사전은 주(week)마다 그 반의 행사 "날짜번호ロ행사ロ날짜ロ요일ロ반ロ과목"을 'レ'로 이은 것이다.
        /// syear "0"은 모든 학년.
        /// </summary>
        public Dictionary<string, string> get_banh_bigo(OleDbConnection Conn, string syear, out List<string> tdly)
        {
            tdly = new List<string>();
            Dictionary<string, string> btd = new Dictionary<string, string>();
            foreach (string[] r in select_banh(syear, Conn))
            {
                string grade = r[0].Split('-')[0];
                string key = grade + "レ" + r[2] + "ヲ" + r[3] + "ヲ" + r[4];
                if (!tdly.Contains(key)) tdly.Add(key);

                List<string[]> day = select_rows("Select mdno, atweek From sm_md_haksa Where amd = ?", Conn, r[5]);
                string mdno = day.Count > 0 ? day[0][0] : "0";
                string week = day.Count > 0 ? day[0][1] : "";
                string entry = mdno + "ロ" + r[3] + "ロ" + r[5] + "ロ" + r[6] + "ロ" + r[0] + "ロ" + r[7];
                btd[week] = btd.ContainsKey(week) ? btd[week] + "レ" + entry : entry;
            }
            return btd;
        }

        public string get_banh_nae2(string syear)
        {
            OleDbConnection Conn = new OleDbConnection(ConStr2);
            Conn.Open();
            string result = get_banh_nae2(syear, Conn);
            Conn.Close();
            return result;
        }

        /// <summary>
        /// 반별로 날짜가 다른 행사를 한 줄씩: "∎3-2반 현장체험학습: 5월 10일(금)".
        /// </summary>
        public string get_banh_nae2(string syear, OleDbConnection Conn)
        {
            return string.Join("\r\n", select_banh(syear, Conn).Select(r => "∎" + r[0] + "반 " + r[3] + ": " + conv_mmdd_view_yuil(r[5], Conn)));
        }

        #endregion

        #region 행사 글 모으기

        /// <summary>
        /// 한 날의 행사 항목("번호ロ행사ロ날짜ロ요일ロ학년ロ")들을 한 줄씩 giho를 붙여 잇는다. 같은 행사는 학년을 합쳐 한 줄로 한다.
        /// showdate이면 날짜와 요일을, showyear이면 학년(모든 학년이면 없음)을 붙이고, 반별 행사("3-2")는 늘 반을 붙인다.
        /// </summary>
        public string set_day_nae(List<string> days, bool showdate, bool showyear, string giho)
        {
            List<string> keys = new List<string>();
            Dictionary<string, string[]> merged = new Dictionary<string, string[]>();
            foreach (string d in days.OrderBy(x => x, StringComparer.Ordinal))
            {
                string[] f = d.Split('ロ');
                if (f.Length < 5) continue;
                string key = f[1].Replace(" ", "") + "ロ" + f[2];
                if (merged.ContainsKey(key)) merged[key][4] = get_hakyun_sort(merged[key][4], f[4]);
                else
                {
                    keys.Add(key);
                    merged[key] = f;
                }
            }
            string ret = "";
            foreach (string key in keys)
            {
                string[] f = merged[key];
                string hak = "";
                if (f[4].Contains("-") || showyear && f[4] != "" && f[4] != "1,2,3,4,5,6")
                    hak = "(" + conv_conyear(f[4]) + (f[4].Contains("-") ? "" : "학년") + ")";
                string date = showdate ? conv_dd(f[2], true) + "(" + f[3] + ") " : "";
                ret += giho + date + f[1] + hak + "\r\n";
            }
            return ret.TrimEnd('\n').TrimEnd('\r');
        }

        /// <summary>
        /// 두 과목 목록을 겹치지 않게 잇는다: "국,수" + "수,사" = "국,수,사".
        /// </summary>
        public string get_subj_hap(string subj1, string subj2)
        {
            return string.Join(",", (subj1 + "," + subj2).Split(',').Where(s => s != "").Distinct());
        }

        /// <summary>
        /// 두 학년(반) 목록을 합쳐 차례대로: "3,1" + "2" = "1,2,3".
        /// </summary>
        public string get_hakyun_sort(string hak1, string hak2)
        {
            return string.Join(",", (hak1 + "," + hak2).Split(',').Where(s => s != "").Distinct().OrderBy(s => s, StringComparer.Ordinal));
        }

        /// <summary>
        /// 이어진 세 학년 이상은 줄인다: "1,2,3,5" = "1~3,5". 반("3-2")이 든 목록은 그대로.
        /// </summary>
        public string conv_conyear(string hak)
        {
            if (hak.Contains("-")) return hak;
            List<int> ys = new List<int>();
            foreach (string s in hak.Split(','))
            {
                int y;
                if (!int.TryParse(s, out y)) return hak;
                ys.Add(y);
            }
            List<string> parts = new List<string>();
            for (int i = 0; i < ys.Count;)
            {
                int j = i;
                while (j + 1 < ys.Count && ys[j + 1] == ys[j] + 1) j++;
                if (j - i >= 2) parts.Add(ys[i] + "~" + ys[j]);
                else for (int k = i; k <= j; k++) parts.Add(ys[k].ToString());
                i = j + 1;
            }
            return string.Join(",", parts);
        }

        /// <summary>
        /// show_month이면 "5.3" 그대로, 아니면 날만("3").
        /// </summary>
        public string conv_dd(string mmdd, bool show_month)
        {
            if (show_month) return mmdd;
            string[] md = mmdd.Split('.');
            return md.Length > 1 ? md[1] : mmdd;
        }

        /// <summary>
        /// showsubj이고 과목이 있으면 " [국,수]".
        /// </summary>
        public string get_subj_last(string subj, bool showsubj)
        {
            return showsubj && subj != "" ? " [" + subj + "]" : "";
        }

        /// <summary>
        /// 'ム'로 이은 여러 날짜와 요일을 글로: 이어진 수업일은 "3(월)~5(수)", 떨어진 날은 ", "로.
        /// </summary>
        public string get_conday_yuil_month(string mmdds, string yuils, bool show_month, OleDbConnection Conn)
        {
            string[] ds = mmdds.Split('ム');
            string[] ys = yuils.Split('ム');
            List<string> parts = new List<string>();
            for (int i = 0; i < ds.Length;)
            {
                int j = i;
                while (j + 1 < ds.Length && is_conday_month(ds[j], ds[j + 1], Conn)) j++;
                string one = conv_dd(ds[i], show_month) + "(" + (i < ys.Length ? ys[i] : "") + ")";
                if (j > i) one += "~" + conv_dd(ds[j], show_month) + "(" + (j < ys.Length ? ys[j] : "") + ")";
                parts.Add(one);
                i = j + 1;
            }
            return string.Join(", ", parts);
        }

        /// <summary>
        /// 주 단위 행사 글. 달 단위(set_bigo_hap_subj_month)와 같게 합치고, 날짜는 달까지 보인다.
        /// </summary>
        public string set_bigo_hap_subj(List<string> bigo2, bool showsubj, bool showyear, string headtext, bool show_only_banh)
        {
            OleDbConnection Conn = new OleDbConnection(ConStr2);
            Conn.Open();
            string result = set_bigo_hap_subj_month(bigo2, showsubj, showyear, headtext, show_only_banh, true, false, Conn);
            Conn.Close();
            return result;
        }

        /// <summary>
        /// 학기마다 { 주 번호 목록, 그 주의 행사 글 목록 }.
        /// </summary>
        public List<string>[][] bigo_week2(string syear, bool showbanh, bool showsubj, bool showyear, string headtext, bool show_only_banh, bool show_monthhangsa, bool view_banhak, OleDbConnection Conn)
        {
            List<string>[] texts = bigo_week(syear, showbanh, showsubj, showyear, headtext, show_only_banh, show_monthhangsa, true, Conn);
            List<string>[][] weeks = getn_month_week_gigan_perhakgi(Conn);
            return new List<string>[][] { new[] { weeks[0][1], texts[0] }, new[] { weeks[1][1], texts[1] } };
        }

        #endregion

        #region 학교 편제 시수(gsisup.mdb)

        /// <summary>
        /// gmemo gg '0'이 "1"이면 모든 학년이 함께 쓰는 gsisup, 아니면 학년의 gsisup + 학년.
        /// </summary>
        private string get_gsisup_table(string ayear, OleDbConnection Conn_g)
        {
            return scalar_text("Select gc From gmemo Where gg = '0' ", Conn_g) == "1" ? "gsisup" : "gsisup" + ayear;
        }

        public List<int>[] get_school_psisu_hakgi(string ayear)
        {
            return get_school_psisu_hakgi(ayear, false);
        }

        public List<int>[] get_school_psisu_hakgi(string ayear, bool add_hakja)
        {
            OleDbConnection conn_g = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=gsisup.mdb");
            conn_g.Open();
            List<int>[] result = get_school_psisu_hakgi(ayear, add_hakja, conn_g);
            conn_g.Close();
            return result;
        }

        /// <summary>
        /// 학년의 편제 시수를 orid.ini [subjlong] 과목 차례로(마지막은 창체): { 1학기, 2학기, 계 }.
        /// add_hakja이면 학교자율 과목 A, B의 시수를 뒤에 더한다.
        /// </summary>
        public List<int>[] get_school_psisu_hakgi(string ayear, bool add_hakja, OleDbConnection Conn_g)
        {
            string table = get_gsisup_table(ayear, Conn_g);
            List<int>[] ret = { new List<int>(), new List<int>(), new List<int>() };
            string subjs = IniControl.getIni(".\\orid.ini", "subjlong", ayear).Replace("바생", "바른생활").Replace("슬생", "슬기로운생활").Replace("즐생", "즐거운생활");
            foreach (string subj in subjs.Split(','))
            {
                int[] h = new int[2];
                for (int k = 0; k < 2; k++)
                {
                    OleDbCommand cmd = new OleDbCommand("Select sum(gsisuin) From " + table + " Where gsub = ? and gyear = ? and ghakgi = ?", Conn_g);
                    cmd.Parameters.AddWithValue("?", subj);
                    cmd.Parameters.AddWithValue("?", ayear);
                    cmd.Parameters.AddWithValue("?", (k + 1).ToString());
                    object v = cmd.ExecuteScalar();
                    h[k] = v == null || v is DBNull ? 0 : Convert.ToInt32(v);
                }
                ret[0].Add(h[0]);
                ret[1].Add(h[1]);
                ret[2].Add(h[0] + h[1]);
            }
            if (add_hakja)
            {
                List<int>[] hakja = get_school_sisu_hakja_hakgi(ayear, Conn_g);
                for (int k = 0; k < 3; k++) ret[k].AddRange(hakja[k]);
            }
            return ret;
        }

        public List<int> get_school_psisu_yaer(string ayear)
        {
            return get_school_psisu_hakgi(ayear, false)[2];
        }

        /// <summary>
        /// 과목마다 한 해 편제 시수.
        /// </summary>
        public List<int> get_school_psisu_yaer(string ayear, OleDbConnection Conn_g)
        {
            return get_school_psisu_hakgi(ayear, false, Conn_g)[2];
        }

        public List<int>[] get_school_sisu_hakja_hakgi(string ayear)
        {
            OleDbConnection conn_g = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=gsisup.mdb");
            conn_g.Open();
            List<int>[] result = get_school_sisu_hakja_hakgi(ayear, conn_g);
            conn_g.Close();
            return result;
        }

        /// <summary>
        /// 학교자율 과목 A(jj 'AA'), B(jj 'BB')의 학년 시수: { 1학기 {A, B}, 2학기 {A, B}, 계 {A, B} }.
        /// hakja 표의 sp1 "0", "1"은 두 학년 묶음의 앞 학년 1, 2학기, "2", "3"은 뒤 학년이다.
        /// </summary>
        public List<int>[] get_school_sisu_hakja_hakgi(string ayear, OleDbConnection Conn_g)
        {
            List<int>[] hak = get_school_sisu_hakja_hakgi_hakyungun(ayear, Conn_g);
            int odd = ayear == "2" || ayear == "4" || ayear == "6" ? 2 : 0;
            List<int>[] ret = { new List<int>(), new List<int>(), new List<int>() };
            for (int ab = 0; ab < 2; ab++)
            {
                int h1 = ab < hak[odd].Count ? hak[odd][ab] : 0;
                int h2 = ab < hak[odd + 1].Count ? hak[odd + 1][ab] : 0;
                ret[0].Add(h1);
                ret[1].Add(h2);
                ret[2].Add(h1 + h2);
            }
            return ret;
        }

        #endregion

        #region 행사 시수(huhangsa)

        private const int max_gyosi = 10;

        /// <summary>
        /// 학년 "1"~"6"의 자리 0~5.
        /// </summary>
        public int get_hakidx(string syear)
        {
            return int.Parse(syear) - 1;
        }

        private const string allsubj_order = "국사도수과실체음미영바슬즐자동봉진안";

        /// <summary>
        /// 모든 학년 과목표의 자리: 국 0, 사 1, 도 2, 수 3, 과 4, 실 5, 체 6, 음 7, 미 8, 영 9, 바 10, 슬 11, 즐 12,
        /// 자 13, 동 14, 봉 15, 진 16, 안 17, 그밖의 과목 18 (19는 합계).
        /// </summary>
        public int get_allsubjidx(string subj)
        {
            int i = subj.Length == 1 ? allsubj_order.IndexOf(subj) : -1;
            return i < 0 ? 18 : i;
        }

        /// <summary>
        /// 행사의 교시별 과목. 전일행사(huha '6')는 "6", 월간행사('11')는 "11"이고, 그밖에는 교시(0부터) 자리에 과목을,
        /// 빈 교시에 "0"을 둔 쉼표 목록이다: 과목 "국,수", 교시 "1,2" = "0,국,수,0,0,0,0,0,0,0".
        /// </summary>
        public string conv_chasi_arrange(string subjs, string chasis, string huha)
        {
            if (huha == "6" || huha == "11") return huha;
            string[] cells = Enumerable.Repeat("0", max_gyosi).ToArray();
            string[] ss = subjs.Split(',');
            string[] cs = chasis.Split(',');
            for (int i = 0; i < cs.Length && i < ss.Length; i++)
            {
                int c;
                if (int.TryParse(cs[i], out c) && c >= 0 && c < max_gyosi && ss[i] != "") cells[c] = ss[i];
            }
            return string.Join(",", cells);
        }

        /// <summary>
        /// 행사 사전에 한 학년의 교시별 과목을 넣는다. 값은 여섯 학년을 'レ'로 이은 것이고 없는 학년은 "0"이다.
        /// 같은 행사가 그 학년에 또 있으면 교시 목록을 자리마다 합친다.
        /// </summary>
        public void input_dic_hangsa(Dictionary<string, string> dic, string key, string chasis, string syear)
        {
            string[] hak = dic.ContainsKey(key) ? dic[key].Split('レ') : Enumerable.Repeat("0", 6).ToArray();
            int i = get_hakidx(syear);
            if (hak[i].Contains(",") && chasis.Contains(","))
            {
                string[] a = hak[i].Split(',');
                string[] b = chasis.Split(',');
                for (int k = 0; k < a.Length && k < b.Length; k++) if (b[k] != "0") a[k] = b[k];
                chasis = string.Join(",", a);
            }
            hak[i] = chasis;
            dic[key] = string.Join("レ", hak);
        }

        /// <summary>
        /// 행사 과목 목록을 학년에 맞는 과목으로(convert_goju_subj_name). syear "0"은 그대로.
        /// </summary>
        public string conv_year_hsubj3(string husubj, string syear)
        {
            return syear == "0" ? husubj : convert_goju_subj_name(husubj, syear);
        }

        /// <summary>
        /// 교시 수업 중 행사(huha '4')를 한 줄씩 'も'로: 번호, 교시, 행사, 달, 날짜("3.2(월)"), 과목, 학습주제, 지도교사, 비고.
        /// hakgi 0은 두 학기 모두. subj4는 orid.ini [subj] 과목(창체는 영역과 A, B로 풀고 끝에 합계)마다 행사 시수.
        /// </summary>
        public List<string> get_hangsa4_info(string syear, int hakgi, out List<string> subj4, OleDbConnection Conn)
        {
            int split = get_hakgi2_mdno(Conn);
            string half = hakgi == 1 ? " and huno < " + split : hakgi == 2 ? " and huno >= " + split : "";
            string grade = syear == "0" ? "" : " and y" + syear + " = '1'";
            bool low = syear == "1" || syear == "2" || syear == "3" || syear == "4";
            List<string> subjs = IniControl.getIni(".\\orid.ini", "subj", syear).Replace("창", low ? "자,동,진,A,B" : "자,동,봉,진,A,B").Split(',').ToList();
            int[] count = new int[subjs.Count + 1];
            List<string> ret = new List<string>();
            foreach (string[] r in select_rows("Select huno, huchasi, nayoung, shmd, husubj, huyear, yuil From huhangsa Where huha = '4'" + half + grade + " order by huno, huchasi", Conn))
            {
                List<string[]> sub = select_rows("Select w_nae, sp_t, ahsubjcon From hangsasubj Where ahmd = ? and huchasi = ? and huyear = ? order by ano", Conn, r[3], r[1], r[5]);
                ret.Add(conv_3_int(r[0]) + "も" + r[1] + "も" + r[2] + "も" + r[3].Split('.')[0] + "も" + r[3] + "(" + r[6] + ")も" + r[4] + "も"
                    + string.Join(", ", sub.Select(x => x[0]).Where(x => x != "").Distinct()) + "も"
                    + string.Join(", ", sub.Select(x => x[1]).Where(x => x != "").Distinct()) + "も"
                    + string.Join(", ", sub.Select(x => x[2]).Where(x => x != "").Distinct()));
                foreach (string s in conv_year_hsubj3(r[4], syear).Split(','))
                {
                    int i = subjs.IndexOf(s);
                    if (i < 0) continue;
                    count[i]++;
                    count[subjs.Count]++;
                }
            }
            subj4 = count.Select(c => c.ToString()).ToList();
            return ret;
        }

        public List<string>[] get_hangsa1_info(string syear)
        {
            OleDbConnection Conn = new OleDbConnection(ConStr2);
            Conn.Open();
            List<string>[] result = get_hangsa1_info(syear, Conn);
            Conn.Close();
            return result;
        }

        #endregion

        #region 주별 일수, 전담, 수행평가

        /// <summary>
        /// 학기(i)마다 주별 일수를 학년마다: w_ilsu_sisu[i][0]은 수업일수, [i][1]은 전일행사일수이고 [i][j][학년][주]다.
        /// ilsu_sisu_hap[0..2][j][학년]은 1학기, 2학기, 한 해 합계, w_month_week_mmdd_huha[i]는 { 달, 주, 기간 },
        /// banghakinfo는 get_banghak_ilsu의 방학 일수(여름, 겨울, 학년말, 1·2학기 단기, 총).
        /// except_banghakweek이고 view_banhak이 아니면 수업일이 없는 주(방학)는 뺀다. syear "0"은 1~6학년.
        /// </summary>
        public void get_weekilsu_sisu_info(string syear, bool except_banghakweek, bool show_banh, bool start_2hak1, bool view_banhak,
            out List<string>[][][] w_ilsu_sisu, out int[][][] ilsu_sisu_hap, out List<string>[][] w_month_week_mmdd_huha, out int[] banghakinfo, OleDbConnection Conn)
        {
            string[] grades = syear == "0" ? new[] { "1", "2", "3", "4", "5", "6" } : new[] { syear };
            List<string>[][] mwg = getn_month_week_gigan_perhakgi(Conn);
            w_ilsu_sisu = new List<string>[2][][];
            w_month_week_mmdd_huha = new List<string>[2][];
            ilsu_sisu_hap = new int[3][][];
            for (int i = 0; i < 3; i++) ilsu_sisu_hap[i] = new[] { new int[grades.Length], new int[grades.Length] };
            for (int i = 0; i < 2; i++)
            {
                List<int>[][] per = grades.Select(g => get_suup_ilsu_junilhangsailsu_per_week(g, (i + 1).ToString(), mwg[i][1], Conn)).ToArray();
                List<int> keep = Enumerable.Range(0, mwg[i][1].Count)
                    .Where(w => !(except_banghakweek && !view_banhak) || per.Any(p => p[0][w] > 0)).ToList();
                w_month_week_mmdd_huha[i] = mwg[i].Select(l => keep.Select(w => l[w]).ToList()).ToArray();
                w_ilsu_sisu[i] = new List<string>[2][];
                for (int j = 0; j < 2; j++)
                {
                    w_ilsu_sisu[i][j] = per.Select(p => keep.Select(w => p[j][w].ToString()).ToList()).ToArray();
                    for (int g = 0; g < grades.Length; g++)
                    {
                        int sum = keep.Sum(w => per[g][j][w]);
                        ilsu_sisu_hap[i][j][g] = sum;
                        ilsu_sisu_hap[2][j][g] += sum;
                    }
                }
            }
            banghakinfo = get_banghak_ilsu(Conn)[1].Select(int.Parse).ToArray();
        }

        /// <summary>
        /// jundam_p_sisu와 같은 열쇠로, 한 학기(hakgi)의 한 주(weekt)에 든 시수만 센다.
        /// </summary>
        public List<string> jundam_p_sisu_nowweek(string hakgi, string dbpath, List<string> sub_hakban, out List<int> jsisu, out List<int> hsisu, string weekt, OleDbConnection Conny)
        {
            List<int> j1, j2, h1, h2;
            List<string> list = jundam_p_sisu(dbpath, sub_hakban, out j1, out j2, out h1, out h2, Conny);
            jsisu = list.Select(x => 0).ToList();
            hsisu = list.Select(x => 0).ToList();
            string st = new OleDbCommand("Select st2 From time_table Where u1 = '2' ", Conny).ExecuteScalar().ToString();
            string half = hakgi == "2" ? " and ano >= " + st : " and ano < " + st;
            foreach (string[] r in select_rows("Select asubj, sp3 From year_table Where aweekt = ? and ailsu in ( '1', '5', '4')" + half, Conny, weekt ?? ""))
            {
                foreach (string k in r[0].Split('レ'))
                {
                    int i = list.IndexOf(k);
                    if (i >= 0) jsisu[i]++;
                }
                foreach (string k in r[1].Split('レ'))
                {
                    int i = list.IndexOf(k);
                    if (i < 0) continue;
                    jsisu[i]++;
                    hsisu[i]++;
                }
            }
            return list;
        }

        /// <summary>
        /// suh_plan과 같은 수행평가 계획을, 과목 차례 대신 평가 시기(달, 주) 차례로.
        /// </summary>
        public List<string> suh_plan2(string hakgi, List<string> subj, out int[] subj_num, bool sunchall, OleDbConnection Conn_suhs)
        {
            List<string> list = suh_plan(hakgi, subj, out subj_num, sunchall, Conn_suhs);
            return list.OrderBy(s => suh_sigi_key(s.Split('も')[4])).ToList();
        }

        /// <summary>
        /// "3월 2주"를 3월이 먼저 오는 정렬 열쇠로(1, 2월은 12월 뒤).
        /// </summary>
        private static int suh_sigi_key(string sigi)
        {
            string[] p = sigi.Replace("월", "").Replace("주", "").Split(' ');
            int m, w;
            int.TryParse(p[0], out m);
            if (m < 3) m += 12;
            int.TryParse(p.Length > 1 ? p[1] : "", out w);
            return m * 10 + w;
        }

        /// <summary>
        /// 과목(subj, "국_3_2"처럼 학년과 반이 붙을 수 있음)의 수행평가 결과표: 첫 줄부터 학생마다 "번호も이름も결과…".
        /// okque는 그 학기의 평가마다 "단원も평가 내용も평가 영역"(sdan, anae, ayung)이고, 결과 칸은 평가 수만큼 비워 둔다.
        /// </summary>
        public List<string> suh_result_subj(string subj, string hakgi, out List<string> okque, OleDbConnection Conn_suhs, OleDbConnection Conn_ban)
        {
            okque = select_rows("Select sdan, anae, ayung From [" + subj.Split('_')[0] + "] Where ahak = ? order by sno", Conn_suhs, hakgi).Select(r => string.Join("も", r)).ToList();
            string cells = string.Concat(Enumerable.Repeat("も", okque.Count));
            return select_rows("Select bno, bname From ban order by bno", Conn_ban).Select(r => r[0] + "も" + r[1] + cells).ToList();
        }

        #endregion

        #region 학사일정표 칸

        private static readonly string[][] hakgi_months = { new[] { "3", "4", "5", "6", "7", "8" }, new[] { "9", "10", "11", "12", "1", "2" } };

        /// <summary>
        /// 달력 양식에서 날짜 칸의 누름틀 이름: "#$1" + 달 + "_" + 날.
        /// </summary>
        private static string get_day_field(string mmdd)
        {
            string[] md = mmdd.Split('.');
            return "#$1" + md[0] + "_" + (md.Length > 1 ? md[1] : "");
        }

        /// <summary>
        /// 행사가 있는 날의 칸과 그 날의 행사 종류(huha)를 { 칸 이름들, 종류들 }로. 여덟 bool은 차례로 huha
        /// "4", "6", "3", "7", "0", "50", "31", "11"을 넣을지다. 한 날에 여러 행사면 앞의 것을 쓴다.
        /// </summary>
        public List<string>[] get_mmdd_ilsu(string syear, bool h4, bool h6, bool h3, bool h7, bool h0, bool h50, bool h31, bool h11, OleDbConnection Conn)
        {
            string[] codes = { "4", "6", "3", "7", "0", "50", "31", "11" };
            bool[] on = { h4, h6, h3, h7, h0, h50, h31, h11 };
            string grade = syear == "0" ? "" : " and y" + syear + " = '1'";
            List<string>[] ret = { new List<string>(), new List<string>() };
            foreach (string[] r in select_rows("Select shmd, huha From huhangsa Where shmd <> ''" + grade + " order by huno", Conn))
            {
                int i = Array.IndexOf(codes, r[1]);
                string field = get_day_field(r[0]);
                if (i < 0 || !on[i] || ret[0].Contains(field)) continue;
                ret[0].Add(field);
                ret[1].Add(r[1]);
            }
            return ret;
        }

        /// <summary>
        /// 여름, 겨울방학(basesmmd abase 2~3, 5~6)과 yearend이면 학년말방학(종업 다음 날부터) 날의 칸 이름. 종류는 모두 "방학".
        /// </summary>
        public List<string>[] get_mmdd_ilsu_banghak(OleDbConnection Conn, bool yearend)
        {
            List<string>[] ret = { new List<string>(), new List<string>() };
            List<int[]> spans = new List<int[]>();
            foreach (string[] ab in new[] { new[] { "2", "3" }, new[] { "5", "6" } })
            {
                int a, b;
                if (int.TryParse(get_base(ab[0], Conn), out a) && int.TryParse(get_base(ab[1], Conn), out b)) spans.Add(new[] { a, b });
            }
            int close;
            if (yearend && int.TryParse(get_base("7", Conn), out close)) spans.Add(new[] { close + 1, int.MaxValue });
            foreach (int[] s in spans)
            {
                foreach (string[] r in select_rows("Select amd From sm_md_haksa Where mdno >= ? and mdno <= ? order by mdno", Conn, s[0], s[1]))
                {
                    ret[0].Add(get_day_field(r[0]));
                    ret[1].Add("방학");
                }
            }
            return ret;
        }

        /// <summary>
        /// 세로형 학사일정표: 학기(i)마다 1일부터 31일까지 한 줄에 그 학기 여섯 달의 칸을 'レ'로 잇는다.
        /// [0]은 칸의 행사 글, [1]은 날(없는 날은 ""), [2]는 요일, [3]은 칸의 종류(bcolor, 전일행사 날은 "6").
        /// syear "0"은 모든 학년(행사 글에 학년을 붙임).
        /// </summary>
        public List<string>[][] haksailjung_s(string syear, OleDbConnection Conn)
        {
            Dictionary<string, string[]> days = new Dictionary<string, string[]>();
            foreach (string[] r in select_rows("Select amd, mdno, ay, bcolor From sm_md_haksa", Conn)) days[r[0]] = r;
            string grade = syear == "0" ? "" : " and y" + syear + " = '1'";
            List<string>[][] ret = new List<string>[4][];
            for (int k = 0; k < 4; k++) ret[k] = new[] { new List<string>(), new List<string>() };
            for (int h = 0; h < 2; h++)
            {
                for (int d = 1; d <= 31; d++)
                {
                    string[][] row = new string[4][];
                    for (int k = 0; k < 4; k++) row[k] = new string[6];
                    for (int m = 0; m < 6; m++)
                    {
                        string mmdd = hakgi_months[h][m] + "." + d;
                        string[] day;
                        if (!days.TryGetValue(mmdd, out day))
                        {
                            row[0][m] = row[1][m] = row[2][m] = row[3][m] = "";
                            continue;
                        }
                        List<string[]> hs = select_rows("Select huno, nayoung, shmd, yuil, huyear, huha From huhangsa Where huno = ?" + grade + " order by huno", Conn, int.Parse(day[1]));
                        row[0][m] = set_day_nae(hs.Select(x => conv_3_int(x[0]) + "ロ" + x[1] + "ロ" + x[2] + "ロ" + x[3] + "ロ" + x[4] + "ロ").ToList(), false, syear == "0", "∎");
                        row[1][m] = d.ToString();
                        row[2][m] = day[2];
                        row[3][m] = hs.Any(x => x[5] == "6") ? "6" : day[3];
                    }
                    for (int k = 0; k < 4; k++) ret[k][h].Add(string.Join("レ", row[k]));
                }
            }
            return ret;
        }

        #endregion

        #region 주제통합(sj1.mdb, sj2.mdb tong, tongnae)

        public List<string> jujaetong_nae(string hakgi, string jj, out Dictionary<string, int> chasidic_sum, out int chasi_sum, string ano)
        {
            chasidic_sum = new Dictionary<string, int>();
            chasi_sum = 0;
            List<string> ret = new List<string>();
            foreach (string h in hakgi == "0" ? new[] { "1", "2" } : new[] { hakgi })
            {
                OleDbConnection Connsj = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=sj" + h + ".mdb");
                Connsj.Open();
                Dictionary<string, int> dic;
                int sum;
                ret.AddRange(jujaetong_nae(h, jj, out dic, out sum, ano, Connsj));
                Connsj.Close();
                foreach (KeyValuePair<string, int> kv in dic) chasidic_sum[kv.Key] = (chasidic_sum.ContainsKey(kv.Key) ? chasidic_sum[kv.Key] : 0) + kv.Value;
                chasi_sum += sum;
            }
            return ret;
        }

        /// <summary>
        /// 주제통합 차시를 한 줄씩 'も'로: 정렬 열쇠, 대주제, 소주제, 날짜(요일), 과목, 단원, 내용(w_ssub), 과목 차시(sno), 주제 차시(seno),
        /// 쪽수, 성취기준, 재구성 전(ssub), 재구성 후(w_ssub), 비고(stjun).
        /// ano가 ""이 아니면 그 주제만. chasidic_sum은 대주제마다, chasi_sum은 모든 차시 수. jj(양식)는 고르는 줄에 상관없다.
        /// </summary>
        public List<string> jujaetong_nae(string hakgi, string jj, out Dictionary<string, int> chasidic_sum, out int chasi_sum, string ano, OleDbConnection Connsj)
        {
            chasidic_sum = new Dictionary<string, int>();
            chasi_sum = 0;
            List<string> ret = new List<string>();
            string sql = "Select tongnae.ano, tongnae.seno, tong.big_title, tongnae.so_title, tongnae.mmdd, tongnae.yuil, tongnae.subj, tongnae.sdan, tongnae.ssub, "
                + "tongnae.sgs, tongnae.sjun, tongnae.stjun, tongnae.sp3, tongnae.sno, tongnae.w_ssub From tongnae, tong Where tongnae.ano = tong.ano";
            List<string[]> rows = ano == "" ? select_rows(sql + " order by tongnae.ano, tongnae.seno", Connsj)
                : select_rows(sql + " and tongnae.ano = ? order by tongnae.seno", Connsj, ano);
            foreach (string[] r in rows)
            {
                ret.Add(conv_3_int(r[0]) + conv_3_int(r[1]) + "も" + r[2] + "も" + r[3] + "も" + r[4] + "(" + r[5] + ")も" + r[6] + "も" + r[7] + "も" + r[14] + "も" + r[13] + "も" + r[1]
                    + "も" + r[9] + "も" + r[12] + "も" + r[8] + "も" + r[14] + "も" + r[11]);
                chasidic_sum[r[2]] = (chasidic_sum.ContainsKey(r[2]) ? chasidic_sum[r[2]] : 0) + 1;
                chasi_sum++;
            }
            return ret;
        }

        /// <summary>
        /// 학심(핵심) 성취기준 부호: 과목 + 학년군("국34")마다 orid.ini [haksim]에 적은 부호 목록.
        /// </summary>
        public Dictionary<string, string> sungch_get_haksim_code(string ayear)
        {
            string gun = ayear == "3" || ayear == "4" ? "34" : ayear == "5" || ayear == "6" ? "56" : "12";
            Dictionary<string, string> ret = new Dictionary<string, string>();
            foreach (string subj in IniControl.getIni(".\\orid.ini", "subj", ayear).Split(','))
            {
                if (subj != "") ret[subj + gun] = IniControl.getIni(".\\orid.ini", "haksim", subj + gun);
            }
            return ret;
        }

        #endregion
    }
}
