/*
 * Grades answers in the first worksheet of the active Excel workbook by reading cell formulas and
 * comparing them with fixed target text. Each method reads its cells through
 * ExcelHost.ActiveWorkbook and normalizes each formula by upper-casing it, removing double and
 * single quotes, and trimming it. It then sets a score of 0 or 1. Every method passes the question
 * id, the score and the score as text to ResultReporter.Report, and returns 1 when that call
 * returns true and 0 otherwise. So the return value follows the reporter's answer, not the score
 * itself. Apart from the workbook, the only outside state read is bypassFirstCheck and
 * ExtendedCheckOne, in CheckCellTripleWithFlags.
 */
using System;

namespace Validation
{
    partial class WorkbookValidator
    {
        /// <summary>
        /// Scores B9 and B10 as a pair: both must hold HYPERLINK-style concatenations whose row
        /// references are consistent, with column D paired with column B.
        /// </summary>
        public static int CheckCellPairVariantA(int questionId)
        {
            int score = 0;

            // Interop collections are 1-based, so Sheets[1] is the first sheet and Cells[9, 2] is
            // row 9, column 2 (B9).
            Microsoft.Office.Interop.Excel.Worksheet sheet = (Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1];
            Microsoft.Office.Interop.Excel.Range cellB9 = (Microsoft.Office.Interop.Excel.Range)sheet.Cells[9, 2];
            Microsoft.Office.Interop.Excel.Range cellB10 = (Microsoft.Office.Interop.Excel.Range)sheet.Cells[10, 2];

            // After normalization, "=HYPERLINK(" becomes "(" and a "B11),B11" fragment becomes
            // "B11&D11", so two spellings reduce to one target. Example:
            // =HYPERLINK(B2&B11),B11&B15),B15) becomes (B2&B11),B11&B15),B15), then
            // (B2&B11&D11&B15),B15), then (B2&B11&D11&B15&D15), which matches.
            if (cellB9.Formula.ToString().ToUpper().Replace("\"", "").Replace("'", "").Trim().Replace("=HYPERLINK(", "(").Replace("B11),B11", "B11&D11").Replace("B15),B15", "B15&D15") == "(B2&B11&D11&B15&D15)")
            {
                // B10 must use the same form one row lower (B12/B16). If B9 matched here but B10
                // does not, the else-if branch below is never tried and the score stays 0.
                if (cellB10.Formula.ToString().ToUpper().Replace("\"", "").Replace("'", "").Trim().Replace("=HYPERLINK(", "(").Replace("B12),B12", "B12&D12").Replace("B16),B16", "B16&D16") == "(B2&B12&D12&B16&D16)")
                {
                    score++;
                }
            }
            else if (cellB9.Formula.ToString().ToUpper().Replace("\"", "").Replace("'", "").Trim().Replace("=HYPERLINK(", "(").Replace("B13),B13", "B13&D13").Replace("B15),B15", "B15&D15") == "(B2&B13&D13&B15&D15)")
            {
                // Second accepted pairing: B9 built on rows 13 and 15 requires B10 built on rows
                // 14 and 16.
                if (cellB10.Formula.ToString().ToUpper().Replace("\"", "").Replace("'", "").Trim().Replace("=HYPERLINK(", "(").Replace("B14),B14", "B14&D14").Replace("B16),B16", "B16&D16") == "(B2&B14&D14&B16&D16)")
                {
                    score++;
                }
            }

            // The score is at most 1 here, because only one of the two branches can add a point.
            if (ResultReporter.Report(questionId, score, score.ToString().Trim()))
            {
                return 1;
            }
            else
            {
                return 0;
            }
        }
        /// <summary>
        /// Same pair check as CheckCellPairVariantA, but column C takes the place of column D in
        /// every fragment and target.
        /// </summary>
        public static int CheckCellPairVariantB(int questionId)
        {
            int score = 0;

            Microsoft.Office.Interop.Excel.Worksheet sheet = (Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1];
            Microsoft.Office.Interop.Excel.Range cellB9 = (Microsoft.Office.Interop.Excel.Range)sheet.Cells[9, 2];
            Microsoft.Office.Interop.Excel.Range cellB10 = (Microsoft.Office.Interop.Excel.Range)sheet.Cells[10, 2];

            // Example: =HYPERLINK(B2&B11),B11&B15),B15) normalizes to (B2&B11&C11&B15&C15), since
            // the fragments now expand to C11 and C15.
            if (cellB9.Formula.ToString().ToUpper().Replace("\"", "").Replace("'", "").Trim().Replace("=HYPERLINK(", "(").Replace("B11),B11", "B11&C11").Replace("B15),B15", "B15&C15") == "(B2&B11&C11&B15&C15)")
            {
                if (cellB10.Formula.ToString().ToUpper().Replace("\"", "").Replace("'", "").Trim().Replace("=HYPERLINK(", "(").Replace("B12),B12", "B12&C12").Replace("B16),B16", "B16&C16") == "(B2&B12&C12&B16&C16)")
                {
                    score++;
                }
            }
            else if (cellB9.Formula.ToString().ToUpper().Replace("\"", "").Replace("'", "").Trim().Replace("=HYPERLINK(", "(").Replace("B13),B13", "B13&C13").Replace("B15),B15", "B15&C15") == "(B2&B13&C13&B15&C15)")
            {
                if (cellB10.Formula.ToString().ToUpper().Replace("\"", "").Replace("'", "").Trim().Replace("=HYPERLINK(", "(").Replace("B14),B14", "B14&C14").Replace("B16),B16", "B16&C16") == "(B2&B14&C14&B16&C16)")
                {
                    score++;
                }
            }

            if (ResultReporter.Report(questionId, score, score.ToString().Trim()))
            {
                return 1;
            }
            else
            {
                return 0;
            }
        }
        /// <summary>
        /// Scores B9 and B10 as a plain concatenation pair without HYPERLINK, so no fragment
        /// rewriting is applied.
        /// </summary>
        public static int CheckCellPairVariantC(int questionId)
        {
            int score = 0;
            Microsoft.Office.Interop.Excel.Worksheet sheet = (Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1];
            Microsoft.Office.Interop.Excel.Range cellB9 = (Microsoft.Office.Interop.Excel.Range)sheet.Cells[9, 2];
            Microsoft.Office.Interop.Excel.Range cellB10 = (Microsoft.Office.Interop.Excel.Range)sheet.Cells[10, 2];

            // Each side of || normalizes the formula again. B9 must read =B2&B11&B15 after case
            // folding and quote removal, so =b2&b11&b15 also matches.
            if (cellB9.Formula.ToString().ToUpper().Replace("\"", "").Replace("'", "").Trim() == "=B2&B11&B15" || cellB9.Formula.ToString().ToUpper().Replace("\"", "").Replace("'", "").Trim() == "=\"B2\"&\"B11\"&\"B15\"")
            {
                // B10 must repeat the pattern one row lower, using B12 and B16. A B10 match is
                // counted only when B9 matched first.
                if (cellB10.Formula.ToString().ToUpper().Replace("\"", "").Replace("'", "").Trim() == "=B2&B12&B16" || cellB10.Formula.ToString().ToUpper().Replace("\"", "").Replace("'", "").Trim() == "=\"B2\"&\"B12\"&\"B16\"")
                {
                    score++;
                }
            }

            if (ResultReporter.Report(questionId, score, score.ToString().Trim()))
            {
                return 1;
            }
            else
            {
                return 0;
            }
        }
        /// <summary>
        /// Scores TEXTJOIN formulas in B9, B10 and B11. B9 must always match, and B10 and B11 are
        /// checked only when neither flag is set.
        /// </summary>
        public static int CheckCellTripleWithFlags(int questionId)
        {
            int score = 0;

            Microsoft.Office.Interop.Excel.Worksheet sheet = (Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1];
            Microsoft.Office.Interop.Excel.Range cellB9 = (Microsoft.Office.Interop.Excel.Range)sheet.Cells[9, 2];
            Microsoft.Office.Interop.Excel.Range cellB10 = (Microsoft.Office.Interop.Excel.Range)sheet.Cells[10, 2];
            Microsoft.Office.Interop.Excel.Range cellB11 = (Microsoft.Office.Interop.Excel.Range)sheet.Cells[11, 2];

            string formulaB9;
            string formulaB10;
            string formulaB11;

            // Each formula is normalized once and stored, so the comparisons below reuse the same
            // text instead of reading the cell again.
            formulaB9 = cellB9.Formula.ToString().ToUpper().Replace("\"", "").Replace("'", "").Trim();
            formulaB10 = cellB10.Formula.ToString().ToUpper().Replace("\"", "").Replace("'", "").Trim();
            formulaB11 = cellB11.Formula.ToString().ToUpper().Replace("\"", "").Replace("'", "").Trim();

            // B9 is the gate. Without a match here, neither the flags nor the other two cells can
            // award the point.
            if (formulaB9 == "=TEXTJOIN(B2,1,B11,B15)" || formulaB9 == "=TEXTJOIN(\"B2\",1,B11,B15)")
            {
                // && binds tighter than ||. So if either bypassFirstCheck or ExtendedCheckOne is
                // true, the point is given on the B9 match alone, and formulaB10 and formulaB11 are not examined.
                if (bypassFirstCheck == true || ExtendedCheckOne == true || (formulaB10 == @"=TEXTJOIN(B2,1,D11,D15)" || formulaB10 == @"=TEXTJOIN(""B2"",1,D11,D15)") && (formulaB11 == @"=TEXTJOIN(B2,1,B11,C11,""Z#"",D11,B15,C15,""Z#"",D15)" || formulaB11 == @"=TEXTJOIN(""B2"",1,B11,C11,""Z#"",D11,B15,C15,""Z#"",D15)"))
                {
                    // B10 must join D11 and D15. B11 must join B11, C11 and D11, then B15, C15 and
                    // D15, with a literal between the C and D cells.
                    score++;
                }
            }



            // Reports 0 or 1, like the other methods.
            if (ResultReporter.Report(questionId, score, score.ToString().Trim()))
            {
                return 1;
            }
            else
            {
                return 0;
            }
        }
        /// <summary>
        /// Scores cell C15 (row 15, column 3) alone against a single HYPERLINK target. The sheet
        /// and cell are read in one chained expression.
        /// </summary>
        public static int CheckCellC15Value(int questionId)
        {
            int score = 0;

            // The formula goes through the same quote-stripping and upper-casing as every other
            // check before it is compared.
            if (((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[15, 3]).Formula.ToString().ToUpper().Replace("\"", "").Replace("'", "").Trim() == "=HYPERLINK(\"Z#\")")
            {
                score++;
            }

            if (ResultReporter.Report(questionId, score, score.ToString().Trim()))
            {
                return 1;
            }
            else
            {
                return 0;
            }
        }
        /// <summary>
        /// Same C15 check as CheckCellC15Value, with a different literal inside the HYPERLINK
        /// target.
        /// </summary>
        public static int CheckCellC15Alternate(int questionId)
        {
            int score = 0;

            if (((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[15, 3]).Formula.ToString().ToUpper().Replace("\"", "").Replace("'", "").Trim() == "=HYPERLINK(\"Z@\")")
            {
                score++;
            }

            if (ResultReporter.Report(questionId, score, score.ToString().Trim()))
            {
                return 1;
            }
            else
            {
                return 0;
            }
        }
        /// <summary>
        /// Scores B2:B4 as a block: the point is given only when all three rows match, so one bad
        /// row loses it.
        /// </summary>
        public static int CheckRowsTwoToFourA(int questionId)
        {
            int score = 0;
            // allRowsMatch starts true, so it ends true only if no row in 2..4 fails.
            bool allRowsMatch = true;
            // Rows 2 to 4 inclusive, each read from column 2 (B). The expected text is rebuilt for
            // each row from k.
            for (int k = 2; k <= 4; k++)
            {
                // For k = 3, the expected string is =HYPERLINK("#SHEET1!D3"), so the link target
                // in each row must point at the same row number in column D.
                if (((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[k, 2]).Formula.ToString().ToUpper().Replace("\"", "").Replace("'", "").Trim() != @"=HYPERLINK(""#SHEET1!D" + k.ToString() + @""")")
                {
                    allRowsMatch = false;
                    // The first mismatch ends the loop, and the rows below it are not read.
                    break;
                }
            }
            if (allRowsMatch)
            {
                score++;
            }

            if (ResultReporter.Report(questionId, score, score.ToString().Trim()))
            {
                return 1;
            }
            else
            {
                return 0;
            }
        }
        /// <summary>
        /// Same B2:B4 check as CheckRowsTwoToFourA, with link targets in column E.
        /// </summary>
        public static int CheckRowsTwoToFourB(int questionId)
        {
            int score = 0;
            bool allRowsMatch = true;
            for (int k = 2; k <= 4; k++)
            {
                // For k = 2, the expected string is =HYPERLINK("#SHEET1!E2").
                if (((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[k, 2]).Formula.ToString().ToUpper().Replace("\"", "").Replace("'", "").Trim() != @"=HYPERLINK(""#SHEET1!E" + k.ToString() + @""")")
                {
                    allRowsMatch = false;
                    break;
                }
            }
            if (allRowsMatch)
            {
                score++;
            }

            if (ResultReporter.Report(questionId, score, score.ToString().Trim()))
            {
                return 1;
            }
            else
            {
                return 0;
            }
        }
        /// <summary>
        /// Same B2:B4 check, with link targets in column F.
        /// </summary>
        public static int CheckRowsTwoToFourC(int questionId)
        {
            int score = 0;
            bool allRowsMatch = true;
            for (int k = 2; k <= 4; k++)
            {
                if (((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[k, 2]).Formula.ToString().ToUpper().Replace("\"", "").Replace("'", "").Trim() != @"=HYPERLINK(""#SHEET1!F" + k.ToString() + @""")")
                {
                    allRowsMatch = false;
                    break;
                }
            }
            if (allRowsMatch)
            {
                score++;
            }

            if (ResultReporter.Report(questionId, score, score.ToString().Trim()))
            {
                return 1;
            }
            else
            {
                return 0;
            }
        }
        /// <summary>
        /// Same B2:B4 check, with link targets in column G.
        /// </summary>
        public static int CheckRowsTwoToFourD(int questionId)
        {
            int score = 0;
            bool allRowsMatch = true;
            for (int k = 2; k <= 4; k++)
            {
                if (((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[k, 2]).Formula.ToString().ToUpper().Replace("\"", "").Replace("'", "").Trim() != @"=HYPERLINK(""#SHEET1!G" + k.ToString() + @""")")
                {
                    allRowsMatch = false;
                    break;
                }
            }
            if (allRowsMatch)
            {
                score++;
            }

            if (ResultReporter.Report(questionId, score, score.ToString().Trim()))
            {
                return 1;
            }
            else
            {
                return 0;
            }
        }
        /// <summary>
        /// Same B2:B4 check, with link targets in column H.
        /// </summary>
        public static int CheckRowsTwoToFourE(int questionId)
        {
            int score = 0;
            bool allRowsMatch = true;
            for (int k = 2; k <= 4; k++)
            {
                if (((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[k, 2]).Formula.ToString().ToUpper().Replace("\"", "").Replace("'", "").Trim() != @"=HYPERLINK(""#SHEET1!H" + k.ToString() + @""")")
                {
                    allRowsMatch = false;
                    break;
                }
            }
            if (allRowsMatch)
            {
                score++;
            }

            if (ResultReporter.Report(questionId, score, score.ToString().Trim()))
            {
                return 1;
            }
            else
            {
                return 0;
            }
        }
        /// <summary>
        /// B2:B4 check with targets in column I. This one also accepts the one-argument and the
        /// ",TRUE" forms in each row.
        /// </summary>
        public static int CheckRowsTwoToFourAlternate(int questionId)
        {
            int score = 0;
            bool allRowsMatch = true;
            for (int k = 2; k <= 4; k++)
            {
                // The cell is kept in a local so both accepted forms can be tested against the
                // same Range.
                Microsoft.Office.Interop.Excel.Range cell = (Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[k, 2];
                if (cell.Formula.ToString().ToUpper().Replace("\"", "").Replace("'", "").Trim() != @"=HYPERLINK(""#SHEET1!I" + k.ToString() + @""")")
                {
                    // A row fails only when it matches neither form. For k = 4, the second form is
                    // =HYPERLINK("#SHEET1!I4",TRUE).
                    if (cell.Formula.ToString().ToUpper().Replace("\"", "").Replace("'", "").Trim() != @"=HYPERLINK(""#SHEET1!I" + k.ToString() + @""",TRUE)")
                    {
                        allRowsMatch = false;
                        break;
                    }
                }
            }
            if (allRowsMatch)
            {
                score++;
            }

            if (ResultReporter.Report(questionId, score, score.ToString().Trim()))
            {
                return 1;
            }
            else
            {
                return 0;
            }
        }
        /// <summary>
        /// Same B2:B4 check as the lettered variants, with link targets in column J.
        /// </summary>
        public static int CheckRowsTwoToFourF(int questionId)
        {
            int score = 0;
            bool allRowsMatch = true;
            for (int k = 2; k <= 4; k++)
            {
                // For k = 4, the expected string is =HYPERLINK("#SHEET1!J4"). A mismatch in row 2
                // stops the loop before rows 3 and 4 are read.
                if (((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[k, 2]).Formula.ToString().ToUpper().Replace("\"", "").Replace("'", "").Trim() != @"=HYPERLINK(""#SHEET1!J" + k.ToString() + @""")")
                {
                    allRowsMatch = false;
                    break;
                }
            }
            if (allRowsMatch)
            {
                score++;
            }

            if (ResultReporter.Report(questionId, score, score.ToString().Trim()))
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
