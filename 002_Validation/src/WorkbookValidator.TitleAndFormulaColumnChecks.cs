/*
 * Grades cells on the active sheet of the open Excel workbook for three separate questions,
 * comparing cell formulas with strings from StringTable.Decode. Each method builds a 0-or-more
 * score, passes it to ResultReporter.Report together with a text form of a multiple of that score,
 * and returns 1 only when Report returns true. When no workbook is open or there is no active
 * workbook, nothing is reported and 0 is returned. The methods share no state and can be called in
 * any order.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using SCG = System.Collections.Generic;
using Microsoft.Win32;
using System.Net.Http;
using System.Windows.Interop;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Management;
using Microsoft.Office.Interop.Excel;
using System.Net.Cache;
using System.Runtime.Serialization.Json;
using Core = Microsoft.Office.Core;
using ADODB;
using Reg = Microsoft.Win32.Registry;
using Point = System.Windows.Point;
using Outlook = Microsoft.Office.Interop.Outlook;
namespace Validation
{
    partial class WorkbookValidator
    {
        /// <summary>
        /// Scores 1 only if the formulas in A2, A3 and A4 each equal their decoded string exactly,
        /// with case and spacing as stored. The nested ifs stop at the first mismatch, so later
        /// cells are not read.
        /// </summary>
        public static int ValidateHeaderCells3(int questionId)
        {
            int score = 0;
            if (ExcelHost.Application2.Workbooks.Count > 0 && ExcelHost.ActiveWorkbook != null)
            {
                if (ExcelHost.ActiveWorkbook.ActiveSheet.Cells[2, 1].Formula.ToString() == StringTable.Decode(403076))
                {
                    if (ExcelHost.ActiveWorkbook.ActiveSheet.Cells[3, 1].Formula.ToString() == StringTable.Decode(403099))
                    {
                        if (ExcelHost.ActiveWorkbook.ActiveSheet.Cells[4, 1].Formula.ToString() == StringTable.Decode(403120))
                        {
                            score += 1;
                        }
                    }
                }

                // The reported text is four times the score, so it is "0" for a miss and "4" for a
                // pass.
                if (ResultReporter.Report(questionId, score, (score + score + score + score).ToString().Trim()))
                {
                    return 1;
                }
            }
            return 0;
        }
        /// <summary>
        /// Reads A5 with every occurrence of the decoded 20656 string removed and then uppercased,
        /// so comparisons against the decoded title strings ignore case and that token.
        /// </summary>
        public static int ValidateTitleCell(int questionId)
        {
            int score = 0;
            string titleText = "";
            if (ExcelHost.Application2.Workbooks.Count > 0)
            {
                if (ExcelHost.ActiveWorkbook != null)
                {
                    titleText = ExcelHost.ActiveWorkbook.ActiveSheet.Cells[5, 1].Formula.ToString().Replace(StringTable.Decode(20656), "").ToUpper();
                    // By C# precedence the first equality stands alone, so an exact match with
                    // 403141 passes without the EndsWith test. The other four alternatives
                    // (403182, or a start of 403233, 403254 or 403271) pass only together with the
                    // 403298 ending.
                    if (titleText == StringTable.Decode(403141) || (titleText == StringTable.Decode(403182)
                        || titleText.StartsWith(StringTable.Decode(403233)) || titleText.StartsWith(StringTable.Decode(403254)) || titleText.StartsWith(StringTable.Decode(403271))) && titleText.EndsWith(StringTable.Decode(403298)))
                    {
                        // Both sides are lowercased, so A6 is matched without regard to case after
                        // the 20656 token is stripped. It is read only when the A5 test passed.
                        if (ExcelHost.ActiveWorkbook.ActiveSheet.Cells[6, 1].Formula.ToString().Replace(StringTable.Decode(20656), "").ToLower() == StringTable.Decode(403311).ToLower())
                        {
                            score += 1;
                        }
                    }

                    // The text here is the plain score, "0" or "1".
                    if (ResultReporter.Report(questionId, score, score.ToString().Trim()))
                    {
                        return 1;
                    }
                }
            }
            return 0;
        }
        /// <summary>
        /// Checks G5 through G10 (row 5 to 10, column 7) in R1C1 notation against three independent
        /// patterns, each adding one point. Because R1C1 text stays the same when a relative
        /// formula is filled down, one expected string can match several rows.
        /// </summary>
        public static int ValidateFormulaColumn(int questionId)
        {
            int score = 0;
            if (ExcelHost.Application2.Workbooks.Count > 0 && ExcelHost.ActiveWorkbook != null)
            {
                // First pattern: rows 5 to 7 must match 403336 and rows 8 to 10 must match 403411.
                // The 20656 token is removed from both the cell text and the expected text before
                // comparing. Any mismatch skips the rest of this chain only.
                if (ExcelHost.ActiveWorkbook.ActiveSheet.Cells[5, 7].FormulaR1C1.ToString().Replace(StringTable.Decode(20656), "") == StringTable.Decode(403336).Replace(StringTable.Decode(20656), ""))
                {
                    if (ExcelHost.ActiveWorkbook.ActiveSheet.Cells[6, 7].FormulaR1C1.ToString().Replace(StringTable.Decode(20656), "") == StringTable.Decode(403336).Replace(StringTable.Decode(20656), ""))
                    {
                        if (ExcelHost.ActiveWorkbook.ActiveSheet.Cells[7, 7].FormulaR1C1.ToString().Replace(StringTable.Decode(20656), "") == StringTable.Decode(403336).Replace(StringTable.Decode(20656), ""))
                        {
                            if (ExcelHost.ActiveWorkbook.ActiveSheet.Cells[8, 7].FormulaR1C1.ToString().Replace(StringTable.Decode(20656), "") == StringTable.Decode(403411).Replace(StringTable.Decode(20656), ""))
                            {
                                if (ExcelHost.ActiveWorkbook.ActiveSheet.Cells[9, 7].FormulaR1C1.ToString().Replace(StringTable.Decode(20656), "") == StringTable.Decode(403411).Replace(StringTable.Decode(20656), ""))
                                {
                                    if (ExcelHost.ActiveWorkbook.ActiveSheet.Cells[10, 7].FormulaR1C1.ToString().Replace(StringTable.Decode(20656), "") == StringTable.Decode(403411).Replace(StringTable.Decode(20656), ""))
                                    { score += 1; }
                                }
                            }
                        }
                    }
                }

                // Second pattern: all six cells must equal 403486, a double quote, 403577, a
                // double quote and 403584 joined together. Only the cell side has the 20656 token
                // removed, so an expected string containing that token could never match.
                if (ExcelHost.ActiveWorkbook.ActiveSheet.Cells[5, 7].FormulaR1C1.ToString().Replace(StringTable.Decode(20656), "") == StringTable.Decode(403486) + '"'.ToString() + StringTable.Decode(403577) + '"'.ToString() + StringTable.Decode(403584))
                {
                    if (ExcelHost.ActiveWorkbook.ActiveSheet.Cells[6, 7].FormulaR1C1.ToString().Replace(StringTable.Decode(20656), "") == StringTable.Decode(403486) + '"'.ToString() + StringTable.Decode(403577) + '"'.ToString() + StringTable.Decode(403584))
                    {
                        if (ExcelHost.ActiveWorkbook.ActiveSheet.Cells[7, 7].FormulaR1C1.ToString().Replace(StringTable.Decode(20656), "") == StringTable.Decode(403486) + '"'.ToString() + StringTable.Decode(403577) + '"'.ToString() + StringTable.Decode(403584))
                        {
                            if (ExcelHost.ActiveWorkbook.ActiveSheet.Cells[8, 7].FormulaR1C1.ToString().Replace(StringTable.Decode(20656), "") == StringTable.Decode(403486) + '"'.ToString() + StringTable.Decode(403577) + '"'.ToString() + StringTable.Decode(403584))
                            {
                                if (ExcelHost.ActiveWorkbook.ActiveSheet.Cells[9, 7].FormulaR1C1.ToString().Replace(StringTable.Decode(20656), "") == StringTable.Decode(403486) + '"'.ToString() + StringTable.Decode(403577) + '"'.ToString() + StringTable.Decode(403584))
                                {
                                    if (ExcelHost.ActiveWorkbook.ActiveSheet.Cells[10, 7].FormulaR1C1.ToString().Replace(StringTable.Decode(20656), "") == StringTable.Decode(403486) + '"'.ToString() + StringTable.Decode(403577) + '"'.ToString() + StringTable.Decode(403584))
                                    { score += 1; }
                                }
                            }
                        }
                    }
                }

                // Third pattern: same shape as the second, with 403597 inside the quotes and
                // 403604 after them. It is evaluated even when an earlier pattern already scored.
                if (ExcelHost.ActiveWorkbook.ActiveSheet.Cells[5, 7].FormulaR1C1.ToString().Replace(StringTable.Decode(20656), "") == StringTable.Decode(403486) + '"'.ToString() + StringTable.Decode(403597) + '"'.ToString() + StringTable.Decode(403604))
                {
                    if (ExcelHost.ActiveWorkbook.ActiveSheet.Cells[6, 7].FormulaR1C1.ToString().Replace(StringTable.Decode(20656), "") == StringTable.Decode(403486) + '"'.ToString() + StringTable.Decode(403597) + '"'.ToString() + StringTable.Decode(403604))
                    {
                        if (ExcelHost.ActiveWorkbook.ActiveSheet.Cells[7, 7].FormulaR1C1.ToString().Replace(StringTable.Decode(20656), "") == StringTable.Decode(403486) + '"'.ToString() + StringTable.Decode(403597) + '"'.ToString() + StringTable.Decode(403604))
                        {
                            if (ExcelHost.ActiveWorkbook.ActiveSheet.Cells[8, 7].FormulaR1C1.ToString().Replace(StringTable.Decode(20656), "") == StringTable.Decode(403486) + '"'.ToString() + StringTable.Decode(403597) + '"'.ToString() + StringTable.Decode(403604))
                            {
                                if (ExcelHost.ActiveWorkbook.ActiveSheet.Cells[9, 7].FormulaR1C1.ToString().Replace(StringTable.Decode(20656), "") == StringTable.Decode(403486) + '"'.ToString() + StringTable.Decode(403597) + '"'.ToString() + StringTable.Decode(403604))
                                {
                                    if (ExcelHost.ActiveWorkbook.ActiveSheet.Cells[10, 7].FormulaR1C1.ToString().Replace(StringTable.Decode(20656), "") == StringTable.Decode(403486) + '"'.ToString() + StringTable.Decode(403597) + '"'.ToString() + StringTable.Decode(403604))
                                    { score += 1; }
                                }
                            }
                        }
                    }
                }

                // The reported text is three times the score. For example, one matching pattern
                // gives score 1 and text "3"; no match gives "0".
                if (ResultReporter.Report(questionId, score, (score + score + score).ToString().Trim()))
                {
                    return 1;
                }
            }
            return 0;
        }
    }
}
