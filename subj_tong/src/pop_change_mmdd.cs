/*
 * Lets the user pick another date and class period to move one lesson's progress to. The caller
 * sets the Ee_load_db_* properties before showing the form. On Load it reads the semester's slots
 * from year_table.mdb into slots, lists the distinct dates and preselects the current one. Picking
 * a date rebuilds the period list through day_slots. Confirming copies the chosen slot's anow and
 * asubj into Sgnook and Subjar and closes with OK.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace dravalio.schoolmaster.subj_tong
{
    /// <summary>
    /// 진도 하나를 옮길 다른 날짜·교시를 고르는 창. 부르는 쪽이 학기, 과목, 지금 칸(sgno), 2학기 첫 칸(st2), 지금 날짜 글("3.15(월)-2")을
    /// 주고, OK이면 고른 칸 Sgnook(year_table anow)과 그 칸의 시간표 과목 Subjar(asubj)를 읽어 옮긴다.
    /// </summary>
    public class pop_change_mmdd : Form
    {
        /// <summary>
        /// Only "2" switches the query to the second-semester range; any other value reads the
        /// first semester.
        /// </summary>
        private string ee_load_db_hakgi = "1";
        private string ee_load_db_sub = "";
        private string ee_load_db_sgno = "";
        /// <summary>
        /// If the caller leaves this empty, Load reads the semester-2 boundary from time_table
        /// before querying.
        /// </summary>
        private string ee_load_db_st2 = "";
        /// <summary>
        /// Load shows this text in the label and matches the part before the first '-' against the
        /// date list.
        /// </summary>
        private string ee_load_db_mmdd = "";
        /// <summary>
        /// Both outputs stay "" unless button1_Click accepts a slot, so a cancelled dialog hands
        /// back empty strings.
        /// </summary>
        private string sgnook = "";
        private string subjar = "";

        /// <summary>
        /// 그 학기 수업 칸 { adate, aday, achasi, anow, asubj }를 시간 차례로.
        /// </summary>
        private List<string[]> slots = new List<string[]>();

        private Label label1;
        private ListBox listBox1;
        private ListBox listBox2;
        private Button button1;
        private Button button2;

        /// <summary>
        /// button2 carries DialogResult.Cancel, but button1 has none, so OK is set only after
        /// button1_Click has checked the choice. Double-clicking a period runs the same handler.
        /// </summary>
        public pop_change_mmdd()
        {
            Text = "날짜-교시 옮기기";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(380, 330);
            label1 = new Label { Location = new Point(12, 10), Size = new Size(356, 36) };
            listBox1 = new ListBox { Location = new Point(12, 50), Size = new Size(170, 230), IntegralHeight = false };
            listBox2 = new ListBox { Location = new Point(198, 50), Size = new Size(170, 230), IntegralHeight = false };
            button1 = new Button { Text = "확 인", Location = new Point(192, 292), Size = new Size(85, 26) };
            button2 = new Button { Text = "취 소", DialogResult = DialogResult.Cancel, Location = new Point(283, 292), Size = new Size(85, 26) };
            Controls.AddRange(new Control[] { label1, listBox1, listBox2, button1, button2 });
            CancelButton = button2;
            listBox1.SelectedIndexChanged += listBox1_SelectedIndexChanged;
            listBox2.DoubleClick += button1_Click;
            button1.Click += button1_Click;
            Load += pop_change_mmdd_Load;
        }

        /// <summary>
        /// These are write-only inputs that Load reads once, so they must be set before the form is
        /// shown.
        /// </summary>
        public string Ee_load_db_hakgi { set { ee_load_db_hakgi = value; } }
        public string Ee_load_db_sub { set { ee_load_db_sub = value; } }
        public string Ee_load_db_sgno { set { ee_load_db_sgno = value; } }
        public string Ee_load_db_st2 { set { ee_load_db_st2 = value; } }
        public string Ee_load_db_mmdd { set { ee_load_db_mmdd = value; } }

        /// <summary>
        /// 고른 칸(year_table anow). 고르지 않았으면 "".
        /// </summary>
        public string Sgnook { get { return sgnook; } }

        /// <summary>
        /// 고른 칸의 시간표 과목(year_table asubj). 빈 시간이면 "".
        /// </summary>
        public string Subjar { get { return subjar; } }

        private void pop_change_mmdd_Load(object sender, EventArgs e)
        {
            label1.Text = "《" + ee_load_db_sub + "》 " + ee_load_db_mmdd + " 진도를 옮길 날짜와 교시를 고르세요.";
            // The relative file name resolves against the process working directory.
            OleDbConnection Conny = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=year_table.mdb");
            Conny.Open();
            if (ee_load_db_st2 == "")
            {
                ee_load_db_st2 = new OleDbCommand("Select st2 From time_table Where u1 = '2' ", Conny).ExecuteScalar().ToString();
            }
            // Semester 2 takes slots with ano at or above st2, and semester 1 takes those below
            // it. Only rows whose ailsu is 1, 5 or 4 are kept. Ordering by ano keeps slots in time
            // order, which both lists depend on.
            OleDbCommand ocm = new OleDbCommand("Select adate, aday, achasi, anow, asubj From year_table Where ano " + (ee_load_db_hakgi == "2" ? ">=" : "<") +
                " ? and ailsu in ('1', '5', '4') order by ano", Conny);
            // OleDb parameters are positional, so the name is ignored and this value fills the
            // single ?.
            ocm.Parameters.AddWithValue("@st2", ee_load_db_st2);
            OleDbDataReader ord = ocm.ExecuteReader();
            while (ord.Read())
            {
                // DBNull turns into "" through ToString, so an empty asubj later shows as a free
                // period.
                slots.Add(new string[] { ord[0].ToString(), ord[1].ToString(), ord[2].ToString(), ord[3].ToString(), ord[4].ToString() });
            }
            ord.Close();
            Conny.Close();

            // 날짜 목록 "3.15(월)"; 지금 진도의 날짜를 먼저 골라 둔다.
            foreach (string day in slots.Select(x => x[0] + "(" + x[1] + ")").Distinct())
            {
                listBox1.Items.Add(day);
            }
            // For example, "3.15(월)-2" gives "3.15(월)", which matches the entry built from adate
            // "3.15" and aday "월".
            string now = ee_load_db_mmdd.Split('-')[0];
            // IndexOf returns -1 when the date is absent, so Math.Max falls back to the first
            // date. Setting SelectedIndex raises SelectedIndexChanged, which fills the period
            // list.
            if (listBox1.Items.Count > 0) listBox1.SelectedIndex = Math.Max(0, listBox1.Items.IndexOf(now));
        }

        /// <summary>
        /// 고른 날의 교시 "2교시 국"(교시는 0부터 적혀 있어 1을 더한다). 지금 칸에는 표시를 단다.
        /// </summary>
        private void listBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            listBox2.Items.Clear();
            foreach (string[] s in day_slots())
            {
                int cc;
                // Periods are stored from 0, so "1" is shown as 2. A value that does not parse is
                // shown as it stands.
                string gyosi = int.TryParse(s[2], out cc) ? (cc + 1).ToString() : s[2];
                // The marker goes on the slot whose anow equals the caller's current slot.
                listBox2.Items.Add(gyosi + "교시 " + (s[4] == "" ? "(빈 시간)" : s[4]) + (s[3] == ee_load_db_sgno ? "  ◀ 지금" : ""));
            }
        }

        /// <summary>
        /// Applies the same date key the date list used and keeps anow order. With no date selected
        /// it returns an empty list.
        /// </summary>
        private List<string[]> day_slots()
        {
            if (listBox1.SelectedItem == null) return new List<string[]>();
            return slots.Where(x => x[0] + "(" + x[1] + ")" == listBox1.SelectedItem.ToString()).ToList();
        }

        /// <summary>
        /// 고른 교시를 Sgnook, Subjar로 돌려주고 OK로 닫는다. 지금 칸과 같으면 알리고 그대로 둔다.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            // Nothing happens until a period is selected, which also covers a double-click on
            // empty space.
            if (listBox2.SelectedIndex < 0) return;
            // The period list was filled from day_slots() in the same order, so its index picks
            // the matching slot.
            string[] s = day_slots()[listBox2.SelectedIndex];
            // Choosing the slot the lesson already occupies is refused with a message, and the
            // dialog stays open.
            if (s[3] == ee_load_db_sgno)
            {
                kjuclass.Form1 pop = new kjuclass.Form1(1, true, "지금 진도가 있는 날짜-교시입니다. 다른 날짜나 교시를 고르세요.", "확 인", "아니오", "취소", kjuclass.Form1.poptext_aligion.center)
                {
                    kju_image_view = true,
                    kju_image = kjuclass.Form1.image_selection.information,
                    kju_Parent_location = Location,
                    kju_Parent_size = Size,
                    kju_X_move = -10
                };
                pop.ShowDialog();
                pop.Dispose();
                return;
            }
            sgnook = s[3];
            subjar = s[4];
            // Setting DialogResult closes the modal form and returns OK, after which the caller
            // reads Sgnook and Subjar.
            DialogResult = DialogResult.OK;
        }
    }
}
