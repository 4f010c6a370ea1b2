using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Drawing;
using System.Windows.Forms;
using dravalio.schoolmaster.smhamsu;

namespace dravalio.schoolmaster.edjindo2_form
{
    /// <summary>
    /// 검정교과서 현황: Ee_subj의 "학년_과목"마다 고른 검정교과서(smm.ini [gumjung] subj의 기호 A, B, …)와 그 출판사
    /// (schooldata.mdb subjlist에서 그 학년, 과목의 anum 차례로 기호 번째)를 보여 준다.
    /// </summary>
    public class pop_gumjungview : Form
    {
        private DataGridView dataGridView1;

        public List<string> Ee_subj { get; set; } = new List<string>();

        public pop_gumjungview()
        {
            Text = "검정교과서 현황";
            ClientSize = new Size(360, 300);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            dataGridView1 = new DataGridView { Location = new Point(10, 10), Size = new Size(340, 240), AllowUserToAddRows = false, ReadOnly = true,
                RowHeadersVisible = false, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill };
            foreach (string h in new[] { "학년", "과목", "교과서", "출판사" }) dataGridView1.Columns.Add(h, h);
            Button close = new Button { Text = "닫 기", DialogResult = DialogResult.Cancel, Location = new Point(270, 260), Size = new Size(80, 28) };
            Controls.AddRange(new Control[] { dataGridView1, close });
            CancelButton = close;
        }

        protected override void OnLoad(EventArgs e)
        {
            OleDbConnection Conn = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=schooldata.mdb");
            Conn.Open();
            foreach (string ys in Ee_subj)
            {
                string[] a = ys.Split('_');
                if (a.Length < 2 || a[1] == "") continue;
                string gum = Class1.get_gumjungsubj(a[0], a[1][0].ToString());
                List<string> chulpansa = new List<string>();
                OleDbCommand cmd = new OleDbCommand("Select chulpansa From subjlist Where ayear like ? and subj = ? order by anum", Conn);
                cmd.Parameters.AddWithValue("?", "%" + a[0] + "%");
                cmd.Parameters.AddWithValue("?", a[1]);
                OleDbDataReader r = cmd.ExecuteReader();
                while (r.Read()) chulpansa.Add(r[0].ToString());
                r.Close();
                int k = gum.Length == 1 ? gum[0] - 'A' : -1;
                dataGridView1.Rows.Add(a[0], a[1], gum == "" ? "(고르지 않음)" : gum, k >= 0 && k < chulpansa.Count ? chulpansa[k] : "");
            }
            Conn.Close();
            base.OnLoad(e);
        }
    }
}
