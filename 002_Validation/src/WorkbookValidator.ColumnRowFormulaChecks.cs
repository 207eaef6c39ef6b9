/*
 * Grades formulas in the first worksheet of the active Excel workbook, with one check per method
 * keyed by a question number. Each method reads one cell, or a short run of rows in one column,
 * and takes the cell's Formula text. It removes one or two decoded substrings and compares the
 * rest with decoded expected text by equality, Contains or StartsWith. Multi-row checks count the
 * rows that match and turn the count into 1 only when every row matched, so the score is all or
 * nothing. Every method passes its 0 or 1 score, and that score as text, to ResultReporter.Report,
 * then returns 1 when Report returns true and 0 otherwise.
 */
using System;
using System.Linq;
using Microsoft.Office.Interop.Excel;
using System.Windows.Forms;
using System.Runtime.CompilerServices;

namespace Validation
{
    partial class WorkbookValidator
    {

        /// <summary>
        /// Checks the formula in row 2, column 9 (I2) against four accepted texts.
        /// StateHolder.AccessVersion picks which set of four is used.
        /// </summary>
        public static int CheckRowTwoColumnNine(int questionNumber)
        {
            int value = 0;
            // Excel interop indexes from 1, so Sheets[1] is the first sheet and Cells[2, 9] is row
            // 2, column 9.
            Range cell = (Range)((Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[2, 9];
            // Two decoded version values each select their own accepted set. Any other
            // AccessVersion, including null, falls through to the final else-if set.
            if (StateHolder.AccessVersion == StringTable.Decode(1986))
            {
                // Every occurrence of two decoded substrings is removed before comparing, so those
                // characters can appear anywhere in the formula without changing the result.
                // String equality here is ordinal and case-sensitive.
                if ((cell.Formula.ToString().Replace(StringTable.Decode(92920), "").Replace(StringTable.Decode(20656), "") == StringTable.Decode(391798) || cell.Formula.ToString().Replace(StringTable.Decode(92920), "").Replace(StringTable.Decode(20656), "") == StringTable.Decode(391885)) || (cell.Formula.ToString().Replace(StringTable.Decode(92920), "").Replace(StringTable.Decode(20656), "") == StringTable.Decode(391970) || cell.Formula.ToString().Replace(StringTable.Decode(92920), "").Replace(StringTable.Decode(20656), "") == StringTable.Decode(392057)))
                    value++;
            }
            else if (StateHolder.AccessVersion == StringTable.Decode(17179))
            {
                // The cleaning is the same as in the branch above. At most one increment can
                // happen in this method, so value ends as 0 or 1.
                if (cell.Formula.ToString().Replace(StringTable.Decode(92920), "").Replace(StringTable.Decode(20656), "") == StringTable.Decode(392142) || (cell.Formula.ToString().Replace(StringTable.Decode(92920), "").Replace(StringTable.Decode(20656), "") == StringTable.Decode(392221) || cell.Formula.ToString().Replace(StringTable.Decode(92920), "").Replace(StringTable.Decode(20656), "") == StringTable.Decode(392298) || cell.Formula.ToString().Replace(StringTable.Decode(92920), "").Replace(StringTable.Decode(20656), "") == StringTable.Decode(392377)))
                    value++;
            }
            else if (cell.Formula.ToString().Replace(StringTable.Decode(92920), "").Replace(StringTable.Decode(20656), "") == StringTable.Decode(392454) || (cell.Formula.ToString().Replace(StringTable.Decode(92920), "").Replace(StringTable.Decode(20656), "") == StringTable.Decode(392531) || (cell.Formula.ToString().Replace(StringTable.Decode(92920), "").Replace(StringTable.Decode(20656), "") == StringTable.Decode(392606) || cell.Formula.ToString().Replace(StringTable.Decode(92920), "").Replace(StringTable.Decode(20656), "") == StringTable.Decode(392683))))
                value++;
            // value serves as both the score and, as text, the detail passed to Report.
            if (ResultReporter.Report(questionNumber, value, value.ToString().Trim()))
                return 1;
            return 0;
        }

        /// <summary>
        /// Rows 5–7 and rows 8–10 share one formula pattern with the row number spliced in four
        /// times. The two groups differ only in their decoded ending.
        /// </summary>
        public static int CheckColumnSevenRows5To10(int questionNumber)
        {
            int value = 0;
            Worksheet worksheet = (Worksheet)ExcelHost.ActiveWorkbook.Sheets[1];
            // For row 5 the expected text is prefix + "5" + piece + "5" + piece + "5" + piece +
            // "5" + first ending, so each row must refer to its own row number.
            for (int i = 5; i <= 7; i++)
            {
                Range cell = (Range)((Worksheet)worksheet).Cells[i, 7];
                // Removes the same first substring as the other checks but a different second one
                // before the exact comparison.
                if (cell.Formula.ToString().Replace(StringTable.Decode(92920), "").Replace(StringTable.Decode(16484), "") == StringTable.Decode(392758) + i.ToString() + StringTable.Decode(392773) + i.ToString() + StringTable.Decode(378490) + i.ToString() + StringTable.Decode(392788) + i.ToString() + StringTable.Decode(378517))
                    value++;
            }
            for (int i = 8; i <= 10; i++)
            {
                Range cell = (Range)((Worksheet)worksheet).Cells[i, 7];
                if (cell.Formula.ToString().Replace(StringTable.Decode(92920), "").Replace(StringTable.Decode(16484), "") == StringTable.Decode(392758) + i.ToString() + StringTable.Decode(392773) + i.ToString() + StringTable.Decode(378490) + i.ToString() + StringTable.Decode(392788) + i.ToString() + StringTable.Decode(378524))
                    value++;
            }
            // All six rows must match. Five correct rows give value 5, which is reported as 0.
            if (value == 6)
                value = 1;
            else
                value = 0;
            if (ResultReporter.Report(questionNumber, value, value.ToString().Trim()))
                return 1;
            return 0;
        }

        /// <summary>
        /// Exact match of C15 (row 15, column 3) after only one decoded substring is stripped.
        /// </summary>
        public static int CheckCellFifteenThree(int questionNumber)
        {
            int value = 0;
            if (((Range)((Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[15, 3]).Formula.ToString().Replace(StringTable.Decode(92920), "") == StringTable.Decode(392793))
                value++;
            if (ResultReporter.Report(questionNumber, value, value.ToString().Trim()))
                return 1;
            return 0;
        }

        /// <summary>
        /// This is a looser form of the column 7 check: each cleaned formula only has to contain
        /// the expected pattern, so any text before or after it still passes. Its leading pieces
        /// differ from the exact-match version.
        /// </summary>
        public static int CheckColumnSevenContains(int questionNumber)
        {
            int value = 0;
            Worksheet worksheet = (Worksheet)ExcelHost.ActiveWorkbook.Sheets[1];
            for (int i = 5; i <= 7; i++)
            {
                Range cell = (Range)((Worksheet)worksheet).Cells[i, 7];
                // Rows 5–7 accept any of three endings. A row adds 1 even if more than one ending
                // is found.
                if (cell.Formula.ToString().Replace(StringTable.Decode(92920), "").Contains(StringTable.Decode(392832) + i.ToString() + StringTable.Decode(392845) + i.ToString() + StringTable.Decode(378490) + i.ToString() + StringTable.Decode(392788) + i.ToString() + StringTable.Decode(378517))
                    || cell.Formula.ToString().Replace(StringTable.Decode(92920), "").Contains(StringTable.Decode(392832) + i.ToString() + StringTable.Decode(392845) + i.ToString() + StringTable.Decode(378490) + i.ToString() + StringTable.Decode(392788) + i.ToString() + StringTable.Decode(16030))
                    || cell.Formula.ToString().Replace(StringTable.Decode(92920), "").Contains(StringTable.Decode(392832) + i.ToString() + StringTable.Decode(392845) + i.ToString() + StringTable.Decode(378490) + i.ToString() + StringTable.Decode(392788) + i.ToString() + StringTable.Decode(392856)))
                    value++;
            }
            for (int i = 8; i <= 10; i++)
            {
                Range cell = (Range)((Worksheet)worksheet).Cells[i, 7];
                // Rows 8–10 accept two endings, and one of them is shared with rows 5–7.
                if (cell.Formula.ToString().Replace(StringTable.Decode(92920), "").Contains(StringTable.Decode(392832) + i.ToString() + StringTable.Decode(392845) + i.ToString() + StringTable.Decode(378490) + i.ToString() + StringTable.Decode(392788) + i.ToString() + StringTable.Decode(378524))
                    || cell.Formula.ToString().Replace(StringTable.Decode(92920), "").Contains(StringTable.Decode(392832) + i.ToString() + StringTable.Decode(392845) + i.ToString() + StringTable.Decode(378490) + i.ToString() + StringTable.Decode(392788) + i.ToString() + StringTable.Decode(392856)))
                    value++;
            }
            // There are six rows in total, so 6 means every row contained an accepted pattern.
            if (value == 6)
                value = 1;
            else
                value = 0;
            if (ResultReporter.Report(questionNumber, value, value.ToString().Trim()))
                return 1;
            return 0;
        }

        /// <summary>
        /// E4:E6 must each equal the pattern with their own row number. For row 4 that is prefix +
        /// "4" + piece + "4" + piece + "4" + ending.
        /// </summary>
        public static int CheckColumnFiveRows4To6(int questionNumber)
        {
            int value = 0;
            Worksheet worksheet = (Worksheet)ExcelHost.ActiveWorkbook.Sheets[1];
            for (int i = 4; i <= 6; i++)
            {
                Range cell = (Range)((Worksheet)worksheet).Cells[i, 5];
                if (cell.Formula.ToString().Replace(StringTable.Decode(92920), "") == StringTable.Decode(378472) + i.ToString() + StringTable.Decode(378485) + i.ToString() + StringTable.Decode(378490) + i.ToString() + StringTable.Decode(16030))
                    value++;
            }
            // Only three matches out of three score 1. Two matches score 0.
            if (value == 3)
                value = 1;
            else
                value = 0;
            if (ResultReporter.Report(questionNumber, value, value.ToString().Trim()))
                return 1;
            return 0;
        }

        /// <summary>
        /// Same shape as the column 5 check, but on F4:F6 with a different leading piece and
        /// ending.
        /// </summary>
        public static int CheckColumnSixRows4To6(int questionNumber)
        {
            int value = 0;
            Worksheet worksheet = (Worksheet)ExcelHost.ActiveWorkbook.Sheets[1];
            for (int i = 4; i <= 6; i++)
            {
                Range cell = (Range)((Worksheet)worksheet).Cells[i, 6];
                if (cell.Formula.ToString().Replace(StringTable.Decode(92920), "") == StringTable.Decode(392863) + i.ToString() + StringTable.Decode(378485) + i.ToString() + StringTable.Decode(378490) + i.ToString() + StringTable.Decode(378524))
                    value++;
            }
            if (value == 3)
                value = 1;
            else
                value = 0;
            if (ResultReporter.Report(questionNumber, value, value.ToString().Trim()))
                return 1;
            return 0;
        }

        /// <summary>
        /// Covers G4:G6 with its own leading piece. Its ending is the same as in the column 6
        /// check.
        /// </summary>
        public static int CheckColumnSevenRows4To6(int questionNumber)
        {
            int value = 0;
            Worksheet worksheet = (Worksheet)ExcelHost.ActiveWorkbook.Sheets[1];
            for (int i = 4; i <= 6; i++)
            {
                Range cell = (Range)((Worksheet)worksheet).Cells[i, 7];
                if (cell.Formula.ToString().Replace(StringTable.Decode(92920), "") == StringTable.Decode(392876) + i.ToString() + StringTable.Decode(378485) + i.ToString() + StringTable.Decode(378490) + i.ToString() + StringTable.Decode(378524))
                    value++;
            }
            if (value == 3)
                value = 1;
            else
                value = 0;
            if (ResultReporter.Report(questionNumber, value, value.ToString().Trim()))
                return 1;
            return 0;
        }

        /// <summary>
        /// Covers H4:H6, with a leading piece and an ending of its own.
        /// </summary>
        public static int CheckColumnEightRows4To6(int questionNumber)
        {
            int value = 0;
            Worksheet worksheet = (Worksheet)ExcelHost.ActiveWorkbook.Sheets[1];
            for (int i = 4; i <= 6; i++)
            {
                Range cell = (Range)((Worksheet)worksheet).Cells[i, 8];
                if (cell.Formula.ToString().Replace(StringTable.Decode(92920), "") == StringTable.Decode(380448) + i.ToString() + StringTable.Decode(378485) + i.ToString() + StringTable.Decode(378490) + i.ToString() + StringTable.Decode(392887))
                    value++;
            }
            if (value == 3)
                value = 1;
            else
                value = 0;
            if (ResultReporter.Report(questionNumber, value, value.ToString().Trim()))
                return 1;
            return 0;
        }

        /// <summary>
        /// Covers I4:I6, and each row may end in either of two decoded endings.
        /// </summary>
        public static int CheckColumnNineRows4To6(int questionNumber)
        {
            int value = 0;
            Worksheet worksheet = (Worksheet)ExcelHost.ActiveWorkbook.Sheets[1];
            for (int i = 4; i <= 6; i++)
            {
                Range cell = (Range)((Worksheet)worksheet).Cells[i, 9];
                // Either ending counts, and the row still adds only 1.
                if (cell.Formula.ToString().Replace(StringTable.Decode(92920), "") == StringTable.Decode(392902) + i.ToString() + StringTable.Decode(378485) + i.ToString() + StringTable.Decode(378490) + i.ToString() + StringTable.Decode(392915)
                    || cell.Formula.ToString().Replace(StringTable.Decode(92920), "") == StringTable.Decode(392902) + i.ToString() + StringTable.Decode(378485) + i.ToString() + StringTable.Decode(378490) + i.ToString() + StringTable.Decode(392938))
                    value++;
            }
            // As in the other three-row checks, anything short of all three rows scores 0.
            if (value == 3)
                value = 1;
            else
                value = 0;
            if (ResultReporter.Report(questionNumber, value, value.ToString().Trim()))
                return 1;
            return 0;
        }

        /// <summary>
        /// Exact match of B5 (row 5, column 2) after one decoded substring is stripped.
        /// </summary>
        public static int CheckCellFiveTwo(int questionNumber)
        {
            int value = 0;
            if (((Range)((Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[5, 2]).Formula.ToString().Replace(StringTable.Decode(92920), "") == StringTable.Decode(392965))
                value++;
            if (ResultReporter.Report(questionNumber, value, value.ToString().Trim()))
                return 1;
            return 0;
        }

        /// <summary>
        /// Exact match of B4 (row 4, column 2), stripped the same way as B5.
        /// </summary>
        public static int CheckCellFourTwo(int questionNumber)
        {
            int value = 0;
            if (((Range)((Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[4, 2]).Formula.ToString().Replace(StringTable.Decode(92920), "") == StringTable.Decode(392998))
                value++;
            if (ResultReporter.Report(questionNumber, value, value.ToString().Trim()))
                return 1;
            return 0;
        }

        /// <summary>
        /// Only the start of C2's cleaned formula is checked, so anything after the decoded prefix
        /// is accepted.
        /// </summary>
        public static int CheckCellTwoThreeStartsWith(int questionNumber)
        {
            int value = 0;
            if (((Range)((Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[2, 3]).Formula.ToString().Replace(StringTable.Decode(92920), "").StartsWith(StringTable.Decode(373182)))
                value++;
            if (ResultReporter.Report(questionNumber, value, value.ToString().Trim()))
                return 1;
            return 0;
        }


        /// <summary>
        /// Checks the same cell, C2, against a different decoded prefix. The two scores are
        /// independent, and both can be 1 only if one prefix begins with the other.
        /// </summary>
        public static int CheckCellTwoThreePrefix(int questionNumber)
        {
            int value = 0;
            if (((Range)((Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[2, 3]).Formula.ToString().Replace(StringTable.Decode(92920), "").StartsWith(StringTable.Decode(393031)))
                value++;
            // The report and the return value follow the same 0-or-1 pattern as every other check
            // here.
            if (ResultReporter.Report(questionNumber, value, value.ToString().Trim()))
                return 1;
            return 0;
        }
    }
}
