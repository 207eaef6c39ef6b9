// Stands in for the members of Excel's object model (Microsoft.Office.Interop.Excel) that the project
// exams' graders (ExcelGrader) and the multi-application checks (DocumentValidator) read, beside the
// Excel stand-in in stubs/Excel: application settings, workbook protection and file format, table
// rows, slicers, pivot chart data fields, a range's displayed format and prefix character, shape
// shadow and 3-D rotation, icon sets and a connection's OLE DB command. A test sets them; they hold
// what it set.
using System;
using System.Collections.Generic;
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.Excel
{
    public partial class _Application
    {
        public bool ShowDevTools { get; set; }
        public int MaxIterations { get; set; } = 100;
        public double MaxChange { get; set; } = 0.001;
    }

    public partial class _Workbook
    {
        private string protectPassword = "";
        private readonly List<object> serverViewableItems = new List<object>();

        public XlFileFormat FileFormat { get; set; } = XlFileFormat.xlOpenXMLWorkbook;

        /// <summary>The tables and names of the workbook shown when it is viewed in a browser; a test adds them.</summary>
        public List<object> ServerViewableItems => serverViewableItems;

        /// <summary>Protects the structure (unless Structure is false) with the password given.</summary>
        public void Protect(object Password = null, object Structure = null, object Windows = null)
        {
            protectPassword = ExcelList<object>.IsMissing(Password) ? "" : Convert.ToString(Password);
            ProtectStructure = ExcelList<object>.IsMissing(Structure) || Convert.ToBoolean(Structure);
        }

        /// <summary>Lifts the protection; the password must be the one it was protected with.</summary>
        public void Unprotect(object Password = null)
        {
            string given = ExcelList<object>.IsMissing(Password) ? "" : Convert.ToString(Password);
            if (ProtectStructure && given != protectPassword)
            {
                throw new System.Runtime.InteropServices.COMException("The password is not correct.");
            }
            ProtectStructure = false;
        }
    }

    public partial class ListObject
    {
        /// <summary>The table's data rows: its range without the header row and the totals row.</summary>
        public ListRows ListRows
        {
            get
            {
                ListRows rows = new ListRows();
                int count = Range.Rows.Count - 1 - (ShowTotals ? 1 : 0);
                for (int i = 1; i <= count; i++)
                {
                    rows.Items.Add(new ListRow { Index = i });
                }
                return rows;
            }
        }
    }

    public class ListRows : ExcelList<ListRow>
    {
        internal ListRows()
        {
        }
    }

    public class ListRow
    {
        public int Index { get; internal set; }
    }

    public partial class PivotTable
    {
        public Slicers Slicers { get; } = new Slicers();
    }

    public class Slicers : ExcelList<Slicer>
    {
        internal Slicers()
            : base(s => s.Name)
        {
        }

        [System.Runtime.CompilerServices.IndexerName("_Default")]
        public Slicer this[object Index] => Find(Index);

        /// <summary>A slicer on the source field named; its cache shows the items a test adds.</summary>
        public Slicer Add(string Name, string SourceName)
        {
            Slicer slicer = new Slicer { Name = Name };
            slicer.SlicerCache.SourceName = SourceName;
            Items.Add(slicer);
            return slicer;
        }
    }

    public class Slicer
    {
        public string Name { get; set; } = "";
        public SlicerCache SlicerCache { get; } = new SlicerCache();
    }

    public class SlicerCache
    {
        public string SourceName { get; set; } = "";
        public SlicerItems VisibleSlicerItems { get; } = new SlicerItems();
    }

    public class SlicerItems : ExcelList<SlicerItem>
    {
        internal SlicerItems()
            : base(i => i.Name)
        {
        }

        [System.Runtime.CompilerServices.IndexerName("_Default")]
        public SlicerItem this[object Index] => Find(Index);

        public SlicerItem Add(string Name)
        {
            SlicerItem item = new SlicerItem { Name = Name };
            Items.Add(item);
            return item;
        }
    }

    public class SlicerItem
    {
        public string Name { get; set; } = "";
    }

    public partial class PivotLayout
    {
        /// <summary>The data fields of the chart's pivot table (one when Index is given).</summary>
        public dynamic DataFields(object Index = null) => PivotTable.get_DataFields(Index);
        public dynamic get_DataFields(object Index = null) => PivotTable.get_DataFields(Index);
    }

    public partial class PivotField
    {
        public XlConsolidationFunction Function { get; set; } = XlConsolidationFunction.xlSum;
        public XlLayoutFormType LayoutForm { get; set; } = XlLayoutFormType.xlTabular;
        public bool ShowDetail { get; set; } = true;
    }

    public enum XlLayoutFormType { xlTabular = 0, xlOutline = 1 }

    public partial class Range
    {
        /// <summary>The format the range is shown with: its own fill and alignment.</summary>
        public DisplayFormat DisplayFormat => new DisplayFormat(this);

        /// <summary>"'" when the cell's text was entered with a leading apostrophe, else "".</summary>
        public dynamic PrefixCharacter => Read(c => c != null && c.Format.ContainsKey("PrefixCharacter") ? "'" : "");

        // As in Excel, text entered with a leading apostrophe is kept as text without it, and the
        // apostrophe becomes the cell's prefix character (it is in neither Value nor Formula).
        private static object Entered(Cell cell, object value)
        {
            cell.Format.Remove("PrefixCharacter");
            if (value is string s && s.StartsWith("'"))
            {
                cell.Format["PrefixCharacter"] = "'";
                return s.Length > 1 ? s.Substring(1) : null;
            }
            return Addresses.Normalize(value);
        }
    }

    public class DisplayFormat
    {
        private readonly Range range;

        internal DisplayFormat(Range range)
        {
            this.range = range;
        }

        public Interior Interior => range.Interior;
        public dynamic HorizontalAlignment => range.HorizontalAlignment;
        public dynamic VerticalAlignment => range.VerticalAlignment;
    }

    public partial class ChartTitle
    {
        public string Caption { get => Text; set => Text = value; }
    }

    public partial class Shape
    {
        public ShadowFormat Shadow { get; } = new ShadowFormat();
    }

    public class ShadowFormat
    {
        public MsoShadowStyle Style { get; set; } = MsoShadowStyle.msoShadowStyleMixed;
        public MsoTriState Visible { get; set; } = MsoTriState.msoFalse;
    }

    public partial class ThreeDFormat
    {
        public MsoTriState Perspective { get; set; } = MsoTriState.msoFalse;
        public float RotationX { get; set; }
        public float RotationY { get; set; }
        public float RotationZ { get; set; }
    }

    public partial class WorkbookConnection
    {
        public OLEDBConnection OLEDBConnection { get; } = new OLEDBConnection();
    }

    public partial class OLEDBConnection
    {
        public dynamic CommandText { get; set; } = "";
    }

    public partial class PageSetup
    {
        public string LeftHeader { get; set; } = "";
        public string RightHeader { get; set; } = "";
    }

    /// <summary>A conditional format that shows an icon set.</summary>
    public class IconSetCondition : ConditionBase
    {
        public dynamic IconSet { get; set; } = new IconSet();
    }

    public class IconSet
    {
        public XlIconSet ID { get; set; } = XlIconSet.xl3Arrows;
    }

    public enum XlIconSet { xl3Arrows = 1, xl3ArrowsGray = 2, xl3Flags = 3 }
}
