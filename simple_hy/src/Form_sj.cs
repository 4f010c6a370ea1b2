using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace dravalio.schoolmaster.simple_hy
{
    /// <summary>
    /// 진도표를 한글에서 편집: 두 학기 진도표의 줄(Ee_nae1, Ee_nae2; 칸은 'も'로 나눔)을 한글 양식 hdb22/hedit_(Ee_openfile: "교" 교과,
    /// "통" 통합, "창" 창체)의 학기별 표에 채워 보여 주고, 적용하면 고친 표의 줄을 같은 꼴로 Ee_nae11, Ee_nae22에 돌려준다(Ee_save).
    /// 표의 칸 이름은 "학기_줄_칸"(줄은 1부터, 0은 제목 줄)이다. Ee_jujae1, Ee_jujae2의 줄(1부터 센 차례)은 주제통합 차시로,
    /// 부르는 쪽이 적용하지 않으므로 색칠해 둔다.
    /// </summary>
    public class Form_sj : Form
    {
        private AxHWPCONTROLLib.AxHwpCtrl axHwpCtrl1;
        private Button button1;
        private Button button2;
        private Label label1;

        private string modulename = "FilePathCheckerModuleExample_sm";

        public string Ee_hakgi { get; set; } = "1";

        public List<string> Ee_nae1 { get; set; } = new List<string>();

        public List<string> Ee_nae2 { get; set; } = new List<string>();

        public string Ee_openfile { get; set; } = "교";

        public List<string> Ee_jujae1 { get; set; } = new List<string>();

        public List<string> Ee_jujae2 { get; set; } = new List<string>();

        /// <summary>
        /// 전담의 창체, 안전 과목: 교과 표의 마지막 칸이 성취기준이 아니라 영역(ayoung)이다.
        /// </summary>
        public bool Ee_jundam_chang_an { get; set; }

        public bool Ee_save { get; private set; }

        public List<string> Ee_nae11 { get; private set; } = new List<string>();

        public List<string> Ee_nae22 { get; private set; } = new List<string>();

        public Form_sj()
        {
            InitializeComponent();
            Icon = new Icon("smico6.i");
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form_sj));
            axHwpCtrl1 = new AxHWPCONTROLLib.AxHwpCtrl();
            button1 = new Button { Location = new Point(5, 5), Size = new Size(155, 24), Text = "스쿨마스터에 적용 (닫기)", UseVisualStyleBackColor = true };
            button2 = new Button { Location = new Point(166, 5), Size = new Size(50, 24), Text = "취소", UseVisualStyleBackColor = true };
            label1 = new Label { AutoSize = true, ForeColor = Color.MediumBlue, Location = new Point(230, 11), Text = "◆ 색칠된 줄(주제통합 차시)은 스쿨마스터에 적용되지 않습니다. 줄이 모자라면 표에 줄을 추가하면 됩니다." };
            ((System.ComponentModel.ISupportInitialize)axHwpCtrl1).BeginInit();
            SuspendLayout();
            axHwpCtrl1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            axHwpCtrl1.Location = new Point(2, 34);
            axHwpCtrl1.Name = "axHwpCtrl1";
            axHwpCtrl1.OcxState = (AxHost.State)resources.GetObject("axHwpCtrl1.OcxState");
            axHwpCtrl1.Size = new Size(880, 525);
            button1.Click += button1_Click;
            button2.Click += (s, e) => Close();
            ClientSize = new Size(884, 561);
            Controls.AddRange(new Control[] { axHwpCtrl1, button1, button2, label1 });
            StartPosition = FormStartPosition.CenterParent;
            Text = "한글에서 진도표 편집";
            Shown += Form_sj_Shown;
            ((System.ComponentModel.ISupportInitialize)axHwpCtrl1).EndInit();
            ResumeLayout(false);
        }

        /// <summary>
        /// 줄의 칸 수: 통합은 영역(바, 슬, 즐)이 앞에 붙어 11칸, 교과와 창체는 10칸.
        /// </summary>
        private int colcount => Ee_openfile == "통" ? 11 : 10;

        private void Form_sj_Shown(object sender, System.EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            axHwpCtrl1.RegisterModule("FilePathCheckDLL", modulename);
            axHwpCtrl1.Open("hdb22/hedit_" + Ee_openfile);
            if (Ee_jundam_chang_an) axHwpCtrl1.PutFieldText("1_0_9\x02" + "2_0_9", "영역\x02영역");
            load_nae("1", Ee_nae1, Ee_jujae1);
            load_nae("2", Ee_nae2, Ee_jujae2);
            axHwpCtrl1.MoveToField(Ee_hakgi + "_1_0");
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// 학기 hakgi의 표에 줄들을 채운다. 첫 줄은 양식에 있고, 그 아래 줄은 덧붙인다.
        /// </summary>
        private void load_nae(string hakgi, List<string> nae, List<string> jujae)
        {
            axHwpCtrl1.MoveToField(hakgi + "_0_0");
            for (int row = 1; row <= nae.Count; row++)
            {
                if (row != 1) axHwpCtrl1.Run("TableAppendRow");
                axHwpCtrl1.Run("TableColBegin");
                axHwpCtrl1.Run("TableLowerCell");
                string[] cells = nae[row - 1].Split('も');
                for (int col = 0; col < colcount; col++)
                {
                    if (col != 0) axHwpCtrl1.Run("TableRightCell");
                    string cellname = hakgi + "_" + row + "_" + col;
                    axHwpCtrl1.SetCurFieldName(cellname);
                    axHwpCtrl1.PutFieldText(cellname, col < cells.Length ? cells[col] : "");
                    if (jujae.Contains(row.ToString())) subj_tong.pop_edit_hwp.set_field_backcolor("", Color.LightGray, -1, axHwpCtrl1);
                }
            }
        }

        /// <summary>
        /// 학기 hakgi의 표를 위에서부터 읽어 'も'로 이은 줄들로 돌려준다. 칸이 모두 빈 줄이나 표의 끝("$$학기")에서 멈춘다.
        /// </summary>
        private List<string> save_nae(string hakgi)
        {
            List<string> rows = new List<string>();
            axHwpCtrl1.MoveToField(hakgi + "_0_0");
            for (int row = 1; row < 1000; row++)
            {
                axHwpCtrl1.Run("TableColBegin");
                axHwpCtrl1.Run("TableLowerCell");
                if (axHwpCtrl1.GetCurFieldName() == "$$" + hakgi) break;
                List<string> cells = new List<string>();
                for (int col = 0; col < colcount; col++)
                {
                    if (col != 0) axHwpCtrl1.Run("TableRightCell");
                    // 덧붙인 줄의 칸에는 이름이 없으므로, 읽기 전에 커서가 있는 칸에 이름을 붙인다.
                    string cellname = hakgi + "_" + row + "_" + col;
                    axHwpCtrl1.SetCurFieldName(cellname);
                    cells.Add(axHwpCtrl1.GetFieldText(cellname));
                }
                if (cells.All(c => c == "")) break;
                rows.Add(string.Join("も", cells));
            }
            return rows;
        }

        private void button1_Click(object sender, System.EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            Ee_nae11 = save_nae("1");
            Ee_nae22 = save_nae("2");
            Ee_save = true;
            Cursor.Current = Cursors.Default;
            DialogResult = DialogResult.OK;
        }
    }
}
