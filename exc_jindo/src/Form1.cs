using System.Collections.Generic;
using System.Data.OleDb;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using dravalio.schoolmaster.inicls;
using dravalio.schoolmaster.smhamsu;

namespace dravalio.schoolmaster.exc_jindo
{
    /// <summary>
    /// 진도표(sj1.mdb, sj2.mdb의 과목 표)를 엑셀 파일로 저장하고 엑셀 파일에서 불러온다. 엑셀 꼴은 전담 진도표의 엑셀 저장과 같다:
    /// empty0 시트에 줄마다 출력순, 학년, 학기, 편제(과목 이름), 단원, 학습내용, 쪽수, 보조쪽수, 해당차시, 전체차시, 준비물.
    /// </summary>
    public class Form1 : Form
    {
        private const string excel_option = ";Extended Properties=\"Excel 12.0 Xml;HDR=yes\"";

        public Form1(int mode)
        {
        }

        /// <summary>
        /// 과목들의 hakgi 학기 진도표를 빈 양식(prt_db\exc\sampexl.xlsx)에서 새로 만든 excel\sampexl.xlsx에 차례로 적는다.
        /// yungyuk이면 과목 기호 자, 동, 봉, 진은 창 표에서 그 영역(sgs)의 줄이다. printhml.ini [set] sjbigoj가 "2"이면 학습내용
        /// 뒤에 주제어를 " 【주제어】"로 붙인다.
        /// </summary>
        public void save_jindo_excel(List<string> subjects, int hakgi, bool yungyuk, string ayear)
        {
            bool view_jujae = IniControl.getIni(".\\printhml.ini", "set", "sjbigoj") == "2";
            string emptyf = @"./excel/sampexl.xlsx";
            System.IO.File.Copy(@"./prt_db/exc/sampexl.xlsx", emptyf, true);

            OleDbConnection Conn2 = new OleDbConnection("Provider=Microsoft.ACE.OLEDB.12.0;Data Source=" + emptyf + excel_option);
            Conn2.Open();
            OleDbConnection Conn = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=sj" + hakgi + ".mdb");
            Conn.Open();
            foreach (string subj in subjects)
            {
                string fullname = subj.convert_to_fullname(ayear);
                string strt = "Select sdan, ssub, sgs, sgt, scs, sct, sjun, sp_t From [" + subj + "] order by sno";
                string area = yungyuk ? get_youngyuk(subj, ayear) : "";
                if (area != "")
                {
                    fullname = area;
                    strt = "Select sdan, ssub, sgs, sgt, scs, sct, sjun, sp_t From 창 where sgs = ? order by sno";
                }
                OleDbCommand Command1 = new OleDbCommand(strt, Conn);
                if (area != "") Command1.Parameters.AddWithValue("@sgs", area);
                OleDbDataReader Reader1 = Command1.ExecuteReader();
                // 출력순은 과목마다 1부터
                int n_num = 1;
                while (Reader1.Read())
                {
                    string ssub = Reader1[1].ToString();
                    if (view_jujae && Reader1[7].ToString().Trim() != "") ssub += " 【" + Reader1[7].ToString().Trim() + "】";
                    OleDbCommand Command2 = new OleDbCommand("insert into [empty0$] values(?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?)", Conn2);
                    foreach (string rv in new string[] { n_num.ToString(), ayear, hakgi.ToString(), fullname, Reader1[0].ToString(), ssub,
                        Reader1[2].ToString(), Reader1[3].ToString(), Reader1[4].ToString(), Reader1[5].ToString(), Reader1[6].ToString() })
                        Command2.Parameters.AddWithValue("?", rv);
                    Command2.ExecuteNonQuery();
                    n_num++;
                }
                Reader1.Close();
            }
            Conn.Close();
            Conn2.Close();
        }

        /// <summary>
        /// 엑셀 파일(save_jindo_excel의 꼴)에서 ayear학년 hakgi학기 줄을 과목마다 읽어 그 과목 표의 줄들을 바꾼다. 편제가 과목 이름인
        /// 줄이 하나도 없는 과목은 그대로 둔다. 학습내용 끝의 " 【…】"는 주제어(sp_t)로 돌린다.
        /// </summary>
        public void load_jindo_excel(List<string> subjects, int hakgi, string ayear, string file)
        {
            List<object[]> rows = new List<object[]>();
            OleDbConnection Conn2 = new OleDbConnection("Provider=Microsoft.ACE.OLEDB.12.0;Data Source=" + file + excel_option);
            Conn2.Open();
            OleDbDataReader Reader2 = new OleDbCommand("select * from [empty0$]", Conn2).ExecuteReader();
            while (Reader2.Read())
            {
                object[] row = new object[11];
                for (int i = 0; i < row.Length; i++) row[i] = Reader2[i].ToString();
                rows.Add(row);
            }
            Reader2.Close();
            Conn2.Close();

            OleDbConnection Conn = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=sj" + hakgi + ".mdb");
            Conn.Open();
            foreach (string subj in subjects)
            {
                string fullname = subj.convert_to_fullname(ayear);
                List<object[]> mine = rows.FindAll(r => (string)r[1] == ayear && (string)r[2] == hakgi.ToString() && (string)r[3] == fullname);
                if (mine.Count == 0) continue;
                new OleDbCommand("delete from [" + subj + "]", Conn).ExecuteNonQuery();
                int sno = 1;
                foreach (object[] r in mine)
                {
                    Match m = Regex.Match((string)r[5], @"^(.*) 【(.*)】$", RegexOptions.Singleline);
                    OleDbCommand Command1 = new OleDbCommand("insert into [" + subj + "] (sno, sdan, ssub, sgs, sgt, scs, sct, sjun, sp_t) values (?, ?, ?, ?, ?, ?, ?, ?, ?)", Conn);
                    foreach (object v in new object[] { sno++, r[4], m.Success ? m.Groups[1].Value : r[5], r[6], r[7], r[8], r[9], r[10], m.Success ? m.Groups[2].Value : "" })
                        Command1.Parameters.AddWithValue("?", v);
                    Command1.ExecuteNonQuery();
                }
            }
            Conn.Close();
        }

        /// <summary>
        /// 창체 영역 기호의 영역 이름(창 표의 sgs). 1, 2학년의 자는 자율⋅자치활동이다. 영역 기호가 아니면 "".
        /// </summary>
        private static string get_youngyuk(string subj, string ayear)
        {
            switch (subj)
            {
                case "자": return ayear == "1" || ayear == "2" ? "자율⋅자치활동" : "자율활동";
                case "동": return "동아리활동";
                case "봉": return "봉사활동";
                case "진": return "진로활동";
                default: return "";
            }
        }
    }
}
