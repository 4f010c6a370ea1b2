/*
 * Builds the text and counts behind a school timetable printout, reading week and year schedules
 * from Access databases through OleDb. get_week_dan_chasi gathers unit titles for one subject and
 * week from the subject's own table and from the 행 table. It sorts them by sgno and folds
 * consecutive rows with the same title into one line of the form "title(period range/total)".
 * get_subj_week_sisu and get_hakgi_sisu_all_subj count year_table rows whose ailsu is 1, 4 or 5,
 * split into semesters at the first ano of semester 2. The yeartime_per_week overloads turn each
 * week of a semester into も-separated grid cells, padded with ▒ for weekdays outside the data, and
 * append Saturday lessons to that week's remarks. Flags in printhml.ini switch the remark
 * suffixes, the 대주제 prefixes and the folding of activity areas into 창.
 */
using dravalio.schoolmaster.inicls;
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Windows.Forms;
using dravalio.schoolmaster.sm_main;

namespace dravalio.schoolmaster.g_siilsu_get
{
    public partial class Form1 : Form
	{
		/// <summary>
		/// Orders row keys of the form "sgnoレ…" by the integer before the first 'レ' when both sides
		/// parse and differ. Otherwise the culture-sensitive default string comparison decides. For
		/// example, "9レA" sorts before "10レB" because 9 &lt; 10, while "10レA" and "10レB" have equal
		/// numbers and are ordered by the full string.
		/// </summary>
		private static int compare_sgno_keys(string a, string b)
		{
			int na, nb;
			if (int.TryParse(a.Split('レ')[0], out na) && int.TryParse(b.Split('レ')[0], out nb) && na != nb)
			{
				return na.CompareTo(nb);
			}
			return Comparer<string>.Default.Compare(a, b);
		}

		/// <summary>
		/// Binds values to the positional ? placeholders in the order given, so that order must
		/// match the order of the ? marks in sql. OleDb ignores the "?" name itself, and a null
		/// value is bound as an empty string.
		/// </summary>
		private static OleDbCommand make_param_command(string sql, OleDbConnection conn, params string[] values)
		{
			OleDbCommand oleDbCommand = new OleDbCommand(sql, conn);
			foreach (string value in values)
			{
				oleDbCommand.Parameters.AddWithValue("?", value ?? "");
			}
			return oleDbCommand;
		}

        /// <summary>
        /// Returns one line per unit title for subject sub in week weekt, each starting with
        /// headstring and joined by "\r\n", with no trailing line break. For any sub other than 창
        /// it merges rows from the table named sub with rows from 행. For 창 it repeats that work for
        /// each activity area and tags each line with the area's first letter.
        /// </summary>
        public string get_week_dan_chasi(string sub, string weekt, string headstring, string syear, OleDbConnection Conn_sj)
		{
			// When danjujae is "1", each row's sp_t remark is appended after its title as
			// "ヲ【remark】". The grouping step later splits on ヲ, so the remark prints on a line of
			// its own below the title line.
			bool barchasi = false;
			string itemtei = IniControl.getIni(@".\printhml.ini", "set", "danjujae");
			if (itemtei == "1")
			{
				barchasi = true;
			}
			List<string> dae_sgnos = new List<string>(100);
			List<string> dae_titles = new List<string>(100);
			bool show_daejujae = false;
			// When daejujae is "1", every tongnae sgno and its big title are loaded once into two
			// parallel lists that share an index. Rows from the subject table are then matched
			// against these lists instead of querying per row.
			string itemta = IniControl.getIni(@".\printhml.ini", "set", "daejujae");
			if (itemta == "1")
			{
				show_daejujae = true;
				OleDbDataReader oleDbDataReader = new OleDbCommand("Select sgno, ano From tongnae", Conn_sj).ExecuteReader();
				while (oleDbDataReader.Read())
				{
					dae_sgnos.Add(oleDbDataReader[0].ToString());
					dae_titles.Add(get_dae_jujaea(oleDbDataReader[1].ToString(), Conn_sj));
				}
				oleDbDataReader.Close();
			}
			if (sub != "창")
			{
				string ret = "";
				List<string> rows = new List<string>();
				// The subject code is the table name, so it is concatenated into the SQL; only
				// weekt is bound as a parameter.
				string sql = "Select sdan, scs, sct, sgno, sp_t, sp_i From " + sub + " Where aweekt = ? order by sno";
				OleDbDataReader oleDbDataReader = make_param_command(sql, Conn_sj, weekt).ExecuteReader();
				string indys;
				List<string> scs_list;
				List<string> sct_list;
				while (oleDbDataReader.Read())
				{
					string sgno = oleDbDataReader[3].ToString();
					string scs = oleDbDataReader[1].ToString();
					string sct = oleDbDataReader[2].ToString();
					string dan = oleDbDataReader[0].ToString();
					if (barchasi)
					{
						string remark = oleDbDataReader[4].ToString();
						if (remark != "")
						{
							dan = dan + "ヲ【" + remark + "】";
						}
					}
					// The 《title》 prefix is added only when the row's sp_i is non-empty and its
					// sgno appears in tongnae. IndexOf takes the first matching sgno.
					if (show_daejujae && oleDbDataReader[5].ToString() != "")
					{
						int idx = dae_sgnos.IndexOf(sgno);
						if (idx != -1)
						{
							dan = "《" + dae_titles[idx] + "》" + dan;
						}
					}
					// Rows whose title ended up empty are dropped; each kept row becomes
					// "sgnoレtitleレscsレsct" for the sort and grouping below.
					if (dan != "")
					{
						rows.Add(sgno + "レ" + dan + "レ" + scs + "レ" + sct);
					}
				}
				oleDbDataReader.Close();
				// The default query has two ? marks, bound to weekt and then sub. Branches whose
				// SQL lists the subject codes inline have one ? mark and rebind only weekt.
				string[] sqlvalues = new string[] { weekt, sub };
				sql = "Select sub, sp_t, sgno, sdan, scs, sct From 행 Where aweekt = ? and subj = ? order by sgno";
				if (sub == "창")
				{
					sql = "Select sub, sp_t, sgno, sdan, scs, sct From 행 Where aweekt = ? and subj in ('자', '동', '봉', '진') order by sgno";
					sqlvalues = new string[] { weekt };
				}
				else if (sub == "통")
				{
					sql = "Select sub, sp_t, sgno, sdan, scs, sct From 행 Where aweekt = ? and subj in ('바', '슬', '즐') order by sgno";
					sqlvalues = new string[] { weekt };
				}
				else if (sub == "바")
				{
					// For 바, 슬 and 즐, an extra seventh column (sp1, sp2 or sp3) is selected; it is
					// read as index 6 in the loop below.
					sql = "Select sub, sp_t, sgno, sdan, scs, sct, sp1 From 행 Where aweekt = ? and subj = ? order by sgno";
				}
				else if (sub == "슬")
				{
					sql = "Select sub, sp_t, sgno, sdan, scs, sct, sp2 From 행 Where aweekt = ? and subj = ? order by sgno";
				}
				else if (sub == "즐")
				{
					sql = "Select sub, sp_t, sgno, sdan, scs, sct, sp3 From 행 Where aweekt = ? and subj = ? order by sgno";
				}
				OleDbCommand oleDbCommand = make_param_command(sql, Conn_sj, sqlvalues);
				oleDbDataReader = oleDbCommand.ExecuteReader();
				while (oleDbDataReader.Read())
				{
					string sgno = oleDbDataReader[2].ToString();
					string scs = oleDbDataReader[4].ToString();
					string sct = oleDbDataReader[5].ToString();
					string dan = oleDbDataReader[3].ToString();
					// For 바/슬/즐 the value of column 6 is used only when it holds a 'レ'
					// separator.
					if ((sub == "바" || sub == "슬" || sub == "즐") && oleDbDataReader[6].ToString().Split(new char[]
					{
						'レ'
					}).Length > 1)
					{
						string[] parts = oleDbDataReader[6].ToString().Split(new char[]
						{
							'レ'
						});
						// Column 6 holds two parts joined by 'レ', and the pair overrides scs/sct
						// for these subjects.
						scs = parts[0];
						sct = parts[1];
					}
					// A 행 row without its own title is shown as ◈ followed by its sub column, so
					// it is still kept rather than dropped.
					if (dan == "")
					{
						dan = "◈" + oleDbDataReader[0].ToString();
					}
					if (barchasi)
					{
						string remark = oleDbDataReader[1].ToString();
						if (remark != "")
						{
							dan = dan + "ヲ【" + remark + "】";
						}
					}
					if (show_daejujae)
					{
						// Unlike rows from the subject table, each 행 row looks up its 대주제 by sgno
						// with a separate call. An empty result leaves the title as it is.
						string daejujae_hangsa_bysgno = get_daejujae_hangsa_bysgno(oleDbDataReader[2].ToString(), Conn_sj);
						if (daejujae_hangsa_bysgno != "")
						{
							dan = "《" + daejujae_hangsa_bysgno + "》" + dan;
						}
					}
					if (dan != "")
					{
						rows.Add(sgno + "レ" + dan + "レ" + scs + "レ" + sct);
					}
				}
				oleDbDataReader.Close();
				// Sort on "sgno레sdan레scs레sct" keys; the grouping below
				// needs rows of one title to be adjacent, which holds only while sgno orders them.
				// Sgno compares as a number when both parse, so "9" sorts before "10".
				rows.Sort(compare_sgno_keys);
				// indys holds the title of the group being built, and scs_list and sct_list
				// collect the scs and sct of consecutive rows with that title. A change of title
				// flushes the finished group to ret.
				indys = "";
				scs_list = new List<string>();
				sct_list = new List<string>();
				foreach (string row in rows)
				{
					string[] fields = row.Split(new char[]
					{
						'レ'
					});
					// Worked example: rows "3レ덧셈レ1レ4", "3レ덧셈レ2レ4" and "4レ뺄셈レ3レ4" give
					// "head덧셈(1-2/4)" and then "head뺄셈(3/4)". A range uses the first and last scs
					// of the group but only the first sct.
					if (indys == "" || indys == fields[1])
					{
						indys = fields[1];
						scs_list.Add(fields[2]);
						sct_list.Add(fields[3]);
					}
					else
					{
						// Part 0 of the title is the heading. Part 1, present only when a remark
						// was appended, is written as its own line after the heading.
						string[] title_parts = indys.Split(new char[]
						{
							'ヲ'
						});
						if (scs_list.Count == 0)
						{
							ret = ret + headstring + title_parts[0] + "\r\n";
						}
						else if (scs_list.Count == 1)
						{
							ret = string.Concat(new string[]
							{
								ret,
								headstring,
								title_parts[0],
								"(",
								scs_list[0],
								"/",
								sct_list[0],
								")\r\n"
							});
						}
						else
						{
							ret = string.Concat(new string[]
							{
								ret,
								headstring,
								title_parts[0],
								"(",
								scs_list[0],
								"-",
								scs_list[scs_list.Count - 1],
								"/",
								sct_list[0],
								")\r\n"
							});
						}
						if (title_parts.Length > 1 && title_parts[1] != "")
						{
							ret = ret + title_parts[1] + "\r\n";
						}
						scs_list.Clear();
						sct_list.Clear();
						indys = fields[1];
						scs_list.Add(fields[2]);
						sct_list.Add(fields[3]);
					}
				}
				// Flushes the last group after the loop; indys is still empty only when no rows
				// were collected, and the result is then "".
				if (indys != "")
				{
					string[] title_parts = indys.Split(new char[]
					{
						'ヲ'
					});
					if (scs_list.Count == 0)
					{
						ret = ret + headstring + title_parts[0] + "\r\n";
					}
					else if (scs_list.Count == 1)
					{
						ret = string.Concat(new string[]
						{
							ret,
							headstring,
							title_parts[0],
							"(",
							scs_list[0],
							"/",
							sct_list[0],
							")\r\n"
						});
					}
					else
					{
						ret = string.Concat(new string[]
						{
							ret,
							headstring,
							title_parts[0],
							"(",
							scs_list[0],
							"-",
							scs_list[scs_list.Count - 1],
							"/",
							sct_list[0],
							")\r\n"
						});
					}
					if (title_parts.Length > 1 && title_parts[1] != "")
					{
						ret = ret + title_parts[1] + "\r\n";
					}
				}
				// Trimming every trailing '\n' and then every trailing '\r' removes the final
				// "\r\n" added after the last line.
				return ret.TrimEnd(new char[]
				{
					'\n'
				}).TrimEnd(new char[]
				{
					'\r'
				});
			}
			// On the 창 path, the areas are chosen by grade: grades 3 to 6 get four areas including
			// 봉사활동, and any other syear gets three.
			string chang_ret = "";
			string[] areas = new string[]
			{
				"자율⋅자치활동",
				"동아리활동",
				"진로활동"
			};
			if (syear == "3" || syear == "4" || syear == "5" || syear == "6")
			{
				areas = new string[]
				{
					"자율활동",
					"동아리활동",
					"봉사활동",
					"진로활동"
				};
			}
			foreach (string area in areas)
			{
				List<string> rows = new List<string>();
				// The subject table is filtered by the full area name in sgs. The 행 query below
				// binds area[0], the area's first character (자, 동, 봉 or 진), to match its
				// one-letter subj codes.
				OleDbDataReader oleDbDataReader = make_param_command("Select sdan, scs, sct, sgno, sp_t, sp_i From " + sub + " Where aweekt = ? and sgs = ? order by sno", Conn_sj, weekt, area).ExecuteReader();
				while (oleDbDataReader.Read())
				{
					string sgno = oleDbDataReader[3].ToString();
					string scs = oleDbDataReader[1].ToString();
					string sct = oleDbDataReader[2].ToString();
					string dan = oleDbDataReader[0].ToString();
					if (barchasi)
					{
						string remark = oleDbDataReader[4].ToString();
						if (remark != "")
						{
							dan = dan + "ヲ【" + remark + "】";
						}
					}
					if (show_daejujae && oleDbDataReader[5].ToString() != "")
					{
						int idx = dae_sgnos.IndexOf(sgno);
						if (idx != -1)
						{
							dan = "《" + dae_titles[idx] + "》" + dan;
						}
					}
					if (dan != "")
					{
						rows.Add(sgno + "レ" + dan + "レ" + scs + "レ" + sct);
					}
				}
				oleDbDataReader.Close();
		        OleDbCommand oleDbCommand = make_param_command("Select sub, sp_t, sgno, sdan, scs, sct From 행 Where aweekt = ? and subj = ? order by sgno", Conn_sj, weekt, area[0].ToString());
				oleDbDataReader = oleDbCommand.ExecuteReader();
				while (oleDbDataReader.Read())
				{
					string sgno = oleDbDataReader[2].ToString();
					string scs = oleDbDataReader[4].ToString();
					string sct = oleDbDataReader[5].ToString();
					string dan = oleDbDataReader[3].ToString();
					if (dan == "")
					{
						dan = "◈" + oleDbDataReader[0].ToString();
					}
					if (barchasi)
					{
						string remark = oleDbDataReader[1].ToString();
						if (remark != "")
						{
							dan = dan + "ヲ【" + remark + "】";
						}
					}
					if (show_daejujae)
					{
						string daejujae_hangsa_bysgno = get_daejujae_hangsa_bysgno(oleDbDataReader[2].ToString(), Conn_sj);
						if (daejujae_hangsa_bysgno != "")
						{
							dan = "《" + daejujae_hangsa_bysgno + "》" + dan;
						}
					}
					if (dan != "")
					{
						rows.Add(sgno + "レ" + dan + "レ" + scs + "レ" + sct);
					}
				}
				oleDbDataReader.Close();
				// Sorting and grouping happen per area, so a group never spans two areas, and the
				// output lists areas in array order.
				rows.Sort(compare_sgno_keys);
				string indys = "";
				List<string> scs_list = new List<string>();
				List<string> sct_list = new List<string>();
				foreach (string row in rows)
				{
					string[] fields = row.Split(new char[]
					{
						'レ'
					});
					if (indys == "" || indys == fields[1])
					{
						indys = fields[1];
						scs_list.Add(fields[2]);
						sct_list.Add(fields[3]);
					}
					else
					{
						string[] title_parts = indys.Split(new char[]
						{
							'ヲ'
						});
						if (scs_list.Count == 0)
						{
							// Each line is tagged with the area's first character in brackets,
							// e.g. "[동]", between headstring and the title.
							chang_ret = string.Concat(new string[]
							{
								chang_ret,
								headstring,
								"[",
								area[0].ToString(),
								"]",
								title_parts[0],
								"\r\n"
							});
						}
						else if (scs_list.Count == 1)
						{
							chang_ret = string.Concat(new string[]
							{
								chang_ret,
								headstring,
								"[",
								area[0].ToString(),
								"]",
								title_parts[0],
								"(",
								scs_list[0],
								"/",
								sct_list[0],
								")\r\n"
							});
						}
						else
						{
							chang_ret = string.Concat(new string[]
							{
								chang_ret,
								headstring,
								"[",
								area[0].ToString(),
								"]",
								title_parts[0],
								"(",
								scs_list[0],
								"-",
								scs_list[scs_list.Count - 1],
								"/",
								sct_list[0],
								")\r\n"
							});
						}
						if (title_parts.Length > 1 && title_parts[1] != "")
						{
							chang_ret = chang_ret + title_parts[1] + "\r\n";
						}
						scs_list.Clear();
						sct_list.Clear();
						indys = fields[1];
						scs_list.Add(fields[2]);
						sct_list.Add(fields[3]);
					}
				}
				if (indys != "")
				{
					string[] title_parts = indys.Split(new char[]
					{
						'ヲ'
					});
					if (scs_list.Count == 0)
					{
						chang_ret = string.Concat(new string[]
						{
							chang_ret,
							headstring,
							"[",
							area[0].ToString(),
							"]",
							title_parts[0],
							"\r\n"
						});
					}
					else if (scs_list.Count == 1)
					{
						chang_ret = string.Concat(new string[]
						{
							chang_ret,
							headstring,
							"[",
							area[0].ToString(),
							"]",
							title_parts[0],
							"(",
							scs_list[0],
							"/",
							sct_list[0],
							")\r\n"
						});
					}
					else
					{
						chang_ret = string.Concat(new string[]
						{
							chang_ret,
							headstring,
							"[",
							area[0].ToString(),
							"]",
							title_parts[0],
							"(",
							scs_list[0],
							"-",
							scs_list[scs_list.Count - 1],
							"/",
							sct_list[0],
							")\r\n"
						});
					}
					if (title_parts.Length > 1 && title_parts[1] != "")
					{
						chang_ret = chang_ret + title_parts[1] + "\r\n";
					}
				}
			}
			return chang_ret.TrimEnd(new char[]
			{
				'\n'
			}).TrimEnd(new char[]
			{
				'\r'
			});
		}

		/// <summary>
		/// Returns big_title from the last tong row read for the given ano, or "" when none
		/// matches. ano is concatenated into the SQL unquoted.
		/// </summary>
		private string get_dae_jujaea(string ano, OleDbConnection Connsj)
		{
			string text = "";
			OleDbDataReader oleDbDataReader = new OleDbCommand("Select big_title From tong where ano = " + ano, Connsj).ExecuteReader();
			while (oleDbDataReader.Read())
			{
				text = oleDbDataReader[0].ToString();
			}
			oleDbDataReader.Close();
			return text;
		}

		/// <summary>
		/// Returns {week count, cumulative count} of year_table rows for subject sub with ailsu 1,
		/// 4 or 5, limited to one semester. hakgi "2" keeps ano &gt;= st2y, and any other value
		/// keeps ano &lt; st2y. sisunae returns the same numbers as text.
		/// </summary>
		public int[] get_subj_week_sisu(string sub, string weekt, string st2y, string hakgi, string syear, out string[] sisunae, OleDbConnection Conny)
		{
			sisunae = new string[]
			{
				"",
				""
			};
			int week_sisu = 0;
			int total_sisu = 0;
			if (sub != "창")
			{
				// st2y is concatenated unquoted into the SQL.
				string sql = "Select count(ano) From year_table Where aweekt = ? and asubj = ? and ailsu in ('1', '4', '5') and ano < " + st2y;
				if (hakgi == "2")
				{
					sql = "Select count(ano) From year_table Where aweekt = ? and asubj = ? and ailsu in ('1', '4', '5') and ano >= " + st2y;
				}
				week_sisu = (int)make_param_command(sql, Conny, weekt, sub).ExecuteScalar();
				string last_ano = "";
				// The first row in descending order is the week's largest ano, across all
				// subjects.
				sql = "Select ano From year_table Where aweekt = ? order by ano desc";
				OleDbDataReader oleDbDataReader = make_param_command(sql, Conny, weekt).ExecuteReader();
				while (oleDbDataReader.Read())
				{
					last_ano = oleDbDataReader[0].ToString();
					break;
				}
				oleDbDataReader.Close();
				// An empty last_ano means the week has no rows, so the cumulative count stays 0.
				if (last_ano != "")
				{
					// The cumulative count covers every row of the subject up to that ano within
					// the semester. Example: st2y 100, last ano 40, hakgi "1" counts rows with ano
					// <= 40 and ano < 100.
					sql = string.Concat(new string[]
					{
						"Select count(ano) From year_table Where asubj = ? and ailsu in ('1', '4', '5') and ano <= ",
						last_ano,
						" and ano < ",
						st2y
					});
					if (hakgi == "2")
					{
						sql = string.Concat(new string[]
						{
							"Select count(ano) From year_table Where asubj = ? and ailsu in ('1', '4', '5') and ano <= ",
							last_ano,
							" and ano >= ",
							st2y
						});
					}
					total_sisu = (int)make_param_command(sql, Conny, sub).ExecuteScalar();
				}
				sisunae[0] = week_sisu.ToString();
				sisunae[1] = total_sisu.ToString();
			}
			else
			{
				// For 창, the same two counts are taken per area and summed. sisunae lists each
				// area's value followed by the sum, e.g. week counts 1, 2 and 0 for 자, 동 and 진
				// give "1/2/0/3", and both returned ints are the sums.
				int week_sum = 0;
				int total_sum = 0;
				List<int> week_list = new List<int>();
				List<int> total_list = new List<int>();
				string[] areas = new string[]
				{
					"자",
					"동",
					"진"
				};
				if (syear == "3" || syear == "4" || syear == "5" || syear == "6")
				{
					areas = new string[]
					{
						"자",
						"동",
						"봉",
						"진"
					};
				}
				foreach (string area in areas)
				{
					int area_week = 0;
					int area_total = 0;
					string sql = "Select count(ano) From year_table Where aweekt = ? and asubj = ? and ailsu in ('1', '4', '5') and ano < " + st2y;
					if (hakgi == "2")
					{
						sql = "Select count(ano) From year_table Where aweekt = ? and asubj = ? and ailsu in ('1', '4', '5') and ano >= " + st2y;
					}
					area_week = (int)make_param_command(sql, Conny, weekt, area).ExecuteScalar();
					string last_ano = "";
					sql = "Select ano From year_table Where aweekt = ? order by ano desc";
					OleDbDataReader oleDbDataReader = make_param_command(sql, Conny, weekt).ExecuteReader();
					while (oleDbDataReader.Read())
					{
						last_ano = oleDbDataReader[0].ToString();
						break;
					}
					oleDbDataReader.Close();
					if (last_ano != "")
					{
						sql = string.Concat(new string[]
						{
							"Select count(ano) From year_table Where asubj = ? and ailsu in ('1', '4', '5') and ano <= ",
							last_ano,
							" and ano < ",
							st2y
						});
						if (hakgi == "2")
						{
							sql = string.Concat(new string[]
							{
								"Select count(ano) From year_table Where asubj = ? and ailsu in ('1', '4', '5') and ano <= ",
								last_ano,
								" and ano >= ",
								st2y
							});
						}
						area_total = (int)make_param_command(sql, Conny, area).ExecuteScalar();
					}
					week_sum += area_week;
					total_sum += area_total;
					week_list.Add(area_week);
					total_list.Add(area_total);
				}
				week_sisu = week_sum;
				total_sisu = total_sum;
				for (int j = 0; j < week_list.Count; j++)
				{
					// Each area count is followed by "/", and the sum appended after the loop ends
					// the string without a trailing separator.
					sisunae[0] = sisunae[0] + week_list[j].ToString() + "/";
					sisunae[1] = sisunae[1] + total_list[j].ToString() + "/";
				}
				sisunae[0] += week_sum.ToString();
				sisunae[1] += total_sum.ToString();
			}
			return new int[]
			{
				week_sisu,
				total_sisu
			};
		}

		/// <summary>
		/// Returns {semester total, text} for the listed subjects. The text holds "name(count)"
		/// entries separated by two spaces, and TrimEnd with an empty array strips the final
		/// whitespace.
		/// </summary>
		public string[] get_hakgi_sisu_all_subj(List<string> sublist, string st2y, string hakgi, string syear, OleDbConnection Conny)
		{
			int total = 0;
			string subj_text = "";
			foreach (string subj in sublist)
			{
				if (subj != "창")
				{
					// Semester totals per subject; 창 is the sum of its areas and is listed after
					// them, so total counts every area once and never 창 again.
					string sql = "Select count(ano) From year_table Where asubj = ? and ailsu in ('1', '4', '5') and ano < " + st2y;
					if (hakgi == "2")
					{
						sql = "Select count(ano) From year_table Where asubj = ? and ailsu in ('1', '4', '5') and ano >= " + st2y;
					}
					int count = (int)make_param_command(sql, Conny, subj).ExecuteScalar();
					total += count;
					// Example: sublist {국, 창} with syear "2" and counts 10, 3, 2 and 1 gives
					// "국어(10)  자율(3)  동아리(2)  진로(1)  창체(6)" and a total of 16.
					subj_text = subj_text + this.fix_subjname2(subj) + "(" + count.ToString() + ")  ";
				}
				else
				{
					// The areas follow the same grade rule as the other 창 branches, so the 창 sum
					// here matches get_subj_week_sisu for the same grade.
					string[] areas = new string[]
					{
						"자",
						"동",
						"진"
					};
					if (syear == "3" || syear == "4" || syear == "5" || syear == "6")
					{
						areas = new string[]
						{
							"자",
							"동",
							"봉",
							"진"
						};
					}
					int chang_sum = 0;
					for (int i = 0; i < areas.Length; i++)
					{
						string area = areas[i];
						string sql = "Select count(ano) From year_table Where asubj = ? and ailsu in ('1', '4', '5') and ano < " + st2y;
						if (hakgi == "2")
						{
							sql = "Select count(ano) From year_table Where asubj = ? and ailsu in ('1', '4', '5') and ano >= " + st2y;
						}
						int count = (int)make_param_command(sql, Conny, area).ExecuteScalar();
						total += count;
						chang_sum += count;
						subj_text = subj_text + this.fix_subjname2(area) + "(" + count.ToString() + ")  ";
					}
					subj_text = subj_text + this.fix_subjname2("창") + "(" + chang_sum.ToString() + ")  ";
				}
			}
			return new string[]
			{
				total.ToString(),
				subj_text.TrimEnd(new char[0])
			};
		}

		/// <summary>
		/// Maps a one-letter subject or area code to its display name; any other string is returned
		/// unchanged.
		/// </summary>
		private string fix_subjname2(string s)
		{
			if (s == "국")
			{
				return "국어";
			}
			if (s == "사")
			{
				return "사회";
			}
			if (s == "도")
			{
				return "도덕";
			}
			if (s == "수")
			{
				return "수학";
			}
			if (s == "과")
			{
				return "과학";
			}
			if (s == "실")
			{
				return "실과";
			}
			if (s == "체")
			{
				return "체육";
			}
			if (s == "음")
			{
				return "음악";
			}
			if (s == "미")
			{
				return "미술";
			}
			if (s == "영")
			{
				return "영어";
			}
			if (s == "창")
			{
				return "창체";
			}
			if (s == "자")
			{
				return "자율";
			}
			if (s == "동")
			{
				return "동아리";
			}
			if (s == "봉")
			{
				return "봉사";
			}
			if (s == "진")
			{
				return "진로";
			}
			if (s == "안")
			{
				return "안전";
			}
			if (s == "바")
			{
				return "바른생활";
			}
			if (s == "슬")
			{
				return "슬기로운생활";
			}
			if (s == "즐")
			{
				return "즐거운생활";
			}
			return s;
		}
        
        /// <summary>
        /// Passes an empty subj_only, which puts every weekday subject into the grid.
        /// </summary>
        public List<string>[] yeartime_per_week(string syear, int hakgi, out List<string> all_month, out List<string> all_week, out List<string> all_gigan, out List<int>[] ilsuu)
		{
			return this.yeartime_per_week(syear, hakgi, out all_month, out all_week, out all_gigan, out ilsuu, "");
		}

        /// <summary>
        /// Opens sm_md.mdb and year_table.mdb by relative file name, runs the overload that takes
        /// connections, and closes both databases before returning.
        /// </summary>
        public List<string>[] yeartime_per_week(string syear, int hakgi, out List<string> all_month, out List<string> all_week, out List<string> all_gigan, out List<int>[] ilsuu, string subj_only)
		{
			OleDbConnection oleDbConnection = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=sm_md.mdb");
			oleDbConnection.Open();
			OleDbConnection oleDbConnection2 = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=year_table.mdb");
			oleDbConnection2.Open();
			List<string>[] result = this.yeartime_per_week(syear, hakgi, out all_month, out all_week, out all_gigan, out ilsuu, oleDbConnection, oleDbConnection2, subj_only);
			oleDbConnection2.Close();
			oleDbConnection.Close();
			return result;
		}

        public List<string>[] yeartime_per_week(string syear, int hakgi, out List<string> all_month, out List<string> all_week, out List<string> all_gigan, out List<int>[] ilsuu, OleDbConnection Connmd, OleDbConnection Conny)
		{
			return this.yeartime_per_week(syear, hakgi, out all_month, out all_week, out all_gigan, out ilsuu, Connmd, Conny, "");
		}

        /// <summary>
        /// Returns {subject rows, day-code rows, remarks} for semester hakgi, with one string of
        /// も-separated cells per week. The month, week and period lists come out for the same
        /// semester.
        /// </summary>
        public List<string>[] yeartime_per_week(string syear, int hakgi, out List<string> all_month, out List<string> all_week, out List<string> all_gigan, out List<int>[] ilsuu, OleDbConnection Connmd, OleDbConnection Conny, string subj_only)
		{
			// hakgi must be 1 or 2, because it selects the entry of the per-semester arrays via
			// index hakgi - 1.
			int index = hakgi - 1;
			bool monhy4 = false;
			// When chang is "1", the codes 자, 동, 봉, 진 and 안 are shown as 창 in the grid.
			string itemh = IniControl.getIni(@".\printhml.ini", "set", "chang");
			if (itemh == "1")
			{
				monhy4 = true;
			}
			List<string>[] array_month;
			List<string>[] array_week;
			List<string>[] array_gigan;
			List<string>[] array_weekt;
			this.month_week_gigan_per_hakgi(out array_month, out array_week, out array_gigan, out array_weekt, Connmd);
			all_gigan = array_gigan[index];
			all_month = array_month[index];
			all_week = array_week[index];
			List<string> weekts = array_weekt[index];
			List<string> subj_rows = new List<string>(60);
			List<string> ilsu_rows = new List<string>(60);
			List<string> sat_notes = new List<string>(60);
			List<string> bigo = new List<string>();
			ilsuu = this.get_suup_ilsu_junilhangsailsu_per_week(syear, hakgi.ToString(), weekts, Connmd);
			// st2 from the time_table row with u1 '2' is the first ano of semester 2 and splits
			// the year_table rows between the two semesters.
			OleDbDataReader st2Reader = new OleDbCommand("Select st2 From time_table Where u1 = '2' ", Conny).ExecuteReader();
			st2Reader.Read();
			string st2_ano = st2Reader[0].ToString();
			st2Reader.Close();
			bool is_first_row = true;
			string yuil = "";
			bool has_saturday = false;
			List<string> base_cells = new List<string>(60);
			// In mode "5", the base timetable row (u1 '1') is read from columns a0 to f9. Each
			// cell is stored as weekday, period and subject, e.g. column b3 holding 수 becomes
			// "화3수".
			if (subj_only == "5")
			{
				string[] cols = new string[]
				{
					"a",
					"b",
					"c",
					"d",
					"e",
					"f"
				};
				for (int i = 0; i < cols.Length; i++)
				{
					string col = cols[i];
					for (int j = 0; j < 10; j++)
					{
						OleDbDataReader oleDbDataReader = new OleDbCommand("Select " + col + j.ToString() + " From time_table Where u1 = '1'", Conny).ExecuteReader();
						while (oleDbDataReader.Read())
						{
							base_cells.Add(this.conv_gitime(col) + j.ToString() + oleDbDataReader[0].ToString());
						}
						oleDbDataReader.Close();
					}
				}
			}
			// Each week's rows are read in ano order, and each row fills one cell in the order the
			// rows come.
			for (int k = 0; k < weekts.Count; k++)
			{
				string subj_cells = "";
				string ilsu_cells = "";
				string sat_chasis = "";
				string sat_head = "";
				string sat_subjs = "";
				// st2_ano is spliced in as a number; weekt goes through the ? parameter.
				string sql = "Select asubj, ailsu, achasi, aday, adate From year_table Where ano < " + st2_ano + " and aweekt = ? order by ano";
				if (hakgi == 2)
				{
					sql = "Select asubj, ailsu, achasi, aday, adate From year_table Where ano >= " + st2_ano + " and aweekt = ? order by ano";
				}
				OleDbDataReader oleDbDataReader = make_param_command(sql, Conny, weekts[k]).ExecuteReader();
				while (oleDbDataReader.Read())
				{
					yuil = oleDbDataReader[3].ToString();
					// Only before the first row ever read (is_first_row is never reset), the grid is
					// padded with 10 empty cells per weekday before the first day, so a week
					// starting on Wednesday gets 20 ▒ cells.
					if (is_first_row)
					{
						int pad_count = this.yuilindex(yuil) * 10;
						int pad_i = 0;
						while (pad_i <= pad_count - 1)
						{
							subj_cells += "▒も";
							ilsu_cells += "99も";
							pad_i++;
						}
						is_first_row = false;
					}
					string ailsu = oleDbDataReader[1].ToString();
					string asubj = oleDbDataReader[0].ToString();
					// The folding to 창 happens before the checks below, so the mode "5" base match
					// and the subj_only filter compare against 창.
					if (monhy4 && (asubj == "자" || asubj == "동" || asubj == "봉" || asubj == "진" || asubj == "안"))
					{
						asubj = "창";
					}
					// ilsu_cells records the day code for every weekday row, so it and subj_cells stay
					// aligned only while skipped codes are also weekdays.
					if (yuil != "토" && yuil != "일")
					{
						ilsu_cells = ilsu_cells + ailsu + "も";
					}
					// Weekday rows with ailsu 9, 19, 11 or 8 skip this branch and fall to the
					// final else, which writes an empty cell.
					if (ailsu != "9" && ailsu != "19" && ailsu != "11" && ailsu != "8" && yuil != "토")
					{
						if (subj_only == "")
						{
							subj_cells = subj_cells + asubj + "も";
						}
						else if (subj_only == "5")
						{
							// In mode "5", ailsu 5 always shows the subject. ailsu 4 shows it only
							// when it differs from the base timetable cell for that weekday and
							// period, and every other code gives an empty cell.
							if (ailsu == "5")
							{
								subj_cells = subj_cells + asubj + "も";
							}
							else if (ailsu == "4")
							{
								if (!base_cells.Contains(oleDbDataReader[3].ToString() + oleDbDataReader[2].ToString() + asubj))
								{
									subj_cells = subj_cells + asubj + "も";
								}
								else
								{
									subj_cells += "も";
								}
							}
							else
							{
								subj_cells += "も";
							}
						}
						else if (this.is_same_yeartable_print(asubj, subj_only))
						{
							// For a single-subject filter, a matching subject shows only on ailsu
							// 1, 4 or 5 rows; all other rows give empty cells.
							if (ailsu == "1" || ailsu == "4" || ailsu == "5")
							{
								subj_cells = subj_cells + asubj + "も";
							}
							else
							{
								subj_cells += "も";
							}
						}
						else
						{
							subj_cells += "も";
						}
					}
					else if (yuil == "토")
					{
						// Saturday rows never enter the grid. Lessons with ailsu 1, 4, 5 or 71 and
						// a subject are collected into a note headed by the date of the first such
						// row, e.g. "★date(토)-1,2교시[국,수]".
						if ((ailsu == "1" || ailsu == "4" || ailsu == "5" || ailsu == "71") && asubj != "")
						{
							sat_chasis = sat_chasis + oleDbDataReader[2].ToString() + ",";
							sat_subjs = sat_subjs + asubj + ",";
							if (sat_head == "")
							{
								sat_head = "★" + oleDbDataReader[4].ToString() + "(" + yuil + ")-";
							}
							has_saturday = true;
						}
					}
					else
					{
						subj_cells += "も";
					}
				}
				oleDbDataReader.Close();
				// Pads after the last day read up to Friday with 10 ▒ cells per remaining weekday,
				// e.g. 20 cells when it is 수. yuil carries over from the previous week when a week
				// has no rows, and 토 gives no padding.
				if (yuil != "금")
				{
					int pad_count = this.yuilindex_rev(yuil) * 10;
					int pad_i = 0;
					while (pad_i <= pad_count - 1)
					{
						subj_cells += "▒も";
						ilsu_cells += "99も";
						pad_i++;
					}
				}
				if (subj_cells.Length > 0)
				{
					// Drops the trailing も separator; an empty week adds nothing, so subj_rows can end
					// up shorter than the week list.
					subj_rows.Add(subj_cells.Substring(0, subj_cells.Length - 1));
				}
				if (ilsu_cells.Length > 0)
				{
					ilsu_rows.Add(ilsu_cells.Substring(0, ilsu_cells.Length - 1));
				}
				// A note is added for every week, empty when there was no Saturday lesson, so
				// sat_notes stays aligned with the week list.
				string sat_note = "";
				if (sat_head != "")
				{
					sat_note = sat_head + this.fix_chasi_p1(sat_chasis.TrimEnd(new char[]
					{
						','
					})) + "교시[" + sat_subjs.TrimEnd(new char[]
					{
						','
					}) + "]";
				}
				sat_notes.Add(sat_note);
			}
			bool show_monhy = false;
			string monhy_ini = IniControl.getIni(@".\printhml.ini", "printform", "monhy");
			if (monhy_ini=="1")
			{
				show_monhy = true;
			}
            // The monhy print setting is passed to bigo_week, and the semester's remark list is
            // taken from the result.
            bigo = this.bigo_week(syear, false, false, false, "", false, show_monhy, false, Connmd)[index];
			// Saturday notes are appended only when the remarks and the notes have equal counts,
			// so each note lands on its own week; otherwise they are left out.
			if (has_saturday && bigo.Count == sat_notes.Count)
			{
				for (int l = 0; l < bigo.Count; l++)
				{
					string sat_note = sat_notes[l];
					if (sat_note != "")
					{
						bigo[l] = bigo[l] + "\r\n" + sat_note;
					}
				}
			}
			return new List<string>[]
			{
				subj_rows,
				ilsu_rows,
				bigo
			};
		}

		/// <summary>
		/// Gives the number of weekdays after the given day up to Friday; 금, 토 and unknown days
		/// give 0, and 일 gives 5.
		/// </summary>
		private int yuilindex_rev(string yuil)
		{
			if (yuil == "목")
			{
				return 1;
			}
			if (yuil == "수")
			{
				return 2;
			}
			if (yuil == "화")
			{
				return 3;
			}
			if (yuil == "월")
			{
				return 4;
			}
			if (yuil == "일")
			{
				return 5;
			}
			return 0;
		}

		/// <summary>
		/// Maps the time_table column letters a to e to 월 to 금; any other letter, including f,
		/// gives 토.
		/// </summary>
		private string conv_gitime(string a)
		{
			if (a == "a")
			{
				return "월";
			}
			if (a == "b")
			{
				return "화";
			}
			if (a == "c")
			{
				return "수";
			}
			if (a == "d")
			{
				return "목";
			}
			if (a == "e")
			{
				return "금";
			}
			return "토";
		}

		/// <summary>
		/// With the 창 filter, accepts 창 and its four area codes; with any other filter, only an
		/// exact match of the subject code.
		/// </summary>
		private bool is_same_yeartable_print(string ss, string subj_only)
		{
			if (subj_only == "창")
			{
				if (ss == "창" || ss == "자" || ss == "동" || ss == "봉" || ss == "진")
				{
					return true;
				}
				return false;
			}
			else
			{
				if (ss == subj_only)
				{
					return true;
				}
				return false;
			}
		}

		/// <summary>
		/// Opens both databases, delegates to the overload that takes connections with the same out
		/// parameters and subj_only, then closes them.
		/// </summary>
		public List<string>[] yeartime_per_week_jd_new(int hakgi, out List<string> all_month, out List<string> all_week, out List<string> all_gigan, out string hangsanae, out int maxgysi, out List<int> sisu_1hak, out List<int> sisu_2hak, out List<int> hsisu_1hak, out List<int> hsisu_2hak, out List<string> year_time_tyo, string subj_only)
		{
			OleDbConnection oleDbConnection = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=sm_md.mdb");
			oleDbConnection.Open();
			OleDbConnection oleDbConnection2 = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=year_table.mdb");
			oleDbConnection2.Open();
			List<string>[] result = this.yeartime_per_week_jd_new(hakgi, out all_month, out all_week, out all_gigan, out hangsanae, out maxgysi, out sisu_1hak, out sisu_2hak, out hsisu_1hak, out hsisu_2hak, out year_time_tyo, subj_only, oleDbConnection, oleDbConnection2);
			oleDbConnection2.Close();
			oleDbConnection.Close();
			return result;
		}
	}
}
