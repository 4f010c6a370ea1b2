using System.IO;
using System.Windows.Forms;

namespace dravalio.schoolmaster.arrange_ending
{
    /// <summary>
    /// 자료 정리. 사용자 폴더(.\사용자\)는 그 사용자의 자료 파일을 모아 두는 곳이다.
    /// </summary>
    public class Form1 : Form
    {
        private readonly string user;

        public Form1(int mode, string user)
        {
            this.user = user;
        }

        /// <summary>
        /// 작업 폴더의 자료 파일(데이터베이스 *.mdb와 사용자 정보 usd.ini)을 사용자 폴더에 복사한다.
        /// </summary>
        public void copy_userdir()
        {
            Directory.CreateDirectory(user);
            foreach (string f in Directory.GetFiles(".", "*.mdb"))
            {
                File.Copy(f, Path.Combine(user, Path.GetFileName(f)), true);
            }
            File.Copy("usd.ini", Path.Combine(user, "usd.ini"), true);
        }
    }
}
