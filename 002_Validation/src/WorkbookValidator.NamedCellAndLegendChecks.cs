/*
 * Each public check reads the open Excel workbook through the shared ExcelHost handle and counts
 * the conditions that hold in failFlags. It passes that count, the caller's taskId and an observed
 * text value to ResultReporter.Report. A check returns 1 only when Report returns true, and 0 when
 * there are no workbooks, no active workbook, or Report returns false. Sheet names, cell addresses
 * and expected values all come from StringTable.Decode. The two formula checks choose their sheet
 * from StateHolder.AccessVersion, and the legend checks select the first shape on the first sheet
 * so that window 1 exposes it as ActiveChart.
 */
using System;
using System.IO;
using Microsoft.Office.Interop.Excel;

namespace Validation {
    internal partial class WorkbookValidator
    {
        //At least 1 odd cell formatting detected.
        public static int CheckSelectedCellFormat(int taskId)
        {
            int failFlags = 0;
            // The working folder sits under the user's roaming application data folder with a
            // table-supplied suffix, and each call deletes it and creates it again. Nothing later
            // in this method reads the folder.
            string WorkingDir = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);
            WorkingDir += StringTable.Decode(339851);
            MaintenanceRunner.PrepareFolder(WorkingDir);
            // Try to delete the directory if it already exists 
            try { Directory.Delete(WorkingDir, true); } catch { };
            // Then create it, makes the working dir easy to reference later 
            try { DirectoryInfo TempDir = Directory.CreateDirectory(WorkingDir); } catch { };
            // GotValue is filled only once the font style matches, so a mismatch on the number
            // format or font style is reported with an empty value.
            string GotValue = "";
            if (ExcelHost.Application2.Workbooks.Count > 0)
            {
                if (ExcelHost.ActiveWorkbook != null)
                {
                    // The sheet is activated first because Excel's Range.Select fails on a sheet
                    // that is not active. Every check below reads Application.Selection, so the
                    // result depends on this selection and not on a range object.
                    ExcelHost.Application2.Sheets[StringTable.Decode(273574)].Activate();
                    ExcelHost.Application2.Sheets[StringTable.Decode(273574)].Range[StringTable.Decode(413316)].Select();
                    // The nested ifs form one AND chain over ten properties: number format, font
                    // style, size, strikethrough, superscript, subscript, outline, shadow,
                    // underline and color index. failFlags therefore ends at 1 only when all ten
                    // match, and at 0 otherwise.
                    if ((ExcelHost.Application2.Selection.NumberFormat).ToString() == StringTable.Decode(413327))
                    { if ((ExcelHost.Application2.Selection.Font.FontStyle).ToString() == StringTable.Decode(413342))
                        {
                            GotValue = (ExcelHost.Application2.Selection.Font.FontStyle).ToString();
                            // Size is compared as a number, so a selection sized 10.5 or 11 fails
                            // here.
                            if ((ExcelHost.Application2.Selection.Font.Size) == 10)
                            {
                                if (!(ExcelHost.Application2.Selection.Font.Strikethrough))
                                {
                                    if (!(ExcelHost.Application2.Selection.Font.Superscript))
                                    {
                                        if (!(ExcelHost.Application2.Selection.Font.Subscript))
                                        {
                                            if (!(ExcelHost.Application2.Selection.Font.OutlineFont))
                                            {
                                                if (!(ExcelHost.Application2.Selection.Font.Shadow))
                                                {
                                                    if ((ExcelHost.Application2.Selection.Font.Underline) == (int)XlUnderlineStyle.xlUnderlineStyleNone)
                                                    {
                                                        // The xlAutomatic constant is cast to int so that it
                                                        // compares with the index Excel returns for a font
                                                        // using automatic color.
                                                        if ((ExcelHost.Application2.Selection.Font.ColorIndex) == (int)Constants.xlAutomatic)
                                                        { failFlags++; }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }



                    // The trimmed font style text is the observed value, and Report alone decides
                    // pass or fail from the count.
                    if (ResultReporter.Report(taskId, failFlags, GotValue.ToString().Trim()))
                    {
                        return 1;
                    }

                }
            }
            return 0;
        }


        //AM120 reference error.
        public static int CheckNamedCellFormula(int taskId)
        {
            int failFlags = 0;
            string GotValue = "";
            if (ExcelHost.Application2.Workbooks.Count > 0)
            {
                if (ExcelHost.ActiveWorkbook != null)
                {
                    // There are three sheet choices: one AccessVersion value, a second value, and
                    // every other value, including null, which falls to a third sheet. The cell
                    // and the expected formula are the same in all three branches.
                    if (StateHolder.AccessVersion == StringTable.Decode(1986))
                    {
                        // Both the cell's R1C1 formula and the expected formula have the same
                        // table string stripped before comparing. Two formulas that differ only by
                        // that string's occurrences therefore count as equal.
                        if ((ExcelHost.Application2.Sheets[StringTable.Decode(404727)].Range[StringTable.Decode(413367)].FormulaR1C1).ToString().Replace(StringTable.Decode(20656), "") == StringTable.Decode(413374).Replace(StringTable.Decode(20656), ""))
                        {
                            // The stripped formula becomes the observed value only on a match, so
                            // failFlags is 0 or 1 and a mismatch reports an empty value.
                            GotValue = (ExcelHost.Application2.Sheets[StringTable.Decode(404727)].Range[StringTable.Decode(413367)].FormulaR1C1).ToString().Replace(StringTable.Decode(20656), "");
                            failFlags++;
                        }
                    }
                    else
                    {
                        if (StateHolder.AccessVersion == StringTable.Decode(17179))
                        {
                            if ((ExcelHost.Application2.Sheets[StringTable.Decode(278457)].Range[StringTable.Decode(413367)].FormulaR1C1).ToString().Replace(StringTable.Decode(20656), "") == StringTable.Decode(413374).Replace(StringTable.Decode(20656), ""))
                            {
                                GotValue = (ExcelHost.Application2.Sheets[StringTable.Decode(278457)].Range[StringTable.Decode(413367)].FormulaR1C1).ToString().Replace(StringTable.Decode(20656), "");
                                failFlags++;
                            }
                        }
                        else
                        {
                            // Any AccessVersion other than the two tested values lands here.
                            if ((ExcelHost.Application2.Sheets[StringTable.Decode(413399)].Range[StringTable.Decode(413367)].FormulaR1C1).ToString().Replace(StringTable.Decode(20656), "") == StringTable.Decode(413374).Replace(StringTable.Decode(20656), ""))
                            {
                                GotValue = (ExcelHost.Application2.Sheets[StringTable.Decode(413399)].Range[StringTable.Decode(413367)].FormulaR1C1).ToString().Replace(StringTable.Decode(20656), "");
                                failFlags++;
                            }
                        }
                    }
                    if (ResultReporter.Report(taskId, failFlags, GotValue.ToString().Trim()))
                    {
                        return 1;
                    }
                }
            }
            return 0;
        }

        //AM120 array reference error.
        public static int CheckCellValueOnSheets(int taskId)
        {
            int failFlags = 0;
            string GotValue = "";
            if (ExcelHost.Application2.Workbooks.Count > 0)
            {
                if (ExcelHost.ActiveWorkbook != null)
                {
                    // The logic matches the named-cell check: a three-way sheet choice and a
                    // token-stripped formula comparison. It differs only in the cell, the expected
                    // formula and the third sheet's name.
                    if (StateHolder.AccessVersion == StringTable.Decode(1986))
                    {
                        if ((ExcelHost.Application2.Sheets[StringTable.Decode(404727)].Range[StringTable.Decode(413412)].FormulaR1C1).ToString().Replace(StringTable.Decode(20656), "") == StringTable.Decode(413419).Replace(StringTable.Decode(20656), ""))
                        {
                            GotValue = (ExcelHost.Application2.Sheets[StringTable.Decode(404727)].Range[StringTable.Decode(413412)].FormulaR1C1).ToString().Replace(StringTable.Decode(20656), "");
                            failFlags++;
                        }

                    }
                    else
                    {
                        if (StateHolder.AccessVersion == StringTable.Decode(17179))
                        {

                            if ((ExcelHost.Application2.Sheets[StringTable.Decode(278457)].Range[StringTable.Decode(413412)].FormulaR1C1).ToString().Replace(StringTable.Decode(20656), "") == StringTable.Decode(413419).Replace(StringTable.Decode(20656), ""))
                            {
                                GotValue = (ExcelHost.Application2.Sheets[StringTable.Decode(278457)].Range[StringTable.Decode(413412)].FormulaR1C1).ToString().Replace(StringTable.Decode(20656), "");
                                failFlags++;
                            }

                        }
                        else
                        {
                            // This branch uses a different third sheet from the named-cell check,
                            // although the second branch's sheet is shared.
                            if ((ExcelHost.Application2.Sheets[StringTable.Decode(278474)].Range[StringTable.Decode(413412)].FormulaR1C1).ToString().Replace(StringTable.Decode(20656), "") == StringTable.Decode(413419).Replace(StringTable.Decode(20656), ""))
                            {
                                GotValue = (ExcelHost.Application2.Sheets[StringTable.Decode(278474)].Range[StringTable.Decode(413412)].FormulaR1C1).ToString().Replace(StringTable.Decode(20656), "");
                                failFlags++;
                            }
                        }
                    }

                    if (ResultReporter.Report(taskId, failFlags, GotValue.ToString().Trim()))
                    {
                        return 1;
                    }
                }
            }
            return 0;
        }

        /// <summary>
        /// Scores 0, 1 or 2. The first point comes when window 1 has an active chart, and the
        /// second when that chart's name contains either of two table strings. Both the name and
        /// the search strings are lowercased, so a difference in letter case alone does not block a
        /// match.
        /// </summary>
        public static int CheckChartName(int taskId)
        {
            int failFlags = 0;
            if (ExcelHost.Application2.Workbooks.Count > 0)
            {
                if (ExcelHost.ActiveWorkbook != null)
                {
                    try
                    {
                        // ActiveChart is null if window 1 has no active chart, and failFlags then
                        // stays at 0.
                        Chart chartdata = (Chart)ExcelHost.Application2.Windows[1].ActiveChart;
                        // Nothing is selected beforehand, so the result depends on whichever chart
                        // is already active in window 1.
                        if (chartdata != null) failFlags++;
                        if (chartdata != null && (chartdata.Name.ToString().ToLower().Contains(StringTable.Decode(327688).ToLower()) || chartdata.Name.ToString().ToLower().Contains(StringTable.Decode(273277).ToLower())))
                        {
                            failFlags++;
                        }
                    }
                    catch { }
                    // The observed value sent is four times the count as text: 0 gives "0", 1
                    // gives "4" and 2 gives "8".
                    if (ResultReporter.Report(taskId, failFlags, (failFlags + failFlags + failFlags + failFlags).ToString().Trim()))
                    {
                        return 1;
                    }
                }
            }
            return 0;
        }

        /// <summary>
        /// Scores 1 when the legend's interior Color equals 255. In Excel's packed color value (red
        /// + green*256 + blue*65536), 255 is pure red.
        /// </summary>
        public static int CheckLegendColor(int taskId)
        {
            int failFlags = 0;
            string GotValue = "";
            if (ExcelHost.Application2.Workbooks.Count > 0)
            {
                if (ExcelHost.ActiveWorkbook != null)
                {
                    // Activating workbook 1 and selecting its first sheet and then its first shape
                    // makes that shape the active chart of window 1. If the sheet has no shapes,
                    // or the first shape is not a chart, the steps before the try block throw, and
                    // the exception leaves the method.
                    ExcelHost.Application2.Workbooks[1].Activate();
                    ((Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Select();
                    ((Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Shapes.Item(1).Select();
                    Chart chartdata = (Chart)ExcelHost.Application2.Windows[1].ActiveChart;
                    SeriesCollection lSeries = (SeriesCollection)chartdata.SeriesCollection(Type.Missing);

                    try
                    {
                        // Any exception while reading the legend is swallowed and leaves failFlags
                        // at 0.
                        if ((chartdata.Legend.Interior.Color) == 255)
                        {
                            GotValue = (chartdata.Legend.Interior.Color).ToString();
                            failFlags++;
                        }
                    }
                    catch { }
                    // The read is repeated only when the first attempt left the count at 0, so
                    // failFlags ends at 0 or 1.
                    if (failFlags <= 0)
                    {
                        try
                        {
                            if ((chartdata.Legend.Interior.Color) == 255)
                            {
                                GotValue = (chartdata.Legend.Interior.Color).ToString();
                                failFlags++;
                            }
                        }
                        catch { }
                    }

                    // On a match the observed value is the color number as text, for example
                    // "255". Otherwise it is empty.
                    if (ResultReporter.Report(taskId, failFlags, GotValue.ToString().Trim()))
                    {
                        return 1;
                    }
                }
            }
            return 0;
        }

        //AM200 Legend Text too large or colored red
        public static int CheckLegendFontSize(int taskId)
        {
            int failFlags = 0;
            string GotValue = "";
            if (ExcelHost.Application2.Workbooks.Count > 0)
            {
                if (ExcelHost.ActiveWorkbook != null)
                {
                    ExcelHost.Application2.Workbooks[1].Activate();
                    ((Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Select();
                    ((Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Shapes.Item(1).Select();
                    // The chart is reached by the same workbook, sheet and shape selection as in
                    // the legend color check, with the same behavior when no chart is found.
                    Chart chartdata = (Chart)ExcelHost.Application2.Windows[1].ActiveChart;
                    SeriesCollection lSeries = (SeriesCollection)chartdata.SeriesCollection(Type.Missing);
                    try
                    {
                        // A legend font size of exactly 12 gives one point, and only then does a
                        // red font color (255) add a second. The count is therefore 0, 1 or 2, and
                        // a red legend at size 11 scores 0.
                        if ((chartdata.Legend.Font.Size) == 12)
                        {
                            GotValue = (chartdata.Legend.Font.Size).ToString();
                            failFlags++;
                            if ((chartdata.Legend.Font.Color) == 255)
                            {
                                failFlags++;
                            }
                        }
                    }
                    catch { failFlags = 0; }
                    // The retry swallows exceptions without resetting. A size point gained before
                    // a failed color read is kept, giving a count of 1 with the font size as the
                    // observed value.
                    if (failFlags <= 0)
                    {
                        try
                        {
                            if ((chartdata.Legend.Font.Size) == 12)
                            {
                                GotValue = (chartdata.Legend.Font.Size).ToString();
                                failFlags++;
                                if ((chartdata.Legend.Font.Color) == 255)
                                {
                                    failFlags++;
                                }
                            }
                        }
                        catch { }
                    }

                    // The observed value is the legend font size as text, for example "12", or
                    // empty when the size did not match.
                    if (ResultReporter.Report(taskId, failFlags, GotValue.ToString().Trim()))
                    {
                        return 1;
                    }
                }
            }
            return 0;
        }
    }
}
