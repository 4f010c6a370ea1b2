// TEMPORARY: replaced by the cloud issue's class. An empty shell with the member that part 002 calls.
using System.Windows.Forms;

namespace dravalio.schoolmaster.cloud_sisuhak_form
{
    public class Form2 : Form
    {
        public Form2(int mode) { }

        public void backup_db_auto(string user) { }
    }
}
