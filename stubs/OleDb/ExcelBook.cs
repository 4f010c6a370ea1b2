// Part of the Jet/OleDb stand-in (see OleDbConnection.cs): the Excel driver behind Jet and ACE ("Extended
// Properties=Excel ..."), over the NuGet package NPOI (.xls and .xlsx). A sheet is the table [name$] and its first row
// holds the column names (HDR=yes). It runs the statements the program sends to a workbook:
// insert into [sheet$] [(columns)] values (?, ...), the values all parameters, and select * from [sheet$]; the workbook is written back on Close.
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using NPOI.SS.UserModel;

namespace System.Data.OleDb
{
    internal sealed class ExcelBook
    {
        private const RegexOptions I = RegexOptions.IgnoreCase | RegexOptions.Singleline;
        private readonly string path;
        private readonly IWorkbook book;
        private bool changed;

        internal static bool IsExcel(string connectionString)
        {
            return Regex.IsMatch(connectionString ?? "", @"Extended\s+Properties\s*=\s*""?\s*Excel", I);
        }

        internal ExcelBook(string path)
        {
            this.path = path;
            using (FileStream f = File.OpenRead(path)) book = WorkbookFactory.Create(f);
        }

        /// <summary>The column names: the first row's texts.</summary>
        private List<string> Columns(string table)
        {
            IRow head = sheet(table).GetRow(0);
            List<string> cols = new List<string>();
            for (int i = 0; head != null && i < head.LastCellNum; i++)
            {
                string name = head.GetCell(i)?.ToString().Trim() ?? "";
                cols.Add(name == "" ? "F" + (i + 1) : name);
            }
            return cols;
        }

        /// <summary>insert into [sheet$] [(columns)] values (...): one row after the last one; returns 1.</summary>
        internal int Insert(string sql, List<object> parameters)
        {
            Match m = Regex.Match(sql.Trim().TrimEnd(';'), @"^insert\s+into\s+(\[[^\]]+\]|[^\s(]+)\s*(?:\(([^)]*)\))?\s*values\s*\((.*)\)$", I);
            if (!m.Success) throw new NotSupportedException("The Excel stand-in does not run: " + sql);
            string table = m.Groups[1].Value;
            List<string> cols = Columns(table);
            string[] into = m.Groups[2].Success ? m.Groups[2].Value.Split(',') : null;
            string[] values = m.Groups[3].Value.Split(',');
            ISheet s = sheet(table);
            IRow row = s.CreateRow(s.LastRowNum + 1);
            for (int i = 0; i < values.Length; i++)
            {
                object value = parameters[i];
                int col = into == null ? i : cols.FindIndex(c => c.Equals(into[i].Trim().Trim('[', ']'), StringComparison.OrdinalIgnoreCase));
                if (col < 0) throw new InvalidOperationException("The column '" + into[i].Trim() + "' is not in " + table + ".");
                if (value is string) row.CreateCell(col).SetCellValue((string)value);
                else if (value != null && value != DBNull.Value) row.CreateCell(col).SetCellValue(Convert.ToDouble(value));
            }
            changed = true;
            return 1;
        }

        /// <summary>select * from [sheet$]: the rows under the first one, texts as strings and numbers as doubles.</summary>
        internal DataTable Select(string sql)
        {
            Match m = Regex.Match(sql.Trim().TrimEnd(';'), @"^select\s+\*\s+from\s+(\[[^\]]+\]|\S+)$", I);
            if (!m.Success) throw new NotSupportedException("The Excel stand-in does not run: " + sql);
            ISheet s = sheet(m.Groups[1].Value);
            DataTable dt = new DataTable();
            foreach (string c in Columns(m.Groups[1].Value)) dt.Columns.Add(c, typeof(object));
            for (int r = 1; r <= s.LastRowNum; r++)
            {
                IRow row = s.GetRow(r);
                if (row == null) continue;
                object[] vals = new object[dt.Columns.Count];
                for (int i = 0; i < vals.Length; i++) vals[i] = value(row.GetCell(i));
                dt.Rows.Add(vals);
            }
            return dt;
        }

        internal void Close()
        {
            if (!changed) return;
            using (FileStream f = File.Create(path)) book.Write(f);
            changed = false;
        }

        private ISheet sheet(string table)
        {
            string name = table.Trim().Trim('[', ']').TrimEnd('$');
            ISheet s = book.GetSheet(name);
            if (s == null) throw new InvalidOperationException("The sheet '" + name + "' is not in " + path + ".");
            return s;
        }

        private static object value(ICell cell)
        {
            if (cell == null) return DBNull.Value;
            CellType t = cell.CellType == CellType.Formula ? cell.CachedFormulaResultType : cell.CellType;
            if (t == CellType.Numeric) return cell.NumericCellValue;
            if (t == CellType.Boolean) return cell.BooleanCellValue;
            if (t == CellType.String) return cell.StringCellValue;
            return DBNull.Value;
        }
    }
}
