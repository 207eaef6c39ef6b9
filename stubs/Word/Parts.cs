// Stand-in for the Word object model (Microsoft.Office.Interop.Word): paragraphs, sections and
// page setup, notes, revisions, fields and mail merge, tables and styles, lists, inline shapes,
// subdocuments, bibliography sources and bookmarks, all read from the document's own state.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml.Linq;

namespace Microsoft.Office.Interop.Word
{
    public class Paragraphs : IEnumerable
    {
        internal readonly List<Paragraph> Items;

        internal Paragraphs(Story story, int start, int end)
        {
            Items = story.Paragraphs().Where(p => p[1] > start && p[0] < end || p[0] == start)
                .Select(p => new Paragraph(story, p[0], p[1])).ToList();
        }

        public int Count { get { return Items.Count; } }
        public Paragraph this[int index] { get { return Items[index - 1]; } }
        public IEnumerator GetEnumerator() { return Items.GetEnumerator(); }
    }

    public partial class Paragraph
    {
        private readonly Story story;
        private readonly int start, end;

        internal Paragraph(Story story, int start, int end)
        {
            this.story = story;
            this.start = start;
            this.end = end;
        }

        internal CharProps Mark { get { return story.PropsAt(end - 1); } }
        public Range Range { get { return new Range(story, start, end); } }
        public ParagraphFormat Format { get { return new ParagraphFormat(story, start, end); } }
        public Shading Shading { get { return Mark.Para.Shading; } }
        public float SpaceBefore { get { return Mark.Para.SpaceBefore; } set { Mark.Para.SpaceBefore = value; } }
    }

    /// <summary>Sections are the stretches between section breaks (the character \f).</summary>
    public class Sections : IEnumerable
    {
        private readonly Document document;
        private readonly List<Section> items = new List<Section>();

        internal Sections(Document document) { this.document = document; }

        private List<int[]> Bounds()
        {
            string text = document.MainStory.Text;
            List<int[]> bounds = new List<int[]>();
            int sectionStart = 0;
            for (int i = 0; i < text.Length; i++)
            {
                if (text[i] == '\f') { bounds.Add(new[] { sectionStart, i + 1 }); sectionStart = i + 1; }
            }
            bounds.Add(new[] { sectionStart, text.Length });
            while (items.Count < bounds.Count) items.Add(new Section(document));
            return bounds;
        }

        public int Count { get { return Bounds().Count; } }

        public Section this[int index]
        {
            get
            {
                int[] b = Bounds()[index - 1];
                Section section = items[index - 1];
                section.Start = b[0];
                section.End = b[1];
                return section;
            }
        }

        internal Section SectionAt(int position)
        {
            List<int[]> bounds = Bounds();
            int i = bounds.FindIndex(b => position < b[1]);
            return this[i < 0 ? bounds.Count : i + 1];
        }

        public IEnumerator GetEnumerator()
        {
            for (int i = 1; i <= Count; i++) yield return this[i];
        }
    }

    public partial class Section
    {
        private readonly Document document;
        private readonly Dictionary<WdHeaderFooterIndex, HeaderFooter> headers = new Dictionary<WdHeaderFooterIndex, HeaderFooter>();
        private readonly Dictionary<WdHeaderFooterIndex, HeaderFooter> footers = new Dictionary<WdHeaderFooterIndex, HeaderFooter>();
        internal int Start, End;

        internal Section(Document document)
        {
            this.document = document;
            PageSetup = new PageSetup();
            FootnoteOptions = new FootnoteOptions(document);
        }

        public Range Range { get { return new Range(document.MainStory, Start, End); } }
        public PageSetup PageSetup { get; }
        public FootnoteOptions FootnoteOptions { get; }

        public HeaderFooter get_Headers(WdHeaderFooterIndex Index) { return Part(headers, Index); }
        public HeaderFooter get_Footers(WdHeaderFooterIndex Index) { return Part(footers, Index); }

        private HeaderFooter Part(Dictionary<WdHeaderFooterIndex, HeaderFooter> parts, WdHeaderFooterIndex index)
        {
            HeaderFooter part;
            if (!parts.TryGetValue(index, out part)) { part = new HeaderFooter(document); parts[index] = part; }
            return part;
        }
    }

    public class HeaderFooter
    {
        private readonly Story story;
        internal HeaderFooter(Document document) { story = new Story(document, "\r"); }
        public Range Range { get { return new Range(story, 0, story.Text.Length); } }
    }

    /// <summary>Letter-size portrait page by default, in points.</summary>
    public partial class PageSetup
    {
        public WdOrientation Orientation { get; set; }
        public float PageWidth { get; set; } = 612f;
        public float PageHeight { get; set; } = 792f;
        public WdSectionStart SectionStart { get; set; } = WdSectionStart.wdSectionNewPage;
        public WdVerticalAlignment VerticalAlignment { get; set; }
        public TextColumns TextColumns { get; } = new TextColumns();
    }

    public class TextColumns
    {
        private int count = 1;
        public int Count { get { return count; } }
        public void SetCount(int NumColumns) { count = NumColumns; }
    }

    /// <summary>Note numbering of one section; it follows the document's footnote numbering until
    /// set for the section.</summary>
    public class FootnoteOptions
    {
        private readonly Document document;
        private WdNoteNumberStyle? numberStyle;
        internal FootnoteOptions(Document document) { this.document = document; }
        public WdNoteNumberStyle NumberStyle
        {
            get { return numberStyle ?? document.Footnotes.NumberStyle; }
            set { numberStyle = value; }
        }
    }

    /// <summary>A note: its reference mark (\u0002) in the main text and its own text.</summary>
    public class Note
    {
        internal readonly Anchor Mark;
        private readonly Story text;
        private readonly Document document;

        internal Note(Document document, Anchor mark, string noteText)
        {
            this.document = document;
            Mark = mark;
            text = new Story(document, noteText ?? "");
        }

        public Range Reference { get { return new Range(document.MainStory, Mark.Start, Mark.End); } }
        public Range Range { get { return new Range(text, 0, text.Text.Length); } }
    }

    public class Footnote : Note
    {
        internal Footnote(Document document, Anchor mark, string text) : base(document, mark, text) { }
    }

    public class Endnote : Note
    {
        internal Endnote(Document document, Anchor mark, string text) : base(document, mark, text) { }
    }

    /// <summary>Notes in the order of their marks in the text.</summary>
    public class Notes<T> : IEnumerable where T : Note
    {
        private readonly Document document;
        private readonly List<T> items = new List<T>();
        private readonly Func<Document, Anchor, string, T> make;

        internal Notes(Document document, Func<Document, Anchor, string, T> make)
        {
            this.document = document;
            this.make = make;
        }

        private List<T> Live { get { return items.Where(n => n.Mark.End > n.Mark.Start).OrderBy(n => n.Mark.Start).ToList(); } }

        public int Count { get { return Live.Count; } }
        public T this[int index] { get { return Live[index - 1]; } }
        public WdNoteNumberStyle NumberStyle { get; set; }
        public IEnumerator GetEnumerator() { return Live.GetEnumerator(); }

        /// <summary>Puts the reference mark at the end of Range and gives the note Text.</summary>
        public T Add(Range Range, object Reference = null, object Text = null)
        {
            int at = Range.End;
            document.MainStory.Splice(at, at, "\u0002");
            Anchor mark = new Anchor { Start = at, End = at + 1 };
            document.MainStory.Anchors.Add(mark);
            T note = make(document, mark, Text as string);
            items.Add(note);
            return note;
        }
    }

    public class Footnotes : Notes<Footnote>
    {
        internal Footnotes(Document document) : base(document, (d, a, t) => new Footnote(d, a, t)) { }
    }

    public class Endnotes : Notes<Endnote>
    {
        internal Endnotes(Document document) : base(document, (d, a, t) => new Endnote(d, a, t)) { }
        public new WdNoteNumberStyle NumberStyle { get; set; } = WdNoteNumberStyle.wdNoteNumberStyleLowercaseRoman;
    }

    public class Revision
    {
        internal readonly Anchor Anchor;
        private readonly Document document;

        internal Revision(Document document, WdRevisionType type, Anchor anchor)
        {
            this.document = document;
            Type = type;
            Anchor = anchor;
        }

        public WdRevisionType Type { get; }
        public Range Range { get { return new Range(document.MainStory, Anchor.Start, Anchor.End); } }
    }

    /// <summary>Tracked changes in the order they stand in the text.</summary>
    public class Revisions : IEnumerable
    {
        private readonly Document document;
        private readonly List<Revision> items = new List<Revision>();

        internal Revisions(Document document) { this.document = document; }

        private List<Revision> Live { get { return items.OrderBy(r => r.Anchor.Start).ToList(); } }

        public int Count { get { return items.Count; } }
        public Revision this[int index] { get { return Live[index - 1]; } }
        public IEnumerator GetEnumerator() { return Live.GetEnumerator(); }

        internal void Track(WdRevisionType type, int start, int end)
        {
            Anchor anchor = new Anchor { Start = start, End = end };
            document.MainStory.Anchors.Add(anchor);
            items.Add(new Revision(document, type, anchor));
        }

        /// <summary>Deleted text leaves the document; inserted text and formatting stay.</summary>
        public void AcceptAll()
        {
            foreach (Revision r in Live.Where(r => r.Type == WdRevisionType.wdRevisionDelete).OrderByDescending(r => r.Anchor.Start))
            {
                document.MainStory.Splice(r.Anchor.Start, r.Anchor.End, "");
            }
            foreach (Revision r in items) document.MainStory.Anchors.Remove(r.Anchor);
            items.Clear();
        }
    }

    /// <summary>A field: its result is a stretch of the text, its code a text of its own.</summary>
    public class Field
    {
        internal readonly Anchor Result;
        private readonly Document document;
        private readonly Story code;

        internal Field(Document document, Anchor result, WdFieldType type, string code)
        {
            this.document = document;
            Result = result;
            Type = type;
            this.code = new Story(document, code ?? "");
        }

        public WdFieldType Type { get; }
        public Range Code { get { return new Range(code, 0, code.Text.Length); } }

        public void Select()
        {
            document.Application.Selection.Set(document.MainStory, Result.Start, Result.End);
        }
    }

    public class Fields : IEnumerable
    {
        private readonly Document document;
        private readonly List<Field> items;

        internal Fields(Document document, int start, int end)
        {
            this.document = document;
            items = document.AllFields.Where(f => f.Result.Start >= start && f.Result.End <= end).OrderBy(f => f.Result.Start).ToList();
        }

        public int Count { get { return items.Count; } }
        public Field this[int index] { get { return items[index - 1]; } }
        public IEnumerator GetEnumerator() { return items.GetEnumerator(); }

        /// <summary>Makes the text of Range the result of a field of Type whose code is Text.</summary>
        public Field Add(Range Range, object Type = null, object Text = null, object PreserveFormatting = null)
        {
            Anchor result = new Anchor { Start = Range.Start, End = Range.End };
            document.MainStory.Anchors.Add(result);
            Field field = new Field(document, result, Type is WdFieldType ? (WdFieldType)Type : (WdFieldType)(-1), Text as string);
            document.AllFields.Add(field);
            return field;
        }
    }

    public class MailMerge
    {
        private readonly Document document;
        internal MailMerge(Document document) { this.document = document; }

        public MailMergeDataSource DataSource { get; } = new MailMergeDataSource();

        /// <summary>The merge fields of the main document.</summary>
        public MailMergeFields Fields { get { return new MailMergeFields(document); } }

        public void OpenDataSource(string Name) { DataSource.Name = Name; }
    }

    public class MailMergeDataSource
    {
        public string Name { get; internal set; } = "";
    }

    public class MailMergeFields : IEnumerable
    {
        private readonly List<Field> items;
        internal MailMergeFields(Document document)
        {
            items = document.Fields.Cast<Field>().Where(f => f.Type == WdFieldType.wdFieldMergeField).ToList();
        }
        public int Count { get { return items.Count; } }
        public Field this[int index] { get { return items[index - 1]; } }
        public IEnumerator GetEnumerator() { return items.GetEnumerator(); }
    }

    public class Style
    {
        internal Style(string name, WdStyleType type, Style baseStyle)
        {
            NameLocal = name;
            Type = type;
            BaseStyle = baseStyle;
        }

        public string NameLocal { get; }
        public WdStyleType Type { get; }
        public object BaseStyle { get; set; }
        public Font Font { get; } = new Font(new CharProps());
    }

    public class Styles : IEnumerable
    {
        private readonly List<Style> items = new List<Style>();
        public Style this[object index] { get { return index is int ? items[(int)index - 1] : items.Find(s => s.NameLocal == (string)index); } }
        public int Count { get { return items.Count; } }
        public IEnumerator GetEnumerator() { return items.GetEnumerator(); }
        public Style Add(string Name, object Type = null)
        {
            Style style = new Style(Name, Type is WdStyleType ? (WdStyleType)Type : WdStyleType.wdStyleTypeParagraph, null);
            items.Add(style);
            return style;
        }
    }

    public partial class Table
    {
        public object Style { get; set; }
    }

    public class Tables : IEnumerable
    {
        private readonly List<Table> items = new List<Table>();
        public int Count { get { return items.Count; } }
        public Table this[int index] { get { return items[index - 1]; } }
        public IEnumerator GetEnumerator() { return items.GetEnumerator(); }
        public Table Add(Range Range, int NumRows, int NumColumns, object DefaultTableBehavior = null, object AutoFitBehavior = null)
        {
            Table table = new Table();
            table.Rows.Count = NumRows;
            table.Columns.Count = NumColumns;
            items.Add(table);
            return table;
        }
    }

    /// <summary>A list: the paragraphs that carry it, numbered by its template.</summary>
    public class List
    {
        internal readonly Story Story;
        internal readonly WdListType Type;

        internal List(Story story, WdListType type)
        {
            Story = story;
            Type = type;
            ListTemplate = new ListTemplate(type);
        }

        internal List<int[]> Bounds { get { return Story.Paragraphs().Where(p => Story.PropsAt(p[1] - 1).Para.List == this).ToList(); } }
        public ListTemplate ListTemplate { get; }
        public Range Range { get { List<int[]> b = Bounds; return new Range(Story, b[0][0], b[b.Count - 1][1]); } }
        public ListParagraphs ListParagraphs { get { return new ListParagraphs(Story, Bounds.Select(p => new Paragraph(Story, p[0], p[1])).ToList()); } }
    }

    public class Lists : IEnumerable
    {
        private readonly List<List> items;

        internal Lists(Story story)
        {
            items = story.Paragraphs().Select(p => story.PropsAt(p[1] - 1).Para.List).Where(l => l != null).Distinct().ToList();
        }

        public int Count { get { return items.Count; } }
        public List this[int index] { get { return items[index - 1]; } }
        public IEnumerator GetEnumerator() { return items.GetEnumerator(); }
    }

    public class ListParagraphs : IEnumerable
    {
        private readonly List<Paragraph> items;

        internal ListParagraphs(Story story, int start, int end)
        {
            items = new Paragraphs(story, start, end).Items.Where(p => p.Mark.Para.List != null).ToList();
        }

        internal ListParagraphs(Story story, List<Paragraph> paragraphs) { items = paragraphs; }

        public int Count { get { return items.Count; } }
        public Paragraph this[int index] { get { return items[index - 1]; } }
        public IEnumerator GetEnumerator() { return items.GetEnumerator(); }
    }

    public class ListTemplate
    {
        internal ListTemplate(WdListType type)
        {
            for (int i = 1; i <= 9; i++)
            {
                ListLevels.Levels.Add(new ListLevel
                {
                    NumberFormat = type == WdListType.wdListBullet ? "\u2022" : "%" + i + ".",
                    NumberStyle = (WdListNumberStyle)0
                });
            }
        }

        public ListLevels ListLevels { get; } = new ListLevels();
    }

    public class ListLevels : IEnumerable
    {
        internal readonly List<ListLevel> Levels = new List<ListLevel>();
        public int Count { get { return Levels.Count; } }
        public ListLevel this[int index] { get { return Levels[index - 1]; } }
        public IEnumerator GetEnumerator() { return Levels.GetEnumerator(); }
    }

    public class ListLevel
    {
        public string NumberFormat { get; set; }
        public WdListNumberStyle NumberStyle { get; set; }
        public Font Font { get; } = new Font(new CharProps());
    }

    /// <summary>The list properties of the paragraph a range starts in.</summary>
    public class ListFormat
    {
        private readonly Story story;
        private readonly int start;
        private readonly int end;

        internal ListFormat(Story story, int start, int end)
        {
            this.story = story;
            this.start = start;
            this.end = end;
        }

        private ParaProps Para { get { return story.ParagraphAt(start).Para; } }

        public WdListType ListType { get { return Para.List == null ? WdListType.wdListNoNumbering : Para.List.Type; } }
        public ListTemplate ListTemplate { get { return Para.List == null ? null : Para.List.ListTemplate; } }

        public int ListLevelNumber
        {
            get { return Para.ListLevelNumber; }
            set { foreach (Paragraph p in new Paragraphs(story, start, end)) p.Mark.Para.ListLevelNumber = value; }
        }

        /// <summary>The number of the paragraph as its level's format shows it: paragraphs of the
        /// list at the same level are counted back to the last one at a higher level.</summary>
        public string ListString
        {
            get
            {
                List list = Para.List;
                if (list == null) return "";
                int level = Para.ListLevelNumber;
                int number = 0;
                foreach (int[] itemBounds in list.Bounds)
                {
                    int itemLevel = story.PropsAt(itemBounds[1] - 1).Para.ListLevelNumber;
                    if (itemLevel < level) number = 0;
                    else if (itemLevel == level) number++;
                    if (itemBounds[0] <= start && start < itemBounds[1]) break;
                }
                ListLevel format = list.ListTemplate.ListLevels[level];
                return format.NumberFormat.Replace("%" + level, Number(number, format.NumberStyle));
            }
        }

        private static string Number(int n, WdListNumberStyle style)
        {
            switch ((int)style)
            {
                case 1: return Roman(n).ToUpperInvariant();
                case 2: return Roman(n);
                case 3: return ((char)('A' + (n - 1) % 26)).ToString();
                case 4: return ((char)('a' + (n - 1) % 26)).ToString();
                default: return n.ToString();
            }
        }

        private static string Roman(int n)
        {
            string[] tens = { "", "x", "xx", "xxx", "xl", "l", "lx", "lxx", "lxxx", "xc" };
            string[] ones = { "", "i", "ii", "iii", "iv", "v", "vi", "vii", "viii", "ix" };
            return new string('m', n / 1000) + new[] { "", "c", "cc", "ccc", "cd", "d", "dc", "dcc", "dccc", "cm" }[n / 100 % 10] + tens[n / 10 % 10] + ones[n % 10];
        }

        public void ApplyBulletDefault() { Apply(WdListType.wdListBullet); }
        public void ApplyNumberDefault() { Apply(WdListType.wdListSimpleNumbering); }
        public void ApplyOutlineNumberDefault() { Apply(WdListType.wdListOutlineNumbering); }

        private void Apply(WdListType type)
        {
            List list = new List(story, type);
            foreach (Paragraph p in new Paragraphs(story, start, end)) p.Mark.Para.List = list;
        }
    }

    public class InlineShape
    {
        public float Width { get; set; }
    }

    public class InlineShapes : IEnumerable
    {
        private readonly List<InlineShape> items = new List<InlineShape>();
        public int Count { get { return items.Count; } }
        public InlineShape this[int index] { get { return items[index - 1]; } }
        public IEnumerator GetEnumerator() { return items.GetEnumerator(); }
        public InlineShape AddPicture(string FileName, object LinkToFile = null, object SaveWithDocument = null, object Range = null)
        {
            InlineShape shape = new InlineShape();
            items.Add(shape);
            return shape;
        }
    }

    /// <summary>A subdocument: the file it comes from and its text.</summary>
    public class Subdocument
    {
        private readonly Story story;
        internal Subdocument(string name, Document source)
        {
            Name = name;
            story = new Story(source, source.MainStory.Text);
        }
        public string Name { get; }
        public Range Range { get { return new Range(story, 0, story.Text.Length); } }
    }

    public class Subdocuments : IEnumerable
    {
        private readonly List<Subdocument> items = new List<Subdocument>();
        public int Count { get { return items.Count; } }
        public Subdocument this[int index] { get { return items[index - 1]; } }
        public IEnumerator GetEnumerator() { return items.GetEnumerator(); }

        /// <summary>Brings in the document saved at Name.</summary>
        public Subdocument AddFromFile(object Name)
        {
            Document source;
            if (!_Application.Disk.TryGetValue(((string)Name).ToLowerInvariant(), out source)) throw new COMException("Sorry, we couldn't find your file.");
            Subdocument subdocument = new Subdocument((string)Name, source);
            items.Add(subdocument);
            return subdocument;
        }
    }

    public class Bibliography
    {
        public Sources Sources { get; } = new Sources();
    }

    public class Sources : IEnumerable
    {
        private readonly List<Source> items = new List<Source>();
        public int Count { get { return items.Count; } }
        public Source this[int index] { get { return items[index - 1]; } }
        public IEnumerator GetEnumerator() { return items.GetEnumerator(); }
        public void Add(string Data) { items.Add(new Source(Data)); }
    }

    /// <summary>A source as Word keeps it, an XML element with one child per field.</summary>
    public class Source
    {
        private readonly XElement xml;
        internal Source(string data) { xml = XElement.Parse(data); }
        public string XML { get { return xml.ToString(); } }
        public string get_Field(string Name)
        {
            XElement field = xml.Descendants().FirstOrDefault(e => e.Name.LocalName == Name);
            return field == null ? "" : field.Value;
        }
    }

    public class Bookmarks : IEnumerable
    {
        private readonly Document document;
        private readonly SortedDictionary<string, Anchor> items = new SortedDictionary<string, Anchor>(StringComparer.OrdinalIgnoreCase);
        internal Bookmarks(Document document) { this.document = document; }
        internal List<string> Names { get { return items.Keys.ToList(); } }
        public int Count { get { return items.Count; } }
        public IEnumerator GetEnumerator() { return items.Keys.GetEnumerator(); }
        public void Add(string Name, object Range = null)
        {
            Range range = Range as Range ?? document.Range(0, 0);
            Anchor anchor = new Anchor { Start = range.Start, End = range.End };
            document.MainStory.Anchors.Add(anchor);
            items[Name] = anchor;
        }
    }
}
