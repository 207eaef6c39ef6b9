/*
 * Scores an exercise against the open Excel workbook through ExcelHost. Each method reads cell
 * values, formulas, number formats or fill colours and counts the cells that meet its check. It
 * then passes the question id, the score and the score times a method-specific factor (as text) to
 * ResultReporter.Report. The method returns 1 when Report returns true and 0 otherwise, including
 * when no workbook is open. Expected texts come from StringTable.Decode, and some checks also
 * depend on StateHolder.AccessVersion. The methods share no state and can be called in any order.
 */
using System;

namespace Validation {
    internal partial class WorkbookValidator {
        /// <summary>
        /// Scores column A of the first sheet: one point per row 1–184 that holds the expected date
        /// and one per row 185–200 that is empty, so the full mark is 200.
        /// </summary>
        public static int ValidateDateColumn(int questionId) {
            int score = 0;
            int row = 0;
            // Both guards run before any Sheets or Cells access, so with no workbook open nothing
            // is read or reported and 0 is returned.
            if (ExcelHost.Application2.Workbooks.Count > 0) {
                if (ExcelHost.ActiveWorkbook != null) {
                    // Only the whole-day difference from this date is compared, so a time of day
                    // inside a cell does not change its point.
                    System.DateTime baseDate = new System.DateTime(2004, 1, 1);
                    for (row = 1;
                    (row <= 184); row = (row + 1)) {
                        // The cell's date minus 1 January 2004 gives a day count that must equal
                        // row * 2 - 2 (read back from its text), so row 1 must hold 1 January 2004
                        // and row 3 5 January 2004; a cell that is empty or holds no date is a
                        // miss.
                        if (((((ExcelHost.ActiveWorkbook.Sheets[1] as Microsoft.Office.Interop.Excel.Worksheet).Cells[row, 1] as Microsoft.Office.Interop.Excel.Range).get_Value(System.Type.Missing) as System.DateTime?) - baseDate)?.Days == MaintenanceRunner.ToInt((row * 2 - 2).ToString())) {
                            score = (score + 1);
                        }
                    }
                    // These 16 rows must be empty; a leftover date below row 184 loses the point
                    // for that row.
                    for (row = 185;
                    (row <= 200); row = (row + 1)) {
                        if (((ExcelHost.ActiveWorkbook.Sheets[1] as Microsoft.Office.Interop.Excel.Worksheet).Cells[row, 1] as Microsoft.Office.Interop.Excel.Range).get_Value(System.Type.Missing) == null) {
                            score = (score + 1);
                        }
                    }
                    // The factor here is 2, so a full score of 200 is reported with the text
                    // "400".
                    if (ResultReporter.Report(questionId, score, (score + score).ToString().Trim())) {
                        return 1;
                    }
                }
            }
            return 0;
        }
        
        /// <summary>
        /// Gives at most one point: the window's selection must match a decoded address, and B52 of
        /// the active sheet must hold one of several decoded texts, most of them tied to a
        /// particular AccessVersion.
        /// </summary>
        public static int ValidateSelectionTotals(int questionId) {
            int score = 0;
            if (ExcelHost.Application2.Workbooks.Count > 0) {
                if (ExcelHost.ActiveWorkbook != null) {
                    // With RowAbsolute and ColumnAbsolute omitted, Excel returns the absolute
                    // form, so the decoded address is matched in that form. If the selection
                    // differs, the cell test is skipped, but a score of 0 is still reported below.
                    if ((ExcelHost.ActiveWorkbook.Windows[1].RangeSelection.get_Address(System.Type.Missing, System.Type.Missing, Microsoft.Office.Interop.Excel.XlReferenceStyle.xlA1, 
                                System.Type.Missing, System.Type.Missing) == StringTable.Decode(354813))) {
                        // Because && binds tighter than ||, this reads as four alternatives. The
                        // first, third and fourth texts each count only with their own
                        // AccessVersion. The second text (354839) counts whatever the version is.
                        // Each alternative repeats the null test, so an empty B52 never reaches
                        // ToString.
                        if (((((ExcelHost.ActiveWorkbook.ActiveSheet as Microsoft.Office.Interop.Excel.Worksheet).Cells[52, 2] as Microsoft.Office.Interop.Excel.Range).get_Value(System.Type.Missing) != null) 
                                    && (((ExcelHost.ActiveWorkbook.ActiveSheet as Microsoft.Office.Interop.Excel.Worksheet).Cells[52, 2] as Microsoft.Office.Interop.Excel.Range).get_Value(
                                        System.Type.Missing).ToString() == StringTable.Decode(354824)) 
                                    && (StateHolder.AccessVersion == StringTable.Decode(1986)) 
                                    || ((((ExcelHost.ActiveWorkbook.ActiveSheet as Microsoft.Office.Interop.Excel.Worksheet).Cells[52, 2] as Microsoft.Office.Interop.Excel.Range).get_Value(
                                        System.Type.Missing) != null) 
                                    && (((ExcelHost.ActiveWorkbook.ActiveSheet as Microsoft.Office.Interop.Excel.Worksheet).Cells[52, 2] as Microsoft.Office.Interop.Excel.Range).get_Value(
                                        System.Type.Missing).ToString() == StringTable.Decode(354839)) 
                                    || ((((ExcelHost.ActiveWorkbook.ActiveSheet as Microsoft.Office.Interop.Excel.Worksheet).Cells[52, 2] as Microsoft.Office.Interop.Excel.Range).get_Value(
                                        System.Type.Missing) != null) 
                                    && (((ExcelHost.ActiveWorkbook.ActiveSheet as Microsoft.Office.Interop.Excel.Worksheet).Cells[52, 2] as Microsoft.Office.Interop.Excel.Range).get_Value(
                                        System.Type.Missing).ToString() == StringTable.Decode(354850)) 
                                    && (StateHolder.AccessVersion == StringTable.Decode(17179))) 
                                || ((((ExcelHost.ActiveWorkbook.ActiveSheet as Microsoft.Office.Interop.Excel.Worksheet).Cells[52, 2] as Microsoft.Office.Interop.Excel.Range).get_Value(
                                        System.Type.Missing) != null) 
                                    && (((ExcelHost.ActiveWorkbook.ActiveSheet as Microsoft.Office.Interop.Excel.Worksheet).Cells[52, 2] as Microsoft.Office.Interop.Excel.Range).get_Value(
                                        System.Type.Missing).ToString() == StringTable.Decode(354859)) 
                                    && (StateHolder.AccessVersion == StringTable.Decode(2012)))))) {
                            score = (score + 1);
                        }
                    }
                    // A score of 0 or 1 goes out as "0" or "3".
                    if (ResultReporter.Report(questionId, score, (score + score + score).ToString().Trim())) {
                        return 1;
                    }
                }
            }
            return 0;
        }
        
        /// <summary>
        /// Checks that column A of the active sheet is filled from row 1 through 100 and never
        /// decreases. It gives 2 points if so, and 1 point at the first gap or drop.
        /// </summary>
        public static int ValidateAscendingColumn(int questionId) {
            int score = 0;
            int row = 0;
            if ((ExcelHost.Application2.Workbooks.Count > 0) 
                        && (ExcelHost.ActiveWorkbook != null)) {
                // Score 0 here marks "no failure seen yet"; the loop switches it to 1 on failure,
                // and the check below turns a remaining 0 into the success mark.
                score = 0;
                for (row = 2;
                (row <= 100); row = (row + 1)) {
                    // Each step compares a row with the one above it, so an empty cell anywhere in
                    // rows 1–100 ends the scan with 1 point.
                    if (((((ExcelHost.ActiveWorkbook.ActiveSheet as Microsoft.Office.Interop.Excel.Worksheet).Cells[(row - 1), 1] as Microsoft.Office.Interop.Excel.Range).get_Value(
                                    System.Type.Missing) == null) || (((ExcelHost.ActiveWorkbook.ActiveSheet as Microsoft.Office.Interop.Excel.Worksheet).Cells[row, 1] as Microsoft.Office.Interop.Excel.Range).get_Value(
                                    System.Type.Missing) == null))) {
                        score = 1;
                        break;
                    }
                    // Only a strict drop fails, so equal neighbours such as 4, 4, 5 pass. The
                    // value text is parsed as an integer, so a cell such as 2.5 or a word makes
                    // int.Parse throw FormatException; nothing in this method catches it.
                    if ((int.Parse((((ExcelHost.ActiveWorkbook.ActiveSheet as Microsoft.Office.Interop.Excel.Worksheet).Cells[(row - 1), 1] as Microsoft.Office.Interop.Excel.Range).get_Value(
                                System.Type.Missing).ToString())) > int.Parse((((ExcelHost.ActiveWorkbook.ActiveSheet as Microsoft.Office.Interop.Excel.Worksheet).Cells[row, 1] as Microsoft.Office.Interop.Excel.Range).get_Value(
                                System.Type.Missing).ToString())))) {
                        score = 1;
                        break;
                    }
                }
                // These two increments are reached only when the loop ran to row 100 without a
                // break.
                if ((score == 0)) {
                    score = (score + 1);
                    score = (score + 1);
                }
                // The factor is 3, so failure reports "3" and success "6".
                if (ResultReporter.Report(questionId, score, (score + score + score).ToString().Trim())) {
                    return 1;
                }
            }
            return 0;
        }
        
        /// <summary>
        /// Scores column B of the first sheet: a point for each of rows 1–10 whose R1C1 formula
        /// matches a decoded formula, and for each of rows 11–15 that has no formula or value.
        /// </summary>
        public static int CountColumnTwoMarkers(int questionId) {
            int score = 0;
            int row = 0;
            if ((ExcelHost.Application2.Workbooks.Count > 0) 
                        && (ExcelHost.ActiveWorkbook != null)) {
                score = 0;
                for (row = 1;
                (row <= 10); row = (row + 1)) {
                    // The decoded token is removed from both the cell's formula and the expected
                    // text before comparing, so occurrences of that token do not affect the match.
                    // Any other difference in text or case loses the point.
                    if ((((((ExcelHost.ActiveWorkbook.Sheets[1] as Microsoft.Office.Interop.Excel.Worksheet).Cells[row, 2] as Microsoft.Office.Interop.Excel.Range).FormulaR1C1).ToString().Replace(
                                    StringTable.Decode(20656), "") == StringTable.Decode(354870).Replace(
                                StringTable.Decode(20656), "")))) {
                        score = (score + 1);
                    }
                }
                for (row = 11;
                (row <= 15); row = (row + 1)) {
                    // An empty cell's FormulaR1C1 is the empty string, so this passes for blank
                    // cells and, after the token is stripped, for cells made up only of that
                    // token.
                    if ((((((ExcelHost.ActiveWorkbook.Sheets[1] as Microsoft.Office.Interop.Excel.Worksheet).Cells[row, 2] as Microsoft.Office.Interop.Excel.Range).FormulaR1C1).ToString().Replace(
                                    StringTable.Decode(20656), "") == "".Replace(StringTable.Decode(20656), "")))) {
                        score = (score + 1);
                    }
                }
                // The full score is 15, reported with the text "75" by the factor 5.
                if (ResultReporter.Report(questionId, score, (score + score + score + score + score).ToString().Trim())) {
                    return 1;
                }
            }
            return 0;
        }
        
        /// <summary>
        /// Applies the same two-part check as the column B method to column E, against decoded text
        /// 354911 and with a factor of 3. A full 15 points is therefore reported as "45".
        /// </summary>
        public static int CountColumnFiveMarkers(int questionId) {
            int score = 0;
            int row = 0;
            if (ExcelHost.Application2.Workbooks.Count > 0) {
                if (ExcelHost.ActiveWorkbook != null) {
                    score = 0;
                    for (row = 1;
                    (row <= 10); row = (row + 1)) {
                        if ((((((ExcelHost.ActiveWorkbook.Sheets[1] as Microsoft.Office.Interop.Excel.Worksheet).Cells[row, 5] as Microsoft.Office.Interop.Excel.Range).FormulaR1C1).ToString().Replace(
                                        StringTable.Decode(20656), "") == StringTable.Decode(354911).Replace(
                                    StringTable.Decode(20656), "")))) {
                            score = (score + 1);
                        }
                    }
                    for (row = 11;
                    (row <= 15); row = (row + 1)) {
                        if ((((((ExcelHost.ActiveWorkbook.Sheets[1] as Microsoft.Office.Interop.Excel.Worksheet).Cells[row, 5] as Microsoft.Office.Interop.Excel.Range).FormulaR1C1).ToString().Replace(
                                        StringTable.Decode(20656), "") == "".Replace(
                                    StringTable.Decode(20656), "")))) {
                            score = (score + 1);
                        }
                    }
                    if (ResultReporter.Report(questionId, score, (score + score + score).ToString().Trim())) {
                        return 1;
                    }
                }
            }
            return 0;
        }
        
        /// <summary>
        /// Gives a point for each cell in A1:B10 of the first sheet whose number format contains a
        /// decoded text. Column A and column B have different texts, so the full score is 20.
        /// </summary>
        public static int CountNumberFormats(int questionId) {
            int score = 0;
            int row = 0;
            if (ExcelHost.Application2.Workbooks.Count > 0) {
                if (ExcelHost.ActiveWorkbook != null) {
                    score = 0;
                    for (row = 1;
                    (row <= 10); row = (row + 1)) {
                        // Contains is a case-sensitive substring test, so a format that merely
                        // includes the text among other codes still scores.
                        if ((((((ExcelHost.ActiveWorkbook.Sheets[1] as Microsoft.Office.Interop.Excel.Worksheet).Cells[row, 1] as Microsoft.Office.Interop.Excel.Range).NumberFormat).ToString().Contains(
                                    StringTable.Decode(354976))))) {
                            score = (score + 1);
                        }
                        if ((((((ExcelHost.ActiveWorkbook.Sheets[1] as Microsoft.Office.Interop.Excel.Worksheet).Cells[row, 2] as Microsoft.Office.Interop.Excel.Range).NumberFormat).ToString().Contains(
                                    StringTable.Decode(354993))))) {
                            score = (score + 1);
                        }
                    }
                    // A full score of 20 goes out as "80".
                    if (ResultReporter.Report(questionId, score, (score + score + score + score).ToString().Trim())) {
                        return 1;
                    }
                }
            }
            return 0;
        }
        
        /// <summary>
        /// Scores A1:B10 of the first sheet on date-style number formats, one point per cell. A
        /// cell can score through a version-dependent first pass or through a second pass that
        /// needs two decoded texts together.
        /// </summary>
        public static int CountDateFormats(int questionId) {
            int score = 0;
            int row = 0;
            // The string is reused for each cell read and holds only the latest cell's format.
            string format = "";
            // The score when the row's check began, after its first cell's version check, and
            // after its second cell's.
            int rowStart = 0;
            int afterFirst = 0;
            int afterSecond = 0;
            if (ExcelHost.Application2.Workbooks.Count > 0) {
                if (ExcelHost.ActiveWorkbook != null) {
                    score = 0;
                    for (row = 1;
                    (row <= 10); row = (row + 1)) {
                        rowStart = score;
                        // The three named AccessVersion branches apply the same tests (text 354976
                        // contained, or an exact match of 355027 once token 20656 is removed).
                        // Only the final fallback branch swaps 355006 for 355052.
                        if ((StateHolder.AccessVersion == StringTable.Decode(1986))) {
                            format = (((ExcelHost.ActiveWorkbook.Sheets[1] as Microsoft.Office.Interop.Excel.Worksheet).Cells[row, 1] as Microsoft.Office.Interop.Excel.Range).NumberFormat).ToString();
                            if ((format.Contains(StringTable.Decode(355006)) 
                                        || (format.Replace(StringTable.Decode(20656), "") == StringTable.Decode(355027)))) {
                                score = (score + 1);
                            }
                            // Recording the score between the two cells lets the second pass tell
                            // whether column A scored (afterFirst > rowStart) separately from
                            // column B.
                            afterFirst = score;
                            format = (((ExcelHost.ActiveWorkbook.Sheets[1] as Microsoft.Office.Interop.Excel.Worksheet).Cells[row, 2] as Microsoft.Office.Interop.Excel.Range).NumberFormat).ToString();
                            if ((format.Contains(StringTable.Decode(355006)) 
                                        || (format.Replace(StringTable.Decode(20656), "") == StringTable.Decode(355027)))) {
                                score = (score + 1);
                            }
                        }
                        else {
                            if ((StateHolder.AccessVersion == StringTable.Decode(17179))) {
                                format = (((ExcelHost.ActiveWorkbook.Sheets[1] as Microsoft.Office.Interop.Excel.Worksheet).Cells[row, 1] as Microsoft.Office.Interop.Excel.Range).NumberFormat).ToString();
                                if ((format.ToString().Contains(StringTable.Decode(355006)) 
                                            || (format.Replace(StringTable.Decode(20656), "") == StringTable.Decode(355027)))) {
                                    score = (score + 1);
                                }
                                afterFirst = score;
                                format = (((ExcelHost.ActiveWorkbook.Sheets[1] as Microsoft.Office.Interop.Excel.Worksheet).Cells[row, 2] as Microsoft.Office.Interop.Excel.Range).NumberFormat).ToString();
                                if ((format.Contains(StringTable.Decode(355006)) 
                                            || (format.Replace(StringTable.Decode(20656), "") == StringTable.Decode(355027)))) {
                                    score = (score + 1);
                                }
                            }
                            else {
                                if ((StateHolder.AccessVersion == StringTable.Decode(2012))) {
                                    format = (((ExcelHost.ActiveWorkbook.Sheets[1] as Microsoft.Office.Interop.Excel.Worksheet).Cells[row, 1] as Microsoft.Office.Interop.Excel.Range).NumberFormat).ToString();
                                    if ((format.ToString().Contains(StringTable.Decode(355006)) 
                                                || (format.Replace(StringTable.Decode(20656), "") == StringTable.Decode(355027)))) {
                                        score = (score + 1);
                                    }
                                    afterFirst = score;
                                    format = (((ExcelHost.ActiveWorkbook.Sheets[1] as Microsoft.Office.Interop.Excel.Worksheet).Cells[row, 2] as Microsoft.Office.Interop.Excel.Range).NumberFormat).ToString();
                                    if ((format.Contains(StringTable.Decode(355006)) 
                                                || (format.Replace(StringTable.Decode(20656), "") == StringTable.Decode(355027)))) {
                                        score = (score + 1);
                                    }
                                }
                                else {
                                    // Reached when AccessVersion matches none of the three decoded
                                    // versions. The exact-match alternative stays the same as in
                                    // the other branches.
                                    format = (((ExcelHost.ActiveWorkbook.Sheets[1] as Microsoft.Office.Interop.Excel.Worksheet).Cells[row, 1] as Microsoft.Office.Interop.Excel.Range).NumberFormat).ToString();
                                    if ((format.Contains(StringTable.Decode(355052)) 
                                                || (format.Replace(StringTable.Decode(20656), "") == StringTable.Decode(355027)))) {
                                        score = (score + 1);
                                    }
                                    afterFirst = score;
                                    format = (((ExcelHost.ActiveWorkbook.Sheets[1] as Microsoft.Office.Interop.Excel.Worksheet).Cells[row, 2] as Microsoft.Office.Interop.Excel.Range).NumberFormat).ToString();
                                    if ((format.Contains(StringTable.Decode(355052)) 
                                                || (format.Replace(StringTable.Decode(20656), "") == StringTable.Decode(355027)))) {
                                        score = (score + 1);
                                    }
                                }
                            }
                        }
                        // Reached only while this row or an earlier row failed the version check,
                        // since two matches per row give exactly 2 * row; a cell of this row that
                        // failed it can then still score through the second pair of format tokens,
                        // so each cell scores once and the full mark stays 20.
                        if ((score < (2 * row))) {
                            // Example: row 1 starts at 0. A scores in the first pass and B does
                            // not, so rowStart is 0, afterFirst is 1 and score is 1. That is below
                            // 2, so this block runs with afterSecond 1. A is skipped because
                            // afterFirst differs from rowStart. B may still earn its point here,
                            // bringing row 1 to 2.
                            afterSecond = score;
                            format = (((ExcelHost.ActiveWorkbook.Sheets[1] as Microsoft.Office.Interop.Excel.Worksheet).Cells[row, 1] as Microsoft.Office.Interop.Excel.Range).NumberFormat).ToString();
                            // A can score here only if its first-pass test added nothing, so one
                            // cell never gets two points in a row.
                            if (((afterFirst == rowStart) && format.Contains(StringTable.Decode(354976)) 
                                        && format.Contains(StringTable.Decode(92920)))) {
                                score = (score + 1);
                            }
                            format = (((ExcelHost.ActiveWorkbook.Sheets[1] as Microsoft.Office.Interop.Excel.Worksheet).Cells[row, 2] as Microsoft.Office.Interop.Excel.Range).NumberFormat).ToString();
                            // Comparing with the score from before this pass, not the current one,
                            // means a point just given to A does not block B.
                            if (((afterSecond == afterFirst) && format.Contains(StringTable.Decode(354976)) 
                                        && format.Contains(StringTable.Decode(92920)))) {
                                score = (score + 1);
                            }
                        }
                    }
                    // A full score of 20 is reported as "40".
                    if (ResultReporter.Report(questionId, score, (score + score).ToString().Trim())) {
                        return 1;
                    }
                }
            }
            return 0;
        }
        
        /// <summary>
        /// Compares the block A1:E5 with G1:K5 on the first sheet cell by cell. Each of the 25
        /// pairs can earn three points, for a full score of 75.
        /// </summary>
        public static int CompareInteriorColors(int questionId) {
            int score = 0;
            int column = 0;
            int row = 0;
            if (ExcelHost.Application2.Workbooks.Count > 0) {
                if (ExcelHost.ActiveWorkbook != null) {
                    score = 0;
                    for (row = 1;
                    (row <= 5); row = (row + 1)) {
                        for (column = 1;
                        (column <= 5); column = (column + 1)) {
                            // column + 6 maps columns 1–5 (A–E) to 7–11 (G–K). The ColorIndex
                            // values are compared as text, so two cells with no fill match each
                            // other just as two cells with the same colour do.
                            if ((((((ExcelHost.ActiveWorkbook.Sheets[1] as Microsoft.Office.Interop.Excel.Worksheet).Cells[row, column] as Microsoft.Office.Interop.Excel.Range).Interior.ColorIndex).ToString() == ((((ExcelHost.ActiveWorkbook.Sheets[1] as Microsoft.Office.Interop.Excel.Worksheet).Cells[row, (column + 6)] as Microsoft.Office.Interop.Excel.Range).Interior.ColorIndex).ToString())))) {
                                score = (score + 1);
                            }
                            // The left cell must hold a value. The right cell below must be empty,
                            // so a pair with matching colours but values copied across scores 2,
                            // not 3.
                            if ((((ExcelHost.ActiveWorkbook.Sheets[1] as Microsoft.Office.Interop.Excel.Worksheet).Cells[row, column] as Microsoft.Office.Interop.Excel.Range).get_Value(System.Type.Missing) != null)) {
                                score = (score + 1);
                            }
                            if ((((ExcelHost.ActiveWorkbook.Sheets[1] as Microsoft.Office.Interop.Excel.Worksheet).Cells[row, (column + 6)] as Microsoft.Office.Interop.Excel.Range).get_Value(
                                        System.Type.Missing) == null)) {
                                score = (score + 1);
                            }
                        }
                    }
                    // The factor is 7, so a full 75 points is reported as "525".
                    if (ResultReporter.Report(questionId, score, (score + score + score + score + score + score + score).ToString().Trim())) {
                        return 1;
                    }
                }
            }
            return 0;
        }
    }
}
