using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Windows.Forms;
using dravalio.schoolmaster.smhamsu;

namespace dravalio.schoolmaster.simple_hy
{
	public sealed partial class Form1 : Form
	{
		/// <summary>
		/// Builds the subject-preparation-materials form. hakgi "0" takes both terms, "1" only the
		/// term-1 database and "2" only the term-2 database; any other value adds no material rows
		/// and leaves only the header.
		/// </summary>
		public void p_sjjun(string hakgi, List<string> subtlist, string savefilename)
		{
			Cursor.Current = Cursors.WaitCursor;
			new g_siilsu_get.Form1(1);
			string pjj;
			string text;
			string filename;
			// An empty pjj or text means no stored form was found, so the built-in field prefix,
			// database name and title below take over.
			get_yid_dbfile_name_by_pjj("", "", false, null, out pjj, out text, out filename);
			bool flag = pjj == "" || text == "";
			if (flag)
			{
				pjj = "$#gj_sjjun";
				text = "sjjun";
				filename = (savefilenameonly = "교과 학습 준비물");
			}
			// A form can be found with an empty file name; it still needs a title for the progress
			// banner and for savefilenameonly.
			bool flag2 = filename == "";
			if (flag2)
			{
				filename = (savefilenameonly = "교과 학습 준비물");
			}
			progressBar1.Maximum = 100;
			string text2 = filename;
			Graphics graphics = null;
			// The banner is drawn only when no edit file is open. When editing, filename is
			// blanked, so the fill routine gets no banner text and graphics stays null.
			bool flag3 = edit_filename == "";
			if (flag3)
			{
				progressBar1.Value = 0;
				panel_progress.Visible = true;
				filename = "《 " + text2 + " 》양식을 작성하고 있습니다.";
				graphics = panel_progress.CreateGraphics();
				graphics.DrawString(filename, Font, Brushes.Black, 5f, 8f);
			}
			else
			{
				panel_progress.Visible = false;
				filename = "";
			}
			bool flag4 = savefilenameonly == "";
			if (flag4)
			{
				savefilenameonly = text2;
			}
			string tdb4m = "hdb/" + text;
			// The working copy under hdb is made from hdb2 only when it is missing, so edits
			// already made in hdb survive later runs.
			bool flag5 = !File.Exists(tdb4m);
			if (flag5)
			{
				File.Copy("hdb2/" + text, tdb4m, true);
			}
			List<string> all_alist = new List<string>();
			// The header row uses "も" as the column separator, the same separator every data row
			// uses below. Five header names pair with rows that carry four values and a trailing
			// empty fifth cell.
			all_alist.Add("과목も단원も학습내용も준비물も비고");
			List<string> list = new List<string>(1000);
			List<string> list2 = new List<string>(1000);
			List<string> list3 = new List<string>(1000);
			List<string> list4 = new List<string>(1000);
			OleDbConnection oleDbConnection = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=sj1.mdb");
			oleDbConnection.Open();
			OleDbConnection oleDbConnection2 = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=sj2.mdb");
			oleDbConnection2.Open();
			foreach (string text3 in subtlist)
			{
				// Subject keys are also table names in sj1.mdb and sj2.mdb; a one-letter key is
				// also the subj value in table 행.
				string str = this.fix_subjname_jd(text3);
				bool flag6 = hakgi == "0" || hakgi == "1";
				if (flag6)
				{
					string text4 = str;
					bool flag7 = hakgi == "0";
					if (flag7)
					{
						// When both terms are listed together, each subject cell carries its term
						// so the two halves can be told apart.
						text4 += "\r\n(1학기)";
					}
					string cmdText = "Select sdan, ssub, sjun From " + text3 + " order by sno";
					OleDbCommand oleDbCommand = new OleDbCommand(cmdText, oleDbConnection);
					OleDbDataReader oleDbDataReader = oleDbCommand.ExecuteReader();
					while (oleDbDataReader.Read())
					{
						string text5 = oleDbDataReader[0].ToString();
						string text6 = oleDbDataReader[2].ToString();
						bool flag8 = text6 != "";
						if (flag8)
						{
							string continue_nae = Class1.get_continue_nae(oleDbDataReader[1].ToString());
							// The "レ"-joined key covers subject, unit, content and material. An
							// identical material row from the subject table and from 행 is
							// therefore added once. The display row uses "も" and the subject's
							// display name instead.
							string item = text3 + "レ" + text5 + "レ" + continue_nae + "レ" + text6;
							bool flag9 = !list.Contains(item);
							if (flag9)
							{
								list.Add(item);
								all_alist.Add(string.Concat(new string[]
								{
									text4,
									"も",
									text5,
									"も",
									continue_nae,
									"も",
									text6,
									"も"
								}));
							}
						}
						// Only one-letter subjects have rows in 행. list3 makes sure each unit runs
						// this per-unit lookup once per subject, so a unit with many rows in
						// its subject table does not repeat the query.
						bool flag10 = text3.Length == 1 && !list3.Contains(text3 + "レ" + text5);
						if (flag10)
						{
							list3.Add(text3 + "レ" + text5);
							// Apostrophes are doubled before they go into the SQL literal. The
							// table name spliced into the FROM clause above gets no such
							// treatment.
							string text7 = "Select nae, sjun From 행 where subj = '" + text3.Replace("'", "''") + "' and sdan = '" + text5.Replace("'", "''") + "' order by sgno";
							bool flag11 = text3 == "창";
							if (flag11)
							{
								// "창" and "통" have no 행 rows of their own; they gather the rows of
								// the listed member subjects.
								text7 = "Select nae, sjun From 행 where subj in ('자', '동', '봉', '진', '안') and sdan = '" + text5.Replace("'", "''") + "' order by sgno";
							}
							else
							{
								bool flag12 = text3 == "통";
								if (flag12)
								{
									text7 = "Select nae, sjun From 행 where subj in ('바', '슬', '즐') and sdan = '" + text5.Replace("'", "''") + "' order by sgno";
								}
							}
							OleDbCommand oleDbCommand2 = new OleDbCommand(text7, oleDbConnection);
							OleDbDataReader oleDbDataReader2 = oleDbCommand2.ExecuteReader();
							while (oleDbDataReader2.Read())
							{
								string text8 = oleDbDataReader2[1].ToString();
								bool flag13 = text8 != "";
								if (flag13)
								{
									string continue_nae2 = Class1.get_continue_nae(oleDbDataReader2[0].ToString());
									string item2 = string.Concat(new string[]
									{
										text3,
										"レ",
										text5,
										"レ",
										continue_nae2,
										"レ",
										text8
									});
									bool flag14 = !list.Contains(item2);
									if (flag14)
									{
										list.Add(item2);
										all_alist.Add(string.Concat(new string[]
										{
											text4,
											"も",
											text5,
											"も",
											continue_nae2,
											"も",
											text8,
											"も"
										}));
									}
								}
							}
							oleDbDataReader2.Close();
						}
					}
					oleDbDataReader.Close();
					// After the subject table is read, this second pass adds 행 units that never
					// appeared in it. A unit already in list3 is skipped, so each new unit adds
					// only its first row that has a material.
					bool flag15 = text3.Length == 1;
					if (flag15)
					{
						cmdText = "Select sdan, nae, sjun From 행 where subj = '" + text3.Replace("'", "''") + "'  order by sgno";
						bool flag16 = text3 == "창";
						if (flag16)
						{
							cmdText = "Select sdan, nae, sjun From 행 where subj in ('자', '동', '봉', '진', '안') order by sgno";
						}
						else
						{
							bool flag17 = text3 == "통";
							if (flag17)
							{
								cmdText = "Select sdan, nae, sjun From 행 where subj in ('바', '슬', '즐') order by sgno";
							}
						}
						OleDbCommand oleDbCommand3 = new OleDbCommand(cmdText, oleDbConnection);
						oleDbDataReader = oleDbCommand3.ExecuteReader();
						while (oleDbDataReader.Read())
						{
							string text9 = oleDbDataReader[2].ToString();
							bool flag18 = text9 != "";
							if (flag18)
							{
								string text10 = oleDbDataReader[0].ToString();
								bool flag19 = !list3.Contains(text3 + "レ" + text10);
								if (flag19)
								{
									list3.Add(text3 + "レ" + text10);
									string continue_nae3 = Class1.get_continue_nae(oleDbDataReader[1].ToString());
									string item3 = string.Concat(new string[]
									{
										text3,
										"レ",
										text10,
										"レ",
										continue_nae3,
										"レ",
										text9
									});
									bool flag20 = !list.Contains(item3);
									if (flag20)
									{
										list.Add(item3);
										all_alist.Add(string.Concat(new string[]
										{
											text4,
											"も",
											text10,
											"も",
											continue_nae3,
											"も",
											text9,
											"も"
										}));
									}
								}
							}
						}
						oleDbDataReader.Close();
					}
				}
				// This mirrors the term-1 block against sj2.mdb. It uses its own list2 and list4,
				// so term-2 rows are deduplicated apart from term-1 rows; the same material can
				// appear once under each term.
				bool flag21 = hakgi == "0" || hakgi == "2";
				if (flag21)
				{
					string text11 = str;
					bool flag22 = hakgi == "0";
					if (flag22)
					{
						text11 += "\r\n(2학기)";
					}
					string cmdText2 = "Select sdan, ssub, sjun From " + text3 + " order by sno";
					OleDbCommand oleDbCommand4 = new OleDbCommand(cmdText2, oleDbConnection2);
					OleDbDataReader oleDbDataReader3 = oleDbCommand4.ExecuteReader();
					while (oleDbDataReader3.Read())
					{
						string text12 = oleDbDataReader3[0].ToString();
						string text13 = oleDbDataReader3[2].ToString();
						bool flag23 = text13 != "";
						if (flag23)
						{
							string continue_nae4 = Class1.get_continue_nae(oleDbDataReader3[1].ToString());
							string item4 = text3 + "レ" + text12 + "レ" + continue_nae4 + "レ" + text13;
							bool flag24 = !list2.Contains(item4);
							if (flag24)
							{
								list2.Add(item4);
								all_alist.Add(string.Concat(new string[]
								{
									text11,
									"も",
									text12,
									"も",
									continue_nae4,
									"も",
									text13,
									"も"
								}));
							}
						}
						bool flag25 = text3.Length == 1 && !list4.Contains(text3 + "レ" + text12);
						if (flag25)
						{
							list4.Add(text3 + "レ" + text12);
							string text14 = "Select nae, sjun From 행 where subj = '" + text3.Replace("'", "''") + "' and sdan = '" + text12.Replace("'", "''") + "' order by sgno";
							bool flag26 = text3 == "창";
							if (flag26)
							{
								text14 = "Select nae, sjun From 행 where subj in ('자', '동', '봉', '진', '안') and sdan = '" + text12.Replace("'", "''") + "' order by sgno";
							}
							else
							{
								bool flag27 = text3 == "통";
								if (flag27)
								{
									text14 = "Select nae, sjun From 행 where subj in ('바', '슬', '즐') and sdan = '" + text12.Replace("'", "''") + "' order by sgno";
								}
							}
							OleDbCommand oleDbCommand5 = new OleDbCommand(text14, oleDbConnection2);
							OleDbDataReader oleDbDataReader4 = oleDbCommand5.ExecuteReader();
							while (oleDbDataReader4.Read())
							{
								string text15 = oleDbDataReader4[1].ToString();
								bool flag28 = text15 != "";
								if (flag28)
								{
									string continue_nae5 = Class1.get_continue_nae(oleDbDataReader4[0].ToString());
									string item5 = string.Concat(new string[]
									{
										text3,
										"レ",
										text12,
										"レ",
										continue_nae5,
										"レ",
										text15
									});
									bool flag29 = !list2.Contains(item5);
									if (flag29)
									{
										list2.Add(item5);
										all_alist.Add(string.Concat(new string[]
										{
											text11,
											"も",
											text12,
											"も",
											continue_nae5,
											"も",
											text15,
											"も"
										}));
									}
								}
							}
							oleDbDataReader4.Close();
						}
					}
					oleDbDataReader3.Close();
					bool flag30 = text3.Length == 1;
					if (flag30)
					{
						cmdText2 = "Select sdan, nae, sjun From 행 where subj = '" + text3.Replace("'", "''") + "'  order by sgno";
						bool flag31 = text3 == "창";
						if (flag31)
						{
							cmdText2 = "Select sdan, nae, sjun From 행 where subj in ('자', '동', '봉', '진', '안') order by sgno";
						}
						else
						{
							bool flag32 = text3 == "통";
							if (flag32)
							{
								cmdText2 = "Select sdan, nae, sjun From 행 where subj in ('바', '슬', '즐') order by sgno";
							}
						}
						OleDbCommand oleDbCommand6 = new OleDbCommand(cmdText2, oleDbConnection2);
						oleDbDataReader3 = oleDbCommand6.ExecuteReader();
						while (oleDbDataReader3.Read())
						{
							string text16 = oleDbDataReader3[2].ToString();
							bool flag33 = text16 != "";
							if (flag33)
							{
								string text17 = oleDbDataReader3[0].ToString();
								bool flag34 = !list4.Contains(text3 + "レ" + text17);
								if (flag34)
								{
									list4.Add(text3 + "レ" + text17);
									string continue_nae6 = Class1.get_continue_nae(oleDbDataReader3[1].ToString());
									string item6 = string.Concat(new string[]
									{
										text3,
										"レ",
										text17,
										"レ",
										continue_nae6,
										"レ",
										text16
									});
									bool flag35 = !list2.Contains(item6);
									if (flag35)
									{
										list2.Add(item6);
										all_alist.Add(string.Concat(new string[]
										{
											text11,
											"も",
											text17,
											"も",
											continue_nae6,
											"も",
											text16,
											"も"
										}));
									}
								}
							}
						}
						oleDbDataReader3.Close();
					}
				}
			}
			oleDbConnection.Close();
			oleDbConnection2.Close();
			List<string> amal_r_alist = new List<string>();
			List<string> amal_r_arr_alist = new List<string>();
			// amal_r_alist holds placeholder text in the form and amal_r_arr_alist holds its
			// replacement at the same index, so the two lists must be kept in step.
			amal_r_alist.Add("20○○학년도");
			amal_r_arr_alist.Add(inicls.IniControl.getIni(".\\inis.ini", "ayear", "ayear") + "학년도");
			amal_r_alist.Add("○학기");
			amal_r_arr_alist.Add("");
			amal_r_alist.Add("○학년 ○반");
			string value = inicls.IniControl.getIni(".\\usd.ini", "login", "ayear");
			// A class grade of "0" in usd.ini is shown as "전담:" followed by the aban value, not as
			// a grade and class.
			bool flag36 = value == "0";
			if (flag36)
			{
				amal_r_arr_alist.Add("전담: " + inicls.IniControl.getIni(".\\usd.ini", "login", "aban"));
			}
			else
			{
				amal_r_arr_alist.Add(value + "학년 " + inicls.IniControl.getIni(".\\usd.ini", "login", "aban") + "반");
			}
			amal_r_alist.Add("▶○총");
			amal_r_arr_alist.Add("");
			List<string> list5 = new List<string>();
			List<string> list6 = new List<string>();
			// Seven is the default for the line-count argument of the fill routine. An open edit
			// file's own setting replaces it unless that setting is -1.
			int num = 7;
			bool flag37 = edit_adjmaxnum != -1;
			if (flag37)
			{
				num = edit_adjmaxnum;
			}
			bool val = true;
			bool flag38 = edit_filename != "";
			if (flag38)
			{
				val = edit_adjheight;
			}
			// One is taken off for the header row. For example, 20 material rows give a maximum of
			// 10 + 20 + 7 = 37.
			int num2 = all_alist.Count - 1;
			progressBar1.Maximum = 10 + num2 + num;
			int num3 = progressBar1.Maximum - progressBar1.Value;
			// This is integer division, and Value is at most Maximum, so the result is 1 only when
			// Value is 0 and 0 otherwise.
			proplusvalue = num3 / progressBar1.Maximum;
			bool flag39 = edit_filename != "";
			if (flag39)
			{
				FormSendEvent_max(progressBar1.Maximum);
			}
			// Cells in the subject and unit columns are the ones the fill routine treats as
			// duplicates across consecutive rows.
			string _field_dupnobuho = "과목^단원";
			this.make_line_set_field_load_db3m(all_alist, text, "", amal_r_alist, amal_r_arr_alist, val, num, _field_dupnobuho, "과목", "3", "", null, null, this.edit_past_clipboard, this.edit_dell_clipboard, "", false, pjj, "", list5, list6, 0, this.axHwpCtrl1, filename, graphics, null, true);
			bool flag40 = graphics != null;
			if (flag40)
			{
				graphics.Dispose();
			}
			bool flag41 = savefilename != "";
			if (flag41)
			{
				this.axHwpCtrl1.SaveAs(savefilename);
			}
			progressBar1.Value = progressBar1.Maximum;
			panel_progress.Visible = false;
			Cursor.Current = Cursors.Default;
		}

		/// <summary>
		/// A one-letter key is turned into its long name by Class1.convert_tolongname. A longer key
		/// needs an underscore: for "ab_cd" the result is "a-c-b", made from the key's first
		/// character, the first character after the first underscore, and the key's second
		/// character. A key with no underscore gives "".
		/// </summary>
		private string fix_subjname_jd(string sub)
		{
			string result = "";
			bool flag = sub.Length == 1;
			if (flag)
			{
				result = Class1.convert_tolongname(sub);
			}
			else
			{
				string[] array = sub.Split(new char[]
				{
					'_'
				});
				bool flag2 = array.Length >= 2;
				if (flag2)
				{
					result = string.Concat(new string[]
					{
						sub[0].ToString(),
						"-",
						array[1][0].ToString(),
						"-",
						sub[1].ToString()
					});
				}
			}
			return result;
		}

		/// <summary>
		/// Fills one pupil's term-end comment form from table ban in Conn. studentno is spliced as
		/// a number into the WHERE clause, so it must be a single pupil number and not a comma
		/// list.
		/// </summary>
		public void save_subjmal2num(string damim, string schoolname, string hakyun, string ban, string hakgi, string[] asubj, string studentno, string title, string savefilename, OleDbConnection Conn)
		{
			Cursor.Current = Cursors.WaitCursor;
			List<string> nos_alist = new List<string>(studentno.Split(new char[]
			{
				','
			}));
			string text = "";
			string pjj = "";
			string filename = "";
			Graphics graphics = this.panel_progress.CreateGraphics();
			// text is always "" at this point, so the built-in prefix, database path and banner
			// are always used.
			bool flag = text == "";
			if (flag)
			{
				text = "$0_subjmal2_" + hakgi;
				pjj = "hdb/subjmal2";
				filename = (savefilenameonly = title);
				this.progressBar1.Value = 0;
				this.panel_progress.Visible = true;
				filename = "《 " + filename + " 》양식을 작성하고 있습니다.";
				graphics.DrawString(filename, Font, Brushes.Black, 5f, 8f);
			}
			List<string> all_alist = new List<string>();
			all_alist.Add("과목も학기말의견");
			string text2 = "ban";
			List<string> list = new List<string>(asubj);
			string text3 = "";
			foreach (string text4 in list)
			{
				bool flag2 = text4 != "";
				if (flag2)
				{
					// The column read is the subject key with the term appended. A blank entry in
					// asubj is skipped. If no pupil matches bno, the subject adds no row and the
					// name stays "".
					string cmdText = "Select bname, " + text4 + hakgi + " From " + text2 + " Where bno = " + studentno;
					OleDbCommand oleDbCommand = new OleDbCommand(cmdText, Conn);
					OleDbDataReader oleDbDataReader = oleDbCommand.ExecuteReader();
					while (oleDbDataReader.Read())
					{
						// The pupil name is taken from the first row read and kept for later
						// subjects.
						bool flag3 = text3 == "";
						if (flag3)
						{
							text3 = oleDbDataReader[0].ToString();
						}
						all_alist.Add(text4 + "も" + this.fix_enddot(oleDbDataReader[1].ToString()));
					}
					oleDbDataReader.Close();
				}
			}
			List<string> amal_r_alist = new List<string>();
			List<string> amal_r_arr_alist = new List<string>();
			amal_r_alist.Add("담임:○○○");
			amal_r_arr_alist.Add("담임: " + damim);
			amal_r_alist.Add("이름:○○○");
			amal_r_arr_alist.Add("이름: " + text3);
			amal_r_alist.Add("○○초등학교");
			amal_r_arr_alist.Add(schoolname + "초등학교");
			amal_r_alist.Add("○○ 학기말 종합의견");
			amal_r_arr_alist.Add(title);
			amal_r_alist.Add("○학년");
			amal_r_arr_alist.Add(hakyun + "학년");
			amal_r_alist.Add("○반");
			amal_r_arr_alist.Add(ban + "반");
			amal_r_alist.Add("○번");
			amal_r_arr_alist.Add(studentno + "번");
			List<string> list2 = new List<string>();
			List<string> list3 = new List<string>();
			List<string> list4 = new List<string>();
			int num = 3;
			bool flag4 = edit_adjmaxnum != -1;
			if (flag4)
			{
				num = edit_adjmaxnum;
			}
			bool val = true;
			bool flag5 = edit_filename != "";
			if (flag5)
			{
				val = edit_adjheight;
			}
			int num2 = all_alist.Count - 1;
			progressBar1.Maximum = 10 + num2 + num;
			int num3 = progressBar1.Maximum - progressBar1.Value;
			proplusvalue = num3 / progressBar1.Maximum;
			bool flag6 = edit_filename != "";
			if (flag6)
			{
				FormSendEvent_max(progressBar1.Maximum);
			}
			this.make_line_set_field_load_db3m(all_alist, pjj, "", amal_r_alist, amal_r_arr_alist, val, num, "", "", "", "", null, null, this.edit_past_clipboard, this.edit_dell_clipboard, "", true, text, "", list2, list3, 1, this.axHwpCtrl1, filename, graphics, list4);
			// After filling, field "##0" is renamed to the prefix plus "_n", which marks the
			// pupil's block in the merged document.
			this.axHwpCtrl1.MoveToField("##0");
			this.axHwpCtrl1.SetCurFieldName(text + "_n");
			bool flag7 = graphics != null;
			if (flag7)
			{
				graphics.Dispose();
			}
			bool flag8 = savefilename != "";
			if (flag8)
			{
				this.axHwpCtrl1.SaveAs(savefilename);
			}
			this.progressBar1.Value = this.progressBar1.Maximum;
			this.panel_progress.Visible = false;
			Cursor.Current = Cursors.Default;
		}

		/// <summary>
		/// Writes one file per comma-separated pupil number into the merge folder, then merges them
		/// into savefilename. If make_hap_dir returns "", nothing is written.
		/// </summary>
		public void save_subjmal2(string hakgi, string[] asubj, string studentno, string title, string savefilename)
		{
			this.Text = title;
			string hap_dir = this.make_hap_dir();
			bool flag = hap_dir == "";
			if (!flag)
			{
				string[] array = studentno.Split(new char[]
				{
					','
				});
				string value = inicls.IniControl.getIni(".\\usd.ini", "login", "aname");
				string value2 = inicls.IniControl.getIni(".\\usd.ini", "login", "ahak2");
				string value3 = inicls.IniControl.getIni(".\\usd.ini", "login", "ayear");
				string value4 = inicls.IniControl.getIni(".\\usd.ini", "login", "aban");
				this.panel_progress2.Visible = true;
				this.progressBar2.Maximum = array.Length;
				this.progressBar2.Value = 0;
				Graphics graphics = this.panel_progress2.CreateGraphics();
				OleDbConnection oleDbConnection = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=bname.mdb");
				oleDbConnection.Open();
				int num = 1;
				foreach (string text in array)
				{
					// When the panel is hidden, progress drawing is skipped, but every pupil is
					// still processed. Drawing errors are swallowed so that a drawing failure
					// cannot stop the batch.
					bool flag2 = this.panel_progress2.Visible;
					if (flag2)
					{
						try
						{
							this.progressBar2.Value++;
							string s = "전체 진행 상황  [ " + num.ToString() + " / " + array.Length.ToString() + " ] .....";
							this.panel_progress2.Refresh();
							graphics.DrawString(s, Font, Brushes.Black, 5f, 8f);
						}
						catch
						{
						}
					}
					// Each pupil file is named by conv_2num of the pupil number inside the merge
					// folder. The merge takes the files from that folder.
					this.save_subjmal2num(value, value2, value3, value4, hakgi, asubj, text, title, hap_dir + "\\" + this.conv_2num(text), oleDbConnection);
					num++;
				}
				oleDbConnection.Close();
				bool flag3 = this.panel_progress2.Visible;
				if (flag3)
				{
					try
					{
						this.progressBar2.Value = this.progressBar2.Maximum;
						this.panel_progress2.Visible = false;
						graphics.Dispose();
					}
					catch
					{
					}
				}
				this.hapchigi_hfile(hap_dir, savefilename, "", true, false, true);
			}
		}

		/// <summary>
		/// This is like save_subjmal3's single-pupil step in save_subjmal2num, but it also reads
		/// the overall comment column "종합" plus the term. That text is passed to the fill routine
		/// separately from the per-subject rows.
		/// </summary>
		public void save_subjmal3num(string damim, string schoolname, string hakyun, string ban, string hakgi, string[] asubj, string studentno, string title, string yymmdd, string savefilename, OleDbConnection Conn)
		{
			Cursor.Current = Cursors.WaitCursor;
			// flag is always true, so the overall-comment query always runs.
			bool flag = true;
			List<string> nos_alist = new List<string>(studentno.Split(new char[]
			{
				','
			}));
			string text = "";
			string pjj = "";
			string filename = "";
			Graphics graphics = this.panel_progress.CreateGraphics();
			bool flag2 = text == "";
			if (flag2)
			{
				text = "$0_subjmal3_" + hakgi;
				pjj = "hdb/subjmal3";
				filename = (savefilenameonly = title);
				this.progressBar1.Value = 0;
				this.panel_progress.Visible = true;
				filename = "《 " + filename + " 》양식을 작성하고 있습니다.";
				graphics.DrawString(filename, Font, Brushes.Black, 5f, 8f);
			}
			string text2 = "";
			List<string> all_alist = new List<string>();
			all_alist.Add("교과も성취수준");
			string text3 = "ban";
			List<string> list = new List<string>(asubj);
			string text4 = "";
			foreach (string text5 in list)
			{
				bool flag3 = text5 != "";
				if (flag3)
				{
					string cmdText = "Select bname, " + text5 + hakgi + " From " + text3 + " Where bno = " + studentno;
					OleDbCommand oleDbCommand = new OleDbCommand(cmdText, Conn);
					OleDbDataReader oleDbDataReader = oleDbCommand.ExecuteReader();
					while (oleDbDataReader.Read())
					{
						bool flag4 = text4 == "";
						if (flag4)
						{
							text4 = oleDbDataReader[0].ToString();
						}
						all_alist.Add(text5 + "も" + this.fix_enddot(oleDbDataReader[1].ToString()));
					}
					oleDbDataReader.Close();
				}
			}
			bool flag5 = flag;
			if (flag5)
			{
				string cmdText2 = "종합" + hakgi;
				string cmdText = "Select bname, " + cmdText2 + " From " + text3 + " Where bno = " + studentno;
				OleDbCommand oleDbCommand2 = new OleDbCommand(cmdText, Conn);
				OleDbDataReader oleDbDataReader2 = oleDbCommand2.ExecuteReader();
				// If more than one row matches, the last row's text wins; if none matches, it
				// stays "".
				while (oleDbDataReader2.Read())
				{
					text2 = this.fix_enddot(oleDbDataReader2[1].ToString());
				}
				oleDbDataReader2.Close();
			}
			List<string> amal_r_alist = new List<string>();
			List<string> amal_r_arr_alist = new List<string>();
			amal_r_alist.Add("담임:○○○");
			// The signature line gets " (인)" added, unlike the save_subjmal2num form, and the date
			// placeholder is replaced by yymmdd as given.
			amal_r_arr_alist.Add("담임: " + damim + " (인)");
			amal_r_alist.Add("이름:○○○");
			amal_r_arr_alist.Add("이름: " + text4);
			amal_r_alist.Add("○○초등학교");
			amal_r_arr_alist.Add(schoolname + "초등학교");
			amal_r_alist.Add("○○ 학기말 종합의견");
			amal_r_arr_alist.Add(title);
			amal_r_alist.Add("○학년");
			amal_r_arr_alist.Add(hakyun + "학년");
			amal_r_alist.Add("○반");
			amal_r_arr_alist.Add(ban + "반");
			amal_r_alist.Add("○번");
			amal_r_arr_alist.Add(studentno + "번");
			amal_r_alist.Add("○○○○. ○○. ○○.");
			amal_r_arr_alist.Add(yymmdd);
			List<string> list2 = new List<string>();
			List<string> list3 = new List<string>();
			List<string> list4 = new List<string>();
			int num = 5;
			bool flag6 = edit_adjmaxnum != -1;
			if (flag6)
			{
				num = edit_adjmaxnum;
			}
			bool val = true;
			bool flag7 = edit_filename != "";
			if (flag7)
			{
				val = edit_adjheight;
			}
			int num2 = all_alist.Count - 1;
			progressBar1.Maximum = 10 + num2 + num;
			int num3 = progressBar1.Maximum - progressBar1.Value;
			proplusvalue = num3 / progressBar1.Maximum;
			bool flag8 = edit_filename != "";
			if (flag8)
			{
				FormSendEvent_max(progressBar1.Maximum);
			}
			this.make_line_set_field_load_db3m_subjmal3(all_alist, pjj, "", amal_r_alist, amal_r_arr_alist, val, num, "", "", "", "", null, null, this.edit_past_clipboard, this.edit_dell_clipboard, "", true, text, "", list2, list3, 1, this.axHwpCtrl1, filename, graphics, list4, false, text2);
			this.axHwpCtrl1.MoveToField("##0");
			this.axHwpCtrl1.SetCurFieldName(text + "_n");
			bool flag9 = graphics != null;
			if (flag9)
			{
				graphics.Dispose();
			}
			bool flag10 = savefilename != "";
			if (flag10)
			{
				this.axHwpCtrl1.SaveAs(savefilename);
			}
			this.progressBar1.Value = this.progressBar1.Maximum;
			this.panel_progress.Visible = false;
			Cursor.Current = Cursors.Default;
		}

		/// <summary>
		/// This is the batch driver for the achievement form, and its order matches save_subjmal2.
		/// The same yymmdd goes onto every pupil's page.
		/// </summary>
		public void save_subjmal3(string hakgi, string[] asubj, string studentno, string title, string yymmdd, string savefilename)
		{
			this.Text = title;
			string hap_dir = this.make_hap_dir();
			bool flag = hap_dir == "";
			if (!flag)
			{
				string[] array = studentno.Split(new char[]
				{
					','
				});
				string value = inicls.IniControl.getIni(".\\usd.ini", "login", "aname");
				string value2 = inicls.IniControl.getIni(".\\usd.ini", "login", "ahak2");
				string value3 = inicls.IniControl.getIni(".\\usd.ini", "login", "ayear");
				string value4 = inicls.IniControl.getIni(".\\usd.ini", "login", "aban");
				this.panel_progress2.Visible = true;
				this.progressBar2.Maximum = array.Length;
				this.progressBar2.Value = 0;
				Graphics graphics = this.panel_progress2.CreateGraphics();
				OleDbConnection oleDbConnection = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=bname.mdb");
				oleDbConnection.Open();
				int num = 1;
				foreach (string text in array)
				{
					bool flag2 = this.panel_progress2.Visible;
					if (flag2)
					{
						try
						{
							this.progressBar2.Value++;
							string s = "전체 진행 상황  [ " + num.ToString() + " / " + array.Length.ToString() + " ] .....";
							this.panel_progress2.Refresh();
							graphics.DrawString(s, Font, Brushes.Black, 5f, 8f);
						}
						catch
						{
						}
					}
					this.save_subjmal3num(value, value2, value3, value4, hakgi, asubj, text, title, yymmdd, hap_dir + "\\" + this.conv_2num(text), oleDbConnection);
					num++;
				}
				oleDbConnection.Close();
				bool flag3 = this.panel_progress2.Visible;
				if (flag3)
				{
					try
					{
						this.progressBar2.Value = this.progressBar2.Maximum;
						this.panel_progress2.Visible = false;
						graphics.Dispose();
					}
					catch
					{
					}
				}
				this.hapchigi_hfile(hap_dir, savefilename, "", true, false, true);
			}
		}
	}
}
