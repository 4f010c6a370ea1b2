using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using dravalio.schoolmaster.inicls;

namespace dravalio.schoolmaster.yeartime_cloudform
{
    /// <summary>
    /// 학년공유 클라우드(inis.ini [server] gong_time 폴더)의 과목 진도표. 파일 "n학기-학년-과목 이름"은 진도표 파일(.mdb) 하나를
    /// 암호 없이 압축한 것이고, 그 안의 표 이름은 과목 이름의 첫 글자("1학기-3-국어"는 국, "…-창체"는 창)다.
    /// 담임은 그 학기 진도표(sj1.mdb, sj2.mdb)의 같은 이름 표를, 전담(usd.ini [login] ayear "0")은 "학년 + 글자 + _반" 표를 쓴다.
    /// 인자 셋으로 만들면 클라우드 진도표 창(1 올리기, 2 내려받기)이고, 내려받아 적용했으면 OK로 닫힌다.
    /// </summary>
    public class form_webserver : Form
    {
        private string jban = "";
        private int joung;
        private List<string> names = new List<string>();
        private CheckedListBox checkedListBox1;

        public form_webserver()
        {
        }

        /// <summary>
        /// serverList는 클라우드 폴더의 "파일 이름^올린 시각"들, candidates는 보일 진도표 이름들이다. 내려받기에는 클라우드에 있는 것만 보인다.
        /// </summary>
        public form_webserver(List<string> serverList, List<string> candidates, int joung)
        {
            this.joung = joung;
            Text = joung == 1 ? "학년공유 클라우드에 진도표 올리기" : "학년공유 클라우드에서 진도표 내려받기";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(360, 380);
            Label label1 = new Label { Location = new Point(12, 10), Size = new Size(336, 30), Text = joung == 1 ? "클라우드에 올릴 진도표를 고르세요.\r\n[ ]는 클라우드에 올라온 시각입니다." : "내려받아 적용할 진도표를 고르세요.\r\n[ ]는 클라우드에 올라온 시각입니다." };
            checkedListBox1 = new CheckedListBox { Location = new Point(12, 44), Size = new Size(336, 290), CheckOnClick = true };
            Button button1 = new Button { Text = joung == 1 ? "올리기" : "내려받기", Location = new Point(172, 344), Size = new Size(85, 26) };
            Button button2 = new Button { Text = "닫 기", DialogResult = DialogResult.Cancel, Location = new Point(263, 344), Size = new Size(85, 26) };
            Controls.AddRange(new Control[] { label1, checkedListBox1, button1, button2 });
            CancelButton = button2;
            button1.Click += button1_Click;
            foreach (string name in candidates)
            {
                string time = serverList.Where(s => s.Split('^')[0] == name).Select(s => s.Split('^').Last()).FirstOrDefault();
                if (time == null && joung != 1) continue;
                names.Add(name);
                checkedListBox1.Items.Add(time == null ? name : name + "   [" + time + "]");
            }
        }

        /// <summary>
        /// 전담 진도표의 반. 비었으면 jundam.mdb에서 그 학년, 과목을 맡은 반 모두다.
        /// </summary>
        public string Ee_jban
        {
            set { jban = value; }
        }

        /// <summary>
        /// 내려받은 .\webdown\이름 파일마다 그 표를 그 학기 진도표의 표로 바꾼다. 모두 바꾸었으면 true.
        /// </summary>
        public bool apply_webdown_time(List<string> webnames)
        {
            bool ok = true;
            foreach (string name in webnames)
            {
                string[] p = name.Split('-');
                string c = p[2][0].ToString();
                List<string> tables = local_tables(p[1], c);
                ok &= tables.Count > 0;
                foreach (string t in tables) ok &= copy_table("webdown/" + name, c, "sj" + p[0][0] + ".mdb", t);
            }
            return ok;
        }

        /// <summary>
        /// 학교가 정한 검정 교과서(web.gumjung_webnae, 3~6학년을 '_'로 나눈 것) 가운데 내려받은 진도표 학년의 것을 smm.ini [gumjung] subj에
        /// 적는다. 클라우드에 없으면 그대로 둔다.
        /// </summary>
        public void downsave_gumjung_info(dravalio.web_hamsu.Form1 web, List<string> webnames)
        {
            string webnae = web.gumjung_webnae.Trim();
            string[] srv = webnae.Split('_');
            if (webnae == "ロ" || srv.Length < 4) return;
            string[] loc = IniControl.getIni(".\\smm.ini", "gumjung", "subj").Split('_');
            if (loc.Length < 4) loc = srv;
            foreach (string name in webnames)
            {
                int seg = "3456".IndexOf(name.Split('-')[1]);
                if (seg >= 0) loc[seg] = srv[seg];
            }
            IniControl.setIni(".\\smm.ini", "gumjung", "subj", string.Join("_", loc));
        }

        /// <summary>
        /// 학년 grade, 과목 글자 c의 이 컴퓨터 진도표 표들.
        /// </summary>
        private List<string> local_tables(string grade, string c)
        {
            if (IniControl.getIni(".\\usd.ini", "login", "ayear") != "0") return new List<string> { c };
            if (jban != "") return new List<string> { grade + c + "_" + jban };
            g_siilsu_get.Form1 gs = new g_siilsu_get.Form1(1);
            List<string> keys = gs.jundam_subj_tablelist("").FindAll(k => k.StartsWith(grade + c + "_"));
            gs.Dispose();
            return keys;
        }

        /// <summary>
        /// 고른 진도표를 올리거나(webup에 파일을 만들어) 하나씩 내려받아 적용한다.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            List<string> picked = checkedListBox1.CheckedIndices.Cast<int>().Select(i => names[i]).ToList();
            if (picked.Count == 0) return;
            string gong = IniControl.getIni(".\\inis.ini", "server", "gong_time");
            dravalio.web_hamsu.Form1 web = new dravalio.web_hamsu.Form1();
            Cursor.Current = Cursors.WaitCursor;
            int done = 0;
            foreach (string name in picked)
            {
                List<string> one = new List<string> { name };
                if (joung == 1)
                {
                    string[] p = name.Split('-');
                    List<string> tables = local_tables(p[1], p[2][0].ToString());
                    if (tables.Count == 0) continue;
                    // 빈 파일이 빈 진도표 파일이다.
                    Directory.CreateDirectory("webup");
                    File.WriteAllBytes("webup/" + name, new byte[0]);
                    if (copy_table("sj" + p[0][0] + ".mdb", tables[0], "webup/" + name, p[2][0].ToString())
                        && web.up_file_zip_from_webdup(gong, one, "0", one, true, "클라우드에 진도표를 올리는 중입니다.", "")) done++;
                }
                else if (web.down_file_fromweb(gong, ".\\webdown\\", one, one, true, "0") && apply_webdown_time(one))
                {
                    downsave_gumjung_info(web, one);
                    done++;
                }
            }
            web.Dispose();
            Cursor.Current = Cursors.Default;
            string what = joung == 1 ? "클라우드에 올렸습니다." : "내려받아서 적용하였습니다.";
            school_schedule.Form1.popup(done == picked.Count ? "고른 진도표를 모두 " + what : (picked.Count - done) + "개 진도표는 " + (joung == 1 ? "올리지" : "적용하지") + " 못했습니다.", Location, Size);
            if (joung != 1 && done > 0) DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// fromdb의 표 fromtable을 todb의 표 totable로 복사한다(있던 표는 지운다). fromdb에 표가 없거나 실패하면 false이고 todb는 그대로다.
        /// </summary>
        internal static bool copy_table(string fromdb, string fromtable, string todb, string totable)
        {
            OleDbConnection Conn = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + todb);
            try
            {
                Conn.Open();
                new OleDbCommand("select count(*) from [" + fromtable + "] in '" + fromdb + "'", Conn).ExecuteScalar();
                if (Conn.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, new object[] { null, null, totable, "TABLE" }).Rows.Count > 0)
                    new OleDbCommand("drop table [" + totable + "]", Conn).ExecuteNonQuery();
                new OleDbCommand("select * into [" + totable + "] from [" + fromtable + "] in '" + fromdb + "'", Conn).ExecuteNonQuery();
                return true;
            }
            catch
            {
                return false;
            }
            finally
            {
                Conn.Close();
            }
        }
    }
}
