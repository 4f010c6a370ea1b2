// TEMPORARY: the builders of issues 19 and 20; each is written there and removed from here
using System.Collections.Generic;
using System.Data.OleDb;
using System.Windows.Forms;

namespace dravalio.schoolmaster.simple_hy
{
    public sealed partial class Form1 : Form
    {
        // issue 19: hours checks
        public void p_sisucheck(string syear, int hakgi, string joung, string savefilename) { }
        public void p_sisucheck(string syear, int hakgi, string joung, bool showbanh, bool show_hangsasubj, bool showyear, bool view_banhak, bool except_banghakweek, bool start_2hak1, string savefilename) { }

        // issue 19: calendars and events
        public void p_hs_jhaksa(string syear, string savefilename) { }
        public void p_hangsa3_allyear(string savefilename, string syear, int hakgi) { }
        public void p_haksa_g(string syear, string hakgi, bool gg, string savefilename) { }

        // issue 19: timetables and hours
        public bool p_year_time(string syear, string hakgi, string savefilename) { return true; }
        public bool print_year_time_table(string syear, string hakgi, string savefilename) { return true; }
        public void p_btime(string syear, string hakgi, string savefilename) { }
        public void p_dong_year_table(string syear, string hakgi, string savefilename) { }
        public void p_year_table_t(string syear, string hakgi, string savefilename) { }
        public void p_year_table_t(string syear, string hakgi, string savefilename, string mmbname, string subj_only, OleDbConnection Conn_smmd, OleDbConnection Conn_y) { }
        public void p_year_table_selectban(string syear, string hakgi, string subj_only, string savefilename) { }
        public void p_year_table_jdnew_12hak(string savefilename, string subj, string dbdir) { }
        public void print_jttime(string savefilename) { }
        public void print_jundam_time_hyunghang(string savefilename) { }
        public void p_subj_sisu_nu(string syear, string hakgi, string savefilename) { }
        public void p_subj_sisu_nu(string syear, string hakgi, string savefilename, OleDbConnection Conn_smmd, OleDbConnection Conn_y) { }
        public void p_subj_sisu2_12hak(string syear, string savefilename) { }
        public void p_yuil_sisu_12hak(string syear, string savefilename) { }
        public void p_subj_sisu_jd(string dbpath, string hakgi, string savefilename, OleDbConnection Conn_smmd, OleDbConnection Conn_y) { }
        public void p_gsisup(string syear, string joung, bool on_hak, bool on_hak2, List<int>[][] hakgun_sisu, OleDbConnection Conng) { }
        public void p_dan(string syear, string savefilename) { }
        public void p_ygsisu(string savefilename) { }
        public void p_milsu(string syear, string savefilename) { }

        // issue 19: classes
        public void p_banp_tonggae2(string savefilename) { }
        public void p_banp(string savefilename) { }
        public void p_banp1(string savefilename) { }
        public void make_hwp_jundam_gipil(string arg1, string savefilename) { }

    }
}
