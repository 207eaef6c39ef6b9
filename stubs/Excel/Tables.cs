// Stands in for the Excel object model's tables, filters, sorts, scenarios and sparklines
// (Microsoft.Office.Interop.Excel): list objects over a range of cells with a header row and an optional
// totals row, AutoFilter criteria by column, sort fields, what-if scenarios and sparkline groups.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.Office.Interop.Excel
{
    public enum XlListObjectSourceType { xlSrcExternal = 0, xlSrcRange = 1, xlSrcXml = 2, xlSrcQuery = 3, xlSrcModel = 4 }
    public enum XlYesNoGuess { xlGuess = 0, xlYes = 1, xlNo = 2 }
    public enum XlAutoFilterOperator { xlAnd = 1, xlOr = 2, xlTop10Items = 3, xlBottom10Items = 4, xlFilterValues = 7 }

    public class ListObjects : ExcelList<ListObject>
    {
        internal ListObjects()
            : base(t => t.Name)
        {
        }

        [System.Runtime.CompilerServices.IndexerName("_Default")]
        public ListObject this[object Index] => Find(Index);
        public ListObject Item(object Index) => Find(Index);

        /// <summary>Makes a table of a range whose first row holds the headers.</summary>
        public ListObject Add(XlListObjectSourceType SourceType = XlListObjectSourceType.xlSrcRange, object Source = null, object LinkSource = null,
            XlYesNoGuess XlListObjectHasHeaders = XlYesNoGuess.xlGuess, object Destination = null, object TableStyleName = null)
        {
            Range range = (Range)Source;
            ListObject table = new ListObject(range) { Name = "Table" + (Items.Count + 1) };
            if (!IsMissing(TableStyleName))
            {
                table.TableStyle = TableStyleName;
            }
            Items.Add(table);
            return table;
        }
    }

    public partial class ListObject
    {
        internal ListObject(Range range)
        {
            Range = range;
            AutoFilter = new AutoFilter(this);
        }

        public string Name { get; set; } = "";

        /// <summary>The whole table, totals row included.</summary>
        public Range Range { get; private set; }

        private TableStyle style = new TableStyle { Name = "TableStyleMedium2" };

        /// <summary>The table's style; set by name or by style.</summary>
        public dynamic TableStyle
        {
            get => style;
            set => style = value as TableStyle ?? new TableStyle { Name = Convert.ToString(value) };
        }
        public bool ShowAutoFilter { get; set; } = true;
        public bool ShowTableStyleRowStripes { get; set; } = true;
        public bool ShowTableStyleColumnStripes { get; set; }
        public AutoFilter AutoFilter { get; }
        public Sort Sort { get; } = new Sort();

        private Area Bounds => Range.First;

        internal Range HeaderRowRange => new Range(Range.Sheet, Bounds.Row1, Bounds.Col1, Bounds.Row1, Bounds.Col2);
        public Range TotalsRowRange => ShowTotals ? new Range(Range.Sheet, Bounds.Row2, Bounds.Col1, Bounds.Row2, Bounds.Col2) : null;

        /// <summary>Turning the totals row on adds a row below the table; turning it off takes it away.</summary>
        public bool ShowTotals
        {
            get => showTotals;
            set
            {
                if (value != showTotals)
                {
                    Range = new Range(Range.Sheet, Bounds.Row1, Bounds.Col1, Bounds.Row2 + (value ? 1 : -1), Bounds.Col2);
                    showTotals = value;
                }
            }
        }

        private bool showTotals;

        public ListColumns ListColumns
        {
            get
            {
                ListColumns list = new ListColumns();
                for (int c = Bounds.Col1; c <= Bounds.Col2; c++)
                {
                    list.Items.Add(new ListColumn(this, c - Bounds.Col1 + 1));
                }
                return list;
            }
        }

    }

    public class TableStyle
    {
        public string Name { get; set; } = "";
    }

    public class ListColumns : ExcelList<ListColumn>
    {
        internal ListColumns()
            : base(c => c.Name)
        {
        }

        [System.Runtime.CompilerServices.IndexerName("_Default")]
        public ListColumn this[object Index] => Find(Index);
        public ListColumn Item(object Index) => Find(Index);
    }

    public class ListColumn
    {
        private readonly ListObject table;

        internal ListColumn(ListObject table, int index)
        {
            this.table = table;
            Index = index;
        }

        public int Index { get; }
        private int Col => table.Range.First.Col1 + Index - 1;

        public string Name
        {
            get => Convert.ToString(table.HeaderRowRange.get_Item(1, Index).Value);
            set => table.HeaderRowRange.get_Item(1, Index).Value = value;
        }

        public Range Range => new Range(table.Range.Sheet, table.Range.First.Row1, Col, table.Range.First.Row2, Col);

    }

    /// <summary>An AutoFilter over a range (a sheet's or a table's), with one filter per column.</summary>
    public class AutoFilter
    {
        private readonly ListObject table;
        private readonly Range range;

        internal AutoFilter(ListObject table)
        {
            this.table = table;
        }

        internal AutoFilter(Range range)
        {
            this.range = range;
        }

        public Range Range => table != null ? table.Range : range;
        public bool FilterMode => Filters.Items.Any(f => f.On);
        internal readonly Dictionary<int, Filter> ByColumn = new Dictionary<int, Filter>();

        public Filters Filters
        {
            get
            {
                Filters list = new Filters();
                Area a = Range.First;
                for (int i = 1; i <= a.Col2 - a.Col1 + 1; i++)
                {
                    if (!ByColumn.TryGetValue(i, out Filter f))
                    {
                        f = new Filter();
                        ByColumn[i] = f;
                    }
                    list.Items.Add(f);
                }
                return list;
            }
        }

        internal void Apply(int field, object criteria1, XlAutoFilterOperator op, object criteria2)
        {
            Filter f = Filters.Find(field);
            f.On = !ExcelList<Filter>.IsMissing(criteria1);
            f.Criteria1Value = criteria1;
            f.Criteria2Value = criteria2;
            f.Operator = op;
        }

    }

    public class Filters : ExcelList<Filter>
    {
        [System.Runtime.CompilerServices.IndexerName("_Default")]
        public Filter this[int Index] => Find(Index);
        public Filter Item(int Index) => Find(Index);
    }

    public class Filter
    {
        internal object Criteria1Value;
        internal object Criteria2Value;

        public bool On { get; internal set; }
        public XlAutoFilterOperator Operator { get; internal set; } = XlAutoFilterOperator.xlAnd;

        public dynamic Criteria1 => On ? Criteria1Value : throw new System.Runtime.InteropServices.COMException("The filter is off.");
        public dynamic Criteria2 => On && !ExcelList<Filter>.IsMissing(Criteria2Value) ? Criteria2Value : throw new System.Runtime.InteropServices.COMException("There is no second criterion.");
    }

    public class Sort
    {
        public SortFields SortFields { get; } = new SortFields();
    }

    public class SortFields : ExcelList<SortField>
    {
        [System.Runtime.CompilerServices.IndexerName("_Default")]
        public SortField this[int Index] => Find(Index);

        public SortField Add(Range Key, object SortOn = null, object Order = null, object CustomOrder = null, object DataOption = null)
        {
            SortField field = new SortField
            {
                Key = Key,
                Order = IsMissing(Order) ? XlSortOrder.xlAscending : (XlSortOrder)Convert.ToInt32(Order)
            };
            Items.Add(field);
            return field;
        }

        public void Clear()
        {
            Items.Clear();
        }
    }

    public class SortField
    {
        public Range Key { get; internal set; }
        public XlSortOrder Order { get; set; } = XlSortOrder.xlAscending;
    }

    public class Scenarios : ExcelList<Scenario>
    {
        internal Worksheet Sheet;

        internal Scenarios()
            : base(s => s.Name)
        {
        }

        public Scenario Item(object Index) => Find(Index);

        /// <summary>Adds a scenario: the changing cells and the values they take in it.</summary>
        public Scenario Add(string Name, object ChangingCells, object Values = null, object Comment = null, object Locked = null, object Hidden = null)
        {
            Range cells = ChangingCells as Range ?? Sheet.get_Range(ChangingCells);
            object[] values = IsMissing(Values) ? cells.Cells.Cast<Range>().Select(c => (object)c.Value).ToArray()
                : Values is Array a ? a.Cast<object>().ToArray() : new[] { Values };
            Scenario scenario = new Scenario
            {
                Name = Name,
                ChangingCells = cells,
                ValueList = values,
                Comment = IsMissing(Comment) ? "" : Convert.ToString(Comment),
                Hidden = !IsMissing(Hidden) && Convert.ToBoolean(Hidden)
            };
            Items.Add(scenario);
            return scenario;
        }
    }

    public class Scenario
    {
        internal object[] ValueList = new object[0];

        public string Name { get; set; } = "";
        public Range ChangingCells { get; internal set; }
        public string Comment { get; set; } = "";
        public bool Hidden { get; set; }
        public bool Locked { get; set; } = true;

        public dynamic get_Values(object Index = null)
        {
            if (ExcelList<Scenario>.IsMissing(Index))
            {
                object[,] values = (object[,])Array.CreateInstance(typeof(object), new[] { ValueList.Length, 1 }, new[] { 1, 1 });
                for (int i = 0; i < ValueList.Length; i++)
                {
                    values[i + 1, 1] = ValueList[i];
                }
                return values;
            }
            return ValueList[Convert.ToInt32(Index) - 1];
        }

        public dynamic Values => get_Values();

    }

    /// <summary>The sparkline groups whose sparklines lie in a range.</summary>
    public class SparklineGroups : IEnumerable
    {
        private readonly Range range;

        internal SparklineGroups(Range range)
        {
            this.range = range;
        }

        private List<SparklineGroup> Items => range.Sheet.SparklineGroupList.Where(g => g.Location.AreaList.Any(a => range.AreaList.Any(b => Range.Overlaps(a, b)))).ToList();

        public int Count => Items.Count;
        [System.Runtime.CompilerServices.IndexerName("_Default")]
        public SparklineGroup this[object Index] => Items[Convert.ToInt32(Index) - 1];
        public SparklineGroup Item(object Index) => this[Index];

        public SparklineGroup Add(XlSparkType Type, string SourceData)
        {
            SparklineGroup group = new SparklineGroup { Type = Type, SourceData = SourceData, Location = range };
            range.Sheet.SparklineGroupList.Add(group);
            return group;
        }

        public IEnumerator GetEnumerator() => Items.GetEnumerator();
    }

    public enum XlSparkType { xlSparkLine = 1, xlSparkColumn = 2, xlSparkColumnStacked100 = 3 }

    public class SparklineGroup
    {
        public XlSparkType Type { get; set; }
        public string SourceData { get; set; } = "";
        public Range Location { get; set; }

        /// <summary>One sparkline per cell of the location.</summary>
        public int Count => (int)Location.CountLarge;
    }
}
