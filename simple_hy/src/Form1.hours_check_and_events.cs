/*
 * Builds and formats tables in an HWP document through the ActiveX control, and prepares the row
 * data that feeds them. makedb3m_p_sisucheck3 takes a list of 'も'-separated rows whose first entry
 * is the header. It reads template settings stored in field names that start with "#$", grows the
 * template table to one row per data row and names each cell "column_row". It then fills and
 * styles the cells, merges runs of equal text, draws row borders, inserts formulas, fits row
 * heights to a page count and saves. p_hangsa1 assembles event rows for a table loader,
 * p_sisucheck_all_hak renders both terms into a working folder and combines them, and the small
 * helpers pick comma-list items and join remark texts in weekday order.
 */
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
		/// Returns false without touching the document when dbarr is null or empty, and true once
		/// all steps have run. st_new must be at least as long as st_old, st_new2 at least as long
		/// as st_old2, and mmddhuha must hold one entry per data row, because each list is indexed
		/// by the other's position. The Graphics passed in is disposed near the end, so the caller
		/// must not draw with it afterwards.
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
				// dbarr[0] is the header, so count is the number of data rows; three entries give
				// count 2 and table rows 0_0 and 0_1.
				int count = dbarr.Count - 1;
				if (st_old != null && st_old.Count > 0)
				{
					// One AllReplace action and parameter set are reused; each pass overwrites
					// FindString and ReplaceString and replaces every match before the table is
					// built, so this list also reaches text in the template cells.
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
				// Template options live in field names such as "#$4a^b&#$6c": each name that
				// begins with "#$" and is longer than three characters is split on '&', and every
				// piece of three or more characters is kept, so a setting's first three characters
				// identify it and the rest is its value.
				List<string> settings = new List<string>();
				string[] field_list = axHwpCtrl.GetFieldList().Split(new char[]
				{
					'\u0002'
				});
				for (int j = 0; j < field_list.Length; j++)
				{
					string field = field_list[j];
					if (field.Length > 3 && field.Substring(0, 2) == "#$")
					{
						string[] parts = field.Split(new char[]
						{
							'&'
						});
						for (int k = 0; k < parts.Length; k++)
						{
							string part = parts[k];
							if (part.Length >= 3) settings.Add(part);
						}
					}
				}
				this.send_event_progress(1);
				this.dell_titelcell(axHwpCtrl);
				if (past_clipboard && Clipboard.GetText() != "")
				{
					this.paste_clipboard_top("", axHwpCtrl);
				}
				// Counts the template's columns by stepping right from cell 0_0 until
				// GetTableCellAddr(0) returns 0, with a cap of 500 steps; a four-column row yields
				// col_count 4.
				int col_count = 1;
				axHwpCtrl.MoveToField("0_0");
				for (int l = 0; l < 500; l++)
				{
					axHwpCtrl.Run("TableRightCell");
					if (axHwpCtrl.GetTableCellAddr(0) == 0)
					{
						break;
					}
					col_count++;
				}
				// A first entry of "-1" turns bookmark insertion off, and an empty first entry
				// passes only bookmarkfiledir to the two-argument overload. Otherwise each entry
				// is "bookmarkレfile", and entries without that separator are skipped.
				if (insertfile_inbookmark != null && insertfile_inbookmark.Count > 0 && insertfile_inbookmark[0] != "-1")
				{
					if (insertfile_inbookmark[0] == "")
					{
						this.insert_file_to_bookmark(bookmarkfiledir, axHwpCtrl);
					}
					else
					{
						foreach (string entry in insertfile_inbookmark)
						{
							string[] entry_parts = entry.Split(new char[]
							{
								'レ'
							});
							if (entry_parts.Length > 1)
							{
								this.insert_file_to_bookmark(entry_parts[0], entry_parts[1], bookmarkfiledir, axHwpCtrl);
							}
						}
					}
				}
				if (dellbookmark != null && dellbookmark.Count > 0)
				{
					foreach (string bookmark in dellbookmark)
					{
						if (bookmark != "")
						{
							this.delete_bookmark(bookmark, true, axHwpCtrl);
						}
					}
				}
				this.send_event_progress(1);
				// col_map[i] gives, for template column i, the index of the matching header column
				// in every data row, or -1 when the header lacks that name. Without a "#$4"
				// setting the template order is the header order and the map is the identity; with
				// "#$4b^a" and header "aもb" the map is [1, 0].
				List<int> col_map = new List<int>();
				string col_order = "";
				List<string> template_cols = new List<string>();
				List<string> header_cols = new List<string>(dbarr[0].Split(new char[]
				{
					'も'
				}));
				foreach (string setting in settings)
				{
					if (setting.Substring(0, 3) == "#$4")
					{
						col_order = setting.Substring(3);
						break;
					}
				}
				if (col_order == "")
				{
					template_cols = header_cols;
					for (int m = 0; m < header_cols.Count; m++)
					{
						col_map.Add(m);
					}
				}
				else
				{
					template_cols = new List<string>(col_order.Split(new char[]
					{
						'^'
					}));
					for (int n = 0; n < template_cols.Count; n++)
					{
						string col_name = template_cols[n];
						int header_idx = header_cols.IndexOf(col_name);
						col_map.Add(header_idx);
					}
				}
				this.send_event_progress(1);
				int mapped_count = col_map.Count;
				// The second row is reached with TableLowerCell and each later row is appended,
				// and the first cell of every row is named "0_row" so the fill loop can find it.
				// With count 1 nothing is added, and the unused second row is removed by the
				// cleanup below.
				axHwpCtrl.MoveToField("0_0");
				for (int row = 1; row < count; row++)
				{
					string field_name = "0_" + row;
					if (row == 1)
					{
						axHwpCtrl.Run("TableLowerCell");
					}
					else
					{
						axHwpCtrl.Run("TableAppendRow");
					}
					axHwpCtrl.SetCurFieldName(field_name);
				}
				this.send_event_progress(1);
				// Win32 color values used as cell backgrounds by the day-code styling below.
				int gray = ColorTranslator.ToWin32(Color.Gainsboro);
				int azure = ColorTranslator.ToWin32(Color.Azure);
				axHwpCtrl.MoveToField("0_0");
				for (int row = 0; row < count; row++)
				{
					string field_name = "0_" + row;
					string[] values = dbarr[row + 1].Split(new char[]
					{
						'も'
					});
					// Data row row+1 of dbarr goes to table row row. In the first two rows an
					// empty value deletes the existing line in the cell instead of writing text.
					axHwpCtrl.MoveToField(field_name);
					int src_col = col_map[0];
					if (src_col != -1)
					{
						if (row < 2 && values[col_map[0]] == "")
						{
							axHwpCtrl.MoveToField(field_name);
							axHwpCtrl.Run("DeleteLine");
						}
						else
						{
							axHwpCtrl.PutFieldText(field_name, values[col_map[0]]);
						}
					}
					// mmddhuha holds comma-separated day codes for each row. Columns 2 to 7 read
					// codes 0 to 5, so column 4 uses day_codes[2], and every entry needs at least six
					// items.
					string[] day_codes = mmddhuha[row].Split(new char[]
					{
						','
					});
					// Steps right through the rest of the row and names each cell "col_row" as it
					// goes, so the names exist even for columns that get no data. A column is
					// filled only when it lies within col_map and maps to a header column;
					// otherwise its text is deleted in the first two rows.
					for (int col = 1; col < col_count; col++)
					{
						field_name = col + "_" + row;
						axHwpCtrl.Run("TableRightCell");
						axHwpCtrl.SetCurFieldName(field_name);
						if (col < mapped_count)
						{
							src_col = col_map[col];
							if (src_col != -1)
							{
								if (row < 2 && values[src_col] == "")
								{
									axHwpCtrl.MoveToField(field_name);
									axHwpCtrl.Run("DeleteLine");
								}
								else
								{
									axHwpCtrl.PutFieldText(field_name, values[src_col]);
								}
							}
							else if (row < 2)
							{
								axHwpCtrl.MoveToField(field_name);
								axHwpCtrl.Run("DeleteLine");
							}
						}
						else if (row < 2)
						{
							axHwpCtrl.MoveToField(field_name);
							axHwpCtrl.Run("DeleteLine");
						}
						// Columns 2 to 7 are styled by the row's day code: depending on the code
						// the cell gets a gray or azure background, a bold face, or
						// set_fieldsell_font with the listed color value and flags. Codes not
						// listed leave the cell unchanged.
						if (col >= 2 && col <= 7)
						{
							string day_code = day_codes[col - 2];
							if (day_code == "7")
							{
								this.set_fieldsell_font(field_name, "", 490740, true, false, false, axHwpCtrl);
								this.set_field_backcolor(field_name, gray, axHwpCtrl);
							}
							else if (day_code == "3" || day_code == "28" || day_code == "27" || day_code == "26")
							{
								this.set_fieldsell_bold(field_name, axHwpCtrl);
								this.set_field_backcolor(field_name, gray, axHwpCtrl);
							}
							else if (day_code == "8" || day_code == "9" || day_code == "10" || day_code == "11" || day_code == "12" || day_code == "13" || day_code == "30")
							{
								this.set_field_backcolor(field_name, gray, axHwpCtrl);
							}
							else if (day_code == "0" || day_code == "50" || day_code == "31" || day_code == "23")
							{
								this.set_fieldsell_font(field_name, "", 599804, true, false, false, axHwpCtrl);
								this.set_field_backcolor(field_name, gray, axHwpCtrl);
							}
							else if (day_code == "4")
							{
								this.set_fieldsell_font(field_name, "궁서", 16524809, true, true, true, axHwpCtrl);
							}
							else if (day_code == "6")
							{
								this.set_fieldsell_font(field_name, "궁서", 16524809, true, true, true, axHwpCtrl);
								this.set_field_backcolor(field_name, azure, axHwpCtrl);
							}
							else if (day_code == "11")
							{
								this.set_fieldsell_font(field_name, "궁서", 636966, true, true, false, axHwpCtrl);
							}
						}
					}
				}
				this.send_event_progress(1);
				// With no data rows the cells of row 0 are cleared one by one and the second row
				// is deleted; with one data row only the second row is deleted. With two or more
				// data rows both of the first rows hold data.
				if (dbarr.Count == 1)
				{
					axHwpCtrl.MoveToField("0_0");
					axHwpCtrl.Run("DeleteLine");
					for (int col = 1; col < col_count; col++)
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
				// Starts a cell block at 0_0, extends it twice, then resizes down and back up, so
				// the two resizes act in opposite directions on the extended block.
				axHwpCtrl.MoveToField("0_0");
				axHwpCtrl.Run("TableCellBlock");
				axHwpCtrl.Run("TableCellBlockExtend");
				axHwpCtrl.Run("TableCellBlockExtend");
				axHwpCtrl.Run("TableResizeDown");
				axHwpCtrl.Run("TableResizeUp");
				axHwpCtrl.MoveToField("0_0");
				// Merge columns come from hap_colume, or from the "#$6" setting when hap_colume is
				// empty; "-1" turns merging off. The value is a '^'-separated list of template
				// column names, and names not in template_cols are dropped.
				string merge_setting = hap_colume;
				if (merge_setting == "" && hap_colume != "-1")
				{
					string found = "";
					foreach (string setting in settings)
					{
						if (setting.Substring(0, 3) == "#$6")
						{
							found = setting.Substring(3);
							break;
						}
					}
					merge_setting = found;
				}
				List<string> merge_cols = new List<string>();
				if (merge_setting != "" && hap_colume != "-1")
				{
					string[] merge_names = merge_setting.Split(new char[]
					{
						'^'
					});
					for (int name_idx = 0; name_idx < merge_names.Length; name_idx++)
					{
						string merge_name = merge_names[name_idx];
						// Merge columns are stored as positions in template_cols, which is the template
						// column order.
						int merge_idx = template_cols.IndexOf(merge_name);
						if (merge_idx != -1)
						{
							merge_cols.Add(merge_idx.ToString());
						}
					}
					List<string> runs = new List<string>();
					string field_name = "";
					// Scans each merge column top to bottom and records every run of two or more
					// equal consecutive texts as "start_fieldレtextレlength". Texts A, A, B, B, B in
					// column 0 give "0_0レAレ2" and "0_2レBレ3"; the check after the loop keeps a run
					// that reaches the last row.
					foreach (string merge_col in merge_cols)
					{
						int run_length = 0;
						string run_text = "";
						string run_start = "";
						for (int row = 0; row < count; row++)
						{
							field_name = merge_col + "_" + row;
							string cell_text = axHwpCtrl.GetFieldText(field_name).ToString();
							if (row == 0)
							{
								run_text = cell_text;
								run_length = 1;
								run_start = field_name;
							}
							else
							{
								if (run_text == cell_text)
								{
									run_length++;
								}
								else
								{
									if (run_length > 1)
									{
										runs.Add(string.Concat(new string[]
										{
											run_start,
											"レ",
											run_text,
											"レ",
											run_length.ToString()
										}));
									}
									run_text = cell_text;
									run_length = 1;
									run_start = field_name;
								}
							}
						}
						if (run_length > 1)
						{
							runs.Add(string.Concat(new string[]
							{
								run_start,
								"レ",
								run_text,
								"レ",
								run_length.ToString()
							}));
						}
					}
					// Each run is merged by anchoring a block at its first cell and moving down
					// length - 1 cells, then its text is written back through the start field
					// name. All runs are collected before the first merge, so every text compared
					// was read from the unmerged table.
					for (int r = 0; r < runs.Count; r++)
					{
						string[] run = runs[r].Split(new char[]
						{
							'レ'
						});
						axHwpCtrl.MoveToField(run[0]);
						axHwpCtrl.Run("TableCellBlockExtendAbs");
						int extra_rows = int.Parse(run[2]) - 1;
						for (int step = 0; step < extra_rows; step++)
						{
							axHwpCtrl.Run("TableLowerCell");
						}
						axHwpCtrl.Run("TableMergeCell");
						axHwpCtrl.PutFieldText(run[0], run[1]);
					}
				}
				this.send_event_progress(1);
				// Border settings come from thickline, or from "#$7" when thickline is empty, and
				// "-1" turns them off. The value is "column name^width" with width 4 when omitted,
				// so "b^6" draws width 6 under rows of template column b.
				string thick_setting = thickline;
				if (thickline == "" && thickline != "-1")
				{
					string found = "";
					foreach (string setting in settings)
					{
						if (setting.Substring(0, 3) == "#$7")
						{
							found = setting.Substring(3);
							break;
						}
					}
					thick_setting = found;
				}
				if (thick_setting != "" && thickline != "-1")
				{
					string[] thick_parts = thick_setting.Split(new char[]
					{
						'^'
					});
					string thick_col = "";
					int thick_idx = template_cols.IndexOf(thick_parts[0]);
					if (thick_idx != -1)
					{
						thick_col = thick_idx.ToString();
					}
					if (thick_col != "")
					{
						int border_width = 4;
						if (thick_parts.Length >= 2)
						{
							border_width = int.Parse(thick_parts[1]);
						}
						string last_field = "";
						// Finds the lowest row whose cell in that column still has a field name;
						// no border is drawn under that row.
						for (int row = count - 1; row >= 0; row--)
						{
							string fieldName = thick_col + "_" + row;
							if (axHwpCtrl.FieldExist(fieldName))
							{
								last_field = fieldName;
								break;
							}
						}
						// For every other row whose field exists, the whole table row is selected
						// and CellBorder runs with GetDefault's values plus the chosen
						// BorderWidthBottom.
						for (int row = 0; row < count - 1; row++)
						{
							string field_name = thick_col + "_" + row;
							if (axHwpCtrl.FieldExist(field_name) && field_name != last_field)
							{
								axHwpCtrl.MoveToField(field_name);
								axHwpCtrl.Run("TableCellBlockRow");
								DHwpAction dHwpAction2 = (DHwpAction)axHwpCtrl.CreateAction("CellBorder");
								DHwpParameterSet hpset2 = (DHwpParameterSet)dHwpAction2.CreateSet();
								dHwpAction2.GetDefault(hpset2);
								hpset2.SetItem("BorderWidthBottom", border_width);
								dHwpAction2.Execute(hpset2);
							}
						}
					}
				}
				this.send_event_progress(1);
				// A "#$8" setting is "#$8" plus two digits, then '^'-separated field names:
				// "#$811" sums across, "#$812" sums down, "#$821" and "#$822" average across and
				// down. Each target cell is cleared first, and with other digits it is only
				// cleared; "#$812a^b" puts a vertical sum into fields a and b.
				foreach (string setting in settings)
				{
					if (setting.Length > 5 && setting.Substring(0, 3) == "#$8")
					{
						string formula_code = setting.Substring(0, 5);
						string[] targets = setting.Substring(5).Split(new char[]
						{
							'^'
						});
						for (int t = 0; t < targets.Length; t++)
						{
							string fieldName2 = targets[t];
							axHwpCtrl.MoveToField(fieldName2);
							axHwpCtrl.Run("DeleteLine");
							if (formula_code == "#$811")
							{
								axHwpCtrl.Run("TableFormulaSumHor");
							}
							else if (formula_code == "#$812")
							{
								axHwpCtrl.Run("TableFormulaSumVer");
							}
							else if (formula_code == "#$821")
							{
								axHwpCtrl.Run("TableFormulaAvgHor");
							}
							else if (formula_code == "#$822")
							{
								axHwpCtrl.Run("TableFormulaAvgVer");
							}
						}
					}
				}
				this.send_event_progress(1);
				// The second replacement list runs after filling, merging and formulas, so it also
				// changes text that came from dbarr.
				if (st_old2 != null && st_old2.Count > 0)
				{
					DHwpAction dHwpAction3 = (DHwpAction)axHwpCtrl.CreateAction("AllReplace");
					DHwpParameterSet hpset3 = (DHwpParameterSet)dHwpAction3.CreateSet();
					for (int i = 0; i < st_old2.Count; i++)
					{
						hpset3.SetItem("FindString", st_old2[i]);
						hpset3.SetItem("ReplaceString", st_new2[i]);
						hpset3.SetItem("Direction", 2);
						hpset3.SetItem("IgnoreMessage", 1);
						dHwpAction3.Execute(hpset3);
					}
				}
				int rounds_done = 0;
				// The stretch column comes from adjcolnumidx, then the "#$5" setting, then the
				// first column index not in merge_cols. It is used as a column index, not a name,
				// and must match the "col_row" field names.
				if (adjust_height)
				{
					string stretch_col = adjcolnumidx;
					if (stretch_col == "")
					{
						string found = "";
						foreach (string setting in settings)
						{
							if (setting.Substring(0, 3) == "#$5")
							{
								found = setting.Substring(3);
								break;
							}
						}
						stretch_col = found;
						if (stretch_col == "")
						{
							for (int col = 0; col < col_count; col++)
							{
								if (!merge_cols.Contains(col.ToString()))
								{
									stretch_col = col.ToString();
									break;
								}
							}
						}
					}
					if (stretch_col != "")
					{
						// When the document fits in maxpage pages, or maxpage is 0, each round
						// grows every row of the stretch column once, for up to downnum rounds.
						// When the page count changes, grown rows are shrunk again from the most
						// recent back until the count returns to its start value, and then all
						// rounds stop.
						int start_pages = axHwpCtrl.PageCount;
						bool resizeDone = false;
						if (start_pages <= maxpage || maxpage == 0)
						{
							List<string> grown_fields = new List<string>();
							for (int round = 0; round < downnum; round++)
							{
								for (int row = 0; row < count; row++)
								{
									string field_name = stretch_col + "_" + row;
									grown_fields.Add(field_name);
									axHwpCtrl.MoveToField(field_name);
									axHwpCtrl.Run("TableCellBlockExtendAbs");
									axHwpCtrl.Run("TableResizeDown");
									if (axHwpCtrl.PageCount != start_pages)
									{
										int restored = 0;
										for (int back = grown_fields.Count - 1; back >= 0; back--)
										{
											axHwpCtrl.MoveToField(grown_fields[back]);
											axHwpCtrl.Run("TableCellBlockExtendAbs");
											axHwpCtrl.Run("TableResizeUp");
											if (axHwpCtrl.PageCount == start_pages)
											{
												restored++;
												if (restored >= 0)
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
								// Between rounds, when a progress label and Graphics are given and
								// no edit file is set, a dot is appended to the label and it is
								// redrawn on the progress panel; drawing errors are ignored so
								// they cannot stop the resizing.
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
								rounds_done++;
								this.send_event_progress(1);
							}
						}
						else
						{
							// When the document starts with more pages than maxpage, rows are
							// shrunk instead, one cell at a time, until the page count equals
							// maxpage or downnum rounds have passed.
							for (int round = 0; round < downnum; round++)
							{
								for (int row = 0; row < count; row++)
								{
									string field_name = stretch_col + "_" + row;
									axHwpCtrl.MoveToField(field_name);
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
								rounds_done++;
								this.send_event_progress(1);
							}
						}
					}
				}
				// g is disposed here whether or not any drawing happened.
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
				// Clears the names of the first-column cells below row 0; 0_0 and the "col_row"
				// names of other columns stay. 0_0 may then be renamed to jgiho and bookmarked
				// under that name.
				for (int row = 1; row < count; row++)
				{
					axHwpCtrl.RenameField("0_" + row, "");
				}
				if (jgiho != "")
				{
					axHwpCtrl.MoveToField("0_0");
					axHwpCtrl.SetCurFieldName(jgiho);
					this.set_bookmark(jgiho, axHwpCtrl);
				}
				// savefilename is either a plain path, saved with SaveAs's defaults, or
				// "pathレformat", saved with that format and "setcurdir:false"; after saving,
				// Clear(1) is called on the control.
				if (savefilename != "")
				{
					string[] save_parts = savefilename.Split(new char[]
					{
						'レ'
					});
					if (save_parts.Length == 1)
					{
						axHwpCtrl.SaveAs(savefilename);
					}
					else
					{
						axHwpCtrl.SaveAs(save_parts[0], save_parts[1], "setcurdir:false");
					}
					axHwpCtrl.Clear(1);
				}
				this.send_event_progress(1);
				result = true;
			}
			return result;
		}

		/// <summary>
		/// Picks the hdx-th item of a comma list: "a,b,c" with hdx 1 gives "b", a string without
		/// commas is returned whole whatever hdx is, and an out-of-range hdx or a null mm ends in
		/// the catch and returns "".
		/// </summary>
		private string fix_mmilsu(string mm, int hdx)
		{
			try
			{
				string[] items = mm.Split(new char[]
				{
					','
				});
				if (items.Length == 1)
				{
					return mm;
				}
				return items[hdx];
			}
			catch
			{
			}
			return "";
		}

		/// <summary>
		/// Joins two remark texts with one "\r" and drops the separator when either side is empty:
		/// "x" and "y" give "x\ry", while "" and "y" give "y".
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
		/// Merges two remark texts line by line in weekday order. Lines are split on "\r\n", each
		/// gets a weekday key from the helper below, the list is sorted, and the keys are stripped
		/// before the lines are joined with "\r". For "수업(수)" and "행사(월)" the keys 3 and 1 put the
		/// Monday line first; lines with the same weekday fall in text order because the whole
		/// keyed string is compared.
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
					List<string> keyed = new List<string>();
					string[] a_lines = a.Replace("\r\n", "レ").Split(new char[]
					{
						'レ'
					});
					string[] b_lines = b.Replace("\r\n", "レ").Split(new char[]
					{
						'レ'
					});
					for (int i = 0; i < a_lines.Length; i++)
					{
						string nn = a_lines[i];
						keyed.Add(this.fix_yuil_number(nn));
					}
					for (int j = 0; j < b_lines.Length; j++)
					{
						string nn2 = b_lines[j];
						keyed.Add(this.fix_yuil_number(nn2));
					}
					keyed.Sort();
					string joined = "";
					foreach (string line in keyed)
					{
						joined = joined + line.Split(new char[]
						{
							'レ'
						})[1] + "\r";
					}
					result = joined.TrimEnd(new char[]
					{
						'\r'
					});
				}
			}
			return result;
		}

		/// <summary>
		/// Prefixes a line with a weekday key taken from the first character after its first '(',
		/// from Sunday (일) as 0 to Saturday (토) as 6. "3/4(화)" becomes "2レ3/4(화)". A line without
		/// '(', with nothing after it, or with an unlisted character gets key 0, like Sunday.
		/// </summary>
		private string fix_yuil_number(string nn)
		{
			string day = "일";
			string[] parts = nn.Split(new char[]
			{
				'('
			});
			if (parts.Length >= 2 && parts[1] != "")
			{
				day = parts[1][0].ToString();
			}
			string key = "0";
			if (day == "일")
			{
				key = "0";
			}
			else if (day == "월")
			{
				key = "1";
			}
			else if (day == "화")
			{
				key = "2";
			}
			else if (day == "수")
			{
				key = "3";
			}
			else if (day == "목")
			{
				key = "4";
			}
			else if (day == "금")
			{
				key = "5";
			}
			else if (day == "토")
			{
				key = "6";
			}
			return key + "レ" + nn;
		}

		/// <summary>
		/// Reads display options from the ini files and passes them to the nine-argument overload.
		/// bangex is read as a string of flag characters: position 1 turns on show_hangsasubj,
		/// position 2 showbanh, and position 3 sets this.monthh to true; position 0 is not checked.
		/// view_banhak is always false here.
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
			// bangno "1" also turns on start_2hak, so it overrides an st2week value other than
			// "1".
			if (IniControl.getIni(".\\sett.ini", "set", "bangno") == "1")
			{
				except_banghakweek = true;
				start_2hak = true;
			}
			this.p_sisucheck_all_hak(syear, joung, showbanh, show_hangsasubj, showyear, view_banhak, except_banghakweek, start_2hak, savefilename);
		}

		/// <summary>
		/// Renders term 1 and term 2 into subfolders "1" and "2" of the folder from make_hap_dir,
		/// then joins them with hapchigi_hfile into one document. Nothing happens when make_hap_dir
		/// returns "", and an empty joung becomes "3".
		/// </summary>
		public void p_sisucheck_all_hak(string syear, string joung, bool showbanh, bool show_hangsasubj, bool showyear, bool view_banhak, bool except_banghakweek, bool start_2hak1, string savefilename)
		{
			string hap_dir = this.make_hap_dir();
			if (!(hap_dir == ""))
			{
				if (joung == "")
				{
					joung = "3";
				}
				this.p_sisucheck(syear, 1, joung, showbanh, show_hangsasubj, showyear, view_banhak, except_banghakweek, start_2hak1, hap_dir + "\\1");
				this.p_sisucheck(syear, 2, joung, showbanh, show_hangsasubj, showyear, view_banhak, except_banghakweek, start_2hak1, hap_dir + "\\2");
				// syear "0" names the result after joung in brackets, otherwise after the grade;
				// the name is stored both as the window title and in savefilenameonly_more.
				if (syear == "0")
				{
					this.Text = (this.savefilenameonly_more = "연간수업일수및시수책정표[" + joung + "]");
				}
				else
				{
					this.Text = (this.savefilenameonly_more = "연간수업일수및시수책정표-" + syear + "학년");
				}
				this.hapchigi_hfile(hap_dir, savefilename, "", true, false, true);
			}
		}

		/// <summary>
		/// Builds the event table: template name, id and title come from get_yid_dbfile_name_by_pjj
		/// with defaults for empty results, event rows come from the g_siilsu_get form, and
		/// make_line_set_field_load_db3m loads them. The progress caption is drawn only when no
		/// title was returned and edit_filename is empty.
		/// </summary>
		public void p_hangsa1(string syear, string savefilename)
		{
			Cursor.Current = Cursors.WaitCursor;
			Graphics graphics = null;
			string yid;
			string dbfile;
			string title;
			this.get_yid_dbfile_name_by_pjj(syear, "", true, graphics, out yid, out dbfile, out title);
			// Defaults: yid "$ggg", and template hangsa1 for one grade or hangsa1a when syear is
			// "0".
			if (yid == "")
			{
				yid = "$ggg";
			}
			if (dbfile == "")
			{
				dbfile = "hangsa1";
				if (syear == "0")
				{
					dbfile = "hangsa1a";
				}
			}
			if (title == "")
			{
				if (syear == "0")
				{
					title = (this.savefilenameonly = "행사현황 - 전학년");
				}
				else
				{
					title = (this.savefilenameonly = string.Concat(new string[]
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
					title = string.Concat(new string[]
					{
						"《 ",
						title,
						" 》양식을 작성하고 있습니다."
					});
					graphics = this.panel_progress.CreateGraphics();
					graphics.DrawString(title, this.Font, Brushes.Black, 5f, 8f);
				}
				else
				{
					this.panel_progress.Visible = false;
					title = "";
				}
			}
			// A missing working template under hdb is first copied from hdb2; File.Copy throws
			// when the hdb2 file is missing too.
			string template_path = "hdb/" + dbfile;
			if (!File.Exists(template_path))
			{
				File.Copy("hdb2/" + dbfile, template_path, true);
			}
			if (IniControl.getIni(".\\printhml.ini", "printform", "monh1") == "1")
			{
				this.apply_month_hangsa();
			}
			dravalio.schoolmaster.g_siilsu_get.Form1 form = new dravalio.schoolmaster.g_siilsu_get.Form1(1);
			List<string>[] hangsa1_info = form.get_hangsa1_info(syear);
			List<string> dbarr = new List<string>();
			// For all grades each row has 14 'も'-separated columns matching the header: three from
			// info lists 0 to 2, two term marks, six grade cells from get_yearoo, then lists 5 to
			// 7. Term "2" gives "も○も", marking the second term column, and any other value marks
			// the first; get_yearoo's result must end with a separator so the tail starts a new
			// column.
			if (syear == "0")
			{
				dbarr.Add("행사명も날짜も요일も학기1も학기2も1も2も3も4も5も6も시간も과목も비고");
				for (int i = 0; i < hangsa1_info[0].Count; i++)
				{
					string head = string.Concat(new string[]
					{
						hangsa1_info[0][i],
						"も",
						hangsa1_info[1][i],
						"も",
						hangsa1_info[2][i],
						"も"
					});
					string term_marks = "○もも";
					if (hangsa1_info[3][i] == "2")
					{
						term_marks = "も○も";
					}
					string yearoo = this.get_yearoo(hangsa1_info[4][i]);
					string tail = string.Concat(new string[]
					{
						hangsa1_info[5][i],
						"も",
						hangsa1_info[6][i],
						"も",
						hangsa1_info[7][i]
					});
					dbarr.Add(string.Concat(new string[]
					{
						head,
						term_marks,
						yearoo,
						tail
					}));
				}
			}
			else
			{
				// For one grade the header has 8 columns: the same layout without the six grade
				// cells.
				dbarr.Add("행사명も날짜も요일も학기1も학기2も시간も과목も비고");
				for (int j = 0; j < hangsa1_info[0].Count; j++)
				{
					string head = string.Concat(new string[]
					{
						hangsa1_info[0][j],
						"も",
						hangsa1_info[1][j],
						"も",
						hangsa1_info[2][j],
						"も"
					});
					string term_marks = "○もも";
					if (hangsa1_info[3][j] == "2")
					{
						term_marks = "も○も";
					}
					string tail = string.Concat(new string[]
					{
						hangsa1_info[5][j],
						"も",
						hangsa1_info[6][j],
						"も",
						hangsa1_info[7][j]
					});
					dbarr.Add(head + term_marks + tail);
				}
			}
			// Joins the non-empty remarks from list 8 with "\r" and appends the class-specific
			// events under their own heading; without those events the trailing line breaks are
			// trimmed. The result replaces the "▣합계" marker in the template.
			string banh_nae = form.get_banh_nae2(syear);
			string sum_nae = "";
			foreach (string nae in hangsa1_info[8])
			{
				if (nae != "")
				{
					sum_nae = sum_nae + nae + "\r";
				}
			}
			if (banh_nae != "")
			{
				sum_nae = sum_nae + "\r《 반별로 날짜가 다른 행사 》\r" + banh_nae.Replace("\r\n", "\r");
			}
			else
			{
				sum_nae = sum_nae.TrimEnd(new char[]
				{
					'\n'
				}).TrimEnd(new char[]
				{
					'\r'
				});
			}
			List<string> st_old = new List<string>();
			List<string> st_new = new List<string>();
			st_old.Add("▣합계");
			st_new.Add(sum_nae);
			// "○학년" becomes the grade label, or is removed when syear is "0".
			if (syear != "0")
			{
				st_old.Add("○학년");
				st_new.Add(syear + "학년");
			}
			else
			{
				st_old.Add("○학년");
				st_new.Add("");
			}
			List<string> st_old2 = new List<string>();
			List<string> st_new2 = new List<string>();
			// downnum, the number of height-fitting rounds, is 7 unless edit_adjmaxnum overrides
			// it. Height fitting is on unless an edit file is set, and then edit_adjheight
			// decides.
			int downnum = 7;
			if (this.edit_adjmaxnum != -1)
			{
				downnum = this.edit_adjmaxnum;
			}
			bool adjust_height = true;
			if (this.edit_filename != "")
			{
				adjust_height = this.edit_adjheight;
			}
			int count = dbarr.Count - 1;
			// The progress maximum is 10 plus one per data row plus downnum; 12 events with 7
			// rounds give 29.
			this.progressBar1.Maximum = 10 + count + downnum;
			int remain = this.progressBar1.Maximum - this.progressBar1.Value;
			// Integer division: remain never exceeds the maximum, so the result is 1 only when Value
			// is 0, and 0 otherwise. A maximum of 20 with Value 0 gives 1.
			this.proplusvalue = remain / this.progressBar1.Maximum;
			if (this.edit_filename != "")
			{
				this.FormSendEvent_max(this.progressBar1.Maximum);
			}
			this.make_line_set_field_load_db3m(dbarr, dbfile, "", st_old, st_new, adjust_height, downnum, "행사명", "", "1", "", null, null, this.edit_past_clipboard, this.edit_dell_clipboard, "", false, yid, "", st_old2, st_new2, 0, this.axHwpCtrl1, title, graphics, null);
			form.Dispose();
			if (graphics != null)
			{
				graphics.Dispose();
			}
			// Saves only when a path is given; the progress bar is then set to full and the panel
			// hidden, whatever value loading left on the bar.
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
