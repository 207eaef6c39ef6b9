/*
 * Scores how closely the active Excel workbook's first sheet matches an expected set of
 * external-link formulas, then hands the score to ResultReporter. The method first requires an
 * open, active workbook whose first Excel-type link source equals StateHolder.DatabasePath plus a
 * table entry. It then compares row 1 formulas against expected text built from StringTable.Decode
 * entries, adding one point per match. Which expected strings are used depends on whether any of
 * the four ExtendedCheck flags is set. All reads go through the shared ExcelHost and StateHolder
 * state, so both must be set up before the call.
 */
namespace Validation
{
    internal partial class WorkbookValidator
    {
        /// <summary>
        /// Returns 1 only when ResultReporter.Report accepts the result, and 0 in every other case,
        /// including when no workbook is open or active; taskIndex is passed through to the
        /// reporter unchanged.
        /// </summary>
        public static int ValidateWorkbook8(int taskIndex)
        {
            int score = 0;
            // With no open workbooks, nothing is scored or reported and the method falls straight
            // through to return 0.
            if (ExcelHost.Application2.Workbooks.Count > 0)
            {
                // A workbook count above zero does not guarantee an active workbook, so this
                // second guard keeps the later ActiveWorkbook calls from running against null.
                if (ExcelHost.ActiveWorkbook != null)
                {
                    score = 0;
                    // Any one of the four flags selects the loop-based expectations; otherwise the
                    // per-cell table entries in the else branch are used.
                    if (ExtendedCheckOne || ExtendedCheckTwo || ExtendedCheckThree || ExtendedCheckFour)
                    {
                        // LinkSources(1) asks Excel for workbook-type links, and GetValue(1) takes
                        // the first entry of the returned 1-based array; both sides are lowercased
                        // so the path match ignores case. If this fails, score stays 0 but is
                        // still reported.
                        if (ExcelHost.ActiveWorkbook.LinkSources(1) != null && ExcelHost.ActiveWorkbook.LinkSources(1).GetValue(1).ToString().ToLower() == (StateHolder.DatabasePath + StringTable.Decode(395054)).ToLower())
                        {
                            string prefix = "";
                            // The prefix depends on StateHolder.AccessVersion: two specific values
                            // each pick their own table entry, and any other value falls through
                            // to a third.
                            if (StateHolder.AccessVersion.Equals(StringTable.Decode(1986)))
                            {
                                prefix = StringTable.Decode(273574);
                            }
                            else if (StateHolder.AccessVersion.Equals(StringTable.Decode(17179)))
                            {
                                prefix = StringTable.Decode(151609);
                            }
                            else
                            {
                                prefix = StringTable.Decode(273608);
                            }
                            // Columns 1 to 9 of row 1 each earn one point; the expected text
                            // embeds the letter (char)(65 + k), so k = 1 expects 'B' and k = 9
                            // expects 'J'.
                            for (int k = 1; k <= 9; k++)
                            {
                                // The cell formula is lowercased, then the DatabasePath-prefixed
                                // entry and another table entry are removed, so the comparison no
                                // longer depends on where the database lives. The result must
                                // equal the lowercased expected string built from the prefix and
                                // column letter.
                                if (((Microsoft.Office.Interop.Excel.Range)ExcelHost.ActiveWorkbook.ActiveSheet.Cells[1, k]).Formula.ToString().ToLower().Replace((StateHolder.DatabasePath + StringTable.Decode(80699)).ToLower(), "").Replace(StringTable.Decode(92920), "") == (StringTable.Decode(395115) + prefix + StringTable.Decode(395156) + ((char)(65 + k)).ToString() + StringTable.Decode(356994)).ToLower())
                                {
                                    score++;
                                }
                            }
                            // Cell J1 (row 1, column 10) must be empty for the tenth point, so a
                            // full match in this branch scores 10.
                            if (((Microsoft.Office.Interop.Excel.Range)ExcelHost.ActiveWorkbook.ActiveSheet.Cells[1, 10]).Formula.ToString() == "")
                            {
                                score++;
                            }
                        }
                    }
                    else if (ExcelHost.ActiveWorkbook.LinkSources(1) != null && ExcelHost.ActiveWorkbook.LinkSources(1).GetValue(1).ToString().ToLower() == (StateHolder.DatabasePath + StringTable.Decode(395161)).ToLower())
                    {
                        // Each of columns 1 to 9 in row 1 is normalised the same way as in the
                        // loop above, but through MaintenanceRunner.Replace with arguments 1, -1,
                        // 1. The result is compared with a fixed table entry per column, one point
                        // each.
                        if (MaintenanceRunner.Replace(MaintenanceRunner.Replace(((Microsoft.Office.Interop.Excel.Range)ExcelHost.ActiveWorkbook.ActiveSheet.Cells[1, 1]).Formula.ToString().ToLower(), (StateHolder.DatabasePath + StringTable.Decode(80699)).ToLower(), "", 1, -1, 1), StringTable.Decode(92920), "", 1, -1, 1) == StringTable.Decode(395220).ToLower())
                        {
                            score++;
                        }
                        // Column 2 in row 1, same normalisation, compared with its own table
                        // entry.
                        if (MaintenanceRunner.Replace(MaintenanceRunner.Replace(((Microsoft.Office.Interop.Excel.Range)ExcelHost.ActiveWorkbook.ActiveSheet.Cells[1, 2]).Formula.ToString().ToLower(), (StateHolder.DatabasePath + StringTable.Decode(80699)).ToLower(), "", 1, -1, 1), StringTable.Decode(92920), "", 1, -1, 1) == StringTable.Decode(395285).ToLower())
                        {
                            score++;
                        }
                        if (MaintenanceRunner.Replace(MaintenanceRunner.Replace(((Microsoft.Office.Interop.Excel.Range)ExcelHost.ActiveWorkbook.ActiveSheet.Cells[1, 3]).Formula.ToString().ToLower(), (StateHolder.DatabasePath + StringTable.Decode(80699)).ToLower(), "", 1, -1, 1), StringTable.Decode(92920), "", 1, -1, 1) == StringTable.Decode(395350).ToLower())
                        {
                            score++;
                        }
                        // Column 4 in row 1, same pattern; only the table entry differs from the
                        // neighbouring checks.
                        if (MaintenanceRunner.Replace(MaintenanceRunner.Replace(((Microsoft.Office.Interop.Excel.Range)ExcelHost.ActiveWorkbook.ActiveSheet.Cells[1, 4]).Formula.ToString().ToLower(), (StateHolder.DatabasePath + StringTable.Decode(80699)).ToLower(), "", 1, -1, 1), StringTable.Decode(92920), "", 1, -1, 1) == StringTable.Decode(395415).ToLower())
                        {
                            score++;
                        }
                        if (MaintenanceRunner.Replace(MaintenanceRunner.Replace(((Microsoft.Office.Interop.Excel.Range)ExcelHost.ActiveWorkbook.ActiveSheet.Cells[1, 5]).Formula.ToString().ToLower(), (StateHolder.DatabasePath + StringTable.Decode(80699)).ToLower(), "", 1, -1, 1), StringTable.Decode(92920), "", 1, -1, 1) == StringTable.Decode(395480).ToLower())
                        {
                            score++;
                        }
                        if (MaintenanceRunner.Replace(MaintenanceRunner.Replace(((Microsoft.Office.Interop.Excel.Range)ExcelHost.ActiveWorkbook.ActiveSheet.Cells[1, 6]).Formula.ToString().ToLower(), (StateHolder.DatabasePath + StringTable.Decode(80699)).ToLower(), "", 1, -1, 1), StringTable.Decode(92920), "", 1, -1, 1) == StringTable.Decode(395545).ToLower())
                        {
                            score++;
                        }
                        // Column 7 in row 1, same pattern with its own expected entry.
                        if (MaintenanceRunner.Replace(MaintenanceRunner.Replace(((Microsoft.Office.Interop.Excel.Range)ExcelHost.ActiveWorkbook.ActiveSheet.Cells[1, 7]).Formula.ToString().ToLower(), (StateHolder.DatabasePath + StringTable.Decode(80699)).ToLower(), "", 1, -1, 1), StringTable.Decode(92920), "", 1, -1, 1) == StringTable.Decode(395610).ToLower())
                        {
                            score++;
                        }
                        if (MaintenanceRunner.Replace(MaintenanceRunner.Replace(((Microsoft.Office.Interop.Excel.Range)ExcelHost.ActiveWorkbook.ActiveSheet.Cells[1, 8]).Formula.ToString().ToLower(), (StateHolder.DatabasePath + StringTable.Decode(80699)).ToLower(), "", 1, -1, 1), StringTable.Decode(92920), "", 1, -1, 1) == StringTable.Decode(395675).ToLower())
                        {
                            score++;
                        }
                        // Column 9 in row 1 is the last of the first nine per-column checks.
                        if (MaintenanceRunner.Replace(MaintenanceRunner.Replace(((Microsoft.Office.Interop.Excel.Range)ExcelHost.ActiveWorkbook.ActiveSheet.Cells[1, 9]).Formula.ToString().ToLower(), (StateHolder.DatabasePath + StringTable.Decode(80699)).ToLower(), "", 1, -1, 1), StringTable.Decode(92920), "", 1, -1, 1) == StringTable.Decode(395740).ToLower())
                        {
                            score++;
                        }
                        // As in the other branch, an empty J1 adds a point, bringing this first
                        // pass to at most 10.
                        if (((Microsoft.Office.Interop.Excel.Range)ExcelHost.ActiveWorkbook.ActiveSheet.Cells[1, 10]).Formula.ToString() == "")
                        {
                            score++;
                        }
                        // A second pass checks columns 1 to 9 again against another run of table
                        // entries. Each match adds to the same score, so this branch's total can
                        // exceed that of the flag branch.
                        if (MaintenanceRunner.Replace(MaintenanceRunner.Replace(((Microsoft.Office.Interop.Excel.Range)ExcelHost.ActiveWorkbook.ActiveSheet.Cells[1, 1]).Formula.ToString().ToLower(), (StateHolder.DatabasePath + StringTable.Decode(80699)).ToLower(), "", 1, -1, 1), StringTable.Decode(92920), "", 1, -1, 1) == StringTable.Decode(395805).ToLower())
                        {
                            score++;
                        }
                        if (MaintenanceRunner.Replace(MaintenanceRunner.Replace(((Microsoft.Office.Interop.Excel.Range)ExcelHost.ActiveWorkbook.ActiveSheet.Cells[1, 2]).Formula.ToString().ToLower(), (StateHolder.DatabasePath + StringTable.Decode(80699)).ToLower(), "", 1, -1, 1), StringTable.Decode(92920), "", 1, -1, 1) == StringTable.Decode(395864).ToLower())
                        {
                            score++;
                        }
                        // Column 3 in row 1, second pass, compared with its second-pass entry.
                        if (MaintenanceRunner.Replace(MaintenanceRunner.Replace(((Microsoft.Office.Interop.Excel.Range)ExcelHost.ActiveWorkbook.ActiveSheet.Cells[1, 3]).Formula.ToString().ToLower(), (StateHolder.DatabasePath + StringTable.Decode(80699)).ToLower(), "", 1, -1, 1), StringTable.Decode(92920), "", 1, -1, 1) == StringTable.Decode(395923).ToLower())
                        {
                            score++;
                        }
                        if (MaintenanceRunner.Replace(MaintenanceRunner.Replace(((Microsoft.Office.Interop.Excel.Range)ExcelHost.ActiveWorkbook.ActiveSheet.Cells[1, 4]).Formula.ToString().ToLower(), (StateHolder.DatabasePath + StringTable.Decode(80699)).ToLower(), "", 1, -1, 1), StringTable.Decode(92920), "", 1, -1, 1) == StringTable.Decode(395982).ToLower())
                        {
                            score++;
                        }
                        if (MaintenanceRunner.Replace(MaintenanceRunner.Replace(((Microsoft.Office.Interop.Excel.Range)ExcelHost.ActiveWorkbook.ActiveSheet.Cells[1, 5]).Formula.ToString().ToLower(), (StateHolder.DatabasePath + StringTable.Decode(80699)).ToLower(), "", 1, -1, 1), StringTable.Decode(92920), "", 1, -1, 1) == StringTable.Decode(396041).ToLower())
                        {
                            score++;
                        }
                        // Column 6 in row 1, second pass.
                        if (MaintenanceRunner.Replace(MaintenanceRunner.Replace(((Microsoft.Office.Interop.Excel.Range)ExcelHost.ActiveWorkbook.ActiveSheet.Cells[1, 6]).Formula.ToString().ToLower(), (StateHolder.DatabasePath + StringTable.Decode(80699)).ToLower(), "", 1, -1, 1), StringTable.Decode(92920), "", 1, -1, 1) == StringTable.Decode(396100).ToLower())
                        {
                            score++;
                        }
                        if (MaintenanceRunner.Replace(MaintenanceRunner.Replace(((Microsoft.Office.Interop.Excel.Range)ExcelHost.ActiveWorkbook.ActiveSheet.Cells[1, 7]).Formula.ToString().ToLower(), (StateHolder.DatabasePath + StringTable.Decode(80699)).ToLower(), "", 1, -1, 1), StringTable.Decode(92920), "", 1, -1, 1) == StringTable.Decode(396159).ToLower())
                        {
                            score++;
                        }
                        if (MaintenanceRunner.Replace(MaintenanceRunner.Replace(((Microsoft.Office.Interop.Excel.Range)ExcelHost.ActiveWorkbook.ActiveSheet.Cells[1, 8]).Formula.ToString().ToLower(), (StateHolder.DatabasePath + StringTable.Decode(80699)).ToLower(), "", 1, -1, 1), StringTable.Decode(92920), "", 1, -1, 1) == StringTable.Decode(396218).ToLower())
                        {
                            score++;
                        }
                        // Column 9 in row 1 ends the second pass; J1 is not checked again.
                        if (MaintenanceRunner.Replace(MaintenanceRunner.Replace(((Microsoft.Office.Interop.Excel.Range)ExcelHost.ActiveWorkbook.ActiveSheet.Cells[1, 9]).Formula.ToString().ToLower(), (StateHolder.DatabasePath + StringTable.Decode(80699)).ToLower(), "", 1, -1, 1), StringTable.Decode(92920), "", 1, -1, 1) == StringTable.Decode(396277).ToLower())
                        {
                            score++;
                        }
                    }
                    // The reporter receives the raw score and, as the third argument, the score
                    // added to itself as text, so a score of 10 is sent as "20". Only a true
                    // result turns into a return of 1.
                    if (ResultReporter.Report(taskIndex, score, (score + score).ToString().Trim()))
                    {
                        return 1;
                    }
                }
            }
            // Reached when no workbook is open, when no workbook is active, or when Report returns
            // false.
            return 0;
        }
    }
}
