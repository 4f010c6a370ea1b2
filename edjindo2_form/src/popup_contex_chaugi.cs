using System.Drawing;
using System.Windows.Forms;

namespace dravalio.schoolmaster.edjindo2_form
{
    /// <summary>
    /// 내용 채우기: 고른 칸들에 채울 글(Jpoint)을 받는다. 채우기는 Yes, 취소는 Cancel. 빈 글이면 고른 칸을 비운다.
    /// 교과(edjindo2_form)와 창체(edjindo2_form2) 진도표가 함께 쓴다.
    /// </summary>
    public class popup_contex_chaugi : Form
    {
        private TextBox textBox1;

        public string Jpoint { get { return textBox1.Text; } }

        public popup_contex_chaugi()
        {
            Text = "내용 채우기";
            ClientSize = new Size(360, 110);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Controls.Add(new Label { Text = "선택한 칸에 채울 내용 (비워 두면 내용을 지웁니다)", Location = new Point(10, 12), AutoSize = true });
            textBox1 = new TextBox { Location = new Point(10, 36), Width = 340 };
            Button ok = new Button { Text = "채우기", DialogResult = DialogResult.Yes, Location = new Point(180, 72), Size = new Size(80, 28) };
            Button cancel = new Button { Text = "취 소", DialogResult = DialogResult.Cancel, Location = new Point(270, 72), Size = new Size(80, 28) };
            Controls.AddRange(new Control[] { textBox1, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
        }
    }
}
