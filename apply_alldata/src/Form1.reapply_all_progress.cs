using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using dravalio.schoolmaster.inicls;

namespace dravalio.schoolmaster.apply_alldata
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// 사용자 학년(usd.ini [login] ayear). 처음 쓸 때 읽는다. "0"은 전담.
        /// </summary>
        private string ayear = "";

        /// <summary>
        /// 다시 적용하는 창의 종류: 508은 모든 진도표, 509는 창체 영역을 시간표에 적는 것까지. 0이면 함수 모음.
        /// </summary>
        private int applyall = 0;

        /// <summary>
        /// 차시를 정렬할 과목(진도표 이름): 넣으면 차시자동정렬(smm.ini [subjindo] autochasi)이 꺼져 있지 않은 한 두 학기 그 진도표의 차시를 단원마다 다시 매긴다.
        /// </summary>
        public string chasi_subj2
        {
            get { return chasi_subj; }
            set
            {
                chasi_subj = value;
                if (IniControl.getIni(".\\smm.ini", "subjindo", "autochasi") != "0") new apply_guksun.Class1().set_chasi_all(value);
            }
        }
        private string chasi_subj = "";

        private string ConStr = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=year_table.mdb";
        private string ConStr1 = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=sj1.mdb";
        private string ConStr2 = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=sj2.mdb";
        private string ConStr_md = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=sm_md.mdb";

        /// <summary>
        /// 함수 모음으로만 쓸 때(화면 없음). 부르는 쪽은 "1"을 넘긴다.
        /// </summary>
        public Form1(string mode)
        {
        }

        /// <summary>
        /// 1은 함수 모음. 508, 509는 한 해 진도표 자료를 다시 적용하는 창: ShowDialog로 띄우면 적용하고 OK로 닫힌다.
        /// </summary>
        public Form1(int mode)
        {
            if (mode == 508 || mode == 509)
            {
                applyall = mode;
                InitializeComponent();
            }
        }

        private void Form1_Shown(object sender, EventArgs e)
        {
            Refresh();
            apply_all_data(applyall == 509);
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// 입학 전·졸업 뒤 날을 빼고, 두 학기 모든 진도표의 수업 칸과 주차, 행사 시간을 다시 적용한 뒤 전담 수업 칸을 다시 놓는다.
        /// changche이면 먼저 창체 진도표의 영역을 시간표에 적는다.
        /// </summary>
        private void apply_all_data(bool changche)
        {
            if (ayear == "") ayear = IniControl.getIni(".\\usd.ini", "login", "ayear");
            OleDbConnection Conny = open(ConStr);
            OleDbConnection Connmd = open(ConStr_md);

            if (ayear == "0")
            {
                // 학기마다 가르치는 반("학년-반")
                List<string> jd_1hak = new List<string>();
                List<string> jd_2hak = new List<string>();
                OleDbConnection Connjd = open("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=jundam.mdb");
                OleDbDataReader ord = new OleDbCommand("Select jyear, jban, hakgi1, hakgi2 From jundam", Connjd).ExecuteReader();
                while (ord.Read())
                {
                    string jd = ord[0].ToString() + "-" + ord[1].ToString();
                    if (ord[2].ToString() == "1") jd_1hak.Add(jd);
                    if (ord[3].ToString() == "1") jd_2hak.Add(jd);
                }
                ord.Close();
                Connjd.Close();
                set_iphak_jolup_jd(Conny, Connmd, jd_1hak, jd_2hak);
            }
            else
            {
                set_iphak_jolup(Conny, Connmd);
            }
            progressBar1.PerformStep();

            foreach (string hakgi in new string[] { "1", "2" })
            {
                OleDbConnection Connsj = open(hakgi == "2" ? ConStr2 : ConStr1);
                if (changche) apply_jindo_chang_yungyuk_year_table(hakgi, Conny, Connsj);
                set_jucha_jindo_new_subj(hakgi, "", Conny, Connsj);
                set_hangsa_jindo(Conny, Connsj, Connmd);
                Connsj.Close();
                progressBar1.PerformStep();
            }
            Connmd.Close();
            Conny.Close();

            set_jindo_sisu_jd();
            progressBar1.PerformStep();
        }

        /// <summary>
        /// 연결 문자열 con으로 연 연결.
        /// </summary>
        private static OleDbConnection open(string con)
        {
            OleDbConnection Conn = new OleDbConnection(con);
            Conn.Open();
            return Conn;
        }

        /// <summary>
        /// 졸업식(basesmmd abase '9')이 종업식(abase '7')보다 뒤이면 true. 둘 가운데 하나라도 없으면 false.
        /// </summary>
        private bool jolup_later(OleDbConnection smmd)
        {
            object jolup = new OleDbCommand("Select baseno From basesmmd Where abase = '9'", smmd).ExecuteScalar();
            object jongup = new OleDbCommand("Select baseno From basesmmd Where abase = '7'", smmd).ExecuteScalar();
            if (jolup == null || jongup == null) return false;
            return Convert.ToInt32(jolup) > Convert.ToInt32(jongup);
        }

        /// <summary>
        /// "ano < st2"(1학기) 또는 "ano >= st2"(2학기). st2는 time_table u1 = '2' 줄에서 읽는다.
        /// </summary>
        private string get_hakgi_range(string hakgi, OleDbConnection Conny)
        {
            string st2 = new OleDbCommand("Select st2 From time_table Where u1 = '2' ", Conny).ExecuteScalar().ToString();
            return (hakgi == "2" ? "ano >= " : "ano < ") + st2;
        }

        /// <summary>
        /// 시간표 과목(year_table asubj)이 드는 진도표: 바·슬·즐은 통, 자·동·봉·진·안은 창, 나머지는 그 이름.
        /// </summary>
        private string conv_subj_table(string asubj)
        {
            if (is_changche(asubj)) return "창";
            if (is_tonghap(asubj)) return "통";
            return asubj;
        }

        /// <summary>
        /// 그 학기 시간표에 나오는 과목의 진도표 가운데 sj에 있는 것.
        /// </summary>
        private List<string> get_subj_tables(string range, OleDbConnection Conny, OleDbConnection Connsj)
        {
            List<string> tables = new List<string>();
            foreach (DataRow r in Connsj.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, new object[] { null, null, null, "TABLE" }).Rows)
            {
                tables.Add(r[2].ToString());
            }
            List<string> subjs = new List<string>();
            OleDbDataReader ord = new OleDbCommand("Select distinct asubj From year_table Where " + range +
                " and ailsu in ('1', '5', '4')", Conny).ExecuteReader();
            while (ord.Read())
            {
                string s = conv_subj_table(ord[0].ToString());
                if (s.Length == 1 && tables.Contains(s) && subjs.Contains(s) == false) subjs.Add(s);
            }
            ord.Close();
            return subjs;
        }

        /// <summary>
        /// 진도표 table의 수업 칸 {anow, aweekt}: 그 학기 그 과목의 시간(ailsu 1, 5, 4)을 ano 순으로, 행사(행)가 든 칸은 빼고.
        /// </summary>
        private List<string[]> get_subj_slots(string table, string range, OleDbConnection Conny, OleDbConnection Connsj)
        {
            List<string> hangsa = new List<string>();
            OleDbDataReader ord = new OleDbCommand("Select sgno, subj From 행", Connsj).ExecuteReader();
            while (ord.Read())
            {
                if (conv_subj_table(ord[1].ToString()) == table) hangsa.Add(ord[0].ToString());
            }
            ord.Close();

            List<string[]> slots = new List<string[]>();
            ord = new OleDbCommand("Select anow, aweekt, asubj From year_table Where " + range +
                " and ailsu in ('1', '5', '4') order by ano", Conny).ExecuteReader();
            while (ord.Read())
            {
                if (conv_subj_table(ord[2].ToString()) == table && hangsa.Contains(ord[0].ToString()) == false)
                {
                    slots.Add(new string[] { ord[0].ToString(), ord[1].ToString() });
                }
            }
            ord.Close();
            return slots;
        }

        /// <summary>
        /// 아래와 같되, 시간표와 그 학기 진도표(sj1.mdb, sj2.mdb)를 스스로 연다.
        /// </summary>
        public void set_jucha_jindo_new_subj(string hakgi, string subj)
        {
            OleDbConnection Conny = open(ConStr);
            OleDbConnection Connsj = open(hakgi == "2" ? ConStr2 : ConStr1);
            set_jucha_jindo_new_subj(hakgi, subj, Conny, Connsj);
            Connsj.Close();
            Conny.Close();
        }

        /// <summary>
        /// 진도표 subj(국, 통, 창, 전담의 3과_2 …; 쉼표로 여럿, ""이면 그 학기 모든 과목)의 진도를 그 과목 수업 칸에 차례로 놓고 주차를 적는다.
        /// 날짜를 고정한 진도(sp1 'g')와 주제통합 진도(sp_i)는 제 칸에 두고 주차만 시간표에서 다시 읽는다.
        /// 칸이 모자라 남은 진도는 칸 없이 끝으로 가고, sno는 칸 차례대로 1부터 다시 매긴다.
        /// </summary>
        public void set_jucha_jindo_new_subj(string hakgi, string subj, OleDbConnection yeartable, OleDbConnection sj)
        {
            string range = get_hakgi_range(hakgi, yeartable);
            List<string> subjs = subj == "" ? get_subj_tables(range, yeartable, sj) : new List<string>(subj.Split(','));
            foreach (string table in subjs)
            {
                if (table.Contains("_"))
                {
                    // 전담 진도표(학년, 과목 첫 글자, "_", 반: 3과_2)는 그 반 수업 칸에("과-3-2")
                    string[] t = table.Split('_');
                    set_jindo_sisu_jd(yeartable, "", hakgi, t[0].Substring(t[0].Length - 1) + "-" + t[0].Substring(0, t[0].Length - 1) + "-" + t[1], sj);
                    continue;
                }
                List<string[]> slot_weeks = get_subj_slots(table, range, yeartable, sj);
                List<string> slots = slot_weeks.Select(x => x[0]).ToList();

                // {sno2, sgno, aweekt}; 고정되지 않은 진도는 sgno를 비워 둔다.
                List<string[]> rows = new List<string[]>();
                OleDbDataReader ord = new OleDbCommand("Select sno2, sgno, sp1, sp_i From " + table + " order by sno", sj).ExecuteReader();
                while (ord.Read())
                {
                    string sgno = ord[1].ToString();
                    bool gojung = sgno != "" && (ord[2].ToString() == "g" || ord[3].ToString() != "");
                    rows.Add(new string[] { ord[0].ToString(), gojung ? sgno : "", gojung ? get_aweekt_from_yeartable(sgno, yeartable) : "" });
                }
                ord.Close();

                int k = 0;
                foreach (string[] row in rows)
                {
                    if (row[1] != "") continue;
                    while (k < slots.Count && rows.Any(x => x[1] == slots[k])) k++;
                    if (k == slots.Count) break;
                    row[1] = slots[k];
                    row[2] = slot_weeks[k][1];
                    k++;
                }

                // 칸 차례(시간표에 없는 고정 칸은 그 뒤, 칸 없는 진도는 맨 끝)로 sno를 매긴다.
                int sno = 1;
                foreach (string[] row in rows.OrderBy(x => x[1] == "" ? slots.Count + 1 : slots.IndexOf(x[1]) < 0 ? slots.Count : slots.IndexOf(x[1])))
                {
                    OleDbCommand ocmu = new OleDbCommand("update " + table + " set sno = ?, sgno = ?, aweekt = ? where sno2 = ?", sj);
                    ocmu.Parameters.AddWithValue("@sno", sno++);
                    ocmu.Parameters.AddWithValue("@sgno", row[1]);
                    ocmu.Parameters.AddWithValue("@aweekt", row[2]);
                    ocmu.Parameters.AddWithValue("@sno2", row[0]);
                    ocmu.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// 창체 진도표(창)의 영역(sgs 첫 글자: 자, 동, 봉, 진)을 차례로 그 학기 창체 수업 칸(year_table asubj, ailsu 1, 5)에 적는다.
        /// 진도가 모자라는 칸은 '자'가 된다.
        /// </summary>
        public void apply_jindo_chang_yungyuk_year_table(string hakgi, OleDbConnection yeartable, OleDbConnection sj)
        {
            List<string> arr = new List<string>();
            OleDbDataReader ord = new OleDbCommand("Select sgs From 창 order by sno", sj).ExecuteReader();
            while (ord.Read())
            {
                if (ord[0].ToString() != "") arr.Add(ord[0].ToString()[0].ToString());
            }
            ord.Close();

            List<object> anos = new List<object>();
            ord = new OleDbCommand("Select ano, asubj From year_table Where " + get_hakgi_range(hakgi, yeartable) +
                " and ailsu in ('1', '5') order by ano", yeartable).ExecuteReader();
            while (ord.Read())
            {
                if (is_changche(ord[1].ToString())) anos.Add(ord[0]);
            }
            ord.Close();

            for (int i = 0; i < anos.Count; i++)
            {
                OleDbCommand ocmu = new OleDbCommand("update year_table set asubj = ? where ano = ?", yeartable);
                ocmu.Parameters.AddWithValue("@asubj", i < arr.Count ? arr[i] : "자");
                ocmu.Parameters.AddWithValue("@ano", anos[i]);
                ocmu.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// 두 학기 진도표 subj의 주제통합 표시(sp_i)를 주제통합 내용(tongnae)대로 다시 단다: 단원(sdan)과 학습내용(ssub)이 같은
        /// 진도에 그 항목 번호(seno)와 칸(sgno)을 적고, 주제통합에 없는 진도의 표시는 지운다.
        /// </summary>
        public void fix_jujae_tongnae_sj_spi(string subj)
        {
            foreach (string con in new string[] { ConStr1, ConStr2 })
            {
                OleDbConnection Connsj = open(con);
                new OleDbCommand("update " + subj + " set sp_i = null", Connsj).ExecuteNonQuery();
                OleDbDataReader ord = new OleDbCommand("Select seno, sgno, sdan, ssub, subj From tongnae", Connsj).ExecuteReader();
                while (ord.Read())
                {
                    if (conv_subj_table(ord[4].ToString()) != subj) continue;
                    OleDbCommand ocmu = new OleDbCommand("update " + subj + " set sp_i = ?, sgno = ? where sdan = ? and ssub = ?", Connsj);
                    ocmu.Parameters.AddWithValue("@sp_i", ord[0].ToString());
                    ocmu.Parameters.AddWithValue("@sgno", ord[1].ToString());
                    ocmu.Parameters.AddWithValue("@sdan", ord[2].ToString());
                    ocmu.Parameters.AddWithValue("@ssub", ord[3].ToString());
                    ocmu.ExecuteNonQuery();
                }
                ord.Close();
                Connsj.Close();
            }
        }

        /// <summary>
        /// 두 학기 모든 진도표에서, 고정한 칸이 더는 그 과목 수업 칸이 아닌 진도의 고정(sp1 'g')과 주제통합(tongnae)에서 없어진
        /// 항목의 표시(sp_i)를 풀고, 그런 진도표는 진도를 다시 놓는다. 푼 진도 수를 돌려주고, 있으면 부르는 창 위에 알린다.
        /// </summary>
        public int fix_sj_gojung_jujae_applyall(Point location, Size size)
        {
            int fixed_count = 0;
            OleDbConnection Conny = open(ConStr);
            foreach (string hakgi in new string[] { "1", "2" })
            {
                OleDbConnection Connsj = open(hakgi == "2" ? ConStr2 : ConStr1);
                string range = get_hakgi_range(hakgi, Conny);
                List<string> seno = new List<string>();
                OleDbDataReader ord = new OleDbCommand("Select seno From tongnae", Connsj).ExecuteReader();
                while (ord.Read()) seno.Add(ord[0].ToString());
                ord.Close();

                foreach (string table in get_subj_tables(range, Conny, Connsj))
                {
                    List<string> slots = get_subj_slots(table, range, Conny, Connsj).Select(x => x[0]).ToList();
                    List<string> unpin = new List<string>();
                    List<string> unjujae = new List<string>();
                    ord = new OleDbCommand("Select sno2, sgno, sp1, sp_i From " + table, Connsj).ExecuteReader();
                    while (ord.Read())
                    {
                        if (ord[2].ToString() == "g" && slots.Contains(ord[1].ToString()) == false) unpin.Add(ord[0].ToString());
                        if (ord[3].ToString() != "" && seno.Contains(ord[3].ToString()) == false) unjujae.Add(ord[0].ToString());
                    }
                    ord.Close();
                    foreach (string sno2 in unpin)
                    {
                        OleDbCommand ocmu = new OleDbCommand("update " + table + " set sp1 = '' where sno2 = ?", Connsj);
                        ocmu.Parameters.AddWithValue("@sno2", sno2);
                        ocmu.ExecuteNonQuery();
                    }
                    foreach (string sno2 in unjujae)
                    {
                        OleDbCommand ocmu = new OleDbCommand("update " + table + " set sp_i = null where sno2 = ?", Connsj);
                        ocmu.Parameters.AddWithValue("@sno2", sno2);
                        ocmu.ExecuteNonQuery();
                    }
                    if (unpin.Count + unjujae.Count > 0)
                    {
                        set_jucha_jindo_new_subj(hakgi, table, Conny, Connsj);
                        fixed_count += unpin.Union(unjujae).Count();
                    }
                }
                Connsj.Close();
            }
            Conny.Close();

            if (fixed_count > 0)
            {
                kjuclass.Form1 form = new kjuclass.Form1(1, true, "수업 시간이 바뀌어 고정 진도나 주제통합 진도 " + fixed_count.ToString() +
                    "개를 풀고 진도를 다시 놓았습니다.", "확 인", "아니오", "취소", kjuclass.Form1.poptext_aligion.center)
                {
                    kju_margin_x = 20,
                    kju_image_view = true,
                    kju_image_size = new Size(40, 40),
                    kju_image = kjuclass.Form1.image_selection.information,
                    kju_Parent_location = location,
                    kju_Parent_size = size,
                    kju_X_move = -10
                };
                form.ShowDialog();
                form.Dispose();
            }
            return fixed_count;
        }

        /// <summary>
        /// 시간표 칸 anow = sgno의 {날짜 adate, 교시 achasi}, 없으면 null.
        /// </summary>
        private string[] get_adate_achasi(string sgno, OleDbConnection Conny)
        {
            OleDbCommand ocm = new OleDbCommand("Select adate, achasi From year_table Where anow = ?", Conny);
            ocm.Parameters.AddWithValue("@anow", sgno);
            OleDbDataReader ord = ocm.ExecuteReader();
            string[] md = ord.Read() ? new string[] { ord[0].ToString(), ord[1].ToString() } : null;
            ord.Close();
            return md;
        }

        /// <summary>
        /// 두 학기 행사 진도(행)의 시간(해당 scs, 전체 sct)을 학사일정의 그 날짜·교시·학년 행사 과목(sm_md hangsasubj sp2,
        /// "해당レ전체")에 적어 둔다. 다시 적용할 때(set_hangsa_jindo) 이 값을 되돌려 쓴다.
        /// </summary>
        public void save_hangsa_chasi_hangsasubj()
        {
            if (ayear == "") ayear = IniControl.getIni(".\\usd.ini", "login", "ayear");
            OleDbConnection Conny = open(ConStr);
            OleDbConnection Connmd = open(ConStr_md);
            foreach (string con in new string[] { ConStr1, ConStr2 })
            {
                OleDbConnection Connsj = open(con);
                OleDbDataReader ord = new OleDbCommand("Select sgno, scs, sct From 행", Connsj).ExecuteReader();
                while (ord.Read())
                {
                    string[] md = get_adate_achasi(ord[0].ToString(), Conny);
                    if (md == null) continue;
                    OleDbCommand ocmu = new OleDbCommand("update hangsasubj set sp2 = ? where ahmd = ? and huchasi = ? and huyear like ?", Connmd);
                    ocmu.Parameters.AddWithValue("@sp2", ord[1].ToString() + "レ" + ord[2].ToString());
                    ocmu.Parameters.AddWithValue("@ahmd", md[0]);
                    ocmu.Parameters.AddWithValue("@huchasi", md[1]);
                    ocmu.Parameters.AddWithValue("@huyear", "%" + ayear + "%");
                    ocmu.ExecuteNonQuery();
                }
                ord.Close();
                Connsj.Close();
            }
            Connmd.Close();
            Conny.Close();
        }

        /// <summary>
        /// 행사 진도(행)의 주차를 시간표에서 다시 읽고, 학사일정에 적어 둔 시간(hangsasubj sp2 "해당レ전체")이 있으면 그것으로 한다.
        /// </summary>
        private void set_hangsa_jindo(OleDbConnection Conny, OleDbConnection Connsj, OleDbConnection Connmd)
        {
            List<string> sgnos = new List<string>();
            OleDbDataReader ord = new OleDbCommand("Select sgno From 행", Connsj).ExecuteReader();
            while (ord.Read()) sgnos.Add(ord[0].ToString());
            ord.Close();

            foreach (string sgno in sgnos)
            {
                OleDbCommand ocmu = new OleDbCommand("update 행 set aweekt = ? where sgno = ?", Connsj);
                ocmu.Parameters.AddWithValue("@aweekt", get_aweekt_from_yeartable(sgno, Conny));
                ocmu.Parameters.AddWithValue("@sgno", sgno);
                ocmu.ExecuteNonQuery();

                string[] md = get_adate_achasi(sgno, Conny);
                if (md == null) continue;
                OleDbCommand ocm = new OleDbCommand("Select sp2 From hangsasubj Where ahmd = ? and huchasi = ? and huyear like ? and sp2 like '%レ%'", Connmd);
                ocm.Parameters.AddWithValue("@ahmd", md[0]);
                ocm.Parameters.AddWithValue("@huchasi", md[1]);
                ocm.Parameters.AddWithValue("@huyear", "%" + ayear + "%");
                object sp2 = ocm.ExecuteScalar();
                if (sp2 == null) continue;
                string[] cs = sp2.ToString().Split('レ');
                ocmu = new OleDbCommand("update 행 set scs = ?, sct = ? where sgno = ?", Connsj);
                ocmu.Parameters.AddWithValue("@scs", cs[0]);
                ocmu.Parameters.AddWithValue("@sct", cs[1]);
                ocmu.Parameters.AddWithValue("@sgno", sgno);
                ocmu.ExecuteNonQuery();
            }
        }
    }
}
