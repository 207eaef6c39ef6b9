/*
 * Scores the border formatting of cells B6, B8 and B10 on the first sheet of the active Excel
 * workbook, plus the interior pattern of B10. It compares the string form of each property against
 * a value from StringTable.Decode and adds one to a counter for each hit. The B8 block has two
 * variants, chosen by the four ExtendedCheck flags, and many checks also pass outright when
 * StateHolder.ChartType equals 10001. The final count is passed to ResultReporter.Report with the
 * question id, and the method returns 1 only if that call returns true.
 */
using System;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Controls;
using Microsoft.Win32;
using Microsoft.Office.Interop.Access;
using Microsoft.Office.Interop.Excel;
using ADODB;
using MySql.Data.MySqlClient;



namespace Validation
{
    partial class WorkbookValidator
    {
        /// <summary>
        /// Builds its score in three stages, one per cell, in a fixed order: B6 can add at most 14,
        /// B8 at most 12 whichever branch runs, and B10 at most 19, so the count lies between 0 and
        /// 45. For example, if every check passes, 45 is reported along with the string "90". The
        /// questionId is not read here and is only forwarded to Report.
        /// </summary>
        public static int CountBorderViolations(int questionId)
        {
            // Starts at zero. Each passing comparison adds exactly one, and nothing ever
            // subtracts, so the value only grows as the cells are read.
            int matches = 0;
            // If no workbook is open, every cell read is skipped and the method returns 0 without
            // calling Report.
            if (ExcelHost.Application2.Workbooks.Count > 0)
            {
                // Both guards must hold before any cell is touched. If ActiveWorkbook is null,
                // control falls through to return 0 and Report is never called.
                if (ExcelHost.ActiveWorkbook != null)
                {
                    
                    // Sheets[1] is the first sheet, because Excel collections are 1-based, and
                    // Cells[6, 2] is row 6, column 2, that is B6. Each check fetches the sheet and
                    // cell again through COM instead of caching them, so every comparison reads
                    // the live workbook state. Both diagonals of B6 are compared with the same
                    // decoded value.
                    if ((ExcelHost.ActiveWorkbook.Sheets[1] as Worksheet).Cells[6, 2].Borders[XlBordersIndex.xlDiagonalDown].LineStyle.ToString() == StringTable.Decode(351885))
                    {
                        // The checks are independent: one failing border does not stop later ones
                        // from counting.
                        matches++;
                    }
                    if ((ExcelHost.ActiveWorkbook.Sheets[1] as Worksheet).Cells[6, 2].Borders[XlBordersIndex.xlDiagonalUp].LineStyle.ToString() == StringTable.Decode(351885))
                    {
                        matches++;
                    }
                    // The four edges of B6 are checked in the order left, top, bottom, right, each
                    // on line style, weight and colour index. That makes 12 checks, which together
                    // with the two diagonal checks gives B6 its maximum of 14.
                    if ((ExcelHost.ActiveWorkbook.Sheets[1] as Worksheet).Cells[6, 2].Borders[XlBordersIndex.xlEdgeLeft].LineStyle.ToString() == StringTable.Decode(16461))
                    {
                        matches++;
                    }
                    // Only the weight checks on the B6 edges have the ChartType == 10001
                    // alternative. Because || evaluates left to right, the weight is still read
                    // first, and the check counts when either side is true. Edge line style and
                    // colour index here have no such alternative.
                    if ((ExcelHost.ActiveWorkbook.Sheets[1] as Worksheet).Cells[6, 2].Borders[XlBordersIndex.xlEdgeLeft].Weight.ToString() == StringTable.Decode(38012) || StateHolder.ChartType == 10001)
                    {
                        matches++;
                    }
                    if ((ExcelHost.ActiveWorkbook.Sheets[1] as Worksheet).Cells[6, 2].Borders[XlBordersIndex.xlEdgeLeft].ColorIndex.ToString() == StringTable.Decode(37978))
                    {
                        matches++;
                    }
                    if ((ExcelHost.ActiveWorkbook.Sheets[1] as Worksheet).Cells[6, 2].Borders[XlBordersIndex.xlEdgeTop].LineStyle.ToString() == StringTable.Decode(16461))
                    {
                        matches++;
                    }
                    if ((ExcelHost.ActiveWorkbook.Sheets[1] as Worksheet).Cells[6, 2].Borders[XlBordersIndex.xlEdgeTop].Weight.ToString() == StringTable.Decode(38012) || StateHolder.ChartType == 10001)
                    {
                        matches++;
                    }
                    if ((ExcelHost.ActiveWorkbook.Sheets[1] as Worksheet).Cells[6, 2].Borders[XlBordersIndex.xlEdgeTop].ColorIndex.ToString() == StringTable.Decode(37978))
                    {
                        matches++;
                    }
                    if ((ExcelHost.ActiveWorkbook.Sheets[1] as Worksheet).Cells[6, 2].Borders[XlBordersIndex.xlEdgeBottom].LineStyle.ToString() == StringTable.Decode(16461))
                    {
                        matches++;
                    }
                    if ((ExcelHost.ActiveWorkbook.Sheets[1] as Worksheet).Cells[6, 2].Borders[XlBordersIndex.xlEdgeBottom].Weight.ToString() == StringTable.Decode(38012) || StateHolder.ChartType == 10001)
                    {
                        matches++;
                    }
                    if ((ExcelHost.ActiveWorkbook.Sheets[1] as Worksheet).Cells[6, 2].Borders[XlBordersIndex.xlEdgeBottom].ColorIndex.ToString() == StringTable.Decode(37978))
                    {
                        matches++;
                    }
                    if ((ExcelHost.ActiveWorkbook.Sheets[1] as Worksheet).Cells[6, 2].Borders[XlBordersIndex.xlEdgeRight].LineStyle.ToString() == StringTable.Decode(16461))
                    {
                        matches++;
                    }
                    if ((ExcelHost.ActiveWorkbook.Sheets[1] as Worksheet).Cells[6, 2].Borders[XlBordersIndex.xlEdgeRight].Weight.ToString() == StringTable.Decode(38012) || StateHolder.ChartType == 10001)
                    {
                        matches++;
                    }
                    if ((ExcelHost.ActiveWorkbook.Sheets[1] as Worksheet).Cells[6, 2].Borders[XlBordersIndex.xlEdgeRight].ColorIndex.ToString() == StringTable.Decode(37978))
                    {
                        matches++;
                    }
                
                    // Any one of the four ExtendedCheck flags selects the first B8 variant. Both
                    // variants make 12 checks on the same borders in the same order, so B8 adds at
                    // most 12 either way. They differ only in what they accept: the flagged branch
                    // allows the ChartType bypass and extra colour values, while the else branch
                    // accepts one value per check.
                    if (ExtendedCheckOne || ExtendedCheckTwo || ExtendedCheckThree || ExtendedCheckFour)
                    {
                        // Cells[8, 2] is B8. On its down diagonal, line style, weight and colour
                        // each pass either on a matching value or on ChartType == 10001.
                        if ((ExcelHost.ActiveWorkbook.Sheets[1] as Worksheet).Cells[8, 2].Borders[XlBordersIndex.xlDiagonalDown].LineStyle.ToString() == StringTable.Decode(16461) || StateHolder.ChartType == 10001)
                        {
                            matches++;
                        }
                        if ((ExcelHost.ActiveWorkbook.Sheets[1] as Worksheet).Cells[8, 2].Borders[XlBordersIndex.xlDiagonalDown].Weight.ToString() == StringTable.Decode(38577) || StateHolder.ChartType == 10001)
                        {
                            matches++;
                        }
                        // The colour index passes if it equals either of two decoded values or if
                        // the ChartType bypass holds. ColorIndex is read a second time only when
                        // the first comparison fails.
                        if ((ExcelHost.ActiveWorkbook.Sheets[1] as Worksheet).Cells[8, 2].Borders[XlBordersIndex.xlDiagonalDown].ColorIndex.ToString() == StringTable.Decode(353634) || (ExcelHost.ActiveWorkbook.Sheets[1] as Worksheet).Cells[8, 2].Borders[XlBordersIndex.xlDiagonalDown].ColorIndex.ToString() == StringTable.Decode(291204) || StateHolder.ChartType == 10001)
                        {
                            matches++;
                        }
                        // The up diagonal and the left and top edges of B8 are compared only on
                        // line style, against the same decoded value used for the B6 diagonals.
                        // Each adds at most one.
                        if ((ExcelHost.ActiveWorkbook.Sheets[1] as Worksheet).Cells[8, 2].Borders[XlBordersIndex.xlDiagonalUp].LineStyle.ToString() == StringTable.Decode(351885))
                        {
                            matches++;
                        }
                        if ((ExcelHost.ActiveWorkbook.Sheets[1] as Worksheet).Cells[8, 2].Borders[XlBordersIndex.xlEdgeLeft].LineStyle.ToString() == StringTable.Decode(351885))
                        {
                            matches++;
                        }
                        if ((ExcelHost.ActiveWorkbook.Sheets[1] as Worksheet).Cells[8, 2].Borders[XlBordersIndex.xlEdgeTop].LineStyle.ToString() == StringTable.Decode(351885))
                        {
                            matches++;
                        }
                        // The bottom and right edges of B8 are checked on line style, weight and
                        // colour, as the down diagonal is. Of these, only the weight also passes
                        // on the bypass.
                        if ((ExcelHost.ActiveWorkbook.Sheets[1] as Worksheet).Cells[8, 2].Borders[XlBordersIndex.xlEdgeBottom].LineStyle.ToString() == StringTable.Decode(16461))
                        {
                            matches++;
                        }
                        if ((ExcelHost.ActiveWorkbook.Sheets[1] as Worksheet).Cells[8, 2].Borders[XlBordersIndex.xlEdgeBottom].Weight.ToString() == StringTable.Decode(38577) || StateHolder.ChartType == 10001)
                        {
                            matches++;
                        }
                        // Unlike the diagonal colour, the bottom and right edge colours accept any
                        // of three decoded values but have no ChartType bypass. For example, with
                        // ChartType 10001 and an edge colour matching none of the three, this
                        // check adds nothing, while the weight check just above still adds one.
                        if ((ExcelHost.ActiveWorkbook.Sheets[1] as Worksheet).Cells[8, 2].Borders[XlBordersIndex.xlEdgeBottom].ColorIndex.ToString() == StringTable.Decode(353634) || (ExcelHost.ActiveWorkbook.Sheets[1] as Worksheet).Cells[8, 2].Borders[XlBordersIndex.xlEdgeBottom].ColorIndex.ToString() == StringTable.Decode(291204) || (ExcelHost.ActiveWorkbook.Sheets[1] as Worksheet).Cells[8, 2].Borders[XlBordersIndex.xlEdgeBottom].ColorIndex.ToString() == StringTable.Decode(70787))
                        {
                            matches++;
                        }
                        if ((ExcelHost.ActiveWorkbook.Sheets[1] as Worksheet).Cells[8, 2].Borders[XlBordersIndex.xlEdgeRight].LineStyle.ToString() == StringTable.Decode(16461))
                        {
                            matches++;
                        }
                        if ((ExcelHost.ActiveWorkbook.Sheets[1] as Worksheet).Cells[8, 2].Borders[XlBordersIndex.xlEdgeRight].Weight.ToString() == StringTable.Decode(38577) || StateHolder.ChartType == 10001)
                        {
                            matches++;
                        }
                        if ((ExcelHost.ActiveWorkbook.Sheets[1] as Worksheet).Cells[8, 2].Borders[XlBordersIndex.xlEdgeRight].ColorIndex.ToString() == StringTable.Decode(353634) || (ExcelHost.ActiveWorkbook.Sheets[1] as Worksheet).Cells[8, 2].Borders[XlBordersIndex.xlEdgeRight].ColorIndex.ToString() == StringTable.Decode(291204) || (ExcelHost.ActiveWorkbook.Sheets[1] as Worksheet).Cells[8, 2].Borders[XlBordersIndex.xlEdgeRight].ColorIndex.ToString() == StringTable.Decode(70787))
                        {
                            matches++;
                        }
                    }
                    else
                    {
                        // With no ExtendedCheck flag set, the down diagonal and the bottom and
                        // right edges of B8 must each match one exact line style, weight and
                        // colour. ChartType plays no part anywhere in this branch.
                        if ((ExcelHost.ActiveWorkbook.Sheets[1] as Worksheet).Cells[8, 2].Borders[XlBordersIndex.xlDiagonalDown].LineStyle.ToString() == StringTable.Decode(16461))
                        {
                            matches++;
                        }
                        if ((ExcelHost.ActiveWorkbook.Sheets[1] as Worksheet).Cells[8, 2].Borders[XlBordersIndex.xlDiagonalDown].Weight.ToString() == StringTable.Decode(38577))
                        {
                            matches++;
                        }
                        if ((ExcelHost.ActiveWorkbook.Sheets[1] as Worksheet).Cells[8, 2].Borders[XlBordersIndex.xlDiagonalDown].ColorIndex.ToString() == StringTable.Decode(70787))
                        {
                            matches++;
                        }
                        // These three line-style checks are the same as the corresponding ones in
                        // the flagged branch.
                        if ((ExcelHost.ActiveWorkbook.Sheets[1] as Worksheet).Cells[8, 2].Borders[XlBordersIndex.xlDiagonalUp].LineStyle.ToString() == StringTable.Decode(351885))
                        {
                            matches++;
                        }
                        if ((ExcelHost.ActiveWorkbook.Sheets[1] as Worksheet).Cells[8, 2].Borders[XlBordersIndex.xlEdgeLeft].LineStyle.ToString() == StringTable.Decode(351885))
                        {
                            matches++;
                        }
                        if ((ExcelHost.ActiveWorkbook.Sheets[1] as Worksheet).Cells[8, 2].Borders[XlBordersIndex.xlEdgeTop].LineStyle.ToString() == StringTable.Decode(351885))
                        {
                            matches++;
                        }
                        if ((ExcelHost.ActiveWorkbook.Sheets[1] as Worksheet).Cells[8, 2].Borders[XlBordersIndex.xlEdgeBottom].LineStyle.ToString() == StringTable.Decode(16461))
                        {
                            matches++;
                        }
                        if ((ExcelHost.ActiveWorkbook.Sheets[1] as Worksheet).Cells[8, 2].Borders[XlBordersIndex.xlEdgeBottom].Weight.ToString() == StringTable.Decode(38577))
                        {
                            matches++;
                        }
                        // Of the three colour values the flagged branch accepts for this edge,
                        // only the last one is accepted here.
                        if ((ExcelHost.ActiveWorkbook.Sheets[1] as Worksheet).Cells[8, 2].Borders[XlBordersIndex.xlEdgeBottom].ColorIndex.ToString() == StringTable.Decode(70787))
                        {
                            matches++;
                        }
                        if ((ExcelHost.ActiveWorkbook.Sheets[1] as Worksheet).Cells[8, 2].Borders[XlBordersIndex.xlEdgeRight].LineStyle.ToString() == StringTable.Decode(16461))
                        {
                            matches++;
                        }
                        if ((ExcelHost.ActiveWorkbook.Sheets[1] as Worksheet).Cells[8, 2].Borders[XlBordersIndex.xlEdgeRight].Weight.ToString() == StringTable.Decode(38577))
                        {
                            matches++;
                        }
                        if ((ExcelHost.ActiveWorkbook.Sheets[1] as Worksheet).Cells[8, 2].Borders[XlBordersIndex.xlEdgeRight].ColorIndex.ToString() == StringTable.Decode(70787))
                        {
                            matches++;
                        }
                    }

                    // Cells[10, 2] is B10. Its six borders, both diagonals and four edges, are
                    // each checked on line style, weight and colour index, 18 checks in all. Every
                    // line style and weight check here also passes on ChartType == 10001.
                    if ((ExcelHost.ActiveWorkbook.Sheets[1] as Worksheet).Cells[10, 2].Borders[XlBordersIndex.xlDiagonalDown].LineStyle.ToString() == StringTable.Decode(38577) || StateHolder.ChartType == 10001)
                    {
                        matches++;
                    }
                    if ((ExcelHost.ActiveWorkbook.Sheets[1] as Worksheet).Cells[10, 2].Borders[XlBordersIndex.xlDiagonalDown].Weight.ToString() == StringTable.Decode(353639) || StateHolder.ChartType == 10001)
                    {
                        matches++;
                    }
                    // The diagonal colour checks also pass on the bypass, but the four edge colour
                    // checks below do not. So with ChartType 10001 and no colour or pattern
                    // matching, B10 still scores 6 + 6 + 2 = 14 of its 19.
                    if ((ExcelHost.ActiveWorkbook.Sheets[1] as Worksheet).Cells[10, 2].Borders[XlBordersIndex.xlDiagonalDown].ColorIndex.ToString() == StringTable.Decode(37978) || StateHolder.ChartType == 10001)
                    {
                        matches++;
                    }
                
                    if ((ExcelHost.ActiveWorkbook.Sheets[1] as Worksheet).Cells[10, 2].Borders[XlBordersIndex.xlDiagonalUp].LineStyle.ToString() == StringTable.Decode(38577) || StateHolder.ChartType == 10001)
                    {
                        matches++;
                    }
                    if ((ExcelHost.ActiveWorkbook.Sheets[1] as Worksheet).Cells[10, 2].Borders[XlBordersIndex.xlDiagonalUp].Weight.ToString() == StringTable.Decode(353639) || StateHolder.ChartType == 10001)
                    {
                        matches++;
                    }
                    if ((ExcelHost.ActiveWorkbook.Sheets[1] as Worksheet).Cells[10, 2].Borders[XlBordersIndex.xlDiagonalUp].ColorIndex.ToString() == StringTable.Decode(37978) || StateHolder.ChartType == 10001)
                    {
                        matches++;
                    }

                    if ((ExcelHost.ActiveWorkbook.Sheets[1] as Worksheet).Cells[10, 2].Borders[XlBordersIndex.xlEdgeLeft].LineStyle.ToString() == StringTable.Decode(38577) || StateHolder.ChartType == 10001)
                    {
                        matches++;
                    }
                    if ((ExcelHost.ActiveWorkbook.Sheets[1] as Worksheet).Cells[10, 2].Borders[XlBordersIndex.xlEdgeLeft].Weight.ToString() == StringTable.Decode(353639) || StateHolder.ChartType == 10001)
                    {
                        matches++;
                    }
                    // Edge colours on B10 need an exact match, against the same decoded value used
                    // for the B6 edge colours.
                    if ((ExcelHost.ActiveWorkbook.Sheets[1] as Worksheet).Cells[10, 2].Borders[XlBordersIndex.xlEdgeLeft].ColorIndex.ToString() == StringTable.Decode(37978))
                    {
                        matches++;
                    }

                    if ((ExcelHost.ActiveWorkbook.Sheets[1] as Worksheet).Cells[10, 2].Borders[XlBordersIndex.xlEdgeTop].LineStyle.ToString() == StringTable.Decode(38577) || StateHolder.ChartType == 10001)
                    {
                        matches++;
                    }
                    if ((ExcelHost.ActiveWorkbook.Sheets[1] as Worksheet).Cells[10, 2].Borders[XlBordersIndex.xlEdgeTop].Weight.ToString() == StringTable.Decode(353639) || StateHolder.ChartType == 10001)
                    {
                        matches++;
                    }
                    if ((ExcelHost.ActiveWorkbook.Sheets[1] as Worksheet).Cells[10, 2].Borders[XlBordersIndex.xlEdgeTop].ColorIndex.ToString() == StringTable.Decode(37978))
                    {
                        matches++;
                    }

                    if ((ExcelHost.ActiveWorkbook.Sheets[1] as Worksheet).Cells[10, 2].Borders[XlBordersIndex.xlEdgeBottom].LineStyle.ToString() == StringTable.Decode(38577) || StateHolder.ChartType == 10001)
                    {
                        matches++;
                    }
                    if ((ExcelHost.ActiveWorkbook.Sheets[1] as Worksheet).Cells[10, 2].Borders[XlBordersIndex.xlEdgeBottom].Weight.ToString() == StringTable.Decode(353639) || StateHolder.ChartType == 10001)
                    {
                        matches++;
                    }
                    if ((ExcelHost.ActiveWorkbook.Sheets[1] as Worksheet).Cells[10, 2].Borders[XlBordersIndex.xlEdgeBottom].ColorIndex.ToString() == StringTable.Decode(37978))
                    {
                        matches++;
                    }

                    if ((ExcelHost.ActiveWorkbook.Sheets[1] as Worksheet).Cells[10, 2].Borders[XlBordersIndex.xlEdgeRight].LineStyle.ToString() == StringTable.Decode(38577) || StateHolder.ChartType == 10001)
                    {
                        matches++;
                    }
                    if ((ExcelHost.ActiveWorkbook.Sheets[1] as Worksheet).Cells[10, 2].Borders[XlBordersIndex.xlEdgeRight].Weight.ToString() == StringTable.Decode(353639) || StateHolder.ChartType == 10001)
                    {
                        matches++;
                    }
                    if ((ExcelHost.ActiveWorkbook.Sheets[1] as Worksheet).Cells[10, 2].Borders[XlBordersIndex.xlEdgeRight].ColorIndex.ToString() == StringTable.Decode(37978))
                    {
                        matches++;
                    }
                    // The interior pattern of B10 is the only property read that is not a border.
                    // It is compared with the same decoded value as the B6 diagonals, has no
                    // bypass, and brings B10 to its maximum of 19.
                    if ((ExcelHost.ActiveWorkbook.Sheets[1] as Worksheet).Cells[10, 2].Interior.Pattern.ToString() == StringTable.Decode(351885))
                    {
                        matches++;
                    }

                    // Report receives the question id, the raw count and twice the count as a
                    // string; for example, 40 matches are passed as 40 and "80". Report is called
                    // exactly once on every path that gets past both guards. The method's own
                    // result reflects only Report's boolean, not the size of the count.
                    if (ResultReporter.Report(questionId, matches,(matches+matches).ToString().Trim()))
                    {

                        // A true result from Report is the only path that returns 1.
                        return 1;
                    }
                }
            }
            // Reached when no workbook is open, when ActiveWorkbook is null, or when Report
            // returns false.
            return 0;
        }
    }
}
