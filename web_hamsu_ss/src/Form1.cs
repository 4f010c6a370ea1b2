using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace dravalio.web_hamsu_ss
{
    /// <summary>
    /// 학교 일정(월간행사) 자료. 학교의 일정 서버는 여기 없으므로 일정은 클라우드 서버(web_hamsu.Form1과 같은 서버, 같은 주소 설정)에
    /// 학년도와 학교마다 글 파일 하나(iljung/학년도/학교번호)로 둔다. 일정은 'ヲ'로, 일정의 칸은 'レ'로 잇고 0번 칸은 일정 번호,
    /// 1번은 학교번호, 16번은 학년도다. 첨부 파일은 chum/ 아래에 있다. 실패하거나 자료가 없으면 "ロ"를 돌려준다.
    /// </summary>
    public class Form1 : web_hamsu.Form1
    {
        public Form1(int mode) : base(mode)
        {
        }

        /// <summary>
        /// 학년도 year, 학교 haksno의 일정 가운데 2번 칸이 bjj이고 7번 칸(분류)이 bunryu인 것들.
        /// </summary>
        public string ss_select_iljung_from_webdb(string year, string haksno, string bjj, string bunryu)
        {
            List<string> recs = read(path(year, haksno));
            if (recs == null) return "ロ";
            recs = recs.FindAll(r => { string[] f = r.Split('レ'); return f.Length > 7 && f[2] == bjj && f[7] == bunryu; });
            return recs.Count == 0 ? "ロ" : string.Join("ヲ", recs);
        }

        /// <summary>
        /// ss_select_iljung_from_webdb의 일정 가운데 출력할 것(10번 칸이 "1")들.
        /// </summary>
        public string ss_select_iljung_hangsaprint(string year, string haksno, string bjj, string bunryu)
        {
            string all = ss_select_iljung_from_webdb(year, haksno, bjj, bunryu);
            if (all == "ロ") return all;
            List<string> recs = all.Split('ヲ').Where(r => { string[] f = r.Split('レ'); return f.Length > 10 && f[10] == "1"; }).ToList();
            return recs.Count == 0 ? "ロ" : string.Join("ヲ", recs);
        }

        /// <summary>
        /// 일정들을 넣는다. 0번 칸은 그 파일의 다음 일정 번호로 바뀐다. 넣은 번호들을 ','로 이어 돌려준다.
        /// </summary>
        public string ss_insert_iljung_webdb(List<string> records)
        {
            List<string> nos = new List<string>();
            try
            {
                foreach (IGrouping<string, string> g in records.GroupBy(file))
                {
                    List<string> recs = read(g.Key);
                    if (recs == null) return "ロ";
                    int no = recs.Select(r => int.Parse(r.Split('レ')[0])).DefaultIfEmpty(0).Max();
                    foreach (string r in g)
                    {
                        no++;
                        recs.Add(no + r.Substring(r.IndexOf('レ')));
                        nos.Add(no.ToString());
                    }
                    if (!edit_web_textfile_withoutform(g.Key, string.Join("ヲ", recs))) return "ロ";
                }
            }
            catch
            {
                return "ロ";
            }
            return string.Join(",", nos);
        }

        /// <summary>
        /// 일정들(번호, 학교번호, 학년도 칸으로 찾는다)을 지운다.
        /// </summary>
        public string ss_delete_iljung_webdb(List<string> records)
        {
            foreach (IGrouping<string, string> g in records.GroupBy(file))
            {
                List<string> recs = read(g.Key);
                if (recs == null) return "ロ";
                List<string> nos = g.Select(r => r.Split('レ')[0]).ToList();
                recs.RemoveAll(r => nos.Contains(r.Split('レ')[0]));
                if (!edit_web_textfile_withoutform(g.Key, string.Join("ヲ", recs))) return "ロ";
            }
            return "";
        }

        /// <summary>
        /// 첨부 파일들을 서버 안에서 복사한다(받아서 새 경로로 올린다. 올리면 폴더도 생긴다). 두 목록은 'る'로 잇고 같은 차례끼리 짝이다.
        /// 복사하지 못한 파일은 건너뛴다.
        /// </summary>
        public void ss_copy_files(string srcPaths, string dstPaths)
        {
            string[] src = srcPaths.Split('る');
            string[] dst = dstPaths.Split('る');
            string tmp = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N")) + "/";
            for (int i = 0; i < src.Length; i++)
            {
                int s = src[i].LastIndexOf('/');
                int d = dst[i].LastIndexOf('/');
                string name = dst[i].Substring(d + 1);
                if (down_one_file_fromweb("chum/" + src[i].Substring(0, s + 1), tmp, src[i].Substring(s + 1), name, false, "0"))
                    up_file("chum/" + dst[i].Substring(0, d + 1), new List<string> { tmp + name }, "", "");
            }
            if (Directory.Exists(tmp)) Directory.Delete(tmp, true);
        }

        private static string path(string year, string haksno)
        {
            return "iljung/" + year + "/" + haksno;
        }

        private static string file(string record)
        {
            string[] f = record.Split('レ');
            return path(f[16], f[1]);
        }

        /// <summary>
        /// 파일의 일정들. 파일이 없으면 빈 목록, 읽지 못하면 null.
        /// </summary>
        private List<string> read(string srvPath)
        {
            string text = get_web_textfile_time(srvPath);
            if (text == "ロ") return file_exist(srvPath) ? null : new List<string>();
            text = text.Substring(0, text.LastIndexOf('^'));
            return text == "" ? new List<string>() : text.Split('ヲ').ToList();
        }
    }
}
