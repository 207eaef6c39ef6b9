/*
 * Scores an Excel workbook assignment by reading the active workbook through Excel interop and
 * adding one point per requirement met. Each point is also logged with
 * Diagnostics2.FindingRecorder.Record under the question id and an item number from 1 to 25.
 * Checks run sheet by sheet in a fixed order and share the running total d, the reusable flag e,
 * the counters and the range variables g, i and q. Near the end the workbook is saved and closed
 * and Excel quits, so the file package can be extracted into an emptied application-data subfolder
 * for a document-property check. Nearly every check has its own empty catch, so a failing check
 * only withholds its point, and the total goes to ResultReporter.Report with a derived string.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using System.Reflection;

namespace Validation
{
    partial class WorkbookValidator
    {
        /// <summary>
        /// Returns the number of items earned, or the score stored at
        /// DynamicBinder.Entries[StateHolder.ResultIndex] when ResultReporter.Report returns true.
        /// Along the way it closes the active workbook, quits Excel and deletes the output workbook
        /// files from StateHolder.OutputFolder.
        /// </summary>
        public static int ScoreWorkbook(int questionId)
        {
            // Running point total, where each satisfied item adds exactly one, so the highest
            // possible value is 25.
            int d = 0; 
            // Reused flag whose meaning changes from check to check. At first it marks item 1 as
            // already given; later it marks a failed or found condition, and it is reset before
            // each new use.
            bool e = false;
            // Set when item 22 is earned on its first attempt, so the fallback check near the end
            // cannot add the same item a second time.
            bool k = false;
            String v = null;
            // Passed for the optional interop arguments of calls such as Comment.Text and
            // Workbook.Close.
            Object r = System.Reflection.Missing.Value;
            // g is the cell under test and i is the intermediate it is copied from; q holds the
            // second cell when two cells are compared.
            Microsoft.Office.Interop.Excel.Range g = null, i = null, q = null;
            Microsoft.Office.Interop.Excel.Workbooks x = null;
            Microsoft.Office.Interop.Excel.Worksheet s = null;
            // The extraction target is a subfolder of the roaming application-data folder. It is
            // prepared, deleted recursively and recreated so that no files from an earlier run
            // remain when the package is extracted later.
            v = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            v += "\\MotoGPAnalysis";
            MaintenanceRunner.PrepareFolder(v);
            try
            {
                // A failed delete, such as a folder in use or already absent, is ignored, and the
                // create step below still runs.
                System.IO.Directory.Delete(v, true);
            }
            catch { }
            try
            {
                System.IO.DirectoryInfo di = System.IO.Directory.CreateDirectory(v);
            }
            catch { }
            try
            {
                // Saving first makes the file on disk match the workbook being graded; this throws
                // when there is no usable active workbook.
                ExcelHost.ActiveWorkbook.Save();
            }
            catch
            {
                try
                {
                    // Fallback path: clears the handle, lets GetOpenWorkbooks fill x, and takes
                    // the first open workbook, since interop collections are indexed from 1.
                    ExcelHost.ActiveWorkbook = null;
                    GetOpenWorkbooks(ref x);
                    ExcelHost.ActiveWorkbook = x[1];
                }
                catch { }
            }
            try
            {
                // Item 1 reads an Excel application option rather than workbook content. e records
                // that the item was given, so the second read later cannot count it twice.
                if (ExcelHost.Application2.ErrorCheckingOptions.EmptyCellReferences)
                {
                    Diagnostics2.FindingRecorder.Record(questionId, 1, true);
                    d++;
                    e = true;
                }
            }
            catch { }
            try
            {
                // Worksheets are addressed by position, so reordering the workbook's sheets moves
                // every check onto a different sheet.
                s = ExcelHost.ActiveWorkbook.Worksheets[5];
                // First attempt at item 22: cell F3 of the fifth sheet (row 3, column 6) must make
                // CheckCell return 0. The fallback near the end tries G6 on the same sheet.
                i = s.Cells[3, 6];
                g = i;
                if (CheckCell(true, g) == 0)
                {
                    d++;
                    Diagnostics2.FindingRecorder.Record(questionId, 22, true);
                    k = true;
                }
            }
            catch
            {
            }
            try
            {
                // Second chance for item 1, taken only when the first read did not award it, so
                // the item counts at most once.
                if (e == false)
                {
                    try
                    {
                        if (ExcelHost.Application2.ErrorCheckingOptions.EmptyCellReferences)
                        {
                            Diagnostics2.FindingRecorder.Record(questionId, 1, true);
                            d++;
                        }
                    }
                    catch { }
                }
                e = false;
                s = ExcelHost.ActiveWorkbook.Worksheets[1]; 
                try
                {
                    // Item 3: the interior color of the "Note" cell style, turned into text and
                    // parsed as a double, must equal one exact value. A missing style throws and
                    // gives no point.
                    if (Double.Parse(ExcelHost.ActiveWorkbook.Styles["Note"].Interior.Color.ToString()) == 49407) 
                    {
                        d++;
                        Diagnostics2.FindingRecorder.Record(questionId, 3, true);
                    }
                }
                catch
                {
                }
                try
                {
                    i = s.Cells[1, 1];
                    g = i;
                    // Item 4 is awarded when A1 of the first sheet carries no comment at all.
                    if (g.Comment == null)
                    {
                        d++;
                        Diagnostics2.FindingRecorder.Record(questionId, 4, true);
                    }
                }
                catch
                {
                }
                try
                {
                    i = s.Cells[28, 2];
                    g = i;
                    // Item 5 depends on StateHolder.AccessVersion. For the empty version the
                    // trimmed, lower-cased comment of B28 must end with the phrase without a final
                    // period, so a text ending in "rider(s)." fails. The "_DEV" version needs the
                    // period, and any other version never earns the item.
                    if (StateHolder.AccessVersion.Equals(""))
                    {
                        if (g.Comment != null)
                        {
                            if (g.Comment.Text(r, r, r).Trim().ToLower().EndsWith("include any top-line rider(s)"))
                            {
                                d++;
                                Diagnostics2.FindingRecorder.Record(questionId, 5, true);
                            }
                        }
                    }
                    if (StateHolder.AccessVersion.Equals("_DEV"))
                    {
                        if (g.Comment != null)
                        {
                            if (g.Comment.Text(r, r, r).Trim().ToLower().EndsWith("include any top-line rider(s)."))
                            {
                                d++;
                                Diagnostics2.FindingRecorder.Record(questionId, 5, true);
                            }
                        }
                    }
                }
                catch
                {
                }
                // matchCount is shared by several later checks and is set back to zero before each
                // one.
                int matchCount = 0;
                e = false;
                // Item 6 scans A4:A27. The first italic cell sets e and ends the scan, and the
                // point is given only when no cell in the range is italic. A cell whose font read
                // or bool cast throws is skipped and so counts as not italic.
                for (int row = 4; row <= 27; row++)
                {
                    try
                    {
                        i = s.Cells[row, 1];
                        g = i;
                        if ((bool)g.Font.Italic)
                        {
                            e = true;
                            break;
                        }
                    }
                    catch
                    {
                    }
                }
                if (e == false)
                {
                    d++;
                    Diagnostics2.FindingRecorder.Record(questionId, 6, true);
                }
                matchCount = 0;
                // Item 7 needs all 24 cells C4:C27 to carry one of the listed formats; any miss or
                // exception leaves matchCount below 24.
                for (int row = 4; row <= 27; row++)
                {
                    try
                    {
                        i = s.Cells[row, 3];
                        g = i;
                        // The format is lower-cased before comparing, so "MM:SS.000" also matches.
                        // Six exact spellings are accepted.
                        if (g.NumberFormat.ToString().ToLower().Equals("mm:ss.000")
                            || g.NumberFormat.ToString().ToLower().Equals("[mm]:ss.000")
                            || g.NumberFormat.ToString().ToLower().Equals("mm.ss.000")
                            || g.NumberFormat.ToString().ToLower().Equals("mm:ss:000")
                            || g.NumberFormat.ToString().ToLower().Equals("mm:ss.0")
                            || g.NumberFormat.ToString().ToLower().Equals("m:ss.000"))
                        {
                            matchCount = matchCount + 1;
                        }
                    }
                    catch
                    {
                    }
                }
                // 24 is the number of rows from 4 through 27 inclusive, so every cell in the range
                // must match.
                if (matchCount == 24)
                {
                    d++;
                    Diagnostics2.FindingRecorder.Record(questionId, 7, true);
                }
                s = ExcelHost.ActiveWorkbook.Worksheets[1]; 
                try
                {
                    i = s.Cells[1, 1];
                    g = i;
                    // Item 8 uses Contains, so any format holding "m:ss.000", such as
                    // "[mm]:ss.000" or "mm:ss.000", passes the first test. The second test accepts
                    // one specific four-section format.
                    if (g.NumberFormat.ToString().ToLower().Contains("m:ss.000"))
                    {
                        d++;
                        Diagnostics2.FindingRecorder.Record(questionId, 8, true);
                    }
                    else if (g.NumberFormat.ToString().ToLower().Contains("mm:ss.0;-m:ss.0;-;@"))
                    {
                        d++;
                        Diagnostics2.FindingRecorder.Record(questionId, 8, true);
                    }
                }
                catch
                {
                }
                // Items 9 to 12 use the second sheet. matchCount and secondMatchCount serve items
                // 9 and 10 here and are reset for items 11 and 12.
                s = ExcelHost.ActiveWorkbook.Worksheets[2]; 
                matchCount = 0;
                int secondMatchCount = 0;
                e = false;
                // Steps by two over rows 4 to 42, giving 20 pairs (H3,H4), (H5,H6) and so on up to
                // (H41,H42), with g as the upper cell and q as the lower one.
                for (int row = 4; row <= 43; row = row + 2)
                {
                    try
                    {
                        i = s.Cells[(row - 1), 8];
                        g = i;
                        i = s.Cells[row, 8];
                        q = i;
                        // Item 9 compares the two values as strings with CompareTo, not as
                        // numbers. For example, "1:52.3" against "1:49.8" compares greater, so
                        // that pair counts. A pair with an empty value throws and is skipped.
                        if (g.Value.ToString().CompareTo(q.Value.ToString()) > 0)
                        {
                            matchCount = matchCount + 1;
                        }
                        Microsoft.Office.Interop.Excel.ColorScale func = null;
                        try
                        {
                            // Item 10 looks only at the first format condition of the upper cell
                            // in each pair. A condition that is not a color scale fails the cast,
                            // and the inner catch skips it without undoing the item 9 count.
                            func = (Microsoft.Office.Interop.Excel.ColorScale)g.FormatConditions[1];
                            // Both func.Type and the criteria count must be 3, and the three
                            // criteria must carry the required color indexes in this order.
                            if (func.Type == 3)
                            {
                                if (func.ColorScaleCriteria.Count == 3)
                                {
                                    if (func.ColorScaleCriteria[1].FormatColor.ColorIndex.Equals((Microsoft.Office.Interop.Excel.XlColorIndex)42))
                                    {
                                        if (func.ColorScaleCriteria[2].FormatColor.ColorIndex.Equals((Microsoft.Office.Interop.Excel.XlColorIndex)2))
                                        {
                                            if (func.ColorScaleCriteria[3].FormatColor.ColorIndex.Equals((Microsoft.Office.Interop.Excel.XlColorIndex)38))
                                            {
                                                secondMatchCount = secondMatchCount + 1;
                                            }
                                        }
                                    }
                                }
                            }                                                            
                        }
                        catch
                        { }
                    }
                    catch
                    {
                    }
                }
                // The count must be exactly 18, so 19 or 20 qualifying pairs also give no point.
                // Item 10 needs exactly 20, meaning every upper cell qualifies.
                if (matchCount == 18)
                {
                    d++;
                    Diagnostics2.FindingRecorder.Record(questionId, 9, true);
                }
                if (secondMatchCount == 20)
                {
                    d++;
                    Diagnostics2.FindingRecorder.Record(questionId, 10, true);
                }
                e = false;
                matchCount = 0;
                secondMatchCount = 0;
                // Item 11 needs two matching controls counted in matchCount and exactly one in secondMatchCount; item
                // 12 needs at least one spinner linked to H30 or H31 with range 1 to 200.
                IEnumerator shapeEnumerator = s.Shapes.GetEnumerator();
                // Shapes of the second sheet are enumerated one at a time. A shape that throws on
                // any property read is skipped on its own without stopping the loop.
                Microsoft.Office.Interop.Excel.Shape shape;                
                while (shapeEnumerator.MoveNext())
                {
                    shape = (Microsoft.Office.Interop.Excel.Shape)shapeEnumerator.Current;
                    try
                    {
                        if (shape.FormControlType == Microsoft.Office.Interop.Excel.XlFormControl.xlGroupBox)
                        {
                            // A group box counts toward item 11 only with this exact,
                            // case-sensitive alternative text.
                            if (shape.AlternativeText.Equals("# of Races"))
                            {
                                matchCount = matchCount + 1;
                            }
                        }
                        else if (shape.FormControlType == Microsoft.Office.Interop.Excel.XlFormControl.xlOptionButton)
                        {
                            // Option buttons count only when linked to B30 or B31, and which
                            // alternative text counts toward matchCount or secondMatchCount depends on AccessVersion.
                            if (shape.ControlFormat.LinkedCell.Equals("$B$30") || shape.ControlFormat.LinkedCell.Equals("$B$31"))
                            {
                                // For the empty version, a "padding" button adds to matchCount and
                                // either rider name adds to secondMatchCount. For example, one
                                // qualifying group box, one "padding" button and one "rider limit"
                                // button give 2 and 1, which earns item 11.
                                if (StateHolder.AccessVersion.Equals(""))
                                {
                                    if (shape.AlternativeText.ToLower().Equals("padding"))
                                    {
                                        matchCount = matchCount + 1;
                                    }
                                    else if (shape.AlternativeText.ToLower().Equals("rider limit") || shape.AlternativeText.ToLower().Equals("rider window"))
                                    {
                                        secondMatchCount = secondMatchCount + 1;
                                    }
                                }
                                else if (StateHolder.AccessVersion.Equals("_DEV"))
                                {
                                    if (shape.AlternativeText.ToLower().Equals("rider limit"))
                                    {
                                        matchCount = matchCount + 1;
                                    }
                                    else if (shape.AlternativeText.ToLower().Equals("rider window"))
                                    {
                                        secondMatchCount = secondMatchCount + 1;
                                    }
                                }
                            }
                        }
                        else if (shape.FormControlType == Microsoft.Office.Interop.Excel.XlFormControl.xlSpinner)
                        {
                            // Item 12 accepts a spinner linked to H30 or H31 with a maximum of 200
                            // and a minimum of 1. One such spinner is enough, and e stays set even
                            // if other spinners differ.
                            if (shape.ControlFormat.LinkedCell.Equals("$H$30") || shape.ControlFormat.LinkedCell.Equals("$H$31"))
                            {
                                if (shape.ControlFormat.Max == 200)
                                {
                                    if (shape.ControlFormat.Min == 1)
                                    {
                                        e = true;
                                    }
                                }
                            }
                        }
                    }
                    catch
                    {
                    }
                }
                if (matchCount == 2 && secondMatchCount == 1)
                {
                    d++;
                    Diagnostics2.FindingRecorder.Record(questionId, 11, true);
                }
                if (e)
                {
                    d++;
                    Diagnostics2.FindingRecorder.Record(questionId, 12, true);
                }
                s = ExcelHost.ActiveWorkbook.Worksheets[3]; 
                try
                {
                    i = s.Cells[19, 2];
                    g = i;
                    // Items 13 to 16 test only how the formula in B19:B22 of the third sheet
                    // begins, so its arguments are never checked. For example, "=SUMIFS(" also
                    // starts with "=SUMIF" and passes item 14.
                    if (g.Formula.ToString().StartsWith("=VLOOKUP("))
                    {
                        d++;
                        Diagnostics2.FindingRecorder.Record(questionId, 13, true);
                    }
                }
                catch
                {
                }
                try
                {
                    i = s.Cells[20, 2];
                    g = i;
                    if (g.Formula.ToString().StartsWith("=SUMIF"))
                    {
                        d++;
                        Diagnostics2.FindingRecorder.Record(questionId, 14, true);
                    }
                }
                catch
                {
                }
                try
                {
                    i = s.Cells[21, 2];
                    g = i;
                    if (g.Formula.ToString().StartsWith("=LOOKUP"))
                    {
                        d++;
                        Diagnostics2.FindingRecorder.Record(questionId, 15, true);
                    }
                }
                catch
                {
                }
                try
                {
                    i = s.Cells[22, 2];
                    g = i;
                    if (g.Formula.ToString().StartsWith("=INDEX"))
                    {
                        d++;
                        Diagnostics2.FindingRecorder.Record(questionId, 16, true);
                    }
                }
                catch
                {
                }
                s = ExcelHost.ActiveWorkbook.Worksheets[4]; 
                e = false;
                try
                {
                    // Item 17: E3:E5 of the fourth sheet must hold exactly "=SUM(Dn:Fn)" for its
                    // own row, e.g. "=SUM(D4:F4)" in row 4. The match is exact and case-sensitive,
                    // so added spaces or lower-case letters fail.
                    for (int row = 3; row <= 5; row++)
                    {
                        i = s.Cells[row, 5];
                        g = i;
                        if (g.Formula.ToString() != "=SUM(D" + row.ToString() + ":F" + row.ToString() + ")")
                        {
                            e = true;
                            break;
                        }
                    }
                }
                catch
                {
                }
                if (e == false)
                {
                    d++; 
                    Diagnostics2.FindingRecorder.Record(questionId, 17, true);
                }
                e = false;
                try
                {
                    // Item 18 checks F21:F24. Rows 21 and 22 must read exactly
                    // =IF(F21=SUM(G21:I21),"PASS","FAIL") with their own row number. Rows 23 and
                    // 24 need the same formula with "INCORRECT" as the last argument.
                    for (int row = 21; row <= 24; row++)
                    {
                        i = s.Cells[row, 6];
                        g = i;
                        if (row < 23)
                        {
                            if (g.Formula.ToString() != "=IF(F" + row.ToString() + "=" + "SUM(G" + row.ToString() + ":I" + row.ToString() + "),\"PASS\",\"FAIL\")")
                            {
                                e = true;
                                break;
                            }
                        }
                        else if (row >= 23)
                        {
                            if (g.Formula.ToString() != "=IF(F" + row.ToString() + "=" + "SUM(G" + row.ToString() + ":I" + row.ToString() + "),\"PASS\",\"INCORRECT\")")
                            {
                                e = true;
                                break;
                            }
                        }
                    }
                }
                catch
                {
                }
                if (e == false)
                {
                    d++; 
                    Diagnostics2.FindingRecorder.Record(questionId, 18, true);
                }
                s = ExcelHost.ActiveWorkbook.Worksheets[5]; 
                try
                {
                    matchCount = 0;
                    e = false;
                    // Item 19 is earned when the fifth sheet has no scenarios, or has some but
                    // none with the version's required median-mix name; finding that name clears
                    // e.
                    Microsoft.Office.Interop.Excel.Scenarios scenarios = (Microsoft.Office.Interop.Excel.Scenarios)s.Scenarios(Missing.Value);
                    if (scenarios.Count > 0)
                    {
                        e = true;
                        IEnumerator scenarioEnumerator = scenarios.GetEnumerator();
                        while (scenarioEnumerator.MoveNext())
                        {
                            Microsoft.Office.Interop.Excel.Scenario scenario;
                            scenario = (Microsoft.Office.Interop.Excel.Scenario)scenarioEnumerator.Current;
                            if ((String.Compare(StateHolder.AccessVersion, "") == 0 && String.Compare(scenario.Name, "Median Mix (10 races)") == 0) ||
                                (String.Compare(StateHolder.AccessVersion, "_DEV") == 0 && String.Compare(scenario.Name, "Median Mix (20 races)") == 0))
                            {
                                e = false;
                            }
                            else if ((String.Compare(StateHolder.AccessVersion, "") == 0 && String.Compare(scenario.Name, "Jordan Hale") == 0) ||
                                (String.Compare(StateHolder.AccessVersion, "_DEV") == 0 && String.Compare(scenario.Name, "Casey Morgan") == 0))
                            {
                                // Item 20 scores the scenario with a version-specific name on up
                                // to 11 counts. One is for the name, one for not being hidden, one
                                // for having four values, four for the value texts and four for
                                // the changing cells being B2, B3, B4 and B5 in order.
                                matchCount = matchCount + 1;
                                if (!scenario.Hidden)
                                {
                                    matchCount = matchCount + 1;
                                }
                                // Values are read at indexes 1 to 4 and compared as exact text, so
                                // leading zeros such as "099" must be kept.
                                Array values = (Array)scenario.Values;
                                if (values.GetLength(0) == 4)
                                {
                                    matchCount = matchCount + 1; 
                                    if (values.GetValue(1).ToString().Equals("Ant"))
                                    {
                                        matchCount = matchCount + 1;
                                    }
                                    if (values.GetValue(2).ToString().Equals("099"))
                                    {
                                        matchCount = matchCount + 1;
                                    }
                                    if (values.GetValue(3).ToString().Equals("025"))
                                    {
                                        matchCount = matchCount + 1;
                                    }
                                    if (values.GetValue(4).ToString().Equals("041"))
                                    {
                                        matchCount = matchCount + 1;
                                    }
                                    // Cells[n, Missing] takes the n-th cell of the changing range,
                                    // which must be at row n+1 in column 2.
                                    g = scenario.ChangingCells.Cells[1, Missing.Value];
                                    if (g.Row == 2)
                                    {
                                        if (g.Column == 2)
                                        {
                                            matchCount = matchCount + 1; 
                                        }
                                    }
                                    g = scenario.ChangingCells.Cells[2, Missing.Value];
                                    if (g.Row == 3)
                                    {
                                        if (g.Column == 2)
                                        {
                                            matchCount = matchCount + 1; 
                                        }
                                    }
                                    g = scenario.ChangingCells.Cells[3, Missing.Value];
                                    if (g.Row == 4)
                                    {
                                        if (g.Column == 2)
                                        {
                                            matchCount = matchCount + 1; 
                                        }
                                    }
                                    g = scenario.ChangingCells.Cells[4, Missing.Value];
                                    if (g.Row == 5)
                                    {
                                        if (g.Column == 2)
                                        {
                                            matchCount = matchCount + 1; 
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        e = true;
                    }
                }
                catch
                {
                }
                if (e)
                {
                    d++; 
                    Diagnostics2.FindingRecorder.Record(questionId, 19, true);
                }
                // Only a full 11 earns item 20. If two scenarios carry the required name, both add
                // to the same counter, so the total can pass 11 and miss the item.
                if (matchCount == 11)
                {
                    d++; 
                    Diagnostics2.FindingRecorder.Record(questionId, 20, true);
                }
                try
                {
                    e = false;
                    // Item 21 checks F2:F5 of the fifth sheet with exact, case-sensitive matches,
                    // unlike item 7. The empty version accepts "m:ss.000" or "[mm]:ss.000"; "_DEV"
                    // accepts only the latter.
                    for (int row = 2; row <= 5; row++)
                    {
                        i = s.Cells[row, 6];
                        g = i;
                        if (StateHolder.AccessVersion.Equals(""))
                        {
                            if (!g.NumberFormat.ToString().Equals("m:ss.000"))
                            {
                                if (!g.NumberFormat.ToString().Equals("[mm]:ss.000"))
                                {
                                    e = true;
                                    break;
                                }
                            }
                        }
                        if (StateHolder.AccessVersion.Equals("_DEV"))
                        {
                            if (!g.NumberFormat.ToString().Equals("[mm]:ss.000"))
                            {
                                e = true;
                                break;
                            }
                        }
                    }
                }
                catch
                {
                }
                if (e == false)
                {
                    d++; 
                    Diagnostics2.FindingRecorder.Record(questionId, 21, true);
                }
                // Fallback for item 22 on G6 of the fifth sheet, skipped when F3 has already
                // earned it.
                if (k == false)
                {
                    try
                    {
                        i = s.Cells[6, 7];
                        g = i;
                        if (CheckCell(true, g) == 0)
                        {
                            d++;
                            Diagnostics2.FindingRecorder.Record(questionId, 22, true);
                        }
                    }
                    catch
                    {
                    }
                }
                s = ExcelHost.ActiveWorkbook.Worksheets[6]; 
                try
                {
                    // Item 23 needs a pivot table, a chart in the sixth sheet's first shape, and
                    // at least two chart series; if any of these lookups throws, no point is
                    // given. The first series fill must equal one of three RGB colors, converted
                    // by ColorTranslator.ToOle to Excel's color integer.
                    Microsoft.Office.Interop.Excel.PivotTable f = (Microsoft.Office.Interop.Excel.PivotTable)s.PivotTables(1);
                    Microsoft.Office.Interop.Excel.Chart chart = s.Shapes.Item(1).Chart;
                    Microsoft.Office.Interop.Excel.Series firstSeries = (Microsoft.Office.Interop.Excel.Series)chart.SeriesCollection(1);
                    Microsoft.Office.Interop.Excel.Series secondSeries = (Microsoft.Office.Interop.Excel.Series)chart.SeriesCollection(2);
                    if (firstSeries.Format.Fill.ForeColor.RGB == System.Drawing.ColorTranslator.ToOle(Color.FromArgb(69, 169, 227)) || (firstSeries.Format.Fill.ForeColor.RGB == System.Drawing.ColorTranslator.ToOle(Color.FromArgb(241, 140, 85)) || firstSeries.Format.Fill.ForeColor.RGB == System.Drawing.ColorTranslator.ToOle(Color.FromArgb(0, 157, 217))))
                    {
                        d++; 
                        Diagnostics2.FindingRecorder.Record(questionId, 23, true);
                    }
                }
                catch { }
                try
                {
                    IEnumerator chartShapeEnumerator = s.Shapes.GetEnumerator();
                    while (chartShapeEnumerator.MoveNext())
                    {
                        Microsoft.Office.Interop.Excel.Shape chartShape;
                        chartShape = (Microsoft.Office.Interop.Excel.Shape)chartShapeEnumerator.Current;
                        try
                        {
                            // HasChart is an Office tri-state in which -1 means true. Item 24
                            // reads the first trendline of each chart's first series. The first
                            // chart with a third-order polynomial trendline that forecasts 2
                            // periods forward earns the point and ends the scan.
                            if ((int)chartShape.HasChart == -1)
                            {
                                Microsoft.Office.Interop.Excel.Trendline trendline = (Microsoft.Office.Interop.Excel.Trendline)((Microsoft.Office.Interop.Excel.Series)chartShape.Chart.SeriesCollection(1)).Trendlines(1);
                                if (trendline.Type == Microsoft.Office.Interop.Excel.XlTrendlineType.xlPolynomial)
                                {
                                    if (trendline.Order == 3)
                                    {
                                        if (trendline.Forward2 == 2.00)
                                        {
                                            d++; 
                                            Diagnostics2.FindingRecorder.Record(questionId, 24, true);
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                        catch { }
                    }
                }
                catch
                { }
                e = false;
                // Item 25: each of F30:F34 on the sixth sheet must match one of four
                // IFNA(INDEX(...)) formulas using the row's own H cell, e.g.
                // =IFNA(INDEX($F$2:$F$41,H30),"-") in row 30. This loop has no try of its own, so
                // a throw here lands in the outer catch and skips item 2 and the file deletion
                // below.
                for (int row = 30; row <= 34; row++)
                {
                    i = s.Cells[row, 6];
                    g = i;
                    if (g.Formula.ToString() != "=IFNA(INDEX($F$2:$F$41,H" + row.ToString() + "),\"-\")")
                    {
                        if (g.Formula.ToString() != "=IFNA(INDEX($B$2:$B$41,H" + row.ToString() + "),\"-\")")
                        {
                            if (g.Formula.ToString() != "=IFNA(INDEX($F$2:$F$27,H" + row.ToString() + "),\"-\")")
                            {
                                if (g.Formula.ToString() != "=IFNA(INDEX($B$2:$B$27,H" + row.ToString() + "),\"-\")")
                                {
                                    e = true;
                                    break;
                                }
                            }
                        }
                    }
                }
                if (e == false)
                {
                    d++; 
                    Diagnostics2.FindingRecorder.Record(questionId, 25, true);
                }
                matchCount = 0;
                try
                {
                    // With XmlResolver set to null, loading app.xml resolves no external
                    // resources.
                    System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
                    doc.XmlResolver = null;
                    // Saved again so the package extracted below holds the current state. The
                    // close then passes false for SaveChanges, since the file is already on disk.
                    ExcelHost.ActiveWorkbook.Save();
                    // The .xlsx name is tried first; if no such file exists, the macro-enabled
                    // .xlsm name is used instead.
                    String path = StateHolder.OutputFolder + "\\MotoGP_Webscrape.xlsx";
                    if (!System.IO.File.Exists(path))
                    {
                        path = StateHolder.OutputFolder + "\\MotoGP_Webscrape.xlsm";
                    }
                    ExcelHost.ActiveWorkbook.Close(false , r, r);
                    // Excel quits and the thread waits one second before MemoryCleaner.Refresh and
                    // extraction. After this point no check may use ExcelHost.
                    ExcelHost.Application2.Quit();
                    System.Threading.Thread.Sleep(1000);
                    MemoryCleaner.Refresh();
                    try
                    {
                        // docProps\app.xml is the extended-properties part of an Office Open XML
                        // package, holding elements such as Company, Template and Manager.
                        if (DynamicCallSites.ExtractPackage(path, v))
                        {
                            doc.LoadXml(System.IO.File.ReadAllText(v + "\\docProps\\app.xml"));
                            try
                            {
                                System.Xml.XmlNodeList nodeList = doc.GetElementsByTagName("Company");
                                // Item 2 needs all three property checks to pass; matchCount counts them
                                // and any missing node throws into the inner catch, so no point is
                                // given.
                                if (nodeList[0].InnerText == "Airstar" || nodeList[0].InnerText == "Cross Media Partners")
                                {
                                    matchCount++;
                                }
                                nodeList = doc.GetElementsByTagName("Template");
                                // The Template and Manager checks pass on any text other than the
                                // one default value compared here.
                                if (nodeList[0].InnerText != "Normal.dotm")
                                {
                                    matchCount++;
                                }
                                nodeList = doc.GetElementsByTagName("Manager");
                                if (nodeList[0].InnerText != "Normal.dotm")
                                {
                                    matchCount++;
                                }
                                if (matchCount == 3)
                                {
                                    Diagnostics2.FindingRecorder.Record(questionId, 2, true);
                                    d++; 
                                }
                            }
                            catch { }
                        }
                    }
                    catch
                    {
                    }
                }
                catch
                {
                }
                // Both output files are deleted whichever one was graded, so the next run starts
                // without them.
                if (System.IO.File.Exists(StateHolder.OutputFolder + "\\MotoGP_Webscrape.xlsx"))
                {
                    System.IO.File.Delete(StateHolder.OutputFolder + "\\MotoGP_Webscrape.xlsx");
                }
                if (System.IO.File.Exists(StateHolder.OutputFolder + "\\MotoGP_Webscrape.xlsm"))
                {
                    System.IO.File.Delete(StateHolder.OutputFolder + "\\MotoGP_Webscrape.xlsm");
                }
            }
            catch
            {
            }
            // The third argument is d + d^2 + d^4 + d^7 as text, e.g. d = 3 gives 3 + 9 + 81 +
            // 2187 = 2280, and d = 0 gives "0". This is int arithmetic, so in the default
            // unchecked context it wraps once d reaches 22, because 22^7 = 2,494,357,888 exceeds
            // int.MaxValue.
            if (ResultReporter.Report(questionId, d, ((d * d) + d + ((d * d) * (d * d)) + ((d * d) * (d * d) * (d * d) * d)).ToString().Trim()))
            {
                // When Report returns true, the returned score comes from DynamicBinder.Entries at
                // StateHolder.ResultIndex instead of the local count.
                d = DynamicBinder.Entries[StateHolder.ResultIndex].Score; 
                return d;
            }
            // Otherwise the raw count of earned items is returned, which is at most 25.
            return d; 
        }
    }
}
