/*
 * Scores whether the open Excel session's saved output meets expectations by reading worksheet
 * content and checking for files under StateHolder.DatabasePath. Both methods return 0 at once
 * when no workbook is open, and otherwise pass a score of 0 or 1 to ResultReporter.Report. Which
 * sheet, cells and file-name suffix are used depends on StateHolder.AccessVersion and on whether
 * any of the four ExtendedCheck flags is set. Each method returns 1 only when Report returns true.
 */
using Excel = Microsoft.Office.Interop.Excel;

namespace Validation
{
    partial class WorkbookValidator
    {
        /// <summary>
        /// Picks one of three sheets by AccessVersion: two decoded versions, plus a fallback for
        /// any other value. It then picks one of two file suffixes by the ExtendedCheck flags,
        /// giving six branches that share one test. Two fixed cells must both hold the expected
        /// R1C1 formula, and the chosen file must exist.
        /// </summary>
        public static int CheckSheetFiles(int checkId)
        {
            int score = 0;

            // With no workbook open, the method returns 0 before touching any sheet and without
            // calling Report.
            if (ExcelHost.Application2.Workbooks.Count <= 0)
                return 0;
            // AccessVersion is compared by plain string equality, so a value matching neither
            // decoded version falls through to the last pair of branches.
            if (StateHolder.AccessVersion == StringTable.Decode(1986))
            {
                if (ExtendedCheckOne || ExtendedCheckTwo || ExtendedCheckThree || ExtendedCheckFour)
                {
                    // Both sides of each formula comparison have the same decoded substring
                    // removed first, so formulas that differ only by that substring still match.
                    // The && chain short-circuits, so the file check runs only after both cells
                    // match.
                    if (((Excel.Worksheet)ExcelHost.Application2.Sheets[StringTable.Decode(323613)]).Range[StringTable.Decode(416455)].FormulaR1C1.ToString().Replace(StringTable.Decode(20656), "") == StringTable.Decode(416462).Replace(StringTable.Decode(20656), "") && ((Excel.Worksheet)ExcelHost.Application2.Sheets[StringTable.Decode(323613)]).Range[StringTable.Decode(416503)].FormulaR1C1.ToString().Replace(StringTable.Decode(20656), "") == StringTable.Decode(416462).Replace(StringTable.Decode(20656), "") && System.IO.File.Exists(StateHolder.DatabasePath + StringTable.Decode(416510)))
                        score++;
                }
                else if (((Excel.Worksheet)ExcelHost.Application2.Sheets[StringTable.Decode(323613)]).Range[StringTable.Decode(416455)].FormulaR1C1.ToString().Replace(StringTable.Decode(20656), "") == StringTable.Decode(416462).Replace(StringTable.Decode(20656), "") && ((Excel.Worksheet)ExcelHost.Application2.Sheets[StringTable.Decode(323613)]).Range[StringTable.Decode(416503)].FormulaR1C1.ToString().Replace(StringTable.Decode(20656), "") == StringTable.Decode(416462).Replace(StringTable.Decode(20656), "") && System.IO.File.Exists(StateHolder.DatabasePath + StringTable.Decode(416565)))
                    score++;
            }
            else if (StateHolder.AccessVersion == StringTable.Decode(17179))
            {
                if (ExtendedCheckOne || ExtendedCheckTwo || ExtendedCheckThree || ExtendedCheckFour)
                {
                    if (((Excel.Worksheet)ExcelHost.Application2.Sheets[StringTable.Decode(151609)]).Range[StringTable.Decode(416455)].FormulaR1C1.ToString().Replace(StringTable.Decode(20656), "") == StringTable.Decode(416462).Replace(StringTable.Decode(20656), "") && ((Excel.Worksheet)ExcelHost.Application2.Sheets[StringTable.Decode(151609)]).Range[StringTable.Decode(416503)].FormulaR1C1.ToString().Replace(StringTable.Decode(20656), "") == StringTable.Decode(416462).Replace(StringTable.Decode(20656), "") && System.IO.File.Exists(StateHolder.DatabasePath + StringTable.Decode(416618)))
                        score++;
                }
                else if (((Excel.Worksheet)ExcelHost.Application2.Sheets[StringTable.Decode(151609)]).Range[StringTable.Decode(416455)].FormulaR1C1.ToString().Replace(StringTable.Decode(20656), "") == StringTable.Decode(416462).Replace(StringTable.Decode(20656), "") && ((Excel.Worksheet)ExcelHost.Application2.Sheets[StringTable.Decode(151609)]).Range[StringTable.Decode(416503)].FormulaR1C1.ToString().Replace(StringTable.Decode(20656), "") == StringTable.Decode(416462).Replace(StringTable.Decode(20656), "") && System.IO.File.Exists(StateHolder.DatabasePath + StringTable.Decode(416673)))
                    score++;
            }
            else if (ExtendedCheckOne || ExtendedCheckTwo || ExtendedCheckThree || ExtendedCheckFour)
            {
                if (((Excel.Worksheet)ExcelHost.Application2.Sheets[StringTable.Decode(230423)]).Range[StringTable.Decode(416455)].FormulaR1C1.ToString().Replace(StringTable.Decode(20656), "") == StringTable.Decode(416462).Replace(StringTable.Decode(20656), "") && ((Excel.Worksheet)ExcelHost.Application2.Sheets[StringTable.Decode(230423)]).Range[StringTable.Decode(416503)].FormulaR1C1.ToString().Replace(StringTable.Decode(20656), "") == StringTable.Decode(416462).Replace(StringTable.Decode(20656), "") && System.IO.File.Exists(StateHolder.DatabasePath + StringTable.Decode(416726)))
                    score++;
            }
            else if (((Excel.Worksheet)ExcelHost.Application2.Sheets[StringTable.Decode(230423)]).Range[StringTable.Decode(416455)].FormulaR1C1.ToString().Replace(StringTable.Decode(20656), "") == StringTable.Decode(416462).Replace(StringTable.Decode(20656), "") && ((Excel.Worksheet)ExcelHost.Application2.Sheets[StringTable.Decode(230423)]).Range[StringTable.Decode(416503)].FormulaR1C1.ToString().Replace(StringTable.Decode(20656), "") == StringTable.Decode(416462).Replace(StringTable.Decode(20656), "") && System.IO.File.Exists(StateHolder.DatabasePath + StringTable.Decode(416779)))
                score++;
            // The detail string is three times the score, so a pass sends "3" and a fail sends
            // "0". The method's return value follows Report's result, not the score itself.
            if (ResultReporter.Report(checkId, score, (score + score + score).ToString().Trim()))
                return 1;

            return 0;

        }


        /// <summary>
        /// Walks the sheets in order, looking for one where a marker text sits beside another
        /// filled cell, and scores 1 if a matching database file exists. The loop stops at the
        /// first hit, so the score never exceeds 1.
        /// </summary>
        public static int CheckTableFiles(int checkId)
        {
            int score = 0;

            // Sheet index. Excel's Sheets collection is 1-based, so each loop starts at 1 and runs
            // up to Count inclusive.
            int e = 0;
            if (ExcelHost.Application2.Workbooks.Count <= 0)
                return 0;

            if (ExtendedCheckOne || ExtendedCheckTwo || ExtendedCheckThree || ExtendedCheckFour)
            {
                e = 1;
                while (e <= ExcelHost.Application2.Sheets.Count)
                {
                    // Under the extended flags, a sheet with at least one table is read one row
                    // lower than a sheet without one: rows 5 and 355 instead of 4 and 354.
                    // UsedRange indexes count from the top-left of the sheet's used area, not from
                    // cell A1.
                    if (((Excel.Worksheet)ExcelHost.Application2.Sheets[e]).ListObjects.Count > 0)
                    {
                        // The second cell's text is read only when both cells are filled, so an
                        // empty cell skips the sheet.
                        if (((Excel.Range)((Excel.Worksheet)ExcelHost.Application2.Sheets[e]).UsedRange[355, 2]).Value != null && ((Excel.Range)((Excel.Worksheet)ExcelHost.Application2.Sheets[e]).UsedRange[5, 1]).Value != null && ((Excel.Range)((Excel.Worksheet)ExcelHost.Application2.Sheets[e]).UsedRange[5, 1]).Value.ToString().Contains(StringTable.Decode(416830)))
                        {
                            // For the matching version, the version-specific file is tried first.
                            // If it is missing, control falls through and the general file below
                            // is still accepted.
                            if (StateHolder.AccessVersion == StringTable.Decode(17179))
                            {
                                if (System.IO.File.Exists(StateHolder.DatabasePath + StringTable.Decode(416847)))
                                {
                                    score++;
                                    // Leaving the loop here also skips e++, so no further sheets
                                    // are examined once a file is found.
                                    break;
                                }
                            }
                            if (System.IO.File.Exists(StateHolder.DatabasePath + StringTable.Decode(416898)))
                            {
                                score++;
                                break;
                            }
                        }
                    }
                    else if (((Excel.Range)((Excel.Worksheet)ExcelHost.Application2.Sheets[e]).UsedRange[354, 2]).Value != null && ((Excel.Range)((Excel.Worksheet)ExcelHost.Application2.Sheets[e]).UsedRange[4, 1]).Value != null && ((Excel.Range)((Excel.Worksheet)ExcelHost.Application2.Sheets[e]).UsedRange[4, 1]).Value.ToString().Contains(StringTable.Decode(416830)))
                    {
                        // Same version rule as for table sheets: a missing version-specific file
                        // still leaves the general file as a way to score.
                        if (StateHolder.AccessVersion == StringTable.Decode(17179))
                        {
                            if (System.IO.File.Exists(StateHolder.DatabasePath + StringTable.Decode(416847)))
                            {
                                score++;
                                break;
                            }
                        }
                        if (System.IO.File.Exists(StateHolder.DatabasePath + StringTable.Decode(416898)))
                        {
                            score++;
                            break;
                        }
                    }
                    // Reached only when this sheet gave no hit. A sheet without the marker, or
                    // without either file, leaves score unchanged.
                    e++;
                }
            }
            else
            {
                e = 1;
                while (e <= ExcelHost.Application2.Sheets.Count)
                {
                    // Without extended flags, the cells are read at fixed addresses on the sheet,
                    // and the general file suffix differs from the one used in the extended
                    // branch.
                    if (((Excel.Worksheet)ExcelHost.Application2.Sheets[e]).Range[StringTable.Decode(416947)].Value != null && ((Excel.Worksheet)ExcelHost.Application2.Sheets[e]).Range[StringTable.Decode(416956)].Value != null && ((Excel.Worksheet)ExcelHost.Application2.Sheets[e]).Range[StringTable.Decode(416956)].Value.ToString().Contains(StringTable.Decode(416830)))
                    {
                        if (StateHolder.AccessVersion == StringTable.Decode(17179))
                        {
                            if (System.IO.File.Exists(StateHolder.DatabasePath + StringTable.Decode(416847)))
                            {
                                score++;
                                break;
                            }
                        }
                        // The version-specific file is the same one the extended branch checks,
                        // but this fallback file name is specific to the non-extended case.
                        if (System.IO.File.Exists(StateHolder.DatabasePath + StringTable.Decode(416961)))
                        {
                            score++;
                            break;
                        }
                    }
                    e++;
                }
            }
            // Unlike CheckSheetFiles, the detail string is the score itself, "1" or "0".
            if (ResultReporter.Report(checkId, score, score.ToString().Trim()))
                return 1;

            return 0;
        }

        

    }
}
