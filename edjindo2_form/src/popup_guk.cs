using System.Drawing;
using System.Windows.Forms;

namespace dravalio.schoolmaster.edjindo2_form
{
    /// <summary>
    /// 국어 지도 순서: 단원별(Guksun "0")이나 요일별 고정(Guksun "1")을 고른다. gs는 지금 순서("1"이면 요일별 고정).
    /// </summary>
    public class popup_guk : Form
    {
        private RadioButton radioButton_dan;
        private RadioButton radioButton_youl;

        public string Guksun { get { return radioButton_youl.Checked ? "1" : "0"; } }

        public popup_guk(string ayear, string gs)
        {
            Text = ayear + "학년 국어 지도 순서";
            ClientSize = new Size(330, 150);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            radioButton_dan = new RadioButton { Text = "단원별: 단원 차례대로 지도합니다", Location = new Point(20, 20), AutoSize = true, Checked = gs != "1" };
            radioButton_youl = new RadioButton { Text = "요일별 고정: 요일마다 지도할 영역을 정합니다", Location = new Point(20, 50), AutoSize = true, Checked = gs == "1" };
            Button ok = new Button { Text = "적 용", DialogResult = DialogResult.OK, Location = new Point(150, 110), Size = new Size(80, 28) };
            Button cancel = new Button { Text = "취 소", DialogResult = DialogResult.Cancel, Location = new Point(240, 110), Size = new Size(80, 28) };
            Controls.AddRange(new Control[] { radioButton_dan, radioButton_youl, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
        }
    }
}
