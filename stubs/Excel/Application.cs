// Stands in for the Excel object model's Application, Workbooks and Window (Microsoft.Office.Interop.Excel):
// an Excel instance in memory. `new ApplicationClass()` (and creating "Excel.Application" by ProgID) gives
// an instance with no workbooks; a test adds workbooks and sheets and fills them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Microsoft.Office.Interop.Excel
{
    public partial class _Application
    {
        internal Workbook ActiveWorkbookObject;
        private Microsoft.Vbe.Interop.VBE vbe;

        internal _Application()
        {
            Workbooks = new Workbooks(Self);
        }

        private Application Self => (Application)this;

        public Workbooks Workbooks { get; }
        public Application Application => Self;
        public bool Visible { get; set; }
        public bool DisplayAlerts { get; set; } = true;
        public bool UserControl { get; set; }
        public XlWindowState WindowState { get; set; } = XlWindowState.xlNormal;
        public string UserName { get; set; } = Environment.UserName;
        public string TemplatesPath { get; set; } = "";
        public XlReferenceStyle ReferenceStyle { get; set; } = XlReferenceStyle.xlA1;
        public SpellingOptions SpellingOptions { get; } = new SpellingOptions();
        public ErrorCheckingOptions ErrorCheckingOptions { get; } = new ErrorCheckingOptions();
        public Watches Watches { get; } = new Watches();
        public Microsoft.Office.Core.CommandBars CommandBars { get; } = new Microsoft.Office.Core.CommandBars();
        public Microsoft.Office.Core.COMAddIns COMAddIns { get; } = new Microsoft.Office.Core.COMAddIns();
        internal bool Quitted;

        public Workbook ActiveWorkbook => ActiveWorkbookObject != null && Workbooks.Items.Contains(ActiveWorkbookObject) ? ActiveWorkbookObject : Workbooks.Items.LastOrDefault();
        public dynamic ActiveSheet => ActiveWorkbook?.ActiveSheet;
        public Window ActiveWindow => ActiveWorkbook?.Windows.Items.FirstOrDefault();
        public dynamic Selection => ActiveWindow?.Selection;
        public Range ActiveCell => ActiveWindow?.ActiveCell;
        public dynamic ActiveChart => ActiveWindow?.ActiveChart;
        public Sheets Sheets => ActiveWorkbook?.Sheets;
        public Sheets Worksheets => ActiveWorkbook?.Worksheets;
        public Sheets Charts => ActiveWorkbook?.Charts;

        public Windows Windows
        {
            get
            {
                Windows all = new Windows();
                all.Items.AddRange(Workbooks.Items.SelectMany(b => b.Windows.Items));
                return all;
            }
        }

        /// <summary>The VBA editor, listing the project of every open workbook.</summary>
        public Microsoft.Vbe.Interop.VBE VBE
        {
            get
            {
                if (vbe == null)
                {
                    vbe = new Microsoft.Vbe.Interop.VBE();
                }
                foreach (Workbook book in Workbooks.Items)
                {
                    book.JoinEditor(vbe);
                }
                return vbe;
            }
        }

        internal void ActivateWorkbook(Workbook book)
        {
            ActiveWorkbookObject = book;
        }

        public void Quit()
        {
            Quitted = true;
            Workbooks.Items.Clear();
        }
    }

    public class Application : _Application
    {
        public Application()
        {
        }
    }

    public class ApplicationClass : Application
    {
        public ApplicationClass()
        {
        }
    }

    public class Workbooks : ExcelList<Workbook>
    {
        /// <summary>Workbooks saved in this process, by full path (the stand-in's disk).</summary>
        internal static readonly Dictionary<string, Workbook> Store = new Dictionary<string, Workbook>(StringComparer.OrdinalIgnoreCase);

        private readonly Application application;

        internal Workbooks(Application application)
            : base(b => b.Name)
        {
            this.application = application;
        }

        public Application Application => application;

        [System.Runtime.CompilerServices.IndexerName("_Default")]
        public Workbook this[object Index] => Find(Index);

        /// <summary>A new workbook with one worksheet, made the active one.</summary>
        public Workbook Add(object Template = null)
        {
            Workbook book = new Workbook { Application = application };
            int number = 1;
            while (Items.Any(b => b.Name == "Book" + number))
            {
                number++;
            }
            book.Rename("Book" + number);
            book.AddSheet("Sheet1");
            Items.Add(book);
            application.ActivateWorkbook(book);
            return book;
        }

        /// <summary>Opens a workbook saved earlier under this path; a password, when the workbook has one, must match.</summary>
        public Workbook Open(string Filename, object UpdateLinks = null, object ReadOnly = null, object Format = null, object Password = null,
            object WriteResPassword = null, object IgnoreReadOnlyRecommended = null, object Origin = null, object Delimiter = null,
            object Editable = null, object Notify = null, object Converter = null, object AddToMru = null, object Local = null,
            object CorruptLoad = null)
        {
            string path = Path.GetFullPath(Filename);
            if (!Store.TryGetValue(path, out Workbook book))
            {
                throw new System.Runtime.InteropServices.COMException("Cannot find " + Filename);
            }
            if (book.HasPassword && Convert.ToString(Password) != book.Password)
            {
                throw new System.Runtime.InteropServices.COMException("The password is not correct.");
            }
            if (!Items.Contains(book))
            {
                book.Application?.Workbooks.Items.Remove(book);
                book.Application = application;
                Items.Add(book);
            }
            application.ActivateWorkbook(book);
            return book;
        }

        public void Close()
        {
            Items.Clear();
        }
    }

    public class Windows : ExcelList<Window>
    {
        internal Windows()
            : base(w => w.Caption)
        {
        }

        [System.Runtime.CompilerServices.IndexerName("_Default")]
        public Window this[object Index] => Find(Index);
    }

    /// <summary>A workbook's window. The view settings belong to the sheet shown, as in Excel.</summary>
    public class Window
    {
        private readonly Workbook book;

        internal Window(Workbook book)
        {
            this.book = book;
        }

        internal string Caption => book.Name;
        public bool Visible { get; set; } = true;
        public dynamic ActiveSheet => book.ActiveSheet;
        internal Chart ActiveChartObject;

        private _Worksheet Sheet => book.ActiveSheet as _Worksheet;

        private dynamic ViewGet(string name, object unset)
        {
            Bag view = Sheet?.View;
            return view != null && view.TryGetValue(name, out object v) ? v : unset;
        }

        private void ViewSet(string name, object value)
        {
            if (Sheet != null)
            {
                Sheet.View[name] = value;
            }
        }

        public dynamic Selection
        {
            get
            {
                if (ActiveChartObject != null)
                {
                    return ActiveChartObject.ChartArea;
                }
                return Sheet == null ? null : RangeSelection;
            }
        }

        public Range RangeSelection => Sheet == null ? null : Sheet.SelectionRange ?? new Range((Worksheet)Sheet, 1, 1, 1, 1);
        public Range ActiveCell => Sheet == null ? null : Sheet.ActiveCellRange ?? new Range((Worksheet)Sheet, RangeSelection.Row, RangeSelection.Column, RangeSelection.Row, RangeSelection.Column);

        public Chart ActiveChart => book.ActiveSheet as Chart ?? ActiveChartObject;

        public Sheets SelectedSheets => new Sheets(book, s => book.SelectedSheetList.Count == 0 ? s == book.ActiveSheet : book.SelectedSheetList.Contains(s));

        public bool DisplayFormulas { get => ViewGet("DisplayFormulas", false); set => ViewSet("DisplayFormulas", value); }
        public XlWindowView View { get => ViewGet("View", XlWindowView.xlNormalView); set => ViewSet("View", value); }
        public dynamic Zoom { get => ViewGet("Zoom", 100); set => ViewSet("Zoom", value); }
        public bool FreezePanes { get => ViewGet("FreezePanes", false); set => ViewSet("FreezePanes", value); }
        public bool Split { get => SplitRow > 0 || SplitColumn > 0; set { if (!value) { SplitRow = 0; SplitColumn = 0; } } }
        public int SplitRow { get => ViewGet("SplitRow", 0); set => ViewSet("SplitRow", value); }
        public int SplitColumn { get => ViewGet("SplitColumn", 0); set => ViewSet("SplitColumn", value); }
        public double SplitHorizontal { get => ViewGet("SplitHorizontal", 0.0); set => ViewSet("SplitHorizontal", value); }
        public double SplitVertical { get => ViewGet("SplitVertical", 0.0); set => ViewSet("SplitVertical", value); }

        public void Activate()
        {
            book.Activate();
        }
    }

    public class SpellingOptions
    {
        public int DictLang { get; set; } = 1033;
    }

    public class ErrorCheckingOptions
    {
        public bool EmptyCellReferences { get; set; } = true;
    }

    public class Watches : ExcelList<Watch>
    {
        [System.Runtime.CompilerServices.IndexerName("_Default")]
        public Watch this[object Index] => Find(Index);

        public Watch Add(object Source)
        {
            Watch watch = new Watch { Source = Source };
            Items.Add(watch);
            return watch;
        }
    }

    public class Watch
    {
        public dynamic Source { get; set; }
    }
}
