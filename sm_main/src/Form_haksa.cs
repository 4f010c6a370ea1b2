using System.Data.OleDb;
using System.Windows.Forms;

namespace dravalio.schoolmaster.sm_main
{
    /// <summary>
    /// 학사일정 창의 함수 모음(화면 없음). 부르는 쪽은 1을 넘긴다.
    /// </summary>
    public class Form_haksa : Form
    {
        public Form_haksa(int mode)
        {
        }

        /// <summary>
        /// 진도표가 바뀌어 맞지 않게 된 행사 시간의 학습주제(sm_md.mdb hangsasubj w_nae, 전담은 hangsasubj_j)를 지운다.
        /// 날짜 ahmd, 교시 chasi, 학년 syear, 과목 subj 가운데 ""은 모두를 뜻한다. 과목과 학년은 목록("국,수", "3,4") 안에서 찾는다.
        /// </summary>
        public void jindo_dell_wnae(string ahmd, string chasi, string syear, string subj)
        {
            OleDbConnection Conn = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=sm_md.mdb");
            Conn.Open();
            // 전담(usd.ini ayear "0")의 행사 시간에는 학년 칸이 없다(반은 sp1).
            bool jundam = inicls.IniControl.getIni(@".\usd.ini", "login", "ayear") == "0";
            OleDbCommand ocmu = new OleDbCommand(jundam ? "update hangsasubj_j set w_nae = '' where ahmd like ? and ahchasi like ? and ahsubj like ?"
                : "update hangsasubj set w_nae = '' where ahmd like ? and huchasi like ? and ahsubj like ? and huyear like ?", Conn);
            ocmu.Parameters.AddWithValue("@ahmd", ahmd == "" ? "%" : ahmd);
            ocmu.Parameters.AddWithValue("@chasi", chasi == "" ? "%" : chasi);
            ocmu.Parameters.AddWithValue("@ahsubj", "%" + subj + "%");
            if (!jundam) ocmu.Parameters.AddWithValue("@huyear", "%" + syear + "%");
            ocmu.ExecuteNonQuery();
            Conn.Close();
        }
    }
}
