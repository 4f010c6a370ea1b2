using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using dravalio.schoolmaster.inicls;

namespace dravalio.schoolmaster.school_schedule
{
    /// <summary>
    /// 학교 일정(월간행사)의 함수 모음: 학교 번호, 글쓴이 확인, 서버(web_hamsu_ss)에서 지우기, 월간 계획 출력.
    /// 알림은 생성자가 받은 부르는 창의 위치와 크기 가운데에 뜬다.
    /// </summary>
    public class Form1 : Form
    {
        Point pr_point;
        Size pr_size;

        public Form1(int anyok)
        {
        }

        public Form1(int anyok, Point p_location, Size p_size)
        {
            pr_point = p_location;
            pr_size = p_size;
        }

        /// <summary>
        /// 지역(jiyuk)과 학교(ahak)로 학교 등록 서버에서 학교 번호를 찾는다. 등록 서버는 쓸 수 없으므로(대역) 언제나 ""(등록 안 됨)이다.
        /// </summary>
        public string get_haksno_fromdb(string jiyuk, string ahak)
        {
            return "";
        }

        /// <summary>
        /// 일정의 글쓴이(11번 칸)가 writer일 때만 true.
        /// </summary>
        public bool can_edit(string record, string writer)
        {
            string[] f = record.Split('レ');
            return f.Length > 11 && f[11] == writer;
        }

        /// <summary>
        /// 일정들을 서버에서 지운다. check_writer이면 writer가 쓴 일정만 지울 수 있어서, 남의 일정이 하나라도 있으면 아무것도 지우지 않는다.
        /// message이면 그때와 실패했을 때 알린다.
        /// </summary>
        public bool dell_iljung_web(List<string> records, string writer, bool check_writer, bool message)
        {
            if (check_writer && !records.TrueForAll(r => can_edit(r, writer)))
            {
                if (message) popup("본 글은 작성한 본인만 수정이나 삭제를 할 수 있습니다.", pr_point, pr_size);
                return false;
            }
            dravalio.web_hamsu_ss.Form1 w = new dravalio.web_hamsu_ss.Form1(1);
            bool ok = !w.ss_delete_iljung_webdb(records).Contains("ロ");
            w.Dispose();
            if (!ok && message) popup("삭제하는 데 실패했습니다.", pr_point, pr_size);
            return ok;
        }

        /// <summary>
        /// yymm(yyyyMM, ""는 이번 달)의 월간 행사 계획: 그 달의 달력 칸마다 그날 출력할 행사(ss_select_iljung_hangsaprint)를 적어
        /// .\hwp\월간행사계획.hwp(HWPML)로 쓰고 연다. grade는 -1(모든 학년)만 쓰이고, writer는 쓰지 않는다.
        /// </summary>
        public void print_month_plane_calender(string yymm, int grade, string haksno, string writer)
        {
            DateTime first = yymm == "" ? DateTime.Today : DateTime.ParseExact(yymm, "yyyyMM", null);
            first = new DateTime(first.Year, first.Month, 1);
            // 1, 2월은 앞 학년도다.
            string year = (first.Month < 3 ? first.Year - 1 : first.Year).ToString();
            dravalio.web_hamsu_ss.Form1 w = new dravalio.web_hamsu_ss.Form1(1);
            string wht = w.ss_select_iljung_hangsaprint(year, haksno, "0", "행사");
            w.Dispose();

            int days = DateTime.DaysInMonth(first.Year, first.Month);
            List<string>[] naes = Enumerable.Range(0, days + 1).Select(n => new List<string>()).ToArray();
            if (wht != "ロ")
            {
                foreach (string r in wht.Split('ヲ'))
                {
                    string[] f = r.Split('レ');
                    foreach (string ymd in f[6].Split(','))
                    {
                        if (ymd.Length == 8 && ymd.StartsWith(first.ToString("yyyyMM"))) naes[int.Parse(ymd.Substring(6))].Add(f[3]);
                    }
                }
            }

            g_siilsu_get.Form1 v1 = new g_siilsu_get.Form1(1);
            StringBuilder rpt = new StringBuilder(v1.get_fromfile("./prt_db/sisucheck/sisucheck1/sisucheck_pfdb_1pre"));
            string[] gfonts = IniControl.getIni(".\\printhml.ini", "gyangsic", "gfont").Split('ロ');
            rpt.Replace("レ폰트1", gfonts[4]);
            rpt.Replace("レ폰트2", gfonts[0]);
            rpt.Replace("レ폰트3", gfonts[3]);
            rpt.Replace("レ배경색1", gfonts[5]);
            rpt.Replace("レ배경색2", gfonts[6]);
            rpt.Append(v1.get_fromfile("./prt_db/month_plan/month_pfdb_2tablehead"));
            rpt.Replace("レ제목", first.Year + "년 " + first.Month + "월 월간 행사");

            // 한 줄이 한 주(일~토)이고 칸마다 날과 그날의 행사를 한 문단씩 적는다.
            string row = v1.get_fromfile("./prt_db/month_plan/month_pfdb_3row");
            int start = (int)first.DayOfWeek;
            int weeks = (start + days + 6) / 7;
            for (int wk = 0; wk < weeks; wk++)
            {
                StringBuilder tr = new StringBuilder(row);
                for (int k = 0; k < 7; k++)
                {
                    int d = wk * 7 + k - start + 1;
                    tr.Replace("レ" + k + "칸", d < 1 || d > days ? v1.get_tag2("2", "2", "")
                        : v1.get_tag2("2", "2", d.ToString()) + (naes[d].Count == 0 ? "" : v1.get_tag2("2", "3", string.Join("\n", naes[d]))));
                }
                tr.Replace("レ로에", (wk + 1).ToString());
                rpt.Append(tr);
            }
            rpt.Replace("レ로카운트", (weeks + 1).ToString());
            rpt.Append(v1.get_fromfile("./prt_db/sisucheck/sisucheck1/sisucheck_pfdb_5tail"));
            v1.Dispose();

            File.WriteAllText("./hwp/월간행사계획.hwp", rpt.ToString());
            Process.Start("./hwp/월간행사계획.hwp");
        }

        /// <summary>
        /// 확인 단추 하나인 알림. p, s(부르는 창의 위치와 크기)가 비었으면 화면 가운데에 뜬다.
        /// </summary>
        internal static void popup(string message, Point p, Size s)
        {
            kjuclass.Form1 f = new kjuclass.Form1(1, true, message, "확 인", "아니오", "취소", kjuclass.Form1.poptext_aligion.Center)
            {
                kju_image_view = true,
                kju_image = kjuclass.Form1.image_selection.Cancel,
                kju_Parent_location = p,
                kju_Parent_size = s,
                kju_X_move = -10
            };
            f.ShowDialog();
            f.Dispose();
        }
    }
}
