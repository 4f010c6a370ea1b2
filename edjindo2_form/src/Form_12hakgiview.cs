/*
 * Shows the first- and second-semester lesson tables of one subject side by side, read from
 * sj1.mdb and sj2.mdb, and moves selected rows between them. Choosing an entry in comboBox1 runs
 * load_grids, which rebuilds both grids and the per-semester sno2 lists that move_rows uses to map
 * a selected grid row back to its database row. The table and area properties turn the combo text
 * into a table name and an optional sgs filter. The caller sets the Ee_ properties before showing
 * the form and reads Ee_changed and Ee_changed_saved after it closes, because every move is
 * written to both files at once.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using dravalio.schoolmaster.inicls;

namespace dravalio.schoolmaster.edjindo2_form
{
    /// <summary>
    /// 1, 2학기 진도표를 나란히 보여 주고, 고른 차시를 다른 학기로 옮긴다(1학기 끝 차시는 2학기 맨 앞으로, 2학기 앞 차시는 1학기 맨 끝으로).
    /// 과목은 Ee_subjlist(부르는 쪽의 과목 목록, Ee_subidx가 지금 것)에서 고르고, 창체(Is_changche)는 창체 진도표(창)를 영역별로 본다.
    /// 옮기면 두 학기 진도표에 바로 적고 주차를 다시 매긴다(Ee_changed). '저장 후 닫기'는 진도표를 사용자 폴더에도 복사한다(Ee_changed_saved).
    /// 학기 제목에는 편성 시수(통합은 Ee_schoolsisu의 바·슬·즐, 창체는 Ee_changche_1hak_g/2hak_g)를 함께 보인다.
    /// </summary>
    public class Form_12hakgiview : Form
    {
        private ComboBox comboBox1;
        /// <summary>
        /// Index 0 holds the first semester and index 1 the second, for both the grids and the
        /// labels.
        /// </summary>
        private DataGridView[] grids = new DataGridView[2];
        private Label[] labels = new Label[2];
        // 학기마다 줄의 sno2
        private List<string>[] sno2s = { new List<string>(), new List<string>() };

        public int Ee_subidx { get; set; }
        public List<string> Ee_subjlist { get; set; } = new List<string>();
        public bool Isjundam { get; set; }
        public bool Is_changche { get; set; }
        public List<string> E_halgong_list { get; set; } = new List<string>();
        public List<int>[] Ee_schoolsisu { get; set; }
        public int[] Ee_changche_1hak_g { get; set; }
        public int[] Ee_changche_2hak_g { get; set; }
        public bool Ee_changed { get; private set; }
        public bool Ee_changed_saved { get; private set; }

        public Form_12hakgiview()
        {
            Text = "1, 2학기 진도표";
            ClientSize = new Size(900, 560);
            StartPosition = FormStartPosition.CenterScreen;
            comboBox1 = new ComboBox { Location = new Point(10, 10), Width = 160, DropDownStyle = ComboBoxStyle.DropDownList };
            // Every selection change reloads both grids from the databases.
            comboBox1.SelectedIndexChanged += (s, e) => load_grids();
            Controls.Add(comboBox1);
            for (int h = 0; h < 2; h++)
            {
                labels[h] = new Label { Location = new Point(10 + h * 460, 42), Size = new Size(420, 18) };
                // The grids are read-only with full-row selection, so rows change only through
                // move_rows followed by a reload.
                grids[h] = new DataGridView { Location = new Point(10 + h * 460, 62), Size = new Size(420, 440), AllowUserToAddRows = false, ReadOnly = true,
                    RowHeadersVisible = false, SelectionMode = DataGridViewSelectionMode.FullRowSelect, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill,
                    Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left };
                grids[h].Columns.Add("Column1", "순");
                grids[h].Columns.Add("Column2", "단 원");
                grids[h].Columns.Add("Column3", "학 습 내 용");
                grids[h].Columns[0].FillWeight = 25;
                grids[h].Columns[2].FillWeight = 200;
                Controls.Add(labels[h]);
                Controls.Add(grids[h]);
            }
            Button next = new Button { Text = "▶", Location = new Point(435, 240), Size = new Size(30, 40) };
            Button prev = new Button { Text = "◀", Location = new Point(435, 290), Size = new Size(30, 40) };
            Button save = new Button { Text = "저장 후 닫기", Location = new Point(700, 516), Size = new Size(100, 30), Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
            Button close = new Button { Text = "닫 기", DialogResult = DialogResult.Cancel, Location = new Point(810, 516), Size = new Size(80, 30), Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
            // ▶ moves rows out of the first semester (index 0), and ◀ moves rows out of the
            // second.
            next.Click += (s, e) => move_rows(0);
            prev.Click += (s, e) => move_rows(1);
            save.Click += button_save_Click;
            Controls.AddRange(new Control[] { next, prev, save, close });
            // Only the close button carries a DialogResult. The save button just calls Close, so
            // callers rely on the Ee_ flags rather than on the result.
            CancelButton = close;
        }

        protected override void OnLoad(EventArgs e)
        {
            comboBox1.Items.AddRange(Ee_subjlist.ToArray());
            // Clamps Ee_subidx into range: with 5 items, 7 becomes 4 and -2 becomes 0. Setting
            // SelectedIndex from its starting value of -1 raises SelectedIndexChanged, so the
            // first load_grids runs here, before base.OnLoad.
            if (comboBox1.Items.Count > 0) comboBox1.SelectedIndex = Math.Max(0, Math.Min(comboBox1.Items.Count - 1, Ee_subidx));
            base.OnLoad(e);
        }

        /// <summary>
        /// 고른 과목의 진도표 이름. 창체는 창, 전담의 "창체"는 0창_0이다.
        /// </summary>
        private string table
        {
            get
            {
                // In Is_changche mode the combo holds area names, so the table name is fixed and
                // the combo text feeds area instead. "전체" means no area filter.
                if (Is_changche) return "창";
                if (Isjundam && comboBox1.Text == "창체") return "0창_0";
                return pop_jujae_editform.get_table(comboBox1.Text);
            }
        }

        /// <summary>
        /// 창체에서 영역을 골랐으면 그 영역(sgs)만.
        /// </summary>
        private string area { get { return Is_changche && comboBox1.Text != "전체" ? comboBox1.Text : ""; } }

        private void load_grids()
        {
            for (int h = 0; h < 2; h++)
            {
                grids[h].Rows.Clear();
                sno2s[h].Clear();
                // Semester h+1 always reads sj(h+1).mdb from the current directory.
                OleDbConnection Conn = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=sj" + (h + 1) + ".mdb");
                Conn.Open();
                // The area value goes in as a parameter. The table name is added to the SQL text
                // directly.
                OleDbCommand cmd = new OleDbCommand("Select sno, sdan, ssub, sno2 From " + table + (area == "" ? "" : " Where sgs = ?") + " order by sno", Conn);
                if (area != "") cmd.Parameters.AddWithValue("?", area);
                OleDbDataReader r = cmd.ExecuteReader();
                while (r.Read())
                {
                    grids[h].Rows.Add(r[0].ToString(), r[1].ToString(), r[2].ToString());
                    // Each sno2 is added right after its row, so sno2s[h][i] always belongs to
                    // grid row i.
                    sno2s[h].Add(r[3].ToString());
                }
                r.Close();
                Conn.Close();
                // Example label: "1학기: 34차시" followed by plan_text, or nothing when plan_text has
                // no plan to show.
                labels[h].Text = (h + 1) + "학기: " + grids[h].Rows.Count + "차시" + plan_text(h);
            }
        }

        private string plan_text(int h)
        {
            // Example: Ee_schoolsisu[0] = {30, 40, 50} gives "  (편성 120시간: 바 30, 슬 40, 즐 50)". If
            // the list is missing or has fewer than three entries, the code falls through to the
            // next check.
            if (table == "통" && Ee_schoolsisu != null && Ee_schoolsisu.Length > h && Ee_schoolsisu[h] != null && Ee_schoolsisu[h].Count >= 3)
            {
                List<int> p = Ee_schoolsisu[h];
                return "  (편성 " + p.Sum() + "시간: 바 " + p[0] + ", 슬 " + p[1] + ", 즐 " + p[2] + ")";
            }
            int[] g = h == 0 ? Ee_changche_1hak_g : Ee_changche_2hak_g;
            // A negative first entry hides the plan, and only positive entries are added. Example:
            // {10, 0, -1, 5} gives 15.
            if (Is_changche && g != null && g.Length > 0 && g[0] >= 0) return "  (편성 " + g.Where(x => x > 0).Sum() + "시간)";
            return "";
        }

        /// <summary>
        /// from 학기에서 고른 차시를 다른 학기로 옮긴다: 1학기에서는 2학기 맨 앞으로, 2학기에서는 1학기 맨 끝으로.
        /// </summary>
        private void move_rows(int from)
        {
            // Rows are sorted top-down before being mapped to sno2, so the moved block keeps its
            // order in the other semester.
            List<string> sel = grids[from].SelectedRows.Cast<DataGridViewRow>().OrderBy(r => r.Index).Select(r => sno2s[from][r.Index]).ToList();
            if (sel.Count == 0) return;
            int to = 1 - from;
            string cols = "sdan, ssub, scs, sct, sgs, sgt, sjun, stjun, sp_t, sp3, ayoung, h, sp2";
            OleDbConnection Connf = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=sj" + (from + 1) + ".mdb");
            OleDbConnection Connt = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=sj" + (to + 1) + ".mdb");
            Connf.Open();
            Connt.Open();
            int sno;
            if (to == 1)
            {
                // Moving into the second semester shifts every row of the target table, including
                // rows outside the area shown, to free sno 1..count. Example: moving 3 rows turns
                // target sno 1..30 into 4..33, and the new rows take 1, 2, 3.
                new OleDbCommand("update " + table + " set sno = sno + " + sel.Count, Connt).ExecuteNonQuery();
                sno = 1;
            }
            else
            {
                object max = new OleDbCommand("Select max(sno) From " + table, Connt).ExecuteScalar();
                // An empty target table gives DBNull, so numbering starts at 1. With a max of 40,
                // the moved rows become 41, 42, and so on.
                sno = (max == null || max == DBNull.Value ? 0 : Convert.ToInt32(max)) + 1;
            }
            foreach (string s2 in sel)
            {
                OleDbCommand cmd = new OleDbCommand("Select " + cols + " From " + table + " Where sno2 = ?", Connf);
                cmd.Parameters.AddWithValue("?", s2);
                OleDbDataReader r = cmd.ExecuteReader();
                if (r.Read())
                {
                    // One placeholder for sno plus 13 for cols. Each value is passed as a string,
                    // so a DBNull becomes an empty string.
                    OleDbCommand ins = new OleDbCommand("insert into " + table + " (sno, " + cols + ") values (?" + string.Concat(Enumerable.Repeat(", ?", 13)) + ")", Connt);
                    ins.Parameters.AddWithValue("?", sno++);
                    for (int i = 0; i < 13; i++) ins.Parameters.AddWithValue("?", r[i].ToString());
                    ins.ExecuteNonQuery();
                }
                r.Close();
                // The source row is deleted by sno2 even when the read above found no row.
                cmd = new OleDbCommand("delete from " + table + " where sno2 = ?", Connf);
                cmd.Parameters.AddWithValue("?", s2);
                cmd.ExecuteNonQuery();
            }
            OleDbConnection Conny = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=year_table.mdb");
            Conny.Open();
            apply_alldata.Form1 af = new apply_alldata.Form1("1");
            // Both semesters are passed to set_jucha_jindo_new_subj, each with its own connection
            // plus the year_table connection, only after all inserts and deletes are done.
            af.set_jucha_jindo_new_subj((from + 1).ToString(), table, Conny, Connf);
            af.set_jucha_jindo_new_subj((to + 1).ToString(), table, Conny, Connt);
            af.Dispose();
            Conny.Close();
            Connf.Close();
            Connt.Close();
            // Ee_changed stays true for the rest of the dialog's life. load_grids rebuilds sno2s
            // so the next move uses the new row indexes.
            Ee_changed = true;
            load_grids();
        }

        /// <summary>
        /// 두 학기 진도표와 시간표를 사용자 폴더(usd.ini [login] user)에도 복사하고 닫는다.
        /// </summary>
        private void button_save_Click(object sender, EventArgs e)
        {
            if (Ee_changed)
            {
                // The user folder is read from usd.ini each time save is pressed.
                string user = IniControl.getIni(".\\usd.ini", "login", "user");
                // Nothing is copied when no move was made. Close runs in both cases.
                foreach (string db in new[] { "sj1.mdb", "sj2.mdb", "year_table.mdb" }) File.Copy(db, user + "/" + db, true);
                Ee_changed_saved = true;
            }
            Close();
        }
    }
}
