/*
 * Fills and checks two tabs of per-subject hour counts on a Windows Forms form; the code sits in
 * one part of the partial class Form1. set_booksisu_panel picks a panel layout for the grade held
 * in ayear and builds parallel lists that pair count labels with input text boxes. load_booksisu
 * fills those labels with row counts from two Access databases, and set_bsisu_textcolor_all turns
 * a label red when its paired box holds a smaller number. A second tab compares per-term counts
 * from year_table.mdb, shown in dataGridView_yeartime, with the text boxes that set_yeartime_view
 * gathers. Each tab loads the first time it is selected, guarded by a flag, and the list-building
 * methods must run before the loading and coloring methods, which index those lists by position.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using System.Data.OleDb;

using dravalio.schoolmaster.inicls;
using dravalio.schoolmaster.kjuclass;
using dravalio.schoolmaster.smhamsu;

namespace dravalio.schoolmaster.gosisupun
{
    partial class Form1
    {
        
        /// <summary>
        /// Builds the label and text-box groups for the current grade and lays out the matching
        /// panel. Grades 1–2 use panel_book1 and only four-label groups; grades 3–6 use panel_book2
        /// and also two-label groups. The method only appends to bslist, bslist_cb, bslist_cp,
        /// bslist_cbh and bslist_cph and never clears them, so a second call would add each control
        /// twice. When ayear matches none of the branches, every list stays empty.
        /// </summary>
        private void set_booksisu_panel()
        {
            // Grades 1 and 2 share one layout, so panel_book2 is hidden and the two footer labels
            // are moved up to sit under panel_book1.
            if (this.ayear == "1" || this.ayear == "2")
            {
                this.panel_book2.Visible = false;
                this.label154.Location = new Point(3, 144);
                this.label158.Location = new Point(3, 160);

                // 기본 자료영역

                this.bs1 = new Label[4] { label110, label111, label112, label113 };
                // Each bsN array is one display row; its four labels receive, in this order, the
                // four counts returned by get_subj_booksisu.
                this.bs2 = new Label[4] { label117, label116, label115, label114 };
                this.bs3 = new Label[4] { label122, label121, label120, label119 };
                this.bs4 = new Label[4] { label127, label126, label125, label124 };
                this.bs5 = new Label[4] { label132, label131, label130, label129 };

                // The position of each group in bslist is the subject index that load_booksisu
                // uses; it is also the number, minus one, that the highlight methods read from a
                // control tag.
                this.bslist.Add(this.bs1);
                this.bslist.Add(this.bs2);
                this.bslist.Add(this.bs3);
                this.bslist.Add(this.bs4);
                this.bslist.Add(this.bs5);

                // bslist_cb and bslist_cp are parallel lists: label i is compared with text box i,
                // so the order of these 20 labels must match the order of the 20 text boxes below.
                this.bslist_cb.Add(label110); this.bslist_cb.Add(label111);  this.bslist_cb.Add(label112); this.bslist_cb.Add(label113);
                this.bslist_cb.Add(label117); this.bslist_cb.Add(label116);  this.bslist_cb.Add(label115); this.bslist_cb.Add(label114);
                this.bslist_cb.Add(label122); this.bslist_cb.Add(label121);  this.bslist_cb.Add(label120); this.bslist_cb.Add(label119);
                this.bslist_cb.Add(label127); this.bslist_cb.Add(label126);  this.bslist_cb.Add(label125); this.bslist_cb.Add(label124);
                this.bslist_cb.Add(label132); this.bslist_cb.Add(label131);  this.bslist_cb.Add(label130); this.bslist_cb.Add(label129);

                // The text boxes hold the hours entered for the matching labels above;
                // set_bslabel_redblack reads them when it decides each label's color.
                this.bslist_cp.Add(t1);    this.bslist_cp.Add(t2);   this.bslist_cp.Add(t3);   this.bslist_cp.Add(t4);
                this.bslist_cp.Add(t29);   this.bslist_cp.Add(t30);  this.bslist_cp.Add(t31);  this.bslist_cp.Add(t32);
                this.bslist_cp.Add(t85);   this.bslist_cp.Add(t86);  this.bslist_cp.Add(t87);  this.bslist_cp.Add(t88);
                this.bslist_cp.Add(t89);   this.bslist_cp.Add(t90);  this.bslist_cp.Add(t91);  this.bslist_cp.Add(t92);
                this.bslist_cp.Add(t93);   this.bslist_cp.Add(t94);  this.bslist_cp.Add(t95);  this.bslist_cp.Add(t96);
            }
            else if (this.ayear == "3" || this.ayear == "4")
            {
                // Grades 3–6 stack panel_book2 at the top in place of panel_book1 and push the
                // footer labels further down to make room for its taller grid.
                this.panel_book1.Visible = false;
                this.panel_book2.Location = new Point(3, 3);
                this.label154.Location = new Point(3, 244);
                this.label158.Location = new Point(3, 260);
                // These labels are hidden for grades 3 and 4, yet label167 and label171 are still
                // added to bs6 and bslist_cbh below, so their text and color keep being set while
                // they stay out of view.
                this.label165.Visible = false;
                this.label167.Visible = false;
                this.label171.Visible = false;

                // 기본 자료영역

                this.bs1 = new Label[4] { label138, label140, label142, label143 };
                this.bs2 = new Label[4] { label155, label157, label159, label161 };
                // Two-label groups get summed counts from set_bsisu_label, not the four raw
                // counts, so they are checked through bslist_cbh rather than bslist_cb.
                this.bs3 = new Label[2] { label160, label156 };
                this.bs4 = new Label[4] { label150, label148, label146, label144 };
                this.bs5 = new Label[4] { label141, label139, label137, label135 };

                this.bs6 = new Label[2] { label167, label171 };
                this.bs7 = new Label[2] { label180, label184 };
                this.bs8 = new Label[2] { label185, label181 };
                this.bs9 = new Label[2] { label176, label174 };
                this.bs10 = new Label[2] { label170, label166 };

                this.bslist.Add(this.bs1);
                this.bslist.Add(this.bs2);
                this.bslist.Add(this.bs3);
                this.bslist.Add(this.bs4);
                this.bslist.Add(this.bs5);
                this.bslist.Add(this.bs6);
                this.bslist.Add(this.bs7);
                this.bslist.Add(this.bs8);
                this.bslist.Add(this.bs9);
                this.bslist.Add(this.bs10);

                // Only the four-label groups go into bslist_cb here (16 labels). The two-label
                // groups bs3 and bs6 through bs10 go into bslist_cbh below.
                this.bslist_cb.Add(label138); this.bslist_cb.Add(label140);  this.bslist_cb.Add(label142); this.bslist_cb.Add(label143);
                this.bslist_cb.Add(label155); this.bslist_cb.Add(label157);  this.bslist_cb.Add(label159); this.bslist_cb.Add(label161);
                this.bslist_cb.Add(label150); this.bslist_cb.Add(label148);  this.bslist_cb.Add(label146); this.bslist_cb.Add(label144);
                this.bslist_cb.Add(label141); this.bslist_cb.Add(label139);  this.bslist_cb.Add(label137); this.bslist_cb.Add(label135);

                // Grades 3 and 4 use their own text boxes from t5 through t44, matched one to one
                // with the 16 labels above.
                this.bslist_cp.Add(t5);    this.bslist_cp.Add(t6);   this.bslist_cp.Add(t7);   this.bslist_cp.Add(t8);
                this.bslist_cp.Add(t13);   this.bslist_cp.Add(t14);  this.bslist_cp.Add(t15);  this.bslist_cp.Add(t16);
                this.bslist_cp.Add(t33);   this.bslist_cp.Add(t34);  this.bslist_cp.Add(t35);  this.bslist_cp.Add(t36);
                this.bslist_cp.Add(t41);   this.bslist_cp.Add(t42);  this.bslist_cp.Add(t43);  this.bslist_cp.Add(t44);

                // bslist_cbh holds the 12 labels of the two-label groups, and bslist_cph holds one
                // pair of text boxes for each of them at the same index.
                this.bslist_cbh.Add(label160); this.bslist_cbh.Add(label156);
                this.bslist_cbh.Add(label167); this.bslist_cbh.Add(label171); 
                this.bslist_cbh.Add(label180); this.bslist_cbh.Add(label184);
                this.bslist_cbh.Add(label185); this.bslist_cbh.Add(label181); 
                this.bslist_cbh.Add(label176); this.bslist_cbh.Add(label174);
                this.bslist_cbh.Add(label170); this.bslist_cbh.Add(label166);

                // Each pair is summed by set_bslabel_redblack_h before it is compared with the
                // label at the same index in bslist_cbh.
                this.bslist_cph.Add(new TextBox[] { t21, t22 });  this.bslist_cph.Add(new TextBox[] { t23, t24 });
                this.bslist_cph.Add(new TextBox[] { t49, t50 });  this.bslist_cph.Add(new TextBox[] { t51, t52 });
                this.bslist_cph.Add(new TextBox[] { t53, t54 });  this.bslist_cph.Add(new TextBox[] { t55, t56 });
                this.bslist_cph.Add(new TextBox[] { t61, t62 });  this.bslist_cph.Add(new TextBox[] { t63, t64 });
                this.bslist_cph.Add(new TextBox[] { t69, t70 });  this.bslist_cph.Add(new TextBox[] { t71, t72 });
                this.bslist_cph.Add(new TextBox[] { t77, t78 });  this.bslist_cph.Add(new TextBox[] { t79, t80 });
            }
            else if (this.ayear == "5" || this.ayear == "6")
            {
                this.panel_book1.Visible = false;
                this.panel_book2.Location = new Point(3, 3);
                this.label154.Location = new Point(3, 244);
                this.label158.Location = new Point(3, 260);

                // Grades 5 and 6 reuse the grade 3–4 panel, so four header labels are relabeled
                // with this grade band's names.
                this.label145.Text = "5-1";
                this.label147.Text = "5-2";
                this.label149.Text = "6-1";
                this.label151.Text = "6-2";

                // 기본 자료영역

                this.bs1 = new Label[4] { label138, label140, label142, label143 };
                this.bs2 = new Label[4] { label155, label157, label159, label161 };
                this.bs3 = new Label[2] { label160, label156 };
                this.bs4 = new Label[4] { label150, label148, label146, label144 };
                this.bs5 = new Label[4] { label141, label139, label137, label135 };

                this.bs6 = new Label[2] { label167, label171 };
                this.bs7 = new Label[2] { label180, label184 };
                this.bs8 = new Label[2] { label185, label181 };
                this.bs9 = new Label[2] { label176, label174 };
                this.bs10 = new Label[2] { label170, label166 };

                this.bslist.Add(this.bs1);
                this.bslist.Add(this.bs2);
                this.bslist.Add(this.bs3);
                this.bslist.Add(this.bs4);
                this.bslist.Add(this.bs5);
                this.bslist.Add(this.bs6);
                this.bslist.Add(this.bs7);
                this.bslist.Add(this.bs8);
                this.bslist.Add(this.bs9);
                this.bslist.Add(this.bs10);

                this.bslist_cb.Add(label138); this.bslist_cb.Add(label140);  this.bslist_cb.Add(label142); this.bslist_cb.Add(label143);
                this.bslist_cb.Add(label155); this.bslist_cb.Add(label157);  this.bslist_cb.Add(label159); this.bslist_cb.Add(label161);
                this.bslist_cb.Add(label150); this.bslist_cb.Add(label148);  this.bslist_cb.Add(label146); this.bslist_cb.Add(label144);
                this.bslist_cb.Add(label141); this.bslist_cb.Add(label139);  this.bslist_cb.Add(label137); this.bslist_cb.Add(label135);

                // Same label lists as grades 3–4 but compared with a different set of text boxes
                // (t9 through t48), so one panel serves both grade bands.
                this.bslist_cp.Add(t9);    this.bslist_cp.Add(t10);   this.bslist_cp.Add(t11);   this.bslist_cp.Add(t12);
                this.bslist_cp.Add(t17);   this.bslist_cp.Add(t18);  this.bslist_cp.Add(t19);  this.bslist_cp.Add(t20);
                this.bslist_cp.Add(t37);   this.bslist_cp.Add(t38);  this.bslist_cp.Add(t39);  this.bslist_cp.Add(t40);
                this.bslist_cp.Add(t45);   this.bslist_cp.Add(t46);  this.bslist_cp.Add(t47);  this.bslist_cp.Add(t48);

                this.bslist_cbh.Add(label160); this.bslist_cbh.Add(label156);
                this.bslist_cbh.Add(label167); this.bslist_cbh.Add(label171); 
                this.bslist_cbh.Add(label180); this.bslist_cbh.Add(label184);
                this.bslist_cbh.Add(label185); this.bslist_cbh.Add(label181); 
                this.bslist_cbh.Add(label176); this.bslist_cbh.Add(label174);
                this.bslist_cbh.Add(label170); this.bslist_cbh.Add(label166);

                // Most pairs differ from the grade 3–4 branch, but the pairs (t49, t50) and (t51,
                // t52) appear in both.
                this.bslist_cph.Add(new TextBox[] { t25, t26 });  this.bslist_cph.Add(new TextBox[] { t27, t28 });
                this.bslist_cph.Add(new TextBox[] { t49, t50 });  this.bslist_cph.Add(new TextBox[] { t51, t52 });
                this.bslist_cph.Add(new TextBox[] { t57, t58 });  this.bslist_cph.Add(new TextBox[] { t59, t60 });
                this.bslist_cph.Add(new TextBox[] { t65, t66 });  this.bslist_cph.Add(new TextBox[] { t67, t68 });
                this.bslist_cph.Add(new TextBox[] { t73, t74 });  this.bslist_cph.Add(new TextBox[] { t75, t76 });
                this.bslist_cph.Add(new TextBox[] { t81, t82 });  this.bslist_cph.Add(new TextBox[] { t83, t84 });
            }


        }

        /// <summary>
        /// Tab 1 loads once, guarded by booksisu_loaded. Tab 2 calls load_yeartable_sisu on every
        /// selection, and that method returns at once after its first run through its own flag.
        /// </summary>
        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (tabControl1.SelectedIndex == 1)
            {
                if (!booksisu_loaded) load_booksisu();
            }
            else if (tabControl1.SelectedIndex == 2)
            {
                this.load_yeartable_sisu();
            }
        }

        /// <summary>
        /// Fills every bslist group with counts from sjall1.mdb and sjall2.mdb, one subject per
        /// group in list order, then sets booksisu_loaded and colors the labels. Subjects come from
        /// orid.ini; entry i of the list always fills bslist[i].
        /// </summary>
        private void load_booksisu()
        {
            OleDbConnection Conn1;
            OleDbConnection Conn2;
            int[] ssout;
 
            // Grade "0" has no layout in set_booksisu_panel, so nothing is loaded, and
            // booksisu_loaded stays false so a later tab switch tries again.
            if (this.ayear == "0" )
            {
                return;
            }

            // Both databases are opened here and passed to every count query, so get_subj_booksisu
            // can read the same table name from each file without reopening.
            Conn1 = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=sjall1.mdb");
            Conn1.Open();
            Conn2 = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=sjall2.mdb");
            Conn2.Open();

            if (this.ayear == "1" || this.ayear == "2")
            {
                // Removing ",창" drops that entry from the comma-separated list before splitting,
                // so the subjects that remain line up with the bslist groups by index.
                string[] aa = IniControl.getIni(".\\orid.ini", "subj", "1").Replace(",창", "").Split(',');
                for (int i = 0; i < aa.Length; i++)
                {
                    ssout = this.get_subj_booksisu(this.ayear, aa[i], Conn1, Conn2);
                    set_bsisu_label(this.bslist[i], ssout);
                }
            }
            else
            {
                string[] aa = IniControl.getIni(".\\orid.ini", "subj", "6").Replace(",창", "").Split(',');
                for (int i = 0; i < aa.Length; i++)
                {
                    // For grades 3 and 4 the "실" entry fills no labels, but i still advances, so
                    // the subjects after it keep their own bslist positions.
                    if (aa[i] == "실" && (this.ayear == "3" || this.ayear == "4"))
                    {

                    }
                    else
                    {
                        ssout = this.get_subj_booksisu(this.ayear, aa[i], Conn1, Conn2);
                        set_bsisu_label(this.bslist[i], ssout);
                    }
                }
            }

            // The flag is set before set_bsisu_textcolor_all runs because that method returns
            // without doing anything while booksisu_loaded is false.
            Conn1.Close();
            Conn2.Close();
            this.booksisu_loaded = true;

            if (this.ayear == "1" || this.ayear == "2")
            {
                // For grades 1–2 this overwrites the second and fourth label of each of bs1
                // through bs5 (the Conn2 counts) with fixed values after the queries have run.
                label111.Text = "118"; label116.Text = "64"; label121.Text = "37"; label126.Text = "56"; label131.Text = "99";
                label113.Text = "115"; label114.Text = "64"; label119.Text = "36"; label124.Text = "56"; label129.Text = "100"; 
            }

            this.set_bsisu_textcolor_all();

        }

        /// <summary>
        /// Returns four row counts for one subject: [0] the first table in Conn1, [1] the same
        /// table in Conn2, [2] the second table in Conn1, [3] the second table in Conn2. Table
        /// names are a digit followed by asubj; for example, for grade 3 or 4 with asubj "X" the
        /// tables are "3X" and "4X".
        /// </summary>
        private int[] get_subj_booksisu(string syear, string sub, OleDbConnection Conn1, OleDbConnection Conn2)
        {
            OleDbCommand cm1;
            string asubj = Class1.get_gumjungsubj_asubj1(syear, sub);
            int[] rs = new int[4];
            string todang1 = "";
            string suup = "";

            // The prefix digit is chosen from this.ayear, not from the syear parameter; syear only
            // reaches Class1.get_gumjungsubj_asubj1.
            if ( this.ayear == "1" || this.ayear == "2")
            {
                // When ayear matches no branch, both names stay equal to "", and the table name in
                // the query is empty.
                todang1 = "1" + asubj; suup = "2" + asubj;
            }
            else if (this.ayear == "3" || this.ayear == "4")
            {
                todang1 = "3" + asubj; suup = "4" + asubj;
            }
            else if (this.ayear == "5" || this.ayear == "6")
            {
                todang1 = "5" + asubj; suup = "6" + asubj;
            }

            // The table name is joined into the SQL text because a table name cannot be passed as
            // an OleDb parameter; COUNT returns an Int32 from Jet, which the cast expects.
            cm1 = new OleDbCommand("Select count(sno) From " + todang1, Conn1);
            rs[0] = (int)cm1.ExecuteScalar();

            cm1 = new OleDbCommand("Select count(sno) From " + todang1, Conn2);
            rs[1] = (int)cm1.ExecuteScalar();

            cm1 = new OleDbCommand("Select count(sno) From " + suup, Conn1);
            rs[2] = (int)cm1.ExecuteScalar();

            cm1 = new OleDbCommand("Select count(sno) From " + suup, Conn2);
            rs[3] = (int)cm1.ExecuteScalar();

            return rs;
        }


        /// <summary>
        /// Four-label groups show the four counts as they are. Two-label groups show sums: for ss =
        /// {10, 12, 30, 28}, bs[0] shows "22" (the first table in both databases) and bs[1] shows
        /// "58" (the second table). Groups of any other length are left unchanged.
        /// </summary>
        private void set_bsisu_label(Label[] bs, int[] ss)
        {
            if (bs.Length == 4)
            {
                for (int i = 0; i < bs.Length; i++)
                {
                    bs[i].Text = ss[i].ToString();
                }
            }
            else if (bs.Length == 2)
            {
                int a = ss[0] + ss[1];
                int b = ss[2] + ss[3];

                bs[0].Text = a.ToString();
                bs[1].Text = b.ToString();
            }
        }


        /// <summary>
        /// The tag is a 1-based group number. A tag that is not a number, or "0", which gives index
        /// -1, throws inside the try and is swallowed, so the mouse-over has no effect; indexes
        /// beyond bslist are skipped by the Count check.
        /// </summary>
        private void set_bsisu_bcolor_enter(string tagg)
        {
            try
            {
                int ind = int.Parse(tagg) - 1;
                if (this.bslist.Count > ind)
                {
                    foreach (Label l in this.bslist[ind])
                    {
                        l.BackColor = Color.AliceBlue;
                    }
                }
            }
            catch
            { }
        }

        /// <summary>
        /// Mirror of set_bsisu_bcolor_enter that restores the LemonChiffon background with the same
        /// tag parsing and the same silent handling of bad tags.
        /// </summary>
        private void set_bsisu_bcolor_leave(string tagg)
        {
            try
            {
                int ind = int.Parse(tagg) - 1;
                if (this.bslist.Count > ind)
                {
                    foreach (Label l in this.bslist[ind])
                    {
                        l.BackColor = Color.LemonChiffon;
                    }
                }
            }
            catch
            { }

        }

        /// <summary>
        /// Recolors every label against its entered hours, but only after load_booksisu has filled
        /// the labels; before that the labels hold no counts to compare with.
        /// </summary>
        private void set_bsisu_textcolor_all()
        {
            if (!this.booksisu_loaded) return;

            // The loop runs to bslist_cb.Count and reads bslist_cp at the same index, relying on
            // both lists having the same length from set_booksisu_panel.
            for (int i = 0; i < this.bslist_cb.Count; i++)
            {
                this.set_bslabel_redblack(this.bslist_cp[i], this.bslist_cb[i]);
            }

            // The paired check applies only from grade 3 up; for grades 1–2 bslist_cbh is never
            // filled, so that loop would have nothing to do.
            if (this.ayear != "1" && this.ayear != "2")
            {
                for (int i = 0; i < this.bslist_cbh.Count; i++)
                {
                    this.set_bslabel_redblack_h(this.bslist_cph[i], this.bslist_cbh[i]);
                }
            }
        }

        /// <summary>
        /// Colors the label red when the entered hours are below the counted value; for example a
        /// box with "30" and a label with "34" turns the label red. An empty or non-numeric box or
        /// label throws in int.Parse and falls back to black.
        /// </summary>
        private void set_bslabel_redblack(TextBox a1, Label a2)
        {
            try
            {
                if ( int.Parse(a1.Text) < int.Parse(a2.Text))
                {
                    a2.ForeColor = Color.Red;
                }
                else
                {
                    a2.ForeColor = Color.Black;
                }
            }
            catch
            {
                a2.ForeColor = Color.Black;
            }
        }

        /// <summary>
        /// Sums all boxes in the pair before comparing; for example "20" + "15" = 35 against a
        /// label of "36" gives red. If any box is empty or not a number the whole check falls back
        /// to black, even if the other box holds a value.
        /// </summary>
        private void set_bslabel_redblack_h(TextBox[] a1, Label a2)
        {
            try
            {
                int aa = 0;
                foreach (TextBox l in a1)
                {
                    aa += int.Parse(l.Text);
                }

                if (aa < int.Parse(a2.Text))
                {
                    a2.ForeColor = Color.Red;
                }
                else
                {
                    a2.ForeColor = Color.Black;
                }
            }
            catch
            {
                a2.ForeColor = Color.Black;
            }
        }

        /// <summary>
        /// Reads the grade into syear from usd.ini and collects, for that grade, the text boxes for
        /// the first term (bslist_yeartime1) and the second term (bslist_yeartime2). Entry i in
        /// each list is compared with grid row i by set_yeartime_backcolor, so the order must
        /// follow the grid's subject rows.
        /// </summary>
        private void set_yeartime_view()
        {
            syear = IniControl.getIni(".\\usd.ini", "login", "ayear");
            if (syear == "0")
            {
                // Grade "0" has no timetable comparison, so the third tab (index 2) is removed
                // from the control.
                tabControl1.TabPages.RemoveAt(2);
                return;
            }
            else
            {
                this.label_yeartime.Text = "< " + this.hakyear + "학년도 " + syear + "학년 연간시간표 편성 시수 >";
            }

            if (syear == "1")
            {
                // Grades 1 and 2 gather 11 boxes per term, grades 3 and 4 gather 14, and grades 5
                // and 6 gather 15; these are six, ten or eleven t boxes followed by five or four
                // tb_cy boxes.
                bslist_yeartime1.Add(t1); bslist_yeartime1.Add(t29); bslist_yeartime1.Add(t85);
                bslist_yeartime1.Add(t89); bslist_yeartime1.Add(t93); bslist_yeartime1.Add(t97);
                bslist_yeartime1.Add(tb_cy111); bslist_yeartime1.Add(tb_cy121); bslist_yeartime1.Add(tb_cy131);
                bslist_yeartime1.Add(tb_cy141); bslist_yeartime1.Add(tb_cy151);

                bslist_yeartime2.Add(t2); bslist_yeartime2.Add(t30); bslist_yeartime2.Add(t86);
                bslist_yeartime2.Add(t90); bslist_yeartime2.Add(t94); bslist_yeartime2.Add(t98);
                bslist_yeartime2.Add(tb_cy112); bslist_yeartime2.Add(tb_cy122); bslist_yeartime2.Add(tb_cy132);
                bslist_yeartime2.Add(tb_cy142); bslist_yeartime2.Add(tb_cy152);
            }
            else if (syear == "2")
            {
                bslist_yeartime1.Add(t3); bslist_yeartime1.Add(t31); bslist_yeartime1.Add(t87);
                bslist_yeartime1.Add(t91); bslist_yeartime1.Add(t95); bslist_yeartime1.Add(t99);
                bslist_yeartime1.Add(tb_cy113); bslist_yeartime1.Add(tb_cy123); bslist_yeartime1.Add(tb_cy133);
                bslist_yeartime1.Add(tb_cy143); bslist_yeartime1.Add(tb_cy153);

                bslist_yeartime2.Add(t4); bslist_yeartime2.Add(t32); bslist_yeartime2.Add(t88);
                bslist_yeartime2.Add(t92); bslist_yeartime2.Add(t96); bslist_yeartime2.Add(t100);
                bslist_yeartime2.Add(tb_cy114); bslist_yeartime2.Add(tb_cy124); bslist_yeartime2.Add(tb_cy134);
                bslist_yeartime2.Add(tb_cy144); bslist_yeartime2.Add(tb_cy154);
            }
            else if (syear == "3")
            {
                bslist_yeartime1.Add(t5); bslist_yeartime1.Add(t13); bslist_yeartime1.Add(t21);
                bslist_yeartime1.Add(t33); bslist_yeartime1.Add(t41); bslist_yeartime1.Add(t53);
                bslist_yeartime1.Add(t61); bslist_yeartime1.Add(t69); bslist_yeartime1.Add(t77);
                bslist_yeartime1.Add(t101); 
                bslist_yeartime1.Add(tb_cy311); bslist_yeartime1.Add(tb_cy321); bslist_yeartime1.Add(tb_cy331);
                bslist_yeartime1.Add(tb_cy341);

                bslist_yeartime2.Add(t6); bslist_yeartime2.Add(t14); bslist_yeartime2.Add(t22);
                bslist_yeartime2.Add(t34); bslist_yeartime2.Add(t42); bslist_yeartime2.Add(t54);
                bslist_yeartime2.Add(t62); bslist_yeartime2.Add(t70); bslist_yeartime2.Add(t78);
                bslist_yeartime2.Add(t102);
                bslist_yeartime2.Add(tb_cy312); bslist_yeartime2.Add(tb_cy322); bslist_yeartime2.Add(tb_cy332);
                bslist_yeartime2.Add(tb_cy342);
            }
            else if (syear == "4")
            {
                bslist_yeartime1.Add(t7); bslist_yeartime1.Add(t15); bslist_yeartime1.Add(t23);
                bslist_yeartime1.Add(t35); bslist_yeartime1.Add(t43); bslist_yeartime1.Add(t55);
                bslist_yeartime1.Add(t63); bslist_yeartime1.Add(t71); bslist_yeartime1.Add(t79);
                bslist_yeartime1.Add(t103);
                bslist_yeartime1.Add(tb_cy313); bslist_yeartime1.Add(tb_cy323); bslist_yeartime1.Add(tb_cy333); 
                bslist_yeartime1.Add(tb_cy343);

                bslist_yeartime2.Add(t8); bslist_yeartime2.Add(t16); bslist_yeartime2.Add(t24);
                bslist_yeartime2.Add(t36); bslist_yeartime2.Add(t44); bslist_yeartime2.Add(t56);
                bslist_yeartime2.Add(t64); bslist_yeartime2.Add(t72); bslist_yeartime2.Add(t80);
                bslist_yeartime2.Add(t104);
                bslist_yeartime2.Add(tb_cy314); bslist_yeartime2.Add(tb_cy324); bslist_yeartime2.Add(tb_cy334);
                bslist_yeartime2.Add(tb_cy344);
            }
            else if (syear == "5")
            {
                bslist_yeartime1.Add(t9); bslist_yeartime1.Add(t17); bslist_yeartime1.Add(t25);
                bslist_yeartime1.Add(t37); bslist_yeartime1.Add(t45); bslist_yeartime1.Add(t49);
                bslist_yeartime1.Add(t57); bslist_yeartime1.Add(t65); bslist_yeartime1.Add(t73);
                bslist_yeartime1.Add(t81); bslist_yeartime1.Add(t105);
                bslist_yeartime1.Add(tb_cy511); bslist_yeartime1.Add(tb_cy521); bslist_yeartime1.Add(tb_cy531); 
                bslist_yeartime1.Add(tb_cy541);

                bslist_yeartime2.Add(t10); bslist_yeartime2.Add(t18); bslist_yeartime2.Add(t26);
                bslist_yeartime2.Add(t38); bslist_yeartime2.Add(t46); bslist_yeartime2.Add(t50);
                bslist_yeartime2.Add(t58); bslist_yeartime2.Add(t66); bslist_yeartime2.Add(t74);
                bslist_yeartime2.Add(t82); bslist_yeartime2.Add(t106);
                bslist_yeartime2.Add(tb_cy512); bslist_yeartime2.Add(tb_cy522); bslist_yeartime2.Add(tb_cy532);
                bslist_yeartime2.Add(tb_cy542);
            }
            else if (syear == "6")
            {
                bslist_yeartime1.Add(t11); bslist_yeartime1.Add(t19); bslist_yeartime1.Add(t27);
                bslist_yeartime1.Add(t39); bslist_yeartime1.Add(t47); bslist_yeartime1.Add(t51);
                bslist_yeartime1.Add(t59); bslist_yeartime1.Add(t67); bslist_yeartime1.Add(t75);
                bslist_yeartime1.Add(t83); bslist_yeartime1.Add(t107);
                bslist_yeartime1.Add(tb_cy513); bslist_yeartime1.Add(tb_cy523); bslist_yeartime1.Add(tb_cy533);
                bslist_yeartime1.Add(tb_cy543);

                bslist_yeartime2.Add(t12); bslist_yeartime2.Add(t20); bslist_yeartime2.Add(t28);
                bslist_yeartime2.Add(t40); bslist_yeartime2.Add(t48); bslist_yeartime2.Add(t52);
                bslist_yeartime2.Add(t60); bslist_yeartime2.Add(t68); bslist_yeartime2.Add(t76);
                bslist_yeartime2.Add(t84); bslist_yeartime2.Add(t108);
                bslist_yeartime2.Add(tb_cy514); bslist_yeartime2.Add(tb_cy524); bslist_yeartime2.Add(tb_cy534);
                bslist_yeartime2.Add(tb_cy544);
            }

        }

        /// <summary>
        /// Fills grid columns 2 and 4 with the first-term and second-term difference, grid count
        /// minus entered hours. For example, a grid count of 34 against a box of 36 gives -2 on a
        /// PeachPuff background, 38 against 36 gives "+2" on white, and equal values give 0 on
        /// white.
        /// </summary>
        private void set_yeartime_backcolor()
        {
            // syear is set only by set_yeartime_view, so an empty value means that method has not
            // run and the yeartime lists hold nothing to compare.
            if (syear == "0" || syear == "") return;

            for (int i = 0; i < bslist_yeartime1.Count; i++)
            {
                try
                {
                    // An empty box counts as 0 through fix_sisu_null. A non-numeric cell, or a
                    // grid with fewer rows than the list, throws into the catch, which skips the
                    // rest of that row, including its second-term column.
                    int a = int.Parse(dataGridView_yeartime[1, i].FormattedValue.ToString()) - 
                        int.Parse(fix_sisu_null(bslist_yeartime1[i].Text));

                    if( a < 0 )
                    {
                        dataGridView_yeartime[2, i].Style.BackColor = Color.PeachPuff;
                        dataGridView_yeartime[2, i].Value = a;
                    }
                    else if (a > 0)
                    {
                        dataGridView_yeartime[2, i].Style.BackColor = Color.White;
                        dataGridView_yeartime[2, i].Value = "+" + a.ToString();
                    }
                    else
                    {
                        dataGridView_yeartime[2, i].Style.BackColor = Color.White;
                        dataGridView_yeartime[2, i].Value = a;
                    }

                    a = int.Parse(dataGridView_yeartime[3, i].FormattedValue.ToString()) -
                        int.Parse(fix_sisu_null(bslist_yeartime2[i].Text));

                    if (a < 0)
                    {
                        dataGridView_yeartime[4, i].Style.BackColor = Color.PeachPuff;
                        dataGridView_yeartime[4, i].Value = a;
                    }
                    else if (a > 0 )
                    {
                        dataGridView_yeartime[4, i].Style.BackColor = Color.White;
                        dataGridView_yeartime[4, i].Value = "+" + a.ToString();
                    }
                    else
                    {
                        dataGridView_yeartime[4, i].Style.BackColor = Color.White;
                        dataGridView_yeartime[4, i].Value = a;
                    }
                }
                catch
                { }
            }
        }

        /// <summary>
        /// Maps only the empty string to "0" so that int.Parse accepts a blank box; every other
        /// value, including spaces, is returned unchanged.
        /// </summary>
        private string fix_sisu_null(string a)
        {
            if (a == "") return "0";
            else return a;
        }


        /// <summary>
        /// Loads first-term and second-term lesson counts per subject from year_table.mdb into
        /// dataGridView_yeartime, then colors the differences. The flag is set before any checks,
        /// so after an error popup the method does not run again when the tab is reselected.
        /// </summary>
        private void load_yeartable_sisu()
        {
            if (this.load_yeartime) return;
            this.load_yeartime = true;

            OleDbConnection Conn1 = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=year_table.mdb");
            Conn1.Open();

            bool timetable_complete = false;
            string sql = "Select a0, a1, a2, a3, a4, b0, b1, b2, b3, b4 From time_table";
            OleDbCommand sq = new OleDbCommand(sql, Conn1);
            OleDbDataReader rs = sq.ExecuteReader();
            // The timetable counts as written if any row has a non-empty value in one of the first
            // nine selected columns; without one, the counts below would mean nothing and the
            // method stops with an error popup.
            while (rs.Read())
            {
                for (int j = 0; j < 9; j++)
                {
                    if (rs[j].ToString() != "")
                    {
                        timetable_complete = true;
                        break;
                    }
                }
            }
            rs.Close();

            if (!timetable_complete)
            {
                show_popup_message("기초시간표가 작성되지 않아서 연간시간표에 편성된 시수를 불러오지 못했습니다.", kjuclass.Form1.image_selection.error);
                Conn1.Close();
                return;
            }

            // The subject list for the grade comes from orid.ini. Its "창체" entry is expanded so
            // the grid gets a total row followed by rows for each part; grades 1–2 get one part
            // more than the rest.
            string subjlist = IniControl.getIni(".\\orid.ini", "subjlong", this.ayear);
            
            if (ayear == "1" || ayear == "2")
            {
                subjlist = subjlist.Replace("창체", "창체,자율,동아리,봉사,진로,안전");
            }
            else
            {
                subjlist = subjlist.Replace("창체", "창체,자율,동아리,봉사,진로");
            }

            string[] sbl = subjlist.Split(',');

            string u2nouse = "";
            // Row u1 = '2' gives the ano value where the second term begins, and every count below
            // splits at it; an empty value ends the method with an error popup.
            OleDbCommand cm2 = new OleDbCommand("Select st2 From time_table Where u1 = '2' ", Conn1);
            rs = cm2.ExecuteReader();
            rs.Read();
                u2nouse = rs[0].ToString();
            rs.Close();

            if (u2nouse == "")
            {
                show_popup_message("학사일정에 오류가 있어서 연간시간표에 편성된 시수를 불러오지 못했습니다.", kjuclass.Form1.image_selection.error);
                Conn1.Close();
                
                return;
            }

            foreach (string k in sbl)
            {
                // For example, with a start value of "95", cl1 becomes " and ano < 95" (first
                // term) and cl2 becomes " and ano >= 95" (second term).
                string cl1 = " and ano < " + int.Parse(u2nouse).ToString();
                string cl2 = " and ano >= " + int.Parse(u2nouse).ToString();

                // Counts year_table rows whose asubj equals the first character of the subject
                // name and whose ailsu is '1', '4' or '5'. The "?" placeholder is filled by
                // position, as OleDb requires.
                sql = "Select count(ano) From year_table Where asubj = ? and ailsu in ('1', '4', '5')" + cl1;
                if (k == "창체")
                {
                    // The "창체" row totals all six codes together, while its expanded part rows are
                    // also counted one by one by the general query.
                    sql = "Select count(ano) From year_table Where asubj in ('창', '자', '동', '봉', '진', '안') and ailsu in ('1', '4', '5')" + cl1;
                }

                OleDbCommand cm1 = new OleDbCommand(sql, Conn1);
                if (k != "창체") cm1.Parameters.AddWithValue("?", k[0].ToString());
                int sq1 = (int)cm1.ExecuteScalar();


                sql = "Select count(ano) From year_table Where asubj = ? and ailsu in ('1', '4', '5')" + cl2;
                if (k == "창체")
                {
                    sql = "Select count(ano) From year_table Where asubj in ('창', '자', '동', '봉', '진', '안') and ailsu in ('1', '4', '5')" + cl2;
                }

                OleDbCommand cm2a = new OleDbCommand(sql, Conn1);
                if (k != "창체") cm2a.Parameters.AddWithValue("?", k[0].ToString());
                int sq2 = (int)cm2a.ExecuteScalar();

                // Columns 2 and 4 start empty and are filled with the differences by
                // set_yeartime_backcolor.
                dataGridView_yeartime.Rows.Add(k, sq1, "", sq2, "");
            }



            Conn1.Close();
            // The grid is filled first, and set_yeartime_backcolor then reads it back row by row,
            // so the coloring must come after every row has been added.
            dataGridView_yeartime.ClearSelection();
            set_yeartime_backcolor();
            
        }

        /// <summary>
        /// Asks whether to split the grade's lesson days in proportion to the two terms, then which
        /// kind to split: subjects, the 창체 group, or both. On Yes and a choice it calls
        /// set_ilsu_per_time, backs up the database and marks the form as changed.
        /// </summary>
        private void button8_Click(object sender, EventArgs e)
        {
            kjuclass.Form1 ds = new kjuclass.Form1(2, true, "1,2학기 수업일수에 비례해서 " + ayear + "학년 수업일수를 배분할까요?", "예", "아니오", "취소", kjuclass.Form1.poptext_aligion.center);
            ds.kju_margin_x = 20;
            ds.kju_image_view = true; ds.kju_image_size = new Size(40, 40); ds.kju_image = kjuclass.Form1.image_selection.question;
            ds.kju_Parent_location = this.TopLevelControl.Location; ds.kju_Parent_size = this.TopLevelControl.Size;
            ds.kju_X_move = -10;
            DialogResult dr = ds.ShowDialog();
            // No and Cancel both end the handler; any other result falls through and the process
            // continues as if Yes had been chosen.
            if (dr != DialogResult.Yes)
            {
                if (dr == DialogResult.No)
                {
                    return;
                }
                else if (dr == DialogResult.Cancel)
                {
                    return;
                }
            }
            ds.Dispose();

            // mokpyo codes: "1" subjects only, "2" the 창체 group only, "3" both. It keeps "1" if
            // the second dialog returns none of the three buttons.
            string mokpyo = "1"; // 목표식 (1)교과 (2)창체 (3)모두

            ds = new kjuclass.Form1(3, true, "비례 배분할 사항을 선택하세요.", "교과", "창체", "교과+창체",  kjuclass.Form1.poptext_aligion.center);
            ds.kju_margin_x = 20;
            ds.kju_image_view = true; ds.kju_image_size = new Size(40, 40); ds.kju_image = kjuclass.Form1.image_selection.question;
            ds.kju_Parent_location = this.TopLevelControl.Location; ds.kju_Parent_size = this.TopLevelControl.Size;
            ds.kju_X_move = -10;
            dr = ds.ShowDialog();
            // The dialog's three buttons map onto Yes, No and Cancel in the order they were passed
            // to the constructor, so each result picks the matching code.
            if (dr == DialogResult.Yes)
            {
                mokpyo = "1";
            }
            else if (dr == DialogResult.No)
            {
                mokpyo = "2";
            }
            else if (dr == DialogResult.Cancel)
            {
                mokpyo = "3";
            }
            ds.Dispose();


            // The split runs before backup_db, and the change flags are set only after both calls
            // return.
            this.set_ilsu_per_time(ayear, mokpyo);

            this.backup_db();

            this.ischanged = true; this.text_changed = false;
            this.apply_changed = true;
        }
    }
}
