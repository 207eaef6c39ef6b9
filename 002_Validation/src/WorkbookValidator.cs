/*
 * Grades an Excel exercise by reading the first worksheet of ExcelHost's active workbook: its
 * first pivot table, the chart in its first shape, and the formulas in fixed cells. Each public
 * method takes a task number and builds a score of 0 or 1 through nested checks against expected
 * strings from StringTable.Decode. It then passes the task number, the score and the score's text
 * to ResultReporter.Report, and returns 1 or 0 from Report's result rather than from the score.
 * The methods keep no state between calls. They read the static ExcelHost and StringTable, and the
 * first method also reads StateHolder.AccessVersion. No call here catches exceptions, so a failing
 * COM access propagates to the caller.
 */
using System;
using System.Management;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Interop;
using System.Windows.Threading;
using System.Xml.Serialization;
using Microsoft.Office.Interop.Access.Dao;

namespace Validation
{
    internal partial class WorkbookValidator
    {
        /// <summary>
        /// Checks that the first chart is a clustered column chart bound to the sheet's first pivot
        /// table, and that the pivot has the expected layout, source and field names.
        /// StateHolder.AccessVersion chooses which of three sets of expected strings applies. The
        /// three branches are mutually exclusive and each adds at most one point, so the score ends
        /// as 0 or 1.
        /// </summary>
        public static int CheckPivotChartLayouts(int taskNumber)
        {
            int score = 0;
            // Sheets is 1-based in Excel interop, so index 1 is the first sheet of the workbook
            // that is active when the call runs.
            Microsoft.Office.Interop.Excel.Worksheet sheet =
                (Microsoft.Office.Interop.Excel.Worksheet)(
                    (Microsoft.Office.Interop.Excel._Workbook)ExcelHost
                        .ActiveWorkbook).Sheets[1];
            // The first pivot table on that sheet supplies every field count, name and property
            // tested below.
            Microsoft.Office.Interop.Excel.PivotTable pivotTable =
                (Microsoft.Office.Interop.Excel.PivotTable)
                ((Microsoft.Office.Interop.Excel._Worksheet)sheet).PivotTables(1);
            // The chart is read from the first shape on the sheet, so that shape has to be the
            // chart being graded.
            Microsoft.Office.Interop.Excel.Chart chart =
                ((Microsoft.Office.Interop.Excel._Worksheet)sheet).Shapes.Item(1).Chart;
            if (((Microsoft.Office.Interop.Excel._Chart)chart).ChartType ==
                Microsoft.Office.Interop.Excel.XlChartType.xlColumnClustered)
            {
                // Comparing names ties the chart to this same pivot table; a chart built on a
                // different pivot on the sheet fails here.
                if (((Microsoft.Office.Interop.Excel._Chart)chart)
                    .PivotLayout.PivotTable.Name == pivotTable.Name)
                {
                    // The first branch matches one decoded value, the second a different one, and
                    // the final else covers every other value of AccessVersion.
                    if (StateHolder.AccessVersion ==
                        StringTable.Decode(1986))
                    {
                        // Every branch requires the same shape: no column fields, exactly one row
                        // field and exactly one data field.
                        if (((Microsoft.Office.Interop.Excel.PivotFields)pivotTable.
                            get_ColumnFields(Type.Missing)).Count == 0)
                        {
                            if (((Microsoft.Office.Interop.Excel.PivotFields)pivotTable.
                                get_RowFields(Type.Missing)).Count == 1)
                            {
                                if (((Microsoft.Office.Interop.Excel.PivotFields)pivotTable.
                                    get_DataFields(Type.Missing)).Count == 1)
                                {
                                    // VisualTotals and HasAutoFormat must both be true before the
                                    // source range is compared.
                                    if (pivotTable.VisualTotals == true)
                                    {
                                        if (pivotTable.HasAutoFormat == true)
                                        {
                                            // SourceData is compared as text, so the reference
                                            // must match the decoded string exactly, including
                                            // case and sheet prefix.
                                            if (pivotTable.SourceData.ToString() ==
                                                StringTable.Decode(
                                                    340117))
                                            {
                                                // In this branch the data field name is compared
                                                // without trimming, so extra spaces make it fail.
                                                if (((Microsoft.Office.Interop.Excel.PivotField)
                                                    ((Microsoft.Office.Interop.Excel.PivotFields)pivotTable
                                                        .get_DataFields(Type.Missing)).Item(1)).Name ==
                                                    StringTable.Decode(
                                                        340170))
                                                {
                                                    // The row field name is trimmed before the
                                                    // comparison, so leading or trailing spaces in the
                                                    // pivot are tolerated.
                                                    if (((Microsoft.Office.Interop.Excel.PivotField)
                                                        ((Microsoft.Office.Interop.Excel.PivotFields)pivotTable
                                                            .get_RowFields(Type.Missing)).Item(1)).Name.Trim() ==
                                                        StringTable
                                                            .Decode(222125))
                                                    {
                                                        // Reached only when every nested condition in this
                                                        // branch holds, which gives a score of 1.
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
                    else if (StateHolder.AccessVersion ==
                             StringTable.Decode(17179))
                    {
                        // Same field-count checks as the first branch; only the expected strings
                        // differ.
                        if (((Microsoft.Office.Interop.Excel.PivotFields)pivotTable.
                            get_ColumnFields(Type.Missing)).Count == 0)
                        {
                            if (((Microsoft.Office.Interop.Excel.PivotFields)pivotTable.
                                get_RowFields(Type.Missing)).Count == 1)
                            {
                                if (((Microsoft.Office.Interop.Excel.PivotFields)pivotTable.
                                    get_DataFields(Type.Missing)).Count == 1)
                                {
                                    // Because && binds tighter than ||, this reads as VisualTotals
                                    // and (HasAutoFormat and source equals the first string, or
                                    // VisualTotals and HasAutoFormat and source equals the
                                    // second). In effect both flags must be true, and either of
                                    // the two source references is accepted.
                                    if (pivotTable.VisualTotals == true &&
                                        (pivotTable.HasAutoFormat == true &&
                                         pivotTable.SourceData.ToString() ==
                                         StringTable.Decode(340209)
                                         || pivotTable.VisualTotals == true &&
                                         pivotTable.HasAutoFormat == true &&
                                         pivotTable.SourceData.ToString() ==
                                         StringTable.Decode(
                                             340248)))
                                    {
                                        // The data field name is trimmed and one decoded token is
                                        // removed before comparing. The first and last branches
                                        // compare this name untrimmed.
                                        if (((Microsoft.Office.Interop.Excel.PivotField)
                                            ((Microsoft.Office.Interop.Excel.PivotFields)
                                                pivotTable.get_DataFields(Type.Missing)).Item(1))
                                        .Name
                                        .Trim()
                                        .Replace(
                                            StringTable.Decode(20656),
                                            "") == StringTable.Decode(
                                            340287))
                                        {
                                            // The row field name expected here is the same decoded
                                            // name that CheckChartLegendPivotColumns accepts first
                                            // for the column field.
                                            if (((Microsoft.Office.Interop.Excel.PivotField)
                                                ((Microsoft.Office.Interop.Excel.PivotFields)
                                                    pivotTable.get_RowFields(Type.Missing)).Item(1))
                                            .Name
                                            .Trim() == StringTable.Decode(
                                                151622))
                                            {
                                                score++;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // Fallback for any AccessVersion that matched neither earlier value. The
                        // checks mirror the first branch, with its own expected strings.
                        if (((Microsoft.Office.Interop.Excel.PivotFields)pivotTable.
                            get_ColumnFields(Type.Missing)).Count == 0)
                        {
                            if (((Microsoft.Office.Interop.Excel.PivotFields)pivotTable.
                                get_RowFields(Type.Missing)).Count == 1)
                            {
                                if (((Microsoft.Office.Interop.Excel.PivotFields)pivotTable.
                                    get_DataFields(Type.Missing)).Count == 1)
                                {
                                    if (pivotTable.VisualTotals == true)
                                    {
                                        if (pivotTable.HasAutoFormat == true)
                                        {
                                            if (pivotTable.SourceData.ToString() ==
                                                StringTable.Decode(
                                                    340339))
                                            {
                                                // Untrimmed comparison, as in the first branch.
                                                if (((Microsoft.Office.Interop.Excel.PivotField)
                                                    ((Microsoft.Office.Interop.Excel.PivotFields)pivotTable
                                                        .get_DataFields(Type.Missing)).Item(1)).Name ==
                                                    StringTable.Decode(
                                                        340386))
                                                {
                                                    if (((Microsoft.Office.Interop.Excel.PivotField)
                                                        ((Microsoft.Office.Interop.Excel.PivotFields)pivotTable
                                                            .get_RowFields(Type.Missing)).Item(1)).Name.Trim() ==
                                                        StringTable
                                                            .Decode(340411))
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
                }
            }


            // Report receives both the numeric score and its string form. The returned 1 or 0
            // reflects Report's boolean, so a score of 0 can still return 1 if Report returns
            // true.
            if (ResultReporter.Report(taskNumber,
                    score, score.ToString().Trim()))
            {
                return 1;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Checks that the first chart shows a legend and that the first pivot table has one column
        /// field and two row fields. The single column field must carry one of three accepted
        /// names. The else-if chain stops at the first match, so the score is at most 1.
        /// </summary>
        public static int CheckChartLegendPivotColumns(int taskNumber)
        {
            int score = 0;
            Microsoft.Office.Interop.Excel.Worksheet sheet =
                (Microsoft.Office.Interop.Excel.Worksheet)(
                    (Microsoft.Office.Interop.Excel._Workbook)ExcelHost
                        .ActiveWorkbook).Sheets[1];
            Microsoft.Office.Interop.Excel.PivotTable pivotTable =
                (Microsoft.Office.Interop.Excel.PivotTable)
                ((Microsoft.Office.Interop.Excel._Worksheet)sheet).PivotTables(1);
            // The legend check comes first; without a legend no pivot field is examined.
            if (((Microsoft.Office.Interop.Excel._Chart)((Microsoft.Office.Interop.Excel._Worksheet)
                sheet).Shapes.Item(1).Chart).HasLegend == true)
            {
                // Exactly one column field and exactly two row fields; any other counts leave the
                // score at 0.
                if (((Microsoft.Office.Interop.Excel.PivotFields)pivotTable.
                    get_ColumnFields(Type.Missing)).Count == 1)
                {
                    if (((Microsoft.Office.Interop.Excel.PivotFields)pivotTable.
                        get_RowFields(Type.Missing)).Count == 2)
                    {
                        // The three accepted names are the same decoded strings that
                        // CheckPivotChartLayouts expects as the row field in its three branches.
                        // Each is compared after trimming.
                        if (((Microsoft.Office.Interop.Excel.PivotField)((Microsoft.Office.Interop.Excel.PivotFields)
                            pivotTable.get_ColumnFields(Type.Missing)).Item(1)).Name
                        .Trim()
                        .Equals(StringTable.Decode(151622)))
                        {
                            score++;
                        }
                        else if (((Microsoft.Office.Interop.Excel.PivotField)
                            ((Microsoft.Office.Interop.Excel.PivotFields)
                                pivotTable.get_ColumnFields(Type.Missing)).Item(1)).Name
                                    .Trim()
                                    .Equals(StringTable.Decode(
                                        340411)))
                        {
                            score++;
                        }
                        else if (((Microsoft.Office.Interop.Excel.PivotField)
                            ((Microsoft.Office.Interop.Excel.PivotFields)
                                pivotTable.get_ColumnFields(Type.Missing)).Item(1)).Name
                                    .Trim()
                                    .Equals(StringTable.Decode(
                                        222125)))
                        {
                            score++;
                        }
                    }
                }
            }

            if (ResultReporter.Report(taskNumber,
                    score, score.ToString().Trim()))
            {
                return 1;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Accepts the first chart's first series when its SERIES formula matches one of three
        /// decoded strings and the pivot table has no active filters. Only the first matching
        /// formula is tested for filters, so the score is 0 or 1.
        /// </summary>
        public static int CheckSeriesFormulaNoFilters(int taskNumber)
        {
            int score = 0;
            Microsoft.Office.Interop.Excel.Worksheet sheet =
                (Microsoft.Office.Interop.Excel.Worksheet)(
                    (Microsoft.Office.Interop.Excel._Workbook)ExcelHost
                        .ActiveWorkbook).Sheets[1];
            Microsoft.Office.Interop.Excel.PivotTable pivotTable =
                (Microsoft.Office.Interop.Excel.PivotTable)
                ((Microsoft.Office.Interop.Excel._Worksheet)sheet).PivotTables(1);
            // SeriesCollection is 1-based, so this is the chart's first series.
            Microsoft.Office.Interop.Excel.Series series = (Microsoft.Office.Interop.Excel.Series)
                ((Microsoft.Office.Interop.Excel._Chart)((Microsoft.Office.Interop.Excel._Worksheet)
                    sheet).Shapes.Item(1).Chart).SeriesCollection(1);
            // The formula is compared as exact text with no case folding or trimming.
            if (series.Formula.ToString() ==
                StringTable.Decode(342127))
            {
                // ActiveFilters counts filters currently applied to the pivot table; any applied
                // filter leaves the score at 0 even when the formula matches.
                if (pivotTable.ActiveFilters.Count == 0)
                {
                    score++;
                }
            }
            else if (series.Formula.ToString() ==
                     StringTable.Decode(342353))
            {
                // Same filter requirement for the second accepted formula.
                if (pivotTable.ActiveFilters.Count == 0)
                {
                    score++;
                }
            }
            else if (series.Formula.ToString() ==
                     StringTable.Decode(342470))
            {
                // Same filter requirement for the third accepted formula.
                if (pivotTable.ActiveFilters.Count == 0)
                {
                    score++;
                }
            }


            if (ResultReporter.Report(taskNumber,
                    score, score.ToString().Trim()))
            {
                return 1;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Scores 1 when the first chart's ChartStyle, converted to text, equals one decoded value.
        /// </summary>
        public static int CheckChartStyleFormula(int taskNumber)
        {
            int score = 0;
            Microsoft.Office.Interop.Excel.Worksheet sheet =
                (Microsoft.Office.Interop.Excel.Worksheet)(
                    (Microsoft.Office.Interop.Excel._Workbook)ExcelHost
                        .ActiveWorkbook).Sheets[1];
            // The pivot table lookup result is discarded; only the chart style affects the score.
            _ = (Microsoft.Office.Interop.Excel.PivotTable)
                ((Microsoft.Office.Interop.Excel._Worksheet)sheet).PivotTables(1);
            // ChartStyle is a numeric style identifier in Excel, so its string form is compared
            // against the decoded text.
            if (((Microsoft.Office.Interop.Excel._Chart)((Microsoft.Office.Interop.Excel._Worksheet)
                sheet).Shapes.Item(1).Chart).ChartStyle.ToString() ==
                StringTable.Decode(342600))
            {
                score++;
            }

            if (ResultReporter.Report(taskNumber,
                    score, score.ToString().Trim()))
            {
                return 1;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Checks the formulas in A3 and B3 against one expected pair. Both must match for a score
        /// of 1.
        /// </summary>
        public static int CheckRow3Pair(int taskNumber)
        {
            int score = 0;
            Microsoft.Office.Interop.Excel.Worksheet sheet =
                (Microsoft.Office.Interop.Excel.Worksheet)(
                    (Microsoft.Office.Interop.Excel._Workbook)ExcelHost
                        .ActiveWorkbook).Sheets[1];
            // Cells takes row then column, both 1-based: [3, 1] is A3 and [3, 2] is B3.
            Microsoft.Office.Interop.Excel.Range cellA3 =
                (Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel._Worksheet)
                    sheet).Cells[3, 1];
            Microsoft.Office.Interop.Excel.Range cellB3 =
                (Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel._Worksheet)
                    sheet).Cells[3, 2];
            // Each formula is normalized by uppercasing, removing two decoded tokens and trimming.
            // Differences in letter case or in those tokens therefore do not affect the
            // comparison, while the expected side is used exactly as decoded.
            if (cellA3.Formula.ToString().ToUpper()
                .Replace(StringTable.Decode(92920), "")
                .Replace(StringTable.Decode(20656), "").Trim() ==
                StringTable.Decode(342607))
            {
                // B3 is examined only after A3 matches.
                if (cellB3.Formula.ToString().ToUpper()
                    .Replace(StringTable.Decode(92920), "")
                    .Replace(StringTable.Decode(20656), "")
                    .Trim() ==
                    StringTable.Decode(342640))
                {
                    score++;
                }
            }


            if (ResultReporter.Report(taskNumber,
                    score, score.ToString().Trim()))
            {
                return 1;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Same A3 and B3 check as CheckRow3Pair with a different expected pair, so a workbook can
        /// be graded against either variant.
        /// </summary>
        public static int CheckRow3PairAlternate(int taskNumber)
        {
            int score = 0;
            Microsoft.Office.Interop.Excel.Worksheet sheet =
                (Microsoft.Office.Interop.Excel.Worksheet)(
                    (Microsoft.Office.Interop.Excel._Workbook)ExcelHost
                        .ActiveWorkbook).Sheets[1];
            Microsoft.Office.Interop.Excel.Range cellA3 =
                (Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel._Worksheet)
                    sheet).Cells[3, 1];
            Microsoft.Office.Interop.Excel.Range cellB3 =
                (Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel._Worksheet)
                    sheet).Cells[3, 2];
            // Same normalization as CheckRow3Pair; only the expected strings differ.
            if (cellA3.Formula.ToString().ToUpper()
                .Replace(StringTable.Decode(92920), "")
                .Replace(StringTable.Decode(20656), "").Trim() ==
                StringTable.Decode(342677))
            {
                if (cellB3.Formula.ToString().ToUpper()
                    .Replace(StringTable.Decode(92920), "")
                    .Replace(StringTable.Decode(20656), "")
                    .Trim() ==
                    StringTable.Decode(342706))
                {
                    score++;
                }
            }


            if (ResultReporter.Report(taskNumber,
                    score, score.ToString().Trim()))
            {
                return 1;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Scores 1 when the normalized formula in B6 equals one decoded string.
        /// </summary>
        public static int CheckCell6B(int taskNumber)
        {
            int score = 0;
            // Cells[6, 2] is B6. The sheet and cell are fetched inline, and the formula goes
            // through the same uppercase, token-removal and trim normalization as the other cell
            // checks.
            if (((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel._Worksheet)
                    (Microsoft.Office.Interop.Excel.Worksheet)(
                        (Microsoft.Office.Interop.Excel._Workbook)ExcelHost
                            .ActiveWorkbook).Sheets[1]).Cells[6, 2])
                .Formula.ToString().ToUpper()
                .Replace(StringTable.Decode(92920), "")
                .Replace(StringTable.Decode(20656), "")
                .Trim() == StringTable.Decode(342739))
            {
                score++;
            }


            if (ResultReporter.Report(taskNumber,
                    score, score.ToString().Trim()))
            {
                return 1;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Scores 1 when B6 and B7 hold either of two accepted formula pairs. The first pair's B6
        /// value is the same string that CheckCell6B expects.
        /// </summary>
        public static int CheckRows6And7Formulas(int taskNumber)
        {
            int score = 0;
            Microsoft.Office.Interop.Excel.Worksheet sheet =
                (Microsoft.Office.Interop.Excel.Worksheet)(
                    (Microsoft.Office.Interop.Excel._Workbook)ExcelHost
                        .ActiveWorkbook).Sheets[1];
            // Cells[7, 2] is B7 and Cells[6, 2] is B6.
            Microsoft.Office.Interop.Excel.Range cellB7 =
                (Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel._Worksheet)
                    sheet).Cells[7, 2];
            Microsoft.Office.Interop.Excel.Range cellB6 =
                (Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel._Worksheet)
                    sheet).Cells[6, 2];
            // && binds tighter than ||, so the test is (B6 = first and B7 = second) or (B6 = third
            // and B7 = fourth). Mixing halves of the two pairs, such as B6 from the first and B7
            // from the second, fails.
            if (cellB6.Formula.ToString().ToUpper()
                    .Replace(StringTable.Decode(92920), "")
                    .Replace(StringTable.Decode(20656), "")
                    .Trim() ==
                StringTable.Decode(342739) &&
                cellB7.Formula.ToString().ToUpper()
                    .Replace(StringTable.Decode(92920), "")
                    .Replace(StringTable.Decode(20656), "")
                    .Trim() ==
                StringTable.Decode(342772) ||
                cellB6.Formula.ToString().ToUpper()
                    .Replace(StringTable.Decode(92920), "")
                    .Replace(StringTable.Decode(20656), "")
                    .Trim() ==
                StringTable.Decode(342791) &&
                cellB7.Formula.ToString().ToUpper()
                    .Replace(StringTable.Decode(92920), "")
                    .Replace(StringTable.Decode(20656), "")
                    .Trim() ==
                StringTable.Decode(342814))
            {
                score++;
            }


            if (ResultReporter.Report(taskNumber,
                    score, score.ToString().Trim()))
            {
                return 1;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Checks B6 alone against a different expected formula than CheckCell6B, with the same
        /// normalization.
        /// </summary>
        public static int CheckCell6BAlternate(int taskNumber)
        {
            int score = 0;
            if (((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel._Worksheet)
                    (Microsoft.Office.Interop.Excel.Worksheet)(
                        (Microsoft.Office.Interop.Excel._Workbook)ExcelHost
                            .ActiveWorkbook).Sheets[1]).Cells[6, 2])
                .Formula.ToString().ToUpper()
                .Replace(StringTable.Decode(92920), "")
                .Replace(StringTable.Decode(20656), "")
                .Trim() == StringTable.Decode(342843))
            {
                score++;
            }


            if (ResultReporter.Report(taskNumber,
                    score, score.ToString().Trim()))
            {
                return 1;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Checks A3 alone against one decoded formula, with the same normalization as the other
        /// cell checks.
        /// </summary>
        public static int CheckCell3A(int taskNumber)
        {
            int score = 0;
            // Cells[3, 1] is A3.
            if (((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel._Worksheet)
                    (Microsoft.Office.Interop.Excel.Worksheet)(
                        (Microsoft.Office.Interop.Excel._Workbook)ExcelHost
                            .ActiveWorkbook).Sheets[1]).Cells[3, 1])
                .Formula.ToString().ToUpper()
                .Replace(StringTable.Decode(92920), "")
                .Replace(StringTable.Decode(20656), "")
                .Trim() == StringTable.Decode(342870))
            {
                score++;
            }


            if (ResultReporter.Report(taskNumber,
                    score, score.ToString().Trim()))
            {
                return 1;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Checks the formulas in B1 and B2 against one expected pair; B2 is examined only after B1
        /// matches.
        /// </summary>
        public static int CheckRows1And2ColumnB(int taskNumber)
        {
            int score = 0;
            Microsoft.Office.Interop.Excel.Worksheet sheet =
                (Microsoft.Office.Interop.Excel.Worksheet)(
                    (Microsoft.Office.Interop.Excel._Workbook)ExcelHost
                        .ActiveWorkbook).Sheets[1];
            // Cells[1, 2] is B1 and Cells[2, 2] is B2.
            Microsoft.Office.Interop.Excel.Range cellB1 =
                (Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel._Worksheet)
                    sheet).Cells[1, 2];
            Microsoft.Office.Interop.Excel.Range cellB2 =
                (Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel._Worksheet)
                    sheet).Cells[2, 2];
            if (cellB1.Formula.ToString().ToUpper()
                .Replace(StringTable.Decode(92920), "")
                .Replace(StringTable.Decode(20656), "").Trim() ==
                StringTable.Decode(342885))
            {
                if (cellB2.Formula.ToString().ToUpper()
                    .Replace(StringTable.Decode(92920), "")
                    .Replace(StringTable.Decode(20656), "")
                    .Trim() ==
                    StringTable.Decode(342900))
                {
                    score++;
                }
            }


            if (ResultReporter.Report(taskNumber,
                    score, score.ToString().Trim()))
            {
                return 1;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Requires every row from 2 to 10 to have the expected normalized formula in column B and
        /// one of four accepted formulas in column C. The first failing row ends the loop, and the
        /// score is 1 only if all nine rows pass.
        /// </summary>
        public static int CheckRows2To10Pattern(int taskNumber)
        {
            int score = 0;
            // Starts true and is cleared only by the failure path at the bottom of the loop body.
            Boolean allRowsMatch = true;
            // Runs over rows 2 to 10 inclusive, nine rows in all.
            for (int i = 2; i <= 10; i++)
            {
                // The sheet and the two cells are fetched again on each pass, so each row reads
                // the current state of the active workbook.
                Microsoft.Office.Interop.Excel.Worksheet sheet =
                    (Microsoft.Office.Interop.Excel.Worksheet)(
                        (Microsoft.Office.Interop.Excel._Workbook)ExcelHost
                            .ActiveWorkbook).Sheets[1];
                Microsoft.Office.Interop.Excel.Range columnBCell =
                    (Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel._Worksheet)
                        sheet).Cells[i, 2];
                Microsoft.Office.Interop.Excel.Range columnCCell =
                    (Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel._Worksheet)
                        sheet).Cells[i, 3];
                // Column B must match the single expected formula; otherwise control drops to the
                // failure path.
                if (columnBCell.Formula.ToString().ToUpper()
                        .Replace(StringTable.Decode(92920), "")
                        .Replace(StringTable.Decode(20656), "")
                        .Trim() ==
                    StringTable.Decode(342915))
                {
                    // Column C gets the usual normalization, then two more decoded tokens are
                    // removed after the trim, before it is compared to each of the four accepted
                    // strings.
                    if (columnCCell.Formula.ToString().ToUpper()
                            .Replace(StringTable.Decode(92920), "")
                            .Replace(StringTable.Decode(20656), "")
                            .Trim()
                            .Replace(StringTable.Decode(16022), "")
                            .Replace(StringTable.Decode(16030), "") ==
                        StringTable.Decode(342930))
                    {
                        // A match moves on to the next row and skips the failure lines.
                        continue;
                    }

                    // Second accepted form for column C, normalized the same way.
                    if (columnCCell.Formula.ToString().ToUpper()
                            .Replace(StringTable.Decode(92920),
                                "")
                            .Replace(StringTable.Decode(20656),
                                "")
                            .Trim()
                            .Replace(StringTable.Decode(16022),
                                "")
                            .Replace(StringTable.Decode(16030),
                                "") ==
                        StringTable.Decode(342953))
                    {
                        continue;
                    }

                    // Third accepted form for column C.
                    if (columnCCell.Formula.ToString().ToUpper()
                            .Replace(
                                StringTable.Decode(92920),
                                "")
                            .Replace(
                                StringTable.Decode(20656),
                                "")
                            .Trim()
                            .Replace(
                                StringTable.Decode(16022),
                                "")
                            .Replace(
                                StringTable.Decode(16030),
                                "") ==
                        StringTable.Decode(342976))
                    {
                        continue;
                    }

                    // Fourth and last accepted form; if this also fails, the failure path below
                    // runs.
                    if (columnCCell.Formula.ToString().ToUpper()
                            .Replace(
                                StringTable.Decode(
                                    92920), "")
                            .Replace(
                                StringTable.Decode(
                                    20656), "")
                            .Trim()
                            .Replace(
                                StringTable.Decode(
                                    16022), "")
                            .Replace(
                                StringTable.Decode(
                                    16030), "") ==
                        StringTable.Decode(342999))
                    {
                        continue;
                    }
                }

                // Reached when column B fails or none of the four column C forms match. For
                // example, if row 5 fails, rows 6 to 10 are never read and the score stays 0.
                allRowsMatch = false;
                break;
            }

            // Only a loop that ran through all nine rows without a break leaves the flag true.
            if (allRowsMatch)
            {
                score++;
            }

            // Reports the 0 or 1 result and, as in the other checks, returns 1 or 0 from Report's
            // result.
            if (ResultReporter.Report(taskNumber,
                    score, score.ToString().Trim()))
            {
                return 1;
            }
            else
            {
                return 0;
            }
        }
    }
}
