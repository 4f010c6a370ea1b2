/*
 * Fills forms in the document control axHwpCtrl1 from Access databases. It builds a table of
 * subject learning materials from the term databases sj1.mdb and sj2.mdb, and per-pupil
 * end-of-term subject comment sheets from bname.mdb. Each builder collects rows as "も"-separated
 * strings behind a header row, plus two parallel lists of placeholder text and replacement text.
 * It hands these to make_line_set_field_load_db3m or its subjmal3 variant, then saves when a path
 * is given. The batch methods open one connection and call the per-pupil method for each number,
 * writing one file each into the folder from make_hap_dir, then pass that folder to
 * hapchigi_hfile. All of them share the form's progress controls, savefilenameonly and the edit_*
 * settings.
 */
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
		/// hakgi "0" reads both term databases and tags each subject cell with its term, while "1"
		/// or "2" reads only that term; any other value leaves just the header row. Each subtlist
		/// entry is used both as a table name and as the subject code in keys.
		/// </summary>
		public void p_sjjun(string hakgi, List<string> subtlist, string savefilename)
		{
			Cursor.Current = Cursors.WaitCursor;
			new g_siilsu_get.Form1(1);
			string yid;
			string dbfile;
			string filename;
			// An empty yid or dbfile means no stored form was found, so the built-in field prefix,
			// database name and title below take over.
			get_yid_dbfile_name_by_pjj("", "", false, null, out yid, out dbfile, out filename);
			if (yid == "" || dbfile == "")
			{
				yid = "$#gj_sjjun";
				dbfile = "sjjun";
				filename = (savefilenameonly = "교과 학습 준비물");
			}
			if (filename == "")
			{
				filename = (savefilenameonly = "교과 학습 준비물");
			}
			progressBar1.Maximum = 100;
			string title = filename;
			Graphics graphics = null;
			// An empty edit_filename means a visible run: the progress bar is reset and the banner
			// is drawn on panel_progress. Otherwise the panel is hidden, graphics stays null and
			// an empty banner string is passed on to the builder.
			if (edit_filename == "")
			{
				progressBar1.Value = 0;
				panel_progress.Visible = true;
				filename = "《 " + title + " 》양식을 작성하고 있습니다.";
				graphics = panel_progress.CreateGraphics();
				graphics.DrawString(filename, Font, Brushes.Black, 5f, 8f);
			}
			else
			{
				panel_progress.Visible = false;
				filename = "";
			}
			// A stored title from the lookup does not set savefilenameonly, so if it is still
			// empty here the title fills it.
			if (savefilenameonly == "")
			{
				savefilenameonly = title;
			}
			// The working copy under hdb is copied from hdb2 only when it is missing, so an
			// existing hdb copy is kept as it is.
			string tdb4m = "hdb/" + dbfile;
			if (!File.Exists(tdb4m))
			{
				File.Copy("hdb2/" + dbfile, tdb4m, true);
			}
			List<string> all_alist = new List<string>();
			// The header names five columns, but each data row supplies four values and a trailing
			// separator, so the last column of every row is left empty.
			all_alist.Add("과목も단원も학습내용も준비물も비고");
			// keys1 and keys2 hold subjレsdanレcontentレmaterial keys per term, so a material listed
			// in both the subject table and 행 is added once per term. units1 and units2 record the
			// subjectレunit pairs already looked up in 행.
			List<string> keys1 = new List<string>(1000);
			List<string> keys2 = new List<string>(1000);
			List<string> units1 = new List<string>(1000);
			List<string> units2 = new List<string>(1000);
			OleDbConnection conn_sj1 = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=sj1.mdb");
			conn_sj1.Open();
			OleDbConnection conn_sj2 = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=sj2.mdb");
			conn_sj2.Open();
			foreach (string subj in subtlist)
			{
				// The display name from fix_subjname_jd goes into the first column, while the raw
				// code is kept for table names and keys.
				string subjname = this.fix_subjname_jd(subj);
				if (hakgi == "0" || hakgi == "1")
				{
					string subj_cell = subjname;
					if (hakgi == "0")
					{
						subj_cell += "\r\n(1학기)";
					}
					// Rows come in sno order. Only rows with a non-empty sjun become table rows,
					// but the per-unit 행 check below runs for every row, including rows without a
					// material.
					string cmdText = "Select sdan, ssub, sjun From " + subj + " order by sno";
					OleDbCommand cmd = new OleDbCommand(cmdText, conn_sj1);
					OleDbDataReader reader = cmd.ExecuteReader();
					while (reader.Read())
					{
						string sdan = reader[0].ToString();
						string sjun = reader[2].ToString();
						if (sjun != "")
						{
							// The content text passes through Class1.get_continue_nae before it
							// goes into both the key and the row, so duplicates are compared on
							// the converted text.
							string nae = Class1.get_continue_nae(reader[1].ToString());
							string key = subj + "レ" + sdan + "レ" + nae + "レ" + sjun;
							if (!keys1.Contains(key))
							{
								keys1.Add(key);
								all_alist.Add(string.Concat(new string[]
								{
									subj_cell,
									"も",
									sdan,
									"も",
									nae,
									"も",
									sjun,
									"も"
								}));
							}
						}
						// Only one-letter subjects have rows in 행. units1 makes sure each unit runs
						// this per-unit lookup once per subject, so a unit with many rows in
						// its subject table does not repeat the query.
						if (subj.Length == 1 && !units1.Contains(subj + "レ" + sdan))
						{
							units1.Add(subj + "レ" + sdan);
							// Quotes in subj and sdan are doubled so the values stay inside the
							// SQL literals. 창 and 통 read the 행 rows of their listed member codes
							// instead of their own code.
							string unit_sql = "Select nae, sjun From 행 where subj = '" + subj.Replace("'", "''") + "' and sdan = '" + sdan.Replace("'", "''") + "' order by sgno";
							if (subj == "창")
							{
								unit_sql = "Select nae, sjun From 행 where subj in ('자', '동', '봉', '진', '안') and sdan = '" + sdan.Replace("'", "''") + "' order by sgno";
							}
							else
							{
								if (subj == "통")
								{
									unit_sql = "Select nae, sjun From 행 where subj in ('바', '슬', '즐') and sdan = '" + sdan.Replace("'", "''") + "' order by sgno";
								}
							}
							// The unit lookup uses the same open connection while the outer reader
							// is still open, and it is closed before the outer loop moves on.
							OleDbCommand unit_cmd = new OleDbCommand(unit_sql, conn_sj1);
							OleDbDataReader unit_reader = unit_cmd.ExecuteReader();
							while (unit_reader.Read())
							{
								string hang_sjun = unit_reader[1].ToString();
								if (hang_sjun != "")
								{
									string hang_nae = Class1.get_continue_nae(unit_reader[0].ToString());
									string key = string.Concat(new string[]
									{
										subj,
										"レ",
										sdan,
										"レ",
										hang_nae,
										"レ",
										hang_sjun
									});
									if (!keys1.Contains(key))
									{
										keys1.Add(key);
										all_alist.Add(string.Concat(new string[]
										{
											subj_cell,
											"も",
											sdan,
											"も",
											hang_nae,
											"も",
											hang_sjun,
											"も"
										}));
									}
								}
							}
							unit_reader.Close();
						}
					}
					reader.Close();
					// After the subject table is read, this second pass adds 행 units that never
					// appeared in it. A unit already in units1 is skipped, so each new unit adds
					// only its first row that has a material.
					if (subj.Length == 1)
					{
						cmdText = "Select sdan, nae, sjun From 행 where subj = '" + subj.Replace("'", "''") + "'  order by sgno";
						if (subj == "창")
						{
							cmdText = "Select sdan, nae, sjun From 행 where subj in ('자', '동', '봉', '진', '안') order by sgno";
						}
						else
						{
							if (subj == "통")
							{
								cmdText = "Select sdan, nae, sjun From 행 where subj in ('바', '슬', '즐') order by sgno";
							}
						}
						OleDbCommand hang_cmd = new OleDbCommand(cmdText, conn_sj1);
						reader = hang_cmd.ExecuteReader();
						while (reader.Read())
						{
							string sjun = reader[2].ToString();
							if (sjun != "")
							{
								string sdan = reader[0].ToString();
								if (!units1.Contains(subj + "レ" + sdan))
								{
									units1.Add(subj + "レ" + sdan);
									string nae = Class1.get_continue_nae(reader[1].ToString());
									string key = string.Concat(new string[]
									{
										subj,
										"レ",
										sdan,
										"レ",
										nae,
										"レ",
										sjun
									});
									if (!keys1.Contains(key))
									{
										keys1.Add(key);
										all_alist.Add(string.Concat(new string[]
										{
											subj_cell,
											"も",
											sdan,
											"も",
											nae,
											"も",
											sjun,
											"も"
										}));
									}
								}
							}
						}
						reader.Close();
					}
				}
				// This mirrors the term-1 block against sj2.mdb. It uses its own keys2 and units2,
				// so term-2 rows are deduplicated apart from term-1 rows; the same material can
				// appear once under each term.
				if (hakgi == "0" || hakgi == "2")
				{
					string subj_cell = subjname;
					if (hakgi == "0")
					{
						subj_cell += "\r\n(2학기)";
					}
					// Identical queries to the term-1 block, run on conn_sj2, so subj_cell carries
					// the (2학기) tag when both terms are read.
					string cmdText = "Select sdan, ssub, sjun From " + subj + " order by sno";
					OleDbCommand cmd = new OleDbCommand(cmdText, conn_sj2);
					OleDbDataReader reader = cmd.ExecuteReader();
					while (reader.Read())
					{
						string sdan = reader[0].ToString();
						string sjun = reader[2].ToString();
						if (sjun != "")
						{
							string nae = Class1.get_continue_nae(reader[1].ToString());
							string key = subj + "レ" + sdan + "レ" + nae + "レ" + sjun;
							if (!keys2.Contains(key))
							{
								keys2.Add(key);
								all_alist.Add(string.Concat(new string[]
								{
									subj_cell,
									"も",
									sdan,
									"も",
									nae,
									"も",
									sjun,
									"も"
								}));
							}
						}
						if (subj.Length == 1 && !units2.Contains(subj + "レ" + sdan))
						{
							units2.Add(subj + "レ" + sdan);
							string unit_sql = "Select nae, sjun From 행 where subj = '" + subj.Replace("'", "''") + "' and sdan = '" + sdan.Replace("'", "''") + "' order by sgno";
							if (subj == "창")
							{
								unit_sql = "Select nae, sjun From 행 where subj in ('자', '동', '봉', '진', '안') and sdan = '" + sdan.Replace("'", "''") + "' order by sgno";
							}
							else
							{
								if (subj == "통")
								{
									unit_sql = "Select nae, sjun From 행 where subj in ('바', '슬', '즐') and sdan = '" + sdan.Replace("'", "''") + "' order by sgno";
								}
							}
							OleDbCommand unit_cmd = new OleDbCommand(unit_sql, conn_sj2);
							OleDbDataReader unit_reader = unit_cmd.ExecuteReader();
							while (unit_reader.Read())
							{
								string hang_sjun = unit_reader[1].ToString();
								if (hang_sjun != "")
								{
									string hang_nae = Class1.get_continue_nae(unit_reader[0].ToString());
									string key = string.Concat(new string[]
									{
										subj,
										"レ",
										sdan,
										"レ",
										hang_nae,
										"レ",
										hang_sjun
									});
									if (!keys2.Contains(key))
									{
										keys2.Add(key);
										all_alist.Add(string.Concat(new string[]
										{
											subj_cell,
											"も",
											sdan,
											"も",
											hang_nae,
											"も",
											hang_sjun,
											"も"
										}));
									}
								}
							}
							unit_reader.Close();
						}
					}
					reader.Close();
					if (subj.Length == 1)
					{
						cmdText = "Select sdan, nae, sjun From 행 where subj = '" + subj.Replace("'", "''") + "'  order by sgno";
						if (subj == "창")
						{
							cmdText = "Select sdan, nae, sjun From 행 where subj in ('자', '동', '봉', '진', '안') order by sgno";
						}
						else
						{
							if (subj == "통")
							{
								cmdText = "Select sdan, nae, sjun From 행 where subj in ('바', '슬', '즐') order by sgno";
							}
						}
						OleDbCommand hang_cmd = new OleDbCommand(cmdText, conn_sj2);
						reader = hang_cmd.ExecuteReader();
						while (reader.Read())
						{
							string sjun = reader[2].ToString();
							if (sjun != "")
							{
								string sdan = reader[0].ToString();
								if (!units2.Contains(subj + "レ" + sdan))
								{
									units2.Add(subj + "レ" + sdan);
									string nae = Class1.get_continue_nae(reader[1].ToString());
									string key = string.Concat(new string[]
									{
										subj,
										"レ",
										sdan,
										"レ",
										nae,
										"レ",
										sjun
									});
									if (!keys2.Contains(key))
									{
										keys2.Add(key);
										all_alist.Add(string.Concat(new string[]
										{
											subj_cell,
											"も",
											sdan,
											"も",
											nae,
											"も",
											sjun,
											"も"
										}));
									}
								}
							}
						}
						reader.Close();
					}
				}
			}
			// Both connections stay open for every subject and are closed only after the whole
			// subject loop finishes.
			conn_sj1.Close();
			conn_sj2.Close();
			// amal_r_alist holds placeholder text and amal_r_arr_alist its replacement at the same
			// index, so both lists must grow in step. The term placeholder and ▶○총 are replaced
			// with empty text.
			List<string> amal_r_alist = new List<string>();
			List<string> amal_r_arr_alist = new List<string>();
			amal_r_alist.Add("20○○학년도");
			amal_r_arr_alist.Add(inicls.IniControl.getIni(".\\inis.ini", "ayear", "ayear") + "학년도");
			amal_r_alist.Add("○학기");
			amal_r_arr_alist.Add("");
			amal_r_alist.Add("○학년 ○반");
			// An ayear of "0" in usd.ini is labelled as a subject teacher using aban. Otherwise,
			// for example, ayear 3 and aban 2 give "3학년 2반".
			string ayear = inicls.IniControl.getIni(".\\usd.ini", "login", "ayear");
			if (ayear == "0")
			{
				amal_r_arr_alist.Add("전담: " + inicls.IniControl.getIni(".\\usd.ini", "login", "aban"));
			}
			else
			{
				amal_r_arr_alist.Add(ayear + "학년 " + inicls.IniControl.getIni(".\\usd.ini", "login", "aban") + "반");
			}
			amal_r_alist.Add("▶○총");
			amal_r_arr_alist.Add("");
			List<string> st_old2 = new List<string>();
			List<string> st_new2 = new List<string>();
			// The default of 7 is overridden unless edit_adjmaxnum is -1. user_adjheight follows
			// edit_adjheight only when an existing file is being edited.
			int user_maxnum = 7;
			if (edit_adjmaxnum != -1)
			{
				user_maxnum = edit_adjmaxnum;
			}
			bool user_adjheight = true;
			if (edit_filename != "")
			{
				user_adjheight = edit_adjheight;
			}
			// The count leaves out the header row. For example, 40 data rows plus the header give
			// alist_count 40 and a Maximum of 10 + 40 + 7 = 57.
			int alist_count = all_alist.Count - 1;
			progressBar1.Maximum = 10 + alist_count + user_maxnum;
			// prepos / Maximum is integer division. With Value 0 it is 57 / 57 = 1, and with any
			// Value above 0 it is 0.
			int prepos = progressBar1.Maximum - progressBar1.Value;
			proplusvalue = prepos / progressBar1.Maximum;
			if (edit_filename != "")
			{
				// In edit mode the new maximum is also reported through FormSendEvent_max.
				FormSendEvent_max(progressBar1.Maximum);
			}
			string _field_dupnobuho = "과목^단원";
			// The builder receives all rows, the form database name, the placeholder pairs, the
			// banner text and graphics. graphics is disposed only after it returns.
			this.make_line_set_field_load_db3m(all_alist, dbfile, "", amal_r_alist, amal_r_arr_alist, user_adjheight, user_maxnum, _field_dupnobuho, "과목", "3", "", null, null, this.edit_past_clipboard, this.edit_dell_clipboard, "", false, yid, "", st_old2, st_new2, 0, this.axHwpCtrl1, filename, graphics, null, true);
			if (graphics != null)
			{
				graphics.Dispose();
			}
			// With an empty savefilename the result stays only in the document control.
			if (savefilename != "")
			{
				this.axHwpCtrl1.SaveAs(savefilename);
			}
			progressBar1.Value = progressBar1.Maximum;
			panel_progress.Visible = false;
			Cursor.Current = Cursors.Default;
		}

		/// <summary>
		/// A one-letter code goes through Class1.convert_tolongname. Otherwise, for example,
		/// "ab_cd" splits into "ab" and "cd" and gives "a-c-b": the first char, the first char
		/// after '_', then the second char. A code with no '_' gives "".
		/// </summary>
		private string fix_subjname_jd(string sub)
		{
			string result = "";
			if (sub.Length == 1)
			{
				result = Class1.convert_tolongname(sub);
			}
			else
			{
				string[] parts = sub.Split(new char[]
				{
					'_'
				});
				if (parts.Length >= 2)
				{
					result = string.Concat(new string[]
					{
						sub[0].ToString(),
						"-",
						parts[1][0].ToString(),
						"-",
						sub[1].ToString()
					});
				}
			}
			return result;
		}

		/// <summary>
		/// Builds one pupil's sheet. studentno goes unquoted into the WHERE clause and into the "번"
		/// label, so it should be a single number; the batch caller passes one entry at a time.
		/// Conn is owned and closed by the caller.
		/// </summary>
		public void save_subjmal2num(string damim, string schoolname, string hakyun, string ban, string hakgi, string[] asubj, string studentno, string title, string savefilename, OleDbConnection Conn)
		{
			Cursor.Current = Cursors.WaitCursor;
			List<string> nos_alist = new List<string>(studentno.Split(new char[]
			{
				','
			}));
			string yid = "";
			string dbfile = "";
			string filename = "";
			Graphics graphics = this.panel_progress.CreateGraphics();
			// yid is always "" at this point, so the built-in prefix, database path and banner
			// are always used.
			if (yid == "")
			{
				yid = "$0_subjmal2_" + hakgi;
				dbfile = "hdb/subjmal2";
				filename = (savefilenameonly = title);
				this.progressBar1.Value = 0;
				this.panel_progress.Visible = true;
				filename = "《 " + filename + " 》양식을 작성하고 있습니다.";
				graphics.DrawString(filename, Font, Brushes.Black, 5f, 8f);
			}
			List<string> all_alist = new List<string>();
			all_alist.Add("과목も학기말의견");
			string table = "ban";
			List<string> subjs = new List<string>(asubj);
			string bname = "";
			foreach (string subj in subjs)
			{
				if (subj != "")
				{
					// The column name is the subject code joined to the term, for example subject
					// 국 with hakgi 1 reads column 국1.
					string cmdText = "Select bname, " + subj + hakgi + " From " + table + " Where bno = " + studentno;
					OleDbCommand cmd = new OleDbCommand(cmdText, Conn);
					OleDbDataReader reader = cmd.ExecuteReader();
					while (reader.Read())
					{
						// bname is taken from the first row returned and is not overwritten by
						// later subjects. If no row matches bno, the name stays empty and that
						// subject adds no row.
						if (bname == "")
						{
							bname = reader[0].ToString();
						}
						// fix_enddot is applied to each comment before it becomes the second
						// column of the row.
						all_alist.Add(subj + "も" + this.fix_enddot(reader[1].ToString()));
					}
					reader.Close();
				}
			}
			List<string> amal_r_alist = new List<string>();
			List<string> amal_r_arr_alist = new List<string>();
			// Each placeholder is paired with its replacement by index; for example, "○번" becomes
			// the pupil number followed by 번.
			amal_r_alist.Add("담임:○○○");
			amal_r_arr_alist.Add("담임: " + damim);
			amal_r_alist.Add("이름:○○○");
			amal_r_arr_alist.Add("이름: " + bname);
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
			List<string> st_old2 = new List<string>();
			List<string> st_new2 = new List<string>();
			List<string> dellfield = new List<string>();
			// The default of 3 applies unless edit_adjmaxnum overrides it, the same rule as in
			// p_sjjun.
			int user_maxnum = 3;
			if (edit_adjmaxnum != -1)
			{
				user_maxnum = edit_adjmaxnum;
			}
			bool user_adjheight = true;
			if (edit_filename != "")
			{
				user_adjheight = edit_adjheight;
			}
			int alist_count = all_alist.Count - 1;
			progressBar1.Maximum = 10 + alist_count + user_maxnum;
			int prepos = progressBar1.Maximum - progressBar1.Value;
			proplusvalue = prepos / progressBar1.Maximum;
			if (edit_filename != "")
			{
				FormSendEvent_max(progressBar1.Maximum);
			}
			this.make_line_set_field_load_db3m(all_alist, dbfile, "", amal_r_alist, amal_r_arr_alist, user_adjheight, user_maxnum, "", "", "", "", null, null, this.edit_past_clipboard, this.edit_dell_clipboard, "", true, yid, "", st_old2, st_new2, 1, this.axHwpCtrl1, filename, graphics, dellfield);
			// After the form is filled, the caret moves to field ##0 and that field is renamed yid
			// + "_n", for example $0_subjmal2_1_n for hakgi 1.
			this.axHwpCtrl1.MoveToField("##0");
			this.axHwpCtrl1.SetCurFieldName(yid + "_n");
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

		/// <summary>
		/// Runs the per-pupil builder for each comma-separated number in studentno. An empty folder
		/// from make_hap_dir means nothing is built or saved.
		/// </summary>
		public void save_subjmal2(string hakgi, string[] asubj, string studentno, string title, string savefilename)
		{
			this.Text = title;
			string hap_dir = this.make_hap_dir();
			if (hap_dir != "")
			{
				string[] nos = studentno.Split(new char[]
				{
					','
				});
				// Teacher name, school, grade and class are read from usd.ini once and reused for
				// every pupil.
				string damim = inicls.IniControl.getIni(".\\usd.ini", "login", "aname");
				string schoolname = inicls.IniControl.getIni(".\\usd.ini", "login", "ahak2");
				string hakyun = inicls.IniControl.getIni(".\\usd.ini", "login", "ayear");
				string ban = inicls.IniControl.getIni(".\\usd.ini", "login", "aban");
				this.panel_progress2.Visible = true;
				this.progressBar2.Maximum = nos.Length;
				this.progressBar2.Value = 0;
				Graphics graphics = this.panel_progress2.CreateGraphics();
				OleDbConnection conn = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=bname.mdb");
				conn.Open();
				int pupil_num = 1;
				foreach (string pupil_no in nos)
				{
					// Progress is drawn only while panel_progress2 stays visible, and drawing
					// errors are swallowed. Every pupil is still saved either way.
					if (this.panel_progress2.Visible)
					{
						try
						{
							// Value is raised before drawing and pupil_num starts at 1, so the
							// second of 30 pupils shows "[ 2 / 30 ]".
							this.progressBar2.Value++;
							string s = "전체 진행 상황  [ " + pupil_num.ToString() + " / " + nos.Length.ToString() + " ] .....";
							this.panel_progress2.Refresh();
							graphics.DrawString(s, Font, Brushes.Black, 5f, 8f);
						}
						catch
						{
						}
					}
					// Each pupil's sheet is saved in hap_dir under conv_2num(pupil_no), and the
					// shared bname.mdb connection is reused for every call.
					this.save_subjmal2num(damim, schoolname, hakyun, ban, hakgi, asubj, pupil_no, title, hap_dir + "\\" + this.conv_2num(pupil_no), conn);
					pupil_num++;
				}
				conn.Close();
				if (this.panel_progress2.Visible)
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
				// The folder of per-pupil files and savefilename are handed to hapchigi_hfile only
				// after the connection is closed.
				this.hapchigi_hfile(hap_dir, savefilename, "", true, false, true);
			}
		}

		/// <summary>
		/// Works like save_subjmal2num, with a separate form (subjmal3), a date placeholder, a seal
		/// mark after the teacher name and an overall comment. That comment is passed to the
		/// subjmal3 builder.
		/// </summary>
		public void save_subjmal3num(string damim, string schoolname, string hakyun, string ban, string hakgi, string[] asubj, string studentno, string title, string yymmdd, string savefilename, OleDbConnection Conn)
		{
			Cursor.Current = Cursors.WaitCursor;
			// with_jonghap is always true, so the overall-comment query always runs.
			bool with_jonghap = true;
			List<string> nos_alist = new List<string>(studentno.Split(new char[]
			{
				','
			}));
			string yid = "";
			string dbfile = "";
			string filename = "";
			Graphics graphics = this.panel_progress.CreateGraphics();
			if (yid == "")
			{
				yid = "$0_subjmal3_" + hakgi;
				dbfile = "hdb/subjmal3";
				filename = (savefilenameonly = title);
				this.progressBar1.Value = 0;
				this.panel_progress.Visible = true;
				filename = "《 " + filename + " 》양식을 작성하고 있습니다.";
				graphics.DrawString(filename, Font, Brushes.Black, 5f, 8f);
			}
			string jonghap = "";
			List<string> all_alist = new List<string>();
			all_alist.Add("교과も성취수준");
			string table = "ban";
			List<string> subjs = new List<string>(asubj);
			string bname = "";
			foreach (string subj in subjs)
			{
				if (subj != "")
				{
					string cmdText = "Select bname, " + subj + hakgi + " From " + table + " Where bno = " + studentno;
					OleDbCommand cmd = new OleDbCommand(cmdText, Conn);
					OleDbDataReader reader = cmd.ExecuteReader();
					while (reader.Read())
					{
						if (bname == "")
						{
							bname = reader[0].ToString();
						}
						all_alist.Add(subj + "も" + this.fix_enddot(reader[1].ToString()));
					}
					reader.Close();
				}
			}
			if (with_jonghap)
			{
				// The overall-comment column is 종합 joined to the term, for example 종합2 for hakgi
				// 2.
				string jonghap_col = "종합" + hakgi;
				string cmdText = "Select bname, " + jonghap_col + " From " + table + " Where bno = " + studentno;
				OleDbCommand jonghap_cmd = new OleDbCommand(cmdText, Conn);
				OleDbDataReader jonghap_reader = jonghap_cmd.ExecuteReader();
				// If several rows match bno, the last row read sets jonghap. If none match, it
				// stays empty.
				while (jonghap_reader.Read())
				{
					jonghap = this.fix_enddot(jonghap_reader[1].ToString());
				}
				jonghap_reader.Close();
			}
			List<string> amal_r_alist = new List<string>();
			List<string> amal_r_arr_alist = new List<string>();
			amal_r_alist.Add("담임:○○○");
			amal_r_arr_alist.Add("담임: " + damim + " (인)");
			amal_r_alist.Add("이름:○○○");
			amal_r_arr_alist.Add("이름: " + bname);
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
			// The date placeholder is replaced with yymmdd exactly as the caller passed it.
			amal_r_alist.Add("○○○○. ○○. ○○.");
			amal_r_arr_alist.Add(yymmdd);
			List<string> st_old2 = new List<string>();
			List<string> st_new2 = new List<string>();
			List<string> dellfield = new List<string>();
			// This default of 5 differs from 3 in save_subjmal2num and 7 in p_sjjun.
			int user_maxnum = 5;
			if (edit_adjmaxnum != -1)
			{
				user_maxnum = edit_adjmaxnum;
			}
			bool user_adjheight = true;
			if (edit_filename != "")
			{
				user_adjheight = edit_adjheight;
			}
			int alist_count = all_alist.Count - 1;
			progressBar1.Maximum = 10 + alist_count + user_maxnum;
			int prepos = progressBar1.Maximum - progressBar1.Value;
			proplusvalue = prepos / progressBar1.Maximum;
			if (edit_filename != "")
			{
				FormSendEvent_max(progressBar1.Maximum);
			}
			// The subjmal3 builder takes two extra arguments, false and jonghap, after the same
			// arguments used by the subjmal2 call.
			this.make_line_set_field_load_db3m_subjmal3(all_alist, dbfile, "", amal_r_alist, amal_r_arr_alist, user_adjheight, user_maxnum, "", "", "", "", null, null, this.edit_past_clipboard, this.edit_dell_clipboard, "", true, yid, "", st_old2, st_new2, 1, this.axHwpCtrl1, filename, graphics, dellfield, false, jonghap);
			this.axHwpCtrl1.MoveToField("##0");
			this.axHwpCtrl1.SetCurFieldName(yid + "_n");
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

		/// <summary>
		/// Same batch flow as save_subjmal2, with yymmdd passed through to each pupil's sheet.
		/// </summary>
		public void save_subjmal3(string hakgi, string[] asubj, string studentno, string title, string yymmdd, string savefilename)
		{
			this.Text = title;
			string hap_dir = this.make_hap_dir();
			if (hap_dir != "")
			{
				string[] nos = studentno.Split(new char[]
				{
					','
				});
				string damim = inicls.IniControl.getIni(".\\usd.ini", "login", "aname");
				string schoolname = inicls.IniControl.getIni(".\\usd.ini", "login", "ahak2");
				string hakyun = inicls.IniControl.getIni(".\\usd.ini", "login", "ayear");
				string ban = inicls.IniControl.getIni(".\\usd.ini", "login", "aban");
				this.panel_progress2.Visible = true;
				this.progressBar2.Maximum = nos.Length;
				this.progressBar2.Value = 0;
				Graphics graphics = this.panel_progress2.CreateGraphics();
				OleDbConnection conn = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=bname.mdb");
				conn.Open();
				int pupil_num = 1;
				foreach (string pupil_no in nos)
				{
					if (this.panel_progress2.Visible)
					{
						try
						{
							this.progressBar2.Value++;
							string s = "전체 진행 상황  [ " + pupil_num.ToString() + " / " + nos.Length.ToString() + " ] .....";
							this.panel_progress2.Refresh();
							graphics.DrawString(s, Font, Brushes.Black, 5f, 8f);
						}
						catch
						{
						}
					}
					// Each pupil file goes into hap_dir under conv_2num(pupil_no) and uses the
					// shared connection.
					this.save_subjmal3num(damim, schoolname, hakyun, ban, hakgi, asubj, pupil_no, title, yymmdd, hap_dir + "\\" + this.conv_2num(pupil_no), conn);
					pupil_num++;
				}
				conn.Close();
				if (this.panel_progress2.Visible)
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
