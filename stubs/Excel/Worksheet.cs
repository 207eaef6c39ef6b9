// Stands in for the Excel object model's Worksheet (Microsoft.Office.Interop.Excel): a sheet holding its
// cells, sizes, merges, shapes, charts, pivot tables, tables, scenarios, links, page setup and view.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.Office.Interop.Excel
{
    /// <summary>What a workbook's Sheets collection holds: worksheets and chart sheets.</summary>
    internal interface ISheet
    {
        string Name { get; set; }
        Workbook Workbook { get; set; }
    }

    public class _Worksheet : ISheet
    {
        /// <summary>
        /// Pastes what the clipboard holds onto the sheet. The stand-ins' clipboard holds only
        /// PowerPoint shapes, which a sheet cannot take, so this fails as Excel does when it cannot paste.
        /// </summary>
        public void Paste(object Destination = null, object Link = null)
        {
            throw new System.Runtime.InteropServices.COMException("The clipboard holds nothing this sheet can paste.");
        }

        internal readonly Dictionary<(int, int), Cell> CellMap = new Dictionary<(int, int), Cell>();
        internal readonly Dictionary<int, double> ColumnWidths = new Dictionary<int, double>();
        internal readonly Dictionary<int, double> RowHeights = new Dictionary<int, double>();
        internal readonly HashSet<int> HiddenRows = new HashSet<int>();
        internal readonly HashSet<int> HiddenColumns = new HashSet<int>();
        internal readonly Dictionary<int, int> RowLevels = new Dictionary<int, int>();
        internal readonly Dictionary<int, int> ColumnLevels = new Dictionary<int, int>();
        internal readonly List<Area> Merged = new List<Area>();
        internal readonly List<ConditionBase> Conditions = new List<ConditionBase>();
        internal readonly List<SparklineGroup> SparklineGroupList = new List<SparklineGroup>();
        internal readonly Bag View = new Bag();
        internal Range SelectionRange;
        internal Range ActiveCellRange;

        internal _Worksheet()
        {
            Shapes = new Shapes(Self);
            HyperlinkList = new Hyperlinks(Self, null);
            PageSetup = new PageSetup();
            Tab = new Tab();
            ScenarioList.Sheet = Self;
        }

        private Worksheet Self => (Worksheet)this;

        public Workbook Workbook { get; set; }
        public Application Application => Workbook?.Application;
        public string Name { get; set; } = "";
        public int Index => Workbook == null ? 1 : Workbook.SheetList.IndexOf(this) + 1;
        public XlSheetVisibility Visible { get; set; } = XlSheetVisibility.xlSheetVisible;
        public Tab Tab { get; }
        public PageSetup PageSetup { get; }
        public Shapes Shapes { get; }
        internal readonly Hyperlinks HyperlinkList;
        public Hyperlinks Hyperlinks => HyperlinkList;
        public ListObjects ListObjects { get; } = new ListObjects();
        internal readonly Microsoft.Office.Interop.Excel.PivotTables PivotTableList = new Microsoft.Office.Interop.Excel.PivotTables();
        internal readonly Microsoft.Office.Interop.Excel.Scenarios ScenarioList = new Microsoft.Office.Interop.Excel.Scenarios();
        public Protection Protection { get; } = new Protection();
        public HPageBreaks HPageBreaks { get; } = new HPageBreaks();
        public bool ProtectContents { get; set; }
        public AutoFilter AutoFilter { get; set; }
        public bool FilterMode => AutoFilter != null && AutoFilter.Filters.Items.Any(f => f.On);
        internal double StandardWidth = 8.43;
        internal double StandardHeight = 15;
        public XlConsolidationFunction ConsolidationFunction { get; set; } = XlConsolidationFunction.xlSum;
        public dynamic ConsolidationSources { get; set; }
        public dynamic ConsolidationOptions { get; set; }

        internal Cell CellAt(int row, int col, bool create)
        {
            if (!CellMap.TryGetValue((row, col), out Cell cell) && create)
            {
                cell = new Cell();
                CellMap[(row, col)] = cell;
            }
            return cell;
        }

        internal double ColumnWidthOf(int col)
        {
            return HiddenColumns.Contains(col) ? 0 : ColumnWidths.TryGetValue(col, out double w) ? w : StandardWidth;
        }

        internal double RowHeightOf(int row)
        {
            return HiddenRows.Contains(row) ? 0 : RowHeights.TryGetValue(row, out double h) ? h : StandardHeight;
        }

        /// <summary>A column's width in points, from its width in characters of a 7-pixel digit.</summary>
        internal double ColumnPoints(int col)
        {
            double w = ColumnWidthOf(col);
            return w <= 0 ? 0 : Math.Truncate((256 * w + Math.Truncate(128.0 / 7)) / 256 * 7) * 0.75;
        }

        public Range Cells => new Range(Self, 1, 1, Addresses.MaxRows, Addresses.MaxColumns);
        public Range Rows => new Range(Self, 1, 1, Addresses.MaxRows, Addresses.MaxColumns, RangeKind.Rows);
        public Range Columns => new Range(Self, 1, 1, Addresses.MaxRows, Addresses.MaxColumns, RangeKind.Columns);
        public RangeAccessor Range => new RangeAccessor(this);

        public Microsoft.Office.Interop.Excel.Range get_Range(object Cell1, object Cell2 = null)
        {
            Microsoft.Office.Interop.Excel.Range first = Resolve(Cell1);
            if (ExcelList<Cell>.IsMissing(Cell2))
            {
                return first;
            }
            Microsoft.Office.Interop.Excel.Range second = Resolve(Cell2);
            Area a = first.First, b = second.First;
            return new Microsoft.Office.Interop.Excel.Range(Self, Math.Min(a.Row1, b.Row1), Math.Min(a.Col1, b.Col1), Math.Max(a.Row2, b.Row2), Math.Max(a.Col2, b.Col2));
        }

        private Microsoft.Office.Interop.Excel.Range Resolve(object cell)
        {
            if (cell is Microsoft.Office.Interop.Excel.Range range)
            {
                return range;
            }
            string text = Convert.ToString(cell);
            List<Area> areas = Addresses.Parse(text, out string sheetName);
            if (areas != null)
            {
                _Worksheet sheet = sheetName == null || Workbook == null ? this : (_Worksheet)Workbook.Worksheets[sheetName];
                return new Microsoft.Office.Interop.Excel.Range((Worksheet)sheet, areas);
            }
            DefinedName name = Workbook?.NameList.Items.OfType<DefinedName>().FirstOrDefault(n => string.Equals(n.Name, text, StringComparison.OrdinalIgnoreCase));
            if (name != null)
            {
                return name.RefersToRange;
            }
            throw new System.Runtime.InteropServices.COMException("Bad range: " + text);
        }

        public Microsoft.Office.Interop.Excel.Range UsedRange
        {
            get
            {
                if (CellMap.Count == 0)
                {
                    return new Microsoft.Office.Interop.Excel.Range(Self, 1, 1, 1, 1);
                }
                return new Microsoft.Office.Interop.Excel.Range(Self, CellMap.Keys.Min(k => k.Item1), CellMap.Keys.Min(k => k.Item2),
                    CellMap.Keys.Max(k => k.Item1), CellMap.Keys.Max(k => k.Item2));
            }
        }

        public dynamic ChartObjects(object Index = null)
        {
            Microsoft.Office.Interop.Excel.ChartObjects list = new Microsoft.Office.Interop.Excel.ChartObjects(Self);
            list.Items.AddRange(Shapes.Items.Where(s => s.ChartObject != null).Select(s => s.ChartObject));
            return ExcelList<Cell>.IsMissing(Index) ? list : (object)list.Find(Index);
        }

        public dynamic PivotTables(object Index = null)
        {
            return ExcelList<Cell>.IsMissing(Index) ? PivotTableList : (object)PivotTableList.Find(Index);
        }

        public dynamic Scenarios(object Index = null)
        {
            return ExcelList<Cell>.IsMissing(Index) ? ScenarioList : (object)ScenarioList.Find(Index);
        }

        /// <summary>The notes of the sheet's cells, row by row.</summary>
        public Comments Comments
        {
            get
            {
                Comments list = new Comments();
                list.Items.AddRange(CellMap.OrderBy(kv => kv.Key.Item1).ThenBy(kv => kv.Key.Item2).Where(kv => kv.Value.Comment != null).Select(kv => kv.Value.Comment));
                return list;
            }
        }

        public void Activate()
        {
            if (Workbook != null)
            {
                Workbook.ActiveSheetObject = this;
                Workbook.Application?.ActivateWorkbook(Workbook);
            }
        }

        public void Select(object Replace = null)
        {
            if (Workbook != null && Replace is bool replace && !replace)
            {
                if (Workbook.SelectedSheetList.Count == 0 && Workbook.ActiveSheetObject != null)
                {
                    Workbook.SelectedSheetList.Add(Workbook.ActiveSheetObject);
                }
                Workbook.SelectedSheetList.Add(this);
            }
            else
            {
                Workbook?.SelectedSheetList.Clear();
            }
            Activate();
        }

        public void Delete()
        {
            Workbook?.SheetList.Remove(this);
            if (Workbook != null && Workbook.ActiveSheetObject == this)
            {
                Workbook.ActiveSheetObject = Workbook.SheetList.FirstOrDefault();
            }
        }

        public void Unprotect(object Password = null)
        {
            ProtectContents = false;
        }
    }

    public class Worksheet : _Worksheet
    {
        public Worksheet()
        {
        }
    }

    /// <summary>What a worksheet's Range property gives: Range["A1"] or Range["A1", "B2"].</summary>
    public class RangeAccessor
    {
        private readonly _Worksheet sheet;

        internal RangeAccessor(_Worksheet sheet)
        {
            this.sheet = sheet;
        }

        [System.Runtime.CompilerServices.IndexerName("_Default")]
        public Range this[object Cell1, object Cell2 = null] => sheet.get_Range(Cell1, Cell2);
    }

    public class Tab
    {
        public dynamic Color { get; set; } = false;
        public dynamic ColorIndex { get; set; } = (int)XlColorIndex.xlColorIndexNone;
    }

    public partial class PageSetup
    {
        public XlPageOrientation Orientation { get; set; } = XlPageOrientation.xlPortrait;
        public XlPaperSize PaperSize { get; set; } = XlPaperSize.xlPaperLetter;
        public string PrintArea { get; set; } = "";
        public string PrintTitleRows { get; set; } = "";
        public dynamic Zoom { get; set; } = 100;
        public dynamic FitToPagesWide { get; set; } = 1;
        public dynamic FitToPagesTall { get; set; } = 1;
        public double LeftMargin { get; set; } = 51.0236220472441;
        public double RightMargin { get; set; } = 51.0236220472441;
        public double TopMargin { get; set; } = 53.8582677165354;
        public double BottomMargin { get; set; } = 53.8582677165354;
        public double HeaderMargin { get; set; } = 22.6771653543307;
        public double FooterMargin { get; set; } = 22.6771653543307;
        public string CenterHeader { get; set; } = "";
        public string LeftFooter { get; set; } = "";
        public string RightFooter { get; set; } = "";
        public Graphic LeftHeaderPicture { get; } = new Graphic();
        public bool PrintGridlines { get; set; }
        public bool PrintHeadings { get; set; }
    }

    public class Graphic
    {
        public Microsoft.Office.Core.MsoPictureColorType ColorType { get; set; } = Microsoft.Office.Core.MsoPictureColorType.msoPictureAutomatic;
        public double Height { get; set; }
        public double Width { get; set; }
    }

    public class Comments : ExcelList<Comment>
    {
        [System.Runtime.CompilerServices.IndexerName("_Default")]
        public Comment this[int Index] => Find(Index);
        public Comment Item(int Index) => Find(Index);
    }

    public class Protection
    {
        public AllowEditRanges AllowEditRanges { get; } = new AllowEditRanges();
    }

    public class AllowEditRanges : ExcelList<AllowEditRange>
    {
        internal AllowEditRanges()
            : base(r => r.Title)
        {
        }

        [System.Runtime.CompilerServices.IndexerName("_Default")]
        public AllowEditRange this[object Index] => Find(Index);

        public AllowEditRange Add(string Title, Range Range, object Password = null)
        {
            AllowEditRange allowed = new AllowEditRange { Title = Title, Range = Range };
            Items.Add(allowed);
            return allowed;
        }
    }

    public class AllowEditRange
    {
        public string Title { get; set; } = "";
        public Range Range { get; set; }
    }

    public class HPageBreaks : ExcelList<HPageBreak>
    {
        [System.Runtime.CompilerServices.IndexerName("_Default")]
        public HPageBreak this[object Index] => Find(Index);

        /// <summary>A break above the row of Before, kept in row order.</summary>
        public HPageBreak Add(object Before)
        {
            HPageBreak pageBreak = new HPageBreak { Location = (Range)Before };
            Items.Add(pageBreak);
            Items.Sort((x, y) => x.Location.Row.CompareTo(y.Location.Row));
            return pageBreak;
        }
    }

    public class HPageBreak
    {
        public Range Location { get; set; }
    }

    public class Hyperlinks : ExcelList<Hyperlink>
    {
        private readonly Worksheet sheet;
        private readonly Range range;

        internal Hyperlinks(Worksheet sheet, Range range)
        {
            this.sheet = sheet;
            this.range = range;
        }

        [System.Runtime.CompilerServices.IndexerName("_Default")]
        public Hyperlink this[object Index] => Find(Index);

        public dynamic Add(object Anchor, string Address, object SubAddress = null, object ScreenTip = null, object TextToDisplay = null)
        {
            Range at = Anchor as Range ?? range;
            Hyperlink link = new Hyperlink
            {
                Range = at,
                Address = Address ?? "",
                SubAddress = ExcelList<Hyperlink>.IsMissing(SubAddress) ? "" : Convert.ToString(SubAddress)
            };
            sheet.HyperlinkList.Items.Add(link);
            if (this != sheet.HyperlinkList)
            {
                Items.Add(link);
            }
            return link;
        }
    }

    public class Hyperlink
    {
        public Range Range { get; set; }
        public string Address { get; set; } = "";
        public string SubAddress { get; set; } = "";
    }
}
