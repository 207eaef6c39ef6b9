/*
 * Grades the formulas in rows 5 to 10 of column 7 (G) on the active sheet of the active workbook.
 * Three independent checks each compare all six cells against expected text, and every check that
 * all six cells pass adds one to a running count. The task id, the count and three times the count
 * as text are then passed to ResultReporter.Report, whose boolean result decides whether the
 * method returns 1 or 0.
 */
namespace Validation
{
  internal partial class WorkbookValidator
  {
    /// <summary>
    /// taskId is used only as the first argument to Report, and the return value is 1 only when
    /// Report returns true.
    /// </summary>
    public static int CountValidRows(int taskId)
    {
      // Ends between 0 and 3, one for each check that passes.
      int validCount = 0;
      // With no workbooks open, no cells are read and Report is never called, so the method
      // returns 0.
      if (ExcelHost.Application2.Workbooks.Count > 0)
      {
        // A null active workbook also skips every check and the Report call.
        if (ExcelHost.ActiveWorkbook != null)
        {
          // First check: each cell's R1C1 formula text has every occurrence of one decoded
          // fragment removed, then rows 5 to 7 must equal one expected text and rows 8 to 10
          // another. The && chain stops at the first cell that does not match.
          if (((Microsoft.Office.Interop.Excel.Range)ExcelHost.ActiveWorkbook.ActiveSheet.Cells[5, 7]).FormulaR1C1.ToString().Replace(StringTable.Decode(20656), "") == StringTable.Decode(403617) && ((Microsoft.Office.Interop.Excel.Range)ExcelHost.ActiveWorkbook.ActiveSheet.Cells[6, 7]).FormulaR1C1.ToString().Replace(StringTable.Decode(20656), "") == StringTable.Decode(403617) && ((Microsoft.Office.Interop.Excel.Range)ExcelHost.ActiveWorkbook.ActiveSheet.Cells[7, 7]).FormulaR1C1.ToString().Replace(StringTable.Decode(20656), "") == StringTable.Decode(403617) && ((Microsoft.Office.Interop.Excel.Range)ExcelHost.ActiveWorkbook.ActiveSheet.Cells[8, 7]).FormulaR1C1.ToString().Replace(StringTable.Decode(20656), "") == StringTable.Decode(403694) && ((Microsoft.Office.Interop.Excel.Range)ExcelHost.ActiveWorkbook.ActiveSheet.Cells[9, 7]).FormulaR1C1.ToString().Replace(StringTable.Decode(20656), "") == StringTable.Decode(403694) && ((Microsoft.Office.Interop.Excel.Range)ExcelHost.ActiveWorkbook.ActiveSheet.Cells[10, 7]).FormulaR1C1.ToString().Replace(StringTable.Decode(20656), "") == StringTable.Decode(403694))
          {
            validCount++;
          }
          // Second check: all six cells must equal one expected text built from a decoded prefix
          // with the same fragment stripped, a decoded piece wrapped in double-quote characters,
          // and a decoded suffix. Stripping the fragment on both sides means the comparison
          // ignores it.
          if (((Microsoft.Office.Interop.Excel.Range)ExcelHost.ActiveWorkbook.ActiveSheet.Cells[5, 7]).FormulaR1C1.ToString().Replace(StringTable.Decode(20656), "") == StringTable.Decode(403771).Replace(StringTable.Decode(20656), "") + '"' + StringTable.Decode(403577) + '"' + StringTable.Decode(403584) && ((Microsoft.Office.Interop.Excel.Range)ExcelHost.ActiveWorkbook.ActiveSheet.Cells[6, 7]).FormulaR1C1.ToString().Replace(StringTable.Decode(20656), "") == StringTable.Decode(403771).Replace(StringTable.Decode(20656), "") + '"' + StringTable.Decode(403577) + '"' + StringTable.Decode(403584) && ((Microsoft.Office.Interop.Excel.Range)ExcelHost.ActiveWorkbook.ActiveSheet.Cells[7, 7]).FormulaR1C1.ToString().Replace(StringTable.Decode(20656), "") == StringTable.Decode(403771).Replace(StringTable.Decode(20656), "") + '"' + StringTable.Decode(403577) + '"' + StringTable.Decode(403584) && ((Microsoft.Office.Interop.Excel.Range)ExcelHost.ActiveWorkbook.ActiveSheet.Cells[8, 7]).FormulaR1C1.ToString().Replace(StringTable.Decode(20656), "") == StringTable.Decode(403771).Replace(StringTable.Decode(20656), "") + '"' + StringTable.Decode(403577) + '"' + StringTable.Decode(403584) && ((Microsoft.Office.Interop.Excel.Range)ExcelHost.ActiveWorkbook.ActiveSheet.Cells[9, 7]).FormulaR1C1.ToString().Replace(StringTable.Decode(20656), "") == StringTable.Decode(403771).Replace(StringTable.Decode(20656), "") + '"' + StringTable.Decode(403577) + '"' + StringTable.Decode(403584) && ((Microsoft.Office.Interop.Excel.Range)ExcelHost.ActiveWorkbook.ActiveSheet.Cells[10, 7]).FormulaR1C1.ToString().Replace(StringTable.Decode(20656), "") == StringTable.Decode(403771).Replace(StringTable.Decode(20656), "") + '"' + StringTable.Decode(403577) + '"' + StringTable.Decode(403584))
          {
            validCount++;
          }
          // Third check has the same shape as the second but uses a different quoted piece and
          // suffix. It is not an else branch, so a sheet that matches several checks adds one for
          // each match.
          if (((Microsoft.Office.Interop.Excel.Range)ExcelHost.ActiveWorkbook.ActiveSheet.Cells[5, 7]).FormulaR1C1.ToString().Replace(StringTable.Decode(20656), "") == StringTable.Decode(403771).Replace(StringTable.Decode(20656), "") + '"' + StringTable.Decode(403597) + '"' + StringTable.Decode(403604) && ((Microsoft.Office.Interop.Excel.Range)ExcelHost.ActiveWorkbook.ActiveSheet.Cells[6, 7]).FormulaR1C1.ToString().Replace(StringTable.Decode(20656), "") == StringTable.Decode(403771).Replace(StringTable.Decode(20656), "") + '"' + StringTable.Decode(403597) + '"' + StringTable.Decode(403604) && ((Microsoft.Office.Interop.Excel.Range)ExcelHost.ActiveWorkbook.ActiveSheet.Cells[7, 7]).FormulaR1C1.ToString().Replace(StringTable.Decode(20656), "") == StringTable.Decode(403771).Replace(StringTable.Decode(20656), "") + '"' + StringTable.Decode(403597) + '"' + StringTable.Decode(403604) && ((Microsoft.Office.Interop.Excel.Range)ExcelHost.ActiveWorkbook.ActiveSheet.Cells[8, 7]).FormulaR1C1.ToString().Replace(StringTable.Decode(20656), "") == StringTable.Decode(403771).Replace(StringTable.Decode(20656), "") + '"' + StringTable.Decode(403597) + '"' + StringTable.Decode(403604) && ((Microsoft.Office.Interop.Excel.Range)ExcelHost.ActiveWorkbook.ActiveSheet.Cells[9, 7]).FormulaR1C1.ToString().Replace(StringTable.Decode(20656), "") == StringTable.Decode(403771).Replace(StringTable.Decode(20656), "") + '"' + StringTable.Decode(403597) + '"' + StringTable.Decode(403604) && ((Microsoft.Office.Interop.Excel.Range)ExcelHost.ActiveWorkbook.ActiveSheet.Cells[10, 7]).FormulaR1C1.ToString().Replace(StringTable.Decode(20656), "") == StringTable.Decode(403771).Replace(StringTable.Decode(20656), "") + '"' + StringTable.Decode(403597) + '"' + StringTable.Decode(403604))
          {
            validCount++;
          }
          // The third argument is the count tripled and turned into text: two passing checks give
          // validCount 2 and the text "6", and three give "9".
          if (ResultReporter.Report(taskId, validCount, (validCount + validCount + validCount).ToString().Trim()))
          {
            return 1;
          }
        }
      }
      // Reached when no workbook is open, the active workbook is null, or Report returns false.
      return 0;
    }
  }
}
