/*
 * Scores a worksheet exercise by reading the border and fill formatting of cells B2, B4 and B10 on
 * the first sheet of the active Excel workbook. It counts how many properties match expected
 * strings returned by StringTable.Decode. Each of the thirty checks adds one to a single counter,
 * so the score runs from 0 to 30. StateHolder.ChartType is read as shared state that loosens some
 * checks. The count, and five times the count as text, go to ResultReporter.Report, whose boolean
 * result decides whether the method returns 1 or 0.
 */
using Microsoft.Office.Interop.Excel;

namespace Validation
{
    internal partial class WorkbookValidator
    {
        /// <summary>
        /// questionId plays no part in which cells or properties are checked and is only passed
        /// through to ResultReporter.Report. The method returns 1 only when a workbook is open and
        /// active and Report returns true; every other path returns 0.
        /// </summary>
        public static int CheckCellBorders(int questionId)
        {
            // Running score, one point per matching property: 11 checks on B2, 10 on B4 and 9 on
            // B10, for at most 30.
            int num = 0;
            // With no workbooks open there is nothing to inspect, so scoring and reporting are
            // both skipped and 0 is returned; Report is not called in that case.
            if (((Microsoft.Office.Interop.Excel._Application)ExcelHost.Application2).Workbooks.Count > 0)
            {
                // The active workbook is checked separately from the workbook count before
                // Sheets[1] is read through it; a null here also returns 0 without reporting.
                if (ExcelHost.ActiveWorkbook != null)
                {
                    // Cells[2, 2] is row 2, column 2, which is B2, and Sheets[1] is the first
                    // sheet in tab order, because the interop collections are 1-based. LineStyle,
                    // Weight and ColorIndex come back as object, so each is turned into a string
                    // with ToString and compared with ordinal string equality against the decoded
                    // expected value.
                    if (((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel._Worksheet)((Microsoft.Office.Interop.Excel._Workbook)ExcelHost.ActiveWorkbook).Sheets[1]).Cells[2, 2]).Borders[XlBordersIndex.xlDiagonalDown].LineStyle.ToString() == StringTable.Decode(351885))
                    {
                        num++;
                    }
                    // Both diagonals of B2 are compared with Decode(351885), and B4 and B10 repeat
                    // that pair, so all three cells share one expectation for their diagonals.
                    if (((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel._Worksheet)((Microsoft.Office.Interop.Excel._Workbook)ExcelHost.ActiveWorkbook).Sheets[1]).Cells[2, 2]).Borders[XlBordersIndex.xlDiagonalUp].LineStyle.ToString() == StringTable.Decode(351885))
                    {
                        num++;
                    }
                    // B2's left, bottom and right edges each get three checks in turn: LineStyle
                    // against Decode(16461) rather than the diagonals' Decode(351885), then
                    // Weight, then ColorIndex. The top edge of B2 is never inspected.
                    if (((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel._Worksheet)((Microsoft.Office.Interop.Excel._Workbook)ExcelHost.ActiveWorkbook).Sheets[1]).Cells[2, 2]).Borders[XlBordersIndex.xlEdgeLeft].LineStyle.ToString() == StringTable.Decode(16461))
                    {
                        num++;
                    }
                    // When StateHolder.ChartType equals 10001, this weight check passes whatever
                    // the cell holds. The same bypass covers every Weight, border ColorIndex and
                    // Interior check below, but no plain LineStyle check.
                    if (((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel._Worksheet)((Microsoft.Office.Interop.Excel._Workbook)ExcelHost.ActiveWorkbook).Sheets[1]).Cells[2, 2]).Borders[XlBordersIndex.xlEdgeLeft].Weight.ToString() == StringTable.Decode(38577) || StateHolder.ChartType ==
                        10001)
                    {
                        num++;
                    }
                    // Every Weight comparison in this method uses Decode(38577), and every border
                    // ColorIndex comparison uses Decode(353607), whatever the cell or edge.
                    if (((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel._Worksheet)((Microsoft.Office.Interop.Excel._Workbook)ExcelHost.ActiveWorkbook).Sheets[1]).Cells[2, 2]).Borders[XlBordersIndex.xlEdgeLeft].ColorIndex.ToString() == StringTable.Decode(353607) || StateHolder.ChartType ==
                        10001)
                    {
                        num++;
                    }
                    // Each check stands alone, so a cell earns partial credit for any subset of
                    // matching properties rather than all or nothing.
                    if (((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel._Worksheet)((Microsoft.Office.Interop.Excel._Workbook)ExcelHost.ActiveWorkbook).Sheets[1]).Cells[2, 2]).Borders[XlBordersIndex.xlEdgeBottom].LineStyle.ToString() == StringTable.Decode(16461))
                    {
                        num++;
                    }
                    if (((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel._Worksheet)((Microsoft.Office.Interop.Excel._Workbook)ExcelHost.ActiveWorkbook).Sheets[1]).Cells[2, 2]).Borders[XlBordersIndex.xlEdgeBottom].Weight.ToString() == StringTable.Decode(38577) || StateHolder.ChartType ==
                        10001)
                    {
                        num++;
                    }
                    if (((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel._Worksheet)((Microsoft.Office.Interop.Excel._Workbook)ExcelHost.ActiveWorkbook).Sheets[1]).Cells[2, 2]).Borders[XlBordersIndex.xlEdgeBottom].ColorIndex.ToString() == StringTable.Decode(353607) || StateHolder.ChartType ==
                        10001)
                    {
                        num++;
                    }
                    // The right edge closes the eleven B2 checks. When ChartType is 10001, six of
                    // those eleven pass whatever the cell holds: the Weight and ColorIndex of the
                    // left, bottom and right edges.
                    if (((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel._Worksheet)((Microsoft.Office.Interop.Excel._Workbook)ExcelHost.ActiveWorkbook).Sheets[1]).Cells[2, 2]).Borders[XlBordersIndex.xlEdgeRight].LineStyle.ToString() == StringTable.Decode(16461))
                    {
                        num++;
                    }
                    if (((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel._Worksheet)((Microsoft.Office.Interop.Excel._Workbook)ExcelHost.ActiveWorkbook).Sheets[1]).Cells[2, 2]).Borders[XlBordersIndex.xlEdgeRight].Weight.ToString() == StringTable.Decode(38577) || StateHolder.ChartType ==
                        10001)
                    {
                        num++;
                    }
                    if (((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel._Worksheet)((Microsoft.Office.Interop.Excel._Workbook)ExcelHost.ActiveWorkbook).Sheets[1]).Cells[2, 2]).Borders[XlBordersIndex.xlEdgeRight].ColorIndex.ToString() ==
                        StringTable.Decode(353607) || StateHolder.ChartType == 10001)
                    {
                        num++;
                    }
                    // B4 is row 4, column 2. Its diagonals and its left and right edges are
                    // LineStyle-only checks against Decode(351885), so the ChartType setting never
                    // affects them.
                    if (((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel._Worksheet)((Microsoft.Office.Interop.Excel._Workbook)ExcelHost.ActiveWorkbook).Sheets[1]).Cells[4, 2]).Borders[XlBordersIndex.xlDiagonalDown].LineStyle.ToString() == StringTable.Decode(351885))
                    {
                        num++;
                    }
                    if (((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel._Worksheet)((Microsoft.Office.Interop.Excel._Workbook)ExcelHost.ActiveWorkbook).Sheets[1]).Cells[4, 2]).Borders[XlBordersIndex.xlDiagonalUp].LineStyle.ToString() == StringTable.Decode(351885))
                    {
                        num++;
                    }
                    if (((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel._Worksheet)((Microsoft.Office.Interop.Excel._Workbook)ExcelHost.ActiveWorkbook).Sheets[1]).Cells[4, 2]).Borders[XlBordersIndex.xlEdgeLeft].LineStyle.ToString() == StringTable.Decode(351885))
                    {
                        num++;
                    }
                    // Because && binds tighter than ||, this reads as: the top LineStyle equals
                    // Decode(351778), or ChartType is 10001 and the top LineStyle equals
                    // Decode(353618). With ChartType 10001 a second style is accepted as well, but
                    // the edge must still carry one of the two, so any other style scores nothing
                    // here.
                    if (((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel._Worksheet)((Microsoft.Office.Interop.Excel._Workbook)ExcelHost.ActiveWorkbook).Sheets[1]).Cells[4, 2]).Borders[XlBordersIndex.xlEdgeTop].LineStyle.ToString() ==
                        StringTable.Decode(351778) || StateHolder.ChartType == 10001 &&
                        ((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel._Worksheet)((Microsoft.Office.Interop.Excel._Workbook)ExcelHost.ActiveWorkbook).Sheets[1]).Cells[4, 2]).Borders[XlBordersIndex.xlEdgeTop].LineStyle.ToString() ==
                        StringTable.Decode(353618))
                    {
                        num++;
                    }
                    // The top edge's Weight and ColorIndex on B4 get the same plain ChartType
                    // bypass as B2's edges.
                    if (((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel._Worksheet)((Microsoft.Office.Interop.Excel._Workbook)ExcelHost.ActiveWorkbook).Sheets[1]).Cells[4, 2]).Borders[XlBordersIndex.xlEdgeTop].Weight.ToString() ==
                        StringTable.Decode(38577) || StateHolder.ChartType == 10001)
                    {
                        num++;
                    }
                    if (((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel._Worksheet)((Microsoft.Office.Interop.Excel._Workbook)ExcelHost.ActiveWorkbook).Sheets[1]).Cells[4, 2]).Borders[XlBordersIndex.xlEdgeTop].ColorIndex.ToString() ==
                        StringTable.Decode(353607) || StateHolder.ChartType == 10001)
                    {
                        num++;
                    }
                    // The bottom edge repeats the top edge's two-value LineStyle rule. The
                    // property is read a second time through COM only when the first comparison
                    // fails and ChartType is 10001.
                    if (((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel._Worksheet)((Microsoft.Office.Interop.Excel._Workbook)ExcelHost.ActiveWorkbook).Sheets[1]).Cells[4, 2]).Borders[XlBordersIndex.xlEdgeBottom].LineStyle.ToString() ==
                        StringTable.Decode(351778) || StateHolder.ChartType == 10001 &&
                        ((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel._Worksheet)((Microsoft.Office.Interop.Excel._Workbook)ExcelHost.ActiveWorkbook).Sheets[1]).Cells[4, 2]).Borders[XlBordersIndex.xlEdgeBottom].LineStyle.ToString() ==
                        StringTable.Decode(353618))
                    {
                        num++;
                    }
                    if (((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel._Worksheet)((Microsoft.Office.Interop.Excel._Workbook)ExcelHost.ActiveWorkbook).Sheets[1]).Cells[4, 2]).Borders[XlBordersIndex.xlEdgeBottom].Weight.ToString() ==
                        StringTable.Decode(38577) || StateHolder.ChartType == 10001)
                    {
                        num++;
                    }
                    if (((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel._Worksheet)((Microsoft.Office.Interop.Excel._Workbook)ExcelHost.ActiveWorkbook).Sheets[1]).Cells[4, 2]).Borders[XlBordersIndex.xlEdgeBottom].ColorIndex.ToString() ==
                        StringTable.Decode(353607) || StateHolder.ChartType == 10001)
                    {
                        num++;
                    }
                    // The right edge of B4 is scored on LineStyle alone; the Weight and ColorIndex
                    // of its left and right edges are not read.
                    if (((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel._Worksheet)((Microsoft.Office.Interop.Excel._Workbook)ExcelHost.ActiveWorkbook).Sheets[1]).Cells[4, 2]).Borders[XlBordersIndex.xlEdgeRight].LineStyle.ToString() ==
                        StringTable.Decode(351885))
                    {
                        num++;
                    }
                    // B10 is row 10, column 2. Its four edges and two diagonals are LineStyle-only
                    // checks against Decode(351885), giving six points that ChartType never
                    // affects.
                    if (((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel._Worksheet)((Microsoft.Office.Interop.Excel._Workbook)ExcelHost.ActiveWorkbook).Sheets[1]).Cells[10, 2]).Borders[XlBordersIndex.xlDiagonalDown].LineStyle.ToString() ==
                        StringTable.Decode(351885))
                    {
                        num++;
                    }
                    if (((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel._Worksheet)((Microsoft.Office.Interop.Excel._Workbook)ExcelHost.ActiveWorkbook).Sheets[1]).Cells[10, 2]).Borders[XlBordersIndex.xlDiagonalUp].LineStyle.ToString() ==
                        StringTable.Decode(351885))
                    {
                        num++;
                    }
                    if (((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel._Worksheet)((Microsoft.Office.Interop.Excel._Workbook)ExcelHost.ActiveWorkbook).Sheets[1]).Cells[10, 2]).Borders[XlBordersIndex.xlEdgeLeft].LineStyle.ToString() ==
                        StringTable.Decode(351885))
                    {
                        num++;
                    }
                    if (((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel._Worksheet)((Microsoft.Office.Interop.Excel._Workbook)ExcelHost.ActiveWorkbook).Sheets[1]).Cells[10, 2]).Borders[XlBordersIndex.xlEdgeTop].LineStyle.ToString() ==
                        StringTable.Decode(351885))
                    {
                        num++;
                    }
                    if (((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel._Worksheet)((Microsoft.Office.Interop.Excel._Workbook)ExcelHost.ActiveWorkbook).Sheets[1]).Cells[10, 2]).Borders[XlBordersIndex.xlEdgeBottom].LineStyle.ToString() ==
                        StringTable.Decode(351885))
                    {
                        num++;
                    }
                    if (((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel._Worksheet)((Microsoft.Office.Interop.Excel._Workbook)ExcelHost.ActiveWorkbook).Sheets[1]).Cells[10, 2]).Borders[XlBordersIndex.xlEdgeRight].LineStyle.ToString() ==
                        StringTable.Decode(351885))
                    {
                        num++;
                    }
                    // The last three B10 checks read the cell's Interior instead of its Borders:
                    // fill ColorIndex, Pattern and PatternColorIndex, each passing outright when
                    // ChartType is 10001. Under that setting, a B10 with matching borders scores
                    // all 9 points and one with no matching borders still scores 3.
                    if (((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel._Worksheet)((Microsoft.Office.Interop.Excel._Workbook)ExcelHost.ActiveWorkbook).Sheets[1]).Cells[10, 2]).Interior.ColorIndex.ToString() ==
                        StringTable.Decode(353629) || StateHolder.ChartType == 10001)
                    {
                        num++;
                    }
                    if (((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel._Worksheet)((Microsoft.Office.Interop.Excel._Workbook)ExcelHost.ActiveWorkbook).Sheets[1]).Cells[10, 2]).Interior.Pattern.ToString() ==
                        StringTable.Decode(274335) || StateHolder.ChartType == 10001)
                    {
                        num++;
                    }
                    // After this check num is final. With ChartType 10001, 6 checks on B2, 4 on B4
                    // and 3 on B10 always pass, so the lowest score reported with an active
                    // workbook is 13 rather than 0.
                    if (((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel._Worksheet)((Microsoft.Office.Interop.Excel._Workbook)ExcelHost.ActiveWorkbook).Sheets[1]).Cells[10, 2]).Interior.PatternColorIndex
                            .ToString() == StringTable.Decode(37978) || StateHolder.ChartType == 10001)
                    {
                        num++;
                    }
                    // The third argument is num added five times, which is five times the score as
                    // a decimal string. For example, 13 matches give "65" and a full 30 gives
                    // "150".
                    if (ResultReporter.Report(questionId, num, (num + num + num + num + num).ToString().Trim()))
                    {
                        // 1 means Report returned true. When Report returns false, control falls
                        // through to the final return 0, the same as when no workbook is open.
                        return 1;
                    }
                }
            }

            // This point is reached when no workbook is open, when ActiveWorkbook is null, or when
            // Report returns false. The return value alone does not tell these three cases apart.
            return 0;
        }
    }
}
