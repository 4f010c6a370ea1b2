/*
 * Builds a two-page school calendar as HWPML text from a Jet (.mdb) database, writes it to
 * hwp\학사일정표_세로.hwp and opens that file. Each half of the year is a 31-row by 6-column grid, one
 * row per day of the month and one column per month. For every cell the method reads that day's
 * events from huhangsa. When exclusion data exists it drops listed entries and adds extra ones
 * from the g_siilsu_get helper. It then measures how many lines each row needs, spreads the
 * leftover page height over the rows, and fills file-based row templates with the text, day
 * numbers and border-fill ids chosen by get_boderfill_nal and get_boderfill_nae. Passing "0"
 * builds the whole-school version; any other value limits events to one grade column.
 */
using System;
using System.Data.OleDb;
using System.Drawing;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;
using dravalio.schoolmaster.inicls;

namespace dravalio.schoolmaster.hf_save_sisucheck_s
{
    /// <summary>Form1에 대한 요약 설명입니다.</summary>
    public class Form1 : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.CheckBox checkBox1;
        /// <summary>
        /// Jet OLE DB connection string to the .mdb file, resolved against the working directory;
        /// every query in save_sisucheck_haksa_s_hml_f runs on a single connection opened from it.
        /// </summary>
        string ConStr2 = @"Provider=Microsoft.Jet.OLEDB.4.0;Data Source=bin\\sm_md.mdb";
        string[] unico1 = { "", "①", "②", "③", "④", "⑤", "⑥", "⑦", "⑧", "⑨", "⑩", "⑪", "⑫", "⑬", "⑭", "⑮", "\uDB80\uDE89\uDB80\uDE98", "\uDB80\uDE89\uDB80\uDE99", "\uDB80\uDE89\uDB80\uDE9A", "\uDB80\uDE89\uDB80\uDE9B", "\uDB80\uDE8A\uDB80\uDE92", "\uDB80\uDE8A\uDB80\uDE93", "\uDB80\uDE8A\uDB80\uDE94", "\uDB80\uDE8A\uDB80\uDE95", "\uDB80\uDE8A\uDB80\uDE96", "\uDB80\uDE8A\uDB80\uDE97", "\uDB80\uDE8A\uDB80\uDE98", "\uDB80\uDE8A\uDB80\uDE99", "\uDB80\uDE8A\uDB80\uDE9A", "\uDB80\uDE8A\uDB80\uDE9B", "\uDB80\uDE8B\uDB80\uDE92", "\uDB80\uDE8B\uDB80\uDE93" };
        string[] unico2 = { "", "❶", "❷", "❸", "❹", "❺", "❻", "❼", "❽", "❾", "\uDB80\uDE9D\uDB80\uDEA6", "\uDB80\uDE9D\uDB80\uDEA7", "\uDB80\uDE9D\uDB80\uDEA8", "\uDB80\uDE9D\uDB80\uDEA9", "\uDB80\uDE9D\uDB80\uDEAA", "\uDB80\uDE9D\uDB80\uDEAB", "\uDB80\uDE9D\uDB80\uDEAC", "\uDB80\uDE9D\uDB80\uDEAD", "\uDB80\uDE9D\uDB80\uDEAE", "\uDB80\uDE9D\uDB80\uDEAF", "\uDB80\uDE9E\uDB80\uDEA6", "\uDB80\uDE9E\uDB80\uDEA7", "\uDB80\uDE9E\uDB80\uDEA8", "\uDB80\uDE9E\uDB80\uDEA9", "\uDB80\uDE9E\uDB80\uDEAA", "\uDB80\uDE9E\uDB80\uDEAB", "\uDB80\uDE9E\uDB80\uDEAC", "\uDB80\uDE9E\uDB80\uDEAD", "\uDB80\uDE9E\uDB80\uDEAE", "\uDB80\uDE9E\uDB80\uDEAF", "\uDB80\uDE9F\uDB80\uDEA6", "\uDB80\uDE9F\uDB80\uDEA7" };
        string[] unico3 = { "", "\uDB80\uDECE", "\uDB80\uDECF", "\uDB80\uDED0", "\uDB80\uDED1", "\uDB80\uDED2", "\uDB80\uDED3", "\uDB80\uDED4", "\uDB80\uDED5", "\uDB80\uDED6", "\uDB80\uDED7\uDB80\uDEE0", "\uDB80\uDED7\uDB80\uDEE1", "\uDB80\uDED7\uDB80\uDEE2", "\uDB80\uDED7\uDB80\uDEE3", "\uDB80\uDED7\uDB80\uDEE4", "\uDB80\uDED7\uDB80\uDEE5", "\uDB80\uDED7\uDB80\uDEE6", "\uDB80\uDED7\uDB80\uDEE7", "\uDB80\uDED7\uDB80\uDEE8", "\uDB80\uDED7\uDB80\uDEE9", "\uDB80\uDED8\uDB80\uDEE0", "\uDB80\uDED8\uDB80\uDEE1", "\uDB80\uDED8\uDB80\uDEE2", "\uDB80\uDED8\uDB80\uDEE3", "\uDB80\uDED8\uDB80\uDEE4", "\uDB80\uDED8\uDB80\uDEE5", "\uDB80\uDED8\uDB80\uDEE6", "\uDB80\uDED8\uDB80\uDEE7", "\uDB80\uDED8\uDB80\uDEE8", "\uDB80\uDED8\uDB80\uDEE9", "\uDB80\uDED9\uDB80\uDEE0", "\uDB80\uDED9\uDB80\uDEE1" };

        /// <summary>
        /// Interactive entry point: builds the controls, and generation waits for button1.
        /// </summary>
        public Form1()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Non-interactive entry point: generates and opens the document for the given grade value
        /// during construction, without building the form's controls; "0" means the whole school.
        /// </summary>
        public Form1(string ayear)
        {
            save_sisucheck_haksa_s_hml_f(ayear);
        }
        private void button1_Click(object sender, System.EventArgs e)
        {
            // The wait cursor is shown because the generation below runs hundreds of queries and
            // file operations on the UI thread; the button always requests the unfiltered "0"
            // version.
            Cursor.Current = Cursors.WaitCursor;
            save_sisucheck_haksa_s_hml_f("0");
        }
        /// <summary>
        /// Work happens in a fixed order: collect cell text for both halves, then compute row
        /// heights, then assemble the document from templates, then write and open it. The reader
        /// rd and command cmd are reused for every query, so each reader must be closed before the
        /// next ExecuteReader on the same connection.
        /// </summary>
        private void save_sisucheck_haksa_s_hml_f(string yyear)
        {
            // Helper instance supplying exclusion data, cell text formatting, line measurement,
            // template file reading and tag wrapping.
            g_siilsu_get.Form1 siil = new g_siilsu_get.Form1(1);

            // Row r of sis1 is day r+1 of the month, column c is the c-th month of the first half,
            // and the value is that date's running day number. For example day 1 of column 1 is 32
            // because column 0 has 31 days. A value of 0 marks a date that does not exist.
            int[] sis_a1 = new int[] { 1, 32, 62, 93, 123, 154 };
            int[] sis_a2 = new int[] { 2, 33, 63, 94, 124, 155 };
            int[] sis_a3 = new int[] { 3, 34, 64, 95, 125, 156 };
            int[] sis_a4 = new int[] { 4, 35, 65, 96, 126, 157 };
            int[] sis_a5 = new int[] { 5, 36, 66, 97, 127, 158 };
            int[] sis_a6 = new int[] { 6, 37, 67, 98, 128, 159 };
            int[] sis_a7 = new int[] { 7, 38, 68, 99, 129, 160 };
            int[] sis_a8 = new int[] { 8, 39, 69, 100, 130, 161 };
            int[] sis_a9 = new int[] { 9, 40, 70, 101, 131, 162 };
            int[] sis_a10 = new int[] { 10, 41, 71, 102, 132, 163 };
            int[] sis_a11 = new int[] { 11, 42, 72, 103, 133, 164 };
            int[] sis_a12 = new int[] { 12, 43, 73, 104, 134, 165 };
            int[] sis_a13 = new int[] { 13, 44, 74, 105, 135, 166 };
            int[] sis_a14 = new int[] { 14, 45, 75, 106, 136, 167 };
            int[] sis_a15 = new int[] { 15, 46, 76, 107, 137, 168 };
            int[] sis_a16 = new int[] { 16, 47, 77, 108, 138, 169 };
            int[] sis_a17 = new int[] { 17, 48, 78, 109, 139, 170 };
            int[] sis_a18 = new int[] { 18, 49, 79, 110, 140, 171 };
            int[] sis_a19 = new int[] { 19, 50, 80, 111, 141, 172 };
            int[] sis_a20 = new int[] { 20, 51, 81, 112, 142, 173 };
            int[] sis_a21 = new int[] { 21, 52, 82, 113, 143, 174 };
            int[] sis_a22 = new int[] { 22, 53, 83, 114, 144, 175 };
            int[] sis_a23 = new int[] { 23, 54, 84, 115, 145, 176 };
            int[] sis_a24 = new int[] { 24, 55, 85, 116, 146, 177 };
            int[] sis_a25 = new int[] { 25, 56, 86, 117, 147, 178 };
            int[] sis_a26 = new int[] { 26, 57, 87, 118, 148, 179 };
            int[] sis_a27 = new int[] { 27, 58, 88, 119, 149, 180 };
            int[] sis_a28 = new int[] { 28, 59, 89, 120, 150, 181 };
            int[] sis_a29 = new int[] { 29, 60, 90, 121, 151, 182 };
            int[] sis_a30 = new int[] { 30, 61, 91, 122, 152, 183 };
            // Day 31 exists only in columns 0, 2, 4 and 5, so columns 1 and 3 hold 0 here; zero
            // cells are later drawn as blank cells with fixed fill ids.
            int[] sis_a31 = new int[] { 31, 0, 92, 0, 153, 184 };
            int[][] sis1 = { sis_a1, sis_a2, sis_a3, sis_a4, sis_a5, sis_a6, sis_a7, sis_a8, sis_a9, sis_a10, sis_a11, sis_a12, sis_a13, sis_a14, sis_a15, sis_a16, sis_a17, sis_a18, sis_a19, sis_a20, sis_a21, sis_a22, sis_a23, sis_a24, sis_a25, sis_a26, sis_a27, sis_a28, sis_a29, sis_a30, sis_a31 };
            // si29 controls the 29th day of the last second-half column: when yun2 in inis.ini is
            // "29" that cell becomes day number 366, otherwise it stays 0 and is drawn as a
            // non-date.
            int si29 = 0;
            if (IniControl.getIni(@".\inis.ini", "ayear", "yun2") == "29")
            {
                si29 = 366;
            }
            // The second half continues numbering at 185 because the first half ends at 184; its
            // last column runs 338 to 365 for days 1 to 28, plus the optional 29th.
            int[] sis_b1 = new int[] { 185, 215, 246, 276, 307, 338 };
            int[] sis_b2 = new int[] { 186, 216, 247, 277, 308, 339 };
            int[] sis_b3 = new int[] { 187, 217, 248, 278, 309, 340 };
            int[] sis_b4 = new int[] { 188, 218, 249, 279, 310, 341 };
            int[] sis_b5 = new int[] { 189, 219, 250, 280, 311, 342 };
            int[] sis_b6 = new int[] { 190, 220, 251, 281, 312, 343 };
            int[] sis_b7 = new int[] { 191, 221, 252, 282, 313, 344 };
            int[] sis_b8 = new int[] { 192, 222, 253, 283, 314, 345 };
            int[] sis_b9 = new int[] { 193, 223, 254, 284, 315, 346 };
            int[] sis_b10 = new int[] { 194, 224, 255, 285, 316, 347 };
            int[] sis_b11 = new int[] { 195, 225, 256, 286, 317, 348 };
            int[] sis_b12 = new int[] { 196, 226, 257, 287, 318, 349 };
            int[] sis_b13 = new int[] { 197, 227, 258, 288, 319, 350 };
            int[] sis_b14 = new int[] { 198, 228, 259, 289, 320, 351 };
            int[] sis_b15 = new int[] { 199, 229, 260, 290, 321, 352 };
            int[] sis_b16 = new int[] { 200, 230, 261, 291, 322, 353 };
            int[] sis_b17 = new int[] { 201, 231, 262, 292, 323, 354 };
            int[] sis_b18 = new int[] { 202, 232, 263, 293, 324, 355 };
            int[] sis_b19 = new int[] { 203, 233, 264, 294, 325, 356 };
            int[] sis_b20 = new int[] { 204, 234, 265, 295, 326, 357 };
            int[] sis_b21 = new int[] { 205, 235, 266, 296, 327, 358 };
            int[] sis_b22 = new int[] { 206, 236, 267, 297, 328, 359 };
            int[] sis_b23 = new int[] { 207, 237, 268, 298, 329, 360 };
            int[] sis_b24 = new int[] { 208, 238, 269, 299, 330, 361 };
            int[] sis_b25 = new int[] { 209, 239, 270, 300, 331, 362 };
            int[] sis_b26 = new int[] { 210, 240, 271, 301, 332, 363 };
            int[] sis_b27 = new int[] { 211, 241, 272, 302, 333, 364 };
            int[] sis_b28 = new int[] { 212, 242, 273, 303, 334, 365 };
            int[] sis_b29 = new int[] { 213, 243, 274, 304, 335, 0 + si29 };
            int[] sis_b30 = new int[] { 214, 244, 275, 305, 336, 0 };
            int[] sis_b31 = new int[] { 0, 245, 0, 306, 337, 0 };

            // sis2 has the same shape as sis1 (31 rows, 6 columns), which the height and table
            // loops below rely on.
            int[][] sis2 = { sis_b1, sis_b2, sis_b3, sis_b4, sis_b5, sis_b6, sis_b7, sis_b8, sis_b9, sis_b10, sis_b11, sis_b12, sis_b13, sis_b14, sis_b15, sis_b16, sis_b17, sis_b18, sis_b19, sis_b20, sis_b21, sis_b22, sis_b23, sis_b24, sis_b25, sis_b26, sis_b27, sis_b28, sis_b29, sis_b30, sis_b31 };

            // One formatted cell string per (row, column) is appended here in row-major order, six
            // per row; the table loops later read them back with a running index jd that depends
            // on exactly this order.
            List<string> kumul1s = new List<string>(250);
            List<string> kumul2s = new List<string>(250);

            // linesBox1 and linesBox2 hold each row's height, first computed from the line count
            // and later raised by the levelling steps; lines1 and lines2 hold the raw line counts.
            List<int> linesBox1 = new List<int>(31);
            List<int> linesBox2 = new List<int>(31);

            List<int> lines1 = new List<int>(31);
            List<int> lines2 = new List<int>(31);

            // Running total of row heights per half, later subtracted from the fixed 65855 total
            // to get the height still to distribute.
            int totalLine1_over = 0;
            int totalLine2_over = 0;

            string ayearsub = yyear;
            // Non-digits are stripped before building the column name, so grade "3" gives " and y3
            // = '1'", which keeps only rows whose y3 column is '1'; a null grade is treated as an
            // empty string.
            string wherestr = " and y" + Regex.Replace(ayearsub ?? "", "[^0-9]", "") + " = '1'";
            // "0" removes the grade filter; the same empty wherestr later selects the school-name
            // header instead of the grade header.
            if (ayearsub == "0")
            {
                wherestr = "";
            }

            OleDbConnection con = new OleDbConnection(ConStr2);
            // The connection stays open until after the last sm_md_haksa query of the second
            // table.
            con.Open();
            // 반배제외목록
            List<string> bigos = new List<string>();
            // get_banh_bigo fills bigos with exclusion keys and returns extra entries per key;
            // both the per-row filtering and the merge of extra entries are skipped when bigos is
            // null or empty.
            Dictionary<string, string> banhbigo = siil.get_banh_bigo(con, yyear, out bigos);
            bool isUsingBanBigo = false;
            if (bigos != null && bigos.Count > 0)
            {
                isUsingBanBigo = true;
            }

            string sql;
            OleDbCommand cmd = null;
            OleDbDataReader rd = null;

            // This 7pt font is used only to measure text wrapping through get_boxlines_array and
            // is disposed after both measuring loops.
            Font rtfFont = new Font("굴림", 7); // 7pt

            // 박스 값 추출
            for (int ho = 0; ho < sis1.Length; ho++)
            {
                // lsts gathers the six cell texts of one row so the row's line count is measured
                // across all six columns together.
                string[] lsts = new string[6] { "", "", "", "", "", "" };
                for (int i = 0; i < 6; i++)
                {
                    List<string> kumuls = new List<string>();

                    // Columns are read by index below, so the select list order (huno, nayoung,
                    // shmd, yuil, huyear, huchasi) must stay as written.
                    sql = "Select huno, nayoung, shmd, yuil, huyear, huchasi From huhangsa where huno = " + sis1[ho][i] + wherestr;
                    cmd = new OleDbCommand(sql, con);
                    rd = cmd.ExecuteReader();
                    while (rd.Read())
                    {
                        // A row is dropped when any comma-separated item of huyear, joined with
                        // shmd, nayoung and huchasi into the key format item + "レ" + shmd + "ヲ" +
                        // nayoung + "ヲ" + huchasi, is found in bigos. For example, huyear "3,4"
                        // tests two keys, and a match on either drops the row.
                        bool isnotinsert = true;

                        // 반배제계산
                        if (isUsingBanBigo)
                        {
                            string[] hs = rd[4].ToString().Split(',');
                            foreach (string hs_1 in hs)
                            {
                                string hsa = hs_1 + "レ" + rd[2].ToString() + "ヲ"
                                    + rd[1].ToString() + "ヲ" + rd[5].ToString();
                                if (bigos.Contains(hsa))
                                {
                                    isnotinsert = false;
                                    break;
                                }
                            }
                        }
                        if (isnotinsert)
                        {
                            // A kept row becomes five fields, each followed by "ロ", with the first
                            // field passed through conv_3_int; set_day_nae later turns the list
                            // into cell text.
                            kumuls.Add(siil.conv_3_int(rd[0].ToString()) + "ロ"
                                + rd[1].ToString() + "ロ"
                                + rd[2].ToString() + "ロ"
                                + rd[3].ToString() + "ロ"
                                + rd[4].ToString() + "ロ");
                        }
                    }
                    // Closing here is required before the next ExecuteReader on the same
                    // connection.
                    rd.Close();

                    // Each banhbigo value holds "レ"-separated items with "ロ"-separated fields;
                    // items whose first field equals the current day number as plain text are
                    // appended after the database rows, whatever their key.
                    if (isUsingBanBigo)
                    {
                        foreach (KeyValuePair<string, string> b in banhbigo)
                        {
                            string[] hses = b.Value.Split('レ');
                            foreach (string hs in hses)
                            {
                                string[] hs2 = hs.Split('ロ');
                                if (hs2[0] == sis1[ho][i].ToString())
                                {
                                    kumuls.Add(hs);
                                }
                            }
                        }
                    }

                    // useDay is true only for the whole-school version.
                    bool useDay = false;
                    if (ayearsub == "0")
                    {
                        useDay = true;
                    }

                    // set_day_nae joins the entries into one cell string using the "‣" marker; the
                    // result feeds both the row measurement (lsts) and the later table output
                    // (kumul1s).
                    string kumul_s = siil.set_day_nae(kumuls, false, useDay, "‣");
                    lsts[i] = kumul_s;
                    kumul1s.Add(kumul_s);
                }
                // The returned line count at width 113 decides the height: one line gives 800, any
                // other count gives count × 700 + 300, so 3 lines give 2400.
                int boxl = siil.get_boxlines_array(lsts, 113, rtfFont);
                lines1.Add(boxl);
                if (boxl == 1)
                {
                    linesBox1.Add(800); // 셀높이
                    totalLine1_over += 800;
                }
                else
                {
                    int call = boxl * 700 + 300;
                    linesBox1.Add(call);
                    totalLine1_over += call;
                }
            }

            // Second half: the same steps as above over sis2, filling kumul2s, lines2 and
            // linesBox2.
            for (int ho = 0; ho < sis2.Length; ho++)
            {
                string[] lsts = new string[6] { "", "", "", "", "", "" };
                for (int i = 0; i < 6; i++)
                {
                    List<string> kumuls = new List<string>();

                    sql = "Select huno, nayoung, shmd, yuil, huyear, huchasi From huhangsa where huno = " + sis2[ho][i] + wherestr;
                    cmd = new OleDbCommand(sql, con);
                    rd = cmd.ExecuteReader();
                    while (rd.Read())
                    {
                        bool isnotinsert = true;

                        // 반배제계산
                        if (isUsingBanBigo)
                        {
                            string[] hs = rd[4].ToString().Split(',');
                            foreach (string hs_1 in hs)
                            {
                                string hsa = hs_1 + "レ" + rd[2].ToString() + "ヲ"
                                    + rd[1].ToString() + "ヲ" + rd[5].ToString();
                                if (bigos.Contains(hsa))
                                {
                                    isnotinsert = false;
                                    break;
                                }
                            }
                        }
                        if (isnotinsert)
                        {
                            kumuls.Add(siil.conv_3_int(rd[0].ToString()) + "ロ"
                                + rd[1].ToString() + "ロ"
                                + rd[2].ToString() + "ロ"
                                + rd[3].ToString() + "ロ"
                                + rd[4].ToString() + "ロ");
                        }
                    }
                    rd.Close();

                    if (isUsingBanBigo)
                    {
                        foreach (KeyValuePair<string, string> b in banhbigo)
                        {
                            string[] hses = b.Value.Split('レ');
                            foreach (string hs in hses)
                            {
                                string[] hs2 = hs.Split('ロ');
                                if (hs2[0] == sis2[ho][i].ToString())
                                {
                                    kumuls.Add(hs);
                                }
                            }
                        }
                    }

                    bool useDay = false;
                    if (ayearsub == "0")
                    {
                        useDay = true;
                    }

                    string kumul_s = siil.set_day_nae(kumuls, false, useDay, "‣");
                    lsts[i] = kumul_s;
                    kumul2s.Add(kumul_s);
                }
                int boxl = siil.get_boxlines_array(lsts, 113, rtfFont);
                lines2.Add(boxl);
                if (boxl == 1)
                {
                    linesBox2.Add(800); // 셀높이
                    totalLine2_over += 800;
                }
                else
                {
                    int call = boxl * 700 + 300;
                    linesBox2.Add(call);
                    totalLine2_over += call;
                }
            }
            // Measurement for both halves is finished, so the font is released here.
            rtfFont.Dispose();

            /////////////////////////////
            // 높이, 폭 설정
            /////////////////////////////
            int over1 = 65855 - totalLine1_over;
            // over1 and over2 are the heights left over for each half; they can be negative when
            // the rows need more than the fixed total.
            int over2 = 65855 - totalLine2_over;
            // los collects the distinct row heights of the half; sorting makes los[i + 1] - los[i]
            // the step from one height level to the next.
            List<int> los = new List<int>();
            for (int jj = 0; jj < linesBox1.Count; jj++)
            {
                if (!los.Contains(linesBox1[jj]))
                {
                    los.Add(linesBox1[jj]);
                }
            }
            los.Sort();
            // Levelling pass: rows at the lowest height are raised to the next distinct height
            // while the budget covers it. Raised rows then count at the next level, so short rows
            // receive extra space first. If los holds one value, the loop body never runs.
            bool isRun = true;
            for (int i = 0; i < los.Count - 1; i++)
            {
                int gapi = los[i + 1] - los[i];
                int loc = 0;
                for (int j = 0; j < linesBox1.Count; j++)
                {
                    if (linesBox1[j] == los[i])
                    {
                        loc = loc + 1;
                    }
                }
                // loc rows sit at this level. If raising all of them by gapi fits in over1, each
                // is raised and the budget reduced; otherwise the rest of the budget is split
                // among them and levelling stops.
                if (loc * gapi <= over1)
                {
                    for (int j = 0; j < linesBox1.Count; j++)
                    {
                        if (linesBox1[j] == los[i])
                        {
                            // Per-row guard: once the budget cannot cover another step, isRun ends
                            // both loops with the remaining rows left at their height.
                            if (over1 - gapi > -1)
                            {
                                linesBox1[j] += gapi;
                                over1 -= gapi;
                            }
                            else
                            {
                                isRun = false;
                                break;
                            }
                        }
                    }
                }
                else
                {
                    // loc is at least 1 because los[i] came from linesBox1. For example, two rows
                    // at 800 with the next level 1700 and over1 = 1000: 2 × 900 exceeds 1000, so
                    // each row gains 500 and becomes 1300; the integer-division remainder is not
                    // used.
                    int gapp = over1 / loc;
                    for (int j = 0; j < linesBox1.Count; j++)
                    {
                        if (linesBox1[j] == los[i])
                        {
                            linesBox1[j] += gapp;
                        }
                    }
                    over1 = 0;
                    isRun = false;
                }
                // Leaves the outer loop as soon as the budget is spent or split.
                if (!isRun)
                {
                    break;
                }
            }

            // The same levelling for the second half; los is cleared and reused.
            los.Clear();
            for (int jj = 0; jj < linesBox2.Count; jj++)
            {
                if (!los.Contains(linesBox2[jj]))
                {
                    los.Add(linesBox2[jj]);
                }
            }
            los.Sort();
            isRun = true;
            for (int i = 0; i < los.Count - 1; i++)
            {
                int gapi = los[i + 1] - los[i];
                int loc = 0;
                for (int j = 0; j < linesBox2.Count; j++)
                {
                    if (linesBox2[j] == los[i])
                    {
                        loc = loc + 1;
                    }
                }
                if (loc * gapi <= over2)
                {
                    for (int j = 0; j < linesBox2.Count; j++)
                    {
                        if (linesBox2[j] == los[i])
                        {
                            if (over2 - gapi > -1)
                            {
                                linesBox2[j] += gapi;
                                over2 -= gapi;
                            }
                            else
                            {
                                isRun = false;
                                break;
                            }
                        }
                    }
                }
                else
                {
                    int gapp = over2 / loc;
                    for (int j = 0; j < linesBox2.Count; j++)
                    {
                        if (linesBox2[j] == los[i])
                        {
                            linesBox2[j] += gapp;
                        }
                    }
                    over2 = 0;
                    isRun = false;
                }
                if (!isRun)
                {
                    break;
                }
            }

            // 박스에 강제할당
            if (over1 > 100)
            {
                // A remainder above 100 is spread evenly over every row of the half; for example
                // 200 over 31 rows adds 6 to each and leaves 14 unused.
                int gapAll = over1 / linesBox1.Count;
                for (int j = 0; j < linesBox1.Count; j++)
                {
                    linesBox1[j] += gapAll;
                }
            }
            if (over2 > 100)
            {
                int gapAll = over2 / linesBox2.Count;
                for (int j = 0; j < linesBox2.Count; j++)
                {
                    linesBox2[j] += gapAll;
                }
            }

            // Every template fragment file shares this prefix; the suffixes pick the header
            // ("1pre"), table head ("2tablehead"), first row ("3row1"), other rows ("3row2") and
            // tail ("5tail").
            string pathstrs = @"./prt_db/sisucheck/haksa_s/sisucheck_pfdb_";
            // 읽어오기
            string preadStr = siil.get_fromfile(pathstrs + "2tablehead");
            // tags31 is the template for the first day row of each table, and tags32 is the
            // template for every later row.
            string tags31 = siil.get_fromfile(pathstrs + "3row1");
            string tags32 = siil.get_fromfile(pathstrs + "3row2");

            // strs accumulates the whole document, starting with the header fragment and the first
            // table head.
            StringBuilder strs = new StringBuilder(1000000);
            strs.Append(siil.get_fromfile(pathstrs + "1pre"));
            strs.Append(preadStr);
            string userinfo = IniControl.getIni(@".\usd.ini", "login", "user");
            string[] cs = userinfo.Split('_');
            // Whole-school output puts the school name from usd.ini plus "초등학교" into the header; a
            // grade filter puts "<grade>학년" there instead.
            if (wherestr == "")
            {
                strs.Replace("レ학교", IniControl.getIni(@".\usd.ini", "login", "ahak") + "초등학교");
            }
            else
            {
                strs.Replace("レ학교", ayearsub + "학년");
            }
            // Marks the first page as the first half and sets the title; these replacements run
            // before the second-half header is appended, so they touch only the first page.
            strs.Replace("レ날짜", "《 상반기 》");
            strs.Replace("レ시수표", "학사 일정표");

            string gfsts = IniControl.getIni(@".\printhml.ini", "gyangsic", "gfont");
            // The gfont value is split on "ロ" and indexes 0 to 6 are read, so it needs at least
            // seven fields or an IndexOutOfRangeException is thrown.
            string[] gfs = gfsts.Split('ロ');
            strs.Replace("レ폰트1", gfs[4]);
            strs.Replace("レ폰트2", gfs[0]);
            strs.Replace("レ폰트3", gfs[3]);
            strs.Replace("レ폰트4", gfs[1]);
            strs.Replace("レ폰트5", gfs[2]);
            strs.Replace("レ폰트6", "한컴돋움");
            strs.Replace("レ폰트7", gfs[3]);
            strs.Replace("レ폰트8", "한컴돋움");
            strs.Replace("レ배경색1", gfs[5]);
            strs.Replace("レ배경색2", gfs[6]);
            strs.Replace("10066431", "14803455");
            strs.Replace("15975859", "16442848");

            // Per-column placeholders in the row templates: a<n> takes the day of month, b<n>
            // takes the ay value, レ<n> takes the cell text, and レ보<n>a and レ보<n>b take the ids
            // from get_boderfill_nal and get_boderfill_nae.
            string[] hs_rep1 = new string[] { "a1", "a2", "a3", "a4", "a5", "a6" };
            string[] hs_rep2 = new string[] { "b1", "b2", "b3", "b4", "b5", "b6" };
            string[] hs_rep3 = new string[] { "レ1", "レ2", "レ3", "レ4", "レ5", "レ6" };
            string[] hs_rep4 = new string[] { "レ보1a", "レ보2a", "レ보3a", "レ보4a", "レ보5a", "レ보6a" };
            string[] hs_rep5 = new string[] { "レ보1b", "レ보2b", "レ보3b", "レ보4b", "レ보5b", "レ보6b" };
            // 결과치 테이블 구성
            bool isfirst = true;
            // tostr holds one row at a time. trc starts at 2 and is incremented before each row,
            // so day rows are numbered 3 to 33; vcs is the day of month printed in each cell, and
            // jd indexes kumul1s.
            StringBuilder tostr = new StringBuilder(10000);
            int trc = 2;
            int vcs = 1;
            int jd = 0;
            for (int i = 0; i < sis1.Length; i++)
            {
                // Only the first row uses tags31 and isfirst = true, which selects the first-row
                // id set in both border-fill methods.
                trc++;
                if (i != 0)
                {
                    tostr.Append(tags32);
                    isfirst = false;
                }
                else
                {
                    tostr.Append(tags31);
                    isfirst = true;
                }

                // 값가져오기
                string[] hs_colors = new string[6] { "", "", "", "", "", "" };
                // For each column, sm_md_haksa is read by day number. If several rows match, the
                // last one wins; if none match, bcolor and ay stay empty.
                string[] hs_ilsus = new string[6] { "", "", "", "", "", "" };
                for (int ii = 0; ii < 6; ii++)
                {
                    sql = "Select bcolor, ay From sm_md_haksa where mdno = " + sis1[i][ii];
                    cmd = new OleDbCommand(sql, con);
                    rd = cmd.ExecuteReader();
                    while (rd.Read())
                    {
                        hs_colors[ii] = rd[0].ToString();
                        hs_ilsus[ii] = rd[1].ToString();
                    }
                    rd.Close();
                }

                for (int ii = 0; ii < hs_rep3.Length; ii++)
                {
                    // A day number of 0 yields a blank cell: empty text, no day number, the
                    // "(b<n>)" text removed with its parentheses, and fixed fill ids 27 and 28.
                    if (sis1[i][ii] != 0)
                    {
                        tostr.Replace(hs_rep3[ii], siil.get_tag2("3", "3", kumul1s[jd]));
                        tostr.Replace(hs_rep1[ii], vcs.ToString());
                        tostr.Replace(hs_rep2[ii], hs_ilsus[ii]);
                        tostr.Replace(hs_rep4[ii], get_boderfill_nal(hs_colors[ii], hs_ilsus[ii], isfirst));
                        tostr.Replace(hs_rep5[ii], get_boderfill_nae(hs_colors[ii], hs_ilsus[ii], isfirst));
                    }
                    else
                    {
                        tostr.Replace(hs_rep3[ii], siil.get_tag2("3", "3", ""));
                        tostr.Replace(hs_rep1[ii], "");
                        tostr.Replace("(" + hs_rep2[ii] + ")", "");
                        tostr.Replace(hs_rep4[ii], "27");  // 공휴일바탕
                        tostr.Replace(hs_rep5[ii], "28");  // 공휴일안
                    }
                    // jd advances for blank columns too, matching kumul1s, which also received an
                    // entry for every column including zero days.
                    jd++;
                }
                // Sets the row height from the levelled linesBox1 value and the row index from
                // trc.
                tostr.Replace("レ높", linesBox1[i].ToString());
                tostr.Replace("レ로에", trc.ToString());
                vcs++;
                strs.Append(tostr);
                // Clearing tostr lets the next iteration start from an empty row template.
                tostr.Remove(0, tostr.Length);
            }

            // After 31 rows trc is 33, so "レ로카운트" becomes 34 and "レ엔드로" becomes 33; at this point
            // only the first table's placeholders exist in strs.
            int trcc = trc + 1;
            strs.Replace("レ로카운트", trcc.ToString());
            strs.Replace("レ엔드로", trc.ToString());

            // 하반기
            string pageSplits = "</TABLE><CHAR /></TEXT></P><P ColumnBreak=\"false\" PageBreak=\"true\" ParaShape=\"1\" Style=\"0\"><TEXT CharShape=\"1\">";
            // Closes the first table and opens a new paragraph with PageBreak="true", so the
            // second half starts on a new page.
            strs.Append(pageSplits);

            // The second header is filled in tostr before being appended, so the earlier
            // replacements on strs cannot reach it, and its placeholders are set separately.
            tostr.Append(preadStr);
            if (wherestr == "")
            {
                tostr.Replace("レ학교", IniControl.getIni(@".\usd.ini", "login", "ahak") + "초등학교");
            }
            else
            {
                tostr.Replace("レ학교", ayearsub + "학년");
            }
            tostr.Replace("レ날짜", "《 하반기 》");
            tostr.Replace("レ시수표", "학사 일정표");
            // Month labels 3 to 8 in the header become 9 to 12 and then 1 to 2; for example, the
            // column headed "7 월" on page one is headed "1 월" here.
            tostr.Replace("3 월", "9 월");
            tostr.Replace("4 월", "10 월");
            tostr.Replace("5 월", "11 월");
            tostr.Replace("6 월", "12 월");
            tostr.Replace("7 월", "1 월");
            tostr.Replace("8 월", "2 월");
            strs.Append(tostr);
            tostr.Remove(0, tostr.Length);

            // 결과치 테이블 구성
            trc = 2;
            // The counters restart so the second table's rows are numbered 3 to 33 and jd reads
            // kumul2s from its start.
            vcs = 1;
            jd = 0;
            for (int i = 0; i < sis2.Length; i++)
            {
                trc++;
                if (i != 0)
                {
                    tostr.Append(tags32);
                    isfirst = false;
                }
                else
                {
                    tostr.Append(tags31);
                    isfirst = true;
                }

                // 값가져오기
                string[] hs_colors = new string[6] { "", "", "", "", "", "" };
                string[] hs_ilsus = new string[6] { "", "", "", "", "", "" };
                for (int ii = 0; ii < 6; ii++)
                {
                    sql = "Select bcolor, ay From sm_md_haksa where mdno = " + sis2[i][ii];
                    cmd = new OleDbCommand(sql, con);
                    rd = cmd.ExecuteReader();
                    while (rd.Read())
                    {
                        hs_colors[ii] = rd[0].ToString();
                        hs_ilsus[ii] = rd[1].ToString();
                    }
                    rd.Close();
                }

                for (int ii = 0; ii < hs_rep3.Length; ii++)
                {
                    if (sis2[i][ii] != 0)
                    {
                        tostr.Replace(hs_rep3[ii], siil.get_tag2("3", "3", kumul2s[jd]));
                        tostr.Replace(hs_rep1[ii], vcs.ToString());
                        tostr.Replace(hs_rep2[ii], hs_ilsus[ii]);
                        tostr.Replace(hs_rep4[ii], get_boderfill_nal(hs_colors[ii], hs_ilsus[ii], isfirst));
                        tostr.Replace(hs_rep5[ii], get_boderfill_nae(hs_colors[ii], hs_ilsus[ii], isfirst));
                    }
                    else
                    {
                        tostr.Replace(hs_rep3[ii], siil.get_tag2("3", "3", ""));
                        tostr.Replace(hs_rep1[ii], "");
                        tostr.Replace("(" + hs_rep2[ii] + ")", "");
                        tostr.Replace(hs_rep4[ii], "27"); // 공휴일바탕
                        tostr.Replace(hs_rep5[ii], "28"); // 공휴일안
                    }
                    jd++;
                }
                tostr.Replace("レ높", linesBox2[i].ToString());
                tostr.Replace("レ로에", trc.ToString());
                vcs++;
                strs.Append(tostr);
                tostr.Remove(0, tostr.Length);
            }

            trcc = trc + 1;
            // Both halves have 31 rows, so the values match page one; only the second header still
            // holds these placeholders.
            strs.Replace("レ로카운트", trcc.ToString());
            strs.Replace("レ엔드로", trc.ToString());

            // The last query has already run, so the connection can be closed before the tail is
            // appended.
            con.Close();
            // The tail fragment closes the document structure opened by the header.
            strs.Append(siil.get_fromfile(pathstrs + "5tail"));

            // StreamWriter uses UTF-8 by default and overwrites any existing file; the relative
            // path requires an hwp folder under the working directory.
            StreamWriter writer = new StreamWriter(@"./hwp/학사일정표_세로.hwp");
            writer.Write(strs);
            writer.Close();
            // Process.Start with a file path opens the file with the program associated with its
            // extension.
            Process.Start(@".\hwp\학사일정표_세로.hwp");
        }

        /// <summary>
        /// Returns a border-fill id for a cell from its bcolor value (first argument) and ay value
        /// (second argument). A second argument of "일" or "토" is checked before any bcolor code.
        /// isfirst selects a separate id set for the table's first row. For example, a later row
        /// with "토" gives "23", and an unmatched code gives "7" on the first row or "8" on later
        /// rows.
        /// </summary>
        private string get_boderfill_nal(string ilsu, string yuil, bool isfirst)
        {
            if (isfirst)
            {
                if (yuil == "일")
                {
                    return "17";
                }
                else if (yuil == "토")
                {
                    return "21";
                }
                else if (ilsu == "3" || ilsu == "27")
                {
                    return "15";
                } // 종업식
                else if (ilsu == "0" || ilsu == "50" || ilsu == "31" || ilsu == "23")
                {
                    return "17";
                } // 공휴일
                else if (ilsu == "8" || ilsu == "9" || ilsu == "10"
                    || ilsu == "11" || ilsu == "12" || ilsu == "13" || ilsu == "30")
                {
                    return "15";
                } // 행사
                else
                {
                    return "7";
                }
            }
            else
            {
                if (yuil == "일")
                {
                    return "19";
                }
                else if (yuil == "토")
                {
                    return "23";
                }
                else if (ilsu == "3" || ilsu == "27" || ilsu == "26" || ilsu == "28")
                {
                    return "12";
                } // 종업식
                else if (ilsu == "0" || ilsu == "50" || ilsu == "31" || ilsu == "23")
                {
                    return "19";
                } // 공휴일
                else if (ilsu == "8" || ilsu == "9" || ilsu == "10"
                    || ilsu == "11" || ilsu == "12" || ilsu == "13" || ilsu == "30")
                {
                    return "12";
                } // 행사
                else
                {
                    return "8";
                }
            }
        }

        /// <summary>
        /// Same decision order as get_boderfill_nal but a different id for each case; each cell
        /// uses the two results together. For example, an ordinary first-row weekday gets "7" from
        /// get_boderfill_nal and "5" from this method.
        /// </summary>
        private string get_boderfill_nae(string ilsu, string yuil, bool isfirst)
        {
            if (isfirst)
            {
                if (yuil == "일")
                {
                    return "18";
                }
                else if (yuil == "토")
                {
                    return "22";
                }
                else if (ilsu == "3" || ilsu == "27")
                {
                    return "16";
                } // 종업식
                else if (ilsu == "0" || ilsu == "50" || ilsu == "31" || ilsu == "23")
                {
                    return "18";
                } // 공휴일
                else if (ilsu == "8" || ilsu == "9" || ilsu == "10"
                    || ilsu == "11" || ilsu == "12" || ilsu == "13" || ilsu == "30")
                {
                    return "16";
                } // 행사
                else
                {
                    return "5";
                }
            }
            else
            {
                if (yuil == "일")
                {
                    return "20";
                }
                else if (yuil == "토")
                {
                    return "24";
                }
                else if (ilsu == "3" || ilsu == "27" || ilsu == "26" || ilsu == "28")
                {
                    return "14";
                } // 종업식
                else if (ilsu == "0" || ilsu == "50" || ilsu == "31" || ilsu == "23")
                {
                    return "20";
                } // 공휴일
                else if (ilsu == "8" || ilsu == "9" || ilsu == "10"
                    || ilsu == "11" || ilsu == "12" || ilsu == "13" || ilsu == "30")
                {
                    return "14";
                } // 행사
                else
                {
                    return "6";
                }
            }
        }

        #region Windows Form Designer generated code

        /// <summary>사용 중인 모든 리소스를 정리합니다.</summary>
        protected override void Dispose(bool disposing)
        {
            // Owned components are released only on an explicit Dispose, not during finalization.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
        /// <summary>
        /// Creates button1, wired to button1_Click, and checkBox1, then sets the form's size and
        /// title.
        /// </summary>
        private void InitializeComponent()
        {
            this.button1 = new System.Windows.Forms.Button();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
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
            // checkBox1
            // 
            this.checkBox1.AutoSize = true;
            this.checkBox1.Location = new System.Drawing.Point(12, 12);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(84, 16);
            this.checkBox1.TabIndex = 1;
            this.checkBox1.Text = "해당학년용";
            this.checkBox1.UseVisualStyleBackColor = true;
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(334, 231);
            this.Controls.Add(this.checkBox1);
            this.Controls.Add(this.button1);
            this.Name = "Form1";
            this.Text = "연간시수책정표-학년용";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
