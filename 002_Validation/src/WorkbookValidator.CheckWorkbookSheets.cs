/*
 * Grades the sheet layout of the workbook open in the Excel host and reports a score for the given
 * task. StateHolder.AccessVersion picks one of three branches. Each branch first requires four
 * named sheets at positions 1 to 4, then compares column A of those sheets row by row. A full
 * match raises the score from 30 to 31. The score goes to ResultReporter.Report, and the method
 * returns 1 only when that call returns true.
 */
using System;
using Microsoft.Office.Interop.Excel;


namespace Validation
{
    partial class WorkbookValidator
    {
        /// <summary>
        /// Returns 0 without reporting when no workbook is open, when there is no active workbook,
        /// or when the report call returns false.
        /// </summary>
        public static int CheckWorkbookSheets(int taskId)
        {
            int result;

            // Stays 0 if any sheet-position check fails, and 0 is still reported in that case.
            Int32 score = 0;
            // Shared row counter: the first and third branches loop it from 1 to 30, and the
            // middle branch fixes it at 20.
            int e = 0;


            if (ExcelHost.Application2.Workbooks.Count > 0)
            {
                if (ExcelHost.ActiveWorkbook != null)
                {
                    // Compared against decoded strings from StringTable, so each branch expects
                    // its own set of sheet names.
                    if (StateHolder.AccessVersion == StringTable.Decode(17179))
                    {
                        // The four checks pin the named sheets to positions 4, 2, 1 and 3. Once
                        // they pass, the numeric Sheets[n] lookups below reach those same named
                        // sheets.
                        if (((Worksheet)ExcelHost.ActiveWorkbook.Sheets[StringTable.Decode(278457)]).Index == 4)
                        {
                            if (((Worksheet)ExcelHost.ActiveWorkbook.Sheets[StringTable.Decode(350696)]).Index == 2)
                            {
                                if (((Worksheet)ExcelHost.ActiveWorkbook.Sheets[StringTable.Decode(350612)]).Index == 1)
                                {
                                    if (((Worksheet)ExcelHost.ActiveWorkbook.Sheets[StringTable.Decode(350713)]).Index == 3)
                                    {

                                        score = 0;
                                        // A row counts only when all four sheets match in column
                                        // A. For e = 3, sheet 4 must hold "3", sheet 2 must
                                        // contain the decoded text, sheet 1 must hold "a2" and
                                        // sheet 3 must hold "á2".
                                        for (e = 1; e <= 30; e++)
                                        {
                                            // Value is null for an empty cell; Convert.ToString turns
                                            // that into an empty string, so the row counts as a miss.
                                            if (Convert.ToString((object)((Range)((Worksheet)ExcelHost.ActiveWorkbook.Sheets[4]).Cells[e, 1]).Value) == e.ToString())
                                            {
                                                // Sheet 2 is tested with Contains rather than
                                                // equality, so extra text around the decoded string
                                                // still matches.
                                                if (Convert.ToString((object)((Range)((Worksheet)ExcelHost.ActiveWorkbook.Sheets[2]).Cells[e, 1]).Value).Contains(StringTable.Decode(1005)))
                                                {
                                                    if (Convert.ToString((object)((Range)((Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[e, 1]).Value) == 'a'.ToString() + (e - 1).ToString())
                                                    {
                                                        if (Convert.ToString((object)((Range)((Worksheet)ExcelHost.ActiveWorkbook.Sheets[3]).Cells[e, 1]).Value) == 'á'.ToString() + (e - 1).ToString())
                                                        {

                                                            score++;
                                                        }
                                                    }
                                                }
                                            }


                                        }
                                        // 30 means every row from 1 to 30 matched, and the bump to
                                        // 31 marks that full match.
                                        if (score == 30)
                                        {
                                            score++;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else if (StateHolder.AccessVersion == StringTable.Decode(2012))
                    {
                        // Same position rules as the first branch, but with a different set of
                        // decoded sheet names.
                        if (((Worksheet)ExcelHost.ActiveWorkbook.Sheets[StringTable.Decode(350736)]).Index == 4)
                        {
                            if (((Worksheet)ExcelHost.ActiveWorkbook.Sheets[StringTable.Decode(350751)]).Index == 2)
                            {
                                if (((Worksheet)ExcelHost.ActiveWorkbook.Sheets[StringTable.Decode(350766)]).Index == 1)
                                {
                                    if (((Worksheet)ExcelHost.ActiveWorkbook.Sheets[StringTable.Decode(350795)]).Index == 3)
                                    {

                                        score = 0;
                                        // This branch samples only row 20 and does not test sheet
                                        // 2 at all.
                                        e = 20;
                                        // Row 20 must hold "20" on sheet 4, "a19" on sheet 1 and
                                        // "á19" on sheet 3.
                                        if (Convert.ToString((object)((Range)((Worksheet)ExcelHost.ActiveWorkbook.Sheets[4]).Cells[e, 1]).Value) == e.ToString())
                                        {
                                            if (Convert.ToString((object)((Range)((Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[e, 1]).Value) == 'a'.ToString() + (e - 1).ToString())
                                            {
                                                if (Convert.ToString((object)((Range)((Worksheet)ExcelHost.ActiveWorkbook.Sheets[3]).Cells[e, 1]).Value) == 'á'.ToString() + (e - 1).ToString())
                                                {

                                                    // Set directly to 30 rather than counted, so that
                                                    // the shared step below turns it into 31.
                                                    score = 30;
                                                }
                                            }
                                        }
                                        // A passing row 20 therefore ends at 31, the same as a
                                        // full pass in the other branches, and any failure leaves
                                        // 0.
                                        if (score == 30)
                                        {
                                            score++;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else
                    {

                        // Fallback for any other AccessVersion value, using a third set of decoded
                        // sheet names.
                        if (((Worksheet)ExcelHost.ActiveWorkbook.Sheets[StringTable.Decode(350824)]).Index == 4)
                        {
                            if (((Worksheet)ExcelHost.ActiveWorkbook.Sheets[StringTable.Decode(350841)]).Index == 2)
                            {
                                if (((Worksheet)ExcelHost.ActiveWorkbook.Sheets[StringTable.Decode(350858)]).Index == 1)
                                {
                                    if (((Worksheet)ExcelHost.ActiveWorkbook.Sheets[StringTable.Decode(350887)]).Index == 3)
                                    {
                                        //행마다 돌리기                    
                                        score = 0;
                                        for (e = 1; e <= 30; e++)
                                        {
                                            if (Convert.ToString((object)((Range)((Worksheet)ExcelHost.ActiveWorkbook.Sheets[4]).Cells[e, 1]).Value) == e.ToString())
                                            {
                                                // The match text differs from the first branch; the
                                                // rest of the row test is the same.
                                                if (Convert.ToString((object)((Range)((Worksheet)ExcelHost.ActiveWorkbook.Sheets[2]).Cells[e, 1]).Value).Contains(StringTable.Decode(35090)))
                                                {
                                                    if (Convert.ToString((object)((Range)((Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[e, 1]).Value) == 'a'.ToString() + (e - 1).ToString())
                                                    {
                                                        if (Convert.ToString((object)((Range)((Worksheet)ExcelHost.ActiveWorkbook.Sheets[3]).Cells[e, 1]).Value) == 'á'.ToString() + (e - 1).ToString())
                                                        {

                                                            score++;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        // As in the first branch, all 30 rows matching yields 31.
                                        if (score == 30)
                                        {
                                            score++;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // The third argument is twice the score as a string, so 31 is sent as "62" and
                    // 0 as "0".
                    if (ResultReporter.Report(taskId, score, (score + score).ToString().Trim()))
                    {
                        result = 1;
                        return result;
                    }
                }

            }
            // Reached when no workbook is open, when the active workbook is null, or when Report
            // returns false.
            result = 0;
            return result;


        }
    }
}
