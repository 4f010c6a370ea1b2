/*
 * Fills an HWP document template, driven through the AxHwpCtrl control, with a table of subject
 * hours and a grid of database rows, then formats the result and can save it. The large private
 * method opens or copies the template. It has yfix_ssi_jd build the subject header columns, then
 * writes per-subject hours and totals into cells it names as it goes. It then grows a data table
 * from the row holding field 0_0 and fills it, driven by settings kept in the names of template
 * fields that start with "#$". After that it merges runs of equal values, thickens borders,
 * inserts formulas, fits row heights to a page limit, strips working field names and saves. The
 * public methods open the year_table.mdb and sm_md.mdb Jet databases and pass both connections to
 * worker methods elsewhere in Form1, while jfix_subjlist_sisu shortens "a-b-c" subject codes.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Data.Common;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

using Microsoft.Win32;

using AxHWPCONTROLLib;
using HWPCONTROLLib;

using dravalio.schoolmaster.kjuclass;
using dravalio.schoolmaster.inicls;

using dravalio.schoolmaster.setting_ban;
using dravalio.schoolmaster.g_siilsu_get;
using dravalio.schoolmaster.hmake_hamsu;
using dravalio.schoolmaster.ss_mhangsa;

using dravalio.kju_zip_class;

using dravalio.schoolmaster.sj_jaegusung;
using dravalio.schoolmaster.tukbulsil;

namespace dravalio.schoolmaster.simple_hy
{
    public sealed partial class Form1 : Form
    {
        /// <summary>
        /// dbarr[0] holds the column names joined by 'も' and each later entry is one data row in
        /// the same format. Returns false when dbarr is null or empty, or when any step throws. The
        /// caller's Graphics g is disposed inside this method.
        /// </summary>
        private bool make_line_set_field_load_db3m_ssi_jd(List<string>  dbarr, string hwpfile, string open_file, List<string> st_old
            , List<string> st_new, bool adjust_height, int downnum
            , string hap_colume, string thickline, string adjcolnumidx, string savefilename
            , List<string> insertfile_inbookmark, List<string> dellbookmark, bool past_clipboard
            , bool delet_pasted, string adjust_paperblank, bool adjust_tablewidth, string jgiho, string bookmarkfiledir
            , List<string> st_old2, List<string> st_new2, int maxpage, AxHwpCtrl axHwpCtrl, string yname
            , Graphics g, List<int> hnae, List<int> hnae_y, List<int> sp_sisu, List<int> sp_sisu_jg, string hakgi
            , int subjlength, List<string>  fsubjlist)
        {

            bool returnvalue = true;

            try
            {
                if (dbarr == null || dbarr.Count == 0)
                {

                    return false;
                }

                // toji is the number of data rows, with the header left out. For example, 4
                // entries in dbarr give 3 data rows, whose first cells are named 0_0, 0_1 and 0_2.
                int toji = dbarr.Count - 1;
                

                int colcount = dbarr[0].Split('も').Length;

                string thwp = "";

                // When pre_openfile is true, nothing is opened here and the document already in
                // the control is used.
                if (pre_openfile == false)
                {
                    // A non-empty testfile takes precedence over every other source.
                    if (testfile != "")
                    {
                        thwp = testfile;

                        axHwpCtrl.RegisterModule("FilePathCheckDLL", modulename);
                        axHwpCtrl.Open(thwp);

                    }
                    else if (open_file == "")
                    {
                        if (edit_filename == "")
                        {
                            // When hwpfile has no directory part, the template is read from hdb/.
                            // Otherwise the path is used as given, with an empty prefix.
                            string p_hwpfile_only = Path.GetFileName(hwpfile);
                            string p_hwpfile_df_dir = "";

                            if (p_hwpfile_only == hwpfile)
                            {
                                p_hwpfile_df_dir = @"hdb/";
                            }

                            string p_hwpfile_save_dir = @"bin2/";

                            for (int bum_n = 0; bum_n < 200; bum_n++)
                            {
                                thwp = p_hwpfile_save_dir + p_hwpfile_only + bum_n.ToString();

                                if (File.Exists(thwp) == false)
                                {
                                    File.Copy(p_hwpfile_df_dir + hwpfile, thwp, true);

                                    break;
                                }
                            }

                            // Margins are applied to the copy before it is loaded.
                            set_page_margine_usersetting(thwp);

                        }
                        else
                        {
                            thwp = edit_filename;

                        }

                        if (thwp == "") return false;

                        // When adjust_paperblank is set, the XML-based width routine is called
                        // with thwp instead of Open.
                        if (adjust_paperblank != "")
                        {
                            set_tablewidth_to_pagewidth_allcell_usingxml(false, thwp, thwp, true);
                        }
                        else
                        {
                            axHwpCtrl.RegisterModule("FilePathCheckDLL", modulename);
                            axHwpCtrl.Open(thwp);
                        }

                    }
                    else
                    {
                        // open_file is used as it stands, and Open is not called in this branch.
                        thwp = open_file;

                        if (adjust_paperblank != "")
                        {
                            set_tablewidth_to_pagewidth_allcell_usingxml(false, "", thwp, true);
                        }
                    }



                }

                set_printhml_font(true, false, true, false, axHwpCtrl);

                // The header layout has to run before the hour rows are filled. yfix_ssi_jd names
                // the ##2_s cells, and for semester "1" it deletes the rows $$0_0_0 to $$0_0_2.
                yfix_ssi_jd(fsubjlist, hakgi, hnae, hnae_y, sp_sisu, sp_sisu_jg, axHwpCtrl);

                // For semester "1", only the $$0_0_3 row is left, and it receives hnae.
                if (hakgi == "1")
                {
                    int svv=0; int smaxlength = fsubjlist.Count;

                    axHwpCtrl.MoveToField("$$0_0_3");

                    

                    string tfl = "$$1h";
                    int cnt;

                    // Each value goes into the next cell to the right of the row label and is
                    // named $$1h<index>. One more cell to the right receives the sum, $$1h_tt1.
                    // For example, hnae [3,4,2] gives $$1h0=3, $$1h1=4, $$1h2=2 and $$1h_tt1=9.
                    // The whole row is skipped when the subject count and the hnae count differ.
                    if (smaxlength == hnae.Count)
                    {
                        for (cnt = 0; cnt < smaxlength; cnt++)
                        {
                            axHwpCtrl.Run("TableRightCell");

                            string tkf = tfl + cnt.ToString();

                            axHwpCtrl.SetCurFieldName(tkf);
                            axHwpCtrl.PutFieldText(tkf, hnae[cnt].ToString());


                            svv += hnae[cnt];
                        }
                        axHwpCtrl.Run("TableRightCell");
                        string gb_kksl = tfl + "_tt1";
                        axHwpCtrl.SetCurFieldName(gb_kksl);
                        axHwpCtrl.PutFieldText(gb_kksl, svv.ToString());

                        
                    }
                }
                else if (hakgi == "2")
                {
                    // For semester "2", four rows are filled in the same label-then-right-cell
                    // walk: $$0_0_0 from hnae (total $$1h_tt2), $$0_0_1 from hnae_y, $$0_0_2 from
                    // sp_sisu and $$0_0_3 from sp_sisu_jg. Each row has its own count check.
                    int svv=0; int smaxlength = fsubjlist.Count;

                    axHwpCtrl.MoveToField("$$0_0_0");

                    

                    string tfl = "$$1h";

                    int cnt;

                    if (smaxlength == hnae.Count)
                    {
                        for (cnt = 0; cnt < smaxlength; cnt++)
                        {
                            axHwpCtrl.Run("TableRightCell");
                            string tkf = tfl + cnt.ToString();
                            axHwpCtrl.SetCurFieldName(tkf);
                            axHwpCtrl.PutFieldText(tkf, hnae[cnt].ToString());
                            
                            svv += hnae[cnt];
                        }
                        axHwpCtrl.Run("TableRightCell");
                        string gb_kksl = tfl + "_tt2";
                        axHwpCtrl.SetCurFieldName(gb_kksl);
                        axHwpCtrl.PutFieldText(gb_kksl, svv.ToString());
                        
                    }

                    // svv is reset before each row because every total covers one row only.
                    svv = 0;

                    axHwpCtrl.MoveToField("$$0_0_1");

                    

                    tfl = "$$1y";

                    if (smaxlength == hnae_y.Count)
                    {
                        for (cnt = 0; cnt < smaxlength; cnt++)
                        {
                            axHwpCtrl.Run("TableRightCell");
                            string tkf = tfl + cnt.ToString();
                            axHwpCtrl.SetCurFieldName(tkf);
                            axHwpCtrl.PutFieldText(tkf, hnae_y[cnt].ToString());
                            
                            svv += hnae_y[cnt];
                        }
                        axHwpCtrl.Run("TableRightCell");
                        string gb_kksl = tfl + "_tt";
                        axHwpCtrl.SetCurFieldName(gb_kksl);
                        axHwpCtrl.PutFieldText(gb_kksl, svv.ToString());
                        
                    }

                    svv = 0;

                    axHwpCtrl.MoveToField("$$0_0_2");

                    

                    tfl = "$$1p";

                    if (smaxlength == sp_sisu.Count)
                    {
                        for (cnt = 0; cnt < smaxlength; cnt++)
                        {
                            axHwpCtrl.Run("TableRightCell");
                            string tkf = tfl + cnt.ToString();
                            axHwpCtrl.SetCurFieldName(tkf);
                            axHwpCtrl.PutFieldText(tkf, sp_sisu[cnt].ToString());
                            
                            svv += sp_sisu[cnt];
                        }
                        axHwpCtrl.Run("TableRightCell");
                        string gb_kksl = tfl + "_tt";
                        axHwpCtrl.SetCurFieldName(gb_kksl);
                        axHwpCtrl.PutFieldText(gb_kksl, svv.ToString());
                        
                    }
                    svv = 0;

                    axHwpCtrl.MoveToField("$$0_0_3");

                    

                    tfl = "$$1j";

                    if (smaxlength == sp_sisu_jg.Count)
                    {
                        for (cnt = 0; cnt < smaxlength; cnt++)
                        {
                            axHwpCtrl.Run("TableRightCell");
                            string tkf = tfl + cnt.ToString();
                            axHwpCtrl.SetCurFieldName(tkf);
                            // Both the values and their total pass through junggam for display.
                            // The total is summed from the raw integers.
                            axHwpCtrl.PutFieldText(tkf, junggam(sp_sisu_jg[cnt]));
                            
                            svv += sp_sisu_jg[cnt];
                        }
                        axHwpCtrl.Run("TableRightCell");
                        string gb_kksl = tfl + "_tt";
                        axHwpCtrl.SetCurFieldName(gb_kksl);
                        axHwpCtrl.PutFieldText(gb_kksl, junggam(svv));
                        
                    }
                }



                // AllReplace acts on the whole document. st_new is read at the same index as
                // st_old, so it needs at least as many entries.
                if (st_old != null && st_old.Count > 0)
                {
                    DHwpAction act = (DHwpAction)axHwpCtrl.CreateAction("AllReplace");
                    DHwpParameterSet pSet = (DHwpParameterSet)act.CreateSet();

                    for (int inum = 0; inum < st_old.Count; inum++)
                    {

                        pSet.SetItem("FindString", st_old[inum]);
                        pSet.SetItem("ReplaceString", st_new[inum]);
                        pSet.SetItem("Direction", 2);
                        pSet.SetItem("IgnoreMessage", 1);

                        act.Execute(pSet);
                    }
                }

                List<string> arr_field_list = new List<string>();

                string[] a_fieldlist = axHwpCtrl.GetFieldList().Split('\u0002');

                foreach (string ss in a_fieldlist)
                {
                    // Names of length 3 or less, and '&' pieces shorter than 3, are skipped, so the
                    // Substring(0, 3) calls in the later scans cannot fail on these names.
                    if (ss.Length > 3 && ss.Substring(0, 2) == "#$")
                    {

                        foreach (string tkfield in ss.Split('&'))
                        {
                            if (tkfield.Length >= 3) arr_field_list.Add(tkfield);
                        }

                    }

                }

                send_event_progress(1);



                // The title cell is removed before the cells of the 0_0 row are counted below.
                dell_titelcell(axHwpCtrl);

                if (past_clipboard)
                {
                    if (Clipboard.GetText() != "")
                    {
                        paste_clipboard_top("", axHwpCtrl);
                    }

                }



                // Counts the cells of the row holding 0_0. The cursor moves right until
                // GetTableCellAddr(0) reports 0, which the loop treats as leaving the row, with at
                // most 500 moves. In a four-cell row, three moves raise the count to 4 and the
                // fourth move stops the loop.
                int tk_cellcount = 1;
                axHwpCtrl.MoveToField("0_0");

                for (int icnt = 0; icnt < 500; icnt++)
                {
                    axHwpCtrl.Run("TableRightCell");
                    if (axHwpCtrl.GetTableCellAddr(0) == 0)
                    {
                        break;
                    }
                    tk_cellcount++;
                }

                // A first entry of "-1" turns this step off. A first entry of "" inserts from
                // bookmarkfiledir alone. Otherwise each entry is "bookmarkレfile", and entries
                // without 'レ' are skipped.
                if (insertfile_inbookmark != null && insertfile_inbookmark.Count > 0
                    && insertfile_inbookmark[0] != "-1")
                {
                    if (insertfile_inbookmark[0] == "")
                    {
                        insert_file_to_bookmark(bookmarkfiledir, axHwpCtrl);
                    }
                    else
                    {
                        foreach (string ss in insertfile_inbookmark)
                        {
                            string[] ids = ss.Split('レ');
                            if (ids.Length > 1)
                            {
                                insert_file_to_bookmark(ids[0], ids[1], bookmarkfiledir, axHwpCtrl);
                            }

                        }
                    }

                }

                // Empty bookmark names are ignored.
                if (dellbookmark != null && dellbookmark.Count > 0)
                {
                    foreach (string xname in dellbookmark)
                    {
                        if (xname != "")
                        {
                            delete_bookmark(xname, true, axHwpCtrl);
                        }

                    }

                }

                send_event_progress(1);


                List<int> colorder_list = new List<int>();
                string fcolorder = "";
                List<string> fname_list = new List<string>();
                List<string> chk_search_list = new List<string>(dbarr[0].Split('も'));

                foreach (string ss in arr_field_list)
                {
                    // The "#$4" setting lists the table's column order as header names separated
                    // by '^'.
                    if (ss.Substring(0, 3) == "#$4")
                    {
                        fcolorder = ss.Substring(3);
                        break;
                    }


                }



                // Without an order setting, table column i shows data column i.
                if (fcolorder == "")
                {
                    fname_list = chk_search_list;
                    for (int widx = 0; widx < chk_search_list.Count; widx++)
                    {
                        colorder_list.Add(widx);
                    }
                }
                else
                {
                    // Each listed name is mapped to its position in the header, and a name not in
                    // the header maps to -1, so that column gets no data. For example, header
                    // "nameもscoreもclass" with order "class^name" gives [2,0].
                    fname_list = new List<string>(fcolorder.Split('^'));

                    for (int wwidx = 0; wwidx < fname_list.Count; wwidx++)
                    {

                        int sxi = chk_search_list.IndexOf(fname_list[wwidx]);
                        colorder_list.Add(sxi);
                    }
                }



                send_event_progress(1);

                // Table cells at or beyond this count have no data source.
                int source_colcount = colorder_list.Count;

                // Grows the table to toji rows. Row 0 is the template row, inum 1 moves down into
                // the template's existing second row, and from inum 2 new rows are appended. The
                // first cell of each row is named 0_<inum>. When toji is 1 or less, no rows are
                // added.
                axHwpCtrl.MoveToField("0_0");

                for (int inum = 1; inum < toji; inum++)
                {
                    string field_name = "0_" + inum.ToString();

                    if (inum == 1)
                    {
                        axHwpCtrl.Run("TableLowerCell");
                    }
                    else
                    {
                        axHwpCtrl.Run("TableAppendRow");
                    }
                    axHwpCtrl.SetCurFieldName(field_name);
                }



                send_event_progress(1);

                axHwpCtrl.MoveToField("0_0");

                // Cells are named <column>_<row> as the cursor walks right, so the later merge,
                // border, formula and height steps can reach any cell by name.
                for (int inum = 0; inum < toji; inum++)
                {
                    string field_name = "0_" + inum.ToString();

                    string[] k_list = dbarr[inum + 1].Split('も');

                    axHwpCtrl.MoveToField(field_name);

                    int u_order = colorder_list[0];
                    if (u_order != -1)
                    {

                        // In the first two rows, which came from the template rather than
                        // TableAppendRow, an empty value clears the line with DeleteLine instead
                        // of writing empty text. A data row shorter than the mapped index throws,
                        // and the method then returns false.
                        if (inum < 2 && k_list[colorder_list[0]] == "")
                        {
                            axHwpCtrl.MoveToField(field_name);
                            axHwpCtrl.Run("DeleteLine");

                        }
                        else
                        {
                            axHwpCtrl.PutFieldText(field_name, k_list[colorder_list[0]]);
                        }


                    }



                    // Walks the other tk_cellcount-1 cells of the row. Cells with no mapping, or
                    // beyond source_colcount, are only cleared in the first two rows.
                    for (int inum2 = 1; inum2 < tk_cellcount; inum2++)
                    {
                        field_name = inum2.ToString() + "_" + inum.ToString();
                        axHwpCtrl.Run("TableRightCell");
                        axHwpCtrl.SetCurFieldName(field_name);
                        if (inum2 < source_colcount)
                        {
                            u_order = colorder_list[inum2];
                            if (u_order != -1)
                            {
                                if (inum < 2 && k_list[u_order] == "")
                                {
                                    axHwpCtrl.MoveToField(field_name);
                                    axHwpCtrl.Run("DeleteLine");
                                }
                                else
                                {
                                    axHwpCtrl.PutFieldText(field_name, k_list[u_order]);
                                }
                            }
                            else
                            {
                                if (inum < 2)
                                {
                                    axHwpCtrl.PutFieldText(field_name, "");
                                    axHwpCtrl.MoveToField(field_name);
                                    axHwpCtrl.Run("DeleteLine");
                                }
                            }

                        }
                        else
                        {
                            if (inum < 2)
                            {
                                axHwpCtrl.PutFieldText(field_name, "");
                                axHwpCtrl.MoveToField(field_name);
                                axHwpCtrl.Run("DeleteLine");
                            }
                        }

                    }

                    add_dbnum_num_progress();



                }

                // With the header alone (toji 0), no row was filled. The first row's cells are
                // cleared and the template's second row is deleted.
                if (dbarr.Count == 1)
                {
                    axHwpCtrl.MoveToField("0_0");
                    axHwpCtrl.Run("DeleteLine");

                    for (int lnum = 1; lnum < tk_cellcount; lnum++)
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
                    // With a single data row, the template's unused second row is deleted.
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

                axHwpCtrl.MoveToField("0_0");

                // An explicit hap_colume is used first. An empty value falls back to the "#$6"
                // setting, and "-1" turns merging off.
                string chk_hap_colume = hap_colume;

                if (chk_hap_colume == "" && hap_colume != "-1")
                {
                    string thap_col = "";

                    foreach (string ss in arr_field_list)
                    {
                        if (ss.Substring(0, 3) == "#$6")
                        {
                            thap_col = ss.Substring(3);
                            break;
                        }
                    }

                    chk_hap_colume = thap_col;
                }


                List<string> hcollist = new List<string>();

                if (chk_hap_colume != "" && hap_colume != "-1")
                {
                    // Column names are mapped to table column indices through fname_list, and
                    // names not found are dropped. hcollist is also used later to keep merged
                    // columns out of height stretching.
                    string[] hcarr = chk_hap_colume.Split('^');

                    for (int inum = 0; inum < hcarr.Length; inum++)
                    {
                        int kidx = fname_list.IndexOf(hcarr[inum]);

                        if (kidx != -1)
                        {
                            hcollist.Add(kidx.ToString());
                        }


                    }

                    List<string> hfartlist = new List<string>();

                    string field_name = "";
                    // Reads each row's text in the column and records every run of more than one
                    // equal consecutive value as "firstfieldレtextレlength". For example,
                    // A,A,B,B,B,C in column 2 gives "2_0レAレ2" and "2_2レBレ3", and the single C is
                    // not recorded.
                    foreach (string sicol in hcollist)
                    {
                        int start_y = 0;
                        string kol1 = "";
                        string frfield = "";

                        for (int inum = 0; inum < toji; inum++)
                        {
                            field_name = sicol + "_" + inum.ToString();

                            string vss = axHwpCtrl.GetFieldText(field_name).ToString();

                            if (inum == 0)
                            {
                                kol1 = vss;
                                start_y = 1;
                                frfield = field_name;

                            }
                            else if (kol1 == vss)
                            {
                                start_y++;
                            }
                            else
                            {
                                if (start_y > 1)
                                {
                                    hfartlist.Add(frfield + "レ" + kol1 + "レ" + start_y.ToString());
                                }


                                kol1 = vss;
                                start_y = 1;
                                frfield = field_name;

                            }



                        }

                        // Closes the run that reaches the last row.
                        if (start_y > 1)
                        {
                            hfartlist.Add(frfield + "レ" + kol1 + "レ" + start_y.ToString());
                        }

                    }




                    // Selects from the run's first cell down length-1 cells, merges them, and
                    // writes the run's value back through the first cell's field.
                    for (int inum = 0; inum < hfartlist.Count; inum++)
                    {
                        string[] helems = hfartlist[inum].Split('レ');
                        axHwpCtrl.MoveToField(helems[0]);
                        axHwpCtrl.Run("TableCellBlockExtendAbs");

                        int fi_num = int.Parse(helems[2]) - 1;
                        for (int enumx2 = 0; enumx2 < fi_num; enumx2++)
                        {
                            axHwpCtrl.Run("TableLowerCell");
                        }

                        axHwpCtrl.Run("TableMergeCell");
                        axHwpCtrl.PutFieldText(helems[0], helems[1]);

                    }

                }

                send_event_progress(1);

                // The same fallback applies here: an explicit thickline, then the "#$7" setting,
                // with "-1" turning the step off.
                string chk_thickline = thickline;

                if (thickline == "" && thickline != "-1")
                {
                    string tks = "";

                    foreach (string ss in arr_field_list)
                    {
                        if (ss.Substring(0, 3) == "#$7")
                        {
                            tks = ss.Substring(3);
                            break;
                        }
                    }

                    chk_thickline = tks;
                }

                if (chk_thickline != "" && thickline != "-1")
                {
                    // The format is "columnname^width". The width defaults to 4 when no second
                    // part is given, and a width that is not a number throws, so the method
                    // returns false.
                    string tx = chk_thickline;
                    string[] arr1 = tx.Split('^');
                    string fieldnum = "";
                    int hk = fname_list.IndexOf(arr1[0]);
                    if (hk != -1)
                    {
                        fieldnum = hk.ToString();
                    }


                    if (fieldnum != "")
                    {
                        int chk_thickn = 4;
                        if (arr1.Length >= 2)
                        {
                            chk_thickn = int.Parse(arr1[1]);
                        }

                        string field_name = "";

                        for (int inum = toji - 1; inum >= 0; inum--)
                        {
                            field_name = fieldnum + "_" + inum.ToString();

                            if (axHwpCtrl.FieldExist(field_name))
                            {
                                break;
                            }
                        }


                        // For every row except the last whose field exists in that column, the
                        // whole row is selected and its bottom border width is set. For example,
                        // toji 5 covers rows 0 to 3, and rows whose field is missing are skipped.
                        for (int inum = 0; inum < toji - 1; inum++)
                        {
                            field_name = fieldnum + "_" + inum.ToString();

                            if (axHwpCtrl.FieldExist(field_name))
                            {

                                axHwpCtrl.MoveToField(field_name);
                                axHwpCtrl.Run("TableCellBlockRow");

                                DHwpAction actbd = (DHwpAction)axHwpCtrl.CreateAction("CellBorder");
                                DHwpParameterSet setbd = (DHwpParameterSet)actbd.CreateSet();

                                actbd.GetDefault(setbd);
                                setbd.SetItem("BorderWidthBottom", chk_thickn);
                                actbd.Execute(setbd);
                            }
                        }
                    }
                }

                send_event_progress(1);

                // In a "#$8" setting, the first five characters are the code and the rest lists
                // field names separated by '^'. Each listed cell is cleared, then gets a
                // horizontal sum (811), vertical sum (812), horizontal average (821) or vertical
                // average (822). Any other code only clears the cell. For example, "#$812t_5" puts
                // a vertical sum in field t_5.
                foreach (string ss in arr_field_list)
                {
                    if (ss.Length > 5 && ss.Substring(0, 3) == "#$8")
                    {
                        string ddtk = ss.Substring(0, 5);
                        foreach (string dd in ss.Substring(5).Split('^'))
                        {
                            axHwpCtrl.MoveToField(dd);
                            axHwpCtrl.Run("DeleteLine");

                            if (ddtk == "#$811")
                            {
                                axHwpCtrl.Run("TableFormulaSumHor");
                            }
                            else if (ddtk == "#$812")
                            {
                                axHwpCtrl.Run("TableFormulaSumVer");
                            }
                            else if (ddtk == "#$821")
                            {
                                axHwpCtrl.Run("TableFormulaAvgHor");
                            }
                            else if (ddtk == "#$822")
                            {
                                axHwpCtrl.Run("TableFormulaAvgVer");
                            }
                        }
                    }

                }

                send_event_progress(1);



                // This second replacement runs after filling and merging, so it also reaches text
                // that came from dbarr.
                if (st_old2 != null && st_old2.Count > 0)
                {
                    DHwpAction act = (DHwpAction)axHwpCtrl.CreateAction("AllReplace");
                    DHwpParameterSet pSet = (DHwpParameterSet)act.CreateSet();

                    for (int inum = 0; inum < st_old2.Count; inum++)
                    {

                        pSet.SetItem("FindString", st_old2[inum]);
                        pSet.SetItem("ReplaceString", st_new2[inum]);
                        pSet.SetItem("Direction", 2);
                        pSet.SetItem("IgnoreMessage", 1);

                        act.Execute(pSet);
                    }
                }

                // downcounter counts completed passes, and resize_done ends all passes early.
                int downcounter = 0;
                bool resize_done = false;

                if (adjust_height)
                {
                    // The stretch column is adjcolnumidx when given, then the "#$5" setting, then
                    // the first column index that is not a merged column.
                    string stretch_col = adjcolnumidx;

                    if (stretch_col == "")
                    {
                        string ta = "";

                        foreach (string ss in arr_field_list)
                        {
                            if (ss.Substring(0, 3) == "#$5")
                            {
                                ta = ss.Substring(3);
                                break;
                            }
                        }

                        stretch_col = ta;

                        if (stretch_col == "")
                        {
                            for (int inums = 0; inums < tk_cellcount; inums++)
                            {
                                if (hcollist.Contains(inums.ToString())== false)
                                {
                                    stretch_col = inums.ToString();
                                    break;
                                }
                            }


                        }


                    }


                    if (stretch_col != "")
                    {
                        int chk_page = axHwpCtrl.PageCount;

                        // Within the page limit, or when maxpage is 0, the stretch cell of every
                        // row grows one step per pass, for up to downnum passes.
                        if (chk_page <= maxpage || maxpage==0)
                        {
                            List<string> changedfieldlist = new List<string>();

                            for (int tx = 0; tx < downnum; tx++)
                            {
                                for (int tkidx = 0; tkidx < toji; tkidx++)
                                {
                                    string field = stretch_col + "_" + tkidx.ToString();
                                    changedfieldlist.Add(field);
                                    axHwpCtrl.MoveToField(field);
                                    axHwpCtrl.Run("TableCellBlockExtendAbs");
                                    axHwpCtrl.Run("TableResizeDown");

                                    // As soon as the page count changes, cells are shrunk in
                                    // reverse order of growth until the count is back, and then
                                    // all passes stop. changedfieldlist builds up across passes,
                                    // so this undo can reach cells grown in earlier passes.
                                    if (axHwpCtrl.PageCount != chk_page)
                                    {
                                        int w=0;
                                        for (int widx = changedfieldlist.Count - 1; widx >= 0; widx--)
                                        {
                                            axHwpCtrl.MoveToField(changedfieldlist[widx]);
                                            axHwpCtrl.Run("TableCellBlockExtendAbs");
                                            axHwpCtrl.Run("TableResizeUp");

                                            if (axHwpCtrl.PageCount == chk_page)
                                            {
                                                w++;
                                                if (w >= 0)
                                                {
                                                    resize_done = true;
                                                    break;
                                                }

                                            }

                                        }

                                        if (resize_done)
                                        {
                                            break;
                                        }
                                    }


                                    // yname is drawn on g after every step unless edit_filename is
                                    // set.
                                    if (yname != "" && edit_filename=="")
                                    {
                                        g.DrawString(yname + ".", this.Font, Brushes.Black, 5, 8);
                                    }

                                }

                                if (resize_done)
                                {
                                    break;
                                }

                                downcounter++;

                                send_event_progress(1);
                            }
                        }
                        else
                        {
                            // Already over the limit: every row is shrunk, pass by pass, until the
                            // page count equals maxpage. If it never matches exactly, all downnum
                            // passes run.
                            for (int tx = 0; tx < downnum; tx++)
                            {
                                for (int tkidx = 0; tkidx < toji; tkidx++)
                                {
                                    string field = stretch_col + "_" + tkidx.ToString();
                                    axHwpCtrl.MoveToField(field);
                                    axHwpCtrl.Run("TableCellBlockExtendAbs");
                                    axHwpCtrl.Run("TableResizeUp");

                                    if (axHwpCtrl.PageCount == maxpage)
                                    {
                                        resize_done = true;
                                        break;
                                    }


                                    if (yname != "" && edit_filename == "")
                                    {
                                        g.DrawString(yname + ".", this.Font, Brushes.Black, 5, 8);
                                    }



                                }

                                if (resize_done)
                                {
                                    break;
                                }

                                downcounter++;

                                send_event_progress(1);
                            }
                        }



                    }

                }
                
                // g is disposed here, so the caller must not draw on it afterwards.
                if (g != null)
                {
                    g.Dispose();
                }

                // Passes that were not run are reported in one call so the progress total still
                // adds up. For example, downnum 5 stopped during the third pass gives downcounter
                // 2 and up_one_counter 3.
                int up_one_counter = downnum - downcounter;
                if (up_one_counter > 0)
                {
                    add_adjh_num_progress(up_one_counter, 1);
                }

                axHwpCtrl.MovePos();


                if (delet_pasted)
                {
                    dell_table_top("", axHwpCtrl);
                }
                send_event_progress(1);

                // The names 0_1 to 0_(toji-1) are cleared. 0_0 keeps its name for the jgiho step,
                // and the cells of the other columns keep theirs.
                for (int inum = 1; inum < toji; inum++)
                {
                    axHwpCtrl.RenameField("0_" + inum, "");
                }

                // Removes the working names of the subject header cells and the four hour rows.
                string[] del_list = new string[] { "##2_s0", "##2_s1", "$$0_0_0", "$$0_0_1", "$$0_0_2", "$$0_0_3" };
                foreach (string ssxv in del_list)
                {
                    axHwpCtrl.RenameField(ssxv, "");
                }

                // The first data cell is renamed to jgiho, and a bookmark with the same name is
                // set.
                if (jgiho != "")
                {
                    axHwpCtrl.MoveToField("0_0");
                    axHwpCtrl.SetCurFieldName(jgiho);
                    set_bookmark(jgiho, axHwpCtrl);
                }

                // savefilename is either "path" or "pathレformat". After saving, Clear(1) empties
                // the control. Without a savefilename the document stays loaded.
                if (savefilename != "")
                {
                    string[] jcoms = savefilename.Split('レ');

                    if (jcoms.Length == 1)
                    {
                        axHwpCtrl.SaveAs(savefilename);
                    }
                    else
                    {
                        axHwpCtrl.SaveAs(jcoms[0], jcoms[1], "setcurdir:false");
                    }


                    axHwpCtrl.Clear(1);
                }

                send_event_progress(1);

                returnvalue = true;

            }

            catch
            {
                // Any exception in the sequence lands here, and edits already made stay in the
                // control.
                returnvalue = false;
            }




            return returnvalue;
        }

        /// <summary>
        /// Builds semester 1 and semester 2 tables into the subfolders \1 and \2 of a new combine
        /// directory, then merges them into savefilename.
        /// </summary>
        public void p_subj_sisu_12hak_jd( string dbpath, string savefilename)
        {
            string haphwp_dir = make_hap_dir();

            // When make_hap_dir returns an empty string, nothing is built.
            if (haphwp_dir == "") return;

            // The Data Source paths are relative, so Jet resolves them against the current working
            // directory.
            OleDbConnection ycon2 = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=year_table.mdb");
            ycon2.Open();

            OleDbConnection con_sm_web = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=sm_md.mdb");
            con_sm_web.Open();

            // Both semester runs share the same two open connections.
            p_subj_sisu_jd( dbpath, "1", haphwp_dir + "\\1",  con_sm_web, ycon2);

            p_subj_sisu_jd( dbpath, "2", haphwp_dir + "\\2",  con_sm_web, ycon2);


            savefilenameonly_more = "교과별 시수책정표_" + IniControl.getIni(@".\usd.ini", "login", "aname");

            ycon2.Close();
            con_sm_web.Close();

            hapchigi_hfile(haphwp_dir, savefilename, "", true, false, true);

            
        }

        /// <summary>
        /// Sizes the subject header, which starts at ##2_s0 and ##2_s1 with six rows below, to fit
        /// fsubjlist, writes the subject names into it, and for semester "1" keeps only the $$0_0_3
        /// hour row.
        /// </summary>
        private void yfix_ssi_jd(List<string> fsubjlist, string hakgi, List<int> hnae, List<int> hnae_y, List<int> sp_sisu, List<int> sp_sisu_jg, AxHwpCtrl axHwpCtrl)
        {
            // subjsu is the number of subjects beyond two.
            int subjsu = fsubjlist.Count - 2;

            string fieldname1 = "##2_s0";
            string fieldname2 = "##2_s1";

            if (subjsu > 0)
            {
                // With more than two subjects, the block from ##2_s1 down six rows is passed to
                // seperate_col along with subjsu.
                axHwpCtrl.MoveToField(fieldname2);
                axHwpCtrl.Run("TableCellBlockExtendAbs");
                for (int inum = 0; inum < 6; inum++)
                {
                    axHwpCtrl.Run("TableLowerCell");
                }

                seperate_col(subjsu, axHwpCtrl);

            }
            else
            {
                // With two or fewer subjects, the six cells below ##2_s0 are named ##2_s0_0 to
                // ##2_s0_5 so the merge loop below can find them.
                axHwpCtrl.MoveToField(fieldname1);
                for (int inum = 0; inum < 6; inum++)
                {
                    axHwpCtrl.Run("TableLowerCell");
                    axHwpCtrl.SetCurFieldName(fieldname1 + "_" + inum.ToString());
                }

                // merge_idx is the number of cells to the right of s0 that get merged: 1 for
                // exactly two subjects and 2 for fewer. For example, one subject merges s0 with
                // two cells to its right, in the header and in each of the six rows.
                int merge_idx = 2;

                if (fsubjlist.Count == 2)
                {
                    merge_idx = 1;
                }


                axHwpCtrl.MoveToField(fieldname1);
                axHwpCtrl.Run("TableCellBlockExtendAbs");
                for (int inum = 0; inum < merge_idx; inum++)
                {
                    axHwpCtrl.Run("TableRightCell");
                }
                axHwpCtrl.Run("TableMergeCell");

                for (int inum = 0; inum < 6; inum++)
                {
                    axHwpCtrl.MoveToField(fieldname1 + "_" + inum.ToString());
                    axHwpCtrl.Run("TableCellBlockExtendAbs");
                    for (int inum2 = 0; inum2 < merge_idx; inum2++)
                    {
                        axHwpCtrl.Run("TableRightCell");
                    }
                    axHwpCtrl.Run("TableMergeCell");
                }
            }

            // Selects from s0 across fsubjlist.Count cells to the right and six rows down, then
            // spreads the cell widths evenly.
            axHwpCtrl.MoveToField(fieldname1);
            axHwpCtrl.Run("TableCellBlockExtendAbs");

            for (int inum = 0; inum < fsubjlist.Count; inum++)
            {
                axHwpCtrl.Run("TableRightCell");
            }

            for (int inum = 0; inum < 6; inum++)
            {
                axHwpCtrl.Run("TableLowerCell");
            }

            axHwpCtrl.Run("TableDistributeCellWidth");

            // Header cells are named ##2_s0 to ##2_s(Count-1) from left to right and receive the
            // subject names. The main method later clears only the ##2_s0 and ##2_s1 names.
            axHwpCtrl.MoveToField(fieldname1);
            for (int inum = 0; inum < fsubjlist.Count; inum++)
            {
                string tkf = "##2_s" + inum.ToString();

                axHwpCtrl.SetCurFieldName(tkf);
                axHwpCtrl.PutFieldText(tkf, fsubjlist[inum]);


                axHwpCtrl.Run("TableRightCell");
            }

            string total_field_prefix = "$$0_0_";

            // Deletes the rows of $$0_0_0, $$0_0_1 and $$0_0_2. The remaining $$0_0_3 row is
            // relabeled as the first-semester total, which is the only row the main method fills
            // for semester "1".
            if (hakgi == "1")
            {
                for (int inum = 0; inum < 3; inum++)
                {
                    axHwpCtrl.MoveToField(total_field_prefix + inum.ToString());
                    axHwpCtrl.Run("TableDeleteRow");
                }
                axHwpCtrl.PutFieldText("$$0_0_3", "1학기" + " 계");

            }
     
        }

        /// <summary>
        /// Each entry must split on '-' into at least three parts or it throws, and parts after the
        /// third are ignored. subjlen is the longest third part, at least 1. If no third part is
        /// longer than 2 characters, each entry becomes "a(b-c)"; otherwise each becomes a+b plus
        /// the first three characters of c. For example, ["1-2-AB","1-3-C"] gives "1(2-AB)" and
        /// "1(3-C)", while ["1-2-ABCD"] gives "12ABC".
        /// </summary>
        private List<string> jfix_subjlist_sisu(List<string>  subjlist)
        {
            List<string> subjshort = new List<string>();

            int subjlen = 1;

            List<string> ktmp1 = new List<string>();
            List<string> ktmp2 = new List<string>();
            List<string> ktmp3 = new List<string>();
            List<string> ktmp4 = new List<string>();

            foreach (string ss in subjlist)
            {
                string[] ktmk = ss.Split('-');
                ktmp1.Add(ktmk[0]);
                ktmp2.Add(ktmk[1]);
                ktmp3.Add(ktmk[2]);

                int klen = ktmk[2].Length;

                if (subjlen < klen)
                {
                    subjlen = klen;
                }

                if (klen > 3)
                {
                    ktmp4.Add(ktmk[2].Substring(0, 3));
                }
                else
                {
                    ktmp4.Add(ktmk[2]);
                }

            }


            if (subjlen <= 2)
            {
                for (int tkj = 0; tkj < ktmp1.Count; tkj++)
                {
                    subjshort.Add(ktmp1[tkj] + "(" + ktmp2[tkj] + "-" + ktmp3[tkj] + ")");
                }

            }
            else
            {
                for (int tkj = 0; tkj < ktmp1.Count; tkj++)
                {
                    subjshort.Add(ktmp1[tkj] + ktmp2[tkj] + ktmp4[tkj]);
                }
            }


            return subjshort;
        }

        

        /// <summary>
        /// Opens both databases, calls the six-argument overload with "" as its fourth argument,
        /// and closes the connections when that call returns.
        /// </summary>
        public void p_yuil_sisu(string syear, string hakgi, string savefilename)
        {
            OleDbConnection ycon2 = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=year_table.mdb");

            ycon2.Open();

            OleDbConnection con_sm_web = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=sm_md.mdb");
            con_sm_web.Open();

            p_yuil_sisu(syear, hakgi, savefilename, "", con_sm_web, ycon2);

            ycon2.Close();
            con_sm_web.Close();
        }
    }
}
