/*
 * Grades two checks on the first worksheet of the active workbook by comparing cell formulas and
 * values with strings from StringTable.Decode. Each method scores 0 or 1, passes it to
 * ResultReporter.Report, and returns 1 only if Report returns true.
 */
using Microsoft.Office.Interop.Excel;
using System;
using System.Web;

namespace Validation
{
    internal partial class WorkbookValidator
    {
        public static int CheckFormulaMatch(int taskIndex)
        {
            int score = 0;
            Microsoft.Office.Interop.Excel.Worksheet sheet = (Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Worksheets[1];
            Microsoft.Office.Interop.Excel.Range cellC2 = (Microsoft.Office.Interop.Excel.Range)sheet.Cells[2, 3];
            Microsoft.Office.Interop.Excel.Range cellC14 = (Microsoft.Office.Interop.Excel.Range)sheet.Cells[14, 3];

            // All four conditions must hold: C2's formula must equal C14's array formula and start
            // with a decoded prefix, and both cells' values must match decoded strings.
            if ((cellC2.Formula.ToString() == cellC14.FormulaArray.ToString()) && ((cellC2.Formula.ToString().StartsWith(StringTable.Decode(449550)))) && (cellC2.Value.ToString() == StringTable.Decode(449613)) && (cellC14.Value.ToString() == StringTable.Decode(449642)))
            {
                score++;
            }
            // The third argument is the score plus 86, so a miss sends "86" and a pass sends "87".
            if (ResultReporter.Report(taskIndex, score, (score + 86).ToString())) {
              return 1;
            }
            else {
              return 0;
            }
        }

        public static int CountStartingFormulas(int taskIndex)
        {
            int score = 0;
            Microsoft.Office.Interop.Excel.Range cellO2 = (Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Worksheets[1]).Cells[2, 15];

            // Either of two decoded prefixes is accepted after normalizing; only then is O2's
            // value checked.
            if (((FormulaParser.Normalize(cellO2.Formula.ToString()).StartsWith(StringTable.Decode(449663))) || (FormulaParser.Normalize(cellO2.Formula.ToString()).StartsWith(StringTable.Decode(449748))))) {
              if (cellO2.Value.ToString().StartsWith(StringTable.Decode(449833))) {
                score++;
              }
            }
            // The offset here is 4, so the string is "4" or "5".
            if (ResultReporter.Report(taskIndex, score, (score + 4).ToString())) {
              return 1;
            }
            else {
              return 0;
            }
        }
    }
}
