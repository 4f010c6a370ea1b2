// TEMPORARY: replaced by the cloud issue's class. get_baninfo is the school-registration lookup: the service can't be
// had, so it answers null ("not registered") every time.
using System.Collections.Generic;
using System.Windows.Forms;

namespace dravalio.schoolmaster.setting_ban
{
    public class Form1 : Form
    {
        public Form1(int mode) { }

        public List<string>[] get_baninfo(bool a, bool b) { return null; }
    }
}
