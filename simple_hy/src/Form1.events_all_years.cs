/*
 * Builds a term's event-status document in the HWP control from event data held in an Access
 * database. Event rows come from a g_siilsu_get.Form1 helper over one open OleDb connection and
 * are flattened into 'も'-separated lines, with a header line first. The lines, a term label and a
 * body text go to makedb_hangsa2, which fills axHwpCtrl1. Per-grade totals are then written into
 * $$ fields, summary cells are merged according to two flags, and ## field names are cleared. Form
 * state shared with other methods includes edit_filename, edit_adjmaxnum, edit_adjheight,
 * progressBar1, proplusvalue and title_oneline.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using HWPCONTROLLib;
using System.Media;
using dravalio.schoolmaster.g_siilsu_get;
using dravalio.schoolmaster.ss_mhangsa;

namespace dravalio.schoolmaster.simple_hy
{
    public sealed partial class Form1 : Form
    {
        // 행사문서 : 전년도
        public void p_hangsa2_allyear(string savefilename, int hakgi)
        {
            Cursor.Current = Cursors.WaitCursor;

            string yid, dbfile, title;
            System.Drawing.Graphics g = null;

            // Progress drawing on panel_progress is set up only for plain output (edit_filename
            // empty); in edit mode g stays null and is passed on as null.
            if (edit_filename == "")
            {
                g = panel_progress.CreateGraphics(); // 일반 출력용
            }

            get_yid_dbfile_name_by_pjj("", hakgi.ToString(), true, g, out yid, out dbfile, out title);

            // If no year id or database file name comes back, the method returns before any
            // database or document work.
            if (yid == "" || dbfile == "")
            {
                return;
            }

            this.Text = "행사현황2삽입중" +
                "행사현황2삽입중" +
                "행사현황2삽입중" +
                "행사현황2삽입중" +
                "행사현황2삽입중" +
                "행사현황2삽입중" +
                "행사현황2삽입중" +
                "행사현황2삽입중" +
                "행사현황2삽입중" +
                "행사현황2삽입중" +
                "행사현황2삽입중" +
                "행사현황2삽입중" +
                "행사현황2삽입중" +
                "행사현황2삽입중" +
                "행사현황2삽입중" +
                "행사현황2삽입중" +
                "행사현황2삽입중" +
                "행사현황2삽입중";

            // ============================
            // 행사내용 가져오기
            // ============================
            g_siilsu_get.Form1 ff = new g_siilsu_get.Form1(1);

            // When printhml.ini has monh1 = "1", apply_month_hangsa runs first and the database is
            // then read from the bin folder instead of the working folder.
            string ban_dbpath = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=sm_md.mdb";
            if (inicls.IniControl.getIni(".\\printhml.ini", "printform", "monh1") == "1")
            {
                apply_month_hangsa();
                ban_dbpath = @"Provider=Microsoft.Jet.OLEDB.4.0;Data Source=bin\\sm_md.mdb";
            }
            OleDbConnection banhnaeyong_dbconn = new OleDbConnection(ban_dbpath);

            // This one connection stays open for get_hangsa_info, max_gysi_hangsa and
            // get_banh_nae2, and is closed only after all three have run.
            banhnaeyong_dbconn.Open();

            Dictionary<string, string> hangsa_info1, hangsa_info2;
            string[][] hangsa_arr;
            List<string> dkey;
            ff.get_hangsa_info("0", hakgi, out hangsa_info1, out hangsa_info2, out hangsa_arr, out dkey, banhnaeyong_dbconn);
            // The two dictionaries are walked in this order, so every row from hangsa_info1 comes
            // before any row from hangsa_info2.
            Dictionary<string, string>[] hd_arr = new Dictionary<string, string>[] { hangsa_info1, hangsa_info2 };

            int hanggyo_count = ff.max_gysi_hangsa("0", banhnaeyong_dbconn);

            // Columns per grade never drop below 6; every row below pads or splits to exactly this
            // many cells.
            if (hanggyo_count < 6)
            {
                hanggyo_count = 6;
            }

            List<string> hangsa_arr_00 = new List<string>();

            // With 8 columns the header is fixed, numbered 11 to 68. Otherwise the loop numbers
            // from j = 0, so a count of 6 gives "월も날짜も행사명も10も11…15も20…65": 3 + 36 columns.
            if (hanggyo_count == 8)
            {
                hangsa_arr_00.Add("월も날짜も행사명も11も12も13も14も15も16も17も18も21も22も23も24も25も26も27も28も31も32も33も34も35も36も37も38も41も42も43も44も45も46も47も48も51も52も53も54も55も56も57も58も61も62も63も64も65も66も67も68");
            }
            else
            {
                string head0 = "월も날짜も행사명も";
                for (int i = 1; i < 7; i++)
                {
                    for (int j = 0; j < hanggyo_count; j++)
                    {
                        head0 += i.ToString() + j.ToString() + "も";
                    }
                }
                head0 = head0.TrimEnd('も');
                hangsa_arr_00.Add(head0);
            }

            foreach (Dictionary<string, string> dd in hd_arr)
            {
                foreach (KeyValuePair<string, string> kvp in dd)
                {
                    // Key parts: index 1 is the event name, index 2 a date whose part before '.'
                    // becomes the month, index 3 goes in parentheses. For a key "xレ행사レ3.2レ월",
                    // line0 is "3も3.2(월)も행사も". Each value part holds one grade.
                    string[] dkeys = kvp.Key.Split('レ');
                    string[] hvalues = kvp.Value.Split('レ');

                    string line0 = dkeys[2].Split('.')[0] + "も" + dkeys[2] + "(" + dkeys[3] + ")" + "も" + dkeys[1] + "も";
                    string line6 = "";

                    foreach (string hv in hvalues)
                    {
                        // A grade of "0" becomes hanggyo_count literal "0" cells.
                        if (hv == "0")
                        {
                            for (int i = 0; i < hanggyo_count; i++)
                            {
                                line6 += "0も";
                            }
                        }
                        else if (hv == "6")
                        {
                            line6 += "6";
                            for (int i = 0; i < hanggyo_count; i++)
                            {
                                line6 += "も";
                            }
                        }
                        else if (hv == "11")
                        {
                            line6 += "11";
                            for (int i = 0; i < hanggyo_count; i++)
                            {
                                line6 += "も";
                            }
                        }
                        else
                        {
                            // Any other grade is a comma list that must hold at least
                            // hanggyo_count items; "0" items become empty cells here, unlike the
                            // "0" case above.
                            string[] one = hv.Split(',');
                            for (int i = 0; i < hanggyo_count; i++)
                            {
                                if (one[i] != "0")
                                {
                                    line6 += one[i] + "も";
                                }
                                else
                                {
                                    line6 += "も";
                                }
                            }
                        }
                    }

                    // Every grade ends with 'も', and Split always returns at least one part, so
                    // line6 is never empty here; this drops only the last separator.
                    line6 = line6.Substring(0, line6.Length - 1);
                    string hangsaone = line0 + line6;
                    hangsa_arr_00.Add(hangsaone);
                }
            }

            string banh_nae_body = ff.get_banh_nae2("0", banhnaeyong_dbconn);
            
            ff.Dispose();
            banhnaeyong_dbconn.Close();

            string path = @"hdb/" + dbfile;
            // The hdb copy is made from the hdb2 template only when it does not exist yet, so an
            // existing hdb file is kept.
            if (!File.Exists(path))
            {
                File.Copy(@"hdb2/" + dbfile, path, true);
            }

            // ---------- 부가입력사항

            List<string> dkl = new List<string>();
            List<string> vall = new List<string>();
            // dkl and vall are matching label/value lists. A term of 0 gives an empty label,
            // otherwise e.g. "2학기".
            dkl.Add("○학기");

            string hakgi_to_disply = hakgi.ToString() + "학기";
            if (hakgi == 0)
            {
                hakgi_to_disply = "";
            }

            vall.Add(hakgi_to_disply);

            // --------- 여기까지

            int hangsa_num = 7;

            // The default of 7 is replaced by edit_adjmaxnum unless that is -1.
            if (edit_adjmaxnum != -1)
            {
                hangsa_num = edit_adjmaxnum;
            }

            bool adj_height = true;
            if (edit_filename != "")
            {
                adj_height = edit_adjheight; // 자동줄맞춤 사용여부
            }

            // Data rows only; the header line is not counted.
            int hangsaview_count = hangsa_arr_00.Count - 1;

            progressBar1.Maximum = 10 + hangsaview_count + hangsa_num;
            // con / Maximum is integer division. With Maximum 30, Value 0 gives 1; Value 5 gives
            // 25 / 30 = 0.
            int con = progressBar1.Maximum - progressBar1.Value;
            proplusvalue = con / progressBar1.Maximum;

            if (edit_filename != "")
            {
                // The maximum is raised as an event only in edit mode.
                FormSendEvent_max.Invoke(progressBar1.Maximum);
            }

            title_oneline = true;

            makedb_hangsa2(
                hangsa_arr_00,
                dbfile,
                "",
                dkl, vall,
                adj_height,
                hangsa_num,
                "월", "월", "1",
                "", null, null,
                edit_past_clipboard, edit_dell_clipboard, "",
                false,
                yid, "", null, null, 0, axHwpCtrl1, banh_nae_body, title, g,
                hanggyo_count);

            // g is disposed only after makedb_hangsa2, its last user.
            if (g != null) { g.Dispose(); }

            bool du_no = false;
            bool check_furn = false;
            // These are the third-to-last and second-to-last positions of row 0. They are compared
            // against every row, so all six rows are expected to share that length.
            int num_tamsal = hangsa_arr[0].Length - 3;
            int num_ohrae = hangsa_arr[0].Length - 2;
            string[] namds = new string[] { "$$11", "$$12", "$$13", "$$14", "$$15", "$$16" };

            // For each of fields $$11 to $$16 that exists, the cursor steps right cell by cell.
            // Each cell is named with its index appended (e.g. $$110, $$111) and gets the value,
            // with "0" written blank. hangsa_arr needs at least six rows.
            for (int i = 0; i < 6; i++)
            {
                if (axHwpCtrl1.MoveToField(namds[i]))
                {
                    for (int j = 0; j < hangsa_arr[i].Length; j++)
                    {
                        string nm = namds[i] + j.ToString();
                        axHwpCtrl1.Run("TableRightCell");
                        axHwpCtrl1.SetCurFieldName(nm);
                        axHwpCtrl1.PutFieldText(nm, fix_0_mu(hangsa_arr[i][j]));

                        // A flag turns true if any row has a non-zero value at its column.
                        if (j == num_tamsal && hangsa_arr[i][j] != "0")
                        {
                            du_no = true;
                        }

                        if (j == num_ohrae && hangsa_arr[i][j] != "0")
                        {
                            check_furn = true;
                        }
                    }
                }
            }

            // Neither column used: the $$h_a cell and the $$1i17 cell of each grade are merged
            // with their two right neighbours, and the label becomes 합계.
            if (du_no == false && check_furn == false)
            {
                string nm = "$$h_a";
                if (axHwpCtrl1.MoveToField(nm))
                {
                    axHwpCtrl1.Run("TableCellBlockExtendAbs");
                    axHwpCtrl1.Run("TableRightCell");
                    axHwpCtrl1.Run("TableRightCell");
                    axHwpCtrl1.Run("TableMergeCell");
                    axHwpCtrl1.PutFieldText(nm, "합계");

                    for (int i = 1; i < 7; i++)
                    {
                        string abc_h = "$$1" + i.ToString() + "17";
                        if (axHwpCtrl1.MoveToField(abc_h))
                        {
                            axHwpCtrl1.Run("TableCellBlockExtendAbs");
                            axHwpCtrl1.Run("TableRightCell");
                            axHwpCtrl1.Run("TableRightCell");
                            axHwpCtrl1.Run("TableMergeCell");
                        }
                    }
                }
            }
            else if (du_no == false || check_furn == false)
            {
                string nm = "$$h_a";
                if (axHwpCtrl1.MoveToField(nm))
                {
                    axHwpCtrl1.Run("TableCellBlockExtendAbs");
                    axHwpCtrl1.Run("TableRightCell");
                    axHwpCtrl1.Run("TableMergeCell");
                    string abcd = "A";
                    if (check_furn)
                    {
                        abcd = "B";
                    }
                    axHwpCtrl1.PutFieldText(nm, abcd);

                    for (int i = 1; i < 7; i++)
                    {
                        string abc_h = "$$1" + i.ToString() + "17";
                        if (axHwpCtrl1.MoveToField(abc_h))
                        {
                            axHwpCtrl1.Run("TableCellBlockExtendAbs");
                            axHwpCtrl1.Run("TableRightCell");
                            axHwpCtrl1.Run("TableMergeCell");
                        }
                    }
                }
            }

            // When at least one of the two columns is unused, the block from the $$h_h row down
            // seven rows gets its cell widths evened out. The cursor then goes to ##0.
            if (du_no == false || check_furn == false)
            {
                if (axHwpCtrl1.MoveToField("$$h_h"))
                {
                    axHwpCtrl1.Run("TableCellBlockExtendAbs");
                    axHwpCtrl1.Run("TableCellBlockRow");
                    for (int i = 0; i < 7; i++)
                    {
                        axHwpCtrl1.Run("TableLowerCell");
                    }

                    axHwpCtrl1.Run("TableDistributeCellWidth");
                    axHwpCtrl1.MoveToField("##0");
                }
            }

            // 칸벌 지우기 본체
            List<string> hydell = new List<string>();

            // Names ##i0 and ##i_2 to ##i_count are cleared for grades 1 to 6. A count of 6 gives
            // 6 × (1 + 5) = 36 names.
            for (int i = 1; i <= 6; i++)
            {
                hydell.Add("##" + i.ToString() + "0");
                for (int j = 2; j <= hanggyo_count; j++)
                {
                    hydell.Add("##" + i.ToString() + "_" + j.ToString());
                }
            }

            if (hydell != null)
            {
                foreach (string fd in hydell)
                {
                    axHwpCtrl1.RenameField(fd, "");
                }
            }

            // -----------------
            if (savefilename != "")
            {
                axHwpCtrl1.SaveAs(savefilename);
            }

            progressBar1.Value = progressBar1.Maximum;
            panel_progress.Visible = false;
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Maps "0" to an empty string, so zero counts print as blank cells; any other value, null
        /// included, is returned unchanged.
        /// </summary>
        private string fix_0_mu(string n)
        {
            if (n == "0")
            {
                return "";
            }
            return n;
        }
    }
}
