/*
 * Four checks read the active workbook of a running Excel instance through ExcelHost and compare
 * sheet names, cell formatting or VBA module text against expected values, many of them strings
 * from StringTable.Decode. Each computes an integer score and a derived string, passes both to
 * ResultReporter.Report, and returns 1 only when Report returns true. When no workbook is open or
 * ActiveWorkbook is null, nothing is reported and 0 is returned. The tests in each check are
 * nested, so a failed condition leaves the score at its starting value or, in CheckCellFormatting,
 * at the count for the stage that failed.
 */
using System;
using System.Linq;
using Microsoft.Office.Interop.Excel;

namespace Validation
{
    partial class WorkbookValidator
    {
        public static int CheckTitleFormatting(int questionId)
        {
            // The score stays 0 unless all three font tests on the cell pass.
            int score = 0;


            if (ExcelHost.Application2.Workbooks.Count > 0)
            {
                if (ExcelHost.ActiveWorkbook != null)
                {
                    // Cells[4, 2] is row 4, column B of the first sheet, using Excel's 1-based
                    // indexes; Contains is used rather than equality, so a font name that only
                    // includes the decoded text also passes.
                    if ((((Range)((Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[4, 2]).Font.Name).ToString().Contains(StringTable.Decode(133709)))
                    {
                        // The size is compared exactly, so 24.5 or 22 fails.
                        if ((double)((Range)((Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[4, 2]).Font.Size == 24)
                        {
                            if ((bool)((Range)((Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[4, 2]).Font.Bold)
                            {
                                score++;
                            }
                        }
                    }
                    // The reported string is five times the score, so it is "0" or "5".
                    if (ResultReporter.Report(questionId, score, (score + score + score + score + score).ToString().Trim()))
                    {
                        return 1;
                    }
                }
            }
            return 0;
        }
        public static int CheckSheetLayout(int questionId)
        {
            int score = 0;
            // sheetCount stays 0 unless the workbook has exactly three sheets, so the reported
            // string is "3" or "0".
            int sheetCount = 0;
            if (ExcelHost.Application2.Workbooks.Count > 0 && ExcelHost.ActiveWorkbook != null)
            {

                if (ExcelHost.ActiveWorkbook.Sheets.Count == 3)
                {
                    sheetCount = ExcelHost.ActiveWorkbook.Sheets.Count;
                    // AccessVersion picks one of three expected triples of sheet names, and any
                    // value that matches neither decoded string uses the last branch.
                    if (StateHolder.AccessVersion == StringTable.Decode(2012))
                    {
                        // Names are trimmed before comparison, and all three must match in sheet
                        // order for the score to become 1.
                        if (((Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Name.ToString().Trim() == StringTable.Decode(350635))
                        {
                            if (((Worksheet)ExcelHost.ActiveWorkbook.Sheets[2]).Name.ToString().Trim() == StringTable.Decode(364729))
                            {
                                if (((Worksheet)ExcelHost.ActiveWorkbook.Sheets[3]).Name.ToString().Trim() == StringTable.Decode(350646))
                                {
                                    score++;
                                }
                            }
                        }
                    }
                    else if (StateHolder.AccessVersion == StringTable.Decode(17179))
                    {
                        if (((Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Name.ToString().Trim() == StringTable.Decode(278457))
                        {
                            if (((Worksheet)ExcelHost.ActiveWorkbook.Sheets[2]).Name.ToString().Trim() == StringTable.Decode(350696))
                            {
                                if (((Worksheet)ExcelHost.ActiveWorkbook.Sheets[3]).Name.ToString().Trim() == StringTable.Decode(350612))
                                {
                                    score++;
                                }
                            }
                        }
                    }
                    else
                    {
                        if (((Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Name.ToString().Trim() == StringTable.Decode(278474))
                        {
                            if (((Worksheet)ExcelHost.ActiveWorkbook.Sheets[2]).Name.ToString().Trim() == StringTable.Decode(364740))
                            {
                                if (((Worksheet)ExcelHost.ActiveWorkbook.Sheets[3]).Name.ToString().Trim() == StringTable.Decode(350671))
                                {
                                    score++;
                                }
                            }
                        }
                    }
                }
                // Report runs whenever a workbook is open, even when the sheet count was wrong,
                // and in that case it receives a score of 0.
                if (ResultReporter.Report(questionId, score, sheetCount.ToString().Trim()))
                {
                    return 1;
                }
            }
            return 0;
        }
        public static int ScanVbaModules(int questionId)
        {
            int score = 0;
            int index = 0;
            String s = "";
            if (ExcelHost.Application2.Workbooks.Count > 0)
            {
                if (ExcelHost.ActiveWorkbook != null)
                {
                    // This is the number of components in the first VB project; Item is 1-based,
                    // so the loop runs from 1 to this count.
                    int codeLine = ExcelHost.Application2.VBE.VBProjects.Item(1).VBComponents.Count;
                     index = 1;
                    for (; index <= codeLine; index++)
                    {
                        s = ExcelHost.Application2.VBE.VBProjects.Item(1).
                           VBComponents.Item(index).Name;
                        // Math.Min keeps Substring from throwing on names shorter than six
                        // characters, so "Sheet1x" becomes "sheet1" and "ab" stays "ab"; the
                        // result is lowercased before the prefix test.
                        s = s.Substring(0, Math.Min(6, s.Length)).ToLower();
                        if (s.StartsWith(StringTable.Decode(364753)))
                        {
                            // Components with an empty code module are skipped, and this also
                            // avoids requesting Lines with a count of zero.
                            if (ExcelHost.Application2.VBE.VBProjects.Item(1).VBComponents.Item(index).CodeModule.CountOfLines > 0)
                            {
                                s = "";
                                s = ExcelHost.Application2.VBE.VBProjects.Item(1).VBComponents.Item(index).CodeModule.
                                Lines[1, ExcelHost.Application2.VBE.VBProjects.Item(1).VBComponents.Item(index).CodeModule.CountOfLines].ToLower();
                                // The module must contain one of the first two substrings and both
                                // of the next two.
                                if (s.Contains(StringTable.Decode(364764)) || s.Contains(StringTable.Decode(364789)))
                                {
                                    if (s.Contains(StringTable.Decode(364818)))
                                    {
                                        if ( s.Contains(StringTable.Decode(364871)))
                                        {
                                            score++;
                                            // The loop stops at the first qualifying component, so
                                            // the score is never more than 1.
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // The reported string is three times the score, so it is "0" or "3".
                    if (ResultReporter.Report(questionId, score, (score + score + score).ToString().Trim()))
                    {
                        return 1;
                    }
                }
            }
            return 0;
        }

        /// <summary>
        /// Four stages run on the first sheet, and each stage runs only if the one before it
        /// matched every test; matches is reset at the start of each stage, so it ends as the count
        /// of the first stage that failed, or 11 when all pass.
        /// </summary>
        public static int CheckCellFormatting(int questionId)
        {
            int matches = 0;
            int i = 0;
            int k = 0;
            if (ExcelHost.Application2.Workbooks.Count > 0)
            {
                if (ExcelHost.ActiveWorkbook != null)
                {
                    matches = 0;
                    i = 2;
                    // Stage one covers row 4, columns B through K: ten cells with four tests each,
                    // so 40 when everything matches.
                    for (; i <= 11; i++)
                    {
                        // The cast unboxes the colour value that Excel returns; it is compared
                        // exactly with the expected number.
                        if ((double)((Range)((Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[4, i]).Interior.Color == 128)
                        {
                            matches++;
                        }
                        if ((bool)((Range)((Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[4, i]).Font.Bold)
                        {
                            matches++;
                        }
                        if ((bool)((Range)((Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[4, i]).Font.Italic)
                        {
                            matches++;
                        }
                        if ((double)((Range)((Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[4, i]).Font.Color == 16777215)
                        {
                            matches++;
                        }
                    }

                    if (matches == 40)
                    {
                        matches = 0;
                        i = 3;
                        // Stage two covers rows 5 to 9 and columns C through J, which is 5 × 8 =
                        // 40 cells with three tests each, so the target is 120.
                        for (; i <= 10; i++)
                        {
                            for (k = 5; k <= 9; k++)
                            {
                                if ((double)((Range)((Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[k, i]).Interior.Color == 65535)
                                {
                                    matches++;
                                }
                                if (!(bool)((Range)((Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[k, i]).Font.Bold)
                                {
                                    matches++;
                                }
                                if ((double)((Range)((Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[k, i]).Font.Color == 0)
                                {
                                    matches++;
                                }
                            }
                        }
                        if (matches == 120)
                        {
                            matches = 0;
                            i = 5;
                            // Stage three covers column B, rows 5 to 8: four cells with four tests
                            // each, so the target is 16.
                            for (; i <= 8; i++)
                            {
                                if ((double)((Range)((Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[i, 2]).Interior.Color == 65535)
                                {
                                    matches++;
                                }
                                if ((bool)((Range)((Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[i, 2]).Font.Bold)
                                {
                                    matches++;
                                }
                                if ((bool)((Range)((Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[i, 2]).Font.Italic)
                                {
                                    matches++;
                                }
                                if ((double)((Range)((Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[i, 2]).Font.Color == 0)
                                {
                                    matches++;
                                }
                            }
                            if (matches == 16)
                            {
                                matches = 0;
                                i = 5;
                                // Stage four covers column K, rows 5 to 9. Because of the else-if,
                                // each cell earns at most one point for its interior colour,
                                // whichever of the two values it has, plus one point for not being
                                // bold, so the maximum is 10.
                                for (; i <= 9; i++)
                                {
                                    if ((double)((Range)((Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[i, 11]).Interior.Color == 12632256)//gray
                                    {
                                        matches++;

                                    }
                                    else if ((double)((Range)((Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[i, 11]).Interior.Color == 65535)
                                    {
                                        matches++;
                                    }
                                    if (!(bool)((Range)((Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[i, 11]).Font.Bold)
                                    {
                                        matches++;
                                    }
                                }
                                // When every stage passes, matches ends at 11, and the reported
                                // string is then "22".
                                if (matches == 10)
                                { matches++; }
                            }
                        }
                    }
                    // When a stage fails, the partial count from that stage is reported. For
                    // example, if one cell in row 4 is not italic, stage one yields 39, and Report
                    // receives 39 and "78".
                    if (ResultReporter.Report(questionId, matches, (matches + matches).ToString().Trim()))
                    {
                        return 1;
                    }
                }
            }
            return 0;
        }
    }
}
