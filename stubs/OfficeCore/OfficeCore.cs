// Stand-in for the Office shared library (Microsoft.Office.Core, office.dll): the enums with their
// Office values, and in-memory TextFrame2, SmartArt, CommandBars and COM add-ins holding what a
// test puts in. Only the members the program's files use.
using System.Collections;
using System.Collections.Generic;

namespace Microsoft.Office.Core
{
    public enum MsoTriState { msoTrue = -1, msoFalse = 0, msoCTrue = 1, msoTriStateMixed = -2, msoTriStateToggle = -3 }

    public enum MsoShapeType
    {
        msoShapeTypeMixed = -2, msoAutoShape = 1, msoCallout = 2, msoChart = 3, msoComment = 4, msoFreeform = 5,
        msoGroup = 6, msoEmbeddedOLEObject = 7, msoFormControl = 8, msoLine = 9, msoLinkedOLEObject = 10,
        msoLinkedPicture = 11, msoOLEControlObject = 12, msoPicture = 13, msoPlaceholder = 14, msoTextEffect = 15,
        msoMedia = 16, msoTextBox = 17, msoScriptAnchor = 18, msoTable = 19, msoCanvas = 20, msoDiagram = 21,
        msoInk = 22, msoInkComment = 23, msoSmartArt = 24
    }

    public enum MsoAutoShapeType
    {
        msoShapeMixed = -2, msoShapeRectangle = 1, msoShapeRoundedRectangle = 5, msoShapeSmileyFace = 17,
        msoShapeRightArrow = 33, msoShapeLeftArrow = 34, msoShapeUpArrow = 35, msoShapeDownArrow = 36,
        msoShape24pointStar = 95, msoShapeActionButtonHome = 126, msoShapeActionButtonBackorPrevious = 129,
        msoShapeActionButtonForwardorNext = 130
    }

    public enum MsoFillType { msoFillMixed = -2, msoFillSolid = 1, msoFillPatterned = 2, msoFillGradient = 3, msoFillTextured = 4, msoFillBackground = 5, msoFillPicture = 6 }
    public enum MsoGradientColorType { msoGradientColorMixed = -2, msoGradientOneColor = 1, msoGradientTwoColors = 2, msoGradientPresetColors = 3, msoGradientMultiColor = 4 }
    public enum MsoGradientStyle { msoGradientMixed = -2, msoGradientHorizontal = 1, msoGradientVertical = 2, msoGradientDiagonalUp = 3, msoGradientDiagonalDown = 4, msoGradientFromCorner = 5, msoGradientFromTitle = 6, msoGradientFromCenter = 7 }
    public enum MsoPresetGradientType { msoPresetGradientMixed = -2, msoGradientEarlySunset = 1, msoGradientLateSunset = 2, msoGradientNightfall = 3, msoGradientDaybreak = 4, msoGradientHorizon = 5, msoGradientDesert = 6 }
    public enum MsoLineDashStyle { msoLineDashStyleMixed = -2, msoLineSolid = 1, msoLineSquareDot = 2, msoLineRoundDot = 3, msoLineDash = 4 }
    public enum MsoLineStyle { msoLineStyleMixed = -2, msoLineSingle = 1, msoLineThinThin = 2 }
    public enum MsoArrowheadStyle { msoArrowheadStyleMixed = -2, msoArrowheadNone = 1, msoArrowheadTriangle = 2 }
    public enum MsoOrientation { msoOrientationMixed = -2, msoOrientationHorizontal = 1, msoOrientationVertical = 2 }
    public enum MsoPatternType { msoPatternMixed = -2, msoPatternHorizontalBrick = 35 }
    public enum MsoPictureColorType { msoPictureMixed = -2, msoPictureAutomatic = 1, msoPictureGrayscale = 2, msoPictureBlackAndWhite = 3, msoPictureWatermark = 4 }
    public enum MsoShadowType { msoShadowMixed = -2, msoShadow10 = 10, msoShadow26 = 26, msoShadow41 = 41 }
    public enum MsoShadowStyle { msoShadowStyleMixed = -2, msoShadowStyleInnerShadow = 1, msoShadowStyleOuterShadow = 2 }
    public enum MsoSmartArtNodeType { msoSmartArtNodeTypeMixed = -2, msoSmartArtNodeTypeDefault = 1, msoSmartArtNodeTypeAssistant = 2 }
    public enum MsoTextOrientation { msoTextOrientationMixed = -2, msoTextOrientationHorizontal = 1, msoTextOrientationUpward = 2, msoTextOrientationDownward = 3 }
    public enum MsoVerticalAnchor { msoVerticalAnchorMixed = -2, msoAnchorTop = 1, msoAnchorTopBaseline = 2, msoAnchorMiddle = 3, msoAnchorBottom = 4 }
    public enum MsoBevelType { msoBevelTypeMixed = -2, msoBevelNone = 1, msoBevelRelaxedInset = 2, msoBevelCircle = 3 }
    public enum MsoConnectorType { msoConnectorTypeMixed = -2, msoConnectorStraight = 1, msoConnectorElbow = 2, msoConnectorCurve = 3 }
    public enum MsoDiagramType { msoDiagramMixed = -2, msoDiagramOrgChart = 1 }
    public enum MsoPresetCamera { msoPresetCameraMixed = -2, msoCameraPerspectiveContrastingRightFacing = 45 }
    public enum MsoPresetTextEffect { msoTextEffectMixed = -2, msoTextEffect31 = 30 }
    public enum MsoPresetTextEffectShape { msoTextEffectShapeMixed = -2, msoTextEffectShapeArchUpCurve = 9 }
    public enum MsoPresetThreeDFormat { msoPresetThreeDFormatMixed = -2, msoPresetThreeDFormat1 = 1, msoPresetThreeDFormat11 = 11 }
    public enum MsoScaleFrom { msoScaleFromTopLeft = 0, msoScaleFromMiddle = 1, msoScaleFromBottomRight = 2 }

    public enum XlChartType
    {
        xlLine = 4, xlPie = 5, xlColumnClustered = 51, xlBarClustered = 57, xlBarStacked = 58, xl3DBarClustered = 60,
        xlLineMarkers = 65, xlPieExploded = 69, xlSunburst = 120, xl3DColumn = -4100, xl3DLine = -4101, xl3DPie = -4102
    }

    /// <summary>A 1-based list the stand-ins share; tests fill it with Add.</summary>
    public class OfficeList<T> : IEnumerable
    {
        protected readonly List<T> items = new List<T>();
        public int Count { get { return items.Count; } }
        [System.Runtime.CompilerServices.IndexerName("Entry")]
        public T this[object index] { get { return Lookup(index); } }
        protected virtual T Lookup(object index) { return items[System.Convert.ToInt32(index) - 1]; }
        public T Add(T item) { items.Add(item); return item; }
        public IEnumerator GetEnumerator() { return items.GetEnumerator(); }
    }

    public class Font2
    {
        public float Size;
        public MsoTriState StrikeThrough;
        public ShadowFormat2 Shadow = new ShadowFormat2();
    }

    public class ShadowFormat2
    {
        public MsoTriState Visible;
    }

    public class ParagraphFormat2
    {
        public int IndentLevel = 1;
    }

    /// <summary>A run of text; its paragraphs and words are the text split at line breaks and spaces.</summary>
    public class TextRange2
    {
        public string Text = "";
        public Font2 Font = new Font2();
        public ParagraphFormat2 ParagraphFormat = new ParagraphFormat2();
        private TextRange2Collection paragraphs;

        public TextRange2() { }
        public TextRange2(string text) { Text = text; }

        /// <summary>The paragraphs; a test may add formatted ones, otherwise they come from Text.</summary>
        public TextRange2Collection Paragraphs
        {
            get
            {
                if (paragraphs != null) return paragraphs;
                TextRange2Collection list = new TextRange2Collection();
                foreach (string part in (Text ?? "").Split('\r', '\n'))
                    if (part.Length > 0) list.Add(new TextRange2(part) { Font = Font });
                return list;
            }
            set { paragraphs = value; }
        }

        public TextRange2 get_Paragraphs(int Start = -1, int Length = -1)
        {
            return Start < 1 ? this : Paragraphs[Start];
        }

        public TextRange2Collection get_Words(int Start = -1, int Length = -1)
        {
            TextRange2Collection list = new TextRange2Collection();
            foreach (string part in (Text ?? "").Split(new[] { ' ', '\r', '\n', '\t' }, System.StringSplitOptions.RemoveEmptyEntries))
                list.Add(new TextRange2(part) { Font = Font });
            return list;
        }
    }

    /// <summary>Paragraphs or words of a TextRange2; Font is the font of the first one.</summary>
    public class TextRange2Collection : OfficeList<TextRange2>
    {
        public TextRange2 this[int start, int length] { get { return this[start]; } }
        public Font2 Font { get { return Count > 0 ? this[1].Font : new Font2(); } }
    }

    public class TextColumn2
    {
        public int Number = 1;
        public float Spacing;
    }

    public class TextFrame2
    {
        public TextRange2 TextRange = new TextRange2();
        public TextColumn2 Column = new TextColumn2();
        public MsoTextOrientation Orientation = MsoTextOrientation.msoTextOrientationHorizontal;
        public MsoTriState HasText { get { return string.IsNullOrEmpty(TextRange.Text) ? MsoTriState.msoFalse : MsoTriState.msoTrue; } }
    }

    public class SmartArtNode
    {
        public TextFrame2 TextFrame2 = new TextFrame2();
        public SmartArtNodes Nodes = new SmartArtNodes();
        public MsoSmartArtNodeType Type = MsoSmartArtNodeType.msoSmartArtNodeTypeDefault;
        public int Level = 1;

        public SmartArtNode() { }
        public SmartArtNode(string text) { TextFrame2.TextRange.Text = text; }

        /// <summary>Adds a child node one level below this one.</summary>
        public SmartArtNode AddNode(string text, MsoSmartArtNodeType type = MsoSmartArtNodeType.msoSmartArtNodeTypeDefault)
        {
            return Nodes.Add(new SmartArtNode(text) { Type = type, Level = Level + 1 });
        }
    }

    public class SmartArtNodes : OfficeList<SmartArtNode> { }

    public class SmartArtLayout { public string Name = ""; }
    public class SmartArtQuickStyle { public string Name = ""; }
    public class SmartArtColor { public string Name = ""; }

    public class SmartArt
    {
        /// <summary>The top-level nodes.</summary>
        public SmartArtNodes Nodes = new SmartArtNodes();
        public SmartArtLayout Layout = new SmartArtLayout();
        public SmartArtQuickStyle QuickStyle = new SmartArtQuickStyle();
        public SmartArtColor Color = new SmartArtColor();
        public MsoTriState Reverse = MsoTriState.msoFalse;

        /// <summary>Every node, each top-level node followed by its descendants.</summary>
        public SmartArtNodes AllNodes
        {
            get
            {
                SmartArtNodes all = new SmartArtNodes();
                foreach (SmartArtNode node in Nodes) Collect(node, all);
                return all;
            }
        }

        private static void Collect(SmartArtNode node, SmartArtNodes all)
        {
            all.Add(node);
            foreach (SmartArtNode child in node.Nodes) Collect(child, all);
        }
    }

    public class CommandBar
    {
        public string Name;
        public bool Visible;
        public bool Enabled = true;
    }

    /// <summary>The application's toolbars by name; a bar is created the first time its name is used.</summary>
    public class CommandBars : IEnumerable
    {
        private readonly Dictionary<string, CommandBar> bars = new Dictionary<string, CommandBar>();
        public CommandBar this[object index]
        {
            get
            {
                string name = index.ToString();
                CommandBar bar;
                if (!bars.TryGetValue(name, out bar)) bars[name] = bar = new CommandBar { Name = name };
                return bar;
            }
        }
        public int Count { get { return bars.Count; } }
        public IEnumerator GetEnumerator() { return bars.Values.GetEnumerator(); }
    }

    public class COMAddIn
    {
        public string Description = "";
        public bool Connect;
    }

    public class COMAddIns : OfficeList<COMAddIn> { }
}
