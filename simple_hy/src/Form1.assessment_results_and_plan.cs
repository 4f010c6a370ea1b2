/*
 * Builds documents in the embedded document control axHwpCtrl1: a table of performance-assessment
 * results for one subject or for several subjects, and a short assessment schedule for a grade.
 * Each builder shows a progress caption, copies the template from hdb2 into hdb when it is
 * missing, and fetches rows from g_siilsu_get.Form1. It then shapes those rows into 'も'-separated
 * field rows plus paired header placeholders and values, passes them to a shared fill routine, and
 * saves when given a filename. The builders share progressBar1, panel_progress, proplusvalue,
 * savefilenameonly and the edit_* settings with the rest of the form.
 */
namespace dravalio.schoolmaster.simple_hy {
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Windows;
    using System.Data.OleDb;
    using System.IO;
    using System.Runtime.InteropServices;
    using System.Drawing.Imaging;
    public sealed partial class Form1 : System.Windows.Forms.Form {
        /// <summary>
        /// Fills the results table for one subject. The caller owns both connections: this method
        /// uses them but never opens or closes them. subj is split on '_', and part 0 is the
        /// subject name; parts 1 and 2 are needed as grade and class when the ini ayear is "0".
        /// </summary>
        public void p_suh_result_subj(
            string subj, string hakgi, string savefilename,
            OleDbConnection Conn_suhs, OleDbConnection Conn_ban) {
            Cursor.Current = Cursors.WaitCursor;
            // When this is "0", grade and class come from subj; otherwise they come from the login
            // section of usd.ini.
            string value = inicls.IniControl.getIni(".\\usd.ini", "login", "ayear");
            g_siilsu_get.Form1 Fg_siilsu_get = new g_siilsu_get.Form1(1);
            string  pagecode = "";
            string filenamecode = "";
            string prefilename = "";
            Graphics g = null;
            // Graphics for the progress caption are created only outside edit mode, and every
            // later draw and dispose is guarded by a null check.
            if (edit_filename == "") {
                g = panel_progress.CreateGraphics();
            }
            // pagecode was set to empty just above, so this block runs on every call and fixes the
            // template code "suhr".
            if (pagecode == "") {
                pagecode = "$suhr";
                filenamecode = "suhr";
                prefilename = savefilenameonly = "수행평가 결과 - " + subj + " - " + hakgi + "학기";
                progressBar1.Value = 0;
                panel_progress.Visible = true;
                prefilename = "《 " + prefilename + " 》양식을 작성하고 있습니다."; if (g != null) { g.DrawString(prefilename, this.Font, Brushes.Black, 5f, 8f); }
            }
            string prefile = "hdb/" + filenamecode;
            // The working copy in hdb is created only once, so later runs reuse it as it stands.
            if (!File.Exists(prefile)) {
                File.Copy("hdb2/" + filenamecode, prefile, true);
            }
            List<string> field_list = new List<string>();
            List<string> suhsubj_okque;
            // Returns the student result rows and fills suhsubj_okque with the assessment items,
            // whose count sets how many item columns the table gets.
            List<string> sresult_list = Fg_siilsu_get.suh_result_subj(subj, hakgi, out suhsubj_okque, Conn_suhs, Conn_ban);
            Fg_siilsu_get.Dispose();
            string temp_answer = "";
            // Builds the numbered column header. Three items give "1も2も3も", and the trailing
            // separator is trimmed below. With no items, the trim leaves just "번호も이름".
            for (int i = 1; i <= suhsubj_okque.Count; i++) { temp_answer += i.ToString() + "も"; }
            field_list.Add("번호も이름も" + temp_answer.TrimEnd(new char[] { 'も' }));
            // The header row stays at index 0, and alist_count below subtracts it to count only
            // student rows.
            foreach (string t in sresult_list) { field_list.Add(t); }
            open_file_pre(filenamecode, axHwpCtrl1);
            // If either the printmal or susul flag is "1", the pn1 and pn2 fields are justified.
            // MoveToField returning false skips a field that the template lacks.
            if (inicls.IniControl.getIni(".\\suh.ini", "suhang", "printmal") == "1" || inicls.IniControl.getIni(".\\suh.ini", "suhang", "susul") == "1") { if (axHwpCtrl1.MoveToField("pn1")) { axHwpCtrl1.Run("ParagraphShapeAlignJustify"); } if (axHwpCtrl1.MoveToField("pn2")) { axHwpCtrl1.Run("ParagraphShapeAlignJustify"); } }
            // The table is reshaped before any text goes in. Each Run acts on the current caret or
            // selection, so each MoveToField must come before the commands that follow it. The row
            // at #p0 is split into one cell per item, and then the block from pn0, moved two cells
            // down, is split into item columns.
            axHwpCtrl1.MoveToField("#p0");
            axHwpCtrl1.Run("TableCellBlockRow");
            seperate_cellline(axHwpCtrl1, suhsubj_okque.Count);
            axHwpCtrl1.MoveToField("pn0");
            axHwpCtrl1.Run("TableCellBlockExtendAbs");
            axHwpCtrl1.Run("TableLowerCell");
            axHwpCtrl1.Run("TableLowerCell");
            seperate_col(suhsubj_okque.Count, axHwpCtrl1);
            // Runs only after the columns exist, because it names the new cells by walking through
            // them.
            suh_insert_suh_list(suhsubj_okque, subj);
            List<string> headernames = new List<string>();
            List<string> headers = new List<string>();
            string[] temp_subj = subj.Split(new char[] { '_' });
            // headernames holds placeholder texts in the template and headers holds their
            // replacements, matched by index.
            headernames.Add("○○ 수행평가"); headers.Add(temp_subj[0] + "과 수행평가 성취도 결과");
            headernames.Add("○학기"); headers.Add(hakgi + "학기");
            if (value == "0") { headernames.Add("○학년"); headers.Add(temp_subj[1] + "학년"); headernames.Add("○반"); headers.Add(temp_subj[2] + "반"); }
            else { headernames.Add("○학년"); headers.Add(inicls.IniControl.getIni(".\\usd.ini", "login", "ayear") + "학년"); headernames.Add("○반"); headers.Add(inicls.IniControl.getIni(".\\usd.ini", "login", "aban") + "반"); }
            headernames.Add("○-○-○"); headers.Add(get_suhdan());
            List<string> tokens = new List<string>();
            List<string> bigos = new List<string>();
            List<string> user_suns = new List<string>();
            int user_maxnum = 7;
            // The default of 7 applies unless the edit setting holds something other than -1.
            if (edit_adjmaxnum != -1) { user_maxnum = edit_adjmaxnum; }
            bool user_adjheight = true;
            if (edit_filename != "") { user_adjheight = edit_adjheight; }
            int alist_count = field_list.Count - 1;
            // With 25 result rows and the default 7, the maximum is 10 + 25 + 7 = 42. Value was
            // reset to 0, so prepos is 42 and the integer division gives proplusvalue 42 / 42 = 1.
            progressBar1.Maximum = 10 + alist_count + user_maxnum;
            int prepos = progressBar1.Maximum - progressBar1.Value;
            proplusvalue = prepos / progressBar1.Maximum;
            if (edit_filename != "") { FormSendEvent_max(progressBar1.Maximum); }
            // tokens, bigos and user_suns are passed empty, so the fill works only from field_list
            // and the header pairs.
            make_line_set_field_load_db3m(field_list, filenamecode, "", headernames, headers, user_adjheight, user_maxnum, "", "", "0", "", null, null, edit_past_clipboard, edit_dell_clipboard, "", true, pagecode, "", tokens, bigos, 0, axHwpCtrl1, prefilename, g, user_suns);
            if (g != null) { g.Dispose(); }
            // With an empty filename, the finished document stays in the control unsaved.
            if (savefilename != "") { axHwpCtrl1.SaveAs(savefilename); }
            progressBar1.Value = progressBar1.Maximum;
            panel_progress.Visible = false;
            Cursor.Current = Cursors.Default;
        }
        /// <summary>
        /// Builds one results document per subject in the directory from make_hap_dir, which aborts
        /// everything when it returns empty. Both databases are opened once and shared by every
        /// subject's call. Files are named 101, 102 and so on in list order, and the whole
        /// directory is then merged into savefilename.
        /// </summary>
        public void p_suh_result_subj_hap(List<string> subj, string hakgi, string savefilename) {
            string savepath = make_hap_dir();
            if (savepath == "") { return; }
            OleDbConnection Conn_suhs = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=suh_s.mdb");
            Conn_suhs.Open();
            OleDbConnection Conn_ban = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=bname.mdb");
            Conn_ban.Open();
            int num = 100;
            for (int i = 0; i < subj.Count; i++) {
                num += 1;
                p_suh_result_subj(subj[i], hakgi, savepath + "\\" + num.ToString(), Conn_suhs, Conn_ban);
            }
            Conn_suhs.Close();
            Conn_ban.Close();
            savefilenameonly_more = "수행평가_과목별성취도";
            hapchigi_hfile(savepath, savefilename, "", true, false, true);
        }
        /// <summary>
        /// Names and fills the item cells in three passes, starting from cells the template already
        /// names #p0 and pn0. The first pass walks down from #p0 and names each following cell #p1,
        /// #p2 and so on. For subject "국어_3_2", the second pass writes "국어-1" into #p0 and puts the
        /// first three 'も' parts of that item into new fields #p0_0 to #p0_2 to its right. An item
        /// with fewer than three parts is left blank. The third pass walks right from pn0, naming
        /// pn1 onward, and writes the same labels.
        /// </summary>
        private void suh_insert_suh_list(List<string> suh_list, string subj) {
            // An empty or null list returns before touching the document, so no item cells get
            // names or text.
            if (suh_list == null || suh_list.Count == 0) { return; }
            string ssubj = subj.Split(new char[] { '_' })[0];
            axHwpCtrl1.MoveToField("#p0");
            for (int i = 0; i < suh_list.Count; i++) {
                if (i != 0) { string pageno = "#p" + i.ToString(); axHwpCtrl1.SetCurFieldName(pageno); }
                axHwpCtrl1.Run("TableLowerCell"); }
            for (int i = 0; i < suh_list.Count; i++) {
                string pageno = "#p" + i.ToString(); axHwpCtrl1.MoveToField(pageno);
                string[] temp_suh = suh_list[i].Split(new char[] { 'も' });
                if (temp_suh.Length >= 3) {
                    int tempi = i + 1; axHwpCtrl1.PutFieldText(pageno, ssubj + "-" + tempi.ToString());
                    for (int b = 0; b < 3; b++) { axHwpCtrl1.Run("TableRightCell"); pageno = "#p" + i.ToString() + "_" + b.ToString(); axHwpCtrl1.SetCurFieldName(pageno); axHwpCtrl1.PutFieldText(pageno, temp_suh[b]); } } } axHwpCtrl1.MoveToField("pn0");
            for (int i = 0; i < suh_list.Count; i++) {
                string pageno = "pn" + i.ToString(); int tempi = i + 1; string temp_s = ssubj + "-" + tempi.ToString(); if (i != 0) { axHwpCtrl1.SetCurFieldName(pageno); }
                axHwpCtrl1.PutFieldText(pageno, temp_s); axHwpCtrl1.Run("TableRightCell"); }
        }
        /// <summary>
        /// Builds the short assessment schedule: one row per row key and one column per subject.
        /// get_yid_dbfile_name_by_pjj may supply the template code and caption, and the defaults
        /// below apply only when it leaves pagecode empty.
        /// </summary>
        public void p_suh_plan_short(string syear, string hakgi, string savefilename) {
            Cursor.Current = Cursors.WaitCursor;
            g_siilsu_get.Form1 Fg_siilsu_get = new g_siilsu_get.Form1(1);
            string pagecode, filenamecode, prefilename;
            Graphics g = null;
            if (edit_filename == "") {
                g = panel_progress.CreateGraphics();
            }
            get_yid_dbfile_name_by_pjj(syear, hakgi, true, g, out pagecode, out filenamecode, out prefilename);
            if (pagecode == "") {
                pagecode = "$suhplan";
                filenamecode = "suhplan";
                prefilename = savefilenameonly = "수행평가_일정_간략_" + hakgi + "학기";
                progressBar1.Value = 0;
                panel_progress.Visible = true;
                prefilename = "《 " + prefilename + " 》양식을 작성하고 있습니다."; if (g != null) { g.DrawString(prefilename, this.Font, Brushes.Black, 5f, 8f); }
            }
            List<string> subjlist = new List<string>(14);
            List<string> headers = new List<string>(14);
            // Subjects come from the comma list in orid.ini for this grade, and empty entries are
            // skipped. 창체 is kept in subjlist but held out of headers until rows for it appear.
            foreach (string tmp in inicls.IniControl.getIni(".\\orid.ini", "subjlong", syear).Split(new[] { ',' })) {
                if (tmp != "") { subjlist.Add(tmp); if (tmp != "창체") { headers.Add(tmp); } }
            }
            // A and B are appended so that their positions in subjlist can index suhcounts the
            // same way as the ini subjects.
            subjlist.Add("A"); subjlist.Add("B");
            string prefile = "hdb/" + filenamecode;
            if (!File.Exists(prefile)) {
                File.Copy("hdb2/" + filenamecode, prefile, true);
            }
            List<string> schoolweek_list = new List<string>();
            List<string> allsubj_split = new List<string>();
            List<string> usersubj_list = new List<string>();
            bool aflag = false, bflag = false, cflag = false;
            int[] suhcounts;
            // Each returned row needs at least eight 'も' parts: row key, subject, week, detail,
            // and four pieces that fix_suh_shortnae condenses. Each stored entry is reordered as
            // key, week, marked week plus detail, subject, and short content.
            foreach (string suh in Fg_siilsu_get.suh_plan_aweekt_shot(hakgi, subjlist, out suhcounts)) {
                string[] dt = suh.Split(new[] { 'も' });
                // The converted week is wrapped in ヲ markers. This marked string becomes a token
                // for the fill routine, and the row key with the detail appended is kept separately.
                string dustr1 = "ヲ" + conv_2num(dt[2]) + "ヲ";
                string dustr2 = dustr1 + dt[3];
                schoolweek_list.Add(dustr1);
                allsubj_split.Add(dt[0] + "も" + dt[2] + "も" + dustr2 + "も" + dt[1] + "も" + fix_suh_shortnae(dt[4], dt[5], dt[6], dt[7]));
                // These flags record which extra columns the fetched rows need.
                if (dt[1] == "A") { aflag = true; } else if (dt[1] == "B") { bflag = true; } else if (dt[1] == "창체") { cflag = true; }
                if (!usersubj_list.Contains(dt[0])) { usersubj_list.Add(dt[0]); }
            }
            Fg_siilsu_get.Dispose();
            if (cflag) { headers.Add("창체"); }
            if (aflag) { headers.Add("A"); }
            if (bflag) { headers.Add("B"); }
            List<int> alldunums = new List<int>();
            // The counts follow the header columns, so 창체, A and B come after the ini subjects
            // and only when rows of that kind came back.
            foreach (string hd in headers) { alldunums.Add(suhcounts[subjlist.IndexOf(hd)]); }
            string temphd = "월も주";
            foreach (string temp in headers) { temphd += "も" + temp; }
            List<string> fieldlist = new List<string>();
            // Row keys are sorted with the default string comparer, so the table rows follow key
            // text order.
            fieldlist.Add(temphd); usersubj_list.Sort();
            // For each key, cells start empty in header order, and every entry with that key adds
            // its content to its subject's cell through get_suhnae. An entry whose subject is not
            // a header is dropped. The month and week come from the last matching entry.
            foreach (string instr in usersubj_list) {
                string mstr = ""; string jstr = "";
                List<string> temp = new List<string>(headers.Count);
                foreach (string zzz in headers) { temp.Add(""); }
                foreach (string ttt in allsubj_split) {
                    string[] zz = ttt.Split(new[] { 'も' });
                    if (zz[0] == instr) {
                        int ff = headers.IndexOf(zz[3]);
                        if (ff != -1) { mstr = zz[1]; jstr = zz[2]; temp[ff] = get_suhnae(temp[ff], zz[4]); }
                    }
                }
                string fl = mstr + "も" + jstr;
                foreach (string vv in temp) { fl = fl + "も" + vv; }
                fieldlist.Add(fl);
            }
            List<string> headernames = new List<string>(); List<string> headers_get = new List<string>();
            // The school year comes from inis.ini. When syear is "0", the grade slot reads "교과전담:
            // " and the class value gets no 반 suffix.
            headernames.Add("20○○학년도"); headers_get.Add(inicls.IniControl.getIni(".\\inis.ini", "ayear", "ayear") + "학년도");
            headernames.Add("○학기"); headers_get.Add(hakgi + "학기");
            if (syear == "0") { headernames.Add("○학년"); headers_get.Add("교과전담: "); headernames.Add("○반"); headers_get.Add(inicls.IniControl.getIni(".\\usd.ini", "login", "aban")); }
            else { headernames.Add("○학년"); headers_get.Add(inicls.IniControl.getIni(".\\usd.ini", "login", "ayear") + "학년"); headernames.Add("○반"); headers_get.Add(inicls.IniControl.getIni(".\\usd.ini", "login", "aban") + "반"); }
            headernames.Add("○-○-○"); headers_get.Add(get_suhdan());
            string subj_header = "▣ " + hakgi + "학기 문항수: ";
            for (int i = 0; i < headers.Count; i++) { subj_header += headers[i] + "(" + suhcounts[subjlist.IndexOf(headers[i])].ToString() + "), "; }
            subj_header = subj_header.TrimEnd().TrimEnd(new[] { ',' });
            List<string> tokens = new List<string>();
            List<string> bigos = new List<string>();
            // Every plan entry adds one token and one blank bigo, so there can be more tokens than
            // table rows.
            foreach (string item in schoolweek_list) { tokens.Add(item); bigos.Add(""); }
            List<string> user_suns = new List<string>();
            int user_maxnum = 7;
            if (edit_adjmaxnum != -1) { user_maxnum = edit_adjmaxnum; }
            bool user_adjheight = true;
            if (edit_filename != "") { user_adjheight = edit_adjheight; }
            int alist_count = fieldlist.Count - 1;
            // Value is reset to 0 only when defaults were used, so prepos can be less than the
            // maximum here and proplusvalue then becomes 0.
            progressBar1.Maximum = 10 + alist_count + user_maxnum;
            int prepos = progressBar1.Maximum - progressBar1.Value;
            proplusvalue = prepos / progressBar1.Maximum;
            if (edit_filename != "") { FormSendEvent_max(progressBar1.Maximum); }
            // Uses the schedule variant of the fill routine. It receives the per-column item
            // counts and the grade, and merges month and week cells with the "월^주" and "월"
            // settings.
            make_line_set_field_load_db3m_suh_short(fieldlist, filenamecode, "", headernames, headers_get, user_adjheight, user_maxnum, "월^주", "월", "3", "", null, null, edit_past_clipboard, edit_dell_clipboard, "", true, pagecode, "", tokens, bigos, 0, axHwpCtrl1, prefilename, g, user_suns, true, alldunums, syear);
            if (g != null) { g.Dispose(); }
            if (savefilename != "") { axHwpCtrl1.SaveAs(savefilename); }
            progressBar1.Value = progressBar1.Maximum;
            panel_progress.Visible = false;
            Cursor.Current = Cursors.Default;
        }
    }
}
