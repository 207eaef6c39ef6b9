/*
 * Grades a conditional-formatting exercise in the Excel instance held by ExcelHost: it reads the
 * active sheet of the active workbook and inspects cells in column A down to row 100. Each cell
 * carrying exactly three conditional-format rules must contain one rule matching each of three
 * expected patterns (operator, formula bounds, font and fill), and a small flag array tracks which
 * patterns were found. The scan stops at the first such cell that lacks a pattern, and the count
 * of passing cells becomes the score, raised to 100 when every examined cell passed. The
 * ExtendedCheck flags decide which rows are sampled and which formulas and colors are expected,
 * and the result goes to ResultReporter, whose answer decides the return value.
 */
using System;
using System.Runtime.Serialization.Json;
using System.IO;
using System.Management;
using System.Windows.Automation;
using Excel = Microsoft.Office.Interop.Excel;
using Microsoft.Office.Interop.Excel;
using MessageBox = System.Windows.MessageBox;
using Path = System.IO.Path;
using Point = System.Windows.Point;
using Window = System.Windows.Window;
using System.Drawing;

namespace Validation {
    internal partial class WorkbookValidator
    {
        /// <summary>
        /// Returns 1 only when a workbook is open and active and ResultReporter.Report accepts the
        /// result. In every other case it returns 0. taskNumber is passed through to the reporter
        /// unchanged.
        /// </summary>
        public static int ValidateHighlightedRows(int taskNumber)
{
            // Counts the cells whose three rules all matched. After the scan it may be replaced by
            // 100.
            int score = 0;
            int e = 0;
            int k = 0;
            Excel.Worksheet q = null;
            // Only indices 1 to 3 are read. Each one records whether one of the three expected
            // rule patterns was found on the current cell.
            bool[] s = new bool[6];

            // Application2 must hold at least one workbook before ActiveWorkbook is consulted.
            // Otherwise the method falls straight through to return 0.
            if (ExcelHost.Application2.Workbooks.Count > 0)
            {
                if (ExcelHost.ActiveWorkbook != null)
                {
                    score = 0;
                    // Only the sheet in front when grading runs is inspected, and only its column
                    // A is read below.
                    q = (Excel.Worksheet)ExcelHost.ActiveWorkbook.ActiveSheet;
                    // Counts rows that had exactly three rules and were examined. It is compared
                    // with score afterwards to tell whether every examined row passed.
                    int v = 0;
                    
                    
                        // Any one of the four ExtendedCheck flags selects the sampled scan, which
                        // has its own expected formulas and accepts more than one value in some
                        // checks. With none set, the plain scan checks every row against a
                        // different set of values.
                        if (ExtendedCheckOne || ExtendedCheckTwo || ExtendedCheckThree || ExtendedCheckFour)
                        {
                            // random
                            Random random = new Random();
                            // Random.Next(5, 10) returns 5 to 9, so rows are visited at irregular
                            // gaps. For example, steps of 7, 5 and 9 visit rows 1, 8, 13 and 22. A
                            // new Random is created on each call, so the sampled rows can differ
                            // between runs, but row 1 is always checked.
                            for (e = 1; e <= 100; e += random.Next(5, 10))
                            {
                                // Rows without exactly three rules are skipped. They do not stop
                                // the scan and do not count toward v or score.
                                if (q.Cells[e, 1].FormatConditions.Count == 3)
                                {
                                    // Flags are reset for each cell, so a pattern found on one row
                                    // cannot count for the next.
                                    s[1] = false;
                                    s[2] = false;
                                    s[3] = false;

                                    // Excel's FormatConditions collection is indexed from 1, and
                                    // the Count check above guarantees that indices 1 to 3 exist.
                                    // Each rule is tested against all three patterns
                                    // independently, and a flag that has been set stays set, so
                                    // the order of the rules on the cell does not matter.
                                    for (k = 1; k <= 3; k++)
                                    {
                                        // Type 1 is the cell-value rule kind in Excel's
                                        // XlFormatConditionType. Rules of any other kind set no
                                        // flag here.
                                        if (q.Cells[e, 1].FormatConditions[k].Type == 1)
                                        {
                                            // First pattern: the operator is one of two accepted
                                            // values and Formula1 must match a single bound. The
                                            // font must be bold, italic and one of two accepted
                                            // colors. Fill is not checked.
                                            if (q.Cells[e, 1].FormatConditions[k].Operator.ToString() == StringTable.Decode(195622)
                                                || q.Cells[e, 1].FormatConditions[k].Operator.ToString() == StringTable.Decode(192754)
                                                )
                                            {
                                                if (q.Cells[e, 1].FormatConditions[k].Formula1.ToString() == StringTable.Decode(393980))
                                                {
                                                    if (q.Cells[e, 1].FormatConditions[k].Font.Bold)
                                                    {
                                                        if (q.Cells[e, 1].FormatConditions[k].Font.Italic)
                                                        {
                                                            if (q.Cells[e, 1].FormatConditions[k].Font.Color == 12419407d || q.Cells[e, 1].FormatConditions[k].Font.Color == 12611584d)
                                                            {
                                                                s[1] = true;
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                            // Second pattern: a two-bound rule whose Formula1 and
                                            // Formula2 must both match. It is judged only by its
                                            // fill color, and font is not checked.
                                            if (q.Cells[e, 1].FormatConditions[k].Operator.ToString() == StringTable.Decode(16461)
                                                )
                                            {
                                                if (q.Cells[e, 1].FormatConditions[k].Formula1.ToString() == StringTable.Decode(393980))
                                                {
                                                    if (q.Cells[e, 1].FormatConditions[k].Formula2.ToString() == StringTable.Decode(393985))
                                                    {
                                                        if (q.Cells[e, 1].FormatConditions[k].Interior.Color == 65535d)
                                                        {
                                                            s[2] = true;
                                                        }
                                                    }
                                                }
                                            }
                                            // Third pattern: its single bound is the same value
                                            // required as the second pattern's Formula2. Its fill
                                            // may be either color accepted for the first pattern's
                                            // font, and its bold font must have the color required
                                            // as the second pattern's fill.
                                            if (q.Cells[e, 1].FormatConditions[k].Operator.ToString() == StringTable.Decode(70787)
                                                )
                                            {
                                                if (q.Cells[e, 1].FormatConditions[k].Formula1.ToString() == StringTable.Decode(393985))
                                                {
                                                    if (q.Cells[e, 1].FormatConditions[k].Interior.Color == 12419407d || q.Cells[e, 1].FormatConditions[k].Interior.Color == 12611584d)
                                                    {
                                                        if (q.Cells[e, 1].FormatConditions[k].Font.Bold)
                                                        {
                                                            if (q.Cells[e, 1].FormatConditions[k].Font.Color == 65535d)
                                                            {
                                                                s[3] = true;
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    // v is incremented before the pass check. When a row fails, v
                                    // ends as score + 1, so a failing row always rules out the full
                                    // score.
                                    v++;

                                    // A row passes only when all three patterns were found. The
                                    // first failing row ends the scan, so rows below it are never
                                    // examined.
                                    if (s[1] && s[2] && s[3])
                                    {
                                        score++;
                                    }
                                    else
                                    {
                                        break;
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Here every row from 1 to 100 is visited in order, so the result does
                            // not vary between runs for the same sheet.
                            for (e = 1; e <= 100; e++)
                            {
                                if (q.Cells[e, 1].FormatConditions.Count == 3)
                                {
                                    s[1] = false;
                                    s[2] = false;
                                    s[3] = false;

                                    for (k = 1; k <= 3; k++)
                                    {
                                        if (q.Cells[e, 1].FormatConditions[k].Type == 1)
                                        {
                                            // Same structure as the sampled scan, but the first
                                            // pattern accepts only one operator, the formula
                                            // values differ, and each color check accepts a single
                                            // value.
                                            if (q.Cells[e, 1].FormatConditions[k].Operator.ToString() == StringTable.Decode(195622))
                                            {
                                                if (q.Cells[e, 1].FormatConditions[k].Formula1.ToString() == StringTable.Decode(16172))
                                                {
                                                    if (q.Cells[e, 1].FormatConditions[k].Font.Bold)
                                                    {
                                                        if (q.Cells[e, 1].FormatConditions[k].Font.Italic)
                                                        {
                                                            if (q.Cells[e, 1].FormatConditions[k].Font.Color == 16711680d)
                                                            {
                                                                s[1] = true;
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                            if (q.Cells[e, 1].FormatConditions[k].Operator.ToString() == StringTable.Decode(16461))
                                            {
                                                if (q.Cells[e, 1].FormatConditions[k].Formula1.ToString() == StringTable.Decode(16172))
                                                {
                                                    if (q.Cells[e, 1].FormatConditions[k].Formula2.ToString() == StringTable.Decode(393994))
                                                    {
                                                        if (q.Cells[e, 1].FormatConditions[k].Interior.Color == 65535)
                                                        {
                                                            s[2] = true;
                                                        }
                                                    }
                                                }
                                            }
                                            // As in the sampled scan, the third pattern's bound
                                            // equals the second pattern's Formula2, its fill
                                            // equals the first pattern's font color, and its font
                                            // color equals the second pattern's fill.
                                            if (q.Cells[e, 1].FormatConditions[k].Operator.ToString() == StringTable.Decode(70787))
                                            {
                                                if (q.Cells[e, 1].FormatConditions[k].Formula1.ToString() == StringTable.Decode(393994))
                                                {
                                                    if (q.Cells[e, 1].FormatConditions[k].Interior.Color == 16711680d)
                                                    {
                                                        if (q.Cells[e, 1].FormatConditions[k].Font.Bold)
                                                        {
                                                            if (q.Cells[e, 1].FormatConditions[k].Font.Color == 65535)
                                                            {
                                                                s[3] = true;
                                                            }
                                                        }
                                                    }
                                                }
                                            }

                                        }
                                    }
                                    // Same as above: counting before the check makes v exceed score by
                                    // one after a failure.
                                    v++;

                                    if (s[1] && s[2] && s[3])
                                    {
                                        score++;
                                    }
                                    else
                                    {
                                        break;
                                    }
                                }
                            }
                        }

                    

                    // Full marks are given only if at least one row was examined and none failed.
                    // For example, 4 matching rows of 4 examined gives 100, while rows 1 to 3
                    // passing and row 4 failing leaves v = 4 and score = 3, so 3 is reported. With no
                    // row carrying three rules, score stays 0.
                    if (score > 0)
                    {
                        if (v == score)
                        {
                            score = 100;
                        }
                    }

                    // The third argument is twice the final score as text, for example "200" for
                    // full marks or "6" for a score of 3. The method's return value depends only
                    // on whether Report returns true.
                    if (ResultReporter.Report(taskNumber, score, (score + score).ToString().Trim()))
                    {
                        return 1;
                    }
                }
            }
            // Reached when no workbook is open, when none is active, or when the reporter did not
            // accept the result.
            return 0;
}
    }
}
