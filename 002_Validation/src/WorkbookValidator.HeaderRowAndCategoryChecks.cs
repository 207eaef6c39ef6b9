/*
 * Checks the active sheet of the workbook open in ExcelHost against fixed expectations and reports
 * each outcome through ResultReporter.Report under the caller's task index. Each public method
 * takes the same path: it requires at least one open workbook and a non-null active workbook,
 * reads certain cells or sheet names, builds an integer score and a text value, and returns 1 only
 * when Report returns true, otherwise 0. Most checks choose their expected strings by comparing
 * StateHolder.AccessVersion with decoded StringTable entries, and one checks StateHolder.ChartType
 * first. ValidateHeaderRows may also delete and move a file under the local application data
 * folder before it reads any cells.
 */
namespace Validation
{
    using System.Management;
    using System.IO;
    using System;
    using Microsoft.Office.Interop.Excel;

    internal partial class WorkbookValidator
    {


        /// <summary>
        /// Scores 1 when all six cells in columns A to C of rows 12 and 17 hold the expected text
        /// for the current AccessVersion, and 0 otherwise. When any ExtendedCheck flag is set, it
        /// first replaces a file on disk.
        /// </summary>
        public static int ValidateHeaderRows(int taskIndex)
        {
            int score = 0;
            // e holds only the file path used in the ExtendedCheck step. It is not part of what
            // gets reported.
            string e = "";

            if ( ExcelHost.Application2.Workbooks.Count > 0)
            {
                if (ExcelHost.ActiveWorkbook != null)
                {
                    if (ExtendedCheckOne || ExtendedCheckTwo || ExtendedCheckThree || ExtendedCheckFour)
                    {
                        // The base path is the local application data folder plus a decoded
                        // suffix.
                        e = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + StringTable.Decode(33990);

                        if (e != "")
                        {
                            // Only ExtendedCheckOne and ExtendedCheckTwo add a further part to the
                            // path. If only ExtendedCheckThree or ExtendedCheckFour is set, the
                            // base path is used as it stands, and One wins if both One and Two are
                            // set.
                            if (ExtendedCheckOne)
                            {
                                e += StringTable.Decode(350303);
                            }
                            else if (ExtendedCheckTwo)
                            {
                                e += StringTable.Decode(350356);
                            }

                            // The delete must come before the move, because File.Move throws when
                            // the destination already exists. Together the two steps replace the
                            // file at e with the one at e plus the decoded suffix, if that one
                            // exists.
                            if (File.Exists(e))
                                File.Delete(e);

                            if (File.Exists(e + StringTable.Decode(350419)))
                                File.Move(e + StringTable.Decode(350419), e);
                        }
                    }



                    // All three branches compare A12, A17, C12 and C17 with the same decoded
                    // entries. They differ only in the text expected in B12 and B17.
                    if (StateHolder.AccessVersion == StringTable.Decode(1986))
                    {
                        // Each Value is read with null turned into an empty string before
                        // ToString, so an empty cell gives a mismatch rather than an exception.
                        // Because the checks are nested, the first mismatch skips the rest and
                        // score stays 0.
                        if ((((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.ActiveSheet).Cells[12, 1]).Value ?? "").ToString() == StringTable.Decode(350428))
                        {
                            if ((((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.ActiveSheet).Cells[17, 1]).Value ?? "").ToString() == StringTable.Decode(350439))
                            {
                                if ((((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.ActiveSheet).Cells[12, 2]).Value ?? "").ToString() == StringTable.Decode(346930))
                                {
                                    if ((((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.ActiveSheet).Cells[17, 2]).Value ?? "").ToString() == StringTable.Decode(346864))
                                    {
                                        if ((((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.ActiveSheet).Cells[12, 3]).Value ?? "").ToString() == StringTable.Decode(326905))
                                        {
                                            if ((((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.ActiveSheet).Cells[17, 3]).Value ?? "").ToString() == StringTable.Decode(350298))
                                            {
                                                score = score + 1;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else if (StateHolder.AccessVersion == StringTable.Decode(17179))
                    {
                        if ((((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.ActiveSheet).Cells[12, 1]).Value ?? "").ToString() == StringTable.Decode(350428))
                        {
                            if ((((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.ActiveSheet).Cells[17, 1]).Value ?? "").ToString() == StringTable.Decode(350439))
                            {
                                if ((((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.ActiveSheet).Cells[12, 2]).Value ?? "").ToString() == StringTable.Decode(350450))
                                {
                                    if ((((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.ActiveSheet).Cells[17, 2]).Value ?? "").ToString() == StringTable.Decode(350475))
                                    {
                                        if ((((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.ActiveSheet).Cells[12, 3]).Value ?? "").ToString() == StringTable.Decode(326905))
                                        {
                                            if ((((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.ActiveSheet).Cells[17, 3]).Value ?? "").ToString() == StringTable.Decode(350298))
                                            {
                                                score = score + 1;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // This branch covers every AccessVersion that matches neither of the two
                        // named entries.
                        if ((((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.ActiveSheet).Cells[12, 1]).Value ?? "").ToString() == StringTable.Decode(350428))
                        {
                            if ((((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.ActiveSheet).Cells[17, 1]).Value ?? "").ToString() == StringTable.Decode(350439))
                            {
                                if ((((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.ActiveSheet).Cells[12, 2]).Value ?? "").ToString() == StringTable.Decode(350498))
                                {
                                    if ((((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.ActiveSheet).Cells[17, 2]).Value ?? "").ToString() == StringTable.Decode(350519))
                                    {
                                        if ((((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.ActiveSheet).Cells[12, 3]).Value ?? "").ToString() == StringTable.Decode(326905))
                                        {
                                            if ((((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.ActiveSheet).Cells[17, 3]).Value ?? "").ToString() == StringTable.Decode(350298))
                                            {
                                                score = score + 1;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }


                    // score is 0 or 1 here, so the text passed on is "0" or "4". Returns 1 only when
                    // ResultReporter.Report returns true. Otherwise, and when no workbook is open,
                    // it returns 0.
                    if (ResultReporter.Report(taskIndex, score, (score + score + score + score).ToString().Trim()))
                    {
                        return (1);
                    }
                }
            }

            return (0);
        }


        /// <summary>
        /// Compares the block B2:H12 cell by cell with the block eight columns to its right,
        /// J2:P12. Each pair can earn three points: one for equal value text, one for equal R1C1
        /// formulas once a decoded substring is removed, and one for equal interior colour. That
        /// gives 11 rows × 7 columns = 77 pairs, so at most 231 points. Each empty cell in J13:P13
        /// then adds 1 more, for a maximum of 238.
        /// </summary>
        public static int CompareColumnPairs(int taskIndex)
        {
            int score = 0;
            int row = 0;
            int column = 0;



            if (ExcelHost.Application2.Workbooks.Count > 0)
            {
                if (ExcelHost.ActiveWorkbook != null)
                {
                    score = 0;

                    // The loops cover rows 2 to 12 and columns 2 to 8 only.
                    for (row = 2; row <= 12; row++)
                    {
                        for (column = 2; column <= 8; column++)
                        {
                            Microsoft.Office.Interop.Excel.Range cell = (Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.ActiveSheet).Cells[row, column];
                            // The partner is always column + 8, so B (2) pairs with J (10) and H
                            // (8) pairs with P (16).
                            Microsoft.Office.Interop.Excel.Range partnerCell = (Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.ActiveSheet).Cells[row, column + 8];

                            if ((cell.Value ?? "").ToString() == (partnerCell.Value ?? "").ToString())
                            {
                                score = score + 1;
                            }

                            // Every occurrence of the decoded string is stripped from both
                            // formulas before they are compared, so formulas that differ only by
                            // that text still count as equal.
                            if (cell.FormulaR1C1.ToString().Replace(StringTable.Decode(20656), "") == partnerCell.FormulaR1C1.ToString().Replace(StringTable.Decode(20656), ""))
                            {
                                score = score + 1;
                            }

                            // Colours are compared as their text form.
                            if (cell.Interior.Color.ToString() == partnerCell.Interior.Color.ToString())
                            {
                                score = score + 1;
                            }
                        }
                    }

                    for (column = 2; column <= 8; column++)
                    {
                        // Selecting each cell moves Excel's selection as the loop runs, so after
                        // the loop ends the selection is on P13.
                        System.Object selected = ((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.ActiveSheet).Cells[13, column + 8]).Select();
                        if (((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.ActiveSheet).Cells[13, column + 8]).Value == null)
                        {
                            score = score + 1;
                        }
                    }
                    // Alerts are switched off before reporting, and this method does not switch
                    // them back on.
                    ExcelHost.Application2.DisplayAlerts = false;

                    // The text passed on is twice the score. For example, a full 238 becomes
                    // "476".
                    if (ResultReporter.Report(taskIndex, score, (score + score).ToString().Trim()))
                    {
                        return (1);
                    }
                }
            }

            return (0);
        }


        /// <summary>
        /// Counts the empty cells at the start of row 8, beginning at B and stopping at the first
        /// cell with a non-null value. The range ends at J, so the score is 0 to 9. For example, if
        /// B8 and C8 are empty and D8 holds a value, the score is 2 and the text is "4".
        /// </summary>
        public static int CountLeadingFilledCells(int taskIndex)
        {
            int score = 0;
            int column = 0;



            if (ExcelHost.Application2.Workbooks.Count > 0)
            {
                if (ExcelHost.ActiveWorkbook != null )
                {

                    for (column = 2; column <= 10; column++)
                    {
                        if (((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.ActiveSheet).Cells[8, column]).Value != null)
                        {
                            // The break comes before the increment, so the first non-empty cell
                            // itself is never counted.
                            break;
                        }
                        score = score + 1;
                    }

                    if (ResultReporter.Report(taskIndex, score, (score + score).ToString().Trim()))
                    {
                        return (1);
                    }
                }
            }

            return (0);
        }


        /// <summary>
        /// Scans B1:B110 and keeps two counters. score counts cells equal to one decoded string,
        /// and k counts cells equal to another. The pair of strings used depends on
        /// StateHolder.ChartType first and on StateHolder.AccessVersion after that.
        /// </summary>
        public static int CountRowsByCategory(int taskIndex)
        {
            int score = 0;
            int row = 0;
            int k = 0;



            if (ExcelHost.Application2.Workbooks.Count > 0)
            {
                if (ExcelHost.ActiveWorkbook != null)
                {
                    score = 0;
                    k = 0;

                    // Only column B of rows 1 to 110 is read. Rows outside that range are ignored.
                    for (row = 1; row <= 110; row++)
                    {
                        Microsoft.Office.Interop.Excel.Range cell = (Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.ActiveSheet).Cells[row, 2];

                        // ChartType is tested before AccessVersion, so a ChartType of 10000
                        // decides the strings whatever the AccessVersion is.
                        if (StateHolder.ChartType == 10000)
                        {
                            // Null cells are skipped, because calling ToString on a null Value
                            // would throw.
                            if (cell.Value != null)
                                if (cell.Value.ToString() == StringTable.Decode(346964))
                                    score = score + 1;

                            // Only this branch lowercases the cell text before the k comparison,
                            // so here the match for k ignores case on the cell side. Every other
                            // comparison is exact.
                            if (cell.Value != null)
                                if (cell.Value.ToString().ToLower() == StringTable.Decode(350540))
                                    k = k + 1;

                        }
                        else if (StateHolder.AccessVersion == StringTable.Decode(1986))
                        {
                            if (cell.Value != null)
                                if (cell.Value.ToString() == StringTable.Decode(346949))
                                    score = score + 1;

                            if (cell.Value != null)
                                if (cell.Value.ToString() == StringTable.Decode(350563))
                                    k = k + 1;

                        }
                        else if (StateHolder.AccessVersion == StringTable.Decode(17179))
                        {
                            if (cell.Value != null)
                                if (cell.Value.ToString() == StringTable.Decode(350574))
                                    score = score + 1;

                            if (cell.Value != null)
                                if (cell.Value.ToString() == StringTable.Decode(347101))
                                    k = k + 1;
                        }
                        else if (StateHolder.AccessVersion == StringTable.Decode(2012))
                        {
                            if (cell.Value != null)
                                if (cell.Value.ToString() == StringTable.Decode(350585))
                                    score = score + 1;

                            if (cell.Value != null)
                                if (cell.Value.ToString() == StringTable.Decode(350596))
                                    k = k + 1;
                        }
                        else
                        {
                            // For score, the fallback expects the same decoded entry that the
                            // branch keyed on entry 1986 uses for k.
                            if (cell.Value != null)
                                if (cell.Value.ToString() == StringTable.Decode(350563))
                                    score = score + 1;

                            if (cell.Value != null)
                                if (cell.Value.ToString() == StringTable.Decode(350605))
                                    k = k + 1;
                        }
                    }

                    // Both counts go to the report, score as the score and k as the text.
                    if (ResultReporter.Report(taskIndex, score, k.ToString().Trim()))
                    {
                        return (1);
                    }
                }
            }

            return (0);
        }


        /// <summary>
        /// Scores 1 when the trimmed names of the first and second sheets match the expected pair
        /// for the current AccessVersion. In that case e is also set to the text that gets
        /// reported.
        /// </summary>
        public static int CheckSheetNames(int taskIndex)
        {

            int score = 0;
            string e = "";
            if (ExcelHost.Application2.Workbooks.Count > 0)

            {
                if (ExcelHost.ActiveWorkbook != null)

                {
                    // The names are only checked when the workbook has exactly two sheets. With
                    // any other count, score stays 0 and e stays empty.
                    if (((Microsoft.Office.Interop.Excel.Workbook)ExcelHost.ActiveWorkbook).Sheets.Count == 2)

                    {

                        // Two named versions have their own name pairs, and every other version,
                        // including the 1986 entry, uses the fallback pair.
                        if (StateHolder.AccessVersion == StringTable.Decode(17179))

                        {

                            // Sheets are indexed from 1 in the Excel interop, so Sheets[1] is the
                            // first sheet.
                            if (((Microsoft.Office.Interop.Excel.Worksheet)((Microsoft.Office.Interop.Excel.Workbook)ExcelHost.ActiveWorkbook).Sheets[1]).Name.Trim() == StringTable.Decode(278457))

                            {

                                if (((Microsoft.Office.Interop.Excel.Worksheet)((Microsoft.Office.Interop.Excel.Workbook)ExcelHost.ActiveWorkbook).Sheets[2]).Name.Trim() == StringTable.Decode(350612))

                                {

                                    // e takes the untrimmed name, but the report call trims it, so
                                    // the trimmed name of sheet 2 is what gets passed on.
                                    e = ((Microsoft.Office.Interop.Excel.Worksheet)((Microsoft.Office.Interop.Excel.Workbook)ExcelHost.ActiveWorkbook).Sheets[2]).Name;
                                    score = score + 1;

                                }

                            }

                        }

                        else if (StateHolder.AccessVersion == StringTable.Decode(2012))

                        {

                            if (((Microsoft.Office.Interop.Excel.Worksheet)((Microsoft.Office.Interop.Excel.Workbook)ExcelHost.ActiveWorkbook).Sheets[1]).Name.Trim() == StringTable.Decode(350635))

                            {

                                if (((Microsoft.Office.Interop.Excel.Worksheet)((Microsoft.Office.Interop.Excel.Workbook)ExcelHost.ActiveWorkbook).Sheets[2]).Name.Trim() == StringTable.Decode(350646))

                                {

                                    // Unlike the other branches, this one reports a fixed decoded
                                    // string instead of the sheet's own name. It is the same entry
                                    // that the fallback branch expects as the second sheet's name.
                                    e = StringTable.Decode(350671);

                                    score = score + 1;

                                }

                            }

                        }

                        else

                        {

                            if (((Microsoft.Office.Interop.Excel.Worksheet)((Microsoft.Office.Interop.Excel.Workbook)ExcelHost.ActiveWorkbook).Sheets[1]).Name.Trim() == StringTable.Decode(278474))

                            {

                                if (((Microsoft.Office.Interop.Excel.Worksheet)((Microsoft.Office.Interop.Excel.Workbook)ExcelHost.ActiveWorkbook).Sheets[2]).Name.Trim() == StringTable.Decode(350671))

                                {

                                    // Both names have already matched, so this is the second
                                    // sheet's name with any spaces around it. The report call
                                    // trims those spaces.
                                    e = ((Microsoft.Office.Interop.Excel.Worksheet)((Microsoft.Office.Interop.Excel.Workbook)ExcelHost.ActiveWorkbook).Sheets[2]).Name;

                                    score = score + 1;

                                }

                            }

                        }

                    }

                    // score is 0 or 1. e is an empty string unless both names matched.
                    if (ResultReporter.Report(taskIndex, score, e.ToString().Trim()))

                    {

                        return (1);

                    }

                }

            }



            return (0);

        }
    }
}
