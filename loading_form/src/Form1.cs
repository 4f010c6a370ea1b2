using System.Drawing;
using System.Windows.Forms;

namespace dravalio.schoolmaster.loading_form
{
    /// <summary>
    /// 오래 걸리는 작업 동안 띄워 두는 "잠시만 기다려 주세요" 창. 부르는 쪽이 작업이 끝나면 닫는다.
    /// </summary>
    public class Form1 : Form
    {
        public Form1()
        {
            FormBorderStyle = FormBorderStyle.FixedSingle;
            ControlBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            TopMost = true;
            ClientSize = new Size(300, 70);
            Controls.Add(new Label { Text = "잠시만 기다려 주세요...", Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter });
        }
    }
}
