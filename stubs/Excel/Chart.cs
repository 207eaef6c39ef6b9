// Stands in for the Excel object model's charts (Microsoft.Office.Interop.Excel): a chart (embedded or a
// chart sheet) with its series, points, trend lines, axes, title, legend, chart and plot areas and chart
// groups. A series reads its values from the cells its references name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.Office.Interop.Excel
{
    public class _Chart : ISheet
    {
        internal ChartObject Holder;
        internal readonly SeriesCollection SeriesList;
        private readonly Dictionary<(int, int), Axis> axes = new Dictionary<(int, int), Axis>();
        private readonly Dictionary<int, ChartGroup> groups = new Dictionary<int, ChartGroup>();
        private XlChartType chartType = XlChartType.xlColumnClustered;

        internal _Chart()
        {
            SeriesList = new SeriesCollection(Self);
            axes[((int)XlAxisType.xlCategory, (int)XlAxisGroup.xlPrimary)] = new Axis(Self, XlAxisType.xlCategory, XlAxisGroup.xlPrimary);
            axes[((int)XlAxisType.xlValue, (int)XlAxisGroup.xlPrimary)] = new Axis(Self, XlAxisType.xlValue, XlAxisGroup.xlPrimary);
        }

        private Chart Self => (Chart)this;

        public Workbook Workbook { get; set; }
        public string Name { get; set; } = "Chart1";
        public int Index => Workbook == null ? 1 : Workbook.SheetList.IndexOf(this) + 1;
        public XlSheetVisibility Visible { get; set; } = XlSheetVisibility.xlSheetVisible;
        public Application Application => Workbook?.Application ?? Holder?.Shape.TopLeftCell.Application;

        public XlChartType ChartType
        {
            get => chartType;
            set
            {
                chartType = value;
                foreach (Series s in SeriesList.Items)
                {
                    s.ChartType = value;
                }
            }
        }

        public dynamic ChartStyle { get; set; } = 201;
        public int GapDepth { get; set; } = 150;
        public bool HasTitle { get; set; }
        public ChartTitle ChartTitle { get; } = new ChartTitle();
        public bool HasLegend { get; set; } = true;
        public Legend Legend => new Legend(Self);
        internal readonly Bag LegendBag = new Bag();
        internal readonly Font LegendFont = new Font();
        internal readonly Interior LegendInterior = new Interior();
        internal readonly ChartFormat LegendFormat = new ChartFormat();
        internal readonly HashSet<int> DeletedLegendEntries = new HashSet<int>();
        public ChartArea ChartArea { get; } = new ChartArea { Width = 360, Height = 216 };
        public PlotArea PlotArea { get; } = new PlotArea { Left = 7, Top = 7, Width = 346, Height = 202 };
        public PivotLayout PivotLayout { get; } = new PivotLayout();

        public dynamic SeriesCollection(object Index = null)
        {
            return ExcelList<Series>.IsMissing(Index) ? SeriesList : (object)SeriesList.Find(Index);
        }

        public dynamic Axes(object Type = null, XlAxisGroup AxisGroup = XlAxisGroup.xlPrimary)
        {
            if (ExcelList<Series>.IsMissing(Type))
            {
                Axes list = new Axes();
                list.Items.AddRange(axes.Values);
                return list;
            }
            if (!axes.TryGetValue((Convert.ToInt32(Type), (int)AxisGroup), out Axis axis))
            {
                throw new System.Runtime.InteropServices.COMException("The chart has no such axis.");
            }
            return axis;
        }

        public dynamic get_HasAxis(object Index1 = null, object Index2 = null)
        {
            int group = ExcelList<Series>.IsMissing(Index2) ? (int)XlAxisGroup.xlPrimary : Convert.ToInt32(Index2);
            return axes.ContainsKey((Convert.ToInt32(Index1), group));
        }

        public void set_HasAxis(object Index1, object Index2, object value)
        {
            int group = ExcelList<Series>.IsMissing(Index2) ? (int)XlAxisGroup.xlPrimary : Convert.ToInt32(Index2);
            (int, int) key = (Convert.ToInt32(Index1), group);
            if (Convert.ToBoolean(value))
            {
                if (!axes.ContainsKey(key))
                {
                    axes[key] = new Axis(Self, (XlAxisType)key.Item1, (XlAxisGroup)key.Item2);
                }
            }
            else
            {
                axes.Remove(key);
            }
        }

        /// <summary>The chart's groups: one for each chart type its series use, in the order first used.</summary>
        public dynamic ChartGroups(object Index = null)
        {
            ChartGroups list = new ChartGroups();
            foreach (int type in SeriesList.Items.Select(s => (int)s.ChartType).DefaultIfEmpty((int)chartType).Distinct())
            {
                if (!groups.TryGetValue(type, out ChartGroup group))
                {
                    group = new ChartGroup();
                    groups[type] = group;
                }
                group.Series = SeriesList.Items.Where(s => (int)s.ChartType == type).ToList();
                list.Items.Add(group);
            }
            return ExcelList<Series>.IsMissing(Index) ? list : (object)list.Find(Index);
        }

        public void Activate()
        {
            if (Holder != null)
            {
                Holder.Activate();
            }
            else if (Workbook != null)
            {
                Workbook.ActiveSheetObject = this;
                Workbook.Application?.ActivateWorkbook(Workbook);
            }
        }

        public void Select(object Replace = null) => Activate();

        public void Delete()
        {
            if (Holder != null)
            {
                Holder.Delete();
            }
            else
            {
                Workbook?.SheetList.Remove(this);
            }
        }
    }

    public class Chart : _Chart
    {
        public Chart()
        {
        }
    }

    public class SeriesCollection : ExcelList<Series>
    {
        private readonly Chart chart;

        internal SeriesCollection(Chart chart)
            : base(s => s.Name)
        {
            this.chart = chart;
        }

        public Series Item(object Index) => Find(Index);
        [System.Runtime.CompilerServices.IndexerName("_Default")]
        public Series this[object Index] => Find(Index);

        public Series NewSeries()
        {
            Series series = new Series(chart) { ChartType = chart.ChartType, PlotOrder = Items.Count + 1 };
            Items.Add(series);
            return series;
        }
    }

    public class Series
    {
        /// <summary>The shape of the bars or columns of a 3-D chart series.</summary>
        public XlBarShape BarShape { get; set; } = XlBarShape.xlBox;
        private readonly Chart chart;
        private object name = "";
        private object values = new object[0];
        private object xValues = new object[0];
        private readonly Dictionary<int, Point> points = new Dictionary<int, Point>();

        internal Series(Chart chart)
        {
            this.chart = chart;
        }

        public XlChartType ChartType { get; set; }
        public XlAxisGroup AxisGroup { get; set; } = XlAxisGroup.xlPrimary;
        internal int PlotOrder;
        public dynamic Explosion { get; set; } = 0;
        public bool HasDataLabels { get; set; }
        public Interior Interior { get; } = new Interior();
        public Border Border { get; } = new Border();
        public ChartFormat Format { get; } = new ChartFormat();
        public FillFormat Fill => Format.Fill;
        internal readonly Trendlines TrendlineList = new Trendlines();

        /// <summary>The series name: text, or the cell it is read from.</summary>
        public dynamic Name
        {
            get => name is Range r ? Convert.ToString(r.Value) : Convert.ToString(name);
            set => name = value is string s && s.StartsWith("=") ? Reference(s) : value;
        }

        public dynamic Values
        {
            get => Read(values);
            set => values = value is string s && s.StartsWith("=") ? Reference(s) : value;
        }

        public dynamic XValues
        {
            get => Read(xValues);
            set => xValues = value is string s && s.StartsWith("=") ? Reference(s) : value;
        }

        /// <summary>=SERIES(name, categories, values, order), with sheet-qualified references.</summary>
        public dynamic Formula
        {
            get => "=SERIES(" + Text(name, true) + "," + Text(xValues, false) + "," + Text(values, false) + "," + PlotOrder + ")";
            set
            {
                string text = Convert.ToString(value).Trim();
                int open = text.IndexOf('('), close = text.LastIndexOf(')');
                List<string> parts = Addresses.SplitTopLevel(text.Substring(open + 1, close - open - 1), ',');
                name = parts.Count > 0 && parts[0] != "" ? Reference("=" + parts[0]) : "";
                xValues = parts.Count > 1 && parts[1] != "" ? Reference("=" + parts[1]) : new object[0];
                values = parts.Count > 2 && parts[2] != "" ? Reference("=" + parts[2]) : new object[0];
                if (parts.Count > 3 && int.TryParse(parts[3], out int order))
                {
                    PlotOrder = order;
                }
            }
        }

        public dynamic FormulaLocal
        {
            get => Formula;
            set => Formula = value;
        }

        private object Reference(string formula)
        {
            string body = formula.Substring(1).Trim();
            if (body.StartsWith("\""))
            {
                return body.Trim('"');
            }
            if (body.StartsWith("{"))
            {
                return body.Trim('{', '}').Split(',', ';').Select(v => Addresses.Normalize(v.Trim().Trim('"'))).ToArray();
            }
            List<Area> areas = Addresses.Parse(body, out string sheetName);
            Workbook book = chart.Workbook ?? chart.Holder?.Shape.Sheet.Workbook;
            if (areas == null || book == null)
            {
                return body;
            }
            Worksheet sheet = sheetName != null ? (Worksheet)book.Worksheets[sheetName] : chart.Holder.Shape.Sheet;
            return new Range(sheet, areas);
        }

        private static string Text(object source, bool isName)
        {
            switch (source)
            {
                case Range r:
                    string sheet = r.Sheet.Name;
                    return (sheet.Contains(" ") ? "'" + sheet + "'" : sheet) + "!" + r.Address;
                case string s:
                    return s == "" ? "" : "\"" + s + "\"";
                case Array a:
                    return a.Length == 0 ? "" : "{" + string.Join(",", a.Cast<object>().Select(v => v is string t ? "\"" + t + "\"" : Convert.ToString(v, System.Globalization.CultureInfo.InvariantCulture))) + "}";
                default:
                    return Convert.ToString(source);
            }
        }

        private static object Read(object source)
        {
            if (source is Range r)
            {
                return r.Cells.Cast<Range>().Select(c => (object)c.Value).ToArray();
            }
            return source;
        }

        internal int PointCount => ((object[])(Read(values) as object[] ?? new object[0])).Length;

        public dynamic Points(object Index = null)
        {
            Points list = new Points();
            for (int i = 1; i <= PointCount; i++)
            {
                if (!points.TryGetValue(i, out Point p))
                {
                    p = new Point();
                    points[i] = p;
                }
                list.Items.Add(p);
            }
            return ExcelList<Point>.IsMissing(Index) ? list : (object)list.Find(Index);
        }

        public dynamic Trendlines(object Index = null)
        {
            return ExcelList<Point>.IsMissing(Index) ? TrendlineList : (object)TrendlineList.Find(Index);
        }

        public void Delete()
        {
            chart.SeriesList.Items.Remove(this);
        }
    }

    public class Points : ExcelList<Point>
    {
        public Point Item(object Index) => Find(Index);
        [System.Runtime.CompilerServices.IndexerName("_Default")]
        public Point this[object Index] => Find(Index);
    }

    public class Point
    {
        public FillFormat Fill { get; } = new FillFormat();
        public XlChartPictureType PictureType { get; set; } = XlChartPictureType.xlStretch;
        public dynamic Explosion { get; set; } = 0;
        public bool HasDataLabel { get; set; }
        public DataLabel DataLabel { get; } = new DataLabel();
        public Interior Interior { get; } = new Interior();
        public Border Border { get; } = new Border();
        public ChartFormat Format { get; } = new ChartFormat();
    }

    public class DataLabel
    {
        public bool ShowPercentage { get; set; }
        public dynamic Position { get; set; }
        public dynamic NumberFormat { get; set; } = "General";
        public Font Font { get; } = new Font();
        public string Text { get; set; } = "";
    }

    public class Trendlines : ExcelList<Trendline>
    {
        public Trendline Item(object Index) => Find(Index);
        [System.Runtime.CompilerServices.IndexerName("_Default")]
        public Trendline this[object Index] => Find(Index);

        public Trendline Add(XlTrendlineType Type = XlTrendlineType.xlLinear, object Order = null, object Period = null, object Forward = null,
            object Backward = null, object Intercept = null, object DisplayEquation = null, object DisplayRSquared = null, object Name = null)
        {
            Trendline line = new Trendline
            {
                Type = Type,
                Order = IsMissing(Order) ? 2 : Convert.ToInt32(Order),
                Period = IsMissing(Period) ? 2 : Convert.ToInt32(Period),
                Forward2 = IsMissing(Forward) ? 0 : Convert.ToDouble(Forward),
                DisplayEquation = !IsMissing(DisplayEquation) && Convert.ToBoolean(DisplayEquation),
                DisplayRSquared = !IsMissing(DisplayRSquared) && Convert.ToBoolean(DisplayRSquared)
            };
            if (!IsMissing(Name))
            {
                line.Name = Convert.ToString(Name);
            }
            Items.Add(line);
            return line;
        }
    }

    public class Trendline
    {
        public XlTrendlineType Type { get; set; } = XlTrendlineType.xlLinear;
        public int Order { get; set; } = 2;
        public int Period { get; set; } = 2;
        public double Forward2 { get; set; }
        public bool DisplayEquation { get; set; }
        public bool DisplayRSquared { get; set; }
        public string Name { get; set; } = "";
        public Border Border { get; } = new Border();
        public ChartFormat Format { get; } = new ChartFormat();
    }

    public class Axes : ExcelList<Axis>
    {
        public Axis Item(XlAxisType Type, XlAxisGroup AxisGroup = XlAxisGroup.xlPrimary)
        {
            return Items.First(a => a.Type == Type && a.AxisGroup == AxisGroup);
        }
    }

    public class Axis
    {
        private readonly Chart chart;

        internal Axis(Chart chart, XlAxisType type, XlAxisGroup group)
        {
            this.chart = chart;
            Type = type;
            AxisGroup = group;
        }

        public XlAxisType Type { get; }
        public XlAxisGroup AxisGroup { get; }
        public bool HasTitle { get; set; }
        public AxisTitle AxisTitle { get; } = new AxisTitle();

        /// <summary>The category names: the categories of the axis group's first series.</summary>
        public dynamic CategoryNames
        {
            get
            {
                Series first = chart.SeriesList.Items.FirstOrDefault(s => s.AxisGroup == AxisGroup);
                return first == null ? new object[0] : (object)first.XValues;
            }
        }
        public double MinimumScale { get; set; }
        public double MaximumScale { get; set; } = 100;
        public double MajorUnit { get; set; } = 10;
        public double MinorUnit { get; set; } = 2;
        public XlTickMark MajorTickMark { get; set; } = XlTickMark.xlTickMarkOutside;
        public XlTickMark MinorTickMark { get; set; } = XlTickMark.xlTickMarkNone;
        public XlTickLabelPosition TickLabelPosition { get; set; } = XlTickLabelPosition.xlTickLabelPositionNextToAxis;
        public TickLabels TickLabels { get; } = new TickLabels();
        public dynamic ScaleType { get; set; } = -4132;
        public bool ReversePlotOrder { get; set; }
        public dynamic DisplayUnit { get; set; } = -4142;
        public Border Border { get; } = new Border();
        public ChartFormat Format { get; } = new ChartFormat();
    }

    public class TickLabels
    {
        public Font Font { get; } = new Font();
        public dynamic NumberFormat { get; set; } = "General";
        public dynamic Orientation { get; set; } = (int)XlOrientation.xlHorizontal;
    }

    /// <summary>A chart text element (title, axis title): its text, font and position.</summary>
    public class ChartText
    {
        public string Text { get; set; } = "";
        public Font Font { get; } = new Font();
        public Interior Interior { get; } = new Interior();
        public Border Border { get; } = new Border();
        public ChartFormat Format { get; } = ChartFormat.Unfilled();
        public dynamic HorizontalAlignment { get; set; } = (int)Constants.xlCenter;
        public dynamic VerticalAlignment { get; set; } = (int)Constants.xlCenter;
        public dynamic Orientation { get; set; } = (int)XlOrientation.xlHorizontal;
        public XlChartElementPosition Position { get; set; } = XlChartElementPosition.xlChartElementPositionAutomatic;
        public double Left { get; set; }
        public double Top { get; set; }

    }

    public partial class ChartTitle : ChartText
    {
    }

    public class AxisTitle : ChartText
    {
        /// <summary>The title's text (Excel's other name for Text).</summary>
        public string Caption { get => Text; set => Text = value; }
    }

    public class Legend
    {
        private readonly Chart chart;

        internal Legend(Chart chart)
        {
            this.chart = chart;
        }

        private dynamic Get(string name, object unset) => chart.LegendBag.TryGetValue(name, out object v) ? v : unset;

        public XlLegendPosition Position { get => Get("Position", XlLegendPosition.xlLegendPositionRight); set => chart.LegendBag["Position"] = value; }
        public double Left { get => Get("Left", 300.0); set => chart.LegendBag["Left"] = value; }
        public double Top { get => Get("Top", 80.0); set => chart.LegendBag["Top"] = value; }
        public double Width { get => Get("Width", 55.0); set => chart.LegendBag["Width"] = value; }
        public double Height { get => Get("Height", 50.0); set => chart.LegendBag["Height"] = value; }
        public Font Font => chart.LegendFont;
        public Interior Interior => chart.LegendInterior;
        public ChartFormat Format => chart.LegendFormat;

        /// <summary>One entry per series, or per point of the first series in a pie chart; deleted entries are left out.</summary>
        public dynamic LegendEntries(object Index = null)
        {
            LegendEntries list = new LegendEntries();
            bool pie = chart.ChartType == XlChartType.xlPie || chart.ChartType == XlChartType.xlPieExploded || chart.ChartType == XlChartType.xl3DPie;
            int count = pie ? (chart.SeriesList.Count == 0 ? 0 : chart.SeriesList.Items[0].PointCount) : chart.SeriesList.Count;
            for (int i = 1; i <= count; i++)
            {
                if (!chart.DeletedLegendEntries.Contains(i))
                {
                    list.Items.Add(new LegendEntry(chart, i));
                }
            }
            return ExcelList<LegendEntry>.IsMissing(Index) ? list : (object)list.Find(Index);
        }

        public void Delete()
        {
            chart.HasLegend = false;
        }
    }

    public class LegendEntries : ExcelList<LegendEntry>
    {
        public LegendEntry Item(object Index) => Find(Index);
    }

    public class LegendEntry
    {
        private readonly Chart chart;
        private readonly int index;

        internal LegendEntry(Chart chart, int index)
        {
            this.chart = chart;
            this.index = index;
        }

        public Font Font => chart.LegendFont;

        /// <summary>The key beside the entry, showing the fill of its series (of its point in a pie chart).</summary>
        public LegendKey LegendKey
        {
            get
            {
                bool pie = chart.ChartType == XlChartType.xlPie || chart.ChartType == XlChartType.xlPieExploded || chart.ChartType == XlChartType.xl3DPie;
                if (pie)
                {
                    Point point = chart.SeriesList.Items[0].Points(index);
                    return new LegendKey(point.Interior, point.Format);
                }
                Series series = chart.SeriesList.Items[index - 1];
                return new LegendKey(series.Interior, series.Format);
            }
        }

        public void Delete()
        {
            chart.DeletedLegendEntries.Add(index);
        }
    }

    public class LegendKey
    {
        internal LegendKey(Interior interior, ChartFormat format)
        {
            Interior = interior;
            Format = format;
        }

        public Interior Interior { get; }
        public ChartFormat Format { get; }
    }

    public class ChartArea
    {
        public FillFormat Fill { get; } = new FillFormat();
        public Interior Interior { get; } = new Interior();
        public Border Border { get; } = new Border();
        public Font Font { get; } = new Font();
        public ChartFormat Format { get; } = new ChartFormat();
        public double Left { get; set; }
        public double Top { get; set; }
        public double Width { get; set; }
        public double Height { get; set; }
    }

    public class PlotArea
    {
        public Interior Interior { get; } = new Interior();
        public Border Border { get; } = new Border();
        public ChartFormat Format { get; } = new ChartFormat();
        public double Left { get; set; }
        public double Top { get; set; }
        public double Width { get; set; }
        public double Height { get; set; }
    }

    public class ChartFormat
    {
        /// <summary>The format of an element that has no fill or outline until given one (titles).</summary>
        internal static ChartFormat Unfilled()
        {
            ChartFormat format = new ChartFormat();
            format.Fill.Visible = Microsoft.Office.Core.MsoTriState.msoFalse;
            format.Line.Visible = Microsoft.Office.Core.MsoTriState.msoFalse;
            return format;
        }

        public FillFormat Fill { get; } = new FillFormat();
        public LineFormat Line { get; } = new LineFormat();
        public ThreeDFormat ThreeD { get; } = new ThreeDFormat();
        public Microsoft.Office.Core.TextFrame2 TextFrame2 { get; } = new Microsoft.Office.Core.TextFrame2();
    }

    public class ChartGroups : ExcelList<ChartGroup>
    {
        public ChartGroup Item(object Index) => Find(Index);
    }

    public class ChartGroup
    {
        internal List<Series> Series = new List<Series>();
        public int FirstSliceAngle { get; set; }
        public int GapWidth { get; set; } = 150;
        public int Overlap { get; set; }

        public dynamic SeriesCollection(object Index = null)
        {
            SeriesCollection list = new SeriesCollection(null);
            list.Items.AddRange(Series);
            return ExcelList<Series>.IsMissing(Index) ? list : (object)list.Find(Index);
        }
    }

    public partial class PivotLayout
    {
        public PivotTable PivotTable { get; set; }
    }
}
