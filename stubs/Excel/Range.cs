// Stands in for the Excel object model's Range (Microsoft.Office.Interop.Excel): one or more rectangles
// of cells on a worksheet. Cells live in memory on their worksheet and are created when first written.
// The stand-in does not calculate: a cell keeps the value a test wrote, and writing a formula ("=...")
// keeps the value the cell already had, so a test writes the value first and then the formula.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Microsoft.Office.Interop.Excel
{
    /// <summary>One cell's content and format.</summary>
    internal class Cell
    {
        public object Value;
        public string Formula;
        public Area? ArrayArea;
        public readonly Bag Format = new Bag();
        public readonly Bag Font = new Bag();
        public readonly Bag Interior = new Bag();
        public readonly Dictionary<int, Bag> Borders = new Dictionary<int, Bag>();
        public Comment Comment;
        public Validation Validation;

        public Bag Border(int index)
        {
            if (!Borders.TryGetValue(index, out Bag bag))
            {
                bag = new Bag();
                Borders[index] = bag;
            }
            return bag;
        }
    }

    internal enum RangeKind
    {
        Cells,
        Rows,
        Columns
    }

    public partial class Range : IEnumerable
    {
        internal readonly Worksheet Sheet;
        internal readonly List<Area> AreaList;
        internal readonly RangeKind Kind;

        // Ranges larger than this are not filled cell by cell when written; only their existing cells change.
        private const long FillLimit = 1 << 20;

        internal Range(Worksheet sheet, IEnumerable<Area> areas, RangeKind kind = RangeKind.Cells)
        {
            Sheet = sheet;
            AreaList = areas.ToList();
            Kind = kind;
        }

        internal Range(Worksheet sheet, int row1, int col1, int row2, int col2, RangeKind kind = RangeKind.Cells)
            : this(sheet, new[] { new Area(row1, col1, row2, col2) }, kind)
        {
        }

        internal Area First => AreaList[0];

        private bool IsSingle => AreaList.Count == 1 && First.CellCount == 1;

        internal IEnumerable<(int Row, int Col)> Positions()
        {
            foreach (Area a in AreaList)
            {
                for (int r = a.Row1; r <= a.Row2; r++)
                {
                    for (int c = a.Col1; c <= a.Col2; c++)
                    {
                        yield return (r, c);
                    }
                }
            }
        }

        private long CellCount => AreaList.Sum(a => a.CellCount);

        /// <summary>The cells of the range: all of them (created) for a write, the existing ones plus an empty one for a read.</summary>
        internal IEnumerable<Cell> CellsFor(bool write)
        {
            if (write)
            {
                Touch();
            }
            if (write && CellCount <= FillLimit)
            {
                return Positions().Select(p => Sheet.CellAt(p.Row, p.Col, true)).ToList();
            }
            List<Cell> existing = Sheet.CellMap.Where(kv => AreaList.Any(a => a.Contains(kv.Key.Item1, kv.Key.Item2)))
                .Select(kv => kv.Value).ToList();
            if (!write && existing.Count < CellCount)
            {
                existing.Add(new Cell());
            }
            return existing;
        }

        internal IEnumerable<Bag> Bags(Func<Cell, Bag> pick, bool write)
        {
            return CellsFor(write).Select(pick);
        }

        private dynamic GetFormat(string name, object unset)
        {
            return new BagObject(write => Bags(c => c.Format, write)).Get(name, unset);
        }

        private void SetFormat(string name, object value)
        {
            new BagObject(write => Bags(c => c.Format, write)).Set(name, value);
        }

        private Cell TopLeft(bool create) => Sheet.CellAt(First.Row1, First.Col1, create);

        public Application Application => Sheet.Application;
        public Worksheet Worksheet => Sheet;

        public Range Cells => new Range(Sheet, AreaList, RangeKind.Cells);
        public Range Rows => new Range(Sheet, AreaList, RangeKind.Rows);
        public Range Columns => new Range(Sheet, AreaList, RangeKind.Columns);

        [System.Runtime.CompilerServices.IndexerName("_Default")]
        public dynamic this[object RowIndex, object ColumnIndex = null]
        {
            get => get_Item(RowIndex, ColumnIndex);
            set => ((Range)get_Item(RowIndex, ColumnIndex)).Value = value;
        }

        internal dynamic get_Item(object RowIndex, object ColumnIndex = null)
        {
            Area a = First;
            if (RowIndex is string text && ExcelList<Range>.IsMissing(ColumnIndex))
            {
                List<Area> parsed = Addresses.Parse(Kind == RangeKind.Columns && !text.Contains(":") && !text.Any(char.IsDigit) ? text + ":" + text : text, out _);
                return new Range(Sheet, parsed.Select(p => Shift(p, a)), Kind);
            }
            int row = Convert.ToInt32(RowIndex);
            if (ExcelList<Range>.IsMissing(ColumnIndex))
            {
                switch (Kind)
                {
                    case RangeKind.Rows:
                        return new Range(Sheet, a.Row1 + row - 1, a.Col1, a.Row1 + row - 1, a.Col2, RangeKind.Rows);
                    case RangeKind.Columns:
                        return new Range(Sheet, a.Row1, a.Col1 + row - 1, a.Row2, a.Col1 + row - 1, RangeKind.Columns);
                    default:
                        int width = a.Col2 - a.Col1 + 1;
                        return new Range(Sheet, a.Row1 + (row - 1) / width, a.Col1 + (row - 1) % width, a.Row1 + (row - 1) / width, a.Col1 + (row - 1) % width);
                }
            }
            int col = ColumnIndex is string letters ? Addresses.ColumnNumber(letters) : Convert.ToInt32(ColumnIndex);
            return new Range(Sheet, a.Row1 + row - 1, a.Col1 + col - 1, a.Row1 + row - 1, a.Col1 + col - 1);
        }

        private static Area Shift(Area p, Area origin)
        {
            if (p.Row2 == Addresses.MaxRows && p.Row1 == 1)
            {
                return new Area(origin.Row1, p.Col1 + origin.Col1 - 1, origin.Row2 == Addresses.MaxRows ? Addresses.MaxRows : origin.Row2, p.Col2 + origin.Col1 - 1);
            }
            return new Area(p.Row1 + origin.Row1 - 1, p.Col1 + origin.Col1 - 1, p.Row2 + origin.Row1 - 1, p.Col2 + origin.Col1 - 1);
        }

        public int Count
        {
            get
            {
                switch (Kind)
                {
                    case RangeKind.Rows:
                        return AreaList.Sum(a => a.Row2 - a.Row1 + 1);
                    case RangeKind.Columns:
                        return AreaList.Sum(a => a.Col2 - a.Col1 + 1);
                    default:
                        return (int)Math.Min(int.MaxValue, CellCount);
                }
            }
        }

        internal long CountLarge => CellCount;

        public int Row => First.Row1;
        public int Column => First.Col1;

        public IEnumerator GetEnumerator()
        {
            for (int i = 1; i <= Count; i++)
            {
                yield return get_Item(i);
            }
        }

        // ---- content ----

        public dynamic Value
        {
            get => get_Value();
            set => set_Value(null, value);
        }

        public dynamic get_Value(object RangeValueDataType = null)
        {
            return Read(c => c?.Value);
        }

        public void set_Value(object RangeValueDataType, object value)
        {
            Write(value, (cell, v) =>
            {
                cell.Value = Entered(cell, v);
                cell.Formula = null;
                cell.ArrayArea = null;
            });
        }

        public dynamic Value2
        {
            get => Read(c => c?.Value is DateTime d ? d.ToOADate() : c?.Value);
            set => set_Value(null, value);
        }

        public dynamic Formula
        {
            get => Read(FormulaText);
            set => Write((object)value, SetFormula);
        }

        public dynamic FormulaLocal
        {
            get => Formula;
            set => Formula = value;
        }

        public dynamic FormulaR1C1
        {
            get
            {
                Area a = First;
                if (IsSingle)
                {
                    return R1C1Text(a.Row1, a.Col1);
                }
                object[,] values = (object[,])Array.CreateInstance(typeof(object), new[] { a.Row2 - a.Row1 + 1, a.Col2 - a.Col1 + 1 }, new[] { 1, 1 });
                for (int r = a.Row1; r <= a.Row2; r++)
                {
                    for (int c = a.Col1; c <= a.Col2; c++)
                    {
                        values[r - a.Row1 + 1, c - a.Col1 + 1] = R1C1Text(r, c);
                    }
                }
                return values;
            }
            set
            {
                Touch();
                foreach ((int r, int c) in Positions())
                {
                    object v = value is object[,] grid ? grid[r - First.Row1 + grid.GetLowerBound(0), c - First.Col1 + grid.GetLowerBound(1)] : value;
                    SetFormula(Sheet.CellAt(r, c, true), v is string s && s.StartsWith("=") ? Addresses.ToA1(s, r, c) : v);
                }
            }
        }

        private string R1C1Text(int row, int col)
        {
            Cell cell = Sheet.CellAt(row, col, false);
            return cell?.Formula != null ? Addresses.ToR1C1(cell.Formula, row, col) : FormulaText(cell);
        }

        public dynamic FormulaArray
        {
            get
            {
                Cell cell = TopLeft(false);
                return cell?.Formula ?? FormulaText(cell);
            }
            set
            {
                Area a = First;
                Touch();
                foreach ((int r, int c) in Positions())
                {
                    Cell cell = Sheet.CellAt(r, c, true);
                    cell.Formula = Convert.ToString(value, CultureInfo.InvariantCulture);
                    cell.ArrayArea = a;
                }
            }
        }

        /// <summary>The whole array formula range the first cell belongs to.</summary>
        public Range CurrentArray
        {
            get
            {
                Area? array = TopLeft(false)?.ArrayArea;
                if (array == null)
                {
                    throw new System.Runtime.InteropServices.COMException("The cell is not part of an array formula.");
                }
                return new Range(Sheet, new[] { array.Value });
            }
        }

        public dynamic HasFormula => AllNoneOrMixed(c => c?.Formula != null);
        public dynamic HasArray => AllNoneOrMixed(c => c?.ArrayArea != null);

        public dynamic Text
        {
            get
            {
                string text = null;
                bool first = true;
                foreach ((int r, int c) in Positions().Take(100000))
                {
                    Cell cell = Sheet.CellAt(r, c, false);
                    string t = Display(cell);
                    if (first)
                    {
                        text = t;
                        first = false;
                    }
                    else if (t != text)
                    {
                        return null;
                    }
                }
                return text;
            }
        }

        private static string FormulaText(Cell cell)
        {
            if (cell == null)
            {
                return "";
            }
            if (cell.Formula != null)
            {
                return cell.Formula;
            }
            return cell.Value is double d ? d.ToString(CultureInfo.InvariantCulture) : Addresses.GeneralText(cell.Value);
        }

        private static void SetFormula(Cell cell, object value)
        {
            if (value is string s && s.StartsWith("=") && s.Length > 1)
            {
                cell.Formula = s;
                cell.ArrayArea = null;
                return;
            }
            cell.Value = Entered(cell, value);
            cell.Formula = null;
            cell.ArrayArea = null;
        }

        private static string Display(Cell cell)
        {
            if (cell == null || cell.Value == null)
            {
                return "";
            }
            string format = cell.Format.TryGetValue("NumberFormat", out object f) ? Convert.ToString(f) : "General";
            if (format == "General" || format == "@")
            {
                return Addresses.GeneralText(cell.Value);
            }
            try
            {
                if (cell.Value is double d)
                {
                    return d.ToString(format, CultureInfo.CurrentCulture);
                }
                if (cell.Value is DateTime dt)
                {
                    return dt.ToString(format.Replace("m", "M").Replace("hh:MM", "hh:mm").Replace("h:MM", "h:mm"), CultureInfo.CurrentCulture);
                }
            }
            catch (FormatException)
            {
            }
            return Addresses.GeneralText(cell.Value);
        }

        private dynamic Read(Func<Cell, object> pick)
        {
            Area a = First;
            if (IsSingle)
            {
                return pick(Sheet.CellAt(a.Row1, a.Col1, false));
            }
            object[,] values = (object[,])Array.CreateInstance(typeof(object), new[] { a.Row2 - a.Row1 + 1, a.Col2 - a.Col1 + 1 }, new[] { 1, 1 });
            foreach (KeyValuePair<(int, int), Cell> kv in Sheet.CellMap.Where(kv => a.Contains(kv.Key.Item1, kv.Key.Item2)))
            {
                values[kv.Key.Item1 - a.Row1 + 1, kv.Key.Item2 - a.Col1 + 1] = pick(kv.Value);
            }
            if (pick(null) is string empty)
            {
                for (int r = 1; r <= values.GetLength(0); r++)
                {
                    for (int c = 1; c <= values.GetLength(1); c++)
                    {
                        values[r, c] = values[r, c] ?? empty;
                    }
                }
            }
            return values;
        }

        /// <summary>A change marks the workbook as having unsaved changes.</summary>
        private void Touch()
        {
            if (Sheet.Workbook != null)
            {
                Sheet.Workbook.Saved = false;
            }
        }

        private void Write(object value, Action<Cell, object> set)
        {
            Area a = First;
            Touch();
            if (Sheet.ProtectContents && !(Locked is bool locked && !locked))
            {
                throw new System.Runtime.InteropServices.COMException("The cell or chart you are trying to change is on a protected sheet.");
            }
            if (value is Array grid && grid.Rank == 2)
            {
                for (int r = 0; r < grid.GetLength(0); r++)
                {
                    for (int c = 0; c < grid.GetLength(1); c++)
                    {
                        set(Sheet.CellAt(a.Row1 + r, a.Col1 + c, true), grid.GetValue(r + grid.GetLowerBound(0), c + grid.GetLowerBound(1)));
                    }
                }
                return;
            }
            foreach (Cell cell in CellsFor(true))
            {
                set(cell, value);
            }
        }

        private dynamic AllNoneOrMixed(Func<Cell, bool> test)
        {
            bool any = false, all = true;
            foreach ((int r, int c) in Positions().Take(100000))
            {
                bool t = test(Sheet.CellAt(r, c, false));
                any |= t;
                all &= t;
            }
            return all ? true : any ? (object)null : false;
        }

        public void Clear()
        {
            foreach ((int r, int c) in Sheet.CellMap.Keys.Where(k => AreaList.Any(a => a.Contains(k.Item1, k.Item2))).ToList())
            {
                Sheet.CellMap.Remove((r, c));
            }
        }

        // ---- format ----

        public dynamic NumberFormat
        {
            get => GetFormat("NumberFormat", "General");
            set => SetFormat("NumberFormat", value);
        }

        public dynamic NumberFormatLocal
        {
            get => NumberFormat;
            set => NumberFormat = value;
        }

        public Font Font => new Font(write => Bags(c => c.Font, write));
        public Interior Interior => new Interior(write => Bags(c => c.Interior, write));
        public Borders Borders => new Borders(this);

        public dynamic HorizontalAlignment
        {
            get => GetFormat("HorizontalAlignment", (int)Constants.xlGeneral);
            set => SetFormat("HorizontalAlignment", Convert.ToInt32(value));
        }

        public dynamic VerticalAlignment
        {
            get => GetFormat("VerticalAlignment", (int)Constants.xlBottom);
            set => SetFormat("VerticalAlignment", Convert.ToInt32(value));
        }

        public dynamic WrapText
        {
            get => GetFormat("WrapText", false);
            set => SetFormat("WrapText", Convert.ToBoolean(value));
        }

        public dynamic ShrinkToFit
        {
            get => GetFormat("ShrinkToFit", false);
            set => SetFormat("ShrinkToFit", Convert.ToBoolean(value));
        }

        public dynamic Orientation
        {
            get => GetFormat("Orientation", (int)XlOrientation.xlHorizontal);
            set => SetFormat("Orientation", Convert.ToInt32(value));
        }

        public dynamic ReadingOrder
        {
            get => GetFormat("ReadingOrder", (int)Constants.xlContext);
            set => SetFormat("ReadingOrder", Convert.ToInt32(value));
        }

        public dynamic IndentLevel
        {
            get => GetFormat("IndentLevel", 0);
            set => SetFormat("IndentLevel", Convert.ToInt32(value));
        }

        public dynamic AddIndent
        {
            get => GetFormat("AddIndent", false);
            set => SetFormat("AddIndent", Convert.ToBoolean(value));
        }

        public dynamic Locked
        {
            get => GetFormat("Locked", true);
            set => SetFormat("Locked", Convert.ToBoolean(value));
        }

        public dynamic Style
        {
            get
            {
                object name = GetFormat("Style", "Normal");
                return name == null ? null : Sheet.Workbook.Styles[name];
            }
            set => SetFormat("Style", value is Microsoft.Office.Interop.Excel.Style s ? s.Name : Convert.ToString(value));
        }

        // ---- merging ----

        public dynamic MergeCells
        {
            get
            {
                if (AreaList.All(a => Sheet.Merged.Any(m => m.Contains(a.Row1, a.Col1) && m.Contains(a.Row2, a.Col2))))
                {
                    return true;
                }
                return Positions().Take(100000).Any(p => Sheet.Merged.Any(m => m.Contains(p.Row, p.Col))) ? (object)null : false;
            }
            set
            {
                if (Convert.ToBoolean(value))
                {
                    Merge();
                }
                else
                {
                    UnMerge();
                }
            }
        }

        public Range MergeArea
        {
            get
            {
                foreach (Area m in Sheet.Merged)
                {
                    if (m.Contains(First.Row1, First.Col1))
                    {
                        return new Range(Sheet, new[] { m });
                    }
                }
                return new Range(Sheet, First.Row1, First.Col1, First.Row1, First.Col1);
            }
        }

        public void Merge(object Across = null)
        {
            UnMerge();
            foreach (Area a in AreaList)
            {
                if (Across is bool across && across)
                {
                    for (int r = a.Row1; r <= a.Row2; r++)
                    {
                        Sheet.Merged.Add(new Area(r, a.Col1, r, a.Col2));
                    }
                }
                else
                {
                    Sheet.Merged.Add(a);
                }
            }
        }

        public void UnMerge()
        {
            Sheet.Merged.RemoveAll(m => AreaList.Any(a => Overlaps(a, m)));
        }

        internal static bool Overlaps(Area a, Area b)
        {
            return a.Row1 <= b.Row2 && b.Row1 <= a.Row2 && a.Col1 <= b.Col2 && b.Col1 <= a.Col2;
        }

        // ---- sizes ----

        private IEnumerable<int> ColumnNumbers => Enumerable.Range(First.Col1, Math.Min(First.Col2 - First.Col1 + 1, 20000));
        private IEnumerable<int> RowNumbers => Enumerable.Range(First.Row1, Math.Min(First.Row2 - First.Row1 + 1, 100000));

        private static dynamic Common(IEnumerable<double> values)
        {
            List<double> list = values.Distinct().ToList();
            return list.Count == 1 ? (object)list[0] : null;
        }

        public dynamic ColumnWidth
        {
            get => Common(ColumnNumbers.Select(Sheet.ColumnWidthOf));
            set
            {
                foreach (int c in ColumnNumbers)
                {
                    Sheet.ColumnWidths[c] = Convert.ToDouble(value);
                }
            }
        }

        public dynamic RowHeight
        {
            get => Common(RowNumbers.Select(Sheet.RowHeightOf));
            set
            {
                foreach (int r in RowNumbers)
                {
                    Sheet.RowHeights[r] = Convert.ToDouble(value);
                }
            }
        }

        public dynamic Width => ColumnNumbers.Sum(Sheet.ColumnPoints);
        public dynamic Height => RowNumbers.Sum(Sheet.RowHeightOf);
        public dynamic Left => Enumerable.Range(1, First.Col1 - 1).Sum(Sheet.ColumnPoints);
        public dynamic Top => Enumerable.Range(1, First.Row1 - 1).Sum(Sheet.RowHeightOf);

        public dynamic Hidden
        {
            get
            {
                bool rows = Kind == RangeKind.Rows || (First.Col1 == 1 && First.Col2 == Addresses.MaxColumns);
                return rows ? InSetOrMixed(RowNumbers, Sheet.HiddenRows) : InSetOrMixed(ColumnNumbers, Sheet.HiddenColumns);
            }
            set
            {
                bool rows = Kind == RangeKind.Rows || (First.Col1 == 1 && First.Col2 == Addresses.MaxColumns);
                HashSet<int> set = rows ? Sheet.HiddenRows : Sheet.HiddenColumns;
                foreach (int n in rows ? RowNumbers : ColumnNumbers)
                {
                    if (Convert.ToBoolean(value))
                    {
                        set.Add(n);
                    }
                    else
                    {
                        set.Remove(n);
                    }
                }
            }
        }

        private static dynamic InSetOrMixed(IEnumerable<int> numbers, HashSet<int> set)
        {
            List<bool> flags = numbers.Select(set.Contains).Distinct().ToList();
            return flags.Count == 1 ? (object)flags[0] : null;
        }

        public dynamic OutlineLevel
        {
            get
            {
                bool rows = Kind != RangeKind.Columns;
                Dictionary<int, int> levels = rows ? Sheet.RowLevels : Sheet.ColumnLevels;
                List<int> distinct = (rows ? RowNumbers : ColumnNumbers).Select(n => levels.TryGetValue(n, out int l) ? l : 1).Distinct().ToList();
                return distinct.Count == 1 ? (object)distinct[0] : null;
            }
            set
            {
                bool rows = Kind != RangeKind.Columns;
                foreach (int n in rows ? RowNumbers : ColumnNumbers)
                {
                    (rows ? Sheet.RowLevels : Sheet.ColumnLevels)[n] = Convert.ToInt32(value);
                }
            }
        }

        // ---- addressing ----

        public string get_Address(object RowAbsolute = null, object ColumnAbsolute = null, XlReferenceStyle ReferenceStyle = XlReferenceStyle.xlA1, object External = null, object RelativeTo = null)
        {
            bool rowAbs = ExcelList<Range>.IsMissing(RowAbsolute) || Convert.ToBoolean(RowAbsolute);
            bool colAbs = ExcelList<Range>.IsMissing(ColumnAbsolute) || Convert.ToBoolean(ColumnAbsolute);
            string text = string.Join(",", AreaList.Select(a => Addresses.Format(a, rowAbs, colAbs, ReferenceStyle)));
            if (External is bool external && external)
            {
                text = "[" + Sheet.Workbook.Name + "]" + Sheet.Name + "!" + text;
            }
            return text;
        }

        public string Address => get_Address();

        public Range Resize(object RowSize = null, object ColumnSize = null)
        {
            int rows = ExcelList<Range>.IsMissing(RowSize) ? First.Row2 - First.Row1 + 1 : Convert.ToInt32(RowSize);
            int cols = ExcelList<Range>.IsMissing(ColumnSize) ? First.Col2 - First.Col1 + 1 : Convert.ToInt32(ColumnSize);
            return new Range(Sheet, First.Row1, First.Col1, First.Row1 + rows - 1, First.Col1 + cols - 1);
        }

        public Range Offset(object RowOffset = null, object ColumnOffset = null)
        {
            int dr = ExcelList<Range>.IsMissing(RowOffset) ? 0 : Convert.ToInt32(RowOffset);
            int dc = ExcelList<Range>.IsMissing(ColumnOffset) ? 0 : Convert.ToInt32(ColumnOffset);
            return new Range(Sheet, AreaList.Select(a => new Area(a.Row1 + dr, a.Col1 + dc, a.Row2 + dr, a.Col2 + dc)));
        }

        public Range Next => new Range(Sheet, First.Row1, First.Col1 + 1, First.Row1, First.Col1 + 1);

        public dynamic Select()
        {
            Sheet.Activate();
            Sheet.SelectionRange = this;
            Sheet.ActiveCellRange = new Range(Sheet, First.Row1, First.Col1, First.Row1, First.Col1);
            return true;
        }

        public dynamic Activate()
        {
            Sheet.Activate();
            if (Sheet.SelectionRange == null || !Sheet.SelectionRange.AreaList.Any(a => a.Contains(First.Row1, First.Col1)))
            {
                Sheet.SelectionRange = this;
            }
            Sheet.ActiveCellRange = new Range(Sheet, First.Row1, First.Col1, First.Row1, First.Col1);
            return true;
        }

        // ---- notes, links, rules ----

        public Comment Comment => TopLeft(false)?.Comment;

        public Comment AddComment(object Text = null)
        {
            Cell cell = TopLeft(true);
            cell.Comment = new Comment(this, Convert.ToString(Text));
            return cell.Comment;
        }

        public Validation Validation
        {
            get
            {
                Cell cell = TopLeft(true);
                return cell.Validation ?? (cell.Validation = new Validation());
            }
        }

        public Hyperlinks Hyperlinks
        {
            get
            {
                Hyperlinks list = new Hyperlinks(Sheet, this);
                list.Items.AddRange(Sheet.HyperlinkList.Items.Where(h => AreaList.Any(a => h.Range.AreaList.Any(b => Overlaps(a, b)))));
                return list;
            }
        }

        public FormatConditions FormatConditions => new FormatConditions(this);

        /// <summary>The pivot table field whose cells hold the range's first cell.</summary>
        public PivotField PivotField
        {
            get
            {
                foreach (PivotTable table in Sheet.PivotTableList.Items)
                {
                    foreach (PivotField candidate in ((PivotFields)table.PivotFields()).Items)
                    {
                        foreach (Range cells in new[] { candidate.LabelRange, candidate.DataRange })
                        {
                            if (cells != null && cells.Sheet == Sheet && cells.AreaList.Any(x => x.Contains(First.Row1, First.Col1)))
                            {
                                return candidate;
                            }
                        }
                    }
                }
                throw new System.Runtime.InteropServices.COMException("The range is not in a pivot table field.");
            }
        }

        public SparklineGroups SparklineGroups => new SparklineGroups(this);

        /// <summary>Filters the range by one of its columns, turning the sheet's AutoFilter on.</summary>
        public dynamic AutoFilter(object Field = null, object Criteria1 = null, XlAutoFilterOperator Operator = XlAutoFilterOperator.xlAnd,
            object Criteria2 = null, object VisibleDropDown = null)
        {
            ListObject table = Sheet.ListObjects.Items.FirstOrDefault(t => AreaList.All(a => t.Range.AreaList.Any(b => b.Contains(a.Row1, a.Col1) && b.Contains(a.Row2, a.Col2))));
            if (table != null)
            {
                if (!ExcelList<Cell>.IsMissing(Field))
                {
                    table.AutoFilter.Apply(Convert.ToInt32(Field), Criteria1, Operator, Criteria2);
                }
                return true;
            }
            if (Sheet.AutoFilter == null)
            {
                Sheet.AutoFilter = new Microsoft.Office.Interop.Excel.AutoFilter(this);
            }
            if (!ExcelList<Cell>.IsMissing(Field))
            {
                Sheet.AutoFilter.Apply(Convert.ToInt32(Field), Criteria1, Operator, Criteria2);
            }
            return true;
        }
    }

    public class Comment
    {
        private readonly Range range;
        private string text;

        internal Comment(Range range, string text)
        {
            this.range = range;
            this.text = text ?? "";
        }

        public dynamic Author { get; set; } = "";
        public bool Visible { get; set; }

        public string Text(object Text = null, object Start = null, object Overwrite = null)
        {
            if (!ExcelList<Comment>.IsMissing(Text))
            {
                text = Convert.ToString(Text);
            }
            return text;
        }

        public void Delete()
        {
            range.Sheet.CellAt(range.Row, range.Column, true).Comment = null;
        }
    }

    public class Validation
    {
        public int Operator { get; set; }
        public string Formula1 { get; set; } = "";
        public string ErrorMessage { get; set; } = "";

    }
}
