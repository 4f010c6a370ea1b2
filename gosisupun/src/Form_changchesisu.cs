/*
 * Reads the grade from usd.ini, opens gsisup.mdb and fills a read-only grid with one row per
 * record of that grade's changche_d table, ordered by sno.
 */
using System.Data.OleDb;
using System.Drawing;
using System.Windows.Forms;
using dravalio.schoolmaster.inicls;

namespace dravalio.schoolmaster.gosisupun
{
    /// <summary>
    /// 창의적 체험활동 영역별 시수: 사용자 학년(usd.ini [login] ayear)의 changche_d + 학년을 보여 준다.
    /// </summary>
    public class Form_changchesisu : Form
    {
        public Form_changchesisu()
        {
            string syear = IniControl.getIni(".\\usd.ini", "login", "ayear");
            Text = "창의적 체험활동 영역별 시수";
            ClientSize = new Size(360, 200);
            StartPosition = FormStartPosition.CenterParent;
            DataGridView grid = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, RowHeadersVisible = false };
            // Header text repeats in pairs, and the query's y1 to y4 fill these four semester
            // columns by position, so y1 and y2 sit under the first pair and y3 and y4 under the
            // second.
            string[] heads = { "영역", "1학기", "2학기", "1학기", "2학기" };
            for (int i = 0; i < heads.Length; i++) grid.Columns.Add("Column" + i, heads[i]);
            Controls.Add(grid);

            OleDbConnection Conn = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=gsisup.mdb");
            Conn.Open();
            // The grade is appended straight to the table name, so a changche_d table for that
            // grade must exist or ExecuteReader fails in the constructor.
            OleDbDataReader r = new OleDbCommand("Select joung, y1, y2, y3, y4 From changche_d" + syear + " order by sno", Conn).ExecuteReader();
            while (r.Read()) grid.Rows.Add(r[0], r[1], r[2], r[3], r[4]);
            r.Close();
            Conn.Close();
        }
    }
}
