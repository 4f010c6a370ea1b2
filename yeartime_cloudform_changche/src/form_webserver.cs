using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Linq;
using System.Windows.Forms;
using dravalio.schoolmaster.inicls;

namespace dravalio.schoolmaster.yeartime_cloudform_changche
{
    /// <summary>
    /// 클라우드에서 내려받은 창체 진도표의 적용: 학년공유 "n학기-학년-창체"(창 표, yeartime_cloudform과 같은 꼴)와
    /// 학교공유 "0학기-0-창체"(changche_h.mdb 꼴: 창체 영역과 과목 이름의 표, 줄마다 쓰는 학년 y1~y6과 학기 y_h, 0은 두 학기).
    /// </summary>
    public class form_webserver : Form
    {
        private static readonly string hakgong_file = "webdown/0학기-0-창체";
        private bool fix_changyungyuk;

        public form_webserver()
        {
        }

        /// <summary>
        /// 1, 2학년: 적용한 창 표의 영역 자율활동, 봉사활동을 자율⋅자치활동으로 고친다.
        /// </summary>
        public bool Ee_fix_changyungyuk
        {
            set { fix_changyungyuk = value; }
        }

        /// <summary>
        /// 내려받은 학년공유 창체 진도표들을 그 학기 창 표로 바꾼다. 모두 바꾸었으면 true.
        /// </summary>
        public bool apply_webdown_time(List<string> webnames)
        {
            yeartime_cloudform.form_webserver fw = new yeartime_cloudform.form_webserver();
            bool ok = fw.apply_webdown_time(webnames);
            fw.Dispose();
            if (!ok || !fix_changyungyuk) return ok;
            foreach (string name in webnames)
            {
                OleDbConnection Conn = open("sj" + name[0] + ".mdb");
                new OleDbCommand("update 창 set sgs = '자율⋅자치활동' where sgs in ('자율활동', '봉사활동')", Conn).ExecuteNonQuery();
                Conn.Close();
            }
            return ok;
        }

        /// <summary>
        /// 학교공유 창체 진도표(webdown\0학기-0-창체)에서 이 학년이 쓰는 줄을 진도표 끝에 더한다. cc는 학기(0은 두 학기),
        /// subjlist는 ','로 이은 표 이름(담임: 공유 표 이름, 전담: "학년과목_반")이고 ""이면 모두다. 창체 영역의 줄은 창 표에
        /// 그 영역으로, 과목 표의 줄은 이름 첫 글자의 표에 들어간다. newtable이면 바로 새로 만든 진도표여서 그대로 더하고, 아니면
        /// 단원과 학습 내용이 같은 줄이 이미 있는 것은 건너뛴다. hakgi_both이면 두 학기에 쓰는 줄(y_h 0)도 더한다.
        /// 한 줄이라도 더했으면 true.
        /// </summary>
        public bool apply_webdown_chanhche_h(string cc, bool newtable, bool hakgi_both, string subjlist)
        {
            string ayear = IniControl.getIni(".\\usd.ini", "login", "ayear");
            List<string> picked = subjlist.Split(',').ToList();
            List<string> jdkeys = new List<string>();
            if (ayear == "0")
            {
                g_siilsu_get.Form1 gs = new g_siilsu_get.Form1(1);
                jdkeys = gs.jundam_subj_tablelist("");
                gs.Dispose();
            }

            OleDbConnection Connh = open(hakgong_file);
            List<string> shared = Connh.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, new object[] { null, null, null, "TABLE" }).Rows
                .Cast<DataRow>().Select(r => r[2].ToString()).Where(t => t.Contains("TMPCLP") == false).ToList();
            bool applied = false;
            foreach (string hakgi in cc == "0" ? new[] { "1", "2" } : new[] { cc })
            {
                OleDbConnection Conn = open("sj" + hakgi + ".mdb");
                foreach (string t in shared)
                {
                    bool area = t.EndsWith("활동");
                    // { 진도표 표, 학년 }
                    List<string[]> targets = ayear != "0" ? new List<string[]> { new[] { area ? "창" : t[0].ToString(), ayear, t } }
                        : jdkeys.Where(k => !area && k[1] == t[0]).Select(k => new[] { k, k[0].ToString(), k }).ToList();
                    foreach (string[] target in targets)
                    {
                        if ((subjlist != "" && !picked.Contains(target[2])) || Conn.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, new object[] { null, null, target[0], "TABLE" }).Rows.Count == 0) continue;
                        applied |= add_rows(Connh, t, Conn, target[0], target[1], hakgi, hakgi_both, newtable, area);
                    }
                }
                Conn.Close();
            }
            Connh.Close();
            return applied;
        }

        /// <summary>
        /// 공유 표 t에서 학년 grade, 학기 hakgi가 쓰는 줄을 진도표 표 target 끝에 sno를 이어 더한다. area이면 영역(sgs)은 t다.
        /// </summary>
        private static bool add_rows(OleDbConnection Connh, string t, OleDbConnection Conn, string target, string grade, string hakgi, bool hakgi_both, bool newtable, bool area)
        {
            HashSet<string> have = new HashSet<string>();
            OleDbDataReader rs = new OleDbCommand("Select sdan, ssub From [" + target + "]", Conn).ExecuteReader();
            while (rs.Read()) have.Add(rs[0] + "レ" + rs[1]);
            rs.Close();
            object mx = new OleDbCommand("Select max(sno) From [" + target + "]", Conn).ExecuteScalar();
            int sno = mx is System.DBNull ? 0 : System.Convert.ToInt32(mx);

            bool added = false;
            OleDbCommand cm = new OleDbCommand("Select sdan, ssub, sgs, sgt, sjun, stjun, sp_t, ayoung From [" + t + "] where [y" + grade + "] = '1' and (y_h = ? or y_h = ?) order by sun, sno", Connh);
            cm.Parameters.AddWithValue("@y_h", hakgi);
            cm.Parameters.AddWithValue("@y_h", hakgi_both ? "0" : hakgi);
            OleDbDataReader odr = cm.ExecuteReader();
            while (odr.Read())
            {
                if (!newtable && have.Contains(odr[0] + "レ" + odr[1])) continue;
                OleDbCommand ci = new OleDbCommand("insert into [" + target + "] (sno, sdan, ssub, sgs, sgt, sjun, stjun, sp_t, ayoung) values (?, ?, ?, ?, ?, ?, ?, ?, ?)", Conn);
                ci.Parameters.AddWithValue("@sno", ++sno);
                for (int i = 0; i < 8; i++) ci.Parameters.AddWithValue("@v", i == 2 && area ? t : odr[i].ToString());
                ci.ExecuteNonQuery();
                added = true;
            }
            odr.Close();
            return added;
        }

        private static OleDbConnection open(string db)
        {
            OleDbConnection Conn = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + db);
            Conn.Open();
            return Conn;
        }
    }
}
