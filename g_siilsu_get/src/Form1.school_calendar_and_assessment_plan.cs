/*
 * Builds the data behind a printed school calendar, a statistics summary and a per-subject
 * assessment plan from Jet (.mdb) databases over OleDb. haksailjung_g reads week rows from ypone
 * and yptwo. It splits calendar and event rows at a threshold read from basesmmd. For each week it
 * returns, per weekday slot, a date, a colour value and a content text. The content text is
 * assembled from huhangsa rows, entries from get_banh_bigo and optional notes from the dan table.
 * get_tonggae and the suh_plan family return flat string lists; the suh_plan lists join their
 * fields with 'も'. The overloads without a connection open a fixed .mdb file in the working
 * directory, delegate to the overload that takes a connection, then close it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Data.OleDb;

using dravalio.schoolmaster.inicls;

namespace dravalio.schoolmaster.g_siilsu_get
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Each out array holds two parallel parts: index 0 comes from ypone with mdno/huno below
        /// the threshold, and index 1 from yptwo with values at or above it. Within a part, week i
        /// of j_weeksmmd_arr (slot dates), weekilsu_arr (slot colours) and weeknae_arr (six slot
        /// texts) lines up with week_arr[i] and monthh_arr[i]. Connm must already be open. An syear
        /// of "0" disables the per-grade column filter.
        /// </summary>
        public void haksailjung_g(string syear, out List<string[]>[] j_weeksmmd_arr, out List<string[]>[] weekilsu_arr, out List<string[]>[] weeknae_arr, out List<string>[] monthh_arr, out List<string>[] week_arr, OleDbConnection Connm)
        {
            // When hakg_toyuil is "1", the slot arrays get a sixth entry and the queries stop
            // excluding '토' rows; '일' rows are excluded in every case.
            bool bhakwe = false;
            if (IniControl.getIni(".\\printhml.ini", "set", "hakg_toyuil") == "1")
                bhakwe = true;

            // Only takes effect together with bhakwe. It switches the content query to one that
            // drops huha '7' rows and orders by huchasi as well.
            bool bhakwe_toyuil_print_zero = false;
            if (bhakwe && IniControl.getIni(".\\printhml.ini", "set", "toyuilp") == "0")
                bhakwe_toyuil_print_zero = true;

            List<string> dldl_md = new List<string>(12);
            List<string> dldl_md2 = new List<string>(12);
            monthh_arr = new List<string>[2]
            {
                dldl_md,
                dldl_md2
            };
            List<string> dldl_week = new List<string>(30);
            List<string> dldl_week2 = new List<string>(30);
            week_arr = new List<string>[2]
            {
                dldl_week,
                dldl_week2
            };
            // Filled by the count loops below, one entry per week row.
            List<int> dldl_count = new List<int>(12);
            List<int> dldl_count2 = new List<int>(12);
            List<int> week_btn_count = new List<int>(30);
            List<int> dclk_edit_btn_count = new List<int>(30);

            // pw and pm go into parallel lists, so index i of dldl_week and dldl_md describes the
            // same ypone row, in pw order.
            string listweek_s = "Select pw, pd, pm From ypone order by pw";
            OleDbCommand commSel = new OleDbCommand(listweek_s, Connm);
            OleDbDataReader dr_sel = commSel.ExecuteReader();
            while (dr_sel.Read())
            {
                dldl_week.Add(dr_sel[0].ToString());

                string mmddd_s = dr_sel[2].ToString();
                dldl_md.Add(mmddd_s);
            }
            dr_sel.Close();
            // Runs one COUNT query per row, so a pm value shared by four rows yields 4 at each of
            // those four positions. The (int) cast needs ExecuteScalar to return a boxed Int32.
            for (int i = 0; i < dldl_md.Count; i++)
            {
                listweek_s = "Select count(pm) From ypone Where pm = ?";
                commSel = new OleDbCommand(listweek_s, Connm);
                commSel.Parameters.AddWithValue("?", dldl_md[i]);
                dldl_count.Add((int)commSel.ExecuteScalar());
            }

            // Repeats the same read for yptwo, which feeds index 1 of week_arr and monthh_arr.
            listweek_s = "Select pw, pd, pm From yptwo order by pw";
            commSel = new OleDbCommand(listweek_s, Connm);
            dr_sel = commSel.ExecuteReader();
            while (dr_sel.Read())
            {
                dldl_week2.Add(dr_sel[0].ToString());

                string mmddd_s = dr_sel[2].ToString();
                dldl_md2.Add(mmddd_s);
            }
            dr_sel.Close();
            for (int i = 0; i < dldl_md2.Count; i++)
            {
                listweek_s = "Select count(pm) From yptwo Where pm = ?";
                commSel = new OleDbCommand(listweek_s, Connm);
                commSel.Parameters.AddWithValue("?", dldl_md2[i]);
                dldl_count2.Add((int)commSel.ExecuteScalar());
            }

            string[] yuils =
            {
                "월",
                "화",
                "수",
                "목",
                "금"
            };
            if (bhakwe)
            {
                yuils =
                    new string[6]
                    {
                        "월",
                        "화",
                        "수",
                        "목",
                        "금",
                        "토"
                    };
            }

            // The out arrays hold references to these lists. Adding to weekdl_arr1 and its
            // siblings later is therefore what fills the caller's results.
            List<string[]> weekdl_arr1 = new List<string[]>();
            List<string[]> weekdl_arr2 = new List<string[]>();
            j_weeksmmd_arr = new List<string[]>[2]
            {
                weekdl_arr1,
                weekdl_arr2
            };
            List<string[]> weekdl_arr1_ilsu = new List<string[]>();
            List<string[]> weekdl_arr2_ilsu = new List<string[]>();
            weekilsu_arr = new List<string[]>[2]
            {
                weekdl_arr1_ilsu,
                weekdl_arr2_ilsu
            };
            List<string[]> weekdl_arr1_nae = new List<string[]>();
            List<string[]> weekdl_arr2_nae = new List<string[]>();
            weeknae_arr = new List<string[]>[2]
            {
                weekdl_arr1_nae,
                weekdl_arr2_nae
            };
            List<string> weekmm_s = new List<string>(200);
            List<string> weekww_s = new List<string>(200);
            List<string> l_color_str = new List<string>(200);
            List<string> l_mmdd_str = new List<string>(200);
            List<string> weekmm_s2 = new List<string>(200);
            List<string> weekww_s2 = new List<string>(200);

            // set title of weeks
            string listJWeekSlot_s = "Select baseno From basesmmd where abase = '4'";
            // Reads the split threshold used by every later query in this method.
            OleDbCommand commmJWeekSlot = new OleDbCommand(listJWeekSlot_s, Connm);
            OleDbDataReader drJWeekSlot_sel = commmJWeekSlot.ExecuteReader();
            // The result of Read() is not checked; the first row's baseno becomes jweek_default.
            // It is concatenated into the SQL as literal text, so rows with mdno/huno below it go
            // to part 0 and the others to part 1.
            drJWeekSlot_sel.Read();
            string jweek_default = drJWeekSlot_sel[0].ToString();
            drJWeekSlot_sel.Close();
            string haknyun_andwhere = "";
            // For example, syear "3" produces " and y3 = '1'", which is appended to each huhangsa
            // query.
            if (syear != "0")
            {
                haknyun_andwhere = " and y" + syear + " = '1'";
            }
            List<string> tdly = new List<string>();
            // tdly and btd are used only when tdly is non-empty. tdly keys suppress matching
            // huhangsa rows, and btd values supply extra entries per date.
            Dictionary<string, string> btd = get_banh_bigo(Connm, syear, out tdly);
            bool btd_is = false;
            if (tdly != null && tdly.Count > 0)
            {
                btd_is = true;
            }

            // First pass over part 0: one date array and one colour array per week.
            for (int i = 0; i < dldl_week.Count; i++)
            {
                // Five slots by default and six when bhakwe is set. The Saturday filter in the
                // queries is lifted exactly when the arrays grow to six.
                string[] mmmd_begin = {
                    "",
                    "",
                    "",
                    "",
                    ""
                };
                string[] mmmd_color = {
                    "",
                    "",
                    "",
                    "",
                    ""
                };
                if (bhakwe)
                {
                    mmmd_begin =
                        new string[6]
                        {
                            "",
                            "",
                            "",
                            "",
                            "",
                            ""
                        };
                    mmmd_color =
                        new string[6]
                        {
                            "",
                            "",
                            "",
                            "",
                            "",
                            ""
                        };
                }
                // Each sm_md_haksa row of this week writes its amd into the date slot and its
                // bcolor into the colour slot chosen by yuilindex of ay. A later row for the same
                // day overwrites an earlier one, and slots without a row stay "".
                listJWeekSlot_s = "Select amd, bcolor, ay From sm_md_haksa Where mdno < " + jweek_default + " and atweek = ? and ay <> '일' and ay <> '토'";
                if (bhakwe)
                {
                    listJWeekSlot_s = "Select amd, bcolor, ay From sm_md_haksa Where mdno < " + jweek_default + " and atweek = ? and ay <> '일'";
                }
                commmJWeekSlot = new OleDbCommand(listJWeekSlot_s, Connm);
                commmJWeekSlot.Parameters.AddWithValue("?", dldl_week[i]);
                drJWeekSlot_sel = commmJWeekSlot.ExecuteReader();
                while (drJWeekSlot_sel.Read())
                {
                    string yuil_s = drJWeekSlot_sel[2].ToString();
                    mmmd_begin[yuilindex(yuil_s)] = drJWeekSlot_sel[0].ToString();
                    mmmd_color[yuilindex(yuil_s)] = drJWeekSlot_sel[1].ToString();
                }
                drJWeekSlot_sel.Close();

                // This runs after the colour fill, so a huhangsa row with huha '6' for the same
                // day replaces that slot's bcolor with "6".
                listJWeekSlot_s = "Select shmd, huha, yuil From huhangsa Where huha = '6' and huno < " + jweek_default + " and huweek = ? and yuil <> '일' and yuil <> '토'" + haknyun_andwhere + " order by sno";
                if (bhakwe)
                {
                    listJWeekSlot_s = "Select shmd, huha, yuil From huhangsa Where huha = '6' and huno < " + jweek_default + " and huweek = ? and yuil <> '일'" + haknyun_andwhere + " order by sno";
                }
                commmJWeekSlot = new OleDbCommand(listJWeekSlot_s, Connm);
                commmJWeekSlot.Parameters.AddWithValue("?", dldl_week[i]);
                drJWeekSlot_sel = commmJWeekSlot.ExecuteReader();
                while (drJWeekSlot_sel.Read())
                {
                    string yuil_s = drJWeekSlot_sel[2].ToString();
                    mmmd_color[yuilindex(yuil_s)] = "6";
                }
                drJWeekSlot_sel.Close();

                // Both lists are appended together, keeping week indexes aligned with dldl_week.
                weekdl_arr1.Add(mmmd_begin);
                weekdl_arr1_ilsu.Add(mmmd_color);
            }

            // set contents
            for (int i = 0; i < weekdl_arr1.Count; i++)
            {
                // Always six entries, even in five-slot mode, where the sixth stays "".
                string[] l_mmdd_nae =
                    new string[6]
                    {
                        "",
                        "",
                        "",
                        "",
                        "",
                        ""
                    };
                // A slot whose date is "" is still queried, with shmd = "".
                for (int j = 0; j < weekdl_arr1[i].Length; j++)
                {
                    List<string> arr_s = new List<string>();

                    // There are three variants. The default excludes '토' and orders by huno,
                    // huchasi, sno. With bhakwe it allows '토' and orders by huno, sno. When
                    // toyuilp is also "0" it drops huha '7' rows and orders by huno, huchasi, sno
                    // again.
                    listJWeekSlot_s = "Select huno, nayoung, shmd, yuil, huyear, huchasi From huhangsa where huno < " + jweek_default + " and shmd = ? and yuil <> '일' and yuil <> '토' " + haknyun_andwhere + " order by huno, huchasi, sno";
                    if (bhakwe)
                    {
                        listJWeekSlot_s = "Select huno, nayoung, shmd, yuil, huyear, huchasi From huhangsa where huno < " + jweek_default + " and shmd = ? and yuil <> '일'" + haknyun_andwhere + " order by huno, sno";
                        if (bhakwe_toyuil_print_zero)
                        {
                            listJWeekSlot_s = "Select huno, nayoung, shmd, yuil, huyear, huchasi From huhangsa where huha <> '7' and huno < " + jweek_default + " and shmd = ? and yuil <> '일'" + haknyun_andwhere + " order by huno, huchasi, sno";
                        }
                    }
                    commmJWeekSlot = new OleDbCommand(listJWeekSlot_s, Connm);
                    commmJWeekSlot.Parameters.AddWithValue("?", weekdl_arr1[i][j]);
                    drJWeekSlot_sel = commmJWeekSlot.ExecuteReader();
                    while (drJWeekSlot_sel.Read())
                    {
                        // A row is skipped as soon as one comma-separated part of huyear forms a
                        // key found in tdly. For huyear "1,2" it first checks
                        // "1レ"+shmd+"ヲ"+nayoung+"ヲ"+huchasi, then the "2レ" form, and stops at the
                        // first hit.
                        bool bcall_noskip = true;
                        if (btd_is)
                        {
                            string[] banhs_sel = drJWeekSlot_sel[4].ToString().Split(',');
                            foreach (string bansel in banhs_sel)
                            {
                                string banhsd = bansel + 'レ' + drJWeekSlot_sel[2].ToString() + 'ヲ' + drJWeekSlot_sel[1].ToString() + 'ヲ' + drJWeekSlot_sel[5].ToString();
                                if (tdly.Contains(banhsd))
                                {
                                    bcall_noskip = false;
                                    break;
                                }
                            }
                        }
                        if (bcall_noskip)
                        {
                            // Each kept row becomes conv_3_int(huno), nayoung, shmd, yuil and
                            // huyear, each followed by 'ロ'. Field 2 is therefore the date, the
                            // same position checked for btd entries below.
                            arr_s.Add(conv_3_int(drJWeekSlot_sel[0].ToString()) + 'ロ' + drJWeekSlot_sel[1].ToString() + 'ロ' + drJWeekSlot_sel[2].ToString() + 'ロ' + drJWeekSlot_sel[3].ToString() + 'ロ' + drJWeekSlot_sel[4].ToString() + 'ロ');
                        }
                    }
                    drJWeekSlot_sel.Close();
                    // btd values are 'レ'-separated entries with 'ロ'-separated fields. An entry is
                    // added after the database rows when its field 2 equals this slot's date, so
                    // each entry needs at least three fields.
                    if (btd_is)
                    {
                        foreach (var kv in btd)
                        {
                            string[] banhds = kv.Value.Split('レ');
                            foreach (string banhd in banhds)
                            {
                                string[] banhdry = banhd.Split('ロ');
                                if (banhdry[2] == weekdl_arr1[i][j])
                                {
                                    arr_s.Add(banhd);
                                }
                            }
                        }
                    }
                    {
                        // setdate_check is true only for syear "0". It is passed to set_day_nae
                        // together with the "∎" marker.
                        bool setdate_check = false;
                        if (syear == "0")
                        {
                            setdate_check = true;
                        }
                        string l_yk_nae = set_day_nae(arr_s, false, setdate_check, "∎");
                        // Trimming all trailing '\n' and then all trailing '\r' changes
                        // "a\r\n\r\n" to "a\r\n", and "a\r\n" to "a".
                        l_mmdd_nae[j] = l_yk_nae.TrimEnd(new char[] { '\n' }).TrimEnd(new char[] { '\r' });
                        // The ini value is read again for every slot. The dan notes for the slot's
                        // date are appended after a "\r\n", or fill the slot when its text is
                        // empty. Part 0 passes sunung as "", so the special sunung label never
                        // applies here.
                        if (IniControl.getIni(".\\printhml.ini", "set", "danchuk_cal") == "1")
                        {
                            // danchuk
                            string l_mmdd = weekdl_arr1[i][j];
                            if (l_mmdd != "")
                            {
                                string l_danchuk_nae = get_danchuk_nae("", l_mmdd, syear, "", Connm);
                                if (l_danchuk_nae != "")
                                {
                                    if (l_mmdd_nae[j] == "")
                                    {
                                        l_mmdd_nae[j] = l_danchuk_nae;
                                    }
                                    else
                                    {
                                        l_mmdd_nae[j] = l_mmdd_nae[j] + "\r\n" + l_danchuk_nae;
                                    }
                                }
                            }
                        }
                    }
                }
                weekdl_arr1_nae.Add(l_mmdd_nae);
            }
            // Second pass mirrors the first for yptwo weeks, with the threshold test reversed to
            // >=.
            for (int i = 0; i < dldl_week2.Count; i++)
            {
                string[] mmmd_begin = {
                    "",
                    "",
                    "",
                    "",
                    ""
                };
                string[] mmmd_color = {
                    "",
                    "",
                    "",
                    "",
                    ""
                };
                if (bhakwe)
                {
                    mmmd_begin =
                        new string[6]
                        {
                            "",
                            "",
                            "",
                            "",
                            "",
                            ""
                        };
                    mmmd_color =
                        new string[6]
                        {
                            "",
                            "",
                            "",
                            "",
                            "",
                            ""
                        };
                }
                listJWeekSlot_s = "Select amd, bcolor, ay From sm_md_haksa Where mdno >= " + jweek_default + " and atweek = ? and ay <> '일' and ay <> '토'";
                if (bhakwe)
                {
                    listJWeekSlot_s = "Select amd, bcolor, ay From sm_md_haksa Where mdno >= " + jweek_default + " and atweek = ? and ay <> '일'";
                }
                commmJWeekSlot = new OleDbCommand(listJWeekSlot_s, Connm);
                commmJWeekSlot.Parameters.AddWithValue("?", dldl_week2[i]);
                drJWeekSlot_sel = commmJWeekSlot.ExecuteReader();
                while (drJWeekSlot_sel.Read())
                {
                    string yuil_s = drJWeekSlot_sel[2].ToString();
                    mmmd_begin[yuilindex(yuil_s)] = drJWeekSlot_sel[0].ToString();
                    mmmd_color[yuilindex(yuil_s)] = drJWeekSlot_sel[1].ToString();
                }
                drJWeekSlot_sel.Close();

                listJWeekSlot_s = "Select shmd, huha, yuil From huhangsa Where huha = '6' and huno >= " + jweek_default + " and huweek = ? and yuil <> '일' and yuil <> '토'" + haknyun_andwhere + " order by sno";
                if (bhakwe)
                {
                    listJWeekSlot_s = "Select shmd, huha, yuil From huhangsa Where huha = '6' and huno >= " + jweek_default + " and huweek = ? and yuil <> '일'" + haknyun_andwhere + " order by sno";
                }
                commmJWeekSlot = new OleDbCommand(listJWeekSlot_s, Connm);
                commmJWeekSlot.Parameters.AddWithValue("?", dldl_week2[i]);
                drJWeekSlot_sel = commmJWeekSlot.ExecuteReader();
                while (drJWeekSlot_sel.Read())
                {
                    string yuil_s = drJWeekSlot_sel[2].ToString();
                    mmmd_color[yuilindex(yuil_s)] = "6";
                }
                drJWeekSlot_sel.Close();

                weekdl_arr2.Add(mmmd_begin);
                weekdl_arr2_ilsu.Add(mmmd_color);
            }
            // Builds the part 1 content texts the same way as part 0.
            for (int i = 0; i < weekdl_arr2.Count; i++)
            {
                string[] l_mmdd_nae =
                    new string[6]
                    {
                        "",
                        "",
                        "",
                        "",
                        "",
                        ""
                    };
                for (int j = 0; j < weekdl_arr2[i].Length; j++)
                {
                    List<string> arr_s = new List<string>();

                    listJWeekSlot_s = "Select huno, nayoung, shmd, yuil, huyear, huchasi From huhangsa where huno >= " + jweek_default + " and shmd = ? and yuil <> '일' and yuil <> '토' " + haknyun_andwhere + " order by huno, huchasi, sno";
                    if (bhakwe)
                    {
                        listJWeekSlot_s = "Select huno, nayoung, shmd, yuil, huyear, huchasi From huhangsa where huno >= " + jweek_default + " and shmd = ? and yuil <> '일'" + haknyun_andwhere + " order by huno, sno";
                        if (bhakwe_toyuil_print_zero)
                        {
                            listJWeekSlot_s = "Select huno, nayoung, shmd, yuil, huyear, huchasi From huhangsa where huha <> '7' and huno >= " + jweek_default + " and shmd = ? and yuil <> '일'" + haknyun_andwhere + " order by huno, huchasi, sno";
                        }
                    }
                    commmJWeekSlot = new OleDbCommand(listJWeekSlot_s, Connm);
                    commmJWeekSlot.Parameters.AddWithValue("?", weekdl_arr2[i][j]);
                    drJWeekSlot_sel = commmJWeekSlot.ExecuteReader();
                    while (drJWeekSlot_sel.Read())
                    {
                        bool bcall_noskip = true;
                        if (btd_is)
                        {
                            string[] banhs_sel = drJWeekSlot_sel[4].ToString().Split(',');
                            foreach (string bansel in banhs_sel)
                            {
                                string banhsd = bansel + 'レ' + drJWeekSlot_sel[2].ToString() + 'ヲ' + drJWeekSlot_sel[1].ToString() + 'ヲ' + drJWeekSlot_sel[5].ToString();
                                if (tdly.Contains(banhsd))
                                {
                                    bcall_noskip = false;
                                    break;
                                }
                            }
                        }
                        if (bcall_noskip)
                        {
                            arr_s.Add(conv_3_int(drJWeekSlot_sel[0].ToString()) + 'ロ' + drJWeekSlot_sel[1].ToString() + 'ロ' + drJWeekSlot_sel[2].ToString() + 'ロ' + drJWeekSlot_sel[3].ToString() + 'ロ' + drJWeekSlot_sel[4].ToString() + 'ロ');
                        }
                    }
                    drJWeekSlot_sel.Close();
                    if (btd_is)
                    {
                        foreach (var kv in btd)
                        {
                            string[] banhds = kv.Value.Split('レ');
                            foreach (string banhd in banhds)
                            {
                                string[] banhdry = banhd.Split('ロ');
                                if (banhdry[2] == weekdl_arr2[i][j])
                                {
                                    arr_s.Add(banhd);
                                }
                            }
                        }
                    }
                    {
                        bool setdate_check = false;
                        if (syear == "0")
                        {
                            setdate_check = true;
                        }
                        string l_yk_nae = set_day_nae(arr_s, false, setdate_check, "∎");
                        l_mmdd_nae[j] = l_yk_nae.TrimEnd(new char[] { '\n' }).TrimEnd(new char[] { '\r' });
                        if (IniControl.getIni(".\\printhml.ini", "set", "danchuk_cal") == "1")
                        {
                            // danchuk
                            string[] mlm = IniControl.getIni(".\\inis.ini", "ayear", "sunung").Split(new char[] { '.' });
                            string current_m = "";
                            if (mlm.Length >= 3)
                            {
                                current_m = mlm[0] + "." + mlm[1];
                            }
                            string l_mmdd = weekdl_arr2[i][j];
                            if (l_mmdd != "")
                            {
                                string l_danchuk_nae = get_danchuk_nae("", l_mmdd, syear, current_m, Connm);
                                if (l_danchuk_nae != "")
                                {
                                    if (l_mmdd_nae[j] == "")
                                    {
                                        l_mmdd_nae[j] = l_danchuk_nae;
                                    }
                                    else
                                    {
                                        l_mmdd_nae[j] = l_mmdd_nae[j] + "\r\n" + l_danchuk_nae;
                                    }
                                }
                            }
                        }
                    }
                }
                // Appended once per week, so weeknae_arr[1][i] lines up with weekilsu_arr[1][i].
                weekdl_arr2_nae.Add(l_mmdd_nae);
            }
        }
        /// <summary>
        /// Opens sm_md.mdb from the working directory only for the duration of the call.
        /// </summary>
        public List<string> get_tonggae()
        {
            OleDbConnection Conns = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=sm_md.mdb");
            Conns.Open();
            List<string> ret = get_tonggae(Conns);
            Conns.Close();
            return ret;
        }
        /// <summary>
        /// Always returns eight strings in a fixed order: hss[0], hss[1], their combined total, two
        /// ranges from jkm[1][2..5] with day counts jkm[1][14] and [15], and then three optional
        /// entries.
        /// </summary>
        public List<string> get_tonggae(OleDbConnection Connsmmd)
        {
            List<string> ret = new List<string>();
            string[][] jkm = get_juhaksailjung(Connsmmd);
            string[] hss = get_suupilsu_hakgi(Connsmmd, "0");

            string jrver_l = "";
            // An optional entry becomes "" when its day count is "0", so the list keeps its eight
            // positions.
            if (jkm[1][16] != "0")
            {
                jrver_l = conv_mmddlong_mmdd(jkm[1][6]) + "~" + conv_mmddlong_mmdd(jkm[1][7]) + "(" + jkm[1][16] + "일)";
            }
            string dngm_l = "";
            if (jkm[1][17] != "0")
            {
                dngm_l = conv_dangi_mmdd2(jkm[1][12]) + "(" + jkm[1][17] + "일)";
            }
            string sjm_l = "";
            if (jkm[1][18] != "0")
            {
                // Uses conv_dangi_mmdd2, so a '^'-joined value in jkm[1][13] also yields "" here.
                sjm_l = conv_dangi_mmdd2(jkm[1][13]) + "(" + jkm[1][18] + "일)";
            }
            ret.Add(hss[0]);
            ret.Add(hss[1]);
            ret.Add(get_yungansuupsisu(hss[0], hss[1]));
            // Produces "start~end(N일)", with each end shortened by conv_mmddlong_mmdd.
            ret.Add(conv_mmddlong_mmdd(jkm[1][2]) + "~" + conv_mmddlong_mmdd(jkm[1][3]) + "(" + jkm[1][14] + "일)");
            ret.Add(conv_mmddlong_mmdd(jkm[1][4]) + "~" + conv_mmddlong_mmdd(jkm[1][5]) + "(" + jkm[1][15] + "일)");
            ret.Add(jrver_l);
            ret.Add(dngm_l);
            ret.Add(sjm_l);
            return ret;
        }
        /// <summary>
        /// Keeps the text before the first '일' and turns "월 " into ".", so "M월 D일" becomes "M.D".
        /// Input without '일' is used whole.
        /// </summary>
        public string conv_mmddlong_mmdd(string mmdd)
        {
            return mmdd.Split(new char[] { '일' })[0].Replace("월 ", ".");
        }
        /// <summary>
        /// A '^'-joined value is listed piece by piece: "x_1^y_2" becomes "x(1),y(2)", and each
        /// piece needs a '_'. Otherwise the value must contain '~', and both ends are shortened.
        /// </summary>
        private string conv_dangi_mmdd(string mmdd)
        {
            string[] mmdd_l = mmdd.Split(new char[] { '^' });
            if (mmdd_l.Length > 1)
            {
                string ret = "";
                foreach (string ml in mmdd_l)
                {
                    string[] l2 = ml.Split(new char[] { '_' });
                    ret = ret + l2[0] + "(" + l2[1] + "),";
                }
                return ret.TrimEnd(new char[] { ',' });
            }
            else
            {
                string[] l2 = mmdd.Split(new char[] { '~' });
                return conv_mmddlong_mmdd(l2[0]) + "~" + conv_mmddlong_mmdd(l2[1]);
            }
        }
        /// <summary>
        /// Unlike conv_dangi_mmdd, a '^'-joined value returns "". A single range needs a '~',
        /// otherwise l2[1] is out of range.
        /// </summary>
        public string conv_dangi_mmdd2(string mmdd)
        {
            string[] l3 = mmdd.Split(new char[] { '^' });
            if (l3.Length > 1)
            {
                return "";
            }
            else
            {
                string[] l2 = mmdd.Split(new char[] { '~' });
                return conv_mmddlong_mmdd(l2[0]) + "~" + conv_mmddlong_mmdd(l2[1]);
            }
        }
        /// <summary>
        /// Adds two totals. "10" and "12" give "22". If either side is comma-separated, a single
        /// value is repeated six times and the sums are taken element by element over the first
        /// list's length. For example, "1,2,3,4,5,6" and "10" give "11,12,13,14,15,16". int.Parse
        /// throws on text that is not numeric.
        /// </summary>
        public string get_yungansuupsisu(string h1, string h2)
        {
            string[] a1 = h1.Split(',');
            string[] a2 = h2.Split(',');
            if (a1.Length == 1 && a2.Length == 1)
            {
                int b1 = int.Parse(h1);
                int b2 = int.Parse(h2);
                int c = b1 + b2;
                return c.ToString();
            }
            else
            {
                List<int> l1 = new List<int>();
                if (a1.Length > 1)
                {
                    foreach (string a in a1)
                    {
                        l1.Add(int.Parse(a));
                    }
                }
                else
                {
                    int b1 = int.Parse(h1);
                    l1.Add(b1);
                    l1.Add(b1);
                    l1.Add(b1);
                    l1.Add(b1);
                    l1.Add(b1);
                    l1.Add(b1);
                }
                List<int> l2 = new List<int>();
                if (a2.Length > 1)
                {
                    foreach (string a in a2)
                    {
                        l2.Add(int.Parse(a));
                    }
                }
                else
                {
                    int b1 = int.Parse(h2);
                    l2.Add(b1);
                    l2.Add(b1);
                    l2.Add(b1);
                    l2.Add(b1);
                    l2.Add(b1);
                    l2.Add(b1);
                }
                string ret = "";
                for (int i = 0; i < l1.Count; i++)
                {
                    int c = l1[i] + l2[i];
                    ret = ret + c.ToString() + ",";
                }
                return ret.TrimEnd(new char[] { ',' });
            }
        }

        /// <summary>
        /// With mmdd "", rows are selected by mdno placed directly into the SQL; otherwise md is
        /// bound as a parameter. Duplicate labels are dropped, keeping the first-seen order, and
        /// the rest are joined with "\r\n" minus the trailing break.
        /// </summary>
        private string get_danchuk_nae(string mdno, string mmdd, string syear, string sunung, OleDbConnection Connsmmd)
        {
            List<string> bigos = new List<string>();
            string dancheks_s = "";
            if (mmdd == "")
            {
                dancheks_s = "Select chasi, y0, md From dan Where mdno = " + mdno;
                if (syear != "0")
                {
                    dancheks_s = "Select chasi, y0, md From dan Where mdno = " + mdno + " and y" + syear + " = '1'";
                }
            }
            else
            {
                dancheks_s = "Select chasi, y0, md From dan Where md = ?";
                if (syear != "0")
                {
                    dancheks_s = "Select chasi, y0, md From dan Where md = ? and y" + syear + " = '1'";
                }
            }
            OleDbCommand commDC = new OleDbCommand(dancheks_s, Connsmmd);
            if (mmdd != "")
            {
                commDC.Parameters.AddWithValue("?", mmdd);
            }
            OleDbDataReader drDC_sel = commDC.ExecuteReader();
            while (drDC_sel.Read())
            {
                string yk_nae = "";
                if (sunung != "" && drDC_sel[2].ToString() == sunung)
                {
                    // Only the first character of chasi is parsed. A chasi of "25" gives 2 + 1 =
                    // 3, so the label names period 3.
                    int num_l = int.Parse(drDC_sel[0].ToString()[0].ToString()) + 1;
                    yk_nae = "▲수능일(" + num_l.ToString() + "교시부터)";
                }
                else
                {
                    // Every row not matching sunung gets a label from get_dan_nae_from_y0.
                    yk_nae = get_dan_nae_from_y0(drDC_sel[1].ToString(), drDC_sel[0].ToString(), syear);
                }
                if (!bigos.Contains(yk_nae))
                {
                    bigos.Add(yk_nae);
                }
            }
            drDC_sel.Close();
            string ret = "";
            foreach (string bigo in bigos)
            {
                ret = ret + bigo + "\r\n";
            }
            return ret.TrimEnd(new char[] { '\n' }).TrimEnd(new char[] { '\r' });
        }
        /// <summary>
        /// A grade summary from y0 appears only when syear is "0"; for a single grade, only the
        /// period text is shown.
        /// </summary>
        private string get_dan_nae_from_y0(string y0, string chasi, string syear)
        {
            if (syear == "0")
            {
                return "▲" + get_hakyun_hap(y0) + "(" + get_dan_chasi_fix(chasi) + "교시)";
            }
            else
            {
                return "▲" + get_dan_chasi_fix(chasi) + "교시";
            }
        }
        /// <summary>
        /// The exact list "1,2,3,4,5,6" gets the all-grades label. A list of at least five
        /// characters whose values rise by one is shortened, so "3,4,5" becomes "3~5학년". Other
        /// lists such as "1,3,5", shorter strings such as "1,2", and parse failures keep y0 as
        /// written.
        /// </summary>
        private string get_hakyun_hap(string y0)
        {
            if (y0 == "1,2,3,4,5,6")
            {
                return "전학년";
            }
            else if (y0.Length >= 5)
            {
                try
                {
                    bool jnsok = true;
                    string[] l3 = y0.Split(new char[] { ',' });
                    int h1 = int.Parse(l3[0]);
                    for (int q = 1; q < l3.Length; q++)
                    {
                        h1 = h1 + 1;
                        int h2 = int.Parse(l3[q]);
                        if (h1 != h2)
                        {
                            jnsok = false;
                            break;
                        }
                    }
                    if (jnsok)
                    {
                        return l3[0] + "~" + l3[l3.Length - 1] + "학년";
                    }
                    else
                    {
                        return y0 + "학년";
                    }
                }
                catch
                {
                    return y0 + "학년";
                }
            }
            else
            {
                return y0 + "학년";
            }
        }

        /// <summary>
        /// Opens suh_s.mdb from the working directory for one call to the connection overload.
        /// </summary>
        public List<string> suh_plan(string hakgi, List<string> subj, out int[] subj_num, bool sunchall)
        {
            OleDbConnection ConnS = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=suh_s.mdb");
            ConnS.Open();
            List<string> ret = suh_plan(hakgi, subj, out subj_num, sunchall, ConnS);
            ConnS.Close();
            return ret;
        }
        /// <summary>
        /// subj holds table names, which are placed into the SQL. The result is one flat list
        /// across subjects, and subj_num[i] counts the rows from subject i so the caller can slice
        /// the list. Each entry joins subject, sdan, anae, ayung, the period text, ayu and the
        /// processed sungchi with 'も'.
        /// </summary>
        public List<string> suh_plan(string hakgi, List<string> subj, out int[] subj_num, bool sunchall, OleDbConnection Conn_suhs)
        {
            string pilsungyear = IniControl.getIni(".\\suh.ini", "suhang", "psigi");
            string sungcode = IniControl.getIni(".\\suh.ini", "suhang", "sungcode");
            List<string> suhs = new List<string>(100);
            subj_num = new int[subj.Count];
            for (int i = 0; i < subj.Count; i++)
            {
                int num = 0;
                string subj_sel = subj[i];
                string sqlstrs = "Select sdan, anae, ayung, asigim, asigiw, ayu, sungchi From " + subj_sel + " where ahak = ? order by sno, sdan, asigim, asigiw";
                OleDbCommand commC1 = new OleDbCommand(sqlstrs, Conn_suhs);
                commC1.Parameters.AddWithValue("?", hakgi);
                OleDbDataReader drC1_sel = commC1.ExecuteReader();
                while (drC1_sel.Read())
                {
                    // The period text is "M월 W주" from asigim and asigiw, or just "M월" when psigi
                    // is "0".
                    string ilsy_str = drC1_sel[3].ToString() + "월 " + drC1_sel[4].ToString() + "주";
                    if (pilsungyear == "0")
                    {
                        ilsy_str = drC1_sel[3].ToString() + "월";
                    }

                    // When sunchall is false, only the text inside the leading brackets of each
                    // line is kept. "[A] x\r\n[B] y" becomes "A, B", and a line without brackets
                    // is kept whole. When sunchall is true and sungcode is "0", the text after the
                    // first ']' is kept and separated by blank lines, so the same input becomes
                    // "x\r\n\r\ny". In every other case sungchi is kept unchanged.
                    string ayus = drC1_sel[6].ToString();
                    if (!sunchall)
                    {
                        string l3 = "";
                        string[] a1 = ayus.Replace("\r\n", "レ").Split('レ');
                        foreach (string a2 in a1)
                        {
                            if (a2 != "")
                            {
                                string[] b1 = a2.Split(']');
                                string c = b1[0].TrimStart('[').Trim();
                                if (c.Length > 0)
                                {
                                    l3 = l3 + c + ", ";
                                }
                            }
                        }

                        // Trim removes the final space before TrimEnd drops the trailing comma.
                        ayus = l3.Trim().TrimEnd(new char[] { ',' });
                    }
                    else if (sungcode == "0")
                    {
                        string l3 = "";
                        string[] a1 = ayus.Replace("\r\n", "レ").Split('レ');
                        foreach (string a2 in a1)
                        {
                            if (a2 != "")
                            {
                                string[] b1 = a2.Split(']');
                                if (b1.Length >= 2)
                                {
                                    string c = b1[1].Trim();
                                    if (c.Length > 0)
                                    {
                                        l3 = l3 + c + "レ";
                                    }
                                }
                                else
                                {
                                    string c = b1[0].Trim();
                                    if (c.Length > 0)
                                    {
                                        l3 = l3 + c + "レ";
                                    }
                                }
                            }
                        }

                        ayus = l3.TrimEnd(new char[] { 'レ' }).Replace("レ", "\r\n\r\n").Trim();
                    }
                    suhs.Add(subj_sel + 'も' + drC1_sel[0].ToString() + 'も' + drC1_sel[1].ToString() + 'も' + drC1_sel[2].ToString() + 'も' + ilsy_str + 'も' + drC1_sel[5].ToString() + 'も' + ayus);
                    num = num + 1;
                }
                drC1_sel.Close();
                // A subject with no rows for this hakgi records 0.
                subj_num[i] = num;
            }
            return suhs;
        }
        public List<string> suh_plan_aweekt(string hakgi, List<string> subj, out int[] subj_num)
        {
            OleDbConnection ConnS = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=suh_s.mdb");
            ConnS.Open();
            List<string> ret = suh_plan_aweekt(hakgi, subj, out subj_num, ConnS);
            ConnS.Close();
            return ret;
        }
        /// <summary>
        /// Each entry starts with a key from conv_5wmdnum built from aweekt, asigim and asigiw, so
        /// Sort orders the entries by that key. subj_num still counts per subject, but the sorted
        /// list is no longer grouped by subject.
        /// </summary>
        public List<string> suh_plan_aweekt(string hakgi, List<string> subj, out int[] subj_num, OleDbConnection Conn_suhs)
        {
            List<string> suhs = new List<string>(100);
            subj_num = new int[subj.Count];
            for (int i = 0; i < subj.Count; i++)
            {
                int num = 0;
                string subj_sel = subj[i];
                string sqlstrs = "Select sdan, anae, ayung, asigim, asigiw, ayu, aweekt From " + subj_sel + " where ahak = ? order by sno, sdan, asigim, asigiw";
                OleDbCommand commC1 = new OleDbCommand(sqlstrs, Conn_suhs);
                commC1.Parameters.AddWithValue("?", hakgi);
                OleDbDataReader drC1_sel = commC1.ExecuteReader();
                while (drC1_sel.Read())
                {
                    // aweek, subj, mm, ww, sdan, anae, ayung, ayu
                    suhs.Add(conv_5wmdnum(drC1_sel[6].ToString(), drC1_sel[3].ToString(), drC1_sel[4].ToString()) + 'も' + subj_sel + 'も' + drC1_sel[3].ToString() + 'も' + drC1_sel[4].ToString() + 'も' + drC1_sel[0].ToString() + 'も' + drC1_sel[1].ToString() + 'も' + drC1_sel[2].ToString() + 'も' + drC1_sel[5].ToString());
                    num = num + 1;
                }
                drC1_sel.Close();
                subj_num[i] = num;
            }
            // With aweekt "3", asigim "3" and asigiw "2", the key is "03"+"03"+"2" = "03032".
            suhs.Sort();
            return suhs;
        }
        public List<string> suh_plan_aweekt_shot(string hakgi, List<string> subj, out int[] subj_num)
        {
            OleDbConnection ConnS = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=suh_s.mdb");
            ConnS.Open();
            List<string> ret = suh_plan_aweekt_shot(hakgi, subj, out subj_num, ConnS);
            ConnS.Close();
            return ret;
        }
        /// <summary>
        /// Same as suh_plan_aweekt, but it carries acha and summa in place of ayung and ayu.
        /// </summary>
        public List<string> suh_plan_aweekt_shot(string hakgi, List<string> subj, out int[] subj_num, OleDbConnection Conn_suhs)
        {
            List<string> suhs = new List<string>(100);
            subj_num = new int[subj.Count];
            for (int i = 0; i < subj.Count; i++)
            {
                int num = 0;
                string subj_sel = subj[i];
                string sqlstrs = "Select sdan, anae, acha, asigim, asigiw, summa, aweekt From " + subj_sel + " where ahak = ? order by sno, sdan, asigim, asigiw";
                OleDbCommand commC1 = new OleDbCommand(sqlstrs, Conn_suhs);
                commC1.Parameters.AddWithValue("?", hakgi);
                OleDbDataReader drC1_sel = commC1.ExecuteReader();
                while (drC1_sel.Read())
                {
                    // aweek, subj, mm, ww, sdan, anae, cha, summa
                    suhs.Add(conv_5wmdnum(drC1_sel[6].ToString(), drC1_sel[3].ToString(), drC1_sel[4].ToString()) + 'も' + subj_sel + 'も' + drC1_sel[3].ToString() + 'も' + drC1_sel[4].ToString() + 'も' + drC1_sel[0].ToString() + 'も' + drC1_sel[1].ToString() + 'も' + drC1_sel[2].ToString() + 'も' + drC1_sel[5].ToString());
                    num = num + 1;
                }
                drC1_sel.Close();
                subj_num[i] = num;
            }
            suhs.Sort();
            return suhs;
        }
        /// <summary>
        /// Pads only a one-character value: "7" becomes "07", while "" and "12" are returned
        /// unchanged.
        /// </summary>
        public string conv_2num(string a)
        {
            if (a.Length == 1)
            {
                return "0" + a;
            }
            else
            {
                return a;
            }
        }
        /// <summary>
        /// Month "1" maps to "13" and "2" to "14", so those months compare after "12" within the
        /// same week. A week text of two or more characters is used unpadded, and ww is appended as
        /// it is.
        /// </summary>
        private string conv_5wmdnum(string weekt, string mm, string ww)
        {
            string weeks = weekt;
            string months = mm;

            if (weekt.Length == 1)
            {
                weeks = "0" + weekt;
            }
            if (mm == "1")
            {
                months = "13";
            }
            else if (mm == "2")
            {
                months = "14";
            }
            else
            {
                months = conv_2num(mm);
            }
            return weeks + months + ww;
        }
        /// <summary>
        /// Opens suh_s.mdb and delegates to the overload taking a connection, closing the
        /// connection afterwards.
        /// </summary>
        public List<string> suh_plan2(string hakgi, List<string> subj, out int[] subj_num, bool sunchall)
        {
            OleDbConnection ConnS = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=suh_s.mdb");
            ConnS.Open();
            List<string> ret = suh_plan2(hakgi, subj, out subj_num, sunchall, ConnS);
            ConnS.Close();
            return ret;
        }
    }
}
