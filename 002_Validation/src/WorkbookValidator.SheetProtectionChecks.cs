/*
 * Grades two worksheet tasks in the active Excel workbook and passes each result to
 * ResultReporter.Report. One task compares fixed text in the first sheet against expected answers.
 * The other writes a line into the first sheet, unprotecting it first if needed. Both methods
 * return 1 only when a workbook is open and Report returns true, otherwise 0.
 */
using System;

namespace Validation
{
    internal partial class WorkbookValidator
    {
        public static int ValidateSheet(int taskId)
        {
            int score = 0;
            string detail = "";
            // With no open or no active workbook, nothing is reported and the method returns 0.
            if (ExcelHost.Application2.Workbooks.Count > 0 && ExcelHost.ActiveWorkbook != null)
            {
                var sheet = (Microsoft.Office.Interop.Excel.Worksheet)(ExcelHost.ActiveWorkbook.Sheets[1]);
                // Cells[5, 11] is K5, so the reported detail is K5's formula text, whether or not
                // the later checks pass.
                detail = ((Microsoft.Office.Interop.Excel.Range)sheet.Cells[5, 11]).Formula.ToString();
                if (detail == "Disables certain Data Protection Features")
                {
                    // Comparisons are exact and case-sensitive, and this expected value keeps its
                    // trailing space.
                    if (((Microsoft.Office.Interop.Excel.Range)sheet.Cells[6, 11]).Formula.ToString() == "Data Protection Administrator ")
                    {
                        if (((Microsoft.Office.Interop.Excel.Range)sheet.Cells[7, 11]).Formula.ToString() == "Does not require actual recovery of data")
                        {
                            if (((Microsoft.Office.Interop.Excel.Range)sheet.Cells[8, 11]).Formula.ToString() == "Backups will not complete successfully, use with caution")
                            {
                                if (((Microsoft.Office.Interop.Excel.Range)sheet.Cells[9, 11]).Formula.ToString() == "Recover Data on the SRX Option Diskette")
                                {
                                    // The score is only 1 when K5 through K9 all match. Any
                                    // mismatch leaves it at 0.
                                    score = score + 1;
                                }
                            }
                        }
                    }
                }
                if (ResultReporter.Report(taskId, score, detail.ToString().Trim()))
                {
                    return 1;
                }
            }
            return 0;
        }
        public static int UnprotectAndMark(int taskId)
        {
            int score = 0;
            string detail = "";
            if (ExcelHost.Application2.Workbooks.Count > 0 && ExcelHost.ActiveWorkbook != null)
            {
                // Both conditions must hold: sheet 1 has protected contents and sheet 2 does not.
                // Otherwise score stays 0 and detail stays empty.
                if (((Microsoft.Office.Interop.Excel.Worksheet)(ExcelHost.ActiveWorkbook.Sheets[1])).ProtectContents == true)
                {
                    // Inside this branch, detail is ProtectContents as text, which is "True".
                    detail = ((Microsoft.Office.Interop.Excel.Worksheet)(ExcelHost.ActiveWorkbook.Sheets[1])).ProtectContents.ToString();
                    if (((Microsoft.Office.Interop.Excel.Worksheet)(ExcelHost.ActiveWorkbook.Sheets[2])).ProtectContents == false)
                    {
                        try
                        {
                            ((Microsoft.Office.Interop.Excel.Worksheet)(ExcelHost.ActiveWorkbook.Sheets[1])).Cells[1, 1] = "Die SDG-Übungen wurden absolviert.";
                        }
                        catch
                        {
                            // This block runs only if writing to A1 threw. It then unprotects
                            // sheet 1 with the decoded StringTable entry and retries the write.
                            try
                            {
                                ((Microsoft.Office.Interop.Excel.Worksheet)(ExcelHost.ActiveWorkbook.Sheets[1])).Unprotect(StringTable.Decode(360873));
                                ((Microsoft.Office.Interop.Excel.Worksheet)(ExcelHost.ActiveWorkbook.Sheets[1])).Cells[1, 1] = "Die SDG-Übungen wurden absolviert.";
                                // Only this path earns a point. A direct write that succeeds
                                // leaves score at 0, and a failed unprotect or retry is swallowed.
                                score = score + 1;
                            }
                            catch { }
                        }
                    }
                }
                if (ResultReporter.Report(taskId, score, detail.ToString().Trim()))
                {
                    return 1;
                }
            }
            return 0;
        }
    }
}
