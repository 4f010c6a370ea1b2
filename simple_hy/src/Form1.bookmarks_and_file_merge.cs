/*
 * Drives an HWP editing control to build and adjust documents: it copies source files to numbered
 * working copies and opens them, replaces named bookmarks with the contents of files from a
 * folder, runs bulk find-and-replace, removes bookmarks or marked table rows, and merges a list of
 * files into one saved document. Most methods come with overloads that fall back to axHwpCtrl1,
 * and many catch any exception and report failure as false or an empty string. The bookmark
 * methods walk the control's linked list from HeadCtrl through Next and, where an edit changes
 * that list, start the walk again from the head. Apart from the methods that open files
 * themselves, each call works on whatever document is already open in the control it is given.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using HWPCONTROLLib;
using AxHWPCONTROLLib;

namespace dravalio.schoolmaster.simple_hy
{
    public sealed partial class Form1 : Form
    {
        /// <summary>
        /// Fits a table into the page. It counts the table's columns, then grows the rows of one
        /// column step by step for as many as the page allows without changing the page count. Any
        /// exception returns false.
        /// </summary>
        public bool paste_clipboard_adjustwidth(string savefile, string hwpfile, string gfile, AxHwpCtrl axHwpCtrl)
        {
            try
            {
                //주의 : hwpfile의 비우기 페이지나 중간 제목페이지는 사용금지
                Form1 frm_f1 = new Form1();
                List<string> ff = frm_f1.get_fieldlist(hwpfile);
                frm_f1.Dispose();

                if (gfile != "") { set_page_blank_from_file(gfile); }
                set_tablewidth_to_pagewidth_allcell_usingxml(false, "", savefile, true);

                // The clipboard is pasted only after the page and table-width preparation above,
                // so the later measurements act on the pasted table.
                paste_clipboard_top("", axHwpCtrl);

                int i_column = 1;
                // Column count: from cell field "0_0" the caret moves right until
                // GetTableCellAddr(0) reports 0, with each earlier step adding one. If the fourth
                // move is the first to report 0, i_column ends at 4. The loop is capped at 500
                // steps.
                axHwpCtrl.MoveToField("0_0");
                for (int i = 0; i < 500; i++)
                {
                    axHwpCtrl.Run("TableRightCell");
                    if (axHwpCtrl.GetTableCellAddr(0) == 0) { break; }
                    i_column += 1;
                }
                int i_row = 1;
                string old_cell = "";
                // Row count: moves down from "0_0" and stops when the new cell has no field name,
                // when the name repeats (the caret did not move), or when the name starts with
                // "$". The loop is capped at 2000 steps.
                axHwpCtrl.MoveToField("0_0");
                for (int i = 0; i < 2000; i++)
                {
                    axHwpCtrl.Run("TableLowerCell");
                    string cell = axHwpCtrl.GetCurFieldName();
                    if (cell == "" || cell == old_cell) { break; }
                    if (cell[0].ToString() == "$") { break; }    //셀에 요약이 들어가 있으면 순환오류 일으킴
                    old_cell = cell;
                    i_row += 1;
                }

                // The resize loop below uses this fixed value, so each pass visits the fields tt_0
                // through tt_106 whatever the walk above counted.
                i_row = 107;                //A4에 피쳐넣었을 때의 최대갯수

                //줄길이가 넘지 못하는 행, 열  갯수
                string tt = "";
                // tt is empty at this point, so this branch always runs. It takes the first
                // field-list entry that starts with "#$5" and keeps the text after those three
                // characters as the column to resize. For example, an entry "#$52" gives tt "2".
                if (tt == "")
                {
                    string tt2 = "";
                    foreach (string s in ff)
                    {
                        if (s.StartsWith("#$5", StringComparison.Ordinal))
                        {
                            tt2 = s.Substring(3);
                            break;
                        }
                    }
                    tt = tt2;
                }
                // With no such entry the last column is used. Field names are zero-based
                // column_row, as in "0_0", so 4 columns give tt "3".
                if (tt == "")
                {
                    tt = (i_column - 1).ToString();
                }
                // iiii caps the number of outer passes. Each pass tries to grow every cell of
                // column tt once, row by row.
                int iiii = 30;
                if (tt != "")
                {
                    //행수를 쪽수가 변하지 않는 최대값으로...
                    int pagecount = axHwpCtrl.PageCount;
                    List<string> fname = new List<string>();
                    bool done = false;
                    for (int j = 0; j < iiii && !done; j++)
                    {
                        for (int i = 0; i < i_row && !done; i++)
                        {
                            string bname = tt + "_" + i.ToString();
                            // Every cell that is tried is added to fname, including the same cells
                            // again on later passes, so the undo walk below can step back across
                            // passes.
                            fname.Add(bname);
                            axHwpCtrl.MoveToField(bname);
                            axHwpCtrl.Run("TableCellBlockExtendAbs");
                            axHwpCtrl.Run("TableResizeDown");
                            // When a resize adds a page, fname is walked from the newest entry
                            // back, shrinking each cell once, until the page count matches again.
                            // ii is raised before it is tested against 0, so the first match sets
                            // done and ends all loops. For example, if growing tt_11 adds a page
                            // and shrinking tt_11 removes it, only that one step is undone. If no
                            // shrink restores the count, done stays false and the passes go on.
                            if (axHwpCtrl.PageCount != pagecount)
                            {
                                int ii = 0;
                                for (int jj = fname.Count - 1; jj >= 0; jj--)
                                {
                                    axHwpCtrl.MoveToField(fname[jj]);
                                    axHwpCtrl.Run("TableCellBlockExtendAbs");
                                    axHwpCtrl.Run("TableResizeUp");
                                    if (axHwpCtrl.PageCount == pagecount)
                                    {
                                        ii++;
                                        if (ii >= 0) { done = true; break; }
                                    }
                                }
                            }
                        }
                    }
                }
                // ProgressBar throws ArgumentOutOfRangeException when Value would pass Maximum;
                // the catch below then turns that into false even though the table work is already
                // done.
                progressBar1.Value += 1;
                axHwpCtrl.MovePos();
                dell_table_top("", axHwpCtrl);
                progressBar1.Value += 1;
                return true;
            }
            catch
            {
                return false;
            }
        }
        private List<string> get_fieldlist(string hfile)
        {
            axHwpCtrl1.RegisterModule("FilePathCheckDLL", this.modulename);
            axHwpCtrl1.Open(hfile);
            List<string> ll = new List<string>();
            string[] ff = axHwpCtrl1.GetFieldList().Split('\u0002');
            foreach (string f in ff)
            {
                if (f.Length > 3)
                {
                    if (f.Substring(0, 2) == "#$")
                    {
                        foreach (string o in f.Split('&'))
                        {
                            ll.Add(o);
                        }
                    }
                }
            }
            return ll;
        }

        public string open_hfilecopy(string hwpfile)
        {
            return open_hfilecopy(hwpfile, axHwpCtrl1);
        }
        /// <summary>
        /// Only the file name of hwpfile is used: the source is always hdb/&lt;name&gt;, copied to
        /// bin2/&lt;name&gt;&lt;n&gt; for the first n from 0 to 199 with no existing file. The
        /// number follows the extension, so with bin2/a.hwp0 present, "a.hwp" becomes bin2/a.hwp1.
        /// The margins are set on the copy before it is opened, and the copy's path is returned.
        /// Any exception returns "".
        /// </summary>
        public string open_hfilecopy(string hwpfile, AxHwpCtrl axHwpCtrl)
        {
            if (hwpfile == "") { return ""; }
            try
            {
                string s_new = Path.GetFileName(hwpfile);
                string to_dir = "";
                for (int i = 0; i < 200; i++) { to_dir = @"bin2/" + s_new + i.ToString(); if (!File.Exists(to_dir)) { File.Copy(@"hdb/" + s_new, to_dir, true); break; } }
                if (to_dir == "") { return ""; }
                set_page_margine_usersetting(to_dir);
                axHwpCtrl.RegisterModule("FilePathCheckDLL", this.modulename);
                axHwpCtrl.Open(to_dir);
                return to_dir;
            }
            catch
            {
                return "";
            }
        }
        public string open_filecopy(string hwpfile)
        {
            return open_filecopy(hwpfile, "bin2", axHwpCtrl1);
        }
        /// <summary>
        /// Works like open_hfilecopy, except that it copies hwpfile from its own path into todir. A
        /// named todir is created if it is missing; an empty one falls back to bin2, which is not
        /// created here. The same numbering rule applies, and any exception returns "".
        /// </summary>
        public string open_filecopy(string hwpfile, string todir, AxHwpCtrl axHwpCtrl)
        {
            if (hwpfile == "") { return ""; }
            if (todir == "") { todir = "bin2"; } else { if (!Directory.Exists(todir)) { Directory.CreateDirectory(todir); } }
            try
            {
                string s_new = Path.GetFileName(hwpfile);
                string to_dir = "";
                for (int i = 0; i < 200; i++) { to_dir = todir + "/" + s_new + i.ToString(); if (!File.Exists(to_dir)) { File.Copy(hwpfile, to_dir, true); break; } }
                if (to_dir == "") { return ""; }
                set_page_margine_usersetting(to_dir);
                axHwpCtrl.RegisterModule("FilePathCheckDLL", this.modulename);
                axHwpCtrl.Open(to_dir);
                return to_dir;
            }
            catch
            {
                return "";
            }
        }
        public bool insert_file_to_bookmark()
        {
            return insert_file_to_bookmark("", axHwpCtrl1);
        }
        public bool insert_file_to_bookmark(string bdir)
        {
            return insert_file_to_bookmark(bdir, axHwpCtrl1);
        }
        public bool insert_file_to_bookmark(AxHwpCtrl axHwpCtrl)
        {
            return insert_file_to_bookmark("", axHwpCtrl);
        }
        /// <summary>
        /// Uses the hdbbook folder unless bdir is given, and returns false before touching the
        /// document if the folder is missing. Each bookmark whose name is longer than three
        /// characters and starts with "#ba" names a file in that folder by the rest of its name.
        /// For example, "#baq1.hwp" maps to hdbbook/q1.hwp.
        /// </summary>
        public bool insert_file_to_bookmark(string bdir, AxHwpCtrl axHwpCtrl)
        {
            string dirr = "hdbbook";
            if (bdir != "") { dirr = bdir; }
            if (!Directory.Exists(dirr)) { return false; }
            dirr += "/";

            bool call_from = false;
            while (true)
            {
                try
                {
                    // After a file is inserted the walk starts again from HeadCtrl, because the
                    // insertion changes the list of controls. Bookmarks that arrive with inserted
                    // files are handled the same way. The loop ends after a full walk with no
                    // insertion.
                    call_from = false;
                    for (DHwpCtrlCode ctrl = (DHwpCtrlCode)axHwpCtrl.HeadCtrl; ctrl != null; ctrl = (DHwpCtrlCode)ctrl.Next)
                    {
                        if (ctrl.ctrlid == "bokm")
                        {
                            DHwpParameterSet pbookmark = (DHwpParameterSet)ctrl.Properties;
                            if (pbookmark.ItemExist("CtrlData"))
                            {
                                string name = (string)((DHwpParameterSet)pbookmark.Item("CtrlData")).Item("Name");
                                if (name.Length > 3)
                                {
                                    if (name.Substring(0, 3) == "#ba")
                                    {
                                        // The caret is set to the bookmark's anchor before the
                                        // bookmark is deleted, so Insert puts the file where the
                                        // bookmark stood. The bookmark is deleted even when its
                                        // file does not exist.
                                        pbookmark = (DHwpParameterSet)ctrl.GetAnchorPos(0);
                                        axHwpCtrl.SetPosBySet(pbookmark);
                                        axHwpCtrl.DeleteCtrl(ctrl);
                                        string new_filename = dirr + name.Substring(3);
                                        if (File.Exists(new_filename))
                                        {
                                            axHwpCtrl.Insert(new_filename);
                                            call_from = true;
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    if (call_from) { continue; }
                    return true;
                }
                catch
                {
                    return false;
                }
            }
        }
        /// <summary>
        /// Replaces only the first bookmark whose name equals bmarkname, inserting dirr plus
        /// filename without checking that the file exists. It also returns true when no bookmark
        /// matches.
        /// </summary>
        public bool insert_file_to_bookmark(string bmarkname, string filename, string bdir, AxHwpCtrl axHwpCtrl)
        {
            string dirr = "hdbbook";
            if (bdir != "") { dirr = bdir; }
            if (!Directory.Exists(dirr)) { return false; }
            dirr += "/";
            try
            {
                for (DHwpCtrlCode ctrl = (DHwpCtrlCode)axHwpCtrl.HeadCtrl; ctrl != null; ctrl = (DHwpCtrlCode)ctrl.Next)
                {
                    if (ctrl.ctrlid == "bokm")
                    {
                        DHwpParameterSet pbookmark = (DHwpParameterSet)ctrl.Properties;
                        if (pbookmark.ItemExist("CtrlData"))
                        {
                            string name = (string)((DHwpParameterSet)pbookmark.Item("CtrlData")).Item("Name");
                            if (name == bmarkname)
                            {
                                pbookmark = (DHwpParameterSet)ctrl.GetAnchorPos(0);
                                axHwpCtrl.SetPosBySet(pbookmark);
                                axHwpCtrl.DeleteCtrl(ctrl);
                                axHwpCtrl.Insert(dirr + filename);
                                break;
                            }
                        }
                    }
                }
                return true;
            }
            catch
            {
                return false;
            }
        }
        public bool replaceall_string(List<string> st_old, List<string> st_new)
        {
            return replaceall_string(st_old, st_new, axHwpCtrl1);
        }
        /// <summary>
        /// One AllReplace action and one parameter set are reused for every pair. Pairs run in list
        /// order, so later pairs see the text left by earlier ones. The lists are not checked here:
        /// a shorter st_new makes the List indexer throw ArgumentOutOfRangeException, which is not
        /// caught. Otherwise the result is always true.
        /// </summary>
        public bool replaceall_string(List<string> st_old, List<string> st_new, AxHwpCtrl axHwpCtrl)
        {
            HWPCONTROLLib.DHwpAction act_ar1 = (HWPCONTROLLib.DHwpAction)axHwpCtrl.CreateAction("AllReplace");
            HWPCONTROLLib.DHwpParameterSet p_ar1 = (HWPCONTROLLib.DHwpParameterSet)act_ar1.CreateSet();
            for (int i = 0; i < st_old.Count; i++)
            {
                p_ar1.SetItem("FindString", st_old[i]);
                p_ar1.SetItem("ReplaceString", st_new[i]);
                p_ar1.SetItem("Direction", 2);
                p_ar1.SetItem("IgnoreMessage", 1);
                act_ar1.Execute(p_ar1);
            }
            return true;
        }
        /// <summary>
        /// Deletes bookmarks named exactly del_bookmark, running DeleteBack after each deletion.
        /// With dellall the walk restarts from HeadCtrl after every deletion until a full walk
        /// finds none; without it, the method stops after the first. It returns true even when
        /// nothing matched.
        /// </summary>
        public bool delete_bookmark(string del_bookmark, bool dellall, AxHwpCtrl axHwpCtrl)
        {
            bool call_from = false;
            while (true)
            {
                try
                {
                    call_from = false;
                    for (DHwpCtrlCode ctrl = (DHwpCtrlCode)axHwpCtrl.HeadCtrl; ctrl != null; ctrl = (DHwpCtrlCode)ctrl.Next)
                    {
                        if (ctrl.ctrlid == "bokm")
                        {
                            DHwpParameterSet pbookmark = (DHwpParameterSet)ctrl.Properties;
                            if (pbookmark.ItemExist("CtrlData"))
                            {
                                string name = (string)((DHwpParameterSet)pbookmark.Item("CtrlData")).Item("Name");

                                if (name == del_bookmark)
                                {
                                    axHwpCtrl.DeleteCtrl(ctrl);
                                    axHwpCtrl.Run("DeleteBack");

                                    if (!dellall) { break; }
                                    call_from = true;
                                    break;
                                }
                            }
                        }
                    }
                    if (call_from) { continue; }
                    return true;
                }
                catch
                {
                    return false;
                }
            }
        }
        /// <summary>
        /// Pads with leading zeros to four characters: "" gives "0000" and "7" gives "0007".
        /// Strings of four or more characters come back unchanged.
        /// </summary>
        private string conv_4num(string aa)
        {
            int asize = aa.Length;
            if (aa == "") { return "0000"; }
            if (asize == 1) { return "000"+aa; }
            if (asize == 2) { return "00" + aa; }
            if (asize == 3) { return "0" + aa; }
            return aa;
        }
        /// <summary>
        /// Needs a table with field "0_0", otherwise returns false. The CellBorder defaults read
        /// here supply the top border type and width that are applied again to the first row at the
        /// end. jj "1" deletes the row holding "##0", jj "2" the row holding "##1", and any other
        /// value deletes both.
        /// </summary>
        private bool dell_headsell_old(string jj, AxHwpCtrl axHwpCtrl)
        {
            try
            {
                if (!axHwpCtrl.FieldExist("0_0")) { return false; } //A안에는 필드가 없는 이상한 형식
                string pp = "##0";
                string st = "##1";
                string ii = "1";
                string jjjj = "1";
                axHwpCtrl.MoveToField("0_0");
                axHwpCtrl.MovePos(102, "", "");

                HWPCONTROLLib.DHwpAction act = (HWPCONTROLLib.DHwpAction)axHwpCtrl.CreateAction("CellBorder");
                HWPCONTROLLib.DHwpParameterSet p = (HWPCONTROLLib.DHwpParameterSet)act.CreateSet();
                act.GetDefault(p);
                ii = p.Item("BorderTypeTop").ToString();
                jjjj = p.Item("BorderWidthTop").ToString();
                act.Execute(p);

                if (jj == "1")
                {
                    if (axHwpCtrl.FieldExist(pp))
                    {
                        axHwpCtrl.MoveToField(pp);
                        axHwpCtrl.Run("TableDeleteRow");
                    }
                    // If the other marker row is still there, the method returns early and the
                    // saved border is not applied again.
                    if (axHwpCtrl.FieldExist(st))
                    {
                        return true;
                    }
                }
                else if (jj == "2")
                {
                    if (axHwpCtrl.FieldExist(st))
                    {
                        axHwpCtrl.MoveToField(st);
                        axHwpCtrl.Run("TableDeleteRow");
                    }
                    if (axHwpCtrl.FieldExist(pp))
                    {
                        return true;
                    }
                }
                else
                {
                    if (axHwpCtrl.FieldExist(pp))
                    {
                        axHwpCtrl.MoveToField(pp);
                        axHwpCtrl.Run("TableDeleteRow");
                    }
                    if (axHwpCtrl.FieldExist(st))
                    {
                        axHwpCtrl.MoveToField(st);
                        axHwpCtrl.Run("TableDeleteRow");
                    }
                }
                // The first row is selected again and gets the saved top border type. The saved
                // top width is also applied to its left and right sides. A parse failure is caught
                // and returns false.
                axHwpCtrl.MoveToField("0_0");
                axHwpCtrl.MovePos(102, "", "");
                axHwpCtrl.Run("TableCellBlockRow");
                p.SetItem("BorderTypeTop", Int32.Parse(ii));
                p.SetItem("BorderWidthTop", Int32.Parse(jjjj));
                p.SetItem("BorderWidthLeft", Int32.Parse(jjjj));
                p.SetItem("BorderWidthRight", Int32.Parse(jjjj));
                act.Execute(p);
                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// Inserts a bookmark named bname at the caret through the Bookmark action, with Type and
        /// Command both set to 0.
        /// </summary>
        private void set_bookmark(string bname, AxHwpCtrl axHwpCtrl)
        {
            HWPCONTROLLib.DHwpAction actBook = (HWPCONTROLLib.DHwpAction)axHwpCtrl.CreateAction("Bookmark");
            HWPCONTROLLib.DHwpParameterSet pSetBook =
                (HWPCONTROLLib.DHwpParameterSet)actBook.CreateSet();
            pSetBook.SetItem("Type", 0);
            pSetBook.SetItem("Name", bname);
            pSetBook.SetItem("Command", 0);
            actBook.Execute(pSetBook);
        }
        private void replace_string(List<string> olds, List<string> news)
        {
            replace_string(olds, news, axHwpCtrl1);
        }
        /// <summary>
        /// Null lists, empty lists or lists of unequal length return without changing anything.
        /// Otherwise each pair is replaced in order, as in replaceall_string.
        /// </summary>
        private void replace_string(List<string> olds, List<string> news, AxHwpCtrl axHwpCtrl)
        {
            if (olds == null || news == null) { return; }
            if (olds.Count == 0 || news.Count == 0) { return; }
            if (olds.Count != news.Count) { return; }
            HWPCONTROLLib.DHwpAction act_ar1 =
            (HWPCONTROLLib.DHwpAction)axHwpCtrl.CreateAction("AllReplace");
            HWPCONTROLLib.DHwpParameterSet p_ar1 =
                (HWPCONTROLLib.DHwpParameterSet)act_ar1.CreateSet();
            for (int i = 0; i < olds.Count; i++)
            {
                p_ar1.SetItem("FindString", olds[i]);
                p_ar1.SetItem("ReplaceString", news[i]);
                p_ar1.SetItem("Direction", 2);
                p_ar1.SetItem("IgnoreMessage", 1);
                act_ar1.Execute(p_ar1);
            }
        }
        public bool hapchigi_hfile(string dirr_hfile, string save_filename, string format, bool breakpage, bool breakpage_last, bool gotoppage)
        {
            List<string> ll_file = new List<string>(Directory.GetFiles(dirr_hfile, "*.*", SearchOption.TopDirectoryOnly));
            ll_file.Sort();
            return hapchigi_hfile(ll_file, save_filename, format, breakpage, breakpage_last, gotoppage, axHwpCtrl1);
        }
        /// <summary>
        /// Collects every file in the folder's top level, whatever its extension, and sorts the
        /// full paths with the default culture-aware string order. That order is the merge order,
        /// so "10.hwp" comes before "2.hwp".
        /// </summary>
        public bool hapchigi_hfile(string dirr_hfile, string save_filename, string format, bool breakpage, bool breakpage_last, bool gotoppage, AxHwpCtrl axHwpCtrl)
        {
            List<string> ll_file = new List<string>(Directory.GetFiles(dirr_hfile, "*.*", SearchOption.TopDirectoryOnly));
            ll_file.Sort();
            return hapchigi_hfile(ll_file, save_filename, format, breakpage, breakpage_last, gotoppage, axHwpCtrl);
        }
        public bool hapchigi_hfile(List<string> hfile, string save_filename, string format, bool breakpage, bool breakpage_last, bool gotoppage)
        {
            return hapchigi_hfile(hfile, save_filename, format, breakpage, breakpage_last, gotoppage, axHwpCtrl1);
        }
        /// <summary>
        /// A null or empty list returns false. A single file is copied over save_filename, or just
        /// opened if no name is given. Otherwise the existing save target is deleted, the first
        /// file is opened, and each later file is inserted after the caret is moved with
        /// MovePos(3).
        /// </summary>
        public bool hapchigi_hfile(List<string> hfile, string save_filename, string format, bool breakpage, bool breakpage_last, bool gotoppage, AxHwpCtrl axHwpCtrl)
        {
            try
            {
                if (hfile == null || hfile.Count == 0) { return false; }
                if (hfile.Count == 1 && save_filename != "") { File.Copy(hfile[0], save_filename, true); return true; }
                if (hfile.Count == 1 && save_filename == "") { axHwpCtrl.RegisterModule("FilePathCheckDLL", this.modulename); axHwpCtrl.Open(hfile[0]); return true; }
                if (save_filename != "" && File.Exists(save_filename)) { File.Delete(save_filename); }

                axHwpCtrl.RegisterModule("FilePathCheckDLL", modulename);
                axHwpCtrl.Open(hfile[0]);
                axHwpCtrl.MovePos(3, "", "");
                if (breakpage) { axHwpCtrl.Run("BreakPage"); }
                for (int i = 1; i < hfile.Count; i++)
                {
                    // Without page breaks, the positions reached by MovePos(3) and MovePos(22) are
                    // compared. When they differ, a line break is typed at the MovePos(3) position
                    // before the next file is inserted.
                    if (!breakpage)
                    {
                        axHwpCtrl.MovePos(3, "", "");
                        DHwpParameterSet p2 = (DHwpParameterSet)axHwpCtrl.GetPosBySet();
                        // Each position is turned into a "List-Para-Pos" string so that two
                        // positions can be compared as text.
                        string s1 = p2.Item("List")?.ToString() + "-" + p2.Item("Para")?.ToString() + "-" + p2.Item("Pos")?.ToString();
                        axHwpCtrl.MovePos(22, "", "");
                        p2 = (DHwpParameterSet)axHwpCtrl.GetPosBySet();
                        string s2 = p2.Item("List")?.ToString() + "-" + p2.Item("Para")?.ToString() + "-" + p2.Item("Pos")?.ToString();
                        if (s1 != s2)
                        {
                            axHwpCtrl.MovePos(3, "", "");
                            HWPCONTROLLib.DHwpAction act_it; HWPCONTROLLib.DHwpParameterSet p_it;
                            act_it = (HWPCONTROLLib.DHwpAction)axHwpCtrl.CreateAction("InsertText");
                            p_it = (HWPCONTROLLib.DHwpParameterSet)act_it.CreateSet();
                            act_it.GetDefault(p_it);
                            p_it.SetItem("Text", "\r\n");
                            act_it.Execute(p_it);
                        }
                    }
                    axHwpCtrl.Insert(hfile[i]);
                    axHwpCtrl.MovePos(3, "", "");
                    // A break is already placed after the first file. For example, with three
                    // files and breakpage_last false, there are breaks after the first and second
                    // files only.
                    if (breakpage)
                    {
                        if (breakpage_last || i < hfile.Count - 1)
                        {
                            axHwpCtrl.Run("BreakPage");
                        }
                    }
                }
                if (gotoppage) { axHwpCtrl.MovePos(2, "", ""); }
                if (save_filename != "")
                {
                    // Only "hwp", "HWP" and "" use the plain SaveAs. Any other value, including
                    // "Hwp", is passed as the format along with "setcurdir:false".
                    if (format == "hwp" || format == "HWP" || format == "") { axHwpCtrl.SaveAs(save_filename); }
                    else { axHwpCtrl.SaveAs(save_filename, format, ("setcurdir:false")); }
                }
                return true;
            }
            catch
            {
                return false;
            }
        }
        public bool set_font_gongtong(string filename, string fontj, string heightj, int color1, int color2, string aligionj)
        {
            List<string> ll = new List<string>();
            ll.Add(filename);
            return set_font_gongtong(ll, fontj, heightj, color1, color2, aligionj, axHwpCtrl1);
        }
        public bool set_font_gongtong(string filename, string fontj, string heightj, int color1, int color2, string aligionj, AxHwpCtrl axHwpCtrl)
        {
            List<string> ll = new List<string>();
            ll.Add(filename);
            return set_font_gongtong(ll, fontj, heightj, color1, color2, aligionj, axHwpCtrl);
        }
        public bool set_font_gongtong(List<string> filename, string fontj, string heightj, int color1, int color2, string aligionj)
        {
            return set_font_gongtong(filename, fontj, heightj, color1, color2, aligionj, axHwpCtrl1);
        }
        /// <summary>
        /// Every set_font_gongtong overload ends here: a single file is wrapped in a list, the
        /// control falls back to axHwpCtrl1, and the call is passed on with an added true argument.
        /// </summary>
        public bool set_font_gongtong(List<string> filename, string fontj, string heightj, int color1, int color2, string aligionj, AxHwpCtrl axHwpCtrl)
        {
            return set_font_gongtong(filename, fontj, heightj, color1, color2, aligionj, true, axHwpCtrl);
        }
    }
}
