/*
 * Builds a weekly check table of school days and teaching hours for grades 1 to 6, in two row
 * lists indexed by i. Each week's row has three leading cells, a day and hour pair per grade, and
 * the remark. Each list ends with a sum row, and the second list also gets the overall sum from
 * ilsu_sisu_hap[2].
 */
using System.Windows.Forms;
using System.Data.SqlClient;
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Linq;


namespace dravalio.schoolmaster.hf_save_sisucheck12
{
	public partial class Form1 : System.Windows.Forms.Form
	{
		private void save_sisucheck2_hml_f()
		{ save_sisucheck2_hml_f(true); }

		/// <summary>
		/// 학년별 수업일수 및 시수 확인표. 주마다 기간과 1~6학년의 수업일수, 시수를 나란히, 끝에 행사를 쓴다.
		/// showyear이면 행사 뒤에 그 학년을 붙인다.
		/// </summary>
		private void save_sisucheck2_hml_f(bool showyear)
		{
			g_siilsu_get.Form1 v1 = new g_siilsu_get.Form1(1);
			OleDbConnection movConn = new OleDbConnection(ConStr2);
			movConn.Open();

			get_ilsu_sisu(v1, "0", movConn, out List<string>[][][] w_ilsu_sisu, out int[][][] ilsu_sisu_hap,
			    out List<string>[][] w_month_week, out List<string>[][] yuil_sisu);
			List<string>[] bigo = v1.bigo_week("0", false, false, showyear, "", false, false, false, movConn);
			movConn.Close();

			// 학년마다 수업일수, 시수의 두 칸.
			Func<int[][], string[]> sums = h => Enumerable.Range(0, 6).SelectMany(g => new[] { h[0][g].ToString(), h[1][g].ToString() }).ToArray();
			List<string[]>[] rows = { new List<string[]>(), new List<string[]>() };
			for (int i = 0; i < 2; i++)
			{
				// The week count comes from w_month_week[i][1], so every list indexed by w must be
				// at least that long.
				for (int w = 0; w < w_month_week[i][1].Count; w++)
				{
					List<string> cells = new List<string> { w_month_week[i][0][w], w_month_week[i][1][w], w_month_week[i][2][w] };
					cells.AddRange(Enumerable.Range(0, 6).SelectMany(g => new[] { w_ilsu_sisu[i][0][g][w], w_ilsu_sisu[i][1][g][w] }));
					cells.Add(bigo[i][w]);
					rows[i].Add(cells.ToArray());
				}
				// Rows are 16 cells wide (3 + 6×2 + 1).
				rows[i].Add(get_sum_row(i, 16, 3, sums(ilsu_sisu_hap[i])));
			}
			rows[1].Add(get_sum_row(2, 16, 3, sums(ilsu_sisu_hap[2])));

			save_sisucheck_hml(v1, "sisucheck2", "0", 2, rows, "수업일수및시수확인표_학년별");
			v1.Dispose();
		}
	}
}
