/*
 * Grades a workbook by reading the formula text of fixed cells through Excel interop and reporting
 * a pass or fail for each check. Each method takes a cell from ExcelHost.ActiveWorkbook, compares
 * its Formula string with patterns from StringTable.Decode, and sets a local score to 0 or 1. The
 * question id, the score and the score plus a per-method offset as text go to
 * ResultReporter.Report. The method returns 1 when Report returns true and 0 otherwise.
 */
using System;

namespace Validation
{
    internal partial class WorkbookValidator
    {
        /// <summary>
        /// Reads G21 on the second sheet, since the interop Sheets collection is 1-based. Three
        /// prefix and suffix pairs are tried as alternatives in an else-if chain, so the score
        /// never goes past 1.
        /// </summary>
        public static int CheckTotalRowFormula(int questionId)
        {
            int score = 0;
            Microsoft.Office.Interop.Excel.Range cell = (Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[2]).Cells[21, 7];
            // The formula is lowercased before both tests, so the capitalisation typed in the cell
            // does not change the result.
            if (cell.Formula.ToString().ToLower().StartsWith(StringTable.Decode(441456)) && cell.Formula.ToString().ToLower().EndsWith(StringTable.Decode(441503)))
            {
                score++;
            }
            else if (cell.Formula.ToString().ToLower().StartsWith(StringTable.Decode(441554)) && cell.Formula.ToString().ToLower().EndsWith(StringTable.Decode(441601)))
            {
                score++;
            }
            else if (cell.Formula.ToString().ToLower().StartsWith(StringTable.Decode(441650)) && cell.Formula.ToString().ToLower().EndsWith(StringTable.Decode(441707)))
            {
                score++;
            }
            // The offset is 81, so a pass sends "82" and a fail sends "81".
            if (ResultReporter.Report(questionId, score, (score + 81).ToString()))
            {
                return 1;
            }
            return 0;
        }

        public static int CheckPrimaryStatusFormula(int questionId)
        {
            int score = 0;
            Microsoft.Office.Interop.Excel.Range cell = (Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[23, 9];
            // When AccessVersion equals the decoded value, the check reads H23 instead of I23.
            if (StateHolder.AccessVersion == StringTable.Decode(1986))
            {
                cell = (Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[23, 8];
            }
            // StartsWith is applied to the raw formula with no lowercasing, so unlike the
            // total-row check this test is case-sensitive.
            if (cell.Formula.ToString().StartsWith(StringTable.Decode(441758)) || cell.Formula.ToString().StartsWith(StringTable.Decode(441932)))
            {
                score++;
            }
            if (ResultReporter.Report(questionId, score, (score + 33).ToString()))
            {
                return 1;
            }
            return 0;
        }

        /// <summary>
        /// Picks the cell the same way as CheckPrimaryStatusFormula, including the switch to H23.
        /// It tests a different pair of prefixes and reports with offset 53.
        /// </summary>
        public static int CheckSecondaryStatusFormula(int questionId)
        {
            int score = 0;
            Microsoft.Office.Interop.Excel.Range cell = (Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[23, 9];
            if (StateHolder.AccessVersion == StringTable.Decode(1986))
            {
                cell = (Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[23, 8];
            }
            if (cell.Formula.ToString().StartsWith(StringTable.Decode(442104)) || cell.Formula.ToString().StartsWith(StringTable.Decode(442223)))
            {
                score++;
            }
            if (ResultReporter.Report(questionId, score, (score + 53).ToString()))
            {
                return 1;
            }
            return 0;
        }

        public static int CheckReplacedFormulaContains(int questionId)
        {
            int score = 0;
            Microsoft.Office.Interop.Excel.Range cell = (Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[23, 7];
            // Every occurrence of one decoded fragment is rewritten as another before the Contains
            // test. The else branch instead tests the unchanged formula against a separate
            // fragment.
            if (cell.Formula.ToString().Replace(StringTable.Decode(442340), StringTable.Decode(442371)).Contains(StringTable.Decode(442400)))
            {
                score++;
            }
            else if (cell.Formula.ToString().Contains(StringTable.Decode(442515)))
            {
                score++;
            }
            if (ResultReporter.Report(questionId, score, (score + 51).ToString()))
            {
                return 1;
            }
            return 0;
        }

        /// <summary>
        /// Uses the same G23 cell and the same replacement pair as CheckReplacedFormulaContains,
        /// but with different target fragments and offset 67.
        /// </summary>
        public static int CheckReplacedFormulaContainsAlt(int questionId)
        {
            int score = 0;
            Microsoft.Office.Interop.Excel.Range cell = (Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[23, 7];
            if (cell.Formula.ToString().Replace(StringTable.Decode(442340), StringTable.Decode(442371)).Contains(StringTable.Decode(442647)))
            {
                score++;
            }
            else if (cell.Formula.ToString().Contains(StringTable.Decode(442704)))
            {
                score++;
            }
            if (ResultReporter.Report(questionId, score, (score + 67).ToString()))
            {
                return 1;
            }
            return 0;
        }

        public static int CheckPairedCellValue(int questionId)
        {
            int score = 0;
            Microsoft.Office.Interop.Excel.Range cell = (Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[23, 7];
            Microsoft.Office.Interop.Excel.Range pairedCell = (Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[23, 8];
            // G23 must equal one of three strings exactly, using ordinal, case-sensitive string
            // equality, before H23 is read at all. If G23 does not match, the score stays 0
            // whatever H23 holds.
            if (cell.Formula.ToString() == StringTable.Decode(442773) || cell.Formula.ToString() == StringTable.Decode(442931) || cell.Formula.ToString() == StringTable.Decode(443079))
            {
                // H23 only has to contain the decoded fragment somewhere, not match it in full.
                if (pairedCell.Formula.ToString().Contains(StringTable.Decode(443243)))
                {
                    score++;
                }
            }
            if (ResultReporter.Report(questionId, score, (score + 48).ToString()))
            {
                return 1;
            }
            return 0;
        }

        public static int CheckHeaderCellValue(int questionId)
        {
            int score = 0;
            Microsoft.Office.Interop.Excel.Range cell = (Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[19, 4];
            // D19 passes on an exact match with any of three decoded strings. The if and else-if
            // branches both add the same single point.
            if (cell.Formula.ToString() == StringTable.Decode(443278) || cell.Formula.ToString() == StringTable.Decode(443355))
            {
                score++;
            }
            else if (cell.Formula.ToString() == StringTable.Decode(443434))
            {
                score++;
            }
            // The offset is 39, so a pass sends "40".
            if (ResultReporter.Report(questionId, score, (score + 39).ToString()))
            {
                return 1;
            }
            return 0;
        }
    }
}
