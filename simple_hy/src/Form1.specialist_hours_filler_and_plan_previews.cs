/*
 * Fills a table in an HWP document from text rows whose columns are split by 'も', and builds
 * progress-plan preview documents from Access databases. The filler prepares a working copy of a
 * template, runs find-and-replace passes, and reads control fields whose names start with "#$" for
 * column order, merge columns, thick-border column, formula cells and height-adjust column. It
 * then grows the table one row per record and writes each cell through fields named column_row.
 * Afterwards it merges runs of equal values, thickens borders, optionally stretches row heights
 * without adding pages, strips temporary field names and saves. The preview methods turn database
 * rows into the same 'も' row format, header first, converting period numbers to dates through
 * year_table.mdb. They size the progress bar, pass the rows and a template path to
 * make_line_set_field_load_db3m, and save the document left in axHwpCtrl1.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.Data.OleDb;
using REG = Microsoft.Win32.Registry;
using REGK = Microsoft.Win32.RegistryKey;
using CH = dravalio.schoolmaster.smhamsu.Class1;


namespace dravalio.schoolmaster.simple_hy
{
    public sealed partial class Form1 : Form
    {
        /// <summary>
        /// Row 0 of dbarr is the header of column names and each later entry is one record, so
        /// reccount is dbarr.Count - 1. Returns false on empty input or on any exception, since the
        /// outer catch swallows every error. Returns true after the whole pipeline has run, even
        /// when individual optional steps such as pasting were skipped.
        /// </summary>
        private bool make_line_set_field_load_db3m_jtime_hyunghang(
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
            System.Drawing.Graphics g,
            List<string> dellfield,
            bool is_hapsell)
        {
            try
            {
                // Null or empty input is rejected before any file is copied or opened.
                if (dbarr == null || dbarr.Count == 0)
                {
                    return false;
                }


                // For example, four entries give three records, which will occupy fields 0_0, 0_1
                // and 0_2.
                int reccount = dbarr.Count - 1;
                int itemcount = dbarr[0].Split('も').Length;

                string filenoo = "";
                // When pre_openfile is set, every opening step is skipped and the document already
                // loaded in the control is filled as it is.
                if (!pre_openfile)
                {

                    // A non-empty testfile takes priority over open_file, edit_filename and the
                    // template.
                    if (testfile != "")
                    {
                        filenoo = testfile;
                        axHwpCtrl.RegisterModule("FilePathCheckDLL", modulename);
                        axHwpCtrl.Open(filenoo);
                    }
                    else
                    {
                        // With no explicit open_file, either the edit file is reused or the
                        // template is copied to a fresh working file.
                        if (open_file == "")
                        {
                            if (edit_filename == "")
                            {
                                // GetFileName equals the argument only when hwpfile has no
                                // directory part, so bare names are read from hdb/. For example
                                // "hdb22/pre_sj" is copied as is, while "pre_sj" would be copied
                                // from "hdb/pre_sj".
                                string filename = Path.GetFileName(hwpfile);
                                string pre = "";
                                if (filename == hwpfile)
                                {
                                    pre = "hdb/";
                                }
                                string pre2 = "bin2/";

                                // Tries bin2/<name>0 up to bin2/<name>199 and copies into the
                                // first name that does not exist. If all 200 exist, no copy is
                                // made and filenoo stays at the last candidate, so that existing
                                // file is used.
                                for (int i99 = 0; i99 < 200; i99++)
                                {
                                    filenoo = pre2 + filename + i99.ToString();
                                    if (!File.Exists(filenoo))
                                    {
                                        File.Copy(pre + hwpfile, filenoo, true);
                                        break;
                                    }
                                }

                                // Margins are applied to the copied file before it is loaded, so
                                // the template in hdb is never changed.
                                set_page_margine_usersetting(filenoo);
                            }
                            else
                            {
                                filenoo = edit_filename;
                            }
                            if (filenoo == "")
                            {
                                return false;
                            }

                            // With adjust_paperblank set, loading goes through the XML width
                            // routine instead of the control's Open call.
                            if (adjust_paperblank != "")
                            {
                                set_tablewidth_to_pagewidth_allcell_usingxml(
                                    false, filenoo, filenoo, true);
                            }
                            else
                            {
                                axHwpCtrl.RegisterModule("FilePathCheckDLL", modulename);
                                axHwpCtrl.Open(filenoo);
                            }
                        }
                        else
                        {
                            // On this branch nothing is opened when adjust_paperblank is empty, so
                            // the control keeps whatever document it already holds.
                            filenoo = open_file;

                            if (adjust_paperblank != "")
                            {
                                set_tablewidth_to_pagewidth_allcell_usingxml(
                                    false, "", filenoo, true);
                            }
                        }

                    }
                }


                set_printhml_font(true, false, true, false, axHwpCtrl);

                // The old and new lists are paired by index. If st_new is shorter than st_old, the
                // indexer throws and the method returns false. A single AllReplace action and
                // parameter set are reused, with every item set again on each pass.
                if (st_old != null && st_old.Count > 0)
                {
                    HWPCONTROLLib.DHwpAction ha1 = (HWPCONTROLLib.DHwpAction)
                        ((object)axHwpCtrl.CreateAction("AllReplace"));

                    HWPCONTROLLib.DHwpParameterSet hps1 = (HWPCONTROLLib.DHwpParameterSet)
                        ((object)ha1.CreateSet());

                    for (int i = 0; i < st_old.Count; i++)
                    {
                        hps1.SetItem("FindString", st_old[i]);
                        hps1.SetItem("ReplaceString", st_new[i]);
                        hps1.SetItem("Direction", 2);
                        hps1.SetItem("IgnoreMessage", 1);
                        ha1.Execute(hps1);
                    }
                }


                List<string> field_list = new List<string>();
                // GetFieldList separates names with char 2. Only names longer than 3 characters
                // starting with "#$" are control fields. One name can pack several codes joined by
                // '&', and each part of 3 or more characters is kept, so "#$4날짜^단원&#$6단원" yields
                // "#$4날짜^단원" and "#$6단원".
                string[] field_array = axHwpCtrl.GetFieldList().Split((char)2);

                foreach (string val in field_array)
                {
                    if (val.Length > 3 && val.Substring(0, 2) == "#$")
                    {
                        foreach (string sv in val.Split('&'))
                        {
                            if (sv.Length >= 3) field_list.Add(sv);
                        }
                    }
                }
                send_event_progress(1);

                dell_titelcell(axHwpCtrl);

                // Pasting happens only when the clipboard holds text, and any failure while
                // pasting is ignored.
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

                // Counts the table's columns by stepping right from field 0_0 until
                // GetTableCellAddr(0) returns 0, with a cap of 500 steps. For a 4-column row,
                // three moves return nonzero values and the fourth returns 0, so tablecols ends at
                // 4.
                int tablecols = 1;
                axHwpCtrl.MoveToField("0_0", true, true, false);
                for (int i = 0; i < 500; i++)
                {
                    axHwpCtrl.Run("TableRightCell");

                    if (axHwpCtrl.GetTableCellAddr(0) == 0)
                    {
                        break;
                    }
                    else
                    {
                        tablecols++;
                    }
                }

                // A first entry of "-1" disables insertion, and "" inserts from bookmarkfiledir
                // alone. Otherwise each entry is split on 'レ' into two arguments, and entries
                // without 'レ' are skipped.
                if (insertfile_inbookmark != null &&
             insertfile_inbookmark.Count > 0 &&
             insertfile_inbookmark[0] != "-1")
                {

                    if (insertfile_inbookmark[0] == "")
                    {
                        insert_file_to_bookmark(bookmarkfiledir, axHwpCtrl);
                    }
                    else
                    {


                        foreach (string val in insertfile_inbookmark)
                        {
                            string[] wal2 = val.Split('レ');
                            if (wal2.Length > 1)
                            {
                                insert_file_to_bookmark(wal2[0], wal2[1], bookmarkfiledir, axHwpCtrl);
                            }
                        }

                    }


                }

                // Blank bookmark names are skipped.
                if (dellbookmark != null && dellbookmark.Count > 0)
                {
                    foreach (string val in dellbookmark)
                    {
                        if (val != "")
                        {
                            delete_bookmark(val, true, axHwpCtrl);
                        }
                    }
                }

                send_event_progress(1);

                List<int> list_idx = new List<int>();

                string mix_list = "";

                // mix starts as the header's column names. list_idx will map each table column
                // position to an index into a record's values, with -1 meaning no data for that
                // column.
                List<string> mix = dbarr[0].Split('も').ToList<string>();
                foreach (string val in field_list)
                {
                    // Only the first "#$4" code counts. Its text after the prefix lists header
                    // names in table column order, separated by '^'.
                    if (val.Substring(0, 3) == "#$4")
                    {
                        mix_list = val.Substring(3);
                        break;
                    }
                }

                // Without a "#$4" code, table columns follow the header order one to one.
                if (mix_list == "")
                {
                    for (int i = 0; i < mix.Count; i++)
                    {
                        list_idx.Add(i);
                    }

                }
                else
                {
                    // mix is replaced by the "#$4" list, so later IndexOf calls on mix for merge
                    // and border columns give table column positions. For header "날짜も단원も학습내용" and
                    // "#$4날짜^학습내용", list_idx becomes [0, 2]. A name absent from the header gives
                    // -1.
                    mix = mix_list.Split('^').ToList<string>();
                    foreach (string val in mix)
                    {
                        int idxnum = dbarr[0].Split('も').ToList<string>().IndexOf(val);

                        list_idx.Add(idxnum);
                    }

                }
                send_event_progress(1);

                // Table columns at positions add_count or higher receive no record data.
                int add_count = list_idx.Count;


                axHwpCtrl.MoveToField("0_0", true, true, false);

                // Builds one table row per record below the first data row at 0_0. Record 1 moves
                // down into the template's existing second row, and every later record appends a
                // new row. Each landing cell is named 0_<row>. For 3 records this names 0_1
                // through TableLowerCell and 0_2 through TableAppendRow.
                for (int i12 = 1; i12 < reccount; i12++)
                {
                    string filedname = "0_" + i12.ToString();
                    if (i12 == 1)
                    {
                        axHwpCtrl.Run("TableLowerCell");
                    }
                    else
                    {
                        axHwpCtrl.Run("TableAppendRow");
                    }
                    axHwpCtrl.SetCurFieldName(filedname, null, null);
                }
                send_event_progress(1);
                axHwpCtrl.MoveToField("0_0", true, true, false);

                // For each record, writes the first mapped column at 0_<row>, then walks right
                // naming each cell <col>_<row>. Merging, borders and height adjustment later rely
                // on these names.
                for (int i12 = 0; i12 < reccount; i12++)
                {
                    string filedname = "0_" + i12.ToString();

                    // If a record has fewer 'も' parts than a mapped index needs, indexing throws
                    // and the whole method returns false.
                    string[] values = dbarr[i12 + 1].Split('も');
                    axHwpCtrl.MoveToField(filedname, true, true, false);

                    int hhh1 = list_idx[0];
                    if (hhh1 != -1)
                    {
                        // Rows 0 and 1 are the two template rows reached without appending. In
                        // them an empty value runs DeleteLine in the cell instead of writing text;
                        // later rows are written directly.
                        if (i12 < 2 &&
                            values[list_idx[0]] == "")
                        {
                            axHwpCtrl.MoveToField(filedname, true, true, false);
                            axHwpCtrl.Run("DeleteLine");
                        }
                        else
                        {
                            axHwpCtrl.PutFieldText(filedname, values[list_idx[0]]);
                        }
                    }

                    // Each step right names the current cell before writing. Unmapped columns, or
                    // columns beyond add_count, are only cleared, and only in rows 0 and 1.
                    for (int i = 1; i < tablecols; i++)
                    {
                        filedname = i.ToString() + "_" + i12.ToString();
                        axHwpCtrl.Run("TableRightCell");
                        axHwpCtrl.SetCurFieldName(filedname, null, null);

                        if (i < add_count)
                        {
                            hhh1 = list_idx[i];
                            if (hhh1 != -1)
                            {

                                if (i12 < 2 &&
                              values[hhh1] == "")
                                {
                                    axHwpCtrl.MoveToField(filedname);
                                    axHwpCtrl.Run("DeleteLine");
                                }
                                else
                                {
                                    axHwpCtrl.PutFieldText(filedname, values[hhh1]);
                                }
                            }
                            else if (i12 < 2)
                            {
                                axHwpCtrl.PutFieldText(filedname, "");
                                axHwpCtrl.MoveToField(filedname);
                                axHwpCtrl.Run("DeleteLine");
                            }

                        }
                        else if (i12 < 2)
                        {
                            axHwpCtrl.PutFieldText(filedname, "");
                            axHwpCtrl.MoveToField(filedname);
                            axHwpCtrl.Run("DeleteLine");
                        }

                    }
                    add_dbnum_num_progress();
                }
                // With only a header (reccount 0), the fill loop never runs, so each cell of the
                // first row is cleared and the untouched second template row is deleted.
                if (dbarr.Count == 1)
                {
                    axHwpCtrl.MoveToField("0_0", true, true, false);
                    axHwpCtrl.Run("DeleteLine");
                    for (int i = 1; i < tablecols; i++)
                    {
                        axHwpCtrl.Run("TableRightCell");
                        axHwpCtrl.Run("DeleteLine");
                    }
                    axHwpCtrl.MoveToField("0_0", true, true, false);
                    axHwpCtrl.Run("TableLowerCell");
                    axHwpCtrl.Run("TableDeleteRow");
                }
                else if (dbarr.Count == 2)
                {
                    axHwpCtrl.MoveToField("0_0", true, true, false);
                    axHwpCtrl.Run("TableLowerCell");
                    axHwpCtrl.Run("TableDeleteRow");
                }

                send_event_progress(1);

                // If a field named "$$1" exists in axHwpCtrl1, the row holding it is deleted.
                if (axHwpCtrl1.MoveToField("$$1", true, true, false) == true)
                {
                    axHwpCtrl1.Run("TableCellBlockExtendAbs");
                    axHwpCtrl1.Run("TableDeleteRow");
                }
                // Extends the cell block from 0_0 twice, then resizes it down and immediately up,
                // for a net zero height change.
                axHwpCtrl.MoveToField("0_0", true, true, false);
                axHwpCtrl.Run("TableCellBlock");
                axHwpCtrl.Run("TableCellBlockExtend");
                axHwpCtrl.Run("TableCellBlockExtend");
                axHwpCtrl.Run("TableResizeDown");
                axHwpCtrl.Run("TableResizeUp");
                axHwpCtrl.MoveToField("0_0", true, true, false);

                // A hap_colume of "-1" disables merging. An empty value falls back to the first
                // "#$6" control code. Otherwise the value is a '^' list of column names.
                string hcol = hap_colume;
                if (hcol == "" && hap_colume != "-1")
                {
                    string hcol22 = "";
                    foreach (string val in field_list)
                    {
                        if (val.Substring(0, 3) == "#$6")
                        {
                            hcol22 = val.Substring(3);
                            break;
                        }
                    }
                    hcol = hcol22;
                }

                List<string> hapcols = new List<string>();
                if (hcol != "" && hap_colume != "-1")
                {
                    // Names are resolved against mix, and names not found are dropped. hapcols
                    // holds table column indices as strings, and height adjustment later avoids
                    // these columns.
                    string[] hap_file_list = hcol.Split('^');

                    for (int i = 0; i < hap_file_list.Length; i++)
                    {
                        int asdf = mix.IndexOf(hap_file_list[i]);

                        if (asdf != -1)
                        {
                            hapcols.Add(asdf.ToString());
                        }
                    }

                    List<string> newcellbox = new List<string>();

                    string blockfiled2 = "";

                    // Finds runs of consecutive equal cell texts in each merge column, recording
                    // start field, value and length. For column 2 with values A, A, B, B, B, C
                    // this records "2_0レAレ2" and "2_2レBレ3". Single-cell runs are not recorded.
                    foreach (string val in hapcols)
                    {
                        int runnum = 0;
                        string first_value = "";
                        string first_filed = "";

                        for (int i1 = 0; i1 < reccount; i1++)
                        {
                            string fieldn = val + "_" + i1.ToString();
                            blockfiled2 = fieldn;

                            string readvalue = axHwpCtrl.GetFieldText(fieldn).ToString();

                            if (i1 == 0)
                            {
                                first_value = readvalue;
                                runnum = 1;
                                first_filed = fieldn;
                            }
                            else if (first_value == readvalue)
                            {
                                runnum++;

                            }
                            else
                            {
                                if (runnum > 1)
                                {
                                    newcellbox.Add(first_filed + "レ" + first_value + "レ" + runnum.ToString());
                                }
                                first_value = readvalue;
                                runnum = 1;
                                first_filed = fieldn;
                            }

                        }
                        if (runnum > 1)
                        {
                            newcellbox.Add(first_filed + "レ" + first_value + "レ" + runnum.ToString());

                        }
                    }

                    // All columns are scanned before any merge, so every read sees unmerged cells.
                    // For each run the block starts at the first cell, extends down, is merged,
                    // and the run's value is written back into the start field.
                    for (int i1 = 0; i1 < newcellbox.Count; i1++)
                    {
                        string[] asss = newcellbox[i1].Split('レ');
                        axHwpCtrl.MoveToField(asss[0]);
                        axHwpCtrl.Run("TableCellBlockExtendAbs");

                        // A run of 3 cells needs 2 moves down from its first cell.
                        int lower_num = int.Parse(asss[2]) - 1;
                        for (int i3 = 0; i3 < lower_num; i3++)
                        {
                            axHwpCtrl.Run("TableLowerCell");
                        }

                        axHwpCtrl.Run("TableMergeCell");
                        axHwpCtrl.PutFieldText(asss[0], asss[1]);
                    }

                }

                send_event_progress(1);

                // Same lookup rule as merging: "-1" disables, "" falls back to the first "#$7"
                // code. The value has the form "column^width", with width defaulting to 4.
                string thickl = thickline;
                if (thickline == "" && thickline != "-1")
                {
                    string thickline2 = "";
                    foreach (string val in field_list)
                    {
                        if (val.Substring(0, 3) == "#$7")
                        {
                            thickline2 = val.Substring(3);
                            break;
                        }
                    }
                    thickl = thickline2;
                }

                if (thickl != "" && thickline != "-1")
                {
                    string[] thickar = thickl.Split('^');
                    string tl = "";
                    // Only the first name in the list chooses the border column, and a name absent
                    // from mix disables this step.
                    int asdf = mix.IndexOf(thickar[0]);
                    if (asdf != -1)
                    {
                        tl = asdf.ToString();
                    }

                    if (tl != "")
                    {
                        int thicknum = 4;
                        if (thickar.Length >= 2)
                        {
                            thicknum = int.Parse(thickar[1]);
                        }

                        string blockfield = "";

                        // When is_hapsell is false, the last row whose field still exists in that
                        // column is excluded from thickening. The scan runs upward from the last
                        // record and FieldExist skips missing names.
                        if (!is_hapsell)
                        {
                            for (int i = reccount - 1; i >= 0; i--)
                            {
                                string fiejdnm = tl + "_" + i.ToString();
                                if (axHwpCtrl.FieldExist(fiejdnm) == true)
                                {
                                    blockfield = fiejdnm;
                                    break;
                                }
                            }
                        }
                        // Stops before the last record row. Each remaining row of the column gets
                        // its whole row selected, then CellBorder runs with defaults and only the
                        // bottom border width changed.
                        for (int i = 0; i < reccount - 1; i++)
                        {
                            string fieldd = tl + "_" + i.ToString();
                            if (axHwpCtrl.FieldExist(fieldd) == true &&
                                fieldd != blockfield)
                            {
                                axHwpCtrl.MoveToField(fieldd);
                                axHwpCtrl.Run("TableCellBlockRow");

                                HWPCONTROLLib.DHwpAction ha1 = (HWPCONTROLLib.DHwpAction)
        ((object)axHwpCtrl.CreateAction("CellBorder"));

                                HWPCONTROLLib.DHwpParameterSet hps1 = (HWPCONTROLLib.DHwpParameterSet)
                                    ((object)ha1.CreateSet());

                                ha1.GetDefault(hps1);

                                hps1.SetItem("BorderWidthBottom", thicknum);

                                ha1.Execute(hps1);
                            }
                        }
                    }

                }

                send_event_progress(1);

                // A "#$8" code's first 5 characters choose the formula and the rest lists target
                // field names separated by '^'. "#$811" gives a horizontal sum, "#$812" a vertical
                // sum, "#$821" a horizontal average and "#$822" a vertical average. Each target is
                // cleared first, and other "#$8" codes only clear.
                foreach (string val in field_list)
                {
                    if (val.Length > 5 && val.Substring(0, 3) == "#$8")
                    {
                        string sum1 = val.Substring(0, 5);
                        foreach (string f in val.Substring(5).Split('^'))
                        {
                           

                                axHwpCtrl.MoveToField(f, true, true, false);
                                axHwpCtrl.Run("DeleteLine");
                                if (sum1 == "#$811")
                                {
                                    axHwpCtrl.Run("TableFormulaSumHor");
                                }
                                else if (sum1 == "#$812")
                                {
                                    axHwpCtrl.Run("TableFormulaSumVer");
                                }
                                else if (sum1 == "#$821")
                                {
                                    axHwpCtrl.Run("TableFormulaAvgHor");
                                }
                                else if (sum1 == "#$822")
                                {
                                    axHwpCtrl.Run("TableFormulaAvgVer");
                                }
                           
                        }

                    }
                }
                send_event_progress(1);


                // This second replacement round runs after the table is filled, so it also reaches
                // text that came from the records.
                if (st_old2 != null && st_old2.Count > 0)
                {
                    HWPCONTROLLib.DHwpAction ha1 = (HWPCONTROLLib.DHwpAction)
                        ((object)axHwpCtrl.CreateAction("AllReplace"));

                    HWPCONTROLLib.DHwpParameterSet hps1 = (HWPCONTROLLib.DHwpParameterSet)
                        ((object)ha1.CreateSet());

                    for (int i = 0; i < st_old2.Count; i++)
                    {
                        hps1.SetItem("FindString", st_old2[i]);
                        hps1.SetItem("ReplaceString", st_new2[i]);
                        hps1.SetItem("Direction", 2);
                        hps1.SetItem("IgnoreMessage", 1);
                        ha1.Execute(hps1);
                    }
                }

                int add_hh = 0;

                if (adjust_height)
                {
                    // The target column comes from adjcolnumidx, then the first "#$5" code.
                    // Failing both, it is the first column not in hapcols, so merged cells are not
                    // stretched.
                    string targetcol = adjcolnumidx;
                    if (targetcol == "")
                    {
                        string pp22333 = "";
                        foreach (string val in field_list)
                        {
                            if (val.Substring(0, 3) == "#$5")
                            {
                                pp22333 = val.Substring(3);
                                break;
                            }
                        }
                        targetcol = pp22333;

                        if (targetcol == "")
                        {
                            for (int i123 = 0; i123 < tablecols; i123++)
                            {
                                if (hapcols.Contains(i123.ToString()) == false)
                                {
                                    targetcol = i123.ToString();
                                    break;
                                }
                            }
                        }
                    }

                    if (targetcol != "")
                    {
                        // checkp holds the page count before any growth, and a maxpage of 0 means
                        // no page limit.
                        int checkp = axHwpCtrl.PageCount;
                        if (checkp <= maxpage || maxpage == 0)
                        {
                            List<string> retrylist = new List<string>();
                            // Makes downnum passes, growing every row of the target column one
                            // step per pass. retrylist keeps every field grown so far, across all
                            // passes.
                            for (int roop1 = 0; roop1 < downnum; roop1++)
                            {
                                for (int roop2 = 0; roop2 < reccount; roop2++)
                                {
                                    string fileno = targetcol + "_" + roop2.ToString();
                                    retrylist.Add(fileno);
                                    axHwpCtrl.MoveToField(fileno);
                                    axHwpCtrl.Run("TableCellBlockExtendAbs");
                                    axHwpCtrl.Run("TableResizeDown");
                                    // Once a growth adds a page, the grown cells are shrunk back
                                    // in reverse order. As soon as the page count returns to
                                    // checkp, all adjusting ends through the jump to ssss.
                                    if (axHwpCtrl.PageCount != checkp)
                                    {
                                        int addd = 0;
                                        for (int roop3 = retrylist.Count - 1; roop3 >= 0; roop3--)
                                        {
                                            axHwpCtrl.MoveToField(retrylist[roop3]);
                                            axHwpCtrl.Run("TableCellBlockExtendAbs");
                                            axHwpCtrl.Run("TableResizeUp");
                                            if (axHwpCtrl.PageCount == checkp)
                                            {
                                                addd++;
                                                if (addd >= 0)
                                                {
                                                    goto ssss;
                                                }
                                            }
                                        }

                                    }
                                }

                                // Outside edit mode, one dot per finished pass is appended to the
                                // progress text drawn on the panel.
                                if (yname != "")
                                {
                                    if (edit_filename == "")
                                    {
                                        if (g != null)
                                        {
                                            try
                                            {
                                                yname = yname + ".";
                                                this.panel_progress.Refresh();
                                                g.DrawString(yname, this.Font, Brushes.Black, 5, 8);
                                            }
                                            catch
                                            {

                                            }
                                        }
                                    }
                                }
                                // add_hh counts finished passes, so downnum - add_hh is what the
                                // progress bar still lacks.
                                add_hh++;
                                send_event_progress(1);
                            }
                        }
                        else
                        {
                            // When the document already exceeds maxpage, rows are shrunk pass by
                            // pass instead. This stops only when the page count equals maxpage
                            // exactly; otherwise it ends after downnum passes.
                            for (int roop1 = 0; roop1 < downnum; roop1++)
                            {
                                for (int roop2 = 0; roop2 < reccount; roop2++)
                                {
                                    string fileno = targetcol + "_" + roop2.ToString();
                                    axHwpCtrl.MoveToField(fileno);
                                    axHwpCtrl.Run("TableCellBlockExtendAbs");
                                    axHwpCtrl.Run("TableResizeUp");
                                    if (axHwpCtrl.PageCount == maxpage)
                                    {
                                        goto ssss;
                                    }
                                }

                                if (yname != "")
                                {
                                    if (edit_filename == "")
                                    {
                                        if (g != null)
                                        {
                                            try
                                            {
                                                yname = yname + ".";
                                                this.panel_progress.Refresh();
                                                g.DrawString(yname, this.Font, Brushes.Black, 5, 8);
                                            }
                                            catch
                                            {

                                            }
                                        }
                                    }
                                }
                                add_hh++;
                                send_event_progress(1);
                            }
                        }

                    }
                }

                // Every path out of height adjustment, including an early stop, continues here.
                ssss:

                if (g != null)
                {

                    // The Graphics object passed in is disposed here in every case, even when
                    // adjust_height is false.
                    g.Dispose();
                }

                // Progress for skipped passes is added at once. With downnum 5 and a stop after 2
                // passes, 3 steps are added.
                int hhh7 = downnum - add_hh;
                if (hhh7 > 0)
                {
                    add_adjh_num_progress(hhh7, 1);
                }


                axHwpCtrl.MovePos();

                // Removes the table pasted at the top when requested, and any error is ignored.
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

                // Strips the temporary names 0_1 onward from the first column. 0_0 and the names
                // in other columns stay unless listed in dellfield.
                for (int i = 1; i < reccount; i++)
                {
                    axHwpCtrl.RenameField("0_" + i.ToString(), "");
                }

                if (dellfield != null)
                {

                    foreach (string val in dellfield)
                    {
                        axHwpCtrl.RenameField(val, "");
                    }
                }

                // When jgiho is given, cell 0_0 is renamed to it and a bookmark of the same name
                // is set there.
                if (jgiho != "")
                {
                    if (axHwpCtrl.MoveToField("0_0", true, true, false))
                    {
                        axHwpCtrl.SetCurFieldName(jgiho, null, null);
                        set_bookmark(jgiho, axHwpCtrl);
                    }

                }

                if (savefilename != "")
                {

                    // savefilename is either a path or "pathレformat". After saving, the control is
                    // cleared, so callers that save the loaded document themselves must not rely
                    // on this branch.
                    string[] ws = savefilename.Split('レ');
                    if (ws.Length == 1)
                    {
                        axHwpCtrl.SaveAs(savefilename, null, null);
                    }
                    else
                    {


                        axHwpCtrl.SaveAs(ws[0], ws[1], "setcurdir:false");
                    }
                    axHwpCtrl.Clear(1);
                }

                send_event_progress(1);


                return true;
            }
            catch
            {
                // Any failure leaves the document in whatever partly filled state it reached and
                // reports only false.
                return false;
            }
        }

        /// <summary>
        /// Pads single-character entries with '0' so the string sort orders "2" before "10", then
        /// removes leading zeros and joins with ", ". For example ["10", "2", "3"] becomes "02",
        /// "03", "10", which yields "2, 3, 10". An entry of "0" becomes empty, and an empty list
        /// returns "".
        /// </summary>
        private string get_listvalue_tostring_sort(List<string> n)
        {
            List<string> f1 = new List<string>();

            foreach (string val in n)
            {
                if (val.Length == 1)
                {
                    f1.Add("0" + val);
                }
                else
                {
                    f1.Add(val);
                }
            }
            f1.Sort();

            string fvalue = "";

            foreach (string val in f1)
            {
                fvalue = fvalue + val.TrimStart('0') + ", ";
            }
            // After the loop the text ends with ", ", so trimming the space and then the comma
            // removes the final separator.
            return fvalue.TrimEnd().TrimEnd(',');
        }

        /// <summary>
        /// Builds one preview of a progress plan in axHwpCtrl1 from dbnae, which holds a header row
        /// plus records. The template is chosen from the subject: 창체 and 통합 have their own, and
        /// every other value uses lastsj_other.
        /// </summary>
        public void lastyear_sj(string subj, List<string> dbnae, string savefilename)
        {
            toolbar_hide();
            axHwpCtrl1.Run("ViewOptionPaper");
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            string yid = "";
            string hwpfile = "";
            string yname = "";
            Graphics g = panel_progress.CreateGraphics();

            // yid is always empty at this point, so this block always runs.
            if (yid == "")
            {
                yid = "$ggg";

                if (subj == "창체")
                {
                    hwpfile = @"hdb22/lastsj_ch";
                }
                else if (subj == "통합")
                {
                    hwpfile = @"hdb22/lastsj_tong";
                }
                else
                {
                    hwpfile = @"hdb22/lastsj_other";
                }

                // The preview title is also stored in savefilenameonly, which is form-level state
                // shared with other code.
                yname = savefilenameonly = "미리보기-" + subj + "-진도표";

                this.progressBar1.Value = 0;
                this.panel_progress.Visible = true;
                yname = "《 " + yname + " 》양식을 작성하고 있습니다.";
                g.DrawString(yname, this.Font, Brushes.Black, 5, 8);
            }

            List<string> st_old = new List<string>();
            List<string> st_new = new List<string>();
            List<string> st_old2 = new List<string>();
            List<string> st_new2 = new List<string>();

            List<string> dellfield = new List<string>();

            int user_maxnum = 0;
            // edit_adjmaxnum of -1 means no height-adjust passes. Height adjustment itself is
            // enabled only in edit mode, taken from edit_adjheight.
            if (edit_adjmaxnum != -1)
            {
                user_maxnum = edit_adjmaxnum;
            }

            bool user_adjheight = false;
            if (edit_filename != "")
            {

                user_adjheight = edit_adjheight;
            }
            int alist_count = dbnae.Count - 1;
            // The maximum allows 10 fixed steps, one per record and one per height pass. Value was
            // reset to 0 above, so prepos equals Maximum and the integer division gives
            // proplusvalue 1; for example 21 rows and 0 passes give Maximum 30 and 30 / 30 = 1.
            this.progressBar1.Maximum = 10 + alist_count + user_maxnum;
            int prepos = this.progressBar1.Maximum - this.progressBar1.Value;
            proplusvalue = prepos / this.progressBar1.Maximum;
            // Only in edit mode is the new maximum sent out through FormSendEvent_max.
            if (edit_filename != "")
            {
                FormSendEvent_max.Invoke(this.progressBar1.Maximum);
            }

            // Passes no replacements, an empty merge column, table-width adjustment on, "$ggg" as
            // the name for cell 0_0, and maxpage 0, meaning no page limit.
            make_line_set_field_load_db3m(dbnae,
            hwpfile,
            "",
            st_old,
            st_new,
            user_adjheight,
            user_maxnum,
            "",
            "",
            "",
            "",
            null,
            null,
            edit_past_clipboard,
            edit_dell_clipboard,
            "",
            true,
            yid,
            "",
            st_old2,
            st_new2,
            0,
            axHwpCtrl1,
            yname,
            g,
            dellfield);

            if (g != null)
            {
                g.Dispose();
            }


            // Saves whatever document axHwpCtrl1 holds after the fill.
            if (savefilename != "")
            {

                axHwpCtrl1.SaveAs(savefilename, null, null);
            }

            this.progressBar1.Value = this.progressBar1.Maximum;
            this.panel_progress.Visible = false;
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;

            return;
        }

        /// <summary>
        /// Same flow as lastyear_sj with a fixed template and title. It passes "영역" in the
        /// merge-column position, so consecutive equal 영역 values are the candidates for merging.
        /// </summary>
        public void lastyear_sj_changche_hak(List<string> dbnae, string savefilename)
        {
            toolbar_hide();
            axHwpCtrl1.Run("ViewOptionPaper");
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            string yid = "";
            string hwpfile = "";
            string yname = "";
            Graphics g = panel_progress.CreateGraphics();
            if (yid == "")
            {
                yid = "$ggg";

                hwpfile = @"hdb22/lastsj_chh";


                yname = savefilenameonly = "작년자료-창체진도표-학교공유";

                this.progressBar1.Value = 0;
                this.panel_progress.Visible = true;
                yname = "《 " + yname + " 》양식을 작성하고 있습니다.";
                g.DrawString(yname, this.Font, Brushes.Black, 5, 8);
            }

            List<string> st_old = new List<string>();
            List<string> st_new = new List<string>();
            List<string> st_old2 = new List<string>();
            List<string> st_new2 = new List<string>();

            List<string> dellfield = new List<string>();

            int user_maxnum = 0;
            if (edit_adjmaxnum != -1)
            {
                user_maxnum = edit_adjmaxnum;
            }

            bool user_adjheight = false;
            if (edit_filename != "")
            {

                user_adjheight = edit_adjheight;
            }
            int alist_count = dbnae.Count - 1;
            this.progressBar1.Maximum = 10 + alist_count + user_maxnum;
            int prepos = this.progressBar1.Maximum - this.progressBar1.Value;
            proplusvalue = prepos / this.progressBar1.Maximum;
            if (edit_filename != "")
            {
                FormSendEvent_max.Invoke(this.progressBar1.Maximum);
            }

            make_line_set_field_load_db3m(dbnae,
            hwpfile,
            "",
            st_old,
            st_new,
            user_adjheight,
            user_maxnum,
            "영역",
            "",
            "",
            "",
            null,
            null,
            edit_past_clipboard,
            edit_dell_clipboard,
            "",
            true,
            yid,
            "",
            st_old2,
            st_new2,
            0,
            axHwpCtrl1,
            yname,
            g,
            dellfield);

            if (g != null)
            {
                g.Dispose();
            }

            if (savefilename != "")
            {

                axHwpCtrl1.SaveAs(savefilename, null, null);
            }

            this.progressBar1.Value = this.progressBar1.Maximum;
            this.panel_progress.Visible = false;
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;

            return;
        }


        /// <summary>
        /// Creates a working folder and writes one preview file for each table in each database of
        /// dblist. It then calls hapchigi_hfile on that folder. An empty folder path aborts before
        /// any database is opened.
        /// </summary>
        public void preview_damin_jundam(List<string> dblist,string jj)
        {
            string pathd = make_hap_dir();
            if (pathd == "")
            {
                return;
            }

            // jj "1" selects the homeroom title and "2" the subject-teacher title. Any other value
            // leaves savefilenameonly_more unchanged.
            if (jj == "1")
            {
                savefilenameonly_more = "담임 진도표 미리보기";
            }
            else if (jj == "2")
            {
                savefilenameonly_more = "전담 진도표 미리보기";
            }

            // year_table.mdb is opened once and shared by every date lookup across all databases.
            OleDbConnection Conny = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;" +
                "Data Source=year_table.mdb");
            Conny.Open();

            foreach (string val in dblist)
            {
                // Each database is opened, processed and closed in turn, so only one is open
                // besides year_table.mdb.
                OleDbConnection Conn = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;" +
                 "Data Source=" + val);
                Conn.Open();
                preview_damin_jundam_db(pathd, val, Conn, Conny);

                Conn.Close();
            }

            Conny.Close();

            hapchigi_hfile(pathd, "", "", true, false, true);


            toolbar_hide();
            axHwpCtrl1.Run("ViewOptionPaper");
        }

        /// <summary>
        /// Lists the user tables of one database, skipping empty names and names containing
        /// "TMPCLP". Each table becomes one preview document saved under dbpath.
        /// </summary>
        private void preview_damin_jundam_db(string dbpath,string dbb,
            OleDbConnection Conn,OleDbConnection Conny)
        {
            List<string> table_list = new List<string>();
            DataTable dt = Conn.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, new object[] { null, null, null, "TABLE" });

            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // Column 2 of the schema row is the table name.
                string viewname = dt.Rows[i].ItemArray[2].ToString();

                if (viewname != "" && viewname.Contains("TMPCLP") == false)
                {
                    table_list.Add(viewname);
                }
            }

            // The semester suffix becomes "-2학기" when the database string contains a '2' anywhere,
            // including folder parts, and "-1학기" otherwise.
            string numk = "-1학기";

            if (dbb.Contains("2"))
            {
                numk = "-2학기";
            }

            foreach (string val in table_list)
            {
                string sbjf = fix_sj_subjname(val) + numk;
          

                    List<string> ar4 = new List<string>();
                    // The header's 11 names line up with the 11 columns selected below, which
                    // makes the 'も' rows the format the filler expects.
                    ar4.Add("날짜も단원も학습내용も해당も전체も쪽수も보조쪽も준비물も비고も주제어も성취기준");

                    // The table name is bracket-quoted with ']' doubled, so names containing ']'
                    // still form a valid identifier. Rows come ordered by sno.
                    OleDbCommand Cmd = new OleDbCommand
                  ("Select sgno, sdan, ssub, scs, sct, sgs, sgt, sjun, stjun, sp_t, sp3 From [" + val.Replace("]", "]]") + 
                  "] order by sno", Conn);
                    OleDbDataReader Rdr = Cmd.ExecuteReader();
                    while (Rdr.Read())
                    {
                        // The first column, a period number, is turned into a date string through
                        // year_table; the other ten values are copied as text.
                        ar4.Add(conv_sgno_mmdd(Rdr[0].ToString(), Conny) +
                            "も" + Rdr[1].ToString() +
                            "も" + Rdr[2].ToString() +
                            "も" + Rdr[3].ToString() +
                            "も" + Rdr[4].ToString() +
                             "も" + Rdr[5].ToString() +
                              "も" + Rdr[6].ToString() +
                              "も" + Rdr[7].ToString() +
                              "も" + Rdr[8].ToString() +
                              "も" + Rdr[9].ToString() +
                              "も" + Rdr[10].ToString()
                            );
                    }
                    Rdr.Close();


                // The output name is the table name followed directly by the database string dbb.
                // For example table "국" with dbb "sj1.mdb" gives "<dbpath>\국sj1.mdb".
                preview_damin_jundam_hwp(ar4, dbpath + @"\" + val + dbb, sbjf);
            }
        }

        /// <summary>
        /// Same flow as lastyear_sj with the pre_sj template. Before filling, the placeholder
        /// "◈교과명" is replaced by the subject title.
        /// </summary>
        private void preview_damin_jundam_hwp(List<string> dbnae, 
  string savefilename,string subjname)
        {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            string yid = "";
            string hwpfile = "";
            string yname = "";
            Graphics g = panel_progress.CreateGraphics();
            if (yid == "")
            {
                yid = "$ggg";

                hwpfile = @"hdb22/pre_sj";

                yname = savefilenameonly = subjname;

                this.progressBar1.Value = 0;
                this.panel_progress.Visible = true;
                yname = "《 " + yname + " 》양식을 작성하고 있습니다.";
                g.DrawString(yname, this.Font, Brushes.Black, 5, 8);
            }





            List<string> st_old = new List<string>();
            List<string> st_new = new List<string>();
            List<string> st_old2 = new List<string>();
            List<string> st_new2 = new List<string>();

            st_old.Add("◈교과명");
            st_new.Add(subjname);

            List<string> dellfield = new List<string>();

            int user_maxnum = 0;
            if (edit_adjmaxnum != -1)
            {
                user_maxnum = edit_adjmaxnum;
            }

            bool user_adjheight = false;
            if (edit_filename != "")
            {

                user_adjheight = edit_adjheight;
            }
            int alist_count = dbnae.Count - 1;
            this.progressBar1.Maximum = 10 + alist_count + user_maxnum;
            int prepos = this.progressBar1.Maximum - this.progressBar1.Value;
            proplusvalue = prepos / this.progressBar1.Maximum;
            if (edit_filename != "")
            {
                FormSendEvent_max.Invoke(this.progressBar1.Maximum);
            }

            make_line_set_field_load_db3m(dbnae,
            hwpfile,
            "",
            st_old,
            st_new,
            user_adjheight,
            user_maxnum,
            "",
            "",
            "",
            "",
            null,
            null,
            edit_past_clipboard,
            edit_dell_clipboard,
            "",
            true,
            yid,
            "",
            st_old2,
            st_new2,
            0,
            axHwpCtrl1,
            yname,
            g,
            dellfield);

            if (g != null)
            {
                g.Dispose();
            }


            if (savefilename != "")
            {

                axHwpCtrl1.SaveAs(savefilename, null, null);
            }

            this.progressBar1.Value = this.progressBar1.Maximum;
            this.panel_progress.Visible = false;
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;

        }

        /// <summary>
        /// A one-character name is expanded with CH.convert_tolongname. A name with exactly one '_'
        /// is read as grade at character 0, subject code at character 1, and class after the
        /// underscore. For example "3국_2" gives the long name of "국" followed by "(3학년 2반)".
        /// </summary>
        private string fix_sj_subjname(string a)
        {
            if (a.Length == 1)
            {
                return CH.convert_tolongname(a);
            }
            else
            {
                try
                {
                    string[] ns1 = a.Split('_');
                    if (ns1.Length == 2)
                    {
                        return CH.convert_tolongname(ns1[0][1].ToString()) + "(" + ns1[0][0].ToString()
                            + "학년 " + ns1[1] + "반)";
                    }
                    else
                    {
                        // Names with no underscore or with several underscores are returned
                        // unchanged.
                        return a;
                    }
                }
                catch
                {
                    // A part before '_' shorter than 2 characters throws on indexing, and the name
                    // is then returned unchanged.
                    return a;
                }
            }
        }

        /// <summary>
        /// Looks up a period number in year_table and returns "adate(aday)-" followed by
        /// fix_chasi_p1 of achasi, using only the first matching row. An empty input or no match
        /// returns "".
        /// </summary>
        private string conv_sgno_mmdd(string sgno, OleDbConnection Conny)
        {
            if (sgno == "")
            {
                return "";
            }

            string chasi = "";

            // The value is bound as a parameter rather than concatenated into the query text.
            OleDbCommand Cmd3 = new OleDbCommand("Select adate, aday, achasi From" +
                " year_table Where anow = ?", Conny);
            Cmd3.Parameters.AddWithValue("@anow", sgno);
            OleDbDataReader Rdr3;
            Rdr3 = Cmd3.ExecuteReader();
            while (Rdr3.Read())
            {
                chasi = Rdr3[0].ToString() + "(" + Rdr3[1].ToString() + ")" + "-" + fix_chasi_p1(Rdr3[2].ToString());
                break;
            }

            // The reader is closed before returning, because the same shared connection serves the
            // next lookup.
            Rdr3.Close();
            return chasi;
        }
    }
}
