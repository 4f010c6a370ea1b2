/*
 * Builds weekly subject teaching-plan documents in the Hwp editor control. The second p_sjjindo2
 * overload gathers weekly rows and header placeholder values from Access databases and passes them
 * to make_line_set_field_load_db3m. make_line_set_field_load_db3m_sj is a table-filling routine:
 * it opens or copies a template, names table cells "column_row", fills them from 'も'-separated
 * rows, merges runs of equal values, thickens row borders, inserts formulas, grows cell heights
 * while the page count holds, and saves. Hidden template fields whose names start with "#$" carry
 * '&'-separated directives, keyed by their third character, that steer these steps. Nearly every
 * step works at the control's cursor, so the moves, block selections and Run actions must stay in
 * their order.
 */
using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Data.OleDb;
using Microsoft.Win32;

using System.Runtime.InteropServices;
using HWPCONTROLLib;

using dravalio.schoolmaster.kjuclass;

namespace dravalio.schoolmaster.simple_hy
{
    public sealed partial class Form1 : Form
    {
        /// <summary>
        /// Fills the table in the open or copied template from dbarr, where dbarr[0] is the
        /// 'も'-separated header and each later entry is one data row. Each row must have more parts
        /// than the largest mapped column index. Returns false when dbarr is null or empty, and
        /// also when any exception occurs, because the outer catch swallows everything; in that
        /// case the document can be left partly edited. A non-null g is disposed here, so the
        /// caller must not draw with it afterwards.
        /// </summary>
        bool make_line_set_field_load_db3m_sj(List<string> dbarr, string hwpfile, string open_file, List<string> st_old, List<string> st_new, bool adjust_height, int downnum, string hap_colume, string thickline, string adjcolnumidx, string savefilename, List<string> insertfile_inbookmark, List<string> dellbookmark, bool past_clipboard, bool delet_pasted, string adjust_paperblank, bool adjust_tablewidth, string jgiho, string bookmarkfiledir, List<string> st_old2, List<string> st_new2, int maxpage, AxHWPCONTROLLib.AxHwpCtrl axHwpCtrl, string yname, System.Drawing.Graphics g, List<string> dellfield, bool is_hapsell, List<string> a_spi, List<string> a_sungch, string sungch_pp)
        {
            try
            {
                if (dbarr == null || dbarr.Count == 0)
                {
                    return false;
                }

                // adb is the number of data rows; table row i receives dbarr[i + 1]. For a header
                // plus three rows, adb is 3 and the fields run from 0_0 to 0_2.
                int adb = dbarr.Count - 1;
                int bdb = dbarr[0].Split('も').Length;

                // When pre_openfile is true, nothing is opened and all work is done on the
                // document already loaded in the control.
                string last_progressfile = "";
                if (pre_openfile == false)
                {
                    if (testfile != "")
                    {
                        last_progressfile = testfile;
                        axHwpCtrl.RegisterModule("FilePathCheckDLL", modulename);
                        axHwpCtrl.Open(last_progressfile);
                    }
                    else if (open_file == "")
                    {
                        if (edit_filename == "")
                        {
                            string onlyhwpfile = System.IO.Path.GetFileName(hwpfile);


                            string hwpsource = "";
                            // A bare file name is read from the hdb/ folder. A name that already
                            // has a directory part is copied from that path as given.
                            if (onlyhwpfile == hwpfile)
                            {
                                hwpsource = "hdb/";
                            }

                            string workdir = "bin2/";
                            // The template is copied to the first unused name from bin2/<name>0 to
                            // bin2/<name>199, so the template itself is never edited. If all 200
                            // names exist, no copy is made and the name with suffix 199 is used as
                            // it stands.
                            for (int i = 0; i < 200; i++)
                            {
                                last_progressfile = workdir + onlyhwpfile + i.ToString();
                                if (File.Exists(last_progressfile) == false)
                                {
                                    File.Copy(hwpsource + hwpfile, last_progressfile, true);
                                    break;
                                }
                            }
                            set_page_margine_usersetting(last_progressfile);
                        }
                        else
                        {
                            last_progressfile = edit_filename;
                        }

                        if (last_progressfile == "")
                        {
                            return false;
                        }

                        // With adjust_paperblank set, the path goes to
                        // set_tablewidth_to_pagewidth_allcell_usingxml and Open is not called
                        // here. Without it, the work copy is opened directly in the control.
                        if (adjust_paperblank != "")
                        {
                            set_tablewidth_to_pagewidth_allcell_usingxml(false, last_progressfile, last_progressfile, true);
                        }
                        else
                        {
                            axHwpCtrl.RegisterModule("FilePathCheckDLL", modulename);
                            axHwpCtrl.Open(last_progressfile);
                        }
                    }
                    else
                    {
                        // A caller-supplied open_file is only passed to the width routine when
                        // adjust_paperblank is set; otherwise nothing is opened for it in this
                        // method.
                        last_progressfile = open_file;

                        if (adjust_paperblank != "")
                        {
                            set_tablewidth_to_pagewidth_allcell_usingxml(false, "", last_progressfile, true);
                        }
                    }
                }

                set_printhml_font(true, false, true, false, axHwpCtrl);

                // Replacement pairs are matched by index, so st_new needs at least as many items
                // as st_old. One parameter set is reused and only the find and replace strings
                // change between runs.
                if (st_old != null && st_old.Count > 0)
                {
                    var act_st = (DHwpAction)axHwpCtrl.CreateAction("AllReplace");
                    var setst = (DHwpParameterSet)act_st.CreateSet();
                    for (int j = 0; j < st_old.Count; j++)
                    {
                        setst.SetItem("FindString", st_old[j]);
                        setst.SetItem("ReplaceString", st_new[j]);
                        setst.SetItem("Direction", 2);
                        setst.SetItem("IgnoreMessage", 1);

                        act_st.Execute(setst);
                    }
                }
                // The ini file is read from the working directory on every call.
                if (inicls.IniControl.getIni(".\\printhml.ini", "set", "sjweek") == "2")
                {//2자일경우 월요일로 변경
                    axHwpCtrl.PutFieldText("##2","월");
                }
                // Layout "3": the borders of cells ##2_2 to ##2_5 are moved right by 20, 6, 6 and
                // 6 steps. Then ##2_2 and the two cells below it are selected and split into two
                // columns. The new right column is named ##2_7 and labelled, and ##2_2 is narrowed
                // again by four steps.
                if (sungch_pp == "3")
                {
                    string[] gripes = { "##2_2", "##2_3", "##2_4", "##2_5" };
                    int[] jumsus = { 20, 6, 6, 6 };
                    for (int j = 0; j < gripes.Length; j++)
                    {
                        if (axHwpCtrl.MoveToField(gripes[j]) == true)
                        {
                            axHwpCtrl.Run("TableCellBlock");
                            for (int k = 0; k < jumsus[j]; k++)
                            {
                                axHwpCtrl.Run("TableResizeLineRight");
                            }
                        }
                    }

                    if (axHwpCtrl.MoveToField("##2_2") == true)
                    {
                        axHwpCtrl.Run("TableCellBlockExtendAbs");
                        axHwpCtrl.Run("TableLowerCell");
                        axHwpCtrl.Run("TableLowerCell");
                        // The selection of three stacked cells must still be active here, because
                        // seperate_col acts on it.
                        seperate_col(2, axHwpCtrl);
                        axHwpCtrl.MoveToField("##2_2");
                        axHwpCtrl.Run("TableRightCell");
                        axHwpCtrl.SetCurFieldName("##2_7");
                        axHwpCtrl.PutFieldText("##2_7", "성취기준");

                        axHwpCtrl.MoveToField("##2_2");
                        axHwpCtrl.Run("TableCellBlock");
                        for(int ix=0; ix <4;ix++)
                        {
                           axHwpCtrl.Run("TableResizeLineLeft");
                        }
                    }
                    
                }
                else if (sungch_pp == "4")
                {
                    string[] gripes = { "##2_2", "##2_3", "##2_4", "##2_5" };
                    int[] jumsus = { 10, 20, 20, 20 };
                    for (int j = 0; j < gripes.Length; j++)
                    {
                        if (axHwpCtrl.MoveToField(gripes[j]) == true)
                        {
                            axHwpCtrl.Run("TableCellBlock");
                            for (int k = 0; k < jumsus[j]; k++)
                            {
                                axHwpCtrl.Run("TableResizeLineLeft");
                            }
                        }
                    }

                    if (axHwpCtrl.MoveToField("##2_6") == true)
                    {
                        axHwpCtrl.Run("TableCellBlockExtendAbs");
                        axHwpCtrl.Run("TableLowerCell");
                        axHwpCtrl.Run("TableLowerCell");
                        seperate_col(2, axHwpCtrl);
                        axHwpCtrl.MoveToField("##2_6");
                        axHwpCtrl.Run("TableCellBlock");
                        for (int ix = 0; ix < 3; ix++)
                        {
                            axHwpCtrl.Run("TableResizeLineRight");
                        }
                        axHwpCtrl.PutFieldText("##2_6", "성취기준");
                        axHwpCtrl.Run("TableRightCell");
                        axHwpCtrl.SetCurFieldName("##2_7");
                        axHwpCtrl.PutFieldText("##2_7", "비고");

                    }

                }


                // Collects directives from the template's field names, which GetFieldList
                // separates with char 2. A field such as "#$4월^주&#$6월" yields "#$4월^주" and "#$6월".
                // Pieces shorter than 3 characters are dropped, so the later Substring(0, 3)
                // checks cannot fail.
                List<string> allsedata = new List<string>();
                foreach (string afd in axHwpCtrl.GetFieldList().Split((char)2))
                {
                    if (afd.Length > 3 && afd.Substring(0, 2) == "#$")
                    {
                        foreach (string tmp_strmic in afd.Split('&'))
                        {
                            if (tmp_strmic.Length >= 3) allsedata.Add(tmp_strmic);
                        }
                    }
                }

                send_event_progress(1);

                dell_titelcell(axHwpCtrl);


                //-클립보드 앞섹션에 붙이기-----------------------------------------------------
                //true일때만 앞섹션에 클립보드 표를 붙여넣어준다.
                if(past_clipboard && Clipboard.GetText() != "")
                {
                    try
                    {
                        paste_clipboard_top("", axHwpCtrl);
                    }
                    catch {}
                }

                // Counts first-row cells by stepping right from 0_0 until GetTableCellAddr(0)
                // returns 0, with a cap of 500 steps. maxcolume starts at 1 for the 0_0 cell
                // itself.
                int maxcolume = 1;
                

                axHwpCtrl.MoveToField("0_0");
                for (int i = 0; i < 500; i++)
                {
                    axHwpCtrl.Run("TableRightCell");
                    if (axHwpCtrl.GetTableCellAddr((int)0) == 0)
                    {
                        break;
                    }
                    maxcolume++;
                }

                // A null or empty list, or a first item of "-1", skips insertion. A first item of
                // "" inserts from bookmarkfiledir by bookmark. Otherwise each item is a
                // 'レ'-separated pair, and items without a 'レ' are skipped.
                if(insertfile_inbookmark != null && insertfile_inbookmark.Count > 0 && insertfile_inbookmark[0] != "-1")
                {
                    if(insertfile_inbookmark[0] == "")
                    {
                        insert_file_to_bookmark(bookmarkfiledir, axHwpCtrl);
                    }
                    else
                    {
                        foreach(string t_s in insertfile_inbookmark)
                        {
                            string[] lrg = t_s.Split('レ');
                            if(lrg.Length > 1)
                            {
                                insert_file_to_bookmark(lrg[0], lrg[1], bookmarkfiledir, axHwpCtrl);
                            }
                        }
                    }
                }
                // Empty names are skipped; each other name is passed to delete_bookmark with true.
                if (dellbookmark != null && dellbookmark.Count > 0)
                {
                    foreach (string t_s in dellbookmark)
                    {
                        if(t_s != "")
                        {
                            delete_bookmark(t_s, true,axHwpCtrl);
                        }
                    }
                }

                send_event_progress(1);

                List<int> commons_parray = new List<int>();
                string commons_parray_string = "";
                List<string> commons_tarray = new List<string>();

                // allsource holds the header names. Their positions are the indexes into each data
                // row's 'も' parts.
                List<string> allsource = new List<string>(dbarr[0].Split('も'));
                //공통 배열번호 찾기 ------------------------------------
                //allsedata 중에 이 문자열이 있는지 판단해야 한다.

                foreach (string tmp_sts in allsedata)
                {
                    // Only the first "#$4" directive counts.
                    if (tmp_sts.Substring(0, 3) == "#$4")
                    {
                        commons_parray_string = tmp_sts.Substring(3);
                        break;
                    }
                }

                // Without a "#$4" directive, table column j takes data part j. With one,
                // commons_parray maps each listed name to its header position. For example, header
                // "월も주も단원" with "#$4주^월" gives [1, 0]; a name not in the header maps to -1 and
                // that column gets no data.
                if (commons_parray_string == "")
                {
                    commons_tarray = allsource;
                    for (int iox = 0; iox < allsource.Count; iox++)
                    {
                        commons_parray.Add(iox);
                    }
                }
                else
                {
                    commons_tarray = new List<string>(commons_parray_string.Split('^'));

                    for (int iox = 0; iox < commons_tarray.Count; iox++)
                    {
                        int ifxx = allsource.IndexOf(commons_tarray[iox]);

                        commons_parray.Add(ifxx);
                    }
                }
                //-------------------------------------------------------

                send_event_progress(1);

                // Table columns at index c_max or higher receive no data.
                int c_max = commons_parray.Count;
                axHwpCtrl.MoveToField("0_0");
                //표의 row 를 입력할 데이터 수 만큼 만들어줌.
                for (int i = 1; i < adb; i++)
                {
                    // Only column 0 is named here. The first new row is reached by moving down
                    // into the template's second row, and later rows are appended. The other cells
                    // in each row are named while they are filled.
                    string mngtext = "0_" + i.ToString();
                    if (i == 1)
                    {
                        axHwpCtrl.Run("TableLowerCell");
                    }
                    else
                    {
                        axHwpCtrl.Run("TableAppendRow");
                    }

                    axHwpCtrl.SetCurFieldName(mngtext);
                }

                send_event_progress(1);

                axHwpCtrl.MoveToField("0_0");

                //row 숫자만큼 반복해서 입력
                for (int i = 0; i < adb; i++)
                {
                    string mngtext = "0_" + i.ToString();

                    // An index taken from commons_parray that is beyond this row's parts throws,
                    // which ends the whole method with false.
                    string[] data1 = dbarr[i + 1].Split('も');

                    axHwpCtrl.MoveToField(mngtext);

                    // The mapping must have at least one entry, or this line throws.
                    int jrepl = commons_parray[0];

                    if (jrepl != -1)
                    {
                        // Rows 0 and 1 come from the template. An empty value there gets
                        // DeleteLine on the cell instead of PutFieldText; later rows simply
                        // receive the value.
                        if (i < 2 && data1[jrepl] == "")
                        {
                            axHwpCtrl.MoveToField(mngtext);
                            axHwpCtrl.Run("DeleteLine");
                        }
                        else
                        {
                            axHwpCtrl.PutFieldText(mngtext, data1[jrepl]);
                        }
                    }

                    // Each step right moves from the cell reached by the MoveToField above, so
                    // column j of row i is named "j_i". For example, the third cell of row 4
                    // becomes "2_4".
                    for (int j = 1; j < maxcolume; j++)
                    {

                        mngtext = j.ToString() + "_" + i.ToString();
                        axHwpCtrl.Run("TableRightCell");
                        axHwpCtrl.SetCurFieldName(mngtext);

                        if (j < c_max)
                        {
                            jrepl = commons_parray[j];
                            if (jrepl != -1)
                            {
                                if (i < 2 && data1[jrepl] == "")
                                {
                                    axHwpCtrl.MoveToField(mngtext);
                                    axHwpCtrl.Run("DeleteLine");
                                }
                                else
                                {
                                    axHwpCtrl.PutFieldText(mngtext, data1[jrepl]);

                                    // The PeachPuff highlight needs a non-empty a_spi[i], so a_spi
                                    // must have an entry for every data row. The highlighted data
                                    // index is 3 in every layout except "3", where it is 4.
                                    if (jrepl == 3 && sungch_pp != "3" && a_spi[i] != "")
                                    {
                                        set_field_backcolor(mngtext, System.Drawing.Color.PeachPuff, 0, axHwpCtrl);
                                    }
                                    else if (jrepl == 4 && sungch_pp == "3" && a_spi[i] != "")
                                    {
                                        set_field_backcolor(mngtext, System.Drawing.Color.PeachPuff, 0, axHwpCtrl);
                                    }
                                }

                            }
                            else
                            {
                                // Unmapped and surplus columns are cleared only in the two
                                // template rows.
                                if (i < 2)
                                {
                                    axHwpCtrl.PutFieldText(mngtext, "");
                                    axHwpCtrl.MoveToField(mngtext);
                                    axHwpCtrl.Run("DeleteLine");
                                }
                            }
                        }
                        else
                        {
                            if (i < 2)
                            {
                                axHwpCtrl.PutFieldText(mngtext, "");
                                axHwpCtrl.MoveToField(mngtext);
                                axHwpCtrl.Run("DeleteLine");
                            }
                        }




                    }
                    add_dbnum_num_progress();
                }

                // Header only (adb 0): the cells of row 0 are cleared one by one and the
                // template's second row is deleted. With one data row, only that second row is
                // deleted, because the row-building loop never used it.
                if (dbarr.Count == 1)
                {
                    axHwpCtrl.MoveToField("0_0");
                    axHwpCtrl.Run("DeleteLine");
                    for (int i = 1; i < maxcolume; i++)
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

                axHwpCtrl.MoveToField("0_0");
                axHwpCtrl.Run("TableCellBlock");
                axHwpCtrl.Run("TableCellBlockExtend");
                axHwpCtrl.Run("TableCellBlockExtend");
                axHwpCtrl.Run("TableResizeDown");
                axHwpCtrl.Run("TableResizeUp");

                //같은 값이 이어지는 셀 병합 -------------------------------------
                axHwpCtrl.MoveToField("0_0");
                // Merge columns come from hap_colume, or from the first "#$6" directive when
                // hap_colume is empty. A value of "-1" turns merging off.
                string sumcolume = hap_colume;
                if (sumcolume == "" && hap_colume != "-1")
                {
                    string spi_sol_str = "";
                    foreach (string tmp_sts in allsedata)
                    {
                        if (tmp_sts.Substring(0, 3) == "#$6")
                        {
                            spi_sol_str = tmp_sts.Substring(3);
                            break;
                        }
                    }
                    sumcolume = spi_sol_str;
                }
                List<string> sumarray = new List<string>();
                // Names are resolved against commons_tarray, so sumarray holds table column
                // indexes as strings and not data indexes.
                if (sumcolume != "" && hap_colume != "-1")
                {
                    string[] splsum = sumcolume.Split('^');
                    for (int ihs = 0; ihs < splsum.Length; ihs++)
                    {
                        int rix = commons_tarray.IndexOf(splsum[ihs]);
                        if (rix != -1)
                        {
                            sumarray.Add(rix.ToString());
                        }
                    }
                }
                List<string> sumarray_addr = new List<string>();

                // Each run is recorded as "first field レ value レ length". For example, column 0
                // reading 3, 3, 3, 4 gives "0_0レ3レ3". A run grows only while the text is non-empty
                // and equal to the previous text, so empty cells are never merged with each other.
                if (sumarray.Count > 0)
                {
                    string preval = "";
                    string newarray = "";
                    int samecnt = 0;

                    string todellfield = "";
                    foreach (string tmp_sumarray in sumarray)
                    {
                        samecnt = 0;
                        preval = "";
                        newarray = "";
                        todellfield = "";

                        for (int irz = 0; irz < adb; irz++)
                        {
                            newarray = tmp_sumarray + "_" + irz.ToString();

                            string gdte = axHwpCtrl.GetFieldText(newarray).ToString();

                            if (irz == 0)
                            {
                                preval = gdte;
                                samecnt = 1;
                                todellfield = newarray;
                            }
                            else if (gdte != "" && preval == gdte)
                            {
                                samecnt++;
                            }
                            else
                            {
                                if (samecnt > 1)
                                {
                                    sumarray_addr.Add(todellfield + "レ" + preval + "レ" + samecnt.ToString());
                                }
                                preval = gdte;
                                samecnt = 1;
                                todellfield = newarray;
                            }
                        }
                        // This closes a run that reaches the last row.
                        if (samecnt > 1)
                        {
                            sumarray_addr.Add(todellfield + "レ" + preval + "レ" + samecnt.ToString());
                        }
                    }
                }

                // The merge selects from the run's first cell downward by length minus one cells.
                // Afterwards the run's value is written once into the merged cell's field.
                for (int i = 0; i < sumarray_addr.Count; i++)
                {
                    string[] splst = sumarray_addr[i].Split('レ');

                    axHwpCtrl.MoveToField(splst[0]);
                    axHwpCtrl.Run("TableCellBlockExtendAbs");
                    int csv = int.Parse(splst[2]);
                    for (int i5 = csv - 1; i5 > 0; i5--)
                    {
                        axHwpCtrl.Run("TableLowerCell");
                    }
                    axHwpCtrl.Run("TableMergeCell");

                    axHwpCtrl.PutFieldText(splst[0], splst[1]);
                }


                send_event_progress(1);


                // Thick lines come from thickline, or from the first "#$7" directive when it is
                // empty, in the form "column^width". The width defaults to 4, and "-1" turns the
                // step off.
                string thicks = thickline;
                if (thicks == "" && thickline != "-1")
                {
                    string tt1 = "";
                    foreach (string tmp_sts in allsedata)
                    {
                        if (tmp_sts.Substring(0, 3) == "#$7")
                        {
                            tt1 = tmp_sts.Substring(3);
                            break;
                        }
                    }
                    thicks = tt1;
                }
                if (thicks != "" && thickline != "-1")
                {
                    string[] thrs = thicks.Split('^');
                    string tarray = "";

                    int cxv = commons_tarray.IndexOf(thrs[0]);
                    if (cxv != -1)
                    {
                        tarray = cxv.ToString();
                    }

                    if (tarray != "")
                    {
                        int rcle = 4;

                        if (thrs.Length >= 2)
                        {
                            rcle = int.Parse(thrs[1]);
                        }

                        string lastnum = "";
                        // Unless is_hapsell is true, the last field that still exists in the
                        // column is skipped. When the final rows were merged and their lower
                        // fields are gone, this keeps the last group from getting a bottom border.
                        if (is_hapsell == false)
                        {

                            for (int ix = adb - 1; ix >= 0; ix--)
                            {
                                string newarray = tarray + "_" + ix.ToString();
                                if (axHwpCtrl.FieldExist(newarray))
                                {
                                    lastnum = newarray;
                                    break;
                                }
                            }
                        }
                        // The loop stops before row adb - 1, so the table's final row never gets
                        // the thick bottom border from this step.
                        for (int ix = 0; ix < adb - 1; ix++)
                        {
                            string newarray = tarray + "_" + ix.ToString();

                            if (axHwpCtrl.FieldExist(newarray) && newarray != lastnum)
                            {
                                axHwpCtrl.MoveToField(newarray);
                                axHwpCtrl.Run("TableCellBlockRow");
                                DHwpAction hact = (DHwpAction)axHwpCtrl.CreateAction("CellBorder");
                                DHwpParameterSet pset = (DHwpParameterSet)hact.CreateSet();
                                hact.GetDefault(pset);
                                pset.SetItem("BorderWidthBottom", rcle);
                                hact.Execute(pset);
                            }

                        }
                    }

                }

                send_event_progress(1);

                //수식삽입
                foreach (string tmp_sts in allsedata)
                {
                    // Each "#$8" directive has a five-character kind and a '^'-separated list of
                    // fields. Each field is emptied and then gets the sum or average formula for
                    // its kind. Any other kind only empties the cells.
                    if (tmp_sts.Length > 5 && tmp_sts.Substring(0, 3) == "#$8")
                    {
                        string formulakind = tmp_sts.Substring(0, 5);
                        string[] rets = tmp_sts.Substring(5).Split('^');

                        foreach (string s in rets)
                        {
                            axHwpCtrl.MoveToField(s);
                            axHwpCtrl.Run("DeleteLine");

                            if (formulakind == "#$811")
                            {
                                axHwpCtrl.Run("TableFormulaSumHor");
                            }
                            else if (formulakind == "#$812")
                            {
                                axHwpCtrl.Run("TableFormulaSumVer");
                            }
                            else if (formulakind == "#$821")
                            {
                                axHwpCtrl.Run("TableFormulaAvgHor");
                            }
                            else if (formulakind == "#$822")
                            {
                                axHwpCtrl.Run("TableFormulaAvgVer");
                            }


                        }


                    }

                }

                send_event_progress(1);

                //교과평가 시작-----------------------------------------------------------
                if (st_old2 != null && st_old2.Count > 0)
                {
                    // This second replacement pass runs after the table is filled, so it also
                    // reaches text that came from dbarr.
                    var act_st = (DHwpAction)axHwpCtrl.CreateAction("AllReplace");
                    var setst = (DHwpParameterSet)act_st.CreateSet();
                    for (int j = 0; j < st_old2.Count; j++)
                    {
                        setst.SetItem("FindString", st_old2[j]);
                        setst.SetItem("ReplaceString", st_new2[j]);
                        setst.SetItem("Direction", 2);
                        setst.SetItem("IgnoreMessage", 1);

                        act_st.Execute(setst);
                    }
                }
                //교과평가 끝-----------------------------------------------------------

                int lastpagemove = 0;
                // The height column is adjcolnumidx, else the first "#$5" directive, else the
                // first table column that is not merged. The comparison with sumarray works
                // because both hold column indexes as strings.
                if (adjust_height == true)
                {
                    string adjcolnum = adjcolnumidx;
                    if (adjcolnum == "")
                    {
                        string t_adjcoumn = "";
                        foreach (string tmp_sts in allsedata)
                        {
                            if (tmp_sts.Substring(0, 3) == "#$5")
                            {
                                t_adjcoumn = tmp_sts.Substring(3);
                                break;
                            }
                        }
                        adjcolnum = t_adjcoumn;

                        //아무것도 지정한게 없으면 병합되지 않은 첫 열을 기준으로 만든다..
                        if (adjcolnum == "")
                        {
                            for (int io = 0; io < maxcolume; io++)
                            {
                                if (sumarray.Contains(io.ToString()) == false)
                                {
                                    adjcolnum = io.ToString();
                                    break;
                                }
                            }
                        }
                    }

                    if (adjcolnum != "")
                    {
                        int firstpagecnt = axHwpCtrl.PageCount;
                        // A maxpage of 0 means no page limit. While the document is within the
                        // limit, each of downnum passes grows every row's cell in the chosen
                        // column by one step.
                        if (firstpagecnt <= maxpage || maxpage == 0)
                        {
                            List<string> movecellname = new List<string>();
                            for (int i5 = 0; i5 < downnum; i5++)
                            {
                                for (int i3 = 0; i3 < adb; i3++)
                                {
                                    string newarray = adjcolnum + "_" + i3.ToString();

                                    movecellname.Add(newarray);

                                    axHwpCtrl.MoveToField(newarray);
                                    axHwpCtrl.Run("TableCellBlockExtendAbs");
                                    axHwpCtrl.Run("TableResizeDown");



                                    // When a step adds a page, every cell grown so far is shrunk
                                    // one step in reverse order until the page count is back.
                                    // movecellname keeps its entries from earlier passes, so this
                                    // walk can reach back into them.
                                    if (axHwpCtrl.PageCount != firstpagecnt)
                                    {
                                        int pcnt = 0;
                                        for (int i4 = movecellname.Count - 1; i4 >= 0; i4--)
                                        {
                                            axHwpCtrl.MoveToField(movecellname[i4]);
                                            axHwpCtrl.Run("TableCellBlockExtendAbs");
                                            axHwpCtrl.Run("TableResizeUp");
                                            if (axHwpCtrl.PageCount == firstpagecnt)
                                            {
                                                pcnt++;
                                                // pcnt is at least 1 here, so the first return to
                                                // the original page count ends the whole adjustment.
                                                if (pcnt >= 0)
                                                {
                                                    goto jump1;
                                                }
                                            }
                                        }
                                    }
                                }

                                // Each finished pass appends a dot to the progress text drawn on
                                // the panel; drawing errors are ignored.
                                if (yname != "" && edit_filename == "" && g != null)
                                {
                                    try
                                    {
                                        yname = yname + ".";
                                        this.panel_progress.Refresh();
                                        g.DrawString(yname, this.Font, System.Drawing.Brushes.Black, 5f, 8f);

                                    }
                                    catch { }
                                }

                                lastpagemove++;
                                send_event_progress(1);
                            }
                        }
                        else
                        {
                            // When the document is already over maxpage, cells are shrunk step by
                            // step. The loop stops only when the page count equals maxpage
                            // exactly; otherwise it runs all downnum passes.
                            for (int i5 = 0; i5 < downnum; i5++)
                            {
                                for (int i3 = 0; i3 < adb; i3++)
                                {
                                    string newarray = adjcolnum + "_" + i3.ToString();
                                    axHwpCtrl.MoveToField(newarray);
                                    axHwpCtrl.Run("TableCellBlockExtendAbs");
                                    axHwpCtrl.Run("TableResizeUp");
                                    if (axHwpCtrl.PageCount == maxpage)
                                    {
                                        goto jump1;
                                    }
                                }

                                if (yname != "" && edit_filename == "" && g != null)
                                {
                                    try
                                    {
                                        yname = yname + ".";
                                        this.panel_progress.Refresh();
                                        g.DrawString(yname, this.Font, System.Drawing.Brushes.Black, 5f, 8f);

                                    }
                                    catch { }
                                }

                                lastpagemove++;
                                send_event_progress(1);
                            }
                        }

                    }
                }
            jump1:

                if (g != null)
                {
                    g.Dispose();
                }

                // Passes that never ran are added to progress so the bar can still reach its end.
                // For example, downnum 20 with 7 finished passes adds 13.
                int procpluscnt = downnum - lastpagemove;
                if (procpluscnt > 0)
                {
                    add_adjh_num_progress(procpluscnt, 1);
                }


                axHwpCtrl.MovePos();

                if (delet_pasted)
                {
                    try
                    {
                        // Any failure while removing the pasted table is ignored.
                        dell_table_top("", axHwpCtrl);
                    }
                    catch { }
                }

                send_event_progress(1);
                //필드명 초기화 진행....
                for (int i = 1; i < adb; i++)
                {
                    // The field names on column 0 below row 0 are cleared. 0_0 keeps its name so
                    // the jgiho step below can still find it.
                    axHwpCtrl.RenameField("0_" + i.ToString(), "");
                }
                if (dellfield != null)
                {
                    foreach (string tmp_s in dellfield)
                    {
                        axHwpCtrl.RenameField(tmp_s, "");
                    }
                }


                if (jgiho != "")
                {
                    axHwpCtrl.MoveToField("0_0");
                    axHwpCtrl.SetCurFieldName(jgiho);

                    //기안번호를 입력해 놨으면 bookmark 처리해주기....
                    set_bookmark(jgiho,axHwpCtrl);
                }

                if (savefilename != "")
                {
                    // savefilename is either a plain path or "pathレformat". The two-part form also
                    // passes "setcurdir:false". The control is cleared after saving.
                    string[] savefileinfo = savefilename.Split('レ');
                    if (savefileinfo.Length == 1)
                    {
                        axHwpCtrl.SaveAs(savefilename);
                    }
                    else
                    {
                        axHwpCtrl.SaveAs(savefileinfo[0],savefileinfo[1],"setcurdir:false");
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
        /// Expands the five short activity names to their full forms; any other text is returned
        /// unchanged.
        /// </summary>
        private string conv_changyy_jd(string a)
        {
            if (a == "자율") { return "자율활동"; }
            else if (a == "동아") { return "동아리활동"; }
            else if (a == "봉사") { return "봉사활동"; }
            else if (a == "진로") { return "진로활동"; }
            else if (a == "안전") { return "안전한생활"; }
            else { return a; }
        }
        /// <summary>
        /// Wraps one entry in a list so it uses the same naming rules as the list overload.
        /// </summary>
        private string get_save_filename_sj(string syear_hakgi_sub_cy)
        {
            List<string> a = new List<string>();
            a.Add(syear_hakgi_sub_cy);
            return get_save_filename_sj(a);
        }
        /// <summary>
        /// Each entry is "yearレsemesterレnameレshort name". Entries with fewer than four parts are
        /// ignored, and the short name replaces the name when it is not empty. Distinct values are
        /// collected in the order first seen, and a semester of "0" is left out. For example,
        /// "3レ1レ국어レ" gives "3학년_1학기_국어_지도계획", and an empty list gives "지도계획".
        /// </summary>
        private string get_save_filename_sj(List<string> syear_hakgi_sub_cy)
        {
            List<string> aa = new List<string>();
            List<string> bb = new List<string>();
            List<string> cc = new List<string>();

            string firstpath = "";
            string secondpath = "";
            string thirdpath = "";

            foreach(string ts in syear_hakgi_sub_cy)
            {
                string[] spls = ts.Split('レ');
                if(spls.Length >= 4)
                {
                    string sshot = spls[2];
                    if(spls[3] != "")
                    {
                        sshot = spls[3];
                    }

                    if(cc.Contains(sshot) == false)
                    {
                        cc.Add(sshot);
                        thirdpath = thirdpath + sshot + "_";
                    }
                    if(aa.Contains(spls[0]) == false)
                    {
                        aa.Add(spls[0]);
                        firstpath = firstpath + spls[0] + "학년_";
                    }
                    if (bb.Contains(spls[1]) == false)
                    {
                        bb.Add(spls[1]);
                        if(spls[1] != "0")
                        {
                            secondpath = secondpath + spls[1] + "학기_";
                        }
                        
                    }
                }
            }


            return firstpath + secondpath + thirdpath + "지도계획";

        }

        /// <summary>
        /// Only "A" and "B" are translated; any other name is returned unchanged.
        /// </summary>
        private string conv_hakja_subjname(string nn, string syear, int maxlength)
        {
            if (nn != "A" && nn != "B") { return nn; }
            // Both names are loaded together when the requested one is still empty, and fall back
            // to defaults. The cache ignores syear, so a name loaded for one year is reused for
            // later years.
            if(((nn == "A" && hakja_subjname_a == "") || (nn == "B" && hakja_subjname_b == "")))
            {
                string[] dssd = new g_siilsu_get.Form1(1).get_hakja_subjname(syear);
                hakja_subjname_a = dssd[0];
                hakja_subjname_b = dssd[1];
                if(hakja_subjname_a == "") { hakja_subjname_a = "학교자율과목 A"; }
                if (hakja_subjname_b == "") { hakja_subjname_b = "학교자율과목 B"; }
            }
            if (nn == "A")
            {
                // A maxlength of 0 means no limit. Otherwise the name is cut to that many
                // characters; "학교자율과목 A" with 5 becomes "학교자율과".
                if (maxlength == 0 || hakja_subjname_a.Length <= maxlength) { return hakja_subjname_a; }
                else { return hakja_subjname_a.Substring(0, maxlength); }
            }
            else if (nn == "B")
            {
                if (maxlength == 0 || hakja_subjname_b.Length <= maxlength) { return hakja_subjname_b; }
                else { return hakja_subjname_b.Substring(0, maxlength); }
            }
            return nn;
        }
        /// <summary>
        /// 주별 교과지도계획 한글 파일을 만드는 함수.
        /// </summary>     
        public void p_sjjindo2(string syear, string hakgi, string sub, string savefilename)
        {
            // Opens the three Access databases from the working directory, runs the full overload
            // with an empty class name, and closes them. The semester picks sj2.mdb for "2" and
            // sj1.mdb for anything else.
            OleDbConnection Conn_y = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=year_table.mdb");
            Conn_y.Open();
            OleDbConnection Conn_smmd = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=sm_md.mdb");
            Conn_smmd.Open();
            string sjmdb = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=sj1.mdb";
            if (hakgi == "2") { sjmdb = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=sj2.mdb"; }
            OleDbConnection Conn_sj = new OleDbConnection(sjmdb); Conn_sj.Open();
            p_sjjindo2(syear, hakgi, sub, savefilename, "", Conn_sj, Conn_smmd, Conn_y);
            Conn_y.Close(); Conn_smmd.Close(); Conn_sj.Close();            
        }
        /// <summary>
        /// The caller must pass open connections. An empty mmbname is read from usd.ini.
        /// </summary>
        public void p_sjjindo2(string syear, string hakgi, string sub, string savefilename,string mmbname, OleDbConnection Conn_sj, OleDbConnection Conn_smmd, OleDbConnection Conn_y)
        {
            string fsub = smhamsu.Class1.convert_tolongname(sub);

            if (isadmin && istestmode)
            {
                syear = "3";
            }

            if (mmbname == "")
            {
                mmbname = inicls.IniControl.getIni(".\\usd.ini", "login", "aban");
            }

            Cursor.Current = Cursors.WaitCursor;
            // int.Parse throws if hakgi is not a number. hakgiidx picks that semester's list from
            // the weekly hour counts.
            int hakgii = int.Parse(hakgi);
            int hakgiidx = hakgii - 1;

            g_siilsu_get.Form1 siilsu_Mak1 = new g_siilsu_get.Form1(1);

            string yid;
            string hdbname;
            string defaultsavename;
            // Empty results fall back to "$#gj_sj2^" plus the semester, to the sj2 template, and
            // to a built title. The built title is also stored in savefilenameonly.
            get_yid_dbfile_name_by_pjj(syear, hakgi, false, null, out yid, out hdbname, out defaultsavename);

            if (yid == "") { yid = "$#gj_sj2^" + hakgi; }
            if (hdbname == "") { hdbname = "sj2"; }
            if (defaultsavename == "")
            {
                defaultsavename = savefilenameonly = syear + "학년 " + mmbname + "반 " + fix_subjtitle(fsub) + " 주별 교과지도계획 - " + hakgi + "학기";
            }

            string start_savefilenameonly = defaultsavename;

            progressBar1.Maximum = 100;
            System.Drawing.Graphics per = null;

            // Outside edit mode, the progress panel is shown with the document title. The Graphics
            // object created here is handed on and disposed after generation.
            if (edit_filename == "")
            {
                progressBar1.Value = 0;
                panel_progress.Visible = true;
                defaultsavename = "《 " + start_savefilenameonly + " 》양식을 작성하고 있습니다.";
                per = this.panel_progress.CreateGraphics();
                per.DrawString(defaultsavename, this.Font, Brushes.Black, 5f, 8f);
            }
            else
            {
                panel_progress.Visible = false;
                defaultsavename = "";
            }


            //수업시수계산부분
            List<int> cntlist1;
            List<int> cntlist2;
            List<string> tsubj;
            List<string> jong001arr;
            List<string> subjarr;
            List<string> chaskarr;
            List<int>[] sungch_s_data; List<int> both7noy_s_data; List<int> plusnight_s_data; List<int>[] plusswitch_s_data; List<int>[] essensial_s_data;
            List<int>[] returnarray2 = siilsu_Mak1.week_subjsisu(syear, hakgii, out cntlist1, out cntlist2, out tsubj, out jong001arr, out subjarr, out chaskarr, out sungch_s_data, out both7noy_s_data,
                out plusnight_s_data, out plusswitch_s_data, out essensial_s_data, Conn_smmd, Conn_y);

            // When the number of week entries does not match the semester's weekly counts, a
            // warning is shown and nothing is generated.
            if (jong001arr.Count != returnarray2[hakgiidx].Count)
            {
                show_popup_message("주별 데이터 수가 일치하지 않아서 수업시수 책정표 한글 변환 작업을 진행할 수가 없습니다.", kjuclass.Form1.image_selection.경고);
                panel_progress.Visible = false;
                return;
            }

            //수업시수 핵심데이터베이스파일명 복사 하기
            string hdbfilename = "hdb/" + hdbname;
            // Outside edit mode, the template is copied from hdb2/ into hdb/ only when it is not
            // already there.
            if (edit_savefilename == "" && File.Exists(hdbfilename) == false)
            {
                File.Copy("hdb2/" + hdbname, hdbfilename, true);
            }


            List<string>[] returnarray = get_subj_jindo_per_week(sub, chaskarr, tsubj, subjarr, jong001arr, Conn_sj);

            List<string> send_data = new List<string>();
            // Header of nine column names. Each data row joins returnarray items [1], [2] and [0]
            // with the same separator.
            string tmp = "월も주も성취기준も단원も학습내용も쪽も실시も누계も비고";
            send_data.Add(tmp);

            for (int i = 0; i < returnarray[0].Count; i++)
            {
                string temp = returnarray[1][i] + "も" + returnarray[2][i] + "も" + returnarray[0][i];
                send_data.Add(temp);
            }

            string ischool_hakgisisu = get_hakgisisu(syear, sub, Conn_sj);

            List<string> headerfield = new List<string>();
            List<string> headervalue = new List<string>();

            // For subject "창", the placeholder "쪽수" is also replaced by "영역".
            if(sub == "창")
            {
                headerfield.Add("쪽수");
                headervalue.Add("영역");
            }

            // The header lists pair each template placeholder with the value that replaces it.
            headerfield.Add("20○○학년도");
            headervalue.Add(inicls.IniControl.getIni(".\\inis.ini", "ayear", "ayear") + "학년도");

            headerfield.Add("○학기");
            // For semester "0", the semester placeholder is replaced by an empty string.
            if (hakgi == "0")
            {
                headervalue.Add("");
            }
            else
            {
                headervalue.Add(hakgi + "학기");
            }

            headerfield.Add("○학년");
            headervalue.Add(syear + "학년");

            headerfield.Add("○반");
            headervalue.Add(mmbname + "반");

            headerfield.Add("○○ 교육과정");
            // The subject name in the header is cut to at most 20 characters.
            headervalue.Add(conv_hakja_subjname(fix_subjtitle(fsub), syear, 20) + " 교육과정");

            headerfield.Add("○시간");
            headervalue.Add(ischool_hakgisisu);

            List<string> page_ac_ji_arr = new List<string>();
            List<string> page_ac_yu_arr = new List<string>();

            // The number of height-adjustment passes defaults to 20, unless edit mode supplies
            // edit_adjmaxnum.
            int _axv = 20;

            if (edit_adjmaxnum != -1)
            {
                _axv = edit_adjmaxnum;
            }



            // Outside edit mode, heights are always adjusted; in edit mode, edit_adjheight
            // decides.
            bool _ifsa = true;
            if (edit_filename != "")
            {
                _ifsa = edit_adjheight;
            }

            // The progress budget is ten fixed steps, one step per data row (send_data minus its
            // header), and one step per height pass.
            progressBar1.Maximum = 10 + send_data.Count - 1 + _axv;
            int remainads = progressBar1.Maximum - progressBar1.Value;
            // With integer division this is 1 when Value is 0 and 0 for any larger Value.
            proplusvalue = remainads / progressBar1.Maximum;

            if (edit_filename != "")
            {
                FormSendEvent_max(progressBar1.Maximum);
            }

            int arstat = 0;

            bool lastsaveis7noy = false;
            // For subjects A and B with no weekly rows, generation and saving are both skipped.
            if(send_data.Count == 1)
            {
                if(sub == "A" || sub == "B")
                {
                    lastsaveis7noy = true; goto jump7;
                }
            }

            make_line_set_field_load_db3m(send_data, hdbname, "", headerfield, headervalue, _ifsa, _axv, "월", "월^4", "2", "", null, null, edit_past_clipboard, edit_dell_clipboard, "", false, yid, "", page_ac_ji_arr, page_ac_yu_arr, arstat, axHwpCtrl1, defaultsavename, per, null, true);

        jump7:

            if (per != null)
            {
                per.Dispose();
            }

            // The save here uses the path given by the caller, independent of any save handled
            // inside the fill call.
            if (savefilename != "" && lastsaveis7noy == false)
            {
                axHwpCtrl1.SaveAs(savefilename);
            }

            // The bar is set full and the panel hidden even when generation was skipped.
            progressBar1.Value = progressBar1.Maximum;
            panel_progress.Visible = false;
            Cursor.Current = Cursors.Default;
        }

    }
}
