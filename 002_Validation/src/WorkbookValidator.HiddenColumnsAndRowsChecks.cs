/*
 * Scores the active worksheet of the active Excel workbook against fixed expectations for three
 * tasks: decoded values at set rows of columns B and C in a workbook with one OLE DB connection,
 * columns B to E and rows 6 to 9 hidden with their neighbours visible, and columns A to F and rows
 * 5 to 10 all visible. Each method reads cells through ExcelHost and adds one point per check
 * passed. It then passes the task number, that count and a string of a fixed multiple of the count
 * to ResultReporter.Report. A method returns 1 only when Report returns true, and 0 without
 * calling Report when no workbook is open or none is active.
 */
using System;


namespace Validation {
    partial class WorkbookValidator {

        /// <summary>
        /// Runs up to two passes of 14 checks on columns B and C of the active sheet and reports
        /// how many passed, so the score ranges from 0 to 14.
        /// </summary>
        public static int ValidateConnectionLayout(int taskNumber) {
            int score = 0;
            // Workbooks.Count is checked before ActiveWorkbook so nothing is read when Excel has
            // no workbook open; failing either test skips Report and returns 0.
            if (ExcelHost.Application2.Workbooks.Count > 0) {
                if (ExcelHost.ActiveWorkbook != null) {
                    score = 0;

                    // The first pass runs only when the workbook has exactly one connection and it
                    // is OLE DB; with zero or several connections the score stays 0, which forces
                    // the second pass below.
                    if (ExcelHost.ActiveWorkbook.Connections.Count == 1) {
                        if (ExcelHost.ActiveWorkbook.Connections[1].Type == Microsoft.Office.Interop.Excel.XlConnectionType.xlConnectionTypeOLEDB) {
                            // Cells takes a 1-based row and column, so column 2 is B; row 9 must
                            // be empty here, while the text rows sit one row lower in this pass
                            // than in the second.
                            if ((ExcelHost.ActiveWorkbook.ActiveSheet as Microsoft.Office.Interop.Excel.Worksheet).Cells[9, 2].Value == null) {
                                score = score + 1;
                            }

                            // Convert.ToString on a null cell value gives an empty string, so an
                            // empty cell fails the comparison instead of throwing.
                            if (Convert.ToString((object)(ExcelHost.ActiveWorkbook.ActiveSheet as Microsoft.Office.Interop.Excel.Worksheet).Cells[11, 2].Value) == StringTable.Decode(80350)) {
                                score = score + 1;
                            }

                            if (Convert.ToString((object)(ExcelHost.ActiveWorkbook.ActiveSheet as Microsoft.Office.Interop.Excel.Worksheet).Cells[51, 2].Value) == StringTable.Decode(373554)) {
                                score = score + 1;
                            }

                            if (Convert.ToString((object)(ExcelHost.ActiveWorkbook.ActiveSheet as Microsoft.Office.Interop.Excel.Worksheet).Cells[101, 2].Value) == StringTable.Decode(373625)) {
                                score = score + 1;
                            }

                            if (Convert.ToString((object)(ExcelHost.ActiveWorkbook.ActiveSheet as Microsoft.Office.Interop.Excel.Worksheet).Cells[224, 2].Value) == StringTable.Decode(373678)) {
                                score = score + 1;
                            }

                            if (Convert.ToString((object)(ExcelHost.ActiveWorkbook.ActiveSheet as Microsoft.Office.Interop.Excel.Worksheet).Cells[364, 2].Value) == StringTable.Decode(373749)) {
                                score = score + 1;
                            }

                            // Row 365 must be empty, one row past the last expected value at row
                            // 364, so extra data below that row costs a point.
                            if ((ExcelHost.ActiveWorkbook.ActiveSheet as Microsoft.Office.Interop.Excel.Worksheet).Cells[365, 2].Value == null) {
                                score = score + 1;
                            }

                            // Column C follows the same pattern as column B: empty at row 9,
                            // values at chosen rows, empty at row 365.
                            if ((ExcelHost.ActiveWorkbook.ActiveSheet as Microsoft.Office.Interop.Excel.Worksheet).Cells[9, 3].Value == null) {
                                score = score + 1;
                            }

                            // Column C checks use StartsWith rather than equality, so a cell
                            // passes when it begins with the decoded text, whatever follows it; an
                            // empty cell becomes an empty string and simply fails unless the
                            // decoded prefix is also empty.
                            if (Convert.ToString((object)(ExcelHost.ActiveWorkbook.ActiveSheet as Microsoft.Office.Interop.Excel.Worksheet).Cells[11, 3].Value).StartsWith(StringTable.Decode(283486))) {
                                score = score + 1;
                            }

                            if (Convert.ToString((object)(ExcelHost.ActiveWorkbook.ActiveSheet as Microsoft.Office.Interop.Excel.Worksheet).Cells[61, 3].Value).StartsWith(StringTable.Decode(326905))) {
                                score = score + 1;
                            }

                            if (Convert.ToString((object)(ExcelHost.ActiveWorkbook.ActiveSheet as Microsoft.Office.Interop.Excel.Worksheet).Cells[181, 3].Value).StartsWith(StringTable.Decode(373832))) {
                                score = score + 1;
                            }

                            if (Convert.ToString((object)(ExcelHost.ActiveWorkbook.ActiveSheet as Microsoft.Office.Interop.Excel.Worksheet).Cells[249, 3].Value).StartsWith(StringTable.Decode(373839))) {
                                score = score + 1;
                            }

                            if (Convert.ToString((object)(ExcelHost.ActiveWorkbook.ActiveSheet as Microsoft.Office.Interop.Excel.Worksheet).Cells[326, 3].Value).StartsWith(StringTable.Decode(373846))) {
                                score = score + 1;
                            }

                            if ((ExcelHost.ActiveWorkbook.ActiveSheet as Microsoft.Office.Interop.Excel.Worksheet).Cells[365, 3].Value == null) {
                                score = score + 1;
                            }
                        }
                    }


                    // A score under 5 discards the first pass and looks for the same values one
                    // row higher: rows 10, 50, 100, 223 and 363 in B, and rows 10, 60, 180, 248
                    // and 325 in C. This pass does not test the connection, so a workbook with no
                    // connection still scores here. A first-pass score of 5 or more is kept and
                    // this block is skipped.
                    if (score < 5) {
                        score = 0;

                        // Row 9 is tested unchanged because it is the blank row in both layouts;
                        // only the rows below it move up by one.
                        if ((ExcelHost.ActiveWorkbook.ActiveSheet as Microsoft.Office.Interop.Excel.Worksheet).Cells[9, 2].Value == null) {
                            score = score + 1;
                        }

                        if (Convert.ToString((object)(ExcelHost.ActiveWorkbook.ActiveSheet as Microsoft.Office.Interop.Excel.Worksheet).Cells[10, 2].Value) == StringTable.Decode(80350)) {
                            score = score + 1;
                        }

                        if (Convert.ToString((object)(ExcelHost.ActiveWorkbook.ActiveSheet as Microsoft.Office.Interop.Excel.Worksheet).Cells[50, 2].Value) == StringTable.Decode(373554)) {
                            score = score + 1;
                        }

                        if (Convert.ToString((object)(ExcelHost.ActiveWorkbook.ActiveSheet as Microsoft.Office.Interop.Excel.Worksheet).Cells[100, 2].Value) == StringTable.Decode(373625)) {
                            score = score + 1;
                        }

                        if (Convert.ToString((object)(ExcelHost.ActiveWorkbook.ActiveSheet as Microsoft.Office.Interop.Excel.Worksheet).Cells[223, 2].Value) == StringTable.Decode(373678)) {
                            score = score + 1;
                        }

                        if (Convert.ToString((object)(ExcelHost.ActiveWorkbook.ActiveSheet as Microsoft.Office.Interop.Excel.Worksheet).Cells[363, 2].Value) == StringTable.Decode(373749)) {
                            score = score + 1;
                        }

                        // The empty end row moves to 364 in this pass, matching the last text row
                        // moving to 363.
                        if ((ExcelHost.ActiveWorkbook.ActiveSheet as Microsoft.Office.Interop.Excel.Worksheet).Cells[364, 2].Value == null) {
                            score = score + 1;
                        }

                        if ((ExcelHost.ActiveWorkbook.ActiveSheet as Microsoft.Office.Interop.Excel.Worksheet).Cells[9, 3].Value == null) {
                            score = score + 1;
                        }

                        if (Convert.ToString((object)(ExcelHost.ActiveWorkbook.ActiveSheet as Microsoft.Office.Interop.Excel.Worksheet).Cells[10, 3].Value).StartsWith(StringTable.Decode(283486))) {
                            score = score + 1;
                        }

                        if (Convert.ToString((object)(ExcelHost.ActiveWorkbook.ActiveSheet as Microsoft.Office.Interop.Excel.Worksheet).Cells[60, 3].Value).StartsWith(StringTable.Decode(326905))) {
                            score = score + 1;
                        }

                        if (Convert.ToString((object)(ExcelHost.ActiveWorkbook.ActiveSheet as Microsoft.Office.Interop.Excel.Worksheet).Cells[180, 3].Value).StartsWith(StringTable.Decode(373832))) {
                            score = score + 1;
                        }

                        if (Convert.ToString((object)(ExcelHost.ActiveWorkbook.ActiveSheet as Microsoft.Office.Interop.Excel.Worksheet).Cells[248, 3].Value).StartsWith(StringTable.Decode(373839))) {
                            score = score + 1;
                        }

                        if (Convert.ToString((object)(ExcelHost.ActiveWorkbook.ActiveSheet as Microsoft.Office.Interop.Excel.Worksheet).Cells[325, 3].Value).StartsWith(StringTable.Decode(373846))) {
                            score = score + 1;
                        }

                        // Column C also ends at row 364 in this pass, so a full second pass again
                        // scores 14.
                        if ((ExcelHost.ActiveWorkbook.ActiveSheet as Microsoft.Office.Interop.Excel.Worksheet).Cells[364, 3].Value == null) {
                            score = score + 1;
                        }


                    }
                    // The third argument is three times the score as text, so a full 14 gives "42"
                    // and 4 gives "12"; Trim leaves an integer string as it is. Whether 1 is
                    // returned depends only on Report's result.
                    if (ResultReporter.Report(taskNumber, score, (score + score + score).ToString().Trim())) { return 1; }
                }
            }

            // Reached when no workbook is open, when there is no active workbook, or when Report
            // returns false.
            return 0;
        }

        /// <summary>
        /// Checks that columns B to E and rows 6 to 9 of the active sheet are hidden while column
        /// A, column F, row 5 and row 10 around them are visible; there are 12 checks worth one
        /// point each.
        /// </summary>
        public static int ValidateHiddenColumnsAndRows(int taskNumber) {
            int score = 0;
            if (ExcelHost.Application2.Workbooks.Count > 0) {
                if (ExcelHost.ActiveWorkbook != null) {
                    score = 0;
                    
                    // A hidden column reports a ColumnWidth of 0 in Excel, so a width above 0
                    // means visible and exactly 0 means hidden; the value comes back as an object
                    // and is cast to double before comparing.
                    if ((double)(ExcelHost.ActiveWorkbook.ActiveSheet as Microsoft.Office.Interop.Excel.Worksheet).Cells[1, 1].ColumnWidth > 0) {
                        score = score + 1;
                    }

                    // Columns B to E must be hidden; the checks on A and F as visible catch a
                    // hidden block that reaches beyond them.
                    if ((double)(ExcelHost.ActiveWorkbook.ActiveSheet as Microsoft.Office.Interop.Excel.Worksheet).Cells[1, 2].ColumnWidth == 0) {
                        score = score + 1;
                    }

                    if ((double)(ExcelHost.ActiveWorkbook.ActiveSheet as Microsoft.Office.Interop.Excel.Worksheet).Cells[1, 3].ColumnWidth == 0) {
                        score = score + 1;
                    }

                    if ((double)(ExcelHost.ActiveWorkbook.ActiveSheet as Microsoft.Office.Interop.Excel.Worksheet).Cells[1, 4].ColumnWidth == 0) {
                        score = score + 1;
                    }

                    if ((double)(ExcelHost.ActiveWorkbook.ActiveSheet as Microsoft.Office.Interop.Excel.Worksheet).Cells[1, 5].ColumnWidth == 0) {
                        score = score + 1;
                    }

                    if ((double)(ExcelHost.ActiveWorkbook.ActiveSheet as Microsoft.Office.Interop.Excel.Worksheet).Cells[1, 6].ColumnWidth > 0) {
                        score = score + 1;
                    }

                    // Rows use RowHeight the same way: row 5 must be visible, rows 6 to 9 must
                    // have height 0, and row 10 must be visible. A single cell's RowHeight is its
                    // row's height, so column A serves for every row.
                    if ((double)(ExcelHost.ActiveWorkbook.ActiveSheet as Microsoft.Office.Interop.Excel.Worksheet).Cells[5, 1].RowHeight > 0) {
                        score = score + 1;
                    }

                    if ((double)(ExcelHost.ActiveWorkbook.ActiveSheet as Microsoft.Office.Interop.Excel.Worksheet).Cells[6, 1].RowHeight == 0) {
                        score = score + 1;
                    }

                    if ((double)(ExcelHost.ActiveWorkbook.ActiveSheet as Microsoft.Office.Interop.Excel.Worksheet).Cells[7, 1].RowHeight == 0) {
                        score = score + 1;
                    }

                    if ((double)(ExcelHost.ActiveWorkbook.ActiveSheet as Microsoft.Office.Interop.Excel.Worksheet).Cells[8, 1].RowHeight == 0) {
                        score = score + 1;
                    }

                    if ((double)(ExcelHost.ActiveWorkbook.ActiveSheet as Microsoft.Office.Interop.Excel.Worksheet).Cells[9, 1].RowHeight == 0) {
                        score = score + 1;
                    }

                    if ((double)(ExcelHost.ActiveWorkbook.ActiveSheet as Microsoft.Office.Interop.Excel.Worksheet).Cells[10, 1].RowHeight > 0) {
                        score = score + 1;
                    }
                    // The third argument is eight times the score as text, so all 12 checks give
                    // "96" and 7 give "56".
                    if (ResultReporter.Report(taskNumber, score, (score + score + score + score + score + score + score + score).ToString().Trim())) { return 1; }
                }
            }

            // Reached when no workbook is open, when there is no active workbook, or when Report
            // returns false.
            return 0;
        }

        /// <summary>
        /// Checks the same 12 cells as ValidateHiddenColumnsAndRows but expects all of columns A to
        /// F and rows 5 to 10 to be visible, with width or height above 0.
        /// </summary>
        public static int ValidateVisibleColumnsAndRows(int taskNumber) {
            int score = 0;
            if (ExcelHost.Application2.Workbooks.Count > 0) {
                if (ExcelHost.ActiveWorkbook != null) {
                    score = 0;
                   
                    if ((double)(ExcelHost.ActiveWorkbook.ActiveSheet as Microsoft.Office.Interop.Excel.Worksheet).Cells[1, 1].ColumnWidth > 0) {
                        score = score + 1;
                    }

                    // Any width above 0 passes, so a column only slightly widened after unhiding
                    // still scores.
                    if ((double)(ExcelHost.ActiveWorkbook.ActiveSheet as Microsoft.Office.Interop.Excel.Worksheet).Cells[1, 2].ColumnWidth > 0) {
                        score = score + 1;
                    }

                    if ((double)(ExcelHost.ActiveWorkbook.ActiveSheet as Microsoft.Office.Interop.Excel.Worksheet).Cells[1, 3].ColumnWidth > 0) {
                        score = score + 1;
                    }

                    if ((double)(ExcelHost.ActiveWorkbook.ActiveSheet as Microsoft.Office.Interop.Excel.Worksheet).Cells[1, 4].ColumnWidth > 0) {
                        score = score + 1;
                    }

                    if ((double)(ExcelHost.ActiveWorkbook.ActiveSheet as Microsoft.Office.Interop.Excel.Worksheet).Cells[1, 5].ColumnWidth > 0) {
                        score = score + 1;
                    }

                    if ((double)(ExcelHost.ActiveWorkbook.ActiveSheet as Microsoft.Office.Interop.Excel.Worksheet).Cells[1, 6].ColumnWidth > 0) {
                        score = score + 1;
                    }

                    // Row checks mirror the column checks: each of rows 5 to 10 scores when its
                    // height is above 0.
                    if ((double)(ExcelHost.ActiveWorkbook.ActiveSheet as Microsoft.Office.Interop.Excel.Worksheet).Cells[5, 1].RowHeight > 0) {
                        score = score + 1;
                    }

                    if ((double)(ExcelHost.ActiveWorkbook.ActiveSheet as Microsoft.Office.Interop.Excel.Worksheet).Cells[6, 1].RowHeight > 0) {
                        score = score + 1;
                    }

                    if ((double)(ExcelHost.ActiveWorkbook.ActiveSheet as Microsoft.Office.Interop.Excel.Worksheet).Cells[7, 1].RowHeight > 0) {
                        score = score + 1;
                    }

                    if ((double)(ExcelHost.ActiveWorkbook.ActiveSheet as Microsoft.Office.Interop.Excel.Worksheet).Cells[8, 1].RowHeight > 0) {
                        score = score + 1;
                    }

                    if ((double)(ExcelHost.ActiveWorkbook.ActiveSheet as Microsoft.Office.Interop.Excel.Worksheet).Cells[9, 1].RowHeight > 0) {
                        score = score + 1;
                    }

                    if ((double)(ExcelHost.ActiveWorkbook.ActiveSheet as Microsoft.Office.Interop.Excel.Worksheet).Cells[10, 1].RowHeight > 0) {
                        score = score + 1;
                    }
                    // Here the multiplier is four, so all 12 checks give "48" and 6 give "24".
                    if (ResultReporter.Report(taskNumber, score, (score + score + score + score).ToString().Trim())) { return 1; }
                }
            }

            // Reached when no workbook is open, when there is no active workbook, or when Report
            // returns false.
            return 0;
        }

    }
}
