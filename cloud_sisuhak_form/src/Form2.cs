using System.Windows.Forms;
using dravalio.schoolmaster.inicls;

namespace dravalio.schoolmaster.cloud_sisuhak_form
{
    /// <summary>
    /// 교육과정자료(사용자 폴더)를 클라우드에 백업한다. 올리기는 자료관리(db_out_in)의 것을 쓴다.
    /// </summary>
    public class Form2 : Form
    {
        public Form2(int mode)
        {
        }

        /// <summary>
        /// 저장한 뒤의 자동 백업(ban/학년/b_반_a, 돌려 쓰는 ba_반_시각, mac_반). reason은 백업하는 까닭("… 저장 클릭")이다.
        /// showmessage이면 실패를 알린다.
        /// </summary>
        public void backup_db2(string reason, bool showmessage)
        {
            new db_out_in.Form1(1).auto_backupdb_cloud(showmessage);
        }

        /// <summary>
        /// 클라우드의 자료로 덮어쓰기 전에 user 폴더의 자료를 그 반의 일회용 백업(ban/학년/반/mybackup)으로 올려 둔다.
        /// 자동 백업(b_반_a)과 마지막 사용 기록(mac_반)은 건드리지 않는다.
        /// </summary>
        public void backup_db_auto(string user)
        {
            new db_out_in.Form1(1).backupdb_cloud_login_mybackup(IniControl.getIni(".\\usd.ini", "login", "ayear"), IniControl.getIni(".\\usd.ini", "login", "aban"), user);
        }
    }
}
