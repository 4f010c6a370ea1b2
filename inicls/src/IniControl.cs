using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace dravalio.schoolmaster.inicls
{
    /// <summary>
    /// Windows 형식의 ini 파일 읽기/쓰기. 경로는 현재 폴더 기준이고 '\'도 구분자로 받는다.
    /// 섹션과 키는 대소문자를 가리지 않는다.
    /// </summary>
    public static class IniControl
    {
        /// <summary>
        /// 값을 읽는다. 파일, 섹션, 키가 없으면 ""(null 아님).
        /// </summary>
        public static string getIni(string file, string section, string key)
        {
            string path = conv_path(file);
            if (!File.Exists(path)) return "";

            bool insec = false;
            foreach (string line in File.ReadAllLines(path, Encoding.Default))
            {
                string t = line.Trim();
                if (t.StartsWith("["))
                {
                    insec = is_section(t, section);
                    continue;
                }
                if (insec && is_key(t, key)) return t.Substring(t.IndexOf('=') + 1).Trim();
            }
            return "";
        }

        /// <summary>
        /// 값을 쓴다. 파일이나 섹션이 없으면 만든다.
        /// </summary>
        public static void setIni(string file, string section, string key, string value)
        {
            string path = conv_path(file);
            List<string> lines = new List<string>();
            if (File.Exists(path)) lines.AddRange(File.ReadAllLines(path, Encoding.Default));

            int sec = lines.FindIndex(l => l.Trim().StartsWith("[") && is_section(l.Trim(), section));
            if (sec < 0)
            {
                lines.Add("[" + section + "]");
                lines.Add(key + "=" + value);
            }
            else
            {
                // 섹션 끝(다음 섹션 앞, 빈 줄 제외)에 넣거나 같은 키를 바꾼다.
                int last = sec;
                int i = sec + 1;
                for (; i < lines.Count && !lines[i].Trim().StartsWith("["); i++)
                {
                    if (is_key(lines[i].Trim(), key)) break;
                    if (lines[i].Trim() != "") last = i;
                }
                if (i < lines.Count && !lines[i].Trim().StartsWith("[")) lines[i] = key + "=" + value;
                else lines.Insert(last + 1, key + "=" + value);
            }
            File.WriteAllLines(path, lines.ToArray(), Encoding.Default);
        }

        private static bool is_section(string t, string section)
        {
            return t.EndsWith("]") && string.Equals(t.Substring(1, t.Length - 2).Trim(), section, StringComparison.OrdinalIgnoreCase);
        }

        private static bool is_key(string t, string key)
        {
            int eq = t.IndexOf('=');
            return eq > 0 && string.Equals(t.Substring(0, eq).Trim(), key, StringComparison.OrdinalIgnoreCase);
        }

        private static string conv_path(string file)
        {
            return file.Replace('\\', Path.DirectorySeparatorChar);
        }
    }
}
