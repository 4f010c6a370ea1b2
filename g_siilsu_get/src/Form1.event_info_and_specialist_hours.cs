using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Windows.Forms;

namespace dravalio.schoolmaster.g_siilsu_get
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Gathers the event rows for one grade, or for all grades when syear is "0", into parallel
        /// lists. It returns nine of them in this order: name, shmd, yuil, label or teachers,
        /// semester, period, subjects, huyear, and summary lines. Every list except the last gets
        /// exactly one entry per row, so index i refers to the same event in all of them.
        /// </summary>
        public List<String>[] get_hangsa1_info(string syear, OleDbConnection Connm)
        {
            List<int> list3 = new List<int>(30);
            int num = 0;
            List<string> list4 = new List<string>(30);
            List<string> list5 = new List<string>(30);
            List<string> list6 = new List<string>(30);
            List<int> list7 = new List<int>(30);
            List<string> list8 = new List<string>(30);
            List<string> list9 = new List<string>(30);
            List<string> list10 = new List<string>(30);
            List<string> list11 = new List<string>(30);
            List<string> list12 = new List<string>(30);
            List<string> list13 = new List<string>();
            List<string>[] returnValue = new List<string>[]
            {
        list4,
        list5,
        list6,
        list8,
        list9,
        list10,
        list11,
        list12,
        list13
            };
            // "レ" marks that no row has been read yet. It has to be a value that conv_nayoung_trim
            // would not return for a real name, or the first run of names would be miscounted.
            string text = "レ";
            int num2 = 0;
            OleDbCommand oleDbCommand = new OleDbCommand("Select baseno From basesmmd where abase = '4'", Connm);
            OleDbDataReader oleDbDataReader = oleDbCommand.ExecuteReader();
            oleDbDataReader.Read();
            // The basesmmd row with abase '4' holds the huno where the second semester starts.
            // Read() is not checked, so that row must exist.
            int num3 = oleDbDataReader.GetInt32(0);
            oleDbDataReader.Close();
            string text2 = "";
            if (syear != "0")
            {
                // With syear "0" no grade filter is added. For a grade N only rows whose yN column
                // is '1' are kept.
                text2 = " and y" + syear + " = '1'";
            }
            OleDbCommand oleDbCommand2 = new OleDbCommand("Select nayoung, shmd, yuil, huchasi, husubj, huno, huyear, huha From huhangsa where huha in ('4', '6', '11') " + text2 + " order by huno, nayoung, huyear, huchasi", Connm);
            oleDbDataReader = oleDbCommand2.ExecuteReader();
            while (oleDbDataReader.Read())
            {
                string text3 = this.conv_nayoung_trim(oleDbDataReader[0].ToString());
                list4.Add(text3);
                num++;
                // Counts runs of consecutive equal names in query order. For example, names A, A,
                // B give runs 2 and 1. Each run is stored when the name changes, and the last run
                // is stored after the loop.
                if (text != "レ")
                {
                    if (!(text3 != text))
                    {
                        num2++;
                    }
                    else
                    {
                        list3.Add(num2);
                        num2 = 1;
                        text = text3;
                    }
                }
                else
                {
                    text = text3;
                    num2 = 1;
                }
                list5.Add(oleDbDataReader[1].ToString());
                list6.Add(oleDbDataReader[2].ToString());
                list10.Add(this.fix_chasi_p1(oleDbDataReader[3].ToString()));
                list11.Add(this.conv_year_hsubj3(oleDbDataReader[4].ToString(), syear));
                list12.Add(oleDbDataReader[6].ToString());
                string text4 = this.fix_ilsu_h1(oleDbDataReader[7].ToString());
                // Only huha 6 and 11 get a fixed label. For huha 4 the cell falls back to the
                // teachers listed in hangsasubj for the same date, period and year, and can still
                // be empty.
                if (text4 == "")
                {
                    text4 = this.get_jujae_from_hangsasubj(oleDbDataReader[1].ToString(), oleDbDataReader[3].ToString(), oleDbDataReader[6].ToString(), Connm);
                }
                list8.Add(text4);
                // huno must parse as an integer, or the whole call throws. Rows below the
                // semester-two start go to semester "1", and all others go to "2".
                int item = int.Parse(oleDbDataReader[5].ToString());
                list7.Add(item);
                if (item < num3)
                {
                    list9.Add("1");
                }
                else
                {
                    list9.Add("2");
                }
            }
            oleDbDataReader.Close();
            if (text != "レ")
            {
                list3.Add(num2);
            }
            // There is one tally per grade, indexed by position in that grade's subject list. The
            // sizes 10, 15 and 16 must be at least the number of entries in the matching list. The
            // lists are the ini value with "창" removed plus the listed extras.
            int[] array = new int[10];
            int[] array2 = new int[10];
            int[] array3 = new int[15];
            int[] array4 = new int[15];
            int[] array5 = new int[16];
            int[] array6 = new int[16];
            // The ini value is joined straight onto the extras. It must therefore end with a
            // comma, or its last subject merges with "자".
            string str = inicls.IniControl.getIni(".\\orid.ini", "subj", "1").Replace("창", "") + "자,동,진,A,B";
            string str2 = inicls.IniControl.getIni(".\\orid.ini", "subj", "3").Replace("창", "") + "자,동,봉,진,A,B";
            string str3 = inicls.IniControl.getIni(".\\orid.ini", "subj", "5").Replace("창", "") + "자,동,봉,진,A,B";
            string[] array7 = str.Split(new char[]
            {
        ','
            });
            List<string> source = new List<string>(array7);
            string[] array8 = str2.Split(new char[]
            {
        ','
            });
            List<string> source2 = new List<string>(array8);
            string[] array9 = str3.Split(new char[]
            {
        ','
            });
            List<string> source3 = new List<string>(array9);
            for (int i = 0; i < list12.Count; i++)
            {
                // Each character of the subject string counts as one subject. A row adds to every
                // grade whose digit appears in its huyear text, so one event can count for several
                // grades.
                for (int j = 0; j < list11[i].Length; j++)
                {
                    if (list12[i].Contains("1"))
                    {
                        // Lower grades use merged subject names from get_realsubj before the
                        // lookup. Subjects that are not in the list are not counted.
                        int num4 = source.IndexOf(this.get_realsubj(list11[i][j].ToString(), "1"));
                        if (num4 >= 0)
                        {
                            array[num4]++;
                        }
                    }
                    if (list12[i].Contains("2"))
                    {
                        int num5 = source.IndexOf(this.get_realsubj(list11[i][j].ToString(), "2"));
                        if (num5 >= 0)
                        {
                            array2[num5]++;
                        }
                    }
                    if (list12[i].Contains("3"))
                    {
                        int num6 = source2.IndexOf(this.get_realsubj(list11[i][j].ToString(), "3"));
                        if (num6 >= 0)
                        {
                            array3[num6]++;
                        }
                    }
                    if (list12[i].Contains("4"))
                    {
                        int num7 = source2.IndexOf(this.get_realsubj(list11[i][j].ToString(), "4"));
                        if (num7 >= 0)
                        {
                            array4[num7]++;
                        }
                    }
                    if (list12[i].Contains("5"))
                    {
                        int num8 = source3.IndexOf(this.get_realsubj(list11[i][j].ToString(), "5"));
                        if (num8 >= 0)
                        {
                            array5[num8]++;
                        }
                    }
                    if (list12[i].Contains("6"))
                    {
                        int num9 = source3.IndexOf(this.get_realsubj(list11[i][j].ToString(), "6"));
                        if (num9 >= 0)
                        {
                            array6[num9]++;
                        }
                    }
                }
            }
            if (syear == "0")
            {
                string text5 = "";
                for (int k = 0; k < array.Length; k++)
                {
                    if (array[k] != 0)
                    {
                        // Builds text such as "국(3), 수(2), ". Trim drops the final space and
                        // TrimEnd drops the final comma, which leaves "국(3), 수(2)".
                        text5 = text5 + array7[k] + "(" + array[k].ToString() + "), ";
                    }
                }
                // In the all-grades view, a grade that has no counted subjects gets no line.
                if (text5 != "")
                {
                    list13.Add("▣ 1학년: " + text5.Trim().TrimEnd(new char[]
                    {
                        ','
                    }));
                }
                text5 = "";
                for (int l = 0; l < array2.Length; l++)
                {
                    if (array2[l] != 0)
                    {
                        text5 = text5 + array7[l] + "(" + array2[l].ToString() + "), ";
                    }
                }
                if (text5 != "")
                {
                    list13.Add("▣ 2학년: " + text5.Trim().TrimEnd(new char[]
                    {
                        ','
                    }));
                }
                text5 = "";
                for (int m = 0; m < array3.Length; m++)
                {
                    if (array3[m] != 0)
                    {
                        text5 = text5 + array8[m] + "(" + array3[m].ToString() + "), ";
                    }
                }
                if (text5 != "")
                {
                    list13.Add("▣ 3학년: " + text5.Trim().TrimEnd(new char[]
                    {
                        ','
                    }));
                }
                text5 = "";
                for (int n = 0; n < array4.Length; n++)
                {
                    if (array4[n] != 0)
                    {
                        text5 = text5 + array8[n] + "(" + array4[n].ToString() + "), ";
                    }
                }
                if (text5 != "")
                {
                    list13.Add("▣ 4학년: " + text5.Trim().TrimEnd(new char[]
                    {
                        ','
                    }));
                }
                text5 = "";
                for (int num10 = 0; num10 < array5.Length; num10++)
                {
                    if (array5[num10] != 0)
                    {
                        text5 = text5 + array9[num10] + "(" + array5[num10].ToString() + "), ";
                    }
                }
                if (text5 != "")
                {
                    list13.Add("▣ 5학년: " + text5.Trim().TrimEnd(new char[]
                    {
                        ','
                    }));
                }
                text5 = "";
                for (int num11 = 0; num11 < array6.Length; num11++)
                {
                    if (array6[num11] != 0)
                    {
                        text5 = text5 + array9[num11] + "(" + array6[num11].ToString() + "), ";
                    }
                }
                if (text5 != "")
                {
                    list13.Add("▣ 6학년: " + text5.Trim().TrimEnd(new char[]
                    {
                        ','
                    }));
                }
                // This note is always added as the last line when syear is "0".
                text5 = "※ 학년 간 과목이 다른 경우에는 유사과목으로 대체 (▶체육,음악,미술⇒즐생 ▶과학,실과⇒슬생 ▶도덕,사회⇒바생 ▶영어⇒창체)";
                list13.Add(text5);
            }
            else if (syear == "1")
            {
                // In the single-grade views a line is always added. With no counted subjects it is
                // just "▣".
                string text6 = "▣ ";
                for (int num12 = 0; num12 < array.Length; num12++)
                {
                    if (array[num12] != 0)
                    {
                        text6 = text6 + array7[num12] + "(" + array[num12].ToString() + "), ";
                    }
                }
                list13.Add(text6.Trim().TrimEnd(new char[]
                {
                    ','
                }));
            }
            else if (syear == "2")
            {
                string text7 = "▣ ";
                for (int num13 = 0; num13 < array2.Length; num13++)
                {
                    if (array2[num13] != 0)
                    {
                        text7 = text7 + array7[num13] + "(" + array2[num13].ToString() + "), ";
                    }
                }
                list13.Add(text7.Trim().TrimEnd(new char[]
                {
                    ','
                }));
            }
            else if (syear == "3")
            {
                string text8 = "▣ ";
                for (int num14 = 0; num14 < array3.Length; num14++)
                {
                    if (array3[num14] != 0)
                    {
                        text8 = text8 + array8[num14] + "(" + array3[num14].ToString() + "), ";
                    }
                }
                list13.Add(text8.Trim().TrimEnd(new char[]
                {
                    ','
                }));
            }
            else if (syear == "4")
            {
                string text9 = "▣ ";
                for (int num15 = 0; num15 < array4.Length; num15++)
                {
                    if (array4[num15] != 0)
                    {
                        text9 = text9 + array8[num15] + "(" + array4[num15].ToString() + "), ";
                    }
                }
                list13.Add(text9.Trim().TrimEnd(new char[]
                {
                    ','
                }));
            }
            else if (syear == "5")
            {
                string text10 = "▣ ";
                for (int num16 = 0; num16 < array5.Length; num16++)
                {
                    if (array5[num16] != 0)
                    {
                        text10 = text10 + array9[num16] + "(" + array5[num16].ToString() + "), ";
                    }
                }
                list13.Add(text10.Trim().TrimEnd(new char[]
                {
                    ','
                }));
            }
            else if (syear == "6")
            {
                string text11 = "▣ ";
                for (int num17 = 0; num17 < array6.Length; num17++)
                {
                    if (array6[num17] != 0)
                    {
                        text11 = text11 + array9[num17] + "(" + array6[num17].ToString() + "), ";
                    }
                }
                list13.Add(text11.Trim().TrimEnd(new char[]
                {
                    ','
                }));
            }
            return returnValue;
        }

        /// <summary>
        /// Returns the distinct, non-blank, trimmed teacher names from every sp_t cell that
        /// matches, in ano order, one per line. With no match it returns "".
        /// </summary>
        private string get_jujae_from_hangsasubj(string mmdd, string huchasi, string huyear, OleDbConnection Connm)
        {
            List<string> list = new List<string>();
            OleDbCommand oleDbCommand = new OleDbCommand("Select sp_t From hangsasubj Where ahmd = ? and huchasi = ? and huyear = ? order by ano", Connm);
            oleDbCommand.Parameters.AddWithValue("@ahmd", mmdd ?? "");
            oleDbCommand.Parameters.AddWithValue("@huchasi", huchasi ?? "");
            oleDbCommand.Parameters.AddWithValue("@huyear", huyear ?? "");
            OleDbDataReader oleDbDataReader = oleDbCommand.ExecuteReader();
            while (oleDbDataReader.Read())
            {
                string text = oleDbDataReader[0].ToString();
                char[] separator = new char[]
                {
            ','
                };
                string[] array = text.Split(separator);
                for (int i = 0; i < array.Length; i++)
                {
                    string text2 = array[i].Trim();
                    if (!(text2 == "") && !list.Contains(text2))
                    {
                        list.Add(text2);
                    }
                }
            }
            oleDbDataReader.Close();
            string text3 = "";
            foreach (string text4 in list)
            {
                text3 = text3 + text4 + "\r\n";
            }
            // Removing '\n' and then '\r' strips the final "\r\n". For example, "A\r\nB\r\n"
            // becomes "A\r\nB".
            return text3.TrimEnd(new char[]
            {
        '\n'
            }).TrimEnd(new char[]
            {
        '\r'
            });
        }

        /// <summary>
        /// Maps huha 6 and 11 to fixed labels. Every other value gives "", which get_hangsa1_info
        /// treats as "look up teachers instead".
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
        /// Names that differ only by spaces are treated as the same, and the spelling seen first is
        /// returned. nayoung_arr and nayoung_arr_trim must stay the same length and in step,
        /// because an index found in one is read from the other.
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
        /// Grades 1 and 2 fold several subjects into merged ones, for example "사" to "바" and "체" to
        /// "즐". Grades 3 and 4 fold only "실" into "과". Other grades, and unmatched subjects, are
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
        /// Opens and closes its own connection to ConStr2 just for this call.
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
        /// Returns the highest ahchasi plus one, so an empty table gives 1. hakgi "1" or "2" limits
        /// rows by semester using basesmmd. Any other value, like "0", uses all rows. The value
        /// must parse as an integer.
        /// </summary>
        public int max_gysi_hangsa(string hakgi, OleDbConnection Conn_smmd)
        {
            string text = "0";
            string commandText = "Select ahchasi From hangsasubj order by ahchasi desc";
            if (hakgi != "0")
            {
                OleDbCommand oleDbCommand = new OleDbCommand("Select baseno From basesmmd Where abase = '4'", Conn_smmd);
                OleDbDataReader oleDbDataReader = oleDbCommand.ExecuteReader();
                oleDbDataReader.Read();
                string text2 = oleDbDataReader[0].ToString();
                oleDbDataReader.Close();
                if (hakgi == "1")
                {
                    commandText = "Select ahchasi From hangsasubj where mdno < " + text2 + " order by ahchasi desc";
                }
                else if (hakgi == "2")
                {
                    commandText = "Select ahchasi From hangsasubj where mdno >= " + text2 + " order by ahchasi desc";
                }
            }
            OleDbCommand oleDbCommand2 = new OleDbCommand(commandText, Conn_smmd);
            OleDbDataReader oleDbDataReader2 = oleDbCommand2.ExecuteReader();
            while (oleDbDataReader2.Read())
            {
                text = oleDbDataReader2[0].ToString();
                // Rows are sorted descending, so only the first one is read.
                break;
            }
            oleDbDataReader2.Close();
            return int.Parse(text) + 1;
        }

        public int max_gysi_yeartable(string hakgi)
        {
            // The path is relative, so year_table.mdb is looked up in the current working
            // directory.
            OleDbConnection oleDbConnection = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=year_table.mdb");
            oleDbConnection.Open();
            int returnValue = this.max_gysi_yeartable(hakgi, oleDbConnection);
            oleDbConnection.Close();
            return returnValue;
        }

        /// <summary>
        /// Same as max_gysi_hangsa but for year_table. Only rows with ailsu 1, 5 or 4 and a subject
        /// are counted. The semester split comes from time_table st2 on the row where u1 is '2',
        /// and that row must exist.
        /// </summary>
        public int max_gysi_yeartable(string hakgi, OleDbConnection Conny)
        {
            string text = "0";
            string commandText = "Select achasi From year_table Where ailsu in ('1', '5', '4') and asubj <> '' order by achasi desc";
            if (hakgi != "0")
            {
                OleDbCommand oleDbCommand = new OleDbCommand("Select st2 From time_table Where u1 = '2' ", Conny);
                OleDbDataReader oleDbDataReader = oleDbCommand.ExecuteReader();
                oleDbDataReader.Read();
                string text2 = oleDbDataReader[0].ToString();
                oleDbDataReader.Close();
                if (hakgi == "1")
                {
                    commandText = "Select achasi From year_table Where ano < " + text2 + " and ailsu in ('1', '5', '4') and asubj <> '' order by achasi desc";
                }
                else if (hakgi == "2")
                {
                    commandText = "Select achasi From year_table Where ano >= " + text2 + " and ailsu in ('1', '5', '4') and asubj <> '' order by achasi desc";
                }
            }
            OleDbCommand oleDbCommand2 = new OleDbCommand(commandText, Conny);
            OleDbDataReader oleDbDataReader2 = oleDbCommand2.ExecuteReader();
            while (oleDbDataReader2.Read())
            {
                text = oleDbDataReader2[0].ToString();
                break;
            }
            oleDbDataReader2.Close();
            return int.Parse(text) + 1;
        }

        /// <summary>
        /// Returns the last matching baseno read, or "" when there is no row.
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
        /// Keeps only the second dot-separated part of each side of "a.b~c.d", which gives "b~d".
        /// Any input without exactly one '~' is returned as is. A side with no '.' makes the index
        /// throw, and the catch then returns the input.
        /// </summary>
        private string dell_month(string gigan)
        {
            string text = gigan;
            try
            {
                string[] array = gigan.Split(new char[]
                {
            '~'
                });
                if (array.Length == 2)
                {
                    string[] array2 = array[0].Split(new char[]
                    {
                '.'
                    });
                    string[] array3 = array[1].Split(new char[]
                    {
                '.'
                    });
                    text = array2[1] + "~" + array3[1];
                }
            }
            catch
            {
            }
            return text;
        }

        /// <summary>
        /// Lists the second dot part of each amd in the week as a comma list with six slots.
        /// Semester "2" reads mdno at or above st2, and any other value reads below it. Each amd
        /// must contain a '.', or the index throws.
        /// </summary>
        private string get_days_week_except_sunday(string week, string hakgi, string st2, OleDbConnection Conn_smmd)
        {
            string text = "";
            int num = 0;
            string text2 = "";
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
                text = text + oleDbDataReader[0].ToString().Split(new char[]
                {
            '.'
                })[1] + ",";
                num++;
                if (text2 == "")
                {
                    text2 = oleDbDataReader[1].ToString();
                }
            }
            oleDbDataReader.Close();
            text = text.TrimEnd(new char[]
            {
        ','
            });
            // Short weeks are padded to six slots. When the first day read is "월" the blanks go at
            // the end, otherwise at the start. For example, 4 days starting "월" become
            // "3,4,5,6,,".
            if (num != 6)
            {
                int num2 = 6 - num;
                if (text2 == "월")
                {
                    for (int i = 0; i < num2; i++)
                    {
                        text += ",";
                    }
                }
                else
                {
                    for (int j = 0; j < num2; j++)
                    {
                        text = "," + text;
                    }
                }
            }
            return text;
        }

        /// <summary>
        /// Returns the smallest pw in yptwo, or "" when the table is empty.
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
        /// Opens jundam.mdb under dbpath. dbpath is joined directly, so it must end with a path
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
        /// Returns distinct keys made as year + subject + "-" + class + "반", for example "3과-2반",
        /// sorted with the default comparer.
        /// </summary>
        public List<string> jundam_subj_list_all(OleDbConnection Connjd)
        {
            List<string> list = new List<string>();
            OleDbCommand oleDbCommand = new OleDbCommand("Select jyear, jban, jsubj From jundam", Connjd);
            OleDbDataReader oleDbDataReader = oleDbCommand.ExecuteReader();
            while (oleDbDataReader.Read())
            {
                string text = oleDbDataReader[0].ToString() + oleDbDataReader[2].ToString() + "-" + oleDbDataReader[1].ToString() + "반";
                if (!list.Contains(text))
                {
                    list.Add(text);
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
        /// Returns distinct keys in the form subject-year-class, for example "과-3-2", sorted.
        /// </summary>
        public List<string> jundam_subj_list2_all(OleDbConnection Connjd)
        {
            List<string> list = new List<string>();
            OleDbCommand oleDbCommand = new OleDbCommand("Select jyear, jban, jsubj From jundam", Connjd);
            OleDbDataReader oleDbDataReader = oleDbCommand.ExecuteReader();
            while (oleDbDataReader.Read())
            {
                string text = oleDbDataReader[2].ToString() + "-" + oleDbDataReader[0].ToString() + "-" + oleDbDataReader[1].ToString();
                if (!list.Contains(text))
                {
                    list.Add(text);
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
        /// Returns keys in the form year + first subject character + "_" + class, for example
        /// "3과_2". An empty jsubj makes [0] throw.
        /// </summary>
        public List<string> jundam_subj_tablelist(OleDbConnection Connjd)
        {
            List<string> list = new List<string>();
            OleDbCommand oleDbCommand = new OleDbCommand("Select jyear, jban, jsubj From jundam order by jyear, jban, jsubj", Connjd);
            OleDbDataReader oleDbDataReader = oleDbCommand.ExecuteReader();
            while (oleDbDataReader.Read())
            {
                string text = string.Concat(new string[]
                {
            oleDbDataReader[0].ToString(),
            oleDbDataReader[2].ToString()[0].ToString(),
            "_",
            oleDbDataReader[1].ToString()
                });
                if (!list.Contains(text))
                {
                    list.Add(text);
                }
            }
            oleDbDataReader.Close();
            list.Sort();
            return list;
        }

        /// <summary>
        /// Opens year_table.mdb under dbpath for the call, and counts over the whole semester
        /// because no week is given.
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
            return this.jundam_p_sisu(dbpath, sub_hakban, out jsisu_1hak, out jsisu_2hak, out hsisu_1hak, out hsisu_2hak, "", Conny);
        }

        /// <summary>
        /// Like the overload above, but a non-empty weekt limits the count to rows up to that week.
        /// </summary>
        public List<string> jundam_p_sisu(string dbpath, List<string> sub_hakban, out List<int> jsisu_1hak, out List<int> jsisu_2hak, out List<int> hsisu_1hak, out List<int> hsisu_2hak, string weekt)
        {
            OleDbConnection oleDbConnection = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + dbpath + "year_table.mdb");
            oleDbConnection.Open();
            List<string> returnValue = this.jundam_p_sisu(dbpath, sub_hakban, out jsisu_1hak, out jsisu_2hak, out hsisu_1hak, out hsisu_2hak, weekt, oleDbConnection);
            oleDbConnection.Close();
            return returnValue;
        }

        /// <summary>
        /// Counts hours per key for each semester. The j lists count both asubj and sp3 entries,
        /// and the h lists count only sp3 entries. The four output lists are parallel to the
        /// returned key list.
        /// </summary>
        public List<string> jundam_p_sisu(string dbpath, List<string> sub_hakban, out List<int> jsisu_1hak, out List<int> jsisu_2hak, out List<int> hsisu_1hak, out List<int> hsisu_2hak, string weekt, OleDbConnection Conny)
        {
            List<string> list = new List<string>();
            jsisu_1hak = new List<int>();
            jsisu_2hak = new List<int>();
            hsisu_1hak = new List<int>();
            hsisu_2hak = new List<int>();
            // Without sub_hakban the keys are built from jundam as first subject character + "-" +
            // year + class, for example "과-32". Cells in year_table must use that same form to be
            // counted.
            if (sub_hakban == null)
            {
                OleDbConnection oleDbConnection = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + dbpath + "jundam.mdb");
                oleDbConnection.Open();
                OleDbCommand oleDbCommand = new OleDbCommand("Select jyear, jban, jsubj From jundam", oleDbConnection);
                OleDbDataReader oleDbDataReader = oleDbCommand.ExecuteReader();
                while (oleDbDataReader.Read())
                {
                    char c = oleDbDataReader[2].ToString()[0];
                    string text = c.ToString() + "-" + oleDbDataReader[0].ToString() + oleDbDataReader[1].ToString();
                    if (!list.Contains(text))
                    {
                        list.Add(text);
                    }
                }
                oleDbDataReader.Close();
                oleDbConnection.Close();
                list.Sort();
            }
            else
            {
                // The caller's list is used and returned as the same object, so its order decides
                // the index of each counter.
                list = sub_hakban;
            }
            for (int i = 0; i < list.Count; i++)
            {
                jsisu_1hak.Add(0);
                jsisu_2hak.Add(0);
                hsisu_1hak.Add(0);
                hsisu_2hak.Add(0);
            }
            // st2 from time_table is the first ano of semester two, and it splits the two passes
            // below.
            OleDbCommand oleDbCommand2 = new OleDbCommand("Select st2 From time_table Where u1 = '2' ", Conny);
            OleDbDataReader oleDbDataReader2 = oleDbCommand2.ExecuteReader();
            oleDbDataReader2.Read();
            string text2 = oleDbDataReader2[0].ToString();
            oleDbDataReader2.Close();
            string text3 = "";
            if (weekt != "")
            {
                // Takes the ano of the last row that has this week and achasi '9'. That value
                // becomes the upper bound for both semesters.
                OleDbCommand oleDbCommand3 = new OleDbCommand("Select ano From year_table Where aweekt = ? and achasi = '9'", Conny);
                oleDbCommand3.Parameters.AddWithValue("@aweekt", weekt ?? "");
                oleDbDataReader2 = oleDbCommand3.ExecuteReader();
                while (oleDbDataReader2.Read())
                {
                    text3 = oleDbDataReader2[0].ToString();
                }
                oleDbDataReader2.Close();
            }
            string commandText = "Select asubj, sp3 From year_table Where ailsu in ( '1', '5', '4') and ano < " + text2;
            if (weekt != "")
            {
                commandText = "Select asubj, sp3 From year_table Where ano <= " + text3 + " and ailsu in ( '1', '5', '4') and ano < " + text2;
            }
            OleDbCommand oleDbCommand4 = new OleDbCommand(commandText, Conny);
            oleDbDataReader2 = oleDbCommand4.ExecuteReader();
            while (oleDbDataReader2.Read())
            {
                string text4 = oleDbDataReader2[0].ToString();
                if (text4 != "")
                {
                    char[] separator = new char[]
                    {
                'レ'
                    };
                    // A cell can name several keys separated by 'レ'. Each match adds one hour, and
                    // unknown keys are ignored.
                    string[] array = text4.Split(separator);
                    for (int j = 0; j < array.Length; j++)
                    {
                        string text5 = array[j];
                        int num = list.IndexOf(text5);
                        if (num >= 0)
                        {
                            jsisu_1hak[num]++;
                        }
                    }
                }
                text4 = oleDbDataReader2[1].ToString();
                if (text4 != "")
                {
                    char[] separator2 = new char[]
                    {
                'レ'
                    };
                    string[] array2 = text4.Split(separator2);
                    for (int k = 0; k < array2.Length; k++)
                    {
                        string text6 = array2[k];
                        int num2 = list.IndexOf(text6);
                        if (num2 >= 0)
                        {
                            // sp3 entries add to the total count as well as to the h count, so
                            // jsisu always includes hsisu.
                            jsisu_1hak[num2]++;
                            hsisu_1hak[num2]++;
                        }
                    }
                }
            }
            oleDbDataReader2.Close();
            commandText = "Select asubj, sp3 From year_table Where ailsu in ( '1', '5', '4') and ano >= " + text2;
            if (weekt != "")
            {
                commandText = "Select asubj, sp3 From year_table Where ano <= " + text3 + " and ailsu in ( '1', '5', '4') and ano >= " + text2;
            }
            OleDbCommand oleDbCommand5 = new OleDbCommand(commandText, Conny);
            oleDbDataReader2 = oleDbCommand5.ExecuteReader();
            while (oleDbDataReader2.Read())
            {
                string text7 = oleDbDataReader2[0].ToString();
                if (text7 != "")
                {
                    char[] separator3 = new char[]
                    {
                'レ'
                    };
                    string[] array3 = text7.Split(separator3);
                    for (int l = 0; l < array3.Length; l++)
                    {
                        string text8 = array3[l];
                        int num3 = list.IndexOf(text8);
                        if (num3 >= 0)
                        {
                            jsisu_2hak[num3]++;
                        }
                    }
                }
                text7 = oleDbDataReader2[1].ToString();
                if (text7 != "")
                {
                    char[] separator4 = new char[]
                    {
                'レ'
                    };
                    string[] array4 = text7.Split(separator4);
                    for (int m = 0; m < array4.Length; m++)
                    {
                        string text9 = array4[m];
                        int num4 = list.IndexOf(text9);
                        if (num4 >= 0)
                        {
                            jsisu_2hak[num4]++;
                            hsisu_2hak[num4]++;
                        }
                    }
                }
            }
            oleDbDataReader2.Close();
            return list;
        }

        /// <summary>
        /// Opens year_table.mdb under dbpath for the duration of the call, and closes it
        /// afterwards.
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
