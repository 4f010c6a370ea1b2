/*
 * Holds the shared pieces that the form-building methods of this partial Form1 rely on. A fixed
 * table maps each form code (pjj) to a category, a template file and a title, and
 * get_yid_dbfile_name_by_pjj turns the current code into a document number, a working template in
 * hdb and a save name. Thin wrappers drive the Hangul (HWP) control through cell selection,
 * character shape, cell splitting and margins. The make_line_set_field_load_db3m_* variants call
 * the shared table filler with no save name, then colour or edit the result, then call
 * finish_filled so that the saved file includes those changes. The remaining helpers build folders
 * and databases, or delegate small conversions to other forms.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using AxHWPCONTROLLib;
using HWPCONTROLLib;
using dravalio.schoolmaster.inicls;

namespace dravalio.schoolmaster.simple_hy
{
    /// <summary>
    /// 양식 작성 함수들이 함께 쓰는 것: 양식 이름표, 한글 셀 글꼴과 나누기, 합치기 폴더, 월간행사, 전체 반 자료, 작은 변환 함수.
    /// </summary>
    public sealed partial class Form1 : Form
    {
        #region 양식 이름표

        /// <summary>
        /// 양식 코드(pjj)마다 { 분류(문서번호 "$#g분류_코드"), hdb2의 양식 파일, 제목 }.
        /// </summary>
        private static readonly Dictionary<string, string[]> yangsic_list = new Dictionary<string, string[]>
        {
            { "xhakc1", new[] { "a", "haksa_calender", "학사일정-달력형" } },
            { "xhaks", new[] { "a", "haksa_s", "학사일정표-세로형" } },
            { "xhakg", new[] { "a", "haksa_g", "학사일정표-가로형" } },
            { "xh0", new[] { "a", "xh0", "월간학사일정" } },
            { "vh2", new[] { "a", "hangsa2", "행사현황2" } },
            { "vh3", new[] { "a", "hangsa3", "행사현황3" } },
            { "vh4", new[] { "a", "hangsa4", "행사현황4" } },
            { "hangsa_jd", new[] { "a", "hangsa_jd", "행사현황-전담용" } },
            { "xs1", new[] { "s", "sisucheck1", "동아리 수업일수 및 시수 확인표" } },
            { "xs2", new[] { "s", "sisucheck2", "자율 수업일수 및 시수 확인표" } },
            { "xs2y", new[] { "s", "sisucheck2y", "자율 수업일수 및 시수 확인표(학년)" } },
            { "xs3", new[] { "s", "sisucheck3", "수업일수 및 시수 책정표" } },
            { "xs3y", new[] { "s", "sisucheck3y", "수업일수 및 시수 책정표(학년)" } },
            { "ssi", new[] { "s", "ssi", "교과 및 창의적체험활동 시수 책정표" } },
            { "ssi2", new[] { "s", "ssi2", "교과 및 창의적체험활동 시수 책정표2" } },
            { "ssiy", new[] { "s", "ssiy", "요일별 시수 책정표" } },
            { "ssiall", new[] { "s", "ssi", "교과 및 창의적체험활동 시수 책정표(전체 반)" } },
            { "ssiall2", new[] { "s", "ssi2", "교과 및 창의적체험활동 시수 책정표2(전체 반)" } },
            { "ssin1", new[] { "s", "ssin1", "교과 및 창체 시수 누계표" } },
            { "ssin3", new[] { "s", "ssin3", "교과 및 창체 시수 누계표" } },
            { "ssin5", new[] { "s", "ssin5", "교과 및 창체 시수 누계표" } },
            { "p_ssij", new[] { "s", "ssij", "전담 교과 시수 책정표" } },
            { "ygsisu", new[] { "s", "ygsisu", "연간 교과 시수" } },
            { "milsu", new[] { "s", "milsu", "월별 수업일수" } },
            { "vdan", new[] { "s", "dan", "단축수업 현황" } },
            { "vdana", new[] { "s", "dana", "단축수업 현황(전체)" } },
            { "ytime", new[] { "t", "ytime", "연간시간표" } },
            { "ytimed", new[] { "t", "ytimed", "연간시간표(동학년)" } },
            { "ytime_dt", new[] { "t", "ytime_dt", "연간시간표(날짜)" } },
            { "ytimeall", new[] { "t", "ytime", "연간시간표(전체 반)" } },
            { "ytimeall_t", new[] { "t", "ytime_dt", "연간시간표(전체 반)" } },
            { "ytime_jds5", new[] { "t", "ytime_jds5", "전담 연간시간표" } },
            { "xt1", new[] { "t", "xt1", "연간시간표" } },
            { "xbtime", new[] { "t", "btime", "기초시간표" } },
            { "xbtimetall", new[] { "t", "btimetall", "전체 반 기초시간표" } },
            { "xbtimet", new[] { "t", "btimetj", "특별실 배정 현황" } },
            { "xbtimej", new[] { "t", "btimetj", "전담 시간표" } },
            { "xbtimejt_damim", new[] { "t", "btimetj", "전담 및 특별실 시간표" } },
            { "xbtimetj2", new[] { "t", "btimetj2", "전담 및 특별실 시간표2" } },
            { "btimetj3", new[] { "t", "btimetj3", "전담 시간표(형항)" } },
            { "xbpt", new[] { "b", "banp_tonggae", "반편성 통계표" } },
            { "xbpt2", new[] { "b", "banp_tonggae2", "반편성 통계표2" } },
            { "xbanp", new[] { "b", "banp", "선택제 반배치표" } },
            { "xbanp1", new[] { "b", "banp1", "전체통합 반배치표" } },
            { "xjundam_gipil", new[] { "b", "jundam_gipil", "전담 기필" } },
            { "vsj", new[] { "j", "sj", "교과지도계획" } },
            { "vsj2", new[] { "j", "sj2", "주별 교과지도계획" } },
            { "ssjall", new[] { "j", "sj", "교과지도계획(전체 반)" } },
            { "sjaweek", new[] { "j", "sjaweek", "교과진도표(주별)" } },
            { "vsjjun", new[] { "j", "sjjun", "교과 학습 준비물" } },
            { "sjaog1", new[] { "j", "sjaog1", "교과진도표(공통)" } },
            { "sjaog2", new[] { "j", "sjaog2", "교과진도표(공통)" } },
            { "sjaog3", new[] { "j", "sjaog3", "교과진도표(공통)" } },
            { "sjaos1", new[] { "j", "sjaos1", "교과진도표(선택)" } },
            { "sjaos2", new[] { "j", "sjaos2", "교과진도표(선택)" } },
            { "sjaos3", new[] { "j", "sjaos3", "교과진도표(선택)" } },
            { "sjj1", new[] { "j", "sjj1", "교과진도표1" } },
            { "sjj2", new[] { "j", "sjj2", "교과진도표2" } },
            { "sjj3", new[] { "j", "sjj3", "교과진도표3" } },
            { "sjj4", new[] { "j", "sjj4", "교과진도표4" } },
            { "sjj5", new[] { "j", "sjj5", "교과진도표5" } },
            { "sjj6", new[] { "j", "sjj6", "교과진도표6" } },
            { "gong_sj", new[] { "j", "gong_sj", "학년 공통 교과진도표" } },
            { "gong_sj2", new[] { "j", "gong_sj2", "학년 공통 교과진도표2" } },
            { "vsj_jaegu1", new[] { "j", "sj_jaegu1", "차시별재구성 지도계획" } },
            { "sj_jaegu1", new[] { "j", "sj_jaegu1", "차시별재구성 지도계획" } },
            { "vsj_jaegu2", new[] { "j", "sj_jaegu2", "재구성지도계획" } },
            { "sj_jaegu2", new[] { "j", "sj_jaegu2", "재구성지도계획" } },
            { "vjujall", new[] { "j", "jujaea_all", "범교과 학습 주제 지도계획" } },
            { "vjujdok", new[] { "j", "jujaea_dokdo", "독도교육 지도계획" } },
            { "vjujhanja", new[] { "j", "jujaea_hanja", "한자교육 지도계획" } },
            { "vjujbogun", new[] { "j", "jujaea_bogun", "보건교육 지도계획" } },
            { "vjujsex", new[] { "j", "jujaea_sex", "성교육 지도계획" } },
            { "vjujeinfo", new[] { "j", "jujaea_einfo", "정보통신윤리교육 지도계획" } },
            { "vjuj", new[] { "j", "jujaea", "범교과 주제 지도계획" } },
            { "ssjujaeaall", new[] { "j", "jujaea_youngyuk", "범교과 학습 주제 지도계획(전체 반)" } },
            { "jujaea_hs", new[] { "j", "jujaea_hs", "범교과 교육 학기별 실시 현황" } },
            { "vjujaea_an", new[] { "j", "jujaea_an", "안전교육 지도계획" } },
            { "jujaea_an", new[] { "j", "jujaea_an", "안전교육 지도계획" } },
            { "vjujaea_bum", new[] { "j", "jujaea_bum", "범교과 교육 지도계획" } },
            { "jujaea_bum", new[] { "j", "jujaea_bum", "범교과 교육 지도계획" } },
            { "vjujaea_buman", new[] { "j", "jujaea_buman", "범교과 및 안전교육 지도계획" } },
            { "jujaea_buman", new[] { "j", "jujaea_buman", "범교과 및 안전교육 지도계획" } },
            { "vsjch", new[] { "j", "sjch", "창의적 체험활동 지도계획" } },
            { "sjch", new[] { "j", "sjch", "창의적 체험활동 지도계획" } },
            { "vsjc2", new[] { "j", "chang_hsj", "창의적 체험활동 실시 현황" } },
            { "vchang_hsy2", new[] { "j", "chang_hsy2", "창의적 체험활동 학년 실시 현황" } },
            { "chang_hsy2", new[] { "j", "chang_hsy2", "창의적 체험활동 학년 실시 현황" } },
            { "chang_hsj", new[] { "j", "chang_hsj", "창의적 체험활동 실시 현황" } },
            { "chang_hsy", new[] { "j", "chang_hsy", "창의적 체험활동 학년별 현황" } },
            { "chang_hs", new[] { "j", "chang_hs", "창의적 체험활동 현황" } },
            { "selftest", new[] { "p", "selftest", "자기평가지" } },
            { "suhplan", new[] { "p", "suhplan", "수행평가_일정_간략" } },
            { "suhp", new[] { "p", "suhp", "수행평가 계획" } },
            { "suhp1", new[] { "p", "suhp1", "수행평가 계획1" } },
            { "suhp3", new[] { "p", "suhp3", "수행평가 계획3" } },
            { "suhp3s", new[] { "p", "suhp3s", "수행평가 계획3(간략)" } },
            { "suhp_a", new[] { "p", "suhp_a", "수행평가 계획(전체)" } },
            { "suhp6", new[] { "p", "suhp6", "수행평가 계획6" } },
            { "suhp7", new[] { "p", "suhp7", "수행평가 계획7" } },
            { "suhp_allmoon", new[] { "p", "suhp_allmoon", "수행평가 안내" } },
        };

        /// <summary>
        /// 지금 양식 코드(pjj)의 문서번호 yid("$#g분류_코드", 학기가 있으면 "^학기"), hdb2의 양식 파일 이름 dbfile, 제목 filename을 준다.
        /// 작업 양식(hdb)이 없으면 hdb2에서 복사해 둔다. 제목은 savefilenameonly가 되고, showtitle이면 진행 막대를 비우고
        /// 진행 칸(g)에 "《 제목 》양식을 작성하고 있습니다."를 쓴다. 이름표에 없는 코드는 셋 다 ""이다(부르는 쪽이 제 이름을 쓴다).
        /// </summary>
        public void get_yid_dbfile_name_by_pjj(string syear, string hakgi, bool showtitle, Graphics g, out string yid, out string dbfile, out string filename)
        {
            // All three outputs start as "" so that an unknown code leaves the caller with empty
            // strings and nothing else is touched.
            yid = dbfile = filename = "";
            string[] y;
            // A code missing from yangsic_list returns here, before savefilenameonly, the template
            // copy or the progress panel are changed.
            if (!yangsic_list.TryGetValue(pjj, out y)) return;
            // Example: pjj "ssi" with hakgi "1" gives "$#gs_ssi^1". With hakgi "" it gives
            // "$#gs_ssi" and no "^" part.
            yid = "$#g" + y[0] + "_" + pjj + (hakgi == "" ? "" : "^" + hakgi);
            // Several codes share one template: "ssi" and "ssiall" both give "ssi", and "ytimeall"
            // reuses "ytime".
            dbfile = y[1];
            // Only semester "1" or "2" adds a suffix, for example "…책정표_1학기". Any other non-empty
            // hakgi still changes yid but leaves the title unchanged. The title is also stored in
            // the savefilenameonly field as a side effect.
            filename = savefilenameonly = y[2] + (hakgi == "1" || hakgi == "2" ? "_" + hakgi + "학기" : "");
            // Copies the template from hdb2 only when hdb has no copy yet, so an existing working
            // template in hdb is never overwritten. If neither folder has the file, nothing is
            // copied.
            if (!File.Exists("hdb/" + dbfile) && File.Exists("hdb2/" + dbfile)) File.Copy("hdb2/" + dbfile, "hdb/" + dbfile);
            // The progress display is set up only when no document is being edited (edit_filename
            // is empty).
            if (showtitle && edit_filename == "")
            {
                // Resets the bar so that progress for this form starts from zero.
                progressBar1.Value = 0;
                panel_progress.Visible = true;
                // g may be null. In that case the bar is still reset and shown, but no title text
                // is drawn.
                if (g != null) g.DrawString("《 " + filename + " 》양식을 작성하고 있습니다.", Font, Brushes.Black, 5, 8);
            }
        }

        #endregion

        #region 빠진 겹쳐 부르기(overload)

        /// <summary>
        /// printhml.ini의 글꼴 설정을 적용한다. [set] notgibon이 "1"이면 하지 않는다.
        /// </summary>
        private void set_printhml_font(bool set_font, bool set_size, bool set_bcolor, bool set_align, AxHwpCtrl axHwpCtrl)
        {
            // Forwards to the six-argument overload and supplies true for its fifth flag.
            set_printhml_font(set_font, set_size, set_bcolor, set_align, true, axHwpCtrl);
        }

        /// <summary>
        /// 양식 파일마다 공통 글꼴을 적용해 저장한다. fontj와 heightj는 printhml.ini [gyangsic] gfont, gheight처럼 'ロ'로 나눈 다섯 칸
        /// (대문 왼쪽, 대문 오른쪽, 단원, 내용, 차시), color1은 단원 칸, color2는 차시 칸의 바탕색, set_align이면 내용 칸을 aligionj로 정렬한다.
        /// </summary>
        public bool set_font_gongtong(List<string> filename, string fontj, string heightj, int color1, int color2, string aligionj, bool set_align, AxHwpCtrl axHwpCtrl)
        {
            // Any exception, including one from a file that fails to open, ends the whole batch
            // with false. Files already saved earlier in the loop keep their changes.
            try
            {
                // fontj and heightj must each have at least five 'ロ'-separated parts. Fewer parts
                // make the indexing below throw, and the catch turns that into false.
                string[] f = fontj.Split('ロ');
                string[] h = heightj.Split('ロ');
                // Each file is opened, restyled and saved in turn in the same control, so the
                // control holds the last file when the loop ends.
                foreach (string file in filename)
                {
                    // The module is registered again before every Open, because Open comes right
                    // after it.
                    axHwpCtrl.RegisterModule("FilePathCheckDLL", modulename);
                    axHwpCtrl.Open(file);
                    // Appending "00" turns a point size into the 1/100 pt unit the control uses:
                    // "10" becomes "1000". Fields ##0 and ##1 are the two header cells.
                    ff_font_and_size("##0", true, true, 1, true, f[0], h[0] + "00", false, "", false, "", 0, axHwpCtrl);
                    ff_font_and_size("##1", true, true, 1, true, f[1], h[1] + "00", false, "", false, "", 0, axHwpCtrl);
                    // ##2 is the unit column. It is the only one of the first three fields that
                    // also receives a background colour (color1).
                    ff_font_and_size("##2", true, true, 1, true, f[2], h[2] + "00", true, color1.ToString(), false, "", 0, axHwpCtrl);
                    // 0_0 is the content cell. Alignment is applied to it only when set_align is
                    // true, using aligionj.
                    ff_font_and_size("0_0", true, true, 2, true, f[3], h[3] + "00", false, "", set_align, aligionj, 0, axHwpCtrl);
                    // $$0 is the lesson-count cell, which gets the second background colour
                    // (color2).
                    ff_font_and_size("$$0", true, true, 2, true, f[4], h[4] + "00", true, color2.ToString(), false, "", 0, axHwpCtrl);
                    // Saves over the same path that was opened.
                    axHwpCtrl.SaveAs(file);
                }
                // Returns true only when every file in the list was processed without an
                // exception.
                return true;
            }
            catch
            {
                return false;
            }
        }

        #endregion

        #region 한글 셀 글꼴, 색, 나누기

        /// <summary>
        /// The control keeps a separate face name for each script. All seven are set together so
        /// that Hangul, Latin, Hanja and the other scripts all switch to one font.
        /// </summary>
        private static readonly string[] face_items = { "FaceNameHangul", "FaceNameLatin", "FaceNameHanja", "FaceNameJapanese", "FaceNameOther", "FaceNameSymbol", "FaceNameUser" };

        /// <summary>
        /// 누름틀(""이면 지금 셀) 셀의 글꼴과 크기(1/100pt).
        /// </summary>
        private void set_field_font(string fieldname, string fontname, string fontsize, bool set_font, bool set_size, AxHwpCtrl axHwpCtrl)
        {
            // Passes 0 and false for the cell-related parameters of ff_font_and_size and leaves
            // colour and alignment off, so only font and size change.
            ff_font_and_size(fieldname, set_font, set_size, 0, false, fontname, fontsize, false, "", false, "", 0, axHwpCtrl);
        }

        private void set_field_backcolor(string fieldname, int bbrrgg, AxHwpCtrl axHwpCtrl)
        {
            // Delegates to pop_edit_hwp. The colour is a single int, for example a Win32 value
            // from ColorTranslator.ToWin32.
            subj_tong.pop_edit_hwp.set_field_backcolor(fieldname, bbrrgg, axHwpCtrl);
        }

        private void set_field_backcolor(string fieldname, Color c, int alpha, AxHwpCtrl axHwpCtrl)
        {
            // Delegates to the Color-and-alpha overload of the same helper.
            subj_tong.pop_edit_hwp.set_field_backcolor(fieldname, c, alpha, axHwpCtrl);
        }

        /// <summary>
        /// 누름틀 셀의 글자 모양: set_color이면 글자색(0x00BBGGRR), set_font이면 글꼴, bold이면 진하게.
        /// </summary>
        private void set_fieldsell_font(string fieldname, string fontname, int color, bool set_color, bool set_font, bool bold, AxHwpCtrl axHwpCtrl)
        {
            // Moves to the field first so that the next action selects the cell that holds it.
            axHwpCtrl.MoveToField(fieldname);
            // Selects the whole cell, so the shape change covers all of the cell's text and not
            // only the field's text.
            axHwpCtrl.Run("TableCellBlockExtendAbs");
            // Reads the current character shape and changes only the chosen items. Everything else
            // keeps its present value.
            DHwpParameterSet shape = (DHwpParameterSet)axHwpCtrl.CharShape;
            if (set_font) foreach (string face in face_items) shape.SetItem(face, fontname);
            if (set_color) shape.SetItem("TextColor", color);
            // Bold is only ever turned on here, never off.
            if (bold) shape.SetItem("Bold", 1);
            // Writing the set back to CharShape is what applies the changes to the selection.
            axHwpCtrl.CharShape = shape;
            axHwpCtrl.MovePos();
        }

        private void set_fieldsell_bold(string fieldname, AxHwpCtrl axHwpCtrl)
        {
            // Both colour and font flags are false, so the empty font name and 0 colour are never
            // used.
            set_fieldsell_font(fieldname, "", 0, false, false, true, axHwpCtrl);
        }

        /// <summary>
        /// 누름틀의 글자 크기(1/100pt). wholecell이면 셀 전체, 아니면 누름틀 글자만.
        /// </summary>
        private void set_fieldsell_fontsize(string fieldname, int fontsize, bool wholecell, AxHwpCtrl axHwpCtrl)
        {
            // The last argument selects the field's text when only that text should change. When
            // the whole cell is wanted, selection is left to the cell block on the next line.
            axHwpCtrl.MoveToField(fieldname, true, true, !wholecell);
            if (wholecell) axHwpCtrl.Run("TableCellBlockExtendAbs");
            DHwpParameterSet shape = (DHwpParameterSet)axHwpCtrl.CharShape;
            // Height is in 1/100 pt, so 1200 means 12pt.
            shape.SetItem("Height", fontsize);
            axHwpCtrl.CharShape = shape;
            axHwpCtrl.MovePos();
        }

        /// <summary>
        /// 누름틀 글자의 크기(1/100pt). 읽지 못하면 1000(10pt).
        /// </summary>
        private int get_fieldfont_size(string fieldname, AxHwpCtrl axHwpCtrl)
        {
            // Reads the shape at the caret after moving into the field, without selecting
            // anything.
            axHwpCtrl.MoveToField(fieldname);
            object h = ((DHwpParameterSet)axHwpCtrl.CharShape).Item("Height");
            int size;
            // Falls back to 1000 when the item is missing or is not an integer, so callers always
            // get a usable size.
            return h != null && int.TryParse(h.ToString(), out size) ? size : 1000;
        }

        /// <summary>
        /// 골라 둔 셀들을 rows줄, cols칸으로 나눈다(0은 그대로).
        /// </summary>
        private void split_cell(int rows, int cols, AxHwpCtrl axHwpCtrl)
        {
            // Builds the TableSplitCell action with its default parameter set so that only rows,
            // columns and height distribution are overridden.
            DHwpAction act = (DHwpAction)axHwpCtrl.CreateAction("TableSplitCell");
            DHwpParameterSet set = (DHwpParameterSet)act.CreateSet();
            // GetDefault fills the set with the action's defaults before the three items below
            // replace them.
            act.GetDefault(set);
            set.SetItem("Rows", rows);
            set.SetItem("Cols", cols);
            // Spreads the height evenly over the new rows instead of leaving it to the control.
            set.SetItem("DistributeHeight", 1);
            act.Execute(set);
        }

        /// <summary>
        /// Splits the selected cells into cols columns without adding rows.
        /// </summary>
        private void seperate_col(int cols, AxHwpCtrl axHwpCtrl)
        {
            split_cell(0, cols, axHwpCtrl);
        }

        /// <summary>
        /// Splits the selected cells into rows rows without adding columns.
        /// </summary>
        private void seperate_row(int rows, AxHwpCtrl axHwpCtrl)
        {
            split_cell(rows, 0, axHwpCtrl);
        }

        /// <summary>
        /// 골라 둔 줄의 셀을 cols칸으로 나누고 너비를 고르게 한다.
        /// </summary>
        private void seperate_cellline(AxHwpCtrl axHwpCtrl, int cols)
        {
            split_cell(0, cols, axHwpCtrl);
            // Evens the widths after the split so that the new columns share the original width.
            axHwpCtrl.Run("TableDistributeCellWidth");
        }

        /// <summary>
        /// 누름틀 셀의 안 여백(hunit). -1은 그대로 둔다.
        /// </summary>
        private void set_table_cell_margin(string fieldname, int left, int right, int top, int bottom, AxHwpCtrl axHwpCtrl)
        {
            axHwpCtrl.MoveToField(fieldname);
            // The margins go into the "Cell" item set inside a "Table" set, which is then assigned
            // to CellShape.
            DHwpParameterSet table = (DHwpParameterSet)axHwpCtrl.CreateSet("Table");
            DHwpParameterSet cell = (DHwpParameterSet)table.CreateItemSet("Cell", "Cell");
            // HasMargin must be 1, otherwise the cell uses the table's margins and the values
            // below have no effect.
            cell.SetItem("HasMargin", 1);
            string[] items = { "MarginLeft", "MarginRight", "MarginTop", "MarginBottom" };
            int[] values = { left, right, top, bottom };
            // Only values other than -1 are written. For example, (-1, -1, 100, 100) changes only
            // the top and bottom margins.
            for (int i = 0; i < 4; i++) if (values[i] != -1) cell.SetItem(items[i], values[i]);
            // Assigning CellShape applies the margins to the cell the caret is in after
            // MoveToField.
            axHwpCtrl.CellShape = table;
        }

        /// <summary>
        /// printhml.ini [gyangsic] titlecell에 따라 양식의 제목 줄을 지운다: "1" 대문(##0) 줄, "2" 표 제목(##1) 줄, "3" 둘 다.
        /// </summary>
        private void dell_titelcell(AxHwpCtrl axHwpCtrl)
        {
            // Reads the setting on every call, so a change to printhml.ini takes effect on the
            // next form built.
            string jj = IniControl.getIni(".\\printhml.ini", "gyangsic", "titlecell");
            // Any other value, including "" when the key is absent, leaves the title rows as they
            // are.
            if (jj == "1" || jj == "2" || jj == "3") dell_headsell_old(jj, axHwpCtrl);
        }

        /// <summary>
        /// Parameterless overload that works on the form's own axHwpCtrl1 control.
        /// </summary>
        private void dell_titelcell()
        {
            dell_titelcell(axHwpCtrl1);
        }

        /// <summary>
        /// 클립보드의 것을 문서 맨 앞(fieldname이 있으면 그 누름틀)에 붙인다.
        /// </summary>
        private void paste_clipboard_top(string fieldname, AxHwpCtrl axHwpCtrl)
        {
            // With no field name the paste goes to the start of the document. Otherwise it goes
            // into the named field.
            if (fieldname == "") axHwpCtrl.Run("MoveDocBegin");
            else axHwpCtrl.MoveToField(fieldname);
            axHwpCtrl.Run("Paste");
        }

        /// <summary>
        /// 양식의 대문 표(fieldname이 ""이면 ##0이 든 표)를 지운다. 붙여 넣은 제목이 그 자리를 대신한다.
        /// </summary>
        private void dell_table_top(string fieldname, AxHwpCtrl axHwpCtrl)
        {
            // If the field (##0 by default) does not exist, this returns without changing
            // anything.
            if (!axHwpCtrl.MoveToField(fieldname == "" ? "##0" : fieldname)) return;
            // Starts a cell block at the field. The two extend steps widen it from that single
            // cell before TableDeleteRow removes the selected rows.
            axHwpCtrl.Run("TableCellBlock");
            axHwpCtrl.Run("TableCellBlockExtend");
            axHwpCtrl.Run("TableCellBlockExtend");
            axHwpCtrl.Run("TableDeleteRow");
        }

        #endregion

        #region 표 채우기(make_line_set_field_load_db3m)의 양식별 갈래

        /// <summary>
        /// 시간표 칸. 칸 안의 여러 배정은 줄을 바꿔 쓴 그대로 둔다.
        /// </summary>
        private bool make_line_set_field_load_db3m_btimetj(List<string> dbarr, string hwpfile, string open_file, List<string> st_old, List<string> st_new, bool adjust_height, int downnum, string hap_colume, string thickline, string adjcolnumidx, string savefilename, List<string> insertfile_inbookmark, List<string> dellbookmark, bool past_clipboard, bool delet_pasted, string adjust_paperblank, bool adjust_tablewidth, string jgiho, string bookmarkfiledir, List<string> st_old2, List<string> st_new2, int maxpage, AxHwpCtrl axHwpCtrl, string yname, Graphics g, List<string> dellfield, bool is_hapsell)
        {
            // Passes every argument straight through, with no post-processing and no separate
            // finish_filled call.
            return make_line_set_field_load_db3m(dbarr, hwpfile, open_file, st_old, st_new, adjust_height, downnum, hap_colume, thickline, adjcolnumidx, savefilename, insertfile_inbookmark, dellbookmark, past_clipboard, delet_pasted, adjust_paperblank, adjust_tablewidth, jgiho, bookmarkfiledir, st_old2, st_new2, maxpage, axHwpCtrl, yname, g, dellfield, is_hapsell);
        }

        /// <summary>
        /// 세로형 학사일정표: 표를 채운 뒤 daykinds(첫 줄은 머리)의 칸 종류대로 바탕을 칠한다. 전일행사("6")는 옅은 파랑,
        /// 수업이 없는 날(sm_md_haksa bcolor 8~13, 30)은 회색.
        /// </summary>
        private bool make_line_set_field_load_db3m_haksa_s(List<string> dbarr, string hwpfile, string open_file, List<string> st_old, List<string> st_new, bool adjust_height, int downnum, string hap_colume, string thickline, string adjcolnumidx, string savefilename, List<string> insertfile_inbookmark, List<string> dellbookmark, bool past_clipboard, bool delet_pasted, string adjust_paperblank, bool adjust_tablewidth, string jgiho, string bookmarkfiledir, List<string> st_old2, List<string> st_new2, int maxpage, AxHwpCtrl axHwpCtrl, string yname, Graphics g, List<string> daykinds)
        {
            // Calls the core with no save name and no document number. Both are applied by
            // finish_filled only after the colouring below, so the saved file includes the
            // colours.
            bool ok = make_line_set_field_load_db3m(dbarr, hwpfile, open_file, st_old, st_new, adjust_height, downnum, hap_colume, thickline, adjcolnumidx, "", insertfile_inbookmark, dellbookmark, past_clipboard, delet_pasted, adjust_paperblank, adjust_tablewidth, "", bookmarkfiledir, st_old2, st_new2, maxpage, axHwpCtrl, yname, g, null);
            // Kinds 8–13 and 30 are the haksa colour codes that mark days with no classes.
            string[] noclass = { "8", "9", "10", "11", "12", "13", "30" };
            // Starts at 1 because the first daykinds entry is the header. Entry i maps to table
            // row i-1.
            for (int i = 1; i < daykinds.Count; i++)
            {
                // Each entry is one row of kinds separated by 'も', and position j is column j. For
                // example, entry 3 with "…も6" at position 2 colours field "2_2".
                string[] kinds = daykinds[i].Split('も');
                for (int j = 0; j < kinds.Length; j++)
                {
                    // "6" is tested first. A "6" cell is always blue even if another rule would
                    // have matched it.
                    if (kinds[j] == "6") set_field_backcolor(j + "_" + (i - 1), ColorTranslator.ToWin32(Color.PowderBlue), axHwpCtrl);
                    else if (noclass.Contains(kinds[j])) set_field_backcolor(j + "_" + (i - 1), ColorTranslator.ToWin32(Color.Gainsboro), axHwpCtrl);
                }
            }
            // If the core fill failed, && skips finish_filled, so nothing is tagged or saved.
            return ok && finish_filled(jgiho, savefilename, axHwpCtrl);
        }

        /// <summary>
        /// 주제통합 지도계획: 표를 채운 뒤 더 바꿀 글(exdae → exdae_nae, 대주제 이름)을 바꾼다.
        /// </summary>
        private bool make_line_set_field_load_db3m_jujaetong(List<string> dbarr, string hwpfile, string open_file, List<string> st_old, List<string> st_new, bool adjust_height, int downnum, string hap_colume, string thickline, string adjcolnumidx, string savefilename, List<string> insertfile_inbookmark, List<string> dellbookmark, bool past_clipboard, bool delet_pasted, string adjust_paperblank, bool adjust_tablewidth, string jgiho, string bookmarkfiledir, List<string> st_old2, List<string> st_new2, int maxpage, AxHwpCtrl axHwpCtrl, string yname, Graphics g, List<string> dellfield, bool is_hapsell, List<string> exdae, List<string> exdae_nae)
        {
            // The core call gets dellfield and is_hapsell, unlike the haksa and ytime variants,
            // which pass null.
            bool ok = make_line_set_field_load_db3m(dbarr, hwpfile, open_file, st_old, st_new, adjust_height, downnum, hap_colume, thickline, adjcolnumidx, "", insertfile_inbookmark, dellbookmark, past_clipboard, delet_pasted, adjust_paperblank, adjust_tablewidth, "", bookmarkfiledir, st_old2, st_new2, maxpage, axHwpCtrl, yname, g, dellfield, is_hapsell);
            // The replacement runs after the fill, so it also changes text that the fill inserted.
            replaceall_string(exdae, exdae_nae, axHwpCtrl);
            return ok && finish_filled(jgiho, savefilename, axHwpCtrl);
        }

        /// <summary>
        /// 반 시간표(표에서 읽은 것): 표를 채운 뒤 칸 오류가 적힌 주(errortexts, 줄마다)의 칸을 옅은 빨강으로 칠한다.
        /// </summary>
        private bool make_line_set_field_load_db3m_ytimeban(List<string> dbarr, string hwpfile, string open_file, List<string> st_old, List<string> st_new, bool adjust_height, int downnum, string hap_colume, string thickline, string adjcolnumidx, string savefilename, List<string> insertfile_inbookmark, List<string> dellbookmark, bool past_clipboard, bool delet_pasted, string adjust_paperblank, bool adjust_tablewidth, string jgiho, string bookmarkfiledir, List<string> st_old2, List<string> st_new2, int maxpage, AxHwpCtrl axHwpCtrl, string yname, Graphics g, List<string> errortexts, string syear, string subj_only, int gysi)
        {
            // Fills without saving so that the error colouring below is part of the saved file.
            bool ok = make_line_set_field_load_db3m(dbarr, hwpfile, open_file, st_old, st_new, adjust_height, downnum, hap_colume, thickline, adjcolnumidx, "", insertfile_inbookmark, dellbookmark, past_clipboard, delet_pasted, adjust_paperblank, adjust_tablewidth, "", bookmarkfiledir, st_old2, st_new2, maxpage, axHwpCtrl, yname, g, null);
            // errortexts has one entry per grid row, in the form made by
            // get_datagridview_list_errortext. Row i maps to table row i.
            for (int i = 0; i < errortexts.Count; i++)
            {
                string[] errs = errortexts[i].Split('も');
                for (int j = 0; j < errs.Length; j++)
                {
                    // Shifts columns by one (field j+1), because table column 0 is not a grid
                    // cell. A cell is coloured only when its error text is not empty.
                    if (errs[j] != "") set_field_backcolor((j + 1) + "_" + i, ColorTranslator.ToWin32(Color.MistyRose), axHwpCtrl);
                }
            }
            return ok && finish_filled(jgiho, savefilename, axHwpCtrl);
        }

        /// <summary>
        /// 연간시간표: 표(주, 기간, 수업일수, 요일·교시 칸, 비고)를 채운 뒤 weekkinds(주마다 요일·교시 칸의 수업일 종류 ailsu)로
        /// 수업이 없는 칸(방학, 휴업일 "8", "9", "11", "19")을 회색으로 칠한다.
        /// </summary>
        private bool make_line_set_field_load_db3m_ytime(List<string> dbarr, string hwpfile, string open_file, List<string> st_old, List<string> st_new, bool adjust_height, int downnum, string hap_colume, string thickline, string adjcolnumidx, string savefilename, List<string> insertfile_inbookmark, List<string> dellbookmark, bool past_clipboard, bool delet_pasted, string adjust_paperblank, bool adjust_tablewidth, string jgiho, string bookmarkfiledir, List<string> st_old2, List<string> st_new2, int maxpage, AxHwpCtrl axHwpCtrl, string yname, Graphics g, List<string> weekkinds, string syear, string hakgi, int maxperiod, List<string> open_files, bool ispyhy, bool issms)
        {
            // Fills without saving or tagging. finish_filled does both after the grey shading.
            bool ok = make_line_set_field_load_db3m(dbarr, hwpfile, open_file, st_old, st_new, adjust_height, downnum, hap_colume, thickline, adjcolnumidx, "", insertfile_inbookmark, dellbookmark, past_clipboard, delet_pasted, adjust_paperblank, adjust_tablewidth, "", bookmarkfiledir, st_old2, st_new2, maxpage, axHwpCtrl, yname, g, null);
            // Kinds 8, 9, 11 and 19 are the day kinds that get shaded as no-class periods.
            string[] noclass = { "8", "9", "11", "19" };
            for (int i = 0; i < weekkinds.Count; i++)
            {
                // Each week string keeps 10 slots per weekday, whatever maxperiod is.
                string[] kinds = weekkinds[i].Split('も');
                for (int d = 0; d < 5; d++)
                {
                    for (int p = 0; p < maxperiod; p++)
                    {
                        // k is the slot in the 10-per-day source layout. The field column skips
                        // the first three columns and packs maxperiod periods per day. Example:
                        // maxperiod 6, Wednesday (d=2), period index 3 gives k=23 and field
                        // "18_i".
                        int k = d * 10 + p;
                        // Short week strings are allowed. Slots past the end are simply not
                        // checked.
                        if (k < kinds.Length && noclass.Contains(kinds[k])) set_field_backcolor((3 + d * maxperiod + p) + "_" + i, ColorTranslator.ToWin32(Color.Gainsboro), axHwpCtrl);
                    }
                }
            }
            return ok && finish_filled(jgiho, savefilename, axHwpCtrl);
        }

        /// <summary>
        /// 학생 한 명의 교과별 성취 수준(표)과 그 밑의 학기말 종합 의견(누름틀 $$0, jonghap).
        /// </summary>
        private bool make_line_set_field_load_db3m_subjmal3(List<string> dbarr, string hwpfile, string open_file, List<string> st_old, List<string> st_new, bool adjust_height, int downnum, string hap_colume, string thickline, string adjcolnumidx, string savefilename, List<string> insertfile_inbookmark, List<string> dellbookmark, bool past_clipboard, bool delet_pasted, string adjust_paperblank, bool adjust_tablewidth, string jgiho, string bookmarkfiledir, List<string> st_old2, List<string> st_new2, int maxpage, AxHwpCtrl axHwpCtrl, string yname, Graphics g, List<string> dellfield, bool is_hapsell, string jonghap)
        {
            // Here jgiho goes to the core, so the core tags the first cell, and finish_filled
            // below is given "" so the tag is not applied twice.
            bool ok = make_line_set_field_load_db3m(dbarr, hwpfile, open_file, st_old, st_new, adjust_height, downnum, hap_colume, thickline, adjcolnumidx, "", insertfile_inbookmark, dellbookmark, past_clipboard, delet_pasted, adjust_paperblank, adjust_tablewidth, jgiho, bookmarkfiledir, st_old2, st_new2, maxpage, axHwpCtrl, yname, g, dellfield, is_hapsell);
            // Written after the table fill, so the comment field is not affected by the row
            // handling in the core.
            axHwpCtrl.PutFieldText("$$0", jonghap);
            return ok && finish_filled("", savefilename, axHwpCtrl);
        }

        /// <summary>
        /// 채운 뒤에 할 일(make_line_set_field_load_db3m의 끝과 같다): 첫 칸에 문서번호를 달고, 저장할 이름이 있으면 저장한다.
        /// </summary>
        private bool finish_filled(string jgiho, string savefilename, AxHwpCtrl axHwpCtrl)
        {
            // Tags the document only when a document number is given and the first cell field 0_0
            // exists. Otherwise this step is skipped.
            if (jgiho != "" && axHwpCtrl.MoveToField("0_0"))
            {
                // Renames field 0_0 to the document number, then also marks it with a bookmark of
                // the same name.
                axHwpCtrl.SetCurFieldName(jgiho);
                set_bookmark(jgiho, axHwpCtrl);
            }
            // An empty save name leaves the document open and unsaved in the control.
            if (savefilename != "") axHwpCtrl.SaveAs(savefilename);
            // Always returns true, so a caller's result depends only on the fill result that comes
            // before it.
            return true;
        }

        #endregion

        #region 합치기 폴더, 월간행사, 전체 반 자료

        /// <summary>
        /// 여러 문서를 하나로 합칠 때 그 문서들을 모을 빈 폴더(bin2/hap번호)를 새로 만든다. 못 만들면 "".
        /// </summary>
        private string make_hap_dir()
        {
            // Tries bin2/hap0 up to bin2/hap999 and takes the first name that does not exist yet,
            // so every call gets a new folder.
            for (int i = 0; i < 1000; i++)
            {
                string dir = "bin2/hap" + i;
                // An existing folder, which may still hold earlier documents, is skipped and never
                // reused.
                if (Directory.Exists(dir)) continue;
                try
                {
                    Directory.CreateDirectory(dir);
                    return dir;
                }
                catch
                {
                    // A failure to create the folder ends the search at once with "". Later
                    // numbers are not tried.
                    return "";
                }
            }
            // Reached only when hap0 to hap999 all exist.
            return "";
        }

        private void apply_month_hangsa()
        {
            // Uses "" as the folder, so sm_md.mdb is read from the working directory.
            apply_month_hangsa("");
        }

        /// <summary>
        /// 학교 월간행사를 넣은 학사일정(bin/sm_md.mdb)을 만든다: dbdir의 sm_md.mdb를 복사하고, 클라우드의 올해 학교 월간행사
        /// (ss_mhangsa, 학교 등록이 없으면 없음)를 그 날짜의 월간행사(huhangsa huha '11')로 더한다.
        /// </summary>
        private void apply_month_hangsa(string dbdir)
        {
            // Makes sure bin exists before the copy, because File.Copy does not create folders.
            Directory.CreateDirectory("bin");
            // Overwrites any earlier copy, so each call starts from the source database and events
            // added before are not doubled. dbdir must end with a separator, because the file name
            // is appended directly.
            File.Copy(dbdir.Replace('\\', '/') + "sm_md.mdb", "bin/sm_md.mdb", true);
            // Each record is a 'レ'-separated string from the cloud list.
            List<string> month_hangsa = new ss_mhangsa.Form1(1).load_mhangsa_fromwebdb_print(false);
            OleDbConnection Conn = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=bin\\sm_md.mdb");
            Conn.Open();
            foreach (string h in month_hangsa)
            {
                string[] f = h.Split('レ');
                // Records with fewer than seven fields are skipped, because f[3], f[5] and f[6]
                // are read below.
                if (f.Length < 7) continue;
                // f[6] is a comma list of eight-digit year-month-day values. Items of any other
                // length are skipped.
                foreach (string ymd in f[6].Split(','))
                {
                    if (ymd.Length != 8) continue;
                    // int.Parse drops leading zeros, so month "03" and day "02" become "3.2", the
                    // form stored in amd.
                    string mmdd = int.Parse(ymd.Substring(4, 2)) + "." + int.Parse(ymd.Substring(6, 2));
                    OleDbCommand day = new OleDbCommand("Select mdno, ay, atweek From sm_md_haksa Where amd = ?", Conn);
                    day.Parameters.AddWithValue("?", mmdd);
                    OleDbDataReader dr = day.ExecuteReader();
                    // A day that has no row in sm_md_haksa gets no event.
                    if (dr.Read())
                    {
                        // OleDb placeholders are positional, so the values added below must follow
                        // this column order: huno, shmd, huyear, huweek, nayoung, yuil.
                        OleDbCommand ins = new OleDbCommand("insert into huhangsa (huno, shmd, huchasi, huha, huyear, huweek, nayoung, yuil) values (?, ?, '', '11', ?, ?, ?, ?)", Conn);
                        // Uses mdno for huno, the short date for shmd, f[5] for huyear, atweek for
                        // huweek, f[3] for nayoung and ay for yuil.
                        foreach (object v in new object[] { dr[0], mmdd, f[5], dr[2], f[3], dr[1] }) ins.Parameters.AddWithValue("?", v);
                        ins.ExecuteNonQuery();
                    }
                    // The reader is closed after each day because the same connection runs the
                    // next query.
                    dr.Close();
                }
            }
            Conn.Close();
        }

        /// <summary>
        /// 학년(syear, "0"은 모든 학년)의 모든 반 자료를 클라우드에서 allban 폴더로 받는다(db_out_in의 download_bandb). 받은 파일 이름
        /// ("학년_반")들을 돌려주고, 받지 못하면 null. jundam이면 전담 자료도, confirm_baninfo이면 받을 반을 먼저 보이고, unzip이면 allban2에 푼다.
        /// </summary>
        private List<string> downweb_allbandb(string syear, bool jundam, bool confirm_baninfo, bool unzip)
        {
            List<string> files;
            db_out_in.Form1 f = new db_out_in.Form1(1);
            // With unzip the downloaded files are also unpacked to allban2. Otherwise "" is passed
            // as the target folder.
            bool ok = f.download_bandb(syear, out files, unzip ? "allban2" : "", jundam, confirm_baninfo);
            // Disposes the helper form once the download is finished, whatever the result.
            f.Dispose();
            // A failed download gives null, not an empty list, so callers must check for null.
            return ok ? files : null;
        }

        #endregion

        #region 변환 함수

        /// <summary>
        /// Delegates to g_siilsu_get and builds a fresh instance of that form on each call.
        /// </summary>
        private string conv_2num(string a)
        {
            return new g_siilsu_get.Form1(1).conv_2num(a);
        }

        /// <summary>
        /// Same delegation as conv_2num, for three digits.
        /// </summary>
        private string conv_3num(string n)
        {
            return new g_siilsu_get.Form1(1).conv_3num(n);
        }

        private string fix_num_two(string n)
        {
            // Same result as conv_2num.
            return conv_2num(n);
        }

        private string conv_isnum_string(string aa)
        {
            // Delegates to db_out_in's converter, using a new instance each call.
            return new db_out_in.Form1(1).conv_isnum_string(aa);
        }

        private string conv_mmddlong_mmdd(string mmdd)
        {
            // Delegates to g_siilsu_get, using a new instance each call.
            return new g_siilsu_get.Form1(1).conv_mmddlong_mmdd(mmdd);
        }

        private string conv_dangi_mmdd2(string mmdd)
        {
            // Delegates to g_siilsu_get, using a new instance each call.
            return new g_siilsu_get.Form1(1).conv_dangi_mmdd2(mmdd);
        }

        private string get_yungansuupsisu(string h1, string h2)
        {
            // Passes both arguments through unchanged to g_siilsu_get.
            return new g_siilsu_get.Form1(1).get_yungansuupsisu(h1, h2);
        }

        private string junggam(int n)
        {
            // Delegates to g_siilsu_get's get_junggam.
            return new g_siilsu_get.Form1(1).get_junggam(n);
        }

        /// <summary>
        /// 요일의 자리, 월요일이 0.
        /// </summary>
        private int yuil_index_mon(string yuil)
        {
            // Relies on g_siilsu_get's yuilindex for the Monday-based position.
            return new g_siilsu_get.Form1(1).yuilindex(yuil);
        }

        /// <summary>
        /// 파일의 글, 파일이 없으면 "".
        /// </summary>
        private string get_fromfile(string file, Encoding encoding)
        {
            // A missing file gives "" instead of an exception. Read errors on an existing file are
            // not caught.
            return File.Exists(file) ? File.ReadAllText(file, encoding) : "";
        }

        /// <summary>
        /// "3.2"의 달이 3월부터 몇째(3월 0 ... 2월 11)인지.
        /// </summary>
        private int idx_month(string mmdd)
        {
            // Reads only the leading digits, so "3.2" gives 3 and "12.25" gives 12.
            int m = int.Parse(new string(mmdd.TakeWhile(char.IsDigit).ToArray()));
            // Shifts the school year to start in March: 3 gives 0, 12 gives 9, 1 gives 10, 2 gives
            // 11.
            return (m + 9) % 12;
        }

        /// <summary>
        /// 한 주의 요일·교시 칸(요일마다 10칸, 'も'로 이은 것)에서 요일마다 앞의 maxperiod칸만 남겨 칸마다 'も'를 붙여 잇는다.
        /// </summary>
        private string cut_6max(string week, int maxperiod)
        {
            // The source keeps 10 slots per weekday, five days, the same layout that
            // make_line_set_field_load_db3m_ytime reads.
            string[] cells = week.Split('も');
            StringBuilder sb = new StringBuilder();
            for (int d = 0; d < 5; d++)
            {
                // Keeps periods 0 to maxperiod-1 of each day and fills missing slots with "".
                // Every cell, including the last, is followed by 'も', so maxperiod 4 gives 20
                // cells and 20 separators.
                for (int p = 0; p < maxperiod; p++) sb.Append((d * 10 + p < cells.Length ? cells[d * 10 + p] : "") + "も");
            }
            return sb.ToString();
        }

        /// <summary>
        /// 과목 제목의 띄어쓰기: "창의적체험활동"은 "창의적 체험활동".
        /// </summary>
        private string fix_subjtitle(string subjname)
        {
            // The variant spelling "창의적체험할동" is rewritten too, and both end up as "창의적 체험활동".
            return subjname.Replace("창의적체험할동", "창의적 체험활동").Replace("창의적체험활동", "창의적 체험활동");
        }

        /// <summary>
        /// 문장 끝의 마침표를 하나로: 끝의 공백과 마침표를 떼고 "."을 붙인다. 빈 글은 그대로.
        /// </summary>
        private string fix_enddot(string nae)
        {
            // Strips trailing spaces, dots and line breaks together. For example, "했다.. \r\n"
            // becomes "했다".
            string t = nae.TrimEnd(' ', '.', '\r', '\n');
            // Text that was empty or held only those characters comes back as "", with no lone
            // ".".
            return t == "" ? t : t + ".";
        }

        /// <summary>
        /// 과목(sub) 진도표의 학기 시수: "○○시간".
        /// </summary>
        private string get_hakgisisu(string syear, string sub, OleDbConnection Conn_sj)
        {
            // Counts non-null sno rows in the table named sub. For example, 34 rows give "34시간".
            // The table name is put into the SQL text directly, in brackets.
            return new OleDbCommand("Select count(sno) From [" + sub + "]", Conn_sj).ExecuteScalar() + "시간";
        }

        /// <summary>
        /// 주(weekts)마다 과목 sub의 진도: [0] "성취기준も단원も학습내용も쪽も실시も누계も비고"(한 주의 여러 차시는 줄을 바꿔 잇는다),
        /// [1] 달, [2] 주.
        /// </summary>
        private List<string>[] get_subj_jindo_per_week(string sub, List<string> weekts, List<string> months, List<string> gigans, List<string> weeks, OleDbConnection Conn_sj)
        {
            // Three parallel lists, one entry per week: [0] the joined row, [1] the month, [2] the
            // week. months and weeks must be at least as long as weekts.
            List<string>[] ret = { new List<string>(), new List<string>(), new List<string>() };
            // The running total carries across weeks, so the "누계" column counts all lessons up to
            // and including each week.
            int nujuk = 0;
            for (int i = 0; i < weekts.Count; i++)
            {
                // One list for each selected column: sp3, sdan, ssub, sgs, stjun.
                List<string>[] cols = { new List<string>(), new List<string>(), new List<string>(), new List<string>(), new List<string>() };
                OleDbCommand cmd = new OleDbCommand("Select sp3, sdan, ssub, sgs, stjun From [" + sub + "] Where aweekt = ? order by sno", Conn_sj);
                cmd.Parameters.AddWithValue("?", weekts[i]);
                OleDbDataReader dr = cmd.ExecuteReader();
                int silsi = 0;
                while (dr.Read())
                {
                    // Empty values are skipped. Only the first two columns (standard and unit)
                    // drop repeats, so a unit taught over three lessons appears once while each
                    // lesson's content is kept.
                    for (int c = 0; c < 5; c++) if (dr[c].ToString() != "" && !(c < 2 && cols[c].Contains(dr[c].ToString()))) cols[c].Add(dr[c].ToString());
                    // Each row is one lesson, so silsi is the week's lesson count. For example, 3
                    // rows give 3, and nujuk grows by 3.
                    silsi++;
                }
                dr.Close();
                nujuk += silsi;
                // Several values in one column are joined with line breaks, so they stay in one
                // table cell.
                Func<int, string> col = c => string.Join("\r\n", cols[c]);
                // The row order is standard, unit, content, page, this week's count, running
                // total, remarks, which is the stjun column.
                ret[0].Add(col(0) + "も" + col(1) + "も" + col(2) + "も" + col(3) + "も" + silsi + "も" + nujuk + "も" + col(4));
                ret[1].Add(months[i]);
                ret[2].Add(weeks[i]);
            }
            return ret;
        }

        /// <summary>
        /// 대주제마다 소주제를 가를 기호(①②...): 대주제가 바뀌면 처음부터 다시 센다.
        /// </summary>
        private string get_sojujae_gubun_giho(string daejujae)
        {
            // The list is shared state: element [0] is the current major topic, and each later
            // element counts one minor topic. A different topic resets the count.
            if (daejujae_gubun_giho.Count == 0 || daejujae_gubun_giho[0] != daejujae)
            {
                daejujae_gubun_giho.Clear();
                daejujae_gubun_giho.Add(daejujae);
            }
            daejujae_gubun_giho.Add("");
            // Once the topic and its first marker are added, Count is 2, giving '①'. The next call
            // for the same topic gives '②', and so on.
            return ((char)('①' + daejujae_gubun_giho.Count - 2)).ToString();
        }

        /// <summary>
        /// 단원 뒤에 붙일 차시: show가 "1"이면 " (n차시)", 아니면 "".
        /// </summary>
        private string f_wchasi(string chasi, string show)
        {
            // Example: chasi "3" with show "1" gives " (3차시)". An empty chasi or any other show
            // value gives "".
            return show == "1" && chasi != "" ? " (" + chasi + "차시)" : "";
        }

        /// <summary>
        /// 주제통합 줄(jujaetong_nae의 한 줄)의 비고 칸: show가 "1"이면 { 성취기준, "성취기준" }, 아니면 { 비고, "비고" }.
        /// 둘째 것은 양식의 "비고" 머리 글을 바꿀 글이다.
        /// </summary>
        private string[] get_bigonae(string[] arr, string show)
        {
            // arr must have at least 11 items when show is "1", because index 10 holds the
            // achievement standard. Otherwise the last item is used.
            return show == "1" ? new[] { arr[10], "성취기준" } : new[] { arr[arr.Length - 1], "비고" };
        }

        /// <summary>
        /// 수행평가 단계(suh.ini [suhang] dangae, 쉼표로 나눔; 없으면 "상,중,하")를 '-'로 이은 것.
        /// </summary>
        private string get_suhdan()
        {
            // Reads the ini file on every call, so an edited dangae is used at once.
            string d = IniControl.getIni(".\\suh.ini", "suhang", "dangae");
            // Stores the levels in suh_pungga_dangae as a side effect, so other code can read the
            // same list.
            suh_pungga_dangae = (d == "" ? "상,중,하" : d).Split(',');
            // Example: the default "상,중,하" gives "상-중-하".
            return string.Join("-", suh_pungga_dangae);
        }

        #endregion

        #region 시간표 격자(DataGridView)

        /// <summary>
        /// 시간표 격자의 하루 교시 수: 엿새(월~토)의 칸으로 나눈다.
        /// </summary>
        private int get_maxgysi_by_dg890(DataGridView dg)
        {
            // Integer division. For example, 36 columns give 6 periods, and any remainder columns
            // are ignored.
            return dg.ColumnCount / 6;
        }

        /// <summary>
        /// 격자의 줄들([0], get_datagridview_list와 같다), 줄마다 칸 오류 글([1], 'も'로), 과목 칸들([2], tchmode일 때만;
        /// subj_only가 ""이 아니면 그 과목만). gysi는 하루 교시 수.
        /// </summary>
        private List<string>[] get_datagridview_list_errortext(DataGridView dg, bool addfirst_row, bool addfirst_rowhead, string subj_only, bool tchmode, int gysi)
        {
            // [0] comes from get_datagridview_list, while [1] and [2] are filled by the loop
            // below.
            List<string>[] ret = { get_datagridview_list(dg, addfirst_row, addfirst_rowhead), new List<string>(), new List<string>() };
            // Leaves out the blank new-row placeholder when the grid allows adding rows, so [1]
            // has one entry per real row.
            int rowcount = dg.AllowUserToAddRows ? dg.Rows.Count - 1 : dg.Rows.Count;
            for (int i = 0; i < rowcount; i++)
            {
                List<string> errs = new List<string>();
                // Reads at most gysi*6 columns, that is six days of gysi periods, even when the
                // grid has more.
                for (int j = 0; j < dg.ColumnCount && j < gysi * 6; j++)
                {
                    // Keeps empty error texts too, so positions in the joined string still match
                    // column indexes.
                    errs.Add(dg[j, i].ErrorText);
                    string v = dg[j, i].FormattedValue.ToString();
                    // Collects subject cells only in tchmode. When subj_only is set, only cells
                    // equal to it are kept.
                    if (tchmode && v != "" && (subj_only == "" || v == subj_only)) ret[2].Add(v);
                }
                // One 'も'-joined entry per row. This is the input that
                // make_line_set_field_load_db3m_ytimeban reads as errortexts.
                ret[1].Add(string.Join("も", errs));
            }
            return ret;
        }

        #endregion
    }
}
