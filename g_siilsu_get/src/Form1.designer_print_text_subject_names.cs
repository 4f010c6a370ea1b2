/*
 * Helpers for a Windows Forms form that lay out and label printed text. They count how many
 * wrapped lines a string needs in a box of a given width, escape text and wrap each line in
 * paragraph markup, clip lines to length limits, and turn one-character subject codes into column
 * indices, short names and full names. The line counters measure with a Graphics created from this
 * form, so the form needs a window handle when they run. The variants ending in _old also call
 * notgg_old so that runs of digits, slashes and parentheses stay together across a break. The
 * other methods use no fields of the form, and only conv_subjfullname2 reads anything outside its
 * arguments (an ini setting).
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using dravalio.schoolmaster.inicls;



namespace dravalio.schoolmaster.g_siilsu_get
{
    public partial class Form1 : Form
    {
      
        /// <summary>
        /// Collects the text after the first ']' on each line whose prefix before that ']' is 3 to
        /// 14 characters long, drops empty results, and joins the rest with "\r\n". Example: "[AB1]
        /// math\r\n[X] y" gives "math", because "[AB1" has 4 characters and "[X" only 2. Only
        /// arr[1] is kept, so text after a second ']' on the same line is discarded.
        /// </summary>
        public string get_sungchi_excode(string nn)
        {
            if(nn=="") return ""; 
            List<string> nlist = new List<string>();
            
            // Each CRLF pair becomes one marker character, so the split yields one item per line.
            // A bare '\n' does not split, and a literal 'コ' already in the text also splits.
            foreach(string ss in nn.Replace("\r\n","コ").Split('コ'))
            {
                string[] arr = ss.Split(']');
                if(arr.Length >=2)
                {
                    // Length counts everything before the ']'. So "[AB" (3 characters) is the
                    // shortest accepted prefix, and a line that starts with ']' is skipped.
                    if(arr[0].Length>=3 && arr[0].Length <15)
                    {
                        nlist.Add(arr[1].TrimStart());
                    }
                }
            }
            String rs = "";
            foreach(string ns in nlist)
            {
                // Lines whose text after ']' is empty are dropped, so they add no blank lines to
                // the result.
                if(ns != "")
                {
                    rs = rs + ns + "\r\n";
                }
            }

            // Strips the final "\r\n" the loop appended. An input with no qualifying lines returns
            // "".
            return rs.TrimEnd('\n').TrimEnd('\r');
        }




        /// <summary>
        /// Disposes the designer's component container only on an explicit Dispose (disposing
        /// true), then lets the base Form release the window.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.button1 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(95, 39);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(92, 32);
            this.button1.TabIndex = 0;
            this.button1.Text = "button1";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(292, 266);
            this.Controls.Add(this.button1);
            this.Name = "Form1";
            this.Text = "Form1";
            this.ResumeLayout(false);

        }

        #endregion


        /// <summary>
        /// Counts the display lines aa needs when each '\n'-separated line wraps at boxwidth in
        /// fontt, summing over lines. Each line starts at 1. The for loop grows a prefix one
        /// character at a time until MeasureString exceeds boxwidth at index i, cuts the i
        /// characters that fitted and counts one more line. The do-while repeats this until the
        /// remainder fits. Example: if 10 characters fit and the line has 25, the remaining 15 are
        /// still too wide, so a second cut leaves 5 and the count is 3. An empty aa returns 1,
        /// because Split yields one empty line.
        /// </summary>
        public Int32 get_boxlines(string aa, float boxwidth, Font fontt)
        {
            // Splitting on '\n' alone leaves any '\r' at the end of its line, where it is measured
            // with the rest of the text.
            string[] stringarr = aa.Split('\n');
            Int32 return_int = 0;
            // One Graphics from this form measures every line, and the using block disposes it
            // once all lines are counted.
            using (var g = this.CreateGraphics())
            {
                foreach (string ss in stringarr)
                {
                    string str_line = ss;
                    Int32 showlines = 1; string temp_string = ""; SizeF stringSize = new SizeF();

                    do
                    {
                        for (int i = 0; i < str_line.Length; i++)
                        {
                            temp_string = temp_string + str_line[i].ToString();
                            stringSize = g.MeasureString(temp_string, fontt);

                            if (stringSize.Width > boxwidth)
                            {
                                // Remove(0, i) drops the characters that fitted before the
                                // overflowing one, so that character begins the next line.
                                str_line = str_line.Remove(0, i);

                                showlines++;
                                temp_string = "";
                                break;
                            }
                        }
                        // The remainder is measured whole to decide whether another wrap pass is
                        // needed. Once it fits, it is the last line and is already counted.
                        stringSize = g.MeasureString(str_line, fontt);

                    } while (stringSize.Width > boxwidth);

                    // Every source line adds at least 1, so n lines give a result of at least n.
                    return_int = return_int + showlines;
                }
            }   
            
            return return_int;
        }

        /// <summary>
        /// Same count as get_boxlines, except that empty or whitespace-only aa returns 0 instead of
        /// 1, so a blank string adds no lines.
        /// </summary>
        public Int32 get_boxlines2(string aa, float boxwidth, Font fontt)
        {
            if (aa.Trim() == "") return 0; 
            string[] stringarr = aa.Split('\n');
            Int32 return_int = 0;
            using (var g = this.CreateGraphics())
            {
                foreach (string ss in stringarr)
                {
                    string str_line = ss;
                    Int32 showlines = 1; string temp_string = ""; SizeF stringSize = new SizeF();

                    do
                    {
                        for (int i = 0; i < str_line.Length; i++)
                        {
                            temp_string = temp_string + str_line[i].ToString();
                            stringSize = g.MeasureString(temp_string, fontt);

                            if (stringSize.Width > boxwidth)
                            {
                                str_line = str_line.Remove(0, i);

                                showlines++;
                                temp_string = "";
                                break;
                            }
                        }
                        stringSize = g.MeasureString(str_line, fontt);

                    } while (stringSize.Width > boxwidth);

                    return_int = return_int + showlines;
                }
            }

            return return_int;
        }

        /// <summary>
        /// Returns the largest wrapped-line count among the strings in arr, each counted as in
        /// get_boxlines against the same boxwidth. The result is the height in lines of the tallest
        /// entry. An empty arr returns 0, and an empty string inside arr counts as 1.
        /// </summary>
        public Int32 get_boxlines_array(string[] arr, float boxwidth, Font fontt)
        {
            Int32 arraymaxline = 0;
            using (var g = this.CreateGraphics())
            {
                foreach (string ss1 in arr)
                {
                    string[] stringarr = ss1.Split('\n');
                    // Reset for each entry, so each string's own total is compared with the
                    // running maximum.
                    Int32 return_int = 0;

                    foreach (string ss in stringarr)
                    {
                        string str_line = ss;
                        Int32 showlines = 1; string temp_string = ""; SizeF stringSize = new SizeF();

                        do
                        {
                            for (int i = 0; i < str_line.Length; i++)
                            {
                                temp_string = temp_string + str_line[i].ToString();
                                stringSize = g.MeasureString(temp_string, fontt);

                                if (stringSize.Width > boxwidth)
                                {
                                    str_line = str_line.Remove(0, i);

                                    showlines++;
                                    temp_string = "";
                                    break;
                                }
                            }
                            stringSize = g.MeasureString(str_line, fontt);

                        } while (stringSize.Width > boxwidth);

                        return_int = return_int + showlines;

                    } //stringarr foreach


                    // A maximum, not a sum: three entries needing 2, 5 and 1 lines give 5.
                    if (return_int > arraymaxline) arraymaxline = return_int; 
                } //arr foreach
            }
            return arraymaxline;
        }

        /// <summary>
        /// Variant in which entry arr[i0] wraps at its own width boxwidth[i0]. boxwidth needs at
        /// least as many elements as arr, or indexing it throws IndexOutOfRangeException. Example:
        /// arr {"a", "long text"} with widths {50, 20} measures "long text" against 20 only.
        /// </summary>
        public Int32 get_boxlines_array(string[] arr, float[] boxwidth, Font fontt)
        {
            Int32 arraymaxline = 0;
            using (var g = this.CreateGraphics())
            {
                for(Int32 i0 = 0; i0 < arr.Length; i0++)
                {
                    string[] stringarr = arr[i0].Split('\n');
                    Int32 return_int = 0;

                    foreach (string ss in stringarr)
                    {
                        string str_line = ss;
                        Int32 showlines = 1; string temp_string = ""; SizeF stringSize = new SizeF();

                        do
                        {
                            for (int i = 0; i < str_line.Length; i++)
                            {
                                temp_string = temp_string + str_line[i].ToString();
                                stringSize = g.MeasureString(temp_string, fontt);

                                if (stringSize.Width > boxwidth[i0])
                                {
                                    str_line = str_line.Remove(0, i);

                                    showlines++;
                                    temp_string = "";
                                    break;
                                }
                            }
                            stringSize = g.MeasureString(str_line, fontt);

                        } while (stringSize.Width > boxwidth[i0]);

                        return_int = return_int + showlines;

                    } //stringarr foreach


                    if (return_int > arraymaxline) arraymaxline = return_int;
                } //arr for
            }
            return arraymaxline;
        }


        /// <summary>
        /// Like get_boxlines, but when the overflowing character is one of "(1234567890/)", the cut
        /// moves back to where the trailing run of such characters starts, as found by notgg_old. A
        /// run of those characters therefore wraps as one piece instead of being split.
        /// </summary>
        public Int32 get_boxlines_old(string aa, float boxwidth, Font fontt)
        {
            // slashh lists the characters treated as one unbreakable run. notgg_old keeps its own
            // copy of the same list, so the two must change together.
            string slashh = "(1234567890/)";
            string[] stringarr = aa.Split('\n');
            Int32 return_int = 0; 
            using (var g = this.CreateGraphics())
            {
                
                foreach (string ss in stringarr)
                {
                    string str_line = ss;

                    Int32 showlines = 1; string temp_string = ""; SizeF stringSize = new SizeF();


                    do
                    {
                        for (int i = 0; i < str_line.Length; i++)
                        {
                            temp_string = temp_string + str_line[i].ToString();
                            stringSize = g.MeasureString(temp_string, fontt);

                            if (stringSize.Width > boxwidth)
                            {
                                // temp_string holds str_line[0..i] here, so the index notgg_old
                                // returns into it is also a valid cut point in str_line. Example:
                                // str_line "ab12/3xy" overflowing at '3' (i = 5) gives temp_string
                                // "ab12/3"; notgg_old returns 2, and the next line starts
                                // "12/3xy".
                                if (slashh.Contains(str_line[i].ToString()))
                                {
                                    str_line = str_line.Remove(0, notgg_old(temp_string));
                                }
                                else
                                {
                                    str_line = str_line.Remove(0, i);
                                    
                                }
                                showlines++;
                                temp_string = "";
                                break;
                            }
                        }
                        stringSize = g.MeasureString(str_line, fontt);

                    } while (stringSize.Width > boxwidth);

                    return_int = return_int + showlines;
                }
            }   
            
            return return_int;
        }



        /// <summary>
        /// Same as get_boxlines_old, but empty or whitespace-only aa returns 0 instead of 1.
        /// </summary>
        public Int32 get_boxlines2_old(string aa, float boxwidth, Font fontt)
        {
            if (aa.Trim() == "") return 0; 
            string slashh = "(1234567890/)";
            string[] stringarr = aa.Split('\n');
            Int32 return_int = 0;
            using (var g = this.CreateGraphics())
            {
                foreach (string ss in stringarr)
                {
                    string str_line = ss;
                    Int32 showlines = 1; string temp_string = ""; SizeF stringSize = new SizeF();

                    do
                    {
                        for (int i = 0; i < str_line.Length; i++)
                        {
                            temp_string = temp_string + str_line[i].ToString();
                            stringSize = g.MeasureString(temp_string, fontt);

                            if (stringSize.Width > boxwidth)
                            {
                                if (slashh.Contains(str_line[i].ToString()))
                                {
                                    str_line = str_line.Remove(0, notgg_old(temp_string));
                                }
                                else
                                {
                                    str_line = str_line.Remove(0, i);

                                }
                                showlines++;
                                temp_string = "";
                                break;
                            }
                        }
                        stringSize = g.MeasureString(str_line, fontt);

                    } while (stringSize.Width > boxwidth);

                    return_int = return_int + showlines;
                }
            }

            return return_int;
        }

        /// <summary>
        /// Largest line count over arr, using the digit-run break of get_boxlines_old and one
        /// boxwidth for all entries. An empty arr gives 0.
        /// </summary>
        public Int32 get_boxlines_array_old(string[] arr, float boxwidth, Font fontt)
        {
            string slashh = "(1234567890/)";
            Int32 arraymaxline = 0;
            using (var g = this.CreateGraphics())
            {
                foreach (string ss1 in arr)
                {
                    string[] stringarr = ss1.Split('\n');
                    Int32 return_int = 0;

                    foreach (string ss in stringarr)
                    {
                        string str_line = ss;
                        Int32 showlines = 1; string temp_string = ""; SizeF stringSize = new SizeF();

                        do
                        {
                            for (int i = 0; i < str_line.Length; i++)
                            {
                                temp_string = temp_string + str_line[i].ToString();
                                stringSize = g.MeasureString(temp_string, fontt);

                                if (stringSize.Width > boxwidth)
                                {
                                    if (slashh.Contains(str_line[i].ToString()))
                                    {
                                        str_line = str_line.Remove(0, notgg_old(temp_string));
                                    }
                                    else
                                    {
                                        str_line = str_line.Remove(0, i);

                                    }
                                    showlines++;
                                    temp_string = "";
                                    break;
                                }
                            }
                            stringSize = g.MeasureString(str_line, fontt);

                        } while (stringSize.Width > boxwidth);

                        return_int = return_int + showlines;

                    } //stringarr foreach


                    if (return_int > arraymaxline) arraymaxline = return_int;
                } //arr foreach
            }
            return arraymaxline;
        }

        



        /// <summary>
        /// Returns the index in aa where the trailing run of characters from "(1234567890/)"
        /// begins, not counting the last character, which is the one that overflowed. Example: for
        /// "ab12/3" it checks '/', '2' and '1', stops at 'b' and returns 2, so "12/3" moves to the
        /// next line together. When the run reaches the start of aa, the result is aa.Length - 1,
        /// the plain break before the last character.
        /// </summary>
        public Int32 notgg_old(string aa)
        {
            string slashh = "(1234567890/)";
            Int32 return_int = aa.Length - 1;
            do
            {
                return_int--;
                if (return_int < 0) return aa.Length - 1;

            } while (slashh.Contains(aa[return_int].ToString()));
            return return_int + 1;
        }

        /// <summary>
        /// Hands out enurri in portions of 50, each time to the first entry of valuee that equals
        /// the current smallest value, and changes valuee in place. The loop runs only while more
        /// than 50 remains, so up to 50 is left over: 120 gives two portions, 100 only one.
        /// Example: valuee {10, 30} with enurri 120 becomes {60, 80}, and 20 is left unassigned.
        /// </summary>
        public void enurri_give_average(Int32 enurri, List<Int32> valuee )
        {
            Int32 noumm = enurri;
            // sortlist is a separate list kept in step with valuee. Sorting it finds the smallest
            // value without reordering valuee.
            List<Int32> sortlist = new List<Int32>(valuee);
            while(noumm > 50)
            {
                sortlist.Sort();
                for (Int32 i = 0; i < valuee.Count; i++)
                {
                    if(valuee[i] == sortlist[0])
                    {
                        valuee[i] = valuee[i] + 50;
                        // The sorted list gets the same +50 as the chosen entry, so the next Sort
                        // reflects the change.
                        sortlist[0] = sortlist[0] + 50;
                        noumm = noumm - 50;
                        break;
                    } 
                } //valuee for
                    
            } //while
        }
        /// <summary>
        /// Builds one paragraph element per '\n'-separated line of bb, each with ParaShape aa,
        /// Style 0 and CharShape 3, after escaping bb's &amp;, &lt; and &gt;. aa is inserted as it
        /// is, so it must not contain a double quote. Empty or null bb yields one paragraph with an
        /// empty CHAR element. Example: aa "5" with bb "x\ny" gives two P elements holding "x" and
        /// "y".
        /// </summary>
        public string get_tag(string aa, string bb)
        {
            string paraStart = "<P ParaShape=\"";
            string charStart = "\" Style=\"0\"><TEXT CharShape=\"3\">" + "<CHAR>";

            string commonEnd = "</CHAR></TEXT></P>";

            if (bb == "" || bb == null)
            {
                return paraStart + aa + charStart + commonEnd;
            }
            else
            {
                // '&' must be escaped first. Escaped later, it would turn the "&lt;" and "&gt;"
                // just produced into "&amp;lt;" and "&amp;gt;".
                bb = bb.Replace("&", "&amp;");
                bb = bb.Replace("<", "&lt;");
                bb = bb.Replace(">", "&gt;");


                // Each line becomes its own paragraph. A '\r' before a '\n' stays at the end of
                // that line's text.
                string[] arrb = bb.Split('\n');

                string returnning = "";

                foreach (string ss in arrb)
                {
                    returnning = returnning + paraStart + aa + charStart + ss + commonEnd;

                }
                return returnning;
            }
        }
        /// <summary>
        /// Same as get_tag, but the character shape comes from cc instead of the fixed 3. Both pp
        /// and cc are inserted unescaped.
        /// </summary>
        public string get_tag2(string pp, string cc, string tt)
        {
            string paraStart = "<P ParaShape=\"";
            string commonEnd = "</CHAR></TEXT></P>";
            string charStart = "\" Style=\"0\"><TEXT CharShape=\"";
            string charEnd = "\">" + "<CHAR>";

            if (tt == "" || tt == null)
            {
                return paraStart + pp + charStart + cc + charEnd + commonEnd;
            }
            else
            {
                tt = tt.Replace("&", "&amp;");
                tt = tt.Replace("<", "&lt;");
                tt = tt.Replace(">", "&gt;");

                string[] arrb = tt.Split('\n');
                string returnning = "";

                foreach (string ss in arrb)
                {
                    returnning = returnning + paraStart + pp + charStart + cc + charEnd + ss + commonEnd;

                }

                return returnning;
            }
        }
        /// <summary>
        /// Like get_tag2, but clips each line to a limit that depends on how many lines there are:
        /// 20 characters for one line, 14 each for two, 7 each for three or more. Example: three
        /// lines of 10 characters come out as three lines of 7.
        /// </summary>
        public string get_tag3(string pp, string cc, string tt)
        {
            string paraStart = "<P ParaShape=\"";
            string commonEnd = "</CHAR></TEXT></P>";
            string charStart = "\" Style=\"0\"><TEXT CharShape=\"";
            string charEnd = "\">" + "<CHAR>";

            if (tt == "" || tt == null)
            {
                return paraStart + pp + charStart + cc + charEnd + commonEnd;
            }
            else
            {
                tt = tt.Replace("&", "&amp;");
                tt = tt.Replace("<", "&lt;");
                tt = tt.Replace(">", "&gt;");

                string[] arrb = tt.Split('\n');
                // The limit is applied after escaping, so each '&', '<' or '>' uses the full
                // length of its entity; a "<" takes 4 of the allowed characters.
                int maxlength = 20;
                if(arrb.Length > 1)
                {
                    if(arrb.Length <=2)
                    {
                        maxlength = 14;
                    }
                    else
                    {
                        maxlength = 7; 
                    }
                }

                string returnning = "";
                string slicedd = "";   

                foreach (string ss in arrb)
                {
                    if(ss.Length > maxlength)
                    {
                        slicedd = ss.Substring(0, maxlength);
                        int ampAt = slicedd.LastIndexOf('&');
                        // If the cut lands inside an entity, the partial entity from the last '&'
                        // onward is dropped. Example: "a&lt;b" clipped to 3 is "a&l", which
                        // becomes "a". No broken entity reaches the markup.
                        if (ampAt >= 0 && slicedd.IndexOf(';', ampAt) < 0) slicedd = slicedd.Substring(0, ampAt);
                    }
                    else
                    {
                        slicedd = ss; 
                    }
                    returnning = returnning + paraStart + pp + charStart + cc + charEnd + slicedd + commonEnd;

                }

                return returnning;
            }
        }


        /// <summary>
        /// Trims each '\n'-separated line of aa and clips it to a limit set by the line count: 20
        /// for a single line, maxnum * 2 - 1 each for two lines, maxnum each for three or more.
        /// Example: maxnum 7 allows 13 characters per line when there are two lines, and 7 per line
        /// when there are four. The single-line limit is 20 whatever maxnum is. Lines are rejoined
        /// with "\r\n".
        /// </summary>
        public string get_danlinefix(string aa,int maxnum)
        {
            string[] arrb = aa.Split('\n');
            int maxlength = 20;
            if (arrb.Length > 1)
            {
                if (arrb.Length <= 2)
                {
                    maxlength = maxnum * 2-1;
                }
                else
                {
                    maxlength = maxnum; 
                }
            }
            string fixedd = "";
            string fixedd2 = ""; 
            foreach (string ss in arrb)
            {
                // Trim also removes the '\r' that splitting on '\n' leaves behind, so CRLF and LF
                // input give the same result.
                if(ss.Trim().Length > maxlength)
                {
                    fixedd2 = ss.Trim().Substring(0, maxlength);
                }
                else
                {
                    fixedd2 = ss.Trim(); 
                }
                fixedd = fixedd + fixedd2 + "\r\n";
            }
            // TrimEnd drops the last "\r\n" and any trailing blank lines, so "a\n\n" returns just
            // "a".
            return fixedd.TrimEnd(); 
        }
        /// <summary>
        /// Escapes &amp;, &lt; and &gt; as get_tag does. '&amp;' goes first, so the entities just
        /// written are not escaped again.
        /// </summary>
        public string get_text(string bb)
        {
            bb = bb.Replace("&", "&amp;");
            bb = bb.Replace("<", "&lt;");
            bb = bb.Replace(">", "&gt;");
            return bb; 
        }
        /// <summary>
        /// Replaces the three entities written by get_text with the characters they stand for.
        /// </summary>
        public string set_text(string bb)
        {
            bb = bb.Replace("&amp;", "&" );
            bb = bb.Replace("&lt;", "<" );
            bb = bb.Replace("&gt;", ">" );
            return bb;
        }
        /// <summary>
        /// Substitutes one font name for another. Every other name, including an empty one, passes
        /// through unchanged.
        /// </summary>
        public string get_real_font(string str)
        {
            if(str=="신명조" )
            {
                return "한양신명조";
            }

            return str; 
        }

        /// <summary>
        /// Reads the whole file into memory and returns it base64-encoded, writing its length in
        /// bytes as a decimal string into sizee. Example: a 3-byte file gives sizee "3" and a
        /// 4-character result. A file longer than Int32.MaxValue bytes makes Convert.ToInt32 throw
        /// OverflowException.
        /// </summary>
        public string get_base64_from_image(String imagefile, ref string sizee)
        {
            Stream inp = new FileStream(imagefile, FileMode.OpenOrCreate,
            FileAccess.Read);
            Byte[] bytes = new Byte[inp.Length];
            inp.Read(bytes, 0, Convert.ToInt32(inp.Length));
            sizee = inp.Length.ToString();
            inp.Close();
            return Convert.ToBase64String(bytes);
        }
        /// <summary>
        /// Returns the entire text of the file at urll. StreamReader honours a byte order mark and
        /// otherwise decodes as UTF-8. A missing file throws FileNotFoundException.
        /// </summary>
        public string get_fromfile(string urll)
        {
            StreamReader r = new StreamReader(urll);

            string imageText = r.ReadToEnd();
            r.Close();
            return imageText; 
        }

        /// <summary>
        /// Reads url1 when File.Exists reports it present, and url2 otherwise. If url2 is also
        /// missing, the StreamReader constructor throws FileNotFoundException.
        /// </summary>
        public string get_fromfile2(string url1, string url2)
        {
            if(File.Exists(url1))
            {
                StreamReader r = new StreamReader(url1);

                string imageText = r.ReadToEnd();
                r.Close();
                return imageText; 
            }
            else
            {
                StreamReader r = new StreamReader(url2);

                string imageText = r.ReadToEnd();
                r.Close();
                return imageText;
               
            }
        }

        /// <summary>
        /// For the five listed days, sets yyy to yuilindex(aday) * maxgosii. Example: "수" with
        /// maxgosii 6 gives 12. For "월" or any unlisted string, yyy keeps the value the caller
        /// passed in.
        /// </summary>
        public void set_firstday(string aday, ref int yyy, int maxgosii)
        {
            switch(aday)
            {
                case "화":
                    yyy = 1 * maxgosii;
                    break;
                case "수":
                    yyy = 2 * maxgosii;
                    break;
                case "목":
                    yyy = 3 * maxgosii;
                    break;
                case "금":
                    yyy = 4 * maxgosii;
                    break;
                case "토":
                    yyy = 5 * maxgosii;
                    break;
            }
        }

        /// <summary>
        /// Folds "듣", "쓰" and "읽" into "국", the code that shares index 0 with them in the
        /// get_subsisu_index family. All other codes pass through unchanged.
        /// </summary>
        public string conv_subj(string aa)
        {
            if(aa == "듣" || aa =="쓰" || aa == "읽") return "국";
            return aa; 
        }

        /// <summary>
        /// Maps a one-character subject code to a column index. There are three tables, chosen by
        /// ayear: "1"/"2", "3"/"4", or any other value including empty. "국" and the three codes
        /// conv_subj folds into it are 0 in every table. An unlisted code also returns 0, so it
        /// lands in the same column as "국". Example: "수" is 1 for ayear "2" but 3 for ayear "5".
        /// </summary>
        public Int32 get_subsisu_index(string subj,string ayear)
        {
            if (subj == "국" || subj == "듣" || subj == "읽" || subj == "쓰") return 0;
            if (ayear == "1" || ayear == "2")
            {
                if (subj == "수") return 1;
                if (subj == "바") return 2;
                if (subj == "슬") return 3;
                if (subj == "즐") return 4;
                if (subj == "자") return 5;
                if (subj == "동") return 6;
                if (subj == "진") return 7;
                if (subj == "안") return 8;
            }
            else if (ayear == "3" || ayear == "4")
            {
                if (subj == "사") return 1;
                if (subj == "도") return 2;
                if (subj == "수") return 3;
                if (subj == "과") return 4;
                if (subj == "체") return 5;
                if (subj == "음") return 6;
                if (subj == "미") return 7;
                if (subj == "영") return 8;
                if (subj == "자") return 9;
                if (subj == "동") return 10;
                if (subj == "봉") return 11;
                if (subj == "진") return 12;
            }
            else
            {
                if (subj == "사") return 1;
                if (subj == "도") return 2;
                if (subj == "수") return 3;
                if (subj == "과") return 4;
                if (subj == "실") return 5;
                if (subj == "체") return 6;
                if (subj == "음") return 7;
                if (subj == "미") return 8;
                if (subj == "영") return 9;
                if (subj == "자") return 10;
                if (subj == "동") return 11;
                if (subj == "봉") return 12;
                if (subj == "진") return 13;
            }



            return 0;
        }

        /// <summary>
        /// Same tables as get_subsisu_index except for ayear "1"/"2". There, "통" and "바" share
        /// index 2, and "봉" is added at 7, which moves "진" to 8 and "안" to 9.
        /// </summary>
        public Int32 get_subsisu_index_tong(string subj, string ayear)
        {
            if (subj == "국" || subj == "듣" || subj == "읽" || subj == "쓰") return 0;
            if (ayear == "1" || ayear == "2")
            {
                if (subj == "수") return 1;
                if (subj == "통") return 2;
                if (subj == "바") return 2;
                if (subj == "슬") return 3;
                if (subj == "즐") return 4;
                if (subj == "자") return 5;
                if (subj == "동") return 6;
                if (subj == "봉") return 7;
                if (subj == "진") return 8;
                if (subj == "안") return 9;
            }
            else if (ayear == "3" || ayear == "4")
            {
                if (subj == "사") return 1;
                if (subj == "도") return 2;
                if (subj == "수") return 3;
                if (subj == "과") return 4;
                if (subj == "체") return 5;
                if (subj == "음") return 6;
                if (subj == "미") return 7;
                if (subj == "영") return 8;
                if (subj == "자") return 9;
                if (subj == "동") return 10;
                if (subj == "봉") return 11;
                if (subj == "진") return 12;
            }
            else
            {
                if (subj == "사") return 1;
                if (subj == "도") return 2;
                if (subj == "수") return 3;
                if (subj == "과") return 4;
                if (subj == "실") return 5;
                if (subj == "체") return 6;
                if (subj == "음") return 7;
                if (subj == "미") return 8;
                if (subj == "영") return 9;
                if (subj == "자") return 10;
                if (subj == "동") return 11;
                if (subj == "봉") return 12;
                if (subj == "진") return 13;
            }



            return 0;
        }

        /// <summary>
        /// For ayear "1"/"2", this table has "통" at 2 followed by the activity codes at 3 to 7. It
        /// has no entries for "바", "슬" or "즐", which therefore return 0. The other two grade tables
        /// match get_subsisu_index.
        /// </summary>
        public Int32 get_subsisu_index_tong2(string subj, string ayear)
        {
            if (subj == "국" || subj == "듣" || subj == "읽" || subj == "쓰") return 0;
            if (ayear == "1" || ayear == "2")
            {
                if (subj == "수") return 1;
                if (subj == "통") return 2;
                if (subj == "자") return 3;
                if (subj == "동") return 4;
                if (subj == "봉") return 5;
                if (subj == "진") return 6;
                if (subj == "안") return 7;
            }
            else if (ayear == "3" || ayear == "4")
            {
                if (subj == "사") return 1;
                if (subj == "도") return 2;
                if (subj == "수") return 3;
                if (subj == "과") return 4;
                if (subj == "체") return 5;
                if (subj == "음") return 6;
                if (subj == "미") return 7;
                if (subj == "영") return 8;
                if (subj == "자") return 9;
                if (subj == "동") return 10;
                if (subj == "봉") return 11;
                if (subj == "진") return 12;
            }
            else
            {
                if (subj == "사") return 1;
                if (subj == "도") return 2;
                if (subj == "수") return 3;
                if (subj == "과") return 4;
                if (subj == "실") return 5;
                if (subj == "체") return 6;
                if (subj == "음") return 7;
                if (subj == "미") return 8;
                if (subj == "영") return 9;
                if (subj == "자") return 10;
                if (subj == "동") return 11;
                if (subj == "봉") return 12;
                if (subj == "진") return 13;
            }



            return 0;
        }

        /// <summary>
        /// Formats a signed change, with an explicit '+' on positive values: 5 gives "+5", 0 gives
        /// "0" and -3 gives "-3".
        /// </summary>
        public string get_junggam(int aa)
        {
            if(aa > 0)
            {
                return "+" + aa.ToString(); 

            }
            return aa.ToString(); 
        }

        /// <summary>
        /// Same as get_junggam, except that 0 becomes the dot "⋅" instead of "0".
        /// </summary>
        public string get_junggam_gum(int aa)
        {
            if (aa == 0)
            {
                return "⋅";

            }
            if (aa > 0)
            {
                return "+" + aa.ToString(); 
            }
            return aa.ToString();
        }

        /// <summary>
        /// Wraps a comma list as "(" + list + "학년)", so "3,4" gives "(3,4학년)". Empty input, or any
        /// 11-character input such as "1,2,3,4,5,6", returns "". The split and rejoin keep the
        /// items in order, and TrimEnd then removes trailing commas, so "3,4," also gives
        /// "(3,4학년)".
        /// </summary>
        public string get_bigoyear(string bi)
        {
            if(bi == ""   || bi.Length == 11)
            {
                return "";
            }

            string retval = "(";
            foreach(var aaa in bi.Split(','))
            {
                retval = retval + aaa + ","; 
            }
            retval = retval.TrimEnd(',');

            return retval + "학년)"; 
        }
        /// <summary>
        /// Index from "월" = 0 through "토" = 5. Any other string, including empty, gives 6.
        /// </summary>
        public int yuilindex(string yuil)
        {
            if (yuil == "월") return 0;
            if (yuil == "화") return 1;
            if (yuil == "수") return 2;
            if (yuil == "목") return 3;
            if (yuil == "금") return 4;
            if (yuil == "토") return 5;
            return 6;
        }

        /// <summary>
        /// Returns a fixed code string for an ilsu value, from one table when isfirst is true and
        /// another when it is false. Empty ilsu gives "22" or "23", and unlisted values fall back
        /// to "9" or "2". The tables differ in coverage: "26" and "28" are listed only for isfirst
        /// false, so "26" gives "9" when true and "15" when false.
        /// </summary>
        public string get_boardfill_g(string ilsu, bool isfirst)
        {
            if( isfirst == true)
            {
                if (ilsu == "") return "22"; 

                if (ilsu == "3" ||  ilsu=="7" || ilsu == "27") return "7"; 
                if (ilsu == "0" || ilsu == "50" || ilsu == "31" || ilsu == "23") return "8";
                if (ilsu == "8" || ilsu == "9" || ilsu == "10" || ilsu == "11" || ilsu == "12" || ilsu == "13" || ilsu=="30") return "7";
                if (ilsu == "6") return "9"; 


                return "9"; 
            }
            else
            {
                if (ilsu == "") return "23";

                if (ilsu == "3" || ilsu == "7" || ilsu == "26" || ilsu == "27" || ilsu == "28") return "15";
                if (ilsu == "0" || ilsu == "50" || ilsu == "31" || ilsu == "23") return "10";
                if (ilsu == "8" || ilsu == "9" || ilsu == "10" || ilsu == "11" || ilsu == "12" || ilsu == "13" || ilsu == "30") return "15";
                if (ilsu == "6") return "2";


                return "2";
            }

           
        }

        /// <summary>
        /// Splits a comma list and, for login_year "3"/"4" or "1"/"2", replaces listed codes with
        /// another code from that grade's set. Example: "실" becomes "과" for year 3 and "슬" for year
        /// 1. Any other login_year leaves the codes unchanged. Duplicates are kept. Trailing commas
        /// are trimmed after rejoining, so "실,행," with "3" gives "과,자".
        /// </summary>
        public string convert_goju_subj_name(string aa, string login_year)
        {
            string[] arr = aa.Split(',');

            switch(login_year)
            {
                case "3":
                case "4":
                    for(Int32 i0 = 0; i0 < arr.Length; i0++)
                    {
                        switch(arr[i0])
                        {
                            case "실":
                                arr[i0] = "과"; 
                                break;
                            case "재":
                            case "특":
                                arr[i0] = "자";
                                break;
                            case "행":
                            case "적":
                                arr[i0] = "자";
                                break;
                            case "계":
                                arr[i0] = "동"; 
                                break;
                        }
                    }
                    break;
                case "1":
                case "2":
                    for (Int32 i0 = 0; i0 < arr.Length; i0++)
                    {
                        switch (arr[i0])
                        {
                            case "실":
                            case "과":
                                arr[i0] = "슬"; 
                                break;
                            case "재":
                            case "특":
                            case "영":
                                arr[i0] = "자";
                                break;
                            case "봉":
                            case "안":
                                arr[i0] = "자"; 
                                break;
                            case "계":
                                arr[i0] = "동";
                                break;
                            case "음":
                            case "체":
                            case "미":
                                arr[i0] = "즐"; 
                                break;
                            case "사":
                            case "도":
                                arr[i0] = "바";
                                break;
                        }
                    }
                    break;
            }
            string retval = ""; 

            foreach(string st in arr)
            {
                retval = retval + st + ","; 
            }
            return retval.TrimEnd(','); 


        }

        /// <summary>
        /// Expands a one-character code to the subject's full name. "듣", "읽" and "쓰" share "국"'s
        /// name, and the six activity codes share one name. Unknown codes and longer strings are
        /// returned unchanged.
        /// </summary>
        public string conv_subjfullname(string subj)
        {
            string rr = subj;
            switch(subj)
            {
                case "국":
                case "듣":
                case "읽":
                case "쓰":
                    rr = "국어";
                    break;
                case "수":
                    rr = "수학";
                    break;
                case "사":
                    rr = "사회";
                    break;
                case "과":
                    rr = "과학";
                    break;
                case "도":
                    rr = "도덕";
                    break;
                case "음":
                    rr = "음악";
                    break;
                case "미":
                    rr = "미술";
                    break;
                case "체":
                    rr = "체육";
                    break;
                case "실":
                    rr = "실과";
                    break;
                case "영":
                    rr = "영어";
                    break;
                case "통":
                    rr = "통합교과";
                    break;
                case "바":
                    rr = "바른생활";
                    break;
                case "슬":
                    rr = "슬기로운생활";
                    break;
                case "즐":
                    rr = "즐거운생활";
                    break;
                case "자":
                case "동":
                case "봉":
                case "진":
                case "안":
                case "창":
                    rr = "창의적체험활동";
                    break;
            }

            return rr;
        }

        /// <summary>
        /// Short-name counterpart of conv_subjfullname. Unlike it, "듣", "읽" and "쓰" are not listed
        /// and come back unchanged. Its outputs "창체", "통합", "바생", "슬생" and "즐생" are exactly the
        /// keys get_subj_fullname expands.
        /// </summary>
        public string conv_subjname_2name(string subj)
        {
            string rr = subj;

            switch (subj)
            {
                case "국":
                    rr = "국어";
                    break;
                case "수":
                    rr = "수학";
                    break;
                case "사":
                    rr = "사회";
                    break;
                case "과":
                    rr = "과학";
                    break;
                case "도":
                    rr = "도덕";
                    break;
                case "음":
                    rr = "음악";
                    break;
                case "미":
                    rr = "미술";
                    break;
                case "체":
                    rr = "체육";
                    break;
                case "실":
                    rr = "실과";
                    break;
                case "영":
                    rr = "영어";
                    break;
                case "통":
                    rr = "통합";
                    break;
                case "바":
                    rr = "바생";
                    break;
                case "슬":
                    rr = "슬생";
                    break;
                case "즐":
                    rr = "즐생";
                    break;
                case "자":
                case "동":
                case "봉":
                case "진":
                case "안":
                case "창":
                    rr = "창체";
                    break;
            }

            return rr;
        }
        /// <summary>
        /// Like conv_subjname_2name, but "자", "동", "봉" and "진" each get their own name, and "안" is
        /// not listed, so it is returned unchanged.
        /// </summary>
        public string conv_subjname_2name_cyoungyuk(string subj)
        {
            string rr = subj;

            switch (subj)
            {
                case "국":
                    rr = "국어";
                    break;
                case "수":
                    rr = "수학";
                    break;
                case "사":
                    rr = "사회";
                    break;
                case "과":
                    rr = "과학";
                    break;
                case "도":
                    rr = "도덕";
                    break;
                case "음":
                    rr = "음악";
                    break;
                case "미":
                    rr = "미술";
                    break;
                case "체":
                    rr = "체육";
                    break;
                case "실":
                    rr = "실과";
                    break;
                case "영":
                    rr = "영어";
                    break;
                case "통":
                    rr = "통합";
                    break;
                case "바":
                    rr = "바생";
                    break;
                case "슬":
                    rr = "슬생";
                    break;
                case "즐":
                    rr = "즐생";
                    break;
                case "자":
                    rr = "자율";
                    break;
                case "동":
                    rr = "동아리";
                    break;
                case "봉":
                    rr = "봉사";
                    break;
                case "진":
                    rr = "진로";
                    break;
                case "창":
                    rr = "창체";
                    break;
            }

            return rr;
        }
        /// <summary>
        /// When changche is longer than 5 characters, it is ignored and subj is expanded as in
        /// conv_subjfullname, except that "안" is not listed. Otherwise changche alone decides: the
        /// four codes written with single quotes, such as "'동'", map to activity names. Any other
        /// short value, including "", returns subj unchanged.
        /// </summary>
        public string conv_subjfullname(string subj, string changche)
        {
            string rr = subj;
            if(changche.Length > 5)
            {
                switch (subj)
                {
                    case "국":
                    case "듣":
                    case "읽":
                    case "쓰":
                        rr = "국어";
                        break;
                    case "수":
                        rr = "수학";
                        break;
                    case "사":
                        rr = "사회";
                        break;
                    case "과":
                        rr = "과학";
                        break;
                    case "도":
                        rr = "도덕";
                        break;
                    case "음":
                        rr = "음악";
                        break;
                    case "미":
                        rr = "미술";
                        break;
                    case "체":
                        rr = "체육";
                        break;
                    case "실":
                        rr = "실과";
                        break;
                    case "영":
                        rr = "영어";
                        break;
                    case "통":
                        rr = "통합교과";
                        break;
                    case "바":
                        rr = "바른생활";
                        break;
                    case "슬":
                        rr = "슬기로운생활";
                        break;
                    case "즐":
                        rr = "즐거운생활";
                        break;
                    case "자":
                    case "동":
                    case "봉":
                    case "진":
                    case "창":
                        rr = "창의적체험활동";
                        break;
                }
            }
            else
            {
                switch(changche)
                {
                    case "'자'":
                        rr = "자율활동"; 
                        break;
                    case "'동'":
                        rr = "동아리활동";
                        break;
                    case "'봉'":
                        rr = "봉사활동";
                        break;
                    case "'진'":
                        rr =  "진로활동";
                        break;
                }
            }

            

            return rr;
        }
        /// <summary>
        /// subj must have at least one character, because Substring(0, 1) takes its first character
        /// and only that character is matched; "읽기" gives "국어". An unmatched character returns the
        /// whole subj. When cyunguk is non-empty, its first character decides instead, and subj is
        /// returned only if that character is unlisted.
        /// </summary>
        public string conv_subjfullname2(string subj, string cyunguk)
        {
            string return_value = subj;
            string first_subj = subj.Substring(0, 1);
            if (cyunguk == "")
            {
                switch (first_subj)
                {
                    case "국":
                    case "듣":
                    case "읽":
                    case "쓰":
                        return_value = "국어";
                        break;
                    case "수":
                        return_value = "수학";
                        break;
                    case "사":
                        return_value = "사회";
                        break;
                    case "과":
                        return_value = "과학";
                        break;
                    case "도":
                        return_value = "도덕";
                        break;
                    case "음":
                        return_value = "음악";
                        break;
                    case "미":
                        return_value = "미술";
                        break;
                    case "체":
                        return_value = "체육";
                        break;
                    case "실":
                        return_value = "실과";
                        break;
                    case "영":
                        return_value = "영어";
                        break;
                    case "통":
                        return_value = "통합교과";
                        break;
                    case "바":
                        return_value = "바른생활";
                        break;
                    case "슬":
                        return_value = "슬기로운생활";
                        break;
                    case "즐":
                        return_value = "즐거운생활";
                        break;
                    case "자":
                    case "동":
                    case "봉":
                    case "진":
                    case "안":
                    case "창":
                        return_value = "창의적체험활동";
                        break;
                }
            }
            else
            {
                string first_changche = cyunguk.Substring(0, 1);
                switch (first_changche)
                {
                    case "자":
                        string nn = inicls.IniControl.getIni(@".\usd.ini", "login", "ayear");

                         if (nn == "1" || nn == "2")
                        {
                            return_value = "자율⋅자치활동";
                        }
                        else
                        {
                            return_value = "자율활동";
                        }
                        break;
                    case "동":
                        return_value = "동아리활동";
                        break;
                    case "봉":
                        return_value = "봉사활동";
                        break;
                    case "진":
                        return_value = "진로활동";
                        break;
                }
            }

            return return_value;
        }

        /// <summary>
        /// Expands the two-character short names to full names written with spaces. Other strings,
        /// including one-character codes, are returned unchanged.
        /// </summary>
        public string get_subj_fullname(string aa)
        {
            switch (aa)
            {
                case "창체":
                    return "창의적 체험할동";

                case "통합":
                    return "통합 교과";

                case "바생":
                    return "바른 생활";

                case "슬생":
                    return "슬기로운 생활";


                case "즐생":
                    return "즐거운 생활";

                default:
                    return aa;

            }

        }

    }
}
