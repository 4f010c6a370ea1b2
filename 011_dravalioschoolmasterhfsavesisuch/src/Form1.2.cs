using System.Windows.Forms;
using System.Data.SqlClient;


namespace dravalio.schoolmaster.hf_save_sisucheck12
{
	public partial class Form1 : System.Windows.Forms.Form
	{
		/// <summary>
		/// Parameterless overload; always forwards to the overload taking true.
		/// </summary>
		private void save_sisucheck2_hml_f()
		{ save_sisucheck2_hml_f(true); }
	}
}
