using System.Drawing;
using System.Windows.Forms;

namespace dravalio.schoolmaster.sm_todaywork
{
    /// <summary>
    /// 오늘의 업무 창의 함수 모음. 부르는 쪽은 1을 넘기고, 함수가 끝나면 바로 버린다.
    /// </summary>
    public class Form1 : Form
    {
        public Form1(int mode)
        {
        }

        /// <summary>
        /// 진도표에서 고른 차시의 차시학습 쪽을 띄운다(모달): 학년·학기·과목, 단원, 학습 내용, 해당 차시, 쪽수.
        /// 진도표 칸 차례대로 mmdd는 단원, gyosi는 학습 내용, jindo는 해당 차시, chasi는 쪽수다.
        /// </summary>
        public void open_chasi_haksup(string syear, string hakgi, string subj, string mmdd, string gyosi, string jindo, string chasi)
        {
            Form page = new Form
            {
                Text = "차시학습 - " + syear + "학년 " + hakgi + "학기 " + subj,
                FormBorderStyle = FormBorderStyle.FixedDialog,
                MaximizeBox = false,
                MinimizeBox = false,
                ShowInTaskbar = false,
                StartPosition = FormStartPosition.CenterScreen,
                ClientSize = new Size(420, 150)
            };
            page.Controls.Add(new Label
            {
                Location = new Point(12, 12),
                Size = new Size(396, 126),
                Text = "단원: " + mmdd + "\r\n\r\n학습 내용: " + gyosi + "\r\n\r\n차시: " + jindo + "\r\n\r\n쪽수: " + chasi
            });
            page.ShowDialog();
            page.Dispose();
        }
    }
}
