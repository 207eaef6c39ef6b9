/*
 * Scores one project of an Excel exercise by inspecting the open workbook for that project and
 * writing pass or fail marks into
 * DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1]. It first attaches to
 * Excel through the shared workbooks and excelApplication fields, picks the matching open
 * workbook, re-saves it as an Open XML workbook if it is open in HTML format, and then saves it
 * and waits for Excel to report it saved. Each case then builds a table of expected texts keyed by
 * StateHolder.AccessVersion, finds its worksheets, and resets and sets each task grade inside its
 * own try block, so one failed read leaves only that task at 0. After the checks, the project
 * grade is set to the number of tasks with a positive grade, and the method returns 0.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using Excel = Microsoft.Office.Interop.Excel;
using Microsoft.Office.Core;

namespace Validation
{
    internal partial class ExcelGrader
    {
        /// <summary>
        /// projectNumber is 1-based and is used as projectNumber - 1 to index Projects, so project
        /// 1 writes Projects[0] and project 7 writes Projects[6]. It also forms part of the text
        /// that identifies the workbook and selects the switch case. Values outside 1 to 7 match no
        /// case, so no grade is touched and the method still returns 0.
        /// </summary>
        private int GradeExam16506(int attempt, int projectNumber)
        {
            // Stays null when no open workbook matches. In that case the save below throws into
            // its empty catch, and every case tests for null before it reads the workbook.
            Excel.Workbook workbook;
            workbook = null;

            // AttachExcel receives the shared workbooks and excelApplication fields by reference,
            // and the search below reads workbooks afterwards. If workbooks is still null there,
            // or holds no workbooks, workbook stays null and no task check runs.
            AttachExcel(ref workbooks, ref excelApplication);

            if (workbooks != null)
            {
                if (workbooks.Count > 0)
                {
                    // Workbooks are visited in the order the Excel Workbooks collection gives
                    // them, and the loop stops at the first match. With several candidates open,
                    // the earliest one in that order is graded.
                    foreach (Excel.Workbook openWorkbook in workbooks)
                    {
                        // A workbook matches when its full path contains a fixed text followed by
                        // the project number, so for project 4 that text must be followed by "4".
                        // A workbook open in HTML format also matches, whatever its path.
                        if (openWorkbook.FullName.Contains(StringTable.Decode(714074) + projectNumber.ToString()) || openWorkbook.FileFormat == Excel.XlFileFormat.xlHtml)
                        {
                            // The chosen workbook is kept for the rest of the method, and all
                            // sheet reads in the switch go through it.
                            workbook = openWorkbook;

                            // The SaveAs target joins StateHolder.DatabasePath, fixed texts, the
                            // project number and the Filename stored for Projects[projectNumber -
                            // 1]. After SaveAs the same Workbook object refers to the newly
                            // written Open XML file, so the Save and all the checks below work on
                            // that copy.
                            if (openWorkbook.FileFormat == Excel.XlFileFormat.xlHtml)
                            {
                                // a workbook opened as a web page is saved again as a regular workbook
                                workbook.SaveAs(StateHolder.DatabasePath + StringTable.Decode(714103) + projectNumber.ToString() + StringTable.Decode(33990) + DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Filename + StringTable.Decode(80728), Excel.XlFileFormat.xlOpenXMLWorkbook, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Excel.XlSaveAsAccessMode.xlNoChange);
                            }
                            // Ends the search on the first match, so at most one workbook is
                            // graded per call.
                            break;
                        }
                    }
                }
            }

            // save and wait until the workbook reports it is saved
            try
            {
                // Save also runs for a workbook that SaveAs has just written. When workbook is
                // null this call throws, the empty catch swallows it, and control goes on to the
                // switch, where each case's null test skips its checks.
                workbook.Save();

                // The Stopwatch bounds the wait, so a workbook that never reports Saved as true
                // does not block grading.
                Stopwatch stopwatch = new Stopwatch();
                stopwatch.Start();
                // Polls every 100 milliseconds, calling MemoryCleaner.Refresh on each pass, until
                // Saved turns true or 4000 milliseconds have passed. That allows about 40 passes,
                // after which the workbook is graded as it stands.
                while (workbook.Saved == false && stopwatch.ElapsedMilliseconds < 4000)
                {
                    MemoryCleaner.Refresh();
                    System.Threading.Thread.Sleep(100);
                }
                stopwatch.Stop();
            }
            catch
            {
            }

            // Maps each StateHolder.AccessVersion key to an array of expected values for the
            // current project, and the checks read these arrays by position. Every case adds the
            // same four keys. StateHolder.AccessVersion must equal one of them, because the sheet
            // lookup loops read the dictionary outside any try block and a missing key would end
            // the method with KeyNotFoundException.
            Dictionary<string, object[]> expected = new Dictionary<string, object[]>();

            // Every case runs the same steps in order: fill expected, locate sheets, run the task
            // checks, then total the task grades. The total runs even when workbook is null.
            switch (projectNumber)
            {
                // Project 1 fills Projects[0].Tasks[0] to Tasks[5] with six checks on two sheets
                // found by name.
                case 1:

                    // Without a workbook, no expected data is built and no task grade is reset.
                    // The total below then counts whatever values Tasks already holds.
                    if (workbook != null)
                    {
                        // In each array, entries [0] and [1] are the names of the two sheets and
                        // entries [2] to [6] are the texts the later checks compare against. The
                        // first key gets the same five-entry array in every case.
                        expected.Add(StringTable.Decode(1986), new object[] { StringTable.Decode(222125), StringTable.Decode(377025), StringTable.Decode(135139), StringTable.Decode(341286), StringTable.Decode(394882) });
                        expected.Add(StringTable.Decode(36425), new object[] { StringTable.Decode(273608), StringTable.Decode(716738), StringTable.Decode(716757), StringTable.Decode(318689), StringTable.Decode(716766), StringTable.Decode(716777), StringTable.Decode(716852) });
                        expected.Add(StringTable.Decode(17179), new object[] { StringTable.Decode(346066), StringTable.Decode(716738), StringTable.Decode(716757), StringTable.Decode(318689), StringTable.Decode(716766), StringTable.Decode(716883), StringTable.Decode(716962) });
                        expected.Add(StringTable.Decode(2012), new object[] { StringTable.Decode(346193), StringTable.Decode(716738), StringTable.Decode(716757), StringTable.Decode(318689), StringTable.Decode(716766), StringTable.Decode(716995), StringTable.Decode(717074) });

                        // Names are compared with ==, which is exact and case-sensitive. A sheet
                        // that is not found stays null, so any check that touches it throws a
                        // NullReferenceException, which its catch turns into a grade of 0.
                        Excel.Worksheet firstSheet = null;
                        Excel.Worksheet secondSheet = null;
                        foreach (Excel.Worksheet sheet in workbook.Sheets)
                        {
                            if (sheet.Name == expected[StateHolder.AccessVersion][0].ToString())
                                firstSheet = sheet;
                            try
                            {
                                if (sheet.Name == expected[StateHolder.AccessVersion][1].ToString())
                                    secondSheet = sheet;
                            }
                            catch
                            {
                            }
                        }

                        // Every check first resets its task to 0. A pass left by an earlier
                        // grading run therefore cannot survive when the check now fails or throws.
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[0].Grade = 0;
                        try
                        {
                            // Cells takes a 1-based row and column, so Cells[3000, 4] is D3000. An
                            // empty cell has a null Value, so ToString throws and the grade stays
                            // 0. Otherwise the cell text must begin with entry [2], and any
                            // characters after that prefix are accepted.
                            if (((Excel.Range)firstSheet.Cells[3000, 4]).Value.ToString().StartsWith(expected[StateHolder.AccessVersion][2].ToString()))
                            {
                                DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[0].Grade = 1;
                            }
                        }
                        catch
                        {
                        }

                        // table style applied without row banding
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[1].Grade = 0;
                        try
                        {
                            // ListObjects is 1-based, so ListObjects[1] is the first table on the
                            // sheet. A sheet without tables fails here without reaching the style
                            // test.
                            if (firstSheet.ListObjects.Count > 0)
                            {
                                // TableStyle is returned as an object and cast to TableStyle
                                // before its Name is compared with entry [3]. A table with the
                                // right style but with banded rows still fails on the next test.
                                if (((Excel.TableStyle)firstSheet.ListObjects[1].TableStyle).Name == expected[StateHolder.AccessVersion][3].ToString())
                                {
                                    if (firstSheet.ListObjects[1].ShowTableStyleRowStripes == false)
                                    {
                                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[1].Grade = 1;
                                    }
                                }
                            }
                        }
                        catch
                        {
                        }

                        // second sheet: cell formatting
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[2].Grade = 0;
                        try
                        {
                            // NumberFormat returns an object, so Equals compares the two format
                            // values themselves and not the references. C1 and J1 must share a
                            // format, and J1's Value2, which is the raw value without currency or
                            // date conversion, must read as entry [4].
                            if (((Excel.Range)secondSheet.Cells[1, 3]).NumberFormat.Equals(((Excel.Range)secondSheet.Cells[1, 10]).NumberFormat))
                            {
                                if (((Excel.Range)secondSheet.Cells[1, 10]).Value2.ToString() == expected[StateHolder.AccessVersion][4].ToString())
                                {
                                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[2].Grade = 1;
                                }
                            }
                        }
                        catch
                        {
                        }

                        // second sheet: formulas
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[3].Grade = 0;
                        try
                        {
                            // Both formulas are compared after every occurrence of one table text
                            // is removed. J34 must start with a fixed text, and N34 must equal one
                            // of two accepted forms exactly, so either form passes.
                            if (((Excel.Range)secondSheet.Cells[34, 10]).Formula.ToString().Replace(StringTable.Decode(92920), "").StartsWith(StringTable.Decode(717107)))
                            {
                                if (((Excel.Range)secondSheet.Cells[34, 14]).Formula.ToString().Replace(StringTable.Decode(92920), "").Equals(StringTable.Decode(717124)) || ((Excel.Range)secondSheet.Cells[34, 14]).Formula.ToString().Replace(StringTable.Decode(92920), "").Equals(StringTable.Decode(717149)))
                                {
                                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[3].Grade = 1;
                                }
                            }
                        }
                        catch
                        {
                        }

                        // chart type and data series
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[4].Grade = 0;
                        try
                        {
                            // Shapes.Item(1) is the first shape on the first sheet. On a sheet
                            // with no shapes this call throws and the grade stays 0.
                            Excel.Chart chart = firstSheet.Shapes.Item(1).Chart;

                            // The chart must be a plain line chart with exactly one series, and
                            // that series' formula text must contain entry [5]. Adding a second
                            // series fails the check even when the first one is right.
                            if (chart.ChartType == Excel.XlChartType.xlLine)
                            {
                                if (((Excel.SeriesCollection)chart.SeriesCollection()).Count == 1)
                                {
                                    if (((Excel.SeriesCollection)chart.SeriesCollection()).Item(1).Formula.ToString().Contains(expected[StateHolder.AccessVersion][5].ToString()))
                                    {
                                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[4].Grade = 1;
                                    }
                                }
                            }
                        }
                        catch
                        {
                        }

                        // chart title
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[5].Grade = 0;
                        try
                        {
                            // The chart is fetched again from the same first shape. HasTitle is
                            // tested before Caption is read, and the caption is trimmed so spaces
                            // at either end do not matter before the exact comparison with entry
                            // [6].
                            Excel.Chart titledChart = firstSheet.Shapes.Item(1).Chart;
                            if (titledChart.HasTitle)
                            {
                                if (titledChart.ChartTitle.Caption.Trim() == expected[StateHolder.AccessVersion][6].ToString())
                                {
                                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[5].Grade = 1;
                                }
                            }
                        }
                        catch
                        {
                        }
                    }

                    // The project grade is the number of tasks with a positive grade, so task
                    // grades 1, 0, 1, 1, 0, 1 give 4. The grade is reset to 0 first, so repeated
                    // grading does not accumulate.
                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Grade = 0;
                    foreach (DynamicBinder.MOS2016_TASK task in DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks)
                    {
                        // Only Grade > 0 is tested, so each task adds at most 1 to the total
                        // whatever its own grade.
                        if (task.Grade > 0)
                        {
                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Grade += 1;
                        }
                    }
                    break;

                // Project 2 fills Projects[1]. Its arrays hold nine entries, [0] to [8], and entry
                // [0] is used both as the first sheet's name and as the expected SmartArt text.
                case 2:

                    if (workbook != null)
                    {
                        expected.Add(StringTable.Decode(1986), new object[] { StringTable.Decode(222125), StringTable.Decode(377025), StringTable.Decode(135139), StringTable.Decode(341286), StringTable.Decode(394882) });
                        expected.Add(StringTable.Decode(36425), new object[] { StringTable.Decode(38243), StringTable.Decode(37875), StringTable.Decode(717176), StringTable.Decode(38319), StringTable.Decode(717203), StringTable.Decode(339799), StringTable.Decode(717224), StringTable.Decode(717231), StringTable.Decode(369348) });
                        expected.Add(StringTable.Decode(17179), new object[] { StringTable.Decode(38277), StringTable.Decode(714692), StringTable.Decode(717296), StringTable.Decode(38407), StringTable.Decode(717203), StringTable.Decode(339799), StringTable.Decode(717224), StringTable.Decode(717315), StringTable.Decode(369474) });
                        expected.Add(StringTable.Decode(2012), new object[] { StringTable.Decode(717422), StringTable.Decode(717443), StringTable.Decode(717462), StringTable.Decode(717493), StringTable.Decode(717203), StringTable.Decode(339799), StringTable.Decode(717224), StringTable.Decode(717510), StringTable.Decode(425956) });

                        // firstSheet and secondSheet are found by names [0] and [1]. Other checks
                        // in this case reach sheets by position or by the name in entry [3].
                        Excel.Worksheet firstSheet = null;
                        Excel.Worksheet secondSheet = null;
                        foreach (Excel.Worksheet sheet in workbook.Sheets)
                        {
                            if (sheet.Name == expected[StateHolder.AccessVersion][0].ToString())
                                firstSheet = sheet;
                            if (sheet.Name == expected[StateHolder.AccessVersion][1].ToString())
                                secondSheet = sheet;
                        }

                        // name of the fourth sheet
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[0].Grade = 0;
                        try
                        {
                            // Sheets[4] is the fourth sheet in tab order, counted from 1, whatever
                            // its name. A workbook with fewer than four sheets throws here, and
                            // the grade stays 0.
                            if (((Excel.Worksheet)workbook.Sheets[4]).Name == expected[StateHolder.AccessVersion][2].ToString())
                            {
                                DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[0].Grade = 1;
                            }
                        }
                        catch
                        {
                        }

                        // number format of two cells
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[1].Grade = 0;
                        try
                        {
                            // C50 and D52 must both have a number format whose text contains the
                            // same fixed text. Contains allows other format parts before or after
                            // it.
                            if (((Excel.Range)firstSheet.Cells[50, 3]).NumberFormat.ToString().Contains(StringTable.Decode(717605)))
                            {
                                if (((Excel.Range)firstSheet.Cells[52, 4]).NumberFormat.ToString().Contains(StringTable.Decode(717605)))
                                {
                                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[1].Grade = 1;
                                }
                            }
                        }
                        catch
                        {
                        }

                        // table converted to a range
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[2].Grade = 0;
                        try
                        {
                            // The sheet is looked up directly by the name in entry [3], which need
                            // not be firstSheet or secondSheet. A ListObjects count of zero means
                            // no table remains on that sheet, and C5 must still hold entry [4], so
                            // clearing the data fails the check.
                            if (((Excel.Worksheet)workbook.Sheets[expected[StateHolder.AccessVersion][3].ToString()]).ListObjects.Count == 0)
                            {
                                if (((Excel.Range)((Excel.Worksheet)workbook.Sheets[expected[StateHolder.AccessVersion][3].ToString()]).Cells[5, 3]).Value.ToString() == expected[StateHolder.AccessVersion][4].ToString())
                                {
                                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[2].Grade = 1;
                                }
                            }
                        }
                        catch
                        {
                        }

                        // formulas and their results on the second sheet
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[3].Grade = 0;
                        try
                        {
                            // K1 and K2 are each checked twice: their formula must contain a fixed
                            // function text, and their computed value must match. K1 must equal
                            // [5] exactly and K2 must start with [6], so a typed constant with the
                            // right value but no formula fails.
                            if (((Excel.Range)secondSheet.Cells[1, 11]).Formula.ToString().Contains(StringTable.Decode(717644)))
                            {
                                if (((Excel.Range)secondSheet.Cells[1, 11]).Value.ToString() == expected[StateHolder.AccessVersion][5].ToString())
                                {
                                    if (((Excel.Range)secondSheet.Cells[2, 11]).Formula.ToString().Contains(StringTable.Decode(445492)))
                                    {
                                        if (((Excel.Range)secondSheet.Cells[2, 11]).Value.ToString().StartsWith(expected[StateHolder.AccessVersion][6].ToString()))
                                        {
                                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[3].Grade = 1;
                                        }
                                    }
                                }
                            }
                        }
                        catch
                        {
                        }

                        // chart data series
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[4].Grade = 0;
                        try
                        {
                            // Only the series count and the first series' formula are checked
                            // here, not the chart type. The formula must contain entry [7] after
                            // one table text is removed.
                            Excel.Chart chart = firstSheet.Shapes.Item(1).Chart;
                            if (((Excel.SeriesCollection)chart.SeriesCollection()).Count == 1)
                            {
                                if (((Excel.SeriesCollection)chart.SeriesCollection()).Item(1).Formula.ToString().Replace(StringTable.Decode(92920), "").Contains(expected[StateHolder.AccessVersion][7].ToString()))
                                {
                                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[4].Grade = 1;
                                }
                            }
                        }
                        catch
                        {
                        }

                        // SmartArt graphic below the data
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[5].Grade = 0;
                        try
                        {
                            // The second shape on the sheet is the one checked. Its top edge must
                            // be more than 350 points below the top of the sheet, and it must
                            // contain SmartArt. Because && short-circuits, HasSmartArt is read
                            // only after the position test passes.
                            Excel.Shape smartArtShape = firstSheet.Shapes.Item(2);
                            if (smartArtShape.Top > 350f && smartArtShape.HasSmartArt == MsoTriState.msoTrue)
                            {
                                // The SmartArt layout name must equal entry [8]. Nodes is 1-based,
                                // and the first node's text must equal entry [0], the same text
                                // that names the first sheet.
                                if (smartArtShape.SmartArt.Layout.Name == expected[StateHolder.AccessVersion][8].ToString())
                                {
                                    if (smartArtShape.SmartArt.Nodes[1].TextFrame2.TextRange.Text == expected[StateHolder.AccessVersion][0].ToString())
                                    {
                                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[5].Grade = 1;
                                    }
                                }
                            }
                        }
                        catch
                        {
                        }
                    }

                    // Totals Projects[1] from its task grades, counting each task with a positive
                    // grade once.
                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Grade = 0;
                    foreach (DynamicBinder.MOS2016_TASK task in DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks)
                    {
                        if (task.Grade > 0)
                        {
                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Grade += 1;
                        }
                    }
                    break;

                // Project 3 fills Projects[2]. Entries [0] to [2] are texts, while [3] and [4] are
                // boxed doubles used by the margin check.
                case 3:

                    if (workbook != null)
                    {
                        expected.Add(StringTable.Decode(1986), new object[] { StringTable.Decode(222125), StringTable.Decode(377025), StringTable.Decode(135139), StringTable.Decode(341286), StringTable.Decode(394882) });
                        // 36d is a double literal. The margin check unboxes these entries with
                        // (double), and unboxing a boxed int such as 36 would throw
                        // InvalidCastException and fail the task, so the entries must remain
                        // doubles.
                        expected.Add(StringTable.Decode(36425), new object[] { StringTable.Decode(714864), StringTable.Decode(717651), StringTable.Decode(717664), 7.2, 36d });
                        expected.Add(StringTable.Decode(17179), new object[] { StringTable.Decode(715407), StringTable.Decode(328084), StringTable.Decode(717844), 28.3, 56.7 });
                        expected.Add(StringTable.Decode(2012), new object[] { StringTable.Decode(718030), StringTable.Decode(718071), StringTable.Decode(718088), 28.3, 56.7 });

                        Excel.Worksheet firstSheet = null;
                        Excel.Worksheet secondSheet = null;
                        foreach (Excel.Worksheet sheet in workbook.Sheets)
                        {
                            if (sheet.Name == expected[StateHolder.AccessVersion][0].ToString())
                                firstSheet = sheet;
                            if (sheet.Name == expected[StateHolder.AccessVersion][1].ToString())
                                secondSheet = sheet;
                        }

                        // hyperlink into the second sheet
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[0].Grade = 0;
                        try
                        {
                            // The first hyperlink's SubAddress, which is its target inside the
                            // workbook, must equal the second sheet's name followed by a fixed
                            // suffix. The cell that holds the link must have an address starting
                            // with a fixed text; get_Address with no arguments returns an absolute
                            // A1 address such as $B$2.
                            if (firstSheet.Hyperlinks[1].SubAddress == expected[StateHolder.AccessVersion][1].ToString() + StringTable.Decode(718310))
                            {
                                if (firstSheet.Hyperlinks[1].Range.get_Address().StartsWith(StringTable.Decode(389668)))
                                {
                                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[0].Grade = 1;
                                }
                            }
                        }
                        catch
                        {
                        }

                        // cell formulas
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[1].Grade = 0;
                        try
                        {
                            // The formulas in C5 and E6 must each contain a given text. Contains
                            // accepts any other arguments or terms around it.
                            if (((Excel.Range)firstSheet.Cells[5, 3]).Formula.ToString().Contains(StringTable.Decode(718317)))
                            {
                                if (((Excel.Range)firstSheet.Cells[6, 5]).Formula.ToString().Contains(StringTable.Decode(718342)))
                                {
                                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[1].Grade = 1;
                                }
                            }
                        }
                        catch
                        {
                        }

                        // table has a total row
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[2].Grade = 0;
                        try
                        {
                            // The table must show its total row. Columns 2 to 5 of that row,
                            // counted inside the table and not on the sheet, must each have a
                            // formula starting with the same text. Column 1 of the total row is
                            // not checked.
                            if (firstSheet.ListObjects[1].ShowTotals)
                            {
                                if (((Excel.Range)firstSheet.ListObjects[1].TotalsRowRange.Cells[1, 2]).Formula.ToString().StartsWith(StringTable.Decode(718365)))
                                {
                                    if (((Excel.Range)firstSheet.ListObjects[1].TotalsRowRange.Cells[1, 3]).Formula.ToString().StartsWith(StringTable.Decode(718365)))
                                    {
                                        if (((Excel.Range)firstSheet.ListObjects[1].TotalsRowRange.Cells[1, 4]).Formula.ToString().StartsWith(StringTable.Decode(718365)))
                                        {
                                            if (((Excel.Range)firstSheet.ListObjects[1].TotalsRowRange.Cells[1, 5]).Formula.ToString().StartsWith(StringTable.Decode(718365)))
                                            {
                                                DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[2].Grade = 1;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        catch
                        {
                        }

                        // header values and formulas
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[3].Grade = 0;
                        try
                        {
                            // G3 and H3 are each tested both by value and by formula. Each cell
                            // must show a fixed text and also produce it through a formula that
                            // contains the same function text.
                            if (((Excel.Range)firstSheet.Cells[3, 7]).Value.ToString() == StringTable.Decode(718384))
                            {
                                if (((Excel.Range)firstSheet.Cells[3, 7]).Formula.ToString().Contains(StringTable.Decode(433269)))
                                {
                                    if (((Excel.Range)firstSheet.Cells[3, 8]).Value.ToString() == StringTable.Decode(718391))
                                    {
                                        if (((Excel.Range)firstSheet.Cells[3, 8]).Formula.ToString().Contains(StringTable.Decode(433269)))
                                        {
                                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[3].Grade = 1;
                                        }
                                    }
                                }
                            }
                        }
                        catch
                        {
                        }

                        // chart moved to the second sheet
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[4].Grade = 0;
                        try
                        {
                            // A chart that was copied instead of moved leaves a shape on the first
                            // sheet and fails here. The second sheet must hold exactly one shape,
                            // and that shape must be a chart.
                            if (firstSheet.Shapes.Count == 0)
                            {
                                if (secondSheet.Shapes.Count == 1)
                                {
                                    if (secondSheet.Shapes.Item(1).HasChart == MsoTriState.msoTrue)
                                    {
                                        // The first series formula and entry [2] are both compared
                                        // with the same text removed from each, so only that text
                                        // may differ between them.
                                        if (((Excel.SeriesCollection)secondSheet.Shapes.Item(1).Chart.SeriesCollection()).Item(1).Formula.ToString().Replace(StringTable.Decode(32127), "") == expected[StateHolder.AccessVersion][2].ToString().Replace(StringTable.Decode(32127), ""))
                                        {
                                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[4].Grade = 1;
                                        }
                                    }
                                }
                            }
                        }
                        catch
                        {
                        }

                        // second sheet margins
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[5].Grade = 0;
                        try
                        {
                            // PageSetup margins are in points. Each is rounded to one decimal and
                            // compared with the unboxed double: left and right share entry [3],
                            // top and bottom share entry [4]. Math.Round rounds halves to even by
                            // default, so 28.34 gives 28.3 and matches, 28.25 gives 28.2, and
                            // 28.36 gives 28.4 and fails.
                            if (Math.Round(secondSheet.PageSetup.RightMargin, 1) == (double)expected[StateHolder.AccessVersion][3])
                            {
                                if (Math.Round(secondSheet.PageSetup.LeftMargin, 1) == (double)expected[StateHolder.AccessVersion][3])
                                {
                                    if (Math.Round(secondSheet.PageSetup.TopMargin, 1) == (double)expected[StateHolder.AccessVersion][4])
                                    {
                                        if (Math.Round(secondSheet.PageSetup.BottomMargin, 1) == (double)expected[StateHolder.AccessVersion][4])
                                        {
                                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[5].Grade = 1;
                                        }
                                    }
                                }
                            }
                        }
                        catch
                        {
                        }
                    }

                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Grade = 0;
                    foreach (DynamicBinder.MOS2016_TASK task in DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks)
                    {
                        if (task.Grade > 0)
                        {
                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Grade += 1;
                        }
                    }
                    break;

                // Project 4 fills Projects[3]. Its arrays hold only the two sheet names, and the
                // other expected texts come directly from StringTable.
                case 4:

                    if (workbook != null)
                    {
                        expected.Add(StringTable.Decode(1986), new object[] { StringTable.Decode(222125), StringTable.Decode(377025), StringTable.Decode(135139), StringTable.Decode(341286), StringTable.Decode(394882) });
                        expected.Add(StringTable.Decode(36425), new object[] { StringTable.Decode(715967), StringTable.Decode(715996) });
                        expected.Add(StringTable.Decode(17179), new object[] { StringTable.Decode(718398), StringTable.Decode(115459) });
                        expected.Add(StringTable.Decode(2012), new object[] { StringTable.Decode(718429), StringTable.Decode(718466) });

                        Excel.Worksheet firstSheet = null;
                        Excel.Worksheet secondSheet = null;
                        foreach (Excel.Worksheet sheet in workbook.Sheets)
                        {
                            if (sheet.Name == expected[StateHolder.AccessVersion][0].ToString())
                                firstSheet = sheet;
                            if (sheet.Name == expected[StateHolder.AccessVersion][1].ToString())
                                secondSheet = sheet;
                        }

                        // hyperlink address and position
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[0].Grade = 0;
                        try
                        {
                            // Address is the external target of the first hyperlink, and it is
                            // compared exactly. The anchor-cell test is the same as in project 3.
                            if (firstSheet.Hyperlinks[1].Address == StringTable.Decode(718487))
                            {
                                if (firstSheet.Hyperlinks[1].Range.get_Address().StartsWith(StringTable.Decode(389668)))
                                {
                                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[0].Grade = 1;
                                }
                            }
                        }
                        catch
                        {
                        }

                        // headers match the values on the second sheet
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[1].Grade = 0;
                        try
                        {
                            // E1 is compared with A2 on the second sheet and J1 with A7 by value
                            // text. A header passes whether it was typed or linked by a formula,
                            // as long as the shown text matches. A null Value in any of the four
                            // cells throws, and the grade stays 0.
                            if (((Excel.Range)firstSheet.Cells[1, 5]).Value.ToString() == ((Excel.Range)secondSheet.Cells[2, 1]).Value.ToString())
                            {
                                if (((Excel.Range)firstSheet.Cells[1, 10]).Value.ToString() == ((Excel.Range)secondSheet.Cells[7, 1]).Value.ToString())
                                {
                                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[1].Grade = 1;
                                }
                            }
                        }
                        catch
                        {
                        }

                        // table style selected
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[2].Grade = 0;
                        try
                        {
                            // Compares the Name of the TableStyle object, as in project 1.
                            if (((Excel.TableStyle)firstSheet.ListObjects[1].TableStyle).Name == StringTable.Decode(289442))
                            {
                                DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[2].Grade = 1;
                            }
                        }
                        catch
                        {
                        }

                        // sum formulas and their labels
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[3].Grade = 0;
                        try
                        {
                            // E2 and J2 must both have a formula containing the same function
                            // text, and their values must begin with the given texts. The prefix
                            // test accepts any characters after those texts.
                            if (((Excel.Range)firstSheet.Cells[2, 5]).Formula.ToString().Contains(StringTable.Decode(425781)))
                            {
                                if (((Excel.Range)firstSheet.Cells[2, 10]).Formula.ToString().Contains(StringTable.Decode(425781)))
                                {
                                    if (((Excel.Range)firstSheet.Cells[2, 5]).Value.ToString().StartsWith(StringTable.Decode(718550)))
                                    {
                                        if (((Excel.Range)firstSheet.Cells[2, 10]).Value.ToString().StartsWith(StringTable.Decode(33252)))
                                        {
                                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[3].Grade = 1;
                                        }
                                    }
                                }
                            }
                        }
                        catch
                        {
                        }

                        // image dimensions and position
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[4].Grade = 0;
                        try
                        {
                            // Width and height are in points and must fall within inclusive bands,
                            // 790 to 800 wide and 490 to 500 high. A 795 by 492 shape passes,
                            // while an 801 by 495 shape fails.
                            if (firstSheet.Shapes.Item(1).Width >= 790)
                            {
                                if (firstSheet.Shapes.Item(1).Height >= 490)
                                {
                                    if (firstSheet.Shapes.Item(1).Width <= 800)
                                    {
                                        if (firstSheet.Shapes.Item(1).Height <= 500)
                                        {
                                            // The top-left cell address, with one text removed,
                                            // must equal a fixed address exactly.
                                            if (firstSheet.Shapes.Item(1).TopLeftCell.get_Address().ToString().Replace(StringTable.Decode(92920), "") == StringTable.Decode(379287))
                                            {
                                                DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[4].Grade = 1;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        catch
                        {
                        }

                        // top row frozen
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[5].Grade = 0;
                        try
                        {
                            // SplitRow, SplitColumn and FreezePanes describe the sheet that is
                            // active in the window, so firstSheet is activated first; this also
                            // changes which sheet Excel shows. SplitColumn 0 with SplitRow 1 and
                            // FreezePanes true means the top row alone is frozen and no columns
                            // are.
                            firstSheet.Activate();
                            if (workbook.Windows[1].SplitColumn == 0)
                            {
                                if (workbook.Windows[1].SplitRow == 1)
                                {
                                    if (workbook.Windows[1].FreezePanes == true)
                                    {
                                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[5].Grade = 1;
                                    }
                                }
                            }
                        }
                        catch
                        {
                        }
                    }

                    // Totals Projects[3] in the same way, one point for each task with a positive
                    // grade.
                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Grade = 0;
                    foreach (DynamicBinder.MOS2016_TASK task in DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks)
                    {
                        if (task.Grade > 0)
                        {
                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Grade += 1;
                        }
                    }
                    break;

                // Project 5 fills Projects[4]. Entry [1] is the value expected in J1 on three
                // sheets, entries [2] and [4] are two accepted formula forms, and entry [3] names
                // the exported file.
                case 5:

                    if (workbook != null)
                    {
                        expected.Add(StringTable.Decode(1986), new object[] { StringTable.Decode(222125), StringTable.Decode(377025), StringTable.Decode(135139), StringTable.Decode(341286), StringTable.Decode(394882) });
                        expected.Add(StringTable.Decode(36425), new object[] { StringTable.Decode(132415), StringTable.Decode(47460), StringTable.Decode(718555), StringTable.Decode(132415), StringTable.Decode(718646) });
                        expected.Add(StringTable.Decode(17179), new object[] { StringTable.Decode(718727), StringTable.Decode(47536), StringTable.Decode(718740), StringTable.Decode(716586), StringTable.Decode(718843) });
                        expected.Add(StringTable.Decode(2012), new object[] { StringTable.Decode(718936), StringTable.Decode(718951), StringTable.Decode(718974), StringTable.Decode(718936), StringTable.Decode(719071) });

                        Excel.Worksheet firstSheet = null;
                        Excel.Worksheet secondSheet = null;
                        Excel.Worksheet thirdSheet = null;
                        Excel.Worksheet fourthSheet = null;
                        // Only the first sheet's name depends on StateHolder.AccessVersion. The
                        // other three sheets are found by fixed names that are the same for every
                        // key.
                        foreach (Excel.Worksheet sheet in workbook.Sheets)
                        {
                            if (sheet.Name == expected[StateHolder.AccessVersion][0].ToString())
                                firstSheet = sheet;
                            if (sheet.Name == StringTable.Decode(369604))
                                secondSheet = sheet;
                            if (sheet.Name == StringTable.Decode(369613))
                                thirdSheet = sheet;
                            if (sheet.Name == StringTable.Decode(377780))
                                fourthSheet = sheet;
                        }

                        // same value on three sheets
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[0].Grade = 0;
                        try
                        {
                            // J1 must read entry [1] on each of the three named sheets. The nested
                            // tests stop at the first sheet that differs.
                            if (((Excel.Range)secondSheet.Cells[1, 10]).Value.ToString() == expected[StateHolder.AccessVersion][1].ToString())
                            {
                                if (((Excel.Range)thirdSheet.Cells[1, 10]).Value.ToString() == expected[StateHolder.AccessVersion][1].ToString())
                                {
                                    if (((Excel.Range)fourthSheet.Cells[1, 10]).Value.ToString() == expected[StateHolder.AccessVersion][1].ToString())
                                    {
                                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[0].Grade = 1;
                                    }
                                }
                            }
                        }
                        catch
                        {
                        }

                        // same fill color on three sheets
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[1].Grade = 0;
                        try
                        {
                            // DisplayFormat gives formatting as Excel shows it, including
                            // conditional formatting, and the colors are compared as text. The
                            // second sheet compares A1 with J1, while the third and fourth sheets
                            // compare B1 with J1, so J1 must match the reference cell's fill on
                            // each sheet.
                            if (((Excel.Range)secondSheet.Cells[1, 1]).DisplayFormat.Interior.Color.ToString() == ((Excel.Range)secondSheet.Cells[1, 10]).DisplayFormat.Interior.Color.ToString())
                            {
                                if (((Excel.Range)thirdSheet.Cells[1, 2]).DisplayFormat.Interior.Color.ToString() == ((Excel.Range)thirdSheet.Cells[1, 10]).DisplayFormat.Interior.Color.ToString())
                                {
                                    if (((Excel.Range)fourthSheet.Cells[1, 2]).DisplayFormat.Interior.Color.ToString() == ((Excel.Range)fourthSheet.Cells[1, 10]).DisplayFormat.Interior.Color.ToString())
                                    {
                                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[1].Grade = 1;
                                    }
                                }
                            }
                        }
                        catch
                        {
                        }

                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[2].Grade = 0;
                        try
                        {
                            // The value in H12 on the second sheet must have text that starts with
                            // a fixed text. An empty H12 throws on ToString, and the grade stays
                            // 0.
                            if (((Excel.Range)secondSheet.Cells[12, 8]).Value.ToString().StartsWith(StringTable.Decode(719158)))
                            {
                                DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[2].Grade = 1;
                            }
                        }
                        catch
                        {
                        }

                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[3].Grade = 0;
                        try
                        {
                            // A1's formula text has two texts removed, in this order, and must
                            // then equal entry [2] or entry [4]. The formula is read and
                            // normalized separately for each alternative.
                            if (((Excel.Range)firstSheet.Cells[1, 1]).Formula.ToString().Replace(StringTable.Decode(92920), "").Replace(StringTable.Decode(20656), "") == expected[StateHolder.AccessVersion][2].ToString() || ((Excel.Range)firstSheet.Cells[1, 1]).Formula.ToString().Replace(StringTable.Decode(92920), "").Replace(StringTable.Decode(20656), "") == expected[StateHolder.AccessVersion][4].ToString())
                            {
                                DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[3].Grade = 1;
                            }
                        }
                        catch
                        {
                        }

                        // chart style and legend
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[4].Grade = 0;
                        try
                        {
                            // Only the first shape on the first sheet is checked. Its ChartStyle
                            // value, read through ToString, must equal a fixed text, and the chart
                            // must have a legend.
                            Excel.Chart chart = firstSheet.Shapes.Item(1).Chart;
                            if (chart.ChartStyle.ToString() == StringTable.Decode(342600))
                            {
                                if (chart.HasLegend == true)
                                {
                                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[4].Grade = 1;
                                }
                            }
                        }
                        catch
                        {
                        }

                        // exported file exists with a plausible size
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[5].Grade = 0;
                        try
                        {
                            string exportedText = "";
                            // Two file names are tried in order under StateHolder.DatabasePath,
                            // both built from entry [3] in lower case with one of two endings. The
                            // first file found is read whole, and the second file is read only
                            // when the first is missing.
                            if (File.Exists(StateHolder.DatabasePath + StringTable.Decode(145648) + expected[StateHolder.AccessVersion][3].ToString().ToLower() + StringTable.Decode(545939)))
                            {
                                exportedText = File.ReadAllText(StateHolder.DatabasePath + StringTable.Decode(145648) + expected[StateHolder.AccessVersion][3].ToString().ToLower() + StringTable.Decode(545939));
                            }
                            else if (File.Exists(StateHolder.DatabasePath + StringTable.Decode(145648) + expected[StateHolder.AccessVersion][3].ToString().ToLower() + StringTable.Decode(545930)))
                            {
                                exportedText = File.ReadAllText(StateHolder.DatabasePath + StringTable.Decode(145648) + expected[StateHolder.AccessVersion][3].ToString().ToLower() + StringTable.Decode(545930));
                            }

                            // When neither file exists, exportedText stays empty and its length of
                            // 0 fails. Length counts characters, not bytes, so files of 101 to
                            // 24999 characters pass.
                            if (exportedText.Length > 100)
                            {
                                if (exportedText.Length < 25000)
                                {
                                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[5].Grade = 1;
                                }
                            }
                        }
                        catch
                        {
                        }
                    }

                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Grade = 0;
                    foreach (DynamicBinder.MOS2016_TASK task in DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks)
                    {
                        if (task.Grade > 0)
                        {
                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Grade += 1;
                        }
                    }
                    break;

                // Project 6 fills Projects[5]. Its arrays hold the three expected formulas, and
                // every check uses the first sheet.
                case 6:

                    if (workbook != null)
                    {
                        expected.Add(StringTable.Decode(1986), new object[] { StringTable.Decode(222125), StringTable.Decode(377025), StringTable.Decode(135139), StringTable.Decode(341286), StringTable.Decode(394882) });
                        expected.Add(StringTable.Decode(36425), new object[] { StringTable.Decode(719167), StringTable.Decode(719242), StringTable.Decode(719317) });
                        expected.Add(StringTable.Decode(17179), new object[] { StringTable.Decode(719392), StringTable.Decode(719473), StringTable.Decode(719554) });
                        expected.Add(StringTable.Decode(2012), new object[] { StringTable.Decode(719635), StringTable.Decode(719714), StringTable.Decode(719793) });

                        // Sheets[1] is the first sheet in tab order, whatever its name.
                        Excel.Worksheet sheet = (Excel.Worksheet)workbook.Sheets[1];

                        // table row count
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[0].Grade = 0;
                        try
                        {
                            // ListRows counts only the table's data rows, not the header or total
                            // row. Exactly 58 data rows pass, and 57 or 59 fail.
                            if (sheet.ListObjects[1].ListRows.Count == 58)
                            {
                                DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[0].Grade = 1;
                            }
                        }
                        catch
                        {
                        }

                        // conditional formatting on every second row
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[1].Grade = 0;
                        try
                        {
                            int formattedCells = 0;
                            // The loop visits C3, C5, C7, C9, C11 and C13, six cells, because the
                            // step is 2 and 14 is never reached. Each cell's test is independent
                            // of the others.
                            for (int row = 3; row <= 14; row += 2)
                            {
                                Excel.Range range = (Excel.Range)sheet.Cells[row, 3];
                                try
                                {
                                    Excel.Top10 topRule = (Excel.Top10)range.FormatConditions[1];
                                    // Only the first format condition of each cell is tested.
                                    // Because && binds tighter than ||, a cell counts when the
                                    // condition's font color text equals a fixed text, or when the
                                    // rule is a top 15 percent rule.
                                    if (topRule.Font.Color.ToString() == StringTable.Decode(16172) || topRule.Rank == 15 && topRule.Percent == true && topRule.TopBottom == Excel.XlTopBottom.xlTop10Top)
                                        formattedCells++;
                                }
                                catch
                                {
                                    // A cell without a Top10 rule throws on the cast and is
                                    // skipped, so the cells counted before it are kept.
                                }
                            }
                            // Five or more of the six visited cells must pass, so one cell may
                            // lack the rule or fail its test.
                            if (formattedCells >= 5)
                            {
                                DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[1].Grade = 1;
                            }
                        }
                        catch
                        {
                        }

                        // cell wraps text and is merged
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[2].Grade = 0;
                        try
                        {
                            // WrapText and MergeCells return objects that are unboxed to bool. A
                            // null result would throw, and the grade would stay 0. For a single
                            // cell, MergeCells is true when the cell belongs to a merged area.
                            if ((bool)((Excel.Range)sheet.Cells[1, 5]).WrapText == true)
                            {
                                if ((bool)((Excel.Range)sheet.Cells[1, 5]).MergeCells == true)
                                {
                                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[2].Grade = 1;
                                }
                            }
                        }
                        catch
                        {
                        }

                        // formulas in three cells
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[3].Grade = 0;
                        try
                        {
                            // After one text is removed from each formula, F2, F3 and F4 must
                            // equal entries [0], [1] and [2] exactly. The order matters, so
                            // swapped formulas fail.
                            if (((Excel.Range)sheet.Cells[2, 6]).Formula.ToString().Replace(StringTable.Decode(92920), "") == expected[StateHolder.AccessVersion][0].ToString())
                            {
                                if (((Excel.Range)sheet.Cells[3, 6]).Formula.ToString().Replace(StringTable.Decode(92920), "") == expected[StateHolder.AccessVersion][1].ToString())
                                {
                                    if (((Excel.Range)sheet.Cells[4, 6]).Formula.ToString().Replace(StringTable.Decode(92920), "") == expected[StateHolder.AccessVersion][2].ToString())
                                    {
                                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[3].Grade = 1;
                                    }
                                }
                            }
                        }
                        catch
                        {
                        }

                        // window zoom
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[4].Grade = 0;
                        try
                        {
                            // Zoom is read from the workbook's first window and unboxed to double,
                            // and only exactly 130 passes. If the value is not a boxed double, the
                            // cast throws and the grade stays 0.
                            if ((double)workbook.Windows[1].Zoom == 130)
                            {
                                DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[4].Grade = 1;
                            }
                        }
                        catch
                        {
                        }

                        // table filter applied
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[5].Grade = 0;
                        try
                        {
                            // FilterMode must report that a filter is in effect on the table. The
                            // first column filter's Criteria1 and Criteria2 must then both differ
                            // from one fixed text, and if reading either one throws, the grade
                            // stays 0.
                            if (sheet.ListObjects[1].AutoFilter.FilterMode)
                            {
                                if (sheet.ListObjects[1].AutoFilter.Filters[1].Criteria1.ToString() != StringTable.Decode(719872))
                                {
                                    if (sheet.ListObjects[1].AutoFilter.Filters[1].Criteria2.ToString() != StringTable.Decode(719872))
                                    {
                                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[5].Grade = 1;
                                    }
                                }
                            }
                        }
                        catch
                        {
                        }
                    }

                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Grade = 0;
                    foreach (DynamicBinder.MOS2016_TASK task in DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks)
                    {
                        if (task.Grade > 0)
                        {
                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Grade += 1;
                        }
                    }
                    break;

                // Project 7 fills Projects[6]. Every check uses the first sheet, and entry [2] is
                // the same for all three keys.
                case 7:

                    if (workbook != null)
                    {
                        expected.Add(StringTable.Decode(1986), new object[] { StringTable.Decode(222125), StringTable.Decode(377025), StringTable.Decode(135139), StringTable.Decode(341286), StringTable.Decode(394882) });
                        expected.Add(StringTable.Decode(36425), new object[] { StringTable.Decode(644300), StringTable.Decode(719891), StringTable.Decode(719904), StringTable.Decode(719941) });
                        expected.Add(StringTable.Decode(17179), new object[] { StringTable.Decode(719954), StringTable.Decode(719965), StringTable.Decode(719904), StringTable.Decode(719990) });
                        expected.Add(StringTable.Decode(2012), new object[] { StringTable.Decode(720015), StringTable.Decode(720028), StringTable.Decode(719904), StringTable.Decode(720041) });

                        Excel.Worksheet sheet = (Excel.Worksheet)workbook.Sheets[1];

                        // total row values in either position
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[0].Grade = 0;
                        // The row 19 pair is read with Value.ToString directly. An empty cell
                        // there throws, and the grade stays 0 unless the row 17 pair has already
                        // matched and short-circuited the ||.
                        try
                        {
                            // Because && binds tighter than ||, the pair of cells is accepted on
                            // row 17 or on row 19. An empty cell on row 17 reads as empty text, so
                            // row 19 is still tried.
                            if (Convert.ToString((object)((Excel.Range)sheet.Cells[17, 2]).Value) == expected[StateHolder.AccessVersion][0].ToString() && Convert.ToString((object)((Excel.Range)sheet.Cells[17, 3]).Value) == StringTable.Decode(274330) || ((Excel.Range)sheet.Cells[19, 2]).Value.ToString() == expected[StateHolder.AccessVersion][0].ToString() && ((Excel.Range)sheet.Cells[19, 3]).Value.ToString() == StringTable.Decode(274330))
                            {
                                DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[0].Grade = 1;
                            }
                        }
                        catch
                        {
                        }

                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[1].Grade = 0;
                        try
                        {
                            // A17 must read entry [1] exactly. An empty A17 throws on ToString,
                            // and the grade stays 0.
                            if (((Excel.Range)sheet.Cells[17, 1]).Value.ToString() == expected[StateHolder.AccessVersion][1].ToString())
                            {
                                DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[1].Grade = 1;
                            }
                        }
                        catch
                        {
                        }

                        // merged title cell and its alignment
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[2].Grade = 0;
                        try
                        {
                            // get_Address on MergeArea returns the whole merged block, so it must
                            // equal the fixed address exactly; merging a wider or narrower block
                            // fails. Both alignments are read from DisplayFormat, turned to text
                            // and compared with the same fixed text.
                            if (((Excel.Range)sheet.Cells[1, 2]).MergeArea.get_Address() == StringTable.Decode(720054))
                            {
                                if (((Excel.Range)sheet.Cells[1, 2]).DisplayFormat.HorizontalAlignment.ToString() == StringTable.Decode(271945))
                                {
                                    if (((Excel.Range)sheet.Cells[1, 2]).DisplayFormat.VerticalAlignment.ToString() == StringTable.Decode(271945))
                                    {
                                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[2].Grade = 1;
                                    }
                                }
                            }
                        }
                        catch
                        {
                        }

                        // text box content and position
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[3].Grade = 0;
                        try
                        {
                            // The second shape must have text, and that text must contain entry
                            // [2]. && short-circuits, so the text is read only after HasText
                            // reports msoTrue.
                            if (sheet.Shapes.Item(2).TextFrame2.HasText == MsoTriState.msoTrue)
                            {
                                if (sheet.Shapes.Item(2).TextFrame2.TextRange.Text.Contains(expected[StateHolder.AccessVersion][2].ToString()))
                                {
                                    // Substring(1, 1) takes the first column letter after the
                                    // leading $ of the absolute address, and it must sort after H.
                                    // For example, $K$3 gives K and passes, $C$3 gives C and
                                    // fails, and $AB$3 gives A and fails.
                                    if (sheet.Shapes.Item(2).TopLeftCell.get_Address().Substring(1, 1).ToCharArray()[0] > 'H')
                                    {
                                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[3].Grade = 1;
                                    }
                                }
                            }
                        }
                        catch
                        {
                        }

                        // image shadow
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[4].Grade = 0;
                        try
                        {
                            // Only the first shape's shadow style is checked. Any outer shadow
                            // passes, whatever its color, size or offset.
                            if (sheet.Shapes.Item(1).Shadow.Style == MsoShadowStyle.msoShadowStyleOuterShadow)
                            {
                                DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[4].Grade = 1;
                            }
                        }
                        catch
                        {
                        }

                        // print settings: no gridlines and no headings
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[5].Grade = 0;
                        try
                        {
                            // Printing of both gridlines and row and column headings must be
                            // turned off before PrintJob is consulted.
                            if (sheet.PageSetup.PrintGridlines == false)
                            {
                                if (sheet.PageSetup.PrintHeadings == false)
                                {
                                    // Refreshes PrintJob.Config.Text before it is read.
                                    PrintJob.Refresh();
                                    string pasteOptions = PrintJob.Config.Text;
                                    // The refreshed text must split into exactly five non-empty
                                    // parts on entry [1] or on entry [3]. RemoveEmptyEntries drops
                                    // empty parts, so "a|b|c|d|e" split on "|" gives 5, and
                                    // separators at the ends or side by side add no parts.
                                    if (pasteOptions.Split(new string[] { expected[StateHolder.AccessVersion][1].ToString() }, StringSplitOptions.RemoveEmptyEntries).Length == 5 || pasteOptions.Split(new string[] { expected[StateHolder.AccessVersion][3].ToString() }, StringSplitOptions.RemoveEmptyEntries).Length == 5)
                                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[5].Grade = 1;
                                }
                            }
                        }
                        catch
                        {
                        }
                    }

                    // Totals Projects[6], counting each task with a positive grade once.
                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Grade = 0;
                    foreach (DynamicBinder.MOS2016_TASK task in DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks)
                    {
                        if (task.Grade > 0)
                        {
                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Grade += 1;
                        }
                    }
                    break;
            }

            // The method always returns 0; grades reach callers only through the Grade fields in
            // DynamicBinder.Entries.
            return 0;
        }
    }
}
