/*
 * Compares properties of the active Excel workbook with fixed expected values, one public method
 * per question, and hands each score to ResultReporter.Report. Each method first needs at least
 * one open workbook and a non-null ActiveWorkbook. It then reads cells, alignment, a shape or
 * chart axes from sheet 1 or sheet 2 through the shared ExcelHost and counts the matches. It
 * returns 1 only when Report returns true, and 0 otherwise. Several checks pick their expected
 * ranges by comparing StateHolder.AccessVersion with strings from StringTable.Decode, and
 * CheckShapePlacement may overwrite the shared DynamicBinder.MaxWidth before it uses it.
 */
namespace Validation
{
    using System;
    using Microsoft.Office.Interop.Excel;

    partial class WorkbookValidator
    {
        /// <summary>
        /// Reads the width of sheet 1 cell B5 and the height of cell B7, both in points, and scores
        /// 1 when the pair falls inside one of the width/height bands for the current
        /// AccessVersion. Each version uses an if/else chain, so only the first width band that
        /// matches is tested, and count ends as 0 or 1.
        /// </summary>
        public static int CheckCellDimensions(int questionNumber)
        {
            int count = 0;
            double width = (double)((Range)((Worksheet)ExcelHost.ActiveWorkbook
                .Sheets[(object)1]).Cells[(object)5, (object)2]).Width;
            double height = (double)((Range)((Worksheet)ExcelHost.ActiveWorkbook
                .Sheets[(object)1]).Cells[(object)7, (object)2]).Height;

            if (ExcelHost.Application2.Workbooks.Count > 0)
            {
                if (ExcelHost.ActiveWorkbook != null)
                {
                    // Each decoded string selects its own set of bands. A version that matches
                    // none of the three falls through to the final else branch.
                    if (StateHolder.AccessVersion == StringTable.Decode(1986))
                    {
                        // Example: width 50.5 and height 13 match this band. Width 53.8 skips to
                        // the second band and needs a height between 12.7 and 13.7.
                        if (width <= 51 && width >= 50)
                        {
                            if (height <= 13.5 && height >= 12) count++;
                        }
                        else if (width <= 54.5 && width >= 53.5)
                        {
                            if (height <= 13.7 && height >= 12.7) count++;
                        }
                        else if (width <= 53 && width >= 52)
                        {
                            if (height <= 13.5 && height >= 12.5) count++;
                        }
                    }
                    else if (StateHolder.AccessVersion == StringTable.Decode(17179))
                    {
                        // Only two width bands apply for this version. A width between 52 and 53
                        // scores nothing here, although the first version accepts it.
                        if (width <= 51 && width >= 50)
                        {
                            if (height <= 13.5 && height >= 12) count++;
                        }
                        else if (width <= 54.5 && width >= 53.5
                                  && height <= 13.7 && height >= 12.7)
                            count++;
                    }
                    else if (StateHolder.AccessVersion == StringTable.Decode(2012))
                    {
                        // Width and height are tested together, so a width between 55 and 58 with
                        // a height of 11.9 scores 0.
                        if (width <= 58 && width >= 55
                                 && height <= 13.5 && height >= 12) count++;
                    }
                    else
                    {
                        // The 54–55 band is tested first, so the later 53.5–54.5 band only catches
                        // widths from 53.5 up to just under 54. The last band only catches widths
                        // above 55 up to 55.5.
                        if (width <= 55 && width >= 54)
                        {
                            // The second height test only adds heights above 13.5 up to 13.7,
                            // because heights from 12.7 to 13.5 already passed the first test.
                            if (height <= 13.5 && height >= 12) count++;
                            else if (height <= 13.7 && height >= 12.7) count++;
                        }
                        else if (width <= 54.5 && width >= 53.5)
                        {
                            if (height <= 13.7 && height >= 12.7) count++;
                        }
                        else if (width <= 55.5 && width >= 54.5
                            && height <= 13.7 && height >= 12.7) count++;
                    }
                    // The result string is eight times count, so "8" when the size matches and "0"
                    // when it does not. Without an open workbook, Report is never called and 0 is
                    // returned.
                    if (ResultReporter.Report(questionNumber,
                        count, Convert.ToString(count
                        + count + count + count
                        + count + count + count
                        + count).Trim())) return 1;
                }
            }
            return 0;
        }

        /// <summary>
        /// Scores 1 when sheet 1 cell C7 holds the number 8, or failing that when cell D8 holds
        /// 130.
        /// </summary>
        public static int CheckSpecificCellValues(int questionNumber)
        {
            int count = 0;
            if (ExcelHost.Application2.Workbooks.Count > 0)
            {
                if (ExcelHost.ActiveWorkbook != null)
                {
                    // The cell at row 8, column 4 is only read when the value at row 7, column 3
                    // is not 8, so count never exceeds 1. A cell that is empty or holds text does
                    // not match.
                    if ((((Range)((Worksheet)ExcelHost.ActiveWorkbook
                        .Sheets[(object)1]).Cells[(object)7, (object)3]).get_Value(Type.Missing) as double?) == 8)
                        count++;
                    else if ((((Range)((Worksheet)ExcelHost.ActiveWorkbook
                        .Sheets[(object)1]).Cells[(object)8, (object)4]).get_Value(Type.Missing) as double?) == 130)
                        count++;
                    // The result string is three times count, so "3" or "0".
                    if (ResultReporter.Report(questionNumber,
                        count, Convert.ToString(count
                        + count + count).Trim())) return 1;
                }
            }
            return 0;
        }

        /// <summary>
        /// Checks the horizontal alignment of row 1 in sheet 1. A1 must be general (XlHAlign value
        /// 1), B1 through J1 must be centered across selection (value 7), and K1 must be general
        /// again.
        /// </summary>
        public static int CheckHeaderAlignment(int questionNumber)
        {
            int count = 0;
            int column = 0;
            if (ExcelHost.Application2.Workbooks.Count > 0 && ExcelHost.ActiveWorkbook != null)
            {
                // If A1 is not general, count stays 0 and Report still runs with "0".
                if ((Int32)((Range)((Worksheet)ExcelHost.ActiveWorkbook
                    .Sheets[(object)1]).Cells[(object)1, (object)1]).HorizontalAlignment == 1)
                {
                    count = 0;
                    // Columns 2 to 10 are nine cells, so count reaches 9 only when every one of
                    // them is centered across selection.
                    for (column = 2; column <= 10; column++)
                    {
                        if ((Int32)((Range)((Worksheet)ExcelHost.ActiveWorkbook
                            .Sheets[(object)1]).Cells[(object)1, (object)column]).HorizontalAlignment == 7)
                            count++;
                    }
                    // K1 is only read after all nine cells pass. Example: nine centered cells and
                    // a general K1 give count 10 and the string "30". Eight centered cells give
                    // count 8 and the string "24".
                    if (count == 9)
                        if ((Int32)((Range)((Worksheet)ExcelHost.ActiveWorkbook
                            .Sheets[(object)1]).Cells[(object)1, (object)11]).HorizontalAlignment == 1)
                            count++;
                }
                if (ResultReporter.Report(questionNumber,
                    count, Convert.ToString(count + count
                    + count).Trim())) return 1;
            }
            return 0;
        }

        /// <summary>
        /// Scores 1 when sheet 2 holds exactly one shape whose Left, Width and bottom edge (Top +
        /// Height) are each within 1 point of expected values and whose Height is below a cap. The
        /// expected values depend on AccessVersion.
        /// </summary>
        public static int CheckShapePlacement(int questionNumber)
        {
            int count = 0;
            if (ExcelHost.Application2.Workbooks.Count > 0)
            {
                if (ExcelHost.ActiveWorkbook != null)
                {
                    // This writes the shared DynamicBinder.MaxWidth, and the new value stays for
                    // any later reader. For any other ChartType, the existing MaxWidth is used as
                    // the expected bottom edge.
                    if (StateHolder.ChartType == 10000)
                        DynamicBinder.MaxWidth = 478.5;
                    if (StateHolder.AccessVersion == StringTable.Decode(1986))
                    {
                        if (((Worksheet)ExcelHost.ActiveWorkbook
                            .Sheets[(object)2]).Shapes.Count == 1)
                        {
                            // The float literals are widened to double for the comparison. A Left
                            // of 18.0 passes the 18.5 test.
                            if (Math.Abs(((Worksheet)ExcelHost.ActiveWorkbook.Sheets[(object)2]).Shapes.Item((object)1).Left - 17.25f) < 1
                                || Math.Abs(((Worksheet)ExcelHost.ActiveWorkbook.Sheets[(object)2]).Shapes.Item((object)1).Left - 18.5f) < 1)
                            {
                                // The four width targets are tried in order, and only the first
                                // one within 1 point is checked further. The height cap is 273.75
                                // for this width and 280 for the other three.
                                if (Math.Abs(((Worksheet)ExcelHost.ActiveWorkbook.Sheets[(object)2]).Shapes.Item((object)1).Width - 464.25f) < 1)
                                {
                                    // MaxWidth minus Top minus Height is the gap between the
                                    // shape's bottom edge and MaxWidth. Example: MaxWidth 478.5,
                                    // Top 210 and Height 268.2 leave 0.3, which passes, and 268.2
                                    // is below 273.75, so count becomes 1.
                                    if (Math.Abs(DynamicBinder.MaxWidth - ((Worksheet)ExcelHost.ActiveWorkbook.Sheets[(object)2]).Shapes.Item((object)1).Top - ((Worksheet)ExcelHost.ActiveWorkbook.Sheets[(object)2]).Shapes.Item((object)1).Height) < 1)
                                        if (((Worksheet)ExcelHost.ActiveWorkbook.Sheets[(object)2]).Shapes.Item((object)1).Height < 273.75f)
                                            count++;
                                }
                                else if (Math.Abs(((Worksheet)ExcelHost.ActiveWorkbook.Sheets[(object)2]).Shapes.Item((object)1).Width - 475.25f) < 1)
                                {
                                    if (Math.Abs(DynamicBinder.MaxWidth - ((Worksheet)ExcelHost.ActiveWorkbook.Sheets[(object)2]).Shapes.Item((object)1).Top - ((Worksheet)ExcelHost.ActiveWorkbook.Sheets[(object)2]).Shapes.Item((object)1).Height) < 1)
                                        if (((Worksheet)ExcelHost.ActiveWorkbook.Sheets[(object)2]).Shapes.Item((object)1).Height < 280)
                                            count++;
                                }
                                else if (Math.Abs(((Worksheet)ExcelHost.ActiveWorkbook.Sheets[(object)2]).Shapes.Item((object)1).Width - 483) < 1)
                                {
                                    if (Math.Abs(DynamicBinder.MaxWidth - ((Worksheet)ExcelHost.ActiveWorkbook.Sheets[(object)2]).Shapes.Item((object)1).Top - ((Worksheet)ExcelHost.ActiveWorkbook.Sheets[(object)2]).Shapes.Item((object)1).Height) < 1)
                                        if (((Worksheet)ExcelHost.ActiveWorkbook.Sheets[(object)2]).Shapes.Item((object)1).Height < 280)
                                            count++;
                                }
                                else if (Math.Abs(((Worksheet)ExcelHost.ActiveWorkbook.Sheets[(object)2]).Shapes.Item((object)1).Width - 493) < 1)
                                {
                                    if (Math.Abs(DynamicBinder.MaxWidth - ((Worksheet)ExcelHost.ActiveWorkbook.Sheets[(object)2]).Shapes.Item((object)1).Top - ((Worksheet)ExcelHost.ActiveWorkbook.Sheets[(object)2]).Shapes.Item((object)1).Height) < 1)
                                        if (((Worksheet)ExcelHost.ActiveWorkbook.Sheets[(object)2]).Shapes.Item((object)1).Height < 280)
                                            count++;
                                }
                            }
                        }
                    }
                    else if (StateHolder.AccessVersion == StringTable.Decode(17179))  //17179
                    {
                        if (((Worksheet)ExcelHost.ActiveWorkbook
                            .Sheets[(object)2]).Shapes.Count == 1)
                        {
                            // This version accepts a single Left of 18, a Width of 371.25 and a
                            // Height under 185.
                            if (Math.Abs(((Worksheet)ExcelHost.ActiveWorkbook.Sheets[(object)2]).Shapes.Item((object)1).Left - 18) < 1)
                            {
                                if (Math.Abs(((Worksheet)ExcelHost.ActiveWorkbook.Sheets[(object)2]).Shapes.Item((object)1).Width - 371.25) < 1)
                                {
                                    if (Math.Abs(DynamicBinder.MaxWidth - ((Worksheet)ExcelHost.ActiveWorkbook.Sheets[(object)2]).Shapes.Item((object)1).Top - ((Worksheet)ExcelHost.ActiveWorkbook.Sheets[(object)2]).Shapes.Item((object)1).Height) < 1)
                                        if (((Worksheet)ExcelHost.ActiveWorkbook.Sheets[(object)2]).Shapes.Item((object)1).Height < 185)
                                            count++;
                                }
                            }
                        }
                    }
                    else
                    {
                        // In the fallback branch, value holds the shape's Left, then its Width,
                        // then its Height. Each read replaces the previous one, so the width tests
                        // below compare against Width, not Left.
                        if (((Worksheet)ExcelHost.ActiveWorkbook.Sheets[(object)2]).Shapes.Count == 1)
                        {
                            double value =
                            ((Worksheet)ExcelHost.ActiveWorkbook.Sheets[(object)2]).Shapes.Item((object)1).Left;
                            if (Math.Abs(value - 99.75f) < 1)
                            {
                                value =
                                ((Worksheet)ExcelHost.ActiveWorkbook.Sheets[(object)2]).Shapes.Item((object)1).Width;
                                if (Math.Abs(value - 505.5) < 1)
                                {
                                    if (Math.Abs(DynamicBinder.MaxWidth - ((Worksheet)ExcelHost.ActiveWorkbook.Sheets[(object)2]).Shapes.Item((object)1).Top - ((Worksheet)ExcelHost.ActiveWorkbook.Sheets[(object)2]).Shapes.Item((object)1).Height) < 1)
                                    {
                                        value =
                                        ((Worksheet)ExcelHost.ActiveWorkbook.Sheets[(object)2]).Shapes.Item((object)1).Height;
                                        if (value < 240.75) count++;
                                    }
                                }
                                else if (Math.Abs(value - 518.25) < 1)
                                {
                                    if (Math.Abs(DynamicBinder.MaxWidth - ((Worksheet)ExcelHost.ActiveWorkbook.Sheets[(object)2]).Shapes.Item((object)1).Top - ((Worksheet)ExcelHost.ActiveWorkbook.Sheets[(object)2]).Shapes.Item((object)1).Height) < 1)
                                    {
                                        value =
                                        ((Worksheet)ExcelHost.ActiveWorkbook.Sheets[(object)2]).Shapes.Item((object)1).Height;
                                        if (value < 240.75) count++;
                                    }
                                }
                                else if (Math.Abs(value - 526.25) < 1)
                                {
                                    if (Math.Abs(DynamicBinder.MaxWidth - ((Worksheet)ExcelHost.ActiveWorkbook.Sheets[(object)2]).Shapes.Item((object)1).Top - ((Worksheet)ExcelHost.ActiveWorkbook.Sheets[(object)2]).Shapes.Item((object)1).Height) < 1)
                                    {
                                        value =
                                        ((Worksheet)ExcelHost.ActiveWorkbook.Sheets[(object)2]).Shapes.Item((object)1).Height;
                                        if (value < 240.75) count++;
                                    }
                                }
                                else if (Math.Abs(value - 105.75) < 1)
                                {
                                    if (Math.Abs(DynamicBinder.MaxWidth - ((Worksheet)ExcelHost.ActiveWorkbook.Sheets[(object)2]).Shapes.Item((object)1).Top - ((Worksheet)ExcelHost.ActiveWorkbook.Sheets[(object)2]).Shapes.Item((object)1).Height) < 1)
                                    {
                                        value =
                                        ((Worksheet)ExcelHost.ActiveWorkbook.Sheets[(object)2]).Shapes.Item((object)1).Height;
                                        if (value < 240.75) count++;
                                    }
                                }
                            }
                        }
                    }
                    // The result string passed here is the number of open workbooks, not count.
                    if (ResultReporter.Report(questionNumber,
                        count,
                        ExcelHost.Application2.Workbooks.Count.ToString().Trim())) return 1;
                }
            }
            return 0;
        }

        /// <summary>
        /// Scores 1 when sheet 2 cells E4 and E8 both hold the text returned by their
        /// StringTable.Decode calls. The value of E4 is passed as the result string only when E4
        /// matches.
        /// </summary>
        public static int CheckTextCells(int questionNumber)
        {
            int count = 0;
            string result = "";
            if (ExcelHost.Application2.Workbooks.Count > 0)
            {
                if (ExcelHost.ActiveWorkbook != null)
                {
                    // An empty cell at row 4, column 5 is read as empty text and does not match.
                    if (Convert.ToString(((Range)((Worksheet)ExcelHost.ActiveWorkbook
                        .Sheets[(object)2]).Cells[(object)4, (object)5]).get_Value(Type.Missing))
                        == StringTable.Decode(366721))
                    {
                        // result keeps E4's text even when E8 then fails, so Report can get count
                        // 0 with a non-empty string. When E4 does not match, result stays empty.
                        result =
                        ((Range)((Worksheet)ExcelHost.ActiveWorkbook
                            .Sheets[(object)2]).Cells[(object)4, (object)5]).get_Value(Type.Missing).ToString();
                        // Row 8, column 5 is only read after the first cell matches; an empty
                        // row 8 cell does not match.
                        if (Convert.ToString(((Range)((Worksheet)ExcelHost.ActiveWorkbook
                            .Sheets[(object)2]).Cells[(object)8, (object)5]).get_Value(Type.Missing))
                                    == StringTable.Decode(366730))
                            count++;
                    }
                    if (ResultReporter.Report(questionNumber,
                        count, result.ToString().Trim())) return 1;
                }
            }
            return 0;
        }

        /// <summary>
        /// Counts the axes of the chart reached by selecting sheet 1 and its first shape. The
        /// category axis (XlAxisType 1) in the primary group (XlAxisGroup 1) scores 1, and a
        /// primary value axis (type 2) then adds 1.
        /// </summary>
        public static int CheckChartAxes(int questionNumber)
        {
            int count = 0;
            string result = "";
            if (ExcelHost.Application2.Workbooks.Count > 0)
            {
                if (ExcelHost.ActiveWorkbook != null)
                {
                    ((_Worksheet)ExcelHost.ActiveWorkbook
                        .Sheets[(object)1]).Select(Type.Missing);
                    // With no shapes on sheet 1, only the sheet is selected.
                    if (((Worksheet)ExcelHost.ActiveWorkbook
                        .Sheets[(object)1]).Shapes.Count > 0)
                        ((Worksheet)ExcelHost.ActiveWorkbook
                            .Sheets[(object)1]).Shapes.Item((object)1).Select(Type.Missing);
                    // The chart is taken from the first window's ActiveChart, so the sheet and
                    // shape selections above must run first; without them ActiveChart can be null
                    // and no axis is counted.
                    Chart chart = ExcelHost.Application2.Windows[(object)1].ActiveChart;

                    // The value axis is only checked once the category axis exists, so a chart
                    // with only a value axis scores 0.
                    if (chart != null && (bool)chart.get_HasAxis((object)1, (object)1))
                    {
                        count++;
                        if ((bool)chart.get_HasAxis((object)2, (object)1))
                        {
                            // Converting a true bool to a string gives "True". That is the only
                            // non-empty result this method passes, and only when both axes exist.
                            result = ((bool)chart.get_HasAxis((object)2, (object)1)).ToString();
                            count++;
                        }
                    }
                    if (ResultReporter.Report(questionNumber,
                        count, result.ToString().Trim())) return 1;
                }
            }
            return 0;
        }
    }
}
