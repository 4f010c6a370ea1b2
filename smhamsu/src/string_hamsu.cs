using dravalio.schoolmaster.inicls;

namespace dravalio.schoolmaster.smhamsu
{
    /// <summary>
    /// 과목 기호 문자열의 확장 함수.
    /// </summary>
    public static class string_hamsu
    {
        /// <summary>
        /// 그 학년의 과목 이름: orid.ini [subj] 학년 목록에서 기호의 자리에 있는 [subjlong] 이름.
        /// 목록에 없으면 Class1.convert_to_fullname, 그것도 없으면 기호 그대로.
        /// </summary>
        public static string convert_to_fullname(this string subj, string ayear)
        {
            int i = System.Array.IndexOf(IniControl.getIni(@".\orid.ini", "subj", ayear).Split(','), subj);
            string[] longs = IniControl.getIni(@".\orid.ini", "subjlong", ayear).Split(',');
            if (i >= 0 && i < longs.Length && longs[i] != "") return longs[i];
            return Class1.convert_to_fullname(subj) ?? subj;
        }
    }
}
