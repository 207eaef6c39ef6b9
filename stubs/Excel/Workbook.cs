// Stands in for the Excel object model's Workbook and Sheets (Microsoft.Office.Interop.Excel): a workbook
// in memory with its sheets, names, styles, connections and VBA project. Saving keeps the workbook in
// memory under its full path (Workbooks.Open finds it there); the stand-in writes and reads no files.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Microsoft.Office.Interop.Excel
{
    public partial class _Workbook
    {
        internal readonly List<ISheet> SheetList = new List<ISheet>();
        internal ISheet ActiveSheetObject;
        internal readonly List<ISheet> SelectedSheetList = new List<ISheet>();
        private PivotCaches caches;
        internal readonly Names NameList;
        private Microsoft.Vbe.Interop.VBProject project;

        internal _Workbook()
        {
            NameList = new Names(Self);
            Styles = new Styles();
            Connections = new Connections();
            Windows = new Windows();
            Windows.Items.Add(new Window(Self));
        }

        private Workbook Self => (Workbook)this;

        public Application Application { get; internal set; }
        public string Name { get; private set; } = "Book1";
        public string Path { get; private set; } = "";
        public string FullName => Path == "" ? Name : System.IO.Path.Combine(Path, Name);
        public bool Saved { get; set; } = true;
        public string Password { get; set; } = "";
        public bool HasPassword => Password != "";
        internal string WritePassword = "";
        public bool WriteReserved => WritePassword != "";
        public bool ReadOnlyRecommended { get; set; }
        public bool CreateBackup { get; set; }
        public bool ProtectStructure { get; set; }
        public bool MultiUserEditing { get; set; }
        public bool SaveLinkValues { get; set; } = true;
        public dynamic Author { get; set; } = "";
        public Styles Styles { get; }
        public Connections Connections { get; }
        public Windows Windows { get; }
        public Names Names => NameList;

        public Sheets Sheets => new Sheets(Self, s => true);
        public Sheets Worksheets => new Sheets(Self, s => s is Worksheet);
        public Sheets Charts => new Sheets(Self, s => s is Chart);

        public dynamic ActiveSheet => ActiveSheetObject ?? SheetList.FirstOrDefault();

        public bool HasVBProject => project != null && project.VBComponents.Count > 0;

        public Microsoft.Vbe.Interop.VBProject VBProject
        {
            get
            {
                if (project == null && Application != null)
                {
                    JoinEditor(Application.VBE);
                }
                return project ?? (project = new Microsoft.Vbe.Interop.VBProject());
            }
        }

        /// <summary>Gives the workbook its project in the editor's list, as Excel does for every open workbook.</summary>
        internal void JoinEditor(Microsoft.Vbe.Interop.VBE editor)
        {
            if (project == null)
            {
                project = editor.VBProjects.Add();
            }
        }

        internal void Rename(string fullName)
        {
            Name = System.IO.Path.GetFileName(fullName);
            Path = System.IO.Path.GetDirectoryName(fullName) ?? "";
        }

        /// <summary>
        /// The other workbooks the cell formulas refer to ('folder\[file]sheet'!A1), each full name
        /// once, in a 1-based array; null when there are none.
        /// </summary>
        public dynamic LinkSources(object Type = null)
        {
            List<string> Links = new List<string>();
            foreach (Worksheet sheet in SheetList.OfType<Worksheet>())
            {
                foreach (Cell cell in sheet.CellMap.Values.Where(c => c.Formula != null))
                {
                    foreach (System.Text.RegularExpressions.Match m in System.Text.RegularExpressions.Regex.Matches(cell.Formula, @"'?([^'\[\]=(),!]*)\[([^\]]+)\]"))
                    {
                        string link = m.Groups[1].Value + m.Groups[2].Value;
                        if (!Links.Contains(link, StringComparer.OrdinalIgnoreCase))
                        {
                            Links.Add(link);
                        }
                    }
                }
            }
            if (Links.Count == 0)
            {
                return null;
            }
            Array sources = Array.CreateInstance(typeof(object), new[] { Links.Count }, new[] { 1 });
            for (int i = 0; i < Links.Count; i++)
            {
                sources.SetValue(Links[i], i + 1);
            }
            return sources;
        }

        public void Activate()
        {
            Application?.ActivateWorkbook(Self);
        }

        public PivotCaches PivotCaches() => caches ?? (caches = new PivotCaches(Self));

        public void Save()
        {
            Saved = true;
            Workbooks.Store[FullName] = Self;
        }

        public void SaveAs(object Filename = null, object FileFormat = null, object Password = null, object WriteResPassword = null,
            object ReadOnlyRecommended = null, object CreateBackup = null, XlSaveAsAccessMode AccessMode = XlSaveAsAccessMode.xlNoChange,
            object ConflictResolution = null, object AddToMru = null, object TextCodepage = null, object TextVisualLayout = null, object Local = null)
        {
            if (!ExcelList<Cell>.IsMissing(Filename))
            {
                Rename(System.IO.Path.GetFullPath(Convert.ToString(Filename)));
            }
            if (!ExcelList<Cell>.IsMissing(Password))
            {
                this.Password = Convert.ToString(Password);
            }
            if (!ExcelList<Cell>.IsMissing(WriteResPassword))
            {
                WritePassword = Convert.ToString(WriteResPassword);
            }
            if (!ExcelList<Cell>.IsMissing(ReadOnlyRecommended))
            {
                this.ReadOnlyRecommended = Convert.ToBoolean(ReadOnlyRecommended);
            }
            if (!ExcelList<Cell>.IsMissing(CreateBackup))
            {
                this.CreateBackup = Convert.ToBoolean(CreateBackup);
            }
            Save();
        }

        public void Close(object SaveChanges = null, object Filename = null, object RouteWorkbook = null)
        {
            if (SaveChanges is bool save && save)
            {
                if (!ExcelList<Cell>.IsMissing(Filename))
                {
                    SaveAs(Filename);
                }
                else
                {
                    Save();
                }
            }
            Application?.Workbooks.Items.Remove(Self);
            if (Application != null && Application.ActiveWorkbookObject == Self)
            {
                Application.ActiveWorkbookObject = Application.Workbooks.Items.LastOrDefault();
            }
        }

        public void AcceptAllChanges(object When = null, object Who = null, object Where = null)
        {
        }

        public bool ExclusiveAccess()
        {
            MultiUserEditing = false;
            return true;
        }

        /// <summary>Adds a worksheet named name at the end (a test's way to build a workbook).</summary>
        internal Worksheet AddSheet(string name)
        {
            Worksheet sheet = new Worksheet { Workbook = Self, Name = name };
            SheetList.Add(sheet);
            return sheet;
        }
    }

    public class Workbook : _Workbook
    {
        public Workbook()
        {
        }
    }

    /// <summary>A workbook's sheets (all of them, or only its worksheets or chart sheets).</summary>
    public class Sheets : IEnumerable
    {
        private readonly Workbook book;
        private readonly Func<object, bool> filter;

        internal Sheets(Workbook book, Func<object, bool> filter)
        {
            this.book = book;
            this.filter = filter;
        }

        private List<ISheet> Items => book.SheetList.Where(s => filter(s)).ToList();

        public int Count => Items.Count;
        public Application Application => book.Application;

        [System.Runtime.CompilerServices.IndexerName("_Default")]
        public dynamic this[object Index] => get_Item(Index);

        private dynamic get_Item(object Index)
        {
            List<ISheet> items = Items;
            if (Index is string name)
            {
                ISheet found = items.FirstOrDefault(s => string.Equals(s.Name, name, StringComparison.OrdinalIgnoreCase));
                if (found == null)
                {
                    throw new System.Runtime.InteropServices.COMException("No sheet named " + name);
                }
                return found;
            }
            int position = Convert.ToInt32(Index);
            if (position < 1 || position > items.Count)
            {
                throw new System.Runtime.InteropServices.COMException("Sheet index out of range: " + position);
            }
            return items[position - 1];
        }

        public dynamic Item(object Index) => get_Item(Index);

        /// <summary>Adds a worksheet before or after a given sheet, or before the active sheet.</summary>
        public dynamic Add(object Before = null, object After = null, object Count = null, object Type = null)
        {
            int n = ExcelList<Cell>.IsMissing(Count) ? 1 : Convert.ToInt32(Count);
            Worksheet last = null;
            for (int i = 0; i < n; i++)
            {
                int number = book.SheetList.Count + 1;
                while (book.SheetList.Any(s => s.Name == "Sheet" + number))
                {
                    number++;
                }
                Worksheet sheet = new Worksheet { Workbook = book, Name = "Sheet" + number };
                int at = Before is ISheet before ? book.SheetList.IndexOf(before)
                    : After is ISheet after ? book.SheetList.IndexOf(after) + 1
                    : book.ActiveSheetObject != null ? book.SheetList.IndexOf(book.ActiveSheetObject) : 0;
                book.SheetList.Insert(Math.Max(0, at), sheet);
                book.ActiveSheetObject = sheet;
                last = sheet;
            }
            return last;
        }

        public IEnumerator GetEnumerator()
        {
            return Items.GetEnumerator();
        }
    }

    public class Names : ExcelList<Name>
    {
        private readonly Workbook book;

        internal Names(Workbook book)
            : base(n => n.Name)
        {
            this.book = book;
        }

        public Name Item(object Index = null, object IndexLocal = null, object RefersTo = null)
        {
            return Find(ExcelList<Name>.IsMissing(Index) ? IndexLocal : Index);
        }

        [System.Runtime.CompilerServices.IndexerName("_Default")]
        public Name this[object Index] => Find(Index);

        public Name Add(object Name = null, object RefersTo = null, object Visible = null, object MacroType = null, object ShortcutKey = null,
            object Category = null, object NameLocal = null, object RefersToLocal = null, object CategoryLocal = null, object RefersToR1C1 = null,
            object RefersToR1C1Local = null)
        {
            DefinedName name = new DefinedName(book)
            {
                Name = Convert.ToString(ExcelList<Name>.IsMissing(Name) ? NameLocal : Name),
                RefersTo = RefersTo is Range range ? "=" + range.Sheet.Name + "!" + range.Address : Convert.ToString(RefersTo)
            };
            Items.Add(name);
            return name;
        }
    }

    /// <summary>A defined name (an interface, as in interop, because it has a member called Name).</summary>
    public interface Name
    {
        string Name { get; set; }
        dynamic RefersTo { get; set; }
    }

    internal class DefinedName : Name
    {
        private readonly Workbook book;

        internal DefinedName(Workbook book)
        {
            this.book = book;
        }

        public string Name { get; set; } = "";
        public dynamic RefersTo { get; set; } = "";
        internal Range RefersToRange
        {
            get
            {
                string target = Convert.ToString(RefersTo).TrimStart('=');
                List<Area> areas = Addresses.Parse(target, out string sheetName);
                if (areas == null || sheetName == null)
                {
                    throw new System.Runtime.InteropServices.COMException("Name does not refer to a range: " + Name);
                }
                return new Range((Worksheet)book.Worksheets[sheetName], areas);
            }
        }
    }

    public class Styles : ExcelList<Style>
    {
        internal Styles()
            : base(s => s.Name)
        {
        }

        /// <summary>A style by name, created on first use, as every workbook has its built-in styles.</summary>
        [System.Runtime.CompilerServices.IndexerName("_Default")]
        public Style this[object Index]
        {
            get
            {
                if (Index is string name && !Items.Any(s => string.Equals(s.Name, name, StringComparison.OrdinalIgnoreCase)))
                {
                    Items.Add(new Style { Name = name });
                }
                return Find(Index);
            }
        }

        public Style Add(string Name, object BasedOn = null)
        {
            Style style = new Style { Name = Name };
            Items.Add(style);
            return style;
        }
    }

    public class Style
    {
        public string Name { get; set; } = "";
        public Font Font { get; } = new Font();
        public Interior Interior { get; } = new Interior();
        public dynamic NumberFormat { get; set; } = "General";
        public dynamic HorizontalAlignment { get; set; } = (int)Constants.xlGeneral;
        public dynamic VerticalAlignment { get; set; } = (int)Constants.xlBottom;
    }

    public class Connections : ExcelList<WorkbookConnection>
    {
        internal Connections()
            : base(c => c.Name)
        {
        }

        [System.Runtime.CompilerServices.IndexerName("_Default")]
        public WorkbookConnection this[object Index] => Find(Index);
        public WorkbookConnection Item(object Index) => Find(Index);
    }

    public partial class WorkbookConnection
    {
        public string Name { get; set; } = "";
        public string Description { get; set; } = "";
        public XlConnectionType Type { get; set; } = XlConnectionType.xlConnectionTypeOLEDB;
        public Ranges Ranges { get; } = new Ranges();
        internal DateTime RefreshDate;

        public void Refresh()
        {
            RefreshDate = DateTime.Now;
        }
    }

    /// <summary>The cells a connection's data lands in.</summary>
    public class Ranges : ExcelList<Range>
    {
        [System.Runtime.CompilerServices.IndexerName("_Default")]
        public Range this[object Index] => Find(Index);

        public void Add(Range Range)
        {
            Items.Add(Range);
        }
    }

    public partial class OLEDBConnection
    {
    }
}
