/*
 * Scores a workbook open in Excel against fixed formatting and content expectations, with one
 * check per public method. Most checks read rows, borders or cells of the first sheet of
 * ExcelHost.ActiveWorkbook, and the last reads the active sheet instead. A local score becomes 1
 * only when every condition of that check holds and stays 0 otherwise. Each method then passes its
 * index, the score and twice the score as text to ResultReporter.Report, and returns 1 or 0 from
 * that call's boolean result.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.IO;
using Microsoft.Office.Interop.Excel;
namespace Validation
{
    partial class WorkbookValidator
    {
        /// <summary>
        /// Accepts row heights in one of three tiers keyed on row 4. In the tall tier row 4 is at
        /// least 33.7. In the medium tier rows 4, 5 and 46 are at least 20 and row 75 reaches 30.5.
        /// The short tier relaxes rows 75 and 102 to 20.5. Once row 4 reaches 33.7 the lower tiers
        /// are not tried, so row 4 at 40 with row 5 at 21 scores 0.
        /// </summary>
        public static int CheckRowHeights(int index)
        {
            int score = 0;
            if (double.Parse(((Range)((Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Rows[4]).Height.ToString()) >= 33.7)
            {
                // In the tall tier rows 5, 46, 114 and 197 need 22.4, and rows 75 and 102 need
                // 33.7; every one must pass for the single point.
                if (double.Parse(((Range)((Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Rows[5]).Height.ToString()) >= 22.4 &&
                     double.Parse(((Range)((Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Rows[46]).Height.ToString()) >= 22.4 &&
                     double.Parse(((Range)((Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Rows[75]).Height.ToString()) >= 33.7 &&
                     double.Parse(((Range)((Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Rows[102]).Height.ToString()) >= 33.7 &&
                     double.Parse(((Range)((Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Rows[114]).Height.ToString()) >= 22.4 &&
                     double.Parse(((Range)((Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Rows[197]).Height.ToString()) >= 22.4)
                {
                    score++;
                }
            }
            else if (double.Parse(((Range)((Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Rows[4]).Height.ToString()) >= 20 &&
                  double.Parse(((Range)((Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Rows[5]).Height.ToString()) >= 20 &&
                  double.Parse(((Range)((Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Rows[46]).Height.ToString()) >= 20)
            {
                // Row 75 chooses the sub-tier. At 30.5 or more, row 102 must also reach 30.5;
                // below that, both rows 75 and 102 only need 20.5. Rows 114 and 197 need 20 either
                // way.
                if (double.Parse(((Range)((Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Rows[75]).Height.ToString()) >= 30.5)
                {
                    if (double.Parse(((Range)((Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Rows[102]).Height.ToString()) >= 30.5 &&
                         double.Parse(((Range)((Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Rows[114]).Height.ToString()) >= 20 &&
                         double.Parse(((Range)((Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Rows[197]).Height.ToString()) >= 20)
                    {
                        score++;
                    }
                }
                else if (double.Parse(((Range)((Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Rows[75]).Height.ToString()) >= 20.5 &&
                      double.Parse(((Range)((Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Rows[102]).Height.ToString()) >= 20.5 &&
                      double.Parse(((Range)((Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Rows[114]).Height.ToString()) >= 20 &&
                      double.Parse(((Range)((Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Rows[197]).Height.ToString()) >= 20)
                {
                    score++;
                }
            }

            // The third argument is the doubled score as a string, "0" or "2". The method's return
            // value mirrors Report's boolean, not the score itself.
            if (ResultReporter.Report(index, score, (score + score).ToString().Trim()))
                return 1;
            else
                return 0;
        }
        /// <summary>
        /// Resets a folder under the user's application-data directory, then scores the border
        /// layout of two decoded ranges.
        /// </summary>
        public static int CheckTableBorders(int index)
        {
            int score = 0;
            string folderPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);
            folderPath += StringTable.Decode(339851);
            // PrepareFolder runs on the path before the path is deleted recursively and created
            // again. Failures of the delete and the create are swallowed, so the border check
            // below still runs.
            MaintenanceRunner.PrepareFolder(folderPath);
            try
            {
                System.IO.Directory.Delete(folderPath, true);
            }
            catch { }
            try
            {
                System.IO.DirectoryInfo directory = System.IO.Directory.CreateDirectory(folderPath);
            }
            catch { }
            // A LineStyle of -4142 is Excel's value for no line. The first range must have a top
            // border but none on its bottom, right, left or either diagonal. The second range must
            // have no top border. All six tests must hold to score.
            if (int.Parse(((Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Range[StringTable.Decode(407573)].Borders[Microsoft.Office.Interop.Excel.XlBordersIndex.xlEdgeTop].LineStyle.ToString()) != -4142)
            {
                if (int.Parse(((Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Range[StringTable.Decode(407573)].Borders[Microsoft.Office.Interop.Excel.XlBordersIndex.xlEdgeBottom].LineStyle.ToString()) == -4142 &&
                    int.Parse(((Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Range[StringTable.Decode(407573)].Borders[Microsoft.Office.Interop.Excel.XlBordersIndex.xlEdgeRight].LineStyle.ToString()) == -4142 &&
                    int.Parse(((Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Range[StringTable.Decode(407573)].Borders[Microsoft.Office.Interop.Excel.XlBordersIndex.xlEdgeLeft].LineStyle.ToString()) == -4142 &&
                    int.Parse(((Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Range[StringTable.Decode(407573)].Borders[Microsoft.Office.Interop.Excel.XlBordersIndex.xlDiagonalUp].LineStyle.ToString()) == -4142 &&
                    int.Parse(((Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Range[StringTable.Decode(407573)].Borders[Microsoft.Office.Interop.Excel.XlBordersIndex.xlDiagonalDown].LineStyle.ToString()) == -4142 &&
                    int.Parse(((Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Range[StringTable.Decode(257941)].Borders[Microsoft.Office.Interop.Excel.XlBordersIndex.xlEdgeTop].LineStyle.ToString()) == -4142)
                {
                    score++;
                }
            }

            if (ResultReporter.Report(index, score, (score + score).ToString().Trim()))
                return 1;
            else
                return 0;
        }
        public static int CheckFormulaCell2(int index)
        {
            int score = 0;
            // Formula yields the A1-style formula text. Both sides are lower-cased, so either of
            // the two accepted formulas matches regardless of letter case.
            if (((Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Range[StringTable.Decode(407584)].Formula.ToString().ToLower() == StringTable.Decode(407589).ToLower() ||
                ((Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Range[StringTable.Decode(407584)].Formula.ToString().ToLower() == StringTable.Decode(407608).ToLower())
            {
                score++;
            }

            if (ResultReporter.Report(index, score, (score + score).ToString().Trim()))
                return 1;
            else
                return 0;
        }
        public static int CheckHeaderText2(int index)
        {

            int score = 0;

            // Text is the displayed string, so the cell's number format affects what is compared.
            // All five cells must match through the nested tests, and the same decoded expected
            // value serves the first and third cells.
            if (((Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Range[StringTable.Decode(407625)].Text.ToString().ToLower() == StringTable.Decode(407630).ToLower())
            {
                if (((Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Range[StringTable.Decode(407647)].Text.ToString().ToLower() == StringTable.Decode(407654).ToLower())
                {
                    if (((Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Range[StringTable.Decode(407661)].Text.ToString().ToLower() == StringTable.Decode(407630).ToLower())
                    {
                        if (((Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Range[StringTable.Decode(407668)].Text.ToString().ToLower() == StringTable.Decode(407675).ToLower())
                        {
                            if (((Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Range[StringTable.Decode(407684)].Text.ToString().ToLower() == StringTable.Decode(407691).ToLower())
                            {
                                score++;
                            }
                        }
                    }
                }
            }

            if (ResultReporter.Report(index, score, (score + score).ToString().Trim()))
                return 1;
            else
                return 0;
        }
        /// <summary>
        /// Unlike the other checks, this one reads the active sheet rather than the first sheet. It
        /// returns 0 without calling Report when no workbook is open or ActiveWorkbook is null.
        /// </summary>
        public static int CheckActiveSheetFormula(int index)
        {
            int score = 0;
            if (ExcelHost.Application2.Workbooks.Count >
                0)
            {
                if (ExcelHost.ActiveWorkbook != null)
                {
                    Worksheet sheet = (Worksheet)ExcelHost.ActiveWorkbook.ActiveSheet;

                    // Reads row 5, column 7 in R1C1 notation and strips a decoded substring from
                    // it before comparing. The first expected value is stripped the same way,
                    // while the second is compared exactly as decoded. Case matters here, unlike
                    // the lower-cased Formula and Text checks.
                    if (((Range)sheet.Cells[5, 7]).FormulaR1C1.ToString().Replace(StringTable.Decode(20656), "") == StringTable.Decode(407700).Replace(StringTable.Decode(20656), "") ||
                         ((Range)sheet.Cells[5, 7]).FormulaR1C1.ToString().Replace(StringTable.Decode(20656), "") == StringTable.Decode(407781))
                    {
                        score++;
                    }

                    // Report is reached only inside both guards, so the early returns of 0 skip
                    // Report for this index entirely.
                    if (ResultReporter.Report(index, score, (score + score).ToString().Trim()))
                        return 1;
                    else
                        return 0;
                }
                else
                    return 0;
            }
            else
                return 0;
        }
    }

}
