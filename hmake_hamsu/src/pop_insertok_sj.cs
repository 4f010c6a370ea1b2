using System.Drawing;
using System.Windows.Forms;

namespace dravalio.schoolmaster.hmake_hamsu
{
    /// <summary>
    /// 교과지도계획을 한글 파일로 만들기 전의 확인 창: 확인(OK)이면 만든다.
    /// </summary>
    public class pop_insertok_sj : Form
    {
        public pop_insertok_sj()
        {
            Text = "교과지도계획 출력";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(384, 120);
            Label label = new Label { Location = new Point(12, 12), Size = new Size(360, 60), Text = "진도표의 내용으로 교과지도계획을 한글 파일로 만듭니다.\r\n진도표를 저장한 뒤에 계속하세요." };
            Button ok = new Button { Text = "확 인", DialogResult = DialogResult.OK, Location = new Point(100, 82), Size = new Size(87, 28) };
            Button cancel = new Button { Text = "취 소", DialogResult = DialogResult.Cancel, Location = new Point(197, 82), Size = new Size(87, 28) };
            Controls.AddRange(new Control[] { label, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
        }
    }
}
