/*
 * Fills a table in an HWP document template through the Hangul ActiveX control, and runs the
 * semester report twice so the two outputs can be combined. make_line_set_field_load_db3m_ssi
 * opens or copies the template, writes the header rows for the given semester and replaces text.
 * It reads settings tokens hidden in field names that start with "#$", and grows the table to one
 * row per data record split on 'も'. It then merges repeated values, draws thick borders, adds
 * formulas and adjusts row heights against a page limit before saving. p_subj_sisu_12hak opens two
 * Jet databases, calls p_subj_sisu for semesters "1" and "2" into subfolders of one directory, and
 * passes that directory to hapchigi_hfile.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Drawing;
using System.Windows.Forms;

namespace dravalio.schoolmaster.simple_hy
{
    public sealed partial class Form1 : Form
    {
        #region 한글 양식 (일반양식)
        /// <summary>
        /// Returns true once every phase has run in order: open, header rows, text replacement,
        /// settings parsing, bookmarks, row creation, filling, merging, borders, formulas, height
        /// adjustment, field cleanup and optional save. Any exception returns false. dbarr[0] is
        /// the header row and each later entry is one record, with both split on 'も'.
        /// </summary>
        private bool make_line_set_field_load_db3m_ssi(List<string> dbarr, string hwpfile, string open_file, List<string> st_old, List<string> st_new, bool adjust_height, int downnum, string hap_colume, string thickline, string adjcolnumidx, string savefilename,
    List<string> insertfile_inbookmark, List<string> dellbookmark, bool past_clipboard, bool delet_pasted, string adjust_paperblank, bool adjust_tablewidth, string jgiho, string bookmarkfiledir,
    List<string> st_old2, List<string> st_new2, int maxpage, AxHWPCONTROLLib.AxHwpCtrl axHwpCtrl, string yname, Graphics g,
        List<int> hnae, List<int> hnae_y, List<int> sp_sisu, List<int> sp_sisu_jg, string hakgi, int subjlength, string syear, int hakja_num)
        {
            try
            {
                // An empty or null record list returns false before the control or any file is
                // touched.
                if (dbarr == null || dbarr.Count == 0)
                    return false;
                // Number of data rows without the header. For example, 5 entries in dbarr give
                // dbnum 4, read from dbarr[1] to dbarr[4].
                int dbnum = dbarr.Count - 1;
                string filename = "";
                // When pre_openfile is true, the document already in the control is used and no
                // file is opened or copied.
                if (pre_openfile == false)
                {
                    // A non-empty testfile takes priority over open_file, edit_filename and the
                    // template copy.
                    if (testfile != "")
                    {
                        filename = testfile;
                        axHwpCtrl.RegisterModule("FilePathCheckDLL", modulename);
                        axHwpCtrl.Open(filename);
                    }
                    else
                    {
                        if (open_file == "")
                        {
                            if (edit_filename == "")
                            {
                                String nonamehwp = System.IO.Path.GetFileName(hwpfile);
                                String formpath = "";
                                // A template given as a bare file name is read from the hdb/
                                // folder; a path with a directory is used as given.
                                if (nonamehwp == hwpfile)
                                {
                                    formpath = "hdb/";
                                }

                                String tofilepath2 = @"bin2/";
                                // Copies the template into bin2/ under the first free name with a
                                // numeric suffix from 0 to 199. For example, form.hwp becomes
                                // bin2/form.hwp0, or bin2/form.hwp1 if the first already exists.
                                // If all 200 exist, filename keeps the last candidate and nothing
                                // is copied.
                                for (int i = 0; i < 200; i++)
                                {
                                    filename = tofilepath2 + nonamehwp + i.ToString();
                                    if (!System.IO.File.Exists(filename))
                                    {
                                        System.IO.File.Copy(formpath + hwpfile, filename, true);
                                        break;
                                    }
                                }
                                // Page margins are set on the copied file before it is loaded.
                                set_page_margine_usersetting(filename);
                            }
                            else
                            {
                                filename = edit_filename;
                            }
                            if (filename == "")
                                return false;
                            // With adjust_paperblank set, this branch makes no Open call on the
                            // control and hands the file to
                            // set_tablewidth_to_pagewidth_allcell_usingxml instead.
                            if (adjust_paperblank != "")
                            {
                                set_tablewidth_to_pagewidth_allcell_usingxml(false, filename, filename, true);
                            }
                            else
                            {
                                axHwpCtrl.RegisterModule("FilePathCheckDLL", modulename);
                                axHwpCtrl.Open(filename);
                            }
                        }
                        else
                        {
                            // On this branch the caller's file is used and no Open call is made
                            // here.
                            filename = open_file;
                            if (adjust_paperblank != "")
                            {
                                set_tablewidth_to_pagewidth_allcell_usingxml(false, "", filename, true);
                            }
                        }
                    }
                }

                // Font setup and yfix_ssi run on the loaded document before any field is written.
                set_printhml_font(true, false, true, false, axHwpCtrl);
                yfix_ssi(syear, hakgi, hwpfile, hakja_num, axHwpCtrl);

                // Semester "1" writes only the hnae values. Semester "2" writes four rows, and any
                // other value writes no header row.
                if (hakgi == "1")
                {
                    // Each value goes one cell to the right of the anchor field. The cell is named
                    // $$1h plus its index first, so PutFieldText can target it; value i lands i+1
                    // cells right of $$0_0_3.
                    axHwpCtrl.MoveToField("$$0_0_3");
                    String head3 = "$$1h";
                    for (int i = 0; i < hnae.Count; i++)
                    {
                        axHwpCtrl.Run("TableRightCell");
                        string filedname = head3 + i.ToString();
                        axHwpCtrl.SetCurFieldName(filedname);
                        axHwpCtrl.PutFieldText(filedname, hnae[i].ToString());
                    }
                }
                else if (hakgi == "2")
                {
                    axHwpCtrl.MoveToField("$$0_0_0");
                    String head3 = "$$1h";
                    for (int i = 0; i < hnae.Count; i++)
                    {
                        axHwpCtrl.Run("TableRightCell");
                        string filedname = head3 + i.ToString();
                        axHwpCtrl.SetCurFieldName(filedname);
                        axHwpCtrl.PutFieldText(filedname, hnae[i].ToString());
                    }
                    // The row below $$0_0_0 gets a label cell followed by hnae_y[i] - hnae[i] per
                    // column. For example, 34 and 17 give 17. hnae_y must have at least as many
                    // entries as hnae.
                    axHwpCtrl.MoveToField("$$0_0_0");
                    axHwpCtrl.Run("TableLowerCell");
                    head3 = "$$1hh";
                    axHwpCtrl.SetCurFieldName(head3);
                    axHwpCtrl.PutFieldText(head3, "1학기 계");
                    for (int i = 0; i < hnae.Count; i++)
                    {
                        axHwpCtrl.Run("TableRightCell");
                        string filedname = head3 + i.ToString();
                        axHwpCtrl.SetCurFieldName(filedname);
                        axHwpCtrl.PutFieldText(filedname, (hnae_y[i] - hnae[i]).ToString());
                    }
                    axHwpCtrl.MoveToField("$$0_0_1");
                    head3 = "$$1y";
                    for (int i = 0; i < hnae_y.Count; i++)
                    {
                        axHwpCtrl.Run("TableRightCell");
                        string filedname = head3 + i.ToString();
                        axHwpCtrl.SetCurFieldName(filedname);
                        axHwpCtrl.PutFieldText(filedname, hnae_y[i].ToString());
                    }
                    axHwpCtrl.MoveToField("$$0_0_2");
                    // This extra step skips one cell before the $$1p series begins, so the series
                    // starts one column further right than the h and y rows.
                    axHwpCtrl.Run("TableRightCell");
                    head3 = "$$1p";
                    for (int i = 0; i < sp_sisu.Count; i++)
                    {
                        axHwpCtrl.Run("TableRightCell");
                        string filedname = head3 + i.ToString();
                        axHwpCtrl.SetCurFieldName(filedname);
                        axHwpCtrl.PutFieldText(filedname, sp_sisu[i].ToString());
                    }
                    axHwpCtrl.MoveToField("$$0_0_3");
                    axHwpCtrl.Run("TableRightCell");
                    head3 = "$$1j";
                    for (int i = 0; i < sp_sisu_jg.Count; i++)
                    {
                        axHwpCtrl.Run("TableRightCell");
                        string filedname = head3 + i.ToString();
                        axHwpCtrl.SetCurFieldName(filedname);
                        // The sp_sisu_jg values go through junggam before they are written, unlike
                        // the other rows, which are written as plain numbers.
                        axHwpCtrl.PutFieldText(filedname, junggam(sp_sisu_jg[i]));
                    }
                }

                //과목 단축 과목 교체
                if (st_old != null && st_old.Count > 0)
                {
                    // A single AllReplace action is reused for each pair. st_new must have at
                    // least as many entries as st_old, since entries are matched by index.
                    HWPCONTROLLib.DHwpAction action1 = (HWPCONTROLLib.DHwpAction)axHwpCtrl.CreateAction("AllReplace");
                    HWPCONTROLLib.DHwpParameterSet set1 = (HWPCONTROLLib.DHwpParameterSet)action1.CreateSet();
                    for (int i = 0; i < st_old.Count; i++)
                    {
                        set1.SetItem("FindString", st_old[i]);
                        set1.SetItem("ReplaceString", st_new[i]);
                        set1.SetItem("Direction", HWPCONTROLLib.AllReplaceDirection.alr_DocSpreadAll);
                        set1.SetItem("IgnoreMessage", 1);
                        action1.Execute(set1);
                    }
                }

                #region 설정값 분해 from 필드이름
                // Field names come back separated by \x0002. Names longer than 3 that start with
                // "#$" are split on '&' into settings tokens of at least 3 characters. For
                // example, "#$4a^b&#$6a" yields "#$4a^b" and "#$6a". Later lookups key on each
                // token's first three characters.
                List<String> hset_v = new List<string>();
                String hset = axHwpCtrl.GetFieldList();
                string[] hset_r = hset.Split('\x0002');
                foreach (String jo in hset_r)
                {
                    if (jo.Length > 3 && jo.Substring(0, 2) == "#$")
                    {
                        foreach (String jo2 in jo.Split('&'))
                        {
                            if (jo2.Length >= 3) hset_v.Add(jo2);
                        }
                    }
                }
                #endregion 설정값 분해 from 필드이름

                //진행상황 넘기기
                send_event_progress(1);

                // Runs dell_titelcell before the clipboard paste and the column count below.
                dell_titelcell(axHwpCtrl);

                #region 클립보드에 붙이기
                if (past_clipboard) //클립보드에 붙이기
                {
                    // Pastes only when the clipboard holds text.
                    if (Clipboard.GetText() != "")
                        paste_clipboard_top("", axHwpCtrl);
                }
                #endregion 클립보드에 붙이기

                //필드이름 끝까지
                int fieldmaxnum = 1;
                // Counts the cells in the row of 0_0 by stepping right until GetTableCellAddr(0)
                // reports 0, with a limit of 500 steps. The count becomes the number of columns
                // filled for every row.
                axHwpCtrl.MoveToField("0_0");
                for (int i = 0; i < 500; i++)
                {
                    axHwpCtrl.Run("TableRightCell");
                    if (axHwpCtrl.GetTableCellAddr(0) == 0)
                        break;
                    fieldmaxnum++;
                }

                #region 북마크에 파일 넣기
                // A first entry of "-1" turns insertion off. An empty first entry inserts from
                // bookmarkfiledir. Otherwise each entry is split on 'レ', and entries without that
                // separator are skipped.
                if (insertfile_inbookmark != null && insertfile_inbookmark.Count > 0 && insertfile_inbookmark[0] != "-1")
                {
                    if (insertfile_inbookmark[0] == "") //bin2 안에 것을 넣는다.
                    {
                        insert_file_to_bookmark(bookmarkfiledir, axHwpCtrl);
                    }
                    else
                    {
                        foreach (String ii0 in insertfile_inbookmark)
                        {
                            String[] ii0_r = ii0.Split('レ');
                            if (ii0_r.Length > 1)
                                insert_file_to_bookmark(ii0_r[0], ii0_r[1], bookmarkfiledir, axHwpCtrl);
                        }
                    }
                }
                #endregion 북마크에 파일넣기               

                #region 북마크 삭제
                if (dellbookmark != null && dellbookmark.Count > 0)
                {
                    foreach (String ii0 in dellbookmark)
                    {
                        // Empty names in dellbookmark are skipped.
                        if (ii0 != "")
                        {
                            delete_bookmark(ii0, true, axHwpCtrl);
                        }
                    }
                }
                #endregion 북마크 삭제

                //진행상황 넘기기
                send_event_progress(1);

                #region DB컬럼 재배치 하기
                //DB컬럼 재배치 하기
                List<int> hset_v_ = new List<int>();
                String hset_4 = "";
                List<String> hset_41 = new List<string>();
                // Header names, whose positions are the indexes into every split record.
                List<String> dbarr0 = new List<string>(dbarr[0].Split('も'));

                // An "#$4" token lists header names joined by '^' and sets which record value goes
                // to which table column. Names not found in the header map to -1. For example, the
                // header "aもbもc" with the token "#$4c^a" gives [2,0]. Without the token, column i
                // takes value i.
                foreach (String jo in hset_v)
                {
                    if (jo.Substring(0, 3) == "#$4")
                    {
                        hset_4 = jo.Substring(3);
                        break;
                    }
                }
                if (hset_4 == "")
                {
                    hset_41 = dbarr0;
                    for (int i = 0; i < dbarr0.Count; i++)
                    {
                        hset_v_.Add(i);
                    }
                }
                else
                {
                    hset_41 = new List<string>(hset_4.Split('^'));
                    for (int i = 0; i < hset_41.Count; i++)
                    {
                        int yy1 = dbarr0.IndexOf(hset_41[i]);
                        hset_v_.Add(yy1);
                    }
                }
                #endregion DB컬럼 재배치 하기

                //진행상황 넘기기
                send_event_progress(1);

                #region 필드이름을 따라 생성하기
                //필드이름을 따라 내용넣기
                int hset_v__num = hset_v_.Count;
                axHwpCtrl.MoveToField("0_0");
                // Creates one row per record. The first record after 0_0 reuses the row already
                // below it, and each later record appends a new row. The first cell of row i is
                // named "0_i".
                for (int i = 1; i < dbnum; i++)
                {
                    String filedname = "0_" + i.ToString();
                    if (i == 1)
                        axHwpCtrl.Run("TableLowerCell");
                    else
                        axHwpCtrl.Run("TableAppendRow");
                    axHwpCtrl.SetCurFieldName(filedname);
                }
                #endregion 필드이름을 따라 생성하기

                //진행상황 넘기기
                send_event_progress(1);

                #region 표 생성하기(로우)
                axHwpCtrl.MoveToField("0_0");
                // Fills each row left to right. Cell "col_row" takes the record value mapped to
                // column col, and there are fieldmaxnum cells per row.
                for (int i = 0; i < dbnum; i++)
                {
                    String filedname = "0_" + i.ToString();
                    String[] dbarr1 = dbarr[i + 1].Split('も');
                    axHwpCtrl.MoveToField(filedname);
                    int dbr_idx = hset_v_[0];
                    if (dbr_idx != -1)
                    {
                        // In the first two rows an empty value leads to DeleteLine in that cell
                        // rather than a write. From row 2 on, empty values are written as they
                        // are.
                        if (i < 2 && dbarr1[hset_v_[0]] == "") //처음 두 줄은 비어있으면 지우기
                        {
                            axHwpCtrl.MoveToField(filedname);
                            axHwpCtrl.Run("DeleteLine");
                        }
                        else
                            axHwpCtrl.PutFieldText(filedname, dbarr1[hset_v_[0]]);

                    }
                    for (int ii = 1; ii < fieldmaxnum; ii++)
                    {
                        filedname = ii.ToString() + "_" + i.ToString();
                        axHwpCtrl.Run("TableRightCell");
                        axHwpCtrl.SetCurFieldName(filedname);
                        // Columns past the mapping, or mapped to -1, get no value. Only in the
                        // first two rows are they cleared and DeleteLine run.
                        if (ii < hset_v__num)
                        {
                            dbr_idx = hset_v_[ii];
                            if (dbr_idx != -1)
                            {
                                if (i < 2 && dbarr1[dbr_idx] == "") //처음 두 줄은 비어있으면 지우기
                                {
                                    axHwpCtrl.MoveToField(filedname);
                                    axHwpCtrl.Run("DeleteLine");
                                }
                                else
                                    axHwpCtrl.PutFieldText(filedname, dbarr1[dbr_idx]);
                            }
                            else if (i < 2)
                            {
                                axHwpCtrl.PutFieldText(filedname, "");
                                axHwpCtrl.MoveToField(filedname);
                                axHwpCtrl.Run("DeleteLine");
                            }
                        }
                        else if (i < 2)
                        {
                            axHwpCtrl.PutFieldText(filedname, "");
                            axHwpCtrl.MoveToField(filedname);
                            axHwpCtrl.Run("DeleteLine");
                        }
                    }
                    // Progress moves one step per record row.
                    add_dbnum_num_progress();
                }
                #endregion 표 생성하기(로우)

                #region 표 생성하기(컬럼)
                // 표 생성하기(컬럼)
                if (dbarr.Count == 1) //자료가 없을 경우
                {
                    axHwpCtrl.MoveToField("0_0");
                    axHwpCtrl.Run("DeleteLine");
                    for (int i = 1; i < fieldmaxnum; i++)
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
                #endregion 표 생성하기(컬럼)

                //진행상황 넘기기
                send_event_progress(1);

                #region 표내부 가운데 줄 돌리기
                // 표내부 가운데 줄 돌리기
                axHwpCtrl.MoveToField("0_0");
                // Block-selects from 0_0 and resizes down and then up before the merge step.
                axHwpCtrl.Run("TableCellBlock");
                axHwpCtrl.Run("TableCellBlockExtend");
                axHwpCtrl.Run("TableCellBlockExtend");
                axHwpCtrl.Run("TableResizeDown");
                axHwpCtrl.Run("TableResizeUp");
                axHwpCtrl.MoveToField("0_0");
                #endregion 표내부 가운데 줄 돌리기

                #region 합치기
                //합치기                
                String hface = hap_colume;
                // A hap_colume of "-1" turns merging off. An empty value falls back to the "#$6"
                // token from the template.
                if (hface == "" && hap_colume != "-1")
                {
                    String hap_colume1 = "";
                    foreach (String jo in hset_v)
                    {
                        if (jo.Substring(0, 3) == "#$6")
                        {
                            hap_colume1 = jo.Substring(3);
                            break;
                        }
                    }
                    hface = hap_colume1;
                }

                List<String> hface1 = new List<string>(); //헤더를 유추하기 위해서 찌꺼기
                if (hface != "" && hap_colume != "-1")
                {
                    string[] hface2 = hface.Split('^');
                    for (int i = 0; i < hface2.Length; i++)
                    {
                        // Column names are converted to their position in hset_41, which is the
                        // column number used in field names. Names that are not found are dropped.
                        int hface2_index = hset_41.IndexOf(hface2[i]); //헤더를 유추하기 위해서 찌꺼기    
                        if (hface2_index != -1)
                        {
                            hface1.Add(hface2_index.ToString()); //헤더를 유추하기 위해서 찌꺼기
                        }
                    }
                    List<String> hface_v = new List<string>();
                    String fnak = "";
                    foreach (String ii0 in hface1)
                    {
                        int sans = 0;
                        String last0 = "";
                        String fnak_l = "";
                        // Scans each merge column top to bottom for runs of equal text. For
                        // example, the values A,A,B,B,B,C in column 0 give "0_0レAレ2" and
                        // "0_2レBレ3"; runs of length 1 are skipped.
                        for (int i = 0; i < dbnum; i++)
                        {
                            fnak = ii0 + "_" + i.ToString();
                            String dataduf = axHwpCtrl.GetFieldText(fnak).ToString();
                            if (i == 0)
                            {
                                last0 = dataduf;
                                sans = 1;
                                fnak_l = fnak;
                            }
                            else if (last0 == dataduf)
                            {
                                sans++;
                            }
                            else
                            {
                                if (sans > 1)
                                    hface_v.Add(fnak_l + "レ" + last0 + "レ" + sans.ToString());
                                last0 = dataduf;
                                sans = 1;
                                fnak_l = fnak;
                            }
                        }
                        if (sans > 1)
                            hface_v.Add(fnak_l + "レ" + last0 + "レ" + sans.ToString());
                    }

                    for (int i = 0; i < hface_v.Count; i++)
                    {
                        String[] hface_v_ = hface_v[i].Split('レ');
                        // Selects from the run's first cell down count-1 cells and merges them,
                        // then rewrites the run's text into the merged cell.
                        axHwpCtrl.MoveToField(hface_v_[0]);
                        axHwpCtrl.Run("TableCellBlockExtendAbs");
                        int sans = int.Parse(hface_v_[2]) - 1;
                        for (int j = 0; j < sans; j++)
                        {
                            axHwpCtrl.Run("TableLowerCell");
                        }
                        axHwpCtrl.Run("TableMergeCell");
                        axHwpCtrl.PutFieldText(hface_v_[0], hface_v_[1]);
                    }
                }
                #endregion 합치기               

                //진행상황 넘기기
                send_event_progress(1);

                #region 두꺼운선
                //두꺼운선                
                String lgsln = thickline;
                // The thick-line setting comes from thickline or else the "#$7" token, as
                // "column^width". When no width is given, the width is 4.
                if (thickline == "" && thickline != "-1")
                {
                    String lgsln0 = "";
                    foreach (String jo in hset_v)
                    {
                        if (jo.Substring(0, 3) == "#$7")
                        {
                            lgsln0 = jo.Substring(3);
                            break;
                        }
                    }
                    lgsln = lgsln0;
                }
                if (lgsln != "" && thickline != "-1")
                {
                    string[] lgsln1 = lgsln.Split('^');
                    String lgsln2 = "";
                    int hset_v_idx = hset_41.IndexOf(lgsln1[0]);
                    if (hset_v_idx != -1)
                    {
                        lgsln2 = hset_v_idx.ToString();
                    }
                    if (lgsln2 != "")
                    {
                        int wid = 4;
                        if (lgsln1.Length >= 2)
                        {
                            wid = int.Parse(lgsln1[1]);
                        }
                        // Rows 0 to dbnum-2 get a bottom border, so the last row is never changed.
                        // FieldExist skips names that no longer resolve, such as cells merged away
                        // above.
                        for (int i = 0; i < (dbnum - 1); i++)
                        {
                            String ghr1 = lgsln2 + "_" + i.ToString();
                            if (axHwpCtrl.FieldExist(ghr1) == true)
                            {
                                axHwpCtrl.MoveToField(ghr1);
                                axHwpCtrl.Run("TableCellBlockRow");
                                HWPCONTROLLib.DHwpAction shAction = (HWPCONTROLLib.DHwpAction)axHwpCtrl.CreateAction("CellBorder");
                                HWPCONTROLLib.DHwpParameterSet shdSet = (HWPCONTROLLib.DHwpParameterSet)shAction.CreateSet();
                                shAction.GetDefault(shdSet);
                                shdSet.SetItem("BorderWidthBottom", wid);
                                shAction.Execute(shdSet);
                            }
                        }
                    }
                }
                #endregion

                //진행상황 넘기기
                send_event_progress(1);

                #region 수식
                //수식
                foreach (String jo05 in hset_v)
                {
                    // An "#$8" token's first five characters choose the formula, and the rest
                    // lists field names joined by '^'. Each listed cell is cleared with
                    // DeleteLine, then the chosen sum or average action is run in it. Unknown
                    // codes only clear the cell.
                    if (jo05.Length > 5 && jo05.Substring(0, 3) == "#$8")
                    {
                        String jo051 = jo05.Substring(0, 5);
                        foreach (String jo052 in jo05.Substring(5).Split('^'))
                        {
                            axHwpCtrl.MoveToField(jo052);
                            axHwpCtrl.Run("DeleteLine");
                            if (jo051 == "#$811")
                                axHwpCtrl.Run("TableFormulaSumHor");
                            else if (jo051 == "#$812")
                                axHwpCtrl.Run("TableFormulaSumVer");
                            else if (jo051 == "#$821")
                                axHwpCtrl.Run("TableFormulaAvgHor");
                            else if (jo051 == "#$822")
                                axHwpCtrl.Run("TableFormulaAvgVer");
                        }
                    }
                }
                #endregion 수식

                //진행상황 넘기기
                send_event_progress(1);

                #region 단축과목2 교체
                //과목 단축 과목 교체
                if (st_old2 != null && st_old2.Count > 0)
                {
                    // The second replacement runs after the table is filled, so it also reaches
                    // text that came from the records.
                    HWPCONTROLLib.DHwpAction action1 = (HWPCONTROLLib.DHwpAction)axHwpCtrl.CreateAction("AllReplace");
                    HWPCONTROLLib.DHwpParameterSet set1 = (HWPCONTROLLib.DHwpParameterSet)action1.CreateSet();
                    for (int i = 0; i < st_old2.Count; i++)
                    {
                        set1.SetItem("FindString", st_old2[i]);
                        set1.SetItem("ReplaceString", st_new2[i]);
                        set1.SetItem("Direction", HWPCONTROLLib.AllReplaceDirection.alr_DocSpreadAll);
                        set1.SetItem("IgnoreMessage", 1);
                        action1.Execute(set1);
                    }
                }
                #endregion 단축과목2 교체

                #region 높이맞추기
                //높이맞추기
                int hset_5_i = 0;
                // Column choice goes adjcolnumidx first, then the "#$5" token, then the first
                // column not in the merge list.
                if (adjust_height)
                {
                    String hset_5 = adjcolnumidx;
                    if (hset_5 == "")
                    {
                        String hset_51 = "";
                        foreach (String jo in hset_v)
                        {
                            if (jo.Substring(0, 3) == "#$5")
                            {
                                hset_51 = jo.Substring(3);
                                break;
                            }
                        }
                        hset_5 = hset_51;
                        if (hset_5 == "")
                        {
                            for (int i = 0; i < fieldmaxnum; i++)
                            {
                                if (hface1.Contains(i.ToString()) == false)
                                {
                                    hset_5 = i.ToString();
                                    break;
                                }
                            }
                        }
                    }

                    if (hset_5 != "")
                    {
                        bool adj_stop = false;
                        int pagecount01 = axHwpCtrl.PageCount;
                        // Within the page limit, or with maxpage 0, each of up to downnum passes
                        // grows every row's cell in that column. When the page count changes,
                        // previously grown cells are shrunk from the newest back until the count
                        // returns, and all adjustment stops. hset_vv keeps the cells of every
                        // pass.
                        if (pagecount01 <= maxpage || maxpage == 0)
                        {
                            List<String> hset_vv = new List<string>();
                            for (int i = 0; i < downnum; i++)
                            {
                                for (int j = 0; j < dbnum; j++)
                                {
                                    String hset_5s = hset_5 + "_" + j.ToString();
                                    hset_vv.Add(hset_5s);
                                    axHwpCtrl.MoveToField(hset_5s);
                                    axHwpCtrl.Run("TableCellBlockExtendAbs");
                                    axHwpCtrl.Run("TableResizeDown");
                                    int axpage2 = axHwpCtrl.PageCount;
                                    if (axpage2 != pagecount01)
                                    {
                                        int axpage2_1 = 0;
                                        for (int k = (hset_vv.Count - 1); k >= 0; k--)
                                        {
                                            axHwpCtrl.MoveToField(hset_vv[k]);
                                            axHwpCtrl.Run("TableCellBlockExtendAbs");
                                            axHwpCtrl.Run("TableResizeUp");
                                            axpage2 = axHwpCtrl.PageCount;
                                            if (axpage2 == pagecount01)
                                            {
                                                axpage2_1++;
                                                if (axpage2_1 >= 0)
                                                {
                                                    adj_stop = true;
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                    if (adj_stop)
                                        break;
                                    // Draws yname on g at each row step, only when edit_filename
                                    // is empty.
                                    if (yname != "" && edit_filename == "")
                                        g.DrawString(yname + ".", this.Font, Brushes.Black, 5, 8);
                                }
                                if (adj_stop)
                                    break;
                                hset_5_i++;
                                send_event_progress(1);
                            }
                        }
                        else //작게하기
                        {
                            for (int i = 0; i < downnum; i++)
                            {
                                for (int j = 0; j < dbnum; j++)
                                {
                                    String hset_5s = hset_5 + "_" + j.ToString();
                                    axHwpCtrl.MoveToField(hset_5s);
                                    axHwpCtrl.Run("TableCellBlockExtendAbs");
                                    axHwpCtrl.Run("TableResizeUp");
                                    int axpage2 = axHwpCtrl.PageCount;
                                    if (axpage2 == maxpage)
                                    {
                                        adj_stop = true;
                                        break;
                                    }
                                    if (yname != "" && edit_filename == "")
                                        g.DrawString(yname + ".", this.Font, Brushes.Black, 5, 8);
                                }
                                if (adj_stop)
                                    break;
                                hset_5_i++;
                                send_event_progress(1);
                            }
                        }
                    }
                }
                // g is disposed here whether or not heights were adjusted, so the caller must not
                // use it afterwards.
                if (g != null)
                    g.Dispose();
                // Passes that did not run are reported together so the progress total still
                // matches. For example, downnum 5 with 2 completed passes adds 3.
                int idowns = downnum - hset_5_i;
                if (idowns > 0)
                    add_adjh_num_progress(idowns, 1);
                axHwpCtrl.MovePos();
                #endregion 높이맞추기

                // Removes the table pasted at the top when delet_pasted is true.
                if (delet_pasted)
                {
                    dell_table_top("", axHwpCtrl);
                }

                //진행상황 넘기기
                send_event_progress(1);

                //필드제거
                for (int i = 1; i < dbnum; i++)
                {
                    // Unnames the first cell of rows 1 onward. 0_0 keeps its name so jgiho can
                    // rename it below.
                    axHwpCtrl.RenameField("0_" + i.ToString(), "");
                }
                // Also unnames the fixed header anchors used above.
                string[] filedarray1 = { "##2_s0", "##2_s1", "$$0_0_0", "$$0_0_1", "$$0_0_2", "$$0_0_3" };
                foreach (String filedarray10 in filedarray1)
                {
                    axHwpCtrl.RenameField(filedarray10, "");
                }

                // Renames 0_0 to jgiho and adds a bookmark with the same name.
                if (jgiho != "")
                {
                    axHwpCtrl.MoveToField("0_0");
                    axHwpCtrl.SetCurFieldName(jgiho);
                    set_bookmark(jgiho, axHwpCtrl);
                }

                //다른 곳에 저장하기
                if (savefilename != "")
                {
                    // savefilename is either a path or "pathレformat". After saving, the control is
                    // cleared with Clear(1).
                    String[] savefilename2 = savefilename.Split('レ');
                    if (savefilename2.Length == 1)
                        axHwpCtrl.SaveAs(savefilename);
                    else
                        axHwpCtrl.SaveAs(savefilename2[0], savefilename2[1], "setcurdir:false");
                    axHwpCtrl.Clear(1);
                }

                //진행상황 넘기기
                send_event_progress(1);

                return true;
            }
            catch
            {
                // Any exception returns false, and the document may be left partly changed.
                return false;
            }
        }
        #endregion 한글 양식 (일반양식)

        /// <summary>
        /// Builds both semester outputs into one directory and combines them into savefilename.
        /// </summary>
        public void p_subj_sisu_12hak(String syear, String savefilename)
        {
            // An empty directory name ends the call before any database is opened.
            String sim0 = make_hap_dir();
            if (sim0 == "")
                return;
            // Both Jet connections use paths relative to the working directory. They are opened
            // once, shared by both semester calls and closed before merging.
            OleDbConnection myConnection1 = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=year_table.mdb");
            myConnection1.Open();
            OleDbConnection myConnection = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=sm_md.mdb");
            myConnection.Open();
            // Semester "1" writes under sim0\1 and semester "2" under sim0\2, one after the other.
            p_subj_sisu(syear, "1", sim0 + "\\1", "", myConnection, myConnection1);
            p_subj_sisu(syear, "2", sim0 + "\\2", "", myConnection, myConnection1);
            // savefilenameonly_more is built from the ayear and aban values in the login section
            // of usd.ini, read from the working directory.
            savefilenameonly_more = "교과및창체시수책정표_" +
                inicls.IniControl.getIni(".\\usd.ini", "login", "ayear") + "학년_" +
                inicls.IniControl.getIni(".\\usd.ini", "login", "aban") + "반";
            myConnection1.Close();
            myConnection.Close();
            // Combines what was written under sim0 into savefilename once both connections are
            // closed.
            hapchigi_hfile(sim0, savefilename, "", true, false, true);
        }
    }
}
