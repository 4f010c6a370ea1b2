using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace dravalio.schoolmaster.edjindo2_form
{
    /// <summary>
    /// 진도 한 차시의 내용 편집: 부르는 쪽이 차시의 칸 글(dan, nae, page1, page2, Junbimul, Bigo, Sp_t, Sungchi)과 고를 거리(Danarr, Naearr,
    /// Naein, Dannaearr "단원レ내용", Ee_sungchi, Ee_haldong_list "영역レ활동レ시수")를 주면, 고친 것을 Hakgi학기 진도표(sj1/sj2.mdb)에 적는다(OK).
    /// 진도표는 Subj: 과목 표(국, 3국_2 …), "바,슬,즐"이면 통합(통, 영역은 ayoung, Subindex가 지금 영역), 창체 영역 이름이면 창체(창, 영역은 sgs,
    /// 활동은 ayoung)다. 줄은 Sno(진도표 sno), 행사 차시(Is_hangsa)는 행사 표(행)의 Sgno 줄이다. 영역을 바꾸면 주차를 다시 매겨야 하므로
    /// Ee_jin_sno2가 그 차시의 Sno다(아니면 "").
    /// </summary>
    public class pop_edit_nae : Form
    {
        private static readonly string[] changche_areas = { "자율⋅자치활동", "자율활동", "동아리활동", "봉사활동", "진로활동" };

        private Label label_title;
        private ComboBox comboBox_young;
        private ComboBox comboBox_dan;
        private ComboBox comboBox_nae;
        private TextBox textBox_page1;
        private TextBox textBox_page2;
        private TextBox textBox_junbi;
        private TextBox textBox_bigo;
        private TextBox textBox_spt;
        private ComboBox comboBox_sungchi;
        private Label label_young;
        private Label label_page1;
        private Label label_sungchi;

        public string Ayear { get; set; } = "";
        public string Ee_jundam { get; set; } = "";
        public List<string> Ee_haldong_list { get; set; } = new List<string>();
        public List<string> Ee_sungchi { get; set; } = new List<string>();
        public List<string> Danarr { get; set; } = new List<string>();
        public List<string> Naearr { get; set; } = new List<string>();
        public List<string> Naein { get; set; } = new List<string>();
        public List<string> Dannaearr { get; set; } = new List<string>();
        public string Mmdd { get; set; } = "";
        public string Sno { get; set; } = "";
        public string Sgno { get; set; } = "";
        public string Ee_hname { get; set; } = "";
        public bool Is_hangsa { get; set; }
        public bool Isyoungyuk { get; set; }
        public int Clickindex { get; set; }
        public string Hakgi { get; set; } = "1";
        public string Subj { get; set; } = "";
        public int Subindex { get; set; }
        public string dan { get; set; } = "";
        public string nae { get; set; } = "";
        public string page1 { get; set; } = "";
        public string page2 { get; set; } = "";
        public string Junbimul { get; set; } = "";
        public string Bigo { get; set; } = "";
        public string Sp_t { get; set; } = "";
        public string Sungchi { get; set; } = "";
        public string Ee_jin_sno2 { get; private set; } = "";

        public pop_edit_nae()
        {
            Text = "진도 내용 편집";
            ClientSize = new Size(520, 370);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            label_title = new Label { Location = new Point(10, 10), Size = new Size(500, 20), ForeColor = Color.Crimson };
            comboBox_young = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
            comboBox_dan = new ComboBox();
            comboBox_nae = new ComboBox();
            textBox_page1 = new TextBox();
            textBox_page2 = new TextBox();
            textBox_junbi = new TextBox();
            textBox_bigo = new TextBox();
            textBox_spt = new TextBox();
            comboBox_sungchi = new ComboBox();
            Control[] fields = { comboBox_young, comboBox_dan, comboBox_nae, textBox_page1, textBox_page2, textBox_junbi, textBox_bigo, textBox_spt, comboBox_sungchi };
            string[] names = { "영 역", "단 원", "학습 내용", "쪽 수", "보조쪽", "준비물", "비 고", "주제어", "성취기준" };
            Label[] labels = new Label[fields.Length];
            for (int i = 0; i < fields.Length; i++)
            {
                labels[i] = new Label { Text = names[i], Location = new Point(10, 42 + i * 32), AutoSize = true };
                fields[i].Location = new Point(90, 38 + i * 32);
                fields[i].Width = 420;
                Controls.Add(labels[i]);
                Controls.Add(fields[i]);
            }
            label_young = labels[0];
            label_page1 = labels[3];
            label_sungchi = labels[8];
            comboBox_young.Enabled = labels[0].Enabled = false;
            Button ok = new Button { Text = "저 장", Location = new Point(340, 332), Size = new Size(80, 28) };
            Button cancel = new Button { Text = "취 소", DialogResult = DialogResult.Cancel, Location = new Point(430, 332), Size = new Size(80, 28) };
            ok.Click += button_ok_Click;
            comboBox_dan.TextChanged += (s, e) => fill_nae();
            Controls.AddRange(new Control[] { label_title, ok, cancel });
            CancelButton = cancel;
        }

        private bool is_tong { get { return Subj == "바,슬,즐"; } }

        private bool is_changche { get { return changche_areas.Contains(Subj); } }

        private string table { get { return Is_hangsa ? "행" : is_tong ? "통" : is_changche ? "창" : Subj; } }

        protected override void OnLoad(EventArgs e)
        {
            label_title.Text = (Is_hangsa ? "행사 《" + Ee_hname + "》" : "《" + (Ee_jundam != "" ? Ee_jundam : Subj) + "》") + " " + Hakgi + "학기 " + Mmdd;
            if (is_tong || is_changche)
            {
                comboBox_young.Enabled = label_young.Enabled = true;
                string[] young = is_tong ? new[] { "바", "슬", "즐" } : Ayear == "1" || Ayear == "2"
                    ? new[] { "자율⋅자치활동", "동아리활동", "진로활동" } : new[] { "자율활동", "동아리활동", "봉사활동", "진로활동" };
                comboBox_young.Items.AddRange(young);
                if (is_changche && !young.Contains(Subj)) comboBox_young.Items.Add(Subj);
                comboBox_young.SelectedIndex = is_tong ? Math.Max(0, Math.Min(2, Subindex)) : comboBox_young.Items.IndexOf(Subj);
            }
            // 창체의 쪽수 칸(sgs)은 영역이라 따로 두지 않는다.
            textBox_page1.Enabled = label_page1.Enabled = !is_changche;
            if (is_changche)
            {
                label_sungchi.Text = "활 동";
                foreach (string h in Ee_haldong_list)
                {
                    string[] a = h.Split('レ');
                    if (a.Length > 1 && !comboBox_sungchi.Items.Contains(a[1])) comboBox_sungchi.Items.Add(a[1]);
                }
            }
            else
            {
                comboBox_sungchi.Items.AddRange(Ee_sungchi.Where(s => s != "").Distinct().ToArray());
            }
            comboBox_dan.Items.AddRange(Danarr.Where(s => s != "").Distinct().ToArray());
            comboBox_dan.Text = dan;
            comboBox_nae.Text = nae;
            textBox_page1.Text = page1;
            textBox_page2.Text = page2;
            textBox_junbi.Text = Junbimul;
            textBox_bigo.Text = Bigo;
            textBox_spt.Text = Sp_t;
            comboBox_sungchi.Text = Sungchi;
            comboBox_sungchi.Enabled = !Is_hangsa;
            base.OnLoad(e);
        }

        /// <summary>
        /// 학습 내용 고를 거리: 고른 단원과 짝인 내용(Dannaearr), 없으면 모든 내용(Naearr, Naein).
        /// </summary>
        private void fill_nae()
        {
            string text = comboBox_nae.Text;
            List<string> naes = Dannaearr.Select(s => s.Split('レ')).Where(a => a.Length > 1 && a[0] == comboBox_dan.Text).Select(a => a[1]).ToList();
            if (naes.Count == 0) naes = Naearr.Concat(Naein).ToList();
            comboBox_nae.Items.Clear();
            comboBox_nae.Items.AddRange(naes.Where(s => s != "").Distinct().ToArray());
            comboBox_nae.Text = text;
        }

        private void button_ok_Click(object sender, EventArgs e)
        {
            OleDbConnection Conn = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=sj" + (Hakgi == "2" ? "2" : "1") + ".mdb");
            Conn.Open();
            OleDbCommand cmd;
            if (Is_hangsa)
            {
                cmd = new OleDbCommand("update 행 set sdan = ?, nae = ?, sgs = ?, sgt = ?, sjun = ?, sp_t = ?" + (textBox_bigo.Text == "<행사>" ? "" : ", stjun = ?") + " where sgno = ?", Conn);
                foreach (string v in new[] { comboBox_dan.Text, comboBox_nae.Text, textBox_page1.Text, textBox_page2.Text, textBox_junbi.Text, textBox_spt.Text }) cmd.Parameters.AddWithValue("?", v.Trim());
                if (textBox_bigo.Text != "<행사>") cmd.Parameters.AddWithValue("?", textBox_bigo.Text.Trim());
                cmd.Parameters.AddWithValue("?", Sgno);
            }
            else
            {
                string young = comboBox_young.Text;
                bool young_changed = is_tong ? Subindex != comboBox_young.SelectedIndex : is_changche && young != Subj;
                // 통합은 영역이 ayoung, 창체는 영역이 sgs이고 활동이 ayoung이다.
                cmd = new OleDbCommand("update " + table + " set sdan = ?, ssub = ?, sgs = ?, sgt = ?, sjun = ?, stjun = ?, sp_t = ?, " +
                    (is_changche ? "ayoung" : "sp3") + " = ?" + (is_tong ? ", ayoung = ?" : "") + " where sno = ?", Conn);
                foreach (string v in new[] { comboBox_dan.Text, comboBox_nae.Text, is_changche ? young : textBox_page1.Text, textBox_page2.Text, textBox_junbi.Text,
                    textBox_bigo.Text, textBox_spt.Text, comboBox_sungchi.Text })
                {
                    cmd.Parameters.AddWithValue("?", v.Trim());
                }
                if (is_tong) cmd.Parameters.AddWithValue("?", young);
                cmd.Parameters.AddWithValue("?", Sno);
                if (young_changed) Ee_jin_sno2 = Sno;
            }
            cmd.ExecuteNonQuery();
            Conn.Close();
            DialogResult = DialogResult.OK;
        }
    }
}
