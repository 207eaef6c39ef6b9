/*
 * Grades the workbook open in the Excel host by comparing cell formulas, cell values, text labels
 * and the layout of a pivot table against fixed expected values. Each method checks that a
 * workbook is open and active, then picks one set of expectations by comparing
 * StateHolder.AccessVersion with decoded strings. The checks in each branch are nested, so every
 * one must pass before score goes from 0 to 1. That score is scaled into a point string, handed to
 * ResultReporter.Report with the task number, and the method returns 1 or 0 depending on what
 * Report returns.
 */
using System;
using Microsoft.Office.Interop.Excel;

namespace Validation
{
    internal partial class WorkbookValidator {
        /// <summary>
        /// Scores 1 only when two cells on one sheet hold one of the accepted formulas and also
        /// evaluate to the expected numbers, and 0 otherwise.
        /// </summary>
        public static int ValidateSheetTotals(int taskNumber)
        {
            int score = 0;
            string formula = "";
            int points = 0;
            // When no workbook is open or none is active, the method returns 0 at the end without
            // calling Report, so no result is recorded for the task.
            if (ExcelHost.Application2.Workbooks.Count > 0)
            {
                if (ExcelHost.ActiveWorkbook != null)
                {
                    // The version test chooses both the sheet and the expected results: this
                    // branch reads the sheet keyed 404727 and expects values 68 and 7, while the
                    // else branch reads the sheet keyed 278474 and expects 93 and 37.
                    if (StateHolder.AccessVersion == StringTable.Decode(1986))
                    {
                        // Each of the two cells passes if its R1C1 formula text matches any one of
                        // three accepted forms. The first form is assembled from decoded pieces
                        // joined by MaintenanceRunner.Chr(34). Here the comparison uses the text
                        // exactly as read, with no case change.
                        if (((Worksheet)ExcelHost.Application2.Sheets[StringTable.Decode(404727)]).get_Range(StringTable.Decode(27302), Type.Missing).FormulaR1C1.ToString() == StringTable.Decode(417434) + MaintenanceRunner.Chr(34) + StringTable.Decode(103625) + MaintenanceRunner.Chr(34) + StringTable.Decode(417491) || ((Worksheet)ExcelHost.Application2.Sheets[StringTable.Decode(404727)]).get_Range(StringTable.Decode(27302), Type.Missing).FormulaR1C1.ToString() == StringTable.Decode(417530) || ((Worksheet)ExcelHost.Application2.Sheets[StringTable.Decode(404727)]).get_Range(StringTable.Decode(27302), Type.Missing).FormulaR1C1.ToString() == StringTable.Decode(417643))
                        {
                            if (((Worksheet)ExcelHost.Application2.Sheets[StringTable.Decode(404727)]).get_Range(StringTable.Decode(27307), Type.Missing).FormulaR1C1.ToString() == StringTable.Decode(417758) + MaintenanceRunner.Chr(34) + StringTable.Decode(103625) + MaintenanceRunner.Chr(34) + StringTable.Decode(417815) || ((Worksheet)ExcelHost.Application2.Sheets[StringTable.Decode(404727)]).get_Range(StringTable.Decode(27307), Type.Missing).FormulaR1C1.ToString() == StringTable.Decode(417862) || ((Worksheet)ExcelHost.Application2.Sheets[StringTable.Decode(404727)]).get_Range(StringTable.Decode(27307), Type.Missing).FormulaR1C1.ToString() == StringTable.Decode(417983))
                            {
                                // The values are checked only after both formulas match, so right
                                // numbers typed in as constants fail. The cell text is parsed with
                                // double.Parse and compared exactly, for example 68 then 7.
                                if (double.Parse(((Worksheet)ExcelHost.Application2.Sheets[StringTable.Decode(404727)]).get_Range(StringTable.Decode(27302), Type.Missing).get_Value(Type.Missing).ToString()) == 68d)
                                {
                                    if (double.Parse(((Worksheet)ExcelHost.Application2.Sheets[StringTable.Decode(404727)]).get_Range(StringTable.Decode(27307), Type.Missing).get_Value(Type.Missing).ToString()) == 7d)
                                    {
                                        score++;
                                    }
                                }
                            }
                        }

                    }
                    else
                    {
                        // In the else branch the formula text is lowercased before it is compared,
                        // and formula is reused for the second cell.
                        formula = ((Worksheet)ExcelHost.Application2.Sheets[StringTable.Decode(278474)]).get_Range(StringTable.Decode(27302), Type.Missing).FormulaR1C1.ToString().ToLower();
                        if (formula == StringTable.Decode(418106) + MaintenanceRunner.Chr(34) + StringTable.Decode(415909) + MaintenanceRunner.Chr(34) + StringTable.Decode(418163) || formula == StringTable.Decode(418202) || formula == StringTable.Decode(418315))
                        {
                            formula = ((Worksheet)ExcelHost.Application2.Sheets[StringTable.Decode(278474)]).get_Range(StringTable.Decode(27307), Type.Missing).FormulaR1C1.ToString().ToLower();
                            if (formula == StringTable.Decode(418430) + MaintenanceRunner.Chr(34) + StringTable.Decode(415909) + MaintenanceRunner.Chr(34) + StringTable.Decode(418487) || formula == StringTable.Decode(418534) || formula == StringTable.Decode(418655))
                            {
                                // The same two cells, keyed 27302 and 27307, are read from this
                                // branch's sheet and must evaluate to exactly 93 and 37.
                                if (double.Parse(((Worksheet)ExcelHost.Application2.Sheets[StringTable.Decode(278474)]).get_Range(StringTable.Decode(27302), Type.Missing).get_Value(Type.Missing).ToString()) == 93d)
                                {
                                    if (double.Parse(((Worksheet)ExcelHost.Application2.Sheets[StringTable.Decode(278474)]).get_Range(StringTable.Decode(27307), Type.Missing).get_Value(Type.Missing).ToString()) == 37d)
                                    {
                                        score++;
                                    }
                                }
                            }
                        }
                    }
                    // The four summed terms give points = 4 × score, so a pass reports "4" and a
                    // fail reports "0".
                    points = (score) + (score) + (score) + score;
                    // The method returns Report's outcome as 1 or 0 rather than the score itself.
                    if (ResultReporter.Report(taskNumber, score, points.ToString().Trim()))
                    {
                        return 1;
                    }
                    else
                    {
                        return 0;
                    }
                }
            }
            // Reached only when no workbook is open or none is active.
            return 0;
        }

        /// <summary>
        /// Checks two text label cells and two numeric cells on a sheet that depends on
        /// AccessVersion, and reports points = 2 × score.
        /// </summary>
        public static int ValidateSummaryRows(int taskNumber)
        {
            int score = 0;
            int points = 0;
            if (ExcelHost.Application2.Workbooks.Count > 0)
            {
                if (ExcelHost.ActiveWorkbook != null)
                {
                    // This method has three version branches. The first two each require one pair
                    // of labels, with different expected numbers in the second cell, 1422 and 666.
                    // The else branch accepts either label pair.
                    if (StateHolder.AccessVersion == StringTable.Decode(1986))
                    {
                        // Both the cell text and the decoded expected label are lowercased, so the
                        // label comparison ignores case. The cell keyed 406033 is checked first,
                        // then the one keyed 418778.
                        if (((Worksheet)ExcelHost.Application2.Sheets[StringTable.Decode(404727)]).get_Range(StringTable.Decode(406033), Type.Missing).get_Value(Type.Missing).ToString().ToLower() == StringTable.Decode(327400).ToLower())
                        {
                            if (((Worksheet)ExcelHost.Application2.Sheets[StringTable.Decode(404727)]).get_Range(StringTable.Decode(418778), Type.Missing).get_Value(Type.Missing).ToString().ToLower() == StringTable.Decode(327432).ToLower())
                            {
                                // Numeric cells are read only after both labels match. The cell
                                // keyed 406023 must equal 1044 and the one keyed 418783 must equal
                                // 1422.
                                if (double.Parse(((Worksheet)ExcelHost.Application2.Sheets[StringTable.Decode(404727)]).get_Range(StringTable.Decode(406023), Type.Missing).get_Value(Type.Missing).ToString()) == 1044d)
                                {
                                    if (double.Parse(((Worksheet)ExcelHost.Application2.Sheets[StringTable.Decode(404727)]).get_Range(StringTable.Decode(418783), Type.Missing).get_Value(Type.Missing).ToString()) == 1422d)
                                    {
                                        score++;
                                    }
                                }
                            }
                        }

                    }
                    else if (StateHolder.AccessVersion == StringTable.Decode(17179))
                    {
                        // This branch reads the sheet keyed 278457 and expects the label pair
                        // keyed 327407 and 327439.
                        if (((Worksheet)ExcelHost.Application2.Sheets[StringTable.Decode(278457)]).get_Range(StringTable.Decode(406033), Type.Missing).get_Value(Type.Missing).ToString().ToLower() == StringTable.Decode(327407).ToLower())
                        {
                            if (((Worksheet)ExcelHost.Application2.Sheets[StringTable.Decode(278457)]).get_Range(StringTable.Decode(418778), Type.Missing).get_Value(Type.Missing).ToString().ToLower() == StringTable.Decode(327439).ToLower())
                            {
                                if (double.Parse(((Worksheet)ExcelHost.Application2.Sheets[StringTable.Decode(278457)]).get_Range(StringTable.Decode(406023), Type.Missing).get_Value(Type.Missing).ToString()) == 1044d)
                                {
                                    // Here the second numeric cell must equal 666 instead of 1422.
                                    // The first cell still has to be 1044.
                                    if (double.Parse(((Worksheet)ExcelHost.Application2.Sheets[StringTable.Decode(278457)]).get_Range(StringTable.Decode(418783), Type.Missing).get_Value(Type.Missing).ToString()) == 666d)
                                    {
                                        score++;
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // && binds tighter than ||, so this reads as (labels 327407 and 327439) or
                        // (labels 327400 and 327432). One matching pair on the sheet keyed 278474
                        // is enough, and both labels in that pair must match.
                        if (((Worksheet)ExcelHost.Application2.Sheets[StringTable.Decode(278474)]).get_Range(StringTable.Decode(406033), Type.Missing).get_Value(Type.Missing).ToString().ToLower() == StringTable.Decode(327407).ToLower() && ((Worksheet)ExcelHost.Application2.Sheets[StringTable.Decode(278474)]).get_Range(StringTable.Decode(418778), Type.Missing).get_Value(Type.Missing).ToString().ToLower() == StringTable.Decode(327439).ToLower() || ((Worksheet)ExcelHost.Application2.Sheets[StringTable.Decode(278474)]).get_Range(StringTable.Decode(406033), Type.Missing).get_Value(Type.Missing).ToString().ToLower() == StringTable.Decode(327400).ToLower() && ((Worksheet)ExcelHost.Application2.Sheets[StringTable.Decode(278474)]).get_Range(StringTable.Decode(418778), Type.Missing).get_Value(Type.Missing).ToString().ToLower() == StringTable.Decode(327432).ToLower())
                        {
                            // Whichever label pair matched, the numbers must be 1044 and 1422.
                            if (double.Parse(((Worksheet)ExcelHost.Application2.Sheets[StringTable.Decode(278474)]).get_Range(StringTable.Decode(406023), Type.Missing).get_Value(Type.Missing).ToString()) == 1044d)
                            {
                                if (double.Parse(((Worksheet)ExcelHost.Application2.Sheets[StringTable.Decode(278474)]).get_Range(StringTable.Decode(418783), Type.Missing).get_Value(Type.Missing).ToString()) == 1422d)
                                {
                                    score++;
                                }
                            }
                        }
                    }
                    // points = 2 × score, which gives "2" on a pass and "0" on a fail.
                    points = (score) + (score);
                    // Report's boolean result becomes the return value of 1 or 0.
                    if (ResultReporter.Report(taskNumber, score, points.ToString().Trim()))
                    {
                        return 1;
                    }
                    else
                    {
                        return 0;
                    }
                }
            }
            return 0;
        }

        /// <summary>
        /// Inspects the first pivot table on the first worksheet: its source range, how many fields
        /// are visible, the one column field, the one row field and the one data field. A full pass
        /// reports points = 5 × score.
        /// </summary>
        public static int ValidatePivotTable(int taskNumber)
        {
            int score = 0;
            int points = 0;
            if (ExcelHost.Application2.Workbooks.Count > 0)
            {
                if (ExcelHost.ActiveWorkbook != null)
                {
                    // Worksheets[1] and PivotTables(1) use Excel's 1-based indexing. Nothing here
                    // looks up the pivot table by name.
                    Microsoft.Office.Interop.Excel.PivotTable pivot = (Microsoft.Office.Interop.Excel.PivotTable)((Worksheet)ExcelHost.Application2.Worksheets[1]).PivotTables(1);
                    // The four field collections are fetched once, before branching, because every
                    // version branch checks their counts and names.
                    Microsoft.Office.Interop.Excel.PivotFields visibleFields = (Microsoft.Office.Interop.Excel.PivotFields)pivot.get_VisibleFields(Type.Missing);
                    Microsoft.Office.Interop.Excel.PivotFields columnFields = (Microsoft.Office.Interop.Excel.PivotFields)pivot.get_ColumnFields(Type.Missing);
                    Microsoft.Office.Interop.Excel.PivotFields rowFields = (Microsoft.Office.Interop.Excel.PivotFields)pivot.get_RowFields(Type.Missing);
                    Microsoft.Office.Interop.Excel.PivotFields dataFields = (Microsoft.Office.Interop.Excel.PivotFields)pivot.get_DataFields(Type.Missing);
                    // Each branch expects a different source range and different field names, but
                    // every branch requires exactly 3 visible fields and exactly one field each in
                    // the columns, rows and data areas.
                    if (StateHolder.AccessVersion == StringTable.Decode(1986))
                    {
                        // SourceData is compared as text with the expected range reference. The
                        // requirement of 3 visible fields is combined into this same test.
                        if (pivot.SourceData.ToString() == StringTable.Decode(418788) && visibleFields.Count == 3)
                        {
                            if (columnFields.Count == 1)
                            {
                                if (((PivotField)columnFields.Item(1)).Name.ToString() == StringTable.Decode(117127))
                                {
                                    if (rowFields.Count == 1)
                                    {
                                        if (((PivotField)rowFields.Item(1)).Name.ToString() == StringTable.Decode(70813))
                                        {
                                            if (dataFields.Count == 1)
                                            {
                                                // When the first two characters of
                                                // StateHolder.VersionText match the decoded key
                                                // 321954, the data field's name is not checked.
                                                // Instead the worksheet cell keyed 418825 must read
                                                // exactly 1044.
                                                if (MaintenanceRunner.Left(StateHolder.VersionText, 2) == StringTable.Decode(321954))
                                                {
                                                    // This reads the computed cell value on the sheet
                                                    // keyed 404727, not the pivot field, so the cell has
                                                    // to hold the pivot result.
                                                    if (double.Parse(((Worksheet)ExcelHost.Application2.Sheets[StringTable.Decode(404727)]).get_Range(StringTable.Decode(418825), Type.Missing).get_Value(Type.Missing).ToString()) == 1044d)
                                                    {
                                                        score++;
                                                    }
                                                }
                                                else if (((PivotField)dataFields.Item(1)).Name.ToString().ToLower() == StringTable.Decode(418832).ToLower() || ((PivotField)dataFields.Item(1)).Name.ToString().ToLower() == StringTable.Decode(418871).ToLower())
                                                {
                                                    // On other VersionText values, the data field name
                                                    // must match either of two accepted names, with both
                                                    // sides lowercased.
                                                    score++;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }

                    }
                    else if (StateHolder.AccessVersion == StringTable.Decode(17179))
                    {
                        // In this branch any of three source range texts is accepted. The
                        // field-count check follows as a separate step rather than being combined
                        // with it.
                        if (pivot.SourceData.ToString() == StringTable.Decode(418920) || pivot.SourceData.ToString() == StringTable.Decode(418961) || pivot.SourceData.ToString() == StringTable.Decode(419002))
                        {
                            if (visibleFields.Count == 3)
                            {
                                if (columnFields.Count == 1)
                                {
                                    if (((PivotField)columnFields.Item(1)).Name.ToString() == StringTable.Decode(134116))
                                    {
                                        if (rowFields.Count == 1)
                                        {
                                            if (((PivotField)rowFields.Item(1)).Name.ToString() == StringTable.Decode(419079))
                                            {
                                                if (dataFields.Count == 1)
                                                {
                                                    // Only the data field's name is lowercased here. The
                                                    // decoded expected text is compared exactly as it
                                                    // comes back.
                                                    if (((PivotField)dataFields.Item(1)).Name.ToString().ToLower() == StringTable.Decode(419104))
                                                    {
                                                        score++;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }

                            }
                        }
                    }
                    else
                    {
                        // The fallback branch uses its own source range and field names, keyed
                        // 419137, 117171, 70888 and 419174, and is otherwise structured like the
                        // first branch.
                        if (pivot.SourceData.ToString() == StringTable.Decode(419137) && visibleFields.Count == 3)
                        {
                            if (columnFields.Count == 1)
                            {
                                if (((PivotField)columnFields.Item(1)).Name.ToString() == StringTable.Decode(117171))
                                {
                                    if (rowFields.Count == 1)
                                    {
                                        if (((PivotField)rowFields.Item(1)).Name.ToString() == StringTable.Decode(70888))
                                        {
                                            if (dataFields.Count == 1)
                                            {
                                                // The data field name is compared
                                                // case-insensitively, because both sides are
                                                // lowercased.
                                                if (((PivotField)dataFields.Item(1)).Name.ToString().ToLower() == StringTable.Decode(419174).ToLower())
                                                {
                                                    score++;
                                                }
                                            }
                                        }
                                    }
                                }

                            }
                        }
                    }
                    // The five summed terms give points = 5 × score, so a correct pivot table
                    // reports "5".
                    points = (score) + (score) + (score) + (score) + score;
                    // Report's result is turned into 1 or 0 for the caller.
                    if (ResultReporter.Report(taskNumber, score, points.ToString().Trim()))
                    {
                        return 1;
                    }
                    else
                    {
                        return 0;
                    }
                }
            }
            // Returned without reporting when there is no open or active workbook.
            return 0;
        }
    }
}
