using System;
using System.Drawing;
using System.Windows.Forms;

namespace dravalio.schoolmaster.edjindo2_form2
{
    /// <summary>
    /// 다른 학년 창체 진도표 불러오기: 불러올 학년과 학기를 골라 Ee_nn("학년-학기", 예 "2-1")으로 준다. 학기는 Ee_hakgi에서 시작한다.
    /// </summary>
    public class pop_changjindo_hakyun : Form
    {
        private ComboBox comboBox_year;
        private RadioButton radioButton_hak1;
        private RadioButton radioButton_hak2;

        public string Ee_hakgi { get; set; } = "1";
        public string Ee_nn { get; private set; } = "";

        public pop_changjindo_hakyun()
        {
            Text = "다른 학년 창체 진도표 불러오기";
            ClientSize = new Size(300, 130);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Controls.Add(new Label { Text = "학년", Location = new Point(15, 20), AutoSize = true });
            comboBox_year = new ComboBox { Location = new Point(60, 16), Width = 70, DropDownStyle = ComboBoxStyle.DropDownList };
            comboBox_year.Items.AddRange(new object[] { "1", "2", "3", "4", "5", "6" });
            comboBox_year.SelectedIndex = 0;
            radioButton_hak1 = new RadioButton { Text = "1학기", Location = new Point(150, 18), Width = 65 };
            radioButton_hak2 = new RadioButton { Text = "2학기", Location = new Point(220, 18), Width = 65 };
            Button ok = new Button { Text = "불러오기", Location = new Point(120, 88), Size = new Size(80, 28) };
            Button cancel = new Button { Text = "취 소", DialogResult = DialogResult.Cancel, Location = new Point(210, 88), Size = new Size(80, 28) };
            ok.Click += (s, e) => { Ee_nn = comboBox_year.Text + "-" + (radioButton_hak2.Checked ? "2" : "1"); DialogResult = DialogResult.OK; };
            Controls.AddRange(new Control[] { comboBox_year, radioButton_hak1, radioButton_hak2, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
        }

        protected override void OnLoad(EventArgs e)
        {
            (Ee_hakgi == "2" ? radioButton_hak2 : radioButton_hak1).Checked = true;
            base.OnLoad(e);
        }
    }
}
