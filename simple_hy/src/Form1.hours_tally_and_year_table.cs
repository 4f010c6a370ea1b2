/*
 * Fills tables in a document held by the embedded Hwp control from 'も'-delimited row strings, and
 * assembles per-class yearly timetables and hour-tally files. Every edit works by moving the
 * control's cursor to named fields and running table actions on it.
 * make_line_set_field_load_db3m_ssin opens or copies a template, reads directives from template
 * field names that begin with "#$", names cells "column_row", trims rows, merges equal runs,
 * thickens borders, inserts formulas, fits row heights to a page count and can save. The
 * p_year_table overloads open two Jet databases, build a header row and one row per week, pass
 * them to a sibling table filler, then write semester and year totals into footer rows. The
 * "_12hak" entry points run semester 1 and semester 2 into subfolders of a fresh folder and merge
 * the two outputs into one file, reporting progress through the shared progress bar and panel.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Data.OleDb;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using dravalio.schoolmaster.g_siilsu_get;
using dravalio.schoolmaster.smhamsu;

namespace dravalio.schoolmaster.simple_hy
{
    public sealed partial class Form1 : Form
    {
        /// <summary>
        /// Returns false for a null or empty row list, or when any exception is thrown, and returns
        /// true after the last progress tick. dbarr[0] is the header row of 'も'-separated column
        /// names and each later entry is one data row. The document being edited is whatever
        /// axHwpCtrl holds once the opening branches have run. The Graphics passed in is disposed
        /// by this method, so callers must not use it afterwards.
        /// </summary>
        private bool make_line_set_field_load_db3m_ssin(List<string> dbarr, string hwpfile, string open_file, List<string> st_old, List<string> st_new,
                        bool adjust_height, int downnum, string hap_colume, string thickline, string adjcolnumidx, string savefilename, List<string> insertfile_inbookmark, List<string> dellbookmark, bool past_clipboard, bool delet_pasted, string adjust_paperblank,
                           bool adjust_tablewidth, string jgiho, string bookmarkfiledir, List<string> st_old2, List<string> st_new2, int maxpage, AxHWPCONTROLLib.AxHwpCtrl axHwpCtrl, string yname, Graphics g,
                        List<int> hnae, List<int> hnae_y, List<int> sp_sisu, List<int> sp_sisu_jg, string hakgi, int subjlength,
                        string syear)
        {
            try
            {
                if (dbarr == null || dbarr.Count == 0)
                {
                    return false;
                }
                // The header row is excluded, so a list of 13 entries gives imok 12 and data cells
                // for rows 0 to 11.
                int imok = dbarr.Count - 1;
                int icol = dbarr[0].Split('も').Length;

                string file2 = "";
                // When pre_openfile is true, the document already loaded in the control is edited
                // as it is, and none of the open or copy branches run.
                if (pre_openfile == false)
                {
                    // A non-empty testfile is opened directly. It skips both the template copy and
                    // the paper-width step.
                    if (testfile != "")
                    {
                        file2 = testfile;
                        axHwpCtrl.RegisterModule("FilePathCheckDLL", modulename);
                        axHwpCtrl.Open(file2);
                    }
                    else if (open_file == "")
                    {
                        if (edit_filename == "")
                        {
                            string file1 = Path.GetFileName(hwpfile);
                            string qq = "";
                            // A bare file name, with no directory part, is read from hdb/. A path
                            // is used as given.
                            if (file1 == hwpfile)
                            {
                                qq = @"hdb/";
                            }
                            string qq2 = @"bin2/";


                            // Copies the template to the first unused name from bin2/<name>0 to
                            // bin2/<name>199, so the template itself stays unchanged. If all 200
                            // names exist, file2 keeps the last name and nothing is copied.
                            for (int i = 0; i < 200; i++)
                            {
                                file2 = qq2 + file1 + i.ToString();
                                if (File.Exists(file2) == false)
                                {
                                    File.Copy(qq + hwpfile, file2, true);
                                    break;
                                }

                            }
                            set_page_margine_usersetting(file2);
                        }
                        else
                        {
                            file2 = edit_filename;
                        }


                        if (file2 == "")
                        {
                            return false;
                        }

                        // A non-empty adjust_paperblank sends the file through
                        // set_tablewidth_to_pagewidth_allcell_usingxml instead of a direct Open.
                        // Otherwise the path-check module is registered before Open is called.
                        if (adjust_paperblank != "")
                        {
                            set_tablewidth_to_pagewidth_allcell_usingxml(false, file2, file2, true);
                        }
                        else
                        {
                            axHwpCtrl.RegisterModule("FilePathCheckDLL", modulename);
                            axHwpCtrl.Open(file2);
                        }
                    }
                    else
                    {
                        // A caller-supplied open_file is used without copying. Here the file is
                        // only opened when the width step runs.
                        file2 = open_file;
                        if (adjust_paperblank != "")
                        {
                            set_tablewidth_to_pagewidth_allcell_usingxml(false, "", file2, true);
                        }



                    }
                }



                set_printhml_font(true, false, true, false, axHwpCtrl);

                // st_old and st_new are paired by position: every occurrence of st_old[i] in the
                // document becomes st_new[i]. One parameter set is reused, and its four items are
                // set again before each Execute.
                if (st_old != null && st_old.Count > 0)
                {
                    HWPCONTROLLib.DHwpAction a1 = (HWPCONTROLLib.DHwpAction)axHwpCtrl.CreateAction("AllReplace");

                    HWPCONTROLLib.DHwpParameterSet a2 = (HWPCONTROLLib.DHwpParameterSet)a1.CreateSet();



                    for (int i = 0; i < st_old.Count; i++)
                    {
                        a2.SetItem("FindString", st_old[i]);
                        a2.SetItem("ReplaceString", st_new[i]);

                        a2.SetItem("Direction", (object)2);
                        a2.SetItem("IgnoreMessage", (object)1);
                        a1.Execute(a2);


                    }
                }

                // Collects directives from the field list, whose names are separated by char 2.
                // Only names longer than three characters that start with "#$" count. One name may
                // join several directives with '&', and each part of three or more characters is
                // kept. For example, "#$4주^기간&#$6주" yields "#$4주^기간" and "#$6주".
                List<string> fname = new List<string>();


                foreach (string ss in axHwpCtrl.GetFieldList().Split((char)2))
                {
                    if (ss.Length > 3 && ss.Substring(0, 2) == "#$")
                    {
                        foreach (string ss2 in ss.Split('&'))
                        {
                            if (ss2.Length >= 3) fname.Add(ss2);
                        }

                    }

                }

                send_event_progress(1);

                dell_titelcell(axHwpCtrl);
                if (past_clipboard)
                {
                    // Pasting happens only when the clipboard holds text.
                    if (Clipboard.GetText() != "")
                    {

                        paste_clipboard_top("", axHwpCtrl);




                    }
                }



                // Counts table columns by starting at "0_0" and moving right until
                // GetTableCellAddr(0) returns 0, with a cap of 500 steps. jcol is used later only
                // to choose a default height-adjust column.
                int jcol = 1;
                axHwpCtrl.MoveToField("0_0");
                for (int i = 0; i < 500; i++)
                {
                    axHwpCtrl.Run("TableRightCell");
                    if (axHwpCtrl.GetTableCellAddr(0) == 0)
                    {
                        break;
                    }
                    jcol++;

                }




                // A first entry of "-1" turns bookmark insertion off. An empty first entry inserts
                // from bookmarkfiledir. Otherwise each entry supplies two 'レ'-separated arguments,
                // and entries without 'レ' are skipped.
                if (insertfile_inbookmark != null && insertfile_inbookmark.Count > 0 && insertfile_inbookmark[0] != "-1")
                {
                    if (insertfile_inbookmark[0] == "")
                    {
                        insert_file_to_bookmark(bookmarkfiledir, axHwpCtrl);
                    }
                    else
                    {
                        foreach (string ss in insertfile_inbookmark)
                        {
                            string[] ss2 = ss.Split('レ');
                            if (ss2.Length > 1)
                            {
                                insert_file_to_bookmark(ss2[0], ss2[1], bookmarkfiledir, axHwpCtrl);
                            }
                        }
                    }

                }

                if (dellbookmark != null && dellbookmark.Count > 0)
                {
                    foreach (string ss in dellbookmark)
                    {
                        if (ss != "")
                        {
                            delete_bookmark(ss, true, axHwpCtrl);
                        }

                    }
                }
                send_event_progress(1);

                // Sets the column order used by the merge and thick-line steps. Without a "#$4"
                // directive the names are the header columns in order. With one, the '^'-separated
                // names after "#$4" set the order and fnae holds each name's header index, or -1
                // if the name is absent. With header "주も기간も비고" and "#$4기간^주", the names are [기간,
                // 주] and fnae is [1, 0].
                List<int> fnae = new List<int>();
                string qqhnae = "";
                List<string> qqhnaenames = new List<string>();
                List<string> aa = new List<string>(dbarr[0].Split('も'));
                foreach (string ss in fname)
                {
                    // Every fname entry has at least three characters, so this Substring cannot
                    // throw.
                    if (ss.Substring(0, 3) == "#$4")
                    {
                        qqhnae = ss.Substring(3);
                        break;
                    }
                }




                if (qqhnae == "")
                {
                    qqhnaenames = aa;
                    for (int i = 0; i < aa.Count; i++)
                    {
                        fnae.Add(i);
                    }

                }
                else
                {

                    qqhnaenames = new List<string>(qqhnae.Split('^'));



                    for (int i = 0; i < qqhnaenames.Count; i++)
                    {
                        int qq = aa.IndexOf(qqhnaenames[i]);
                        fnae.Add(qq);

                    }
                }




                send_event_progress(1);


                int ferows = fnae.Count;


                // Names helper fields down the first column. It walks 29 cells down from "0_0" and
                // names them "0_1" to "0_29". The two cells to the right become "1_0" and "2_0",
                // and column 2 is named down to row imok-1. The row-trimming step below finds rows
                // through these "0_" names.
                axHwpCtrl.MoveToField("0_0");

                for (int i = 1; i < 30; i++)
                {
                    string qq = "0_" + i.ToString();
                    axHwpCtrl.Run("TableLowerCell");
                    axHwpCtrl.SetCurFieldName(qq);
                }
                axHwpCtrl.MoveToField("0_0");
                axHwpCtrl.Run("TableRightCell");
                axHwpCtrl.SetCurFieldName("1_0");
                axHwpCtrl.Run("TableRightCell");
                axHwpCtrl.SetCurFieldName("2_0");
                axHwpCtrl.MoveToField("2_0");
                for (int i = 1; i < imok; i++)
                {
                    string qq = "2_" + i.ToString();
                    axHwpCtrl.Run("TableLowerCell");
                    axHwpCtrl.SetCurFieldName(qq);
                }



                // Deletes the template rows that hold no data, reaching each by its "0_" name.
                // With imok 12, rows 0_12 to 0_29 are deleted, which is 18 rows. With 30 or more
                // data rows nothing is deleted.
                if (imok < 30)
                {
                    for (int i = imok; i < 30; i++)
                    {
                        string qq = "0_" + i.ToString();
                        axHwpCtrl.MoveToField(qq);
                        axHwpCtrl.Run("TableDeleteRow");
                    }
                }

                // For semester "1" the row holding field "$$0_1" is removed.
                if (hakgi == "1")
                {
                    axHwpCtrl.MoveToField("$$0_1");
                    axHwpCtrl.Run("TableDeleteRow");
                }


                axHwpCtrl.MoveToField("0_0");

                axHwpCtrl.Run("TableCellBlock");

                axHwpCtrl.Run("TableCellBlockExtend");
                axHwpCtrl.Run("TableCellBlockExtend");
                axHwpCtrl.Run("TableResizeDown");
                axHwpCtrl.Run("TableResizeUp");

                axHwpCtrl.MoveToField("0_0");

                // hap_colume controls merging. "-1" turns merging off, an empty string falls back
                // to the "#$6" directive, and any other value is a '^'-separated list of column
                // names.
                string hapcolumes = hap_colume;

                if (hapcolumes == "" && hap_colume != "-1")
                {


                    string hapcolume = "";
                    foreach (string ss in fname)
                    {
                        if (ss.Substring(0, 3) == "#$6")
                        {
                            hapcolume = ss.Substring(3);
                            break;
                        }
                    }
                    hapcolumes = hapcolume;


                }

                List<string> hapcgnos = new List<string>();



                if (hapcolumes != "" && hap_colume != "-1")
                {

                    // Each name becomes its position in qqhnaenames, and unknown names are
                    // dropped. That position is the column prefix of the field names read below,
                    // as in "3_0".
                    string[] narry = hapcolumes.Split('^');

                    for (int i = 0; i < narry.Length; i++)
                    {
                        int qq = qqhnaenames.IndexOf(narry[i]);
                        if (qq != -1)
                        {
                            hapcgnos.Add(qq.ToString());
                        }

                    }




                    // Finds runs of equal text down each merge column. Each run longer than one
                    // cell is recorded as "startFieldレtextレlength". For values A, A, B, B, B in
                    // column 3 this gives "3_0レAレ2" and "3_2レBレ3". A value that occurs once
                    // produces no record.
                    List<string> erstry = new List<string>();
                    string hosum = "";
                    foreach (string ss in hapcgnos)
                    {
                        int hwsum = 0;
                        string shwsum = "";
                        string shw = "";
                        for (int i = 0; i < imok; i++)
                        {
                            hosum = ss + "_" + i.ToString();

                            string qq3 = axHwpCtrl.GetFieldText(hosum).ToString();
                            if (i == 0)
                            {
                                shwsum = qq3;
                                hwsum = 1;
                                shw = hosum;
                            }
                            else
                            {
                                if (shwsum != qq3)
                                {
                                    if (hwsum > 1)
                                    {
                                        erstry.Add(shw + "レ" + shwsum + "レ" + hwsum.ToString());
                                    }
                                    shwsum = qq3;
                                    hwsum = 1;
                                    shw = hosum;
                                }
                                else
                                {
                                    hwsum++;

                                }
                            }


                        }



                        if (hwsum > 1)
                        {
                            erstry.Add(shw + "レ" + shwsum + "レ" + hwsum.ToString());

                        }

                    }



                    // For each run, selects from the start cell, extends the selection down
                    // length-1 cells and merges. It then writes the run's text into the start
                    // field so the merged cell holds that value.
                    for (int i = 0; i < erstry.Count; i++)
                    {
                        string[] s1 = erstry[i].Split('レ');
                        axHwpCtrl.MoveToField(s1[0]);
                        axHwpCtrl.Run("TableCellBlockExtendAbs");
                        int ss5 = int.Parse(s1[2]) - 1;
                        for (int i1 = 0; i1 < ss5; i1++)
                        {
                            axHwpCtrl.Run("TableLowerCell");
                        }


                        axHwpCtrl.Run("TableMergeCell");
                        axHwpCtrl.PutFieldText(s1[0], s1[1]);
                    }




                }






                send_event_progress(1);



                // thickline follows the same rules as hap_colume, with "-1" turning it off and
                // "#$7" as the fallback. Its format is "name^width", and the width defaults to 4
                // when only the name is given.
                string thicks = thickline;
                if (thicks == "" && thickline != "-1")
                {


                    string thicks1 = "";
                    foreach (string ss in fname)
                    {
                        if (ss.Substring(0, 3) == "#$7")
                        {
                            thicks1 = ss.Substring(3);
                            break;
                        }
                    }
                    thicks = thicks1;


                }


                if (thicks != "" && thickline != "-1")
                {


                    string[] chickhap = thicks.Split('^');

                    string chickhap_idx = "";
                    // If the column name is not found, chickhap_idx stays empty and no border is
                    // changed.
                    int zqq = qqhnaenames.IndexOf(chickhap[0]);
                    if (zqq != -1)
                    {
                        chickhap_idx = zqq.ToString();
                    }

                    if (chickhap_idx != "")
                    {

                        int thick_line = 4;
                        if (chickhap.Length >= 2)
                        {
                            thick_line = int.Parse(chickhap[1]);
                        }



                        for (int i = imok - 1; i >= 0; i--)
                        {
                            string hosum = chickhap_idx + "_" + i.ToString();
                            if (axHwpCtrl.FieldExist(hosum))
                            {
                                break;
                            }

                        }


                        // For rows 0 to imok-2, selects the whole table row and sets its bottom
                        // border width, so no thick line goes under the last data row. With imok
                        // 12 that covers rows 0 to 10. Rows without a field of that name are
                        // skipped.
                        for (int i = 0; i < imok - 1; i++)
                        {
                            string hosum = chickhap_idx + "_" + i.ToString();
                            if (axHwpCtrl.FieldExist(hosum))
                            {
                                axHwpCtrl.MoveToField(hosum);
                                axHwpCtrl.Run("TableCellBlockRow");
                                HWPCONTROLLib.DHwpAction aa1 = (HWPCONTROLLib.DHwpAction)axHwpCtrl.CreateAction("CellBorder");
                                HWPCONTROLLib.DHwpParameterSet aa2 = (HWPCONTROLLib.DHwpParameterSet)aa1.CreateSet();
                                aa1.GetDefault(aa2);
                                aa2.SetItem("BorderWidthBottom", thick_line);
                                aa1.Execute(aa2);

                            }

                        }


                    }
                }




                send_event_progress(1);

                // Handles "#$8" directives. The first five characters choose the formula and the
                // rest is a '^'-separated list of target field names. At each target the line is
                // deleted first, then 811 adds a horizontal sum, 812 a vertical sum, 821 a
                // horizontal average and 822 a vertical average. Any other code deletes the line
                // and inserts nothing.
                List<string> sfa11 = fname;

                foreach (string ss in sfa11)
                {






                    if (ss.Length > 5 && ss.Substring(0, 3) == "#$8")
                    {
                        string ss1 = ss.Substring(0, 5);


                        string[] ss11 = ss.Substring(5).Split('^');

                        foreach (string ss2 in ss11)
                        {


                            axHwpCtrl.MoveToField(ss2);
                            axHwpCtrl.Run("DeleteLine");

                            if (ss1 == "#$811")
                            {
                                axHwpCtrl.Run("TableFormulaSumHor");
                            }
                            else if (ss1 == "#$812")
                            {
                                axHwpCtrl.Run("TableFormulaSumVer");
                            }
                            else if (ss1 == "#$821")
                            {
                                axHwpCtrl.Run("TableFormulaAvgHor");
                            }
                            else if (ss1 == "#$822")
                            {
                                axHwpCtrl.Run("TableFormulaAvgVer");
                            }
                        }

                    }
                }

                send_event_progress(1);





                // This second replacement pass runs after the table is built, so it also reaches
                // text produced by the steps above. The pairing rule is the same as for the first
                // pass.
                if (st_old2 != null && st_old2.Count > 0)
                {
                    HWPCONTROLLib.DHwpAction a1 = (HWPCONTROLLib.DHwpAction)axHwpCtrl.CreateAction("AllReplace");

                    HWPCONTROLLib.DHwpParameterSet a2 = (HWPCONTROLLib.DHwpParameterSet)a1.CreateSet();



                    for (int i = 0; i < st_old2.Count; i++)
                    {
                        a2.SetItem("FindString", st_old2[i]);
                        a2.SetItem("ReplaceString", st_new2[i]);

                        a2.SetItem("Direction", (object)2);
                        a2.SetItem("IgnoreMessage", (object)1);
                        a1.Execute(a2);


                    }
                }


                // jjcnt counts completed height passes. The shortfall from downnum is reported
                // after L0.
                int jjcnt = 0;
                if (adjust_height == true)
                {

                    // Chooses the column to resize. The order is the argument first, then the
                    // "#$5" directive, then the lowest column index below jcol that is not a merge
                    // column. With hapcgnos ["0"], column "1" is chosen.
                    string adjcolnumidx1 = adjcolnumidx;
                    if (adjcolnumidx1 == "")
                    {
                        string adjcolnums = "";
                        foreach (string ss in fname)
                        {
                            if (ss.Substring(0, 3) == "#$5")
                            {
                                adjcolnums = ss.Substring(3);
                                break;
                            }
                        }
                        adjcolnumidx1 = adjcolnums;

                        if (adjcolnumidx1 == "")
                        {
                            for (int i = 0; i < jcol; i++)
                            {
                                if (hapcgnos.Contains(i.ToString()) == false)
                                {
                                    adjcolnumidx1 = i.ToString();
                                    break;
                                }
                            }
                        }
                    }



                    if (adjcolnumidx1 != "")
                    {

                        // pcnt is the page count before any resizing. Both branches measure their
                        // stopping point against it or against maxpage.
                        long pcnt = axHwpCtrl.PageCount;

                        // Grows the rows while the page count is within maxpage, or when maxpage
                        // is 0. Each of the downnum passes enlarges every data cell of the column
                        // once and records it. If the page count changes, the recorded cells are
                        // shrunk from newest to oldest, and the method jumps to L0 as soon as the
                        // original page count returns.
                        if (pcnt <= maxpage || maxpage == 0)
                        {




                            List<string> qqerray = new List<string>();

                            for (int j = 0; j < downnum; j++)
                            {
                                for (int i = 0; i < imok; i++)
                                {
                                    string qq = adjcolnumidx1 + "_" + i.ToString();
                                    qqerray.Add(qq);
                                    axHwpCtrl.MoveToField(qq);
                                    axHwpCtrl.Run("TableCellBlockExtendAbs");
                                    axHwpCtrl.Run("TableResizeDown");
                                    if (axHwpCtrl.PageCount != pcnt)
                                    {
                                        int qqqz = 0;
                                        for (int zz = qqerray.Count - 1; zz >= 0; zz--)
                                        {
                                            axHwpCtrl.MoveToField(qqerray[zz]);
                                            axHwpCtrl.Run("TableCellBlockExtendAbs");
                                            axHwpCtrl.Run("TableResizeUp");
                                            if (axHwpCtrl.PageCount == pcnt)
                                            {
                                                qqqz++;

                                                if (qqqz >= 0)
                                                {
                                                    goto L0;
                                                }
                                            }
                                        }

                                    }
                                    // When not in edit mode, the status text is drawn again on the
                                    // progress panel after each cell.
                                    if (yname != "")
                                    {
                                        if (edit_filename == "")
                                        {
                                            g.DrawString(yname + ".", this.Font, Brushes.Black, 5, 8);
                                        }
                                    }

                                }
                                jjcnt++;
                                send_event_progress(1);
                            }
                        }
                        else
                        {

                            // Runs when the document already has more pages than maxpage. Each
                            // pass shrinks every data cell once and jumps to L0 as soon as the
                            // page count equals maxpage.
                            for (int j = 0; j < downnum; j++)
                            {
                                for (int i = 0; i < imok; i++)
                                {
                                    string qq = adjcolnumidx1 + "_" + i.ToString();

                                    axHwpCtrl.MoveToField(qq);
                                    axHwpCtrl.Run("TableCellBlockExtendAbs");
                                    axHwpCtrl.Run("TableResizeUp");


                                    if (axHwpCtrl.PageCount == maxpage)
                                    {
                                        goto L0;
                                    }
                                    if (yname != "")
                                    {
                                        if (edit_filename == "")
                                        {
                                            g.DrawString(yname + ".", this.Font, Brushes.Black, 5, 8);
                                        }

                                    }

                                }
                                jjcnt++;
                                send_event_progress(1);
                            }


                        }

                    }
                }
            // L0 is reached by a jump from either resize branch or by normal flow, so the cleanup
            // below always runs.
            L0:
                if (g != null)
                {
                    g.Dispose();
                }
                // Reports the passes that were not run so the progress total is still reached.
                // With downnum 7 and a jump during the third pass, jjcnt is 2 and 5 is reported.
                int leftadj = downnum - jjcnt;
                if (leftadj > 0)
                {
                    add_adjh_num_progress(leftadj, 1);
                }

                axHwpCtrl.MovePos();
                if (delet_pasted == true)
                {
                    dell_table_top("", axHwpCtrl);
                }

                send_event_progress(1);

                // Removes the helper names "0_1" onward and a fixed set of template field names.
                // "0_0" is kept so it can be given the jgiho name.
                for (int i = 1; i < imok; i++)
                {
                    axHwpCtrl.RenameField("0_" + i.ToString(), "");
                }

                string[] renames = { "##2_s0", "##2_s1", "$$0_0_0", "$$0_0_1", "$$0_0_2", "$$0_0_3", "$$0_0", "$$0_1" };


                foreach (string ss in renames)
                {
                    axHwpCtrl.RenameField(ss, "");

                }

                // A non-empty jgiho becomes both the name of the first cell and a bookmark with
                // the same name.
                if (jgiho != "")
                {
                    axHwpCtrl.MoveToField("0_0");
                    axHwpCtrl.SetCurFieldName(jgiho);

                    set_bookmark(jgiho, axHwpCtrl);


                }


                // savefilename is either a plain path or "pathレformat". In the two-part form the
                // format and a setcurdir:false option go to SaveAs. Clear(1) afterwards empties
                // the control, so a saved document is no longer loaded.
                if (savefilename != "")
                {

                    string[] qq = savefilename.Split('レ');

                    if (qq.Length == 1)
                    {
                        axHwpCtrl.SaveAs(savefilename);
                    }
                    else
                    {
                        axHwpCtrl.SaveAs(qq[0], qq[1], "setcurdir:false");
                    }

                    axHwpCtrl.Clear(1);
                }



                send_event_progress(1);

                return true;
            }
            catch
            {
                return false;
            }



        }
       
        /// <summary>
        /// Creates an output folder and stops if make_hap_dir returns empty. It produces the
        /// semester 1 and 2 tallies into cdf1\1 and cdf1\2 using shared connections to the two .mdb
        /// files, which are found relative to the working directory. savefilenameonly_more is built
        /// from the login grade and class in usd.ini before hapchigi_hfile merges the folder into
        /// savefilename.
        /// </summary>
        public void p_subj_sisu_nu_12hak(string syear, string savefilename)
        {
            string cdf1 = make_hap_dir();
            if (cdf1 == "")
            {
                return;
            }

            OleDbConnection Conn_y = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=year_table.mdb");
            Conn_y.Open();
            OleDbConnection Conn_smmd = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=sm_md.mdb");
            Conn_smmd.Open();
            p_subj_sisu_nu(syear, "1", cdf1 + @"\1", Conn_smmd, Conn_y);
            p_subj_sisu_nu(syear, "2", cdf1 + @"\2", Conn_smmd, Conn_y);
            savefilenameonly_more = "교과및창체시수누계표_" + inicls.IniControl.getIni(".\\usd.ini", "login", "ayear") + "학년_" +inicls.IniControl.getIni(".\\usd.ini", "login", "aban") + "반";
            Conn_y.Close();
            Conn_smmd.Close();
            hapchigi_hfile(cdf1, savefilename, "", true, false, true);
        }

        /// <summary>
        /// Turns -1 into the placeholder "･" and any other number into its decimal text, so 5
        /// becomes "5".
        /// </summary>
        private string fix_chyy(int nn)
        {
            if (nn == -1)
            {
                return "･";
            }
            else
            {
                return nn.ToString();
            }
        }

        /// <summary>
        /// Formats the change from g to p with a sign. With g 34, p 36 gives "+2" and p 31 gives
        /// "-3". A g of -1 or a zero change gives the placeholder "･", and p is not checked for -1.
        /// </summary>
        private string fix_junggam(int g, int p)
        {
            if (g == -1)
            {
                return "･";
            }
            int qq = (p - g);
            if (qq == 0)
            {
                return "･";
            }
            else if (qq > 0)
            {
                return "+" + qq.ToString();
            }
            else
            {
                return qq.ToString();
            }

        }

     
       
       

        /// <summary>
        /// Forwards with an empty subj_only.
        /// </summary>
        public void p_year_table(string syear, string hakgi, string savefilename)
        {
            p_year_table(syear, hakgi, savefilename, "");
        }


        /// <summary>
        /// Opens year_table.mdb and sm_md.mdb relative to the working directory. When printhml.ini
        /// sets printform/monhy to "1", it runs apply_month_hangsa and then reads sm_md.mdb from
        /// bin\ instead. Both connections are closed after the table is built.
        /// </summary>
        public void p_year_table(string syear, string hakgi, string savefilename, string subj_only)
        {
            OleDbConnection Conn_y = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=year_table.mdb");
            Conn_y.Open();
            string qqp = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=sm_md.mdb";
            if (inicls.IniControl.getIni(".\\printhml.ini", "printform", "monhy") == "1")
            {
                apply_month_hangsa();
                qqp = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=bin\\sm_md.mdb";
            }
            OleDbConnection Conn_smmd = new OleDbConnection(qqp);
            Conn_smmd.Open();
            p_year_table(syear, hakgi, savefilename, "", Conn_smmd, Conn_y, subj_only);
            Conn_y.Close(); Conn_smmd.Close();
        }
        
        /// <summary>
        /// The caller owns and closes both connections. The class name is left empty so it is read
        /// from usd.ini.
        /// </summary>
        public void p_year_table(string syear, string hakgi, string savefilename, System.Data.OleDb.OleDbConnection Conn_smmd, System.Data.OleDb.OleDbConnection Conn_y)
        {
            p_year_table(syear, hakgi, savefilename, "", Conn_smmd, Conn_y, "");
        }
        
        /// <summary>
        /// Builds one semester's yearly timetable in axHwpCtrl1 and saves it when savefilename is
        /// not empty. It shows a progress panel unless edit_filename is set. If the weekly data
        /// counts disagree, it shows an error and returns before touching the document.
        /// </summary>
        public void p_year_table(string syear, string hakgi, string savefilename, string mmbanname, System.Data.OleDb.OleDbConnection Conn_smmd, System.Data.OleDb.OleDbConnection Conn_y, string subj_only)
        {
            // In admin test mode the grade is forced to "3", whatever the caller passed.
            if (this.isadmin && this.istestmode)
            {
                syear = "3";

            }
            if (mmbanname == "")
            {
                mmbanname = inicls.IniControl.getIni(".\\usd.ini", "login", "aban");

            }

            Cursor.Current = Cursors.WaitCursor;



            // int.Parse throws on a non-numeric semester.
            int ihakgi = int.Parse(hakgi);

          List<string> open_file_rigj = new List<string>();
          
          g_siilsu_get.Form1 g_siilsu_get1 = new g_siilsu_get.Form1(1);



            string yid = "";
            string dbfile = "";
          
            string oldfileonly = "";
            // Empty lookup results fall back to "$ggg", "ytime" and a title built from grade,
            // class and semester. The title is also stored in savefilenameonly.
            get_yid_dbfile_name_by_pjj(syear, hakgi, false, null, out yid, out dbfile, out oldfileonly);
            if (yid == "")
            {
                yid = "$ggg";
            }
            
            if (dbfile == "")
            {
                dbfile = "ytime";
            }
            
            if (oldfileonly == "")
            {
                oldfileonly = savefilenameonly = syear + "학년 " + mmbanname + "반 - 연간시간표 - " + hakgi + "학기";
            }

            string oldfileonly2 = oldfileonly;

             progressBar1.Maximum = 100;
             Graphics g = null;
             // Outside edit mode, the panel shows the title as a status line drawn on a Graphics
             // created from the panel. In edit mode the panel is hidden and the status text is
             // empty, which suppresses redrawing later.
             if (this.edit_filename == "")
             {
                     progressBar1.Value = 0;
                    panel_progress.Visible = true;
               
                     oldfileonly = "《 " + oldfileonly2 + " 》양식을 작성하고 있습니다.";
                    g = panel_progress.CreateGraphics();
                    g.DrawString(oldfileonly, this.Font, Brushes.Black, 5, 8);
             }
             else
             {
                 panel_progress.Visible = false;
                 oldfileonly = "";
             }


          
          
          List<string> hnae = null;
          List<string> hnae_y = null;
          List<string> chulseok = null;
          
          List<int>[] qqarray ;
          
          // Returns per-week arrays. Element [0] fills the period columns and [2] the final 비고
          // column, while hnae_y, chulseok and qqarray[2] fill the first three columns.
          List<string>[] one_week_node2 =  g_siilsu_get1.yeartime_per_week(syear, ihakgi, out hnae, out hnae_y, out chulseok, out qqarray, Conn_smmd, Conn_y, subj_only);

            // Only the week labels and the three returned arrays are compared. chulseok and
            // qqarray[2] are indexed by the same loop without a length check.
            if (hnae.Count != hnae_y.Count ||
                one_week_node2[0].Count != one_week_node2[1].Count ||
                one_week_node2[0].Count != one_week_node2[2].Count)
            {
                show_popup_message("주별 데이터 수가 일치하지 않아서 연간시간표 한글 편환 작업을 진행할 수가 없습니다.",kjuclass.Form1.image_selection.Error);
           
                panel_progress.Visible = false;
                return;
            }


            // The table always has at least 6 period columns per weekday.
            int maxperiod = g_siilsu_get1.max_gysi_yeartable(hakgi,  Conn_y);
            if (maxperiod < 6)
            {
                maxperiod = 6;
            }

            // Copies the template from hdb2/ into hdb/ when it is missing there, unless
            // edit_savefilename is set.
            string dbfiledd = "hdb/" + dbfile;
            if (this.edit_savefilename == "" && File.Exists(dbfiledd) == false)
            {
                File.Copy("hdb2/" + dbfile, dbfiledd, true);
            }
            List<string> dbarrs = new List<string>();

            // Builds the header row: three fixed columns, then day plus period index for 월 to 금,
            // then 비고. With maxperiod 6 that is 3 + 30 + 1 = 34 column names, such as "월0" to
            // "금5".
            string onerow = "주も기간も수업일수も";
            foreach (string yoil in new List<string>() { "월", "화", "수", "목", "금" })
            {
                for (int i = 0; i < maxperiod; i++)
                {
                    onerow = onerow + yoil + i.ToString() + "も";
                }
            }
            onerow += "비고";






            dbarrs.Add(onerow);


            // With maxperiod 10 the week's period string is used as it is, followed by a
            // separator. Otherwise it goes through cut_6max with maxperiod and is joined directly
            // to the remark.
            if (maxperiod == 10)
            {
                for (int i = 0; i < hnae_y.Count; i++)
                {
                    dbarrs.Add(hnae_y[i] + "も" + chulseok[i] + "も" + qqarray[2][i] + "も" + one_week_node2[0][i] + "も" + one_week_node2[2][i]);

                }
            }
            else
            {
                for (int i = 0; i < hnae_y.Count; i++)
                {
                    dbarrs.Add(hnae_y[i] + "も" + chulseok[i] + "も" + qqarray[2][i] + "も" + cut_6max(one_week_node2[0][i], maxperiod) + one_week_node2[2][i]);

                }
            }


            List<string> add_dbstr4 = new List<string>();
            List<string> add_dbstr8 = new List<string>();


            // add_dbstr4 holds template placeholders and add_dbstr8 holds the texts paired with
            // them by position. The year comes from inis.ini, and semester "0" blanks the semester
            // text.
            add_dbstr4.Add("20○○학년도");
            add_dbstr8.Add(inicls.IniControl.getIni(".\\inis.ini", "ayear", "ayear") + "학년도");
            add_dbstr4.Add("○학기");


            if (hakgi == "0")
            {
                add_dbstr8.Add("");
            }
            else
            {
                add_dbstr8.Add(hakgi + "학기");
            }

            add_dbstr4.Add("○학년");
            add_dbstr8.Add(syear + "학년");

            add_dbstr4.Add("○반");
            add_dbstr8.Add(mmbanname + "반");

            List<string> bunduang = new List<string>();
            List<string> bunduang_node = new List<string>();


            // Seven height-adjust passes by default, or edit_adjmaxnum when it is not -1.
            int bunwolsu = 7;
            if (this.edit_adjmaxnum != -1)
            {
                bunwolsu = this.edit_adjmaxnum;
            }

            // In edit mode, height adjustment follows edit_adjheight instead of always being on.
            bool bunduang_yn = true;
            if (this.edit_filename != "")
            {
                bunduang_yn = this.edit_adjheight;
            }

            int lastr = dbarrs.Count - 1;
            // The total is 10 steps plus data rows plus adjust passes. With 40 weeks and 7 passes
            // it is 57.
            progressBar1.Maximum = 10 + lastr + bunwolsu;


            int dlq = (progressBar1.Maximum - progressBar1.Value);
            // Both operands are int, so the quotient is whole. With Value 0 it is 1.
            proplusvalue = dlq / (progressBar1.Maximum);

            if (this.edit_filename != "")
            {
                // In edit mode the new maximum is sent to the FormSendEvent_max listener.
                this.FormSendEvent_max.Invoke(progressBar1.Maximum);
            }


            bool ispyhy = false;
            bool issms = false;

            // A positive first or second count switches on the extra footer cell for that
            // category.
            int[] pyhy_arry = g_siilsu_get1.year_hakja_sisu(syear, Conn_y);
            if (pyhy_arry[0] > 0)
            {
                ispyhy = true;
            }
            if (pyhy_arry[1] > 0)
            {
                issms = true;
            }



            int fecol = 1;
            // After this call the filled document stays open in axHwpCtrl1 for the footer steps
            // below.
            this.make_line_set_field_load_db3m_ytime(dbarrs, dbfile, "", add_dbstr4, add_dbstr8, bunduang_yn, bunwolsu, "", "", "2", "", null, null, this.edit_past_clipboard, this.edit_dell_clipboard, "", false, yid, "", bunduang, bunduang_node, fecol, this.axHwpCtrl1, oldfileonly, g, one_week_node2[1], syear, hakgi, maxperiod, open_file_rigj, ispyhy, issms);

            //푸터

            List<int> qqlist2_array = g_siilsu_get1.hakgi_subjsisu(syear, ihakgi,
                out int qqsum22,out int qqsum23,out int[] qqsum_arry22, Conn_y);


            // The footer values are the semester per-subject list, then qqsum22, then the optional
            // category counts, then a grand total. The grand total always adds both category
            // counts, whatever the flags. For example, [10, 12] with only issms set gives 10, 12,
            // qqsum22, qqsum_arry22[1] and the total.
            qqlist2_array.Add(qqsum22);
            if (ispyhy)
            {
                qqlist2_array.Add(qqsum_arry22[0]);

            }
            if (issms)
            {
                qqlist2_array.Add(qqsum_arry22[1]);

            }


            int qqwwww = qqsum22 + qqsum23 + qqsum_arry22[0] + qqsum_arry22[1];

            qqlist2_array.Add(qqwwww);


            // The semester footer row is found through "$$0_1", or "$$0_2" for semester "1".
            string footer1 = "$$0_1";
            if (hakgi == "1")
            {
                footer1 = "$$0_2";
            }
            open_file_rigj.Add(footer1);
            axHwpCtrl1.MoveToField(footer1);
            // Writes each value one cell further right, naming the cells "$$1_g00", "$$1_g01" and
            // so on. Each name is recorded for removal later. The index is joined without a
            // separator, so the eleventh cell is "$$1_g010".
            for (int i = 0; i < qqlist2_array.Count; i++)
            {
                axHwpCtrl1.Run("TableRightCell");
                string q1 = "$$1_g0" + i.ToString();
                axHwpCtrl1.SetCurFieldName(q1);
                axHwpCtrl1.PutFieldText(q1, qqlist2_array[i].ToString());
                open_file_rigj.Add(q1);
            }


            // Only semester "2" adds a second footer row of whole-year totals at "$$0_2", built
            // the same way with names starting "$$1_g1".
            if (hakgi == "2")
            {
                int qqsum22_1, qqsum23_2;
                List<int> qqsum_arry22_1;


                List<int> qqlist2_array2 = g_siilsu_get1.year_subjsisu(syear,
                    out qqsum22_1,out qqsum23_2, out qqsum_arry22_1, Conn_y);


                qqlist2_array2.Add(qqsum22_1);
                if (ispyhy)
                {
                    qqlist2_array2.Add(qqsum_arry22_1[0]);

                }
                if (issms)
                {
                    qqlist2_array2.Add(qqsum_arry22_1[1]);

                }


                int qqwwww2 = qqsum22_1 + qqsum23_2 + qqsum_arry22_1[0] + qqsum_arry22_1[1];

                qqlist2_array2.Add(qqwwww2);


                string footer2 = "$$0_2";
                open_file_rigj.Add(footer2);
                axHwpCtrl1.MoveToField(footer2);
                for (int i = 0; i < qqlist2_array2.Count; i++)
                {
                    axHwpCtrl1.Run("TableRightCell");
                    string q1 = "$$1_g1" + i.ToString();
                    axHwpCtrl1.SetCurFieldName(q1);
                    axHwpCtrl1.PutFieldText(q1, qqlist2_array2[i].ToString());
                    open_file_rigj.Add(q1);
                }

            }
            // The panel Graphics is disposed before the names are removed and the file is saved.
            if (g != null)
            {
                g.Dispose();
            }



            // Clears every recorded helper name so the saved document carries no footer field
            // names.
            foreach (string ss in open_file_rigj)
            {

                axHwpCtrl1.RenameField(ss, "");
            }


            if (savefilename != "")
            {
                axHwpCtrl1.SaveAs(savefilename);
            }
            // Marks progress as complete and hides the panel whether or not a file was saved.
            progressBar1.Value = progressBar1.Maximum;
            panel_progress.Visible = false;
            
            Cursor.Current = Cursors.Default;
        }

        public void p_year_table_12hak(string syear, string savefilename)
        {
            // Forwards with an empty subj_only.
            p_year_table_12hak(syear, savefilename, "");
        }
        public void p_year_table_12hak(string syear, string savefilename, string subj_only)
        {
            // Forwards with an empty dbdir, so the databases are read from the working directory.
            p_year_table_12hak(syear, savefilename, subj_only, "");
        }
        /// <summary>
        /// Produces both semester timetables into cdf1\1 and cdf1\2, then merges them into
        /// savefilename. dbdir prefixes both database paths. When monhy is "1", sm_md.mdb is read
        /// from bin\ without the prefix.
        /// </summary>
        public void p_year_table_12hak(string syear, string savefilename, string subj_only, string dbdir)
        {
            string cdf1 = make_hap_dir();
            if (cdf1 == "")
            {
                return;
            }
            OleDbConnection Conn_y = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + dbdir + "year_table.mdb");
            Conn_y.Open();
            string qqp = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + dbdir + "sm_md.mdb";
            if (inicls.IniControl.getIni(".\\printhml.ini", "printform", "monhy") == "1")
            {
                apply_month_hangsa(dbdir);
                qqp = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=bin\\sm_md.mdb";

            }
            OleDbConnection Conn_smmd = new OleDbConnection(qqp);
            Conn_smmd.Open();
            p_year_table(syear, "1", cdf1 + @"\1", "", Conn_smmd, Conn_y, subj_only);
            p_year_table(syear, "2", cdf1 + @"\2", "", Conn_smmd, Conn_y, subj_only);

            Conn_y.Close(); Conn_smmd.Close();
            // This name must be set before hapchigi_hfile runs, since the merge comes last.
            savefilenameonly_more = "연간시간표";
            hapchigi_hfile(cdf1, savefilename, "", true, false, true);

        }
    }

}
