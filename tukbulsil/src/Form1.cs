using System.IO;
using System.Windows.Forms;
using dravalio.schoolmaster.inicls;

namespace dravalio.schoolmaster.tukbulsil
{
    /// <summary>
    /// 학교의 특별실·전담 배정표(관리자가 정해 클라우드에 올린 것). 배정표는 글 파일 "tukbulsil"로 클라우드의 학교 공유 폴더
    /// (inis.ini [server] gong_time)에 있다: 'ム'로 나눈 두 부분(특별실, 전담), 부분 안의 항목은 'コ', 항목의 칸은 'ヲ',
    /// 배정은 'レ', 배정 안의 요일·교시·학년·반은 '_'로 나눈다.
    /// </summary>
    public class Form1 : Form
    {
        public Form1(int mode)
        {
        }

        /// <summary>
        /// 클라우드의 배정표 글. 없거나 받지 못하면 "".
        /// </summary>
        public string load_tukbulsil_webdb()
        {
            web_hamsu.Form1 web = new web_hamsu.Form1(1);
            bool ok = web.down_one_file_fromweb(IniControl.getIni(".\\inis.ini", "server", "gong_time"), "bin2", "tukbulsil", "tukbulsil_web", false, "");
            web.Dispose();
            return ok ? File.ReadAllText("bin2/tukbulsil_web") : "";
        }
    }
}
