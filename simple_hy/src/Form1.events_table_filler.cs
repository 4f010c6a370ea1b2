/*
 * Fills a table in an HWP document through the AxHwpCtrl control. makedb_hangsa2 opens or copies a
 * template, lays out six blocks of numbered cells whose width depends on maxgysi, grows the data
 * rows to match the 'も'-delimited records in dbarr, and writes each value into a cell named
 * "column_row". Cell values 6 and 11 go to the two merge-and-label helpers, and value 0 in certain
 * columns goes to the fill helper. Column order, merged columns, thick borders, formulas and the
 * growing column come from template field names starting with "#$" unless a parameter overrides
 * them. Progress is reported after each stage, and the result can be saved and cleared.
 */
using HWPCONTROLLib;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using dravalio.schoolmaster.kjuclass;
using dravalio.schoolmaster.hmake_hamsu;
using dravalio.schoolmaster.g_siilsu_get;
using dravalio.schoolmaster.smhamsu;
using dravalio.web_hamsu;
using System.Drawing;
using dravalio.schoolmaster.inicls;
using dravalio.kju_zip_class;
using System.Data.OleDb;
using AxHWPCONTROLLib;
using dravalio.schoolmaster.db_out_in;
using dravalio.schoolmaster.ss_mhangsa;
using dravalio.schoolmaster.setting_ban;
using dravalio.schoolmaster.sj_jaegusung;
using dravalio.schoolmaster.tukbulsil;


namespace dravalio.schoolmaster.simple_hy
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Returns true when every stage completes. It returns false when dbarr is null or empty,
        /// when no file name results, or when anything throws, because the whole body sits in one
        /// catch-all. dbarr[0] is the header of column names and each later entry is one record;
        /// both are split on 'も', so the table gets dbarr.Count - 1 data rows. The Graphics passed
        /// in is disposed here, so the caller must not use it afterwards. st_new and st_new2 are
        /// read at the same indexes as st_old and st_old2, so each must be at least as long as its
        /// partner.
        /// </summary>
        private bool makedb_hangsa2(List<string> dbarr, string hwpfile, string open_file, List<string> st_old, List<string> st_new,
            bool adjust_height, int downnum, string hap_colume, string thickline, string adjcolnumidx,
            string savefilename, List<string> insertfile_inbookmark, List<string> dellbookmark, bool past_clipboard, bool delet_pasted,
            string adjust_paperblank, bool adjust_tablewidth, string jgiho, string bookmarkfiledir,
            List<string> st_old2, List<string> st_new2, int maxpage, AxHwpCtrl axHwpCtrl, string bigoo, string yname, Graphics g, int maxgysi)
        {
            try
            {
                if (dbarr == null || dbarr.Count == 0)
                {
                    return false;
                }

                // Number of records, which is also the number of table rows named from 0_0 on; for
                // example, a header plus 12 records gives 12.
                int arrcount = dbarr.Count - 1;
                int coloncount = dbarr[0].Split('も').Length;

                string old_filename = "";
                // When pre_openfile is set, the document already loaded in axHwpCtrl is used as
                // is. Otherwise testfile comes first, then open_file, then a new copy of the
                // template hwpfile.
                if (!pre_openfile)
                {
                    if (testfile != "")
                    {
                        old_filename = testfile;
                        axHwpCtrl.RegisterModule("FilePathCheckDLL", modulename);
                        axHwpCtrl.Open(old_filename);
                    }
                    else if (open_file == "")
                    {
                        if (edit_filename == "")
                        {
                            // A bare file name with no folder part is read from the hdb folder; a
                            // name that includes a folder is copied from where it points.
                            string fpe = Path.GetFileName(hwpfile);
                            string first_path = "";
                            if (fpe == hwpfile)
                            {
                                first_path = "hdb/";
                            }
                            string post_path = "bin2/";
                            // Picks the first name in bin2 that does not exist yet by appending 0
                            // to 199, and copies the template there, so later edits go to the
                            // copy. For example, with bin2/plan.hwp0 already present, the copy
                            // becomes bin2/plan.hwp1.
                            for (int sx = 0; sx < 200; sx++)
                            {
                                old_filename = post_path + fpe + sx;
                                if (!File.Exists(old_filename))
                                {
                                    File.Copy(first_path + hwpfile, old_filename, true);
                                    break;
                                }
                            }

                            set_page_margine_usersetting(old_filename);
                        }
                        else
                        {
                            old_filename = edit_filename;
                        }

                        if (old_filename == "") { return false; }

                        // With a paper-blank setting, the file goes through
                        // set_tablewidth_to_pagewidth_allcell_usingxml instead of a direct Open;
                        // the two branches are alternatives, not successive steps.
                        if (adjust_paperblank != "")
                        {
                            set_tablewidth_to_pagewidth_allcell_usingxml(false, old_filename, old_filename, true);
                        }
                        else
                        {
                            axHwpCtrl.RegisterModule("FilePathCheckDLL", modulename);
                            axHwpCtrl.Open(old_filename);
                        }
                    }
                    else
                    {
                        // A caller-supplied open_file is only passed to the table-width step when
                        // adjust_paperblank is set; this branch does not call Open itself.
                        old_filename = open_file;

                        if (adjust_paperblank != "")
                        {
                            set_tablewidth_to_pagewidth_allcell_usingxml(false, "", old_filename, true);
                        }
                    }
                }
                set_printhml_font(true, false, true, false, axHwpCtrl);

                // Value passed to seperate_col below. It is 4 by default and maxgysi - 2 for
                // maxgysi 7 to 10, so maxgysi 9 gives 7.
                int first_start = 4;
                if (maxgysi == 7) { first_start = 5; }
                else if (maxgysi == 8) { first_start = 6; }
                else if (maxgysi == 9) { first_start = 7; }
                else if (maxgysi == 10) { first_start = 8; }
                // Template blocks are numbered 1 to 6, and a block whose ##j1 field is missing is
                // skipped entirely.
                for (int j = 1; j <= 6; j++)
                {
                    string fieldname1 = "##" + j + "1";
                    if (axHwpCtrl.MoveToField(fieldname1))
                    {
                        string thegongom_field = "##" + j + "0";
                        // Starts a block at the field and moves two cells down before seperate_col
                        // runs on that selection.
                        axHwpCtrl.Run("TableCellBlockExtendAbs");
                        axHwpCtrl.Run("TableLowerCell");
                        axHwpCtrl.Run("TableLowerCell");
                        seperate_col(first_start, axHwpCtrl);

                        axHwpCtrl.MoveToField(thegongom_field);
                        axHwpCtrl.Run("TableCellBlockExtendAbs");
                        axHwpCtrl.Run("TableLowerCell");
                        axHwpCtrl.Run("TableLowerCell");
                        // Extends the selection across maxgysi columns so TableDistributeCellWidth
                        // gives them equal widths.
                        for (int n = 1; n < maxgysi; n++)
                        {
                            axHwpCtrl.Run("TableRightCell");
                        }
                        axHwpCtrl.Run("TableDistributeCellWidth");

                        // Only the widest layout, maxgysi 10, changes the cell margin of ##j2
                        // before numbering.
                        if (maxgysi == 10)
                        {
                            set_table_cell_margin("##" + j + "2", 0, -1, -1, -1, axHwpCtrl);
                        }

                        // Numbers the header cells from 1 to maxgysi. The ##j0 cell gets 1, and
                        // each cell to its right is named ##j_n and given n, so maxgysi 8 yields
                        // ##j0, ##j_2 and so on up to ##j_8.
                        axHwpCtrl.MoveToField(thegongom_field);
                        axHwpCtrl.PutFieldText(thegongom_field, "1");
                        for (int n = 2; n <= maxgysi; n++)
                        {
                            axHwpCtrl.Run("TableRightCell");
                            string mfield = "##" + j + "_" + n;
                            axHwpCtrl.SetCurFieldName(mfield);
                            axHwpCtrl.PutFieldText(mfield, n.ToString());
                        }
                    }
                }

                // First replacement pass. It runs on the template before any record is written, so
                // it cannot change record text; one AllReplace action and parameter set are reused
                // for every pair.
                if (st_old != null && st_old.Count > 0)
                {
                    DHwpAction Act = (DHwpAction)axHwpCtrl.CreateAction("AllReplace");
                    DHwpParameterSet Pset = (DHwpParameterSet)Act.CreateSet();
                    for (int j = 0; j < st_old.Count; j++)
                    {
                        Pset.SetItem("FindString", st_old[j]);
                        Pset.SetItem("ReplaceString", st_new[j]);
                        Pset.SetItem("Direction", 2);
                        Pset.SetItem("IgnoreMessage", 1);
                        Act.Execute(Pset);
                    }
                }

                // An empty bigoo deletes the two template rows that hold $$1b and $$1b2; otherwise
                // the text goes into $$1b2 and both rows stay.
                if (bigoo == "")
                {
                    axHwpCtrl.MoveToField("$$1b");
                    axHwpCtrl.Run("TableDeleteRow");
                    axHwpCtrl.MoveToField("$$1b2");
                    axHwpCtrl.Run("TableDeleteRow");
                }
                else
                {
                    axHwpCtrl.PutFieldText("$$1b2", bigoo);
                }

                List<string> fieldcomlist = new List<string>();
                // Field names come back separated by character 0x02. A name longer than three
                // characters such as "#$4a^b&#$6c" yields the pieces "#$4a^b" and "#$6c". Pieces
                // shorter than three characters are dropped, which keeps the later Substring(0, 3)
                // checks in range.
                string[] kfields = axHwpCtrl.GetFieldList().Split('\x02');
                foreach (string kth in kfields)
                {
                    if (kth.Length > 3 && kth.Substring(0, 2) == "#$")
                    {
                        string[] groups = kth.Split('&');

                        foreach (string kth2 in groups)
                        {
                            if (kth2.Length >= 3) fieldcomlist.Add(kth2);
                        }
                    }
                }

                send_event_progress(1);

                dell_titelcell(axHwpCtrl);

                // Pasting happens only when the option is on and the clipboard holds text.
                if (past_clipboard && Clipboard.GetText() != "")
                {
                    paste_clipboard_top("", axHwpCtrl);
                }

                // Counts the cells of the data row by moving right from 0_0 until
                // GetTableCellAddr(0) returns 0 again. The count is the number of moves plus one,
                // so it is at most 501, and a five-cell row gives 5.
                int cell_width_count = 1;
                axHwpCtrl.MoveToField("0_0");
                for (int j = 0; j < 500; j++)
                {
                    axHwpCtrl.Run("TableRightCell");
                    if (axHwpCtrl.GetTableCellAddr(0) == 0)
                    {
                        break;
                    }
                    cell_width_count++;
                }

                // "-1" as the first entry turns insertion off, and an empty first entry inserts
                // from bookmarkfiledir through the one-argument overload. Otherwise each entry
                // holds two 'レ'-separated parts that are passed in order, and entries without the
                // separator are skipped.
                if (insertfile_inbookmark != null && insertfile_inbookmark.Count > 0 && insertfile_inbookmark[0] != "-1")
                {
                    if (insertfile_inbookmark[0] == "")
                    {
                        insert_file_to_bookmark(bookmarkfiledir, axHwpCtrl);
                    }
                    else
                    {
                        foreach (string min in insertfile_inbookmark)
                        {
                            string[] inbkfs = min.Split('レ');
                            if (inbkfs.Length > 1)
                            {
                                insert_file_to_bookmark(inbkfs[0], inbkfs[1], bookmarkfiledir, axHwpCtrl);
                            }
                        }
                    }
                }

                // Empty names are skipped; every other name is passed to delete_bookmark with
                // true.
                if (dellbookmark != null && dellbookmark.Count > 0)
                {
                    foreach (string kth in dellbookmark)
                    {
                        if (kth != "")
                        {
                            delete_bookmark(kth, true, axHwpCtrl);
                        }
                    }
                }

                send_event_progress(1);

                // fieldorderlist maps each template column position to an index into a record.
                // Without a #$4 tag, record order is used as is. With one, the '^'-separated names
                // are looked up in the header, and a name that is not found gives -1, which leaves
                // that column unwritten. Example: header "dayもtitleもplace" with tag "#$4title^day"
                // gives [1, 0].
                List<int> fieldorderlist = new List<int>();
                string col_order = "";
                List<string> orderfield = new List<string>();
                List<string> elcols = new List<string>(dbarr[0].Split('も'));
                foreach (string fth in fieldcomlist)
                {
                    if (fth.Substring(0, 3) == "#$4")
                    {
                        col_order = fth.Substring(3);
                        break;
                    }
                }

                if (col_order == "")
                {
                    orderfield = elcols;
                    for (int j = 0; j < elcols.Count; j++)
                    {
                        fieldorderlist.Add(j);
                    }
                }
                else
                {
                    orderfield = new List<string>(col_order.Split('^'));
                    for (int j = 0; j < orderfield.Count; j++)
                    {
                        int ind = elcols.IndexOf(orderfield[j]);
                        fieldorderlist.Add(ind);
                    }
                }

                send_event_progress(1);

                int orderfieldcount = fieldorderlist.Count;
                axHwpCtrl.MoveToField("0_0");
                // Grows the table to arrcount rows. Row 1 is the template's second row, reached
                // with TableLowerCell; every later row is appended. Each new row's first cell is
                // named 0_ck so the row can be found again. With two or more records, the template
                // therefore needs at least two rows starting at 0_0.
                for (int ck = 1; ck < arrcount; ck++)
                {
                    string fieldname = "0_" + ck;
                    if (ck == 1)
                    {
                        axHwpCtrl.Run("TableLowerCell");
                    }
                    else
                    {
                        axHwpCtrl.Run("TableAppendRow");
                    }
                    axHwpCtrl.SetCurFieldName(fieldname);
                }
                send_event_progress(1);

                // 색상..
                int no_color = System.Drawing.ColorTranslator.ToWin32(Color.Gainsboro);
                // Win32 colour values for the special cells: Gainsboro for value 0, Azure for 6
                // and Lavender for 11.
                int j_color = System.Drawing.ColorTranslator.ToWin32(Color.Azure);
                int hable_color = System.Drawing.ColorTranslator.ToWin32(Color.Lavender);

                axHwpCtrl.MoveToField("0_0");
                for (int ck = 0; ck < arrcount; ck++)
                {
                    List<string> jfields = new List<string>();
                    List<string> munhwafields = new List<string>();
                    List<string> nofields = new List<string>();

                    string fieldname = "0_" + ck;
                    // Record ck is read from dbarr[ck + 1] because entry 0 is the header. A record
                    // with fewer parts than the largest index in fieldorderlist throws, and the
                    // method returns false.
                    string[] dbarr1 = dbarr[ck + 1].Split('も');
                    axHwpCtrl.MoveToField(fieldname);
                    int ordervalue = fieldorderlist[0];
                    if (ordervalue != -1)
                    {
                        // Rows 0 and 1 come from the template, so an empty value there deletes the
                        // cell's existing line. In appended rows an empty value is simply not
                        // written.
                        if (ck < 2 && dbarr1[fieldorderlist[0]] == "")
                        {
                            axHwpCtrl.MoveToField(fieldname);
                            axHwpCtrl.Run("DeleteLine");
                        }
                        else
                        {
                            axHwpCtrl.PutFieldText(fieldname, dbarr1[fieldorderlist[0]]);
                        }
                    }

                    // Walks the remaining columns from left to right and names each cell
                    // column_row (for example 3_5) as it goes, so every cell gets a name even when
                    // no value is written.
                    for (int cj = 1; cj < cell_width_count; cj++)
                    {
                        fieldname = cj.ToString() + "_" + ck;
                        axHwpCtrl.Run("TableRightCell");
                        axHwpCtrl.SetCurFieldName(fieldname);

                        // Cells past the mapped columns, and cells in columns mapped to -1, get no
                        // value; in rows 0 and 1 their text is also cleared.
                        if (cj < orderfieldcount)
                        {
                            ordervalue = fieldorderlist[cj];
                            if (ordervalue != -1)
                            {
                                if (ck < 2 && dbarr1[ordervalue] == "")
                                {
                                    axHwpCtrl.MoveToField(fieldname);
                                    axHwpCtrl.Run("DeleteLine");
                                }
                                else if (dbarr1[ordervalue] == "0")
                                {
                                    // A 0 value is never written into the cell. In rows 0 and 1 it
                                    // also deletes the existing line.
                                    if (ck < 2)
                                    {
                                        axHwpCtrl.MoveToField(fieldname);
                                        axHwpCtrl.Run("DeleteLine");
                                    }
                                    // Fill starts lie at column 3 plus a multiple of maxgysi, six
                                    // in all; for maxgysi 9 they are 3, 12, 21, 30, 39 and 48. A 0
                                    // in any other column leaves the cell untouched. With maxgysi
                                    // other than 8, 9 or 10, no fill is collected.
                                    if (maxgysi == 8)
                                    {
                                        if (cj == 3 || cj == 11 || cj == 19 || cj == 27 || cj == 35 || cj == 43)
                                        {
                                            nofields.Add(fieldname);
                                        }
                                        else
                                        {
                                            continue;
                                        }
                                    }
                                    else if (maxgysi == 9)
                                    {
                                        if (cj == 3 || cj == 12 || cj == 21 || cj == 30 || cj == 39 || cj == 48)
                                        {
                                            nofields.Add(fieldname);
                                        }
                                        else
                                        {
                                            continue;
                                        }
                                    }
                                    else if (maxgysi == 10)
                                    {
                                        if (cj == 3 || cj == 13 || cj == 23 || cj == 33 || cj == 43 || cj == 53)
                                        {
                                            nofields.Add(fieldname);
                                        }
                                        else
                                        {
                                            continue;
                                        }
                                    }

                                }
                                else if (dbarr1[ordervalue] == "6")
                                {
                                    // Values 6 and 11 are only listed here. Merging waits until
                                    // the row walk ends, because merging during the walk would
                                    // change which cell TableRightCell reaches next.
                                    jfields.Add(fieldname);
                                }
                                else if (dbarr1[ordervalue] == "11")
                                {
                                    munhwafields.Add(fieldname);
                                }
                                else
                                {
                                    axHwpCtrl.PutFieldText(fieldname, dbarr1[ordervalue]);
                                }
                            }
                            else
                            {
                                if (ck < 2)
                                {
                                    axHwpCtrl.PutFieldText(fieldname, "");
                                    axHwpCtrl.MoveToField(fieldname);
                                    axHwpCtrl.Run("DeleteLine");
                                }
                            }
                        }
                        else
                        {
                            if (ck < 2)
                            {
                                axHwpCtrl.PutFieldText(fieldname, "");
                                axHwpCtrl.MoveToField(fieldname);
                                axHwpCtrl.Run("DeleteLine");
                            }
                        }
                    }

                    // Each 6 cell is coloured Azure, labelled, and merged with the maxgysi - 1
                    // cells to its right. Each 11 cell gets the same treatment in Lavender with
                    // the label passed in. The 0 cells are then filled across maxgysi cells
                    // without merging.
                    foreach (string kth in jfields)
                    {
                        set_backcolor_j_hangsa2(kth, j_color, maxgysi, axHwpCtrl);
                    }
                    foreach (string kth in munhwafields)
                    {
                        set_backcolor_j_hangsa3(kth, hable_color, maxgysi, axHwpCtrl, "월간행사");
                    }
                    set_backcolor_no_hangsa2(nofields, no_color, maxgysi, axHwpCtrl);

                    // Per-record progress, separate from the stage steps sent through
                    // send_event_progress.
                    add_dbnum_num_progress();
                } // db 개수만큼 반복..

                // Header only, with no records: the fill loop did not run, so the lines in every
                // cell of row 0 are cleared and the second template row is deleted. With one
                // record, only the unused second template row is deleted.
                if (dbarr.Count == 1)
                {
                    axHwpCtrl.MoveToField("0_0");
                    axHwpCtrl.Run("DeleteLine");
                    for (int j = 1; j < cell_width_count; j++)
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
                    axHwpCtrl.MoveToField("0_0");
                    axHwpCtrl.Run("TableLowerCell");
                    axHwpCtrl.Run("TableDeleteRow");
                }

                send_event_progress(1);

                // 빈줄 줄이기..
                axHwpCtrl.MoveToField("0_0");
                // Blocks cells starting at 0_0, then resizes the block down one step and back up
                // one step.
                axHwpCtrl.Run("TableCellBlock");
                axHwpCtrl.Run("TableCellBlockExtend");
                axHwpCtrl.Run("TableCellBlockExtend");
                axHwpCtrl.Run("TableResizeDown");
                axHwpCtrl.Run("TableResizeUp");

                // 행병합..
                axHwpCtrl.MoveToField("0_0");

                // Merge columns. hap_colume "-1" turns merging off, and an empty value falls back
                // to the #$6 tag; otherwise the value is a '^'-separated list of header names.
                // Each name becomes its position in orderfield, which is the column number used in
                // cell names, and unknown names are dropped.
                string row_hapcol = hap_colume;
                if (row_hapcol == "" && hap_colume != "-1")
                {
                    string hangha_column = "";
                    foreach (string fth in fieldcomlist)
                    {
                        if (fth.Substring(0, 3) == "#$6")
                        {
                            hangha_column = fth.Substring(3);
                            break;
                        }
                    }

                    row_hapcol = hangha_column;
                }
                List<string> selcol_n = new List<string>(); // 합쳐질 셀네임

                if (row_hapcol != "" && hap_colume != "-1")
                {
                    string[] hap_split5 = row_hapcol.Split('^');

                    for (int ck = 0; ck < hap_split5.Length; ck++)
                    {
                        int order = orderfield.IndexOf(hap_split5[ck]);
                        if (order != -1)
                        {
                            selcol_n.Add(order.ToString());
                        }
                    }

                    // Scans each merge column from top to bottom, comparing cell text. Every run
                    // of two or more equal values is recorded as "first fieldレtextレlength".
                    // Example: texts A, A, B, B, B, C in column 2 give "2_0レAレ2" and "2_2レBレ3".
                    List<string> mergedata = new List<string>();
                    string fieldname = "";
                    foreach (string gth in selcol_n)
                    {
                        int say = 0;
                        string oldstr = "";
                        string first_field = "";
                        for (int limit = 0; limit < arrcount; limit++)
                        {
                            fieldname = gth + "_" + limit;
                            string fieldtval = axHwpCtrl.GetFieldText(fieldname).ToString();
                            if (limit == 0)
                            {
                                oldstr = fieldtval;
                                say = 1;
                                first_field = fieldname;
                                continue;
                            }
                            else
                            {
                                if (oldstr == fieldtval)
                                {
                                    say = say + 1;
                                }
                                else
                                {
                                    if (say > 1)
                                    {
                                        mergedata.Add(first_field + "レ" + oldstr + "レ" + say.ToString());
                                    }
                                    oldstr = fieldtval;
                                    say = 1;
                                    first_field = fieldname;
                                }
                            }
                        }

                        // Records the run that reaches the last row, which the loop above never
                        // closes.
                        if (say > 1)
                        {
                            mergedata.Add(first_field + "レ" + oldstr + "レ" + say.ToString());
                        }
                    }
                    for (int mj = 0; mj < mergedata.Count; mj++)
                    {
                        string[] merss = mergedata[mj].Split('レ');
                        axHwpCtrl.MoveToField(merss[0]);
                        axHwpCtrl.Run("TableCellBlockExtendAbs");
                        int rowspan = int.Parse(merss[2]);
                        // Extends the block down rowspan - 1 cells, merges them, and then writes
                        // the run's text into the merged cell through the first field's name.
                        for (int mm = rowspan - 1; mm > 0; mm--)
                        {
                            axHwpCtrl.Run("TableLowerCell");
                        }
                        axHwpCtrl.Run("TableMergeCell");
                        axHwpCtrl.PutFieldText(merss[0], merss[1]);
                    }
                }


                send_event_progress(1);


                // 수평..
                string thkcol = thickline;
                // Thick row borders. thickline "-1" turns them off, and an empty value falls back
                // to the #$7 tag. The value is "column" or "column^width"; only the first name is
                // used, and the width defaults to 4.
                if (thickline == "" && thickline != "-1")
                {
                    string thickcolumn = "";
                    foreach (string fth in fieldcomlist)
                    {
                        if (fth.Substring(0, 3) == "#$7")
                        {
                            thickcolumn = fth.Substring(3);
                            break;
                        }
                    }

                    thkcol = thickcolumn;
                }

                if (thkcol != "" && thickline != "-1")
                {
                    string[] hap_split3 = thkcol.Split('^');

                    string selcol_n2 = "";
                    int order = orderfield.IndexOf(hap_split3[0]);
                    if (order != -1)
                    {
                        selcol_n2 = order.ToString();
                    }

                    if (selcol_n2 != "")
                    {
                        int cast_width = 4;
                        if (hap_split3.Length >= 2)
                        {
                            cast_width = int.Parse(hap_split3[1]);
                        }

                        string mostbottom = "";
                        // Scans up from the last row for the lowest cell in that column that still
                        // exists as a field; that row keeps its border.
                        for (int xy = arrcount - 1; xy >= 0; xy--)
                        {
                            string fieldname = selcol_n2 + "_" + xy;
                            if (axHwpCtrl.FieldExist(fieldname))
                            {
                                mostbottom = fieldname;
                                break;
                            }
                        }

                        // Rows 0 to arrcount - 2 whose cell in the column still exists as a field
                        // get the wider bottom border across the whole row; cells whose field is
                        // gone are skipped.
                        for (int j = 0; j < arrcount - 1; j++)
                        {
                            string fieldname = selcol_n2 + "_" + j;
                            if (axHwpCtrl.FieldExist(fieldname) && fieldname != mostbottom)
                            {
                                axHwpCtrl.MoveToField(fieldname);
                                axHwpCtrl.Run("TableCellBlockRow");
                                DHwpAction hwAction = (DHwpAction)axHwpCtrl.CreateAction("CellBorder");
                                DHwpParameterSet hwParamCell = (DHwpParameterSet)hwAction.CreateSet();
                                hwAction.GetDefault(hwParamCell);
                                hwParamCell.SetItem("BorderWidthBottom", cast_width);
                                hwAction.Execute(hwParamCell);
                            }
                        }
                    }
                }

                send_event_progress(1);

                // Formula tags are "#$8", a two-digit code, then '^'-separated field names; for
                // example, "#$812a^b" clears a and b and puts a vertical sum in each. Codes 11,
                // 12, 21 and 22 give horizontal sum, vertical sum, horizontal average and vertical
                // average. Any other code only clears the cells.
                foreach (string fth in fieldcomlist)
                {
                    if (fth.Length > 5)
                    {
                        if (fth.Substring(0, 3) == "#$8")
                        {
                            string functioncol = fth.Substring(0, 5);
                            string[] funfieldarr = fth.Substring(5).Split('^');
                            for (int fs = 0; fs < funfieldarr.Length; fs++)
                            {
                                axHwpCtrl.MoveToField(funfieldarr[fs]);
                                axHwpCtrl.Run("DeleteLine");
                                if (functioncol == "#$811")
                                {
                                    axHwpCtrl.Run("TableFormulaSumHor");
                                }
                                else if (functioncol == "#$812")
                                {
                                    axHwpCtrl.Run("TableFormulaSumVer");
                                }
                                else if (functioncol == "#$821")
                                {
                                    axHwpCtrl.Run("TableFormulaAvgHor");
                                }
                                else if (functioncol == "#$822")
                                {
                                    axHwpCtrl.Run("TableFormulaAvgVer");
                                }
                            }
                        }
                    }
                }

                send_event_progress(1);

                // Second replacement pass. It runs after records and formulas are in place, so
                // unlike the first pass it also changes record text.
                if (st_old2 != null && st_old2.Count > 0)
                {
                    DHwpAction Act = (DHwpAction)axHwpCtrl.CreateAction("AllReplace");
                    DHwpParameterSet Pset = (DHwpParameterSet)Act.CreateSet();
                    for (int j = 0; j < st_old2.Count; j++)
                    {
                        Pset.SetItem("FindString", st_old2[j]);
                        Pset.SetItem("ReplaceString", st_new2[j]);
                        Pset.SetItem("Direction", 2);
                        Pset.SetItem("IgnoreMessage", 1);
                        Act.Execute(Pset);
                    }
                }


                int createheight = 0; // 만들어진 세로줄수..
                // 세로 늘리기..
                if (adjust_height)
                {
                    // Picks the column that grows: adjcolnumidx first, then the #$5 tag, then the
                    // first column number not used for merging. The value is a column number used
                    // in cell names, so "2" grows 2_0, 2_1 and so on.
                    string anhi = adjcolnumidx;
                    if (anhi == "")
                    {
                        string adjcolnumidx2 = "";
                        foreach (string fth in fieldcomlist)
                        {
                            if (fth.Substring(0, 3) == "#$5")
                            {
                                adjcolnumidx2 = fth.Substring(3);
                                break;
                            }
                        }

                        anhi = adjcolnumidx2;
                        if (anhi == "")
                        {
                            for (int j = 0; j < cell_width_count; j++)
                            {
                                if (!selcol_n.Contains(j.ToString()))
                                {
                                    anhi = j.ToString();
                                    break;
                                }
                            }
                        }
                    }

                    if (anhi != "")
                    {
                        // Page count before any resizing, which growth must keep to.
                        int pagenum = axHwpCtrl.PageCount;

                        // When the document already fits within maxpage, or maxpage is 0, rows are
                        // grown; otherwise they are shrunk toward maxpage.
                        if (pagenum <= maxpage || maxpage == 0)
                        {
                            List<string> canmovefield = new List<string>();
                            bool page_restored = false;
                            // Each of up to downnum passes grows every row of the chosen column by
                            // one resize step. canmovefield keeps every cell grown so far across
                            // passes. When the page count changes, the steps are undone newest
                            // first until the count returns, and growth stops. If undoing every
                            // step never restores the count, the pass carries on. Example: with
                            // downnum 5, a page break during pass 3 leaves createheight at 2.
                            for (int ck = 0; ck < downnum; ck++)
                            {
                                for (int cj = 0; cj < arrcount; cj++)
                                {
                                    string fieldname = anhi + "_" + cj;
                                    canmovefield.Add(fieldname);
                                    axHwpCtrl.MoveToField(fieldname);
                                    axHwpCtrl.Run("TableCellBlockExtendAbs");
                                    axHwpCtrl.Run("TableResizeDown");
                                    if (axHwpCtrl.PageCount != pagenum)
                                    {
                                        for (int xy = canmovefield.Count - 1; xy >= 0; xy--)
                                        {
                                            axHwpCtrl.MoveToField(canmovefield[xy]);
                                            axHwpCtrl.Run("TableCellBlockExtendAbs");
                                            axHwpCtrl.Run("TableResizeUp");
                                            if (axHwpCtrl.PageCount == pagenum)
                                            {
                                                page_restored = true;
                                                break;
                                            }
                                        }
                                        if (page_restored) { break; }
                                    }
                                    // When yname is set and there is no edit file, the name is
                                    // drawn onto g at each step.
                                    if (yname != "" && edit_filename == "")
                                    {
                                        g.DrawString(yname + ".", Font, Brushes.Black, 5, 8);
                                    }
                                }
                                if (page_restored) { break; }

                                createheight = createheight + 1;

                                send_event_progress(1);
                            }
                        }
                        else
                        {
                            // Shrink path: each pass shrinks every row of the column by one step
                            // and stops as soon as the page count equals maxpage. A pass counts
                            // toward createheight only when it finishes.
                            bool reached_maxpage = false;
                            for (int ck = 0; ck < downnum; ck++)
                            {
                                for (int cj = 0; cj < arrcount; cj++)
                                {
                                    string fieldname = anhi + "_" + cj;
                                    axHwpCtrl.MoveToField(fieldname);
                                    axHwpCtrl.Run("TableCellBlockExtendAbs");
                                    axHwpCtrl.Run("TableResizeUp");
                                    if (axHwpCtrl.PageCount == maxpage)
                                    {
                                        reached_maxpage = true;
                                        break;
                                    }
                                    if (yname != "" && edit_filename == "")
                                    {
                                        g.DrawString(yname + ".", Font, Brushes.Black, 5, 8);
                                    }
                                }
                                if (reached_maxpage) { break; }
                                createheight = createheight + 1;

                                send_event_progress(1);
                            }
                        }
                    }
                }

                // g is disposed here even though the caller created it.
                if (g != null) { g.Dispose(); }

                // 부족한 높이 add_adjh_num_progress..
                int hijja = downnum - createheight;
                // Passes that were not made, downnum minus the finished passes, are reported to
                // add_adjh_num_progress.
                if (hijja > 0)
                {
                    add_adjh_num_progress(hijja, 1);
                }

                axHwpCtrl.MovePos();
                if (delet_pasted)
                {
                    dell_table_top("", axHwpCtrl);
                }

                send_event_progress(1);

                // Clears the names 0_1 onward that were set while rows were added; 0_0 and the
                // other column_row names stay.
                for (int ck = 1; ck < arrcount; ck++)
                {
                    string fieldname = "0_" + ck;
                    axHwpCtrl.RenameField(fieldname, "");
                }


                // jgiho becomes the name of the 0_0 cell and is also set as a bookmark.
                if (jgiho != "")
                {
                    axHwpCtrl.MoveToField("0_0");
                    axHwpCtrl.SetCurFieldName(jgiho);
                    set_bookmark(jgiho, axHwpCtrl);
                }

                // savefilename is either a path or "pathレformat"; in the second form the second
                // part is passed to SaveAs as the format, together with setcurdir:false. After
                // saving, the control is cleared with Clear(1).
                if (savefilename != "")
                {
                    string[] saves = savefilename.Split('レ');
                    if (saves.Length == 1)
                    {
                        axHwpCtrl.SaveAs(savefilename);
                    }
                    else
                    {
                        axHwpCtrl.SaveAs(saves[0], saves[1], "setcurdir:false");
                    }
                    axHwpCtrl.Clear(1);
                }
                send_event_progress(1);
                return true;
            }
            catch
            {
                // Any exception ends here as false, for example a record shorter than the column
                // map or a width after '^' that is not a number. The document is left as far as
                // the steps got.
                return false;
            }
        }

        /// <summary>
        /// Fills each listed cell and the maxgysi - 1 cells to its right with mcolor, reusing one
        /// CellFill action and parameter set for all cells. Fields that cannot be found are
        /// skipped; no cells are merged and no text is written.
        /// </summary>
        private void set_backcolor_no_hangsa2(List<string> fieldname, int mcolor, int maxgysi, AxHwpCtrl hwpctrl)
        {
            DHwpAction action = (DHwpAction)hwpctrl.CreateAction("CellFill");
            DHwpParameterSet set = (DHwpParameterSet)action.CreateSet();
            DHwpParameterSet item = (DHwpParameterSet)set.CreateItemSet("FillAttr", "DrawFillAttr");
            foreach (string kth in fieldname)
            {
                if (hwpctrl.MoveToField(kth))
                {
                    hwpctrl.Run("TableCellBlockExtendAbs");
                    for (int j = 1; j < maxgysi; j++)
                    {
                        hwpctrl.Run("TableRightCell");
                    }

                    item.SetItem("Type", 1);
                    item.SetItem("WinBrushFaceColor", mcolor);
                    item.SetItem("WinBrushHatchColor", mcolor); // 해치색 그냥 사용..
                    item.SetItem("WinBrushFaceStyle", 6);
                    action.Execute(set);
                }
            }
        }

        /// <summary>
        /// Colours the cell and writes the fixed label, then selects it with the maxgysi - 1 cells
        /// to its right, merges them and centres the result. The label goes in before the merge, so
        /// it sits in the leftmost cell when the cells are joined.
        /// </summary>
        private void set_backcolor_j_hangsa2(string fieldname, int jcolor, int maxgysi, AxHwpCtrl axHwpCtrl)
        {
            set_field_backcolor(fieldname, jcolor, axHwpCtrl);
            axHwpCtrl.PutFieldText(fieldname, "전일행사");
            if (axHwpCtrl.MoveToField(fieldname))
            {
                axHwpCtrl.Run("TableCellBlockExtendAbs");
                for (int j = 1; j < maxgysi; j++)
                {
                    axHwpCtrl.Run("TableRightCell");
                }
                axHwpCtrl.Run("TableMergeCell");
                axHwpCtrl.Run("ParagraphShapeAlignCenter");
            }
        }

        /// <summary>
        /// Same steps as set_backcolor_j_hangsa2, except that the label comes from the caller in
        /// hnae.
        /// </summary>
        private void set_backcolor_j_hangsa3(string fieldname, int jcolor, int maxgysi, AxHwpCtrl axHwpCtrl, string hnae)
        {
            set_field_backcolor(fieldname, jcolor, axHwpCtrl);
            axHwpCtrl.PutFieldText(fieldname, hnae);
            if (axHwpCtrl.MoveToField(fieldname))
            {
                axHwpCtrl.Run("TableCellBlockExtendAbs");
                for (int j = 1; j < maxgysi; j++)
                {
                    axHwpCtrl.Run("TableRightCell");
                }
                axHwpCtrl.Run("TableMergeCell");
                axHwpCtrl.Run("ParagraphShapeAlignCenter");
            }
        }
    } //class..
}
