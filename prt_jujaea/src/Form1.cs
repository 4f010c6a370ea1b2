/*
 * A dialog for choosing a plan form, a semester and two options. It loads their saved values from
 * printhml.ini when built, writes them back on each print, and then opens the chosen form modally.
 * Its print button sets no DialogResult, so the dialog stays open for further prints until it is
 * closed.
 */
using System.Drawing;
using System.Windows.Forms;
using dravalio.schoolmaster.inicls;

namespace dravalio.schoolmaster.prt_jujaea
{
    /// <summary>
    /// 주제별 지도계획 출력: 고른 양식(범교과 학습 주제, 안전교육, 실시 현황)을 ayear학년의 진도표로 만들어 한글 창(simple_hy.Form1의
    /// 양식 코드)에 보여 준다. 학기, 시기 표시, 범교과 세부 주제는 printhml.ini [printjj](jujaehakgi, jujaemmdd, bummy)에 두고, 양식을
    /// 만들 때 읽힌다. visible이면 출력 전에 진도표를 저장했다고 알린다. 세 번째 값(부르는 쪽은 false)은 쓰지 않는다.
    /// </summary>
    public class Form1 : Form
    {
        /// <summary>
        /// Each entry holds the form code passed to simple_hy.Form1 and the title shown in the
        /// list. The list index is used as the array index, so the two must keep the same order.
        /// </summary>
        private static readonly string[][] yangsic =
        {
            new[] { "vjujall", "범교과 학습 주제 지도계획" },
            new[] { "vjujdok", "독도교육 지도계획" },
            new[] { "vjujhanja", "한자교육 지도계획" },
            new[] { "vjujbogun", "보건교육 지도계획" },
            new[] { "vjujsex", "성교육 지도계획" },
            new[] { "vjujeinfo", "정보통신윤리교육 지도계획" },
            new[] { "jujaea_bum", "범교과 교육 지도계획" },
            new[] { "jujaea_an", "안전교육 지도계획" },
            new[] { "jujaea_buman", "범교과 및 안전교육 지도계획" },
            new[] { "jujaea_hs", "범교과-7대안전 교육 학기별 실시 현황" },
        };

        private readonly string ayear;
        private readonly ListBox list = new ListBox { Location = new Point(12, 12), Size = new Size(260, 160) };
        private readonly ComboBox combo_hakgi = new ComboBox { Location = new Point(12, 180), Width = 80, DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly CheckBox check_mmdd = new CheckBox { Text = "시기를 월, 주로", Location = new Point(100, 180), AutoSize = true };
        private readonly CheckBox check_bummy = new CheckBox { Text = "범교과 주제에 세부 주제(성교육, 영양교육 등) 넣기", Location = new Point(12, 206), AutoSize = true };

        public Form1(string ayear, bool visible, bool option)
        {
            this.ayear = ayear;
            Text = "주제별 지도계획 출력";
            ClientSize = new Size(284, 290);
            StartPosition = FormStartPosition.CenterParent;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            foreach (string[] y in yangsic) list.Items.Add(y[1]);
            // Selecting the first entry here means print always has a valid index.
            list.SelectedIndex = 0;
            combo_hakgi.Items.AddRange(new object[] { "1학기", "2학기", "전체" });
            string jj = IniControl.getIni(".\\printhml.ini", "printjj", "jujaehakgi");
            // An ini value of "1" or "2" picks that semester. Any other value, including "0" or a
            // missing key, picks 전체.
            combo_hakgi.SelectedIndex = jj == "1" ? 0 : jj == "2" ? 1 : 2;
            check_mmdd.Checked = IniControl.getIni(".\\printhml.ini", "printjj", "jujaemmdd") == "1";
            check_bummy.Checked = IniControl.getIni(".\\printhml.ini", "printjj", "bummy") == "1";
            Label label_saved = new Label { Text = "수정한 진도표를 저장했습니다.", ForeColor = Color.MediumBlue, Location = new Point(12, 232), AutoSize = true, Visible = visible };
            Button print = new Button { Text = "출 력", Location = new Point(112, 254), Size = new Size(75, 28) };
            Button close = new Button { Text = "닫 기", Location = new Point(197, 254), Size = new Size(75, 28), DialogResult = DialogResult.Cancel };
            Controls.AddRange(new Control[] { list, combo_hakgi, check_mmdd, check_bummy, label_saved, print, close });
            CancelButton = close;
            print.Click += (s, e) => print_jujaea();
        }

        /// <summary>
        /// 고른 설정을 printhml.ini에 두고, 고른 양식을 만든 한글 창을 띄운다.
        /// </summary>
        private void print_jujaea()
        {
            // This is the reverse of the load mapping: 전체 (index 2) is stored as "0", and the
            // others as index + 1.
            string hakgi = combo_hakgi.SelectedIndex == 2 ? "0" : (combo_hakgi.SelectedIndex + 1).ToString();
            // The settings are written before the form window is created, because building the
            // form reads them from the ini.
            IniControl.setIni(".\\printhml.ini", "printjj", "jujaehakgi", hakgi);
            IniControl.setIni(".\\printhml.ini", "printjj", "jujaemmdd", check_mmdd.Checked ? "1" : "0");
            IniControl.setIni(".\\printhml.ini", "printjj", "bummy", check_bummy.Checked ? "1" : "0");
            simple_hy.Form1 f = new simple_hy.Form1(yangsic[list.SelectedIndex][0], ayear) { Pjj_arg_hakgi = hakgi };
            f.ShowDialog();
            // ShowDialog does not dispose the form when it closes, so it is disposed here.
            f.Dispose();
        }
    }
}
