using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace dravalio.schoolmaster.g_siilsu_get
{
    /// <summary>
    /// 안전교육 7대 영역과 범교과 주제의 영역 목록. 파일(prt_db\jujae\anjun7, bum)의 한 줄이 한 영역이고
    /// "영역&lt;TAB&gt;주제レ주제&lt;TAB&gt;시수"다.
    /// </summary>
    public class pop_set_jujaea : Form
    {
        public pop_set_jujaea(int syear)
        {
        }

        /// <summary>
        /// 안전교육 7대 영역: { 영역, 주제('レ'로 이음), 시수 }.
        /// </summary>
        public List<string>[] get_anjun7_fromfile(bool all)
        {
            return read_file("prt_db/jujae/anjun7");
        }

        /// <summary>
        /// 범교과 주제: { 영역, 주제('レ'로 이음), 시수 }.
        /// </summary>
        public List<string>[] get_bum_fromfile(bool jungbunryu)
        {
            return read_file("prt_db/jujae/bum");
        }

        private static List<string>[] read_file(string file)
        {
            List<string>[] ret = { new List<string>(), new List<string>(), new List<string>() };
            if (!File.Exists(file)) return ret;
            foreach (string line in File.ReadAllLines(file, Encoding.UTF8))
            {
                if (line.Trim() == "") continue;
                string[] f = (line + "\t\t").Split('\t');
                for (int i = 0; i < 3; i++) ret[i].Add(f[i].Trim());
            }
            return ret;
        }
    }
}
