/*
 * Shows text in a read-only, scrollable box and returns OK or Cancel through the buttons'
 * DialogResult. Enter triggers OK and Esc triggers Cancel. The text is set through the write-only
 * Nae property before the dialog is shown.
 */
using System.Drawing;
using System.Windows.Forms;

namespace dravalio.schoolmaster.db_out_in
{
    /// <summary>
    /// 내용(Nae)을 보이고 확인(OK)이나 취소를 받는 창.
    /// </summary>
    public class pop_confirm : Form
    {
        private readonly TextBox text = new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical, Location = new Point(12, 12), Size = new Size(360, 200) };

        public string Nae
        {
            set { text.Text = value; }
        }

        public pop_confirm()
        {
            Text = "확인";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(384, 260);
            Button ok = new Button { Text = "확 인", DialogResult = DialogResult.OK, Location = new Point(100, 222), Size = new Size(87, 28) };
            Button cancel = new Button { Text = "취 소", DialogResult = DialogResult.Cancel, Location = new Point(197, 222), Size = new Size(87, 28) };
            // The text box is created with the form, so Nae can be set before this constructor's
            // layout is shown.
            Controls.AddRange(new Control[] { text, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
        }
    }
}
