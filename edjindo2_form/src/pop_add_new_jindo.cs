/*
 * A dialog that inserts new lesson rows into a subject's progress table, in the sj1.mdb or sj2.mdb
 * file chosen by the semester radio buttons. Choosing a semester fills the subject list, and
 * choosing a subject fills the area, achievement-standard and position lists. On OK, existing rows
 * after the chosen position are shifted down, one row is inserted for each non-blank content line,
 * and the week numbers are reassigned through apply_alldata. gojung_remove stands apart from the
 * form's controls and works only on the two connections it is given.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using dravalio.schoolmaster.inicls;
using dravalio.schoolmaster.smhamsu;

namespace dravalio.schoolmaster.edjindo2_form
{
    /// <summary>
    /// 새로운 진도 추가: 학기와 과목 진도표를 골라, 고른 차시 뒤에 학습 내용 한 줄마다 새 차시를 넣고 그 과목의 주차를 다시 매긴다(OK).
    /// Ee_changed_jj는 넣은 진도표(넣지 않았으면 ""), Ee_changed_sgno는 새 차시들이 놓인 시간표 칸(sgno)이다. 학교자율과목(A, B)은
    /// 성취기준을 Ee_hakja_sungchigijun_a/b에서 고른다. (int)로 만들면 창 없이 gojung_remove만 쓴다.
    /// </summary>
    public class pop_add_new_jindo : Form
    {
        private RadioButton radioButton_hak1;
        private RadioButton radioButton_hak2;
        private ComboBox comboBox_subj;
        private ComboBox comboBox_young;
        private ListBox listBox_after;
        private TextBox textBox_dan;
        private TextBox textBox_nae;
        private ComboBox comboBox_sungchi;
        // 고른 과목의 차시 { sno }, listBox_after의 차례(맨 앞은 "맨 앞에")
        private List<int> after_sno = new List<int>();

        public List<string> Ee_hakja_sungchigijun_a { get; set; } = new List<string>();
        public List<string> Ee_hakja_sungchigijun_b { get; set; } = new List<string>();
        public string Ee_changed_jj { get; private set; } = "";
        public List<string> Ee_changed_sgno { get; private set; } = new List<string>();

        public pop_add_new_jindo(int mode)
        {
        }

        public pop_add_new_jindo()
        {
            Text = "새로운 진도 추가";
            ClientSize = new Size(560, 420);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            radioButton_hak1 = new RadioButton { Text = "1학기", Location = new Point(10, 12), Width = 65 };
            radioButton_hak2 = new RadioButton { Text = "2학기", Location = new Point(80, 12), Width = 65 };
            comboBox_subj = new ComboBox { Location = new Point(160, 10), Width = 120, DropDownStyle = ComboBoxStyle.DropDownList };
            comboBox_young = new ComboBox { Location = new Point(290, 10), Width = 120, DropDownStyle = ComboBoxStyle.DropDownList };
            Controls.Add(new Label { Text = "넣을 자리 (고른 차시 뒤에)", Location = new Point(10, 42), AutoSize = true });
            listBox_after = new ListBox { Location = new Point(10, 62), Size = new Size(250, 310), IntegralHeight = false, HorizontalScrollbar = true };
            Controls.Add(new Label { Text = "단 원", Location = new Point(275, 42), AutoSize = true });
            textBox_dan = new TextBox { Location = new Point(275, 62), Width = 275 };
            Controls.Add(new Label { Text = "학습 내용 (한 줄에 한 차시)", Location = new Point(275, 92), AutoSize = true });
            textBox_nae = new TextBox { Location = new Point(275, 112), Size = new Size(275, 200), Multiline = true, ScrollBars = ScrollBars.Vertical, AcceptsReturn = true };
            Controls.Add(new Label { Text = "성취기준", Location = new Point(275, 322), AutoSize = true });
            comboBox_sungchi = new ComboBox { Location = new Point(275, 342), Width = 275 };
            Button ok = new Button { Text = "추 가", Location = new Point(380, 382), Size = new Size(80, 28) };
            Button cancel = new Button { Text = "취 소", DialogResult = DialogResult.Cancel, Location = new Point(470, 382), Size = new Size(80, 28) };
            ok.Click += button_ok_Click;
            // Only hak1 is wired, because the two radio buttons share a container: checking hak2
            // unchecks hak1, which also raises this event.
            radioButton_hak1.CheckedChanged += (s, e) => load_subj();
            comboBox_subj.SelectedIndexChanged += (s, e) => load_after();
            Controls.AddRange(new Control[] { radioButton_hak1, radioButton_hak2, comboBox_subj, comboBox_young, listBox_after, textBox_dan, textBox_nae, comboBox_sungchi, ok, cancel });
            CancelButton = cancel;
        }

        /// <summary>
        /// Picks the semester digit that names the database file and is passed to the week
        /// renumbering.
        /// </summary>
        private string hakgi { get { return radioButton_hak2.Checked ? "2" : "1"; } }

        private string ConStr_sj { get { return "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=sj" + hakgi + ".mdb"; } }

        /// <summary>
        /// 과목 목록의 진도표. 전담의 pop_add_new_jindo_input은 지금 과목 하나다.
        /// </summary>
        protected virtual List<string> get_tables(OleDbConnection Connsj)
        {
            return pop_gojungjindo.get_subj_tables(Connsj);
        }

        protected override void OnLoad(EventArgs e)
        {
            (IniControl.getIni(".\\usd.ini", "login", "hakgi") == "2" ? radioButton_hak2 : radioButton_hak1).Checked = true;
            load_subj();
            base.OnLoad(e);
        }

        private void load_subj()
        {
            // On the first load the combo text is empty, so the ini default subject is used. A
            // semester switch keeps the subject already shown.
            string now = comboBox_subj.Text == "" ? IniControl.getIni(".\\sj.ini", "subjindo", "subj") : comboBox_subj.Text;
            OleDbConnection Conn = new OleDbConnection(ConStr_sj);
            Conn.Open();
            comboBox_subj.Items.Clear();
            comboBox_subj.Items.AddRange(get_tables(Conn).ToArray());
            Conn.Close();
            // When the remembered subject is not in the new list, IndexOf gives -1 and Math.Max
            // falls back to the first table. Changing SelectedIndex raises load_after.
            if (comboBox_subj.Items.Count > 0) comboBox_subj.SelectedIndex = Math.Max(0, comboBox_subj.Items.IndexOf(now));
        }

        private void load_after()
        {
            string table = comboBox_subj.Text;
            comboBox_young.Items.Clear();
            string ayear = IniControl.getIni(".\\usd.ini", "login", "ayear");
            // Table "통" gets three areas. Table "창" gets three activity areas when ayear is 1 or
            // 2, otherwise four. Any other table gets none, so the combo is disabled and its empty
            // text is stored.
            comboBox_young.Items.AddRange(table == "통" ? new object[] { "바", "슬", "즐" } : table != "창" ? new object[0] : ayear == "1" || ayear == "2" ? new object[] { "자율⋅자치활동", "동아리활동", "진로활동" } : new object[] { "자율활동", "동아리활동", "봉사활동", "진로활동" });
            comboBox_young.Enabled = comboBox_young.Items.Count > 0;
            if (comboBox_young.Enabled) comboBox_young.SelectedIndex = 0;
            comboBox_sungchi.Items.Clear();
            // Suggestions exist only for tables A and B. The combo is not a DropDownList, so any
            // typed text is saved as well.
            comboBox_sungchi.Items.AddRange((table == "A" ? Ee_hakja_sungchigijun_a : table == "B" ? Ee_hakja_sungchigijun_b : new List<string>()).ToArray());
            listBox_after.Items.Clear();
            after_sno.Clear();
            listBox_after.Items.Add("(맨 앞에)");
            // The "(맨 앞에)" entry maps to sno 0, so inserting there shifts every row with sno above
            // 0.
            after_sno.Add(0);
            OleDbConnection Conn = new OleDbConnection(ConStr_sj);
            Conn.Open();
            OleDbDataReader r = new OleDbCommand("Select sno, sdan, ssub From " + table + " order by sno", Conn).ExecuteReader();
            while (r.Read())
            {
                listBox_after.Items.Add(r[0] + ". " + r[1] + " - " + r[2]);
                after_sno.Add(Convert.ToInt32(r[0]));
            }
            r.Close();
            Conn.Close();
            // Defaults to the last row, which appends the new lessons at the end.
            listBox_after.SelectedIndex = listBox_after.Items.Count - 1;
            Text = "새로운 진도 추가 - " + (table.Length == 1 ? Class1.convert_tolongname(table) : table);
        }

        private void button_ok_Click(object sender, EventArgs e)
        {
            string table = comboBox_subj.Text;
            List<string> naes = textBox_nae.Lines.Select(s => s.Trim()).Where(s => s != "").ToList();
            // On an empty subject, no content lines or no position, the click does nothing and the
            // dialog stays open.
            if (table == "" || naes.Count == 0 || listBox_after.SelectedIndex < 0) return;
            // Example: with the row of sno 5 chosen and two content lines, the old rows 6 and 7
            // become 8 and 9, and the new rows take sno 6 and 7.
            int after = after_sno[listBox_after.SelectedIndex];
            string young = comboBox_young.Text;

            OleDbConnection Conn = new OleDbConnection(ConStr_sj);
            Conn.Open();
            // The highest sno2 is read before any change, so rows whose sno2 is above it can be
            // found after renumbering. An empty table yields DBNull, which is treated as 0.
            object max = new OleDbCommand("Select max(sno2) From " + table, Conn).ExecuteScalar();
            int max_sno2 = max == null || max == DBNull.Value ? 0 : Convert.ToInt32(max);
            // The shift runs before the inserts so the new sno values cannot collide with existing
            // rows.
            OleDbCommand cmd = new OleDbCommand("update " + table + " set sno = sno + ? where sno > ?", Conn);
            cmd.Parameters.AddWithValue("?", naes.Count);
            cmd.Parameters.AddWithValue("?", after);
            cmd.ExecuteNonQuery();
            for (int i = 0; i < naes.Count; i++)
            {
                // 창체는 영역이 sgs, 통합은 ayoung이다.
                cmd = new OleDbCommand("insert into " + table + " (sno, sdan, ssub, sgs, ayoung, sp3, sp1) values (?, ?, ?, ?, ?, ?, '')", Conn);
                cmd.Parameters.AddWithValue("?", after + 1 + i);
                cmd.Parameters.AddWithValue("?", textBox_dan.Text.Trim());
                cmd.Parameters.AddWithValue("?", naes[i]);
                // The chosen area goes into sgs for table "창" and into ayoung for table "통". Every
                // other table gets empty strings in both columns.
                cmd.Parameters.AddWithValue("?", table == "창" ? young : "");
                cmd.Parameters.AddWithValue("?", table == "통" ? young : "");
                cmd.Parameters.AddWithValue("?", comboBox_sungchi.Text.Trim());
                cmd.ExecuteNonQuery();
            }
            OleDbConnection Conny = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=year_table.mdb");
            Conny.Open();
            // The form is only built to call set_jucha_jindo_new_subj with the year_table and
            // progress connections, then disposed without being shown.
            apply_alldata.Form1 af = new apply_alldata.Form1("1");
            af.set_jucha_jindo_new_subj(hakgi, table, Conny, Conn);
            af.Dispose();
            Conny.Close();
            // Collects the sgno of rows whose sno2 is above the earlier maximum, in sno order,
            // into Ee_changed_sgno.
            cmd = new OleDbCommand("Select sgno From " + table + " Where sno2 > ? order by sno", Conn);
            cmd.Parameters.AddWithValue("?", max_sno2);
            OleDbDataReader r = cmd.ExecuteReader();
            while (r.Read()) Ee_changed_sgno.Add(r[0].ToString());
            r.Close();
            Conn.Close();
            Ee_changed_jj = table;
            // Setting DialogResult closes the dialog when it is shown modally, and the caller then
            // reads Ee_changed_jj and Ee_changed_sgno.
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// 날짜를 옮긴 진도(move_jndo_mmdd가 돌려준 "진도표レ칸")는 주차를 다시 매기는 동안만 그 칸에 고정했다. 다시 매긴 뒤 그 고정
        /// (진도표 sp1 'g', 시간표 sjg 'g')을 푼다. 진도 차례(sno)가 이미 새 칸을 따르므로 진도는 그 칸에 남는다.
        /// </summary>
        public void gojung_remove(List<string> glist, OleDbConnection Connsj, OleDbConnection Conny)
        {
            foreach (string g in glist)
            {
                // Each entry is split on 'レ' into a table name and an sgno value. Entries with
                // fewer than two parts or an empty table name are skipped.
                string[] a = g.Split('レ');
                if (a.Length < 2 || a[0] == "") continue;
                // Only rows still marked 'g' are cleared, so other sp1 values are left as they
                // are.
                OleDbCommand cmd = new OleDbCommand("update " + a[0] + " set sp1 = '' where sgno = ? and sp1 = 'g'", Connsj);
                cmd.Parameters.AddWithValue("?", a[1]);
                cmd.ExecuteNonQuery();
                // The year_table row whose anow equals the same value gets its sjg cleared,
                // whatever it held before.
                cmd = new OleDbCommand("update year_table set sjg = '' where anow = ?", Conny);
                cmd.Parameters.AddWithValue("?", a[1]);
                cmd.ExecuteNonQuery();
            }
        }
    }
}
