using System.Data.OleDb;
using System.Windows.Forms;

namespace dravalio.schoolmaster.edjindo2_form2
{
    /// <summary>
    /// 창체 고정 진도 조회: 교과의 고정 진도 조회(pop_gojungjindo)를 창체 진도표(창)만 보이고, 적용하면 푼 고정을 스스로 진도표에 적는다.
    /// </summary>
    public class changche_gojung : edjindo2_form.pop_gojungjindo
    {
        public changche_gojung() : base("창")
        {
            Text = "창체 고정 진도 조회";
            FormClosed += changche_gojung_FormClosed;
        }

        private void changche_gojung_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (DialogResult != DialogResult.OK) return;
            foreach (string nae in Ee_nae)
            {
                string[] n = nae.Split('レ');
                OleDbConnection Connsj = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=sj" + n[0] + ".mdb");
                Connsj.Open();
                OleDbCommand cmd = new OleDbCommand("update 창 set sp1 = ? where sno2 = ?", Connsj);
                cmd.Parameters.AddWithValue("?", n[3]);
                cmd.Parameters.AddWithValue("?", n[2]);
                cmd.ExecuteNonQuery();
                Connsj.Close();
            }
        }
    }
}
