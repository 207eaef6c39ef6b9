namespace Validation {
    
    internal partial class WorkbookValidator {
        /// <summary>
        /// Reads one cell from whichever sheet is active in the active workbook at the moment of
        /// the call. The sheet is looked up again on every call, so switching sheets partway
        /// through a grading run changes which sheet the later checks read. Row and column are
        /// 1-based, as in Excel's Cells indexer.
        /// </summary>
        private static object CellValue(int row, int column) {
            Microsoft.Office.Interop.Excel._Worksheet sheet = (Microsoft.Office.Interop.Excel.Worksheet)((Microsoft.Office.Interop.Excel._Workbook)ExcelHost.ActiveWorkbook).ActiveSheet;
            // get_Value returns a boxed object: numbers come back as double and text as string.
            // Callers cast or convert the result themselves.
            return ((Microsoft.Office.Interop.Excel.Range)sheet.Cells[row, column]).get_Value(System.Type.Missing);
        }

        /// <summary>
        /// Scores the active sheet against 9 header texts and 100 numeric cells, one point per
        /// match, so the score ranges from 0 to 109. It returns 1 only when a workbook is open and
        /// ResultReporter.SubmitScore accepts the score. It returns 0 both when nothing is open and
        /// when the report is refused, so callers cannot tell these two cases apart from the return
        /// value.
        /// </summary>
        public static int ValidateActiveSheet4(int taskNumber) {
            int score = 0;
            // Both conditions are needed before any cell is read. A workbook count above zero
            // alone does not guarantee an active workbook, and CellValue dereferences
            // ExcelHost.ActiveWorkbook directly.
            if (((Microsoft.Office.Interop.Excel._Application)ExcelHost.Application2).Workbooks.Count > 0 && ExcelHost.ActiveWorkbook != null) {
                score = 0;
                // The header checks cover row 1 in columns 1 to 5, 8, 11, 13 and 15. Each
                // comparison is an exact, case-sensitive ordinal string match against the decoded
                // table entry, so a single extra space in the cell fails that check.
                if (CellValue(1, 1).ToString() == StringTable.Decode(394227)) {
                    score++;
                }
                if (CellValue(1, 2).ToString() == StringTable.Decode(394240)) {
                    score++;
                }
                if (CellValue(1, 3).ToString() == StringTable.Decode(394253)) {
                    score++;
                }
                if (CellValue(1, 4).ToString() == StringTable.Decode(394266)) {
                    score++;
                }
                if (CellValue(1, 5).ToString() == StringTable.Decode(394279)) {
                    score++;
                }
                if (CellValue(1, 8).ToString() == StringTable.Decode(394292)) {
                    score++;
                }
                if (CellValue(1, 11).ToString() == StringTable.Decode(394305)) {
                    score++;
                }
                if (CellValue(1, 13).ToString() == StringTable.Decode(394318)) {
                    score++;
                }
                if (CellValue(1, 15).ToString() == StringTable.Decode(394331)) {
                    score++;
                }
                // Each numeric check unboxes the cell value to double and compares it for exact
                // equality. The unboxing works only when the box holds a double, which is what
                // Excel supplies for numeric cells. Every expected value is a whole number, and
                // whole numbers of this size are represented exactly in a double, so exact
                // equality matches a correctly entered value. A cell that displays the same number
                // but holds a computed fraction does not match.
                if ((double)CellValue(1471, 14) == 20.0) {
                    score++;
                }
                if ((double)CellValue(1092, 3) == -45.0) {
                    score++;
                }
                if ((double)CellValue(652, 4) == -39.0) {
                    score++;
                }
                if ((double)CellValue(232, 4) == -15.0) {
                    score++;
                }
                if ((double)CellValue(580, 2) == -19.0) {
                    score++;
                }
                if ((double)CellValue(1150, 3) == -45.0) {
                    score++;
                }
                if ((double)CellValue(412, 4) == 3.0) {
                    score++;
                }
                if ((double)CellValue(181, 14) == -36.0) {
                    score++;
                }
                if ((double)CellValue(1067, 13) == -45.0) {
                    score++;
                }
                if ((double)CellValue(539, 10) == 8.0) {
                    score++;
                }
                if ((double)CellValue(942, 6) == 43.0) {
                    score++;
                }
                if ((double)CellValue(729, 12) == -15.0) {
                    score++;
                }
                if ((double)CellValue(994, 12) == 4.0) {
                    score++;
                }
                if ((double)CellValue(1309, 14) == -38.0) {
                    score++;
                }
                if ((double)CellValue(1205, 5) == -45.0) {
                    score++;
                }
                if ((double)CellValue(49, 15) == -46.0) {
                    score++;
                }
                if ((double)CellValue(415, 3) == 48.0) {
                    score++;
                }
                if ((double)CellValue(943, 9) == -7.0) {
                    score++;
                }
                if ((double)CellValue(1033, 11) == -20.0) {
                    score++;
                }
                if ((double)CellValue(1118, 15) == 25.0) {
                    score++;
                }
                if ((double)CellValue(625, 14) == -4.0) {
                    score++;
                }
                if ((double)CellValue(601, 11) == 15.0) {
                    score++;
                }
                if ((double)CellValue(373, 6) == -22.0) {
                    score++;
                }
                if ((double)CellValue(469, 4) == 36.0) {
                    score++;
                }
                if ((double)CellValue(412, 14) == -20.0) {
                    score++;
                }
                if ((double)CellValue(1373, 11) == 23.0) {
                    score++;
                }
                if ((double)CellValue(41, 2) == -44.0) {
                    score++;
                }
                if ((double)CellValue(937, 9) == -45.0) {
                    score++;
                }
                if ((double)CellValue(1305, 11) == 20.0) {
                    score++;
                }
                if ((double)CellValue(530, 9) == 11.0) {
                    score++;
                }
                if ((double)CellValue(967, 7) == 34.0) {
                    score++;
                }
                if ((double)CellValue(415, 11) == -30.0) {
                    score++;
                }
                if ((double)CellValue(829, 11) == 19.0) {
                    score++;
                }
                if ((double)CellValue(1271, 5) == 9.0) {
                    score++;
                }
                if ((double)CellValue(453, 7) == 34.0) {
                    score++;
                }
                if ((double)CellValue(98, 12) == -8.0) {
                    score++;
                }
                if ((double)CellValue(745, 13) == -45.0) {
                    score++;
                }
                if ((double)CellValue(1477, 10) == -16.0) {
                    score++;
                }
                if ((double)CellValue(415, 10) == 20.0) {
                    score++;
                }
                if ((double)CellValue(736, 12) == -29.0) {
                    score++;
                }
                if ((double)CellValue(312, 3) == 10.0) {
                    score++;
                }
                if ((double)CellValue(457, 9) == -44.0) {
                    score++;
                }
                if ((double)CellValue(637, 2) == -28.0) {
                    score++;
                }
                if ((double)CellValue(386, 2) == -27.0) {
                    score++;
                }
                if ((double)CellValue(28, 2) == 37.0) {
                    score++;
                }
                if ((double)CellValue(1199, 9) == 48.0) {
                    score++;
                }
                if ((double)CellValue(1020, 6) == -24.0) {
                    score++;
                }
                if ((double)CellValue(1157, 15) == 27.0) {
                    score++;
                }
                if ((double)CellValue(883, 4) == -25.0) {
                    score++;
                }
                if ((double)CellValue(623, 4) == 46.0) {
                    score++;
                }
                if ((double)CellValue(833, 7) == 40.0) {
                    score++;
                }
                if ((double)CellValue(964, 3) == 24.0) {
                    score++;
                }
                if ((double)CellValue(612, 9) == -9.0) {
                    score++;
                }
                if ((double)CellValue(826, 14) == -28.0) {
                    score++;
                }
                // An expected value of 0.0 requires the cell to hold the number zero. The
                // comparison runs on whatever CellValue returns, with no separate handling of
                // blank cells.
                if ((double)CellValue(960, 3) == 0.0) {
                    score++;
                }
                if ((double)CellValue(278, 2) == 7.0) {
                    score++;
                }
                if ((double)CellValue(440, 3) == -6.0) {
                    score++;
                }
                if ((double)CellValue(838, 2) == 0.0) {
                    score++;
                }
                if ((double)CellValue(155, 7) == 20.0) {
                    score++;
                }
                if ((double)CellValue(1371, 12) == -19.0) {
                    score++;
                }
                if ((double)CellValue(1332, 9) == 35.0) {
                    score++;
                }
                if ((double)CellValue(365, 12) == -18.0) {
                    score++;
                }
                if ((double)CellValue(287, 1) == 36.0) {
                    score++;
                }
                if ((double)CellValue(74, 3) == -13.0) {
                    score++;
                }
                if ((double)CellValue(252, 6) == -1.0) {
                    score++;
                }
                if ((double)CellValue(545, 5) == 5.0) {
                    score++;
                }
                if ((double)CellValue(1094, 14) == 45.0) {
                    score++;
                }
                if ((double)CellValue(18, 5) == -12.0) {
                    score++;
                }
                if ((double)CellValue(1398, 10) == -32.0) {
                    score++;
                }
                if ((double)CellValue(195, 7) == -6.0) {
                    score++;
                }
                if ((double)CellValue(929, 2) == -6.0) {
                    score++;
                }
                if ((double)CellValue(1392, 7) == -37.0) {
                    score++;
                }
                if ((double)CellValue(467, 9) == -37.0) {
                    score++;
                }
                if ((double)CellValue(1062, 3) == -13.0) {
                    score++;
                }
                if ((double)CellValue(515, 6) == -12.0) {
                    score++;
                }
                if ((double)CellValue(191, 2) == 34.0) {
                    score++;
                }
                if ((double)CellValue(393, 11) == 22.0) {
                    score++;
                }
                if ((double)CellValue(1073, 4) == -47.0) {
                    score++;
                }
                if ((double)CellValue(690, 10) == -20.0) {
                    score++;
                }
                if ((double)CellValue(960, 9) == 28.0) {
                    score++;
                }
                if ((double)CellValue(106, 12) == 42.0) {
                    score++;
                }
                if ((double)CellValue(1083, 6) == -18.0) {
                    score++;
                }
                if ((double)CellValue(159, 3) == 30.0) {
                    score++;
                }
                if ((double)CellValue(1052, 12) == 17.0) {
                    score++;
                }
                if ((double)CellValue(1275, 13) == 11.0) {
                    score++;
                }
                if ((double)CellValue(1129, 15) == 26.0) {
                    score++;
                }
                if ((double)CellValue(745, 8) == 23.0) {
                    score++;
                }
                if ((double)CellValue(376, 6) == 49.0) {
                    score++;
                }
                if ((double)CellValue(65, 3) == 26.0) {
                    score++;
                }
                if ((double)CellValue(1176, 11) == 11.0) {
                    score++;
                }
                if ((double)CellValue(640, 1) == -7.0) {
                    score++;
                }
                if ((double)CellValue(641, 6) == -45.0) {
                    score++;
                }
                if ((double)CellValue(1379, 6) == 37.0) {
                    score++;
                }
                if ((double)CellValue(371, 11) == -18.0) {
                    score++;
                }
                if ((double)CellValue(1149, 8) == 4.0) {
                    score++;
                }
                if ((double)CellValue(114, 12) == 22.0) {
                    score++;
                }
                if ((double)CellValue(116, 3) == -4.0) {
                    score++;
                }
                if ((double)CellValue(786, 6) == 9.0) {
                    score++;
                }
                if ((double)CellValue(1449, 2) == -13.0) {
                    score++;
                }
                if ((double)CellValue(367, 15) == -24.0) {
                    score++;
                }
                // The third argument is twice the score, rendered as text. For example, a score of
                // 50 sends "100", and the maximum of 109 sends "218". Trim has no effect on a
                // formatted integer. The task number is passed through unchanged.
                if (ResultReporter.Report(taskNumber, score, (score + score).ToString().Trim())) {
                    return 1;
                }
            }
            // Reached both when no workbook is open and when the submission is not accepted.
            return 0;
        }
    }
}
