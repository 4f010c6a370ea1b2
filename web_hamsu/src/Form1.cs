using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using dravalio.kju_zip_class;
using dravalio.schoolmaster.inicls;

namespace dravalio.web_hamsu
{
    /// <summary>
    /// 클라우드(파일 서버) 자료 올리기, 내려받기, 목록, 지우기, 복사, 작은 글 파일. 서버 주소는 inis.ini [server] url,
    /// 서버 쪽 경로는 그 아래의 "폴더/파일 이름"이다. 실패하면 false, "ロ", ["ロ"]를 돌려준다.
    /// 시각은 서버의 시각(응답의 Date, Last-Modified)을 이 컴퓨터의 시간대로 바꾼 것이다.
    /// 주고받는 동안 창은 띄우지 않고, 성공과 실패의 알림은 부르는 쪽이 띄운다.
    /// </summary>
    public class Form1 : Form
    {
        public Form1()
        {
        }

        public Form1(int mode)
        {
        }

        /// <summary>
        /// 이 창을 띄울 때 화면 가운데에 둔다.
        /// </summary>
        public bool Center_position
        {
            set { if (value) StartPosition = FormStartPosition.CenterScreen; }
        }

        /// <summary>
        /// 학년공유 폴더(inis.ini [server] gong_time)의 "gumjung" 글 파일: 검정 교과서 설정 "A_B_C_D". 없거나 실패하면 "ロ".
        /// </summary>
        public string gumjung_webnae
        {
            get
            {
                try { return Encoding.UTF8.GetString(send("GET", IniControl.getIni(".\\inis.ini", "server", "gong_time") + "gumjung", null, null, out _)); }
                catch { return "ロ"; }
            }
        }

        /// <summary>
        /// 서버에 파일이 있으면 true. 서버가 없다고 답할 때(404)만 false이고, 접속에 실패하면 있는지 모르므로 true다.
        /// </summary>
        public bool file_exist(string srvPath)
        {
            try
            {
                send("HEAD", srvPath, null, null, out _);
                return true;
            }
            catch (WebException e)
            {
                return !(e.Response is HttpWebResponse r && r.StatusCode == HttpStatusCode.NotFound);
            }
        }

        /// <summary>
        /// srvDir+srvName을 localDir+localName으로 내려받는다. unzip이면 받은 압축 파일을 zipPw로 localDir에 풀고 압축 파일은 남기지 않는다.
        /// </summary>
        public bool down_one_file_fromweb(string srvDir, string localDir, string srvName, string localName, bool unzip, string zipPw)
        {
            string zip = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            try
            {
                byte[] data = send("GET", srvDir + srvName, null, null, out _);
                string dir = localDir.Replace('\\', '/');
                Directory.CreateDirectory(dir);
                if (!unzip)
                {
                    File.WriteAllBytes(Path.Combine(dir, localName), data);
                    return true;
                }
                File.WriteAllBytes(zip, data);
                return new kju_zip().unzip_files(zip, dir, zipPw);
            }
            catch
            {
                return false;
            }
            finally
            {
                File.Delete(zip);
            }
        }

        /// <summary>
        /// srvDir의 파일들을 하나씩 내려받는다(down_one_file_fromweb). 하나라도 실패하면 false.
        /// </summary>
        public bool down_file_fromweb(string srvDir, string localDir, List<string> srvNames, List<string> localNames, bool unzip, string zipPw)
        {
            return down_file_fromweb(srvNames.ConvertAll(n => srvDir), localDir, srvNames, localNames, unzip, zipPw);
        }

        /// <summary>
        /// 파일마다 서버 폴더가 다르다. 실패한 파일이 있어도 나머지는 받고 false를 돌려준다.
        /// </summary>
        public bool down_file_fromweb(List<string> srvDirs, string localDir, List<string> srvNames, List<string> localNames, bool unzip, string zipPw)
        {
            bool ok = true;
            for (int i = 0; i < srvNames.Count; i++)
            {
                ok &= down_one_file_fromweb(srvDirs[i], localDir, srvNames[i], localNames[i], unzip, zipPw);
            }
            return ok;
        }

        /// <summary>
        /// 로컬 파일들을 이름 그대로 srvDir에 올린다.
        /// </summary>
        public bool up_file(string srvDir, List<string> localFiles, string progressMsg, string okMsg)
        {
            try
            {
                foreach (string f in localFiles)
                {
                    string local = f.Replace('\\', '/');
                    send("PUT", srvDir + Path.GetFileName(local), File.ReadAllBytes(local), null, out _);
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 로컬 파일들을 zipPw 암호로 한 압축 파일에 묶어 srvDir+srvNames[0]으로 올린다.
        /// </summary>
        public bool up_file_zip(string srvDir, List<string> localFiles, string zipPw, List<string> srvNames, bool showUI, string progressMsg, string okMsg)
        {
            string zip = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            try
            {
                if (!new kju_zip().zip_files(localFiles.ToArray(), zip, zipPw)) return false;
                send("PUT", srvDir + srvNames[0], File.ReadAllBytes(zip), null, out _);
                return true;
            }
            catch
            {
                return false;
            }
            finally
            {
                File.Delete(zip);
            }
        }

        /// <summary>
        /// webup 폴더에 옮겨 둔 파일들로 up_file_zip을 한다.
        /// </summary>
        public bool up_file_zip_from_webdup(string srvDir, List<string> webupNames, string zipPw, List<string> srvNames, bool showUI, string progressMsg, string okMsg)
        {
            return up_file_zip(srvDir, webupNames.ConvertAll(n => "webup/" + n), zipPw, srvNames, showUI, progressMsg, okMsg);
        }

        public bool del_file(string srvDir, string name)
        {
            try
            {
                send("DELETE", srvDir + name, null, null, out _);
                return true;
            }
            catch
            {
                return false;
            }
        }

        public void del_files_noform(string srvDir, List<string> names)
        {
            foreach (string n in names) del_file(srvDir, n);
        }

        /// <summary>
        /// 서버 안에서 복사한다(같은 이름은 덮어쓴다). 실패하면 예외.
        /// </summary>
        public void copy_file(string srvFrom, string srvTo)
        {
            send("COPY", srvFrom, null, srvTo, out _);
        }

        /// <summary>
        /// 덮어쓰기 전에 srvFile을 srvDir+backupPrefix+서버시각(yyyyMMddHHmmss)으로 복사해 둔다. 파일이 없거나 실패하면 예외.
        /// </summary>
        public void bakcup_cloudfile_noloadingform(string srvFile, string srvDir, string backupPrefix)
        {
            send("HEAD", srvFile, null, null, out WebHeaderCollection h);
            copy_file(srvFile, srvDir + backupPrefix + time(h["Date"]).ToString("yyyyMMddHHmmss"));
        }

        /// <summary>
        /// 서버의 작은 글 파일을 text(UTF-8)로 쓴다.
        /// </summary>
        public bool edit_web_textfile_withoutform(string srvPath, string text)
        {
            try
            {
                send("PUT", srvPath, Encoding.UTF8.GetBytes(text), null, out _);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 글 파일의 "내용^고친 시각(yyyy-MM-dd HH:mm:ss)". 없거나 실패하면 "ロ".
        /// </summary>
        public string get_web_textfile_time(string srvPath)
        {
            try
            {
                string text = Encoding.UTF8.GetString(send("GET", srvPath, null, null, out WebHeaderCollection h));
                return text + "^" + time(h["Last-Modified"]).ToString("yyyy-MM-dd HH:mm:ss");
            }
            catch
            {
                return "ロ";
            }
        }

        /// <summary>
        /// srvDir의 파일 이름들. 실패하면 ["ロ"].
        /// </summary>
        public List<string> load_filename_from_web(string srvDir)
        {
            List<Match> files = listing(srvDir, out _);
            if (files == null) return new List<string> { "ロ" };
            return files.ConvertAll(m => Regex.Unescape(m.Groups[1].Value));
        }

        /// <summary>
        /// 0번은 서버의 지금 시각(yyyyMMddHHmmss), 그 뒤는 srvDir의 파일 이름들. 실패하면 ["ロ"].
        /// </summary>
        public List<string> load_filename_nowtime_from_web_noform(string srvDir)
        {
            List<Match> files = listing(srvDir, out WebHeaderCollection h);
            if (files == null) return new List<string> { "ロ" };
            List<string> names = files.ConvertAll(m => Regex.Unescape(m.Groups[1].Value));
            names.Insert(0, time(h["Date"]).ToString("yyyyMMddHHmmss"));
            return names;
        }

        /// <summary>
        /// srvDir의 "파일 이름^올린 시각(yyyy-MM-dd HH:mm:ss)"들. 실패하면 ["ロ"].
        /// </summary>
        public List<string> load_filename_time_from_web(string srvDir)
        {
            List<Match> files = listing(srvDir, out _);
            if (files == null) return new List<string> { "ロ" };
            return files.ConvertAll(m => Regex.Unescape(m.Groups[1].Value) + "^" + time(m.Groups[2].Value).ToString("yyyy-MM-dd HH:mm:ss"));
        }

        /// <summary>
        /// 서버 폴더의 JSON 목록에서 파일 항목들(1: 이름, 2: 고친 시각). 폴더가 없으면 빈 목록, 접속에 실패하면 null.
        /// </summary>
        private List<Match> listing(string srvDir, out WebHeaderCollection h)
        {
            string json;
            try
            {
                json = Encoding.UTF8.GetString(send("GET", srvDir, null, null, out h));
            }
            catch (WebException e) when (e.Response is HttpWebResponse r && r.StatusCode == HttpStatusCode.NotFound)
            {
                h = r.Headers;
                return new List<Match>();
            }
            catch
            {
                h = null;
                return null;
            }
            List<Match> files = new List<Match>();
            foreach (Match m in Regex.Matches(json, "\"name\":\"((?:[^\"\\\\]|\\\\.)*)\", \"type\":\"file\", \"mtime\":\"([^\"]*)\""))
            {
                files.Add(m);
            }
            return files;
        }

        /// <summary>
        /// HTTP 요청 하나. 응답 본문을 돌려주고, 2xx가 아니거나 접속에 실패하면 WebException.
        /// destination이 있으면 서버 안의 그 경로로 복사한다(COPY).
        /// 요청이 서버에 다 간 뒤에도 Mono는 바쁠 때 본문 쓰기를 "Operation aborted"로 끝내므로, 연결이 끊어진 요청은 한 번 더 보낸다
        /// (같은 요청을 두 번 보내도 결과는 같다). 서버에 닿지 못하면(ConnectFailure) 다시 보내지 않는다.
        /// </summary>
        private byte[] send(string method, string srvPath, byte[] body, string destination, out WebHeaderCollection headers, bool again = true)
        {
            if (again)
            {
                try { return send(method, srvPath, body, destination, out headers, false); }
                catch (Exception e) when (e is IOException || e is WebException w && w.Response == null && w.Status != WebExceptionStatus.ConnectFailure) { }
            }
            HttpWebRequest req = (HttpWebRequest)WebRequest.Create(url(srvPath));
            req.Method = method;
            if (destination != null)
            {
                req.Headers["Destination"] = url(destination);
                req.Headers["Overwrite"] = "T";
            }
            if (body != null)
            {
                req.ContentLength = body.Length;
                using (Stream s = req.GetRequestStream()) s.Write(body, 0, body.Length);
            }
            using (HttpWebResponse res = (HttpWebResponse)req.GetResponse())
            using (MemoryStream ms = new MemoryStream())
            {
                res.GetResponseStream().CopyTo(ms);
                headers = res.Headers;
                return ms.ToArray();
            }
        }

        private static string url(string srvPath)
        {
            string[] parts = srvPath.Split('/');
            for (int i = 0; i < parts.Length; i++) parts[i] = Uri.EscapeDataString(parts[i]);
            return IniControl.getIni(".\\inis.ini", "server", "url").TrimEnd('/') + "/" + string.Join("/", parts);
        }

        private static DateTime time(string httpDate)
        {
            return DateTime.Parse(httpDate, CultureInfo.InvariantCulture);
        }
    }
}
