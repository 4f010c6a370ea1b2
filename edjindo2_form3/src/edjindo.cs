/*
 * Lets the user edit the shared progress tables in changche_h.mdb, one table at a time. On Load,
 * the combo box is filled with either every table whose name ends in "활동" or the single table
 * named by goga2. Choosing a table reloads the grid from it. Saving rewrites the whole table from
 * the grid and closes with OK. Grid column names equal field names, and the shown and kept arrays
 * drive the grid columns, the select list and the insert list alike.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace dravalio.schoolmaster.edjindo2_form3
{
    /// <summary>
    /// 학교공유 진도표 설정(모달): 학교가 함께 쓰는 진도표(changche_h.mdb)를 모든 학년에 걸쳐 고친다. 줄마다 단원, 학습 내용,
    /// 쓰는 학년(y1~y6)과 학기(y_h: 0 두 학기, 1, 2). tempset.ini [set] goga가 "0"이면 창체 영역 표들, "1"이면 goga2 과목의 표
    /// (없으면 창체 표와 같은 꼴로 만든다).
    /// </summary>
    public class edjindo : Form
    {
        /// <summary>
        /// Visible fields, in select and insert order. A name added here needs a grid column and a
        /// table field of the same name.
        /// </summary>
        private static readonly string[] shown = { "sdan", "ssub", "y1", "y2", "y3", "y4", "y5", "y6", "y_h" };
        /// <summary>
        /// Fields that are read and written back unchanged so that a save keeps them, though the
        /// user never sees them.
        /// </summary>
        private static readonly string[] kept = { "sgs", "sjun", "stjun", "sgt", "sp_t", "ayoung" };
        private ComboBox comboBox1;
        private DataGridView dataGridView1;
        private Button button1;
        private Button button2;

        public edjindo()
        {
            Text = "학교공유 진도표 설정";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(820, 560);
            comboBox1 = new ComboBox { Location = new Point(12, 12), Size = new Size(200, 20), DropDownStyle = ComboBoxStyle.DropDownList };
            dataGridView1 = new DataGridView
            {
                Location = new Point(12, 42),
                Size = new Size(796, 470),
                Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right,
                RowHeadersWidth = 24
            };
            dataGridView1.Columns.Add("sdan", "단 원");
            dataGridView1.Columns.Add("ssub", "학 습 내 용");
            // Year columns hold bool values. They are loaded from "1" and saved as "1" or "".
            for (int i = 1; i <= 6; i++) dataGridView1.Columns.Add(new DataGridViewCheckBoxColumn { Name = "y" + i, HeaderText = i + "학년", Width = 45 });
            dataGridView1.Columns.Add("y_h", "학기");
            dataGridView1.Columns["y_h"].Width = 45;
            foreach (string c in kept) dataGridView1.Columns.Add(c, c);
            foreach (string c in kept) dataGridView1.Columns[c].Visible = false;
            dataGridView1.Columns["sdan"].Width = 200;
            dataGridView1.Columns["ssub"].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            button1 = new Button { Text = "저 장", Location = new Point(632, 522), Size = new Size(85, 26), Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
            button2 = new Button { Text = "닫 기", DialogResult = DialogResult.Cancel, Location = new Point(723, 522), Size = new Size(85, 26), Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
            Controls.AddRange(new Control[] { comboBox1, dataGridView1, button1, button2 });
            CancelButton = button2;
            comboBox1.SelectedIndexChanged += comboBox1_SelectedIndexChanged;
            button1.Click += button1_Click;
            Load += edjindo_Load;
        }

        /// <summary>
        /// 설정하는 선생님의 학년.
        /// </summary>
        public string Ee_ayear { get; set; }

        private static OleDbConnection open()
        {
            OleDbConnection Conn = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=changche_h.mdb");
            Conn.Open();
            return Conn;
        }

        private void edjindo_Load(object sender, EventArgs e)
        {
            OleDbConnection Conn = open();
            List<string> tables = Conn.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, new object[] { null, null, null, "TABLE" }).Rows
                .Cast<DataRow>().Select(r => r[2].ToString()).ToList();
            if (inicls.IniControl.getIni(@".\tempset.ini", "set", "goga") == "1")
            {
                string subj = inicls.IniControl.getIni(@".\tempset.ini", "set", "goga2");
                if (tables.Contains(subj) == false)
                {
                    // "where 1 = 0" copies the columns of 자율활동 without any rows. Removing "]"
                    // keeps the name inside the brackets.
                    new OleDbCommand("select * into [" + subj.Replace("]", "") + "] from 자율활동 where 1 = 0", Conn).ExecuteNonQuery();
                }
                tables = new List<string> { subj };
            }
            else
            {
                tables = tables.Where(t => t.EndsWith("활동")).ToList();
            }
            Conn.Close();
            comboBox1.Items.AddRange(tables.ToArray());
            // Setting SelectedIndex raises comboBox1_SelectedIndexChanged, which fills the grid.
            // With no tables, nothing is selected and the grid stays empty.
            if (comboBox1.Items.Count > 0) comboBox1.SelectedIndex = 0;
        }

        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            dataGridView1.Rows.Clear();
            OleDbConnection Conn = open();
            string[] cols = shown.Concat(kept).ToArray();
            // The reader returns columns in cols order, so ord[i] belongs to cols[i].
            OleDbDataReader ord = new OleDbCommand("Select " + string.Join(", ", cols) + " From [" + comboBox1.Text + "] order by sun, sno", Conn).ExecuteReader();
            while (ord.Read())
            {
                int r = dataGridView1.Rows.Add();
                // "db" marks rows read from the table. Rows the user adds keep a null Tag, which
                // button1_Click uses to tell them apart.
                dataGridView1.Rows[r].Tag = "db";
                for (int i = 0; i < cols.Length; i++)
                {
                    // 학년 칸(y1~y6)은 표시 칸
                    bool year = cols[i].Length == 2 && cols[i][0] == 'y';
                    // The test matches y1 to y6 but not y_h, whose length is 3. For example, y3
                    // with "1" becomes true and y3 with "" becomes false; every other field stays
                    // a string.
                    dataGridView1.Rows[r].Cells[cols[i]].Value = year ? (object)(ord[i].ToString() == "1") : ord[i].ToString();
                }
            }
            ord.Close();
            Conn.Close();
        }

        /// <summary>
        /// 고른 표를 화면의 줄로 바꿔 적는다: 줄 차례대로 sno와 sun을 1부터, 학년 표시는 '1' 또는 '', 빈 학기는 0(두 학기).
        /// 새로 넣은 줄에 학년을 하나도 고르지 않았으면 Ee_ayear 학년에 쓰는 줄이다.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            // Commits a cell still being edited; without this, the last typed value would not
            // reach the loop.
            dataGridView1.EndEdit();
            OleDbConnection Conn = open();
            // The save is a full rewrite: every row is deleted, and the grid order becomes the new
            // order.
            new OleDbCommand("delete from [" + comboBox1.Text + "]", Conn).ExecuteNonQuery();
            int sno = 1;
            foreach (DataGridViewRow row in dataGridView1.Rows)
            {
                if (row.IsNewRow) continue;
                // Applies only to added rows with no checked year. If Ee_ayear is "3", column y3
                // exists and gets checked. If Ee_ayear is null or empty, "y" is not a column and
                // the row is left unchanged. Only bool cells count, so text in sdan or ssub does
                // not stop the default.
                if (row.Tag == null && dataGridView1.Columns.Contains("y" + Ee_ayear) && shown.All(c => !(row.Cells[c].Value is bool && (bool)row.Cells[c].Value)))
                {
                    row.Cells["y" + Ee_ayear].Value = true;
                }
                // A blank semester is stored as "0", meaning both semesters.
                if ((row.Cells["y_h"].Value ?? "").ToString() == "") row.Cells["y_h"].Value = "0";
                // Two placeholders for sno and sun, then one per field: 2 + 9 + 6 = 17. The
                // parameters are positional, so they must be added in this same order.
                OleDbCommand ocmu = new OleDbCommand("insert into [" + comboBox1.Text + "] (sno, sun, " + string.Join(", ", shown.Concat(kept)) + ") values (?, ?" +
                    string.Concat(Enumerable.Repeat(", ?", shown.Length + kept.Length)) + ")", Conn);
                ocmu.Parameters.AddWithValue("@sno", sno);
                // sun gets the same running number as sno, so both follow the grid order.
                ocmu.Parameters.AddWithValue("@sun", sno);
                sno++;
                foreach (string c in shown.Concat(kept))
                {
                    object v = row.Cells[c].Value;
                    // A checked box becomes "1", an unchecked one "", and a null cell "".
                    ocmu.Parameters.AddWithValue("@" + c, v is bool ? ((bool)v ? "1" : "") : (v ?? "").ToString());
                }
                ocmu.ExecuteNonQuery();
            }
            Conn.Close();
            // Setting DialogResult closes the modal form and reports OK to its caller.
            DialogResult = DialogResult.OK;
        }
    }
}
