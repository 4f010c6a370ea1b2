using System;
using System.Collections.Generic;
using System.Windows.Forms;
using HWPCONTROLLib;

namespace dravalio.schoolmaster.hmake_hamsu
{
    /// <summary>
    /// 한글 문서의 용지와 여백 함수 모음. 화면 없이 제 한글 컨트롤로 파일을 열어 용지 설정(PageSetup)을 읽고 쓴다.
    /// 크기는 mm 단위다(한글 단위 hunit은 1mm에 283.465).
    /// </summary>
    public class Form1 : Form
    {
        private readonly AxHWPCONTROLLib.AxHwpCtrl hwp = new AxHWPCONTROLLib.AxHwpCtrl();
        private static readonly string[] page_items = { "LeftMargin", "RightMargin", "TopMargin", "BottomMargin", "HeaderLen", "FooterLen", "GutterLen", "Landscape", "PaperWidth", "PaperHeight", "GutterType" };

        /// <summary>
        /// 용지 종류("A4", "B5" ...)의 { 너비, 높이 }(mm). 모르는 종류는 A4.
        /// </summary>
        public string[] get_default_papersize_mm(string kind)
        {
            switch (kind)
            {
                case "A3": return new[] { "297", "420" };
                case "A5": return new[] { "148", "210" };
                case "A6": return new[] { "105", "148" };
                case "B4": return new[] { "257", "364" };
                case "B5": return new[] { "182", "257" };
                default: return new[] { "210", "297" };
            }
        }

        private DHwpParameterSet open_pagedef(string file, out DHwpAction act, out DHwpParameterSet set)
        {
            hwp.Open(file);
            act = (DHwpAction)hwp.CreateAction("PageSetup");
            set = (DHwpParameterSet)act.CreateSet();
            act.GetDefault(set);
            return (DHwpParameterSet)set.Item("PageDef");
        }

        /// <summary>
        /// 파일의 용지 설정 11가지(왼쪽, 오른쪽, 위, 아래 여백, 머리말, 꼬리말, 제본 여백, 가로(1), 너비, 높이, 제본 종류)를
        /// 차례로. 길이는 mm, 가로와 제본 종류는 그대로. 읽지 못하면 빈 목록.
        /// </summary>
        public List<string> get_page_blank_info_mm_fromfile(string file)
        {
            List<string> ret = new List<string>();
            DHwpAction act;
            DHwpParameterSet set;
            DHwpParameterSet pagedef = open_pagedef(file, out act, out set);
            if (pagedef == null) return ret;
            foreach (string item in page_items)
            {
                int v = Convert.ToInt32(pagedef.Item(item));
                ret.Add(item == "Landscape" || item == "GutterType" ? v.ToString() : Math.Round(v / 283.465, 1).ToString());
            }
            return ret;
        }

        /// <summary>
        /// from 파일의 용지 설정을 to 파일에 적용해 저장한다. adj_tablewidth이면 표의 칸 너비를 새 용지 너비에 맞게 고르게 나눈다.
        /// </summary>
        public bool set_page_blank_from_file(string from, string to, bool adj_tablewidth)
        {
            try
            {
                DHwpAction act;
                DHwpParameterSet set;
                DHwpParameterSet src = open_pagedef(from, out act, out set);
                object[] values = Array.ConvertAll(page_items, i => src.Item(i));
                DHwpParameterSet dst = open_pagedef(to, out act, out set);
                for (int i = 0; i < page_items.Length; i++) dst.SetItem(page_items[i], values[i]);
                act.Execute(set);
                if (adj_tablewidth && hwp.MoveToField("0_0"))
                {
                    hwp.Run("TableCellBlock");
                    hwp.Run("TableCellBlockExtend");
                    hwp.Run("TableCellBlockExtend");
                    hwp.Run("TableDistributeCellWidth");
                }
                return hwp.SaveAs(to);
            }
            catch
            {
                return false;
            }
        }
    }
}
