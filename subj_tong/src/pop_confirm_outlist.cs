/*
 * A modal confirmation asking whether to take the chosen lesson out of the theme integration. It
 * answers OK or Cancel through whichever button is pressed.
 */
using System.Drawing;
using System.Windows.Forms;

namespace dravalio.schoolmaster.subj_tong
{
    /// <summary>
    /// 고른 진도를 주제통합에서 뺄지 묻는 창. 빼면 OK, 아니면 Cancel.
    /// </summary>
    public class pop_confirm_outlist : Form
    {
        public pop_confirm_outlist()
        {
            Text = "주제통합에서 제외";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(360, 110);
            Label label1 = new Label
            {
                Location = new Point(12, 12),
                Size = new Size(336, 50),
                Text = "선택한 진도를 주제통합에서 제외하시겠습니까?\r\n제외한 진도는 그 과목의 진도표로 돌아갑니다."
            };
            // Each button carries its own DialogResult, so pressing it closes the dialog without
            // any click handler.
            Button button1 = new Button { Text = "제 외", DialogResult = DialogResult.OK, Location = new Point(172, 72), Size = new Size(85, 26) };
            Button button2 = new Button { Text = "취 소", DialogResult = DialogResult.Cancel, Location = new Point(263, 72), Size = new Size(85, 26) };
            Controls.AddRange(new Control[] { label1, button1, button2 });
            // Enter triggers the exclude button and Esc triggers cancel, giving the same two
            // answers from the keyboard.
            AcceptButton = button1;
            CancelButton = button2;
        }
    }
}
