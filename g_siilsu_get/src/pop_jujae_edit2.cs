using System.Collections.Generic;
using System.Windows.Forms;

namespace dravalio.schoolmaster.g_siilsu_get
{
    /// <summary>
    /// 주제(범교과, 안전 영역) 편집 도우미.
    /// </summary>
    public class pop_jujae_edit2 : Form
    {
        public pop_jujae_edit2(int mode)
        {
        }

        /// <summary>
        /// 학습 내용의 주제 하나(jujae)가 목록에 있는지 빈칸을 빼고 견주어, 있으면 목록의 그 항목을 selectjj로 돌려준다.
        /// </summary>
        public bool is_contain_jujae(List<string> jjlist, string jujae, out string selectjj)
        {
            string key = jujae.Replace(" ", "");
            selectjj = jjlist.Find(j => j.Replace(" ", "") == key) ?? "";
            return key != "" && selectjj != "";
        }
    }
}
