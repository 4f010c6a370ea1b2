/*
 * Lets a homeroom teacher pull specialist teachers' lesson-plan tables into this class's own
 * subject tables. The constructor lists the subjects from orid.ini for this grade. The click
 * handler downloads every specialist backup into allban2 folders, then apply_jundamdb copies both
 * semesters' tables for each picked subject that a backup's jundam.mdb assigns to this grade and
 * class. Downloadok reports whether any table was copied. Closing starts ssmain.dll unless Nomain
 * was set.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using dravalio.schoolmaster.inicls;
using dravalio.schoolmaster.smhamsu;
using dravalio.schoolmaster.yeartime_cloudform;

namespace dravalio.schoolmaster.cloud_sisuhak_form
{
    /// <summary>
    /// 전담 자료 가져오기(담임 교사): 고른 과목마다, 학교에 등록된 전담 선생님들의 클라우드 백업(ban/0/b_전담, 자료관리의 반 자료
    /// 내려받기) 가운데 이 반(usd.ini [login] ayear, aban)의 그 과목을 맡은 것에서 두 학기 진도표("학년 + 과목 글자 + _반" 표)를
    /// 이 컴퓨터의 과목 표로 가져온다.
    /// </summary>
    public class Form4 : Form
    {
        private bool nomain;
        private bool downloadok;
        private string ayear = IniControl.getIni(".\\usd.ini", "login", "ayear");
        /// <summary>
        /// 목록 차례대로 과목 기호.
        /// </summary>
        private List<string> subjs = new List<string>();
        private CheckedListBox checkedListBox1;

        public Form4()
        {
            checkedListBox1 = Form3.layout(this, "전담 자료 가져오기", "전담 선생님의 진도표를 가져올 과목을 고르세요.\r\n고른 과목의 두 학기 진도표가 바뀝니다.", button1_Click);
            FormClosed += Form4_FormClosed;
            // Blank entries and 창 are dropped, and the order must match the list box items,
            // because button1_Click maps checked indices straight back into subjs.
            subjs = IniControl.getIni(@".\orid.ini", "subj", ayear).Split(',').Where(x => x != "" && x != "창").ToList();
            foreach (string s in subjs) checkedListBox1.Items.Add(s.convert_to_fullname(ayear));
        }

        /// <summary>
        /// 닫은 뒤 메인 화면(ssmain.dll)을 띄우지 않는다.
        /// </summary>
        public bool Nomain
        {
            set { nomain = value; }
        }

        /// <summary>
        /// 진도표를 하나라도 가져왔으면 true.
        /// </summary>
        public bool Downloadok
        {
            get { return downloadok; }
        }

        private void button1_Click(object sender, EventArgs e)
        {
            List<string> picked = checkedListBox1.CheckedIndices.Cast<int>().Select(i => subjs[i]).ToList();
            if (picked.Count == 0) return;
            // On a null result the handler stops after a popup; bans[0] holds the specialist
            // entries used below.
            List<string>[] bans = new setting_ban.Form1(1).get_baninfo(false, false);
            if (bans == null)
            {
                school_schedule.Form1.popup("등록된 반 정보를 가져오는 데 실패했습니다.\r\n먼저 인터넷 연결을 확인해 주세요.", Location, Size);
                return;
            }
            List<string> jundams = bans[0].Select(b => "0_" + b).ToList();
            db_out_in.Form1 dbo = new db_out_in.Form1(1);
            // The download runs only when there is at least one entry; otherwise down stays false
            // and nothing is applied.
            bool down = jundams.Count > 0 && dbo.download_bandb_fromlist(jundams, true, false, "allban2");
            dbo.Dispose();
            if (!down) return;
            // The folder name pads a lone digit with a zero, so "3" reads allban2/0_03 while "12"
            // reads allban2/0_12.
            downloadok = apply_jundamdb(picked, bans[0].Select(b => "allban2/0_" + (b.Length == 1 && char.IsDigit(b[0]) ? "0" : "") + b).ToList());
            school_schedule.Form1.popup(downloadok ? "전담 선생님의 진도표를 가져왔습니다." : "가져온 전담 자료에 이 반 과목의 진도표가 없습니다.", Location, Size);
            if (downloadok) Close();
        }

        /// <summary>
        /// 풀어 둔 전담 자료 폴더마다 그 jundam.mdb에서 이 반의 과목을 찾아 그 sj1.mdb, sj2.mdb의 표를 가져온다.
        /// </summary>
        private bool apply_jundamdb(List<string> picked, List<string> dirs)
        {
            bool ok = false;
            string aban = IniControl.getIni(".\\usd.ini", "login", "aban");
            // Folders without a jundam.mdb are skipped.
            foreach (string dir in dirs.Where(d => File.Exists(d + "/jundam.mdb")))
            {
                OleDbConnection Connjd = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + dir + "/jundam.mdb");
                Connjd.Open();
                OleDbCommand cm = new OleDbCommand("Select jsubj From jundam where jyear = ? and jban = ?", Connjd);
                cm.Parameters.AddWithValue("@jyear", ayear);
                cm.Parameters.AddWithValue("@jban", aban);
                OleDbDataReader ord = cm.ExecuteReader();
                List<string> mine = new List<string>();
                while (ord.Read()) mine.Add(ord[0].ToString()[0].ToString());
                ord.Close();
                Connjd.Close();
                foreach (string c in mine.Where(picked.Contains))
                {
                    foreach (string hakgi in new[] { "1", "2" })
                        ok |= form_webserver.copy_table(dir + "/sj" + hakgi + ".mdb", ayear + c + "_" + aban, "sj" + hakgi + ".mdb", c);
                }
            }
            return ok;
        }

        private void Form4_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (nomain) return;
            // Any failure to start the main screen is ignored.
            try { new Process { StartInfo = new ProcessStartInfo("ssmain.dll") { UseShellExecute = false } }.Start(); }
            catch { }
        }
    }
}
