/*
 * Builds two Hwp table documents: a list of monthly events with a per-subject period summary, and
 * a per-class count of students by sex and by remark category. Both public routines collect rows
 * as strings whose fields are separated by 'も', with the first row holding the header. They copy a
 * template from hdb2 into hdb if it is missing and pair placeholder texts with replacement texts.
 * Each then hands everything to a generic table filler that opens the template in the shared
 * axHwpCtrl1 control. The filler writes the rows, merges repeated cells, draws lines, adds
 * formulas, resizes rows and optionally saves. Progress is reported through the shared progress
 * bar and proplusvalue.
 */
namespace dravalio.schoolmaster.simple_hy {
    using g_siilsu_get;
    using hmake_hamsu;
    using HWPCONTROLLib;
    using inicls;
    using kju_zip_class;
    using kjuclass;
    using smhamsu;
    using System;
    using System.Collections.Generic;
    using System.Data.OleDb;
    using System.Drawing;
    using System.IO;
    using System.Linq;
    using System.Runtime.InteropServices;
    using System.Windows;
    using System.Windows.Forms;
    using web_hamsu;

    public sealed partial class Form1 : Form {
        /// <summary>
        /// Gathers the events for a grade and term, formats them as seven-column rows, and builds
        /// the subject summary text. It fills the template through makedb_hangsa4, then saves to
        /// savefilename when that is not empty.
        /// </summary>
        public void p_hangsa4(string syear, int hakgi, string savefilename) {
            Cursor.Current = Cursors.WaitCursor;
            // In admin test mode the grade is forced to "3", whatever the caller passed.
            if (this.isadmin && this.istestmode)
                syear = "3";
            Graphics gg = null;
            // A progress drawing surface is created only when no edit file is set; it is disposed
            // after the table is built.
            if (edit_filename == "")
                gg = panel_progress.CreateGraphics();
            string hmfile, yid,title;
            // Resolves the template file name, an id and a title; if either the file name or the
            // id comes back empty, nothing is built.
            get_yid_dbfile_name_by_pjj(syear, hakgi.ToString(), true, gg, out yid, out hmfile, out title);
            if (hmfile == "" || yid == "")
                return;

            List<string> dbarr = new List<string>();
            // Header row: its names are what the template's header field and the merge list
            // "월^날짜^행사명" are matched against.
            dbarr.Add("월も날짜も행사명も교시も과목も학습주제も비고");

            // The same ini flag also decides which database path the connection string below uses.
            if (inicls.IniControl.getIni(".\\printhml.ini", "printform", "monh1") == "1") {
                apply_month_hangsa();
            }
            
            g_siilsu_get.Form1 f = new g_siilsu_get.Form1(1);

            // Relative Jet database path; the alternative under bin is chosen by the same monh1
            // flag checked above.
            string constr = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=sm_md.mdb";
            if (inicls.IniControl.getIni(".\\printhml.ini", "printform", "monh1") == "1") {
                constr = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=bin\\\\sm_md.mdb";
            }
            OleDbConnection myConnection = new OleDbConnection(constr);
            myConnection.Open();

            List<string> subj4;
            // Each returned event string is split on 'も' and must have at least nine fields. subj4
            // receives one period count per subject name and is used below for the summary.
            foreach (string str in f.get_hangsa4_info(syear, hakgi, out subj4, myConnection)) {
                string[] str14 = str.Split('も');
                // The columns are reordered into header order: fields 3 and 4, then field 2 with a
                // weekday marker appended, then field 1 through fix_p1, fields 5 and 6, and 7 and
                // 8 joined. The marker makes event names on different weekday characters differ
                // during the merge pass; the second replacement list in makedb_hangsa4 removes it
                // afterwards.
                dbarr.Add(str14[3] + "も" + str14[4] + "も" + str14[2] + this.get_yuil_galho(str14[4]) + "も" + fix_p1(str14[1]) + "も" + str14[5] + "も" + str14[6] + "も" + this.get_string_hap(str14[7], str14[8]));
            }

            // The class text is read before the connection is closed, and the reader form is
            // disposed right after it.
            string bannh = f.get_banh_nae2(syear, myConnection);
            f.Dispose();
            myConnection.Close();

            // Summary line of applied periods per subject; it replaces the "▣통계" placeholder and
            // is also passed to the filler.
            string s6 = "◈과목별 적용시수: ";
            string[] shortsubj45;
            // The subject list comes from orid.ini. "창체" is expanded into six names for grades 1
            // to 4 and into seven names (adding "봉사") for the others.
            if (syear == "1" || syear == "2" || syear == "3" || syear=="4") {
                shortsubj45 = IniControl.getIni(".\\orid.ini", "subjlong", syear).Replace("창체", "자율,동아리,진로,A,B,합계").Split(',');
            } else {
                shortsubj45 = IniControl.getIni(".\\orid.ini", "subjlong", syear).Replace("창체", "자율,동아리,봉사,진로,A,B,합계").Split(',');
            }
            // Names are paired with counts by position, so the summary is filled only when both
            // lists have the same length. Example: names A,B,C with counts 34,0,17 give "A(34),
            // C(17), ".
            if (shortsubj45.Length == subj4.Count) {
                for (int i = 0; i < subj4.Count; i++) {
                    if (subj4[i] != "0") {
                        s6 += shortsubj45[i] + "(" + subj4[i] + "), ";
                    }
                }
            }
            // Strips the trailing ", ". If nothing was appended, the trailing space after the
            // colon is removed as well.
            s6 = s6.TrimEnd().TrimEnd(',');

            if (bannh != "") {
                s6 += "\r\n" + bannh;
            }

            // The working template in hdb is created from hdb2 only once; an existing copy is
            // reused as is.
            string ssgetfile = "hdb/" + hmfile;
            if (!File.Exists(ssgetfile))
                File.Copy("hdb2/" + hmfile, ssgetfile, true);

            // Placeholder and replacement lists are parallel: index i of fstrarr is replaced by
            // index i of fstrarr_new.
            List<string> fstrarr = new List<string>();
            List<string> fstrarr_new = new List<string>();
            fstrarr.Add("20○○학년도");
            fstrarr_new.Add(IniControl.getIni(".\\inis.ini", "ayear", "ayear") + "학년도");

            fstrarr.Add("○학년");
            fstrarr_new.Add(syear + "학년");

            fstrarr.Add("○반");
            fstrarr_new.Add(IniControl.getIni(".\\usd.ini", "login", "aban") + "반");

            fstrarr.Add("○학기");
            string hakgi_label = hakgi.ToString() + "학기";
            // Term 0 turns "○학기" into an empty string.
            if (hakgi == 0) {
                hakgi_label = "";
            }
            fstrarr_new.Add(hakgi_label);

            fstrarr.Add("▣통계");
            fstrarr_new.Add(s6);

            // All seven weekday markers map to empty text; they go to makedb_hangsa4 as the second
            // replacement list, which runs after the table is filled.
            List<string> gstrarr = new List<string>();
            List<string> gstrarr_new = new List<string>();
            foreach (string sti in new string[] { "ロ월", "ロ화", "ロ수", "ロ목", "ロ금", "ロ토", "ロ일" }) {
                gstrarr.Add(sti);
                gstrarr_new.Add("");
            }
            // Number of row-growing passes used when the table height is adjusted; an edit-mode
            // override other than -1 replaces the default of 7.
            int maxpage = 7;

            if (edit_adjmaxnum != -1)
                maxpage = edit_adjmaxnum;

            bool adjheight4 = true;
            if (edit_filename != "")
                adjheight4 = edit_adjheight;

            // Progress maximum is 10 steps plus one per data row plus one per pass. For example,
            // 30 events and 7 passes give 47.
            int dnum = dbarr.Count - 1;
            this.progressBar1.Maximum = 10 + dnum + maxpage;
            int datax4 = this.progressBar1.Maximum - this.progressBar1.Value;

            this.proplusvalue = datax4 / this.progressBar1.Maximum;
            if (edit_filename != "")
                FormSendEvent_max(this.progressBar1.Maximum);

            this.title_oneline = true;
            // The merge columns are 월, 날짜 and 행사명, the thick line goes under 월 groups, and the
            // stretch column index is "4". The local maxpage goes in as downnum while the maxpage
            // argument is 0, so the filler always takes its grow-until-page-count-changes branch.
            this.makedb_hangsa4(dbarr, hmfile,"", fstrarr, fstrarr_new, adjheight4, maxpage, "월^날짜^행사명", "월", "4", "", null, null, this.edit_past_clipboard, this.edit_dell_clipboard, "", false, yid, "", gstrarr, gstrarr_new, 0, this.axHwpCtrl1,s6,title,gg);
            if (gg != null)
                gg.Dispose();

            // The document is saved here because makedb_hangsa4 was given an empty save name and
            // leaves the document open in the control.
            if (savefilename != "") {
                this.axHwpCtrl1.SaveAs(savefilename);
            }

            this.progressBar1.Value = this.progressBar1.Maximum;
            panel_progress.Visible = false;
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Returns "ロ" plus the second-to-last character of the date text; for example, text ending
        /// in "(화)" gives "ロ화". Text shorter than two characters, or null, throws, and the catch
        /// then falls back to "ロ월".
        /// </summary>
        private string get_yuil_galho(string yy) {
            try {
                char li = yy[yy.Length - 2];
                return "ロ" + li;
            } catch {
                return "ロ월";
            }
        }

        /// <summary>
        /// Joins two texts with a line break, returning just the non-empty one when the other is
        /// empty, and "" when both are.
        /// </summary>
        private string get_string_hap(string n1, string n2) {
            if (n1 == "" && n2 != "")
                return n2;
            if (n1 != "" && n2 == "")
                return n1;
            if (n1 == "" && n2 == "")
                return "";
            return n1 + "\r\n" + n2;
        }

        /// <summary>
        /// Fills the first table of a template from dbarr, whose row 0 is the header and whose
        /// other rows are data split on 'も'. Data cells get field names of the form column_row,
        /// such as "2_5". Template fields starting with "#$" carry settings: #$4 sets column order,
        /// #$5 the stretch column, #$6 merge columns, #$7 the thick-line column, and #$8 formulas.
        /// Returns false on empty input, on a missing file path or on any exception.
        /// </summary>
        public bool makedb_hangsa4(List<string> dbarr, string hwpfile, string open_file, List<string> st_old, List<string> st_new, bool adjust_height, int downnum, string hap_colume, string thickline, string adjcolnumidx, string savefilename, List<string> insertfile_inbookmark, List<string> dellbookmark, bool past_clipboard, bool delet_pasted, string adjust_paperblank, bool adjust_tablewidth, string jgiho, string bookmarkfiledir, List<string> st_old2, List<string> st_new2, int maxpage, AxHWPCONTROLLib.AxHwpCtrl axHwpCtrl,string bigoo,string yname,Graphics g) {
            try {
                if (dbarr == null || dbarr.Count == 0)
                    return false;
                // p_num counts data rows only; for example, a header plus 12 events gives 12.
                int p_num = dbarr.Count - 1;
                int t_num = dbarr[0].Split('も').Length;

                string filepath = "";
                // When pre_openfile is set, the document already in the control is used and
                // nothing is opened.
                if (this.pre_openfile == false) {
                    if (this.testfile != "") {
                        filepath = this.testfile;
                        axHwpCtrl.RegisterModule("FilePathCheckDLL", this.modulename);
                        axHwpCtrl.Open(filepath);
                    } else {
                        if (open_file == "") {
                            if (edit_filename == "") {
                                // A bare file name is resolved against hdb/, while a name with a
                                // directory is copied as given.
                                string opf = Path.GetFileName(hwpfile);
                                string opdir = "";
                                if (opf == hwpfile) {
                                    opdir = "hdb/";
                                }

                                string hangeulfile = "bin2/";
                                // Copies the template to the first unused name in bin2 formed by
                                // appending 0 to 199, such as "name.hwp0" and then "name.hwp1". If
                                // all 200 names exist, filepath keeps the last candidate and that
                                // existing file is used without copying.
                                for (int i = 0; i < 200; i++) {
                                    filepath = hangeulfile + opf + i.ToString();
                                    if (!File.Exists(filepath)) {
                                        File.Copy(opdir + hwpfile, filepath, true);

                                        break;
                                    }
                                }

                                //페이지설정- 여백지식 사용
                                this.set_page_margine_usersetting(filepath);

                            } else {
                                filepath = edit_filename;
                            }

                            // This check only fails when edit_filename is empty on the edit path.
                            if (filepath == "")
                                return false;

                            // A non-empty adjust_paperblank sends the file through the XML width
                            // routine instead of a plain Open.
                            if (adjust_paperblank != "") {
                                this.set_tablewidth_to_pagewidth_allcell_usingxml(false, filepath, filepath, true);
                            } else {
                                axHwpCtrl.RegisterModule("FilePathCheckDLL", this.modulename);
                                axHwpCtrl.Open(filepath);
                            }
                        } else {
                            filepath = open_file;
                            if (adjust_paperblank != "") {
                                this.set_tablewidth_to_pagewidth_allcell_usingxml(false, "", filepath, true);
                            }
                        }
                    }
                }

                //폰트기본값 적용
                set_printhml_font(true, false, true, false, axHwpCtrl);

                // Placeholder replacement runs before any table work, so text inside the
                // template's table is replaced too; st_new must have at least as many items as
                // st_old.
                if (st_old != null && st_old.Count > 0) {
                    DHwpAction act = axHwpCtrl.CreateAction("AllReplace") as DHwpAction;
                    DHwpParameterSet pset = act.CreateSet() as DHwpParameterSet;
                    for (int i = 0; i < st_old.Count; i++) {
                        pset.SetItem("FindString", st_old[i]);
                        pset.SetItem("ReplaceString", st_new[i]);

                        pset.SetItem("Direction", 2);
                        pset.SetItem("IgnoreMessage", (int)1);

                        act.Execute(pset);
                    }
                }

                axHwpCtrl.MoveToField("$$01");
                axHwpCtrl.Run("TableCellBlock");
                axHwpCtrl.Run("TableResizeDown");
                axHwpCtrl.Run("TableResizeUp");

                axHwpCtrl.MoveToField("$$01");
                List<string> tfieldlist = new List<string>();
                // The field list is separated by character 0x02. Setting fields start with "#$"
                // and may pack several settings joined by '&'; parts shorter than three characters
                // are dropped.
                foreach (string s in axHwpCtrl.GetFieldList().Split((char)0x02)) {
                    if (s.Length > 3 && s.Substring(0, 2) == "#$") {
                        foreach (string s2 in s.Split('&')) {
                            if (s2.Length >= 3) tfieldlist.Add(s2);
                        }
                    }
                }

                this.send_event_progress(1);

                //타이틀셀 지우기
                dell_titelcell(axHwpCtrl);

                if (past_clipboard && System.Windows.Forms.Clipboard.GetText() != "") {
                    paste_clipboard_top("", axHwpCtrl);
                }

                //테이블이 몇개의 셀로 구성돠는지
                int t_num_cell = 1;
                // Counts columns by stepping right from cell 0_0 until GetTableCellAddr(0) returns
                // 0, for at most 500 steps.
                axHwpCtrl.MoveToField("0_0");
                for (int i = 0; i < 500; i++) {
                    axHwpCtrl.Run("TableRightCell");
                    if (axHwpCtrl.GetTableCellAddr(0) == 0)
                        break;
                    t_num_cell += 1;
                }

                // A first entry of "-1" disables file insertion and an empty first entry uses the
                // directory-only overload. Otherwise each entry is "bookmarkレfile", and entries
                // without a 'レ' are skipped.
                if (insertfile_inbookmark != null && (insertfile_inbookmark.Count > 0 && insertfile_inbookmark[0] != "-1")) {
                    if (insertfile_inbookmark[0] == "") {
                        this.insert_file_to_bookmark(bookmarkfiledir, axHwpCtrl);  //잠시 null값일때는 원래대로
                    } else {
                        foreach (string s in insertfile_inbookmark) {
                            string[] entry_parts = s.Split('レ');
                            if (entry_parts.Length > 1) {
                                this.insert_file_to_bookmark(entry_parts[0], entry_parts[1], bookmarkfiledir, axHwpCtrl);
                            }
                        }
                    }
                }

                if (dellbookmark != null && dellbookmark.Count > 0) {
                    foreach (string bookmark in dellbookmark) {
                        if (bookmark != "") {
                            this.delete_bookmark(bookmark, true, axHwpCtrl);
                        }
                    }
                }

                this.send_event_progress(1);

                List<int> newth = new List<int>();
                string strheader = "";
                List<string> newheader = new List<string>();

                // newth maps each table column to a column index in dbarr, or to -1 when a #$4
                // name is missing. Example: #$4 "날짜^월" with header 월,날짜,… gives [1,0].
                List<string> theader = new List<string>(dbarr[0].Split('も'));

                foreach (string s in tfieldlist) {
                    if (s.Substring(0, 3) == "#$4") {
                        strheader = s.Substring(3);
                        break;
                    }
                }

                if (strheader == "") {
                    newheader = theader;
                    for (int i = 0; i < theader.Count; i++) {
                        newth.Add(i);
                    }
                } else {
                    newheader = new List<string>(strheader.Split('^'));
                    for (int i = 0; i < newheader.Count; i++) {
                        int thidx = theader.IndexOf(newheader[i]);
                        newth.Add(thidx);
                    }
                }

                this.send_event_progress(1);

                // Table columns beyond the mapped count are treated like unmapped ones below.
                int mapped_count = newth.Count;
                axHwpCtrl.MoveToField("0_0");
                // Row 0 comes from the template, and so does the row below it, which the first
                // step moves into. Further rows are appended, and each new first-column cell is
                // named "0_r".
                for (int colidx = 1; colidx < p_num; colidx++) {
                    string curf2 = "0_" + colidx.ToString();
                    if (colidx == 1) {
                        axHwpCtrl.Run("TableLowerCell");
                    } else {
                        axHwpCtrl.Run("TableAppendRow");
                    }
                    axHwpCtrl.SetCurFieldName(curf2);
                }

                this.send_event_progress(1);

                axHwpCtrl.MoveToField("0_0");
                // Rows are filled left to right: each move right names the cell "col_row" before
                // writing, so these names exist for the merge, border and height passes later.
                for (int rowidx = 0; rowidx < p_num; rowidx++) {
                    string curf2 = "0_" + rowidx.ToString();
                    string[] values = dbarr[rowidx + 1].Split('も');

                    axHwpCtrl.MoveToField(curf2);

                    int ix = newth[0];
                    if (ix != -1) {
                        // In the first two rows an empty value clears the cell with DeleteLine
                        // instead of writing text; unmapped columns are cleared the same way in
                        // those rows only.
                        if (rowidx < 2 && values[newth[0]] == "") {
                            axHwpCtrl.MoveToField(curf2);
                            axHwpCtrl.Run("DeleteLine");
                        } else {
                            axHwpCtrl.PutFieldText(curf2, values[ix]);
                        }
                    }
                    for (int ncol = 1; ncol < t_num_cell; ncol++) {
                        curf2 = ncol.ToString() + "_" + rowidx.ToString();
                        axHwpCtrl.Run("TableRightCell");
                        axHwpCtrl.SetCurFieldName(curf2);

                        if (ncol < mapped_count) {
                            ix = newth[ncol];
                            if (ix != -1) {
                                if (rowidx < 2 && values[ix] == "") {
                                    axHwpCtrl.MoveToField(curf2);
                                    axHwpCtrl.Run("DeleteLine");
                                } else
                                    axHwpCtrl.PutFieldText(curf2, values[ix]);
                            } else {
                                if (rowidx < 2) {
                                    axHwpCtrl.PutFieldText(curf2, "");
                                    axHwpCtrl.MoveToField(curf2);
                                    axHwpCtrl.Run("DeleteLine");
                                }
                            }
                        } else {
                            if (rowidx < 2) {
                                axHwpCtrl.PutFieldText(curf2, "");
                                axHwpCtrl.MoveToField(curf2);
                                axHwpCtrl.Run("DeleteLine");
                            }
                        }
                    }
                }

                // With no data rows, row 0 is cleared cell by cell and the template's second row
                // is deleted. With one data row, only the second row is deleted, because the
                // creation loop never used it.
                if (dbarr.Count == 1) {
                    axHwpCtrl.MoveToField("0_0");
                    axHwpCtrl.Run("DeleteLine");
                    for (int colidx = 1; colidx < t_num_cell; colidx++) {
                        axHwpCtrl.Run("TableRightCell");
                        axHwpCtrl.Run("DeleteLine");
                    }
                    axHwpCtrl.MoveToField("0_0");
                    axHwpCtrl.Run("TableLowerCell");
                    axHwpCtrl.Run("TableDeleteRow");
                } else if (dbarr.Count == 2) {
                    axHwpCtrl.MoveToField("0_0");
                    axHwpCtrl.Run("TableLowerCell");
                    axHwpCtrl.Run("TableDeleteRow");
                }

                this.send_event_progress(1);

                axHwpCtrl.MoveToField("0_0");
                axHwpCtrl.Run("TableCellBlock");
                axHwpCtrl.Run("TableCellBlockExtend");
                axHwpCtrl.Run("TableCellBlockExtend");
                axHwpCtrl.Run("TableResizeDown");
                axHwpCtrl.Run("TableResizeUp");
                axHwpCtrl.MoveToField("0_0");

                // An empty merge argument falls back to the template's #$6 field, and "-1" turns
                // merging off; names are resolved against newheader, so indices match the column
                // part of field names.
                string merge_setting = hap_colume;
                if (merge_setting == "" && hap_colume != "-1") {
                    string strcol6Field = "";
                    foreach (string s in tfieldlist) {
                        if (s.Substring(0, 3) == "#$6") {
                            strcol6Field = s.Substring(3);
                            break;
                        }
                    }

                    merge_setting = strcol6Field;
                }

                List<string> intcolindex = new List<string>();
                if (merge_setting != "" && hap_colume != "-1") {
                    string[] strcolarr = merge_setting.Split('^');
                    for (int i = 0; i < strcolarr.Length; i++) {
                        int idx = newheader.IndexOf(strcolarr[i]);
                        if (idx != -1)
                            intcolindex.Add(idx.ToString());
                    }

                    //자울동아리한줄로
                    List<string> runs = new List<string>();
                    string field_name = "";
                    // Collects runs of equal text per merge column as "firstFieldレtextレcount",
                    // keeping only runs longer than one. Example: A,A,B in column 1 gives
                    // "1_0レAレ2". All runs are read before any merge happens.
                    foreach (string s in intcolindex) {
                        int cnt = 0;
                        string oldstr = "";
                        string firstf = "";


                        for (int ri = 0; ri < p_num; ri++) {
                            field_name = s + "_" + ri.ToString();
                            string cell_text = axHwpCtrl.GetFieldText(field_name).ToString();
                            if (ri == 0) {
                                oldstr = cell_text;
                                cnt = 1;
                                firstf = field_name;
                            } else {
                                if (oldstr == cell_text) {
                                    cnt++;
                                } else {
                                    if (cnt > 1) {
                                        runs.Add(firstf + "レ" + oldstr + "レ" + cnt.ToString());
                                    }
                                    oldstr = cell_text;
                                    cnt = 1;
                                    firstf = field_name;
                                }
                            }
                        }
                        if (cnt > 1) {
                            runs.Add(firstf + "レ" + oldstr + "レ" + cnt.ToString());
                        }
                    }
                    // Each run is merged by blocking its first cell and moving down count-1 cells,
                    // and then its text is written back into the merged cell.
                    for (int i = 0; i < runs.Count; i++) {
                        string[] strarr2 = runs[i].Split('レ');
                        axHwpCtrl.MoveToField(strarr2[0]);
                        axHwpCtrl.Run("TableCellBlockExtendAbs");
                        int extra_rows = int.Parse(strarr2[2]) - 1;
                        for (int c = 0; c < extra_rows; c++) {
                            axHwpCtrl.Run("TableLowerCell");
                        }
                        axHwpCtrl.Run("TableMergeCell");
                        axHwpCtrl.PutFieldText(strarr2[0], strarr2[1]);
                    }
                }

                this.send_event_progress(1);

                // The thick-line setting is "column^width". The width defaults to 4 and must parse
                // as an integer when it is given; an empty argument falls back to #$7.
                string thick_setting = thickline;
                if (thickline == "" && thickline != "-1") {
                    string strcol7Field = "";
                    foreach (string s in tfieldlist) {
                        if (s.Substring(0, 3) == "#$7") {
                            strcol7Field = s.Substring(3);
                            break;
                        }
                    }
                    thick_setting = strcol7Field;
                }

                if (thick_setting != "" && thickline != "-1") {
                    string[] thick_parts = thick_setting.Split('^');
                    string fieldname = "";
                    int idx = newheader.IndexOf(thick_parts[0]);
                    if (idx != -1) {
                        fieldname = idx.ToString() + "_";             //대상필드셀
                    }

                    if (fieldname != "") {
                        int thickness = 4;
                        if (thick_parts.Length >= 2)
                            thickness = int.Parse(thick_parts[1]);

                        string denyfield = "";
                        //가장 마지막 열을 가져온다.
                        for (int i = p_num - 1; i >= 0; i--) {
                            string curf = fieldname + i.ToString();
                            if (axHwpCtrl.FieldExist(curf)) {
                                denyfield = curf;
                                break;
                            }
                        }

                        // Every remaining field of the column gets a bottom border on its whole
                        // row; rows whose field no longer exists are skipped by FieldExist.
                        for (int i = 0; i < p_num - 1; i++) {
                            string curf = fieldname + i.ToString();
                            if (axHwpCtrl.FieldExist(curf) && curf != denyfield) {
                                axHwpCtrl.MoveToField(curf);

                                axHwpCtrl.Run("TableCellBlockRow");
                                DHwpAction act = axHwpCtrl.CreateAction("CellBorder") as DHwpAction;
                                DHwpParameterSet pset = act.CreateSet() as DHwpParameterSet;
                                act.GetDefault(pset);
                                pset.SetItem("BorderWidthBottom", thickness);

                                act.Execute(pset);
                            }
                        }
                    }
                }

                this.send_event_progress(1);

                // Formula settings are "#$8" plus a two-digit code followed by '^'-separated cell
                // names. 11 and 12 are horizontal and vertical sums, 21 and 22 are horizontal and
                // vertical averages, and any other code only clears the cells.
                foreach (string s in tfieldlist) {
                    if (s.Length > 5 && s.Substring(0, 3) == "#$8") {
                        string formula_code = s.Substring(0, 5);
                        string[] strarrf = s.Substring(5).Split('^');

                        foreach (string s2 in strarrf) {
                            axHwpCtrl.MoveToField(s2);
                            axHwpCtrl.Run("DeleteLine");

                            if (formula_code == "#$811") {
                                axHwpCtrl.Run("TableFormulaSumHor");
                            } else if (formula_code == "#$812") {
                                axHwpCtrl.Run("TableFormulaSumVer");
                            } else if (formula_code == "#$821") {
                                axHwpCtrl.Run("TableFormulaAvgHor");
                            } else if (formula_code == "#$822") {
                                axHwpCtrl.Run("TableFormulaAvgVer");
                            }
                        }
                    }
                }
                this.send_event_progress(1);

                // Second replacement round after filling, so it can strip markers that were
                // written into cells, such as the weekday markers.
                if (st_old2 != null && st_old2.Count > 0) {
                    DHwpAction act = axHwpCtrl.CreateAction("AllReplace") as DHwpAction;
                    DHwpParameterSet pset = act.CreateSet() as DHwpParameterSet;
                    for (int i = 0; i < st_old2.Count; i++) {
                        pset.SetItem("FindString", st_old2[i]);
                        pset.SetItem("ReplaceString", st_new2[i]);

                        pset.SetItem("Direction", 2);
                        pset.SetItem("IgnoreMessage", (int)1);

                        act.Execute(pset);
                    }
                }

                if (adjust_height) {
                    string stretch_col = adjcolnumidx;
                    // The stretch column is chosen in order: the argument, then #$5, then the
                    // first column that is not merged.
                    if (stretch_col == "") {
                        string strcol5Field = "";
                        foreach (string s in tfieldlist) {
                            if (s.Substring(0, 3) == "#$5") {
                                strcol5Field = s.Substring(3);
                                break;
                            }
                        }
                        stretch_col = strcol5Field;
                        if (stretch_col == "") {
                            for (int i = 0; i < t_num_cell; i++) {
                                if (!intcolindex.Contains(i.ToString())) {
                                    stretch_col = i.ToString();
                                    break;
                                }
                            }
                        }
                    }

                    if (stretch_col != "") {
                        // The page count before resizing is the limit. When it is within maxpage,
                        // or maxpage is 0, cells are grown; otherwise they are shrunk.
                        int start_pages = axHwpCtrl.PageCount;
                        if (start_pages <= maxpage || maxpage == 0) {
                            List<string> clist = new List<string>();
                            for (int i = 0; i < downnum; i++) {
                                for (int j = 0; j < p_num; j++) {
                                    string curf = stretch_col + "_" + j.ToString();
                                    clist.Add(curf);

                                    axHwpCtrl.MoveToField(curf);
                                    axHwpCtrl.Run("TableCellBlockExtendAbs");
                                    axHwpCtrl.Run("TableResizeDown");
                                    // Once growing adds a page, the grown cells are shrunk again
                                    // in reverse order until the page count is back. clist spans
                                    // all passes, so earlier passes can be undone too.
                                    if (axHwpCtrl.PageCount != start_pages) {
                                        for (int k = clist.Count - 1; k >= 0; k--) {
                                            axHwpCtrl.MoveToField(clist[k]);
                                            axHwpCtrl.Run("TableCellBlockExtendAbs");
                                            axHwpCtrl.Run("TableResizeUp");
                                            if (axHwpCtrl.PageCount == start_pages) {
                                                goto L0;
                                            }
                                        }
                                    }
                                }
                            }
                        } else {
                            // Shrinks the stretch column cell by cell, for up to downnum passes,
                            // until the page count equals maxpage exactly.
                            for (int i = 0; i < downnum; i++) {
                                for (int j = 0; j < p_num; j++) {
                                    string curf = stretch_col + "_" + j.ToString();
                                    axHwpCtrl.MoveToField(curf);
                                    axHwpCtrl.Run("TableCellBlockExtendAbs");
                                    axHwpCtrl.Run("TableResizeUp");
                                    if (axHwpCtrl.PageCount == maxpage) {
                                        goto L0;
                                    }
                                }
                            }
                        }
                    }
                }
            // Reached after resizing, from either early exit or by falling through; g is disposed
            // here even though the caller may dispose it again.
            L0:

                if (g != null)
                    g.Dispose();

                this.send_event_progress(1);

                axHwpCtrl.MovePos();
                if (delet_pasted)
                    this.dell_table_top("", axHwpCtrl);

                // Clears the names of the first-column cells except "0_0", so later lookups of
                // "0_r" no longer find these cells.
                for (int i = 1; i < p_num; i++) {
                    axHwpCtrl.RenameField("0_" + i.ToString(), "");
                }

                // A non-empty jgiho renames cell 0_0 and sets a bookmark of the same name there.
                if (jgiho != "") {
                    axHwpCtrl.MoveToField("0_0");
                    axHwpCtrl.SetCurFieldName(jgiho);
                    this.set_bookmark(jgiho, axHwpCtrl);
                }

                // "pathレformat" saves with an explicit format; a plain path uses SaveAs. Either
                // way the control is cleared afterwards.
                if (savefilename != "") {
                    string[] save_parts = savefilename.Split('レ');
                    if (save_parts.Length == 1) {
                        // 다른이름으로 저장
                        axHwpCtrl.SaveAs(savefilename);
                    } else {
                        axHwpCtrl.SaveAs(save_parts[0], save_parts[1], "setcurdir:false");
                    }
                    axHwpCtrl.Clear(1);
                }

                this.send_event_progress(1);

                return true;
            } catch {
                return false;
            }
        }

        /// <summary>
        /// Builds six 'も'-terminated cells for 1 to 6, marking with "○" those listed in the comma
        /// list. Example: "1,3" gives "○もも○ももも".
        /// </summary>
        private string get_yearoo(string yearr) {
            List<string> yearrow = new List<string>(yearr.Split(','));
            string returnstr = "";
            for (int i = 1; i < 7; i++) {
                if (yearrow.Contains(i.ToString()))
                    returnstr += "○も";
                else
                    returnstr += "も";
            }

            return returnstr;
        }

        /// <summary>
        /// Counts students per class in the ban table of gipil.mdb by sex and by remark text, and
        /// fills the template with one row per class. Totals go into placeholders for the current
        /// and the next year.
        /// </summary>
        public void p_banp_tonggae(string savefilename) {
            Cursor.Current = Cursors.WaitCursor;
            // This ini value is passed as the year to the file lookup and is later parsed as the
            // grade number.
            string ayear = inicls.IniControl.getIni(".\\usd.ini", "login", "ayear");
            Graphics g = null;
            if (edit_filename == "")
                g = panel_progress.CreateGraphics();
            get_yid_dbfile_name_by_pjj(ayear,"", true,g ,out string yid,out string dbfile, out string title);
            if (yid == "" || dbfile == "")
                return;
            if (edit_filename != "")
                FormSendEvent_max(this.progressBar1.Maximum);
            List<string> strarr = new List<string>();
            strarr.Add("진급반も남も여も계も기초も생활も학습も결손も특수も기타");
            string[] scols = new string[] { "기초수급", "생활지도", "학습부진", "결손가정", "특수반" };

            List<string> jinba2 = new List<string>();
            List<string> n = new List<string>();
            List<string> p = new List<string>();
            List<string> sum1 = new List<string>();

            List<string> a1 = new List<string>();
            List<string> a2 = new List<string>();
            List<string> a3 = new List<string>();
            List<string> a4 = new List<string>();
            List<string> a5 = new List<string>();
            List<string>[] slists = new List<string>[] { a1, a2, a3, a4, a5 };

            List<string> a6 = new List<string>();
            int boys_sum = 0;
            int girls_sum = 0;
            OleDbConnection myConnection = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=gipil.mdb");
            myConnection.Open();

            // Keys are the fix_num_two form of the class value plus 'レ' plus the raw value.
            // Sorting the keys orders the classes by that form, and the raw value after 'レ' is
            // kept once per class.
            List<string> oldbanlist = new List<string>(20);
            OleDbCommand myCommand = new OleDbCommand("Select bpre From ban order by bpre", myConnection);
            OleDbDataReader myExecuteReader = myCommand.ExecuteReader();
            while (myExecuteReader.Read()) {
                string key = fix_num_two(myExecuteReader[0].ToString()) + "レ" + myExecuteReader[0].ToString();
                if (!oldbanlist.Contains(key))
                    oldbanlist.Add(key);
            }
            myExecuteReader.Close();
            oldbanlist.Sort();
            foreach (string entry in oldbanlist) {
                string s = entry.Split('レ')[1];
                if (!jinba2.Contains(s))
                    jinba2.Add(s);
            }

            // Each class gets three list entries (boys, girls, total), one entry per category, and
            // the count of other remarks, so every list stays index-aligned with jinba2.
            for (int i = 0; i < jinba2.Count; i++) {
                string ban = jinba2[i];
                int boys = 0;
                int cnt = 0;
                int both = 0;
                myCommand = new OleDbCommand("Select count(bpri) From ban Where bpre = ? and bsex = '남'", myConnection);
                myCommand.Parameters.AddWithValue("?", ban);
                boys = (int)myCommand.ExecuteScalar();
                boys_sum += boys;
                myCommand = new OleDbCommand("Select count(bpri) From ban Where bpre = ? and bsex = '여'", myConnection);
                myCommand.Parameters.AddWithValue("?", ban);
                cnt = (int)myCommand.ExecuteScalar();
                both = boys + cnt;
                girls_sum += cnt;
                n.Add(boys.ToString());
                p.Add(cnt.ToString());
                sum1.Add(both.ToString());

                // Each category counts rows whose remark contains that word.
                int category_sum = 0;
                for (int c = 0; c < scols.Length; c++) {
                    myCommand = new OleDbCommand("Select count(bpri) From ban Where bpre = ? and bbigo like ?", myConnection);
                    myCommand.Parameters.AddWithValue("?", ban);
                    myCommand.Parameters.AddWithValue("?", "%" + scols[c] + "%");
                    cnt = (int)myCommand.ExecuteScalar();
                    category_sum += cnt;
                    slists[c].Add(cnt.ToString());
                }

                // Other is the number of non-empty remarks minus the five category counts.
                // Example: 5 remarks, of which 3 match categories, gives 2.
                myCommand = new OleDbCommand("Select count(bpri) From ban Where bpre = ? and bbigo <> ''", myConnection);
                myCommand.Parameters.AddWithValue("?", ban);
                cnt = (int)myCommand.ExecuteScalar();
                int other = cnt - category_sum;
                a6.Add(other.ToString());
            }
            myConnection.Close();

            // The ten fields follow the header: class, boys, girls, total, five categories, other.
            for (int i = 0; i < jinba2.Count; i++) {
                strarr.Add(jinba2[i] + "も" + n[i] + "も" + p[i] + "も" + sum1[i] + "も" + a1[i] + "も" + a2[i] + "も" + a3[i] + "も" + a4[i] + "も" + a5[i] + "も" + a6[i]);
            }

            string newfile = "hdb/" + dbfile;
            if (!File.Exists(newfile))
                File.Copy("hdb2/" + dbfile, newfile, true);

            // The remaining progress range is split into ten equal integer steps.
            int remain = this.progressBar1.Maximum - this.progressBar1.Value;
            this.proplusvalue = remain / 10;

            // Both ini values must parse as integers. They fill the placeholders for the current
            // year and grade and for the next year and next grade.
            int yearnum = int.Parse(inicls.IniControl.getIni(".\\usd.ini", "login", "ayear"));
            int yearnum2 = yearnum + 1;
            int yearnum3 = int.Parse(inicls.IniControl.getIni(".\\inis.ini", "ayear", "ayear"));
            int yearnum4 = yearnum3 + 1;

            List<string> fstrarr = new List<string>();
            List<string> fstrarr_new = new List<string>();
            fstrarr.Add("20○○학년도 ○학년");
            fstrarr_new.Add(yearnum3.ToString() + "학년도 " + yearnum.ToString() + "학년");

            fstrarr.Add("2○○○학년도 ○학년");
            fstrarr_new.Add(yearnum4.ToString() + "학년도 " + yearnum2.ToString() + "학년");

            fstrarr.Add("남:○명");
            fstrarr.Add("여:○명");
            fstrarr.Add("총:○명");

            fstrarr_new.Add("남:" + boys_sum.ToString() + "명");
            fstrarr_new.Add("여:" + girls_sum.ToString() + "명");
            int total = boys_sum + girls_sum;
            fstrarr_new.Add("총:" + total.ToString() + "명");

            // Hands the rows and replacements to make_line_set_field_load_db3m with the shared
            // control; the saving below depends on that call leaving the document open.
            this.make_line_set_field_load_db3m(strarr, dbfile, "", fstrarr, fstrarr_new, false, 1,"","","1", "", null, null, false, false, "", false, yid,"",null,null, 1, this.axHwpCtrl1,title,g, null);
            if (g != null)
                g.Dispose();

            if (savefilename != "") {
                axHwpCtrl1.SaveAs(savefilename);
            }

            this.progressBar1.Value = this.progressBar1.Maximum;
            panel_progress.Visible = false;
            Cursor.Current = Cursors.Default;
        }
    }
}
