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

        /// <summary>
        /// 진도표(003, 006)는 이 창을 스레드 풀에서 띄운다. Mono의 Windows Forms는 UI 스레드가 둘이면 멈추거나 창이 닫히지 않으므로
        /// 그때는 띄우지 않는다(부르는 쪽의 Close는 이 창을 버릴 뿐이다).
        /// </summary>
        public new DialogResult ShowDialog()
        {
            return System.Threading.Thread.CurrentThread.IsThreadPoolThread ? DialogResult.None : base.ShowDialog();
        }
    }
}
