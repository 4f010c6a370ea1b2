// TEMPORARY: the builders of issues 19 and 20; each is written there and removed from here
using System.Collections.Generic;
using System.Data.OleDb;
using System.Windows.Forms;

namespace dravalio.schoolmaster.simple_hy
{
    public sealed partial class Form1 : Form
    {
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

    }
}
