/*
 * Grades parts of the active Excel workbook. Each public method reads fixed cells on the third
 * sheet, or the first table on the first sheet. It counts how many expected conditions hold,
 * collapses that count into a 0 or 1 score and passes it to ResultReporter.Report with the task
 * id. Expected texts come from StringTable.Decode rather than literals. Apart from
 * ExcelHost.ActiveWorkbook and the bypassFirstCheck flag, the methods share no state, and each
 * returns 1 when Report returns true and 0 otherwise.
 */
using System;
namespace Validation
{
    internal partial class WorkbookValidator
    {
        /// <summary>
        /// Needs all five cell checks below to add a point (score 5) for a pass. Cells[row, col] is
        /// 1-based, so Cells[5, 3] is C5 on the third sheet.
        /// </summary>
        public static int ValidateHeaderCells2(int taskId)
        {
            int score = 0;
            // Requiring the token in the displayed value but not in the formula means the text
            // must come from computation, not be typed into the cell.
            if (Convert.ToString((object)ExcelHost.ActiveWorkbook.Sheets[3].Cells[5, 3].Value).Contains(StringTable.Decode(429578)))
            {
                if (!ExcelHost.ActiveWorkbook.Sheets[3].Cells[5, 3].Formula.ToString().Contains(StringTable.Decode(429578)))
                {
                    score++;
                }
            }
            if (Convert.ToString((object)ExcelHost.ActiveWorkbook.Sheets[3].Cells[15, 3].Value).Contains(StringTable.Decode(429589)))
            {
                if (!ExcelHost.ActiveWorkbook.Sheets[3].Cells[15, 3].Formula.ToString().Contains(StringTable.Decode(429589)))
                {
                    score++;
                }
            }
            // I5 can add a point only through the catch path. An integer value never increments; a
            // zero whose formula lacks the token subtracts one, making 5 unreachable.
            try
            {
                if (int.Parse(ExcelHost.ActiveWorkbook.Sheets[3].Cells[5, 9].Value2.ToString()) == 0)
                {
                    if (!ExcelHost.ActiveWorkbook.Sheets[3].Cells[5, 9].Formula.ToString().Contains(StringTable.Decode(16172)))
                    {
                        score--;
                    }
                }
            }
            catch
            {
                // Reached when Value2 is null (ToString throws) or its text is not an integer,
                // e.g. "3.5". A non-empty formula then counts.
                if (ExcelHost.ActiveWorkbook.Sheets[3].Cells[5, 9].Formula.ToString() != "")
                {
                    score++;
                }
            }
            // Convert.ToString turns a null value into "", so L31 passes when it shows nothing yet
            // holds a formula.
            if (Convert.ToString((object)ExcelHost.ActiveWorkbook.Sheets[3].Cells[31, 12].Value) == "")
            {
                if (ExcelHost.ActiveWorkbook.Sheets[3].Cells[31, 12].Formula
                    .ToString() != "")
                {
                    score++;
                }
            }
            if (Convert.ToString((object)ExcelHost.ActiveWorkbook.Sheets[3].Cells[25, 6].Value)
                .Contains(StringTable.Decode(429600)))
            {
                if (!ExcelHost.ActiveWorkbook.Sheets[3].Cells[25, 6].Formula
                    .ToString().Contains(StringTable.Decode(429600)))
                {
                    score++;
                }
            }
            // Collapses the count to pass/fail: 4 passing checks give 0, not a partial score.
            if (score == 5)
            {
                score = 1;
            }
            else { score = 0; }
            // The third argument is the final score shifted by a per-method constant, sent as
            // text. For example, a pass here sends "28".
            if (ResultReporter.Report(
                taskId, score, (score+27).ToString()))
                return 1;
            return 0;
        }
        /// <summary>
        /// Passes only if C31 has exactly one conditional format; a second rule fails this method
        /// and is graded by ValidateFormatConditionTwo instead.
        /// </summary>
        public static int ValidateFormatConditionOne(int taskId)
        {
            int score = 0;
            if (ExcelHost.ActiveWorkbook.Sheets[3].Cells[31, 3]
                .FormatConditions.Count == 1)
            {
                // FormatConditions is 1-based, so index 1 is the only rule present.
                Microsoft.Office.Interop.Excel.FormatCondition condition =
                    (Microsoft.Office.Interop.Excel.FormatCondition)ExcelHost.ActiveWorkbook
                    .Sheets[3].Cells[31, 3].FormatConditions[1];
                // The colour is compared as its string form, so the decoded text must match the
                // number's ToString output exactly.
                if (condition.Interior.Color.ToString() == StringTable.Decode(279416))
                {
                    // The xlA1 argument requests an A1-style address, so the decoded text must be
                    // in that style.
                    if (condition.AppliesTo.get_Address(Type.Missing, Type.Missing, Microsoft.Office.Interop.Excel.XlReferenceStyle.xlA1, Type.Missing, Type.Missing) == StringTable.Decode(429609))
                    {
                        // All four tokens must appear somewhere in Formula1, in any order; nothing
                        // else in the formula is checked.
                        if (condition.Formula1.Contains
                            (StringTable.Decode(429630)))
                        {
                            if (condition.Formula1.Contains(StringTable.Decode(429645)))
                            {
                                if (condition.Formula1.Contains(StringTable.Decode(182523)))
                                {
                                    if (condition.Formula1.Contains(StringTable.Decode(429706)))
                                    {
                                        score++;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            if (ResultReporter.Report(
                taskId, score, (score+41).ToString()))
                return 1;
            return 0;
        }
        /// <summary>
        /// Requires exactly two rules on C31 and checks only the second. It uses the same colour
        /// and range as ValidateFormatConditionOne but checks only two of its formula tokens.
        /// </summary>
        public static int ValidateFormatConditionTwo(int taskId)
        {
            int score = 0;
            if (ExcelHost.ActiveWorkbook.Sheets[3].Cells[31, 3]
                .FormatConditions.Count == 2)
            {
                Microsoft.Office.Interop.Excel.FormatCondition condition =
                    (Microsoft.Office.Interop.Excel.FormatCondition)ExcelHost.ActiveWorkbook
                    .Sheets[3].Cells[31, 3].FormatConditions[2];
                if (condition.Interior.Color.ToString() == StringTable.Decode(279416))
                {
                    if (condition.AppliesTo.get_Address(Type.Missing, Type.Missing,
                        Microsoft.Office.Interop.Excel.XlReferenceStyle.xlA1, Type.Missing, Type.Missing) ==
                        StringTable.Decode(429609))
                    {
                        if (condition.Formula1.Contains(
                            StringTable.Decode(429645)))
                        {
                            if (condition.Formula1.Contains
                            (StringTable.Decode(182523)))
                            {
                                score++;
                            }
                        }
                    }
                }
            }
            if (ResultReporter.Report(
                taskId, score, (score+32).ToString()))
                return 1;
            return 0;
        }
        /// <summary>
        /// R1C1 text stores references as offsets, so C37 and N38 matching one string means they
        /// hold the same relative formula, as a copy would.
        /// </summary>
        public static int ValidateFormulaCellPair(int taskId)
        {
            int score = 0; if (ExcelHost.ActiveWorkbook.Sheets[3].Cells[37, 3]
                .FormulaR1C1.ToString() == StringTable.Decode(429713))
            {
                if (ExcelHost.ActiveWorkbook.Sheets[3].Cells[38, 14]
                .FormulaR1C1.ToString() == StringTable.Decode(429713))
                {
                    score++;
                }
            }
            if (ResultReporter.Report(
                taskId, score, (score+86).ToString()))
                return 1;
            return 0;
        }
        /// <summary>
        /// Each month column B through M (month + 1) earns one point only when both row 34 and row
        /// 40 match. N34 adds a thirteenth point.
        /// </summary>
        public static int ValidateMonthRowFormulas(int taskId)
        {
            int score = 0;
            for (int month = 1; month <= 12; month++)
            {
                if (ExcelHost.ActiveWorkbook.Sheets[3].Cells[34, month + 1]
                    .FormulaR1C1.ToString() == StringTable.Decode(429754))
                {
                    if (ExcelHost.ActiveWorkbook.Sheets[3].Cells[40, month + 1]
                    .FormulaR1C1.ToString() == StringTable.Decode(429795))
                    {
                        score++;
                    }
                }
            }
            // N34 accepts either of two decoded forms.
            if (ExcelHost.ActiveWorkbook.Sheets[3].Cells[34, 14]
                .FormulaR1C1.ToString() == StringTable.Decode(429824) ||
                ExcelHost.ActiveWorkbook.Sheets[3].Cells[34, 14]
                .FormulaR1C1.ToString() == StringTable.Decode(429865))
            {
                score++;
            }
            // Every month plus N34 is required. For example, 11 good months plus N34 gives 12,
            // which becomes 0.
            if (score == 13)
            {
                score = 1;
            }
            else
            {
                score = 0;
            }
            if (ResultReporter.Report(taskId, score, (score+50).ToString()))
                return 1;
            return 0;
        }
        /// <summary>
        /// Scores row 35 across B to M like ValidateMonthRowFormulas, with two accepted forms per
        /// cell and four for N35.
        /// </summary>
        public static int ValidateMonthColumnMarkers(int taskId)
        {
            int score = 0;
            for (int month = 1; month <= 12; month++)
            {
                // Defaults to "" so a read that throws counts as a mismatch for that month instead
                // of stopping the loop.
                string formula = "";
                try
                {
                    formula = ExcelHost.ActiveWorkbook.Sheets[3].Cells[35, month + 1]
                    .FormulaR1C1.ToString();
                }
                catch
                {
                }
                if (formula == StringTable.Decode(429924) ||
                    formula == StringTable.Decode(429997))
                {
                    score++;
                }
            }
            // Unlike the month cells, N35 is read outside a try block, so an exception here
            // propagates to the caller.
            if (ExcelHost.ActiveWorkbook.Sheets[3].Cells[35, 14]
                .FormulaR1C1.ToString() == StringTable.Decode(430127) ||
                ExcelHost.ActiveWorkbook.Sheets[3].Cells[35, 14]
                .FormulaR1C1.ToString() == StringTable.Decode(430200) ||
                ExcelHost.ActiveWorkbook.Sheets[3].Cells[35, 14]
                .FormulaR1C1.ToString() == StringTable.Decode(430291) ||
                ExcelHost.ActiveWorkbook.Sheets[3].Cells[35, 14]
                .FormulaR1C1.ToString() == StringTable.Decode(430421))
            {
                score++;
            }
            // 13 means all twelve months and N35 passed.
            if (score == 13)
            {
                score = 1;
            }
            else
            {
                score = 0;
            }
            if (ResultReporter.Report(
                taskId, score, (score+12).ToString()))
                return 1;
            return 0;
        }
        /// <summary>
        /// Checks one named column of the first table on the first sheet. The bypassFirstCheck flag
        /// picks an exact-formula check wrapped in try/catch or a token-based check with no
        /// exception handling.
        /// </summary>
        public static int ValidateTableColumnValues(int taskId)
        {
            int score = 0;
            if (bypassFirstCheck)
            {
                // Any exception, such as no table, no column of that name or a null cell value,
                // leaves score at 0.
                try
                {
                    // A ListColumn's Range starts at the header cell, so Cells[5, 1] is the fourth
                    // data row and Cells[3005, 1] the 3004th.
                    if (ExcelHost.ActiveWorkbook.Sheets[1].ListObjects[1].ListColumns[
                    StringTable.Decode(430587)
                    ].Range.Cells[5, 1].Formula.ToString() == StringTable.Decode(430594))
                    {
                        if (ExcelHost.ActiveWorkbook.Sheets[1].ListObjects[1].ListColumns[
                                StringTable.Decode(430587)
                                ].Range.Cells[5, 1].Value.ToString().Contains(StringTable.Decode(430631)))
                        {
                            if (ExcelHost.ActiveWorkbook.Sheets[1].ListObjects[1].ListColumns[
                                StringTable.Decode(430587)
                                ].Range.Cells[3005, 1].Value.ToString().Contains(StringTable.Decode(430640)))
                            {
                                // The cell at 3005 passes with either of two number-format tokens.
                                if (ExcelHost.ActiveWorkbook.Sheets[1].ListObjects[1].ListColumns[
                                StringTable.Decode(430587)
                                ].Range.Cells[3005, 1].NumberFormat.ToString().Contains(StringTable.Decode(92920)) ||
                                ExcelHost.ActiveWorkbook.Sheets[1].ListObjects[1].ListColumns[
                                StringTable.Decode(430587)
                                ].Range.Cells[3005, 1].NumberFormat.ToString().Contains(StringTable.Decode(117660)))
                                {
                                    score++;
                                }
                            }
                        }
                    }
                }
                catch
                {
                }
            }
            else
            {
                // This branch needs two tokens in the formula rather than an exact match, then
                // applies the same value and number-format checks as the bypass branch.
                if (ExcelHost.ActiveWorkbook.Sheets[1].ListObjects[1].ListColumns[
                    StringTable.Decode(430587)
                    ].Range.Cells[5, 1].Formula.ToString().Contains(StringTable.Decode(430651)))
                {
                    if (ExcelHost.ActiveWorkbook.Sheets[1].ListObjects[1].ListColumns[
                    StringTable.Decode(430587)
                    ].Range.Cells[5, 1].Formula.ToString().Contains(StringTable.Decode(406634)))
                    {
                        if (ExcelHost.ActiveWorkbook.Sheets[1].ListObjects[1].ListColumns[
                                StringTable.Decode(430587)
                                ].Range.Cells[5, 1].Value.ToString().Contains(StringTable.Decode(430631)))
                        {
                            if (ExcelHost.ActiveWorkbook.Sheets[1].ListObjects[1].ListColumns[
                                StringTable.Decode(430587)
                                ].Range.Cells[3005, 1].Value.ToString().Contains(StringTable.Decode(430640)))
                            {
                                if (ExcelHost.ActiveWorkbook.Sheets[1].ListObjects[1].ListColumns[
                                StringTable.Decode(430587)
                                ].Range.Cells[3005, 1].NumberFormat.ToString().Contains(StringTable.Decode(92920)) ||
                                ExcelHost.ActiveWorkbook.Sheets[1].ListObjects[1].ListColumns[
                                StringTable.Decode(430587)
                                ].Range.Cells[3005, 1].NumberFormat.ToString().Contains(StringTable.Decode(117660)))
                                {
                                    score++;
                                }
                            }
                        }
                    }
                }
            }
            // A pass sends "92".
            if (ResultReporter.Report(
                taskId, score, (score+91).ToString()))
                return 1;
            return 0;
        }
    }
}
