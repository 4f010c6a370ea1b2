/*
 * Lets the user choose which event periods of one grade's semester count as lessons of a chosen
 * subject, shown in a grid with a checkbox per period. On load it reads the semester's 행 table to
 * map each timetable slot to its subject group. It then looks up each matching hangsasubj event in
 * year_table and adds a row, pre-checked when that slot already holds progress for the chosen
 * group. Each row's Tag keeps the keys and the initial check, so saving only writes rows whose
 * check changed, across three databases. Selectsubj must be set before the form loads, because the
 * title and table() read it.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Drawing;
using System.Windows.Forms;

namespace dravalio.schoolmaster.edit_hangsasubjform
{
    /// <summary>
    /// 행사 적용 시간 창: 학기의 행사 시간(sm_md.mdb hangsasubj, 그 학년) 가운데 고른 과목(Selectsubj, 창체는 changche)의 수업으로 칠 시간을
    /// 고른다. 고른 시간은 그 과목의 행사 진도(sj학기.mdb 행)가 되고 시간표(year_table)와 행사의 과목(ahsubj)도 그 과목이 된다.
    /// 바꾼 것이 있으면 Ee_reload가 true다.
    /// </summary>
    public class Form1 : Form
    {
        /// <summary>
        /// Semester number as text. It picks the file sj{hakgi}.mdb, and "2" switches the
        /// year_table lookup to ano &gt;= st2.
        /// </summary>
        private string hakgi;
        /// <summary>
        /// When true, the progress group is 창 whatever selectsubj holds.
        /// </summary>
        private bool changche;
        /// <summary>
        /// Matched as a substring of hangsasubj.huyear.
        /// </summary>
        private string ayear;
        private string selectsubj = "";
        /// <summary>
        /// Becomes true as soon as one changed row is written.
        /// </summary>
        private bool ee_reload = false;
        private DataGridView dataGridView1;
        private Button button1;
        private Button button2;

        public Form1(string hakgi, bool changche, string ayear)
        {
            this.hakgi = hakgi;
            this.changche = changche;
            this.ayear = ayear;
            Text = "행사 적용 시간";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(560, 460);
            dataGridView1 = new DataGridView
            {
                Location = new Point(12, 12),
                Size = new Size(536, 400),
                Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                RowHeadersVisible = false
            };
            dataGridView1.Columns.Add(new DataGridViewCheckBoxColumn { Name = "Column1", HeaderText = "적용", Width = 40 });
            // Each pair is a column name and header text; making these read-only leaves the
            // checkbox as the only editable column.
            foreach (string[] c in new string[][] { new[] { "Column2", "날짜" }, new[] { "Column3", "교시" }, new[] { "Column4", "행 사" }, new[] { "Column5", "과목" } })
            {
                dataGridView1.Columns.Add(c[0], c[1]);
                dataGridView1.Columns[c[0]].ReadOnly = true;
            }
            dataGridView1.Columns["Column4"].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            button1 = new Button { Text = "저 장", Location = new Point(372, 422), Size = new Size(85, 26), Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
            button2 = new Button { Text = "닫 기", DialogResult = DialogResult.Cancel, Location = new Point(463, 422), Size = new Size(85, 26), Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
            Controls.AddRange(new Control[] { dataGridView1, button1, button2 });
            // Escape closes with Cancel; the save handler sets OK itself.
            CancelButton = button2;
            button1.Click += button1_Click;
            Load += Form1_Load;
        }

        /// <summary>
        /// 진도표에서 고른 과목 이름(국어, 통합, 창체 …).
        /// </summary>
        public string Selectsubj { set { selectsubj = value; } }

        public bool Ee_reload { get { return ee_reload; } }

        /// <summary>
        /// 과목 기호가 드는 진도표: 바·슬·즐·통은 통, 자·동·봉·진·안·창은 창, 나머지는 그 기호.
        /// </summary>
        private static string table_of(string s)
        {
            if (s == "바" || s == "슬" || s == "즐") return "통";
            if (s == "자" || s == "동" || s == "봉" || s == "진" || s == "안") return "창";
            return s;
        }

        /// <summary>
        /// 고른 과목의 진도표.
        /// </summary>
        private string table()
        {
            // Example: selectsubj "바른생활" gives first character 바, which maps to 통. An empty
            // selectsubj passes "" instead of indexing.
            return changche ? "창" : table_of(selectsubj == "" ? "" : selectsubj[0].ToString());
        }

        private static OleDbConnection open(string db)
        {
            // The path is relative, so the file is resolved against the working directory; the
            // caller must close the returned connection.
            OleDbConnection Conn = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + db);
            Conn.Open();
            return Conn;
        }

        /// <summary>
        /// 학기 수업 칸에 든 그 학년 행사 시간마다 한 줄. 그 칸에 고른 과목의 행사 진도가 있으면 적용에 표시한다.
        /// 줄의 Tag는 { hangsasubj ano, 칸 anow, 시간표 과목, 주차, 행사 이름, 학습주제, 처음 표시 }.
        /// </summary>
        private void Form1_Load(object sender, EventArgs e)
        {
            Text = "행사 적용 시간 - " + (changche ? "창체" : selectsubj) + " (" + hakgi + "학기)";
            Dictionary<string, string> hangsa = new Dictionary<string, string>();
            OleDbConnection Connsj = open("sj" + hakgi + ".mdb");
            OleDbDataReader ord = new OleDbCommand("Select sgno, subj From 행", Connsj).ExecuteReader();
            while (ord.Read()) hangsa[ord[0].ToString()] = table_of(ord[1].ToString());
            ord.Close();
            Connsj.Close();

            OleDbConnection Conny = open("year_table.mdb");
            OleDbConnection Connmd = open("sm_md.mdb");
            // st2 splits year_table into semesters: semester 2 uses slots with ano >= st2,
            // otherwise ano < st2.
            string st2 = new OleDbCommand("Select st2 From time_table Where u1 = '2' ", Conny).ExecuteScalar().ToString();
            OleDbCommand ocm = new OleDbCommand("Select ano, ahmd, huchasi, ahname, ahsubj, w_nae From hangsasubj Where huyear like ? order by mdno, huchasi", Connmd);
            // The % on both sides makes LIKE a contains-match.
            ocm.Parameters.AddWithValue("@huyear", "%" + ayear + "%");
            ord = ocm.ExecuteReader();
            while (ord.Read())
            {
                OleDbCommand ocmy = new OleDbCommand("Select anow, asubj, aweekt From year_table Where adate = ? and achasi = ? and ano " +
                    (hakgi == "2" ? ">=" : "<") + " ?", Conny);
                ocmy.Parameters.AddWithValue("@adate", ord[1].ToString());
                ocmy.Parameters.AddWithValue("@achasi", ord[2].ToString());
                ocmy.Parameters.AddWithValue("@st2", st2);
                OleDbDataReader ordy = ocmy.ExecuteReader();
                // Only the first matching slot is used; an event with no slot in this semester
                // gets no row.
                if (ordy.Read())
                {
                    string anow = ordy[0].ToString();
                    // Checked when the slot already has a 행 row whose subject maps to the same
                    // group as the chosen subject.
                    bool on = hangsa.ContainsKey(anow) && hangsa[anow] == table();
                    int cc;
                    // Displayed period is huchasi plus one, e.g. "3" shows as "4"; a non-numeric
                    // value is shown unchanged.
                    string gyosi = int.TryParse(ord[2].ToString(), out cc) ? (cc + 1).ToString() : ord[2].ToString();
                    int r = dataGridView1.Rows.Add(on, ord[1].ToString(), gyosi, ord[3].ToString(), ord[4].ToString());
                    // button1_Click reads these entries by position, so their order must not
                    // change.
                    dataGridView1.Rows[r].Tag = new string[] { ord[0].ToString(), anow, ordy[1].ToString(), ordy[2].ToString(), ord[3].ToString(), ord[5].ToString(), on ? "1" : "" };
                }
                ordy.Close();
            }
            ord.Close();
            Connmd.Close();
            Conny.Close();
        }

        /// <summary>
        /// 적용 표시를 바꾼 시간마다: 표시하면 그 칸에 고른 과목의 행사 진도(행)를 넣고 시간표와 행사의 과목을 그 과목으로 하고,
        /// 표시를 풀면 그 칸의 행사 진도를 지우고 행사의 과목을 비운다. 과목 기호는 그 칸 시간표 과목이 고른 진도표의 것이면 그것,
        /// 아니면 고른 과목의 첫 글자다.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            // Commits a pending checkbox edit so the current cell's new value is read.
            dataGridView1.EndEdit();
            OleDbConnection Connsj = open("sj" + hakgi + ".mdb");
            OleDbConnection Conny = open("year_table.mdb");
            OleDbConnection Connmd = open("sm_md.mdb");
            foreach (DataGridViewRow row in dataGridView1.Rows)
            {
                string[] t = (string[])row.Tag;
                bool on = Convert.ToBoolean(row.Cells["Column1"].Value ?? false);
                // Rows whose check matches the loaded state are skipped.
                if (on == (t[6] == "1")) continue;
                // Example: with 바른생활 chosen and slot subject 슬, table_of(슬) is 통, which equals
                // table(), so 슬 is kept. With 국어 chosen and slot subject 수, the code becomes 국.
                // Unchecking gives "".
                string code = on ? (table_of(t[2]) == table() ? t[2] : (changche ? "창" : selectsubj[0].ToString())) : "";
                // The delete runs in both directions, so checking replaces any progress row for
                // the slot instead of adding a second one.
                run(Connsj, "delete from 행 where sgno = ?", t[1]);
                if (on)
                {
                    object max = new OleDbCommand("Select max(sno) From 행", Connsj).ExecuteScalar();
                    // Next sno is max + 1, or 1 when the table is empty.
                    int sno = max == null || max is DBNull ? 1 : Convert.ToInt32(max) + 1;
                    run(Connsj, "insert into 행 (sno, subj, sub, nae, sgno, aweekt) values (?, ?, ?, ?, ?, ?)", sno, code, t[4], t[5], t[1], t[3]);
                    run(Conny, "update year_table set asubj = ? where anow = ?", code, t[1]);
                }
                // Unchecking writes "" here, which clears the event's subject.
                run(Connmd, "update hangsasubj set ahsubj = ? where ano = ?", code, t[0]);
                ee_reload = true;
            }
            Connmd.Close();
            Conny.Close();
            Connsj.Close();
            // Setting DialogResult closes the modal form.
            DialogResult = DialogResult.OK;
        }

        private static void run(OleDbConnection Conn, string sql, params object[] values)
        {
            OleDbCommand ocmu = new OleDbCommand(sql, Conn);
            // OleDb binds ? placeholders by position, so values must follow the order of ? in sql.
            foreach (object v in values) ocmu.Parameters.AddWithValue("?", v);
            ocmu.ExecuteNonQuery();
        }
    }
}
