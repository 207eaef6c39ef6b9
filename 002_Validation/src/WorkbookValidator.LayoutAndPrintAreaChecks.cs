/*
 * Grades the open Excel workbook through COM interop. Each public method takes a task id, inspects
 * cell values, formulas, sheet names, the window selection or the print area, and counts the
 * checks that pass into a score. It then passes the task id, the score and a display string to
 * ResultReporter.Report. Every method first needs at least one open workbook in
 * ExcelHost.Application2 and a non-null ExcelHost.ActiveWorkbook; without them it returns 0 and
 * reports nothing. Expected texts come from StringTable.Decode by numeric key, and formula
 * comparisons first strip every occurrence of the key-20656 text from both sides. A method returns
 * 1 only when Report returns true, otherwise 0.
 */
using System;
using Microsoft.Office.Interop.Excel;

namespace Validation
{
    partial class WorkbookValidator
    {
        /// <summary>
        /// Scores up to 15 points: 7 for empty cells B22 through H22, 1 for B13 matching one of
        /// three accepted texts, 6 for C13 through H13 holding the expected formula, and 1 for the
        /// wrap-text state of B20.
        /// </summary>
        public static Int32 CheckSheetLayout2(Int32 taskId)
        {
            Int32 score = 0;
            Int32 column = 0;
            Microsoft.Office.Interop.Excel.Worksheet sheet = null;
            Microsoft.Office.Interop.Excel.Range cell = null;
            // Both guards must pass before any sheet is touched; if either fails, the method falls
            // through to return 0 without calling Report.
            if (ExcelHost.Application2.Workbooks.Count > 0)
            {
                if (ExcelHost.ActiveWorkbook != null)
                {
                    try
                    {
                        // Sheets is 1-based, so index 2 is the second sheet. If it does not exist
                        // or any check below throws, control jumps to the catch block, which
                        // repeats the same checks on the active sheet.
                        sheet = (Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[2];
                        // Reset so that each grading attempt starts from zero.
                        score = 0;
                        // Columns 2 to 8 are B to H, seven cells in all. For example, if only B22
                        // and C22 hold data, the loop adds 5.
                        for (column = 2; column <= 8; column++)
                        {
                            cell = (Microsoft.Office.Interop.Excel.Range)sheet.Cells[22, column];
                            // A cell counts as empty when Value is null or its text is empty; any
                            // non-empty value hits continue and skips the increment.
                            if (cell.Value != null)
                            {
                                if (cell.Value.ToString() != "")
                                    continue;
                            }
                            score++;
                        }
                        cell = (Microsoft.Office.Interop.Excel.Range)sheet.Cells[13, 2];
                        // An empty B13 makes Value null, so ToString throws here and the checks
                        // restart in the catch block.
                        if (cell.Value.ToString() == StringTable.Decode(126629) || cell.Value.ToString() == StringTable.Decode(135420) || cell.Value.ToString() == StringTable.Decode(348260))
                        {
                            score++;
                        }
                        cell = (Microsoft.Office.Interop.Excel.Range)sheet.Cells[13, 3];
                        // FormulaR1C1 gives relative R1C1 notation, so one expected text can match
                        // the same relative formula in each of C13 to H13. Stripping the key-20656
                        // text from both sides makes its presence or absence irrelevant to the
                        // match.
                        if (cell.FormulaR1C1.ToString().Replace(StringTable.Decode(20656), "") == StringTable.Decode(348271).Replace(StringTable.Decode(20656), ""))
                        {
                            score++;
                        }
                        cell = (Microsoft.Office.Interop.Excel.Range)sheet.Cells[13, 4];
                        // Same formula check for D13; the next four blocks repeat it for E13
                        // through H13.
                        if (cell.FormulaR1C1.ToString().Replace(StringTable.Decode(20656), "") == StringTable.Decode(348271).Replace(StringTable.Decode(20656), ""))
                        {
                            score++;
                        }
                        cell = (Microsoft.Office.Interop.Excel.Range)sheet.Cells[13, 5];
                        if (cell.FormulaR1C1.ToString().Replace(StringTable.Decode(20656), "") == StringTable.Decode(348271).Replace(StringTable.Decode(20656), ""))
                        {
                            score++;
                        }
                        cell = (Microsoft.Office.Interop.Excel.Range)sheet.Cells[13, 6];
                        if (cell.FormulaR1C1.ToString().Replace(StringTable.Decode(20656), "") == StringTable.Decode(348271).Replace(StringTable.Decode(20656), ""))
                        {
                            score++;
                        }
                        cell = (Microsoft.Office.Interop.Excel.Range)sheet.Cells[13, 7];
                        if (cell.FormulaR1C1.ToString().Replace(StringTable.Decode(20656), "") == StringTable.Decode(348271).Replace(StringTable.Decode(20656), ""))
                        {
                            score++;
                        }
                        cell = (Microsoft.Office.Interop.Excel.Range)sheet.Cells[13, 8];
                        if (cell.FormulaR1C1.ToString().Replace(StringTable.Decode(20656), "") == StringTable.Decode(348271).Replace(StringTable.Decode(20656), ""))
                        {
                            score++;
                        }

                        cell = (Microsoft.Office.Interop.Excel.Range)sheet.Cells[20, 2];
                        // WrapText on a single cell is a boolean whose text is "True" or "False".
                        // Lowercasing both sides makes the match ignore case.
                        if (cell.WrapText.ToString().ToLower() == StringTable.Decode(16464).ToLower())
                        {
                            score++;
                        }
                    }
                    catch
                    {
                        // The fallback reads whichever sheet is currently active instead of the
                        // second sheet by index.
                        sheet = (Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.ActiveSheet;
                        // Resetting here discards any points counted by the try block before it
                        // threw, so a failed attempt never adds to this one.
                        score = 0;
                        for (column = 2; column <= 8; column++)
                        {
                            cell = (Microsoft.Office.Interop.Excel.Range)sheet.Cells[22, column];
                            if (cell.Value != null)
                            {
                                if (cell.Value.ToString() != "")
                                    continue;
                            }
                            score++;
                        }
                        cell = (Microsoft.Office.Interop.Excel.Range)sheet.Cells[13, 2];
                        if (cell.Value.ToString() == StringTable.Decode(126629) || cell.Value.ToString() == StringTable.Decode(135420) || cell.Value.ToString() == StringTable.Decode(348260))
                        {
                            score++;
                        }
                        cell = (Microsoft.Office.Interop.Excel.Range)sheet.Cells[13, 3];
                        if (cell.FormulaR1C1.ToString().Replace(StringTable.Decode(20656), "") == StringTable.Decode(348271).Replace(StringTable.Decode(20656), ""))
                        {
                            score++;
                        }
                        cell = (Microsoft.Office.Interop.Excel.Range)sheet.Cells[13, 4];
                        if (cell.FormulaR1C1.ToString().Replace(StringTable.Decode(20656), "") == StringTable.Decode(348271).Replace(StringTable.Decode(20656), ""))
                        {
                            score++;
                        }
                        cell = (Microsoft.Office.Interop.Excel.Range)sheet.Cells[13, 5];
                        if (cell.FormulaR1C1.ToString().Replace(StringTable.Decode(20656), "") == StringTable.Decode(348271).Replace(StringTable.Decode(20656), ""))
                        {
                            score++;
                        }
                        cell = (Microsoft.Office.Interop.Excel.Range)sheet.Cells[13, 6];
                        if (cell.FormulaR1C1.ToString().Replace(StringTable.Decode(20656), "") == StringTable.Decode(348271).Replace(StringTable.Decode(20656), ""))
                        {
                            score++;
                        }
                        cell = (Microsoft.Office.Interop.Excel.Range)sheet.Cells[13, 7];
                        if (cell.FormulaR1C1.ToString().Replace(StringTable.Decode(20656), "") == StringTable.Decode(348271).Replace(StringTable.Decode(20656), ""))
                        {
                            score++;
                        }
                        cell = (Microsoft.Office.Interop.Excel.Range)sheet.Cells[13, 8];
                        if (cell.FormulaR1C1.ToString().Replace(StringTable.Decode(20656), "") == StringTable.Decode(348271).Replace(StringTable.Decode(20656), ""))
                        {
                            score++;
                        }

                        cell = (Microsoft.Office.Interop.Excel.Range)sheet.Cells[20, 2];
                        if (cell.WrapText.ToString().ToLower() == StringTable.Decode(16464).ToLower())
                        {
                            score++;
                        }
                    }

                    // The detail string is the score itself, for example 12 becomes "12"; Trim has
                    // no effect on digits.
                    if (ResultReporter.Report(taskId, score, score.ToString().Trim()))
                    {
                        return 1;
                    }

                }

            }
            return 0;
        }

        /// <summary>
        /// Checks one formula cell worth a single point. StateHolder.AccessVersion chooses the cell
        /// and the expected R1C1 text, and an A1-notation form is accepted as an alternative.
        /// </summary>
        public static Int32 CheckFormulaCell(Int32 taskId)
        {
            Int32 score = 0;
            Microsoft.Office.Interop.Excel.Worksheet sheet = null;
            Microsoft.Office.Interop.Excel.Range cell = null;
            if (ExcelHost.Application2.Workbooks.Count > 0)
            {
                if (ExcelHost.ActiveWorkbook != null)
                {
                    try
                    {
                        sheet = (Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[2];
                        score = 0;

                        // For the version texts of keys 1986 and 17179 the target is D20, compared
                        // with the key-348310 text; every other version checks D19 against the
                        // key-348432 text.
                        if (StateHolder.AccessVersion == StringTable.Decode(1986))
                        {
                            cell = (Microsoft.Office.Interop.Excel.Range)sheet.Cells[20, 4];
                            // The second test reads Formula in A1 notation, removes both the
                            // key-20656 and key-92920 texts from it, and compares the result
                            // unchanged with the key-348415 text, whose own side is not stripped.
                            if (cell.FormulaR1C1.ToString().Replace(StringTable.Decode(20656), "") == StringTable.Decode(348310).Replace(StringTable.Decode(20656), "") || cell.Formula.ToString().Replace(StringTable.Decode(20656), "").Replace(StringTable.Decode(92920), "") == StringTable.Decode(348415))
                            {
                                score++;
                            }

                        }
                        else if (StateHolder.AccessVersion == StringTable.Decode(17179))
                        {
                            cell = (Microsoft.Office.Interop.Excel.Range)sheet.Cells[20, 4];
                            if (cell.FormulaR1C1.ToString().Replace(StringTable.Decode(20656), "") == StringTable.Decode(348310).Replace(StringTable.Decode(20656), "") || cell.Formula.ToString().Replace(StringTable.Decode(20656), "").Replace(StringTable.Decode(92920), "") == StringTable.Decode(348415))
                            {
                                score++;
                            }
                        }
                        else
                        {
                            // D19 is used here, one row above the cell checked for the two named
                            // versions.
                            cell = (Microsoft.Office.Interop.Excel.Range)sheet.Cells[19, 4];
                            if (cell.FormulaR1C1.ToString().Replace(StringTable.Decode(20656), "") == StringTable.Decode(348432).Replace(StringTable.Decode(20656), "") || cell.Formula.ToString().Replace(StringTable.Decode(20656), "").Replace(StringTable.Decode(92920), "") == StringTable.Decode(348415))
                            {
                                score++;
                            }
                        }
                    }
                    catch
                    {
                        // Same version-based checks as the try block, but run on the active sheet
                        // with the score reset to zero.
                        sheet = (Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.ActiveSheet;
                        score = 0;
                        if (StateHolder.AccessVersion == StringTable.Decode(1986))
                        {
                            cell = (Microsoft.Office.Interop.Excel.Range)sheet.Cells[20, 4];
                            if (cell.FormulaR1C1.ToString().Replace(StringTable.Decode(20656), "") == StringTable.Decode(348310).Replace(StringTable.Decode(20656), "") || cell.Formula.ToString().Replace(StringTable.Decode(20656), "").Replace(StringTable.Decode(92920), "") == StringTable.Decode(348415))
                            {
                                score++;
                            }
                        }
                        else if (StateHolder.AccessVersion == StringTable.Decode(17179))
                        {
                            cell = (Microsoft.Office.Interop.Excel.Range)sheet.Cells[20, 4];
                            if (cell.FormulaR1C1.ToString().Replace(StringTable.Decode(20656), "") == StringTable.Decode(348310).Replace(StringTable.Decode(20656), "") || cell.Formula.ToString().Replace(StringTable.Decode(20656), "").Replace(StringTable.Decode(92920), "") == StringTable.Decode(348415))
                            {
                                score++;
                            }
                        }
                        else
                        {
                            cell = (Microsoft.Office.Interop.Excel.Range)sheet.Cells[19, 4];
                            if (cell.FormulaR1C1.ToString().Replace(StringTable.Decode(20656), "") == StringTable.Decode(348432).Replace(StringTable.Decode(20656), "") || cell.Formula.ToString().Replace(StringTable.Decode(20656), "").Replace(StringTable.Decode(92920), "") == StringTable.Decode(348415))
                            {
                                score++;
                            }
                        }
                    }

                    // The reported text is 15 times the score, so it is either "0" or "15".
                    if (ResultReporter.Report(taskId, score, (15 * score).ToString().Trim()))
                    {
                        return 1;
                    }

                }

            }
            return 0;
        }

        /// <summary>
        /// Scores up to 2 points: one for having exactly three worksheets and one for the second
        /// worksheet carrying a name accepted for the current AccessVersion. The reported text is
        /// that name, or empty when it does not match.
        /// </summary>
        public static Int32 CheckSheetNames2(Int32 taskId)
        {
            Int32 score = 0;
            String sheetName = "";

            if (ExcelHost.Application2.Workbooks.Count > 0)
            {
                if (ExcelHost.ActiveWorkbook != null)
                {
                    // Requiring exactly three worksheets also guarantees that Worksheets[2] exists
                    // when the name checks run.
                    if (ExcelHost.ActiveWorkbook.Worksheets.Count == 3)
                    {
                        score++;

                        // The name passes if it equals the key-348564 text under any version, the
                        // key-348537 text with the key-1986 version, the key-348585 text with the
                        // key-17179 version, or the key-348608 text with the key-2012 version.
                        if (
                            (
                            (ExcelHost.ActiveWorkbook.Worksheets[2] as Microsoft.Office.Interop.Excel.Worksheet).Name == StringTable.Decode(348537) &&
                            StateHolder.AccessVersion == StringTable.Decode(1986)) || ((ExcelHost.ActiveWorkbook.Worksheets[2] as Microsoft.Office.Interop.Excel.Worksheet).Name == StringTable.Decode(348564) || ((ExcelHost.ActiveWorkbook.Worksheets[2] as Microsoft.Office.Interop.Excel.Worksheet).Name == StringTable.Decode(348585) && StateHolder.AccessVersion == StringTable.Decode(17179)) || ((ExcelHost.ActiveWorkbook.Worksheets[2] as Microsoft.Office.Interop.Excel.Worksheet).Name == StringTable.Decode(348608) && StateHolder.AccessVersion == StringTable.Decode(2012))))
                        {
                            // The name is recorded only on a match; otherwise the detail string
                            // stays empty.
                            sheetName = (ExcelHost.ActiveWorkbook.Worksheets[2] as Microsoft.Office.Interop.Excel.Worksheet).Name;
                            score++;
                        }
                    }

                    if (ResultReporter.Report(taskId, score, sheetName.ToString().Trim()))
                    {
                        return 1;
                    }

                }

            }
            return 0;
        }

        /// <summary>
        /// Counts matching formulas in a 5 by 8 block on the active sheet, with no fallback sheet
        /// and no exception handling.
        /// </summary>
        public static Int32 CheckFormulaGrid(Int32 taskId)
        {
            Int32 score = 0;
            Int32 row = 0;
            Int32 column = 0;
            Microsoft.Office.Interop.Excel.Worksheet sheet = null;

            if (ExcelHost.Application2.Workbooks.Count > 0)
            {
                if (ExcelHost.ActiveWorkbook != null)
                {
                    sheet = (Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.ActiveSheet;
                    score = 0;
                    // Rows 27 to 31 and columns D to K give 40 cells, each worth one point when
                    // its relative formula matches the key-348631 text.
                    for (row = 27; row <= 31; row++)
                    {
                        for (column = 4; column <= 11; column++)
                        {
                            if (((Microsoft.Office.Interop.Excel.Range)sheet.Cells[row, column]).FormulaR1C1.ToString().Replace(StringTable.Decode(20656), "") == StringTable.Decode(348631).Replace(StringTable.Decode(20656), ""))
                                score++;
                        }
                    }


                    // The reported text is double the score, for example 40 matching cells give
                    // "80".
                    if (ResultReporter.Report(taskId, score, (score + score).ToString().Trim()))
                    {
                        return 1;
                    }

                }

            }
            return 0;
        }

        /// <summary>
        /// Awards one point when the cells selected in the workbook's first window have one of two
        /// accepted addresses, and reports four times the score.
        /// </summary>
        public static Int32 CheckSelectionAddress(Int32 taskId)
        {
            Int32 score = 0;
            String address = "";

            if (ExcelHost.Application2.Workbooks.Count > 0)
            {
                if (ExcelHost.ActiveWorkbook != null)
                {


                    // Windows is 1-based. RangeSelection returns the selected cells even while a
                    // drawing object is selected. With the absolute-reference arguments left at
                    // their defaults and xlA1 style, the address uses absolute A1 form such as
                    // $B$3:$D$7.
                    address = ExcelHost.ActiveWorkbook.Windows[1].RangeSelection.get_Address(Type.Missing, Type.Missing, Microsoft.Office.Interop.Excel.XlReferenceStyle.xlA1, Type.Missing, Type.Missing).ToString();


                    // Accepts either of two exact address texts, so both expected selection shapes
                    // score.
                    if (address == StringTable.Decode(348664) || address == StringTable.Decode(348687))
                    {
                        score++;
                    }

                    // Four times the score is reported, so the text is either "0" or "4".
                    if (ResultReporter.Report(taskId, score, (score + score + score + score).ToString().Trim()))
                    {
                        return 1;
                    }

                }

            }
            return 0;
        }

        /// <summary>
        /// Awards one point when the first worksheet's print area equals the key-348710 text
        /// exactly, and reports the print area text read from the sheet whether or not it matched.
        /// </summary>
        public static Int32 CheckPrintArea(Int32 taskId)
        {
            Int32 score = 0;
            String printArea = "";

            if (ExcelHost.Application2.Workbooks.Count > 0)
            {
                if (ExcelHost.ActiveWorkbook != null)
                {
                    // Worksheets[1] is the first worksheet by position, not the active sheet.
                    // PrintArea is read from its PageSetup as A1-style text.
                    printArea = (ExcelHost.ActiveWorkbook.Worksheets[1] as Microsoft.Office.Interop.Excel.Worksheet).PageSetup.PrintArea.ToString();
                    if (printArea == StringTable.Decode(348710))
                    {
                        score++;
                    }

                    // The raw print area is passed as the detail, so an unmatched area still shows
                    // what the sheet currently has set.
                    if (ResultReporter.Report(taskId, score, printArea.ToString().Trim()))
                    {
                        return 1;
                    }

                }

            }
            return 0;
        }
    }
}
