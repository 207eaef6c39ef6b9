/*
 * Scores parts of the active Excel workbook and passes each score to ResultReporter.Report along
 * with a text value. Each method returns 0 without reporting when no workbook is open or there is
 * no active workbook. Otherwise it returns 1 only when Report returns true. Expected cell texts
 * come from StringTable.Decode. The summary-table and row-sequence checks choose which expected
 * set to use by comparing StateHolder.AccessVersion with decoded strings. Numbers are matched
 * within a small tolerance rather than exactly.
 */
using System;
using Microsoft.Office.Interop.Excel;

namespace Validation
{
    internal partial class WorkbookValidator
    {
        /// <summary>
        /// Gives one point per matching cell, up to 18: nine labels in B3:B11 and nine totals in
        /// H3:H11. The first two branches, picked by StateHolder.AccessVersion, check both labels
        /// and totals. Any other version checks only totals, plus one D3 test that is worth nine
        /// points.
        /// </summary>
        public static int ValidateSummaryTable(int questionNumber)
        {
            int score = 0;
            Microsoft.Office.Interop.Excel.Worksheet worksheet = null;
            // Both guards must pass before any cell is read. If either fails, control falls
            // through to return 0 and Report is never called.
            if (ExcelHost.Application2.Workbooks.Count>0)
            {
                if (ExcelHost.ActiveWorkbook != null)
                {
                    // The cast requires the active sheet to be a worksheet.
                    worksheet = (Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.ActiveSheet;
                    // Every point counts toward the same score.
                    score = 0;
                    // Labels are read with Value and turned into text by Convert.ToString. They
                    // must equal the decoded string exactly: case, spacing and trailing blanks all
                    // count.
                    if (StateHolder.AccessVersion == StringTable.Decode(1986))
                    {
                        if (Convert.ToString((object)worksheet.Cells[3,2].Value) == StringTable.Decode(346823))
                        {
                            score++;
                        }
                        if (Convert.ToString((object)worksheet.Cells[4,2].Value) == StringTable.Decode(346864))
                        {
                            score++;
                        }
                        if (Convert.ToString((object)worksheet.Cells[5,2].Value) == StringTable.Decode(346893))
                        {
                            score++;
                        }
                        if (Convert.ToString((object)worksheet.Cells[6,2].Value) == StringTable.Decode(346904))
                        {
                            score++;
                        }
                        if (Convert.ToString((object)worksheet.Cells[7,2].Value) == StringTable.Decode(346919))
                        {
                            score++;
                        }
                        if (Convert.ToString((object)worksheet.Cells[8,2].Value) == StringTable.Decode(346930))
                        {
                            score++;
                        }
                        if (Convert.ToString((object)worksheet.Cells[9,2].Value) == StringTable.Decode(346949))
                        {
                            score++;
                        }
                        if (Convert.ToString((object)worksheet.Cells[10,2].Value) == StringTable.Decode(346964))
                        {
                            score++;
                        }
                        if (Convert.ToString((object)worksheet.Cells[11,2].Value) == StringTable.Decode(346975))
                        {
                            score++;
                        }
                        // Each total in column H counts when it lies within 0.1 of the expected
                        // figure. For example, 9770.45 in H3 passes and 9770.6 does not. The
                        // amounts go from largest in row 3 down to smallest in row 11. A cell
                        // without a number (empty or text) reads as 0 and misses.
                        if (Math.Abs((worksheet.Cells[3,8].Value2 as double? ?? 0.0) - 9770.4) < 0.1)
                        {
                            score++;
                        }
                        if (Math.Abs((worksheet.Cells[4,8].Value2 as double? ?? 0.0) - 4138.26) < 0.1)
                        {
                            score++;
                        }
                        if (Math.Abs((worksheet.Cells[5,8].Value2 as double? ?? 0.0) - 2891.0) < 0.1)
                        {
                            score++;
                        }
                        if (Math.Abs((worksheet.Cells[6,8].Value2 as double? ?? 0.0) - 2725.8) < 0.1)
                        {
                            score++;
                        }
                        if (Math.Abs((worksheet.Cells[7,8].Value2 as double? ?? 0.0) - 2676.24) < 0.1)
                        {
                            score++;
                        }
                        if (Math.Abs((worksheet.Cells[8,8].Value2 as double? ?? 0.0) - 1416.0) < 0.1)
                        {
                            score++;
                        }
                        if (Math.Abs((worksheet.Cells[9,8].Value2 as double? ?? 0.0) - 737.5) < 0.1)
                        {
                            score++;
                        }
                        if (Math.Abs((worksheet.Cells[10,8].Value2 as double? ?? 0.0) - 552.24) < 0.1)
                        {
                            score++;
                        }
                        if (Math.Abs((worksheet.Cells[11,8].Value2 as double? ?? 0.0) - 297.36) < 0.1)
                        {
                            score++;
                        }
                    }
                    else
                    {
                        // Same nine totals as the first branch, but most expected labels differ.
                        // Rows 7 and 10 reuse the same decoded keys as the first branch.
                        if (StateHolder.AccessVersion == StringTable.Decode(17179))
                        {
                            if (Convert.ToString((object)worksheet.Cells[3,2].Value) == StringTable.Decode(347000))
                            {
                                score++;
                            }
                            if (Convert.ToString((object)worksheet.Cells[4,2].Value) == StringTable.Decode(347021))
                            {
                                score++;
                            }
                            if (Convert.ToString((object)worksheet.Cells[5,2].Value) == StringTable.Decode(347042))
                            {
                                score++;
                            }
                            if (Convert.ToString((object)worksheet.Cells[6,2].Value) == StringTable.Decode(347057))
                            {
                                score++;
                            }
                            if (Convert.ToString((object)worksheet.Cells[7,2].Value) == StringTable.Decode(346919))
                            {
                                score++;
                            }
                            if (Convert.ToString((object)worksheet.Cells[8,2].Value) == StringTable.Decode(347076))
                            {
                                score++;
                            }
                            if (Convert.ToString((object)worksheet.Cells[9,2].Value) == StringTable.Decode(347101))
                            {
                                score++;
                            }
                            if (Convert.ToString((object)worksheet.Cells[10,2].Value) == StringTable.Decode(346964))
                            {
                                score++;
                            }
                            if (Convert.ToString((object)worksheet.Cells[11,2].Value) == StringTable.Decode(347110))
                            {
                                score++;
                            }
                            // These totals and tolerances are identical to the first branch, so
                            // only the label set separates the two versions.
                            if (Math.Abs((worksheet.Cells[3,8].Value2 as double? ?? 0.0) - 9770.4) < 0.1)
                            {
                                score++;
                            }
                            if (Math.Abs((worksheet.Cells[4,8].Value2 as double? ?? 0.0) - 4138.26) < 0.1)
                            {
                                score++;
                            }
                            if (Math.Abs((worksheet.Cells[5,8].Value2 as double? ?? 0.0) - 2891.0) < 0.1)
                            {
                                score++;
                            }
                            if (Math.Abs((worksheet.Cells[6,8].Value2 as double? ?? 0.0) - 2725.8) < 0.1)
                            {
                                score++;
                            }
                            if (Math.Abs((worksheet.Cells[7,8].Value2 as double? ?? 0.0) - 2676.24) < 0.1)
                            {
                                score++;
                            }
                            if (Math.Abs((worksheet.Cells[8,8].Value2 as double? ?? 0.0) - 1416.0) < 0.1)
                            {
                                score++;
                            }
                            if (Math.Abs((worksheet.Cells[9,8].Value2 as double? ?? 0.0) - 737.5) < 0.1)
                            {
                                score++;
                            }
                            if (Math.Abs((worksheet.Cells[10,8].Value2 as double? ?? 0.0) - 552.24) < 0.1)
                            {
                                score++;
                            }
                            if (Math.Abs((worksheet.Cells[11,8].Value2 as double? ?? 0.0) - 297.36) < 0.1)
                            {
                                score++;
                            }
                        }
                        else
                        {
                            // No labels are checked here. A D3 value within 0.1 of 230 sets the
                            // score to 9, taking the place of the nine label points. Because score
                            // is still 0 at this point, the maximum stays 18. For example, D3 =
                            // 230.05 gives 9 before the totals, while an empty D3 gives 0 and caps
                            // the result at 9.
                            if (Math.Abs((worksheet.Cells[3,4].Value2 as double? ?? 0.0) - 230.0) < 0.1)
                            {
                                score = 9;
                            }
                            // This branch uses its own set of totals, which are all whole numbers.
                            if (Math.Abs((worksheet.Cells[3,8].Value2 as double? ?? 0.0) - 8280.0) < 0.1)
                            {
                                score++;
                            }
                            if (Math.Abs((worksheet.Cells[4,8].Value2 as double? ?? 0.0) - 3507.0) < 0.1)
                            {
                                score++;
                            }
                            if (Math.Abs((worksheet.Cells[5,8].Value2 as double? ?? 0.0) - 2450.0) < 0.1)
                            {
                                score++;
                            }
                            if (Math.Abs((worksheet.Cells[6,8].Value2 as double? ?? 0.0) - 2310.0) < 0.1)
                            {
                                score++;
                            }
                            if (Math.Abs((worksheet.Cells[7,8].Value2 as double? ?? 0.0) - 2268.0) < 0.1)
                            {
                                score++;
                            }
                            if (Math.Abs((worksheet.Cells[8,8].Value2 as double? ?? 0.0) - 1200.0) < 0.1)
                            {
                                score++;
                            }
                            // H9 expects the same 1200 as H8. Each cell is still tested and scored
                            // on its own.
                            if (Math.Abs((worksheet.Cells[9,8].Value2 as double? ?? 0.0) - 1200.0) < 0.1)
                            {
                                score++;
                            }
                            if (Math.Abs((worksheet.Cells[10,8].Value2 as double? ?? 0.0) - 625.0) < 0.1)
                            {
                                score++;
                            }
                            if (Math.Abs((worksheet.Cells[11,8].Value2 as double? ?? 0.0) - 468.0) < 0.1)
                            {
                                score++;
                            }
                        }
                    }
                    // The text passed to Report is twice the score. For example, 16 matches send
                    // "32" and a full 18 sends "36". An int's text has no spaces, so Trim leaves
                    // it unchanged.
                    if (ResultReporter.Report(questionNumber, score, (score + score).ToString().Trim()))
                    {
                        return 1;
                    }
                }
            }
            return 0;
        }
        /// <summary>
        /// Counts cells in A3:A110 whose text is a decoded prefix followed by a running number from
        /// 1 to 108. The maximum score is 108.
        /// </summary>
        public static int ValidateRowSequence2(int questionNumber)
        {
            int score = 0;
            int row = 0;
            Microsoft.Office.Interop.Excel.Worksheet worksheet = null;
            Microsoft.Office.Interop.Excel.Range range = null;
            if (ExcelHost.Application2.Workbooks.Count>0)
            {
                if (ExcelHost.ActiveWorkbook != null)
                {
                    worksheet = (Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.ActiveSheet;
                    score = 0;
                    // The loop counter is the expected number, and the cell sits two rows lower.
                    // Row 1 checks A3 against prefix + "1", and row 108 checks A110 against prefix
                    // + "108".
                    for (row = 1; row <= 108; row++)
                    {
                        // The cell is read once per row, then compared against up to three
                        // prefixes.
                        range = (Microsoft.Office.Interop.Excel.Range)worksheet.Cells[row + 2,1];
                        // On a match, continue skips the later comparisons, so a cell is never
                        // counted twice. On a mismatch, control falls through to the next checks.
                        if (StateHolder.AccessVersion == StringTable.Decode(1986))
                        {
                            if (Convert.ToString((object)range.Value) == StringTable.Decode(347127) + row.ToString())
                            {
                                score++;
                                continue;
                            }
                        }
                        if (StateHolder.AccessVersion == StringTable.Decode(17179))
                        {
                            if (Convert.ToString((object)range.Value) == StringTable.Decode(347134) + row.ToString())
                            {
                                score++;
                                continue;
                            }
                        }
                        // This prefix is tried for every version, including after a
                        // version-specific check has failed. A cell using it therefore scores no
                        // matter what StateHolder.AccessVersion holds.
                        if (Convert.ToString((object)range.Value) == StringTable.Decode(347141) + row.ToString())
                        {
                            score++;
                        }
                    }
                    // Unlike the summary table, the score is reported as is, e.g. 108 sends "108".
                    if (ResultReporter.Report(questionNumber, score, score.ToString().Trim()))
                    {
                        return 1;
                    }
                }
            }
            return 0;
        }
        /// <summary>
        /// A single pass/fail check on the width of column A, read through cell A1.
        /// </summary>
        public static int ValidateColumnWidth(int questionNumber)
        {
            int score = 0;
            Microsoft.Office.Interop.Excel.Worksheet worksheet = null;
            if (ExcelHost.Application2.Workbooks.Count>0)
            {
                if (ExcelHost.ActiveWorkbook != null)
                {
                    worksheet = (Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.ActiveSheet;
                    // Any of three tests passes, each with an inclusive 0.1 tolerance. ColumnWidth
                    // is measured in character units and must be near 8.57 or 8.71. Width is
                    // measured in points and must be near 48.75. For example, a ColumnWidth of
                    // 8.43 fails both character tests (off by 0.14 and 0.28), but the point test
                    // is judged on its own.
                    if (Math.Abs((double)worksheet.Cells[1,1].ColumnWidth - 8.57) <= 0.1 || Math.Abs((double)worksheet.Cells[1,1].Width - 48.75) <= 0.1 || Math.Abs((double)worksheet.Cells[1,1].ColumnWidth - 8.71) <= 0.1)
                    {
                        // The score is only ever 0 or 1.
                        score++;
                    }
                    // The reported text is four times the score, so it is "0" or "4".
                    if (ResultReporter.Report(questionNumber, score, (score + score + score + score).ToString().Trim()))
                    {
                        return 1;
                    }
                }
            }
            return 0;
        }
        /// <summary>
        /// Gives one point when the current selection's address equals a decoded A1-style string,
        /// and reports that address.
        /// </summary>
        public static int ValidateSelection(int questionNumber)
        {
            int score = 0;
            string address = "";
            // Both guards are combined here. This method reads the application's selection instead
            // of a worksheet cell, so it never casts the active sheet.
            if (ExcelHost.Application2.Workbooks.Count>0 && ExcelHost.ActiveWorkbook != null)
            {
                score = 0;
                // The cast requires the selection to be a cell range. With Type.Missing for the
                // absolute flags, Excel returns absolute references such as "$A$1:$B$4". The match
                // is exact, so a different range order or extra areas fail.
                if (((Microsoft.Office.Interop.Excel.Range)ExcelHost.Application2.Selection).get_Address(Type.Missing, Type.Missing, XlReferenceStyle.xlA1, Type.Missing, Type.Missing).ToString() == StringTable.Decode(347148))
                {
                    score++;
                    // The address is recorded only on a match. On a mismatch the empty initial
                    // value is what gets reported.
                    address = ((Microsoft.Office.Interop.Excel.Range)ExcelHost.Application2.Selection).get_Address(Type.Missing, Type.Missing, XlReferenceStyle.xlA1, Type.Missing, Type.Missing).ToString();
                }
                // Calling ToString on a string returns the same text, so only Trim can change the
                // reported address.
                if (ResultReporter.Report(questionNumber, score, address.ToString().Trim()))
                {
                    return 1;
                }
            }
            return 0;
        }
    }

}
