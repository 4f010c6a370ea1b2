using AxHWPCONTROLLib;
using HWPCONTROLLib;
using dravalio.schoolmaster.inicls;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
namespace dravalio.schoolmaster.simple_hy
{

	public sealed partial class Form1 : Form
	{
		/// <summary>
		/// Fills a table whose fields are named "column_row". dbarr[0] is the header of も-separated
		/// column names, and each later entry is one data row in the same format. Returns false
		/// only when dbarr is null or empty.
		/// </summary>
		private bool makedb3m_p_sisucheck3(List<string> dbarr, string hwpfile, string open_file, List<string> st_old, List<string> st_new, bool adjust_height, int downnum, string hap_colume, string thickline, string adjcolnumidx, string savefilename, List<string> insertfile_inbookmark, List<string> dellbookmark, bool past_clipboard, bool delet_pasted, string adjust_paperblank, bool adjust_tablewidth, string jgiho, string bookmarkfiledir, List<string> st_old2, List<string> st_new2, int maxpage, AxHwpCtrl axHwpCtrl, List<string> mmddhuha, int hakgi, string yname, Graphics g)
		{
			bool result;
			if (dbarr == null || dbarr.Count == 0)
			{
				result = false;
			}
			else
			{
				// Number of data rows, with the header excluded. Five entries give four rows.
				int count = dbarr.Count - 1;
				if (st_old != null && st_old.Count > 0)
				{
					DHwpAction dHwpAction = (DHwpAction)axHwpCtrl.CreateAction("AllReplace");
					DHwpParameterSet hpset = (DHwpParameterSet)dHwpAction.CreateSet();
					for (int i = 0; i < st_old.Count; i++)
					{
						hpset.SetItem("FindString", st_old[i]);
						hpset.SetItem("ReplaceString", st_new[i]);
						hpset.SetItem("Direction", 2);
						hpset.SetItem("IgnoreMessage", 1);
						dHwpAction.Execute(hpset);
					}
				}
				List<string> list = new List<string>();
				string[] array = axHwpCtrl.GetFieldList().Split(new char[]
				{
					'\u0002'
				});
				for (int j = 0; j < array.Length; j++)
				{
					string text = array[j];
					if (text.Length > 3 && text.Substring(0, 2) == "#$")
					{
						string[] array2 = text.Split(new char[]
						{
							'&'
						});
						for (int k = 0; k < array2.Length; k++)
						{
							string item = array2[k];
							if (item.Length >= 3) list.Add(item);
						}
					}
				}
				this.send_event_progress(1);
				this.dell_titelcell(axHwpCtrl);
				if (past_clipboard && Clipboard.GetText() != "")
				{
					this.paste_clipboard_top("", axHwpCtrl);
				}
				// Counts the table's columns by stepping right from field 0_0 until the cell
				// address wraps back to column 0. The count is capped at 500 steps.
				int num2 = 1;
				axHwpCtrl.MoveToField("0_0");
				for (int l = 0; l < 500; l++)
				{
					axHwpCtrl.Run("TableRightCell");
					if (axHwpCtrl.GetTableCellAddr(0) == 0)
					{
						break;
					}
					num2++;
				}
				if (insertfile_inbookmark != null && insertfile_inbookmark.Count > 0 && insertfile_inbookmark[0] != "-1")
				{
					if (insertfile_inbookmark[0] == "")
					{
						this.insert_file_to_bookmark(bookmarkfiledir, axHwpCtrl);
					}
					else
					{
						foreach (string current in insertfile_inbookmark)
						{
							string[] array3 = current.Split(new char[]
							{
								'レ'
							});
							if (array3.Length > 1)
							{
								this.insert_file_to_bookmark(array3[0], array3[1], bookmarkfiledir, axHwpCtrl);
							}
						}
					}
				}
				if (dellbookmark != null && dellbookmark.Count > 0)
				{
					foreach (string current2 in dellbookmark)
					{
						if (current2 != "")
						{
							this.delete_bookmark(current2, true, axHwpCtrl);
						}
					}
				}
				this.send_event_progress(1);
				List<int> list2 = new List<int>();
				string text2 = "";
				List<string> list3 = new List<string>();
				List<string> list4 = new List<string>(dbarr[0].Split(new char[]
				{
					'も'
				}));
				foreach (string current3 in list)
				{
					// A "#$4" setting lists the template's columns in order, separated by '^'.
					// Without it, template columns map one-to-one onto the header columns.
					if (current3.Substring(0, 3) == "#$4")
					{
						text2 = current3.Substring(3);
						break;
					}
				}
				if (text2 == "")
				{
					list3 = list4;
					for (int m = 0; m < list4.Count; m++)
					{
						list2.Add(m);
					}
				}
				else
				{
					list3 = new List<string>(text2.Split(new char[]
					{
						'^'
					}));
					for (int n = 0; n < list3.Count; n++)
					{
						string item2 = list3[n];
						// A template column missing from the header maps to -1, and its cells
						// receive no value.
						int item3 = list4.IndexOf(item2);
						list2.Add(item3);
					}
				}
				this.send_event_progress(1);
				int count2 = list2.Count;
				axHwpCtrl.MoveToField("0_0");
				// Column 0 gets one field per data row. Row 1 reuses the template's second row and
				// later rows are appended, so the field names run 0_0, 0_1, 0_2 and so on.
				for (int num3 = 1; num3 < count; num3++)
				{
					string text3 = "0_" + num3;
					if (num3 == 1)
					{
						axHwpCtrl.Run("TableLowerCell");
					}
					else
					{
						axHwpCtrl.Run("TableAppendRow");
					}
					axHwpCtrl.SetCurFieldName(text3);
				}
				this.send_event_progress(1);
				int num4 = ColorTranslator.ToWin32(Color.Gainsboro);
				int num5 = ColorTranslator.ToWin32(Color.Azure);
				axHwpCtrl.MoveToField("0_0");
				for (int num6 = 0; num6 < count; num6++)
				{
					string text4 = "0_" + num6;
					string[] array4 = dbarr[num6 + 1].Split(new char[]
					{
						'も'
					});
					axHwpCtrl.MoveToField(text4);
					// For the first two rows, an empty value clears the template text with
					// DeleteLine instead of writing into the cell.
					int num7 = list2[0];
					if (num7 != -1)
					{
						if (num6 < 2 && array4[list2[0]] == "")
						{
							axHwpCtrl.MoveToField(text4);
							axHwpCtrl.Run("DeleteLine");
						}
						else
						{
							axHwpCtrl.PutFieldText(text4, array4[list2[0]]);
						}
					}
					// mmddhuha holds comma-separated day codes for each row. Columns 2 to 7 read
					// codes 0 to 5, so column 4 uses array5[2], and every entry needs at least six
					// items.
					string[] array5 = mmddhuha[num6].Split(new char[]
					{
						','
					});
					for (int num8 = 1; num8 < num2; num8++)
					{
						text4 = num8 + "_" + num6;
						axHwpCtrl.Run("TableRightCell");
						axHwpCtrl.SetCurFieldName(text4);
						if (num8 < count2)
						{
							num7 = list2[num8];
							if (num7 != -1)
							{
								if (num6 < 2 && array4[num7] == "")
								{
									axHwpCtrl.MoveToField(text4);
									axHwpCtrl.Run("DeleteLine");
								}
								else
								{
									axHwpCtrl.PutFieldText(text4, array4[num7]);
								}
							}
							else if (num6 < 2)
							{
								axHwpCtrl.MoveToField(text4);
								axHwpCtrl.Run("DeleteLine");
							}
						}
						else if (num6 < 2)
						{
							axHwpCtrl.MoveToField(text4);
							axHwpCtrl.Run("DeleteLine");
						}
						if (num8 >= 2 && num8 <= 7)
						{
							int num9 = num8 - 2;
							string text5 = array5[num9];
							if (text5 == "7")
							{
								this.set_fieldsell_font(text4, "", 490740, true, false, false, axHwpCtrl);
								this.set_field_backcolor(text4, num4, axHwpCtrl);
							}
							else if (text5 == "3" || text5 == "28" || text5 == "27" || text5 == "26")
							{
								this.set_fieldsell_bold(text4, axHwpCtrl);
								this.set_field_backcolor(text4, num4, axHwpCtrl);
							}
							else if (text5 == "8" || text5 == "9" || text5 == "10" || text5 == "11" || text5 == "12" || text5 == "13" || text5 == "30")
							{
								this.set_field_backcolor(text4, num4, axHwpCtrl);
							}
							else if (text5 == "0" || text5 == "50" || text5 == "31" || text5 == "23")
							{
								this.set_fieldsell_font(text4, "", 599804, true, false, false, axHwpCtrl);
								this.set_field_backcolor(text4, num4, axHwpCtrl);
							}
							else if (text5 == "4")
							{
								this.set_fieldsell_font(text4, "궁서", 16524809, true, true, true, axHwpCtrl);
							}
							else if (text5 == "6")
							{
								this.set_fieldsell_font(text4, "궁서", 16524809, true, true, true, axHwpCtrl);
								this.set_field_backcolor(text4, num5, axHwpCtrl);
							}
							else if (text5 == "11")
							{
								this.set_fieldsell_font(text4, "궁서", 636966, true, true, false, axHwpCtrl);
							}
						}
					}
				}
				this.send_event_progress(1);
				// With only the header (Count 1), the first row's text is cleared and the spare
				// template row is deleted. With one data row (Count 2), only the spare second row
				// is deleted.
				if (dbarr.Count == 1)
				{
					axHwpCtrl.MoveToField("0_0");
					axHwpCtrl.Run("DeleteLine");
					for (int num10 = 1; num10 < num2; num10++)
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
				// Resizing the block down and then up again settles the row heights before later
				// measurements.
				axHwpCtrl.MoveToField("0_0");
				axHwpCtrl.Run("TableCellBlock");
				axHwpCtrl.Run("TableCellBlockExtend");
				axHwpCtrl.Run("TableCellBlockExtend");
				axHwpCtrl.Run("TableResizeDown");
				axHwpCtrl.Run("TableResizeUp");
				axHwpCtrl.MoveToField("0_0");
				// An empty hap_colume means the merge columns are read from the template's "#$6"
				// setting. The value "-1" turns merging off.
				string text6 = hap_colume;
				if (text6 == "" && hap_colume != "-1")
				{
					string text7 = "";
					foreach (string current4 in list)
					{
						if (current4.Substring(0, 3) == "#$6")
						{
							text7 = current4.Substring(3);
							break;
						}
					}
					text6 = text7;
				}
				List<string> list5 = new List<string>();
				if (text6 != "" && hap_colume != "-1")
				{
					string[] array6 = text6.Split(new char[]
					{
						'^'
					});
					for (int num11 = 0; num11 < array6.Length; num11++)
					{
						string item4 = array6[num11];
						// Merge columns are stored as positions in list3, which is the template
						// column order.
						int num12 = list3.IndexOf(item4);
						if (num12 != -1)
						{
							list5.Add(num12.ToString());
						}
					}
					List<string> list6 = new List<string>();
					string text8 = "";
					foreach (string current5 in list5)
					{
						int num13 = 0;
						string item5 = "";
						string item6 = "";
						// Run-length scan over one column. Consecutive equal texts yield
						// "startField レ text レ length" when the length is above 1. Rows A,A,B,B,B
						// in column c give "c_0レAレ2" and "c_2レBレ3".
						for (int num14 = 0; num14 < count; num14++)
						{
							text8 = current5 + "_" + num14;
							string item7 = axHwpCtrl.GetFieldText(text8).ToString();
							if (num14 == 0)
							{
								item5 = item7;
								num13 = 1;
								item6 = text8;
							}
							else
							{
								if (item5 == item7)
								{
									num13++;
								}
								else
								{
									if (num13 > 1)
									{
										list6.Add(string.Concat(new string[]
										{
											item6,
											"レ",
											item5,
											"レ",
											num13.ToString()
										}));
									}
									item5 = item7;
									num13 = 1;
									item6 = text8;
								}
							}
						}
						if (num13 > 1)
						{
							list6.Add(string.Concat(new string[]
							{
								item6,
								"レ",
								item5,
								"レ",
								num13.ToString()
							}));
						}
					}
					for (int num15 = 0; num15 < list6.Count; num15++)
					{
						string[] array7 = list6[num15].Split(new char[]
						{
							'レ'
						});
						axHwpCtrl.MoveToField(array7[0]);
						axHwpCtrl.Run("TableCellBlockExtendAbs");
						int num16 = int.Parse(array7[2]) - 1;
						for (int num17 = 0; num17 < num16; num17++)
						{
							axHwpCtrl.Run("TableLowerCell");
						}
						// After the merge, the first field of the run is set to the shared value.
						axHwpCtrl.Run("TableMergeCell");
						axHwpCtrl.PutFieldText(array7[0], array7[1]);
					}
				}
				this.send_event_progress(1);
				// The thick line comes from the thickline argument, or from the template's "#$7"
				// setting when the argument is empty. The format is a column name, then an
				// optional '^' and border width, with 4 as the default. Every row field of that
				// column except the last existing one gets a thicker bottom border.
				string text9 = thickline;
				if (thickline == "" && thickline != "-1")
				{
					string text10 = "";
					foreach (string current6 in list)
					{
						if (current6.Substring(0, 3) == "#$7")
						{
							text10 = current6.Substring(3);
							break;
						}
					}
					text9 = text10;
				}
				if (text9 != "" && thickline != "-1")
				{
					string[] array8 = text9.Split(new char[]
					{
						'^'
					});
					string text11 = "";
					int num18 = list3.IndexOf(array8[0]);
					if (num18 != -1)
					{
						text11 = num18.ToString();
					}
					if (text11 != "")
					{
						int num19 = 4;
						if (array8.Length >= 2)
						{
							num19 = int.Parse(array8[1]);
						}
						string text12 = "";
						for (int num20 = count - 1; num20 >= 0; num20--)
						{
							string fieldName = text11 + "_" + num20;
							if (axHwpCtrl.FieldExist(fieldName))
							{
								text12 = fieldName;
								break;
							}
						}
						for (int num21 = 0; num21 < count - 1; num21++)
						{
							string text13 = text11 + "_" + num21;
							if (axHwpCtrl.FieldExist(text13) && text13 != text12)
							{
								axHwpCtrl.MoveToField(text13);
								axHwpCtrl.Run("TableCellBlockRow");
								DHwpAction dHwpAction2 = (DHwpAction)axHwpCtrl.CreateAction("CellBorder");
								DHwpParameterSet hpset2 = (DHwpParameterSet)dHwpAction2.CreateSet();
								dHwpAction2.GetDefault(hpset2);
								hpset2.SetItem("BorderWidthBottom", num19);
								dHwpAction2.Execute(hpset2);
							}
						}
					}
				}
				this.send_event_progress(1);
				// A "#$8" setting has a five-character code: 811 is sum across, 812 sum down, 821
				// average across and 822 average down. The rest of the setting lists target field
				// names separated by '^', and each cell is cleared before its formula is inserted.
				foreach (string current7 in list)
				{
					if (current7.Length > 5 && current7.Substring(0, 3) == "#$8")
					{
						string text14 = current7.Substring(0, 5);
						string[] array9 = current7.Substring(5).Split(new char[]
						{
							'^'
						});
						for (int num22 = 0; num22 < array9.Length; num22++)
						{
							string fieldName2 = array9[num22];
							axHwpCtrl.MoveToField(fieldName2);
							axHwpCtrl.Run("DeleteLine");
							if (text14 == "#$811")
							{
								axHwpCtrl.Run("TableFormulaSumHor");
							}
							else if (text14 == "#$812")
							{
								axHwpCtrl.Run("TableFormulaSumVer");
							}
							else if (text14 == "#$821")
							{
								axHwpCtrl.Run("TableFormulaAvgHor");
							}
							else if (text14 == "#$822")
							{
								axHwpCtrl.Run("TableFormulaAvgVer");
							}
						}
					}
				}
				this.send_event_progress(1);
				// This second replace pass runs after filling, so it also reaches text written
				// into the table.
				if (st_old2 != null && st_old2.Count > 0)
				{
					DHwpAction dHwpAction3 = (DHwpAction)axHwpCtrl.CreateAction("AllReplace");
					DHwpParameterSet hpset3 = (DHwpParameterSet)dHwpAction3.CreateSet();
					for (int num23 = 0; num23 < st_old2.Count; num23++)
					{
						hpset3.SetItem("FindString", st_old2[num23]);
						hpset3.SetItem("ReplaceString", st_new2[num23]);
						hpset3.SetItem("Direction", 2);
						hpset3.SetItem("IgnoreMessage", 1);
						dHwpAction3.Execute(hpset3);
					}
				}
				int num24 = 0;
				// The column to stretch is adjcolnumidx, then the template's "#$5" setting, then
				// the first column that is not merged.
				if (adjust_height)
				{
					string text15 = adjcolnumidx;
					if (text15 == "")
					{
						string text16 = "";
						foreach (string current8 in list)
						{
							if (current8.Substring(0, 3) == "#$5")
							{
								text16 = current8.Substring(3);
								break;
							}
						}
						text15 = text16;
						if (text15 == "")
						{
							for (int num25 = 0; num25 < num2; num25++)
							{
								if (!list5.Contains(num25.ToString()))
								{
									text15 = num25.ToString();
									break;
								}
							}
						}
					}
					if (text15 != "")
					{
						int num26 = axHwpCtrl.PageCount;
						bool resizeDone = false;
						// When the document fits within maxpage (0 means no limit), each row cell
						// of the column is grown once per round, for up to downnum rounds. As soon
						// as the page count changes, cells are shrunk back in reverse order until
						// the original page count returns, and growing stops.
						if (num26 <= maxpage || maxpage == 0)
						{
							List<string> list7 = new List<string>();
							for (int num27 = 0; num27 < downnum; num27++)
							{
								for (int num28 = 0; num28 < count; num28++)
								{
									string text17 = text15 + "_" + num28;
									list7.Add(text17);
									axHwpCtrl.MoveToField(text17);
									axHwpCtrl.Run("TableCellBlockExtendAbs");
									axHwpCtrl.Run("TableResizeDown");
									if (axHwpCtrl.PageCount != num26)
									{
										int num29 = 0;
										for (int num30 = list7.Count - 1; num30 >= 0; num30--)
										{
											axHwpCtrl.MoveToField(list7[num30]);
											axHwpCtrl.Run("TableCellBlockExtendAbs");
											axHwpCtrl.Run("TableResizeUp");
											if (axHwpCtrl.PageCount == num26)
											{
												num29++;
												if (num29 >= 0)
												{
													resizeDone = true;
													break;
												}
											}
										}
										if (resizeDone)
										{
											break;
										}
									}
								}
								if (resizeDone)
								{
									break;
								}
								if (yname != "" && edit_filename == "" && g != null)
								{
									try
									{
										yname += ".";
										this.panel_progress.Refresh();
										g.DrawString(yname, this.Font, Brushes.Black, 5f, 8f);
									}
									catch
									{
									}
								}
								num24++;
								this.send_event_progress(1);
							}
						}
						else
						{
							// When the document is longer than maxpage, rows are shrunk instead
							// until the page count equals maxpage.
							for (int num31 = 0; num31 < downnum; num31++)
							{
								for (int num32 = 0; num32 < count; num32++)
								{
									string text17 = text15 + "_" + num32;
									axHwpCtrl.MoveToField(text17);
									axHwpCtrl.Run("TableCellBlockExtendAbs");
									axHwpCtrl.Run("TableResizeUp");
									if (axHwpCtrl.PageCount == maxpage)
									{
										resizeDone = true;
										break;
									}
								}
								if (resizeDone)
								{
									break;
								}
								if (yname != "" && edit_filename == "" && g != null)
								{
									try
									{
										yname += ".";
										this.panel_progress.Refresh();
										g.DrawString(yname, this.Font, Brushes.Black, 5f, 8f);
									}
									catch
									{
									}
								}
								num24++;
								this.send_event_progress(1);
							}
						}
					}
				}
				// g is disposed here, so the caller must not draw with it after this call.
				if (g != null)
				{
					g.Dispose();
				}
				this.send_event_progress(1);
				axHwpCtrl.MovePos();
				if (delet_pasted)
				{
					this.dell_table_top("", axHwpCtrl);
				}
				// Removes the names from rows beyond the first in column 0, so only 0_0 keeps its
				// name in the saved document.
				for (int num33 = 1; num33 < count; num33++)
				{
					axHwpCtrl.RenameField("0_" + num33, "");
				}
				if (jgiho != "")
				{
					axHwpCtrl.MoveToField("0_0");
					axHwpCtrl.SetCurFieldName(jgiho);
					this.set_bookmark(jgiho, axHwpCtrl);
				}
				if (savefilename != "")
				{
					// savefilename may be "pathレformat", which passes the format to SaveAs. After
					// saving, the document is cleared.
					string[] array10 = savefilename.Split(new char[]
					{
						'レ'
					});
					if (array10.Length == 1)
					{
						axHwpCtrl.SaveAs(savefilename);
					}
					else
					{
						axHwpCtrl.SaveAs(array10[0], array10[1], "setcurdir:false");
					}
					axHwpCtrl.Clear(1);
				}
				this.send_event_progress(1);
				result = true;
			}
			return result;
		}

		/// <summary>
		/// Returns mm unchanged when it has no comma, otherwise the item at index hdx. Returns ""
		/// when the index is out of range or mm cannot be split.
		/// </summary>
		private string fix_mmilsu(string mm, int hdx)
		{
			try
			{
				string[] array = mm.Split(new char[]
				{
					','
				});
				if (array.Length == 1)
				{
					return mm;
				}
				return array[hdx];
			}
			catch
			{
			}
			return "";
		}

		/// <summary>
		/// Joins two texts with \r and skips whichever one is empty.
		/// </summary>
		private string hap_bigo2(string a, string b)
		{
			string result;
			if (a == "")
			{
				result = b;
			}
			else
			{
				if (b == "")
				{
					result = a;
				}
				else
				{
					result = a + "\r" + b;
				}
			}
			return result;
		}

		/// <summary>
		/// Merges the lines of both texts and sorts them by a weekday key. The sort is by string,
		/// so lines with the same weekday are ordered by their own text. The key is removed again
		/// before the lines are joined with \r.
		/// </summary>
		private string hap_bigo(string a, string b)
		{
			string result;
			if (a == "")
			{
				result = b;
			}
			else
			{
				if (b == "")
				{
					result = a;
				}
				else
				{
					List<string> list = new List<string>();
					string[] array = a.Replace("\r\n", "レ").Split(new char[]
					{
						'レ'
					});
					string[] array2 = b.Replace("\r\n", "レ").Split(new char[]
					{
						'レ'
					});
					string[] array3 = array;
					for (int i = 0; i < array3.Length; i++)
					{
						string nn = array3[i];
						list.Add(this.fix_yuil_number(nn));
					}
					string[] array4 = array2;
					for (int j = 0; j < array4.Length; j++)
					{
						string nn2 = array4[j];
						list.Add(this.fix_yuil_number(nn2));
					}
					list.Sort();
					string text = "";
					foreach (string current in list)
					{
						text = text + current.Split(new char[]
						{
							'レ'
						})[1] + "\r";
					}
					result = text.TrimEnd(new char[]
					{
						'\r'
					});
				}
			}
			return result;
		}

		/// <summary>
		/// Builds the key from the first character after the first '('. 일 maps to 0 and 토 to 6. A
		/// missing or unknown character gives "0". "3/2(화)" becomes "2レ3/2(화)".
		/// </summary>
		private string fix_yuil_number(string nn)
		{
			string text = "일";
			string[] array = nn.Split(new char[]
			{
				'('
			});
			if (array.Length >= 2 && array[1] != "")
			{
				text = array[1][0].ToString();
			}
			string text2 = "0";
			if (text == "일")
			{
				text2 = "0";
			}
			else if (text == "월")
			{
				text2 = "1";
			}
			else if (text == "화")
			{
				text2 = "2";
			}
			else if (text == "수")
			{
				text2 = "3";
			}
			else if (text == "목")
			{
				text2 = "4";
			}
			else if (text == "금")
			{
				text2 = "5";
			}
			else if (text == "토")
			{
				text2 = "6";
			}
			return text2 + "レ" + nn;
		}

		/// <summary>
		/// Flags come from character positions in the "bangex" value: position 1 sets
		/// show_hangsasubj, position 2 showbanh, and position 3 monthh. view_banhak stays false.
		/// "bangno" also sets start_2hak.
		/// </summary>
		public void p_sisucheck_all_hak(string syear, string joung, string savefilename)
		{
			bool showbanh = false;
			bool show_hangsasubj = false;
			bool showyear = false;
			bool view_banhak = false;
			bool except_banghakweek = false;
			bool start_2hak = false;
			string ini = IniControl.getIni(".\\printhml.ini", "printform", "bangex");
			if (ini != null && ini.Length > 1 && ini[1].ToString() == "1")
			{
				show_hangsasubj = true;
			}
			if (ini != null && ini.Length > 2 && ini[2].ToString() == "1")
			{
				showbanh = true;
			}
			if (ini != null && ini.Length > 3 && ini[3].ToString() == "1")
			{
				this.monthh = true;
			}
			if (this.pjj_arg_year == "0")
			{
				showyear = true;
			}
			if (IniControl.getIni(".\\sett.ini", "set", "st2week") == "1")
			{
				start_2hak = true;
			}
			if (IniControl.getIni(".\\sett.ini", "set", "bangno") == "1")
			{
				except_banghakweek = true;
				start_2hak = true;
			}
			this.p_sisucheck_all_hak(syear, joung, showbanh, show_hangsasubj, showyear, view_banhak, except_banghakweek, start_2hak, savefilename);
		}

		/// <summary>
		/// Builds the term 1 and term 2 reports as files "1" and "2" in a working folder and then
		/// merges them. An empty folder name stops the method, and an empty joung becomes "3".
		/// </summary>
		public void p_sisucheck_all_hak(string syear, string joung, bool showbanh, bool show_hangsasubj, bool showyear, bool view_banhak, bool except_banghakweek, bool start_2hak1, string savefilename)
		{
			string text = this.make_hap_dir();
			if (!(text == ""))
			{
				if (joung == "")
				{
					joung = "3";
				}
				this.p_sisucheck(syear, 1, joung, showbanh, show_hangsasubj, showyear, view_banhak, except_banghakweek, start_2hak1, text + "\\1");
				this.p_sisucheck(syear, 2, joung, showbanh, show_hangsasubj, showyear, view_banhak, except_banghakweek, start_2hak1, text + "\\2");
				if (syear == "0")
				{
					this.Text = (this.savefilenameonly_more = "연간수업일수및시수책정표[" + joung + "]");
				}
				else
				{
					this.Text = (this.savefilenameonly_more = "연간수업일수및시수책정표-" + syear + "학년");
				}
				this.hapchigi_hfile(text, savefilename, "", true, false, true);
			}
		}

		/// <summary>
		/// Builds the event report. syear "0" means the whole school, which adds six grade columns
		/// to each row.
		/// </summary>
		public void p_hangsa1(string syear, string savefilename)
		{
			Cursor.Current = Cursors.WaitCursor;
			Graphics graphics = null;
			string text;
			string text2;
			string text3;
			this.get_yid_dbfile_name_by_pjj(syear, "", true, graphics, out text, out text2, out text3);
			if (text == "")
			{
				text = "$ggg";
			}
			if (text2 == "")
			{
				text2 = "hangsa1";
				if (syear == "0")
				{
					text2 = "hangsa1a";
				}
			}
			if (text3 == "")
			{
				if (syear == "0")
				{
					text3 = (this.savefilenameonly = "행사현황 - 전학년");
				}
				else
				{
					text3 = (this.savefilenameonly = string.Concat(new string[]
					{
						"행사현황 - ",
						syear,
						"학년"
					}));
				}
				if (this.edit_filename == "" && graphics == null)
				{
					this.progressBar1.Value = 0;
					this.panel_progress.Visible = true;
					text3 = string.Concat(new string[]
					{
						"《 ",
						text3,
						" 》양식을 작성하고 있습니다."
					});
					graphics = this.panel_progress.CreateGraphics();
					graphics.DrawString(text3, this.Font, Brushes.Black, 5f, 8f);
				}
				else
				{
					this.panel_progress.Visible = false;
					text3 = "";
				}
			}
			// The template is copied from hdb2 when it is missing in hdb.
			string text4 = "hdb/" + text2;
			if (!File.Exists(text4))
			{
				File.Copy("hdb2/" + text2, text4, true);
			}
			if (IniControl.getIni(".\\printhml.ini", "printform", "monh1") == "1")
			{
				this.apply_month_hangsa();
			}
			dravalio.schoolmaster.g_siilsu_get.Form1 form = new dravalio.schoolmaster.g_siilsu_get.Form1(1);
			List<string>[] hangsa1_info = form.get_hangsa1_info(syear);
			List<string> list = new List<string>();
			if (syear == "0")
			{
				list.Add("행사명も날짜も요일も학기1も학기2も1も2も3も4も5も6も시간も과목も비고");
				for (int i = 0; i < hangsa1_info[0].Count; i++)
				{
					string text5 = string.Concat(new string[]
					{
						hangsa1_info[0][i],
						"も",
						hangsa1_info[1][i],
						"も",
						hangsa1_info[2][i],
						"も"
					});
					// Semester code "2" puts the mark in the second semester column, and any other
					// code puts it in the first.
					string text6 = "○もも";
					if (hangsa1_info[3][i] == "2")
					{
						text6 = "も○も";
					}
					string yearoo = this.get_yearoo(hangsa1_info[4][i]);
					string text7 = string.Concat(new string[]
					{
						hangsa1_info[5][i],
						"も",
						hangsa1_info[6][i],
						"も",
						hangsa1_info[7][i]
					});
					list.Add(string.Concat(new string[]
					{
						text5,
						text6,
						yearoo,
						text7
					}));
				}
			}
			else
			{
				list.Add("행사명も날짜も요일も학기1も학기2も시간も과목も비고");
				for (int j = 0; j < hangsa1_info[0].Count; j++)
				{
					string text5 = string.Concat(new string[]
					{
						hangsa1_info[0][j],
						"も",
						hangsa1_info[1][j],
						"も",
						hangsa1_info[2][j],
						"も"
					});
					string text6 = "○もも";
					if (hangsa1_info[3][j] == "2")
					{
						text6 = "も○も";
					}
					string text7 = string.Concat(new string[]
					{
						hangsa1_info[5][j],
						"も",
						hangsa1_info[6][j],
						"も",
						hangsa1_info[7][j]
					});
					list.Add(text5 + text6 + text7);
				}
			}
			string text8 = form.get_banh_nae2(syear);
			string text9 = "";
			foreach (string nae in hangsa1_info[8])
			{
				if (nae != "")
				{
					text9 = text9 + nae + "\r";
				}
			}
			if (text8 != "")
			{
				// Events whose dates differ by class are appended under their own heading after a
				// blank line.
				text9 = text9 + "\r《 반별로 날짜가 다른 행사 》\r" + text8.Replace("\r\n", "\r");
			}
			else
			{
				text9 = text9.TrimEnd(new char[]
				{
					'\n'
				}).TrimEnd(new char[]
				{
					'\r'
				});
			}
			List<string> list2 = new List<string>();
			List<string> list3 = new List<string>();
			list2.Add("▣합계");
			list3.Add(text9);
			if (syear != "0")
			{
				list2.Add("○학년");
				list3.Add(syear + "학년");
			}
			else
			{
				list2.Add("○학년");
				list3.Add("");
			}
			List<string> list4 = new List<string>();
			List<string> list5 = new List<string>();
			// The default of 7 is the number of height-adjust rounds, and it is also counted in
			// the progress maximum.
			int num = 7;
			if (this.edit_adjmaxnum != -1)
			{
				num = this.edit_adjmaxnum;
			}
			bool adjust_height = true;
			if (this.edit_filename != "")
			{
				adjust_height = this.edit_adjheight;
			}
			int count = list.Count - 1;
			this.progressBar1.Maximum = 10 + count + num;
			int num2 = this.progressBar1.Maximum - this.progressBar1.Value;
			// Integer division: num2 never exceeds the maximum, so the result is 1 only when Value
			// is 0, and 0 otherwise. A maximum of 20 with Value 0 gives 1.
			this.proplusvalue = num2 / this.progressBar1.Maximum;
			if (this.edit_filename != "")
			{
				this.FormSendEvent_max(this.progressBar1.Maximum);
			}
			this.make_line_set_field_load_db3m(list, text2, "", list2, list3, adjust_height, num, "행사명", "", "1", "", null, null, this.edit_past_clipboard, this.edit_dell_clipboard, "", false, text, "", list4, list5, 0, this.axHwpCtrl1, text3, graphics, null);
			form.Dispose();
			if (graphics != null)
			{
				graphics.Dispose();
			}
			if (savefilename != "")
			{
				this.axHwpCtrl1.SaveAs(savefilename);
			}
			this.progressBar1.Value = this.progressBar1.Maximum;
			this.panel_progress.Visible = false;
			Cursor.Current = Cursors.Default;
		}
	}
}
