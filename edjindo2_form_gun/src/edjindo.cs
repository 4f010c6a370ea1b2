/*
 * Shows a read-only view of the source progress table for a chosen year, semester and subject, and
 * sends a chosen row to a listener. Load fills the combo box from Ee_subjlist and selects
 * Ee_nowsubj. Each selection parses the entry, opens that semester's database, checks that the
 * table exists, and fills the grid. The send button or a double-click raises FormSendEvent_sj with
 * the current row.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Drawing;
using System.Windows.Forms;

namespace dravalio.schoolmaster.edjindo2_form_gun
{
    /// <summary>
    /// 원본 진도표 보기(모달 없이): 목록(Ee_subjlist, "3학년_1학기_국어")에서 고른 과목·학기의 검정 교과서 원본 진도표
    /// (sjall학기.mdb 표 학년 + 과목 + 검정 기호)를 보이고, 고른 진도를 FormSendEvent_sj로 진도표 창에 보낸다.
    /// 보내는 값은 'レ'로 이은 { sno, 단원, 학습 내용, 해당 차시, 전체 차시, 쪽수, 보조쪽, 준비물, 비고, 주제어, 성취기준, 영역 }이다.
    /// </summary>
    public class edjindo : Form
    {
        /// <summary>
        /// The handler receives an object; button1_Click passes one joined string.
        /// </summary>
        public delegate void FormSendDataHandler(object obj);

        /// <summary>
        /// 고른 진도를 받는 쪽.
        /// </summary>
        public event FormSendDataHandler FormSendEvent_sj;

        /// <summary>
        /// Set through the write-only properties. Load reads it once, so it must be set before the
        /// form is shown.
        /// </summary>
        private List<string> ee_subjlist = new List<string>();
        private string ee_nowsubj = "";
        private ComboBox comboBox1;
        private DataGridView dataGridView1;
        private Label label1;
        private Button button1;
        private Button button2;

        public edjindo(string ayear, string subj, string gs)
        {
            Text = "원본 진도표 보기 - " + ayear + "학년 " + gs + "학기 " + subj;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(820, 560);
            comboBox1 = new ComboBox { Location = new Point(12, 12), Size = new Size(220, 20), DropDownStyle = ComboBoxStyle.DropDownList };
            label1 = new Label { Location = new Point(244, 15), Size = new Size(564, 20) };
            dataGridView1 = new DataGridView
            {
                Location = new Point(12, 42),
                Size = new Size(796, 470),
                Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                ReadOnly = true,
                RowHeadersVisible = false,
                SelectionMode = DataGridViewSelectionMode.FullRowSelect,
                MultiSelect = false
            };
            // Headers and widths are parallel arrays of 12 in select-column order. Columns are
            // unnamed and are used by position.
            string[] heads = { "순", "단 원", "학 습 내 용", "해당", "전체", "쪽수", "보조쪽", "준 비 물", "비고", "주제어", "성취기준", "영역" };
            int[] widths = { 35, 140, 240, 40, 40, 45, 50, 100, 80, 80, 100, 60 };
            for (int i = 0; i < heads.Length; i++)
            {
                dataGridView1.Columns.Add("", heads[i]);
                dataGridView1.Columns[i].Width = widths[i];
            }
            button1 = new Button { Text = "진도표에 넣기", Location = new Point(612, 522), Size = new Size(105, 26), Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
            button2 = new Button { Text = "닫 기", Location = new Point(723, 522), Size = new Size(85, 26), Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
            Controls.AddRange(new Control[] { comboBox1, label1, dataGridView1, button1, button2 });
            comboBox1.SelectedIndexChanged += comboBox1_SelectedIndexChanged;
            // A double-click on the header row gives RowIndex -1 and is ignored.
            dataGridView1.CellDoubleClick += (s, e) => { if (e.RowIndex >= 0) button1_Click(s, e); };
            button1.Click += button1_Click;
            button2.Click += (s, e) => Close();
            Load += edjindo_Load;
        }

        /// <summary>
        /// 볼 수 있는 과목·학기 "학년학년_학기학기_과목 이름".
        /// </summary>
        public List<string> Ee_subjlist { set { ee_subjlist = value; } }

        /// <summary>
        /// 처음 보일 과목·학기.
        /// </summary>
        public string Ee_nowsubj { set { ee_nowsubj = value; } }

        /// <summary>
        /// 전담 진도표 창에서 연 진도표 이름(3과_2).
        /// </summary>
        public string Ee_jdsubt { get; set; }

        private void edjindo_Load(object sender, EventArgs e)
        {
            comboBox1.Items.AddRange(ee_subjlist.ToArray());
            // IndexOf returns -1 when Ee_nowsubj is not listed; Math.Max then selects the first
            // entry.
            if (comboBox1.Items.Count > 0) comboBox1.SelectedIndex = Math.Max(0, ee_subjlist.IndexOf(ee_nowsubj));
        }

        /// <summary>
        /// "3학년_1학기_국어"의 원본 진도표를 읽는다. 통합은 통이고, 원본이 없으면 그렇게 알린다.
        /// </summary>
        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            dataGridView1.Rows.Clear();
            // "3학년_1학기_국어" splits into "3학년", "1학기" and "국어". With fewer than three parts or an
            // empty subject, the grid is left empty and the label unchanged.
            string[] p = comboBox1.Text.Split('_');
            if (p.Length < 3 || p[2] == "") return;
            string syear = p[0].Replace("학년", "");
            // The subject code is "통" for "통합", otherwise the first character ("국어" gives "국").
            // The table name is the year followed by the name returned for that code.
            string table = syear + smhamsu.Class1.get_gumjungsubj_asubj1(syear, p[2] == "통합" ? "통" : p[2][0].ToString());
            // "1학기" gives sjall1.mdb.
            OleDbConnection Conn = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=sjall" + p[1].Replace("학기", "") + ".mdb");
            Conn.Open();
            // The schema query is restricted to this table name, so zero rows means the table is
            // absent.
            if (Conn.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, new object[] { null, null, table, "TABLE" }).Rows.Count == 0)
            {
                label1.Text = "원본 진도표(" + table + ")가 없습니다.";
                Conn.Close();
                return;
            }
            label1.Text = "진도를 두 번 누르거나 골라서 《진도표에 넣기》를 누르면 진도표에서 고른 진도가 이것으로 바뀝니다.";
            OleDbDataReader ord = new OleDbCommand("Select sno, sdan, ssub, scs, sct, sgs, sgt, sjun, stjun, sp_t, sp3, ayoung From [" + table + "] order by sno", Conn).ExecuteReader();
            while (ord.Read())
            {
                object[] v = new object[12];
                // All twelve values are read as strings in select order, matching the grid
                // columns.
                for (int i = 0; i < 12; i++) v[i] = ord[i].ToString();
                dataGridView1.Rows.Add(v);
            }
            ord.Close();
            Conn.Close();
        }

        /// <summary>
        /// 고른 진도를 받는 쪽에 보낸다.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            // Nothing is sent when no row is current or nobody is subscribed.
            if (dataGridView1.CurrentRow == null || FormSendEvent_sj == null) return;
            List<string> v = new List<string>();
            // Cells are taken in column order, with null as "", so the receiver can split by
            // position.
            foreach (DataGridViewCell c in dataGridView1.CurrentRow.Cells) v.Add((c.Value ?? "").ToString());
            FormSendEvent_sj(string.Join("レ", v));
        }
    }
}
