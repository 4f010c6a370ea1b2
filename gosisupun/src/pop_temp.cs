/*
 * Lets the user edit first- and second-semester hours per subject for the grade stored in usd.ini.
 * The constructor reads every gsisup row of that grade into a grid with one line per subject and
 * one column per semester, and it remembers each cell's gnum in a list that runs parallel to the
 * grid rows. Saving writes each integer cell back to its own row by gnum.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Drawing;
using System.Windows.Forms;
using dravalio.schoolmaster.inicls;

namespace dravalio.schoolmaster.gosisupun
{
    /// <summary>
    /// 학기 자료: 사용자 학년(usd.ini [login] ayear)의 과목별 1·2학기 편성 시수(gsisup + 학년)를 고쳐 저장한다.
    /// 저장하면 OK를 돌려준다.
    /// </summary>
    public class pop_temp : Form
    {
        private string ConStr = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=gsisup.mdb";
        private string syear;
        private DataGridView dataGridView1;
        // 줄마다 과목과 1학기, 2학기 gnum
        private List<string> subjects = new List<string>();
        /// <summary>
        /// Index i of subjects and gnums is grid row i, because rows are added only here and in the
        /// same step.
        /// </summary>
        private List<string[]> gnums = new List<string[]>();

        public pop_temp()
        {
            syear = IniControl.getIni(".\\usd.ini", "login", "ayear");
            Text = syear + "학년 학기 자료";
            ClientSize = new Size(300, 380);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            dataGridView1 = new DataGridView { Location = new Point(10, 10), Size = new Size(280, 320), AllowUserToAddRows = false, RowHeadersVisible = false,
                AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill };
            dataGridView1.Columns.Add("Column1", "과목");
            dataGridView1.Columns.Add("Column2", "1학기");
            dataGridView1.Columns.Add("Column3", "2학기");
            dataGridView1.Columns[0].ReadOnly = true;
            Button ok = new Button { Text = "저 장", Location = new Point(120, 340), Size = new Size(80, 28) };
            Button cancel = new Button { Text = "취 소", Location = new Point(210, 340), Size = new Size(80, 28), DialogResult = DialogResult.Cancel };
            ok.Click += button_ok_Click;
            Controls.AddRange(new Control[] { dataGridView1, ok, cancel });
            CancelButton = cancel;

            OleDbConnection Conn = new OleDbConnection(ConStr);
            Conn.Open();
            // Rows come ordered by gnum, so a subject's grid line goes where its first record
            // appears.
            OleDbCommand cmd = new OleDbCommand("Select gsub, ghakgi, gsisuin, gnum From gsisup" + syear + " Where gyear = ? order by gnum", Conn);
            cmd.Parameters.AddWithValue("?", syear);
            OleDbDataReader r = cmd.ExecuteReader();
            while (r.Read())
            {
                // The subject name is the key; a second record for the same subject and semester
                // overwrites the cell and its gnum.
                int row = subjects.IndexOf(r[0].ToString());
                if (row < 0)
                {
                    row = dataGridView1.Rows.Add(r[0].ToString(), "", "");
                    subjects.Add(r[0].ToString());
                    gnums.Add(new string[2]);
                }
                // Only ghakgi "2" goes to the second-semester column; any other value is treated
                // as first semester. For example, gsub X, ghakgi "2", gsisuin 34 sets column 2 of
                // X's line to "34" and stores the gnum in slot 1.
                int h = r[1].ToString() == "2" ? 1 : 0;
                dataGridView1[h + 1, row].Value = r[2].ToString();
                gnums[row][h] = r[3].ToString();
            }
            r.Close();
            Conn.Close();
        }

        private void button_ok_Click(object sender, EventArgs e)
        {
            // Commits a cell still being edited so its typed value is read below.
            dataGridView1.EndEdit();
            OleDbConnection Conn = new OleDbConnection(ConStr);
            Conn.Open();
            for (int i = 0; i < gnums.Count; i++)
            {
                for (int h = 0; h < 2; h++)
                {
                    int v;
                    // Skipped cells leave the database unchanged: a semester with no record, or
                    // text that is not an integer.
                    if (gnums[i][h] == null || !int.TryParse(Convert.ToString(dataGridView1[h + 1, i].Value), out v)) continue;
                    OleDbCommand cmd = new OleDbCommand("update gsisup" + syear + " set gsisuin = ? where gnum = ?", Conn);
                    cmd.Parameters.AddWithValue("?", v);
                    cmd.Parameters.AddWithValue("?", gnums[i][h]);
                    cmd.ExecuteNonQuery();
                }
            }
            Conn.Close();
            // Returns OK to the caller after all updates are written.
            DialogResult = DialogResult.OK;
        }
    }
}
