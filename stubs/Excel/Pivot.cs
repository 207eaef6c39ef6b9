// Stands in for the Excel object model's pivot tables (Microsoft.Office.Interop.Excel): a pivot cache over
// a source range, and pivot tables whose fields come from the header row of that source. Fields are laid
// out by their Orientation and Position; data fields are added with AddDataField. The stand-in does not
// draw the table on the sheet: a field's DataRange and LabelRange are the cells a test assigns.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.Office.Interop.Excel
{
    public enum XlPivotFieldOrientation { xlHidden = 0, xlRowField = 1, xlColumnField = 2, xlPageField = 3, xlDataField = 4 }
    public enum XlPivotTableSourceType { xlDatabase = 1, xlExternal = 2, xlConsolidation = 3, xlScenario = 4 }

    public class PivotCaches : ExcelList<PivotCache>
    {
        private readonly Workbook book;

        internal PivotCaches(Workbook book)
        {
            this.book = book;
        }

        public PivotCache Create(XlPivotTableSourceType SourceType, object SourceData = null, object Version = null)
        {
            PivotCache cache = new PivotCache(book, SourceType, SourceData);
            Items.Add(cache);
            return cache;
        }
    }

    public class PivotCache
    {
        private readonly Workbook book;

        internal PivotCache(Workbook book, XlPivotTableSourceType type, object source)
        {
            this.book = book;
            SourceData = source is Range r ? r.Sheet.Name + "!" + r.get_Address(ReferenceStyle: XlReferenceStyle.xlR1C1) : Convert.ToString(source);
        }

        public dynamic SourceData { get; set; }

        /// <summary>The header cells of the source range, which name the fields.</summary>
        internal List<string> FieldNames()
        {
            string text = Convert.ToString(SourceData);
            List<Area> areas = Addresses.Parse(text, out string sheetName);
            if (areas == null || sheetName == null)
            {
                ListObject table = book.SheetList.OfType<Worksheet>().SelectMany(s => s.ListObjects.Items).FirstOrDefault(t => t.Name == text);
                if (table == null)
                {
                    return new List<string>();
                }
                areas = table.Range.AreaList;
                sheetName = table.Range.Sheet.Name;
            }
            Worksheet sheet = (Worksheet)book.Worksheets[sheetName];
            Area a = areas[0];
            return Enumerable.Range(a.Col1, a.Col2 - a.Col1 + 1).Select(c => Convert.ToString(sheet.CellAt(a.Row1, c, false)?.Value)).ToList();
        }

        public PivotTable CreatePivotTable(object TableDestination, object TableName = null, object ReadData = null, object DefaultVersion = null)
        {
            Range destination = TableDestination as Range ?? (Range)((Worksheet)book.ActiveSheet).get_Range(TableDestination);
            Worksheet sheet = destination.Sheet;
            PivotTable table = new PivotTable(sheet, this, destination)
            {
                Name = ExcelList<Cell>.IsMissing(TableName) ? "PivotTable" + (sheet.PivotTableList.Count + 1) : Convert.ToString(TableName)
            };
            sheet.PivotTableList.Items.Add(table);
            return table;
        }
    }

    public class PivotTables : ExcelList<PivotTable>
    {
        internal PivotTables()
            : base(p => p.Name)
        {
        }

        public PivotTable Item(object Index) => Find(Index);
        [System.Runtime.CompilerServices.IndexerName("_Default")]
        public PivotTable this[object Index] => Find(Index);

        public PivotTable Add(PivotCache PivotCache, object TableDestination, object TableName = null, object ReadData = null, object DefaultVersion = null)
        {
            return PivotCache.CreatePivotTable(TableDestination, TableName, ReadData, DefaultVersion);
        }
    }

    public partial class PivotTable
    {
        private readonly Worksheet sheet;
        private readonly PivotCache cache;
        private readonly List<PivotField> fields;
        private readonly List<PivotField> dataFields = new List<PivotField>();

        internal PivotTable(Worksheet sheet, PivotCache cache, Range destination)
        {
            this.sheet = sheet;
            this.cache = cache;
            CalculatedFieldList.Table = this;
            fields = cache.FieldNames().Select(n => new PivotField(this, n)).ToList();
        }

        public string Name { get; set; } = "";
        public dynamic SourceData { get => cache.SourceData; set => cache.SourceData = value; }
        public Range PageRange { get; set; }
        public bool VisualTotals { get; set; } = true;
        public bool HasAutoFormat { get; set; } = true;
        public bool ColumnGrand { get; set; } = true;
        public bool RowGrand { get; set; } = true;
        public XlLayoutRowType LayoutRowDefault { get; set; } = XlLayoutRowType.xlCompactRow;
        internal readonly CalculatedFields CalculatedFieldList = new CalculatedFields();
        public PivotFormulas PivotFormulas { get; } = new PivotFormulas();
        public PivotFilters ActiveFilters { get; } = new PivotFilters();
        public CubeFields CubeFields { get; } = new CubeFields();

        public CalculatedFields CalculatedFields() => CalculatedFieldList;

        private dynamic Pick(Func<PivotField, bool> test, object index, IEnumerable<PivotField> from = null)
        {
            PivotFields list = new PivotFields();
            list.Items.AddRange((from ?? fields.Concat(CalculatedFieldList.Items)).Where(test).OrderBy(f => f.Position));
            return ExcelList<PivotField>.IsMissing(index) ? list : (object)list.Find(index);
        }

        public dynamic PivotFields(object Index = null) => Pick(f => true, Index, fields.Concat(CalculatedFieldList.Items).Concat(dataFields));
        public dynamic get_RowFields(object Index = null) => Pick(f => f.Orientation == XlPivotFieldOrientation.xlRowField, Index);
        public dynamic get_ColumnFields(object Index = null) => Pick(f => f.Orientation == XlPivotFieldOrientation.xlColumnField, Index);
        public dynamic get_DataFields(object Index = null) => Pick(f => true, Index, dataFields);
        public dynamic get_VisibleFields(object Index = null) => Pick(f => f.Orientation != XlPivotFieldOrientation.xlHidden, Index, fields.Concat(CalculatedFieldList.Items).Concat(dataFields));
        public dynamic RowFields => get_RowFields();
        public dynamic ColumnFields => get_ColumnFields();
        public dynamic DataFields => get_DataFields();
        public dynamic VisibleFields => get_VisibleFields();

        internal void Place(PivotField field, XlPivotFieldOrientation orientation)
        {
            field.OrientationValue = orientation;
            field.PositionValue = fields.Concat(CalculatedFieldList.Items).Count(f => f != field && f.Orientation == orientation) + 1;
        }

        /// <summary>Adds a data field summarising a source field.</summary>
        public PivotField AddDataField(object Field, object Caption = null)
        {
            PivotField source = (PivotField)Field;
            PivotField data = new PivotField(this, ExcelList<PivotField>.IsMissing(Caption) ? source.SourceName : Convert.ToString(Caption))
            {
                SourceName = source.SourceName,
                OrientationValue = XlPivotFieldOrientation.xlDataField,
                PositionValue = dataFields.Count + 1
            };
            dataFields.Add(data);
            source.OrientationValue = XlPivotFieldOrientation.xlDataField;
            return data;
        }

        internal void RemoveData(PivotField field)
        {
            dataFields.Remove(field);
        }
    }

    public class PivotFields : ExcelList<PivotField>
    {
        internal PivotFields()
            : base(f => f.Name)
        {
        }

        public dynamic Item(object Index) => Find(Index);
        [System.Runtime.CompilerServices.IndexerName("_Default")]
        public dynamic this[object Index] => Find(Index);
    }

    public partial class PivotField
    {
        private readonly PivotTable table;
        internal XlPivotFieldOrientation OrientationValue = XlPivotFieldOrientation.xlHidden;
        internal int PositionValue;

        internal PivotField(PivotTable table, string name)
        {
            this.table = table;
            Name = name;
            SourceName = name;
        }

        public string Name { get; set; }
        public dynamic Value { get => Name; set => Name = value; }
        internal string SourceName;
        public dynamic NumberFormat { get; set; } = "General";
        public string Formula { get; set; } = "";
        public string StandardFormula { get => Formula; set => Formula = value; }
        public Range DataRange { get; set; }
        public Range LabelRange { get; set; }

        public XlPivotFieldOrientation Orientation
        {
            get => OrientationValue;
            set
            {
                if (OrientationValue == XlPivotFieldOrientation.xlDataField && value == XlPivotFieldOrientation.xlHidden)
                {
                    table.RemoveData(this);
                }
                table.Place(this, value);
            }
        }

        public dynamic Position
        {
            get => PositionValue;
            set => PositionValue = Convert.ToInt32(value);
        }
    }

    public class CalculatedFields : ExcelList<PivotField>
    {
        internal PivotTable Table;

        internal CalculatedFields()
            : base(f => f.Name)
        {
        }

        [System.Runtime.CompilerServices.IndexerName("_Default")]
        public PivotField this[object Index] => Find(Index);
        public PivotField Item(object Index) => Find(Index);

        public PivotField Add(string Name, string Formula, object UseStandardFormula = null)
        {
            PivotField field = new PivotField(Table, Name) { Formula = Formula };
            Items.Add(field);
            return field;
        }
    }

    public class PivotFormulas : ExcelList<PivotFormula>
    {
        [System.Runtime.CompilerServices.IndexerName("_Default")]
        public PivotFormula this[object Index] => Find(Index);
        public PivotFormula Item(object Index) => Find(Index);

        public PivotFormula Add(string Formula, object UseStandardFormula = null)
        {
            PivotFormula formula = new PivotFormula { Formula = Formula };
            Items.Add(formula);
            return formula;
        }
    }

    public class PivotFormula
    {
        public string Formula { get; set; } = "";
        public string StandardFormula { get => Formula; set => Formula = value; }
        public dynamic Value => Formula;
    }

    public class PivotFilters : ExcelList<PivotFilter>
    {
        [System.Runtime.CompilerServices.IndexerName("_Default")]
        public PivotFilter this[object Index] => Find(Index);
    }

    public class PivotFilter
    {
    }

    public class CubeFields : ExcelList<CubeField>
    {
        internal CubeFields()
            : base(f => f.Name)
        {
        }

        [System.Runtime.CompilerServices.IndexerName("_Default")]
        public CubeField this[object Index] => Find(Index);
    }

    public class CubeField
    {
        public string Name { get; set; } = "";
        public XlCubeFieldSubType CubeFieldSubType { get; set; } = XlCubeFieldSubType.xlCubeHierarchy;
        public XlPivotFieldOrientation Orientation { get; set; }
    }
}
