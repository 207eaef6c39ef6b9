using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Excel = Microsoft.Office.Interop.Excel;

namespace Validation
{
    internal partial class WorkbookValidator
    {
        // The task variants some checks accept other answers for. They are set by whoever starts
        // the task; a check only reads them.
        public static bool ExtendedCheckOne;
        public static bool ExtendedCheckTwo;
        public static bool ExtendedCheckThree;
        public static bool ExtendedCheckFour;
        public static bool bypassFirstCheck;

        /// <summary>
        /// Opens the workbook at path into workbook: the one already open under that full name, or
        /// the file opened in the held Excel instance (started when none is held). False when the
        /// file cannot be opened; workbook is then left unchanged.
        /// </summary>
        public static bool OpenWorkbook(ref Excel.Workbook workbook, string path)
        {
            try
            {
                if (ExcelHost.Application2 == null)
                {
                    ExcelHost.StartApplication();
                }
                foreach (Excel.Workbook open in ExcelHost.Application2.Workbooks)
                {
                    if (string.Equals(open.FullName, path, StringComparison.OrdinalIgnoreCase))
                    {
                        workbook = open;
                        return true;
                    }
                }
                workbook = ExcelHost.Application2.Workbooks.Open(path);
                return workbook != null;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Makes workbook the active one of its Excel instance, which the host then holds. False
        /// when there is no workbook.
        /// </summary>
        public static bool PrepareWorkbook(ref Excel.Workbook workbook)
        {
            if (workbook == null)
            {
                return false;
            }
            try
            {
                ((Excel._Workbook)workbook).Activate();
                if (ExcelHost.Application2 == null)
                {
                    ExcelHost.Application2 = workbook.Application;
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>True when the workbook has a sheet of that name (sheet names ignore case).</summary>
        public static bool HasSheet(Excel._Workbook workbook, string sheetName)
        {
            try
            {
                foreach (object sheet in workbook.Sheets)
                {
                    if (string.Equals(((dynamic)sheet).Name, sheetName, StringComparison.OrdinalIgnoreCase))
                    {
                        return true;
                    }
                }
            }
            catch
            {
            }
            return false;
        }

        /// <summary>
        /// The workbooks of the Excel instance already running, or null when none runs.
        /// </summary>
        public static void GetOpenWorkbooks(ref Excel.Workbooks workbooks)
        {
            try
            {
                workbooks = ((Excel.Application)Marshal.GetActiveObject(StringTable.Decode(276145))).Workbooks;
            }
            catch
            {
                workbooks = null;
            }
        }

        /// <summary>
        /// After the old Excel process was ended: takes the instance still running, or starts a
        /// new one, and gives its workbooks.
        /// </summary>
        public static void RestartExcel(ref Excel.Workbooks workbooks, ref Excel.Application application)
        {
            GetOpenWorkbooks(ref workbooks);
            if (workbooks != null)
            {
                application = workbooks.Application;
                return;
            }
            ExcelHost.StartApplication();
            application = ExcelHost.Application2;
            workbooks = application.Workbooks;
        }

        /// <summary>
        /// The category and value references of a chart series formula
        /// (=SERIES(name,categories,values,order)), from index 1; slot 0 stays unused. Constants
        /// and empty arguments are left out. With withoutSheet the sheet part of each reference is
        /// dropped.
        /// </summary>
        public static string[] ParseSeriesFormula(string formula, bool withoutSheet)
        {
            List<string> found = new List<string>();
            int open = formula.IndexOf('(');
            int close = formula.LastIndexOf(')');
            if (open >= 0 && close > open)
            {
                List<string> arguments = new List<string>();
                int depth = 0;
                bool quoted = false;
                int start = open + 1;
                for (int i = open + 1; i < close; i++)
                {
                    char ch = formula[i];
                    if (ch == '"' || ch == '\'')
                        quoted = !quoted;
                    else if (!quoted && (ch == '(' || ch == '{'))
                        depth++;
                    else if (!quoted && (ch == ')' || ch == '}'))
                        depth--;
                    else if (!quoted && depth == 0 && ch == ',')
                    {
                        arguments.Add(formula.Substring(start, i - start));
                        start = i + 1;
                    }
                }
                arguments.Add(formula.Substring(start, close - start));
                for (int i = 1; i <= 2 && i < arguments.Count; i++)
                {
                    string reference = arguments[i].Trim();
                    if (reference == "" || reference.StartsWith("{") || reference.StartsWith("\""))
                        continue;
                    if (withoutSheet && reference.Contains("!"))
                        reference = reference.Substring(reference.LastIndexOf('!') + 1);
                    found.Add(reference);
                }
            }
            string[] ranges = new string[found.Count + 1];
            found.CopyTo(ranges, 1);
            return ranges;
        }

        /// <summary>
        /// The number of faults of a cell: no content, and, when a formula is required, no
        /// formula. 0 means the cell passes.
        /// </summary>
        public static int CheckCell(bool formulaRequired, Excel.Range cell)
        {
            int faults = 0;
            object value = cell.get_Value(Type.Missing);
            if (value == null || value.ToString() == "")
                faults++;
            if (formulaRequired && !(cell.HasFormula is bool hasFormula && hasFormula))
                faults++;
            return faults;
        }

        /// <summary>
        /// The number of shapes on the cell's sheet that cover the cell; with visibleOnly, hidden
        /// shapes are not counted.
        /// </summary>
        public static int CountCellObjects(bool visibleOnly, Excel.Range cell)
        {
            int count = 0;
            foreach (Excel.Shape shape in ((Excel._Worksheet)cell.Worksheet).Shapes)
            {
                if (visibleOnly && shape.Visible == Microsoft.Office.Core.MsoTriState.msoFalse)
                    continue;
                Excel.Range first = shape.TopLeftCell;
                Excel.Range last = shape.BottomRightCell;
                if (cell.Row >= first.Row && cell.Row <= last.Row && cell.Column >= first.Column && cell.Column <= last.Column)
                    count++;
            }
            return count;
        }
    }
}
