/*
 * Grades checks on the workbook open in ExcelHost by reading its first three sheets through Excel
 * interop. Each check compares formulas, array formulas, table addresses, sort settings or number
 * formats against expected strings from StringTable.Decode. Each method reduces its findings to a
 * score of 0 or 1 and passes it to ResultReporter.Report with the task index and a code made of
 * the score plus a constant that differs per method. A method returns 1 when Report returns true
 * and 0 otherwise. The only shared state read here is bypassFirstCheck, which relaxes part of the
 * checks in ValidateSortOrder and ValidateFormulaReferences.
 */
using System;

namespace Validation
{
    partial class WorkbookValidator
    {
       /// <summary>
       /// Passes if column 6 of the named range holds one matching array formula, or else if every
       /// cell in that column holds the expected row-specific formula.
       /// </summary>
       public static int ValidateSheetFormulas2(int taskIndex)
        {
            int score = 0;
            string arrayFormula = "";
            // Any exception during the lookup or read is swallowed, so arrayFormula stays empty
            // and the array check fails, leading to the per-row path.
            try
            {
                // The Replace swaps one substring for another before the comparison, so both
                // spellings of that part match the expected text.
                arrayFormula = ((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel._Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).get_Range(StringTable.Decode(426058), (object)System.Type.Missing).Columns[6, (object)System.Type.Missing]).FormulaArray.ToString().Replace(StringTable.Decode(426075), StringTable.Decode(426118));
            }
            catch
            {}
            if (arrayFormula == StringTable.Decode(426123))
            {
                score++;
            }
            else
            {
                // Inside the loop, score counts mismatches and the loop stops at the first one.
                // The expected text for each row splices in row + 2. For example, row 1 expects
                // the formula built with "3" in both places, and row 4 uses "6". Rows.Count is
                // read again on each pass.
                for (int row = 1; row <= ((Microsoft.Office.Interop.Excel._Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).get_Range(StringTable.Decode(426058), (object)System.Type.Missing).Rows.Count; row++)
                {
                    if (((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel._Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).get_Range(StringTable.Decode(426058), (object)System.Type.Missing).Cells[row, 6]).Formula.ToString() != StringTable.Decode(426234) + (row + 2) + StringTable.Decode(378485) + (row + 2) + StringTable.Decode(426263))
                    {
                        score++;
                        break;
                    }
                }
                // The mismatch count is inverted here, so the check passes only if no row
                // differed. A range with no rows also passes.
                if (score != 0)
                {
                    score = 0;
                }
                else
                {
                    score = 1;
                }
            }
            // The third argument is the score plus 84 as text. A pass sends "85" and a failure
            // sends "84".
            if (ResultReporter.Report(taskIndex, score, (score + 84).ToString()))
            {
                return 1;
            }
            return 0;
        }
        /// <summary>
        /// Reads column 6 of the same named range and normalizes it the same way. Unlike
        /// ValidateSheetFormulas2, it has no per-row fallback.
        /// </summary>
        public static int ValidateFormulaVariants(int taskIndex)
        {
            int score = 0;
            string formula = "";
            try
            {
                formula = ((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel._Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).get_Range(StringTable.Decode(426058), (object)System.Type.Missing).Columns[6, (object)System.Type.Missing]).FormulaArray.ToString().Replace(StringTable.Decode(426075), StringTable.Decode(426118));
            }
            catch
            {}
            // Any one of four accepted array-formula texts gives the point. If the read failed,
            // the empty string matches none of them.
            if (formula == StringTable.Decode(426270) || formula == StringTable.Decode(426428) || formula == StringTable.Decode(426588) || formula == StringTable.Decode(426744))
            {
                score++;
            }
            if (ResultReporter.Report(taskIndex, score, (score + 78).ToString()))
            {
                return 1;
            }
            return 0;
        }
        /// <summary>
        /// Awards one point only if the first table on each of sheets 1, 2 and 3 passes two tests.
        /// Its totals-row formula must match one of two texts, and its full address must match one
        /// of two texts. Any failure skips the rest of the nesting and leaves score at 0.
        /// </summary>
        public static int ValidateTotalsRows(int taskIndex)
        {
            int score = 0;
            // On sheets 1 and 2 the sixth totals-row column is tested. The Decode(426906)
            // alternative is accepted on all three sheets, while the second alternative differs
            // per sheet.
            if (((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel._Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).ListObjects[1].TotalsRowRange.Columns[6, (object)System.Type.Missing]).Formula.ToString() == StringTable.Decode(426906) || ((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel._Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).ListObjects[1].TotalsRowRange.Columns[6, (object)System.Type.Missing]).Formula.ToString() == StringTable.Decode(426967))
            {
                if (((Microsoft.Office.Interop.Excel._Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).ListObjects[1].Range.get_Address() == StringTable.Decode(427008) || ((Microsoft.Office.Interop.Excel._Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).ListObjects[1].Range.get_Address() == StringTable.Decode(427027))
                {
                    if (((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel._Worksheet)ExcelHost.ActiveWorkbook.Sheets[2]).ListObjects[1].TotalsRowRange.Columns[6, (object)System.Type.Missing]).Formula.ToString() == StringTable.Decode(426906) || ((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel._Worksheet)ExcelHost.ActiveWorkbook.Sheets[2]).ListObjects[1].TotalsRowRange.Columns[6, (object)System.Type.Missing]).Formula.ToString() == StringTable.Decode(427046))
                    {
                        if (((Microsoft.Office.Interop.Excel._Worksheet)ExcelHost.ActiveWorkbook.Sheets[2]).ListObjects[1].Range.get_Address() == StringTable.Decode(427087) || ((Microsoft.Office.Interop.Excel._Worksheet)ExcelHost.ActiveWorkbook.Sheets[2]).ListObjects[1].Range.get_Address() == StringTable.Decode(427106))
                        {
                            // Sheet 3 is checked in column 5 of its totals row, not column 6.
                            if (((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel._Worksheet)ExcelHost.ActiveWorkbook.Sheets[3]).ListObjects[1].TotalsRowRange.Columns[5, (object)System.Type.Missing]).Formula.ToString() == StringTable.Decode(426906) || ((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel._Worksheet)ExcelHost.ActiveWorkbook.Sheets[3]).ListObjects[1].TotalsRowRange.Columns[5, (object)System.Type.Missing]).Formula.ToString() == StringTable.Decode(427125))
                            {
                                if (((Microsoft.Office.Interop.Excel._Worksheet)ExcelHost.ActiveWorkbook.Sheets[3]).ListObjects[1].Range.get_Address() == StringTable.Decode(427168) || ((Microsoft.Office.Interop.Excel._Worksheet)ExcelHost.ActiveWorkbook.Sheets[3]).ListObjects[1].Range.get_Address() == StringTable.Decode(427189))
                                {
                                    score++;
                                }
                            }
                        }
                    }
                }
            }
            if (ResultReporter.Report(taskIndex, score, (score + 69).ToString()))
            {
                return 1;
            }
            return 0;
        }
        /// <summary>
        /// Accepts either an ordinary formula in sheet cell (3, 9) or a matching array formula
        /// across column 9 of the named range.
        /// </summary>
        public static int ValidateColumnNine(int taskIndex)
        {
            int score = 0;
            string arrayFormula = "";
            try
            {
                arrayFormula = ((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel._Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).get_Range(StringTable.Decode(426058), (object)System.Type.Missing).Columns[9, (object)System.Type.Missing]).FormulaArray.ToString().Replace(StringTable.Decode(426075), StringTable.Decode(426118));
            }
            catch 
            {}
            // The single-cell check reads the sheet's own Cells, not the named range, so it is a
            // separate way to pass from the array-formula text.
            if (((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel._Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[3, 9]).Formula.ToString() == StringTable.Decode(427210) || arrayFormula == StringTable.Decode(427279))
            {
                score++;
            }
            if (ResultReporter.Report(taskIndex, score, (score + 75).ToString()))
            {
                return 1;
            }
            return 0;
        }
        public static int ValidateColumnSix(int taskIndex)
        {
            int score = 0;
            string arrayFormula = "";
            try
            {
                // This adds a second Replace that deletes one substring entirely, so the column 6
                // text is compared after both normalizations.
                arrayFormula = ((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel._Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).get_Range(StringTable.Decode(426058), (object)System.Type.Missing).Columns[6, (object)System.Type.Missing]).FormulaArray.ToString().Replace(StringTable.Decode(426075), StringTable.Decode(426118)).Replace(StringTable.Decode(20656), "");
            }
            catch
            {}
            // The ordinary formula is read from sheet cell (3, 6), and either form earns the
            // point.
            if (((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel._Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[3, 6]).Formula.ToString() == StringTable.Decode(427396) || arrayFormula == StringTable.Decode(427566))
            {
                score++;
            }
            if (ResultReporter.Report(taskIndex, score, (score + 65).ToString()))
            {
                return 1;
            }
            return 0;
        }
        /// <summary>
        /// Same pattern as ValidateColumnSix, applied to column 2 and cell (3, 2).
        /// </summary>
        public static int ValidateColumnTwo(int taskIndex)
        {
            int score = 0;
            string arrayFormula = "";
            try
            {
                arrayFormula = ((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel._Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).get_Range(StringTable.Decode(426058), (object)System.Type.Missing).Columns[2, (object)System.Type.Missing]).FormulaArray.ToString().Replace(StringTable.Decode(426075), StringTable.Decode(426118));
            }
            catch
            {}
            if (((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel._Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[3, 2]).Formula.ToString() == StringTable.Decode(427816) || arrayFormula == StringTable.Decode(427911))
            {
                score++;
            }
            if (ResultReporter.Report(taskIndex, score, (score + 65).ToString()))
            {
                return 1;
            }
            return 0;
        }
        /// <summary>
        /// Passes either through cell values and the table address, a path open only when
        /// bypassFirstCheck is set, or through the first table's stored sort settings.
        /// </summary>
        public static int ValidateSortOrder(int taskIndex)
        {
            int score = 0;
            // matched makes the two paths exclusive, so score can reach at most 1 even when both
            // would pass.
            bool matched = false;
            if (bypassFirstCheck)
            {
                // get_Value() on an empty cell gives null, so ?. is used and the check fails
                // rather than throwing.
                if (((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel._Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[33, 3]).get_Value()?.ToString() == StringTable.Decode(428032))
                {
                    if (((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel._Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[34, 3]).get_Value()?.ToString() == StringTable.Decode(428051))
                    {
                        // The table's address must also be exactly the expected one, not just the
                        // two cell values in column 3.
                        if (((Microsoft.Office.Interop.Excel._Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).ListObjects[1].Range.get_Address() == StringTable.Decode(428126))
                        {
                            score++;
                            matched = true;
                        }
                    }
                }
            }
            // The sort-field path needs the first sort field to be ascending, and its key's first
            // cell formula must equal the expected text.
            if (!matched)
            {
                // SortFields[1] throws if the table has no sort fields, so Count is checked first.
                if (((Microsoft.Office.Interop.Excel._Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).ListObjects[1].Sort.SortFields.Count > 0 && ((Microsoft.Office.Interop.Excel._Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).ListObjects[1].Sort.SortFields[1].Order == Microsoft.Office.Interop.Excel.XlSortOrder.xlAscending)
                {
                    if (((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel._Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).ListObjects[1].Sort.SortFields[1].Key[1, System.Type.Missing]).Formula.ToString() == StringTable.Decode(428151))
                    {
                        score++;
                    }
                }
            }
            if (ResultReporter.Report(taskIndex, score, (score + 77).ToString()))
            {
                return 1;
            }
            return 0;
        }
        /// <summary>
        /// Both sheet-3 cells, C1 and F33, must have a number format containing the same substring.
        /// Containment rather than equality lets extra format sections or codes around it still
        /// pass.
        /// </summary>
        public static int ValidateNumberFormats(int taskIndex)
        {
            int score = 0;
            if (((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel._Worksheet)ExcelHost.ActiveWorkbook.Sheets[3]).Cells[1, 3]).NumberFormat.ToString().Contains(StringTable.Decode(428160)))
            {
                if (((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel._Worksheet)ExcelHost.ActiveWorkbook.Sheets[3]).Cells[33, 6]).NumberFormat.ToString().Contains(StringTable.Decode(428160)))
                {
                    score++;
                }
            }
            if (ResultReporter.Report(taskIndex, score, (score + 86).ToString()))
            {
                return 1;
            }
            return 0;
        }
        /// <summary>
        /// Five cells on sheet 3 are compared in R1C1 form against one expected string. In R1C1
        /// notation a relative formula copied to other cells reads identically, so the one text
        /// fits cells in different rows and columns.
        /// </summary>
        public static int ValidateFormulaReferences(int taskIndex)
        {
            int score = 0;
            if (((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel._Worksheet)ExcelHost.ActiveWorkbook.Sheets[3]).Cells[5, 3]).FormulaR1C1.ToString() == StringTable.Decode(428171))
            {
                score++;
            }
            if (((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel._Worksheet)ExcelHost.ActiveWorkbook.Sheets[3]).Cells[15, 3]).FormulaR1C1.ToString() == StringTable.Decode(428171))
            {
                score++;
            }
            if (((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel._Worksheet)ExcelHost.ActiveWorkbook.Sheets[3]).Cells[5, 9]).FormulaR1C1.ToString() == StringTable.Decode(428171))
            {
                score++;
            }
            if (((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel._Worksheet)ExcelHost.ActiveWorkbook.Sheets[3]).Cells[25, 6]).FormulaR1C1.ToString() == StringTable.Decode(428171))
            {
                score++;
            }
            if (((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel._Worksheet)ExcelHost.ActiveWorkbook.Sheets[3]).Cells[31, 12]).FormulaR1C1.ToString() == StringTable.Decode(428171))
            {
                score++;
            }
            // Only all five matches count. For example, four matches out of five set score to 0.
            // With five matches, cell C5's exact number format must also match unless
            // bypassFirstCheck is set.
            if (score == 5)
            {
                if (bypassFirstCheck || ((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel._Worksheet)ExcelHost.ActiveWorkbook.Sheets[3]).Cells[5, 3]).NumberFormat.ToString() == StringTable.Decode(350916))
                {
                    score = 1;
                }
                else
                {
                    score = 0;
                }
            }
            else
            {
                score = 0;
            }
            // The reported code is the final 0 or 1 plus 32, so "33" means pass and "32" means
            // fail.
            if (ResultReporter.Report(taskIndex, score, (score + 32).ToString()))
            {
                return 1;
            }
            return 0;
        }
    }
}
