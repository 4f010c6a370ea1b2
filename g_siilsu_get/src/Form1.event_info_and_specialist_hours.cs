/*
 * Reads school-event and timetable records from Access databases through OLE DB and turns them
 * into display lists, per-grade subject tallies, next free period numbers and per-class lesson
 * counts. get_hangsa1_info walks huhangsa rows once, filling parallel lists, then maps each
 * subject letter through get_realsubj and counts it against a subject list for that grade band to
 * build summary lines. Many queries are split at a boundary number read first: baseno from
 * basesmmd where abase is '4', or st2 from time_table where u1 is '2'. Each overload that takes a
 * path or no connection opens one, calls the overload that takes a connection, and closes it.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Windows.Forms;

namespace dravalio.schoolmaster.g_siilsu_get
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Returns nine lists in fixed order: names, shmds, yuils, labels, hakgis, chasis, subjs,
        /// huyears, summary. The first eight are parallel, so index i in each describes the same
        /// huhangsa row; summary holds text lines. syear "0" reads all rows and writes one summary
        /// line per grade with counts, plus a closing note. "1" to "6" keeps only rows whose
        /// y{syear} column is '1' and writes one line for that grade. Any other syear still applies
        /// the column filter but leaves summary empty.
        /// </summary>
        public List<String>[] get_hangsa1_info(string syear, OleDbConnection Connm)
        {
            // Lengths of consecutive runs of equal normalized names, in row order. The run that is
            // still open when the loop ends is added after it.
            List<int> run_counts = new List<int>(30);
            int row_count = 0;
            List<string> names = new List<string>(30);
            List<string> shmds = new List<string>(30);
            List<string> yuils = new List<string>(30);
            List<int> hunos = new List<int>(30);
            List<string> labels = new List<string>(30);
            List<string> hakgis = new List<string>(30);
            List<string> chasis = new List<string>(30);
            List<string> subjs = new List<string>(30);
            List<string> huyears = new List<string>(30);
            List<string> summary = new List<string>();
            // The array holds the list objects themselves, so the rows added below show up in the
            // returned array. hunos and run_counts are not part of it.
            List<string>[] returnValue = new List<string>[]
            {
        names,
        shmds,
        yuils,
        labels,
        hakgis,
        chasis,
        subjs,
        huyears,
        summary
            };
            // 'レ' serves as a sentinel meaning no row has been read yet. It is checked both inside
            // the loop and after it.
            string last_name = "レ";
            int run_len = 0;
            // The first baseno from basesmmd with abase '4' is the hakgi boundary: a row whose
            // huno is below it gets hakgi "1", otherwise "2". A matching row holding an integer is
            // required; without one, GetInt32 throws.
            OleDbCommand oleDbCommand = new OleDbCommand("Select baseno From basesmmd where abase = '4'", Connm);
            OleDbDataReader oleDbDataReader = oleDbCommand.ExecuteReader();
            oleDbDataReader.Read();
            int st2_huno = oleDbDataReader.GetInt32(0);
            oleDbDataReader.Close();
            // For syear "3" the filter becomes " and y3 = '1'". For "0" no filter is added and
            // every huha-matching row is read.
            string year_filter = "";
            if (syear != "0")
            {
                year_filter = " and y" + syear + " = '1'";
            }
            // Only huha values '4', '6' and '11' are read. Ordering by huno and then nayoung puts
            // equal names next to each other within each huno, which is what the run counting
            // below depends on.
            OleDbCommand hangsa_command = new OleDbCommand("Select nayoung, shmd, yuil, huchasi, husubj, huno, huyear, huha From huhangsa where huha in ('4', '6', '11') " + year_filter + " order by huno, nayoung, huyear, huchasi", Connm);
            oleDbDataReader = hangsa_command.ExecuteReader();
            while (oleDbDataReader.Read())
            {
                // Names that differ only in spaces come back as the first spelling seen. "A B"
                // read after "AB" returns "AB", so the run comparison treats the two as equal.
                string name = this.conv_nayoung_trim(oleDbDataReader[0].ToString());
                names.Add(name);
                row_count++;
                // Trace for names A, A, B: row 1 sets last_name to A and run_len to 1; row 2
                // raises run_len to 2; row 3 stores 2 and starts a run of 1 for B. After the loop,
                // 1 is added, leaving [2, 1].
                if (last_name != "レ")
                {
                    if (!(name != last_name))
                    {
                        run_len++;
                    }
                    else
                    {
                        run_counts.Add(run_len);
                        run_len = 1;
                        last_name = name;
                    }
                }
                else
                {
                    last_name = name;
                    run_len = 1;
                }
                shmds.Add(oleDbDataReader[1].ToString());
                yuils.Add(oleDbDataReader[2].ToString());
                chasis.Add(this.fix_chasi_p1(oleDbDataReader[3].ToString()));
                subjs.Add(this.conv_year_hsubj3(oleDbDataReader[4].ToString(), syear));
                huyears.Add(oleDbDataReader[6].ToString());
                // fix_ilsu_h1 gives a fixed label only for huha '6' and '11'. For '4' it returns
                // "", so the label becomes the distinct sp_t names from hangsasubj for the same
                // shmd, huchasi and huyear, one per line.
                string label = this.fix_ilsu_h1(oleDbDataReader[7].ToString());
                if (label == "")
                {
                    label = this.get_jujae_from_hangsasubj(oleDbDataReader[1].ToString(), oleDbDataReader[3].ToString(), oleDbDataReader[6].ToString(), Connm);
                }
                labels.Add(label);
                // huno must parse as an integer; otherwise int.Parse throws and the whole call
                // fails partway through filling the lists.
                int huno = int.Parse(oleDbDataReader[5].ToString());
                hunos.Add(huno);
                if (huno < st2_huno)
                {
                    hakgis.Add("1");
                }
                else
                {
                    hakgis.Add("2");
                }
            }
            oleDbDataReader.Close();
            if (last_name != "レ")
            {
                run_counts.Add(run_len);
            }
            // Each counter's index matches a position in the list for its grade band. Grades 1–2
            // use subj_list_12, 3–4 use subj_list_34, and 5–6 use subj_list_56. An index found
            // beyond an array's length would throw, so the lists must fit these sizes.
            int[] grade1_counts = new int[10];
            int[] grade2_counts = new int[10];
            int[] grade3_counts = new int[15];
            int[] grade4_counts = new int[15];
            int[] grade5_counts = new int[16];
            int[] grade6_counts = new int[16];
            // Every '창' in the ini value is removed before the fixed tail is appended. The tail
            // has no leading comma, so the ini value must end in ',' to keep its last entry apart
            // from the first appended one. The split lists keep their order, so subjs_12[k] is the
            // name for grade1_counts[k].
            string subjs_12_text = inicls.IniControl.getIni(".\\orid.ini", "subj", "1").Replace("창", "") + "자,동,진,A,B";
            string subjs_34_text = inicls.IniControl.getIni(".\\orid.ini", "subj", "3").Replace("창", "") + "자,동,봉,진,A,B";
            string subjs_56_text = inicls.IniControl.getIni(".\\orid.ini", "subj", "5").Replace("창", "") + "자,동,봉,진,A,B";
            string[] subjs_12 = subjs_12_text.Split(new char[]
            {
        ','
            });
            List<string> subj_list_12 = new List<string>(subjs_12);
            string[] subjs_34 = subjs_34_text.Split(new char[]
            {
        ','
            });
            List<string> subj_list_34 = new List<string>(subjs_34);
            string[] subjs_56 = subjs_56_text.Split(new char[]
            {
        ','
            });
            List<string> subj_list_56 = new List<string>(subjs_56);
            // Each character of a row's subject string is one subject letter. A row counts toward
            // every grade digit found in its huyears. Trace: subjs "과체" with huyears "12" maps 과
            // to 슬 and 체 to 즐 for both grade 1 and grade 2, and adds one to each index that
            // IndexOf finds. Letters not in the list give -1 and are skipped.
            for (int i = 0; i < huyears.Count; i++)
            {
                for (int j = 0; j < subjs[i].Length; j++)
                {
                    if (huyears[i].Contains("1"))
                    {
                        int idx = subj_list_12.IndexOf(this.get_realsubj(subjs[i][j].ToString(), "1"));
                        if (idx >= 0)
                        {
                            grade1_counts[idx]++;
                        }
                    }
                    if (huyears[i].Contains("2"))
                    {
                        int idx = subj_list_12.IndexOf(this.get_realsubj(subjs[i][j].ToString(), "2"));
                        if (idx >= 0)
                        {
                            grade2_counts[idx]++;
                        }
                    }
                    if (huyears[i].Contains("3"))
                    {
                        int idx = subj_list_34.IndexOf(this.get_realsubj(subjs[i][j].ToString(), "3"));
                        if (idx >= 0)
                        {
                            grade3_counts[idx]++;
                        }
                    }
                    if (huyears[i].Contains("4"))
                    {
                        int idx = subj_list_34.IndexOf(this.get_realsubj(subjs[i][j].ToString(), "4"));
                        if (idx >= 0)
                        {
                            grade4_counts[idx]++;
                        }
                    }
                    if (huyears[i].Contains("5"))
                    {
                        int idx = subj_list_56.IndexOf(this.get_realsubj(subjs[i][j].ToString(), "5"));
                        if (idx >= 0)
                        {
                            grade5_counts[idx]++;
                        }
                    }
                    if (huyears[i].Contains("6"))
                    {
                        int idx = subj_list_56.IndexOf(this.get_realsubj(subjs[i][j].ToString(), "6"));
                        if (idx >= 0)
                        {
                            grade6_counts[idx]++;
                        }
                    }
                }
            }
            // Trim removes the trailing space and TrimEnd then removes the trailing comma, so
            // "국(3), 수(1), " becomes "국(3), 수(1)". A grade with no counts adds no line here.
            if (syear == "0")
            {
                string line = "";
                for (int k = 0; k < grade1_counts.Length; k++)
                {
                    if (grade1_counts[k] != 0)
                    {
                        line = line + subjs_12[k] + "(" + grade1_counts[k].ToString() + "), ";
                    }
                }
                if (line != "")
                {
                    summary.Add("▣ 1학년: " + line.Trim().TrimEnd(new char[]
                    {
                        ','
                    }));
                }
                line = "";
                for (int l = 0; l < grade2_counts.Length; l++)
                {
                    if (grade2_counts[l] != 0)
                    {
                        line = line + subjs_12[l] + "(" + grade2_counts[l].ToString() + "), ";
                    }
                }
                if (line != "")
                {
                    summary.Add("▣ 2학년: " + line.Trim().TrimEnd(new char[]
                    {
                        ','
                    }));
                }
                line = "";
                for (int m = 0; m < grade3_counts.Length; m++)
                {
                    if (grade3_counts[m] != 0)
                    {
                        line = line + subjs_34[m] + "(" + grade3_counts[m].ToString() + "), ";
                    }
                }
                if (line != "")
                {
                    summary.Add("▣ 3학년: " + line.Trim().TrimEnd(new char[]
                    {
                        ','
                    }));
                }
                line = "";
                for (int n = 0; n < grade4_counts.Length; n++)
                {
                    if (grade4_counts[n] != 0)
                    {
                        line = line + subjs_34[n] + "(" + grade4_counts[n].ToString() + "), ";
                    }
                }
                if (line != "")
                {
                    summary.Add("▣ 4학년: " + line.Trim().TrimEnd(new char[]
                    {
                        ','
                    }));
                }
                line = "";
                for (int k = 0; k < grade5_counts.Length; k++)
                {
                    if (grade5_counts[k] != 0)
                    {
                        line = line + subjs_56[k] + "(" + grade5_counts[k].ToString() + "), ";
                    }
                }
                if (line != "")
                {
                    summary.Add("▣ 5학년: " + line.Trim().TrimEnd(new char[]
                    {
                        ','
                    }));
                }
                line = "";
                for (int k = 0; k < grade6_counts.Length; k++)
                {
                    if (grade6_counts[k] != 0)
                    {
                        line = line + subjs_56[k] + "(" + grade6_counts[k].ToString() + "), ";
                    }
                }
                if (line != "")
                {
                    summary.Add("▣ 6학년: " + line.Trim().TrimEnd(new char[]
                    {
                        ','
                    }));
                }
                // Closing note added only in the all-grades case. It shows the letter substitution
                // that get_realsubj applies for grades 1 and 2.
                line = "※ 학년 간 과목이 다른 경우에는 유사과목으로 대체 (▶체육,음악,미술⇒즐생 ▶과학,실과⇒슬생 ▶도덕,사회⇒바생 ▶영어⇒창체)";
                summary.Add(line);
            }
            else if (syear == "1")
            {
                // The single-grade branches always add exactly one line. With no counts, Trim
                // leaves only "▣".
                string line = "▣ ";
                for (int k = 0; k < grade1_counts.Length; k++)
                {
                    if (grade1_counts[k] != 0)
                    {
                        line = line + subjs_12[k] + "(" + grade1_counts[k].ToString() + "), ";
                    }
                }
                summary.Add(line.Trim().TrimEnd(new char[]
                {
                    ','
                }));
            }
            else if (syear == "2")
            {
                string line = "▣ ";
                for (int k = 0; k < grade2_counts.Length; k++)
                {
                    if (grade2_counts[k] != 0)
                    {
                        line = line + subjs_12[k] + "(" + grade2_counts[k].ToString() + "), ";
                    }
                }
                summary.Add(line.Trim().TrimEnd(new char[]
                {
                    ','
                }));
            }
            else if (syear == "3")
            {
                string line = "▣ ";
                for (int k = 0; k < grade3_counts.Length; k++)
                {
                    if (grade3_counts[k] != 0)
                    {
                        line = line + subjs_34[k] + "(" + grade3_counts[k].ToString() + "), ";
                    }
                }
                summary.Add(line.Trim().TrimEnd(new char[]
                {
                    ','
                }));
            }
            else if (syear == "4")
            {
                string line = "▣ ";
                for (int k = 0; k < grade4_counts.Length; k++)
                {
                    if (grade4_counts[k] != 0)
                    {
                        line = line + subjs_34[k] + "(" + grade4_counts[k].ToString() + "), ";
                    }
                }
                summary.Add(line.Trim().TrimEnd(new char[]
                {
                    ','
                }));
            }
            else if (syear == "5")
            {
                string line = "▣ ";
                for (int k = 0; k < grade5_counts.Length; k++)
                {
                    if (grade5_counts[k] != 0)
                    {
                        line = line + subjs_56[k] + "(" + grade5_counts[k].ToString() + "), ";
                    }
                }
                summary.Add(line.Trim().TrimEnd(new char[]
                {
                    ','
                }));
            }
            else if (syear == "6")
            {
                string line = "▣ ";
                for (int k = 0; k < grade6_counts.Length; k++)
                {
                    if (grade6_counts[k] != 0)
                    {
                        line = line + subjs_56[k] + "(" + grade6_counts[k].ToString() + "), ";
                    }
                }
                summary.Add(line.Trim().TrimEnd(new char[]
                {
                    ','
                }));
            }
            return returnValue;
        }

        /// <summary>
        /// Gathers comma-separated names from sp_t across every matching hangsasubj row, ordered by
        /// ano. Each name is trimmed, and empty names and repeats are dropped, so the first
        /// occurrence fixes the order. Rows "a, b" and "b,c" give "a\r\nb\r\nc". With no rows or
        /// only blanks, the result is "".
        /// </summary>
        private string get_jujae_from_hangsasubj(string mmdd, string huchasi, string huyear, OleDbConnection Connm)
        {
            List<string> list = new List<string>();
            // OLE DB binds '?' placeholders by position, so the three AddWithValue calls must stay
            // in the same order as the placeholders. Null arguments are sent as "".
            OleDbCommand oleDbCommand = new OleDbCommand("Select sp_t From hangsasubj Where ahmd = ? and huchasi = ? and huyear = ? order by ano", Connm);
            oleDbCommand.Parameters.AddWithValue("@ahmd", mmdd ?? "");
            oleDbCommand.Parameters.AddWithValue("@huchasi", huchasi ?? "");
            oleDbCommand.Parameters.AddWithValue("@huyear", huyear ?? "");
            OleDbDataReader oleDbDataReader = oleDbCommand.ExecuteReader();
            while (oleDbDataReader.Read())
            {
                string cell = oleDbDataReader[0].ToString();
                char[] separator = new char[]
                {
            ','
                };
                string[] names = cell.Split(separator);
                for (int i = 0; i < names.Length; i++)
                {
                    string name = names[i].Trim();
                    if (!(name == "") && !list.Contains(name))
                    {
                        list.Add(name);
                    }
                }
            }
            oleDbDataReader.Close();
            string ret = "";
            foreach (string name in list)
            {
                ret = ret + name + "\r\n";
            }
            // Removes the trailing "\n" and then the "\r" left by the last CRLF, so no line break
            // remains after the final name.
            return ret.TrimEnd(new char[]
            {
        '\n'
            }).TrimEnd(new char[]
            {
        '\r'
            });
        }

        /// <summary>
        /// Maps huha codes to fixed labels. Only "6" and "11" have one; every other value gives "",
        /// which makes the caller look the label up in hangsasubj.
        /// </summary>
        private string fix_ilsu_h1(string ilsu)
        {
            if (ilsu == "6")
            {
                return "<전일행사>";
            }
            if (ilsu == "11")
            {
                return "<월간행사>";
            }
            return "";
        }

        /// <summary>
        /// nayoung_arr and nayoung_arr_trim are parallel lists kept on the form, so the first
        /// spelling of a name stays in place across calls. Only ' ' characters are removed when
        /// comparing; tabs and other whitespace still make names differ. A new name is stored in
        /// both lists at the same index.
        /// </summary>
        private string conv_nayoung_trim(string nae)
        {
            string text = nae.Replace(" ", "");
            int num = this.nayoung_arr_trim.IndexOf(text);
            if (num != -1)
            {
                return this.nayoung_arr[num];
            }
            this.nayoung_arr.Add(nae);
            this.nayoung_arr_trim.Add(text);
            return nae;
        }

        /// <summary>
        /// For grades "1" and "2": 사 and 도 become 바; 과 and 실 become 슬; 체, 음 and 미 become 즐; 영 and 특
        /// become 창. For grades "3" and "4", only 실 becomes 과. Every other grade and letter is
        /// returned unchanged.
        /// </summary>
        private string get_realsubj(string subj, string ahak)
        {
            string result = subj;
            if (ahak == "1" || ahak == "2")
            {
                if (subj != null)
                {
                    if (subj == "사" || subj == "도")
                    {
                        result = "바";
                        return result;
                    }
                    if (subj == "과" || subj == "실")
                    {
                        result = "슬";
                        return result;
                    }
                    if (subj == "체" || subj == "음" || subj == "미")
                    {
                        result = "즐";
                        return result;
                    }
                    if (subj == "영" || subj == "특")
                    {
                        result = "창";
                        return result;
                    }
                }
            }
            else if ((ahak == "3" || ahak == "4") && subj == "실")
            {
                result = "과";
            }
            return result;
        }

        /// <summary>
        /// Opens a connection from ConStr2 for a single lookup and closes it after the result is
        /// returned.
        /// </summary>
        public int max_gysi_hangsa(string hakgi)
        {
            OleDbConnection oleDbConnection = new OleDbConnection(this.ConStr2);
            oleDbConnection.Open();
            int returnValue = this.max_gysi_hangsa(hakgi, oleDbConnection);
            oleDbConnection.Close();
            return returnValue;
        }

        /// <summary>
        /// Returns the largest ahchasi plus one, i.e. the next period number after the highest in
        /// use; with no rows it returns 1. hakgi "1" keeps rows with mdno below the basesmmd
        /// boundary and "2" keeps those at or above it. "0" skips the boundary read; any other
        /// value reads it but still uses the unfiltered query. Only the first row of the descending
        /// order is read, and it must parse as an integer.
        /// </summary>
        public int max_gysi_hangsa(string hakgi, OleDbConnection Conn_smmd)
        {
            string max_chasi = "0";
            string commandText = "Select ahchasi From hangsasubj order by ahchasi desc";
            if (hakgi != "0")
            {
                OleDbCommand oleDbCommand = new OleDbCommand("Select baseno From basesmmd Where abase = '4'", Conn_smmd);
                OleDbDataReader oleDbDataReader = oleDbCommand.ExecuteReader();
                oleDbDataReader.Read();
                string st2_mdno = oleDbDataReader[0].ToString();
                oleDbDataReader.Close();
                if (hakgi == "1")
                {
                    commandText = "Select ahchasi From hangsasubj where mdno < " + st2_mdno + " order by ahchasi desc";
                }
                else if (hakgi == "2")
                {
                    commandText = "Select ahchasi From hangsasubj where mdno >= " + st2_mdno + " order by ahchasi desc";
                }
            }
            OleDbCommand chasi_command = new OleDbCommand(commandText, Conn_smmd);
            OleDbDataReader chasi_reader = chasi_command.ExecuteReader();
            while (chasi_reader.Read())
            {
                max_chasi = chasi_reader[0].ToString();
                break;
            }
            chasi_reader.Close();
            return int.Parse(max_chasi) + 1;
        }

        /// <summary>
        /// Opens year_table.mdb relative to the working directory for a single lookup.
        /// </summary>
        public int max_gysi_yeartable(string hakgi)
        {
            OleDbConnection oleDbConnection = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=year_table.mdb");
            oleDbConnection.Open();
            int returnValue = this.max_gysi_yeartable(hakgi, oleDbConnection);
            oleDbConnection.Close();
            return returnValue;
        }

        /// <summary>
        /// Same scheme as max_gysi_hangsa, but over year_table rows with ailsu '1', '5' or '4' and
        /// a non-empty asubj. The boundary is st2 from time_table where u1 is '2', compared against
        /// ano. With no matching row the result is 1.
        /// </summary>
        public int max_gysi_yeartable(string hakgi, OleDbConnection Conny)
        {
            string max_chasi = "0";
            string commandText = "Select achasi From year_table Where ailsu in ('1', '5', '4') and asubj <> '' order by achasi desc";
            if (hakgi != "0")
            {
                OleDbCommand oleDbCommand = new OleDbCommand("Select st2 From time_table Where u1 = '2' ", Conny);
                OleDbDataReader oleDbDataReader = oleDbCommand.ExecuteReader();
                oleDbDataReader.Read();
                string st2_ano = oleDbDataReader[0].ToString();
                oleDbDataReader.Close();
                if (hakgi == "1")
                {
                    commandText = "Select achasi From year_table Where ano < " + st2_ano + " and ailsu in ('1', '5', '4') and asubj <> '' order by achasi desc";
                }
                else if (hakgi == "2")
                {
                    commandText = "Select achasi From year_table Where ano >= " + st2_ano + " and ailsu in ('1', '5', '4') and asubj <> '' order by achasi desc";
                }
            }
            OleDbCommand chasi_command = new OleDbCommand(commandText, Conny);
            OleDbDataReader chasi_reader = chasi_command.ExecuteReader();
            while (chasi_reader.Read())
            {
                max_chasi = chasi_reader[0].ToString();
                break;
            }
            chasi_reader.Close();
            return int.Parse(max_chasi) + 1;
        }

        /// <summary>
        /// Returns baseno from the last matching row read, or "" when basesmmd has no row with
        /// abase '4'.
        /// </summary>
        private string get_st2_mdno(OleDbConnection Conn_mmdd)
        {
            string text = "";
            OleDbCommand oleDbCommand = new OleDbCommand("Select baseno From basesmmd Where abase = '4'", Conn_mmdd);
            OleDbDataReader oleDbDataReader = oleDbCommand.ExecuteReader();
            while (oleDbDataReader.Read())
            {
                text = oleDbDataReader[0].ToString();
            }
            oleDbDataReader.Close();
            return text;
        }

        /// <summary>
        /// Keeps the part after the first '.' on each side of a single '~'. "3.2~3.8" becomes
        /// "2~8". Input with zero or several '~' is returned unchanged. A side without '.' throws
        /// inside the try, ret is never reassigned, and the original comes back; a null input also
        /// comes back as null.
        /// </summary>
        private string dell_month(string gigan)
        {
            string ret = gigan;
            try
            {
                string[] sides = gigan.Split(new char[]
                {
            '~'
                });
                if (sides.Length == 2)
                {
                    string[] from_parts = sides[0].Split(new char[]
                    {
                '.'
                    });
                    string[] to_parts = sides[1].Split(new char[]
                    {
                '.'
                    });
                    ret = from_parts[1] + "~" + to_parts[1];
                }
            }
            catch
            {
            }
            return ret;
        }

        /// <summary>
        /// Lists the day part of amd for every sm_md row in week `week`, in mdno order, as a
        /// six-slot comma list. hakgi "2" reads rows at or above st2 and any other value reads rows
        /// below it. Short weeks are padded with empty slots: at the end when the first day's ay is
        /// "월", otherwise at the front. Rows "3.2"(월), "3.3", "3.4" give "2,3,4,,,"; four rows
        /// starting on "수" for days 4–7 give ",,4,5,6,7".
        /// </summary>
        private string get_days_week_except_sunday(string week, string hakgi, string st2, OleDbConnection Conn_smmd)
        {
            string days = "";
            int day_count = 0;
            string first_yuil = "";
            string commandText = "Select amd, ay From sm_md Where mdno < " + st2 + " and atweek = ? order by mdno";
            if (hakgi == "2")
            {
                commandText = "Select amd, ay From sm_md Where mdno >= " + st2 + " and atweek = ? order by mdno";
            }
            OleDbCommand oleDbCommand = new OleDbCommand(commandText, Conn_smmd);
            oleDbCommand.Parameters.AddWithValue("@atweek", week ?? "");
            OleDbDataReader oleDbDataReader = oleDbCommand.ExecuteReader();
            while (oleDbDataReader.Read())
            {
                // Each amd must contain a '.'; otherwise indexing [1] throws.
                days = days + oleDbDataReader[0].ToString().Split(new char[]
                {
            '.'
                })[1] + ",";
                day_count++;
                if (first_yuil == "")
                {
                    first_yuil = oleDbDataReader[1].ToString();
                }
            }
            oleDbDataReader.Close();
            days = days.TrimEnd(new char[]
            {
        ','
            });
            // With more than six rows, blanks is negative and neither loop runs, so every day is
            // kept.
            if (day_count != 6)
            {
                int blanks = 6 - day_count;
                if (first_yuil == "월")
                {
                    for (int i = 0; i < blanks; i++)
                    {
                        days += ",";
                    }
                }
                else
                {
                    for (int j = 0; j < blanks; j++)
                    {
                        days = "," + days;
                    }
                }
            }
            return days;
        }

        /// <summary>
        /// Returns the smallest pw in yptwo by the query's sort order, or "" when the table is
        /// empty.
        /// </summary>
        private string get_st2_weekt(OleDbConnection Conn_smmd)
        {
            string text = "";
            OleDbCommand oleDbCommand = new OleDbCommand("Select pw From yptwo order by pw", Conn_smmd);
            OleDbDataReader oleDbDataReader = oleDbCommand.ExecuteReader();
            if (oleDbDataReader.HasRows)
            {
                oleDbDataReader.Read();
                text = oleDbDataReader[0].ToString();
            }
            oleDbDataReader.Close();
            return text;
        }

        /// <summary>
        /// dbpath is joined directly to "jundam.mdb", so it must be empty or end with a path
        /// separator.
        /// </summary>
        public List<string> jundam_subj_list(string dbpath)
        {
            OleDbConnection oleDbConnection = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + dbpath + "jundam.mdb");
            oleDbConnection.Open();
            List<string> returnValue = this.jundam_subj_list_all(oleDbConnection);
            oleDbConnection.Close();
            return returnValue;
        }

        /// <summary>
        /// Builds distinct keys of the form jyear + jsubj + "-" + jban + "반", e.g. "3과학-2반". They
        /// are sorted with the default string comparer, so the order is by text rather than number.
        /// </summary>
        public List<string> jundam_subj_list_all(OleDbConnection Connjd)
        {
            List<string> list = new List<string>();
            OleDbCommand oleDbCommand = new OleDbCommand("Select jyear, jban, jsubj From jundam", Connjd);
            OleDbDataReader oleDbDataReader = oleDbCommand.ExecuteReader();
            while (oleDbDataReader.Read())
            {
                string key = oleDbDataReader[0].ToString() + oleDbDataReader[2].ToString() + "-" + oleDbDataReader[1].ToString() + "반";
                if (!list.Contains(key))
                {
                    list.Add(key);
                }
            }
            oleDbDataReader.Close();
            list.Sort();
            return list;
        }

        public List<string> jundam_subj_list2(string dbpath)
        {
            OleDbConnection oleDbConnection = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + dbpath + "jundam.mdb");
            oleDbConnection.Open();
            List<string> returnValue = this.jundam_subj_list2_all(oleDbConnection);
            oleDbConnection.Close();
            return returnValue;
        }

        /// <summary>
        /// Builds distinct keys of the form jsubj-jyear-jban, e.g. "과학-3-2", sorted so that entries
        /// for one subject sit together.
        /// </summary>
        public List<string> jundam_subj_list2_all(OleDbConnection Connjd)
        {
            List<string> list = new List<string>();
            OleDbCommand oleDbCommand = new OleDbCommand("Select jyear, jban, jsubj From jundam", Connjd);
            OleDbDataReader oleDbDataReader = oleDbCommand.ExecuteReader();
            while (oleDbDataReader.Read())
            {
                string key = oleDbDataReader[2].ToString() + "-" + oleDbDataReader[0].ToString() + "-" + oleDbDataReader[1].ToString();
                if (!list.Contains(key))
                {
                    list.Add(key);
                }
            }
            oleDbDataReader.Close();
            list.Sort();
            return list;
        }

        public List<string> jundam_subj_tablelist(string dbpath)
        {
            OleDbConnection oleDbConnection = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + dbpath + "jundam.mdb");
            oleDbConnection.Open();
            List<string> returnValue = this.jundam_subj_tablelist(oleDbConnection);
            oleDbConnection.Close();
            return returnValue;
        }

        /// <summary>
        /// Builds distinct keys of jyear, the first character of jsubj, "_" and jban, e.g. "3과_2".
        /// Subjects that share a first character fold into one key. An empty jsubj makes indexing
        /// [0] throw.
        /// </summary>
        public List<string> jundam_subj_tablelist(OleDbConnection Connjd)
        {
            List<string> list = new List<string>();
            OleDbCommand oleDbCommand = new OleDbCommand("Select jyear, jban, jsubj From jundam order by jyear, jban, jsubj", Connjd);
            OleDbDataReader oleDbDataReader = oleDbCommand.ExecuteReader();
            while (oleDbDataReader.Read())
            {
                string key = string.Concat(new string[]
                {
            oleDbDataReader[0].ToString(),
            oleDbDataReader[2].ToString()[0].ToString(),
            "_",
            oleDbDataReader[1].ToString()
                });
                if (!list.Contains(key))
                {
                    list.Add(key);
                }
            }
            oleDbDataReader.Close();
            list.Sort();
            return list;
        }

        /// <summary>
        /// Opens year_table.mdb under dbpath. The call then goes through the connection overload,
        /// which passes an empty weekt, so all weeks are counted.
        /// </summary>
        public List<string> jundam_p_sisu(string dbpath, List<string> sub_hakban, out List<int> jsisu_1hak, out List<int> jsisu_2hak, out List<int> hsisu_1hak, out List<int> hsisu_2hak)
        {
            OleDbConnection oleDbConnection = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + dbpath + "year_table.mdb");
            oleDbConnection.Open();
            List<string> returnValue = this.jundam_p_sisu(dbpath, sub_hakban, out jsisu_1hak, out jsisu_2hak, out hsisu_1hak, out hsisu_2hak, oleDbConnection);
            oleDbConnection.Close();
            return returnValue;
        }

        public List<string> jundam_p_sisu(string dbpath, List<string> sub_hakban, out List<int> jsisu_1hak, out List<int> jsisu_2hak, out List<int> hsisu_1hak, out List<int> hsisu_2hak, OleDbConnection Conny)
        {
            // An empty weekt means counts are not limited to a week.
            return this.jundam_p_sisu(dbpath, sub_hakban, out jsisu_1hak, out jsisu_2hak, out hsisu_1hak, out hsisu_2hak, "", Conny);
        }

        public List<string> jundam_p_sisu(string dbpath, List<string> sub_hakban, out List<int> jsisu_1hak, out List<int> jsisu_2hak, out List<int> hsisu_1hak, out List<int> hsisu_2hak, string weekt)
        {
            OleDbConnection oleDbConnection = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + dbpath + "year_table.mdb");
            oleDbConnection.Open();
            List<string> returnValue = this.jundam_p_sisu(dbpath, sub_hakban, out jsisu_1hak, out jsisu_2hak, out hsisu_1hak, out hsisu_2hak, weekt, oleDbConnection);
            oleDbConnection.Close();
            return returnValue;
        }

        /// <summary>
        /// Counts lessons per key, split by hakgi at st2 from time_table. jsisu counts a key
        /// wherever it appears in asubj or sp3; hsisu counts only sp3. The four output lists run
        /// parallel to the returned keys. When sub_hakban is given, that same list object is
        /// returned and used for lookups; when it is null, keys are built from jundam.mdb as the
        /// first char of jsubj + "-" + jyear + jban, e.g. "과-32".
        /// </summary>
        public List<string> jundam_p_sisu(string dbpath, List<string> sub_hakban, out List<int> jsisu_1hak, out List<int> jsisu_2hak, out List<int> hsisu_1hak, out List<int> hsisu_2hak, string weekt, OleDbConnection Conny)
        {
            List<string> keys = new List<string>();
            jsisu_1hak = new List<int>();
            jsisu_2hak = new List<int>();
            hsisu_1hak = new List<int>();
            hsisu_2hak = new List<int>();
            if (sub_hakban == null)
            {
                OleDbConnection oleDbConnection = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + dbpath + "jundam.mdb");
                oleDbConnection.Open();
                OleDbCommand oleDbCommand = new OleDbCommand("Select jyear, jban, jsubj From jundam", oleDbConnection);
                OleDbDataReader oleDbDataReader = oleDbCommand.ExecuteReader();
                while (oleDbDataReader.Read())
                {
                    char c = oleDbDataReader[2].ToString()[0];
                    string key = c.ToString() + "-" + oleDbDataReader[0].ToString() + oleDbDataReader[1].ToString();
                    if (!keys.Contains(key))
                    {
                        keys.Add(key);
                    }
                }
                oleDbDataReader.Close();
                oleDbConnection.Close();
                keys.Sort();
            }
            else
            {
                keys = sub_hakban;
            }
            // Zero-fills the counters so that index idx can be incremented directly for any
            // matched key.
            for (int i = 0; i < keys.Count; i++)
            {
                jsisu_1hak.Add(0);
                jsisu_2hak.Add(0);
                hsisu_1hak.Add(0);
                hsisu_2hak.Add(0);
            }
            // Rows with ano below st2 count toward the first lists and the rest toward the second.
            // A matching time_table row is required, since Read's result is not checked.
            OleDbCommand st2_command = new OleDbCommand("Select st2 From time_table Where u1 = '2' ", Conny);
            OleDbDataReader reader = st2_command.ExecuteReader();
            reader.Read();
            string st2_ano = reader[0].ToString();
            reader.Close();
            string last_ano = "";
            // With a weekt, last_ano becomes the ano of the last row read for that week with
            // achasi '9'. Both passes below then stop at that ano, which gives counts up to the
            // end of that week.
            if (weekt != "")
            {
                OleDbCommand week_command = new OleDbCommand("Select ano From year_table Where aweekt = ? and achasi = '9'", Conny);
                week_command.Parameters.AddWithValue("@aweekt", weekt ?? "");
                reader = week_command.ExecuteReader();
                while (reader.Read())
                {
                    last_ano = reader[0].ToString();
                }
                reader.Close();
            }
            string commandText = "Select asubj, sp3 From year_table Where ailsu in ( '1', '5', '4') and ano < " + st2_ano;
            if (weekt != "")
            {
                commandText = "Select asubj, sp3 From year_table Where ano <= " + last_ano + " and ailsu in ( '1', '5', '4') and ano < " + st2_ano;
            }
            OleDbCommand hak1_command = new OleDbCommand(commandText, Conny);
            reader = hak1_command.ExecuteReader();
            // Cells hold keys separated by 'レ', and keys that appear more than once in a cell
            // count each time. Trace for a row before st2 with asubj "과-32レ음-41" and sp3 "과-32":
            // jsisu_1hak for 과-32 rises by 2 and for 음-41 by 1, while hsisu_1hak for 과-32 rises by
            // 1.
            while (reader.Read())
            {
                string cell = reader[0].ToString();
                if (cell != "")
                {
                    char[] separator = new char[]
                    {
                'レ'
                    };
                    string[] cell_keys = cell.Split(separator);
                    for (int j = 0; j < cell_keys.Length; j++)
                    {
                        string cell_key = cell_keys[j];
                        int idx = keys.IndexOf(cell_key);
                        if (idx >= 0)
                        {
                            jsisu_1hak[idx]++;
                        }
                    }
                }
                cell = reader[1].ToString();
                if (cell != "")
                {
                    char[] separator = new char[]
                    {
                'レ'
                    };
                    string[] cell_keys = cell.Split(separator);
                    for (int k = 0; k < cell_keys.Length; k++)
                    {
                        string cell_key = cell_keys[k];
                        int idx = keys.IndexOf(cell_key);
                        if (idx >= 0)
                        {
                            jsisu_1hak[idx]++;
                            hsisu_1hak[idx]++;
                        }
                    }
                }
            }
            reader.Close();
            // Second pass: the same counting for rows at or above st2, written into the
            // second-hakgi lists.
            commandText = "Select asubj, sp3 From year_table Where ailsu in ( '1', '5', '4') and ano >= " + st2_ano;
            if (weekt != "")
            {
                commandText = "Select asubj, sp3 From year_table Where ano <= " + last_ano + " and ailsu in ( '1', '5', '4') and ano >= " + st2_ano;
            }
            OleDbCommand hak2_command = new OleDbCommand(commandText, Conny);
            reader = hak2_command.ExecuteReader();
            while (reader.Read())
            {
                string cell = reader[0].ToString();
                if (cell != "")
                {
                    char[] separator = new char[]
                    {
                'レ'
                    };
                    string[] cell_keys = cell.Split(separator);
                    for (int l = 0; l < cell_keys.Length; l++)
                    {
                        string cell_key = cell_keys[l];
                        int idx = keys.IndexOf(cell_key);
                        if (idx >= 0)
                        {
                            jsisu_2hak[idx]++;
                        }
                    }
                }
                cell = reader[1].ToString();
                if (cell != "")
                {
                    char[] separator = new char[]
                    {
                'レ'
                    };
                    string[] cell_keys = cell.Split(separator);
                    for (int m = 0; m < cell_keys.Length; m++)
                    {
                        string cell_key = cell_keys[m];
                        int idx = keys.IndexOf(cell_key);
                        if (idx >= 0)
                        {
                            jsisu_2hak[idx]++;
                            hsisu_2hak[idx]++;
                        }
                    }
                }
            }
            reader.Close();
            return keys;
        }

        /// <summary>
        /// Opens year_table.mdb under dbpath for a single call. hakgi and weekt are passed
        /// unchanged to the overload that takes a connection, which fills jsisu and hsisu.
        /// </summary>
        public List<string> jundam_p_sisu_nowweek(string hakgi, string dbpath, List<string> sub_hakban, out List<int> jsisu, out List<int> hsisu, string weekt)
        {
            OleDbConnection oleDbConnection = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + dbpath + "year_table.mdb");
            oleDbConnection.Open();
            List<string> returnValue = this.jundam_p_sisu_nowweek(hakgi, dbpath, sub_hakban, out jsisu, out hsisu, weekt, oleDbConnection);
            oleDbConnection.Close();
            return returnValue;
        }
    }
}
