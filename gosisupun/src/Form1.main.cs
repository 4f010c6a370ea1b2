using System.Collections.Generic;
using System.Data.OleDb;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace dravalio.schoolmaster.gosisupun
{
    /// <summary>
    /// 학년도 교육과정 편제: 한 학년(ayear)이 속한 학년군의 교과(군)·창체 시수를 gsisup.mdb에 편성한다.
    /// </summary>
    public partial class Form1 : Form
    {
        string ayear;
        string aayear;
        string ayearsql;
        string syear;
        string userdir;
        string hakyear;
        string ahak;
        string ConStr = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=gsisup.mdb";
        string maindb = "gsisup.mdb";
        // 되돌리기용 사본(일련번호가 파일 이름). 0번은 열 때의 사본이므로 새 사본은 1번부터다.
        string back_dir = "./bin_hdb/";
        int redo_current = 1;
        int db_saved_maxinum = 20;
        string RegSetting = @"Software\schoolmaster\gosisupun";

        // tbarr[0..107]: t1..t108(gsisup7의 gnum 순서), tbarr[108..207]: 교과(군)마다 기준·편성·증감·비율 네 칸
        Control[] tbarr = new Control[208];
        TextBox tbup;
        TextBox[] cyoung, cyoung1, cyoung2, cyoung3, cyoung4, anjun;
        Label[] junggam;
        TextBox[] hj_tba, hj_tbb;

        Label[] bs1, bs2, bs3, bs4, bs5, bs6, bs7, bs8, bs9, bs10;
        List<Label[]> bslist = new List<Label[]>();
        List<Label> bslist_cb = new List<Label>();
        List<Label> bslist_cbh = new List<Label>();
        List<TextBox> bslist_cp = new List<TextBox>();
        List<TextBox[]> bslist_cph = new List<TextBox[]>();
        List<TextBox> bslist_yeartime1 = new List<TextBox>();
        List<TextBox> bslist_yeartime2 = new List<TextBox>();

        // 상자 이름 → 교과(군) 기호(예 "b3"), 교과(군) → 그 과목 줄들, 교과(군) → tbarr의 비교 칸 첫 번호
        Dictionary<string, string> teduri_group = new Dictionary<string, string>();
        Dictionary<string, List<Control>> teduri_rows = new Dictionary<string, List<Control>>();
        Dictionary<string, int> teduri_block = new Dictionary<string, int>();

        string ttt = "";
        string sisuvalue = "";
        string combo1 = "";
        string combo2 = "";
        bool stok, chapp, text_changed, ischanged, apply_changed, changcheyoungyuk_punsung;
        bool booksisu_loaded, load_yeartime, undo2time, picturebox_undo_enable, picturebox_redo_enable;
        List<int> undo_db = new List<int>();
        List<int> redo_db = new List<int>();
        int anjun_gijusisu = 0;

        /// <param name="ayear">학년 "1"~"6"</param>
        public Form1(string ayear)
        {
            InitializeComponent();
            this.ayear = ayear;
            string b = ayear == "1" || ayear == "2" ? "1" : ayear == "3" || ayear == "4" ? "3" : "5";
            string b2 = (int.Parse(b) + 1).ToString();
            ayearsql = " and gyear in ('" + b + "', '" + b2 + "')";

            cyoung = band_boxes("t", int.Parse(b) / 2 * 4 + 97, 4);
            cyoung1 = band_boxes("tb_cy" + b + "1", 1, 4);
            cyoung2 = band_boxes("tb_cy" + b + "2", 1, 4);
            cyoung3 = band_boxes("tb_cy" + b + "3", 1, 4);
            cyoung4 = band_boxes("tb_cy" + b + "4", 1, 4);
            anjun = band_boxes("tb_cy15", 1, 4);

            // gmemo gg '0': gt 편제 제목, gc "1"이면 모든 학년이 함께 쓰는 gsisup. gg '1': gc "0"이면 창체를 영역별로 편성하지 않는다.
            OleDbConnection Conn = new OleDbConnection(ConStr);
            Conn.Open();
            OleDbDataReader r = new OleDbCommand("Select gg, gc, gt From gmemo Where gg in ('0', '1')", Conn).ExecuteReader();
            while (r.Read())
            {
                if (r[0].ToString() == "0")
                {
                    aayear = r[1].ToString() == "1" ? "gsisup" : "gsisup" + ayear;
                    textBox_title.Text = r[2].ToString();
                }
                else changcheyoungyuk_punsung = r[1].ToString() != "0";
            }
            r.Close();
            Conn.Close();
            if (aayear == null) aayear = "gsisup" + ayear;

            read_userdir();
            set_hakyun_label();
            set_hak_ja_btarr();
            load_f_data();
            set_booksisu_panel();
        }

        private TextBox[] band_boxes(string prefix, int first, int count)
        {
            return Enumerable.Range(first, count).Select(n => (TextBox)Controls.Find(prefix + n, true)[0]).ToArray();
        }

        /// <summary>
        /// 상자에 올라가면 그 교과(군)의 과목 이름표를 밝히고, 학년군의 네모로 교과(군)의 기준시수 줄과 과목 줄을 표시한다.
        /// 지금 학년군이 아닌 상자는 그대로 둔다.
        /// </summary>
        void set_teduri(string tag, string name)
        {
            string g;
            if (!teduri_group.TryGetValue(name, out g)) return;
            List<Control> rows = teduri_rows[g];
            Label[] squares = ayear == "1" || ayear == "2" ? new[] { label_backsquare }
                : ayear == "3" || ayear == "4" ? new[] { label_squre31, label_squre32 } : new[] { label_squre51, label_squre52 };
            if (squares[0].Parent != rows[0].Parent) return;

            foreach (Control c in rows) if (c is Label) c.BackColor = Color.Gold;
            set_square(squares[0], tbarr.Skip(teduri_block[g]).Take(4));
            if (squares.Length > 1) set_square(squares[1], rows);
        }

        /// <summary>
        /// 네모를 칸들 왼쪽 끝에 세로 띠로 놓는다.
        /// </summary>
        private void set_square(Label square, IEnumerable<Control> cs)
        {
            Rectangle r = cs.Select(c => c.Bounds).Aggregate(Rectangle.Union);
            square.Bounds = new Rectangle(r.Left, r.Top, 5, r.Height);
            square.BringToFront();
            square.Visible = true;
        }

        void set_subj_labelbackcolor_ini()
        {
            if (ayear == "1" || ayear == "2") set_subj_labelbackcolor_ini12();
            else if (ayear == "3" || ayear == "4") set_subj_labelbackcolor_ini34();
            else if (ayear == "5" || ayear == "6") set_subj_labelbackcolor_ini56();
        }

        /// <summary>
        /// 상자의 오른쪽 클릭 메뉴가 다룰 상자.
        /// </summary>
        private void t1_MouseDown(object sender, MouseEventArgs e)
        {
            tbup = (TextBox)sender;
        }

        /// <summary>
        /// 학기집중이수: 같은 학년 다른 학기의 시수를 이 학기로 모은다.
        /// </summary>
        private void hakgi_jipjung(TextBox tb)
        {
            int n = int.Parse(tb.Name.Substring(1));
            TextBox other = (TextBox)tbarr[n % 2 == 1 ? n : n - 2];
            tb.Text = (int.Parse(tb.Text) + int.Parse(other.Text)).ToString();
            other.Text = "0";
            save_boxes(tb, other);
        }

        /// <summary>
        /// 학년집중이수: 학년군의 다른 학년 시수를 학기별로 이 학년으로 모은다.
        /// </summary>
        private void year_jipjung(TextBox tb)
        {
            int n = int.Parse(tb.Name.Substring(1)) - 1;
            int mine = n - n % 2;
            int other = n - n % 4 + (mine % 4 == 0 ? 2 : 0);
            for (int i = 0; i < 2; i++)
            {
                tbarr[mine + i].Text = (int.Parse(tbarr[mine + i].Text) + int.Parse(tbarr[other + i].Text)).ToString();
                tbarr[other + i].Text = "0";
            }
            save_boxes((TextBox)tbarr[mine], (TextBox)tbarr[mine + 1], (TextBox)tbarr[other], (TextBox)tbarr[other + 1]);
        }

        /// <summary>
        /// 주당 hours시간 운영: 그 학기의 기준 주 수(1학기 comboBox1, 2학기 comboBox2)만큼 곱한 시수.
        /// </summary>
        private void set_week_sisu(TextBox tb, int hours)
        {
            ComboBox weeks = int.Parse(tb.Name.Substring(1)) % 2 == 1 ? comboBox1 : comboBox2;
            tb.Text = (hours * int.Parse(weeks.Text.Replace("주", ""))).ToString();
            save_boxes(tb);
        }

        private void save_boxes(params TextBox[] boxes)
        {
            OleDbConnection Conn = new OleDbConnection(ConStr);
            Conn.Open();
            foreach (TextBox tb in boxes) save_textbox_changed_db(tb, Conn);
            Conn.Close();
            backup_db();
            ischanged = true;
            apply_changed = true;
        }

        /// <summary>
        /// 시수가 0인 학기의 과목은 집중이수다(gijun gjong: "1" 1학기 집중, "2" 2학기 집중, "3" 학년 집중).
        /// 한 학년의 두 학기가 모두 0이면 학년군의 다른 학년이 학년 집중이다. gijun sub는 과목의 첫 글자다.
        /// </summary>
        private void update_jipjungdata(string gsub, string gyear, string ghakgi)
        {
            OleDbConnection Conn = new OleDbConnection(ConStr);
            Conn.Open();
            string sub = gsub.Substring(0, 1);
            OleDbCommand cmd = new OleDbCommand("Select gjong From gijun Where gyear = ? and sub = ?", Conn);
            cmd.Parameters.AddWithValue("?", gyear);
            cmd.Parameters.AddWithValue("?", sub);
            string now = (cmd.ExecuteScalar() ?? "").ToString();
            string other = (ghakgi == "1") ? "1" : "2";
            string gjong = now == other ? "0" : (ghakgi == "1" ? "2" : "1");
            set_gjong(gyear, sub, gjong, Conn);
            if (now == other)
            {
                int y = int.Parse(gyear);
                set_gjong((y % 2 == 1 ? y + 1 : y - 1).ToString(), sub, "3", Conn);
            }
            Conn.Close();
        }

        private void set_gjong(string gyear, string sub, string gjong, OleDbConnection Conn)
        {
            OleDbCommand cmd = new OleDbCommand("update gijun set gjong = ? where gyear = ? and sub = ?", Conn);
            cmd.Parameters.AddWithValue("?", gjong);
            cmd.Parameters.AddWithValue("?", gyear);
            cmd.Parameters.AddWithValue("?", sub);
            cmd.ExecuteNonQuery();
        }
    }
}
