/*
 * Lets the user list students who must not share a class and stores that list as one comma-joined
 * record in the nosameban table of a local Access database. When Editnae holds an existing record,
 * the Load handler splits it back into grid rows; otherwise ten blank rows are offered. On
 * confirm, add_list validates and deduplicates the rows and requires at least two students. On
 * success it deletes the old record when editing, inserts the new one, and the form closes with
 * OK.
 */
using dravalio.schoolmaster.kjuclass;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.OleDb;
using System.Drawing;
using System.Windows.Forms;

namespace dravalio.schoolmaster.gipillogin_jd
{
    public class add_notsamban_list : Form
    {
        #region 디자이너 부분
        /// <summary>
        /// The Jet provider is given a relative file name, so the database is looked up against the
        /// process's current directory.
        /// </summary>
        private string ConStr = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=gipil.mdb";

        /// <summary>
        /// The record being edited, as ban-bun-name entries joined by commas; an empty string means
        /// a new record is being added.
        /// </summary>
        private string editnae = "";

        private string edit_done;

        private IContainer components = null;
        private DataGridView dataGridView2;
        private Button button1;
        private Button button2;
        private Label label2;
        private DataGridViewTextBoxColumn Column1;
        private DataGridViewTextBoxColumn Column2;
        private DataGridViewTextBoxColumn Column3;

        public add_notsamban_list()
        {
            InitializeComponent();
        }

        public string Editnae
        {
            get
            {
                return editnae;
            }
            set
            {
                editnae = value;
            }
        }
        public string Edit_done
        {
            get
            {
                return edit_done;
            }
            set
            {
                edit_done = value;
            }
        }
        #endregion

        #region 이벤트

        private void add_notsamban_list_Load(object sender, EventArgs e)
        {
            if (editnae != "")
            {
                dataGridView2.Rows.Clear();
                // Entries that do not split into exactly three parts on '-' are dropped, so a
                // value containing a hyphen is not restored; "1-3-A,2-5-B" adds two rows.
                string[] az = editnae.Split(',');
                foreach (string s in az)
                {
                    string[] az2 = s.Split('-');
                    if (az2.Length == 3)
                        dataGridView2.Rows.Add(new object[] { az2[0], az2[1],  az2[2] });
                }
            }
            else
                load_db2();
        }

        private void load_db2()
        {
            // These cells hold empty strings rather than null, so add_list reads them by ToString
            // and treats untouched rows as empty.
            for (int i = 0; i < 10; i++)
            {
                dataGridView2.Rows.Add(new object[] { "", "", "" });
            }
        }

        private void button1_Click(object sender, EventArgs e)
        {
            if (add_list())
            {
                DialogResult = DialogResult.OK;
            }
        }

        private void button2_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }
        private bool add_list()
        {
            // Commits the cell being edited so that its text is included in the checks.
            dataGridView2.EndEdit();
            string ytv = "";

            List<string> students = new List<string>();
            int cntq = 0;
            for (int i = 0; i < dataGridView2.Rows.Count - 1; i++)
            {
                // A cell that was never given a value is null and throws on ToString; the empty
                // catch then skips that row silently.
                try
                {
                    string ban = dataGridView2[0, i].Value.ToString();
                    string bun = dataGridView2[1, i].Value.ToString();
                    string moon = dataGridView2[2, i].Value.ToString();
                    string st = ban + bun + moon;
                    // Only complete rows count, and keys are compared as exact text, so "1-3-A"
                    // and "1-03-A" are different students.
                    if (ban != "" && bun != "" && moon != "")
                    {
                        string student = ban + "-" + bun + "-" + moon;
                        if (!students.Contains(student))
                        {
                            ytv = ytv + student + ",";
                            students.Add(student);
                            cntq += 1;
                        }
                        else
                        {
                            // Converts the zero-based index to the row number shown to the user;
                            // the duplicate row is removed and the user must confirm again.
                            int su = i + 1;
                            show_popup_message(su + "번째 줄에 똑같은 학생이 중복으로 입력되어있어서 삭제합니다.\r\n확인 후에 다시 시도해 보세요.", Form1.image_selection.Error);
                            dataGridView2.Rows.RemoveAt(i);
                            return false;
                        }
                    }
                    else
                    {
                        // For a partly filled row, the first empty field in column order is named
                        // and its cell is selected through nbn, which stays 0 for the class
                        // column.
                        if (st != "")
                        {
                            string error = "";
                            int nbn = 0;

                            if (ban == "")
                                error = "반명";
                            else if (bun == "")
                            {
                                error = "번호";
                                nbn = 1;
                            }
                            else if (moon == "")
                            {
                                error = "이름";
                                nbn = 2;
                            }

                            int su = i + 1;
                            show_popup_message(su + "번째 줄에 " + error + "이 입력안되었습니다.", Form1.image_selection.Error);
                            dataGridView2[nbn, i].Selected = true;
                            return false;
                        }
                    }
                }
                catch { }
            }

            // Fewer than two valid entries aborts before the database is touched.
            if (cntq < 2)
            {
                show_popup_message("같은반으로 편성을 막을 학생은 2명 이상이 입력되어야합니다.", Form1.image_selection.Error); return false;
            }

            ytv = ytv.TrimEnd(',');
            if (ytv == "")
            {
                show_popup_message("입력된 사항이 없습니다.", Form1.image_selection.Information);
                return false;
            }

            students.Sort();
            string re = "";
            foreach (string s in students)
            {
                re = re + s.Trim() + ",";
            }
            re = re.TrimEnd(',');
            if (re == "")
            {
                show_popup_message("입력된 사항이 없습니다.", Form1.image_selection.Information);
                return false;
            }

            OleDbConnection con = new OleDbConnection(ConStr);
            con.Open();
            // When editing, the old record is matched by its exact original text and deleted, so
            // the insert below replaces it instead of adding a second copy.
            if (editnae != "")
            {
                string jj = "1";
                OleDbCommand dCmd = new OleDbCommand("delete from nosameban " +
                    "where jj = ? and nae = ?", con);
                // OleDb binds ? placeholders by position, so these calls must keep the
                // placeholders' order; the parameter names are not used for matching.
                dCmd.Parameters.AddWithValue("@jj", jj);
                dCmd.Parameters.AddWithValue("@nae", editnae);
                dCmd.ExecuteNonQuery();
            }
            // Stores the entries in the order they were entered, e.g. "1-3-A,2-5-B", with jj fixed
            // to '1'.
            OleDbCommand cmd = new OleDbCommand("insert into nosameban(nae, jj) " +
                "values(?, '1')", con);
            cmd.Parameters.AddWithValue("@nae", ytv);
            cmd.ExecuteNonQuery();
            con.Close();

            dataGridView2.Rows.Clear();

            return true;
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

        #region Windows Form 디자이너에서 생성한 코드
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.dataGridView2 = new DataGridView();
            this.button1 = new Button();
            this.button2 = new Button();
            this.label2 = new Label();
            this.Column1 = new DataGridViewTextBoxColumn();
            this.Column2 = new DataGridViewTextBoxColumn();
            this.Column3 = new DataGridViewTextBoxColumn();
            ((ISupportInitialize)(this.dataGridView2)).BeginInit();
            this.SuspendLayout();
            // 
            // dataGridView2
            // 
            this.dataGridView2.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.dataGridView2.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView2.Columns.AddRange(new DataGridViewColumn[] {
                this.Column1,
                this.Column2,
                this.Column3});
            this.dataGridView2.ImeMode = ImeMode.Hangul;
            this.dataGridView2.Location = new Point(2, 24);
            this.dataGridView2.MultiSelect = false;
            this.dataGridView2.Name = "dataGridView2";
            this.dataGridView2.RowHeadersVisible = false;
            this.dataGridView2.RowTemplate.Height = 20;
            this.dataGridView2.RowTemplate.Resizable = DataGridViewTriState.False;
            this.dataGridView2.Size = new Size(497, 261);
            this.dataGridView2.TabIndex = 2;
            // 
            // button1
            // 
            this.button1.Location = new Point(316, 291);
            this.button1.Name = "button1";
            this.button1.Size = new Size(102, 30);
            this.button1.TabIndex = 3;
            this.button1.Text = "확 인";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new EventHandler(this.button1_Click);
            // 
            // button2
            // 
            this.button2.Location = new Point(424, 291);
            this.button2.Name = "button2";
            this.button2.Size = new Size(69, 30);
            this.button2.TabIndex = 4;
            this.button2.Text = "취 소";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new EventHandler(this.button2_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.ForeColor = Color.DimGray;
            this.label2.Location = new Point(0, 7);
            this.label2.Name = "label2";
            this.label2.Size = new Size(325, 12);
            this.label2.TabIndex = 5;
            this.label2.Text = "※ 같은 반으로 편성되지 말아야할 학생 명단을 입력하세요.";
            // 
            // Column1
            // 
            this.Column1.HeaderText = "이전반";
            this.Column1.MaxInputLength = 9;
            this.Column1.Name = "Column1";
            this.Column1.Width = 90;
            // 
            // Column2
            // 
            this.Column2.HeaderText = "번호 (이전)";
            this.Column2.MaxInputLength = 2;
            this.Column2.Name = "Column2";
            this.Column2.Width = 90;
            // 
            // Column3
            // 
            this.Column3.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.Column3.HeaderText = "이름";
            this.Column3.MaxInputLength = 10;
            this.Column3.Name = "Column3";
            // 
            // add_notsamban_list
            // 
            this.AutoScaleDimensions = new SizeF(7F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(501, 333);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.dataGridView2);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.Name = "add_notsamban_list";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "같은반으로 편성되지 말아야할 학생 명단 입력";
            this.Load += new EventHandler(this.add_notsamban_list_Load);
            ((ISupportInitialize)(this.dataGridView2)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
