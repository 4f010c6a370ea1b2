/*
 * Applies fonts, sizes, cell fills and alignment to an HWP document held in an AxHwpCtrl, then
 * adds small numeric string helpers, two button handlers, disposal, the designer layout and a
 * database entry point. set_printhml_font reads every field name in the document, sorts the names
 * into groups by their prefix and collects setting markers. It then styles each group with fonts
 * and heights read from printhml.ini, through ff_font_and_size, which selects cell blocks at the
 * caret. When edit_preyangsic is set, set_pre_table_yangsi runs instead and reapplies stored
 * paragraph and character shapes column by column, using get_table_col_num to count columns. p_sp
 * opens a Jet OLE DB connection and hands it to its four-argument overload.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.OleDb;
using System.Drawing;
using System.Windows.Forms;
using dravalio.schoolmaster.simple_hy;

namespace dravalio.schoolmaster.simple_hy
{
	/// <summary>
	/// Form1에 대한 요약 설명입니다.
	///
	/// 중요! 이 클래스의 이름을 변경하는 경우에는
	///          이 클래스가 의존하는 모든 .resx 파일에 연결된
	///          리소스 관리자 '이름'을 변경해야 합니다.
	///          .resx 파일은 이 클래스의 속성에서 사용하는
	///          각 리소스와 연결됩니다. .resx 파일을 수동으로
	///          편집하지 마십시오. 이 유틸리티를 사용해야만 Visual Studio 인
	///          .NET 디자이너에서 클래스를 편집할 수 있습니다.
	/// </summary>
	public sealed partial class Form1 : System.Windows.Forms.Form
	{
		/// <summary>
		/// Formats the fields of the loaded form. The set_* flags choose which attributes are
		/// written, and checkapply lets the ini switch "notgibon" cancel the whole pass. The order
		/// is: field scan, section switches, ini fonts, then the title, left-column, data and chasi
		/// sections.
		/// </summary>
		private void set_printhml_font(bool set_font, bool set_size, bool set_bcolor, bool set_align, bool checkapply, AxHWPCONTROLLib.AxHwpCtrl axHwpCtrl)
		{
			// Stored per-column shapes replace all ini-driven styling when edit_preyangsic is set,
			// so nothing below runs.
			if (edit_preyangsic)
			{
				set_pre_table_yangsi(axHwpCtrl);
				return;
			}
            // The ini path is relative, so it is resolved against the process working directory.
            if (checkapply && inicls.IniControl.getIni(".\\printhml.ini", "set", "notgibon") == "1")
            {
                return;
            }
       
			// Rows each section's block spans downward, indexed 0 to 4 by section. A marker
			// "%%n<d><value>" overrides index d, so "%%n33" sets the data section to 3 rows.
			int[] l_nonlinewidth = { 1, 1, 1, 2, 2 };
			// Per-section counts of TableRightCell moves, set by "%%e<d><value>". A value of 0
			// leaves ff_font_and_size to choose between the lineall move and no move.
			int[] l_userset_lineheight = new int[5];
			bool blank_link = false;
			List<string> l_edit_title = new List<string>();
			List<string> l_edit_table_title = new List<string>();
			List<string> l_edit_table_left = new List<string>();
			List<string> l_edit_table_datas = new List<string>();
			List<string> l_edit_table_chasi = new List<string>();
			List<string> l_margin_x = new List<string>();
			List<string> l_margin_y = new List<string>();
			bool l_lefttable_notset = true;
			bool l_righttable_notset = true;
			bool l_table_title_add_width = true;
			bool l_table_datas_add_width = true;
			bool l_table_chasi_add_width = true;
			bool l_lefttable_noexist = false;
			bool l_righttable_noexist = false;
			bool l_lefttable2_noexist = false;
			string[] l_font;
			string[] l_fontheight;
			// Field names come back separated by char 2. Each entry may pack several names joined
			// by '&', and entries shorter than three characters are skipped.
			foreach (string l_all in axHwpCtrl.GetFieldList().Split(((char)002)))
			{
				if (l_all.Length >= 3)
				{
					foreach (string l_ff in l_all.Split('&'))
					{
						// The two-character prefix and the third character pick the group. "##0"
						// goes to title, "##1" to table title and "##2" to left. "$$0" or "#$0" go
						// to chasi, "$$1" and any other "#$" go to data. "%%" names are markers
						// and are never styled.
						string l_kind = l_ff.Substring(0, 2);
						if (l_kind == "#$")
						{
							if (l_ff[2].ToString() == "0")
							{
								l_edit_table_chasi.Add(l_ff);
							}
							else
							{
								l_edit_table_datas.Add(l_ff);
							}
						}
						else if (l_kind == "##")
						{
							string l_sort = l_ff[2].ToString();
							if (l_sort == "0")
							{
								l_edit_title.Add(l_ff);
							}
							else if (l_sort == "1")
							{
								l_edit_table_title.Add(l_ff);
							}
							else if (l_sort == "2")
							{
								l_edit_table_left.Add(l_ff);
							}
						}
						else if (l_kind == "$$")
						{
							string l_sort = l_ff[2].ToString();
							if (l_sort == "0")
							{
								l_edit_table_chasi.Add(l_ff);
							}
							else if (l_sort == "1")
							{
								l_edit_table_datas.Add(l_ff);
							}
						}
						else if (l_kind == "%%")
						{
							// "%%0_0" requests styling of the "0_0" field. blank_link is also
							// forced on further down whenever no data field exists.
							if (l_ff == "%%0_0")
							{
								blank_link = true;
							}
                            else if (l_ff[2].ToString() == "n")
							{
								// A malformed "%%n" or "%%e" marker, or a digit outside 0–4,
								// raises inside the try and is ignored, so the default stays.
								try
								{
									int nn = int.Parse(l_ff[3].ToString());
									l_nonlinewidth[nn] = int.Parse(l_ff.Substring(4));
								}
								catch
								{
								}
							}
							else if (l_ff[2].ToString() == "x")
							{
								// The x and y suffixes are kept as strings and only tested with
								// Contains below.
								l_margin_x.Add(l_ff.Substring(3));
							}
							else if (l_ff[2].ToString() == "y")
							{
								l_margin_y.Add(l_ff.Substring(3));
							}
							else if (l_ff == "%%m2")
							{
								l_lefttable_noexist = true;
							}
							else if (l_ff == "%%m3")
							{
								l_righttable_noexist = true;
							}
							else if (l_ff == "%%m4")
							{
								l_lefttable2_noexist = true;
							}
							else if (l_ff[2].ToString() == "e")
							{
								try
								{
									int nn = int.Parse(l_ff[3].ToString());
									l_userset_lineheight[nn] = int.Parse(l_ff.Substring(4));
								}
								catch
								{
								}
							}
						}
					}
				}
			}

			// The x markers are section switches. "a" skips all styling. "0" and "1" skip the left
			// and right title parts. "2" skips the left-column section, "3" the data section and
			// "4" the chasi section. "8" skips data and chasi, and "9" skips all three table
			// sections.
			if (l_margin_x.Contains("a"))
			{
				return;
			}
            if (l_margin_x.Contains("0"))
            {
                l_lefttable_notset = false;
            }
            if (l_margin_x.Contains("1"))
            {
                l_righttable_notset = false;
            }
            if (l_margin_x.Contains("2") || l_margin_x.Contains("9"))
            {
                l_table_title_add_width = false;
            }
            if (l_margin_x.Contains("3") || l_margin_x.Contains("8") || l_margin_x.Contains("9"))
            {
                l_table_datas_add_width = false;
            }
            if (l_margin_x.Contains("4") || l_margin_x.Contains("8") || l_margin_x.Contains("9"))
            {
                l_table_chasi_add_width = false;
            }
			if (l_edit_table_datas.Count == 0)
			{
				blank_link = true;
			}
			// Both ini values are split on 'ロ'. Below, fonts 0–4 name each section's face, font 5
			// and font 6 are parsed as fill colours, and height 5 is used as the alignment code.
			// Heights get "00" appended, so a stored "10" is passed on as "1000".
			l_font = inicls.IniControl.getIni(".\\printhml.ini", "gyangsic", "gfont").Split('ロ');
			l_fontheight = inicls.IniControl.getIni(".\\printhml.ini", "gyangsic", "gheight").Split('ロ');

            #region bb. 공통설정

			// In one-line title mode the title row is styled relative to "##0". The cell one to
			// the right gets font 0, and "##0" together with the cell two to the right gets font
			// 1.
			if (title_oneline)
			{
				if (l_lefttable_notset)
                {
                    axHwpCtrl.MoveToField("##0");
                    axHwpCtrl.Run("TableRightCell");
                    ff_font_and_size("", set_font, set_size, 0, false, l_font[0], l_fontheight[0] + "00", false, "", false, "", 0, axHwpCtrl);
                }
                if (l_righttable_notset)
                {
                    set_field_font("##0", l_font[1], l_fontheight[1] + "00", set_font, set_size, axHwpCtrl);
                    axHwpCtrl.MoveToField("##0");
                    axHwpCtrl.Run("TableRightCell");
                    axHwpCtrl.Run("TableRightCell");
                    set_field_font("", l_font[1], l_fontheight[1] + "00", set_font, set_size, axHwpCtrl);
                }
			}
			else
			{
				// 대문 첫째줄
				if (l_lefttable_notset)
				{
                    // Otherwise the title fields span l_nonlinewidth[0] rows, and "##1" is styled
                    // with lineall set.
                    ff_font_and_size(l_edit_title, set_font, set_size, l_nonlinewidth[0], false, l_font[0], l_fontheight[0] + "00", false, "", false, "", l_userset_lineheight[0], axHwpCtrl);
				}
				if (l_righttable_notset)
                {
                    ff_font_and_size("##1", set_font, set_size, l_nonlinewidth[1], true, l_font[1], l_fontheight[1] + "00", false, "", false, "", l_userset_lineheight[1], axHwpCtrl);
				}
			}
            #endregion bb. 공통설정

            if (l_table_title_add_width)
			{
                #region cc. 단원명 설정
                // A single left field gets lineall, and so does the "%%m2" marker. With more than
                // one field and no marker, each block stays in its own column.
                bool lineall_r = true;
				if (l_edit_table_left.Count > 1)
				{
					lineall_r = false;
				}
				if (l_lefttable_noexist)
				{
					lineall_r = true;
				}
				bool color_r = true;
				if (l_margin_y.Contains("2"))
				{
					color_r = false;
				}
                // The fill colour comes from font entry 5 and is applied unless the y marker "2"
                // is present.
                ff_font_and_size(l_edit_table_left, set_font, set_size, l_nonlinewidth[2], lineall_r, l_font[2], l_fontheight[2] + "00", color_r, l_font[5], false, "", l_userset_lineheight[2], axHwpCtrl);
                #endregion cc. 단원명 설정
            }

            if (l_table_datas_add_width)
			{
                #region dd. 의도
                bool lineall_r = true;
				// Default span is 2 rows. With more than one data field it becomes 1 row without
				// lineall. Any l_nonlinewidth[3] other than 2 wins, so two data fields with
				// "%%n34" give 4 rows.
				int nn_row = 2;
                if (l_edit_table_datas.Count > 1)
                {
                    lineall_r = false;
                    nn_row = 1;
                }
				if (l_nonlinewidth[3] != 2)
                {
                    nn_row = l_nonlinewidth[3];
                }
				if (l_righttable_noexist)
				{
					lineall_r = true;
				}
				// With no data fields only "0_0" is styled. With data fields and blank_link, the
				// data fields are styled first and then "0_0" without lineall or a right-move
				// count. Without blank_link only the data fields are styled.
				if (blank_link && l_edit_table_datas.Count == 0)
				{
                    ff_font_and_size("0_0", set_font, set_size, nn_row, lineall_r, l_font[3], l_fontheight[3] + "00", false, "", set_align, l_fontheight[5], l_userset_lineheight[3], axHwpCtrl);
				}
				else if (blank_link && l_edit_table_datas.Count > 0)
				{
                    ff_font_and_size(l_edit_table_datas, set_font, set_size, nn_row, lineall_r, l_font[3], l_fontheight[3] + "00", false, "", set_align, l_fontheight[5], l_userset_lineheight[3], axHwpCtrl);
                    ff_font_and_size("0_0", set_font, set_size, nn_row, false, l_font[3], l_fontheight[3] + "00", false, "", set_align, l_fontheight[5], 0, axHwpCtrl);
				}
				else
				{
                    ff_font_and_size(l_edit_table_datas, set_font, set_size, nn_row, lineall_r, l_font[3], l_fontheight[3] + "00", false, "", set_align, l_fontheight[5], l_userset_lineheight[3], axHwpCtrl);
				}
				#endregion dd. 의도
            }
            if (l_table_chasi_add_width)
			{
				#region ff 차시
				// Unless blank_link is set, "0_0" is styled with the chasi font. It is appended to
				// the list, so it counts toward the size test below.
				bool lineall_r = false;
				if (!blank_link)
				{
					l_edit_table_chasi.Add("0_0");
				}
				int nn_row = 2;  // 두개씩 
				// Up to five chasi fields span 2 rows each, more span 1 row, and a non-default
				// l_nonlinewidth[4] overrides either. For example, six fields with no override
				// give 1 row.
				if (l_edit_table_chasi.Count > 5)
				{
					nn_row = 1;
				}
				if (l_nonlinewidth[4] != 2)
				{
					nn_row = l_nonlinewidth[4];
				}
				if (l_lefttable2_noexist)
				{
					lineall_r = true;
				}
				// The chasi fill also depends on the caller's set_bcolor flag. The y marker "4"
				// turns it off, and font entry 6 supplies the colour.
				bool color_r = set_bcolor;
				if (l_margin_y.Contains("4"))
				{
					color_r = false;
				}
				ff_font_and_size(l_edit_table_chasi, set_font, set_size, nn_row, lineall_r, l_font[4], l_fontheight[4] + "00", color_r, l_font[6], false, "", l_userset_lineheight[4], axHwpCtrl);
                #endregion ff 차시
            }
            axHwpCtrl.MovePos();
		}

        /// <summary>
        /// Single-name form. An empty name styles the cell at the current caret.
        /// </summary>
        private void ff_font_and_size(string field_name, bool set_font, bool set_size, int linenum, bool lineall,
            string fontname, string fontsize, bool set_bcolor, string bbcolor, bool set_align, string aligionj,
            int linerow, AxHWPCONTROLLib.AxHwpCtrl axHwpCtrl)
        {
            List<string> l_field_list = new List<string>();
            l_field_list.Add(field_name);
            ff_font_and_size(l_field_list, set_font, set_size, linenum, lineall, fontname, fontsize, set_bcolor, bbcolor, set_align, aligionj, linerow, axHwpCtrl);
        }

        private void ff_font_and_size(List<string> field_name, bool set_font, bool set_size, int linenum, bool lineall,
            string fontname, string fontsize, bool set_bcolor, string bbcolor, bool set_align, string aligionj,
            int linerow, AxHWPCONTROLLib.AxHwpCtrl axHwpCtrl)
        {
            // Names missing from the document are skipped, while "" always runs at the caret. The
            // block starts at the field's cell and is extended down linenum-1 cells. It is then
            // extended right linerow times, or, when linerow is 0 and lineall is set, moved with
            // MovePos "105". For example, linenum 2 with linerow 0 and lineall false covers the
            // cell and the one below it.
            foreach (string l_ff in field_name)
            {
                if (l_ff == "" || axHwpCtrl.FieldExist(l_ff))
                {
                    if (l_ff != "")
                    {
                        axHwpCtrl.MoveToField(l_ff);
                    }
                    axHwpCtrl.Run("TableCellBlockExtendAbs");
                    if (linenum > 1)
                    {
                        for (int j = 0; j < linenum - 1; j++)
                        {
                            axHwpCtrl.Run("TableLowerCell");
                        }
                    }
                    if (linerow > 0)
                    {
                        for (int j = 0; j < linerow; j++)
                        {
                            axHwpCtrl.Run("TableRightCell");
                        }
                    }
                    else if (lineall)
                    {
                        axHwpCtrl.MovePos("105", "", "");
                    }

                    // The current character shape set is read, edited and written back, so
                    // attributes that are not touched keep their values. The same face is written
                    // to all seven script slots.
                    HWPCONTROLLib.DHwpParameterSet l_shape = (HWPCONTROLLib.DHwpParameterSet)axHwpCtrl.CharShape;
                    if (set_font)
                    {
                        l_shape.SetItem("FaceNameHangul", fontname);
                        l_shape.SetItem("FaceNameLatin", fontname);
                        l_shape.SetItem("FaceNameHanja", fontname);
                        l_shape.SetItem("FaceNameJapanese", fontname);
                        l_shape.SetItem("FaceNameOther", fontname);
                        l_shape.SetItem("FaceNameSymbol", fontname);
                        l_shape.SetItem("FaceNameUser", fontname);
                    }
                    if (set_size)
                    {
                        try
                        {
                            // A size that is not an integer leaves the height unchanged and raises
                            // no error.
                            l_shape.SetItem("Height", int.Parse(fontsize));
                        }
                        catch
                        {
                        }
                    }
                    axHwpCtrl.CharShape = l_shape;

                    if (set_bcolor)
                    {
                        try
                        {
                            // A colour that is not an integer, or a failure of the CellFill
                            // action, leaves the cell fill untouched.
                            int l_color = int.Parse(bbcolor);
                            HWPCONTROLLib.DHwpAction l_action = (HWPCONTROLLib.DHwpAction)axHwpCtrl.CreateAction("CellFill");
                            l_shape = (HWPCONTROLLib.DHwpParameterSet)l_action.CreateSet();
                            HWPCONTROLLib.DHwpParameterSet l_fill = (HWPCONTROLLib.DHwpParameterSet)l_shape.CreateItemSet("FillAttr", "DrawFillAttr");
                            if (l_color == 0 || l_color == 16777215)
                            {
                                // 검정/흰색은 채우기 없음
                                l_fill.SetItem("Type", 0);
                            }
                            else
                            {
                                l_fill.SetItem("Type", 1);
                                l_fill.SetItem("WinBrushFaceColor", l_color);
                                l_fill.SetItem("WinBrushHatchColor", l_color);
                                l_fill.SetItem("WinBrushFaceStyle", 6);
                            }
                            l_action.Execute(l_shape);
                        }
                        catch
                        {
                        }
                    }

                    if (set_align)
                    {
                        // Codes "1", "2" and "3" choose left, center and right. Any other value,
                        // including an empty one, runs justify.
                        string l_align = "ParagraphShapeAlignJustify";
                        if (aligionj == "1")
                        {
                            l_align = "ParagraphShapeAlignLeft";
                        }
                        else if (aligionj == "2")
                        {
                            l_align = "ParagraphShapeAlignCenter";
                        }
                        else if (aligionj == "3")
                        {
                            l_align = "ParagraphShapeAlignRight";
                        }
                        axHwpCtrl.Run(l_align);
                    }
                }
            }
        }

        /// <summary>
        /// Reapplies stored paragraph and character shapes to the table rows holding "0_0", "##2",
        /// "##1" and "##0". Entry i of each edit_pp_mundan list is paired with entry i of the
        /// matching edit_pp_chair list.
        /// </summary>
        private void set_pre_table_yangsi(AxHWPCONTROLLib.AxHwpCtrl axHwpCtrl)
        {
			if (edit_preyangsic == false)
			{
				return;
			}
			if (edit_pp_mundan.Count > 0)
			{
				if (axHwpCtrl.MoveToField("0_0"))
				{
					// get_table_col_num moves the caret, so the field is re-entered before the
					// cells are styled.
					int co_col_num = get_table_col_num("", axHwpCtrl);
					axHwpCtrl.MoveToField("0_0");
					try
					{
						// When there are more stored shapes than columns, middle entries are
						// removed until the counts match. For example, 5 shapes over 3 columns
						// removes index 2 twice. The removal changes the stored field lists
						// themselves, so later calls see the trimmed lists.
						if (co_col_num < edit_pp_mundan.Count)
						{
							int dif = edit_pp_mundan.Count - co_col_num;
							for (int i = 0; i < dif; i++)
							{
								int cc = edit_pp_mundan.Count / 2;
								edit_pp_mundan.RemoveAt(cc);
								edit_pp_chair.RemoveAt(cc);
							}
						}
					}
					catch { }
					// One column per step: select the cell, assign both shapes, then move right.
					// The loop stops early when fewer shapes than columns are stored.
					for (int i = 0; i < co_col_num; i++)
					{
						{
							if (edit_pp_mundan.Count > i)
							{
                                axHwpCtrl.Run("TableCellBlockExtendAbs");
                                axHwpCtrl.ParaShape = edit_pp_mundan[i];
								axHwpCtrl.CharShape = edit_pp_chair[i];
								axHwpCtrl.MovePos();
							}
							else
							{
								break;
							}
						}
                        
                        axHwpCtrl.Run("TableRightCell");
					}
                    // The "0_0" lists are applied a second time to the row below "0_0".
                    axHwpCtrl.MoveToField("0_0");
                    axHwpCtrl.Run("TableLowerCell");
                    for (int i = 0; i < co_col_num; i++)
                    {
                        {
                            if (edit_pp_mundan.Count > i)
                            {
                                axHwpCtrl.Run("TableCellBlockExtendAbs");
                                axHwpCtrl.ParaShape = edit_pp_mundan[i];
                                axHwpCtrl.CharShape = edit_pp_chair[i];
                                axHwpCtrl.MovePos();
                            }
                            else
                            {
                                break;
                            }
                        }

                        axHwpCtrl.Run("TableRightCell");
                    }
                }
			}
			if (edit_pp_mundan2.Count > 0)
			{
				if (axHwpCtrl.MoveToField("##2"))
				{
					int co_col_num = get_table_col_num("", axHwpCtrl);
					axHwpCtrl.MoveToField("##2");
					try
					{
						if (co_col_num < edit_pp_mundan2.Count)
						{
							int dif = edit_pp_mundan2.Count - co_col_num;
							for (int i = 0; i < dif; i++)
							{
								int cc = edit_pp_mundan2.Count / 2;
								edit_pp_mundan2.RemoveAt(cc);
								edit_pp_chair2.RemoveAt(cc);
							}
						}
					}
					catch { }
					for (int i = 0; i < co_col_num; i++)
					{
						{
							if (edit_pp_mundan2.Count > i)
							{
                                axHwpCtrl.Run("TableCellBlockExtendAbs");
                                axHwpCtrl.ParaShape = edit_pp_mundan2[i];
								axHwpCtrl.CharShape = edit_pp_chair2[i];
                                axHwpCtrl.MovePos();
							}
							else
							{
								break;
							}
						}
                        axHwpCtrl.Run("TableRightCell");
					}
				}
			}
			// The "##1" and "##0" lists are applied without trimming, so extra entries are simply
			// unused.
			if (edit_pp_mundan1.Count > 0)
			{
				if (axHwpCtrl.MoveToField("##1"))
				{
					int co_col_num = get_table_col_num("", axHwpCtrl);
					axHwpCtrl.MoveToField("##1");
					for (int i = 0; i < co_col_num; i++)
					{
						{
							if (edit_pp_mundan1.Count > i)
							{
                                axHwpCtrl.Run("TableCellBlockExtendAbs");
                                axHwpCtrl.ParaShape = edit_pp_mundan1[i];
								axHwpCtrl.CharShape = edit_pp_chair1[i];
                                axHwpCtrl.MovePos();
							}
							else
							{
								break;
							}
						}
                        axHwpCtrl.Run("TableRightCell");
					}
				}
			}
			else
			{
				// With no stored shapes for this row, the table row containing "##1" is deleted.
				if (axHwpCtrl.MoveToField("##1"))
				{
					axHwpCtrl.Run("TableDeleteRow");
				}
			}
			if (edit_pp_mundan0.Count > 0)
			{
				if (axHwpCtrl.MoveToField("##0"))
				{
					int co_col_num = get_table_col_num("", axHwpCtrl);
					axHwpCtrl.MoveToField("##0");
					for (int i = 0; i < co_col_num; i++)
					{
						{
							if (edit_pp_mundan0.Count > i)
							{
                                axHwpCtrl.Run("TableCellBlockExtendAbs");
                                axHwpCtrl.ParaShape = edit_pp_mundan0[i];
								axHwpCtrl.CharShape = edit_pp_chair0[i];
                                axHwpCtrl.MovePos();
							}
							else
							{
								break;
							}
						}
                        axHwpCtrl.Run("TableRightCell");
					}
				}
			}
			else
			{
				if (axHwpCtrl.MoveToField("##0"))
				{
					axHwpCtrl.Run("TableDeleteRow");
				}
			}
		}

        /// <summary>
        /// Counts cells from the named field, or from the caret when the name is empty, by moving
        /// right until GetTableCellAddr(0) reports 0. The result is at least 1, and the count is
        /// capped after 500 moves. The caret is left wherever the last move put it.
        /// </summary>
        private int get_table_col_num(string leftfname, AxHWPCONTROLLib.AxHwpCtrl axHwpCtrl)
        {
            int nn = 1;
			if (leftfname != "")
			{
				axHwpCtrl.MoveToField(leftfname);
			}
            for (int i = 0; i < 500; i++)
            {
                axHwpCtrl.Run("TableRightCell");
                if (axHwpCtrl.GetTableCellAddr(0) == 0)
                {
                    break;
                }
                nn += 1;
            }
            return nn;
        }

		/// <summary>
		/// Adds one to each comma-separated integer, so "0,2" becomes "1,3". An empty string
		/// returns empty, and a piece that is not a number makes int.Parse throw.
		/// </summary>
		private string fix_chasi_p1(string cc)
		{
			if (cc == "")
			{
				return "";
			}
			string kk = "";
			foreach (string jj in cc.Split(','))
			{
				int ff = int.Parse(jj) + 1;
				kk += ff.ToString() + ",";
			}
			return kk.TrimEnd(',');
		}

		/// <summary>
		/// Subtracts one from each comma-separated integer, so "3,5" becomes "2,4".
		/// </summary>
		private string fix_chasi_m1(string cc)
		{
			if (cc == "")
			{
				return "";
			}
			string kk = "";
			foreach (string jj in cc.Split(','))
			{
				int ff = int.Parse(jj) - 1;
				kk += ff.ToString() + ",";
			}
			return kk.TrimEnd(',');
		}

		/// <summary>
		/// Splits on sp first and shifts each comma group. For example, "1,2;4" with ';' becomes
		/// "0,1;3", and empty groups stay empty.
		/// </summary>
		private string fix_chasi_m1(string cc, char sp)
		{

			string kk = "";
			foreach (string jj in cc.Split(sp))
			{
				kk += fix_chasi_m1(jj) + sp;
			}
			return kk.TrimEnd(sp);
		}

		/// <summary>
		/// Decrements a single number, so "7" becomes "6". Text that does not parse as an integer
		/// is returned unchanged.
		/// </summary>
		private string fix_m1(string nn)
		{
			if (nn == "")
			{
				return "";
			}
			try
			{
				int ff = int.Parse(nn) - 1;
				return ff.ToString();
			}
			catch
			{
				return nn;
			}
		}

		/// <summary>
		/// Increments a single number, so "7" becomes "8". Text that does not parse as an integer
		/// is returned unchanged.
		/// </summary>
		private string fix_p1(string nn)
		{
			if (nn == "")
			{
				return "";
			}
			try
			{
				int ff = int.Parse(nn) + 1;
				return ff.ToString();
			}
			catch
			{
				return nn;
			}
		}

		/// <summary>
		/// button2 is created with Visible set to false in InitializeComponent.
		/// </summary>
		private void button2_Click(object sender, EventArgs e)
		{
            p_sjjindo_allsubj_g_make2("1");
		}

        /// <summary>
        /// button1 is also created hidden.
        /// </summary>
        private void button1_Click_1(object sender, EventArgs e)
        {
            p_suh_plan_short("1","1","");
        }

		/// <summary>
		/// 사용 중인 모든 리소스를 정리합니다.
		/// </summary>
		/// <param name="disposing">관리되는 리소스를 삭제해야 하면 true이고, 그렇지 않으면 false입니다.</param>
		protected override void Dispose(bool disposing)
		{
			// The components container is disposed only on the explicit dispose path; base
			// disposal runs in both cases.
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Windows Form 디자이너에서 생성한 코드
		/// <summary>
		/// 디자이너 지원에 필요한 메서드입니다.
		/// 이 메서드의 내용을 코드 편집기로 수정하지 마십시오.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
			this.progressBar1 = new System.Windows.Forms.ProgressBar();
			this.button_save = new System.Windows.Forms.Button();
			this.splitContainer1 = new System.Windows.Forms.SplitContainer();
			this.textBox1 = new System.Windows.Forms.TextBox();
			this.button_pdf = new System.Windows.Forms.Button();
			this.button2 = new System.Windows.Forms.Button();
			this.button1 = new System.Windows.Forms.Button();
			this.panel_progress2 = new System.Windows.Forms.Panel();
			this.progressBar2 = new System.Windows.Forms.ProgressBar();
			this.panel_progress = new System.Windows.Forms.Panel();
			this.axHwpCtrl1 = new AxHWPCONTROLLib.AxHwpCtrl();
			this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
			this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
			((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
			this.splitContainer1.Panel1.SuspendLayout();
			this.splitContainer1.Panel2.SuspendLayout();
			this.splitContainer1.SuspendLayout();
			this.panel_progress2.SuspendLayout();
			this.panel_progress.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.axHwpCtrl1)).BeginInit();
			this.SuspendLayout();
			// 
			// progressBar1
			// 
			this.progressBar1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.progressBar1.Location = new System.Drawing.Point(12, 23);
			this.progressBar1.Margin = new System.Windows.Forms.Padding(0);
			this.progressBar1.Name = "progressBar1";
			this.progressBar1.Size = new System.Drawing.Size(587, 13);
			this.progressBar1.TabIndex = 4;
			// 
			// button_save
			// 
			this.button_save.BackColor = System.Drawing.Color.Crimson;
			this.button_save.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.button_save.ForeColor = System.Drawing.Color.White;
			this.button_save.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.button_save.Location = new System.Drawing.Point(2, 2);
			this.button_save.Margin = new System.Windows.Forms.Padding(0);
			this.button_save.Name = "button_save";
			this.button_save.Size = new System.Drawing.Size(134, 22);
			this.button_save.TabIndex = 5;
			this.button_save.Text = "다른이름으로 저장";
			this.button_save.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.button_save.UseVisualStyleBackColor = false;
			this.button_save.Click += new System.EventHandler(this.button_save_Click);
			// 
			// splitContainer1
			// 
			this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
			this.splitContainer1.IsSplitterFixed = true;
			this.splitContainer1.Location = new System.Drawing.Point(0, 0);
			this.splitContainer1.Margin = new System.Windows.Forms.Padding(0);
			this.splitContainer1.Name = "splitContainer1";
			this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
			// 
			// splitContainer1.Panel1
			// 
			this.splitContainer1.Panel1.Controls.Add(this.textBox1);
			this.splitContainer1.Panel1.Controls.Add(this.button_pdf);
			this.splitContainer1.Panel1.Controls.Add(this.button2);
			this.splitContainer1.Panel1.Controls.Add(this.button1);
			this.splitContainer1.Panel1.Controls.Add(this.button_save);
			this.splitContainer1.Panel1MinSize = 10;
			// 
			// splitContainer1.Panel2
			// 
			this.splitContainer1.Panel2.Controls.Add(this.panel_progress2);
			this.splitContainer1.Panel2.Controls.Add(this.panel_progress);
			this.splitContainer1.Panel2.Controls.Add(this.axHwpCtrl1);
			this.splitContainer1.Size = new System.Drawing.Size(900, 509);
			this.splitContainer1.SplitterDistance = 25;
			this.splitContainer1.SplitterWidth = 1;
			this.splitContainer1.TabIndex = 7;
			// 
			// textBox1
			// 
			this.textBox1.Font = new System.Drawing.Font("굴림", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
			this.textBox1.Location = new System.Drawing.Point(755, 2);
			this.textBox1.Margin = new System.Windows.Forms.Padding(0);
			this.textBox1.Name = "textBox1";
			this.textBox1.Size = new System.Drawing.Size(48, 20);
			this.textBox1.TabIndex = 9;
			this.textBox1.Text = "3";
			this.textBox1.Visible = false;
			// 
			// button_pdf
			// 
			this.button_pdf.BackColor = System.Drawing.Color.WhiteSmoke;
			this.button_pdf.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.button_pdf.ForeColor = System.Drawing.Color.Brown;
			this.button_pdf.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.button_pdf.Location = new System.Drawing.Point(141, 2);
			this.button_pdf.Margin = new System.Windows.Forms.Padding(0);
			this.button_pdf.Name = "button_pdf";
			this.button_pdf.Size = new System.Drawing.Size(85, 22);
			this.button_pdf.TabIndex = 8;
			this.button_pdf.Text = "PDF 저장";
			this.button_pdf.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.button_pdf.UseVisualStyleBackColor = false;
			this.button_pdf.Visible = false;
			this.button_pdf.Click += new System.EventHandler(this.button_pdf_Click);
			// 
			// button2
			// 
			this.button2.Font = new System.Drawing.Font("굴림", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
			this.button2.Location = new System.Drawing.Point(603, 4);
			this.button2.Margin = new System.Windows.Forms.Padding(0);
			this.button2.Name = "button2";
			this.button2.Size = new System.Drawing.Size(70, 18);
			this.button2.TabIndex = 7;
			this.button2.Text = "열기";
			this.button2.UseVisualStyleBackColor = true;
			this.button2.Visible = false;
			this.button2.Click += new System.EventHandler(this.button2_Click);
			// 
			// button1
			// 
			this.button1.Font = new System.Drawing.Font("굴림", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
			this.button1.Location = new System.Drawing.Point(681, 4);
			this.button1.Margin = new System.Windows.Forms.Padding(0);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(70, 18);
			this.button1.TabIndex = 6;
			this.button1.Text = "연습용";
			this.button1.UseVisualStyleBackColor = true;
			this.button1.Visible = false;
			this.button1.Click += new System.EventHandler(this.button1_Click_1);
			// 
			// panel_progress2
			// 
			this.panel_progress2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.panel_progress2.BackColor = System.Drawing.Color.SkyBlue;
			this.panel_progress2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panel_progress2.Controls.Add(this.progressBar2);
			this.panel_progress2.Location = new System.Drawing.Point(140, 109);
			this.panel_progress2.Name = "panel_progress2";
			this.panel_progress2.Size = new System.Drawing.Size(611, 46);
			this.panel_progress2.TabIndex = 2;
			this.panel_progress2.Visible = false;
			// 
			// progressBar2
			// 
			this.progressBar2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.progressBar2.Location = new System.Drawing.Point(12, 23);
			this.progressBar2.Margin = new System.Windows.Forms.Padding(0);
			this.progressBar2.Name = "progressBar2";
			this.progressBar2.Size = new System.Drawing.Size(587, 13);
			this.progressBar2.TabIndex = 4;
			// 
			// panel_progress
			// 
			this.panel_progress.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.panel_progress.BackColor = System.Drawing.Color.SkyBlue;
			this.panel_progress.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panel_progress.Controls.Add(this.progressBar1);
			this.panel_progress.Location = new System.Drawing.Point(140, 157);
			this.panel_progress.Name = "panel_progress";
			this.panel_progress.Size = new System.Drawing.Size(611, 46);
			this.panel_progress.TabIndex = 1;
			this.panel_progress.Visible = false;
			// 
			// axHwpCtrl1
			// 
			this.axHwpCtrl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.axHwpCtrl1.Enabled = true;
			this.axHwpCtrl1.Location = new System.Drawing.Point(0, 0);
			this.axHwpCtrl1.Margin = new System.Windows.Forms.Padding(0);
			this.axHwpCtrl1.Name = "axHwpCtrl1";
			this.axHwpCtrl1.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("axHwpCtrl1.OcxState")));
			this.axHwpCtrl1.Size = new System.Drawing.Size(900, 483);
			this.axHwpCtrl1.TabIndex = 0;
			// 
			// folderBrowserDialog1
			// 
			this.folderBrowserDialog1.Description = "완성된 파일을 저장할 폴더를 선택하세요.";
			// 
			// Form1
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(900, 509);
			this.Controls.Add(this.splitContainer1);
			this.Name = "Form1";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "한글 파일 변환";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form1_FormClosing);
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Form1_FormClosed);
			this.Load += new System.EventHandler(this.Form1_Load);
			this.Shown += new System.EventHandler(this.Form1_Shown);
			this.splitContainer1.Panel1.ResumeLayout(false);
			this.splitContainer1.Panel1.PerformLayout();
			this.splitContainer1.Panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
			this.splitContainer1.ResumeLayout(false);
			this.panel_progress2.ResumeLayout(false);
			this.panel_progress.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.axHwpCtrl1)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

        /// <summary>
        /// Opens the gsisup.mdb database, resolved against the working directory, for the duration
        /// of the four-argument call and closes it afterwards.
        /// </summary>
        public void p_sp(string syear, string joung, string savefilename)
        {

            OleDbConnection l_con = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=gsisup.mdb");

            l_con.Open();

            p_sp(syear, joung, savefilename, l_con);

            l_con.Close();
        }
    }
}
