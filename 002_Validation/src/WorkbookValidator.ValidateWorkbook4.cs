/*
 * Scores one task by opening Excel workbooks and comparing their contents, formats, charts and
 * related files against expected values, returning the number of points earned. It picks a sheet
 * name and file stem from StateHolder.AccessVersion, looks for matching workbooks among those
 * GetOpenWorkbooks reports, starts Excel or opens files from StateHolder.DatabasePath where they
 * are missing, and keeps them in the shared ExcelHost fields. Each check after setup runs in its
 * own try/catch, so a failing COM call forfeits only that check's point; a passing check adds to
 * points and calls FindingRecorder.Record with the task index and a check number. The working
 * workbook is checked first, then closed, and ExcelHost.ActiveWorkbook is repointed to the source
 * workbook for the later checks before the total goes to ResultReporter.Report.
 */
using System;
using System.Net.Http;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using System.Windows.Forms;
using System.Security.Policy;
using System.Linq;
using System.Reflection;
using System.Windows.Markup;
using ADODB;
using Word = Microsoft.Office.Interop.Word;
using Excel = Microsoft.Office.Interop.Excel;
using PowerPoint = Microsoft.Office.Interop.PowerPoint;
using System.Drawing;
using System.IO;
using System.Media;

namespace Validation
{
    partial class WorkbookValidator
    {
        /// <summary>
        /// Check number 7 can add two points, so the total may exceed the count of distinct check
        /// numbers; when ResultReporter.Report returns true, the value returned is the Score stored
        /// in DynamicBinder.Entries at StateHolder.ResultIndex rather than this local total.
        /// </summary>
        public static int ValidateWorkbook4(int taskIndex)
        {
            int points = 0;
            // Both names stay empty when AccessVersion matches neither decoded value; the name
            // matching and path building below then work with the decoded suffixes alone.
            string sheetName = "";
            string fileName = "";

            if (StateHolder.AccessVersion == StringTable.Decode(1986))
            {
                sheetName = StringTable.Decode(371772);
                fileName = StringTable.Decode(345674);
            }
            else if (StateHolder.AccessVersion == StringTable.Decode(36425))
            {
                sheetName = StringTable.Decode(371783);
                fileName = StringTable.Decode(345687);
            }

            // Clearing the shared ExcelHost fields keeps workbooks from an earlier call from being
            // reused, and the null tests below depend on it to decide what still has to be opened.
            ExcelHost.ActiveWorkbook = null;
            ExcelHost.SourceWorkbook = null;
            ExcelHost.Application2 = null;
            Excel.Workbooks workbooks = null;

            // The collection is filled by reference; if it comes back null, reading Count throws,
            // the outer catch skips all of the opening steps, and checks that touch a null
            // workbook fail inside their own catch.
            GetOpenWorkbooks(ref workbooks);

            try
            {
                if (workbooks.Count > 0)
                {
                    // Files opened later go through this same Application, so they land in the
                    // Excel instance that already holds the open workbooks.
                    ExcelHost.Application2 = workbooks.Application;

                    foreach (Excel.Workbook workbook in workbooks)
                    {
                        // Names are compared lower-cased and by containment of the stem plus a
                        // suffix; if several open workbooks match, the last one enumerated is kept
                        // because the assignment is not guarded.
                        if (workbook.Name.ToLower().Contains(fileName.ToLower() + StringTable.Decode(38012)))
                        {
                            ExcelHost.SourceWorkbook = workbook;
                        }

                        if (workbook.Name.ToLower().Contains(fileName.ToLower() + StringTable.Decode(16461)))
                        {
                            ExcelHost.ActiveWorkbook = workbook;
                        }
                    }
                }

                try
                {
                    // The named process is closed, memory refreshed and a 1000 ms wait taken only
                    // when no workbook and no Excel application were found, just before a fresh
                    // instance is started.
                    if (ExcelHost.ActiveWorkbook == null && ExcelHost.SourceWorkbook == null && ExcelHost.Application2 == null)
                    {
                        bool processClosed = MaintenanceRunner.CloseProcess(StringTable.Decode(338012));
                        MemoryCleaner.Refresh();
                        MaintenanceRunner.Wait(1000);
                    }
                }
                catch { }


                // StartApplication is expected to set Application2; if it stays null, the Open
                // calls below throw and are swallowed, leaving the workbooks null.
                if (ExcelHost.Application2 == null)
                {
                    ExcelHost.StartApplication();
                }

                if (ExcelHost.ActiveWorkbook == null)
                {
                    try
                    {
                        // The seventh argument of Workbooks.Open, IgnoreReadOnlyRecommended, is
                        // true here, so opening does not stop at the read-only-recommended prompt,
                        // while the flag itself can still be read by check 15.
                        ExcelHost.ActiveWorkbook = ExcelHost.Application2.Workbooks.Open(StateHolder.DatabasePath + StringTable.Decode(80699) + fileName + StringTable.Decode(371794), false, Type.Missing, Type.Missing, Type.Missing, Type.Missing, true, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                    }
                    catch { }
                }

                if (ExcelHost.SourceWorkbook == null)
                {
                    try
                    {
                        // The source workbook is opened with every option except UpdateLinks left
                        // at its default, from the same folder and stem as the working workbook
                        // but with a different suffix.
                        ExcelHost.SourceWorkbook = ExcelHost.Application2.Workbooks.Open(StateHolder.DatabasePath + StringTable.Decode(80699) + fileName + StringTable.Decode(371807), false, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                    }
                    catch { }
                }
            }
            catch { }

            try
            {
                // This block sits outside the outer try, so a null Application2 makes the Open
                // throw here and check 1 simply earns nothing.
                ExcelHost.ReferenceWorkbook = ExcelHost.Application2.Workbooks.Open(StateHolder.DatabasePath + StringTable.Decode(371820), Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);

                // Check 1 compares the font name of one range on the reference workbook's first
                // sheet; Sheets is 1-based in Excel, so index 1 is the first sheet.
                if (((Excel.Worksheet)ExcelHost.ReferenceWorkbook.Sheets[1]).get_Range(StringTable.Decode(365989), Type.Missing).Font.Name.ToString() == StringTable.Decode(133709))
                {
                    points += 1;
                    Diagnostics2.FindingRecorder.Record(taskIndex, 1, true);
                }

                ExcelHost.ReferenceWorkbook.Close(Type.Missing, Type.Missing, Type.Missing);
            }
            catch { }

            try
            {
                // Check 2 is all-or-nothing: the first sheet's font must match the same expected
                // name as check 1, the workbook must have exactly 4 sheets, and a formula on the
                // second sheet must match exactly.
                if (((Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).get_Range(StringTable.Decode(323819), Type.Missing).Font.Name.ToString() == StringTable.Decode(133709))
                {
                    if (ExcelHost.ActiveWorkbook.Sheets.Count == 4)
                    {
                        if (((Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[2]).get_Range(StringTable.Decode(371869), Type.Missing).Formula.ToString() == StringTable.Decode(352748))
                        {
                            points += 1;
                            Diagnostics2.FindingRecorder.Record(taskIndex, 2, true);
                        }
                    }
                }
            }
            catch { }

            try
            {
                // Check 3 needs exactly one connection, which must be of XML map type, and at
                // least one defined name containing the decoded text; the break keeps several
                // matching names from adding more than one point.
                if (ExcelHost.ActiveWorkbook.Connections.Count == 1)
                {
                    if (ExcelHost.ActiveWorkbook.Connections[1].Type == Excel.XlConnectionType.xlConnectionTypeXMLMAP)
                    {
                        foreach (Excel.Name name in ExcelHost.ActiveWorkbook.Names)
                        {
                            if (name.Name.Contains(StringTable.Decode(371874)))
                            {
                                points += 1;
                                Diagnostics2.FindingRecorder.Record(taskIndex, 3, true);
                                break;
                            }
                        }
                    }
                }
            }
            catch { }

            try
            {
                // Check 4 reads D7 through D10 (rows 7 to 10, column 4) on the first sheet; each
                // formula must equal a prefix, the file stem, a separator, the sheet name and one
                // of two accepted suffixes for that row, and all four rows must match to earn the
                // single point.
                if (((Excel.Range)((Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[7, 4]).Formula.ToString() == (StringTable.Decode(195966) + fileName + StringTable.Decode(371897) + sheetName + StringTable.Decode(371912)) ||
                    ((Excel.Range)((Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[7, 4]).Formula.ToString() == (StringTable.Decode(195966) + fileName + StringTable.Decode(371897) + sheetName + StringTable.Decode(371921)))
                {
                    if (((Excel.Range)((Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[8, 4]).Formula.ToString() == (StringTable.Decode(195966) + fileName + StringTable.Decode(371897) + sheetName + StringTable.Decode(371932)) ||
                        ((Excel.Range)((Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[8, 4]).Formula.ToString() == (StringTable.Decode(195966) + fileName + StringTable.Decode(371897) + sheetName + StringTable.Decode(371941)))
                    {
                        if (((Excel.Range)((Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[9, 4]).Formula.ToString() == (StringTable.Decode(195966) + fileName + StringTable.Decode(371897) + sheetName + StringTable.Decode(371952)) ||
                            ((Excel.Range)((Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[9, 4]).Formula.ToString() == (StringTable.Decode(195966) + fileName + StringTable.Decode(371897) + sheetName + StringTable.Decode(371961)))
                        {
                            if (((Excel.Range)((Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[10, 4]).Formula.ToString() == (StringTable.Decode(195966) + fileName + StringTable.Decode(371897) + sheetName + StringTable.Decode(371972)) ||
                            ((Excel.Range)((Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[10, 4]).Formula.ToString() == (StringTable.Decode(195966) + fileName + StringTable.Decode(371897) + sheetName + StringTable.Decode(371983)))
                            {
                                points += 1;
                                Diagnostics2.FindingRecorder.Record(taskIndex, 4, true);
                            }
                        }
                    }
                }
            }
            catch { }

            try
            {
                // Check 5 compares, as text, the font size of the same named style in the working
                // and the source workbook; if either workbook is null, the access throws and no
                // point is given.
                if (ExcelHost.ActiveWorkbook.Styles[StringTable.Decode(92486)].Font.Size.ToString() == ExcelHost.SourceWorkbook.Styles[StringTable.Decode(92486)].Font.Size.ToString())
                {
                    points += 1;
                    Diagnostics2.FindingRecorder.Record(taskIndex, 5, true);
                }
            }
            catch { }

            try
            {
                // Check 6 reads a value from a key whose path embeds StateHolder.OfficeVersion,
                // honouring the UseSecureMode flag; only a read value of exactly 1 earns the
                // point.
                int value = RegistryHelper.ReadValue(StringTable.Decode(93165) + StateHolder.OfficeVersion + StringTable.Decode(371996), StringTable.Decode(228508), StateHolder.UseSecureMode);
                bool exists = RegistryHelper.ValueExists(StringTable.Decode(93165) + StateHolder.OfficeVersion + StringTable.Decode(371996), StringTable.Decode(228508), StateHolder.UseSecureMode);

                if (value == 1)
                {
                    points += 1;
                    Diagnostics2.FindingRecorder.Record(taskIndex, 6, true);
                }
            }
            catch { }

            try
            {
                // Check 7 looks for two files in OutputFolder; each one found is deleted and earns
                // its own point under the same check number, so at most two points come from here
                // and a later run will not find them again.
                if (System.IO.File.Exists(StateHolder.OutputFolder + StringTable.Decode(372027)) == true)
                {
                    System.IO.File.Delete(StateHolder.OutputFolder + StringTable.Decode(372027));
                    points += 1;
                    Diagnostics2.FindingRecorder.Record(taskIndex, 7, true);
                }

                // Both files share one try, so if deleting the first one throws, the second file
                // is not looked at.
                if (System.IO.File.Exists(StateHolder.OutputFolder + StringTable.Decode(372146)) == true)
                {
                    System.IO.File.Delete(StateHolder.OutputFolder + StringTable.Decode(372146));
                    points += 1;
                    Diagnostics2.FindingRecorder.Record(taskIndex, 7, true);
                }
            }
            catch { }

            try
            {
                // Check 8 follows the same find, delete and score pattern for one file under
                // DatabasePath.
                if (System.IO.File.Exists(StateHolder.DatabasePath + StringTable.Decode(372261)))
                {
                    System.IO.File.Delete(StateHolder.DatabasePath + StringTable.Decode(372261));
                    points += 1;
                    Diagnostics2.FindingRecorder.Record(taskIndex, 8, true);
                }
            }
            catch { }

            try
            {
                // Check 9 wants an exact formula match in A46 (row 46, column 1) of the first
                // sheet.
                if (((Excel.Range)((Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[46, 1]).Formula.ToString() == StringTable.Decode(372312))
                {
                    points += 1;
                    Diagnostics2.FindingRecorder.Record(taskIndex, 9, true);
                }
            }
            catch { }

            try
            {
                // Check 10 reads I2 (row 2, column 9); the formula has every occurrence of one
                // decoded substring removed and is then accepted in any of four variants, chosen
                // by AccessVersion.
                Excel.Range cell = (Excel.Range)((Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[2, 9];

                if (StateHolder.AccessVersion == StringTable.Decode(1986))
                {
                    if ((cell.Formula.ToString().Replace(StringTable.Decode(92920), "") == StringTable.Decode(372327)) || (cell.Formula.ToString().Replace(StringTable.Decode(92920), "") == StringTable.Decode(372424)) || (cell.Formula.ToString().Replace(StringTable.Decode(92920), "") == StringTable.Decode(372519)) || (cell.Formula.ToString().Replace(StringTable.Decode(92920), "") == StringTable.Decode(372616)))
                    {
                        points += 1;
                        Diagnostics2.FindingRecorder.Record(taskIndex, 10, true);
                    }
                }
                else if (StateHolder.AccessVersion == StringTable.Decode(36425))
                {
                    if ((cell.Formula.ToString().Replace(StringTable.Decode(92920), "") == StringTable.Decode(372711)) || (cell.Formula.ToString().Replace(StringTable.Decode(92920), "") == StringTable.Decode(372798)) || (cell.Formula.ToString().Replace(StringTable.Decode(92920), "") == StringTable.Decode(372883)) || (cell.Formula.ToString().Replace(StringTable.Decode(92920), "") == StringTable.Decode(372970)))
                    {
                        points += 1;
                        Diagnostics2.FindingRecorder.Record(taskIndex, 10, true);
                    }
                }
            }
            catch { }

            try
            {
                // This check guards against a null workbook explicitly; the other checks rely on
                // their catch blocks for that case.
                if (ExcelHost.ActiveWorkbook != null)
                {
                    // Check 11 strips two decoded substrings from the formula in C2 of the third
                    // sheet before comparing it exactly.
                    if (((Excel.Range)((Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[3]).Cells[2, 3]).Formula.ToString().Replace(StringTable.Decode(20656), "").Replace(StringTable.Decode(92920), "").ToString() == StringTable.Decode(373055))
                    {
                        points += 1;
                        Diagnostics2.FindingRecorder.Record(taskIndex, 11, true);
                    }
                }

            }
            catch { }

            try
            {
                // Check 12 takes the first shape on the second sheet as a chart and passes when
                // series 1 is not a clustered column but series 2 is; a chart with a single series
                // throws on SeriesCollection(2) and earns nothing.
                Excel.Chart chart = ((Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[2]).Shapes.Item(1).Chart;

                if (((Excel.Series)chart.SeriesCollection(1)).ChartType != Excel.XlChartType.xlColumnClustered)
                {
                    if (((Excel.Series)chart.SeriesCollection(2)).ChartType == Excel.XlChartType.xlColumnClustered)
                    {
                        Diagnostics2.FindingRecorder.Record(taskIndex, 12, true);
                        points += 1;
                    }
                }
            }
            catch { }

            try
            {
                try
                {
                    // Check 13 needs three primary axes and series 1 on the secondary axis group;
                    // if this typed access throws, the fallback below fetches the chart through
                    // DynamicCallSites.GetChart and tests series 2 instead.
                    if (((Excel.Axes)((Excel.Chart)((Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[2]).Shapes.Item(1).Chart).Axes(Type.Missing, Excel.XlAxisGroup.xlPrimary)).Count == 3)
                    {
                        if (((Excel.Series)((Excel.Chart)((Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[2]).Shapes.Item(1).Chart).SeriesCollection(1)).AxisGroup == Excel.XlAxisGroup.xlSecondary)
                        {
                            points += 1;
                            Diagnostics2.FindingRecorder.Record(taskIndex, 13, true);
                        }
                    }
                }
                catch
                {
                    try
                    {
                        // The fallback has its own try, so a failure here is swallowed without
                        // reaching the outer catch.
                        Excel.Chart chart = DynamicCallSites.GetChart((Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[2], 1);
                        if (((Excel.Axes)chart.Axes(Type.Missing, Excel.XlAxisGroup.xlPrimary)).Count == 3)
                        {
                            if (((Excel.Series)chart.SeriesCollection(2)).AxisGroup == Excel.XlAxisGroup.xlSecondary)
                            {
                                points += 1;
                                Diagnostics2.FindingRecorder.Record(taskIndex, 13, true);
                            }
                        }
                    }
                    catch { }
                }
            }
            catch { }

            try
            {
                // Check 14 counts two conditions and scores only when both hold: the title of the
                // first allow-edit range on the second sheet matches the version-specific value,
                // and that range is 4 rows by 8 columns whose top-left cell is row 5, column 3,
                // that is C5:J8.
                int matches = 0;
                if (StateHolder.AccessVersion == StringTable.Decode(1986))
                {
                    // If AccessVersion matches neither value, no title test runs, matches can
                    // reach at most 1 and the check cannot pass.
                    if (((Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[2]).Protection.AllowEditRanges[1].Title == StringTable.Decode(273619))
                    {
                        matches++;
                    }
                }
                else if (StateHolder.AccessVersion == StringTable.Decode(36425))
                {
                    if (((Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[2]).Protection.AllowEditRanges[1].Title == StringTable.Decode(317963))
                    {
                        matches++;
                    }
                }

                if (((Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[2]).Protection.AllowEditRanges[1].Range.Rows.Count == 4)
                {
                    if (((Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[2]).Protection.AllowEditRanges[1].Range.Columns.Count == 8)
                    {
                        if (((Excel.Range)((Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[2]).Protection.AllowEditRanges[1].Range.Cells[1, 1]).Row == 5)
                        {
                            if (((Excel.Range)((Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[2]).Protection.AllowEditRanges[1].Range.Cells[1, 1]).Column == 3)
                            {
                                matches++;
                            }

                        }

                    }
                }

                if (matches == 2)
                {
                    points += 1;
                    Diagnostics2.FindingRecorder.Record(taskIndex, 14, true);
                }
            }
            catch { }

            try
            {
                // Check 15 reads the flag that the working workbook's Open call chose to ignore
                // rather than prompt for.
                if (ExcelHost.ActiveWorkbook.ReadOnlyRecommended)
                {
                    points += 1;
                    Diagnostics2.FindingRecorder.Record(taskIndex, 15, true);
                }
            }
            catch { }

            try
            {
                // Closing with SaveChanges false avoids a save prompt and discards anything the
                // checks touched in the working workbook.
                ExcelHost.ActiveWorkbook.Close(false, Type.Missing, Type.Missing);

            }
            catch { }

            //original file is being kept open
            ExcelHost.ActiveWorkbook = ExcelHost.SourceWorkbook;

            // From here on, ActiveWorkbook holds the source workbook, so every Sheets index below
            // refers to the source file's sheets.
            try
            {
                // Check 16 passes when workbook structure protection is off; a null workbook
                // throws and earns nothing.
                if (ExcelHost.ActiveWorkbook.ProtectStructure == false)
                {
                    Diagnostics2.FindingRecorder.Record(taskIndex, 16, true);
                    points += 1;
                }
            }
            catch { }

            try
            {
                // Check 17 needs H2 and H3 (column 8) to match as text; an empty cell returns null
                // from get_Value, ToString throws and no point is given.
                if (((Excel.Range)((Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[2, 8]).get_Value(Type.Missing).ToString() == StringTable.Decode(26139))
                {
                    if (((Excel.Range)((Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[3, 8]).get_Value(Type.Missing).ToString() == StringTable.Decode(373100))
                    {
                        points += 1;
                        Diagnostics2.FindingRecorder.Record(taskIndex, 17, true);
                    }
                }

            }
            catch { }

            try
            {
                // Check 18 covers F2:F43, 42 cells; the first format condition of each cell must
                // cast to UniqueValues, and a cell fails only when that condition is not set to
                // unique and its ColorIndex is also not 14.
                int failures = 0;
                ((Excel._Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Activate();
                for (int row = 2; row <= 43; row++)
                {
                    Excel.Range cell = (Excel.Range)((Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[row, 6];

                    try
                    {
                        Excel.UniqueValues condition = (Excel.UniqueValues)cell.FormatConditions[1];
                        if (condition.DupeUnique != Excel.XlDupeUnique.xlUnique)
                        {
                            if ((int)condition.Interior.ColorIndex != 14)
                            {
                                failures++;
                                break;
                            }
                        }
                    }
                    catch
                    {
                        // A cell without a first condition, or with one of another kind, makes the
                        // cast or indexer throw; that counts as a failure and ends the scan.
                        failures = 1;
                        break;
                    }
                }

                if (failures == 0)
                {
                    points += 1;
                    Diagnostics2.FindingRecorder.Record(taskIndex, 18, true);
                }

            }
            catch { }

            try
            {
                // Check 19 builds one expected number format, normalises it and the format of each
                // cell in F2:F43 the same way, and passes only when all 42 cells match.
                string format = "";
                string expectedFormat = "";
                int matchCount = 0;

                if (StateHolder.AccessVersion == StringTable.Decode(1986))
                {
                    format = StringTable.Decode(373107);
                }
                else
                {
                    format = StringTable.Decode(373122);
                }

                // The version-specific format is wrapped in double quotes after a decoded prefix
                // before normalising.
                expectedFormat = StringTable.Decode(373135) + '\"'.ToString() + format + '\"'.ToString();
                // Spaces and one more decoded substring are removed, so spacing differences in a
                // cell's NumberFormat do not affect the comparison.
                expectedFormat = expectedFormat.Replace(' '.ToString(), "").Trim().Replace(StringTable.Decode(373140), "");

                // The same variable is reused to hold each cell's lower-cased, normalised
                // NumberFormat.
                format = "";
                for (int row = 2; row <= 43; row++)
                {
                    format = ((Excel.Range)((Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[row, 6]).NumberFormat.ToString().ToLower();
                    format = format.Replace(' '.ToString(), "").Trim().Replace(StringTable.Decode(373140), "");
                    if (expectedFormat == format)
                    {
                        matchCount += 1;
                    }
                    else if (expectedFormat.Replace(StringTable.Decode(20653), StringTable.Decode(16172)) == format)
                    {
                        matchCount += 1;
                    }
                }

                // 42 is the number of rows from 2 to 43, so every cell in the range must match.
                if (matchCount == 42)
                {
                    points += 1;
                    Diagnostics2.FindingRecorder.Record(taskIndex, 19, true);
                }

            }
            catch { }

            try
            {
                // Check 20 reads I2 with the same substring removal as check 10 but compares it
                // with a single value that does not depend on AccessVersion.
                if (((Excel.Range)((Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[2, 9]).Formula.ToString().Replace(StringTable.Decode(92920), "") == StringTable.Decode(339554))
                {
                    points += 1;
                    Diagnostics2.FindingRecorder.Record(taskIndex, 20, true);
                }
            }
            catch { }

            try
            {
                // Check 21 applies the same removal to I17 (row 17, column 9) and wants an exact
                // match.
                if (((Excel.Range)((Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[17, 9]).Formula.ToString().Replace(StringTable.Decode(92920), "") == StringTable.Decode(373149))
                {
                    points += 1;
                    Diagnostics2.FindingRecorder.Record(taskIndex, 21, true);
                }
            }

            catch { }

            try
            {
                // Check 22 requires only a prefix match on C2 of the fourth sheet, so anything
                // after that prefix is accepted.
                if (((Excel.Range)((Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[4]).Cells[2, 3]).Formula.ToString().Replace(StringTable.Decode(92920), "").StartsWith(StringTable.Decode(373182)))
                {
                    points += 1;
                    Diagnostics2.FindingRecorder.Record(taskIndex, 22, true);
                }
            }

            catch { }

            try
            {
                // Check 23 tests row 5 of the third sheet in the order C, D, F, E by value
                // prefixes, C5 accepting either of two prefixes, and finally requires E5's formula
                // to match exactly.
                Excel.Worksheet sheet = (Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[3];
                Excel.Range cell = (Excel.Range)sheet.Cells[5, 3];

                if (cell.get_Value(Type.Missing).ToString().StartsWith(StringTable.Decode(373237)) || cell.get_Value(Type.Missing).ToString().StartsWith(StringTable.Decode(339644)))
                {
                    cell = (Excel.Range)sheet.Cells[5, 4];
                    if (cell.get_Value(Type.Missing).ToString().StartsWith(StringTable.Decode(339664)))
                    {
                        cell = (Excel.Range)sheet.Cells[5, 6];
                        if (cell.get_Value(Type.Missing).ToString().StartsWith(StringTable.Decode(271445)))
                        {
                            cell = (Excel.Range)sheet.Cells[5, 5];
                            // E5's displayed value has one decoded substring replaced before the
                            // prefix test, so either form of that substring passes.
                            if (cell.get_Value(Type.Missing).ToString().Replace(StringTable.Decode(33192), StringTable.Decode(1005)).StartsWith(StringTable.Decode(339673)))
                            {
                                if (cell.Formula.ToString() == StringTable.Decode(373246))
                                {
                                    points += 1;
                                    Diagnostics2.FindingRecorder.Record(taskIndex, 23, true);
                                }
                            }
                        }
                    }
                }
            }
            catch { }

            try
            {
                // The pivot table is reached through Application2.Worksheets, which refers to the
                // workbook Excel currently has active rather than going through
                // ExcelHost.ActiveWorkbook.
                Excel.PivotTable pivot = (Excel.PivotTable)((Excel.Worksheet)ExcelHost.Application2.Worksheets[2]).PivotTables(1);
                Excel.PivotFields visibleFields = (Excel.PivotFields)pivot.get_VisibleFields(Type.Missing);
                Excel.PivotFields columnFields = (Excel.PivotFields)pivot.get_ColumnFields(Type.Missing);
                Excel.PivotFields rowFields = (Excel.PivotFields)pivot.get_RowFields(Type.Missing);
                Excel.PivotFields dataFields = (Excel.PivotFields)pivot.get_DataFields(Type.Missing);

                if (StateHolder.AccessVersion == StringTable.Decode(1986))
                {
                    // Check 24 requires the pivot's source data to equal the sheet name plus a
                    // decoded suffix and exactly two data fields, one of them with the expected
                    // lower-cased name; else-if keeps both fields matching from scoring twice.
                    if (pivot.SourceData.ToString() == sheetName + StringTable.Decode(373289))
                    {
                        if (dataFields.Count == 2)
                        {
                            if (((Excel.PivotField)dataFields.Item(1)).Name.ToString().ToLower() == StringTable.Decode(373314))
                            {
                                points += 1;
                                Diagnostics2.FindingRecorder.Record(taskIndex, 24, true);
                            }
                            else if (((Excel.PivotField)dataFields.Item(2)).Name.ToString().ToLower() == StringTable.Decode(373314))
                            {
                                points += 1;
                                Diagnostics2.FindingRecorder.Record(taskIndex, 24, true);
                            }
                        }
                    }
                }
                else if (StateHolder.AccessVersion == StringTable.Decode(36425))
                {
                    if (pivot.SourceData.ToString() == sheetName + StringTable.Decode(373289))
                    {
                        if (dataFields.Count == 2)
                        {
                            // In this branch the expected name is also lower-cased, so the match
                            // ignores case on both sides.
                            if (((Excel.PivotField)dataFields.Item(1)).Name.ToString().ToLower() == StringTable.Decode(373361).ToLower())
                            {
                                points += 1;
                                Diagnostics2.FindingRecorder.Record(taskIndex, 24, true);
                            }
                            else if (((Excel.PivotField)dataFields.Item(2)).Name.ToString().ToLower() == StringTable.Decode(373361).ToLower())
                            {
                                points += 1;
                                Diagnostics2.FindingRecorder.Record(taskIndex, 24, true);
                            }
                        }
                    }
                }

            }
            catch { }

            try
            {
                Excel.Worksheet sheet = (Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[2];
                Excel.Chart chart = sheet.Shapes.Item(1).Chart;
                Excel.PivotTable pivot = (Excel.PivotTable)sheet.PivotTables(1);

                // Check 25 casts both sides to int because the chart type and xlCombination belong
                // to different enum types; the chart must also be driven by the pivot table found
                // on the same sheet, matched by name.
                if ((int)chart.ChartType == (int)Excel.Constants.xlCombination)
                {
                    if (chart.PivotLayout.PivotTable.Name == pivot.Name)
                    {
                        points += 1;
                        Diagnostics2.FindingRecorder.Record(taskIndex, 25, true);
                    }
                }

            }
            catch { }

            try
            {
                // Check 26 compares the chart's ChartStyle, converted to text, with a decoded
                // value.
                if (((Excel.Chart)((Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[2]).Shapes.Item(1).Chart).ChartStyle.ToString() == StringTable.Decode(373392))
                {
                    points += 1;
                    Diagnostics2.FindingRecorder.Record(taskIndex, 26, true);
                }
            }
            catch { }

            // Report receives the task index, the total and the total as trimmed text; on a true
            // result, the stored score at StateHolder.ResultIndex is returned in place of the
            // local total.
            if (ResultReporter.Report(taskIndex, points, points.ToString().Trim()))
            {
                points = DynamicBinder.Entries[StateHolder.ResultIndex].Score;
                return points;
            }

            return points;
        }
    }
}
