/*
 * Grades the first worksheet of the active Excel workbook by counting matching cells into a score
 * and passing that score to ResultReporter. ValidateWorkbook2 first gives a point for each empty
 * cell in B3 through B11. It then compares each cell in B21 through B29 with one of four sets of
 * decoded strings, chosen by StateHolder.AccessVersion. The score therefore runs from 0 to 18, and
 * the method returns 1 only when a workbook was reachable and the reporter accepted the result.
 * Every cell read goes through the shared ExcelHost state, so that state must already point at the
 * workbook to be graded.
 */
using System;
using Excel = Microsoft.Office.Interop.Excel;

namespace Validation
{
    partial class WorkbookValidator
    {
        /// <summary>
        /// Returns 1 or 0, not the score itself; the score is visible only through the reporter
        /// call. taskNumber is passed on to the reporter unchanged and plays no other part.
        /// </summary>
        public static int ValidateWorkbook2(int taskNumber)
        {
            // Stays 0 when no workbook is open, and the method then returns 0 without reporting
            // anything.
            int score = 0;
            // Counting workbooks on Application2 first means ActiveWorkbook is read only when
            // Excel has at least one workbook open.
            if (ExcelHost.Application2.Workbooks.Count > 0)
            {
                // A null active workbook skips both grading and reporting and ends at the return 0
                // at the bottom.
                if (ExcelHost.ActiveWorkbook != null)
                {
                    score = 0;
                    // Cells[row, column] is 1-based, so Cells[3, 2] is B3 on the first sheet in
                    // the workbook's tab order. Through interop an empty cell's Value is null, so
                    // this block rewards blanks. For example, with B3, B5 and B11 empty and the
                    // other six filled, score is 3 after the check on B11.
                    if (((Excel.Range)((Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[3, 2]).Value == null)
                    {
                        // Each blank cell adds exactly one point. A cell holding anything, even a
                        // single space, has a non-null Value and earns nothing.
                        score++;
                    }
                    if (((Excel.Range)((Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[4, 2]).Value == null)
                    {
                        score++;
                    }
                    if (((Excel.Range)((Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[5, 2]).Value == null)
                    {
                        score++;
                    }
                    if (((Excel.Range)((Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[6, 2]).Value == null)
                    {
                        score++;
                    }
                    if (((Excel.Range)((Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[7, 2]).Value == null)
                    {
                        score++;
                    }
                    if (((Excel.Range)((Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[8, 2]).Value == null)
                    {
                        score++;
                    }
                    if (((Excel.Range)((Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[9, 2]).Value == null)
                    {
                        score++;
                    }
                    if (((Excel.Range)((Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[10, 2]).Value == null)
                    {
                        score++;
                    }
                    if (((Excel.Range)((Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[11, 2]).Value == null)
                    {
                        // This is the last of the blank checks, so at this point score is between
                        // 0 and 9.
                        score++;
                    }
                    // The expected text for rows 21 to 29 depends on which decoded value
                    // AccessVersion equals. The branches are tried in order and the first match
                    // wins. The comparison is exact string equality, so case and spacing in the
                    // cell must match. A numeric cell is turned into text by Convert.ToString,
                    // which formats it with the current culture.
                    if (StateHolder.AccessVersion == StringTable.Decode(1986))
                    {
                        // Rows 21 to 29 read an empty cell as empty text, so it scores zero for
                        // that row and the report is still sent.
                        if (Convert.ToString((object)((Excel.Range)((Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[21, 2]).Value) == StringTable.Decode(346930))
                        {
                            // Each matching row adds one point, so this branch can add at most 9
                            // to the 9 possible from rows 3 to 11.
                            score++;
                        }
                        if (Convert.ToString((object)((Excel.Range)((Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[22, 2]).Value) == StringTable.Decode(346864))
                        {
                            score++;
                        }
                        if (Convert.ToString((object)((Excel.Range)((Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[23, 2]).Value) == StringTable.Decode(346893))
                        {
                            score++;
                        }
                        if (Convert.ToString((object)((Excel.Range)((Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[24, 2]).Value) == StringTable.Decode(346975))
                        {
                            score++;
                        }
                        if (Convert.ToString((object)((Excel.Range)((Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[25, 2]).Value) == StringTable.Decode(346949))
                        {
                            score++;
                        }
                        if (Convert.ToString((object)((Excel.Range)((Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[26, 2]).Value) == StringTable.Decode(346904))
                        {
                            score++;
                        }
                        if (Convert.ToString((object)((Excel.Range)((Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[27, 2]).Value) == StringTable.Decode(346823))
                        {
                            score++;
                        }
                        // Rows 28 and 29 are compared with entries 346919 and 346964 in all four
                        // branches, so changing their expected text means editing it in four
                        // places.
                        if (Convert.ToString((object)((Excel.Range)((Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[28, 2]).Value) == StringTable.Decode(346919))
                        {
                            score++;
                        }
                        if (Convert.ToString((object)((Excel.Range)((Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[29, 2]).Value) == StringTable.Decode(346964))
                        {
                            score++;
                        }
                    }
                    else if (StateHolder.AccessVersion == StringTable.Decode(17179))
                    {
                        // This branch uses the same row-by-row pattern with a different set of
                        // expected entries for rows 21 to 27.
                        if (Convert.ToString((object)((Excel.Range)((Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[21, 2]).Value) == StringTable.Decode(347076))
                        {
                            score++;
                        }
                        if (Convert.ToString((object)((Excel.Range)((Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[22, 2]).Value) == StringTable.Decode(347021))
                        {
                            score++;
                        }
                        if (Convert.ToString((object)((Excel.Range)((Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[23, 2]).Value) == StringTable.Decode(347042))
                        {
                            score++;
                        }
                        if (Convert.ToString((object)((Excel.Range)((Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[24, 2]).Value) == StringTable.Decode(347110))
                        {
                            score++;
                        }
                        if (Convert.ToString((object)((Excel.Range)((Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[25, 2]).Value) == StringTable.Decode(347101))
                        {
                            score++;
                        }
                        if (Convert.ToString((object)((Excel.Range)((Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[26, 2]).Value) == StringTable.Decode(347057))
                        {
                            score++;
                        }
                        if (Convert.ToString((object)((Excel.Range)((Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[27, 2]).Value) == StringTable.Decode(352635))
                        {
                            score++;
                        }
                        if (Convert.ToString((object)((Excel.Range)((Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[28, 2]).Value) == StringTable.Decode(346919))
                        {
                            score++;
                        }
                        if (Convert.ToString((object)((Excel.Range)((Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[29, 2]).Value) == StringTable.Decode(346964))
                        {
                            score++;
                        }
                    }
                    else if (StateHolder.AccessVersion == StringTable.Decode(2012))
                    {
                        if (Convert.ToString((object)((Excel.Range)((Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[21, 2]).Value) == StringTable.Decode(354727))
                        {
                            score++;
                        }
                        if (Convert.ToString((object)((Excel.Range)((Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[22, 2]).Value) == StringTable.Decode(354750))
                        {
                            score++;
                        }
                        // Row 23 here uses the same entry as row 23 in the previous branch; only
                        // rows 21, 22 and 24 to 27 differ from it.
                        if (Convert.ToString((object)((Excel.Range)((Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[23, 2]).Value) == StringTable.Decode(347042))
                        {
                            score++;
                        }
                        if (Convert.ToString((object)((Excel.Range)((Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[24, 2]).Value) == StringTable.Decode(354771))
                        {
                            score++;
                        }
                        if (Convert.ToString((object)((Excel.Range)((Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[25, 2]).Value) == StringTable.Decode(350585))
                        {
                            score++;
                        }
                        if (Convert.ToString((object)((Excel.Range)((Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[26, 2]).Value) == StringTable.Decode(354786))
                        {
                            score++;
                        }
                        if (Convert.ToString((object)((Excel.Range)((Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[27, 2]).Value) == StringTable.Decode(363667))
                        {
                            score++;
                        }
                        if (Convert.ToString((object)((Excel.Range)((Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[28, 2]).Value) == StringTable.Decode(346919))
                        {
                            score++;
                        }
                        if (Convert.ToString((object)((Excel.Range)((Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[29, 2]).Value) == StringTable.Decode(346964))
                        {
                            score++;
                        }
                    }
                    else
                    {
                        // Reached for any AccessVersion that matched none of the three decoded
                        // values, including null, so this set acts as the default.
                        if (Convert.ToString((object)((Excel.Range)((Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[21, 2]).Value) == StringTable.Decode(350498))
                        {
                            score++;
                        }
                        if (Convert.ToString((object)((Excel.Range)((Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[22, 2]).Value) == StringTable.Decode(350519))
                        {
                            score++;
                        }
                        if (Convert.ToString((object)((Excel.Range)((Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[23, 2]).Value) == StringTable.Decode(184035))
                        {
                            score++;
                        }
                        if (Convert.ToString((object)((Excel.Range)((Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[24, 2]).Value) == StringTable.Decode(354657))
                        {
                            score++;
                        }
                        if (Convert.ToString((object)((Excel.Range)((Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[25, 2]).Value) == StringTable.Decode(350563))
                        {
                            score++;
                        }
                        if (Convert.ToString((object)((Excel.Range)((Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[26, 2]).Value) == StringTable.Decode(354674))
                        {
                            score++;
                        }
                        if (Convert.ToString((object)((Excel.Range)((Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[27, 2]).Value) == StringTable.Decode(363698))
                        {
                            score++;
                        }
                        if (Convert.ToString((object)((Excel.Range)((Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[28, 2]).Value) == StringTable.Decode(346919))
                        {
                            score++;
                        }
                        if (Convert.ToString((object)((Excel.Range)((Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[29, 2]).Value) == StringTable.Decode(346964))
                        {
                            score++;
                        }
                    }
                    // The third argument is four times the score as text. For example, a full
                    // score of 18 gives "72", and no matches gives "0". Returning 1 depends on
                    // Report returning true; a false result falls through to return 0 even though
                    // the score was computed.
                    if (ResultReporter.Report(taskNumber, score, (score + score + score + score).ToString().Trim()))
                    {
                        return 1;
                    }
                }
            }
            // Reached when no workbook is open, when there is no active workbook, or when the
            // reporter returned false. The caller cannot tell these cases apart from the return
            // value.
            return 0;
        }
    }
}
