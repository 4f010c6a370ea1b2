using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using AxHWPCONTROLLib;
using HWPCONTROLLib;

namespace dravalio.schoolmaster.simple_hy
{
    /// <summary>
    /// Summary description for Form1.
    /// </summary>
    public sealed partial class Form1 : System.Windows.Forms.Form
    {
        #region « 한글과 관련 » 

        /// <summary>
        /// 전체 테이블의 높이를 입력받은 높이로 calc하여 생성목록 파일을 반환한다.
        /// </summary> 
        public string set_tableheight_allcell_usingxml(int gheight_hunit, int gtop_bottommargin, string openfile, string savefile, string jgiho, bool reopen, bool perpage, AxHWPCONTROLLib.AxHwpCtrl axHwpCtrl)
        {
            try
            {
                string jgiho2 = jgiho;
                // When no field name is given, "0_0" is the field moved to here.
                if (jgiho == "") jgiho2 = "0_0";  //보조문제
                if (openfile != "")
                {
                    axHwpCtrl.RegisterModule("FilePathCheckDLL", modulename);
                    axHwpCtrl.Open(openfile);
                }
                axHwpCtrl.MoveToField(jgiho2);

                // The table is switched to treat-as-char while its properties are read, and
                // switched back before the file is saved as XML.
                set_treat_char(true, "", axHwpCtrl);
                DHwpAction act = (DHwpAction)axHwpCtrl.CreateAction("TablePropertyDialog");
                DHwpParameterSet st = (DHwpParameterSet)act.CreateSet();
                act.GetDefault(st);
                int tableheight = Convert.ToInt32(st.Item("Height").ToString());
                int tablemargins_us = Convert.ToInt32(st.Item("OutsideMarginTop").ToString()) + Convert.ToInt32(st.Item("OutsideMarginBottom").ToString());

                if (perpage)
                {
                    // In per-page mode the requested height moves by whole usable page heights
                    // until it holds the table plus its outside margins, with less than one page
                    // to spare. For example, with a usable page of 70000, a request of 50000, a
                    // margin of 2000 and a table of 120000+1000: 52000 < 121000, so one page is
                    // added, giving 122000, and the loop stops.
                    int heightsum = gheight_hunit + gtop_bottommargin;
                    int tt = 0;
                    if (heightsum < tableheight + tablemargins_us)
                    {
                        tt = get_pageheight_useful(axHwpCtrl);
                        do
                        {
                            gheight_hunit += tt;
                            heightsum = gheight_hunit + gtop_bottommargin;
                        } while (heightsum < tableheight + tablemargins_us);
                    }
                    else if (heightsum > tableheight + tablemargins_us)
                    {
                        tt = get_pageheight_useful(axHwpCtrl); int t2 = heightsum - (tableheight + tablemargins_us);
                        // The requested height only shrinks when the spare space is more than one
                        // usable page; a smaller surplus is left alone.
                        if (t2 > tt)
                        {
                            //1개 페이지를 넘은 남는 공간이 있을 때는 축소하고,
                            do
                            {
                                gheight_hunit -= tt;
                                heightsum = gheight_hunit + gtop_bottommargin;
                                t2 = heightsum - (tableheight + tablemargins_us);
                            } while (t2 > tt);
                        }
                    }
                }

                // The outside margins of the table are taken out of the page margin, so
                // need_tableheight is the inner height that fills the given area.
                int gtab_margins_us = gtop_bottommargin - tablemargins_us;
                int need_tableheight = gheight_hunit + gtab_margins_us; //전체 테이블크기(여백포함)
                set_treat_char(false, "", axHwpCtrl);

                // The ratio is rounded to 5 decimals, so a height that is almost unchanged counts
                // as exactly 1 and skips the XML rewrite. For example, 120000 / 100000 gives 1.2,
                // and every cell grows by 20%.
                float f_ratio_w = (float)Math.Round(((double)need_tableheight / (double)tableheight), 5);  //표 줄임비율
                if (f_ratio_w == 1.0f)
                {
                    if (savefile != "") axHwpCtrl.SaveAs(savefile);
                    if (reopen && savefile != "") axHwpCtrl.Open(savefile);
                    // An exact ratio of 1 and any caught exception both return an empty string, so
                    // the returned path is only non-empty when the temp file was written.
                    return "";  //비율이 1일 때는 파일경로를 반환하지 않는다.
                }

                // The name comes from the "bin" folder. An existing file gets a numbered sibling,
                // so earlier temp files are not overwritten.
                string tempfullfilename = get_copyfilename("ttablefixfile2.hml", "bin");  //고정파일이름 조회  
                // The document is saved as HWPML2X so that cell heights can be edited as XML
                // attributes and reopened.
                axHwpCtrl.SaveAs(tempfullfilename, "HWPML2X", "lock:FALSE");
                xdo.Load(tempfullfilename);
                string atn = "Height";
                string stxmlpath = @"//CELL[@" + atn + "]";
                XmlNodeList xnodelist = xdo.SelectNodes(stxmlpath);
                foreach (XmlNode xnd in xnodelist)
                {
                    try
                    {
                        // Each cell height is scaled and rounded on its own. A cell whose Height
                        // does not parse keeps its old value because the exception is swallowed.
                        int newtablew = (int)Math.Round((int.Parse(xnd.Attributes[atn].Value) * f_ratio_w));
                        xnd.Attributes[atn].Value = newtablew.ToString();
                    }
                    catch
                    { }
                }

                xdo.Save(tempfullfilename);
                // The StreamWriter replaces what xdo.Save just wrote, so the file ends up holding
                // OuterXml in the writer's default UTF-8 encoding.
                System.IO.StreamWriter wr = new System.IO.StreamWriter(tempfullfilename);
                wr.Write(xdo.OuterXml);
                wr.Close();

                axHwpCtrl.Open(tempfullfilename);

                #region -- 여백내에 딱 맞는지 재검사. 기존 계산으로는 한쪽 여백을 벗어나기도 한다.

                int[] measured = get_table_height(jgiho2, axHwpCtrl);
                int measured_height = measured[0];
                // Rounding each cell separately can leave the table a few units off the target.
                // This is that gap: the requested height plus the top and bottom margin, minus the
                // measured height and the outside margins. For example, 120000 + 2000 - 120950 -
                // 1000 = 50 units still to add; a negative result shrinks the table.
                int height_gap = gheight_hunit + gtop_bottommargin - measured_height - tablemargins_us;
                if (height_gap != 0)
                {
                    axHwpCtrl.SaveAs(tempfullfilename, "HWPML2X", "lock:FALSE");
                    axHwpCtrl.Clear(1);
                    xdo.Load(tempfullfilename);

                    // Only first-row cells that span a single row are changed. Every column of
                    // that row takes the same difference, so the row, and with it the table,
                    // changes height by exactly that amount once.
                    stxmlpath = @"//CELL[@RowAddr=""0"" and @RowSpan=""1""]";
                    xnodelist = xdo.SelectNodes(stxmlpath);
                    foreach (XmlNode xnd in xnodelist)
                    {
                        // This loop has no inner catch, so a Height that cannot be parsed here
                        // ends in the outer catch and the method returns an empty string.
                        int new_height = int.Parse(xnd.Attributes["Height"].Value) + height_gap;
                        xnd.Attributes["Height"].Value = new_height.ToString();
                    }

                    xdo.Save(tempfullfilename);
                    System.IO.StreamWriter wrr = new System.IO.StreamWriter(tempfullfilename);
                    wrr.Write(xdo.OuterXml);
                    wrr.Close();

                    // With no savefile, the corrected document is not reopened; the result exists
                    // only in the returned temp file.
                    if (savefile != "")
                    {
                        axHwpCtrl.Open(tempfullfilename);
                    }
                }
                #endregion

                if (savefile != "") axHwpCtrl.SaveAs(savefile);
                if (reopen && savefile != "") axHwpCtrl.Open(savefile);
                return tempfullfilename;
            }
            catch
            { return ""; }

        }

        private int[] get_table_height(string fieldname, AxHWPCONTROLLib.AxHwpCtrl axHwpCtrl)
        {
            axHwpCtrl.MoveToField(fieldname);
            set_treat_char(true, "", axHwpCtrl);
            DHwpAction act = (DHwpAction)axHwpCtrl.CreateAction("TablePropertyDialog");
            DHwpParameterSet st = (DHwpParameterSet)act.CreateSet();
            act.GetDefault(st);
            int tableheight = Convert.ToInt32(st.Item("Height").ToString());
            int tablemargins_us = Convert.ToInt32(st.Item("OutsideMarginTop").ToString()) + Convert.ToInt32(st.Item("OutsideMarginBottom").ToString());
            set_treat_char(false, "", axHwpCtrl);
            // Index 0 is the table height and index 1 is the outside top plus bottom margin.
            return new int[] { tableheight, tablemargins_us };
        }
        

        /// <summary>
        /// 고정된 파일이름을 얻는다.
        /// </summary>
        /// <param name="fromfile">디렉토리내 기본파일이름</param>
        /// <param name="dir">해당디렉토리</param>
        /// <returns></returns>
        private string get_copyfilename(string fromfile, string dir)
        {
            // The directory is relative, so it is resolved against the current working directory.
            if (!Directory.Exists(dir)) Directory.CreateDirectory(dir);
            // The counter is appended after the full name, extension included, for example
            // ttablefixfile2.hml0. An empty string is returned once 9000 names are taken.
            if (!File.Exists(dir + "/" + fromfile))
                return dir + "/" + fromfile;

            string topath = fromfile;
            for (int n = 0; n < 9000; n++)
            {
                topath = dir + "/" + fromfile + n.ToString();
                if (!File.Exists(topath)) return topath;
            }
            return "";
        }

        /// <summary>
        /// 고정된 파일이름을 얻는다.
        /// </summary> 
        private string get_copyfilename2(string fromfile, string dir)
        {
            if (!Directory.Exists(dir)) Directory.CreateDirectory(dir);
            if (!File.Exists(dir + "/" + fromfile))
                return dir + "/" + fromfile;

            string name = System.IO.Path.GetFileNameWithoutExtension(fromfile);
            string ext = System.IO.Path.GetExtension(fromfile);
            string topath = name;
            for (int n = 0; n < 9000; n++)
            {
                topath = dir + "/" + name + n.ToString() + "." + ext;
                if (!File.Exists(topath)) return topath;
            }
            return "";
        }


        private void set_treat_char(bool treatchar)
        {
            set_treat_char(treatchar, "");
        }
        private void set_treat_char(bool treatchar, string field)
        {
            set_treat_char(treatchar, field, axHwpCtrl1);
        }
        private void set_treat_char(bool treatchar, string field, AxHWPCONTROLLib.AxHwpCtrl axHwpCtrl)
        {
            /// <summary>
            /// 글자처럼 취급을 체크: 표의 경우
            /// </summary>
            /// <param name="treatchar">treatchar</param>
            /// <param name="position">true였던 표를 false로 変更하는 경우에 掃하면, 表のポジ--ションが변わる。좌, 상에 딱달라붙기때문에, 지정한 필드이름으로 필드를 이동하는 것을 추가한다.</param>
            try
            {
                if (field != "")
                {
                    axHwpCtrl.MoveToField(field);
                }

                // Any failure here is ignored, and the table keeps its previous setting.
                DHwpAction act = (DHwpAction)axHwpCtrl.CreateAction("TablePropertyDialog");
                DHwpParameterSet st2 = (DHwpParameterSet)act.CreateSet();
                act.GetDefault(st2);

                int treatint = 0;
                if (treatchar) treatint = 1;
                // TreatAsChar is stored as 1 or 0, not as a bool.
                st2.SetItem("TreatAsChar", (treatint));
                act.Execute(st2);
            }
            catch
            { }
        }
        private int get_pageheight_useful(AxHWPCONTROLLib.AxHwpCtrl axHwpCtrl)
        {
            DHwpAction act = (DHwpAction)axHwpCtrl.CreateAction("PageSetup");
            DHwpParameterSet st = (DHwpParameterSet)act.CreateSet();
            act.GetDefault(st);

            DHwpParameterSet stpgdef = (DHwpParameterSet)st.Item("PageDef");

            string TopMargin = stpgdef.Item("TopMargin").ToString();
            string BottomMargin = stpgdef.Item("BottomMargin").ToString();
            string PaperWidth = stpgdef.Item("PaperWidth").ToString();
            string PaperHeight = stpgdef.Item("PaperHeight").ToString();
            string HeaderLen = stpgdef.Item("HeaderLen").ToString();
            string FooterLen = stpgdef.Item("FooterLen").ToString();
            string Landscape = stpgdef.Item("Landscape").ToString();
            string GutterLen = stpgdef.Item("GutterLen").ToString();
            string GutterType = stpgdef.Item("GutterType").ToString();

            int comm6_height_hunit = 0; //용지중 유효높이 조회. 이 높이가 본문높이 목적.
            // In landscape the paper width is the vertical extent, so it stands in for the height.
            if (Landscape == "0") { comm6_height_hunit = int.Parse(PaperHeight); }
            else { comm6_height_hunit = int.Parse(PaperWidth); }
            // Header and footer lengths are read but not subtracted. With A4 portrait and 20 mm
            // and 15 mm margins: 84188 - 5669 - 4252 = 74267.
            comm6_height_hunit = comm6_height_hunit - int.Parse(TopMargin) - int.Parse(BottomMargin);
            if (GutterType == "2" && GutterLen != "0") //GutterType(제책방법) ==2 이면 묶음 여백(위여백)을 뺀다.
            { comm6_height_hunit -= int.Parse(GutterLen); }
            return comm6_height_hunit;
        }
        /// <summary>
        /// 모든 옵션을 순차로 넣어 반환한다.(null 속성은 -1로 치환)
        /// </summary>
        public bool set_page_blank(AxHWPCONTROLLib.AxHwpCtrl axHwpCtrl, string left_mm, string right_mm, string top_mm, string bottom_mm, string head_mm, string tail_mm)
        {
            // An empty string becomes -1, which leaves that setting unchanged; any other
            // non-numeric text throws a FormatException.
            int le = -1; if (left_mm != "") le = int.Parse(left_mm);
            int r = -1; if (right_mm != "") r = int.Parse(right_mm);
            int t = -1; if (top_mm != "") t = int.Parse(top_mm);
            int b = -1; if (bottom_mm != "") b = int.Parse(bottom_mm);
            int h = -1; if (head_mm != "") h = int.Parse(head_mm);
            int tl = -1; if (tail_mm != "") tl = int.Parse(tail_mm);
            int j = -1;
            int la = -1;
            int w = -1;
            int he = -1;
            int gt = -1;
            return set_page_blank(axHwpCtrl, le, r, t, b, h, tl, j, la, w, he, gt);
        }
        /// <summary>
        /// 모든 옵션을 순차로 넣어 반환한다.(null 속성은 -1로 치환)
        /// </summary>
        public bool set_page_blank(AxHWPCONTROLLib.AxHwpCtrl axHwpCtrl, string left_mm, string right_mm, string top_mm, string bottom_mm, string head_mm, string tail_mm, string jabon_mm, string Landscape_mm, string PaperWidth_mm, string PaperHeight_mm, string GutterType)
        {
            int le = -1; if (left_mm != "") le = int.Parse(left_mm);
            int r = -1; if (right_mm != "") r = int.Parse(right_mm);
            int t = -1; if (top_mm != "") t = int.Parse(top_mm);
            int b = -1; if (bottom_mm != "") b = int.Parse(bottom_mm);
            int h = -1; if (head_mm != "") h = int.Parse(head_mm);
            int tl = -1; if (tail_mm != "") tl = int.Parse(tail_mm);
            int j = -1; if (jabon_mm != "") j = int.Parse(jabon_mm);
            int la = -1; if (Landscape_mm != "") la = int.Parse(Landscape_mm);
            int w = -1; if (PaperWidth_mm != "") w = int.Parse(PaperWidth_mm);
            int he = -1; if (PaperHeight_mm != "") he = int.Parse(PaperHeight_mm);
            int gt = -1; if (GutterType != "") gt = int.Parse(GutterType);
            return set_page_blank(axHwpCtrl, le, r, t, b, h, tl, j, la, w, he, gt);
        }

        /// <summary>
        /// Gutter length, orientation, paper size and gutter type are passed as -1, so only the
        /// margins and the header and footer lengths change.
        /// </summary>
        public bool set_page_blank(AxHWPCONTROLLib.AxHwpCtrl axHwpCtrl, int left_mm, int right_mm, int top_mm, int bottom_mm, int head_mm, int tail_mm)
        {
            int j = -1;
            int la = -1;
            int w = -1;
            int he = -1;
            return set_page_blank(axHwpCtrl, left_mm, right_mm, top_mm, bottom_mm, head_mm, tail_mm, j, la, w, he, -1);
        }
        public bool set_page_blank(AxHWPCONTROLLib.AxHwpCtrl axHwpCtrl, int left_mm, int right_mm, int top_mm, int bottom_mm, int head_mm, int tail_mm, int jabon_mm, int Landscape, int PaperWidth_mm, int PaperHeight_mm, int GutterType)
        {
            return set_page_blank(axHwpCtrl, left_mm, right_mm, top_mm, bottom_mm, head_mm, tail_mm, jabon_mm, Landscape, PaperWidth_mm, PaperHeight_mm, GutterType, 3);
        }
        public bool set_page_blank(AxHWPCONTROLLib.AxHwpCtrl axHwpCtrl, int left_mm, int right_mm, int top_mm, int bottom_mm, int head_mm, int tail_mm, int jabon_mm, int Landscape, int PaperWidth_mm, int PaperHeight_mm, int GutterType, int apply)
        {
            //apply : 적용범위(3 = 문서전체)
            //term: HWP mm는 283.465단위이다.
            DHwpAction act = (DHwpAction)axHwpCtrl.CreateAction("PageSetup");
            DHwpParameterSet st = (DHwpParameterSet)act.CreateSet();
            act.GetDefault(st);
            st.SetItem("ApplyTo", apply); 

            DHwpParameterSet stpgdef = (DHwpParameterSet)st.CreateItemSet("PageDef", "PageDef");
            // A negative value means "leave this setting as it is", so -1 is the no-change marker
            // for every field.
            if (left_mm >= 0) stpgdef.SetItem("LeftMargin", conv_mm_to_hunit(left_mm));
            if (right_mm >= 0) stpgdef.SetItem("RightMargin", conv_mm_to_hunit(right_mm));
            if (top_mm >= 0) stpgdef.SetItem("TopMargin", conv_mm_to_hunit(top_mm));
            if (bottom_mm >= 0) stpgdef.SetItem("BottomMargin", conv_mm_to_hunit(bottom_mm));
            if (head_mm >= 0) stpgdef.SetItem("HeaderLen", conv_mm_to_hunit(head_mm));
            if (tail_mm >= 0) stpgdef.SetItem("FooterLen", conv_mm_to_hunit(tail_mm));
            if (jabon_mm >= 0) stpgdef.SetItem("GutterLen", conv_mm_to_hunit(jabon_mm));
            // Only 0 and 1 change the orientation; any other value, such as -1, leaves it as it
            // is.
            if (Landscape == 0 || Landscape == 1) stpgdef.SetItem("Landscape", Landscape);
            if (PaperWidth_mm >= 0)
            {
                // Values below 10000 are taken as millimetres and converted, for example 210
                // becomes 59528. Larger values are passed through as hunit, which is how the
                // paper_size overload's hunit sizes get through unchanged.
                if (PaperWidth_mm < 10000) stpgdef.SetItem("PaperWidth", conv_mm_to_hunit(PaperWidth_mm));
                else stpgdef.SetItem("PaperWidth", PaperWidth_mm); //hunit 정도 크기. 
            }
            if (PaperHeight_mm >= 0)
            {
                if (PaperHeight_mm < 10000) stpgdef.SetItem("PaperHeight", conv_mm_to_hunit(PaperHeight_mm));
                else stpgdef.SetItem("PaperHeight", PaperHeight_mm);
            }
            if (GutterType >= 0) stpgdef.SetItem("GutterType", GutterType);
            act.Execute(st);
            return true;
        }

        /// <summary>
        /// 이것은 mm로 인수를 먼저 받아 hunit 변환하는 메소드이다.
        /// </summary>
        public bool set_page_blank_tofile(string tofile, int left_mm, int right_mm, int top_mm, int bottom_mm, int head_mm, int tail_mm, int jabon_mm, int Landscape, paper_size papersize, int GutterType, bool adj_tablewidth)
        {
            // For a paper size with no entry the string is empty, so int.Parse throws a
            // FormatException outside any catch.
            string[] sz = get_default_papersize(papersize).Split('_');
            int PaperWidth_mm = int.Parse(sz[0]); int PaperHeight_mm = int.Parse(sz[1]);
            return set_page_blank_tofile(tofile, left_mm, right_mm, top_mm, bottom_mm, head_mm, tail_mm, jabon_mm, Landscape, PaperWidth_mm, PaperHeight_mm, GutterType, adj_tablewidth);
        }

        /// <summary>
        /// HWP 용지설정을 지정하고 반드시 맞추어서 테이블가로를 맞추어 파일을 변환하다.
        /// </summary>
        public bool set_page_blank_tofile(string tofile, int left_mm, int right_mm, int top_mm, int bottom_mm, int head_mm, int tail_mm, int jabon_mm, int Landscape, int PaperWidth_mm, int PaperHeight_mm, int GutterType, bool adj_tablewidth)
        {
            try
            {
                // The module is registered before Open here, as in the other methods that open
                // files.
                axHwpCtrl1.RegisterModule("FilePathCheckDLL", modulename); 
                axHwpCtrl1.Open(tofile);
                set_page_blank(axHwpCtrl1, left_mm, right_mm, top_mm, bottom_mm, head_mm, tail_mm, jabon_mm, Landscape, PaperWidth_mm, PaperHeight_mm, GutterType, 3);

                // Without table width adjustment the file is saved here directly.
                if (adj_tablewidth)
                {
                    set_tablewidth_to_pagewidth_allcell_usingxml(false, "", tofile, true);
                }
                else
                {
                    axHwpCtrl1.Save();
                }
                return true;
            }
            catch
            { return false; }
        }

        /// <summary>
        /// mm로 받지 않고, hunit로 인수를 받아 set한다.(null으로 받고 싶으면 -1로 지정해주세요)
        /// </summary>
        public bool set_page_blank_hunit(AxHWPCONTROLLib.AxHwpCtrl axHwpCtrl, int left, int right, int top, int bottom, int head, int tail, int jabon, int Landscape, int PaperWidth, int PaperHeight, int GutterType)
        {
            return set_page_blank_hunit(axHwpCtrl, left, right, top, bottom, head, tail, jabon, Landscape, PaperWidth, PaperHeight, GutterType, 3);
        }
        /// <summary>
        /// mm로 받지 않고, hunit로 인수를 받아 set한다.(null으로 받고 싶으면 -1로 지정해주세요)
        /// </summary>
        public bool set_page_blank_hunit(string tofile, string left, string right, string top, string bottom, string head, string tail, string jabon, string Landscape, string PaperWidth, string PaperHeight, string GutterType)
        {
            axHwpCtrl1.RegisterModule("FilePathCheckDLL", modulename);
            axHwpCtrl1.Open(tofile);
            // Every string is parsed without an empty check, so an empty value throws here, unlike
            // the mm string overloads. This method opens tofile but does not save it.
            return set_page_blank_hunit(axHwpCtrl1, int.Parse(left), int.Parse(right), int.Parse(top), int.Parse(bottom), int.Parse(head), int.Parse(tail), int.Parse(jabon), int.Parse(Landscape), int.Parse(PaperWidth), int.Parse(PaperHeight), int.Parse(GutterType), 3);
        }
        /// <summary>
        /// hunit 문자열로 인수를 받아 set한다.
        /// </summary>
        public bool set_page_blank_hunit(AxHWPCONTROLLib.AxHwpCtrl axHwpCtrl, string left, string right, string top, string bottom, string head, string tail, string jabon, string Landscape, string PaperWidth, string PaperHeight, string GutterType)
        {
            return set_page_blank_hunit(axHwpCtrl, int.Parse(left), int.Parse(right), int.Parse(top), int.Parse(bottom), int.Parse(head), int.Parse(tail), int.Parse(jabon), int.Parse(Landscape), int.Parse(PaperWidth), int.Parse(PaperHeight), int.Parse(GutterType), 3);
        }
        public bool set_page_blank_hunit(AxHWPCONTROLLib.AxHwpCtrl axHwpCtrl, int left, int right, int top, int bottom, int head, int tail, int jabon, int Landscape, int PaperWidth, int PaperHeight, int GutterType, int apply)
        {
            //apply : 적용범위(3 = 문서전체)

            DHwpAction act = (DHwpAction)axHwpCtrl.CreateAction("PageSetup");
            DHwpParameterSet st = (DHwpParameterSet)act.CreateSet();
            act.GetDefault(st);
            st.SetItem("ApplyTo", apply);

            DHwpParameterSet stpgdef = (DHwpParameterSet)st.CreateItemSet("PageDef", "PageDef");
            if (left >= 0) stpgdef.SetItem("LeftMargin", left);
            if (right >= 0) stpgdef.SetItem("RightMargin", right);
            if (top >= 0) stpgdef.SetItem("TopMargin", top);
            if (bottom >= 0) stpgdef.SetItem("BottomMargin", bottom);
            if (head >= 0) stpgdef.SetItem("HeaderLen", head);
            if (tail >= 0) stpgdef.SetItem("FooterLen", tail);
            if (jabon >= 0) stpgdef.SetItem("GutterLen", jabon);
            if (Landscape == 0 || Landscape == 1) stpgdef.SetItem("Landscape", Landscape);
            if (PaperWidth >= 0) stpgdef.SetItem("PaperWidth", PaperWidth); //hunit 정도 크기. 
            if (PaperHeight >= 0) stpgdef.SetItem("PaperHeight", PaperHeight);
            if (GutterType >= 0) stpgdef.SetItem("GutterType", GutterType);
            act.Execute(st);
            return true;
        }

        /// <summary>
        /// 다른 파일의 용지 설정을 대상 파일에 적용시킨다.
        /// </summary>
        public bool set_page_blank_from_file(string fromfile, string tofile, bool adj_tablewidth)
        {
            try
            {
                // The eleven values are read from fromfile before tofile is opened in the same
                // control. The list order left, right, top, bottom, header, footer, gutter length,
                // landscape, width, height and gutter type must match the parameter order of
                // set_page_blank_hunit.
                List<string> stplist = get_page_blank_info(fromfile);
                set_page_blank_hunit(tofile, stplist[0], stplist[1], stplist[2], stplist[3], stplist[4], stplist[5], stplist[6], stplist[7], stplist[8], stplist[9], stplist[10]);

                if (adj_tablewidth)
                {
                    set_tablewidth_to_pagewidth_allcell_usingxml(false, "", tofile, false);
                }
                else
                {
                    axHwpCtrl1.Save(false);
                }
                // The control is emptied after the target is saved, so no document stays loaded.
                axHwpCtrl1.Clear(1);
                return true;
            }
            catch
            { return false; }
        }

        /// <summary>
        /// 여러 대상파일에 조회한 기준자원 페이지 정보를 가지고 여백 정보를 적용시킨다.
        /// </summary>
        public bool set_page_blank_from_file(string fromfile, List<string> tofile, bool adj_tablewidth)
        {
            try
            {
                List<string> stplist = get_page_blank_info(fromfile);
                // Each target is opened, changed and saved in turn. An exception partway leaves
                // the earlier targets saved and returns false.
                for (int n = 0; n < tofile.Count; n++)
                {
                    set_page_blank_hunit(tofile[n], stplist[0], stplist[1], stplist[2], stplist[3], stplist[4], stplist[5], stplist[6], stplist[7], stplist[8], stplist[9], stplist[10]);

                    if (adj_tablewidth)
                    {
                        set_tablewidth_to_pagewidth_allcell_usingxml(false, "", tofile[n], false);
                    }
                    else
                    {
                        axHwpCtrl1.Save(false);
                    }
                }
                axHwpCtrl1.Clear(1);
                return true;
            }
            catch
            { return false; }
        }

        /// <summary>
        /// 기준자원파일 fromfile만으로  현재 hwp파일에 페이지 여백 정보를 적용하게 요청한다. 여백정보가 없으면 class에서 return false한다. 
        /// </summary>
        public bool set_page_blank_from_file(string fromfile)
        {
            return set_page_blank_from_file(axHwpCtrl1, fromfile);
        }

        /// <summary>
        /// 기준자원파일 fromfile만으로 axHwpCtrl에 페이지 여백 정보를 적용하게 요청한다. 여백정보가 없으면 class에서 return false한다.
        /// </summary>
        public bool set_page_blank_from_file(AxHWPCONTROLLib.AxHwpCtrl axHwpCtrl, string fromfile)
        {
            // A second Form1 reads the source file with its own control, so the document already
            // loaded in axHwpCtrl is not replaced by opening fromfile.
            if (fromfile == "") return false;
            try
            {
                Form1 form1 = new Form1();
                // The form is disposed as soon as the values are copied out as strings.
                List<string> stplist = form1.get_page_blank_info(fromfile);
                form1.Dispose();
                set_page_blank_hunit(axHwpCtrl, stplist[0], stplist[1], stplist[2], stplist[3], stplist[4], stplist[5], stplist[6], stplist[7], stplist[8], stplist[9], stplist[10]);
                return true;
            }
            catch
            { return false; }
        }

        /// <summary>
        /// 11가지 용지설정값을 순서대로 list<string>로 돌려 준다. 파일경로를 지정하지 않으면 현재 파일을 적용한다.
        /// </summary>
        public List<string> get_page_blank_info(string fromfile)
        {
            //원본파일과 문서종류, 여백정보를 맞춘다.
            if (fromfile != "")
            {
                axHwpCtrl1.RegisterModule("FilePathCheckDLL", modulename);
                axHwpCtrl1.Open(fromfile);
            }
            return get_page_blank_info(axHwpCtrl1);
        }

        /// <summary>
        /// 11가지 용지설정값을 순서대로 list<string>로 돌려 준다.
        /// </summary>
        public List<string> get_page_blank_info(AxHWPCONTROLLib.AxHwpCtrl axHwpCtrl)
        {
            // The capacity is only the starting size; the list ends up holding 11 values.
            List<string> al = new List<string>(10); //개수만 설정해둔다.

            DHwpAction act = (DHwpAction)axHwpCtrl.CreateAction("PageSetup");
            DHwpParameterSet st = (DHwpParameterSet)act.CreateSet();
            act.GetDefault(st);

            DHwpParameterSet stpgdef = (DHwpParameterSet)st.Item("PageDef");



            string LeftMargin = stpgdef.Item("LeftMargin").ToString();
            string RightMargin = stpgdef.Item("RightMargin").ToString();
            string TopMargin = stpgdef.Item("TopMargin").ToString();
            string BottomMargin = stpgdef.Item("BottomMargin").ToString();
            string HeaderLen = stpgdef.Item("HeaderLen").ToString();
            string FooterLen = stpgdef.Item("FooterLen").ToString();
            string GutterLen = stpgdef.Item("GutterLen").ToString();
            string Landscape = stpgdef.Item("Landscape").ToString();
            string PaperWidth = stpgdef.Item("PaperWidth").ToString();
            string PaperHeight = stpgdef.Item("PaperHeight").ToString();
            string GutterType = stpgdef.Item("GutterType").ToString();
            al.Add(LeftMargin);
            al.Add(RightMargin);
            al.Add(TopMargin);
            al.Add(BottomMargin);
            al.Add(HeaderLen);
            al.Add(FooterLen);
            al.Add(GutterLen);
            al.Add(Landscape);
            al.Add(PaperWidth);
            al.Add(PaperHeight);
            al.Add(GutterType);
            return al;
        }

        /// <summary>
        /// 비율 목록에 따라 전체값을 나누어 돌려준다.
        /// </summary>
        /// <param name="totalvalue">비율 * 전체값</param>
        public List<int> conv_biyul(List<int> comedb, int totalvalue)
        {
            // 몇개의 영역을 전체 값으로 나누려 하니.(각 컬럼넓이의 비교가 주어지고, 그 비교값으로 전체값를 각 영역으로 나눈 것)
            List<int> retbiyul = new List<int>();
            if (comedb == null || comedb.Count == 0) return retbiyul;
            int alcount = comedb.Count;

            double biyul_each = 0; //각요소별 비율 총합
            for (int n = 0; n < alcount; n++)
            { biyul_each += comedb[n]; }

            int sum6 = 0; //총 계산된 넓이
            for (int n = 0; n < alcount - 1; n++)  //마지막 항목은 이전것에서 받은 남은 넓이만 할당받는다. 그 차이는 0.
            {
                // All items but the last are rounded shares, and the last gets whatever remains,
                // so the results always add up to totalvalue. For example, [1,1,1] with 100 gives
                // 33, 33, 34. A single item gets the whole total; with ratios that sum to zero and
                // more than one item, the NaN share makes Convert.ToInt32 throw an
                // OverflowException.
                int eaWid = Convert.ToInt32(Math.Round(comedb[n] / biyul_each * totalvalue)); //개별 넓이,
                retbiyul.Add(eaWid);
                sum6 += eaWid;
            }

            int leaveWid = totalvalue - sum6; // 남은 넓이
            retbiyul.Add(leaveWid);
            return retbiyul;
        }
        /// <summary>
        /// 비율 목록에 따라 전체값을 나누어 돌려준다. noadjidx 항목은 원래 값을 유지한다.
        /// </summary>
        /// <param name="totalvalue">비율 * 전체값</param>
        public List<int> conv_biyul(List<int> comedb, int totalvalue, List<int> noadjidx)
        {
            //noadjidx : 수정하지 않아도 되는 항목은 totalvalue에 맞추어 조정하지 않습니다.
            // 몇개의 영역을 전체 값으로 나누려 하니.(각 컬럼넓이의 비교가 주어지고, 그 비교값으로 전체값를 각 영역으로 나눈 것)
            List<int> retbiyul = new List<int>();
            if (comedb == null || comedb.Count == 0) return retbiyul;
            if (noadjidx == null || noadjidx.Count == 0) return conv_biyul(comedb, totalvalue);

            int alcount = comedb.Count; //전체항목개수

            double biyul_each = 0; //조정해야 하는 각요소별 비율 총합
            double sum_noadj = 0; //조정하지 않아야 하는 각요소별 비율 총합
            for (int n = 0; n < alcount; n++)
            {
                // Indices in noadjidx that are outside the list are never matched, and duplicates
                // change nothing.
                if (noadjidx.Contains(n)) sum_noadj += comedb[n];
                else biyul_each += comedb[n];
            }
            // Fixed items keep their own values, and the others share what is left of the total.
            double actual_total = totalvalue - sum_noadj; //조정할 대상들에 할당된 값
            int sum6 = 0; //총 계산된 넓이
            for (int n = 0; n < alcount; n++)
            {
                int eaWid = 0;
                if (noadjidx.Contains(n)) eaWid = comedb[n]; //담을 대상 index를 받았으면
                else eaWid = Convert.ToInt32(Math.Round(comedb[n] / biyul_each * actual_total)); //개별 넓이,

                retbiyul.Add(eaWid);
                sum6 += eaWid;
            }


            int leaveWid = totalvalue - sum6; // 남은 넓이

            if (leaveWid != 0) //보정분 남은 값이 나눠서 떨어진 수에 있는 경우
            {
                // The rounding leftover always goes to index 0, even when that item is fixed. For
                // example, [10,1,1] with noadjidx [0] and a total of 15: the shares 2.5 round to
                // even as 2 and 2, the sum is 14, and item 0 becomes 11.
                int dd = retbiyul[0] + leaveWid;
                retbiyul[0] = dd;
            }
            return retbiyul;
        }

        #endregion

        #region « mixed » 

        /// <summary>
        /// mm 단위를 hunit로 변환하여 돌려준다.
        /// </summary>
        public int conv_mm_to_hunit(int mm)
        {
            // HWP 1mm는 283.465 hunit이다.
            return Convert.ToInt32(Math.Round(283.465 * mm));
        }

        /// <summary>
        /// 용지크기를 문자열로 반환한다.
        /// 단위:hunit
        /// </summary>
        public string get_default_papersize(paper_size papersize)
        {
            // Each value is "width_height" in hunit for portrait paper; callers split it on '_'.
            if (papersize == paper_size.A4) return "59528_84188";
            if (papersize == paper_size.A3) return "84188_119052";
            if (papersize == paper_size.A5) return "41976_59528";
            if (papersize == paper_size.A6) return "29736_41976";
            if (papersize == paper_size.B4) return "72852_103180";
            if (papersize == paper_size.B5) return "51592_72852";

            return "";//정의안된것.
        }

        /// <summary>  
        /// 글자크기에 맞추어 셀의 안여백을 조정하여 가운데에 추가한다.(표안 안여백을 줄임, 끌어넣음)
        /// </summary>  
        private void set_cellinerMargin_center(string fieldname, AxHWPCONTROLLib.AxHwpCtrl axHwpCtrl)
        {
            try
            {

                if (fieldname != "")
                {
                    axHwpCtrl.MoveToField(fieldname);
                }

                string w = "";
                string h = "";
                DHwpParameterSet stcell = (DHwpParameterSet)((DHwpParameterSet)axHwpCtrl.CellShape).Item("Cell");
                if (stcell.ItemExist("Width")) w = stcell.Item("Width").ToString();

                var parset2 = axHwpCtrl.CharShape;
                DHwpParameterSet stcha = (DHwpParameterSet)parset2;
                if (stcha.ItemExist("Height")) h = stcha.Item("Height").ToString();
                // If either item is missing, the empty string fails to parse and the catch below
                // leaves the cell unchanged.
                var cell_width = int.Parse(w);
                var char_height = int.Parse(h);
                // Integer halves of the cell width minus the character height give the left inner
                // margin. For example, 10000/2 - 1000/2 = 4500.
                var margin_left = cell_width / 2 - char_height / 2;

                DHwpParameterSet table_set = (DHwpParameterSet)axHwpCtrl.CreateSet("Table");
                DHwpParameterSet cell_set = (DHwpParameterSet)table_set.CreateItemSet("Cell", "Cell");
                cell_set.SetItem("MarginLeft", margin_left); //CellMarginLeft
                // HasMargin 1 makes the cell use its own margin; only the left margin is set.
                cell_set.SetItem("HasMargin", 1);    //cell.HasMargin.
                axHwpCtrl.CellShape = table_set;
            }
            catch
            { }
        }


        /// <summary>
        /// 주어진 key로 hwp 완료파일을 생성하는 한글자동화와 xml 보정을 통합하는 함수이다.
        /// 입력된 서술자리에 정답 셀을 add 시키는데 몇줄 안되는 코드로 만든다. add요소에 따라 그 셀의 넓이를 늘려주고, 셀 그림자를 없앤다.
        /// 만들어낸 파일에서, 전체테이블의 높이를 보정하고, 단일 페이지에 넣을 수 있는 시험지인지 확인한다.
        /// 전체테이블의 사이즈(높이)를 용지여백만큼과 맞추고, 테이블이 한페이지를 넘으면 페이지개수를 늘린다.
        /// 필드를 기준으로 삽입되는 파일 위치와, 하단줄을 퍼주는 기준을 찾는다. 
        /// dblist에서 입력한 컬럼 ho를 이용하여, hwp파일에 필드와 입력하여 만들어 낸다. convert는 이와같은 두께의 줄(점) 하단줄을 만드는 열의 index를 "," 복수지정가능)
        /// </summary>
        /// <param name="dbarr">검색된 문제 정보. 2차원 문자열 array를 리스트로 묶은 것.</param>
        /// <param name="hwpfile">특정가로넓이 정답지 hwp를 만들어내는 기본단위화된 (탑참조또는 파일)파일경로 </param>
        /// <param name="open_file">변환 전에 Template으로 오픈할, 기초 틀 파일이다.</param>
        /// <param name="st_old">입력필드 치환 전에 문자열이나 기타 수정한 문자열 배열</param>
        /// <param name="st_new">st_old 이 각각 st_new으로 배열에서 일대일치환된다</param>
        /// <param name="adjust_height">용지/표 높이가 한장에 맞지 않으면 넘어 갈 수 있는 것을 없에는 옵션(높이가 줄어들면 자간과 줄간을 조정 옵션)</param>
        /// <param name="downnum">한 행에 2차원 문자열 배열의 컬럼개수(db리스트 복합 배열에서 한행의 컬럼 개수)</param>
        /// <param name="hap_colume">텍스트 필드이름을 이루는 필드별 이름구성 컬럼 인덱스ho 문자열(동일한 이름이 없도록 한다.)</param>
        /// <param name="thickline">줄컬럼</param>
        /// <param name="adjcolnumidx">줄컬럼</param>
        /// <param name="savefilename">{문서ho용.hwp}로 한개 파일만 만듭니다.(null이면, 파일 만들지 않는다) 문서ho 저장시  스마트J{문서ho(i-1용)문서ho(i용).hwp}최종파일이 만들어 지게 합니다.</param>
        /// <param name="past_clipboard">||new_tablewidthbaseratio==0 이 조건에, 아래 문구재배치</param>
        /// <param name="delet_pasted">추가한 내용을 기준으로, 추가된 내용을 모두 지운후에, open_file를 처음 보여준대로, 새로 시작합니다.  replacefield 에서 했기 때문에 고려할 필요가 없습니다.</param>
        /// <param name="adjust_paperblank">각 문항을 추가해 가며, 용지 여백에 fit한 크기로 전체 줄크기(근처 셀 height 포함)를 좌우로 늘리거나 축소하는 옵션입니다.</param>
        /// <param name="jgiho">본 문제번호와 보조문제번호와의 구분 문자열입니다.</param>
        /// <param name="st_old2">open_file의 목차에 있는 st_old대체 문자열 배열입니다. 이 배열과 st_new2배열은 짝입니다.</param>
        /// <param name="st_new2">st_old2 대체문자열입니다.</param> 
        /// <param name="maxpage">최대 page 개수입니다.</param> 
        /// <returns></returns>
        public bool make_line_set_field_load_db3(List<string> dbarr, string hwpfile, string open_file, List<string> st_old, List<string> st_new, bool adjust_height, int downnum, string hap_colume, string thickline, string adjcolnumidx, string savefilename, bool past_clipboard, bool delet_pasted, string adjust_paperblank, bool adjust_tablewidth, string jgiho, List<string> st_old2, List<string> st_new2, int maxpage)
        {
            // No bookmark insert lists are passed, so this overload only fills fields.
            return make_line_set_field_load_db3m(dbarr, hwpfile, open_file, st_old, st_new, adjust_height, downnum, hap_colume, thickline, adjcolnumidx, savefilename, null, null, past_clipboard, delet_pasted, adjust_paperblank, adjust_tablewidth, jgiho, st_old2, st_new2, maxpage, axHwpCtrl1);
        }


        public bool make_line_set_field_load_db3(List<string> dbarr, string hwpfile, string open_file, List<string> st_old, List<string> st_new, bool adjust_height, int downnum, string hap_colume, string thickline, string adjcolnumidx, string savefilename, bool past_clipboard, bool delet_pasted, string adjust_paperblank, bool adjust_tablewidth, string jgiho, List<string> st_old2, List<string> st_new2, int maxpage, AxHWPCONTROLLib.AxHwpCtrl axHwpCtrl)
        {
            return make_line_set_field_load_db3m(dbarr, hwpfile, open_file, st_old, st_new, adjust_height, downnum, hap_colume, thickline, adjcolnumidx, savefilename, null, null, past_clipboard, delet_pasted, adjust_paperblank, adjust_tablewidth, jgiho, st_old2, st_new2, maxpage, axHwpCtrl);
        }


        /// <summary>
        /// 1개 문항에 대해 책갈피 위치에 파일 삽입을 추가한 make_line_set_field_load_db3 메소드이다. 특히, 삽입하면서 그부분을 지워준다.  
        /// 해결방법:중복되는 문서는 Bookmark를 추가하면서, 파일 삽입을 추가하고 , 최종 결과 파일로 open하여, Bookmark를 지운다. 문서 개수만큼 반복한다. 
        /// </summary>
        public bool make_line_set_field_load_db3(List<string> dbarr, string hwpfile, string open_file, List<string> st_old, List<string> st_new, bool adjust_height, int downnum, string hap_colume, string thickline, string adjcolnumidx, string savefilename, string insertfile_inbookmark, string dellbookmark, bool past_clipboard, bool delet_pasted, string adjust_paperblank, bool adjust_tablewidth, string jgiho, List<string> st_old2, List<string> st_new2, int maxpage)
        { 
            // The single insert file and bookmark are wrapped as one-item lists, so both lists
            // always have the same count.
            List<string> alinsertfiles = new List<string>();
            List<string> alinsertbookmarknames = new List<string>();
            alinsertfiles.Add(insertfile_inbookmark);
            alinsertbookmarknames.Add(dellbookmark);
            return make_line_set_field_load_db3m(dbarr, hwpfile, open_file, st_old, st_new, adjust_height, downnum, hap_colume, thickline, adjcolnumidx, savefilename, alinsertfiles, alinsertbookmarknames, past_clipboard, delet_pasted, adjust_paperblank, adjust_tablewidth, jgiho, st_old2, st_new2, maxpage, axHwpCtrl1);
        }
        #endregion
    }
}
