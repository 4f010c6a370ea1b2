using System.Drawing;
using System.Windows.Forms;

namespace dravalio.schoolmaster.edjindo2_form
{
    /// <summary>
    /// 학교공유 진도표 내려받기: 어디에(Ee_jj "1" 지금 과목, "2" 모든 과목) 어느 학기(Ee_hh "1", "2", 두 학기 "0")를 적용할지 고른다.
    /// </summary>
    public class pop_downhkagong : Form
    {
        private RadioButton radioButton_subj;
        private RadioButton radioButton_all;
        private RadioButton radioButton_hak1;
        private RadioButton radioButton_hak2;

        public string Ee_jj { get { return radioButton_subj.Checked ? "1" : "2"; } }
        public string Ee_hh { get { return radioButton_hak1.Checked ? "1" : radioButton_hak2.Checked ? "2" : "0"; } }

        public pop_downhkagong()
        {
            Text = "학교공유 진도표 내려받기";
            ClientSize = new Size(330, 190);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            GroupBox g1 = new GroupBox { Text = "적용할 과목", Location = new Point(10, 8), Size = new Size(310, 50) };
            radioButton_subj = new RadioButton { Text = "지금 과목", Location = new Point(15, 20), AutoSize = true, Checked = true };
            radioButton_all = new RadioButton { Text = "모든 과목", Location = new Point(150, 20), AutoSize = true };
            g1.Controls.AddRange(new Control[] { radioButton_subj, radioButton_all });
            GroupBox g2 = new GroupBox { Text = "적용할 학기", Location = new Point(10, 66), Size = new Size(310, 50) };
            radioButton_hak1 = new RadioButton { Text = "1학기", Location = new Point(15, 20), Width = 80 };
            radioButton_hak2 = new RadioButton { Text = "2학기", Location = new Point(100, 20), Width = 80 };
            RadioButton both = new RadioButton { Text = "두 학기 모두", Location = new Point(185, 20), Width = 110, Checked = true };
            g2.Controls.AddRange(new Control[] { radioButton_hak1, radioButton_hak2, both });
            Button ok = new Button { Text = "적 용", DialogResult = DialogResult.OK, Location = new Point(150, 150), Size = new Size(80, 28) };
            Button cancel = new Button { Text = "취 소", DialogResult = DialogResult.Cancel, Location = new Point(240, 150), Size = new Size(80, 28) };
            Controls.AddRange(new Control[] { g1, g2, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
        }
    }
}
