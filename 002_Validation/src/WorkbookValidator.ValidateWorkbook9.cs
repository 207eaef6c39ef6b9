/*
 * Checks one answer in the open Excel workbook and reports it as question questionNumber. It
 * chooses a worksheet, a label and a set of cells by comparing StateHolder.AccessVersion with two
 * decoded strings, with a third layout as the fallback. In the chosen layout it totals the amount
 * column over thirteen rows whose label column matches, and only when that total is 701 does it
 * test three more cells. The result, a count of 0 or 1, goes to ResultReporter.Report along with
 * the total as text.
 */
using System;
using Excel = Microsoft.Office.Interop.Excel;
namespace Validation {
    partial class WorkbookValidator
    {
        /// <summary>
        /// Returns 1 when ResultReporter.Report accepts the result and 0 otherwise, including when
        /// no workbook is open.
        /// </summary>
        public static int ValidateWorkbook9(int questionNumber)
        {

            // Counts passed checks; each branch can raise it at most once, so it ends at 0 or 1.
            Int32 correctCount = 0;
            Int32 i = 0;
            // Running total of matching amounts; it is passed to the reporter too, so it keeps its
            // value even when the later cell checks fail.
            Int32 value = 0;

            // Without an open, active workbook nothing is read or reported and the method returns
            // 0.
            if (ExcelHost.Application2.Workbooks.Count > 0 && ExcelHost.ActiveWorkbook != null)
            {

                // Each branch reads from its own sheet; this layout scans rows 139 to 151, the
                // other two rows 138 to 150.
                if (StateHolder.AccessVersion == StringTable.Decode(1986))
                {
                    value = 0;
                    // Thirteen rows; each address is the decoded column text joined with the row
                    // number.
                    for (i = 139; i <= 151; i++)
                    {
                        // An empty cell in this column reads as empty text and so does not match
                        // the label.
                        if (Convert.ToString((object)((Excel.Worksheet)ExcelHost.Application2.Sheets[StringTable.Decode(416185)]).get_Range(StringTable.Decode(27071) + i).Value).ToLower() == StringTable.Decode(416198).ToLower())
                        {
                            // Adds the amount from the same row; this parse sits outside the try,
                            // so an empty or non-numeric amount beside a matching label throws to
                            // the caller.
                            value += int.Parse(((Excel.Worksheet)ExcelHost.Application2.Sheets[StringTable.Decode(416185)]).get_Range(StringTable.Decode(414921) + i).Value.ToString());
                        }
                    }
                    // Exact sum gate: matching amounts of 200, 250 and 251 give 701 and go on to
                    // the cell checks, while 200 and 250 alone give 450 and skip them.
                    if (value == 701)
                    {
                        // Calling Value.ToString() on an empty cell throws; the empty catch turns
                        // that into a failed check and leaves correctCount unchanged.
                        try
                        {
                        // This cell must equal one decoded text exactly before the next two cells
                        // are looked at.
                        if (((Excel.Worksheet)ExcelHost.Application2.Sheets[StringTable.Decode(416185)]).get_Range(StringTable.Decode(327514)).Value.ToString() == StringTable.Decode(416239))
                        {
                            // Any one of four decoded texts is accepted here; these comparisons
                            // are exact and case-sensitive, unlike the label checks.
                            if (((Excel.Worksheet)ExcelHost.Application2.Sheets[StringTable.Decode(416185)]).get_Range(StringTable.Decode(327427)).Value.ToString() == StringTable.Decode(416246) || ((Excel.Worksheet)ExcelHost.Application2.Sheets[StringTable.Decode(416185)]).get_Range(StringTable.Decode(327427)).Value.ToString() == StringTable.Decode(416265) || ((Excel.Worksheet)ExcelHost.Application2.Sheets[StringTable.Decode(416185)]).get_Range(StringTable.Decode(327427)).Value.ToString() == StringTable.Decode(416288) || ((Excel.Worksheet)ExcelHost.Application2.Sheets[StringTable.Decode(416185)]).get_Range(StringTable.Decode(327427)).Value.ToString() == StringTable.Decode(416309))
                            {
                                // Case-insensitive, against the same label that selected rows in
                                // the loop above.
                                if (((Excel.Worksheet)ExcelHost.Application2.Sheets[StringTable.Decode(416185)]).get_Range(StringTable.Decode(327461)).Value.ToString().ToLower() == StringTable.Decode(416198).ToLower())
                                {
                                    correctCount++;
                                }
                            }
                        }
                        }
                        catch { }
                    }
                }
                else if (StateHolder.AccessVersion == StringTable.Decode(17179))
                {
                    // Same steps as the first branch, but on another sheet, with rows shifted up
                    // by one, a different label and different cell addresses.
                    value = 0;
                    for (i = 138; i <= 150; i++)
                    {
                        if (Convert.ToString((object)((Excel.Worksheet)ExcelHost.Application2.Sheets[StringTable.Decode(278457)]).get_Range(StringTable.Decode(27071) + i).Value).ToLower() == StringTable.Decode(416330).ToLower())
                        {
                            value += int.Parse(((Excel.Worksheet)ExcelHost.Application2.Sheets[StringTable.Decode(278457)]).get_Range(StringTable.Decode(414921) + i).Value.ToString());
                        }
                    }
                    if (value == 701)
                    {
                        try
                        {
                            if (((Excel.Worksheet)ExcelHost.Application2.Sheets[StringTable.Decode(278457)]).get_Range(StringTable.Decode(257926)).Value.ToString() == StringTable.Decode(416239))
                            {
                                // This branch accepts its own four texts rather than the ones used
                                // in the other two branches.
                                if (((Excel.Worksheet)ExcelHost.Application2.Sheets[StringTable.Decode(278457)]).get_Range(StringTable.Decode(324217)).Value.ToString() == StringTable.Decode(416371) || ((Excel.Worksheet)ExcelHost.Application2.Sheets[StringTable.Decode(278457)]).get_Range(StringTable.Decode(324217)).Value.ToString() == StringTable.Decode(416390) || ((Excel.Worksheet)ExcelHost.Application2.Sheets[StringTable.Decode(278457)]).get_Range(StringTable.Decode(324217)).Value.ToString() == StringTable.Decode(416413) || ((Excel.Worksheet)ExcelHost.Application2.Sheets[StringTable.Decode(278457)]).get_Range(StringTable.Decode(324217)).Value.ToString() == StringTable.Decode(416434))
                                {
                                    if (((Excel.Worksheet)ExcelHost.Application2.Sheets[StringTable.Decode(278457)]).get_Range(StringTable.Decode(324227)).Value.ToString().ToLower() == StringTable.Decode(416330).ToLower())
                                    {
                                        correctCount++;
                                    }
                                }
                            }
                        }
                        catch { }
                    }
                }
                else
                {
                    // Fallback when AccessVersion matches neither string: it uses the second
                    // branch's rows, label and cell addresses on its own sheet, with the first
                    // branch's four accepted texts.
                    value = 0;
                    for (i = 138; i <= 150; i++)
                    {
                        if (Convert.ToString((object)((Excel.Worksheet)ExcelHost.Application2.Sheets[StringTable.Decode(278474)]).get_Range(StringTable.Decode(27071) + i).Value).ToLower() == StringTable.Decode(416330).ToLower())
                        {
                            value += int.Parse(((Excel.Worksheet)ExcelHost.Application2.Sheets[StringTable.Decode(278474)]).get_Range(StringTable.Decode(414921) + i).Value.ToString());
                        }
                    }
                    if (value == 701)
                    {
                        try
                        {
                            if (((Excel.Worksheet)ExcelHost.Application2.Sheets[StringTable.Decode(278474)]).get_Range(StringTable.Decode(257926)).Value.ToString() == StringTable.Decode(416239))
                            {
                                if (((Excel.Worksheet)ExcelHost.Application2.Sheets[StringTable.Decode(278474)]).get_Range(StringTable.Decode(324217)).Value.ToString() == StringTable.Decode(416246) || ((Excel.Worksheet)ExcelHost.Application2.Sheets[StringTable.Decode(278474)]).get_Range(StringTable.Decode(324217)).Value.ToString() == StringTable.Decode(416265) || ((Excel.Worksheet)ExcelHost.Application2.Sheets[StringTable.Decode(278474)]).get_Range(StringTable.Decode(324217)).Value.ToString() == StringTable.Decode(416288) || ((Excel.Worksheet)ExcelHost.Application2.Sheets[StringTable.Decode(278474)]).get_Range(StringTable.Decode(324217)).Value.ToString() == StringTable.Decode(416309))
                                {
                                    if (((Excel.Worksheet)ExcelHost.Application2.Sheets[StringTable.Decode(278474)]).get_Range(StringTable.Decode(324227)).Value.ToString().ToLower() == StringTable.Decode(416330).ToLower())
                                    {
                                        correctCount++;
                                    }
                                }
                            }
                        }
                        catch { }
                    }
                }

                // Runs after any branch, even when the sum gate failed; the total is passed as
                // trimmed text, and the method returns 1 only when Report returns true.
                if (ResultReporter.Report(questionNumber, correctCount, value.ToString().Trim()))
                {
                    return 1;
                }

            }
            return 0;
        }

    }
}
