/*
 * Grades a candidate's Excel work for one of five projects by inspecting the workbook through
 * Excel interop. For each task it writes 0 or 1 into that task's Grade in the shared
 * DynamicBinder.Entries record selected by StateHolder.ResultIndex. The workbook is first looked
 * for among those open in the running Excel instance and saved; otherwise it is opened from a path
 * under StateHolder.DatabasePath. Each project case builds a lookup of expected values keyed by
 * StateHolder.AccessVersion, runs its task checks in order, and sets the project Grade to the
 * count of tasks with a positive grade. Most checks sit in their own try block, so a failing
 * interop call leaves only that task at 0.
 */
namespace Validation
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.IO;
    
    
    internal partial class ExcelGrader
    {
        
        /// <summary>
        /// Returns 0 on every path; the real output is the side effect on
        /// DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].
        /// projectNumber is 1-based and is shifted down by one to index Projects, so project 1
        /// writes Projects[0] and project 5 writes Projects[4]. A value outside 1 to 5 matches no
        /// case, so no grades are touched, although the workbook is still located and saved.
        /// </summary>
        private int GradeExam16504(int examId, int projectNumber)
        {
            // Stays null until a matching open workbook is found or the fallback open returns one.
            // Every case tests it before running any workbook check.
            Microsoft.Office.Interop.Excel.Workbook myWB = null;
            // Used only by case 4, for a second workbook whose first worksheet holds the pie chart
            // that case grades.
            Microsoft.Office.Interop.Excel.Workbook wbSaved = null;
            // Project 2's seventh task is graded from a registry setting rather than from the
            // workbook. Case 2 below resets and grades only tasks 0 to 5, so the value set here
            // survives into that project's total.
            if ((projectNumber == 2))
            {
                // Reset first, so that a registry read that throws, or a value other than the
                // accepted ones, leaves the task at 0.
                DynamicBinder.Entries[StateHolder.ResultIndex].Projects[(projectNumber - 1)].Tasks[6].Grade = 0;
                try
                {
                    // The two ifs are exact opposites on StateHolder.AccessVersion, so exactly one
                    // runs unless the comparison itself throws. Both read from the same key path,
                    // built by placing StateHolder.OfficeVersion between two fixed parts; they
                    // differ only in the value name they read.
                    if ((StateHolder.AccessVersion != StringTable.Decode(17179)))
                    {
                        // ReadValue is called twice with identical arguments. The task passes if
                        // the value reads as 1 or as 3; any other number, such as 0 or 2, leaves
                        // the grade at 0. StateHolder.UseSecureMode is passed through unchanged.
                        if (((RegistryHelper.ReadValue((StringTable.Decode(202406) + (StateHolder.OfficeVersion + StringTable.Decode(390059))), StringTable.Decode(390158), StateHolder.UseSecureMode) == 1) 
                                    || (RegistryHelper.ReadValue((StringTable.Decode(202406) + (StateHolder.OfficeVersion + StringTable.Decode(390059))), StringTable.Decode(390158), StateHolder.UseSecureMode) == 3)))
                        {
                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[(projectNumber - 1)].Tasks[6].Grade = 1;
                        }
                    }
                    if ((StateHolder.AccessVersion == StringTable.Decode(17179)))
                    {
                        // Same test as above, against the second value name: 1 or 3 gives the
                        // point.
                        if (((RegistryHelper.ReadValue((StringTable.Decode(202406) + (StateHolder.OfficeVersion + StringTable.Decode(390059))), StringTable.Decode(390169), StateHolder.UseSecureMode) == 1) 
                                    || (RegistryHelper.ReadValue((StringTable.Decode(202406) + (StateHolder.OfficeVersion + StringTable.Decode(390059))), StringTable.Decode(390169), StateHolder.UseSecureMode) == 3)))
                        {
                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[(projectNumber - 1)].Tasks[6].Grade = 1;
                        }
                    }
                }
                catch
                {
                }
            }
            // Fills the shared workbooks and excelApplication fields with the workbooks open
            // in the running Excel instance.
            AttachExcel(ref workbooks, ref excelApplication);
            // If the collection is null or empty, the search and the save are skipped, and the
            // path-based open further down takes over.
            if (((workbooks != null) 
                        && (workbooks.Count > 0)))
            {
                // Takes the first open workbook whose full path contains a fixed prefix followed
                // by the project number. For project 2, any path containing that prefix and then
                // "2" qualifies. The match can fall anywhere in the path, and when several
                // workbooks match, only the first in the collection is used.
                foreach (Microsoft.Office.Interop.Excel.Workbook wb in workbooks)
                {
                    if (wb.FullName.Contains((StringTable.Decode(714074) + projectNumber.ToString())))
                    {
                        myWB = wb;
                        break;
                    }
                }
                // If nothing matched, myWB is still null here, so Save throws. The empty catch
                // then skips the wait, and the fallback below opens the file from disk instead.
                try
                {
                    // Saving first means the file on disk reflects the state currently open in
                    // Excel before any checks run.
                    myWB.Save();
                    System.Diagnostics.Stopwatch sw = new System.Diagnostics.Stopwatch();
                    sw.Start();
                    // Polls Saved every 100 ms for at most 4000 ms, calling MemoryCleaner.Refresh
                    // on each pass. The wait ends as soon as Excel reports the save done;
                    // otherwise it gives up after about forty polls. Grading continues either way.
                    while ((!(myWB.Saved) 
                                && (sw.ElapsedMilliseconds < 4000)))
                    {
                        MemoryCleaner.Refresh();
                        System.Threading.Thread.Sleep(100);
                    }
                    sw.Stop();
                }
                catch
                {
                }
            }
            // Reached when Excel had no matching workbook open, or when the collection was empty;
            // the candidate's file is then opened from disk.
            if ((myWB == null))
            {
                // The path starts with the database folder, then a fixed segment, the project
                // number and another fixed segment. A file name is appended next.
                string fPath = (StateHolder.DatabasePath 
                            + (StringTable.Decode(714103) 
                            + (projectNumber.ToString() + StringTable.Decode(33990))));
                // When the project's stored Filename differs from a fixed string, that Filename
                // plus a fixed suffix completes the path. When it equals that string, the name is
                // built from a fixed prefix, the project number and the same suffix instead.
                if ((DynamicBinder.Entries[StateHolder.ResultIndex].Projects[(projectNumber - 1)].Filename != StringTable.Decode(17237)))
                {
                    fPath = (fPath 
                                + (DynamicBinder.Entries[StateHolder.ResultIndex].Projects[(projectNumber - 1)].Filename + StringTable.Decode(80728)));
                }
                else
                {
                    fPath = (fPath 
                                + (StringTable.Decode(714148) 
                                + (projectNumber.ToString() + StringTable.Decode(80728))));
                }
                // If OpenWorkbook gives back null, each case skips its workbook checks and only
                // recounts the project total from the grades the tasks already hold.
                myWB = OpenWorkbook(fPath);
            }
            // Per-project table of expected values. Each key is one possible value of
            // StateHolder.AccessVersion, and each array holds positional entries such as worksheet
            // names, object names and expected text. Checks read it as
            // dataDict[StateHolder.AccessVersion][i], so AccessVersion must equal one of the keys
            // the case adds, or the lookup throws KeyNotFoundException.
            Dictionary<string, object[]> dataDict = new Dictionary<string, object[]>();
            switch (projectNumber)
            {
                // Project 1 finds its pivot and data sheets by name, then grades seven tasks in
                // order: a table or defined name, icon-set formatting, a file's existence,
                // formulas in row 35, a formula in O18, a chart trendline, and a pivot table
                // layout.
                case 1:
                    if ((myWB != null))
                    {
                        // Entries 0 and 1 are sheet names and entry 2 is a table or defined name.
                        // Entry 3 is part of a file name, and entries 4 and 5 are the expected
                        // pivot row field and data field names. Entries 0 and 3 hold the same
                        // string, and entry 1 is the same for all three keys.
                        dataDict.Add(StringTable.Decode(1986), new object[] {
                                    StringTable.Decode(273608), 
                                    StringTable.Decode(716738), 
                                    StringTable.Decode(737238), 
                                    StringTable.Decode(273608), 
                                    StringTable.Decode(714310), 
                                    StringTable.Decode(410506)});
                        dataDict.Add(StringTable.Decode(36425), new object[] {
                                    StringTable.Decode(273608), 
                                    StringTable.Decode(716738), 
                                    StringTable.Decode(737238), 
                                    StringTable.Decode(273608), 
                                    StringTable.Decode(714310), 
                                    StringTable.Decode(737257)});
                        dataDict.Add(StringTable.Decode(17179), new object[] {
                                    StringTable.Decode(346066), 
                                    StringTable.Decode(716738), 
                                    StringTable.Decode(737284), 
                                    StringTable.Decode(346066), 
                                    StringTable.Decode(353030), 
                                    StringTable.Decode(737305)});
                        // Both stay null if no sheet has the expected name. Any later check that
                        // uses a null sheet throws, and its task stays at 0.
                        Microsoft.Office.Interop.Excel.Worksheet pivWS = null;
                        Microsoft.Office.Interop.Excel.Worksheet dataWS = null;
                        foreach (Microsoft.Office.Interop.Excel.Worksheet checkWS in myWB.Sheets)
                        {
                            // This comparison sits outside any try, so an AccessVersion that is
                            // not one of the three keys added above throws out of the whole method
                            // from here.
                            if ((checkWS.Name == dataDict[StateHolder.AccessVersion][0].ToString()))
                            {
                                pivWS = checkWS;
                            }
                            try
                            {
                                if ((checkWS.Name == dataDict[StateHolder.AccessVersion][1].ToString()))
                                {
                                    dataWS = checkWS;
                                }
                            }
                            catch
                            {
                            }
                        }
                        // Task 0 passes only when the workbook's server-viewable items consist of
                        // tables or names that all carry entry 2's name.
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[(projectNumber - 1)].Tasks[0].Grade = 0;
                        try
                        {
                            // qright starts false, so a workbook with no such items fails. A
                            // ListObject named entry 2 sets it true, and any other ListObject ends
                            // the scan with false. A Name matching entry 2 sets true and
                            // continues, and any other Name ends the scan with false. For example,
                            // a matching Name followed by a differently named ListObject gives
                            // false.
                            bool qright = false;
                            // Each item is tried as both a ListObject and a Name through as-casts;
                            // an item of neither type leaves qright unchanged.
                            foreach (object item in myWB.ServerViewableItems)
                            {
                                Microsoft.Office.Interop.Excel.ListObject listObject = (item as Microsoft.Office.Interop.Excel.ListObject);
                                Microsoft.Office.Interop.Excel.Name definedName = (item as Microsoft.Office.Interop.Excel.Name);
                                if ((listObject != null))
                                {
                                    if ((listObject.Name == dataDict[StateHolder.AccessVersion][2].ToString()))
                                    {
                                        qright = true;
                                    }
                                    else
                                    {
                                        qright = false;
                                        break;
                                    }
                                }
                                if ((definedName != null))
                                {
                                    if ((definedName.Name == dataDict[StateHolder.AccessVersion][2].ToString()))
                                    {
                                        qright = true;
                                        continue;
                                    }
                                }
                                // Reached only for a Name that did not match above, because a
                                // match continues the loop; such a Name fails the task at once.
                                if ((definedName != null))
                                {
                                    if ((definedName.Name != dataDict[StateHolder.AccessVersion][2].ToString()))
                                    {
                                        qright = false;
                                        break;
                                    }
                                }
                            }
                            if (qright)
                            {
                                DynamicBinder.Entries[StateHolder.ResultIndex].Projects[(projectNumber - 1)].Tasks[0].Grade = 1;
                            }
                        }
                        catch
                        {
                        }
                        // Task 1 inspects the pivot sheet's column D over rows 5 to 24.
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[(projectNumber - 1)].Tasks[1].Grade = 0;
                        try
                        {
                            // All twenty cells in D5:D24 must carry an icon set of type xl3Flags
                            // as their first format condition. The first cell that lacks one, or
                            // uses another set, fails the task and stops the loop.
                            bool formatr = true;
                            for (int row = 5; (row <= 24); row++)
                            {
                                Microsoft.Office.Interop.Excel.Range cell = ((Microsoft.Office.Interop.Excel.Range)(pivWS.Cells[row, 4]));
                                try
                                {
                                    // If the cell has no conditions, or its first condition is not
                                    // an IconSetCondition, the index or cast throws. The inner
                                    // catch then marks the task failed and stops the loop.
                                    if ((((Microsoft.Office.Interop.Excel.IconSet)((Microsoft.Office.Interop.Excel.IconSetCondition)(cell.FormatConditions[1])).IconSet).ID 
                                                != Microsoft.Office.Interop.Excel.XlIconSet.xl3Flags))
                                    {
                                        formatr = false;
                                        break;
                                    }
                                }
                                catch
                                {
                                    formatr = false;
                                    break;
                                }
                            }
                            if (formatr)
                            {
                                DynamicBinder.Entries[StateHolder.ResultIndex].Projects[(projectNumber - 1)].Tasks[1].Grade = 1;
                            }
                        }
                        catch
                        {
                        }
                        // Task 2 passes only if a file exists at DatabasePath plus a fixed
                        // segment, entry 3 and a fixed suffix. The file's contents are not
                        // examined.
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[(projectNumber - 1)].Tasks[2].Grade = 0;
                        try
                        {
                            if (File.Exists((StateHolder.DatabasePath 
                                                + (StringTable.Decode(145648) 
                                                + (dataDict[StateHolder.AccessVersion][3].ToString() 
                                                + StringTable.Decode(737344))))))
                            {
                                DynamicBinder.Entries[StateHolder.ResultIndex].Projects[(projectNumber - 1)].Tasks[2].Grade = 1;
                            }
                        }
                        catch
                        {
                        }
                        // Task 3 requires every formula in B35 to M35 of the data sheet to follow
                        // one pattern.
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[(projectNumber - 1)].Tasks[3].Grade = 0;
                        try
                        {
                            // Checks twelve cells, columns 2 to 13 of row 35. Each formula must
                            // start with a fixed prefix and end with one of two fixed endings. The
                            // grade is set to 1 after each passing cell and back to 0 at the first
                            // failure, so only a full pass of all twelve leaves 1. A null dataWS
                            // throws before any cell and leaves the reset 0.
                            for (int column = 2; (column <= 13); column++)
                            {
                                Microsoft.Office.Interop.Excel.Range cell = ((Microsoft.Office.Interop.Excel.Range)(dataWS.Cells[35, column]));
                                if ((!(cell.Formula).ToString().StartsWith(StringTable.Decode(737355)) 
                                            || (!(cell.Formula).ToString().EndsWith(StringTable.Decode(737374)) 
                                            && !(cell.Formula).ToString().EndsWith(StringTable.Decode(737383)))))
                                {
                                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[(projectNumber - 1)].Tasks[3].Grade = 0;
                                    break;
                                }
                                DynamicBinder.Entries[StateHolder.ResultIndex].Projects[(projectNumber - 1)].Tasks[3].Grade = 1;
                            }
                        }
                        catch
                        {
                        }
                        // Task 4 parses the formula in O18 of the data sheet piece by piece.
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[(projectNumber - 1)].Tasks[4].Grade = 0;
                        try
                        {
                            // One fixed substring is removed everywhere, then a required leading
                            // piece is checked and removed, then one of two alternative leading
                            // pieces. Replace removes every occurrence of each piece, not only the
                            // leading one.
                            string formula = ((Microsoft.Office.Interop.Excel.Range)(dataWS.Cells[18, 15])).Formula.ToString().Replace(StringTable.Decode(737388), StringTable.Decode(690));
                            if (formula.StartsWith(StringTable.Decode(737403)))
                            {
                                formula = formula.Replace(StringTable.Decode(737403), StringTable.Decode(690));
                                if ((formula.StartsWith(StringTable.Decode(737418)) 
                                            || formula.StartsWith(StringTable.Decode(737437))))
                                {
                                    formula = formula.Replace(StringTable.Decode(737437), StringTable.Decode(690)).Replace(StringTable.Decode(737418), StringTable.Decode(690));
                                    // Drops the last two characters of what remains, removes
                                    // another fixed piece, and splits on a separator, discarding
                                    // empty parts. For example, three non-empty parts give
                                    // operands.Length 3, so operands[1] is compared next. Fewer
                                    // than two parts make the index negative, so it throws and the
                                    // task stays 0.
                                    string[] operands = formula.Substring(0, (formula.Length - 2)).Replace(StringTable.Decode(737488), StringTable.Decode(690)).Split(new string[] {
                                                StringTable.Decode(33192)
                                            }, System.StringSplitOptions.RemoveEmptyEntries);
                                    // The second-to-last operand must equal a fixed value. Then
                                    // either the first operand has a fixed prefix and the formula
                                    // contains a fixed piece, or the first operand equals a fixed
                                    // value and there are exactly three operands.
                                    if ((operands[(operands.Length - 2)] == StringTable.Decode(737501)))
                                    {
                                        if ((operands[0].StartsWith(StringTable.Decode(428151)) 
                                                    && formula.Contains(StringTable.Decode(737512))))
                                        {
                                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[(projectNumber - 1)].Tasks[4].Grade = 1;
                                        }
                                        else
                                        {
                                            if ((operands[0].Equals(StringTable.Decode(737537)) 
                                                        && (operands.Length == 3)))
                                            {
                                                DynamicBinder.Entries[StateHolder.ResultIndex].Projects[(projectNumber - 1)].Tasks[4].Grade = 1;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        catch
                        {
                        }
                        // Task 5 reads the chart on the data sheet's first shape and the first
                        // trendline of its first series. The trendline must be exponential with
                        // Forward2, its forward forecast period, equal to 5. A first shape without
                        // a chart, or a series without a trendline, throws and leaves 0.
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[(projectNumber - 1)].Tasks[5].Grade = 0;
                        try
                        {
                            Microsoft.Office.Interop.Excel.Series series = ((Microsoft.Office.Interop.Excel.Series)(((Microsoft.Office.Interop.Excel.Chart)(dataWS.Shapes.Item(1).Chart)).SeriesCollection(1)));
                            if ((((Microsoft.Office.Interop.Excel.Trendline)(series.Trendlines(1))).Type == Microsoft.Office.Interop.Excel.XlTrendlineType.xlExponential))
                            {
                                if ((((Microsoft.Office.Interop.Excel.Trendline)(series.Trendlines(1))).Forward2 == 5))
                                {
                                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[(projectNumber - 1)].Tasks[5].Grade = 1;
                                }
                            }
                        }
                        catch
                        {
                        }
                        // Task 6 requires the pivot sheet's first pivot table to have exactly one
                        // row field named entry 4 and exactly one data field named entry 5.
                        // get_RowFields(Type.Missing) returns the whole collection for the count,
                        // while get_RowFields(1) returns the first field itself.
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[(projectNumber - 1)].Tasks[6].Grade = 0;
                        try
                        {
                            if ((((Microsoft.Office.Interop.Excel.PivotFields)((Microsoft.Office.Interop.Excel.PivotTable)(pivWS.PivotTables(1))).get_RowFields(Type.Missing)).Count == 1))
                            {
                                if ((((Microsoft.Office.Interop.Excel.PivotField)((Microsoft.Office.Interop.Excel.PivotTable)(pivWS.PivotTables(1))).get_RowFields(1)).Name == dataDict[StateHolder.AccessVersion][4].ToString()))
                                {
                                    if ((((Microsoft.Office.Interop.Excel.PivotFields)((Microsoft.Office.Interop.Excel.PivotTable)(pivWS.PivotTables(1))).get_DataFields(Type.Missing)).Count == 1))
                                    {
                                        if ((((Microsoft.Office.Interop.Excel.PivotField)((Microsoft.Office.Interop.Excel.PivotTable)(pivWS.PivotTables(1))).get_DataFields(1)).Name 
                                                    == dataDict[StateHolder.AccessVersion][5].ToString()))
                                        {
                                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[(projectNumber - 1)].Tasks[6].Grade = 1;
                                        }
                                    }
                                }
                            }
                        }
                        catch
                        {
                        }
                    }
                    // This recount runs even when myWB is null. In that case no task was reset in
                    // this call, so the total comes from whatever grades the tasks already held.
                    // The project grade is the number of tasks with Grade above 0; for example,
                    // five passing tasks out of seven give 5.
                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[(projectNumber - 1)].Grade = 0;
                    foreach (DynamicBinder.MOS2016_TASK task in DynamicBinder.Entries[StateHolder.ResultIndex].Projects[(projectNumber - 1)].Tasks)
                    {
                        if ((task.Grade > 0))
                        {
                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[(projectNumber - 1)].Grade = (DynamicBinder.Entries[StateHolder.ResultIndex].Projects[(projectNumber - 1)].Grade + 1);
                        }
                    }
                    break;
                // Project 2 grades tasks 0 to 5 from the workbook; task 6 keeps the registry
                // result set before the switch.
                case 2:
                    if ((myWB != null))
                    {
                        // In the two seven-entry arrays, entries 0 and 1 name the pivot sheet and
                        // the first data sheet, and entry 2 names a further sheet to exclude.
                        // Entry 3 is an A1 address, entry 4 a connection command text, and entries
                        // 5 and 6 the expected text in E1 and F1. Entry 0 also forms part of the
                        // package path in task 4.
                        dataDict.Add(StringTable.Decode(1986), new object[] {
                                    StringTable.Decode(222125), 
                                    StringTable.Decode(377025), 
                                    StringTable.Decode(135139), 
                                    StringTable.Decode(341286), 
                                    StringTable.Decode(394882)});
                        dataDict.Add(StringTable.Decode(36425), new object[] {
                                    StringTable.Decode(38243), 
                                    StringTable.Decode(37875), 
                                    StringTable.Decode(38319), 
                                    StringTable.Decode(737544), 
                                    StringTable.Decode(737569), 
                                    StringTable.Decode(737614), 
                                    StringTable.Decode(48196)});
                        dataDict.Add(StringTable.Decode(17179), new object[] {
                                    StringTable.Decode(38277), 
                                    StringTable.Decode(714692), 
                                    StringTable.Decode(38407), 
                                    StringTable.Decode(737544), 
                                    StringTable.Decode(737635), 
                                    StringTable.Decode(737678), 
                                    StringTable.Decode(48236)});
                        Microsoft.Office.Interop.Excel.Worksheet pivWS = null;
                        Microsoft.Office.Interop.Excel.Worksheet dataWS1 = null;
                        Microsoft.Office.Interop.Excel.Worksheet dataWS2 = null;
                        foreach (Microsoft.Office.Interop.Excel.Worksheet checkWS in myWB.Sheets)
                        {
                            if ((checkWS.Name == dataDict[StateHolder.AccessVersion][0].ToString()))
                            {
                                pivWS = checkWS;
                            }
                            if ((checkWS.Name == dataDict[StateHolder.AccessVersion][1].ToString()))
                            {
                                dataWS1 = checkWS;
                            }
                            try
                            {
                                // dataWS2 ends up as the last sheet, in sheet order, whose name
                                // matches none of entries 0 to 2. When several sheets qualify, the
                                // earlier ones are overwritten.
                                if (((checkWS.Name != dataDict[StateHolder.AccessVersion][0].ToString()) 
                                            && ((checkWS.Name != dataDict[StateHolder.AccessVersion][1].ToString()) 
                                            && (checkWS.Name != dataDict[StateHolder.AccessVersion][2].ToString()))))
                                {
                                    dataWS2 = checkWS;
                                }
                            }
                            catch
                            {
                            }
                        }
                        // Task 0 checks that the last data connection feeds the extra sheet with
                        // the expected query and headers.
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[(projectNumber - 1)].Tasks[0].Grade = 0;
                        try
                        {
                            // Uses the workbook's last connection, Connections[Count]. The A1
                            // address of its first range and the used-range address of dataWS2
                            // must both equal entry 3. Its OLE DB command text must equal entry 4,
                            // and the trimmed values of E1 and F1 on dataWS2 must equal entries 5
                            // and 6. A connection with no OLE DB part throws and leaves 0.
                            if ((myWB.Connections[myWB.Connections.Count].Ranges[1].get_Address(Type.Missing, Type.Missing, Microsoft.Office.Interop.Excel.XlReferenceStyle.xlA1, Type.Missing, Type.Missing) 
                                        == dataDict[StateHolder.AccessVersion][3].ToString()))
                            {
                                if (((myWB.Connections[myWB.Connections.Count].OLEDBConnection.CommandText.ToString() == dataDict[StateHolder.AccessVersion][4].ToString()) 
                                            && (dataWS2 != null)))
                                {
                                    // An empty E1 or F1 gives a null value, whose ToString throws,
                                    // so the catch leaves the task at 0.
                                    Microsoft.Office.Interop.Excel.Range cellE1 = ((Microsoft.Office.Interop.Excel.Range)(dataWS2.Cells[1, 5]));
                                    Microsoft.Office.Interop.Excel.Range cellF1 = ((Microsoft.Office.Interop.Excel.Range)(dataWS2.Cells[1, 6]));
                                    if ((dataWS2.UsedRange.get_Address(Type.Missing, Type.Missing, Microsoft.Office.Interop.Excel.XlReferenceStyle.xlA1, Type.Missing, Type.Missing) 
                                                == dataDict[StateHolder.AccessVersion][3].ToString()))
                                    {
                                        if ((cellE1.get_Value(Type.Missing).ToString().Trim() == dataDict[StateHolder.AccessVersion][5].ToString()))
                                        {
                                            if ((cellF1.get_Value(Type.Missing).ToString().Trim() == dataDict[StateHolder.AccessVersion][6].ToString()))
                                            {
                                                DynamicBinder.Entries[StateHolder.ResultIndex].Projects[(projectNumber - 1)].Tasks[0].Grade = 1;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        catch
                        {
                        }
                        // Task 1 examines both the formula and the computed value of J3 on the
                        // first data sheet.
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[(projectNumber - 1)].Tasks[1].Grade = 0;
                        try
                        {
                            // J3 must hold a formula with a fixed start. After that start and two
                            // other fixed pieces are removed, splitting on two separators must
                            // give exactly five non-empty parts, two of which must equal fixed
                            // strings. The value the cell displays must also start with a fixed
                            // text, so a correct-looking formula with a wrong result fails.
                            Microsoft.Office.Interop.Excel.Range cellJ3 = ((Microsoft.Office.Interop.Excel.Range)(dataWS1.Cells[3, 10]));
                            string formula = (cellJ3.Formula).ToString();
                            if (formula.StartsWith(StringTable.Decode(737697)))
                            {
                                string[] toparts = formula.Replace(StringTable.Decode(737697), StringTable.Decode(690)).Replace(StringTable.Decode(100197), StringTable.Decode(690)).Replace(StringTable.Decode(22459), StringTable.Decode(690)).Split(new string[] {
                                                StringTable.Decode(33192), 
                                                StringTable.Decode(16030)
                                            }, System.StringSplitOptions.RemoveEmptyEntries);
                                if ((toparts.Length == 5))
                                {
                                    if ((toparts.Contains(StringTable.Decode(16461)) 
                                                && toparts.Contains(StringTable.Decode(353045))))
                                    {
                                        if (cellJ3.get_Value(Type.Missing).ToString().StartsWith(StringTable.Decode(737722)))
                                        {
                                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[(projectNumber - 1)].Tasks[1].Grade = 1;
                                        }
                                    }
                                }
                            }
                        }
                        catch
                        {
                        }
                        // Task 2 looks for a top-N style rule on D49 of the first data sheet.
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[(projectNumber - 1)].Tasks[2].Grade = 0;
                        try
                        {
                            // Takes the first format condition of D49 as a Top10 rule; any other
                            // kind of rule fails the cast and the task stays 0. The sheet is
                            // activated and MemoryCleaner.Refresh runs before Rank and Font.Color
                            // are read. Rank must be 5, and the font colour, as text, must equal a
                            // fixed string.
                            Microsoft.Office.Interop.Excel.Top10 top10Condition = ((Microsoft.Office.Interop.Excel.Top10)(((Microsoft.Office.Interop.Excel.Range)(dataWS1.Cells[49, 4])).FormatConditions[1]));
                            dataWS1.Activate();
                            MemoryCleaner.Refresh();
                            if ((top10Condition.Rank == 5))
                            {
                                if ((top10Condition.Font.Color).ToString() == StringTable.Decode(441237))
                                {
                                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[(projectNumber - 1)].Tasks[2].Grade = 1;
                                }
                            }
                        }
                        catch
                        {
                        }
                        // Task 3 checks a trendline on the first series of the pivot sheet's first
                        // chart.
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[(projectNumber - 1)].Tasks[3].Grade = 0;
                        try
                        {
                            // Requires exactly one trendline, of moving-average type with period
                            // 2, whose line colour has an RGB integer of 65535. tlines.Item(1) is
                            // fetched before the count test, so a series with no trendline throws
                            // there and scores 0.
                            Microsoft.Office.Interop.Excel.Trendlines tlines = ((Microsoft.Office.Interop.Excel.Trendlines)(((Microsoft.Office.Interop.Excel.Series)(((Microsoft.Office.Interop.Excel.Chart)(pivWS.Shapes.Item(1).Chart)).SeriesCollection(1))).Trendlines(Type.Missing)));
                            Microsoft.Office.Interop.Excel.Trendline tline = tlines.Item(1);
                            if ((tlines.Count == 1))
                            {
                                if ((tline.Period == 2))
                                {
                                    if ((tline.Type == Microsoft.Office.Interop.Excel.XlTrendlineType.xlMovingAvg))
                                    {
                                        if ((tline.Format.Line.ForeColor.RGB == 65535))
                                        {
                                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[(projectNumber - 1)].Tasks[3].Grade = 1;
                                        }
                                    }
                                }
                            }
                        }
                        catch
                        {
                        }
                        // Task 4 extracts a package file from disk and searches one of its parts
                        // for a fixed string.
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[(projectNumber - 1)].Tasks[4].Grade = 0;
                        try
                        {
                            // Rebuilds a working folder under the roaming application data folder.
                            // ReleaseFolder runs first, then the folder is deleted with its
                            // contents and recreated. The delete and the create each have their
                            // own try, so a failure in one does not stop the next.
                            string apfolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                            apfolder = (apfolder + StringTable.Decode(339851));
                            DynamicCallSites.ReleaseFolder(apfolder);
                            try
                            {
                                Directory.Delete(apfolder, true);
                            }
                            catch
                            {
                            }
                            try
                            {
                                Directory.CreateDirectory(apfolder);
                            }
                            catch
                            {
                            }
                            // The package path is DatabasePath, a fixed segment, entry 0 and a
                            // fixed suffix. Only a true return from ExtractPackage leads to the
                            // content check. If the expected extracted file is missing,
                            // ReadAllText throws and the task stays 0.
                            if (DynamicCallSites.ExtractPackage((StateHolder.DatabasePath 
                                                        + (StringTable.Decode(145648) 
                                                        + (dataDict[StateHolder.AccessVersion][0].ToString() 
                                                        + StringTable.Decode(737727)))), apfolder))
                            {
                                try
                                {
                                    if ((File.ReadAllText((apfolder + StringTable.Decode(339945)))).Contains(StringTable.Decode(737738)))
                                    {
                                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[(projectNumber - 1)].Tasks[4].Grade = 1;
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
                        // Task 5 takes the J6 formula, replaces two fixed substrings with a third,
                        // and requires the result to equal one of two accepted strings exactly.
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[(projectNumber - 1)].Tasks[5].Grade = 0;
                        try
                        {
                            string stgStr = ((((Microsoft.Office.Interop.Excel.Range)(dataWS1.Cells[6, 10])).Formula).ToString().Replace(StringTable.Decode(92920), StringTable.Decode(17239)).Replace(StringTable.Decode(20656), StringTable.Decode(17239)));
                            if (((stgStr == StringTable.Decode(737815)) 
                                        || (stgStr == StringTable.Decode(737842))))
                            {
                                DynamicBinder.Entries[StateHolder.ResultIndex].Projects[(projectNumber - 1)].Tasks[5].Grade = 1;
                            }
                        }
                        catch
                        {
                        }
                    }
                    // Same recount as in project 1. Here the seventh task holds the registry
                    // result from the start of the method, not a workbook check.
                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[(projectNumber - 1)].Grade = 0;
                    foreach (DynamicBinder.MOS2016_TASK task in DynamicBinder.Entries[StateHolder.ResultIndex].Projects[(projectNumber - 1)].Tasks)
                    {
                        if ((task.Grade > 0))
                        {
                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[(projectNumber - 1)].Grade = (DynamicBinder.Entries[StateHolder.ResultIndex].Projects[(projectNumber - 1)].Grade + 1);
                        }
                    }
                    break;
                // Project 3 locates three sheets by exact name and grades seven tasks. The tasks
                // cover cell formulas, conditional formatting, a lookup result, a pivot table
                // layout and a pivot chart.
                case 3:
                    if ((myWB != null))
                    {
                        dataDict.Add(StringTable.Decode(1986), new object[] {
                                    StringTable.Decode(222125), 
                                    StringTable.Decode(377025), 
                                    StringTable.Decode(135139), 
                                    StringTable.Decode(341286), 
                                    StringTable.Decode(394882)});
                        // Entries 0 to 2 are sheet names. Entries 3 to 11 are expected formulas,
                        // text, a formula prefix and pivot field names used by the tasks below.
                        // Entries 2 to 6 are identical under both long keys.
                        dataDict.Add(StringTable.Decode(36425), new object[] {
                                    StringTable.Decode(714864), 
                                    StringTable.Decode(714891), 
                                    StringTable.Decode(737879), 
                                    StringTable.Decode(737890), 
                                    StringTable.Decode(737901), 
                                    StringTable.Decode(737908), 
                                    StringTable.Decode(737915), 
                                    StringTable.Decode(715028), 
                                    StringTable.Decode(737932), 
                                    StringTable.Decode(738021), 
                                    StringTable.Decode(738062), 
                                    StringTable.Decode(738109)});
                        dataDict.Add(StringTable.Decode(17179), new object[] {
                                    StringTable.Decode(715407), 
                                    StringTable.Decode(715436), 
                                    StringTable.Decode(737879), 
                                    StringTable.Decode(737890), 
                                    StringTable.Decode(737901), 
                                    StringTable.Decode(737908), 
                                    StringTable.Decode(737915), 
                                    StringTable.Decode(715548), 
                                    StringTable.Decode(738130), 
                                    StringTable.Decode(738215), 
                                    StringTable.Decode(738270), 
                                    StringTable.Decode(141905)});
                        Microsoft.Office.Interop.Excel.Worksheet pivWS = null;
                        Microsoft.Office.Interop.Excel.Worksheet dataWS1 = null;
                        Microsoft.Office.Interop.Excel.Worksheet dataWS2 = null;
                        foreach (Microsoft.Office.Interop.Excel.Worksheet checkWS in myWB.Sheets)
                        {
                            if ((checkWS.Name == dataDict[StateHolder.AccessVersion][0].ToString()))
                            {
                                pivWS = checkWS;
                            }
                            if ((checkWS.Name == dataDict[StateHolder.AccessVersion][1].ToString()))
                            {
                                dataWS1 = checkWS;
                            }
                            if ((checkWS.Name == dataDict[StateHolder.AccessVersion][2].ToString()))
                            {
                                dataWS2 = checkWS;
                            }
                        }
                        // Task 0: the formula in G62 on the pivot sheet must equal entry 3
                        // exactly; the comparison is ordinal and case-sensitive.
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[(projectNumber - 1)].Tasks[0].Grade = 0;
                        try
                        {
                            if (((((Microsoft.Office.Interop.Excel.Range)(pivWS.Cells[62, 7])).Formula).ToString() == dataDict[StateHolder.AccessVersion][3].ToString()))
                            {
                                DynamicBinder.Entries[StateHolder.ResultIndex].Projects[(projectNumber - 1)].Tasks[0].Grade = 1;
                            }
                        }
                        catch
                        {
                        }
                        // Task 1: both H5 and J8 must have formulas containing two fixed pieces.
                        // Their displayed values must contain entries 4 and 5 respectively, so
                        // formula and result are checked together.
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[(projectNumber - 1)].Tasks[1].Grade = 0;
                        try
                        {
                            Microsoft.Office.Interop.Excel.Range cell1 = ((Microsoft.Office.Interop.Excel.Range)(pivWS.Cells[5, 8]));
                            Microsoft.Office.Interop.Excel.Range cell2 = ((Microsoft.Office.Interop.Excel.Range)(pivWS.Cells[8, 10]));
                            if (((cell1.Formula).ToString().Contains(StringTable.Decode(738327)) 
                                        && ((cell2.Formula).ToString().Contains(StringTable.Decode(738327)) 
                                        && ((cell1.Formula).ToString().Contains(StringTable.Decode(738348)) 
                                        && (cell2.Formula).ToString().Contains(StringTable.Decode(738348))))))
                            {
                                if ((cell1.get_Value(Type.Missing).ToString().Contains(dataDict[StateHolder.AccessVersion][4].ToString()) 
                                            && cell2.get_Value(Type.Missing).ToString().Contains(dataDict[StateHolder.AccessVersion][5].ToString())))
                                {
                                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[(projectNumber - 1)].Tasks[1].Grade = 1;
                                }
                            }
                        }
                        catch
                        {
                        }
                        // Task 2: the first format condition on H49 must have Formula1 equal to
                        // entry 6, and a font colour whose text form equals a fixed string. A cell
                        // without conditions throws and scores 0, as does a condition type without
                        // Formula1.
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[(projectNumber - 1)].Tasks[2].Grade = 0;
                        try
                        {
                            Microsoft.Office.Interop.Excel.FormatCondition condition = ((Microsoft.Office.Interop.Excel.FormatCondition)(((Microsoft.Office.Interop.Excel.Range)(pivWS.Cells[49, 8])).FormatConditions[1]));
                            pivWS.Activate();
                            MemoryCleaner.Refresh();
                            if ((condition.Formula1.ToString() == dataDict[StateHolder.AccessVersion][6].ToString()))
                            {
                                if ((condition.Font.Color.ToString() == StringTable.Decode(279416)))
                                {
                                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[(projectNumber - 1)].Tasks[2].Grade = 1;
                                }
                            }
                        }
                        catch
                        {
                        }
                        // Task 3: the number in G24 plus 2 gives a row, and column D of that row
                        // must equal the value shown in I24. For example, if G24 holds 7, the row
                        // is 9 and D9 is compared with I24. A G24 value that is not an integer
                        // string throws in Convert.ToInt32 and scores 0.
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[(projectNumber - 1)].Tasks[3].Grade = 0;
                        try
                        {
                            int row = (System.Convert.ToInt32(((Microsoft.Office.Interop.Excel.Range)(dataWS1.Cells[24, 7])).get_Value(Type.Missing).ToString()) + 2);
                            if ((((Microsoft.Office.Interop.Excel.Range)(dataWS1.Cells[row, 4])).get_Value(Type.Missing).ToString() 
                                        == ((Microsoft.Office.Interop.Excel.Range)(dataWS1.Cells[24, 9])).get_Value(Type.Missing).ToString()))
                            {
                                // H24's formula must contain entry 7 and a fixed piece, and I24's
                                // formula must contain another fixed piece, on top of the value
                                // match above.
                                if (((((Microsoft.Office.Interop.Excel.Range)(dataWS1.Cells[24, 8])).Formula).ToString().Contains(dataDict[StateHolder.AccessVersion][7].ToString()) 
                                            && ((((Microsoft.Office.Interop.Excel.Range)(dataWS1.Cells[24, 8])).Formula).ToString().Contains(StringTable.Decode(715941)) 
                                            && (((Microsoft.Office.Interop.Excel.Range)(dataWS1.Cells[24, 9])).Formula).ToString().Contains(StringTable.Decode(738363)))))
                                {
                                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[(projectNumber - 1)].Tasks[3].Grade = 1;
                                }
                            }
                        }
                        catch
                        {
                        }
                        // Task 4: M3's formula, with one fixed substring removed, must start with
                        // entry 8 or with a fixed alternative.
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[(projectNumber - 1)].Tasks[4].Grade = 0;
                        try
                        {
                            Microsoft.Office.Interop.Excel.Range pivRange = ((Microsoft.Office.Interop.Excel.Range)(pivWS.Cells[3, 13]));
                            string formula = ((pivRange.Formula).ToString().Replace(StringTable.Decode(92920), StringTable.Decode(690)));
                            if ((formula.StartsWith(dataDict[StateHolder.AccessVersion][8].ToString()) 
                                        || formula.StartsWith(StringTable.Decode(738378))))
                            {
                                DynamicBinder.Entries[StateHolder.ResultIndex].Projects[(projectNumber - 1)].Tasks[4].Grade = 1;
                            }
                        }
                        catch
                        {
                        }
                        // Task 5 first sets ShowDetail on the second row field of dataWS2's first
                        // pivot table. This changes the open workbook, and it means the 66-row
                        // DataRange count below is taken with that field's items shown.
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[(projectNumber - 1)].Tasks[5].Grade = 0;
                        try
                        {
                            ((Microsoft.Office.Interop.Excel.PivotField)((Microsoft.Office.Interop.Excel.PivotTable)(dataWS2.PivotTables(1))).get_RowFields(2)).ShowDetail = true;
                            string[] opt = new string[] {
                                    dataDict[StateHolder.AccessVersion][9].ToString(), 
                                    dataDict[StateHolder.AccessVersion][10].ToString()};
                            // Requires, in order: the first row field named entry 11, exactly two
                            // row fields, 66 rows in the second row field's data range, and both
                            // data field names found in opt. It also requires exactly two data
                            // fields, each using xlAverage. The two data field names may appear in
                            // either order.
                            if ((dataWS2.Name == dataDict[StateHolder.AccessVersion][2].ToString()))
                            {
                                if ((((Microsoft.Office.Interop.Excel.PivotField)((Microsoft.Office.Interop.Excel.PivotTable)(dataWS2.PivotTables(1))).get_RowFields(1)).Name == dataDict[StateHolder.AccessVersion][11].ToString()))
                                {
                                    if ((((Microsoft.Office.Interop.Excel.PivotFields)((Microsoft.Office.Interop.Excel.PivotTable)(dataWS2.PivotTables(1))).get_RowFields(Type.Missing)).Count == 2))
                                    {
                                        if ((((Microsoft.Office.Interop.Excel.PivotField)((Microsoft.Office.Interop.Excel.PivotTable)(dataWS2.PivotTables(1))).get_RowFields(2)).DataRange.Rows.Count == 66))
                                        {
                                            if (opt.Contains(((Microsoft.Office.Interop.Excel.PivotField)((Microsoft.Office.Interop.Excel.PivotTable)(dataWS2.PivotTables(1))).get_DataFields(1)).Name))
                                            {
                                                if (opt.Contains(((Microsoft.Office.Interop.Excel.PivotField)((Microsoft.Office.Interop.Excel.PivotTable)(dataWS2.PivotTables(1))).get_DataFields(2)).Name))
                                                {
                                                    if ((((Microsoft.Office.Interop.Excel.PivotFields)((Microsoft.Office.Interop.Excel.PivotTable)(dataWS2.PivotTables(1))).get_DataFields(Type.Missing)).Count == 2))
                                                    {
                                                        if ((((Microsoft.Office.Interop.Excel.PivotField)((Microsoft.Office.Interop.Excel.PivotTable)(dataWS2.PivotTables(1))).get_DataFields(1)).Function == Microsoft.Office.Interop.Excel.XlConsolidationFunction.xlAverage))
                                                        {
                                                            if ((((Microsoft.Office.Interop.Excel.PivotField)((Microsoft.Office.Interop.Excel.PivotTable)(dataWS2.PivotTables(1))).get_DataFields(2)).Function == Microsoft.Office.Interop.Excel.XlConsolidationFunction.xlAverage))
                                                            {
                                                                DynamicBinder.Entries[StateHolder.ResultIndex].Projects[(projectNumber - 1)].Tasks[5].Grade = 1;
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        catch
                        {
                        }
                        // Task 6: the first shape on dataWS2 must be a chart with no legend, no
                        // primary-group axes and type xlLineMarkers. Its pivot source must have
                        // the same name as the sheet's first pivot table. A first shape that is
                        // not a chart throws and scores 0.
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[(projectNumber - 1)].Tasks[6].Grade = 0;
                        try
                        {
                            Microsoft.Office.Interop.Excel.Chart dchart = ((Microsoft.Office.Interop.Excel.Chart)(dataWS2.Shapes.Item(1).Chart));
                            if ((dchart.HasLegend == false))
                            {
                                if (((((Microsoft.Office.Interop.Excel.Axes)(dchart.Axes(Type.Missing, Microsoft.Office.Interop.Excel.XlAxisGroup.xlPrimary))).Count 
                                                == 0) 
                                            && (dchart.ChartType == Microsoft.Office.Interop.Excel.XlChartType.xlLineMarkers)))
                                {
                                    if ((dchart.PivotLayout.PivotTable.Name 
                                                == ((Microsoft.Office.Interop.Excel.PivotTable)(dataWS2.PivotTables(1))).Name))
                                    {
                                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[(projectNumber - 1)].Tasks[6].Grade = 1;
                                    }
                                }
                            }
                        }
                        catch
                        {
                        }
                    }
                    // Same recount as the earlier projects, over the seven task grades set above.
                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[(projectNumber - 1)].Grade = 0;
                    foreach (DynamicBinder.MOS2016_TASK task in DynamicBinder.Entries[StateHolder.ResultIndex].Projects[(projectNumber - 1)].Tasks)
                    {
                        if ((task.Grade > 0))
                        {
                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[(projectNumber - 1)].Grade = (DynamicBinder.Entries[StateHolder.ResultIndex].Projects[(projectNumber - 1)].Grade + 1);
                        }
                    }
                    break;
                // Project 4 grades two workbooks. The candidate's workbook supplies macros, a
                // table, a slicer, a spinner control and a pivot chart. A second workbook, found
                // open or opened from disk, supplies a pie chart.
                case 4:
                    if ((myWB != null))
                    {
                        dataDict.Add(StringTable.Decode(1986), new object[] {
                                    StringTable.Decode(222125), 
                                    StringTable.Decode(377025), 
                                    StringTable.Decode(135139), 
                                    StringTable.Decode(341286), 
                                    StringTable.Decode(394882)});
                        // Entry 0 is part of the second workbook's file name and entry 1 is the
                        // pivot sheet name. Entries 2 and 3 go into the expected series formula,
                        // and entry 4 is the lowercased table name. Entry 5 is the slicer source
                        // name, and entry 6 is text the eleventh visible slicer item must not
                        // contain.
                        dataDict.Add(StringTable.Decode(36425), new object[] {
                                    StringTable.Decode(738419), 
                                    StringTable.Decode(715967), 
                                    StringTable.Decode(715996), 
                                    StringTable.Decode(738446), 
                                    StringTable.Decode(738475), 
                                    StringTable.Decode(738508), 
                                    StringTable.Decode(738529)});
                        dataDict.Add(StringTable.Decode(17179), new object[] {
                                    StringTable.Decode(716027), 
                                    StringTable.Decode(716182), 
                                    StringTable.Decode(115459), 
                                    StringTable.Decode(738534), 
                                    StringTable.Decode(738565), 
                                    StringTable.Decode(115444), 
                                    StringTable.Decode(738529)});
                        // Searches the same open-workbook collection filled earlier, taking the
                        // first workbook whose full path contains entry 0 followed by a fixed
                        // suffix.
                        if ((workbooks != null))
                        {
                            foreach (Microsoft.Office.Interop.Excel.Workbook checkWB in workbooks)
                            {
                                if (checkWB.FullName.Contains((dataDict[StateHolder.AccessVersion][0].ToString() + StringTable.Decode(738596))))
                                {
                                    wbSaved = checkWB;
                                    break;
                                }
                            }
                        }
                        // Falls back to DatabasePath with a fixed segment, entry 0 and a fixed
                        // suffix that differs from the one used in the search above.
                        if ((wbSaved == null))
                        {
                            string fPath = (StateHolder.DatabasePath 
                                        + (StringTable.Decode(145648) 
                                        + (dataDict[StateHolder.AccessVersion][0].ToString() 
                                        + StringTable.Decode(375711))));
                            wbSaved = OpenWorkbook(fPath);
                        }
                        Microsoft.Office.Interop.Excel.Worksheet pivWS = null;
                        // If wbSaved did not open, sourceWS stays null and the chart task fails.
                        Microsoft.Office.Interop.Excel.Worksheet sourceWS = wbSaved != null ? ((Microsoft.Office.Interop.Excel.Worksheet)(wbSaved.Worksheets[1])) : null;
                        // Only the pivot sheet is located in the candidate's workbook; the chart
                        // task reads from sourceWS in the other workbook instead.
                        foreach (Microsoft.Office.Interop.Excel.Worksheet checkWS in myWB.Sheets)
                        {
                            if ((checkWS.Name == dataDict[StateHolder.AccessVersion][1].ToString()))
                            {
                                pivWS = checkWS;
                            }
                        }
                        // Task 0 has no try around it: HasVBProject is read directly and gives the
                        // point when the workbook carries a VBA project.
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[(projectNumber - 1)].Tasks[0].Grade = 0;
                        if (myWB.HasVBProject)
                        {
                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[(projectNumber - 1)].Tasks[0].Grade = 1;
                        }
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[(projectNumber - 1)].Tasks[1].Grade = 0;
                        try
                        {
                            // Task 1: the first shape on the first worksheet of wbSaved must be a
                            // pie chart. Its first series formula must contain a fixed piece,
                            // entry 3, another fixed piece and entry 2, joined in that order.
                            Microsoft.Office.Interop.Excel.Chart apfChart = ((Microsoft.Office.Interop.Excel.Chart)(sourceWS.Shapes.Item(1).Chart));
                            if ((apfChart.ChartType == Microsoft.Office.Interop.Excel.XlChartType.xlPie))
                            {
                                if (((Microsoft.Office.Interop.Excel.Series)(apfChart.SeriesCollection(1))).Formula.Contains((StringTable.Decode(38083) 
                                                + (dataDict[StateHolder.AccessVersion][3].ToString() 
                                                + (StringTable.Decode(738603) 
                                                + dataDict[StateHolder.AccessVersion][2].ToString())))))
                                {
                                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[(projectNumber - 1)].Tasks[1].Grade = 1;
                                }
                            }
                        }
                        catch
                        {
                        }
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[(projectNumber - 1)].Tasks[2].Grade = 0;
                        try
                        {
                            // Task 2 considers only the first ListObject on the pivot sheet. Its
                            // name is lowercased before the comparison, so entry 4 can only match
                            // if it is stored in lowercase. A sheet with no table throws and
                            // scores 0.
                            if (((pivWS.ListObjects[1]).Name.ToLower() == dataDict[StateHolder.AccessVersion][4].ToString()))
                            {
                                DynamicBinder.Entries[StateHolder.ResultIndex].Projects[(projectNumber - 1)].Tasks[2].Grade = 1;
                            }
                        }
                        catch
                        {
                        }
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[(projectNumber - 1)].Tasks[3].Grade = 0;
                        try
                        {
                            // Task 3: the first pivot table must have exactly one slicer, whose
                            // cache source name equals entry 5. That slicer must have exactly 11
                            // visible items, and the eleventh item's name must not contain entry
                            // 6. For example, 12 visible items fails at the count even if the last
                            // name is acceptable.
                            Microsoft.Office.Interop.Excel.PivotTable pivotTable = ((Microsoft.Office.Interop.Excel.PivotTable)(pivWS.PivotTables(1)));
                            if ((pivotTable.Slicers.Count == 1))
                            {
                                if ((pivotTable.Slicers[1].SlicerCache.SourceName == dataDict[StateHolder.AccessVersion][5].ToString()))
                                {
                                    if ((pivotTable.Slicers[1].SlicerCache.VisibleSlicerItems.Count == 11))
                                    {
                                        if (!(pivotTable.Slicers[1].SlicerCache.VisibleSlicerItems[11].Name.Contains(dataDict[StateHolder.AccessVersion][6].ToString())))
                                        {
                                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[(projectNumber - 1)].Tasks[3].Grade = 1;
                                        }
                                    }
                                }
                            }
                        }
                        catch
                        {
                        }
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[(projectNumber - 1)].Tasks[4].Grade = 0;
                        try
                        {
                            // Task 4 scans every shape on the pivot sheet, each in its own try, so
                            // a shape whose control properties throw is skipped rather than ending
                            // the scan. The first spinner linked to one of two accepted cell
                            // addresses, with Min 0 and Max 100, sets the grade and stops.
                            foreach (Microsoft.Office.Interop.Excel.Shape s in pivWS.Shapes)
                            {
                                try
                                {
                                    pivWS.Activate();
                                    s.Select(Type.Missing);
                                    if ((s.FormControlType == Microsoft.Office.Interop.Excel.XlFormControl.xlSpinner))
                                    {
                                        if (((s.ControlFormat.LinkedCell == StringTable.Decode(738616)) 
                                                    || (s.ControlFormat.LinkedCell == StringTable.Decode(330490))))
                                        {
                                            if (((s.ControlFormat.Max == 100) 
                                                        && (s.ControlFormat.Min == 0)))
                                            {
                                                DynamicBinder.Entries[StateHolder.ResultIndex].Projects[(projectNumber - 1)].Tasks[4].Grade = 1;
                                                break;
                                            }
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
                        // Task 5 uses the first shape that holds a chart; if none does, chrt stays
                        // null and the property read throws, leaving 0. The chart must be a
                        // stacked bar chart whose pivot source has the same name as the sheet's
                        // first pivot table.
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[(projectNumber - 1)].Tasks[5].Grade = 0;
                        try
                        {
                            Microsoft.Office.Interop.Excel.Chart chrt = null;
                            foreach (Microsoft.Office.Interop.Excel.Shape s in pivWS.Shapes)
                            {
                                if ((s.HasChart == Microsoft.Office.Core.MsoTriState.msoTrue))
                                {
                                    chrt = s.Chart;
                                    break;
                                }
                            }
                            if ((chrt.ChartType == Microsoft.Office.Interop.Excel.XlChartType.xlBarStacked))
                            {
                                if ((chrt.PivotLayout.PivotTable.Name 
                                            == ((Microsoft.Office.Interop.Excel.PivotTable)(pivWS.PivotTables(1))).Name))
                                {
                                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[(projectNumber - 1)].Tasks[5].Grade = 1;
                                }
                            }
                        }
                        catch
                        {
                        }
                    }
                    // Same recount as the earlier projects, here over the tasks graded from the
                    // two workbooks.
                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[(projectNumber - 1)].Grade = 0;
                    foreach (DynamicBinder.MOS2016_TASK task in DynamicBinder.Entries[StateHolder.ResultIndex].Projects[(projectNumber - 1)].Tasks)
                    {
                        if ((task.Grade > 0))
                        {
                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[(projectNumber - 1)].Grade = (DynamicBinder.Entries[StateHolder.ResultIndex].Projects[(projectNumber - 1)].Grade + 1);
                        }
                    }
                    break;
                // Project 5 adds only two keys to dataDict. Unlike the other cases, its sheet
                // search sits inside a try, so an AccessVersion outside those keys leaves all
                // three sheets null. Every task then throws inside its own try and stays at 0.
                case 5:
                    if ((myWB != null))
                    {
                        // Entries 0 to 2 name three sheets, and entry 2 is also the expected name
                        // of the chart's second series. Entry 3 is a style name, entry 4 the
                        // expected text in B8, and entry 5 the expected start of C8. Entries 1, 3,
                        // 4 and 5 are the same under both keys.
                        dataDict.Add(StringTable.Decode(36425), new object[] {
                                    StringTable.Decode(132415), 
                                    StringTable.Decode(369604), 
                                    StringTable.Decode(716463), 
                                    StringTable.Decode(716480), 
                                    StringTable.Decode(738625), 
                                    StringTable.Decode(57979)});
                        dataDict.Add(StringTable.Decode(17179), new object[] {
                                    StringTable.Decode(716586), 
                                    StringTable.Decode(369604), 
                                    StringTable.Decode(738632), 
                                    StringTable.Decode(716480), 
                                    StringTable.Decode(738625), 
                                    StringTable.Decode(57979)});
                        Microsoft.Office.Interop.Excel.Worksheet dataWS1 = null;
                        Microsoft.Office.Interop.Excel.Worksheet dataWS2 = null;
                        Microsoft.Office.Interop.Excel.Worksheet dataWS3 = null;
                        try
                        {
                        foreach (Microsoft.Office.Interop.Excel.Worksheet checkWS in myWB.Sheets)
                        {
                            if ((checkWS.Name == dataDict[StateHolder.AccessVersion][0].ToString()))
                            {
                                dataWS1 = checkWS;
                            }
                            if ((checkWS.Name == dataDict[StateHolder.AccessVersion][1].ToString()))
                            {
                                dataWS2 = checkWS;
                            }
                            if ((checkWS.Name == dataDict[StateHolder.AccessVersion][2].ToString()))
                            {
                                dataWS3 = checkWS;
                            }
                        }
                        }
                        catch
                        {
                        }
                        // Task 0: E2's formula on the first sheet, after one fixed substring is
                        // replaced with another, must equal a fixed string exactly.
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[(projectNumber - 1)].Tasks[0].Grade = 0;
                        try
                        {
                            if (((((Microsoft.Office.Interop.Excel.Range)(dataWS1.Cells[2, 5])).Formula).ToString().Replace(StringTable.Decode(92920), StringTable.Decode(17239)) 
                                        == StringTable.Decode(738649)))
                            {
                                DynamicBinder.Entries[StateHolder.ResultIndex].Projects[(projectNumber - 1)].Tasks[0].Grade = 1;
                            }
                        }
                        catch
                        {
                        }
                        // Task 1: B8's value as text must equal entry 4 exactly. An empty cell
                        // returns null, throws on ToString, and scores 0.
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[(projectNumber - 1)].Tasks[1].Grade = 0;
                        try
                        {
                            if ((((Microsoft.Office.Interop.Excel.Range)(dataWS1.Cells[8, 2])).get_Value(Type.Missing).ToString() 
                                        == dataDict[StateHolder.AccessVersion][4].ToString()))
                            {
                                DynamicBinder.Entries[StateHolder.ResultIndex].Projects[(projectNumber - 1)].Tasks[1].Grade = 1;
                            }
                        }
                        catch
                        {
                        }
                        // Task 2 looks up the workbook style named by entry 3; a missing style
                        // throws. The style's interior colour and font colour, as text, must equal
                        // fixed strings, and its number format must contain a fixed piece.
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[(projectNumber - 1)].Tasks[2].Grade = 0;
                        try
                        {
                            Microsoft.Office.Interop.Excel.Style cstyle = ((Microsoft.Office.Interop.Excel.Style)(myWB.Styles[dataDict[StateHolder.AccessVersion][3]]));
                            if ((((cstyle.Interior.Color).ToString() == StringTable.Decode(279416)) 
                                        && (cstyle.NumberFormat.ToString().Contains(StringTable.Decode(26328)) 
                                        && ((cstyle.Font.Color).ToString() == StringTable.Decode(351789)))))
                            {
                                DynamicBinder.Entries[StateHolder.ResultIndex].Projects[(projectNumber - 1)].Tasks[2].Grade = 1;
                            }
                        }
                        catch
                        {
                        }
                        // Task 3: I2's formula on the second sheet, after the same substring
                        // replacement used elsewhere in this case, must start with a fixed prefix.
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[(projectNumber - 1)].Tasks[3].Grade = 0;
                        try
                        {
                            if ((((Microsoft.Office.Interop.Excel.Range)(dataWS2.Cells[2, 9])).Formula).ToString().Replace(StringTable.Decode(92920), StringTable.Decode(17239)).StartsWith(StringTable.Decode(738682)))
                            {
                                DynamicBinder.Entries[StateHolder.ResultIndex].Projects[(projectNumber - 1)].Tasks[3].Grade = 1;
                            }
                        }
                        catch
                        {
                        }
                        // Task 4: C8 on the third sheet must start with entry 5 while C9 is empty,
                        // so that get_Value returns null. The sheet's first shape must also
                        // contain a chart.
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[(projectNumber - 1)].Tasks[4].Grade = 0;
                        try
                        {
                            if ((((Microsoft.Office.Interop.Excel.Range)(dataWS3.Cells[8, 3])).get_Value(Type.Missing).ToString().StartsWith(dataDict[StateHolder.AccessVersion][5].ToString()) 
                                        && ((((Microsoft.Office.Interop.Excel.Range)(dataWS3.Cells[9, 3])).get_Value(Type.Missing) == null) 
                                        && (dataWS3.Shapes.Item(1).HasChart == Microsoft.Office.Core.MsoTriState.msoTrue))))
                            {
                                DynamicBinder.Entries[StateHolder.ResultIndex].Projects[(projectNumber - 1)].Tasks[4].Grade = 1;
                            }
                        }
                        catch
                        {
                        }
                        // Task 5: the chart on the third sheet's first shape must have exactly two
                        // series, the first on the primary axis and the second on the secondary
                        // axis. The second series must be named entry 2, and the first series
                        // formula, after the substring replacement, must contain a fixed piece.
                        // SeriesCollection(2) is fetched before the count test, so a one-series
                        // chart throws and scores 0.
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[(projectNumber - 1)].Tasks[5].Grade = 0;
                        try
                        {
                            Microsoft.Office.Interop.Excel.Chart appc = ((Microsoft.Office.Interop.Excel.Chart)(dataWS3.Shapes.Item(1).Chart));
                            Microsoft.Office.Interop.Excel.Series firstSeries = ((Microsoft.Office.Interop.Excel.Series)(appc.SeriesCollection(1)));
                            Microsoft.Office.Interop.Excel.Series secondSeries = ((Microsoft.Office.Interop.Excel.Series)(appc.SeriesCollection(2)));
                            if (((((Microsoft.Office.Interop.Excel.SeriesCollection)(appc.SeriesCollection(Type.Missing))).Count == 2) 
                                        && ((firstSeries.AxisGroup == Microsoft.Office.Interop.Excel.XlAxisGroup.xlPrimary) 
                                        && ((secondSeries.AxisGroup == Microsoft.Office.Interop.Excel.XlAxisGroup.xlSecondary) 
                                        && ((secondSeries.Name == dataDict[StateHolder.AccessVersion][2].ToString()) 
                                        && firstSeries.Formula.ToString().Replace(StringTable.Decode(92920), StringTable.Decode(17239)).Contains(StringTable.Decode(738725)))))))
                            {
                                DynamicBinder.Entries[StateHolder.ResultIndex].Projects[(projectNumber - 1)].Tasks[5].Grade = 1;
                            }
                        }
                        catch
                        {
                        }
                    }
                    // Same recount as the earlier projects, over tasks 0 to 5.
                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[(projectNumber - 1)].Grade = 0;
                    foreach (DynamicBinder.MOS2016_TASK task in DynamicBinder.Entries[StateHolder.ResultIndex].Projects[(projectNumber - 1)].Tasks)
                    {
                        if ((task.Grade > 0))
                        {
                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[(projectNumber - 1)].Grade = (DynamicBinder.Entries[StateHolder.ResultIndex].Projects[(projectNumber - 1)].Grade + 1);
                        }
                    }
                    break;
            }
            // The return value carries no result; the outcome is in the grades written into
            // DynamicBinder.Entries above.
            return 0;
        }
    }
}
