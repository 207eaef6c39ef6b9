/*
 * Scores a workbook by reading formula text from the first worksheet of the active Excel workbook
 * through COM interop. Each public method reads cell C2, cell I2, or the cells J1 to J8. It may
 * first strip every occurrence of a shared decoded string, then compares the text with one or more
 * decoded expected strings. Most methods turn the outcome into a score of 0 or 1 and pass it, with
 * the check id and a result string, to ResultReporter.Report, returning 1 when Report returns true
 * and 0 otherwise. The methods keep no state of their own. All of them read
 * ExcelHost.ActiveWorkbook, so that workbook must be open when a check runs.
 */
namespace Validation {
    using System;

    internal partial class WorkbookValidator {
        /// <summary>
        /// Passes when C2's formula, after every occurrence of the string decoded from key 92920 is
        /// removed, begins with the string decoded from key 338243. The later prefix checks repeat
        /// this shape with other expected keys, so a change to the cell or to the stripping rule
        /// must be made in each of them.
        /// </summary>
        public static int CheckCellPrefix01(int checkId) {
            var score = default(int);
            // Sheets[1] and Cells[2, 3] use Excel's 1-based indexes, so this is cell C2 of the
            // first sheet. String.StartsWith(string) compares culture-sensitively, unlike the
            // ordinal == used by the exact checks below.
            if (((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[2, 3]).Formula.ToString().Replace(StringTable.Decode(92920), "").StartsWith(StringTable.Decode(338243))) {
                score++;
            }
            // The third argument is the score as text, "0" or "1". The method returns Report's
            // result, not the score, so a failed check whose report succeeds still returns 1.
            if (ResultReporter.Report(checkId, score, score.ToString().Trim())) {
                return 1;
            }
            return 0;
        }

        /// <summary>
        /// Same C2 prefix test as CheckCellPrefix01 with a different expected key; one formula can
        /// satisfy several prefix checks at once if their expected prefixes overlap.
        /// </summary>
        public static int CheckCellPrefix02(int checkId) {
            var score = default(int);
            if (((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[2, 3]).Formula.ToString().Replace(StringTable.Decode(92920), "").StartsWith(StringTable.Decode(338288))) {
                score++;
            }
            if (ResultReporter.Report(checkId, score, score.ToString().Trim())) {
                return 1;
            }
            return 0;
        }

        /// <summary>
        /// Another C2 prefix variant; only the key passed to StringTable.Decode in the condition
        /// differs.
        /// </summary>
        public static int CheckCellPrefix03(int checkId) {
            var score = default(int);
            if (((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[2, 3]).Formula.ToString().Replace(StringTable.Decode(92920), "").StartsWith(StringTable.Decode(338345))) {
                score++;
            }
            if (ResultReporter.Report(checkId, score, score.ToString().Trim())) {
                return 1;
            }
            return 0;
        }

        public static int CheckCellPrefix04(int checkId) {
            var score = default(int);
            if (((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[2, 3]).Formula.ToString().Replace(StringTable.Decode(92920), "").StartsWith(StringTable.Decode(338398))) {
                score++;
            }
            if (ResultReporter.Report(checkId, score, score.ToString().Trim())) {
                return 1;
            }
            return 0;
        }

        public static int CheckCellPrefix05(int checkId) {
            var score = default(int);
            if (((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[2, 3]).Formula.ToString().Replace(StringTable.Decode(92920), "").StartsWith(StringTable.Decode(338447))) {
                score++;
            }
            if (ResultReporter.Report(checkId, score, score.ToString().Trim())) {
                return 1;
            }
            return 0;
        }

        /// <summary>
        /// Same C2 prefix pattern; the stripping key 92920 is shared by every stripped check in
        /// this file.
        /// </summary>
        public static int CheckCellPrefix06(int checkId) {
            var score = default(int);
            if (((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[2, 3]).Formula.ToString().Replace(StringTable.Decode(92920), "").StartsWith(StringTable.Decode(338504))) {
                score++;
            }
            if (ResultReporter.Report(checkId, score, score.ToString().Trim())) {
                return 1;
            }
            return 0;
        }

        public static int CheckCellPrefix07(int checkId) {
            var score = default(int);
            if (((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[2, 3]).Formula.ToString().Replace(StringTable.Decode(92920), "").StartsWith(StringTable.Decode(338555))) {
                score++;
            }
            if (ResultReporter.Report(checkId, score, score.ToString().Trim())) {
                return 1;
            }
            return 0;
        }

        public static int CheckCellPrefix08(int checkId) {
            var score = default(int);
            if (((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[2, 3]).Formula.ToString().Replace(StringTable.Decode(92920), "").StartsWith(StringTable.Decode(338608))) {
                score++;
            }
            if (ResultReporter.Report(checkId, score, score.ToString().Trim())) {
                return 1;
            }
            return 0;
        }

        /// <summary>
        /// Exact variant: the stripped C2 formula must equal the decoded string as a whole,
        /// compared ordinally and case-sensitively, so trailing text that a prefix check would
        /// accept makes this fail.
        /// </summary>
        public static int CheckCellExact01(int checkId) {
            var score = default(int);
            if (((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[2, 3]).Formula.ToString().Replace(StringTable.Decode(92920), "") == StringTable.Decode(338649)) {
                score++;
            }
            if (ResultReporter.Report(checkId, score, score.ToString().Trim())) {
                return 1;
            }
            return 0;
        }

        /// <summary>
        /// Second exact match on the stripped C2 text, against another expected key.
        /// </summary>
        public static int CheckCellExact02(int checkId) {
            var score = default(int);
            if (((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[2, 3]).Formula.ToString().Replace(StringTable.Decode(92920), "") == StringTable.Decode(338688)) {
                score++;
            }
            if (ResultReporter.Report(checkId, score, score.ToString().Trim())) {
                return 1;
            }
            return 0;
        }

        /// <summary>
        /// Third exact match on C2; if several exact checks target the same text, at most one
        /// passes unless their decoded strings are equal.
        /// </summary>
        public static int CheckCellExact03(int checkId) {
            var score = default(int);
            if (((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[2, 3]).Formula.ToString().Replace(StringTable.Decode(92920), "") == StringTable.Decode(338733)) {
                score++;
            }
            if (ResultReporter.Report(checkId, score, score.ToString().Trim())) {
                return 1;
            }
            return 0;
        }

        /// <summary>
        /// Prefix checks on C2 resume here and differ from CheckCellPrefix01 only by the expected
        /// key.
        /// </summary>
        public static int CheckCellPrefix09(int checkId) {
            var score = default(int);
            if (((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[2, 3]).Formula.ToString().Replace(StringTable.Decode(92920), "").StartsWith(StringTable.Decode(338780))) {
                score++;
            }
            if (ResultReporter.Report(checkId, score, score.ToString().Trim())) {
                return 1;
            }
            return 0;
        }

        public static int CheckCellPrefix10(int checkId) {
            var score = default(int);
            if (((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[2, 3]).Formula.ToString().Replace(StringTable.Decode(92920), "").StartsWith(StringTable.Decode(338823))) {
                score++;
            }
            if (ResultReporter.Report(checkId, score, score.ToString().Trim())) {
                return 1;
            }
            return 0;
        }

        public static int CheckCellPrefix11(int checkId) {
            var score = default(int);
            if (((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[2, 3]).Formula.ToString().Replace(StringTable.Decode(92920), "").StartsWith(StringTable.Decode(338864))) {
                score++;
            }
            if (ResultReporter.Report(checkId, score, score.ToString().Trim())) {
                return 1;
            }
            return 0;
        }

        public static int CheckCellPrefix12(int checkId) {
            var score = default(int);
            if (((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[2, 3]).Formula.ToString().Replace(StringTable.Decode(92920), "").StartsWith(StringTable.Decode(338909))) {
                score++;
            }
            if (ResultReporter.Report(checkId, score, score.ToString().Trim())) {
                return 1;
            }
            return 0;
        }

        public static int CheckCellPrefix13(int checkId) {
            var score = default(int);
            if (((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[2, 3]).Formula.ToString().Replace(StringTable.Decode(92920), "").StartsWith(StringTable.Decode(338948))) {
                score++;
            }
            if (ResultReporter.Report(checkId, score, score.ToString().Trim())) {
                return 1;
            }
            return 0;
        }

        public static int CheckCellPrefix14(int checkId) {
            var score = default(int);
            if (((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[2, 3]).Formula.ToString().Replace(StringTable.Decode(92920), "").StartsWith(StringTable.Decode(338987))) {
                score++;
            }
            if (ResultReporter.Report(checkId, score, score.ToString().Trim())) {
                return 1;
            }
            return 0;
        }

        public static int CheckCellPrefix15(int checkId) {
            var score = default(int);
            if (((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[2, 3]).Formula.ToString().Replace(StringTable.Decode(92920), "").StartsWith(StringTable.Decode(339026))) {
                score++;
            }
            if (ResultReporter.Report(checkId, score, score.ToString().Trim())) {
                return 1;
            }
            return 0;
        }

        public static int CheckCellPrefix16(int checkId) {
            var score = default(int);
            if (((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[2, 3]).Formula.ToString().Replace(StringTable.Decode(92920), "").StartsWith(StringTable.Decode(339081))) {
                score++;
            }
            if (ResultReporter.Report(checkId, score, score.ToString().Trim())) {
                return 1;
            }
            return 0;
        }

        /// <summary>
        /// Requires each of the eight cells J1 to J8 to hold an array formula whose FormulaArray
        /// text equals one of two decoded strings. The first cell that fails ends the method with
        /// 0.
        /// </summary>
        public static int CheckColumnTenArrayFormulas(int checkId) {
            var score = default(int);
            // count is advanced by the loop's iterator together with row, so it counts the rows
            // that passed.
            var count = default(int);
            var sheet = ExcelHost.ActiveWorkbook.Sheets[1];
            // Traced: row runs from 1 to 8, and each passing row reaches continue, which still
            // runs count++ and row++; after row 8 passes, row is 9 and count is 8.
            for (int row = 1; row <= 8; count++, row++) {
                var cell = ((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)sheet).Cells[row, 10]);
                // Column 10 is J. The text test alone does not show that the cell belongs to an
                // array, so HasArray is checked as well.
                if (cell.FormulaArray.ToString() == StringTable.Decode(339138) || cell.FormulaArray.ToString() == StringTable.Decode(339173)) {
                    if (cell.HasArray) {
                        continue;
                    }
                }
                // Reached when either the text test or the HasArray test fails. Returning here
                // means Report is never called for this checkId on failure, unlike the other
                // checks, which report a 0.
                return 0;
            }
            // Reached only after all eight rows pass, so score is 1 here.
            score++;
            // The result string is count to the fourth power: with count 8 this is 8*8*8*8 = 4096,
            // sent as "4096" rather than as the score.
            if (ResultReporter.Report(checkId, score, (count * count * count * count).ToString().Trim())) {
                return 1;
            }
            return 0;
        }

        /// <summary>
        /// The I2 checks start here. This one compares the raw formula without stripping, so the
        /// text must match one of two decoded strings exactly, including any occurrences of the
        /// key-92920 string.
        /// </summary>
        public static int CheckStatusCellAlpha(int checkId) {
            var score = default(int);
            var cell = ((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[2, 9]);
            // Cells[2, 9] is I2; Formula is fetched from Excel again for each comparison.
            if (cell.Formula.ToString() == StringTable.Decode(339216) || cell.Formula.ToString() == StringTable.Decode(339245)) {
                score++;
            }
            if (ResultReporter.Report(checkId, score, score.ToString().Trim())) {
                return 1;
            }
            return 0;
        }

        /// <summary>
        /// Accepts any of three decoded formulas for I2, again on unstripped text; the inner
        /// parentheses do not change the result.
        /// </summary>
        public static int CheckStatusCellBeta(int checkId) {
            var score = default(int);
            var cell = ((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[2, 9]);
            if (cell.Formula.ToString() == StringTable.Decode(339278) || (cell.Formula.ToString() == StringTable.Decode(339333) || cell.Formula.ToString() == StringTable.Decode(339362))) {
                score++;
            }
            if (ResultReporter.Report(checkId, score, score.ToString().Trim())) {
                return 1;
            }
            return 0;
        }

        /// <summary>
        /// Like CheckStatusCellBeta, but each of the three alternatives is compared after every
        /// occurrence of the key-92920 string is removed, so formulas that differ only by that
        /// string are treated alike.
        /// </summary>
        public static int CheckStatusCellGamma(int checkId) {
            var score = default(int);
            var cell = ((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[2, 9]);
            // The Formula read and Replace are repeated for each alternative; the short-circuit ||
            // stops at the first match.
            if (cell.Formula.ToString().Replace(StringTable.Decode(92920), "") == StringTable.Decode(339395) || (cell.Formula.ToString().Replace(StringTable.Decode(92920), "") == StringTable.Decode(339420) || cell.Formula.ToString().Replace(StringTable.Decode(92920), "") == StringTable.Decode(339449))) {
                score++;
            }
            if (ResultReporter.Report(checkId, score, score.ToString().Trim())) {
                return 1;
            }
            return 0;
        }

        /// <summary>
        /// Single-alternative exact test on the stripped I2 text; Epsilon and Zeta below follow the
        /// same pattern with other expected keys.
        /// </summary>
        public static int CheckStatusCellDelta(int checkId) {
            var score = default(int);
            if (((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[2, 9]).Formula.ToString().Replace(StringTable.Decode(92920), "") == StringTable.Decode(339480)) {
                score++;
            }
            if (ResultReporter.Report(checkId, score, score.ToString().Trim())) {
                return 1;
            }
            return 0;
        }

        /// <summary>
        /// Shares the cell and the stripping with CheckStatusCellDelta, so both can pass only if
        /// their decoded expected strings are equal.
        /// </summary>
        public static int CheckStatusCellEpsilon(int checkId) {
            var score = default(int);
            if (((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[2, 9]).Formula.ToString().Replace(StringTable.Decode(92920), "") == StringTable.Decode(339509)) {
                score++;
            }
            if (ResultReporter.Report(checkId, score, score.ToString().Trim())) {
                return 1;
            }
            return 0;
        }

        /// <summary>
        /// Last I2 check; like the others it returns Report's result, not whether the formula
        /// matched.
        /// </summary>
        public static int CheckStatusCellZeta(int checkId) {
            var score = default(int);
            if (((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[2, 9]).Formula.ToString().Replace(StringTable.Decode(92920), "") == StringTable.Decode(339554)) {
                score++;
            }
            if (ResultReporter.Report(checkId, score, score.ToString().Trim())) {
                return 1;
            }
            return 0;
        }
    }
}
