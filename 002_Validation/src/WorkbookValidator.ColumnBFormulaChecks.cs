/*
 * Grades formulas on the first worksheet of the active Excel workbook through Excel interop, one
 * scoring method per question. Every method normalizes a cell's formula text the same way before
 * comparing it with expected strings taken from StringTable: upper-case it, remove two StringTable
 * strings, then trim it. Some methods build the expected string around the row number, and the
 * three methods that check B9:B11 apply one more substring replacement. A method scores 1 only
 * when every checked cell matches, and 0 otherwise. It passes questionIndex, the score and the
 * score's text to ResultReporter.Report, then returns 1 if that call returns true and 0 if not.
 */
using System;
using mshtml;
using MSXML;
using ADODB;
using System.DirectoryServices;
using System.Windows.Forms;
using System.Web.Script.Serialization;
using Microsoft.Win32;
namespace Validation
{
    internal partial class WorkbookValidator
    {
        /// <summary>
        /// Requires rows 2 through 10 to hold one fixed normalized formula in column B and another
        /// in column C, with no row number spliced in. A single mismatch among the 18 cells leaves
        /// the score at 0.
        /// </summary>
        public static int ValidateBlankRowBlock(int questionIndex)
        {
            int score = 0;
            // Starts true so the loop only has to clear it, and the first failing row ends the
            // scan because the result can no longer become 1.
            bool allMatch = true;
            for (int row = 2; row <= 10; row++)
            {
                // Fetches sheet 1 again on every pass. Sheets is 1-based in Excel interop, so this
                // is the first sheet in tab order, whatever its name.
                Microsoft.Office.Interop.Excel.Worksheet sheet = (Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1];
                Microsoft.Office.Interop.Excel.Range cellB = (Microsoft.Office.Interop.Excel.Range)sheet.Cells[row, 2];
                Microsoft.Office.Interop.Excel.Range cellC = (Microsoft.Office.Interop.Excel.Range)sheet.Cells[row, 3];
                // ToUpper runs before Replace, and string.Replace is case-sensitive, so the
                // removed strings and the expected values only match upper-case text. Trim strips
                // only the outer whitespace left after removal.
                if (cellB.Formula.ToString().ToUpper().Replace(StringTable.Decode(92920), "").Replace(StringTable.Decode(20656), "").Trim() != StringTable.Decode(343022) || cellC.Formula.ToString().ToUpper().Replace(StringTable.Decode(92920), "").Replace(StringTable.Decode(20656), "").Trim() != StringTable.Decode(343057))
                {
                    allMatch = false;
                    break;
                }
            }
            if (allMatch)
            {
                score++;
            }
            // The score here is 0 or 1, and its text form, such as "1", goes to the reporter along
            // with it. The method returns what Report returned, not the score, so a 0 return can
            // mean either that Report returned false or that the check failed.
            if (ResultReporter.Report(questionIndex, score, score.ToString().Trim()))
                return 1;
            return 0;
        }
        /// <summary>
        /// Checks column B in rows 1 through 6, and each cell may match any of three accepted forms
        /// that all embed the row number. For row 4, one form is prefix + "4" + suffix, and the
        /// other two forms contain "4" twice.
        /// </summary>
        public static int ValidateNumberedRows(int questionIndex)
        {
            int score = 0;
            bool allMatch = true;
            for (int row = 1; row <= 6; row++)
            {
                Microsoft.Office.Interop.Excel.Range cell = (Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[row, 2];
                // The && chain fails a cell only when it differs from all three forms, so matching
                // any one of them lets the loop go on. The second and third forms share their
                // middle and end pieces and differ only in their opening piece.
                if (cell.Formula.ToString().ToUpper().Replace(StringTable.Decode(92920), "").Replace(StringTable.Decode(20656), "").Trim() != StringTable.Decode(343096) + row.ToString() + StringTable.Decode(343129) && cell.Formula.ToString().ToUpper().Replace(StringTable.Decode(92920), "").Replace(StringTable.Decode(20656), "").Trim() != StringTable.Decode(343138) + row.ToString() + StringTable.Decode(343177) + row.ToString() + StringTable.Decode(78290) && cell.Formula.ToString().ToUpper().Replace(StringTable.Decode(92920), "").Replace(StringTable.Decode(20656), "").Trim() != StringTable.Decode(343202) + row.ToString() + StringTable.Decode(343177) + row.ToString() + StringTable.Decode(78290))
                {
                    allMatch = false;
                    break;
                }
            }
            if (allMatch)
            {
                score++;
            }
            if (ResultReporter.Report(questionIndex, score, score.ToString().Trim()))
                return 1;
            return 0;
        }
        /// <summary>
        /// Requires B2, B3 and B4 each to equal a fixed prefix + that row's number + a fixed
        /// suffix, for example prefix + "3" + suffix for B3.
        /// </summary>
        public static int ValidateRowPrefixes(int questionIndex)
        {
            int score = 0;
            bool allMatch = true;
            for (int row = 2; row <= 4; row++)
            {
                // row.ToString() yields plain digits with no padding, so row 2 contributes the
                // single character "2".
                if (((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[row, 2]).Formula.ToString().ToUpper().Replace(StringTable.Decode(92920), "").Replace(StringTable.Decode(20656), "").Trim() != StringTable.Decode(343237) + row.ToString() + StringTable.Decode(16030))
                {
                    allMatch = false;
                    break;
                }
            }
            if (allMatch)
            {
                score++;
            }
            if (ResultReporter.Report(questionIndex, score, score.ToString().Trim()))
                return 1;
            return 0;
        }
        /// <summary>
        /// Same shape as ValidateRowPrefixes over B2:B4 with the same suffix. Only the prefix
        /// string differs, so the two methods accept different formulas for the same cells.
        /// </summary>
        public static int ValidateRowLabels(int questionIndex)
        {
            int score = 0;
            bool allMatch = true;
            for (int row = 2; row <= 4; row++)
            {
                if (((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[row, 2]).Formula.ToString().ToUpper().Replace(StringTable.Decode(92920), "").Replace(StringTable.Decode(20656), "").Trim() != StringTable.Decode(343262) + row.ToString() + StringTable.Decode(16030))
                {
                    allMatch = false;
                    break;
                }
            }
            if (allMatch)
            {
                score++;
            }
            if (ResultReporter.Report(questionIndex, score, score.ToString().Trim()))
                return 1;
            return 0;
        }
        /// <summary>
        /// Accepts two forms for each of B2:B4 that share the same prefix and row number and differ
        /// only in their ending. A cell that matches either form passes.
        /// </summary>
        public static int ValidateRowSequence(int questionIndex)
        {
            int score = 0;
            bool allMatch = true;
            for (int row = 2; row <= 4; row++)
            {
                Microsoft.Office.Interop.Excel.Range cell = (Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[row, 2];
                if (cell.Formula.ToString().ToUpper().Replace(StringTable.Decode(92920), "").Replace(StringTable.Decode(20656), "").Trim() != StringTable.Decode(343281) + row.ToString() + StringTable.Decode(78290) && cell.Formula.ToString().ToUpper().Replace(StringTable.Decode(92920), "").Replace(StringTable.Decode(20656), "").Trim() != StringTable.Decode(343281) + row.ToString() + StringTable.Decode(343316))
                {
                    allMatch = false;
                    break;
                }
            }
            if (allMatch)
            {
                score++;
            }
            if (ResultReporter.Report(questionIndex, score, score.ToString().Trim()))
                return 1;
            return 0;
        }
        /// <summary>
        /// Compares B9, B10 and B11 as a group against three fixed expected strings, with no row
        /// number spliced in. After the usual normalization, each formula gets one extra Replace.
        /// The test runs twice, each time with a different search string mapped to the same
        /// replacement text.
        /// </summary>
        public static int ValidateTotalRows(int questionIndex)
        {
            int score = 0;
            Microsoft.Office.Interop.Excel.Worksheet sheet = (Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1];
            Microsoft.Office.Interop.Excel.Range row9Cell = (Microsoft.Office.Interop.Excel.Range)sheet.Cells[9, 2];
            Microsoft.Office.Interop.Excel.Range row10Cell = (Microsoft.Office.Interop.Excel.Range)sheet.Cells[10, 2];
            Microsoft.Office.Interop.Excel.Range row11Cell = (Microsoft.Office.Interop.Excel.Range)sheet.Cells[11, 2];
            // Each branch applies only its own search string to all three cells, so within one
            // test the cells are never normalized with a mix of the two. The Replace runs after
            // Trim, so any whitespace it inserts stays.
            if (row9Cell.Formula.ToString().ToUpper().Replace(StringTable.Decode(92920), "").Replace(StringTable.Decode(20656), "").Trim().Replace(StringTable.Decode(343331), StringTable.Decode(343388)) == StringTable.Decode(343399) && row10Cell.Formula.ToString().ToUpper().Replace(StringTable.Decode(92920), "").Replace(StringTable.Decode(20656), "").Trim().Replace(StringTable.Decode(343331), StringTable.Decode(343388)) == StringTable.Decode(343430) && row11Cell.Formula.ToString().ToUpper().Replace(StringTable.Decode(92920), "").Replace(StringTable.Decode(20656), "").Trim().Replace(StringTable.Decode(343331), StringTable.Decode(343388)) == StringTable.Decode(343459))
            {
                score++;
            }
            else
                if (row9Cell.Formula.ToString().ToUpper().Replace(StringTable.Decode(92920), "").Replace(StringTable.Decode(20656), "").Trim().Replace(StringTable.Decode(343484), StringTable.Decode(343388)) == StringTable.Decode(343399) && row10Cell.Formula.ToString().ToUpper().Replace(StringTable.Decode(92920), "").Replace(StringTable.Decode(20656), "").Trim().Replace(StringTable.Decode(343484), StringTable.Decode(343388)) == StringTable.Decode(343430) && row11Cell.Formula.ToString().ToUpper().Replace(StringTable.Decode(92920), "").Replace(StringTable.Decode(20656), "").Trim().Replace(StringTable.Decode(343484), StringTable.Decode(343388)) == StringTable.Decode(343459))
                {
                    // Reached only when the first branch failed, so the score can never exceed 1,
                    // even if both spellings would match.
                    score++;
                }
            if (ResultReporter.Report(questionIndex, score, score.ToString().Trim()))
                return 1;
            return 0;
        }
        /// <summary>
        /// Checks B9:B11 in the same two-branch way as ValidateTotalRows, with its own expected
        /// strings, but two flags can waive the B9 and B10 checks.
        /// </summary>
        public static int ValidateFlaggedTotals(int questionIndex)
        {
            int score = 0;
            Microsoft.Office.Interop.Excel.Worksheet sheet = (Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1];
            Microsoft.Office.Interop.Excel.Range row9Cell = (Microsoft.Office.Interop.Excel.Range)sheet.Cells[9, 2];
            Microsoft.Office.Interop.Excel.Range row10Cell = (Microsoft.Office.Interop.Excel.Range)sheet.Cells[10, 2];
            Microsoft.Office.Interop.Excel.Range row11Cell = (Microsoft.Office.Interop.Excel.Range)sheet.Cells[11, 2];
            // Operator precedence groups this as (bypassFirstCheck || ExtendedCheckOne || (B9
            // matches && B10 matches)) && B11 matches. If either flag is true, || short-circuits,
            // so B9 and B10 are not compared, but B11 must still match. With both flags false, all
            // three cells must match.
            if ((bypassFirstCheck || ExtendedCheckOne || row9Cell.Formula.ToString().ToUpper().Replace(StringTable.Decode(92920), "").Replace(StringTable.Decode(20656), "").Trim().Replace(StringTable.Decode(343331), StringTable.Decode(343388)) == StringTable.Decode(343553) && row10Cell.Formula.ToString().ToUpper().Replace(StringTable.Decode(92920), "").Replace(StringTable.Decode(20656), "").Trim().Replace(StringTable.Decode(343331), StringTable.Decode(343388)) == StringTable.Decode(343598)) && row11Cell.Formula.ToString().ToUpper().Replace(StringTable.Decode(92920), "").Replace(StringTable.Decode(20656), "").Trim().Replace(StringTable.Decode(343331), StringTable.Decode(343388)) == StringTable.Decode(343643))
            {
                score++;
            }
            else
                if ((bypassFirstCheck || ExtendedCheckOne || row9Cell.Formula.ToString().ToUpper().Replace(StringTable.Decode(92920), "").Replace(StringTable.Decode(20656), "").Trim().Replace(StringTable.Decode(343484), StringTable.Decode(343388)) == StringTable.Decode(343553) && row10Cell.Formula.ToString().ToUpper().Replace(StringTable.Decode(92920), "").Replace(StringTable.Decode(20656), "").Trim().Replace(StringTable.Decode(343484), StringTable.Decode(343388)) == StringTable.Decode(343598)) && row11Cell.Formula.ToString().ToUpper().Replace(StringTable.Decode(92920), "").Replace(StringTable.Decode(20656), "").Trim().Replace(StringTable.Decode(343484), StringTable.Decode(343388)) == StringTable.Decode(343643))
                {
                    // Same grouping and flag rule as the first branch; only the search string in
                    // the extra Replace changes.
                    score++;
                }
            if (ResultReporter.Report(questionIndex, score, score.ToString().Trim()))
                return 1;
            return 0;
        }
        /// <summary>
        /// Repeats the flag and two-branch logic of ValidateFlaggedTotals on B9:B11, against a
        /// third set of expected strings.
        /// </summary>
        public static int ValidateAlternateTotals(int questionIndex)
        {
            int score = 0;
            Microsoft.Office.Interop.Excel.Worksheet sheet = (Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1];
            Microsoft.Office.Interop.Excel.Range row9Cell = (Microsoft.Office.Interop.Excel.Range)sheet.Cells[9, 2];
            Microsoft.Office.Interop.Excel.Range row10Cell = (Microsoft.Office.Interop.Excel.Range)sheet.Cells[10, 2];
            Microsoft.Office.Interop.Excel.Range row11Cell = (Microsoft.Office.Interop.Excel.Range)sheet.Cells[11, 2];
            // Example: with ExtendedCheckOne true and B11 matching after the first Replace, the
            // score becomes 1 whatever B9 and B10 hold.
            if ((bypassFirstCheck || ExtendedCheckOne || row9Cell.Formula.ToString().ToUpper().Replace(StringTable.Decode(92920), "").Replace(StringTable.Decode(20656), "").Trim().Replace(StringTable.Decode(343331), StringTable.Decode(343388)) == StringTable.Decode(343680) && row10Cell.Formula.ToString().ToUpper().Replace(StringTable.Decode(92920), "").Replace(StringTable.Decode(20656), "").Trim().Replace(StringTable.Decode(343331), StringTable.Decode(343388)) == StringTable.Decode(343733)) && row11Cell.Formula.ToString().ToUpper().Replace(StringTable.Decode(92920), "").Replace(StringTable.Decode(20656), "").Trim().Replace(StringTable.Decode(343331), StringTable.Decode(343388)) == StringTable.Decode(343786))
            {
                score++;
            }
            else
                if ((bypassFirstCheck || ExtendedCheckOne || row9Cell.Formula.ToString().ToUpper().Replace(StringTable.Decode(92920), "").Replace(StringTable.Decode(20656), "").Trim().Replace(StringTable.Decode(343484), StringTable.Decode(343388)) == StringTable.Decode(343680) && row10Cell.Formula.ToString().ToUpper().Replace(StringTable.Decode(92920), "").Replace(StringTable.Decode(20656), "").Trim().Replace(StringTable.Decode(343484), StringTable.Decode(343388)) == StringTable.Decode(343733)) && row11Cell.Formula.ToString().ToUpper().Replace(StringTable.Decode(92920), "").Replace(StringTable.Decode(20656), "").Trim().Replace(StringTable.Decode(343484), StringTable.Decode(343388)) == StringTable.Decode(343786))
                {
                    score++;
                }
            if (ResultReporter.Report(questionIndex, score, score.ToString().Trim()))
                return 1;
            return 0;
        }
        /// <summary>
        /// Walks column C instead of B, over rows 5 through 10. It expects a prefix + row number +
        /// the same suffix that ValidateRowPrefixes uses, and C5 through C10 must all match.
        /// </summary>
        public static int ValidateColumnCLabels(int questionIndex)
        {
            int score = 0;
            bool allMatch = true;
            for (int row = 5; row <= 10; row++)
            {
                // Because the loop starts at row 5, C1:C4 are not examined, and a failure in any
                // of C5:C10 ends the scan.
                if (((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[row, 3]).Formula.ToString().ToUpper().Replace(StringTable.Decode(92920), "").Replace(StringTable.Decode(20656), "").Trim() != StringTable.Decode(343831) + row.ToString() + StringTable.Decode(16030))
                {
                    allMatch = false;
                    break;
                }
            }
            if (allMatch)
            {
                score++;
            }
            if (ResultReporter.Report(questionIndex, score, score.ToString().Trim()))
                return 1;
            return 0;
        }
    }
}
