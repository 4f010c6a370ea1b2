/*
 * Builds a curriculum-hours sheet in the embedded document control for one grade or for all
 * grades. It first looks up a stored document id and file name; if none is found, it builds a
 * template name from joung and syear. Per-grade hour counts then decide the template suffixes and
 * set the entries of hakja_gsisu_hakyun_punp. It opens a test file, an edit file or a copied
 * template, in that order of preference, and sets fonts. The data itself is filled in by p_gsisup,
 * and the id is then stamped on the first field before the document is optionally saved.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Data.OleDb;
using dravalio.schoolmaster.kjuclass;
using dravalio.web_hamsu;
using dravalio.kju_zip_class;
using dravalio.schoolmaster.inicls;
using dravalio.schoolmaster.hmake_hamsu;
using dravalio.schoolmaster.g_siilsu_get;
using dravalio.schoolmaster.smhamsu;
using dravalio.schoolmaster.db_out_in;
using dravalio.schoolmaster.ss_mhangsa;
using dravalio.schoolmaster.setting_ban;

namespace dravalio.schoolmaster.simple_hy
{
    public sealed partial class Form1 : Form
    {
        public void p_sp(string syear, string joung, string savefilename, OleDbConnection Conng)
        {
            Cursor.Current = Cursors.WaitCursor;
            String yid, dbfile, filename;
            Graphics g = null;
            // Drawing on the progress panel happens only when no existing file is being edited, so
            // g stays null otherwise and is disposed only when it was created.
            if (edit_filename == "") g = this.panel_progress.CreateGraphics();
            get_yid_dbfile_name_by_pjj(syear, "", false, g, out yid, out dbfile, out filename);

            // An empty yid means no stored file matched, so the template name is built here,
            // e.g. joung "8" with syear "3" gives "sp8c3", and all grades gives "sp8ac".
            if (yid == "")
            {
                yid = "$ggg";
                if (syear == "0") dbfile = "sp" + joung + "ac";
                else dbfile = "sp" + joung + "c" + syear;
                filename = savefilenameonly = "교육과정 시수편제표";
                if (edit_filename == "")
                {
                    this.progressBar1.Value = 0;
                    this.panel_progress.Visible = true;
                    filename = "《 " + filename + " 》양식을 작성하고 있습니다.";
                    g.DrawString(filename, this.Font, Brushes.Black, 5, 8);
                }
            }


            // The y suffix applies to a stored file name as well as to a built one, e.g. "sp8ac"
            // becomes "sp8acy" when the ini value is "1".
            if (syear == "0" && edit_filename == "" && IniControl.getIni(".\\printhml.ini", "printform", "nohakgisisu") == "1")
                dbfile += "y";

            bool on_hak = false, on_hak2 = false;


            //시수는 학군이 있거나 학교에서 시수를 개설한 경우에만 출력해야 한다.
            List<int>[][] hakgun_sisu_cnt_b = (new dravalio.schoolmaster.g_siilsu_get.Form1(1)).get_school_sisu_hakja_hakgi_hakyungun_allhakyun(syear);
            if (syear == "0")
            {
                for (int i = 0; i < 6; i++)
                {
                    #region 전과목 교과별
                    if (hakgun_sisu_cnt_b[i][4][0] > 0) on_hak = true;
                    if (hakgun_sisu_cnt_b[i][4][1] > 0) on_hak2 = true;
                    #endregion 전과목 교과별

                    #region 창의적 체험활동
                    if (joung == "8")
                    {
                        // Grade indices 0, 2 and 4 check categories 0 and 1, while the others
                        // check 2 and 3. A flag is only ever set to 1 here and never cleared, so
                        // earlier values stay.
                        switch (i)
                        {
                            case 0:
                            case 2:
                            case 4:
                                if (hakgun_sisu_cnt_b[i][0][0] > 0 || hakgun_sisu_cnt_b[i][0][1] > 0 || hakgun_sisu_cnt_b[i][1][0] > 0 || hakgun_sisu_cnt_b[i][1][1] > 0)
                                    hakja_gsisu_hakyun_punp[i] = 1;
                                break;
                            default:
                                if (hakgun_sisu_cnt_b[i][2][0] > 0 || hakgun_sisu_cnt_b[i][2][1] > 0 || hakgun_sisu_cnt_b[i][3][0] > 0 || hakgun_sisu_cnt_b[i][3][1] > 0)
                                    hakja_gsisu_hakyun_punp[i] = 1;
                                break;
                        }
                    }
                    #endregion 창의적 체험활동


                }
            }
            else
            {
                #region 특정 학년
                // syear "3" gives tpi 2; a non-numeric syear throws in int.Parse.
                int tpi = int.Parse(syear) - 1;
                if (hakgun_sisu_cnt_b[tpi][4][0] > 0)
                    on_hak = true;

                if (hakgun_sisu_cnt_b[tpi][4][1] > 0)
                    on_hak2 = true;

                //창의적 체험활동
                if (joung == "8")
                {
                    switch (tpi)
                    {
                        case 0:
                        case 2:
                        case 4:
                            if (hakgun_sisu_cnt_b[tpi][0][0] > 0 || hakgun_sisu_cnt_b[tpi][0][1] > 0 || hakgun_sisu_cnt_b[tpi][1][0] > 0 || hakgun_sisu_cnt_b[tpi][1][1] > 0)
                                hakja_gsisu_hakyun_punp[tpi] = 1;
                            break;
                        default:
                            if (hakgun_sisu_cnt_b[tpi][2][0] > 0 || hakgun_sisu_cnt_b[tpi][2][1] > 0 || hakgun_sisu_cnt_b[tpi][3][0] > 0 || hakgun_sisu_cnt_b[tpi][3][1] > 0)
                                hakja_gsisu_hakyun_punp[tpi] = 1;
                            break;
                    }
                }



                #endregion 특정 학년
            }


            // Only when joung is not "8": both flags turn "sp4c2" into "sp4c2_h2", one flag gives
            // "_h1", and no flag leaves the name unchanged.
            if (joung != "8")
            {
                if (on_hak && on_hak2 == true) dbfile += "_h2"; //둘다
                else if (on_hak || on_hak2) dbfile += "_h1"; //하나만 
            }

            // The page-size flag is true only while the all-grades joung "4" document is being
            // opened, and it is cleared right after.
            if (syear == "0" && joung == "4") ee_no_user_pagesize = true;
            if (testfile != "")
            {
                axHwpCtrl1.RegisterModule("FilePathCheckDLL", modulename);
                axHwpCtrl1.Open(testfile);
            }
            else if (edit_filename != "")
            {
                axHwpCtrl1.RegisterModule("FilePathCheckDLL", modulename);
                axHwpCtrl1.Open(edit_filename);
            }
            else if (dbfile != "")
            {
                // An empty return means the copy could not be opened, so a warning is shown and
                // filling stops.
                if (open_hfilecopy(dbfile) == "")
                {
                    show_popup_message("데이터 파일을 여는 데 실패했습니다. 스쿨마스터를 종료하신 후에 다시 시도해 보세요.", kjuclass.Form1.image_selection.경고);
                    return;
                }
            }
            if (syear == "0" && joung == "4") ee_no_user_pagesize = false;
            set_printhml_font(true, false, true, false, this.axHwpCtrl1);

            dell_titelcell();
           
            // The flags and counts computed above are passed on, so the fill step works from the
            // same data that chose the template.
            p_gsisup(syear, joung, on_hak, on_hak2, hakgun_sisu_cnt_b, Conng);
           

            if (g != null) g.Dispose();
            // When field "0_0" exists, it is renamed to the id and bookmarked, so the saved
            // document carries its id.
            if (this.axHwpCtrl1.MoveToField("0_0"))
            {
                this.axHwpCtrl1.SetCurFieldName(yid);
                set_bookmark(yid, this.axHwpCtrl1);
            }
            
            // Saving happens only when a path is given; otherwise the document stays open in the
            // control.
            if (savefilename != "") axHwpCtrl1.SaveAs(savefilename);
            progressBar1.Value = progressBar1.Maximum;
            panel_progress.Visible = false;
        }

    }
}
