using System;
using System.Drawing;
using System.Windows.Forms;
using dravalio.schoolmaster.inicls;

namespace dravalio.schoolmaster.edjindo2_form
{
    /// <summary>
    /// 전과목 진도표 엑셀 저장: 창체를 한 표로 둘지 영역별(자율·자치, 동아리, 봉사, 진로; 1, 2학년은 봉사 없이)로 나눌지 고르고,
    /// 저장하면 Owner 진도표 폼의 엑셀 저장(save_excelfile_allsubj)을 불러 excel\ 아래에 파일을 만든 뒤 OK로 닫는다.
    /// </summary>
    public class pop_excelall : Form
    {
        private RadioButton radioButton_youngyuk;

        public pop_excelall() : this(IniControl.getIni(".\\usd.ini", "login", "ayear")) { }

        protected pop_excelall(string ayear)
        {
            Text = "진도표 엑셀파일로 저장하기";
            ClientSize = new Size(340, 150);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            GroupBox g1 = new GroupBox { Text = "창체", Location = new Point(10, 10), Size = new Size(320, 90) };
            g1.Controls.Add(new RadioButton { Text = "한 표로 저장", Location = new Point(15, 22), AutoSize = true, Checked = true });
            radioButton_youngyuk = new RadioButton { Text = "영역별로 저장 (" + (ayear == "1" || ayear == "2" ? "자율·자치, 동아리, 진로)" : "자율·자치, 동아리, 봉사, 진로)"),
                Location = new Point(15, 52), AutoSize = true };
            g1.Controls.Add(radioButton_youngyuk);
            Button ok = new Button { Text = "저 장", Location = new Point(160, 112), Size = new Size(80, 28) };
            Button cancel = new Button { Text = "취 소", DialogResult = DialogResult.Cancel, Location = new Point(250, 112), Size = new Size(80, 28) };
            ok.Click += button_ok_Click;
            Controls.AddRange(new Control[] { g1, ok, cancel });
            CancelButton = cancel;
        }

        protected virtual void save_excel(bool yungyuk)
        {
            ((edjindo)Owner).save_excelfile_allsubj(yungyuk);
        }

        private void button_ok_Click(object sender, EventArgs e)
        {
            Cursor = Cursors.WaitCursor;
            save_excel(radioButton_youngyuk.Checked);
            Cursor = Cursors.Default;
            DialogResult = DialogResult.OK;
        }
    }
}
