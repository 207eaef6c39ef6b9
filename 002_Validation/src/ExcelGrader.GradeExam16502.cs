/*
 * Grades one numbered practice-exam task by finding the candidate's workbook through Excel
 * interop, saving it, and then inspecting its sheets, cells, tables, charts, shapes, windows and
 * page setup. After AttachExcel refreshes the shared workbooks and excelApplication fields, the
 * search picks the first open workbook whose full name contains the task tag, or any workbook in
 * HTML format, and resaves an HTML one as an Open XML workbook. A switch on taskNumber then builds
 * an answer table keyed by StateHolder.AccessVersion, scores six subtasks as 0 or 1 into
 * DynamicBinder, and counts the passed ones into the project grade. Every subtask check sits in
 * its own try with an empty catch, so any lookup that throws leaves that subtask at 0 and grading
 * moves on to the next one.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace Validation
{
    partial class ExcelGrader
    {
        /// <summary>
        /// Grades one task of the practice exam against the candidate's open workbook. Each subtask
        /// grade goes into DynamicBinder.Entries[StateHolder.ResultIndex].Projects[taskNumber -
        /// 1].Tasks[i].Grade, and the task total goes into that sequence's Grade. The return value
        /// is always 0, so callers must read the results from DynamicBinder rather than from the
        /// return.
        /// </summary>
        int GradeExam16502(int scenario, int taskNumber)
        {
            // Stays null when no open workbook matches the search below; each case tests for null
            // before grading, and the save step relies on its catch in that situation.
            Microsoft.Office.Interop.Excel.Workbook workbook = null;
            // chart and titleChart are only assigned in task 1, where both read the same first
            // shape on the main sheet.
            Microsoft.Office.Interop.Excel.Chart chart;
            Microsoft.Office.Interop.Excel.Chart titleChart;
            // Refreshes workbooks and excelApplication, so the search below sees the workbooks as they
            // are now and not a list from an earlier call.
            AttachExcel(ref workbooks, ref excelApplication);
            // With no workbooks collection or an empty one, the search is skipped, workbook stays
            // null and no subtask grade is written.
            if (workbooks != null && workbooks.Count > 0)
            {
                // Workbooks are visited in the order Excel's collection yields them, and the break
                // below keeps only the first match, so with two candidate workbooks open the
                // earlier one wins.
                foreach (Microsoft.Office.Interop.Excel.Workbook openWorkbook in workbooks)
                {
                    // Contains tests for a substring, so the tag for task 1 also matches a name
                    // holding the same tag followed by 12. An HTML-format workbook is taken
                    // whatever its name.
                    if (openWorkbook.FullName.Contains(StringTable.Decode(714074) + taskNumber) || openWorkbook.FileFormat == Microsoft.Office.Interop.Excel.XlFileFormat.xlHtml)
                    {
                        workbook = openWorkbook;

                        if (openWorkbook.FileFormat == Microsoft.Office.Interop.Excel.XlFileFormat.xlHtml)
                        {
                            // The target path is DatabasePath, a fixed piece, the task number,
                            // another fixed piece, this project's Filename and an ending, saved as
                            // xlOpenXMLWorkbook. After SaveAs the open workbook refers to the new
                            // file, so the Save below writes there and not back to the HTML
                            // source.
                            workbook.SaveAs(StateHolder.DatabasePath + StringTable.Decode(714103) + taskNumber + StringTable.Decode(33990) + DynamicBinder.Entries[StateHolder.ResultIndex].Projects[taskNumber - 1].Filename + StringTable.Decode(80728), Microsoft.Office.Interop.Excel.XlFileFormat.xlOpenXMLWorkbook, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Microsoft.Office.Interop.Excel.XlSaveAsAccessMode.xlNoChange, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                        }

                        // Stops at the first match so a later workbook cannot replace the one
                        // already chosen.
                        break;

                    }

                }
            }

            // When workbook is null, Save throws a NullReferenceException that the empty catch
            // absorbs, and the switch below then skips every subtask check.
            try
            {
                workbook.Save();
                Stopwatch saveTimer = new Stopwatch();
                saveTimer.Start();
                // Polls the Saved flag every 100 ms for at most 4000 ms, which is about 40 rounds;
                // it leaves early as soon as Excel reports the workbook saved, and a save still
                // pending after that time does not stop grading.
                while (workbook.Saved == false && saveTimer.ElapsedMilliseconds < 4000)
                {//wait a little
                    MemoryCleaner.Refresh();

                    Thread.Sleep(100);
                }
                saveTimer.Stop();

            }
            catch
            { }
            // Maps each version key to an array of expected values read by position; dynamic lets
            // one array mix strings and numbers, as task 3 does with its margin values.
            Dictionary<string, dynamic[]> answers = new Dictionary<string, dynamic[]>();
            // A taskNumber outside 1 to 7 matches no case, so nothing is graded or totalled and
            // the method goes straight to its return.
            switch (taskNumber)
            {
                # region Case1
                case 1:

                    if (workbook != null)
                    {
                        // The first key row holds the same five values in every case. Task 1 reads
                        // positions 5 and 6 from the version's array, so under that key those two
                        // checks throw IndexOutOfRangeException and score 0.
                        answers.Add(StringTable.Decode(1986), new dynamic[] { StringTable.Decode(222125), StringTable.Decode(377025), StringTable.Decode(135139), StringTable.Decode(341286), StringTable.Decode(394882) });
                        answers.Add(StringTable.Decode(36425), new dynamic[] { StringTable.Decode(273608), StringTable.Decode(716738), StringTable.Decode(716757), StringTable.Decode(318689), StringTable.Decode(716766), StringTable.Decode(716777), StringTable.Decode(716852) });
                        answers.Add(StringTable.Decode(17179), new dynamic[] { StringTable.Decode(346066), StringTable.Decode(716738), StringTable.Decode(716757), StringTable.Decode(318689), StringTable.Decode(716766), StringTable.Decode(716883), StringTable.Decode(716962) });
                        answers.Add(StringTable.Decode(2012), new dynamic[] { StringTable.Decode(346193), StringTable.Decode(716738), StringTable.Decode(716757), StringTable.Decode(318689), StringTable.Decode(716766), StringTable.Decode(716995), StringTable.Decode(717074) });
                        // Either sheet stays null when no sheet carries the expected name; every
                        // check that then touches the missing sheet throws inside its try and
                        // scores 0.
                        Microsoft.Office.Interop.Excel.Worksheet mainSheet = null;
                        Microsoft.Office.Interop.Excel.Worksheet supportSheet = null;

                        foreach (Microsoft.Office.Interop.Excel.Worksheet sheet in workbook.Sheets)
                        {
                            // StateHolder.AccessVersion must equal one of the four keys added
                            // above; this lookup is outside any try, so any other value throws
                            // KeyNotFoundException out of GradeExam16502.
                            if (sheet.Name == answers[StateHolder.AccessVersion][0].ToString())
                            {
                                mainSheet = sheet;
                            }
                            try
                            {
                                if (sheet.Name == answers[StateHolder.AccessVersion][1].ToString())
                                {
                                    supportSheet = sheet;
                                }
                            }
                            catch { }

                        }
                        // Each subtask follows one pattern: its grade is first set to 0, then
                        // raised to 1 only when every nested condition holds, and any exception on
                        // the way keeps the 0.
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[taskNumber - 1].Tasks[0].Grade = 0;
                        try
                        {
                            // Cells[3000, 4] is cell D3000. An empty cell gives a null Value, and
                            // ToString on it throws, so an empty D3000 scores 0.
                            if (((object)(mainSheet.Cells[3000, 4].Value)).ToString().StartsWith(answers[StateHolder.AccessVersion][2].ToString()) == true)
                            {
                                DynamicBinder.Entries[StateHolder.ResultIndex].Projects[taskNumber - 1].Tasks[0].Grade = 1;
                            }
                        }
                        catch { }
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[taskNumber - 1].Tasks[1].Grade = 0;
                        try
                        {
                            // ListObjects is 1-based, so ListObjects[1] is the first table on the
                            // sheet; the count test avoids indexing an empty collection. The table
                            // passes only with the expected style name and banded rows switched
                            // off.
                            if (mainSheet.ListObjects.Count > 0)
                            {
                                if (mainSheet.ListObjects[1].TableStyle.Name == answers[StateHolder.AccessVersion][3].ToString())
                                {
                                    if (mainSheet.ListObjects[1].ShowTableStyleRowStripes == false)
                                    {
                                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[taskNumber - 1].Tasks[1].Grade = 1;
                                    }
                                }
                            }
                        }
                        catch { }
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[taskNumber - 1].Tasks[2].Grade = 0;
                        try
                        {
                            // C1 and J1 must share the same number format, and J1's Value2, the
                            // raw stored value without date or currency conversion, must match the
                            // expected text exactly.
                            if (supportSheet.Cells[1, 3].NumberFormat.Equals(supportSheet.Cells[1, 10].NumberFormat))
                            {

                                if (((object)(supportSheet.Cells[1, 10].Value2)).ToString() == answers[StateHolder.AccessVersion][4].ToString())
                                {
                                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[taskNumber - 1].Tasks[2].Grade = 1;


                                }
                            }
                        }
                        catch { }

                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[taskNumber - 1].Tasks[3].Grade = 0;
                        try
                        {

                            // The decoded piece is stripped from J34's formula before the prefix
                            // test; N34's formula, stripped the same way, may equal either of two
                            // accepted forms.
                            if (((string)(supportSheet.Cells[34, 10].Formula)).ToString().Replace(StringTable.Decode(92920), "").StartsWith(StringTable.Decode(717107)) == true)
                            {
                                if (((string)(supportSheet.Cells[34, 14].Formula)).ToString().Replace(StringTable.Decode(92920), "").Equals(StringTable.Decode(717124)) == true || ((string)(supportSheet.Cells[34, 14].Formula)).ToString().Replace(StringTable.Decode(92920), "").Equals(StringTable.Decode(717149)) == true)
                                {
                                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[taskNumber - 1].Tasks[3].Grade = 1;
                                }

                            }

                        }
                        catch { }
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[taskNumber - 1].Tasks[4].Grade = 0;
                        try
                        {
                            // Reads the first shape on the main sheet; if that shape holds no
                            // chart, reading Chart throws and the subtask scores 0.
                            chart = (Microsoft.Office.Interop.Excel.Chart)(mainSheet.Shapes.Item(1).Chart);
                            // The chart must be a plain line chart with exactly one series, and
                            // that series' formula must contain the expected reference text.
                            if (chart.ChartType == Microsoft.Office.Interop.Excel.XlChartType.xlLine && chart.SeriesCollection().Count == 1)
                            {
                                if (((string)(chart.SeriesCollection().Item(1).Formula)).ToString().Contains(answers[StateHolder.AccessVersion][5].ToString()))
                                {
                                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[taskNumber - 1].Tasks[4].Grade = 1;
                                }
                            }
                        }
                        catch { }
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[taskNumber - 1].Tasks[5].Grade = 0;
                        try
                        {
                            // Rereads the same first shape, so the title is judged on the chart
                            // that subtask 4 looked at.
                            titleChart = (Microsoft.Office.Interop.Excel.Chart)(mainSheet.Shapes.Item(1).Chart);
                            if (titleChart.HasTitle == true)
                            {
                                // The caption is trimmed first, so leading or trailing spaces
                                // typed by the candidate do not fail the match.
                                if (titleChart.ChartTitle.Caption.Trim() == answers[StateHolder.AccessVersion][6].ToString())
                                {
                                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[taskNumber - 1].Tasks[5].Grade = 1;
                                }
                            }
                        }
                        catch { }
                    }
                    // The project total is reset and recounted even when workbook is null; in that
                    // situation the subtask grades were not touched, so the count reflects
                    // whatever grades the tasks already held.
                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[taskNumber - 1].Grade = 0;
                    // Counts every entry in Tasks with a positive grade, including any beyond the
                    // six set here; grades of 1, 0, 1, 1, 0, 1 give a total of 4.
                    foreach (DynamicBinder.MOS2016_TASK task in DynamicBinder.Entries[StateHolder.ResultIndex].Projects[taskNumber - 1].Tasks)
                    {
                        if (task.Grade > 0)
                        {
                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[taskNumber - 1].Grade += 1;
                        }
                    }
                    break;
                #endregion Case1

                #region Case2
                case 2:

                    if (workbook != null)
                    {
                        answers.Add(StringTable.Decode(1986), new dynamic[] { StringTable.Decode(222125), StringTable.Decode(377025), StringTable.Decode(135139), StringTable.Decode(341286), StringTable.Decode(394882) });
                        // These arrays hold nine entries each; position 0 serves both as the main
                        // sheet name and as the expected text of the first SmartArt node.
                        answers.Add(StringTable.Decode(36425), new dynamic[] { StringTable.Decode(38243), StringTable.Decode(37875), StringTable.Decode(717176), StringTable.Decode(38319), StringTable.Decode(717203), StringTable.Decode(339799), StringTable.Decode(717224), StringTable.Decode(717231), StringTable.Decode(369348) });
                        answers.Add(StringTable.Decode(17179), new dynamic[] { StringTable.Decode(38277), StringTable.Decode(714692), StringTable.Decode(717296), StringTable.Decode(38407), StringTable.Decode(717203), StringTable.Decode(339799), StringTable.Decode(717224), StringTable.Decode(717315), StringTable.Decode(369474) });
                        answers.Add(StringTable.Decode(2012), new dynamic[] { StringTable.Decode(717422), StringTable.Decode(717443), StringTable.Decode(717462), StringTable.Decode(717493), StringTable.Decode(717203), StringTable.Decode(339799), StringTable.Decode(717224), StringTable.Decode(717510), StringTable.Decode(425956) });


                        Microsoft.Office.Interop.Excel.Worksheet mainSheet = null;
                        Microsoft.Office.Interop.Excel.Worksheet supportSheet = null;

                        foreach (Microsoft.Office.Interop.Excel.Worksheet sheet in workbook.Sheets)
                        {
                            if (sheet.Name == answers[StateHolder.AccessVersion][0].ToString())
                            {
                                mainSheet = sheet;
                            }
                            // Both names are tested on every sheet, so the loop ends with the last
                            // sheet carrying each name, or null.
                            if (sheet.Name == answers[StateHolder.AccessVersion][1].ToString()) { supportSheet = sheet; }
                        }

                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[taskNumber - 1].Tasks[0].Grade = 0;
                        try
                        {
                            // Sheets is 1-based, so Sheets[4] is the fourth sheet by position;
                            // fewer than four sheets, or a chart sheet in that position, makes the
                            // cast or index throw and the subtask score 0.
                            if (((Microsoft.Office.Interop.Excel.Worksheet)(workbook.Sheets[4])).Name == answers[StateHolder.AccessVersion][2].ToString()) { DynamicBinder.Entries[StateHolder.ResultIndex].Projects[taskNumber - 1].Tasks[0].Grade = 1; }
                        }
                        catch { }
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[taskNumber - 1].Tasks[1].Grade = 0;
                        try
                        {
                            // Both C50 and D52 must have a number format containing the same
                            // decoded text.
                            if (((string)(mainSheet.Cells[50, 3].NumberFormat)).ToString().Contains(StringTable.Decode(717605)) == true)
                            {
                                if (((string)(mainSheet.Cells[52, 4].NumberFormat)).ToString().Contains(StringTable.Decode(717605)) == true) { DynamicBinder.Entries[StateHolder.ResultIndex].Projects[taskNumber - 1].Tasks[1].Grade = 1; }
                            }
                        }
                        catch { }
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[taskNumber - 1].Tasks[2].Grade = 0;
                        try
                        {
                            // This sheet is found by the name at position 3 rather than through
                            // the loop above; it passes only when no tables remain on it and C5
                            // shows the value at position 4.
                            if (((Microsoft.Office.Interop.Excel.Worksheet)(workbook.Sheets[answers[StateHolder.AccessVersion][3].ToString()])).ListObjects.Count == 0)
                            {
                                if (((object)(((Microsoft.Office.Interop.Excel.Worksheet)(workbook.Sheets[answers[StateHolder.AccessVersion][3].ToString()])).Cells[5, 3].Value)).ToString() == answers[StateHolder.AccessVersion][4].ToString())
                                {
                                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[taskNumber - 1].Tasks[2].Grade = 1;
                                }
                            }
                        }
                        catch { }
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[taskNumber - 1].Tasks[3].Grade = 0;
                        try
                        {
                            // K1 and K2 are each checked twice, once for text in the formula and
                            // once for the computed value, so a typed-in value without the formula
                            // fails.
                            if (((string)(supportSheet.Cells[1, 11].Formula)).ToString().Contains(StringTable.Decode(717644)) == true)
                            {
                                if (((object)(supportSheet.Cells[1, 11].Value)).ToString() == answers[StateHolder.AccessVersion][5].ToString())
                                {
                                    if (((string)(supportSheet.Cells[2, 11].Formula)).ToString().Contains(StringTable.Decode(445492)) == true)
                                    {
                                        if (((object)(supportSheet.Cells[2, 11].Value)).ToString().StartsWith(answers[StateHolder.AccessVersion][6].ToString()) == true) { DynamicBinder.Entries[StateHolder.ResultIndex].Projects[taskNumber - 1].Tasks[3].Grade = 1; }
                                    }
                                }
                            }
                        }
                        catch { }
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[taskNumber - 1].Tasks[4].Grade = 0;
                        try
                        {
                            // Only the series count and the series formula are checked here; the
                            // chart type is not tested.
                            Microsoft.Office.Interop.Excel.Chart dataChart = (Microsoft.Office.Interop.Excel.Chart)(mainSheet.Shapes.Item(1).Chart);
                            if (dataChart.SeriesCollection().Count == 1)
                            {
                                // The decoded piece is removed from the series formula before the
                                // search, so the expected reference is matched without it.
                                if (((string)(dataChart.SeriesCollection().Item(1).Formula)).ToString().Replace(StringTable.Decode(92920), "").Contains(answers[StateHolder.AccessVersion][7].ToString()) == true) { DynamicBinder.Entries[StateHolder.ResultIndex].Projects[taskNumber - 1].Tasks[4].Grade = 1; }
                            }
                        }
                        catch { }
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[taskNumber - 1].Tasks[5].Grade = 0;
                        try
                        {
                            // Shapes.Item(2) is the second shape on the main sheet; its Top, in
                            // points from the top of the sheet, must exceed 350, and it must hold
                            // SmartArt.
                            Microsoft.Office.Interop.Excel.Shape smartArtShape = (Microsoft.Office.Interop.Excel.Shape)(mainSheet.Shapes.Item(2));
                            if (smartArtShape.Top > 350)
                            {
                                if (smartArtShape.HasSmartArt == Microsoft.Office.Core.MsoTriState.msoTrue)
                                {
                                    if (smartArtShape.SmartArt.Layout.Name == answers[StateHolder.AccessVersion][8].ToString())
                                    {
                                        // Nodes is 1-based, so this reads the text of the first
                                        // SmartArt node and expects the same value used as the
                                        // main sheet name.
                                        if (smartArtShape.SmartArt.Nodes[1].TextFrame2.TextRange.Text == answers[StateHolder.AccessVersion][0].ToString())
                                        { DynamicBinder.Entries[StateHolder.ResultIndex].Projects[taskNumber - 1].Tasks[5].Grade = 1; }
                                    }
                                }
                            }
                        }
                        catch { }
                    }
                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[taskNumber - 1].Grade = 0;
                    foreach (DynamicBinder.MOS2016_TASK task in DynamicBinder.Entries[StateHolder.ResultIndex].Projects[taskNumber - 1].Tasks)
                    {
                        if (task.Grade > 0)
                        {
                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[taskNumber - 1].Grade += 1;
                        }
                    }
                    break;
                #endregion Case2

                #region Case3
                case 3:

                    if (workbook != null)
                    {
                        answers.Add(StringTable.Decode(1986), new dynamic[] { StringTable.Decode(222125), StringTable.Decode(377025), StringTable.Decode(135139), StringTable.Decode(341286), StringTable.Decode(394882) });
                        // Positions 3 and 4 are numbers; 36 is stored as an int and the (double)
                        // cast on the dynamic value converts it at run time. Under the first key
                        // those positions hold strings, so the cast throws and the margin subtask
                        // scores 0.
                        answers.Add(StringTable.Decode(36425), new dynamic[] { StringTable.Decode(714864), StringTable.Decode(717651), StringTable.Decode(717664), 7.2, 36 });
                        answers.Add(StringTable.Decode(17179), new dynamic[] { StringTable.Decode(715407), StringTable.Decode(328084), StringTable.Decode(717844), 28.3, 56.7 });
                        answers.Add(StringTable.Decode(2012), new dynamic[] { StringTable.Decode(718030), StringTable.Decode(718071), StringTable.Decode(718088), 28.3, 56.7 });
                        Microsoft.Office.Interop.Excel.Worksheet mainSheet = null;
                        Microsoft.Office.Interop.Excel.Worksheet supportSheet = null;

                        foreach (Microsoft.Office.Interop.Excel.Worksheet sheet in workbook.Sheets)
                        {
                            if (sheet.Name == answers[StateHolder.AccessVersion][0].ToString())
                            {
                                mainSheet = sheet;
                            }

                            if (sheet.Name == answers[StateHolder.AccessVersion][1].ToString()) { supportSheet = sheet; }

                        }
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[taskNumber - 1].Tasks[0].Grade = 0;
                        try
                        {
                            // SubAddress is the location inside the workbook that the first
                            // hyperlink points to; it must equal the support sheet's name followed
                            // by a fixed suffix.
                            if (((string)(mainSheet.Hyperlinks[1].SubAddress)) == answers[StateHolder.AccessVersion][1].ToString() + StringTable.Decode(718310))
                            {
                                // get_Address with the defaults returns an absolute A1 address
                                // such as $A$1, and the hyperlink's anchor must start with the
                                // expected text.
                                if (((string)(mainSheet.Hyperlinks[1].Range.get_Address(Type.Missing, Type.Missing, Microsoft.Office.Interop.Excel.XlReferenceStyle.xlA1, Type.Missing, Type.Missing))).StartsWith(StringTable.Decode(389668)) == true) { DynamicBinder.Entries[StateHolder.ResultIndex].Projects[taskNumber - 1].Tasks[0].Grade = 1; }
                            }
                        }
                        catch { }
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[taskNumber - 1].Tasks[1].Grade = 0;
                        try
                        {
                            // C5 and E6 must each contain the expected function text in their
                            // formulas.
                            if (((string)(mainSheet.Cells[5, 3].Formula)).Contains(StringTable.Decode(718317)) == true)
                            {
                                if (((string)(mainSheet.Cells[6, 5].Formula)).Contains(StringTable.Decode(718342)) == true) { DynamicBinder.Entries[StateHolder.ResultIndex].Projects[taskNumber - 1].Tasks[1].Grade = 1; }
                            }
                        }
                        catch { }
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[taskNumber - 1].Tasks[2].Grade = 0;
                        try
                        {
                            // The first table must show its totals row, and columns 2 through 5 of
                            // that row must all start with the same formula text. Cells[1, n]
                            // counts from the totals row itself, and its first column is not
                            // checked.
                            if (mainSheet.ListObjects[1].ShowTotals == true)
                            {
                                if (((string)(mainSheet.ListObjects[1].TotalsRowRange.Cells[1, 2].Formula)).StartsWith(StringTable.Decode(718365)) == true)
                                {
                                    if (((string)(mainSheet.ListObjects[1].TotalsRowRange.Cells[1, 3].Formula)).StartsWith(StringTable.Decode(718365)) == true)
                                    {
                                        if (((string)(mainSheet.ListObjects[1].TotalsRowRange.Cells[1, 4].Formula)).StartsWith(StringTable.Decode(718365)) == true)
                                        {
                                            if (((string)(mainSheet.ListObjects[1].TotalsRowRange.Cells[1, 5].Formula)).StartsWith(StringTable.Decode(718365)) == true)
                                            { DynamicBinder.Entries[StateHolder.ResultIndex].Projects[taskNumber - 1].Tasks[2].Grade = 1; }
                                        }
                                    }
                                }
                            }
                        }
                        catch { }
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[taskNumber - 1].Tasks[3].Grade = 0;
                        try
                        {
                            // G3 and H3 must each show the expected value and each contain the
                            // same function text in their formulas.
                            if (((object)(mainSheet.Cells[3, 7].Value)).ToString() == StringTable.Decode(718384))
                            {
                                if (((string)(mainSheet.Cells[3, 7].Formula)).Contains(StringTable.Decode(433269)) == true)
                                {
                                    if (((object)(mainSheet.Cells[3, 8].Value)).ToString() == StringTable.Decode(718391))
                                    {
                                        if (((string)(mainSheet.Cells[3, 8].Formula)).Contains(StringTable.Decode(433269)) == true)
                                        { DynamicBinder.Entries[StateHolder.ResultIndex].Projects[taskNumber - 1].Tasks[3].Grade = 1; }
                                    }
                                }
                            }
                        }
                        catch { }

                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[taskNumber - 1].Tasks[4].Grade = 0;
                        try
                        {
                            // Passes only when the main sheet has no shapes and the support sheet
                            // has exactly one, and that one holds a chart.
                            if (mainSheet.Shapes.Count == 0)
                            {
                                if (supportSheet.Shapes.Count == 1)
                                {
                                    if (supportSheet.Shapes.Item(1).HasChart == Microsoft.Office.Core.MsoTriState.msoTrue)
                                    {
                                        // The decoded character is removed from both the series
                                        // formula and the expected text before the exact
                                        // comparison, so the two sides are normalized the same
                                        // way.
                                        if (((string)(supportSheet.Shapes.Item(1).Chart.SeriesCollection().Item(1).Formula)).ToString().Replace(StringTable.Decode(32127), "") == answers[StateHolder.AccessVersion][2].ToString().Replace(StringTable.Decode(32127), ""))
                                        {
                                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[taskNumber - 1].Tasks[4].Grade = 1;
                                        }
                                    }
                                }
                            }
                        }
                        catch { }

                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[taskNumber - 1].Tasks[5].Grade = 0;
                        try
                        {
                            // Margins are in points and rounded to one decimal before the exact
                            // comparison, so 7.24 rounds to 7.2 and matches 7.2, while 7.26 rounds
                            // to 7.3 and does not. Left and right use position 3; top and bottom
                            // use position 4.
                            if (Math.Round(supportSheet.PageSetup.RightMargin, 1) == (double)answers[StateHolder.AccessVersion][3])
                            {
                                if (Math.Round(supportSheet.PageSetup.LeftMargin, 1) == (double)answers[StateHolder.AccessVersion][3])
                                {
                                    if (Math.Round(supportSheet.PageSetup.TopMargin, 1) == (double)answers[StateHolder.AccessVersion][4])
                                    {
                                        if (Math.Round(supportSheet.PageSetup.BottomMargin, 1) == (double)answers[StateHolder.AccessVersion][4])
                                        { DynamicBinder.Entries[StateHolder.ResultIndex].Projects[taskNumber - 1].Tasks[5].Grade = 1; }
                                    }
                                }
                            }
                        }
                        catch { }
                    }
                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[taskNumber - 1].Grade = 0;
                    foreach (DynamicBinder.MOS2016_TASK task in DynamicBinder.Entries[StateHolder.ResultIndex].Projects[taskNumber - 1].Tasks)
                    {
                        if (task.Grade > 0)
                        {
                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[taskNumber - 1].Grade += 1;
                        }
                    }
                    break;
                #endregion Case3

                #region Case4
                case 4:

                    if (workbook != null)
                    {
                        // Under the three later keys the arrays hold only the two sheet names;
                        // under the first key position 1 is also read as a sheet name.
                        answers.Add(StringTable.Decode(1986), new dynamic[] { StringTable.Decode(222125), StringTable.Decode(377025), StringTable.Decode(135139), StringTable.Decode(341286), StringTable.Decode(394882) });
                        answers.Add(StringTable.Decode(36425), new dynamic[] { StringTable.Decode(715967), StringTable.Decode(715996) });
                        answers.Add(StringTable.Decode(17179), new dynamic[] { StringTable.Decode(718398), StringTable.Decode(115459) });
                        answers.Add(StringTable.Decode(2012), new dynamic[] { StringTable.Decode(718429), StringTable.Decode(718466) });
                        Microsoft.Office.Interop.Excel.Worksheet mainSheet = null;
                        Microsoft.Office.Interop.Excel.Worksheet supportSheet = null;

                        foreach (Microsoft.Office.Interop.Excel.Worksheet sheet in workbook.Sheets)
                        {
                            if (sheet.Name == answers[StateHolder.AccessVersion][0].ToString())
                            {
                                mainSheet = sheet;
                            }

                            if (sheet.Name == answers[StateHolder.AccessVersion][1].ToString()) { supportSheet = sheet; }

                        }

                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[taskNumber - 1].Tasks[0].Grade = 0;
                        try
                        {
                            // Address is the target of the first hyperlink, compared exactly; its
                            // anchor cell is then tested with the same prefix rule as task 3.
                            if (mainSheet.Hyperlinks[1].Address == StringTable.Decode(718487))
                            {
                                if (((string)(mainSheet.Hyperlinks[1].Range.get_Address(Type.Missing, Type.Missing, Microsoft.Office.Interop.Excel.XlReferenceStyle.xlA1, Type.Missing, Type.Missing))).StartsWith(StringTable.Decode(389668)) == true) { DynamicBinder.Entries[StateHolder.ResultIndex].Projects[taskNumber - 1].Tasks[0].Grade = 1; }
                            }
                        }
                        catch { }
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[taskNumber - 1].Tasks[1].Grade = 0;
                        try
                        {
                            // Both sides are compared as text: E1 on the main sheet must match A2
                            // on the support sheet, and J1 must match A7.
                            if (((object)(mainSheet.Cells[1, 5].Value)).ToString() == ((object)(supportSheet.Cells[2, 1].Value)).ToString())
                            {
                                if (((object)(mainSheet.Cells[1, 10].Value)).ToString() == ((object)(supportSheet.Cells[7, 1].Value)).ToString())
                                { DynamicBinder.Entries[StateHolder.ResultIndex].Projects[taskNumber - 1].Tasks[1].Grade = 1; }
                            }
                        }
                        catch { }
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[taskNumber - 1].Tasks[2].Grade = 0;
                        try
                        {
                            // The table style is compared through its Name property, as in task 1.
                            if (mainSheet.ListObjects[1].TableStyle.Name == StringTable.Decode(289442)) { DynamicBinder.Entries[StateHolder.ResultIndex].Projects[taskNumber - 1].Tasks[2].Grade = 1; }
                        }
                        catch { }
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[taskNumber - 1].Tasks[3].Grade = 0;
                        try
                        {
                            // E2 and J2 must both contain the same function text, and their
                            // computed values must start with different expected texts.
                            if (((string)(mainSheet.Cells[2, 5].Formula)).Contains(StringTable.Decode(425781)) == true)
                            {
                                if (((string)(mainSheet.Cells[2, 10].Formula)).Contains(StringTable.Decode(425781)) == true)
                                {
                                    if (((object)(mainSheet.Cells[2, 5].Value)).ToString().StartsWith(StringTable.Decode(718550)) == true)
                                    {
                                        if (((object)(mainSheet.Cells[2, 10].Value)).ToString().StartsWith(StringTable.Decode(33252)) == true)
                                        { DynamicBinder.Entries[StateHolder.ResultIndex].Projects[taskNumber - 1].Tasks[3].Grade = 1; }
                                    }
                                }
                            }
                        }
                        catch { }

                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[taskNumber - 1].Tasks[4].Grade = 0;
                        try
                        {
                            // The first shape's width must lie between 790 and 800 points and its
                            // height between 490 and 500, both bounds inclusive; its top-left cell
                            // address, with the decoded piece removed, must equal the expected
                            // cell.
                            if (mainSheet.Shapes.Item(1).Width >= 790)
                            {
                                if (mainSheet.Shapes.Item(1).Height >= 490)
                                {
                                    if (mainSheet.Shapes.Item(1).Width <= 800)
                                    {
                                        if (mainSheet.Shapes.Item(1).Height <= 500)
                                        {
                                            if (((string)(mainSheet.Shapes.Item(1).TopLeftCell.get_Address(Type.Missing, Type.Missing, Microsoft.Office.Interop.Excel.XlReferenceStyle.xlA1, Type.Missing, Type.Missing))).ToString().Replace(StringTable.Decode(92920), "") == StringTable.Decode(379287)) { DynamicBinder.Entries[StateHolder.ResultIndex].Projects[taskNumber - 1].Tasks[4].Grade = 1; }
                                        }
                                    }
                                }
                            }
                        }
                        catch { }

                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[taskNumber - 1].Tasks[5].Grade = 0;
                        try
                        {
                            // The window split and freeze properties describe the active sheet in
                            // that window, so the main sheet is activated before they are read.
                            mainSheet.Activate();
                            // SplitColumn 0, SplitRow 1 and FreezePanes true together mean only
                            // the top row is frozen; a freeze that also locks columns fails.
                            if (workbook.Windows[1].SplitColumn == 0)
                            {
                                if (workbook.Windows[1].SplitRow == 1)
                                {
                                    if (workbook.Windows[1].FreezePanes == true)
                                    { DynamicBinder.Entries[StateHolder.ResultIndex].Projects[taskNumber - 1].Tasks[5].Grade = 1; }
                                }
                            }
                        }
                        catch { }
                    }
                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[taskNumber - 1].Grade = 0;
                    foreach (DynamicBinder.MOS2016_TASK task in DynamicBinder.Entries[StateHolder.ResultIndex].Projects[taskNumber - 1].Tasks)
                    {
                        if (task.Grade > 0)
                        {
                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[taskNumber - 1].Grade += 1;
                        }
                    }
                    break;
                #endregion Case4

                #region Case5
                case 5:
                    if (workbook != null)
                    {
                        answers.Add(StringTable.Decode(1986), new dynamic[] { StringTable.Decode(222125), StringTable.Decode(377025), StringTable.Decode(135139), StringTable.Decode(341286), StringTable.Decode(394882) });
                        answers.Add(StringTable.Decode(36425), new dynamic[] { StringTable.Decode(132415), StringTable.Decode(47460), StringTable.Decode(718555), StringTable.Decode(132415), StringTable.Decode(718646) });
                        answers.Add(StringTable.Decode(17179), new dynamic[] { StringTable.Decode(718727), StringTable.Decode(47536), StringTable.Decode(718740), StringTable.Decode(716586), StringTable.Decode(718843) });
                        answers.Add(StringTable.Decode(2012), new dynamic[] { StringTable.Decode(718936), StringTable.Decode(718951), StringTable.Decode(718974), StringTable.Decode(718936), StringTable.Decode(719071) });


                        Microsoft.Office.Interop.Excel.Worksheet mainSheet = null;
                        Microsoft.Office.Interop.Excel.Worksheet firstSheet = null;
                        Microsoft.Office.Interop.Excel.Worksheet secondSheet = null;
                        Microsoft.Office.Interop.Excel.Worksheet thirdSheet = null;

                        foreach (Microsoft.Office.Interop.Excel.Worksheet sheet in workbook.Sheets)
                        {
                            if (sheet.Name == answers[StateHolder.AccessVersion][0].ToString())
                            {
                                mainSheet = sheet;
                            }
                            // These three sheets are found by fixed names that do not depend on
                            // AccessVersion.
                            if (sheet.Name == StringTable.Decode(369604)) { firstSheet = sheet; }
                            if (sheet.Name == StringTable.Decode(369613)) { secondSheet = sheet; }
                            if (sheet.Name == StringTable.Decode(377780)) { thirdSheet = sheet; }

                        }

                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[taskNumber - 1].Tasks[0].Grade = 0;
                        try
                        {
                            // J1 must hold the same expected value on all three sheets.
                            if (((object)(firstSheet.Cells[1, 10].Value)).ToString() == answers[StateHolder.AccessVersion][1].ToString())
                            {
                                if (((object)(secondSheet.Cells[1, 10].Value)).ToString() == answers[StateHolder.AccessVersion][1].ToString())
                                {
                                    if (((object)(thirdSheet.Cells[1, 10].Value)).ToString() == answers[StateHolder.AccessVersion][1].ToString())
                                    { DynamicBinder.Entries[StateHolder.ResultIndex].Projects[taskNumber - 1].Tasks[0].Grade = 1; }
                                }
                            }
                        }
                        catch { }

                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[taskNumber - 1].Tasks[1].Grade = 0;
                        try
                        {
                            // DisplayFormat gives the fill as displayed, including conditional
                            // formatting; the colors are compared as text, A1 against J1 on the
                            // first sheet and B1 against J1 on the other two.
                            if (((object)(firstSheet.Cells[1, 1].DisplayFormat.Interior.Color)).ToString() == ((object)(firstSheet.Cells[1, 10].DisplayFormat.Interior.Color)).ToString())
                            {
                                if (((object)(secondSheet.Cells[1, 2].DisplayFormat.Interior.Color)).ToString() == ((object)(secondSheet.Cells[1, 10].DisplayFormat.Interior.Color)).ToString())
                                {
                                    if (((object)(thirdSheet.Cells[1, 2].DisplayFormat.Interior.Color)).ToString() == ((object)(thirdSheet.Cells[1, 10].DisplayFormat.Interior.Color)).ToString())
                                    { DynamicBinder.Entries[StateHolder.ResultIndex].Projects[taskNumber - 1].Tasks[1].Grade = 1; }
                                }
                            }
                        }
                        catch { }

                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[taskNumber - 1].Tasks[2].Grade = 0;
                        try
                        {
                            // Only the start of H12's displayed value on the first sheet is
                            // tested.
                            if (((object)(firstSheet.Cells[12, 8].Value)).ToString().StartsWith(StringTable.Decode(719158)) == true) { DynamicBinder.Entries[StateHolder.ResultIndex].Projects[taskNumber - 1].Tasks[2].Grade = 1; }
                        }
                        catch { }
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[taskNumber - 1].Tasks[3].Grade = 0;
                        try
                        {
                            // A1's formula is stripped of two decoded pieces and may equal either
                            // position 2 or position 4 of the answer array.
                            if (((string)(mainSheet.Cells[1, 1].Formula)).ToString().Replace(StringTable.Decode(92920), "").Replace(StringTable.Decode(20656), "") == answers[StateHolder.AccessVersion][2].ToString() ||
                                ((string)(mainSheet.Cells[1, 1].Formula)).ToString().Replace(StringTable.Decode(92920), "").Replace(StringTable.Decode(20656), "") == answers[StateHolder.AccessVersion][4].ToString()) { DynamicBinder.Entries[StateHolder.ResultIndex].Projects[taskNumber - 1].Tasks[3].Grade = 1; }
                        }
                        catch { }

                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[taskNumber - 1].Tasks[4].Grade = 0;
                        try
                        {
                            Microsoft.Office.Interop.Excel.Chart styleChart = (Microsoft.Office.Interop.Excel.Chart)(mainSheet.Shapes.Item(1).Chart);
                            // ChartStyle is a number compared through its text form, and the chart
                            // must also show a legend.
                            if (((object)(styleChart.ChartStyle)).ToString() == StringTable.Decode(342600))
                            {
                                if (styleChart.HasLegend == true) { DynamicBinder.Entries[StateHolder.ResultIndex].Projects[taskNumber - 1].Tasks[4].Grade = 1; }
                            }
                        }
                        catch { }
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[taskNumber - 1].Tasks[5].Grade = 0;
                        try
                        {
                            string outputText = "";
                            // Looks in DatabasePath for a file whose name includes the lowercased
                            // value at position 3, trying one ending and then another; the first
                            // file found is read.
                            if (File.Exists(StateHolder.DatabasePath + StringTable.Decode(145648) + answers[StateHolder.AccessVersion][3].ToString().ToLower() + StringTable.Decode(545939)))
                            {
                                outputText = File.ReadAllText(StateHolder.DatabasePath + StringTable.Decode(145648) + answers[StateHolder.AccessVersion][3].ToString().ToLower() + StringTable.Decode(545939));
                            }
                            else if (File.Exists(StateHolder.DatabasePath + StringTable.Decode(145648) + answers[StateHolder.AccessVersion][3].ToString().ToLower() + StringTable.Decode(545930)))
                            {
                                outputText = File.ReadAllText(StateHolder.DatabasePath + StringTable.Decode(145648) + answers[StateHolder.AccessVersion][3].ToString().ToLower() + StringTable.Decode(545930));
                            }

                            // When neither file exists the text stays empty and the subtask scores
                            // 0; otherwise it passes only with 101 to 24999 characters.
                            if (outputText.Length > 100 && outputText.Length < 25000) { DynamicBinder.Entries[StateHolder.ResultIndex].Projects[taskNumber - 1].Tasks[5].Grade = 1; }
                        }
                        catch { }
                    }

                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[taskNumber - 1].Grade = 0;
                    foreach (DynamicBinder.MOS2016_TASK task in DynamicBinder.Entries[StateHolder.ResultIndex].Projects[taskNumber - 1].Tasks)
                    {
                        if (task.Grade > 0)
                        {
                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[taskNumber - 1].Grade += 1;
                        }
                    }
                    break;
                #endregion Case5

                #region Case6
                case 6:

                    if (workbook != null)
                    {
                        answers.Add(StringTable.Decode(1986), new dynamic[] { StringTable.Decode(222125), StringTable.Decode(377025), StringTable.Decode(135139), StringTable.Decode(341286), StringTable.Decode(394882) });
                        // Each version's array holds the three expected formulas for F2, F3 and
                        // F4.
                        answers.Add(StringTable.Decode(36425), new dynamic[] { StringTable.Decode(719167), StringTable.Decode(719242), StringTable.Decode(719317) });
                        answers.Add(StringTable.Decode(17179), new dynamic[] { StringTable.Decode(719392), StringTable.Decode(719473), StringTable.Decode(719554) });
                        answers.Add(StringTable.Decode(2012), new dynamic[] { StringTable.Decode(719635), StringTable.Decode(719714), StringTable.Decode(719793) });
                        // Takes the first sheet by position; this cast is outside any try, so a
                        // chart sheet in first place throws out of the method.
                        Microsoft.Office.Interop.Excel.Worksheet dataSheet = (Microsoft.Office.Interop.Excel.Worksheet)workbook.Sheets[1];
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[taskNumber - 1].Tasks[0].Grade = 0;
                        try
                        {
                            // ListRows counts data rows only, without the header or totals row,
                            // and must be exactly 58.
                            if (dataSheet.ListObjects[1].ListRows.Count == 58)
                            {
                                DynamicBinder.Entries[StateHolder.ResultIndex].Projects[taskNumber - 1].Tasks[0].Grade = 1;
                            }
                        }
                        catch { }
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[taskNumber - 1].Tasks[1].Grade = 0;

                        try
                        {
                            int matches = 0;


                            // Visits every other row from 3 to 13 in column C, which is six cells:
                            // rows 3, 5, 7, 9, 11 and 13.
                            for (int row = 3; row <= 14; row = row + 2)
                            {
                                Microsoft.Office.Interop.Excel.Range cell = (Microsoft.Office.Interop.Excel.Range)(dataSheet.Cells[row, 3]);
                                try
                                {
                                    // The first format condition on the cell is cast to Top10;
                                    // when there is none, or it is another kind of rule, the inner
                                    // catch skips that row and the loop goes on.
                                    Microsoft.Office.Interop.Excel.Top10 rule = (Microsoft.Office.Interop.Excel.Top10)cell.FormatConditions[1];

                                    // A row counts when the rule's font color matches the expected
                                    // text, or when the rule marks the top 15 percent.
                                    if (rule.Font.Color.ToString() == StringTable.Decode(16172) || (rule.Rank == 15D && rule.Percent == true && rule.TopBottom == Microsoft.Office.Interop.Excel.XlTopBottom.xlTop10Top)) { matches++; }
                                }
                                catch { }
                            }
                            // At least five of the six rows must match, so one odd row still
                            // passes.
                            if (matches >= 5) { DynamicBinder.Entries[StateHolder.ResultIndex].Projects[taskNumber - 1].Tasks[1].Grade = 1; }

                        }
                        catch { }
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[taskNumber - 1].Tasks[2].Grade = 0;
                        try
                        {
                            // E1 must both wrap text and belong to a merged area.
                            if ((bool)(dataSheet.Cells[1, 5].WrapText)) { if ((bool)(dataSheet.Cells[1, 5].MergeCells)) { DynamicBinder.Entries[StateHolder.ResultIndex].Projects[taskNumber - 1].Tasks[2].Grade = 1; } }
                        }
                        catch { }
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[taskNumber - 1].Tasks[3].Grade = 0;
                        try
                        {
                            // Each formula has the decoded piece removed before the exact
                            // comparison, and all three cells must match their expected formulas.
                            if (((string)(dataSheet.Cells[2, 6].Formula)).Replace(StringTable.Decode(92920), "") == answers[StateHolder.AccessVersion][0].ToString() &&
                                ((string)(dataSheet.Cells[3, 6].Formula)).Replace(StringTable.Decode(92920), "") == answers[StateHolder.AccessVersion][1].ToString() &&
                                ((string)(dataSheet.Cells[4, 6].Formula)).Replace(StringTable.Decode(92920), "") == answers[StateHolder.AccessVersion][2].ToString()) { DynamicBinder.Entries[StateHolder.ResultIndex].Projects[taskNumber - 1].Tasks[3].Grade = 1; }

                        }
                        catch { }

                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[taskNumber - 1].Tasks[4].Grade = 0;
                        try
                        {
                            // The zoom of the workbook's first window must be exactly 130 percent.
                            if ((double)(workbook.Windows[1].Zoom) == 130) { DynamicBinder.Entries[StateHolder.ResultIndex].Projects[taskNumber - 1].Tasks[4].Grade = 1; }
                        }
                        catch { }
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[taskNumber - 1].Tasks[5].Grade = 0;
                        try
                        {

                            // Filters[1] is the first column of the table's filter; filtering must
                            // be on and neither criterion may equal the excluded text.
                            if (dataSheet.ListObjects[1].AutoFilter.FilterMode == true)
                            {
                                if (((object)(dataSheet.ListObjects[1].AutoFilter.Filters[1].Criteria1)).ToString() != StringTable.Decode(719872))
                                {
                                    if (((object)(dataSheet.ListObjects[1].AutoFilter.Filters[1].Criteria2)).ToString() != StringTable.Decode(719872)) { DynamicBinder.Entries[StateHolder.ResultIndex].Projects[taskNumber - 1].Tasks[5].Grade = 1; }
                                }
                            }
                        }
                        catch { }
                    }

                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[taskNumber - 1].Grade = 0;
                    foreach (DynamicBinder.MOS2016_TASK task in DynamicBinder.Entries[StateHolder.ResultIndex].Projects[taskNumber - 1].Tasks)
                    {
                        if (task.Grade > 0)
                        {
                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[taskNumber - 1].Grade += 1;
                        }
                    }
                    break;
                #endregion Case6

                #region Case7
                case 7:

                    if (workbook != null)
                    {
                        answers.Add(StringTable.Decode(1986), new dynamic[] { StringTable.Decode(222125), StringTable.Decode(377025), StringTable.Decode(135139), StringTable.Decode(341286), StringTable.Decode(394882) });
                        // Position 0 is expected in B17 or B19, position 1 in A17, position 2 in
                        // the text box, and positions 1 and 3 also serve as separators in the
                        // print check.
                        answers.Add(StringTable.Decode(36425), new dynamic[] { StringTable.Decode(644300), StringTable.Decode(719891), StringTable.Decode(719904), StringTable.Decode(719941) });
                        answers.Add(StringTable.Decode(17179), new dynamic[] { StringTable.Decode(719954), StringTable.Decode(719965), StringTable.Decode(719904), StringTable.Decode(719990) });
                        answers.Add(StringTable.Decode(2012), new dynamic[] { StringTable.Decode(720015), StringTable.Decode(720028), StringTable.Decode(719904), StringTable.Decode(720041) });
                        Microsoft.Office.Interop.Excel.Worksheet dataSheet = (Microsoft.Office.Interop.Excel.Worksheet)workbook.Sheets[1];
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[taskNumber - 1].Tasks[0].Grade = 0;
                        try
                        {
                            // && binds tighter than ||, so this reads (B17 and C17) or (B19 and
                            // C19). The pair may sit on either row; an empty cell on row 17 reads
                            // as empty text, so row 19 is still tried.
                            if (Convert.ToString((object)(dataSheet.Cells[17, 2].Value)) == answers[StateHolder.AccessVersion][0].ToString() &&
                                    Convert.ToString((object)(dataSheet.Cells[17, 3].Value)) == StringTable.Decode(274330) ||
                                ((object)(dataSheet.Cells[19, 2].Value)).ToString() == answers[StateHolder.AccessVersion][0].ToString() &&
                                ((object)(dataSheet.Cells[19, 3].Value)).ToString() == StringTable.Decode(274330)) { DynamicBinder.Entries[StateHolder.ResultIndex].Projects[taskNumber - 1].Tasks[0].Grade = 1; }
                        }
                        catch { }
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[taskNumber - 1].Tasks[1].Grade = 0;
                        try
                        {
                            // A17 must hold the value at position 1; an empty A17 throws on
                            // ToString and scores 0.
                            if (((object)(dataSheet.Cells[17, 1].Value)).ToString() == answers[StateHolder.AccessVersion][1].ToString()) { DynamicBinder.Entries[StateHolder.ResultIndex].Projects[taskNumber - 1].Tasks[1].Grade = 1; }

                        }
                        catch { }
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[taskNumber - 1].Tasks[2].Grade = 0;
                        try
                        {
                            // B1's merge area must span the expected range, and both alignments,
                            // read as the numeric text of their constants, must equal the same
                            // expected value.
                            if (((string)(dataSheet.Cells[1, 2].MergeArea.get_Address(Type.Missing, Type.Missing, Microsoft.Office.Interop.Excel.XlReferenceStyle.xlA1, Type.Missing, Type.Missing))) == StringTable.Decode(720054))
                            {
                                if (((string)(dataSheet.Cells[1, 2].DisplayFormat.HorizontalAlignment).ToString()) == StringTable.Decode(271945))
                                {
                                    if (((string)(dataSheet.Cells[1, 2].DisplayFormat.VerticalAlignment).ToString()) == StringTable.Decode(271945)) { DynamicBinder.Entries[StateHolder.ResultIndex].Projects[taskNumber - 1].Tasks[2].Grade = 1; }
                                }
                            }
                        }
                        catch { }
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[taskNumber - 1].Tasks[3].Grade = 0;
                        try
                        {
                            // HasText is an MsoTriState, and -1 is msoTrue, so the second shape
                            // must contain text that includes the expected words.
                            if ((int)(dataSheet.Shapes.Item(2).TextFrame2.HasText) == -1)
                            {
                                if (dataSheet.Shapes.Item(2).TextFrame2.TextRange.Text.Contains(answers[StateHolder.AccessVersion][2].ToString()) == true)
                                {
                                    // The address comes back absolute, so character 1 is the first
                                    // column letter: $J$4 gives J, which is after H and passes,
                                    // while $C$4 gives C and fails; a two-letter column such as
                                    // $AA$4 gives A and also fails.
                                    if (dataSheet.Shapes.Item(2).TopLeftCell.get_Address(Type.Missing, Type.Missing, Microsoft.Office.Interop.Excel.XlReferenceStyle.xlA1, Type.Missing, Type.Missing).Substring(1, 1).ToCharArray()[0] > 'H') { DynamicBinder.Entries[StateHolder.ResultIndex].Projects[taskNumber - 1].Tasks[3].Grade = 1; }
                                }
                            }
                        }
                        catch { }

                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[taskNumber - 1].Tasks[4].Grade = 0;
                        try
                        {
                            // The first shape passes only with an outer shadow style.
                            if (dataSheet.Shapes.Item(1).Shadow.Style == Microsoft.Office.Core.MsoShadowStyle.msoShadowStyleOuterShadow)
                            {
                                DynamicBinder.Entries[StateHolder.ResultIndex].Projects[taskNumber - 1].Tasks[4].Grade = 1;
                            }
                        }
                        catch { }

                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[taskNumber - 1].Tasks[5].Grade = 0;
                        try
                        {
                            // Gridlines and row and column headings must both be turned off for
                            // printing before the printed output is examined.
                            if (dataSheet.PageSetup.PrintGridlines == false)
                            {
                                if (dataSheet.PageSetup.PrintHeadings == false)
                                {
                                    // PrintJob is refreshed before Config.Text is read, so the
                                    // text is current.
                                    PrintJob.Refresh();
                                    string printedText = PrintJob.Config.Text;
                                    // Splitting with RemoveEmptyEntries must yield exactly five
                                    // pieces with either separator; text such as a, sep, b, sep,
                                    // c, sep, d, sep, e gives five pieces from four separators.
                                    if (printedText.Split(new string[] { answers[StateHolder.AccessVersion][1].ToString() }, StringSplitOptions.RemoveEmptyEntries).Length == 5 || printedText.Split(new string[] { answers[StateHolder.AccessVersion][3].ToString() }, StringSplitOptions.RemoveEmptyEntries).Length == 5)
                                    { DynamicBinder.Entries[StateHolder.ResultIndex].Projects[taskNumber - 1].Tasks[5].Grade = 1; }
                                }
                            }
                        }
                        catch { }

                    }
                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[taskNumber - 1].Grade = 0;
                    foreach (DynamicBinder.MOS2016_TASK task in DynamicBinder.Entries[StateHolder.ResultIndex].Projects[taskNumber - 1].Tasks)
                    {
                        if (task.Grade > 0)
                        {
                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[taskNumber - 1].Grade += 1;
                        }
                    }
                    break;
                    #endregion Case7
            }
            return 0;
        }
    }
}
