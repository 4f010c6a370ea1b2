/*
 * Builds the monthly and weekly remark texts for school events stored in the huhangsa table,
 * reading them through OleDb. bigo_month reads the event rows and drops those that match vacation
 * changes from get_banh_bigo. It sorts the rest into twelve month buckets in school-year order
 * (March to February), adds the vacation entries, and formats each bucket with
 * set_bigo_hap_subj_month, optionally adding shortened or extended lesson lines from the dan
 * table. bigo_week does the same per week for two terms, split at the huno boundary from
 * get_st2_mdno. Rows travel as strings of seven ロ-separated fields: number, content, date,
 * weekday, grades, subject and huha code.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Windows.Forms;
using dravalio.schoolmaster.inicls;
using dravalio.schoolmaster;
using dravalio.schoolmaster.smhamsu;

namespace dravalio.schoolmaster.g_siilsu_get
{
    public partial class Form1:Form
    {
        /// <summary>
        /// Maps the first character of an activity area to its full Korean activity name. When
        /// usd.ini login/ayear is "1" or "2", the autonomous area gets the combined label. An
        /// unknown first character returns "", and an empty string throws because of yungyuk[0].
        /// </summary>
        public string conv_changche_yungyuk_fullname(string yungyuk)
        {
            string Result = ""; string i = yungyuk[0].ToString();
            switch (i)
            {
                // The ini file is read on every call, so a change to ayear takes effect without
                // restarting.
                case "자": string ayear1 = IniControl.getIni(".\\usd.ini", "login", "ayear");
                    if ((ayear1 == "1"|| ayear1 == "2"))
                    {
                        Result = "자율⋅자치활동";
                    }
                    else
                    {
                        Result = "자율활동";
                    }
                    break;
                    case "동": Result = "동아리활동"; break;
                    case "봉": Result = "봉사활동"; break;
                    case "진": Result = "진로활동"; break;
                default: break;
            }
            return Result;
        }
        /// <summary>
        /// Turns a one-character subject abbreviation into its timetable display name. Any other
        /// input, including full names, is returned unchanged.
        /// </summary>
        public string conv_subjname_2name_timetable(string sub)
        {
            string Result = sub;
            switch (sub)
            {
                case "국": Result = "국어"; break;
                case "수": Result = "수학"; break;
                case "사": Result = "사회"; break;
                case "과": Result = "과학"; break;
                case "도": Result = "도덕"; break;
                case "음": Result = "음악"; break;
                case "미": Result = "미술"; break;
                case "체": Result = "체육"; break;
                case "실": Result = "실과"; break;
                case "영": Result = "영어"; break;
                case "통": Result = "통합"; break;
                case "바": Result = "바생"; break;
                case "슬": Result = "슬생"; break;
                case "즐": Result = "즐생"; break;
                case "자": Result = "창(자율)"; break;
                case "동": Result = "창(동아리)"; break;
                case "봉": Result = "창(봉사)"; break;
                case "진": Result = "창(진로)"; break;
                case "창": Result = "창체"; break;
                default: break;
            }
            return Result;
        }

        /// <summary>
        /// Drops the first character and spaces out the rest. Example: "X가나" (length 3, under 11)
        /// becomes "가나", then "가  나  ", then after TrimEnd "가  나". Lengths 11 to 30 use a single
        /// space, and 31 or more is returned whole, first character included.
        /// </summary>
        public string get_tonghap(string aa)
        {
            if (aa == "") return "";
            if (aa.Length < 11)
            {
                aa = aa.Remove(0, 1);
                string stmp = "";
                for (int i = 0; i < aa.Length; i++)
                {
                    stmp = stmp + aa[i] + "  ";
                }
                return stmp.TrimEnd();
            }
            if (aa.Length < 31)
            {
                aa = aa.Remove(0, 1);
                string stmp = "";
                for (int i = 0; i < aa.Length; i++)
                {
                    stmp = stmp + aa[i] + " ";
                }
                return stmp.TrimEnd();
            }
            return aa;
        }
        /// <summary>
        /// Convenience overload that opens its own connection from ConStr2 and closes it after the
        /// shared overload returns.
        /// </summary>
        public List<string> bigo_month(string syear, bool showbanh, bool showsubj, bool showyear, string headtext, bool show_only_banh, bool show_month, bool show_monthhangsa, bool auto_headgiho)
        {
            OleDbConnection Conn = new OleDbConnection(ConStr2);
            Conn.Open();
            List<string> Result = bigo_month(syear, showbanh, showsubj, showyear, headtext, show_only_banh, show_month, show_monthhangsa, auto_headgiho, Conn);
            Conn.Close();
            return Result;
        }
        /// <summary>
        /// Returns exactly twelve strings, one per month from March to February. A month with no
        /// events gives "".
        /// </summary>
        public List<string> bigo_month(string syear, bool showbanh, bool showsubj, bool showyear, string headtext, bool show_only_banh, bool show_month, bool show_monthhangsa, bool auto_headgiho, OleDbConnection Conn)
        {
            List<string> m1 = new List<string>();
            List<string> m2 = new List<string>();
            List<string> m3 = new List<string>();
            List<string> m4 = new List<string>();
            List<string> m5 = new List<string>();
            List<string> m6 = new List<string>();
            List<string> m7 = new List<string>();
            List<string> m8 = new List<string>();
            List<string> m9 = new List<string>();
            List<string> m10 = new List<string>();
            List<string> m11 = new List<string>();
            List<string> m12 = new List<string>();
            // Index 0 is March and index 9 is December, while January and February sit at 10 and
            // 11, so the result follows the school year.
            List<string>[] bigo = { m3, m4, m5, m6, m7, m8, m9, m10, m11, m12, m1, m2 };

            //변경된 반학급정보 2022-09-05
            List<string> banh_syear = new List<string>();
            // banh_syear receives the keys of rows that vacation changes replace, and banh_bigo
            // holds the vacation entries to add. Filtering happens only when keys exist and the
            // caller set showbanh.
            Dictionary<string, string> banh_bigo = get_banh_bigo(Conn, syear, out banh_syear);
            bool show_banh = false;

            if (banh_syear != null && banh_syear.Count > 0)
            {
                show_banh = true;
            }
            if (showbanh == false) show_banh = false;

            // syear is joined into the column name y<syear>, so it must be a valid column suffix.
            // show_monthhangsa adds huha code '11' to the six default codes.
            string select = "Select huno, nayoung, shmd, yuil, huyear, husubj, huchasi, huha From huhangsa Where huha in ('3', '4', '6', '0', '50', '31') and y" + syear + " = '1'";
            if (show_monthhangsa)
            {
                select = "Select huno, nayoung, shmd, yuil, huyear, husubj, huchasi, huha From huhangsa Where huha in ('3', '4', '6', '0', '50', '31', '11') and y" + syear + " = '1'";
            }
            // syear "0" builds the combined view: the same codes with no per-year column filter.
            if (syear == "0") //합집계 옵션
            {
                select = "Select huno, nayoung, shmd, yuil, huyear, husubj, huchasi, huha From huhangsa Where huha in ('3', '4', '6', '0', '50', '31')";
                if (show_monthhangsa)
                {
                     select = "Select huno, nayoung, shmd, yuil, huyear, husubj, huchasi, huha From huhangsa Where huha in ('3', '4', '6', '0', '50', '31', '11')";
                }
            }
            OleDbCommand Cmd = new OleDbCommand(select, Conn);
            OleDbDataReader Reader = Cmd.ExecuteReader();

            while (Reader.Read())
            {
                bool view_row = true;
                if (show_banh)
                {
                    // Column 4 (huyear) is a comma list of grades. The row is hidden as soon as
                    // any grade's key "grade レ date ヲ content ヲ chasi" appears in banh_syear, so
                    // the vacation entry replaces it.
                    string[] banh_arry1 = Reader[4].ToString().Split(',');
                    foreach(string banhstr in banh_arry1)
                    {
                        string banh_str1 = banhstr + "レ" + Reader[2].ToString() + "ヲ" + Reader[1].ToString() + "ヲ" + Reader[6].ToString();
                        if (banh_syear.Contains(banh_str1))
                        {
                            view_row = false;
                            break;
                        }
                    }                    
                }
                if (view_row)
                {
                    string ddyy = Reader[2].ToString();
                    // The month is the text before the first '.' of shmd, minus 3. Example: "3.2"
                    // gives 0, "12.24" gives 9, "1.5" gives -2 and then 10, and "2.1" gives -1 and
                    // then 11. A non-numeric month throws FormatException.
                    int iii = int.Parse(ddyy.Split('.')[0]) - 3;
                    if (iii == -1) iii = 11;
                    else if (iii == -2) iii = 10;
                    bigo[iii].Add(conv_3_int(Reader[0].ToString()) + "ロ" + Reader[1] + "ロ" + ddyy + "ロ" + Reader[3] + "ロ" + Reader[4] + "ロ" + Reader[5] + "ロ" + Reader[7]);
                }
            }
            Reader.Close();

            if (showbanh)
            {
                if (show_banh)
                {
                    foreach (KeyValuePair<string, string> kvp in banh_bigo)
                    {
                        // Each dictionary value holds entries split by レ, with ロ fields in the
                        // same order as the rows above. Every value is added here, whatever its
                        // key, and its date field picks the month.
                        string[] arry = kvp.Value.Split('レ');
                        foreach (string banghak in arry)
                        {
                            string[] strarry = banghak.Split('ロ');
                            int iii = int.Parse(strarry[2].Split('.')[0]) - 3;
                            if (iii == -1) iii = 11;
                            else if (iii == -2) iii = 10;
                            string huha = "4";//여름방학 
                            // Per the code's own notes, an entry gets code 4 (summer vacation)
                            // unless its subject field is empty, in which case it gets 6 (winter
                            // vacation). The code then chooses its head symbol.
                            if (strarry[5] == "") huha = "6";//겨울방학
                            bigo[iii].Add(conv_3_int(strarry[0]) + "ロ" + strarry[1] + "ロ" + strarry[2] + "ロ" + strarry[3] + "ロ" + strarry[4] + "ロ" + strarry[5] + "ロ" + huha);
                        }
                    }
                }
            }

            List<string> Result = new List<string>();
            //Month별로 List를 생성
            for (int i = 0; i < bigo.Length; i++)
            {
                // Trims the trailing line break so appended text starts cleanly.
                string sresult = set_bigo_hap_subj_month(bigo[i], showsubj, showyear, headtext, show_only_banh, show_month,auto_headgiho, Conn).TrimEnd('\n').TrimEnd('\r');
                Result.Add(sresult);
            }
            // When printhml.ini set/danchuk_cal is "1", each month gets its shortened or extended
            // lesson lines. monarry lines up with the bucket order above.
            if (inicls.IniControl.getIni(".\\printhml.ini", "set", "danchuk_cal") == "1")
            {
                string[] monarry = { "3", "4", "5", "6", "7", "8", "9", "10", "11", "12", "1", "2" };
                for (int i = 0; i < Result.Count; i++)
                {
                    string danchung_str1 = get_danchuk_month_nae(syear, monarry[i], Conn);
                    if (danchung_str1 != "")
                    {
                            string ch1 = "\r\n\r\n   ----< 단축 연장 수업 > ----\r\n";
                            // A month with no events gets the header without the two leading blank
                            // lines.
                            if (Result[i] == "") ch1 = "   ----< 단축 연장 수업 > ----\r\n";
                            string str1 = Result[i] + ch1 + danchung_str1;
                            Result[i] = str1;                        
                    }
                }
            }
            return Result;
        }
        /// <summary>
        /// Collapses the month's dan entries into "▲day text" lines, joining runs of days with
        /// identical text into "▲start-end text". Each pass takes the first remaining entry,
        /// absorbs later matching ones, and removes all of them. loopmax only caps the passes,
        /// since every pass removes at least one entry.
        /// </summary>
        private string get_danchuk_month_nae(string syear, string smonth, OleDbConnection Conn)
        {
            List<string> list_data = new List<string>();
            List<int> delindex = new List<int>();
            
            List<string> reserve = select_danchuck_nae_fromdb(syear, smonth, Conn);
            int loopmax = reserve.Count + 5;
            for (int k = 0; k < loopmax; k++)
            {
                if (reserve.Count == 0) break;
                //마지막 값 1개일때
                if (reserve.Count == 1)
                {
                    string nr_str = reserve[0];
                    if (nr_str != "")
                    {
                        string[] nr_arry = nr_str.Split('レ');
                        // Entries look like "M.D(c)レtext", so Split('.')[1] keeps "D(c)". A lone
                        // "3.15(c)レtext" becomes "▲15(c) text".
                        string result_str = "▲" + nr_arry[0].Split('.')[1] + " " + nr_arry[1];
                        list_data.Add(result_str);
                    }
                    break;
                }

                string nr_strx2 = reserve[0];
                reserve.RemoveAt(0);
                string[] nr_arryx2 = nr_strx2.Split('レ');
                // st1 is the date without its parenthesised mark. comp1 is the current end of the
                // run and is compared through is_conday_month.
                string st1 = nr_arryx2[0].Split('(')[0];
                string gong1 = nr_arryx2[1];
                string comp1 = st1;
                string end1 = nr_arryx2[0];
                string end1_str = "";
                
                //계산 
                delindex.Clear();
                for (int i = 0; i < reserve.Count; i++)
                {
                    string[] to_end_arry = reserve[i].Split('レ');
                    end1_str = to_end_arry[0].Split('(')[0];
                    string gong2 = to_end_arry[1];
                    // A later entry extends the run only if its text equals gong1 and
                    // is_conday_month accepts it after comp1. comp1 then moves to it, so the run
                    // grows in list order, and the index is kept for deletion.
                    if (gong1 == gong2)
                    {
                        if (is_conday_month(comp1, end1_str, Conn))
                        {
                            comp1 = end1_str;
                            end1 = to_end_arry[0];
                            delindex.Add(i);
                        }
                    }
                }

                //시작, 종료가 일치하는지 일지하면 1개의 수업, 불일치는 시작/종료로
                if (st1 != comp1)
                {
                    //시작, 종료가 다름
                    string[] cc1 = nr_strx2.Split('レ');
                    // The run was extended: start day from the first entry and end day from the
                    // last absorbed entry, as in "▲15(c)-17(d) text".
                    string aaa1 = "▲" + cc1[0].Split('.')[1] + "-" + end1.Split('.')[1] + " " + cc1[1];
                    list_data.Add(aaa1);
                }
                else if (nr_strx2 != "")
                {
                    string[] cc1 = nr_strx2.Split('レ');
                    string aaa1 = "▲" + cc1[0].Split('.')[1] + " " + cc1[1];
                    list_data.Add(aaa1);
                }
                //delindex의 index를 삭제
                delindex.Sort();
                // Removal runs from the highest index down so earlier removals do not shift the
                // indexes still to be removed.
                for (int i = delindex.Count - 1; i >= 0; i--)
                {
                    reserve.RemoveAt(delindex[i]);
                }
                delindex.Clear();
            }
            string result2 = "";
            foreach (string st in list_data)
            {
                if (st != "")
                {
                    result2 = result2 + st + "\r\n";
                }
            }
            // Lines are joined with CRLF and the trailing break is trimmed. The result is "" when
            // the month has no entries.
            string result3 = result2.TrimEnd('\n').TrimEnd('\r');
            return result3;
        }
        /// <summary>
        /// Reads dan rows in mdno order and keeps those whose md month equals smonth. Each becomes
        /// "md(c)レlabel", where c is the third-from-last character of mdlong. Identical strings are
        /// added once.
        /// </summary>
        private List<string> select_danchuck_nae_fromdb(string syear, string smonth, OleDbConnection Conn)
        {
            // Only a value with at least three '.'-separated parts defines the exam day, as its
            // first two parts (month.day) to compare with md. Otherwise susung stays "".
            string subst1 = inicls.IniControl.getIni(".\\inis.ini", "ayear", "sunung");
            string[] suarry1 = subst1.Split('.');
            string susung = "";
            if (suarry1.Length >= 3)
            {
                susung = suarry1[0] + "." + suarry1[1];
            }
            List<string> reserve = new List<string>();
            string select = "Select mdlong, chasi, y0, md From dan order by mdno";
            // As in the event query, syear "0" drops the per-year filter and syear is joined into
            // the column name.
            if (syear != "0") select = "Select mdlong, chasi, y0, md From dan Where y" + syear + " = '1' order by mdno";
            OleDbCommand Cmd = new OleDbCommand(select, Conn);
            OleDbDataReader Reader = Cmd.ExecuteReader();
            while (Reader.Read())
            {
                string monthday = Reader[3].ToString();
                if (monthday.Split('.')[0] == smonth)
                {
                    string mdlong_str = Reader[0].ToString();
                    // mdlong must be at least three characters long, or indexing throws.
                    string mdlong_str2 = mdlong_str[mdlong_str.Length - 3].ToString();
                    string chasi_str = Reader[1].ToString();
                    string yval_str = Reader[2].ToString();
                    // A grade list that contains every digit from 1 to 6 is shown as "전" instead
                    // of listing all grades.
                    if (yval_str.Contains("1") && yval_str.Contains("2") && yval_str.Contains("3") && yval_str.Contains("4") && yval_str.Contains("5") && yval_str.Contains("6"))
                    {
                        yval_str = "전";
                    }

                    if (monthday == susung)
                    {
                        // On the exam day, when the first chasi digit is not 0, the label states
                        // the period it starts from. Example: chasi "3,4,5" gives "수능일(4교시부터)".
                        // continue then skips the generic label.
                        if (chasi_str[0].ToString() != "0")
                        {
                            string todayt1 = monthday + "(" + mdlong_str2 + ")" + "レ" + "수능일(" + (int.Parse(chasi_str[0].ToString()) + 1).ToString() + "교시부터)";
                            if (!reserve.Contains(todayt1))
                            {
                                reserve.Add(todayt1);
                            }
                            continue;
                        }
                    }

                    // The combined view (syear "0") labels grades and periods. A single-year view
                    // labels only periods. Either falls back to grades alone when the period text
                    // is empty.
                    string chasi_str2 = get_dan_chasi_fix(chasi_str);
                    string gong_str = monthday + "(" + mdlong_str2 + ")" + "レ" + yval_str + "학년(" + chasi_str2 + "교시)";
                    if (chasi_str2 == "")
                    {
                        gong_str = monthday + "(" + mdlong_str2 + ")" + "レ" + yval_str + "학년";
                    }
                    if (syear != "0")
                    {
                        gong_str = monthday + "(" + mdlong_str2 + ")" + "レ" + chasi_str2 + "교시";
                        if (chasi_str2 == "")
                        {
                            gong_str = monthday + "(" + mdlong_str2 + ")" + "レ" + yval_str + "학년";
                        }
                    }

                    if (!reserve.Contains(gong_str))
                    {
                        reserve.Add(gong_str);
                    }
                }
            }
            Reader.Close();
            return reserve;
        }
        /// <summary>
        /// chasi is a comma list of zero-based periods, and output periods are one-based. A
        /// consecutive run "2,3,4" gives "3~5", while a run starting at 0, such as "0,1,2", gives
        /// only "3". A gap such as "1,3" gives "2,4". Any parse failure, including empty input,
        /// returns "".
        /// </summary>
        private string get_dan_chasi_fix(string chasi)
        {
            try
            {
                string[] arry = chasi.Split(',');
                int now1= int.Parse(arry[0]);
                for (int i = 1; i < arry.Length; i++)
                {
                    if (arry[i]!="")
                    {
                        int now2 = int.Parse(arry[i]);
                        if (now2 - now1 == 1)
                        {                           
                            now1 = now2;
                        }
                        else
                        {
                            string k1 = "";
                            foreach (string intstr in arry)
                            {
                                int iii = int.Parse(intstr) + 1;
                                k1 = k1 + iii.ToString() + ",";
                            }
                            return k1.TrimEnd(',');
                        }
                    }

                }
                // first1 and second1 read single characters, so the range form assumes one-digit
                // periods.
                string first1 = chasi[0].ToString();
                int second1 = int.Parse(chasi[chasi.Length - 1].ToString()) + 1;
                string result1 = second1.ToString();
                if (first1 != "0")
                {
                    result1 = (int.Parse(first1) + 1).ToString() + "~" + second1.ToString();
                }                           
                return result1;
            }
            catch
            {
            }
            return "";
        }
        /// <summary>
        /// Returns "" for an empty bucket. Otherwise it unifies differently spaced content, sorts,
        /// merges same-day rows, then merges rows with equal content and grades across days. It
        /// then renders one line per remaining row.
        /// </summary>
        public string set_bigo_hap_subj_month(List<string> bigo2, bool showsubj, bool showyear, string headtext, bool show_only_banh, bool show_month, bool auto_headgiho, OleDbConnection Conn)
        {
            if (bigo2.Count == 0) return "";
            //중복 제거 5.5.2 공백이 다른 경우에도 중복 제거     
            List<string> out1 = new List<string>();
            List<int> in1 = new List<int>();
            // Each later row whose content equals an earlier one ignoring spaces takes the earlier
            // spelling. Example: "현장 체험" and "현장체험" both become the first one seen, and in1 keeps
            // any row from being rewritten twice.
            for (int i = 0; i < bigo2.Count - 1; i++)
            {
                string ssubj = bigo2[i].Split('ロ')[1];
                string ssubj2 = ssubj.Replace(" ", "");
                for (int j = i + 1; j < bigo2.Count; j++)
                {
                    if (!in1.Contains(j))
                    {
                        string[] str1 = bigo2[j].Split('ロ');
                        string subj2 = str1[1];
                        if (ssubj2 == subj2.Replace(" ", ""))
                        {
                            in1.Add(j);
                            out1.Add(str1[0] + "ロ" + ssubj + "ロ" + str1[2] + "ロ" + str1[3] + "ロ" + str1[4] + "ロ" + str1[5] + "ロ" + str1[6]);
                        }
                    }
                }
            }
            for (int i = 0; i < in1.Count; i++)
            {
                bigo2[in1[i]] = out1[i];
            }
            // Sorts on the whole record string, which begins with field 0, so rows with equal keys
            // become adjacent only if that order puts them together.
            bigo2.Sort();
            string stmp = ""; int finesti1 = 0;
            // Each pass finds the first adjacent pair with the same content and date, drops row i
            // and puts the merged row in its place. With no match, finesti1 ends at Count-2 and
            // the loop stops.
            while (true)
            {
                for (int i = 0; i < bigo2.Count - 1; i++)
                {
                    finesti1 = i;
                    string[] bb1 = bigo2[i].Split('ロ');
                    string[] bb2 = bigo2[i + 1].Split('ロ');
                    string nayoung1 = bb1[1] + bb1[2];
                    string nayoung2 = bb2[1] + bb2[2];
                    if (nayoung1 == nayoung2)
                    {
                        string ssusubj = "";
                        if (showsubj) ssusubj = get_subj_hap(bb1[5], bb2[5]);
                        // The merged row keeps the first row's number, weekday and huha code, and
                        // combines grades through get_hakyun_sort. Subjects are combined only when
                        // showsubj is set, and are otherwise blanked.
                        stmp = bb1[0] + "ロ" + bb1[1] + "ロ" + bb1[2] + "ロ" + bb1[3] + "ロ" + get_hakyun_sort(bb1[4], bb2[4]) + "ロ" + ssusubj + "ロ" + bb1[6];
                        finesti1 = i;
                        break;
                    }
                }
                if (finesti1 >= bigo2.Count - 2) break;
                bigo2.RemoveAt(finesti1);
                if (stmp != "") bigo2[finesti1] = stmp;
                stmp = "";
            }
            //20.3.19 (1,2,3학년) (1,2학년),(3학년) 두개로 표시되던 버그 수정
            if (stmp != "")
            {
                bigo2.RemoveAt(finesti1);
                bigo2[finesti1] = stmp;
            }
            //기간이 달라도 통합
            stmp = "";
            finesti1 = 0;
            int finest2 = 0;
            // The second pass matches content plus grades at any distance. Dates and weekdays are
            // joined with ム, so three matches chain to "aムbムc". Row j is removed, which leaves
            // index i unchanged.
            while (true)
            {
                bool found = false;
                for (int i = 0; i < bigo2.Count - 1; i++)
                {
                    finesti1 = i;
                    string[] bb1 = bigo2[i].Split('ロ');
                    string st = bb1[1] + bb1[4];
                    for (int j = i + 1; j < bigo2.Count; j++)
                    {
                        finest2 = j;
                        string[] bb2 = bigo2[j].Split('ロ');
                        string st2 = bb2[1] + bb2[4];
                        if (st == st2)
                        {
                            string ssusubj = "";
                            if (showsubj) ssusubj = get_subj_hap(bb1[5], bb2[5]);
                            stmp = bb1[0] + "ロ" + bb1[1] + "ロ" + bb1[2] + "ム" + bb2[2] + "ロ" + bb1[3] + "ム" + bb2[3] + "ロ" + bb1[4] + "ロ" + ssusubj + "ロ" + bb1[6];
                            found = true;
                            break;
                        }
                    }
                    if (found) break;
                }
                if (finesti1 >= bigo2.Count - 2) break;
                bigo2.RemoveAt(finest2);
                if (stmp != "") bigo2[finesti1] = stmp;
                stmp = "";
            }
            // Applies the merge found on the final pair, for the same reason as the first pass.
            if (stmp != "")
            {
                bigo2.RemoveAt(finest2);
                bigo2[finesti1] = stmp;
            }
            stmp = "";
            // Grade suffix: with show_only_banh, only values containing "-" appear, in
            // parentheses. Otherwise, all six grades, showyear off or an empty value show nothing,
            // values with "-" appear bare in parentheses, and the rest get "학년".
            for (int i = 0; i < bigo2.Count; i++)
            {
                string[] sss = bigo2[i].Split('ロ');
                string hak1 = "";
                if (show_only_banh)
                {
                    if (sss[4].Contains("-"))
                    {
                        hak1 = "(" + conv_conyear(sss[4]) + ")";
                    }
                    else hak1 = "";
                }
                else if (sss[4] == "1,2,3,4,5,6" || !showyear) hak1 = "";
                else if (sss[4] == "") hak1 = "";
                else if (sss[4].Contains("-")) hak1 = "(" + conv_conyear(sss[4]) + ")";
                else hak1 = "(" + conv_conyear(sss[4]) + "학년)";
                // Rows merged across dates carry ム and are dated through get_conday_yuil_month.
                // Single-date rows use conv_dd plus "(weekday)".
                if (bigo2[i].Contains("ム"))
                {
                    string ilja1 = get_conday_yuil_month(sss[2], sss[3], show_month, Conn);
                    // Line layout: head symbol, headtext, date, a space, content, grade suffix,
                    // then subject suffix.
                    stmp = stmp + get_head_giho(sss[6], auto_headgiho) + headtext + ilja1 + " " + sss[1] + hak1 + get_subj_last(sss[5], showsubj) + "\r\n";
                }
                else
                {
                    stmp = stmp + get_head_giho(sss[6], auto_headgiho) + headtext + conv_dd(sss[2], show_month) + "(" + sss[3] + ") " + sss[1] + hak1 + get_subj_last(sss[5], showsubj) + "\r\n";
                }
            }
            return stmp.TrimEnd('\n').TrimEnd('\r');
        }
        /// <summary>
        /// Returns "" when disabled. Codes 0, 50 and 31 get ★, code 3 gets ◆, and every other code,
        /// including the vacation codes 4 and 6 and code 11, gets ∎.
        /// </summary>
        private string get_head_giho(string huha, bool show_headgiho)
        {
            if (show_headgiho == false) return "";
            if (huha == "0" || huha == "50" || huha == "31") return "★";
            if (huha == "3") return "◆";
            return "∎";
        }
        /// <summary>
        /// Overload that keeps events with huha code 4 (nosubjhangsa false).
        /// </summary>
        public List<string>[] bigo_week(string syear, bool showbanh, bool showsubj, bool showyear, string headtext, bool show_only_banh, bool show_monthhangsa, bool view_banhak)
        {
            return bigo_week(syear, showbanh, showsubj, showyear, headtext, show_only_banh, show_monthhangsa, view_banhak, false);            
        }
        /// <summary>
        /// Opens its own connection from ConStr2 for the weekly build and closes it afterwards.
        /// </summary>
        public List<string>[] bigo_week(string syear, bool showbanh, bool showsubj, bool showyear, string headtext, bool show_only_banh, bool show_monthhangsa, bool view_banhak, bool nosubjhangsa)
        {
            OleDbConnection Conn = new OleDbConnection(ConStr2);
            Conn.Open();
            List<string>[] Result = bigo_week(syear, showbanh, showsubj, showyear, headtext, show_only_banh, show_monthhangsa, view_banhak,nosubjhangsa,Conn);
            Conn.Close();
            return Result;
        }
        /// <summary>
        /// Uses the caller's open connection with nosubjhangsa false.
        /// </summary>
        public List<string>[] bigo_week(string syear, bool showbanh, bool showsubj, bool showyear, string headtext, bool show_only_banh, bool show_monthhangsa, bool view_banhak, OleDbConnection Conn)
        {
            return bigo_week(syear, showbanh, showsubj, showyear, headtext, show_only_banh, show_monthhangsa, view_banhak, false, Conn);
        }
        /// <summary>
        /// Returns two lists, one per term, holding one string per week in the order of
        /// month_week_arry[i][1]. A term's rows are those with huno below st2 for the first term
        /// and huno at or above st2 for the second.
        /// </summary>
        public List<string>[] bigo_week(string syear, bool showbanh, bool showsubj, bool showyear, string headtext, bool show_only_banh, bool show_monthhangsa, bool view_banhak,bool nosubjhangsa, OleDbConnection Conn)
        {
            List<string> bb = new List<string>(30);//주단위 목록1_1
            List<string> bb5 = new List<string>(30);//주단위 목록2_1
            List<string>[] bigo = { bb, bb5 };
            string st2 = get_st2_mdno(Conn);
            // The parsed value is discarded, but a non-integer st2 throws FormatException here,
            // before st2 is joined into any query.
            int.Parse(st2);
            List<string>[][] month_week_arry = getn_month_week_gigan_perhakgi(Conn);
            //변경된 반학급정보 2022-09-05
            bool banh_show = false;
            List<string> banh_syear = new List<string>();
            Dictionary<string, string> banh_bigo = new Dictionary<string, string>();
            // Vacation data is loaded only when showbanh is set, so the dictionary stays empty
            // otherwise.
            if (showbanh) //반학급에서 반영한경우
            {
                banh_bigo = get_banh_bigo(Conn, syear, out banh_syear);
                if (banh_syear != null && banh_syear.Count > 0)
                {
                    banh_show = true;
                }
                if (showbanh == false) banh_show = false;
            }
            for (int i = 0; i < 2; i++)
            {
                for (int j = 0; j < month_week_arry[i][1].Count; j++)
                {
                    List<string> str1 = new List<string>();
                    string weekno = month_week_arry[i][1][j];
                    // i == 0 covers the first term, and i == 1 the second.
                    string sst2 = " and huno < " + st2; if (i == 1) sst2 = " and huno >= " + st2;
                    string statementx1 = "huha in ('3', '4', '6', '0', '50', '31')";
                    if (show_monthhangsa)
                    {
                        statementx1 = "huha in ('3', '4', '6', '0', '50', '31', '11')";
                    }
                    // nosubjhangsa removes huha code '4' from the filter, with or without code
                    // '11'.
                    if (nosubjhangsa)
                    {
                        statementx1 = "huha in ('3', '6', '0', '50', '31')";
                        if (show_monthhangsa)
                        {
                            statementx1 = "huha in ('3', '6', '0', '50', '31', '11')";
                        }
                    }
                    // The week key is passed as a positional OleDb parameter, while syear and st2
                    // are joined into the text.
                    string select = "Select huno, nayoung, shmd, yuil, huyear, husubj, huchasi, huha From huhangsa Where huweek = ? and " + statementx1 + " and y" + syear + " = '1'" + sst2;
                    if (syear == "0") select = "Select huno, nayoung, shmd, yuil, huyear, husubj, huchasi, huha From huhangsa Where huweek = ? and " + statementx1 + sst2;
                    OleDbCommand Cmd = new OleDbCommand(select, Conn);
                    Cmd.Parameters.AddWithValue("?", weekno ?? "");
                    OleDbDataReader Reader = Cmd.ExecuteReader();
                    while (Reader.Read())
                    {
                        bool view_row = true;
                        if (banh_show)
                        {
                            string[] banh_arry1 = Reader[4].ToString().Split(',');
                            foreach (string banhstr in banh_arry1)
                            {
                                string banh_str1 = banhstr + "レ" + Reader[2].ToString() + "ヲ" + Reader[1].ToString() + "ヲ" + Reader[6].ToString();
                                if (banh_syear.Contains(banh_str1))
                                {
                                    view_row = false;
                                    break;
                                }
                            }
                        }
                        if (view_row)
                        {
                            string dayz1 = Reader[2].ToString();
                            str1.Add(conv_3_int(Reader[0].ToString()) + "ロ" + Reader[1] + "ロ" + dayz1 + "ロ" + Reader[3] + "ロ" + Reader[4] + "ロ" + Reader[5] + "ロ" + Reader[7]);
                        }
                    }
                    Reader.Close();
                    if (showbanh) //반학급에서 반영한경우
                    {
                        if (banh_show)
                        {
                            foreach (KeyValuePair<string, string> kvp in banh_bigo)
                            {
                                // Here dictionary keys are week keys, so only entries for the
                                // current week are added, unlike the monthly build, which adds
                                // them all.
                                if (weekno == kvp.Key) //해당하는 주차만 추출
                                {
                                    string[] arry = kvp.Value.Split('レ');
                                    foreach (string banghak in arry)
                                    {
                                        string[] strarry = banghak.Split('ロ');
                                        string huha = "4";//여름방학
                                        if (strarry[5] == "") huha = "6";//겨울방학
                                        str1.Add(conv_3_int(strarry[0]) + "ロ" + strarry[1] + "ロ" + strarry[2] + "ロ" + strarry[3] + "ロ" + strarry[4] + "ロ" + strarry[5] + "ロ" + huha);
                                    }
                                }
                            }
                        }

                    }
                    // Weekly text uses set_bigo_hap_subj, which takes no month or automatic-symbol
                    // options.
                    string result11 = set_bigo_hap_subj(str1, showsubj, showyear, headtext, show_only_banh).TrimEnd('\r').TrimEnd('\n');
                    bigo[i].Add(result11);
                }
            }
            List<string>[] all_bangsisu = null;
            // Unless view_banhak is set, weeks whose conv_bangsisu2 entry is "" are removed.
            // all_bangsisu[i] needs at least as many entries as that term has weeks.
            if (view_banhak == false)
            {
                all_bangsisu = conv_bangsisu2(Conn);
                List<int> index_rem = new List<int>();
                List<int> index_rem2 = new List<int>();
                List<int>[] index_rbang = { index_rem, index_rem2 };
                for (int i = 0; i < 2; i++)
                {
                    for (int j = 0; j < month_week_arry[i][1].Count; j++)
                    {
                        if (all_bangsisu[i][j] == "")
                        {
                            index_rbang[i].Add(j);
                        }
                    }
                }
                for (int i = 0; i < 2; i++)
                {
                    if (index_rbang[i].Count > 0)
                    {
                        // Indexes were collected in ascending order, so removing from the end
                        // keeps the remaining ones valid.
                        for (int k = index_rbang[i].Count - 1; k >= 0; k--)
                        {
                            bigo[i].RemoveAt(index_rbang[i][k]);
                        }
                    }
                }
            }
            return bigo;
        }
        /// <summary>
        /// Opens its own connection from ConStr2, passes it to the bigo_week2 overload that takes a
        /// connection, and closes it after that call returns.
        /// </summary>
        public List<string>[][] bigo_week2(string syear, bool showbanh, bool showsubj, bool showyear, string headtext, bool show_only_banh, bool show_monthhangsa, bool view_banhak)
        {
            OleDbConnection Conn = new OleDbConnection(ConStr2);
            Conn.Open();
            List<string>[][] result = bigo_week2(syear, showbanh, showsubj, showyear, headtext, show_only_banh, show_monthhangsa, view_banhak, Conn);
            Conn.Close();
            return result;
        }
    }
}
