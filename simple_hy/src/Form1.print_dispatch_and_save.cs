/*
 * Routes the print request code held in pjj to one of many report-building methods, most of which
 * also get edit_savefilename, and Form1_Shown runs this routing when the form appears. The same
 * form sets up the HWP control's toolbar, saves the shown document as HWP or PDF through a shared
 * save-file dialog helper, and shows modal popup messages. The table-width methods save the
 * current document to a temporary .hml file, edit every CELL Width attribute through the
 * XmlDocument in xdo, write the XML back, and reopen it before an optional save and reopen under
 * savefile. When the form starts closing it calls save_regi.
 */
using System;
using System.IO;
using System.Data.OleDb;
using System.Drawing;
using System.Windows.Forms;

using dravalio.schoolmaster.kjuclass;
using System.Xml;
using dravalio.schoolmaster.db_out_in;
using dravalio.schoolmaster.setting_ban;
using dravalio.schoolmaster.ss_mhangsa;
using dravalio.schoolmaster.tukbulsil;


namespace dravalio.schoolmaster.simple_hy
{
    public sealed partial class Form1 : Form
    {
        /// <summary>
        /// Compares pjj against fixed codes from top to bottom and runs only the first branch that
        /// matches. An unmatched code does nothing. Branches that call int.Parse on pjj_arg_hakgi
        /// throw on a non-numeric value, and nothing in this method catches that.
        /// </summary>
        public void do_print()
        {
            // An empty code means no report was requested, so no method is called.
            if (pjj == "") return;


            if (pjj == "xhakc1")
            {
                p_haksa_c1(pjj_arg_year, edit_savefilename);
            }
            else if (pjj == "xh0")//월간졸업자
            {
                p_hs_jhaksa(Pjj_arg_year, edit_savefilename);
            }
            else if (pjj == "xs3")//수시체크출력
            {
                // A pjj_arg_hakgi of "0" sends the request to p_sisucheck_all_hak without parsing.
                // Any other value is parsed as an int, so "2" calls p_sisucheck with 2.
                if (pjj_arg_hakgi == "0")
                {
                    p_sisucheck_all_hak(pjj_arg_year, "3", edit_savefilename);
                }
                else
                {
                    p_sisucheck(pjj_arg_year, int.Parse(pjj_arg_hakgi), "3", edit_savefilename);
                }
            }
            else if (pjj == "xs3y")//수시체크출력
            {
                // Same split as xs3; only the kind argument changes, to "3y".
                if (pjj_arg_hakgi == "0")
                {
                    p_sisucheck_all_hak(pjj_arg_year, "3y", edit_savefilename);
                }
                else
                {
                    p_sisucheck(pjj_arg_year, int.Parse(pjj_arg_hakgi), "3y", edit_savefilename);
                }
            }
            else if (pjj == "xs2")//자율수시체크출력
            {
                // Passes "0" where other branches pass pjj_arg_year. pjj_arg_hakgi is parsed here
                // with no "0" check in front.
                p_sisucheck("0", int.Parse(pjj_arg_hakgi), "2", edit_savefilename);
            }
            else if (pjj == "xs1")//동아리수시체크출력
            {
                p_sisucheck("0", int.Parse(pjj_arg_hakgi), "1", edit_savefilename);
            }
            else if (pjj == "xs2y")//자율수시체크출력
            {
                // Unlike xs2 and xs1, this branch passes the real pjj_arg_year with kind "2y".
                p_sisucheck(pjj_arg_year, int.Parse(pjj_arg_hakgi), "2y", edit_savefilename);
            }
            else if (pjj == "vh1" || pjj == "vh1a")//항목1양식 출력
            {
                // Both codes share p_hangsa1, which receives only the year and the save file name.
                p_hangsa1(pjj_arg_year, edit_savefilename);
            }
            else if (pjj == "vh2")//항목2양식 출력
            {
                // Argument order differs from the neighbouring branches: the file name comes first
                // and the parsed int comes last.
                p_hangsa2_allyear(edit_savefilename, int.Parse(pjj_arg_hakgi));
            }
            else if (pjj == "vh3")//항목3양식 출력
            {
                p_hangsa3_allyear(edit_savefilename, pjj_arg_year, int.Parse(pjj_arg_hakgi));
            }
            else if (pjj == "vh4")//항목4양식 출력
            {
                p_hangsa4(pjj_arg_year, int.Parse(pjj_arg_hakgi), edit_savefilename);
            }
            else if (pjj == "xt1")//년간시간표
            {
                // If p_year_time returns false, the form closes and the method returns, so no
                // later step runs for this request.
                if (p_year_time(pjj_arg_year, pjj_arg_hakgi, edit_savefilename) == false)
                {
                    this.Close();
                    return;
                }
            }
            else if (pjj == "xbtimetall")//년간시간표
            {
                // Same close-and-return rule as xt1, applied to the result of
                // print_year_time_table.
                if (print_year_time_table(pjj_arg_year, pjj_arg_hakgi, edit_savefilename) == false)
                {
                    this.Close();
                    return;
                }
            }
            else if (pjj == "xbpt")//반편성표
            {
                // The four class-layout codes below take only the save file name and no year or
                // pjj_arg_hakgi.
                p_banp_tonggae(edit_savefilename);
            }
            else if (pjj == "xbpt2")//반편성표2
            {
                p_banp_tonggae2(edit_savefilename);
            }
            else if (pjj == "xbanp")//선택제 반배치
            {
                p_banp(edit_savefilename);
            }
            else if (pjj == "xbanp1")//전체통합 반배치
            {
                p_banp1(edit_savefilename);
            }
            else if (pjj == "vsj")//수업지도서
            {
                // pjj_arg1 is passed when it is non-empty or when istestmode is set. Otherwise the
                // call gets the list pjj_list_arg1 instead of the string.
                if (pjj_arg1 != "" || istestmode == true)
                {
                    p_sjjindo(pjj_arg1, edit_savefilename);
                }
                else
                {
                    p_sjjindo(pjj_list_arg1, edit_savefilename);
                }
            }
            else if (pjj == "vsj2")//수업지도서
            {
                // This variant receives year, pjj_arg_hakgi and pjj_arg1 together.
                p_sjjindo2_12hak(pjj_arg_year, pjj_arg_hakgi, pjj_arg1, edit_savefilename);
            }
            else if (pjj == "sjaog1" || pjj == "sjaog2" || pjj == "sjaog3")//수지도1 공통
            {
                // All three codes share one call, and the trailing digit of the code is not passed
                // on.
                p_sjjindo_allone_g(pjj_arg_year, pjj_arg_hakgi, edit_savefilename);
            }
            else if (pjj == "sjaos1" || pjj == "sjaos2" || pjj == "sjaos3")//수지도1 선택
            {
                p_sjjindo_allone_s(pjj_arg_year, pjj_arg_hakgi, edit_savefilename);
            }
            else if (pjj == "sjj1")//수지도1
            {
                // The sjj1 to sjj6 branches differ only in which method they call; each receives
                // year, pjj_arg_hakgi and the file name.
                p_sjjindo_allsubj_sjj1(pjj_arg_year, pjj_arg_hakgi, edit_savefilename);
            }
            else if (pjj == "sjaweek")//수업지도서
            {
                p_sjjindo_allsubj_allweek(pjj_arg_year, pjj_arg_hakgi, edit_savefilename);
            }
            else if (pjj == "vsjjun")//수업지도서
            {
                p_sjjun(pjj_arg_hakgi, pjj_list_arg1, edit_savefilename);
            }
            else if (pjj == "sjj2")//수지도2
            {
                p_sjjindo_allsubj_sjj2(pjj_arg_year, pjj_arg_hakgi, edit_savefilename);
            }
            else if (pjj == "sjj3")//수지도3
            {
                p_sjjindo_allsubj_sjj3(pjj_arg_year, pjj_arg_hakgi, edit_savefilename);
            }
            else if (pjj == "sjj4")//수지도4
            {
                p_sjjindo_allsubj_sjj4(pjj_arg_year, pjj_arg_hakgi, edit_savefilename);
            }
            else if (pjj == "sjj5")//수지도5
            {
                p_sjjindo_allsubj_sjj5(pjj_arg_year, pjj_arg_hakgi, edit_savefilename);
            }
            else if (pjj == "sjj6")//수지도6
            {
                p_sjjindo_allsubj_sjj6(pjj_arg_year, pjj_arg_hakgi, edit_savefilename);
            }
            else if (pjj == "vjujall")//수업지도서
            {
                // The vjuj family below shares the same three arguments. vjuj is the only one of
                // them that also passes pjj_arg2.
                p_jujaea_all(pjj_arg_year, pjj_arg_hakgi, edit_savefilename);
            }
            else if (pjj == "vjujdok")//수업지도서
            {
                p_jujaea_dokdo(pjj_arg_year, pjj_arg_hakgi, edit_savefilename);
            }
            else if (pjj == "vjujhanja")//수업지도서
            {
                p_jujaea_hanja(pjj_arg_year, pjj_arg_hakgi, edit_savefilename);
            }
            else if (pjj == "vjujbogun")//수업지도서
            {
                p_jujaea_bogun(pjj_arg_year, pjj_arg_hakgi, edit_savefilename);
            }
            else if (pjj == "vjujsex")//수업지도서
            {
                p_jujaea_sex(pjj_arg_year, pjj_arg_hakgi, edit_savefilename);
            }
            else if (pjj == "vjujeinfo")//수업지도서
            {
                p_jujaea_einfo(pjj_arg_year, pjj_arg_hakgi, edit_savefilename);
            }
            else if (pjj == "vjuj")//수업지도서
            {
                p_jujaea(pjj_arg_year, pjj_arg_hakgi, pjj_arg2, edit_savefilename);
            }
            else if (pjj == "ssi")//과목별 세부 특기사항
            {
                // A value of "0" picks the _12hak variant, which takes no pjj_arg_hakgi argument.
                // Any other value goes to the variant that takes it.
                if (Pjj_arg_hakgi == "0")
                {
                    p_subj_sisu_12hak(pjj_arg_year, edit_savefilename);
                }
                else
                {
                    p_subj_sisu(pjj_arg_year, pjj_arg_hakgi, edit_savefilename);
                }
            }
            else if (pjj == "ssi2")
            {
                // Same "0" split as ssi, routed to the sisu2 methods.
                if (Pjj_arg_hakgi == "0")
                {
                    p_subj_sisu2_12hak(pjj_arg_year, edit_savefilename);
                }
                else
                {
                    p_subj_sisu2(pjj_arg_year, pjj_arg_hakgi, edit_savefilename);
                }
            }
            else if (pjj == "ssiy")
            {
                // Same "0" split, routed to the yuil methods.
                if (Pjj_arg_hakgi == "0")
                {
                    p_yuil_sisu_12hak(pjj_arg_year, edit_savefilename);
                }
                else
                {
                    p_yuil_sisu(pjj_arg_year, pjj_arg_hakgi, edit_savefilename);
                }
            }
            else if (pjj == "ssiall")//과목별 세부 특기사항 지정출력
            {
                // ssiall and ssiall2 differ only in the third argument, "1" versus "2".
                p_subj_sisu_selectban(pjj_arg_year, pjj_arg_hakgi, "1", edit_savefilename);
            }
            else if (pjj == "ssiall2")//과목별 세부 특기사항 지정출력
            {
                p_subj_sisu_selectban(pjj_arg_year, pjj_arg_hakgi, "2", edit_savefilename);
            }
            else if (pjj == "ssjall")//과목별 세부 특기사항 지정출력
            {
                p_sj_selectban(pjj_arg_year, pjj_arg_hakgi, edit_savefilename);
            }
            else if (pjj == "ssjujaeaall")//과목별 세부 특기사항 지정출력
            {
                // This branch passes pjj_arg1 in place of pjj_arg_hakgi.
                p_jujaea_an_bum_selectban(pjj_arg_year, pjj_arg1, edit_savefilename);
            }
            else if (pjj == "ssin1" || pjj == "ssin3" || pjj == "ssin5")
            {
                // All three ssin codes take the same path, with the same "0" split as ssi.
                if (Pjj_arg_hakgi == "0")
                {
                    p_subj_sisu_nu_12hak(pjj_arg_year, edit_savefilename);
                }
                else
                {
                    p_subj_sisu_nu(pjj_arg_year, pjj_arg_hakgi, edit_savefilename);
                }
            }
            else if (pjj == "ytime")//년간시간배당표
            {
                p_year_table(pjj_arg_year, pjj_arg_hakgi, edit_savefilename);
            }
            else if (pjj == "ytimed")//년간시간배당표
            {
                p_dong_year_table(pjj_arg_year, pjj_arg_hakgi, edit_savefilename);
            }
            else if (pjj == "ytime_dt")//년간시간배당표
            {
                p_year_table_t(pjj_arg_year, pjj_arg_hakgi, edit_savefilename);
            }
            else if (pjj == "ytimeall")//년간시간배당표 지정출력
            {
                // The two selectban variants add pjj_arg1 to the year, pjj_arg_hakgi and file
                // name.
                p_year_table_selectban(pjj_arg_year, pjj_arg_hakgi, pjj_arg1, edit_savefilename);
            }
            else if (pjj == "ytimeall_t")//년간시간배당표 지정출력
            {
                p_year_table_selectban_t(pjj_arg_year, pjj_arg_hakgi, pjj_arg1, edit_savefilename);
            }
            else if (pjj == "xbtime")//년간시간배당표
            {
                p_btime(pjj_arg_year, pjj_arg_hakgi, edit_savefilename);
            }
            else if (pjj == "vdan")//년간시간배당표
            {
                p_dan(pjj_arg_year, edit_savefilename);
            }
            else if (pjj == "vdana")//년간시간배당표
            {
                // vdana calls the same method as vdan, but passes "0" in place of pjj_arg_year.
                p_dan("0", edit_savefilename);
            }
            else if (pjj == "ygsisu")//과목별 세부 특기사항
            {
                p_ygsisu(edit_savefilename);
            }
            else if (pjj == "milsu")
            {
                p_milsu(pjj_arg_year, edit_savefilename);
            }
            else if (pjj == "xhaks")
            {
                // Both xhaks and xhakg pass true as the third argument.
                p_haksa_s(pjj_arg_year, pjj_arg_hakgi, true, edit_savefilename);
            }
            else if (pjj == "xhakg")
            {
                p_haksa_g(pjj_arg_year, pjj_arg_hakgi, true, edit_savefilename);
            }
            else if (pjj.Length > 4 && pjj.Substring(0, 3) == "xsp")
            {
                p_sp(pjj_arg_year, pjj_arg1, edit_savefilename);
            }
            else if (pjj == "sjaog1" || pjj == "sjaog2" || pjj == "sjaog3")
            {
                if (issameyear(pjj[5].ToString()))
                {
                    p_sjjindo_allone_g(pjj_arg_year, pjj_arg_hakgi, edit_savefilename);
                }
                else
                {
                    show_popup_message("본양식은 학년이 달라 테스트모드가 지원되지 않습니다.", kjuclass.Form1.image_selection.쫑긋);
                    this.Close();
                }
            }
            else if (pjj == "sjaos1" || pjj == "sjaos2" || pjj == "sjaos3")
            {
                if (issameyear(pjj[5].ToString()))
                {
                    p_sjjindo_allone_s(pjj_arg_year, pjj_arg_hakgi, edit_savefilename);
                    
                }
                else
                {
                    show_popup_message("본양식은 학년이 달라 테스트모드가 지원되지 않습니다.", kjuclass.Form1.image_selection.쫑긋);
                    this.Close();
                }
            }
            else if (pjj == "suhp_allmoon")//수행평가 안내
            {
                // Runs only when pjj_list_arg1 holds at least one item; a null or empty list does
                // nothing. An empty string is passed where other branches pass the file name.
                if(pjj_list_arg1 != null && pjj_list_arg1.Count >= 1)
                { 
                    p_suh_all(pjj_arg_year, pjj_arg_hakgi, pjj_list_arg1, pjj_arg1, "");
                }
            }
            else if (pjj == "gong_sj")
            {
                // gong_sj and gong_sj2 pass only pjj_arg_hakgi, with no save file name.
                p_sjjindo_allsubj_g_make(pjj_arg_hakgi);
            }
            else if (pjj == "gong_sj2")
            {
                p_sjjindo_allsubj_g_make2(pjj_arg_hakgi);
            }
            else if (pjj == "xjundam_gipil")
            {
                // Reads pjj_arg1 through this.Pjj_arg1 and passes an empty string as the second
                // argument.
                make_hwp_jundam_gipil(this.Pjj_arg1, "");
            }
            else if (pjj == "vsjch" || pjj == "sjch")
            {
                p_changche_hakgong(pjj_arg_year, "");//ybc_hangchejakseong.cs
            }
            else if (pjj == "vsj_jaegu1" || pjj == "sj_jaegu1")
            {
                // This method receives both the year and the list pjj_list_arg1 along with
                // pjj_arg_hakgi.
                sj_jaegusung1_hap(Pjj_arg_year, pjj_arg_hakgi, Pjj_list_arg1, edit_savefilename);
            }
            else if (pjj == "vsj_jaegu2" || pjj == "sj_jaegu2")
            {
                // pjj_list_nae is this branch's only data argument.
                sj_jaegusung2(pjj_list_nae, edit_savefilename);
            }
            else if (pjj == "ytime_jds5")//년간시간표
            {
                // The file name is passed first, followed by pjj_arg1 and an empty string.
                p_year_table_jdnew_12hak(edit_savefilename, Pjj_arg1, "");
            }
            else if (pjj == "selftest")
            {
                // selftest passes both the single argument and the list argument.
                pr_selftest(pjj_arg1, pjj_list_arg1, edit_savefilename);
            }
            else if (pjj == "hangsa_jd")
            {
                pr_hangsa_jd(pjj_list_arg1, edit_savefilename);
            }
            else if (pjj == "p_ssij")
            {
                p_subj_sisu_12hak_jd("", edit_savefilename);
            }

            else if (pjj == "xbtimet")
            {
                // The print_ branches below take only the save file name.
                print_tukbulsil(edit_savefilename);
            }
            else if (pjj == "xbtimej")
            {
                print_jundam(edit_savefilename);
            }
            else if (pjj == "xbtimejt_damim")
            {
                print_jundam_tuk_dmaim(edit_savefilename);
            }
            else if (pjj == "xbtimetj2")
            {
                print_jttime(edit_savefilename);
            }
            else if (pjj == "btimetj3")
            {
                print_jundam_time_hyunghang(edit_savefilename);
            }
            else if (pjj == "vchang_hsy2" || pjj == "chang_hsy2")
            {
                // Both the v-prefixed and the plain code reach the same method. The same pairing
                // is used for the jujaea_an, jujaea_bum and jujaea_buman codes below.
                p_chang_hsy2(pjj_arg_year, edit_savefilename);
            }
            else if (pjj == "chang_hsj")
            {
                p_chang_hsj(edit_savefilename);
            }
            else if (pjj == "chang_hsy")
            {
                p_chang_hsy(pjj_arg_year, edit_savefilename);
            }
            else if (pjj == "chang_hs")
            {
                p_chang_hs(edit_savefilename);
            }
            else if (pjj == "vjujaea_an" || pjj == "jujaea_an")
            {
                // These three jujaea calls pass an empty string between the year and the file
                // name.
                p_jujaea_an(pjj_arg_year, "", edit_savefilename);
            }
            else if (pjj == "vjujaea_bum" || pjj == "jujaea_bum")
            {
                p_jujaea_bum(pjj_arg_year, "", edit_savefilename);
            }
            else if (pjj == "vjujaea_buman" || pjj == "jujaea_buman")
            {
                p_jujaea_buman(pjj_arg_year, "", edit_savefilename);
            }
            else if (pjj == "vsjc2")
            {
                // vsjc2 reuses p_chang_hsj, the same method chang_hsj calls.
                p_chang_hsj(edit_savefilename);
            }
            else if (pjj == "suhp3")
            {
                // Each p_suh_plan variant below gets null as its third argument.
                p_suh_plan2(pjj_arg_year, pjj_arg_hakgi, null, edit_savefilename);
            }
            else if (pjj == "suhp")
            {
                p_suh_plan(pjj_arg_year, pjj_arg_hakgi, null, edit_savefilename);
            }
            else if (pjj == "suhp1")
            {
                p_suh_plan1(pjj_arg_year, pjj_arg_hakgi, null, edit_savefilename);
            }
            else if (pjj == "suhp3s")
            {
                p_suh_plan2s(pjj_arg_year, pjj_arg_hakgi, null, edit_savefilename);
            }
            else if (pjj == "suhp_a")
            {
                p_suh_plan_a(pjj_arg_year, pjj_arg_hakgi, null, edit_savefilename);
            }
            else if (pjj == "suhp6")
            {
                p_suh_plan6(pjj_arg_year, pjj_arg_hakgi, null, edit_savefilename);
            }
            else if (pjj == "suhp7")
            {
                p_suh_plan7(pjj_arg_year, pjj_arg_hakgi, null, edit_savefilename);
            }
            else if (pjj == "suhplan")
            {
                // p_suh_plan_short has no third argument.
                p_suh_plan_short(pjj_arg_year, pjj_arg_hakgi, edit_savefilename);
            }
            else if (pjj == "jujaea_hs")
            {
                // The literal "3" is passed in addition to the year and an empty string.
                p_jujaea_hakgi_sisu(pjj_arg_year, "", "3", edit_savefilename);
            }


        }
        /// <summary>
        /// Checks pjj_arg_year against a pair of allowed values chosen by the digit jj: "1" accepts
        /// "1" or "2", "2" accepts "3" or "4", and "3" accepts "5" or "6". Any other digit, or a
        /// year outside its pair, gives false. For example, jj "2" with pjj_arg_year "5" returns
        /// false.
        /// </summary>
        bool issameyear(string jj)
        {
            if (jj == "1")
            {
                if (pjj_arg_year == "1" || pjj_arg_year == "2") return true;
                return false;
            }
            else if (jj == "2")
            {
                if (pjj_arg_year == "3" || pjj_arg_year == "4") return true;
                return false;
            }
            else if (jj == "3")
            {
                if (pjj_arg_year == "5" || pjj_arg_year == "6") return true;
                return false;
            }
            return false;
        }


        /// <summary>
        /// Empties the document loaded in axHwpCtrl1, passing 1 as the option unchanged.
        /// </summary>
        public void clear_hwp()
        {
            axHwpCtrl1.Clear(1);
        }


        /// <summary>
        /// Builds a comma-separated list of action names, with Separator entries between groups,
        /// installs it as toolbar 0 and then shows the toolbar.
        /// </summary>
        void sethwptoolbar()
        {
            // The pieces are joined with no added delimiter, so each piece must end with its own
            // comma. Without it, two action names would run together into one unknown name.
            string tooltext =
                "FilePreview, Print, Separator, " + //인쇄미리보기, 인쇄
                "Undo, Redo, Separator, " + //되돌리기, 앞으로가기
                "StyleCombo, CharShapeLanguage, CharShapeTypeFace, CharShapeHeight, CharShapeBold, CharShapeItalic, CharShapeUnderline, " + //스타일, 글자모양
                "ParagraphShapeAlignJustify, ParagraphShapeAlignLeft, ParagraphShapeAlignCenter, ParagraphShapeAlignRight, Separator," + //문단 정렬
                "ParaShapeLineSpacing, ParagraphShapeDecreaseLeftMargin, ParagraphShapeIncreaseLeftMargin, Separator, " + //문단모양, 내어쓰기, 들여쓰기
                "SpellingCheck, FindDlg, ViewProperties, PageSetup, ViewZoom, TableCreate, InsertFile"; //맞춤법, 찾기, 미리보기 속성, 편집용지, 확대_축소, 표만들기, 파일 넣기

            axHwpCtrl1.SetToolBar(0, tooltext);  //0-표준툴바, 1-사용자임의의툴바
            axHwpCtrl1.ShowToolBar(1); //도구상자를 보이게

        }


        /// <summary>
        /// toolbar_show and toolbar_hide differ only in the second value passed for toolbar 0: 1
        /// here and 2 below.
        /// </summary>
        void toolbar_show()
        {
            axHwpCtrl1.SetToolBar(0, 1);
        }
        void toolbar_hide()
        {
            axHwpCtrl1.SetToolBar(0, 2);
        }

        /// <summary>
        /// Builds the requested report as soon as the form is shown, then gives keyboard focus to
        /// the HWP control.
        /// </summary>
        private void Form1_Shown(object sender, EventArgs e)
        {
            this.do_print();
            axHwpCtrl1.Focus();
        }

        /// <summary>
        /// Calls save_regi every time closing begins.
        /// </summary>
        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {
            save_regi();
        }
        private void Form1_FormClosed(object sender, FormClosedEventArgs e)
        {

        }

        /// <summary>
        /// Proposes a default file name, asks for a path through the db_out_in helper dialog, and
        /// saves the document as HWP. When the helper returns an empty string, nothing is saved.
        /// </summary>
        private void button_save_Click(object sender, EventArgs e)
        {
            string fn = "";
            // savefilenameonly_more wins when it is set; otherwise the extension is stripped from
            // savefilenameonly. A name longer than 100 characters is cut to its first 90, so 120
            // characters become 90, while a name of exactly 100 stays whole.
            if (savefilenameonly_more == "")
            {
                fn = Path.GetFileNameWithoutExtension(savefilenameonly);
                if (fn.Length > 100) fn = fn.Substring(0, 90);
            }
            else
            {
                fn = savefilenameonly_more;
                if (fn.Length > 100) fn = fn.Substring(0, 90);
            }
            // If neither source yields a name, the window title is proposed instead.
            if (fn == "") fn = this.Text;
            // This instance is created only to run its save dialog, and it is disposed after the
            // save.
            dravalio.schoolmaster.db_out_in.Form1 f = new dravalio.schoolmaster.db_out_in.Form1(1);
            string fullfn = f.save_file_dialoguebox_fix_64hangul(fn, "*.hwp|*.hwp", "HWP파일로 저장하기");
            if (fullfn != "")
            axHwpCtrl1.SaveAs(fullfn, "HWP", "lock:FALSE"); //편집잠금해제
            f.Dispose();
            axHwpCtrl1.Focus();
        }


        /// <summary>
        /// Older save path that uses a plain SaveFileDialog with the same naming rule as
        /// button_save_Click. Any exception shows a failure popup instead of propagating.
        /// </summary>
        void save_hwpfile_old()
        {
            // The working directory is captured here and restored in finally, because a file
            // dialog can change it.
            string cur_dir = Environment.CurrentDirectory;

            try
            {
                SaveFileDialog osfd = new SaveFileDialog();

                osfd.Title = "HWP파일로 저장하기";

                if (savefilenameonly_more == "")
                {
                    string s = Path.GetFileNameWithoutExtension(savefilenameonly);
                    if (s.Length > 100) s = s.Substring(0, 90);
                    osfd.FileName = s;
                }
                else
                {
                    string s = savefilenameonly_more;
                    if (s.Length > 100) s = s.Substring(0, 90);
                    osfd.FileName = s;
                }
                osfd.Filter = "*.hwp|*.hwp";

                if (osfd.ShowDialog() == DialogResult.OK)
                {
                    string f = osfd.FileName;
                    axHwpCtrl1.SaveAs(f, "HWP", "lock:FALSE"); //편집잠금해제
                }
                osfd.Dispose();
            }
            catch
            {
                show_popup_message("파일로 저장하는 데 실패했습니다", kjuclass.Form1.image_selection.삐짐);
            }
            finally
            {
                Environment.CurrentDirectory = cur_dir;
            }

            axHwpCtrl1.Focus();
        }


        /// <summary>
        /// Removes every occurrence of &lt;, &gt;, :, ?, / and | and keeps all other characters, so
        /// "a:b?c" becomes "abc".
        /// </summary>
        string fix_hwpfilename(string nn)
        {
            string a = nn;
            a = a.Replace("<", "");
            a = a.Replace(">", "");
            a = a.Replace(":", "");
            a = a.Replace("?", "");
            a = a.Replace("/", "");
            a = a.Replace("|", "");
            return a;
        }



        /// <summary>
        /// Follows the same naming and dialog flow as button_save_Click but writes a PDF. It shows
        /// the failure popup when SaveAs returns false.
        /// </summary>
        private void button_pdf_Click(object sender, EventArgs e)
        {
            string fn = "";
            if (savefilenameonly_more == "")
            {
                fn = Path.GetFileNameWithoutExtension(savefilenameonly);
                if (fn.Length > 100) fn = fn.Substring(0, 90);
            }
            else
            {
                fn = savefilenameonly_more;
                if (fn.Length > 100) fn = fn.Substring(0, 90);
            }
            if (fn == "") fn = this.Text;
            dravalio.schoolmaster.db_out_in.Form1 f = new dravalio.schoolmaster.db_out_in.Form1(1);
            string fullfn = f.save_file_dialoguebox_fix_64hangul(fn, "*.pdf|*.pdf", "PDF파일로 저장하기");
            if (fullfn != "")
            {
                if (axHwpCtrl1.SaveAs(fullfn, "PDF", "lock:FALES;export") == false) //편집잠금해제
                {
                    show_popup_message("파일로 저장하는 데 실패했습니다", kjuclass.Form1.image_selection.삐짐);
                }
            }
            f.Dispose();
            axHwpCtrl1.Focus();
        }



        /// <summary>
        /// Older PDF path mirroring save_hwpfile_old. The failure popup appears both when SaveAs
        /// returns false and when an exception is thrown.
        /// </summary>
        void save_pdffile_old()
        {
            string cur_dir = Environment.CurrentDirectory;

            try
            {
                SaveFileDialog osfd = new SaveFileDialog();

                osfd.Title = "PDF파일로 저장하기";
                osfd.Filter = "*.pdf|*.pdf";
                if (savefilenameonly_more == "")
                {
                    string s = Path.GetFileNameWithoutExtension(savefilenameonly);
                    if (s.Length > 100) s = s.Substring(0, 90);
                    osfd.FileName = s;
                }
                else
                {
                    string s = savefilenameonly_more;
                    if (s.Length > 100) s = s.Substring(0, 90);
                    osfd.FileName = s;
                }

                if (osfd.ShowDialog() == DialogResult.OK)
                {
                    string f = osfd.FileName;
                    if (axHwpCtrl1.SaveAs(f, "PDF", "lock:FALES;export") == false) //편집잠금해제
                    {
                        show_popup_message("파일로 저장하는 데 실패했습니다", kjuclass.Form1.image_selection.삐짐);
                    }
                }
                osfd.Dispose();
            }
            catch
            {
                show_popup_message("파일로 저장하는 데 실패했습니다", kjuclass.Form1.image_selection.삐짐);
            }
            finally
            {
                Environment.CurrentDirectory = cur_dir;
            }

            axHwpCtrl1.Focus();
        }



        /// <summary>
        /// Shows aa in a modal kjuclass.Form1 popup with centred text, a 40 by 40 icon, and this
        /// form's location and size. The call blocks until the popup closes, then disposes it.
        /// </summary>
        private void show_popup_message(string aa, kjuclass.Form1.image_selection icon)
        {
            kjuclass.Form1 ff = new kjuclass.Form1(1, true, aa, "확 인", "아니오", "취소", kjuclass.Form1.poptext_aligion.가운데);
            ff.kju_margin_x = 20;
            ff.kju_image_view = true;
            ff.kju_image_size = new Size(40, 40);
            ff.kju_image = icon;

            ff.kju_Parent_location = this.Location;
            ff.kju_Parent_size = this.Size;

            ff.kju_X_move = -10;
            ff.ShowDialog();
            ff.Dispose();

        }



        private void button1_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// 모든 표 셀의 너비를 문서 가로넓이에 맞게 변환
        /// </summary>
        public bool set_tablewidth_to_pagewidth_allcell_usingxml(bool go_toppage, string openfile, string savefile, bool reopen)
        {
            // Forwards to the overload below using this form's own axHwpCtrl1.
            return set_tablewidth_to_pagewidth_allcell_usingxml(go_toppage, openfile, savefile, reopen, this.axHwpCtrl1);
        }
        /// <summary>
        /// 모든 표 셀의 너비를 문서 가로넓이에 맞게 변환
        /// </summary>
        public bool set_tablewidth_to_pagewidth_allcell_usingxml(bool go_toppage, string openfile, string savefile, bool reopen, AxHWPCONTROLLib.AxHwpCtrl axHwpCtrl)
        {
            // Scales every table cell width by the ratio between the usable page width and the
            // width of the table found at field "0_0". Any exception along the way returns false;
            // otherwise the method returns true.
            try
            {
                // With an empty openfile, the document already in the control is processed;
                // otherwise the module is registered before the file is opened.
                if (openfile != "")
                {
                    axHwpCtrl.RegisterModule("FilePathCheckDLL", modulename);
                    axHwpCtrl.Open(openfile);
                }

                // When go_toppage is set, the caret moves to the start of the document before any
                // reading.
                if (go_toppage) axHwpCtrl.Run("MoveDocBegin");

                //페이지설전 값 가져오기
                HWPCONTROLLib.DHwpAction pa = (HWPCONTROLLib.DHwpAction)axHwpCtrl.CreateAction("PageSetup");
                HWPCONTROLLib.DHwpParameterSet psSet = (HWPCONTROLLib.DHwpParameterSet)pa.CreateSet();
                pa.GetDefault(psSet);
                HWPCONTROLLib.DHwpParameterSet psSet2 = (HWPCONTROLLib.DHwpParameterSet)psSet.Item("PageDef");
                // Page values come from the PageDef parameter set. A non-numeric value makes
                // int.Parse throw, and the outer catch then returns false.
                int lmargin = int.Parse(psSet2.Item("LeftMargin").ToString());
                int rmargin = int.Parse(psSet2.Item("RightMargin").ToString());
                int pagewidth = int.Parse(psSet2.Item("PaperWidth").ToString());
                if (psSet2.Item("Landscape").ToString() == "1") //1-가로, 0-세로
                {
                    //가로일 경우, 너비값을 너비로
                    pagewidth = int.Parse(psSet2.Item("PaperHeight").ToString());
                }
                int gutter = int.Parse(psSet2.Item("GutterLen").ToString());
                if (gutter != 0 && psSet2.Item("GutterType").ToString() == "2") //GutterType 0-한쪽, 1-맞쪽, 2-위쪽
                {
                    //gutter값이 0이 아니고 up gutter이면 0으로 하여 아무 영항이 없게 한다
                    gutter = 0;
                }
                // Usable width is paper width minus both margins and the gutter. For example,
                // 59528 - 8504 - 8504 - 0 = 42520.
                int pap_width = pagewidth - lmargin - rmargin - gutter;


                //확인할 셀을 찾는다
                axHwpCtrl.MoveToField("0_0"); //표의 첫번째 셀

                //현재 셀의 표의 속성을 가져오기
                HWPCONTROLLib.DHwpAction oa = (HWPCONTROLLib.DHwpAction)axHwpCtrl.CreateAction("TablePropertyDialog");
                psSet = (HWPCONTROLLib.DHwpParameterSet)oa.CreateSet();
                oa.GetDefault(psSet);
                // Width and outside margins are read from the table properties at the caret, so
                // the caret must sit inside the target table after MoveToField.
                int width = int.Parse(psSet.Item("Width").ToString());
                int outmargin_left = int.Parse(psSet.Item("OutsideMarginLeft").ToString());
                int outmargin_right = int.Parse(psSet.Item("OutsideMarginRight").ToString());

                // The ratio is rounded to five decimals. For example, usable 42520 with outside
                // margins of 283 each leaves 41954; a table width of 41954 gives exactly 1, while
                // 40000 gives 1.04885.
                float per = (float)Math.Round((double)(pap_width - outmargin_left - outmargin_right) / width, 5);
                // An exact match skips the XML rewrite and only saves, and reopens if asked, when
                // savefile is non-empty.
                if (per == 1) //셀의 너비가 문서의 너비와 같음
                {
                    if (savefile != "") axHwpCtrl.SaveAs(savefile);
                    if (reopen && savefile != "") axHwpCtrl.Open(savefile);
                    return true;
                }

                // get_copyfilename is given a base name and "bin", and its result is used as the
                // path of the temporary HWPML file.
                string newname_hml = get_copyfilename("ttablefixfile.hml", "bin");

                // Exports the document as HWPML2X so that cell widths can be edited as XML
                // attributes.
                axHwpCtrl.SaveAs(newname_hml, "HWPML2X", "lock:FALSE");

                xdo.Load(newname_hml);
                string gg = "Width";
                // The XPath //CELL[@Width] selects every CELL element in the whole document that
                // has a Width attribute. Because of that, every table is scaled, not only the one
                // that was measured.
                string ww = "//CELL[@" + gg + "]";
                XmlNodeList yys = xdo.SelectNodes(ww);
                foreach (XmlNode g in yys)
                {
                    try
                    {
                        // Each width is multiplied by per and rounded to an int. For example, a
                        // Width of 12000 with per 1.25 becomes 15000.
                        int k = (int)Math.Round((double)(int.Parse(g.Attributes[gg].Value) * per));
                        g.Attributes[gg].Value = k.ToString();
                    }
                    catch
                    {
                        // A cell whose Width does not parse as an integer is left unchanged, and
                        // the loop moves on.
                        continue;
                    }
                }
                // The edited XML overwrites the temporary file, and the control then reopens it so
                // the scaled widths take effect.
                StreamWriter sw = new StreamWriter(newname_hml);
                sw.Write(xdo.OuterXml);
                sw.Close();

                axHwpCtrl.Open(newname_hml);

                // Saving to savefile and reopening are both optional; reopen has no effect when
                // savefile is empty.
                if (savefile != "") axHwpCtrl.SaveAs(savefile);
                if (reopen && savefile != "") axHwpCtrl.Open(savefile);

                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// 모든 표 셀의 너비를 byul 비율만큼 변환
        /// </summary>
        public bool set_tablewidth_to_pagewidth_allcell_usingxml_bybyul(bool go_toppage, string openfile, string savefile, bool reopen, AxHWPCONTROLLib.AxHwpCtrl axHwpCtrl, string byul)
        {
            // A byul of exactly "1" returns true at once without touching the control, even when
            // openfile or savefile is given. A value like "1.0" instead goes through the open step
            // and reaches the per == 1 check below.
            if (byul == "1") return true;

            try
            {
                if (openfile != "")
                {
                    axHwpCtrl.RegisterModule("FilePathCheckDLL", modulename);
                    axHwpCtrl.Open(openfile);
                }

                if (go_toppage) axHwpCtrl.Run("MoveDocBegin");

                // float.Parse follows the current culture, so the decimal separator in byul must
                // match it. A failed parse is caught and returns false.
                float per = float.Parse(byul);
                if (per == 1) //셀의 너비가 문서의 너비와 같음
                {
                    if (savefile != "") axHwpCtrl.SaveAs(savefile);
                    if (reopen && savefile != "") axHwpCtrl.Open(savefile);
                    return true;
                }

                // Uses its own temporary name, so it does not share a file with the page-width
                // version.
                string newname_hml = get_copyfilename("ttablefixfile_byul.hml", "bin");

                axHwpCtrl.SaveAs(newname_hml, "HWPML2X", "lock:FALSE");

                xdo.Load(newname_hml);
                string gg = "Width";
                string ww = "//CELL[@" + gg + "]";
                XmlNodeList yys = xdo.SelectNodes(ww);
                foreach (XmlNode g in yys)
                {
                    try
                    {
                        // The same XML pass as the page-width version, using the caller's ratio.
                        // For example, byul "0.5" turns a Width of 8000 into 4000.
                        int k = (int)Math.Round((double)(int.Parse(g.Attributes[gg].Value) * per));
                        g.Attributes[gg].Value = k.ToString();
                    }
                    catch
                    {
                        continue;
                    }
                }
                StreamWriter sw = new StreamWriter(newname_hml);
                sw.Write(xdo.OuterXml);
                sw.Close();

                axHwpCtrl.Open(newname_hml);

                if (savefile != "") axHwpCtrl.SaveAs(savefile);
                if (reopen && savefile != "") axHwpCtrl.Open(savefile);

                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// 모든 표 셀의 높이를 gheight 높이로 함
        /// </summary>
        public string set_tableheight_allcell_usingxml(int gheight_hunit, int gtop_bottommargin, string openfile, string savefile, string jgiho, bool reopen, bool perpage)
        {
            // Forwards to the overload that takes an explicit control, passing axHwpCtrl1, and
            // returns that overload's string result unchanged.
            return set_tableheight_allcell_usingxml(gheight_hunit, gtop_bottommargin, openfile, savefile, jgiho, reopen, perpage, axHwpCtrl1);
        }
    }
}
