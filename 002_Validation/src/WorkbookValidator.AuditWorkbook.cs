/*
 * Opens an Excel workbook found under StateHolder.DatabasePath and runs a series of independent
 * checks on it, scoring one point and recording a numbered finding through
 * Diagnostics2.FindingRecorder.Record for each check that passes. Which sheet, file and expected
 * names are used depends on StateHolder.AccessVersion matching one of two decoded values. The open
 * workbook and the Excel application are shared through ExcelHost.ActiveWorkbook and
 * ExcelHost.Application2, which every later check reads. Each check sits in its own try/catch, so
 * an exception only forfeits that one check. After the workbook checks, Excel is closed and the
 * saved package is extracted, its XML is read for one last check, files are cleaned up, and the
 * score goes to ResultReporter.Report.
 */
namespace Validation
{
    using System;
    using Microsoft.Vbe.Interop;
    using System.Xml;
    using Excel = Microsoft.Office.Interop.Excel;
    using System.IO;

    internal partial class WorkbookValidator
    {
        /// <summary>
        /// Returns the number of passed checks, unless ResultReporter.Report returns true, in which
        /// case the score stored for StateHolder.ResultIndex is returned instead. testId is passed
        /// unchanged to every recorded finding and to the report.
        /// </summary>
        public static int AuditWorkbook(int testId)
        {
            // Most passing checks add exactly one here. The two accepted forms of finding 19 are
            // joined by else-if, so that check can add at most one point.
            Int32 score = 0;

            // Both prefixes stay empty unless AccessVersion equals one of the two values tested
            // below. With neither, every sheet and file name is built from the decoded suffixes
            // alone.
            String sheetPrefix = "";
            String filePrefix = "";
            // This is built before filePrefix is assigned, so it holds no prefix. It stays the
            // fallback path opened at the last-resort step unless the scan of open workbooks
            // replaces it with a matching workbook's full name.
            String workbookPath = StateHolder.DatabasePath +
                StringTable.Decode(80699) + filePrefix + StringTable.Decode(375711);

            if (StateHolder.AccessVersion == StringTable.Decode(1986))
            {
                sheetPrefix = StringTable.Decode(371772);
                filePrefix = StringTable.Decode(345674);
            }
            else if (StateHolder.AccessVersion == StringTable.Decode(36425))
            {
                sheetPrefix = StringTable.Decode(371783);
                filePrefix = StringTable.Decode(345687);
            }

            // Clears the shared host state so the null tests below only reflect what this run
            // opens or finds.
            ExcelHost.ActiveWorkbook = null;
            ExcelHost.Application2 = null;

            Excel.Workbooks openWorkbooks = null;
            // GetOpenWorkbooks fills openWorkbooks by reference. If it stays null, reading Count
            // throws, and the outer catch skips the whole opening sequence. Every workbook check
            // after that then fails on the null ActiveWorkbook and is caught.
            GetOpenWorkbooks(ref openWorkbooks);

            try
            {
                if (openWorkbooks.Count > 0)
                {
                    // Reuses the Excel instance that already hosts workbooks, so a new one is
                    // started below only when none was open.
                    ExcelHost.Application2 =
                        openWorkbooks.Application;

                    // A workbook matches when its lower-cased name contains the prefix but not the
                    // prefix followed by either of two decoded suffixes. Each match is closed
                    // without saving, and its full name is kept, so with several matches the last
                    // one wins. With an empty filePrefix, Contains("") is true for every name, so
                    // only the two suffix tests decide.
                    foreach (Excel.Workbook workbook in openWorkbooks)
                    {
                        if (workbook.Name.ToLower().Contains(filePrefix.ToLower()))
                        {
                            if (!workbook.Name.ToLower().Contains(filePrefix.ToLower() + StringTable.Decode(16461)))
                            {
                                if (!workbook.Name.ToLower().Contains(filePrefix.ToLower() + StringTable.Decode(38012)))
                                {
                                    workbookPath = workbook.FullName;
                                    workbook.Close(false);
                                }
                            }
                        }
                    }
                }

                if (ExcelHost.Application2 == null)
                {
                    // Runs only when no open workbook supplied an application. The opens below
                    // rely on Application2 being set by now.
                    ExcelHost.StartApplication();
                }

                if (ExcelHost.ActiveWorkbook == null)
                {
                    try
                    {
                        // First choice is the prefixed default file. Opening it sets the sixth
                        // Workbooks.Open argument, WriteResPassword, to a decoded value, and the
                        // second argument, UpdateLinks, to false.
                        if (File.Exists(StateHolder.DatabasePath +
                            StringTable.Decode(80699) + filePrefix + StringTable.Decode(375711)))
                        {
                            try
                            {
                                ExcelHost.ActiveWorkbook =
                                    ExcelHost.Application2.Workbooks.Open(
                                        StateHolder.DatabasePath +
                                        StringTable.Decode(80699) + filePrefix + StringTable.Decode(375711), false, Type.Missing, Type.Missing, Type.Missing, StringTable.Decode(115618), Type.Missing, Type.Missing,
                                        Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                                        Type.Missing, Type.Missing
                                        );

                                // Finding 23 marks that the default file opened. Finding 22
                                // additionally needs the workbook to report both a write
                                // reservation and CreateBackup.
                                score++;
                                Diagnostics2.FindingRecorder.Record(testId, 23, true);
                                if (ExcelHost.ActiveWorkbook.WriteReserved)
                                {
                                    if (ExcelHost.ActiveWorkbook.CreateBackup)
                                    {
                                        score++;
                                        Diagnostics2.FindingRecorder.Record(testId, 22, true);
                                    }
                                }
                            }
                            catch
                            {
                                // Entered when the first open or the property reads throw. This
                                // retries the same file without the write-reservation password, so
                                // it can still earn finding 23 but never finding 22.
                                try
                                {
                                    ExcelHost.ActiveWorkbook =
                                        ExcelHost.Application2.Workbooks.Open(
                                            StateHolder.DatabasePath +
                                            StringTable.Decode(80699) + filePrefix + StringTable.Decode(375711), false, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                                            Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                                            Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing
                                            );

                                    score++;
                                    Diagnostics2.FindingRecorder.Record(testId, 23, true);
                                }
                                catch
                                {
                                }
                            }
                        }
                        else
                        {
                            try
                            {
                                // When the default file is missing, a second decoded file name is
                                // tried with the same password argument. This path can earn
                                // finding 22 but not finding 23.
                                if (File.Exists(StateHolder.DatabasePath +
                                    StringTable.Decode(80699) + filePrefix + StringTable.Decode(80728)))
                                {
                                    ExcelHost.ActiveWorkbook =
                                        ExcelHost.Application2.Workbooks.Open(
                                            StateHolder.DatabasePath +
                                            StringTable.Decode(80699) + filePrefix + StringTable.Decode(80728), false, Type.Missing, Type.Missing, Type.Missing, StringTable.Decode(115618), Type.Missing, Type.Missing,
                                            Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                                            Type.Missing, Type.Missing
                                            );

                                    try
                                    {
                                        if (ExcelHost.ActiveWorkbook.WriteReserved)
                                        {
                                            if (ExcelHost.ActiveWorkbook.CreateBackup)
                                            {
                                                score++;
                                                Diagnostics2.FindingRecorder.Record(testId, 22, true);
                                            }
                                        }
                                    }
                                    catch
                                    {
                                    }
                                }
                            }
                            catch
                            {
                            }
                        }

                        // Last resort when nothing opened: workbookPath, either the unprefixed
                        // default or the name taken from an open workbook. Here the decoded string
                        // is in the fifth position, the Password argument, not the sixth.
                        if (ExcelHost.ActiveWorkbook == null)
                        {
                            try
                            {
                                if (File.Exists(workbookPath))
                                {
                                    ExcelHost.ActiveWorkbook =
                                        ExcelHost.Application2.Workbooks.Open(
                                            workbookPath, Type.Missing, Type.Missing, Type.Missing, StringTable.Decode(115618), Type.Missing, Type.Missing, Type.Missing,
                                            Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                                            Type.Missing, Type.Missing
                                            );

                                    try
                                    {
                                        if (ExcelHost.ActiveWorkbook.WriteReserved &&
                                            ExcelHost.ActiveWorkbook.CreateBackup)
                                        {
                                            score++;
                                            Diagnostics2.FindingRecorder.Record(testId, 22, true);
                                        }
                                    }
                                    catch
                                    {
                                    }
                                }
                            }
                            catch
                            {
                            }
                        }
                    }
                    catch
                    {
                    }
                }
            }
            catch
            {
            }

            try
            {
                // Check 1 needs at least four sheets, a full name containing filePrefix, and an
                // exact formula text in the cell at row 6, column 1 of the sheetPrefix+37978
                // sheet. Cells indexes are 1-based (row, column).
                if (ExcelHost.ActiveWorkbook.Sheets.Count >= 4)
                {
                    if (ExcelHost.ActiveWorkbook.FullName.Contains(filePrefix))
                    {
                        if (((Excel.Range)((Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[sheetPrefix + StringTable.Decode(37978)]).Cells[6, 1]).Formula.ToString() ==
                            StringTable.Decode(375722))
                        {
                            score++;
                            Diagnostics2.FindingRecorder.Record(testId, 1, true);
                        }
                    }
                }
            }
            catch
            {
            }

            //No comment is inserted.
            try
            {
                // Any comment on this sheet fails the check. A missing sheet or a null workbook
                // throws and also forfeits it.
                if (((Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[sheetPrefix + StringTable.Decode(16461)]).Comments.Count == 0)
                {
                    score++;
                    Diagnostics2.FindingRecorder.Record(testId, 2, true);
                }
            }
            catch
            {
            }

            try
            {
                // Check 3 reads a text file next to DatabasePath instead of the workbook, so it
                // can pass even when no workbook opened. Both versions need two substrings; the
                // first shares one decoded substring with the second and differs in the other.
                if (StateHolder.AccessVersion == StringTable.Decode(1986))
                {
                    if (File.Exists(StateHolder.DatabasePath +
                            StringTable.Decode(375733)))
                    {
                        string text = File.ReadAllText(StateHolder.DatabasePath +
                            StringTable.Decode(375733));

                        if (text.Contains(StringTable.Decode(375792)) && text.Contains(StringTable.Decode(375829)))
                        {
                            Diagnostics2.FindingRecorder.Record(testId, 3, true);
                            score += 1;
                        }
                    }
                }
                else if (StateHolder.AccessVersion == StringTable.Decode(36425))
                {
                    if (File.Exists(StateHolder.DatabasePath +
                            StringTable.Decode(375876)))
                    {
                        string text = File.ReadAllText(StateHolder.DatabasePath +
                            StringTable.Decode(375876));

                        if (text.Contains(StringTable.Decode(375792)))
                        {
                            if (text.Contains(StringTable.Decode(375923)))
                            {
                                Diagnostics2.FindingRecorder.Record(testId, 3, true);
                                score += 1;
                            }
                        }
                    }
                }
            }
            catch
            {
            }

            try
            {
                // Check 4: get_Lines(1, 2) returns the first two lines of the named component's
                // code module as one string, which must start with the decoded text. Item throws
                // when the component does not exist.
                if (ExcelHost.ActiveWorkbook.HasVBProject)
                {
                    if (ExcelHost.ActiveWorkbook.
                        VBProject.VBComponents.Item(StringTable.Decode(375958)).
                        CodeModule.get_Lines(1, 2).StartsWith(StringTable.Decode(375973)))
                    {
                        score++;
                        Diagnostics2.FindingRecorder.Record(testId, 4, true);
                    }
                }
            }
            catch
            {
            }

            //The external link is set.
            try
            {
                // LinkSources(1) asks for Excel workbook links. When there are none, the cast or
                // GetValue fails and the check is forfeited.
                Array links = (Array)ExcelHost.ActiveWorkbook.LinkSources(1);

                int matches = 0;
                // The link at index 1 must equal the expected file path, compared
                // case-insensitively. Otherwise matches stays 0 and the check fails.
                if (links.GetValue(1).ToString().ToLower() ==
                    (StateHolder.DatabasePath +
                            StringTable.Decode(80699) + filePrefix + StringTable.Decode(371807)).ToLower())
                {

                    // Columns 2, 3 and 7 of row 2 must each contain a reference built from
                    // filePrefix, sheetPrefix and decoded parts, with a different decoded ending
                    // for each column.
                    if (((Excel.Range)((Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[sheetPrefix + StringTable.Decode(38012)]).Cells[2, 2]).Formula.ToString().Contains(

                        StringTable.Decode(38083) +
                        filePrefix + StringTable.Decode(371897) + sheetPrefix + StringTable.Decode(375998)))
                    {
                        matches += 1;
                    }

                    if (((Excel.Range)((Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[sheetPrefix + StringTable.Decode(38012)]).Cells[2, 3]).Formula.ToString().Contains(

                        StringTable.Decode(38083) +
                        filePrefix + StringTable.Decode(371897) + sheetPrefix + StringTable.Decode(376009)))
                    {
                        matches += 1;
                    }

                    if (((Excel.Range)((Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[sheetPrefix + StringTable.Decode(38012)]).Cells[2, 7]).Formula.ToString().Contains(

                        StringTable.Decode(38083) +
                        filePrefix + StringTable.Decode(371897) + sheetPrefix + StringTable.Decode(376020)))
                    {
                        matches += 1;
                    }

                    // The Formula of an empty cell reads as an empty string, so column 8 must hold
                    // nothing at all.
                    if (((Excel.Range)((Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[sheetPrefix + StringTable.Decode(38012)]).Cells[2, 8]).Formula.ToString() == "")
                    {
                        matches += 1;
                    }
                }

                // All four conditions are required, for example three matching formulas with a
                // non-empty column 8 give matches = 3 and no point.
                if (matches == 4)
                {
                    score++;
                    Diagnostics2.FindingRecorder.Record(testId, 5, true);
                }
            }
            catch
            {
            }

            //Save external link values is turned off under Excel Options > Advanced
            try
            {
                if (ExcelHost.ActiveWorkbook.SaveLinkValues == false)
                {
                    score++;
                    Diagnostics2.FindingRecorder.Record(testId, 6, true);
                }
            }
            catch
            {
            }

            try
            {
                // Check 7 compares the title of the first shape on the sheet with a decoded value
                // chosen by version. With neither version nothing is compared.
                if (StateHolder.AccessVersion == StringTable.Decode(1986))
                {
                    if (((Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[sheetPrefix + StringTable.Decode(37978)]).Shapes.Item(1).Title ==
                    StringTable.Decode(133614))
                    {
                        score++;
                        Diagnostics2.FindingRecorder.Record(testId, 7, true);
                    }
                }
                else if (StateHolder.AccessVersion == StringTable.Decode(36425))
                {
                    if (((Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[sheetPrefix + StringTable.Decode(37978)]).Shapes.Item(1).Title ==
                    StringTable.Decode(134627))
                    {
                        score++;
                        Diagnostics2.FindingRecorder.Record(testId, 7, true);
                    }
                }
            }
            catch
            {
            }

            try
            {
                // Check 8 walks rows 1 to 7 of the sheetPrefix+38012 sheet. For each row, column 9
                // or 10 must show one of two decoded array formulas, and at least one of those two
                // cells must report HasArray.
                int arrayRows = 0;
                Excel.Worksheet sheet = (Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[sheetPrefix + StringTable.Decode(38012)];

                for (int row = 1; row <= 7; arrayRows++, row++)
                {
                    Excel.Range first = ((Excel.Range)sheet.Cells[row, 9]);
                    Excel.Range second = ((Excel.Range)sheet.Cells[row, 10]);

                    if (first.FormulaArray.ToString() == StringTable.Decode(376031) ||
                        first.FormulaArray.ToString() == StringTable.Decode(376066) ||
                        second.FormulaArray.ToString() == StringTable.Decode(376031) ||
                        second.FormulaArray.ToString() == StringTable.Decode(376066))
                    {
                        // continue runs the loop's iterator, which increments arrayRows along with
                        // row, so a row only counts when it passes. When all seven pass, the loop
                        // exits at row 8 with arrayRows = 7.
                        if ((bool)first.HasArray)
                            continue;
                        if ((bool)second.HasArray)
                            continue;
                    }
                    // Any failing row resets the count and stops, for example six good rows
                    // followed by a bad seventh end at 0, not 6.
                    arrayRows = 0;
                    break;
                }

                if (arrayRows == 7)
                {
                    score++;
                    Diagnostics2.FindingRecorder.Record(testId, 8, true);
                }
            }
            catch
            {
            }

            try
            {
                // Check 9 accepts five forms of the formula at row 6, column 9. The first three
                // are compared after removing a decoded substring, the last two exactly as
                // written.
                Excel.Range cell = ((Excel.Range)((Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[sheetPrefix + StringTable.Decode(37978)]).Cells[6, 9]);

                if (cell.Formula.ToString().Replace(StringTable.Decode(92920), "") ==
                    StringTable.Decode(376109) ||
                    cell.Formula.ToString().Replace(StringTable.Decode(92920), "") ==
                    StringTable.Decode(376134) ||
                    cell.Formula.ToString().Replace(StringTable.Decode(92920), "") ==
                    StringTable.Decode(376163) ||
                    cell.Formula.ToString() ==
                    StringTable.Decode(376194) ||
                    cell.Formula.ToString() ==
                    StringTable.Decode(376245)
                    )
                {
                    score++;
                    Diagnostics2.FindingRecorder.Record(testId, 9, true);
                }
            }
            catch
            {
            }

            try
            {
                // Check 10: the value at row 1, column 2 is turned into text and parsed with
                // DateTime.Parse. The parsed result is always a System.DateTime, so the type-name
                // comparison depends only on the decoded string. An empty cell or unparsable text
                // throws and forfeits the check.
                if (DateTime.Parse(((Excel.Range)((Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[sheetPrefix + StringTable.Decode(37978)]).Cells[1, 2]).get_Value(Type.Missing).ToString()).GetType().ToString().ToLower() ==
                    StringTable.Decode(376284).ToLower())
                {
                    // The R1C1 formulas of columns 3 and 4 are compared with the same decoded
                    // substring removed from both sides. The second accepted form for column 4 is
                    // compared unstripped.
                    if (((Excel.Range)((Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[sheetPrefix + StringTable.Decode(37978)]).Cells[1, 3]).FormulaR1C1.ToString().Replace(StringTable.Decode(20656), "") ==
                        StringTable.Decode(376315).Replace(StringTable.Decode(20656), ""))
                    {
                        if (((Excel.Range)((Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[sheetPrefix + StringTable.Decode(37978)]).Cells[1, 4]).FormulaR1C1.ToString().Replace(StringTable.Decode(20656), "") ==
                            StringTable.Decode(376332).Replace(StringTable.Decode(20656), "") ||
                            ((Excel.Range)((Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[sheetPrefix + StringTable.Decode(37978)]).Cells[1, 4]).FormulaR1C1.ToString().Replace(StringTable.Decode(20656), "") ==
                            StringTable.Decode(376361))
                        {
                            Diagnostics2.FindingRecorder.Record(testId, 10, true);
                            score++;
                        }
                    }
                }
            }
            catch
            {
            }

            try
            {
                // Check 11 accepts either of two exact formula texts at row 2, column 2.
                Excel.Range cell = ((Excel.Range)((Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[sheetPrefix + StringTable.Decode(37978)]).Cells[2, 2]);

                if (cell.Formula.ToString() ==
                    StringTable.Decode(376402) ||
                    cell.Formula.ToString() ==
                    StringTable.Decode(376431)
                    )
                {
                    score++;
                    Diagnostics2.FindingRecorder.Record(testId, 11, true);
                }
            }
            catch
            {
            }

            try
            {
                // Check 12 follows the same pattern as check 9 at row 6, column 10, with one
                // stripped form and two exact forms.
                Excel.Range cell = ((Excel.Range)((Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[sheetPrefix + StringTable.Decode(37978)]).Cells[6, 10]);

                if (cell.Formula.ToString().Replace(StringTable.Decode(92920), "") ==
                    StringTable.Decode(376464) ||
                    cell.Formula.ToString() ==
                    StringTable.Decode(376493) ||
                    cell.Formula.ToString() ==
                    StringTable.Decode(376544)
                    )
                {
                    score++;
                    Diagnostics2.FindingRecorder.Record(testId, 12, true);
                }
            }
            catch
            {
            }

            try
            {
                // Check 13 follows the same pattern at row 6, column 11.
                Excel.Range cell = ((Excel.Range)((Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[sheetPrefix + StringTable.Decode(37978)]).Cells[6, 11]);

                if (cell.Formula.ToString().Replace(StringTable.Decode(92920), "") ==
                    StringTable.Decode(376583) ||
                    cell.Formula.ToString() ==
                    StringTable.Decode(376628) ||
                    cell.Formula.ToString() ==
                    StringTable.Decode(376695)
                    )
                {
                    score++;
                    Diagnostics2.FindingRecorder.Record(testId, 13, true);
                }
            }
            catch
            {
            }

            try
            {
                // Check 14 needs the R1C1 formulas at row 1, columns 6, 7 and 8 each to match
                // their own decoded text, with the decoded substring removed first.
                int matches = 0;

                if (((Excel.Range)((Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[sheetPrefix + StringTable.Decode(37978)]).Cells[1, 6]).FormulaR1C1.ToString().Replace(StringTable.Decode(20656), "") ==
                    StringTable.Decode(376750).Replace(StringTable.Decode(20656), ""))
                {
                    matches += 1;
                }

                if (((Excel.Range)((Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[sheetPrefix + StringTable.Decode(37978)]).Cells[1, 7]).FormulaR1C1.ToString().Replace(StringTable.Decode(20656), "") ==
                    StringTable.Decode(376781).Replace(StringTable.Decode(20656), ""))
                {
                    matches += 1;
                }

                if (((Excel.Range)((Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[sheetPrefix + StringTable.Decode(37978)]).Cells[1, 8]).FormulaR1C1.ToString().Replace(StringTable.Decode(20656), "") ==
                    StringTable.Decode(376816).Replace(StringTable.Decode(20656), ""))
                {
                    matches += 1;
                }

                if (matches == 3)
                {
                    score++;
                    Diagnostics2.FindingRecorder.Record(testId, 14, true);
                }
            }
            catch
            {
            }

            try
            {
                Excel.Worksheet sheet = (Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[sheetPrefix + StringTable.Decode(38012)];

                int matches = 0;
                // Check 15 compares six cells, row 8 columns 2 through 7, against one shared
                // expected R1C1 text. Removal, lower-casing and trimming apply to both sides, and
                // all six must match.
                for (int column = 2; column <= 7; column++)
                {

                    if (((Excel.Range)sheet.Cells[8, column]).FormulaR1C1.ToString().Replace(StringTable.Decode(20656), "").ToLower().Trim() ==
                    StringTable.Decode(376849).Replace(StringTable.Decode(20656), "").ToLower().Trim())
                    {
                        matches += 1;
                    }
                }

                if (matches == 6)
                {
                    score++;
                    Diagnostics2.FindingRecorder.Record(testId, 15, true);
                }
            }
            catch
            {
            }

            try
            {
                // The second chart name is used for any AccessVersion other than the first value,
                // including neither.
                string chartName = "";
                if (StateHolder.AccessVersion == StringTable.Decode(1986))
                {
                    chartName = StringTable.Decode(376918);
                }
                else
                {
                    chartName = StringTable.Decode(376935);
                }

                // Check 16 passes only when the first series of the named chart sheet has no
                // trendlines. A missing chart or series throws and forfeits it.
                if (((Excel.Trendlines)((Excel.Series)((Excel.Chart)ExcelHost.ActiveWorkbook.Charts[chartName]).
                    SeriesCollection(1)).Trendlines(Type.Missing)).Count == 0)
                {
                    score++;
                    Diagnostics2.FindingRecorder.Record(testId, 16, true);
                }
            }
            catch
            {
            }

            // Declared outside the loop so check 18 can reuse the pivot table found here. It stays
            // null when no sheet has one.
            Excel.PivotTable pivotTable = null;
            try
            {
                // Iterates the worksheets of the application's active workbook and skips the
                // sheetPrefix+16461 sheet. Sheets without a pivot table throw on PivotTables(1),
                // and the inner catch moves on to the next sheet.
                foreach (Excel.Worksheet sheet in ExcelHost.Application2.Worksheets)
                {
                    if (sheet.Name.ToString() != sheetPrefix + StringTable.Decode(16461))
                    {
                        try
                        {
                            Excel.PivotTable table = (Excel.PivotTable)sheet.PivotTables(1);
                            pivotTable = table;

                            if (StateHolder.AccessVersion == StringTable.Decode(36425))
                            {
                                if (table.SourceData.ToString() == StringTable.Decode(376948))
                                {
                                    // In this branch the name test uses MaintenanceRunner.Left
                                    // with 10 characters, while the other version's branch uses
                                    // StartsWith.
                                    if (MaintenanceRunner.Left(table.Name.ToString(), 10) == StringTable.Decode(365332))
                                    {
                                        if (((Excel.PivotField)table.get_ColumnFields(1)).Name.ToString() == StringTable.Decode(376961))
                                        {
                                            // Counts row fields whose names are in the decoded set
                                            // of three. All three are needed, and extra row fields
                                            // do not lower the count. The first data field's name
                                            // must also match.
                                            int matches = 0;
                                            foreach (Excel.PivotField field in (Excel.PivotFields)table.get_RowFields(Type.Missing))
                                            {
                                                if (field.Name.ToString() == StringTable.Decode(365536) ||
                                                    field.Name.ToString() == StringTable.Decode(281320) ||
                                                    field.Name.ToString() == StringTable.Decode(340411))
                                                {
                                                    matches += 1;
                                                }
                                            }

                                            if (((Excel.PivotField)table.get_DataFields(1)).Name.ToString() == StringTable.Decode(376970) &&
                                                matches == 3)
                                            {
                                                score++;
                                                Diagnostics2.FindingRecorder.Record(testId, 17, true);
                                            }
                                        }

                                    }
                                }
                            }
                            else if (StateHolder.AccessVersion == StringTable.Decode(1986))
                            {
                                if (table.SourceData.ToString() == StringTable.Decode(376997))
                                {
                                    if (table.Name.ToString().StartsWith(StringTable.Decode(365027)))
                                    {
                                        if (((Excel.PivotField)table.get_ColumnFields(1)).Name.ToString() == StringTable.Decode(377014))
                                        {
                                            int matches = 0;
                                            foreach (Excel.PivotField field in (Excel.PivotFields)table.get_RowFields(Type.Missing))
                                            {
                                                if (field.Name.ToString() == StringTable.Decode(220695) ||
                                                    field.Name.ToString() == StringTable.Decode(377025) ||
                                                    field.Name.ToString() == StringTable.Decode(222125))
                                                {
                                                    matches += 1;
                                                }
                                            }

                                            if (((Excel.PivotField)table.get_DataFields(1)).Name.ToString() == StringTable.Decode(377036) &&
                                                matches == 3)
                                            {
                                                score++;
                                                Diagnostics2.FindingRecorder.Record(testId, 17, true);
                                            }
                                        }

                                    }
                                }
                            }
                            // Stops at the first sheet whose pivot table was read, whether or not
                            // check 17 passed, so only that pivot table is judged.
                            break;
                        }
                        catch
                        {
                        }
                    }
                }
            }
            catch
            {
            }

            try
            {
                // Check 18 reads the third row field of the pivot table found above. It needs that
                // field's data range to span at most 26 cells, and it throws when pivotTable is
                // null or has fewer row fields.
                if (((Excel.PivotField)pivotTable.get_RowFields(3)).DataRange.Count <=
                                        26)
                {
                    score++;
                    Diagnostics2.FindingRecorder.Record(testId, 18, true);
                }
            }
            catch
            {
            }

            try
            {
                // Check 20 looks through the cube fields of the first pivot table on the
                // sheetPrefix+16461 sheet. It needs a field whose name contains the first decoded
                // text (case-sensitive) or, lower-cased, the second, and whose subtype is a
                // hierarchy. The break caps the check at one point.
                Excel.CubeFields cubeFields = ((Excel.PivotTable)((Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[sheetPrefix + StringTable.Decode(16461)]).PivotTables(1)).CubeFields;

                for (int index = 1; index <= cubeFields.Count; index++)
                {
                    if (cubeFields[index].Name.Contains(StringTable.Decode(117127)))
                    {
                        if (cubeFields[index].CubeFieldSubType == Excel.XlCubeFieldSubType.xlCubeHierarchy)
                        {
                            score++;
                            Diagnostics2.FindingRecorder.Record(testId, 20, true);
                            break;
                        }
                    }

                    if (cubeFields[index].Name.ToLower().Contains(StringTable.Decode(129409)))
                    {
                        if (cubeFields[index].CubeFieldSubType == Excel.XlCubeFieldSubType.xlCubeHierarchy)
                        {
                            score++;
                            Diagnostics2.FindingRecorder.Record(testId, 20, true);
                            break;
                        }
                    }
                }
            }
            catch
            {
            }

            try
            {
                // Check 21 needs the sheetPrefix+37978 sheet protected and the sheetPrefix+38012
                // sheet not. A write to row 1, column 1 that succeeds earns nothing. Only when the
                // write throws, and then unprotecting with a decoded password and writing again
                // succeeds, is the point given.
                if (((Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[sheetPrefix + StringTable.Decode(37978)]).ProtectContents)
                {
                    if (!((Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[sheetPrefix + StringTable.Decode(38012)]).ProtectContents)
                    {
                        try
                        {
                            ((Excel.Range)((Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[sheetPrefix + StringTable.Decode(37978)]).Cells[1, 1]).set_Value(Type.Missing, StringTable.Decode(92486));
                        }
                        catch
                        {
                            try
                            {
                                ((Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[sheetPrefix + StringTable.Decode(37978)]).Unprotect(StringTable.Decode(360873));
                                ((Excel.Range)((Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[sheetPrefix + StringTable.Decode(37978)]).Cells[1, 1]).set_Value(Type.Missing, StringTable.Decode(92486));
                                score++;
                                Diagnostics2.FindingRecorder.Record(testId, 21, true);
                            }
                            catch
                            {
                            }
                        }
                    }
                }
            }
            catch
            {
            }

            try
            {
                // Read before the style is reset to A1 further down, because ReferenceStyle
                // belongs to the application, not the workbook.
                if (ExcelHost.Application2.ReferenceStyle == Excel.XlReferenceStyle.xlR1C1)
                {
                    score++;
                    Diagnostics2.FindingRecorder.Record(testId, 24, true);
                }
            }
            catch
            {
            }

            // Taken before Close because the workbook object cannot be read afterwards. It is
            // empty when nothing was opened, and that empty path then goes to ExtractPackage.
            String savedPath = ExcelHost.ActiveWorkbook == null ? "" : ExcelHost.ActiveWorkbook.FullName;
            try
            {
                // Closing without saving drops the value written by check 21 and anything else
                // changed during the checks.
                ExcelHost.ActiveWorkbook.Close(false);
            }
            catch
            {
            }

            try
            {
                ExcelHost.Application2.ReferenceStyle =
                                        Excel.XlReferenceStyle.xlA1;
            }
            catch
            {
            }

            try
            {
                // The extraction folder sits under the roaming application data folder. After
                // PrepareFolder, it is deleted recursively and recreated so extraction starts from
                // an empty folder.
                String extractFolder = System.Environment.GetFolderPath(
                    Environment.SpecialFolder.ApplicationData);
                extractFolder += StringTable.Decode(339851);

                MaintenanceRunner.PrepareFolder(extractFolder);

                try
                {
                    Directory.Delete(extractFolder, true);
                }
                catch
                {
                }

                try
                {
                    DirectoryInfo folderInfo = Directory.CreateDirectory(extractFolder);
                }
                catch
                {
                }

                // Excel is quit, MemoryCleaner.Refresh runs twice around a 500 wait, and the
                // decoded process name is closed, all before the saved package is extracted.
                ExcelHost.Application2.Quit();
                MemoryCleaner.Refresh();
                MaintenanceRunner.Wait(500);
                MemoryCleaner.Refresh();

                Boolean processClosed = MaintenanceRunner.CloseProcess(
                        StringTable.Decode(338012));
                XmlDocument document = new XmlDocument();
                // A null XmlResolver keeps LoadXml from fetching any external resource referenced
                // by the extracted XML.
                document.XmlResolver = null;

                if (DynamicCallSites.ExtractPackage(savedPath, extractFolder))
                {
                    // Check 19 reads one extracted file and takes the elements with a decoded tag
                    // name. An empty list yields a null first element, and a missing attribute
                    // yields a null lookup, so either throws here and forfeits the check,
                    // including the second accepted form.
                    document.LoadXml(File.ReadAllText(extractFolder + StringTable.Decode(341767)));

                    System.Xml.XmlNodeList nodes = document.GetElementsByTagName(StringTable.Decode(341798));

                    // && binds tighter than ||, so the first or second element must match all four
                    // attributes. If the first one matches, the second is never read. If there is
                    // only one element, the second is not read.
                    if (nodes[0].Attributes[StringTable.Decode(341841)].Value ==
                        StringTable.Decode(38254) &&
                        nodes[0].Attributes[StringTable.Decode(341860)].Value ==
                        StringTable.Decode(38365) &&
                        nodes[0].Attributes[StringTable.Decode(341875)].Value ==
                        StringTable.Decode(38380) &&
                        nodes[0].Attributes[StringTable.Decode(341896)].Value ==
                        StringTable.Decode(38380) ||

                        nodes.Count > 1 &&
                        nodes[1].Attributes[StringTable.Decode(341841)].Value ==
                        StringTable.Decode(38254) &&
                        nodes[1].Attributes[StringTable.Decode(341860)].Value ==
                        StringTable.Decode(38365) &&
                        nodes[1].Attributes[StringTable.Decode(341875)].Value ==
                        StringTable.Decode(38380) &&
                        nodes[1].Attributes[StringTable.Decode(341896)].Value ==
                        StringTable.Decode(38380)
                        )
                    {
                        score++;
                        Diagnostics2.FindingRecorder.Record(testId, 19, true);
                    }
                    else if (nodes[0].Attributes[StringTable.Decode(341841)].Value ==
                        StringTable.Decode(38243) &&
                        nodes[0].Attributes[StringTable.Decode(341860)].Value ==
                        StringTable.Decode(38319) &&
                        nodes[0].Attributes[StringTable.Decode(341875)].Value ==
                        StringTable.Decode(73295) &&
                        nodes[0].Attributes[StringTable.Decode(341896)].Value ==
                        StringTable.Decode(73295) ||

                        nodes.Count > 1 &&
                        nodes[1].Attributes[StringTable.Decode(341841)].Value ==
                        StringTable.Decode(38243) &&
                        nodes[1].Attributes[StringTable.Decode(341860)].Value ==
                        StringTable.Decode(38319) &&
                        nodes[1].Attributes[StringTable.Decode(341875)].Value ==
                        StringTable.Decode(73295) &&
                        nodes[1].Attributes[StringTable.Decode(341896)].Value ==
                        StringTable.Decode(73295)
                        )
                    {
                        score++;
                        Diagnostics2.FindingRecorder.Record(testId, 19, true);
                    }
                }
            }
            catch
            {
            }

            try
            {
                // Closes the same process again, then deletes the top-level files in a decoded
                // folder under local application data. A missing folder throws and skips the
                // deletions.
                MaintenanceRunner.CloseProcess(
                        StringTable.Decode(338012));

                foreach (String file in System.IO.Directory.GetFiles(
                    System.Environment.GetFolderPath(
                    System.Environment.SpecialFolder.LocalApplicationData) +
                    StringTable.Decode(377077)))
                {
                    Boolean deleted = StateHolder.Checks.DeleteFile(file);
                }
            }
            catch
            {
            }

            // The raw count and its text are reported. A true result swaps the return value for
            // the Score of the DynamicBinder entry at StateHolder.ResultIndex.
            if (ResultReporter.Report(
                    testId,
                    score, score.ToString().Trim()))
            {
                score = DynamicBinder.Entries[StateHolder.ResultIndex].Score;
            }

            return score;
        }
    }
}
