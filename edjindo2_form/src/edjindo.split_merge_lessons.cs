/*
 * More members of edjindo that work on one subject's lesson table in sj1.mdb or sj2.mdb. Most
 * handlers follow the same order: record the selection and take an undo snapshot, write to the
 * database, reload the grid, then set data_changed and data_changed_timesave. Splitting and
 * merging share jindo_list_sno2 and jindo_list_youngyuk, which only load_jindo_list fills, so list
 * indexes held by a caller are valid only until the next load. The automatic tools reload that
 * list before each single split or merge. Window bounds are kept in the registry, and user-folder
 * copies use the path stored in usd.ini.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;

namespace dravalio.schoolmaster.edjindo2_form
{
    /// <summary>
    /// 교과 진도표 창에서 쓰는 것들: 학기·차례·창 위치·사용자 폴더 복사, 통합교과 시수, 차시 늘리기·합치기와
    /// 진도 자동 조절의 일꾼, 국어 요일별 고정, 창체 진도표(edjindo2_form2)의 것을 교과 진도표에 맞춘 처리기.
    /// </summary>
    public sealed partial class edjindo : Form
    {
        private string get_hakgi()
        {
            // Any state other than radioButton_hak2 checked counts as the first semester.
            return radioButton_hak2.Checked ? "2" : "1";
        }

        /// <summary>
        /// 진도표 subjj의 sno를 지금 차례대로 1부터 다시 매긴다.
        /// </summary>
        private void arrange_sno(string subjj, OleDbConnection ConnSj)
        {
            // All sno2 values are read and the reader is closed before any update runs. Example:
            // sno 2, 5, 9 become 1, 2, 3. Rows with equal sno keep the order the query returned.
            List<object> sno2 = new List<object>();
            OleDbDataReader dr = new OleDbCommand("Select sno2 From " + subjj + " order by sno", ConnSj).ExecuteReader();
            while (dr.Read()) sno2.Add(dr[0]);
            dr.Close();
            for (int i = 0; i < sno2.Count; i++)
            {
                OleDbCommand cmd = new OleDbCommand("update " + subjj + " set sno = ? where sno2 = ?", ConnSj);
                cmd.Parameters.AddWithValue("?", i + 1);
                cmd.Parameters.AddWithValue("?", sno2[i]);
                cmd.ExecuteNonQuery();
            }
        }

        private void set_chasi()
        {
            Cursor.Current = Cursors.WaitCursor;
            // The work happens in the chasi_subj2 assignment on a new apply_alldata.Form1.
            // button6_Click calls this method for manual sorting.
            apply_alldata.Form1 app = new apply_alldata.Form1("1");
            app.chasi_subj2 = selected_subj;
            Cursor.Current = Cursors.Default;
        }

        private void set_dell_rowbutton()
        {
            button_dell.Enabled = true;
            선택된셀삭ToolStripMenuItem.Enabled = true;
        }

        private void set_cloude_buttonimage()
        {
            // 인터넷에 연결되어 있지 않으면 클라우드 단추 글자를 흐리게 보인다.
            button_cloud.ForeColor = smhamsu.Class1.IsConnectedToInternet() ? SystemColors.ControlText : SystemColors.GrayText;
        }

        /// <summary>
        /// 고른 줄(rer~rerr) 가운데 보통 진도(is_hjg "")를 진도표에서 지우고 주차를 다시 매긴다. 행사, 주제통합, 고정 진도는 남는다.
        /// </summary>
        private void dell_selected_row()
        {
            // The selection is recorded and the undo snapshot taken before any delete, so undo can
            // bring the deleted rows back.
            re_select_cells(true);
            backup_temp();
            OleDbConnection Conn = new OleDbConnection(ConStr1);
            Conn.Open();
            OleDbConnection Conny = new OleDbConnection(ConStr);
            Conny.Open();
            // The range is clamped to Rows.Count, so an rerr past the end only shortens the loop.
            // Rows with no sno2 are skipped as well.
            for (int ii = rer; ii <= rerr && ii < dataGridView1.Rows.Count; ii++)
            {
                string sno2 = dataGridView1["Column_sno2", ii].FormattedValue.ToString();
                if (is_hjg(ii) != "" || sno2 == "") continue;
                OleDbCommand cmd = new OleDbCommand("delete from " + selected_subj + " where sno2 = ?", Conn);
                cmd.Parameters.AddWithValue("?", sno2);
                cmd.ExecuteNonQuery();
            }
            apply_alldata.Form1 cla = new apply_alldata.Form1("1");
            // Called once after all deletes, using both open connections. re_load_data then reuses
            // Conn before it closes.
            cla.set_jucha_jindo_new_subj(get_hakgi(), selected_subj, Conny, Conn);
            cla.Dispose();
            re_load_data(Conn);
            Conn.Close();
            Conny.Close();
            set_dell_rowbutton();
            data_changed = true;
            data_changed_timesave = true;
            // The status bar is recounted because deleted rows can be integrated-subject lessons.
            set_tonghap_sisu();
        }

        #region 창 위치, 사용자 폴더
        /// <summary>
        /// 창의 자리와 크기, 최대화 여부를 레지스트리(RegSetting)에 둔다. 최소화되어 있으면 두지 않는다.
        /// </summary>
        private void save_regi()
        {
            // A minimized window's Location and Size are not its normal bounds, so nothing is
            // stored.
            if (WindowState == FormWindowState.Minimized) return;
            try
            {
                // Any registry error is swallowed, and previously stored values stay.
                RegistryKey key = Registry.CurrentUser.CreateSubKey(RegSetting);
                // X above 1000 and Y above 600 are each stored as 10. Example: a window at (1250,
                // 300) is saved as (10, 300). The size is stored unchanged.
                key.SetValue("positionX", Location.X > 1000 ? 10 : Location.X, RegistryValueKind.DWord);
                key.SetValue("positionY", Location.Y > 600 ? 10 : Location.Y, RegistryValueKind.DWord);
                key.SetValue("sizeX", Size.Width, RegistryValueKind.DWord);
                key.SetValue("sizeY", Size.Height, RegistryValueKind.DWord);
                key.SetValue("max", WindowState == FormWindowState.Maximized ? 1 : 0, RegistryValueKind.DWord);
                key.Close();
            }
            catch { }
        }

        private void load_regi()
        {
            load_regi(this, RegSetting);
        }

        /// <summary>
        /// save_regi가 둔 자리와 크기로 form을 연다. 화면 밖이거나 100보다 작은 값은 쓰지 않는다. 창체 진도표(edjindo2_form2)도 쓴다.
        /// </summary>
        internal static void load_regi(Form form, string regsetting)
        {
            try
            {
                RegistryKey key = Registry.CurrentUser.OpenSubKey(regsetting);
                if (key == null) return;
                // Missing values fall back to position (10, 10), the form's current size and not
                // maximized.
                int x = Convert.ToInt32(key.GetValue("positionX", 10)), y = Convert.ToInt32(key.GetValue("positionY", 10));
                int w = Convert.ToInt32(key.GetValue("sizeX", form.Width)), h = Convert.ToInt32(key.GetValue("sizeY", form.Height));
                Rectangle screen = Screen.PrimaryScreen.Bounds;
                // Each check stands alone. The position needs x and y above 0 and inside the
                // primary screen, so a stored 0 is never applied. The size needs 100 up to the
                // screen size in each dimension. Example: 1920×1080 saved on a 1366×768 screen
                // keeps the current size.
                if (x > 0 && y > 0 && x < screen.Width && y < screen.Height) form.Location = new Point(x, y);
                if (w >= 100 && h >= 100 && w <= screen.Width && h <= screen.Height) form.Size = new Size(w, h);
                // Maximizing comes after location and size, so restoring from maximized returns to
                // the loaded bounds.
                if (Convert.ToInt32(key.GetValue("max", 0)) == 1) form.WindowState = FormWindowState.Maximized;
                key.Close();
            }
            catch { }
        }

        /// <summary>
        /// 작업 폴더의 dbname을 사용자 폴더(usd.ini [login] user)로 복사한다(저장). 창체 진도표(edjindo2_form2)도 쓴다.
        /// </summary>
        internal static void copy_db_to_user(string dbname)
        {
            // Overwrites the copy in the user folder. The relative dbname resolves against the
            // current directory, and exceptions reach the caller.
            File.Copy(dbname, inicls.IniControl.getIni(@".\usd.ini", "login", "user") + "/" + dbname, true);
        }

        /// <summary>
        /// 사용자 폴더의 dbname을 작업 폴더로 되돌린다(저장하지 않고 닫을 때).
        /// </summary>
        internal static void copy_db_form_user(string dbname)
        {
            // Overwrites the working copy with the user-folder copy, so edits written only to the
            // working file are replaced.
            File.Copy(inicls.IniControl.getIni(@".\usd.ini", "login", "user") + "/" + dbname, dbname, true);
        }
        #endregion

        #region 통합교과 시수
        /// <summary>
        /// The order matters: index k here is the same k used in count_tong, get_tong_schoolsisu,
        /// set_tonghap_sisu and auto_adjust_tonghapsisu, and these strings are the ayoung values
        /// matched.
        /// </summary>
        private static readonly string[] tong_youngyuk = { "바", "슬", "즐" };

        /// <summary>
        /// 1, 2학년의 학기별 통합교과 편성 시수 { 바른생활, 슬기로운생활, 즐거운생활 }(gsisup.mdb gsisup+학년). 다른 학년은 0이다.
        /// </summary>
        private static List<int>[] get_tong_schoolsisu(string ayearr)
        {
            // [0] is the first semester and [1] the second, each holding { 바, 슬, 즐 }. Other years
            // get all zeros without opening gsisup.mdb.
            List<int>[] sisu = { new List<int> { 0, 0, 0 }, new List<int> { 0, 0, 0 } };
            if (ayearr != "1" && ayearr != "2") return sisu;
            string[] gsubs = { "바른생활", "슬기로운생활", "즐거운생활" };
            OleDbConnection Conn = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=gsisup.mdb");
            Conn.Open();
            for (int h = 0; h < 2; h++)
            {
                for (int k = 0; k < 3; k++)
                {
                    // The table is picked by year, for example gsisup2 for year 2. With no
                    // matching rows the sum is DBNull and is stored as 0.
                    OleDbCommand cmd = new OleDbCommand("Select sum(gsisuin) From gsisup" + ayearr + " Where gsub = ? and gyear = ? and ghakgi = ?", Conn);
                    cmd.Parameters.AddWithValue("?", gsubs[k]);
                    cmd.Parameters.AddWithValue("?", ayearr);
                    cmd.Parameters.AddWithValue("?", (h + 1).ToString());
                    object o = cmd.ExecuteScalar();
                    sisu[h][k] = o == null || o == DBNull.Value ? 0 : Convert.ToInt32(o);
                }
            }
            Conn.Close();
            return sisu;
        }

        private void load_tong_schoolsisu()
        {
            // Cached in tong_schoolsisu for set_tonghap_sisu. auto_adjust_tonghapsisu reads the
            // plan fresh instead.
            tong_schoolsisu = get_tong_schoolsisu(ayear);
        }

        /// <summary>
        /// 한 학기 통합 진도표(통)의 바·슬·즐 차시 수.
        /// </summary>
        private static int[] count_tong(string ahakgi)
        {
            int[] count = new int[3];
            OleDbConnection Conn = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=sj" + ahakgi + ".mdb");
            Conn.Open();
            OleDbDataReader r = new OleDbCommand("Select ayoung From 통", Conn).ExecuteReader();
            while (r.Read())
            {
                // ayoung values other than 바, 슬 and 즐, including empty ones, are not counted.
                // Example: rows 바, 바, 즐, "" give {2, 0, 1}.
                int k = Array.IndexOf(tong_youngyuk, r[0].ToString());
                if (k >= 0) count[k]++;
            }
            r.Close();
            Conn.Close();
            return count;
        }

        /// <summary>
        /// 상태줄에 지금 학기의 통합교과 차시 수와 편성 시수(바·슬·즐)를 보인다. 1, 2학년 담임만; 다르면 붉게.
        /// </summary>
        private void set_tonghap_sisu()
        {
            // Hidden for subject teachers, for other years, or when the cache is not loaded. The
            // three labels are hidden as well before returning.
            bool show = !isjundam && (ayear == "1" || ayear == "2") && tong_schoolsisu != null;
            ToolStripStatusLabel[] labels = { toolStripStatusLabel_ba, toolStripStatusLabel_sl, toolStripStatusLabel_jul };
            toolStripStatusLabel2.Visible = show;
            foreach (ToolStripStatusLabel l in labels) l.Visible = show;
            if (!show) return;
            string hakgi = get_hakgi();
            int[] count = count_tong(hakgi);
            toolStripStatusLabel2.Text = hakgi + "학기 통합교과 편성시수:";
            string[] names = { "▶바생: ", "▶슬생: ", "▶즐생: " };
            for (int k = 0; k < 3; k++)
            {
                // Semester "2" uses index 1. Example: 28 rows of 바 against a plan of 30 shows
                // "▶바생: 28/30" in crimson, while 30/30 uses the normal text color.
                int plan = tong_schoolsisu[int.Parse(hakgi) - 1][k];
                labels[k].Text = names[k] + count[k] + "/" + plan;
                labels[k].ForeColor = count[k] == plan ? SystemColors.ControlText : Color.Crimson;
            }
        }

        /// <summary>
        /// ahakgi학기 통합 진도표의 바·슬·즐 차시 수를 편성 시수에 맞춰 차시를 나누거나 합친다. 모두 맞으면 true.
        /// showmessage이면 편성 시수가 없을 때, show_autoadjustmessage이면 이미 맞을 때 알린다.
        /// </summary>
        public bool auto_adjust_tonghapsisu(int ahakgi, string ayearr, bool showmessage, bool show_autoadjustmessage)
        {
            // The plan is read from gsisup.mdb on every call, not taken from tong_schoolsisu.
            List<int> plan = get_tong_schoolsisu(ayearr)[ahakgi - 1];
            if (plan.Sum() == 0)
            {
                if (showmessage) show_popup_message2("통합교과의 편성 시수가 없습니다. 먼저 시수를 편성하세요.", kjuclass.Form1.image_selection.exclamation_mark);
                return false;
            }
            int[] count = count_tong(ahakgi.ToString());
            // This message does not stop the method. With every diff at 0 the loop below changes
            // nothing and true is returned.
            if (show_autoadjustmessage && Enumerable.Range(0, 3).All(k => count[k] == plan[k]))
            {
                show_popup_message2("통합교과 진도표가 이미 편성 시수와 같습니다.", kjuclass.Form1.image_selection.information);
            }
            bool ok = true;
            for (int k = 0; k < 3; k++)
            {
                // Example: plan 바 30 with count 27 runs three splits inside 바, and a count of 33
                // runs three merges. Counts are read once beforehand. A split copies ayoung into
                // the new row, so the added lesson stays in the same area. ok becomes false when
                // fewer are done than asked.
                int diff = plan[k] - count[k];
                if (diff > 0) ok &= multifly_jindo_num_raper(diff, true, true, "통", ahakgi.ToString(), ayearr, 80, true, true, tong_youngyuk[k], -1) == diff;
                else if (diff < 0) ok &= reduce_jindo_num_raper(-diff, true, true, "통", ahakgi.ToString(), ayearr, 80, true, true, tong_youngyuk[k], -1) == -diff;
            }
            return ok;
        }
        #endregion

        #region 차시 늘리기, 합치기
        // 차시 목록(jindo_list_n/a/y)의 줄마다 진도표 sno2, 그리고 목록을 거른 영역("0"이면 모두)
        private List<string> jindo_list_sno2 = new List<string>();
        private string jindo_list_youngyuk = "0";

        /// <summary>
        /// 진도표 subjj의 차시를 sno 차례로 학습 내용 n, 단원 a, 영역 y(ayoung)로 읽는다. dell_youngyuk가 "0"이 아니면 그 영역만.
        /// </summary>
        private void load_jindo_list(string subjj, string dell_youngyuk, OleDbConnection Conn, List<string> n, List<string> a, List<string> y)
        {
            // The caller's three lists and jindo_list_sno2 are cleared and filled together, so
            // index i names the same row in all four.
            n.Clear(); a.Clear(); y.Clear(); jindo_list_sno2.Clear();
            // The filter is remembered so reduce_selected_jindo can reload the same view.
            jindo_list_youngyuk = dell_youngyuk;
            OleDbDataReader r = new OleDbCommand("Select ssub, sdan, ayoung, sno2 From " + subjj + " order by sno", Conn).ExecuteReader();
            while (r.Read())
            {
                if (dell_youngyuk != "0" && r[2].ToString() != dell_youngyuk) continue;
                n.Add(r[0].ToString()); a.Add(r[1].ToString()); y.Add(r[2].ToString()); jindo_list_sno2.Add(r[3].ToString());
            }
            r.Close();
        }

        private static OleDbConnection open_sj(string ahakgi)
        {
            // Any value other than "2" opens sj1.mdb. The caller must close the returned
            // connection.
            OleDbConnection Conn = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=sj" + (ahakgi == "2" ? "2" : "1") + ".mdb");
            Conn.Open();
            return Conn;
        }

        /// <summary>
        /// 이어지는 주제(" -n-")의 차시를 진도표 차례대로 -1-, -2-, …로 다시 적는다. 하나만 남으면 번호를 뗀다.
        /// </summary>
        private void relabel_topic(string subjj, string topic, OleDbConnection Conn)
        {
            List<object> parts = new List<object>();
            OleDbDataReader r = new OleDbCommand("Select ssub, sno2 From " + subjj + " order by sno", Conn).ExecuteReader();
            while (r.Read())
            {
                // Scans the whole table in sno order, so matching rows anywhere in it are numbered
                // as one sequence. A row matches when its get_continue_nae_chasi value is not "0"
                // and its text before 'ロ' equals topic.
                string c = smhamsu.Class1.get_continue_nae_chasi(r[0].ToString());
                if (c != "0" && c.Split('ロ')[0] == topic) parts.Add(r[1]);
            }
            r.Close();
            for (int i = 0; i < parts.Count; i++)
            {
                OleDbCommand cmd = new OleDbCommand("update " + subjj + " set ssub = ? where sno2 = ?", Conn);
                // Example: three matching rows become "분수 -1-", "분수 -2-", "분수 -3-", and a single
                // remaining row becomes "분수".
                cmd.Parameters.AddWithValue("?", parts.Count == 1 ? topic : topic + " -" + (i + 1) + "-");
                cmd.Parameters.AddWithValue("?", parts[i]);
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// 차시(sno2) 하나를 이어지는 두 차시로 나눈다: "주제"는 "주제 -1-", "주제 -2-"가 되고, 이미 이어지는 주제면 한 차시가 늘어난다.
        /// 새 차시는 바로 뒤에 같은 단원, 쪽수, 준비물 등으로 들어가고 날짜 고정은 없다.
        /// </summary>
        private void split_jindo(string subjj, string sno2, OleDbConnection Conn)
        {
            string cols = "sdan, scs, sct, sgs, sgt, sjun, stjun, sp_t, sp3, ayoung, h, sp2";
            OleDbCommand cmd = new OleDbCommand("Select sno, ssub, " + cols + " From " + subjj + " Where sno2 = ?", Conn);
            cmd.Parameters.AddWithValue("?", sno2);
            OleDbDataReader r = cmd.ExecuteReader();
            // An unknown sno2 returns without changing anything.
            if (!r.Read()) { r.Close(); return; }
            object[] v = new object[r.FieldCount];
            // v[0] is sno, v[1] is ssub and v[2] through v[13] are the twelve cols in order,
            // matching the insert below.
            for (int i = 0; i < v.Length; i++) v[i] = r[i];
            r.Close();
            int sno = Convert.ToInt32(v[0]);
            string c = smhamsu.Class1.get_continue_nae_chasi(v[1].ToString());
            // Content that does not continue becomes the topic itself. Continued content uses its
            // text before 'ロ'.
            string topic = c == "0" ? v[1].ToString() : c.Split('ロ')[0];
            cmd = new OleDbCommand("update " + subjj + " set ssub = ? where sno2 = ?", Conn);
            cmd.Parameters.AddWithValue("?", topic + " -1-");
            cmd.Parameters.AddWithValue("?", sno2);
            cmd.ExecuteNonQuery();
            // Later rows are shifted before the insert so that sno+1 is free. Example: splitting
            // sno 5 moves rows 6 and after to 7 and after, and the new row takes 6.
            cmd = new OleDbCommand("update " + subjj + " set sno = sno + 1 where sno > ?", Conn);
            cmd.Parameters.AddWithValue("?", sno);
            cmd.ExecuteNonQuery();
            // sp1 is written as empty rather than copied. The twelve placeholders after '' match
            // cols.
            cmd = new OleDbCommand("insert into " + subjj + " (sno, ssub, sp1, " + cols + ") values (?, ?, ''" + string.Concat(Enumerable.Repeat(", ?", 12)) + ")", Conn);
            cmd.Parameters.AddWithValue("?", sno + 1);
            cmd.Parameters.AddWithValue("?", topic + " -2-");
            for (int i = 2; i < v.Length; i++) cmd.Parameters.AddWithValue("?", v[i] ?? DBNull.Value);
            cmd.ExecuteNonQuery();
            // Renumbers the whole topic. Example: splitting "분수 -2-" out of three leaves four rows
            // in sno order, which become -1- through -4-.
            relabel_topic(subjj, topic, Conn);
        }

        /// <summary>
        /// 두 차시(sno2)를 하나로: 앞 차시의 학습 내용을 text로 하고 뒤 차시를 지운다. 이어지는 주제였으면 번호를 다시 적는다.
        /// </summary>
        private void merge_jindo(string subjj, string sno2_1, string sno2_2, string text, OleDbConnection Conn)
        {
            OleDbCommand cmd = new OleDbCommand("update " + subjj + " set ssub = ? where sno2 = ?", Conn);
            cmd.Parameters.AddWithValue("?", text);
            cmd.Parameters.AddWithValue("?", sno2_1);
            cmd.ExecuteNonQuery();
            cmd = new OleDbCommand("delete from " + subjj + " where sno2 = ?", Conn);
            cmd.Parameters.AddWithValue("?", sno2_2);
            cmd.ExecuteNonQuery();
            // Closes the gap left by the delete. Example: removing sno 6 from 1..10 turns 7..10
            // into 6..9.
            arrange_sno(subjj, Conn);
            string c = smhamsu.Class1.get_continue_nae_chasi(text);
            // Relabeling runs after the renumbering so the new order is used. If only one part of
            // the topic remains, its number is dropped.
            if (c != "0") relabel_topic(subjj, c.Split('ロ')[0], Conn);
        }

        /// <summary>
        /// 차시 목록의 idx, idx+1번째 차시를 학습 내용 jindo_merged인 한 차시로 합치고 목록을 진도표에서 다시 읽는다.
        /// isyoungyuk이면 두 차시의 영역이 같아야 한다.
        /// </summary>
        public bool reduce_selected_jindo(List<string> jindo_list_n, List<string> jindo_list_a, List<string> jindo_list_y, string jindo_merged, int idx, bool isyoungyuk, string subjj, string ahakgi)
        {
            // The indexes refer to the last load_jindo_list, so the caller's lists must come from
            // that load. Out of range returns false without writing.
            if (idx < 0 || idx + 1 >= jindo_list_n.Count || idx + 1 >= jindo_list_sno2.Count) return false;
            if (isyoungyuk && jindo_list_y[idx] != jindo_list_y[idx + 1]) return false;
            OleDbConnection Conn = open_sj(ahakgi);
            merge_jindo(subjj, jindo_list_sno2[idx], jindo_list_sno2[idx + 1], jindo_merged, Conn);
            // Refills the caller's lists in place with the same area filter, so their indexes
            // match the changed table.
            load_jindo_list(subjj, jindo_list_youngyuk, Conn, jindo_list_n, jindo_list_a, jindo_list_y);
            Conn.Close();
            return true;
        }

        /// <summary>
        /// 진도표 subjj(ahakgi학기)의 idx번째(sno 차례, 0부터) 차시를 두 차시로 나눈다. reload이면 주차를 다시 매긴다.
        /// </summary>
        public bool twomake_selected_jindo(string subjj, int idx, bool reload, string ahakgi)
        {
            OleDbConnection Conn = open_sj(ahakgi);
            List<string> n = new List<string>(), a = new List<string>(), y = new List<string>();
            // The load is unfiltered so idx counts every row in sno order.
            load_jindo_list(subjj, "0", Conn, n, a, y);
            bool ok = idx >= 0 && idx < jindo_list_sno2.Count;
            if (ok) split_jindo(subjj, jindo_list_sno2[idx], Conn);
            Conn.Close();
            // Week renumbering runs only when a split happened, after Conn is closed, using the
            // two-argument overload.
            if (ok && reload) new apply_alldata.Form1("1").set_jucha_jindo_new_subj(ahakgi, subjj);
            return ok;
        }

        /// <summary>
        /// 진도표 subjj(ahakgi학기)의 idx1, idx2번째 차시를 앞 차시 하나로 합친다. 같은 주제의 차시면 앞 차시 이름을 두고, 같은 내용이면
        /// 그 내용, 아니면 "앞, 뒤"(nae_length자보다 짧을 때만)가 된다. reload이면 주차를 다시 매긴다.
        /// </summary>
        public bool hapchigi_selected_jindo(string subjj, int idx1, int idx2, bool reload, int nae_length, string ahakgi)
        {
            OleDbConnection Conn = open_sj(ahakgi);
            List<string> n = new List<string>(), a = new List<string>(), y = new List<string>();
            load_jindo_list(subjj, "0", Conn, n, a, y);
            string text = "";
            if (idx1 >= 0 && idx2 > idx1 && idx2 < n.Count)
            {
                string c1 = smhamsu.Class1.get_continue_nae_chasi(n[idx1]), c2 = smhamsu.Class1.get_continue_nae_chasi(n[idx2]);
                // Example: "분수 -1-" and "분수 -2-" share a topic, so the text is "분수 -1-", which the
                // relabel then turns into "분수". "덧셈" and "뺄셈" with nae_length 200 give "덧셈, 뺄셈"
                // because 2+2 < 199. Text that is too long leaves text empty and returns false.
                if (n[idx1] == n[idx2] || (c1 != "0" && c1.Split('ロ')[0] == c2.Split('ロ')[0])) text = n[idx1];
                else if (n[idx1].Length + n[idx2].Length < nae_length - 1) text = n[idx1] + ", " + n[idx2];
            }
            // idx2's row is deleted and idx1's row keeps its place, even when the two are not
            // adjacent.
            if (text != "") merge_jindo(subjj, jindo_list_sno2[idx1], jindo_list_sno2[idx2], text, Conn);
            Conn.Close();
            if (text != "" && reload) new apply_alldata.Form1("1").set_jucha_jindo_new_subj(ahakgi, subjj);
            return text != "";
        }

        private int multifly_jindo_num_raper(int asisu, bool tong, bool nocut_first, string subjj, string ahakgi, string ayearr, int nae_length, bool use_con,
            bool morechasifix, string dell_youngyuk, int maxjindo_index)
        {
            OleDbConnection Conn = open_sj(ahakgi);
            int done = multifly_jindo_num_raper(asisu, tong, nocut_first, subjj, ahakgi, ayearr, nae_length, use_con, morechasifix, dell_youngyuk, maxjindo_index, Conn);
            Conn.Close();
            return done;
        }

        /// <summary>
        /// 진도표 subjj의 차시를 asisu개 늘린다: 한 번에 한 차시씩, 차시 수에 비해 내용이 가장 긴 주제(dell_youngyuk가 "0"이 아니면
        /// 그 영역 안에서, maxjindo_index가 0 이상이면 그 앞 차시 가운데서)를 두 차시로 나눈다. 늘린 차시 수를 돌려준다.
        /// </summary>
        private int multifly_jindo_num_raper(int asisu, bool tong, bool nocut_first, string subjj, string ahakgi, string ayearr, int nae_length, bool use_con,
            bool morechasifix, string dell_youngyuk, int maxjindo_index, OleDbConnection Conn_sj)
        {
            List<string> n = new List<string>(), a = new List<string>(), y = new List<string>();
            int done = 0;
            for (; done < asisu; done++)
            {
                // The list is reloaded every round because each split shifts sno and adds a row.
                load_jindo_list(subjj, dell_youngyuk, Conn_sj, n, a, y);
                int max = maxjindo_index < 0 ? n.Count : Math.Min(maxjindo_index, n.Count);
                // An empty list or a maxjindo_index of 0 stops the loop, so done can be less than
                // asisu.
                if (max == 0) break;
                List<string> topics = n.Select(s => smhamsu.Class1.get_continue_nae(s)).ToList();
                // Score = length of the row's get_continue_nae value ÷ number of rows in the list
                // with that same value. Example: 12 characters on 2 rows scores 6.0 and beats 5
                // characters on 1 row at 5.0. On a tie the earliest index wins.
                int best = Enumerable.Range(0, max).OrderByDescending(i => (double)topics[i].Length / topics.Count(t => t == topics[i])).First();
                split_jindo(subjj, jindo_list_sno2[best], Conn_sj);
            }
            return done;
        }

        private int reduce_jindo_num_raper(int asisu, bool tong, bool nocut_first, string subjj, string ahakgi, string ayearr, int nae_length, bool use_con,
            bool morechasifix, string dell_youngyuk, int maxjindo_index)
        {
            OleDbConnection Conn = open_sj(ahakgi);
            int done = reduce_jindo_num_raper(asisu, tong, nocut_first, subjj, ahakgi, ayearr, nae_length, use_con, morechasifix, dell_youngyuk, maxjindo_index, Conn);
            Conn.Close();
            return done;
        }

        /// <summary>
        /// 진도표 subjj의 차시를 asisu개 줄인다: 한 번에 한 번씩, 이어지지 않는 짧은 두 차시(nocut_first이면 먼저), 이어지는 주제의 마지막
        /// 두 차시(use_con), 이어지지 않는 차시와 그 다음 차시 차례로 합쳐 본다(reduce_nocon_jindo_nocut, reduce_con_jindo, reduce_nocon_jindo).
        /// dell_youngyuk가 "0"이 아니면 그 영역 안에서만 합친다. 줄인 차시 수를 돌려준다.
        /// </summary>
        private int reduce_jindo_num_raper(int asisu, bool tong, bool nocut_first, string subjj, string ahakgi, string ayearr, int nae_length, bool use_con,
            bool morechasifix, string dell_youngyuk, int maxjindo_index, OleDbConnection Conn_sj)
        {
            List<string> n = new List<string>(), a = new List<string>(), y = new List<string>();
            bool isyoungyuk = dell_youngyuk != "0";
            int done = 0;
            for (; done < asisu; done++)
            {
                // The list is reloaded each round because every merge removes a row and renumbers.
                load_jindo_list(subjj, dell_youngyuk, Conn_sj, n, a, y);
                int max = maxjindo_index < 0 ? n.Count : Math.Min(maxjindo_index, n.Count);
                // -1 means the step was not tried. Each fallback runs only when the step before
                // returned a negative value.
                int r = nocut_first ? reduce_nocon_jindo_nocut(dell_youngyuk, n, a, y, nae_length, isyoungyuk, max, subjj, ahakgi) : -1;
                if (r < 0 && use_con) r = reduce_con_jindo(dell_youngyuk, n, a, y, isyoungyuk, max, morechasifix, subjj, ahakgi);
                if (r < 0) r = reduce_nocon_jindo(dell_youngyuk, n, a, y, nae_length, isyoungyuk, max, subjj, ahakgi);
                // When no strategy can merge, the loop stops and returns less than asisu, which
                // auto_adjust_tonghapsisu treats as failure.
                if (r < 0) break;
            }
            return done;
        }
        #endregion

        /// <summary>
        /// 국어 요일별 고정: 두 학기 국어 시간표 칸(year_table asubj 국, 듣, 읽, 쓰)에 차례대로 진도를 놓되, 듣·읽·쓰로 정해 둔 칸에는
        /// 그 영역(youngyuk 가운데 그 글자가 든 것, 진도표 ayoung)의 다음 진도를, 국 칸에는 남은 진도의 첫 것을 놓도록 sno를 다시 매긴다.
        /// </summary>
        private void guk_youl_gojung(string[] youngyuk)
        {
            OleDbConnection Conny = new OleDbConnection(ConStr);
            Conny.Open();
            // The st2 value from the time_table row with u1 '2' is the boundary: year_table rows
            // with ano below it count as the first semester, the rest as the second.
            string st2 = new OleDbCommand("Select st2 From time_table Where u1 = '2' ", Conny).ExecuteScalar().ToString();
            foreach (string hakgi in new[] { "1", "2" })
            {
                List<string> codes = new List<string>();
                // Only slots with ailsu '1' or '5' are taken, in ano order, so the order of codes
                // is the order of timetable slots.
                OleDbCommand cmd = new OleDbCommand("Select asubj From year_table Where ano " + (hakgi == "2" ? ">=" : "<") +
                    " ? and asubj in ('국', '듣', '읽', '쓰') and ailsu in ('1', '5') order by ano", Conny);
                cmd.Parameters.AddWithValue("?", st2);
                OleDbDataReader r = cmd.ExecuteReader();
                while (r.Read()) codes.Add(r[0].ToString());
                r.Close();

                OleDbConnection Conns = open_sj(hakgi);
                List<string[]> rows = new List<string[]>();
                r = new OleDbCommand("Select sno2, ayoung From 국 order by sno", Conns).ExecuteReader();
                while (r.Read()) rows.Add(new[] { r[0].ToString(), r[1].ToString() });
                r.Close();
                List<string> order = new List<string>();
                foreach (string code in codes)
                {
                    // The code "국", or a code no youngyuk entry contains, leaves young null and
                    // takes the first remaining row of any area.
                    string young = code == "국" ? null : youngyuk.FirstOrDefault(y => y.Contains(code));
                    string[] next = rows.FirstOrDefault(x => young == null || x[1] == young);
                    // When no row of that area is left, the slot is skipped and later slots are
                    // still filled.
                    if (next == null) continue;
                    order.Add(next[0]);
                    rows.Remove(next);
                }
                // Unplaced rows follow in their old sno order. Example: codes 듣, 국, 쓰 with
                // youngyuk {"듣기·말하기", "쓰기"} and rows A(쓰기), B(듣기·말하기), C(쓰기), D(쓰기) give the order
                // B, A, C, D, numbered 1 to 4.
                order.AddRange(rows.Select(x => x[0]));
                for (int i = 0; i < order.Count; i++)
                {
                    OleDbCommand upd = new OleDbCommand("update 국 set sno = ? where sno2 = ?", Conns);
                    upd.Parameters.AddWithValue("?", i + 1);
                    upd.Parameters.AddWithValue("?", order[i]);
                    upd.ExecuteNonQuery();
                }
                Conns.Close();
            }
            Conny.Close();
        }

        #region 처리기
        private void button2_Click(object sender, EventArgs e) //진도 한칸 위로
        {
            if (dataGridView1.SelectedCells.Count == 0)
            {
                show_popup_message("이동시킬 셀을 먼저 선택해 주세요.", kjuclass.Form1.image_selection.처리오류);
                return;
            }
            // Header cells (RowIndex -1) are dropped, and each row appears once, sorted top-down.
            List<int> rows = dataGridView1.SelectedCells.Cast<DataGridViewCell>().Select(c => c.RowIndex).Where(i => i > -1).Distinct().OrderBy(i => i).ToList();
            // 위로 옮기려면 고른 줄 위에 보통 진도(is_hjg "")가 있어야 한다.
            if (rows.Count == 0 || !Enumerable.Range(0, rows[0]).Any(i => is_hjg(i) == "")) return;
            // The undo snapshot is taken only while now_changed is false.
            if (!now_changed)
            {
                re_select_cells(true);
                backup_temp();
            }
            int first_scroll_idx = dataGridView1.FirstDisplayedScrollingRowIndex;
            // stok and isnotloading are false during the move, so CellValueChanged returns at once
            // instead of saving each rewritten cell.
            stok = false;
            isnotloading = false;
            bool moved = moveup_selectcell(-1);
            isnotloading = true;
            dataGridView1.Focus();
            if (moved)
            {
                int up_idx = fix_index_except_fixchasi_up(scell_fidx - 1);
                try
                {
                    // Scrolls up to up_idx only when it is above the first visible row; otherwise
                    // the old scroll position is kept. Errors from setting it are ignored.
                    dataGridView1.FirstDisplayedScrollingRowIndex = up_idx > -1 && up_idx < first_scroll_idx ? up_idx : first_scroll_idx;
                }
                catch { }
                set_dell_rowbutton();
                rrr--;
                load_month_day();
                data_changed = true;
                do_setchasi = true;
                data_changed_timesave = true;
            }
            // stok is restored even when nothing moved.
            stok = true;
        }

        private void button6_Click(object sender, EventArgs e) //차시정렬
        {
            // 차시자동정렬이 꺼져 있어도 이번에는 정렬한다.
            if (!checkBox_autochasi.Checked) inicls.IniControl.setIni(".\\smm.ini", "subjindo", "autochasi", "1");
            set_chasi();
            // Restoring "0" right after keeps the stored setting matching the unchecked box.
            if (!checkBox_autochasi.Checked) inicls.IniControl.setIni(".\\smm.ini", "subjindo", "autochasi", "0");
            data_changed = true;
            data_changed_timesave = true;
            re_load_data();
            dataGridView1.Focus();
        }

        private void checkBox_autochasi_Click(object sender, EventArgs e)
        {
            inicls.IniControl.setIni(".\\smm.ini", "subjindo", "autochasi", checkBox_autochasi.Checked ? "1" : "0");
            // jucha_changed records that the setting changed.
            jucha_changed = true;
        }

        private void dataGridView1_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            string coln = dataGridView1.Columns[e.ColumnIndex].Name;
            if ((coln == "Column5" || coln == "Column6") && checkBox_autochasi.Checked)
            {
                show_popup_message2("오른쪽 위의 <차시정렬> 버튼을 클릭하면 차시가 자동 정렬됩니다.\r\n차시를 직접 지정하려면 오른쪽 상단의 <차시자동정렬>을 체크하지 않아야 합니다.", kjuclass.Form1.image_selection.느낌표);
                // Cancelling leaves the cell unchanged while auto sorting is on.
                e.Cancel = true;
            }
        }

        /// <summary>
        /// 칸을 고치면 고치기 전을 되돌리기에 두고 진도표에 적는다. 통합의 영역(Column10)을 바꾸면 통합교과 시수도 다시 센다.
        /// </summary>
        private void dataGridView1_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // stok is false during moves and isnotloading is false during loads and saves. Header
            // rows have RowIndex -1.
            if (!stok || !isnotloading || e.RowIndex < 0) return;
            Cursor.Current = Cursors.WaitCursor;
            re_select_cells(true);
            backup_temp();
            isnotloading = false; // save_db의 EndEdit가 이 칸을 다시 적어도(Mono) 여기로 다시 들어오지 않게
            save_db();
            isnotloading = true;
            // Only the area column changes the integrated-subject counts.
            if (dataGridView1.Columns[e.ColumnIndex].Name == "Column10") set_tonghap_sisu();
            data_changed = true;
            do_setchasi = true;
            data_changed_timesave = true;
            Cursor.Current = Cursors.Default;
        }

        private void dataGridView1_KeyDown(object sender, KeyEventArgs e)
        {
            // Delete는 시간표 칸보다 진도가 많을 때만 고른 줄을 지운다. Ctrl+Z, Ctrl+Y는 되돌리기, 다시실행.
            if (e.KeyCode == Keys.Delete)
            {
                // Handled is set even when nothing is deleted, so the grid's own Delete handling
                // never acts.
                if (dataGridView1.SelectedRows.Count != 0 && dataGridView1.RowCount > total_datachasi) dell_selected_row();
                e.Handled = true;
            }
            else if (e.Modifiers == Keys.Control && e.KeyCode == Keys.Z && picturebox_undo_enable)
            {
                // Modifiers must equal Control exactly, so Ctrl+Shift+Z does nothing. Undo runs
                // only while it is enabled.
                do_undo();
                set_undo_redo_button();
            }
            else if (e.Modifiers == Keys.Control && e.KeyCode == Keys.Y && picturebox_redo_enable)
            {
                do_redo();
                set_undo_redo_button();
            }
        }

        private void dataGridView1_MouseHover(object sender, EventArgs e)
        {
            // Focusing on hover lets key presses reach KeyDown without a click first.
            dataGridView1.Focus();
        }

        private void button_cloud_MouseUp(object sender, MouseEventArgs e)
        {
            // Opens the menu just beside the pointer.
            contextMenuStrip3.Show(button_cloud, new Point(e.X + 7, e.Y - 15));
        }

        private void 행추가해서붙여넣기ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (dataGridView1.SelectedCells.Count == 0) return;
            Cursor = Cursors.WaitCursor;
            List<int> cols = dataGridView1.SelectedCells.Cast<DataGridViewCell>().Select(c => c.ColumnIndex).OrderBy(c => c).ToList();
            // 붙일 줄 수: HTML(엑셀, 웹)은 표의 줄 수, 글은 한 줄
            int pasterow = 0;
            IDataObject ClipData = Clipboard.GetDataObject();
            if (ClipData.GetDataPresent(DataFormats.Html))
            {
                string html = System.Text.Encoding.UTF8.GetString(get_clipboard_html.Class1.GetHtml(ClipData)).ToLower();
                // Counts each "<tr" in the lowercased HTML. Example: a copied table of 3 rows
                // inserts 3 rows.
                for (int i = html.IndexOf("<tr"); i != -1; i = html.IndexOf("<tr", i + 3)) pasterow++;
            }
            else if (ClipData.GetDataPresent(DataFormats.Text))
            {
                pasterow = 1;
            }
            re_select_cells(true);
            backup_temp();
            OleDbConnection Conn = new OleDbConnection(ConStr1);
            Conn.Open();
            // One connection is used for all inserted rows.
            for (int i = 0; i < pasterow; i++) insert_row(rerr + 2 + i, Conn);
            Conn.Close();
            dataGridView1.ClearSelection();
            if (pasterow > 0 && rerr + 1 < dataGridView1.Rows.Count)
            {
                // The original column span is selected on row rerr+1, so the paste fills in from
                // there. This happens only when that row exists.
                for (int i = cols[0]; i <= cols[cols.Count - 1]; i++) dataGridView1.Rows[rerr + 1].Cells[i].Selected = true;
            }
            data_changed = true;
            data_changed_timesave = true;
            // 행을 넣기 전에 되돌리기를 두었으므로 붙여넣기는 되돌리기를 다시 두지 않는다.
            past_nobackup();
            // The counts and topic colors are refreshed for the new rows.
            set_tonghap_sisu();
            set_jujae_color();
            Cursor = Cursors.Default;
        }

        private void 선택행짤라내기ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (rer == -1)
            {
                show_popup_message("잘라내기 할 행을 먼저 선택해 주세요.", kjuclass.Form1.image_selection.처리오류);
                return;
            }
            Cursor.Current = Cursors.WaitCursor;
            List<int> rows = dataGridView1.SelectedCells.Cast<DataGridViewCell>().Select(c => c.RowIndex).ToList();
            if (rows.Count > 0)
            {
                // Extends the selection to whole rows from the lowest to the highest selected row,
                // including rows between them that were not selected.
                for (int ii = rows.Min(); ii <= rows.Max(); ii++)
                {
                    for (int j = 0; j < dataGridView1.ColumnCount; j++) dataGridView1.Rows[ii].Cells[j].Selected = true;
                }
            }
            // 지우기 전에 복사하므로 클립보드에는 지우지 않는 줄(행사, 고정)까지 모두 담긴다.
            copy_select_html(true);
            dell_selected_row();
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// 차시 늘리기와 합치기: 진도표를 저장하고 바꾼 뒤(change가 true일 때) 되돌리기를 두고 다시 읽는다. 바꾸기 전 파일은 bin에 둔다.
        /// </summary>
        private void change_chasi(Func<bool> change, string failmessage)
        {
            if (!Directory.Exists("bin")) Directory.CreateDirectory("bin");
            // Each file in backup_file_arr is copied into bin, overwriting earlier copies. This
            // happens before save_db and even when the change later fails.
            foreach (string f in backup_file_arr) File.Copy(f, "bin/" + f, true);
            // The grid is saved first so the split or merge works on the values currently shown.
            save_db();
            // On failure only a message is shown: the grid is not reloaded and no undo snapshot is
            // taken.
            if (!change())
            {
                show_popup_message(failmessage, kjuclass.Form1.image_selection.star);
                return;
            }
            re_select_cells(true);
            backup_db_undoredo2();
            load_data();
            set_tonghap_sisu();
            data_changed = true;
            data_changed_timesave = true;
        }

        private void 차시늘리기ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (dataGridView1.SelectedCells.Count == 0) return;
            int row = dataGridView1.SelectedCells[0].RowIndex;
            if (is_hjg(row) != "") return;
            // get_hangsa_fix_sno(row) - 1 is passed as the zero-based index, with reload on.
            change_chasi(() => twomake_selected_jindo(selected_subj, get_hangsa_fix_sno(row) - 1, true, get_hakgi()), "차시를 늘릴 수 없습니다.");
        }

        private void 선택한차시합치기감축ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // 행사, 고정, 주제통합이 아닌 고른 줄 가운데 앞의 두 줄을 합친다.
            List<int> rows = dataGridView1.SelectedCells.Cast<DataGridViewCell>().Select(c => c.RowIndex).Distinct().Where(r => is_hjg(r) == "").OrderBy(r => r).ToList();
            if (rows.Count < 2) return;
            // Takes the first two ordinary rows even when they are not adjacent. The merged text
            // is limited by a nae_length of 200.
            change_chasi(() => hapchigi_selected_jindo(selected_subj, get_hangsa_fix_sno(rows[0]) - 1, get_hangsa_fix_sno(rows[1]) - 1, true, 200, get_hakgi()),
                "두 차시의 내용이 길어 합칠 수 없습니다.");
        }

        private void 이전차시와합치기ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (dataGridView1.SelectedCells.Count == 0) return;
            int i1 = dataGridView1.SelectedCells[0].RowIndex;
            // The earlier row goes first, so hapchigi_selected_jindo's idx2 > idx1 check passes
            // and the earlier content leads the merged text.
            int i2 = fix_index_except_fixchasi_up(i1 - 1);
            if (i2 == -1)
            {
                show_popup_message("합칠 수 있는 이전 차시가 존재하지 않습니다.", kjuclass.Form1.image_selection.star);
                return;
            }
            change_chasi(() => hapchigi_selected_jindo(selected_subj, get_hangsa_fix_sno(i2) - 1, get_hangsa_fix_sno(i1) - 1, true, 200, get_hakgi()),
                "두 차시의 내용이 길어 합칠 수 없습니다.");
        }

        private void 다음차시와합치기ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (dataGridView1.SelectedCells.Count == 0) return;
            int i1 = dataGridView1.SelectedCells[0].RowIndex;
            // The selected row goes first and the next usable row second, keeping idx1 < idx2.
            int i2 = fix_index_except_fixchasi_down(i1 + 1);
            if (i2 == -1)
            {
                show_popup_message("합칠 수 있는 다음 차시가 존재하지 않습니다.", kjuclass.Form1.image_selection.star);
                return;
            }
            change_chasi(() => hapchigi_selected_jindo(selected_subj, get_hangsa_fix_sno(i1) - 1, get_hangsa_fix_sno(i2) - 1, true, 200, get_hakgi()),
                "두 차시의 내용이 길어 합칠 수 없습니다.");
        }

        /// <summary>
        /// 올리기(선택과목): 지금 과목 진도표를 학년공유 클라우드에 올린다. 이름은 내려받기(선택과목)와 같은 "학기-학년-과목"이고,
        /// 그 학기 진도표 파일과 smm.ini를 묶는다.
        /// </summary>
        private void 시간표올리기ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string hakgi = get_hakgi();
            kjuclass.Form1 form = new kjuclass.Form1(2, true, comboBox1.Text + " " + hakgi + "학기 진도표를 학년공유 클라우드에 올리겠습니까?", "예", "아니오", "취소")
            {
                kju_image_view = true,
                kju_image = kjuclass.Form1.image_selection.select_help_40,
                kju_Parent_location = Location,
                kju_Parent_size = Size,
                kju_X_move = -10
            };
            DialogResult dr = form.ShowDialog();
            form.Dispose();
            // Stops unless "예" was chosen and loginuserok passes.
            if (dr != DialogResult.Yes || !new smhamsu.Class1().loginuserok()) return;
            save_cloud();
            string[] jd = comboBox1.Text.Split('-');
            // Example: a homeroom teacher with ayear "4", combo "수학" and semester 2 gets
            // "2학기-4-수학". A subject teacher with "X-Y" gets "2학기-Y-X". Text without '-' uses the
            // ayear form.
            string name = hakgi + "학기-" + (isjundam && jd.Length > 1 ? jd[1] + "-" + jd[0] : ayear + "-" + comboBox1.Text);
            string db = "sj" + hakgi + ".mdb";
            Directory.CreateDirectory("webup");
            // The files are staged in webup, and only their names are passed to the upload.
            File.Copy(db, "webup/" + db, true);
            File.Copy("smm.ini", "webup/smm.ini", true);
            // gong_time comes from inis.ini [server]. A true result shows the success message, and
            // anything else falls through to the failure message.
            if (new dravalio.web_hamsu.Form1().up_file_zip_from_webdup(inicls.IniControl.getIni(".\\inis.ini", "server", "gong_time"), new List<string> { db, "smm.ini" }, "0",
                new List<string> { name }, true, "클라우드에 진도표를 올리는 중입니다.", comboBox1.Text + " 진도표를 클라우드에 올렸습니다."))
            {
                show_popup_message("성공적으로 " + comboBox1.Text + " 진도표를 클라우드에 올렸습니다.", kjuclass.Form1.image_selection.Success);
                return;
            }
            show_popup_message(comboBox1.Text + " 진도표를 클라우드에 올리는데 실패했습니다.", kjuclass.Form1.image_selection.Fail);
        }
        #endregion
    }
}
