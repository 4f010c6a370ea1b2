using System.Collections.Generic;
using System.Data.OleDb;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using dravalio.schoolmaster.inicls;

namespace dravalio.schoolmaster.simple_hy
{
    /// <summary>
    /// 진도표(sj1.mdb, sj2.mdb의 과목 표)로 쓰는 교과지도계획들: 차시별 교과지도계획(vsj), 두 학기 주별 교과지도계획(vsj2),
    /// 모든 과목 진도표(sjaog, sjaos, sjj1~6, gong_sj), 재구성 지도계획(한 과목).
    /// </summary>
    public sealed partial class Form1 : Form
    {
        public void p_sjjindo(string syear_hakgi_sub, string savefilename)
        {
            p_sjjindo(new List<string> { syear_hakgi_sub }, savefilename);
        }

        /// <summary>
        /// 과목마다("학년レ학기レ과목レ줄인 이름", 과목은 "국어", "통합", "A", "창체"; 학년 "0"은 전담이고 과목은 "국어-3-2")
        /// 차시별 교과지도계획. 하나는 그대로 savefilename에, 여럿은 합치기 폴더에 차례로 써서 하나로 합친다.
        /// </summary>
        public void p_sjjindo(List<string> syear_hakgi_sub, string savefilename)
        {
            if (syear_hakgi_sub.Count == 1)
            {
                string[] k = syear_hakgi_sub[0].Split('レ');
                p_sjjindo_one(k[0], k[1], k[2], savefilename);
                return;
            }
            string tmpdir = make_hap_dir();
            if (tmpdir == "") return;
            for (int i = 0; i < syear_hakgi_sub.Count; i++)
            {
                string[] k = syear_hakgi_sub[i].Split('レ');
                p_sjjindo_one(k[0], k[1], k[2], tmpdir + "\\" + conv_3num(i.ToString()));
            }
            hapchigi_hfile(tmpdir, savefilename, "", true, false, true);
            savefilenameonly_more = get_save_filename_sj(syear_hakgi_sub);
            axHwpCtrl1.Focus();
        }

        /// <summary>
        /// 한 과목 한 학기의 차시별 교과지도계획: 차시마다 월, 날짜(그 칸의 날짜(요일)-교시), 단원, 학습내용, 차시(해당/전체), 쪽수
        /// (창체는 영역), 비고. printhml.ini [set] sungch가 "3"이면 단원 뒤에, "4"이면 비고 앞에 성취기준 칸을 둔다. 주제(sp_i)가 있는
        /// 차시는 학습내용 칸을 칠한다. sj_dbpath가 있으면 그 폴더의 진도표, 시간표, usd.ini를 읽는다.
        /// </summary>
        private void p_sjjindo_one(string syear, string hakgi, string sub, string savefilename)
        {
            Cursor.Current = Cursors.WaitCursor;
            string dir = sj_dbpath == "" ? "" : sj_dbpath + "/";
            string mmbname = IniControl.getIni(dir == "" ? ".\\usd.ini" : dir + "usd.ini", "login", "aban");
            string table = sub[0].ToString();
            string[] jd = sub.Split('-');
            if (jd.Length >= 3)
            {
                syear = jd[1];
                mmbname = jd[2];
                table = jd[1] + sub[0] + "_" + jd[2];
                sub = jd[0];
            }
            else if (syear == "0" && sub == "창체") table = "0창_0";
            string fsub = sub.Length == 1 && smhamsu.Class1.convert_tolongname(sub) != "" ? smhamsu.Class1.convert_tolongname(sub) : sub;

            string yid, dbfile, title;
            Graphics g = open_sj_yangsic(syear, hakgi, "sj", syear + "학년 " + mmbname + "반 " + fix_subjtitle(fsub) + " 교과지도계획 - " + hakgi + "학기", out yid, out dbfile, out title);

            string sungch_pp = IniControl.getIni(".\\printhml.ini", "set", "sungch");
            List<string> rows = new List<string> { "월も날짜も단원も학습내용も차시も쪽수も비고" };
            List<string> a_spi = new List<string>();
            List<string> a_sungch = new List<string>();
            OleDbConnection Conn_sj = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + dir + "sj" + hakgi + ".mdb");
            Conn_sj.Open();
            OleDbConnection Conn_y = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + dir + "year_table.mdb");
            Conn_y.Open();
            string hakgisisu = get_hakgisisu(syear, table, Conn_sj);
            OleDbDataReader dr = new OleDbCommand("Select sgno, sdan, ssub, scs, sct, sgs, stjun, sp3, sp_i, ayoung From [" + table + "] order by sno", Conn_sj).ExecuteReader();
            while (dr.Read())
            {
                string date = conv_sgno_mmdd(dr[0].ToString(), Conn_y);
                string chasi = dr[3] + (dr[4].ToString() == "" ? "" : "/" + dr[4]);
                List<string> row = new List<string> { date == "" ? "" : date.Split('.')[0], date, dr[1].ToString(), dr[2].ToString(), chasi, table.Contains("창") ? conv_changyy_jd(dr[9].ToString()) : dr[5].ToString(), dr[6].ToString() };
                if (sungch_pp == "3") row.Insert(3, dr[7].ToString());
                else if (sungch_pp == "4") row.Insert(6, dr[7].ToString());
                rows.Add(string.Join("も", row));
                a_spi.Add(dr[8].ToString());
                a_sungch.Add(dr[7].ToString());
            }
            dr.Close();
            Conn_sj.Close();
            Conn_y.Close();

            List<string> olds = new List<string> { "20○○학년도", "○학기", "○학년", "○반", "○○ 교육과정", "○시간" };
            List<string> news = new List<string> { IniControl.getIni(".\\inis.ini", "ayear", "ayear") + "학년도", hakgi + "학기", syear + "학년", mmbname + "반", conv_hakja_subjname(fix_subjtitle(fsub), syear, 20) + " 교육과정", hakgisisu };
            if (table.Contains("창"))
            {
                olds.Add("쪽수");
                news.Add("영역");
            }
            int downnum = edit_adjmaxnum != -1 ? edit_adjmaxnum : 20;
            progressBar1.Maximum = 10 + rows.Count - 1 + downnum;
            make_line_set_field_load_db3m_sj(rows, dbfile, "", olds, news, edit_filename == "" || edit_adjheight, downnum, "월", "월^4", "", "", null, null, edit_past_clipboard, edit_dell_clipboard, "", false, yid, "", null, null, 0, axHwpCtrl1, title, g, null, true, a_spi, a_sungch, sungch_pp);
            end_sj_print(g, savefilename);
        }

        /// <summary>
        /// 주별 교과지도계획(p_sjjindo2)의 한 학기, 학기 "0"이면 1학기와 2학기를 합친 것.
        /// </summary>
        public void p_sjjindo2_12hak(string syear, string hakgi, string sub, string savefilename)
        {
            if (hakgi != "0")
            {
                p_sjjindo2(syear, hakgi, sub, savefilename);
                return;
            }
            string tmpdir = make_hap_dir();
            if (tmpdir == "") return;
            p_sjjindo2(syear, "1", sub, tmpdir + "\\1");
            p_sjjindo2(syear, "2", sub, tmpdir + "\\2");
            hapchigi_hfile(tmpdir, savefilename, "", true, false, true);
            savefilenameonly_more = get_save_filename_sj(syear + "レ0レ" + smhamsu.Class1.convert_tolongname(sub) + "レ");
            axHwpCtrl1.Focus();
        }

        /// <summary>
        /// 한 학기 모든 과목 진도표를 한 쪽에(주가 줄, 과목이 칸; printhml.ini [set] nusisu이면 누계 시수도), 공통 양식(sjaog1~3)에.
        /// 양식마다 보일 칸(과목)은 양식이 고른다.
        /// </summary>
        public void p_sjjindo_allone_g(string syear, string hakgi, string savefilename)
        {
            p_sjjindo_allone(syear, hakgi, savefilename, IniControl.getIni(".\\printhml.ini", "set", "nusisu") == "1", false, true);
        }

        /// <summary>
        /// 같은 모든 과목 진도표를 선택 양식(sjaos1~3)에.
        /// </summary>
        public void p_sjjindo_allone_s(string syear, string hakgi, string savefilename)
        {
            p_sjjindo_allone_g(syear, hakgi, savefilename);
        }

        /// <summary>
        /// 수지도1~6: 모든 과목의 주별 진도표(네 주씩 한 쪽, p_sjjindo_allsubj_allweek)를 그 양식(sjj1~sjj6)에.
        /// </summary>
        public void p_sjjindo_allsubj_sjj1(string syear, string hakgi, string savefilename)
        {
            p_sjjindo_allsubj_allweek(syear, hakgi, savefilename);
        }

        public void p_sjjindo_allsubj_sjj2(string syear, string hakgi, string savefilename)
        {
            p_sjjindo_allsubj_allweek(syear, hakgi, savefilename);
        }

        public void p_sjjindo_allsubj_sjj3(string syear, string hakgi, string savefilename)
        {
            p_sjjindo_allsubj_allweek(syear, hakgi, savefilename);
        }

        public void p_sjjindo_allsubj_sjj4(string syear, string hakgi, string savefilename)
        {
            p_sjjindo_allsubj_allweek(syear, hakgi, savefilename);
        }

        public void p_sjjindo_allsubj_sjj5(string syear, string hakgi, string savefilename)
        {
            p_sjjindo_allsubj_allweek(syear, hakgi, savefilename);
        }

        public void p_sjjindo_allsubj_sjj6(string syear, string hakgi, string savefilename)
        {
            p_sjjindo_allsubj_allweek(syear, hakgi, savefilename);
        }

        /// <summary>
        /// 학년 공통 교과진도표: 로그인한 학년(usd.ini [login] ayear)의 모든 과목 주별 진도표를 공통 양식(gong_sj)에.
        /// 저장할 이름(Edit_savefilename)이 있으면 저장한다.
        /// </summary>
        public void p_sjjindo_allsubj_g_make(string hakgi)
        {
            p_sjjindo_allsubj_allweek(IniControl.getIni(".\\usd.ini", "login", "ayear"), hakgi, edit_savefilename);
        }

        /// <summary>
        /// 같은 학년 공통 교과진도표를 둘째 양식(gong_sj2)에.
        /// </summary>
        public void p_sjjindo_allsubj_g_make2(string hakgi)
        {
            p_sjjindo_allsubj_g_make(hakgi);
        }

        /// <summary>
        /// 한 과목(sub, 진도표 이름 "국")의 재구성 지도계획: 재구성 표의 출력할 줄(sj_jaegusung load_db)을 단원마다 모아 단원, 재구성 전
        /// 내용(번호를 붙여 한 줄씩), 재구성 의도, 재구성 후 내용(한 줄씩), 성취기준.
        /// </summary>
        public void sj_jaegusung2(string syear, string hakgi, string sub, string savefilename)
        {
            Cursor.Current = Cursors.WaitCursor;
            if (syear == "") syear = IniControl.getIni(".\\usd.ini", "login", "ayear");
            string yid, dbfile, title;
            Graphics g = open_sj_yangsic(syear, hakgi, "sj_jaegu2", syear + "학년 " + fix_subjtitle(smhamsu.Class1.convert_tolongname(sub)) + " 재구성 지도계획 - " + hakgi + "학기", out yid, out dbfile, out title);

            List<string[]> lines = new dravalio.schoolmaster.sj_jaegusung.Form1(1).load_db(hakgi, new List<string> { sub }, true).Select(r => r.Split('も')).ToList();
            List<string> rows = new List<string> { "단원も순も재구성 전も재구성 의도も순も재구성 후も성취기준" };
            List<string> nae1 = new List<string>(), nae2 = new List<string>(), haksim = new List<string>();
            foreach (var dan in lines.GroupBy(l => l[2]))
            {
                rows.Add(dan.Key + "ももも" + string.Join("\r\n", dan.Select(l => l[5]).Where(s => s != "").Distinct()) + "ももも" + string.Join("\r\n", dan.Select(l => l[7]).Where(s => s != "").Distinct()));
                nae1.Add(string.Join("も", dan.Select(l => l[3])));
                nae2.Add(string.Join("も", dan.Select(l => l[4])));
                haksim.Add(string.Join("も", new string[dan.Count()]));
            }
            List<string> olds = new List<string> { "20○○학년도", "○학기", "○학년", "○반", "○○" };
            List<string> news = new List<string> { IniControl.getIni(".\\inis.ini", "ayear", "ayear") + "학년도", hakgi + "학기", syear + "학년", IniControl.getIni(".\\usd.ini", "login", "aban") + "반", "재구성 지도계획" };
            int downnum = edit_adjmaxnum != -1 ? edit_adjmaxnum : 7;
            progressBar1.Maximum = 10 + rows.Count - 1 + downnum;
            make_line_set_field_load_db3m_sj_jaegusung2(rows, dbfile, "", olds, news, edit_filename == "" || edit_adjheight, downnum, "", "", "", "", null, null, edit_past_clipboard, edit_dell_clipboard, "", false, yid, "", null, null, 0, axHwpCtrl1, title, g, null, nae1, nae2, null, null, haksim);
            end_sj_print(g, savefilename);
        }

        /// <summary>
        /// 지금 양식 코드의 문서번호, 양식, 제목(이름표에 없는 코드는 "$#gj_양식^학기", 양식 dbfile0, 제목 title0)과 진행 칸의 그림판.
        /// 작업 양식(hdb)이 없으면 hdb2에서 복사한다.
        /// </summary>
        private Graphics open_sj_yangsic(string syear, string hakgi, string dbfile0, string title0, out string yid, out string dbfile, out string title)
        {
            Graphics g = edit_filename == "" ? panel_progress.CreateGraphics() : null;
            get_yid_dbfile_name_by_pjj(syear, hakgi, true, g, out yid, out dbfile, out title);
            if (dbfile == "")
            {
                yid = "$#gj_" + dbfile0 + "^" + hakgi;
                dbfile = dbfile0;
                title = savefilenameonly = title0;
            }
            if (!File.Exists("hdb/" + dbfile)) File.Copy("hdb2/" + dbfile, "hdb/" + dbfile);
            return g;
        }

        /// <summary>
        /// 채운 뒤: savefilename이 있으면 저장하고 진행 칸을 닫는다.
        /// </summary>
        private void end_sj_print(Graphics g, string savefilename)
        {
            if (g != null) g.Dispose();
            if (savefilename != "") axHwpCtrl1.SaveAs(savefilename);
            progressBar1.Value = progressBar1.Maximum;
            panel_progress.Visible = false;
            Cursor.Current = Cursors.Default;
        }
    }
}
