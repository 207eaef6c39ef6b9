// Stand-in for the PowerPoint object library (Microsoft.Office.Interop.PowerPoint): a plain in-memory
// model of the application, its presentations, slides and shapes. It holds what a test puts in and
// answers from it. Presentation files are kept in PresentationFiles (path -> presentation): SaveAs
// and Save put a presentation there, Presentations.Open takes it from there. Collections are 1-based.
using System;
using System.Collections;
using System.Collections.Generic;
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.PowerPoint
{
    /// <summary>The presentation files the stand-in can open, by full path (case-insensitive).</summary>
    public static class PresentationFiles
    {
        public static readonly Dictionary<string, Presentation> Saved = new Dictionary<string, Presentation>(StringComparer.OrdinalIgnoreCase);
    }

    public partial class _Application
    {
        public Presentations Presentations;
        public MsoTriState Visible = MsoTriState.msoFalse;
        public PpWindowState WindowState = PpWindowState.ppWindowNormal;
        public CommandBars CommandBars = new CommandBars();
        public int HWND;
        public bool HasQuit;
        /// <summary>The printer PrintOut prints to.</summary>
        public string ActivePrinter = "";

        public _Application() { Presentations = new Presentations(this); }

        /// <summary>The presentation opened or activated last.</summary>
        public Presentation ActivePresentation
        {
            get
            {
                if (Presentations.Count == 0) throw new System.Runtime.InteropServices.COMException("No presentation is open.");
                return Presentations.Active ?? Presentations[Presentations.Count];
            }
        }

        public void Quit()
        {
            HasQuit = true;
            Presentations.CloseAll();
        }
    }

    public class Application : _Application { }
    public class ApplicationClass : Application { }

    public class Presentations : IEnumerable
    {
        private readonly List<Presentation> open = new List<Presentation>();
        private readonly _Application application;
        internal Presentation Active;

        public Presentations(_Application application) { this.application = application; }

        public int Count { get { return open.Count; } }
        public Presentation this[object index] { get { return open[Convert.ToInt32(index) - 1]; } }
        public IEnumerator GetEnumerator() { return open.ToArray().GetEnumerator(); }

        /// <summary>Opens a presentation kept in PresentationFiles under that path.</summary>
        public Presentation Open(string FileName, MsoTriState ReadOnly = MsoTriState.msoFalse, MsoTriState Untitled = MsoTriState.msoFalse, MsoTriState WithWindow = MsoTriState.msoTrue)
        {
            Presentation presentation;
            if (!PresentationFiles.Saved.TryGetValue(FileName, out presentation))
                throw new System.IO.FileNotFoundException("PowerPoint could not open the file.", FileName);
            return Attach(presentation);
        }

        /// <summary>Puts an already built presentation into the application, as if it had been opened.</summary>
        public Presentation Attach(Presentation presentation)
        {
            if (!open.Contains(presentation)) open.Add(presentation);
            presentation.Application = (Application)application;
            presentation.IsOpen = true;
            Active = presentation;
            return presentation;
        }

        internal void Remove(Presentation presentation)
        {
            open.Remove(presentation);
            if (Active == presentation) Active = null;
        }

        internal void CloseAll()
        {
            foreach (Presentation presentation in open.ToArray()) presentation.Close();
        }
    }

    public class _Presentation
    {
        public Application Application;
        public Slides Slides = new Slides();
        public Master SlideMaster = new Master();
        private Master titleMaster;
        /// <summary>The title master; as in PowerPoint, reading it throws when the presentation has none.</summary>
        public Master TitleMaster
        {
            get { if (titleMaster == null) throw new System.Runtime.InteropServices.COMException("The presentation has no title master."); return titleMaster; }
            set { titleMaster = value; }
        }
        public Master NotesMaster = new Master();
        public SectionProperties SectionProperties = new SectionProperties();
        public PrintOptions PrintOptions = new PrintOptions();
        public MsoTriState SnapToGrid = MsoTriState.msoTrue;
        public Designs Designs = new Designs();
        public PageSetup PageSetup = new PageSetup();
        public SlideShowSettings SlideShowSettings = new SlideShowSettings();
        public SlideShowWindow SlideShowWindow;
        public DocumentWindows Windows = new DocumentWindows();
        public Shape DefaultShape = new Shape();
        public string FullName = "";
        public string TemplateName = "";
        public bool Final;
        public MsoTriState Saved = MsoTriState.msoFalse;
        public bool IsOpen;

        public string Name { get { return System.IO.Path.GetFileName(FullName); } }
        public string Path { get { return System.IO.Path.GetDirectoryName(FullName); } }

        public void Save()
        {
            if (FullName != "") PresentationFiles.Saved[FullName] = (Presentation)this;
            Saved = MsoTriState.msoTrue;
        }

        public void SaveAs(string FileName, PpSaveAsFileType FileFormat = PpSaveAsFileType.ppSaveAsDefault, MsoTriState EmbedTrueTypeFonts = MsoTriState.msoTriStateMixed)
        {
            FullName = FileName;
            Save();
        }

        public void SaveCopyAs(string FileName, PpSaveAsFileType FileFormat = PpSaveAsFileType.ppSaveAsDefault, MsoTriState EmbedTrueTypeFonts = MsoTriState.msoTriStateMixed)
        {
            PresentationFiles.Saved[FileName] = (Presentation)this;
        }

        public void Close()
        {
            IsOpen = false;
            if (Application != null) Application.Presentations.Remove((Presentation)this);
        }

        /// <summary>Prints to the application's active printer a page a slide: the text of its shapes, a line a paragraph.</summary>
        public void PrintOut()
        {
            string text = "";
            foreach (Slide slide in Slides)
            {
                foreach (Shape shape in slide.Shapes) if (shape.HasTextFrame == MsoTriState.msoTrue) text += shape.TextFrame.TextRange.Text.Replace("\r", "\r\n") + "\r\n";
                text += "\f";
            }
            PrintCapture.CapturePrinter.Print(Application.ActivePrinter, text);
        }
    }

    public class Presentation : _Presentation { }

    public class PageSetup
    {
        public PpSlideSizeType SlideSize = PpSlideSizeType.ppSlideSizeOnScreen;
        public float SlideWidth = 720;
        public float SlideHeight = 540;
        public MsoOrientation SlideOrientation = MsoOrientation.msoOrientationHorizontal;
        public MsoOrientation NotesOrientation = MsoOrientation.msoOrientationVertical;
    }

    public partial class NamedSlideShow
    {
        public string Name = "";
        /// <summary>The ids of the show's slides, as PowerPoint gives them (an array in an object).</summary>
        public object SlideIDs = new object[0];
    }

    public class NamedSlideShows : OfficeList<NamedSlideShow>
    {
        protected override NamedSlideShow Lookup(object index)
        {
            string name = index as string;
            if (name == null) return base.Lookup(index);
            foreach (NamedSlideShow show in items) if (show.Name == name) return show;
            throw new ArgumentException(name);
        }
    }

    public partial class SlideShowSettings
    {
        public PpSlideShowAdvanceMode AdvanceMode = PpSlideShowAdvanceMode.ppSlideShowUseSlideTimings;
        public MsoTriState LoopUntilStopped = MsoTriState.msoFalse;
        public MsoTriState ShowWithAnimation = MsoTriState.msoTrue;
        public NamedSlideShows NamedSlideShows = new NamedSlideShows();
    }

    public class SlideShowView
    {
        public PpSlideShowState State = PpSlideShowState.ppSlideShowRunning;
        public PpSlideShowAdvanceMode AdvanceMode = PpSlideShowAdvanceMode.ppSlideShowUseSlideTimings;
        public int CurrentShowPosition = 1;
        public int Zoom = 100;
    }

    public class SlideShowWindow
    {
        public int HWND;
        public SlideShowView View = new SlideShowView();
    }

    public class View
    {
        public int Zoom = 100;
    }

    public class DocumentWindow
    {
        public string Caption = "";
        public MsoTriState BlackAndWhite = MsoTriState.msoFalse;
        public View View = new View();
        public bool IsClosed;
        public void Close() { IsClosed = true; }
    }

    public class DocumentWindows : OfficeList<DocumentWindow> { }

    public class Design
    {
        public string Name = "";
        public Master SlideMaster = new Master();
        public Master TitleMaster = new Master();
    }

    public class PrintOptions
    {
        public PpPrintColorType PrintColorType = PpPrintColorType.ppPrintColor;
    }

    /// <summary>The sections of a presentation, each a name and the number of its first slide (1-based).</summary>
    public class SectionProperties
    {
        private readonly List<KeyValuePair<string, int>> sections = new List<KeyValuePair<string, int>>();
        public int Count { get { return sections.Count; } }
        public void AddSection(int sectionIndex, string sectionName, int firstSlide)
        {
            sections.Insert(sectionIndex - 1, new KeyValuePair<string, int>(sectionName, firstSlide));
        }
        public string Name(int sectionIndex) { return sections[sectionIndex - 1].Key; }
        public int FirstSlide(int sectionIndex) { return sections[sectionIndex - 1].Value; }
    }

    public class Designs : OfficeList<Design>
    {
        protected override Design Lookup(object index)
        {
            string name = index as string;
            if (name == null) return base.Lookup(index);
            foreach (Design d in items) if (d.Name == name) return d;
            throw new ArgumentException(name);
        }
    }

    public class HeadersFooter
    {
        public MsoTriState Visible = MsoTriState.msoFalse;
        public string Text = "";
    }

    public class HeadersFooters
    {
        public HeadersFooter Footer = new HeadersFooter();
        public HeadersFooter SlideNumber = new HeadersFooter();
        public HeadersFooter DateAndTime = new HeadersFooter();
        public MsoTriState DisplayOnTitleSlide = MsoTriState.msoTrue;
    }

    public class CustomLayout
    {
        public string Name = "";
        public Shapes Shapes = new Shapes();
    }

    public class CustomLayouts : OfficeList<CustomLayout> { }

    public class _Master
    {
        public string Name = "";
        public Shapes Shapes = new Shapes();
        public CustomLayouts CustomLayouts = new CustomLayouts();
        public HeadersFooters HeadersFooters = new HeadersFooters();
        public ShapeRange Background = new ShapeRange();
        public float Height = 540;
        public float Width = 720;
    }

    public class Master : _Master { }

    public class Slides : IEnumerable
    {
        private readonly List<Slide> items = new List<Slide>();
        public int Count { get { return items.Count; } }

        /// <summary>A slide by its 1-based position or by its name.</summary>
        public Slide this[object index]
        {
            get
            {
                string name = index as string;
                if (name != null)
                {
                    foreach (Slide s in items) if (s.Name == name) return s;
                    throw new ArgumentException(name);
                }
                return items[Convert.ToInt32(index) - 1];
            }
        }

        public IEnumerator GetEnumerator() { return items.GetEnumerator(); }

        /// <summary>Adds a slide at the end (a test builds its presentation with this).</summary>
        public Slide Add(Slide slide)
        {
            items.Add(slide);
            slide.SlideIndex = items.Count;
            if (slide.SlideID == 0) slide.SlideID = 255 + items.Count;
            if (slide.Name == "") slide.Name = "Slide" + items.Count;
            return slide;
        }

        public Slide Add() { return Add(new Slide()); }
    }

    public class _Slide
    {
        public Shapes Shapes = new Shapes();
        public string Name = "";
        public int SlideID;
        public int SlideIndex;
        public PpSlideLayout Layout = PpSlideLayout.ppLayoutText;
        public CustomLayout CustomLayout = new CustomLayout();
        public Design Design = new Design();
        public ShapeRange Background = new ShapeRange();
        public MsoTriState FollowMasterBackground = MsoTriState.msoTrue;
        public MsoTriState DisplayMasterShapes = MsoTriState.msoTrue;
        public TimeLine TimeLine = new TimeLine();
        public SlideShowTransition SlideShowTransition = new SlideShowTransition();
        public Hyperlinks Hyperlinks = new Hyperlinks();
        public HeadersFooters HeadersFooters = new HeadersFooters();
        public Comments Comments = new Comments();
        public MsoTriState HasNotesPage = MsoTriState.msoTrue;
        public bool Selected;

        private SlideRange notesPage;

        /// <summary>The slide's notes page, made the first time it is asked for.</summary>
        public SlideRange NotesPage { get { return notesPage ?? (notesPage = new SlideRange(new Slide())); } }

        public int SlideNumber { get { return SlideIndex; } }
        public void Select() { Selected = true; }
    }

    public class Slide : _Slide { }

    /// <summary>A set of slides, such as a slide's notes page; Shapes are those of the first.</summary>
    public class SlideRange : OfficeList<Slide>
    {
        public SlideRange(params Slide[] slides) { items.AddRange(slides); }
        public Shapes Shapes { get { return this[1].Shapes; } }
    }

    public class Comment
    {
        public string Text = "";
        public float Left, Top;
        public string Author = "";
    }

    public class Comments : OfficeList<Comment> { }

    public class SlideShowTransition
    {
        public PpEntryEffect EntryEffect = PpEntryEffect.ppEffectNone;
        public MsoTriState AdvanceOnClick = MsoTriState.msoTrue;
        public MsoTriState AdvanceOnTime = MsoTriState.msoFalse;
        public float AdvanceTime;
        public float Duration;
        public MsoTriState Hidden = MsoTriState.msoFalse;
    }

    public class Hyperlink
    {
        public string Address = "";
        public string SubAddress = "";
        public string TextToDisplay = "";
    }

    public class Hyperlinks : OfficeList<Hyperlink> { }

    public class Timing
    {
        public MsoAnimTriggerType TriggerType = MsoAnimTriggerType.msoAnimTriggerOnPageClick;
        public float Duration;
        public float TriggerDelayTime;
        public MsoTriState AutoReverse = MsoTriState.msoFalse;
    }

    public class EffectInformation
    {
        public MsoAnimAfterEffect AfterEffect = MsoAnimAfterEffect.msoAnimAfterEffectNone;
        public MsoAnimateByLevel BuildByLevelEffect = MsoAnimateByLevel.msoAnimateLevelNone;
    }

    public class Effect
    {
        public Shape Shape;
        public MsoAnimEffect EffectType = MsoAnimEffect.msoAnimEffectAppear;
        public string DisplayName = "";
        public Timing Timing = new Timing();
        public EffectInformation EffectInformation = new EffectInformation();
    }

    public class Sequence : OfficeList<Effect> { }

    public class TimeLine
    {
        public Sequence MainSequence = new Sequence();
    }

    public class Shapes : IEnumerable
    {
        private readonly List<Shape> items = new List<Shape>();
        public int Count { get { return items.Count; } }

        /// <summary>A shape by its 1-based position or by its name.</summary>
        public Shape this[object index]
        {
            get
            {
                string name = index as string;
                if (name != null)
                {
                    foreach (Shape s in items) if (s.Name == name) return s;
                    throw new ArgumentException(name);
                }
                return items[Convert.ToInt32(index) - 1];
            }
        }

        public IEnumerator GetEnumerator() { return items.ToArray().GetEnumerator(); }

        internal void Replace(Shape group, ShapeRange members)
        {
            int at = items.IndexOf(group);
            items.RemoveAt(at);
            foreach (Shape member in members) { items.Insert(at++, member); member.Owner = this; }
        }

        /// <summary>Adds a shape at the top of the z-order (a test builds its slides with this).</summary>
        public Shape Add(Shape shape)
        {
            shape.Owner = this;
            items.Add(shape);
            shape.ZOrderPosition = items.Count;
            if (shape.Id == 0) shape.Id = items.Count + 1;
            if (shape.Name == "") shape.Name = shape.Type + " " + items.Count;
            return shape;
        }

        /// <summary>The placeholders among the shapes.</summary>
        public Shapes Placeholders
        {
            get
            {
                Shapes found = new Shapes();
                foreach (Shape s in items) if (s.Type == MsoShapeType.msoPlaceholder) found.items.Add(s);
                return found;
            }
        }

        public Shape Title
        {
            get
            {
                foreach (Shape s in items)
                    if (s.Type == MsoShapeType.msoPlaceholder && (s.PlaceholderFormat.Type == PpPlaceholderType.ppPlaceholderTitle || s.PlaceholderFormat.Type == PpPlaceholderType.ppPlaceholderCenterTitle))
                        return s;
                return null;
            }
        }
    }

    /// <summary>A group's members, or a slide background's fill.</summary>
    public class ShapeRange : IEnumerable
    {
        private readonly List<Shape> items = new List<Shape>();
        public FillFormat Fill = new FillFormat();
        public float Left, Top, Width, Height;
        public int Count { get { return items.Count; } }
        public Shape this[object index] { get { return items[Convert.ToInt32(index) - 1]; } }
        public IEnumerator GetEnumerator() { return items.GetEnumerator(); }
        public Shape Add(Shape shape) { items.Add(shape); return shape; }
    }

    public class ColorFormat
    {
        public int RGB;
        public PpColorSchemeIndex SchemeColor = PpColorSchemeIndex.ppForeground;
        public float Brightness;
    }

    public class Font
    {
        public string Name = "";
        public float Size = 18;
        public MsoTriState Bold = MsoTriState.msoFalse;
        public MsoTriState Italic = MsoTriState.msoFalse;
        public MsoTriState Underline = MsoTriState.msoFalse;
        public MsoTriState Shadow = MsoTriState.msoFalse;
        public ColorFormat Color = new ColorFormat();
    }

    public class BulletFormat
    {
        public MsoTriState Visible = MsoTriState.msoFalse;
        public PpBulletType Type = PpBulletType.ppBulletNone;
        public Font Font = new Font();
        public float RelativeSize = 1;
        public int StartValue = 1;
        public MsoTriState UseTextColor = MsoTriState.msoTrue;
        public MsoTriState UseTextFont = MsoTriState.msoTrue;
        public PpNumberedBulletStyle Style = PpNumberedBulletStyle.ppBulletArabicPeriod;
        public int Character;
    }

    public class ParagraphFormat
    {
        public PpParagraphAlignment Alignment = PpParagraphAlignment.ppAlignLeft;
        public BulletFormat Bullet = new BulletFormat();
        public float SpaceBefore;
        public float SpaceAfter;
    }

    public class TextRange
    {
        public string Text = "";
        public Font Font = new Font();
        public ParagraphFormat ParagraphFormat = new ParagraphFormat();
        public ActionSettings ActionSettings = new ActionSettings();
        public int IndentLevel = 1;
        private List<TextRange> paragraphs;

        public TextRange() { }
        public TextRange(string text) { Text = text; }

        /// <summary>Adds a paragraph with its own format (a test builds formatted text with this).</summary>
        public TextRange AddParagraph(string text)
        {
            if (paragraphs == null) paragraphs = new List<TextRange>();
            TextRange paragraph = new TextRange(text) { Font = Font };
            paragraphs.Add(paragraph);
            Text = Text.Length == 0 ? text : Text + "\r" + text;
            return paragraph;
        }

        private List<TextRange> Split(char[] separators)
        {
            List<TextRange> list = new List<TextRange>();
            foreach (string part in (Text ?? "").Split(separators, StringSplitOptions.RemoveEmptyEntries))
                list.Add(new TextRange(part) { Font = Font, ParagraphFormat = ParagraphFormat, IndentLevel = IndentLevel });
            return list;
        }

        private static TextRange Pick(List<TextRange> parts, TextRange whole, int Start, int Length)
        {
            if (Start < 1) return Join(parts, whole);
            int count = Length < 1 ? 1 : Length;
            if (Start > parts.Count) return new TextRange("") { Font = whole.Font };
            if (count == 1) return parts[Start - 1];
            return Join(parts.GetRange(Start - 1, Math.Min(count, parts.Count - Start + 1)), whole);
        }

        private static TextRange Join(List<TextRange> parts, TextRange whole)
        {
            TextRange joined = new TextRange(whole.Text) { Font = whole.Font, ParagraphFormat = whole.ParagraphFormat, IndentLevel = whole.IndentLevel };
            joined.paragraphs = parts;
            joined.partCount = parts.Count;
            return joined;
        }

        private int partCount = -1;

        /// <summary>The number of parts when this range is a set of paragraphs, words or sentences.</summary>
        public int Count { get { return partCount >= 0 ? partCount : 1; } }

        public TextRange Paragraphs(int Start = -1, int Length = -1)
        {
            return Pick(paragraphs ?? Split(new[] { '\r', '\n' }), this, Start, Length);
        }

        public TextRange Sentences(int Start = -1, int Length = -1)
        {
            return Pick(Split(new[] { '.', '!', '?', '\r' }), this, Start, Length);
        }

        public TextRange Words(int Start = -1, int Length = -1)
        {
            return Pick(Split(new[] { ' ', '\r', '\n', '\t' }), this, Start, Length);
        }
    }

    public class TextFrame
    {
        public TextRange TextRange = new TextRange();
        public MsoTextOrientation Orientation = MsoTextOrientation.msoTextOrientationHorizontal;
        public MsoVerticalAnchor VerticalAnchor = MsoVerticalAnchor.msoAnchorTop;
        public MsoTriState HasText { get { return string.IsNullOrEmpty(TextRange.Text) ? MsoTriState.msoFalse : MsoTriState.msoTrue; } }
    }

    public class FillFormat
    {
        public MsoFillType Type = MsoFillType.msoFillSolid;
        public MsoTriState Visible = MsoTriState.msoTrue;
        public ColorFormat ForeColor = new ColorFormat();
        public ColorFormat BackColor = new ColorFormat();
        public MsoGradientColorType GradientColorType = MsoGradientColorType.msoGradientColorMixed;
        public MsoGradientStyle GradientStyle = MsoGradientStyle.msoGradientMixed;
        public int GradientVariant;
        public MsoPresetGradientType PresetGradientType = MsoPresetGradientType.msoPresetGradientMixed;
        public MsoPatternType Pattern = MsoPatternType.msoPatternMixed;
        public string TextureName = "";
        public float TextureHorizontalScale = 1;
        public float TextureVerticalScale = 1;
        public float TextureOffsetX;
        public float TextureOffsetY;
        public float Transparency;
    }

    public class LineFormat
    {
        public MsoTriState Visible = MsoTriState.msoTrue;
        public ColorFormat ForeColor = new ColorFormat();
        public ColorFormat BackColor = new ColorFormat();
        public float Weight = 0.75f;
        public MsoLineDashStyle DashStyle = MsoLineDashStyle.msoLineSolid;
        public MsoLineStyle Style = MsoLineStyle.msoLineSingle;
        public MsoArrowheadStyle BeginArrowheadStyle = MsoArrowheadStyle.msoArrowheadNone;
        public MsoArrowheadStyle EndArrowheadStyle = MsoArrowheadStyle.msoArrowheadNone;
        public int BeginArrowheadLength = 2;
        public int BeginArrowheadWidth = 2;
        public int EndArrowheadLength = 2;
        public int EndArrowheadWidth = 2;
    }

    public class ShadowFormat
    {
        public MsoTriState Visible = MsoTriState.msoFalse;
        public MsoShadowType Type = MsoShadowType.msoShadowMixed;
        public ColorFormat ForeColor = new ColorFormat();
    }

    public class ThreeDFormat
    {
        public MsoTriState Visible = MsoTriState.msoFalse;
        public MsoPresetThreeDFormat PresetThreeDFormat = MsoPresetThreeDFormat.msoPresetThreeDFormatMixed;
        public MsoPresetCamera PresetCamera = MsoPresetCamera.msoPresetCameraMixed;
    }

    public class PictureFormat
    {
        public MsoPictureColorType ColorType = MsoPictureColorType.msoPictureAutomatic;
        public float CropBottom;
        public float CropTop;
        public float CropLeft;
        public float CropRight;
    }

    public class LinkFormat
    {
        public string SourceFullName = "";
    }

    public class ConnectorFormat
    {
        public MsoConnectorType Type = MsoConnectorType.msoConnectorStraight;
        public Shape BeginConnectedShape;
        public Shape EndConnectedShape;
        public MsoTriState BeginConnected { get { return BeginConnectedShape != null ? MsoTriState.msoTrue : MsoTriState.msoFalse; } }
        public MsoTriState EndConnected { get { return EndConnectedShape != null ? MsoTriState.msoTrue : MsoTriState.msoFalse; } }
    }

    public partial class PlaceholderFormat
    {
        public PpPlaceholderType Type = PpPlaceholderType.ppPlaceholderObject;
    }

    public class PlaySettings
    {
        public MsoTriState PlayOnEntry = MsoTriState.msoFalse;
        public MsoTriState HideWhileNotPlaying = MsoTriState.msoFalse;
        public MsoTriState LoopUntilStopped = MsoTriState.msoFalse;
    }

    public class SoundEffect
    {
        public string Name = "";
    }

    public class AnimationSettings
    {
        public MsoTriState Animate = MsoTriState.msoFalse;
        public int AnimationOrder;
        public PpEntryEffect EntryEffect = PpEntryEffect.ppEffectNone;
        public PpAdvanceMode AdvanceMode = PpAdvanceMode.ppAdvanceOnClick;
        public float AdvanceTime;
        public PpAfterEffect AfterEffect = PpAfterEffect.ppAfterEffectNothing;
        public PpTextLevelEffect TextLevelEffect = PpTextLevelEffect.ppAnimateLevelNone;
        public PpTextUnitEffect TextUnitEffect = PpTextUnitEffect.ppAnimateByParagraph;
        public PlaySettings PlaySettings = new PlaySettings();
        public SoundEffect SoundEffect = new SoundEffect();
    }

    public class ActionSetting
    {
        public PpActionType Action = PpActionType.ppActionNone;
        public Hyperlink Hyperlink = new Hyperlink();
        public string Run = "";
    }

    /// <summary>The click and mouse-over actions, indexed by PpMouseActivation.</summary>
    public class ActionSettings
    {
        private readonly ActionSetting click = new ActionSetting();
        private readonly ActionSetting over = new ActionSetting();
        public ActionSetting this[PpMouseActivation index] { get { return index == PpMouseActivation.ppMouseOver ? over : click; } }
    }

    public class MediaFormat
    {
        public int StartPoint;
        public int EndPoint;
        public float Volume = 1;
    }

    public class TextEffectFormat
    {
        public string Text = "";
        public MsoPresetTextEffect PresetTextEffect = MsoPresetTextEffect.msoTextEffectMixed;
        public MsoPresetTextEffectShape PresetShape = MsoPresetTextEffectShape.msoTextEffectShapeMixed;
    }

    public class OLEFormat
    {
        /// <summary>The embedded object (for a chart, the chart a test put in).</summary>
        public dynamic Object;
        public string ProgID = "";
    }

    public class Cell
    {
        public Shape Shape = new Shape();
    }

    public class Row
    {
        public float Height;
        public List<Cell> Cells = new List<Cell>();
    }

    public class Column
    {
        public float Width;
    }

    public class Rows : OfficeList<Row> { }
    public class Columns : OfficeList<Column> { }

    public class TableStyle
    {
        public string Name = "";
        public string Id = "";
    }

    public partial class Table
    {
        public Rows Rows = new Rows();
        public Columns Columns = new Columns();
        public TableStyle Style = new TableStyle();
        public Cell Cell(int Row, int Column) { return Rows[Row].Cells[Column - 1]; }
    }

    public class ShapeNode { }
    public class ShapeNodes : OfficeList<ShapeNode> { }

    /// <summary>A node of an organisation chart diagram.</summary>
    public class DiagramNode
    {
        public Shape TextShape = new Shape();
        public DiagramNodeChildren Children = new DiagramNodeChildren();
        internal DiagramNodes Owner;
        internal DiagramNode Parent;

        /// <summary>Adds a child node below this one (a test builds its chart with this).</summary>
        public DiagramNode AddChildNode(string text)
        {
            DiagramNode child = new DiagramNode { Parent = this, Owner = Owner };
            child.TextShape.TextFrame.TextRange.Text = text;
            Children.Add(child);
            if (Owner != null) Owner.Add(child);
            return child;
        }

        public DiagramNode NextNode()
        {
            DiagramNodeChildren siblings = Parent.Children;
            return siblings[siblings.IndexOf(this) + 1];
        }

        public DiagramNode PrevNode()
        {
            DiagramNodeChildren siblings = Parent.Children;
            return siblings[siblings.IndexOf(this) - 1];
        }
    }

    public class DiagramNodeChildren : OfficeList<DiagramNode>
    {
        internal int IndexOf(DiagramNode node) { return items.IndexOf(node) + 1; }
    }

    public class DiagramNodes : OfficeList<DiagramNode> { }

    public class Diagram
    {
        public MsoDiagramType Type = MsoDiagramType.msoDiagramOrgChart;
        public DiagramNodes Nodes = new DiagramNodes();

        /// <summary>Adds the top node (a test builds its chart with this).</summary>
        public DiagramNode AddRoot(string text)
        {
            DiagramNode root = new DiagramNode { Owner = Nodes };
            root.TextShape.TextFrame.TextRange.Text = text;
            Nodes.Add(root);
            return root;
        }
    }

    public class Shape
    {
        public string Name = "";
        public string AlternativeText = "";
        public int Id;
        public MsoShapeType Type = MsoShapeType.msoAutoShape;
        public MsoAutoShapeType AutoShapeType = MsoAutoShapeType.msoShapeRectangle;
        public float Left, Top, Width, Height, Rotation;
        public int ZOrderPosition;
        public MsoTriState Visible = MsoTriState.msoTrue;
        public TextFrame TextFrame = new TextFrame();
        public TextFrame2 TextFrame2 = new TextFrame2();
        public MsoTriState HasTextFrame = MsoTriState.msoTrue;
        public SmartArt SmartArt;
        public Chart Chart;
        public Diagram Diagram;
        public Table Table;
        public FillFormat Fill = new FillFormat();
        public LineFormat Line = new LineFormat();
        public ShadowFormat Shadow = new ShadowFormat();
        public ThreeDFormat ThreeD = new ThreeDFormat();
        public PictureFormat PictureFormat = new PictureFormat();
        public LinkFormat LinkFormat = new LinkFormat();
        public ConnectorFormat ConnectorFormat = new ConnectorFormat();
        public MsoTriState Connector = MsoTriState.msoFalse;
        public PlaceholderFormat PlaceholderFormat = new PlaceholderFormat();
        public AnimationSettings AnimationSettings = new AnimationSettings();
        public ActionSettings ActionSettings = new ActionSettings();
        public MediaFormat MediaFormat = new MediaFormat();
        public PpMediaType MediaType = PpMediaType.ppMediaTypeOther;
        public TextEffectFormat TextEffect = new TextEffectFormat();
        public OLEFormat OLEFormat = new OLEFormat();
        public ShapeRange GroupItems = new ShapeRange();
        public ShapeNodes Nodes = new ShapeNodes();

        public bool Selected;
        /// <summary>The shape last copied to the clipboard.</summary>
        public static Shape Clipboard;
        /// <summary>The slide's shapes the shape sits in (set by Shapes.Add); Ungroup puts the members there.</summary>
        internal Shapes Owner;

        public void Select(MsoTriState Replace = MsoTriState.msoTrue) { Selected = true; }
        public void Copy() { Clipboard = this; }

        public void ScaleHeight(float Factor, MsoTriState RelativeToOriginalSize, MsoScaleFrom fScale = MsoScaleFrom.msoScaleFromTopLeft)
        {
            Height = RelativeToOriginalSize == MsoTriState.msoFalse ? Height * Factor : OriginalHeight * Factor;
        }

        public void ScaleWidth(float Factor, MsoTriState RelativeToOriginalSize, MsoScaleFrom fScale = MsoScaleFrom.msoScaleFromTopLeft)
        {
            Width = RelativeToOriginalSize == MsoTriState.msoFalse ? Width * Factor : OriginalWidth * Factor;
        }

        /// <summary>The size the picture or object had when inserted.</summary>
        public float OriginalWidth, OriginalHeight;

        /// <summary>Breaks a group into its members, which take its place among the slide's shapes.</summary>
        public ShapeRange Ungroup()
        {
            if (Type != MsoShapeType.msoGroup) throw new System.Runtime.InteropServices.COMException("This member can only be accessed for a group.");
            ShapeRange members = GroupItems;
            if (Owner != null) Owner.Replace(this, members);
            return members;
        }

        public MsoTriState HasSmartArt { get { return SmartArt != null ? MsoTriState.msoTrue : MsoTriState.msoFalse; } }
        public MsoTriState HasChart { get { return Chart != null ? MsoTriState.msoTrue : MsoTriState.msoFalse; } }
        public MsoTriState HasDiagram { get { return Diagram != null ? MsoTriState.msoTrue : MsoTriState.msoFalse; } }
        public MsoTriState HasTable { get { return Table != null ? MsoTriState.msoTrue : MsoTriState.msoFalse; } }
    }

    public class ChartTitle
    {
        public string Text = "";
        public string Caption { get { return Text; } set { Text = value; } }
    }

    public class DataLabel
    {
        public XlDataLabelPosition Position = XlDataLabelPosition.xlLabelPositionCenter;
        public bool ShowValue;
        public string Text = "";
    }

    public class ChartFormat
    {
        public FillFormat Fill = new FillFormat();
        public LineFormat Line = new LineFormat();
    }

    public class ChartArea
    {
        public ChartFormat Format = new ChartFormat();
        public FillFormat Fill { get { return Format.Fill; } }
    }

    public class DataLabels : OfficeList<DataLabel>
    {
        public bool ShowValue;
        public XlDataLabelPosition Position = XlDataLabelPosition.xlLabelPositionCenter;
    }

    public class Point
    {
        public ChartFormat Format = new ChartFormat();
        public bool HasDataLabel;
        public DataLabel DataLabel = new DataLabel();
    }

    public class Series
    {
        public string Name = "";
        public MsoTriState ChartTypeSet = MsoTriState.msoFalse;
        public XlChartType ChartType = XlChartType.xlColumnClustered;
        public XlBarShape BarShape = XlBarShape.xlBox;
        public XlAxisGroup AxisGroup = XlAxisGroup.xlPrimary;
        public bool HasDataLabels;
        public DataLabels DataLabelList = new DataLabels();

        /// <summary>One data label (1-based) or all of them, returned as object as PowerPoint does.</summary>
        public object DataLabels(object Index = null)
        {
            if (Index == null) return DataLabelList;
            return DataLabelList[Index];
        }
        public List<Point> PointList = new List<Point>();

        /// <summary>A point of the series (1-based), or all of them when no index is given.</summary>
        public object Points(object Index = null)
        {
            if (Index == null) return PointList;
            return PointList[Convert.ToInt32(Index) - 1];
        }

        public object XValues = new object[0];
        public object Values = new object[0];
    }

    public class SeriesCollection : OfficeList<Series>
    {
        public Series Item(object Index) { return this[Index]; }
    }

    public class AxisTitle
    {
        public string Text = "";
        public string Caption { get { return Text; } set { Text = value; } }
    }

    public class Axis
    {
        public XlAxisType Type = XlAxisType.xlValue;
        public XlAxisGroup AxisGroup = XlAxisGroup.xlPrimary;
        public double Width;
        public bool HasTitle;
        public AxisTitle AxisTitle = new AxisTitle();
        public double MinimumScale;
        public double MaximumScale = 100;
        public double MajorUnit = 10;
        public bool MinimumScaleIsAuto = true;
        public bool MaximumScaleIsAuto = true;
    }

    /// <summary>A chart (an interface, as in PowerPoint, so that a shape can be cast to it); ChartObject holds one.</summary>
    public interface Chart
    {
        XlChartType ChartType { get; set; }
        bool HasTitle { get; set; }
        bool HasLegend { get; set; }
        ChartTitle ChartTitle { get; }
        ChartArea ChartArea { get; }
        string Title { get; }
        dynamic Application { get; }
        dynamic SeriesCollection(object Index = null);
        dynamic Axes(object Type = null, XlAxisGroup AxisGroup = XlAxisGroup.xlPrimary);
    }

    public class ChartObject : Chart
    {
        public XlChartType ChartType { get; set; } = XlChartType.xlColumnClustered;
        public bool HasTitle { get; set; }
        public bool HasLegend { get; set; }
        public ChartTitle ChartTitle { get; } = new ChartTitle();
        public ChartArea ChartArea { get; } = new ChartArea();
        public SeriesCollection Series = new SeriesCollection();
        public List<Axis> AxisList = new List<Axis>();
        /// <summary>The application the chart's data sits in, when a test gives one.</summary>
        public dynamic Application { get; set; }

        public string Title { get { return ChartTitle.Text; } }

        /// <summary>One series (1-based) or the whole collection, returned as object as PowerPoint does.</summary>
        public dynamic SeriesCollection(object Index = null)
        {
            if (Index == null) return Series;
            return Series[Index];
        }

        /// <summary>The axis of that type and group, or all axes when no type is given.</summary>
        public dynamic Axes(object Type = null, XlAxisGroup AxisGroup = XlAxisGroup.xlPrimary)
        {
            if (Type == null) return AxisList;
            foreach (Axis axis in AxisList)
                if ((int)axis.Type == Convert.ToInt32(Type) && axis.AxisGroup == AxisGroup) return axis;
            throw new System.Runtime.InteropServices.COMException("The chart has no such axis.");
        }
    }
}
