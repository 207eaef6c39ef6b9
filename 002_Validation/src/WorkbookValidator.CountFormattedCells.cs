/*
 * Grades the font colour, fill colour, fill pattern and pattern colour of cells A1 to A5 on the
 * first worksheet of the active Excel workbook, adding one point for each matching property. Each
 * expected value comes from StringTable.Decode and is compared with the property's ToString text.
 * Four ExtendedCheck flags choose the set of expectations: when any flag is set, some cells accept
 * an alternative value, and the three row-5 checks also pass when StateHolder.ChartType is 10001.
 * The score then goes to ResultReporter.Report, whose answer decides whether 1 or 0 is returned.
 */
using System;
using Excel = Microsoft.Office.Interop.Excel;

namespace Validation
{
    internal partial class WorkbookValidator
    {
        /// <summary>
        /// Returns 1 only when an active workbook exists and ResultReporter.Report returns true for
        /// taskId. Every other path returns 0, and when no workbook is open nothing is reported at
        /// all.
        /// </summary>
        public static int CountFormattedCells(int taskId)
        {
            // Each of the fifteen checks in whichever branch runs adds at most one, so score ends
            // between 0 and 15.
            var score = 0;
            // Guards the Sheets access below; with no workbook open the method falls straight
            // through to return 0.
            if (ExcelHost.Application2.Workbooks.Count > 0)
            {
                if (ExcelHost.ActiveWorkbook != null)
                {
                    // Both branches check the same fifteen properties in the same order. They
                    // differ only in the values accepted for A2 and A4 fill colour and A5 pattern
                    // colour, and in the ChartType bypass.
                    if (ExtendedCheckOne || ExtendedCheckTwo ||
                        ExtendedCheckThree || ExtendedCheckFour)
                    {
                        // Interop collections are 1-based, so Sheets[1] is the first sheet in tab
                        // order and Cells[1, 1] is A1; font colours are checked first, for rows 1
                        // to 4.
                        if ((((Excel.Range)((Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[1, 1]).Font.Color)
                            .ToString() == StringTable.Decode(279416))
                        {
                            score++;
                        }

                        if ((((Excel.Range)((Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[2, 1]).Font.Color)
                            .ToString() == StringTable.Decode(351789))
                        {
                            score++;
                        }

                        if ((((Excel.Range)((Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[3, 1]).Font.Color)
                            .ToString() == StringTable.Decode(351800))
                        {
                            score++;
                        }

                        if ((((Excel.Range)((Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[4, 1]).Font.Color)
                            .ToString() == StringTable.Decode(16172))
                        {
                            score++;
                        }

                        // Fill colours for A1 to A4 follow; A1 and A3 reuse the decode keys that
                        // the font checks use for A3 and A4.
                        if ((((Excel.Range)((Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[1, 1]).Interior.Color)
                            .ToString() == StringTable.Decode(351800))
                        {
                            score++;
                        }

                        // A2 passes with either of two decoded values here, whereas the other
                        // branch accepts only the second of them.
                        if ((((Excel.Range)((Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[2, 1]).Interior.Color)
                                .ToString() == StringTable.Decode(351817) ||
                            (((Excel.Range)((Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[2, 1]).Interior
                                .Color)
                                .ToString() == StringTable.Decode(351834))
                        {
                            score++;
                        }

                        if ((((Excel.Range)((Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[3, 1]).Interior.Color)
                            .ToString() == StringTable.Decode(16172))
                        {
                            score++;
                        }

                        // A4 accepts either of two values in this branch, and neither is the key
                        // the other branch requires.
                        if ((((Excel.Range)((Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[4, 1]).Interior.Color)
                                .ToString() == StringTable.Decode(351851) ||
                            (((Excel.Range)((Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[4, 1]).Interior
                                .Color)
                                .ToString() == StringTable.Decode(351868))
                        {
                            score++;
                        }

                        // Fill patterns follow: A1 has its own expected value, while A2 to A4 all
                        // share key 16461.
                        if ((((Excel.Range)((Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[1, 1]).Interior.Pattern)
                            .ToString() == StringTable.Decode(351885))
                        {
                            score++;
                        }

                        if ((((Excel.Range)((Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[2, 1]).Interior.Pattern)
                            .ToString() == StringTable.Decode(16461))
                        {
                            score++;
                        }

                        if ((((Excel.Range)((Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[3, 1]).Interior.Pattern)
                            .ToString() == StringTable.Decode(16461))
                        {
                            score++;
                        }

                        if ((((Excel.Range)((Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[4, 1]).Interior.Pattern)
                            .ToString() == StringTable.Decode(16461))
                        {
                            score++;
                        }

                        // For the A5 pattern, fill colour and pattern colour, a
                        // StateHolder.ChartType of 10001 earns the point whatever the cell holds,
                        // so all three points are granted in that state. The cell is still read
                        // before the ChartType test.
                        if ((((Excel.Range)((Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[5, 1]).Interior.Pattern)
                                .ToString() == StringTable.Decode(326905) ||
                            StateHolder.ChartType == 10001)
                        {
                            score++;
                        }

                        if ((((Excel.Range)((Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[5, 1]).Interior.Color)
                                .ToString() == StringTable.Decode(351800) ||
                            StateHolder.ChartType == 10001)
                        {
                            score++;
                        }

                        // PatternColor is the colour of the pattern itself, separate from the fill
                        // Color checked just above; here it shares its key with the first of A4's
                        // accepted fill colours.
                        if ((((Excel.Range)((Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[5, 1]).Interior
                                .PatternColor)
                                .ToString() == StringTable.Decode(351851) ||
                            StateHolder.ChartType == 10001)
                        {
                            score++;
                        }
                    }
                    else
                    {
                        // With no ExtendedCheck flag set, each of the fifteen properties has
                        // exactly one accepted value, and ChartType cannot stand in for any of
                        // them.
                        if ((((Excel.Range)((Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[1, 1]).Font.Color)
                            .ToString() == StringTable.Decode(279416))
                        {
                            score++;
                        }

                        if ((((Excel.Range)((Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[2, 1]).Font.Color)
                            .ToString() == StringTable.Decode(351789))
                        {
                            score++;
                        }

                        if ((((Excel.Range)((Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[3, 1]).Font.Color)
                            .ToString() == StringTable.Decode(351800))
                        {
                            score++;
                        }

                        if ((((Excel.Range)((Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[4, 1]).Font.Color)
                            .ToString() == StringTable.Decode(16172))
                        {
                            score++;
                        }

                        if ((((Excel.Range)((Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[1, 1]).Interior.Color)
                            .ToString() == StringTable.Decode(351800))
                        {
                            score++;
                        }

                        // Of the two A2 fill values the other branch accepts, only the second
                        // counts here.
                        if ((((Excel.Range)((Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[2, 1]).Interior.Color)
                            .ToString() == StringTable.Decode(351834))
                        {
                            score++;
                        }

                        if ((((Excel.Range)((Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[3, 1]).Interior.Color)
                            .ToString() == StringTable.Decode(16172))
                        {
                            score++;
                        }

                        // A4 fill colour and, further down, A5 pattern colour both expect key
                        // 351896, which the other branch never uses.
                        if ((((Excel.Range)((Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[4, 1]).Interior.Color)
                            .ToString() == StringTable.Decode(351896))
                        {
                            score++;
                        }

                        if ((((Excel.Range)((Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[1, 1]).Interior.Pattern)
                            .ToString() == StringTable.Decode(351885))
                        {
                            score++;
                        }

                        if ((((Excel.Range)((Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[2, 1]).Interior.Pattern)
                            .ToString() == StringTable.Decode(16461))
                        {
                            score++;
                        }

                        if ((((Excel.Range)((Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[3, 1]).Interior.Pattern)
                            .ToString() == StringTable.Decode(16461))
                        {
                            score++;
                        }

                        if ((((Excel.Range)((Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[4, 1]).Interior.Pattern)
                            .ToString() == StringTable.Decode(16461))
                        {
                            score++;
                        }

                        // There is no ChartType alternative here, so A5 must itself carry the
                        // expected pattern.
                        if ((((Excel.Range)((Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[5, 1]).Interior.Pattern)
                            .ToString() == StringTable.Decode(326905))
                        {
                            score++;
                        }

                        if ((((Excel.Range)((Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[5, 1]).Interior.Color)
                            .ToString() == StringTable.Decode(351800))
                        {
                            score++;
                        }

                        // The last check; score holds between 0 and 15 after it, as in the other
                        // branch.
                        if ((((Excel.Range)((Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[5, 1]).Interior
                                .PatternColor)
                            .ToString() == StringTable.Decode(351896))
                        {
                            score++;
                        }
                    }

                    // The third argument is three times the score as text: a score of 12 gives
                    // "36" and a score of 0 gives "0". Trim leaves integer text unchanged.
                    if (ResultReporter.Report(taskId,
                        score,
                        (score + score + score)
                        .ToString().Trim()))
                    {
                        // A false result from Report also ends at return 0 below, so a caller
                        // cannot tell a rejected report from a missing workbook by the return
                        // value.
                        return 1;
                    }

                }
            }

            // Reached when no workbook is open, when ActiveWorkbook is null, or when Report
            // returns false.
            return 0;
        }
    }
}
