/*
 * Scores how closely the active Excel workbook matches one of several expected layouts and passes
 * the score to ResultReporter.Report. Four extended-check flags choose which set of expected
 * values is used. Within that set, the workbook's first link source must equal the database path
 * plus a decoded suffix. The formulas in cells A1 to A9 are then normalised and compared with
 * decoded expected strings, under three alternative A1 patterns, and an empty J1 earns one more
 * point. The method returns 1 only when a workbook is open and Report accepts the result.
 */
using System;

namespace Validation {
    internal partial class WorkbookValidator {
        /// <summary>
        /// Returns 1 when an open workbook was scored and Report returned true, and 0 otherwise.
        /// The score itself goes only to Report, never to the caller. Every Excel access goes
        /// through ExcelHost, so the host must already be attached to a running Excel instance.
        /// Expected values come from StringTable.Decode and the path from StateHolder.DatabasePath.
        /// </summary>
        public static int ValidateWorkbook6(int taskNumber) {
            // The score counts from zero and gains one point per matching check. No check ever
            // subtracts a point.
            int score = 0;
            // Workbooks.Count is tested first, and && short-circuits, so ActiveWorkbook is read
            // only when at least one workbook is open. If no workbook is open, Report is never
            // called and the method falls through to return 0.
            if ((ExcelHost.Application2.Workbooks.Count > 0) && (ExcelHost.ActiveWorkbook != null))
            {
                // If any one of the four flags is set, this branch is used, with its own decoded
                // expected values. If all four are false, the else branch runs. It has the same
                // structure but compares against a different set of decoded strings.
                if (ExtendedCheckOne || ExtendedCheckTwo || ExtendedCheckThree || ExtendedCheckFour)
                {
                    // Both branches reset score here, so whichever branch runs starts from zero.
                    score = 0;
                    // LinkSources(1) asks Excel for the workbook's Excel links. It returns null
                    // when there are none, and the && stops GetValue from running in that case.
                    // GetValue(1) reads the first element, because the array Excel returns is
                    // 1-based. Both sides are lowercased, so only letter case may differ. If this
                    // check fails, every cell check is skipped, but Report is still called with a
                    // score of 0.
                    if (ExcelHost.ActiveWorkbook.LinkSources(1) != null && ExcelHost.ActiveWorkbook.LinkSources(1).GetValue(1).ToString().ToLower() == (StateHolder.DatabasePath + StringTable.Decode(396336)).ToLower())
                    {
                        // The cast assumes the active sheet is a worksheet. If a chart sheet is
                        // active, the cast throws.
                        var sheet = (Microsoft.Office.Interop.Excel.Worksheet)(ExcelHost.ActiveWorkbook.ActiveSheet);
                        // Each cell's formula is normalised in three steps before comparison. It
                        // is lowercased. Then every occurrence of the lowercased database path
                        // plus a decoded suffix is removed. Then every occurrence of a second
                        // decoded fragment is removed. Stripping the path means a reference to the
                        // database matches wherever the database is stored. The result is compared
                        // with the lowercased expected text. This block handles the first of three
                        // accepted A1 patterns.
                        if (sheet.Cells[1, 1].Formula.ToString().ToLower().Replace((StateHolder.DatabasePath + StringTable.Decode(80699)).ToLower(), "").Replace(StringTable.Decode(92920), "") == StringTable.Decode(396401).ToLower())
                        {
                            // A1 matching this pattern earns one point. Only then are A2 to A9
                            // checked against the row values that belong to this pattern, up to
                            // eight more points. For example, if A1 matches and A2 to A5 also
                            // match but A6 to A9 do not, this block adds 1 + 4 = 5.
                            score++;
                            if (sheet.Cells[2, 1].Formula.ToString().ToLower().Replace((StateHolder.DatabasePath + StringTable.Decode(80699)).ToLower(), "").Replace(StringTable.Decode(92920), "") == StringTable.Decode(396472).ToLower()) { score++; }
                            if (sheet.Cells[3, 1].Formula.ToString().ToLower().Replace((StateHolder.DatabasePath + StringTable.Decode(80699)).ToLower(), "").Replace(StringTable.Decode(92920), "") == StringTable.Decode(396543).ToLower()) { score++; }
                            if (sheet.Cells[4, 1].Formula.ToString().ToLower().Replace((StateHolder.DatabasePath + StringTable.Decode(80699)).ToLower(), "").Replace(StringTable.Decode(92920), "") == StringTable.Decode(396614).ToLower()) { score++; }
                            if (sheet.Cells[5, 1].Formula.ToString().ToLower().Replace((StateHolder.DatabasePath + StringTable.Decode(80699)).ToLower(), "").Replace(StringTable.Decode(92920), "") == StringTable.Decode(396685).ToLower()) { score++; }
                            if (sheet.Cells[6, 1].Formula.ToString().ToLower().Replace((StateHolder.DatabasePath + StringTable.Decode(80699)).ToLower(), "").Replace(StringTable.Decode(92920), "") == StringTable.Decode(396756).ToLower()) { score++; }
                            if (sheet.Cells[7, 1].Formula.ToString().ToLower().Replace((StateHolder.DatabasePath + StringTable.Decode(80699)).ToLower(), "").Replace(StringTable.Decode(92920), "") == StringTable.Decode(396827).ToLower()) { score++; }
                            if (sheet.Cells[8, 1].Formula.ToString().ToLower().Replace((StateHolder.DatabasePath + StringTable.Decode(80699)).ToLower(), "").Replace(StringTable.Decode(92920), "") == StringTable.Decode(396898).ToLower()) { score++; }
                            if (sheet.Cells[9, 1].Formula.ToString().ToLower().Replace((StateHolder.DatabasePath + StringTable.Decode(80699)).ToLower(), "").Replace(StringTable.Decode(92920), "") == StringTable.Decode(396969).ToLower()) { score++; }
                        }
                        // This is the second accepted A1 pattern, with its own expected values for
                        // A2 to A9. It is tested independently of the first block, not as an
                        // else-if, so its points are added to whatever the first block gave.
                        if (sheet.Cells[1, 1].Formula.ToString().ToLower().Replace((StateHolder.DatabasePath + StringTable.Decode(80699)).ToLower(), "").Replace(StringTable.Decode(92920), "") == StringTable.Decode(397040).ToLower())
                        {
                            score++;
                            if (sheet.Cells[2, 1].Formula.ToString().ToLower().Replace((StateHolder.DatabasePath + StringTable.Decode(80699)).ToLower(), "").Replace(StringTable.Decode(92920), "") == StringTable.Decode(397105).ToLower()) { score++; }
                            if (sheet.Cells[3, 1].Formula.ToString().ToLower().Replace((StateHolder.DatabasePath + StringTable.Decode(80699)).ToLower(), "").Replace(StringTable.Decode(92920), "") == StringTable.Decode(397170).ToLower()) { score++; }
                            if (sheet.Cells[4, 1].Formula.ToString().ToLower().Replace((StateHolder.DatabasePath + StringTable.Decode(80699)).ToLower(), "").Replace(StringTable.Decode(92920), "") == StringTable.Decode(397235).ToLower()) { score++; }
                            if (sheet.Cells[5, 1].Formula.ToString().ToLower().Replace((StateHolder.DatabasePath + StringTable.Decode(80699)).ToLower(), "").Replace(StringTable.Decode(92920), "") == StringTable.Decode(397300).ToLower()) { score++; }
                            if (sheet.Cells[6, 1].Formula.ToString().ToLower().Replace((StateHolder.DatabasePath + StringTable.Decode(80699)).ToLower(), "").Replace(StringTable.Decode(92920), "") == StringTable.Decode(397365).ToLower()) { score++; }
                            if (sheet.Cells[7, 1].Formula.ToString().ToLower().Replace((StateHolder.DatabasePath + StringTable.Decode(80699)).ToLower(), "").Replace(StringTable.Decode(92920), "") == StringTable.Decode(397430).ToLower()) { score++; }
                            if (sheet.Cells[8, 1].Formula.ToString().ToLower().Replace((StateHolder.DatabasePath + StringTable.Decode(80699)).ToLower(), "").Replace(StringTable.Decode(92920), "") == StringTable.Decode(397495).ToLower()) { score++; }
                            if (sheet.Cells[9, 1].Formula.ToString().ToLower().Replace((StateHolder.DatabasePath + StringTable.Decode(80699)).ToLower(), "").Replace(StringTable.Decode(92920), "") == StringTable.Decode(397560).ToLower()) { score++; }
                        }
                        // This is the third accepted A1 pattern, again with its own row values. It
                        // follows the same scoring as the two blocks above: one point for A1, then
                        // one per matching row from 2 to 9.
                        if (sheet.Cells[1, 1].Formula.ToString().ToLower().Replace((StateHolder.DatabasePath + StringTable.Decode(80699)).ToLower(), "").Replace(StringTable.Decode(92920), "") == StringTable.Decode(397625).ToLower())
                        {
                            score++;
                            if (sheet.Cells[2, 1].Formula.ToString().ToLower().Replace((StateHolder.DatabasePath + StringTable.Decode(80699)).ToLower(), "").Replace(StringTable.Decode(92920), "") == StringTable.Decode(397692).ToLower()) { score++; }
                            if (sheet.Cells[3, 1].Formula.ToString().ToLower().Replace((StateHolder.DatabasePath + StringTable.Decode(80699)).ToLower(), "").Replace(StringTable.Decode(92920), "") == StringTable.Decode(397759).ToLower()) { score++; }
                            if (sheet.Cells[4, 1].Formula.ToString().ToLower().Replace((StateHolder.DatabasePath + StringTable.Decode(80699)).ToLower(), "").Replace(StringTable.Decode(92920), "") == StringTable.Decode(397826).ToLower()) { score++; }
                            if (sheet.Cells[5, 1].Formula.ToString().ToLower().Replace((StateHolder.DatabasePath + StringTable.Decode(80699)).ToLower(), "").Replace(StringTable.Decode(92920), "") == StringTable.Decode(397893).ToLower()) { score++; }
                            if (sheet.Cells[6, 1].Formula.ToString().ToLower().Replace((StateHolder.DatabasePath + StringTable.Decode(80699)).ToLower(), "").Replace(StringTable.Decode(92920), "") == StringTable.Decode(397960).ToLower()) { score++; }
                            if (sheet.Cells[7, 1].Formula.ToString().ToLower().Replace((StateHolder.DatabasePath + StringTable.Decode(80699)).ToLower(), "").Replace(StringTable.Decode(92920), "") == StringTable.Decode(398027).ToLower()) { score++; }
                            if (sheet.Cells[8, 1].Formula.ToString().ToLower().Replace((StateHolder.DatabasePath + StringTable.Decode(80699)).ToLower(), "").Replace(StringTable.Decode(92920), "") == StringTable.Decode(398094).ToLower()) { score++; }
                            if (sheet.Cells[9, 1].Formula.ToString().ToLower().Replace((StateHolder.DatabasePath + StringTable.Decode(80699)).ToLower(), "").Replace(StringTable.Decode(92920), "") == StringTable.Decode(398161).ToLower()) { score++; }
                        }
                        // Cells[1, 10] is J1. Excel reports the Formula of a blank cell as an
                        // empty string, so an empty J1 earns a point. This check runs whether or
                        // not any A1 pattern matched, but only after the link-source check has
                        // passed.
                        if (sheet.Cells[1, 10].Formula.ToString() == "") { score++; }
                    }
                }
                else
                {
                    // This branch applies when none of the four extended flags is set. It repeats
                    // the same checks against a second set of decoded values.
                    score = 0;
                    // The link must match the database path plus a different decoded suffix from
                    // the flagged branch. The comparison is still case-insensitive, and it is
                    // still guarded against a null LinkSources result.
                    if (ExcelHost.ActiveWorkbook.LinkSources(1) != null && ExcelHost.ActiveWorkbook.LinkSources(1).GetValue(1).ToString().ToLower() == (StateHolder.DatabasePath + StringTable.Decode(398228)).ToLower())
                    {
                        var sheet = (Microsoft.Office.Interop.Excel.Worksheet)(ExcelHost.ActiveWorkbook.ActiveSheet);
                        // This uses the same normalisation as the flagged branch, removing the
                        // same path suffix and fragment. Only the expected strings differ. This is
                        // the first accepted A1 pattern for this branch.
                        if (sheet.Cells[1, 1].Formula.ToString().ToLower().Replace((StateHolder.DatabasePath + StringTable.Decode(80699)).ToLower(), "").Replace(StringTable.Decode(92920), "") == StringTable.Decode(398291).ToLower())
                        {
                            score++;
                            if (sheet.Cells[2, 1].Formula.ToString().ToLower().Replace((StateHolder.DatabasePath + StringTable.Decode(80699)).ToLower(), "").Replace(StringTable.Decode(92920), "") == StringTable.Decode(398360).ToLower()) { score++; }
                            if (sheet.Cells[3, 1].Formula.ToString().ToLower().Replace((StateHolder.DatabasePath + StringTable.Decode(80699)).ToLower(), "").Replace(StringTable.Decode(92920), "") == StringTable.Decode(398429).ToLower()) { score++; }
                            if (sheet.Cells[4, 1].Formula.ToString().ToLower().Replace((StateHolder.DatabasePath + StringTable.Decode(80699)).ToLower(), "").Replace(StringTable.Decode(92920), "") == StringTable.Decode(398498).ToLower()) { score++; }
                            if (sheet.Cells[5, 1].Formula.ToString().ToLower().Replace((StateHolder.DatabasePath + StringTable.Decode(80699)).ToLower(), "").Replace(StringTable.Decode(92920), "") == StringTable.Decode(398567).ToLower()) { score++; }
                            if (sheet.Cells[6, 1].Formula.ToString().ToLower().Replace((StateHolder.DatabasePath + StringTable.Decode(80699)).ToLower(), "").Replace(StringTable.Decode(92920), "") == StringTable.Decode(398636).ToLower()) { score++; }
                            if (sheet.Cells[7, 1].Formula.ToString().ToLower().Replace((StateHolder.DatabasePath + StringTable.Decode(80699)).ToLower(), "").Replace(StringTable.Decode(92920), "") == StringTable.Decode(398705).ToLower()) { score++; }
                            if (sheet.Cells[8, 1].Formula.ToString().ToLower().Replace((StateHolder.DatabasePath + StringTable.Decode(80699)).ToLower(), "").Replace(StringTable.Decode(92920), "") == StringTable.Decode(398774).ToLower()) { score++; }
                            if (sheet.Cells[9, 1].Formula.ToString().ToLower().Replace((StateHolder.DatabasePath + StringTable.Decode(80699)).ToLower(), "").Replace(StringTable.Decode(92920), "") == StringTable.Decode(398843).ToLower()) { score++; }
                        }
                        // This is the second accepted A1 pattern for this branch, scored
                        // independently of the block above.
                        if (sheet.Cells[1, 1].Formula.ToString().ToLower().Replace((StateHolder.DatabasePath + StringTable.Decode(80699)).ToLower(), "").Replace(StringTable.Decode(92920), "") == StringTable.Decode(398912).ToLower())
                        {
                            score++;
                            if (sheet.Cells[2, 1].Formula.ToString().ToLower().Replace((StateHolder.DatabasePath + StringTable.Decode(80699)).ToLower(), "").Replace(StringTable.Decode(92920), "") == StringTable.Decode(398975).ToLower()) { score++; }
                            if (sheet.Cells[3, 1].Formula.ToString().ToLower().Replace((StateHolder.DatabasePath + StringTable.Decode(80699)).ToLower(), "").Replace(StringTable.Decode(92920), "") == StringTable.Decode(399038).ToLower()) { score++; }
                            if (sheet.Cells[4, 1].Formula.ToString().ToLower().Replace((StateHolder.DatabasePath + StringTable.Decode(80699)).ToLower(), "").Replace(StringTable.Decode(92920), "") == StringTable.Decode(399101).ToLower()) { score++; }
                            if (sheet.Cells[5, 1].Formula.ToString().ToLower().Replace((StateHolder.DatabasePath + StringTable.Decode(80699)).ToLower(), "").Replace(StringTable.Decode(92920), "") == StringTable.Decode(399164).ToLower()) { score++; }
                            if (sheet.Cells[6, 1].Formula.ToString().ToLower().Replace((StateHolder.DatabasePath + StringTable.Decode(80699)).ToLower(), "").Replace(StringTable.Decode(92920), "") == StringTable.Decode(399227).ToLower()) { score++; }
                            if (sheet.Cells[7, 1].Formula.ToString().ToLower().Replace((StateHolder.DatabasePath + StringTable.Decode(80699)).ToLower(), "").Replace(StringTable.Decode(92920), "") == StringTable.Decode(399290).ToLower()) { score++; }
                            if (sheet.Cells[8, 1].Formula.ToString().ToLower().Replace((StateHolder.DatabasePath + StringTable.Decode(80699)).ToLower(), "").Replace(StringTable.Decode(92920), "") == StringTable.Decode(399353).ToLower()) { score++; }
                            if (sheet.Cells[9, 1].Formula.ToString().ToLower().Replace((StateHolder.DatabasePath + StringTable.Decode(80699)).ToLower(), "").Replace(StringTable.Decode(92920), "") == StringTable.Decode(399416).ToLower()) { score++; }
                        }
                        // This is the third accepted A1 pattern. One point goes to A1, and A2 to
                        // A9 are checked only when A1 matched here.
                        if (sheet.Cells[1, 1].Formula.ToString().ToLower().Replace((StateHolder.DatabasePath + StringTable.Decode(80699)).ToLower(), "").Replace(StringTable.Decode(92920), "") == StringTable.Decode(399479).ToLower())
                        {
                            score++;
                            if (sheet.Cells[2, 1].Formula.ToString().ToLower().Replace((StateHolder.DatabasePath + StringTable.Decode(80699)).ToLower(), "").Replace(StringTable.Decode(92920), "") == StringTable.Decode(399544).ToLower()) { score++; }
                            if (sheet.Cells[3, 1].Formula.ToString().ToLower().Replace((StateHolder.DatabasePath + StringTable.Decode(80699)).ToLower(), "").Replace(StringTable.Decode(92920), "") == StringTable.Decode(399609).ToLower()) { score++; }
                            if (sheet.Cells[4, 1].Formula.ToString().ToLower().Replace((StateHolder.DatabasePath + StringTable.Decode(80699)).ToLower(), "").Replace(StringTable.Decode(92920), "") == StringTable.Decode(399674).ToLower()) { score++; }
                            if (sheet.Cells[5, 1].Formula.ToString().ToLower().Replace((StateHolder.DatabasePath + StringTable.Decode(80699)).ToLower(), "").Replace(StringTable.Decode(92920), "") == StringTable.Decode(399739).ToLower()) { score++; }
                            if (sheet.Cells[6, 1].Formula.ToString().ToLower().Replace((StateHolder.DatabasePath + StringTable.Decode(80699)).ToLower(), "").Replace(StringTable.Decode(92920), "") == StringTable.Decode(399804).ToLower()) { score++; }
                            if (sheet.Cells[7, 1].Formula.ToString().ToLower().Replace((StateHolder.DatabasePath + StringTable.Decode(80699)).ToLower(), "").Replace(StringTable.Decode(92920), "") == StringTable.Decode(399869).ToLower()) { score++; }
                            if (sheet.Cells[8, 1].Formula.ToString().ToLower().Replace((StateHolder.DatabasePath + StringTable.Decode(80699)).ToLower(), "").Replace(StringTable.Decode(92920), "") == StringTable.Decode(399934).ToLower()) { score++; }
                            if (sheet.Cells[9, 1].Formula.ToString().ToLower().Replace((StateHolder.DatabasePath + StringTable.Decode(80699)).ToLower(), "").Replace(StringTable.Decode(92920), "") == StringTable.Decode(399999).ToLower()) { score++; }
                        }
                        // An empty J1 adds a point, just as in the flagged branch.
                        if (sheet.Cells[1, 10].Formula.ToString() == "") { score++; }
                    }
                }

                // Report receives the task number, the score, and the decimal text of three times
                // the score. For example, a score of 6 produces "18". Trim is applied to the
                // result of int.ToString. Report runs even when the score is 0, as long as a
                // workbook was open.
                if (ResultReporter.Report(taskNumber, score, (score + score + score).ToString().Trim()))
                {
                    // The method returns 1 only when Report returned true for this task.
                    return (1);
                }
            }

            // The method returns 0 when no workbook was open, or when Report returned false.
            return (0);
        }
    }
}
