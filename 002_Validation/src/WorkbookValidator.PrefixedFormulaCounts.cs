/*
 * Two checks read cells on the first worksheet of the active Excel workbook, compare their
 * formulas and values with strings from StringTable.Decode, and pass a score of 0 or 1 to
 * ResultReporter.Report. Each returns 1 when Report returns true and 0 otherwise. CallMember
 * invokes a named method by reflection on objects returned by GetMember, letting one condition
 * walk a chain of members from the array cell.
 */
using System.Reflection;
using Microsoft.Office.Interop.Excel;
namespace Validation
{
    partial class WorkbookValidator
    {
        //Test Method
        public static int  CountMatchingFormulas2(int questionIndex)
        {
            //Variable
            int score = 0;
            //Excel
            Worksheet sheet = (Worksheet)ExcelHost.ActiveWorkbook.Worksheets[1];
            // Cells takes (row, column) from 1, so this is E2.
            Range _formulaCell = (Range)sheet.Cells[2, 5];
            // G21; its FormulaArray is read below as an array formula.
            Range _arrayCell = (Range)sheet.Cells[21, 7];
            // All five conditions must hold for score to become 1; the cell at row 2, column 5 must
            // carry the same formula as the array formula at row 21, column 7.
            if (_formulaCell.Formula.ToString() == _arrayCell.FormulaArray.ToString()
                && (dynamic)CallMember(GetMember(GetMember(_arrayCell, StringTable.Decode(448937)), StringTable.Decode(327730)), StringTable.Decode(182977)) == _formulaCell.Formula.ToString()
                && FormulaParser.Normalize(_formulaCell.Formula.ToString()).Equals(StringTable.Decode(449253))
                && _formulaCell.Value.ToString() == StringTable.Decode(359696)
                && _arrayCell.Value.ToString() == StringTable.Decode(359686))
                score++;

            // score is 0 or 1 here, so the string passed is "81" on fail and "82" on pass.
            if (ResultReporter.Report(questionIndex, score, (score + 81).ToString()))
                return 1;
            else
                return 0;
        }
        /// <summary>
        /// Passes only when the formula matches one accepted form and the value begins with the
        /// required prefix.
        /// </summary>
        public static int  CountPrefixedValues(int questionIndex)
        {
            //Variable
            int score = 0;
            //Excel
            Range _resultCell = (Range)((Worksheet)ExcelHost.ActiveWorkbook.Worksheets[1]).Cells[7, 5];
            // Any one of four normalized formulas is accepted; if none match, score stays 0.
            if (FormulaParser.Normalize(_resultCell.Formula.ToString()).Equals(StringTable.Decode(449322))
                || FormulaParser.Normalize(_resultCell.Formula.ToString()).Equals(StringTable.Decode(449379))
                || FormulaParser.Normalize(_resultCell.Formula.ToString()).Equals(StringTable.Decode(449436))
                || FormulaParser.Normalize(_resultCell.Formula.ToString()).Equals(StringTable.Decode(449493)))
            {
                // The prefix test runs only after a formula matched, so a right value under a
                // wrong formula still scores 0.
                if (_resultCell.Value.ToString().StartsWith(StringTable.Decode(57986)))
                    score++;

            }

            // score is 0 or 1, so the string passed is "12" on fail and "13" on pass.
            if (ResultReporter.Report(questionIndex, score, (score + 12).ToString()))
                return 1;
            else
                return 0;
        }

        /// <summary>
        /// Calls a method by name with no arguments on the runtime type of target and returns its
        /// result.
        /// </summary>
        private static object CallMember(object target, string name)
        {
            return target.GetType().InvokeMember(name, BindingFlags.InvokeMethod, null, target, null);
        }
    }
}
