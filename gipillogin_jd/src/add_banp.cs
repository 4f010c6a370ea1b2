/*
 * Collects students typed by hand into a grid and returns them to the caller as delimited strings
 * in Nae. The caller sets Preban before showing the form, because the Load handler fills the
 * promotion-class combo column from it. Hakyun switches the rank column header. On confirm,
 * button1_Click first strips punctuation from every cell through check_ttext, then validates each
 * row field by field. It joins each row's seven values with the レ character and closes with OK
 * only when every row passes; any failed check shows a modal message, selects the offending cell
 * and leaves the dialog open.
 */
using dravalio.schoolmaster.kjuclass;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace dravalio.schoolmaster.gipillogin_jd
{
    public class add_banp : Form
    {
        #region 디자이너 부분
        /// <summary>
        /// Output list holding one レ-joined record per accepted grid row; it is rebuilt on every
        /// confirm click.
        /// </summary>
        private List<string> nae = new List<string>();
        /// <summary>
        /// Items for the promotion-class combo column; it must be non-null when the form loads,
        /// because add_banp_Load enumerates it.
        /// </summary>
        private List<string> preban;
        /// <summary>
        /// When true, add_banp_Load renames the rank column header; validation is unchanged.
        /// </summary>
        private bool hakyun;

        private IContainer components = null;
        private DataGridView dataGridView1;
        private Label label1;
        private Button button1;
        private Button button2;
        private DataGridViewTextBoxColumn Column7;
        private DataGridViewTextBoxColumn Column1;
        private DataGridViewTextBoxColumn Column2;
        private DataGridViewComboBoxColumn Column3;
        private DataGridViewTextBoxColumn Column4;
        private DataGridViewComboBoxColumn Column5;
        private DataGridViewTextBoxColumn Column6;

        public add_banp()
        {
            InitializeComponent();
        }

        public List<string> Preban
        {
            get
            {
                return preban;
            }
            set
            {
                preban = value;
            }
        }

        public List<string> Nae
        {
            get
            {
                return nae;
            }

            set
            {
                nae = value;
            }
        }

        public bool Hakyun
        {
            get
            {
                return hakyun;
            }

            set
            {
                hakyun = value;
            }
        }
        #endregion

        #region 이벤트

        private void button1_Click(object sender, EventArgs e)
        {
            // Rows.Count includes the empty new-row placeholder at the bottom, so a count of 1
            // means nothing was typed.
            if (dataGridView1.Rows.Count <= 1)
            {
                show_popup_message("입력된 데이터가 없습니다", Form1.image_selection.Error); return;
            }

            // Sanitizing runs before validation, so the numeric checks see stripped text: "1.5"
            // becomes "15" and "-3" becomes "3", and both then parse.
            check_ttext();

            // Cleared first so repeated clicks do not accumulate records; after a failed click,
            // Nae holds only the rows accepted before the failing one.
            nae.Clear();

            for (int i = 0; i < dataGridView1.Rows.Count - 1; i++)
            {
                string nowban = ""; string nowbun = ""; string moon = ""; string sex = "";
                string sukcha = ""; string pre = ""; string bi = "";

                #region 현재반
                // An empty cell has a null Value, so ToString throws and the catch reports the
                // missing field; returning without a DialogResult keeps the form open.
                try { nowban = dataGridView1[0, i].Value.ToString(); }
                catch { show_popup_message("이전반을 입력하시기 바랍니다.", Form1.image_selection.Error); dataGridView1[0, i].Selected = true; return; }
                #endregion

                #region 번호
                // The outer catch reports an empty cell, and the inner one reports text that
                // int.Parse rejects; the parsed number is discarded and the text is kept.
                try
                {
                    nowbun = dataGridView1[1, i].Value.ToString();
                    try { int w = int.Parse(nowbun); }
                    catch { show_popup_message("번호는 숫자를 입력하시기 바랍니다.", Form1.image_selection.Error); dataGridView1[1, i].Selected = true; return; }
                }
                catch { show_popup_message("번호(이전)을 입력하시기 바랍니다.", Form1.image_selection.Error); dataGridView1[1, i].Selected = true; return; }
                #endregion

                #region 이름
                try { moon = dataGridView1[2, i].Value.ToString(); }
                catch { show_popup_message("이름을 입력하시기 바랍니다.", Form1.image_selection.Error); dataGridView1[2, i].Selected = true; return; }
                #endregion

                #region 성별
                try
                {
                    sex = dataGridView1[3, i].Value.ToString();
                    if (sex != "남" && sex != "여")
                    {
                        show_popup_message("성별은 『남』 , 『여』로 입력하시기 바랍니다.", Form1.image_selection.Error); dataGridView1[3, i].Selected = true;
                        return;
                    }
                }
                catch { show_popup_message("성별을 입력하시기 바랍니다.", Form1.image_selection.Error); dataGridView1[3, i].Selected = true; return; }
                #endregion

                #region 석차
                try
                {
                    sukcha = dataGridView1[4, i].Value.ToString();
                    try { int w2 = int.Parse(sukcha); }
                    catch
                    {
                        // The messages reuse the header text, so they follow the label chosen in
                        // add_banp_Load.
                        show_popup_message(Column4.HeaderText + "에는 숫자를 입력하시기 바랍니다.", Form1.image_selection.Error); dataGridView1[4, i].Selected = true; return;
                    }
                }
                catch { show_popup_message(Column4.HeaderText + "를 입력하시기 바랍니다.", Form1.image_selection.Error); dataGridView1[4, i].Selected = true; return; }
                #endregion

                #region 진급반
                try { pre = dataGridView1[5, i].Value.ToString(); }
                catch { show_popup_message("진급반명을 입력하시기 바랍니다.", Form1.image_selection.Error); dataGridView1[5, i].Selected = true; return; }
                #endregion

                #region 비고
                // Remarks are optional: an empty cell becomes an empty field rather than an error.
                try { bi = dataGridView1[6, i].Value.ToString(); }
                catch { bi = ""; }
                #endregion

                // Field order matches the grid's column order; with no remark, the record ends in
                // a trailing レ, e.g. 1レ3レnameレ남レ5レ2レ.
                string naeyoung = nowban + "レ" + nowbun + "レ" + moon + "レ" + sex + "レ" + sukcha +
                    "レ" + pre + "レ" + bi;

                // Identical rows collapse into one record; rows that differ in any field, remark
                // included, are all kept.
                if (!nae.Contains(naeyoung)) nae.Add(naeyoung);
            }
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Removes each listed punctuation character from each cell of each data row and writes
        /// back only the cells whose text changed; empty cells throw on ToString and are skipped by
        /// the empty catch.
        /// </summary>
        private void check_ttext()
        {
            #region dgv1
            for (int i = 0; i < dataGridView1.Rows.Count - 1; i++)
            {
                for (int k = 0; k < dataGridView1.ColumnCount; k++)
                {
                    try
                    {
                        string val = dataGridView1[k, i].Value.ToString();
                        string sYetival = val.ToString();
                        string[] sBox = new string[] { "'", "^", "#", "*"
                            , "_", "-", ",", ".", "!", "~", "@", "$", "%", "(", ")", "+", "{"
                            , "[", "}", "]", "|", "\\", ";" , ":", "\"", "<", ">"};
                        for (int oo = 0; oo < sBox.Length; oo++)
                        {
                            if (val.Contains(sBox[oo])) val = val.Replace(sBox[oo], "");
                        }

                        if (sYetival != val)
                        { dataGridView1[k, i].Value = val; }
                    }
                    catch { }
                }
            }
            #endregion
        }

        private void button2_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Shows a modal Form1 built with the given text and icon, passing it this form's location
        /// and size, then disposes it; the dialog's result is ignored.
        /// </summary>
        private void show_popup_message(string aa, Form1.image_selection icon)
        {
            Form1 yetiz = new Form1(1, true, aa, "확 인", "아니오", "취소", Form1.poptext_aligion.Center);
            yetiz.kju_margin_x = 20;
            yetiz.kju_image_view = true;
            yetiz.kju_image_size = new Size(40, 40);
            yetiz.kju_image = icon;
            yetiz.kju_Parent_location = this.Location;
            yetiz.kju_Parent_size = this.Size;
            yetiz.kju_X_move = -10;
            DialogResult sdi = yetiz.ShowDialog();

            yetiz.Dispose();
        }
        #endregion

        /// <summary>
        /// Replaces the promotion-class combo items with the caller's Preban list before the form
        /// appears.
        /// </summary>
        private void add_banp_Load(object sender, EventArgs e)
        {
            if (hakyun) Column4.HeaderText = "석차(학년)";
            Column5.Items.Clear();
            foreach (string s in preban)
            {
                Column5.Items.Add(s);
            }
        }

        #region Windows Form 디자이너에서 생성한 코드
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Column7 is added first, so grid index 0 is the previous class and indices 1 to 6 follow
        /// Column1 to Column6; button1_Click reads cells by these indices.
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle4 = new DataGridViewCellStyle();
            this.dataGridView1 = new DataGridView();
            this.label1 = new Label();
            this.button1 = new Button();
            this.button2 = new Button();
            this.Column7 = new DataGridViewTextBoxColumn();
            this.Column1 = new DataGridViewTextBoxColumn();
            this.Column2 = new DataGridViewTextBoxColumn();
            this.Column3 = new DataGridViewComboBoxColumn();
            this.Column4 = new DataGridViewTextBoxColumn();
            this.Column5 = new DataGridViewComboBoxColumn();
            this.Column6 = new DataGridViewTextBoxColumn();
            ((ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToResizeRows = false;
            this.dataGridView1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.dataGridView1.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Columns.AddRange(new DataGridViewColumn[] {
                this.Column7,
                this.Column1,
                this.Column2,
                this.Column3,
                this.Column4,
                this.Column5,
                this.Column6});
            this.dataGridView1.ImeMode = ImeMode.Hangul;
            this.dataGridView1.Location = new Point(2, 24);
            this.dataGridView1.Margin = new Padding(1);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.RowHeadersVisible = false;
            this.dataGridView1.RowTemplate.Height = 23;
            this.dataGridView1.SelectionMode = DataGridViewSelectionMode.CellSelect;
            this.dataGridView1.Size = new Size(761, 211);
            this.dataGridView1.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(6, 6);
            this.label1.Name = "label1";
            this.label1.Size = new Size(293, 12);
            this.label1.TabIndex = 2;
            this.label1.Text = "※ 진급반편성에서 누락된 학생을 직접입력해 주세요.";
            // 
            // button1
            // 
            this.button1.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.button1.Location = new Point(532, 241);
            this.button1.Name = "button1";
            this.button1.Size = new Size(137, 29);
            this.button1.TabIndex = 3;
            this.button1.Text = "확  인";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new EventHandler(this.button1_Click);
            // 
            // button2
            // 
            this.button2.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.button2.Location = new Point(675, 241);
            this.button2.Name = "button2";
            this.button2.Size = new Size(75, 29);
            this.button2.TabIndex = 4;
            this.button2.Text = "취 소";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new EventHandler(this.button2_Click);
            // 
            // Column7
            // 
            this.Column7.DataPropertyName = "bnow";
            this.Column7.HeaderText = "이전반";
            this.Column7.Name = "Column7";
            this.Column7.Width = 70;
            // 
            // Column1
            // 
            this.Column1.DataPropertyName = "bno";
            dataGridViewCellStyle1.BackColor = Color.LightGoldenrodYellow;
            this.Column1.DefaultCellStyle = dataGridViewCellStyle1;
            this.Column1.HeaderText = "번호 (이전)";
            this.Column1.Name = "Column1";
            this.Column1.Width = 90;
            // 
            // Column2
            // 
            this.Column2.DataPropertyName = "bname";
            dataGridViewCellStyle2.BackColor = Color.Khaki;
            this.Column2.DefaultCellStyle = dataGridViewCellStyle2;
            this.Column2.HeaderText = "이 름";
            this.Column2.MaxInputLength = 10;
            this.Column2.Name = "Column2";
            // 
            // Column3
            // 
            this.Column3.DataPropertyName = "bsex";
            this.Column3.HeaderText = "성별";
            this.Column3.Items.AddRange(new object[] {
                "남",
                "여"});
            this.Column3.Name = "Column3";
            this.Column3.Resizable = DataGridViewTriState.True;
            this.Column3.SortMode = DataGridViewColumnSortMode.Automatic;
            this.Column3.Width = 60;
            // 
            // Column4
            // 
            this.Column4.DataPropertyName = "bsuk";
            dataGridViewCellStyle3.BackColor = Color.Linen;
            this.Column4.DefaultCellStyle = dataGridViewCellStyle3;
            this.Column4.HeaderText = "석차(학급)";
            this.Column4.MaxInputLength = 3;
            this.Column4.Name = "Column4";
            // 
            // Column5
            // 
            this.Column5.DataPropertyName = "bpre";
            dataGridViewCellStyle4.BackColor = Color.FromArgb(255, 192, 255);
            this.Column5.DefaultCellStyle = dataGridViewCellStyle4;
            this.Column5.HeaderText = "진급반";
            this.Column5.Name = "Column5";
            this.Column5.Resizable = DataGridViewTriState.True;
            this.Column5.SortMode = DataGridViewColumnSortMode.Automatic;
            this.Column5.Width = 70;
            // 
            // Column6
            // 
            this.Column6.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.Column6.DataPropertyName = "bbigo";
            this.Column6.HeaderText = "비고";
            this.Column6.MaxInputLength = 20;
            this.Column6.Name = "Column6";
            // 
            // add_banp
            // 
            this.AutoScaleDimensions = new SizeF(7F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(764, 276);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.dataGridView1);
            this.FormBorderStyle = FormBorderStyle.SizableToolWindow;
            this.Name = "add_banp";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "학생 직접 추가하기";
            this.Load += new EventHandler(this.add_banp_Load);
            ((ISupportInitialize)(this.dataGridView1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
