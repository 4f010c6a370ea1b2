using System.Text;
using Ionic.Zip;

namespace dravalio.kju_zip_class
{
    /// <summary>
    /// 파일 압축과 풀기(DotNetZip). 암호 ""나 "0"은 암호 없음. 경로의 '\'도 구분자로 받는다.
    /// </summary>
    public class kju_zip
    {
        public bool zip_files(string[] files, string zipfile)
        {
            return zip_files(files, zipfile, "0");
        }

        /// <summary>
        /// 파일들을 폴더 없이 한 압축 파일에 넣는다.
        /// </summary>
        public bool zip_files(string[] files, string zipfile, string password)
        {
            try
            {
                using (ZipFile zip = new ZipFile { AlternateEncoding = Encoding.UTF8, AlternateEncodingUsage = ZipOption.AsNecessary })
                {
                    if (password != "" && password != "0") zip.Password = password;
                    foreach (string f in files) zip.AddFile(path(f), "");
                    zip.Save(path(zipfile));
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        public bool unzip_files(string zipfile, string todir)
        {
            return unzip_files(zipfile, todir, "0");
        }

        /// <summary>
        /// 압축 파일을 todir에 푼다(같은 이름은 덮어쓴다). 암호가 틀리거나 실패하면 false.
        /// </summary>
        public bool unzip_files(string zipfile, string todir, string password)
        {
            try
            {
                using (ZipFile zip = ZipFile.Read(path(zipfile)))
                {
                    foreach (ZipEntry e in zip)
                    {
                        if (password != "" && password != "0") e.ExtractWithPassword(path(todir), ExtractExistingFileAction.OverwriteSilently, password);
                        else e.Extract(path(todir), ExtractExistingFileAction.OverwriteSilently);
                    }
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        private static string path(string p)
        {
            return p.Replace('\\', '/');
        }
    }
}
