/*
 * Grades seven practical Excel projects by inspecting a live workbook through Excel interop and
 * writing pass or fail marks into shared result records. The method first attaches to Excel and
 * picks the first open workbook whose full name matches the project or that is in HTML format. It
 * re-saves an HTML one as an Open XML workbook and waits briefly for the save to settle. A switch
 * on projectNumber then runs that project's checks, each writing 0 or 1 into one task of
 * DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1], and finally sets the
 * project grade to the number of tasks above zero. StateHolder.AccessVersion selects which set of
 * expected values applies, and StateHolder.DatabasePath roots every file path used.
 */
using Microsoft.Office.Interop.Excel;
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
        /// projectNumber chooses the case and, minus one, the index into Projects, so project 1
        /// writes to Projects[0] and project 7 to Projects[6].
        /// </summary>
        private int GradeExam16505(int examIndex, int projectNumber)
        {
            // workbook stays null when no open workbook qualifies; each case then skips its task
            // checks but still recounts the project grade from whatever task grades are already
            // stored.
            Workbook workbook = null;

            // AttachExcel receives the class's workbooks and excelApplication fields by reference,
            // so the collection walked below is whatever it leaves in workbooks; a null or empty
            // collection leaves workbook null.
            AttachExcel(ref workbooks, ref excelApplication);

            if (workbooks != null)
            {
                if (workbooks.Count > 0)
                {
                    // The break after the first qualifying candidate means later matches are never
                    // looked at, even if they would also qualify.
                    foreach (Workbook candidate in workbooks)
                    {
                        // A workbook qualifies if its full path contains the decoded token
                        // followed by the project number as text (project 4 appends "4"), or if it
                        // is in HTML format whatever its name; Contains is case-sensitive.
                        if (candidate.FullName.Contains(StringTable.Decode(714074) + projectNumber) || candidate.FileFormat == XlFileFormat.xlHtml)
                        {
                            workbook = candidate;

                            // An HTML workbook is re-saved in the Open XML workbook format under a
                            // path built from DatabasePath, the project number and the project's
                            // Filename; the workbook variable keeps the same Workbook object,
                            // which Excel then ties to the new file, so the Save below writes
                            // there.
                            if (candidate.FileFormat == XlFileFormat.xlHtml)
                            {
                                workbook.SaveAs(StateHolder.DatabasePath + StringTable.Decode(714103) + projectNumber + StringTable.Decode(33990) + DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Filename + StringTable.Decode(80728), XlFileFormat.xlOpenXMLWorkbook);
                            }
                            break;
                        }
                    }
                }
            }

            // The whole save-and-wait block is wrapped so that any failure, including a null
            // workbook, is ignored and grading goes on with the workbook as it stands.
            try
            {
                workbook.Save();
                Stopwatch stopwatch = new Stopwatch();
                stopwatch.Start();

                // Polls Saved for up to 4000 ms, calling MemoryCleaner.Refresh and sleeping 100 ms
                // per round, so a workbook that never reports Saved costs about 40 rounds before
                // the checks read it anyway.
                while (!workbook.Saved && stopwatch.ElapsedMilliseconds < 4000)
                {
                    MemoryCleaner.Refresh();
                    Thread.Sleep(100);
                }

                stopwatch.Stop();

            }
            catch
            { }

            // Maps each variant key to an array of expected values read by position. Cases 1 to 4
            // and 7 fill it, and StateHolder.AccessVersion must equal one of the three keys they
            // add, otherwise the lookup throws KeyNotFoundException. Cases 5 and 6 leave it empty.
            Dictionary<string, object[]> expected = new Dictionary<string, object[]>();

            // A projectNumber other than 1 to 7 matches no case, so nothing is graded and the
            // method still returns 0.
            switch (projectNumber)
            {
                case 1:
                    {
                        // Every task check below follows one pattern: write 0 first, then set 1
                        // only when each nested condition holds. Any exception, such as a null
                        // sheet, a missing shape or an empty cell whose Value is null, is
                        // swallowed and leaves the 0 in place.
                        if (workbook != null)
                        {
                            // For project 1 the positions are: 0 main sheet name, 1 second sheet
                            // name, 2 prefix of the D5 formula, 3 and 4 prefixes of the G1 and G2
                            // values, 5 text sought in the first chart series formula, 6 SmartArt
                            // layout name, 7 text of the first SmartArt node.
                            expected.Add(StringTable.Decode(2012), new object[] { StringTable.Decode(346193), StringTable.Decode(738736), StringTable.Decode(738755), StringTable.Decode(324894), StringTable.Decode(738766), StringTable.Decode(738775), StringTable.Decode(738854), StringTable.Decode(738889) });
                            expected.Add(StringTable.Decode(36425), new object[] { StringTable.Decode(273608), StringTable.Decode(738736), StringTable.Decode(738755), StringTable.Decode(231070), StringTable.Decode(738960), StringTable.Decode(738973), StringTable.Decode(739046), StringTable.Decode(738889) });
                            expected.Add(StringTable.Decode(17179), new object[] { StringTable.Decode(346066), StringTable.Decode(738736), StringTable.Decode(738755), StringTable.Decode(324894), StringTable.Decode(738766), StringTable.Decode(739071), StringTable.Decode(739150), StringTable.Decode(738889) });

                            Worksheet mainSheet = null;
                            Worksheet secondSheet = null;

                            // When several sheets match a name, the last one in sheet order wins
                            // because the loop never breaks. The main-sheet name test sits outside
                            // any try, so a missing AccessVersion key here throws out of the
                            // method.
                            foreach (Worksheet sheet in workbook.Sheets)
                            {
                                if (sheet.Name == expected[StateHolder.AccessVersion][0].ToString())
                                {
                                    mainSheet = sheet;
                                }
                                try
                                {
                                    if (sheet.Name == expected[StateHolder.AccessVersion][1].ToString())
                                    {
                                        secondSheet = sheet;
                                    }
                                }
                                catch
                                { }
                            }

                            // Passes when the second sheet sits third in the tab order;
                            // Worksheet.Index counts from 1, so exactly two sheets must come
                            // before it.
                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[0].Grade = 0;
                            try
                            {
                                if (secondSheet != null)
                                {
                                    if (secondSheet.Index == 3)
                                    {
                                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[0].Grade = 1;
                                    }
                                }
                            }
                            catch
                            { }

                            // Cells takes row then column, so [50, 1] and [52, 1] are A50 and A52;
                            // both number formats must contain the same decoded text.
                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[1].Grade = 0;
                            try
                            {
                                if (((Range)mainSheet.Cells[50, 1]).NumberFormat.ToString().Contains(StringTable.Decode(717605)))
                                {
                                    if (((Range)mainSheet.Cells[52, 1]).NumberFormat.ToString().Contains(StringTable.Decode(717605)))
                                    {
                                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[1].Grade = 1;
                                    }
                                }
                            }
                            catch
                            { }

                            // Requires that no table remains on the main sheet and that D5 holds a
                            // formula beginning with expected value 2; StartsWith is
                            // case-sensitive here, so text differing only in letter case fails.
                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[2].Grade = 0;
                            try
                            {
                                if (mainSheet.ListObjects.Count == 0)
                                {
                                    if (((Range)mainSheet.Cells[5, 4]).Formula.ToString().StartsWith(expected[StateHolder.AccessVersion][2].ToString()))
                                    {
                                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[2].Grade = 1;
                                    }
                                }
                            }
                            catch
                            { }

                            // G1 and G2 are each checked twice: the formula must contain a given
                            // decoded text and the computed Value, as a string, must begin with
                            // the expected prefix, so a correct result typed in as a constant
                            // without that formula text fails.
                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[3].Grade = 0;
                            try
                            {
                                if (((Range)mainSheet.Cells[1, 7]).Formula.ToString().Contains(StringTable.Decode(717644)))
                                {
                                    if (((Range)mainSheet.Cells[1, 7]).Value.ToString().StartsWith(expected[StateHolder.AccessVersion][3].ToString()))
                                    {
                                        if (((Range)mainSheet.Cells[2, 7]).Formula.ToString().Contains(StringTable.Decode(445492)))
                                        {
                                            if (((Range)mainSheet.Cells[2, 7]).Value.ToString().StartsWith(expected[StateHolder.AccessVersion][4].ToString()))
                                            {
                                                DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[3].Grade = 1;
                                            }
                                        }
                                    }
                                }
                            }
                            catch
                            { }

                            // Shapes.Item(1) is the first shape on the main sheet; if reading its
                            // Chart fails the grade stays 0. The chart needs exactly 9 series, and
                            // the first series formula has a decoded text removed before expected
                            // value 5 is sought in it.
                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[4].Grade = 0;
                            try
                            {
                                Chart chart = mainSheet.Shapes.Item(1).Chart;
                                int seriesCount = ((SeriesCollection)chart.SeriesCollection()).Count;
                                string seriesFormula = ((SeriesCollection)chart.SeriesCollection()).Item(1).Formula.ToString().Replace(StringTable.Decode(92920), "");

                                if (seriesCount == 9)
                                {
                                    if (seriesFormula.Contains(expected[StateHolder.AccessVersion][5].ToString()))
                                    {
                                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[4].Grade = 1;
                                    }
                                }
                            }
                            catch
                            { }

                            // The second shape must sit more than 350 points below the sheet top,
                            // be SmartArt, use the expected layout name compared without regard to
                            // case, have exactly the expected text in node 1 (Nodes is 1-based),
                            // and hold 10 nodes in all.
                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[5].Grade = 0;
                            try
                            {
                                Shape shape = mainSheet.Shapes.Item(2);

                                if (shape.Top > 350)
                                {
                                    if (shape.HasSmartArt == Microsoft.Office.Core.MsoTriState.msoTrue)
                                    {
                                        if (shape.SmartArt.Layout.Name.ToLower() == expected[StateHolder.AccessVersion][6].ToString().ToLower())
                                        {
                                            if (shape.SmartArt.Nodes[1].TextFrame2.TextRange.Text == expected[StateHolder.AccessVersion][7].ToString())
                                            {
                                                if (shape.SmartArt.Nodes.Count == 10)
                                                {
                                                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[5].Grade = 1;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            catch
                            { }
                        }

                        // The project grade is recounted from zero as the number of tasks whose
                        // Grade is above 0, so six passed tasks give 6. With a null workbook no
                        // task was reset above, so the grades already stored in Tasks are what get
                        // counted.
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Grade = 0;

                        foreach (DynamicBinder.MOS2016_TASK task in DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks)
                        {
                            if (task.Grade > 0)
                            {
                                DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Grade += 1;
                            }
                        }
                    }
                    break;
                case 2:
                    {
                        if (workbook != null)
                        {
                            // For project 2 the positions are: 0 table sheet name, 1 chart sheet
                            // name, 2 table style name, 3 text expected from A5's Value2, 4 text
                            // sought in the first series formula, 5 chart title caption. Positions
                            // 2 and 3 hold the same decoded entries under all three keys.
                            expected.Add(StringTable.Decode(2012), new object[] { StringTable.Decode(717422), StringTable.Decode(717493), StringTable.Decode(739179), StringTable.Decode(70787), StringTable.Decode(739212), StringTable.Decode(717422) });
                            expected.Add(StringTable.Decode(36425), new object[] { StringTable.Decode(38243), StringTable.Decode(38319), StringTable.Decode(739179), StringTable.Decode(70787), StringTable.Decode(739325), StringTable.Decode(739444) });
                            expected.Add(StringTable.Decode(17179), new object[] { StringTable.Decode(38277), StringTable.Decode(38407), StringTable.Decode(739179), StringTable.Decode(70787), StringTable.Decode(739475), StringTable.Decode(739576) });

                            Worksheet tableSheet = null;
                            Worksheet chartSheet = null;

                            // Both name tests run outside any try, so a missing AccessVersion key
                            // throws out of the method; a name that matches no sheet only leaves
                            // its variable null, and the checks using it score 0.
                            foreach (Worksheet sheet in workbook.Sheets)
                            {
                                if (sheet.Name == expected[StateHolder.AccessVersion][0].ToString())
                                {
                                    tableSheet = sheet;
                                }

                                if (sheet.Name == expected[StateHolder.AccessVersion][1].ToString())
                                {
                                    chartSheet = sheet;
                                }
                            }

                            // Needs exactly one table on the table sheet; ListObjects is 1-based,
                            // so [1] is that table, and its TableStyle object is cast to read the
                            // style's Name for an exact match.
                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[0].Grade = 0;
                            try
                            {
                                if (tableSheet.ListObjects.Count == 1)
                                {
                                    if (((TableStyle)tableSheet.ListObjects[1].TableStyle).Name == expected[StateHolder.AccessVersion][2].ToString())
                                    {
                                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[0].Grade = 1;
                                    }
                                }
                            }
                            catch
                            { }

                            // A4 must carry the same number format as A2, compared with object
                            // Equals on the returned values, and A5's Value2, the raw value
                            // without currency or date conversion, must print exactly as expected
                            // value 3.
                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[1].Grade = 0;
                            try
                            {
                                if (((Range)chartSheet.Cells[4, 1]).NumberFormat.Equals(((Range)chartSheet.Cells[2, 1]).NumberFormat))
                                {
                                    if (((Range)chartSheet.Cells[5, 1]).Value2.ToString() == expected[StateHolder.AccessVersion][3].ToString())
                                    {
                                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[1].Grade = 1;
                                    }
                                }
                            }
                            catch
                            { }

                            // B19's formula, with a decoded text stripped, must equal one fixed
                            // string; then either C19's stripped formula equals a second string or
                            // D19's value prints as a third. The || is evaluated left to right, so
                            // D19 is read only when C19 does not match, and an empty D19 then
                            // throws and leaves 0.
                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[2].Grade = 0;
                            try
                            {
                                if (((Range)chartSheet.Cells[19, 2]).Formula.ToString().Replace(StringTable.Decode(92920), "").Equals(StringTable.Decode(739621)))
                                {
                                    if (((Range)chartSheet.Cells[19, 3]).Formula.ToString().Replace(StringTable.Decode(92920), "").Equals(StringTable.Decode(739648)) || ((Range)chartSheet.Cells[19, 4]).Value.ToString().Equals(StringTable.Decode(421612)))
                                    {
                                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[2].Grade = 1;
                                    }
                                }
                            }
                            catch
                            { }

                            // The first shape on the chart sheet must be a stacked bar chart with
                            // exactly two series, and its first series formula must contain
                            // expected value 4.
                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[3].Grade = 0;
                            try
                            {
                                Chart chart = chartSheet.Shapes.Item(1).Chart;

                                if (chart.ChartType == XlChartType.xlBarStacked)
                                {
                                    if (((SeriesCollection)chart.SeriesCollection()).Count == 2)
                                    {
                                        if (((SeriesCollection)chart.SeriesCollection()).Item(1).Formula.ToString().Contains(expected[StateHolder.AccessVersion][4].ToString()))
                                        {
                                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[3].Grade = 1;
                                        }
                                    }
                                }
                            }
                            catch
                            { }

                            // Reads the same first-shape chart again; ChartTitle is read only
                            // after HasTitle is true, and its Caption must equal expected value 5
                            // exactly, including case.
                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[4].Grade = 0;
                            try
                            {
                                Chart chart = chartSheet.Shapes.Item(1).Chart;

                                if (chart.HasTitle)
                                {
                                    if (chart.ChartTitle.Caption == expected[StateHolder.AccessVersion][5].ToString())
                                    {
                                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[4].Grade = 1;
                                    }
                                }
                            }
                            catch
                            { }
                        }

                        // Project 2 writes only Tasks[0] to Tasks[4]; any further entry in Tasks
                        // keeps whatever Grade it already holds and is still counted here if it is
                        // above zero.
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Grade = 0;

                        foreach (DynamicBinder.MOS2016_TASK task in DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks)
                        {
                            if (task.Grade > 0)
                            {
                                DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Grade += 1;
                            }
                        }
                    }
                    break;
                case 3:
                    {
                        if (workbook != null)
                        {

                            // For project 3 the positions are: 0 sheet name, 1 and 4 the two
                            // accepted A1 formula texts, 2 the number 20.51 as a boxed double, 3 a
                            // text used both in a file name and as the separator when counting in
                            // that file.
                            expected.Add(StringTable.Decode(2012), new object[] { StringTable.Decode(718030), StringTable.Decode(739675), 20.51, StringTable.Decode(739821), StringTable.Decode(739836) });
                            expected.Add(StringTable.Decode(36425), new object[] { StringTable.Decode(714864), StringTable.Decode(739972), 20.51, StringTable.Decode(740110), StringTable.Decode(740135) });
                            expected.Add(StringTable.Decode(17179), new object[] { StringTable.Decode(715407), StringTable.Decode(740262), 20.51, StringTable.Decode(141882), StringTable.Decode(740400) });

                            Worksheet dataSheet = null;

                            // Only one sheet is located; a name miss leaves dataSheet null, so
                            // every check below throws into its catch and scores 0.
                            foreach (Worksheet sheet in workbook.Sheets)
                            {
                                if (sheet.Name == expected[StateHolder.AccessVersion][0].ToString())
                                {
                                    dataSheet = sheet;
                                }
                            }

                            // A1's formula is compared, after removing a decoded text, against
                            // either accepted form; both comparisons are exact and case-sensitive.
                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[0].Grade = 0;
                            try
                            {
                                Range firstCell = (Range)dataSheet.Cells[1, 1];

                                if (firstCell.Formula.ToString().Replace(StringTable.Decode(20656), "") == expected[StateHolder.AccessVersion][1].ToString() || firstCell.Formula.ToString().Replace(StringTable.Decode(20656), "") == expected[StateHolder.AccessVersion][4].ToString())
                                {
                                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[0].Grade = 1;
                                }
                            }
                            catch
                            { }

                            // DisplayFormat reflects the fill as shown, including conditional
                            // formatting, so A2 and J2 pass when they display the same interior
                            // color; the colors are compared by their string forms.
                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[1].Grade = 0;
                            try
                            {
                                Range rowStart = (Range)dataSheet.Cells[2, 1];
                                Range rowEnd = (Range)dataSheet.Cells[2, 10];

                                if (rowStart.DisplayFormat.Interior.Color.ToString() == rowEnd.DisplayFormat.Interior.Color.ToString())
                                {
                                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[1].Grade = 1;
                                }
                            }
                            catch
                            { }

                            // Both sides go through ToString under the same culture, so a B25
                            // value of 20.51 matches the expected 20.51, while 20.5 or 20.510001
                            // does not.
                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[2].Grade = 0;
                            try
                            {
                                if (((Range)dataSheet.Cells[25, 2]).Value.ToString() == expected[StateHolder.AccessVersion][2].ToString())
                                {
                                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[2].Grade = 1;
                                }
                            }
                            catch
                            { }

                            // J2 must print exactly as a fixed decoded text; an empty J2 has a
                            // null Value, throws and scores 0.
                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[3].Grade = 0;
                            try
                            {
                                if (((Range)dataSheet.Cells[2, 10]).Value.ToString() == StringTable.Decode(377780))
                                {
                                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[3].Grade = 1;
                                }
                            }
                            catch
                            { }

                            // Requires chart style number 236, a legend, exactly two primary axes,
                            // and a legend position of -4152, the value of
                            // XlLegendPosition.xlLegendPositionRight in the Excel interop
                            // enumeration.
                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[4].Grade = 0;
                            try
                            {
                                Chart chart = dataSheet.Shapes.Item(1).Chart;

                                if ((int)chart.ChartStyle == 236)
                                {
                                    if (chart.HasLegend)
                                    {
                                        if (((Microsoft.Office.Interop.Excel.Axes)chart.Axes(Type.Missing, XlAxisGroup.xlPrimary)).Count == 2)
                                        {
                                            if ((int)chart.Legend.Position == -4152)
                                            {
                                                DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[4].Grade = 1;
                                            }
                                        }
                                    }
                                }
                            }
                            catch
                            { }

                            // Looks for a file under DatabasePath named with the lower-cased
                            // expected value 3 and one of two suffixes, preferring the first; if
                            // neither exists, fileText stays empty and the Split below yields no
                            // pieces.
                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[5].Grade = 0;
                            try
                            {
                                string fileText = "";

                                if (File.Exists(StateHolder.DatabasePath + StringTable.Decode(145648) + expected[StateHolder.AccessVersion][3].ToString().ToLower() + StringTable.Decode(545939)))
                                {
                                    fileText = File.ReadAllText(StateHolder.DatabasePath + StringTable.Decode(145648) + expected[StateHolder.AccessVersion][3].ToString().ToLower() + StringTable.Decode(545939));
                                }
                                else if (File.Exists(StateHolder.DatabasePath + StringTable.Decode(145648) + expected[StateHolder.AccessVersion][3].ToString().ToLower() + StringTable.Decode(545930)))
                                {
                                    fileText = File.ReadAllText(StateHolder.DatabasePath + StringTable.Decode(145648) + expected[StateHolder.AccessVersion][3].ToString().ToLower() + StringTable.Decode(545930));
                                }

                                // Splitting on expected value 3 with empty entries dropped counts
                                // the non-empty stretches around its occurrences: aXbXcXd with
                                // separator X gives 4 pieces and passes, aXbXc gives 3 and fails.
                                // The separator keeps its original case although the file name
                                // used the lower-cased form.
                                if (fileText.Split(new string[] { expected[StateHolder.AccessVersion][3].ToString() }, StringSplitOptions.RemoveEmptyEntries).Length >= 4)
                                {
                                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[5].Grade = 1;
                                }
                            }
                            catch
                            { }
                        }

                        // Recount for project 3, where Tasks[0] through Tasks[5] were all reset
                        // above whenever a workbook was found.
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Grade = 0;
                        foreach (DynamicBinder.MOS2016_TASK task in DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks)
                        {
                            if (task.Grade > 0)
                            {
                                DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Grade += 1;
                            }
                        }
                    }
                    break;
                case 4:
                    {
                        if (workbook != null)
                        {
                            // For project 4 the positions are: 0 main sheet name, 1 start of the
                            // hyperlink target, 2 expected first series formula, 3 expected left
                            // and right margins, 4 expected top and bottom margins, in points as
                            // boxed doubles; one key expects 28.8 where the other two expect 28.3.
                            expected.Add(StringTable.Decode(2012), new object[] { StringTable.Decode(718429), StringTable.Decode(718466), StringTable.Decode(740527), 28.3, 28.3 });
                            expected.Add(StringTable.Decode(36425), new object[] { StringTable.Decode(715967), StringTable.Decode(715996), StringTable.Decode(740667), 28.8, 28.8 });
                            expected.Add(StringTable.Decode(17179), new object[] { StringTable.Decode(718398), StringTable.Decode(115459), StringTable.Decode(740790), 28.3, 28.3 });

                            Worksheet mainSheet = null;
                            Worksheet chartSheet = null;

                            foreach (Worksheet sheet in workbook.Sheets)
                            {
                                if (sheet.Name == expected[StateHolder.AccessVersion][0].ToString())
                                {
                                    mainSheet = sheet;
                                }

                                if (sheet.Name == expected[StateHolder.AccessVersion][1].ToString())
                                {
                                    chartSheet = sheet;
                                }
                            }

                            // SubAddress is the place inside the workbook that the first hyperlink
                            // points to; with a decoded text removed it must equal expected value
                            // 1 joined to a fixed suffix, and the linked cell's address must begin
                            // with a fixed decoded prefix.
                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[0].Grade = 0;
                            try
                            {
                                if (mainSheet.Hyperlinks[1].SubAddress.Replace(StringTable.Decode(32127), "") == expected[StateHolder.AccessVersion][1].ToString() + StringTable.Decode(718310))
                                {
                                    if (mainSheet.Hyperlinks[1].Range.get_Address().StartsWith(StringTable.Decode(389668)))
                                    {
                                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[0].Grade = 1;
                                    }
                                }
                            }
                            catch
                            { }

                            // Passes when I2 and K2 each have formula text equal to value text, as
                            // with a typed constant; a cell holding a formula returns text
                            // starting with "=" as Formula and so fails. An empty cell has a null
                            // Value, throws and scores 0.
                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[1].Grade = 0;
                            try
                            {
                                if (((Range)mainSheet.Cells[2, 9]).Formula.ToString() == ((Range)mainSheet.Cells[2, 9]).Value.ToString())
                                {
                                    if (((Range)mainSheet.Cells[2, 11]).Formula.ToString() == ((Range)mainSheet.Cells[2, 11]).Value.ToString())
                                    {
                                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[1].Grade = 1;
                                    }
                                }
                            }
                            catch
                            { }

                            // The first table must show its totals row, and the first cell of that
                            // row must hold a formula beginning with a fixed decoded text.
                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[2].Grade = 0;
                            try
                            {
                                if (mainSheet.ListObjects[1].ShowTotals)
                                {
                                    if (((Range)mainSheet.ListObjects[1].TotalsRowRange.Cells[1, 1]).Formula.ToString().StartsWith(StringTable.Decode(740917)))
                                    {
                                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[2].Grade = 1;
                                    }
                                }
                            }
                            catch
                            { }

                            // G3 and H3 must each show a value with its own fixed prefix and hold
                            // a formula containing the same decoded text; the value test runs
                            // first, so an empty cell throws before its formula is read.
                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[3].Grade = 0;
                            try
                            {
                                if (((Range)mainSheet.Cells[3, 7]).Value.ToString().StartsWith(StringTable.Decode(33252)))
                                {
                                    if (((Range)mainSheet.Cells[3, 7]).Formula.ToString().Contains(StringTable.Decode(740944)))
                                    {
                                        if (((Range)mainSheet.Cells[3, 8]).Value.ToString().StartsWith(StringTable.Decode(718550)))
                                        {
                                            if (((Range)mainSheet.Cells[3, 8]).Formula.ToString().Contains(StringTable.Decode(740944)))
                                            {
                                                DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[3].Grade = 1;
                                            }
                                        }
                                    }
                                }
                            }
                            catch
                            { }

                            // The main sheet must have no shapes and the chart sheet exactly one.
                            // HasChart is compared with -1, which is msoTrue in MsoTriState, and
                            // the first series formula, with a decoded text removed, must equal
                            // expected value 2 exactly.
                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[4].Grade = 0;
                            try
                            {
                                if (mainSheet.Shapes.Count == 0)
                                {
                                    if (chartSheet.Shapes.Count == 1)
                                    {
                                        if ((int)chartSheet.Shapes.Item(1).HasChart == -1)
                                        {
                                            if (((SeriesCollection)chartSheet.Shapes.Item(1).Chart.SeriesCollection()).Item(1).Formula.ToString().Replace(StringTable.Decode(32127), "") == expected[StateHolder.AccessVersion][2].ToString())
                                            {
                                                DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[4].Grade = 1;
                                            }
                                        }
                                    }
                                }
                            }
                            catch
                            { }

                            // Each margin is rounded to one decimal with Math.Round's default
                            // midpoint-to-even rule and compared by exact double equality, so
                            // 28.34 rounds to 28.3 and passes for a 28.3 key, while 28.36 rounds
                            // to 28.4 and fails. The casts unbox the stored values, which are
                            // double literals.
                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[5].Grade = 0;
                            try
                            {
                                if (Math.Round(chartSheet.PageSetup.RightMargin, 1) == (double)expected[StateHolder.AccessVersion][3])
                                {
                                    if (Math.Round(chartSheet.PageSetup.LeftMargin, 1) == (double)expected[StateHolder.AccessVersion][3])
                                    {
                                        if (Math.Round(chartSheet.PageSetup.TopMargin, 1) == (double)expected[StateHolder.AccessVersion][4])
                                        {
                                            if (Math.Round(chartSheet.PageSetup.BottomMargin, 1) == (double)expected[StateHolder.AccessVersion][4])
                                            {
                                                DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[5].Grade = 1;
                                            }
                                        }
                                    }
                                }
                            }
                            catch
                            { }
                        }

                        // Project 4 recount; the result runs from 0 up to the number of tasks
                        // stored for this project.
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Grade = 0;

                        foreach (DynamicBinder.MOS2016_TASK task in DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks)
                        {
                            if (task.Grade > 0)
                            {
                                DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Grade += 1;
                            }
                        }
                    }
                    break;
                case 5:
                    {
                        if (workbook != null)
                        {

                            // Project 5 finds its two sheets by fixed decoded names rather than
                            // through the expected dictionary, so StateHolder.AccessVersion plays
                            // no part in this case.
                            Worksheet targetSheet = null;
                            Worksheet referenceSheet = null;

                            foreach (Worksheet sheet in workbook.Sheets)
                            {
                                if (sheet.Name == StringTable.Decode(369604))
                                {
                                    targetSheet = sheet;
                                }

                                if (sheet.Name == StringTable.Decode(369613))
                                {
                                    referenceSheet = sheet;
                                }
                            }

                            // The first hyperlink's Address, its target outside the workbook, must
                            // equal a fixed decoded text, and its cell address must start with the
                            // same decoded prefix that project 4 uses.
                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[0].Grade = 0;
                            try
                            {
                                if (targetSheet.Hyperlinks[1].Address == StringTable.Decode(740963))
                                {
                                    if (targetSheet.Hyperlinks[1].Range.get_Address().StartsWith(StringTable.Decode(389668)))
                                    {
                                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[0].Grade = 1;
                                    }
                                }
                            }
                            catch
                            { }

                            // J11 and K12 on the target sheet must show the same values, as
                            // strings, as the same cells on the reference sheet; a null
                            // referenceSheet or an empty cell throws and scores 0.
                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[1].Grade = 0;
                            try
                            {
                                if (((Range)targetSheet.Cells[11, 10]).Value.ToString() == ((Range)referenceSheet.Cells[11, 10]).Value.ToString())
                                {
                                    if (((Range)targetSheet.Cells[12, 11]).Value.ToString() == ((Range)referenceSheet.Cells[12, 11]).Value.ToString())
                                    {
                                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[1].Grade = 1;
                                    }
                                }
                            }
                            catch
                            { }

                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[2].Grade = 0;
                            try
                            {
                                // This reads the second table on the sheet. TableStyle is compared
                                // by its style name.
                                if (((TableStyle)targetSheet.ListObjects[2].TableStyle).Name == StringTable.Decode(289442))
                                {
                                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[2].Grade = 1;
                                }

                            }
                            catch
                            { }

                            // L4 and L9 must both hold formulas containing one decoded text, and
                            // their values must start with two different decoded prefixes; all
                            // four tests must hold.
                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[3].Grade = 0;
                            try
                            {

                                if (((Range)targetSheet.Cells[4, 12]).Formula.ToString().Contains(StringTable.Decode(741002)))
                                {
                                    if (((Range)targetSheet.Cells[9, 12]).Formula.ToString().Contains(StringTable.Decode(741002)))
                                    {
                                        if (((Range)targetSheet.Cells[4, 12]).Value.ToString().StartsWith(StringTable.Decode(741017)))
                                        {
                                            if (((Range)targetSheet.Cells[9, 12]).Value.ToString().StartsWith(StringTable.Decode(741028)))
                                            {
                                                DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[3].Grade = 1;
                                            }
                                        }
                                    }
                                }
                            }
                            catch
                            { }

                            // The first shape must be 240 to 280 points wide and 150 to 170 points
                            // tall, bounds included, so a 260 by 160 shape passes the size tests;
                            // its top-left cell, after stripping a decoded text, must then match a
                            // fixed address.
                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[4].Grade = 0;
                            try
                            {
                                if (targetSheet.Shapes.Item(1).Width >= 240)
                                {
                                    if (targetSheet.Shapes.Item(1).Height >= 150)
                                    {
                                        if (targetSheet.Shapes.Item(1).Width <= 280)
                                        {
                                            if (targetSheet.Shapes.Item(1).Height <= 170)
                                            {
                                                if (targetSheet.Shapes.Item(1).TopLeftCell.get_Address().ToString().Replace(StringTable.Decode(92920), "") == StringTable.Decode(741037))
                                                {
                                                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[4].Grade = 1;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            catch
                            { }

                            // Activating the target sheet first makes workbook.Windows[1] show it,
                            // since split and freeze settings are read from the window for the
                            // sheet on display. SplitColumn 0, SplitRow 1 and FreezePanes together
                            // mean only the top row is frozen.
                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[5].Grade = 0;
                            try
                            {
                                targetSheet.Activate();

                                if (workbook.Windows[1].SplitColumn == 0)
                                {
                                    if (workbook.Windows[1].SplitRow == 1)
                                    {
                                        if (workbook.Windows[1].FreezePanes)
                                        {
                                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[5].Grade = 1;
                                        }
                                    }
                                }
                            }
                            catch
                            { }
                        }

                        // Project 5 recount over every task stored for the project, reset or not.
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Grade = 0;
                        foreach (DynamicBinder.MOS2016_TASK task in DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks)
                        {
                            if (task.Grade > 0)
                            {
                                DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Grade += 1;
                            }
                        }
                    }
                    break;
                case 6:
                    {

                        if (workbook != null)
                        {
                            // Project 6 grades the first sheet by position, whatever its name, and
                            // adds no expected values.
                            Worksheet sheet =
                                (Worksheet)workbook.Sheets[1];

                            // C17 and C16 must print as two fixed decoded texts; C17 is tested
                            // first, so an empty C17 throws before C16 is read.
                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[0].Grade = 0;
                            try
                            {
                                if (((Range)sheet.Cells[17, 3]).Value.ToString() == StringTable.Decode(741044))
                                {
                                    if (((Range)sheet.Cells[16, 3]).Value.ToString() == StringTable.Decode(26125))
                                    {
                                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[0].Grade = 1;
                                    }
                                }
                            }
                            catch
                            { }

                            // A17's value must equal the same decoded text that task 5 later uses
                            // as its split separator.
                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[1].Grade = 0;
                            try
                            {
                                if (((Range)sheet.Cells[17, 1]).Value.ToString() == StringTable.Decode(741051))
                                {
                                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[1].Grade = 1;
                                }
                            }
                            catch
                            { }

                            // A1's merged area must have a fixed decoded address, read in Excel's
                            // default absolute form; an unmerged A1 returns just its own address
                            // and so fails unless that text matches it.
                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[2].Grade = 0;
                            try
                            {
                                if (((Range)sheet.Cells[1, 1]).MergeArea.get_Address() == StringTable.Decode(741070))
                                {
                                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[2].Grade = 1;
                                }
                            }
                            catch
                            { }

                            // The second shape must have text containing a fixed decoded text and
                            // a top-left cell right of column C at row 9 or below. If the stripped
                            // address reads D12, 'D' compares above 'C' and 12 is at least 9, so
                            // it passes; a two-letter column leaves a letter in the part given to
                            // int.Parse, which throws and scores 0.
                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[3].Grade = 0;
                            try
                            {
                                if (sheet.Shapes.Item(2).TextFrame2.HasText == Microsoft.Office.Core.MsoTriState.msoTrue)
                                {
                                    if (sheet.Shapes.Item(2).TextFrame2.TextRange.Text.Contains(StringTable.Decode(741089)))
                                    {
                                        if (sheet.Shapes.Item(2).TopLeftCell.get_Address().Replace(StringTable.Decode(92920), "").Substring(0, 1).ToCharArray()[0] > 'C')
                                        {
                                            if (int.Parse(sheet.Shapes.Item(2).TopLeftCell.get_Address().Replace(StringTable.Decode(92920), "").Substring(1)) >= 9)
                                            {
                                                DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[3].Grade = 1;
                                            }
                                        }
                                    }
                                }
                            }
                            catch
                            { }

                            // The first shape must carry an outer shadow, a circle top bevel and
                            // an exact 3-D setting: field of view 45, perspective on (-1 is
                            // msoTrue), and rotations of -20, -30 and 13 degrees about X, Y and Z,
                            // each compared for exact equality.
                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[4].Grade = 0;
                            try
                            {
                                Microsoft.Office.Interop.Excel.Shape shape = sheet.Shapes.Item(1);

                                if (shape.Shadow.Style == Microsoft.Office.Core.MsoShadowStyle.msoShadowStyleOuterShadow)
                                {
                                    if (shape.ThreeD.BevelTopType == Microsoft.Office.Core.MsoBevelType.msoBevelCircle)
                                    {
                                        if (shape.ThreeD.FieldOfView == 45)
                                        {
                                            if ((int)shape.ThreeD.Perspective == -1)
                                            {
                                                if (shape.ThreeD.RotationX == -20)
                                                {
                                                    if (shape.ThreeD.RotationY == -30)
                                                    {
                                                        if (shape.ThreeD.RotationZ == 13)
                                                        {
                                                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[4].Grade = 1;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            catch
                            { }

                            // Gridlines and headings must both be off for printing.
                            // PrintJob.Refresh runs before Config.Text is read; that text is
                            // upper-cased but the separator is not, so a separator with lower-case
                            // letters never matches. 24 occurrences between non-empty text give 25
                            // pieces, the minimum to pass.
                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[5].Grade = 0;
                            try
                            {
                                if (!sheet.PageSetup.PrintGridlines)
                                {
                                    if (!sheet.PageSetup.PrintHeadings)
                                    {
                                        PrintJob.Refresh();
                                        if (PrintJob.Config.Text.ToUpper().Split(new string[] { StringTable.Decode(741051) }, StringSplitOptions.RemoveEmptyEntries).Length >= 25)
                                        {
                                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[5].Grade = 1;
                                        }
                                    }
                                }
                            }
                            catch
                            { }
                        }

                        // Project 6 recount; a task that threw above counts as 0 here because it
                        // was reset before its check.
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Grade = 0;
                        foreach (DynamicBinder.MOS2016_TASK task in DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks)
                        {
                            if (task.Grade > 0)
                            {
                                DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Grade += 1;
                            }
                        }
                    }
                    break;
                case 7:
                    {
                        if (workbook != null)
                        {
                            // Project 7 needs one expected value per key: a text that must not
                            // appear in any autofilter criterion of task 5.
                            expected.Add(StringTable.Decode(2012), new object[] { StringTable.Decode(720041) });
                            expected.Add(StringTable.Decode(36425), new object[] { StringTable.Decode(719941) });
                            expected.Add(StringTable.Decode(17179), new object[] { StringTable.Decode(719990) });

                            // Grades the first sheet by position, as project 6 does.
                            Worksheet sheet = (Worksheet)workbook.Sheets[1];

                            // ListRows counts only the data rows of the first table, leaving out
                            // its header and totals rows, and must be exactly 49.
                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[0].Grade = 0;
                            try
                            {
                                if (sheet.ListObjects[1].ListRows.Count == 49)
                                {
                                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[0].Grade = 1;
                                }
                            }
                            catch
                            { }

                            // Visits G3, G5, G7, G9, G11 and G13, six cells, and passes when at
                            // least five carry a first conditional format that is a top rule of
                            // rank 5 in percent with a fixed font color string.
                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[1].Grade = 0;
                            try
                            {
                                int matchCount = 0;

                                for (int row = 3; row <= 14; row += 2)
                                {
                                    Range cell
                                        = (Range)sheet.Cells[row, 7];

                                    try
                                    {
                                        // The cast to Top10 fails when the cell's first format
                                        // condition is of another kind, and a cell with no
                                        // conditions throws on FormatConditions[1]; either way the
                                        // inner catch moves to the next row.
                                        Top10
                                            condition
                                            = (Top10)cell.FormatConditions[1];
                                        if (condition.Font.Color.ToString() == StringTable.Decode(441237))
                                        {
                                            if (condition.Rank == 5)
                                            {
                                                if (condition.Percent)
                                                {
                                                    if ((int)condition.TopBottom == (int)XlTopBottom.xlTop10Top)
                                                    {
                                                        matchCount++;
                                                    }
                                                }
                                            }
                                        }

                                    }
                                    catch
                                    {
                                        // Any throw skips the cell, so matches found before a
                                        // failing cell are kept.
                                        continue;
                                    }
                                }

                                if (matchCount >= 5)
                                {
                                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[1].Grade = 1;
                                }
                            }
                            catch
                            { }

                            // C1 must both wrap its text and be part of a merged area; the casts
                            // to bool unbox what Excel returns for that single cell.
                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[2].Grade = 0;
                            try
                            {
                                if ((bool)((Range)sheet.Cells[1, 3]).WrapText)
                                {
                                    if ((bool)((Range)sheet.Cells[1, 3]).MergeCells)
                                    {
                                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[2].Grade = 1;
                                    }
                                }
                            }
                            catch
                            { }

                            // K3, K8 and K15 must all have formulas starting with one decoded
                            // text, and their values must start with three different decoded
                            // prefixes, tested in that order.
                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[3].Grade = 0;
                            try
                            {
                                if (((Range)sheet.Cells[3, 11]).Formula.ToString().StartsWith(StringTable.Decode(741002)))
                                {
                                    if (((Range)sheet.Cells[8, 11]).Formula.ToString().StartsWith(StringTable.Decode(741002)))
                                    {
                                        if (((Range)sheet.Cells[15, 11]).Formula.ToString().StartsWith(StringTable.Decode(741002)))
                                        {
                                            if (((Range)sheet.Cells[3, 11]).Value.ToString().StartsWith(StringTable.Decode(741108)))
                                            {
                                                if (((Range)sheet.Cells[8, 11]).Value.ToString().StartsWith(StringTable.Decode(741115)))
                                                {
                                                    if (((Range)sheet.Cells[15, 11]).Value.ToString().StartsWith(StringTable.Decode(741124)))
                                                    {
                                                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[3].Grade = 1;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            catch
                            { }

                            // The workbook's first window must be zoomed to exactly 150 percent;
                            // Zoom comes back as an object and is unboxed to double, so a value of
                            // another type throws and scores 0.
                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[4].Grade = 0;
                            try
                            {
                                if ((double)workbook.Windows[1].Zoom == 150)
                                {
                                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[4].Grade = 1;
                                }
                            }
                            catch
                            { }

                            // The first table's autofilter must be active and its first filter's
                            // Criteria1 must be an array of exactly 24 items; when Criteria1 is
                            // not an array, the as cast gives null, Length throws and the grade
                            // stays 0.
                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[5].Grade = 0;
                            try
                            {
                                if (sheet.ListObjects[1].AutoFilter.FilterMode)
                                {
                                    Array criteria = sheet.ListObjects[1].AutoFilter.Filters[1].Criteria1 as Array;

                                    if (criteria.Length == 24)
                                    {
                                        // The loop leaves 1 only if no item contains expected
                                        // value 0: each non-matching item sets 1, and a matching
                                        // item sets 0 and stops. With a match at the tenth of 24
                                        // items, the first nine set 1 and the tenth resets it to
                                        // 0.
                                        foreach (Object item in criteria)
                                        {
                                            if (item.ToString().Contains(expected[StateHolder.AccessVersion][0].ToString()))
                                            {
                                                DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[5].Grade = 0;
                                                break;
                                            }
                                            else
                                            {
                                                DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[5].Grade = 1;
                                            }
                                        }
                                    }
                                }
                            }
                            catch
                            { }

                        }

                        // Project 7 recount from zero over every stored task.
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Grade = 0;

                        foreach (DynamicBinder.MOS2016_TASK task in DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks)
                        {
                            if (task.Grade > 0)
                            {
                                DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Grade += 1;
                            }
                        }
                    }
                    break;
            }

            // The return value is 0 on every path; grades reach callers only through
            // DynamicBinder.Entries.
            return 0;
        }
    }
}
