/*
 * Edits the lesson-plan grid of this form. The code clears per-subject "mm" and "cc" tables in
 * sj1.mdb and sj2.mdb, and merges adjacent lesson entries held in parallel lists to shorten a
 * schedule. It keeps the positions of rows that carry an sp_i value when their table is
 * renumbered, and opens the entry editor from the grid. The ahakgi argument picks the databases:
 * "0" means both, "1" means sj1 and "2" means sj2. Methods that take no connection open the ones
 * they need, call their connection-taking overload and then close. The save_jujae_index methods
 * record positions in form fields, and the matching set_jujae_sunse_fix methods must run after
 * them to restore those rows.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Data.OleDb;
using System.IO;
using System.Windows.Forms;
using dravalio.schoolmaster;
using System.Linq;
using dravalio.schoolmaster.smhamsu;

namespace dravalio.schoolmaster.edjindo2_form
{	
	public sealed partial class edjindo : Form
	{
		public bool sj_validate_cut(string subjj, string ahakgi, string ayearr, OleDbConnection Conn_sj)
		{
			return true;
		}
		/// <summary>
		/// Opens only the connections that the term code needs. Any value other than "0", "1" or
		/// "2" leaves both connections null, and the overload then deletes nothing.
		/// </summary>
		public void delete_cc_mm_all(string ahakgi) 
		{
			OleDbConnection Conn_sj1 = null;
			OleDbConnection Conn_sj2 = null;
			if (ahakgi == "0")
			{
				Conn_sj1 = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=sj1.mdb");
				Conn_sj1.Open();
				Conn_sj2 = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=sj2.mdb");
				Conn_sj2.Open();
			}
			else if (ahakgi == "1")
			{
				Conn_sj1 = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=sj1.mdb");
				Conn_sj1.Open();
			}
			else if (ahakgi == "2")
			{
				Conn_sj2 = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=sj2.mdb");
				Conn_sj2.Open();			
			}

			delete_cc_mm_all(ahakgi, Conn_sj1, Conn_sj2);

			// Both null checks are needed because codes "1" and "2" open only one of the two
			// connections.
			if (Conn_sj1 != null) { Conn_sj1.Close(); }
			if (Conn_sj2 != null) { Conn_sj2.Close(); }
		}

		public void delete_cc_mm_all(string ahakgi, OleDbConnection Conn_sj1, OleDbConnection Conn_sj2)
		{
			if(ahakgi == "0" || ahakgi == "1")
			{
				// The "TABLE" restriction limits the schema query to user tables. Column 2 of each
				// schema row is the table name.
				DataTable dt1 = Conn_sj1.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, new object[] { null, null, null, "TABLE" });
				for (int i = 0; i < dt1.Rows.Count; i++)
				{
					string mmname = dt1.Rows[i].ItemArray[2].ToString();
					// The TMPCLP check runs first, so such tables are kept even when their name
					// also contains "mm" or "cc".
					if (mmname.Contains("TMPCLP")) { continue; }
					// This is a substring match, not a suffix match. For example, both "Amm" and
					// "Acc" are cleared, as is any other name containing either pair of letters
					// anywhere.
					if(mmname.Contains("mm") || mmname.Contains("cc"))
					{
						// "delete from" with no WHERE clause empties the table but keeps its
						// definition.
						OleDbCommand xmm4 = new OleDbCommand("delete from " + mmname, Conn_sj1); xmm4.ExecuteNonQuery();
					}
				}
			}
			if(ahakgi == "0" || ahakgi == "2")
			{
				DataTable dt2 = Conn_sj2.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, new object[] { null, null, null, "TABLE" });
				for (int i = 0; i < dt2.Rows.Count; i++)
				{
					string mmname = dt2.Rows[i].ItemArray[2].ToString();
					if (mmname.Contains("TMPCLP")) { continue; }
					if (mmname.Contains("mm") || mmname.Contains("cc"))
					{
						OleDbCommand xmm4 = new OleDbCommand("delete from " + mmname, Conn_sj2); xmm4.ExecuteNonQuery();
					}
				}
			}
		}



		/// <summary>
		/// Opens connections the same way as delete_cc_mm_all, but clears only the tables of the
		/// listed subjects.
		/// </summary>
		public void delete_cc_mm(string subjj, string ahakgi) 
		{
			OleDbConnection Conn_sj1 = null;
			OleDbConnection Conn_sj2 = null;
			if (ahakgi == "0")
			{
				Conn_sj1 = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=sj1.mdb");
				Conn_sj1.Open();
				Conn_sj2 = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=sj2.mdb");
				Conn_sj2.Open();
			}
			else if (ahakgi == "1")
			{
				Conn_sj1 = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=sj1.mdb");
				Conn_sj1.Open();
			}
			else if (ahakgi == "2")
			{
				Conn_sj2 = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=sj2.mdb");
				Conn_sj2.Open();
			}

			delete_cc_mm(subjj, ahakgi, Conn_sj1, Conn_sj2);

			if (Conn_sj1 != null) { Conn_sj1.Close(); }
			if (Conn_sj2 != null) { Conn_sj2.Close(); }
		}

		public void delete_cc_mm(string subjj, string ahakgi, OleDbConnection Conn_sj1, OleDbConnection Conn_sj2)
		{
			// subjj is a comma-separated list. For example, "A,B" clears Amm, Acc, Bmm and Bcc in
			// each selected database. An empty string gives a single empty element, so the tables
			// named "mm" and "cc" are targeted.
			string[] subjarr = subjj.Split(',');
			
			foreach (string s1 in subjarr)
			{
				string nmtable = s1 + "mm";
				string cctable = s1 + "cc";
				
				if (ahakgi == "0" || ahakgi == "1")
				{
					OleDbCommand xmm1 = new OleDbCommand("delete from " + nmtable, Conn_sj1); xmm1.ExecuteNonQuery();
					OleDbCommand xmm2 = new OleDbCommand("delete from " + cctable, Conn_sj1); xmm2.ExecuteNonQuery();
				}
				if (ahakgi == "0" || ahakgi == "2")
				{
					OleDbCommand xmm3 = new OleDbCommand("delete from " + nmtable, Conn_sj2); xmm3.ExecuteNonQuery();
					OleDbCommand xmm4 = new OleDbCommand("delete from " + cctable, Conn_sj2); xmm4.ExecuteNonQuery();
				}
			}
		}

		

		private void show_popup_message2(string aa, kjuclass.Form1.image_selection icon)
		{
			// The form's location and size are saved only on the first call and reused afterwards.
			// The popup is therefore placed relative to where the form was at that moment, not
			// where it is now.
			if (!setsize)
			{
				pr_point = this.Location;
				pr_size = this.Size;
				setsize = true;
			}

			if (setsize)
			{
				kjuclass.Form1 f2 = new kjuclass.Form1(1, true, aa, "확 인", "아니오", "취소", kjuclass.Form1.poptext_aligion.글자가운데);
				f2.kju_margin_x = 20;
				f2.kju_image_view = true;
				f2.kju_image_size = new Size(40, 40);
				f2.kju_image = icon;
				f2.kju_Parent_location = pr_point;
				f2.kju_Parent_size = pr_size;
				f2.kju_X_move = -10;
				// The dialog result changes nothing here, so the popup acts as a notice only.
				DialogResult dialogResult3 = f2.ShowDialog();
				if (dialogResult3 == DialogResult.Yes)
				{
				}
				f2.Dispose();
			}
			else
			{
				MessageBox.Show(aa);
			}

		}
		/// <summary>
		/// Uses the whole list length as the scan limit.
		/// </summary>
		public int reduce_nocon_jindo_nocut(string dell_youngyuk, List<string> jindo_list_n, List<string> jindo_list_a, List<string> jindo_list_y, int nae_length, bool isyoungyuk, string subjj, string ahakgi)
		{
			return reduce_nocon_jindo_nocut(dell_youngyuk, jindo_list_n, jindo_list_a, jindo_list_y, nae_length, isyoungyuk, jindo_list_n.Count, subjj, ahakgi);
		}
		/// <summary>
		/// Scans adjacent pairs (i, i+1) with i+1 below maxjindo_index. A pair qualifies when
		/// neither entry equals "ヲヲ" and get_continue_nae_chasi returns "0" for both. The method
		/// stops at the first pair that yields merged text: it returns i if reduce_selected_jindo
		/// succeeds and -1 if it fails. It does not go on to try later pairs.
		/// </summary>
		public int reduce_nocon_jindo_nocut(string dell_youngyuk, List<string> jindo_list_n, List<string> jindo_list_a, List<string> jindo_list_y, int nae_length, bool isyoungyuk, int maxjindo_index, string subjj, string ahakgi)
		{
			int found_dup_index = -1;
			for (int i = 0; i < maxjindo_index - 1; i++)
			{
				if (jindo_list_n[i] != "ヲヲ" && jindo_list_n[i + 1] != "ヲヲ")
				{
					if (smhamsu.Class1.get_continue_nae_chasi(jindo_list_n[i]) == "0" && smhamsu.Class1.get_continue_nae_chasi(jindo_list_n[i + 1]) == "0")
					{
						// When isyoungyuk is set, only row i's entry in jindo_list_y is compared
						// with dell_youngyuk. Row i+1 is not checked.
						if (isyoungyuk == false || (isyoungyuk == true && jindo_list_y[i] == dell_youngyuk))
						{
							string xx1 = jindo_list_n[i];
							string xx2 = jindo_list_n[i + 1];
							string yyy = "";
							// Identical entries collapse into one. Different entries are joined
							// only when their combined length is below nae_length - 1. For
							// example, with nae_length 20, "abc" (3) and "defgh" (5) give 8 < 19,
							// so the result is "abc, defgh". A pair that fails both tests leaves
							// yyy empty, and the scan moves on.
							if (xx1 == xx2) { yyy = xx1; }
							else if ((xx1.Length + xx2.Length) < (nae_length - 1))
							{
								yyy = xx1 + ", " + xx2;
							}
							if (yyy != "")
							{
								if (reduce_selected_jindo(jindo_list_n, jindo_list_a, jindo_list_y, yyy, i, isyoungyuk, subjj, ahakgi))
								{
									return i;
								}
								else
								{
									return -1;
								}
							}
						}
					}
				}
			}
			return found_dup_index;
		}

		/// <summary>
		/// Works like reduce_nocon_jindo_nocut, but only row i must have a "0" continuation value.
		/// There is no "ヲヲ" check, and row i+1 may be part of a continuation.
		/// </summary>
		public int reduce_nocon_jindo(string dell_youngyuk, List<string> jindo_list_n, List<string> jindo_list_a, List<string> jindo_list_y, int nae_length, bool isyoungyuk, int maxjindo_index, string subjj, string ahakgi)
		{
			int found_dup_index = -1;

			for (int i = 0; i < maxjindo_index - 1; i++)
			{
				if (smhamsu.Class1.get_continue_nae_chasi(jindo_list_n[i]) == "0")
				{
					if (isyoungyuk == false || (isyoungyuk == true && jindo_list_y[i] == dell_youngyuk))
					{
						string xx1 = jindo_list_n[i];
						string xx2 = jindo_list_n[i + 1];
						string yyy = "";
						if (xx1 == xx2) { yyy = xx1; }
						else if ((xx1.Length + xx2.Length) < (nae_length - 1))
						{
							yyy = xx1 + ", " + xx2;
						}
						if (yyy != "")
						{
							if (reduce_selected_jindo(jindo_list_n, jindo_list_a, jindo_list_y, yyy, i, isyoungyuk, subjj, ahakgi))
							{
								return i;
							}
							else
							{
								return -1;
							}
						}
					}
				}
			}

			return found_dup_index;
		}

		public int reduce_con_jindo(string dell_youngyuk, List<string> jindo_list_n, List<string> jindo_list_a, List<string> jindo_list_y, bool isyoungyuk, bool morechasifix, string subjj, string ahakgi)
		{
			return reduce_con_jindo(dell_youngyuk, jindo_list_n, jindo_list_a, jindo_list_y, isyoungyuk, jindo_list_n.Count, morechasifix, subjj, ahakgi);
		}
		/// <summary>
		/// Looks for a continued topic whose markers, of the form "topicロn", follow "topicロ(n-1)"
		/// in the row just before. It then merges that run through reduce_selected_jindo at
		/// found_idx - 1 and returns the last numbered lesson it absorbed, or -1. Rows at
		/// maxjindo_index and after it are either renumbered or cause a rescan, depending on
		/// morechasifix.
		/// </summary>
		public int reduce_con_jindo(string dell_youngyuk, List<string> jindo_list_n, List<string> jindo_list_a, List<string> jindo_list_y, bool isyoungyuk, int maxjindo_index, bool morechasifix, string subjj , string ahakgi)
		{
			List<string> nae_detec_list = new List<string>();
			int xcount = 0;
			restart1:
			;
			xcount = xcount + 1;
			if (xcount > 500) { return -1; } //무한반복 예방장치.
			int next_cha = 1;
			bool found = false; int found_idx = 0;
			string continuetopic = "";
			string continuetopic2 = "";
			string continuetopic3 = "";
			string mmm1 = "";
			// The scan starts at 1 because each candidate is compared with row i-1. next_cha rises
			// with each match, so only markers with a higher number than the last match count. The
			// last match in the scan wins. For example, the sequence Xロ1, Xロ2, Xロ3 ends with
			// found_idx at the Xロ3 row and next_cha = 3.
			for (int i = 1; i < maxjindo_index; i++)
			{
				mmm1 = smhamsu.Class1.get_continue_nae_chasi(jindo_list_n[i]);
				string[] mmm1split = mmm1.Split('ロ');
				// A result other than "0" is assumed to contain 'ロ' followed by an integer.
				// Otherwise int.Parse or the index [1] throws.
				if (mmm1 != "0")
				{
					if (!nae_detec_list.Contains(mmm1))
					{
						if (isyoungyuk == false || (isyoungyuk == true && jindo_list_y[i] == dell_youngyuk))
						{
							int xx1 = int.Parse(mmm1split[1]);
							if (xx1 > next_cha)
							{
								int targetnum = xx1 - 1;
								string targethundred = mmm1split[0] + "ロ" + targetnum.ToString();
								string hundred_compare = smhamsu.Class1.get_continue_nae_chasi(jindo_list_n[i - 1]);
								if (targethundred == hundred_compare)
								{										
									found = true; found_idx = i;
									next_cha = xx1;
									continuetopic2 = jindo_list_n[i];
									continuetopic3 = mmm1split[0];
								}
							}
						}
					}
				}
			}
			if (found == false) { return -1; }


			// Rows past the scan limit that have the same topic and a number of at least next_cha
			// + 1 are numbered again consecutively from next_cha + 1. For example, with next_cha =
			// 5, later markers Xロ8 and Xロ9 become Xロ6 and Xロ7 when morechasifix is true.
			int restructnum = next_cha + 1;
			for (int i = maxjindo_index; i < jindo_list_n.Count; i++)
			{
				string mmmm = smhamsu.Class1.get_continue_nae_chasi(jindo_list_n[i]);
				if (mmmm != "0")
				{
					string[] mmmmsplit = mmmm.Split('ロ');
					if (continuetopic3 == mmmmsplit[0] && restructnum <= int.Parse(mmmmsplit[1]))
					{
						if (morechasifix)
						{
							jindo_list_n[i] = continuetopic3 + "ロ" + restructnum.ToString();
							restructnum = restructnum + 1;
						}
						else
						{
							// mmm1 still holds the marker of the last row read by the first loop.
							// Adding it to nae_detec_list makes the restarted scan skip that
							// marker, and xcount caps the number of restarts.
							nae_detec_list.Add(mmm1); //여기서 추가하는 목적은 차시배당에서 아직 진행되지 못한 내용이 있으면 차시 증가가 끝날 때까지 더 이상 진행되지 않도록 보류하기 위함
							goto restart1;
						}
					}
				}
			}

			continuetopic = continuetopic2;
			// Runs longer than two absorbed lessons get a short label built from the topic prefix.
			// For example, next_cha = 5 gives "X -4-". Shorter runs keep the full text of the
			// matched row.
			if (next_cha - 1 > 2)
			{
				continuetopic = continuetopic3 + " -" + (next_cha - 1).ToString() + "-";
			}

			if (reduce_selected_jindo(jindo_list_n, jindo_list_a, jindo_list_y, continuetopic, found_idx - 1, isyoungyuk, subjj, ahakgi))
			{
				return next_cha - 1;
			}
			else
			{
				return -1;
			}
		}

		/// <summary>
		/// Opens its own connection through ConStr1. Callers must run it before the table is
		/// rebuilt, so that set_jujae_sunse_fix can restore the rows afterwards.
		/// </summary>
		private void save_jujae_index(string sub) 
		{ 
			OleDbConnection Conn_sj = new OleDbConnection(ConStr1); Conn_sj.Open();
			save_jujae_index(sub, Conn_sj);
			Conn_sj.Close();
		}
		/// <summary>
		/// For each row with a non-null sp_i, in sno order, records its zero-based position (sno -
		/// 1) in jujae_idx and its sp_i value in jujae_spi. Earlier contents are cleared first.
		/// GetInt32 requires sno to be a 32-bit integer column.
		/// </summary>
		private void save_jujae_index(string sub, OleDbConnection Connsj) 
		{
			jujae_idx.Clear();
			jujae_spi.Clear();
			OleDbCommand cmd_jujae_find = new OleDbCommand("Select sno, sp_i From  " + sub + " Where sp_i is not null order by sno", Connsj);
			OleDbDataReader jujae_rd = cmd_jujae_find.ExecuteReader();
			while (jujae_rd.Read())
			{
				jujae_idx.Add(jujae_rd.GetInt32(0) - 1);
				jujae_spi.Add(jujae_rd[1].ToString());
			}
			jujae_rd.Close();
		}



		private void set_jujae_sunse_fix(string sub) 
		{
			// Returns early when nothing was saved, so no connection is opened.
			if (jujae_idx.Count == 0) { return; }

			OleDbConnection Conn_sj = new OleDbConnection(ConStr1); Conn_sj.Open();
			set_jujae_sunse_fix(sub, Conn_sj);
			Conn_sj.Close();
		}
		/// <summary>
		/// Rebuilds the row order by putting each saved sp_i row back at its recorded position
		/// among the rows without sp_i, and then numbers sno again from 1.
		/// </summary>
		private void set_jujae_sunse_fix(string sub, OleDbConnection Connsj) 
		{
			if (jujae_idx.Count == 0) { return;}

			List<string> nonspi_sno = new List<string>();

			List<string> spi_sno = new List<string>();
			List<string> spi_spi = new List<string>();

			OleDbCommand cmd_jujae_find = new OleDbCommand("Select sno, sp_i From  " + sub + " Where sp_i is not null order by sno", Connsj);
			OleDbDataReader jujae_rd = cmd_jujae_find.ExecuteReader();
			while (jujae_rd.Read())
			{
				spi_sno.Add(jujae_rd[0].ToString());
				spi_spi.Add(jujae_rd[1].ToString());
			}
			jujae_rd.Close();

			OleDbCommand cmd_jujae_find_nonspi = new OleDbCommand("Select sno From  " + sub + " Where sp_i is null order by sno", Connsj);
			jujae_rd = cmd_jujae_find_nonspi.ExecuteReader();
			while (jujae_rd.Read()) { nonspi_sno.Add(jujae_rd[0].ToString()); }
			jujae_rd.Close();

			try
			{
				// Saved indices come in ascending sno order, so each insert lands at its final
				// position even after earlier inserts have shifted the list. For example, non-sp_i
				// snos [1,2,4] plus a saved index 1 for a value now at sno 3 give [1,3,2,4]. A
				// saved value that no longer exists is skipped.
				for (int i = 0; i < jujae_idx.Count; i++)
				{
					if (spi_spi.Contains(jujae_spi[i]))
					{
						// Insert throws when a saved index is larger than the current list. The
						// catch block then falls back to plain renumbering in the current sno
						// order.
						nonspi_sno.Insert(jujae_idx[i], spi_sno[spi_spi.IndexOf(jujae_spi[i])]);
					}
				}

				// The first pass moves rows into a range that starts at 5000, so each update by
				// sno does not hit a row that still holds a small target number. sp_i rows with no
				// saved match keep their old, lower sno values, so in the second pass they sort
				// before the moved rows.
				int fix_number = 5000;
				for (int i = 0; i < nonspi_sno.Count; i++)
				{
					new OleDbCommand("update " + sub + " set sno = " + fix_number.ToString() + " where sno = " + nonspi_sno[i], Connsj).ExecuteNonQuery();
					fix_number = fix_number + 1;
				}
				fix_number = 1;
				// The second pass matches on sno2 because the sno values are being rewritten while
				// the reader moves through them. The result is consecutive sno values from 1 in
				// the new order.
				OleDbCommand hsao = new OleDbCommand("Select sno2 From  " + sub + " order by sno", Connsj);
				jujae_rd = hsao.ExecuteReader();
				while (jujae_rd.Read())
				{
					new OleDbCommand("update " + sub + " set sno = " + fix_number.ToString() + " where sno2 = " + jujae_rd[0].ToString(), Connsj).ExecuteNonQuery();
					fix_number = fix_number + 1;
				}
				jujae_rd.Close();
			}
			catch
			{
				// Fallback for any failure above: keeps the current sno order and only makes the
				// numbering consecutive from 1.
				int fix_number = 1;
				OleDbCommand hsao = new OleDbCommand("Select sno2 From  " + sub + " order by sno", Connsj);
				jujae_rd = hsao.ExecuteReader();
				while (jujae_rd.Read())
				{
					new OleDbCommand("update " + sub + " set sno = " + fix_number.ToString() + " where sno2 = " + jujae_rd[0].ToString(), Connsj).ExecuteNonQuery();
					fix_number = fix_number + 1;
				}
				jujae_rd.Close();
			}
		}



		/// <summary>
		/// Same capture as save_jujae_index but stored in jujae_idx2 and jujae_spi2, so a second
		/// snapshot can be held without overwriting the first. It always uses the caller's
		/// connection.
		/// </summary>
		private void save_jujae_index2(string sub, OleDbConnection Connsj)
		{
			jujae_idx2.Clear();
			jujae_spi2.Clear();
			OleDbCommand cmd_jujae_find = new OleDbCommand("Select sno, sp_i From  " + sub + " Where sp_i is not null order by sno", Connsj);
			OleDbDataReader jujae_rd = cmd_jujae_find.ExecuteReader();
			while (jujae_rd.Read())
			{
				jujae_idx2.Add(jujae_rd.GetInt32(0) - 1);
				jujae_spi2.Add(jujae_rd[1].ToString());
			}
			jujae_rd.Close();
		}
		/// <summary>
		/// Restores from jujae_idx2 and jujae_spi2 with the same two-pass renumbering and the same
		/// fallback as set_jujae_sunse_fix.
		/// </summary>
		private void set_jujae_sunse_fix2(string sub, OleDbConnection Connsj)
		{
			if (jujae_idx2.Count == 0) { return; }

			List<string> nonspi_sno = new List<string>();

			List<string> spi_sno = new List<string>();
			List<string> spi_spi = new List<string>();

			OleDbCommand cmd_jujae_find = new OleDbCommand("Select sno, sp_i From  " + sub + " Where sp_i is not null order by sno", Connsj);
			OleDbDataReader jujae_rd = cmd_jujae_find.ExecuteReader();
			while (jujae_rd.Read())
			{
				spi_sno.Add(jujae_rd[0].ToString());
				spi_spi.Add(jujae_rd[1].ToString());
			}
			jujae_rd.Close();

			OleDbCommand cmd_jujae_find_nonspi = new OleDbCommand("Select sno From  " + sub + " Where sp_i is null order by sno", Connsj);
			jujae_rd = cmd_jujae_find_nonspi.ExecuteReader();
			while (jujae_rd.Read()) { nonspi_sno.Add(jujae_rd[0].ToString()); }
			jujae_rd.Close();

			try
			{
				for (int i = 0; i < jujae_idx2.Count; i++)
				{
					if (spi_spi.Contains(jujae_spi2[i]))
					{
						nonspi_sno.Insert(jujae_idx2[i], spi_sno[spi_spi.IndexOf(jujae_spi2[i])]);
					}
				}

				int fix_number = 5000;
				for (int i = 0; i < nonspi_sno.Count; i++)
				{
					new OleDbCommand("update " + sub + " set sno = " + fix_number.ToString() + " where sno = " + nonspi_sno[i], Connsj).ExecuteNonQuery();
					fix_number = fix_number + 1;
				}
				fix_number = 1;
				OleDbCommand hsao = new OleDbCommand("Select sno2 From  " + sub + " order by sno", Connsj);
				jujae_rd = hsao.ExecuteReader();
				while (jujae_rd.Read())
				{
					new OleDbCommand("update " + sub + " set sno = " + fix_number.ToString() + " where sno2 = " + jujae_rd[0].ToString(), Connsj).ExecuteNonQuery();
					fix_number = fix_number + 1;
				}
				jujae_rd.Close();
			}
			catch
			{
				int fix_number = 1;
				OleDbCommand hsao = new OleDbCommand("Select sno2 From  " + sub + " order by sno", Connsj);
				jujae_rd = hsao.ExecuteReader();
				while (jujae_rd.Read())
				{
					new OleDbCommand("update " + sub + " set sno = " + fix_number.ToString() + " where sno2 = " + jujae_rd[0].ToString(), Connsj).ExecuteNonQuery();
					fix_number = fix_number + 1;
				}
				jujae_rd.Close();
			}
		}



		private void dataGridView1_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
		{
			// A double-click on a row header changes the row's date through change_jindo_mmdd, but
			// only when isjundam is false.
			if (e.ColumnIndex < 0)
			{
				if (e.RowIndex >= 0)
				{
					if (isjundam == false)
					{ change_jindo_mmdd(e.RowIndex, -1); }
				}
			}
			else
			{
				// Ignores column-header clicks (RowIndex -1).
				if (e.RowIndex < 0 || e.ColumnIndex < 0) { return; }
				string col_name = dataGridView1.Columns[e.ColumnIndex].Name;
				if (col_name == "Column5" || col_name == "Column6") //교육과정차시,주제통합순 번호
				{
					// With the checkbox unchecked, a double-click on these two columns does
					// nothing here. The cell is left to the grid's own editing.
					if (checkBox_autochasi.Checked)
					{
						show_popup_message2("오른쪽 위의 <차시정렬> 버튼을 클릭하면 차시가 자동 정렬됩니다.\r\n차시를 직접 지정하려면 오른쪽 상단의 <차시자동정렬>을 체크하지 않아야 합니다.", kjuclass.Form1.image_selection.느낌표);
					}
				}
				else { edit_selectt_jindo(); }
			}
		}

		private void 진도수정재구성ToolStripMenuItem_Click(object sender, EventArgs e)
		{
			edit_selectt_jindo();
		}

		/// <summary>
		/// Edits the row of the first selected cell. The is_hjg code decides the path: for code
		/// "2", isjundam mode asks whether to edit the row or clear its sp_i first, and the other
		/// mode refuses and makes the cell read-only.
		/// </summary>
		private void edit_selectt_jindo()
		{
			if (dataGridView1.SelectedCells.Count == 0) { return; }
			int rw = dataGridView1.SelectedCells[0].RowIndex;
			if (rw < 0) { return; }
			int cl = dataGridView1.SelectedCells[0].ColumnIndex;
			if (cl < 0) { return; }

			string haw = is_hjg(rw); //0일반 1한강2하계3동계

			if (haw == "2")
			{
				if (isjundam)
				{
					kjuclass.Form1 fz1 = new kjuclass.Form1(3, true, "주제 통합으로 선택된 차시입니다. 어떤 작업을 하시겠습니까?", "내용수정", "주제통합해제", "취 소", kjuclass.Form1.poptext_aligion.글자가운데){ kju_button_width = 100, kju_margin_x = 20, kju_image_view = true, kju_image_size = new Size(40, 40), kju_image = kjuclass.Form1.image_selection.이름, kju_Parent_location = this.Location, kju_Parent_size = this.Size, kju_X_move = -10 };
					DialogResult dialogResult2 = fz1.ShowDialog();
					if (dialogResult2 == DialogResult.Yes)
					{
						// Yes takes a backup and then goes on to the normal edit below.
						re_select_cells(true);
						backup_temp();
					}
					else if (dialogResult2 == DialogResult.No)
					{
						re_select_cells(true);
						backup_temp();
						// No clears sp_i for this row, reloads the grid and restores the scroll
						// position without opening the editor.
						dell_jujae_tonghap_jd(get_hangsa_fix_sno(rw));
						int scrollup2number = dataGridView1.FirstDisplayedScrollingRowIndex;
						load_data();
						dataGridView1.FirstDisplayedScrollingRowIndex = scrollup2number;
						return;
					}
					else if (dialogResult2 == DialogResult.Cancel) { dataGridView1[cl, rw].ReadOnly = true; return; }
					fz1.Dispose();
				}
				else
				{
					show_popup_message("주제 통합으로 선택된 차시입니다. 내용을 수정하시려면 주제통합메뉴에서 수정하세요.", kjuclass.Form1.image_selection.느낌표);
					dataGridView1[cl, rw].ReadOnly = true; return;
				}
			}

			int scrollupnumber = dataGridView1.FirstDisplayedScrollingRowIndex;


			if (Directory.Exists("bin") == false) { Directory.CreateDirectory("bin"); }
			// Copies every file in backup_file_arr into the bin folder before editing, overwriting
			// the copies from the previous edit.
			foreach (string bkfl in backup_file_arr) { File.Copy(bkfl, "bin/" + bkfl, true); }



			string mmdd = "";
			// Takes the header text after the first '주' and appends "교시". If the header is null or
			// has no such character, the exception is swallowed and mmdd stays empty.
			try { mmdd = dataGridView1.Rows[rw].HeaderCell.Value.ToString().Split('주')[1].Trim() + "교시"; }
			catch { }
			List<string> dannamearr = new List<string>();
			List<string> naenamearr = new List<string>();
			// Collects the distinct non-empty Column1 and Column2 values of all rows, in
			// first-seen order. They are passed to the editor only when at least one value was
			// found.
			for (int i = 0; i < dataGridView1.RowCount; i++)
			{
				string zzz = dataGridView1["Column1", i].FormattedValue.ToString();
				if (zzz != "" && !dannamearr.Contains(zzz)) { dannamearr.Add(zzz); }
				zzz = dataGridView1["Column2", i].FormattedValue.ToString();
				if (zzz != "" && !naenamearr.Contains(zzz)) { naenamearr.Add(zzz); }
			}
			pop_edit_nae f = new pop_edit_nae();

			if (isjundam)
			{
				f.Ayear = "0";
				f.Ee_jundam = selected_subj;
				f.Ee_haldong_list = halgong_list;
			}
			else
			{
				f.Ayear = ayear;
			}

			if (dannamearr.Count > 0) { f.Danarr = dannamearr; }
			if (naenamearr.Count > 0) { f.Naearr = naenamearr; }
			f.Mmdd = mmdd;
			f.Sno = (get_hangsa_fix_sno(rw)).ToString();
			f.Sp_t = dataGridView1["Column55", rw].FormattedValue.ToString();
			f.Sungchi = dataGridView1["Column_sp3", rw].FormattedValue.ToString();
			if (haw == "1") //한강수업주제일 경우
			{ 
				f.Is_hangsa = true;
				f.Sgno = sgno_conv(dataGridView1["Column_sgno", rw].FormattedValue.ToString());
				f.Ee_hname = dataGridView1["Column_h", rw].FormattedValue.ToString();
			}


			// "A" and "B" use fixed lists. In isjundam mode, a subject whose second character is A
			// or B takes its list from the first character, so selected_subj must have at least
			// two characters there.
			if (selected_subj == "A") { add_sungcilist_hakja("a"); f.Ee_sungchi = hakja_sungchigijun_a; }
			else if (selected_subj == "B") { add_sungcilist_hakja("b"); f.Ee_sungchi = hakja_sungchigijun_b; }
			else
			{
				if (isjundam)
				{
					if (selected_subj[1].ToString() == "A")
					{
						f.Ee_sungchi = get_hakja_sungchigijun_jd(selected_subj[0].ToString(), "a");
					}
					else if (selected_subj[1].ToString() == "B")
					{
						f.Ee_sungchi = get_hakja_sungchigijun_jd(selected_subj[0].ToString(), "b");
					}
					else
					{
						set_sungcilist();
						f.Ee_sungchi = ee_sungchilist;
					}
				}
				else
				{
					set_sungcilist();
					f.Ee_sungchi = ee_sungchilist;
				}
			}
			
			f.Clickindex = cl;
			string xhakgi = "1";
			if (radioButton_hak2.Checked == true) { xhakgi = "2"; }
			f.Hakgi = xhakgi;
			// "통" opens the editor over three subjects and picks the starting one from Column10.
			// If Column10 matches none of the three, Subindex keeps its default value.
			if (selected_subj == "통")
			{
				f.Subj = "바,슬,즐";
				string zz = dataGridView1["Column10", rw].FormattedValue.ToString();
				if (zz == "바") { f.Subindex = 0; }
				else if (zz == "슬") { f.Subindex = 1; }
				else if (zz == "즐") { f.Subindex = 2; }
				f.dan = dataGridView1["Column1", rw].FormattedValue.ToString();
				f.nae = dataGridView1["Column2", rw].FormattedValue.ToString();
				f.page1 = dataGridView1["Column3", rw].FormattedValue.ToString();
				f.page2 = dataGridView1["Column4", rw].FormattedValue.ToString();
				f.Junbimul = dataGridView1["Column7", rw].FormattedValue.ToString();
				f.Bigo = dataGridView1["Column9", rw].FormattedValue.ToString();
			}
			else
			{
				f.Subj = selected_subj;
				f.dan = dataGridView1["Column1", rw].FormattedValue.ToString();
				f.nae = dataGridView1["Column2", rw].FormattedValue.ToString();
				f.page1 = dataGridView1["Column3", rw].FormattedValue.ToString();
				f.page2 = dataGridView1["Column4", rw].FormattedValue.ToString();
				f.Junbimul = dataGridView1["Column7", rw].FormattedValue.ToString();
				f.Bigo = dataGridView1["Column9", rw].FormattedValue.ToString();
			}

			string resultss = "";
			// Only OK records an undo backup and sets the change flags. Ee_jin_sno2 decides
			// whether a full rebuild follows.
			if (f.ShowDialog() == DialogResult.OK)
			{
				re_select_cells(true);
				backup_db_undoredo2();
				resultss = f.Ee_jin_sno2;
				data_changed = true;
				data_changed_timesave = true;
			}




			// A non-empty result rebuilds the schedule for the selected subject through
			// apply_alldata with both connections, then reloads from the same sj connection.
			// Cancel and empty results only reload.
			if (resultss != "")
			{
				OleDbConnection Conn_sj = new OleDbConnection(ConStr1); Conn_sj.Open();
				OleDbConnection Conn = new OleDbConnection(ConStr); Conn.Open();
				apply_alldata.Form1 f2 = new apply_alldata.Form1("1");
				f2.set_jucha_jindo_new_subj(get_hakgi(), selected_subj, Conn, Conn_sj);
				f2.Dispose();
				load_data(Conn_sj);
				Conn_sj.Close(); Conn.Close();
			}
			else
			{
				load_data();
			}
			dataGridView1.ClearSelection();
			dataGridView1.Rows[rw].Cells[cl].Selected = true;
			// The saved scroll index can be out of range after the reload changes the row count,
			// so that failure is ignored.
			try
			{
				dataGridView1.FirstDisplayedScrollingRowIndex = scrollupnumber;
			}
			catch { }
			set_tonghap_sisu();
			do_setchasi = true;
		}


		/// <summary>
		/// Opens a connection through ConStr1 for the single update below.
		/// </summary>
		private void dell_jujae_tonghap_jd(int sno)
		{
			OleDbConnection Conn_sj = new OleDbConnection(ConStr1); Conn_sj.Open();
			dell_jujae_tonghap_jd(sno, Conn_sj);
			Conn_sj.Close();
		}
		private void dell_jujae_tonghap_jd(int sno, OleDbConnection Conn)
		{
			// Clears sp_i only on the row whose sno matches, in the table named by selected_subj.
			// That row then no longer counts in the save and restore of sp_i positions.
			new OleDbCommand("update " + selected_subj + " set sp_i = null where sno = " + sno.ToString(), Conn).ExecuteNonQuery();
		}




		private void button5_Click(object sender, EventArgs e) //진도표 재구성하기 버튼
		{
			// Pending changes are applied through set_chasi before the dialog opens, so it works
			// on current data.
			if (jucha_changed || data_changed)
			{
				Cursor.Current = Cursors.WaitCursor;
				set_chasi();
			}


			sj_jaegusung.Form1 f3 = new sj_jaegusung.Form1();
			if (isjundam)
			{
				f3.Ee_sub = comboBox1.Text;
			}
			else
			{
				// Outside isjundam mode, "A" and "B" pass an empty subject and other subjects pass
				// their first character, so comboBox1.Text must not be empty.
				if (comboBox1.Text == "A" || comboBox1.Text == "B")
				{ f3.Ee_sub = ""; }
				else { f3.Ee_sub = comboBox1.Text[0].ToString(); }
			}
			f3.ShowDialog();
			f3.Dispose();
		}

		private void button_damimload_Click(object sender, EventArgs e)
		{
			// The mode picks the other loader: when isjundam is false, load_jundamdb runs, and
			// otherwise load_damildb runs.
			if (isjundam == false)
			{
				load_jundamdb();
			}
			else
			{
				load_damildb();
			}
		}

		private void load_damildb()
		{
			// Takes a backup before the download dialog can change data.
			re_select_cells(true);
			backup_temp();
			cloud_sisuhak_form.Form3 f2 = new cloud_sisuhak_form.Form3();
			f2.Ee_showmainform = false;
			f2.ShowDialog();
			bool z1 = f2.Ee_applydone;
			f2.Dispose();
			if (z1)
			{
				data_changed = jucha_changed = true;
				try
				{
					// When set_ldb_fix returns true, the form sets reload_from and closes.
					// re_load_data still runs next in the same try, and any exception is
					// swallowed.
					if (set_ldb_fix(false))
					{ reload_from = true; this.Close(); }
					re_load_data();
				}
				catch { }
			}
		}
		/// <summary>
		/// Same flow as load_damildb but with the other download form. This path checks Downloadok
		/// and disposes the dialog only after handling it.
		/// </summary>
		private void load_jundamdb()
		{
			re_select_cells(true);
			backup_temp();

			cloud_sisuhak_form.Form4 f2 = new cloud_sisuhak_form.Form4();
			f2.Nomain = true;
			f2.ShowDialog();
			if (f2.Downloadok)
			{
				data_changed = jucha_changed = true;
				try
				{
					if (set_ldb_fix(false))
					{ reload_from = true; this.Close(); }
					re_load_data();
				}
				catch { }
			}
			f2.Dispose();
		}
	}
}
