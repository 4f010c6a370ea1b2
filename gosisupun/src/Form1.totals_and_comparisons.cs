/*
 * Sums a grid of numeric text boxes (t1–t108 plus the paired ha/hb boxes) into row totals,
 * per-column totals and group totals, and counts how many entries in each column are non-zero. It
 * then compares pairs of values held in tbarr, writing a signed difference and a signed, rounded
 * percentage into the two slots that follow each pair and colouring them by direction and size.
 * set_label drives the whole pass: it fills every label first, then picks which tbarr groups to
 * compare from aayear, and finally calls set_anjun_sisu_backcolor. set_biul picks one of three
 * comparison routines from ayear and the hj34/hj56 boxes. The two week-count combo boxes keep each
 * other in step and can ask to reapply the base hours.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using dravalio.schoolmaster.kjuclass;
using dravalio.schoolmaster.smhamsu;
using dravalio.schoolmaster.inicls;

namespace dravalio.schoolmaster.gosisupun
{
	public partial class Form1 : System.Windows.Forms.Form
	{
		/// <summary>
		/// Recomputes every total and count label from the current text box values, then refreshes
		/// the comparison cells. Every t, ha and hb box read here must hold integer text, since
		/// int.Parse throws FormatException otherwise; a throw stops the pass and leaves the
		/// remaining labels with their old values. Later steps re-read labels written earlier in
		/// this method, so the order of the blocks matters.
		/// </summary>
		private void set_label()
		{
			// Each row total adds one row of four boxes. Their positions map to the per-column
			// totals below: t1..t4 feed columns 11, 12, 21 and 22 respectively.
			int a = int.Parse(t1.Text) + int.Parse(t2.Text) + int.Parse(t3.Text) + int.Parse(t4.Text);
			label_ag2.Text = a.ToString();
			a = int.Parse(t5.Text) + int.Parse(t6.Text) + int.Parse(t7.Text) + int.Parse(t8.Text); 
			label_ag4.Text = a.ToString();
			a = int.Parse(t9.Text) + int.Parse(t10.Text) + int.Parse(t11.Text) + int.Parse(t12.Text); 
			label_ag6.Text = a.ToString();
			// Combines two four-box rows (t13–t16 and t21–t24) into one total. Both rows feed
			// columns 31, 32, 41 and 42 further down.
			a = int.Parse(t13.Text) + int.Parse(t14.Text) + int.Parse(t15.Text) + int.Parse(t16.Text)
						+ int.Parse(t21.Text) + int.Parse(t22.Text) + int.Parse(t23.Text) + int.Parse(t24.Text); 
			label_bg4.Text = a.ToString();
			a = int.Parse(t17.Text) + int.Parse(t18.Text) + int.Parse(t19.Text) + int.Parse(t20.Text)
						+ int.Parse(t25.Text) + int.Parse(t26.Text) + int.Parse(t27.Text) + int.Parse(t28.Text); 
			label_bg6.Text = a.ToString();
			a = int.Parse(t29.Text) + int.Parse(t30.Text) + int.Parse(t31.Text) + int.Parse(t32.Text); 
			label_cg2.Text = a.ToString();
			a = int.Parse(t33.Text) + int.Parse(t34.Text) + int.Parse(t35.Text) + int.Parse(t36.Text); 
			label_cg4.Text = a.ToString();
			a = int.Parse(t37.Text) + int.Parse(t38.Text) + int.Parse(t39.Text) + int.Parse(t40.Text); 
			label_cg6.Text = a.ToString();
			a = int.Parse(t41.Text) + int.Parse(t42.Text) + int.Parse(t43.Text) + int.Parse(t44.Text);
			label_dg4.Text = a.ToString();
			a = int.Parse(t45.Text) + int.Parse(t46.Text) + int.Parse(t47.Text) + int.Parse(t48.Text) 
						+ int.Parse(t49.Text) + int.Parse(t50.Text) + int.Parse(t51.Text) + int.Parse(t52.Text); 
			label_dg6.Text = a.ToString();
			a = int.Parse(t53.Text) + int.Parse(t54.Text) + int.Parse(t55.Text) + int.Parse(t56.Text);
			label_eg4.Text = a.ToString();
			a = int.Parse(t57.Text) + int.Parse(t58.Text) + int.Parse(t59.Text) + int.Parse(t60.Text); 
			label_eg6.Text = a.ToString();
			a = int.Parse(t61.Text) + int.Parse(t62.Text) + int.Parse(t63.Text) + int.Parse(t64.Text)
						+ int.Parse(t69.Text) + int.Parse(t70.Text) + int.Parse(t71.Text) + int.Parse(t72.Text);
			label_fg4.Text = a.ToString();
			a = int.Parse(t65.Text) + int.Parse(t66.Text) + int.Parse(t67.Text) + int.Parse(t68.Text) 
						+ int.Parse(t73.Text) + int.Parse(t74.Text) + int.Parse(t75.Text) + int.Parse(t76.Text); 
			label_fg6.Text = a.ToString();
			a = int.Parse(t77.Text) + int.Parse(t78.Text) + int.Parse(t79.Text) + int.Parse(t80.Text);
			label_gg4.Text = a.ToString();
			a = int.Parse(t81.Text) + int.Parse(t82.Text) + int.Parse(t83.Text) + int.Parse(t84.Text); 
			label_gg6.Text = a.ToString();
			a = int.Parse(t85.Text) + int.Parse(t86.Text) + int.Parse(t87.Text) + int.Parse(t88.Text);
			label_hg2.Text = a.ToString();
			a = int.Parse(t89.Text) + int.Parse(t90.Text) + int.Parse(t91.Text) + int.Parse(t92.Text);
			label_ig2.Text = a.ToString();
			a = int.Parse(t93.Text) + int.Parse(t94.Text) + int.Parse(t95.Text) + int.Parse(t96.Text);
			label_jg2.Text = a.ToString();
			a = int.Parse(t97.Text) + int.Parse(t98.Text) + int.Parse(t99.Text) + int.Parse(t100.Text);
			label_kg2.Text = a.ToString();
			a = int.Parse(t101.Text) + int.Parse(t102.Text) + int.Parse(t103.Text) + int.Parse(t104.Text);
			label_kg4.Text = a.ToString();
			a = int.Parse(t105.Text) + int.Parse(t106.Text) + int.Parse(t107.Text) + int.Parse(t108.Text);
			label_kg6.Text = a.ToString();

			// Counts the non-zero entries in a column by starting from the number of boxes and
			// subtracting one for each box that isb finds equal to zero. t97–t108 appear in the
			// column totals below but are never counted here.
			int ja = 0;
			ja = 5 - isb(t1.Text) - isb(t29.Text) - isb(t85.Text) - isb(t89.Text) - isb(t93.Text);
			// Example: if t29 and t93 are "0" and the other three are not, ja = 5 - 2 = 3. If ha11
			// is "2" and hb11 is "0", fix_hakja_subjnum adds one, giving 4.
			ja = fix_hakja_subjnum(ja, "1", "1");
			label_ttt11.Text = ja.ToString();

			ja = 5 - isb(t2.Text) - isb(t30.Text) - isb(t86.Text) - isb(t90.Text) - isb(t94.Text);
			ja = fix_hakja_subjnum(ja, "1", "2");
			label_ttt12.Text = ja.ToString();
			ja = 5 - isb(t3.Text) - isb(t31.Text) - isb(t87.Text) - isb(t91.Text) - isb(t95.Text);
			ja = fix_hakja_subjnum(ja, "2", "1");
			label_ttt21.Text = ja.ToString();
			ja = 5 - isb(t4.Text) - isb(t32.Text) - isb(t88.Text) - isb(t92.Text) - isb(t96.Text);
			ja = fix_hakja_subjnum(ja, "2", "2");
			label_ttt22.Text = ja.ToString();
			// Columns 31–42 count nine boxes each: every third-to-fourth column box except the
			// t101–t104 extras.
			ja = 9 -isb(t5.Text) -isb(t13.Text) -isb(t21.Text) -isb(t33.Text) -isb(t41.Text) -isb(t53.Text) 
				-isb(t61.Text) -isb(t69.Text) -isb(t77.Text);
			ja = fix_hakja_subjnum(ja, "3", "1");
			label_ttt31.Text = ja.ToString();
			ja = 9 -isb(t6.Text) -isb(t14.Text) -isb(t22.Text) -isb(t34.Text) -isb(t42.Text) -isb(t54.Text) 
				-isb(t62.Text) -isb(t70.Text) -isb(t78.Text);
			ja = fix_hakja_subjnum(ja, "3", "2");
			label_ttt32.Text = ja.ToString();			
			ja = 9 -isb(t7.Text) - isb(t15.Text) -isb(t23.Text) -isb(t35.Text) -isb(t43.Text) -isb(t55.Text) 
				-isb(t63.Text) -isb(t71.Text) -isb(t79.Text);
			ja = fix_hakja_subjnum(ja, "4", "1");
			label_ttt41.Text = ja.ToString();
			ja = 9 -isb(t8.Text) -isb(t16.Text) -isb(t24.Text) -isb(t36.Text) -isb(t44.Text) -isb(t56.Text) 
				-isb(t64.Text) -isb(t72.Text) -isb(t80.Text);
			ja = fix_hakja_subjnum(ja, "4", "2");
			label_ttt42.Text = ja.ToString();
			// Columns 51–62 count ten boxes each. Both t45 and t49 belong to column 51 because the
			// dg6 row total combines the rows t45–t48 and t49–t52.
			ja = 10 -isb(t9.Text) -isb(t17.Text) -isb(t25.Text) -isb(t37.Text) 
				-isb(t45.Text) -isb(t49.Text) -isb(t57.Text) -isb(t65.Text) -isb(t73.Text) -isb(t81.Text);
			ja = fix_hakja_subjnum(ja, "5", "1");
			label_ttt51.Text = ja.ToString();
			ja = 10 -isb(t10.Text) -isb(t18.Text) -isb(t26.Text) -isb(t38.Text) 
				-isb(t46.Text) -isb(t50.Text) -isb(t58.Text) -isb(t66.Text) -isb(t74.Text) -isb(t82.Text);
			ja = fix_hakja_subjnum(ja, "5", "2");
			label_ttt52.Text = ja.ToString();
			ja = 10 -isb(t11.Text) -isb(t19.Text) -isb(t27.Text) -isb(t39.Text) 
				-isb(t47.Text) -isb(t51.Text) -isb(t59.Text) -isb(t67.Text) -isb(t75.Text) -isb(t83.Text);
			ja = fix_hakja_subjnum(ja, "6", "1");
			label_ttt61.Text = ja.ToString();
			ja = 10 -isb(t12.Text) -isb(t20.Text) -isb(t28.Text) -isb(t40.Text) 
				-isb(t48.Text) -isb(t52.Text) -isb(t60.Text) -isb(t68.Text) -isb(t76.Text) -isb(t84.Text);
			ja = fix_hakja_subjnum(ja, "6", "2");
			label_ttt62.Text = ja.ToString();

			// A column total adds that column's t boxes, one of the t97–t108 extras and its own
			// ha/hb pair. These are the same ha/hb boxes that fix_hakja_subjnum checks for the
			// count.
			a = int.Parse(t1.Text) + int.Parse(t29.Text) + int.Parse(t85.Text) + int.Parse(t89.Text) 
				+ int.Parse(t93.Text) + int.Parse(t97.Text) ;
			a = a + int.Parse(ha11.Text) + int.Parse(hb11.Text);
			label_t11.Text = a.ToString();
			a = int.Parse(t2.Text) + int.Parse(t30.Text) + int.Parse(t86.Text) + int.Parse(t90.Text) 
				+ int.Parse(t94.Text) + int.Parse(t98.Text) ;
			a = a + int.Parse(ha12.Text) + int.Parse(hb12.Text);
			label_t12.Text = a.ToString();
			// Parses back the two labels just written rather than reusing a, so label_t11 and
			// label_t12 must already hold the new totals at this point.
			int x11x12 = int.Parse(label_t11.Text) + int.Parse(label_t12.Text);
			label_tt11.Text = x11x12.ToString();

			a = int.Parse(t3.Text) + int.Parse(t31.Text) + int.Parse(t87.Text) + int.Parse(t91.Text) 
				+ int.Parse(t95.Text) + int.Parse(t99.Text) ;
			a = a + int.Parse(ha21.Text) + int.Parse(hb21.Text);
			label_t21.Text = a.ToString();
			a = int.Parse(t4.Text) + int.Parse(t32.Text) + int.Parse(t88.Text) + int.Parse(t92.Text) 
				+ int.Parse(t96.Text) + int.Parse(t100.Text) ;
			a = a + int.Parse(ha22.Text) + int.Parse(hb22.Text);
			label_t22.Text = a.ToString();
			int x21x22 = int.Parse(label_t21.Text) + int.Parse(label_t22.Text);
			label_tt21.Text = x21x22.ToString();

			a = int.Parse(t5.Text) + int.Parse(t13.Text) + int.Parse(t21.Text) + int.Parse(t33.Text) 
				+ int.Parse(t41.Text) + int.Parse(t53.Text) + int.Parse(t61.Text) + int.Parse(t69.Text)
				+ int.Parse(t77.Text) + int.Parse(t101.Text) ;
			a = a + int.Parse(ha31.Text) + int.Parse(hb31.Text);
			label_t31.Text = a.ToString();
			a = int.Parse(t6.Text) + int.Parse(t14.Text) + int.Parse(t22.Text) + int.Parse(t34.Text) 
				+ int.Parse(t42.Text) + int.Parse(t54.Text) + int.Parse(t62.Text) + int.Parse(t70.Text) 
				+ int.Parse(t78.Text) + int.Parse(t102.Text);
			a = a + int.Parse(ha32.Text) + int.Parse(hb32.Text);
			label_t32.Text = a.ToString();
			int x31x32 = int.Parse(label_t31.Text) + int.Parse(label_t32.Text);
			label_tt31.Text = x31x32.ToString();

			a = int.Parse(t7.Text) + int.Parse(t15.Text) + int.Parse(t23.Text) + int.Parse(t35.Text) 
				+ int.Parse(t43.Text) + int.Parse(t55.Text) + int.Parse(t63.Text) + int.Parse(t71.Text) 
				+ int.Parse(t79.Text) + int.Parse(t103.Text);
			a = a + int.Parse(ha41.Text) + int.Parse(hb41.Text);
			label_t41.Text = a.ToString();
			a = int.Parse(t8.Text) + int.Parse(t16.Text) + int.Parse(t24.Text) + int.Parse(t36.Text) 
				+ int.Parse(t44.Text) + int.Parse(t56.Text) + int.Parse(t64.Text) + int.Parse(t72.Text) 
				+ int.Parse(t80.Text) + int.Parse(t104.Text);
			a = a + int.Parse(ha42.Text) + int.Parse(hb42.Text);
			label_t42.Text = a.ToString();
			int x41x42 = int.Parse(label_t41.Text) + int.Parse(label_t42.Text);
			label_tt41.Text = x41x42.ToString();

			a = int.Parse(t9.Text) + int.Parse(t17.Text) + int.Parse(t25.Text) + int.Parse(t37.Text) 
				+ int.Parse(t45.Text) + int.Parse(t49.Text) + int.Parse(t57.Text) + int.Parse(t65.Text) 
				+ int.Parse(t73.Text) + int.Parse(t81.Text) + int.Parse(t105.Text);
			a = a + int.Parse(ha51.Text) + int.Parse(hb51.Text);
			label_t51.Text = a.ToString();
			a = int.Parse(t10.Text) + int.Parse(t18.Text) + int.Parse(t26.Text) + int.Parse(t38.Text) 
				+ int.Parse(t46.Text) + int.Parse(t50.Text) + int.Parse(t58.Text) + int.Parse(t66.Text) 
				+ int.Parse(t74.Text) + int.Parse(t82.Text) + int.Parse(t106.Text);
			a = a + int.Parse(ha52.Text) + int.Parse(hb52.Text);
			label_t52.Text = a.ToString();
			int x51x52 = int.Parse(label_t51.Text) + int.Parse(label_t52.Text);
			label_tt51.Text = x51x52.ToString();

			a = int.Parse(t11.Text) + int.Parse(t19.Text) + int.Parse(t27.Text) + int.Parse(t39.Text) 
				+ int.Parse(t47.Text) + int.Parse(t51.Text) + int.Parse(t59.Text) + int.Parse(t67.Text) 
				+ int.Parse(t75.Text) + int.Parse(t83.Text) + int.Parse(t107.Text);
			a = a + int.Parse(ha61.Text) + int.Parse(hb61.Text);
			label_t61.Text = a.ToString();
			a = int.Parse(t12.Text) + int.Parse(t20.Text) + int.Parse(t28.Text) + int.Parse(t40.Text) 
				+ int.Parse(t48.Text) + int.Parse(t52.Text) + int.Parse(t60.Text) + int.Parse(t68.Text) 
				+ int.Parse(t76.Text) + int.Parse(t84.Text) + int.Parse(t108.Text);
			a = a + int.Parse(ha62.Text) + int.Parse(hb62.Text);
			label_t62.Text = a.ToString();
			int x61x62 = int.Parse(label_t61.Text) + int.Parse(label_t62.Text);
			label_tt61.Text = x61x62.ToString();

			// Group totals add four column labels each (11+12+21+22, and so on). They must run
			// after all twelve column labels have been refreshed.
			a = int.Parse(label_t11.Text) + int.Parse(label_t12.Text) + int.Parse(label_t21.Text) + int.Parse(label_t22.Text);
			label_tg2.Text = a.ToString();
			a = int.Parse(label_t31.Text) + int.Parse(label_t32.Text) + int.Parse(label_t41.Text) + int.Parse(label_t42.Text);
			label_tg4.Text = a.ToString();
			a = int.Parse(label_t51.Text) + int.Parse(label_t52.Text) + int.Parse(label_t61.Text) + int.Parse(label_t62.Text);
			label_tg6.Text = a.ToString();

			// Selects which tbarr comparison groups to refresh. Each index i uses slots i..i+3,
			// and an aayear value not listed here refreshes none.
			switch ( aayear )
			{
				case "gsisup":
					// Steps i through 108, 112, …, 204, which is 25 groups. The highest slot
					// touched is tbarr[207].
					for ( int i = 108 ; i < 205 ; i += 4 ) set_biul(i);
					break;
				case "gsisup1" : case "gsisup2" :
					set_biul(108);set_biul(128);set_biul(172);set_biul(176);set_biul(180);set_biul(184);set_biul(196);
					break;
				case "gsisup3" : case "gsisup4" :
					set_biul(112);set_biul(120);set_biul(132);set_biul(140);set_biul(148);set_biul(156);set_biul(164);
					set_biul(188);set_biul(200);
					break;
				case "gsisup5": case "gsisup6" :
					set_biul(116);set_biul(124);set_biul(136);set_biul(144);set_biul(152);set_biul(160);set_biul(168);
					set_biul(192);set_biul(204);
					break;
			}

			// Runs only after every total and comparison cell above has been written.
			set_anjun_sisu_backcolor();
		}		

		/// <summary>
		/// Chooses the comparison routine for group i from ayear. For years 3–4 and 5–6, set_biul15
		/// is used only when both of that pair's hj boxes read exactly "0"; any other text,
		/// including an empty one, selects set_biul22. An ayear outside "1"–"6" leaves the group
		/// untouched.
		/// </summary>
		private void set_biul(int i)
		{
			if ( ayear == "1" )
			{
				set_biul22(i);
			}
			else if ( ayear == "2" )
			{
				set_biul15_temp(i);
			}
			else if ( ayear == "3" || ayear == "4" )
			{
				if ( hj34a.Text == "0" && hj34b.Text == "0" )
				{
					set_biul15(i);
				}
				else
				{
					set_biul22(i);
				}
			}
			else if ( ayear == "5" || ayear == "6" )
			{
				if ( hj56a.Text == "0" && hj56b.Text == "0" )
				{
					set_biul15(i);
				}
				else
				{
					set_biul22(i);
				}
			}
		}

		/// <summary>
		/// Compares tbarr[i] (a) with tbarr[i+1] (b). It writes the signed difference to tbarr[i+2]
		/// and the signed percentage of a to tbarr[i+3], then colours both cells. Both inputs must
		/// parse as floats, or float.Parse throws before any cell changes.
		/// </summary>
		private void set_biul22(int i)
		{		
			float a = float.Parse(tbarr[i].Text);
			float b = float.Parse(tbarr[i+1].Text);

			// Equal values show "0" and "0%" in black on the neutral background. Values are
			// compared as parsed numbers, so "30" and "30.0" count as equal.
			if ( a == b )
			{
				tbarr[i+2].Text = "0";
				tbarr[i+3].Text = "0%";
				tbarr[i+2].ForeColor = Color.Black;
				tbarr[i+3].ForeColor = Color.Black;
				tbarr[i+2].BackColor = Color.PaleGoldenrod;
				tbarr[i+3].BackColor = Color.Khaki;
			}
			else
			{
				if ( a > b )
				{
					float c = a - b;
					// The change is measured against the first value. Example: a = 40, b = 35
					// gives c = 5 and d = 12.5, which rounds to 13. The cells then read "-5" and
					// "-13%".
					float d = c / a * 100;
					double rd = Math.Round(d,0,MidpointRounding.AwayFromZero);
					tbarr[i+2].Text = ( "-" + c.ToString() );
					tbarr[i+3].Text = ( "-" + rd.ToString() + "%" );

					// Only groups 196, 200 and 204 pass this test. For them, any decrease is shown
					// white on red whatever its size.
					if ( i > 195 )
					{
						tbarr[i+2].ForeColor = Color.White;
						tbarr[i+3].ForeColor = Color.White;
						tbarr[i+2].BackColor = Color.Red;
						tbarr[i+3].BackColor = Color.Red;
					}
					else
					{
						// Cells whose Name matches one of these four labels show any decrease
						// white on red, bypassing the 20% threshold below.
						string name = tbarr[i+2].Name;
						if ( name == label_f3.Name || name == label_e3.Name
							|| name == label_f5.Name || name == label_e5.Name )
						{
							tbarr[i+2].ForeColor = Color.White;
							tbarr[i+3].ForeColor = Color.White;
							tbarr[i+2].BackColor = Color.Red;
							tbarr[i+3].BackColor = Color.Red;
						}
						else
						{
							// Decreases under 20% get red text on the neutral background, and
							// larger ones are filled red. Example: a = 40, b = 30 gives d = 25, so
							// white on red.
							if ( d < 20.0 || i > 195 )
							{
								tbarr[i+2].ForeColor = Color.Red;
								tbarr[i+3].ForeColor = Color.Red;
								tbarr[i+2].BackColor = Color.PaleGoldenrod;
								tbarr[i+3].BackColor = Color.Khaki;
							}
							else
							{
								tbarr[i+2].ForeColor = Color.White;
								tbarr[i+3].ForeColor = Color.White;
								tbarr[i+2].BackColor = Color.Red;
								tbarr[i+3].BackColor = Color.Red;
							}
						}
					}
				}
				else
				{
					// An increase is also a percentage of a. Example: a = 20, b = 25 gives "+5"
					// and "+25%", shown white on blue because 25 is not under 20. If a is 0, the
					// float division gives infinity instead of throwing, so the strong colouring
					// applies.
					float c = b - a;
					float d = c / a * 100;
					double rd = Math.Round(d,0,MidpointRounding.AwayFromZero);
					tbarr[i+2].Text = ( "+" + c.ToString() );
					tbarr[i+3].Text = ( "+" + rd.ToString() + "%" );
					
					// For groups 196, 200 and 204, an increase is always blue text on the neutral
					// background, whatever its size.
					if ( i > 195 )
					{
						tbarr[i+2].ForeColor = Color.Blue;
						tbarr[i+3].ForeColor = Color.Blue;
						tbarr[i+2].BackColor = Color.PaleGoldenrod;
						tbarr[i+3].BackColor = Color.Khaki;
					}
					else
					{
						if ( d < 20.0 || i > 195 )
						{
							tbarr[i+2].ForeColor = Color.Blue;
							tbarr[i+3].ForeColor = Color.Blue;
							tbarr[i+2].BackColor = Color.PaleGoldenrod;
							tbarr[i+3].BackColor = Color.Khaki;
						}
						else
						{
							tbarr[i+2].ForeColor = Color.White;
							tbarr[i+3].ForeColor = Color.White;
							tbarr[i+2].BackColor = Color.Blue;
							tbarr[i+3].BackColor = Color.Blue;
						}
					}
				}
			}
		}

		
		/// <summary>
		/// Same arithmetic and colours as set_biul22. The only difference is that the fixed-colour
		/// rule starts above index 183 instead of 195.
		/// </summary>
		private void set_biul15(int i)
		{		
			float a = float.Parse(tbarr[i].Text);
			float b = float.Parse(tbarr[i+1].Text);

			if ( a == b )
			{
				tbarr[i+2].Text = "0";
				tbarr[i+3].Text = "0%";
				tbarr[i+2].ForeColor = Color.Black;
				tbarr[i+3].ForeColor = Color.Black;
				tbarr[i+2].BackColor = Color.PaleGoldenrod;
				tbarr[i+3].BackColor = Color.Khaki;
			}
			else
			{
				if ( a > b )
				{
					float c = a - b;
					float d = c / a * 100;
					double rd = Math.Round(d,0,MidpointRounding.AwayFromZero);
					tbarr[i+2].Text = ( "-" + c.ToString() );
					tbarr[i+3].Text = ( "-" + rd.ToString() + "%" );

					// Groups 184 through 204 take the fixed colours here. So in this routine the
					// 20% threshold and the name match apply only to groups up to 180.
					if ( i > 183 )
					{
						tbarr[i+2].ForeColor = Color.White;
						tbarr[i+3].ForeColor = Color.White;
						tbarr[i+2].BackColor = Color.Red;
						tbarr[i+3].BackColor = Color.Red;
					}
					else
					{
						string name = tbarr[i+2].Name;
						if ( name == label_f3.Name || name == label_e3.Name
							|| name == label_f5.Name || name == label_e5.Name )
						{
							tbarr[i+2].ForeColor = Color.White;
							tbarr[i+3].ForeColor = Color.White;
							tbarr[i+2].BackColor = Color.Red;
							tbarr[i+3].BackColor = Color.Red;
						}
						else
						{
							if ( d < 20.0 || i > 195 )
							{
								tbarr[i+2].ForeColor = Color.Red;
								tbarr[i+3].ForeColor = Color.Red;
								tbarr[i+2].BackColor = Color.PaleGoldenrod;
								tbarr[i+3].BackColor = Color.Khaki;
							}
							else
							{
								tbarr[i+2].ForeColor = Color.White;
								tbarr[i+3].ForeColor = Color.White;
								tbarr[i+2].BackColor = Color.Red;
								tbarr[i+3].BackColor = Color.Red;
							}
						}
					}
				}
				else
				{
					float c = b - a;
					float d = c / a * 100;
					double rd = Math.Round(d,0,MidpointRounding.AwayFromZero);
					tbarr[i+2].Text = ( "+" + c.ToString() );
					tbarr[i+3].Text = ( "+" + rd.ToString() + "%" );
					
					if ( i > 183 )
					{
						tbarr[i+2].ForeColor = Color.Blue;
						tbarr[i+3].ForeColor = Color.Blue;
						tbarr[i+2].BackColor = Color.PaleGoldenrod;
						tbarr[i+3].BackColor = Color.Khaki;
					}
					else
					{
						if ( d < 20.0 || i > 195 )
						{
							tbarr[i+2].ForeColor = Color.Blue;
							tbarr[i+3].ForeColor = Color.Blue;
							tbarr[i+2].BackColor = Color.PaleGoldenrod;
							tbarr[i+3].BackColor = Color.Khaki;
						}
						else
						{
							tbarr[i+2].ForeColor = Color.White;
							tbarr[i+3].ForeColor = Color.White;
							tbarr[i+2].BackColor = Color.Blue;
							tbarr[i+3].BackColor = Color.Blue;
						}
					}
				}
			}
		}

		/// <summary>
		/// Applies the same index limits, threshold and colours as set_biul22, so the output for a
		/// given i is identical.
		/// </summary>
		private void set_biul15_temp(int i)
		{		
			float a = float.Parse(tbarr[i].Text);
			float b = float.Parse(tbarr[i+1].Text);

			if ( a == b )
			{
				tbarr[i+2].Text = "0";
				tbarr[i+3].Text = "0%";
				tbarr[i+2].ForeColor = Color.Black;
				tbarr[i+3].ForeColor = Color.Black;
				tbarr[i+2].BackColor = Color.PaleGoldenrod;
				tbarr[i+3].BackColor = Color.Khaki;
			}
			else
			{
				if ( a > b )
				{
					float c = a - b;
					float d = c / a * 100;
					double rd = Math.Round(d,0,MidpointRounding.AwayFromZero);
					tbarr[i+2].Text = ( "-" + c.ToString() );
					tbarr[i+3].Text = ( "-" + rd.ToString() + "%" );

					if ( i > 195 )
					{
						tbarr[i+2].ForeColor = Color.White;
						tbarr[i+3].ForeColor = Color.White;
						tbarr[i+2].BackColor = Color.Red;
						tbarr[i+3].BackColor = Color.Red;
					}
					else
					{
						string name = tbarr[i+2].Name;
						if ( name == label_f3.Name || name == label_e3.Name
							|| name == label_f5.Name || name == label_e5.Name )
						{
							tbarr[i+2].ForeColor = Color.White;
							tbarr[i+3].ForeColor = Color.White;
							tbarr[i+2].BackColor = Color.Red;
							tbarr[i+3].BackColor = Color.Red;
						}
						else
						{
							if ( d < 20.0 || i > 195 )
							{
								tbarr[i+2].ForeColor = Color.Red;
								tbarr[i+3].ForeColor = Color.Red;
								tbarr[i+2].BackColor = Color.PaleGoldenrod;
								tbarr[i+3].BackColor = Color.Khaki;
							}
							else
							{
								tbarr[i+2].ForeColor = Color.White;
								tbarr[i+3].ForeColor = Color.White;
								tbarr[i+2].BackColor = Color.Red;
								tbarr[i+3].BackColor = Color.Red;
							}
						}
					}
				}
				else
				{
					float c = b - a;
					float d = c / a * 100;
					double rd = Math.Round(d,0,MidpointRounding.AwayFromZero);
					tbarr[i+2].Text = ( "+" + c.ToString() );
					tbarr[i+3].Text = ( "+" + rd.ToString() + "%" );
					
					if ( i > 195 )
					{
						tbarr[i+2].ForeColor = Color.Blue;
						tbarr[i+3].ForeColor = Color.Blue;
						tbarr[i+2].BackColor = Color.PaleGoldenrod;
						tbarr[i+3].BackColor = Color.Khaki;
					}
					else
					{
						if ( d < 20.0 || i > 195 )
						{
							tbarr[i+2].ForeColor = Color.Blue;
							tbarr[i+3].ForeColor = Color.Blue;
							tbarr[i+2].BackColor = Color.PaleGoldenrod;
							tbarr[i+3].BackColor = Color.Khaki;
						}
						else
						{
							tbarr[i+2].ForeColor = Color.White;
							tbarr[i+3].ForeColor = Color.White;
							tbarr[i+2].BackColor = Color.Blue;
							tbarr[i+3].BackColor = Color.Blue;
						}
					}
				}
			}
		}




		/// <summary>
		/// Returns 1 when the text parses to zero and 0 otherwise, so callers can subtract it to
		/// count non-zero entries. Text that is not an integer, including an empty string, throws
		/// FormatException.
		/// </summary>
		private int isb(string aa)		
		{
			if ( int.Parse(aa) == 0 ) return 1;
			else return 0;
		}

		/// <summary>
		/// Adds one to su for each of the two ha/hb boxes for that year and term that is neither
		/// empty nor exactly "0". Any text other than "0", even non-numeric text, counts. A
		/// year/term pair not listed returns su unchanged.
		/// </summary>
		private int fix_hakja_subjnum(int su, string syear, string hakgii)
		{
			int ja = su;
			if ( syear == "1" && hakgii == "1" )
			{
			   if ( ha11.Text != "" && ha11.Text != "0" ) ja++;
               if ( hb11.Text != "" && hb11.Text != "0" ) ja++;
			}
			else if ( syear == "1" && hakgii == "2" )
			{
				if ( ha12.Text != "" && ha12.Text != "0" ) ja++;
				if ( hb12.Text != "" && hb12.Text != "0" ) ja++;
			}
			else if ( syear == "2" && hakgii == "1" )
			{
				if ( ha21.Text != "" && ha21.Text != "0" ) ja++;
				if ( hb21.Text != "" && hb21.Text != "0" ) ja++;
			}
			else if ( syear == "2" && hakgii == "2" )
			{
				if ( ha22.Text != "" && ha22.Text != "0" ) ja++;
				if ( hb22.Text != "" && hb22.Text != "0" ) ja++;
			}
			else if ( syear == "3" && hakgii == "1" )
			{
				if ( ha31.Text != "" && ha31.Text != "0" ) ja++;
				if ( hb31.Text != "" && hb31.Text != "0" ) ja++;
			}
			else if ( syear == "3" && hakgii == "2" )
			{
				if ( ha32.Text != "" && ha32.Text != "0" ) ja++;
				if ( hb32.Text != "" && hb32.Text != "0" ) ja++;
			}
			else if ( syear == "4" && hakgii == "1" )
			{
				if ( ha41.Text != "" && ha41.Text != "0" ) ja++;
				if ( hb41.Text != "" && hb41.Text != "0" ) ja++;
			}
			else if ( syear == "4" && hakgii == "2" )
			{
				if ( ha42.Text != "" && ha42.Text != "0" ) ja++;
				if ( hb42.Text != "" && hb42.Text != "0" ) ja++;
			}
			else if ( syear == "5" && hakgii == "1" )
			{
				if ( ha51.Text != "" && ha51.Text != "0" ) ja++;
				if ( hb51.Text != "" && hb51.Text != "0" ) ja++;
			}
			else if ( syear == "5" && hakgii == "2" )
			{
				if ( ha52.Text != "" && ha52.Text != "0" ) ja++;
				if ( hb52.Text != "" && hb52.Text != "0" ) ja++;
			}
			else if ( syear == "6" && hakgii == "1" )
			{
				if ( ha61.Text != "" && ha61.Text != "0" ) ja++;
				if ( hb61.Text != "" && hb61.Text != "0" ) ja++;
			}
			else if ( syear == "6" && hakgii == "2" )
			{
				if ( ha62.Text != "" && ha62.Text != "0" ) ja++;
				if ( hb62.Text != "" && hb62.Text != "0" ) ja++;
			}
			return ja;
		}

		/// <summary>
		/// Shared by both week combo boxes: whichever one changed, the other is set to the
		/// complementary count. Only a change coming from the box that is not comboBox1 can trigger
		/// the base-hours prompt.
		/// </summary>
		private void comboBox1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			ComboBox cbox = (ComboBox)sender;

            if (cbox == comboBox1)
            {
                // "16주" pairs with "18주" and "17주" with itself, while any other text, including
                // "18주", pairs with "16주". Among the three listed values the mapping is its own
                // inverse, so feeding the result back through it gives the original value.
                if (cbox.Text == "16주")
                {
                    comboBox2.Text = "18주";
                }
                else if (cbox.Text == "17주")
                {
                    comboBox2.Text = "17주";
                }
                else
                {
                    comboBox2.Text = "16주";
                }
            }
            else
            {
                if (cbox.Text == "16주")
                {
                    comboBox1.Text = "18주";
                }
                else if (cbox.Text == "17주")
                {
                    comboBox1.Text = "17주";
                }
                else
                {
                    comboBox1.Text = "16주";
                }

                // Asks to reapply the base hours only when both flags are set. Because chapp is
                // set true at the end of every call, a call made while chapp is still false never
                // prompts.
                if (stok && chapp)
                {
                    gijunju_apply(" 기준주를 변경하시면 수정된 시수들은 기준시수들로 모두 바뀝니다."
                        , "기준주로 시수들을 모두 바꾸시겠습니까?");
                }
            }
            
            // Set after every call, from either box, so later changes to the second box can reach
            // the prompt.
            chapp = true;
            

		}

		/// <summary>
		/// Records the current text of both combo boxes in combo1 and combo2 whenever the mouse is
		/// released over comboBox1.
		/// </summary>
		private void comboBox1_MouseUp(object sender, MouseEventArgs e)
		{
			combo1 = comboBox1.Text;
			combo2 = comboBox2.Text;
		}

		
	}
}
