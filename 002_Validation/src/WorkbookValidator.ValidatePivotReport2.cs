/*
 * Grades an Excel task by opening a workbook from the database path, then checking its worksheet
 * count, a pivot table's page, data, column and row fields, three header cells, a line chart and a
 * pie chart, and a pair of formula cells. Each passed check is recorded through
 * MaintenanceRunner.MarkPassed, and most also add one point to score. Each failed check appends
 * its FailMessage text to errors. The four ExtendedCheck flags choose the file-name suffix and
 * which cells hold the headers. After Office sessions are closed, the result is reported and
 * returned only when StateHolder marks the run as the matching kind or as a batch.
 */
namespace Validation
{
    using Microsoft.Office.Interop.Excel;
    using System;

    internal partial class WorkbookValidator
    {
        // Methods
        public static int ValidatePivotReport2(int taskId)
        {
            int score = 0;
            int found = 0;
            int index = 0;
            string errors = "";
            _Worksheet sheet;
            string[] ranges = null;
            bool matched = false;

            // The field is cleared first, and a ref alias to it is then passed to OpenWorkbook.
            // The workbook it opens lands directly in the shared ExcelHost.ActiveWorkbook, which
            // PrepareWorkbook uses next.
            ExcelHost.ActiveWorkbook = null;
            ref Workbook workbook = ref ExcelHost.ActiveWorkbook;
            string basePath = StateHolder.DatabasePath;
            string fileName = StringTable.Decode(406955);
            // This combined flag picks the file suffix here. The same four flags are tested again
            // later to pick the header cell layout and the formula-cell branch.
            bool extended = ExtendedCheckOne || ExtendedCheckTwo || ExtendedCheckThree || ExtendedCheckFour;

            // The path is the base path, then the decoded file name, then a suffix that
            // MaintenanceRunner.Choose picks from the extended flag. If the open fails, every
            // check is skipped and only FinalizeErrors runs on the empty error text.
            if (OpenWorkbook(ref workbook, basePath + fileName + MaintenanceRunner.Choose(extended, StringTable.Decode(2656), "")))
            {
                PrepareWorkbook(ref ExcelHost.ActiveWorkbook);
                score = 0;
                ProcessTextReader.Content = StringTable.Decode(16172);
                errors = "";
                ProcessTextReader.lastDetail = StringTable.Decode(16172);
                // Later checks read the first workbook of the application's Workbooks collection,
                // not the ActiveWorkbook reference directly.
                _Workbook book = (_Workbook)((_Application)ExcelHost.Application2).Workbooks[1];

                // Exactly two worksheets are required. Any other count records failure 2313 alone,
                // and every later check is skipped.
                if (book.Worksheets.Count == 2)
                {
                    MaintenanceRunner.MarkPassed(2313, true, false);
                    // The sheet names are compared after lowercasing both sides. If the first
                    // sheet has the given name, the second sheet is inspected. Otherwise the first
                    // sheet is inspected whatever the second is called.
                    if (((_Worksheet)book.Worksheets[1]).Name.ToString().ToLower() == StringTable.Decode(230406).ToLower())
                    {
                        sheet = (_Worksheet)book.Worksheets[2];
                    }
                    else
                    {
                        sheet = (_Worksheet)book.Worksheets[1];
                    }

                    string[] parts;
                    string[] cells;

                    // Exactly one pivot table must exist. With none or several, only the detail
                    // and failure 2311 are recorded, and the checks up to the formula-cell step
                    // are skipped.
                    if (((PivotTables)sheet.PivotTables(System.Type.Missing)).Count == 1)
                    {
                        MaintenanceRunner.AddDetail(true, StringTable.Decode(175424), sheet.Name.ToString());
                        MaintenanceRunner.MarkPassed(2311, true, false);
                        score++;
                        // COM collections here are 1-based, so index 1 is the only pivot table.
                        PivotTable pivot = (PivotTable)sheet.PivotTables(1);

                        // The page field name is compared with case taken into account, unlike the
                        // other field checks; a pivot without a page field has no page range.
                        if (pivot.PageRange?.PivotField.Name.ToString() == StringTable.Decode(367308))
                        {
                            MaintenanceRunner.MarkPassed(2297, true, false);
                            score++;
                        }
                        else
                        {
                            errors += MaintenanceRunner.FailMessage(2297, false, false, -1);
                        }

                        // The data field check passes only with a single data field whose
                        // lowercased name equals the lowercased expected name. Two data fields
                        // fail even if one of them matches.
                        if (((PivotFields)pivot.get_DataFields(System.Type.Missing)).Count == 1
                            && ((PivotField)pivot.get_DataFields(1)).Name.ToString().ToLower() == StringTable.Decode(365159).ToLower())
                        {
                            MaintenanceRunner.MarkPassed(2298, true, false);
                            score++;
                        }
                        else
                        {
                            errors += MaintenanceRunner.FailMessage(2298, false, false, -1);
                        }

                        // The column field check follows the same rule: exactly one field, with
                        // its name compared case-insensitively.
                        if (((PivotFields)pivot.get_ColumnFields(System.Type.Missing)).Count == 1
                            && ((PivotField)pivot.get_ColumnFields(1)).Name.ToString().ToLower() == StringTable.Decode(405948).ToLower())
                        {
                            MaintenanceRunner.MarkPassed(2300, true, false);
                            score++;
                        }
                        else
                        {
                            errors += MaintenanceRunner.FailMessage(2300, false, false, -1);
                        }

                        // Exactly two row fields must exist. found counts how many of them match
                        // either expected name. For example, if both fields match, found is 2,
                        // both checks are marked, and score rises by one point for the pair.
                        if (((PivotFields)pivot.get_RowFields(System.Type.Missing)).Count == 2)
                        {
                            found = 0;
                            for (index = 1; index <= ((PivotFields)pivot.get_RowFields(System.Type.Missing)).Count; index++)
                            {
                                string rowName = ((PivotField)pivot.get_RowFields(index)).Name.ToString().ToLower();
                                if (rowName == StringTable.Decode(220695).ToLower())
                                {
                                    found++;
                                }
                                if (rowName == StringTable.Decode(406038).ToLower())
                                {
                                    found++;
                                }
                            }
                            if (found == 2)
                            {
                                MaintenanceRunner.MarkPassed(2302, true, true);
                                MaintenanceRunner.MarkPassed(2303, true, true);
                                score++;
                            }
                            else if (found == 1)
                            {
                                MaintenanceRunner.MarkPassed(2303, true, true);
                                errors += MaintenanceRunner.FailMessage(2302, false, false, -1);
                            }
                            else
                            {
                                MaintenanceRunner.MarkPassed(2302, true, true);
                                errors += MaintenanceRunner.FailMessage(2303, false, false, -1);
                            }
                        }
                        else
                        {
                            // A row field count other than two records only failure 2303.
                            errors += MaintenanceRunner.FailMessage(2303, false, false, -1);
                        }

                        bool headersMatch;
                        // The extended and plain layouts read different cells but compare them
                        // with the same three expected strings, in the same order. For example,
                        // the plain layout expects the first string in the cell that the extended
                        // layout uses for the second string.
                        if (ExtendedCheckOne || ExtendedCheckTwo || ExtendedCheckThree || ExtendedCheckFour)
                        {
                            // A null cell value reads as "", so an empty header cell is a simple
                            // mismatch.
                            headersMatch = Convert.ToString((object)sheet.get_Range(StringTable.Decode(404262), System.Type.Missing).get_Value(System.Type.Missing)) == StringTable.Decode(407004)
                                && Convert.ToString((object)sheet.get_Range(StringTable.Decode(406013), System.Type.Missing).get_Value(System.Type.Missing)) == StringTable.Decode(407021)
                                && Convert.ToString((object)sheet.get_Range(StringTable.Decode(406028), System.Type.Missing).get_Value(System.Type.Missing)) == StringTable.Decode(407034);
                        }
                        else
                        {
                            headersMatch = Convert.ToString((object)sheet.get_Range(StringTable.Decode(406013), System.Type.Missing).get_Value(System.Type.Missing)) == StringTable.Decode(407004)
                                && Convert.ToString((object)sheet.get_Range(StringTable.Decode(406028), System.Type.Missing).get_Value(System.Type.Missing)) == StringTable.Decode(407021)
                                && Convert.ToString((object)sheet.get_Range(StringTable.Decode(406018), System.Type.Missing).get_Value(System.Type.Missing)) == StringTable.Decode(407034);
                        }
                        if (headersMatch)
                        {
                            MaintenanceRunner.MarkPassed(2512, true, false);
                            score++;
                        }
                        else
                        {
                            errors += MaintenanceRunner.FailMessage(2512, false, false, -1);
                        }

                        // Slot 0 of shapes stays unused, so the charts occupy indexes 1 through
                        // found. For example, two charts give a length of 3 and an upper bound of
                        // 2.
                        Shape[] shapes = new Shape[1];
                        found = 0;
                        for (index = 1; index <= sheet.Shapes.Count; index++)
                        {
                            if (sheet.Shapes.Item(index).Type == Microsoft.Office.Core.MsoShapeType.msoChart)
                            {
                                found++;
                                Array.Resize<Shape>(ref shapes, found + 1);
                                shapes[found] = sheet.Shapes.Item(index);
                            }
                        }

                        Chart[] charts = new Chart[1];
                        // An upper bound above zero means at least one chart shape was found. With
                        // none, failure 2310 is recorded, and no line-chart or pie-chart outcome
                        // is recorded.
                        if (shapes.GetUpperBound(0) > 0)
                        {
                            // Array covariance lets the Shape[] be passed as object[]. The cast
                            // back to Shape[] on the next lines relies on the sort leaving a
                            // Shape[] in sorted.
                            object[] sorted = shapes;
                            MaintenanceRunner.MarkPassed(2310, true, false);
                            MaintenanceRunner.SortByProperty(ref sorted, StringTable.Decode(26715), false);
                            shapes = (Shape[])sorted;
                            // The sorted order decides which chart is first (the line chart) and
                            // which is second (the pie chart). Each Chart is read late-bound
                            // through GetProperty, again into 1-based slots.
                            for (index = 1; index <= shapes.GetUpperBound(0); index++)
                            {
                                Array.Resize<Chart>(ref charts, index + 1);
                                charts[index] = (Chart)MaintenanceRunner.GetProperty(shapes[index], StringTable.Decode(404740));
                            }

                            if (charts.GetUpperBound(0) >= 1)
                            {
                                if (((_Chart)charts[1]).ChartType == XlChartType.xlLine)
                                {
                                    MaintenanceRunner.MarkPassed(2304, true, false);
                                    score++;
                                }
                                else
                                {
                                    errors += MaintenanceRunner.FailMessage(2304, false, false, -1);
                                }

                                // The first series' formula is checked only when the chart has
                                // exactly three series. Both the formula and the two patterns are
                                // lowercased before IsLike runs, so case is ignored.
                                if (((SeriesCollection)((_Chart)charts[1]).SeriesCollection(System.Type.Missing)).Count == 3)
                                {
                                    MaintenanceRunner.MarkPassed(2306, true, false);
                                    string formula = ((Series)((_Chart)charts[1]).SeriesCollection(1)).Formula.ToString().ToLower();
                                    if (MaintenanceRunner.IsLike(formula, StringTable.Decode(407045).ToLower())
                                        || MaintenanceRunner.IsLike(formula, StringTable.Decode(407142).ToLower()))
                                    {
                                        MaintenanceRunner.MarkPassed(2305, true, false);
                                        score++;
                                    }
                                    else
                                    {
                                        errors += MaintenanceRunner.FailMessage(2305, false, false, -1);
                                    }
                                }
                                else
                                {
                                    errors += MaintenanceRunner.FailMessage(2306, false, false, -1);
                                }
                            }

                            // The pie chart is checked only when a second chart exists; a missing
                            // second chart records failure 2307.
                            if (charts.GetUpperBound(0) >= 2)
                            {
                                if (((_Chart)charts[2]).ChartType == XlChartType.xlPie)
                                {
                                    MaintenanceRunner.MarkPassed(2307, true, false);
                                    score++;
                                }
                                else
                                {
                                    errors += MaintenanceRunner.FailMessage(2307, false, false, -1);
                                }

                                // A pie chart with exactly one series has its formula split by
                                // ParseSeriesFormula into ranges. Those ranges drive the
                                // formula-cell check below, and this pass awards one point for
                                // checks 2309 and 2308 together.
                                if (((SeriesCollection)((_Chart)charts[2]).SeriesCollection(System.Type.Missing)).Count == 1)
                                {
                                    ranges = ParseSeriesFormula(((Series)((_Chart)charts[2]).SeriesCollection(1)).Formula.ToString(), true);
                                    MaintenanceRunner.MarkPassed(2309, true, false);
                                    MaintenanceRunner.MarkPassed(2308, true, false);
                                    score++;
                                }
                                else
                                {
                                    errors += MaintenanceRunner.FailMessage(2309, false, false, -1);
                                }
                            }
                            else
                            {
                                errors += MaintenanceRunner.FailMessage(2307, false, false, -1);
                            }
                        }
                        else
                        {
                            errors += MaintenanceRunner.FailMessage(2310, false, false, -1);
                        }
                    }
                    else
                    {
                        MaintenanceRunner.AddDetail(true, StringTable.Decode(175424), sheet.Name.ToString());
                        errors += MaintenanceRunner.FailMessage(2311, true, false, -1);
                    }

                    // When UpperBound reports 0 for ranges, the ranges are rebuilt from the sheet.
                    // Rows 1 to 200 under the decoded address prefix are scanned, and the first
                    // cell whose text matches the label case-insensitively is used. For example, a
                    // match at row 7 gives two ranges: the first is built from "7" on both sides
                    // of the separator, and the second from "71" on both sides. Without a match,
                    // ranges keeps only its unused slot 0.
                    if (MaintenanceRunner.UpperBound(ranges) == 0)
                    {
                        ranges = new string[1];
                        for (index = 1; index <= 200; index++)
                        {
                            object cellValue = sheet.get_Range(StringTable.Decode(1455) + index.ToString(), System.Type.Missing).get_Value(System.Type.Missing);
                            if (Convert.ToString(cellValue).ToLower() == StringTable.Decode(405965).ToLower())
                            {
                                ranges = new string[3];
                                ranges[1] = StringTable.Decode(323903) + index.ToString() + StringTable.Decode(407239) + index.ToString();
                                ranges[2] = StringTable.Decode(323903) + index.ToString() + "1" + StringTable.Decode(407239) + index.ToString() + "1";
                                break;
                            }
                        }
                    }

                    // Each range is split at its colon into a start cell and an end cell and
                    // appended to cells after the unused slot 0. For example, two ranges give
                    // cells[1] through cells[4]. Each range must contain a colon, since parts[1]
                    // is read unconditionally.
                    parts = null;
                    cells = new string[1];
                    if (MaintenanceRunner.UpperBound(ranges) > 0)
                    {
                        for (index = 1; index <= MaintenanceRunner.UpperBound(ranges); index++)
                        {
                            parts = ranges[index].Split(new char[] { ':' });
                            Array.Resize<string>(ref cells, cells.GetUpperBound(0) + 2);
                            cells[cells.GetUpperBound(0)] = parts[0];
                            Array.Resize<string>(ref cells, cells.GetUpperBound(0) + 2);
                            cells[cells.GetUpperBound(0)] = parts[1];
                        }
                    }

                    matched = false;
                    // Exactly four cells, meaning two ranges, are needed. Any other count leaves
                    // matched false and records failure 2312.
                    if (MaintenanceRunner.UpperBound(cells) == 4)
                    {
                        // InStr with a compare mode of 1 looks for the substring in the cell
                        // formula, and a position above zero means it was found.
                        if (ExtendedCheckOne || ExtendedCheckTwo || ExtendedCheckThree || ExtendedCheckFour)
                        {
                            // Cells 3 and 4 must both contain a given substring in their formulas
                            // and show given values, while cells 1 and 2 must hold given values
                            // (an empty one reads as "", a mismatch). The extended and plain
                            // branches test the same conditions.
                            if (MaintenanceRunner.InStr(1, ((object)sheet.get_Range(cells[3], System.Type.Missing).Formula).ToString(), StringTable.Decode(407244), 1) > 0
                                && MaintenanceRunner.InStr(1, ((object)sheet.get_Range(cells[4], System.Type.Missing).Formula).ToString(), StringTable.Decode(407244), 1) > 0
                                && ((object)sheet.get_Range(cells[3], System.Type.Missing).get_Value(System.Type.Missing)).ToString() == StringTable.Decode(26160)
                                && ((object)sheet.get_Range(cells[4], System.Type.Missing).get_Value(System.Type.Missing)).ToString() == StringTable.Decode(407255)
                                && Convert.ToString((object)sheet.get_Range(cells[1], System.Type.Missing).get_Value(System.Type.Missing)) == StringTable.Decode(405965)
                                && Convert.ToString((object)sheet.get_Range(cells[2], System.Type.Missing).get_Value(System.Type.Missing)) == StringTable.Decode(407262))
                            {
                                matched = true;
                            }
                        }
                        else if (MaintenanceRunner.InStr(1, ((object)sheet.get_Range(cells[3], System.Type.Missing).Formula).ToString(), StringTable.Decode(407244), 1) > 0
                            && MaintenanceRunner.InStr(1, ((object)sheet.get_Range(cells[4], System.Type.Missing).Formula).ToString(), StringTable.Decode(407244), 1) > 0
                            && ((object)sheet.get_Range(cells[3], System.Type.Missing).get_Value(System.Type.Missing)).ToString() == StringTable.Decode(26160)
                            && ((object)sheet.get_Range(cells[4], System.Type.Missing).get_Value(System.Type.Missing)).ToString() == StringTable.Decode(407255)
                            && Convert.ToString((object)sheet.get_Range(cells[1], System.Type.Missing).get_Value(System.Type.Missing)) == StringTable.Decode(405965)
                            && Convert.ToString((object)sheet.get_Range(cells[2], System.Type.Missing).get_Value(System.Type.Missing)) == StringTable.Decode(407262))
                        {
                            matched = true;
                        }
                    }

                    if (matched)
                    {
                        MaintenanceRunner.MarkPassed(2312, true, false);
                        score++;
                    }
                    else
                    {
                        errors += MaintenanceRunner.FailMessage(2312, false, false, -1);
                    }
                }
                else
                {
                    // This failure belongs to the worksheet-count check. It is the only error text
                    // a workbook with the wrong number of sheets produces.
                    errors += MaintenanceRunner.FailMessage(2313, false, false, -1);
                }
            }
            else
            {
                errors = MaintenanceRunner.FinalizeErrors(errors, ref MaintenanceRunner.SharedFlags);
            }

            // Office sessions are closed on every path, including when the workbook could not be
            // opened, before any result is reported.
            MaintenanceRunner.CloseOfficeSessions();
            // Performance mode forces the score to zero. It also blocks the full-credit branch
            // below, so such a run returns 0 after its errors are finalized.
            if (ExcelHost.RunOptions.PerformanceMode)
            {
                score = 0;
            }

            // Outside the matching kind and batch runs, the method returns 0 without reporting,
            // whatever was checked.
            if (StateHolder.Kind2 == StringTable.Decode(175247) || StateHolder.IsBatch)
            {
                // With no errors, the entry's MaxScore replaces the counted points. For example, a
                // clean run returns MaxScore when ResultReporter.Report succeeds and 0 when it
                // fails.
                if (errors == "" && !ExcelHost.RunOptions.PerformanceMode)
                {
                    score = DynamicBinder.Entries[StateHolder.ResultIndex].MaxScore;
                    if (ResultReporter.Report(taskId, score, score.ToString() + errors))
                    {
                        return score;
                    }
                    return 0;
                }
                // With errors, the partial point count is returned unreported after the error text
                // is finalized against the shared flags.
                errors = MaintenanceRunner.FinalizeErrors(errors, ref MaintenanceRunner.SharedFlags);
                return score;
            }
            return 0;
        }
    }
}
