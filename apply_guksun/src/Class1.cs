using System.Collections.Generic;
using System.Data.OleDb;

namespace dravalio.schoolmaster.apply_guksun
{
    /// <summary>
    /// 국어 지도 순서를 바꾼 뒤 두 학기 국어 진도표(sj1.mdb, sj2.mdb 표 국)의 차시를 다시 매긴다. 다른 과목 진도표의 차시 정렬도 이것으로 한다.
    /// </summary>
    public class Class1
    {
        /// <summary>
        /// 단원(sdan)마다 진도 차례(sno)대로 해당 차시(scs)를 1부터 매기고, 전체 차시(sct)에 그 단원의 진도 수를 적는다.
        /// </summary>
        public void set_chasi_all(string subj = "국")
        {
            foreach (string db in new string[] { "sj1.mdb", "sj2.mdb" })
            {
                OleDbConnection Conn = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + db);
                Conn.Open();
                // 단원마다 그 단원 진도의 sno2를 차례대로
                Dictionary<string, List<string>> dan = new Dictionary<string, List<string>>();
                OleDbDataReader ord = new OleDbCommand("Select sdan, sno2 From " + subj + " order by sno", Conn).ExecuteReader();
                while (ord.Read())
                {
                    string d = ord[0].ToString();
                    if (dan.ContainsKey(d) == false) dan[d] = new List<string>();
                    dan[d].Add(ord[1].ToString());
                }
                ord.Close();
                foreach (List<string> rows in dan.Values)
                {
                    for (int i = 0; i < rows.Count; i++)
                    {
                        OleDbCommand ocmu = new OleDbCommand("update " + subj + " set scs = ?, sct = ? where sno2 = ?", Conn);
                        ocmu.Parameters.AddWithValue("@scs", (i + 1).ToString());
                        ocmu.Parameters.AddWithValue("@sct", rows.Count.ToString());
                        ocmu.Parameters.AddWithValue("@sno2", rows[i]);
                        ocmu.ExecuteNonQuery();
                    }
                }
                Conn.Close();
            }
        }
    }
}
