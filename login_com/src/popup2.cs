using System.Data.OleDb;
using System.Windows.Forms;

namespace yeti.schoolmaster.login_com
{
    /// <summary>
    /// 불러온 데이터베이스 파일을 다루는 로그인 부품의 도우미(띄우지 않는다).
    /// </summary>
    public class popup2 : Form
    {
        public popup2(int mode)
        {
        }

        /// <summary>
        /// 폴더의 데이터베이스(*.mdb) 암호를 푼다. 여기 데이터베이스(OleDb 대역의 SQLite 파일)에는 암호가 없으므로 풀 것이 없다.
        /// </summary>
        public void mdb_de_amho2(string dir)
        {
        }

        /// <summary>
        /// 되살린 데이터베이스 파일을 쓸 수 있는지: 열려서 표 목록을 읽을 수 있으면 true(없는 파일은 열리지 않는다).
        /// </summary>
        public bool is_ok_mdb_fixsung(string path)
        {
            try
            {
                using (OleDbConnection con = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + path))
                {
                    con.Open();
                    con.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, new object[] { null, null, null, "TABLE" });
                }
                return true;
            }
            catch
            {
                return false;
            }
        }
    }
}
