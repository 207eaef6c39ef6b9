// Stands in for the Excel object model's drawing layer (Microsoft.Office.Interop.Excel): the shapes on a
// worksheet (embedded charts, pictures, auto shapes, form controls) and their line, fill and 3-D formats.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.Excel
{
    public class Shapes : ExcelList<Shape>
    {
        private readonly Worksheet sheet;

        internal Shapes(Worksheet sheet)
            : base(s => s.Name)
        {
            this.sheet = sheet;
        }

        public Shape Item(object Index) => Find(Index);
        [System.Runtime.CompilerServices.IndexerName("_Default")]
        public Shape this[object Index] => Find(Index);

        internal Shape AddNew(MsoShapeType type, string baseName, double left, double top, double width, double height)
        {
            Shape shape = new Shape(sheet)
            {
                Type = type,
                Name = baseName + " " + (Items.Count + 1),
                Left = left,
                Top = top,
                Width = width,
                Height = height
            };
            Items.Add(shape);
            return shape;
        }

        /// <summary>Adds an embedded chart.</summary>
        public Shape AddChart(object XlChartType = null, object Left = null, object Top = null, object Width = null, object Height = null)
        {
            Shape shape = AddNew(MsoShapeType.msoChart, "Chart", NumberOr(Left, 0), NumberOr(Top, 0), NumberOr(Width, 360), NumberOr(Height, 216));
            shape.ChartObject = new ChartObject(shape);
            if (!IsMissing(XlChartType))
            {
                shape.ChartObject.Chart.ChartType = (XlChartType)Convert.ToInt32(XlChartType);
            }
            return shape;
        }

        public Shape AddShape(MsoAutoShapeType Type, float Left, float Top, float Width, float Height)
        {
            return AddNew(MsoShapeType.msoAutoShape, Type.ToString().Substring(8), Left, Top, Width, Height);
        }

        public Shape AddPicture(string Filename, MsoTriState LinkToFile, MsoTriState SaveWithDocument, float Left, float Top, float Width, float Height)
        {
            Shape shape = AddNew(MsoShapeType.msoPicture, "Picture", Left, Top, Width, Height);
            shape.PictureFile = Filename;
            return shape;
        }

        public Shape AddFormControl(XlFormControl Type, int Left, int Top, int Width, int Height)
        {
            Shape shape = AddNew(MsoShapeType.msoFormControl, Type.ToString().Substring(2), Left, Top, Width, Height);
            shape.FormControlType = Type;
            return shape;
        }

        public Shape AddConnector(MsoConnectorType Type, float BeginX, float BeginY, float EndX, float EndY)
        {
            Shape shape = AddNew(MsoShapeType.msoAutoShape, "Connector", BeginX, BeginY, Math.Abs(EndX - BeginX), Math.Abs(EndY - BeginY));
            shape.Connector = MsoTriState.msoTrue;
            return shape;
        }

        private static double NumberOr(object value, double unset) => IsMissing(value) ? unset : Convert.ToDouble(value);
    }

    public partial class Shape
    {
        internal readonly Worksheet Sheet;

        internal Shape(Worksheet sheet)
        {
            Sheet = sheet;
            ControlFormat = new ControlFormat();
            ConnectorFormat = new ConnectorFormat();
        }

        internal ChartObject ChartObject;
        internal string PictureFile;

        public MsoShapeType Type { get; set; }
        public string Name { get; set; } = "";
        public double Left { get; set; }
        public double Top { get; set; }
        public double Width { get; set; }
        public double Height { get; set; }
        public string AlternativeText { get; set; } = "";
        public string Title { get; set; } = "";
        public string OnAction { get; set; } = "";
        public MsoTriState Visible { get; set; } = MsoTriState.msoTrue;
        public MsoTriState Connector { get; set; } = MsoTriState.msoFalse;
        public MsoTriState HasChart => ChartObject != null ? MsoTriState.msoTrue : MsoTriState.msoFalse;
        public MsoTriState HasSmartArt => SmartArt != null ? MsoTriState.msoTrue : MsoTriState.msoFalse;
        public Chart Chart => ChartObject?.Chart ?? throw new System.Runtime.InteropServices.COMException("The shape has no chart.");
        public XlFormControl FormControlType { get; set; }
        public ControlFormat ControlFormat { get; }
        public ConnectorFormat ConnectorFormat { get; }
        public LineFormat Line { get; } = new LineFormat();
        public FillFormat Fill { get; } = new FillFormat();
        public ThreeDFormat ThreeD { get; } = new ThreeDFormat();
        public PictureFormat PictureFormat { get; } = new PictureFormat();
        public TextEffectFormat TextEffect { get; } = new TextEffectFormat();
        public TextFrame2 TextFrame2 { get; } = new TextFrame2();
        public SmartArt SmartArt { get; set; }
        public OLEFormat OLEFormat { get; set; }

        /// <summary>The cell under the shape's top left corner.</summary>
        public Range TopLeftCell => CellAt(Left, Top);

        /// <summary>The cell under the shape's bottom right corner.</summary>
        public Range BottomRightCell => CellAt(Left + Width, Top + Height);

        private Range CellAt(double x, double y)
        {
            int col = 1;
            double left = 0;
            while (col < Addresses.MaxColumns && left + Sheet.ColumnPoints(col) <= x)
            {
                left += Sheet.ColumnPoints(col);
                col++;
            }
            int row = 1;
            double top = 0;
            while (row < Addresses.MaxRows && top + Sheet.RowHeightOf(row) <= y)
            {
                top += Sheet.RowHeightOf(row);
                row++;
            }
            return new Range(Sheet, row, col, row, col);
        }

        public void Select(object Replace = null)
        {
            Sheet.Activate();
            if (ChartObject != null && Sheet.Workbook != null)
            {
                Sheet.Workbook.Windows.Items[0].ActiveChartObject = ChartObject.Chart;
            }
        }

        public void Delete()
        {
            Sheet.Shapes.Items.Remove(this);
        }
    }

    public class ChartObjects : ExcelList<ChartObject>
    {
        private readonly Worksheet sheet;

        internal ChartObjects(Worksheet sheet)
            : base(c => c.Name)
        {
            this.sheet = sheet;
        }

        public dynamic Item(object Index) => Find(Index);
        [System.Runtime.CompilerServices.IndexerName("_Default")]
        public dynamic this[object Index] => Find(Index);

        /// <summary>Adds an embedded chart at the given place.</summary>
        public ChartObject Add(double Left, double Top, double Width, double Height)
        {
            return sheet.Shapes.AddChart(null, Left, Top, Width, Height).ChartObject;
        }
    }

    public class ChartObject
    {
        internal readonly Shape Shape;

        internal ChartObject(Shape shape)
        {
            Shape = shape;
            Chart = new Chart { Holder = this };
        }

        public Chart Chart { get; }
        public string Name { get => Shape.Name; set => Shape.Name = value; }
        public double Left { get => Shape.Left; set => Shape.Left = value; }
        public double Top { get => Shape.Top; set => Shape.Top = value; }
        public double Width { get => Shape.Width; set => Shape.Width = value; }
        public double Height { get => Shape.Height; set => Shape.Height = value; }
        public Range TopLeftCell => Shape.TopLeftCell;
        public Range BottomRightCell => Shape.BottomRightCell;

        public dynamic Activate()
        {
            Shape.Select();
            return true;
        }

        public dynamic Select(object Replace = null)
        {
            Shape.Select();
            return true;
        }

        public dynamic Delete()
        {
            Shape.Delete();
            return true;
        }
    }

    /// <summary>An embedded object and its program.</summary>
    public class OLEFormat
    {
        public dynamic Object { get; set; }
    }

    public class ControlFormat
    {
        public string LinkedCell { get; set; } = "";
        public string ListFillRange { get; set; } = "";
        public int Min { get; set; }
        public int Max { get; set; } = 100;
        public int SmallChange { get; set; } = 1;
        public dynamic Value { get; set; } = 0;
    }

    public class ConnectorFormat
    {
        public Shape BeginConnectedShape { get; set; }
        public Shape EndConnectedShape { get; set; }

    }

    public class ColorFormat
    {
        public int RGB { get; set; }
        public int SchemeColor { get; set; }
    }

    public class LineFormat
    {
        public MsoTriState Visible { get; set; } = MsoTriState.msoTrue;
        public float Weight { get; set; } = 0.75f;
        public MsoLineStyle Style { get; set; } = MsoLineStyle.msoLineSingle;
        public MsoLineDashStyle DashStyle { get; set; } = MsoLineDashStyle.msoLineSolid;
        public ColorFormat ForeColor { get; } = new ColorFormat();
        public ColorFormat BackColor { get; } = new ColorFormat();
    }

    public class FillFormat
    {
        public MsoTriState Visible { get; set; } = MsoTriState.msoTrue;
        public MsoFillType Type { get; set; } = MsoFillType.msoFillSolid;
        public ColorFormat ForeColor { get; } = new ColorFormat();
        public ColorFormat BackColor { get; } = new ColorFormat();
        public MsoGradientColorType GradientColorType { get; set; }
        public MsoGradientStyle GradientStyle { get; set; }
        public MsoPresetGradientType PresetGradientType { get; set; } = MsoPresetGradientType.msoPresetGradientMixed;
        public int GradientVariant { get; set; }
        public string TextureName { get; set; } = "";

    }

    public partial class ThreeDFormat
    {
        public float BevelTopDepth { get; set; }
        public float BevelTopInset { get; set; }
        public MsoBevelType BevelTopType { get; set; } = MsoBevelType.msoBevelNone;
        public float BevelBottomDepth { get; set; }
        public float BevelBottomInset { get; set; }
        public MsoBevelType BevelBottomType { get; set; } = MsoBevelType.msoBevelNone;
        public ColorFormat ContourColor { get; } = new ColorFormat();
        public float FieldOfView { get; set; }
    }

    public class PictureFormat
    {
        public MsoPictureColorType ColorType { get; set; } = MsoPictureColorType.msoPictureAutomatic;
    }

    public class TextEffectFormat
    {
        public string Text { get; set; } = "";
    }
}
