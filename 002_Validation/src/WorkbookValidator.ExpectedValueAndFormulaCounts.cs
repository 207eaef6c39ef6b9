/*
 * Grades the first worksheet of the active Excel workbook by counting how many cells hold an
 * expected value or formula. Each method first requires at least one open workbook and a non-null
 * active workbook, and otherwise returns 0 without reading any cell. The expected texts come from
 * StringTable.Decode, and each match adds one to a running count. The count and three times the
 * count, as text, are passed with the task number to ResultReporter.Report. The method returns 1
 * only when that call returns true, and 0 otherwise.
 */
using System;
using System.Management;
using Microsoft.Office.Interop;
using Microsoft.Office.Interop.Excel;

namespace Validation
{
    internal partial class WorkbookValidator
    {
        /// <summary>
        /// Checks 36 fixed cells on the first sheet, A2:C7 and A16:C21, comparing each cell's text
        /// with one decoded string, so the count ranges from 0 to 36.
        /// </summary>
        public static int CountExpectedValues(int taskNumber) {
            // d is the match count; it stays 0 when no workbook is open, and Report is then never
            // called.
            int d = 0;
            // The short-circuit && means ActiveWorkbook is only read once at least one workbook is
            // open; every cell below is read through Sheets[1], the first sheet by index.
            if (ExcelHost.Application2.Workbooks.Count > 0 && ExcelHost.ActiveWorkbook != null) {
                d = 0;
                // Value is read from the cell and converted to text; an empty cell has a null
                // Value, which reads as "", so an empty graded cell only lowers the count.
                if (Convert.ToString((object)((Range)((Worksheet)ExcelHost.ActiveWorkbook.Sheets[(object)1]).Cells[2, 1]).Value) == StringTable.Decode(359619)) {
                    d++;
                }
                // Cells takes the row and then the column, both starting at 1, so Cells[3, 1] is
                // A3; this first block walks A2 to A7, then column B, then column C.
                if (Convert.ToString((object)((Range)((Worksheet)ExcelHost.ActiveWorkbook.Sheets[(object)1]).Cells[3, 1]).Value) == StringTable.Decode(359628)) {
                    d++;
                }
                // The match is on text: Convert.ToString formats a numeric cell with the current
                // culture, so the decimal separator in use decides whether a number can match.
                if (Convert.ToString((object)((Range)((Worksheet)ExcelHost.ActiveWorkbook.Sheets[(object)1]).Cells[4, 1]).Value) == StringTable.Decode(37275)) {
                    d++;
                }
                if (Convert.ToString((object)((Range)((Worksheet)ExcelHost.ActiveWorkbook.Sheets[(object)1]).Cells[5, 1]).Value) == StringTable.Decode(359637)) {
                    d++;
                }
                if (Convert.ToString((object)((Range)((Worksheet)ExcelHost.ActiveWorkbook.Sheets[(object)1]).Cells[6, 1]).Value) == StringTable.Decode(118619)) {
                    d++;
                }
                if (Convert.ToString((object)((Range)((Worksheet)ExcelHost.ActiveWorkbook.Sheets[(object)1]).Cells[7, 1]).Value) == StringTable.Decode(359646)) {
                    d++;
                }
                // Column B rows 2 to 5 share one expected string and rows 6 and 7 share another,
                // so these checks differ only in the row.
                if (Convert.ToString((object)((Range)((Worksheet)ExcelHost.ActiveWorkbook.Sheets[(object)1]).Cells[2, 2]).Value) == StringTable.Decode(359655)) {
                    d++;
                }
                if (Convert.ToString((object)((Range)((Worksheet)ExcelHost.ActiveWorkbook.Sheets[(object)1]).Cells[3, 2]).Value) == StringTable.Decode(359655)) {
                    d++;
                }
                if (Convert.ToString((object)((Range)((Worksheet)ExcelHost.ActiveWorkbook.Sheets[(object)1]).Cells[4, 2]).Value) == StringTable.Decode(359655)) {
                    d++;
                }
                if (Convert.ToString((object)((Range)((Worksheet)ExcelHost.ActiveWorkbook.Sheets[(object)1]).Cells[5, 2]).Value) == StringTable.Decode(359655)) {
                    d++;
                }
                if (Convert.ToString((object)((Range)((Worksheet)ExcelHost.ActiveWorkbook.Sheets[(object)1]).Cells[6, 2]).Value) == StringTable.Decode(359668)) {
                    d++;
                }
                if (Convert.ToString((object)((Range)((Worksheet)ExcelHost.ActiveWorkbook.Sheets[(object)1]).Cells[7, 2]).Value) == StringTable.Decode(359668)) {
                    d++;
                }
                if (Convert.ToString((object)((Range)((Worksheet)ExcelHost.ActiveWorkbook.Sheets[(object)1]).Cells[2, 3]).Value) == StringTable.Decode(359681)) {
                    d++;
                }
                if (Convert.ToString((object)((Range)((Worksheet)ExcelHost.ActiveWorkbook.Sheets[(object)1]).Cells[3, 3]).Value) == StringTable.Decode(359686)) {
                    d++;
                }
                if (Convert.ToString((object)((Range)((Worksheet)ExcelHost.ActiveWorkbook.Sheets[(object)1]).Cells[4, 3]).Value) == StringTable.Decode(359686)) {
                    d++;
                }
                if (Convert.ToString((object)((Range)((Worksheet)ExcelHost.ActiveWorkbook.Sheets[(object)1]).Cells[5, 3]).Value) == StringTable.Decode(102423)) {
                    d++;
                }
                if (Convert.ToString((object)((Range)((Worksheet)ExcelHost.ActiveWorkbook.Sheets[(object)1]).Cells[6, 3]).Value) == StringTable.Decode(359691)) {
                    d++;
                }
                if (Convert.ToString((object)((Range)((Worksheet)ExcelHost.ActiveWorkbook.Sheets[(object)1]).Cells[7, 3]).Value) == StringTable.Decode(274325)) {
                    d++;
                }
                // This second block reads rows 21 down to 16, bottom to top; the order does not
                // change the result, since each check only adds one.
                if (Convert.ToString((object)((Range)((Worksheet)ExcelHost.ActiveWorkbook.Sheets[(object)1]).Cells[21, 1]).Value) == StringTable.Decode(359696)) {
                    d++;
                }
                if (Convert.ToString((object)((Range)((Worksheet)ExcelHost.ActiveWorkbook.Sheets[(object)1]).Cells[20, 1]).Value) == StringTable.Decode(37586)) {
                    d++;
                }
                if (Convert.ToString((object)((Range)((Worksheet)ExcelHost.ActiveWorkbook.Sheets[(object)1]).Cells[19, 1]).Value) == StringTable.Decode(359705)) {
                    d++;
                }
                if (Convert.ToString((object)((Range)((Worksheet)ExcelHost.ActiveWorkbook.Sheets[(object)1]).Cells[18, 1]).Value) == StringTable.Decode(359714)) {
                    d++;
                }
                if (Convert.ToString((object)((Range)((Worksheet)ExcelHost.ActiveWorkbook.Sheets[(object)1]).Cells[17, 1]).Value) == StringTable.Decode(359723)) {
                    d++;
                }
                if (Convert.ToString((object)((Range)((Worksheet)ExcelHost.ActiveWorkbook.Sheets[(object)1]).Cells[16, 1]).Value) == StringTable.Decode(359732)) {
                    d++;
                }
                if (Convert.ToString((object)((Range)((Worksheet)ExcelHost.ActiveWorkbook.Sheets[(object)1]).Cells[21, 2]).Value) == StringTable.Decode(359741)) {
                    d++;
                }
                if (Convert.ToString((object)((Range)((Worksheet)ExcelHost.ActiveWorkbook.Sheets[(object)1]).Cells[20, 2]).Value) == StringTable.Decode(359741)) {
                    d++;
                }
                if (Convert.ToString((object)((Range)((Worksheet)ExcelHost.ActiveWorkbook.Sheets[(object)1]).Cells[19, 2]).Value) == StringTable.Decode(359741)) {
                    d++;
                }
                if (Convert.ToString((object)((Range)((Worksheet)ExcelHost.ActiveWorkbook.Sheets[(object)1]).Cells[18, 2]).Value) == StringTable.Decode(359741)) {
                    d++;
                }
                if (Convert.ToString((object)((Range)((Worksheet)ExcelHost.ActiveWorkbook.Sheets[(object)1]).Cells[17, 2]).Value) == StringTable.Decode(329061)) {
                    d++;
                }
                if (Convert.ToString((object)((Range)((Worksheet)ExcelHost.ActiveWorkbook.Sheets[(object)1]).Cells[16, 2]).Value) == StringTable.Decode(329061)) {
                    d++;
                }
                if (Convert.ToString((object)((Range)((Worksheet)ExcelHost.ActiveWorkbook.Sheets[(object)1]).Cells[21, 3]).Value) == StringTable.Decode(359756)) {
                    d++;
                }
                if (Convert.ToString((object)((Range)((Worksheet)ExcelHost.ActiveWorkbook.Sheets[(object)1]).Cells[20, 3]).Value) == StringTable.Decode(359686)) {
                    d++;
                }
                if (Convert.ToString((object)((Range)((Worksheet)ExcelHost.ActiveWorkbook.Sheets[(object)1]).Cells[19, 3]).Value) == StringTable.Decode(359761)) {
                    d++;
                }
                if (Convert.ToString((object)((Range)((Worksheet)ExcelHost.ActiveWorkbook.Sheets[(object)1]).Cells[18, 3]).Value) == StringTable.Decode(359766)) {
                    d++;
                }
                if (Convert.ToString((object)((Range)((Worksheet)ExcelHost.ActiveWorkbook.Sheets[(object)1]).Cells[17, 3]).Value) == StringTable.Decode(291204)) {
                    d++;
                }
                if (Convert.ToString((object)((Range)((Worksheet)ExcelHost.ActiveWorkbook.Sheets[(object)1]).Cells[16, 3]).Value) == StringTable.Decode(359761)) {
                    d++;
                }
                // The third argument is three times the count as text: with 30 matching cells,
                // Report gets 30 and "90".
                if (ResultReporter.Report(taskNumber, d, (d + d + d).ToString().Trim())) {
                    return 1;
                }
            }
            // Reached both when no workbook is open and when Report returns false, so the return
            // value alone does not tell these two cases apart.
            return 0;
        }

        /// <summary>
        /// Checks the column D formulas in rows 2 to 21, with three tests per row, so the score
        /// ranges from 0 to 60. Each expected text is built per row by placing the row number
        /// between a decoded prefix and a decoded suffix, so D7 is compared against prefix + "7" +
        /// suffix.
        /// </summary>
        public static int CountFormulaMatches2(int taskNumber) {
            int score = 0;
            // row drives the loop and also goes into every expected text; it starts at 2, so row 1
            // is never checked.
            int row = 0;
            if (ExcelHost.Application2.Workbooks.Count > 0 && ExcelHost.ActiveWorkbook != null) {
                score = 0;
                for (row = 2; row <= 21; row++) {
                    // Every occurrence of the Decode(20656) string is removed from the formula and
                    // from the expected prefix and suffix before comparing, so that text is
                    // ignored wherever it appears. StartsWith lets extra text after the expected
                    // part still count.
                    if (((Range)((Worksheet)ExcelHost.ActiveWorkbook.Sheets[(object)1]).Cells[row, 4]).Formula.ToString().Replace(StringTable.Decode(20656), "").StartsWith(StringTable.Decode(359771).Replace(StringTable.Decode(20656), "") + row.ToString() + StringTable.Decode(359792).Replace(StringTable.Decode(20656), ""))) {
                        score++;
                    }
                    // Uses the same prefix with a different suffix; the tests run independently,
                    // so a formula that satisfies both this test and the previous one adds two.
                    if (((Range)((Worksheet)ExcelHost.ActiveWorkbook.Sheets[(object)1]).Cells[row, 4]).Formula.ToString().Replace(StringTable.Decode(20656), "").StartsWith(StringTable.Decode(359771).Replace(StringTable.Decode(20656), "") + row.ToString() + StringTable.Decode(359813).Replace(StringTable.Decode(20656), ""))) {
                        score++;
                    }
                    // This third test needs the whole stripped formula to equal the prefix, row
                    // and suffix, not just to begin with them.
                    if (((Range)((Worksheet)ExcelHost.ActiveWorkbook.Sheets[(object)1]).Cells[row, 4]).Formula.ToString().Replace(StringTable.Decode(20656), "").Equals(StringTable.Decode(359838).Replace(StringTable.Decode(20656), "") + row.ToString() + StringTable.Decode(359857))) {
                        score++;
                    }
                }
                // Example: if each of the 20 rows passes one test, the score is 20, and Report
                // receives 20 and "60".
                if (ResultReporter.Report(taskNumber, score, (score + score + score).ToString().Trim())) {
                    return 1;
                }
            }
            return 0;
        }
    }
}
