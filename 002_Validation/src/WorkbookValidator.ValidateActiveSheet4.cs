/*
 * Scores the active Excel worksheet by comparing fixed cells with expected values and passes the
 * total to ResultReporter. ValidateActiveSheet4 first confirms that a workbook is open. It then
 * reads nine header cells in row 1 as text and compares them with strings from StringTable.Decode,
 * and reads one hundred scattered cells as numbers and compares them with fixed whole numbers.
 * Each match adds one point, so the score runs from 0 to 109. Every cell read goes through
 * CellValue, which looks up the active sheet again on each call.
 */
namespace Validation {
    
    internal partial class WorkbookValidator {
        /// <summary>
        /// Returns the raw value of one cell on whichever sheet is active when it is called, so the
        /// result follows the sheet currently active in Excel rather than a sheet fixed at the
        /// start. Row and column are 1-based, as in Excel's Cells collection, so CellValue(1, 3)
        /// reads C1. The active sheet must be a worksheet, because the cast on the next line throws
        /// InvalidCastException for a sheet of another kind.
        /// </summary>
        private static object CellValue(int row, int column) {
            // The workbook and sheet are fetched fresh on every call, so each of the 109 checks
            // makes its own chain of COM calls through ExcelHost.ActiveWorkbook instead of sharing
            // one sheet reference.
            Microsoft.Office.Interop.Excel._Worksheet sheet = (Microsoft.Office.Interop.Excel.Worksheet)((Microsoft.Office.Interop.Excel._Workbook)ExcelHost.ActiveWorkbook).ActiveSheet;
            // get_Value with Type.Missing returns the value boxed as Excel holds it, for example a
            // double for a number, a string for text and null for an empty cell. The checks depend
            // on this typing: the header checks turn the box into text with Convert.ToString, and
            // the numeric checks accept it only when it is a double.
            return ((Microsoft.Office.Interop.Excel.Range)sheet.Cells[row, column]).get_Value(System.Type.Missing);
        }

        /// <summary>
        /// Computes the score for the active sheet and reports it. taskNumber plays no part in the
        /// checks and is only passed on to ResultReporter.Report. The return value shows whether
        /// reporting succeeded, not the score itself: 1 when Report returns true, and 0 when Report
        /// returns false or when no workbook is open.
        /// </summary>
        public static int ValidateActiveSheet4(int taskNumber) {
            // The score is a plain count of matches. It is never lowered, so a wrong cell costs
            // nothing beyond the point it would have earned.
            int score = 0;
            // Both conditions must hold before any cell is read: at least one workbook is open in
            // the Excel instance behind ExcelHost.Application2, and ActiveWorkbook is not null.
            // The && stops at the first false test. With no workbook open, ActiveWorkbook is not
            // consulted, no cell is read, Report is not called and the method returns 0.
            if (((Microsoft.Office.Interop.Excel._Application)ExcelHost.Application2).Workbooks.Count > 0 && ExcelHost.ActiveWorkbook != null) {
                score = 0;
                // The nine header checks read row 1 in columns A to E, H, K, M and O. They compare
                // text with ==, which is an ordinal, case-sensitive match, so a difference in
                // letter case or an extra space counts as a miss. Convert.ToString turns a numeric
                // header cell into its default text in the current culture, so such a cell matches
                // only if the expected string is exactly that text.
                if (System.Convert.ToString(CellValue(1, 1)) == StringTable.Decode(394227)) {
                    score++;
                }
                if (System.Convert.ToString(CellValue(1, 2)) == StringTable.Decode(394240)) {
                    score++;
                }
                if (System.Convert.ToString(CellValue(1, 3)) == StringTable.Decode(394253)) {
                    score++;
                }
                if (System.Convert.ToString(CellValue(1, 4)) == StringTable.Decode(394266)) {
                    score++;
                }
                if (System.Convert.ToString(CellValue(1, 5)) == StringTable.Decode(394279)) {
                    score++;
                }
                if (System.Convert.ToString(CellValue(1, 8)) == StringTable.Decode(394292)) {
                    score++;
                }
                if (System.Convert.ToString(CellValue(1, 11)) == StringTable.Decode(394305)) {
                    score++;
                }
                if (System.Convert.ToString(CellValue(1, 13)) == StringTable.Decode(394318)) {
                    score++;
                }
                if (System.Convert.ToString(CellValue(1, 15)) == StringTable.Decode(394331)) {
                    score++;
                }
                // Each numeric check takes the cell value as a double and compares it for exact
                // equality. Only a box holding a double, which is what Excel supplies for numeric
                // cells, can match; an empty or text cell is a miss. Every expected value is a
                // whole number, and whole numbers of this size are represented exactly in a
                // double, so exact equality matches a correctly entered value. A cell that
                // displays the same number but holds a computed fraction does not match.
                if (CellValue(1471, 14) as double? == 20.0) {
                    score++;
                }
                // The numeric checks are independent of one another and of the header checks. Each
                // one adds a point on a match, none of them stops the run, and their order does
                // not change the total. Some rows are checked in several columns, such as row 415
                // at columns C, K and J, and row 412 at D and N. Each cell position earns its own
                // point.
                if (CellValue(1092, 3) as double? == -45.0) {
                    score++;
                }
                if (CellValue(652, 4) as double? == -39.0) {
                    score++;
                }
                if (CellValue(232, 4) as double? == -15.0) {
                    score++;
                }
                if (CellValue(580, 2) as double? == -19.0) {
                    score++;
                }
                if (CellValue(1150, 3) as double? == -45.0) {
                    score++;
                }
                if (CellValue(412, 4) as double? == 3.0) {
                    score++;
                }
                if (CellValue(181, 14) as double? == -36.0) {
                    score++;
                }
                if (CellValue(1067, 13) as double? == -45.0) {
                    score++;
                }
                if (CellValue(539, 10) as double? == 8.0) {
                    score++;
                }
                if (CellValue(942, 6) as double? == 43.0) {
                    score++;
                }
                if (CellValue(729, 12) as double? == -15.0) {
                    score++;
                }
                if (CellValue(994, 12) as double? == 4.0) {
                    score++;
                }
                if (CellValue(1309, 14) as double? == -38.0) {
                    score++;
                }
                if (CellValue(1205, 5) as double? == -45.0) {
                    score++;
                }
                if (CellValue(49, 15) as double? == -46.0) {
                    score++;
                }
                if (CellValue(415, 3) as double? == 48.0) {
                    score++;
                }
                if (CellValue(943, 9) as double? == -7.0) {
                    score++;
                }
                if (CellValue(1033, 11) as double? == -20.0) {
                    score++;
                }
                if (CellValue(1118, 15) as double? == 25.0) {
                    score++;
                }
                if (CellValue(625, 14) as double? == -4.0) {
                    score++;
                }
                if (CellValue(601, 11) as double? == 15.0) {
                    score++;
                }
                if (CellValue(373, 6) as double? == -22.0) {
                    score++;
                }
                if (CellValue(469, 4) as double? == 36.0) {
                    score++;
                }
                if (CellValue(412, 14) as double? == -20.0) {
                    score++;
                }
                if (CellValue(1373, 11) as double? == 23.0) {
                    score++;
                }
                if (CellValue(41, 2) as double? == -44.0) {
                    score++;
                }
                if (CellValue(937, 9) as double? == -45.0) {
                    score++;
                }
                if (CellValue(1305, 11) as double? == 20.0) {
                    score++;
                }
                if (CellValue(530, 9) as double? == 11.0) {
                    score++;
                }
                if (CellValue(967, 7) as double? == 34.0) {
                    score++;
                }
                if (CellValue(415, 11) as double? == -30.0) {
                    score++;
                }
                if (CellValue(829, 11) as double? == 19.0) {
                    score++;
                }
                if (CellValue(1271, 5) as double? == 9.0) {
                    score++;
                }
                if (CellValue(453, 7) as double? == 34.0) {
                    score++;
                }
                if (CellValue(98, 12) as double? == -8.0) {
                    score++;
                }
                if (CellValue(745, 13) as double? == -45.0) {
                    score++;
                }
                if (CellValue(1477, 10) as double? == -16.0) {
                    score++;
                }
                if (CellValue(415, 10) as double? == 20.0) {
                    score++;
                }
                if (CellValue(736, 12) as double? == -29.0) {
                    score++;
                }
                if (CellValue(312, 3) as double? == 10.0) {
                    score++;
                }
                if (CellValue(457, 9) as double? == -44.0) {
                    score++;
                }
                if (CellValue(637, 2) as double? == -28.0) {
                    score++;
                }
                if (CellValue(386, 2) as double? == -27.0) {
                    score++;
                }
                if (CellValue(28, 2) as double? == 37.0) {
                    score++;
                }
                if (CellValue(1199, 9) as double? == 48.0) {
                    score++;
                }
                if (CellValue(1020, 6) as double? == -24.0) {
                    score++;
                }
                if (CellValue(1157, 15) as double? == 27.0) {
                    score++;
                }
                if (CellValue(883, 4) as double? == -25.0) {
                    score++;
                }
                if (CellValue(623, 4) as double? == 46.0) {
                    score++;
                }
                if (CellValue(833, 7) as double? == 40.0) {
                    score++;
                }
                if (CellValue(964, 3) as double? == 24.0) {
                    score++;
                }
                if (CellValue(612, 9) as double? == -9.0) {
                    score++;
                }
                if (CellValue(826, 14) as double? == -28.0) {
                    score++;
                }
                // An expected value of 0.0 requires the cell to hold the number zero; a blank
                // cell gives no double and does not match.
                if (CellValue(960, 3) as double? == 0.0) {
                    score++;
                }
                if (CellValue(278, 2) as double? == 7.0) {
                    score++;
                }
                if (CellValue(440, 3) as double? == -6.0) {
                    score++;
                }
                if (CellValue(838, 2) as double? == 0.0) {
                    score++;
                }
                if (CellValue(155, 7) as double? == 20.0) {
                    score++;
                }
                if (CellValue(1371, 12) as double? == -19.0) {
                    score++;
                }
                if (CellValue(1332, 9) as double? == 35.0) {
                    score++;
                }
                if (CellValue(365, 12) as double? == -18.0) {
                    score++;
                }
                if (CellValue(287, 1) as double? == 36.0) {
                    score++;
                }
                if (CellValue(74, 3) as double? == -13.0) {
                    score++;
                }
                if (CellValue(252, 6) as double? == -1.0) {
                    score++;
                }
                if (CellValue(545, 5) as double? == 5.0) {
                    score++;
                }
                if (CellValue(1094, 14) as double? == 45.0) {
                    score++;
                }
                if (CellValue(18, 5) as double? == -12.0) {
                    score++;
                }
                if (CellValue(1398, 10) as double? == -32.0) {
                    score++;
                }
                if (CellValue(195, 7) as double? == -6.0) {
                    score++;
                }
                if (CellValue(929, 2) as double? == -6.0) {
                    score++;
                }
                if (CellValue(1392, 7) as double? == -37.0) {
                    score++;
                }
                if (CellValue(467, 9) as double? == -37.0) {
                    score++;
                }
                if (CellValue(1062, 3) as double? == -13.0) {
                    score++;
                }
                if (CellValue(515, 6) as double? == -12.0) {
                    score++;
                }
                if (CellValue(191, 2) as double? == 34.0) {
                    score++;
                }
                if (CellValue(393, 11) as double? == 22.0) {
                    score++;
                }
                if (CellValue(1073, 4) as double? == -47.0) {
                    score++;
                }
                if (CellValue(690, 10) as double? == -20.0) {
                    score++;
                }
                if (CellValue(960, 9) as double? == 28.0) {
                    score++;
                }
                if (CellValue(106, 12) as double? == 42.0) {
                    score++;
                }
                if (CellValue(1083, 6) as double? == -18.0) {
                    score++;
                }
                if (CellValue(159, 3) as double? == 30.0) {
                    score++;
                }
                if (CellValue(1052, 12) as double? == 17.0) {
                    score++;
                }
                if (CellValue(1275, 13) as double? == 11.0) {
                    score++;
                }
                if (CellValue(1129, 15) as double? == 26.0) {
                    score++;
                }
                if (CellValue(745, 8) as double? == 23.0) {
                    score++;
                }
                if (CellValue(376, 6) as double? == 49.0) {
                    score++;
                }
                if (CellValue(65, 3) as double? == 26.0) {
                    score++;
                }
                if (CellValue(1176, 11) as double? == 11.0) {
                    score++;
                }
                if (CellValue(640, 1) as double? == -7.0) {
                    score++;
                }
                if (CellValue(641, 6) as double? == -45.0) {
                    score++;
                }
                if (CellValue(1379, 6) as double? == 37.0) {
                    score++;
                }
                if (CellValue(371, 11) as double? == -18.0) {
                    score++;
                }
                if (CellValue(1149, 8) as double? == 4.0) {
                    score++;
                }
                if (CellValue(114, 12) as double? == 22.0) {
                    score++;
                }
                if (CellValue(116, 3) as double? == -4.0) {
                    score++;
                }
                if (CellValue(786, 6) as double? == 9.0) {
                    score++;
                }
                if (CellValue(1449, 2) as double? == -13.0) {
                    score++;
                }
                if (CellValue(367, 15) as double? == -24.0) {
                    score++;
                }
                // Report receives the task number, the raw score and, as the third argument, twice
                // the score as text. For example, 37 matches give score 37 and the string "74",
                // and all 109 matches give "218". Report's boolean result alone decides whether
                // the method returns 1.
                if (ResultReporter.Report(taskNumber, score, (score + score).ToString().Trim())) {
                    return 1;
                }
            }
            // This line is reached both when no workbook is open and when Report returns false. A
            // return of 0 therefore does not tell the caller which of the two happened, and on the
            // first path nothing was reported at all.
            return 0;
        }
    }
}
