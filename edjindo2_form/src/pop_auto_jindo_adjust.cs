using System;
using System.Data.OleDb;
using System.Drawing;
using System.Windows.Forms;
using dravalio.schoolmaster.smhamsu;

namespace dravalio.schoolmaster.edjindo2_form
{
    /// <summary>
    /// 진도 자동 조절: 과목(subj, 전담이면 Ee_jundam_subj "과학-5-2")의 두 학기 차시 수를 편성 시수(gsisup.mdb gsisup+학년)나 고친 목표에 맞춰
    /// 차시를 나누거나 합친다(edjindo.auto_adjust_subjsisu). 통합(통)은 바·슬·즐마다 편성 시수에 맞춘다(auto_adjust_tonghapsisu).
    /// 조절하면 OK이고, Sucess는 모든 학기가 맞았는지, Tong은 통합을 맞췄는지다.
    /// </summary>
    public class pop_auto_jindo_adjust : Form
    {
        private string subj;
        private string ayear;
        private string table;
        private string grade;
        private Label[] label_now = new Label[2];
        private NumericUpDown[] numeric_target = new NumericUpDown[2];
        private int[] now_count = new int[2];

        public string Ee_jundam_subj { get; set; } = "";
        public bool Sucess { get; private set; }
        public bool Tong { get; private set; }

        public pop_auto_jindo_adjust(string subj, string ayear)
        {
            this.subj = subj;
            this.ayear = ayear;
            Text = "진도 자동 조절";
            ClientSize = new Size(360, 190);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Controls.Add(new Label { Text = "학기", Location = new Point(15, 15), AutoSize = true });
            Controls.Add(new Label { Text = "지금 차시", Location = new Point(90, 15), AutoSize = true });
            Controls.Add(new Label { Text = "맞출 차시", Location = new Point(220, 15), AutoSize = true });
            for (int h = 0; h < 2; h++)
            {
                Controls.Add(new Label { Text = (h + 1) + "학기", Location = new Point(15, 45 + h * 34), AutoSize = true });
                label_now[h] = new Label { Location = new Point(90, 45 + h * 34), AutoSize = true };
                numeric_target[h] = new NumericUpDown { Location = new Point(220, 41 + h * 34), Width = 80, Maximum = 999 };
                Controls.Add(label_now[h]);
                Controls.Add(numeric_target[h]);
            }
            Button ok = new Button { Text = "조절하기", Location = new Point(180, 150), Size = new Size(80, 28) };
            Button cancel = new Button { Text = "취 소", DialogResult = DialogResult.Cancel, Location = new Point(270, 150), Size = new Size(80, 28) };
            ok.Click += button_ok_Click;
            Controls.AddRange(new Control[] { ok, cancel });
            CancelButton = cancel;
        }

        protected override void OnLoad(EventArgs e)
        {
            table = Ee_jundam_subj != "" ? pop_jujae_editform.get_table(Ee_jundam_subj) : subj;
            string[] jd = Ee_jundam_subj.Split('-');
            grade = jd.Length >= 3 ? jd[1] : ayear;
            Tong = table == "통";
            Text = "진도 자동 조절 - " + (Ee_jundam_subj != "" ? Ee_jundam_subj : Class1.convert_tolongname(subj));
            string[] gsubs = Tong ? new[] { "바른생활", "슬기로운생활", "즐거운생활" } : new[] { Class1.convert_tolongname(table.Length > 1 ? table.Substring(1, 1) : table) };
            OleDbConnection Conng = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=gsisup.mdb");
            Conng.Open();
            for (int h = 0; h < 2; h++)
            {
                OleDbConnection Connsj = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=sj" + (h + 1) + ".mdb");
                Connsj.Open();
                now_count[h] = Convert.ToInt32(new OleDbCommand("Select count(*) From " + table, Connsj).ExecuteScalar());
                Connsj.Close();
                int plan = 0;
                foreach (string gsub in gsubs)
                {
                    OleDbCommand cmd = new OleDbCommand("Select sum(gsisuin) From gsisup" + grade + " Where gsub = ? and gyear = ? and ghakgi = ?", Conng);
                    cmd.Parameters.AddWithValue("?", gsub);
                    cmd.Parameters.AddWithValue("?", grade);
                    cmd.Parameters.AddWithValue("?", (h + 1).ToString());
                    object o = cmd.ExecuteScalar();
                    if (o != null && o != DBNull.Value) plan += Convert.ToInt32(o);
                }
                label_now[h].Text = now_count[h] + "차시" + (plan > 0 ? "  (편성 " + plan + "시간)" : "");
                numeric_target[h].Value = plan > 0 ? plan : now_count[h];
                // 통합은 바·슬·즐 편성 시수에 맞추므로 목표를 고치지 않는다.
                numeric_target[h].Enabled = !Tong;
            }
            Conng.Close();
            base.OnLoad(e);
        }

        private void button_ok_Click(object sender, EventArgs e)
        {
            Cursor = Cursors.WaitCursor;
            edjindo ed = new edjindo(1);
            Sucess = true;
            for (int h = 0; h < 2; h++)
            {
                if (Tong)
                {
                    Sucess &= ed.auto_adjust_tonghapsisu(h + 1, grade, false, false);
                    continue;
                }
                int diff = (int)numeric_target[h].Value - now_count[h];
                if (diff != 0) Sucess &= ed.auto_adjust_subjsisu(table, h + 1, grade, diff > 0, Math.Abs(diff), 0);
            }
            Cursor = Cursors.Default;
            DialogResult = DialogResult.OK;
        }
    }
}
