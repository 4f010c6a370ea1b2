using System.Collections.Generic;
using System.Data.OleDb;
using System.Drawing;
using System.Linq;
using System.Net.NetworkInformation;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using dravalio.schoolmaster.inicls;

namespace dravalio.schoolmaster.smhamsu
{
    /// <summary>
    /// 부르는 폼의 자리와 크기를 받아 두는 도우미 폼(띄우지 않는다).
    /// </summary>
    public class Form_smhamsu : Form
    {
        public Form_smhamsu(int mode)
        {
        }

        public Form_smhamsu(int mode, Point location, Size size) : this(mode)
        {
            Location = location;
            Size = size;
        }

        /// <summary>
        /// 행사별 과목 배정(sm_md.mdb hangsasubj) 가운데 학사일정의 행사(huhangsa: 날짜, 차시, 학년)가 없어진 것을 지운다.
        /// </summary>
        public void check_hangsasunj_huhangsa()
        {
            OleDbConnection con = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=sm_md.mdb");
            con.Open();
            new OleDbCommand("delete from hangsasubj where not exists (select huno from huhangsa where huhangsa.shmd = hangsasubj.ahmd " +
                "and huhangsa.huchasi = hangsasubj.huchasi and huhangsa.huyear = hangsasubj.huyear)", con).ExecuteNonQuery();
            con.Close();
        }

        /// <summary>
        /// 개인 DB 암호 확인: "2"이면 전담 진도표를 만들 수 있다. 사용자 등록 서버의 답이라 쓸 수 없으므로(대역) 언제나 "0".
        /// </summary>
        public string gaedb_amho_search()
        {
            return "0";
        }

        /// <summary>
        /// 작년 시수 파일(gsisup.mdb)을 서버에서 lastyear 폴더로 내려받으면 true. 서버 일은 로그인한 뒤에만 한다.
        /// 로그인 서버는 쓸 수 없으므로(대역) 로그인 확인에서 멈추고 언제나 false다. 내려받기는 클라우드 쪽(web_hamsu)의 일이다.
        /// </summary>
        public bool download_lastyear_file_sisu(bool show)
        {
            new Class1().loginuserok();
            return false;
        }

        /// <summary>
        /// 작년 반 자료: 클라우드의 ayear학년 폴더(ban/학년/)에 있는 반 백업(b_반) 가운데 올해 학년도(inis.ini [ayear] ayear,
        /// 3월 1일에 시작) 전에 올린 것들의 "이름^올린 시각(yyyy-MM-dd HH:mm:ss)". 없으면 빈 목록, 서버에 접속하지 못하면 null.
        /// kind는 1(반 자료)이다.
        /// </summary>
        public List<string> lastyear_bandb(string ayear, int kind)
        {
            dravalio.web_hamsu.Form1 web = new dravalio.web_hamsu.Form1(1);
            List<string> files = web.load_filename_time_from_web("ban/" + ayear + "/");
            web.Dispose();
            if (files.Count == 1 && files[0] == "ロ") return null;
            string start = IniControl.getIni(".\\inis.ini", "ayear", "ayear") + "-03-01";
            return files.Where(f => Regex.IsMatch(f, "^b_[^_^]+\\^") && string.CompareOrdinal(f.Split('^')[1], start) < 0).ToList();
        }

        /// <summary>
        /// 이 컴퓨터의 MAC 주소("00-11-22-33-44-55"). first이면 첫 네트워크 장치만, 아니면 모두 ','로 잇는다. 없으면 "".
        /// </summary>
        public string GetMacAddress(bool first)
        {
            List<string> macs = NetworkInterface.GetAllNetworkInterfaces()
                .Where(n => n.OperationalStatus == OperationalStatus.Up && n.NetworkInterfaceType != NetworkInterfaceType.Loopback)
                .Select(n => string.Join("-", n.GetPhysicalAddress().GetAddressBytes().Select(b => b.ToString("X2"))))
                .Where(m => m != "").ToList();
            if (first) return macs.FirstOrDefault() ?? "";
            return string.Join(",", macs);
        }
    }
}
