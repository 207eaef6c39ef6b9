/*
 * Runs four checks on an open Excel workbook through Office interop. Each check reads fixed places
 * on the first worksheet and counts how many conditions hold. Three of the checks choose their
 * expected texts from StringTable.Decode by StateHolder.AccessVersion, so that value has to be set
 * before they run. Each method turns its count into a score string and passes rule number, count
 * and string to ResultReporter.Report. It returns 1 only when a workbook is open and Report
 * returns true, and 0 otherwise. The title check reads the first workbook in the collection, while
 * the other three read the active workbook.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Data;
using System.Drawing;
using Excel = Microsoft.Office.Interop.Excel;
using System.Windows.Forms;
using System.Reflection;
using Task = System.Threading.Tasks.Task;


namespace Validation
{
    partial class WorkbookValidator
    {
        /// <summary>
        /// Checks that the first worksheet's name and one of its cells carry an expected title,
        /// using a different decoded text and matching style for each variant and flag combination.
        /// At most one branch of the main chain adds to the count, and the fallback below only runs
        /// when the count is still zero, so the count ends at 0 or 1.
        /// </summary>
        public static int ValidateSheetTitle(int ruleNumber)
        {
            // Initialize runs before any workbook access. None of the other checks here calls it.
            MaintenanceRunner.Initialize();
            int matches = 0;
            string value = "";
            // With no workbook open nothing is read or reported, and the method returns 0.
            if (ExcelHost.Application2.Workbooks.Count > 0)
            {
                try
                {
                    // Only the first variant splits further by the ExtendedCheck flags. The other
                    // named variants use one decoded text each.
                    if (StateHolder.AccessVersion == StringTable.Decode(1986))
                    {
                        // Exact match: the sheet name and B2, both lowercased, must each equal the
                        // same decoded text. B2 is trimmed before comparing but the name is not.
                        if (ExtendedCheckOne)
                        {
                            value = ((Excel.Worksheet)((Excel.Workbook)ExcelHost.Application2.Workbooks[1]).Sheets[1]).Name;
                            if (value.ToLower() == StringTable.Decode(364321))
                            {
                                // If B2 is empty, Value is null and ToString throws. The catch
                                // below absorbs this, the count stays 0 and the fallback check
                                // runs.
                                value = ((Excel.Range)((Excel.Worksheet)((Excel.Workbook)ExcelHost.Application2.Workbooks[1]).Sheets[1]).Cells[2, 2]).Value.ToString().ToLower();
                                if (value.Trim() == StringTable.Decode(364321))
                                {
                                    matches = matches + 1;
                                }
                            }
                        }
                        else if (ExtendedCheckTwo || ExtendedCheckThree || ExtendedCheckFour)
                        {
                            // Looser match: the name only has to contain the decoded text, and B2
                            // may contain either of the two texts used in this variant.
                            value = ((Excel.Worksheet)((Excel.Workbook)ExcelHost.Application2.Workbooks[1]).Sheets[1]).Name.ToLower();
                            if (value.Contains(StringTable.Decode(364350)))
                            {
                                value = ((Excel.Range)((Excel.Worksheet)((Excel.Workbook)ExcelHost.Application2.Workbooks[1]).Sheets[1]).Cells[2, 2]).Value.ToString().Trim().ToLower();
                                if (value.Contains(StringTable.Decode(364350)) || value.Contains(StringTable.Decode(364321)))
                                {
                                    matches = matches + 1;
                                }
                            }
                        }
                        else if (MaintenanceRunner.StrComp(((Excel.Worksheet)((Excel.Workbook)ExcelHost.Application2.Workbooks[1]).Sheets[1]).Name, StringTable.Decode(364383), 1) == 0)
                        {
                            if (MaintenanceRunner.StrComp(((Excel.Range)((Excel.Worksheet)((Excel.Workbook)ExcelHost.Application2.Workbooks[1]).Sheets[1]).Cells[6, 12]).Value.ToString().Trim(), StringTable.Decode(364383), 1) == 0 || MaintenanceRunner.StrComp(((Excel.Range)((Excel.Worksheet)((Excel.Workbook)ExcelHost.Application2.Workbooks[1]).Sheets[1]).Cells[2, 2]).Value.ToString().Trim(), StringTable.Decode(364383), 1) == 0)
                            {
                                matches = matches + 1;
                            }
                        }
                    }
                    else if (StateHolder.AccessVersion == StringTable.Decode(17179))
                    {
                        value = ((Excel.Worksheet)((Excel.Workbook)ExcelHost.Application2.Workbooks[1]).Sheets[1]).Name.ToLower();
                        if (value.Contains(StringTable.Decode(364416)))
                        {
                            value = ((Excel.Range)((Excel.Worksheet)((Excel.Workbook)ExcelHost.Application2.Workbooks[1]).Sheets[1]).Cells[2, 2]).Value.ToString().Trim().ToLower();
                            if (value.Contains(StringTable.Decode(364416)))
                            {
                                matches = matches + 1;
                            }
                        }
                    }
                    else if (StateHolder.AccessVersion == StringTable.Decode(2012))
                    {
                        value = ((Excel.Worksheet)((Excel.Workbook)ExcelHost.Application2.Workbooks[1]).Sheets[1]).Name.ToLower();
                        if (value.Contains(StringTable.Decode(364449)))
                        {
                            value = ((Excel.Range)((Excel.Worksheet)((Excel.Workbook)ExcelHost.Application2.Workbooks[1]).Sheets[1]).Cells[2, 2]).Value.ToString().Trim().ToLower();
                            if (value.Contains(StringTable.Decode(364449)))
                            {
                                matches = matches + 1;
                            }
                        }
                    }
                    else if (ExtendedCheckOne)
                    {
                        value = ((Excel.Worksheet)((Excel.Workbook)ExcelHost.Application2.Workbooks[1]).Sheets[1]).Name;
                        if (value.ToLower() == StringTable.Decode(364462))
                        {
                            value = ((Excel.Range)((Excel.Worksheet)((Excel.Workbook)ExcelHost.Application2.Workbooks[1]).Sheets[1]).Cells[2, 2]).Value.ToString().ToLower();
                            if (value.Trim() == StringTable.Decode(364462))
                            {
                                matches = matches + 1;
                            }
                        }
                    }
                    else if (ExtendedCheckTwo || ExtendedCheckThree || ExtendedCheckFour)
                    {
                        value = ((Excel.Worksheet)((Excel.Workbook)ExcelHost.Application2.Workbooks[1]).Sheets[1]).Name.ToLower();
                        if (value.Contains(StringTable.Decode(364462)))
                        {
                            value = ((Excel.Range)((Excel.Worksheet)((Excel.Workbook)ExcelHost.Application2.Workbooks[1]).Sheets[1]).Cells[2, 2]).Value.ToString().Trim().ToLower();
                            if (value.Contains(StringTable.Decode(364462)))
                            {
                                matches = matches + 1;
                            }
                        }
                    }
                    else if (MaintenanceRunner.StrComp(((Excel.Worksheet)((Excel.Workbook)ExcelHost.Application2.Workbooks[1]).Sheets[1]).Name, StringTable.Decode(364491), 1) == 0)
                    {
                        if (MaintenanceRunner.StrComp(((Excel.Range)((Excel.Worksheet)((Excel.Workbook)ExcelHost.Application2.Workbooks[1]).Sheets[1]).Cells[6, 12]).Value.ToString().Trim(), StringTable.Decode(364491), 1) == 0 || MaintenanceRunner.StrComp(((Excel.Range)((Excel.Worksheet)((Excel.Workbook)ExcelHost.Application2.Workbooks[1]).Sheets[1]).Cells[2, 2]).Value.ToString().Trim(), StringTable.Decode(364491), 1) == 0)
                        {
                            matches = matches + 1;
                        }
                    }
                }
                catch { }
                // Runs when no branch matched or when an exception cut the main chain short. It
                // retries the StrComp test for every variant. For a variant that has already
                // reached the last branch, this repeats the same test.
                if (matches == 0)
                {
                    try
                    {
                        if (MaintenanceRunner.StrComp(((Excel.Worksheet)((Excel.Workbook)ExcelHost.Application2.Workbooks[1]).Sheets[1]).Name, StringTable.Decode(364491), 1) == 0)
                        {
                            if (MaintenanceRunner.StrComp(((Excel.Range)((Excel.Worksheet)((Excel.Workbook)ExcelHost.Application2.Workbooks[1]).Sheets[1]).Cells[6, 12]).Value.ToString().Trim(), StringTable.Decode(364491), 1) == 0 || MaintenanceRunner.StrComp(((Excel.Range)((Excel.Worksheet)((Excel.Workbook)ExcelHost.Application2.Workbooks[1]).Sheets[1]).Cells[2, 2]).Value.ToString().Trim(), StringTable.Decode(364491), 1) == 0)
                            {
                                matches = matches + 1;
                            }
                        }
                    }
                    catch { }
                }
                // The score string is twice the count: a count of 1 gives "2", and a count of 0
                // gives "0".
                if (ResultReporter.Report(ruleNumber, matches, (matches + matches).ToString().Trim()))
                {
                    return 1;
                }
            }
            return 0;
        }

        /// <summary>
        /// Checks that E3 on the first sheet of the active workbook holds the expected label and
        /// has no borders or fill. It also requires automatic font colour and matching Bold and
        /// Italic values. All conditions must hold for the count to reach 1.
        /// </summary>
        public static int ValidateCellFormatting(int ruleNumber)
        {
            int matches = 0;
            string value = "";
            if (ExcelHost.Application2.Workbooks.Count > 0)
            {
                if (ExcelHost.ActiveWorkbook != null)
                {
                    // Maps each variant to its expected E3 label, and two variants share one
                    // label. A variant missing from the map makes the indexer below throw, and
                    // nothing catches it.
                    Dictionary<string, string> labels = new Dictionary<string, string>();
                    labels.Add(StringTable.Decode(1986), StringTable.Decode(352772));
                    labels.Add(StringTable.Decode(36425), StringTable.Decode(352719));
                    labels.Add(StringTable.Decode(2416), StringTable.Decode(352719));
                    labels.Add(StringTable.Decode(17179), StringTable.Decode(364526));
                    labels.Add(StringTable.Decode(2012), StringTable.Decode(364559));

                    // An empty E3 gives a null Value, which reads as an empty string. Unlike the
                    // title check, this method has no catch.
                    value = Convert.ToString((object)((Excel.Range)((Excel.Worksheet)((Excel.Workbook)ExcelHost.ActiveWorkbook).Sheets[1]).Cells[3, 5]).Value);
                    // Equals is case-sensitive and E3 is not trimmed, so stray spaces or different
                    // case fail the check.
                    if (labels[StateHolder.AccessVersion].Equals(value))
                    {
                        // The four numeric border indices 1 to 4 are tested first and then both
                        // diagonals. Each one must have no line style.
                        if ((int)((Excel.Range)((Excel.Worksheet)((Excel.Workbook)ExcelHost.ActiveWorkbook).Sheets[1]).Cells[3, 5]).Borders[(Excel.XlBordersIndex)1].LineStyle == (int)Excel.XlLineStyle.xlLineStyleNone)
                        {
                            if ((int)((Excel.Range)((Excel.Worksheet)((Excel.Workbook)ExcelHost.ActiveWorkbook).Sheets[1]).Cells[3, 5]).Borders[(Excel.XlBordersIndex)2].LineStyle == (int)Excel.XlLineStyle.xlLineStyleNone)
                            {
                                if ((int)((Excel.Range)((Excel.Worksheet)((Excel.Workbook)ExcelHost.ActiveWorkbook).Sheets[1]).Cells[3, 5]).Borders[(Excel.XlBordersIndex)3].LineStyle == (int)Excel.XlLineStyle.xlLineStyleNone)
                                {
                                    if ((int)((Excel.Range)((Excel.Worksheet)((Excel.Workbook)ExcelHost.ActiveWorkbook).Sheets[1]).Cells[3, 5]).Borders[(Excel.XlBordersIndex)4].LineStyle == (int)Excel.XlLineStyle.xlLineStyleNone)
                                    {
                                        if ((int)((Excel.Range)((Excel.Worksheet)((Excel.Workbook)ExcelHost.ActiveWorkbook).Sheets[1]).Cells[3, 5]).Borders[Excel.XlBordersIndex.xlDiagonalDown].LineStyle == (int)Excel.XlLineStyle.xlLineStyleNone)
                                        {
                                            if ((int)((Excel.Range)((Excel.Worksheet)((Excel.Workbook)ExcelHost.ActiveWorkbook).Sheets[1]).Cells[3, 5]).Borders[Excel.XlBordersIndex.xlDiagonalUp].LineStyle == (int)Excel.XlLineStyle.xlLineStyleNone)
                                            {
                                                // Fill must have no colour index at all. Any set
                                                // fill colour fails.
                                                if ((int)((Excel.Range)((Excel.Worksheet)((Excel.Workbook)ExcelHost.ActiveWorkbook).Sheets[1]).Cells[3, 5]).Interior.ColorIndex == (int)Excel.XlColorIndex.xlColorIndexNone)
                                                {
                                                    // Font colour must be automatic rather than a
                                                    // specific colour index.
                                                    if ((int)((Excel.Range)((Excel.Worksheet)((Excel.Workbook)ExcelHost.ActiveWorkbook).Sheets[1]).Cells[3, 5]).Font.ColorIndex == (int)Excel.XlColorIndex.xlColorIndexAutomatic)
                                                    {
                                                        // Bold and Italic are turned into lowercased strings
                                                        // and compared with the same decoded text, so both
                                                        // must give the same string form.
                                                        if (((Excel.Range)((Excel.Worksheet)((Excel.Workbook)ExcelHost.ActiveWorkbook).Sheets[1]).Cells[3, 5]).Font.Bold.ToString().ToLower() == StringTable.Decode(22598).ToLower())
                                                        {
                                                            if (((Excel.Range)((Excel.Worksheet)((Excel.Workbook)ExcelHost.ActiveWorkbook).Sheets[1]).Cells[3, 5]).Font.Italic.ToString().ToLower() == StringTable.Decode(22598).ToLower())
                                                            {
                                                                // Reached only when every condition above holds, so
                                                                // the count is either 0 or 1.
                                                                matches = matches + 1;
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // The score string is eleven times the count: 1 gives "11", and 0 gives "0".
                    if (ResultReporter.Report(ruleNumber, matches, (matches + matches + matches + matches + matches + matches + matches + matches + matches + matches + matches).ToString().Trim()))
                    {
                        return 1;
                    }
                }
            }
            return 0;
        }

        /// <summary>
        /// Checks the first chart on the first sheet for mixed series types: the first series must
        /// not be a clustered column, and the second must be one.
        /// </summary>
        public static int ValidateChartTypes(int ruleNumber)
        {
            int matches = 0;
            int chartType = 0;
            if (ExcelHost.Application2.Workbooks.Count > 0)
            {
                if (ExcelHost.ActiveWorkbook != null)
                {
                    ((Excel.Worksheet)((Excel.Workbook)ExcelHost.ActiveWorkbook).Sheets[1]).Select(System.Type.Missing);
                    ((Excel.Worksheet)((Excel.Workbook)ExcelHost.ActiveWorkbook).Sheets[1]).Shapes.Item(1).Select(System.Type.Missing);
                    // The sheet and then its first shape are selected first so that window 1 has
                    // an active chart to read. Without a shape or chart, these calls or the series
                    // reads throw, because this method has no catch.
                    Excel.Chart chart = ExcelHost.Application2.Windows[1].ActiveChart;
                    // A first series that is not a clustered column scores 1. Series 2 is only
                    // read after that passes.
                    if (((Excel.Series)((Excel.Chart)chart).SeriesCollection(1)).ChartType != Excel.XlChartType.xlColumnClustered)
                    {
                        matches = matches + 1;
                        // A second series that is a clustered column raises the count to 2.
                        if (((Excel.Series)((Excel.Chart)chart).SeriesCollection(2)).ChartType == Excel.XlChartType.xlColumnClustered)
                        {
                            // chartType keeps the second series' numeric type only when both
                            // conditions hold, so it is either 0 or the value of
                            // xlColumnClustered.
                            chartType = (int)((Excel.Series)((Excel.Chart)chart).SeriesCollection(2)).ChartType;
                            matches = matches + 1;
                        }
                    }
                    // Unlike the other checks, the score string here is the recorded chart type,
                    // not a multiple of the count.
                    if (ResultReporter.Report(ruleNumber, matches, chartType.ToString().Trim()))
                    {
                        return 1;
                    }
                }
            }
            return 0;
        }

        /// <summary>
        /// Reads the comment on K9 (row 9, column 11) and checks its text per variant. A cell with
        /// no comment gives a null Comment, which is read as empty text.
        /// </summary>
        public static int ValidateCellComment(int ruleNumber)
        {
            int matches = 0;
            string value = "";
            if (ExcelHost.Application2.Workbooks.Count > 0)
            {
                if (ExcelHost.ActiveWorkbook != null)
                {
                    // K9 is read from the first sheet of the active workbook.
                    Excel.Comment comment = ((Excel.Range)((Excel.Worksheet)((Excel.Workbook)ExcelHost.ActiveWorkbook).Sheets[1]).Cells[9, 11]).Comment;
                    value = comment == null ? "" : comment.Text(System.Type.Missing, System.Type.Missing, System.Type.Missing).ToString();
                    // Line breaks and two further decoded strings are removed before trimming and
                    // lowercasing. This makes a comment typed over several lines compare the same
                    // as one typed on a single line.
                    value = value.Replace(System.Environment.NewLine, "").Replace(StringTable.Decode(204112), "").Replace(StringTable.Decode(204115), "").Trim().ToLower();

                    // The first variant needs the whole cleaned text to equal the decoded text,
                    // ignoring case. Other variants only need the text to contain theirs.
                    if (StateHolder.AccessVersion == StringTable.Decode(1986))
                    {
                        if (string.Compare(value, StringTable.Decode(364600), true) == 0)
                        {
                            matches = matches + 1;
                        }
                    }
                    else if (StateHolder.AccessVersion == StringTable.Decode(17179))
                    {
                        if (value.Contains(StringTable.Decode(364655)))
                        {
                            matches = matches + 1;
                        }
                    }
                    else
                    {
                        // Every variant other than the two named above shares this single expected
                        // text.
                        if (value.Contains(StringTable.Decode(364702)))
                        {
                            matches = matches + 1;
                        }
                    }
                    // The score string is four times the count: 1 gives "4", and 0 gives "0".
                    if (ResultReporter.Report(ruleNumber, matches, (matches + matches + matches + matches).ToString().Trim()))
                    {
                        return 1;
                    }
                }
            }
            return 0;
        }
    }

}
