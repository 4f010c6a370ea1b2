using System;
using System.Drawing;
using System.Windows.Forms;

namespace dravalio.schoolmaster.edjindo2_form2
{
    /// <summary>
    /// 창체 진도표 창의 알림, 클라우드 전 저장, 출력, 그리고 교과 진도표(edjindo2_form.edjindo)의 것을 쓰는
    /// 창 위치, 사용자 폴더 복사, 차시 늘리기·합치기.
    /// </summary>
    public partial class edjindo
    {
        private void show_popup_message(string aa, kjuclass.Form1.image_selection icon)
        {
            kjuclass.Form1 form = new kjuclass.Form1(1, true, aa, "확 인", "아니오", "취소")
            {
                kju_image_view = true,
                kju_image = icon,
                kju_Parent_location = Location,
                kju_Parent_size = Size,
                kju_X_move = -10
            };
            form.ShowDialog();
            form.Dispose();
        }

        private void set_cloude_buttonimage()
        {
            // 인터넷에 연결되어 있지 않으면 클라우드 단추 글자를 흐리게 보인다.
            button_cloud.ForeColor = smhamsu.Class1.IsConnectedToInternet() ? SystemColors.ControlText : SystemColors.GrayText;
        }

        private void load_regi()
        {
            edjindo2_form.edjindo.load_regi(this, RegSetting);
        }

        private void copy_db_to_user(string dbname)
        {
            edjindo2_form.edjindo.copy_db_to_user(dbname);
        }

        private void copy_db_form_user(string dbname)
        {
            edjindo2_form.edjindo.copy_db_form_user(dbname);
        }

        /// <summary>
        /// 클라우드에서 받기 전에 고친 것을 진도표에 적는다.
        /// </summary>
        private void save_cloud()
        {
            if (data_changed || jucha_changed)
            {
                save_db();
                set_chasi();
            }
        }

        /// <summary>
        /// 진도표를 저장한 뒤 row줄 차시를 두 차시로 나누고(교과 진도표의 twomake_selected_jindo) 다시 읽는다.
        /// </summary>
        private bool twomake_selected_jindo(string subj, int row, bool reload, string hakgi)
        {
            save_db();
            bool ok = new edjindo2_form.edjindo(1).twomake_selected_jindo(subj, get_hangsa_fix_sno(row) - 1, reload, hakgi);
            if (ok) reload_chasi();
            return ok;
        }

        /// <summary>
        /// 진도표를 저장한 뒤 row1, row2줄 차시를 앞 차시 하나로 합치고(교과 진도표의 hapchigi_selected_jindo) 다시 읽는다.
        /// 합친 내용이 nae_length자를 넘으면 합치지 않고 알린다.
        /// </summary>
        private bool hapchigi_selected_jindo(string subj, int row1, int row2, bool reload, int nae_length, string hakgi)
        {
            save_db();
            bool ok = new edjindo2_form.edjindo(1).hapchigi_selected_jindo(subj, get_hangsa_fix_sno(row1) - 1, get_hangsa_fix_sno(row2) - 1, reload, nae_length, hakgi);
            if (ok) reload_chasi();
            else show_popup_message("두 차시의 내용이 길어 합칠 수 없습니다.", kjuclass.Form1.image_selection.star);
            return ok;
        }

        private void reload_chasi()
        {
            load_data();
            set_sample_color();
            set_toolstrip_label();
            set_haldongsisu();
            data_changed = true;
            data_changed_timesave = true;
        }

        /// <summary>
        /// 창체 진도표 출력: 고친 것을 적고 지금 학기 창체 진도표를 교과지도계획(simple_hy)으로 찍는다. jubyul은 주별 양식(양식1)이다.
        /// </summary>
        private void save_sjindo(bool jubyul)
        {
            save_cloud();
            simple_hy.Form1 form = new simple_hy.Form1 { Text = jubyul ? "창체 주별 지도계획" : "창체 지도계획", Pjj_arg_year = ayear };
            form.Show();
            form.p_sjjindo(ayear + "レ" + get_hakgi() + "レ창체レ", "");
        }
    }
}
