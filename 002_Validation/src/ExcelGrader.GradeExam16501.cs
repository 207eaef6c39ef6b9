/*
 * Grades one of five Excel projects for the current result entry by inspecting a workbook through
 * Excel automation and writing pass or fail marks into Entries. The method looks first for an open
 * workbook whose full name contains TASK plus the project number, saves it and waits for the save
 * to settle, and otherwise opens a file from the working-files folder. A switch on the project
 * number then fills a table of expected strings, finds the needed worksheets by name and runs a
 * chain of checks, each setting one task grade to 0 and raising it to 1 only when every nested
 * condition holds. Most checks sit in an empty catch, so an automation error leaves that task at 0
 * and grading moves on. The project grade is then recounted from the task grades, and the method
 * itself returns 0.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Diagnostics;
using System.Security.Cryptography.X509Certificates;
using System.Security.Authentication.ExtendedProtection.Configuration;

using Microsoft.Office.Interop.PowerPoint;
using System.Threading;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Outlook;
using System.ComponentModel.Design.Serialization;
using Microsoft.Office.Interop.Word;
using System.Windows.Interop;
using System.Windows.Automation.Provider;
using System.Diagnostics.Tracing;
using System.Windows.Media.Media3D;
using System.Windows.Markup;

using Microsoft.Office.Interop.Access.Dao;
using Microsoft.Office.Interop.Access;
using Excel = Microsoft.Office.Interop.Excel;
using Office = Microsoft.Office.Core;
using System.Drawing;
using static Validation.DynamicBinder;

namespace Validation
{
    partial class ExcelGrader
    {
        /// <summary>
        /// Results are written into Entries[StateHolder.ResultIndex].Projects[projectNumber - 1],
        /// so projectNumber is 1-based and must be within that list. Cases 1 to 5 are handled; any
        /// other number skips the switch, writes no grades and still returns 0. The return value
        /// carries no result, so callers must read the grades from Entries.
        /// </summary>
        int GradeExam16501(int examNumber, int projectNumber)
        {
            // Stays null unless a matching open workbook is found; the null test further down
            // decides whether a file is opened from disk instead.
            Excel.Workbook wb = null;
            // Both arguments are passed by reference, and the null and Count checks that follow
            // guard the case where workbooks is still null after the call.
            AttachExcel(ref workbooks, ref excelApplication);
            if (workbooks != null)
            {
                if (workbooks.Count > 0)
                {
                    foreach (Excel.Workbook book in workbooks)
                    {
                        // Contains matches any substring of the full path, so for project 1 a path
                        // holding TASK12 also matches; because of the break, the first matching
                        // workbook in collection order wins.
                        if (book.FullName.Contains("TASK" + projectNumber.ToString()))
                        {
                            wb = book;
                            break;
                        }
                    }
                }
            }

            // With no matching workbook wb is null here, Save throws, and the empty catch lets
            // control reach the fallback that opens the file from disk.
            try
            {
                wb.Save();
                Stopwatch sw = new Stopwatch();
                sw.Start();
                // Polls Saved every 100 ms and gives up after 4000 ms, so the loop runs about 40
                // times at most before grading goes on whether or not the save has finished.
                while (wb.Saved == false && sw.ElapsedMilliseconds < 4000)
                {
                    MemoryCleaner.Refresh();
                    Thread.Sleep(100);
                }
                sw.Stop();
            }
            catch
            {
            }

            // Reached when no open workbook matched, or when one matched but was left null by the
            // search; the path is then built from the working-files folder.
            if (wb == null)
            {
                // For project 3 the folder is DatabasePath\WorkingFiles\OpenCase_3\, and the file
                // name comes from the project's stored Filename or falls back to Case_3.
                string bookPath = StateHolder.DatabasePath + "\\WorkingFiles\\OpenCase_" + projectNumber.ToString() + "\\";

                // An empty stored Filename selects the default name; for project 3 the result
                // would be ...\OpenCase_3\Case_3.xlsx, while Filename "Budget" gives
                // ...\OpenCase_3\Budget.xlsx.
                if (Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Filename != "")
                {
                    bookPath = bookPath + Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Filename + ".xlsx";
                }
                else
                {
                    bookPath = bookPath + "Case_" + projectNumber.ToString() + ".xlsx";
                }

                // If this also yields null, the wb != null guard in the chosen case skips every
                // check, and only the project grade recount below runs.
                wb = OpenWorkbook(bookPath);
            }

            // Maps a variant key to an array of expected names and values. Every lookup below
            // indexes it with StateHolder.AccessVersion, so that value decides which array a case
            // reads.
            Dictionary<string, Object[]> expected = new Dictionary<string, object[]>();

            switch (projectNumber)
            {
                // Project 1 grades seven tasks, indexes 0 to 6, against a data sheet and a pivot
                // sheet.
                case 1:
                    if (wb != null)
                    { 
                        // Each case refills the dictionary from empty; keys are unique within a
                        // case, so Add does not throw here.
                        expected.Add("test", new object[] {
                        "Product_Production",
                        "Sheet1",
                        "Table1",
                        "Cost",
                        "C1" });

                        expected.Add("formatted data", new object[] {
                        "OrderDate",
                        "Mar-2008",
                        "mm-yyyy",
                        "Total",
                        "Yr",
                         "Mix",
                         "0.0%",
                        "0.0",
                        "mmm-yyyy",
                        "Territory",
                        "y" });

                        expected.Add("chart color", new object[] {
                         "Sheet1",
                         "Graph_Data",
                        "RedForDown2016",
                        "IsGreen",
                        "Font Style",
                        "M2016_Title",
                         "Title",
                         "M2016_X-Title",
                         "X-Title",
                         "X-X-Title",
                         "M2016_Y-Title" });
                        // ws is the data sheet found by name, and wsPt is the sheet holding the
                        // pivot table; both stay null if nothing matches, and any check using a
                        // null sheet throws into its catch and scores 0.
                        Excel.Worksheet ws = null;
                        Excel.Worksheet wsPt = null;
                        foreach (Excel.Worksheet objWs in wb.Sheets)
                        {
                            // There is no break, so if several sheets match, the last matching
                            // sheet in workbook order is kept.
                            if (objWs.Name == expected[StateHolder.AccessVersion][0].ToString())
                            {
                                ws = objWs;
                            }
                            try
                            {
                                // A sheet qualifies by name or by having any pivot table; when the
                                // PivotTables call throws for a sheet, the catch just skips it for
                                // this test.
                                if (objWs.Name == expected[StateHolder.AccessVersion][1].ToString() || objWs.PivotTables().Count > 0)
                                {
                                    wsPt = objWs;
                                }
                            }
                            catch 
                            {
                            }
                        }

                        // Zero is written before the try, so a thrown exception anywhere in the
                        // check leaves the task failed instead of keeping a stale grade.
                        Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[0].Grade = 0;
                        try
                        {
                            // The first table on the sheet must have the expected name and its
                            // first sort field must be ascending on sheet column 1, which is
                            // column A. ListObjects and SortFields are 1-based collections.
                            if (ws.ListObjects.Count > 0 )
                            {
                                if (ws.ListObjects[1].Name == expected[StateHolder.AccessVersion][2].ToString())
                                {
                                    if (ws.ListObjects[1].Sort.SortFields[1].Order == Excel.XlSortOrder.xlAscending)
                                    {
                                        // Key.Column is the sheet column number of the sort key
                                        // range, not its position inside the table, so a table
                                        // starting in column B would not pass even if sorted on
                                        // its first column.
                                        if (ws.ListObjects[1].Sort.SortFields[1].Key.Column == 1)
                                        {
                                            Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[0].Grade = 1;
                                        }
                                    }
                                }
                            }
                        }
                        catch
                        {
                        }

                        Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[1].Grade = 0;
                        try
                        {
                            // Column 5 is E. Cells[1,1] is the header, which must equal index 10
                            // exactly. Cells[2,1] is the first data cell, its formula text must
                            // contain "/" and its prefix character must be an apostrophe, so a
                            // date stored as text passes the check.
                            Excel.Range myRange = (Excel.Range)ws.Columns[5, Type.Missing];
                            if (myRange.Cells[1, 1].Formula.ToString() == expected[StateHolder.AccessVersion][10].ToString())
                            {
                                if (myRange.Cells[2, 1].Formula.ToString().Contains("/"))
                                {
                                    if (myRange.Cells[2, 1].PrefixCharacter.ToString() == "'")
                                    {
                                        Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[1].Grade = 1;
                                    }
                                }
                            }
                        }
                        catch
                        {
                        }

                        // Checks cell D120; Contains lets a longer number format pass as long as
                        // it includes the expected text.
                        Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[2].Grade = 0;
                        try
                        {
                            if (ws.Cells[120, 4].NumberFormat.ToString().Contains(expected[StateHolder.AccessVersion][3].ToString()))
                            {
                                Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[2].Grade = 1;
                            }
                        }
                        catch
                        {
                        }

                        Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[3].Grade = 0;
                        try
                        {
                            // Styles is looked up by name, and a missing style throws into the
                            // catch. Size is compared as text, so the font size must read exactly
                            // 18 and the font name Arial.
                            if (wb.Styles[expected[StateHolder.AccessVersion][4].ToString()].Font.Size.ToString() == "18")
                            {
                                if (wb.Styles[expected[StateHolder.AccessVersion][4].ToString()].Font.Name.ToString() == "Arial")
                                {
                                    Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[3].Grade = 1;
                                }
                            }
                        }
                        catch
                        {
                        }

                        Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[4].Grade = 0;
                        try
                        {
                            // This task reads an application-level setting rather than anything in
                            // the workbook. The result therefore depends on the Excel instance
                            // held in excelApplication.
                            if (excelApplication.ShowDevTools)
                            {
                                Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[4].Grade = 1;
                            }
                        }
                        catch
                        {
                        }

                        // Requires the pivot sheet to carry the expected name, exactly one row
                        // field and exactly one data field whose name and function match, with the
                        // function being an average.
                        Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[5].Grade = 0;
                        try
                        {
                            
                            if (wsPt.Name == expected[StateHolder.AccessVersion][1].ToString())
                            {
                                if (wsPt.PivotTables(1).RowFields(1).Name == expected[StateHolder.AccessVersion][5].ToString())
                                {
                                    // Called with Type.Missing, RowFields returns the whole
                                    // collection, so Count counts every row field; a second row
                                    // field fails the task.
                                    if (wsPt.PivotTables(1).RowFields(Type.Missing).Count == 1)
                                    {
                                        if (wsPt.PivotTables(1).DataFields(1).Name == expected[StateHolder.AccessVersion][6].ToString())
                                        {
                                            if (wsPt.PivotTables(1).DataFields(Type.Missing).Count == 1)
                                            {
                                                if (wsPt.PivotTables(1).DataFields(1).Function == Excel.XlConsolidationFunction.xlAverage)
                                                {
                                                    Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[5].Grade = 1;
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

                        // Exactly two slicers must exist on the first pivot table, and each must
                        // carry either expected name, so both orders pass. The last test requires
                        // cell B7 to start with the expected text.
                        Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[6].Grade = 0;
                        try
                        {
                            if (wsPt.PivotTables(1).Slicers.Count == 2)
                            {
                                if (wsPt.PivotTables(1).Slicers[1].Name == expected[StateHolder.AccessVersion][7].ToString() || wsPt.PivotTables(1).Slicers[1].Name == expected[StateHolder.AccessVersion][8].ToString())
                                {
                                    if (wsPt.PivotTables(1).Slicers[2].Name == expected[StateHolder.AccessVersion][7].ToString() || wsPt.PivotTables(1).Slicers[2].Name == expected[StateHolder.AccessVersion][8].ToString())
                                    {
                                        // Value.ToString throws when B7 is empty, since Value is
                                        // then null, which ends the check with 0.
                                        if (wsPt.Cells[7, 2].Value.ToString().StartsWith(expected[StateHolder.AccessVersion][9].ToString()))
                                        {
                                            Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[6].Grade = 1;
                                        }
                                    }
                                }
                            }
                        }
                        catch
                        {
                        }                        
                    }
                    // Runs even when wb is null, so in that case the project grade is recounted
                    // from whatever task grades were already stored.
                    Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Grade = 0;

                    // Counts passing tasks instead of summing grades: with tasks 0, 2 and 5 at 1
                    // and the rest at 0, the project grade becomes 3.
                    foreach (var task in Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks)
                    {
                        if (task.Grade > 0)
                        {
                            Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Grade = Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Grade + 1;
                        }
                    }

                    break;
                // Project 2 grades seven tasks using up to four sheets: ws and std_ws found by
                // name, ptWs holding a pivot table, and fltWs found by a third name.
                case 2:
                    if (wb != null)
                    {                        
                        expected.Add("test", new object[] {
                        "Product_Production",
                        "Sheet1",
                        "Table4",
                        "Name",
                        "CubicCentimeters" });

                        expected.Add("formatted data", new object[] {
                        "Summing Difference",
                        "SummingDifference",
                        "Product Production",
                        "PBFlame",
                        "Range",
                        "Row Labels",
                        "Prod",
                        "mm-yyyy",
                        "Finance",
                        "Totalyear" });

                        expected.Add("chart color", new object[] {
                        "Sheet1",
                        "Sheet2",
                        "Table2",
                        "IsBuilding",
                        "C33",
                        "5",
                        "IsGreen",
                        "Font Style",
                        "M2016_Title",
                         "Title" });

                        Excel.Worksheet ws = null;
                        Excel.Worksheet std_ws = null;
                        Excel.Worksheet ptWs = null;
                        Excel.Worksheet fltWs = null;

                        foreach (Excel.Worksheet objWs in wb.Sheets)
                        {
                            if (objWs.Name == expected[StateHolder.AccessVersion][0].ToString())
                            {
                                ws = objWs;
                            }
                            if (objWs.Name == expected[StateHolder.AccessVersion][1].ToString())
                            {
                                std_ws = objWs;
                            }

                            try
                            {
                                // Type.Missing returns the whole PivotTables collection; the last
                                // sheet in order that has any pivot table becomes ptWs.
                                if (objWs.PivotTables(Type.Missing).Count > 0)
                                {
                                    ptWs = objWs;
                                }
                            }
                            catch
                            {
                            }
                            try
                            {
                                if (objWs.Name == expected[StateHolder.AccessVersion][2].ToString())
                                {
                                    fltWs = objWs;
                                }
                            }
                            catch
                            {
                            }
                        }

                        // Reads settings of the Excel application, not the workbook, so the result
                        // depends on the instance held in excelApplication. Both the iteration
                        // limit of 88 and the maximum change of 0.005 must match.
                        Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[0].Grade = 0;
                        try
                        {
                            if (excelApplication.MaxIterations == 88)
                            {
                                // MaxChange is compared by exact double equality, so only a value
                                // stored as exactly 0.005 passes.
                                if (excelApplication.MaxChange == 0.005)
                                {
                                    Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[0].Grade = 1;
                                }
                            }
                        }
                        catch
                        {
                        }

                        Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[1].Grade = 0;
                        try
                        {
                            // Cell B50 must carry a number format whose text is exactly Summing
                            // Difference; any extra characters fail the task.
                            if (ws.Cells[50, 2].NumberFormat.ToString() == "Summing Difference")
                            {
                                Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[1].Grade = 1;
                            }
                        }
                        catch
                        {
                        }
                        
                        Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[2].Grade = 0;
                        try
                        {
                            // FilterMode is true only while a filter is applied. The eighth filter
                            // of the first table, which is its eighth column, must be on and have
                            // criteria text exactly =PBFlame.
                            if (std_ws.ListObjects[1].AutoFilter.FilterMode == true)
                            {
                                if (std_ws.ListObjects[1].AutoFilter.Filters[8].On == true)
                                {
                                    if (std_ws.ListObjects[1].AutoFilter.Filters[8].Criteria1.ToString() == "=PBFlame")
                                    {
                                        Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[2].Grade = 1;
                                    }
                                }
                            }
                        }
                        catch
                        {
                        }

                        Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[3].Grade = 0;
                        try
                        {
                            // The fifth table column must have the expected header, and cell E10
                            // must hold a formula starting with the expected text.
                            if (ws.ListObjects[1].ListColumns[5].Name == expected[StateHolder.AccessVersion][3].ToString())
                            {
                                if (ws.Cells[10,5].Formula.ToString().StartsWith(expected[StateHolder.AccessVersion][4].ToString()))
                                {
                                    Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[3].Grade = 1;
                                }
                            }
                        }
                        catch
                        {
                        }

                        Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[4].Grade = 0;
                        try
                        {                            
                            // At least six table columns are required, and the last two are then
                            // read in row 15 by sheet column number: with 8 table columns the
                            // cells are G15 and H15. This lines up with the table only when it
                            // starts in column A.
                            if (fltWs.ListObjects[1].ListColumns.Count >= 6)
                            {
                                int columnCount = fltWs.ListObjects[1].ListColumns.Count;
                                if(fltWs.Cells[15, columnCount - 1].Formula.ToString() == expected[StateHolder.AccessVersion][5].ToString())
                                {
                                    if (fltWs.Cells[15, columnCount].Formula.ToString() == expected[StateHolder.AccessVersion][6].ToString())
                                    {
                                        Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[4].Grade = 1;
                                    }
                                }
                            }
                        }
                        catch
                        {
                        }

                        Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[5].Grade = 0;
                        try
                        {
                            // Same pattern as project 1's pivot check, except the data field name
                            // only needs to start with the expected text and its function must be
                            // a count.
                            if (ptWs.PivotTables(1).RowFields(1).Name == expected[StateHolder.AccessVersion][7].ToString())
                            {
                                if (ptWs.PivotTables(1).RowFields(Type.Missing).Count == 1)
                                {
                                    if (ptWs.PivotTables(1).DataFields(1).Name.StartsWith(expected[StateHolder.AccessVersion][8].ToString()))
                                    {
                                        if (ptWs.PivotTables(1).DataFields(Type.Missing).Count == 1)
                                        { 
                                            if (ptWs.PivotTables(1).DataFields(1).Function == Excel.XlConsolidationFunction.xlCount)
                                            {
                                                Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[5].Grade = 1;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        catch
                        {
                        }

                        Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[6].Grade = 0;
                        try
                        {
                            // Fetching the first pivot table throws when ptWs has none, which ends
                            // this check with 0 before the chart is read.
                            Excel.PivotTable pt = ptWs.PivotTables(1);
                            // The first shape on the pivot sheet must be a chart; reading Chart
                            // from another shape type throws into the catch.
                            Excel.Chart ch = ptWs.Shapes.Item(1).Chart;
                            // The chart's first pivot data field must use outline layout, its data
                            // range must be two rows tall, and its top-left cell value must equal
                            // the expected text.
                            if (ch.PivotLayout.DataFields(Type.Missing).Item(1).LayoutForm == Excel.XlLayoutFormType.xlOutline)
                            {
                                if (ch.PivotLayout.DataFields(Type.Missing).Item(1).DataRange.Rows.Count == 2)
                                {
                                    if (ch.PivotLayout.DataFields(Type.Missing).Item(1).DataRange.Cells[1, 1].Value2.ToString() == expected[StateHolder.AccessVersion][9].ToString())
                                    {
                                        Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[6].Grade = 1;
                                    }
                                }
                            }
                        }
                        catch
                        {
                        }
                    }
                    // Same recount as project 1: the project grade equals the number of tasks
                    // whose grade is above 0.
                    Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Grade = 0;

                    foreach (var task in Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks)
                    {
                        if (task.Grade > 0)
                        {
                            Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Grade = Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Grade + 1;
                        }
                    }
                    break;
                // Project 3 grades six tasks, indexes 0 to 5, on two sheets found by name.
                case 3:
                    if (wb != null)
                    {
                        expected.Add("test", new object[] {
                        "Product_Production",
                        "Sheet1",
                        "Table4",
                        "Name",
                        "CubicCentimeters" });

                        expected.Add("formatted data", new object[] {
                        "Summing Difference",
                        "SummingDifference",
                        "Product Production",
                        "PBFlame",
                        "Range",
                        "Row Labels",
                        "Prod",
                        "Total",
                         "Mix",
                         "0.0%",
                        "0.0" });

                        expected.Add("chart color", new object[] {
                         "Mix",
                        "ProdType",
                        "IsPink",
                        "Row Labels",
                        "Logarithmic",
                        "Order",
                        "Title",
                        "Sheet2",
                        "Trend",
                        "IsBuilding",
                        "C33" });

                        Excel.Worksheet ws1 = null;
                        Excel.Worksheet ws2 = null;
                        foreach (Excel.Worksheet objWs in wb.Sheets)
                        {
                            if (objWs.Name == expected[StateHolder.AccessVersion][0].ToString())
                            {
                                ws1 = objWs;
                            }
                            if (objWs.Name == expected[StateHolder.AccessVersion][1].ToString())
                            {
                                ws2 = objWs;
                            }
                        }

                        Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[0].Grade = 0;
                        try
                        {
                            // Cell B3 must hold exactly the expected formula text, and its
                            // displayed value must equal the expected value text.
                            if (ws1.Cells[3, 2].Formula.ToString() == expected[StateHolder.AccessVersion][2].ToString() )
                            {
                                if (ws1.Cells[3, 2].Value.ToString() == expected[StateHolder.AccessVersion][3].ToString())
                                {
                                    Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[0].Grade = 1;
                                }
                            }
                        }
                        catch
                        {
                        }

                        Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[1].Grade = 0;
                        try
                        {
                            // Checks a diagonal of four cells, I3, J4, K5 and L6, each of whose
                            // values must start with its own expected text; an empty cell throws
                            // into the catch.
                            if (ws1.Cells[3, 9].Value.ToString().StartsWith(expected[StateHolder.AccessVersion][4].ToString()))
                            {
                                if (ws1.Cells[4, 10].Value.ToString().StartsWith(expected[StateHolder.AccessVersion][5].ToString()))
                                {
                                    if (ws1.Cells[5, 11].Value.ToString().StartsWith(expected[StateHolder.AccessVersion][6].ToString()))
                                    {
                                        if (ws1.Cells[6, 12].Value.ToString().StartsWith(expected[StateHolder.AccessVersion][7].ToString()))
                                        {
                                            Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[1].Grade = 1;
                                        }
                                    }
                                }
                            }
                        }
                        catch
                        {
                        }
                        
                        Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[2].Grade = 0;
                        try
                        {
                            // The first format condition on C24 must be a gradient data bar whose
                            // bar color index reads 44. A cell with no format condition throws on
                            // the index and scores 0.
                            if (ws1.Cells[24,3].FormatConditions[1].BarFillType == Microsoft.Office.Interop.Excel.XlDataBarFillType.xlDataBarFillGradient)
                            { 
                                if (ws1.Cells[24, 3].FormatConditions[1].BarColor.ColorIndex.ToString() == "44")
                                {
                                    Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[2].Grade = 1;

                                }
                            }
                        }
                        catch
                        {
                        }

                        Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[3].Grade = 0;
                        try
                        {
                            // G24 must hold a whole number; it is offset by 2 to give a row. With
                            // G24 = 5 the row is 7, so D7 is compared with I24. A value such as
                            // 5.5 makes int.Parse throw, which fails the task.
                            int row = int.Parse(ws2.Cells[24, 7].Value.ToString()) + 2;
                            if (ws2.Cells[row, 4].Value.ToString() == ws2.Cells[24, 9].Value.ToString() )
                            {
                                // The formula in H24 must contain both the expected text and the
                                // word MaxIterations.
                                if (ws2.Cells[24, 8].Formula.ToString().Contains(expected[StateHolder.AccessVersion][8].ToString()))
                                {
                                    if (ws2.Cells[24, 8].Formula.ToString().Contains("MaxIterations"))
                                    {
                                        Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[3].Grade = 1;
                                    }
                                }
                            }
                        }
                        catch
                        {
                        }
                        
                        Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[4].Grade = 0;
                        try
                        {
                            // Another application-level setting, read from excelApplication, not
                            // from the workbook being graded.
                            if (excelApplication.ErrorCheckingOptions.EmptyCellReferences == true)
                            {
                                Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[4].Grade = 1;
                            }
                        }
                        catch
                        {
                        }

                        Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[5].Grade = 0;
                        try
                        {                           
                            // The first shape on ws1 must be a chart with exactly two series, both
                            // line charts, series 1 on the primary axis and series 2 on the
                            // secondary axis.
                            Excel.Chart ch = ws1.Shapes.Item(1).Chart;
                            if (ch.SeriesCollection().Count == 2)
                            {
                                if (ch.SeriesCollection().Item(1).ChartType == Excel.XlChartType.xlLine)
                                {
                                    if (ch.SeriesCollection().Item(2).ChartType == Excel.XlChartType.xlLine)
                                    {
                                        if (ch.SeriesCollection().Item(2).AxisGroup == Excel.XlAxisGroup.xlSecondary)
                                        {
                                            if (ch.SeriesCollection().Item(1).AxisGroup == Excel.XlAxisGroup.xlPrimary)
                                            {
                                                // Dollar signs are removed from both sides before
                                                // comparing, so an absolute reference such as $B$2
                                                // matches a relative B2 in the series formula.
                                                if (ch.SeriesCollection().Item(2).Formula.ToString().Replace("$", String.Empty) == expected[StateHolder.AccessVersion][9].ToString().Replace("$", String.Empty))
                                                {
                                                    if (ch.SeriesCollection().Item(1).Formula.ToString().Replace("$", String.Empty) == expected[StateHolder.AccessVersion][10].ToString().Replace("$", String.Empty))
                                                    {
                                                        Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[5].Grade = 1;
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
                    }
                    // Same recount: each task with a positive grade adds one to the project grade.
                    Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Grade = 0;

                    foreach (var task in Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks)
                    {
                        if (task.Grade > 0)
                        {
                            Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Grade = Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Grade + 1;
                        }
                    }

                    break;
                // Project 4 grades six tasks; it may unprotect the workbook structure before
                // reading sheets and protect it again in the last task.
                case 4:
                    if (wb != null)
                    {
                        expected.Add("test", new object[] {
                        "Product_Production",
                        "Sheet1",
                        "Sheet2",
                        "Sheet3",
                        "start_3.12" });

                        expected.Add("formatted data", new object[] {
                          "TECOG",
                         "First Half",
                          "Sales cost",
                         "Prod",
                          "mmm-yyyy",
                          "Yr",
                          "Profit DP",
                         "y-axis" });

                        expected.Add("chart color", new object[] {
                        "Mix",
                        "ProdType",
                        "Bikes",
                        "Sheet1",
                        "Table6",
                        "Axis",
                        "Name",
                        "Product" });

                        Excel.Worksheet ws1 = null;
                        Excel.Worksheet ws2 = null;
                        Excel.Worksheet ws3 = null;
                        // Records whether the structure was protected on entry, so the last task
                        // can tell a workbook that started protected apart from one that never
                        // was.
                        Boolean isProtected = false;
                        if (wb.ProtectStructure == true)
                        {
                            isProtected = true;
                            // If the password is wrong, Unprotect throws. The error is ignored
                            // and the structure stays protected, so the final task scores 0.
                            try
                            {
                                // The password comes from the expected array; the sheet search
                                // below runs after this call whether or not it succeeded.
                                wb.Unprotect(expected[StateHolder.AccessVersion][0].ToString());
                            }
                            catch
                            {
                            }
                        }

                        foreach (Excel.Worksheet objWs in wb.Sheets)
                        {
                            if (objWs.Name == expected[StateHolder.AccessVersion][1].ToString())
                            {
                                ws1 = objWs;
                            }
                            if (objWs.Name == expected[StateHolder.AccessVersion][2].ToString())
                            {
                                ws2 = objWs;
                            }
                            if (objWs.Name == expected[StateHolder.AccessVersion][3].ToString())
                            {
                                ws3 = objWs;
                            }
                        }

                        // This check has no try, so an exception from File.Exists or the path
                        // build would leave the method. It passes when the template file exists
                        // under OutputFolder: a name of Report gives
                        // OutputFolder\ExcelTemplates\Report.xltx.
                        Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[0].Grade = 0;
                        if (File.Exists(StateHolder.OutputFolder + "\\ExcelTemplates\\" + expected[StateHolder.AccessVersion][4].ToString() + ".xltx"))
                        {
                            Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[0].Grade = 1;
                        }

                        Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[1].Grade = 0;
                        try
                        {
                            // Activating the sheet comes before selecting the shape, since Excel
                            // selects only on the active sheet; this changes the active sheet of
                            // the graded workbook.
                            ws2.Activate();
                            ws2.Shapes.Item(1).Select();
                            // The first shape must be a spinner form control linked to B27, in
                            // either absolute or relative form, with a minimum of 0.
                            if (ws2.Shapes.Item(1).FormControlType == Excel.XlFormControl.xlSpinner)
                            {
                                if (ws2.Shapes.Item(1).ControlFormat.LinkedCell == "$B$27" || ws2.Shapes.Item(1).ControlFormat.LinkedCell == "B27")
                                {
                                    if (ws2.Shapes.Item(1).ControlFormat.Min == 0)
                                    { 
                                        Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[1].Grade = 1;
                                    }
                                }
                            }
                        }
                        catch
                        {
                        }

                        Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[2].Grade = 0;
                        try
                        {
                            // ListRows counts data rows only, so the first table must have exactly
                            // 13 rows below its header, and its first column header must equal the
                            // expected text.
                            if (ws3.ListObjects[1].ListRows.Count == 13)
                            {
                                if (ws3.ListObjects[1].ListColumns.Count >= 1)
                                {
                                    if (ws3.ListObjects[1].ListColumns[1].Name == expected[StateHolder.AccessVersion][5].ToString())
                                    {
                                        Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[2].Grade = 1;
                                    }
                                }
                            }
                        }
                        catch
                        {
                        }

                        Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[3].Grade = 0;
                        try
                        {
                           
                            // Apostrophes are removed before the comparison, so a quoted sheet
                            // reference such as 'Sheet 1'!A1 is compared as Sheet 1!A1 against the
                            // expected start of the formula in O11.
                            if (ws1.Cells[11, 15].Formula.ToString().Replace("'", String.Empty).StartsWith(expected[StateHolder.AccessVersion][6].ToString()))
                            {
                                Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[3].Grade = 1;
                            }
                        }
                        catch
                        {
                        }
                        Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[4].Grade = 0;
                        try
                        {
                            // Fetching the first pivot table throws when ws1 has none; the chart
                            // is read from the second shape on the sheet, not the first.
                            Excel.PivotTable pt = ws1.PivotTables(1);
                            Excel.Chart ch = ws1.Shapes.Item(2).Chart;
                            if (ch.ChartType == Excel.XlChartType.xlPie)
                            {
                                // The pie chart's pivot data range must be five rows tall, and its
                                // first cell value must start with the expected text.
                                if (ch.PivotLayout.DataFields(Type.Missing).Item(1).DataRange.Rows.Count == 5)
                                {
                                    if (ch.PivotLayout.DataFields(Type.Missing).Item(1).DataRange.Cells[1, 1].Value2.ToString().StartsWith(expected[StateHolder.AccessVersion][7].ToString()))
                                    {
                                        Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[4].Grade = 1;
                                    }
                                }
                            }
                        }
                        catch
                        {
                        }

                        Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[5].Grade = 0;
                        try
                        {
                            // Passes only when the structure was protected on entry and the
                            // unprotect above succeeded. The grade is written before Protect runs,
                            // so an error while protecting again still leaves the task at 1.
                            if (wb.ProtectStructure == false && isProtected == true)
                            {
                                Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[5].Grade = 1;

                                // Protects the structure again with the same password; the second
                                // argument turns on structure protection. When the workbook was
                                // never protected, nothing here protects it.
                                wb.Protect(expected[StateHolder.AccessVersion][0].ToString(), true);
                            }
                        }
                        catch
                        {
                        }                        
                    }
                    // Same recount of passing tasks into the project grade.
                    Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Grade = 0;

                    foreach (var task in Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks)
                    {
                        if (task.Grade > 0)
                        {
                            Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Grade = Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Grade + 1;
                        }
                    }
                    break;
                // Project 5 grades six tasks on three sheets found by name; its dictionary has no
                // test key, so that variant finds no array.
                case 5:
                    if (wb != null)
                    {
                        expected.Add("formatted data", new object[] {
                          "TECOG",
                          "Yr",
                           "mmm-y",
                         "Mix",
                          "Grade",
                          "Year",
                         "Prod",
                          "PO-00001",
                          "y" });

                        expected.Add("chart color", new object[] {
                        "Mix",
                        "ProdType",
                        "Black",
                        "Sheet1",
                        "Table6",
                        "Date",
                        "Name",
                        "Product",
                        "IsPink" });

                        Excel.Worksheet ws1 = null;
                        Excel.Worksheet ws2 = null;
                        Excel.Worksheet ws3 = null;

                        foreach (Excel.Worksheet objWs in wb.Sheets)
                        {
                            if (objWs.Name == expected[StateHolder.AccessVersion][0].ToString())
                            {
                                ws1 = objWs;
                            }
                            if (objWs.Name == expected[StateHolder.AccessVersion][1].ToString())
                            {
                                ws2 = objWs;
                            }
                            if (objWs.Name == expected[StateHolder.AccessVersion][2].ToString())
                            {
                                ws3 = objWs;
                            }
                        }

                        Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[0].Grade = 0;
                        // The same template existence check as project 4, without a try, using
                        // index 3 of the expected array as the file name.
                        if (File.Exists(StateHolder.OutputFolder + "\\ExcelTemplates\\" + expected[StateHolder.AccessVersion][3].ToString() + ".xltx"))
                        {
                            Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[0].Grade = 1;
                        }

                        Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[1].Grade = 0;
                        try
                        {
                            // Cell B8 value must equal the expected text exactly; an empty cell
                            // throws and scores 0.
                            if (ws1.Cells[8, 2].Value.ToString() == expected[StateHolder.AccessVersion][4].ToString())
                            {
                                Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[1].Grade = 1;
                            }
                        }
                        catch
                        {
                        }

                        Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[2].Grade = 0;
                        try
                        {                            
                            // Cell C9 on ws3 must start with the expected text, and the first
                            // shape on that sheet must report that it holds a chart.
                            if (ws3.Cells[9, 3].Value.ToString().StartsWith(expected[StateHolder.AccessVersion][5].ToString()))
                            {
                                if (ws3.Shapes.Item(1).HasChart == Microsoft.Office.Core.MsoTriState.msoTrue)
                                {
                                    Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[2].Grade = 1;
                                }
                            }
                        }
                        catch
                        {
                        }

                        Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[3].Grade = 0;
                        try
                        {
                            // E2's formula with apostrophes removed must equal one of two accepted
                            // texts, so either form of the answer passes.
                            if (ws1.Cells[2, 5].Formula.ToString().Replace("'", String.Empty) == expected[StateHolder.AccessVersion][6].ToString() || ws1.Cells[2, 5].Formula.ToString().Replace("'", String.Empty) == expected[StateHolder.AccessVersion][7].ToString() )
                            {
                                Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[3].Grade = 1;
                            }
                        }
                        catch
                        {
                        }
                        
                        Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[4].Grade = 0;
                        try
                        {
                            // Fetching the first pivot table throws when ws2 has none; the chart
                            // must be the first shape, its pivot data range three rows tall, and
                            // its first cell equal to the expected text.
                            Excel.PivotTable pt = ws2.PivotTables(1);
                            Excel.Chart ch = ws2.Shapes.Item(1).Chart;
                            if (ch.PivotLayout.DataFields(Type.Missing).Item(1).DataRange.Rows.Count == 3)
                            {
                                if (ch.PivotLayout.DataFields(Type.Missing).Item(1).DataRange.Cells[1, 1].Value2.ToString() == expected[StateHolder.AccessVersion][8].ToString())
                                {
                                    Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[4].Grade = 1;
                                }
                            }
                        }
                        catch
                        {
                        }

                        Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[5].Grade = 0;
                        try
                        {
                            // Reads the first series of the chart in the first shape; its first
                            // trendline must be polynomial of order 2 with a forward period of 1.
                            Excel.Series ser = ws2.Shapes.Item(1).Chart.SeriesCollection(1);
                            if (ser.Trendlines(1).Type == Excel.XlTrendlineType.xlPolynomial)
                            {
                                if (ser.Trendlines(1).Forward2 == 1)
                                {
                                    if (ser.Trendlines(1).Order == 2)
                                    {
                                        Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[5].Grade = 1;
                                    }
                                }
                            }
                        }
                        catch
                        {
                        }
                    }
                    // Same recount: the project grade becomes the count of tasks with a grade
                    // above 0.
                    Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Grade = 0;

                    foreach (var task in Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks)
                    {
                        if (task.Grade > 0)
                        {
                            Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Grade = Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Grade + 1;
                        }
                    }
                    break;
            }            
            // Always 0, whatever was graded; all results live in Entries.
            return 0;
        }
    }
}
