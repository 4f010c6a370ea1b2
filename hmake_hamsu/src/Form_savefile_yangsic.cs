using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace dravalio.schoolmaster.hmake_hamsu
{
    /// <summary>
    /// 양식 파일(*.smdy: 인쇄 양식 설정 printhml.ini를 파일로 저장한 것) 창. Openfilemode이면 Openfilename의 양식을
    /// 보이고, 적용을 누르면 그 파일로 지금의 인쇄 양식(printhml.ini)을 바꾼다.
    /// </summary>
    public class Form_savefile_yangsic : Form
    {
        private readonly Label label = new Label { Location = new Point(12, 12), Size = new Size(360, 60) };

        public bool Openfilemode { get; set; }
        public string Openfilename { get; set; } = "";

        public Form_savefile_yangsic()
        {
            Text = "양식 파일 불러오기";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(384, 120);
            Button ok = new Button { Text = "적 용", DialogResult = DialogResult.OK, Location = new Point(100, 82), Size = new Size(87, 28) };
            Button cancel = new Button { Text = "취 소", DialogResult = DialogResult.Cancel, Location = new Point(197, 82), Size = new Size(87, 28) };
            Controls.AddRange(new Control[] { label, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
        }

        protected override void OnLoad(EventArgs e)
        {
            label.Text = "양식 파일: " + Path.GetFileName(Openfilename) + "\r\n이 파일의 인쇄 양식(글꼴, 글자 크기, 용지)으로 바꿀까요?";
            base.OnLoad(e);
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            base.OnFormClosed(e);
            if (!Openfilemode || DialogResult != DialogResult.OK) { return; }
            try
            {
                File.Copy(Openfilename, "printhml.ini", true);
                MessageBox.Show("양식 파일을 불러왔습니다.");
            }
            catch
            {
                MessageBox.Show("양식 파일을 불러오는 데 실패했습니다!");
            }
        }
    }
}
