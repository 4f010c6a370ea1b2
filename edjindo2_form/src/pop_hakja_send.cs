using System;
using System.Data.OleDb;
using System.Drawing;
using System.Windows.Forms;
using dravalio.schoolmaster.inicls;

namespace dravalio.schoolmaster.edjindo2_form
{
    /// <summary>
    /// 고른 진도를 학교자율과목으로 보내기: 받을 학기(Ee_hakgi "1"/"2"), 과목(Ee_subj "A"/"B"), 옮기기(Ee_jj "0")나 복사하기("1")를 고른다.
    /// 보내는 과목과 학기(Ee_comesubj, Ee_comehakgi)와 같은 곳은 고를 수 없다. 과목 이름은 gsisup.mdb hakja+학년의 a0, b0 줄이다.
    /// </summary>
    public class pop_hakja_send : Form
    {
        private RadioButton radioButton_hak1;
        private RadioButton radioButton_hak2;
        private RadioButton radioButton_a;
        private RadioButton radioButton_b;
        private RadioButton radioButton_move;
        private Label label1;

        public string Ee_comesubj { get; set; } = "";
        public string Ee_comehakgi { get; set; } = "1";
        public string Ee_hakgi { get; private set; } = "";
        public string Ee_subj { get; private set; } = "";
        public string Ee_jj { get; private set; } = "";

        public pop_hakja_send()
        {
            Text = "학교자율과목으로 보내기";
            ClientSize = new Size(340, 240);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            label1 = new Label { Location = new Point(10, 10), Size = new Size(320, 20) };
            GroupBox g1 = new GroupBox { Text = "받을 학기", Location = new Point(10, 34), Size = new Size(320, 48) };
            radioButton_hak1 = new RadioButton { Text = "1학기", Location = new Point(15, 20), AutoSize = true };
            radioButton_hak2 = new RadioButton { Text = "2학기", Location = new Point(120, 20), AutoSize = true };
            g1.Controls.AddRange(new Control[] { radioButton_hak1, radioButton_hak2 });
            GroupBox g2 = new GroupBox { Text = "받을 과목", Location = new Point(10, 86), Size = new Size(320, 48) };
            radioButton_a = new RadioButton { Text = "학교자율과목 A", Location = new Point(15, 20), AutoSize = true, Checked = true };
            radioButton_b = new RadioButton { Text = "학교자율과목 B", Location = new Point(165, 20), AutoSize = true };
            g2.Controls.AddRange(new Control[] { radioButton_a, radioButton_b });
            GroupBox g3 = new GroupBox { Text = "보내는 방법", Location = new Point(10, 138), Size = new Size(320, 48) };
            radioButton_move = new RadioButton { Text = "옮기기", Location = new Point(15, 20), AutoSize = true, Checked = true };
            g3.Controls.AddRange(new Control[] { radioButton_move, new RadioButton { Text = "복사하기", Location = new Point(120, 20), AutoSize = true } });
            Button ok = new Button { Text = "보내기", Location = new Point(160, 200), Size = new Size(80, 28) };
            Button cancel = new Button { Text = "취 소", DialogResult = DialogResult.Cancel, Location = new Point(250, 200), Size = new Size(80, 28) };
            ok.Click += button_ok_Click;
            Controls.AddRange(new Control[] { label1, g1, g2, g3, ok, cancel });
            CancelButton = cancel;
        }

        protected override void OnLoad(EventArgs e)
        {
            label1.Text = "《" + Ee_comesubj + "》 " + Ee_comehakgi + "학기의 선택한 진도를 보냅니다.";
            (Ee_comehakgi == "2" ? radioButton_hak2 : radioButton_hak1).Checked = true;
            string ayear = IniControl.getIni(".\\usd.ini", "login", "ayear");
            OleDbConnection Conn = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=gsisup.mdb");
            Conn.Open();
            OleDbDataReader r = new OleDbCommand("Select nn, jj From hakja" + ayear + " Where jj in ('a0', 'b0')", Conn).ExecuteReader();
            while (r.Read())
            {
                if (r[0].ToString() == "") continue;
                (r[1].ToString() == "a0" ? radioButton_a : radioButton_b).Text = r[1].ToString().ToUpper()[0] + ": " + r[0];
            }
            r.Close();
            Conn.Close();
            base.OnLoad(e);
        }

        private void button_ok_Click(object sender, EventArgs e)
        {
            string hakgi = radioButton_hak2.Checked ? "2" : "1";
            string subj = radioButton_b.Checked ? "B" : "A";
            if (hakgi == Ee_comehakgi && subj == Ee_comesubj)
            {
                new kjuclass.Form1(1, true, "보내는 과목과 같은 과목, 같은 학기로는 보낼 수 없습니다.", "확 인", "", "").ShowDialog();
                return;
            }
            Ee_hakgi = hakgi;
            Ee_subj = subj;
            Ee_jj = radioButton_move.Checked ? "0" : "1";
            DialogResult = DialogResult.OK;
        }
    }
}
