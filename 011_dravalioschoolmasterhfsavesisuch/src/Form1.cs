using System;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.Windows.Forms;
using OleDb = System.Data.OleDb;
using System.Data.OleDb;

namespace dravalio.schoolmaster.hf_save_sisucheck12
{
    /// <summary>
    /// Summary description for Form1.
    /// </summary>
    public partial class Form1 : System.Windows.Forms.Form
    {

        bool monthh;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button button1;
        public Form1()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }
        /// <summary>
        /// Writes a sheet at construction time, chosen by jong: "00" gives the overall sheet, "0"
        /// the second sheet, and any other value, null included, is passed on as the category.
        /// </summary>
        public Form1(string jong)
        {
            if (jong == "00")
            {
                save_sisucheck1_hml_f();
            }
            else if (jong == "0")
            {
                save_sisucheck2_hml_f();
            }
            else
            {
                save_sisucheck3_hml_f(jong);
            }
        }
        /// <summary>
        /// Same selection as the one-argument constructor, except that a category is written
        /// through the two-argument overload with true.
        /// </summary>
        public Form1(string jong, bool showbanh)
        {
            if (jong == "00")
            {
                save_sisucheck1_hml_f();
            }
            else if (jong == "0")
            {
                save_sisucheck2_hml_f();
            }
            else
            {
                save_sisucheck3_hml_f(jong, true);
            }
        }

        /// <summary>
        /// Setting this to true points ConStr2 at the database under the bin folder; setting it
        /// back to false leaves ConStr2 as it is, so the change lasts for the life of the form.
        /// </summary>
        public bool Monthh{get{return monthh;}set{monthh=value; if(monthh){ConStr2 = @"Provider=Microsoft.Jet.OLEDB.4.0;Data Source=bin\sm_md.mdb";}}}

        string ConStr2 = @"Provider=Microsoft.Jet.OLEDB.4.0;Data Source=sm_md.mdb";
        /// <summary>
        /// Index 0 is empty, so index n gives the nth marker; valid indices run 0 to 31 and
        /// anything larger throws.
        /// </summary>
        string[] unico1 = new string[] {"",
            "①",
            "②",
            "③",
            "④",
            "⑤",
            "⑥",
            "⑦",
            "⑧",
            "⑨",
            "⑩",
            "⑪",
            "⑫",
            "⑬",
            "⑭",
            "⑮",
            "\uDB80\uDE89\uDB80\uDE98",
            "\uDB80\uDE89\uDB80\uDE99",
            "\uDB80\uDE89\uDB80\uDE9A",
            "\uDB80\uDE89\uDB80\uDE9B",
            "\uDB80\uDE8A\uDB80\uDE92",
            "\uDB80\uDE8A\uDB80\uDE93",
            "\uDB80\uDE8A\uDB80\uDE94",
            "\uDB80\uDE8A\uDB80\uDE95",
            "\uDB80\uDE8A\uDB80\uDE96",
            "\uDB80\uDE8A\uDB80\uDE97",
            "\uDB80\uDE8A\uDB80\uDE98",
            "\uDB80\uDE8A\uDB80\uDE99",
            "\uDB80\uDE8A\uDB80\uDE9A",
            "\uDB80\uDE8A\uDB80\uDE9B",
            "\uDB80\uDE8B\uDB80\uDE92",
            "\uDB80\uDE8B\uDB80\uDE93"
        };
        /// <summary>
        /// Laid out like unico1, with index 0 empty and 31 markers after it.
        /// </summary>
        string[] unico2 = new string[] {"",
            "❶",
            "❷",
            "❸",
            "❹",
            "❺",
            "❻",
            "❼",
            "❽",
            "❾",
            "\uDB80\uDE9D\uDB80\uDEA6",
            "\uDB80\uDE9D\uDB80\uDEA7",
            "\uDB80\uDE9D\uDB80\uDEA8",
            "\uDB80\uDE9D\uDB80\uDEA9",
            "\uDB80\uDE9D\uDB80\uDEAA",
            "\uDB80\uDE9D\uDB80\uDEAB",
            "\uDB80\uDE9D\uDB80\uDEAC",
            "\uDB80\uDE9D\uDB80\uDEAD",
            "\uDB80\uDE9D\uDB80\uDEAE",
            "\uDB80\uDE9D\uDB80\uDEAF",
            "\uDB80\uDE9E\uDB80\uDEA6",
            "\uDB80\uDE9E\uDB80\uDEA7",
            "\uDB80\uDE9E\uDB80\uDEA8",
            "\uDB80\uDE9E\uDB80\uDEA9",
            "\uDB80\uDE9E\uDB80\uDEAA",
            "\uDB80\uDE9E\uDB80\uDEAB",
            "\uDB80\uDE9E\uDB80\uDEAC",
            "\uDB80\uDE9E\uDB80\uDEAD",
            "\uDB80\uDE9E\uDB80\uDEAE",
            "\uDB80\uDE9E\uDB80\uDEAF",
            "\uDB80\uDE9F\uDB80\uDEA6",
            "\uDB80\uDE9F\uDB80\uDEA7"
        };
        /// <summary>
        /// Laid out like unico1, with index 0 empty and 31 markers after it.
        /// </summary>
        string[] unico3 = new string[] {"",
            "\uDB80\uDECE",
            "\uDB80\uDECF",
            "\uDB80\uDED0",
            "\uDB80\uDED1",
            "\uDB80\uDED2",
            "\uDB80\uDED3",
            "\uDB80\uDED4",
            "\uDB80\uDED5",
            "\uDB80\uDED6",
            "\uDB80\uDED7\uDB80\uDEE0",
            "\uDB80\uDED7\uDB80\uDEE1",
            "\uDB80\uDED7\uDB80\uDEE2",
            "\uDB80\uDED7\uDB80\uDEE3",
            "\uDB80\uDED7\uDB80\uDEE4",
            "\uDB80\uDED7\uDB80\uDEE5",
            "\uDB80\uDED7\uDB80\uDEE6",
            "\uDB80\uDED7\uDB80\uDEE7",
            "\uDB80\uDED7\uDB80\uDEE8",
            "\uDB80\uDED7\uDB80\uDEE9",
            "\uDB80\uDED8\uDB80\uDEE0",
            "\uDB80\uDED8\uDB80\uDEE1",
            "\uDB80\uDED8\uDB80\uDEE2",
            "\uDB80\uDED8\uDB80\uDEE3",
            "\uDB80\uDED8\uDB80\uDEE4",
            "\uDB80\uDED8\uDB80\uDEE5",
            "\uDB80\uDED8\uDB80\uDEE6",
            "\uDB80\uDED8\uDB80\uDEE7",
            "\uDB80\uDED8\uDB80\uDEE8",
            "\uDB80\uDED8\uDB80\uDEE9",
            "\uDB80\uDED9\uDB80\uDEE0",
            "\uDB80\uDED9\uDB80\uDEE1"
        };
        private void button1_Click(object sender, System.EventArgs e)
        {
            // The wait cursor is set before the long save and is not restored here.
            Cursor.Current = Cursors.WaitCursor;
            save_sisucheck1_hml_f();


        }
        private void save_sisucheck1_hml_f()
        {
            // The parameterless form always passes true.
            save_sisucheck1_hml_f(true);
        }
    }
}
