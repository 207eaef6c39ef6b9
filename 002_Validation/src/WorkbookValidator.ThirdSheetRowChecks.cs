/*
 * Grades the third worksheet of the active Excel workbook by reading five cells (C5, C15, I5, F25,
 * L31) through ExcelHost.ActiveWorkbook each time they are needed. CheckPrimaryRows compares each
 * cell's R1C1 formula text with one shared list of eight accepted strings. CheckSecondaryRows
 * compares each cell's computed value with its formula text. Each method collapses its count to a
 * score of 1 only when all five cells pass, then passes that score and a code string to
 * ResultReporter.Report. It returns 1 or 0 according to the Report result. Neither method writes
 * any field declared here.
 */
namespace Validation {
    using System.Reflection;
    using Microsoft.Office.Interop.Excel;
    
    
    internal partial class WorkbookValidator {
        
        /// <summary>
        /// Counts how many of the five cells carry one of the accepted formulas. The cells are read
        /// in R1C1 notation, so a relative formula's text does not depend on which row or column
        /// holds it.
        /// </summary>
        public static int CheckPrimaryRows(int taskIndex) {
            // Counter of passing cells, ranging from 0 to 5 before it is collapsed to a 0 or 1
            // score.
            int matches = 0;
            // C5 (row 5, column 3 of Sheets[3]; sheet indexes are one-based) passes if its formula
            // equals any of the eight decoded strings. The || chain stops at the first match, but
            // every comparison re-reads the cell.
            if ((((Range)(((_Worksheet)(ExcelHost.ActiveWorkbook.Sheets[3])).Cells[5, 3])).FormulaR1C1.ToString() == StringTable.Decode(428234) || (((Range)(((_Worksheet)(ExcelHost.ActiveWorkbook.Sheets[3])).Cells[5, 3])).FormulaR1C1.ToString() == StringTable.Decode(428394) || (((Range)(((_Worksheet)(ExcelHost.ActiveWorkbook.Sheets[3])).Cells[5, 3])).FormulaR1C1.ToString() == StringTable.Decode(428552) || (((Range)(((_Worksheet)(ExcelHost.ActiveWorkbook.Sheets[3])).Cells[5, 3])).FormulaR1C1.ToString() == StringTable.Decode(428730) || (((Range)(((_Worksheet)(ExcelHost.ActiveWorkbook.Sheets[3])).Cells[5, 3])).FormulaR1C1.ToString() == StringTable.Decode(428906) || (((Range)(((_Worksheet)(ExcelHost.ActiveWorkbook.Sheets[3])).Cells[5, 3])).FormulaR1C1.ToString() == StringTable.Decode(429066) || ((((Range)(((_Worksheet)(ExcelHost.ActiveWorkbook.Sheets[3])).Cells[5, 3])).FormulaR1C1.ToString() == StringTable.Decode(429224) || (((Range)(((_Worksheet)(ExcelHost.ActiveWorkbook.Sheets[3])).Cells[5, 3])).FormulaR1C1.ToString() == StringTable.Decode(429402))))))))))) {
                matches = (matches + 1);
            }
            // C15 is tested against the same eight strings as C5.
            if ((((Range)(((_Worksheet)(ExcelHost.ActiveWorkbook.Sheets[3])).Cells[15, 3])).FormulaR1C1.ToString() == StringTable.Decode(428234) || (((Range)(((_Worksheet)(ExcelHost.ActiveWorkbook.Sheets[3])).Cells[15, 3])).FormulaR1C1.ToString() == StringTable.Decode(428394) || (((Range)(((_Worksheet)(ExcelHost.ActiveWorkbook.Sheets[3])).Cells[15, 3])).FormulaR1C1.ToString() == StringTable.Decode(428552) || (((Range)(((_Worksheet)(ExcelHost.ActiveWorkbook.Sheets[3])).Cells[15, 3])).FormulaR1C1.ToString() == StringTable.Decode(428730) || (((Range)(((_Worksheet)(ExcelHost.ActiveWorkbook.Sheets[3])).Cells[15, 3])).FormulaR1C1.ToString() == StringTable.Decode(428906) || (((Range)(((_Worksheet)(ExcelHost.ActiveWorkbook.Sheets[3])).Cells[15, 3])).FormulaR1C1.ToString() == StringTable.Decode(429066) || ((((Range)(((_Worksheet)(ExcelHost.ActiveWorkbook.Sheets[3])).Cells[15, 3])).FormulaR1C1.ToString() == StringTable.Decode(429224) || (((Range)(((_Worksheet)(ExcelHost.ActiveWorkbook.Sheets[3])).Cells[15, 3])).FormulaR1C1.ToString() == StringTable.Decode(429402))))))))))) {
                matches = (matches + 1);
            }
            // I5 (row 5, column 9) is tested against the same list.
            if ((((Range)(((_Worksheet)(ExcelHost.ActiveWorkbook.Sheets[3])).Cells[5, 9])).FormulaR1C1.ToString() == StringTable.Decode(428234) || (((Range)(((_Worksheet)(ExcelHost.ActiveWorkbook.Sheets[3])).Cells[5, 9])).FormulaR1C1.ToString() == StringTable.Decode(428394) || (((Range)(((_Worksheet)(ExcelHost.ActiveWorkbook.Sheets[3])).Cells[5, 9])).FormulaR1C1.ToString() == StringTable.Decode(428552) || (((Range)(((_Worksheet)(ExcelHost.ActiveWorkbook.Sheets[3])).Cells[5, 9])).FormulaR1C1.ToString() == StringTable.Decode(428730) || (((Range)(((_Worksheet)(ExcelHost.ActiveWorkbook.Sheets[3])).Cells[5, 9])).FormulaR1C1.ToString() == StringTable.Decode(428906) || (((Range)(((_Worksheet)(ExcelHost.ActiveWorkbook.Sheets[3])).Cells[5, 9])).FormulaR1C1.ToString() == StringTable.Decode(429066) || ((((Range)(((_Worksheet)(ExcelHost.ActiveWorkbook.Sheets[3])).Cells[5, 9])).FormulaR1C1.ToString() == StringTable.Decode(429224) || (((Range)(((_Worksheet)(ExcelHost.ActiveWorkbook.Sheets[3])).Cells[5, 9])).FormulaR1C1.ToString() == StringTable.Decode(429402))))))))))) {
                matches = (matches + 1);
            }
            // F25 (row 25, column 6) is tested against the same list.
            if ((((Range)(((_Worksheet)(ExcelHost.ActiveWorkbook.Sheets[3])).Cells[25, 6])).FormulaR1C1.ToString() == StringTable.Decode(428234) || (((Range)(((_Worksheet)(ExcelHost.ActiveWorkbook.Sheets[3])).Cells[25, 6])).FormulaR1C1.ToString() == StringTable.Decode(428394) || (((Range)(((_Worksheet)(ExcelHost.ActiveWorkbook.Sheets[3])).Cells[25, 6])).FormulaR1C1.ToString() == StringTable.Decode(428552) || (((Range)(((_Worksheet)(ExcelHost.ActiveWorkbook.Sheets[3])).Cells[25, 6])).FormulaR1C1.ToString() == StringTable.Decode(428730) || (((Range)(((_Worksheet)(ExcelHost.ActiveWorkbook.Sheets[3])).Cells[25, 6])).FormulaR1C1.ToString() == StringTable.Decode(428906) || (((Range)(((_Worksheet)(ExcelHost.ActiveWorkbook.Sheets[3])).Cells[25, 6])).FormulaR1C1.ToString() == StringTable.Decode(429066) || ((((Range)(((_Worksheet)(ExcelHost.ActiveWorkbook.Sheets[3])).Cells[25, 6])).FormulaR1C1.ToString() == StringTable.Decode(429224) || (((Range)(((_Worksheet)(ExcelHost.ActiveWorkbook.Sheets[3])).Cells[25, 6])).FormulaR1C1.ToString() == StringTable.Decode(429402))))))))))) {
                matches = (matches + 1);
            }
            // L31 (row 31, column 12) is tested against the same list.
            if ((((Range)(((_Worksheet)(ExcelHost.ActiveWorkbook.Sheets[3])).Cells[31, 12])).FormulaR1C1.ToString() == StringTable.Decode(428234) || (((Range)(((_Worksheet)(ExcelHost.ActiveWorkbook.Sheets[3])).Cells[31, 12])).FormulaR1C1.ToString() == StringTable.Decode(428394) || (((Range)(((_Worksheet)(ExcelHost.ActiveWorkbook.Sheets[3])).Cells[31, 12])).FormulaR1C1.ToString() == StringTable.Decode(428552) || (((Range)(((_Worksheet)(ExcelHost.ActiveWorkbook.Sheets[3])).Cells[31, 12])).FormulaR1C1.ToString() == StringTable.Decode(428730) || (((Range)(((_Worksheet)(ExcelHost.ActiveWorkbook.Sheets[3])).Cells[31, 12])).FormulaR1C1.ToString() == StringTable.Decode(428906) || (((Range)(((_Worksheet)(ExcelHost.ActiveWorkbook.Sheets[3])).Cells[31, 12])).FormulaR1C1.ToString() == StringTable.Decode(429066) || ((((Range)(((_Worksheet)(ExcelHost.ActiveWorkbook.Sheets[3])).Cells[31, 12])).FormulaR1C1.ToString() == StringTable.Decode(429224) || (((Range)(((_Worksheet)(ExcelHost.ActiveWorkbook.Sheets[3])).Cells[31, 12])).FormulaR1C1.ToString() == StringTable.Decode(429402))))))))))) {
                matches = (matches + 1);
            }
            // The score is all-or-nothing. For example, four matching cells give 0, exactly as
            // zero matching cells would.
            if ((matches == 5)) {
                // With all five formulas correct, C5's number format must also equal a decoded
                // string. The bypassFirstCheck flag skips that format test. Because ||
                // short-circuits, NumberFormat is not read when the flag is true.
                if ((bypassFirstCheck || (((Range)(((_Worksheet)(ExcelHost.ActiveWorkbook.Sheets[3])).Cells[5, 3])).NumberFormat.ToString() == StringTable.Decode(350916)))) {
                    matches = 1;
                }
                else {
                    matches = 0;
                }
            }
            else {
                matches = 0;
            }
            // The code string is the score plus 21, so "22" is sent on a pass and "21" on a fail.
            // The method's return value mirrors Report's bool rather than the score itself.
            if (ResultReporter.Report(taskIndex, matches, (matches + 21).ToString())) {
                return 1;
            }
            return 0;
        }
        
        /// <summary>
        /// Checks that each of the same cells shows the expected result and that the result comes
        /// from a formula, not from typed text.
        /// </summary>
        public static int CheckSecondaryRows(int taskIndex) {
            int matches = 0;
            // C5's displayed value must contain a decoded token that its formula text lacks. For a
            // typed constant, Formula returns the constant itself, so typing the token in by hand
            // fails this test.
            if ((System.Convert.ToString((object)((Range)(((_Worksheet)(ExcelHost.ActiveWorkbook.Sheets[3])).Cells[5, 3])).get_Value(Missing.Value)).Contains(StringTable.Decode(429578)) && (((Range)(((_Worksheet)(ExcelHost.ActiveWorkbook.Sheets[3])).Cells[5, 3])).Formula.ToString().Contains(StringTable.Decode(429578)) == false))) {
                matches = (matches + 1);
            }
            // C15 gets the same value-versus-formula test with its own token.
            if ((System.Convert.ToString((object)((Range)(((_Worksheet)(ExcelHost.ActiveWorkbook.Sheets[3])).Cells[15, 3])).get_Value(Missing.Value)).Contains(StringTable.Decode(429589)) && (((Range)(((_Worksheet)(ExcelHost.ActiveWorkbook.Sheets[3])).Cells[15, 3])).Formula.ToString().Contains(StringTable.Decode(429589)) == false))) {
                matches = (matches + 1);
            }
            try {
                // I5's Value2 must parse as the integer 0. An empty cell gives a null Value2, and
                // a decimal or text value makes int.Parse throw. The empty catch turns either case
                // into no point instead of an aborted check.
                if ((int.Parse(((Range)(((_Worksheet)(ExcelHost.ActiveWorkbook.Sheets[3])).Cells[5, 9])).Value2.ToString()) == 0)) {
                    // The formula must also not contain a decoded substring, so a 0 reached that
                    // way earns nothing.
                    if ((((Range)(((_Worksheet)(ExcelHost.ActiveWorkbook.Sheets[3])).Cells[5, 9])).Formula.ToString().Contains(StringTable.Decode(16172)) == false)) {
                        matches = (matches + 1);
                    }
                }
            }
            catch {
            }
            // L31 must evaluate to an empty string while its formula text is non-empty, meaning a
            // formula that returns empty text. An empty cell gives "" for both and fails.
            // Convert.ToString turns a null value into "".
            if ((System.Convert.ToString((object)((Range)(((_Worksheet)(ExcelHost.ActiveWorkbook.Sheets[3])).Cells[31, 12])).get_Value(Missing.Value)) == "" && ((((Range)(((_Worksheet)(ExcelHost.ActiveWorkbook.Sheets[3])).Cells[31, 12])).Formula.ToString() == "") == false))) {
                matches = (matches + 1);
            }
            // F25 gets the same contains-token test as C5 and C15, with its own token. Because the
            // checks only add to a count, their order does not affect the score.
            if ((System.Convert.ToString((object)((Range)(((_Worksheet)(ExcelHost.ActiveWorkbook.Sheets[3])).Cells[25, 6])).get_Value(Missing.Value)).Contains(StringTable.Decode(429600)) && (((Range)(((_Worksheet)(ExcelHost.ActiveWorkbook.Sheets[3])).Cells[25, 6])).Formula.ToString().Contains(StringTable.Decode(429600)) == false))) {
                matches = (matches + 1);
            }
            // All five checks must pass for a score of 1. Any shortfall gives 0.
            if ((matches == 5)) {
                matches = 1;
            }
            else {
                matches = 0;
            }
            // The code string is the score plus 75, so "76" on a pass and "75" on a fail. The
            // method returns 1 only when Report returns true.
            if (ResultReporter.Report(taskIndex, matches, (matches + 75).ToString())) {
                return 1;
            }
            return 0;
        }
    }
}
