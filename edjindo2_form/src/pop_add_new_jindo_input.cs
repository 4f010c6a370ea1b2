using System.Collections.Generic;
using System.Data.OleDb;
using dravalio.schoolmaster.inicls;

namespace dravalio.schoolmaster.edjindo2_form
{
    /// <summary>
    /// 전담교사의 새로운 진도 추가: 새로운 진도 추가(pop_add_new_jindo)와 같되, 과목은 지금 고른 전담 진도표(sj.ini [subjindo] subj, 예 3국_2) 하나다.
    /// </summary>
    public class pop_add_new_jindo_input : pop_add_new_jindo
    {
        protected override List<string> get_tables(OleDbConnection Connsj)
        {
            return new List<string> { IniControl.getIni(".\\sj.ini", "subjindo", "subj") };
        }
    }
}
