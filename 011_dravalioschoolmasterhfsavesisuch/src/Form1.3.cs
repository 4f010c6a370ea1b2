using System.Windows.Forms;

namespace dravalio.schoolmaster.hf_save_sisucheck12
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Overload that defaults the second flag to false for callers passing only the year.
        /// </summary>
        private void save_sisucheck3_hml_f(string yyear)
        {
            save_sisucheck3_hml_f(yyear, false);
        }
    }
}
