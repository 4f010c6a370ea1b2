/*
 * Builds one grade's class-day and class-hour check sheet from database reads and saves it. The
 * connection serves the week, day, hour and event reads and is closed before any rows are built.
 * Each of two parts gets one row per week: month, week, each day with its hours below, the day
 * count, the hour count and the events. A sum row closes each part, and a further total row is
 * added after the second part.
 */
using System.Windows.Forms;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Linq;

namespace dravalio.schoolmaster.hf_save_sisucheck12
{
    public partial class Form1 : Form
    {
        private void save_sisucheck3_hml_f(string yyear)
        {
            // Passes false, so events that fall on different dates for different classes stay on
            // their usual dates.
            save_sisucheck3_hml_f(yyear, false);
        }

        /// <summary>
        /// 한 학년(yyear)의 수업일수 및 시수 확인표. 주마다 월~토의 날과 그날 시수, 수업일수, 시수, 그 학년 행사를 쓴다.
        /// showbanh이면 반별로 날짜가 다른 행사(banh_bigo)를 그 반의 날짜에 "(3-2)"처럼 반을 붙여 쓰고, 본래 날짜에서는 뺀다.
        /// </summary>
        private void save_sisucheck3_hml_f(string yyear, bool showbanh)
        {
            g_siilsu_get.Form1 v1 = new g_siilsu_get.Form1(1);
            OleDbConnection movConn = new OleDbConnection(ConStr2);
            movConn.Open();

            get_ilsu_sisu(v1, yyear, movConn, out List<string>[][][] w_ilsu_sisu, out int[][][] ilsu_sisu_hap,
                out List<string>[][] w_month_week, out List<string>[][] yuil_sisu);
            List<string>[] bigo = v1.bigo_week(yyear, showbanh, false, false, "", showbanh, false, false, movConn);
            List<string[]>[] days = get_week_days(v1, yyear, w_month_week, movConn);
            movConn.Close();

            List<string[]>[] rows = { new List<string[]>(), new List<string[]>() };
            for (int i = 0; i < 2; i++)
            {
                for (int w = 0; w < w_month_week[i][1].Count; w++)
                {
                    // 날 아래에 그날 시수.
                    string[] sisu = yuil_sisu[0][i][w].Split('も');
                    List<string> cells = new List<string> { w_month_week[i][0][w], w_month_week[i][1][w] };
                    cells.AddRange(days[i][w].Select((d, k) => d + "\n" + sisu[k]));
                    cells.AddRange(new[] { w_ilsu_sisu[i][0][0][w], w_ilsu_sisu[i][1][0][w], bigo[i][w] });
                    rows[i].Add(cells.ToArray());
                }
                rows[i].Add(get_sum_row(i, 11, 8, ilsu_sisu_hap[i][0][0].ToString(), ilsu_sisu_hap[i][1][0].ToString()));
            }
            // Taken from index 2 of the totals and placed after the second part's own sum row.
            rows[1].Add(get_sum_row(2, 11, 8, ilsu_sisu_hap[2][0][0].ToString(), ilsu_sisu_hap[2][1][0].ToString()));

            save_sisucheck_hml(v1, "sisucheck3", yyear, 1, rows, "수업일수및시수확인표_" + yyear + "학년");
            // Disposed only after saving, because the save call still uses it.
            v1.Dispose();
        }
    }
}
