/*
 * Scores one task by checking how the first pivot table on the first worksheet of the open Excel
 * application is laid out, then passes the score to ResultReporter.Report.
 * StateHolder.AccessVersion and the four ExtendedCheck flags pick one of six expected layouts.
 * Each layout is a chain of nested comparisons, and the score is raised only when every check in
 * the chain passes. Each expected value comes from StringTable.Decode, so what is being matched
 * lives in that table and not here. The branches exclude each other and each adds at most one
 * point, so the score ends as 0 or 1.
 */
using System;

namespace Validation
{
    partial class WorkbookValidator
    {
        /// <summary>
        /// Returns 1 only when the workbook checks pass and ResultReporter.Report returns true for
        /// this task; otherwise it returns 0. There is no try/catch, so any exception raised by the
        /// Excel interop calls, such as asking for a pivot table or field index that is not there,
        /// goes to the caller.
        /// </summary>
        public static int ValidatePivotLayout(int taskIndex)  
        {
            // Each branch below can add only one point, so this stays at 0 or 1.
            int score = 0;
            // With no workbooks open, the method skips reporting entirely and returns 0.
            if (ExcelHost.Application2.Workbooks.Count > 0)  
            {
                // The active workbook is required before any pivot table is read. A null here also
                // means Report is not called.
                if (ExcelHost.ActiveWorkbook != null)  
                {
                    // The first split is on the stored version value. Each version branch compares
                    // against its own set of decoded strings, so moving a check between branches
                    // changes which workbooks can pass.
                    if (StateHolder.AccessVersion == StringTable.Decode(1986))  
                    {
                        // In both version branches, any set flag selects a layout with two column
                        // fields and one row field. When no flag is set, the layout has one column
                        // field and two row fields.
                        if (ExtendedCheckOne || ExtendedCheckTwo || ExtendedCheckThree || ExtendedCheckFour)   
                        {
                            // Worksheets and PivotTables use 1-based interop indexes, so this
                            // reads the first pivot table on the first sheet. Every check in this
                            // chain fetches that object again instead of keeping it in a local.
                            if (((Microsoft.Office.Interop.Excel.PivotTable)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.Application2.Worksheets[1]).PivotTables(1)).SourceData.ToString() == StringTable.Decode(364992))  
                            {
                                // The pivot table name is passed through MaintenanceRunner.Left
                                // with 22 and compared to a decoded string, so only that part of
                                // the name counts.
                                if (MaintenanceRunner.Left(((Microsoft.Office.Interop.Excel.PivotTable)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.Application2.Worksheets[1]).PivotTables(1)).Name.ToString(), 22) == StringTable.Decode(365027)) 
                                {
                                    // The first column field's name must match exactly, since
                                    // string == is ordinal and case-sensitive.
                                    if (((Microsoft.Office.Interop.Excel.PivotField)((Microsoft.Office.Interop.Excel.PivotTable)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.Application2.Worksheets[1]).PivotTables(1)).get_ColumnFields(1)).Name.ToString() == StringTable.Decode(353002)) 
                                    {
                                        // The second column field is also required. If the pivot
                                        // has only one column field, this interop call fails
                                        // rather than comparing false.
                                        if (((Microsoft.Office.Interop.Excel.PivotField)((Microsoft.Office.Interop.Excel.PivotTable)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.Application2.Worksheets[1]).PivotTables(1)).get_ColumnFields(2)).Name.ToString() == StringTable.Decode(365072)) 
                                        {
                                            // Only the first row field is checked in this layout.
                                            if (((Microsoft.Office.Interop.Excel.PivotField)((Microsoft.Office.Interop.Excel.PivotTable)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.Application2.Worksheets[1]).PivotTables(1)).get_RowFields(1)).Name.ToString() == StringTable.Decode(222125))  
                                            {
                                                // Two names are accepted for the first data field.
                                                // The second is compared after lower-casing both
                                                // sides, so any casing of it passes, while the first
                                                // must match exactly.
                                                if (((Microsoft.Office.Interop.Excel.PivotField)((Microsoft.Office.Interop.Excel.PivotTable)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.Application2.Worksheets[1]).PivotTables(1)).get_DataFields(1)).Name.ToString() == StringTable.Decode(365083) || ((Microsoft.Office.Interop.Excel.PivotField)((Microsoft.Office.Interop.Excel.PivotTable)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.Application2.Worksheets[1]).PivotTables(1)).get_DataFields(1)).Name.ToString().ToLower() == StringTable.Decode(365116).ToLower()) 
                                                {
                                                    // Either of two exact names is accepted for the
                                                    // second data field. Data field order matters here,
                                                    // because each position has its own accepted names.
                                                    if (((Microsoft.Office.Interop.Excel.PivotField)((Microsoft.Office.Interop.Excel.PivotTable)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.Application2.Worksheets[1]).PivotTables(1)).get_DataFields(2)).Name.ToString() == StringTable.Decode(365159) || ((Microsoft.Office.Interop.Excel.PivotField)((Microsoft.Office.Interop.Excel.PivotTable)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.Application2.Worksheets[1]).PivotTables(1)).get_DataFields(2)).Name.ToString() == StringTable.Decode(365202))  
                                                    {
                                                        // Reached only when every comparison above holds,
                                                        // which gives the single point for this layout.
                                                        score++;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        else if (((Microsoft.Office.Interop.Excel.PivotTable)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.Application2.Worksheets[1]).PivotTables(1)).SourceData.ToString() == StringTable.Decode(364992))                         
                        {
                            // With no flag set, the same source and name checks as the flagged
                            // chain apply, but the fields checked afterward differ.
                            if (MaintenanceRunner.Left(((Microsoft.Office.Interop.Excel.PivotTable)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.Application2.Worksheets[1]).PivotTables(1)).Name.ToString(), 22) == StringTable.Decode(365027)) 
                            {
                                // In this layout only one column field is checked, and the second
                                // position is checked on the row axis instead.
                                if (((Microsoft.Office.Interop.Excel.PivotField)((Microsoft.Office.Interop.Excel.PivotTable)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.Application2.Worksheets[1]).PivotTables(1)).get_ColumnFields(1)).Name.ToString() == StringTable.Decode(353002)) 
                                {
                                    if (((Microsoft.Office.Interop.Excel.PivotField)((Microsoft.Office.Interop.Excel.PivotTable)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.Application2.Worksheets[1]).PivotTables(1)).get_RowFields(1)).Name.ToString() == StringTable.Decode(222125)) 
                                    {
                                        // The second row field is checked here in place of a
                                        // second column field.
                                        if (((Microsoft.Office.Interop.Excel.PivotField)((Microsoft.Office.Interop.Excel.PivotTable)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.Application2.Worksheets[1]).PivotTables(1)).get_RowFields(2)).Name.ToString() == StringTable.Decode(365237)) 
                                        {
                                            // Unlike the flagged chain, only one exact name is
                                            // accepted for the first data field, with no
                                            // case-insensitive alternative.
                                            if (((Microsoft.Office.Interop.Excel.PivotField)((Microsoft.Office.Interop.Excel.PivotTable)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.Application2.Worksheets[1]).PivotTables(1)).get_DataFields(1)).Name.ToString() == StringTable.Decode(365083)) 
                                            {
                                                // The second data field accepts the same two names
                                                // as in the flagged chain.
                                                if (((Microsoft.Office.Interop.Excel.PivotField)((Microsoft.Office.Interop.Excel.PivotTable)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.Application2.Worksheets[1]).PivotTables(1)).get_DataFields(2)).Name.ToString() == StringTable.Decode(365159) || ((Microsoft.Office.Interop.Excel.PivotField)((Microsoft.Office.Interop.Excel.PivotTable)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.Application2.Worksheets[1]).PivotTables(1)).get_DataFields(2)).Name.ToString() == StringTable.Decode(365202)) 
                                                {
                                                    score++;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else if (StateHolder.AccessVersion == StringTable.Decode(17179))  
                    {
                        // This version branch uses the same flag split: any flag selects two
                        // column fields, and no flag selects two row fields.
                        if (ExtendedCheckOne || ExtendedCheckTwo || ExtendedCheckThree || ExtendedCheckFour)   
                        {
                            // Only this chain keeps the pivot table in a local, so every check
                            // below reads the same object.
                            Microsoft.Office.Interop.Excel.PivotTable pivotTable = (Microsoft.Office.Interop.Excel.PivotTable)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.Application2.Worksheets[1]).PivotTables(1);
                            // Two decoded source strings are accepted here, while the other chains
                            // accept one.
                            if (pivotTable.SourceData.ToString() == StringTable.Decode(365254) || pivotTable.SourceData.ToString() == StringTable.Decode(365293))  
                            {
                                // The name only has to start with the decoded string, so any
                                // suffix passes.
                                if (pivotTable.Name.ToString().StartsWith(StringTable.Decode(365332))) 
                                {
                                    // Equals on strings is ordinal and case-sensitive, the same as
                                    // the == comparisons used elsewhere.
                                    if (((Microsoft.Office.Interop.Excel.PivotField)pivotTable.get_ColumnFields(1)).Name.Equals(StringTable.Decode(353030))) 
                                    {
                                        if (((Microsoft.Office.Interop.Excel.PivotField)pivotTable.get_ColumnFields(2)).Name.Equals(StringTable.Decode(365353))) 
                                        {
                                            if (((Microsoft.Office.Interop.Excel.PivotField)pivotTable.get_RowFields(1)).Name.Equals(StringTable.Decode(151622))) 
                                            {
                                                // The two expected data field names may appear in
                                                // either order. This line accepts them in one order,
                                                // and the else-if below accepts them swapped. Any
                                                // other pair scores nothing.
                                                if (((Microsoft.Office.Interop.Excel.PivotField)pivotTable.get_DataFields(1)).Name.Equals(StringTable.Decode(365364)) && ((Microsoft.Office.Interop.Excel.PivotField)pivotTable.get_DataFields(2)).Name.Equals(StringTable.Decode(365397))) 
                                                {
                                                    score++;
                                                }
                                                else if (((Microsoft.Office.Interop.Excel.PivotField)pivotTable.get_DataFields(2)).Name.Equals(StringTable.Decode(365364))) 
                                                {
                                                    // Swapped order: the second data field matched the
                                                    // first expected name, so the first data field must
                                                    // hold the second expected name.
                                                    if (((Microsoft.Office.Interop.Excel.PivotField)pivotTable.get_DataFields(1)).Name.Equals(StringTable.Decode(365397))) 
                                                    {
                                                        score++;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        else if (((Microsoft.Office.Interop.Excel.PivotTable)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.Application2.Worksheets[1]).PivotTables(1)).SourceData.ToString() == StringTable.Decode(365428)) 
                        {
                            // Same shape as the unflagged chain of the first version branch, but
                            // with other decoded strings, and MaintenanceRunner.Left is called
                            // with 10 instead of 22.
                            if (MaintenanceRunner.Left(((Microsoft.Office.Interop.Excel.PivotTable)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.Application2.Worksheets[1]).PivotTables(1)).Name.ToString(), 10) == StringTable.Decode(365332)) 
                            {
                                // One column field, followed by two row fields below.
                                if (((Microsoft.Office.Interop.Excel.PivotField)((Microsoft.Office.Interop.Excel.PivotTable)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.Application2.Worksheets[1]).PivotTables(1)).get_ColumnFields(1)).Name.ToString() == StringTable.Decode(352916)) 
                                {
                                    if (((Microsoft.Office.Interop.Excel.PivotField)((Microsoft.Office.Interop.Excel.PivotTable)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.Application2.Worksheets[1]).PivotTables(1)).get_RowFields(1)).Name.ToString() == StringTable.Decode(340411)) 
                                    {
                                        // The second row field must match, which confirms the
                                        // two-row-field layout.
                                        if (((Microsoft.Office.Interop.Excel.PivotField)((Microsoft.Office.Interop.Excel.PivotTable)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.Application2.Worksheets[1]).PivotTables(1)).get_RowFields(2)).Name.ToString() == StringTable.Decode(321273)) 
                                        {
                                            // The first data field has a single accepted name
                                            // here.
                                            if (((Microsoft.Office.Interop.Excel.PivotField)((Microsoft.Office.Interop.Excel.PivotTable)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.Application2.Worksheets[1]).PivotTables(1)).get_DataFields(1)).Name.ToString() == StringTable.Decode(365463)) 
                                            {
                                                // The second data field accepts either of two names.
                                                // One of them is also accepted in the other version
                                                // branch's chains.
                                                if (((Microsoft.Office.Interop.Excel.PivotField)((Microsoft.Office.Interop.Excel.PivotTable)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.Application2.Worksheets[1]).PivotTables(1)).get_DataFields(2)).Name.ToString() == StringTable.Decode(365492) || ((Microsoft.Office.Interop.Excel.PivotField)((Microsoft.Office.Interop.Excel.PivotTable)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.Application2.Worksheets[1]).PivotTables(1)).get_DataFields(2)).Name.ToString() == StringTable.Decode(365202)) 
                                                {
                                                    score++;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else if (ExtendedCheckOne || ExtendedCheckTwo || ExtendedCheckThree || ExtendedCheckFour)   
                    {
                        // For any other version value, a set flag leads here. The source and name
                        // checks match the second version branch's unflagged chain, but the layout
                        // has two column fields.
                        if (((Microsoft.Office.Interop.Excel.PivotTable)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.Application2.Worksheets[1]).PivotTables(1)).SourceData.ToString() == StringTable.Decode(365428)) 
                        {
                            // The name check again uses MaintenanceRunner.Left with 10 and the
                            // same decoded string as the other chains in this half.
                            if (MaintenanceRunner.Left(((Microsoft.Office.Interop.Excel.PivotTable)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.Application2.Worksheets[1]).PivotTables(1)).Name.ToString(), 10) == StringTable.Decode(365332)) 
                            {
                                if (((Microsoft.Office.Interop.Excel.PivotField)((Microsoft.Office.Interop.Excel.PivotTable)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.Application2.Worksheets[1]).PivotTables(1)).get_ColumnFields(1)).Name.ToString() == StringTable.Decode(352916)) 
                                {
                                    // Because a flag is set, a second column field is required
                                    // instead of a second row field.
                                    if (((Microsoft.Office.Interop.Excel.PivotField)((Microsoft.Office.Interop.Excel.PivotTable)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.Application2.Worksheets[1]).PivotTables(1)).get_ColumnFields(2)).Name.ToString() == StringTable.Decode(365523)) 
                                    {
                                        if (((Microsoft.Office.Interop.Excel.PivotField)((Microsoft.Office.Interop.Excel.PivotTable)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.Application2.Worksheets[1]).PivotTables(1)).get_RowFields(1)).Name.ToString() == StringTable.Decode(340411)) 
                                        {
                                            // The first data field may match any of four
                                            // candidates, one of them compared without regard to
                                            // case. This lets the two data fields appear in either
                                            // order.
                                            if (((Microsoft.Office.Interop.Excel.PivotField)((Microsoft.Office.Interop.Excel.PivotTable)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.Application2.Worksheets[1]).PivotTables(1)).get_DataFields(1)).Name.ToString() == StringTable.Decode(365463) || ((Microsoft.Office.Interop.Excel.PivotField)((Microsoft.Office.Interop.Excel.PivotTable)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.Application2.Worksheets[1]).PivotTables(1)).get_DataFields(1)).Name.ToString().ToLower() == StringTable.Decode(365116).ToLower() || ((Microsoft.Office.Interop.Excel.PivotField)((Microsoft.Office.Interop.Excel.PivotTable)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.Application2.Worksheets[1]).PivotTables(1)).get_DataFields(1)).Name.ToString() == StringTable.Decode(365492) || ((Microsoft.Office.Interop.Excel.PivotField)((Microsoft.Office.Interop.Excel.PivotTable)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.Application2.Worksheets[1]).PivotTables(1)).get_DataFields(1)).Name.ToString() == StringTable.Decode(365202)) 
                                            {
                                                // The second data field is checked against the same
                                                // four candidates. The two positions are compared
                                                // independently, so any combination of candidates,
                                                // including one candidate in both positions, passes.
                                                if (((Microsoft.Office.Interop.Excel.PivotField)((Microsoft.Office.Interop.Excel.PivotTable)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.Application2.Worksheets[1]).PivotTables(1)).get_DataFields(2)).Name.ToString() == StringTable.Decode(365492) || ((Microsoft.Office.Interop.Excel.PivotField)((Microsoft.Office.Interop.Excel.PivotTable)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.Application2.Worksheets[1]).PivotTables(1)).get_DataFields(2)).Name.ToString() == StringTable.Decode(365202) || ((Microsoft.Office.Interop.Excel.PivotField)((Microsoft.Office.Interop.Excel.PivotTable)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.Application2.Worksheets[1]).PivotTables(1)).get_DataFields(2)).Name.ToString() == StringTable.Decode(365463) || ((Microsoft.Office.Interop.Excel.PivotField)((Microsoft.Office.Interop.Excel.PivotTable)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.Application2.Worksheets[1]).PivotTables(1)).get_DataFields(2)).Name.ToString().ToLower() == StringTable.Decode(365116).ToLower()) 
                                                {
                                                    // Only one point is possible even with the wider
                                                    // sets of accepted names.
                                                    score++;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else if (((Microsoft.Office.Interop.Excel.PivotTable)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.Application2.Worksheets[1]).PivotTables(1)).SourceData.ToString() == StringTable.Decode(365428)) 
                    {
                        // This is the fallback when the version matches neither value and no flag
                        // is set. It checks the same layout and strings as the second version
                        // branch's unflagged chain.
                        if (MaintenanceRunner.Left(((Microsoft.Office.Interop.Excel.PivotTable)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.Application2.Worksheets[1]).PivotTables(1)).Name.ToString(), 10) == StringTable.Decode(365332)) 
                        {
                            if (((Microsoft.Office.Interop.Excel.PivotField)((Microsoft.Office.Interop.Excel.PivotTable)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.Application2.Worksheets[1]).PivotTables(1)).get_ColumnFields(1)).Name.ToString() == StringTable.Decode(352916)) 
                            {
                                if (((Microsoft.Office.Interop.Excel.PivotField)((Microsoft.Office.Interop.Excel.PivotTable)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.Application2.Worksheets[1]).PivotTables(1)).get_RowFields(1)).Name.ToString() == StringTable.Decode(340411)) 
                                {
                                    // The second row field has to match, as in the other no-flag
                                    // layouts.
                                    if (((Microsoft.Office.Interop.Excel.PivotField)((Microsoft.Office.Interop.Excel.PivotTable)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.Application2.Worksheets[1]).PivotTables(1)).get_RowFields(2)).Name.ToString() == StringTable.Decode(321273)) 
                                    {
                                        if (((Microsoft.Office.Interop.Excel.PivotField)((Microsoft.Office.Interop.Excel.PivotTable)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.Application2.Worksheets[1]).PivotTables(1)).get_DataFields(1)).Name.ToString() == StringTable.Decode(365463)) 
                                        {
                                            // The second data field accepts either of the two
                                            // names allowed in the matching chain above.
                                            if (((Microsoft.Office.Interop.Excel.PivotField)((Microsoft.Office.Interop.Excel.PivotTable)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.Application2.Worksheets[1]).PivotTables(1)).get_DataFields(2)).Name.ToString() == StringTable.Decode(365492) || ((Microsoft.Office.Interop.Excel.PivotField)((Microsoft.Office.Interop.Excel.PivotTable)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.Application2.Worksheets[1]).PivotTables(1)).get_DataFields(2)).Name.ToString() == StringTable.Decode(365202)) 
                                            {
                                                score++;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // Report runs whenever both workbook checks passed, even with a score of 0.
                    // Its third argument is the score tripled, as text. For example, score 1 gives
                    // 1 + 1 + 1 = 3, which is passed as "3", and score 0 passes "0".
                    if (ResultReporter.Report(taskIndex, score, (score + score + score).ToString().Trim()) )  
                    {
                        // Only a true result from Report makes the method return 1. The score does
                        // not decide this on its own.
                        return 1;
                    }
                }
            }
            // Reached when no workbook is open, when no workbook is active, or when Report returns
            // false.
            return 0;
        }
    }
}
