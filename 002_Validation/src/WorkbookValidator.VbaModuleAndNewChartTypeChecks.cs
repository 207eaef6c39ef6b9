/*
 * Grades an open Excel workbook by checking cell formulas on its first sheet, the code text of the
 * first VBA project's components, and the chart on the first shape of the first worksheet. Each
 * public method takes a task id and builds a grade of 0 or 1. Unless it returns early, it passes
 * the task id, the grade and the grade plus a method-specific offset (as a string) to
 * ResultReporter.Report, and returns 1 only when that call returns true. All methods read the
 * workbook through ExcelHost, so an active workbook must be open. Two chart checks also save,
 * close and quit Excel and then inspect the saved file's extracted parts, so ExcelHost's workbook
 * cannot be used after either of them.
 */
using Microsoft.Vbe.Interop;
using Microsoft.Office.Interop.Excel;
using System;
using System.IO;
using System.Xml;

namespace Validation
{

    partial class WorkbookValidator
    {
        /// <summary>
        /// Chart type codes that are compared against the chart's ChartType after a cast to int.
        /// </summary>
        private const int HistogramChart = 118;
        private const int WaterfallChart = 119;
        private const int SunburstChart = 120;
        private const int BoxWhiskerChart = 121;
        private const int FunnelChart = 123;

        /// <summary>
        /// Checks that each of rows 7 to 9 in column 1 of the first worksheet holds a formula
        /// matching one of two accepted patterns, with the row number spliced in twice.
        /// </summary>
        public static int CheckRowFormulas(int taskId)
        {
            Worksheet workSheet=(Worksheet)ExcelHost.ActiveWorkbook.Worksheets[1];
            int Data_grade = 0;
            // Covers rows 7, 8 and 9. For row 8, the formula must equal one decoded piece + "8" +
            // a middle piece + "8" + a closing piece, with either of two middle/closing pairs
            // allowed.
            for (int i = 7; i < 10; i++)
            {

                Range c4 = (Range)workSheet.Cells[i, 1];
          // Normalises the formula before comparing: it removes one decoded string, upper-cases
          // the text, then removes a second string. The first removal happens before ToUpper, so
          // it is case-sensitive; the second is matched against upper-cased text.
          if (c4.Formula.ToString().Replace(StringTable.Decode(20656),"").ToUpper().Replace(StringTable.Decode(92920),"")!=StringTable.Decode(446229)+i.ToString()+StringTable.Decode(446242)+i.ToString()+  StringTable.Decode(446265) ) {

                    if (c4.Formula.ToString().Replace(StringTable.Decode(20656), "").ToUpper().Replace(StringTable.Decode(92920), "") != StringTable.Decode(446229) + i.ToString() + StringTable.Decode(446292) + i.ToString() + StringTable.Decode(446323))
                    {
                        // A single failing row ends the check at once with 0, and Report is never
                        // called for this task.
                        return 0;
                    }
                }
            }
            // Reached only when all three rows matched, so the grade is at most 1.
            Data_grade++;

            // The third argument is the grade offset by 66: "66" on failure and "67" on success.
            if (ResultReporter.Report(taskId, Data_grade, (Data_grade + 66).ToString()))
            {
                return 1;
            }

            return 0;
        }
        /// <summary>
        /// Grades the formula in cell I2 (row 2, column 9) of the first sheet against four accepted
        /// strings, taken from one of three sets chosen by StateHolder.AccessVersion.
        /// </summary>
        public static int CheckHeaderFormula(int taskId)
        {
            int Data_grade = 0;
            // Sheets[1] is cast to Worksheet, so the first sheet in tab order must be a worksheet.
            // Two decoded strings are removed without changing case, so the comparison below is
            // case-sensitive.
            string formula = ((Range)((Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[2, 9]).Formula.ToString().Replace(StringTable.Decode(92920),"")
                .Replace(StringTable.Decode(20656), "");

            // Only the accepted set is switched by version. Any AccessVersion that matches neither
            // value falls through to the last set.
            if (StateHolder.AccessVersion == StringTable.Decode(1986))
            {
                if (formula == StringTable.Decode(446350) || formula == StringTable.Decode(446441) || formula == StringTable.Decode(446530) || formula == StringTable.Decode(446621))
                {
                    Data_grade++;
                }
            }
            else if (StateHolder.AccessVersion == StringTable.Decode(17179))
            {
                if (formula == StringTable.Decode(446710) || formula == StringTable.Decode(446801) || formula == StringTable.Decode(446890) || formula == StringTable.Decode(446981))
                {
                    Data_grade++;
                }
            }
            else
            {
                if (formula == StringTable.Decode(447070) || formula == StringTable.Decode(447157) || formula == StringTable.Decode(447242) || formula == StringTable.Decode(447329))
                {
                    Data_grade++;
                }
            }

            // Report is always called here, with the third argument "93" or "94".
            if (ResultReporter.Report(taskId, Data_grade, (Data_grade + 93).ToString()))
            {
                return 1;
            }

            return 0;
        }

        /// <summary>
        /// Reads the same cell I2 as CheckHeaderFormula, but compares it with a different group of
        /// three version-dependent sets of four formulas. Removal and comparison are otherwise the
        /// same.
        /// </summary>
        public static int CheckSecondaryHeaderFormula(int taskId)
        {
            int Data_grade = 0;
            string formula = ((Range)((Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[2, 9]).Formula.ToString().Replace(StringTable.Decode(92920), "")
                .Replace(StringTable.Decode(20656), "");

            if (StateHolder.AccessVersion == StringTable.Decode(1986))
            {
                if (formula == StringTable.Decode(447414) || formula == StringTable.Decode(447505) || formula == StringTable.Decode(447594) || formula == StringTable.Decode(447685))
                {
                    Data_grade++;
                }
            }
            else if (StateHolder.AccessVersion == StringTable.Decode(17179))
            {
                if (formula == StringTable.Decode(447774) || formula == StringTable.Decode(447865) || formula == StringTable.Decode(447954) || formula == StringTable.Decode(448045))
                {
                    Data_grade++;
                }
            }
            else if (formula == StringTable.Decode(448134) || formula == StringTable.Decode(448221) || formula == StringTable.Decode(448306) || formula == StringTable.Decode(448393))
            {
                Data_grade++;

            }

            // The third argument is "17" or "18".
            if (ResultReporter.Report(taskId, Data_grade, (Data_grade + 17).ToString()))
            {
                return 1;
            }

            return 0;
        }



        /// <summary>
        /// Searches the components of VBA project 1 for one whose name begins with a decoded prefix
        /// and whose code contains all three decoded markers.
        /// </summary>
        public static int FindMarkedModule(int taskId)
        {
            int grade = 0, i = 0;
            string lCode = "";
            // VBA collections are 1-based, so the loop below runs from 1 to Count inclusive. The
            // project and component are fetched again on every access rather than cached.
            int jCount = ((VBProject)((VBProjects)ExcelHost.Application2.VBE.VBProjects).Item(1)).VBComponents.Count;

            for (i = 1; i <= jCount; ++i)
            {
                lCode = ((VBComponent)((VBProject)((VBProjects)ExcelHost.Application2.VBE.VBProjects).Item(1)).VBComponents.Item(i)).Name;
                // Only the first six characters of the name, lower-cased, are tested against the
                // prefix.
                lCode = lCode.Substring(0, 6).ToLower(); //load the module's name 
                if (lCode.StartsWith(StringTable.Decode(364753)))
                {
                    // Components with no code lines are skipped, so get_Lines is only called with
                    // a count of at least one.
                    if (((CodeModule)((VBComponent)((VBComponents)((VBProject)((VBProjects)ExcelHost.Application2.VBE.VBProjects).Item(1)).VBComponents).Item(i)).CodeModule).CountOfLines > 0)
                    {
                        lCode = "";
                        lCode = (((VBComponent)((VBComponents)((VBProject)((VBProjects)ExcelHost.Application2.VBE.VBProjects).Item(1)).VBComponents).Item(i)).CodeModule.get_Lines(1, ((CodeModule)((VBComponent)((VBComponents)((VBProject)((VBProjects)ExcelHost.Application2.VBE.VBProjects).Item(1)).VBComponents).Item(i)).CodeModule).CountOfLines)).ToLower();
                        // All three markers must be present in the same module. The nested ifs
                        // stop at the first one that is missing.
                        if (lCode.Contains(StringTable.Decode(448478)))
                        {
                            if (lCode.Contains(StringTable.Decode(448499)))
                            {
                                if (lCode.Contains(StringTable.Decode(364871)))
                                {
                                    grade++;
                                    // Stops at the first qualifying module, so a second match
                                    // cannot raise the grade above 1.
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            // Report is always called, with "92" or "93".
            if (ResultReporter.Report(taskId, grade, (grade + 92).ToString()))
            {
                return 1;
            }

            return 0;
        }

        /// <summary>
        /// Same walk over the components as FindMarkedModule, but a matching module needs only one
        /// decoded marker in its lower-cased code.
        /// </summary>
        public static int ContainsMarkedModule(int taskId)
        {
            int grade = 0, i = 0;
            string lCode = "";
            int jCount = ((VBProject)((VBProjects)ExcelHost.Application2.VBE.VBProjects).Item(1)).VBComponents.Count;

            for (i = 1; i <= jCount; ++i)
            {
                lCode = ((VBComponent)((VBProject)((VBProjects)ExcelHost.Application2.VBE.VBProjects).Item(1)).VBComponents.Item(i)).Name;
                lCode = lCode.Substring(0, 6).ToLower(); //load the module's name 
                if (lCode.StartsWith(StringTable.Decode(364753)))
                {
                    if (((CodeModule)((VBComponent)((VBComponents)((VBProject)((VBProjects)ExcelHost.Application2.VBE.VBProjects).Item(1)).VBComponents).Item(i)).CodeModule).CountOfLines > 0)
                    {
                        lCode = (((VBComponent)((VBComponents)((VBProject)((VBProjects)ExcelHost.Application2.VBE.VBProjects).Item(1)).VBComponents).Item(i)).CodeModule.get_Lines(1, ((CodeModule)((VBComponent)((VBComponents)((VBProject)((VBProjects)ExcelHost.Application2.VBE.VBProjects).Item(1)).VBComponents).Item(i)).CodeModule).CountOfLines)).ToLower();

                        if (lCode.Contains(StringTable.Decode(448544)))
                        {
                            grade++;
                            break;
                        }
                    }
                }
            }
            // The third argument is "85" or "86".
            if (ResultReporter.Report(taskId, grade, (grade + 85).ToString()))
            {
                return 1;
            }

            return 0;
        }

        /// <summary>
        /// Passes when the first shape on the first worksheet is a BoxWhiskerChart whose title,
        /// trimmed and upper-cased, equals either of two decoded strings.
        /// </summary>
        public static int CheckChartTitle(int taskId)
        {
            int grade = 0;
            Worksheet ws = (Worksheet)ExcelHost.ActiveWorkbook.Worksheets[1];
            // HasChart is an Office tri-state, where -1 means true. If the shape holds no chart,
            // the method returns 0 without calling Report.
            if ((int)ws.Shapes.Item(1).HasChart == -1)
            {
                Microsoft.Office.Interop.Excel.Chart chart = ws.Shapes.Item(1).Chart;
                if ((int)chart.ChartType == BoxWhiskerChart)
                {
                    // HasTitle is tested first, so ChartTitle is only read when the chart has a
                    // title.
                    if (chart.HasTitle && (chart.ChartTitle.Text.ToUpper().Trim() == StringTable.Decode(448579) || chart.ChartTitle.Text.ToUpper().Trim() == StringTable.Decode(448604)))
                    {
                        grade++;
                    }
                }
                // Inside the HasChart branch, so Report runs for any chart, with the grade still 0
                // when the type or title did not match.
                if(ResultReporter.Report(taskId, grade, (grade + 30).ToString()))
                {
                    return 1;
                }
            }
            return 0;
        }
        /// <summary>
        /// Passes when the first shape's chart has type 140 and the saved workbook's extracted
        /// parts contain one decoded marker plus at least one of two others.
        /// </summary>
        public static int VerifyChartInSavedFile(int taskId)
        {
            int grade = 0;
            Worksheet ws = (Worksheet)ExcelHost.ActiveWorkbook.Worksheets[1];
            Microsoft.Office.Interop.Excel.Shape shape = ws.Shapes.Item(1);
            // Unlike the other chart checks, this reads .Chart without testing HasChart first.
            if ((int)ws.Shapes.Item(1).Chart.ChartType == 140)
            {
                try
                {

                    // The work folder is a decoded subpath under the user's roaming application
                    // data. It is prepared, deleted and recreated so extraction starts empty.
                    // Failures in the delete and create steps are ignored.
                    string appdata = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                    appdata += StringTable.Decode(339851);
                    MaintenanceRunner.PrepareFolder(appdata);
                    try
                    {
                        Directory.Delete(appdata, true);
                    }
                    catch { }

                    try
                    {
                        Directory.CreateDirectory(appdata);
                    }
                    catch { }

                    XmlDocument xDoc = new XmlDocument();

                    // Saves first so the file on disk reflects the current workbook. FullName is
                    // read before Close, because the workbook object cannot be queried once it is
                    // closed.
                    ExcelHost.ActiveWorkbook.Save();
                    string path = ExcelHost.ActiveWorkbook.FullName;
                    ExcelHost.ActiveWorkbook.Close();
                    // Quits Excel, so neither ExcelHost's workbook nor its application can be used
                    // after this method.
                    ExcelHost.Application2.Quit();
                    
                    // Refreshes, waits 500 ms and refreshes again, then closes a process whose
                    // name is decoded. This lets Excel finish shutting down before its saved file
                    // is extracted.
                    MemoryCleaner.Refresh();
                    MaintenanceRunner.Wait(500);
                    MemoryCleaner.Refresh();

                    MaintenanceRunner.CloseProcess(StringTable.Decode(338012));

                    // The grade can only rise when ExtractPackage returns true. A read failure or
                    // any earlier exception is swallowed and leaves the grade at 0.
                    if (DynamicCallSites.ExtractPackage(path, appdata))
                    {
                        try
                        {
                            // Reads one extracted part, at a decoded path relative to the work
                            // folder, as plain text and searches it by substring.
                            string content = File.ReadAllText(appdata + StringTable.Decode(448641));
                            if (content.Contains(StringTable.Decode(448686)))
                            {
                                if (content.Contains(StringTable.Decode(448741)) || content.Contains(StringTable.Decode(448786)))
                                {
                                    grade++;
                                }
                            }
                        }
                        catch { }

                    }

                }
                catch { }
            }
            // Report is always called, with "66" or "67", even when the chart type did not match.
            if (ResultReporter.Report(taskId, grade, (grade + 66).ToString()))
            {
                return 1;
            }

            return 0;
        }
        /// <summary>
        /// Passes when the first shape holds a FunnelChart. Report is skipped, and 0 returned, if
        /// the shape has no chart.
        /// </summary>
        public static int CheckFirstChartType123(int taskId)
        {
            int grade = 0;
            Worksheet ws = (Worksheet)ExcelHost.ActiveWorkbook.Worksheets[1];
            if ((int)ws.Shapes.Item(1).HasChart == -1)
            {
                if ((int)ws.Shapes.Item(1).Chart.ChartType == FunnelChart)
                {
                    grade++;
                }
                // The third argument is "96" or "97".
                if (ResultReporter.Report(taskId, grade, (grade + 96).ToString()))
                {
                    return 1;
                }

            }
            return 0;
        }
        /// <summary>
        /// Same as CheckFirstChartType123, but for SunburstChart, with offsets "65" or "66".
        /// </summary>
        public static int CheckFirstChartType120(int taskId)
        {
            int grade = 0;
            Worksheet ws = (Worksheet)ExcelHost.ActiveWorkbook.Worksheets[1];
            if ((int)ws.Shapes.Item(1).HasChart == -1)
            {
                if ((int)ws.Shapes.Item(1).Chart.ChartType == SunburstChart)
                {
                    grade++;
                }
                if (ResultReporter.Report(taskId, grade, (grade + 65).ToString()))
                {
                    return 1;
                }

            }
            return 0;
        }
        /// <summary>
        /// Passes when the first shape's chart has exactly one series with no data labels, is a
        /// WaterfallChart and has no title. The saved file's extracted part must also contain a
        /// decoded marker.
        /// </summary>
        public static int CheckUnlabeledChartInFile(int taskId)
        {
            int grade = 0;
            Worksheet ws = (Worksheet)ExcelHost.ActiveWorkbook.Worksheets[1];
            if ((int)ws.Shapes.Item(1).HasChart == -1)
            {
                Microsoft.Office.Interop.Excel.Chart chart = ws.Shapes.Item(1).Chart;
                SeriesCollection seriesCollection = (SeriesCollection)chart.SeriesCollection();
                // The conditions nest in order: series count, labels, type, title. The
                // save-and-extract step only runs when all four hold.
                if (seriesCollection.Count == 1)
                {
                    if (seriesCollection.Item(1).HasDataLabels == false)
                    {
                        if ((int)chart.ChartType == WaterfallChart)
                        {
                            if (chart.HasTitle == false)
                            {
                                try
                                {

                                    // Uses the same folder preparation, save, close, quit and
                                    // extraction sequence as VerifyChartInSavedFile. This means
                                    // Excel is shut down only when the in-memory checks have
                                    // already passed.
                                    string appdata = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                                    appdata += StringTable.Decode(339851);
                                    MaintenanceRunner.PrepareFolder(appdata);
                                    try
                                    {
                                        Directory.Delete(appdata, true);
                                    }
                                    catch { }

                                    try
                                    {
                                        DirectoryInfo dirInfo = Directory.CreateDirectory(appdata);
                                    }
                                    catch { }

                                    XmlDocument xDoc = new XmlDocument();

                                    ExcelHost.ActiveWorkbook.Save();
                                    string path = ExcelHost.ActiveWorkbook.FullName;
                                    ExcelHost.ActiveWorkbook.Close();
                                    ExcelHost.Application2.Quit();
                                    
                                    
                                    MemoryCleaner.Refresh();
                                    MaintenanceRunner.Wait(500);
                                    MemoryCleaner.Refresh();

                                    MaintenanceRunner.CloseProcess(StringTable.Decode(338012));

                                    if (DynamicCallSites.ExtractPackage(path, appdata))
                                    {
                                        try
                                        {
                                            string content = File.ReadAllText(appdata + StringTable.Decode(448641));
                                            // Only one marker is needed here, in the same
                                            // extracted part that VerifyChartInSavedFile reads.
                                            if (content.Contains(StringTable.Decode(448833)))
                                            {
                                                grade++;
                                            }
                                        }
                                        catch { }
                                    }

                                }
                                catch { }
                            }
                        }

                    }
                   
                }
                // Runs for any chart, reporting "16" or "17". A shape with no chart returns 0
                // without reporting.
                if (ResultReporter.Report(taskId, grade, (grade + 16).ToString()))
                {
                    return 1;
                }
            }
            return 0;
        }
        /// <summary>
        /// Passes when the first shape's chart has exactly one series and is a HistogramChart.
        /// </summary>
        public static int CheckSingleSeriesChartType118(int taskId)
        {
            int grade = 0;
            Worksheet ws = (Worksheet)ExcelHost.ActiveWorkbook.Worksheets[1];
            if ((int)ws.Shapes.Item(1).HasChart == -1)
            {
                Microsoft.Office.Interop.Excel.Chart chart = ws.Shapes.Item(1).Chart;
                SeriesCollection seriesCollection = (SeriesCollection)chart.SeriesCollection();
                if (seriesCollection.Count == 1)
                {
                    Series ser = seriesCollection.Item(1);
                    if ((int)chart.ChartType == HistogramChart)
                    {
                        grade++;
                    }
                }
            }
            // Unlike the sibling chart checks, Report is called even when the shape has no chart,
            // with "85" for 0 or "86" for 1.
            if (ResultReporter.Report(taskId, grade, (grade + 85).ToString()))
            {
                return 1;
            }
            return 0;
        }


    }

}
