using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace dravalio.schoolmaster.edjindoini
{
    /// <summary>
    /// 진도표 업데이트(초기화) 창: 고른 과목의 두 학기 진도표를 고른 검정 교과서의 최신 원본(sjall1.mdb, sjall2.mdb)으로 바꾼다.
    /// 담임(isot)은 orid.ini [subj] 학년 과목, 전담은 jundam.mdb 과목(가르치는 반마다 한 표)이다.
    /// OK이면 Ee_nae에 바꾼 과목이 "과목 이름レ학기"로 든다(학교공유 진도를 이어 받을 목록).
    /// </summary>
    public class Form1 : Form
    {
        private string ayear;
        private bool isot;
        private List<string> ee_nae = new List<string>();
        /// <summary>
        /// 목록 차례대로 과목 기호(담임 "국") 또는 과목 이름(전담 "과학").
        /// </summary>
        private List<string> subjs = new List<string>();
        private CheckedListBox checkedListBox1;
        private Button button1;
        private Button button2;

        public Form1(string ayear, bool isot)
        {
            this.ayear = ayear;
            this.isot = isot;
            Text = "진도표 업데이트";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(300, 340);
            Label label1 = new Label
            {
                Location = new Point(12, 10),
                Size = new Size(276, 44),
                Text = "최신 진도표로 바꿀 과목을 고르세요.\r\n고른 과목의 두 학기 진도표는 처음 상태로 바뀝니다."
            };
            checkedListBox1 = new CheckedListBox { Location = new Point(12, 58), Size = new Size(276, 232), CheckOnClick = true };
            button1 = new Button { Text = "업데이트", Location = new Point(112, 302), Size = new Size(85, 26) };
            button2 = new Button { Text = "취 소", DialogResult = DialogResult.Cancel, Location = new Point(203, 302), Size = new Size(85, 26) };
            Controls.AddRange(new Control[] { label1, checkedListBox1, button1, button2 });
            CancelButton = button2;
            button1.Click += button1_Click;
            Load += Form1_Load;
        }

        /// <summary>
        /// 바꾼 과목마다 "과목 이름レ1", "과목 이름レ2".
        /// </summary>
        public List<string> Ee_nae { get { return ee_nae; } }

        private void Form1_Load(object sender, EventArgs e)
        {
            if (isot)
            {
                // 창체는 원본 진도표가 없다.
                subjs = inicls.IniControl.getIni(@".\orid.ini", "subj", ayear).Split(',').Where(x => x != "" && x != "창").ToList();
                foreach (string s in subjs) checkedListBox1.Items.Add(smhamsu.Class1.convert_tolongname(s) == "" ? s : smhamsu.Class1.convert_tolongname(s));
            }
            else
            {
                foreach (string[] jd in jundam_list())
                {
                    if (subjs.Contains(jd[0]) == false) subjs.Add(jd[0]);
                }
                foreach (string s in subjs) checkedListBox1.Items.Add(s);
            }
        }

        /// <summary>
        /// jundam.mdb 줄마다 { 과목 이름, 학년, 반 }.
        /// </summary>
        private static List<string[]> jundam_list()
        {
            List<string[]> list = new List<string[]>();
            OleDbConnection Connjd = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=jundam.mdb");
            Connjd.Open();
            OleDbDataReader ord = new OleDbCommand("Select jsubj, jyear, jban From jundam order by jyear, jban", Connjd).ExecuteReader();
            while (ord.Read()) list.Add(new string[] { ord[0].ToString(), ord[1].ToString(), ord[2].ToString() });
            ord.Close();
            Connjd.Close();
            return list;
        }

        /// <summary>
        /// 고른 과목의 진도표를 원본으로 바꾸고(smhamsu.Class1의 진도표 복사) OK로 닫는다. 고른 과목이 없으면 그대로 둔다.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            List<int> idx = checkedListBox1.CheckedIndices.Cast<int>().ToList();
            List<string> picked = idx.Select(i => subjs[i]).ToList();
            if (picked.Count == 0) return;
            Cursor.Current = Cursors.WaitCursor;
            smhamsu.Class1 sc = new smhamsu.Class1 { Ee_dell_jindo_mmcc = true };
            if (isot)
            {
                sc.copy_jindo_table("sj", picked, "0", ayear);
            }
            else
            {
                // 전담 표 열쇠 "학년_과목 기호_반"
                sc.copy_jindo_table_j("sj", jundam_list().Where(x => picked.Contains(x[0])).Select(x => x[1] + "_" + x[0][0] + "_" + x[2]).ToList(), "0");
            }
            Cursor.Current = Cursors.Default;
            foreach (int i in idx)
            {
                ee_nae.Add(checkedListBox1.Items[i] + "レ1");
                ee_nae.Add(checkedListBox1.Items[i] + "レ2");
            }
            DialogResult = DialogResult.OK;
        }
    }
}
