using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace dravalio.schoolmaster.edjindo2_form2
{
    /// <summary>
    /// 작년 자료: 클라우드에 있는 작년 반 자료(Ee_nae, Form_smhamsu.lastyear_bandb의 "b_반^올린 시각") 가운데 하나를 골라
    /// lastyear 폴더에 내려받아 풀고, 그 Ee_hakgi학기 진도표 파일을 Ee_downdb로 준다(OK). 그 파일에 과목(Ee_subj: "국어", "창체" …)의
    /// 진도표가 없으면 알리고 다시 고르게 한다.
    /// </summary>
    public class pop_lastdb : Form
    {
        private ListBox listBox1;

        public List<string> Ee_nae { get; set; } = new List<string>();
        public string Ee_ayear { get; set; } = "";
        public string Ee_hakgi { get; set; } = "1";
        public string Ee_subj { get; set; } = "";
        public string Ee_downdb { get; private set; } = "";

        public pop_lastdb()
        {
            Text = "작년 자료 불러오기";
            ClientSize = new Size(340, 280);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Controls.Add(new Label { Text = "불러올 작년 반 자료를 고르세요.", Location = new Point(10, 10), AutoSize = true });
            listBox1 = new ListBox { Location = new Point(10, 32), Size = new Size(320, 200), IntegralHeight = false };
            Button ok = new Button { Text = "불러오기", Location = new Point(160, 242), Size = new Size(80, 28) };
            Button cancel = new Button { Text = "취 소", DialogResult = DialogResult.Cancel, Location = new Point(250, 242), Size = new Size(80, 28) };
            ok.Click += button_ok_Click;
            listBox1.DoubleClick += button_ok_Click;
            Controls.AddRange(new Control[] { listBox1, ok, cancel });
            CancelButton = cancel;
        }

        protected override void OnLoad(EventArgs e)
        {
            Text = "작년 자료 불러오기 - " + Ee_subj + " " + Ee_hakgi + "학기";
            foreach (string n in Ee_nae)
            {
                string[] a = n.Split('^');
                listBox1.Items.Add(a[0].Substring(2) + "반 자료" + (a.Length > 1 ? "  (" + a[1] + ")" : ""));
            }
            if (listBox1.Items.Count > 0) listBox1.SelectedIndex = 0;
            base.OnLoad(e);
        }

        private void button_ok_Click(object sender, EventArgs e)
        {
            if (listBox1.SelectedIndex < 0) return;
            string name = Ee_nae[listBox1.SelectedIndex].Split('^')[0];
            string dir = "lastyear/" + name + "/";
            Cursor = Cursors.WaitCursor;
            dravalio.web_hamsu.Form1 web = new dravalio.web_hamsu.Form1(1);
            bool down = web.down_one_file_fromweb("ban/" + Ee_ayear + "/", dir, name, name, true, db_out_in.Form1.cloud_zip_password);
            web.Dispose();
            Cursor = Cursors.Default;
            string db = dir + "sj" + (Ee_hakgi == "2" ? "2" : "1") + ".mdb";
            if (!down || !File.Exists(db))
            {
                show_message("작년 자료를 내려받는 데 실패했습니다. 인터넷 연결을 확인한 후 다시 시도해 보세요.");
                return;
            }
            string table = Ee_subj == "창체" ? "창" : Ee_subj.Substring(0, 1);
            OleDbConnection Conn = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + db);
            Conn.Open();
            bool has = Conn.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, new object[] { null, null, table, "TABLE" }).Rows.Count > 0;
            Conn.Close();
            if (!has)
            {
                show_message("고른 작년 자료에 《" + Ee_subj + "》 " + Ee_hakgi + "학기 진도표가 없습니다.");
                return;
            }
            Ee_downdb = db;
            DialogResult = DialogResult.OK;
        }

        private void show_message(string text)
        {
            kjuclass.Form1 f = new kjuclass.Form1(1, true, text, "확 인", "", "") { kju_image_view = true, kju_image = kjuclass.Form1.image_selection.Warning };
            f.ShowDialog();
            f.Dispose();
        }
    }
}
