using System.Data.OleDb;

namespace dravalio.schoolmaster.set_jucha_aweekt2
{
    /// <summary>
    /// 진도표의 주차 표(진도마다 수업 칸 sgno와 주차 aweekt)를 다시 매기는 함수. 일은 apply_alldata(001)의
    /// set_jucha_jindo_new_subj가 한다. 두 번째 인자는 부르는 쪽(003, 006)이 모두 ""로 넘기며 쓰지 않는다.
    /// </summary>
    public class Class1
    {
        /// <summary>
        /// 두 학기 진도표 subj(국, 창, …)의 주차를 다시 매긴다.
        /// </summary>
        public static void set_jucha2(string subj, string st2)
        {
            apply_alldata.Form1 af = new apply_alldata.Form1("1");
            af.set_jucha_jindo_new_subj("1", subj);
            af.set_jucha_jindo_new_subj("2", subj);
            af.Dispose();
        }

        /// <summary>
        /// 학기 hakgi 진도표 subj의 주차를 연결 Connsj(sj1.mdb 또는 sj2.mdb) 위에서 다시 매긴다. 시간표(year_table.mdb)는 스스로 연다.
        /// </summary>
        public static void set_jucha2_hakgi(string subj, string st2, string hakgi, OleDbConnection Connsj)
        {
            OleDbConnection Conny = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=year_table.mdb");
            Conny.Open();
            apply_alldata.Form1 af = new apply_alldata.Form1("1");
            af.set_jucha_jindo_new_subj(hakgi, subj, Conny, Connsj);
            af.Dispose();
            Conny.Close();
        }
    }
}
