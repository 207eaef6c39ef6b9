/*
 * Scores pivot-table and cell formatting in the open Excel workbook, with one check per public
 * static method. Each method first requires at least one open workbook and an active workbook. It
 * then reads pivot fields, cells, borders or number formats through the interop objects reached
 * via ExcelHost and counts how many expected conditions hold. That count, a detail string and the
 * caller's item number go to ResultReporter.Report, and the method returns 1 when Report returns
 * true and 0 otherwise. Expected text comes from StringTable.Decode, and CountCellBorders also
 * reads StateHolder.ChartType; no call order between the methods is required by this code.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using System.Windows;

using Microsoft.Office.Interop.Excel;


namespace Validation {
    partial class WorkbookValidator {

        /// <summary>
        /// Takes the first row field of the first pivot table on the first worksheet. It can earn
        /// up to two points, but only when the field's name equals one of three decoded names and
        /// its data range holds exactly three cells.
        /// </summary>
        public static int CheckPivotRowFormulas(int itemNumber) {
            int score = 0;
            // Stays 0 unless the name and three-cell checks pass, so the reported detail is either
            // 0 or 3.
            int detail = 0; 

             
            if (ExcelHost.Application2.Workbooks.Count > 0) {
                if (ExcelHost.ActiveWorkbook != null) {
                    
                    // Interop collections are 1-based, so index 1 is the first worksheet, pivot
                    // table and row field.
                    Microsoft.Office.Interop.Excel.PivotField rowField = (Microsoft.Office.Interop.Excel.PivotField)((Microsoft.Office.Interop.Excel.PivotTable)((Microsoft.Office.Interop.Excel._Worksheet)ExcelHost.Application2.Worksheets[1]).PivotTables(1)).RowFields[1];

                    if (rowField.Name.ToString() == StringTable.Decode(220695) || rowField.Name.ToString() == StringTable.Decode(365536) || rowField.Name.ToString() == StringTable.Decode(365545)) {
                        if (rowField.DataRange.Count == 3) {
                            detail = rowField.DataRange.Count;

                            List<string> allowedFormulas = new List<string>();
                            allowedFormulas.AddRange(new[] { StringTable.Decode(365556), StringTable.Decode(365569), StringTable.Decode(365578) });

                            // The accepted list is cleared and refilled before each cell, so cells
                            // 1, 2 and 3 each have their own three accepted formulas. A cell
                            // outside its list ends this chain without the point.
                            if (allowedFormulas.Contains(((Microsoft.Office.Interop.Excel.Range)rowField.DataRange[1, Type.Missing]).Formula.ToString())) {
                                allowedFormulas.Clear();
                                allowedFormulas.AddRange(new[] { StringTable.Decode(365589), StringTable.Decode(365602), StringTable.Decode(365611) });

                                if (allowedFormulas.Contains(((Microsoft.Office.Interop.Excel.Range)rowField.DataRange[2, Type.Missing]).Formula.ToString())) {
                                    allowedFormulas.Clear();
                                    allowedFormulas.AddRange(new[] { StringTable.Decode(365622), StringTable.Decode(365635), StringTable.Decode(365644) });

                                    if (allowedFormulas.Contains(((Microsoft.Office.Interop.Excel.Range)rowField.DataRange[3, Type.Missing]).Formula.ToString())) {
                                        score++;
                                    }
                                }
                            }

                            // Independent of the list check above, so both points can be earned.
                            // Cells 2 and 3 must both equal the same decoded value, while cell 1
                            // must equal a different one.
                            if (((Microsoft.Office.Interop.Excel.Range)rowField.DataRange[1, Type.Missing]).Formula.ToString() == StringTable.Decode(365655)) {
                                if (((Microsoft.Office.Interop.Excel.Range)rowField.DataRange[2, Type.Missing]).Formula.ToString() == StringTable.Decode(365662)) {
                                    if (((Microsoft.Office.Interop.Excel.Range)rowField.DataRange[3, Type.Missing]).Formula.ToString() == StringTable.Decode(365662)) {
                                        score++;
                                    }
                                }
                            }
                        }
                    }

                    // Reporting happens even when the field name or count did not match, in which
                    // case score 0 and detail 0 are reported.
                    if (ResultReporter.Report(itemNumber, score, detail.ToString().Trim())) {
                        return 1;
                    }

                }
            }
            // Reached when no workbook is open, there is no active workbook, or Report returned
            // false.
            return 0;
        }

        /// <summary>
        /// Scores at most one point from the label colour indexes of the first two row fields of
        /// the first pivot table and the fill colours of chosen cells in the second field's data
        /// range. The detail is the fill colour of that range's first cell, set only after the
        /// label checks and that first-cell check pass, otherwise empty.
        /// </summary>
        public static int CheckPivotLabelColors(int itemNumber) {
            int score = 0;
            string detail = ""; 

            if (ExcelHost.Application2.Workbooks.Count > 0) {
                if (ExcelHost.ActiveWorkbook != null) {
                     
                    Microsoft.Office.Interop.Excel.PivotTable pivotTable = (Microsoft.Office.Interop.Excel.PivotTable)((Microsoft.Office.Interop.Excel._Worksheet)ExcelHost.Application2.Worksheets[1]).PivotTables(1);

                    // Both row fields are read up front, before any colour comparison.
                    Microsoft.Office.Interop.Excel.PivotField firstRowField = (Microsoft.Office.Interop.Excel.PivotField)pivotTable.RowFields[1];
                    Microsoft.Office.Interop.Excel.PivotField secondRowField = (Microsoft.Office.Interop.Excel.PivotField)pivotTable.RowFields[2];
                    
                    // ColorIndex and Color come back as objects and are cast to int and double
                    // respectively before comparing.
                    if ((int)firstRowField.LabelRange.Interior.ColorIndex == 1) {
                        if ((int)secondRowField.LabelRange.Interior.ColorIndex == 1) {
                            if ((double)((Microsoft.Office.Interop.Excel.Range)secondRowField.DataRange[1, Type.Missing]).Interior.Color == 8421504) {
                                detail = ((double)((Microsoft.Office.Interop.Excel.Range)secondRowField.DataRange[1, Type.Missing]).Interior.Color).ToString();
                                // On the main path, cells 1, 7, 14 and 21 of the data range must
                                // share the colour 8421504. Cell 30 must then report a colour of 0
                                // for the point.
                                if ((double)((Microsoft.Office.Interop.Excel.Range)secondRowField.DataRange[7, Type.Missing]).Interior.Color == 8421504) {
                                    if ((double)((Microsoft.Office.Interop.Excel.Range)secondRowField.DataRange[14, Type.Missing]).Interior.Color == 8421504) {
                                        if ((double)((Microsoft.Office.Interop.Excel.Range)secondRowField.DataRange[21, Type.Missing]).Interior.Color == 8421504) {
                                            if ((double)((Microsoft.Office.Interop.Excel.Range)secondRowField.DataRange[30, Type.Missing]).Interior.Color == 0) {
                                                score++;
                                            }
                                        } else {
                                            // Reached when cells 1, 7 and 14 matched but cell 21
                                            // did not. The point is then given if cell 23 has the
                                            // colour instead, so either layout can earn the single
                                            // point, but never both.
                                            if ((double)((Microsoft.Office.Interop.Excel.Range)secondRowField.DataRange[23, Type.Missing]).Interior.Color == 8421504) {
                                                score++;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // Score is 0 or 1 here; an empty detail is trimmed to an empty string.
                    if (ResultReporter.Report(itemNumber, score, detail.ToString().Trim())) {
                        return 1;
                    }
                }
            }
            return 0;
        }

        /// <summary>
        /// Awards one point when the font name of cell A1 on the first sheet matches either of two
        /// decoded names. The detail passed on is three times the score, so "0" or "3".
        /// </summary>
        public static int CheckHeaderFont(int itemNumber) {
            int score = 0; 

            if (ExcelHost.Application2.Workbooks.Count > 0) {
                if (ExcelHost.ActiveWorkbook != null) {
                    // The font name is lower-cased and trimmed first, so its case and outer spaces
                    // do not affect the match. The cell is read twice, once per alternative.
                    if (((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[1, 1]).Font.Name.ToString().ToLower().Trim() == StringTable.Decode(184384) || ((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[1, 1]).Font.Name.ToString().ToLower().Trim() == StringTable.Decode(351712)) {
                        score++;
                    }

                    if (ResultReporter.Report(itemNumber, score, (score + score + score).ToString().Trim())) {
                        return 1;
                    }
                }
            }
            return 0;
        }

        /// <summary>
        /// Scores the borders of cell B4 (row 4, column 2) on the first sheet by reading line style
        /// and weight for border indexes 1 to 4 and both diagonals. Each of the twelve reads earns
        /// a point, giving a score of 0 to 12. The detail is four times the score, so a full pass
        /// reports "48".
        /// </summary>
        public static int CountCellBorders(int itemNumber) {
            int score = 0; 

            if (ExcelHost.Application2.Workbooks.Count > 0) {
                if (ExcelHost.ActiveWorkbook != null) {
                    score = 0;
                    int borderValue = 0;

                    // borderValue is overwritten by every read, and each read is a separate
                    // interop call on the same cell.
                    borderValue = (int)((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[4, 2]).Borders[(XlBordersIndex)1].LineStyle;
                    // Indexes 1 and 2 score once for having no line and separately once for thin
                    // weight, so each contributes up to two points.
                    if (borderValue == (int)XlLineStyle.xlLineStyleNone) {
                        score++;
                    }
                    borderValue = (int)((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[4, 2]).Borders[(XlBordersIndex)1].Weight;
                    if (borderValue == (int)XlBorderWeight.xlThin) {
                        score++;
                    }

                    borderValue = (int)((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[4, 2]).Borders[(XlBordersIndex)2].LineStyle;
                    if (borderValue == (int)XlLineStyle.xlLineStyleNone) {
                        score++;
                    }
                    borderValue = (int)((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[4, 2]).Borders[(XlBordersIndex)2].Weight;
                    if (borderValue == (int)XlBorderWeight.xlThin) {
                        score++;
                    }

                    borderValue = (int)((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[4, 2]).Borders[(XlBordersIndex)3].LineStyle;
                    // Indexes 3 and 4 accept either a double or a dashed line style.
                    if (borderValue == (int)XlLineStyle.xlDouble || borderValue == (int)XlLineStyle.xlDash) {
                        score++;
                    }
                    borderValue = (int)((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[4, 2]).Borders[(XlBordersIndex)3].Weight;
                    // && binds tighter than ||, so this means thick, or thin only when
                    // StateHolder.ChartType is 10001. With any other ChartType a thin border earns
                    // nothing here.
                    if (borderValue == (int)XlBorderWeight.xlThick || borderValue == (int)XlBorderWeight.xlThin && StateHolder.ChartType == 10001) {
                        score++;
                    }

                    borderValue = (int)((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[4, 2]).Borders[(XlBordersIndex)4].LineStyle;
                    if (borderValue == (int)XlLineStyle.xlDouble || borderValue == (int)XlLineStyle.xlDash) {
                        score++;
                    }
                    borderValue = (int)((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[4, 2]).Borders[(XlBordersIndex)4].Weight;
                    if (borderValue == (int)XlBorderWeight.xlThick || borderValue == (int)XlBorderWeight.xlThin && StateHolder.ChartType == 10001) {
                        score++;
                    }

                    // The two diagonals are scored the same way as indexes 1 and 2: one point for
                    // no line and one for thin weight.
                    borderValue = (int)((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[4, 2]).Borders[XlBordersIndex.xlDiagonalDown].LineStyle;
                    if (borderValue == (int)XlLineStyle.xlLineStyleNone) {
                        score++;
                    }
                    borderValue = (int)((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[4, 2]).Borders[XlBordersIndex.xlDiagonalDown].Weight;
                    if (borderValue == (int)XlBorderWeight.xlThin) {
                        score++;
                    }

                    borderValue = (int)((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[4, 2]).Borders[XlBordersIndex.xlDiagonalUp].LineStyle;
                    if (borderValue == (int)XlLineStyle.xlLineStyleNone) {
                        score++;
                    }
                    borderValue = (int)((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[4, 2]).Borders[XlBordersIndex.xlDiagonalUp].Weight;
                    if (borderValue == (int)XlBorderWeight.xlThin) {
                        score++;
                    }

                    if (ResultReporter.Report(itemNumber, score, (score + score + score + score).ToString().Trim())) {
                        return 1;
                    }
                }
            }
            return 0;
        }

        /// <summary>
        /// Checks cells A1 to A5 on the first sheet for font colour, interior colour and fill
        /// pattern, one point per cell per property, for a score of 0 to 15. The detail is twice
        /// the score.
        /// </summary>
        public static int CountCellFormatting(int itemNumber) {
            int score = 0; 

            if (ExcelHost.Application2.Workbooks.Count > 0) {
                if (ExcelHost.ActiveWorkbook != null) {
                    score = 0; 

                    // Font.Color is cast to double and must equal 0 exactly for the point.
                    if ((double)((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[1, 1]).Font.Color == 0) {
                        score++;
                    }
                    if ((double)((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[2, 1]).Font.Color == 0) {
                        score++;
                    }
                    if ((double)((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[3, 1]).Font.Color == 0) {
                        score++;
                    }
                    if ((double)((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[4, 1]).Font.Color == 0) {
                        score++;
                    }
                    if ((double)((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[5, 1]).Font.Color == 0) {
                        score++;
                    }

                    // Each cell's interior colour must equal 16777215 exactly.
                    if ((double)((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[1, 1]).Interior.Color == 16777215) {
                        score++;
                    }
                    if ((double)((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[2, 1]).Interior.Color == 16777215) {
                        score++;
                    }
                    if ((double)((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[3, 1]).Interior.Color == 16777215) {
                        score++;
                    }
                    if ((double)((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[4, 1]).Interior.Color == 16777215) {
                        score++;
                    }
                    if ((double)((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[5, 1]).Interior.Color == 16777215) {
                        score++;
                    }

                    if ((int)((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[1, 1]).Interior.Pattern == (int)XlPattern.xlPatternNone) {
                        score++;
                    }
                    if ((int)((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[2, 1]).Interior.Pattern == (int)XlPattern.xlPatternNone) {
                        score++;
                    }
                    if ((int)((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[3, 1]).Interior.Pattern == (int)XlPattern.xlPatternNone) {
                        score++;
                    }
                    // Row 4 is the only cell expected to have a solid pattern; the other four must
                    // have none. A column formatted uniformly therefore earns at most 4 of these 5
                    // pattern points.
                    if ((int)((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[4, 1]).Interior.Pattern == (int)XlPattern.xlPatternSolid) {
                        score++;
                    }
                    if ((int)((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[5, 1]).Interior.Pattern == (int)XlPattern.xlPatternNone) {
                        score++;
                    }

                    // For example, a score of 15 is reported with the detail "30".
                    if (ResultReporter.Report(itemNumber, score, (score + score).ToString().Trim())) {
                        return 1;
                    }
                }
            }
            return 0; 
        }

        /// <summary>
        /// Unlike the checks above, reads the active sheet rather than the first one. It scores the
        /// eight cells of row 22 in columns C to J (3 to 10), so the score ranges from 0 to 8 and
        /// the detail is the score itself.
        /// </summary>
        public static int CountRowNumberFormats(int itemNumber) {
            int score = 0; 
            int column = 0; 

            Microsoft.Office.Interop.Excel.Worksheet sheet = null;
            Microsoft.Office.Interop.Excel.Range cell = null;

            if (ExcelHost.Application2.Workbooks.Count > 0) {
                if (ExcelHost.ActiveWorkbook != null) {
                    sheet = (Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.ActiveSheet;

                    score = 0; 

                    for (column = 3; column <= 10; column++) {
                        cell = (Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)sheet).Cells[22, column];

                        // The first alternative matches anywhere within the number format, while
                        // the other two require the whole format to be equal.
                        if (cell.NumberFormat.ToString().Contains(StringTable.Decode(346354)) || cell.NumberFormat.ToString() == StringTable.Decode(365669) || cell.NumberFormat.ToString() == StringTable.Decode(365700)) {
                            score++;
                        }
                    }

                    if (ResultReporter.Report(itemNumber, score, score.ToString().Trim())) {
                        return 1;
                    }
                }
            }
            return 0; 
        }

        /// <summary>
        /// Walks rows 20 and 21 of columns C to J on the active sheet, up to sixteen cells. A cell
        /// scores when a decoded marker lies in the second half of its cleaned local number format.
        /// The detail is twice the score.
        /// </summary>
        public static int CountNumberFormatSections(int itemNumber) {
            int score = 0;
            int column = 0;
            int row = 0;

            Microsoft.Office.Interop.Excel.Worksheet sheet = null;

            if (ExcelHost.Application2.Workbooks.Count > 0) {
                if (ExcelHost.ActiveWorkbook != null) {
                    sheet = (Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.ActiveSheet;

                    score = 0;

                    for (column = 3; column <= 10; column++) {
                        // A failing row-20 cell breaks out of this inner loop, so row 21 of that
                        // column is never examined or scored. The outer loop then moves on to the
                        // next column.
                        for (row = 20; row <= 21; row++) {
                            // NumberFormatLocal has one decoded text removed and is split on
                            // another, keeping only the first section. One decoded text in that
                            // section is then replaced by the marker searched for below.
                            string format = ((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)sheet).Cells[row, column]).NumberFormatLocal.ToString().Replace(StringTable.Decode(32127), "").Split(new string[] { StringTable.Decode(20218) }, StringSplitOptions.RemoveEmptyEntries)[0].Replace(StringTable.Decode(92920), StringTable.Decode(117660));

                            // Example: for a 10-character format the half is 5 by integer
                            // division, so the marker must start at index 5 or later to score. A
                            // marker at index 3, or an absent marker giving -1, triggers the
                            // break.
                            if (format.IndexOf(StringTable.Decode(117660)) < format.Length / 2) {
                                break;
                            }
                            score++;
                        }
                    }

                    if (ResultReporter.Report(itemNumber, score, (score + score).ToString().Trim())) {
                        return 1;
                    }
                }
            }
            return 0;
        }
    }
}
