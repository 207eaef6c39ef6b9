// Stands in for the members of Access's object model (Microsoft.Office.Interop.Access and its DAO) that
// the project exams' graders (ExcelGrader) read, beside the Access stand-in in stubs/Access: an open
// datasheet as the form it is, a form's or report's sections by number, a report's sort on load, the control interfaces
// (TextBox, ComboBox, Label, Image, PageBreak) with the properties the graders read, and a table's
// record count. A test sets them.
namespace Microsoft.Office.Interop.Access
{
    /// <summary>Access hands an open datasheet out as a form.</summary>
    public partial class Datasheet : Form
    {
    }

    public partial class Design
    {
        /// <summary>The sections by number, as Section(n) reaches them.</summary>
        public Sections Section
        {
            get { return new Sections(this); }
        }
    }

    public partial class Report
    {
        public bool OrderByOnLoad { get; set; }
    }

    public interface _Section
    {
        Controls Controls { get; }
        byte ForceNewPage { get; set; }
        short Height { get; set; }
    }

    public partial class Section : _Section
    {
        public byte ForceNewPage { get; set; }

        Controls _Section.Controls
        {
            get { return Controls; }
        }
    }

    public interface TextBox
    {
        string ControlSource { get; set; }
        string DefaultValue { get; set; }
        short Top { get; set; }
        short Height { get; set; }
    }

    public partial class TextBoxClass : TextBox
    {
        public string DefaultValue { get; set; } = "";
    }

    public interface ComboBox
    {
        string ControlSource { get; set; }
        string RowSource { get; set; }
        short ColumnCount { get; set; }
        string ColumnWidths { get; set; }
        bool LimitToList { get; set; }
    }

    public partial class ComboBoxClass : ComboBox
    {
        public string ColumnWidths { get; set; } = "";
        public bool LimitToList { get; set; }
        public short Left { get; set; }
    }

    public interface Label
    {
        string Caption { get; set; }
        string FontName { get; set; }
    }

    public partial class LabelClass : Label
    {
        public short Left { get; set; }
        public short Width { get; set; }
    }

    public interface Image
    {
        string Name { get; set; }
        string Picture { get; set; }
        short Left { get; set; }
        short Top { get; set; }
        short Width { get; set; }
        short Height { get; set; }
    }

    public partial class ImageClass : Image
    {
        public short Left { get; set; }
        public short Top { get; set; }
        public short Width { get; set; }
        public short Height { get; set; }
    }

    public interface PageBreak
    {
        short Section { get; set; }
    }

    public partial class PageBreakClass : PageBreak
    {
        /// <summary>The number of the section the page break is in.</summary>
        public short Section { get; set; }
    }
}

namespace Microsoft.Office.Interop.Access.Dao
{
    public partial class TableDef
    {
        /// <summary>The number of records in the table.</summary>
        public int RecordCount
        {
            get { return Rows.Rows.Count; }
        }
    }
}
