using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Each test class runs in its own scratch copy of the output folder, as the start runs in the exe's folder.
    /// </summary>
    public abstract class InScratch : IDisposable
    {
        protected readonly string dir;
        private readonly string before;

        protected InScratch()
        {
            before = Environment.CurrentDirectory;
            string from = AppDomain.CurrentDomain.BaseDirectory;
            dir = Path.Combine(Path.GetTempPath(), "sm-test-" + Guid.NewGuid().ToString("N"));
            foreach (string f in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
            {
                string to = Path.Combine(dir, f.Substring(from.Length).TrimStart('/'));
                Directory.CreateDirectory(Path.GetDirectoryName(to));
                File.Copy(f, to);
            }
            Environment.CurrentDirectory = dir;
        }

        public virtual void Dispose()
        {
            Environment.CurrentDirectory = before;
            try { Directory.Delete(dir, true); } catch { }
        }
    }

    static class Ui
    {
        /// <summary>Calls a form's private member (an event handler or helper) as the form itself does.</summary>
        public static object Call(object target, string method, params object[] args)
        {
            MethodInfo m = target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)
                .First(x => x.Name == method && x.GetParameters().Length == args.Length);
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e) { throw e.InnerException; }
        }

        public static void Click(object form, string handler)
        {
            Call(form, handler, null, EventArgs.Empty);
        }

        public static T Field<T>(object target, string name)
        {
            return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);
        }

        /// <summary>
        /// Runs act; every popup it opens (kjuclass.Form1, a message box, any other new form) is answered with the
        /// given result. Returns the popups' texts in order.
        /// </summary>
        public static List<string> Answering(DialogResult answer, Action act)
        {
            List<string> seen = new List<string>();
            List<Form> before = Application.OpenForms.Cast<Form>().ToList();
            Timer t = new Timer { Interval = 50 };
            t.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (!before.Contains(f) && f.Visible && f.Modal && f.DialogResult == DialogResult.None)
                    {
                        seen.Add(string.Join(" ", f.Controls.OfType<Label>().Select(l => l.Text)));
                        f.DialogResult = answer;
                    }
                }
            };
            t.Start();
            try { act(); }
            finally { t.Stop(); t.Dispose(); }
            return seen;
        }

        /// <summary>Runs the statements against a database, as rows a user has put in.</summary>
        public static void Sql(string db, params string[] statements)
        {
            OleDbConnection con = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + db);
            con.Open();
            foreach (string sql in statements) new OleDbCommand(sql, con).ExecuteNonQuery();
            con.Close();
        }

        /// <summary>The first two columns of each row, as "a/b".</summary>
        public static List<string> Rows(string db, string sql)
        {
            List<string> list = new List<string>();
            OleDbConnection con = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + db);
            con.Open();
            OleDbDataReader r = new OleDbCommand(sql, con).ExecuteReader();
            while (r.Read()) list.Add(r[0] + "/" + r[1]);
            con.Close();
            return list;
        }

        /// <summary>Starts or stops the cloud server stand-in (stubs/cloud) on the store dir/cloud/store.</summary>
        public static void Cloud(string dir, string what)
        {
            string root = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(root, "stubs/cloud/cloud.sh"))) root = Path.GetDirectoryName(root);
            Process p = Process.Start(new ProcessStartInfo("sh", Path.Combine(root, "stubs/cloud/cloud.sh") + " " + what + " " + dir + "/cloud") { UseShellExecute = false });
            p.WaitForExit();
            Assert.True(p.ExitCode == 0, "cloud.sh " + what + " failed");
        }

        /// <summary>Closes a form as its close box does, answering its popups; returns their texts.</summary>
        public static List<string> Close(Form form, DialogResult answer)
        {
            return Answering(answer, () => form.Close());
        }
    }
}
