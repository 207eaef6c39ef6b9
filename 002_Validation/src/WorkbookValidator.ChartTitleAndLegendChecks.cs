/*
 * Scores the open Excel workbook against fixed expectations. Each public method reads the first
 * worksheet of the active workbook through Excel interop, counts how many conditions hold, and
 * passes the count to ResultReporter.Report with the questionId and a digit string built from the
 * count. The chart checks look only at the first shape on that sheet and require its lowercased
 * name to contain one of the decoded name fragments. They then select that shape so that the first
 * window's ActiveChart refers to it. A method returns 1 only when Report returns true; with no
 * open workbook nothing is reported and 0 is returned.
 */
using System;
using System.Linq;
using System.Management; 
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;

namespace Validation
{
    partial class WorkbookValidator
    {
        /// <summary>
        /// Compares 31 cells on the first sheet, one point each, so score runs from 0 to 31:
        /// A5:A13, B4:B14 and C4:C14. Cells takes 1-based (row, column) indices, so Cells[5, 1] is
        /// A5 and Cells[4, 2] is B4.
        /// </summary>
        public static int VerifyCellValues(int questionId)
        {
            // With a workbook count of zero the method returns 0 without calling Report. If a
            // workbook exists but ActiveWorkbook is null, Report still runs with score 0.
            int score = 0; if (ExcelHost.Application2.Workbooks.Count > 0) {
                if (ExcelHost.ActiveWorkbook != null) {
                    score = 0;
                    // An empty cell reads as empty text and scores as wrong. Every comparison is
                    // exact and case-sensitive on the cell's string form.
                    if (Convert.ToString((object)((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[5, 1]).Value) == StringTable.Decode(178340)) { score++; }
                    // A cell holding a number returns a double from Value. The text compared is
                    // then Convert.ToString's current-culture form of that double, not the cell's
                    // displayed format.
                    if (Convert.ToString((object)((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[6, 1]).Value) == StringTable.Decode(421434)) { score++; }
                    if (Convert.ToString((object)((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[7, 1]).Value) == StringTable.Decode(421469)) { score++; }
                    if (Convert.ToString((object)((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[8, 1]).Value) == StringTable.Decode(421500)) { score++; }
                    if (Convert.ToString((object)((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[9, 1]).Value) == StringTable.Decode(116570)) { score++; }
                    if (Convert.ToString((object)((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[10, 1]).Value) == StringTable.Decode(286309)) { score++; }
                    if (Convert.ToString((object)((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[11, 1]).Value) == StringTable.Decode(80688)) { score++; }
                    if (Convert.ToString((object)((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[12, 1]).Value) == StringTable.Decode(421535)) { score++; }
                    if (Convert.ToString((object)((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[13, 1]).Value) == StringTable.Decode(421556)) { score++; }
                    if (Convert.ToString((object)((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[4, 2]).Value) == StringTable.Decode(16172)) { score++; }
                    if (Convert.ToString((object)((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[5, 2]).Value) == StringTable.Decode(421579)) { score++; }
                    if (Convert.ToString((object)((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[6, 2]).Value) == StringTable.Decode(421586)) { score++; }
                    // B7 and B8 are checked against the same key, as are C7 and C8, and C13 and
                    // C14, so each of those pairs needs the same text in both cells.
                    if (Convert.ToString((object)((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[7, 2]).Value) == StringTable.Decode(26118)) { score++; }
                    if (Convert.ToString((object)((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[8, 2]).Value) == StringTable.Decode(26118)) { score++; }
                    if (Convert.ToString((object)((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[9, 2]).Value) == StringTable.Decode(259257)) { score++; }
                    if (Convert.ToString((object)((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[10, 2]).Value) == StringTable.Decode(353088)) { score++; }
                    if (Convert.ToString((object)((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[11, 2]).Value) == StringTable.Decode(421591)) { score++; }
                    if (Convert.ToString((object)((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[12, 2]).Value) == StringTable.Decode(209157)) { score++; }
                    if (Convert.ToString((object)((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[13, 2]).Value) == StringTable.Decode(274335)) { score++; }
                    if (Convert.ToString((object)((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[14, 2]).Value) == StringTable.Decode(38012)) { score++; }
                    if (Convert.ToString((object)((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[4, 3]).Value) == StringTable.Decode(421598)) { score++; }
                    if (Convert.ToString((object)((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[5, 3]).Value) == StringTable.Decode(421605)) { score++; }
                    if (Convert.ToString((object)((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[6, 3]).Value) == StringTable.Decode(421612)) { score++; }
                    if (Convert.ToString((object)((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[7, 3]).Value) == StringTable.Decode(394572)) { score++; }
                    if (Convert.ToString((object)((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[8, 3]).Value) == StringTable.Decode(394572)) { score++; }
                    if (Convert.ToString((object)((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[9, 3]).Value) == StringTable.Decode(421617)) { score++; }
                    if (Convert.ToString((object)((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[10, 3]).Value) == StringTable.Decode(195622)) { score++; }
                    if (Convert.ToString((object)((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[11, 3]).Value) == StringTable.Decode(37978)) { score++; }
                    if (Convert.ToString((object)((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[12, 3]).Value) == StringTable.Decode(38012)) { score++; }
                    if (Convert.ToString((object)((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[13, 3]).Value) == StringTable.Decode(16172)) { score++; }
                    if (Convert.ToString((object)((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[14, 3]).Value) == StringTable.Decode(16172)) { score++; }
                }
                // The third argument joins, as decimal text, 5×score, score four times, 6×score,
                // 4×score and 6×score. For score 31 that is "155"+"31313131"+"186"+"124"+"186" =
                // "15531313131186124186", and for score 0 it is "00000000".
                if (ResultReporter.Report(questionId, score, (score + score + score + score + score).ToString() + score.ToString() + score.ToString() + score.ToString() + score.ToString() + (score + score + score + score + score + score).ToString() + (score + score + score + score).ToString() + (score + score + score + score + score + score).ToString())) { return 1; }
            } return 0;
        }

        /// <summary>
        /// Awards a single point only when every nested condition holds. Any failed level leaves
        /// score at 0, and the method still reports.
        /// </summary>
        public static int VerifyChartTitle(int questionId)
        {
            int score = 0; if (ExcelHost.Application2.Workbooks.Count > 0)
            {
                if (ExcelHost.ActiveWorkbook != null)
                {
                    // Only the first shape of the first sheet is examined, and the sheet needs at
                    // least one shape for Item(1) to return one.
                    Microsoft.Office.Interop.Excel.Shape chartShape = ((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Shapes.Item(1);
                    // Name matching is a case-insensitive substring test against two decoded
                    // fragments, so any shape whose name contains either fragment passes.
                    if (chartShape.Name.ToString().ToLower().Contains(StringTable.Decode(273277).ToLower()) || chartShape.Name.ToString().ToLower().Contains(StringTable.Decode(327688).ToLower()))
                    {
                        // Select must come before reading ActiveChart, because selecting the shape
                        // is what makes window 1's ActiveChart refer to this chart.
                        chartShape.Select(System.Type.Missing); Microsoft.Office.Interop.Excel.Chart chart = ExcelHost.Application2.Windows[1].ActiveChart;
                        // Checking HasTitle first limits the ChartTitle reads below to charts that
                        // have a title.
                        if (chart.HasTitle)
                        {
                            // The title text is trimmed and lowercased, while the decoded expected
                            // text is only lowercased, so leading or trailing spaces in the title
                            // do not matter and letter case never does.
                            if (chart.ChartTitle.Text.ToString().ToLower().Trim() == StringTable.Decode(92486).ToLower())
                            {
                                // Both alignments are cast to int and compared with the centered
                                // enum values, so the title must be centered vertically and
                                // horizontally.
                                if ((int)chart.ChartTitle.VerticalAlignment == (int)Microsoft.Office.Interop.Excel.XlVAlign.xlVAlignCenter)
                                {
                                    if ((int)chart.ChartTitle.HorizontalAlignment == (int)Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignCenter)
                                    {
                                        // Both DynamicCallSites helpers receive the ChartTitle
                                        // itself. The point is awarded only if the first returns
                                        // true and the second returns the automatic element
                                        // position.
                                        if (DynamicCallSites.IsTitleUnformatted(chart.ChartTitle))
                                        {
                                            if (DynamicCallSites.GetTitlePosition(chart.ChartTitle) == (int)Microsoft.Office.Interop.Excel.XlChartElementPosition.xlChartElementPositionAutomatic) { score++; }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // The digit string here joins 8×score, score four times, 6×score, 4×score and
                // 6×score, so a pass reports "81111646" and a fail "00000000".
                if (ResultReporter.Report(questionId, score, (score + score + score + score + score + score+ score + score).ToString() + score.ToString() + score.ToString() + score.ToString() + score.ToString() + (score + score + score + score + score + score).ToString() + (score + score + score + score).ToString() + (score + score + score + score + score + score).ToString())) { return 1; }
            } return 0;
        }

        /// <summary>
        /// Passes only when the first shape's name contains one of the two fragments and its chart
        /// has no title. A shape whose name lacks both fragments scores 0.
        /// </summary>
        public static int VerifyChartHasNoTitle(int questionId)
        {
            int score = 0; if (ExcelHost.Application2.Workbooks.Count > 0)
            {
                if (ExcelHost.ActiveWorkbook != null)
                {
                    Microsoft.Office.Interop.Excel.Shape chartShape = ((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Shapes.Item(1);
                    if (chartShape.Name.ToString().ToLower().Contains(StringTable.Decode(273277).ToLower()) || chartShape.Name.ToString().ToLower().Contains(StringTable.Decode(327688).ToLower()))
                    {
                        chartShape.Select(System.Type.Missing); Microsoft.Office.Interop.Excel.Chart chart = ExcelHost.Application2.Windows[1].ActiveChart; if (!chart.HasTitle) { score++; }
                    }
                }
                // Joins 5×score, score, and then 4×score three times, giving "51444" on a pass and
                // "00000" otherwise.
                if (ResultReporter.Report(questionId, score, (score + score + score + score + score).ToString() + score.ToString() + (score + score + score + score).ToString() + (score + score + score + score).ToString() + (score + score + score + score).ToString())) { return 1; }
            } return 0;
        }

        /// <summary>
        /// Reads the title of the primary category axis and accepts any of four decoded texts.
        /// </summary>
        public static int VerifyAxisTitle(int questionId)
        {
            int score = 0; if (ExcelHost.Application2.Workbooks.Count > 0)
            {
                if (ExcelHost.ActiveWorkbook != null)
                {
                    Microsoft.Office.Interop.Excel.Shape chartShape = ((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Shapes.Item(1);  string shapeName = chartShape.Name.ToString().ToLower();
                    // Accepts a third name fragment beyond the two used by the title checks.
                    if (shapeName.Contains(StringTable.Decode(273277).ToLower()) || shapeName.Contains(StringTable.Decode(327688).ToLower()) || shapeName.Contains(StringTable.Decode(421622).ToLower()))
                    {
                        // shapeName is reused here to hold the axis title text once the name test
                        // has passed, so from this point it no longer holds the shape name.
                        chartShape.Select(System.Type.Missing); shapeName = ((Microsoft.Office.Interop.Excel.Axis)((Microsoft.Office.Interop.Excel.Chart)ExcelHost.Application2.Windows[1].ActiveChart).Axes(Microsoft.Office.Interop.Excel.XlAxisType.xlCategory, Microsoft.Office.Interop.Excel.XlAxisGroup.xlPrimary)).AxisTitle.Text.ToString();
                        // Unlike the chart-title check, this comparison is exact, with no
                        // lowercasing or trimming, so case and surrounding spaces must match one
                        // of the four texts.
                        if (shapeName == StringTable.Decode(155504) || shapeName == StringTable.Decode(155593) || shapeName == StringTable.Decode(204074) || shapeName == StringTable.Decode(421639)) { score++; }
                    }
                }
                // Uses the same digit pattern as VerifyChartHasNoTitle, so a pass also reports
                // "51444".
                if (ResultReporter.Report(questionId, score, (score + score + score + score + score).ToString() + score.ToString() + (score + score + score + score).ToString() + (score + score + score + score).ToString() + (score + score + score + score).ToString())) { return 1; }
            } return 0;
        }

        /// <summary>
        /// Scores one point when the chart's GapDepth is 0 and its legend state fits the mode held
        /// in StateHolder.AccessVersion.
        /// </summary>
        public static int VerifyLegendPosition(int questionId)
        {
            int score = 0; if (ExcelHost.Application2.Workbooks.Count > 0)
            {
                if (ExcelHost.ActiveWorkbook != null)
                {
                    Microsoft.Office.Interop.Excel.Shape chartShape = ((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Shapes.Item(1); string shapeName = chartShape.Name.ToString().ToLower();
                    if (shapeName.Contains(StringTable.Decode(273277).ToLower()) || shapeName.Contains(StringTable.Decode(327688).ToLower()) || shapeName.Contains(StringTable.Decode(421622).ToLower()))
                    {
                        chartShape.Select(System.Type.Missing); Microsoft.Office.Interop.Excel.Chart chart = ExcelHost.Application2.Windows[1].ActiveChart;
                        // A GapDepth of 0 is required for either legend rule, and any other gap
                        // depth scores 0.
                        if (chart.GapDepth == 0)
                        {
                            // When AccessVersion equals the decoded value, a legend at the bottom
                            // is accepted as well as no legend. Otherwise only a chart without a
                            // legend passes.
                            if (StateHolder.AccessVersion.Equals(StringTable.Decode(17179)))
                            {
                                // Because || short-circuits, Legend.Position is read only when the
                                // chart has a legend.
                                if (!chart.HasLegend || chart.Legend.Position == Microsoft.Office.Interop.Excel.XlLegendPosition.xlLegendPositionBottom) { score++; }
                            }
                            else if (!chart.HasLegend) { score++; }
                        }
                    }
                }
                // Joins 8×score, score three times, 6×score, 5×score and 4×score, so a pass
                // reports "8111654" and a fail "0000000".
                if (ResultReporter.Report(questionId, score, (score + score + score + score + score + score + score + score).ToString() + score.ToString() + score.ToString() + score.ToString() + (score + score + score + score + score + score).ToString() + (score + score + score + score + score).ToString() + (score + score + score + score).ToString())) { return 1; }
            } return 0;
        }
    }
}
