/*
 * Edits the title and achievement standards of one school-autonomous subject in a hakja table.
 * OnLoad reads the existing rows into two text boxes. OK deletes every row for the subject and
 * writes the boxes back. The caller must set Ee_jj and Ee_year before showing the form, because
 * OnLoad builds the table name and the filter from them. After OK, the caller reads the trimmed
 * title from Ee_title.
 */
using System;
using System.Data.OleDb;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace dravalio.schoolmaster.gosisupun
{
    /// <summary>
    /// 학교자율과목(Ee_jj "a" 또는 "b")의 과목명과 성취기준을 gsisup.mdb hakja + Ee_year에 적는다.
    /// 과목명은 jj가 "a0"/"b0"인 줄, 성취기준은 jj가 "a"/"b"인 줄(한 줄에 하나, sp1 차례)이다.
    /// </summary>
    public class pop_hakja_input : Form
    {
        private string ConStr = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=gsisup.mdb";
        private TextBox textBox_title;
        private TextBox textBox_sungchi;

        /// <summary>
        /// Both the title marker (Ee_jj + "0") and the standard marker (Ee_jj) are built from this,
        /// so with "a" the query matches jj "a0" and "a".
        /// </summary>
        public string Ee_jj { get; set; } = "a";
        /// <summary>
        /// Appended as-is to the table name "hakja".
        /// </summary>
        public string Ee_year { get; set; } = "";
        public string Ee_title { get; private set; } = "";

        public pop_hakja_input()
        {
            Text = "학교자율과목";
            ClientSize = new Size(420, 300);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            Controls.Add(new Label { Text = "과목명", Location = new Point(10, 12), AutoSize = true });
            textBox_title = new TextBox { Location = new Point(80, 10), Width = 330 };
            Controls.Add(new Label { Text = "성취기준(한 줄에 하나)", Location = new Point(10, 42), AutoSize = true });
            textBox_sungchi = new TextBox { Location = new Point(10, 62), Size = new Size(400, 190), Multiline = true, ScrollBars = ScrollBars.Vertical };
            Button ok = new Button { Text = "확 인", Location = new Point(240, 262), Size = new Size(80, 28) };
            Button cancel = new Button { Text = "취 소", Location = new Point(330, 262), Size = new Size(80, 28), DialogResult = DialogResult.Cancel };
            ok.Click += button_ok_Click;
            Controls.AddRange(new Control[] { textBox_title, textBox_sungchi, ok, cancel });
            CancelButton = cancel;
        }

        protected override void OnLoad(EventArgs e)
        {
            Text = "학교자율과목 " + Ee_jj.ToUpper();
            OleDbConnection Conn = new OleDbConnection(ConStr);
            Conn.Open();
            OleDbCommand cmd = new OleDbCommand("Select nn, jj From hakja" + Ee_year + " Where jj in (?, ?) order by sp1", Conn);
            cmd.Parameters.AddWithValue("?", Ee_jj + "0");
            cmd.Parameters.AddWithValue("?", Ee_jj);
            OleDbDataReader r = cmd.ExecuteReader();
            while (r.Read())
            {
                // Every standard is appended with a trailing CRLF, so the box ends with an empty
                // line; the blank-line filter in button_ok_Click drops it on save.
                if (r[1].ToString() == Ee_jj + "0") textBox_title.Text = r[0].ToString();
                else textBox_sungchi.AppendText(r[0] + "\r\n");
            }
            r.Close();
            Conn.Close();
            base.OnLoad(e);
        }

        private void button_ok_Click(object sender, EventArgs e)
        {
            Ee_title = textBox_title.Text.Trim();
            // Each line is trimmed and blank lines are skipped, so stray spaces and empty lines
            // never become rows.
            string[] lines = textBox_sungchi.Lines.Select(s => s.Trim()).Where(s => s != "").ToArray();
            OleDbConnection Conn = new OleDbConnection(ConStr);
            Conn.Open();
            // Delete then insert: the whole subject is replaced, so lines removed in the box
            // disappear from the table.
            run("delete from hakja" + Ee_year + " where jj in (?, ?)", Conn, Ee_jj + "0", Ee_jj);
            // The title row is always written with sp1 '0', even when the title is empty.
            run("insert into hakja" + Ee_year + " (jj, nn, sp1) values (?, ?, '0')", Conn, Ee_jj + "0", Ee_title);
            for (int i = 0; i < lines.Length; i++)
            {
                run("insert into hakja" + Ee_year + " (jj, nn, sp1) values (?, ?, ?)", Conn, Ee_jj, lines[i], i.ToString("D2"));
            }
            Conn.Close();
            // Setting DialogResult closes the modal dialog with OK; the cancel button closes it
            // with Cancel and writes nothing.
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// OleDb matches ? markers by position, so values must be passed in the order the markers
        /// appear in sql.
        /// </summary>
        private static void run(string sql, OleDbConnection Conn, params string[] values)
        {
            OleDbCommand cmd = new OleDbCommand(sql, Conn);
            foreach (string v in values) cmd.Parameters.AddWithValue("?", v);
            cmd.ExecuteNonQuery();
        }
    }
}
