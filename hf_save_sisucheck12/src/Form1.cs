/*
 * Builds a table of school days and class hours per week for the whole school and writes it as an
 * HWP markup document, which is then opened. Data comes from an Access database through
 * g_siilsu_get.Form1 (v1). get_ilsu_sisu gathers the day and hour counts for each week,
 * get_week_days turns each week's dates into day labels through conv_uninum, and bigo_week
 * supplies the events column. save_sisucheck1_hml_f builds 11-cell rows for each semester, adds
 * sum rows from get_sum_row, and closes its connection before save_sisucheck_hml fills template
 * fragments with the rows. ConStr2 decides which database file is opened.
 */
using System;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.Windows.Forms;
using OleDb = System.Data.OleDb;
using System.Data.OleDb;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using dravalio.schoolmaster.inicls;

namespace dravalio.schoolmaster.hf_save_sisucheck12
{
    /// <summary>
    /// Summary description for Form1.
    /// </summary>
    public partial class Form1 : System.Windows.Forms.Form
    {

        /// <summary>
        /// Backing field for Monthh.
        /// </summary>
        bool monthh;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button button1;
        public Form1()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }
        /// <summary>
        /// Dispatches on jong: "00" builds the whole-school table, "0" and any other value go to
        /// the other save methods, and only the last case receives jong. InitializeComponent is not
        /// called here, so button1 is never created on this path.
        /// </summary>
        public Form1(string jong)
        {
            if (jong == "00")
            {
                save_sisucheck1_hml_f();
            }
            else if (jong == "0")
            {
                save_sisucheck2_hml_f();
            }
            else
            {
                save_sisucheck3_hml_f(jong);
            }
        }
        /// <summary>
        /// Same dispatch as the one-argument constructor, except that the last branch also passes
        /// true to save_sisucheck3_hml_f.
        /// </summary>
        public Form1(string jong, bool showbanh)
        {
            if (jong == "00")
            {
                save_sisucheck1_hml_f();
            }
            else if (jong == "0")
            {
                save_sisucheck2_hml_f();
            }
            else
            {
                save_sisucheck3_hml_f(jong, true);
            }
        }

        /// <summary>
        /// Setting true switches ConStr2 to the database under bin. Setting false leaves ConStr2
        /// unchanged. Either way, it only affects connections opened after the set, so it cannot
        /// change a save that a constructor already ran.
        /// </summary>
        public bool Monthh{get{return monthh;}set{monthh=value; if(monthh){ConStr2 = @"Provider=Microsoft.Jet.OLEDB.4.0;Data Source=bin\sm_md.mdb";}}}

        /// <summary>
        /// Relative path, so it is resolved against the process's working directory.
        /// </summary>
        string ConStr2 = @"Provider=Microsoft.Jet.OLEDB.4.0;Data Source=sm_md.mdb";
        /// <summary>
        /// Indexed by day of month: index 0 is an empty placeholder and 1 to 31 are the valid
        /// entries (32 in all). A day above 31 throws IndexOutOfRangeException in conv_uninum.
        /// </summary>
        string[] unico1 = new string[] {"",
            "①",
            "②",
            "③",
            "④",
            "⑤",
            "⑥",
            "⑦",
            "⑧",
            "⑨",
            "⑩",
            "⑪",
            "⑫",
            "⑬",
            "⑭",
            "⑮",
            "\uDB80\uDE89\uDB80\uDE98",
            "\uDB80\uDE89\uDB80\uDE99",
            "\uDB80\uDE89\uDB80\uDE9A",
            "\uDB80\uDE89\uDB80\uDE9B",
            "\uDB80\uDE8A\uDB80\uDE92",
            "\uDB80\uDE8A\uDB80\uDE93",
            "\uDB80\uDE8A\uDB80\uDE94",
            "\uDB80\uDE8A\uDB80\uDE95",
            "\uDB80\uDE8A\uDB80\uDE96",
            "\uDB80\uDE8A\uDB80\uDE97",
            "\uDB80\uDE8A\uDB80\uDE98",
            "\uDB80\uDE8A\uDB80\uDE99",
            "\uDB80\uDE8A\uDB80\uDE9A",
            "\uDB80\uDE8A\uDB80\uDE9B",
            "\uDB80\uDE8B\uDB80\uDE92",
            "\uDB80\uDE8B\uDB80\uDE93"
        };
        /// <summary>
        /// Same layout as unico1: 32 entries indexed by day of month, with index 0 empty.
        /// </summary>
        string[] unico2 = new string[] {"",
            "❶",
            "❷",
            "❸",
            "❹",
            "❺",
            "❻",
            "❼",
            "❽",
            "❾",
            "\uDB80\uDE9D\uDB80\uDEA6",
            "\uDB80\uDE9D\uDB80\uDEA7",
            "\uDB80\uDE9D\uDB80\uDEA8",
            "\uDB80\uDE9D\uDB80\uDEA9",
            "\uDB80\uDE9D\uDB80\uDEAA",
            "\uDB80\uDE9D\uDB80\uDEAB",
            "\uDB80\uDE9D\uDB80\uDEAC",
            "\uDB80\uDE9D\uDB80\uDEAD",
            "\uDB80\uDE9D\uDB80\uDEAE",
            "\uDB80\uDE9D\uDB80\uDEAF",
            "\uDB80\uDE9E\uDB80\uDEA6",
            "\uDB80\uDE9E\uDB80\uDEA7",
            "\uDB80\uDE9E\uDB80\uDEA8",
            "\uDB80\uDE9E\uDB80\uDEA9",
            "\uDB80\uDE9E\uDB80\uDEAA",
            "\uDB80\uDE9E\uDB80\uDEAB",
            "\uDB80\uDE9E\uDB80\uDEAC",
            "\uDB80\uDE9E\uDB80\uDEAD",
            "\uDB80\uDE9E\uDB80\uDEAE",
            "\uDB80\uDE9E\uDB80\uDEAF",
            "\uDB80\uDE9F\uDB80\uDEA6",
            "\uDB80\uDE9F\uDB80\uDEA7"
        };
        /// <summary>
        /// Same layout as unico1: 32 entries indexed by day of month, with index 0 empty.
        /// </summary>
        string[] unico3 = new string[] {"",
            "\uDB80\uDECE",
            "\uDB80\uDECF",
            "\uDB80\uDED0",
            "\uDB80\uDED1",
            "\uDB80\uDED2",
            "\uDB80\uDED3",
            "\uDB80\uDED4",
            "\uDB80\uDED5",
            "\uDB80\uDED6",
            "\uDB80\uDED7\uDB80\uDEE0",
            "\uDB80\uDED7\uDB80\uDEE1",
            "\uDB80\uDED7\uDB80\uDEE2",
            "\uDB80\uDED7\uDB80\uDEE3",
            "\uDB80\uDED7\uDB80\uDEE4",
            "\uDB80\uDED7\uDB80\uDEE5",
            "\uDB80\uDED7\uDB80\uDEE6",
            "\uDB80\uDED7\uDB80\uDEE7",
            "\uDB80\uDED7\uDB80\uDEE8",
            "\uDB80\uDED7\uDB80\uDEE9",
            "\uDB80\uDED8\uDB80\uDEE0",
            "\uDB80\uDED8\uDB80\uDEE1",
            "\uDB80\uDED8\uDB80\uDEE2",
            "\uDB80\uDED8\uDB80\uDEE3",
            "\uDB80\uDED8\uDB80\uDEE4",
            "\uDB80\uDED8\uDB80\uDEE5",
            "\uDB80\uDED8\uDB80\uDEE6",
            "\uDB80\uDED8\uDB80\uDEE7",
            "\uDB80\uDED8\uDB80\uDEE8",
            "\uDB80\uDED8\uDB80\uDEE9",
            "\uDB80\uDED9\uDB80\uDEE0",
            "\uDB80\uDED9\uDB80\uDEE1"
        };
        private void button1_Click(object sender, System.EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            save_sisucheck1_hml_f();


        }
        /// <summary>
        /// Uses the showyear=true form, so each event in the table carries its grade.
        /// </summary>
        private void save_sisucheck1_hml_f()
        {
            save_sisucheck1_hml_f(true);
        }

        /// <summary>
        /// 학교 전체의 수업일수 및 시수 확인표. 주마다 요일별 날짜, 수업일수와 시수(학년마다 다르면 "1학년,…,6학년"), 행사를 쓴다.
        /// showyear이면 행사 뒤에 그 학년을 붙인다.
        /// </summary>
        private void save_sisucheck1_hml_f(bool showyear)
        {
            g_siilsu_get.Form1 v1 = new g_siilsu_get.Form1(1);
            OleDbConnection movConn = new OleDbConnection(ConStr2);
            movConn.Open();

            // Reads everything for all grades ("0") before the connection is closed below.
            get_ilsu_sisu(v1, "0", movConn, out List<string>[][][] w_ilsu_sisu, out int[][][] ilsu_sisu_hap,
                out List<string>[][] w_month_week, out List<string>[][] yuil_sisu);
            List<string>[][] ilsu = v1.conv_hakyun_sameilsu(w_ilsu_sisu);
            List<string>[][] hap = v1.conv_ilsu_sisu_hap(ilsu_sisu_hap);
            List<string>[] bigo = v1.bigo_week("0", false, false, showyear, "", false, false, false, movConn);
            List<string[]>[] days = get_week_days(v1, "0", w_month_week, movConn);
            movConn.Close();

            // Each data row has 11 cells: month, week, six day labels (Monday to Saturday), school
            // days, hours and events. get_sum_row's 11 and 8 must match this layout, so the sums
            // fall in the school-days and hours columns.
            List<string[]>[] rows = { new List<string[]>(), new List<string[]>() };
            for (int i = 0; i < 2; i++)
            {
                for (int w = 0; w < w_month_week[i][1].Count; w++)
                {
                    List<string> cells = new List<string> { w_month_week[i][0][w], w_month_week[i][1][w] };
                    cells.AddRange(days[i][w]);
                    cells.AddRange(new[] { ilsu[i][0][w], ilsu[i][1][w], bigo[i][w] });
                    rows[i].Add(cells.ToArray());
                }
                rows[i].Add(get_sum_row(i, 11, 8, hap[i][0][0], hap[i][1][0]));
            }
            // The whole-year sum row goes after the second semester's sum row, so it appears at
            // the end of the second table.
            rows[1].Add(get_sum_row(2, 11, 8, hap[2][0][0], hap[2][1][0]));

            save_sisucheck_hml(v1, "sisucheck1", "0", 1, rows, "수업일수및시수확인표_전체");
            v1.Dispose();
        }

        /// <summary>
        /// 학년(syear, "0"은 1~6학년)마다 학기(i)의 수업이 있는 주(방학 주는 뺀다): w_ilsu_sisu[i][0][학년][주]는 수업일수,
        /// [i][1][학년][주]는 그 주 시수이고 ilsu_sisu_hap[학기, 2는 한 해][j][학년]은 그 합계다.
        /// w_month_week[i]는 { 달, 주, 기간 }, yuil_sisu[학년]은 get_yuil_sisu의 주마다 "월も…も토も계".
        /// </summary>
        private void get_ilsu_sisu(g_siilsu_get.Form1 v1, string syear, OleDbConnection movConn, out List<string>[][][] w_ilsu_sisu,
            out int[][][] ilsu_sisu_hap, out List<string>[][] w_month_week, out List<string>[][] yuil_sisu)
        {
            // Not used after this call.
            int[] banghakinfo;
            v1.get_weekilsu_sisu_info(syear, true, false, false, false, out w_ilsu_sisu, out ilsu_sisu_hap, out w_month_week, out banghakinfo, movConn);
            // "0" expands to grades 1 to 6. Any other value yields a single grade, so g indexes
            // this array and not the grade number.
            string[] grades = syear == "0" ? new[] { "1", "2", "3", "4", "5", "6" } : new[] { syear };
            yuil_sisu = new List<string>[grades.Length][];
            for (int g = 0; g < grades.Length; g++)
            {
                // 수업이 있는 주만 읽으므로 get_weekilsu_sisu_info의 주와 차례가 같다. [2]는 1학기, 2학기, 한 해의 합계.
                yuil_sisu[g] = v1.get_yuil_sisu(grades[g], true, movConn);
                for (int i = 0; i < 3; i++)
                {
                    // The hour totals from get_weekilsu_sisu_info are overwritten with field 6 of
                    // the 'も'-separated strings. A string with fewer than seven fields throws.
                    ilsu_sisu_hap[i][1][g] = int.Parse(yuil_sisu[g][2][i].Split('も')[6]);
                    // Only i 0 and 1 hold weeks. Index 2 of yuil_sisu holds totals only, so it
                    // feeds ilsu_sisu_hap but not the weekly list.
                    if (i < 2) w_ilsu_sisu[i][1][g] = yuil_sisu[g][i].Select(s => s.Split('も')[6]).ToList();
                }
            }
        }

        /// <summary>
        /// 주마다 월~토의 날(날짜의 색에 맞는 동그라미 숫자). 날짜와 색은 haksailjung_g에서 그 주 번호로 찾는다.
        /// </summary>
        private List<string[]>[] get_week_days(g_siilsu_get.Form1 v1, string syear, List<string>[][] w_month_week, OleDbConnection movConn)
        {
            List<string[]>[] mmdd, colors, naes;
            List<string>[] months, weeks;
            v1.haksailjung_g(syear, out mmdd, out colors, out naes, out months, out weeks, movConn);
            List<string[]>[] days = { new List<string[]>(), new List<string[]>() };
            for (int i = 0; i < 2; i++)
            {
                foreach (string week in w_month_week[i][1])
                {
                    // Every week in w_month_week must also appear in haksailjung_g's weeks.
                    // Otherwise IndexOf returns -1 and the indexing below throws.
                    int x = weeks[i].IndexOf(week);
                    // Always produces six labels. A week with fewer dates is padded with "" so
                    // every row keeps the same column count.
                    days[i].Add(Enumerable.Range(0, 6).Select(k => k < mmdd[i][x].Length ? conv_uninum(mmdd[i][x][k], colors[i][x][k]) : "").ToArray());
                }
            }
            return days;
        }

        /// <summary>
        /// 날짜("3.2")의 날을 그날의 색에 맞게: 쉬는 날은 unico2, 수업이 없는 행사일은 unico3, 전일 행사일("6")은 unico1,
        /// 수업일은 숫자 그대로.
        /// </summary>
        private string conv_uninum(string smmd, string ilsu)
        {
            if (smmd == "") return "";
            // Takes the part after the dot, for example "3.2" gives 2, which indexes the unico
            // arrays. Without a dot, Split returns one part and [1] throws.
            int dd = int.Parse(smmd.Split('.')[1]);
            // The three code sets (unico2, unico3 and "6" for unico1) do not overlap, so the order
            // of these checks does not change the result. Any other code, for example "1", returns
            // the plain number, such as "2".
            if (ilsu == "0" || ilsu == "3" || ilsu == "7" || ilsu == "50" || ilsu == "31" || ilsu == "23" || ilsu == "27" || ilsu == "28") return unico2[dd];
            if (ilsu == "8" || ilsu == "9" || ilsu == "10" || ilsu == "11" || ilsu == "12" || ilsu == "13" || ilsu == "30") return unico3[dd];
            if (ilsu == "6") return unico1[dd];
            return dd.ToString();
        }

        /// <summary>
        /// 합계 줄: 첫 칸은 "1학기 계", "2학기 계" 또는 "합계"(hakgi 2), at부터 두 칸은 수업일수와 시수, 나머지는 빈칸.
        /// </summary>
        private string[] get_sum_row(int hakgi, int cols, int at, params string[] sums)
        {
            // Example: get_sum_row(1, 11, 8, "95", "620") gives "2학기 계" in cell 0, "95" in cell 8,
            // "620" in cell 9, and "" in every other cell. Passing more sums than cols minus at
            // throws.
            string[] cells = Enumerable.Repeat("", cols).ToArray();
            cells[0] = hakgi == 2 ? "합계" : (hakgi + 1) + "학기 계";
            sums.CopyTo(cells, at);
            return cells;
        }

        /// <summary>
        /// .\prt_db\sisucheck\folder의 조각으로 학기마다 표 하나(머리, rows[학기]의 줄마다 한 줄)를 만들고 두 학기 사이를
        /// 쪽으로 나눈다. 칸(レ0칸, レ1칸…)의 글은 가운데, 마지막 칸(행사)은 왼쪽에 둔다. 첫 칸이 "계"로 끝나는 줄은
        /// 합계 줄의 바탕이다. .\hwp\filename.hwp로 쓰고 연다. nain은 "0"(모든 학년)이나 학년.
        /// </summary>
        private void save_sisucheck_hml(g_siilsu_get.Form1 v1, string folder, string nain, int headrows, List<string[]>[] rows, string filename)
        {
            string file_path = "./prt_db/sisucheck/" + folder + "/sisucheck_pfdb_";
            string row1 = v1.get_fromfile(file_path + "3row");
            StringBuilder rptTotal = new StringBuilder(v1.get_fromfile(file_path + "1pre"), 1000000);

            // The setting must hold at least seven ロ-separated fields.
            string[] gfonts = IniControl.getIni(".\\printhml.ini", "gyangsic", "gfont").Split('ロ');
            // Placeholders are filled from gfont fields 4, 0, 3, 5 and 6, in that mapping.
            rptTotal.Replace("レ폰트1", gfonts[4]);
            rptTotal.Replace("レ폰트2", gfonts[0]);
            rptTotal.Replace("レ폰트3", gfonts[3]);
            rptTotal.Replace("レ배경색1", gfonts[5]);
            rptTotal.Replace("レ배경색2", gfonts[6]);

            for (int i = 0; i < 2; i++)
            {
                // The header fragment opens the first table, so only the second semester needs the
                // previous table closed first.
                if (i == 1)
                {
                    // 첫 표를 닫고 쪽을 나눈 문단에서 2학기 표를 연다.
                    rptTotal.Append("</TABLE><CHAR /></TEXT></P>" +
                                    "<P ColumnBreak=\"false\" PageBreak=\"true\" ParaShape=\"1\" Style=\"0\">" +
                                    "<TEXT CharShape=\"1\">");
                }
                StringBuilder bodytr = new StringBuilder(v1.get_fromfile(file_path + "2tablehead"));
                // The title is ayear from inis.ini plus the semester. When nain is a grade such as
                // "3", " 《 3학년 》" is appended; "0" adds nothing.
                bodytr.Replace("レ날짜", IniControl.getIni(".\\inis.ini", "ayear", "ayear") + "학년도 " + (i + 1) + "학기" + (nain == "0" ? "" : " 《 " + nain + "학년 》"));
                bodytr.Replace("レ시수표", "수업일수 및 시수 확인");

                // Data rows are numbered after the header rows. For example, headrows 1 and 20
                // rows give numbers 1 to 20, and レ로카운트 becomes 21, the total row count including
                // the header.
                int rowa = headrows;
                foreach (string[] cells in rows[i])
                {
                    StringBuilder tr = new StringBuilder(row1);
                    for (int k = 0; k < cells.Length; k++)
                    {
                        bool last = k == cells.Length - 1;
                        // Placeholders are numbered by cell index. "レ1칸" does not match inside
                        // "レ10칸" because 칸 must follow the digit directly. The last cell gets
                        // different get_tag2 arguments from the others.
                        tr.Replace("レ" + k + "칸", v1.get_tag2(last ? "2" : "1", last ? "3" : "2", cells[k].Replace("\r", "")));
                    }
                    // Both "1학기 계"/"2학기 계" and "합계" end with 계, so every sum row gets border fill
                    // 3.
                    if (cells[0].EndsWith("계")) tr.Replace("BorderFill=\"1\"", "BorderFill=\"3\"");
                    tr.Replace("レ로에", rowa.ToString());
                    bodytr.Append(tr);
                    rowa++;
                }
                bodytr.Replace("レ로카운트", rowa.ToString());
                rptTotal.Append(bodytr);
            }
            rptTotal.Append(v1.get_fromfile(file_path + "5tail"));

            string sfilename1 = "./hwp/" + filename + ".hwp";
            // StreamWriter writes UTF-8 by default, and the file is overwritten if it already
            // exists.
            StreamWriter writer = new StreamWriter(sfilename1);
            writer.Write(rptTotal);
            writer.Close();

            // Malformed markup throws XmlException here, before the file is opened.
            XmlDocument hmlDoc2 = new XmlDocument();
            // With no resolver, external DTDs and entities are not fetched while loading.
            hmlDoc2.XmlResolver = null;
            hmlDoc2.Load(sfilename1);
            // Loading and saving back rewrites the file in XmlDocument's own serialization before
            // it is opened.
            hmlDoc2.Save(sfilename1);
            // Opens the file with the application the system associates with .hwp.
            Process.Start(sfilename1);
        }

        /// <summary>
        /// Called only from the parameterless constructor.
        /// </summary>
        private void InitializeComponent()
        {
            this.button1 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(106, 36);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(95, 27);
            this.button1.TabIndex = 0;
            this.button1.Text = "button1";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(334, 231);
            this.Controls.Add(this.button1);
            this.Name = "Form1";
            this.Text = "수업일수 및 시수 확인표";
            this.ResumeLayout(false);
        }
    }
}
