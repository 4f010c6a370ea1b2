/*
 * Fills a table in an HWP document, driven through the HWP ActiveX control, from rows of
 * 'も'-separated text, then reshapes it with merges, borders, formulas and row heights. The public
 * overloads only fill in defaults and funnel into the last make_line_set_field_load_db3m, which
 * runs in a fixed order: open or copy the file, replace text, read the "#$" directives from field
 * names, count template columns, insert or delete bookmark content, grow the rows and write the
 * values, then merge, draw lines, add formulas and replace text again. After that it stretches or
 * shrinks cells against a page limit, renames fields, and can save and clear the document. The
 * private helpers read page size and margins from printhml.ini, copy margins between files, and
 * work out a scale ratio for tables.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Linq;
using System.IO;
using HWPCONTROLLib;
using System.Collections.Generic;

using dravalio.schoolmaster.inicls;
using dravalio.schoolmaster.kjuclass;
using dravalio.schoolmaster.setting_ban;

namespace dravalio.schoolmaster.simple_hy
{
    public sealed partial class Form1 : Form
    {
        #region public method

        /// <summary>
        /// Takes one bookmark-insert entry and at most one bookmark to delete as plain strings and
        /// forwards them as lists. The insert entry is always added, even when empty, so an empty
        /// string reaches the main method as a list whose first item is "", which selects the
        /// directory-wide insert.
        /// </summary>
        public bool make_line_set_field_load_db3(
            List<string> dbarr,
            string hwpfile,
            string open_file,
            List<string> st_old,
            List<string> st_new,
            bool adjust_height,
            int downnum,
            string hap_colume,
            string thickline,
            string adjcolnumidx,
            string savefilename,
            string insertfile_inbookmark,
            string dellbookmark,
            bool past_clipboard,
            bool delet_pasted,
            string adjust_paperblank,
            bool adjust_tablewidth,
            string jgiho,
            List<string> st_old2,
            List<string> st_new2,
            int maxpage,
             AxHWPCONTROLLib.AxHwpCtrl axHwpCtrl
            )
        {
            List<string> arr1 = new List<string>();
            List<string> arr2 = new List<string>();
            arr1.Add(insertfile_inbookmark);
            // An empty name means nothing to delete, so the delete list stays empty and the main
            // method skips bookmark deletion.
            if (dellbookmark != "")
                arr2.Add(dellbookmark);
            return make_line_set_field_load_db3m(dbarr, hwpfile, open_file, st_old, st_new, adjust_height, downnum, hap_colume,
                thickline, adjcolnumidx, savefilename, arr1, arr2, past_clipboard, delet_pasted,
                adjust_paperblank, adjust_tablewidth, jgiho, st_old2, st_new2, maxpage, axHwpCtrl);
        }

        /// <summary>
        /// Same as the next overload, but uses the form's own axHwpCtrl1 control.
        /// </summary>
        public bool make_line_set_field_load_db3m(
            List<string> dbarr,
            string hwpfile,
            string open_file,
            List<string> st_old,
            List<string> st_new,
            bool adjust_height,
            int downnum,
            string hap_colume,
            string thickline,
            string adjcolnumidx,
            string savefilename,
            List<string> insertfile_inbookmark,
            List<string> dellbookmark,
            bool past_clipboard,
            bool delet_pasted,
            string adjust_paperblank,
            bool adjust_tablewidth,
            string jgiho,
            List<string> st_old2,
            List<string> st_new2,
            int maxpage
            )
        {
            return make_line_set_field_load_db3m(dbarr, hwpfile, open_file, st_old, st_new, adjust_height, downnum, hap_colume,
                thickline, adjcolnumidx, savefilename, insertfile_inbookmark, dellbookmark, past_clipboard, delet_pasted,
                adjust_paperblank, adjust_tablewidth, jgiho, st_old2, st_new2, maxpage, this.axHwpCtrl1);
        }
        /// <summary>
        /// Supplies "hdbbook" as the directory that bookmark insertion reads from.
        /// </summary>
        public bool make_line_set_field_load_db3m(
            List<string> dbarr,
            string hwpfile,
            string open_file,
            List<string> st_old,
            List<string> st_new,
            bool adjust_height,
            int downnum,
            string hap_colume,
            string thickline,
            string adjcolnumidx,
            string savefilename,
            List<string> insertfile_inbookmark,
            List<string> dellbookmark,
            bool past_clipboard,
            bool delet_pasted,
            string adjust_paperblank,
            bool adjust_tablewidth,
            string jgiho,
            List<string> st_old2,
            List<string> st_new2,
            int maxpage,
            AxHWPCONTROLLib.AxHwpCtrl axHwpCtrl
            )
        {
            return make_line_set_field_load_db3m(dbarr, hwpfile, open_file, st_old, st_new, adjust_height, downnum, hap_colume,
                thickline, adjcolnumidx, savefilename, insertfile_inbookmark, dellbookmark, past_clipboard, delet_pasted,
                adjust_paperblank, adjust_tablewidth, jgiho, "hdbbook", st_old2, st_new2, maxpage, axHwpCtrl);
        }
        /// <summary>
        /// Same as the next overload, but uses the form's own axHwpCtrl1 control.
        /// </summary>
        public bool make_line_set_field_load_db3m(
             List<string> dbarr,
            string hwpfile,
            string open_file,
            List<string> st_old,
            List<string> st_new,
            bool adjust_height,
            int downnum,
            string hap_colume,
            string thickline,
            string adjcolnumidx,
            string savefilename,
            List<string> insertfile_inbookmark,
            List<string> dellbookmark,
            bool past_clipboard,
            bool delet_pasted,
            string adjust_paperblank,
            bool adjust_tablewidth,
            string jgiho,
            string bookmarkfiledir,
            List<string> st_old2,
            List<string> st_new2,
            int maxpage
            )
        {
            return make_line_set_field_load_db3m(dbarr, hwpfile, open_file, st_old, st_new, adjust_height, downnum, hap_colume,
                thickline, adjcolnumidx, savefilename, insertfile_inbookmark, dellbookmark, past_clipboard, delet_pasted,
                adjust_paperblank, adjust_tablewidth, jgiho, bookmarkfiledir, st_old2, st_new2, maxpage, this.axHwpCtrl1);
        }
        /// <summary>
        /// Turns off progress dot drawing by passing an empty yname and a null Graphics, and passes
        /// no extra fields to unname.
        /// </summary>
        public bool make_line_set_field_load_db3m(
             List<string> dbarr,
            string hwpfile,
            string open_file,
            List<string> st_old,
            List<string> st_new,
            bool adjust_height,
            int downnum,
            string hap_colume,
            string thickline,
            string adjcolnumidx,
            string savefilename,
            List<string> insertfile_inbookmark,
            List<string> dellbookmark,
            bool past_clipboard,
            bool delet_pasted,
            string adjust_paperblank,
            bool adjust_tablewidth,
            string jgiho,
            string bookmarkfiledir,
            List<string> st_old2,
            List<string> st_new2,
            int maxpage,
            AxHWPCONTROLLib.AxHwpCtrl axHwpCtrl
            )
        {
            return make_line_set_field_load_db3m(dbarr, hwpfile, open_file, st_old, st_new, adjust_height, downnum, hap_colume,
                thickline, adjcolnumidx, savefilename, insertfile_inbookmark, dellbookmark, past_clipboard, delet_pasted,
                adjust_paperblank, adjust_tablewidth, jgiho, bookmarkfiledir, st_old2, st_new2, maxpage,
                axHwpCtrl, "", null, null);
        }
        /// <summary>
        /// Passes a null list of fields to unname.
        /// </summary>
        public bool make_line_set_field_load_db3m(
            List<string> dbarr,
            string hwpfile,
            string open_file,
            List<string> st_old,
            List<string> st_new,
            bool adjust_height,
            int downnum,
            string hap_colume,
            string thickline,
            string adjcolnumidx,
            string savefilename,
            List<string> insertfile_inbookmark,
            List<string> dellbookmark,
            bool past_clipboard,
            bool delet_pasted,
            string adjust_paperblank,
            bool adjust_tablewidth,
            string jgiho,
            string bookmarkfiledir,
            List<string> st_old2,
            List<string> st_new2,
            int maxpage,
            AxHWPCONTROLLib.AxHwpCtrl axHwpCtrl,
            string yname,
            Graphics g
            )
        {
            return make_line_set_field_load_db3m(dbarr, hwpfile, open_file, st_old, st_new, adjust_height, downnum, hap_colume,
                thickline, adjcolnumidx, savefilename, insertfile_inbookmark, dellbookmark, past_clipboard, delet_pasted,
                adjust_paperblank, adjust_tablewidth, jgiho, bookmarkfiledir, st_old2, st_new2, maxpage,
                axHwpCtrl, yname, g, null);
        }
        /// <summary>
        /// Passes is_hapsell as true, so the thick-line step also draws a border under the lowest
        /// row whose field still exists.
        /// </summary>
        public bool make_line_set_field_load_db3m(
            List<string> dbarr,
            string hwpfile,
            string open_file,
            List<string> st_old,
            List<string> st_new,
            bool adjust_height,
            int downnum,
            string hap_colume,
            string thickline,
            string adjcolnumidx,
            string savefilename,
            List<string> insertfile_inbookmark,
            List<string> dellbookmark,
            bool past_clipboard,
            bool delet_pasted,
            string adjust_paperblank,
            bool adjust_tablewidth,
            string jgiho,
            string bookmarkfiledir,
            List<string> st_old2,
            List<string> st_new2,
            int maxpage,
            AxHWPCONTROLLib.AxHwpCtrl axHwpCtrl,
            string yname,
            Graphics g,
            List<string> dellfield
            )
        {
            return make_line_set_field_load_db3m(dbarr, hwpfile, open_file, st_old, st_new, adjust_height, downnum, hap_colume,
                thickline, adjcolnumidx, savefilename, insertfile_inbookmark, dellbookmark, past_clipboard, delet_pasted,
                adjust_paperblank, adjust_tablewidth, jgiho, bookmarkfiledir, st_old2, st_new2, maxpage,
                axHwpCtrl, yname, g, dellfield, true);
        }
        /// <summary>
        /// Does the work; returns true when the table is built and any save has run. Any exception,
        /// including a data row with fewer 'も' parts than the column mapping needs or a non-numeric
        /// line width, ends in the outer catch and returns false. dbarr[0] is the header row of
        /// column names and every later entry is one data row, both split on 'も'. The table's first
        /// template column holds a field "0_0", and the template is expected to have at least a
        /// second row below it.
        /// </summary>
        public bool make_line_set_field_load_db3m(
            List<string> dbarr,
            string hwpfile,
            string open_file,
            List<string> st_old,
            List<string> st_new,
            bool adjust_height,
            int downnum,
            string hap_colume,
            string thickline,
            string adjcolnumidx,
            string savefilename,
            List<string> insertfile_inbookmark,
            List<string> dellbookmark,
            bool past_clipboard,
            bool delet_pasted,
            string adjust_paperblank,
            bool adjust_tablewidth,
            string jgiho,
            string bookmarkfiledir,
            List<string> st_old2,
            List<string> st_new2,
            int maxpage,
            AxHWPCONTROLLib.AxHwpCtrl axHwpCtrl,
            string yname,
            Graphics g,
            List<string> dellfield,
            bool is_hapsell
            )
        {
            try
            {
                // With no header row there are no column names to map, so nothing is opened or
                // changed.
                if (dbarr == null || dbarr.Count == 0)
                {
                    return false;
                }
                // This is the number of data rows, since entry 0 is the header. Example: a header
                // plus 3 rows gives 3, and the table ends with rows named 0_0 to 0_2.
                int dbarr_count_1 = dbarr.Count - 1;

                string file_to_open = "";
                List<string> arr_fieldlist;
                int ool_col_count;
                List<int> newcol_mapping_oldcol;
                string s_our_colunme;
                List<string> arr;
                List<string> dmy_arr;
                int s_maxrow;
                string hap_colume2;
                List<string> arr_sum_fld_cols;
                string thickline2 = "";
                int adjheight_new_downcount;


                // When pre_openfile is set, the document already in the control is used as is and
                // no file is opened or copied here.
                if (!pre_openfile)
                {
                    // A non-empty testfile takes priority over every other source and is opened
                    // directly.
                    if (testfile != "")
                    {
                        file_to_open = testfile;
                        axHwpCtrl.RegisterModule("FilePathCheckDLL", this.modulename);
                        axHwpCtrl.Open(file_to_open);
                    }
                    else
                    {
                        if (open_file == "")
                        {
                            if (edit_filename == "")
                            {
                                // A bare file name with no directory part is read from hdb/; a
                                // name that carries a path is used as given.
                                string file_to_make_hwp = Path.GetFileName(hwpfile);
                                string root_path = "";
                                if (file_to_make_hwp == hwpfile)
                                {
                                    root_path = @"hdb/";
                                }
                                string temp_path = @"bin2/";
                                // Copies the template to the first free name in bin2/ by adding 0
                                // to 199 to the name, so the template itself is never edited.
                                // Example: "a.hwp" becomes "bin2/a.hwp0", or "bin2/a.hwp1" if that
                                // one exists.
                                for (int i = 0; i < 200; i++)
                                {
                                    file_to_open = temp_path + file_to_make_hwp + i.ToString();
                                    if (File.Exists(file_to_open) == false)
                                    {
                                        File.Copy(root_path + hwpfile, file_to_open, true);

                                        break;
                                    }
                                }
                                // Applies the margins saved in printhml.ini to the copy before it
                                // is loaded.
                                set_page_margine_usersetting(file_to_open);

                            }
                            else
                            {
                                file_to_open = edit_filename;
                            }

                            if (file_to_open == "")
                                return false;

                            // When adjust_paperblank is set, the XML-based table-width routine is
                            // used in place of the plain Open call below.
                            if (adjust_paperblank != "")
                            {
                                set_tablewidth_to_pagewidth_allcell_usingxml(false, file_to_open, file_to_open, true);
                            }
                            else
                            {
                                axHwpCtrl.RegisterModule("FilePathCheckDLL", this.modulename);
                                axHwpCtrl.Open(file_to_open);
                            }
                        }
                        else
                        {
                            // A caller-supplied open_file is used as it stands. The control is
                            // only asked to touch it here when adjust_paperblank is set.
                            file_to_open = open_file;
                            if (adjust_paperblank != "")
                            {
                                set_tablewidth_to_pagewidth_allcell_usingxml(false, "", file_to_open, true);
                            }
                        }
                    }
                }
                set_printhml_font(true, false, true, false, axHwpCtrl);  //초성 중성 값을 적용

                // st_new is read by the same index as st_old, so it needs at least as many
                // entries. These replacements run before any field is read, so they can change the
                // template text and field contents.
                if (st_old != null && st_old.Count > 0)
                {
                    DHwpAction Act = (DHwpAction)axHwpCtrl.CreateAction("AllReplace");
                    DHwpParameterSet ParameterSetItem = (DHwpParameterSet)Act.CreateSet();
                    for (int i = 0; i < st_old.Count; i++)
                    {
                        ParameterSetItem.SetItem("FindString", st_old[i]);
                        ParameterSetItem.SetItem("ReplaceString", st_new[i]);
                        ParameterSetItem.SetItem("Direction", 2);
                        ParameterSetItem.SetItem("IgnoreMessage", 1);
                        Act.Execute(ParameterSetItem);
                    }
                }

                arr_fieldlist = new List<string>();
                // Field names are separated by character code 2. Only names longer than three
                // characters that start with "#$" hold directives, and one name can hold several
                // joined by '&'. Example: "#$4a^b&#$6c" gives "#$4a^b" and "#$6c". The third
                // character picks the directive: 4 column order, 5 stretch column, 6 merge
                // columns, 7 thick line, 8 formulas.
                foreach (string st in axHwpCtrl.GetFieldList().Split(Convert.ToChar(2)))
                {
                    if (st.Length > 3)
                    {
                        if (st.Substring(0, 2) == "#$")
                        {
                            foreach (string st2 in st.Split('&'))
                            {
                                if (st2.Length >= 3) arr_fieldlist.Add(st2);
                            }
                        }
                    }
                }

                send_event_progress(1);

                dell_titelcell(axHwpCtrl);
                // Pasting runs only when the clipboard holds text, and a failed paste is ignored
                // so the build carries on.
                if (past_clipboard)
                {
                    if (Clipboard.GetText() != "")
                    {
                        try
                        {
                            paste_clipboard_top("", axHwpCtrl);

                        }
                        catch
                        {

                        }
                    }
                }

                // Counts the template's columns by stepping right from "0_0" until the column
                // address read back is 0 again, which means it has wrapped to the first column.
                // The count is capped at 501.
                ool_col_count = 1;
                axHwpCtrl.MoveToField("0_0");
                for (int i = 0; i < 500; i++)
                {
                    axHwpCtrl.Run("TableRightCell");
                    if (axHwpCtrl.GetTableCellAddr(0) == 0)
                        break;
                    ool_col_count++;
                }

                //북마크에 파일넣기
                if (insertfile_inbookmark != null)
                {
                    // An entry list whose first item is "-1" turns bookmark insertion off.
                    if (insertfile_inbookmark.Count > 0 && insertfile_inbookmark[0] != "-1")
                    {
                        // An empty first item inserts from bookmarkfiledir without naming a file.
                        // Otherwise each item holds two parts split on 'レ', and items without that
                        // separator are skipped.
                        if (insertfile_inbookmark[0] == "")
                        {
                            insert_file_to_bookmark(bookmarkfiledir, axHwpCtrl);
                        }
                        else
                        {
                            foreach (string fileinarr in insertfile_inbookmark)
                            {
                                string[] temp_c30 = fileinarr.Split('レ');
                                if (temp_c30.Length > 1)
                                {
                                    insert_file_to_bookmark(temp_c30[0], temp_c30[1], bookmarkfiledir, axHwpCtrl);
                                }
                            }
                        }
                    }
                }

                //지움필드 지우기
                if (dellbookmark != null)
                {
                    if (dellbookmark.Count > 0)
                    {
                        // Empty names are skipped, so a list such as { "" } deletes nothing.
                        foreach (string delbookmarname in dellbookmark)
                        {
                            if (delbookmarname != "")
                                delete_bookmark(delbookmarname, true, axHwpCtrl);

                        }
                    }
                }

                send_event_progress(1);

                newcol_mapping_oldcol = new List<int>();



                s_our_colunme = "";

                arr = new List<string>();
                // The header row gives the position of each column name inside every data row.
                dmy_arr = new List<string>(dbarr[0].Split('も'));

                foreach (string cf in arr_fieldlist)
                {
                    if (cf.Substring(0, 3) == "#$4")
                    {
                        s_our_colunme = cf.Substring(3);
                        break;
                    }
                }

                // newcol_mapping_oldcol[k] is the data position shown in template column k, or -1
                // when the name is not in the header. With no "#$4" directive, column k shows data
                // position k. Example: header "nameもageもclass" and "#$4class^name" give arr
                // [class, name] and mapping [2, 0].
                if (s_our_colunme == "")
                {
                    arr = dmy_arr;
                    for (int i = 0; i < dmy_arr.Count; i++)
                    {
                        newcol_mapping_oldcol.Add(i);
                    }
                }
                else
                {
                    arr = new List<string>(s_our_colunme.Split('^'));
                    for (int i = 0; i < arr.Count; i++)
                    {
                        int j = dmy_arr.IndexOf(arr[i]);
                        newcol_mapping_oldcol.Add(j);
                    }
                }

                send_event_progress(1);

                // This is the number of mapped template columns. Template columns at or past it
                // get no data.
                s_maxrow = newcol_mapping_oldcol.Count;


                // Grows the first column to one row per data row and names each first cell "0_i".
                // Row 1 reuses the template's existing second row, and each later row is appended
                // below it. Example: 3 data rows give "0_0", "0_1" from the template row and "0_2"
                // from one append.
                axHwpCtrl.MoveToField("0_0");
                for (int i = 1; i < dbarr_count_1; i++)
                {
                    string n1 = "0_" + i.ToString();
                    if (i == 1)
                    {
                        axHwpCtrl.Run("TableLowerCell");
                    }
                    else
                    {
                        axHwpCtrl.Run("TableAppendRow");
                    }
                    axHwpCtrl.SetCurFieldName(n1);
                }

                send_event_progress(1);

                axHwpCtrl.MoveToField("0_0");

                // Writes the data row by row, moving right across the columns and naming each cell
                // "j_i" as it goes. This naming is what the merge, thick-line and height steps
                // later look up by field name.
                for (int i = 0; i < dbarr_count_1; i++)
                {
                    string n1 = "0_" + i.ToString();


                    string[] temp2_dbarr = dbarr[i + 1].Split('も');


                    axHwpCtrl.MoveToField(n1);
                    int s_dbnum = newcol_mapping_oldcol[0];
                    if (s_dbnum != -1)
                    {
                        // Only the first two rows come from the template. An empty value there
                        // clears the cell's line instead of writing text, while in appended rows
                        // an empty value is written as is.
                        if ((i < 2) && (temp2_dbarr[newcol_mapping_oldcol[0]] == ""))
                        {
                            axHwpCtrl.MoveToField(n1);
                            axHwpCtrl.Run("DeleteLine");

                        }
                        else
                        {
                            axHwpCtrl.PutFieldText(n1, temp2_dbarr[newcol_mapping_oldcol[0]]);

                        }
                    }


                    for (int j = 1; j < ool_col_count; j++)
                    {
                        n1 = j.ToString() + "_" + i;
                        axHwpCtrl.Run("TableRightCell");
                        axHwpCtrl.SetCurFieldName(n1);
                        // Columns that are unmapped or past the mapping are only cleared in the
                        // two template rows. In appended rows they are left with no text put into
                        // them.
                        if (j < s_maxrow)
                        {
                            s_dbnum = newcol_mapping_oldcol[j];
                            if (s_dbnum != -1)
                            {
                                if ((i < 2) && (temp2_dbarr[s_dbnum] == ""))
                                {
                                    axHwpCtrl.MoveToField(n1);
                                    axHwpCtrl.Run("DeleteLine");

                                }
                                else
                                {
                                    axHwpCtrl.PutFieldText(n1, temp2_dbarr[s_dbnum]);

                                }
                            }
                            else
                            {
                                if (i < 2)
                                {
                                    axHwpCtrl.PutFieldText(n1, "");
                                    axHwpCtrl.MoveToField(n1);
                                    axHwpCtrl.Run("DeleteLine");

                                }
                            }
                        }
                        else
                        {
                            if (i < 2)
                            {
                                axHwpCtrl.PutFieldText(n1, "");
                                axHwpCtrl.MoveToField(n1);
                                axHwpCtrl.Run("DeleteLine");

                            }
                        }
                    }
                    // Reports one data row done to the progress tracking.
                    add_dbnum_num_progress();
                }

                // With a header but no data, no fill loop ran. So every cell of the first row is
                // cleared and the unused second template row is removed.
                if (dbarr.Count == 1)
                {
                    axHwpCtrl.MoveToField("0_0");
                    axHwpCtrl.Run("DeleteLine");
                    for (int i = 1; i < ool_col_count; i++)
                    {
                        axHwpCtrl.Run("TableRightCell");
                        axHwpCtrl.Run("DeleteLine");
                    }
                    axHwpCtrl.MoveToField("0_0");
                    axHwpCtrl.Run("TableLowerCell");
                    axHwpCtrl.Run("TableDeleteRow");

                }
                else if (dbarr.Count == 2)
                {

                    // With exactly one data row, the second template row was never used by the
                    // fill loop and is removed.
                    axHwpCtrl.MoveToField("0_0");

                    axHwpCtrl.Run("TableLowerCell");
                    axHwpCtrl.Run("TableDeleteRow");
                }

                send_event_progress(1);

                // Selects from "0_0" and resizes down and then up by one step each, so the net
                // size of the selection is unchanged.
                axHwpCtrl.MoveToField("0_0");
                axHwpCtrl.Run("TableCellBlock");
                axHwpCtrl.Run("TableCellBlockExtend");
                axHwpCtrl.Run("TableCellBlockExtend");
                axHwpCtrl.Run("TableResizeDown");
                axHwpCtrl.Run("TableResizeUp");

                #region 합계열 만들기

                axHwpCtrl.MoveToField("0_0");

                // An empty argument falls back to the "#$6" directive, and "-1" turns merging off.
                // The names, split on '^', are turned into template column indexes through arr;
                // names not in arr are dropped.
                hap_colume2 = hap_colume;
                if (hap_colume == "" && hap_colume != "-1")
                {
                    string found = "";
                    foreach (string cf in arr_fieldlist)
                    {
                        if (cf.Substring(0, 3) == "#$6")
                        {
                            found = cf.Substring(3);
                            break;
                        }
                    }
                    hap_colume2 = found;
                }
                arr_sum_fld_cols = new List<string>();
                if (hap_colume2 != "" && hap_colume != "-1")
                {
                    string[] temp2_sum = hap_colume2.Split('^');
                    for (int i = 0; i < temp2_sum.Length; i++)
                    {

                        int j = arr.IndexOf(temp2_sum[i]);
                        if (j != -1)
                            arr_sum_fld_cols.Add(j.ToString());
                    }

                    // All runs are collected before any merge is made, so every cell text is read
                    // from the unmerged table.
                    List<string> less_col_arr = new List<string>();
                    string field_name = "";
                    foreach (string merge_col in arr_sum_fld_cols)
                    {
                        // Finds runs of two or more equal consecutive texts in each merge column
                        // and records them as "startfieldレtextレlength". Example: column 2 with A,
                        // A, B, B, B gives "2_0レAレ2" and "2_2レBレ3".
                        int run_length = 0;
                        string run_text = "";
                        string run_start = "";
                        for (int row = 0; row < dbarr_count_1; row++)
                        {
                            field_name = merge_col + "_" + row.ToString();
                            string cell_text = axHwpCtrl.GetFieldText(field_name).ToString();
                            if (row == 0)
                            {
                                run_text = cell_text;
                                run_length = 1;
                                run_start = field_name;
                            }
                            else
                            {
                                if (run_text == cell_text)
                                {
                                    run_length++;
                                }
                                else
                                {
                                    if (run_length > 1)
                                    {
                                        less_col_arr.Add(run_start + "レ" + run_text + "レ" + run_length.ToString());
                                    }
                                    run_text = cell_text;
                                    run_length = 1;
                                    run_start = field_name;
                                }
                            }
                        }
                        // Closes a run that reaches the last row, since the loop only records a
                        // run when the text changes.
                        if (run_length > 1)
                        {
                            less_col_arr.Add(run_start + "レ" + run_text + "レ" + run_length.ToString());
                        }
                    }

                    for (int i = 0; i < less_col_arr.Count; i++)
                    {
                        string[] run = less_col_arr[i].Split('レ');
                        axHwpCtrl.MoveToField(run[0]);
                        axHwpCtrl.Run("TableCellBlockExtendAbs");
                        // The block starts at the run's first cell and is extended down one cell
                        // per extra row. Example: a length of 3 gives two TableLowerCell steps.
                        int extra_rows = int.Parse(run[2]) - 1;
                        for (int j = 0; j < extra_rows; j++)
                        {
                            axHwpCtrl.Run("TableLowerCell");
                        }
                        axHwpCtrl.Run("TableMergeCell");
                        // The run's text is written back into the merged cell through the start
                        // field, which keeps its name.
                        axHwpCtrl.PutFieldText(run[0], run[1]);
                    }


                }
                #endregion

                send_event_progress(1);
                #region 라인넣기

                axHwpCtrl.MoveToField("0_0");

                // An empty argument falls back to the "#$7" directive, and "-1" turns the lines
                // off. The value is "columnname^width", and the width defaults to 4 when no second
                // part is given.
                thickline2 = thickline;
                if (thickline == "" && thickline != "-1")
                {
                    string found = "";
                    foreach (string cf in arr_fieldlist)
                    {
                        if (cf.Substring(0, 3) == "#$7")
                        {
                            found = cf.Substring(3);
                            break;
                        }
                    }
                    thickline2 = found;
                }
                if (thickline2 != "" && thickline != "-1")
                {
                    string[] temp2_sum = thickline2.Split('^');
                    string thick_col = "";
                    int s_dbnum = arr.IndexOf(temp2_sum[0]);
                    if (s_dbnum != -1)
                        thick_col = s_dbnum.ToString();

                    if (thick_col != "")
                    {
                        int thick_line_len = 4;
                        if (temp2_sum.Length >= 2)
                        {
                            thick_line_len = int.Parse(temp2_sum[1]);
                        }

                        string last_field = "";
                        // When is_hapsell is false, the lowest row whose field still exists in
                        // that column is found so that it gets no thick bottom line.
                        if (!is_hapsell)
                        {
                            for (int i = (dbarr_count_1 - 1); i >= 0; i--)
                            {
                                string field_name = thick_col + "_" + i.ToString();
                                if (axHwpCtrl.FieldExist(field_name) == true)
                                {
                                    last_field = field_name;
                                    break;
                                }
                            }
                        }

                        // The last data row is never reached by this bound. Rows whose field in
                        // the line column no longer exists are skipped. Every other row is
                        // selected whole and given a bottom border of thick_line_len.
                        for (int i = 0; i < dbarr_count_1 - 1; i++)
                        {
                            string field_name = thick_col + "_" + i.ToString();
                            if (axHwpCtrl.FieldExist(field_name) == true)
                            {
                                if (field_name != last_field)
                                {
                                    axHwpCtrl.MoveToField(field_name);
                                    axHwpCtrl.Run("TableCellBlockRow");
                                    DHwpAction border_act = (DHwpAction)axHwpCtrl.CreateAction("CellBorder");
                                    DHwpParameterSet border_set = (DHwpParameterSet)border_act.CreateSet();
                                    border_act.GetDefault(border_set);
                                    border_set.SetItem("BorderWidthBottom", thick_line_len);
                                    border_act.Execute(border_set);
                                }
                            }
                        }
                    }
                }
                #endregion

                send_event_progress(1);
                // Each "#$8" directive is a five-character code followed by '^'-separated field
                // names. Each named cell is cleared first, then the formula for the code is run on
                // it: 811 horizontal sum, 812 vertical sum, 821 horizontal average, 822 vertical
                // average. Any other code only clears the cells.
                foreach (string cf in arr_fieldlist)
                {
                    if (cf.Length > 5)
                    {
                        if (cf.Substring(0, 3) == "#$8")
                        {
                            string formula_code = cf.Substring(0, 5);

                            string[] temp2_sum = cf.Substring(5).Split(new char[1] { '^' });
                            for (int i = 0; i < temp2_sum.Length; i++)
                            {
                                axHwpCtrl.MoveToField(temp2_sum[i]);
                                axHwpCtrl.Run("DeleteLine");
                                if (formula_code == "#$811")
                                {
                                    axHwpCtrl.Run("TableFormulaSumHor");
                                }
                                else if (formula_code == "#$812")
                                {
                                    axHwpCtrl.Run("TableFormulaSumVer");
                                }
                                else if (formula_code == "#$821")
                                {
                                    axHwpCtrl.Run("TableFormulaAvgHor");
                                }
                                else if (formula_code == "#$822")
                                {
                                    axHwpCtrl.Run("TableFormulaAvgVer");
                                }
                            }
                        }

                    }
                }

                send_event_progress(1);
                #region 처환->확인하기위해 합계열후 lineinsert후에 해야된다
                // Because this second set of replacements runs after merging, merge runs are
                // judged on the original cell texts. As with st_old, st_new2 needs at least as
                // many entries as st_old2.
                if (st_old2 != null && st_old2.Count > 0)
                {
                    DHwpAction Act = (DHwpAction)axHwpCtrl.CreateAction("AllReplace");
                    DHwpParameterSet ParameterSetItem = (DHwpParameterSet)Act.CreateSet();
                    for (int i = 0; i < st_old2.Count; i++)
                    {
                        ParameterSetItem.SetItem("FindString", st_old2[i]);
                        ParameterSetItem.SetItem("ReplaceString", st_new2[i]);
                        ParameterSetItem.SetItem("Direction", 2);
                        ParameterSetItem.SetItem("IgnoreMessage", 1);
                        Act.Execute(ParameterSetItem);
                    }
                }
                #endregion
                adjheight_new_downcount = 0;
                if (adjust_height)
                {
                    // Picks the column whose cells are stretched: adjcolnumidx first, then the
                    // "#$5" directive, then the first template column that is not a merge column.
                    // If every column is merged, stretch_col stays empty and no height change is
                    // made.
                    string stretch_col = adjcolnumidx;
                    if (stretch_col == "")
                    {
                        string found = "";
                        foreach (string cf in arr_fieldlist)
                        {
                            if (cf.Substring(0, 3) == "#$5")
                            {
                                found = cf.Substring(3);
                                break;
                            }
                        }
                        stretch_col = found;
                        if (stretch_col == "")
                        {
                            for (int i = 0; i < ool_col_count; i++)
                            {
                                if (!(arr_sum_fld_cols.Contains(i.ToString())))
                                {
                                    stretch_col = i.ToString();
                                    break;
                                }
                            }
                        }
                    }

                    if (stretch_col != "")
                    {
                        int start_pages = axHwpCtrl.PageCount;
                        // maxpage 0 means no limit. When the document already fits, cells are
                        // grown. When it is over the limit, the other branch shrinks them.
                        if (start_pages <= maxpage || maxpage == 0)
                        {
                            // grown_fields keeps every cell grown across all rounds, so undoing
                            // can reach back into earlier rounds.
                            List<string> grown_fields = new List<string>();
                            for (int i = 0; i < downnum; i++)
                            {
                                for (int j = 0; j < dbarr_count_1; j++)
                                {
                                    string field_name = stretch_col + "_" + j.ToString();
                                    grown_fields.Add(field_name);
                                    axHwpCtrl.MoveToField(field_name);
                                    axHwpCtrl.Run("TableCellBlockExtendAbs");
                                    axHwpCtrl.Run("TableResizeDown");
                                    // As soon as growing a cell adds a page, cells are shrunk
                                    // again from the newest one backwards until the page count is
                                    // back where it started, and then height adjustment stops. If
                                    // undoing every grown cell does not restore the count, the
                                    // loop carries on with the next row.
                                    if (axHwpCtrl.PageCount != start_pages)
                                    {
                                        int restored = 0;
                                        for (int k = (grown_fields.Count - 1); k >= 0; k--)
                                        {
                                            axHwpCtrl.MoveToField(grown_fields[k]);
                                            axHwpCtrl.Run("TableCellBlockExtendAbs");
                                            axHwpCtrl.Run("TableResizeUp");
                                            if (axHwpCtrl.PageCount == start_pages)
                                            {
                                                restored++;
                                                // restored was already raised to at least 1, so this
                                                // always jumps out on the first resize that restores
                                                // the page count.
                                                if (restored >= 0)
                                                {
                                                    goto out1;
                                                }
                                            }
                                        }
                                    }

                                }

                                // Draws the label with one more dot after each finished round as a
                                // progress mark. This only happens when not editing an existing
                                // file and a Graphics was given, and drawing errors are ignored.
                                if (yname != "" && this.edit_filename == "" && g != null)
                                {
                                    try
                                    {
                                        yname += ".";
                                        this.panel_progress.Refresh();
                                        g.DrawString(yname, this.Font, Brushes.Black, 5, 8);
                                    }
                                    catch
                                    {

                                    }
                                }
                                // Counts finished rounds so the rounds left over can be reported
                                // after out1.
                                adjheight_new_downcount++;
                                this.send_event_progress(1);
                            }
                        }
                        else
                        {
                            // Shrinks the stretch column one cell at a time, for up to downnum
                            // rounds. It stops the moment the page count equals maxpage.
                            for (int i = 0; i < downnum; i++)
                            {
                                for (int j = 0; j < dbarr_count_1; j++)
                                {
                                    string field_name = stretch_col + "_" + j.ToString();
                                    axHwpCtrl.MoveToField(field_name);
                                    axHwpCtrl.Run("TableCellBlockExtendAbs");
                                    axHwpCtrl.Run("TableResizeUp");
                                    if (axHwpCtrl.PageCount == maxpage)
                                    {
                                        goto out1;
                                    }
                                }

                                if (yname != "" && this.edit_filename == "" && g != null)
                                {
                                    try
                                    {
                                        yname += ".";
                                        this.panel_progress.Refresh();
                                        g.DrawString(yname, this.Font, Brushes.Black, 5, 8);
                                    }
                                    catch
                                    {

                                    }
                                }

                                adjheight_new_downcount++;
                                this.send_event_progress(1);
                            }
                        }
                    }
                }
            // All height exits land here, and g is disposed even when no drawing was done, so the
            // caller's Graphics must not be used after this call.
            out1:


    if (g != null)
    {
        g.Dispose();
    }


    // Reports the rounds that were skipped so the progress total still adds up to downnum.
    // Example: downnum 5 with 2 rounds done reports 3. When adjust_height is false, all 5 are
    // reported.
    int rounds_left = downnum - adjheight_new_downcount;
    if (rounds_left > 0)
    {
        add_adjh_num_progress(rounds_left, 1);
    }
    axHwpCtrl.MovePos();

    // Removing the pasted table is optional, and a failure there is ignored.
    if (delet_pasted)
    {
        try
        {
            dell_table_top("", axHwpCtrl);
        }
        catch
        {

        }
    }

    send_event_progress(1);
    // Removes the names "0_1" and up that were added for row building. "0_0" and the other "j_i"
    // names are kept.
    for (int i = 1; i < dbarr_count_1; i++)
    {
        axHwpCtrl.RenameField("0_" + i.ToString(), "");
    }
    if (dellfield != null)
    {
        foreach (string del_fieldname in dellfield)
        {
            axHwpCtrl.RenameField(del_fieldname, "");
        }
    }
    // The first cell's field is renamed to jgiho and a bookmark of the same name is set. Both are
    // skipped if "0_0" can no longer be found.
    if (jgiho != "")
    {
        if (axHwpCtrl.MoveToField("0_0") == true)
        {
            axHwpCtrl.SetCurFieldName(jgiho);
            set_bookmark(jgiho, axHwpCtrl);
        }

    }


    if (savefilename != "")
    {
        // savefilename is either a path, or "pathレformat", which is saved with that format and
        // "setcurdir:false".
        string[] save_parts = savefilename.Split('レ');
        if (save_parts.Length == 1)
        {
            axHwpCtrl.SaveAs(savefilename);
        }
        else
        {
            axHwpCtrl.SaveAs(save_parts[0], save_parts[1], "setcurdir:false");
        }
        // After saving, the document is cleared from the control.
        axHwpCtrl.Clear(1);

    }


    send_event_progress(1);
    return true;
}

            catch
            {
                // Every failure anywhere in the build is reported only as false, and the document
                // is left as far as it got.
                return false;
            }
        }

        #endregion




        /// <summary>
        /// Writes the page size and margins from printhml.ini into to_file. It returns false when
        /// user page sizes are off, when notgibon2 is "1", when the setting has fewer than 10
        /// parts, or when any part is not an integer.
        /// </summary>
        bool set_page_margine_usersetting(string to_file)
        {
            if (ee_no_user_pagesize == true)
            {
                return false;
            }
            if (IniControl.getIni(@".\printhml.ini", "set", "notgibon2") == "1")
            {
                return false;
            }
            try
            {
                // The setting holds at least 10 'ロ'-separated parts. Part 0 names the paper, part
                // 1 is passed on alongside the paper size, and parts 2 to 9 are numeric values
                // passed in the order below.
                string[] s11 = IniControl.getIni(@".\printhml.ini", "gyangsic", "paper").Split('ロ');
                if (s11.Length >= 10)
                {
                    hmake_hamsu.Form1 newPage = new hmake_hamsu.Form1();

                    int s2 = 0;
                    int s3 = 0;
                    // The two values returned for the named paper are passed on as the paper
                    // dimensions.
                    string[] f1 = newPage.get_default_papersize_mm(s11[0]);
                    s2 = int.Parse(f1[0]);
                    s3 = int.Parse(f1[1]);


                    bool re1 = set_page_blank_tofile(to_file, int.Parse(s11[4]),
                        int.Parse(s11[5]), int.Parse(s11[2]), int.Parse(s11[3]),
                        int.Parse(s11[6]), int.Parse(s11[7]), int.Parse(s11[8]),
                        int.Parse(s11[1]), s2, s3, int.Parse(s11[9]), true);
                    newPage.Dispose();
                    return re1;
                }
                return false;
            }
            catch
            {
                return false;
            }
        }


        /// <summary>
        /// Copies the page margins of from_file into to_file through the helper form. It is skipped
        /// under the same two settings as the overload above.
        /// </summary>
        bool set_page_margine_usersetting(string to_file, string from_file)
        {
            if (ee_no_user_pagesize == true)
            {
                return false;
            }
            if (IniControl.getIni(@".\printhml.ini", "set", "notgibon2") == "1")
            {
                return false;
            }
            hmake_hamsu.Form1 newPage = new hmake_hamsu.Form1();
            bool re1 = newPage.set_page_blank_from_file(from_file, to_file, true);
            newPage.Dispose();
            return re1;
        }



        /// <summary>
        /// 원본파일의 여백에따라서 표를 늘려서 다시그릴수있는 비율을 구함
        /// </summary>
        /// <param name="origina_file"></param>
        /// <returns></returns>
        float get_paper_table_byul(string origina_file)
        {
            // Returns 1, meaning no scaling, when user page sizes are off or notgibon2 is "1".
            if (ee_no_user_pagesize == true)
            {
                return 1;
            }
            if (IniControl.getIni(@".\printhml.ini", "set", "notgibon2") == "1")
            {
                return 1;
            }
            float re1 = 1;
            hmake_hamsu.Form1 newPage = new hmake_hamsu.Form1();
            List<string> arr1 = newPage.get_page_blank_info_mm_fromfile(origina_file);
            // With fewer than 11 page values from the file, the ratio stays 1.
            if (arr1.Count >= 11)
            {
                // Adds up the two margin values of the file. Part 6 is also added unless part 10
                // is "2" or "4".
                float rightrear = float.Parse(arr1[0]) + float.Parse(arr1[1]);//여백크기
                if (arr1[10] != "2")//두쪽모아찍기가 아닐때
                {
                    if (arr1[10] != "4")
                        rightrear = rightrear + float.Parse(arr1[6]);
                }
                // The table space is part 8 minus the margins, or part 9 when part 7 is "1".
                string tablekid = ((float.Parse(arr1[8]) - rightrear)).ToString();
                if (arr1[7] == "1")
                {
                    tablekid = ((float.Parse(arr1[9]) - rightrear)).ToString();
                }


                try
                {
                    string[] s11 = IniControl.getIni(@".\printhml.ini", "gyangsic", "paper").Split('ロ');
                    if (s11.Length >= 10)
                    {
                        float s2 = 0;//세로
                        string[] f1 = newPage.get_default_papersize_mm(s11[0]);
                        // Part 1 of the ini setting decides which of the two paper dimensions is
                        // used, "0" taking the first.
                        if (s11[1] == "0")
                        {
                            s2 = float.Parse(f1[0]);
                        }
                        else
                        {
                            s2 = float.Parse(f1[1]);
                        }
                        // The ini margins follow the file's rule: parts 4 and 5, plus part 8
                        // unless part 9 is "2" or "4".
                        float right_rear2 = float.Parse(s11[4]) + float.Parse(s11[5]);
                        if (s11[9] != "2")
                        {
                            if (s11[9] != "4")
                                right_rear2 += float.Parse(s11[8]);
                        }
                        // The ratio is the ini table space over the file's table space. Example:
                        // file 210 minus 20+20 gives 170, and ini 297 minus 30+30 gives 237, so
                        // 237 / 170 rounds to 1.39412. A missing setting or a parse failure
                        // returns 1.
                        re1 = ((s2 - right_rear2) / float.Parse(tablekid));
                    }
                    else
                    {
                        return 1;
                    }
                }
                catch
                {
                    return 1;
                }

            }

            newPage.Dispose();

            // Rounded to five decimal places.
            re1 = (float)(Math.Round(re1, 5));
            return re1;
        }



    }
}
