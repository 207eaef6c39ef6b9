// Stands in for the Excel object model (Microsoft.Office.Interop.Excel): the shared plumbing of the
// in-memory stand-in. Format objects keep their settings in property bags, collections are 1-based
// and enumerable, and A1 / R1C1 addresses are read and written here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace Microsoft.Office.Interop.Excel
{
    /// <summary>The settings of one format object (a font, a fill, a border, ...), by property name.</summary>
    internal class Bag : Dictionary<string, object>
    {
    }

    /// <summary>
    /// A format object over one or more bags: a read gives the value every bag shares (null when they
    /// differ, as Excel does for a mixed range), a write goes to every bag. The bags are looked up on
    /// each use, so an object taken from a range follows the cells it stands for.
    /// </summary>
    public class BagObject
    {
        private readonly Func<bool, IEnumerable<Bag>> source;

        internal BagObject(Func<bool, IEnumerable<Bag>> source)
        {
            this.source = source;
        }

        internal BagObject(Bag bag)
        {
            source = write => new[] { bag };
        }

        internal BagObject()
            : this(new Bag())
        {
        }

        internal dynamic Get(string name, object unset)
        {
            object result = unset;
            bool first = true;
            foreach (Bag bag in source(false))
            {
                object value = bag.TryGetValue(name, out object v) ? v : unset;
                if (first)
                {
                    result = value;
                    first = false;
                }
                else if (!Equals(result, value))
                {
                    return null;
                }
            }
            return result;
        }

        internal void Set(string name, object value)
        {
            foreach (Bag bag in source(true))
            {
                bag[name] = value;
            }
        }
    }

    /// <summary>A 1-based, enumerable list of Excel objects, found by position or by name.</summary>
    public class ExcelList<T> : IEnumerable where T : class
    {
        internal readonly List<T> Items = new List<T>();
        private readonly Func<T, string> nameOf;

        internal ExcelList(Func<T, string> nameOf = null)
        {
            this.nameOf = nameOf;
        }

        public int Count => Items.Count;

        internal T Find(object index)
        {
            if (index is string name)
            {
                T found = nameOf == null ? null : Items.FirstOrDefault(i => string.Equals(nameOf(i), name, StringComparison.OrdinalIgnoreCase));
                if (found == null)
                {
                    throw new System.Runtime.InteropServices.COMException("Item not found: " + name);
                }
                return found;
            }
            int position = Convert.ToInt32(index);
            if (position < 1 || position > Items.Count)
            {
                throw new System.Runtime.InteropServices.COMException("Index out of range: " + position);
            }
            return Items[position - 1];
        }

        internal static bool IsMissing(object value)
        {
            return value == null || value is System.Reflection.Missing;
        }

        public IEnumerator GetEnumerator()
        {
            return Items.ToList().GetEnumerator();
        }
    }

    /// <summary>A rectangle of cells, 1-based and inclusive.</summary>
    internal struct Area
    {
        public int Row1, Col1, Row2, Col2;

        public Area(int row1, int col1, int row2, int col2)
        {
            Row1 = Math.Min(row1, row2);
            Row2 = Math.Max(row1, row2);
            Col1 = Math.Min(col1, col2);
            Col2 = Math.Max(col1, col2);
        }

        public long CellCount => (long)(Row2 - Row1 + 1) * (Col2 - Col1 + 1);

        public bool Contains(int row, int col) => row >= Row1 && row <= Row2 && col >= Col1 && col <= Col2;
    }

    /// <summary>Reads and writes cell addresses and converts formulas between A1 and R1C1.</summary>
    internal static class Addresses
    {
        public const int MaxRows = 1048576;
        public const int MaxColumns = 16384;

        public static int ColumnNumber(string letters)
        {
            int n = 0;
            foreach (char ch in letters.ToUpperInvariant())
            {
                n = n * 26 + (ch - 'A' + 1);
            }
            return n;
        }

        public static string ColumnName(int column)
        {
            StringBuilder sb = new StringBuilder();
            while (column > 0)
            {
                int rem = (column - 1) % 26;
                sb.Insert(0, (char)('A' + rem));
                column = (column - 1) / 26;
            }
            return sb.ToString();
        }

        private static readonly Regex A1Part = new Regex(@"^\$?([A-Za-z]{1,3})?\$?(\d+)?$");
        private static readonly Regex R1C1Part = new Regex(@"^R(\d+)?C(\d+)?$", RegexOptions.IgnoreCase);

        /// <summary>Splits "Sheet!A1:B2,C3" into its sheet name (or null) and its areas.</summary>
        public static List<Area> Parse(string address, out string sheetName)
        {
            sheetName = null;
            List<Area> areas = new List<Area>();
            foreach (string rawPart in SplitTopLevel(address.Trim(), ','))
            {
                string part = rawPart.Trim();
                int bang = part.LastIndexOf('!');
                if (bang >= 0)
                {
                    sheetName = part.Substring(0, bang).Trim('\'');
                    int close = sheetName.IndexOf(']');
                    if (close >= 0)
                    {
                        sheetName = sheetName.Substring(close + 1);
                    }
                    part = part.Substring(bang + 1);
                }
                string[] ends = part.Split(':');
                if (!TryCorner(ends[0], out int r1, out int c1, out bool wholeCols1, out bool wholeRows1))
                {
                    return null;
                }
                int r2 = r1, c2 = c1;
                bool wholeCols2 = wholeCols1, wholeRows2 = wholeRows1;
                if (ends.Length > 1 && !TryCorner(ends[1], out r2, out c2, out wholeCols2, out wholeRows2))
                {
                    return null;
                }
                if (wholeCols1 || wholeCols2)
                {
                    r1 = 1;
                    r2 = MaxRows;
                }
                if (wholeRows1 || wholeRows2)
                {
                    c1 = 1;
                    c2 = MaxColumns;
                }
                areas.Add(new Area(r1, c1, r2, c2));
            }
            return areas;
        }

        private static bool TryCorner(string text, out int row, out int col, out bool wholeColumn, out bool wholeRow)
        {
            row = col = 0;
            wholeColumn = wholeRow = false;
            text = text.Trim();
            Match m = R1C1Part.Match(text);
            if (m.Success && text.Length > 1 && (m.Groups[1].Success || m.Groups[2].Success))
            {
                row = m.Groups[1].Success ? int.Parse(m.Groups[1].Value) : 1;
                col = m.Groups[2].Success ? int.Parse(m.Groups[2].Value) : 1;
                wholeColumn = !m.Groups[1].Success;
                wholeRow = !m.Groups[2].Success;
                return true;
            }
            m = A1Part.Match(text);
            if (!m.Success || (!m.Groups[1].Success && !m.Groups[2].Success))
            {
                return false;
            }
            col = m.Groups[1].Success ? ColumnNumber(m.Groups[1].Value) : 1;
            row = m.Groups[2].Success ? int.Parse(m.Groups[2].Value) : 1;
            wholeColumn = !m.Groups[2].Success;
            wholeRow = !m.Groups[1].Success;
            return col >= 1 && col <= MaxColumns && row >= 1 && row <= MaxRows;
        }

        /// <summary>Splits at a separator outside quotes and brackets.</summary>
        public static List<string> SplitTopLevel(string text, char separator)
        {
            List<string> parts = new List<string>();
            int depth = 0;
            bool quoted = false;
            int start = 0;
            for (int i = 0; i < text.Length; i++)
            {
                char ch = text[i];
                if (ch == '"' || ch == '\'')
                {
                    quoted = !quoted;
                }
                else if (!quoted && (ch == '(' || ch == '{' || ch == '['))
                {
                    depth++;
                }
                else if (!quoted && (ch == ')' || ch == '}' || ch == ']'))
                {
                    depth--;
                }
                else if (!quoted && depth == 0 && ch == separator)
                {
                    parts.Add(text.Substring(start, i - start));
                    start = i + 1;
                }
            }
            parts.Add(text.Substring(start));
            return parts;
        }

        public static string Format(Area a, bool rowAbsolute, bool columnAbsolute, XlReferenceStyle style)
        {
            if (style == XlReferenceStyle.xlR1C1)
            {
                string one = "R" + a.Row1 + "C" + a.Col1;
                if (a.Row1 == 1 && a.Row2 == MaxRows)
                {
                    return a.Col1 == a.Col2 ? "C" + a.Col1 : "C" + a.Col1 + ":C" + a.Col2;
                }
                if (a.Col1 == 1 && a.Col2 == MaxColumns)
                {
                    return a.Row1 == a.Row2 ? "R" + a.Row1 : "R" + a.Row1 + ":R" + a.Row2;
                }
                return a.CellCount == 1 ? one : one + ":R" + a.Row2 + "C" + a.Col2;
            }
            string c = columnAbsolute ? "$" : "";
            string r = rowAbsolute ? "$" : "";
            if (a.Row1 == 1 && a.Row2 == MaxRows)
            {
                return c + ColumnName(a.Col1) + ":" + c + ColumnName(a.Col2);
            }
            if (a.Col1 == 1 && a.Col2 == MaxColumns)
            {
                return r + a.Row1 + ":" + r + a.Row2;
            }
            string first = c + ColumnName(a.Col1) + r + a.Row1;
            return a.CellCount == 1 ? first : first + ":" + c + ColumnName(a.Col2) + r + a.Row2;
        }

        private static readonly Regex A1Reference = new Regex(@"(""[^""]*"")|(?<![A-Za-z0-9_.])(\$?)([A-Za-z]{1,3})(\$?)(\d+)(?![A-Za-z0-9_(])");
        private static readonly Regex R1C1Reference = new Regex(@"(""[^""]*"")|(?<![A-Za-z0-9_.])R(\[-?\d+\]|\d+)?C(\[-?\d+\]|\d+)?(?![A-Za-z0-9_(])");

        /// <summary>Rewrites the cell references of an A1 formula written in the cell at row, col as R1C1.</summary>
        public static string ToR1C1(string formula, int row, int col)
        {
            return A1Reference.Replace(formula, m =>
            {
                if (m.Groups[1].Success)
                {
                    return m.Value;
                }
                int c = ColumnNumber(m.Groups[3].Value);
                int r = int.Parse(m.Groups[5].Value);
                if (c > MaxColumns)
                {
                    return m.Value;
                }
                string rowPart = m.Groups[4].Value == "$" ? "R" + r : (r == row ? "R" : "R[" + (r - row) + "]");
                string colPart = m.Groups[2].Value == "$" ? "C" + c : (c == col ? "C" : "C[" + (c - col) + "]");
                return rowPart + colPart;
            });
        }

        /// <summary>Rewrites the cell references of an R1C1 formula written in the cell at row, col as A1.</summary>
        public static string ToA1(string formula, int row, int col)
        {
            return R1C1Reference.Replace(formula, m =>
            {
                if (m.Groups[1].Success)
                {
                    return m.Value;
                }
                string rowText = m.Groups[2].Value;
                string colText = m.Groups[3].Value;
                string rowPart = rowText.StartsWith("[") ? (row + int.Parse(rowText.Trim('[', ']'))).ToString()
                    : rowText == "" ? row.ToString() : "$" + rowText;
                string colPart = colText.StartsWith("[") ? ColumnName(col + int.Parse(colText.Trim('[', ']')))
                    : colText == "" ? ColumnName(col) : "$" + ColumnName(int.Parse(colText));
                return colPart + rowPart;
            });
        }

        /// <summary>The text Excel shows for a value in the General format.</summary>
        public static string GeneralText(object value)
        {
            switch (value)
            {
                case null:
                    return "";
                case bool b:
                    return b ? "TRUE" : "FALSE";
                case double d:
                    return d.ToString(CultureInfo.CurrentCulture);
                case DateTime dt:
                    return dt.ToString(CultureInfo.CurrentCulture);
                default:
                    return Convert.ToString(value, CultureInfo.CurrentCulture);
            }
        }

        /// <summary>A value as Excel stores it: numbers become double, text that reads as a number becomes one.</summary>
        public static object Normalize(object value)
        {
            switch (value)
            {
                case null:
                    return null;
                case string s:
                    if (s == "")
                    {
                        return null;
                    }
                    return double.TryParse(s, NumberStyles.Float, CultureInfo.CurrentCulture, out double d) ? (object)d : s;
                case bool _:
                case DateTime _:
                    return value;
                case decimal _:
                case int _:
                case long _:
                case short _:
                case byte _:
                case float _:
                case double _:
                    return Convert.ToDouble(value);
                default:
                    return value;
            }
        }
    }
}
