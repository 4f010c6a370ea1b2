/*
 * Builds Hwp word-processor documents through the ActiveX Hwp control from rows of text joined
 * with 'も', where the first row holds the column names.
 * make_line_set_field_load_db3m_sj_jaegusung2 fills a table template and names each cell
 * "column_row". It also splits cells for multi-item lists, merges repeated values, adds borders
 * and formulas, fits cell heights to a page budget and saves; several of these steps read control
 * codes from template field names that start with "#$". The sj_jaegusung methods gather plan rows
 * and pass them to a table builder, joining several outputs through a temporary folder.
 * print_jundam turns a specialist-slot record string into a weekday-by-period grid, and progress
 * is reported through the form's panels and events.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

namespace dravalio.schoolmaster.simple_hy
{
    public sealed partial class Form1 : Form
    {
        #region * 함수

        /// <summary>
        /// Returns true when every step finishes. Returns false when dbarr is null or empty, or
        /// when any step throws, because the whole body sits in one try block whose catch returns
        /// false. dbarr[0] is the header row and each later entry is one data row. nae2 and haksim
        /// must have at least nae1.Count entries, and st_new and st_new2 at least as many as their
        /// old lists. Once the height step is reached g is disposed, so callers should not draw on
        /// it afterwards.
        /// </summary>
        public bool make_line_set_field_load_db3m_sj_jaegusung2(List<string> dbarr, string hwpfile, string open_file, List<string> st_old, List<string> st_new,
            bool adjust_height, int downnum, string hap_colume, string thickline, string adjcolnumidx,
            string savefilename, List<string> insertfile_inbookmark, List<string> dellbookmark,
            bool past_clipboard, bool delet_pasted, string adjust_paperblank, bool adjust_tablewidth, string jgiho,
            string bookmarkfiledir, List<string> st_old2, List<string> st_new2, int maxpage, AxHWPCONTROLLib.AxHwpCtrl axHwpCtrl, string yname, Graphics g, List<string> dellfield, List<string> nae1, List<string> nae2, List<string> cha1, List<string> cha2, List<string> haksim)
        {


            try
            {
                #region * db검사
                if (dbarr == null || dbarr.Count == 0)
                {
                    return false;
                }
                // lmax is the number of data rows, since the header is never written into the
                // table; with three entries in dbarr, lmax is 2 and rows 0_0 and 0_1 are filled.
                int lmax = dbarr.Count - 1;
                int itemnum = dbarr[0].Split(new char[] { 'も' }).Length;

                #endregion

                #region * 파일 열기

                string openfile = "";
                // A document is loaded only when pre_openfile is false; otherwise whatever
                // axHwpCtrl already holds is edited as it stands.
                if (pre_openfile == false)
                {
                    // A non-empty testfile takes priority over every other source and is opened
                    // directly.
                    if (testfile != "")
                    {
                        openfile = testfile;
                        axHwpCtrl.RegisterModule("FilePathCheckDLL", modulename);
                        axHwpCtrl.Open(openfile);
                    }
                    else if (open_file == "")
                    {
                        if (edit_filename == "")
                        {
                            string shortfilename = Path.GetFileName(hwpfile);
                            string dirname = "";
                            // When hwpfile carries no folder part, the source is read from hdb/;
                            // otherwise the given path is used unchanged.
                            if (shortfilename == hwpfile)
                            {
                                dirname = @"hdb/";
                            }
                            string newpath = "bin2/";
                            // The template is copied to the first free name under bin2/, formed by
                            // appending a counter from 0 to 199 directly to the file name. For
                            // "t.hwp" the candidates are "bin2/t.hwp0", "bin2/t.hwp1" and so on,
                            // so the template itself is never edited.
                            for (int x = 0; x < 200; x++)
                            {
                                openfile = newpath + shortfilename + x.ToString();

                                if (!File.Exists(openfile))
                                {
                                    File.Copy(dirname + hwpfile, openfile, true);
                                    break;
                                }
                            }
                            // Margin settings are applied to the fresh copy before it is opened.
                            set_page_margine_usersetting(openfile);
                        }
                        else
                        {
                            openfile = edit_filename;
                        }

                        if (openfile == "") return false;

                        //여백 조절
                        if (adjust_paperblank != "")
                        {
                            set_tablewidth_to_pagewidth_allcell_usingxml(false, openfile, openfile, true);
                        }
                        else
                        {
                            axHwpCtrl.RegisterModule("FilePathCheckDLL", modulename);
                            axHwpCtrl.Open(openfile);
                        }
                    }
                    else
                    {
                        // With a caller-supplied open_file only the optional width step runs; this
                        // branch makes no Open call.
                        openfile = open_file;

                        //여백 조절
                        if (adjust_paperblank != "")
                        {
                            set_tablewidth_to_pagewidth_allcell_usingxml(false, "", openfile, true);
                        }
                    }




                }
                #endregion

                #region * 파일 서식 변경
                set_printhml_font(true, false, true, false, axHwpCtrl);
                //글씨 바꾸기
                if (st_old != null && st_old.Count > 0)
                {
                    // Each old/new pair runs one AllReplace over the whole document and reuses a
                    // single parameter set. Pairs run in list order, so a later pair also sees
                    // text produced by an earlier one.
                    HWPCONTROLLib.DHwpAction action = (HWPCONTROLLib.DHwpAction)axHwpCtrl.CreateAction("AllReplace");
                    HWPCONTROLLib.DHwpParameterSet pset = (HWPCONTROLLib.DHwpParameterSet)action.CreateSet();
                    for (int x = 0; x < st_old.Count; x++)
                    {
                        pset.SetItem("FindString", st_old[x]);
                        pset.SetItem("ReplaceString", st_new[x]);
                        pset.SetItem("Direction", 2);
                        pset.SetItem("IgnoreMessage", 1);
                        action.Execute(pset);
                    }
                }
                #endregion

                #region * 고급 서식 분석
                // Control codes come from field names that begin with "#$" and are longer than
                // three characters. One name may carry several codes joined by '&', and pieces
                // shorter than three characters are dropped. For "#$4A^B&#$6A" the list becomes
                // "#$4A^B" and "#$6A", and the three-character prefix of each code selects a later
                // step.
                List<string> kogpamsict_array = new List<string>();
                string kogsick_2 = axHwpCtrl.GetFieldList();
                // GetFieldList separates field names with the character whose code is 2.
                string[] kogsick_3 = kogsick_2.Split(new char[] { (Char)(2) });
                foreach (string kogsick_thor in kogsick_3)
                {
                    if (kogsick_thor.Length > 3 && kogsick_thor.Substring(0, 2) == "#$")
                    {
                        foreach (string kogsick_thor2 in kogsick_thor.Split(new char[] { '&' }))
                        {
                            if (kogsick_thor2.Length >= 3) kogpamsict_array.Add(kogsick_thor2);
                        }
                    }
                }
                #endregion

                #region * 표 2행 처리

                send_event_progress(1);
                #region - 제목 합치기

                dell_titelcell(axHwpCtrl);
                #endregion

                #endregion

                #region * 클립보드 삽입
                // Pasting happens only when the clipboard holds text, and a failed paste is
                // swallowed so the build goes on.
                if (past_clipboard && Clipboard.GetText() != "")
                {
                    try
                    {
                        paste_clipboard_top("", axHwpCtrl);
                    }
                    catch { }

                }
                #endregion

                #region * 변수 설정

                //열 수 체크
                int tablcol = 1;
                // Counts columns by stepping right from the first cell until GetTableCellAddr(0)
                // reports 0 again. In a four-column table, steps one to three raise tablcol to 4
                // and step four ends the scan. The scan is capped at 500 steps.
                axHwpCtrl.MoveToField("0_0");
                for (int x = 0; x < 500; x++)
                {
                    axHwpCtrl.Run("TableRightCell");
                    if (axHwpCtrl.GetTableCellAddr(0) == 0)
                    {
                        break;
                    }
                    tablcol++;
                }




                #endregion







                //파일끼워 넣기
                if (insertfile_inbookmark != null && insertfile_inbookmark.Count > 0 && insertfile_inbookmark[0] != "-1")
                {
                    // An empty first entry inserts using bookmarkfiledir alone, and a first entry
                    // of "-1" skips insertion. Otherwise each entry is split on 'レ' into two
                    // values for insert_file_to_bookmark, and entries without the separator are
                    // skipped.
                    if (insertfile_inbookmark[0] == "")
                    {
                        insert_file_to_bookmark(bookmarkfiledir, axHwpCtrl);
                    }
                    else
                    {
                        foreach (string bof in insertfile_inbookmark)
                        {
                            string[] bof2 = bof.Split('レ');
                            if (bof2.Length > 1)
                            {
                                insert_file_to_bookmark(bof2[0], bof2[1], bookmarkfiledir, axHwpCtrl);
                            }
                        }
                    }
                }


                //책갈피 지우기
                if (dellbookmark != null && dellbookmark.Count > 0)
                {
                    // Blank names are skipped, so an empty entry in dellbookmark does nothing.
                    foreach (string delbookmark2 in dellbookmark)
                    {
                        if (delbookmark2 != "")
                        {
                            delete_bookmark(delbookmark2, true, axHwpCtrl);
                        }
                    }
                }
                //프로그래스
                send_event_progress(1);
                //설정된 열만
                List<int> except_col_idx = new List<int>();
                // A "#$4" code picks which header columns are written and in what order; the names
                // after the prefix are joined by '^'.
                string except_col = "";
                List<string> setnamelist = new List<string>();
                List<string> setnamelistall = new List<string>(dbarr[0].Split('も'));

                foreach (string kogpam in kogpamsict_array)
                {
                    if (kogpam.Substring(0, 3) == "#$4")
                    {
                        except_col = kogpam.Substring(3);
                        break;
                    }
                }
                // Without a "#$4" code every header column is written in header order, so
                // except_col_idx holds 0, 1, 2 and so on.
                if (except_col == "")
                {
                    setnamelist = setnamelistall;
                    //@다음 블럭부터는 파일행열대로 인덱스를 정리한다.
                    for (int x = 0; x < setnamelistall.Count; x++)
                    {
                        except_col_idx.Add(x);
                    }
                }
                else
                {
                    // Each chosen name is mapped to its position in the header row, and a name
                    // missing from the header maps to -1, leaving that table column without data.
                    // With header "A,B,C" and code "#$4C^A", except_col_idx is 2, 0, so table
                    // column 0 shows C and column 1 shows A.
                    setnamelist = new List<string>(except_col.Split('^'));
                    //@다음 블럭부터는 파일행열대로 인덱스를 정리한다.
                    for (int x = 0; x < setnamelist.Count; x++)
                    {
                        int fidx = setnamelistall.IndexOf(setnamelist[x]);
                        except_col_idx.Add(fidx);
                    }
                }
                send_event_progress(1);




                // plsnum is how many table columns receive data; columns from plsnum up to tablcol
                // have no source.
                int plsnum = except_col_idx.Count;






                //0_0에서 시작
                axHwpCtrl.MoveToField("0_0");
                //행 만들기
                #region * 행 늘리기, 필드 부여
                for (int x = 1; x < lmax; x++)
                {
                    // Makes one table row per data row and names its first cell "0_x". The first
                    // extra row reuses the template's second row through TableLowerCell, and only
                    // later rows come from TableAppendRow, so the template is expected to supply
                    // two rows.
                    string fieldname = "0_" + x.ToString();
                    if (x == 1)
                    {

                        axHwpCtrl.Run("TableLowerCell");
                    }
                    else
                    {
                        axHwpCtrl.Run("TableAppendRow");
                    }
                    axHwpCtrl.SetCurFieldName(fieldname);

                }
                #endregion

                send_event_progress(1);

                //행, 열마다 글씨 입력
                #region * 자료 입력


                axHwpCtrl.MoveToField("0_0");

                for (int x = 0; x < lmax; x++)
                {
                    string fieldname = "0_" + x.ToString();
                    // Table row x takes dbarr[x + 1], skipping the header. Each cell is named
                    // "column_row" as the cursor steps right, so row 1, column 3 becomes "3_1".
                    string[] onerow = dbarr[x + 1].Split('も');
                    axHwpCtrl.MoveToField(fieldname);
                    int loadcol;
                    loadcol = except_col_idx[0];
                    if (loadcol != -1)
                    {

                        // In the first two rows, which come from the template rather than
                        // TableAppendRow, an empty value is handled with DeleteLine instead of
                        // writing an empty string.
                        if (x < 2 && onerow[except_col_idx[0]] == "")
                        {
                            axHwpCtrl.MoveToField(fieldname);
                            axHwpCtrl.Run("DeleteLine");
                        }
                        else
                        {
                            axHwpCtrl.PutFieldText(fieldname, onerow[except_col_idx[0]]);
                        }

                    }

                    // Columns 1 to tablcol-1 are reached only with TableRightCell, so the names
                    // depend on the cursor staying inside the current row.
                    for (int maxrowscur = 1; maxrowscur < tablcol; maxrowscur++)
                    {
                        fieldname = maxrowscur.ToString() + "_" + x.ToString();
                        axHwpCtrl.Run("TableRightCell");

                        axHwpCtrl.SetCurFieldName(fieldname);
                        // Columns past the chosen list, and columns mapped to -1, get no data; in
                        // the first two rows they are emptied so template content there does not
                        // remain.
                        if (maxrowscur < plsnum)
                        {
                            loadcol = except_col_idx[maxrowscur];
                            if (loadcol != -1)
                            {

                                if (x < 2 && onerow[loadcol] == "")
                                {
                                    axHwpCtrl.MoveToField(fieldname);
                                    axHwpCtrl.Run("DeleteLine");
                                }
                                else
                                {
                                    axHwpCtrl.PutFieldText(fieldname, onerow[loadcol]);
                                }

                            }
                            else
                            {
                                if (x < 2)
                                {
                                    axHwpCtrl.PutFieldText(fieldname, "");
                                    axHwpCtrl.MoveToField(fieldname);
                                    axHwpCtrl.Run("DeleteLine");
                                }
                            }

                        }
                        else
                        {
                            if (x < 2)
                            {
                                axHwpCtrl.PutFieldText(fieldname, "");
                                axHwpCtrl.MoveToField(fieldname);
                                axHwpCtrl.Run("DeleteLine");
                            }

                        }


                    }
                    add_dbnum_num_progress();

                }
                #endregion

                #region * 자료입력 범위

                //자료입력 범위
                if (dbarr.Count == 1)
                {
                    // With only the header row there is no data, so each cell of the first row is
                    // emptied in turn and the unused second template row is deleted.
                    axHwpCtrl.MoveToField("0_0");
                    axHwpCtrl.Run("DeleteLine");
                    for (int x = 1; x < tablcol; x++)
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
                    // With one data row the loop never moved into the second template row, so that
                    // row is deleted.
                    axHwpCtrl.MoveToField("0_0");
                    axHwpCtrl.Run("TableLowerCell");
                    axHwpCtrl.Run("TableDeleteRow");

                }

                #endregion
                send_event_progress(1);
                #region * 합계나 평균 날짜 입력

                // forheightchange collects the numbered "4_x_y" cells that height fitting later
                // resizes.
                List<string> forheightchange = new List<string>();
                // Works on table rows 0 to nae1.Count-1. In each row, the pair of columns 1–2 and
                // the pair 4–5 are split into one sub-row per 'も'-separated item, and the
                // sub-cells are named "col_x_y". nae2 and haksim are read with the same x.
                for (int x = 0; x < nae1.Count; x++)
                {
                    #region - 합계
                    // A block from column 1 to the next cell is taken before seperate_row splits
                    // it, and TableDistributeCellHeight then evens out the new sub-row heights.
                    string[] datas1 = nae1[x].Split('も');
                    //사라질 셀의 블럭을 잡는다.
                    axHwpCtrl.MoveToField("1_" + x.ToString());

                    //블럭 잡은 상태로 전환한다. 차이를 계산해야한다.
                    axHwpCtrl.Run("TableCellBlockExtendAbs");

                    //블럭을 잡고 있다.
                    axHwpCtrl.Run("TableRightCell");

                    //블럭 잡은 셀을 사라지게 한다.
                    seperate_row(datas1.Length, axHwpCtrl);
                    //높이를 다시 조정한다.
                    axHwpCtrl.Run("TableDistributeCellHeight");

                    // Column 1 is numbered 1, 2, 3 down the sub-rows, except when there is exactly
                    // one non-empty item. For "a" nothing is numbered or named there, while "aもb"
                    // gives 1 and 2 beside "a" and "b".
                    int m = 1;
                    if (datas1.Length != 1 || datas1[0] == "")
                    {


                        axHwpCtrl.MoveToField("1_" + x.ToString());
                        for (int y = 0; y < datas1.Length; y++)
                        {
                            string curfield = "1_" + x.ToString() + "_" + y.ToString();
                            axHwpCtrl.SetCurFieldName(curfield);
                            axHwpCtrl.PutFieldText(curfield, m.ToString());
                            axHwpCtrl.Run("TableLowerCell");
                            m++;
                        }

                    }


                    // Column 2 receives the items themselves, moving down one sub-row per item.
                    axHwpCtrl.MoveToField("2_" + x.ToString());
                    for (int y = 0; y < datas1.Length; y++)
                    {
                        string curfield = "2_" + x.ToString() + "_" + y.ToString();
                        axHwpCtrl.SetCurFieldName(curfield);
                        axHwpCtrl.PutFieldText(curfield, datas1[y]);
                        axHwpCtrl.Run("TableLowerCell");
                    }
                    #endregion

                    #region - 성취사항 적성 등
                    // hsdatas needs at least as many entries as datas2, because each item's flag
                    // is read at the same index.
                    string[] datas2 = nae2[x].Split('も');
                    string[] hsdatas = haksim[x].Split('も');
                    //사라질 셀의 블럭을 잡는다.
                    axHwpCtrl.MoveToField("4_" + x.ToString());

                    //블럭 잡은 상태로 전환한다. 차이를 계산해야한다.
                    axHwpCtrl.Run("TableCellBlockExtendAbs");

                    //블럭을 잡고 있다.
                    axHwpCtrl.Run("TableRightCell");

                    //블럭 잡은 셀을 사라지게 한다.
                    seperate_row(datas2.Length, axHwpCtrl);
                    //높이를 다시 조정한다.
                    axHwpCtrl.Run("TableDistributeCellHeight");

                    m = 1;

                    // Unlike column 1, column 4 is always numbered, and every numbered cell is
                    // kept for height fitting.
                    axHwpCtrl.MoveToField("4_" + x.ToString());
                    for (int y = 0; y < datas2.Length; y++)
                    {
                        string curfield = "4_" + x.ToString() + "_" + y.ToString();
                        axHwpCtrl.SetCurFieldName(curfield);
                        forheightchange.Add(curfield);
                        axHwpCtrl.PutFieldText(curfield, m.ToString());
                        axHwpCtrl.Run("TableLowerCell");
                        m++;
                    }


                    axHwpCtrl.MoveToField("5_" + x.ToString());
                    for (int y = 0; y < datas2.Length; y++)
                    {
                        string curfield = "5_" + x.ToString() + "_" + y.ToString();
                        axHwpCtrl.SetCurFieldName(curfield);
                        axHwpCtrl.PutFieldText(curfield, datas2[y]);
                        // An item whose haksim flag is "2" gets a Gainsboro background.
                        if (hsdatas[y] == "2")
                        {
                            set_field_backcolor(curfield, System.Drawing.Color.Gainsboro, 0, axHwpCtrl);
                        }
                        axHwpCtrl.Run("TableLowerCell");
                    }
                    #endregion


                }
                #endregion

                #region * 표 셀 처리
                //모두선택
                axHwpCtrl.MoveToField("0_0");
                axHwpCtrl.Run("TableCellBlock");
                axHwpCtrl.Run("TableCellBlockExtend");
                axHwpCtrl.Run("TableCellBlockExtend");

                axHwpCtrl.Run("TableResizeDown");
                axHwpCtrl.Run("TableResizeUp");
                axHwpCtrl.MoveToField("0_0");


                #region - 열 병합

                // Merge columns come from hap_colume, or from a "#$6" code when hap_colume is
                // empty; a value of "-1" turns merging off.
                string hapcol = hap_colume;
                if (hapcol == "" && hap_colume != "-1")
                {
                    string hpcol = "";
                    foreach (string kogpam in kogpamsict_array)
                    {
                        if (kogpam.Substring(0, 3) == "#$6")
                        {
                            hpcol = kogpam.Substring(3);
                            break;
                        }
                    }
                    hapcol = hpcol;
                }

                List<string> haps = new List<string>();
                if (hapcol != "" && hap_colume != "-1")
                {
                    string[] names = hapcol.Split('^');

                    for (int x = 0; x < names.Length; x++)
                    {
                        // Names not found in the chosen column list are ignored. A found index is
                        // used as the column prefix of cell names, because table column i carries
                        // list entry i.
                        int findidx = setnamelist.IndexOf(names[x]);
                        if (findidx != -1)
                        {
                            haps.Add(findidx.ToString());
                        }
                    }


                    //그룹으로.
                    List<string> setarr = new List<string>();
                    string oldstr = "";
                    // Each merge column is scanned top to bottom, and every run of two or more
                    // equal consecutive texts is stored as "start field レ text レ length". Values
                    // A, A, B, B, B, C in column 0 give "0_0レAレ2" and "0_2レBレ3", and the single C
                    // is left alone.
                    foreach (string hp in haps)
                    {
                        int curcnt = 0;
                        string oldinnerstr = "";
                        string fldnamer = "";
                        for (int x = 0; x < lmax; x++)
                        {
                            fldnamer = hp + "_" + x.ToString();
                            string cutstr = axHwpCtrl.GetFieldText(fldnamer).ToString();

                            if (x == 0)
                            {
                                oldinnerstr = cutstr;
                                curcnt = 1;
                                oldstr = fldnamer;

                            }
                            else if (oldinnerstr == cutstr)
                            {
                                curcnt++;
                            }
                            else
                            {
                                if (curcnt > 1)
                                {
                                    setarr.Add(oldstr + "レ" + oldinnerstr + "レ" + curcnt.ToString());
                                }
                                oldinnerstr = cutstr;
                                curcnt = 1;
                                oldstr = fldnamer;
                            }
                        }
                        // Closes a run that reaches the last row, which the loop itself never
                        // flushes.
                        if (curcnt > 1)
                        {
                            setarr.Add(oldstr + "レ" + oldinnerstr + "レ" + curcnt.ToString());
                        }
                    }

                    // Each run is merged by anchoring a block on its start cell and moving down
                    // length-1 cells; after TableMergeCell the stored text is put back into the
                    // start field.
                    for (int x = 0; x < setarr.Count; x++)
                    {
                        string[] jsoe = setarr[x].Split('レ');
                        axHwpCtrl.MoveToField(jsoe[0]);
                        axHwpCtrl.Run("TableCellBlockExtendAbs");
                        int rearow = int.Parse(jsoe[2]) - 1;
                        for (int y = 0, m = rearow; y < m; y++)
                        {
                            axHwpCtrl.Run("TableLowerCell");
                        }
                        axHwpCtrl.Run("TableMergeCell");
                        axHwpCtrl.PutFieldText(jsoe[0], jsoe[1]);
                    }




                }
                #endregion

                #region - 굵은 줄

                send_event_progress(1);

                // The thick-line setting comes from thickline, or from a "#$7" code when thickline
                // is empty, and "-1" turns it off. Only the first '^' part names the column, and
                // an optional second part sets the bottom border width, which defaults to 4.
                string thickl = thickline;
                if (thickline == "" && thickline != "-1")
                {
                    string thickstr = "";
                    foreach (string kogpam in kogpamsict_array)
                    {
                        if (kogpam.Substring(0, 3) == "#$7")
                        {
                            thickstr = kogpam.Substring(3);
                            break;
                        }
                    }
                    thickl = thickstr;
                }

                if (thickl != "" && thickline != "-1")
                {
                    string[] thcknm = thickl.Split('^');
                    string thcknm0 = "";
                    int findidx = setnamelist.IndexOf(thcknm[0]);
                    if (findidx != -1)
                    {
                        thcknm0 = findidx.ToString();
                    }

                    if (thcknm0 != "")
                    {
                        int th = 4;
                        if (thcknm.Length >= 2)
                        {
                            th = int.Parse(thcknm[1]);
                        }
                        // Every row but the last gets the bottom border across the whole row. Rows
                        // whose "col_row" name FieldExist does not find are skipped, so the cursor
                        // is never moved to a missing field.
                        for (int xth = 0; xth < lmax - 1; xth++)
                        {
                            string onename = thcknm0 + "_" + xth.ToString();
                            if (axHwpCtrl.FieldExist(onename))
                            {
                                axHwpCtrl.MoveToField(onename);
                                axHwpCtrl.Run("TableCellBlockRow");

                                HWPCONTROLLib.DHwpAction paction = (HWPCONTROLLib.DHwpAction)axHwpCtrl.CreateAction("CellBorder");
                                HWPCONTROLLib.DHwpParameterSet pset = (HWPCONTROLLib.DHwpParameterSet)paction.CreateSet();
                                paction.GetDefault(pset);
                                pset.SetItem("BorderWidthBottom", th);
                                paction.Execute(pset);
                            }

                        }
                    }


                }
                #endregion



                send_event_progress(1);

                #region - 계산식

                // A "#$8" code has five characters before its '^'-separated cell list: "#$811" and
                // "#$812" insert horizontal and vertical sums, and "#$821" and "#$822" insert
                // horizontal and vertical averages. Each listed cell is emptied first, so any
                // other five-character code only empties its cells. "#$8122_3^3_3" gives cells 2_3
                // and 3_3 vertical sums.
                foreach (string kogpam in kogpamsict_array)
                {
                    if (kogpam.Length > 5 && kogpam.Substring(0, 3) == "#$8")
                    {
                        string kogpam4 = kogpam.Substring(0, 5);
                        string kogpam5 = kogpam.Substring(5);
                        string[] kogpam6 = kogpam5.Split('^');
                        foreach (string onnsf in kogpam6)
                        {
                            axHwpCtrl.MoveToField(onnsf);
                            axHwpCtrl.Run("DeleteLine");
                            if (kogpam4 == "#$811")
                            {
                                axHwpCtrl.Run("TableFormulaSumHor");
                            }
                            else if (kogpam4 == "#$812")
                            {
                                axHwpCtrl.Run("TableFormulaSumVer");
                            }
                            else if (kogpam4 == "#$821")
                            {
                                axHwpCtrl.Run("TableFormulaAvgHor");
                            }
                            else if (kogpam4 == "#$822")
                            {
                                axHwpCtrl.Run("TableFormulaAvgVer");
                            }
                        }
                    }
                }

                #endregion

                #endregion


                send_event_progress(1);
                #region * 찾아 바꾸기2
                //글씨 바꾸기
                if (st_old2 != null && st_old2.Count > 0)
                {
                    // This second replacement pass runs after the table is filled, so unlike the
                    // first pass it can change text that came from dbarr.
                    HWPCONTROLLib.DHwpAction action = (HWPCONTROLLib.DHwpAction)axHwpCtrl.CreateAction("AllReplace");
                    HWPCONTROLLib.DHwpParameterSet pset = (HWPCONTROLLib.DHwpParameterSet)action.CreateSet();
                    for (int x = 0; x < st_old2.Count; x++)
                    {
                        pset.SetItem("FindString", st_old2[x]);
                        pset.SetItem("ReplaceString", st_new2[x]);
                        pset.SetItem("Direction", 2);
                        pset.SetItem("IgnoreMessage", 1);
                        action.Execute(pset);
                    }
                }
                #endregion

                #region * 높이 조절
                //높이 맞추기
                int actualdown = 0;
                // Height fitting runs at most downnum rounds over the numbered cells and can end
                // early through kjump; actualdown counts finished rounds for progress.
                if (adjust_height && forheightchange.Count > 0)
                {
                    int tmppage = axHwpCtrl.PageCount;
                    // While the page count is within maxpage, or maxpage is 0, each round grows
                    // every listed cell with TableResizeDown. When the page count changes, resizes
                    // are undone newest first until it matches again, and the step ends. With
                    // downnum 3 and two cells, up to six resizes are recorded in pushstr.
                    if (tmppage <= maxpage || maxpage == 0)
                    {
                        List<string> pushstr = new List<string>();
                        for (int x = 0; x < downnum; x++)
                        {
                            for (int xy = 0; xy < forheightchange.Count; xy++)
                            {
                                string onename = forheightchange[xy];
                                pushstr.Add(onename);
                                axHwpCtrl.MoveToField(onename);
                                axHwpCtrl.Run("TableCellBlockExtendAbs");
                                axHwpCtrl.Run("TableResizeDown");
                                if (axHwpCtrl.PageCount != tmppage)
                                {
                                    int undocntr = 0;
                                    for (int uy = pushstr.Count - 1; uy >= 0; uy--)
                                    {
                                        axHwpCtrl.MoveToField(pushstr[uy]);
                                        axHwpCtrl.Run("TableCellBlockExtendAbs");
                                        axHwpCtrl.Run("TableResizeUp");
                                        if (axHwpCtrl.PageCount == tmppage)
                                        {
                                            undocntr++;
                                            if (undocntr >= 0)
                                            {
                                                goto kjump;
                                            }
                                        }
                                    }
                                }

                            }
                            // Each finished round appends a dot to yname and redraws it on g as a
                            // visible activity mark; drawing errors are ignored.
                            if (yname != "" && edit_filename == "" && g != null)
                            {
                                try
                                {
                                    yname += ".";
                                    panel_progress.Refresh();

                                    g.DrawString(yname, this.Font, Brushes.Black, 5f, 8);
                                }
                                catch { }
                            }
                            actualdown++;
                            send_event_progress(1);

                        }
                    }
                    else
                    {
                        // When the document already exceeds maxpage, each round shrinks every cell
                        // with TableResizeUp and stops as soon as the page count equals maxpage.
                        for (int x = 0; x < downnum; x++)
                        {
                            for (int xy = 0; xy < forheightchange.Count; xy++)
                            {
                                string onename = forheightchange[xy];
                                axHwpCtrl.MoveToField(onename);
                                axHwpCtrl.Run("TableCellBlockExtendAbs");
                                axHwpCtrl.Run("TableResizeUp");

                                if (axHwpCtrl.PageCount == maxpage)
                                {

                                    goto kjump;
                                }
                            }

                            if (yname != "" && edit_filename == "" && g != null)
                            {
                                try
                                {
                                    yname += ".";
                                    panel_progress.Refresh();

                                    g.DrawString(yname, this.Font, Brushes.Black, 5f, 8);
                                }
                                catch { }
                            }
                            actualdown++;
                            send_event_progress(1);
                        }
                    }
                }
            // Both early exits land here, as does normal completion. Progress units for rounds
            // that never ran are then added in one go: with downnum 5 and two rounds done, 3 units
            // are added.
            kjump:
                if (g != null)
                {
                    g.Dispose();
                }
                int addo = downnum - actualdown;
                if (addo > 0)
                {
                    add_adjh_num_progress(addo, 1);
                }
                #endregion

                axHwpCtrl.MovePos();
                //끝행 삭제
                if (delet_pasted)
                {
                    try
                    {
                        dell_table_top("", axHwpCtrl);
                    }
                    catch { }
                }

                send_event_progress(1);
                // Row-start names "0_1" onward are removed so that only "0_0" remains for renaming
                // below; names listed in dellfield are cleared too.
                for (int x = 1; x < lmax; x++)
                {
                    axHwpCtrl.RenameField("0_" + x.ToString(), "");
                }

                if (dellfield != null)
                {
                    foreach (string dellfield2 in dellfield)
                    {
                        axHwpCtrl.RenameField(dellfield2, "");
                    }
                }


                #region * 새 이름 붙이기

                // A non-empty jgiho renames the first cell and sets a bookmark with the same name
                // on it.
                if (jgiho != "")
                {
                    axHwpCtrl.MoveToField("0_0");
                    axHwpCtrl.SetCurFieldName(jgiho);
                    set_bookmark(jgiho, axHwpCtrl);
                }

                #endregion




                #region * 파일 저장하기
                if (savefilename != "")
                {
                    // savefilename holds either a path alone or a path and a save format joined by
                    // 'レ'; after saving, the control is emptied with Clear(1).
                    string[] strs1 = savefilename.Split('レ');


                    if (strs1.Length == 1)
                    {
                        axHwpCtrl.SaveAs(savefilename);
                    }
                    else
                    {
                        axHwpCtrl.SaveAs(strs1[0], strs1[1], "setcurdir:false");
                    }

                    axHwpCtrl.Clear(1);

                }
                #endregion

                send_event_progress(1);
                return true;
            }
            catch
            {
                return false;
            }



        }




        /// <summary>
        /// Each entry holds three values joined by 'レ', which go to the four-argument sj_jaegusung2
        /// together with a target file. A single entry writes straight to savefilename. Several
        /// entries are written as numbered files in a folder from make_hap_dir and then joined by
        /// hapchigi_hfile into savefilename. An empty list also takes the several-entry path.
        /// </summary>
        public void sj_jaegusung2(List<string> syear_hakgi_sub, string savefilename)
        {

            string savefilename_more = "";
            if (syear_hakgi_sub.Count == 1)
            {
                string[] sc = syear_hakgi_sub[0].Split('レ');
                sj_jaegusung2(sc[0], sc[1], sc[2], savefilename);
                return;
            }
            // When make_hap_dir returns "" nothing is produced and no progress panel is shown.
            string tmpdir = make_hap_dir();
            if (tmpdir == "")
            {
                return;
            }
            panel_progress2.Visible = true;
            progressBar2.Maximum = syear_hakgi_sub.Count;
            progressBar2.Value = 0;
            for (int i = 0; i < syear_hakgi_sub.Count; i++)
            {
                string[] sc = syear_hakgi_sub[i].Split('レ');
                // Part files are named from the loop index through conv_3num, and progressBar2
                // advances once per entry.
                sj_jaegusung2(sc[0], sc[1], sc[2], tmpdir + "\\" + conv_3num(i.ToString()));
                // Collects each entry's third value followed by '_', so entries ending in "A" and
                // "B" give "A_B_" before the fixed suffix is added to savefilenameonly_more.
                savefilename_more += sc[2] + "_";
                progressBar2.Value++;

            }




            // Merging starts only after every part file exists; the progress panel is hidden
            // afterwards.
            hapchigi_hfile(tmpdir, savefilename, "", true, false, true);
            panel_progress2.Visible = false;
            axHwpCtrl1.Focus();
            savefilenameonly_more = savefilename_more + "재구성지도계획";
        }

        /// <summary>
        /// Builds the per-period reconstruction table for one semester and saves it when
        /// savefilename is not empty; an empty subjlist returns at once.
        /// </summary>
        public void sj_jaegusung1(string syear, string hakgi, List<string> subjlist, string savefilename)
        {
            if (subjlist.Count == 0)
            {
                return;
            }

            Cursor.Current = Cursors.WaitCursor;
            #region * 대기
            if (syear == "")
            {
                // An empty syear falls back to the "ayear" value under "login" in usd.ini.
                syear = inicls.IniControl.getIni(".\\usd.ini", "login", "ayear");
            }
            #endregion

            string sjname = "차시별 재구성 내역";
            bool v_class = false;
            // A first subject string of three or more characters selects the alternate layout. Its
            // class placeholder is replaced with text built from the "aname" login value, and
            // subject names lose line breaks and parentheses in the summary line.
            if (subjlist[0].Length >= 3)
            {
                v_class = true;
            }

            string idxname = "";
            string dbname = "";
            string everysavefile = "";
            Graphics g = null;
            // A Graphics for progress text is made only when edit_filename is empty, and it is
            // disposed after the table build.
            if (edit_filename == "")
            {
                g = panel_progress.CreateGraphics();
            }
            get_yid_dbfile_name_by_pjj(syear, hakgi, true, g, out idxname, out dbname, out everysavefile);

            // When get_yid_dbfile_name_by_pjj returns no idxname, defaults are used: the
            // "sj_jaegu1" template, a save name built from the semester, and a progress message
            // drawn on g.
            if (idxname == "")
            {
                idxname = "$ggg";
                dbname = "sj_jaegu1";
                everysavefile = savefilenameonly = "차시별재구성 지도계획_" + hakgi + "학기";
                progressBar1.Value = 0;
                panel_progress.Visible = true;

                everysavefile = "《 " + everysavefile + " 》양식을 작성하고 있습니다.";
                if (g != null)
                {
                    g.DrawString(everysavefile, this.Font, Brushes.Black, 5f, 8);
                }


            }

            //파일이 없으면 만든다.
            string yspgmf = "hdb/" + dbname;
            // A missing working copy under hdb/ is restored from hdb2/ before the build.
            if (!File.Exists(yspgmf))
            {
                File.Copy("hdb2/" + dbname, yspgmf, true);
            }

            //DB에서 데이터 가져오기
            List<string> ksubj = new List<string>(10);
            List<int> ksubj_cnt = new List<int>(10);
            List<string> ssubj2txt = new List<string>();
            ssubj2txt.Add("과목も단원も재구성전も재구성후も성취기준も재구성의도");
            List<string> ssubj_arr = new dravalio.schoolmaster.sj_jaegusung.Form1(1).load_db(hakgi, subjlist, false);
            // Rows whose ninth field is "0" are skipped. Kept rows are reordered into the six
            // header columns from fields 1, 2, 3, 4, 7 and 5. Per subject, the line count of field
            // 4 is summed, so a row holding "a\r\nb" adds 2.
            for (int i = 0; i < ssubj_arr.Count; i++)
            {
                string[] onec = ssubj_arr[i].Split('も');
                if (onec[8] != "0")
                {
                    ssubj2txt.Add(onec[1] + "も" + onec[2] + "も" + onec[3] + "も" + onec[4] + "も" + onec[7] + "も" + onec[5]);
                    int tt = onec[4].Replace("\r\n", "レ").Split('レ').Length;
                    int kind = ksubj.IndexOf(onec[1]);
                    if (kind == -1)
                    {
                        ksubj.Add(onec[1]);
                        ksubj_cnt.Add(tt);
                    }
                    else
                    {
                        ksubj_cnt[kind] += tt;
                    }
                }
            }
            List<string> dbreplaceold2 = new List<string>();
            List<string> dbreplacenew2 = new List<string>();
            dbreplaceold2.Add("20○○학년도");
            dbreplacenew2.Add(inicls.IniControl.getIni(".\\inis.ini", "ayear", "ayear") + "학년도");
            dbreplaceold2.Add("○학기");
            dbreplacenew2.Add(hakgi + "학기");
            if (v_class)
            {
                dbreplaceold2.Add("○학년 ○반");
                dbreplacenew2.Add("전담: " + inicls.IniControl.getIni(".\\usd.ini", "login", "aname"));
            }
            else
            {
                dbreplaceold2.Add("○학년");
                dbreplacenew2.Add(inicls.IniControl.getIni(".\\usd.ini", "login", "ayear") + "학년");
                dbreplaceold2.Add("○반");
                dbreplacenew2.Add(inicls.IniControl.getIni(".\\usd.ini", "login", "aban") + "반");
            }
            dbreplaceold2.Add("○○");
            dbreplacenew2.Add(sjname);
            // The summary lists each subject with its summed count, as in "X(3), Y(2)"; TrimEnd()
            // followed by TrimEnd(',') removes the final ", ".
            string hf = "▣ 재구성 적용 차시: ";
            if (v_class)
            {
                for (int xc = 0; xc < ksubj.Count; xc++)
                {
                    hf += ksubj[xc].Replace("\r\n", "").Replace("(", "").Replace(")", "") + "(" + ksubj_cnt[xc].ToString() + "), ";
                }
            }
            else
            {
                for (int xc = 0; xc < ksubj.Count; xc++)
                {
                    hf += ksubj[xc] + "(" + ksubj_cnt[xc].ToString() + "), ";
                }
            }
            hf = hf.TrimEnd().TrimEnd(',');
            dbreplaceold2.Add("▣ 합계");
            dbreplacenew2.Add(hf);

            List<string> st_old2 = new List<string>();
            List<string> st_new2 = new List<string>();
            List<string> dellfield = new List<string>();

            // maxpage is 7 unless edit_adjmaxnum holds something other than -1. Height fitting is
            // on unless edit_filename is set, in which case edit_adjheight decides.
            int maxpage = 7;

            if (edit_adjmaxnum != -1)
            {
                maxpage = edit_adjmaxnum;
            }




            //높이도 조정
            bool user_adjheight = true;
            if (edit_filename != "")
            {
                user_adjheight = edit_adjheight;
            }
            int alist_count = ssubj2txt.Count - 1;

            // The progress maximum counts ten fixed steps plus one per data row and one per
            // allowed page. proplusvalue comes from integer division: it is 1 when Value is 0 and
            // 0 once any progress has been made.
            progressBar1.Maximum = 10 + alist_count + maxpage;
            int prepos = progressBar1.Maximum - progressBar1.Value;
            proplusvalue = prepos / progressBar1.Maximum;
            // When an existing file is being edited, the maximum is also sent through
            // FormSendEvent_max.
            if (edit_filename != "")
            {
                FormSendEvent_max.Invoke(progressBar1.Maximum);
            }
            make_line_set_field_load_db3m(ssubj2txt, dbname, "", dbreplaceold2, dbreplacenew2, user_adjheight, maxpage, "과목^단원", "과목", "2", "", null, null, edit_past_clipboard, edit_dell_clipboard, "", true, idxname, "", st_old2, st_new2, 0, axHwpCtrl1, everysavefile, g, dellfield);
            if (g != null)
            {
                g.Dispose();
            }
            if (savefilename != "")
            {
                axHwpCtrl1.SaveAs(savefilename);
            }

            progressBar1.Value = progressBar1.Maximum;
            panel_progress.Visible = false;

            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Semester "1" or "2" is built directly. Any other value builds both semesters into files
        /// "1" and "2" in a temporary folder and merges them into savefilename. The folder is made
        /// first, so a failed make_hap_dir also stops the single-semester case.
        /// </summary>
        public void sj_jaegusung1_hap(string syear, string hakgi, List<string> subjlist, string savefilename)
        {
            string tmpdir = make_hap_dir();
            if (tmpdir == "")
            {
                return;
            }
            if (hakgi == "1" || hakgi == "2")
            {
                sj_jaegusung1(syear, hakgi, subjlist, savefilename);
                return;
            }
            sj_jaegusung1(syear, "1", subjlist, tmpdir + "\\1");
            sj_jaegusung1(syear, "2", subjlist, tmpdir + "\\2");
            hapchigi_hfile(tmpdir, savefilename, "", true, false, true);
            axHwpCtrl1.Focus();
            savefilenameonly_more = "재구성내역_1_2학기";
        }

        /// <summary>
        /// Builds the specialist assignment table as rows of 'も' columns and passes it to
        /// print_btimetj. Data comes from the "tukbulsil" file, or from load_tukbulsil_webdb when
        /// that text is empty. Text with no 'ム' separator ends the method here.
        /// </summary>
        public void print_jundam(string savefilename)
        {
            //txt파일 읽는다.
            string dbfile = get_fromfile("tukbulsil", Encoding.Unicode);
            if (dbfile == "")
            {
                dbfile = new dravalio.schoolmaster.tukbulsil.Form1(1).load_tukbulsil_webdb();
            }
            string[] dbfilearr = dbfile.Split('ム');
            if (dbfilearr.Length < 2)
            {
                return;
            }
            // grid[day][period] covers Monday to Saturday and periods 1 to 8.
            string[] mon = { "", "", "", "", "", "", "", "" };//월
            string[] tys = { "", "", "", "", "", "", "", "" };
            string[] wen = { "", "", "", "", "", "", "", "" };
            string[] tru = { "", "", "", "", "", "", "", "" };
            string[] fri = { "", "", "", "", "", "", "", "" };
            string[] sat = { "", "", "", "", "", "", "", "" };
            string[][] grid = { mon, tys, wen, tru, fri, sat };

            // Records are split on 'コ' and fields on 'ヲ', and field 1 lists slots joined by 'レ'.
            // Each slot splits on '_' into a day name, a 1-based period and three label values; a
            // slot with period "3" lands at grid index 2. A second slot in the same cell is added
            // on a new line. Records with fewer than three fields and slots with fewer than five
            // parts are skipped.
            string[] records = dbfilearr[1].Split('コ');
            foreach (string record in records)
            {
                string[] fields = record.Split('ヲ');
                if (fields.Length >= 3)
                {
                    string[] slots = fields[1].Split('レ');
                    foreach (string slot in slots)
                    {
                        string[] parts = slot.Split('_');
                        if (parts.Length >= 5)
                        {
                            int day = yuil_index_mon(parts[0]);
                            int period = int.Parse(parts[1]) - 1;
                            if (grid[day][period] == "")
                            {
                                grid[day][period] = get_jundamname(fields[0], parts[2], parts[3], parts[4]);
                            }
                            else
                            {
                                grid[day][period] += "\r\n" + get_jundamname(fields[0], parts[2], parts[3], parts[4]);
                            }

                        }
                    }

                }



            }
            List<string> snts = new List<string>();
            bool satmode = false;

            // The Saturday column header is used only when at least one Saturday slot is filled.
            foreach (string str in sat)
            {
                if (str != "")
                {
                    satmode = true;
                    break;
                }
            }
            if (satmode)
            {
                snts.Add("시간も월요일も화요일も수요일も목요일も금요일も토요일");
                for (int x = 0; x < mon.Length; x++)
                {
                    int y = x + 1;
                    snts.Add(y.ToString() + "교시も" + grid[0][x] + "も" + grid[1][x] + "も" + grid[2][x] + "も" + grid[3][x] + "も" + grid[4][x] + "も" + grid[5][x]);
                }
            }
            else
            {
                snts.Add("시간も월요일も화요일も수요일も목요일も금요일");
                for (int x = 0; x < mon.Length; x++)
                {
                    int y = x + 1;
                    snts.Add(y.ToString() + "교시も" + grid[0][x] + "も" + grid[1][x] + "も" + grid[2][x] + "も" + grid[3][x] + "も" + grid[4][x] + "も" + grid[5][x]);
                }
            }
            try
            {
                // Empty periods 8 and 7 are dropped from the end, each checked on its own. Index 8
                // goes first so that index 7 still points at period 7. A row counts as empty when
                // nothing but its label and separators remains.
                if (snts[8].Replace("8교시も", "").Replace("も", "") == "") { snts.RemoveAt(8); }
                if (snts[7].Replace("7교시も", "").Replace("も", "") == "") { snts.RemoveAt(7); }
            }
            catch { }

            // The title is shown in the window and kept in Savefilename_come before the table is
            // handed on.
            string yso = "전담 배정 현황";
            Savefilename_come = yso;
            this.Text = yso;

            print_btimetj(yso, snts, savefilename);


            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Formats one slot entry as name(hak-ban-sub), for example "T(3-2-S)".
        /// </summary>
        private string get_jundamname(string jname, string hak, string ban, string sub)
        {
            return jname + "(" + hak + "-" + ban + "-" + sub + ")";
        }

        #endregion
    }
}
