/*
 * Grades one Excel or Word task per public method by reading the live state of the workbook open
 * in ExcelHost, or a document opened through MissingArgs, and counting a single point when every
 * nested condition holds. Each method then passes the task number, the score and the score plus a
 * method-specific offset as text to ResultReporter.Report, and returns 1 when Report returns true
 * and 0 otherwise. Several checks branch on StateHolder.AccessVersion, because connection names,
 * expected addresses and document file names differ per version. Most checks wrap their Interop
 * reads in try/catch so that a missing chart, trendline, filter or paragraph leaves the score at
 * 0.
 */
using System;
using Microsoft.Office.Interop.Excel;

namespace Validation
{
    internal partial class WorkbookValidator
    {
        public static int CheckConnectionFormulas(int taskNumber)
        {
            int score = 0;
            // The first connection is refreshed and followed by Wait(2000), which gives the
            // refresh time to finish before the formulas on sheet 5 are read.
            ExcelHost.ActiveWorkbook.Connections[1].Refresh();
            MaintenanceRunner.Wait(2000);
            // B1, B2 and A2 on the fifth sheet are cells[row, column], so Cells[1, 2] is B1 and
            // Cells[2, 1] is A2.
            Microsoft.Office.Interop.Excel.Range cellB1 = (Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[5]).Cells[1, 2];
            Microsoft.Office.Interop.Excel.Range cellB2 = (Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[5]).Cells[2, 2];
            Microsoft.Office.Interop.Excel.Range cellA2 = (Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[5]).Cells[2, 1];
            // Three cases by AccessVersion each look up a connection under a different name. All
            // three compare the A1-style address of that connection's first range with the same
            // expected text.
            if ((StateHolder.AccessVersion == StringTable.Decode(1986) && ExcelHost.ActiveWorkbook.Connections[StringTable.Decode(440746)].Ranges[1].get_Address(Type.Missing, Type.Missing, XlReferenceStyle.xlA1, Type.Missing, Type.Missing) == StringTable.Decode(440811)) || (StateHolder.AccessVersion != StringTable.Decode(1986) && (StateHolder.AccessVersion != StringTable.Decode(17179) && ExcelHost.ActiveWorkbook.Connections[StringTable.Decode(440830)].Ranges[1].get_Address(Type.Missing, Type.Missing, XlReferenceStyle.xlA1, Type.Missing, Type.Missing) == StringTable.Decode(440811)) || (StateHolder.AccessVersion == StringTable.Decode(17179) && ExcelHost.ActiveWorkbook.Connections[StringTable.Decode(440883)].Ranges[1].get_Address(Type.Missing, Type.Missing, XlReferenceStyle.xlA1, Type.Missing, Type.Missing) == StringTable.Decode(440811))))
            {
                // B2's formula must match before the B1/A2 pair is looked at.
                if (cellB2.Formula.ToString() == StringTable.Decode(326905))
                {
                    // Three B1/A2 pairs are accepted, and the last two share the same expected A2
                    // formula.
                    if ((cellB1.Formula.ToString() == StringTable.Decode(440948) && cellA2.Formula.ToString() == StringTable.Decode(440985)) || ((cellB1.Formula.ToString() == StringTable.Decode(441022) && cellA2.Formula.ToString() == StringTable.Decode(441051)) || (cellB1.Formula.ToString() == StringTable.Decode(441084) && cellA2.Formula.ToString() == StringTable.Decode(441051))))
                    {
                        score++;
                    }
                }
            }
            // The third argument is the score plus 56 as text, so a passing score of 1 sends "57"
            // and a failing score sends "56".
            if (ResultReporter.Report(taskNumber, score, (score + 56).ToString())) return 1;
            return 0;
        }

        public static int CheckTrendlineEquation(int taskNumber)
        {
            int score = 0;
            try
            {
                // The first shape on sheet 1 must hold a chart; if there is no shape, chart,
                // series or trendline, the exception is swallowed and the score stays 0.
                Microsoft.Office.Interop.Excel.Chart chart = ((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Shapes.Item(1).Chart;
                // The chart type is compared with the raw enum value -4169 instead of a named
                // XlChartType member.
                if ((int)chart.ChartType == -4169)
                {
                    Microsoft.Office.Interop.Excel.Series series = (Microsoft.Office.Interop.Excel.Series)chart.SeriesCollection(1);
                    // Only the first trendline of the first series is checked: it must be
                    // polynomial and must show its equation.
                    if (((Microsoft.Office.Interop.Excel.Trendline)series.Trendlines(1)).Type == XlTrendlineType.xlPolynomial)
                    {
                        if (((Microsoft.Office.Interop.Excel.Trendline)series.Trendlines(1)).DisplayEquation)
                        {
                            score++;
                        }
                    }
                }
            }
            catch { }
            // Here the offset is 42, so a pass reports "43".
            if (ResultReporter.Report(taskNumber, score, (score + 42).ToString())) return 1;
            return 0;
        }

        public static int CheckTrendlineCellText(int taskNumber)
        {
            int score = 0;
            // Cells[13, 2] is B13; it is fetched outside the try, but only read after the chart
            // checks succeed.
            Microsoft.Office.Interop.Excel.Range cell = (Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[13, 2];
            try
            {
                Microsoft.Office.Interop.Excel.Chart chart = ((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Shapes.Item(1).Chart;
                // Repeats the chart, trendline type and equation checks of CheckTrendlineEquation
                // before looking at the cell.
                if ((int)chart.ChartType == -4169)
                {
                    Microsoft.Office.Interop.Excel.Series series = (Microsoft.Office.Interop.Excel.Series)chart.SeriesCollection(1);
                    if (((Microsoft.Office.Interop.Excel.Trendline)series.Trendlines(1)).Type == XlTrendlineType.xlPolynomial)
                    {
                        if (((Microsoft.Office.Interop.Excel.Trendline)series.Trendlines(1)).DisplayEquation)
                        {
                            // Either of two formula texts is accepted, and the computed Value2
                            // must then begin with a fixed prefix.
                            if (cell.Formula.ToString() == StringTable.Decode(441117) || cell.Formula.ToString() == StringTable.Decode(441144))
                            {
                                if (cell.Value2.ToString().StartsWith(StringTable.Decode(421579)))
                                {
                                    score++;
                                }
                            }
                        }
                    }
                }
            }
            catch { }
            if (ResultReporter.Report(taskNumber, score, (score + 25).ToString())) return 1;
            return 0;
        }

        public static int CheckSelectionAddress2(int taskNumber)
        {
            int score = 0;
            // One AccessVersion value expects one selection address and all other versions expect
            // another, both in A1 style.
            if (StateHolder.AccessVersion.Equals(StringTable.Decode(17179)))
            {
                // The current selection of Application2 is cast to Range, so the check reads the
                // address of whatever range the user left selected.
                if (((Microsoft.Office.Interop.Excel.Range)ExcelHost.Application2.Selection).get_Address(Type.Missing, Type.Missing, XlReferenceStyle.xlA1, Type.Missing, Type.Missing).ToString() == StringTable.Decode(441171))
                {
                    score++;
                }
            }
            else if (((Microsoft.Office.Interop.Excel.Range)ExcelHost.Application2.Selection).get_Address(Type.Missing, Type.Missing, XlReferenceStyle.xlA1, Type.Missing, Type.Missing).ToString() == StringTable.Decode(441204))
            {
                score++;
            }
            if (ResultReporter.Report(taskNumber, score, (score + 11).ToString())) return 1;
            return 0;
        }

        public static int CheckTopTenFormatting(int taskNumber)
        {
            int score = 0;
            // Rows 5 to 24 of column C, 20 cells in all, must each pass; a single failing cell
            // ends the method.
            for (int row = 5; row <= 24; row++)
            {
                Microsoft.Office.Interop.Excel.Range cell = (Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[row, 3];
                try
                {
                    // The first format condition of each cell is cast to Top10; if there is no
                    // condition or it is another kind, the cast throws and the catch returns 0.
                    Microsoft.Office.Interop.Excel.Top10 topTen = (Microsoft.Office.Interop.Excel.Top10)cell.FormatConditions[1];
                    // The font colour is compared as text with two accepted values.
                    if (topTen.Font.Color.ToString() == StringTable.Decode(441237) || topTen.Font.Color.ToString() == StringTable.Decode(279416))
                    {
                        // The rule must be the top 15 percent; rank 15 without Percent would mean
                        // the top 15 items and fails.
                        if (topTen.Rank == 15 && topTen.Percent && topTen.TopBottom == XlTopBottom.xlTop10Top)
                        {
                            continue;
                        }

                        // A cell with a matching colour but the wrong rank, unit or direction
                        // returns 0 here without calling Report.
                        return 0;
                    }

                    return 0;
                }
                catch { return 0; }
            }
            // Reached only when all 20 cells pass the loop, so the score is 0 or 1 at this point
            // only through this increment.
            score++;
            if (ResultReporter.Report(taskNumber, score, (score + 19).ToString())) return 1;
            return 0;
        }

        public static int CheckWordDocument(int taskNumber)
        {
            int score = 0;
            // The document name depends on AccessVersion: four specific versions have their own
            // names, and any other version falls to the last name.
            string documentName = "";
            if (StateHolder.AccessVersion == StringTable.Decode(1986))
            {
                documentName = StringTable.Decode(441250);
            }
            else if (StateHolder.AccessVersion == StringTable.Decode(17179))
            {
                documentName = StringTable.Decode(441271);
            }
            else if (StateHolder.AccessVersion == StringTable.Decode(2012))
            {
                documentName = StringTable.Decode(441288);
            }
            else if (StateHolder.AccessVersion == StringTable.Decode(2416))
            {
                documentName = StringTable.Decode(441315);
            }
            else
            {
                documentName = StringTable.Decode(441342);
            }
            // The path is DatabasePath, a decoded separator piece and the chosen name; if the file
            // is absent the score stays 0.
            if (System.IO.File.Exists(StateHolder.DatabasePath + StringTable.Decode(145648) + documentName))
            {
                // If any of these three flags is set, the point is given without opening the
                // document in Word.
                if (bypassFirstCheck || (ExtendedCheckOne || ExtendedCheckTwo))
                {
                    score++;
                }
                else
                {
                    // A registry value is written under the key built from RegistryKeyName before
                    // Word starts, and the same value is deleted after the document has been read.
                    RegistryHelper.WriteValue(StringTable.Decode(93165) + StateHolder.RegistryKeyName + StringTable.Decode(93254), StringTable.Decode(93281), 1, StateHolder.UseSecureMode);
                    MissingArgs.Start(true);
                    // ActiveDocument is cleared first, so a failed Open leaves it null rather than
                    // holding an earlier document.
                    MissingArgs.ActiveDocument = null;
                    try
                    {
                        Microsoft.Office.Interop.Word.Documents documents = MissingArgs.WordApplication.Documents;
                        object fileName = StateHolder.DatabasePath + StringTable.Decode(145648) + documentName;
                        object confirmConversions = false;
                        object readOnly = true;
                        object addToRecentFiles = Type.Missing;
                        object passwordDocument = Type.Missing;
                        object passwordTemplate = Type.Missing;
                        object revert = Type.Missing;
                        object writePasswordDocument = Type.Missing;
                        object writePasswordTemplate = Type.Missing;
                        object format = Type.Missing;
                        object encoding = Type.Missing;
                        object visible = Type.Missing;
                        object openAndRepair = Type.Missing;
                        object documentDirection = Type.Missing;
                        object noEncodingDialog = true;
                        object xmlTransform = Type.Missing;
                        // The file is opened read-only, with no conversion prompt and no encoding
                        // dialog; every other optional Open argument is Type.Missing.
                        MissingArgs.ActiveDocument = documents.Open(ref fileName, ref confirmConversions, ref readOnly, ref addToRecentFiles, ref passwordDocument, ref passwordTemplate, ref revert, ref writePasswordDocument, ref writePasswordTemplate, ref format, ref encoding, ref visible, ref openAndRepair, ref documentDirection, ref noEncodingDialog, ref xmlTransform);
                    }
                    catch { }
                    try
                    {
                    // The content checks run only when exactly one document is open in this Word
                    // instance.
                    if (MissingArgs.WordApplication.Documents.Count == 1)
                    {
                        // At least 150 words are required. Reading a paragraph 7, 10 or 15 that the
                        // document lacks throws into the catch below, leaving the score at 0.
                        if (MissingArgs.WordApplication.ActiveDocument.Words.Count >= 150)
                        {
                            // Any one of four tests passes: paragraph 10 contains either of two
                            // texts, paragraph 15 contains a third, or paragraph 7 contains a
                            // fourth.
                            if (MissingArgs.WordApplication.ActiveDocument.Paragraphs[10].Range.Text.Contains(StringTable.Decode(441367)) || MissingArgs.WordApplication.ActiveDocument.Paragraphs[10].Range.Text.Contains(StringTable.Decode(147197)) || MissingArgs.WordApplication.ActiveDocument.Paragraphs[15].Range.Text.Contains(StringTable.Decode(327485)) || MissingArgs.WordApplication.ActiveDocument.Paragraphs[7].Range.Text.Contains(StringTable.Decode(425885)))
                            {
                                score++;
                            }
                        }
                    }
                    }
                    catch { }
                    // Removes the value written before Word was started; the returned flag is not
                    // read afterwards.
                    bool valueRemoved = RegistryHelper.DeleteValue(StringTable.Decode(93165) + StateHolder.RegistryKeyName + StringTable.Decode(93254), StringTable.Decode(93281), StateHolder.UseSecureMode);
                }
            }
            if (ResultReporter.Report(taskNumber, score, (score + 42).ToString())) return 1;
            return 0;
        }

        public static int CheckCellInteriorColor(int taskNumber)
        {
            int score = 0;
            // Cells[10, 3] is C10 on the first sheet.
            Microsoft.Office.Interop.Excel.Range cell = (Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[10, 3];
            // The sheet must have no list objects (tables) at all before the cell is checked.
            if (((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).ListObjects.Count == 0)
            {
                if (cell.Formula.ToString() == StringTable.Decode(421612))
                {
                    // The interior colour, compared as text, must equal one of three accepted
                    // values.
                    if (cell.Interior.Color.ToString() == StringTable.Decode(441384) || cell.Interior.Color.ToString() == StringTable.Decode(441401) || cell.Interior.Color.ToString() == StringTable.Decode(441418))
                    {
                        score++;
                    }
                }
            }
            if (ResultReporter.Report(taskNumber, score, (score + 21).ToString())) return 1;
            return 0;
        }

        public static int CheckAutoFilter(int taskNumber)
        {
            int score = 0;
            try
            {
                // Criteria1 is cast to an Array, which holds only when the first filter column has
                // a list of values; a single criterion makes the cast throw, and the score stays
                // 0.
                System.Array criteria = (System.Array)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).AutoFilter.Filters[1].Criteria1;
                // The array from Excel is 1-based, so indices 1 to 11 are read; with fewer than 11
                // entries GetValue throws into the catch.
                for (int index = 1; index <= 11; index++)
                {
                    // If any of the 11 criteria contains the excluded text, the method returns 0
                    // without reporting.
                    if (criteria.GetValue(index).ToString().Contains(StringTable.Decode(327245)))
                    {
                        return 0;
                    }
                }
                // The sheet must be in filter mode and the first filter must be on.
                if (((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).FilterMode && ((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).AutoFilter.Filters[1].On)
                {
                    // Exactly 11 criteria are required, so a twelfth selected value also fails.
                    if (criteria.Length == 11)
                    {
                        // Filters on the second and third columns must both be off, so only the
                        // first column is filtered.
                        if (!((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).AutoFilter.Filters[2].On && !((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).AutoFilter.Filters[3].On)
                        {
                            score++;
                        }
                    }
                }
            }
            catch { }
            if (ResultReporter.Report(taskNumber, score, (score + 43).ToString())) return 1;
            return 0;
        }

        public static int CheckHyperlinkTarget(int taskNumber)
        {
            int score = 0;
            // Reads the first hyperlink of N37 (row 37, column 14) on sheet 3 and compares its
            // SubAddress, the in-workbook target, with the expected text; a cell with no hyperlink
            // is not caught here.
            if (((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[3]).Cells[37, 14]).Hyperlinks[1].SubAddress.ToString() == StringTable.Decode(441435))
            {
                score++;
            }
            if (ResultReporter.Report(taskNumber, score, (score + 27).ToString())) return 1;
            return 0;
        }

        public static int CheckPageBreak(int taskNumber)
        {
            int score = 0;
            // The first horizontal page break on sheet 1 must begin at row 44, meaning the break
            // falls between rows 43 and 44.
            if (((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).HPageBreaks[1].Location.Row == 44)
            {
                score++;
            }
            if (ResultReporter.Report(taskNumber, score, (score + 92).ToString())) return 1;
            return 0;
        }

        public static int CheckPivotGrandTotals(int taskNumber)
        {
            int score = 0;
            // The first pivot table on the second sheet is used by this check.
            Microsoft.Office.Interop.Excel.PivotTable pivotTable = (Microsoft.Office.Interop.Excel.PivotTable)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[2]).PivotTables(1);
            // Grand totals must be shown for columns and hidden for rows; any other combination
            // scores 0.
            if (pivotTable.ColumnGrand)
            {
                if (!pivotTable.RowGrand)
                {
                    score++;
                }
            }
            if (ResultReporter.Report(taskNumber, score, (score + 62).ToString())) return 1;
            return 0;
        }

        public static int CheckPivotLayout(int taskNumber)
        {
            int score = 0;
            // The pivot table's default row layout must be outline form; compact and tabular both
            // fail.
            if (((Microsoft.Office.Interop.Excel.PivotTable)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[2]).PivotTables(1)).LayoutRowDefault == XlLayoutRowType.xlOutlineRow)
            {
                score++;
            }
            if (ResultReporter.Report(taskNumber, score, (score + 66).ToString())) return 1;
            return 0;
        }
    }
}
