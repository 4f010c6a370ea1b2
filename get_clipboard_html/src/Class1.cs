using System.IO;
using System.Text;
using System.Windows.Forms;

namespace dravalio.get_clipboard_html
{
    /// <summary>
    /// 클립보드의 HTML(엑셀, 웹에서 복사한 표).
    /// </summary>
    public class Class1
    {
        /// <summary>
        /// "HTML Format" 자료를 글자로 바꾸지 않은 바이트(UTF-8) 그대로.
        /// </summary>
        public static byte[] GetHtml(IDataObject data)
        {
            object html = data.GetData(DataFormats.Html);
            MemoryStream ms = html as MemoryStream;
            if (ms != null) return ms.ToArray();
            return Encoding.UTF8.GetBytes(html as string ?? "");
        }
    }
}
