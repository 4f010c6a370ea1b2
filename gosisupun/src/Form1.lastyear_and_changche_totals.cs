/*
 * Drives the form's undo/redo picture buttons, imports last year's hour tables into the current
 * database, and keeps the per-row totals and warning title labels in step with edited text boxes.
 * The import button asks for confirmation and downloads last year's file through Form_smhamsu. It
 * then copies the matching tables with load_lastyear_sisu, which calls fix_bongsa_sisu for grades
 * 1 and 2. After that it reloads the form, backs up the database and raises the change flags.
 * Text-box handlers recompute the total in cyoung, set text_changed and save on leave, while the
 * check methods colour a title label red with the shortfall for the current ayear. Most handlers
 * do nothing while stok is false.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Security.Principal;
using System.Data.OleDb;
using dravalio.schoolmaster.smhamsu;

namespace dravalio.schoolmaster.gosisupun
{
    public partial class Form1 : Form
    {

        #region undo, redo PictureBox

        /// <summary>
        /// The pressed image is shown only while undo is enabled; otherwise the image left by
        /// set_undo_redo_button stays.
        /// </summary>
        private void pictureBox29_MouseDown(object sender, MouseEventArgs e)
        {
            if (picturebox_undo_enable)
            {
                pictureBox29.Image = Properties.Resources.blue17_back_c;
            }
        }
        /// <summary>
        /// The enable state is refreshed first, so the hover image is chosen from a current
        /// picturebox_undo_enable value.
        /// </summary>
        private void pictureBox29_MouseEnter(object sender, EventArgs e)
        {
            set_undo_redo_button();
            if (picturebox_undo_enable)
            {
                pictureBox29.Image = Properties.Resources.blue17_back_m;
            }
        }
        /// <summary>
        /// Undo runs on release, not on press, and the button state is refreshed afterwards in
        /// either case, so the image matches the new undo/redo availability.
        /// </summary>
        private void pictureBox29_MouseUp(object sender, MouseEventArgs e)
        {
            if (picturebox_undo_enable)
            {
                do_undo();
            }
            set_undo_redo_button();
        }
        /// <summary>
        /// Leaving the box restores whatever image set_undo_redo_button picks for the current
        /// state.
        /// </summary>
        private void pictureBox29_MouseLeave(object sender, EventArgs e)
        {
            set_undo_redo_button();
        }

        /// <summary>
        /// Mirrors the undo box, but is gated by picturebox_redo_enable.
        /// </summary>
        private void pictureBox30_MouseDown(object sender, MouseEventArgs e)
        {
            if (picturebox_redo_enable)
            {
                pictureBox30.Image = Properties.Resources.blue17_next_c;
            }
        }
      
        /// <summary>
        /// The state is refreshed before the hover image is chosen, as for undo.
        /// </summary>
        private void pictureBox30_MouseEnter(object sender, EventArgs e)
        {
            set_undo_redo_button();
            if (picturebox_redo_enable)
            {
                pictureBox30.Image = Properties.Resources.blue17_next_m;
            }
        }
        /// <summary>
        /// do_redo runs on release only when redo is enabled, and the button state is then
        /// refreshed.
        /// </summary>
        private void pictureBox30_MouseUp(object sender, MouseEventArgs e)
        {
            if (picturebox_redo_enable)
            {
                do_redo();
            }
            set_undo_redo_button();
        }
        private void pictureBox30_MouseLeave(object sender, EventArgs e)
        {
            set_undo_redo_button();
        }
        #endregion

        #region 선택했을 때 새로운 테이블로 불러오기

        private void t1_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
        }
        #endregion
        #region 초기화


        /// <summary>
        /// '데이터불러오기' 버튼 클릭 시
        /// </summary>
        private void button7_Click(object sender, EventArgs e)
        {
            // The default prompt names ayear directly; for ayear "2", "4" or "6" it is replaced by
            // a prompt about the grade pair that starts at the odd year below.
            string aaa = "작년 " + ayear + "학년의 시수를 불러올까요?";
            if (ayear == "2")
            {
                aaa = "작년 1학년 때 편성된 1,2학년군의 편성 시수를 불러올까요?";
            }
            else if (ayear == "4")
            {
                aaa = "작년 3학년 때 편성된 3,4학년군의 편성 시수를 불러올까요?";
            }
            else if (ayear == "6")
            {
                aaa = "작년 5학년 때 편성된 5,6학년군의 편성 시수를 불러올까요?";
            }

            // A three-button confirmation dialog, placed relative to this form by its Location and
            // Size.
            kjuclass.Form1 f = new kjuclass.Form1(2, true, aaa, "예", "아니오", "취소",
                kjuclass.Form1.poptext_aligion.left) { kju_margin_x = 20, kju_image_view = true, kju_image_size = new System.Drawing.Size(40, 40),
                kju_image = kjuclass.Form1.image_selection.check_orange_profile, kju_Parent_location = this.Location, kju_Parent_size = this.Size, kju_X_move = -10 };

            DialogResult r = f.ShowDialog();


            // No and Cancel return before any table is touched; every other result, Yes included,
            // falls through to the import.
            if (r == DialogResult.Yes)
            {

            }
            else if (r == DialogResult.No)
            {
                return;
            }
            else if (r == DialogResult.Cancel)
            {
                return;
            }
            f.Dispose();

            // If the download of last year's file reports false, the import stops here and the
            // current tables stay as they were.
            Form_smhamsu fors = new Form_smhamsu(1, this.Location, this.Size);
            if (!fors.download_lastyear_file_sisu(false))
            {
                return;
            }
            // Order matters: the tables are copied first, then the form is refilled from them, and
            // only then is the backup taken. Clearing text_changed means the next Leave of a box
            // does not write that box's old text over the imported values.
            load_lastyear_sisu(ayear);
            load_f_data();
            show_popup_message("작년 시수를 가져왔습니다.", kjuclass.Form1.image_selection.check_orange_profile);
            backup_db();
            this.text_changed = false;
            this.ischanged = true;
            this.apply_changed = true;
        }

        /// <summary>
        /// 작년 시수 불러오기
        /// </summary>
        /// <param name="ayearr"></param>
        public void load_lastyear_sisu(string ayearr)
        {
            // ayearr may hold several comma-separated years, for example "3,4", and each is
            // processed in turn on one shared connection.
            string[] ayear_list = ayearr.Split(new char[] { ',' });


            OleDbConnection Conn_smmd = new OleDbConnection(ConStr);
            Conn_smmd.Open();

            foreach (string t in ayear_list)
            {
                string syear = t;

                // Even years read the odd year's tables from last year's file. For t = "4" the
                // sources are changche_d3 and gsisup3 and the targets are changche_d4 and gsisup4,
                // while odd years copy the table of the same number.
                if (t == "2")
                {
                    syear = "1";
                }
                else if (t == "4")
                {
                    syear = "3";
                }
                else if (t == "6")
                {
                    syear = "5";
                }

                string fromname = "changche_d" + syear;
                string fromname2 = "gsisup" + syear;
                string toname = "changche_d" + t;
                string toname2 = "gsisup" + t;


                //기존 테이블 삭제
                OleDbCommand Comm = new OleDbCommand("drop table " + toname, Conn_smmd);
                Comm.ExecuteNonQuery();

                Comm = new OleDbCommand("drop table " + toname2, Conn_smmd);
                Comm.ExecuteNonQuery();

                // SELECT INTO creates the target anew from gsisup.mdb in the lastyear folder under
                // the working directory, so the target must not exist; this is why both drops come
                // first.
                Comm = new OleDbCommand("select * into " + toname + " from " + fromname + " in '.\\lastyear\\gsisup.mdb'", Conn_smmd);
                Comm.ExecuteNonQuery();

                Comm = new OleDbCommand("select * into " + toname2 + " from " + fromname2 + " in '.\\lastyear\\gsisup.mdb'", Conn_smmd);
                Comm.ExecuteNonQuery();

                // Only the gsisup copy gets gnum set as its primary key here; the changche_d copy
                // gets no key.
                Comm = new OleDbCommand("alter table " + toname2 + " add primary key(gnum)", Conn_smmd);
                Comm.ExecuteNonQuery();

                // fix_bongsa_sisu is called only for targets 1 and 2, and it receives t, so it
                // edits the tables that were just copied.
                if (t == "1" || t == "2")
                {
                    fix_bongsa_sisu(t, Conn_smmd);
                }
            }



            // The connection is closed only on the normal path, after every year in the list has
            // been processed.
            Conn_smmd.Close();
        }

        /// <summary>
        /// 학년군별 봉사-안전 시수 처리
        /// </summary>
        public void fix_bongsa_sisu(string syear, OleDbConnection Conn_smmd)
        {
            // Despite its name, fromname is the table that is both read and updated.
            string fromname = "changche_d" + syear;
            // kjutf turns true on the first matching row with a checked column other than "0".
            // That row set is then zeroed, and the totals below are rebuilt.
            bool kjutf = false;

            // Odd years check y1 to y4 and even years only y3 and y4. Years 1 and 2 match both
            // '봉사' and '안전' rows, while 3 to 6 match '봉사' only. For syear "2", a row with y1 = 2,
            // y3 = 0 and y4 = 0 leaves kjutf false.
            if (syear == "1")
            {
                OleDbCommand Comm = new OleDbCommand("Select y1, y2, y3, y4 From " + fromname + " Where joung in ('봉사', '안전')", Conn_smmd);
                OleDbDataReader DReader = Comm.ExecuteReader();

                while (DReader.Read())
                {
                    // The values are compared as text, so a null column, which reads as an empty
                    // string, counts as non-zero.
                    if (DReader[0].ToString() != "0")
                    {
                        kjutf = true;
                        break;
                    }
                    if (DReader[1].ToString() != "0")
                    {
                        kjutf = true;
                        break;
                    }
                    if (DReader[2].ToString() != "0")
                    {
                        kjutf = true;
                        break;
                    }
                    if (DReader[3].ToString() != "0")
                    {
                        kjutf = true;
                        break;
                    }
                }
                DReader.Close();

                if (kjutf)
                {
                    // All four columns of every matching row are zeroed, not only the column that
                    // was non-zero.
                    new OleDbCommand("update " + fromname + " set y1 = 0, y2 = 0, y3 = 0, y4 = 0 where joung in ('봉사', '안전')", Conn_smmd).ExecuteNonQuery();
                }
            }
            else if (syear == "2")
            {
                OleDbCommand Comm = new OleDbCommand("Select y3, y4 From " + fromname + " Where joung in ('봉사', '안전')", Conn_smmd);
                OleDbDataReader DReader = Comm.ExecuteReader();

                while (DReader.Read())
                {
                    if (DReader[0].ToString() != "0")
                    {
                        kjutf = true;
                        break;
                    }
                    if (DReader[1].ToString() != "0")
                    {
                        kjutf = true;
                        break;
                    }
                }
                DReader.Close();

                if (kjutf)
                {
                    // For even years only y3 and y4 are cleared, so y1 and y2 keep their values.
                    new OleDbCommand("update " + fromname + " set y3 = 0, y4 = 0 where joung in ('봉사', '안전')", Conn_smmd).ExecuteNonQuery();
                }
            }
            else if (syear == "3")
            {
                OleDbCommand Comm = new OleDbCommand("Select y1, y2, y3, y4 From " + fromname + " Where joung in ('봉사')", Conn_smmd);
                OleDbDataReader DReader = Comm.ExecuteReader();

                while (DReader.Read())
                {
                    if (DReader[0].ToString() != "0")
                    {
                        kjutf = true;
                        break;
                    }
                    if (DReader[1].ToString() != "0")
                    {
                        kjutf = true;
                        break;
                    }
                    if (DReader[2].ToString() != "0")
                    {
                        kjutf = true;
                        break;
                    }
                    if (DReader[3].ToString() != "0")
                    {
                        kjutf = true;
                        break;
                    }
                }
                DReader.Close();

                if (kjutf)
                {
                    new OleDbCommand("update " + fromname + " set y1 = 0, y2 = 0, y3 = 0, y4 = 0 where joung in ('봉사')", Conn_smmd).ExecuteNonQuery();
                }
            }
            else if (syear == "4")
            {
                OleDbCommand Comm = new OleDbCommand("Select y3, y4 From " + fromname + " Where joung in ('봉사')", Conn_smmd);
                OleDbDataReader DReader = Comm.ExecuteReader();

                while (DReader.Read())
                {
                    if (DReader[0].ToString() != "0")
                    {
                        kjutf = true;
                        break;
                    }
                    if (DReader[1].ToString() != "0")
                    {
                        kjutf = true;
                        break;
                    }
                }
                DReader.Close();

                if (kjutf)
                {
                    new OleDbCommand("update " + fromname + " set y3 = 0, y4 = 0 where joung in ('봉사')", Conn_smmd).ExecuteNonQuery();
                }
            }
            else if (syear == "5")
            {
                OleDbCommand Comm = new OleDbCommand("Select y1, y2, y3, y4 From " + fromname + " Where joung in ('봉사')", Conn_smmd);
                OleDbDataReader DReader = Comm.ExecuteReader();

                while (DReader.Read())
                {
                    if (DReader[0].ToString() != "0")
                    {
                        kjutf = true;
                        break;
                    }
                    if (DReader[1].ToString() != "0")
                    {
                        kjutf = true;
                        break;
                    }
                    if (DReader[2].ToString() != "0")
                    {
                        kjutf = true;
                        break;
                    }
                    if (DReader[3].ToString() != "0")
                    {
                        kjutf = true;
                        break;
                    }
                }
                DReader.Close();

                if (kjutf)
                {
                    new OleDbCommand("update " + fromname + " set y1 = 0, y2 = 0, y3 = 0, y4 = 0 where joung in ('봉사')", Conn_smmd).ExecuteNonQuery();
                }
            }
            else if (syear == "6")
            {
                OleDbCommand Comm = new OleDbCommand("Select y3, y4 From " + fromname + " Where joung in ('봉사')", Conn_smmd);
                OleDbDataReader DReader = Comm.ExecuteReader();

                while (DReader.Read())
                {
                    if (DReader[0].ToString() != "0")
                    {
                        kjutf = true;
                        break;
                    }
                    if (DReader[1].ToString() != "0")
                    {
                        kjutf = true;
                        break;
                    }
                }
                DReader.Close();

                if (kjutf)
                {
                    new OleDbCommand("update " + fromname + " set y3 = 0, y4 = 0 where joung in ('봉사')", Conn_smmd).ExecuteNonQuery();
                }
            }
            // Once rows were zeroed, each column is summed over all rows of the table, and the
            // four sums become the '창체' gsisuin values in the gsisup table of the same number.
            if (kjutf)
            {
                int b, bb, c, cc;
                b = 0; bb = 0; c = 0; cc = 0;

                OleDbCommand Comm = new OleDbCommand("Select y1, y2, y3, y4 From " + fromname, Conn_smmd);
                OleDbDataReader DReader = Comm.ExecuteReader();

                while (DReader.Read())
                {
                    // Each column is parsed on its own, so a value int.Parse rejects (null, empty
                    // or decimal) adds nothing to that one sum and leaves the other three sums
                    // unaffected.
                    try
                    {
                        b = b + int.Parse(DReader[0].ToString());
                    }
                    catch
                    {
                    }
                    try
                    {
                        bb = bb + int.Parse(DReader[1].ToString());
                    }
                    catch
                    {
                    }
                    try
                    {
                        c = c + int.Parse(DReader[2].ToString());
                    }
                    catch
                    {
                    }
                    try
                    {
                        cc = cc + int.Parse(DReader[3].ToString());
                    }
                    catch
                    {
                    }
                }
                DReader.Close();

                // ssyear1 and ssyear2 are the two grades of the pair. y1 maps to ssyear1 term 1,
                // y2 to ssyear1 term 2, y3 to ssyear2 term 1 and y4 to ssyear2 term 2. For syear
                // "2" with sums 10, 12, 8 and 9, grade 1 gets 10 and 12 and grade 2 gets 8 and 9.
                string ttt = "gsisup" + syear;
                string ssyear1 = "1";
                string ssyear2 = "2";

                // The non-short-circuit | on two bools gives the same result as ||.
                if (syear == "3" | syear == "4")
                {
                    ssyear1 = "3";
                    ssyear2 = "4";
                }
                else if (syear == "5" | syear == "6")
                {
                    ssyear1 = "5";
                    ssyear2 = "6";
                }

                new OleDbCommand("update " + ttt + " set gsisuin = " + b.ToString() + " where gsub = '창체' and gyear = '" + ssyear1 + "' and ghakgi = '1'", Conn_smmd).ExecuteNonQuery();
                new OleDbCommand("update " + ttt + " set gsisuin = " + bb.ToString() + " where gsub = '창체' and gyear = '" + ssyear1 + "' and ghakgi = '2'", Conn_smmd).ExecuteNonQuery();
                new OleDbCommand("update " + ttt + " set gsisuin = " + c.ToString() + " where gsub = '창체' and gyear = '" + ssyear2 + "' and ghakgi = '1'", Conn_smmd).ExecuteNonQuery();
                new OleDbCommand("update " + ttt + " set gsisuin = " + cc.ToString() + " where gsub = '창체' and gyear = '" + ssyear2 + "' and ghakgi = '2'", Conn_smmd).ExecuteNonQuery();
            }
        }

        /// <summary>
        /// popup message box
        /// </summary>
        /// <param name="aa"></param>
        private void show_popup_message(string aa, kjuclass.Form1.image_selection icon)
        {
            // Shows aa with the given icon, placed relative to this form, and blocks until it is
            // closed; the result does not change anything.
            kjuclass.Form1 f = new kjuclass.Form1(1, true, aa, "확 인", "아니오", "취소",
                kjuclass.Form1.poptext_aligion.left) { kju_margin_x = 20, kju_image_view = true, kju_image_size = new System.Drawing.Size(40, 40),
                kju_image = icon,
                kju_Parent_location = this.Location, kju_Parent_size = this.Size, kju_X_move = -10 };
            DialogResult r = f.ShowDialog();

            if (r == DialogResult.Yes)
            {
            }
            f.Dispose();
        }

        /// <summary>
        /// 시수 변경이 일어났는지 확인
        /// </summary>
        private void tb_cy111_TextChanged(object sender, EventArgs e)
        {
            // Edits made while stok is false mark nothing as changed.
            if (!stok)
                return;
            TextBox tt = (TextBox)sender;

            string tt_name = tt.Name;
            // The index comes from the last character of the box name minus one, so a name ending
            // in "3" selects index 2 of the cyoung arrays; the name must end in a digit.
            int ssjj = int.Parse(tt_name[tt_name.Length - 1].ToString()) - 1;
            int sum_cyoung = 0;
            // When changcheyoungyuk_punsung is false, only the change is recorded; no total is
            // recomputed and no title is checked.
            if (!changcheyoungyuk_punsung)
            {
                text_changed = true;
                this.ischanged = true;
                this.sisuvalue = tt.Text;
                ttt = tt.Name;
                return;
            }
            try
            {
                // If any box is not an integer, the four-box sum is never assigned and the total
                // shows 0. Boxes holding 3, 2, 0 and "" give "0", not 5. For years 1 and 2, a bad
                // anjun value keeps the four-box sum.
                sum_cyoung = int.Parse(cyoung1[ssjj].Text) + int.Parse(cyoung2[ssjj].Text) + int.Parse(cyoung3[ssjj].Text) + int.Parse(cyoung4[ssjj].Text);
                if (ayear == "1" | ayear == "2")
                {
                    sum_cyoung += int.Parse(anjun[ssjj].Text);//안.전 자동 체험활동(동아리) 시수 합
                }
            }
            catch
            {
            }
            cyoung[ssjj].Text = sum_cyoung.ToString();

            text_changed = true;
            this.ischanged = true;
            // sisuvalue and ttt keep the text and name of the box edited last.
            this.sisuvalue = tt.Text; ttt = tt.Name;

            // The title is rechecked after the total changes, so its warning follows the edit.
            set_changche_totalsisu_check();
        }

        private void tb_cy111_Leave(object sender, EventArgs e)
        {

            // A blank box becomes "0" before saving. If the box also uses tb_cy111_TextChanged,
            // this assignment sets text_changed while stok holds, so the 0 is saved.
            TextBox tt = (TextBox)sender;
            if (tt.Text == "")
            {
                tt.Text = "0";
            }
            // The box is saved only after an edit, and the flag is cleared afterwards, so tabbing
            // through unchanged boxes writes nothing.
            if (text_changed)
            {
                save_changche_youngyuk(tt.Name, tt.Text);
            }

            text_changed = false;
        }

        /// <summary>
        /// 창의적 체험활동 영역별 합계를 전체 합계로 수정
        /// </summary>
        private void set_changche_youngyuk_hap()
        {
            // Opens a connection of its own; the overload does the work so that callers holding an
            // open connection can share it.
            OleDbConnection Conn_smmd = new OleDbConnection(ConStr);
            Conn_smmd.Open();

            set_changche_youngyuk_hap(Conn_smmd);

            Conn_smmd.Close();
        }
        /// <summary>
        /// 창의적 체험활동 영역별 합계를 전체 합계로 수정
        /// </summary>
        private void set_changche_youngyuk_hap(OleDbConnection Conn)
        {
            // For each index the total is rebuilt from the area boxes, plus anjun for years 1 and
            // 2. Non-integer text throws FormatException out of the method, since nothing catches
            // it here.
            for (int a = 0; a < cyoung.Length; a++)
            {
                int b = int.Parse(cyoung1[a].Text) +
                    int.Parse(cyoung2[a].Text) +
                    int.Parse(cyoung3[a].Text) +
                    int.Parse(cyoung4[a].Text);

                if (ayear == "1" | ayear == "2")
                {
                    b += int.Parse(anjun[a].Text);
                }

                // The row is written only when the shown text differs. It goes to the table named
                // by aayear and is keyed by the cyoung box's Name in gt.
                if (cyoung[a].Text != b.ToString())
                {
                    cyoung[a].Text = b.ToString();

                    new OleDbCommand("update " + aayear + " set gsisuin = " + cyoung[a].Text + " where gt = '" + cyoung[a].Name + "'", Conn).ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// 창의적 체험활동 전체 합계를 영역별 합계로 수정
        /// (참고, 만약 전체 합계 수정가능 시에 사용 가능)
        /// </summary>
        private void set_changche_hap_youngyuk()
        {
            // Runs only when changcheyoungyuk_punsung is false, that is when the total, not the
            // areas, is the edited value.
            if (changcheyoungyuk_punsung)
                return;

            OleDbConnection Conn_smmd = new OleDbConnection(ConStr);
            Conn_smmd.Open();
            set_changche_hap_youngyuk(Conn_smmd);
            Conn_smmd.Close();
        }
        /// <summary>
        /// 창의적 체험활동 전체 합계를 영역별 합계로 수정
        /// (참고, 만약 전체 합계 수정가능 시에 사용 가능)
        /// </summary>
        private void set_changche_hap_youngyuk(OleDbConnection Conn)
        {
            if (changcheyoungyuk_punsung)
                return;

            // Each row's area boxes are adjusted so that, with anjun for years 1 and 2, they add
            // up to the typed total.
            for (int a = 0; a < cyoung.Length; a++)
            {

                bool kjutf = false;

                int c1, c2, c3, c4, c5, ch_sum, cc_sum;

                c1 = int.Parse(cyoung1[a].Text);
                c2 = int.Parse(cyoung2[a].Text);
                c3 = int.Parse(cyoung3[a].Text);
                c4 = int.Parse(cyoung4[a].Text);
                c5 = 0;


                //'1,2학년군 창의적체험활동 시수에 안전 시수가 합쳐짐
                if (ayear == "1" | ayear == "2")
                {
                    c5 = int.Parse(anjun[a].Text);//안.전 자동 체험활동(동아리) 시수 합
                }


                ch_sum = c1 + c2 + c3 + c4 + c5;

                int c_new = int.Parse(cyoung[a].Text);

                // A total above the sum puts the whole difference into the first area. With c1 =
                // 3, a sum of 10 and a total of 12, cyoung1 becomes 5.
                if (c_new != ch_sum)
                {
                    if (c_new > ch_sum)
                    {
                        cc_sum = c_new - ch_sum;
                        int cc_last = c1 + cc_sum;

                        cyoung1[a].Text = cc_last.ToString();

                        kjutf = true;

                    }
                    else if (c_new < ch_sum)
                    {
                        // A total below the sum removes one hour at a time, in turn from c1, c2,
                        // c3 and c4, skipping zeros, until the removed count reaches the
                        // difference; anjun is never reduced. With 2, 1, 4 and 0 and a total of 4,
                        // the difference is 3 and the result is 1, 0, 3, 0.
                        cc_sum = ch_sum - c_new;


                        int cc_last, x;
                        x = 0;
                        cc_last = 0;

                        // The boxes are written only at a break. If the difference exceeds c1 to
                        // c4 together, all 999 rounds run, the boxes keep their old text, and the
                        // four saves below still run.
                        for (int z = 0; z < 999; z++)
                        {
                            if (c1 > 0)
                            {
                                c1 = c1 - 1;
                                x = x + 1;
                            }

                            if (x >= cc_sum)
                            {
                                cyoung1[a].Text = c1.ToString();
                                cyoung2[a].Text = c2.ToString();
                                cyoung3[a].Text = c3.ToString();
                                cyoung4[a].Text = c4.ToString();
                                break;
                            }

                            if (c2 > 0)
                            {
                                c2 = c2 - 1;
                                x = x + 1;
                            }


                            if (x >= cc_sum)
                            {
                                cyoung1[a].Text = c1.ToString();
                                cyoung2[a].Text = c2.ToString();
                                cyoung3[a].Text = c3.ToString();
                                cyoung4[a].Text = c4.ToString();
                                break;
                            }


                            if (c3 > 0)
                            {
                                c3 = c3 - 1;
                                x = x + 1;
                            }


                            if (x >= cc_sum)
                            {
                                cyoung1[a].Text = c1.ToString();
                                cyoung2[a].Text = c2.ToString();
                                cyoung3[a].Text = c3.ToString();
                                cyoung4[a].Text = c4.ToString();
                                break;
                            }


                            if (c4 > 0)
                            {
                                c4 = c4 - 1;
                                x = x + 1;
                            }


                            if (x >= cc_sum)
                            {
                                cyoung1[a].Text = c1.ToString();
                                cyoung2[a].Text = c2.ToString();
                                cyoung3[a].Text = c3.ToString();
                                cyoung4[a].Text = c4.ToString();
                                break;
                            }
                        }

                        kjutf = true;

                    }
                }

                // Only the four area boxes are saved, with false and the shared connection; the
                // total box is not saved here.
                if (kjutf)
                {
                    save_changche_youngyuk(cyoung1[a].Name, cyoung1[a].Text, false, Conn);
                    save_changche_youngyuk(cyoung2[a].Name, cyoung2[a].Text, false, Conn);
                    save_changche_youngyuk(cyoung3[a].Name, cyoung3[a].Text, false, Conn);
                    save_changche_youngyuk(cyoung4[a].Name, cyoung4[a].Text, false, Conn);
                }
            }
        }

        /// <summary>
        /// Applies only when ayear is "2". Blank or non-numeric anjun boxes count as 0, and a sum
        /// below anjun_gijusisu turns label9 red. With 4, "" and 3 against 8, the sum is 7, so
        /// label9 is red.
        /// </summary>
        private void set_anjun_sisu_backcolor()
        {
            if (ayear == "2")
            {
                int sum_anjun_hj = 0;

                foreach (TextBox t in anjun)
                {
                    int t_int = 0;
                    int.TryParse(t.Text, out t_int);

                    sum_anjun_hj = sum_anjun_hj + t_int;
                }

                if (sum_anjun_hj < anjun_gijusisu)
                {
                    label9.BackColor = System.Drawing.Color.Red;
                    label9.ForeColor = System.Drawing.Color.White;
                }
                else
                {
                    label9.BackColor = System.Drawing.Color.Lavender;
                    label9.ForeColor = System.Drawing.Color.Black;
                }
            }
        }

        /// <summary>
        /// Recolours label9 on validation and never cancels it.
        /// </summary>
        private void tb_cy151_Validating(object sender, CancelEventArgs e)
        {
            set_anjun_sisu_backcolor();
        }
        #endregion

        #region 교과(군) 시수 체크
        /// <summary>
        /// 교과(군) 시수 합계 체크
        /// </summary>
        /// <returns></returns>
        private int get_subj_total_sisu_check()
        {
            // Returns the shortfall to show; 0 or less means no warning. Years 1 and 2, a stok
            // value of false, or a non-"0" hj box of the pair all give 0.
            if (!stok)
                return 0;

            if (ayear == "1" || ayear == "2")
            {
                return 0;
            }
            else if (ayear == "3" || ayear == "4")
            {
                if (hj34a.Text != "0" || hj34b.Text != "0")
                    return 0;
            }
            else if (ayear == "5" || ayear == "6")
            {
                if (hj56a.Text != "0" || hj56b.Text != "0")
                    return 0;
            }


            try
            {
                int x1, x2;
                x1 = 0; x2 = 0;

                if (ayear == "1" || ayear == "2")
                {
                    x1 = int.Parse(label_tg1.Text) - int.Parse(label_kg1.Text);
                    x2 = int.Parse(label_tg2.Text) - int.Parse(label_kg2.Text);
                }
                else if (ayear == "3" || ayear == "4")
                {
                    x1 = int.Parse(label_tg3.Text) - int.Parse(label_kg3.Text);
                    x2 = int.Parse(label_tg4.Text) - int.Parse(label_kg4.Text);
                }
                else if (ayear == "5" || ayear == "6")
                {
                    x1 = int.Parse(label_tg5.Text) - int.Parse(label_kg5.Text);
                    x2 = int.Parse(label_tg6.Text) - int.Parse(label_kg6.Text);
                }

                // The result is (tg - kg) of the first grade minus (tg - kg) of the second. With
                // 100 - 20 and 95 - 20 the result is 80 - 75 = 5.
                int check_int2 = x1 - x2;

                return check_int2;
            }
            catch
            {
                // Any label text that is not an integer gives 0, so no warning is shown.
                return 0;
            }
        }

        /// <summary>
        /// 교과(군) 시수 합계 표시
        /// </summary>
        private void set_subj_total_check()
        {
            if (!stok)
                return;

           // label87 is the default and serves years 5 and 6, label74 serves 3 and 4, and label3
           // is chosen for 1 and 2 but never changed.
           Label title_label = label87;

            if (ayear == "1" || ayear == "2")
            {
                title_label = label3;
            }
            else if (ayear == "3" || ayear == "4")
            {
                title_label = label74;
            }

            if (ayear == "1" || ayear == "2")
            {
                //타이틀 표시는 무의미
                return;
            }
            
            // A non-"0" hj box of the pair resets the title to its plain look without running the
            // check.
            if (ayear == "3" || ayear == "4")
            {
                if (hj34a.Text != "0" || hj34b.Text != "0")
                {
                    title_label.BackColor = Color.Lavender;
                    title_label.ForeColor = Color.Black;
                    title_label.Text = "교과\r\n(군)";

                    return;
                }
            }
            else if (ayear == "5" || ayear == "6")
            {
                if (hj56a.Text != "0" || hj56b.Text != "0")
                {
                    title_label.BackColor = Color.Lavender;
                    title_label.ForeColor = Color.Black;
                    title_label.Text = "교과\r\n(군)";

                    return;
                }
            }

            int check_int =  get_subj_total_sisu_check();

            // A positive result turns the title red with "-N" appended, so 5 shows "-5"; zero or a
            // negative result restores the plain look.
            if (check_int > 0)
            {
                title_label.BackColor = Color.Red;
                title_label.ForeColor = Color.White;
                title_label.Text = "교과\r\n(군)\r\n-" + check_int.ToString();
            }
            else
            {
                title_label.BackColor = Color.Lavender;
                title_label.ForeColor = Color.Black;
                title_label.Text = "교과\r\n(군)";
            }
        }
        #endregion

        #region 창의적 체험활동 시수 체크
        /// <summary>
        /// 창의적체험활동 시수 체크
        /// </summary>
        /// <returns></returns>
        private int get_changche_totalsisu_check()
        {
            if (!stok)
                return 0;

            if (ayear == "1" || ayear == "2")
            {
                return 0;
            }
            else if (ayear == "3" || ayear == "4")
            {
                if (hj34a.Text != "0" || hj34b.Text != "0")
                    return 0;
            }
            else if (ayear == "5" || ayear == "6")
            {
                if (hj56a.Text != "0" || hj56b.Text != "0")
                    return 0;
            }

            int kaeselsu_cheak1, kaeselsu_cheak, kaeselsu_cheak2;

            try
            {
                if (ayear == "1" || ayear == "2")
                {
                    int kaeselsu_cheak2x = int.Parse(label_kg1.Text) - anjun_gijusisu;//기준시수 - 안.전 시수

                    kaeselsu_cheak2 = int.Parse(label_kg2.Text);

                    int check1, check2;

                    check1 = int.Parse(tb_cy151.Text) + int.Parse(tb_cy152.Text) + int.Parse(tb_cy153.Text) + int.Parse(tb_cy154.Text);


                    check2 = kaeselsu_cheak2 - check1;


                    kaeselsu_cheak = kaeselsu_cheak2x - check2;

                    kaeselsu_cheak1 = kaeselsu_cheak;
                }
                else if (ayear == "3" || ayear == "4")
                {
                    // The result is kg3 minus kg4. With 34 and 32 it returns 2, and the title
                    // shows "(-2)".
                    int check1 = int.Parse(label_kg3.Text);

                    int kcs_check1 = int.Parse(label_kg4.Text);

                    kaeselsu_cheak1 = check1 - kcs_check1;
                }
                else
                {
                    int check1 = int.Parse(label_kg5.Text);
                    int kcs_check1 = int.Parse(label_kg6.Text);

                    kaeselsu_cheak1 = check1 - kcs_check1;
                }
            }
            catch
            {
                // Unparsable label text yields 0, so no warning is shown.
                kaeselsu_cheak1 = 0;
            }

            return kaeselsu_cheak1;
        }
        
        /// <summary>
        /// 창의적 체험활동 시수 표시
        /// </summary>
        private void set_changche_totalsisu_check()
        {

            if (!stok)
                return;
            // label4 is the default, used for years 1 and 2, which return before any change;
            // label73 serves 3 and 4 and label85 serves 5 and 6.
            Label title_label = label4;
            
            if (ayear == "3" || ayear == "4")
            {
                title_label = label73;
            }
            else if (ayear == "5" || ayear == "6")
            {
                title_label = label85;
            }
            
            if (ayear == "1" || ayear == "2")
            {
                return;
            }
            
            if (ayear == "3" || ayear == "4")
            {
                if (hj34a.Text != "0" || hj34b.Text != "0")
                {
                    title_label.BackColor = Color.Lavender;
                    title_label.ForeColor = Color.Black;
                    title_label.Text = "창의적 체험활동";

                    return;
                }
            }
            else if (ayear == "5" || ayear == "6")
            {
                if (hj56a.Text != "0" || hj56b.Text != "0")
                {
                    title_label.BackColor = Color.Lavender;
                    title_label.ForeColor = Color.Black;
                    title_label.Text = "창의적 체험활동";

                    return;
                }
            }

            int check_int = 0;

            check_int = get_changche_totalsisu_check();

            // Only a positive value from get_changche_totalsisu_check marks the title red with
            // "(-N)"; otherwise the plain text and colours are restored.
            if (check_int > 0)
            {
                title_label.BackColor = Color.Red;
                title_label.ForeColor = Color.White;
                title_label.Text = "창의적 체험활동" + "\r\n(-" + check_int.ToString() + ")";
            }
            else
            {
                title_label.BackColor = Color.Lavender;
                title_label.ForeColor = Color.Black;
                title_label.Text = "창의적 체험활동";

            }
        }
        #endregion

        /// <summary>
        /// 폼 표시 이벤트
        /// </summary>
        private void Form1_Shown(object sender, EventArgs e)
        {
            // When the form is first shown, both title checks run before the other setup calls, so
            // the labels reflect the data loaded at startup.
            set_subj_total_check();
            set_changche_totalsisu_check();
            set_yeartime_view();
            hide_bong_an();

            load_cansisu();

            set_cansisu();
        }
    }
}
