using System;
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

        /// <summary>
        /// "HTML Format" 머리(Version 다음의 StartHTML, EndHTML, StartFragment, EndFragment가 0000000000인 것)로
        /// 시작하는 b에 HTML과 조각(fragment)의 UTF-8 바이트 위치를 채운다. header_length는 그 머리의 길이.
        /// </summary>
        public static void SetOffsets(StringBuilder b, int header_length)
        {
            string html = b.ToString();
            int fs = Encoding.UTF8.GetByteCount(html.Substring(0, html.IndexOf("<!--StartFragment-->", StringComparison.Ordinal) + "<!--StartFragment-->".Length));
            int fe = Encoding.UTF8.GetByteCount(html.Substring(0, html.IndexOf("<!--EndFragment-->", StringComparison.Ordinal)));
            b.Replace("StartHTML:0000000000", "StartHTML:" + header_length.ToString("D10"), 0, header_length);
            b.Replace("EndHTML:0000000000", "EndHTML:" + Encoding.UTF8.GetByteCount(html).ToString("D10"), 0, header_length);
            b.Replace("StartFragment:0000000000", "StartFragment:" + fs.ToString("D10"), 0, header_length);
            b.Replace("EndFragment:0000000000", "EndFragment:" + fe.ToString("D10"), 0, header_length);
        }
    }
}
