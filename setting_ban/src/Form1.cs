// Stand-in for the school-registration lookup (the service can't be had): get_baninfo, the classes registered for
// the school, answers null every time, as on a failed lookup; no setting changes that.
using System.Collections.Generic;
using System.Windows.Forms;

namespace dravalio.schoolmaster.setting_ban
{
    public class Form1 : Form
    {
        public Form1(int mode) { }

        /// <summary>
        /// 학교에 등록된 반들: 0은 전담, 1~6은 학년. 등록 서버에 물어야 하는데 쓸 수 없으므로 언제나 null(가져오지 못함).
        /// </summary>
        public List<string>[] get_baninfo(bool a, bool b) { return null; }
    }
}
