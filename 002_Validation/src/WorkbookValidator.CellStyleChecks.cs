/*
 * Scores how closely the active workbook in the Excel host matches expected formatting, with each
 * public method checking one task. Every method first needs at least one open workbook and a
 * non-null active workbook; otherwise it returns 0 without reporting anything. It then reads
 * properties of fixed cells on sheet 1, or of the first shape on sheet 2, turns each property into
 * a string and compares it with a value from StringTable.Decode, adding one to a local count for
 * each match. The count and a derived text go to ResultReporter.Report, and a true result makes
 * the method return 1. ValidateCellStyles and ValidateChartFill also read StateHolder.ChartType,
 * which changes which checks apply.
 */
using Microsoft.Office.Interop.Excel;
using System;
using System.Windows;
using System.Management;
using System.Windows.Controls;
using System.Linq;

namespace Validation
{
    partial class WorkbookValidator
    {
    /// <summary>
    /// Checks font colour, fill colour, fill pattern and emptiness for a column of five cells, for
    /// up to 20 matches; each check is independent, so a partial match still adds to the count.
    /// </summary>
    public static int ValidateCellStyles(int taskNumber)
    {
            int count = 0;
            int row = 0;
            int col = 0;
            if (ExcelHost.Application2.Workbooks.Count > 0)
                if (ExcelHost.ActiveWorkbook != null)
                {
                    count = 0;
                    // row and col are offsets. With row 6 and col 4, Cells[1 + row, col] is row 7,
                    // column 4 (D7), and the checks run down to Cells[5 + row, col], which is D11.
                    row = 0 + 6;
                    col = 1 + 3;
                    // Each comparison uses the ToString form of the COM property value, so a
                    // decoded string must equal that text exactly; a numerically equal colour in
                    // another text form would not count.
                    if (ExcelHost.ActiveWorkbook.Sheets[1].Cells[1 + row, col].Font.Color.ToString() == StringTable.Decode(279416))
                    {
                        count += 1;
                    };
                    if (ExcelHost.ActiveWorkbook.Sheets[1].Cells[2 + row, col].Font.Color.ToString() == StringTable.Decode(351789))
                    {
                        count += 1;
                    };
                    if (ExcelHost.ActiveWorkbook.Sheets[1].Cells[3 + row, col].Font.Color.ToString() == StringTable.Decode(351800))
                    {
                        count += 1;
                    };
                    if (ExcelHost.ActiveWorkbook.Sheets[1].Cells[4 + row, col].Font.Color.ToString() == StringTable.Decode(16172))
                    {
                        count += 1;
                    };
                    // These checks repeat the first four cells for fill colour and then fill
                    // pattern; the fifth cell is handled separately below because its pattern
                    // colour is checked too.
                    if (ExcelHost.ActiveWorkbook.Sheets[1].Cells[1 + row, col].Interior.Color.ToString() == StringTable.Decode(351800))
                    {
                        count += 1;
                    };
                    if (ExcelHost.ActiveWorkbook.Sheets[1].Cells[2 + row, col].Interior.Color.ToString() == StringTable.Decode(351834))
                    {
                        count += 1;
                    };
                    if (ExcelHost.ActiveWorkbook.Sheets[1].Cells[3 + row, col].Interior.Color.ToString() == StringTable.Decode(16172))
                    {
                        count += 1;
                    };
                    if (ExcelHost.ActiveWorkbook.Sheets[1].Cells[4 + row, col].Interior.Color.ToString() == StringTable.Decode(351896))
                    {
                        count += 1;
                    };
                    if (ExcelHost.ActiveWorkbook.Sheets[1].Cells[1 + row, col].Interior.Pattern.ToString() == StringTable.Decode(351885))
                    {
                        count += 1;
                    };
                    if (ExcelHost.ActiveWorkbook.Sheets[1].Cells[2 + row, col].Interior.Pattern.ToString() == StringTable.Decode(16461))
                    {
                        count += 1;
                    };
                    if (ExcelHost.ActiveWorkbook.Sheets[1].Cells[3 + row, col].Interior.Pattern.ToString() == StringTable.Decode(16461))
                    {
                        count += 1;
                    };
                    if (ExcelHost.ActiveWorkbook.Sheets[1].Cells[4 + row, col].Interior.Pattern.ToString() == StringTable.Decode(16461))
                    {
                        count += 1;
                    };
                    // When StateHolder.ChartType is 10001 this check and the pattern colour check
                    // below always count as matched.
                    if (ExcelHost.ActiveWorkbook.Sheets[1].Cells[5 + row, col].Interior.Pattern.ToString() == StringTable.Decode(326905)
                        || 10001 == StateHolder.ChartType)
                    {
                        count += 1;
                    };
                    if (ExcelHost.ActiveWorkbook.Sheets[1].Cells[5 + row, col].Interior.Color.ToString() == StringTable.Decode(351800))
                    {
                        count += 1;
                    };
                    if (ExcelHost.ActiveWorkbook.Sheets[1].Cells[5 + row, col].Interior.PatternColor.ToString() == StringTable.Decode(351896)
                        || 10001 == StateHolder.ChartType)
                    {
                        count += 1;
                    };
                    // Value is null for a cell with nothing in it, so these five checks count each
                    // cell that was left empty.
                    if (ExcelHost.ActiveWorkbook.Sheets[1].Cells[1 + row, col].Value == null)
                    {
                        count += 1;
                    };
                    if (ExcelHost.ActiveWorkbook.Sheets[1].Cells[2 + row, col].Value == null)
                    {
                        count += 1;
                    };
                    if (ExcelHost.ActiveWorkbook.Sheets[1].Cells[3 + row, col].Value == null)
                    {
                        count += 1;
                    };
                    if (ExcelHost.ActiveWorkbook.Sheets[1].Cells[4 + row, col].Value == null)
                    {
                        count += 1;
                    };
                    if (ExcelHost.ActiveWorkbook.Sheets[1].Cells[5 + row, col].Value == null)
                    {
                        count += 1;
                    };
                    // The third argument is twice the count as text, so a full score of 20 is
                    // reported as "40" and a count of 13 as "26".
                    if (ResultReporter.Report(taskNumber, count, (count + count).ToString().Trim()))
                    {
                        return 1;
                    };
                }
            return 0;
    }

    /// <summary>
    /// Checks the horizontal and vertical alignment of A1 to A4 on sheet 1, two checks per cell,
    /// for up to 8 matches.
    /// </summary>
    public static int ValidateCellAlignments(int taskNumber)
    {
            int count = 0;
            if (ExcelHost.Application2.Workbooks.Count > 0)
                if (ExcelHost.ActiveWorkbook != null)
                {
                    count = 0;
                    // The first index is the row, so Cells[1 + 0, 1 + 0] is A1 and the checks step
                    // down column A to Cells[3 + 1, 1 + 0], which is A4.
                    if (ExcelHost.ActiveWorkbook.Sheets[1].Cells[1 + 0, 1 + 0].HorizontalAlignment.ToString() == StringTable.Decode(271945))
                    {
                        count += 1;
                    };
                    if (ExcelHost.ActiveWorkbook.Sheets[1].Cells[1 + 0, 1 + 0].VerticalAlignment.ToString() == StringTable.Decode(271945))
                    {
                        count += 1;
                    };
                    if (ExcelHost.ActiveWorkbook.Sheets[1].Cells[1 + 1, 1 + 0].HorizontalAlignment.ToString() == StringTable.Decode(351913))
                    {
                        count += 1;
                    };
                    if (ExcelHost.ActiveWorkbook.Sheets[1].Cells[1 + 1, 1 + 0].VerticalAlignment.ToString() == StringTable.Decode(351924))
                    {
                        count += 1;
                    };
                    if (ExcelHost.ActiveWorkbook.Sheets[1].Cells[2 + 1, 1 + 0].HorizontalAlignment.ToString() == StringTable.Decode(351913))
                    {
                        count += 1;
                    };
                    if (ExcelHost.ActiveWorkbook.Sheets[1].Cells[2 + 1, 1 + 0].VerticalAlignment.ToString() == StringTable.Decode(271945))
                    {
                        count += 1;
                    };
                    if (ExcelHost.ActiveWorkbook.Sheets[1].Cells[3 + 1, 1 + 0].HorizontalAlignment.ToString() == StringTable.Decode(271945))
                    {
                        count += 1;
                    };
                    if (ExcelHost.ActiveWorkbook.Sheets[1].Cells[3 + 1, 1 + 0].VerticalAlignment.ToString() == StringTable.Decode(351935))
                    {
                        count += 1;
                    };
                    // The reported text is three times the count: all 8 matches give "24", and 5
                    // matches give "15".
                    if (ResultReporter.Report(taskNumber, count, (count + count + count).ToString().Trim()))
                    {
                        return 1;
                    };
                }
            return 0;
    }

    /// <summary>
    /// Scores at most 1. The reported text is a merge address or an empty string, not a number
    /// derived from the count.
    /// </summary>
    public static int ValidateHeaderMerge(int taskNumber)
    {
            int count = 0;
            String MergeCells = "";
            if (ExcelHost.Application2.Workbooks.Count > 0)
                if (ExcelHost.ActiveWorkbook != null)
                {
                    // The address is compared only when A1's MergeCells text matches and the merge
                    // area holds exactly 4 cells. If the MergeCells test passes but the area has
                    // any other size, count stays 0 and MergeCells stays empty, and the alignment
                    // fallback below is not tried.
                    if (ExcelHost.ActiveWorkbook.Sheets[1].Cells[1 + 0, 1 + 0].MergeCells.ToString() == StringTable.Decode(16464))
                    {
                        if (ExcelHost.ActiveWorkbook.Sheets[1].Cells[1 + 0, 1 + 0].MergeArea.Count == 4)
                        {
                            count = 0;
                            // get_Address with no arguments returns the address in Excel's default
                            // form; both sides are lower-cased before comparing, so letter case
                            // does not affect the result.
                            MergeCells = ExcelHost.ActiveWorkbook.Sheets[1].Cells[1 + 0, 1 + 0].MergeArea.get_Address();
                            if (MergeCells.ToLower() == StringTable.Decode(351946).ToLower())
                            {
                                count += 1;
                            };
                        }
                    }
                    else if ((ExcelHost.ActiveWorkbook.Sheets[1].Cells[1 + 0, 1 + 0].HorizontalAlignment.ToString() == StringTable.Decode(195619)) &&                                
                             (ExcelHost.ActiveWorkbook.Sheets[1].Cells[1 + 0, 1 + 1].HorizontalAlignment.ToString() == StringTable.Decode(195619)) &&                                
                             (ExcelHost.ActiveWorkbook.Sheets[1].Cells[1 + 0, 1 + 2].HorizontalAlignment.ToString() == StringTable.Decode(195619)) &&                                
                             (ExcelHost.ActiveWorkbook.Sheets[1].Cells[1 + 0, 1 + 3].HorizontalAlignment.ToString() == StringTable.Decode(195619)) &&                                
                             (ExcelHost.ActiveWorkbook.Sheets[1].Cells[1 + 0, 1 + 4].HorizontalAlignment.ToString() == StringTable.Decode(16461)))
                    {
                        // Reached only when A1's MergeCells text did not match, and A1 to D1
                        // (columns 1 to 4) share one decoded alignment value while E1 (column 5)
                        // has another. The expected address is then reported just as a matching
                        // merge would report it.
                        count += 1;
                        MergeCells = StringTable.Decode(351946);
                    };
                    // The text passed is the address read from the sheet, the expected address
                    // from the alignment branch, or an empty string when neither test passed.
                    if (ResultReporter.Report(taskNumber, count, (MergeCells).ToString().Trim()))
                    {
                        return 1;
                    };
                }
            return 0;
    }

    /// <summary>
    /// Reads the text orientation of A1 to A4 on sheet 1, one check per cell, for up to 4 matches,
    /// and reports twice the count, so a full result gives "8".
    /// </summary>
    public static int ValidateCellOrientations(int taskNumber)
    {
            int count = 0;
            if (ExcelHost.Application2.Workbooks.Count > 0)
                if (ExcelHost.ActiveWorkbook != null)
                {
                    count = 0;
                    if (ExcelHost.ActiveWorkbook.Sheets[1].Cells[1 + 0, 1 + 0].Orientation.ToString() == StringTable.Decode(329078))
                    {
                        count += 1;
                    };
                    if (ExcelHost.ActiveWorkbook.Sheets[1].Cells[1 + 1, 1 + 0].Orientation.ToString() == StringTable.Decode(351965))
                    {
                        count += 1;
                    };
                    if (ExcelHost.ActiveWorkbook.Sheets[1].Cells[2 + 1, 1 + 0].Orientation.ToString() == StringTable.Decode(351976))
                    {
                        count += 1;
                    };
                    if (ExcelHost.ActiveWorkbook.Sheets[1].Cells[3 + 1, 1 + 0].Orientation.ToString() == StringTable.Decode(351987))
                    {
                        count += 1;
                    };
                    if (ResultReporter.Report(taskNumber, count, (count + count).ToString().Trim()))
                    {
                        return 1;
                    };
                }
            return 0;
    }

    /// <summary>
    /// Scores 1 when the chart fill colour matches; where the colour is read from depends on
    /// StateHolder.ChartType.
    /// </summary>
    public static int ValidateChartFill(int taskNumber)
    {
            int count = 0;
            if (ExcelHost.Application2.Workbooks.Count > 0)
                if (ExcelHost.ActiveWorkbook != null)
                {
                    if (10001 == StateHolder.ChartType)
                    {
                        // In this branch the colour comes from the first shape's
                        // Fill.ForeColor.RGB on sheet 2, read directly with no selection, so the
                        // active sheet is left as it was.
                        if (ExcelHost.ActiveWorkbook.Sheets[2].Shapes.Item(1).Fill.ForeColor.RGB.ToString() == StringTable.Decode(279416))
                        {
                            count += 1;
                        }
                    }
                    else
                    {
                        // Selecting sheet 2 and then its first shape makes that chart the active
                        // chart, which the next line reads through the first window; without the
                        // selection ActiveChart would not refer to this chart.
                        ExcelHost.ActiveWorkbook.Sheets[2].Select();
                        // Both selections stay in effect after the method returns, so sheet 2
                        // remains the active sheet of the workbook.
                        ExcelHost.ActiveWorkbook.ActiveSheet.Shapes.Item(1).Select();
                        if (ExcelHost.Application2.Windows[1].ActiveChart.ChartArea.Interior.Color.ToString() == StringTable.Decode(279416))
                        {
                            count += 1;
                        }
                    };
                    // The count here is only 0 or 1, so the reported text is "0" or "2".
                    if (ResultReporter.Report(taskNumber, count, (count + count).ToString().Trim()))
                    {
                        return 1;
                    };
                }
            return 0;
        }
    }
}
