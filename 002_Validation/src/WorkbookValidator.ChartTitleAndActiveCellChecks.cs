/*
 * Grades an Excel exercise by reading the state of the running Excel instance that ExcelHost
 * exposes. Each public static check takes a task index, works out a small integer score from
 * workbook, chart or cell properties, and passes that score to ResultReporter.Report along with a
 * detail string. Before scoring, every check rebuilds the same working folder under the roaming
 * application-data directory: it calls MaintenanceRunner.PrepareFolder, then deletes and recreates
 * the folder, ignoring any failures. Scoring runs only when at least one workbook is open and
 * ExcelHost.ActiveWorkbook is non-null; otherwise Report is never called and the check returns 0.
 * Several checks select sheets, charts or ranges, so they change Excel's current selection.
 */
using Validation;
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Forms;
using ELBERA;
using Microsoft.Office.Interop.Excel;
using DataTable = System.Data.DataTable;
using Application = Microsoft.Office.Interop.Excel.Application;
using Paragraph = Microsoft.Office.Interop.Word.Paragraph;
using System.DirectoryServices;

namespace Validation
{
    partial class WorkbookValidator
    {
        /// <summary>
        /// Scores up to 3 for a single chart sheet: 1 for a pie or exploded pie type, 1 for having
        /// exactly one series, and 1 when the first series formula matches the decoded text.
        /// Returns 1 only when Report returns true.
        /// </summary>
        public static int CheckChartSeriesFormula(int taskIndex)
        {
            Int32 score = 0;
            string workFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            // The folder path is the ApplicationData path with a decoded suffix appended, and it
            // is the same in every check. The following steps delete and recreate the folder so
            // each check starts with it empty.
            workFolder += StringTable.Decode(339851);
            MaintenanceRunner.PrepareFolder(workFolder);
            // The empty catch blocks mean a missing folder or a failed delete or create does not
            // stop the grading.
            try
            {
                System.IO.Directory.Delete(workFolder, true);
            }
            catch { }
            try
            {
                System.IO.DirectoryInfo createdFolder = System.IO.Directory.CreateDirectory(workFolder);
            }
            catch { }
            if (ExcelHost.Application2.Workbooks.Count > 0)
            {
                if (ExcelHost.ActiveWorkbook != null)
                {
                    // Activating the first workbook makes Application2.Charts and Windows[1] refer
                    // to it in the lines that follow.
                    ExcelHost.Application2.Workbooks[1].Activate();
                    // If the workbook does not have exactly one chart sheet, the score stays 0,
                    // but the result is still reported.
                    if (ExcelHost.Application2.Charts.Count == 1)
                    {
                        // Selecting the chart sheet makes it the ActiveChart of the first window,
                        // which is how the next line gets it.
                        ExcelHost.Application2.Charts[1].Select(Type.Missing);
                        Microsoft.Office.Interop.Excel.Chart chart = ExcelHost.Application2.Windows[1].ActiveChart;
                        Microsoft.Office.Interop.Excel.SeriesCollection SeriesCollection = chart.SeriesCollection(Type.Missing);
                        if (chart.ChartType == XlChartType.xlPieExploded || chart.ChartType == XlChartType.xlPie)
                        {
                            score = score + 1;
                        }
                        if (SeriesCollection.Count == 1)
                        {
                            score = score + 1;
                        }
                        // FormulaLocal returns the series formula in the user's locale syntax, so
                        // the comparison is against locale-specific text.
                        if (SeriesCollection.Item(1).FormulaLocal.ToString() == StringTable.Decode(412963))
                        {
                            score = score + 1;
                        }
                    }
                    // The detail string is three times the score. For example, if all three tests
                    // pass, the score is 3 and the detail is "9"; if only the pie-type test
                    // passes, the detail is "3".
                    if (ResultReporter.Report(taskIndex, score, (score + score + score).ToString().Trim()))
                    {
                        return 1;
                    }
                }
            }
            return 0;
        }

        public static int CheckTwoCellValues(int taskIndex)
        {
            Int32 score = 0;
            string workFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            workFolder += StringTable.Decode(339851);
            MaintenanceRunner.PrepareFolder(workFolder);
            try
            {
                System.IO.Directory.Delete(workFolder, true);
            }
            catch { }
            try
            {
                System.IO.Directory.CreateDirectory(workFolder);
            }
            catch { }
            if (ExcelHost.Application2.Workbooks.Count > 0)
            {
                if (ExcelHost.ActiveWorkbook != null)
                {
                    // Reads the same cell address on two differently named sheets and casts each
                    // Value to double. The second sheet is checked only when the first holds 34,
                    // so the score is at most 1.
                    if ((double)ExcelHost.Application2.Sheets[StringTable.Decode(273574)].Range[StringTable.Decode(413062)].Value == 34)
                    {
                        if ((double)ExcelHost.Application2.Sheets[StringTable.Decode(404727)].Range[StringTable.Decode(413062)].Value == 25)
                        {
                            score = score + 1;
                        }
                    }
                    // The detail is twice the score, so it is either "2" or "0".
                    if (ResultReporter.Report(taskIndex, score, (score + score).ToString().Trim()))
                    {
                        return 1;
                    }
                }
            }
            return 0;
        }

        public static int CheckHeaderRow(int taskIndex)
        {
            Int32 score = 0;
            string workFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            workFolder += StringTable.Decode(339851);
            MaintenanceRunner.PrepareFolder(workFolder);
            try
            {
                System.IO.Directory.Delete(workFolder, true);
            }
            catch { }
            try
            {
                System.IO.Directory.CreateDirectory(workFolder);
            }
            catch { }
            string detail = "";
            if (ExcelHost.Application2.Workbooks.Count > 0)
            {
                if (ExcelHost.ActiveWorkbook != null)
                {
                    string headerText = "";
                    // The outer loop runs only once, for row 1. The inner loop joins the values of
                    // columns 3 through 9 (C1 to I1) with no separators. For example, cells
                    // holding "A", "B", … , "G" give "ABCDEFG".
                    for (int row = 1; row <= 1; row++)
                    {
                        for (int column = 3; column <= 9; column++)
                        {
                            headerText += ((Range)ExcelHost.Application2.Sheets[StringTable.Decode(404727)].Cells[row, column]).Value.ToString();
                        }
                    }
                    // Passes when MaintenanceRunner.StrComp, given mode argument 1, returns 0. The
                    // joined text becomes the detail only on a pass; otherwise the detail stays
                    // empty.
                    if (MaintenanceRunner.StrComp(headerText, StringTable.Decode(413071), 1) == 0)
                    {
                        detail = headerText;
                        score = score + 1;
                    }
                    if (ResultReporter.Report(taskIndex, score, detail.ToString().Trim()))
                    {
                        return 1;
                    }
                }
            }
            return 0;
        }

        public static int CheckChartTitleFont(int taskIndex)
        {
            Int32 score = 0;
            string workFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            workFolder += StringTable.Decode(339851);
            MaintenanceRunner.PrepareFolder(workFolder);
            try
            {
                System.IO.Directory.Delete(workFolder, true);
            }
            catch { }
            try
            {
                System.IO.Directory.CreateDirectory(workFolder);
            }
            catch { }
            string detail = "";
            if (ExcelHost.Application2.Workbooks.Count > 0)
            {
                if (ExcelHost.ActiveWorkbook != null)
                {
                    ExcelHost.Application2.Workbooks[1].Activate();
                    // Selects the named sheet and then its first shape, so that the embedded chart
                    // becomes the window's ActiveChart.
                    ExcelHost.ActiveWorkbook.Sheets[StringTable.Decode(273574)].Select(Type.Missing);
                    ExcelHost.ActiveWorkbook.Sheets[StringTable.Decode(273574)].Shapes.Item(1).Select(Type.Missing);
                    Microsoft.Office.Interop.Excel.Chart chart = ExcelHost.Application2.Windows[1].ActiveChart;
                    Microsoft.Office.Interop.Excel.SeriesCollection seriesCollection = chart.SeriesCollection(Type.Missing);
                    // Lowercasing both sides makes the font-name test case-insensitive. Every
                    // later test is nested inside this one.
                    if (chart.ChartTitle.Font.Name.ToString().ToLower() == StringTable.Decode(412797).ToLower())
                    {
                        score = score + 1;
                        // The title color and the chart-area fill are scored only when the title
                        // size is exactly 13, so the maximum score is 4. For example, a correct
                        // font and size with wrong colors scores 2, with detail "13".
                        if ((double)chart.ChartTitle.Font.Size == 13)
                        {
                            detail = ((double)chart.ChartTitle.Font.Size).ToString();
                            score = score + 1;
                            // The expected title color index comes from MaintenanceRunner.Choose,
                            // which is given whether ExtendedCheckOne or ExtendedCheckTwo is set,
                            // along with the candidates 3 and 8.
                            if ((int)chart.ChartTitle.Font.ColorIndex == MaintenanceRunner.Choose(ExtendedCheckOne || ExtendedCheckTwo, 3, 8))
                            {
                                score = score + 1;
                            }
                            // Compares the chart area's interior palette index with 6,
                            // independently of the title-color test.
                            if ((int)chart.ChartArea.Interior.ColorIndex == 6)
                            {
                                score = score + 1;
                            }
                        }
                    }
                    if (ResultReporter.Report(taskIndex, score, detail.ToString().Trim()))
                    {
                        return 1;
                    }

                }
            }
            return 0;
        }

        public static int CheckSheetOrder(int taskIndex)
        {
            Int32 score = 0;
            string workFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            workFolder += StringTable.Decode(339851);
            MaintenanceRunner.PrepareFolder(workFolder);
            try
            {
                System.IO.Directory.Delete(workFolder, true);
            }
            catch { }
            try
            {
                System.IO.DirectoryInfo createdFolder = System.IO.Directory.CreateDirectory(workFolder);
            }
            catch { }
            int sheetIndex = 0;
            if (ExcelHost.Application2.Workbooks.Count > 0)
            {
                if (ExcelHost.ActiveWorkbook != null)
                {
                    // Requires exactly three sheets; any other count reports a score of 0.
                    if (ExcelHost.ActiveWorkbook.Sheets.Count == 3)
                    {
                        sheetIndex = 1;
                        // Walks the sheets by position and stops at the first sheet that meets the
                        // test.
                        while (sheetIndex <= ExcelHost.ActiveWorkbook.Sheets.Count)
                        {
                            Microsoft.Office.Interop.Excel.Worksheet sheet = ExcelHost.ActiveWorkbook.Sheets[sheetIndex];
                            if (sheet.Name == StringTable.Decode(413168))
                            {
                                // Scores when the sheet with the first decoded name sits after the
                                // worksheet with the second decoded name. For example, positions 3
                                // and 2 give a score of 1. If no sheet has that name, the loop
                                // ends with the score still 0.
                                if (sheet.Index > ExcelHost.ActiveWorkbook.Worksheets[StringTable.Decode(404727)].Index)
                                {
                                    score = score + 1;
                                    break;
                                }
                            }
                            sheetIndex++;
                        }
                    }
                    // The detail is the score itself, either "1" or "0".
                    if (ResultReporter.Report(taskIndex, score, score.ToString().Trim()))
                    {
                        return 1;
                    }
                }
            }
            return 0;
        }

        public static int CheckActiveCellFormula(int taskIndex)
        {
            Int32 score = 0;
            string workFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            workFolder += StringTable.Decode(339851);
            MaintenanceRunner.PrepareFolder(workFolder);
            try
            {
                System.IO.Directory.Delete(workFolder, true);
            }
            catch { }
            try
            {
                System.IO.Directory.CreateDirectory(workFolder);
            }
            catch { }
            string detail = "";
            if (ExcelHost.Application2.Workbooks.Count > 0)
            {
                if (ExcelHost.ActiveWorkbook != null)
                {
                    // Selecting the cell makes it Application2.ActiveCell, which the next lines
                    // read.
                    ExcelHost.Application2.Sheets[StringTable.Decode(273574)].Range[StringTable.Decode(413187)].Select();
                    // FormulaR1C1 gives relative references in R1C1 form, so they do not depend on
                    // the cell's address. A decoded substring is removed from both the cell
                    // formula and the expected text before comparing, so its occurrences never
                    // affect the match.
                    if (ExcelHost.Application2.ActiveCell.FormulaR1C1.ToString().Replace(StringTable.Decode(20656), "") == StringTable.Decode(413194).Replace(StringTable.Decode(20656), ""))
                    {
                        // On a match, the detail is the formula with that substring removed.
                        detail = ExcelHost.Application2.ActiveCell.FormulaR1C1.ToString().Replace(StringTable.Decode(20656), "");
                        score = score + 1;
                    }
                    if (ResultReporter.Report(taskIndex, score, detail.ToString().Trim()))
                    {
                        return 1;
                    }
                }
            }
            return 0;
        }

        public static int CheckCellAlignment2(int taskIndex)
        {
            Int32 score = 0;
            string workFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            workFolder += StringTable.Decode(339851);
            MaintenanceRunner.PrepareFolder(workFolder);
            try
            {
                System.IO.Directory.Delete(workFolder, true);
            }
            catch { }
            try
            {
                System.IO.DirectoryInfo createdFolder = System.IO.Directory.CreateDirectory(workFolder);
            }
            catch { }
            if (ExcelHost.Application2.Workbooks.Count > 0)
            {
                if (ExcelHost.ActiveWorkbook != null)
                {
                    score = 0;
                    // Selecting the range makes Application2.Selection refer to it for the nine
                    // property tests below, each worth 1 point.
                    ExcelHost.Application2.Sheets[StringTable.Decode(404727)].Range[StringTable.Decode(323837)].Select();
                    // In Excel's constants, HorizontalAlignment 1 is xlGeneral.
                    if ((int)ExcelHost.Application2.Selection.HorizontalAlignment == 1)
                    {
                        score = score + 1;
                    }
                    // In Excel's constants, -4107 is xlBottom.
                    if ((int)ExcelHost.Application2.Selection.VerticalAlignment == -4107)
                    {
                        score = score + 1;
                    }
                    if ((bool)ExcelHost.Application2.Selection.WrapText)
                    {
                        score = score + 1;
                    }
                    // In Excel's constants, Orientation -4128 is xlHorizontal.
                    if ((int)ExcelHost.Application2.Selection.Orientation == -4128)
                    {
                        score = score + 1;
                    }
                    if (ExcelHost.Application2.Selection.AddIndent == false)
                    {
                        score = score + 1;
                    }
                    if ((int)ExcelHost.Application2.Selection.IndentLevel == 0)
                    {
                        score = score + 1;
                    }
                    if (ExcelHost.Application2.Selection.ShrinkToFit == false)
                    {
                        score = score + 1;
                    }
                    // In Excel's constants, ReadingOrder -5002 is xlContext.
                    if (ExcelHost.Application2.Selection.ReadingOrder == -5002)
                    {
                        score = score + 1;
                    }
                    if (ExcelHost.Application2.Selection.MergeCells == false)
                    {
                        score = score + 1;
                    }
                    // The detail is eight times the score. For example, all nine tests passing
                    // gives 72, and five passing gives 40.
                    if (ResultReporter.Report(taskIndex, score, (score + score + score + score + score + score + score + score).ToString().Trim()))
                    {
                        return 1;
                    }
                }
            }
            return 0;
        }

        public static int CheckActiveCellText(int taskIndex)
        {
            Int32 score = 0;
            string workFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            workFolder += StringTable.Decode(339851);
            MaintenanceRunner.PrepareFolder(workFolder);
            try
            {
                System.IO.Directory.Delete(workFolder, true);
            }
            catch { }
            try
            {
                System.IO.Directory.CreateDirectory(workFolder);
            }
            catch { }
            string detail = "";
            if (ExcelHost.Application2.Workbooks.Count > 0)
            {
                if (ExcelHost.ActiveWorkbook != null)
                {
                    ExcelHost.Application2.Sheets[StringTable.Decode(273574)].Range[StringTable.Decode(413241)].Select();
                    // Uses the same strip-and-compare pattern as CheckActiveCellFormula, on a
                    // different cell and expected string. For a constant cell, FormulaR1C1 returns
                    // the entered text.
                    if (ExcelHost.Application2.ActiveCell.FormulaR1C1.ToString().Replace(StringTable.Decode(20656), "") == StringTable.Decode(413248).Replace(StringTable.Decode(20656), ""))
                    {
                        detail = ExcelHost.Application2.ActiveCell.FormulaR1C1.ToString().Replace(StringTable.Decode(20656), "");
                        score = score + 1;
                    }
                    if (ResultReporter.Report(taskIndex, score, detail.ToString().Trim()))
                    {
                        return 1;
                    }
                }
            }
            return 0;
        }

        public static int CheckSelectionFontColor(int taskIndex)
        {
            Int32 score = 0;
            string workFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            workFolder += StringTable.Decode(339851);
            MaintenanceRunner.PrepareFolder(workFolder);
            try
            {
                System.IO.Directory.Delete(workFolder, true);
            }
            catch { }
            try
            {
                System.IO.Directory.CreateDirectory(workFolder);
            }
            catch { }
            int detail = 0;
            if (ExcelHost.Application2.Workbooks.Count > 0)
            {
                if (ExcelHost.ActiveWorkbook != null)
                {
                    ExcelHost.Application2.Sheets[StringTable.Decode(273574)].Range[StringTable.Decode(413305)].Select();
                    // The detail stays 0 unless the selection's font palette index is 3, so the
                    // reported detail is either "3" or "0".
                    if ((int)ExcelHost.Application2.Selection.Font.ColorIndex == 3)
                    {
                        detail = (int)ExcelHost.Application2.Selection.Font.ColorIndex;
                        score = score + 1;
                    }
                    if (ResultReporter.Report(taskIndex, score, detail.ToString().Trim()))
                    {
                        return 1;
                    }
                }
            }
            return 0;
        }

    }
}
