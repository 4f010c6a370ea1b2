/*
 * Applies per-semester subject progress tables for the year stored in usd.ini into two Access
 * databases: sj1.mdb for semester 1 and sj2.mdb for semester 2. The public stt(int) runs two steps
 * in order. First, search_and_insert_jipjungdo reads the gijun rows of gsisup.mdb and copies
 * suffixed tables out of password-protected archives unpacked into ./bin. Second, set_jindosisu
 * renames tables through ADOX so that each subject's chosen variant becomes the table named after
 * the subject, and records the chosen suffix in sj.ini. The import must come first because the
 * renaming looks up the suffixed tables it creates. The ./bin folder is shared scratch space,
 * emptied at the end of stt(int).
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.OleDb;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

namespace dravalio.schoolmaster.apply_jindosisu
{
    public class Form1 : Form
    {
        /// <summary>
        /// Chooses the branch taken by the parameterless stt(): 1 by default, or the value passed
        /// to the int constructor.
        /// </summary>
        private int sset = 1;
        /// <summary>
        /// Loaded from usd.ini on construction. "0" skips both import and renaming; otherwise it
        /// filters gijun by gyear and is placed into the archive file names ./sjd/sgj{year}.sjd and
        /// ./sjd/sjj{year}.sjd.
        /// </summary>
        private string ayear = "1";

        /// <summary>
        /// Holds the gijun table that both passes query through OleDb.
        /// </summary>
        private string ConStr2 = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=gsisup.mdb";
        /// <summary>
        /// Opened through ADODB rather than OleDb because the ADOX catalog that renames tables
        /// needs an ADODB connection. Engine Type=5 selects the Jet 4 file format.
        /// </summary>
        private string dbcon1 = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=sj1.mdb;Jet OLEDB:Engine Type=5";
        private string dbcon2 = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=sj2.mdb;Jet OLEDB:Engine Type=5";

        public Form1()
        {
            InitializeComponent();
            ayear = dravalio.schoolmaster.inicls.IniControl.getIni(".\\usd.ini", "login", "ayear");
        }

        /// <summary>
        /// Same as the default constructor, but also stores aa into sset for the parameterless
        /// stt().
        /// </summary>
        public Form1(int aa)
        {
            InitializeComponent();
            ayear = dravalio.schoolmaster.inicls.IniControl.getIni(".\\usd.ini", "login", "ayear");
            sset = aa;
        }

        private void Form1_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Runs only the renaming step, with no import and no ./bin cleanup. Any sset value other
        /// than 1 or 2 does nothing.
        /// </summary>
        private void stt()
        {
            if (sset == 1)
            {
                set_jindosisu(true);
            }
            else if (sset == 2)
            {
                set_jindosisu(false);
            }
        }

        // 1,2학기 선택...
        public void stt(int a)
        {
            // Any value of a other than 1 or 2 skips the work and goes straight to the ./bin
            // cleanup.
            if (a == 1)
            {
                if (ayear != "0")
                {
                    // The import must run before set_jindosisu, because the renaming step
                    // activates the tables this call copies in.
                    search_and_insert_jipjungdo();
                    set_jindosisu(true);
                }
            }
            else if (a == 2)
            {
                if (ayear != "0")
                {
                    search_and_insert_jipjungdo();
                    set_jindosisu(false);
                }
            }

            // Removes everything the archives unpacked, then recreates an empty folder. Errors are
            // swallowed; if Delete throws, for example because ./bin is missing, CreateDirectory
            // is not reached.
            try
            {
                System.IO.Directory.Delete("./bin" ,true);
                System.IO.Directory.CreateDirectory("./bin");
            }
            catch
            {
            }
            
        }

        /// <summary>
        /// Delegates to set_jipjungsisu, which handles both semester databases in one pass.
        /// </summary>
        private void set_jindosisu(bool aa)
        {
            // 모든식, 학기에 대한 진단식 설정.
            set_jipjungsisu();
        }

        
        /// <summary>
        /// For each subject of the year, the table named exactly after the subject is the active
        /// one, and its stored variants carry a two-character suffix. The current suffix is read
        /// from sj.ini. The active table is first parked back under subject plus old suffix. A new
        /// suffix is then chosen from gjong, and subject plus new suffix is renamed to the bare
        /// subject name. sj1.mdb and sj2.mdb are treated independently with sections jindo1 and
        /// jindo2.
        /// </summary>
        private void set_jipjungsisu()
        {
            string a = ayear;
            
            string aa3 = "";

            string jindo1 = "";
            string jindo2 = "";
            

            // Stays open while the reader walks every row; it is closed after both ADODB
            // connections.
            OleDbConnection con = new OleDbConnection(this.ConStr2);
            con.Open();

            ADODB.Connection db1 = new ADODB.Connection();
            db1.Open(dbcon1, "", "", 0);

            // One catalog per semester database. Table renames go through
            // catalog.Tables[name].Name.
            ADOX.Catalog catalog1 = new ADOX.Catalog();
            catalog1.ActiveConnection = db1;

            ADODB.Connection db2 = new ADODB.Connection();
            db2.Open(dbcon2, "", "", 0);

            ADOX.Catalog catalog2 = new ADOX.Catalog();
            catalog2.ActiveConnection = db2;

            OleDbCommand cmd = new OleDbCommand("Select gjong, njong, sub From gijun Where gyear = ?", con);
            cmd.Parameters.AddWithValue("@gyear", a ?? "");
            // Column 0 is gjong, which chooses the suffix letter; column 2 is sub, the subject
            // prefix used as table name and sj.ini key.
            OleDbDataReader dr = cmd.ExecuteReader();

            while (dr.Read())
            {
                aa3 = dr[2].ToString();

                jindo1 = jindoname(aa3, "1");
                jindo2 = jindoname(aa3, "2");

                // Parks the active table under its suffixed name. A missing table throws, and the
                // exception is ignored so the other semester and later steps still run.
                try
                {
                    catalog1.Tables[aa3].Name = jindo1;
                }
                catch
                {
                }

                try
                {
                    catalog2.Tables[aa3].Name = jindo2;
                }
                catch
                {
                }

                // The two characters after the one-character subject prefix form the current
                // suffix; e.g. sub "국" with sj.ini value "h2" gives jindo1 "국h2" and bb1 "h2". A
                // stored value shorter than two characters makes this indexing throw, and nothing
                // here catches it.
                string bb1 = jindo1[1].ToString() + jindo1[2].ToString();
                string bb2 = jindo2[1].ToString() + jindo2[2].ToString();

                // gjong 0 sets n in both semesters, 1 sets h in semester 1 and n in 2, 2 sets n in
                // 1 and h in 2, and 3 sets y in both. The digit is kept, so "h2" under gjong 0
                // becomes "n2". sj.ini is written only when the letter changes. Any other gjong
                // keeps the old suffix, so the parked table is simply reactivated.
                if (dr[0].ToString() == "0")
                {
                    if (jindo1[1] != 'n')
                    {
                        bb1 = "n" + jindo1[2].ToString();
                        dravalio.schoolmaster.inicls.IniControl.setIni(".\\sj.ini", "jindo1", aa3, bb1);
                    }

                    if (jindo2[1] != 'n')
                    {
                        bb2 = "n" + jindo2[2].ToString();
                        dravalio.schoolmaster.inicls.IniControl.setIni(".\\sj.ini", "jindo2", aa3, bb2);
                    }
                }
                else if (dr[0].ToString() == "1")
                {
                    if (jindo1[1] != 'h')
                    {
                        bb1 = "h" + jindo1[2].ToString();
                        dravalio.schoolmaster.inicls.IniControl.setIni(".\\sj.ini", "jindo1", aa3, bb1);
                    }

                    if (jindo2[1] != 'n')
                    {
                        bb2 = "n" + jindo2[2].ToString();
                        dravalio.schoolmaster.inicls.IniControl.setIni(".\\sj.ini", "jindo2", aa3, bb2);
                    }
                }
                else if (dr[0].ToString() == "2")
                {
                    if (jindo1[1] != 'n')
                    {
                        bb1 = "n" + jindo1[2].ToString();
                        dravalio.schoolmaster.inicls.IniControl.setIni(".\\sj.ini", "jindo1", aa3, bb1);
                    }

                    if (jindo2[1] != 'h')
                    {
                        bb2 = "h" + jindo2[2].ToString();
                        dravalio.schoolmaster.inicls.IniControl.setIni(".\\sj.ini", "jindo2", aa3, bb2);
                    }
                }
                else if (dr[0].ToString() == "3")
                {
                    if (jindo1[1] != 'y')
                    {
                        bb1 = "y" + jindo1[2].ToString();
                        dravalio.schoolmaster.inicls.IniControl.setIni(".\\sj.ini", "jindo1", aa3, bb1);
                    }

                    if (jindo2[1] != 'y')
                    {
                        bb2 = "y" + jindo2[2].ToString();
                        dravalio.schoolmaster.inicls.IniControl.setIni(".\\sj.ini", "jindo2", aa3, bb2);
                    }
                }


                // Activates the chosen variant. The h and y tables it expects are the ones
                // search_and_insert_jipjungdo copied for the same gjong.
                try
                {
                    catalog1.Tables[aa3 + bb1].Name = aa3;
                }
                catch
                {
                }

                try
                {
                    catalog2.Tables[aa3 + bb2].Name = aa3;
                }
                catch
                {
                }

            }
            // Reached only if the loop finishes; an exception escaping the loop leaves all three
            // connections open.
            db1.Close();
            db2.Close();
            
            con.Close();
        }

        /// <summary>
        /// bb "2" reads section jindo2 and any other value reads jindo1. Returns aa plus the stored
        /// value, e.g. "수" with "n0" gives "수n0".
        /// </summary>
        private string jindoname(string aa, string bb)
        {
            string temp_string;
            temp_string = "jindo1";
            
            if (bb == "2")
            {
                temp_string = "jindo2";
            }

            string temp_string2;
            temp_string2 = dravalio.schoolmaster.inicls.IniControl.getIni(".\\sj.ini", temp_string, aa);

            return (aa + temp_string2);
        }

        /// <summary>
        /// Maps a one-syllable subject abbreviation to its full name. Any input not listed returns
        /// an empty string.
        /// </summary>
        private string convert_tolongname(string from_shortname)
        {
            string to_longname = "";

            switch (from_shortname)
            {
                case "국":
                    to_longname = "국어";
                    break;
                case "수":
                    to_longname = "수학";
                    break;
                case "사":
                    to_longname = "사회";
                    break;
                case "과":
                    to_longname = "과학";
                    break;
                case "도":
                    to_longname = "도덕";
                    break;
                case "음":
                    to_longname = "음악";
                    break;
                case "미":
                    to_longname = "미술";
                    break;
                case "체":
                    to_longname = "체육";
                    break;
                case "실":
                    to_longname = "실과";
                    break;
                case "영":
                    to_longname = "영어";
                    break;
                case "바":
                    to_longname = "바른생활";
                    break;
                case "슬":
                    to_longname = "슬기로운생활";
                    break;
                case "즐":
                    to_longname = "즐거운생활";
                    break;
                case "창":
                    to_longname = "창의적체험할동";
                    break;
            }


            return to_longname;
        }

        /// <summary>
        /// Repeats the gijun query of set_jipjungsisu. gjong 1 imports h tables for semester 1, 2
        /// imports h tables for semester 2, and 3 imports y tables for both. gjong 0 or any other
        /// value imports nothing.
        /// </summary>
        private void search_and_insert_jipjungdo()
        {
            string a = ayear;

            string aa3 = "";

            OleDbConnection con = new OleDbConnection(this.ConStr2);
            con.Open();

            // ayear가 0이면 최신졸업판정에 이미 처리하였으므로 할필요가 없다.
            if (ayear != "0")
            {
                OleDbCommand cmd = new OleDbCommand("Select gjong, njong, sub From gijun Where gyear = ?", con);
                cmd.Parameters.AddWithValue("@gyear", a ?? "");
                OleDbDataReader dr = cmd.ExecuteReader();

                while (dr.Read())
                {
                    aa3 = dr[2].ToString();

                    if (dr[0].ToString() == "1")
                    {
                        insert_jipjungjindo(ayear, aa3, 1, "h");
                    }
                    else if (dr[0].ToString() == "2")
                    {
                        insert_jipjungjindo(ayear, aa3, 2, "h");
                    }
                    else if (dr[0].ToString() == "3")
                    {
                        insert_jipjungjindo(ayear, aa3, 1, "y");
                        insert_jipjungjindo(ayear, aa3, 2, "y");
                    }

                }
            }

            con.Close();
        }

        /// <summary>
        /// Picks the source archive. Year 3 or 4 with "영", and year 5 or 6 with "실", "체", "음" or
        /// "미", copy from the combined archive sgj{year}.sjd using a group code. Every other case
        /// copies from sjj{year}.sjd. Any exception, such as a missing archive or a table already
        /// in the target, is swallowed and that subject is skipped.
        /// </summary>
        private void insert_jipjungjindo(string year, string subj, int hakgi, string jong)
        {
            try
            {
                if (year == "3" && subj == "영")
                {
                    string dbarm3 = "./sjd/sgj" + year + ".sjd";

                    copy_subj(dbarm3, "./bin");

                    // 학년별 교과통합 교과군을 가져온다.
                    string[] subj_list = dravalio.schoolmaster.inicls.IniControl.getIni(".\\smm.ini", "gumjung", "subj").Split(new char[] { '_' });

                    // Each sgj archive unpacks to a pair of databases; hakgi 2 switches both
                    // source and target to the second semester.
                    string db_fromfile = ".\\bin\\sgj1.mdb";
                    string to_db = "sj1.mdb";

                    if (hakgi == 2)
                    {
                        db_fromfile = ".\\bin\\sgj2.mdb";
                        to_db = "sj2.mdb";
                    }

                    // Years 3, 4, 5 and 6 use parts 0, 1, 2 and 3 of the '_'-separated value.
                    // Fewer parts throw, and the outer catch absorbs that.
                    insert_subj_jindo(subj_list[0], subj, db_fromfile, to_db, jong);
                }
                else if (year == "4" && subj == "영")
                {
                    string dbarm3 = "./sjd/sgj" + year + ".sjd";

                    copy_subj(dbarm3, "./bin");

                    // 학년별 교과통합 교과군을 가져온다.
                    string[] subj_list = dravalio.schoolmaster.inicls.IniControl.getIni(".\\smm.ini", "gumjung", "subj").Split(new char[] { '_' });

                    string db_fromfile = ".\\bin\\sgj1.mdb";
                    string to_db = "sj1.mdb";

                    if (hakgi == 2)
                    {
                        db_fromfile = ".\\bin\\sgj2.mdb";
                        to_db = "sj2.mdb";
                    }

                    insert_subj_jindo(subj_list[1], subj, db_fromfile, to_db, jong);
                }
                else if (year == "5" && (subj == "실" || subj == "체" || subj == "음" || subj == "미"))
                {
                    string dbarm3 = "./sjd/sgj" + year + ".sjd";

                    copy_subj(dbarm3, "./bin");

                    // 관리자화면에서 설정한 통합교과군을 얻어옴.
                    string[] subj_list = dravalio.schoolmaster.inicls.IniControl.getIni(".\\smm.ini", "gumjung", "subj").Split(new char[] { '_' });

                    string db_fromfile = ".\\bin\\sgj1.mdb";
                    string to_db = "sj1.mdb";

                    if (hakgi == 2)
                    {
                        db_fromfile = ".\\bin\\sgj2.mdb";
                        to_db = "sj2.mdb";
                    }

                    insert_subj_jindo(subj_list[2], subj, db_fromfile, to_db, jong);
                }
                else if (year == "6" && (subj == "실" || subj == "체" || subj == "음" || subj == "미"))
                {
                    string dbarm3 = "./sjd/sgj" + year + ".sjd";

                    copy_subj(dbarm3, "./bin");

                    // 관리자화면에서 설정한 통합교과군을 얻어옴.
                    string[] subj_list = dravalio.schoolmaster.inicls.IniControl.getIni(".\\smm.ini", "gumjung", "subj").Split(new char[] { '_' });

                    string db_fromfile = ".\\bin\\sgj1.mdb";
                    string to_db = "sj1.mdb";

                    if (hakgi == 2)
                    {
                        db_fromfile = ".\\bin\\sgj2.mdb";
                        to_db = "sj2.mdb";
                    }

                    insert_subj_jindo(subj_list[3], subj, db_fromfile, to_db, jong);
                }
                else
                {
                    insert_jipjung_jindo_to_sj(year, subj, hakgi, jong);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Unpacks sjj{year}.sjd into ./bin and copies five tables, subject plus h0 to h4, into the
        /// semester database; any jong other than "h" takes y0 to y4. Each copy is a Jet make-table
        /// query reading from the external file with IN.
        /// </summary>
        private void insert_jipjung_jindo_to_sj(string year, string subj, int hakgi, string jong)
        {
            string sjjyb = "./sjd/sjj" + year + ".sjd";

            copy_subj(sjjyb, "./bin");

            string[] js;

            if (jong == "h")
            {
                js = new string[] { "h0", "h1", "h2", "h3", "h4" };
            }
            else
            {
                js = new string[] { "y0", "y1", "y2", "y3", "y4" };
            }

            List<string> subj2 = new List<string>();

            foreach (string j in js)
            {
                subj2.Add(subj + j);
            }

            string db_sj = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=sj1.mdb";
            string db_sjj = ".\\bin\\sjj1.mdb";

            if (hakgi == 2)
            {
                db_sj = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=sj2.mdb";
                db_sjj = ".\\bin\\sjj2.mdb";
            }

            OleDbConnection con2 = new OleDbConnection(db_sj);
            con2.Open();

            for (int i = 0; i < subj2.Count; i++)
            {
                // SELECT INTO fails if the target table already exists. The exception leaves con2
                // open and skips the remaining suffixes.
                OleDbCommand cmd2 = new OleDbCommand("select * into " + subj2[i] + " from " + subj2[i] + " in '" + db_sjj + "'", con2);
                cmd2.ExecuteNonQuery();

                // The make-table query creates the table without its key, so sno is made the
                // primary key afterward.
                OleDbCommand cmd1 = new OleDbCommand("alter table " + subj2[i] + " add primary key(sno)", con2);
                cmd1.ExecuteNonQuery();
            }

            con2.Close();
        }

        /// <summary>
        /// jong n, h or y picks five suffixes; any other value returns false without opening a
        /// database. Each character of subj is paired with the character at the same position in
        /// gumjung. With subj "실", gumjung "A" and jong "h", table "실Ah0" in from_db is copied as
        /// "실h0". gumjung must be at least as long as subj.
        /// </summary>
        private bool insert_subj_jindo(string gumjung, string subj, string from_db, string to_db, string jong)
        {
            string[] js;

            if (jong == "n")
            {
                js = new string[] { "n0", "n1", "n2", "n3", "n4" };
            }
            else if (jong == "h")
            {
                js = new string[] { "h0", "h1", "h2", "h3", "h4" };
            }
            else if (jong == "y")
            {
                js = new string[] { "y0", "y1", "y2", "y3", "y4" };
            }
            else
            {
                return false;
            }

            List<string> subj2 = new List<string>();

            for (int i = 0; i < subj.Length; i++)
            {
                foreach (string j in js)
                {
                    subj2.Add(subj[i].ToString() + j);
                }
            }

            // Built in the same order as subj2, so index i in both lists refers to the same
            // subject character and suffix.
            List<string> subj_gumjung = new List<string>();

            for (int i = 0; i < subj.Length; i++)
            {
                foreach (string j in js)
                {
                    subj_gumjung.Add(subj[i].ToString() + gumjung[i].ToString() + j);
                }
            }

            // Jet creates each target table and then keys it on sno, as in
            // insert_jipjung_jindo_to_sj.
            OleDbConnection con2 = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + to_db);
            con2.Open();

            for (int i = 0; i < subj_gumjung.Count; i++)
            {
                OleDbCommand cmd2 = new OleDbCommand("select * into " + subj2[i] + " from " + subj_gumjung[i] + " in '" + from_db + "'", con2);
                cmd2.ExecuteNonQuery();

                OleDbCommand cmd1 = new OleDbCommand("alter table " + subj2[i] + " add primary key(sno)", con2);
                cmd1.ExecuteNonQuery();
            }
            con2.Close();


            return true;
        }

        /// <summary>
        /// Opens the archive with DotNetZip and sets the password decoded from logdbarm.smp before
        /// any entry is read. Each entry replaces any existing file of that name under userdir, so
        /// a repeated import unpacks fresh copies.
        /// </summary>
        private void copy_subj(string filename, string userdir)
        {
            using (Ionic.Zip.ZipFile zip = Ionic.Zip.ZipFile.Read(filename))
            {
                zip.Password = get_amfromfile("logdbarm.smp");
                foreach (Ionic.Zip.ZipEntry e in zip)
                {
                    string tmp_filename = userdir + "/" + e.FileName;

                    if (System.IO.File.Exists(tmp_filename))
                    {
                        System.IO.File.Delete(tmp_filename);
                    }

                    e.Extract(userdir);
                }
            }
        }

        /// <summary>
        /// Writes juso into filename as UTF-16 text hidden among random filler. Character 2 holds a
        /// random shift and character 3 holds juso's length plus 9030. The first characters after
        /// these four header characters act as step sizes that place each character of juso, stored
        /// as its code plus shift. get_amfromfile reverses this layout.
        /// </summary>
        private void make_armh_withhangle(string juso, string filename)
        {
            int xfrom_total = juso.Length + filename.Length + 18058;

            int seed = 0;

            switch (xfrom_total)
            {
                case 18066:
                    seed = 18211;
                    break;
                case 18067:
                    seed = 18071;
                    break;
                case 18068:
                    seed = 18321;
                    break;
                case 18069:
                    seed = 18141;
                    break;
            }


            // The first 60 random characters come from a narrow range. Besides padding, the ones
            // after the header serve as step sizes when the payload positions are computed.
            StringBuilder sb = new StringBuilder(700);

            Random r = new Random();

            for (int i = 0; i < 60; i++)
            {
                seed = seed + 1;
                sb.Append(Convert.ToChar(r.Next(9033, 9041)));
            }

            int noise_count = juso.Length * 5 + 60;

            for (int i = 0; i <= noise_count; i++)
            {
                seed = seed - 1;
                sb.Append(Convert.ToChar(r.Next(9033, 9123)));
                sb.Append(Convert.ToChar(r.Next(21593, 64204)));
            }

            // Characters 0 and 1 come from seed and xfrom_total; get_amfromfile and
            // get_amfromstring do not read them.
            if (seed < 9033)
            {
                seed = 9033;
                xfrom_total = 9040;
            }
            else if (seed < 9038)
            {
                seed = 9035;
                xfrom_total = 9036;
            }
            else if (seed < 9040)
            {
                seed = 9037;
                xfrom_total = 9042;
            }
            else
            {
                seed = 9041;
                xfrom_total = 9034;
            }

            int shift = r.Next(33, 43);

            sb.Insert(0, Convert.ToChar(seed));
            sb.Insert(1, Convert.ToChar(xfrom_total));
            sb.Insert(2, Convert.ToChar(shift));
            sb.Insert(3, Convert.ToChar(juso.Length + 9030));
            // The first placement lands at sb[4] minus 9030 plus 60. Each later placement adds the
            // value of the next character from index 5 onward minus 9030, matching the walk in
            // get_amfromfile.
            int position = Convert.ToInt32(sb[4]) - 9030 + 60;
            int index = 4;

            for (int i = 0; i < juso.Length; i++)
            {
                if (index != 4)
                {
                    position = position + (Convert.ToInt32(sb[index]) - 9030);
                }

                int code = Convert.ToInt32(juso[i]) + shift;
                sb.Insert(position, Convert.ToChar(code));

                index++;
            }

            // Overwrites any existing file; the UTF-16 encoding must match the reader in
            // get_amfromfile.
            System.IO.StreamWriter sw = new System.IO.StreamWriter(filename, false, System.Text.Encoding.Unicode);
            sw.Write(sb.ToString());
            sw.Close();
        }

        /// <summary>
        /// Reads the whole file as UTF-16, takes the shift from character 2 and the count from
        /// character 3 minus 9030, then walks the positions the way make_armh_withhangle placed
        /// them. It subtracts the shift from each character found. A count of 0 returns an empty
        /// string, and a text too short for its header or positions throws.
        /// </summary>
        private string get_amfromfile(string filename)
        {
            string armho;

            System.IO.StreamReader apn = new System.IO.StreamReader(filename, System.Text.Encoding.Unicode);

            armho = apn.ReadToEnd();

            int shift = Convert.ToInt32(armho[2]);

            string aa3 = "";

            int count = Convert.ToInt32(armho[3]) - 9030;
            int position = Convert.ToInt32(armho[4]) - 9030 + 60;
            int index = 4;

            for (int i = 0; i < count; i++)
            {
                if (index != 4)
                {
                    position = position + (Convert.ToInt32(armho[index]) - 9030);
                }

                int code = Convert.ToInt32(armho[position]) - shift;
                aa3 = aa3 + Convert.ToChar(code);
                index++;
            }

            return (aa3);
        }

        /// <summary>
        /// Same decoding as get_amfromfile, applied to a string already in memory.
        /// </summary>
        private string get_amfromstring(string armho)
        {
            int shift = Convert.ToInt32(armho[2]);

            string aa3 = "";

            int count = Convert.ToInt32(armho[3]) - 9030;
            int position = Convert.ToInt32(armho[4]) - 9030 + 60;
            int index = 4;

            for (int i = 0; i < count; i++)
            {
                if (index != 4)
                {
                    position = position + (Convert.ToInt32(armho[index]) - 9030);
                }

                int code = Convert.ToInt32(armho[position]) - shift;
                aa3 = aa3 + Convert.ToChar(code);
                index++;
            }

            return (aa3);
        }

        /// <summary>
        /// Standard designer disposal of the components container before the base form is disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.ComponentModel.IContainer components;
        private ProgressBar progressBar1;


        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.SuspendLayout();
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(12, 12);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(332, 23);
            this.progressBar1.TabIndex = 0;
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(356, 47);
            this.ControlBox = false;
            this.Controls.Add(this.progressBar1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form1";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "데이터를 적용 중입니다. 잠시만 기다려 주세요.";
            this.Load += new System.EventHandler(this.Form1_Load);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
