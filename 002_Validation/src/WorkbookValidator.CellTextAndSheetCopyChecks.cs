/*
 * Scores two Excel checks through the shared ExcelHost and StateHolder state, and each reports a
 * task's score through ResultReporter.Report. ValidateActiveSheet3 gives one point when the text
 * in B5 of the active sheet matches a version-dependent set of fragments, and picks a message for
 * the current AccessVersion. CompareWorkbooks scores how closely rows 1..7, columns A..B of a
 * target sheet match rows 2..8 of the active workbook's first sheet, and adds points for blank
 * cells in column C and row 8 of the target. The target is sheet 2 of the active workbook, the
 * first sheet of the other open workbook, or the other workbook's first sheet after Excel is
 * restarted and the active file is reopened.
 */
using System;
using Microsoft.Office.Interop.Excel;

namespace Validation
{
    internal partial class WorkbookValidator
    {
        /// <summary>
        /// Returns 1 only when a workbook is open and Report returns true. With no open workbook
        /// nothing is reported and 0 is returned. The score is either 0 or 1.
        /// </summary>
        public static int ValidateActiveSheet3(int taskId)
        {
            int score = 0;
            // The message stays empty when the text check fails, so Report then gets score 0 and
            // an empty string.
            string message = "";
            if (ExcelHost.Application2.Workbooks.Count > 0 && ExcelHost.ActiveWorkbook != null)
            {
                Range cell = (Range)((Worksheet)ExcelHost.ActiveWorkbook.ActiveSheet).Cells[5, 2];
                // The && and || grouping decides which text pairs count for which version. The
                // first pair is matched case-sensitively and the others after ToUpper, so changing
                // the parentheses changes which versions can pass. A blank cell B5 makes get_Value
                // return null, and the check then fails.
                if (cell.get_Value(Type.Missing) != null && (cell.get_Value(Type.Missing).ToString().Contains(StringTable.Decode(354377)) && (cell.get_Value(Type.Missing).ToString().Contains(StringTable.Decode(354392)) && StateHolder.AccessVersion == StringTable.Decode(1986)) || (cell.get_Value(Type.Missing).ToString().ToUpper().Contains(StringTable.Decode(354417)) && cell.get_Value(Type.Missing).ToString().ToUpper().Contains(StringTable.Decode(354307)) || (cell.get_Value(Type.Missing).ToString().ToUpper().Contains(StringTable.Decode(354417)) && (cell.get_Value(Type.Missing).ToString().ToUpper().Contains(StringTable.Decode(354434)) && StateHolder.AccessVersion == StringTable.Decode(17179)) || cell.get_Value(Type.Missing).ToString().ToUpper().Contains(StringTable.Decode(354445)) && cell.get_Value(Type.Missing).ToString().ToUpper().Contains(StringTable.Decode(354462)) && StateHolder.AccessVersion == StringTable.Decode(2012)))))
                {
                    // The message depends only on AccessVersion, not on which text pair matched.
                    // The uppercase pair checked without a version test can pass under any
                    // version, and that case gets the final fallback message.
                    if (StateHolder.AccessVersion == StringTable.Decode(17179))
                        message = StringTable.Decode(354485);
                    else if (StateHolder.AccessVersion == StringTable.Decode(1986))
                        message = StringTable.Decode(354514);
                    else if (StateHolder.AccessVersion == StringTable.Decode(2012))
                        message = StringTable.Decode(354555);
                    else
                        message = StringTable.Decode(354596);
                    score++;
                }
                // Trim removes surrounding whitespace from the decoded message before it is
                // reported.
                if (ResultReporter.Report(taskId, score, message.ToString().Trim()))
                    return 1;
            }
            return 0;
        }

        /// <summary>
        /// The maximum score is 57. The 7 rows, 2 columns and 3 checks give 42, the column-C loop
        /// adds up to 10, and the row-8 loop adds up to 5. ChartType 10001 is tested first, so it
        /// takes the sheet-to-sheet path even when two workbooks are open.
        /// </summary>
        public static int CompareWorkbooks(int taskId)
        {
            int score = 0;
            int row = 0;
            int col = 0;
            // The else branch runs whenever the workbook count is not exactly 2 and ChartType is
            // not 10001. That includes one open workbook, or three or more.
            if (ExcelHost.Application2.Workbooks.Count == 2 || StateHolder.ChartType == 10001)
            {
                // When ActiveWorkbook is null here, nothing is reported and the method returns 0.
                if (ExcelHost.ActiveWorkbook != null)
                {
                    if (StateHolder.ChartType == 10001)
                    {
                        score = 0;
                        row = 2;
                        for (; row <= 8; row++)
                        {
                            col = 1;
                            for (; col <= 2; col++)
                            {
                                // Each sheet-1 cell in rows 2..8, columns 1..2 is matched against
                                // the cell one row higher on sheet 2, so row 2 pairs with row 1
                                // and row 8 with row 7. A blank compared cell makes get_Value
                                // return null, which is read as an empty string.
                                if (Convert.ToString(((Range)((Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[row, col]).get_Value(Type.Missing)) == Convert.ToString(((Range)((Worksheet)ExcelHost.ActiveWorkbook.Sheets[2]).Cells[row - 1, col]).get_Value(Type.Missing)))
                                    score++;
                                // FormulaR1C1 text is relative, so a formula copied one row down
                                // keeps the same text. For example, =R[-1]C in A3 and in A2
                                // compare equal.
                                if (((Range)((Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[row, col]).FormulaR1C1.ToString() == ((Range)((Worksheet)ExcelHost.ActiveWorkbook.Sheets[2]).Cells[row - 1, col]).FormulaR1C1.ToString())
                                    score++;
                                // Fill colours are compared by their printed numeric values.
                                if (((Range)((Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[row, col]).Interior.Color.ToString() == ((Range)((Worksheet)ExcelHost.ActiveWorkbook.Sheets[2]).Cells[row - 1, col]).Interior.Color.ToString())
                                    score++;
                            }
                        }
                        // Despite its name, col is the row index here. Cells[col, 3] walks C1..C10
                        // on sheet 2 and gives one point for each empty cell.
                        col = 1;
                        for (; col <= 10; col++)
                            if (((Range)((Worksheet)ExcelHost.ActiveWorkbook.Sheets[2]).Cells[col, 3]).get_Value(Type.Missing) == null)
                                score++;
                        // Row 8, columns A..E of sheet 2 must be empty. Row 8 is one past the last
                        // compared target row, 7.
                        col = 1;
                        for (; col <= 5; col++)
                            if (((Range)((Worksheet)ExcelHost.ActiveWorkbook.Sheets[2]).Cells[8, col]).get_Value(Type.Missing) == null)
                                score++;
                    }
                    else
                    {
                        // Whichever of the first two workbooks does not share the active
                        // workbook's FullName becomes OtherWorkbook. It is stored in shared
                        // ExcelHost state.
                        if (ExcelHost.Application2.Workbooks[1].FullName == ExcelHost.ActiveWorkbook.FullName)
                            ExcelHost.OtherWorkbook = ExcelHost.Application2.Workbooks[2];
                        else
                            ExcelHost.OtherWorkbook = ExcelHost.Application2.Workbooks[1];
                        score = 0;
                        row = 2;
                        for (; row <= 8; row++)
                        {
                            col = 1;
                            for (; col <= 2; col++)
                            {
                                // These are the same three checks as the sheet-2 path, but they
                                // run against the first sheet of OtherWorkbook.
                                if (Convert.ToString(((Range)((Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[row, col]).get_Value(Type.Missing)) == Convert.ToString(((Range)((Worksheet)ExcelHost.OtherWorkbook.Sheets[1]).Cells[row - 1, col]).get_Value(Type.Missing)))
                                    score++;
                                if (((Range)((Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[row, col]).FormulaR1C1.ToString() == ((Range)((Worksheet)ExcelHost.OtherWorkbook.Sheets[1]).Cells[row - 1, col]).FormulaR1C1.ToString())
                                    score++;
                                if (((Range)((Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[row, col]).Interior.Color.ToString() == ((Range)((Worksheet)ExcelHost.OtherWorkbook.Sheets[1]).Cells[row - 1, col]).Interior.Color.ToString())
                                    score++;
                            }
                        }
                        // The blank checks also move to OtherWorkbook's first sheet, covering
                        // C1..C10 and A8..E8.
                        col = 1;
                        for (; col <= 10; col++)
                            if (((Range)((Worksheet)ExcelHost.OtherWorkbook.Sheets[1]).Cells[col, 3]).get_Value(Type.Missing) == null)
                                score++;
                        col = 1;
                        for (; col <= 5; col++)
                            if (((Range)((Worksheet)ExcelHost.OtherWorkbook.Sheets[1]).Cells[8, col]).get_Value(Type.Missing) == null)
                                score++;
                    }
                    int taskNumber = taskId;
                    int points = score;
                    // Three times the score is sent as the message text. A full score of 57 is
                    // reported as points 57 with the text "171".
                    int tripled = score + score + score;
                    if (ResultReporter.Report(taskNumber, points, tripled.ToString().Trim()))
                        return 1;
                }
            }
            else
            {
                // The active workbook's path is captured before the restart so the same file can
                // be reopened by path afterwards.
                string fullName = "";
                if (ExcelHost.Application2 != null)
                {
                    fullName = ExcelHost.Application2.ActiveWorkbook.FullName;
                    // Only the first process with this name whose main window title contains the
                    // decoded text is killed, because break ends the search.
                    foreach (System.Diagnostics.Process process in System.Diagnostics.Process.GetProcessesByName(StringTable.Decode(80688)))
                        if (process.MainWindowTitle.Contains(StringTable.Decode(354629)))
                        {
                            process.Kill();
                            break;
                        }
                }
                Microsoft.Office.Interop.Excel.Workbooks workbooks = null;
                // Both arguments are passed by ref, so RestartExcel can replace
                // ExcelHost.Application2. The following lines read from whatever application it
                // leaves there.
                RestartExcel(ref workbooks, ref ExcelHost.Application2);
                ExcelHost.ActiveWorkbook = ExcelHost.Application2.ActiveWorkbook;
                // The saved path is reopened with every optional argument left as Type.Missing, so
                // Excel's defaults apply.
                Microsoft.Office.Interop.Excel.Workbook reopened = ExcelHost.Application2.Workbooks.Open(fullName, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                // The condition here matches the one used before the restart: when
                // Workbooks[1] is the active workbook, Workbooks[2] becomes the target.
                // This branch also assumes at least two workbooks are open after the reopen.
                if (ExcelHost.Application2.Workbooks[1].FullName == ExcelHost.ActiveWorkbook.FullName)
                    ExcelHost.OtherWorkbook = ExcelHost.Application2.Workbooks[2];
                else
                    ExcelHost.OtherWorkbook = ExcelHost.Application2.Workbooks[1];
                // From here the scoring repeats the two-workbook path exactly, against
                // OtherWorkbook's first sheet.
                score = 0;
                row = 2;
                for (; row <= 8; row++)
                {
                    col = 1;
                    for (; col <= 2; col++)
                    {
                        if (Convert.ToString(((Range)((Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[row, col]).get_Value(Type.Missing)) == Convert.ToString(((Range)((Worksheet)ExcelHost.OtherWorkbook.Sheets[1]).Cells[row - 1, col]).get_Value(Type.Missing)))
                            score++;
                        if (((Range)((Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[row, col]).FormulaR1C1.ToString() == ((Range)((Worksheet)ExcelHost.OtherWorkbook.Sheets[1]).Cells[row - 1, col]).FormulaR1C1.ToString())
                            score++;
                        if (((Range)((Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[row, col]).Interior.Color.ToString() == ((Range)((Worksheet)ExcelHost.OtherWorkbook.Sheets[1]).Cells[row - 1, col]).Interior.Color.ToString())
                            score++;
                    }
                }
                col = 1;
                for (; col <= 10; col++)
                    if (((Range)((Worksheet)ExcelHost.OtherWorkbook.Sheets[1]).Cells[col, 3]).get_Value(Type.Missing) == null)
                        score++;
                col = 1;
                for (; col <= 5; col++)
                    if (((Range)((Worksheet)ExcelHost.OtherWorkbook.Sheets[1]).Cells[8, col]).get_Value(Type.Missing) == null)
                        score++;
                int taskNumber = taskId;
                int points = score;
                int tripled = score + score + score;
                // As in the other paths, the tripled score is sent as text and 1 is returned only
                // when Report returns true.
                if (ResultReporter.Report(taskNumber, points, tripled.ToString().Trim()))
                    return 1;
            }
            // Reached when Report returns false, or when the active workbook is null on the first
            // branch.
            return 0;
        }
    }
}
