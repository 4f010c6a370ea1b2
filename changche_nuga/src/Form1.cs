/*
 * Builds a read-only, date-ordered log of creative-activity periods for both semesters and counts
 * the hours in each area. Form1_Load first maps every timetable slot in year_table.mdb, keyed by
 * anow, to its ano order number, its date with weekday and its one-based period. It then reads
 * table 창 and the matching event rows of sj1.mdb and sj2.mdb, and add keeps only rows whose sgno
 * hits a slot. The rows are sorted by ano into the grid, label1 shows the count for each area, and
 * closing the form makes Owner visible again.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace dravalio.schoolmaster.changche_nuga
{
    /// <summary>
    /// 창체 누가기록 보기: 두 학기 창체 진도(sj1.mdb, sj2.mdb 표 창과 창체 행사 진도 행)를 날짜 차례로 영역과 활동 내용과 함께 늘어놓고
    /// 영역마다 시간을 센다. 줄을 골라 복사(Ctrl+C)해 나이스에 붙여 넣는다. 창을 닫으면 숨겨 두었던 Owner를 다시 보인다.
    /// </summary>
    public class Form1 : Form
    {
        private DataGridView dataGridView1;
        private Label label1;

        public Form1()
        {
            Text = "창체 누가기록";
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(720, 560);
            // ClipboardCopyMode without header text makes Ctrl+C over selected cells copy only the
            // values, one line per row, with tabs between cells.
            dataGridView1 = new DataGridView
            {
                Location = new Point(12, 12),
                Size = new Size(696, 500),
                Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                ReadOnly = true,
                RowHeadersVisible = false,
                ClipboardCopyMode = DataGridViewClipboardCopyMode.EnableWithoutHeaderText
            };
            // Each pair is a column name and its header text. Code refers to the names (Column5
            // below), while Rows.Add fills the columns by position in this order.
            foreach (string[] c in new string[][] { new[] { "Column1", "학기" }, new[] { "Column2", "날짜" }, new[] { "Column3", "교시" },
                new[] { "Column4", "영 역" }, new[] { "Column5", "활 동 내 용" } })
            {
                dataGridView1.Columns.Add(c[0], c[1]);
            }
            // Only the activity text column stretches, so widening the window gives all the extra
            // space to the longest field.
            dataGridView1.Columns["Column5"].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            label1 = new Label { Location = new Point(12, 522), Size = new Size(696, 26), Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right };
            Controls.AddRange(new Control[] { dataGridView1, label1 });
            Load += Form1_Load;
            FormClosed += Form1_FormClosed;
        }

        /// <summary>
        /// 행사 진도의 영역 기호(자, 동, 봉, 진)의 이름. 그 밖(창)은 자율활동.
        /// </summary>
        private static string youngyuk(string s)
        {
            if (s == "동") return "동아리활동";
            if (s == "봉") return "봉사활동";
            if (s == "진") return "진로활동";
            return "자율활동";
        }

        private void Form1_Load(object sender, EventArgs e)
        {
            // 칸(anow) → { ano, 날짜(요일), 교시 }
            Dictionary<string, string[]> slots = new Dictionary<string, string[]>();
            OleDbConnection Conny = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=year_table.mdb");
            Conny.Open();
            // Columns are read by index: 0 is anow (the dictionary key), 1 is ano (the sort
            // order), 2 and 3 are the date and weekday, and 4 is the zero-based period.
            OleDbDataReader ord = new OleDbCommand("Select anow, ano, adate, aday, achasi From year_table", Conny).ExecuteReader();
            while (ord.Read())
            {
                int cc;
                // A later row with the same anow overwrites the earlier one. A numeric achasi is
                // stored one-based, so 0 becomes "1" and 5 becomes "6"; a non-numeric value is
                // kept as text. The date is shown as date(weekday).
                slots[ord[0].ToString()] = new string[] { ord[1].ToString(), ord[2] + "(" + ord[3] + ")", int.TryParse(ord[4].ToString(), out cc) ? (cc + 1).ToString() : ord[4].ToString() };
            }
            ord.Close();
            Conny.Close();

            // { ano, 학기, 날짜, 교시, 영역, 활동 내용 }
            List<string[]> rows = new List<string[]>();
            // Both semester databases are handled the same way; hakgi is both the digit in the
            // file name and the first grid column.
            foreach (string hakgi in new string[] { "1", "2" })
            {
                OleDbConnection Connsj = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=sj" + hakgi + ".mdb");
                Connsj.Open();
                // Rows of table 창 already carry their area text in sgs, so it is passed through
                // unchanged.
                ord = new OleDbCommand("Select sgno, sgs, ssub From 창", Connsj).ExecuteReader();
                while (ord.Read()) add(rows, slots, hakgi, ord[0].ToString(), ord[1].ToString(), ord[2].ToString());
                ord.Close();
                // Event rows store a one-letter code in subj, and youngyuk turns 창 and 자 into
                // 자율활동. The activity text is nae, or sub when nae is empty.
                ord = new OleDbCommand("Select sgno, subj, sub, nae From 행 Where subj in ('창', '자', '동', '봉', '진')", Connsj).ExecuteReader();
                while (ord.Read()) add(rows, slots, hakgi, ord[0].ToString(), youngyuk(ord[1].ToString()), ord[3].ToString() == "" ? ord[2].ToString() : ord[3].ToString());
                ord.Close();
                Connsj.Close();
            }
            // ano is parsed as an integer so slot 10 sorts after slot 9. A non-numeric ano throws
            // and stops the load.
            foreach (string[] r in rows.OrderBy(x => int.Parse(x[0])))
            {
                dataGridView1.Rows.Add(r[1], r[2], r[3], r[4], r[5]);
            }
            // Groups rows by area name and lists the areas in sorted order, counting each row as
            // one hour. For example, 3 자율활동 rows and 2 동아리활동 rows give "동아리활동 2시간,  자율활동 3시간  (모두
            // 5시간)".
            label1.Text = string.Join(",  ", rows.GroupBy(x => x[4]).OrderBy(g => g.Key).Select(g => g.Key + " " + g.Count() + "시간")) + "  (모두 " + rows.Count + "시간)";
        }

        /// <summary>
        /// 시간표에 칸이 있는 진도만 넣는다.
        /// </summary>
        private static void add(List<string[]> rows, Dictionary<string, string[]> slots, string hakgi, string sgno, string area, string nae)
        {
            string[] s;
            // A progress row whose sgno has no timetable slot is dropped, so its hours are not
            // counted either.
            if (slots.TryGetValue(sgno, out s)) rows.Add(new string[] { s[0], hakgi, s[1], s[2], area, nae });
        }

        private void Form1_FormClosed(object sender, FormClosedEventArgs e)
        {
            // When the form was shown without an owner, Owner is null and nothing happens.
            if (Owner != null) Owner.Visible = true;
        }
    }
}
