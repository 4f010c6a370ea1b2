using System.Data.OleDb;
using System.Windows.Forms;

namespace dravalio.schoolmaster.set_jucha_aweekt2
{
    /// <summary>
    /// 함수 모음으로만 쓰는 폼(화면 없음). 부르는 쪽은 "1"을 넘긴다.
    /// </summary>
    public class Form1 : Form
    {
        public Form1(string mode)
        {
        }

        /// <summary>
        /// 진도표 subj(""이면 그 학기 모든 과목)의 진도를 수업 칸에 놓고 주차를 적는다: apply_alldata(001)의 같은 이름 함수.
        /// </summary>
        public void set_jucha_jindo_new_subj(string hakgi, string subj, OleDbConnection yeartable, OleDbConnection sj)
        {
            apply_alldata.Form1 af = new apply_alldata.Form1("1");
            af.set_jucha_jindo_new_subj(hakgi, subj, yeartable, sj);
            af.Dispose();
        }
    }
}
