// Stand-in for the HWP word-processor ActiveX control (AxHWPCONTROLLib.AxHwpCtrl), a whole word processor that
// these machines lack. It is not rebuilt: the document is only the list of fields and texts that the code puts in
// (and the text given to SetTextFile). Every field the code moves to exists; AllReplace replaces its FindString in
// every field's text and in the text; other actions, parameter sets, toolbars and printing are accepted and do
// nothing else. SaveAs writes what the document holds as "field<TAB>text" lines, a line break in a text as a space
// (then the SetTextFile text), so a run's result can be read; Open loads such a file, or an empty document from any other.
// A field whose name is removed keeps its text, unnamed; Insert adds another such file's fields at the end. A table
// is as wide as the cells named "<column>_0" that the document holds: TableRightCell goes to the next column, back
// to 0 after the last, and GetTableCellAddr gives that column.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using HWPCONTROLLib;

namespace AxHWPCONTROLLib
{
    public class AxHwpCtrl : Control, ISupportInitialize
    {
        private const char sep = '\x02';
        private readonly List<string[]> fields = new List<string[]>();
        private string text = "";
        private string curfield = "";
        private int curcol;
        private bool modified;

        public AxHost.State OcxState { get; set; }

        public void BeginInit()
        {
        }

        /// <summary>Behind the form's buttons: the stand-in shows nothing of its own.</summary>
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            SendToBack();
        }

        public void EndInit()
        {
        }

        public int PageCount => 1;

        public int IsModified => modified ? 1 : 0;

        /// <summary>Counts as the newest version of the word processor.</summary>
        public int Version => int.MaxValue;

        public object CharShape { get; set; } = new DHwpParameterSet();

        public object ParaShape { get; set; } = new DHwpParameterSet();

        public object CellShape { get; set; } = new DHwpParameterSet();

        /// <summary>The document has no controls (tables, bookmarks) to walk.</summary>
        public object HeadCtrl => null;

        private string[] field(string name)
        {
            string[] f = fields.FirstOrDefault(x => x[0] == name && name != "");
            if (f == null) fields.Add(f = new[] { name, "" });
            return f;
        }

        public void PutFieldText(string fieldlist, string textlist)
        {
            string[] names = fieldlist.Split(sep);
            string[] texts = (textlist ?? "").Split(sep);
            for (int i = 0; i < names.Length; i++) field(names[i])[1] = i < texts.Length ? texts[i] : "";
            modified = true;
        }

        public string GetFieldText(string fieldlist)
        {
            return string.Join(sep.ToString(), fieldlist.Split(sep).Select(n => field(n)[1]));
        }

        public string GetFieldList()
        {
            return string.Join(sep.ToString(), fields.Where(f => f[0] != "").Select(f => f[0]));
        }

        public bool SetCurFieldName(string name, object option = null, object direction = null, object memo = null)
        {
            curfield = name;
            curcol = column(name);
            field(name);
            modified = true;
            return true;
        }

        public string GetCurFieldName()
        {
            return curfield;
        }

        public bool RenameField(string oldlist, string newlist)
        {
            string[] olds = oldlist.Split(sep);
            string[] news = newlist.Split(sep);
            for (int i = 0; i < olds.Length; i++)
            {
                string[] f = fields.FirstOrDefault(x => x[0] == olds[i] && olds[i] != "");
                if (f != null) f[0] = i < news.Length ? news[i] : "";
            }
            modified = true;
            return true;
        }

        public bool MoveToField(string name, bool text = true, bool start = true, bool select = false)
        {
            curfield = name;
            curcol = column(name);
            field(name);
            return true;
        }

        public bool FieldExist(string name)
        {
            return true;
        }

        public bool SetTextFile(string data, string format, string option)
        {
            text = data ?? "";
            modified = true;
            return true;
        }

        public object GetTextFile(string format, string option)
        {
            return text;
        }

        public bool SaveAs(string path, object format = null, object arg = null)
        {
            string file = path.Replace('\\', '/');
            string dir = Path.GetDirectoryName(file);
            if (dir != "" && !Directory.Exists(dir)) return false;
            StringBuilder sb = new StringBuilder();
            foreach (string[] f in fields) sb.Append(f[0] + "\t" + f[1].Replace("\r\n", " ").Replace('\r', ' ').Replace('\n', ' ') + "\n");
            sb.Append(text);
            File.WriteAllText(file, sb.ToString(), new UTF8Encoding(false));
            modified = false;
            return true;
        }

        public bool Save(bool save_if_dirty = true)
        {
            modified = false;
            return true;
        }

        public bool Open(string path, object format = null, object arg = null)
        {
            string file = path.Replace('\\', '/');
            if (!File.Exists(file)) return false;
            Clear(1);
            load(file);
            modified = false;
            return true;
        }

        private void load(string file)
        {
            string all = File.ReadAllText(file, Encoding.UTF8);
            string[] lines = all.Split('\n');
            int i = 0;
            for (; i < lines.Length - 1 && lines[i].Contains("\t"); i++)
            {
                string[] ft = lines[i].Split(new[] { '\t' }, 2);
                fields.Add(new[] { ft[0], ft[1] });
            }
            text += all.Contains("\0") ? "" : string.Join("\n", lines.Skip(i));
        }

        public bool Insert(string path, object format = null, object arg = null)
        {
            string file = path.Replace('\\', '/');
            if (!File.Exists(file)) return false;
            load(file);
            modified = true;
            return true;
        }

        public void Clear(object option = null)
        {
            fields.Clear();
            text = "";
            curfield = "";
            curcol = 0;
            modified = false;
        }

        public bool Run(string action)
        {
            if (action == "TableRightCell" && !fields.Any(f => f[0] == curcol + 1 + "_0")) curcol = 0;
            else if (action == "TableRightCell") curcol++;
            return true;
        }

        /// <summary>
        /// The column of a cell named "column_row", else 0.
        /// </summary>
        private static int column(string name)
        {
            string[] cr = name.Split('_');
            int c, r;
            return cr.Length == 2 && int.TryParse(cr[0], out c) && int.TryParse(cr[1], out r) ? c : 0;
        }

        public object CreateAction(string actionid)
        {
            return new DHwpAction(actionid == "AllReplace" ? replace_all : (Action<DHwpParameterSet>)null);
        }

        private void replace_all(DHwpParameterSet set)
        {
            string find = set?.Item("FindString") as string;
            if (string.IsNullOrEmpty(find)) return;
            string to = (set.Item("ReplaceString") ?? "").ToString();
            foreach (string[] f in fields) f[1] = f[1].Replace(find, to);
            text = text.Replace(find, to);
            modified = true;
        }

        public object CreateSet(string setid)
        {
            return new DHwpParameterSet();
        }

        public object GetPosBySet()
        {
            return new DHwpParameterSet();
        }

        public bool SetPosBySet(DHwpParameterSet dispVal)
        {
            return true;
        }

        public bool MovePos(object moveid = null, object para = null, object pos = null)
        {
            return true;
        }

        public int GetTableCellAddr(int type)
        {
            return curcol;
        }

        public bool DeleteCtrl(DHwpCtrlCode ctrl)
        {
            return true;
        }

        public bool RegisterModule(string moduletype, string moduledata)
        {
            return true;
        }

        public void SetToolBar(int toolbarid, object toolbarbuttons)
        {
        }

        public void ShowToolBar(int show)
        {
        }

        public bool PrintDocument()
        {
            return true;
        }
    }
}
