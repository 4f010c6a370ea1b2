using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Drawing;
using System.IO;
using System.Net.NetworkInformation;
using System.Text.RegularExpressions;
using dravalio.schoolmaster.inicls;

namespace dravalio.schoolmaster.smhamsu
{
    /// <summary>
    /// 여러 부분이 함께 쓰는 함수: 인터넷 연결, 사용자 등록·로그인, 과목 이름, 검정 교과서, 진도표 복사.
    /// </summary>
    public class Class1
    {
        private static readonly Dictionary<string, string> longname = new Dictionary<string, string>
        {
            { "국", "국어" }, { "수", "수학" }, { "사", "사회" }, { "과", "과학" }, { "도", "도덕" }, { "음", "음악" }, { "미", "미술" },
            { "체", "체육" }, { "실", "실과" }, { "영", "영어" }, { "바", "바른생활" }, { "슬", "슬기로운생활" }, { "즐", "즐거운생활" },
            { "창", "창의적체험할동" }
        };

        /// <summary>
        /// 진도표를 복사할 때 그 과목의 ...mm, ...cc 표 내용도 지운다.
        /// </summary>
        public bool Ee_dell_jindo_mmcc { get; set; }

        public static bool IsConnectedToInternet()
        {
            return NetworkInterface.GetIsNetworkAvailable();
        }

        /// <summary>
        /// 학교로 등록한 사용자가 아니면 true. 등록 서버는 쓸 수 없으므로(대역) 언제나 "등록 안 됨"이다.
        /// </summary>
        public static bool reg_user_not()
        {
            return true;
        }

        /// <summary>
        /// 클라우드 작업 전에 서버 로그인을 확인한다. 로그인 서버는 쓸 수 없으므로(대역) 언제나 알림을 띄우고 false.
        /// </summary>
        public bool loginuserok()
        {
            kjuclass.Form1 pop = new kjuclass.Form1(1, true, "로그인 서버에 연결할 수 없습니다.\r\n로그인 후에 다시 시도해 주세요.", "확 인", "아니오", "취소", kjuclass.Form1.poptext_aligion.center)
            {
                kju_margin_x = 20,
                kju_image_view = true,
                kju_image_size = new Size(40, 40),
                kju_image = kjuclass.Form1.image_selection.warning,
                kju_X_move = -10
            };
            pop.ShowDialog();
            pop.Dispose();
            return false;
        }

        /// <summary>
        /// 진도표 파일(sj1.mdb, sj2.mdb)을 backup_db\사용자 폴더에 복사해 둔다.
        /// </summary>
        public static void copy_sj_to_backupdir()
        {
            string dir = "backup_db/" + IniControl.getIni(@".\usd.ini", "login", "user");
            Directory.CreateDirectory(dir);
            foreach (string f in new[] { "sj1.mdb", "sj2.mdb" })
            {
                if (File.Exists(f)) File.Copy(f, dir + "/" + f, true);
            }
        }

        /// <summary>
        /// 한 글자 과목 기호의 긴 이름. 모르는 기호는 "".
        /// </summary>
        public static string convert_tolongname(string shortname)
        {
            string s;
            return longname.TryGetValue(shortname, out s) ? s : "";
        }

        /// <summary>
        /// 과목 기호의 온 이름. 창체 영역 기호는 창의적체험활동이고, 모르는 기호는 null.
        /// </summary>
        public static string convert_to_fullname(string shortname)
        {
            if (shortname.Length == 1 && "자동봉진안창".Contains(shortname)) return "창의적체험활동";
            string s = convert_tolongname(shortname);
            return s == "" ? null : s;
        }

        /// <summary>
        /// 이어지는 차시 표시(" -n-")를 뗀 학습 내용. "주제 -3-"은 "주제".
        /// </summary>
        public static string get_continue_nae(string nae)
        {
            Match m = Regex.Match(nae, @"^(.*) -(\d+)-$", RegexOptions.Singleline);
            return m.Success ? m.Groups[1].Value : nae;
        }

        /// <summary>
        /// "주제 -n-"이면 "주제" + 'ロ' + n, 이어지는 차시가 아니면 "0".
        /// </summary>
        public static string get_continue_nae_chasi(string nae)
        {
            Match m = Regex.Match(nae, @"^(.*) -(\d+)-$", RegexOptions.Singleline);
            return m.Success ? m.Groups[1].Value + "ロ" + m.Groups[2].Value : "0";
        }

        /// <summary>
        /// 학년과 과목의 검정 교과서 기호(A, B, ...). gumjung은 3, 4, 5, 6학년 차례로 '_'로 나눈 문자열이고,
        /// 3·4학년은 체음미영사수과, 5·6학년은 실체음미영사수과 차례로 한 글자씩이다. 검정이 아니면 "".
        /// </summary>
        public static string get_gumsubj_a(string ayear, string subj, string[] gumjung)
        {
            string order = ayear == "3" || ayear == "4" ? "체음미영사수과" : ayear == "5" || ayear == "6" ? "실체음미영사수과" : "";
            int seg = "3456".IndexOf(ayear);
            int k = subj.Length == 1 ? order.IndexOf(subj) : -1;
            if (ayear.Length != 1 || seg < 0 || k < 0 || gumjung.Length <= seg || gumjung[seg].Length <= k) return "";
            return gumjung[seg][k].ToString();
        }

        /// <summary>
        /// smm.ini [gumjung] subj에 고른 검정 교과서 기호.
        /// </summary>
        public static string get_gumjungsubj(string ayear, string subj)
        {
            return get_gumsubj_a(ayear, subj, IniControl.getIni(@".\smm.ini", "gumjung", "subj").Split('_'));
        }

        /// <summary>
        /// 과목 + 검정 기호. 진도표 원본(sjall*.mdb) 표 이름은 학년 + 이것(+ "_" + 유형)이다.
        /// </summary>
        public static string get_gumjungsubj_asubj1(string ayear, string subj)
        {
            return subj + get_gumjungsubj(ayear, subj);
        }

        /// <summary>
        /// 과목마다 고른 검정 교과서의 진도표 원본을 두 학기 진도표(dbprefix1, 2.mdb)의 과목 표로 복사한다. ban "0"은 담임이다.
        /// </summary>
        public void copy_jindo_table(string dbprefix, List<string> subjs, string ban, string ayear)
        {
            foreach (string subj in subjs)
            {
                foreach (string hakgi in new[] { "1", "2" }) copy_table(dbprefix, hakgi, ayear + get_gumjungsubj_asubj1(ayear, subj), subj, true);
            }
        }

        /// <summary>
        /// 전담 진도표: 열쇠 "학년_과목_반"마다 원본을 "학년과목_반" 표로 복사한다.
        /// </summary>
        public void copy_jindo_table_j(string dbprefix, List<string> keys, string ban)
        {
            copy_jindo_table_j(dbprefix, keys, ban, IniControl.getIni(@".\smm.ini", "gumjung", "subj").Split('_'), true);
        }

        /// <summary>
        /// overwrite가 false이면 이미 있는 표는 두고 없는 표만 만든다.
        /// </summary>
        public void copy_jindo_table_j(string dbprefix, List<string> keys, string ban, string[] gumjung_subj, bool overwrite)
        {
            foreach (string key in keys)
            {
                string[] k = key.Split('_');
                foreach (string hakgi in new[] { "1", "2" })
                    copy_table(dbprefix, hakgi, k[0] + k[1] + get_gumsubj_a(k[0], k[1], gumjung_subj), k[0] + k[1] + "_" + k[2], overwrite);
            }
        }

        /// <summary>
        /// 한 학기의 원본 표 하나를 진도표로 복사한다. 원본이 없거나 실패하면 false.
        /// </summary>
        public bool copy_directly_jindo_table(string dbprefix, string fromtable, string totable, string hakgi)
        {
            return copy_table(dbprefix, hakgi, fromtable, totable, true);
        }

        private bool copy_table(string dbprefix, string hakgi, string fromtable, string totable, bool overwrite)
        {
            string alldb = dbprefix + "all" + hakgi + ".mdb";
            OleDbConnection con = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + dbprefix + hakgi + ".mdb");
            try
            {
                con.Open();
                // 원본이 없으면 여기서 오류가 나서 진도표는 그대로 남는다.
                new OleDbCommand("select count(*) from [" + fromtable + "] in '" + alldb + "'", con).ExecuteScalar();
                if (has_table(con, totable))
                {
                    if (!overwrite) return true;
                    new OleDbCommand("drop table [" + totable + "]", con).ExecuteNonQuery();
                }
                new OleDbCommand("select * into [" + totable + "] from [" + fromtable + "] in '" + alldb + "'", con).ExecuteNonQuery();
                if (Ee_dell_jindo_mmcc)
                {
                    foreach (string mc in new[] { "mm", "cc" })
                    {
                        if (has_table(con, totable + mc)) new OleDbCommand("delete from [" + totable + mc + "]", con).ExecuteNonQuery();
                    }
                }
                return true;
            }
            catch
            {
                return false;
            }
            finally
            {
                con.Close();
            }
        }

        private static bool has_table(OleDbConnection con, string table)
        {
            return con.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, new object[] { null, null, table, "TABLE" }).Rows.Count > 0;
        }
    }
}
