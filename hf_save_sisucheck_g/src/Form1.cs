/*
 * Builds a two-page landscape school calendar as an HML document from an Access database, then
 * opens the result. One method, save_sisucheck_haksa_g_hml_f, does the work over one OleDb
 * connection. It reads each semester's week list, collects per-weekday dates, color codes and
 * event text, measures how many lines each week needs, and stretches the row heights so each
 * semester fills a fixed total height. It then fills row templates read from files, writes the
 * markup, re-saves it through XmlDocument and starts it. conv_uninum_g turns a date value and
 * color code into day-number cell markup using the three symbol tables.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml;

using System.Data.OleDb;
using System.Data.SqlClient;
using System.IO;

using dravalio.schoolmaster.inicls;

using dravalio.schoolmaster.g_siilsu_get;

namespace dravalio.schoolmaster.hf_save_sisucheck_g
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// OleDb connection string for the Jet 4.0 provider, which only loads in a 32-bit process;
        /// the database path is relative, so it resolves against the current directory, as do the
        /// ./prt_db and ./hwp paths used later.
        /// </summary>
        private string ConStr2 = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=bin\\\\sm_md.mdb";

        /// <summary>
        /// Symbol tables indexed by the integer after the first '.' of a date value; each of the
        /// three arrays holds 32 entries with an empty string at index 0, so only indices 0 to 31
        /// are valid and a larger number throws IndexOutOfRangeException. unico1 is picked only by
        /// conv_uninum for color code "6".
        /// </summary>
        private string[] unico1 =
        {
            "",
            "①","②","③","④","⑤","⑥","⑦","⑧","⑨","⑩",
            "⑪","⑫","⑬","⑭","⑮",
            "\uDB80\uDE89\uDB80\uDE98","\uDB80\uDE89\uDB80\uDE99","\uDB80\uDE89\uDB80\uDE9A","\uDB80\uDE89\uDB80\uDE9B","\uDB80\uDE8A\uDB80\uDE92",
            "\uDB80\uDE8A\uDB80\uDE93","\uDB80\uDE8A\uDB80\uDE94","\uDB80\uDE8A\uDB80\uDE95","\uDB80\uDE8A\uDB80\uDE96","\uDB80\uDE8A\uDB80\uDE97",
            "\uDB80\uDE8A\uDB80\uDE98","\uDB80\uDE8A\uDB80\uDE99","\uDB80\uDE8A\uDB80\uDE9A","\uDB80\uDE8A\uDB80\uDE9B","\uDB80\uDE8B\uDB80\uDE92","\uDB80\uDE8B\uDB80\uDE93"
        };
        /// <summary>
        /// Same 32-entry layout as unico1; conv_uninum_g uses it for color code "6", and
        /// conv_uninum for its first group of codes.
        /// </summary>
        private string[] unico2 =
        {
            "",
            "❶","❷","❸","❹","❺","❻","❼","❽","❾",
            "\uDB80\uDE9D\uDB80\uDEA6","\uDB80\uDE9D\uDB80\uDEA7","\uDB80\uDE9D\uDB80\uDEA8","\uDB80\uDE9D\uDB80\uDEA9","\uDB80\uDE9D\uDB80\uDEAA",
            "\uDB80\uDE9D\uDB80\uDEAB","\uDB80\uDE9D\uDB80\uDEAC","\uDB80\uDE9D\uDB80\uDEAD","\uDB80\uDE9D\uDB80\uDEAE","\uDB80\uDE9D\uDB80\uDEAF",
            "\uDB80\uDE9E\uDB80\uDEA6","\uDB80\uDE9E\uDB80\uDEA7","\uDB80\uDE9E\uDB80\uDEA8","\uDB80\uDE9E\uDB80\uDEA9","\uDB80\uDE9E\uDB80\uDEAA",
            "\uDB80\uDE9E\uDB80\uDEAB","\uDB80\uDE9E\uDB80\uDEAC","\uDB80\uDE9E\uDB80\uDEAD","\uDB80\uDE9E\uDB80\uDEAE","\uDB80\uDE9E\uDB80\uDEAF",
            "\uDB80\uDE9F\uDB80\uDEA6","\uDB80\uDE9F\uDB80\uDEA7"
        };
        /// <summary>
        /// Same 32-entry layout; conv_uninum_g uses it for every code except "6".
        /// </summary>
        private string[] unico3 =
        {
            "",
            "\uDB80\uDECE","\uDB80\uDECF","\uDB80\uDED0","\uDB80\uDED1","\uDB80\uDED2","\uDB80\uDED3","\uDB80\uDED4","\uDB80\uDED5","\uDB80\uDED6",
            "\uDB80\uDED7\uDB80\uDEE0","\uDB80\uDED7\uDB80\uDEE1","\uDB80\uDED7\uDB80\uDEE2","\uDB80\uDED7\uDB80\uDEE3","\uDB80\uDED7\uDB80\uDEE4",
            "\uDB80\uDED7\uDB80\uDEE5","\uDB80\uDED7\uDB80\uDEE6","\uDB80\uDED7\uDB80\uDEE7","\uDB80\uDED7\uDB80\uDEE8","\uDB80\uDED7\uDB80\uDEE9",
            "\uDB80\uDED8\uDB80\uDEE0","\uDB80\uDED8\uDB80\uDEE1","\uDB80\uDED8\uDB80\uDEE2","\uDB80\uDED8\uDB80\uDEE3","\uDB80\uDED8\uDB80\uDEE4",
            "\uDB80\uDED8\uDB80\uDEE5","\uDB80\uDED8\uDB80\uDEE6","\uDB80\uDED8\uDB80\uDEE7","\uDB80\uDED8\uDB80\uDEE8","\uDB80\uDED8\uDB80\uDEE9",
            "\uDB80\uDED9\uDB80\uDEE0","\uDB80\uDED9\uDB80\uDEE1"
        };

        //*******************************************




        public Form1()
        {
            // Only this constructor creates button1 and checkBox1; the designer code wires
            // button1.Click to button1_Click.
            InitializeComponent();
        }


        //생성자는 이 호출을 통해서 주입받음
        public Form1(string ayear)
        {
            // Runs the whole report during construction for the given grade value, without
            // creating the form's controls; the value follows the yyear rules ("0" for all grades,
            // otherwise its digits name the grade column).
            save_sisucheck_haksa_g_hml_f(ayear);
        }



        //**********  버튼 클릭 이벤트 핸들러   ************//
        private void button1_Click(object sender, EventArgs e)
        {
            // Cursor.Current shows the wait cursor during the long synchronous run; WinForms
            // restores the normal cursor once messages are processed again.
            Cursor.Current = Cursors.WaitCursor;
            // "0" builds the all-grades version: no grade filter is added to the event queries and
            // set_day_nae receives true as its third argument.
            save_sisucheck_haksa_g_hml_f("0");
        }





        /// <summary>
        /// Stages must run in this order because later ones index lists filled earlier by week
        /// position: weeks[i], allilsu[i], color1[i], hujpup[i] and heights[i] all describe the
        /// i-th first-semester week, and the lists ending in 2 do the same for the second semester.
        /// yyear is "0" or a grade text of which only the digits reach SQL.
        /// </summary>
        private void save_sisucheck_haksa_g_hml_f(string yyear)
        {
            //**************  클래스 및 리스트 생성
            g_siilsu_get.Form1 v1 = new g_siilsu_get.Form1(1);
            // Distinct month values in first-seen order, with weekCnt parallel to it holding how
            // many week rows each month has; these counts later drive the month row spans and the
            // thick-border cell zones.
            List<string> weekALL = new List<string>(12);
            List<string> weekALL2 = new List<string>(12);
            List<int> weekCnt = new List<int>(12);
            List<int> weekCnt2 = new List<int>(12);
            // Week keys in pw order, one per table row; heights receives one entry per week in the
            // same order.
            List<string> weeks = new List<string>(30);
            List<string> weeks2 = new List<string>(30);
            List<int> heights = new List<int>(30);
            List<int> heights2 = new List<int>(30);


            // Sum of the natural row heights of each semester before stretching.
            int height1 = 0;
            int height2 = 0;
            //********************************




            //#####################  MS-ACCESS 연결 
            OleDbConnection movConn = new OleDbConnection(ConStr2);
            // The connection stays open for the whole method and is closed at the two early
            // returns and once both tables are built.
            movConn.Open();



            // Column 0 (pw) becomes the week key used to match atweek and huweek later, and column
            // 2 (pm) the month label.
            string fcmd = "Select pw, pd, pm From ypone order by pw";
            OleDbCommand cmd4 = new OleDbCommand(fcmd, movConn);
            OleDbDataReader rd4 = cmd4.ExecuteReader();

            string month1;
            while (rd4.Read())
            {
                weeks.Add(rd4[0].ToString());
                month1 = rd4[2].ToString();
                // Contains keeps first-seen order, so weekALL follows pw order; rendering later
                // walks weeks sequentially by weekCnt, which only lines up when each month's rows
                // are contiguous in pw order.
                if (!weekALL.Contains(month1))
                {
                    weekALL.Add(month1);
                }
            }
            rd4.Close();

            for (int i = 0; i < weekALL.Count; i++)
            {
                // One COUNT query per month; OleDb binds ? markers by position, so the parameter
                // name is only a label. Jet returns COUNT as a 32-bit integer, which the (int)
                // cast unboxes.
                fcmd = "Select count(pm) From ypone Where pm = ?";
                cmd4 = new OleDbCommand(fcmd, movConn);
                cmd4.Parameters.AddWithValue("@pm", weekALL[i]);
                weekCnt.Add((int)cmd4.ExecuteScalar());
            }


            // Same week and month collection for the second semester, read from yptwo.
            fcmd = "Select pw, pd, pm From yptwo order by pw";
            cmd4 = new OleDbCommand(fcmd, movConn);
            rd4 = cmd4.ExecuteReader();

            string month2;
            while (rd4.Read())
            {
                weeks2.Add(rd4[0].ToString());
                month2 = rd4[2].ToString();
                if (!weekALL2.Contains(month2))
                {
                    weekALL2.Add(month2);
                }
            }
            rd4.Close();

            for (int i = 0; i < weekALL2.Count; i++)
            {
                fcmd = "Select count(pm) From yptwo Where pm = ?";
                cmd4 = new OleDbCommand(fcmd, movConn);
                cmd4.Parameters.AddWithValue("@pm", weekALL2[i]);
                weekCnt2.Add((int)cmd4.ExecuteScalar());
            }








            //************************************   1학기


            List<string[]> allilsu = new List<string[]>();       //1학기 각 주의 일수
            // Per week, five-slot arrays in weekday position: allilsu holds the date value, color1
            // the color code and hujpup the formatted event text.
            List<string[]> color1 = new List<string[]>();
            List<string[]> hujpup = new List<string[]>();
            List<string[]> allilsu2 = new List<string[]>();       //2학기 각 주의 일수
            List<string[]> color2 = new List<string[]>();
            List<string[]> hujpup2 = new List<string[]>();

            // The baseno of the row with abase '4' divides the data: rows numbered below it belong
            // to the first semester, rows at or above it to the second. It is spliced into SQL as
            // text. If no row matches, Read returns false and reading column 0 throws.
            fcmd = "Select baseno From basesmmd where abase = '4'";
            cmd4 = new OleDbCommand(fcmd, movConn);
            rd4 = cmd4.ExecuteReader();
            rd4.Read();
            string banho = rd4[0].ToString();
            rd4.Close();

            string addweb = "";
            string nain = "0";
            // A grade other than "0" limits every event query to rows flagged '1' in that grade's
            // column; non-digits are stripped first, so "2" or "2학년" both give " and y2 = '1'".
            if (yyear != "0")
            {
                nain = yyear;
                addweb = " and y" + new string((nain ?? "").Where(char.IsDigit).ToArray()) + " = '1'";
            }




            List<string> hap_nae_array;
            // v1 returns two views of the combined-class notes: hap_nae, whose Value strings hold
            // 'レ'-separated entries that get merged into matching days, and hap_nae_array, keys
            // built the same way as check_bigo below, used to drop the ordinary events they
            // replace.
            var hap_nae = v1.get_banh_bigo(movConn, yyear, out hap_nae_array);



            // hapnae gates both the suppression check and the merge step; a null or empty
            // hap_nae_array skips both.
            bool hapnae = false;
            if (hap_nae_array != null && hap_nae_array.Count > 0)
            {
                hapnae = true;
            }



            //**** 평가 틀 설정
            Font a7t = new System.Drawing.Font("굴림", 7f);



            //*******  1학기
            for (int i = 0; i < weeks.Count; i++)
            {
                // Empty strings mark weekdays with no calendar row. yuilindex gives the slot for a
                // day name; Saturday and Sunday are excluded in SQL, so five slots suffice, and a
                // later row for the same weekday overwrites an earlier one.
                string[] ilsus = { "", "", "", "", "" };
                string[] colors = { "", "", "", "", "" };



                // mdno below banho selects first-semester dates; banho is concatenated into the
                // text while the week is bound as a positional parameter.
                fcmd = "Select amd, bcolor, ay From sm_md_haksa " +
                       "Where mdno < " + banho + " and atweek = ? " +
                       "and ay <> '일' and ay <> '토'";
                cmd4 = new OleDbCommand(fcmd, movConn);
                cmd4.Parameters.AddWithValue("@atweek", weeks[i]);
                rd4 = cmd4.ExecuteReader();
                while (rd4.Read())
                {
                    string day1 = rd4[2].ToString();
                    ilsus[v1.yuilindex(day1)] = rd4[0].ToString();
                    colors[v1.yuilindex(day1)] = rd4[1].ToString();
                }
                rd4.Close();



                // huhangsa rows with huha '6' in this week recolor their weekday to "6",
                // overriding the bcolor read above; the grade filter addweb applies here as well.
                fcmd = "Select shmd, huha, yuil From huhangsa Where huha = '6' and huno < " + banho +
                       " and huweek = ? " +
                       "and yuil <> '일' and yuil <> '토'" + addweb;
                cmd4 = new OleDbCommand(fcmd, movConn);
                cmd4.Parameters.AddWithValue("@huweek", weeks[i]);
                rd4 = cmd4.ExecuteReader();
                while (rd4.Read())
                {
                    string day1 = rd4[2].ToString();
                    colors[v1.yuilindex(day1)] = "6";
                }
                rd4.Close();


                // Added even when every slot is empty, so allilsu keeps exactly one entry per
                // week.
                allilsu.Add(ilsus);
                color1.Add(colors);
            }


            //*********  게시판 내용 만들기
            for (int i = 0; i < allilsu.Count; i++)
            {

                // Event text for the five weekdays of week i, filled slot by slot; an empty date
                // slot is still queried with an empty string.
                string[] hujpups = { "", "", "", "", "" };
                for (int ij = 0; ij < allilsu[i].Length; ij++)
                {

                    List<string> day_row = new List<string>();


                    //*********  해당 날짜 행사 일정 가져오기

                    fcmd = "Select huno, nayoung, shmd, yuil, huyear, huchasi From huhangsa " +
                       "where huno < " + banho +
                       " and shmd = ? " +
                       "and yuil <> '일' and yuil <> '토' " +
                       addweb + " order by huno";
                    cmd4 = new OleDbCommand(fcmd, movConn);
                    cmd4.Parameters.AddWithValue("@shmd", allilsu[i][ij]);
                    rd4 = cmd4.ExecuteReader();
                    while (rd4.Read())
                    {
                        // An event is shown unless one of its comma-separated huyear values,
                        // joined with shmd, nayoung and huchasi into a check_bigo key, is in
                        // hap_nae_array; one match drops it. For example huyear "1,2" tests two
                        // keys, one beginning with "1" and one with "2".
                        bool dae_chasi = true;

                        if (hapnae)
                        {
                            string[] hn = rd4[4].ToString().Split(',');


                            foreach (string hun in hn)
                            {
                                string check_bigo = hun + "レ"
                                                        + rd4[2].ToString() + "ヲ"
                                                        + rd4[1].ToString() + "ヲ"
                                                        + rd4[5].ToString();

                                if (hap_nae_array.Contains(check_bigo))
                                {
                                    dae_chasi = false;
                                    break;
                                }

                            }

                        }



                        if (dae_chasi)
                        {
                            // Each kept event becomes a 'ロ'-joined record with a trailing
                            // separator: huno through conv_3_int, then nayoung, shmd, yuil and
                            // huyear. The date sits at field 2, the same field the merge step
                            // below compares in the combined-class entries.
                            day_row.Add(v1.conv_3_int(rd4[0].ToString()) + "ロ" +
                             rd4[1].ToString() + "ロ" +
                             rd4[2].ToString() + "ロ" +
                             rd4[3].ToString() + "ロ" +
                             rd4[4].ToString() + "ロ"
                            );
                        }


                    }

                    rd4.Close();



                    //*********  합반 비고 항목 중 해당 날짜 추가

                    if (hapnae)
                    {
                        foreach (var item in hap_nae)
                        {
                            // Every 'レ'-separated entry whose third 'ロ' field equals this day's
                            // date is appended unchanged; an entry with fewer than three fields
                            // throws IndexOutOfRangeException here.
                            string[] sunitb = item.Value.Split('レ');

                            foreach (string sub in sunitb)
                            {

                                string[] subdb = sub.Split('ロ');


                                if (subdb[2] == allilsu[i][ij])
                                {
                                    day_row.Add(sub);
                                }
                            }

                        }
                    }





                    //*********  전체 학년용 여부

                    bool sunhome = false;
                    // sunhome is true only for the all-grades report; set_day_nae turns day_row
                    // into the cell text stored in hujpups, using it and the "∎" marker.
                    if (nain == "0")
                    {
                        sunhome = true;
                    }


                    string resultdbs = v1.set_day_nae(day_row, false, sunhome, "∎");



                    hujpups[ij] = resultdbs;


                }




                // Line count for the five texts at width 140 in the 7-point a7t font, which exists
                // only for this measuring and is disposed after both semesters. One line gives
                // 800; otherwise lines*700+300, so 2 lines give 1700, 3 give 2400 and 0 would give
                // 300.
                int liness = v1.get_boxlines_array(hujpups, 140, a7t);
                hujpup.Add(hujpups);

                if (liness == 1)
                {
                    heights.Add(800);
                    height1 += 800;
                }
                else
                {
                    int heightm = (liness * 700) + 300;
                    heights.Add(heightm);
                    height1 += heightm;
                }

            }







            //************************************   2학기


            //*******  2학기 각 주차의 요일별 일수를 allilsu2에 반환
            for (int i = 0; i < weeks2.Count; i++)
            {
                string[] ilsus = { "", "", "", "", "" };
                string[] colors = { "", "", "", "", "" };

                // Same as the first-semester query but with mdno >= banho, so every dated row
                // falls into exactly one semester.
                fcmd = "Select amd, bcolor, ay From sm_md_haksa " +
                       "Where mdno >= " + banho +
                       " and atweek = ? " +
                       "and ay <> '일' and ay <> '토'";
                cmd4 = new OleDbCommand(fcmd, movConn);
                cmd4.Parameters.AddWithValue("@atweek", weeks2[i]);
                rd4 = cmd4.ExecuteReader();
                while (rd4.Read())
                {
                    string day1 = rd4[2].ToString();
                    ilsus[v1.yuilindex(day1)] = rd4[0].ToString();
                    colors[v1.yuilindex(day1)] = rd4[1].ToString();
                }
                rd4.Close();

                fcmd = "Select shmd, huha, yuil From huhangsa " +
                       "Where huha = '6' and huno >= " + banho +
                       " and huweek = ? " +
                       "and yuil <> '일' and yuil <> '토'" + addweb;
                cmd4 = new OleDbCommand(fcmd, movConn);
                cmd4.Parameters.AddWithValue("@huweek", weeks2[i]);
                rd4 = cmd4.ExecuteReader();
                while (rd4.Read())
                {
                    string day1 = rd4[2].ToString();
                    colors[v1.yuilindex(day1)] = "6";
                }
                rd4.Close();

                allilsu2.Add(ilsus);
                color2.Add(colors);
            }



            //*********  게시판 내용 만들기
            for (int i = 0; i < allilsu2.Count; i++)
            {

                // Same day-by-day assembly as for the first semester, reading allilsu2 and filling
                // hujpup2.
                string[] hujpups = { "", "", "", "", "" };
                for (int ij = 0; ij < allilsu2[i].Length; ij++)
                {

                    List<string> day_row = new List<string>();


                    //*********  해당 날짜 행사 일정 가져오기

                    fcmd = "Select huno, nayoung, shmd, yuil, huyear, huchasi From huhangsa " +
                       "where huno >= " + banho +
                       " and shmd = ? " +
                       "and yuil <> '일' and yuil <> '토' " +
                       addweb + " order by huno";

                    cmd4 = new OleDbCommand(fcmd, movConn);
                    cmd4.Parameters.AddWithValue("@shmd", allilsu2[i][ij]);
                    rd4 = cmd4.ExecuteReader();
                    while (rd4.Read())
                    {
                        bool dae_chasi = true;

                        if (hapnae)
                        {
                            string[] hn = rd4[4].ToString().Split(',');


                            foreach (string hun in hn)
                            {
                                string check_bigo = hun + "レ"
                                                        + rd4[2].ToString() + "ヲ"
                                                        + rd4[1].ToString() + "ヲ"
                                                        + rd4[5].ToString();

                                if (hap_nae_array.Contains(check_bigo))
                                {
                                    dae_chasi = false;
                                    break;
                                }

                            }

                        }




                        if (dae_chasi)
                        {
                            day_row.Add(v1.conv_3_int(rd4[0].ToString()) + "ロ" +
                             rd4[1].ToString() + "ロ" +
                             rd4[2].ToString() + "ロ" +
                             rd4[3].ToString() + "ロ" +
                             rd4[4].ToString() + "ロ"
                            );
                        }
                    }


                    rd4.Close();



                    //*********  합반 비고 항목 중 해당 날짜 추가

                    if (hapnae)
                    {
                        foreach (var item in hap_nae)
                        {
                            string[] sunitb = item.Value.Split('レ');

                            foreach (string sub in sunitb)
                            {

                                string[] subdb = sub.Split('ロ');


                                if (subdb[2] == allilsu2[i][ij])
                                {
                                    day_row.Add(sub);
                                }
                            }

                        }
                    }




                    //*********  전체 학년용 여부
                    bool sunhome = false;
                    if (nain == "0")
                    {
                        sunhome = true;
                    }

                    string resultdbs = v1.set_day_nae(day_row, false, sunhome, "∎");



                    hujpups[ij] = resultdbs;


                }



                // Second-semester heights follow the same 800 or lines*700+300 rule.
                int liness = v1.get_boxlines_array(hujpups, 140, a7t);
                hujpup2.Add(hujpups);

                if (liness == 1)
                {
                    heights2.Add(800);
                    height2 += 800;
                }
                else
                {
                    int heightm = (liness * 700) + 300;
                    heights2.Add(heightm);
                    height2 += heightm;
                }

            }




            //**** dispose
            a7t.Dispose();




            //****  균등 배분
            int bun = 66421 - height1;
            // 66421 is the fixed total height each semester's rows are stretched to; bun and bun2
            // are the amounts still to hand out. All of this runs before the empty-week checks,
            // which return before anything is written.
            int bun2 = 66421 - height2;


            //*****  2학기 이전 기간의 게시판 균등 배분
            List<int> unique1 = new List<int>();
            // Distinct natural heights sorted ascending; these are the levels the leveling loop
            // lifts rows through.
            for (int i = 0; i < heights.Count; i++)
            {

                //**** 동일 높이값 하나의 리스트 생성
                if (!unique1.Contains(heights[i]))
                {
                    unique1.Add(heights[i]);
                }
            }
            unique1.Sort();


            bool moreDbun = true;
            // At step i every row at level unique1[i] is raised by the gap to the next level when
            // the budget covers all of them; rows raised at one step are counted again at the next
            // because they now sit at unique1[i+1]. Example: heights 800, 800, 2400, 3100 with bun
            // 4000: step 0 lifts two rows by 1600 (cost 3200, bun 800); step 1 finds three rows at
            // 2400 with gap 700, cost 2100 > 800, so each gets 800/3 = 266.
            for (int i = 0; i < unique1.Count - 1; i++)
            {

                //****  동일 높이 단계의 개수 체크
                int smtmok = unique1[i + 1] - unique1[i];
                int effectCnt = 0;

                for (int j = 0; j < heights.Count; j++)
                {
                    if (heights[j] == unique1[i])
                    {
                        effectCnt++;
                    }
                }



                // The budget covers the whole level: each matching row gets the gap and the budget
                // drops by it once per row.
                if (effectCnt * smtmok <= bun)
                {
                    for (int j = 0; j < heights.Count; j++)
                    {
                        if (heights[j] == unique1[i])
                        {
                            if ((bun - smtmok) > -1)
                            {
                                heights[j] += smtmok;
                                bun = bun - smtmok;
                            }
                            else
                            {
                                moreDbun = false;
                                break;
                            }
                        }

                    }
                }
                else
                {
                    // The budget is too small for the whole level: what remains is split evenly
                    // with integer division, the remainder is dropped, the budget is set to 0 and
                    // leveling stops.
                    int addh = bun / effectCnt;
                    for (int j = 0; j < heights.Count; j++)
                    {
                        if (heights[j] == unique1[i])
                        {
                            heights[j] += addh;
                        }
                    }

                    bun = 0;
                    moreDbun = false;
                }

                // Leaves after a partial level; with a single distinct height the loop body never
                // runs and everything is left to the leftover step below.
                if (!moreDbun) break;

            }




            //*****  2학기 이후 기간의 게시판 균등 배분
            unique1.Clear();
            // unique1 is reused for the second semester after clearing, and moreDbun is reset
            // below for the same reason.
            for (int i = 0; i < heights2.Count; i++)
            {

                //**** 동일 높이값 하나의 리스트 생성
                if (!unique1.Contains(heights2[i]))
                {
                    unique1.Add(heights2[i]);
                }
            }
            unique1.Sort();


            moreDbun = true;
            for (int i = 0; i < unique1.Count - 1; i++)
            {

                //****  동일 높이 단계의 개수 체크
                int smtmok = unique1[i + 1] - unique1[i];
                int effectCnt = 0;

                for (int j = 0; j < heights2.Count; j++)
                {
                    if (heights2[j] == unique1[i])
                    {
                        effectCnt++;
                    }
                }



                if (effectCnt * smtmok <= bun2)
                {
                    for (int j = 0; j < heights2.Count; j++)
                    {
                        if (heights2[j] == unique1[i])
                        {
                            if ((bun2 - smtmok) > -1)
                            {
                                heights2[j] += smtmok;
                                bun2 = bun2 - smtmok;
                            }
                            else
                            {
                                moreDbun = false;
                                break;
                            }
                        }

                    }
                }
                else
                {
                    int addh = bun2 / effectCnt;
                    for (int j = 0; j < heights2.Count; j++)
                    {
                        if (heights2[j] == unique1[i])
                        {
                            heights2[j] += addh;
                        }
                    }

                    bun2 = 0;
                    moreDbun = false;
                }

                if (!moreDbun) break;

            }




            // 잔여 높이 균등 분배
            if (bun > 100 && heights.Count > 0)
            {
                // Budget left after all levels are equal is spread evenly over every row when it
                // exceeds 100; for heights 800, 800, 2400 with bun 62421, leveling leaves 59221,
                // so each row gets 19740 and 1 is dropped. Amounts of 100 or less stay unused, and
                // the Count check avoids division by zero.
                int tmok = bun / heights.Count;
                for (int i = 0; i < heights.Count; i++)
                {
                    heights[i] += tmok;
                }
            }
            if (bun2 > 100 && heights2.Count > 0)
            {
                int tmok = bun2 / heights2.Count;
                for (int i = 0; i < heights2.Count; i++)
                {
                    heights2[i] += tmok;
                }
            }




            // Checked only after both semesters were queried and measured; the method shows the
            // message, closes the connection and writes no file.
            if (weeks.Count < 1)
            {
                MessageBox.Show("1학기에 해당되는 주가 편성되지 않았습니다. 학사일정을 올바르게 설정해주세요.");
                movConn.Close();
                return;

            }
            if (weeks2.Count < 1)
            {
                MessageBox.Show("2학기에 해당되는 주가 편성되지 않았습니다. 학사일정을 올바르게 설정해주세요.");
                movConn.Close();
                return;

            }
            // Last column address for the thick-border cell zones and the end-column placeholder,
            // so zones span columns 0 to 6.
            string bcolscol = "6";





            //**********************************  hml 만들기

            string file_path = "./prt_db/sisucheck/haksa_g/" + "sisucheck_pfdb_";


            // Templates are files named by this prefix plus a suffix: 2tablehead opens each
            // semester table, 3row1 is the first row of the first month, 3row2 the first row of
            // every later month and 3row3 every other row; 1pre and 5tail wrap the whole document.
            string day_tr = v1.get_fromfile(file_path + "2tablehead");
            string row1 = v1.get_fromfile(file_path + "3row1");
            string row2 = v1.get_fromfile(file_path + "3row2");
            string row3 = v1.get_fromfile(file_path + "3row3");
            StringBuilder rptTotal = new StringBuilder(1000000);

            //****** hml 시작
            rptTotal.Append(v1.get_fromfile(file_path + "1pre"));
            // Replace works on the whole builder, so the header placeholders must be filled before
            // the second table's header is appended, or that header would receive first-semester
            // values.
            rptTotal.Append(day_tr);


            // The title takes ayear from inis.ini plus the first-half wording, and adds the grade
            // inside 《 》 when one was chosen.
            if (nain == "0")
            {
                rptTotal.Replace("レ날짜", IniControl.getIni(".\\inis.ini", "ayear", "ayear") + "학년도 상반기");
            }
            else
            {
                rptTotal.Replace("レ날짜", IniControl.getIni(".\\inis.ini", "ayear", "ayear") + "학년도 상반기 《 " + nain + "학년 》");
            }
            rptTotal.Replace("レ시수표", "학사 일정표");
            // The gfont value must hold at least seven 'ロ'-separated fields: indices 0 to 4 fill
            // the font placeholders and 5 and 6 the first two backgrounds, while backgrounds 3 to
            // 5 get fixed values.
            string[] gfonts = IniControl.getIni(".\\printhml.ini", "gyangsic", "gfont").Split('ロ');
            rptTotal.Replace("レ폰트1", gfonts[4]);
            rptTotal.Replace("レ폰트2", gfonts[0]);
            rptTotal.Replace("レ폰트3", gfonts[3]);
            rptTotal.Replace("レ폰트4", gfonts[1]);
            rptTotal.Replace("レ폰트5", gfonts[2]);
            rptTotal.Replace("レ폰트6", gfonts[3]);
            rptTotal.Replace("レ폰트7", gfonts[3]);
            rptTotal.Replace("レ배경색1", gfonts[5]);
            rptTotal.Replace("レ배경색2", gfonts[6]);
            rptTotal.Replace("レ배경색3", "14079702");
            rptTotal.Replace("レ배경색4", "14803455");
            rptTotal.Replace("レ배경색5", "16442848");

            // One cell zone per month plus one more.
            int cntBon = weekALL.Count + 1;
            rptTotal.Replace("レ셀존카운트", cntBon.ToString());



            string bc1 = "<CELLZONE BorderFill=\"5\" EndColAddr=\"" + bcolscol + "\" EndRowAddr=\"";
            string bc2 = "\" StartColAddr=\"0\" StartRowAddr=\"";
            string bc3 = "\" />";


            // Body rows start at address 3 and awcnt2 tracks each month's last row, so each month
            // gets a zone from awcnt1 to awcnt2; with weekCnt 4 and 5 the zones cover rows 3 to 6
            // and 7 to 11.
            int awcnt1 = 3;
            int awcnt2 = 2;
            string addedw = "";
            for (int i = 0; i < weekCnt.Count; i++)
            {
                awcnt2 = awcnt2 + weekCnt[i];
                addedw = addedw + bc1 + awcnt2 + bc2 + awcnt1 + bc3;

                awcnt1 = awcnt1 + weekCnt[i];
            }
            rptTotal.Replace("レ셀존굵은선", addedw);



            // Parallel placeholder sets for the five weekday columns: pttds marks the event text,
            // fonttds the day-number text and bgtds the cell background.
            string[] pttds = new string[] { "レa1", "レa2", "レa3", "レa4", "レa5" };
            string[] fonttds = new string[] { "b1", "b2", "b3", "b4", "b5" };
            string[] bgtds = new string[] { "レ월보", "レ화보", "レ수보", "レ목보", "レ금보" };


            StringBuilder bodytr = new StringBuilder(10000);

            // tdi2 walks weeks and the parallel lists across month boundaries; rowa is the row
            // address, first incremented to 3 for the first body row.
            int tdi2 = 0;
            int rowa = 2;

            for (int i = 0; i < weekALL.Count; i++)
            {
                for (int j = 0; j < weekCnt[i]; j++)
                {
                    rowa = rowa + 1;

                    // The first week of a month uses a template holding the spanning month cell
                    // (row1 for the first month, row2 for later ones); other weeks use row3, which
                    // is why レ로스팬 and 달 are filled only when j is 0.
                    if (j == 0)
                    {
                        if (i != 0)
                        {
                            bodytr.Append(row2);
                        }
                        else
                        {
                            bodytr.Append(row1);
                        }
                    }
                    else
                    {
                        bodytr.Append(row3);
                    }

                    // The week and month go in before the event texts, so a 주 or 달 in an event stays as written.
                    bodytr.Replace("주", weeks[tdi2]);
                    if (j == 0)
                    {
                        bodytr.Replace("レ로스팬", weekCnt[i].ToString());
                        bodytr.Replace("달", weekALL[i]);
                    }

                    for (int k = 0; k < pttds.Length; k++)
                    {
                        // The matched text "12\"><CHAR>b1</CHAR>" begins inside an attribute
                        // value, and conv_uninum_g returns its own value, closing quote and
                        // content, so both change together. get_tag2 wraps the event text, and
                        // get_boardfill_g gets true only for the very first row of the table.
                        bodytr.Replace("12\"><CHAR>" + fonttds[k] + "</CHAR>", conv_uninum_g(allilsu[tdi2][k], color1[tdi2][k]));
                        bodytr.Replace(pttds[k], v1.get_tag2("6", "11", hujpup[tdi2][k]));


                        if (i == 0 && j == 0)
                        {
                            bodytr.Replace(bgtds[k], v1.get_boardfill_g(color1[tdi2][k], true));
                        }
                        else
                        {
                            bodytr.Replace(bgtds[k], v1.get_boardfill_g(color1[tdi2][k], false));
                        }
                    }
                    // Row height from the stretched heights list and the address of this row.
                    bodytr.Replace("レ높", heights[tdi2].ToString());
                    bodytr.Replace("レ로에", rowa.ToString());

                    rptTotal.Append(bodytr);
                    // bodytr holds one row at a time, so its Replace calls never reach earlier
                    // rows; it is emptied after each append.
                    bodytr.Remove(0, bodytr.Length);
                    tdi2++;
                }
            }

            // Row count (addresses 0 to rowa), end row and end column go in now, while only the
            // first header is in rptTotal.
            int rowa1 = rowa + 1;
            rptTotal.Replace("レ로카운트", rowa1.ToString());
            rptTotal.Replace("レ엔드로", rowa.ToString());
            rptTotal.Replace("レ엔드콜", bcolscol);



            // Closes the first table and opens a paragraph with PageBreak="true", so the second
            // semester starts on a new page.
            string endding = "</TABLE><CHAR /></TEXT></P>" +
                             "<P ColumnBreak=\"false\" PageBreak=\"true\" ParaShape=\"1\" Style=\"0\">" +
                             "<TEXT CharShape=\"1\">";

            rptTotal.Append(endding);

            // The second header is filled inside bodytr, so only it is affected; its row count,
            // end row and end column are left for the rptTotal replacements after its rows, which
            // then find only this header's copies.
            bodytr.Append(day_tr);

            bodytr.Replace("レ시수표", "학사 일정표");
            if (nain == "0")
            {
                bodytr.Replace("レ날짜", IniControl.getIni(".\\inis.ini", "ayear", "ayear") + "학년도 하반기");
            }
            else
            {
                bodytr.Replace("レ날짜", IniControl.getIni(".\\inis.ini", "ayear", "ayear") + "학년도 하반기 《 " + nain + "학년 》");
            }

            cntBon = weekALL2.Count + 1;
            bodytr.Replace("レ셀존카운트", cntBon.ToString());

            // Second-semester cell zones, computed from weekCnt2 with the same arithmetic as
            // above.
            awcnt1 = 3;
            awcnt2 = 2;
            addedw = "";
            for (int i = 0; i < weekCnt2.Count; i++)
            {
                awcnt2 = awcnt2 + weekCnt2[i];
                addedw = addedw + bc1 + awcnt2 + bc2 + awcnt1 + bc3;

                awcnt1 = awcnt1 + weekCnt2[i];
            }
            bodytr.Replace("レ셀존굵은선", addedw);

            rptTotal.Append(bodytr);
            bodytr.Remove(0, bodytr.Length);




            // Row addresses restart so the second table's body again begins at address 3.
            tdi2 = 0;
            rowa = 2;

            // Same row assembly as for the first semester, over weeks2, allilsu2, color2, hujpup2
            // and heights2.
            for (int i = 0; i < weekALL2.Count; i++)
            {
                for (int j = 0; j < weekCnt2[i]; j++)
                {
                    rowa = rowa + 1;

                    if (j == 0)
                    {
                        if (i != 0)
                        {
                            bodytr.Append(row2);
                        }
                        else
                        {
                            bodytr.Append(row1);
                        }
                    }
                    else
                    {
                        bodytr.Append(row3);
                    }

                    bodytr.Replace("주", weeks2[tdi2]);
                    if (j == 0)
                    {
                        bodytr.Replace("レ로스팬", weekCnt2[i].ToString());
                        bodytr.Replace("달", weekALL2[i]);
                    }

                    for (int k = 0; k < pttds.Length; k++)
                    {
                        bodytr.Replace("12\"><CHAR>" + fonttds[k] + "</CHAR>", conv_uninum_g(allilsu2[tdi2][k], color2[tdi2][k]));
                        bodytr.Replace(pttds[k], v1.get_tag2("6", "11", hujpup2[tdi2][k]));


                        if (i == 0 && j == 0)
                        {
                            bodytr.Replace(bgtds[k], v1.get_boardfill_g(color2[tdi2][k], true));
                        }
                        else
                        {
                            bodytr.Replace(bgtds[k], v1.get_boardfill_g(color2[tdi2][k], false));
                        }
                    }
                    bodytr.Replace("レ높", heights2[tdi2].ToString());
                    bodytr.Replace("レ로에", rowa.ToString());

                    rptTotal.Append(bodytr);
                    bodytr.Remove(0, bodytr.Length);
                    tdi2++;
                }
            }

            // These now meet only the second header's placeholders, since the first header's were
            // filled before it was appended.
            rowa1 = rowa + 1;
            rptTotal.Replace("レ로카운트", rowa1.ToString());
            rptTotal.Replace("レ엔드로", rowa.ToString());
            rptTotal.Replace("レ엔드콜", bcolscol);



            //*****************   DB연결 종료
            movConn.Close();



            //****** hml 끝 파일 쓰기
            rptTotal.Append(v1.get_fromfile(file_path + "5tail"));
            // Fixed relative output path; StreamWriter writes the assembled markup as UTF-8 and
            // overwrites any existing file.
            string sfilename1 = "./hwp/학사일정표_가로.hwp";
            StreamWriter writer = new StreamWriter(sfilename1);

            writer.Write(rptTotal);
            writer.Close();


            // Loading makes the written text parse as XML, so markup broken by a template or a
            // replacement raises an exception before the file is opened; XmlResolver null stops
            // the loader from fetching external resources, and Save rewrites the file in
            // XmlDocument's serialization.
            XmlDocument hmlDoc2 = new XmlDocument();
            hmlDoc2.XmlResolver = null;
            hmlDoc2.Load(sfilename1);
            hmlDoc2.Save(sfilename1);
            // The file path is handed to Process.Start to open the finished document.
            Process.Start(sfilename1);

            // v1 served every helper call above and is disposed once the document has been
            // started.
            v1.Dispose();
            //****** hml 파일 쓰기 종료
        }




        /// <summary>
        /// Builds day-number cell markup: an attribute value with closing quote, then a plain CHAR
        /// or a COMPOSE holding a table symbol chosen by color code ilsu. The integer after the
        /// first '.' of smmd indexes the tables, so smmd "x.5" with ilsu "6" gives 13"&gt; and
        /// unico1[5], and codes outside the lists print the number as plain text after 10"&gt;.
        /// </summary>
        private string conv_uninum(string smmd, string ilsu)
        {

            string result = "";

            // The bare <COMPOSE> tags are swapped for the full element with CharShapeSize -4 and a
            // closing COMPCHARSHAPE; CHAR results contain no COMPOSE, so the swap leaves them
            // unchanged.
            string smallo2 = "<COMPOSE CharShapeSize=\"-4\" CircleType=\"0\" ComposeType=\"0\">";
            string smallc3 = "<COMPCHARSHAPE ShapeID=\"-1\" /></COMPOSE>";

            // An empty date returns an empty CHAR before any int.Parse runs.
            if (smmd == "")
            {
                result = "10\"><CHAR></CHAR>";
                return result.Replace("<COMPOSE>", smallo2).Replace("</COMPOSE>", smallc3);
            }
            else
            {
                if (ilsu == "0" || ilsu == "3" || ilsu == "7" || ilsu == "50" || ilsu == "31" || ilsu == "23" || ilsu == "27" || ilsu == "28")
                {
                    result = "12\"><COMPOSE>" + unico2[int.Parse(smmd.Split('.')[1])] + "</COMPOSE>";
                }

                else if (ilsu == "8" || ilsu == "9" || ilsu == "10" || ilsu == "11" || ilsu == "12" || ilsu == "13" || ilsu == "30")
                {
                    result = "0\"><COMPOSE>" + unico3[int.Parse(smmd.Split('.')[1])] + "</COMPOSE>";
                }

                else if (ilsu == "6")
                {
                    result = "13\"><COMPOSE>" + unico1[int.Parse(smmd.Split('.')[1])] + "</COMPOSE>";
                }

                else
                {
                    result = "10\"><CHAR>" + smmd.Split('.')[1] + "</CHAR>";
                }

                return result.Replace("<COMPOSE>", smallo2).Replace("</COMPOSE>", smallc3);
            }

        }

        /// <summary>
        /// Variant used by the report rows. Codes 3, 7, 26, 27, 28, 8 to 13, 30 and any unlisted
        /// code give 12 with unico3; 0, 50, 31 and 23 give 13 with unico3; "6", the code set for
        /// huha '6' events, gives 14 with unico2. smmd without a '.' throws
        /// IndexOutOfRangeException, and a non-number after it throws FormatException.
        /// </summary>
        private string conv_uninum_g(string smmd, string ilsu)
        {

            string result = "";

            string smallo2 = "<COMPOSE CharShapeSize=\"-4\" CircleType=\"0\" ComposeType=\"0\">";
            string smallc3 = "<COMPCHARSHAPE ShapeID=\"-1\" /></COMPOSE>";

            if (smmd == "")
            {
                // An empty date keeps the 12 value the template already had and only blanks the
                // dummy character.
                result = "12\"><CHAR></CHAR>";
                return result.Replace("<COMPOSE>", smallo2).Replace("</COMPOSE>", smallc3);
            }
            else
            {
                if (ilsu == "3" || ilsu == "7" || ilsu == "26" || ilsu == "27" || ilsu == "28")
                {
                    result = "12\"><COMPOSE>" + unico3[int.Parse(smmd.Split('.')[1])] + "</COMPOSE>";
                }

                else if (ilsu == "0" || ilsu == "50" || ilsu == "31" || ilsu == "23")
                {
                    result = "13\"><COMPOSE>" + unico3[int.Parse(smmd.Split('.')[1])] + "</COMPOSE>";
                }

                else if (ilsu == "8" || ilsu == "9" || ilsu == "10" || ilsu == "11" || ilsu == "12" || ilsu == "13" || ilsu == "30")
                {
                    result = "12\"><COMPOSE>" + unico3[int.Parse(smmd.Split('.')[1])] + "</COMPOSE>";
                }

                else if (ilsu == "6")
                {
                    result = "14\"><COMPOSE>" + unico2[int.Parse(smmd.Split('.')[1])] + "</COMPOSE>";
                }

                else
                {
                    result = "12\"><COMPOSE>" + unico3[int.Parse(smmd.Split('.')[1])] + "</COMPOSE>";
                }

                return result.Replace("<COMPOSE>", smallo2).Replace("</COMPOSE>", smallc3);
            }

        }
    }
}
