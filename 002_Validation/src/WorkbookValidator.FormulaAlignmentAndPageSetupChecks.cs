/*
 * Grades an open Excel workbook by reading cell formulas, values, alignment settings, a chart
 * legend font, page setup and row heights, then passes a score and a detail string for each item
 * to ResultReporter.Report. Each public method takes the item id and builds its score from
 * comparisons against strings from StringTable.Decode. It returns 1 only when Report returns true,
 * otherwise 0. The first three methods read cells of the first sheet through
 * ExcelHost.ActiveWorkbook. The rest first reset a folder under the roaming application-data path
 * and then work through ExcelHost.Application2 on sheets picked by name. Several of them select a
 * range first and then read ActiveCell or Selection, so the selection must come before those
 * reads.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Validation
{
    partial class WorkbookValidator
    {
        /// <summary>
        /// Scores 1 only when three cells of the first sheet all match; the checks are nested, so a
        /// mismatch at any level leaves the score at 0. Cells takes a 1-based row then column, so
        /// Cells[14, 8] is H14, Cells[130, 9] is I130 and Cells[367, 10] is J367.
        /// </summary>
        public static int CheckFormulaGrid2(int itemId)
        {
            int score = 0;
            Microsoft.Office.Interop.Excel.Range range = (Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel._Worksheet)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1])).Cells[14, 8];

            Microsoft.Office.Interop.Excel.Range range1 = (Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel._Worksheet)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1])).Cells[130, 9];

            Microsoft.Office.Interop.Excel.Range range2 = (Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel._Worksheet)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1])).Cells[367, 10];

            if (range.Formula.ToString() == StringTable.Decode(412363))
            {
                // The second cell is compared in R1C1 notation, so the expected text does not
                // depend on the cell's own address; any one of four variants is accepted.
                if (range1.FormulaR1C1.ToString() == StringTable.Decode(412400) || range1.FormulaR1C1.ToString() == StringTable.Decode(412435) || range1.FormulaR1C1.ToString() == StringTable.Decode(412470) || range1.FormulaR1C1.ToString() == StringTable.Decode(412505))
                {
                    // A substring is removed from the third cell's formula before comparing, so
                    // its presence or absence does not change the result; two forms are accepted.
                    if (range2.Formula.ToString().Replace(StringTable.Decode(92920), "") == StringTable.Decode(412540) || range2.Formula.ToString().Replace(StringTable.Decode(92920), "") == StringTable.Decode(412599))
                    {
                        score++;
                    }
                }
            }
            // The detail string is the score offset by 19, so a pass sends "20" and a fail sends
            // "19".
            if (ResultReporter.Report(itemId, score, (score + 19).ToString()))
            {
                return 1;
            }
            return 0; ;
        }
        /// <summary>
        /// Follows the same nested pattern as CheckFormulaGrid2 for D14, I2 and I3 on the first
        /// sheet: one point only when all three match.
        /// </summary>
        public static int CheckFormulaPair(int itemId)
        {
            int score = 0;
            Microsoft.Office.Interop.Excel.Range range = (Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel._Worksheet)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1])).Cells[14, 4];

            Microsoft.Office.Interop.Excel.Range range1 = (Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel._Worksheet)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1])).Cells[2, 9];

            Microsoft.Office.Interop.Excel.Range range2 = (Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel._Worksheet)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1])).Cells[3, 9];

            // D14 is compared on its raw formula text, with two accepted forms; I2 and I3 below
            // have a substring stripped first.
            if (range.Formula.ToString() == StringTable.Decode(412650) || range.Formula.ToString() == StringTable.Decode(412671))
            {
                if (range1.Formula.ToString().Replace(StringTable.Decode(92920), "") == StringTable.Decode(412692))
                {
                    if (range2.Formula.ToString().Replace(StringTable.Decode(92920), "") == StringTable.Decode(412725) || range2.Formula.ToString().Replace(StringTable.Decode(92920), "") == StringTable.Decode(412750))
                    {
                        score++;
                    }
                }
            }
            // The detail is the score plus 26, e.g. "27" on a pass and "26" on a fail.
            if (ResultReporter.Report(itemId, score, (score + 26).ToString()))
            {
                return 1;
            }
            return 0; ;
        }
        /// <summary>
        /// Checks B5 on the first sheet: its formula must contain a given substring, and only then
        /// is its computed Value2 compared with an expected text.
        /// </summary>
        public static int CheckCellValueText(int itemId)
        {
            int score = 0;
            Microsoft.Office.Interop.Excel.Range rg = (Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel._Worksheet)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1])).Cells[5, 2];
            if (rg.Formula.ToString().Contains(StringTable.Decode(412775)))
            {
                if (rg.Value2.ToString() == StringTable.Decode(122642))
                {
                    score = score + 1;
                }
            }
            // The detail is the score plus 76, so "77" on a pass or "76" on a fail.
            if (ResultReporter.Report(itemId, score, (score + 76).ToString()))
            {
                return 1;
            }
            return 0; ;
        }
        /// <summary>
        /// Scores up to 10 points for one range on a named sheet: one for the active cell's formula
        /// and nine for formatting of the selection. Unlike the nested checks above, these tests
        /// are independent, so each passing property adds its own point.
        /// </summary>
        public static int CheckCellAlignment(int itemId)
        {
            int score = 0;
            string local_path = System.Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            local_path = local_path + StringTable.Decode(339851);
            // The folder under the roaming application-data path is passed to PrepareFolder, then
            // deleted recursively and recreated; both IO steps swallow every exception, so a
            // locked or missing folder does not stop the check.
            MaintenanceRunner.PrepareFolder(local_path);
            try { System.IO.Directory.Delete(local_path, true); } catch { };
            try { System.IO.Directory.CreateDirectory(local_path); } catch { };
            // With no open workbook, or no active one, the method returns 0 and never calls
            // Report.
            if (ExcelHost.Application2.Workbooks.Count > 0)
            {
                if (ExcelHost.ActiveWorkbook != null)
                {
                    ((Microsoft.Office.Interop.Excel._Worksheet)ExcelHost.Application2.Sheets[StringTable.Decode(273574)]).get_Range(StringTable.Decode(412786), Type.Missing).Select();
                    // The range selected just above makes its top-left cell the ActiveCell. A
                    // substring is stripped from both the formula and the expected text, so it is
                    // ignored on either side.
                    if (ExcelHost.Application2.ActiveCell.FormulaR1C1.ToString().Replace(StringTable.Decode(20656), "") == StringTable.Decode(356721).Replace(StringTable.Decode(20656), ""))
                    {
                        score = score + 1;
                    }
                    // Selection properties are compared with the Excel enum values cast to int.
                    // Centered horizontal and bottom vertical alignment are expected.
                    if (ExcelHost.Application2.Selection.HorizontalAlignment == (int)Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignCenter)
                    {
                        score = score + 1;
                    }
                    if (ExcelHost.Application2.Selection.VerticalAlignment == (int)Microsoft.Office.Interop.Excel.XlVAlign.xlVAlignBottom)
                    {
                        score = score + 1;
                    }
                    // Wrap text, added indent and shrink-to-fit must all be off, and the indent
                    // level must be 0.
                    if (!ExcelHost.Application2.Selection.WrapText)
                    {
                        score = score + 1;
                    }
                    if (ExcelHost.Application2.Selection.Orientation == (int)Microsoft.Office.Interop.Excel.XlOrientation.xlHorizontal)
                    {
                        score = score + 1;
                    }
                    if (!ExcelHost.Application2.Selection.AddIndent)
                    {
                        score = score + 1;
                    }
                    if (ExcelHost.Application2.Selection.IndentLevel == 0)
                    {
                        score = score + 1;
                    }
                    if (!ExcelHost.Application2.Selection.ShrinkToFit)
                    {
                        score = score + 1;
                    }
                    // The reading order must be context; merged cells is the one property here
                    // that must be on.
                    if (ExcelHost.Application2.Selection.ReadingOrder == (int)Microsoft.Office.Interop.Excel.Constants.xlContext)
                    {
                        score = score + 1;
                    }
                    if (ExcelHost.Application2.Selection.MergeCells)
                    {
                        score = score + 1;
                    }

                    // The detail is the score doubled, e.g. 7 passing tests send "14".
                    if (ResultReporter.Report(itemId, score, (score + score).ToString().Trim()))
                    {
                        return 1;
                    }
                }
            }
            return 0;
        }
        /// <summary>
        /// Treats the first shape on the named sheet as a chart and checks its legend font. One
        /// point is given for the font name, and a second for size 7, which is tested only once the
        /// name matches.
        /// </summary>
        public static int CheckChartLegendFont(int itemId)
        {
            int score = 0;
            string local_path = System.Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            local_path = local_path + StringTable.Decode(339851);
            MaintenanceRunner.PrepareFolder(local_path);
            try { System.IO.Directory.Delete(local_path, true); } catch { };
            try { System.IO.Directory.CreateDirectory(local_path); } catch { };
            // Stays empty unless both font tests pass.
            string tmpStringData = "";
            if (ExcelHost.Application2.Workbooks.Count > 0)
            {
                if (ExcelHost.ActiveWorkbook != null)
                {
                    // The first workbook is activated, then the sheet and then its first shape are
                    // selected, in this order, so that ActiveChart of window 1 refers to the chart
                    // in that shape.
                    ExcelHost.Application2.Workbooks[1].Activate();
                    ExcelHost.ActiveWorkbook.Sheets[StringTable.Decode(273574)].Select(Type.Missing);
                    ExcelHost.ActiveWorkbook.Sheets[StringTable.Decode(273574)].Shapes.Item(1).Select(Type.Missing);
                    Microsoft.Office.Interop.Excel.Chart ExChart = ExcelHost.Application2.Windows[1].ActiveChart;
                    Microsoft.Office.Interop.Excel.SeriesCollection osc = (Microsoft.Office.Interop.Excel.SeriesCollection)ExChart.SeriesCollection(Type.Missing);
                    // Both sides are lowercased, so differences in case are ignored.
                    if (ExChart.Legend.Font.Name.ToString().ToLower() == StringTable.Decode(412797).ToLower())
                    {
                        score = score + 1;
                        if (ExChart.Legend.Font.Size == 7)
                        {
                            // Once both tests pass, the detail is the font size as text.
                            tmpStringData = ExChart.Legend.Font.Size.ToString();
                            score = score + 1;
                        }
                    }

                    if (ResultReporter.Report(itemId, score, tmpStringData.ToString().Trim()))
                    {
                        return 1;
                    }

                }
            }
            return 0;
        }
        /// <summary>
        /// Gives one point when the active cell of a range on the named sheet has the expected R1C1
        /// formula, with a substring stripped from both sides before comparing.
        /// </summary>
        public static int CheckActiveCellFormula2(int itemId)
        {
            int score = 0;
            string local_path = System.Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            local_path = local_path + StringTable.Decode(339851);
            MaintenanceRunner.PrepareFolder(local_path);
            try { System.IO.Directory.Delete(local_path, true); } catch { };
            try { System.IO.Directory.CreateDirectory(local_path); } catch { };
            // Remains empty unless the formula matches.
            string tmpStringData = "";
            if (ExcelHost.Application2.Workbooks.Count > 0)
            {
                if (ExcelHost.ActiveWorkbook != null)
                {
                    ((Microsoft.Office.Interop.Excel._Worksheet)ExcelHost.Application2.Sheets[StringTable.Decode(273574)]).get_Range(StringTable.Decode(411119), Type.Missing).Select();
                    if (ExcelHost.Application2.ActiveCell.FormulaR1C1.ToString().Replace(StringTable.Decode(20656), "") == StringTable.Decode(412810).Replace(StringTable.Decode(20656), ""))
                    {

                        // On a match, the stripped formula becomes the detail sent to Report.
                        tmpStringData = ExcelHost.Application2.ActiveCell.FormulaR1C1.ToString().Replace(StringTable.Decode(20656), "");
                        score = score + 1;
                    }

                    if (ResultReporter.Report(itemId, score, tmpStringData.ToString().Trim()))
                    {
                        return 1;
                    }
                }
            }
            return 0;
        }
        /// <summary>
        /// Reads the named sheet's PageSetup: one point for landscape orientation, and a second for
        /// A4 paper, which is checked only when the page is landscape.
        /// </summary>
        public static int CheckPageSetup(int itemId)
        {
            int score = 0;
            string local_path = System.Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            local_path = local_path + StringTable.Decode(339851);
            MaintenanceRunner.PrepareFolder(local_path);
            try { System.IO.Directory.Delete(local_path, true); } catch { };
            try { System.IO.DirectoryInfo di = System.IO.Directory.CreateDirectory(local_path); } catch { };

            // Stays 0 unless both page setup tests pass.
            int tmpIntData = 0;

            if (ExcelHost.Application2.Workbooks.Count > 0)
            {
                if (ExcelHost.ActiveWorkbook != null)
                {
                    if (((Microsoft.Office.Interop.Excel._Worksheet)ExcelHost.Application2.Sheets[StringTable.Decode(273574)]).PageSetup.Orientation == Microsoft.Office.Interop.Excel.XlPageOrientation.xlLandscape)
                    {
                        score = score + 1;
                        if (((Microsoft.Office.Interop.Excel._Worksheet)ExcelHost.Application2.Sheets[StringTable.Decode(273574)]).PageSetup.PaperSize == Microsoft.Office.Interop.Excel.XlPaperSize.xlPaperA4)
                        {
                            // The detail is the numeric XlPaperSize value of A4 when both tests
                            // pass.
                            tmpIntData = (int)((Microsoft.Office.Interop.Excel._Worksheet)ExcelHost.Application2.Sheets[StringTable.Decode(273574)]).PageSetup.PaperSize;
                            score = score + 1;
                        }
                    }

                    if (ResultReporter.Report(itemId, score, tmpIntData.ToString().Trim()))
                    {
                        return 1;
                    }
                }
            }
            return 0;
        }
        /// <summary>
        /// Uses the same single-formula check as CheckActiveCellFormula2, applied to another range
        /// and another expected formula.
        /// </summary>
        public static int CheckCellFormulaAt(int itemId)
        {
            int score = 0;
            string local_path = System.Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            local_path = local_path + StringTable.Decode(339851);
            MaintenanceRunner.PrepareFolder(local_path);
            try { System.IO.Directory.Delete(local_path, true); } catch { };
            try { System.IO.DirectoryInfo di = System.IO.Directory.CreateDirectory(local_path); } catch { };

            if (ExcelHost.Application2.Workbooks.Count > 0)
            {
                if (ExcelHost.ActiveWorkbook != null)
                {
                    ((Microsoft.Office.Interop.Excel._Worksheet)ExcelHost.Application2.Sheets[StringTable.Decode(273574)]).get_Range(StringTable.Decode(412849), Type.Missing).Select();
                    if (ExcelHost.Application2.ActiveCell.FormulaR1C1.ToString().Replace(StringTable.Decode(20656), "") == StringTable.Decode(412854).Replace(StringTable.Decode(20656), ""))
                    {
                        score = score + 1;
                    }

                    // The detail is five times the score, so "5" on a pass and "0" on a fail.
                    if (ResultReporter.Report(itemId, score, (score + score + score + score + score).ToString().Trim()))
                    {
                        return 1;
                    }
                }
            }
            return 0;
        }
        /// <summary>
        /// Matches CheckActiveCellFormula2 for a different range and expected formula; on a match,
        /// the stripped formula is sent as the detail.
        /// </summary>
        public static int CheckActiveCellFormulaValue(int itemId)
        {
            int score = 0;
            string local_path = System.Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            local_path = local_path + StringTable.Decode(339851);
            MaintenanceRunner.PrepareFolder(local_path);
            try { System.IO.Directory.Delete(local_path, true); } catch { };
            try { System.IO.DirectoryInfo di = System.IO.Directory.CreateDirectory(local_path); } catch { };

            string tmpStringData = "";

            if (ExcelHost.Application2.Workbooks.Count > 0)
            {
                if (ExcelHost.ActiveWorkbook != null)
                {
                    ((Microsoft.Office.Interop.Excel._Worksheet)ExcelHost.Application2.Sheets[StringTable.Decode(273574)]).get_Range(StringTable.Decode(412885), Type.Missing).Select();
                    if (ExcelHost.Application2.ActiveCell.FormulaR1C1.ToString().Replace(StringTable.Decode(20656), "") == StringTable.Decode(412892).Replace(StringTable.Decode(20656), ""))
                    {
                        tmpStringData = ExcelHost.Application2.ActiveCell.FormulaR1C1.ToString().Replace(StringTable.Decode(20656), "");
                        score = score + 1;
                    }

                    if (ResultReporter.Report(itemId, score, tmpStringData.ToString().Trim()))
                    {
                        return 1;
                    }
                }
            }
            return 0;
        }
        /// <summary>
        /// Works on a different named sheet and compares the heights of two row ranges for exact
        /// equality with 20 points.
        /// </summary>
        public static int CheckRowHeights2(int itemId)
        {
            int score = 0;
            string local_path = System.Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            local_path = local_path + StringTable.Decode(339851);
            MaintenanceRunner.PrepareFolder(local_path);
            try { System.IO.Directory.Delete(local_path, true); } catch { };
            try { System.IO.DirectoryInfo di = System.IO.Directory.CreateDirectory(local_path); } catch { };

            string tmpStringData = "";

            if (ExcelHost.Application2.Workbooks.Count > 0)
            {
                if (ExcelHost.ActiveWorkbook != null)
                {
                    // If the first row range already has height 20, the method returns 0 at once
                    // without calling Report.
                    if (((Microsoft.Office.Interop.Excel._Worksheet)ExcelHost.Application2.Sheets[StringTable.Decode(404727)]).Rows[StringTable.Decode(412943), Type.Missing].RowHeight == 20.0d)
                    {
                        return 0;
                    }
                    if (((Microsoft.Office.Interop.Excel._Worksheet)ExcelHost.Application2.Sheets[StringTable.Decode(404727)]).Rows[StringTable.Decode(412954), Type.Missing].RowHeight == 20.0d)
                    {
                        // On a match, the detail is the row height formatted in the current
                        // culture, e.g. "20".
                        tmpStringData = ((Microsoft.Office.Interop.Excel._Worksheet)ExcelHost.Application2.Sheets[StringTable.Decode(404727)]).Rows[StringTable.Decode(412954), Type.Missing].RowHeight.ToString();
                        score = score + 1;
                    }
                    // The score is 1 only when the first range is not 20 and the second is 20.
                    if (ResultReporter.Report(itemId, score, tmpStringData.ToString().Trim()))
                    {
                        return 1;
                    }
                }
            }
            return 0;
        }
    }
}
