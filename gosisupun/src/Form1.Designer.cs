using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace dravalio.schoolmaster.gosisupun
{
    partial class Form1
    {
        private System.ComponentModel.IContainer components = null;

        #region Windows Form 디자이너에서 생성한 코드

        private const int RH = 20;      // 줄 높이
        private const int BW = 40;      // 시수 칸 너비

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.toolTip1 = new ToolTip(this.components);
            this.contextMenuStrip1 = new ContextMenuStrip(this.components);
            this.학기집중이수ToolStripMenuItem = new ToolStripMenuItem("학기집중이수", null, 학기집중이수ToolStripMenuItem_Click);
            this.학년집중이수ToolStripMenuItem = new ToolStripMenuItem("학년집중이수", null, 학년집중이수ToolStripMenuItem_Click);
            this.주당1시간운영ToolStripMenuItem = new ToolStripMenuItem("주당 1시간 운영", null, 주당1시간운영ToolStripMenuItem_Click);
            this.주당2시간운영ToolStripMenuItem = new ToolStripMenuItem("주당 2시간 운영", null, 주당2시간운영ToolStripMenuItem_Click);
            this.주당3시간운영ToolStripMenuItem = new ToolStripMenuItem("주당 3시간 운영", null, 주당3시간운영ToolStripMenuItem_Click);
            this.주당4시간운영ToolStripMenuItem = new ToolStripMenuItem("주당 4시간 운영", null, 주당4시간운영ToolStripMenuItem_Click);
            this.주당5시간운영ToolStripMenuItem = new ToolStripMenuItem("주당 5시간 운영", null, 주당5시간운영ToolStripMenuItem_Click);
            this.주당6시간운영ToolStripMenuItem = new ToolStripMenuItem("주당 6시간 운영", null, 주당6시간운영ToolStripMenuItem_Click);
            this.주당7시간운영ToolStripMenuItem = new ToolStripMenuItem("주당 7시간 운영", null, 주당7시간운영ToolStripMenuItem_Click);
            this.주당8시간운영ToolStripMenuItem = new ToolStripMenuItem("주당 8시간 운영", null, 주당8시간운영ToolStripMenuItem_Click);
            this.contextMenuStrip1.Items.AddRange(new ToolStripItem[] {
                this.학기집중이수ToolStripMenuItem, this.학년집중이수ToolStripMenuItem, new ToolStripSeparator(),
                this.주당1시간운영ToolStripMenuItem, this.주당2시간운영ToolStripMenuItem, this.주당3시간운영ToolStripMenuItem,
                this.주당4시간운영ToolStripMenuItem, this.주당5시간운영ToolStripMenuItem, this.주당6시간운영ToolStripMenuItem,
                this.주당7시간운영ToolStripMenuItem, this.주당8시간운영ToolStripMenuItem });

            this.SuspendLayout();

            // 위쪽: 제목, 기준 주, 되돌리기, 단추
            add<TextBox>(this, "textBox_title", "", 6, 6, 380, 23);
            this.textBox_title.TextChanged += textBox_title_TextChanged;
            this.textBox_title.MouseLeave += textBox_title_MouseLeave;
            this.textBox_title.Leave += textBox_title_Leave;
            this.textBox_title.KeyDown += textBox_title_KeyDown;
            add<Label>(this, "", "1학기", 392, 6, 38, 23).BorderStyle = BorderStyle.None;
            add<ComboBox>(this, "comboBox1", "", 430, 6, 60, 23);
            add<Label>(this, "", "2학기", 494, 6, 38, 23).BorderStyle = BorderStyle.None;
            add<ComboBox>(this, "comboBox2", "", 532, 6, 60, 23);
            foreach (ComboBox c in new[] { this.comboBox1, this.comboBox2 })
            {
                c.DropDownStyle = ComboBoxStyle.DropDownList;
                c.Items.AddRange(new object[] { "16주", "17주", "18주" });
                c.SelectedIndexChanged += comboBox1_SelectedIndexChanged;
                c.MouseUp += comboBox1_MouseUp;
            }
            add<PictureBox>(this, "pictureBox29", "", 604, 4, 26, 26);
            add<PictureBox>(this, "pictureBox30", "", 634, 4, 26, 26);
            this.pictureBox29.Image = global::dravalio.schoolmaster.gosisupun.Properties.Resources.blue17_back_b7;
            this.pictureBox30.Image = global::dravalio.schoolmaster.gosisupun.Properties.Resources.blue17_next_b7;
            this.pictureBox29.MouseDown += pictureBox29_MouseDown;
            this.pictureBox29.MouseEnter += pictureBox29_MouseEnter;
            this.pictureBox29.MouseUp += pictureBox29_MouseUp;
            this.pictureBox29.MouseLeave += pictureBox29_MouseLeave;
            this.pictureBox30.MouseDown += pictureBox30_MouseDown;
            this.pictureBox30.MouseEnter += pictureBox30_MouseEnter;
            this.pictureBox30.MouseUp += pictureBox30_MouseUp;
            this.pictureBox30.MouseLeave += pictureBox30_MouseLeave;
            foreach (PictureBox p in new[] { this.pictureBox29, this.pictureBox30 })
            {
                p.BorderStyle = BorderStyle.FixedSingle;
                p.SizeMode = PictureBoxSizeMode.CenterImage;
            }
            add<Button>(this, "button6", "저장", 700, 4, 88, 28).Click += button6_Click;
            add<Button>(this, "button5", "시수 초기화", 6, 34, 100, 24).Click += button5_Click;
            add<Button>(this, "button7", "작년 시수 불러오기", 110, 34, 130, 24).Click += button7_Click;
            add<Button>(this, "button8", "수업일수 비례 배분", 244, 34, 130, 24).Click += button8_Click;
            add<Button>(this, "button_temp", "학기 자료", 378, 34, 90, 24).Click += button_temp_Click;
            this.button_temp.Visible = false;

            add<TabControl>(this, "tabControl1", "", 0, 62, 800, 790);
            this.tabControl1.SelectedIndexChanged += tabControl1_SelectedIndexChanged;
            TabPage page1 = new TabPage("시수 편성");
            TabPage page2 = new TabPage("교과서 차시");
            TabPage page3 = new TabPage("연간시간표 편성 시수");
            this.tabControl1.TabPages.AddRange(new[] { page1, page2, page3 });

            // 학년군(1·2, 3·4, 5·6)마다: 과목 이름표 이름, 과목, 첫 상자 번호, 교과(군) 기호, 교과서 차시 줄(Tag)
            string[][] subjects = {
                new[] { "label2,국어,1,a,1", "label8,수학,29,c,2", "label17,바른생활,85,h,3", "label18,슬기로운생활,89,i,4",
                    "label19,즐거운생활,93,j,5" },
                new[] { "label75,국어,5,a,1", "label72,사회,13,b,2", "label71,도덕,21,b,3", "label70,수학,33,c,4", "label69,과학,41,d,5",
                    "label68,체육,53,e,7", "label65,음악,61,f,8", "label63,미술,69,f,9", "label62,영어,77,g,10" },
                new[] { "label93,국어,9,a,1", "label86,사회,17,b,2", "label84,도덕,25,b,3", "label83,수학,37,c,4", "label82,과학,45,d,5",
                    "label81,실과,49,d,6", "label80,체육,57,e,7", "label79,음악,65,f,8", "label50,미술,73,f,9", "label48,영어,81,g,10" } };
            // 학년군의 이름표: 학년, 교과(군), 창체, 창체 계, 학기 계, 학년 계, 과목 수, 창체 영역(자율, 동아리, 봉사, 진로, 안전)
            string[][] names = {
                new[] { "label25", "label3", "label4", "label27", "label28", "label29", "label30", "label20", "label6", "label7", "label5", "label9" },
                new[] { "label46", "label74", "label73", "label44", "label43", "label42", "label41", "label14", "label13", "label12", "label11" },
                new[] { "label60", "label87", "label85", "label58", "label57", "label56", "label55", "label89", "label90", "label91", "label88" } };
            // 기준시수 비교 줄: 교과(군) 기호와 이름(두 과목 교과군의 이름표 이름)
            string[][] blocks = {
                new[] { "a,국어", "c,수학", "h,바른생활", "i,슬기로운생활", "j,즐거운생활", "k,창의적 체험활동", "t,합계" },
                new[] { "a,국어", "b,사회/도덕,label59", "c,수학", "d,과학/실과,label53", "e,체육", "f,예술(음악/미술),label52", "g,영어",
                    "k,창의적 체험활동", "t,합계" },
                new[] { "a,국어", "b,사회/도덕,label45", "c,수학", "d,과학/실과,label39", "e,체육", "f,예술(음악/미술),label16", "g,영어",
                    "k,창의적 체험활동", "t,합계" } };
            string[] areas = { "자율", "동아리", "봉사", "진로", "안전" };

            // tbarr[108..207]: 기준시수 표의 순서(gsisup7 다음 번호)대로 교과(군)·학년군마다 기준, 편성, 증감, 비율
            List<Label> diffs = new List<Label>();
            string[] order = { "a1", "a3", "a5", "b3", "b5", "c1", "c3", "c5", "d3", "d5", "e3", "e5", "f3", "f5", "g3", "g5",
                "h1", "i1", "j1", "k1", "k3", "k5", "t1", "t3", "t5" };
            Panel[] bands = new Panel[3];
            for (int b = 0; b < 3; b++)
            {
                bands[b] = add<Panel>(page1, "", "", 4 + b * 262, 2, 258, 668);
            }
            for (int k = 0; k < order.Length; k++)
            {
                string x = order[k].Substring(0, 1);
                int g = int.Parse(order[k].Substring(1));
                Panel p = bands[g / 2];
                int row = Array.FindIndex(blocks[g / 2], s => s.StartsWith(x + ","));
                int y = 466 + (row + 1) * RH;
                this.teduri_block[order[k]] = 108 + k * 4;
                string[] cell = { "label_" + x + "g" + g, "label_" + x + "g" + (g + 1), "label_" + x + g, "label_" + x + "p" + g };
                for (int c = 0; c < 4; c++)
                {
                    Label l = add<Label>(p, cell[c], "0", 98 + c * BW, y, BW, RH);
                    l.BackColor = c == 2 ? Color.PaleGoldenrod : c == 3 ? Color.Khaki : Color.White;
                    this.tbarr[108 + k * 4 + c] = l;
                    if (c > 1) diffs.Add(l);
                }
            }
            this.junggam = diffs.ToArray();

            for (int b = 0; b < 3; b++)
            {
                Panel p = bands[b];
                string[] n = names[b];
                int g1 = b * 2 + 1;
                add<Label>(p, n[0], "", 0, 0, 258, RH).BorderStyle = BorderStyle.None;
                add<Label>(p, "label_y" + g1, "", 98, RH, 2 * BW, RH);
                add<Label>(p, "label_y" + (g1 + 1), "", 98 + 2 * BW, RH, 2 * BW, RH);
                for (int c = 0; c < 4; c++) add<Label>(p, "", (g1 + c / 2) + "-" + (c % 2 + 1), 98 + c * BW, 2 * RH, BW, RH);

                int y = 3 * RH;
                int top = y;
                foreach (string s in subjects[b])
                {
                    string[] v = s.Split(',');
                    subject_row(p, v[0], v[1], int.Parse(v[2]), v[3] + g1, v[4], y);
                    y += RH;
                }
                add<Label>(p, n[1], "교과\r\n(군)", 0, top, 30, y - top);
                foreach (string ab in new[] { "a", "b" })
                {
                    Button hb = add<Button>(p, "hakja_" + g1 + (g1 + 1) + ab, "학교자율과목 " + ab.ToUpper(), 0, y, 78, RH);
                    hb.Tag = ab;
                    hb.BackColor = Color.DarkGray;
                    hb.Font = new Font(Font.FontFamily, 7f);
                    hb.Click += hakja_12a_Click;
                    Label sum = add<Label>(p, "hj" + g1 + (g1 + 1) + ab, "0", 78, y, 20, RH);
                    sum.Tag = ab == "a" ? "0" : "1";
                    sum.TextChanged += hj12a_TextChanged;
                    for (int c = 0; c < 4; c++)
                    {
                        TextBox t = add<TextBox>(p, "h" + ab + (g1 + c / 2) + (c % 2 + 1), "0", 98 + c * BW, y, BW, RH);
                        t.Tag = ab;
                        t.Validating += ha11_Validating;
                        t.TextChanged += ha11_TextChanged;
                        t.Leave += ha11_Leave;
                    }
                    y += RH;
                }

                top = y;
                subject_row(p, n[3], "창체", (g1 / 2) * 4 + 97, "k" + g1, "0", y).BackColor = Color.LightSteelBlue;
                y += RH;
                for (int r = 1; r <= n.Length - 7; r++)
                {
                    Label l = add<Label>(p, n[6 + r], areas[r - 1], 30, y, 68, RH);
                    l.BackColor = Color.Lavender;
                    this.teduri_rows["k" + g1].Add(l);
                    for (int c = 1; c <= 4; c++)
                    {
                        TextBox t = add<TextBox>(p, "tb_cy" + g1 + r + c, "0", 58 + c * BW, y, BW, RH);
                        t.Tag = "0";
                        t.TextChanged += tb_cy111_TextChanged;
                        t.Leave += tb_cy111_Leave;
                        t.MouseEnter += t1_MouseEnter;
                        t.MouseLeave += t1_MouseLeave;
                        if (r == 5) t.Validating += tb_cy151_Validating;
                        this.teduri_group[t.Name] = "k" + g1;
                        this.teduri_rows["k" + g1].Add(t);
                    }
                    y += RH;
                }
                add<Label>(p, n[2], "창의적 체험활동", 0, top, 30, y - top);

                add<Label>(p, n[4], "학기 계", 0, y, 98, RH).BackColor = Color.LightSteelBlue;
                add<Label>(p, n[5], "학년 계", 0, y + RH, 98, RH).BackColor = Color.LightSteelBlue;
                add<Label>(p, n[6], "과목 수", 0, y + 2 * RH, 98, RH).BackColor = Color.LightSteelBlue;
                for (int c = 0; c < 4; c++)
                {
                    string gs = "" + (g1 + c / 2) + (c % 2 + 1);
                    add<Label>(p, "label_t" + gs, "0", 98 + c * BW, y, BW, RH);
                    add<Label>(p, "label_ttt" + gs, "0", 98 + c * BW, y + 2 * RH, BW, RH);
                    if (c % 2 == 0) add<Label>(p, "label_tt" + (g1 + c / 2) + "1", "0", 98 + c * BW, y + RH, 2 * BW, RH);
                }

                // 기준시수 비교 표
                string[] head = { "교과(군)", "기준", "편성", "증감", "비율" };
                for (int c = 0; c < 5; c++) add<Label>(p, "", head[c], c == 0 ? 0 : 58 + c * BW, 466, c == 0 ? 98 : BW, RH).BackColor = Color.Gainsboro;
                for (int row = 0; row < blocks[b].Length; row++)
                {
                    string[] v = blocks[b][row].Split(',');
                    add<Label>(p, v.Length > 2 ? v[2] : "", v[1], 0, 466 + (row + 1) * RH, 98, RH).BackColor = Color.Lavender;
                }

                // 상자에 올라갔을 때 두르는 네모
                foreach (string sq in b == 0 ? new[] { "label_backsquare" } : new[] { "label_squre" + g1 + "1", "label_squre" + g1 + "2" })
                {
                    Label l = add<Label>(p, sq, "", 0, 0, 10, 10);
                    l.BackColor = Color.Orange;
                    l.BorderStyle = BorderStyle.None;
                    l.Visible = false;
                }
            }

            // 알림 글
            add<Label>(page1, "label172", "◆ 교과(군)별 및 창체는 20% 범위 내에서 시수 증감이 가능합니다.", 6, 672, 520, 16);
            add<Label>(page1, "label97", "학년군별 총 수업시간 수는 기준시수보다 미만이 되면 안됩니다.", 6, 688, 520, 16);
            add<Label>(page1, "label98", "◆ 체육, 예술(음악/미술) 교과는 기준시수를 감축할 수 없습니다.", 6, 704, 520, 16);
            add<Label>(page1, "label100", "◆ 학교자율과목을 편성하면 교과(군)·창체 총 시수를 검사하지 않습니다.", 6, 720, 520, 16);
            add<Label>(page1, "label_tempinfo", "※ 3학년은 내년(4학년) 봉사활동 시수를 0으로 입력하세요.", 6, 736, 520, 16);
            this.label_tempinfo.Visible = false;
            foreach (Label l in new[] { this.label172, this.label97, this.label98, this.label100, this.label_tempinfo })
            {
                l.BorderStyle = BorderStyle.None;
                l.TextAlign = ContentAlignment.MiddleLeft;
            }

            // 수업 가능 시수: 편성, 가능, 차이
            string[] chead = { "수업시수", "편성", "가능", "차이" };
            for (int c = 0; c < 4; c++) add<Label>(page1, "", chead[c], 590 + (c == 0 ? 0 : 30 + c * 40), 676, c == 0 ? 70 : 40, RH).BackColor = Color.Gainsboro;
            for (int h = 1; h <= 2; h++)
            {
                add<Label>(page1, "", h + "학기", 590, 676 + h * RH, 70, RH);
                for (int c = 1; c <= 3; c++) add<Label>(page1, "label_cansisu" + h + "_" + c, "0", 620 + c * 40, 676 + h * RH, 40, RH);
            }

            // 교과서 차시(진도표의 차시 수): 1·2학년군은 panel_book1, 3~6학년군은 panel_book2
            add<Panel>(page2, "panel_book1", "", 3, 3, 300, 136);
            string[] book1 = { "국어,label110,label111,label112,label113", "수학,label117,label116,label115,label114",
                "바른생활,label122,label121,label120,label119", "슬기로운생활,label127,label126,label125,label124",
                "즐거운생활,label132,label131,label130,label129" };
            for (int c = 0; c < 4; c++) add<Label>(this.panel_book1, "", (1 + c / 2) + "-" + (c % 2 + 1), 90 + c * 50, 0, 50, RH);
            book_rows(this.panel_book1, book1);
            add<Panel>(page2, "panel_book2", "", 310, 3, 300, 236);
            string[] book2 = { "국어,label138,label140,label142,label143", "사회,label155,label157,label159,label161", "도덕,label160,label156",
                "수학,label150,label148,label146,label144", "과학,label141,label139,label137,label135", "실과,label167,label171",
                "체육,label180,label184", "음악,label185,label181", "미술,label176,label174", "영어,label170,label166" };
            string[] heads = { "label145", "label147", "label149", "label151" };
            for (int c = 0; c < 4; c++) add<Label>(this.panel_book2, heads[c], (3 + c / 2) + "-" + (c % 2 + 1), 90 + c * 50, 0, 50, RH);
            book_rows(this.panel_book2, book2);
            add<Label>(page2, "label154", "※ 숫자는 교과서 진도표의 차시 수입니다.", 3, 144, 500, 16);
            add<Label>(page2, "label158", "※ 편성한 시수가 차시 수보다 적으면 빨간 글씨로 보입니다.", 3, 160, 500, 16);
            this.label154.BorderStyle = this.label158.BorderStyle = BorderStyle.None;
            this.label154.TextAlign = this.label158.TextAlign = ContentAlignment.MiddleLeft;
            add<Button>(page2, "button1", "저장", 3, 290, 88, 28).Click += button1_Click;

            // 연간시간표에 편성된 시수
            add<Label>(page3, "label_yeartime", "", 3, 3, 520, RH).BorderStyle = BorderStyle.None;
            add<DataGridView>(page3, "dataGridView_yeartime", "", 3, 26, 520, 400);
            this.dataGridView_yeartime.Columns.Add("Column1", "과목");
            this.dataGridView_yeartime.Columns.Add("Column2", "1학기 편성");
            this.dataGridView_yeartime.Columns.Add("Column3", "차이");
            this.dataGridView_yeartime.Columns.Add("Column4", "2학기 편성");
            this.dataGridView_yeartime.Columns.Add("Column5", "차이");
            this.dataGridView_yeartime.AllowUserToAddRows = false;
            this.dataGridView_yeartime.ReadOnly = true;
            this.dataGridView_yeartime.RowHeadersVisible = false;
            add<Button>(page3, "button2", "저장", 3, 432, 88, 28).Click += button2_Click;

            this.ClientSize = new Size(800, 854);
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Load += Form1_Load;
            this.Shown += Form1_Shown;
            this.FormClosing += Form1_FormClosing;
            this.FormClosed += Form1_FormClosed;
            this.ResumeLayout(false);
        }

        /// <summary>
        /// 과목 한 줄: 이름표와 상자 네 개(tNN, 학년군 두 학년의 1·2학기). 상자 이름은 gsisup의 gt다.
        /// </summary>
        private Label subject_row(Control p, string label, string text, int first, string group, string tag, int y)
        {
            Label l = add<Label>(p, label, text, 30, y, 68, RH);
            l.BackColor = Color.Lavender;
            if (!this.teduri_rows.ContainsKey(group)) this.teduri_rows[group] = new List<Control>();
            this.teduri_rows[group].Add(l);
            for (int c = 0; c < 4; c++)
            {
                TextBox t = add<TextBox>(p, "t" + (first + c), "", 98 + c * BW, y, BW, RH);
                t.Tag = tag;
                t.ContextMenu = null;   // Mono의 TextBox는 제 메뉴가 있으면 ContextMenuStrip보다 그것을 띄운다
                t.ContextMenuStrip = this.contextMenuStrip1;
                t.TextChanged += t2_TextChanged;
                t.Leave += t1_Leave;
                t.MouseEnter += t1_MouseEnter;
                t.MouseLeave += t1_MouseLeave;
                t.MouseDown += t1_MouseDown;
                t.Validating += t1_Validating;
                this.tbarr[first + c - 1] = t;
                this.teduri_group[t.Name] = group;
                this.teduri_rows[group].Add(t);
            }
            if (first == 97) this.t97.MouseDown += t97_MouseDown;
            return l;
        }

        private void book_rows(Panel p, string[] rows)
        {
            for (int r = 0; r < rows.Length; r++)
            {
                string[] v = rows[r].Split(',');
                add<Label>(p, v[0] == "실과" ? "label165" : "", v[0], 0, (r + 1) * RH, 90, RH);
                int w = 200 / (v.Length - 1);
                for (int c = 1; c < v.Length; c++) add<Label>(p, v[c], "", 90 + (c - 1) * w, (r + 1) * RH, w, RH).BackColor = Color.LemonChiffon;
            }
        }

        /// <summary>
        /// 컨트롤 하나를 만들어 p에 놓는다. 이름이 같은 필드가 있으면 그 필드가 이 컨트롤이다.
        /// </summary>
        private T add<T>(Control p, string name, string text, int x, int y, int w, int h) where T : Control, new()
        {
            T c = new T { Name = name, Text = text, Location = new Point(x, y), Size = new Size(w, h) };
            if (c is Label)
            {
                Label l = c as Label;
                l.AutoSize = false;
                l.BorderStyle = BorderStyle.FixedSingle;
                l.TextAlign = ContentAlignment.MiddleCenter;
            }
            else if (c is TextBox && p != this)
            {
                (c as TextBox).TextAlign = HorizontalAlignment.Center;
            }
            p.Controls.Add(c);
            if (name != "") GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic)?.SetValue(this, c);
            return c;
        }

        #endregion

        // 아래 컨트롤 필드는 add()가 이름으로 채운다.
#pragma warning disable 0649, 0169
        private ToolTip toolTip1;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem 학기집중이수ToolStripMenuItem, 학년집중이수ToolStripMenuItem;
        private ToolStripMenuItem 주당1시간운영ToolStripMenuItem, 주당2시간운영ToolStripMenuItem, 주당3시간운영ToolStripMenuItem,
            주당4시간운영ToolStripMenuItem, 주당5시간운영ToolStripMenuItem, 주당6시간운영ToolStripMenuItem, 주당7시간운영ToolStripMenuItem,
            주당8시간운영ToolStripMenuItem;
        private TabControl tabControl1;
        private Panel panel_book1, panel_book2;
        private TextBox textBox_title;
        private ComboBox comboBox1, comboBox2;
        private PictureBox pictureBox29, pictureBox30;
        private Button button1, button2, button5, button6, button7, button8, button_temp;
        private Button hakja_12a, hakja_12b, hakja_34a, hakja_34b, hakja_56a, hakja_56b;
        private DataGridView dataGridView_yeartime;
        private TextBox t1, t2, t3, t4, t5, t6, t7, t8, t9, t10, t11, t12, t13, t14, t15, t16, t17, t18, t19, t20, t21, t22, t23, t24,
            t25, t26, t27, t28, t29, t30, t31, t32, t33, t34, t35, t36, t37, t38, t39, t40, t41, t42, t43, t44, t45, t46, t47, t48,
            t49, t50, t51, t52, t53, t54, t55, t56, t57, t58, t59, t60, t61, t62, t63, t64, t65, t66, t67, t68, t69, t70, t71, t72,
            t73, t74, t75, t76, t77, t78, t79, t80, t81, t82, t83, t84, t85, t86, t87, t88, t89, t90, t91, t92, t93, t94, t95, t96,
            t97, t98, t99, t100, t101, t102, t103, t104, t105, t106, t107, t108;
        private TextBox tb_cy111, tb_cy112, tb_cy113, tb_cy114, tb_cy121, tb_cy122, tb_cy123, tb_cy124, tb_cy131, tb_cy132, tb_cy133,
            tb_cy134, tb_cy141, tb_cy142, tb_cy143, tb_cy144, tb_cy151, tb_cy152, tb_cy153, tb_cy154;
        private TextBox tb_cy311, tb_cy312, tb_cy313, tb_cy314, tb_cy321, tb_cy322, tb_cy323, tb_cy324, tb_cy331, tb_cy332, tb_cy333,
            tb_cy334, tb_cy341, tb_cy342, tb_cy343, tb_cy344;
        private TextBox tb_cy511, tb_cy512, tb_cy513, tb_cy514, tb_cy521, tb_cy522, tb_cy523, tb_cy524, tb_cy531, tb_cy532, tb_cy533,
            tb_cy534, tb_cy541, tb_cy542, tb_cy543, tb_cy544;
        private TextBox ha11, ha12, ha21, ha22, ha31, ha32, ha41, ha42, ha51, ha52, ha61, ha62;
        private TextBox hb11, hb12, hb21, hb22, hb31, hb32, hb41, hb42, hb51, hb52, hb61, hb62;
        private Label hj12a, hj12b, hj34a, hj34b, hj56a, hj56b;
        private Label label2, label3, label4, label5, label6, label7, label8, label9, label11, label12, label13, label14, label16, label17,
            label18, label19, label20, label25, label27, label28, label29, label30, label39, label41, label42, label43, label44, label45,
            label46, label48, label50, label52, label53, label55, label56, label57, label58, label59, label60, label62, label63, label65,
            label68, label69, label70, label71, label72, label73, label74, label75, label79, label80, label81, label82, label83, label84,
            label85, label86, label87, label88, label89, label90, label91, label93, label97, label98, label100, label172;
        private Label label110, label111, label112, label113, label114, label115, label116, label117, label119, label120, label121,
            label122, label124, label125, label126, label127, label129, label130, label131, label132, label135, label137, label138,
            label139, label140, label141, label142, label143, label144, label145, label146, label147, label148, label149, label150,
            label151, label154, label155, label156, label157, label158, label159, label160, label161, label165, label166, label167,
            label170, label171, label174, label176, label180, label181, label184, label185;
        private Label label_ag1, label_ag2, label_ag3, label_ag4, label_ag5, label_ag6, label_bg3, label_bg4, label_bg5, label_bg6,
            label_cg1, label_cg2, label_cg3, label_cg4, label_cg5, label_cg6, label_dg3, label_dg4, label_dg5, label_dg6,
            label_eg3, label_eg4, label_eg5, label_eg6, label_fg3, label_fg4, label_fg5, label_fg6, label_gg3, label_gg4, label_gg5,
            label_gg6, label_hg1, label_hg2, label_ig1, label_ig2, label_jg1, label_jg2, label_kg1, label_kg2, label_kg3, label_kg4,
            label_kg5, label_kg6, label_tg1, label_tg2, label_tg3, label_tg4, label_tg5, label_tg6, label_e3, label_e5, label_f3, label_f5;
        private Label label_t11, label_t12, label_t21, label_t22, label_t31, label_t32, label_t41, label_t42, label_t51, label_t52,
            label_t61, label_t62, label_tt11, label_tt21, label_tt31, label_tt41, label_tt51, label_tt61;
        private Label label_ttt11, label_ttt12, label_ttt21, label_ttt22, label_ttt31, label_ttt32, label_ttt41, label_ttt42,
            label_ttt51, label_ttt52, label_ttt61, label_ttt62;
        private Label label_y1, label_y2, label_y3, label_y4, label_y5, label_y6, label_yeartime, label_tempinfo;
        private Label label_backsquare, label_squre31, label_squre32, label_squre51, label_squre52;
        private Label label_cansisu1_1, label_cansisu1_2, label_cansisu1_3, label_cansisu2_1, label_cansisu2_2, label_cansisu2_3;
#pragma warning restore 0649, 0169
    }
}
