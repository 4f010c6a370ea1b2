using System.Collections.Generic;
using System.Data.OleDb;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using dravalio.schoolmaster.inicls;

namespace dravalio.schoolmaster.simple_hy
{
    /// <summary>
    /// 주제 지도계획(범교과, 7대 안전, 한 주제), 창의적 체험활동 계획과 현황, 수행평가 계획과 안내.
    /// </summary>
    public sealed partial class Form1 : Form
    {
        #region 찍기

        /// <summary>
        /// 지금 양식 코드(pjj)의 양식에 rows(첫 줄은 칸 이름, 칸은 'も'로 나눔)를 채운다. 머리의 "20○○학년도", "○학기", "○학년"(syear, ""이면
        /// usd.ini), "○반"과 olds를 news로 바꾸고, hap 칸들('^'로 나눔)의 같은 값을 합친다. savefilename이 ""이면 컨트롤에만 둔다.
        /// </summary>
        private void p_rows_yangsic(string syear, string hakgi, List<string> rows, List<string> olds, List<string> news, string hap, string savefilename)
        {
            Cursor.Current = Cursors.WaitCursor;
            Graphics g = edit_filename == "" ? panel_progress.CreateGraphics() : null;
            string yid, dbfile, title;
            get_yid_dbfile_name_by_pjj(syear, hakgi, true, g, out yid, out dbfile, out title);
            string usd = sj_dbpath == "" ? ".\\usd.ini" : sj_dbpath + "\\usd.ini";
            olds.InsertRange(0, new[] { "20○○학년도", "○학기", "○학년", "○반" });
            news.InsertRange(0, new[] { IniControl.getIni(".\\inis.ini", "ayear", "ayear") + "학년도", hakgi == "1" || hakgi == "2" ? hakgi + "학기" : "",
                (syear == "" ? IniControl.getIni(usd, "login", "ayear") : syear) + "학년", IniControl.getIni(usd, "login", "aban") + "반" });
            int downnum = edit_adjmaxnum != -1 ? edit_adjmaxnum : 7;
            progressBar1.Maximum = 10 + rows.Count - 1 + downnum;
            if (edit_filename != "") FormSendEvent_max(progressBar1.Maximum);
            make_line_set_field_load_db3m(rows, dbfile, "", olds, news, edit_filename == "" || edit_adjheight, downnum, hap, "", "", "", null, null, edit_past_clipboard, edit_dell_clipboard, "", true, yid, "", null, null, 0, axHwpCtrl1, title, g, null);
            if (g != null) g.Dispose();
            if (savefilename != "") axHwpCtrl1.SaveAs(savefilename);
            progressBar1.Value = progressBar1.Maximum;
            panel_progress.Visible = false;
            Cursor.Current = Cursors.Default;
        }

        #endregion

        #region 주제 지도계획

        /// <summary>
        /// 주제 지도계획: 영역과 주제마다 그 주제를 다룬 수업(교과, 단원, 학습 내용, 교과 영역, 시기)과 총 시수. jong은 범교과("1"), 7대 안전("2"),
        /// 둘을 합친 것("3")이다. hakgi가 "1", "2"면 그 학기의 수업만, jujae가 ""이 아니면 그 이름의 영역이나 주제의 수업만 두고 시수를 다시 센다.
        /// </summary>
        private void p_jujaea_make(string syear, string hakgi, string subjarr, string jong, string jujae, string savefilename)
        {
            g_siilsu_get.Form1 rpFm = new g_siilsu_get.Form1(1);
            bool select = hakgi == "1" || hakgi == "2" || jujae != "";
            // 고를 때는 두 학기를 다 읽고, 시기 칸에 수업 번호(sgno)를 받아 학기를 가른 뒤 get_jujaea처럼 날짜로 바꾼다.
            rpFm.Ee_jujaea_onlysisu = select;
            int maxsisu;
            string st2_sgno;
            List<string> rows = get_jujaea_jong(rpFm, syear, subjarr, jong, out maxsisu, out st2_sgno);
            if (select)
            {
                int st2;
                if (!int.TryParse(st2_sgno, out st2)) st2 = int.MaxValue;
                System.Func<string, string> name = s => s.Split('\r')[0];
                List<string[]> kept = rows.Select(r => r.Split('も')).Where(c =>
                {
                    int sgno;
                    int.TryParse(c[6], out sgno);
                    return (jujae == "" || name(c[0]).Replace(" ", "") == jujae || name(c[1]).Replace(" ", "") == jujae)
                        && (hakgi == "1" ? sgno < st2 : hakgi == "2" ? sgno >= st2 : true);
                }).ToList();
                OleDbConnection Conny = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + (sj_dbpath == "" ? "" : sj_dbpath + "\\") + "year_table.mdb");
                Conny.Open();
                string yynn = IniControl.getIni(".\\printhml.ini", "printjj", "jujaemmdd") == "1" ? "1" : "0";
                rows = kept.Select(c => name(c[0]) + "\r\n(" + kept.Count(k => name(k[0]) == name(c[0])) + ")も"
                    + name(c[1]) + "\r\n(" + kept.Count(k => name(k[0]) == name(c[0]) && name(k[1]) == name(c[1])) + ")も"
                    + string.Join("も", c, 2, 4) + "も" + rpFm.get_mmdd_fromsgno(yynn, c[6], Conny)).ToList();
                Conny.Close();
                maxsisu = rows.Count;
            }
            rpFm.Dispose();
            rows.Insert(0, "영역も주제も교과も단원も학습 내용も교과 영역も시기");
            p_rows_yangsic(syear, hakgi, rows, new List<string> { "○시간" }, new List<string> { maxsisu + "시간" }, "영역^주제", savefilename);
        }

        /// <summary>
        /// 범교과 학습 주제 하나(jj, ""이면 모두)의 학기(hakgi) 지도계획.
        /// </summary>
        public void p_jujaea(string syear, string hakgi, string jj, string savefilename)
        {
            p_jujaea_make(syear, hakgi, "", "1", jj.Replace(" ", ""), savefilename);
        }

        public void p_jujaea_all(string syear, string hakgi, string savefilename)
        {
            p_jujaea(syear, hakgi, "", savefilename);
        }

        public void p_jujaea_dokdo(string syear, string hakgi, string savefilename)
        {
            p_jujaea(syear, hakgi, "독도교육", savefilename);
        }

        public void p_jujaea_hanja(string syear, string hakgi, string savefilename)
        {
            p_jujaea(syear, hakgi, "한자교육", savefilename);
        }

        public void p_jujaea_bogun(string syear, string hakgi, string savefilename)
        {
            p_jujaea(syear, hakgi, "보건교육", savefilename);
        }

        public void p_jujaea_sex(string syear, string hakgi, string savefilename)
        {
            p_jujaea(syear, hakgi, "성교육", savefilename);
        }

        public void p_jujaea_einfo(string syear, string hakgi, string savefilename)
        {
            p_jujaea(syear, hakgi, "정보통신윤리교육", savefilename);
        }

        /// <summary>
        /// 영역별 연간 지도계획: jj "2"는 7대 안전, "3"은 범교과와 7대 안전, 그 밖은 범교과. 과목은 subjarr(""이면 orid.ini)에서.
        /// sj_dbpath가 있으면 그 반의 디비를 읽는다.
        /// </summary>
        public void p_jujaea_youngyuk(string syear, string subjarr, string jj, string savefilename)
        {
            p_jujaea_make(syear, "", subjarr, jj == "2" || jj == "3" ? jj : "1", "", savefilename);
        }

        public void p_jujaea_an(string syear, string subjarr, string savefilename)
        {
            p_jujaea_youngyuk(syear, subjarr, "2", savefilename);
        }

        public void p_jujaea_bum(string syear, string subjarr, string savefilename)
        {
            p_jujaea_youngyuk(syear, subjarr, "1", savefilename);
        }

        public void p_jujaea_buman(string syear, string subjarr, string savefilename)
        {
            p_jujaea_youngyuk(syear, subjarr, "3", savefilename);
        }

        #endregion

        #region 창의적 체험활동

        /// <summary>
        /// 학교 공유 창체 진도표(changche_h.mdb)의 syear학년 지도계획: 영역마다 학기, 단원, 활동 내용, 준비물, 관련 주제.
        /// </summary>
        public void p_changche_hakgong(string syear, string savefilename)
        {
            g_siilsu_get.Form1 f = new g_siilsu_get.Form1(1);
            OleDbConnection Conn = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=changche_h.mdb");
            Conn.Open();
            List<string> rows = new List<string> { "영역も학기も단원も활동 내용も준비물も관련 주제" };
            foreach (char c in "자동봉진")
            {
                OleDbDataReader dr = new OleDbCommand("Select sgs, y_h, sdan, ssub, sjun, sp_t From [" + f.conv_changche_yungyuk_fullname(c.ToString()) + "] Where y" + syear + " = '1' order by y_h, sdan, sun, sno", Conn).ExecuteReader();
                while (dr.Read()) rows.Add(dr[0] + "も" + (dr[1].ToString() == "0" ? "1, 2학기" : dr[1] + "학기") + "も" + dr[2] + "も" + dr[3] + "も" + dr[4] + "も" + dr[5]);
                dr.Close();
            }
            Conn.Close();
            f.Dispose();
            p_rows_yangsic(syear, "", rows, new List<string>(), new List<string>(), "영역^학기", savefilename);
        }

        /// <summary>
        /// 학급 창체 실시 현황: 두 학기 진도표(sj1, sj2.mdb)의 창에서 실시한 수업마다 학기, 영역, 날짜, 단원, 활동 내용.
        /// </summary>
        public void p_chang_hsj(string savefilename)
        {
            OleDbConnection Conny = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=year_table.mdb");
            Conny.Open();
            List<string> rows = new List<string> { "학기も영역も날짜も단원も활동 내용" };
            foreach (string h in new[] { "1", "2" })
            {
                OleDbConnection Conn = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=sj" + h + ".mdb");
                Conn.Open();
                OleDbDataReader dr = new OleDbCommand("Select sgs, sgno, sdan, ssub From 창 Where sgno <> '' and sgno is not null order by sno", Conn).ExecuteReader();
                while (dr.Read()) rows.Add(h + "학기も" + dr[0] + "も" + conv_sgno_mmdd(dr[1].ToString(), Conny) + "も" + dr[2] + "も" + dr[3]);
                dr.Close();
                Conn.Close();
            }
            Conny.Close();
            p_rows_yangsic("", "", rows, new List<string>(), new List<string>(), "학기", savefilename);
        }

        /// <summary>
        /// 학년 창체 실시 현황: 두 학기 진도표의 창(과 행의 창체)에서 영역, 주제, 단원마다 활동 내용과 실시 시수, 끝에 합계.
        /// </summary>
        public void p_chang_hsy2(string syear, string savefilename)
        {
            int[] hap;
            List<string> rows = new g_siilsu_get.Form1(1).get_changche_hsy2(syear, out hap);
            rows.Insert(0, "영역も주제も단원も활동 내용も시수");
            rows.Add("계もももも" + hap.Sum());
            p_rows_yangsic(syear, "", rows, new List<string>(), new List<string>(), "영역^주제", savefilename);
        }

        /// <summary>
        /// 학년별 창체 편성 현황: 학교 시수 편성(gsisup.mdb changche_y학년)의 영역, 활동마다 syear학년의 시수, 끝에 합계.
        /// </summary>
        public void p_chang_hsy(string syear, string savefilename)
        {
            int[] hap;
            List<string> rows = new g_siilsu_get.Form1(1).get_changche_hsy(syear, out hap);
            rows.Insert(0, "영역も활동も시수");
            rows.Add("계もも" + hap.Sum());
            p_rows_yangsic(syear, "", rows, new List<string>(), new List<string>(), "영역", savefilename);
        }

        /// <summary>
        /// 학교 창체 편성 현황: 영역, 활동마다 1~6학년의 시수(gsisup.mdb changche_y1~6), 끝에 학년별 합계.
        /// </summary>
        public void p_chang_hs(string savefilename)
        {
            OleDbConnection Conn_g = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=gsisup.mdb");
            Conn_g.Open();
            int[] hap;
            List<string> rows = new g_siilsu_get.Form1(1).get_changche_hs(out hap, Conn_g);
            Conn_g.Close();
            rows.Insert(0, "영역も활동も1학년も2학년も3학년も4학년も5학년も6학년");
            rows.Add("계もも" + string.Join("も", hap));
            p_rows_yangsic("", "", rows, new List<string>(), new List<string>(), "영역", savefilename);
        }

        #endregion

        #region 수행평가

        /// <summary>
        /// 수행평가 계획(suh_s.mdb): 과목(subjlist, null이면 orid.ini [subjlong])마다 그 학기의 평가. jj 0은 과목 차례, 1은 평가 시기 차례,
        /// 2는 학교의 주 차례(월, 주 칸)다. sunchall이면 성취기준을 글로, 아니면 기호만 쓴다. title이 ""이 아니면 양식의 "○○ 안내"를 바꾼다.
        /// </summary>
        private void p_suh_plan_make(string syear, string hakgi, List<string> subjlist, int jj, bool sunchall, string title, string savefilename)
        {
            if (subjlist == null) subjlist = IniControl.getIni(".\\orid.ini", "subjlong", syear).Split(',').Where(s => s != "").ToList();
            g_siilsu_get.Form1 f = new g_siilsu_get.Form1(1);
            OleDbConnection Conn_suhs = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=suh_s.mdb");
            Conn_suhs.Open();
            int[] nums;
            List<string> rows = jj == 0 ? f.suh_plan(hakgi, subjlist, out nums, sunchall, Conn_suhs)
                : jj == 1 ? f.suh_plan2(hakgi, subjlist, out nums, sunchall, Conn_suhs)
                : f.suh_plan_aweekt(hakgi, subjlist, out nums, Conn_suhs).Select(s => s.Split('も'))
                    .Select(c => c[2] + "월も" + c[3] + "주も" + c[1] + "も" + string.Join("も", c, 4, 4)).ToList();
            Conn_suhs.Close();
            f.Dispose();
            rows.Insert(0, jj == 2 ? "월も주も과목も단원も평가 내용も영역も평가 방법" : "과목も단원も평가 내용も영역も시기も평가 방법も성취기준");
            List<string> olds = new List<string> { "○-○-○" };
            List<string> news = new List<string> { get_suhdan() };
            if (title != "")
            {
                olds.Add("○○ 안내");
                news.Add(title);
            }
            p_rows_yangsic(syear, hakgi, rows, olds, news, new[] { "과목", "시기", "월^주" }[jj], savefilename);
        }

        /// <summary>
        /// 수행평가 안내: 고른 과목(subjlist)의 평가를 시기 차례로, 성취기준은 기호만. arg1은 안내의 제목.
        /// </summary>
        public void p_suh_all(string syear, string hakgi, List<string> subjlist, string arg1, string savefilename)
        {
            p_suh_plan_make(syear, hakgi, subjlist, 1, false, arg1, savefilename);
        }

        public void p_suh_plan(string syear, string hakgi, List<string> subjlist, string savefilename)
        {
            p_suh_plan_make(syear, hakgi, subjlist, 0, true, "", savefilename);
        }

        public void p_suh_plan1(string syear, string hakgi, List<string> subjlist, string savefilename)
        {
            p_suh_plan_make(syear, hakgi, subjlist, 0, false, "", savefilename);
        }

        public void p_suh_plan2(string syear, string hakgi, List<string> subjlist, string savefilename)
        {
            p_suh_plan_make(syear, hakgi, subjlist, 1, true, "", savefilename);
        }

        public void p_suh_plan2s(string syear, string hakgi, List<string> subjlist, string savefilename)
        {
            p_suh_plan_make(syear, hakgi, subjlist, 1, false, "", savefilename);
        }

        public void p_suh_plan_a(string syear, string hakgi, List<string> subjlist, string savefilename)
        {
            p_suh_plan_make(syear, hakgi, subjlist, 2, true, "", savefilename);
        }

        /// <summary>
        /// 과목 차례의 수행평가 계획을 양식 suhp6, suhp7의 칸으로.
        /// </summary>
        public void p_suh_plan6(string syear, string hakgi, List<string> subjlist, string savefilename)
        {
            p_suh_plan(syear, hakgi, subjlist, savefilename);
        }

        public void p_suh_plan7(string syear, string hakgi, List<string> subjlist, string savefilename)
        {
            p_suh_plan(syear, hakgi, subjlist, savefilename);
        }

        #endregion
    }
}
