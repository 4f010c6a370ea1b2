using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;

namespace dravalio.schoolmaster.sm_gong_hamsu
{
    /// <summary>
    /// 공용 함수.
    /// </summary>
    public class sm_hamsu
    {
        /// <summary>
        /// 두 학기 진도표(sj1.mdb, sj2.mdb)의 과목 표(sdan, ssub 열이 있는 표)에 진도표 편집이 쓰는 열
        /// sp1, sp2, sp3, h, sno2(일련번호 키)가 없으면 더한다. showmessage이면 고친 표의 수를 알린다.
        /// </summary>
        public void fix_SjPage(bool showmessage)
        {
            string[][] need = { new[] { "sp1", "varchar(10)" }, new[] { "sp2", "varchar(100)" }, new[] { "sp3", "memo" }, new[] { "h", "varchar(1)" }, new[] { "sno2", "counter primary key not null" } };
            int fixd = 0;
            foreach (string db in new[] { "sj1.mdb", "sj2.mdb" })
            {
                OleDbConnection con = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + db);
                con.Open();
                Dictionary<string, List<string>> cols = new Dictionary<string, List<string>>();
                foreach (DataRow r in con.GetOleDbSchemaTable(OleDbSchemaGuid.Columns, new object[] { null, null, null, null }).Rows)
                {
                    string t = r.ItemArray[2].ToString();
                    if (!cols.ContainsKey(t)) cols[t] = new List<string>();
                    cols[t].Add(r.ItemArray[3].ToString().ToLower());
                }
                foreach (KeyValuePair<string, List<string>> t in cols)
                {
                    if (!t.Value.Contains("sdan") || !t.Value.Contains("ssub")) continue;
                    bool changed = false;
                    foreach (string[] c in need)
                    {
                        if (t.Value.Contains(c[0])) continue;
                        new OleDbCommand("alter table [" + t.Key + "] add column " + c[0] + " " + c[1], con).ExecuteNonQuery();
                        changed = true;
                    }
                    if (changed) fixd++;
                }
                con.Close();
            }
            if (showmessage && fixd > 0) MessageBox.Show(fixd + "개 진도표를 고쳤습니다.");
        }
    }
}
