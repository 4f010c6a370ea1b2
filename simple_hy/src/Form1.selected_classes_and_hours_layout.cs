/*
 * Reshapes table layouts in an open Hwp document and runs batch builds of per-class documents.
 * yfix_ssi moves the caret to named fields with MoveToField, then runs table actions to merge
 * cells, resize columns, delete or merge term rows and write subject headings taken from orid.ini.
 * It saves only when it is given a file name. The three *_selectban methods share one flow:
 * downweb_allbandb lists packaged class files, make_hap_dir provides an output folder, and each
 * package is unpacked under bin2/counter. A per-class generator then writes into that folder while
 * a progress bar is drawn on panel_progress2. Finally savefilenameonly_more is set and
 * hapchigi_hfile combines the outputs. The last method opens the two working-directory databases
 * and hands them to the six-argument p_subj_sisu2.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace dravalio.schoolmaster.simple_hy
{
    public sealed partial class Form1 : Form
    {
        /// <summary>
        /// Reshapes the hour table in the open document for a grade (syear, "1" to "6"), a term and
        /// a hakja_num layout. It merges cells, resizes column widths and builds one heading cell
        /// per subject from orid.ini. Each step only runs when its field exists in the template, so
        /// a missing field skips that step without an error. The resize counts are fixed steps,
        /// tuned to the layout for that combination.
        /// </summary>
        private void yfix_ssi(string syear, string hakgi, string ffname, int hakja_num, AxHWPCONTROLLib.AxHwpCtrl axHwpCtrl)
        {
            // Number of data rows under the header that each column selection is extended across.
            // The first-term branch below lowers it to 3 once rows are deleted.
            int r = 6;
            // hakja_num 1 merges the ##2_h column pair into one "학교자율" column. 0 merges the
            // creative-activity subtotal cells. 2 only resizes. Any other value skips straight to
            // the parts common to every layout.
            if (hakja_num == 1)
            {
                // MoveToField reports whether the field was found and leaves the caret in that
                // cell. Every table action inside the block acts relative to that cell, so when
                // the field is absent the whole block is skipped.
                if ((axHwpCtrl.MoveToField("##2_h")))
                {
                    {
                        // TableCellBlockExtendAbs starts a cell block at the current cell. The
                        // single TableRightCell widens it by one column, so TableMergeCell joins
                        // exactly two cells: ##2_h and its right-hand neighbour.
                        axHwpCtrl.Run("TableCellBlockExtendAbs");
                        axHwpCtrl.Run("TableRightCell");
                        axHwpCtrl.Run("TableMergeCell");
                        // The merge heading is found by its own field name rather than by moving
                        // from ##2_h, so it does not depend on where the caret ended up after the
                        // merge.
                        if ((axHwpCtrl.MoveToField("##2_ht")))
                        {
                            {
                                // Here the block grows downward instead of across. ##2_ht is
                                // merged with the cell below it, and the text then uses \r breaks
                                // so that each character of the heading sits on its own line.
                                axHwpCtrl.Run("TableCellBlockExtendAbs");
                                axHwpCtrl.Run("TableLowerCell");
                                axHwpCtrl.Run("TableMergeCell");
                                axHwpCtrl.PutFieldText("##2_ht", ("학\r교\r자\r율"));
                                {
                                    // With r still at 6, this tries the fields ##2_h0 to ##2_h5.
                                    // Any field not present in the template is passed over
                                    // silently, so templates with fewer data rows still work.
                                    int i = 0;
                                    for (; i < r; i++)
                                    {
                                        // Merges the matching cell in each data row, the same way
                                        // as the heading merge above, so that the merged column
                                        // stays one cell wide all the way down.
                                        if ((axHwpCtrl.MoveToField(("##2_h" + i))))
                                        {
                                            {
                                                axHwpCtrl.Run("TableCellBlockExtendAbs");
                                                axHwpCtrl.Run("TableRightCell");
                                                axHwpCtrl.Run("TableMergeCell");
                                            }
                                        }
                                    }
                                }

                                // The return value is not checked here because ##2_ht was already
                                // found by the enclosing test. The block starts again from that
                                // heading so that the resize steps act on the whole column.
                                axHwpCtrl.MoveToField("##2_ht");
                                axHwpCtrl.Run("TableCellBlockExtendAbs");
                                // r + 1 rows are selected here, covering the header row that was
                                // merged above as well as the data rows.
                                for (int j = 0; j < r + 1; j++)
                                {
                                    axHwpCtrl.Run("TableLowerCell");
                                }

                                // Each TableResizeCellLeft call is one resize step, so the loop
                                // count is the amount of change. Because the selection spans the
                                // heading and every data row, the whole column changes width
                                // together.
                                for (int j = 0; j < 3; j++)
                                {
                                    axHwpCtrl.Run("TableResizeCellLeft");
                                }

                                // ##2_tt is extended down r cells, one fewer than the r + 1 used
                                // from ##2_ht, and is then given the same three resize steps.
                                if ((axHwpCtrl.MoveToField("##2_tt")))
                                {
                                    {
                                        axHwpCtrl.Run("TableCellBlockExtendAbs");
                                        for (int j = 0; j < r; j++)
                                        {
                                            axHwpCtrl.Run("TableLowerCell");
                                        }

                                        for (int j = 0; j < 3; j++)
                                        {
                                            axHwpCtrl.Run("TableResizeCellLeft");
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // In layout 1, only grades 1 and 2 get the width tuning below. Grades 3 to 6 stop
                // after the merges above and continue with the steps shared by every layout.
                if(((syear == "1") || (syear == "2")))
                {
                    if ((axHwpCtrl.MoveToField("##2_st")))
                    {
                        {
                            // The block runs from ##2_st down r + 1 cells, which is 7 while r is
                            // 6.
                            axHwpCtrl.Run("TableCellBlockExtendAbs");
                            for (int j = 0; j < r + 1; j++)
                            {
                                axHwpCtrl.Run("TableLowerCell");
                            }

                            // Each TableRightCell widens the block by one more column before the
                            // next batch of resize steps. The batches therefore act on a growing
                            // selection: 6 steps with two columns selected, then 10 steps with
                            // three.
                            axHwpCtrl.Run("TableRightCell");
                            for (int j = 0; j < 6; j++)
                            {
                                axHwpCtrl.Run("TableResizeCellLeft");
                            }

                            axHwpCtrl.Run("TableRightCell");
                            for (int j = 0; j < 10; j++)
                            {
                                axHwpCtrl.Run("TableResizeCellLeft");
                            }
                        }
                    }

                    // ##2_ct follows the same pattern with three widening steps. The counts are 4
                    // steps over two columns, 4 over three, then 10 over four.
                    if ((axHwpCtrl.MoveToField("##2_ct")))
                    {
                        {
                            axHwpCtrl.Run("TableCellBlockExtendAbs");
                            for (int j = 0; j < r + 1; j++)
                            {
                                axHwpCtrl.Run("TableLowerCell");
                            }

                            axHwpCtrl.Run("TableRightCell");
                            for (int j = 0; j < 4; j++)
                            {
                                axHwpCtrl.Run("TableResizeCellLeft");
                            }

                            axHwpCtrl.Run("TableRightCell");
                            for (int j = 0; j < 4; j++)
                            {
                                axHwpCtrl.Run("TableResizeCellLeft");
                            }

                            axHwpCtrl.Run("TableRightCell");
                            for (int j = 0; j < 10; j++)
                            {
                                axHwpCtrl.Run("TableResizeCellLeft");
                            }
                        }
                    }

                    // Unlike ##2_st and ##2_ct, this selection goes down only r cells and is never
                    // widened. All 8 steps act on the ##2_ht column alone.
                    if ((axHwpCtrl.MoveToField("##2_ht")))
                    {
                        {
                            axHwpCtrl.Run("TableCellBlockExtendAbs");
                            for (int j = 0; j < r; j++)
                            {
                                axHwpCtrl.Run("TableLowerCell");
                            }

                            for (int j = 0; j < 8; j++)
                            {
                                axHwpCtrl.Run("TableResizeCellLeft");
                            }
                        }
                    }
                    // ##2_tt gets 7 steps over r rows here, compared with 3 steps in the merge
                    // part of this same layout.
                    if ((axHwpCtrl.MoveToField("##2_tt")))
                    {
                        {
                            axHwpCtrl.Run("TableCellBlockExtendAbs");
                            for (int j = 0; j < r; j++)
                            {
                                axHwpCtrl.Run("TableLowerCell");
                            }

                            for (int j = 0; j < 7; j++)
                            {
                                axHwpCtrl.Run("TableResizeCellLeft");
                            }
                        }
                    }
                }
            }
            else if ((hakja_num == 0))
            {
                // Layout 0 starts by merging ##2_ct with one neighbour and labelling it.
                // Everything after that, including the width tuning, depends on both ##2_ct and
                // ##2_ch being present.
                if ((axHwpCtrl.MoveToField("##2_ct")))
                {
                    {
                        axHwpCtrl.Run("TableCellBlockExtendAbs");
                        axHwpCtrl.Run("TableRightCell");
                        axHwpCtrl.Run("TableMergeCell");
                        axHwpCtrl.PutFieldText("##2_ct", ("창의적 체험활동"));
                        if ((axHwpCtrl.MoveToField("##2_ch")))
                        {
                            {
                                // Two TableRightCell steps make a three-cell block, so the
                                // subtotal heading covers ##2_ch and the two cells to its right.
                                // Its label is split over two lines by \r.
                                axHwpCtrl.Run("TableCellBlockExtendAbs");
                                axHwpCtrl.Run("TableRightCell");
                                axHwpCtrl.Run("TableRightCell");
                                axHwpCtrl.Run("TableMergeCell");
                                axHwpCtrl.PutFieldText("##2_ch", ("소\r계"));
                                {
                                    // As in layout 1, r is 6 at this point, so the fields ##2_ch0
                                    // to ##2_ch5 are tried.
                                    int i = 0;
                                    for (; i < r; i++)
                                    {
                                        // Each data row's subtotal cell is merged across the same
                                        // three cells as the ##2_ch heading.
                                        if ((axHwpCtrl.MoveToField(("##2_ch" + i))))
                                        {
                                            {
                                                axHwpCtrl.Run("TableCellBlockExtendAbs");
                                                axHwpCtrl.Run("TableRightCell");
                                                axHwpCtrl.Run("TableRightCell");
                                                axHwpCtrl.Run("TableMergeCell");
                                            }
                                        }
                                    }
                                }

                                // The resize amounts differ for each pair of grades, because each
                                // pair has a different number of subject columns left beside the
                                // activity columns.
                                if (((syear == "5") || (syear == "6")))
                                {
                                    // In layout 0 only the ##2_st blocks use TableResizeCellRight.
                                    // After widening the selection twice, the step direction is
                                    // the opposite of every other resize in this method.
                                    if ((axHwpCtrl.MoveToField("##2_st")))
                                    {
                                        {
                                            axHwpCtrl.Run("TableCellBlockExtendAbs");
                                            for (int j = 0; j < r + 1; j++)
                                            {
                                                axHwpCtrl.Run("TableLowerCell");
                                            }

                                            axHwpCtrl.Run("TableRightCell");
                                            axHwpCtrl.Run("TableRightCell");
                                            for (int j = 0; j < 5; j++)
                                            {
                                                axHwpCtrl.Run("TableResizeCellRight");
                                            }
                                        }
                                    }
                                    // Three TableRightCell steps give a four-column block before
                                    // the left resize. This block is taken from the merged ##2_ct
                                    // heading down r + 1 cells.
                                    if ((axHwpCtrl.MoveToField("##2_ct")))
                                    {
                                        {
                                            axHwpCtrl.Run("TableCellBlockExtendAbs");
                                            for (int j = 0; j < r + 1; j++)
                                            {
                                                axHwpCtrl.Run("TableLowerCell");
                                            }

                                            axHwpCtrl.Run("TableRightCell");
                                            axHwpCtrl.Run("TableRightCell");
                                            axHwpCtrl.Run("TableRightCell");
                                            for (int j = 0; j < 4; j++)
                                            {
                                                axHwpCtrl.Run("TableResizeCellLeft");
                                            }
                                        }
                                    }

                                    // Grades 5 and 6 get 4 left steps here. Grades 3 and 4 get 5
                                    // and grades 1 and 2 get 7, so each grade pair needs its own
                                    // count.
                                    if ((axHwpCtrl.MoveToField("##2_tt")))
                                    {
                                        {
                                            axHwpCtrl.Run("TableCellBlockExtendAbs");
                                            for (int j = 0; j < r; j++)
                                            {
                                                axHwpCtrl.Run("TableLowerCell");
                                            }

                                            for (int j = 0; j < 4; j++)
                                            {
                                                axHwpCtrl.Run("TableResizeCellLeft");
                                            }
                                        }
                                    }
                                }
                                else if (((syear == "3") || (syear == "4")))
                                {
                                    // Same sequence as grades 5 and 6, with counts of 3 right
                                    // steps for ##2_st, 5 left for ##2_ct and 5 left for ##2_tt.
                                    if ((axHwpCtrl.MoveToField("##2_st")))
                                    {
                                        {
                                            axHwpCtrl.Run("TableCellBlockExtendAbs");
                                            for (int j = 0; j < r + 1; j++)
                                            {
                                                axHwpCtrl.Run("TableLowerCell");
                                            }

                                            axHwpCtrl.Run("TableRightCell");
                                            axHwpCtrl.Run("TableRightCell");
                                            for (int j = 0; j < 3; j++)
                                            {
                                                axHwpCtrl.Run("TableResizeCellRight");
                                            }
                                        }
                                    }

                                    if ((axHwpCtrl.MoveToField("##2_ct")))
                                    {
                                        {
                                            axHwpCtrl.Run("TableCellBlockExtendAbs");
                                            for (int j = 0; j < r + 1; j++)
                                            {
                                                axHwpCtrl.Run("TableLowerCell");
                                            }

                                            axHwpCtrl.Run("TableRightCell");
                                            axHwpCtrl.Run("TableRightCell");
                                            axHwpCtrl.Run("TableRightCell");
                                            for (int j = 0; j < 5; j++)
                                            {
                                                axHwpCtrl.Run("TableResizeCellLeft");
                                            }
                                        }
                                    }

                                    if ((axHwpCtrl.MoveToField("##2_tt")))
                                    {
                                        {
                                            axHwpCtrl.Run("TableCellBlockExtendAbs");
                                            for (int j = 0; j < r; j++)
                                            {
                                                axHwpCtrl.Run("TableLowerCell");
                                            }

                                            for (int j = 0; j < 5; j++)
                                            {
                                                axHwpCtrl.Run("TableResizeCellLeft");
                                            }
                                        }
                                    }
                                }
                                else if (((syear == "1") || (syear == "2")))
                                {
                                    // For grades 1 and 2, the ##2_st block is resized to the left,
                                    // unlike the other two grade pairs. The counts are 6, then 10
                                    // for ##2_ct and 7 for ##2_tt. Grade values outside "1" to "6"
                                    // get only the merges.
                                    if ((axHwpCtrl.MoveToField("##2_st")))
                                    {
                                        {
                                            axHwpCtrl.Run("TableCellBlockExtendAbs");
                                            for (int j = 0; j < r + 1; j++)
                                            {
                                                axHwpCtrl.Run("TableLowerCell");
                                            }

                                            axHwpCtrl.Run("TableRightCell");
                                            axHwpCtrl.Run("TableRightCell");
                                            for (int j = 0; j < 6; j++)
                                            {
                                                axHwpCtrl.Run("TableResizeCellLeft");
                                            }
                                        }
                                    }

                                    if ((axHwpCtrl.MoveToField("##2_ct")))
                                    {
                                        {
                                            axHwpCtrl.Run("TableCellBlockExtendAbs");
                                            for (int j = 0; j < r + 1; j++)
                                            {
                                                axHwpCtrl.Run("TableLowerCell");
                                            }

                                            axHwpCtrl.Run("TableRightCell");
                                            axHwpCtrl.Run("TableRightCell");
                                            axHwpCtrl.Run("TableRightCell");
                                            for (int j = 0; j < 10; j++)
                                            {
                                                axHwpCtrl.Run("TableResizeCellLeft");
                                            }
                                        }
                                    }

                                    if ((axHwpCtrl.MoveToField("##2_tt")))
                                    {
                                        {
                                            axHwpCtrl.Run("TableCellBlockExtendAbs");
                                            for (int j = 0; j < r; j++)
                                            {
                                                axHwpCtrl.Run("TableLowerCell");
                                            }

                                            for (int j = 0; j < 7; j++)
                                            {
                                                axHwpCtrl.Run("TableResizeCellLeft");
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            else if ((hakja_num == 2))
            {
                // Layout 2 performs no merges and acts only for grades 1 and 2. For any other
                // grade it leaves the table as the template made it.
                if (((syear == "1") || (syear == "2")))
                {
                    if ((axHwpCtrl.MoveToField("##2_st")))
                    {
                        {
                            axHwpCtrl.Run("TableCellBlockExtendAbs");
                            for (int j = 0; j < r + 1; j++)
                            {
                                axHwpCtrl.Run("TableLowerCell");
                            }

                            // After the r + 1 rows are selected, the block is widened once for 7
                            // steps and then once more for 14 steps.
                            axHwpCtrl.Run("TableRightCell");
                            for (int j = 0; j < 7; j++)
                            {
                                axHwpCtrl.Run("TableResizeCellLeft");
                            }

                            axHwpCtrl.Run("TableRightCell");
                            for (int j = 0; j < 14; j++)
                            {
                                axHwpCtrl.Run("TableResizeCellLeft");
                            }
                        }
                    }
                    if ((axHwpCtrl.MoveToField("##2_ct")))
                    {
                        {
                            axHwpCtrl.Run("TableCellBlockExtendAbs");
                            for (int j = 0; j < r + 1; j++)
                            {
                                axHwpCtrl.Run("TableLowerCell");
                            }

                            // Here the first 5 steps run before any widening, so they act on the
                            // ##2_ct column alone. The next three batches follow widening to two,
                            // three and four columns, with the last batch at 18 steps.
                            for (int j = 0; j < 5; j++)
                            {
                                axHwpCtrl.Run("TableResizeCellLeft");
                            }

                            axHwpCtrl.Run("TableRightCell");
                            for (int j = 0; j < 5; j++)
                            {
                                axHwpCtrl.Run("TableResizeCellLeft");
                            }

                            axHwpCtrl.Run("TableRightCell");
                            for (int j = 0; j < 5; j++)
                            {
                                axHwpCtrl.Run("TableResizeCellLeft");
                            }

                            axHwpCtrl.Run("TableRightCell");
                            for (int j = 0; j < 18; j++)
                            {
                                axHwpCtrl.Run("TableResizeCellLeft");
                            }
                        }
                    }

                    // ##2_ht is not merged in this layout. It is resized as a column of r + 1
                    // cells: 5 steps alone, then 10 steps once the next column is added.
                    if ((axHwpCtrl.MoveToField("##2_ht")))
                    {
                        {
                            axHwpCtrl.Run("TableCellBlockExtendAbs");
                            for (int j = 0; j < r + 1; j++)
                            {
                                axHwpCtrl.Run("TableLowerCell");
                            }

                            for (int j = 0; j < 5; j++)
                            {
                                axHwpCtrl.Run("TableResizeCellLeft");
                            }

                            axHwpCtrl.Run("TableRightCell");
                            for (int j = 0; j < 10; j++)
                            {
                                axHwpCtrl.Run("TableResizeCellLeft");
                            }
                        }
                    }

                    // The block covers ##2_h and the r cells below it, widened by one column.
                    // TableDistributeCellWidth then gives those two columns equal widths instead
                    // of using a step count.
                    if ((axHwpCtrl.MoveToField("##2_h")))
                    {
                        {
                            axHwpCtrl.Run("TableCellBlockExtendAbs");
                            for (int j = 0; j < r; j++)
                            {
                                axHwpCtrl.Run("TableLowerCell");
                            }

                            axHwpCtrl.Run("TableRightCell");
                            axHwpCtrl.Run("TableDistributeCellWidth");
                        }
                    }
                    // ##2_tt gets the same 7 steps as in layout 1 for grades 1 and 2.
                    if ((axHwpCtrl.MoveToField("##2_tt")))
                    {
                        {
                            axHwpCtrl.Run("TableCellBlockExtendAbs");
                            for (int j = 0; j < r; j++)
                            {
                                axHwpCtrl.Run("TableLowerCell");
                            }

                            for (int j = 0; j < 7; j++)
                            {
                                axHwpCtrl.Run("TableResizeCellLeft");
                            }
                        }
                    }
                }
            }


            // Grades 5 and 6 get ##2_c1 split in two, and the new right-hand cell is named and
            // labelled so that it can be filled by field name later.
            if (((syear == "5") || (syear == "6")))
            {
                // seperate_col receives the current selection, which is ##2_c1 plus r cells below
                // it, together with the count 2.
                if ((axHwpCtrl.MoveToField("##2_c1")))
                {
                    {
                        axHwpCtrl.Run("TableCellBlockExtendAbs");
                        for (int j = 0; j < r; j++)
                        {
                            axHwpCtrl.Run("TableLowerCell");
                        }

                        seperate_col(2, axHwpCtrl);
                        // The caret goes back to ##2_c1 and then one cell right, which lands on
                        // the cell now beside it. SetCurFieldName names that cell before
                        // PutFieldText, so the text is written to the newly named field.
                        axHwpCtrl.MoveToField("##2_c1");
                        axHwpCtrl.Run("TableRightCell");
                        string FieldText;
                        FieldText = "##2_c2";
                        axHwpCtrl.SetCurFieldName(FieldText);
                        axHwpCtrl.PutFieldText(FieldText, ("봉\r사"));
                    }
                }
            }
            // This runs for every layout and grade whenever ##2_c0 exists. Because the ##2_c1
            // split above happens first, the extra cell is already there when k is chosen.
            if ((axHwpCtrl.MoveToField("##2_c0")))
            {
                {
                    axHwpCtrl.Run("TableCellBlockExtendAbs");
                    for (int j = 0; j < r; j++)
                    {
                        axHwpCtrl.Run("TableLowerCell");
                    }

                    // Spans the creative-activity columns before the widths are evened out. The
                    // count is one larger for grades 5 and 6 because of the column added above.
                    int k;
                    k = 3;
                    if (((syear == "5") || (syear == "6")))
                    {
                        k = 4;
                    }

                    // Worked example: for grade 5, k is 4, so the block spans ##2_c0 plus four
                    // cells to its right, five columns in all, before the widths are evened. For
                    // grade 2 it spans four columns.
                    for (int j = 0; j < k; j++)
                    {
                        axHwpCtrl.Run("TableRightCell");
                    }

                    axHwpCtrl.Run("TableDistributeCellWidth");
                }
            }
            // Adding j to this prefix gives the field names $$0_0_0, $$0_0_1 and $$0_0_2 that the
            // first-term loop visits.
            string field = "$$0_0_";
            // In a first-term document the three rows named $$0_0_0 to $$0_0_2 are deleted.
            // Otherwise the term cells are merged across so that one value covers the year.
            if ((hakgi == "1"))
            {
                {
                    // Rows are deleted in the order 0, 1, 2. Each deletion looks its target up
                    // again by field name, so the shifting row positions after each delete do not
                    // matter.
                    for (int j = 0; j < 3; j++)
                    {
                        axHwpCtrl.MoveToField((field + j));
                        axHwpCtrl.Run("TableDeleteRow");
                    }
                    // The first-term layout drops three rows, so every later block that extends a
                    // selection downward by r rows covers only the three rows that remain. This
                    // reset has to stay ahead of the subject column block.
                    r = 3;
                }
            }
            else
            {
                // In the second-term layout, the cell at $$1_1_3 is merged with the next two
                // cells, three cells in all. For the ssi2 template the merge covers seven cells.
                if ((axHwpCtrl.MoveToField("$$1_1_3")))
                {
                    {
                        axHwpCtrl.Run("TableCellBlockExtendAbs");
                        axHwpCtrl.Run("TableRightCell");
                        axHwpCtrl.Run("TableRightCell");
                        // The ssi2 template has four more columns to the right, so the merge
                        // selection is extended past them.
                        if ((System.IO.Path.GetFileName(ffname) == ("ssi2")))
                        {
                            // This is reached only when the last path part of ffname is exactly
                            // ssi2. GetFileName keeps any extension, so a path ending in ssi2.hwp
                            // does not match.
                            axHwpCtrl.Run("TableRightCell");
                            axHwpCtrl.Run("TableRightCell");

                            axHwpCtrl.Run("TableRightCell");
                            axHwpCtrl.Run("TableRightCell");
                        }

                        axHwpCtrl.Run("TableMergeCell");

                    }
                }

                // Worked example: grade 3 gives k = 3, so the merge covers $$1_0_c and three cells
                // to its right, four in all. Grade 6 gives five cells.
                if ((axHwpCtrl.MoveToField("$$1_0_c")))
                {
                    {
                        axHwpCtrl.Run("TableCellBlockExtendAbs");
                        // Grades 5 and 6 have the extra ##2_c2 column made below, so the merge
                        // spans one more cell.
                        int k = 3;
                        if (((syear == "5") || (syear == "6")))
                        {
                            k = 4;
                        }
                        for (int j = 0; j < k; j++)
                        {
                            axHwpCtrl.Run("TableRightCell");
                        }

                        axHwpCtrl.Run("TableMergeCell");

                    }
                }

                // $$1_1_c uses the same k as $$1_0_c, so both term rows merge the same number of
                // cells and stay lined up.
                if ((axHwpCtrl.MoveToField("$$1_1_c")))
                {
                    {
                        axHwpCtrl.Run("TableCellBlockExtendAbs");
                        int k = 3;
                        if (((syear == "5") || (syear == "6")))
                        {
                            k = 4;
                        }

                        for (int j = 0; j < k; j++)
                        {
                            axHwpCtrl.Run("TableRightCell");
                        }

                        axHwpCtrl.Run("TableMergeCell");

                    }
                }
            }
            // The "창체" entry is cut from the grade's subject list so that only subject columns are
            // built from it. Every remaining entry needs at least two characters, because the
            // heading below writes its first and second character on separate lines. An empty ini
            // value still yields one empty entry and fails there.
            string the_line = (inicls.IniControl.getIni(".\\orid.ini", "subjlong", (syear)).Replace(",창체", ""));
            // Replace removes every occurrence of a comma followed by 창체, so an entry 창체 that
            // starts the list is kept. Worked example: 국어,수학,창체 becomes 국어,수학 and splits into two
            // entries.
            string[] subjarr = the_line.Split((','));
            // One fewer than the subject count, because ##2_s1 is split into that many extra
            // columns. For example, 8 subjects give max 7, and the row ends up with 8 subject
            // cells.
            int max = (subjarr.Length - 1);
            // The subject heading row is built from two fields. ##2_s1 is the cell that is split
            // into extra columns, and ##2_s0 is where the headings start being written.
            string rowname = "##2_s0";
            string rowname2 = "##2_s1";
            {
                // The return value of MoveToField is not checked. The selection covers ##2_s1 and
                // r cells below it, so after a first-term deletion r is 3 and the split covers
                // only the remaining rows.
                axHwpCtrl.MoveToField(rowname2);
                axHwpCtrl.Run("TableCellBlockExtendAbs");
                for (int j = 0; j < r; j++)
                {
                    axHwpCtrl.Run("TableLowerCell");
                }

                // Worked example: with 8 subjects, max is 7 and seperate_col(7) runs on the
                // selected column.
                seperate_col(max, axHwpCtrl);
            }
            {
                axHwpCtrl.MoveToField(rowname);
                axHwpCtrl.Run("TableCellBlockExtendAbs");
                // The selection is widened by one cell per subject and then down r rows, so
                // TableDistributeCellWidth gives every subject column the same width.
                for (int j = 0; j < subjarr.Length; j++)
                {
                    // The block starts at ##2_s0 and takes subjarr.Length further cells to its
                    // right. Because that count follows the ini list, the even spacing adapts to
                    // how many subjects the grade has.
                    axHwpCtrl.Run("TableRightCell");
                }

                for (int j = 0; j < r; j++)
                {
                    axHwpCtrl.Run("TableLowerCell");
                }

                axHwpCtrl.Run("TableDistributeCellWidth");
                // The headings are written left to right from ##2_s0. Each cell is given the field
                // name ##2_s + index so that later code can fill it by name.
                axHwpCtrl.MoveToField(rowname);
                // After each heading, TableRightCell moves the caret to the next cell so that the
                // next subject lands beside it. At j = 0 the cell is renamed ##2_s0, which is the
                // name it already had.
                for (int j = 0; j < subjarr.Length; j++)
                {
                    string FieldText;
                    FieldText = ("##2_s" + j);
                    axHwpCtrl.SetCurFieldName(FieldText);
                    // Worked example: the entry 수학 is written as 수, a line break and 학. Only the
                    // first two characters are used, so any longer name is cut to two characters.
                    axHwpCtrl.PutFieldText(FieldText, ((subjarr[j][0] + "\r\n" + subjarr[j][1])));
                    axHwpCtrl.Run("TableRightCell");
                }
            }
            // The second-term layout splits the $$0_0_0 row with a separator line.
            if ((hakgi == "2"))
            {
                // TableCellBlockRow selects the whole row holding $$0_0_0. seperate_cellline then
                // works on that selection with the value 2.
                axHwpCtrl.MoveToField("$$0_0_0");
                axHwpCtrl.Run("TableCellBlockRow");
                seperate_cellline(axHwpCtrl, 2);
            }
            // An empty ffname means the caller owns the document, so nothing is saved here.
            if ((ffname != ""))
            {
                axHwpCtrl.Save();
            }
        }
        /// <summary>
        /// Builds one hour table per class and per term from each packaged class database, then
        /// merges all the outputs into savefilename. syear "0" asks for every grade. hakgi "0"
        /// produces both terms, "1" or "2" produces only that term. jj "2" selects the p_subj_sisu2
        /// layout. The method returns false when the download or the merge folder fails.
        /// </summary>
        private bool p_subj_sisu_selectban(string syear, string hakgi, string jj, string savefilename)
        {
            // The two calls differ only in their boolean arguments, which depend on whether every
            // grade or one grade is wanted. The returned entries are file names that are later
            // looked up under allban.
            System.Collections.Generic.List<string> path = null;
            if ((syear == "0"))
            {
                path = downweb_allbandb(syear, false, true, true);
            }
            else
            {
                path = downweb_allbandb(syear, true, false, true);
            }

            if ((path == null))
            {
                return false;
            }

            // Every per-class output is written into this folder. The same folder name is handed
            // to hapchigi_hfile at the end for merging.
            string hapbinDir = make_hap_dir();
            if ((hapbinDir == ""))
            {
                return false;
            }

            // bin2 is relative to the current working directory. The per-class unpack folders are
            // created under it.
            if ((System.IO.Directory.Exists("bin2") == false))
            {
                System.IO.Directory.CreateDirectory("bin2");
            }

            // One Graphics object is created from the panel and reused for every progress message.
            // It is disposed only in the final block, and only if the panel is still visible at
            // that point.
            System.Drawing.Graphics g = null;
            panel_progress2.Visible = true;
            // The maximum is the full list length, but the bar advances only for files found on
            // disk. The final assignment fills the bar in any case.
            progressBar2.Maximum = path.Count;
            progressBar2.Value = 0;
            g = panel_progress2.CreateGraphics();
            System.Windows.Forms.Cursor.Current = (System.Windows.Forms.Cursors.WaitCursor);
            // cntten numbers both the bin2 unpack folders and the output file suffixes. cntten2
            // counts every listed entry, including missing or skipped ones, so the message shows
            // the position within the whole list.
            int cntten = 0;
            int cntten2 = 0;
            string keyss = "ZIP_PASSWORD_PLACEHOLDER";
            kju_zip_class.kju_zip ed = new kju_zip_class.kju_zip();
            // Files named like grade_class_... are handled. Grade "0" entries are skipped and are
            // not counted toward progress.
            foreach (string il in path)
            {
                cntten2++;
                string ilstr = ("allban/" + il);
                if ((System.IO.File.Exists(ilstr) == true))
                {
                    // Worked example: a package named 3_02_... splits into 3, 02 and the rest.
                    // TrimStart('0') turns 02 into 2, so the message begins 3학년 2반.
                    string[] nametmp = il.Split('_');
                    if (panel_progress2.Visible)
                    {
                        try
                        {
                            // Progress is drawn straight onto the panel. Drawing errors are
                            // ignored so that they never stop document generation.
                            progressBar2.Value += 1;
                            string pm = nametmp[0] + "학년 " + nametmp[1].TrimStart('0') + "반 출력 중  [ " + cntten2 + " / " + path.Count + " ] .....";
                            panel_progress2.Refresh();
                            g.DrawString(pm, Font, System.Drawing.Brushes.Black, 5, 8);
                        }
                        catch (Exception ex)
                        {

                        }
                    }

                    if ((nametmp[0] != "0"))
                    {
                        // bann is passed to the generators as the class number. It is built by
                        // conv_isnum_string rather than by the TrimStart used only for the
                        // message.
                        string bann = conv_isnum_string(nametmp[1]);
                        if ((nametmp.Length >= 2))
                        {
                            // Each class is unpacked into its own numbered folder under bin2, so
                            // one class's databases are never read as another's.
                            string BinFolder = ("bin2/" + cntten);
                            // A failed CreateDirectory is ignored here. Whether the class runs
                            // then depends entirely on unzip_files succeeding in that folder.
                            try
                            {
                                System.IO.Directory.CreateDirectory(BinFolder);
                            }
                            catch
                            {

                            }

                            // When unzip_files returns false, no databases are opened, no output
                            // is made and cntten does not advance. The next package therefore
                            // reuses the same bin2 folder number.
                            if (ed.unzip_files(ilstr, BinFolder, keyss))
                            {
                                // Both Access databases are opened from the class's unpack folder
                                // through the Jet OLE DB 4.0 provider. One pair of connections
                                // serves both term calls below.
                                System.Data.OleDb.OleDbConnection yk = new System.Data.OleDb.OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + BinFolder + "\\year_table.mdb");
                                yk.Open();

                                System.Data.OleDb.OleDbConnection SkClCon = new System.Data.OleDb.OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + BinFolder + "\\sm_md.mdb");
                                SkClCon.Open();

                                // Worked example of the numbering: the first class unpacks into
                                // bin2/0 and writes il followed by 0 for term 1 and il followed by
                                // 1 for term 2. The next class then uses bin2/2.
                                if ((hakgi == "0")
                                            || (hakgi == "1"))
                                {
                                    // Only jj equal to "2" selects p_subj_sisu2. Every other
                                    // value, including "0" and "1", uses p_subj_sisu with the same
                                    // arguments.
                                    if (jj == "2")
                                    {
                                        // The output name adds the counter to the package name,
                                        // which keeps each class's first-term and second-term
                                        // files apart.
                                        p_subj_sisu2(nametmp[0], "1", hapbinDir + "\\" + il + cntten, bann, SkClCon, yk);

                                    }
                                    else
                                    {
                                        p_subj_sisu(nametmp[0], "1", hapbinDir + "\\" + il + cntten, bann, SkClCon, yk);

                                    }

                                }
                                // The counter moves on after each term slot whether or not that
                                // term ran, so every class takes two numbers. This keeps the
                                // output names unique in both modes.
                                cntten++;
                                if ((hakgi == "0")
                                            || (hakgi == "2"))
                                {
                                    if (jj == "2")
                                    {
                                        p_subj_sisu2(nametmp[0], "2", hapbinDir + "\\" + il + cntten, bann, SkClCon, yk);

                                    }
                                    else
                                    {
                                        p_subj_sisu(nametmp[0], "2", hapbinDir + "\\" + il + cntten, bann, SkClCon, yk);

                                    }

                                }
                                cntten++;

                                // The connections are closed only after both terms are done,
                                // because both calls share them.
                                yk.Close();

                                SkClCon.Close();

                            }


                        }
                        // The progress event is sent once for each found package whose grade is
                        // not "0", whether or not it unpacked and produced output.
                        send_event_progress((1));
                    }
                }
            }
            if (panel_progress2.Visible)
            {
                try
                {
                    // Setting the value to the maximum fills the bar even when some entries were
                    // missing, before the panel is hidden.
                    progressBar2.Value = (progressBar2.Maximum);
                    panel_progress2.Visible = false;
                    g.Dispose();
                }
                catch (Exception ex)
                {

                }
            }

            // Sets the base name the merge step uses for the combined document, so it has to be
            // set before hapchigi_hfile is called.
            this.savefilenameonly_more = "학급별_교과및창체시수책정표";
            // The method returns true once the merge call returns, however many classes actually
            // produced output.
            hapchigi_hfile(hapbinDir, savefilename, "", true, false, true);
            return true;
        }
        /// <summary>
        /// Builds the annual teaching plan for every subject of each selected class's grade, then
        /// merges the results. Nothing happens unless the confirmation dialog returns OK.
        /// </summary>
        public bool p_sj_selectban(string syear, string hakgi, string savefilename)
        {
            // The confirmation dialog is shown modally. Any result other than OK returns false
            // before anything is downloaded or created.
            if(((new dravalio.schoolmaster.hmake_hamsu.pop_insertok_sj()).ShowDialog() != DialogResult.OK)){
                return false;

            }

            System.Collections.Generic.List<string> path = null;
            if ((syear == "0"))
            {
                path = downweb_allbandb(syear, false, true, true);
            }
            else
            {
                path = downweb_allbandb(syear, true, false, true);
            }
            if ((path == null))
            {
                return false;
            }

            string hapbinDir = make_hap_dir();
            if ((hapbinDir == ""))
            {
                return false;
            }
            if ((System.IO.Directory.Exists("bin2") == false))
            {
                System.IO.Directory.CreateDirectory("bin2");
            }

            System.Drawing.Graphics g = null;
            panel_progress2.Visible = true;
            progressBar2.Maximum = path.Count;
            progressBar2.Value = 0;
            g = panel_progress2.CreateGraphics();
            // The term list is fixed once before the loop and applied to every class. Term 1
            // always comes before term 2.
            System.Collections.Generic.List<string> hakgiInList = new System.Collections.Generic.List<string>();
            // "0" and any unrecognised value both produce both terms.
            if ((hakgi == "0"))
            {
                hakgiInList.Add("1");
                hakgiInList.Add("2");

            }
            else
                if ((hakgi == "1"))
            {
                hakgiInList.Add("1");

            }
            else
                if ((hakgi == "2"))
            {
                hakgiInList.Add("2");

            }
            else
            {
                hakgiInList.Add("1");
                hakgiInList.Add("2");

            }

            // Subject lists for grades 1 to 6, read from orid.ini and indexed by grade minus one.
            // Unlike the hour table, "창체" is kept here, so it also gets a plan.
            System.Collections.Generic.List<string> g1 = new System.Collections.Generic.List<string>(12);
            System.Collections.Generic.List<string> g2 = new System.Collections.Generic.List<string>(12);
            System.Collections.Generic.List<string> g3 = new System.Collections.Generic.List<string>(12);
            System.Collections.Generic.List<string> g4 = new System.Collections.Generic.List<string>(12);
            System.Collections.Generic.List<string> g5 = new System.Collections.Generic.List<string>(12);
            System.Collections.Generic.List<string> g6 = new System.Collections.Generic.List<string>(12);
            // The lists are indexed by grade minus one, and each is filled from the orid.ini
            // subjlong key "1" to "6". The capacity of 12 is only a starting size, so longer lists
            // still grow.
            System.Collections.Generic.List<string>[] source = { g1, g2, g3, g4, g5, g6 };
            for (int j = 0; j < 6; j++)
            {
                int k;
                k = (j + 1);
                string the_line = (inicls.IniControl.getIni(".\\orid.ini", "subjlong", ("" + k)));
                // Every comma-separated entry is kept as it is, including empty ones produced by
                // doubled or trailing commas.
                foreach (string il in the_line.Split(','))
                {
                    source[j].Add(il);

                }
            }

            System.Windows.Forms.Cursor.Current = (System.Windows.Forms.Cursors.WaitCursor);
            int cntten = 0;
            int cntten2 = 0;
            string keyss = "ZIP_PASSWORD_PLACEHOLDER";
            kju_zip_class.kju_zip ed = new kju_zip_class.kju_zip();
            foreach (string il in path)
            {
                cntten2++;
                string ilstr = ("allban/" + il);
                if ((System.IO.File.Exists(ilstr) == true))
                {
                    string[] nametmp = il.Split('_');

                    if ((nametmp[0] != "0"))
                    {
                        string bann = conv_isnum_string(nametmp[1]);
                        if ((nametmp.Length >= 2))
                        {
                            string BinFolder = ("bin2/" + cntten);
                            try
                            {
                                System.IO.Directory.CreateDirectory(BinFolder);
                            }
                            catch
                            {

                            }

                            if (ed.unzip_files(ilstr, BinFolder, keyss))
                            {
                                // Here the bar advances and the message is drawn only after
                                // unzip_files succeeds, and the message shows bann rather than the
                                // trimmed class number.
                                if (panel_progress2.Visible)
                                {
                                    try
                                    {
                                        progressBar2.Value += 1;
                                        string pm = nametmp[0] + "학년 " + bann + "반 출력 중  [ " + cntten2 + " / " + path.Count + " ] .....";
                                        panel_progress2.Refresh();
                                        g.DrawString(pm, Font, System.Drawing.Brushes.Black, 5, 8);
                                    }
                                    catch
                                    {

                                    }
                                }

                                // p_sjjindo reads its databases from sj_dbpath, so this must point
                                // at the class's unpacked folder before the call.
                                sj_dbpath = BinFolder;
                                // Only grades 1 to 6 have a subject list. Any other grade number
                                // falls outside the source array.
                                int sgrade = (int.Parse(nametmp[0]) - 1);
                                // Worked example: grade 3, both terms and the subjects 국어,수학 give
                                // four entries in this order: 국어 term 1, 국어 term 2, 수학 term 1, 수학
                                // term 2. The first is 3レ1レ국어レ.
                                System.Collections.Generic.List<string> gara = new System.Collections.Generic.List<string>(12);
                                for (int j = 0; j < source[sgrade].Count; j++)
                                {
                                    foreach (string il2 in hakgiInList)
                                    {
                                        // Entries are ordered by subject first and then by term.
                                        // Each entry is grade, term and subject, each followed by
                                        // the レ separator.
                                        gara.Add(nametmp[0] + "レ" + il2 + "レ" + source[sgrade][j] + "レ");
                                    }
                                }
                                // One call handles the whole list for a class and writes to il
                                // followed by cntten. cntten then advances once, so each class
                                // here takes one number, not two.
                                p_sjjindo(gara, hapbinDir + "\\" + il + cntten);

                                cntten++;

                            }


                        }
                        send_event_progress((1));
                    }
                }
            }
            if (panel_progress2.Visible)
            {
                try
                {
                    progressBar2.Value = (progressBar2.Maximum);
                    panel_progress2.Visible = false;
                    g.Dispose();
                }
                catch
                {

                }
            }

            // The combined document's base name is set just before the merge, the same way as in
            // the hour-table run.
            this.savefilenameonly_more = "학급별_교과및창체연간지도계획";
            hapchigi_hfile(hapbinDir, savefilename, "", true, false, true);
            return true;
        }
        /// <summary>
        /// Builds the safety plan (jj "2") or the cross-curricular plan (any other jj) for each
        /// class, then merges them into one document.
        /// </summary>
        public bool p_jujaea_an_bum_selectban(string syear, string jj, string savefilename)
        {
            // The list is fetched before the anjuns and jujaea files are backed up. A failed
            // download returns false without touching those files.
            System.Collections.Generic.List<string> path = null;
            if ((syear == "0"))
            {
                path = downweb_allbandb(syear, false, true, true);
            }
            else
            {
                path = downweb_allbandb(syear, true, false, true);
            }
            if ((path == null))
            {
                return false;
            }
            // The working anjuns and jujaea files are copied into binn before the per-class runs,
            // then copied back afterwards. Whatever the class runs leave in them is overwritten,
            // so the files end the run as they started.
            string il = "anjuns";
            // Each file is copied only if it exists, and the copy overwrites any earlier backup in
            // binn.
            if ((System.IO.File.Exists(il) == true))
            {
                System.IO.File.Copy(il, "binn/anjuns", true);
            }
            il = "jujaea";
            if ((System.IO.File.Exists(il) == true))
            {
                System.IO.File.Copy(il, "binn/jujaea", true);
            }

            string hapbinDir = make_hap_dir();
            if ((hapbinDir == ""))
            {
                return false;
            }

            if ((System.IO.Directory.Exists("bin2") == false))
            {
                System.IO.Directory.CreateDirectory("bin2");
            }

            System.Drawing.Graphics g = null;
            panel_progress2.Visible = true;
            progressBar2.Maximum = path.Count;
            progressBar2.Value = 0;
            g = panel_progress2.CreateGraphics();
            System.Windows.Forms.Cursor.Current = (System.Windows.Forms.Cursors.WaitCursor);
            int cntten = 0;
            int cntten2 = 0;
            string keyss = "ZIP_PASSWORD_PLACEHOLDER";
            kju_zip_class.kju_zip ed = new kju_zip_class.kju_zip();
            // The loop variable is named il2 because il already holds the backup file names above.
            foreach (string il2 in path)
            {
                cntten2++;
                string ilstr = ("allban/" + il2);
                if ((System.IO.File.Exists(ilstr) == true))
                {
                    string[] nametmp = il2.Split('_');

                    if ((nametmp[0] != "0"))
                    {
                        string bann = conv_isnum_string(nametmp[1]);
                        if ((nametmp.Length >= 2))
                        {
                            string BinFolder = ("bin2/" + cntten);
                            try
                            {
                                System.IO.Directory.CreateDirectory(BinFolder);
                            }
                            catch
                            {

                            }

                            if (ed.unzip_files(ilstr, BinFolder, keyss))
                            {
                                if (panel_progress2.Visible)
                                {
                                    try
                                    {
                                        progressBar2.Value += 1;
                                        string pm = nametmp[0] + "학년 " + bann + "반 출력 중  [ " + cntten2 + " / " + path.Count + " ] .....";
                                        panel_progress2.Refresh();
                                        g.DrawString(pm, Font, System.Drawing.Brushes.Black, 5, 8);
                                    }
                                    catch
                                    {

                                    }
                                }

                                // p_jujaea_youngyuk reads from sj_dbpath, so it is pointed at this
                                // class's unpacked folder first.
                                sj_dbpath = BinFolder;

                                // Only the grade, an empty second argument and jj are passed,
                                // together with the output name. The class's data reaches
                                // p_jujaea_youngyuk only through sj_dbpath.
                                p_jujaea_youngyuk(nametmp[0], "", jj, hapbinDir + "\\" + il2 + cntten);
                                // Like the plan run, each successfully unpacked class takes one
                                // counter value for both its folder and its output suffix.
                                cntten++;

                            }


                        }
                        send_event_progress((1));
                    }
                }
            }
            if (panel_progress2.Visible)
            {
                try
                {
                    progressBar2.Value = (progressBar2.Maximum);
                    panel_progress2.Visible = false;
                    g.Dispose();
                }
                catch
                {

                }
            }
            // Puts back the copies saved before the loop.
            il = "binn/anjuns";
            // Each restore runs only if that backup exists. A file that was absent before the run
            // keeps whatever the class runs left in it.
            if ((System.IO.File.Exists(il) == true))
            {
                System.IO.File.Copy(il, "anjuns", true);
            }
            il = "binn/jujaea";
            if ((System.IO.File.Exists(il) == true))
            {
                System.IO.File.Copy(il, "jujaea", true);
            }
            // jj "2" names the merged result as the safety plan, and every other value names it as
            // the cross-curricular plan, matching the choice made inside the class runs.
            if ((jj == "2"))
            {
                this.savefilenameonly_more = "7대안전 지도계획";
            }
            else
            {
                this.savefilenameonly_more = "범교과 지도계획";
            }
            hapchigi_hfile(hapbinDir, savefilename, "", true, false, true);
            return true;
        }
        /// <summary>
        /// Single-document version that reads year_table.mdb and sm_md.mdb from the working
        /// directory, with no class number passed.
        /// </summary>
        public void p_subj_sisu2(string syear, string hakgi, string savefilename)
        {
            // These relative data sources resolve against the current working directory, not a
            // bin2 folder. An empty class number is passed on to the six-argument overload.
            System.Data.OleDb.OleDbConnection yk = new System.Data.OleDb.OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=year_table.mdb");
            yk.Open();

            System.Data.OleDb.OleDbConnection SkClCon = new System.Data.OleDb.OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=sm_md.mdb");
            SkClCon.Open();

            // The sm_md connection is passed before the year_table connection, in the same order
            // the batch method uses. Both are closed only after the call returns.
            p_subj_sisu2(syear, hakgi, savefilename, "", SkClCon, yk);

            yk.Close();
            SkClCon.Close();

        }

    }
}
