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
		private static int compare_sgno_keys(string a, string b)
		{
			int na, nb;
			if (int.TryParse(a.Split('レ')[0], out na) && int.TryParse(b.Split('レ')[0], out nb) && na != nb)
			{
				return na.CompareTo(nb);
			}
			return Comparer<string>.Default.Compare(a, b);
		}

		private static OleDbCommand make_param_command(string sql, OleDbConnection conn, params string[] values)
		{
			OleDbCommand oleDbCommand = new OleDbCommand(sql, conn);
			foreach (string value in values)
			{
				oleDbCommand.Parameters.AddWithValue("?", value ?? "");
			}
			return oleDbCommand;
		}

        public string get_week_dan_chasi(string sub, string weekt, string headstring, string syear, OleDbConnection Conn_sj)
		{
			bool barchasi = false;
			string itemtei = IniControl.getIni(@".\printhml.ini", "set", "danjujae");
			if (itemtei == "1")
			{
				barchasi = true;
			}
			List<string> list = new List<string>(100);
			List<string> list2 = new List<string>(100);
			bool flag = false;
			string itemta = IniControl.getIni(@".\printhml.ini", "set", "daejujae");
			if (itemta == "1")
			{
				flag = true;
				OleDbDataReader oleDbDataReader = new OleDbCommand("Select sgno, ano From tongnae", Conn_sj).ExecuteReader();
				while (oleDbDataReader.Read())
				{
					list.Add(oleDbDataReader[0].ToString());
					list2.Add(get_dae_jujaea(oleDbDataReader[1].ToString(), Conn_sj));
				}
				oleDbDataReader.Close();
			}
			if (sub != "창")
			{
				string text = "";
				List<string> list3 = new List<string>();
				string sql = "Select sdan, scs, sct, sgno, sp_t, sp_i From " + sub + " Where aweekt = ? order by sno";
				OleDbDataReader oleDbDataReader = make_param_command(sql, Conn_sj, weekt).ExecuteReader();
				string indys;
				List<string> list4;
				List<string> list5;
				while (oleDbDataReader.Read())
				{
					string text2 = oleDbDataReader[3].ToString();
					string text3 = oleDbDataReader[1].ToString();
					string text4 = oleDbDataReader[2].ToString();
					string text5 = oleDbDataReader[0].ToString();
					if (barchasi)
					{
						string text6 = oleDbDataReader[4].ToString();
						if (text6 != "")
						{
							text5 = text5 + "ヲ【" + text6 + "】";
						}
					}
					if (flag && oleDbDataReader[5].ToString() != "")
					{
						int num = list.IndexOf(text2);
						if (num != -1)
						{
							text5 = "《" + list2[num] + "》" + text5;
						}
					}
					if (text5 != "")
					{
						list3.Add(text2 + "レ" + text5 + "レ" + text3 + "レ" + text4);
					}
				}
				oleDbDataReader.Close();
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
					// For 바/슬/즐 an extra seventh column is selected; the row loop reads index 6
					// only for these three subjects, so the column list and that check must stay
					// in step.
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
					string text7 = oleDbDataReader[2].ToString();
					string text8 = oleDbDataReader[4].ToString();
					string text9 = oleDbDataReader[5].ToString();
					string text10 = oleDbDataReader[3].ToString();
					// For 바/슬/즐 the value of column 6 is used only when it holds a 'レ'
					// separator.
					if ((sub == "바" || sub == "슬" || sub == "즐") && oleDbDataReader[6].ToString().Split(new char[]
					{
						'レ'
					}).Length > 1)
					{
						string[] array = oleDbDataReader[6].ToString().Split(new char[]
						{
							'レ'
						});
						// Column 6 holds two parts joined by 'レ', and the pair overrides scs/sct
						// for these subjects.
						text8 = array[0];
						text9 = array[1];
					}
					// A row with an empty unit title is labelled by its sub column behind a ◈
					// marker, so it still forms its own group instead of being dropped.
					if (text10 == "")
					{
						text10 = "◈" + oleDbDataReader[0].ToString();
					}
					if (barchasi)
					{
						string text7_2 = oleDbDataReader[1].ToString();
						if (text7_2 != "")
						{
							text10 = text10 + "ヲ【" + text7_2 + "】";
						}
					}
					if (flag)
					{
						string daejujae_hangsa_bysgno = get_daejujae_hangsa_bysgno(oleDbDataReader[2].ToString(), Conn_sj);
						if (daejujae_hangsa_bysgno != "")
						{
							text10 = "《" + daejujae_hangsa_bysgno + "》" + text10;
						}
					}
					if (text10 != "")
					{
						list3.Add(text7 + "レ" + text10 + "レ" + text8 + "レ" + text9);
					}
				}
				oleDbDataReader.Close();
				// Sort on "sgno레sdan레scs레sct" keys; the grouping below
				// needs rows of one title to be adjacent, which holds only while sgno orders them.
				// Sgno compares as a number when both parse, so "9" sorts before "10".
				list3.Sort(compare_sgno_keys);
				indys = "";
				list4 = new List<string>();
				list5 = new List<string>();
				foreach (string text11 in list3)
				{
					string[] array2 = text11.Split(new char[]
					{
						'レ'
					});
					// Groups consecutive rows by title (field 1, which may carry the ヲ【...】 suffix
					// and the 《...》 prefix); each run becomes one line with its first and last
					// period.
					if (indys == "" || indys == array2[1])
					{
						indys = array2[1];
						list4.Add(array2[2]);
						list5.Add(array2[3]);
					}
					else
					{
						string[] array3 = indys.Split(new char[]
						{
							'ヲ'
						});
						if (list4.Count == 0)
						{
							text = text + headstring + array3[0] + "\r\n";
						}
						else if (list4.Count == 1)
						{
							// One period in the run: "(scs/sct)", e.g. "(3/12)".
							text = string.Concat(new string[]
							{
								text,
								headstring,
								array3[0],
								"(",
								list4[0],
								"/",
								list5[0],
								")\r\n"
							});
						}
						else
						{
							// Several periods: "(first-last/sct)", e.g. scs 3,4,5 with sct 12
							// gives "(3-5/12)"; sct comes from the first row only.
							text = string.Concat(new string[]
							{
								text,
								headstring,
								array3[0],
								"(",
								list4[0],
								"-",
								list4[list4.Count - 1],
								"/",
								list5[0],
								")\r\n"
							});
						}
						// Text after ヲ is the 【remark】 added for danjujae; it goes on its own line
						// under the unit line.
						if (array3.Length > 1 && array3[1] != "")
						{
							text = text + array3[1] + "\r\n";
						}
						list4.Clear();
						list5.Clear();
						indys = array2[1];
						list4.Add(array2[2]);
						list5.Add(array2[3]);
					}
				}
				// The loop only writes a group when the next title differs, so the last group is
				// flushed here; indys stays "" only when no row was collected.
				if (indys != "")
				{
					string[] array4 = indys.Split(new char[]
					{
						'ヲ'
					});
					if (list4.Count == 0)
					{
						text = text + headstring + array4[0] + "\r\n";
					}
					else if (list4.Count == 1)
					{
						text = string.Concat(new string[]
						{
							text,
							headstring,
							array4[0],
							"(",
							list4[0],
							"/",
							list5[0],
							")\r\n"
						});
					}
					else
					{
						text = string.Concat(new string[]
						{
							text,
							headstring,
							array4[0],
							"(",
							list4[0],
							"-",
							list4[list4.Count - 1],
							"/",
							list5[0],
							")\r\n"
						});
					}
					if (array4.Length > 1 && array4[1] != "")
					{
						text = text + array4[1] + "\r\n";
					}
				}
				// Trims trailing '\n' first, then '\r', so the final "\r\n" is removed; an empty
				// result stays "".
				return text.TrimEnd(new char[]
				{
					'\n'
				}).TrimEnd(new char[]
				{
					'\r'
				});
			}
			// Reached only when sub is "창"; the early branch returns for every other subject.
			string text12 = "";
			string[] array5 = new string[]
			{
				"자율⋅자치활동",
				"동아리활동",
				"진로활동"
			};
			// Grades 3-6 get four activity areas including 봉사활동, other grades three; this list
			// must match the sgs values stored in the 창 table.
			if (syear == "3" || syear == "4" || syear == "5" || syear == "6")
			{
				array5 = new string[]
				{
					"자율활동",
					"동아리활동",
					"봉사활동",
					"진로활동"
				};
			}
			string[] array6 = array5;
			foreach (string text13 in array6)
			{
				List<string> list6 = new List<string>();
				// Table name is spliced into SQL from sub, so sub must be a real table name; only
				// the values go through ? parameters.
				OleDbDataReader oleDbDataReader = make_param_command("Select sdan, scs, sct, sgno, sp_t, sp_i From " + sub + " Where aweekt = ? and sgs = ? order by sno", Conn_sj, weekt, text13).ExecuteReader();
				while (oleDbDataReader.Read())
				{
					string text14 = oleDbDataReader[3].ToString();
					string text15 = oleDbDataReader[1].ToString();
					string text16 = oleDbDataReader[2].ToString();
					string text17 = oleDbDataReader[0].ToString();
					if (barchasi)
					{
						string text18 = oleDbDataReader[4].ToString();
						if (text18 != "")
						{
							text17 = text17 + "ヲ【" + text18 + "】";
						}
					}
					if (flag && oleDbDataReader[5].ToString() != "")
					{
						int num2 = list.IndexOf(text14);
						if (num2 != -1)
						{
							text17 = "《" + list2[num2] + "》" + text17;
						}
					}
					if (text17 != "")
					{
						list6.Add(text14 + "レ" + text17 + "レ" + text15 + "レ" + text16);
					}
				}
				oleDbDataReader.Close();
		        // The first character of the area name (자, 동, 봉, 진) is the subj code used in 행, so
		        // area names must start with that code.
		        OleDbCommand oleDbCommand2 = make_param_command("Select sub, sp_t, sgno, sdan, scs, sct From 행 Where aweekt = ? and subj = ? order by sgno", Conn_sj, weekt, text13[0].ToString());
				oleDbDataReader = oleDbCommand2.ExecuteReader();
				while (oleDbDataReader.Read())
				{
					string text14_2 = oleDbDataReader[2].ToString();
					string text15_2 = oleDbDataReader[4].ToString();
					string text16_2 = oleDbDataReader[5].ToString();
					string text17_2 = oleDbDataReader[3].ToString();
					if (text17_2 == "")
					{
						text17_2 = "◈" + oleDbDataReader[0].ToString();
					}
					if (barchasi)
					{
						string text7 = oleDbDataReader[1].ToString();
						if (text7 != "")
						{
							text17_2 = text17_2 + "ヲ【" + text7 + "】";
						}
					}
					if (flag)
					{
						string daejujae_hangsa_bysgno = get_daejujae_hangsa_bysgno(oleDbDataReader[2].ToString(), Conn_sj);
						if (daejujae_hangsa_bysgno != "")
						{
							text17_2 = "《" + daejujae_hangsa_bysgno + "》" + text17_2;
						}
					}
					if (text17_2 != "")
					{
						list6.Add(text14_2 + "レ" + text17_2 + "レ" + text15_2 + "レ" + text16_2);
					}
				}
				oleDbDataReader.Close();
				list6.Sort(compare_sgno_keys);
				// Same grouping as above, but each line is prefixed "[x]" with the area's first
				// character, e.g. "[자]".
				string indys = "";
				List<string> list4 = new List<string>();
				List<string> list5 = new List<string>();
				foreach (string text11 in list6)
				{
					string[] array7 = text11.Split(new char[]
					{
						'レ'
					});
					if (indys == "" || indys == array7[1])
					{
						indys = array7[1];
						list4.Add(array7[2]);
						list5.Add(array7[3]);
					}
					else
					{
						string[] array3 = indys.Split(new char[]
						{
							'ヲ'
						});
						if (list4.Count == 0)
						{
							text12 = string.Concat(new string[]
							{
								text12,
								headstring,
								"[",
								text13[0].ToString(),
								"]",
								array3[0],
								"\r\n"
							});
						}
						else if (list4.Count == 1)
						{
							text12 = string.Concat(new string[]
							{
								text12,
								headstring,
								"[",
								text13[0].ToString(),
								"]",
								array3[0],
								"(",
								list4[0],
								"/",
								list5[0],
								")\r\n"
							});
						}
						else
						{
							text12 = string.Concat(new string[]
							{
								text12,
								headstring,
								"[",
								text13[0].ToString(),
								"]",
								array3[0],
								"(",
								list4[0],
								"-",
								list4[list4.Count - 1],
								"/",
								list5[0],
								")\r\n"
							});
						}
						if (array3.Length > 1 && array3[1] != "")
						{
							text12 = text12 + array3[1] + "\r\n";
						}
						list4.Clear();
						list5.Clear();
						indys = array7[1];
						list4.Add(array7[2]);
						list5.Add(array7[3]);
					}
				}
				if (indys != "")
				{
					string[] array4 = indys.Split(new char[]
					{
						'ヲ'
					});
					if (list4.Count == 0)
					{
						text12 = string.Concat(new string[]
						{
							text12,
							headstring,
							"[",
							text13[0].ToString(),
							"]",
							array4[0],
							"\r\n"
						});
					}
					else if (list4.Count == 1)
					{
						text12 = string.Concat(new string[]
						{
							text12,
							headstring,
							"[",
							text13[0].ToString(),
							"]",
							array4[0],
							"(",
							list4[0],
							"/",
							list5[0],
							")\r\n"
						});
					}
					else
					{
						text12 = string.Concat(new string[]
						{
							text12,
							headstring,
							"[",
							text13[0].ToString(),
							"]",
							array4[0],
							"(",
							list4[0],
							"-",
							list4[list4.Count - 1],
							"/",
							list5[0],
							")\r\n"
						});
					}
					if (array4.Length > 1 && array4[1] != "")
					{
						text12 = text12 + array4[1] + "\r\n";
					}
				}
			}
			return text12.TrimEnd(new char[]
			{
				'\n'
			}).TrimEnd(new char[]
			{
				'\r'
			});
		}

		private string get_dae_jujaea(string ano, OleDbConnection Connsj)
		{
			string text = "";
			// ano is concatenated into the SQL, so it must be numeric text; when several rows
			// match, the last one read wins, and no row gives "".
			OleDbDataReader oleDbDataReader = new OleDbCommand("Select big_title From tong where ano = " + ano, Connsj).ExecuteReader();
			while (oleDbDataReader.Read())
			{
				text = oleDbDataReader[0].ToString();
			}
			oleDbDataReader.Close();
			return text;
		}

		public int[] get_subj_week_sisu(string sub, string weekt, string st2y, string hakgi, string syear, out string[] sisunae, OleDbConnection Conny)
		{
			// sisunae[0] is the count for this week, sisunae[1] the running total up to this week;
			// 창 writes per-area values as "a/b/c/total".
			sisunae = new string[]
			{
				"",
				""
			};
			int num = 0;
			int num2 = 0;
			if (sub != "창")
			{
				// ailsu codes 1, 4 and 5 count as taught periods; st2y is the first ano of
				// semester 2 and splits semester 1 (ano < st2y) from semester 2 (ano >= st2y).
				string text = "Select count(ano) From year_table Where aweekt = ? and asubj = ? and ailsu in ('1', '4', '5') and ano < " + st2y;
				if (hakgi == "2")
				{
					text = "Select count(ano) From year_table Where aweekt = ? and asubj = ? and ailsu in ('1', '4', '5') and ano >= " + st2y;
				}
				// Jet returns COUNT as Int32, which the (int) cast relies on.
				num = (int)make_param_command(text, Conny, weekt, sub).ExecuteScalar();
				string text2 = "";
				// Takes only the largest ano of the week; the cumulative count then runs up to the
				// week's last period within the chosen semester.
				text = "Select ano From year_table Where aweekt = ? order by ano desc";
				OleDbDataReader oleDbDataReader = make_param_command(text, Conny, weekt).ExecuteReader();
				while (oleDbDataReader.Read())
				{
					text2 = oleDbDataReader[0].ToString();
					break;
				}
				oleDbDataReader.Close();
				// An empty text2 means the week has no rows, so the cumulative count stays 0.
				if (text2 != "")
				{
					text = string.Concat(new string[]
					{
						"Select count(ano) From year_table Where asubj = ? and ailsu in ('1', '4', '5') and ano <= ",
						text2,
						" and ano < ",
						st2y
					});
					if (hakgi == "2")
					{
						text = string.Concat(new string[]
						{
							"Select count(ano) From year_table Where asubj = ? and ailsu in ('1', '4', '5') and ano <= ",
							text2,
							" and ano >= ",
							st2y
						});
					}
					num2 = (int)make_param_command(text, Conny, sub).ExecuteScalar();
				}
				sisunae[0] = num.ToString();
				sisunae[1] = num2.ToString();
			}
			else
			{
				int num3 = 0;
				int num4 = 0;
				List<int> list = new List<int>();
				List<int> list2 = new List<int>();
				string[] array = new string[]
				{
					"자",
					"동",
					"진"
				};
				if (syear == "3" || syear == "4" || syear == "5" || syear == "6")
				{
					array = new string[]
					{
						"자",
						"동",
						"봉",
						"진"
					};
				}
				string[] array2 = array;
				foreach (string text3 in array2)
				{
					int num5 = 0;
					int num6 = 0;
					string text = "Select count(ano) From year_table Where aweekt = ? and asubj = ? and ailsu in ('1', '4', '5') and ano < " + st2y;
					if (hakgi == "2")
					{
						text = "Select count(ano) From year_table Where aweekt = ? and asubj = ? and ailsu in ('1', '4', '5') and ano >= " + st2y;
					}
					num5 = (int)make_param_command(text, Conny, weekt, text3).ExecuteScalar();
					string text2 = "";
					text = "Select ano From year_table Where aweekt = ? order by ano desc";
					OleDbDataReader oleDbDataReader = make_param_command(text, Conny, weekt).ExecuteReader();
					while (oleDbDataReader.Read())
					{
						text2 = oleDbDataReader[0].ToString();
						break;
					}
					oleDbDataReader.Close();
					if (text2 != "")
					{
						text = string.Concat(new string[]
						{
							"Select count(ano) From year_table Where asubj = ? and ailsu in ('1', '4', '5') and ano <= ",
							text2,
							" and ano < ",
							st2y
						});
						if (hakgi == "2")
						{
							text = string.Concat(new string[]
							{
								"Select count(ano) From year_table Where asubj = ? and ailsu in ('1', '4', '5') and ano <= ",
								text2,
								" and ano >= ",
								st2y
							});
						}
						num6 = (int)make_param_command(text, Conny, text3).ExecuteScalar();
					}
					num3 += num5;
					num4 += num6;
					list.Add(num5);
					list2.Add(num6);
				}
				num = num3;
				num2 = num4;
				// Example with counts 2, 1, 1 for 자/동/진: sisunae[0] becomes "2/1/1/4".
				for (int j = 0; j < list.Count; j++)
				{
					sisunae[0] = sisunae[0] + list[j].ToString() + "/";
					sisunae[1] = sisunae[1] + list2[j].ToString() + "/";
				}
				sisunae[0] += num3.ToString();
				sisunae[1] += num4.ToString();
			}
			return new int[]
			{
				num,
				num2
			};
		}

		public string[] get_hakgi_sisu_all_subj(List<string> sublist, string st2y, string hakgi, string syear, OleDbConnection Conny)
		{
			int num = 0;
			string text = "";
			foreach (string current in sublist)
			{
				if (current != "창")
				{
					// Semester totals per subject; 창 is the sum of its areas and is listed after
					// them, so num counts every area once and never 창 again.
					string text2 = "Select count(ano) From year_table Where asubj = ? and ailsu in ('1', '4', '5') and ano < " + st2y;
					if (hakgi == "2")
					{
						text2 = "Select count(ano) From year_table Where asubj = ? and ailsu in ('1', '4', '5') and ano >= " + st2y;
					}
					int num2 = (int)make_param_command(text2, Conny, current).ExecuteScalar();
					num += num2;
					text = text + this.fix_subjname2(current) + "(" + num2.ToString() + ")  ";
				}
				else
				{
					string[] array = new string[]
					{
						"자",
						"동",
						"진"
					};
					if (syear == "3" || syear == "4" || syear == "5" || syear == "6")
					{
						array = new string[]
						{
							"자",
							"동",
							"봉",
							"진"
						};
					}
					int num3 = 0;
					string[] array2 = array;
					for (int i = 0; i < array2.Length; i++)
					{
						string text3 = array2[i];
						string text4 = "Select count(ano) From year_table Where asubj = ? and ailsu in ('1', '4', '5') and ano < " + st2y;
						if (hakgi == "2")
						{
							text4 = "Select count(ano) From year_table Where asubj = ? and ailsu in ('1', '4', '5') and ano >= " + st2y;
						}
						int num2 = (int)make_param_command(text4, Conny, text3).ExecuteScalar();
						num += num2;
						num3 += num2;
						text = text + this.fix_subjname2(text3) + "(" + num2.ToString() + ")  ";
					}
					text = text + this.fix_subjname2("창") + "(" + num3.ToString() + ")  ";
				}
			}
			// [0] is the total periods over all subjects, [1] a list like "국어(30)  수학(25)" with
			// the trailing spaces trimmed.
			return new string[]
			{
				num.ToString(),
				text.TrimEnd(new char[0])
			};
		}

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
			// Unknown codes come back unchanged.
			return s;
		}
        
        public List<string>[] yeartime_per_week(string syear, int hakgi, out List<string> all_month, out List<string> all_week, out List<string> all_gigan, out List<int>[] ilsuu)
		{
			return this.yeartime_per_week(syear, hakgi, out all_month, out all_week, out all_gigan, out ilsuu, "");
		}

        public List<string>[] yeartime_per_week(string syear, int hakgi, out List<string> all_month, out List<string> all_week, out List<string> all_gigan, out List<int>[] ilsuu, string subj_only)
		{
			// Opens both databases from the working directory and closes them after the call; an
			// exception in between leaves them open.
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

        public List<string>[] yeartime_per_week(string syear, int hakgi, out List<string> all_month, out List<string> all_week, out List<string> all_gigan, out List<int>[] ilsuu, OleDbConnection Connmd, OleDbConnection Conny, string subj_only)
		{
			// hakgi 1 or 2 picks index 0 or 1 of the per-semester lists.
			int index = hakgi - 1;
			bool monhy4 = false;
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
			List<string> list = array_weekt[index];
			List<string> list2 = new List<string>(60);
			List<string> list3 = new List<string>(60);
			List<string> list4 = new List<string>(60);
			List<string> list5 = new List<string>();
			ilsuu = this.get_suup_ilsu_junilhangsailsu_per_week(syear, hakgi.ToString(), list, Connmd);
			// Reads the first ano of semester 2; with no u1='2' row, Read returns false and the
			// indexer throws.
			OleDbDataReader st2Reader = new OleDbCommand("Select st2 From time_table Where u1 = '2' ", Conny).ExecuteReader();
			st2Reader.Read();
			string s = st2Reader[0].ToString();
			st2Reader.Close();
			bool flag = true;
			string text = "";
			bool flag2 = false;
			List<string> list6 = new List<string>(60);
			// With subj_only "5", entries of the form weekday + period digit + subject (e.g.
			// "월3국") are built from cells a0..f9 of the base timetable row, so code-4 periods that
			// match it can be blanked.
			if (subj_only == "5")
			{
				string[] array3 = new string[]
				{
					"a",
					"b",
					"c",
					"d",
					"e",
					"f"
				};
				string[] array4 = array3;
				for (int i = 0; i < array4.Length; i++)
				{
					string text2 = array4[i];
					for (int j = 0; j < 10; j++)
					{
						OleDbDataReader oleDbDataReader = new OleDbCommand("Select " + text2 + j.ToString() + " From time_table Where u1 = '1'", Conny).ExecuteReader();
						while (oleDbDataReader.Read())
						{
							list6.Add(this.conv_gitime(text2) + j.ToString() + oleDbDataReader[0].ToString());
						}
						oleDbDataReader.Close();
					}
				}
			}
			for (int k = 0; k < list.Count; k++)
			{
				string text3 = "";
				string text4 = "";
				string text5 = "";
				string text6 = "";
				string text7 = "";
				// s is spliced in as a number; weekt goes through the ? parameter.
				string sql = "Select asubj, ailsu, achasi, aday, adate From year_table Where ano < " + s + " and aweekt = ? order by ano";
				if (hakgi == 2)
				{
					sql = "Select asubj, ailsu, achasi, aday, adate From year_table Where ano >= " + s + " and aweekt = ? order by ano";
				}
				OleDbDataReader oleDbDataReader = make_param_command(sql, Conny, list[k]).ExecuteReader();
				while (oleDbDataReader.Read())
				{
					text = oleDbDataReader[3].ToString();
					// Only before the first row ever read (flag is never reset), the grid is
					// padded with 10 empty cells per weekday before the first day, so a week
					// starting on Wednesday gets 20 ▒ cells.
					if (flag)
					{
						int num2 = this.yuilindex(text) * 10;
						int num3 = 0;
						while (num3 <= num2 - 1)
						{
							text3 += "▒も";
							text4 += "99も";
							num3++;
						}
						flag = false;
					}
					string text8 = oleDbDataReader[1].ToString();
					string text9 = oleDbDataReader[0].ToString();
					if (monhy4 && (text9 == "자" || text9 == "동" || text9 == "봉" || text9 == "진" || text9 == "안"))
					{
						text9 = "창";
					}
					// text4 records the day code for every weekday row, so it and text3 stay
					// aligned only while skipped codes are also weekdays.
					if (text != "토" && text != "일")
					{
						text4 = text4 + text8 + "も";
					}
					// Codes 8, 9, 11 and 19 and all Saturday rows add no cell to the subject grid.
					if (text8 != "9" && text8 != "19" && text8 != "11" && text8 != "8" && text != "토")
					{
						if (subj_only == "")
						{
							text3 = text3 + text9 + "も";
						}
						else if (subj_only == "5")
						{
							if (text8 == "5")
							{
								text3 = text3 + text9 + "も";
							}
							else if (text8 == "4")
							{
								// Code-4 periods that equal the base timetable entry are shown
								// blank; only changed ones keep the subject.
								if (!list6.Contains(oleDbDataReader[3].ToString() + oleDbDataReader[2].ToString() + text9))
								{
									text3 = text3 + text9 + "も";
								}
								else
								{
									text3 += "も";
								}
							}
							else
							{
								text3 += "も";
							}
						}
						else if (this.is_same_yeartable_print(text9, subj_only))
						{
							if (text8 == "1" || text8 == "4" || text8 == "5")
							{
								text3 = text3 + text9 + "も";
							}
							else
							{
								text3 += "も";
							}
						}
						else
						{
							text3 += "も";
						}
					}
					else if (text == "토")
					{
						// Saturday periods with codes 1, 4, 5 or 71 are gathered into one remark
						// such as "★date(토)-1,2교시[국,수]", using the date of the first such period.
						if ((text8 == "1" || text8 == "4" || text8 == "5" || text8 == "71") && text9 != "")
						{
							text5 = text5 + oleDbDataReader[2].ToString() + ",";
							text7 = text7 + text9 + ",";
							if (text6 == "")
							{
								text6 = "★" + oleDbDataReader[4].ToString() + "(" + text + ")-";
							}
							flag2 = true;
						}
					}
					else
					{
						text3 += "も";
					}
				}
				oleDbDataReader.Close();
				// Pads after the last day so every week ends on Friday: 10 cells for each missing
				// weekday, e.g. 30 after a Tuesday.
				if (text != "금")
				{
					int num2 = this.yuilindex_rev(text) * 10;
					int num3 = 0;
					while (num3 <= num2 - 1)
					{
						text3 += "▒も";
						text4 += "99も";
						num3++;
					}
				}
				if (text3.Length > 0)
				{
					// Drops the trailing も separator; an empty week adds nothing, so list2 can end
					// up shorter than the week list.
					list2.Add(text3.Substring(0, text3.Length - 1));
				}
				if (text4.Length > 0)
				{
					list3.Add(text4.Substring(0, text4.Length - 1));
				}
				string text10 = "";
				if (text6 != "")
				{
					text10 = text6 + this.fix_chasi_p1(text5.TrimEnd(new char[]
					{
						','
					})) + "교시[" + text7.TrimEnd(new char[]
					{
						','
					}) + "]";
				}
				list4.Add(text10);
			}
			bool flag3 = false;
			string item111 = IniControl.getIni(@".\printhml.ini", "printform", "monhy");
			if (item111=="1")
			{
				flag3 = true;
			}
            list5 = this.bigo_week(syear, false, false, false, "", false, flag3, false, Connmd)[index];
			// Saturday remarks are merged only when the remark list has exactly one entry per
			// week; otherwise they are dropped.
			if (flag2 && list5.Count == list4.Count)
			{
				for (int l = 0; l < list5.Count; l++)
				{
					string text11 = list4[l];
					if (text11 != "")
					{
						list5[l] = list5[l] + "\r\n" + text11;
					}
				}
			}
			return new List<string>[]
			{
				list2,
				list3,
				list5
			};
		}

		/// <summary>
		/// Days left until Friday; 금, 토 and unknown values give 0, 일 gives 5.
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
			// Any other letter, including "f", maps to 토.
			return "토";
		}

		private bool is_same_yeartable_print(string ss, string subj_only)
		{
			// 창 also matches its areas 자, 동, 봉, 진; other subjects match only themselves.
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
