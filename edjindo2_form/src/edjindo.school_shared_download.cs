/*
 * Event handlers and helpers of the edjindo form that open editing dialogs, download a shared
 * Access database from the configured server, and move or detach rows of dataGridView1. Most edit
 * paths run in the same order: re_select_cells(true) and a backup (backup_temp or
 * backup_db_undoredo2) before the change, then load_data or re_load_data, then the flags
 * data_changed, data_changed_timesave and often jucha_changed are set so the rest of the form
 * knows there is unsaved work. The download paths fetch one file into the webdown folder and list
 * its subjects through get_hakgong_sjlist. After the user confirms, they hand the selection to
 * form_webserver.apply_webdown_chanhche_h and copy the file over changche_h.mdb. The fields ayear
 * and isjundam are shared by every path: isjundam switches subject naming and makes
 * get_hakgong_sjlist use its per-subject query instead of the per-grade one.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using dravalio.schoolmaster.inicls;
using dravalio.schoolmaster.smhamsu;
using dravalio.schoolmaster.apply_alldata;
using dravalio.schoolmaster.g_siilsu_get;
using dravalio.web_hamsu;
using dravalio.schoolmaster.edjindo2_form3;
using dravalio.schoolmaster.yeartime_cloudform_changche;
using System.Data.Common;
using dravalio.schoolmaster.subj_tong;
using dravalio.schoolmaster.sm_todaywork;

namespace dravalio.schoolmaster.edjindo2_form {
    public sealed partial class edjindo : Form {

        /// <summary>
        /// Opens pop_jujae_editform for the current term and the subject in comboBox1. The grid is
        /// reselected, backed up and reloaded only when the dialog reports Ee_changed_apply. Only
        /// then are the change flags raised, so a later save picks the edit up.
        /// </summary>
        private void button_jujae_Click(object sender, EventArgs e) {
            pop_jujae_editform popj = new pop_jujae_editform();
            popj.Ee_hakgi = get_hakgi();
            popj.Ee_subj = comboBox1.Text;
            popj.ShowDialog();
            bool changed = popj.Ee_changed_apply;
            popj.Dispose();
            if (changed == true) {
                Cursor.Current = Cursors.WaitCursor;
                re_select_cells(true);
                backup_temp();
                load_data();
                data_changed = true;
                data_changed_timesave = true;
                Cursor.Current = Cursors.Default;
            }
        }
        private void 학교공유진도표내려받기ToolStripMenuItem_Click(object sender, EventArgs e) {
            down_hakgongsj();
        }
        /// <summary>
        /// Downloads the shared database, lets the user choose how to apply it, and applies it. It
        /// stops at once when loginuserok() returns false.
        /// </summary>
        private void down_hakgongsj() {
            dravalio.schoolmaster.smhamsu.Class1 sclas = new dravalio.schoolmaster.smhamsu.Class1();
            if (sclas.loginuserok() == false) {
                return;
            }
            // The server folder comes from the gong_time key of the server section in inis.ini.
            // The same fixed file name is passed as both the remote and the local name, so the
            // file lands in .\webdown\ under that name.
            string server_dir = inicls.IniControl.getIni(".\\inis.ini", "server", "gong_time");
            string downfile = "0학기" + "-0-" + "창체";
            List<string> fmlist = new List<string>();
            fmlist.Add(downfile);
            form_webserver form_web = new form_webserver();
            dravalio.web_hamsu.Form1 form1_web = new dravalio.web_hamsu.Form1();
            if (form1_web.down_file_fromweb(server_dir, ".\\webdown\\", fmlist, fmlist, true, "0") == true) {
                string cc = "0";
                string hakjo = "";
                string ayear2 = ayear;
                // The year "0" makes get_hakgong_sjlist take its per-subject branch instead of
                // querying by ayear.
                if (isjundam) {
                    ayear2 = "0";
                }
                // An empty list means the downloaded file holds no usable rows. Both helper forms
                // are disposed, a message is shown, and nothing is applied.
                if (get_hakgong_sjlist(ayear2, "webdown\\" + downfile).Count == 0) {
                    form_web.Dispose();
                    form1_web.Dispose();
                    this.Cursor = Cursors.Default;
                    show_popup_message("학교공유진도가 존재하지 않습니다."
                        , kjuclass.Form1.image_selection.불가능
                        );
                    return;
                }
                pop_downhkagong popup = new pop_downhkagong();
                // pop_downhkagong decides cc and hakjo. Ee_jj "1" takes Ee_hh and the current
                // subject, "2" takes Ee_hh with an empty hakjo, and any other OK result keeps cc
                // at "0". Closing the dialog without OK returns before any data is touched.
                if (popup.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
                    if (popup.Ee_jj == "1") {
                        cc = popup.Ee_hh;
                        hakjo = comboBox1.Text;
                        if (isjundam) {
                            // Reorders the dash-separated subject text and expects at least three
                            // parts. For example, "AB-5-2" gives hjarr ["AB","5","2"] and hakjo
                            // "5A_2": the second part, then the first letter of the first part,
                            // then "_", then the third part.
                            string[] hjarr = comboBox1.Text.Split('-');
                            hakjo = hjarr[1] + hjarr[0][0].ToString() + "_" + hjarr[2];
                        }
                    }
                    else if (popup.Ee_jj == "2") {
                        cc = popup.Ee_hh;
                    }
                }
                else {
                    this.Cursor = Cursors.Default;
                    return;
                }
                this.Cursor = Cursors.WaitCursor;
                // The selection and temp backup are taken before apply_webdown_chanhche_h writes
                // the shared data, not after.
                re_select_cells(true);
                backup_temp();
                if (form_web.apply_webdown_chanhche_h(cc, false, true, hakjo) == true) {
                    form_web.Dispose();

                    this.Cursor = Cursors.WaitCursor;
                    // The apply_alldata form is built with code 508 and shown modally before
                    // set_ldb_fix is checked.
                    apply_alldata.Form1 applydb = new apply_alldata.Form1(508);//508
                    applydb.ShowDialog();
                    // When set_ldb_fix(false) returns true, reload_from is set and the form is
                    // closed.
                    if (set_ldb_fix(false) == true) {
                        reload_from = true;
                        this.Cursor = Cursors.Default;
                        Close();
                    }
                    show_popup_message("성공적으로 진도표를 다운받아서 적용하였습니다.   "
                        , kjuclass.Form1.image_selection.체크성공
                        );
                    // The grid is reloaded, the totals are recomputed, and all three change flags
                    // are set so the applied data counts as unsaved.
                    re_load_data();
                    set_tonghap_sisu();
                    jucha_changed = true;
                    data_changed = true;
                    data_changed_timesave = true;
                }
                else {
                    form_web.Dispose();
                }
                // Whether or not the apply succeeded, the downloaded file replaces changche_h.mdb
                // in the working folder. The copy overwrites any existing file.
                File.Copy("webdown\\" + downfile, "changche_h.mdb", true);
            }
            else {
                // When the download fails, a second check for the file on the server picks between
                // two messages: a failed download or a file that is not there.
                form_web.Dispose();
                if (form1_web.file_exist(server_dir + downfile) == true) {
                    show_popup_message("학교공유 진도표를 내려받는데 실패했습니다."
                        , kjuclass.Form1.image_selection.엑스표시
                        );
                } else {
                    show_popup_message("클라우드에 올라온 학교공유 진도표가 존재하지 않습니다."
                        , kjuclass.Form1.image_selection.엑스표시
                        );
                }
            }
            this.Cursor = Cursors.Default;
        }
        /// <summary>
        /// Silent form of the download. Instead of a choice dialog, it keeps only the listed
        /// subjects that also appear in the caller's sj_glist and applies them after one
        /// yes/no/cancel prompt.
        /// </summary>
        private void down_hakgongsj2(List<string> sj_glist) {
            dravalio.schoolmaster.smhamsu.Class1 sclas = new dravalio.schoolmaster.smhamsu.Class1();
            if (sclas.loginuserok() == false) {
                return;
            }
            // When the user is not isjundam, four fixed names are appended to the caller's own
            // list. The list passed in is changed in place.
            if (isjundam == false) {
                sj_glist.Add("자율활동");
                sj_glist.Add("동아리활동");
                sj_glist.Add("봉사활동");
                sj_glist.Add("진로활동");
            }
            string server_dir = inicls.IniControl.getIni(".\\inis.ini", "server", "gong_time");
            string downfile = "0학기" + "-0-" + "창체";
            List<string> fmlist = new List<string>();
            fmlist.Add(downfile);
            form_webserver form_web = new form_webserver();
            dravalio.web_hamsu.Form1 form1_web = new dravalio.web_hamsu.Form1();
            // The same file name and server folder as down_hakgongsj are used, so both paths read
            // and overwrite the same local copy.
            if (form1_web.down_file_fromweb(server_dir, ".\\webdown\\", fmlist, fmlist, true, "0") == true) {
                string ay = ayear;
                if (isjundam) {
                    ay = "0";
                }
                List<string> listjin = get_hakgong_sjlist(ay, "webdown\\" + downfile);
                string ls1 = "";
                string ls2 = "";
                // Each entry has the form "nameレcode". Entries found in sj_glist are split at レ.
                // Code "1" names go to ls1 and code "2" names go to ls2, each normalised by
                // get_fix_subjname_gong and followed by a comma. Entries without a code part, or
                // with any other code, are dropped.
                foreach (string ss in listjin) {
                    if (sj_glist.Contains(ss) == true) {
                        string[] subjarr = ss.Split('レ');
                        if (subjarr.Length >= 2) {
                            if (subjarr[1] == "1") {
                                ls1 = ls1 + get_fix_subjname_gong(subjarr[0]) + ",";
                            } else if (subjarr[1] == "2") {
                                ls2 = ls2 + get_fix_subjname_gong(subjarr[0]) + ",";
                            }
                        }
                    }
                }
                // Trailing commas are removed so each list reads like "a,b". When both lists are
                // empty, the method returns without asking the user.
                ls1 = ls1.TrimEnd(',');
                ls2 = ls2.TrimEnd(',');
                if ((ls1 + ls2) == "") {
                    form_web.Dispose();
                    form1_web.Dispose();
                    this.Cursor = Cursors.Default;
                    return;
                }
                // Yes continues to the apply step. No and Cancel both dispose the helper forms and
                // return, so they behave the same.
                kjuclass.Form1 f1 = new kjuclass.Form1(2, true, "학교공유 진도가 있습니다. 적용시키겠습니까?"
                    , "적용시킴", "적용안함", "취소", kjuclass.Form1.poptext_aligion.가운데
                    );
                f1.kju_margin_x = 20;
                f1.kju_image_view = true;
                f1.kju_image_size = new Size(40, 40);
                f1.kju_image = kjuclass.Form1.image_selection.도움말;
                // When setsize is true, the dialog is placed from the stored pr_point and pr_size.
                // Otherwise it uses the top-level control's current location and size.
                if (setsize) {
                    f1.kju_Parent_location = pr_point;
                    f1.kju_Parent_size = pr_size;
                } else {
                    f1.kju_Parent_location = this.TopLevelControl.Location;
                    f1.kju_Parent_size = this.TopLevelControl.Size;
                }
                f1.kju_X_move = -10;
                DialogResult dlr = f1.ShowDialog();
                if (dlr == System.Windows.Forms.DialogResult.Yes) {
                } else if (dlr == System.Windows.Forms.DialogResult.No) {
                    form_web.Dispose();
                    form1_web.Dispose();
                    this.Cursor = Cursors.Default;
                    return;
                } else if (dlr == System.Windows.Forms.DialogResult.Cancel) {
                    form_web.Dispose();
                    form1_web.Dispose();
                    this.Cursor = Cursors.Default;
                    return;
                }
                f1.Dispose();

                this.Cursor = Cursors.WaitCursor;

                // Each code group is applied in its own call, with "1" or "2" and its comma list.
                // A group with no names is skipped.
                if (ls1 != "") {
                    form_web.apply_webdown_chanhche_h("1", true, true, ls1);

                }
                if (ls2 != "") {
                    form_web.apply_webdown_chanhche_h("2", true, true, ls2);
                }

                // The downloaded file overwrites changche_h.mdb only on the successful-download
                // path.
                File.Copy("webdown\\" + downfile, "changche_h.mdb", true);
                form_web.Dispose();
                this.Cursor = Cursors.WaitCursor;
            }
            else {
                form_web.Dispose();
            }
            this.Cursor = Cursors.Default;
        }
        /// <summary>
        /// Merges the first two underscore parts and drops any parts after the third. For example,
        /// "5_A_x" gives "5A_x" and "a_b_c_d" gives "ab_c". A name with fewer than three parts is
        /// returned unchanged.
        /// </summary>
        private string get_fix_subjname_gong(string ss) {
            string[] subArr = ss.Split('_');
            if (subArr.Length >= 3) {
                return subArr[0] + subArr[1] + "_" + subArr[2];
            }
            return ss;
        }
        /// <summary>
        /// Public entry to the silent download. The ayear and isjundam fields are overwritten from
        /// ssyear ("0" sets isjundam, anything else clears it), and both stay changed on the form
        /// after the call.
        /// </summary>
        public void down_hakgongsj3(List<string> sj_glist, string ssyear) {
            ayear = ssyear;
            if (ssyear == "0") {
                isjundam = true;
            } else {
                isjundam = false;
            }
            down_hakgongsj2(sj_glist);
        }
        /// <summary>
        /// The two print menu handlers differ only in print_basuljul, which must be set before
        /// dodo_print is called.
        /// </summary>
        private void 바슬즐로구분해서출력ToolStripMenuItem_Click(object sender, EventArgs e) {
            print_basuljul = true;
            dodo_print();
        }
        private void 통합으로출력ToolStripMenuItem_Click(object sender, EventArgs e) {
            print_basuljul = false;
            dodo_print();
        }
        /// <summary>
        /// Opens the Jet 4.0 database named by dbpathname. An empty dbpathname falls back to
        /// changche_h.mdb in the working folder. The connection is opened only for the call to the
        /// overload below and closed afterwards.
        /// </summary>
        private List<string> get_hakgong_sjlist(string syear, string dbpathname) {
            string cb = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=changche_h.mdb";
            if (dbpathname != "") {
                cb = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + dbpathname;
            }
            OleDbConnection Conn = new OleDbConnection(cb);
            Conn.Open();
            List<string> value = get_hakgong_sjlist(syear, Conn);
            Conn.Close();
            return value;
        }
        /// <summary>
        /// Returns distinct "tableレy_h" strings. An empty syear is replaced by the ayear key of the
        /// login section in usd.ini.
        /// </summary>
        private List<string> get_hakgong_sjlist(string syear, OleDbConnection Conn) {
            if (syear == "") {
                syear = inicls.IniControl.getIni(".\\usd.ini", "login", "ayear");
            }
            List<string> subjlist2 = new List<string>();
            List<string> schoolgrade = new List<string>();
            List<string> sj_list123 = new List<string>();
            // For the year "0", the subject list comes from g_siilsu_get. For each entry that
            // contains "_", the first character of its first part goes to schoolgrade and the
            // second character goes to sj_list123, at the same index. For example, "5A_x" adds "5"
            // and "A".
            if (syear == "0") {
                g_siilsu_get.Form1 gsiilsu = new g_siilsu_get.Form1(1);
                subjlist2 = gsiilsu.jundam_subj_tablelist("");
                gsiilsu.Dispose();
                foreach (string ss in subjlist2) {
                    string[] subarr = ss.Split('_');
                    if (subarr.Length >= 2) {
                        schoolgrade.Add(subarr[0][0].ToString());
                        sj_list123.Add(subarr[0][1].ToString());
                    }
                }
            }

            List<string> alllist = new List<string>(100);
            List<string> tablelist = new List<string>();
            // Index 2 of each row in the OLE DB Tables schema rowset is the table name. Names
            // containing TMPCLP are left out.
            DataTable userTable = Conn.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, new object[] { null, null, null, "TABLE" });
            for (int i = 0; i < userTable.Rows.Count; i++) {
                string dbnames = userTable.Rows[i].ItemArray[2].ToString();
                if (dbnames.Contains("TMPCLP") == false) {
                    tablelist.Add(dbnames);
                }
            }
            // Per-grade branch: each table is queried for y_h where the column y plus syear equals
            // '1', ordered by sp1. With syear "3" the filter column is [y3]. A duplicate string is
            // added only once.
            if (syear != "0") {
                foreach (string ss in tablelist) {
                    OleDbCommand cmd1 = new OleDbCommand("Select y_h From [" + ss + "] Where [y" + syear + "] = '1' order by sp1", Conn);
                    OleDbDataReader reader1 = cmd1.ExecuteReader();
                    while (reader1.Read()) {
                        string ss2 = ss + "レ" + reader1[0].ToString();
                        if (alllist.Contains(ss2) == false) {
                            alllist.Add(ss2);
                        }
                    }
                    reader1.Close();
                }
            } else {
                // Per-subject branch: the table's first character is compared with every
                // sj_list123 entry. Each match runs a query on the grade column of that entry, so
                // one table can be read several times. For example, subjlist2 entry "5A_x" with
                // y_h "2" yields "5_A_xレ2", which get_fix_subjname_gong later turns back into
                // "5A_x".
                foreach (string ss in tablelist) {
                    string az = ss[0].ToString();
                    for (int i = 0; i < sj_list123.Count; i++) {
                        if (sj_list123[i] == az) {
                            OleDbCommand cmd1 = new OleDbCommand("Select y_h From [" + ss + "] Where [y" + schoolgrade[i] + "] = '1' order by sp1", Conn);
                            OleDbDataReader reader1 = cmd1.ExecuteReader();
                            while (reader1.Read()) {
                                string ss2 = subjlist2[i][0].ToString() + "_" + subjlist2[i].Substring(1) + "レ" + reader1[0].ToString();
                                if (alllist.Contains(ss2) == false) {
                                    alllist.Add(ss2);
                                }
                            }
                            reader1.Close();
                        }
                    }
                }
            }
            return alllist;
        }
        /// <summary>
        /// save_regi runs first, and then each file in backup_file_arr is copied into a bin folder,
        /// overwriting older copies. After that, the 12-term view opens with the subject list, the
        /// selected index and the totals. This form stays hidden while that modal dialog is open.
        /// </summary>
        private void button12hak_Click(object sender, EventArgs e) {
            save_regi();
            if (Directory.Exists("bin") == false) {
                Directory.CreateDirectory("bin");
            }
            foreach (string ss in backup_file_arr) {
                File.Copy(ss, "bin/" + ss, true);
            }
            List<string> subjlist = new List<string>();
            for (int i = 0; i < comboBox1.Items.Count; i++) {
                subjlist.Add(comboBox1.Items[i].ToString());
            }
            this.Visible = false;
            Form_12hakgiview hak12 = new Form_12hakgiview();
            hak12.Ee_subidx = comboBox1.SelectedIndex;
            hak12.Ee_subjlist = subjlist;
            hak12.Isjundam = isjundam;
            if (isjundam) {
                hak12.E_halgong_list = halgong_list;
            }
            hak12.Ee_schoolsisu = tong_schoolsisu;
            hak12.ShowDialog();
            this.Visible = true;
            bool changed = hak12.Ee_changed;
            bool changed2 = hak12.Ee_changed_saved;
            hak12.Dispose();
            // When the view reports changes, the grid is backed up through backup_db_undoredo2 and
            // reloaded as an unsaved edit.
            if (changed == true) {
                re_select_cells(true);
                backup_db_undoredo2();
                Cursor.Current = Cursors.WaitCursor;
                load_data();
                data_changed = true;
                do_setchasi = true;
                data_changed_timesave = true;
                set_tonghap_sisu();
                Cursor.Current = Cursors.Default;
            }
            // This check runs after the one above, so when the view reports both flags,
            // data_changed ends up false while jucha_changed is set.
            if (changed2 == true) {
                data_changed = false;
                jucha_changed = true;
            }
        }
        /// <summary>
        /// Checked means single-line rows: height 23, no auto-sizing and default wrapping.
        /// Unchecked means height 30, AllCells auto-sizing and wrapped Column2 text. The grid is
        /// rebuilt only when stok is true.
        /// </summary>
        private void checkBox_oneline_CheckedChanged(object sender, EventArgs e) {
            if (checkBox_oneline.Checked == true) {
                dataGridView1.RowTemplate.Height = 23;
                dataGridView1.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.None;
                DataGridViewCellStyle xtdcs = new DataGridViewCellStyle();
                xtdcs.WrapMode = DataGridViewTriState.NotSet;
                this.Column2.DefaultCellStyle = xtdcs;
                if (stok == true) {
                    re_load_data();
                }
            } else {
                dataGridView1.RowTemplate.Height = 30;
                dataGridView1.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
                DataGridViewCellStyle xtdcs = new DataGridViewCellStyle();
                xtdcs.WrapMode = DataGridViewTriState.True;
                this.Column2.DefaultCellStyle = xtdcs;
                if (stok == true) {
                    re_load_data();
                }
            }
        }
        /// <summary>
        /// The choice is saved in Click, not CheckedChanged, so assigning Checked from code changes
        /// the layout without writing to smm.ini. The value stored is "1" for checked and "0"
        /// otherwise.
        /// </summary>
        private void checkBox_oneline_Click(object sender, EventArgs e) {
            string savevalue = "0";
            if (checkBox_oneline.Checked == true) {
                savevalue = "1";
            }
            inicls.IniControl.setIni(".\\smm.ini", "subjindo", "oneline", savevalue);
        }

        /// <summary>
        /// Not available when isjundam is set. The two tempset.ini values are written before the
        /// edjindo2_form3 form is created, and ayear is passed to it.
        /// </summary>
        private void 학교공유진도표설정ToolStripMenuItem_Click(object sender, EventArgs e) {
            if (isjundam) {
                show_popup_message("본 기능은 담임에게만 제공됩니다."
                    , kjuclass.Form1.image_selection.불가능
                    );
                return;
            }
            inicls.IniControl.setIni(".\\tempset.ini", "set", "goga", "1");
            inicls.IniControl.setIni(".\\tempset.ini", "set", "goga2", comboBox1.Text);
            edjindo2_form3.edjindo edjindoform = new edjindo2_form3.edjindo();
            edjindoform.Ee_ayear = ayear;
            edjindoform.ShowDialog();
        }

        /// <summary>
        /// Only a superuser can change this combo. Everyone else gets one of two messages, chosen
        /// by geinuser, and focus moves to button1 with gumjung_copy reset to false.
        /// </summary>
        private void comboBox_gumjung_MouseDown(object sender, MouseEventArgs e) {
            if (superuser == false) {
                if (geinuser == true) {
                    show_popup_message2("검정교과는 여기에서 바꿀 수 없습니다. \r\n검정교과는 메인화면에서 오른쪽 위에 있는 《환경설정》에서 바꾼 다음 《진도표업데이트》를 하시면 됩니다."
                        , kjuclass.Form1.image_selection.체크성공
                        );
                } else {
                    show_popup_message2("검정교과는 여기에서 바꿀 수 없습니다. 《진도표업데이트》를 하시면 자동으로 학교에서 설정한 검정교과로 바뀌어 적용이됩니다.\r\n"
                        + "★★ 진도표업데이트 후에도 검정교과종류가 다른 경우는 교육과정 담당자로 로그인하셔서 《검정교과설정》에서 바꾸시기 바랍니다."
                        , kjuclass.Form1.image_selection.체크성공
                        );
                }
                gumjung_copy = false;
                button1.Focus();
            }
        }

        private void 주제통합에서제외ToolStripMenuItem_Click(object sender, EventArgs e) {
            outlist_jujaetinghap_sj();
        }
        /// <summary>
        /// Removes the selected topic-linked rows from their linking. It refuses when isjundam is
        /// set, when no selected row has is_hjg "2", or when the confirm dialog is not OK. The
        /// backup is taken only after all three checks pass.
        /// </summary>
        private void outlist_jujaetinghap_sj() {
            if (isjundam) {
                show_popup_message("전담교사는 본 메뉴를 사용할 수 없습니다."
                    , kjuclass.Form1.image_selection.체크성공
                    );
                return;
            }
            List<string> senolist = get_jujaetonghal_senolist();
            if (senolist.Count == 0) {
                show_popup_message("선택한 진도에는 주제통합으로 선택된 진도가 없습니다."
                    , kjuclass.Form1.image_selection.체크성공
                    );
                return;
            }
            pop_confirm_outlist pcol = new pop_confirm_outlist();
            if (pcol.ShowDialog() != DialogResult.OK) {
                pcol.Dispose();
                return;
            }
            pcol.Dispose();
            re_select_cells(true);
            backup_temp();
            subj_tong.popup_subj_edit psw = new subj_tong.popup_subj_edit(1);
            // Each collected value is passed separately to outlist_jujae for the current term.
            // After that, fix_jujaetong_subj_jindo_new runs once over the whole term.
            foreach (string ss in senolist) {
                psw.outlist_jujae("", ss, false, false, get_hakgi());
            }
            psw.Dispose();
            if (isjundam == false) {
                Cursor.Current = Cursors.WaitCursor;
                subj_tong.popup_subj_edit psw1 = new subj_tong.popup_subj_edit(1);
                psw1.fix_jujaetong_subj_jindo_new(get_hakgi(), "", false);
                psw1.Dispose();
                Cursor.Current = Cursors.Default;
            }
            // The same code-508 apply step and set_ldb_fix check as the download path run before
            // the reload. do_setchasi is cleared while the other flags are set.
            apply_alldata.Form1 applydb = new apply_alldata.Form1(508);//508
            applydb.ShowDialog();
            applydb.Dispose();
            if (set_ldb_fix(false) == true) {
                reload_from = true;
                Close();
            }
            load_data();
            jucha_changed = true;
            data_changed = true;
            do_setchasi = false;
            data_changed_timesave = true;
            set_tonghap_sisu();
        }
        /// <summary>
        /// Collects the xcolumn_spi text of each selected row whose is_hjg value is "2". rets holds
        /// the row indexes already taken, so a row with several selected cells adds only one value.
        /// The values come back in selection order.
        /// </summary>
        private List<string> get_jujaetonghal_senolist() {
            List<int> rets = new List<int>();
            List<string> subjarr = new List<string>();
            DataGridViewSelectedCellCollection cxs = dataGridView1.SelectedCells;
            for (int i = 0; i < cxs.Count; i++) {
                int rr = cxs[i].RowIndex;
                if (is_hjg(rr) == "2") {
                    if (rets.Contains(rr) == false) {
                        rets.Add(rr);
                        subjarr.Add(dataGridView1[xcolumn_spi, rr].FormattedValue.ToString());
                    }
                }
            }
            return subjarr;
        }
        /// <summary>
        /// Uses only the first selected cell. For isjundam, a subject such as "X-5-1" splits into
        /// subject "X" and year "5", but only when there are at least three parts.
        /// </summary>
        private void 차시학습바로가기ToolStripMenuItem_Click(object sender, EventArgs e) {
            if (dataGridView1.SelectedCells.Count == 0) {
                return;
            }
            int rr = dataGridView1.SelectedCells[0].RowIndex;
            int cc = dataGridView1.SelectedCells[0].ColumnIndex;
            if (rr < 0 || cc < 0) {
                return;
            }
            string hakgi = get_hakgi();
            string subj = comboBox1.Text;
            string syear = ayear;
            if (isjundam) {
                string[] ss1 = subj.Split('-');
                if (ss1.Length >= 3) {
                    subj = ss1[0];
                    syear = ss1[1];
                }
            }
            // For the combined subject, the real subject is read from Column10 of that row with a
            // fixed suffix added.
            if (subj == "통합") {
                subj = dataGridView1["Column10", rr].FormattedValue.ToString() + "생";
            }
            if (syear == "" || subj == "") {
                MessageBox.Show("해당 항목은 차시학습이 지원되지 않습니다.");
                return;
            }
            // The date, period, content and lesson values are read from Column1, Column2, Column5
            // and Column3 of the same row and handed to open_chasi_haksup.
            string mmdd = dataGridView1["Column1", rr].FormattedValue.ToString();
            string gyosi = dataGridView1["Column2", rr].FormattedValue.ToString();
            string jindo = dataGridView1["Column5", rr].FormattedValue.ToString();
            string chasi = dataGridView1["Column3", rr].FormattedValue.ToString();
            sm_todaywork.Form1 sww = new sm_todaywork.Form1(1);
            sww.open_chasi_haksup(syear, hakgi, subj,
                mmdd, gyosi, jindo, chasi);
            sww.Dispose();
        }
        /// <summary>
        /// Builds "grade_subject" keys for pop_gumjungview. For isjundam, each combo item is split
        /// at '-', and the item is kept only when the first character of its subject part is one of
        /// eight fixed characters. For example, "수학-4-2" gives "4_수학". Duplicates are skipped.
        /// </summary>
        private void button7_Click_1(object sender, EventArgs e) {
            List<string> subjlist = new List<string>();
            if (isjundam) {
                for (int i = 0; i < comboBox1.Items.Count; i++) {
                    string[] subarr = comboBox1.Items[i].ToString().Split('-');
                    string sub0 = subarr[0][0].ToString();
                    if (sub0 == "실" || sub0 == "체" || sub0 == "음" || sub0 == "미"
                        || sub0 == "영" || sub0 == "사" || sub0 == "수" || sub0 == "과") {
                        string ss = subarr[1] + "_" + subarr[0];
                        if (subjlist.Contains(ss) == false) {
                            subjlist.Add(ss);
                        }
                    }
                }
                // When no item passes the filter, a message is shown and the dialog is not opened.
                if (subjlist.Count == 0) {
                    show_popup_message("선생님께서 맡은 과목에는 검정교과서가 없습니다."
                        , kjuclass.Form1.image_selection.체크성공
                        );
                    return;
                }
            } else {
                // For a homeroom user, seven fixed subjects are listed for ayear, plus one more
                // for years 5 and 6. Years 1 and 2 return before the dialog opens.
                subjlist.Add(ayear + "_사회");
                subjlist.Add(ayear + "_수학");
                subjlist.Add(ayear + "_과학");
                subjlist.Add(ayear + "_체육");
                subjlist.Add(ayear + "_음악");
                subjlist.Add(ayear + "_미술");
                subjlist.Add(ayear + "_영어");
                if (ayear == "5" || ayear == "6") {
                    subjlist.Add(ayear + "_실과");
                } else if (ayear == "1" || ayear == "2") {
                    return;
                }
            } 
            pop_gumjungview pgv = new pop_gumjungview();
            pgv.Ee_subj = subjlist;
            pgv.ShowDialog();
            pgv.Dispose();
        }

        /// <summary>
        /// The current flags are saved first so a cancelled dialog can put them back. Pending edits
        /// are written by save_db before either add dialog opens, and the combined subject also
        /// gets its weekly schedule rebuilt.
        /// </summary>
        private void button_addsj_Click(object sender, EventArgs e) {
            bool save_data_changed = data_changed;
            bool save_jucha_changed = jucha_changed;
            re_select_cells(true);
            backup_temp();
            if (data_changed == true) {
                save_db();
                if (comboBox1.Text == "통합") {
                    if (data_changed || jucha_changed) {
                        apply_alldata.Form1 applydb = new apply_alldata.Form1("1");
                        applydb.set_jucha_jindo_new_subj(get_hakgi(), "통");
                        applydb.Dispose();
                    }
                }
            }
            // After OK, the grid is reloaded and the new rows are found by their Column_sgno
            // values. The first match becomes CurrentCell and later matches are added with
            // Selected.
            if (isjundam) {
                pop_add_new_jindo_input pj = new pop_add_new_jindo_input();
                if (pj.ShowDialog() == DialogResult.OK) {
                    load_data();
                    set_tonghap_sisu();
                    bool ok1 = false;
                    List<string> chglist = pj.Ee_changed_sgno;
                    // Sort plus Reverse gives descending string order. For example, ["3","12"]
                    // sorts to "12","3" and reverses to "3","12". The list returned by the dialog
                    // is reordered in place.
                    chglist.Sort();
                    chglist.Reverse();
                    foreach (string ss in chglist) {
                        for (int i = 0; i < dataGridView1.Rows.Count; i++) {
                            if (dataGridView1["Column_sgno", i].FormattedValue.ToString() == ss) {
                                if (ok1 == true) {
                                    dataGridView1["Column2", i].Selected = true;
                                } else {
                                    dataGridView1.CurrentCell = dataGridView1["Column2", i];
                                    ok1 = true;
                                }
                            }
                        }
                    }
                } else {
                    // On cancel, undo runs only when picturebox_undo_enable is true. The saved
                    // flags are then restored so the backup taken above does not count as an edit.
                    if (picturebox_undo_enable == true) {
                        do_undo();
                        set_undo_redo_button();
                    }
                    data_changed = save_data_changed;
                    jucha_changed = save_jucha_changed;
                    return;
                }
            }
            else {
                pop_add_new_jindo pj = new pop_add_new_jindo();
                pj.Ee_hakja_sungchigijun_a = hakja_sungchigijun_a;
                pj.Ee_hakja_sungchigijun_b = hakja_sungchigijun_b;
                if (pj.ShowDialog() == DialogResult.OK) {
                    // For the homeroom dialog, the grid is reloaded only when Ee_changed_jj is
                    // non-empty. An OK with nothing added leaves the grid as it is.
                    if (pj.Ee_changed_jj != "") {
                        load_data();
                        set_tonghap_sisu();
                        bool ok1 = false;
                        List<string> chglist = pj.Ee_changed_sgno;
                        chglist.Sort();
                        chglist.Reverse();
                        foreach (string ss in chglist) {
                            for (int i = 0; i < dataGridView1.Rows.Count; i++) {
                                if (dataGridView1["Column_sgno", i].FormattedValue.ToString() == ss) {
                                    if (ok1 == true) {
                                        dataGridView1["Column2", i].Selected = true;
                                    }
                                    else {
                                        dataGridView1.CurrentCell = dataGridView1["Column2", i];
                                        ok1 = true;
                                    }
                                }
                            }
                        }
                    }
                } else {
                    if (picturebox_undo_enable == true) {
                        do_undo();
                        set_undo_redo_button();
                    }
                    data_changed = save_data_changed;
                    jucha_changed = save_jucha_changed;
                    return;
                }
            }
        }

        /// <summary>
        /// Counts the distinct rows behind the selected cells. It does nothing with no selection,
        /// refuses more than one row with a message, and otherwise passes the first selected cell's
        /// row and column on.
        /// </summary>
        private void 날짜교시옮기기ToolStripMenuItem_Click(object sender, EventArgs e) {
            List<int> cahngerr = new List<int>();
            DataGridViewSelectedCellCollection cxs = dataGridView1.SelectedCells;
            for (int i = 0; i < cxs.Count; i++) {
                int rr = cxs[i].RowIndex;
                if (cahngerr.Contains(rr) == false) {
                    cahngerr.Add(rr);
                }
            }
            if (cahngerr.Count < 1) {
                return;
            }
            if (cahngerr.Count > 1) {
                show_popup_message("다른 날짜-교시로 바꾸려는 진도를 한개만 선택하세요."
                    , kjuclass.Form1.image_selection.체크성공
                    );
                return;
            }
            int rr1 = dataGridView1.SelectedCells[0].RowIndex;
            int cc = dataGridView1.SelectedCells[0].ColumnIndex;

            if (rr1 < 0) {
                return;
            }
            change_jindo_mmdd(rr1, cc);
        }
        /// <summary>
        /// Moves one row to another date and period. Rows with an empty header have no date and are
        /// refused. Rows with any is_hjg value are refused with a message chosen by that value:
        /// "2", "3", or anything else.
        /// </summary>
        private void change_jindo_mmdd(int rr, int cc) {
            if (dataGridView1.Rows[rr].HeaderCell.FormattedValue.ToString() == "") {
                show_popup_message("날짜가 배정되지 않은 차시는 바꿀 수 없습니다."
                    , kjuclass.Form1.image_selection.체크성공
                    );
                return;
            }
            string hval = is_hjg(rr);
            if (hval != "") {
                string ss = "선택한 진도는 행사로 설정되어 있어서 변경 불가능합니다."
                    + "\r\n변경을 하려면 먼저 행사를 삭제해야 합니다.";
                if (hval == "2") {
                    ss = "선택한 진도는 주제통합으로 설정되어 있어서 변경 불가능합니다."
                    + "\r\n변경을 하려면 먼저 주제통합에서 제외해야 합니다.";
                } else if (hval == "3") {
                    ss = "선택한 진도는 고정진도로 설정되어 있어서 변경 불가능합니다."
                    + "\r\n변경을 하려면 먼저 고정진도를 해제해야 합니다.";
                }
                show_popup_message(ss
                    , kjuclass.Form1.image_selection.체크성공
                    );
                return;
            }
            // Pending edits are saved first, as in button_addsj_Click, so the move dialog reads
            // current data.
            if (data_changed == true) {
                save_db();
                if (comboBox1.Text == "통합") {
                    if (data_changed || jucha_changed) {
                        apply_alldata.Form1 applydb = new apply_alldata.Form1("1");
                        applydb.set_jucha_jindo_new_subj(get_hakgi(), "통");
                        applydb.Dispose();
                    }
                }
            }
            // The text after the first '주' in the row header, trimmed, is passed to the dialog as
            // Ee_load_db_mmdd. A header "A주 B" gives "B", and a header without '주' gives an empty
            // string.
            string graegaz = "";
            string[] hhgyosiarr = dataGridView1.Rows[rr].HeaderCell.FormattedValue.ToString().Split('주');
            if (hhgyosiarr.Length >= 2) {
                graegaz = hhgyosiarr[1].Trim();
            }
            string ss1 = dataGridView1["Column_sgno", rr].FormattedValue.ToString();
            dravalio.schoolmaster.subj_tong.pop_change_mmdd pcm = new dravalio.schoolmaster.subj_tong.pop_change_mmdd();
            pcm.Ee_load_db_hakgi = get_hakgi();
            pcm.Ee_load_db_sub = comboBox1.Text;
            pcm.Ee_load_db_sgno = ss1;
            pcm.Ee_load_db_st2 = st2;
            pcm.Ee_load_db_mmdd = graegaz;
            if (pcm.ShowDialog() == DialogResult.OK) {
                string sgno = pcm.Sgnook;
                string subjar = pcm.Subjar;
                // An empty Sgnook means nothing was chosen, so no backup or database work happens.
                if (sgno != "") {
                    re_select_cells(true);
                    backup_temp();
                    Cursor.Current = Cursors.WaitCursor;
                    // The term database is sj plus the get_hakgi() value plus .mdb (term "1" opens
                    // sj1.mdb), and year_table.mdb is opened beside it. Both stay open through the
                    // move, the schedule rebuild and load_data(Connd), and are closed afterwards.
                    string ooo = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + "sj" + get_hakgi() + ".mdb";
                    OleDbConnection Connd = new OleDbConnection(ooo);
                    Connd.Open();
                    string ooo2 = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + "year_table.mdb";
                    OleDbConnection Connt = new OleDbConnection(ooo2);
                    Connt.Open();
                    // The first character of the combo text is passed as the subject key. Only a
                    // successful move triggers the set_jucha_aweekt2 rebuild and the reload.
                    if (do_drag_move_mmdd(comboBox1.Text[0].ToString(), subjar, ss1, sgno, get_hakgi(), Connd, Connt) == true) {
                        set_jucha_aweekt2.Form1 aweekts = new set_jucha_aweekt2.Form1("1");
                        aweekts.set_jucha_jindo_new_subj(get_hakgi(), "", Connt, Connd);
                        aweekts.Dispose();
                        load_data(Connd);
                        set_tonghap_sisu();
                    }

                    Connd.Close();
                    Connt.Close();
                    Cursor.Current = Cursors.Default;
                    // After the reload, the row with the new sgno is found and made current. A cc
                    // of -1 selects Column2, and any other cc keeps the original column.
                    int i1 = -1;
                    for (int i = 0; i < dataGridView1.Rows.Count; i++) {
                        if (sgno == dataGridView1["Column_sgno", i].FormattedValue.ToString()) {
                            i1 = i;
                            break;
                        }
                    }
                    if (i1 >= 0) {
                        if (cc == -1) {
                            dataGridView1.CurrentCell = dataGridView1["Column2", i1];
                        } else {
                            dataGridView1.CurrentCell = dataGridView1[cc, i1];
                        }
                        dataGridView1["Column2", i1].Selected = true;
                    }
                }
            }
            pcm.Dispose();
        }
    }
}
