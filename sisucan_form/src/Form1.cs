using System.Data.OleDb;
using System.Linq;
using System.Windows.Forms;

namespace dravalio.schoolmaster.sisucan_form
{
    /// <summary>
    /// 수업 가능 시수: 학사일정(sm_md.mdb)의 학기별 수업일마다 그 학년의 요일별 수업 시간(yuiltime, 행사·단축일 반영)을 더한 것.
    /// 학사일정의 날짜(basesmmd: 1학기 시작 1, 2학기 시작 4, 끝 7, 1학년 시작 8, 6학년 끝 9)가 아직 없으면 모두 0이다.
    /// </summary>
    public class Form1 : Form
    {
        /// <summary>
        /// 함수 모음으로만 쓸 때(화면 없음).
        /// </summary>
        public Form1(int mode)
        {
        }

        /// <summary>
        /// [학기 0, 1][학년 1~6 → 0~5]
        /// </summary>
        public int[][] can_sisu_hak
        {
            get
            {
                int[][] hak = { new int[6], new int[6] };
                g_siilsu_get.Form1 gs = new g_siilsu_get.Form1(1);
                OleDbConnection Conn = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=sm_md.mdb");
                Conn.Open();
                object dates = new OleDbCommand("Select count(abase) From basesmmd Where abase in ('1', '4', '7', '8', '9')", Conn).ExecuteScalar();
                for (int y = 0; y < 6 && (int)dates == 5; y++)
                {
                    // [2]: 1학기, 2학기, 합계 줄. 한 줄은 요일별 합과 마지막에 모두 합을 "も"로 잇는다.
                    System.Collections.Generic.List<string> sums = gs.get_yuil_sisu((y + 1).ToString(), true, Conn)[2];
                    for (int h = 0; h < 2; h++) hak[h][y] = int.Parse(sums[h].Split('も').Last());
                }
                Conn.Close();
                return hak;
            }
        }
    }
}
