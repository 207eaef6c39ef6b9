/*
 * Scores the first worksheet of Excel's active workbook by comparing fixed cells with strings from
 * StringTable.Decode, then hands the match count and a string derived from it to ResultReporter.
 * Before checking, an application-data subfolder is deleted and recreated.
 */
using System;
using System.IO;
using Excel = Microsoft.Office.Interop.Excel;

namespace Validation {
    internal partial class WorkbookValidator {
        /// <summary>
        /// Each row holds a worksheet row, a column, and a code passed to StringTable.Decode; rows
        /// 4–14 in columns 1–3 give 33 entries, so the score ranges from 0 to 33.
        /// </summary>
        private static readonly int[,] ExpectedCells = new int[,] {
            { 4, 1, 422774 },
            { 5, 1, 178340 },
            { 6, 1, 286309 },
            { 7, 1, 80688 },
            { 8, 1, 116570 },
            { 9, 1, 421535 },
            { 10, 1, 421434 },
            { 11, 1, 421469 },
            { 12, 1, 421500 },
            { 13, 1, 421556 },
            { 14, 1, 422831 },
            { 4, 2, 16172 },
            { 5, 2, 421579 },
            { 6, 2, 353088 },
            { 7, 2, 421591 },
            { 8, 2, 259257 },
            { 9, 2, 209157 },
            { 10, 2, 421586 },
            { 11, 2, 26118 },
            { 12, 2, 26118 },
            { 13, 2, 274335 },
            { 14, 2, 38012 },
            { 4, 3, 421598 },
            { 5, 3, 421605 },
            { 6, 3, 195622 },
            { 7, 3, 37978 },
            { 8, 3, 421617 },
            { 9, 3, 38012 },
            { 10, 3, 421612 },
            { 11, 3, 421612 },
            { 12, 3, 421612 },
            { 13, 3, 16172 },
            { 14, 3, 16172 }
        };

        public static int Validate(int questionId) {
            int score = 0;
            string folder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            folder += StringTable.Decode(339851);
            MaintenanceRunner.PrepareFolder(folder);
            // Errors from the delete and the create are swallowed, so validation goes on even if
            // the folder cannot be reset.
            try {
                Directory.Delete(folder, true);
            } catch {}
            try {
                Directory.CreateDirectory(folder);
            } catch {}
            if (((Excel._Application)ExcelHost.Application2).Workbooks.Count > 0) {
                // With no active workbook the score stays 0, but it is still reported.
                if ((object)ExcelHost.ActiveWorkbook != null) {
                    for (int i = 0; i < ExpectedCells.GetLength(0); i++) {
                        // The == comparison is ordinal and exact, so a cell whose value formats to
                        // a slightly different text counts as a miss.
                        if (CellText(ExpectedCells[i, 0], ExpectedCells[i, 1]) == StringTable.Decode(ExpectedCells[i, 2])) {
                            score++;
                        }
                    }
                }
                // The third argument joins the score times 4, 2, 1, 1, 1, 6, 4 and 6; for a score
                // of 33 it is "13266333333198132198". The method returns 1 only when Report
                // returns true.
                if (ResultReporter.Report(questionId, score, string.Concat(new string[] {(score + score + score + score).ToString(), (score + score).ToString(), score.ToString(), score.ToString(), score.ToString(), (score + score + score + score + score + score).ToString(), (score + score + score + score).ToString(), (score + score + score + score + score + score).ToString()}).ToString().Trim())) {
                    return 1;
                }
            }
            return 0;
        }

        private static string CellText(int row, int column) {
            // Sheets[1] is one-based, so this always reads the first sheet, not the active one; an
            // empty cell gives null, which Convert.ToString turns into an empty string.
            Excel.Worksheet sheet = (Excel.Worksheet)((Excel._Workbook)ExcelHost.ActiveWorkbook).Sheets[1];
            Excel.Range cell = (Excel.Range)((Excel._Worksheet)sheet).Cells[row, column];
            return Convert.ToString((object)cell.get_Value(Type.Missing));
        }
    }
}
