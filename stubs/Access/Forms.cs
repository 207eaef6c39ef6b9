// Stand-in for Access forms, reports, their sections and controls (Microsoft.Office.Interop.Access):
// what a test designed, with the properties the graders read by name; members reached late-bound by
// other names are answered by LateBound from what a test put in.
using System;
using System.Collections.Generic;

namespace Microsoft.Office.Interop.Access
{
    public class Forms : NamedCollection<Form>
    {
        public void Clear()
        {
            items.Clear();
        }
    }

    public class Reports : NamedCollection<Report>
    {
        public void Clear()
        {
            items.Clear();
        }
    }

    public class Controls : NamedCollection<Control>
    {
        /// <summary>Access hands a control out as a late-bound object.</summary>
        public new dynamic this[object index]
        {
            get { return Find(index); }
        }
    }

    public partial class Section : LateBound
    {
        public Controls Controls = new Controls();
        public int BackColor { get; set; }
        public short Height { get; set; }
        public bool Visible { get; set; }
    }

    /// <summary>A form's or report's Section property as late binding reaches it: indexed by number.</summary>
    public class Sections
    {
        private readonly Design design;

        public Sections(Design design)
        {
            this.design = design;
        }

        public Section this[object index]
        {
            get { return design.get_Section(index); }
        }
    }

    /// <summary>A form or report: its sections by number (0 detail, 1 header, ...) and all its controls.</summary>
    public partial class Design : LateBound, INamed
    {
        private readonly Dictionary<int, Section> sections = new Dictionary<int, Section>();

        public string Name { get; set; }
        public string RecordSource { get; set; } = "";
        public string Picture { get; set; } = "";
        public int CurrentView { get; set; }

        public Section get_Section(object Index)
        {
            int number = Convert.ToInt32(Index);
            Section section;
            if (!sections.TryGetValue(number, out section))
            {
                section = new Section();
                sections[number] = section;
            }
            return section;
        }

        /// <summary>Every control of every section, as Access lists them in Controls.</summary>
        public Controls Controls
        {
            get
            {
                Controls all = new Controls();
                List<int> numbers = new List<int>(sections.Keys);
                numbers.Sort();
                foreach (int number in numbers)
                {
                    foreach (Control control in sections[number].Controls)
                    {
                        all.Add(control);
                    }
                }
                return all;
            }
        }
    }

    public class Form : Design
    {
        public byte DefaultView { get; set; }
        public bool FilterOnLoad { get; set; }
        public Dao.Properties Properties = new Dao.Properties();
        public string Filter { get; set; } = "";
        public string OrderBy { get; set; } = "";
        public bool OrderByOnLoad { get; set; }
        public int DatasheetAlternateBackColor { get; set; }
        public AcSplitFormPrinting SplitFormPrinting { get; set; }
    }

    public partial class Report : Design
    {
        public byte DefaultView { get; set; }
        public int Orientation { get; set; }
        public Printer Printer = new Printer();
        public GroupLevels GroupLevel = new GroupLevels();

        public GroupLevel get_GroupLevel(int Index)
        {
            return GroupLevel[Index];
        }
    }

    public class Printer
    {
        public AcPrintPaperSize PaperSize { get; set; }
        public short ItemsAcross { get; set; }
        public int ItemSizeWidth { get; set; }
        public AcPrintItemLayout ItemLayout { get; set; }
    }

    /// <summary>A report's sorting and grouping levels, 0-based.</summary>
    public class GroupLevels
    {
        private readonly List<GroupLevel> levels = new List<GroupLevel>();

        public GroupLevel this[int index]
        {
            get { return levels[index]; }
        }

        public GroupLevel Add(string controlSource)
        {
            GroupLevel level = new GroupLevel { ControlSource = controlSource };
            levels.Add(level);
            return level;
        }
    }

    public class GroupLevel
    {
        public string ControlSource { get; set; } = "";
    }

    public class FormatConditions
    {
        private readonly List<FormatCondition> conditions = new List<FormatCondition>();

        public int Count
        {
            get { return conditions.Count; }
        }

        public FormatCondition this[object index]
        {
            get { return conditions[Convert.ToInt32(index)]; }
        }

        public FormatCondition Add(AcFormatConditionOperator op, string expression1, int foreColor)
        {
            FormatCondition condition = new FormatCondition { Operator = op, Expression1 = expression1, ForeColor = foreColor };
            conditions.Add(condition);
            return condition;
        }
    }

    public class FormatCondition
    {
        public AcFormatConditionOperator Operator { get; set; }
        public string Expression1 { get; set; } = "";
        public int ForeColor { get; set; }
    }

    public class Control : LateBound, INamed
    {
        public string Name { get; set; }
        public Dao.Properties Properties = new Dao.Properties();
    }

    public partial class TextBoxClass : Control
    {
        public string ControlSource { get; set; } = "";
        public short TabIndex { get; set; }
        public string Format { get; set; } = "";
        public string FontName { get; set; } = "";
        public short FontSize { get; set; }
        public int ForeColor { get; set; }
        public byte DecimalPlaces { get; set; }
        public short Left { get; set; }
        public short Top { get; set; }
        public short Width { get; set; }
        public short Height { get; set; }
        public FormatConditions FormatConditions = new FormatConditions();
    }

    public partial class LabelClass : Control
    {
        public string Caption { get; set; } = "";
        public int ForeColor { get; set; }
        public string FontName { get; set; } = "";
        public short FontSize { get; set; }
        public bool FontItalic { get; set; }
        public short FontBold { get; set; }
        public short LeftMargin { get; set; }
        public short TopMargin { get; set; }
        public short RightMargin { get; set; }
        public short BottomMargin { get; set; }
        public AcVerticalAnchor VerticalAnchor { get; set; }
        public AcHorizontalAnchor HorizontalAnchor { get; set; }
    }

    public class SubForm : Control
    {
        public string SourceObject { get; set; } = "";
        public string LinkMasterFields { get; set; } = "";
        public string LinkChildFields { get; set; } = "";
        public Form Form { get; set; }
        public short Left { get; set; }
        public short Top { get; set; }
        public short Width { get; set; }

        /// <summary>The controls of the form the subform shows.</summary>
        public Controls Controls
        {
            get { return Form == null ? new Controls() : Form.Controls; }
        }
    }

    public class SubFormClass : SubForm
    {
    }

    public partial class ComboBoxClass : Control
    {
        public string ControlSource { get; set; } = "";
        public string RowSource { get; set; } = "";
        public string RowSourceType { get; set; } = "";
        public int BoundColumn { get; set; }
        public short ColumnCount { get; set; }
    }

    public partial class ImageClass : Control
    {
        public string Picture { get; set; } = "";
    }

    public class CommandButtonClass : Control
    {
        public string Caption { get; set; } = "";
    }

    public class ToggleButtonClass : Control
    {
        public string ControlSource { get; set; } = "";
    }

    public partial class PageBreakClass : Control
    {
    }

    public class NavigationButtonClass : Control
    {
        public string NavigationTargetName { get; set; } = "";
    }
}
