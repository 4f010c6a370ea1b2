using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace dravalio.schoolmaster.subj_tong
{
    /// <summary>
    /// 주제통합과 여러 과목 진도표를 함께 다루는 창. (int)로 만들면 함수 모음(화면 없음)이고,
    /// (제목, 과목, 학기)로 만들면 그 학기 수업 칸마다 과목 진도를 늘어놓고 단원과 학습 내용을 고치는 창이다(전과목 진도표 편집).
    /// </summary>
    public class popup_subj_edit : Form
    {
        private string subj = "";
        private string hakgi = "1";
        private bool ee_changed = false;
        private DataGridView dataGridView1;
        private Button button1;
        private Button button2;

        /// <summary>
        /// 함수 모음으로만 쓸 때. 부르는 쪽은 1을 넘긴다.
        /// </summary>
        public popup_subj_edit(int mode)
        {
        }

        /// <summary>
        /// 학기 hakgi의 진도표 편집 창. subj는 한 과목만 볼 때의 과목(""이면 모든 과목).
        /// </summary>
        public popup_subj_edit(string title, string subj, string hakgi)
        {
            this.subj = subj;
            this.hakgi = hakgi;
            Text = title;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(820, 560);
            dataGridView1 = new DataGridView
            {
                Location = new Point(12, 12),
                Size = new Size(796, 500),
                Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                RowHeadersVisible = false
            };
            foreach (string[] c in new string[][] { new[] { "Column1", "날짜" }, new[] { "Column2", "교시" }, new[] { "Column3", "과목" },
                new[] { "Column4", "단 원" }, new[] { "Column5", "학 습 내 용" } })
            {
                dataGridView1.Columns.Add(c[0], c[1]);
            }
            dataGridView1.Columns["Column4"].Width = 200;
            dataGridView1.Columns["Column5"].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            button1 = new Button { Text = "저 장", Location = new Point(632, 522), Size = new Size(85, 26), Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
            button2 = new Button { Text = "닫 기", DialogResult = DialogResult.Cancel, Location = new Point(723, 522), Size = new Size(85, 26), Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
            Controls.AddRange(new Control[] { dataGridView1, button1, button2 });
            CancelButton = button2;
            button1.Click += button1_Click;
            Load += popup_subj_edit_Load;
        }

        /// <summary>
        /// true이면 모든 과목의 단원과 학습 내용을 고칠 수 있다. 아니면 보기만 한다.
        /// </summary>
        public bool Ee_subjedit_all { get; set; }

        /// <summary>
        /// 창에서 진도표에 저장했으면 true.
        /// </summary>
        public bool Ee_changed { get { return ee_changed; } }

        /// <summary>
        /// 시간표 과목의 진도표: 바·슬·즐은 통, 자·동·봉·진·안은 창, 나머지는 그 이름.
        /// </summary>
        private static string table_of(string asubj)
        {
            if (asubj == "바" || asubj == "슬" || asubj == "즐") return "통";
            if (asubj == "자" || asubj == "동" || asubj == "봉" || asubj == "진" || asubj == "안") return "창";
            return asubj;
        }

        /// <summary>
        /// 학기 진도표 파일의 진도표들: 주제통합 표시(sp_i) 칸이 있는 표.
        /// </summary>
        private static List<string> jindo_tables(OleDbConnection Connsj)
        {
            return Connsj.GetOleDbSchemaTable(OleDbSchemaGuid.Columns, new object[] { null, null, null, "sp_i" }).Rows
                .Cast<DataRow>().Select(r => r[2].ToString()).ToList();
        }

        private static OleDbConnection open(string db)
        {
            OleDbConnection Conn = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + db);
            Conn.Open();
            return Conn;
        }

        /// <summary>
        /// 그 학기 수업 칸(year_table, 시간 차례)마다 한 줄: 날짜, 교시, 과목과 그 칸에 놓인 진도(행사 칸은 행사 이름).
        /// 줄의 Tag는 { 진도표, sno2, 단원, 학습 내용 }이고, 진도가 없는 줄은 고칠 수 없다.
        /// </summary>
        private void popup_subj_edit_Load(object sender, EventArgs e)
        {
            OleDbConnection Connsj = open("sj" + hakgi + ".mdb");
            // 진도표마다 칸(sgno) → { sno2, sdan, ssub }
            Dictionary<string, Dictionary<string, string[]>> lessons = new Dictionary<string, Dictionary<string, string[]>>();
            foreach (string t in jindo_tables(Connsj))
            {
                lessons[t] = new Dictionary<string, string[]>();
                OleDbDataReader ord = new OleDbCommand("Select sgno, sno2, sdan, ssub From [" + t + "] order by sno", Connsj).ExecuteReader();
                while (ord.Read())
                {
                    if (ord[0].ToString() != "") lessons[t][ord[0].ToString()] = new string[] { ord[1].ToString(), ord[2].ToString(), ord[3].ToString() };
                }
                ord.Close();
            }
            Dictionary<string, string> hangsa = new Dictionary<string, string>();
            OleDbDataReader ordh = new OleDbCommand("Select sgno, sub From 행", Connsj).ExecuteReader();
            while (ordh.Read()) hangsa[ordh[0].ToString()] = ordh[1].ToString();
            ordh.Close();
            Connsj.Close();

            OleDbConnection Conny = open("year_table.mdb");
            string st2 = new OleDbCommand("Select st2 From time_table Where u1 = '2' ", Conny).ExecuteScalar().ToString();
            OleDbCommand ocm = new OleDbCommand("Select adate, aday, achasi, anow, asubj From year_table Where ano " + (hakgi == "2" ? ">=" : "<") +
                " ? and ailsu in ('1', '5', '4') order by ano", Conny);
            ocm.Parameters.AddWithValue("@st2", st2);
            OleDbDataReader ordy = ocm.ExecuteReader();
            while (ordy.Read())
            {
                string anow = ordy[3].ToString();
                string table = table_of(ordy[4].ToString());
                if (subj != "" && table != table_of(subj)) continue;
                int cc;
                string gyosi = int.TryParse(ordy[2].ToString(), out cc) ? (cc + 1).ToString() : ordy[2].ToString();
                int r = dataGridView1.Rows.Add(ordy[0] + "(" + ordy[1] + ")", gyosi, ordy[4].ToString(), "", "");
                DataGridViewRow row = dataGridView1.Rows[r];
                string[] ls;
                if (hangsa.ContainsKey(anow))
                {
                    row.Cells["Column4"].Value = "<행사>";
                    row.Cells["Column5"].Value = hangsa[anow];
                    row.ReadOnly = true;
                }
                else if (lessons.ContainsKey(table) && lessons[table].TryGetValue(anow, out ls))
                {
                    row.Cells["Column4"].Value = ls[1];
                    row.Cells["Column5"].Value = ls[2];
                    row.Tag = new string[] { table, ls[0], ls[1], ls[2] };
                    row.ReadOnly = !Ee_subjedit_all;
                }
                else
                {
                    row.ReadOnly = true;
                }
                for (int i = 0; i < 3; i++) row.Cells[i].ReadOnly = true;
            }
            ordy.Close();
            Conny.Close();
        }

        /// <summary>
        /// 고친 단원과 학습 내용을 그 진도표에 적고 OK로 닫는다(Ee_changed).
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            dataGridView1.EndEdit();
            OleDbConnection Connsj = open("sj" + hakgi + ".mdb");
            foreach (DataGridViewRow row in dataGridView1.Rows)
            {
                string[] tag = row.Tag as string[];
                if (tag == null) continue;
                string sdan = (row.Cells["Column4"].Value ?? "").ToString();
                string ssub = (row.Cells["Column5"].Value ?? "").ToString();
                if (sdan == tag[2] && ssub == tag[3]) continue;
                OleDbCommand ocmu = new OleDbCommand("update [" + tag[0] + "] set sdan = ?, ssub = ? where sno2 = ?", Connsj);
                ocmu.Parameters.AddWithValue("@sdan", sdan);
                ocmu.Parameters.AddWithValue("@ssub", ssub);
                ocmu.Parameters.AddWithValue("@sno2", tag[1]);
                ocmu.ExecuteNonQuery();
                ee_changed = true;
            }
            Connsj.Close();
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// 학기 hakgi의 진도표 subj(과목 기호 한 글자; ""이면 두 학기 모든 진도표)에 주제통합(tongnae)을 다시 적용한다:
        /// 주제통합 항목과 단원·학습 내용이 같은 진도를 그 항목의 칸에 고정하고(apply_alldata의 fix_jujae_tongnae_sj_spi),
        /// 진도를 다시 놓는다. 세 번째 인자는 부르는 쪽이 모두 false로 넘기며 쓰지 않는다.
        /// </summary>
        public void fix_jujaetong_subj_jindo_new(string hakgi, string subj, bool showmessage)
        {
            List<string> tables = new List<string> { table_of(subj) };
            if (subj == "")
            {
                // 두 학기 파일에 다 있는 진도표(주제통합 표시는 두 학기를 함께 다시 단다)
                OleDbConnection Conn1 = open("sj1.mdb"), Conn2 = open("sj2.mdb");
                tables = jindo_tables(Conn1).Intersect(jindo_tables(Conn2)).ToList();
                Conn1.Close();
                Conn2.Close();
            }
            apply_alldata.Form1 af = new apply_alldata.Form1("1");
            foreach (string t in tables)
            {
                af.fix_jujae_tongnae_sj_spi(t);
                af.set_jucha_jindo_new_subj(hakgi, t);
            }
            af.Dispose();
        }

        /// <summary>
        /// 학기 hakgi 주제통합에서 항목 seno(진도의 sp_i)를 뺀다: tongnae에서 지우고, 그 진도의 주제통합 표시를 풀어 과목 진도로 돌린다.
        /// subj와 두 bool은 부르는 쪽(003, 006)이 모두 "", false, false로 넘기며 쓰지 않는다.
        /// </summary>
        public void outlist_jujae(string subj, string seno, bool hangsa, bool apply, string hakgi)
        {
            OleDbConnection Connsj = open("sj" + hakgi + ".mdb");
            OleDbCommand ocm = new OleDbCommand("Select subj From tongnae Where seno = ?", Connsj);
            ocm.Parameters.AddWithValue("@seno", seno);
            object s = ocm.ExecuteScalar();
            OleDbCommand ocmd = new OleDbCommand("delete from tongnae where seno = ?", Connsj);
            ocmd.Parameters.AddWithValue("@seno", seno);
            ocmd.ExecuteNonQuery();
            string table = s == null ? "" : table_of(s.ToString());
            if (jindo_tables(Connsj).Contains(table))
            {
                OleDbCommand ocmu = new OleDbCommand("update [" + table + "] set sp_i = null where sp_i = ?", Connsj);
                ocmu.Parameters.AddWithValue("@sp_i", seno);
                ocmu.ExecuteNonQuery();
            }
            Connsj.Close();
        }

        /// <summary>
        /// 진도표 subj에서 sno가 sno1인 진도를 sno2인 진도의 자리로 옮기고(사이의 진도는 한 칸씩 밀린다) sno를 1부터 다시 매긴다.
        /// 어느 한쪽이 없으면 그대로 둔다. 네 번째와 다섯 번째 인자는 부르는 쪽이 모두 "", true로 넘기며 쓰지 않는다.
        /// </summary>
        public void move_selected_row_sj(string sno1, string sno2, string subj, string hakgi, bool arrange, OleDbConnection Connsj)
        {
            List<string[]> rows = new List<string[]>();
            OleDbDataReader ord = new OleDbCommand("Select sno, sno2 From [" + subj + "] order by sno", Connsj).ExecuteReader();
            while (ord.Read()) rows.Add(new string[] { ord[0].ToString(), ord[1].ToString() });
            ord.Close();
            int i = rows.FindIndex(x => x[0] == sno1);
            int j = rows.FindIndex(x => x[0] == sno2);
            if (i < 0 || j < 0 || i == j) return;
            string[] moved = rows[i];
            rows.RemoveAt(i);
            rows.Insert(j, moved);
            for (int k = 0; k < rows.Count; k++)
            {
                OleDbCommand ocmu = new OleDbCommand("update [" + subj + "] set sno = ? where sno2 = ?", Connsj);
                ocmu.Parameters.AddWithValue("@sno", k + 1);
                ocmu.Parameters.AddWithValue("@sno2", rows[k][1]);
                ocmu.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// 진도표들(subjs, 쉼표로)에서 여러 차시에 걸친 학습 내용("주제", "주제 -2-", "주제 -3-")의 차시 표시를
        /// 진도 차례대로 다시 단다: 처음 것은 "주제", 다음부터 " -2-", " -3-". 두 번째 인자는 부르는 쪽이 모두 ""로 넘기며 쓰지 않는다.
        /// </summary>
        public void setting_con_chasi_fix(string subjs, string hakgi, OleDbConnection Connsj)
        {
            foreach (string t in subjs.Split(',').Distinct())
            {
                if (t == "") continue;
                List<string[]> rows = new List<string[]>();
                OleDbDataReader ord = new OleDbCommand("Select sno2, ssub From [" + t + "] order by sno", Connsj).ExecuteReader();
                while (ord.Read()) rows.Add(new string[] { ord[0].ToString(), ord[1].ToString() });
                ord.Close();
                // 차시 표시가 붙은 주제마다, 그 주제(표시가 있든 없든)의 진도를 차례로
                foreach (string topic in rows.Where(x => smhamsu.Class1.get_continue_nae_chasi(x[1]) != "0")
                    .Select(x => smhamsu.Class1.get_continue_nae(x[1])).Distinct().ToList())
                {
                    int n = 1;
                    foreach (string[] r in rows.Where(x => smhamsu.Class1.get_continue_nae(x[1]) == topic))
                    {
                        string ssub = n == 1 ? topic : topic + " -" + n + "-";
                        n++;
                        if (ssub == r[1]) continue;
                        OleDbCommand ocmu = new OleDbCommand("update [" + t + "] set ssub = ? where sno2 = ?", Connsj);
                        ocmu.Parameters.AddWithValue("@ssub", ssub);
                        ocmu.Parameters.AddWithValue("@sno2", r[0]);
                        ocmu.ExecuteNonQuery();
                    }
                }
            }
        }
    }
}
