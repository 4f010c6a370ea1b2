/*
 * Lets a user edit, flag and replace the lesson rows of the subject table named by selected_subj,
 * which are stored in two Jet OLE DB Access files, sj1.mdb and sj2.mdb. For the dialog edit,
 * select_sj_heditnae reads every row of both files into 'も'-joined strings and fills jujaesno_1hak
 * and jujaesno_2hak. Form_sj edits the strings, and apply_heditnae writes them back by list
 * position, skipping the rows recorded in those lists, so the read must come before the write.
 * Other handlers set or clear the sp1 marker on grid rows, apply sp1 changes returned by
 * pop_gojungjindo, and replace the subject table with one from a downloaded database. Most write
 * paths call re_select_cells(true) and backup_temp() before touching the database, then reload the
 * grid and raise data_changed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Data.OleDb;

namespace dravalio.schoolmaster.edjindo2_form
{
    public sealed partial class edjindo : Form
    {
        private void button_hwpedit_Click(object sender, EventArgs e)
        {
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
            // Form_sj is told to open "교" for every subject except "통", which opens "통".
            string openfile = "교";
            if (selected_subj == "통") { openfile = "통"; }

            // Computed once here and passed to the dialog, so the dialog and select_sj_heditnae
            // see the same column layout for field 9.
            bool jundam_chang_on = isjundam_chng_an();

            List<string> nn1 = new List<string>();
            List<string> nn2 = new List<string>();
            // The out parameters replace the two empty lists created above. This call also refills
            // jujaesno_1hak and jujaesno_2hak, which the dialog receives and apply_heditnae later
            // reads.
            select_sj_heditnae(out nn1, out nn2);
            dravalio.schoolmaster.simple_hy.Form_sj fsj = new dravalio.schoolmaster.simple_hy.Form_sj();
            fsj.Ee_hakgi = selected_hakgi;
            fsj.Ee_nae1 = nn1;
            fsj.Ee_nae2 = nn2;
            fsj.Ee_openfile = openfile;
            fsj.Ee_jujae1 = jujaesno_1hak;
            fsj.Ee_jujae2 = jujaesno_2hak;
            fsj.Ee_jundam_chang_an = jundam_chang_on;
            // The wait cursor is reset before the modal dialog opens, so the user gets a normal
            // pointer while editing.
            System.Windows.Forms.Cursor.Current = Cursors.Default;
            fsj.ShowDialog();
            // Ee_save is true only when the dialog saved. A cancelled dialog leaves both files and
            // the grid untouched.
            if (fsj.Ee_save)
            {
                System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;

                re_select_cells(true);
                backup_temp();
                apply_heditnae(fsj.Ee_nae11, fsj.Ee_nae22);
                load_data();
                data_changed = true;
                data_changed_timesave = true;
                // do_setchasi is cleared before set_tonghap_sisu runs, and it stays false after
                // this handler.
                do_setchasi = false;
                set_tonghap_sisu();
                System.Windows.Forms.Cursor.Current = Cursors.Default;
            }
            // Disposed only after Ee_save, Ee_nae11 and Ee_nae22 have been read.
            fsj.Dispose();
        }
        /// <summary>
        /// Rows are read in sno order, and each row becomes one string with fields joined by 'も'.
        /// For "통" a row has 11 fields, with ayoung first. For other subjects it has 10 fields, and
        /// the last is sp3, or ayoung when isjundam_chng_an() is true. sp_i is never put in the
        /// string. A non-empty sp_i only adds that row's sno to the jujaesno list for that file. A
        /// field containing 'も' would split into extra fields when apply_heditnae parses the
        /// string.
        /// </summary>
        private void select_sj_heditnae(out List<string> nn1, out List<string> nn2)
        {
            // Cleared first so that repeated edits do not keep sno values from an earlier read.
            jujaesno_1hak.Clear();
            jujaesno_2hak.Clear();

            nn1 = new List<string>();
            nn2 = new List<string>();
            OleDbConnection Connsj1 = new OleDbConnection(@"Provider=Microsoft.Jet.OLEDB.4.0;Data Source=sj1.mdb");
            Connsj1.Open();
            if (selected_subj == "통")
            {
                // selected_subj is used directly as the table name in the SQL text.
                OleDbCommand Commsj1 = new OleDbCommand("Select ayoung, sdan, ssub, scs, sct, sgs, sgt, sjun, stjun, sp_t, sp3, sp_i, sno From " + selected_subj + " order by sno", Connsj1);
                OleDbDataReader Ssj1 = Commsj1.ExecuteReader();
                while (Ssj1.Read())
                {
                    // Example: ayoung "즐", sdan "A", ssub "B" and eight empty columns give "즐もAもB"
                    // followed by eight more 'も' separators, which is 11 fields after Split.
                    nn1.Add(Ssj1[0].ToString() + "も" + Ssj1[1].ToString() + "も" + Ssj1[2].ToString() + "も" + Ssj1[3].ToString() + "も" + Ssj1[4].ToString() + "も" + Ssj1[5].ToString() + "も" + Ssj1[6].ToString() + "も" + Ssj1[7].ToString() + "も" + Ssj1[8].ToString() + "も" + Ssj1[9].ToString() + "も" + Ssj1[10].ToString());
                    // Index 11 is sp_i. When it is non-empty, the row's sno (index 12) is stored
                    // as a string, and apply_heditnae compares it with the 1-based list position.
                    if (Ssj1[11].ToString() != "")
                    {
                        jujaesno_1hak.Add(Ssj1[12].ToString());
                    }
                }
                Ssj1.Close();
            }
            else
            {
                string comm4get1 = "Select sdan, ssub, scs, sct, sgs, sgt, sjun, stjun, sp_t, sp3, sp_i, sno From " + selected_subj + " order by sno";
                if (isjundam_chng_an())
                {
                    // In this mode ayoung takes sp3's place at index 9, and apply_heditnae writes
                    // index 9 back to ayoung under the same condition.
                    comm4get1 = "Select sdan, ssub, scs, sct, sgs, sgt, sjun, stjun, sp_t, ayoung, sp_i, sno From " + selected_subj + " order by sno";
                }
                OleDbCommand Commsj1 = new OleDbCommand(comm4get1, Connsj1);
                OleDbDataReader Ssj1 = Commsj1.ExecuteReader();
                while (Ssj1.Read())
                {
                    nn1.Add(Ssj1[0].ToString() + "も" + Ssj1[1].ToString() + "も" + Ssj1[2].ToString() + "も" + Ssj1[3].ToString() + "も" + Ssj1[4].ToString() + "も" + Ssj1[5].ToString() + "も" + Ssj1[6].ToString() + "も" + Ssj1[7].ToString() + "も" + Ssj1[8].ToString() + "も" + Ssj1[9].ToString());
                    // In the 12-column query, sp_i is index 10 and sno is index 11.
                    if (Ssj1[10].ToString() != "")
                    {
                        jujaesno_1hak.Add(Ssj1[11].ToString());
                    }
                }
                Ssj1.Close();
            }
            Connsj1.Close();

            // Repeats the same read against sj2.mdb, filling nn2 and jujaesno_2hak.
            OleDbConnection Connsj2 = new OleDbConnection(@"Provider=Microsoft.Jet.OLEDB.4.0;Data Source=sj2.mdb");
            Connsj2.Open();
            if (selected_subj == "통")
            {
                OleDbCommand Commsj2 = new OleDbCommand("Select ayoung, sdan, ssub, scs, sct, sgs, sgt, sjun, stjun, sp_t, sp3, sp_i, sno From " + selected_subj + " order by sno", Connsj2);
                OleDbDataReader Ssj2 = Commsj2.ExecuteReader();
                while (Ssj2.Read())
                {
                    nn2.Add(Ssj2[0].ToString() + "も" + Ssj2[1].ToString() + "も" + Ssj2[2].ToString() + "も" + Ssj2[3].ToString() + "も" + Ssj2[4].ToString() + "も" + Ssj2[5].ToString() + "も" + Ssj2[6].ToString() + "も" + Ssj2[7].ToString() + "も" + Ssj2[8].ToString() + "も" + Ssj2[9].ToString() + "も" + Ssj2[10].ToString());
                    if (Ssj2[11].ToString() != "")
                    {
                        jujaesno_2hak.Add(Ssj2[12].ToString());
                    }
                }
                Ssj2.Close();
            }
            else
            {
                string comm4get1 = "Select sdan, ssub, scs, sct, sgs, sgt, sjun, stjun, sp_t, sp3, sp_i, sno From " + selected_subj + " order by sno";
                if (isjundam_chng_an())
                {
                    comm4get1 = "Select sdan, ssub, scs, sct, sgs, sgt, sjun, stjun, sp_t, ayoung, sp_i, sno From " + selected_subj + " order by sno";
                }
                OleDbCommand Commsj2 = new OleDbCommand(comm4get1, Connsj2);
                OleDbDataReader Ssj2 = Commsj2.ExecuteReader();
                while (Ssj2.Read())
                {
                    nn2.Add(Ssj2[0].ToString() + "も" + Ssj2[1].ToString() + "も" + Ssj2[2].ToString() + "も" + Ssj2[3].ToString() + "も" + Ssj2[4].ToString() + "も" + Ssj2[5].ToString() + "も" + Ssj2[6].ToString() + "も" + Ssj2[7].ToString() + "も" + Ssj2[8].ToString() + "も" + Ssj2[9].ToString());
                    if (Ssj2[10].ToString() != "")
                    {
                        jujaesno_2hak.Add(Ssj2[11].ToString());
                    }
                }
                Ssj2.Close();
            }
            Connsj2.Close();
        }
        /// <summary>
        /// Returns false whenever isjundam is false. Otherwise it returns true only when the first
        /// character of comboBox1.Text is one of the six listed characters. An empty comboBox1.Text
        /// makes the indexer throw when isjundam is true.
        /// </summary>
        private bool isjundam_chng_an()
        {
            if (!isjundam) { return false; }
            string ch = comboBox1.Text[0].ToString();
            if (ch == "안" || ch == "창" || ch == "자" || ch == "동" || ch == "봉" || ch == "진") { return true; }
            return false;
        }
        /// <summary>
        /// Each file is handled the same way. If the edited list has more entries than the table
        /// has rows, the missing rows are inserted with sno 5000, 5001 and so on, and then
        /// arrange_sno is called. Every entry is then written with an UPDATE whose sno equals its
        /// 1-based position in the list. When the list is shorter than the table, no rows are
        /// deleted, and the surplus rows keep their old values.
        /// </summary>
        private void apply_heditnae(List<string> nn1, List<string> nn2)
        {
            OleDbConnection Connsj1 = new OleDbConnection(@"Provider=Microsoft.Jet.OLEDB.4.0;Data Source=sj1.mdb");
            Connsj1.Open();
            if (selected_subj == "통")
            {
                OleDbCommand Commsj1 = new OleDbCommand("Select count(sno) From 통", Connsj1);
                int tong_cntt = (int)Commsj1.ExecuteScalar();
                // Example: the table has 20 rows and nn1 has 22 entries, so defs is 2 and rows
                // 5000 and 5001 are inserted. A zero or negative difference inserts nothing.
                int defs = nn1.Count - tong_cntt;
                if (defs > 0)
                {
                    //add_units
                    int sno_tong = 5000;
                    for (int i = 0; i < defs; i++)
                    {
                        // Each padding row for "통" gets fixed sdan and ssub text, "1" for scs and
                        // sct, and ayoung "즐".
                        OleDbCommand comm1big = new OleDbCommand("insert into " + selected_subj + "(sno, sdan, ssub, scs, sct, ayoung) values(" + sno_tong.ToString() + ", '학기말 총정리', '한 학기 동안 배운 내용 총정리하기', '1', '1', '즐')", Connsj1);
                        comm1big.ExecuteNonQuery();
                        sno_tong += 1;
                    }

                    arrange_sno(selected_subj, Connsj1);
                }
                int cnt_tong = 0;
                for (int i = 0; i < nn1.Count; i++)
                {
                    cnt_tong += 1;
                    string[] tarr = nn1[i].Split('も');
                    // Entries with fewer than 11 fields are skipped. So is the position of any row
                    // recorded with a non-empty sp_i. Example: if jujaesno_1hak holds "3", the
                    // third entry is not written.
                    if (tarr.Length >= 11 && !jujaesno_1hak.Contains(cnt_tong.ToString()))
                    {
                        // ayoung goes through fix_ty. Every other field is cut to its column limit
                        // and quote-escaped by fhwp. sp_i is not in the SET list, so it keeps its
                        // stored value.
                        OleDbCommand Commsj1w = new OleDbCommand("update " + selected_subj + " set ayoung ='" + fix_ty(tarr[0]) + "', sdan ='" + fhwp(tarr[1], 50) + "', ssub ='" + fhwp(tarr[2], 200) + "', scs ='" + fhwp(tarr[3], 5) + "', sct ='" + fhwp(tarr[4], 5) + "', sgs ='" + fhwp(tarr[5], 30) + "', sgt ='" + fhwp(tarr[6], 30) + "', sjun ='" + fhwp(tarr[7], 1000) + "', stjun ='" + fhwp(tarr[8], 200) + "', sp_t ='" + fhwp(tarr[9], 100) + "', sp3 ='" + fhwp(tarr[10], 1000) + "' where sno = " + cnt_tong.ToString(), Connsj1);
                        Commsj1w.ExecuteNonQuery();
                    }
                }
            }
            else
            {
                string comm4write1 = "Select count(sno) From " + selected_subj;
                int cntt1 = (int)new OleDbCommand(comm4write1, Connsj1).ExecuteScalar();
                int def1 = nn1.Count - cntt1;
                if (def1 > 0)
                {
                    //add_units
                    int sno_tonga = 5000;
                    for (int i = 0; i < def1; i++)
                    {
                        string comm1bigall = "insert into " + selected_subj + "(sno, sdan, ssub, scs, sct) values(" + sno_tonga.ToString() + ", '학기말 총정리', '한 학기 동안 배운 내용 총정리하기', '1', '1')";
                        // jundam_chang is a field, not the result of isjundam_chng_an(). When it
                        // is set, the padding row text is chosen by the second character of
                        // selected_subj.
                        if (jundam_chang)
                        {
                            // If selected_subj is shorter than two characters, the indexer throws.
                            // The exception is caught and comm1bigall keeps the plain insert built
                            // above.
                            try
                            {
                                string cho = selected_subj[1].ToString();
                                string add1 = "학기말 총정리";
                                string add2 = "한 학기 동안 배운 내용 총정리하기";
                                string ayoung = "";
                                string sgs = "";
                                if (cho == "자")
                                {
                                    add1 = "독서 교육";
                                    add2 = "책 읽고 독서 기록장에 기록하기";
                                    ayoung = "자치･적응활동";
                                    sgs = "자율활동";
                                }
                                else if (cho == "동")
                                {
                                    add1 = "동아리 활동";
                                    add2 = "동아리활동하기";
                                    ayoung = "예술･체육활동";
                                    sgs = "동아리활동";
                                }
                                else if (cho == "봉")
                                {
                                    add1 = "교내 봉사 활동";
                                    add2 = "학교 주변 쓰레기 줍기 및 교실 정리 정돈하기";
                                    ayoung = "환경보호활동";
                                    sgs = "봉사활동";
                                }
                                else if (cho == "진")
                                {
                                    add1 = "자기 이해 활동";
                                    add2 = "자신의 장점과 단점을 알아보기";
                                    ayoung = "자기이해활동";
                                    sgs = "진로활동";
                                }
                                else if (cho == "안")
                                {
                                    add1 = "학기말 총정리";
                                    add2 = "교통규칙 알아보기";
                                    ayoung = "교통안전";
                                    sgs = "안전한생활";
                                }
                                // When the second character matches none of the five cases, the
                                // default sdan and ssub text is used with empty ayoung and sgs.
                                comm1bigall = "insert into " + selected_subj + "(sno, sdan, ssub, scs, sct, ayoung, sgs) values(" + sno_tonga.ToString() + ", '" + add1 + "', '" + add2 + "', '1', '1', '" + ayoung + "', '" + sgs + "')";
                            }
                            catch { }
                        }
                        OleDbCommand comm1big = new OleDbCommand(comm1bigall, Connsj1);
                        comm1big.ExecuteNonQuery();
                        sno_tonga++;
                    }

                    arrange_sno(selected_subj, Connsj1);
                }
                int cnt1 = 0;
                for (int i = 0; i < nn1.Count; i++)
                {
                    cnt1 += 1;
                    string[] tarr = nn1[i].Split('も');
                    // Non-"통" entries need at least 10 fields, and the same position check against
                    // jujaesno_1hak applies.
                    if (tarr.Length >= 10 && !jujaesno_1hak.Contains(cnt1.ToString()))
                    {
                        if (isjundam_chng_an())
                        {
                            // In this mode tarr[4] (sgs) is not written and sp3 is left alone.
                            // tarr[9] goes to ayoung, cut to 20 characters, which matches the
                            // column swap made when reading.
                            comm4write1 = "update " + selected_subj + " set sdan ='" + fhwp(tarr[0], 50) + "', ssub ='" + fhwp(tarr[1], 200) + "', scs ='" + fhwp(tarr[2], 5) + "', sct ='" + fhwp(tarr[3], 5) + "', sgt ='" + fhwp(tarr[5], 30) + "', sjun ='" + fhwp(tarr[6], 1000) + "', stjun ='" + fhwp(tarr[7], 200) + "', sp_t ='" + fhwp(tarr[8], 100) + "', ayoung ='" + fhwp(tarr[9], 20) + "' where sno = " + cnt1.ToString();
                        }
                        else
                        {
                            // Normal layout: index 4 goes to sgs and index 9 goes to sp3.
                            comm4write1 = "update " + selected_subj + " set sdan ='" + fhwp(tarr[0], 50) + "', ssub ='" + fhwp(tarr[1], 200) + "', scs ='" + fhwp(tarr[2], 5) + "', sct ='" + fhwp(tarr[3], 5) + "', sgs ='" + fhwp(tarr[4], 30) + "', sgt ='" + fhwp(tarr[5], 30) + "', sjun ='" + fhwp(tarr[6], 1000) + "', stjun ='" + fhwp(tarr[7], 200) + "', sp_t ='" + fhwp(tarr[8], 100) + "', sp3 ='" + fhwp(tarr[9], 1000) + "' where sno = " + cnt1.ToString();
                        }
                        OleDbCommand Commsj1w = new OleDbCommand(comm4write1, Connsj1);
                        Commsj1w.ExecuteNonQuery();
                    }
                }
            }
            Connsj1.Close();

            // Same procedure for sj2.mdb, using nn2 and jujaesno_2hak.
            OleDbConnection Connsj2 = new OleDbConnection(@"Provider=Microsoft.Jet.OLEDB.4.0;Data Source=sj2.mdb");
            Connsj2.Open();
            if (selected_subj == "통")
            {
                OleDbCommand Commsj2 = new OleDbCommand("Select count(sno) From 통", Connsj2);
                int tong_cnt = (int)Commsj2.ExecuteScalar();
                int def = nn2.Count - tong_cnt;
                if (def > 0)
                {
                    //add_units
                    int sno_tong = 5000;
                    for (int i = 0; i < def; i++)
                    {
                        OleDbCommand comm1big = new OleDbCommand("insert into " + selected_subj + "(sno, sdan, ssub, scs, sct, ayoung) values(" + sno_tong.ToString() + ", '학기말 총정리', '한 학기 동안 배운 내용 총정리하기', '1', '1', '즐')", Connsj2);
                        comm1big.ExecuteNonQuery();
                        sno_tong += 1;
                    }

                    arrange_sno(selected_subj, Connsj2);
                }
                int cnt_tong = 0;
                for (int i = 0; i < nn2.Count; i++)
                {
                    cnt_tong += 1;
                    string[] tarr = nn2[i].Split('も');
                    if (tarr.Length >= 11 && !jujaesno_2hak.Contains(cnt_tong.ToString()))
                    {
                        OleDbCommand Commsj2w = new OleDbCommand("update " + selected_subj + " set ayoung ='" + fix_ty(tarr[0]) + "', sdan ='" + fhwp(tarr[1], 50) + "', ssub ='" + fhwp(tarr[2], 200) + "', scs ='" + fhwp(tarr[3], 5) + "', sct ='" + fhwp(tarr[4], 5) + "', sgs ='" + fhwp(tarr[5], 30) + "', sgt ='" + fhwp(tarr[6], 30) + "', sjun ='" + fhwp(tarr[7], 1000) + "', stjun ='" + fhwp(tarr[8], 200) + "', sp_t ='" + fhwp(tarr[9], 100) + "', sp3 ='" + fhwp(tarr[10], 1000) + "' where sno = " + cnt_tong.ToString(), Connsj2);
                        Commsj2w.ExecuteNonQuery();
                    }
                }
            }
            else
            {
                string comm4write1 = "Select count(sno) From " + selected_subj;
                int cntt1 = (int)new OleDbCommand(comm4write1, Connsj2).ExecuteScalar();
                int def1 = nn2.Count - cntt1;
                if (def1 > 0)
                {
                    //add_units
                    int sno_tonga = 5000;
                    for (int i = 0; i < def1; i++)
                    {
                        string comm1bigall = "insert into " + selected_subj + "(sno, sdan, ssub, scs, sct) values(" + sno_tonga.ToString() + ", '학기말 총정리', '한 학기 동안 배운 내용 총정리하기', '1', '1')";
                        if (jundam_chang)
                        {
                            try
                            {
                                string cho = selected_subj[1].ToString();
                                string add1 = "학기말 총정리";
                                string add2 = "한 학기 동안 배운 내용 총정리하기";
                                string ayoung = "";
                                string sgs = "";
                                if (cho == "자")
                                {
                                    add1 = "독서 교육";
                                    add2 = "책 읽고 독서 기록장에 기록하기";
                                    ayoung = "자치･적응활동";
                                    sgs = "자율활동";
                                }
                                else if (cho == "동")
                                {
                                    add1 = "동아리 활동";
                                    add2 = "동아리활동하기";
                                    ayoung = "예술･체육활동";
                                    sgs = "동아리활동";
                                }
                                else if (cho == "봉")
                                {
                                    add1 = "교내 봉사 활동";
                                    add2 = "학교 주변 쓰레기 줍기 및 교실 정리 정돈하기";
                                    ayoung = "환경보호활동";
                                    sgs = "봉사활동";
                                }
                                else if (cho == "진")
                                {
                                    add1 = "자기 이해 활동";
                                    add2 = "자신의 장점과 단점을 알아보기";
                                    ayoung = "자기이해활동";
                                    sgs = "진로활동";
                                }
                                else if (cho == "안")
                                {
                                    add1 = "학기말 총정리";
                                    add2 = "교통규칙 알아보기";
                                    ayoung = "교통안전";
                                    sgs = "안전한생활";
                                }
                                comm1bigall = "insert into " + selected_subj + "(sno, sdan, ssub, scs, sct, ayoung, sgs) values(" + sno_tonga.ToString() + ", '" + add1 + "', '" + add2 + "', '1', '1', '" + ayoung + "', '" + sgs + "')";
                            }
                            catch { }
                        }
                        OleDbCommand comm1big = new OleDbCommand(comm1bigall, Connsj2);
                        comm1big.ExecuteNonQuery();
                        sno_tonga++;
                    }

                    arrange_sno(selected_subj, Connsj2);
                }
                int cnt1 = 0;
                for (int i = 0; i < nn2.Count; i++)
                {
                    cnt1 += 1;
                    string[] tarr = nn2[i].Split('も');
                    if (tarr.Length >= 10 && !jujaesno_2hak.Contains(cnt1.ToString()))
                    {
                        if (isjundam_chng_an())
                        {
                            comm4write1 = "update " + selected_subj + " set sdan ='" + fhwp(tarr[0], 50) + "', ssub ='" + fhwp(tarr[1], 200) + "', scs ='" + fhwp(tarr[2], 5) + "', sct ='" + fhwp(tarr[3], 5) + "', sgt ='" + fhwp(tarr[5], 30) + "', sjun ='" + fhwp(tarr[6], 1000) + "', stjun ='" + fhwp(tarr[7], 200) + "', sp_t ='" + fhwp(tarr[8], 100) + "', ayoung ='" + fhwp(tarr[9], 20) + "' where sno = " + cnt1.ToString();
                        }
                        else
                        {
                            comm4write1 = "update " + selected_subj + " set sdan ='" + fhwp(tarr[0], 50) + "', ssub ='" + fhwp(tarr[1], 200) + "', scs ='" + fhwp(tarr[2], 5) + "', sct ='" + fhwp(tarr[3], 5) + "', sgs ='" + fhwp(tarr[4], 30) + "', sgt ='" + fhwp(tarr[5], 30) + "', sjun ='" + fhwp(tarr[6], 1000) + "', stjun ='" + fhwp(tarr[7], 200) + "', sp_t ='" + fhwp(tarr[8], 100) + "', sp3 ='" + fhwp(tarr[9], 1000) + "' where sno = " + cnt1.ToString();
                        }
                        OleDbCommand Commsj2w = new OleDbCommand(comm4write1, Connsj2);
                        Commsj2w.ExecuteNonQuery();
                    }
                }
            }
            Connsj2.Close();

            // Raised here as well as by the caller, so any other caller of apply_heditnae also
            // marks the data as changed.
            data_changed = true;
            data_changed_timesave = true;
        }
        /// <summary>
        /// Only "바", "슬" and "즐" pass through unchanged. Any other value, including an empty
        /// string, becomes "즐".
        /// </summary>
        private string fix_ty(string a)
        {
            if (a == "바" || a == "슬" || a == "즐") { return a; }
            return "즐";
        }

        /// <summary>
        /// Cuts the text to max characters first, then doubles single quotes so it can sit inside a
        /// SQL string literal. Because escaping comes after the cut, the result can be longer than
        /// max. Example: "it's" with max 10 becomes "it''s" (5 characters), and with max 3 it
        /// becomes "it'" and then "it''".
        /// </summary>
        private string fhwp(string a, int max)
        {
            if (a.Length <= max) { return a.Replace("'", "''"); }
            return a.Substring(0, max).Replace("'", "''");
        }

        private void 날짜고정시키기ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            set_dv_gojungjindo(true);
        }

        private void 날짜진도고정해제ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            set_dv_gojungjindo(false);
        }
        /// <summary>
        /// Returns early when nothing is selected or the first selected cell has a negative row or
        /// column index. Every selected row is visited once. A row is updated only when is_hjg
        /// reports the opposite state: "" with gojung true, or "3" with gojung false. Rows already
        /// in the requested state are left alone, and the grid is reloaded only if at least one row
        /// changed.
        /// </summary>
        private void set_dv_gojungjindo(bool gojung)
        {
            if (dataGridView1.SelectedCells.Count == 0) { return; }
            if (dataGridView1.SelectedCells[0].RowIndex < 0) { return; }
            if (dataGridView1.SelectedCells[0].ColumnIndex < 0) { return; }

            re_select_cells(true);
            backup_temp();

            OleDbConnection Connsj = new OleDbConnection(ConStr1);
            Connsj.Open();
            bool need_reload = false;

            // A selection of several cells in one row would otherwise update that row once per
            // cell.
            List<int> done_r = new List<int>();
            var sels1 = dataGridView1.SelectedCells;
            for (int i = 0; i < sels1.Count; i++)
            {
                int curr_r = sels1[i].RowIndex;
                if (!done_r.Contains(curr_r))
                {
                    done_r.Add(curr_r);

                    string hjg1 = is_hjg(curr_r);
                    if (hjg1 == "" && gojung)
                    {//일반진도에서 고정시키기
                        // need_reload is set inside this block, so the block runs at most once per
                        // call, on the first row that actually changes.
                        if (!need_reload)
                        {
                            re_select_cells(true);
                            backup_temp();
                            need_reload = true;
                        }
                        // The row is identified by the text shown in Column_sgno. An empty value
                        // makes set_gojungjndo do nothing.
                        string sgno1 = dataGridView1["Column_sgno", curr_r].FormattedValue.ToString();
                        set_gojungjndo(sgno1, gojung, Connsj);

                    }
                    else if (hjg1 == "3" && !gojung)
                    {//고정되어 있는 진도에서 해제시키기
                        if (!need_reload)
                        {
                            re_select_cells(true);
                            backup_temp();
                            need_reload = true;
                        }
                        string sgno1 = dataGridView1["Column_sgno", curr_r].FormattedValue.ToString();
                        set_gojungjndo(sgno1, gojung, Connsj);
                    }
                }
            }
            // Reuses the open connection for the reload before closing it.
            if (need_reload) { re_load_data(Connsj); }
            Connsj.Close();
        }
        /// <summary>
        /// Opens its own ConStr1 connection for a single row. The three-argument overload is used
        /// when the caller already holds a connection.
        /// </summary>
        private void set_gojungjndo(string sgno, bool gojung)
        {
            OleDbConnection Connsj = new OleDbConnection(ConStr1);
            Connsj.Open();
            set_gojungjndo(sgno, gojung, Connsj);
            Connsj.Close();
        }
        private void set_gojungjndo(string sgno, bool gojung, OleDbConnection Connsj)
        {
            // An empty sgno returns without any query.
            if (sgno == "") { return; }

            string gojung1 = "";
            // sp1 becomes "g" when gojung is true and an empty string when it is false. The row is
            // matched on sgno, not sno.
            if (gojung) { gojung1 = "g"; }
            new OleDbCommand("update " + selected_subj + " set sp1 ='" + gojung1.Replace("'", "''") + "' where sgno = '" + sgno.Replace("'", "''") + "'", Connsj).ExecuteNonQuery();
        }
        /// <summary>
        /// Defaults the subject to the first character of comboBox1.Text, which throws if the text
        /// is empty.
        /// </summary>
        private void set_selected_subj_jucha_new(string hakgi)
        {
            set_selected_subj_jucha_new(hakgi, comboBox1.Text[0].ToString());
        }
        private void set_selected_subj_jucha_new(string hakgi, OleDbConnection Conny, OleDbConnection Conns)
        {
            set_selected_subj_jucha_new(hakgi, selected_subj, Conny, Conns);
        }
        /// <summary>
        /// Opens the ConStr1 and year_table.mdb connections, runs the four-argument overload, and
        /// closes both connections afterwards.
        /// </summary>
        private void set_selected_subj_jucha_new(string hakgi, string sub)
        {
            OleDbConnection Conns = new OleDbConnection(ConStr1);
            Conns.Open();
            OleDbConnection Conny = new OleDbConnection(@"Provider=Microsoft.Jet.OLEDB.4.0;Data Source=year_table.mdb");
            Conny.Open();
            set_selected_subj_jucha_new(hakgi, sub, Conny, Conns);
            Conns.Close();
            Conny.Close();
        }
        /// <summary>
        /// Every overload ends here. The work is done by apply_alldata.Form1 created with "1",
        /// which is disposed straight after the call.
        /// </summary>
        private void set_selected_subj_jucha_new(string hakgi, string sub, OleDbConnection Conny, OleDbConnection Conns)
        {
            dravalio.schoolmaster.apply_alldata.Form1 fdel = new dravalio.schoolmaster.apply_alldata.Form1("1");
            fdel.set_jucha_jindo_new_subj(hakgi, sub, Conny, Conns);
            fdel.Dispose();
        }

        /// <summary>
        /// Changes are written only when pop_gojungjindo returns OK with at least one entry. The
        /// first visible row index is saved before load_data and restored afterwards, so the grid
        /// keeps its scroll position.
        /// </summary>
        private void button7_Click(object sender, EventArgs e)
        {
            List<string> nnn = new List<string>();
            pop_gojungjindo fgojung = new pop_gojungjindo();
            if (fgojung.ShowDialog() == DialogResult.OK)
            {
                nnn = fgojung.Ee_nae;
            }
            fgojung.Dispose();
            if (nnn.Count > 0)
            {
                re_select_cells(true);
                backup_temp();
                save_gojungjindo_ch(nnn);
                var sc = dataGridView1.FirstDisplayedScrollingRowIndex;
                load_data();
                dataGridView1.FirstDisplayedScrollingRowIndex = sc;
            }
        }
        /// <summary>
        /// Each entry holds four parts separated by 'レ': file selector, table name, sno2 and new
        /// sp1 value. Example: "1レXレ7レg" runs "update X set sp1 ='g' where sno2 = 7" on sj1.mdb.
        /// Any selector other than "1" goes to sj2.mdb. An entry with fewer than four parts throws
        /// IndexOutOfRangeException.
        /// </summary>
        private void save_gojungjindo_ch(List<string> vnn)
        {
            OleDbConnection Connsj1 = new OleDbConnection(@"Provider=Microsoft.Jet.OLEDB.4.0;Data Source=sj1.mdb");
            Connsj1.Open();
            OleDbConnection Connsj2 = new OleDbConnection(@"Provider=Microsoft.Jet.OLEDB.4.0;Data Source=sj2.mdb");
            Connsj2.Open();

            foreach (string nnn1 in vnn)
            {
                string[] nn1 = nnn1.Split('レ');
                if (nn1[0] == "1")
                {//호수 = 1
                    // Only the sp1 value is quote-escaped. The table name and sno2 are inserted
                    // into the SQL as given.
                    new OleDbCommand("update " + nn1[1] + " set sp1 ='" + nn1[3].Replace("'", "''") + "' where sno2 = " + nn1[2], Connsj1).ExecuteNonQuery();
                }
                else
                {//호수 = 2
                    new OleDbCommand("update " + nn1[1] + " set sp1 ='" + nn1[3].Replace("'", "''") + "' where sno2 = " + nn1[2], Connsj2).ExecuteNonQuery();
                }
            }
            Connsj1.Close();
            Connsj2.Close();
        }

        /// <summary>
        /// Requires an internet connection, then asks lastyear_bandb for the list shown by
        /// pop_lastdb. A null or empty list stops with a message. On OK, the subject table in the
        /// current hakgi's file is replaced, related data is rebuilt, and then either the form
        /// closes with reload_from set or the grid reloads.
        /// </summary>
        private void button_lastyear_Click(object sender, EventArgs e)
        {
            if (!dravalio.schoolmaster.smhamsu.Class1.IsConnectedToInternet())
            {
                show_popup_message("본 기능은 컴퓨터가 인터넷에 연결되어있어야 가능합니다. 먼저 인터넷 연결을 확인해 보세요.", kjuclass.Form1.image_selection.Error);
                return;
            }
            dravalio.schoolmaster.smhamsu.Form_smhamsu fham = new dravalio.schoolmaster.smhamsu.Form_smhamsu(1);
            List<string> nn1 = fham.lastyear_bandb(ayear, 1);

            if (nn1 == null || nn1.Count == 0)
            {
                show_popup_message("작년에 사용했던 진도표가 존재하지 않습니다.", kjuclass.Form1.image_selection.Error);
                return;
            }
            // comboBox1.Text is captured before the dialog opens, and its first character is later
            // used as the table name.
            string cur = comboBox1.Text;
            dravalio.schoolmaster.edjindo2_form2.pop_lastdb flast = new dravalio.schoolmaster.edjindo2_form2.pop_lastdb();
            flast.Ee_nae = nn1;
            flast.Ee_ayear = ayear;
            flast.Ee_hakgi = get_hakgi();
            flast.Ee_subj = cur;

            if (flast.ShowDialog() == DialogResult.OK)
            {
                string downdb = flast.Ee_downdb;
                re_select_cells(true);
                backup_temp();
                this.Cursor = Cursors.WaitCursor;
                apply_downdb(cur[0].ToString(), downdb);


                // The subject passed to jindo_dell_wnae depends on isjundam: the full
                // selected_subj when it is false, and only its second character when it is true.
                if (!isjundam)
                {
                    dravalio.schoolmaster.sm_main.Form_haksa fdel = new dravalio.schoolmaster.sm_main.Form_haksa(1);
                    fdel.jindo_dell_wnae("", "", "", selected_subj);
                    fdel.Dispose();
                }
                else
                {
                    dravalio.schoolmaster.sm_main.Form_haksa fdel = new dravalio.schoolmaster.sm_main.Form_haksa(1);
                    fdel.jindo_dell_wnae("", "", "", selected_subj[1].ToString());
                    fdel.Dispose();
                }

                dravalio.schoolmaster.apply_alldata.Form1 fdel2 = new dravalio.schoolmaster.apply_alldata.Form1("1");
                fdel2.fix_jujae_tongnae_sj_spi(cur[0].ToString());
                fdel2.set_jucha_jindo_new_subj(get_hakgi(), cur[0].ToString());
                fdel2.Dispose();

                this.Cursor = Cursors.Default;
                // When set_ldb_fix(false) returns true, the form closes with reload_from set
                // instead of reloading in place.
                if (set_ldb_fix(false))
                {
                    reload_from = true;
                    this.Close();
                }
                else
                {
                    show_popup_message("성공적으로 진도표를 다운받아서 적용하였습니다.   ", kjuclass.Form1.image_selection.Flag);
                    load_data();
                    jucha_changed = true;
                    data_changed = true;
                    data_changed_timesave = true;
                }
            }
            flast.Dispose();
        }
        /// <summary>
        /// Works on sj1.mdb or sj2.mdb, chosen by get_hakgi(). The table is dropped and then
        /// recreated from the same-named table in downdb with Jet's SELECT INTO ... IN 'file'
        /// syntax. sp1 and sp_i are cleared, and sp_t, sp2 and ssub are widened. These main-table
        /// steps are outside any try, so a failure propagates to button_lastyear_Click, and a
        /// failure after the DROP leaves the table missing.
        /// </summary>
        private void apply_downdb(string ssub, string downdb)
        {
            OleDbConnection Connsj = new OleDbConnection(@"Provider=Microsoft.Jet.OLEDB.4.0;Data Source=sj" + get_hakgi() + ".mdb");
            Connsj.Open();
            new OleDbCommand("drop table " + ssub, Connsj).ExecuteNonQuery();
            new OleDbCommand("select * into " + ssub + " from " + ssub + " in '" + downdb + "'", Connsj).ExecuteNonQuery();
            new OleDbCommand("update " + ssub + " set sp1 ='', sp_i = null", Connsj).ExecuteNonQuery();
            new OleDbCommand("alter table " + ssub + " alter column sp_t memo", Connsj).ExecuteNonQuery();
            new OleDbCommand("alter table " + ssub + " alter column sp2 memo", Connsj).ExecuteNonQuery();
            new OleDbCommand("alter table " + ssub + " alter column ssub varchar(240)", Connsj).ExecuteNonQuery();
            // The mm and cc companion tables are copied in one try block, and their primary keys
            // on sno2 are restored. The first failure, such as a table missing on either side,
            // silently skips every later step in the block.
            try
            {
                new OleDbCommand("drop table " + ssub + "mm", Connsj).ExecuteNonQuery();
                new OleDbCommand("select * into " + ssub + "mm from " + ssub + "mm in '" + downdb + "'", Connsj).ExecuteNonQuery();
                new OleDbCommand("alter table " + ssub + "mm add primary key(sno2)", Connsj).ExecuteNonQuery();
                new OleDbCommand("drop table " + ssub + "cc", Connsj).ExecuteNonQuery();
                new OleDbCommand("select * into " + ssub + "cc from " + ssub + "cc in '" + downdb + "'", Connsj).ExecuteNonQuery();
                new OleDbCommand("alter table " + ssub + "cc add primary key(sno2)", Connsj).ExecuteNonQuery();
            }
            catch { }
            Connsj.Close();
        }
        /// <summary>
        /// Two connections to the same file let Read1 stay open on Conn2 while lookups and updates
        /// run on Conn1. For every row with a non-empty sp_t, it finds the first row with the same
        /// sgs, or with the same sdan and ssub when sgs is empty. That row's sp_t is merged with
        /// this one through get_jujaehap and written back by sno2.
        /// </summary>
        private void apply_downdb_jujae(string ssub, string downdb)
        {
            OleDbConnection Conn1 = new OleDbConnection(@"Provider=Microsoft.Jet.OLEDB.4.0;Data Source=sj" + get_hakgi() + ".mdb");
            Conn1.Open();
            OleDbConnection Conn2 = new OleDbConnection(@"Provider=Microsoft.Jet.OLEDB.4.0;Data Source=sj" + get_hakgi() + ".mdb");
            Conn2.Open();

            OleDbCommand Comm1 = new OleDbCommand("Select sgs, sdan, ssub, sp_t From " + ssub, Conn2);
            OleDbDataReader Read1 = Comm1.ExecuteReader();
            while (Read1.Read())
            {
                string jujae1 = Read1[3].ToString();
                if (jujae1 != "")
                {
                    string sgs1 = Read1[0].ToString();
                    if (sgs1 != "")
                    {
                        OleDbCommand Comm2 = new OleDbCommand("Select sp_t, sno2 From " + ssub + " where sgs = '" + sgs1.Replace("'", "''") + "'", Conn1);
                        OleDbDataReader Read2 = Comm2.ExecuteReader();
                        while (Read2.Read())
                        {
                            string rjujaehap = get_jujaehap(Read2[0].ToString(), jujae1);
                            new OleDbCommand("update " + ssub + " set sp_t = '" + rjujaehap.Replace("'", "''") + "' where sno2 = " + Read2[1].ToString(), Conn1).ExecuteNonQuery();
                            // The break limits the merge to the first matching row.
                            break;
                        }
                        Read2.Close();
                    }
                    else
                    {
                        OleDbCommand Comm3 = new OleDbCommand("Select sp_t, sno2 From " + ssub + " where sdan = '" + Read1[1].ToString().Replace("'", "''") + "' and ssub = '" + Read1[2].ToString().Replace("'", "''") + "'", Conn1);
                        OleDbDataReader Read3 = Comm3.ExecuteReader();
                        while (Read3.Read())
                        {
                            string rjujaehap = get_jujaehap(Read3[0].ToString(), jujae1);
                            new OleDbCommand("update " + ssub + " set sp_t = '" + rjujaehap.Replace("'", "''") + "' where sno2 = " + Read3[1].ToString(), Conn1).ExecuteNonQuery();
                            break;
                        }
                        Read3.Close();
                    }
                }
            }
            Read1.Close();
            Conn1.Close();
            Conn2.Close();
        }
        /// <summary>
        /// Splits a1 on commas, trims each part, and keeps the non-empty first occurrences in their
        /// original order. It then appends a2 as a single item if it is non-empty and not already
        /// present, and joins the list with ", ". Example: a1 "x, y,,x" and a2 "z" give "x, y, z,
        /// ", which is trimmed to "x, y, z". Two empty inputs return "".
        /// </summary>
        private string get_jujaehap(string a1, string a2)
        {
            List<string> cc = new List<string>();
            foreach (string jt in a1.Split(','))
            {
                string zi1 = jt.Trim();
                if (zi1 != "" && !cc.Contains(zi1))
                {
                    cc.Add(zi1);
                }
            }
            if (a2 != "" && !cc.Contains(a2)) { cc.Add(a2); }
            string ret1 = "";
            foreach (string zst in cc)
            {
                ret1 = ret1 + zst + ", ";
            }
            return ret1.TrimEnd().TrimEnd(',');
        }
    }
}
