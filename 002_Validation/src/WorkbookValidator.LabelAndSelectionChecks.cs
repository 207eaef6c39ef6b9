/*
 * Checks the active Excel workbook against expected values taken from StringTable.Decode and
 * passes each outcome to ResultReporter.Report. Each method first makes sure a workbook is open
 * and active. It then compares either a cell formula on the first sheet or the address selected in
 * the workbook's first window, counting at most one match. The item id, that count and a detail
 * string go to the reporter, and the method returns 1 when the reporter returns true, otherwise 0.
 * The methods share no state apart from ExcelHost.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Office.Interop;
using ADODB;
using System.Resources;
using System.Net.Http;

using System.Security.Cryptography;

using Shell32;
using Microsoft.Win32;
using System.Web.Script;
using System.Web.Script.Serialization;

using MySql.Data;
using Microsoft.Office.Interop.Outlook;
using Excel = Microsoft.Office.Interop.Excel;

namespace Validation
{
    partial class WorkbookValidator
    {
        /// <summary>
        /// Compares the R1C1 formula of cell B4 on the first sheet with an expected formula. Every
        /// occurrence of the Decode(20656) text is removed from both sides before the comparison.
        /// </summary>
        public static int ValidateRow4Label(int itemId)
        {
            int matches = 0;
            string formula = "";
            // Both guards must pass. With no workbook open, or no active workbook, the method
            // returns 0 without calling the reporter at all.
            if (ExcelHost.Application2.Workbooks.Count > 0)
            {
                if (ExcelHost.ActiveWorkbook != null)
                {
                    // Sheets and Cells are 1-based in the Excel object model, so Sheets[1] is the
                    // first sheet and Cells[4, 2] is row 4, column 2, which is B4.
                    if (((Excel.Range)((Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[4, 2]).FormulaR1C1.ToString().Replace(StringTable.Decode(20656), "") == StringTable.Decode(353200).Replace(StringTable.Decode(20656), ""))
                    {
                        // The formula is read again with the same removal. On a mismatch it stays
                        // empty, so the reporter receives a count of 0 and an empty detail string.
                        formula = ((Excel.Range)((Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[4, 2]).FormulaR1C1.ToString().Replace(StringTable.Decode(20656), "");
                        matches++;
                    }

                    if (ResultReporter.Report(itemId, matches, formula.ToString().Trim()))
                        return 1;
                }
            }
            return 0;
        }
        /// <summary>
        /// Follows the same steps as ValidateRow4Label, but for Cells[2, 4], which is D2, and a
        /// different expected formula.
        /// </summary>
        public static int ValidateRow2Label(int itemId)
        {
            int matches = 0;
            string formula = "";
            if (ExcelHost.Application2.Workbooks.Count > 0)
            {
                if (ExcelHost.ActiveWorkbook != null)
                {
                    if (((Excel.Range)((Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[2, 4]).FormulaR1C1.ToString().Replace(StringTable.Decode(20656), "") == StringTable.Decode(353231).Replace(StringTable.Decode(20656), ""))
                    {
                        formula = ((Excel.Range)((Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[2, 4]).FormulaR1C1.ToString().Replace(StringTable.Decode(20656), "");
                        matches++;
                    }

                    if (ResultReporter.Report(itemId, matches, formula.ToString().Trim()))
                        return 1;
                }
            }
            return 0;
        }
        /// <summary>
        /// Reads the first window's selected range as an A1-style address, with the
        /// absolute-reference arguments left at their defaults, and accepts any one of six expected
        /// addresses.
        /// </summary>
        public static int ValidateSelectionAddress(int itemId)
        {
            int matches = 0;
            if (ExcelHost.Application2.Workbooks.Count > 0)
            {
                if (ExcelHost.ActiveWorkbook != null)
                {
                    // The || chain stops at the first equal address and rereads the address from
                    // Excel for each test. Any number of equal addresses still adds only one, so
                    // matches is 0 or 1.
                    if (ExcelHost.ActiveWorkbook.Windows[1].RangeSelection.get_Address(Type.Missing, Type.Missing, Excel.XlReferenceStyle.xlA1, Type.Missing, Type.Missing) == StringTable.Decode(353262) ||
                        ExcelHost.ActiveWorkbook.Windows[1].RangeSelection.get_Address(Type.Missing, Type.Missing, Excel.XlReferenceStyle.xlA1, Type.Missing, Type.Missing) == StringTable.Decode(353297) ||
                        ExcelHost.ActiveWorkbook.Windows[1].RangeSelection.get_Address(Type.Missing, Type.Missing, Excel.XlReferenceStyle.xlA1, Type.Missing, Type.Missing) == StringTable.Decode(353332) ||
                        ExcelHost.ActiveWorkbook.Windows[1].RangeSelection.get_Address(Type.Missing, Type.Missing, Excel.XlReferenceStyle.xlA1, Type.Missing, Type.Missing) == StringTable.Decode(353367) ||
                        ExcelHost.ActiveWorkbook.Windows[1].RangeSelection.get_Address(Type.Missing, Type.Missing, Excel.XlReferenceStyle.xlA1, Type.Missing, Type.Missing) == StringTable.Decode(353402) ||
                        ExcelHost.ActiveWorkbook.Windows[1].RangeSelection.get_Address(Type.Missing, Type.Missing, Excel.XlReferenceStyle.xlA1, Type.Missing, Type.Missing) == StringTable.Decode(353437))
                        matches++;

                    // The detail passed is twice the count, so it is "0" or "2".
                    if (ResultReporter.Report(itemId, matches, (matches+matches).ToString().Trim()))
                        return 1;
                }
            }
            return 0;
        }
        /// <summary>
        /// Checks the selection in two stages: first an exact comparison with three addresses, then
        /// a looser test on the parts the address contains.
        /// </summary>
        public static int ValidateSelectionContents(int itemId)
        {
            int matches = 0;
            if (ExcelHost.Application2.Workbooks.Count > 0)
            {
                if (ExcelHost.ActiveWorkbook != null)
                {
                    if (ExcelHost.ActiveWorkbook.Windows[1].RangeSelection.get_Address(Type.Missing, Type.Missing, Excel.XlReferenceStyle.xlA1, Type.Missing, Type.Missing) == StringTable.Decode(353472) ||
                        ExcelHost.ActiveWorkbook.Windows[1].RangeSelection.get_Address(Type.Missing, Type.Missing, Excel.XlReferenceStyle.xlA1, Type.Missing, Type.Missing) == StringTable.Decode(353495) ||
                        ExcelHost.ActiveWorkbook.Windows[1].RangeSelection.get_Address(Type.Missing, Type.Missing, Excel.XlReferenceStyle.xlA1, Type.Missing, Type.Missing) == StringTable.Decode(353518))
                        matches++;

                    // The containment test runs only when no exact address matched, which keeps
                    // matches at 0 or 1.
                    if (matches <= 0)
                    {
                        // Counts a match only when the address contains all of the first three
                        // decoded pieces and none of the last three. Each nested test stops at its
                        // first failure.
                        if (ExcelHost.ActiveWorkbook.Windows[1].RangeSelection.get_Address(Type.Missing, Type.Missing, Excel.XlReferenceStyle.xlA1, Type.Missing, Type.Missing).Contains(StringTable.Decode(353577)))
                        {
                            if (ExcelHost.ActiveWorkbook.Windows[1].RangeSelection.get_Address(Type.Missing, Type.Missing, Excel.XlReferenceStyle.xlA1, Type.Missing, Type.Missing).Contains(StringTable.Decode(353582)))
                            {
                                if (ExcelHost.ActiveWorkbook.Windows[1].RangeSelection.get_Address(Type.Missing, Type.Missing, Excel.XlReferenceStyle.xlA1, Type.Missing, Type.Missing).Contains(StringTable.Decode(353587)))
                                {
                                    if (!ExcelHost.ActiveWorkbook.Windows[1].RangeSelection.get_Address(Type.Missing, Type.Missing, Excel.XlReferenceStyle.xlA1, Type.Missing, Type.Missing).Contains(StringTable.Decode(353592)))
                                    {
                                        if (!ExcelHost.ActiveWorkbook.Windows[1].RangeSelection.get_Address(Type.Missing, Type.Missing, Excel.XlReferenceStyle.xlA1, Type.Missing, Type.Missing).Contains(StringTable.Decode(353597)))
                                        {
                                            if (!ExcelHost.ActiveWorkbook.Windows[1].RangeSelection.get_Address(Type.Missing, Type.Missing, Excel.XlReferenceStyle.xlA1, Type.Missing, Type.Missing).Contains(StringTable.Decode(353602)))
                                            {
                                                matches++;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // The detail passed is three times the count, so it is "0" or "3".
                    if (ResultReporter.Report(itemId, matches, (matches + matches+matches).ToString().Trim()))
                        return 1;
                }
            }
            return 0;
        }

    }
}
