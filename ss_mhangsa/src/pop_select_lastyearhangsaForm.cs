using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace dravalio.schoolmaster.ss_mhangsa
{
    /// <summary>
    /// 불러올 행사 고르기(제목 Ee_text). Ee_nn의 일정(칸을 'レ'로 이은 것)마다 한 줄이고, 올해 이미 있는 행사(Ee_pre_web_hangsa:
    /// "행사명レ대상レ날짜")는 고르지 않은 채로 뜬다. 확인으로 닫으면 고르지 않은 일정을 Ee_nn에서 빼고 Ee_num은 고른 수다.
    /// </summary>
    public class pop_select_lastyearhangsaForm : Form
    {
        public List<string> Ee_nn { get; set; } = new List<string>();
        public List<string> Ee_pre_web_hangsa { get; set; } = new List<string>();
        public string Ee_text { get; set; } = "";
        public int Ee_num { get; private set; }

        CheckedListBox checkedListBox1 = new CheckedListBox { Location = new Point(12, 12), Size = new Size(460, 300), CheckOnClick = true };

        protected override void OnLoad(System.EventArgs e)
        {
            Text = Ee_text;
            ClientSize = new Size(484, 360);
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            // 날짜는 목록(Form1)과 같은 꼴로 보이고 같은 꼴로 올해 행사와 견준다.
            Form1 f1 = new Form1(1, Point.Empty, Size.Empty);
            foreach (string n in Ee_nn)
            {
                string[] f = n.Split('レ');
                string daesang = f[5] == "" ? "전학년" : f[5];
                string ymd = f1.conv_yymmdd_view(f[6]);
                checkedListBox1.Items.Add(ymd + "  " + f[3] + " (" + daesang + ")", !Ee_pre_web_hangsa.Contains(f[3] + "レ" + daesang + "レ" + ymd));
            }
            f1.Dispose();
            Button button1 = new Button { Text = "확인", Location = new Point(302, 322), Size = new Size(80, 28), DialogResult = DialogResult.OK };
            Button button2 = new Button { Text = "취소", Location = new Point(392, 322), Size = new Size(80, 28), DialogResult = DialogResult.Cancel };
            Controls.AddRange(new Control[] { checkedListBox1, button1, button2 });
            AcceptButton = button1;
            CancelButton = button2;
            base.OnLoad(e);
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (DialogResult == DialogResult.OK)
            {
                for (int i = Ee_nn.Count - 1; i >= 0; i--)
                {
                    if (!checkedListBox1.GetItemChecked(i)) Ee_nn.RemoveAt(i);
                }
                Ee_num = Ee_nn.Count;
            }
            base.OnFormClosing(e);
        }
    }
}
