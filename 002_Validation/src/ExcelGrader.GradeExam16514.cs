/*
 * Grades up to five spreadsheet projects of one exam by inspecting a live Excel workbook through
 * COM interop. The pass or fail of each task goes into DynamicBinder.Entries at
 * StateHolder.ResultIndex. GradeExam16514 first looks for the project's workbook among those open
 * in an attached Excel instance and saves it, opening the file from disk only when none is found.
 * Each project branch then fills a dictionary of expected values keyed by
 * StateHolder.AccessVersion, finds the worksheets it needs, and runs a series of checks, each
 * inside its own try/catch. Finally the project grade is set to the number of tasks whose grade is
 * above zero.
 */
using System;
using Microsoft.Office.Interop.Excel;
using System.Diagnostics;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
//Microsoft.Office.Interop.Excel.dll
//Microsoft.Vbe.Interop.dll
//Microsoft.Office.Interop.Word.dll
//office.dll

namespace Validation
{
    internal partial class ExcelGrader
    {
        /// <summary>
        /// projectNumber is 1-based: project n is stored at Projects[n - 1]. A value outside 1 to 5
        /// selects no grading branch. examId is not read in the body.
        /// </summary>
        private int GradeExam16514(int examId, int projectNumber)
        {
            Workbook workbook = null;
            // AttachExcel receives the workbooks and excelApplication fields by reference, so
            // after this call they point at the running Excel instance. Every later check uses
            // that instance, including the application-level settings read in projects 1 to 3.
            AttachExcel(ref workbooks, ref excelApplication);
            {
                if (workbooks != null && workbooks.Count > 0)
                {
                    // Picks the first open workbook, in collection order, whose full path contains
                    // the decoded prefix followed by the project number. Contains is a substring
                    // test, so for project 1 a path carrying the prefix followed by 12 would also
                    // match.
                    foreach (Workbook candidate in workbooks)
                    {
                        if (candidate.FullName.Contains(StringTable.Decode(714074) + projectNumber.ToString()))
                        {
                            workbook = candidate;
                            break;
                        }
                    }
                }
            }
            // Saving flushes the edits in the open workbook to disk. The loop polls Saved every
            // 100 ms and gives up after about 4 seconds, roughly 40 polls. When no workbook was
            // found, Save throws and the empty catch passes control to the fallback below.
            try
            {
                workbook.Save();
                Stopwatch saveWatch = new Stopwatch();
                saveWatch.Start();
                while (!workbook.Saved && saveWatch.ElapsedMilliseconds < 4000)
                { MemoryCleaner.Refresh(); System.Threading.Thread.Sleep(100); }
                saveWatch.Stop();
            }
            catch { }
            // With no open workbook, the file is opened from disk. The path is DatabasePath plus a
            // decoded part and the project number. The file name is the project's stored Filename
            // when that is not the empty string; otherwise it is a default name built from the
            // project number. A decoded suffix is appended either way.
            if (workbook == null)
            {
                string path = StateHolder.DatabasePath + StringTable.Decode(714103) + projectNumber.ToString() + StringTable.Decode(33990);
                if (DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Filename != "")
                    path = path + DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Filename + StringTable.Decode(80728);
                else
                    path = path + StringTable.Decode(714148) + projectNumber.ToString() + StringTable.Decode(80728);
                // OpenWorkbook may still leave workbook null. Each project branch tests for that
                // and then skips all its checks, so task grades keep whatever values they already
                // hold.
                workbook = OpenWorkbook(path);
            }
            // Each branch adds one object array per key, and every check reads
            // answers[StateHolder.AccessVersion][i], so index i must mean the same thing in every
            // array of a branch. When the current key is missing from the dictionary, the lookup
            // inside a check throws and leaves that task at 0.
            Dictionary<string, object[]> answers = new Dictionary<string, object[]>();
            if (projectNumber == 1)
            {
                if (workbook != null)
                {
                    answers.Add("WorkbookName", new object[] { "mos2016-task-c3-t24.xlsx", "Sprints", "sprint04throughput", "サイズ", "17:03" });
                    answers.Add(StringTable.Decode(36425), new object[] { StringTable.Decode(273608), StringTable.Decode(714167), StringTable.Decode(230423), StringTable.Decode(714210), StringTable.Decode(714243), StringTable.Decode(714262), StringTable.Decode(714275), StringTable.Decode(428151), StringTable.Decode(714310), StringTable.Decode(714325), StringTable.Decode(430587) });
                    answers.Add(StringTable.Decode(17179), new object[] { StringTable.Decode(346066), StringTable.Decode(714334), StringTable.Decode(151609), StringTable.Decode(714393), StringTable.Decode(714243), StringTable.Decode(714424), StringTable.Decode(714437), StringTable.Decode(365545), StringTable.Decode(353030), StringTable.Decode(714325), StringTable.Decode(348260) });
                    Worksheet dataSheet = null;
                    Worksheet pivotSheet = null;

                    // dataSheet is matched by exact name. pivotSheet is any sheet that has the
                    // expected name or holds at least one pivot table, and later sheets overwrite
                    // earlier matches, so the last qualifying sheet wins. The per-sheet try stops
                    // a failing PivotTables call from ending the loop.
                    foreach (Worksheet sheet in workbook.Sheets)
                    {
                        if (sheet.Name == answers[StateHolder.AccessVersion][0].ToString())
                            dataSheet = sheet;
                        try { if (sheet.Name == answers[StateHolder.AccessVersion][1].ToString() || ((PivotTables)sheet.PivotTables(Type.Missing)).Count > 0) pivotSheet = sheet; } catch { }
                    }

                    // Each task is reset to 0 before its check, so a check that fails a condition
                    // or throws leaves the task at 0; a throw can come, for example, from a sheet
                    // variable still null. Task 0 passes when the first table on the data sheet
                    // has the expected name and its first sort field sorts ascending on sheet
                    // column 1, column A.
                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[0].Grade = 0;
                    try {
                        if (dataSheet.ListObjects.Count > 0) {
                            if (dataSheet.ListObjects[1].Name == answers[StateHolder.AccessVersion][2].ToString()) {
                                if (dataSheet.ListObjects[1].Sort.SortFields[1].Order == XlSortOrder.xlAscending) {
                                    if (dataSheet.ListObjects[1].Sort.SortFields[1].Key.Column == 1) {
                                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[0].Grade = 1;
                                    }
                                }
                            }
                        }
                    } catch { }
                    // Task 1 reads column E. The header in E1 must equal answers[10] exactly, and
                    // the formula in E2 must contain, start with and end with three decoded
                    // fragments. All three string tests must pass.
                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[1].Grade = 0;
                    try {
                        Range column = (Range)dataSheet.Columns[5];
                        if (((Range)column.Cells[1, 1]).Formula.ToString() == answers[StateHolder.AccessVersion][10].ToString()) {
                            if (((Range)column.Cells[2, 1]).Formula.ToString().Contains(StringTable.Decode(714486))) {
                                if (((Range)column.Cells[2, 1]).Formula.ToString().StartsWith(StringTable.Decode(714499))) {
                                    if (((Range)column.Cells[2, 1]).Formula.ToString().EndsWith(StringTable.Decode(714508))) {
                                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[1].Grade = 1;
                                    }
                                }
                            }
                        }
                    } catch { }
                    // Task 2 passes when the number format of D120 contains answers[3] as a
                    // substring, so other text around it in the format is accepted.
                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[2].Grade = 0;
                    try {
                        if (((Range)dataSheet.Cells[120, 4]).NumberFormat.ToString().Contains(answers[StateHolder.AccessVersion][3].ToString())) {
                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[2].Grade = 1;
                        }
                    } catch { }
                    // Task 3 looks up a workbook style by the name in answers[4]; a missing style
                    // throws and leaves 0. The font size is compared as text, so a size of 20
                    // formats as "20" and passes, while 20.5 fails. The font name must also be
                    // exactly Calibri.
                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[3].Grade = 0;
                    try {
                        if (workbook.Styles[answers[StateHolder.AccessVersion][4].ToString()].Font.Size.ToString() == "20") {
                            if (workbook.Styles[answers[StateHolder.AccessVersion][4].ToString()].Font.Name.ToString() == "Calibri") {
                                DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[3].Grade = 1;
                            }
                        }
                    } catch { }
                    // Task 4 reads an application-level setting, not the workbook, so the result
                    // reflects the Excel instance attached above.
                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[4].Grade = 0;
                    try {
                        if (excelApplication.ShowDevTools) {
                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[4].Grade = 1;
                        }
                    } catch { }
                    // Task 5 requires the pivot sheet to carry the expected name, then checks its
                    // first pivot table. It needs exactly one row field named answers[5] and
                    // exactly one data field named answers[6] that uses the average function.
                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[5].Grade = 0;
                    try {
                        if (pivotSheet.Name == answers[StateHolder.AccessVersion][1].ToString()) {
                            PivotTable pivot = (PivotTable)pivotSheet.PivotTables(1);
                            if (((PivotField)pivot.get_RowFields(1)).Name == answers[StateHolder.AccessVersion][5].ToString()) {
                                if (((PivotFields)pivot.get_RowFields(Type.Missing)).Count == 1) {
                                    if (((PivotField)pivot.get_DataFields(1)).Name == answers[StateHolder.AccessVersion][6].ToString()) {
                                        if (((PivotFields)pivot.get_DataFields(Type.Missing)).Count == 1) {
                                            if (((PivotField)pivot.get_DataFields(1)).Function == XlConsolidationFunction.xlAverage) {
                                                DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[5].Grade = 1;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    } catch { }
                    // Task 6 uses the first pivot table of pivotSheet whatever the sheet's name.
                    // It needs exactly two slicers, each named answers[7] or answers[8] in either
                    // order, and the value in B7 must start with answers[9]. An empty B7 returns
                    // null, so ToString throws and the task fails.
                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[6].Grade = 0;
                    try {
                        PivotTable pivot = (PivotTable)pivotSheet.PivotTables(1);
                        if (pivot.Slicers.Count == 2) {
                            if (pivot.Slicers[1].Name == answers[StateHolder.AccessVersion][7].ToString() || pivot.Slicers[1].Name == answers[StateHolder.AccessVersion][8].ToString()) {
                                if (pivot.Slicers[2].Name == answers[StateHolder.AccessVersion][7].ToString() || pivot.Slicers[2].Name == answers[StateHolder.AccessVersion][8].ToString()) {
                                    if (((Range)pivotSheet.Cells[7, 2]).get_Value(Type.Missing).ToString().StartsWith(answers[StateHolder.AccessVersion][9].ToString())) {
                                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[6].Grade = 1;
                                    }
                                }
                            }
                        }
                    } catch { }
                }
                // The project grade is the count of tasks with Grade above 0; for example, task
                // grades 1,0,1,1,0,0,1 give 4. The tally also runs when workbook was null, and
                // then it counts whatever grades the tasks already hold.
                DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Grade = 0;
                foreach (DynamicBinder.MOS2016_TASK tmp in DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks)
                {
                    if (tmp.Grade > 0)
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Grade += 1;
                }
            }
            else if (projectNumber == 2)
            {
                if (workbook != null)
                {
                    answers.Add("WorkbookName", new object[] { "mos2016-task-c3-t24.xlsx", "Sprints", "sprint04throughput", "サイズ", "17:03" });
                    // Project 2 arrays have ten entries, indices 0 to 9. The summary sheet, filter
                    // sheet and tableSheet are matched by name. pivotSheet is the last sheet
                    // containing any pivot table, whatever its name.
                    answers.Add(StringTable.Decode(36425), new object[] { StringTable.Decode(38243), StringTable.Decode(37875), StringTable.Decode(194352), StringTable.Decode(714517), StringTable.Decode(714526), StringTable.Decode(643861), StringTable.Decode(714635), StringTable.Decode(714652), StringTable.Decode(714675), StringTable.Decode(33252) });
                    answers.Add(StringTable.Decode(17179), new object[] { StringTable.Decode(38277), StringTable.Decode(714692), StringTable.Decode(223275), StringTable.Decode(714703), StringTable.Decode(714712), StringTable.Decode(643861), StringTable.Decode(714635), StringTable.Decode(714813), StringTable.Decode(714832), StringTable.Decode(33252) });
                    Worksheet summarySheet = null;
                    Worksheet filterSheet = null;
                    Worksheet pivotSheet = null;
                    Worksheet tableSheet = null;

                    foreach (Worksheet sheet in workbook.Sheets)
                    {
                        if (sheet.Name == answers[StateHolder.AccessVersion][0].ToString())
                            summarySheet = sheet;
                        if (sheet.Name == answers[StateHolder.AccessVersion][1].ToString())
                            filterSheet = sheet;
                        try { if (((PivotTables)sheet.PivotTables(Type.Missing)).Count > 0) pivotSheet = sheet; } catch { }
                        try { if (sheet.Name == answers[StateHolder.AccessVersion][2].ToString()) tableSheet = sheet; } catch { }
                    }

                    // Task 0 passes only when the iteration limit is exactly 88 and the maximum
                    // change equals the double 0.005. The comparison uses == on a double, so the
                    // stored setting must be that exact double.
                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[0].Grade = 0;
                    try {
                        if (excelApplication.MaxIterations == 88 && excelApplication.MaxChange == 0.005)
                        {
                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[0].Grade = 1;
                        }
                    } catch { }
                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[1].Grade = 0;
                    try {
                        // The format has three sections separated by semicolons, for positive,
                        // negative and zero values, and the third shows a dash for zero. The
                        // comparison is exact, so an equivalent format written differently fails.
                        if (((Range)summarySheet.Cells[50, 2]).NumberFormat.ToString() == "0.0%;-0.0%;-") {
                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[1].Grade = 1;
                        }
                    } catch { }
                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[2].Grade = 0;
                    try {
                        // Task 2 needs an active filter on the first table of the filter sheet.
                        // Filter 8, counted from the table's first column, must be on with the
                        // begins-with wildcard criterion "32*".
                        if (filterSheet.ListObjects[1].AutoFilter.FilterMode) {
                            if (filterSheet.ListObjects[1].AutoFilter.Filters[8].On) {
                                if (filterSheet.ListObjects[1].AutoFilter.Filters[8].Criteria1.ToString() == "32*") {
                                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[2].Grade = 1;
                                }
                            }
                        }
                    } catch { }
                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[3].Grade = 0;
                    try {
                        // Task 3 requires the fifth column of the first table on the summary sheet
                        // to be named answers[3]. The formula in E10 must also start with
                        // answers[4].
                        if (summarySheet.ListObjects[1].ListColumns[5].Name == answers[StateHolder.AccessVersion][3].ToString()) {
                            if (((Range)summarySheet.Cells[10, 5]).Formula.ToString().StartsWith(answers[StateHolder.AccessVersion][4].ToString())) {
                                DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[3].Grade = 1;
                            }
                        }
                    } catch { }
                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[4].Grade = 0;
                    try {
                        // Task 4 indexes sheet columns by the table's column count. With 8 table
                        // columns it compares G15 and H15, which are the table's last two columns
                        // only when the table begins in column A. A table with fewer than 6
                        // columns fails.
                        int columnCount = tableSheet.ListObjects[1].ListColumns.Count;
                        if (columnCount >= 6) {
                            if (((Range)tableSheet.Cells[15, columnCount - 1]).Formula.ToString() == answers[StateHolder.AccessVersion][5].ToString()) {
                                if (((Range)tableSheet.Cells[15, columnCount]).Formula.ToString() == answers[StateHolder.AccessVersion][6].ToString()) {
                                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[4].Grade = 1;
                                }
                            }
                        }
                    } catch { }
                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[5].Grade = 0;
                    // Task 5 needs exactly one row field named answers[7] and exactly one data
                    // field using the count function. StartsWith accepts any text after answers[8]
                    // in that data field's name.
                    try {
                        PivotTable pivot = (PivotTable)pivotSheet.PivotTables(1);
                        if (((PivotField)pivot.get_RowFields(1)).Name == answers[StateHolder.AccessVersion][7].ToString())
                        {
                            if (((PivotFields)pivot.get_RowFields(Type.Missing)).Count == 1)
                            {
                                if (((PivotField)pivot.get_DataFields(1)).Name.StartsWith(answers[StateHolder.AccessVersion][8].ToString()))
                                {
                                    if (((PivotFields)pivot.get_DataFields(Type.Missing)).Count == 1)
                                    {
                                        if (((PivotField)pivot.get_DataFields(1)).Function == XlConsolidationFunction.xlCount)
                                        {
                                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[5].Grade = 1;
                                        }
                                    }
                                }
                            }
                        }
                    } catch { }
                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[6].Grade = 0;
                    try {
                        // Task 6 takes the first shape on the pivot sheet as a chart and reads the
                        // first data field of its pivot layout. That field must use outline layout
                        // and cover two rows, and its first cell's Value2 must equal answers[9].
                        // If the first shape holds no chart, the access throws and the task stays
                        // 0.
                        PivotTable pivot = (PivotTable)pivotSheet.PivotTables(1);
                        Chart chart = pivotSheet.Shapes.Item(1).Chart;
                        PivotField dataField = (PivotField)((PivotFields)chart.PivotLayout.get_DataFields(Type.Missing)).Item(1);
                        if (dataField.LayoutForm == XlLayoutFormType.xlOutline) {
                            if (dataField.DataRange.Rows.Count == 2) {
                                if (((Range)dataField.DataRange.Cells[1, 1]).Value2.ToString() == answers[StateHolder.AccessVersion][9].ToString()) {
                                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[6].Grade = 1;
                                }
                            }
                        }
                    } catch { }
                }
                DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Grade = 0;
                foreach (DynamicBinder.MOS2016_TASK tmp in DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks)
                {
                    if (tmp.Grade > 0)
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Grade += 1;
                }
            }
            else if (projectNumber == 3)
            {
                if (workbook != null)
                {
                    answers.Add("WorkbookName", new object[] { "mos2016-task-c3-t24.xlsx", "Sprints", "sprint04throughput", "サイズ", "17:03" });
                    answers.Add(StringTable.Decode(36425), new object[] { StringTable.Decode(714864), StringTable.Decode(714891), StringTable.Decode(714924), StringTable.Decode(714969), StringTable.Decode(714978), StringTable.Decode(714989), StringTable.Decode(715002), StringTable.Decode(715015), StringTable.Decode(715028), StringTable.Decode(715047), StringTable.Decode(715227) });
                    answers.Add(StringTable.Decode(17179), new object[] { StringTable.Decode(715407), StringTable.Decode(715436), StringTable.Decode(715457), StringTable.Decode(714969), StringTable.Decode(715498), StringTable.Decode(715509), StringTable.Decode(715522), StringTable.Decode(715535), StringTable.Decode(715548), StringTable.Decode(715569), StringTable.Decode(715755) });
                    Worksheet formulaSheet = null;
                    Worksheet lookupSheet = null;
                    // Only two sheets are looked up by name here; this project has no pivot sheet.
                    foreach (Worksheet sheet in workbook.Sheets)
                    {
                        if (sheet.Name == answers[StateHolder.AccessVersion][0].ToString())
                            formulaSheet = sheet;
                        if (sheet.Name == answers[StateHolder.AccessVersion][1].ToString())
                            lookupSheet = sheet;
                    }

                    // Task 0 checks B3 twice: its formula text must equal answers[2] and its
                    // computed value, as text, must equal answers[3]. A correct formula with a
                    // different result fails, and so does a typed value with no formula.
                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[0].Grade = 0;
                    try {
                        if (((Range)formulaSheet.Cells[3, 2]).Formula.ToString() == answers[StateHolder.AccessVersion][2].ToString()) {
                            if (((Range)formulaSheet.Cells[3, 2]).get_Value(Type.Missing).ToString() == answers[StateHolder.AccessVersion][3].ToString()) {
                                DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[0].Grade = 1;
                            }
                        }
                    } catch { }
                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[1].Grade = 0;
                    try
                    {
                        // Task 1 walks a diagonal of four cells, I3, J4, K5 and L6, with row and
                        // column both stepping by one. Each value, as text, must start with
                        // answers[4] to answers[7] in turn.
                        if (((Range)formulaSheet.Cells[3, 9]).get_Value(Type.Missing).ToString().StartsWith(answers[StateHolder.AccessVersion][4].ToString()))
                        {
                            if (((Range)formulaSheet.Cells[4, 10]).get_Value(Type.Missing).ToString().StartsWith(answers[StateHolder.AccessVersion][5].ToString()))
                            {
                                if (((Range)formulaSheet.Cells[5, 11]).get_Value(Type.Missing).ToString().StartsWith(answers[StateHolder.AccessVersion][6].ToString()))
                                {
                                    if (((Range)formulaSheet.Cells[6, 12]).get_Value(Type.Missing).ToString().StartsWith(answers[StateHolder.AccessVersion][7].ToString()))
                                    {
                                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[1].Grade = 1;
                                    }
                                }
                            }
                        }
                    } catch { }
                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[2].Grade = 0;
                    try {
                        // Task 2 casts the first conditional format on C24 to a data bar; any
                        // other kind makes the cast throw, and the task stays 0. The bar needs a
                        // gradient fill and a colour index of 12, compared as text.
                        if (((Databar)((Range)formulaSheet.Cells[24, 3]).FormatConditions[1]).BarFillType == XlDataBarFillType.xlDataBarFillGradient) {
                            if (((FormatColor)((Databar)((Range)formulaSheet.Cells[24, 3]).FormatConditions[1]).BarColor).ColorIndex.ToString() == "12") {
                                DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[2].Grade = 1;
                            }
                        }
                    } catch { }
                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[3].Grade = 0;
                    try {
                        // Task 3 reads a whole number n from G24 and looks up row n + 2 of column
                        // D; for example G24 = 5 gives D7, whose value must equal I24. int.Parse
                        // throws on a value such as 5.5 or on an empty cell, leaving 0. The
                        // formula in H24 must also contain both answers[8] and a decoded fragment.
                        int distance = int.Parse(((Range)lookupSheet.Cells[24, 7]).get_Value(Type.Missing).ToString()) + 2;
                        if (((Range)lookupSheet.Cells[distance, 4]).get_Value(Type.Missing).ToString() == ((Range)lookupSheet.Cells[24, 9]).get_Value(Type.Missing).ToString()) {
                            if (((Range)lookupSheet.Cells[24, 8]).Formula.ToString().Contains(answers[StateHolder.AccessVersion][8].ToString())) {
                                if (((Range)lookupSheet.Cells[24, 8]).Formula.ToString().Contains(StringTable.Decode(715941))) {
                                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[3].Grade = 1;
                                }
                            }
                        }
                    } catch { }
                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[4].Grade = 0;
                    // Task 4 reads an application-wide error-checking option, so the result
                    // depends on the attached Excel instance rather than on the file.
                    try { if (excelApplication.ErrorCheckingOptions.EmptyCellReferences) { DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[4].Grade = 1; } } catch { }
                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[5].Grade = 0;
                    try {
                        // Task 5 requires the first shape on the formula sheet to be a chart with
                        // exactly two line series, series 1 on the primary axis and series 2 on
                        // the secondary axis. Series 2 is compared to answers[9] and series 1 to
                        // answers[10] after every "=" is removed from both sides, so a leading "="
                        // on only one side does not matter.
                        Chart chart = formulaSheet.Shapes.Item(1).Chart;
                        SeriesCollection seriesCollection = (SeriesCollection)chart.SeriesCollection(Type.Missing);
                        if (seriesCollection.Count == 2) {
                            if (seriesCollection.Item(1).ChartType == XlChartType.xlLine) {
                                if (seriesCollection.Item(2).ChartType == XlChartType.xlLine) {
                                    if (seriesCollection.Item(2).AxisGroup == XlAxisGroup.xlSecondary) {
                                        if (seriesCollection.Item(1).AxisGroup == XlAxisGroup.xlPrimary) {
                                            if (seriesCollection.Item(2).Formula.ToString().Replace("=", "") == answers[StateHolder.AccessVersion][9].ToString().Replace("=", ""))
                                            {
                                                if (seriesCollection.Item(1).Formula.ToString().Replace("=", "") == answers[StateHolder.AccessVersion][10].ToString().Replace("=", ""))
                                                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[5].Grade = 1;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    } catch { }
                }
                DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Grade = 0;
                foreach (DynamicBinder.MOS2016_TASK tmp in DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks)
                {
                    if (tmp.Grade > 0)
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Grade += 1;
                }
            }
            else if (projectNumber == 4)
            {
                if (workbook != null)
                {
                    answers.Add("WorkbookName", new object[] { "mos2016-task-c3-t24.xlsx", "Sprints", "sprint04throughput", "サイズ", "17:03" });
                    // Project 4 arrays have eight entries. Index 0 is passed as the password both
                    // to unprotect the workbook and to protect it again.
                    answers.Add(StringTable.Decode(36425), new object[] { StringTable.Decode(715948), StringTable.Decode(715967), StringTable.Decode(715996), StringTable.Decode(194352), StringTable.Decode(716027), StringTable.Decode(173601), StringTable.Decode(716046), StringTable.Decode(716171) });
                    answers.Add(StringTable.Decode(17179), new object[] { StringTable.Decode(715948), StringTable.Decode(716182), StringTable.Decode(115459), StringTable.Decode(223275), StringTable.Decode(716027), StringTable.Decode(115444), StringTable.Decode(716225), StringTable.Decode(716171) });
                    Worksheet reportSheet = null;
                    Worksheet controlSheet = null;
                    Worksheet tableSheet = null;

                    bool wasProtected = false;
                    // wasProtected records whether the structure was protected on entry. The
                    // unprotect happens before the sheet loop; a wrong password throws, is
                    // swallowed, and leaves the structure protected.
                    if (workbook.ProtectStructure) { wasProtected = true; try { workbook.Unprotect(answers[StateHolder.AccessVersion][0].ToString()); } catch { } }

                    foreach (Worksheet sheet in workbook.Sheets)
                    {
                        if (sheet.Name == answers[StateHolder.AccessVersion][1].ToString())
                            reportSheet = sheet;
                        if (sheet.Name == answers[StateHolder.AccessVersion][2].ToString())
                            controlSheet = sheet;
                        if (sheet.Name == answers[StateHolder.AccessVersion][3].ToString())
                            tableSheet = sheet;
                    }

                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[0].Grade = 0;
                    // Task 0 does not touch the workbook. It passes when a file exists at
                    // OutputFolder plus a decoded part, answers[4] and a decoded suffix.
                    if (System.IO.File.Exists(StateHolder.OutputFolder + StringTable.Decode(716357) + answers[StateHolder.AccessVersion][4].ToString() + StringTable.Decode(315968)))
                    {
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[0].Grade = 1;
                    }
                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[1].Grade = 0;
                    try {
                        // Excel raises an error when selecting on a sheet that is not active, so
                        // Activate comes first. Task 1 needs the first shape to be a spinner form
                        // control linked to one of two decoded cell references, with a minimum of
                        // 0.
                        controlSheet.Activate();
                        controlSheet.Shapes.Item(1).Select(Type.Missing);
                        if (controlSheet.Shapes.Item(1).FormControlType == XlFormControl.xlSpinner) {
                            if (controlSheet.Shapes.Item(1).ControlFormat.LinkedCell == StringTable.Decode(716454) || controlSheet.Shapes.Item(1).ControlFormat.LinkedCell == StringTable.Decode(323842)) {
                                if (controlSheet.Shapes.Item(1).ControlFormat.Min == 0) {
                                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[1].Grade = 1;
                                }
                            }
                        }
                    } catch { }
                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[2].Grade = 0;
                    try {
                        // Task 2 needs the first table on the table sheet to have exactly 13
                        // entries in ListRows and a first column named answers[5].
                        if (tableSheet.ListObjects[1].ListRows.Count == 13) {
                            if (tableSheet.ListObjects[1].ListColumns.Count >= 1) {
                                if (tableSheet.ListObjects[1].ListColumns[1].Name == answers[StateHolder.AccessVersion][5].ToString()) { DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[2].Grade = 1; }
                            }
                        }
                    } catch { }
                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[3].Grade = 0;
                    try {
                        // Task 3 takes the formula in O11, replaces every "$" with a decoded
                        // string, and checks that the result starts with answers[6].
                        if (((Range)reportSheet.Cells[11, 15]).Formula.ToString().Replace("$", StringTable.Decode(20871)).StartsWith(answers[StateHolder.AccessVersion][6].ToString())) {
                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[3].Grade = 1;
                        }
                    } catch { }
                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[4].Grade = 0;
                    try {
                        // Task 4 treats the second shape on the report sheet as a pie chart. The
                        // first data field of its pivot layout must span 5 rows, and its first
                        // cell's Value2 must start with answers[7]. Fetching PivotTables(1) throws
                        // when the sheet has none, which fails the task before the chart is read.
                        PivotTable pivot = (PivotTable)reportSheet.PivotTables(1);
                        Chart chart = reportSheet.Shapes.Item(2).Chart;
                        if (chart.ChartType == XlChartType.xlPie) {
                            PivotField dataField = (PivotField)((PivotFields)chart.PivotLayout.get_DataFields(Type.Missing)).Item(1);
                            if (dataField.DataRange.Rows.Count == 5) {
                                if (((Range)dataField.DataRange.Cells[1, 1]).Value2.ToString().StartsWith(answers[StateHolder.AccessVersion][7].ToString())) {
                                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[4].Grade = 1;
                                }
                            }
                        }
                    } catch { }
                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[5].Grade = 0;
                    try {
                        // Task 5 passes when the structure was protected on entry and is
                        // unprotected at this point, after the unprotect step above. Passing also
                        // re-applies structure protection with the same password. When the
                        // structure was not protected on entry, nothing is re-applied.
                        if (!workbook.ProtectStructure & wasProtected) {
                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[5].Grade = 1;
                            workbook.Protect(answers[StateHolder.AccessVersion][0].ToString(), true, Type.Missing);
                        }
                    } catch { }
                }
                DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Grade = 0;
                foreach (DynamicBinder.MOS2016_TASK tmp in DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks)
                {
                    if (tmp.Grade > 0)
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Grade += 1;
                }
            }
            else if (projectNumber == 5)
            {
                if (workbook != null)
                {
                    // Project 5 arrays have nine entries, and index 1, the pivot sheet name, is
                    // the same decoded string for both keys.
                    answers.Add(StringTable.Decode(36425), new object[] { StringTable.Decode(132415), StringTable.Decode(369604), StringTable.Decode(716463), StringTable.Decode(716480), StringTable.Decode(716489), StringTable.Decode(716498), StringTable.Decode(716509), StringTable.Decode(716540), StringTable.Decode(716571) });
                    answers.Add(StringTable.Decode(17179), new object[] { StringTable.Decode(716586), StringTable.Decode(369604), StringTable.Decode(716607), StringTable.Decode(716480), StringTable.Decode(716489), StringTable.Decode(716498), StringTable.Decode(716509), StringTable.Decode(716540), StringTable.Decode(716624) });
                    Worksheet inputSheet = null;
                    Worksheet pivotSheet = null;
                    Worksheet dashboardSheet = null;

                    foreach (Worksheet sheet in workbook.Sheets)
                    {
                        if (sheet.Name == answers[StateHolder.AccessVersion][0].ToString())
                            inputSheet = sheet;
                        if (sheet.Name == answers[StateHolder.AccessVersion][1].ToString())
                            pivotSheet = sheet;
                        if (sheet.Name == answers[StateHolder.AccessVersion][2].ToString())
                            dashboardSheet = sheet;
                    }

                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[0].Grade = 0;
                    // Task 0, as in project 4, only checks that a file exists. The path is
                    // OutputFolder, a decoded part, answers[3] and the same decoded suffix as
                    // project 4.
                    if (System.IO.File.Exists(StateHolder.OutputFolder + StringTable.Decode(716639) + answers[StateHolder.AccessVersion][3].ToString() + StringTable.Decode(315968)))
                    {
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[0].Grade = 1;
                    }
                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[1].Grade = 0;
                    try {
                        // Task 1 compares the value of B8, as text, for exact equality with
                        // answers[4]. An empty B8 throws and leaves 0.
                        if (((Range)inputSheet.Cells[8, 2]).get_Value(Type.Missing).ToString() == answers[StateHolder.AccessVersion][4].ToString()) {
                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[1].Grade = 1;
                        }
                    } catch { }
                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[2].Grade = 0;
                    try {
                        // Task 2 needs C9 on the dashboard sheet to start with answers[5] and the
                        // sheet's first shape to contain a chart. HasChart is an Office tri-state
                        // value, so it is compared with msoTrue rather than used as a bool.
                        if (((Range)dashboardSheet.Cells[9, 3]).get_Value(Type.Missing).ToString().StartsWith(answers[StateHolder.AccessVersion][5].ToString())) {
                            if (dashboardSheet.Shapes.Item(1).HasChart == Microsoft.Office.Core.MsoTriState.msoTrue) { DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[2].Grade = 1; }
                        }
                    } catch { }
                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[3].Grade = 0;
                    try {
                        // Task 3 removes every occurrence of a decoded fragment from the formula
                        // in E2. It then accepts either of two expected forms, answers[6] or
                        // answers[7].
                        string formula = ((Range)inputSheet.Cells[2, 5]).Formula.ToString().Replace(StringTable.Decode(92920), "");
                        if (formula == answers[StateHolder.AccessVersion][6].ToString() || formula == answers[StateHolder.AccessVersion][7].ToString()) {
                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[3].Grade = 1;
                        }
                    } catch { }
                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[4].Grade = 0;
                    try {
                        // Task 4 reads the chart that is the first shape on the pivot sheet. Its
                        // first pivot data field must cover exactly 3 rows, and its first cell's
                        // Value2 must equal answers[8]. The pivot table is fetched first, so a
                        // sheet without one fails here.
                        PivotTable pivot = (PivotTable)pivotSheet.PivotTables(1);
                        Chart chart = pivotSheet.Shapes.Item(1).Chart;
                        PivotField dataField = (PivotField)((PivotFields)chart.PivotLayout.get_DataFields(Type.Missing)).Item(1);
                        if (dataField.DataRange.Rows.Count == 3) {
                            if (((Range)dataField.DataRange.Cells[1, 1]).Value2.ToString() == answers[StateHolder.AccessVersion][8].ToString()) {
                                DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[4].Grade = 1;
                            }
                        }
                    } catch { }
                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[5].Grade = 0;
                    try {
                        // Task 5 checks the first trendline of the chart's first series. It must
                        // be polynomial, of order 2, with a forward forecast of exactly 1 period.
                        // A series without a trendline throws and leaves 0.
                        Series series = (Series)pivotSheet.Shapes.Item(1).Chart.SeriesCollection(1);
                        if (((Trendline)series.Trendlines(1)).Type == XlTrendlineType.xlPolynomial && ((Trendline)series.Trendlines(1)).Forward2 == 1d) {
                            if (((Trendline)series.Trendlines(1)).Order == 2) { DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[5].Grade = 1; }
                        }
                    } catch { }
                }
                DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Grade = 0;
                foreach (DynamicBinder.MOS2016_TASK tmp in DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks)
                {
                    if (tmp.Grade > 0)
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Grade += 1;
                }
            }
            // Every path returns 0, so callers must read the results from the Grade fields in
            // DynamicBinder rather than from the return value.
            return 0;
        }
    }
}
