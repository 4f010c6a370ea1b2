/*
 * Lets a teacher pick classes listed in the local jundam.mdb and pulls each picked subject's
 * tables from downloaded class backups into the local sj1.mdb and sj2.mdb. On load, jundam rows
 * fill the classes list and the checklist in the same order. When apply is clicked,
 * db_out_in.Form1 is asked to download each distinct year_class into the allban2 folder, and then
 * the subject tables for both terms are copied. applydone records whether any copy succeeded. When
 * the form closes, it starts ssmain.dll unless a caller has turned that off.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using dravalio.schoolmaster.yeartime_cloudform;

namespace dravalio.schoolmaster.cloud_sisuhak_form
{
    /// <summary>
    /// 담임 자료 가져오기(전담 교사): 맡은 반(jundam.mdb)을 골라 그 반의 클라우드 백업(ban/학년/b_반, 자료관리의 반 자료 내려받기)에서
    /// 맡은 과목의 두 학기 진도표를 이 컴퓨터의 "학년 + 과목 글자 + _반" 표로 가져온다.
    /// </summary>
    public class Form3 : Form
    {
        /// <summary>
        /// Defaults to true, so closing the form launches the main screen unless a caller sets
        /// Ee_showmainform to false first.
        /// </summary>
        private bool showmainform = true;
        private bool applydone;
        /// <summary>
        /// 목록 차례대로 { 과목 이름, 학년, 반 }.
        /// </summary>
        private List<string[]> classes = new List<string[]>();
        private CheckedListBox checkedListBox1;

        public Form3()
        {
            // layout wires button1_Click to the apply button and returns the checklist that
            // Form3_Load fills.
            checkedListBox1 = layout(this, "담임 자료 가져오기", "담임 선생님의 진도표를 가져올 반을 고르세요.\r\n고른 반 과목의 두 학기 진도표가 바뀝니다.", button1_Click);
            Load += Form3_Load;
            FormClosed += Form3_FormClosed;
        }

        /// <summary>
        /// 자료 가져오기 창의 꼴: 알림, 고르는 목록, 가져오기(apply)와 닫기 단추. 목록을 돌려준다.
        /// </summary>
        internal static CheckedListBox layout(Form f, string title, string text, EventHandler apply)
        {
            f.Text = title;
            f.FormBorderStyle = FormBorderStyle.FixedDialog;
            f.MaximizeBox = false;
            f.MinimizeBox = false;
            f.ShowInTaskbar = false;
            f.StartPosition = FormStartPosition.CenterScreen;
            f.ClientSize = new Size(300, 340);
            Label label1 = new Label { Location = new Point(12, 10), Size = new Size(276, 44), Text = text };
            CheckedListBox list = new CheckedListBox { Location = new Point(12, 58), Size = new Size(276, 232), CheckOnClick = true };
            Button button1 = new Button { Text = "가져오기", Location = new Point(112, 302), Size = new Size(85, 26) };
            // With DialogResult Cancel and the form's CancelButton set to this button, both Esc
            // and a click close the dialog without any handler.
            Button button2 = new Button { Text = "닫 기", DialogResult = DialogResult.Cancel, Location = new Point(203, 302), Size = new Size(85, 26) };
            f.Controls.AddRange(new Control[] { label1, list, button1, button2 });
            f.CancelButton = button2;
            button1.Click += apply;
            return list;
        }

        /// <summary>
        /// 닫은 뒤 메인 화면(ssmain.dll)을 띄울지.
        /// </summary>
        public bool Ee_showmainform
        {
            set { showmainform = value; }
        }

        /// <summary>
        /// 진도표를 하나라도 가져왔으면 true.
        /// </summary>
        public bool Ee_applydone
        {
            get { return applydone; }
        }

        private void Form3_Load(object sender, EventArgs e)
        {
            OleDbConnection Connjd = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=jundam.mdb");
            Connjd.Open();
            // The query's sort order fixes the list order, and classes receives rows in that same
            // order, so checklist index i always refers to classes[i].
            OleDbDataReader ord = new OleDbCommand("Select jsubj, jyear, jban From jundam order by jyear, jban, jsubj", Connjd).ExecuteReader();
            while (ord.Read())
            {
                // Each entry holds {subject, year, class} as strings; a row for year 5, class 3 is
                // shown as "5학년 3반 " followed by the subject.
                classes.Add(new string[] { ord[0].ToString(), ord[1].ToString(), ord[2].ToString() });
                checkedListBox1.Items.Add(ord[1] + "학년 " + ord[2] + "반 " + ord[0]);
            }
            ord.Close();
            Connjd.Close();
        }

        private void button1_Click(object sender, EventArgs e)
        {
            List<string[]> picked = checkedListBox1.CheckedIndices.Cast<int>().Select(i => classes[i]).ToList();
            if (picked.Count == 0) return;
            db_out_in.Form1 dbo = new db_out_in.Form1(1);
            // Several subjects in one class share a key such as "5_3", so Distinct makes each
            // class's data download only once.
            bool down = dbo.download_bandb_fromlist(picked.Select(c => c[1] + "_" + c[2]).Distinct().ToList(), false, false, "allban2");
            dbo.Dispose();
            // If the download reports failure, nothing is copied and applydone keeps its earlier
            // value.
            if (!down) return;
            applydone = apply_damimdb(picked, "allban2");
            school_schedule.Form1.popup(applydone ? "담임 선생님의 진도표를 가져왔습니다." : "가져온 담임 자료에 맡은 과목의 진도표가 없습니다.", Location, Size);
            // The form stays open when nothing was copied, so the user can pick again.
            if (applydone) Close();
        }

        /// <summary>
        /// 반마다 풀어 둔 반 자료(dir/학년_반, 반은 두 자리)의 sj1.mdb, sj2.mdb에서 과목 글자 표를 가져온다.
        /// </summary>
        private bool apply_damimdb(List<string[]> picked, string dir)
        {
            bool ok = false;
            foreach (string[] c in picked)
            {
                // Single-digit classes are zero-padded: year 5, class 3 gives allban2/5_03/sj,
                // while class 12 stays 5_12.
                string from = dir + "/" + c[1] + "_" + (c[2].Length == 1 ? "0" : "") + c[2] + "/sj";
                // For each term, the table named by the subject's first character is copied into
                // the local sjN.mdb as year + that character + "_" + class. A subject starting
                // with 과 in year 5, class 3 becomes "5과_3". Because of ok |=, the method returns
                // true once any copy succeeds.
                foreach (string hakgi in new[] { "1", "2" })
                    ok |= form_webserver.copy_table(from + hakgi + ".mdb", c[0][0].ToString(), "sj" + hakgi + ".mdb", c[1] + c[0][0] + "_" + c[2]);
            }
            return ok;
        }

        private void Form3_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (!showmainform) return;
            // The empty catch swallows any launch error, so closing the form never throws here.
            try { new Process { StartInfo = new ProcessStartInfo("ssmain.dll") { UseShellExecute = false } }.Start(); }
            catch { }
        }
    }
}
