/*
 * Checks an open Excel workbook through COM interop against fixed expectations: a number format,
 * joined cell text, a chart's type and series count, trendline settings, cell formulas and values,
 * and a fill colour. Each public static method reads set cells or chart objects from the workbook
 * reached through ExcelHost and counts a pass in a local success variable that ends as 0 or 1. It
 * then passes the task number, that count and a detail string to ResultReporter.Report, and
 * returns 1 only when Report returns true, otherwise 0. The first three methods also reset a
 * Testing_Reports folder under the user's roaming application data before checking.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using Word = Microsoft.Office.Interop.Word;
using System.IO;
using Excel = Microsoft.Office.Interop.Excel;
namespace Validation
{
    internal partial class WorkbookValidator
    {
        public static int CheckSelectedNumberFormat(int taskNumber)
        {
            int success = 0;
            // The path is built as the roaming application data folder plus "\Testing_Reports\",
            // with a trailing separator.
            string reportFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            reportFolder += "\\Testing_Reports\\";
            MaintenanceRunner.PrepareFolder(reportFolder);

            // The folder is deleted with all its contents and then recreated, so the check starts
            // from an empty folder. The empty catch blocks let a failed delete or create pass
            // silently, and the check goes on either way.
            try { Directory.Delete(reportFolder, true); }
            catch { }
            try { DirectoryInfo di=Directory.CreateDirectory(reportFolder); }
            catch { }

            string detail = "";
            // Both guards must hold before anything is read. With no workbook open, Report is
            // never called and the method returns 0.
            if (ExcelHost.Application2.Workbooks.Count > 0)
            {
                if (ExcelHost.ActiveWorkbook != null)
                {
                    // D1 must be selected first, because the format is read through Selection
                    // rather than from the range itself.
                    ExcelHost.Application2.Worksheets[1].Range["D1"].Select();
                    // The comparison is ordinal and exact, so a format such as "0.00%" fails. On
                    // failure, detail stays empty and the reported detail is an empty string.
                    if (ExcelHost.Application2.Selection.NumberFormat.ToString() == "0.0%")
                    {
                        detail = ExcelHost.Application2.Selection.NumberFormat.ToString();
                        success++;
                    }
                    if (ResultReporter.Report(taskNumber, success, detail.ToString().Trim()))
                    {
                        return 1;
                    }
                }
            }

            return 0;
        }
        public static int CheckHeaderBlockText(int taskNumber)
        {
            int success = 0;
            string reportFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            reportFolder += "\\Testing_Reports\\";
            MaintenanceRunner.PrepareFolder(reportFolder);

            try { Directory.Delete(reportFolder, true); }
            catch { }
            try { DirectoryInfo di = Directory.CreateDirectory(reportFolder); }
            catch { }

            string detail = "";
            if (ExcelHost.Application2.Workbooks.Count > 0)
            {
                if (ExcelHost.ActiveWorkbook != null)
                {
                    int row = 0;
                    int column = 0;
                    string text = "";
                    // Rows 6 to 9, columns A to F are joined in row order with no separator, so
                    // the expected text only matches when the cells hold exactly these words in
                    // this order. An empty cell has a null Value and adds nothing.
                    for (row = 6; row <= 9; row++)
                    {
                        for (column = 1; column <= 6; column++)
                        {
                            // The cast to object before Convert.ToString makes a null Value become
                            // an empty string rather than throw.
                            text += Convert.ToString((object)((Excel.Range)ExcelHost.Application2.Worksheets[1].Cells[row, column]).Value);
                        }
                    }
                    if (text == "NORTHEASTSOUTHWESTCENTRALSOUTH")
                    {
                        // Detail holds the joined text only when it matches, so a failed check
                        // reports an empty string.
                        detail = text.ToString();
                        success++;
                    }
                    if (ResultReporter.Report(taskNumber, success, detail.ToString().Trim()))
                    {
                        return 1;
                    }
                }
            }

            return 0;
        }
        public static int CheckChartSeriesCount(int taskNumber)
        {
            int success = 0;
            string reportFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            reportFolder += "\\Testing_Reports\\";
            MaintenanceRunner.PrepareFolder(reportFolder);

            try { Directory.Delete(reportFolder, true); }
            catch { }
            try { DirectoryInfo di = Directory.CreateDirectory(reportFolder); }
            catch { }
            int detail = 0;
            if (ExcelHost.Application2.Workbooks.Count > 0)
            {
                if (ExcelHost.ActiveWorkbook != null)
                {
                    // The order matters: the first workbook is activated, its first sheet is
                    // selected, and then its first shape is selected. Only then does
                    // Windows[1].ActiveChart refer to that shape's chart.
                    ExcelHost.Application2.Workbooks[1].Activate();
                    ExcelHost.ActiveWorkbook.Worksheets[1].Select();
                    ExcelHost.ActiveWorkbook.Worksheets[1].Shapes.Item(1).Select();
                    Excel.Chart data = ExcelHost.Application2.Windows[1].ActiveChart;
                    Excel.SeriesCollection coll =
                    (Excel.SeriesCollection)data.SeriesCollection();
                    // The series count is reported only for a 3-D pie chart. Any other chart type
                    // leaves detail at 0 and success at 0, so the reported detail is "0".
                    if (data.ChartType == Excel.XlChartType.xl3DPie)
                    {
                        detail = coll.Count;
                        success++;
                    }

                    if (ResultReporter.Report(taskNumber, success, detail.ToString().Trim()))
                    {
                        return 1;
                    }
                }
            }

            return 0;
        }
        public static int CheckFormulaCells(int taskNumber)
        {
            int success = 0;
            // These are cells H2 to H5 of the first worksheet. Formula returns the typed text for
            // constants as well as the formula text, so plain text answers are matched too.
            Excel.Range r1 = (Excel.Range)ExcelHost.ActiveWorkbook.Worksheets[1].Cells[2, 8];
            Excel.Range r2 = (Excel.Range)ExcelHost.ActiveWorkbook.Worksheets[1].Cells[3, 8];
            Excel.Range r3 = (Excel.Range)ExcelHost.ActiveWorkbook.Worksheets[1].Cells[4, 8];
            Excel.Range r4 = (Excel.Range)ExcelHost.ActiveWorkbook.Worksheets[1].Cells[5, 8];
            // Each nested test runs only when the one before it passed, so a failure stops further
            // cells from being checked.
            if (r1.Formula.ToString().Contains("strategy (5 points"))
            {
                if (r2.Formula.ToString().Contains("align all your stakeholders"))
                {
                    // The " (2 points)" suffix is removed before all spaces are stripped, because
                    // after stripping the suffix would no longer match. Example: "constantly
                    // repeat communications (2 points)" becomes "constantlyrepeatcommunications"
                    // and passes.
                    if (r3.Formula.ToString().Replace(" (2 points)", "").Replace(" ","") == "constantlyrepeatcommunications" || r3.Formula.ToString().Replace(" (2 points)", "").Replace(" ", "") == "constantlyrepeatthecommunication")
                    {
                        if (r4.Formula.ToString().Replace(" ", "") == "thechangingenvironment" || r4.Formula.ToString().Replace(" ", "") == "adjustthechangesinthe")
                        {
                            success++;
                        }
                    }
                }
            }

            // Detail is success plus a fixed offset, so it is "39" on failure and "40" on a pass.
            if (ResultReporter.Report(taskNumber, success, (success + 39).ToString()))
            {
                return 1;
            }

            return 0;
        }
        public static int CheckLeadingFormulas(int taskNumber)
        {
            int success = 0;
            Excel.Range r1 = (Excel.Range)ExcelHost.ActiveWorkbook.Worksheets[1].Cells[2, 6];
            Excel.Range r2 = (Excel.Range)ExcelHost.ActiveWorkbook.Worksheets[1].Cells[4, 7];
            Excel.Range r3 = (Excel.Range)ExcelHost.ActiveWorkbook.Worksheets[1].Cells[9, 7];
            Excel.Range r4 = (Excel.Range)ExcelHost.ActiveWorkbook.Worksheets[1].Cells[16, 7];
            if (r1.Formula.ToString() == "Project Metrics")
            {
                // The expected prefix ends in a carriage return, so the text in G4 must have a
                // line break right after these words.
                if (r2.Formula.ToString().StartsWith("Project metrics indicate a 40% increase in our sandp street audience\r"))
                {
                    if (r3.Formula.ToString().StartsWith("Broad Street is gaining ground,"))
                    {
                        if (r4.Formula.ToString().StartsWith("The following graph shows the"))
                        {
                            success++;
                        }
                    }
                }
            }

            if (ResultReporter.Report(taskNumber, success, (success + 49).ToString()))
            {
                return 1;
            }

            return 0;
        }
        public static int CheckTrendlineSettings(int taskNumber)
        {
            int success = 0;
            Excel.Range r1 = (Excel.Range)ExcelHost.ActiveWorkbook.Worksheets[1].Cells[2, 15];
            // The first series of the chart in the first worksheet's first shape is cast from the
            // late-bound SeriesCollection result.
            Excel.Series series1 = (Excel.Series)
                ((Excel.Chart)ExcelHost.ActiveWorkbook.Worksheets[1].Shapes.Item(1).Chart)
                    .SeriesCollection(1);

            // The try block lets any COM error, for example a series with no trendline, or a parse
            // failure, leave success at 0, and Report is still called.
            try
            {
                if (series1.Trendlines(1).Type == Excel.XlTrendlineType.xlPolynomial)
                {
                    // Forward2 is the number of periods the trendline projects forward, and it
                    // must be exactly 12.
                    if (series1.Trendlines(1).Forward2 == 12)
                    {
                        if (series1.Trendlines(1).DisplayEquation)
                        {
                            if (series1.Trendlines(1).DisplayRSquared)
                            {
                                // O2 must lie strictly between 373000 and 375000. Example: 374600
                                // gives a gap of 600 and passes, while 375000 gives a gap of
                                // exactly 1000 and fails.
                                if (Math.Abs(float.Parse(r1.Value2.ToString()) - 374000F) < 1000F)
                                {
                                    success++;
                                }
                            }
                        }
                    }
                }
            }
            catch { }

            if (ResultReporter.Report(taskNumber, success, (success + 99).ToString()))
            {
                return 1;
            }

            return 0;
        }
        public static int CheckCellColorAndFormula(int taskNumber)
        {
            int success = 0;
            Excel.Range r1 = (Excel.Range)ExcelHost.ActiveWorkbook.Worksheets[1].Cells[7, 10];
            // Contains is case-sensitive, so the formula text in J7 must include this lowercase
            // fragment exactly as written.
            if (r1.Formula.ToString().Contains("yg(e7)/e3"))
            {
                // Interior.Color is read as a number and compared as text. "0" is RGB black.
                if (r1.Interior.Color.ToString() == "0")
                {
                    success++;
                }
            }

            if (ResultReporter.Report(taskNumber, success, (success + 94).ToString()))
            {
                return 1;
            }

            return 0;
        }
        public static int CheckCellFormulaAndValue(int taskNumber)
        {
            int success = 0;
            Excel.Range r1 = (Excel.Range)ExcelHost.ActiveWorkbook.Worksheets[1].Cells[1, 7];
            Excel.Range r2 = (Excel.Range)ExcelHost.ActiveWorkbook.Worksheets[1].Cells[14, 2];
            // G1 passes with either capitalisation of the second word, and with no other
            // variation.
            if (r1.Formula.ToString() == "Fund Offset" || r1.Formula.ToString() == "Fund OffSet")
            {
                if (r2.Formula.ToString().Contains("=SUM(b2"))
                {
                    // This is a prefix test on the computed value, so 1315 and 1315.75 pass, and
                    // so would 13150.
                    if (r2.Value2.ToString().StartsWith("1315"))
                    {
                        success++;
                    }
                }
            }

            if (ResultReporter.Report(taskNumber, success, (success + 28).ToString()))
            {
                return 1;
            }

            return 0;
        }
        public static int CheckCellFormulaPrefix(int taskNumber)
        {
            int success = 0;
            // All spaces are removed before the test, so "=SUM( b2 : B12 )" passes. Case still
            // matters: "=SUM(B2:B12)" fails.
            if (((Excel.Range)ExcelHost.ActiveWorkbook.Worksheets[1].Cells[14, 2]).Formula.ToString().Replace(" ", "").StartsWith("=SUM(b2:B12)"))
            {
                success++;
            }

            if (ResultReporter.Report(taskNumber, success, (success + 63).ToString()))
            {
                return 1;
            }

            return 0;
        }
        public static int CheckPairedCellPrefixes(int taskNumber)
        {
            int success = 0;
            Excel.Range r1 = (Excel.Range)ExcelHost.ActiveWorkbook.Worksheets[1].Cells[8, 1];
            Excel.Range r2 = (Excel.Range)ExcelHost.ActiveWorkbook.Worksheets[1].Cells[14, 1];
            if (r1.Formula.ToString().Contains("EXACT(F7,"))
            {
                if (r2.Formula.ToString().Contains("EXACT(F7,"))
                {
                    // Value2 for a logical result gives "False" or "True" when turned to text.
                    // Upper-casing lets the prefix test accept either case. A8 must give FALSE and
                    // A14 must give TRUE.
                    if (r1.Value2.ToString().ToUpper().StartsWith("FALSE"))
                    {
                        if (r2.Value2.ToString().ToUpper().StartsWith("TRUE"))
                        {
                            success++;
                        }
                    }
                }
            }

            if (ResultReporter.Report(taskNumber, success, (success + 46).ToString()))
            {
                return 1;
            }

            return 0;
        }
        public static int CheckSheetPairFormulas(int taskNumber)
        {
            int success = 0;
            Excel.Range r1, r2;
            // The sheet is looked up by name, and which name is used depends on
            // StateHolder.AccessVersion. "Part_1.7" selects sheet "Part_1.4", and any other value
            // selects "part_1.8".
            if (StateHolder.AccessVersion == "Part_1.7")
            {
                r1 = (Excel.Range)ExcelHost.ActiveWorkbook.Worksheets["Part_1.4"].Cells[8, 1];
                r2 = (Excel.Range)ExcelHost.ActiveWorkbook.Worksheets["Part_1.4"].Cells[14, 1];
            }
            else
            {
                r1 = (Excel.Range)ExcelHost.ActiveWorkbook.Worksheets["part_1.8"].Cells[8, 1];
                r2 = (Excel.Range)ExcelHost.ActiveWorkbook.Worksheets["part_1.8"].Cells[14, 1];
            }

            // Lower-casing lets either lookup function pass in any case. Each of the two cells may
            // use a different one.
            if (r1.Formula.ToString().ToLower().Contains("vlookup(") || r1.Formula.ToString().ToLower().Contains("index("))
            {
                if (r2.Formula.ToString().ToLower().Contains("vlookup(") || r2.Formula.ToString().ToLower().Contains("index("))
                {
                    // Beyond the formulas, the workbook must hold exactly three sheets, and the
                    // results must begin with the expected text.
                    if (ExcelHost.ActiveWorkbook.Sheets.Count == 3)
                    {
                        if (r1.Value2.ToString().StartsWith("07040"))
                        {
                            if (r2.Value2.ToString().StartsWith("Mechanical"))
                            {
                                success++;
                            }
                        }
                    }
                }
            }

            if (ResultReporter.Report(taskNumber, success, (success + 11).ToString()))
            {
                return 1;
            }

            return 0;
        }
        public static int CheckCellValueAboveOne(int taskNumber)
        {
            int success = 0;
            Excel.Range r1 = (Excel.Range)ExcelHost.ActiveWorkbook.Worksheets[1].Cells[5, 7];
            // After spaces are stripped, the formula must equal this text exactly, including the
            // lowercase references.
            if (r1.Formula.ToString().Replace(" ", "") == "=MEDIAN(g2:g4)")
            {
                // float.Parse uses the current culture. Example: a median of 1, 2 and 5 is 2,
                // which is greater than 1 and passes.
                if (float.Parse(r1.Value2.ToString()) > 1)
                {
                    success++;
                }
            }

            if (ResultReporter.Report(taskNumber, success, (success + 62).ToString()))
            {
                return 1;
            }

            return 0;
        }
        public static int CheckPairedCellsReplaced(int taskNumber)
        {
            int success = 0;
            Excel.Range r1 = (Excel.Range)ExcelHost.ActiveWorkbook.Worksheets[1].Cells[10, 1];
            Excel.Range r2 = (Excel.Range)ExcelHost.ActiveWorkbook.Worksheets[1].Cells[10, 10];
            // A10 and J10 must both read the same text once spaces are removed, so "New Radio FM"
            // passes in each cell.
            if (r1.Value2.ToString().Replace(" ", "") == "NewRadioFM")
            {
                if (r2.Value2.ToString().Replace(" ", "") == "NewRadioFM")
                {
                    success++;
                }
            }

            if (ResultReporter.Report(taskNumber, success, (success + 22).ToString()))
            {
                return 1;
            }

            return 0;
        }
    }
}
