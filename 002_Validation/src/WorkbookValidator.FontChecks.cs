namespace Validation
{
    partial class WorkbookValidator
    {
        #region Methods

        /// <summary>
        /// Scores the font of cells A1 through A4 on the active workbook's first sheet by name and
        /// size, then hands the total to ResultReporter; returns 1 only when that report call
        /// returns true, otherwise 0.
        /// </summary>
        public static int CheckFontNameAndSize(int taskNumber)
        {
            int score = 0;

            // Both conditions must hold before any cell is read; with no open workbook or no
            // active one, nothing is reported and the method returns 0.
            if (ExcelHost.Application2.Workbooks.Count > 0 && ExcelHost.ActiveWorkbook != null)
            {
                score = 0;

                // Each cell's font name is lowercased and trimmed, then compared against two
                // decoded strings, with a point for each match; rows 1 and 3 use one pair of
                // decoded strings and rows 2 and 4 use another.
                if (((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[1, 1]).Font.Name.ToString().ToLower().Trim() == StringTable.Decode(184384))
                    score++;
                if (((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[1, 1]).Font.Name.ToString().ToLower().Trim() == StringTable.Decode(351712))
                    score++;
                if (((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[2, 1]).Font.Name.ToString().ToLower().Trim() == StringTable.Decode(323182))
                    score++;
                if (((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[2, 1]).Font.Name.ToString().ToLower().Trim() == StringTable.Decode(351735))
                    score++;
                if (((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[3, 1]).Font.Name.ToString().ToLower().Trim() == StringTable.Decode(184384))
                    score++;
                if (((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[3, 1]).Font.Name.ToString().ToLower().Trim() == StringTable.Decode(351712))
                    score++;
                if (((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[4, 1]).Font.Name.ToString().ToLower().Trim() == StringTable.Decode(323182))
                    score++;
                if (((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[4, 1]).Font.Name.ToString().ToLower().Trim() == StringTable.Decode(351735))
                    score++;

                // A size earns a point when the value from MaintenanceRunner.ToInt lies within 0.4
                // of its target: 22 for A1, 20 for A2, 10 for A3 and 14 for A4.
                if (System.Math.Abs(MaintenanceRunner.ToInt(((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[1, 1]).Font.Size.ToString()) - 22) < 0.4)
                    score++;
                if (System.Math.Abs(MaintenanceRunner.ToInt(((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[2, 1]).Font.Size.ToString()) - 20) < 0.4)
                    score++;
                if (System.Math.Abs(MaintenanceRunner.ToInt(((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[3, 1]).Font.Size.ToString()) - 10) < 0.4)
                    score++;
                if (System.Math.Abs(MaintenanceRunner.ToInt(((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[4, 1]).Font.Size.ToString()) - 14) < 0.4)
                    score++;

                // The third argument is double the score as text, so a score of 9 is reported as
                // "18"; the eight name checks and four size checks allow at most 12, which is
                // reported as "24".
                if (ResultReporter.Report(taskNumber, score, (score + score).ToString().Trim()))
                    return 1;
            }

            return 0;
        }
        
        /// <summary>
        /// Scores four style checks on cells A1 through A4 of the first sheet and reports the
        /// result, returning 1 only if ResultReporter.Report returns true.
        /// </summary>
        public static int CheckFontStyle(int taskNumber)
        {
            int score = 0;

            if (ExcelHost.Application2.Workbooks.Count > 0 && ExcelHost.ActiveWorkbook != null)
            {
                score = 0;

                // A point for bold in A1, then one for italic in A2; each value is cast straight
                // to bool.
                if ((bool)((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[1, 1]).Font.Bold)
                    score++;
                if ((bool)((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[2, 1]).Font.Italic)
                    score++;
                // Underline is compared through its string form against a decoded value, not as a
                // number.
                if (((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[3, 1]).Font.Underline.ToString() == StringTable.Decode(38012))
                    score++;
                // A4 earns its single point through either the decoded underline match or
                // strikethrough, so having both still adds only one.
                if(((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[4, 1]).Font.Underline.ToString() == StringTable.Decode(351778) || (bool)((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[4, 1]).Font.Strikethrough)
                    score++;

                // Four times the score is passed as text, so 3 passing checks report "12" and all
                // four report "16".
                if (ResultReporter.Report(taskNumber, score, (score + score + score + score).ToString().Trim()))
                    return 1;
            }

            // Reached when no workbook is active or when the report call returns false.
            return 0;
        }


        #endregion
    }
}
