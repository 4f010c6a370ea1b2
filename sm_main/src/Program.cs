/*
 * Starts one of many forms or background jobs, chosen by the first command-line argument, and
 * passes the remaining arguments to it. Main sets the working directory to the executable's folder
 * and creates any missing SQLite databases from their .sql schemas before it looks the name up in
 * the forms table. A missing or unknown name prints every key and exits with code 1. Entries
 * either show a dialog or call a form method directly, and they write results to standard output
 * through print so that a calling process can read them line by line.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Mono.Data.Sqlite;

namespace dravalio.schoolmaster.sm_main
{
    /// <summary>
    /// 프로그램 시작. 첫 인자로 받은 이름의 폼을 띄우고, 나머지 인자는 그 폼에 넘긴다.
    /// 부르는 쪽이 없는 대화상자는 ShowDialog로 띄우고 돌려주는 값을 표준 출력에 쓴다.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Maps each command name to the action that receives the remaining arguments. The default
        /// string comparer is used, so names are case-sensitive.
        /// </summary>
        private static readonly Dictionary<string, Action<string[]>> forms = new Dictionary<string, Action<string[]>>
        {
            { "add_banp", a => {
                // Every argument becomes an item of Preban, and Nae is printed only when the
                // dialog closes with OK.
                gipillogin_jd.add_banp f = new gipillogin_jd.add_banp { Preban = a.ToList() };
                if (f.ShowDialog() == DialogResult.OK) print(f.Nae);
            } },
            { "add_notsamban_list", a => {
                // A missing first argument becomes an empty string. The DialogResult is printed by
                // name, for example "OK" or "Cancel".
                gipillogin_jd.add_notsamban_list f = new gipillogin_jd.add_notsamban_list { Editnae = a.FirstOrDefault() ?? "" };
                print(f.ShowDialog());
            } },
            { "pop_alrimjang", a => {
                // The second argument is a file path whose text is loaded into Ee_hwp. With only
                // one argument, Ee_hwp starts empty.
                sm_todaywork.pop_alrimjang f = new sm_todaywork.pop_alrimjang { Ee_jj = a.FirstOrDefault() ?? "", Ee_hwp = a.Length > 1 ? File.ReadAllText(a[1]) : "" };
                f.ShowDialog();
                // Both values are printed however the dialog was closed.
                print(f.Ee_changed, f.Ee_hwp);
            } },
            { "pop_edit_hwp", a => {
                // Up to three positional arguments are read, and any missing one becomes an empty
                // string.
                subj_tong.pop_edit_hwp f = new subj_tong.pop_edit_hwp { Ee_ano = a.ElementAtOrDefault(0) ?? "", Ee_ayear = a.ElementAtOrDefault(1) ?? "", Ee_hakgi = a.ElementAtOrDefault(2) ?? "" };
                DialogResult r = f.ShowDialog();
                print(r);
                // Ee_nn and Ee_info follow the result line only on OK, so a reader has to check
                // the first line before it expects more output.
                if (r == DialogResult.OK) print(f.Ee_nn, f.Ee_info);
            } },
            { "hf_save_sisucheck_s", a => without_opener(() => {
                // With an argument, the form is only constructed and never shown. Without one, it
                // opens as a dialog.
                if (a.Length > 0) new hf_save_sisucheck_s.Form1(a[0]);
                else new hf_save_sisucheck_s.Form1().ShowDialog();
            }) },
            { "hf_save_sisucheck_g", a => without_opener(() => {
                if (a.Length > 0) new hf_save_sisucheck_g.Form1(a[0]);
                else new hf_save_sisucheck_g.Form1().ShowDialog();
            }) },
            { "apply_jindosisu", a => new apply_jindosisu.Form1(1).stt(int.Parse(a[0])) },
            { "hf_save_sisucheck12", a => without_opener(() => {
                // With two arguments, the flag is true only when the second argument is exactly
                // "banh". One argument uses the single-argument constructor.
                if (a.Length > 1) new hf_save_sisucheck12.Form1(a[0], a[1] == "banh");
                else if (a.Length > 0) new hf_save_sisucheck12.Form1(a[0]);
                else new hf_save_sisucheck12.Form1().ShowDialog();
            }) },
            { "hf_save_jundam", a => without_opener(() => {
                hf_save_jundam.Form1 f = new hf_save_jundam.Form1(1);
                Dictionary<string, Action<List<string>, int>> jobs = new Dictionary<string, Action<List<string>, int>> {
                    { "excel", f.save_jindo_excel_jundam }, { "excel12", f.save_jindo_excel_jundam12 },
                    { "excel_old", f.save_jindo_excel_jundam_old }, { "week", f.save_jindo_week_hml_jundam }, { "date", f.save_jindo_nal_hml_jundam } };
                // This needs at least three arguments: a job name, the middle arguments as the
                // list, and a trailing integer. For example, "week x y 3" calls
                // save_jindo_week_hml_jundam with [x, y] and 3. An unknown job name or a
                // non-numeric last argument throws, and without_opener does not catch either of
                // these.
                if (a.Length > 2) jobs[a[0]](a.Skip(1).Take(a.Length - 2).ToList(), int.Parse(a.Last()));
                else new hf_save_jundam.Form1().ShowDialog();
            }) },
            { "apply_alldata", a => {
                // "jd" runs set_jindo_sisu_jd without any dialog. Any other argument, or none,
                // shows the form and prints its result.
                if (a.FirstOrDefault() == "jd") new apply_alldata.Form1("1").set_jindo_sisu_jd("");
                else print(new apply_alldata.Form1(508).ShowDialog());
            } },
            { "ss_mhangsa", a => without_opener(() => new ss_mhangsa.Form1().ShowDialog()) },
            { "gosisupun", a => new gosisupun.Form1(a.FirstOrDefault() ?? "1").ShowDialog() },
            { "edjindo2_form", a => new edjindo2_form.edjindo().ShowDialog() },
            { "edjindo2_form2", a => Application.Run(new edjindo2_form2.edjindo()) }, // modeless: 누가기록 hides it and shows changche_nuga.Form1
            { "simple_hy", a => {
                // The first argument is required, so no arguments throws here. The three save
                // subcommands split their comma-separated argument into items and return without
                // showing a form.
                switch (a[0])
                {
                    case "subjmal2": new simple_hy.Form1().save_subjmal2(a[1], a[2].Split(','), a[3], a[4], a[5]); return;
                    case "subjmal3": new simple_hy.Form1().save_subjmal3(a[1], a[2].Split(','), a[3], a[4], a[5], a[6]); return;
                    case "suh-result": new simple_hy.Form1().p_suh_result_subj_hap(a[1].Split(',').ToList(), a[2], a[3]); return;
                }
                // Otherwise a[0] names the document, and an optional a[1] selects the two-argument
                // constructor.
                simple_hy.Form1 f = a.Length > 1 ? new simple_hy.Form1(a[0], a[1]) : new simple_hy.Form1(a[0]);
                // When the third argument is missing, this defaults to "1".
                f.Pjj_arg_hakgi = a.ElementAtOrDefault(2) ?? "1";
                f.Pjj_arg1 = f.Pjj_arg2 = a.ElementAtOrDefault(3) ?? "";
                // Both properties receive the same list instance, built from the fifth argument
                // onward.
                f.Pjj_list_nae = f.Pjj_list_arg1 = a.Skip(4).ToList();
                // For example, a[0] = "report" gives "hwp/report.hwp", which is relative to the
                // program folder set in Main.
                f.Edit_savefilename = "hwp/" + a[0] + ".hwp";
                f.ShowDialog();
            } },
            { "db_out_in", a => {
                // One form instance handles every subcommand. Only the default case creates a
                // separate form and shows it.
                db_out_in.Form1 f = new db_out_in.Form1(1);
                switch (a.FirstOrDefault())
                {
                    case "subjmal-save": f.out_user_db_subjmal(); break;
                    case "subjmal-load": print(f.load_user_db_subjmal()); break;
                    case "subjmal-sort": f.load_user_db_subjmal_sort(true); break;
                    case "grades-save": f.out_user_total_subj(a.Contains("jundam")); break;
                    case "grades-load": print(f.load_user_total_subj(a[1], a[2])); break;
                    case "grades-load12": print(f.load_user_total_subj_12hak(a[1], true)); break;
                    case "grades-backup": f.auto_backup_totalsibj(); break;
                    case "load-nocompare": f.load_user_db_progressbar_no_compare(); break;
                    case "reset": f.load_user_inidb_progressbar(); break;
                    // Arguments 1–3 are positional, and the file list starts at the fifth
                    // argument.
                    case "zip-save": print(f.savefile_progressbar_zip(a.Skip(4).ToList(), a[1], a[2], a[3], true)); break;
                    case "zip-load": print(f.loadfile_progressbar_unzip("/" + a[1], a[2], a[3], a[4], true)); break;
                    case "db-save": print(f.save_db_to_file(a.Skip(4).ToList(), "", a[1], a[2], a[3], true, "", "")); break;
                    case "db-load": print(f.load_db_from_file(a[1], a[2], a[3], a[4], true)); break;
                    case "save-file": print(f.save_file_dialoguebox_fix_64hangul(a.ElementAtOrDefault(1) ?? "", a.ElementAtOrDefault(2) ?? "", a.ElementAtOrDefault(3) ?? "")); break;
                    case "cloud-save": print(f.backupdb_cloud(true)); break;
                    case "cloud-save-login": print(f.backupdb_cloud_login(a[1], a[2], a[3])); break;
                    case "cloud-mybackup": f.backupdb_cloud_mybackup(); break;
                    case "cloud-mybackup-login": print(f.backupdb_cloud_login_mybackup(a[1], a[2], a[3])); break;
                    case "cloud-auto": f.auto_backupdb_cloud(true); break;
                    case "cloud-auto-load": f.auto_load_cloudbackdb_loging(); break;
                    // With an argument, that value is passed along with true. Without one, only
                    // false is passed.
                    case "cloud-load": if (a.Length > 1) f.load_cloudbackdb_copy_ornot(true, a[1]); else f.load_cloudbackdb_copy_ornot(false); break;
                    case "cloud-load-checked": print(f.load_cloudbackdb_copy_ornot_as1()); break;
                    case "cloud-load-auto": f.auto_load_cloudbackdb_copy_ornot(true); break;
                    // A fifth argument selects the four-argument overload.
                    case "cloud-load-login": print(a.Length > 4 ? f.load_cloudbackdb_login(a[1], a[2], a[3], a[4]) : f.load_cloudbackdb_login(a[1], a[2], a[3])); break;
                    case "cloud-load-login-as3": print(f.load_cloudbackdb_login_as3(a[1], a[2], a[3])); break;
                    case "cloud-load-mybackup": f.load_cloudbackdb_mybackup(); break;
                    case "cloud-load-mybackup-login": print(f.load_cloudbackdb_login_mybackup(a[1], a[2], a[3])); break;
                    case "copy-userdir": print(f.copydb_fromuser_toworkdir()); break;
                    case "cloud-prune": print(f.arragng_user_backup_db2(a[1], a[2], int.Parse(a[3]))); break;
                    // Flags such as "jundam" count wherever they appear. The out list is printed
                    // after the result, one file per line.
                    case "all-classes": { List<string> files; print(f.download_bandb(a[1], out files, "allban2", a.Contains("jundam"), true), files); } break;
                    case "class-list": print(f.download_bandb_fromlist(a[1].Split(',').ToList(), a.Contains("jundam"), a.Contains("auto"))); break;
                    case "week-classes": { List<string> ok; print(f.download_bandb_for_weekhwp(a[1].Split(',').ToList(), false, true, a[2], a[3], out ok, a.Contains("gajungtong")), ok); } break;
                    case "week-hwp": print(f.download_hwp_gajungtong_for_weekhwp(a[1], a[2], a[3], a[4].Split(',').ToList(), true, a.Contains("gajungtong"))); break;
                    case "week-files": print(f.get_webweekhwp_filelist(a[1])); break;
                    // This case also covers a call with no arguments, because a null switch value
                    // falls to default.
                    default: new db_out_in.Form1().ShowDialog(); break;
                }
            } },
        };

        /// <summary>
        /// Windows Forms dialogs need a single-threaded apartment.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            // This makes relative paths, such as the schema search and "hwp/", resolve against the
            // program folder wherever it was launched from.
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
            make_db();
            Action<string[]> run;
            if (args.Length == 0 || !forms.TryGetValue(args[0], out run))
            {
                // The valid command names are listed, one per line.
                Console.WriteLine(string.Join(Environment.NewLine, forms.Keys));
                Environment.ExitCode = 1;
                return;
            }
            // These two calls must come before any window is created, so they precede run.
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            run(args.Skip(1).ToArray());
        }

        /// <summary>
        /// 현재 폴더와 그 하위 폴더에 없는 데이터베이스(이름.mdb)를 같은 이름의 스키마(이름.sql)로 만든다.
        /// </summary>
        public static void make_db()
        {
            // The search is recursive. For example, "./x/a.sql" pairs with "./x/a.mdb".
            foreach (string sql in Directory.GetFiles(".", "*.sql", SearchOption.AllDirectories))
            {
                string mdb = Path.ChangeExtension(sql, ".mdb");
                // An existing database is never touched, so each schema runs only until its file
                // exists.
                if (File.Exists(mdb)) continue;
                // SQLite creates the file on open, and the whole script runs as one command.
                using (SqliteConnection con = new SqliteConnection("Data Source=" + mdb))
                using (SqliteCommand cmd = new SqliteCommand(File.ReadAllText(sql), con))
                {
                    con.Open();
                    cmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// 만든 문서를 여는 프로그램(워드프로세서)은 여기 없다. 문서를 연 데서 난 오류는 알리기만 한다.
        /// </summary>
        private static void without_opener(Action run)
        {
            // With this mode, exceptions from form event handlers propagate to the catch below
            // rather than going to the default thread exception dialog.
            Application.SetUnhandledExceptionMode(UnhandledExceptionMode.ThrowException);
            try
            {
                run();
            }
            catch (Win32Exception e)
            {
                // Only the message is reported. Exceptions of any other type still propagate.
                Console.Error.WriteLine(e.Message);
            }
        }

        /// <summary>
        /// A string prints as one line, because it is not a sequence of strings. A string sequence
        /// prints one element per line, and null prints an empty line.
        /// </summary>
        private static void print(params object[] values)
        {
            foreach (object v in values)
            {
                if (v is IEnumerable<string>) foreach (string s in (IEnumerable<string>)v) Console.WriteLine(s);
                else Console.WriteLine(v);
            }
        }
    }
}
