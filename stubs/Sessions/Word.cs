// Stands in for the members of Word's object model (Microsoft.Office.Interop.Word) that the
// multi-application checks (DocumentValidator) read, beside the Word stand-in in stubs/Word: a page's
// left margin, a section's headers by index, a paragraph's indent and alignment, a table's rows,
// columns and text, the document's floating shapes and a font's colour as RGB. A test sets them.
using System.Collections;
using System.Collections.Generic;

namespace Microsoft.Office.Interop.Word
{
    public partial class PageSetup
    {
        public float LeftMargin { get; set; } = 72f;
    }

    public partial class Section
    {
        /// <summary>The section's headers by index, as Headers(index) reaches them.</summary>
        public HeadersFooters Headers
        {
            get { return new HeadersFooters(this); }
        }
    }

    public class HeadersFooters
    {
        private readonly Section section;

        internal HeadersFooters(Section section)
        {
            this.section = section;
        }

        public HeaderFooter this[WdHeaderFooterIndex Index]
        {
            get { return section.get_Headers(Index); }
        }
    }

    public partial class Paragraph
    {
        public float FirstLineIndent { get { return Format.FirstLineIndent; } set { Format.FirstLineIndent = value; } }
        public WdParagraphAlignment Alignment { get { return Format.Alignment; } set { Format.Alignment = value; } }
    }

    public partial class Table
    {
        public TableRows Rows { get; } = new TableRows();
        public TableColumns Columns { get; } = new TableColumns();
        /// <summary>The table's text; a test sets it.</summary>
        public Range Range { get; set; }
    }

    public class TableRows
    {
        public int Count { get; set; }
    }

    public class TableColumns
    {
        public int Count { get; set; }
    }

    public partial class _Document
    {
        public Shapes Shapes { get; } = new Shapes();
    }

    /// <summary>The document's floating shapes (pictures and drawings not in line with the text).</summary>
    public class Shapes : IEnumerable
    {
        private readonly List<Shape> items = new List<Shape>();
        public int Count { get { return items.Count; } }
        public Shape this[object index] { get { return items[System.Convert.ToInt32(index) - 1]; } }
        public IEnumerator GetEnumerator() { return items.GetEnumerator(); }

        public Shape AddPicture(string FileName)
        {
            Shape shape = new Shape { Name = System.IO.Path.GetFileName(FileName) };
            items.Add(shape);
            return shape;
        }
    }

    public class Shape
    {
        public string Name { get; set; } = "";
    }

    public partial class Font
    {
        public ColorFormat TextColor
        {
            get { return new ColorFormat(this); }
        }
    }

    public class ColorFormat
    {
        private readonly Font font;

        internal ColorFormat(Font font)
        {
            this.font = font;
        }

        /// <summary>The colour as a number: red in the low byte (255 is red).</summary>
        public int RGB { get { return (int)font.Color; } set { font.Color = (WdColor)value; } }
    }
}
