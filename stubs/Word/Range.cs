// Stand-in for the Word object model (Microsoft.Office.Interop.Word): Range, Words, Font,
// ParagraphFormat, Borders and Shading, read from and written to the characters of a story.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.Office.Interop.Word
{
    public class Range
    {
        internal readonly Story Story;
        internal Anchor Anchor;

        internal Range(Story story, int start, int end)
        {
            Story = story;
            Anchor = new Anchor { Start = start, End = end };
        }

        public int Start { get { return Anchor.Start; } set { Anchor.Start = value; } }
        public int End { get { return Anchor.End; } set { Anchor.End = value; } }
        public Document Document { get { return Story.Document; } }

        /// <summary>Setting the text replaces it; with tracking on in the main text the old text
        /// stays as a deletion and the new text is marked as an insertion.</summary>
        public string Text
        {
            get { return Story.Text.Substring(Start, End - Start); }
            set
            {
                value = value ?? "";
                Document document = Story.Document;
                if (document != null && document.TrackRevisions && Story == document.MainStory)
                {
                    if (End > Start) document.Revisions.Track(WdRevisionType.wdRevisionDelete, Start, End);
                    int at = End;
                    Story.Splice(at, at, value);
                    if (value.Length > 0) document.Revisions.Track(WdRevisionType.wdRevisionInsert, at, at + value.Length);
                    End = at + value.Length;
                    return;
                }
                int start = Start;
                Story.Splice(Start, End, value);
                Start = start;
                End = start + value.Length;
            }
        }

        internal IEnumerable<CharProps> Chars
        {
            get { for (int i = Start; i < End; i++) yield return Story.Props[i]; }
        }

        /// <summary>The highlight of the characters: one colour when they agree, wdUndefined
        /// when they differ.</summary>
        public WdColorIndex HighlightColorIndex
        {
            get
            {
                List<CharProps> chars = Chars.ToList();
                if (chars.Count == 0) return WdColorIndex.wdAuto;
                return chars.All(c => c.Highlight == chars[0].Highlight) ? chars[0].Highlight : (WdColorIndex)WdConstants.wdUndefined;
            }
            set { foreach (CharProps c in Chars) c.Highlight = value; }
        }

        public Words Words { get { return new Words(this); } }
        public Paragraphs Paragraphs { get { return new Paragraphs(Story, Start, End); } }
        public Font Font { get { return new Font(this); } }
        public ParagraphFormat ParagraphFormat { get { return new ParagraphFormat(Story, Start, End); } }
        public Borders Borders { get { return new Borders(Chars.Select(c => c.CharBorders).ToList()); } }
        public Fields Fields { get { return new Fields(Story.Document, Start, End); } }
        public ListFormat ListFormat { get { return new ListFormat(Story, Start, End); } }
        public ListParagraphs ListParagraphs { get { return new ListParagraphs(Story, Start, End); } }

        /// <summary>The footnote options of the section the range is in.</summary>
        public FootnoteOptions FootnoteOptions
        {
            get { return Story.Document.Sections.SectionAt(Start).FootnoteOptions; }
        }

        /// <summary>The style of the paragraph the range starts in; setting it styles every
        /// paragraph the range touches.</summary>
        public object Style
        {
            get { return Story.ParagraphAt(Start).Para.Style; }
            set { foreach (Paragraph p in Paragraphs) p.Mark.Para.Style = (Style)value; }
        }

        public void Select()
        {
            Story.Document.Application.Selection.Set(Story, Start, End);
        }

        public Range Next() { return Step(WdUnits.wdWord, 1); }
        public Range Next(ref object Unit) { return Step(UnitOf(Unit), 1); }
        public Range Next(ref object Unit, ref object Count) { return Step(UnitOf(Unit), CountOf(Count)); }
        public Range Previous() { return Step(WdUnits.wdWord, -1); }
        public Range Previous(ref object Unit) { return Step(UnitOf(Unit), -1); }
        public Range Previous(ref object Unit, ref object Count) { return Step(UnitOf(Unit), -CountOf(Count)); }

        private static WdUnits UnitOf(object unit)
        {
            return unit is WdUnits ? (WdUnits)unit : unit is int ? (WdUnits)(int)unit : WdUnits.wdWord;
        }

        private static int CountOf(object count)
        {
            return count is int ? (int)count : 1;
        }

        /// <summary>The unit count units after the range (or before it, for a negative count);
        /// null when the story has none there, as Word returns Nothing.</summary>
        private Range Step(WdUnits unit, int count)
        {
            List<int[]> units = Story.Units(unit);
            if (count > 0)
            {
                List<int[]> after = units.Where(u => u[0] >= End).ToList();
                return after.Count >= count ? new Range(Story, after[count - 1][0], after[count - 1][1]) : null;
            }
            List<int[]> before = units.Where(u => u[1] <= Start).ToList();
            return before.Count >= -count ? new Range(Story, before[before.Count + count][0], before[before.Count + count][1]) : null;
        }
    }

    public class Words : IEnumerable
    {
        private readonly List<Range> items;

        internal Words(Range range)
        {
            items = range.Story.Words().Where(w => w[1] > range.Start && w[0] < range.End)
                .Select(w => new Range(range.Story, Math.Max(w[0], range.Start), Math.Min(w[1], range.End))).ToList();
        }

        public int Count { get { return items.Count; } }
        public Range this[int index] { get { return items[index - 1]; } }
        public IEnumerator GetEnumerator() { return items.GetEnumerator(); }
    }

    public interface _Font
    {
        string Name { get; set; }
        float Size { get; set; }
        int Bold { get; set; }
        int Italic { get; set; }
        int SmallCaps { get; set; }
        int Subscript { get; set; }
        int Superscript { get; set; }
        WdUnderline Underline { get; set; }
        WdColor Color { get; set; }
        WdColorIndex ColorIndex { get; set; }
    }

    /// <summary>Reads a property of every character of the range: one value when they agree,
    /// wdUndefined (or an empty name) when they differ. Setting writes every character; with
    /// tracking on in the main text the change is recorded as a formatting revision.</summary>
    public partial class Font : _Font
    {
        private readonly Range range;
        private readonly List<CharProps> fixedChars;

        internal Font(Range range) { this.range = range; }
        internal Font(CharProps props) { fixedChars = new List<CharProps> { props }; }

        private List<CharProps> Chars
        {
            get { return fixedChars ?? range.Chars.ToList(); }
        }

        private T Get<T>(Func<CharProps, T> read, T undefined)
        {
            List<CharProps> chars = Chars;
            if (chars.Count == 0) return read(range.Story.PropsAt(range.Start));
            T first = read(chars[0]);
            return chars.All(c => Equals(read(c), first)) ? first : undefined;
        }

        private void Set(Action<CharProps> write)
        {
            foreach (CharProps c in Chars) write(c);
            if (range != null && range.Document != null && range.Document.TrackRevisions && range.Story == range.Document.MainStory && range.End > range.Start)
            {
                range.Document.Revisions.Track(WdRevisionType.wdRevisionProperty, range.Start, range.End);
            }
        }

        private const int Undefined = (int)WdConstants.wdUndefined;

        public string Name { get { return Get(c => c.FontName, ""); } set { Set(c => c.FontName = value); } }
        public float Size { get { return Get(c => c.Size, (float)Undefined); } set { Set(c => c.Size = value); } }
        public int Bold { get { return Get(c => c.Bold, Undefined); } set { Set(c => c.Bold = value); } }
        public int Italic { get { return Get(c => c.Italic, Undefined); } set { Set(c => c.Italic = value); } }
        public int SmallCaps { get { return Get(c => c.SmallCaps, Undefined); } set { Set(c => c.SmallCaps = value); } }
        public int Subscript { get { return Get(c => c.Subscript, Undefined); } set { Set(c => c.Subscript = value); } }
        public int Superscript { get { return Get(c => c.Superscript, Undefined); } set { Set(c => c.Superscript = value); } }
        public WdUnderline Underline { get { return Get(c => c.Underline, (WdUnderline)Undefined); } set { Set(c => c.Underline = value); } }
        public WdColor Color { get { return Get(c => c.Color, (WdColor)Undefined); } set { Set(c => c.Color = value); } }
        public WdColorIndex ColorIndex { get { return Get(c => c.ColorIndex, (WdColorIndex)Undefined); } set { Set(c => c.ColorIndex = value); } }
    }

    public interface _ParagraphFormat
    {
        WdParagraphAlignment Alignment { get; set; }
        float FirstLineIndent { get; set; }
        float SpaceBefore { get; set; }
        Borders Borders { get; }
        Shading Shading { get; }
    }

    /// <summary>The paragraph properties of the paragraphs a range touches, read from the first
    /// and written to all.</summary>
    public class ParagraphFormat : _ParagraphFormat
    {
        private readonly List<ParaProps> paragraphs;

        internal ParagraphFormat(Story story, int start, int end)
        {
            paragraphs = new Paragraphs(story, start, end).Items.Select(p => p.Mark.Para).ToList();
            if (paragraphs.Count == 0) paragraphs.Add(story.ParagraphAt(start).Para);
        }

        public WdParagraphAlignment Alignment { get { return paragraphs[0].Alignment; } set { paragraphs.ForEach(p => p.Alignment = value); } }
        public float FirstLineIndent { get { return paragraphs[0].FirstLineIndent; } set { paragraphs.ForEach(p => p.FirstLineIndent = value); } }
        public float SpaceBefore { get { return paragraphs[0].SpaceBefore; } set { paragraphs.ForEach(p => p.SpaceBefore = value); } }
        public Borders Borders { get { return new Borders(paragraphs.Select(p => p.Borders).ToList()); } }
        public Shading Shading { get { return paragraphs[0].Shading; } }
    }

    public class Borders
    {
        private readonly List<Dictionary<WdBorderType, Border>> owners;

        internal Borders(List<Dictionary<WdBorderType, Border>> owners) { this.owners = owners; }

        public Border this[WdBorderType index]
        {
            get
            {
                return new Border(owners.Select(o =>
                {
                    Border b;
                    if (!o.TryGetValue(index, out b)) { b = new Border(); o[index] = b; }
                    return b;
                }).ToList());
            }
        }
    }

    /// <summary>A border side; read from the first owner it covers, written to all of them.</summary>
    public class Border
    {
        private readonly List<Border> targets;
        private bool visible;
        private WdColor color = WdColor.wdColorAutomatic;
        private WdLineWidth lineWidth;

        internal Border() { }
        internal Border(List<Border> targets) { this.targets = targets; }

        internal Border Copy() { return (Border)MemberwiseClone(); }

        private Border First { get { return targets == null ? this : targets.Count > 0 ? targets[0] : new Border(); } }
        private IEnumerable<Border> All { get { return targets ?? new List<Border> { this }; } }

        public bool Visible
        {
            get { return targets == null ? visible : targets.Count > 0 && targets.All(t => t.visible); }
            set { foreach (Border b in All) b.visible = value; }
        }
        public WdColor Color { get { return First.color; } set { foreach (Border b in All) b.color = value; } }
        public WdLineWidth LineWidth { get { return First.lineWidth; } set { foreach (Border b in All) b.lineWidth = value; } }
    }

    public class Shading
    {
        public WdColor BackgroundPatternColor { get; set; } = WdColor.wdColorAutomatic;
        public WdColor ForegroundPatternColor { get; set; } = WdColor.wdColorAutomatic;
        public WdTextureIndex Texture { get; set; }

        internal Shading Copy() { return (Shading)MemberwiseClone(); }
    }
}
