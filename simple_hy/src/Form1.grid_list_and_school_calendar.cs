/*
 * Builds word-processor documents through the embedded HWP control: a generic list form, a
 * month-calendar school schedule, and a per-semester vertical schedule, each optionally saved to a
 * file. Each builder shows a progress panel and makes sure a working template or database copy
 * exists, copying it from a fallback folder only when absent. It then fills placeholders and
 * fields and saves if a file name was given. Shared form state steers every path: edit_filename
 * switches between editing an already-open file and drawing on the progress panel, testfile
 * overrides the source document, and edit_adjmaxnum/edit_adjheight override row-adjust defaults.
 * Grid rows and table rows are carried as strings with 'も' between cells.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Data.OleDb;
using System.IO;
using HWPCONTROLLib;
using dravalio.schoolmaster.inicls;
using dravalio.schoolmaster;

namespace dravalio.schoolmaster.simple_hy
{
    public sealed partial class Form1 : Form
    {
        /// <summary>
        /// Builds a list form titled by title from the rows in dbnae using the "selftest" template,
        /// then saves it to savefilename when that is non-empty.
        /// </summary>
        private void print_list_gibon(string title, List<string> dbnae, String savefilename)
        {
            Cursor.Current = Cursors.WaitCursor;

            // pre_set is assigned "" just above, so the block below runs on every call and sets
            // the field prefix, template name and title.
            string pre_set = "";

            string dbfile = "";
            string moduletitle = "";
            Graphics panel_graphics = null;
            // Progress text is drawn only when no edit file is set; otherwise panel_graphics stays
            // null and every draw and dispose below is skipped.
            if (edit_filename == "")
            {
                panel_graphics = this.panel_progress.CreateGraphics();
            }

            if (pre_set == "")
            {
                pre_set = "$ggg";
                dbfile = "selftest";
                // The shared field savefilenameonly receives the plain title before moduletitle is
                // wrapped into the progress message.
                moduletitle = savefilenameonly =
                    title;
                this.progressBar1.Value = 0;
                this.panel_progress.Visible = true;
                moduletitle =
                    "《 " + moduletitle + " 》양식을 작성하고 있습니다.";
                if (panel_graphics != null)
                {
                    panel_graphics.DrawString(moduletitle, this.Font, Brushes.Black, 5, 8);
                }

            }

            // hdb/<dbfile> is copied from hdb2 only when absent, so an existing hdb copy is used
            // as it is.
            string copy_dest_file = "hdb" + '/' + dbfile;
            if (!System.IO.File.Exists(copy_dest_file))
            {
                System.IO.File.Copy("hdb2" + '/' + dbfile, copy_dest_file, true);
            }

            List<string> valuelist = new List<string>();
            List<string> fieldlist = new List<string>();
            // The two lists are paired by index and passed together to
            // make_line_set_field_load_db3m.
            valuelist.Add("○○과 평가지");
            fieldlist.Add(title);

            List<string> bigo_list = new List<string>();
            List<string> bigo_list_aligns = new List<string>();
            List<string> beheadcolumn_listcount = new List<String>();

            // -1 in edit_adjmaxnum means no override, so 7 is used.
            int adjmaxnum = 7;
            if (edit_adjmaxnum != -1)
            {
                adjmaxnum = edit_adjmaxnum;
            }
            bool adj_height = true;
            if (edit_filename != "")
            {
                adj_height = edit_adjheight;
            }
            // Progress maximum is 10 plus the rows after the first plus adjmaxnum; for 5 rows and
            // the default 7 that is 10 + 4 + 7 = 21. Value was reset to 0 above, so rrr equals
            // Maximum and the integer division sets proplusvalue to 1.
            int cntt = dbnae.Count - 1;
            progressBar1.Maximum = 10 + cntt + adjmaxnum;
            int rrr = progressBar1.Maximum - progressBar1.Value;
            proplusvalue = rrr / progressBar1.Maximum;
            // When editing an existing file the new maximum is passed to FormSendEvent_max.
            if (edit_filename != "")
            {
                FormSendEvent_max(progressBar1.Maximum);
            }

            // The table filling happens in this call, which receives the rows, template name,
            // paired lists, row-adjust settings, clipboard flags, the control and the panel
            // graphics; the graphics are disposed only after it returns.
            make_line_set_field_load_db3m(dbnae, dbfile, "", valuelist,
                fieldlist, adj_height, adjmaxnum, "단원", "단원", "0", "", null,
                null,
                edit_past_clipboard, edit_dell_clipboard, "", true, pre_set, "", bigo_list, bigo_list_aligns, 0, axHwpCtrl1, moduletitle,
                panel_graphics, beheadcolumn_listcount
                );

            if (panel_graphics != null)
            {
                panel_graphics.Dispose();
            }

            // With an empty savefilename the result stays only in the control.
            if (savefilename != "")
            {
                axHwpCtrl1.SaveAs(savefilename);
            }

            progressBar1.Value = progressBar1.Maximum;

            panel_progress.Visible = false;

            Cursor.Current = Cursors.Default;
        }


        /// <summary>
        /// Loads a document into the given control: testfile if set, else edit_filename, else a
        /// fresh numbered working copy of hwpfile. pre_openfile is set afterwards.
        /// </summary>
        private void open_file_pre(String hwpfile, AxHWPCONTROLLib.AxHwpCtrl axHwpCtrl)
        {
            String onedrive_test = "";

            String srcfile_real = "";
            if (testfile != "")
            {
                srcfile_real = testfile;
                // Every open path registers "FilePathCheckDLL" with modulename right before Open.
                axHwpCtrl.RegisterModule("FilePathCheckDLL", modulename);
                axHwpCtrl.Open(srcfile_real);
            }
            else
            {

                if (edit_filename == "")
                {
                    string shortname = System.IO.Path.GetFileName(hwpfile);
                    string origin_path = "";
                    // A bare file name with no directory part is read from hdb/; a name with a
                    // path is used as given.
                    if (shortname == hwpfile)
                    {
                        origin_path = "hdb/";
                    }

                    string working_dright = "bin2/";
                    // Picks the first free name from bin2/<name>0 to bin2/<name>199 and copies the
                    // template there, e.g. bin2/a.hwp0 when that is free. If all 200 exist,
                    // nothing is copied and the existing bin2/<name>199 is used.
                    for (int i = 0; i < 200; i++)
                    {
                        srcfile_real = working_dright + shortname + i.ToString();
                        if (!System.IO.File.Exists(srcfile_real))
                        {
                            System.IO.File.Copy(origin_path + hwpfile, srcfile_real, true);
                            break;
                        }
                    }
                   
                    // Page margins are written into the working copy before it is opened.
                    set_page_margine_usersetting(srcfile_real);

                }
                else
                {
                    srcfile_real = edit_filename;
                }


                if (srcfile_real == "")
                {
                    return;
                }

                if (onedrive_test != "")
                {
                    set_tablewidth_to_pagewidth_allcell_usingxml(false, srcfile_real, srcfile_real, true);
                }
                else
                {
                    axHwpCtrl.RegisterModule("FilePathCheckDLL", modulename);
                    axHwpCtrl.Open(srcfile_real);
                }
            }

            pre_openfile = true; ;
        }

        /// <summary>
        /// Same as the three-argument overload without the row header column.
        /// </summary>
        public List<string> get_datagridview_list(DataGridView dg, bool addfirst_row)
        {
            return get_datagridview_list(dg, addfirst_row, false);
        }
        /// <summary>
        /// Turns the grid into one string per row, joining the cells' formatted values with 'も'.
        /// The new-row placeholder row is excluded when AllowUserToAddRows is true. With
        /// addfirst_row a line of column indices comes first, e.g. "0も1も2" for three columns. With
        /// addfirst_rowhead each row starts with its header cell value.
        /// </summary>
        public List<string> get_datagridview_list(DataGridView dg, bool addfirst_row, bool addfirst_rowhead)
        {

            int rowcount = dg.Rows.Count;
            if (dg.AllowUserToAddRows)
            {
                rowcount--;
            }

            List<string> list = new List<string>();
            if (addfirst_row == true)
            {
                string line = "";
                for (int i = 0; i < dg.ColumnCount; i++)
                {
                    line = line + i.ToString() + "も";
                }
                // Drops the trailing separator; with zero columns line is "" and Substring(0, -1)
                // throws ArgumentOutOfRangeException.
                line = line.Substring(0, line.Length - 1);
                list.Add(line.TrimEnd(new char[] { 'も' }));
            }
            for (int i = 0; i < rowcount; i++)
            {
                string line = "";

                if (addfirst_rowhead)
                {
                    line = line + dg.Rows[i].HeaderCell.FormattedValue.ToString() + "も";
                }

                for (int j = 0; j < dg.ColumnCount; j++)
                {
                    string vvv = "";
                    // A cell whose formatted value is null or cannot be read contributes "", so
                    // the line keeps one slot per column.
                    try
                    {
                        vvv = dg[j, i].FormattedValue.ToString();
                    }
                    catch
                    {

                    }
                    line = line + vvv + "も";
                }
                line = line.Substring(0, line.Length - 1);

                // Only rows that end up fully empty are dropped, which happens only with one
                // column and an empty cell: "も" becomes "".
                if (line != "")
                {
                    list.Add(line);
                }
            }

            return list;
        }
        /// <summary>
        /// Builds the calendar-style school schedule for syear from sm_md.mdb. It replaces
        /// placeholder text with month day counts, school name, year, grade and statistics, and
        /// fills monthly remark fields. Date cells are styled by code and vacation days shaded.
        /// Content is then adjusted to stay on one page, and the first cell is named with yid.
        /// </summary>
        public void p_haksa_c1(String syear, String savefilename)
        {
            apply_month_hangsa();

            // Queries run against bin/sm_md.mdb, which is copied from sm_md.mdb only when absent.
            if (!System.IO.File.Exists("bin/sm_md.mdb"))
            { 
                System.IO.File.Copy("sm_md.mdb", "bin/sm_md.mdb", true);
            }

            string yid;
            string dbfile;
            string poptitle;
            Graphics panel_graphics = null;
            if (edit_filename == "")
            {
                panel_graphics = this.panel_progress.CreateGraphics();
            }

            // Any of the three outputs may come back empty; each empty one falls back to a fixed
            // default below.
            get_yid_dbfile_name_by_pjj(syear, "", true, panel_graphics, out yid, out dbfile, out poptitle);
            if (yid == "")
            {
                yid = "$#ga_xhakc1";
            }
            if (dbfile == "")
            {
                dbfile = "haksa_calender";
            }
            if (poptitle == "")
            {
                poptitle = savefilenameonly = "학사일정-달력형";
            }

            if (panel_graphics != null)
            {
                panel_graphics.Dispose();
            }

            // One Jet OLE DB connection serves all queries below and is closed on the early
            // failure return and at the end.
            OleDbConnection Connsmmd = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=bin\\sm_md.mdb");
            Connsmmd.Open();

            Cursor.Current = Cursors.WaitCursor;

            this.progressBar1.Maximum = 100;
            
            this.progressBar1.Value = 0;
            this.panel_progress.Visible = true;
            // Source order: testfile, then edit_filename, then a copy opened by open_hfilecopy.
            // Only the last is checked; an empty result shows a popup and stops.
            if (testfile != "")
            {
                axHwpCtrl1.RegisterModule("FilePathCheckDLL", modulename);
                axHwpCtrl1.Open(testfile);
            }
            else
            {
                if (edit_filename != "")
                {
                    axHwpCtrl1.RegisterModule("FilePathCheckDLL", modulename);
                    axHwpCtrl1.Open(edit_filename);
                }
                else
                {
                    if (!(dbfile == "") && open_hfilecopy(dbfile) == "")
                    {
                        show_popup_message("데이터 파일을 여는 데 실패했습니다. 스쿨마스터를 종료하신 후에 다시 시도해 보세요.", kjuclass.Form1.image_selection.bad);
                        Connsmmd.Close();
                        return;
                    }
                }
            }

            set_printhml_font_haksacalender(true, false, true, false, axHwpCtrl1);
            dell_titelcell();


            // Placeholders and dataRows are paired by index, so dataRows must come in the same
            // order: the months from get_monthilsu_all, expected as twelve starting with March
            // like $3i, then school name, year, grade and statistics. Any other month count shifts
            // every later pair.
            String[] tableRows = { "$3i", "$4i", "$5i", "$6i", "$7i", "$8i", "$9i", "$10i" , "$11i", "$12i", "$1i", "$2i", "○○초", "20○○", "○학년", "▣통계" };
            List<string> dataRows = new List<string>();

            dravalio.schoolmaster.g_siilsu_get.Form1 cla = new dravalio.schoolmaster.g_siilsu_get.Form1(1);

            string[] months = cla.get_monthilsu_all(Connsmmd, syear);
            for (int i = 0; i < months.Length; i++)
            {
                dataRows.Add(months[i]);
            }

            this.progressBar1.Value = 10;

            // The school name from usd.ini [login] ahak2 gets "초" appended; the year comes from
            // inis.ini.
            string str = IniControl.getIni(".\\usd.ini", "login", "ahak2");
            dataRows.Add(str + "초");
            str = IniControl.getIni(".\\inis.ini", "ayear", "ayear");

            dataRows.Add(str);
            string str2 = IniControl.getIni(".\\usd.ini", "login", "ayear");
            // A grade of "0" becomes "" so the placeholder is erased; any other value gets "학년",
            // e.g. "3" becomes "3학년".
            if (str2 == "0" || str2 == "0")
            {
                str2 = "";
            }
            else
            {
                str2 = str2 + "학년";
            }
            dataRows.Add(str2);
            this.progressBar1.Value = 20;

            // gigans is read by position: 0–2 first, second and annual lesson days; 3 summer; 4
            // winter; 5 year-end break; 6 and 7 first and second semester short breaks.
            List<string> gigans = cla.get_tonggae(Connsmmd);
            string giganstr = "◈1학기 수업일수: " + gigans[0] + "일  ◈2학기 수업일수: " + gigans[1] + "일  ◈연간 수업일수: " + gigans[2] + "일\r";
            string giganstr2 = "◈여름방학: " + gigans[3];
            // When any of entries 5, 6 or 7 is empty, summer and winter stay on one line separated
            // by two spaces. When all three are present, a carriage return splits them.
            bool dangismell = false;
            if ((gigans[6] == "") || (gigans[7] == "") || (gigans[5] == ""))
            {
                dangismell = true;
            }
            if (gigans[6] != "")
            {
                giganstr2 = giganstr2 + "  ◈1학기 단기방학 :" + gigans[6];
            }
            if (dangismell == false)
            {
                giganstr2 = giganstr2 + '\r';
            }
            else
            {
                giganstr2 = giganstr2 + "  ";
            }
            giganstr2 = giganstr2 + "◈겨울방학: " + gigans[4];
            if (gigans[7] != "")
            {
                giganstr2 = giganstr2 + "  ◈2학기 단기방학 :" + gigans[7];
            }
            if (gigans[5] != "")
            {
                giganstr2 = giganstr2 + "  ◈학년말방학: " + gigans[5];
            }
            dataRows.Add(giganstr + giganstr2);

            // Each AllReplace replaces every occurrence of one placeholder in the document with
            // its paired value.
            for (int i = 0; i < tableRows.Length; i++)
            {
                DHwpAction action = (DHwpAction)axHwpCtrl1.CreateAction("AllReplace");
                DHwpParameterSet set = (DHwpParameterSet)action.CreateSet();
                set.SetItem("FindString", tableRows[i]);
                set.SetItem("ReplaceString", dataRows[i]);
                set.SetItem("Direction", 2);
                set.SetItem("IgnoreMessage", 1);
                action.Execute(set);
            }

            this.progressBar1.Value = 40;

            // For syear "0", onlytp2 becomes true and day29no false; both are passed to
            // bigo_month.
            bool onlytp2 = false;
            bool day29no = true;
            if (syear == "0")
            {
                onlytp2 = true;
                day29no = false;
            }

            List<string> bigooutlist = cla.bigo_month(syear, true, false, onlytp2, "", day29no, false, true, true, Connsmmd);

            // Remark field names follow the same March-first order as the month placeholders;
            // bigooutlist[i] goes into field i and must have at least twelve entries. Empty
            // remarks leave the field untouched.
            string[] bigoss = { "#$13b", "#$14b", "#$15b", "#$16b", "#$17b", "#$18b", "#$19b", "#$110b", "#$111b", "#$112b", "#$11b", "#$12b" };
            for (int i = 0; i < bigoss.Length; i++)
            {
                if (bigooutlist[i] != "")
                {
                    axHwpCtrl1.PutFieldText(bigoss[i], bigooutlist[i]);
                }
            }
            progressBar1.Value = 60;



            // fieldvalstylenums[0] holds field names and [1] style codes at the same index. Codes
            // 4, 6 and 11 set the 궁서 font with fixed colors, 6 also adds pale blue. Code 3 sets
            // bold on grey. Codes 7, 0, 50 and 31 change the color only. Any other code leaves the
            // cell as it is.
            List<string>[] fieldvalstylenums = cla.get_mmdd_ilsu(syear, true, true, true, false, true, true, true, true, Connsmmd);

            // ColorTranslator.ToWin32 turns the colors into Win32 COLORREF integers for the
            // control's color calls.
            int darkgraybcolor = ColorTranslator.ToWin32(Color.Gainsboro);
            int palebluebcolor = ColorTranslator.ToWin32(Color.PowderBlue);

            for (int i = 0; i < fieldvalstylenums[0].Count; i++)
            {
                string stylenum = fieldvalstylenums[1][i];
                if (stylenum == "4")
                {
                    set_fieldsell_font(fieldvalstylenums[0][i], "궁서", 16524809, true, true, true, axHwpCtrl1);
                }
                else if (stylenum == "6")
                {
                    set_fieldsell_font(fieldvalstylenums[0][i], "궁서", 16524809, true, true, true, axHwpCtrl1);
                    set_field_backcolor(fieldvalstylenums[0][i], palebluebcolor, axHwpCtrl1);
                }
                else if (stylenum == "3")
                {
                    set_fieldsell_bold(fieldvalstylenums[0][i], axHwpCtrl1);
                    set_field_backcolor(fieldvalstylenums[0][i], darkgraybcolor, axHwpCtrl1);
                }
                else if (stylenum == "7")
                {
                    set_fieldsell_font(fieldvalstylenums[0][i], "", 490740, true, false, false, axHwpCtrl1);
                }
                else if (stylenum == "0" || stylenum == "50" || stylenum == "31")
                {
                    set_fieldsell_font(fieldvalstylenums[0][i], "", 599804, true, false, false, axHwpCtrl1);
                }
                else if (stylenum == "11")
                {
                    set_fieldsell_font(fieldvalstylenums[0][i], "궁서", 636966, true, true, false, axHwpCtrl1);
                }
            }

            this.progressBar1.Value = 80;
            // Vacation cells get the grey background after the styling loop, so it replaces any
            // background set there.
            fieldvalstylenums = cla.get_mmdd_ilsu_banghak(Connsmmd, true);
            for (int i = 0; i < fieldvalstylenums[0].Count; i++)
            {
                set_field_backcolor(fieldvalstylenums[0][i], darkgraybcolor, axHwpCtrl1);
            }

            this.progressBar1.Value = 80;

            // fiellCs are three monthly remark fields whose fonts are shrunk; fiellCsEnds are cell
            // anchors resized first when fitting the page.
            string[] fiellCs = { "#$13b", "#$17b", "#$111b" };
            string[] fiellCsEnds = { "0_0", "##27", "##211", "$$1" };

            int pagecount = axHwpCtrl1.PageCount;
            List<string> fieldList = new List<string>();

            // If the calendar spans two pages, the three remark fields lose 100 font units per
            // step until the page count drops or the size reaches 600. From 1000 that is at most
            // four steps: 900, 800, 700, 600.
            if (pagecount == 2)
            {
                int fontsize = get_fieldfont_size(fiellCs[0], axHwpCtrl1);
                while (pagecount == 2 && fontsize > 600)
                {
                    fontsize -= 100;
                    for (int i = 0; i < fiellCs.Length; i++)
                    {
                        set_fieldsell_fontsize(fiellCs[i], fontsize, true, axHwpCtrl1);
                    }

                    pagecount = axHwpCtrl1.PageCount;
                }
            }

            // On a single page, TableResizeDown is applied cell by cell at each listed field. When
            // a step changes the page count, TableResizeUp is applied from the latest field
            // backward until the count is restored, and fitting stops. The fiellCsEnds pass runs
            // once, then up to 50 passes over fiellCs. fieldList is shared, so a later undo can
            // also reach earlier fields.
            if (pagecount == 1)
            {
                bool fitted = false;
                for (int i = 0; i < 1 && !fitted; i++)
                {

                    for (int j2 = 0; j2 < fiellCsEnds.Length && !fitted; j2++)
                    {
                        string fieldname = fiellCsEnds[j2];
                        fieldList.Add(fieldname);
                        axHwpCtrl1.MoveToField(fieldname);
                        axHwpCtrl1.Run("TableCellBlockExtendAbs");
                        axHwpCtrl1.Run("TableResizeDown");

                        if (axHwpCtrl1.PageCount != pagecount)
                        {
                            int errcounter = 0;
                            for (int j2b = fieldList.Count - 1; j2b >= 0; j2b--)
                            {
                                axHwpCtrl1.MoveToField(fieldList[j2b]);
                                axHwpCtrl1.Run("TableCellBlockExtendAbs");
                                axHwpCtrl1.Run("TableResizeUp");
                                if (axHwpCtrl1.PageCount == pagecount)
                                {
                                    errcounter++;
                                    if (errcounter >= 0)
                                    {
                                        fitted = true;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }

                for (int i = 0; i < 50 && !fitted; i++)
                {

                    for (int j2 = 0; j2 < fiellCs.Length && !fitted; j2++)
                    {
                        string fieldname = fiellCs[j2];
                        fieldList.Add(fieldname);
                        axHwpCtrl1.MoveToField(fieldname);
                        axHwpCtrl1.Run("TableCellBlockExtendAbs");
                        axHwpCtrl1.Run("TableResizeDown");
                        if (axHwpCtrl1.PageCount != pagecount)
                        {
                            int errcounter = 0;
                            for (int j2b = fieldList.Count - 1; j2b >= 0; j2b--)
                            {
                                axHwpCtrl1.MoveToField(fieldList[j2b]);
                                axHwpCtrl1.Run("TableCellBlockExtendAbs");
                                axHwpCtrl1.Run("TableResizeUp");
                                if (axHwpCtrl1.PageCount == pagecount)
                                {
                                    errcounter++;
                                    if (errcounter >= 0)
                                    {
                                        fitted = true;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // A non-empty pjj_yid overrides yid. The name and bookmark are set only if field "0_0"
            // exists.
            if (pjj_yid != "")
            {
                yid = pjj_yid;
            }
            if (axHwpCtrl1.MoveToField("0_0"))
            {
                axHwpCtrl1.SetCurFieldName(yid);

                set_bookmark(yid, axHwpCtrl1);
            }
            if (savefilename != "")
            {
                axHwpCtrl1.SaveAs(savefilename);
            }
            Connsmmd.Close();

            this.progressBar1.Value = 100;


            this.progressBar1.Value = progressBar1.Maximum;
            this.panel_progress.Visible = false;

        }

        /// <summary>
        /// When printhml.ini [set] notgibon is "1", font setup is skipped and only the stored table
        /// style is applied if edit_preyangsic. Otherwise [gyangsic] gfont and gheight are
        /// 'ロ'-separated lists. Entry 0 goes to the cell right of field ##0 and entry 1 to the ##0
        /// field. Sizes get "00" appended, e.g. "10" becomes "1000". Each list needs at least two
        /// entries, or indexing throws.
        /// </summary>
        private void set_printhml_font_haksacalender(bool set_font, bool set_size, bool set_bcolor, bool set_align, AxHWPCONTROLLib.AxHwpCtrl axHwpCtrl)
        {
            if (IniControl.getIni(".\\printhml.ini", "set", "notgibon") == "1")
            {
                if (edit_preyangsic)
                {
                    set_pre_table_yangsi(axHwpCtrl);
                }
                return;
            }
            string[] fontss = IniControl.getIni(".\\printhml.ini", "gyangsic", "gfont").Split(new char[] { 'ロ' });
            string[] sizess = IniControl.getIni(".\\printhml.ini", "gyangsic", "gheight").Split(new char[] { 'ロ' });

            axHwpCtrl.MoveToField("##0");
            axHwpCtrl.Run("TableRightCell");
            ff_font_and_size("", set_font, set_size, 0, false, fontss[0], sizess[0] + "00", false, "", false, "", 0, axHwpCtrl);
            ff_font_and_size("##0", set_font, set_size, 0, true, fontss[1], sizess[1] + "00", false, "", false, "", 0, axHwpCtrl);
            axHwpCtrl.MovePos();
            if (edit_preyangsic)
            {
                set_pre_table_yangsi(axHwpCtrl);
            }

        }

    /// <summary>
    /// hakgi "0" builds both semesters through hap_p_haksa_s. Otherwise one connection is opened:
    /// gg uses bin/sm_md.mdb, copied when absent, and without gg sm_md.mdb is read in place.
    /// </summary>
    public void p_haksa_s(string syear, string hakgi, bool gg, string savefilename)
    {
        if (hakgi == "0")
        {
            hap_p_haksa_s(syear, gg, savefilename);
            return;
        }
        apply_month_hangsa();

        if (!System.IO.Directory.Exists("bin"))
        {
            System.IO.Directory.CreateDirectory("bin");
        }

        string constr = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=sm_md.mdb";
        if (gg)
        {
            string dbfilepath = "bin/sm_md.mdb";
            if (!System.IO.File.Exists(dbfilepath))
            {
                System.IO.File.Copy("sm_md.mdb", dbfilepath, true);
            }
            constr = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + dbfilepath;
        }

        OleDbConnection Connsmmd = new OleDbConnection(constr);
        Connsmmd.Open();

        p_haksa_s(syear, hakgi, savefilename, Connsmmd);

        Connsmmd.Close();
    }

        /// <summary>
        /// hakgi "1" or "2" selects index 0 or 1 into the semester arrays; a non-numeric hakgi
        /// makes int.Parse throw FormatException. The connection is owned by the caller and stays
        /// open.
        /// </summary>
        public void p_haksa_s(string syear, string hakgi, string savefilename, OleDbConnection Connsmmd)
    { 
            int hakgi_index = int.Parse(hakgi) - 1;

            Cursor.Current = Cursors.WaitCursor;

            string yid;
            string dbfile;
            string poptitle;
            Graphics panel_graphics = null;
            if (edit_filename == "")
            {
                panel_graphics = this.panel_progress.CreateGraphics();
            }

            // Defaults and the progress panel reset happen only when yid comes back empty.
            // Otherwise dbfile and poptitle from the lookup are used, and the progress value is
            // not reset.
            get_yid_dbfile_name_by_pjj(syear, hakgi, true, null, out yid, out dbfile, out poptitle);
            if (yid == "")
            {
                yid = "$#ga_xhaks";
                dbfile = "haksa_s";
                poptitle = savefilenameonly = "학사일정표-세로형-" + hakgi + "학기";
                this.progressBar1.Value = 0;
                this.panel_progress.Visible = true;
                poptitle = "《 " + poptitle + " 》양식을 작성하고 있습니다.";
                if (panel_graphics != null)
                {
                    panel_graphics.DrawString(poptitle, this.Font, Brushes.Black, 5, 8);
                }

            }

            string copy_dest_file = "hdb" + '/' + dbfile;
            if (!System.IO.File.Exists(copy_dest_file))
            {
                System.IO.File.Copy("hdb2" + '/' + dbfile, copy_dest_file, true);
            }

            List<string> dbns = new List<string>();
            // dbns and fpunls start with the same twelve-column header line and then grow in
            // parallel. fpunls holds each cell's gubun code in the same position as its dbns cell.
            dbns.Add("날1も내1も날2も내2も날3も내3も날4も내4も날5も내5も날6も내6");
            List<string> fpunls = new List<string>();
            fpunls.Add("날1も내1も날2も내2も날3も내3も날4も내4も날5も내5も날6も내6");

            dravalio.schoolmaster.g_siilsu_get.Form1 cla = new dravalio.schoolmaster.g_siilsu_get.Form1(1);

            List<string>[][] value_and_hangsas = cla.haksailjung_s(syear, Connsmmd);
            for (int i2 = 0; i2 < value_and_hangsas[0][hakgi_index].Count; i2++)
            {
                // Each of the four parallel values splits on 'レ' into at least six day slots. Each
                // slot yields a content cell and a date cell, giving twelve cells per row.
                string[] day = value_and_hangsas[0][hakgi_index][i2].Split(new char[] { 'レ' });
                string[] gegae = value_and_hangsas[1][hakgi_index][i2].Split(new char[] { 'レ' });
                string[] ordername = value_and_hangsas[2][hakgi_index][i2].Split(new char[] { 'レ' });
                string[] gubuns = value_and_hangsas[3][hakgi_index][i2].Split(new char[] { 'レ' });
                string subdata = "";
                string ohymd = "";

                for (int j = 0; j < 6; j++)
                {
                    // Content is the padded value, a line break and the order name in parentheses,
                    // e.g. "5" and "a" give " 5\r(a)". It is blank when the value is empty.
                    string ddd = fix2st(gegae[j]) + "\r(" + ordername[j] + ")";
                    if (gegae[j] == "")
                    {
                        ddd = "";
                    }
                    subdata += ddd + "も" + day[j] + "も";

                    // The gubun code is written twice so both cells of a pair carry the same code.
                    ohymd += gubuns[j] + "も" + gubuns[j] + "も";
                }
                dbns.Add(subdata.Substring(0, subdata.Length - 1));
                fpunls.Add(ohymd.Substring(0, ohymd.Length - 1));
            }

            // fieldss and valuess are paired by index: each placeholder text and what it becomes.
            List<string> valuess = new List<string>();
            List<string> fieldss = new List<string>();
            fieldss.Add("20○○학년도");
            fieldss.Add("○학기");
            fieldss.Add("○학년");
            fieldss.Add("○반");
            valuess.Add(IniControl.getIni(".\\inis.ini", "ayear", "ayear") + "학년도");
            valuess.Add(hakgi + "학기");
            valuess.Add(IniControl.getIni(".\\usd.ini", "login", "ayear") + "학년");
            valuess.Add(IniControl.getIni(".\\usd.ini", "login", "aban") + "반");

            // For semester 2, "상반기" becomes "하반기" and the month labels 3월…8월 become 9월…2월,
            // pairwise in order.
            if (hakgi == "2")
            {
                fieldss.Add("상반기");
                valuess.Add("하반기");
                fieldss.Add("3월");
                fieldss.Add("4월");
                fieldss.Add("5월");
                fieldss.Add("6월");
                fieldss.Add("7월");
                fieldss.Add("8월");
                valuess.Add("9월");
                valuess.Add("10월");
                valuess.Add("11월");
                valuess.Add("12월");
                valuess.Add("1월");
                valuess.Add("2월");
            }

            string[][] giganstrsS = cla.get_juhaksailjung(Connsmmd);
            string[] siils = cla.get_suupilsu_hakgi(Connsmmd, syear);

            if (hakgi == "1")
            {

                // giganstrsS[1] is read by position: 2 and 3 are summer start and end, 14 summer
                // days, 12 the first short break span and 17 its days. A day count of "0" leaves
                // that part out.
                string giganstr = "◈1학기 수업일수: " + siils[0] + "일  ◈여름방학: " +
                    conv_mmddlong_mmdd(giganstrsS[1][2]) + "~" + conv_mmddlong_mmdd(giganstrsS[1][3]) +
                    "(" + giganstrsS[1][14] + "일)";

                if (giganstrsS[1][17] != "0")
                {
                    string giganstr2 = "  ◈1학기 단기방학: " +
                    conv_dangi_mmdd2(giganstrsS[1][12]) +
                    "(" + giganstrsS[1][17] + "일)"; ;
                    giganstr += giganstr2;
                }
                fieldss.Add("▣ 합계");
                valuess.Add(giganstr);
            }
            else if (hakgi == "2")
            {



                string giganstr = "◈2학기 수업일수: " + siils[1] + "일  ◈연간 수업일수: " + get_yungansuupsisu(siils[0], siils[1]) + "일";
                string gapgi = "  ";
                // If the first summary part exceeds 33 characters, winter break starts a new line;
                // otherwise it follows after two spaces.
                if (giganstr.Length > 33)
                {
                    gapgi = "\r";
                }
                giganstr += gapgi + "◈겨울방학: " + conv_mmddlong_mmdd(giganstrsS[1][4]) + "~" + conv_mmddlong_mmdd(giganstrsS[1][5]) +
                        "(" + giganstrsS[1][15] + "일)";
                string giganstr2 = "";
                if (giganstrsS[1][16] != "0")
                {
                    giganstr2 = "  ◈학년말방학: " + conv_mmddlong_mmdd(giganstrsS[1][6]) + "~" + conv_mmddlong_mmdd(giganstrsS[1][7]) +
                        "(" + giganstrsS[1][16] + "일)";
                }
                string giganstr3 = giganstr + giganstr2;
                // giganstr2 is reused: the year-end break is already in giganstr3, so the result
                // reads winter, year-end, then second short break.
                if (giganstrsS[1][18] != "0")
                {
                    giganstr2 = "  ◈2학기 단기방학: " +
                    conv_dangi_mmdd2(giganstrsS[1][13]) +
                    "(" + giganstrsS[1][18] + "일)"; ;
                    giganstr3 += giganstr2;
                }

                fieldss.Add("▣ 합계");
                valuess.Add(giganstr3);
            }
            // cla is disposed after its last query; nothing below uses it.
            cla.Dispose();

            List<string> lista = new List<string>();
            List<string> lista2 = new List<string>();

            // Same defaults as the list form: 7 rows unless edit_adjmaxnum overrides, and
            // edit_adjheight only when editing.
            int beheadcolumn_size = 7;
            if (edit_adjmaxnum != -1)
            {
                beheadcolumn_size = edit_adjmaxnum;
            }

            bool adj_height = true;
            if (edit_filename != "")
            {
                adj_height = edit_adjheight;
            }

            int cntt = dbns.Count - 1;

            progressBar1.Maximum = 10 + cntt + beheadcolumn_size;
            int rrr = progressBar1.Maximum - progressBar1.Value;
            // Integer division gives 1 when Value is 0. When the panel was not reset and Value
            // lies between 1 and Maximum, it gives 0.
            proplusvalue = rrr / progressBar1.Maximum;

            if (edit_filename != "")
            {
                FormSendEvent_max(progressBar1.Maximum);
            }


            // The rows, the paired replacement lists and the parallel fpunls codes go to the fill
            // routine together; yid serves as its prefix argument.
            make_line_set_field_load_db3m_haksa_s(dbns, dbfile, "", fieldss, valuess,
                adj_height, beheadcolumn_size, "", "", "0", "", null,
                null,
                edit_past_clipboard, edit_dell_clipboard, "", true, yid, "", lista, lista2, 1,
                axHwpCtrl1, poptitle,panel_graphics, fpunls);

            if (panel_graphics != null)
            {
                panel_graphics.Dispose();
            }

            if (savefilename != "")
            {
                axHwpCtrl1.SaveAs(savefilename);
            }

            progressBar1.Value = progressBar1.Maximum;

            this.panel_progress.Visible = false;

            Cursor.Current = Cursors.Default;

        }
        /// <summary>
        /// Builds semester 1 and semester 2 into files "1" and "2" in a working folder from
        /// make_hap_dir, sharing one connection. After both are saved it merges them with
        /// hapchigi_hfile into savefilename. An empty folder name stops before any work.
        /// </summary>
        public void hap_p_haksa_s(String syear, bool gg, String savefilename)
            {
            apply_month_hangsa();

            string hap_dir = make_hap_dir();
            if (hap_dir == "")
            {
                return;
            }
            if (!System.IO.Directory.Exists("bin"))
            {
                System.IO.Directory.CreateDirectory("bin"); ;
            }

            string constr = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=sm_md.mdb";
            if (gg)
            {
                string dbfilepath = "bin/sm_md.mdb";
                if (!System.IO.File.Exists(dbfilepath))
                {
                    System.IO.File.Copy("sm_md.mdb", dbfilepath, true);
                }
                constr = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + dbfilepath;
            }

            OleDbConnection Connsmmd = new OleDbConnection(constr);
            Connsmmd.Open();

            p_haksa_s(syear, "1", hap_dir + "\\1", Connsmmd);
            p_haksa_s(syear, "2", hap_dir + "\\2", Connsmmd);

            Connsmmd.Close();

            hapchigi_hfile(hap_dir, savefilename, "", true, false, true);
        }

        /// <summary>
        /// Pads a one-character string with a leading space so single digits line up, e.g. "5"
        /// becomes " 5"; other lengths come back unchanged.
        /// </summary>
        private string fix2st(string a)
        {
            if (a.Length == 1)
            {
                return " " + a;
            }
            return a;
        }
    }

}
