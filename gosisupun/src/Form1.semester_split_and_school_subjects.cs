/*
 * Splits class-hour values between the two boxes of each pair by a ratio, and manages the hakja
 * text boxes: it cleans up their input, totals them, saves them and colours their buttons.
 * set_ilsu_per_time picks the box pairs for a grade and block, re-splits each pair's sum through
 * set_textbox_sisu_byul and hakgisisu_byul, and saves every pair over one shared connection. The
 * hakja handlers need set_hak_ja_btarr to have filled hj_tba and hj_tbb for ayear, and they share
 * the stok and text_changed flags: TextChanged sets the flags, and Leave saves and clears
 * text_changed. load_cansisu fills reference labels that set_cansisu later compares with the
 * current values.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using dravalio.schoolmaster.kjuclass;
using dravalio.schoolmaster.inicls;
using System.Data.OleDb;
using dravalio.schoolmaster.smhamsu;

namespace dravalio.schoolmaster.gosisupun
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Re-splits the pairs of grade syear using the ratio dt[0] / dt[2] and saves each box. jj
        /// "1" takes the first block of pairs, "2" the second block and "3" both. Returns true on
        /// success. Returns false when any step throws, for example on non-numeric dt or box text,
        /// dt[2] equal to zero, or a database error. Pairs handled before such a failure keep their
        /// new text and saved values.
        /// </summary>
        private bool set_ilsu_per_time(string syear, string jj)
        {
            // tb1[i] and tb2[i] form one pair; both lists are always filled together, so their
            // indexes stay aligned.
            List<TextBox> tb1 = new List<TextBox>(20);
            List<TextBox> tb2 = new List<TextBox>(20);
            // 기준시수세팅
            dravalio.schoolmaster.g_siilsu_get.Form1 f1 = new g_siilsu_get.Form1(1);
            // get_suupilsu_hakgi returns strings; only dt[0] and dt[2] are used here.
            string[] dt = f1.get_suupilsu_hakgi(syear);
            try
            {
                // This is computed before syear is checked, so bad data fails the call even for a
                // grade with no pairs; a zero dt[2] throws DivideByZeroException into the catch.
                decimal hakgi1byul = decimal.Parse(dt[0]) / decimal.Parse(dt[2]);
                // A syear outside "1" to "6" adds no pairs, so the loop below does nothing and the
                // method still returns true.
                if (syear == "1")
                {
                    if (jj == "1" || jj == "3")
                    {
                        tb1.Add(t1); tb2.Add(t2);
                        tb1.Add(t29); tb2.Add(t30);
                        tb1.Add(t85); tb2.Add(t86);
                        tb1.Add(t89); tb2.Add(t90);
                        tb1.Add(t93); tb2.Add(t94);
                    }
                    if (jj == "2" || jj == "3")
                    {
                        // When changcheyoungyuk_punsung is set, the second block is spread over
                        // several tb_cy pairs; otherwise a single pair holds it.
                        if (changcheyoungyuk_punsung)
                        {
                            tb1.Add(tb_cy111); tb2.Add(tb_cy112);
                            tb1.Add(tb_cy121); tb2.Add(tb_cy122);
                            tb1.Add(tb_cy131); tb2.Add(tb_cy132);
                            tb1.Add(tb_cy141); tb2.Add(tb_cy142);
                            tb1.Add(tb_cy151); tb2.Add(tb_cy152);
                        }
                        else
                        {
                            tb1.Add(t97); tb2.Add(t98);
                        }
                    }
                }
                else if (syear == "2")
                {
                    if (jj == "1" || jj == "3")
                    {
                        tb1.Add(t3); tb2.Add(t4);
                        tb1.Add(t31); tb2.Add(t32);
                        tb1.Add(t87); tb2.Add(t88);
                        tb1.Add(t91); tb2.Add(t92);
                        tb1.Add(t95); tb2.Add(t96);
                    }
                    if (jj == "2" || jj == "3")
                    {
                        if (changcheyoungyuk_punsung)
                        {
                            tb1.Add(tb_cy113); tb2.Add(tb_cy114);
                            tb1.Add(tb_cy123); tb2.Add(tb_cy124);
                            tb1.Add(tb_cy133); tb2.Add(tb_cy134);
                            tb1.Add(tb_cy143); tb2.Add(tb_cy144);
                            tb1.Add(tb_cy153); tb2.Add(tb_cy154);
                        }
                        else
                        {
                            tb1.Add(t99); tb2.Add(t100);
                        }
                    }
                }
                else if (syear == "3")
                {
                    // Grades 3 to 6 have nine or ten first-block pairs, where grades 1 and 2 have
                    // five, and four tb_cy pairs instead of five.
                    if (jj == "1" || jj == "3")
                    {
                        tb1.Add(t5); tb2.Add(t6);
                        tb1.Add(t13); tb2.Add(t14);
                        tb1.Add(t21); tb2.Add(t22);
                        tb1.Add(t33); tb2.Add(t34);
                        tb1.Add(t41); tb2.Add(t42);
                        tb1.Add(t53); tb2.Add(t54);
                        tb1.Add(t61); tb2.Add(t62);
                        tb1.Add(t69); tb2.Add(t70);
                        tb1.Add(t77); tb2.Add(t78);
                    }
                    if (jj == "2" || jj == "3")
                    {
                        if (changcheyoungyuk_punsung)
                        {
                            tb1.Add(tb_cy311); tb2.Add(tb_cy312);
                            tb1.Add(tb_cy321); tb2.Add(tb_cy322);
                            tb1.Add(tb_cy331); tb2.Add(tb_cy332);
                            tb1.Add(tb_cy341); tb2.Add(tb_cy342);
                        }
                        else
                        {
                            tb1.Add(t101); tb2.Add(t102);
                        }
                    }
                }
                else if (syear == "4")
                {
                    if (jj == "1" || jj == "3")
                    {
                        tb1.Add(t7); tb2.Add(t8);
                        tb1.Add(t15); tb2.Add(t16);
                        tb1.Add(t23); tb2.Add(t24);
                        tb1.Add(t35); tb2.Add(t36);
                        tb1.Add(t43); tb2.Add(t44);
                        tb1.Add(t55); tb2.Add(t56);
                        tb1.Add(t63); tb2.Add(t64);
                        tb1.Add(t71); tb2.Add(t72);
                        tb1.Add(t79); tb2.Add(t80);
                    }
                    if (jj == "2" || jj == "3")
                    {
                        if (changcheyoungyuk_punsung)
                        {
                            tb1.Add(tb_cy313); tb2.Add(tb_cy314);
                            tb1.Add(tb_cy323); tb2.Add(tb_cy324);
                            tb1.Add(tb_cy333); tb2.Add(tb_cy334);
                            tb1.Add(tb_cy343); tb2.Add(tb_cy344);
                        }
                        else
                        {
                            tb1.Add(t103); tb2.Add(t104);
                        }
                    }
                }
                else if (syear == "5")
                {
                    if (jj == "1" || jj == "3")
                    {
                        tb1.Add(t9); tb2.Add(t10);
                        tb1.Add(t17); tb2.Add(t18);
                        tb1.Add(t25); tb2.Add(t26);
                        tb1.Add(t37); tb2.Add(t38);
                        tb1.Add(t45); tb2.Add(t46);
                        tb1.Add(t49); tb2.Add(t50);
                        tb1.Add(t57); tb2.Add(t58);
                        tb1.Add(t65); tb2.Add(t66);
                        tb1.Add(t73); tb2.Add(t74);
                        tb1.Add(t81); tb2.Add(t82);
                    }
                    if (jj == "2" || jj == "3")
                    {
                        if (changcheyoungyuk_punsung)
                        {
                            tb1.Add(tb_cy511); tb2.Add(tb_cy512);
                            tb1.Add(tb_cy521); tb2.Add(tb_cy522);
                            tb1.Add(tb_cy531); tb2.Add(tb_cy532);
                            tb1.Add(tb_cy541); tb2.Add(tb_cy542);
                        }
                        else
                        {
                            tb1.Add(t105); tb2.Add(t106);
                        }
                    }
                }
                else if (syear == "6")
                {
                    if (jj == "1" || jj == "3")
                    {
                        tb1.Add(t11); tb2.Add(t12);
                        tb1.Add(t19); tb2.Add(t20);
                        tb1.Add(t27); tb2.Add(t28);
                        tb1.Add(t39); tb2.Add(t40);
                        tb1.Add(t47); tb2.Add(t48);
                        tb1.Add(t51); tb2.Add(t52);
                        tb1.Add(t59); tb2.Add(t60);
                        tb1.Add(t67); tb2.Add(t68);
                        tb1.Add(t75); tb2.Add(t76);
                        tb1.Add(t83); tb2.Add(t84);
                    }
                    if (jj == "2" || jj == "3")
                    {
                        if (changcheyoungyuk_punsung)
                        {
                            tb1.Add(tb_cy513); tb2.Add(tb_cy514);
                            tb1.Add(tb_cy523); tb2.Add(tb_cy524);
                            tb1.Add(tb_cy533); tb2.Add(tb_cy534);
                            tb1.Add(tb_cy543); tb2.Add(tb_cy544);
                        }
                        else
                        {
                            tb1.Add(t107); tb2.Add(t108);
                        }
                    }
                }

                // One connection serves every save in the loop; the using block closes it also
                // when an exception leaves early.
                using (OleDbConnection Conng = new OleDbConnection(ConStr))
                {
                Conng.Open();
                for (int i = 0; i < tb1.Count; i++)
                {
                    // The split runs before the saves, so the database receives the new values.
                    set_textbox_sisu_byul(tb1[i], tb2[i], hakgi1byul);
                    // The save path is chosen by control name: names containing "cy" go to
                    // save_changche_youngyuk, keyed by name, and all others go to
                    // save_textbox_changed_db.
                    if (tb1[i].Name.Contains("cy"))
                    {
                        save_changche_youngyuk(tb1[i].Name, tb1[i].Text, true, Conng);
                        save_changche_youngyuk(tb2[i].Name, tb2[i].Text, true, Conng);
                    }
                    else
                    {
                        save_textbox_changed_db(tb1[i], Conng);
                        save_textbox_changed_db(tb2[i], Conng);
                    }
                }
                Conng.Close();
                }
                return true;
            }
            catch { }
            return false;
        }
        /// <summary>
        /// Adds the two boxes, splits the sum and writes both parts back, so the pair's total is
        /// kept. int.Parse throws on a blank or non-numeric box, and set_ilsu_per_time catches
        /// that.
        /// </summary>
        private void set_textbox_sisu_byul(TextBox tb1, TextBox tb2, decimal hakgi1byul)
        {
            int sum_y = int.Parse(tb1.Text) + int.Parse(tb2.Text);
            int[] byul_y = hakgisisu_byul(sum_y, hakgi1byul);
            tb1.Text = byul_y[0].ToString();
            tb2.Text = byul_y[1].ToString();
        }
        private int[] hakgisisu_byul(int yilsu, decimal hakgi1byul)
        {
            // ty_1 is the rounded share and ty_2 takes the rest, so ty_1 + ty_2 always equals
            // yilsu. Math.Round on a decimal rounds halves to even. With a ratio of 0.5, 35 gives
            // 17.5, which becomes 18 and 17, while 33 gives 16.5, which becomes 16 and 17.
            int ty_1 = (int)Math.Round(yilsu * hakgi1byul);
            int ty_2 = yilsu - ty_1;
            return new int[] { ty_1, ty_2 };
        }
        private void button_temp_Click(object sender, EventArgs e)
        {
            pop_temp hh = new pop_temp();
            // Only an OK result reloads the form data and redraws the labels; any other result
            // leaves the form as it is.
            if (hh.ShowDialog() == DialogResult.OK)
            {
                // 학기데이터 변경
                load_f_data();
                set_label();
            }
        }

        /// <summary>
        /// Adjusts the layout for ayear. Grades 1 and 2 hide some tb_cy boxes and label100, and
        /// grade 2 also shows button_temp. Grade 3 shows label_tempinfo and greys tb_cy333 and
        /// tb_cy334. Any other ayear returns at once, before the label texts below.
        /// </summary>
        private void hide_bong_an()
        {
            if (ayear == "1")
            {
                // The chained assignment sets Visible to false on every control listed, in one
                // statement.
                label9.Visible = tb_cy151.Visible = tb_cy152.Visible = tb_cy153.Visible = tb_cy154.Visible = false;
                label7.Visible = tb_cy131.Visible = tb_cy132.Visible = tb_cy133.Visible = tb_cy134.Visible = false;
                label100.Visible = false;
            }
            else if (ayear == "2")
            {
                tb_cy153.Visible = tb_cy154.Visible = false;
                tb_cy133.Visible = tb_cy134.Visible = false;
                label100.Visible = false;
                button_temp.Visible = true;
            }
            else if (ayear == "3")
            {
                label_tempinfo.Visible = true;
                tb_cy333.BackColor = tb_cy334.BackColor = Color.DarkGray;
            }
            else return;

            // Only grades 1 and 2 replace the notice text of label172 and label97 and hide
            // label98.
            if (ayear == "1" || ayear == "2")
            {
                label172.Text = "◆ 교과군별 및 창체는 20% 범위 내에서 시수 증감이 가능하지만";
                label97.Text = "학년군별 총 수업시간 수는 기준시수보다 미만이 되면 안됩니다.";
                label98.Visible = false;
            }
        }
        /// <summary>
        /// Picks the four a-boxes and four b-boxes of the band that holds ayear. An array position
        /// later becomes the sp1 key in save_hakja_db, so this order sets which row each box is
        /// saved to. An ayear outside 1–6 leaves both arrays as they were.
        /// </summary>
        private void set_hak_ja_btarr()
        {
            if (ayear == "1" || ayear == "2")
            {
                hj_tba = new TextBox[] { ha11, ha12, ha21, ha22 };
                hj_tbb = new TextBox[] { hb11, hb12, hb21, hb22 };
            }
            else if (ayear == "3" || ayear == "4")
            {
                hj_tba = new TextBox[] { ha31, ha32, ha41, ha42 };
                hj_tbb = new TextBox[] { hb31, hb32, hb41, hb42 };
            }
            else if (ayear == "5" || ayear == "6")
            {
                hj_tba = new TextBox[] { ha51, ha52, ha61, ha62 };
                hj_tbb = new TextBox[] { hb51, hb52, hb61, hb62 };
            }
        }
        // 학자○ TB 합계를 구함
        private void hakja_set_hap(string tagg)
        {
            // Sums group tagg ("a" reads hj_tba, "b" reads hj_tbb), counting blank or non-numeric
            // boxes as 0; "3", "", "x" and "5" give 8. The sum goes to the total label of the band
            // of ayear. Any other tagg writes nothing.
            int ii = 0;
            int id = 0;
            if (tagg == "a")
            {
                foreach (TextBox xx in hj_tba)
                {
                    string s_val = xx.Text;
                    if (s_val == "") s_val = "0";
                    if (!int.TryParse(s_val, out ii)) { s_val = "0"; ii = 0; }
                    id += ii;
                }
            }
            else if (tagg == "b")
            {
                foreach (TextBox xx in hj_tbb)
                {
                    string s_val = xx.Text;
                    if (s_val == "") s_val = "0";
                    if (!int.TryParse(s_val, out ii)) { s_val = "0"; ii = 0; }
                    id += ii;
                }
            }
            // 학년별
            if (ayear == "1" || ayear == "2")
            {
                if (tagg == "a") hj12a.Text = id.ToString();
                else if (tagg == "b") hj12b.Text = id.ToString();
            }
            else if (ayear == "3" || ayear == "4")
            {
                if (tagg == "a") hj34a.Text = id.ToString();
                else if (tagg == "b") hj34b.Text = id.ToString();
            }
            else if (ayear == "5" || ayear == "6")
            {
                if (tagg == "a") hj56a.Text = id.ToString();
                else if (tagg == "b") hj56b.Text = id.ToString();
            }
            else return;
        }
        // 학자○ 유효성검사
        private void ha11_Validating(object sender, CancelEventArgs e)
        {
            // Casting sender lets one handler serve every box wired to it; e.Cancel is never set,
            // so focus always moves on.
            TextBox t = (TextBox)sender;
            hakja_validate(t);
        }
        /// <summary>
        /// Normalises the box text in place: "007" becomes "7", "000" or a blank becomes "0", and
        /// text that int.TryParse rejects becomes "0".
        /// </summary>
        private void hakja_validate(TextBox tb)
        {
            int ii = 0;
            string s_val = tb.Text.Trim();
            s_val = s_val.TrimStart('0');
            if (s_val == "") s_val = "0";
            if (!int.TryParse(s_val, out ii))
            {
                s_val = "0";
            }
            // Text is assigned only when it differs, because each assignment raises TextChanged
            // and with it the totals and change flags.
            if (tb.Text != s_val) tb.Text = s_val;
        }
        // 학자○ 합계&데이터변경
        private void ha11_TextChanged(object sender, EventArgs e)
        {
            TextBox t = (TextBox)sender;
            // A blank box skips the total; a non-blank one needs Tag "a" or "b" to pick its group.
            if (t.Text != "")
            {
                hakja_set_hap(t.Tag.ToString());
                // The label and total checks run only while stok is set, but the sum label above
                // is updated regardless.
                if (stok)
                {
                    set_label();
                    set_subj_total_check();
                    set_changche_totalsisu_check();
                }
            }
            // These flags are set even for blank text; ha11_Leave reads text_changed to decide
            // whether to write to the database.
            if (stok)
            {
                text_changed = true;
                apply_changed = true;
                ischanged = true;
            }
        }
        /// <summary>
        /// Writes group jj to table "hakja" + ayear, one row per index i with sp1 = i, using jj
        /// 'AA' for group a and 'BB' for group b. An empty jj writes both groups. Both arrays need
        /// the length of hj_tba, which bounds the loop.
        /// </summary>
        private void save_hakja_db(string jj, OleDbConnection Conng)
        {
            for (int i = 0; i < hj_tba.Length; i++)
            {
                if (jj == "" || jj == "a")
                {
                    // fix_int_vv stores "0" for blank or invalid text, so the column always gets a
                    // digit string.
                    OleDbCommand Comm = new OleDbCommand("update hakja" + ayear + " set nn = '" + fix_int_vv(hj_tba[i].Text) + "' where sp1 = '" + i.ToString() + "' and jj = 'AA'", Conng);
                    Comm.ExecuteNonQuery();
                }
                if (jj == "" || jj == "b")
                {
                    OleDbCommand Comm = new OleDbCommand("update hakja" + ayear + " set nn = '" + fix_int_vv(hj_tbb[i].Text) + "' where sp1 = '" + i.ToString() + "' and jj = 'BB'", Conng);
                    Comm.ExecuteNonQuery();
                }
            }
        }
        /// <summary>
        /// Gives the same result as hakja_validate without touching a control: " 0045 " becomes
        /// "45", "" becomes "0" and "abc" becomes "0".
        /// </summary>
        private string fix_int_vv(string aa)
        {
            string b = aa.Trim().TrimStart('0');
            if (b == "") return "0";
            int ii = 0; if (int.TryParse(b, out ii)) return b; else return "0";
        }
        /// <summary>
        /// Colours a band button from the sum label that raised the event. Tag "0" targets the
        /// a-button and Tag "1" the b-button. A sum of "0" greys the button; any other text makes
        /// it Lavender. ayear picks which band's button is changed.
        /// </summary>
        private void hj12a_TextChanged(object sender, EventArgs e)
        {
            Label c = (Label)sender;
            string ggnn = c.Tag.ToString();
            if (ggnn == "0")
            {
                if (c.Text == "0")
                {
                    if (ayear == "1" || ayear == "2") hakja_12a.BackColor = Color.DarkGray;
                    else if (ayear == "3" || ayear == "4") hakja_34a.BackColor = Color.DarkGray;
                    else if (ayear == "5" || ayear == "6") hakja_56a.BackColor = Color.DarkGray;
                }
                else
                {
                    if (ayear == "1" || ayear == "2") hakja_12a.BackColor = Color.Lavender;
                    else if (ayear == "3" || ayear == "4") hakja_34a.BackColor = Color.Lavender;
                    else if (ayear == "5" || ayear == "6") hakja_56a.BackColor = Color.Lavender;
                }
            }
            else if (ggnn == "1")
            {
                if (c.Text == "0")
                {
                    if (ayear == "1" || ayear == "2") hakja_12b.BackColor = Color.DarkGray;
                    else if (ayear == "3" || ayear == "4") hakja_34b.BackColor = Color.DarkGray;
                    else if (ayear == "5" || ayear == "6") hakja_56b.BackColor = Color.DarkGray;
                }
                else
                {
                    if (ayear == "1" || ayear == "2") hakja_12b.BackColor = Color.Lavender;
                    else if (ayear == "3" || ayear == "4") hakja_34b.BackColor = Color.Lavender;
                    else if (ayear == "5" || ayear == "6") hakja_56b.BackColor = Color.Lavender;
                }
            }
        }
        // 학자○ 데이터 포커스잃을때 데이터베이스적용
        private void ha11_Leave(object sender, EventArgs e)
        {
            // Saves only after an edit since the last save, so tabbing through unchanged boxes
            // leaves the database alone.
            if (text_changed)
            {
                TextBox t = (TextBox)sender;
                // Validating first makes the stored value match the box. If this changes the text,
                // TextChanged sets text_changed again, and it is cleared below.
                hakja_validate(t);
                if (t.Text == "") t.Text = "0";
                if (text_changed)
                {
                    OleDbConnection Conng = new OleDbConnection(ConStr);
                    Conng.Open();
                    // Only the group named by the box's Tag is written, over a connection opened
                    // for this save.
                    save_hakja_db(t.Tag.ToString(), Conng);
                    Conng.Close();
                    // backup_db runs only after the connection is closed.
                    backup_db();
                }
                text_changed = false;
            }
        }
        // 학자○버튼셋팅
        private void hakja_12a_Click(object sender, EventArgs e)
        {
            // The button's Tag passes the group to pop_hakja_input along with ayear; on OK the
            // returned Ee_title sets the caption.
            Button b = (Button)sender;
            pop_hakja_input f = new pop_hakja_input();
            f.Ee_jj = b.Tag.ToString();
            f.Ee_year = ayear;
            if (f.ShowDialog() == DialogResult.OK)
            {
                b.Text = get_hakja_titlename(b.Tag.ToString(), f.Ee_title);
            }
        }
        /// <summary>
        /// An empty title gives "학교자율과목 " followed by the upper-case group, such as "학교자율과목 A";
        /// otherwise the caption is "A: " followed by the title.
        /// </summary>
        private string get_hakja_titlename(string jj, string tt)
        {
            if (tt == "") return "학교자율과목 " + jj.ToUpper();
            else return jj.ToUpper() + ": " + tt;
        }

        /// <summary>
        /// Loads reference values for ayear from can_sisu_hak of sisucan_form.Form1: rows 0 and 1
        /// at column ayear − 1 fill label_cansisu1_2 and label_cansisu2_2.
        /// </summary>
        private void load_cansisu()
        {
            // 기준교과세율
            dravalio.schoolmaster.sisucan_form.Form1 f2 = new sisucan_form.Form1(1);
            int[][] hj = f2.can_sisu_hak;
            // An ayear outside 1–6 keeps gb at 0, so the first column is shown.
            int gb = 0;
            if (ayear == "1")
            {
                gb = 0;
            }
            else if (ayear == "2")
            {
                gb = 1;
            }
            else if (ayear == "3")
            {
                gb = 2;
            }
            else if (ayear == "4")
            {
                gb = 3;
            }
            else if (ayear == "5")
            {
                gb = 4;
            }
            else if (ayear == "6")
            {
                gb = 5;
            }
            label_cansisu1_2.Text = hj[0][gb].ToString();
            label_cansisu2_2.Text = hj[1][gb].ToString();
        }
        /// <summary>
        /// Fills label_cansisu*_1 with the grade's current values from label_tX1 and label_tX2,
        /// then shows reference minus current in label_cansisu*_3. load_cansisu must have filled
        /// the *_2 labels first. Nothing happens while stok is unset.
        /// </summary>
        private void set_cansisu()
        {
            if (!stok) return;
            // 개별데이터
            if (ayear == "1")
            {
                label_cansisu1_1.Text = label_t11.Text;
                label_cansisu2_1.Text = label_t12.Text;
            }
            else if (ayear == "2")
            {
                label_cansisu1_1.Text = label_t21.Text;
                label_cansisu2_1.Text = label_t22.Text;
            }
            else if (ayear == "3")
            {
                label_cansisu1_1.Text = label_t31.Text;
                label_cansisu2_1.Text = label_t32.Text;
            }
            else if (ayear == "4")
            {
                label_cansisu1_1.Text = label_t41.Text;
                label_cansisu2_1.Text = label_t42.Text;
            }
            else if (ayear == "5")
            {
                label_cansisu1_1.Text = label_t51.Text;
                label_cansisu2_1.Text = label_t52.Text;
            }
            else if (ayear == "6")
            {
                label_cansisu1_1.Text = label_t61.Text;
                label_cansisu2_1.Text = label_t62.Text;
            }
            // 계산
            try
            {
                // A reference of 272 and a current value of 260 give "+12" in blue; 250 and 260
                // give "-10" in red; equal values give "0" in black. A non-numeric label throws,
                // and the empty catch leaves the remaining result labels unchanged.
                label_cansisu1_3.Text = fix_plus_num(int.Parse(label_cansisu1_2.Text) - int.Parse(label_cansisu1_1.Text));
                label_cansisu2_3.Text = fix_plus_num(int.Parse(label_cansisu2_2.Text) - int.Parse(label_cansisu2_1.Text));

                // Text[0] always exists here, since fix_plus_num never returns an empty string.
                if (label_cansisu1_3.Text[0].ToString() == "+") label_cansisu1_3.ForeColor = Color.Blue;
                else if (label_cansisu1_3.Text[0].ToString() == "-") label_cansisu1_3.ForeColor = Color.Red;
                else label_cansisu1_3.ForeColor = Color.Black;

                if (label_cansisu2_3.Text[0].ToString() == "+") label_cansisu2_3.ForeColor = Color.Blue;
                else if (label_cansisu2_3.Text[0].ToString() == "-") label_cansisu2_3.ForeColor = Color.Red;
                else label_cansisu2_3.ForeColor = Color.Black;
            }
            catch
            {
            }
        }
        /// <summary>
        /// Prefixes a positive n with "+"; negative numbers already carry "-" and zero stays "0".
        /// </summary>
        private string fix_plus_num(int n)
        {
            if (n > 0) return "+" + n.ToString();
            else return n.ToString();
        }
        /// <summary>
        /// The component container is disposed only when disposing is true; base.Dispose then
        /// releases the form itself.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
