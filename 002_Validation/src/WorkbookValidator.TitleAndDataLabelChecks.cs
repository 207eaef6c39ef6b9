/*
 * Static checks that grade an open Excel workbook through ExcelHost.Application2 and pass each
 * outcome to ResultReporter.Report. Every method first needs at least one open workbook and a
 * non-null ActiveWorkbook. If either is missing, it returns 0 without reporting. Otherwise it
 * builds a score from cell text, cell formulas and values, cell positions or chart data labels. It
 * passes the task id, the score and a text detail to Report, and returns 1 only when Report
 * returns true. The position check also reads StateHolder.AccessVersion and the ExtendedCheck
 * flags, and the two chart checks change the active workbook, sheet and selection before reading.
 */
using System;
using Excel = Microsoft.Office.Interop.Excel;
using System.Windows.Forms;
using System.Resources;
using Microsoft.Office.Interop.Word;
using WD = Microsoft.Office.Interop.Word;
using Microsoft.Vbe.Interop;
using System.Windows;
using System.Data.Odbc;
using Microsoft.Office.Core;
using System.Data.OleDb;
using Microsoft.Office.Interop.PowerPoint;
using PPT = Microsoft.Office.Interop.PowerPoint;
using MSP = Microsoft.Office.Interop.MSProject;
using Microsoft.Win32;

namespace Validation
{
    partial class WorkbookValidator
    {
        /// <summary>
        /// Compares the formula text of I1 on the first sheet of the active workbook with the
        /// literal, case-sensitively, so "hier Namen angeben!" fails here but passes
        /// ValidateTitleIgnoreCase. A match gives score 1 and reports that text; otherwise score 0
        /// and an empty string are reported.
        /// </summary>
        public static int ValidateTitleText(int taskId)
        {
            int score = 0;
            string foundText = "";

            if (ExcelHost.Application2.Workbooks.Count > 0)
            {
                if (ExcelHost.ActiveWorkbook != null)
                {
                    if (ExcelHost.Application2.Sheets[1].Range[@"I1"].FormulaR1C1.ToString()==@"Hier Namen angeben!")
                    {
                        foundText = ExcelHost.Application2.Sheets[1].Range[@"I1"].FormulaR1C1.ToString();
                        score++;
                    }
                    if (ResultReporter.Report(taskId, score, foundText.ToString().Trim()))
                        return 1;
                }
            }

            return 0;
        }

        /// <summary>
        /// Passes only when every cell in rows 4 to 23 of the five columns named by
        /// MaintenanceRunner.Chr(100) to Chr(104), 100 cells in all, holds a formula. Its value
        /// must be within 2 of the row-26 value of its column times the column-C value of its row.
        /// For example, with 0.5 in row 26 and 40 in C7, the row-7 cell must be a formula yielding
        /// a value from 18 to 22 inclusive.
        /// </summary>
        public static int ValidateCellValues(int taskId)
        {
            int score = 0;
            int column = 0;

            if (ExcelHost.Application2.Workbooks.Count > 0)
            {
                if (ExcelHost.ActiveWorkbook != null)
                {
                    bool errorFound = false;
                    try
                    {
                        // The break below leaves only the column loop, so the remaining rows are
                        // still read. They cannot clear errorFound, and a failure among them only
                        // sets it again.
                        for (int row = 4; row <= 23; row++)
                        {
                            for (column = 100; column <= 104; column++)
                            {
                                // Cells are read from the active sheet rather than a fixed sheet
                                // index, so the result depends on which sheet is active;
                                // float.Parse follows the current culture's number format.
                                float actual = float.Parse(ExcelHost.Application2.ActiveSheet.Range[MaintenanceRunner.Chr(column) + row.ToString()].Value.ToString());
                                float expected = float.Parse(ExcelHost.Application2.ActiveSheet.Range[MaintenanceRunner.Chr(column) + @"26"].Value.ToString()) * float.Parse(ExcelHost.Application2.ActiveSheet.Range[(@"C").ToString() + row.ToString()].Value.ToString());

                                // A deviation of more than 2 either way counts as an error. A typed
                                // constant fails no matter what its value is.
                                if (!ExcelHost.Application2.ActiveSheet.Range[MaintenanceRunner.Chr(column) + row.ToString()].HasFormula || Math.Abs(actual - expected) > 2)
                                {
                                    errorFound = true;
                                    break;
                                }
                            }
                        }
                    }
                    catch
                    {
                        // A parse or read failure fails the check as a wrong value does: the point
                        // below is added only when no error was found. The text passed to the
                        // report is "True" or "False" and tells whether an error was found.
                        errorFound = true;
                    }

                    if (!errorFound)
                        score++;
                    if (ResultReporter.Report(taskId, score, errorFound.ToString().Trim()))
                        return 1;
                }
            }

            return 0;
        }

        /// <summary>
        /// Picks the sheet by StateHolder.AccessVersion and scores 1 when the Top of C1 is within 5
        /// of 34.5 and the Top of A1 is within the branch's tolerance of its target.
        /// "Rechnungsvordruck" uses sheet "Logo", "Angebot" the first sheet, "Stunden" sheet
        /// "Ctm-Eff", and any other value sheet "Ctm_CTP_WfH".
        /// </summary>
        public static int ValidateShapePositions(int taskId)
        {
            int score = 0;

            if (ExcelHost.Application2.Workbooks.Count > 0 && ExcelHost.ActiveWorkbook != null)
            {
                if (StateHolder.AccessVersion == @"Rechnungsvordruck")
                {
                    // For this version the targets are the same whether or not an ExtendedCheck
                    // flag is set: A1 must sit within 5 of 103.5, so 108 passes (4.5 off) and 109
                    // fails.
                    if (ExtendedCheckOne == true || ExtendedCheckTwo == true || ExtendedCheckThree == true || ExtendedCheckFour == true)
                    {
                        if (Math.Abs((ExcelHost.Application2.Sheets[@"Logo"].Range[@"C1"].Top - 34.5)) < 5)
                        {
                            if (Math.Abs((ExcelHost.Application2.Sheets[@"Logo"].Range[@"A1"].Top - 103.5)) < 5)
                            {
                                score++;
                            }
                        }
                    }
                    else
                    {
                        if (Math.Abs((ExcelHost.Application2.Sheets[@"Logo"].Range[@"C1"].Top - 34.5)) < 5)
                        {
                            if (Math.Abs((ExcelHost.Application2.Sheets[@"Logo"].Range[@"A1"].Top - 103.5)) < 5)
                            {
                                score++;
                            }
                        }
                    }
                }
                else if (StateHolder.AccessVersion == @"Angebot")
                {
                    // The first sheet is used by position here, and A1's target is 111 on both
                    // flag paths.
                    if (ExtendedCheckOne == true || ExtendedCheckTwo == true || ExtendedCheckThree == true || ExtendedCheckFour == true)
                    {
                        if (Math.Abs((ExcelHost.Application2.Sheets[1].Range[@"C1"].Top - 34.5)) < 5)
                        {
                            if (Math.Abs((ExcelHost.Application2.Sheets[1].Range[@"A1"].Top - 111)) < 5)
                            {
                                score++;
                            }
                        }
                    }
                    else
                    {
                        if (Math.Abs((ExcelHost.Application2.Sheets[1].Range[@"C1"].Top - 34.5)) < 5)
                        {
                            if (Math.Abs((ExcelHost.Application2.Sheets[1].Range[@"A1"].Top - 111)) < 5)
                            {
                                score++;
                            }
                        }
                    }
                }
                else if (StateHolder.AccessVersion == "Stunden")
                {
                    // Only this version changes with the flags. With any of the four set, A1 must
                    // be less than 10 away from 102, so 111 passes (9 off). With none set, it must
                    // be within 5 of 111.
                    if (ExtendedCheckOne == true || ExtendedCheckTwo == true || ExtendedCheckThree == true || ExtendedCheckFour == true)
                    {
                        Excel.Worksheet objWorksheet = ExcelHost.Application2.Sheets["Ctm-Eff"];

                        if (Math.Abs(objWorksheet.Range[@"C1"].Top - 34.5) < 5)
                        {
                            if (Math.Abs(objWorksheet.Range[@"A1"].Top - 102) < 10)
                            {
                                score++;
                            }
                        }
                    }
                    else
                    {
                        if (Math.Abs((ExcelHost.Application2.Sheets[@"Ctm-Eff"].Range[@"C1"].Top - 34.5)) < 5)
                        {
                            if (Math.Abs((ExcelHost.Application2.Sheets[@"Ctm-Eff"].Range[@"A1"].Top - 111)) < 5)
                            {
                                score++;
                            }
                        }
                    }
                }
                else
                {
                    // Any version other than the three named ones lands here, including an empty
                    // or unexpected value. Sheets indexed by a name that does not exist throw, and
                    // nothing in this method catches it.
                    if (ExtendedCheckOne == true || ExtendedCheckTwo == true || ExtendedCheckThree == true || ExtendedCheckFour == true)
                    {
                        if (Math.Abs((ExcelHost.Application2.Sheets[@"Ctm_CTP_WfH"].Range[@"C1"].Top - 34.5)) < 5)
                        {
                            if (Math.Abs((ExcelHost.Application2.Sheets[@"Ctm_CTP_WfH"].Range[@"A1"].Top - 111)) < 5)
                            {
                                score++;
                            }
                        }
                    }
                    else
                    {
                        if (Math.Abs((ExcelHost.Application2.Sheets[@"Ctm_CTP_WfH"].Range[@"C1"].Top - 34.5)) < 5)
                        {
                            if (Math.Abs((ExcelHost.Application2.Sheets[@"Ctm_CTP_WfH"].Range[@"A1"].Top - 111)) < 5)
                            {
                                score++;
                            }
                        }
                    }
                }

                // Unlike the other checks, the text detail is the number of open workbooks, not a
                // value read from a cell.
                if (ResultReporter.Report(taskId, score, ExcelHost.Application2.Workbooks.Count.ToString().Trim()))
                    return 1;
            }

            return 0;
        }

        /// <summary>
        /// Same check as ValidateTitleText, but both sides are lower-cased with the current culture
        /// first, so any casing of the phrase scores 1. The reported text keeps the cell's own
        /// casing.
        /// </summary>
        public static int ValidateTitleIgnoreCase(int taskId)
        {
            int score = 0;
            string foundText = "";

            if (ExcelHost.Application2.Workbooks.Count > 0)
            {
                if (ExcelHost.ActiveWorkbook != null)
                {
                    if (ExcelHost.Application2.Sheets[1].Range[@"I1"].FormulaR1C1.ToString().ToLower()==@"hier namen angeben!".ToLower())
                    {
                        foundText = ExcelHost.Application2.Sheets[1].Range[@"I1"].FormulaR1C1.ToString();
                        score++;
                    }
                    if (ResultReporter.Report(taskId, score, foundText.ToString().Trim()))
                        return 1;
                }
            }

            return 0;
        }

        /// <summary>
        /// Scores 1 only when MaintenanceRunner.StrComp of A5's formula text against "Feiertage"
        /// returns 0 and MaintenanceRunner.ToInt of A5's value is 109 or 355. Either number gives
        /// the same score and reports the value text; any other case reports score 0 with an empty
        /// string.
        /// </summary>
        public static int ValidateStatusCode(int taskId)
        {
            int score = 0;
            string foundText = "";

            if (ExcelHost.Application2.Workbooks.Count > 0)
            {
                if (ExcelHost.ActiveWorkbook != null)
                {
                    if (MaintenanceRunner.StrComp(ExcelHost.ActiveWorkbook.Sheets[1].Range[@"A5"].FormulaR1C1.ToString(), @"Feiertage", 1) == 0)
                    {
                        if (MaintenanceRunner.ToInt(ExcelHost.ActiveWorkbook.Sheets[1].Range[@"A5"].Value.ToString()) == 109)
                        {
                            foundText = ExcelHost.ActiveWorkbook.Sheets[1].Range[@"A5"].Value.ToString();
                            score++;
                        }
                        else if (MaintenanceRunner.ToInt(ExcelHost.ActiveWorkbook.Sheets[1].Range[@"A5"].Value.ToString()) == 355)
                        {
                            foundText = ExcelHost.ActiveWorkbook.Sheets[1].Range[@"A5"].Value.ToString();
                            score++;
                        }
                    }

                    if (ResultReporter.Report(taskId, score, foundText.ToString().Trim()))
                        return 1;
                }
            }

            return 0;
        }

        /// <summary>
        /// Activates the first workbook and selects the first shape on its first sheet; the
        /// SeriesCollection call reads window 1's ActiveChart, so it depends on these steps running
        /// first. The score counts how many of points 1 to 12 of the first series have a data
        /// label, from 0 to 12. The reported text is twice the score, so 7 labelled points report
        /// "14".
        /// </summary>
        public static int CountDataLabels(int taskId)
        {
            int score = 0;
            int pointIndex = 0;

            if (ExcelHost.Application2.Workbooks.Count > 0)
            {
                if (ExcelHost.ActiveWorkbook != null)
                {
                    ExcelHost.Application2.Workbooks[1].Activate();
                    ExcelHost.ActiveWorkbook.Sheets[1].Select();        
                    ExcelHost.ActiveWorkbook.Sheets[1].Shapes.Item(1).Select();
                    Excel.SeriesCollection series = ExcelHost.Application2.Windows[1].ActiveChart.SeriesCollection();  

                    score = 0;
                    // The loop always asks for twelve points. No try block surrounds these calls,
                    // so an error from Points or from the selection steps escapes to the caller
                    // instead of being reported.
                    for (pointIndex = 1; pointIndex <= 12; pointIndex++)
                    {
                        if (series.Item(1).Points(pointIndex).HasDataLabel)
                        {
                            score++; 
                        }
                    }

                    if (ResultReporter.Report(taskId, score, (score + score).ToString().Trim()))
                        return 1;
                }
            }

            return 0;
        }

        /// <summary>
        /// Uses the same selection steps as CountDataLabels. Each labelled point among points 1 to
        /// 12 adds 1, and another 1 if its label shows a percentage, so the score runs from 0 to
        /// 24. With 12 labels of which 5 show percentages, the score is 17 and the reported text is
        /// "51".
        /// </summary>
        public static int CountPercentageLabels(int taskId)
        {
            int score = 0;
            int pointIndex = 0;

            if (ExcelHost.Application2.Workbooks.Count > 0)
            {
                if (ExcelHost.ActiveWorkbook != null)
                {
                    ExcelHost.Application2.Workbooks[1].Activate();
                    ExcelHost.ActiveWorkbook.Sheets[1].Select();
                    ExcelHost.ActiveWorkbook.Sheets[1].Shapes.Item(1).Select();        
                    Excel.SeriesCollection series = ExcelHost.Application2.Windows[1].ActiveChart.SeriesCollection();  

                    score = 0;
                    for (pointIndex = 1; pointIndex <= 12; pointIndex++)
                    {
                        if (series.Item(1).Points(pointIndex).HasDataLabel)
                        {
                            score++;                            
                            // ShowPercentage is read only for points that already have a label, so
                            // an unlabelled point never earns the second increment.
                            if (series.Item(1).Points(pointIndex).DataLabel.ShowPercentage)
                            {
                                score++;                                
                            }
                        }
                    }

                    if (ResultReporter.Report(taskId, score, (score + score + score).ToString().Trim()))
                        return 1;
                }
            }

            return 0;
        }
    }
}
