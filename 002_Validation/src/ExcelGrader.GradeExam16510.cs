/*
 * Grades one project of a spreadsheet exam by inspecting a workbook that is open in a running
 * Excel instance. It attaches to Excel, picks the project's workbook (or any workbook in HTML
 * format, which it first saves as an Open XML workbook), saves it and waits briefly for the save
 * to finish. A switch on the project number (1 to 7) then runs a fixed set of checks on sheets,
 * cells, tables, charts, shapes, windows and page setup. Each check resets its task grade to 0 and
 * sets it to 1 only when every nested condition holds inside its own try/catch, so any COM or cast
 * exception leaves that task at 0. Expected texts are looked up by StateHolder.AccessVersion in a
 * per-project answers dictionary, and all grades are written into
 * DynamicBinder.Entries[StateHolder.ResultIndex].Projects[project - 1], whose total is the count
 * of tasks with a positive grade.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Threading;
using System.Collections.Generic;
using Microsoft.Office.Core;

namespace Validation
{
    internal partial class ExcelGrader
    {
        /// <summary>
        /// Grades the given project number and writes task and project grades into the shared
        /// result entry; the returned value is not a score. project must be 1 to 7 for any case to
        /// run, and it also indexes Projects as project - 1, so project 1 maps to Projects[0].
        /// </summary>
        private int GradeExam16510(int examId, int project)
        {
            // Stays null unless a matching workbook is found in the loop below; every case tests
            // it before grading.
            Microsoft.Office.Interop.Excel.Workbook workbook = null;
            // AttachExcel fills workbooks and excelApplication by reference; if no Excel instance or no
            // open workbook is found, workbook stays null and every task below keeps grade 0.
            AttachExcel(ref workbooks, ref excelApplication);
            // Guards the loop so that an attach which yields no collection, or an empty one, skips
            // workbook selection.
            if (workbooks != null && workbooks.Count > 0)
            {
                foreach (Microsoft.Office.Interop.Excel.Workbook openBook in workbooks)
                {
                    // A workbook matches when its full path contains a fixed prefix followed by
                    // the project number, or when it is saved as HTML; the first match in
                    // collection order wins because of the break.
                    if (openBook.FullName.Contains(StringTable.Decode(714074) + project.ToString()) || openBook.FileFormat == Microsoft.Office.Interop.Excel.XlFileFormat.xlHtml)
                    {
                        // An HTML workbook is written as an Open XML workbook into
                        // StateHolder.DatabasePath, under a name built from the project number and
                        // the project's Filename. The local variable keeps referring to the open
                        // workbook, so the checks below read the same in-memory book whatever its
                        // format.
                        workbook = openBook; if (openBook.FileFormat == Microsoft.Office.Interop.Excel.XlFileFormat.xlHtml) { workbook.SaveAs(StateHolder.DatabasePath + StringTable.Decode(714103) + project.ToString() + StringTable.Decode(33990) + DynamicBinder.Entries[StateHolder.ResultIndex].Projects[project - 1].Filename + StringTable.Decode(80728), Microsoft.Office.Interop.Excel.XlFileFormat.xlOpenXMLWorkbook, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, Microsoft.Office.Interop.Excel.XlSaveAsAccessMode.xlNoChange, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing); } break;
                    }
                }
            }

            // Saves the workbook, then polls Saved every 100 ms for at most 4000 ms so the file on
            // disk is settled before grading. A null workbook throws here, and that exception is
            // swallowed along with any failed save.
            try
            {
                workbook.Save();
                Stopwatch stopwatch = new Stopwatch();
                stopwatch.Start();

                // MemoryCleaner.Refresh runs on each wait step; the loop ends as soon as Excel
                // reports the workbook saved or the 4-second limit is reached, whichever comes
                // first.
                while (workbook.Saved == false && stopwatch.ElapsedMilliseconds < 4000)
                { MemoryCleaner.Refresh(); Thread.Sleep(100); }
                stopwatch.Stop();
            }
            catch { }
            // Each case fills this with three keyed arrays, one per supported version key, and
            // reads the entry for StateHolder.AccessVersion by position. The version must equal
            // one of the three keys, and the arrays are indexed up to their last element by the
            // checks.
            Dictionary<string, object[]> answers = new Dictionary<string, object[]>();


            // Any project value outside 1 to 7 matches no case, so nothing is graded and the
            // method still returns 0.
            switch (project)
            {
                case 1:

                    // When no workbook was found, the task grades are not touched in this case;
                    // the project total below is still recomputed from whatever grades the tasks
                    // already hold.
                    if (workbook != null)
                    {
                        // Array positions used below: 0 main sheet name, 1 second sheet name, 2
                        // formula prefix for D5, 3 and 4 value prefixes for G1 and G2, 5 text
                        // expected in the chart's first series formula, 6 SmartArt layout name, 7
                        // text of the first SmartArt node.
                        answers.Add(StringTable.Decode(2012), new object[] { StringTable.Decode(346193),
                            StringTable.Decode(738736),StringTable.Decode(738755),StringTable.Decode(324894),
                            StringTable.Decode(738766),StringTable.Decode(738775),StringTable.Decode(738854),
                            StringTable.Decode(738889) });
                        answers.Add(StringTable.Decode(36425), new object[] { StringTable.Decode(273608),
                            StringTable.Decode(738736),StringTable.Decode(738755),StringTable.Decode(231070),
                            StringTable.Decode(738960),StringTable.Decode(738973),StringTable.Decode(739046),
                            StringTable.Decode(738889) });
                        answers.Add(StringTable.Decode(17179), new object[] { StringTable.Decode(346066),
                            StringTable.Decode(738736),StringTable.Decode(738755),StringTable.Decode(324894),
                            StringTable.Decode(738766),StringTable.Decode(739071),StringTable.Decode(739150),
                            StringTable.Decode(738889) });

                        Microsoft.Office.Interop.Excel.Worksheet mainSheet = null;
                        Microsoft.Office.Interop.Excel.Worksheet secondSheet = null;

                        // Walks every sheet; if two sheets share a name the later one wins. The
                        // main-sheet name test has no try, so an unknown version key throws out of
                        // the method here, while the second-name test is guarded.
                        foreach (Microsoft.Office.Interop.Excel.Worksheet sheet in workbook.Sheets)
                        {
                            if (sheet.Name == answers[StateHolder.AccessVersion][0].ToString())
                            {
                                mainSheet = sheet;
                            }
                            try
                            {
                                if (sheet.Name == answers[StateHolder.AccessVersion][1].ToString())
                                {
                                    secondSheet = sheet;
                                }
                            }
                            catch { }
                        }


                        // Every task follows the same pattern: reset to 0 first so a stale pass
                        // from an earlier run cannot survive, then set to 1 only inside the
                        // guarded check.
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[project - 1].Tasks[0].Grade = 0;
                        try
                        {
                            // Sheet Index is 1-based tab position, so this passes only when the
                            // second named sheet is the third tab.
                            if (secondSheet != null) { if (secondSheet.Index == 3) { DynamicBinder.Entries[StateHolder.ResultIndex].Projects[project - 1].Tasks[0].Grade = 1; } }
                        }
                        catch { }

                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[project - 1].Tasks[1].Grade = 0;
                        try
                        {
                            // Both A50 and A52 must carry a number format containing the same
                            // fixed text; a null mainSheet throws and leaves the task at 0.
                            if (mainSheet.Cells[50, 1].NumberFormat.ToString().Contains(StringTable.Decode(717605)))
                                {
                                    if (mainSheet.Cells[52, 1].NumberFormat.ToString().Contains(StringTable.Decode(717605)))
                                    {
                                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[project - 1].Tasks[1].Grade = 1;
                                    }
                                }
                        }
                        catch { }



                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[project - 1].Tasks[2].Grade = 0;
                        try
                        {
                            // Passes only when the main sheet holds no Excel tables and the
                            // formula in D5 starts with the expected prefix from position 2.
                            if (mainSheet.ListObjects.Count == 0)
                            {
                                if (mainSheet.Cells[5, 4].Formula.ToString().StartsWith(answers[StateHolder.AccessVersion][2].ToString())) { DynamicBinder.Entries[StateHolder.ResultIndex].Projects[project - 1].Tasks[2].Grade = 1; }
                            }
                        }
                        catch { }




                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[project - 1].Tasks[3].Grade = 0;
                        try
                        {
                            // G1 and G2 are each checked twice: the formula must contain a fixed
                            // function text and the computed value must start with the expected
                            // text, positions 3 and 4 respectively.
                            if (mainSheet.Cells[1, 7].Formula.ToString().Contains(StringTable.Decode(717644))) { if (mainSheet.Cells[1, 7].get_Value().ToString().StartsWith(answers[StateHolder.AccessVersion][3].ToString())) { if (mainSheet.Cells[2, 7].Formula.ToString().Contains(StringTable.Decode(445492))) { if (mainSheet.Cells[2, 7].get_Value().ToString().StartsWith(answers[StateHolder.AccessVersion][4].ToString())) { DynamicBinder.Entries[StateHolder.ResultIndex].Projects[project - 1].Tasks[3].Grade = 1; } } } }
                        }
                        catch { }





                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[project - 1].Tasks[4].Grade = 0;
                        try
                        {
                            // Takes the first shape on the main sheet as the chart; if that shape
                            // is not a chart, Chart access throws and the task stays 0.
                            Microsoft.Office.Interop.Excel.Chart chart = mainSheet.Shapes.Item(1).Chart;
                            int seriesCount = chart.SeriesCollection().Count;
                            // Fixed characters are removed from the first series formula before
                            // the containment test, so the expected text in position 5 is written
                            // without them.
                            string seriesFormula = chart.SeriesCollection().Item(1).Formula.ToString().Replace(StringTable.Decode(92920), "");

                            // Requires exactly 9 series; for example, a chart with 8 series fails
                            // even when its first formula matches.
                            if (seriesCount == 9) { if (seriesFormula.Contains(answers[StateHolder.AccessVersion][5].ToString())) { DynamicBinder.Entries[StateHolder.ResultIndex].Projects[project - 1].Tasks[4].Grade = 1; } }

                        }
                        catch { }


                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[project - 1].Tasks[5].Grade = 0;
                        try
                        {
                            Microsoft.Office.Interop.Excel.Shape shape = mainSheet.Shapes.Item(2);
                            // Shape 2 must sit more than 350 points from the sheet top, be
                            // SmartArt whose layout name matches position 6 ignoring case, have
                            // first node text exactly equal to position 7, and hold exactly 10
                            // nodes.
                            if (shape.Top > 350) { if (shape.HasSmartArt == MsoTriState.msoTrue) { if (shape.SmartArt.Layout.Name.ToLower() == answers[StateHolder.AccessVersion][6].ToString().ToLower()) { if (shape.SmartArt.Nodes[1].TextFrame2.TextRange.Text == answers[StateHolder.AccessVersion][7].ToString()) { if (shape.SmartArt.Nodes.Count == 10) { DynamicBinder.Entries[StateHolder.ResultIndex].Projects[project - 1].Tasks[5].Grade = 1; } } } } }
                        }
                        catch { }


                    }
                    // The project grade is the number of tasks with Grade > 0; with five passing
                    // checks out of six, the total is 5.
                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[project - 1].Grade = 0;
                    foreach (var task in DynamicBinder.Entries[StateHolder.ResultIndex].Projects[project - 1].Tasks)
                        if (task.Grade > 0)
                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[project - 1].Grade += 1;

                    break;
                case 2:

                    if (workbook != null)
                    {
                        // Positions: 0 table sheet name, 1 chart sheet name, 2 table style name, 3
                        // expected text for A5, 4 text in the chart's first series formula, 5
                        // chart title.
                        answers.Add(StringTable.Decode(2012), new object[] { StringTable.Decode(717422),
                            StringTable.Decode(717493),StringTable.Decode(739179),StringTable.Decode(70787),
                            StringTable.Decode(739212),StringTable.Decode(717422) });
                        answers.Add(StringTable.Decode(36425), new object[] { StringTable.Decode(38243),
                            StringTable.Decode(38319),StringTable.Decode(739179),StringTable.Decode(70787),
                            StringTable.Decode(739325),StringTable.Decode(739444) });
                        answers.Add(StringTable.Decode(17179), new object[] { StringTable.Decode(38277),
                            StringTable.Decode(38407),StringTable.Decode(739179),StringTable.Decode(70787),
                            StringTable.Decode(739475),StringTable.Decode(739576) });


                        Microsoft.Office.Interop.Excel.Worksheet tableSheet = null;
                        Microsoft.Office.Interop.Excel.Worksheet chartSheet = null;

                        // Unlike case 1, both name tests are unguarded, so an unknown version key
                        // throws out of the method during this loop.
                        foreach (Microsoft.Office.Interop.Excel.Worksheet sheet in workbook.Sheets)
                        {
                            if (sheet.Name == answers[StateHolder.AccessVersion][0].ToString())
                            {
                                tableSheet = sheet;
                            }
                            if (sheet.Name == answers[StateHolder.AccessVersion][1].ToString())
                            {
                                chartSheet = sheet;
                            }
                        }


                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[project - 1].Tasks[0].Grade = 0;
                        try
                        {
                            // Requires exactly one table on the sheet whose style name equals
                            // position 2; a sheet with two tables fails even if the first is
                            // styled correctly.
                            if (tableSheet.ListObjects.Count == 1) { if (tableSheet.ListObjects[1].TableStyle.Name == answers[StateHolder.AccessVersion][2].ToString()) { DynamicBinder.Entries[StateHolder.ResultIndex].Projects[project - 1].Tasks[0].Grade = 1; } }
                        }
                        catch { }


                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[project - 1].Tasks[1].Grade = 0;
                        try
                        {

                            // A4 must share A2's number format, compared with Equals on the
                            // returned objects, and A5's raw Value2 text must equal position 3.
                            if (chartSheet.Cells[4, 1].NumberFormat.Equals(chartSheet.Cells[2, 1].NumberFormat))
                            {
                                if (chartSheet.Cells[5, 1].Value2.ToString() == answers[StateHolder.AccessVersion][3].ToString()) { DynamicBinder.Entries[StateHolder.ResultIndex].Projects[project - 1].Tasks[1].Grade = 1; }
                            }
                        }
                        catch { }



                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[project - 1].Tasks[2].Grade = 0;
                        try
                        {

                            // B19's formula, with the fixed characters removed, must equal a fixed
                            // formula text exactly.
                            if (chartSheet.Cells[19, 2].Formula.ToString().Replace(StringTable.Decode(92920), "").Equals(StringTable.Decode(739621)))
                            {
                                // C19 passes either by its stripped formula text or by the
                                // computed value in D19; only one of the two needs to hold.
                                if (chartSheet.Cells[19, 3].Formula.ToString().Replace(StringTable.Decode(92920), "").Equals(StringTable.Decode(739648)) || chartSheet.Cells[19, 4].get_Value().ToString().Equals(StringTable.Decode(421612)))
                                {
                                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[project - 1].Tasks[2].Grade = 1;
                                }
                            }

                        }
                        catch { }


                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[project - 1].Tasks[3].Grade = 0;
                        try
                        {
                            Microsoft.Office.Interop.Excel.Chart chart = chartSheet.Shapes.Item(1).Chart;
                            // The first shape must be a stacked bar chart with exactly 2 series,
                            // and the first series formula must contain position 4.
                            if (chart.ChartType == Microsoft.Office.Interop.Excel.XlChartType.xlBarStacked)
                            {
                                if (chart.SeriesCollection().Count == 2)
                                {
                                    if (chart.SeriesCollection().Item(1).Formula.ToString().Contains(answers[StateHolder.AccessVersion][4].ToString())) { DynamicBinder.Entries[StateHolder.ResultIndex].Projects[project - 1].Tasks[3].Grade = 1; }
                                }

                            }
                        }
                        catch { }



                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[project - 1].Tasks[4].Grade = 0;
                        try
                        {
                            Microsoft.Office.Interop.Excel.Chart chart = chartSheet.Shapes.Item(1).Chart;
                            // Reads the same first shape again; the caption is compared only when
                            // the chart has a title, since ChartTitle is read only behind
                            // HasTitle.
                            if (chart.HasTitle)
                            {

                                if (chart.ChartTitle.Caption == answers[StateHolder.AccessVersion][5].ToString()) { DynamicBinder.Entries[StateHolder.ResultIndex].Projects[project - 1].Tasks[4].Grade = 1; }
                            }

                        }
                        catch { }

                    }

                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[project - 1].Grade = 0;
                    foreach (var task in DynamicBinder.Entries[StateHolder.ResultIndex].Projects[project - 1].Tasks)
                        if (task.Grade > 0)
                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[project - 1].Grade += 1;
                    break;
                case 3:

                    if (workbook != null)
                    {
                        // Positions: 0 data sheet name, 1 and 4 accepted texts for A1, 2 the
                        // number 20.51 expected in B25, 3 the word used both in the export file
                        // name and as the split separator.
                        answers.Add(StringTable.Decode(2012), new object[] { StringTable.Decode(718030),
                            StringTable.Decode(739675),20.51, StringTable.Decode(739821),StringTable.Decode(739836) });
                        answers.Add(StringTable.Decode(36425), new object[] { StringTable.Decode(714864),
                            StringTable.Decode(739972),20.51,StringTable.Decode(740110),StringTable.Decode(740135) });
                        answers.Add(StringTable.Decode(17179), new object[] { StringTable.Decode(715407),
                            StringTable.Decode(740262),20.51,StringTable.Decode(141882),StringTable.Decode(740400) });


                        Microsoft.Office.Interop.Excel.Worksheet dataSheet = null;
                        // Only the data sheet is located; the last sheet with a matching name
                        // wins.
                        foreach (Microsoft.Office.Interop.Excel.Worksheet sheet in workbook.Sheets)
                            if (sheet.Name == answers[StateHolder.AccessVersion][0].ToString()) { dataSheet = sheet; }

                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[project - 1].Tasks[0].Grade = 0;
                        try
                        {
                            Microsoft.Office.Interop.Excel.Range titleCell = dataSheet.Cells[1, 1];
                            // A1 passes when its formula text, with fixed characters removed,
                            // equals either of two accepted texts from positions 1 and 4.
                            if (titleCell.Formula.ToString().Replace(StringTable.Decode(20656), "") == answers[StateHolder.AccessVersion][1].ToString() || titleCell.Formula.ToString().Replace(StringTable.Decode(20656), "") == answers[StateHolder.AccessVersion][4].ToString()) { DynamicBinder.Entries[StateHolder.ResultIndex].Projects[project - 1].Tasks[0].Grade = 1; }
                        }
                        catch { }


                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[project - 1].Tasks[1].Grade = 0;
                        try
                        {
                            Microsoft.Office.Interop.Excel.Range firstCell = dataSheet.Cells[2, 1];
                            Microsoft.Office.Interop.Excel.Range otherCell = dataSheet.Cells[2, 10];
                            // DisplayFormat gives the color as shown, including conditional
                            // formatting, so A2 and J2 pass when they appear filled with the same
                            // color.
                            if (firstCell.DisplayFormat.Interior.Color.ToString() == otherCell.DisplayFormat.Interior.Color.ToString()) { DynamicBinder.Entries[StateHolder.ResultIndex].Projects[project - 1].Tasks[1].Grade = 1; }
                        }
                        catch { }



                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[project - 1].Tasks[2].Grade = 0;
                        try
                        {


                            // Both sides go through double-to-string in the current culture: a B25
                            // value of 20.51 yields the same text as the stored 20.51 and passes,
                            // while 20.5 does not.
                            if (dataSheet.Cells[25, 2].get_Value().ToString() == answers[StateHolder.AccessVersion][2].ToString()) { DynamicBinder.Entries[StateHolder.ResultIndex].Projects[project - 1].Tasks[2].Grade = 1; }

                        }
                        catch { }


                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[project - 1].Tasks[3].Grade = 0;
                        try
                        {

                            // J2's computed value must equal a fixed text exactly.
                            if (dataSheet.Cells[2, 10].get_Value().ToString() == StringTable.Decode(377780))
                            {
                                DynamicBinder.Entries[StateHolder.ResultIndex].Projects[project - 1].Tasks[3].Grade = 1;
                            }

                        }
                        catch { }


                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[project - 1].Tasks[4].Grade = 0;
                        try
                        {
                            // Style number 236, a legend, exactly 2 axes and a legend on the right
                            // must all hold at once.
                            Microsoft.Office.Interop.Excel.Chart chart = dataSheet.Shapes.Item(1).Chart;
                            if (chart.ChartStyle == 236) { if (chart.HasLegend) { if (chart.Axes().Count == 2) { if (chart.Legend.Position == Microsoft.Office.Interop.Excel.XlLegendPosition.xlLegendPositionRight) { DynamicBinder.Entries[StateHolder.ResultIndex].Projects[project - 1].Tasks[4].Grade = 1; } } } }
                        }
                        catch { }

                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[project - 1].Tasks[5].Grade = 0;
                        try
                        {
                            var exportText = "";
                            // Looks for an exported file in StateHolder.DatabasePath named from
                            // the lowercased position 3 word, trying one extension before the
                            // other; the first existing file is read, and if neither exists the
                            // text stays empty.
                            if (File.Exists(StateHolder.DatabasePath + StringTable.Decode(145648) + answers[StateHolder.AccessVersion][3].ToString().ToLower() + StringTable.Decode(545939)))
                            { exportText = File.ReadAllText(StateHolder.DatabasePath + StringTable.Decode(145648) + answers[StateHolder.AccessVersion][3].ToString().ToLower() + StringTable.Decode(545939)); }
                            else
                            if (File.Exists(StateHolder.DatabasePath + StringTable.Decode(145648) + answers[StateHolder.AccessVersion][3].ToString().ToLower() + StringTable.Decode(545930)))
                            { exportText = File.ReadAllText(StateHolder.DatabasePath + StringTable.Decode(145648) + answers[StateHolder.AccessVersion][3].ToString().ToLower() + StringTable.Decode(545930)); }

                            // The split uses the word in its original case and drops empty pieces;
                            // text with four non-empty runs around the word gives 4 pieces and
                            // passes, while empty text gives 0 and fails.
                            if (exportText.Split(new string[] { answers[StateHolder.AccessVersion][3].ToString() }, StringSplitOptions.RemoveEmptyEntries).Length >= 4)
                            {
                                DynamicBinder.Entries[StateHolder.ResultIndex].Projects[project - 1].Tasks[5].Grade = 1;
                            }
                        }
                        catch { }
                    }
                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[project - 1].Grade = 0;
                    foreach (var task in DynamicBinder.Entries[StateHolder.ResultIndex].Projects[project - 1].Tasks)
                        if (task.Grade > 0)
                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[project - 1].Grade += 1;
                    break;
                case 4:

                    if (workbook != null)
                    {
                        // Positions: 0 list sheet name, 1 print sheet name, also used as the
                        // hyperlink target, 2 expected chart series formula, 3 left and right
                        // margin, 4 top and bottom margin, both in points.
                        answers.Add(StringTable.Decode(2012), new object[] { StringTable.Decode(718429),
                            StringTable.Decode(718466),StringTable.Decode(740527),28.3,28.3 });
                        answers.Add(StringTable.Decode(36425), new object[] { StringTable.Decode(715967),
                            StringTable.Decode(715996),StringTable.Decode(740667),28.8,28.8 });
                        answers.Add(StringTable.Decode(17179), new object[] { StringTable.Decode(718398),
                            StringTable.Decode(115459),StringTable.Decode(740790),28.3,28.3 });


                        Microsoft.Office.Interop.Excel.Worksheet listSheet = null;
                        Microsoft.Office.Interop.Excel.Worksheet printSheet = null;

                        // Both sheets are found by name; the name tests are outside any try, as in
                        // the cases above.
                        foreach (Microsoft.Office.Interop.Excel.Worksheet sheet in workbook.Sheets)
                        {
                            if (sheet.Name == answers[StateHolder.AccessVersion][0].ToString())
                            {
                                listSheet = sheet;
                            }
                            if (sheet.Name == answers[StateHolder.AccessVersion][1].ToString())
                            {
                                printSheet = sheet;
                            }
                        }


                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[project - 1].Tasks[0].Grade = 0;
                        try
                        {
                            // The first hyperlink's sub-address, with fixed characters removed,
                            // must point at the print sheet plus a fixed suffix, and the linked
                            // cell address must start with a fixed prefix.
                            if ((listSheet).Hyperlinks[1].SubAddress.Replace(StringTable.Decode(32127), "") == answers[StateHolder.AccessVersion][1].ToString() + StringTable.Decode(718310)) { if ((listSheet).Hyperlinks[1].Range.get_Address(Type.Missing, Type.Missing, Microsoft.Office.Interop.Excel.XlReferenceStyle.xlA1, Type.Missing, Type.Missing).StartsWith(StringTable.Decode(389668))) { DynamicBinder.Entries[StateHolder.ResultIndex].Projects[project - 1].Tasks[0].Grade = 1; } }
                        }
                        catch { }


                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[project - 1].Tasks[1].Grade = 0;
                        try
                        {

                            // A cell holding a constant reports the same text for Formula and
                            // value, while a formula cell fails because its Formula starts with
                            // '='; both I2 and K2 must hold constants.
                            if (listSheet.Cells[2, 9].Formula.ToString() == listSheet.Cells[2, 9].get_Value().ToString())
                            {
                                if (listSheet.Cells[2, 11].Formula.ToString() == listSheet.Cells[2, 11].get_Value().ToString())
                                {
                                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[project - 1].Tasks[1].Grade = 1;
                                }
                            }

                        }
                        catch { }



                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[project - 1].Tasks[2].Grade = 0;
                        try
                        {
                            // The first table must show its totals row, and the first cell of that
                            // row must have a formula starting with a fixed text.
                            if ((listSheet).ListObjects[1].ShowTotals) { if ((listSheet).ListObjects[1].TotalsRowRange.Cells[1, 1].Formula.ToString().StartsWith(StringTable.Decode(740917))) { DynamicBinder.Entries[StateHolder.ResultIndex].Projects[project - 1].Tasks[2].Grade = 1; } }
                        }
                        catch { }


                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[project - 1].Tasks[3].Grade = 0;
                        try
                        {
                            // G3 and H3 must each have a value starting with a fixed text and a
                            // formula containing the same fixed function text.
                            if ((listSheet).Cells[3, 7].get_Value().ToString().StartsWith(StringTable.Decode(33252))) { if ((listSheet).Cells[3, 7].Formula.ToString().Contains(StringTable.Decode(740944))) { if ((listSheet).Cells[3, 8].get_Value().ToString().StartsWith(StringTable.Decode(718550))) { if ((listSheet).Cells[3, 8].Formula.ToString().Contains(StringTable.Decode(740944))) { DynamicBinder.Entries[StateHolder.ResultIndex].Projects[project - 1].Tasks[3].Grade = 1; } } } }
                        }
                        catch { }


                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[project - 1].Tasks[4].Grade = 0;
                        try
                        {
                            // The chart must have moved: the list sheet holds no shapes and the
                            // print sheet exactly one, which is a chart whose stripped first
                            // series formula equals position 2.
                            if ((listSheet).Shapes.Count == 0) { if ((printSheet).Shapes.Count == 1) { if ((printSheet).Shapes.Item(1).HasChart == MsoTriState.msoTrue) { if ((printSheet).Shapes.Item(1).Chart.SeriesCollection().Item(1).Formula.ToString().Replace(StringTable.Decode(32127), "") == answers[StateHolder.AccessVersion][2].ToString()) { DynamicBinder.Entries[StateHolder.ResultIndex].Projects[project - 1].Tasks[4].Grade = 1; } } } }
                        }
                        catch { }



                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[project - 1].Tasks[5].Grade = 0;
                        try
                        {

                            // Margins are rounded to one decimal before the exact comparison; for
                            // example, 28.35 rounds to 28.4 and fails against 28.3, while 28.34
                            // rounds to 28.3 and passes.
                            if (System.Math.Round((printSheet).PageSetup.RightMargin, 1) == (double)answers[StateHolder.AccessVersion][3])
                            {
                                if (System.Math.Round((printSheet).PageSetup.LeftMargin, 1) == (double)answers[StateHolder.AccessVersion][3])
                                {
                                    if (System.Math.Round((printSheet).PageSetup.TopMargin, 1) == (double)answers[StateHolder.AccessVersion][4])
                                    {
                                        if (System.Math.Round((printSheet).PageSetup.BottomMargin, 1) == (double)answers[StateHolder.AccessVersion][4])
                                        {
                                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[project - 1].Tasks[5].Grade = 1;
                                        }
                                    }
                                }
                            }
                        }
                        catch { }
                    }
                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[project - 1].Grade = 0;
                    foreach (var task in DynamicBinder.Entries[StateHolder.ResultIndex].Projects[project - 1].Tasks)
                        if (task.Grade > 0)
                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[project - 1].Grade += 1;
                    break;
                case 5:

                    if (workbook != null)
                    {

                        // Project 5 has no answers dictionary; its sheet names and expected texts
                        // are fixed, so it does not depend on the version key.
                        Microsoft.Office.Interop.Excel.Worksheet firstSheet = null;
                        Microsoft.Office.Interop.Excel.Worksheet compareSheet = null;

                        foreach (Microsoft.Office.Interop.Excel.Worksheet sheet in workbook.Sheets)
                        {
                            if (sheet.Name == StringTable.Decode(369604))
                            {
                                firstSheet = sheet;
                            }
                            if (sheet.Name == StringTable.Decode(369613))
                            {
                                compareSheet = sheet;
                            }
                        }


                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[project - 1].Tasks[0].Grade = 0;
                        try
                        {
                            // The first hyperlink's Address must equal a fixed text exactly, and
                            // the cell it sits on must have an address starting with a fixed
                            // prefix.
                            if (firstSheet.Hyperlinks[1].Address == StringTable.Decode(740963)) { if (firstSheet.Hyperlinks[1].Range.get_Address(Type.Missing, Type.Missing, Microsoft.Office.Interop.Excel.XlReferenceStyle.xlA1, Type.Missing, Type.Missing).StartsWith(StringTable.Decode(389668))) { DynamicBinder.Entries[StateHolder.ResultIndex].Projects[project - 1].Tasks[0].Grade = 1; } }
                        }
                        catch { }


                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[project - 1].Tasks[1].Grade = 0;
                        try
                        {
                            // J11 and K12 must show the same values on both sheets; a missing
                            // sheet or empty cell throws on ToString and leaves the task at 0.
                            if (firstSheet.Cells[11, 10].get_Value().ToString() == compareSheet.Cells[11, 10].get_Value().ToString())
                            {
                                if (firstSheet.Cells[12, 11].get_Value().ToString() == compareSheet.Cells[12, 11].get_Value().ToString())
                                {
                                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[project - 1].Tasks[1].Grade = 1;
                                }
                            }
                        }
                        catch { }



                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[project - 1].Tasks[2].Grade = 0;
                        try
                        {
                            // The second table on the sheet is checked, so the sheet must hold at
                            // least two tables. TableStyle is compared through the Name of the
                            // returned style.
                            if (firstSheet.ListObjects[2].TableStyle.Name == StringTable.Decode(289442)) { DynamicBinder.Entries[StateHolder.ResultIndex].Projects[project - 1].Tasks[2].Grade = 1; }
                        }
                        catch { }




                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[project - 1].Tasks[3].Grade = 0;
                        try
                        {

                            // L4 and L9 must each contain the same fixed function text in their
                            // formulas and show values starting with their own expected texts.
                            if (firstSheet.Cells[4, 12].Formula.ToString().Contains(StringTable.Decode(741002)))
                            {
                                if (firstSheet.Cells[9, 12].Formula.ToString().Contains(StringTable.Decode(741002)))
                                {
                                    if (firstSheet.Cells[4, 12].get_Value().ToString().StartsWith(StringTable.Decode(741017)))
                                    {
                                        if (firstSheet.Cells[9, 12].get_Value().ToString().StartsWith(StringTable.Decode(741028)))
                                        {
                                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[project - 1].Tasks[3].Grade = 1;
                                        }
                                    }
                                }
                            }
                        }
                        catch { }


                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[project - 1].Tasks[4].Grade = 0;
                        try
                        {

                            // Shape 1 must be between 240 and 280 points wide and between 150 and
                            // 170 points high, bounds included, and anchored with its top-left on
                            // a fixed cell once the fixed characters are removed from the address.
                            if (firstSheet.Shapes.Item(1).Width >= 240) { if (firstSheet.Shapes.Item(1).Height >= 150) { if (firstSheet.Shapes.Item(1).Width <= 280) { if (firstSheet.Shapes.Item(1).Height <= 170) { if (firstSheet.Shapes.Item(1).TopLeftCell.get_Address(Type.Missing, Type.Missing, Microsoft.Office.Interop.Excel.XlReferenceStyle.xlA1, Type.Missing, Type.Missing).ToString().Replace(StringTable.Decode(92920), "") == StringTable.Decode(741037)) { DynamicBinder.Entries[StateHolder.ResultIndex].Projects[project - 1].Tasks[4].Grade = 1; } } } } }
                        }
                        catch { }




                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[project - 1].Tasks[5].Grade = 0;
                        try
                        {
                            // The window split and freeze settings belong to whichever sheet is
                            // active, so the sheet is activated before reading them. SplitColumn 0
                            // with SplitRow 1 and FreezePanes on means only the top row is frozen.
                            firstSheet.Activate();
                            if (workbook.Windows[1].SplitColumn == 0) { if (workbook.Windows[1].SplitRow == 1) { if (workbook.Windows[1].FreezePanes) { DynamicBinder.Entries[StateHolder.ResultIndex].Projects[project - 1].Tasks[5].Grade = 1; } } }
                        }
                        catch { }
                    }
                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[project - 1].Grade = 0;
                    foreach (var task in DynamicBinder.Entries[StateHolder.ResultIndex].Projects[project - 1].Tasks)
                        if (task.Grade > 0)
                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[project - 1].Grade += 1;
                    break;
                case 6:

                    if (workbook != null)
                    {
                        // Grades the first sheet by position; the 'as' cast yields null if that
                        // sheet is not a worksheet, and every check below then throws and stays 0.
                        Microsoft.Office.Interop.Excel.Worksheet worksheet = workbook.Sheets[1] as Microsoft.Office.Interop.Excel.Worksheet;

                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[project - 1].Tasks[0].Grade = 0;
                        try
                        {
                            // C17 and C16 must hold fixed values exactly, compared through their
                            // string forms.
                            if (worksheet.Cells[17, 3].get_Value().ToString() == StringTable.Decode(741044)) { if (worksheet.Cells[16, 3].get_Value().ToString() == StringTable.Decode(26125)) { DynamicBinder.Entries[StateHolder.ResultIndex].Projects[project - 1].Tasks[0].Grade = 1; } }
                        }
                        catch { }

                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[project - 1].Tasks[1].Grade = 0;
                        try
                        {
                            // A17 must hold the same text that the print check below uses as its
                            // split separator.
                            if (worksheet.Cells[17, 1].get_Value().ToString() == StringTable.Decode(741051)) { DynamicBinder.Entries[StateHolder.ResultIndex].Projects[project - 1].Tasks[1].Grade = 1; }
                        }
                        catch { }

                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[project - 1].Tasks[2].Grade = 0;
                        try
                        {
                            // A1's merge area, as an A1-style address, must equal a fixed range,
                            // so a merge of a different size fails.
                            if (worksheet.Cells[1, 1].MergeArea.get_Address(Type.Missing, Type.Missing, Microsoft.Office.Interop.Excel.XlReferenceStyle.xlA1, Type.Missing, Type.Missing) == StringTable.Decode(741070)) { DynamicBinder.Entries[StateHolder.ResultIndex].Projects[project - 1].Tasks[2].Grade = 1; }
                        }
                        catch { }



                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[project - 1].Tasks[3].Grade = 0;
                        try
                        {
                            // Shape 2 must contain a fixed text and be anchored right of column C
                            // and at row 9 or below. With a stripped address of E10, 'E' is after
                            // 'C' and 10 is at least 9, so it passes; a two-letter column fails on
                            // its first letter or on the row parse.
                            if (worksheet.Shapes.Item(2).TextFrame2.HasText == MsoTriState.msoTrue) { if (worksheet.Shapes.Item(2).TextFrame2.TextRange.Text.Contains(StringTable.Decode(741089))) { if (worksheet.Shapes.Item(2).TopLeftCell.get_Address(Type.Missing, Type.Missing, Microsoft.Office.Interop.Excel.XlReferenceStyle.xlA1, Type.Missing, Type.Missing).Replace(StringTable.Decode(92920), "").Substring(0, 1).ToCharArray()[0] > 'C') { if (int.Parse(worksheet.Shapes.Item(2).TopLeftCell.get_Address(Type.Missing, Type.Missing, Microsoft.Office.Interop.Excel.XlReferenceStyle.xlA1, Type.Missing, Type.Missing).Replace(StringTable.Decode(92920), "").Substring(1)) >= 9) { DynamicBinder.Entries[StateHolder.ResultIndex].Projects[project - 1].Tasks[3].Grade = 1; } } } }
                        }
                        catch { }




                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[project - 1].Tasks[4].Grade = 0;
                        try
                        {
                            Microsoft.Office.Interop.Excel.Shape shp = worksheet.Shapes.Item(1);
                            // Every 3D and shadow property must match exactly: outer shadow,
                            // circle bevel, 45-degree field of view, perspective on, and rotations
                            // of -20, -30 and 13 on X, Y and Z.
                            if (shp.Shadow.Style == Microsoft.Office.Core.MsoShadowStyle.msoShadowStyleOuterShadow) { if (shp.ThreeD.BevelTopType == Microsoft.Office.Core.MsoBevelType.msoBevelCircle) { if (shp.ThreeD.FieldOfView == 45) { if (shp.ThreeD.Perspective == Microsoft.Office.Core.MsoTriState.msoTrue) { if (shp.ThreeD.RotationX == -20) { if (shp.ThreeD.RotationY == -30) { if (shp.ThreeD.RotationZ == 13) { DynamicBinder.Entries[StateHolder.ResultIndex].Projects[project - 1].Tasks[4].Grade = 1; } } } } } } }
                        }
                        catch { }




                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[project - 1].Tasks[5].Grade = 0;
                        try
                        {

                            // PrintJob.Refresh is called only once gridlines and headings are both
                            // off; its text output must split on the expected word into at least
                            // 25 parts (upper-cased first), otherwise the task stays 0.
                            if (worksheet.PageSetup.PrintGridlines == false) { if (worksheet.PageSetup.PrintHeadings == false) { PrintJob.Refresh(); if (PrintJob.Config.Text.ToUpper().Split(new string[] { StringTable.Decode(741051) }, StringSplitOptions.RemoveEmptyEntries).Length >= 25) { DynamicBinder.Entries[StateHolder.ResultIndex].Projects[project - 1].Tasks[5].Grade = 1; } } }
                        }
                        catch { }
                    }
                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[project - 1].Grade = 0;
                    foreach (var task in DynamicBinder.Entries[StateHolder.ResultIndex].Projects[project - 1].Tasks)
                        if (task.Grade > 0)
                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[project - 1].Grade += 1;
                    break;
                case 7:

                    if (workbook != null)
                    {
                        // Project 7 needs only one version-specific text, used by the filter check
                        // at the end.
                        answers.Add(StringTable.Decode(2012), new object[] { StringTable.Decode(720041) });
                        answers.Add(StringTable.Decode(36425), new object[] { StringTable.Decode(719941) });
                        answers.Add(StringTable.Decode(17179), new object[] { StringTable.Decode(719990) });

                        // As in project 6, the first sheet by position is graded and a
                        // non-worksheet gives null.
                        Microsoft.Office.Interop.Excel.Worksheet tableSheet = workbook.Sheets[1] as Microsoft.Office.Interop.Excel.Worksheet;




                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[project - 1].Tasks[0].Grade = 0;
                        try
                        {

                            // The first table must have exactly 49 data rows; ListRows excludes
                            // the header and totals rows.
                            if (tableSheet.ListObjects[1].ListRows.Count == 49) { DynamicBinder.Entries[StateHolder.ResultIndex].Projects[project - 1].Tasks[0].Grade = 1; }
                        }
                        catch { }




                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[project - 1].Tasks[1].Grade = 0;
                        try
                        {
                            int matchCount = 0;
                            // Checks G3, G5, G7, G9, G11 and G13, six cells in all, for a top-N
                            // conditional format.
                            for (int row = 3; row <= 14; row += 2)
                            {
                                Microsoft.Office.Interop.Excel.Range cell = tableSheet.Cells[row, 7];
                                try
                                {
                                    // Casting the first format condition to Top10 throws for any
                                    // other rule type; the inner catch skips only that cell, so
                                    // the count still reflects the others.
                                    Microsoft.Office.Interop.Excel.Top10 top = cell.FormatConditions[1];
                                    if (top.Font.Color.ToString() == StringTable.Decode(441237) && top.Rank == 5) { if (top.Percent) { if (top.TopBottom == Microsoft.Office.Interop.Excel.XlTopBottom.xlTop10Top) { matchCount++; } } }
                                }
                                catch { }
                            }

                            // Five of the six cells suffice, so one cell may lack the rule or
                            // differ in color, rank or percent mode.
                            if (matchCount >= 5) { DynamicBinder.Entries[StateHolder.ResultIndex].Projects[project - 1].Tasks[1].Grade = 1; }
                        }
                        catch { }




                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[project - 1].Tasks[2].Grade = 0;
                        try
                        {
                            // C1 must both wrap text and be part of a merged range.
                            if (tableSheet.Cells[1, 3].WrapText == true) { if (tableSheet.Cells[1, 3].MergeCells == true) { DynamicBinder.Entries[StateHolder.ResultIndex].Projects[project - 1].Tasks[2].Grade = 1; } }
                        }
                        catch { }



                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[project - 1].Tasks[3].Grade = 0;
                        try
                        {
                            // K3, K8 and K15 must each have a formula starting with the same fixed
                            // text and a value starting with its own expected text.
                            if (tableSheet.Cells[3, 11].Formula.ToString().StartsWith(StringTable.Decode(741002)))
                            {
                                if (tableSheet.Cells[8, 11].Formula.ToString().StartsWith(StringTable.Decode(741002)))
                                {
                                    if (tableSheet.Cells[15, 11].Formula.ToString().StartsWith(StringTable.Decode(741002)))
                                    {
                                        if (tableSheet.Cells[3, 11].get_Value().ToString().StartsWith(StringTable.Decode(741108)))
                                        {
                                            if (tableSheet.Cells[8, 11].get_Value().ToString().StartsWith(StringTable.Decode(741115)))
                                            {
                                                if (tableSheet.Cells[15, 11].get_Value().ToString().StartsWith(StringTable.Decode(741124)))
                                                {
                                                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[project - 1].Tasks[3].Grade = 1;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        catch { }




                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[project - 1].Tasks[4].Grade = 0;
                        try
                        {
                            // The zoom of the workbook's first window must be exactly 150 percent.
                            if ((double)workbook.Windows[1].Zoom == 150) { DynamicBinder.Entries[StateHolder.ResultIndex].Projects[project - 1].Tasks[4].Grade = 1; }
                        }
                        catch { }




                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[project - 1].Tasks[5].Grade = 0;
                        try
                        {
                            // The table's filter must be active with a first-column criteria array
                            // of 24 values. Each value not containing the version text sets the
                            // grade to 1, but the first value that does contain it sets 0 and
                            // stops, so only a list without that text passes; a single criterion
                            // that is not an array throws and stays 0.
                            if (tableSheet.ListObjects[1].AutoFilter.FilterMode) { Array parr = tableSheet.ListObjects[1].AutoFilter.Filters[1].Criteria1 as Array; if (parr.Length == 24) { foreach (object item in parr) { if (item.ToString().Contains(answers[StateHolder.AccessVersion][0].ToString())) { DynamicBinder.Entries[StateHolder.ResultIndex].Projects[project - 1].Tasks[5].Grade = 0; break; } else { DynamicBinder.Entries[StateHolder.ResultIndex].Projects[project - 1].Tasks[5].Grade = 1; } } } }
                        }
                        catch { }
                    }
                    // The total counts passing tasks over the whole Tasks collection, so any task
                    // beyond those set in this case contributes its existing grade as well.
                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[project - 1].Grade = 0;
                    foreach (var task in DynamicBinder.Entries[StateHolder.ResultIndex].Projects[project - 1].Tasks)
                        if (task.Grade > 0)
                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[project - 1].Grade += 1;
                    break;
            }

            // Results travel through the shared result entry written above; the method returns 0
            // on every path that reaches this line.
            return 0;
        }
    }
}
