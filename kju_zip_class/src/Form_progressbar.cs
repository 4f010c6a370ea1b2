using System;
using System.Drawing;
using System.Windows.Forms;

namespace dravalio.kju_zip_class
{
    /// <summary>
    /// 압축하거나 푸는 동안 알림과 진행 막대를 보이고, 끝나면 스스로 닫힌다. Zipok가 결과다.
    /// </summary>
    public class Form_progressbar : Form
    {
        private readonly Func<bool> job;
        private bool zipok;

        public bool Zipok
        {
            get { return zipok; }
        }

        /// <summary>
        /// 압축 파일 zipfile을 todir에 푼다.
        /// </summary>
        public Form_progressbar(string zipfile, string todir, string password, string message) : this(message)
        {
            job = () => new kju_zip().unzip_files(zipfile, todir, password);
        }

        /// <summary>
        /// 파일들을 zipfile로 압축한다.
        /// </summary>
        public Form_progressbar(string[] files, string zipfile, string password, string message) : this(message)
        {
            job = () => new kju_zip().zip_files(files, zipfile, password);
        }

        private Form_progressbar(string message)
        {
            FormBorderStyle = FormBorderStyle.FixedSingle;
            ControlBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(360, 80);
            Controls.Add(new Label { Text = message, Location = new Point(10, 10), Size = new Size(340, 30), TextAlign = ContentAlignment.MiddleCenter });
            Controls.Add(new ProgressBar { Style = ProgressBarStyle.Marquee, Location = new Point(10, 45), Size = new Size(340, 20) });
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            Refresh();
            zipok = job();
            DialogResult = DialogResult.OK; // Mono: Close() here would not end a dialog opened from another dialog
        }
    }
}
