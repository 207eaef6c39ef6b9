/*
 * Opens a saved copy of a workbook from the database path and grades one named sheet. It checks
 * several cells for a formula containing expected fragments and for an expected value, then counts
 * matching entries in three columns. Each check either calls MarkPassed or appends a FailMessage
 * to a shared failure string. The score counts only checks whose value also matched. After
 * CloseOfficeSessions, the result is reported or returned only in batch mode or when Kind2 matches
 * a decoded value. A second method grades one cell's number format in the workbook already held in
 * ExcelHost.ActiveWorkbook.
 */
using System;
using System.IO;
using Microsoft.Office.Interop.Excel;

namespace Validation
{
    internal partial class WorkbookValidator
    {
        public static int ValidateWorkbook10(int questionId)
        {
            // The work folder is roaming AppData plus a decoded suffix. PrepareFolder runs on it
            // before it is deleted and recreated.
            string tempFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            tempFolder += StringTable.Decode(339851);
            MaintenanceRunner.PrepareFolder(tempFolder);
            // Directory.Delete throws when the folder does not exist, as on a first run, or when a
            // file is locked. The empty catch lets setup continue in either case.
            try { Directory.Delete(tempFolder, true); }
            catch { }
            // CreateDirectory does nothing if the folder is still there after a failed delete.
            // Other errors are swallowed here too.
            try { Directory.CreateDirectory(tempFolder); }
            catch { }
            int score = 0;
            int matchCount = 0;
            // Failure messages are appended here. An empty string at the end is what marks a clean
            // run.
            string failures = "";
            Worksheet sheet = null;
            bool columnsOk = false;
            ExcelHost.ActiveWorkbook = null;
            ExcelHost.ActiveWorkbook = null;
            // This ref local aliases the shared ExcelHost.ActiveWorkbook. Whatever OpenWorkbook
            // and PrepareWorkbook assign through it lands in the shared field, which
            // CheckNumberFormat later reads.
            ref Workbook workbook = ref ExcelHost.ActiveWorkbook;
            string basePath = StateHolder.DatabasePath;
            string fileName = StringTable.Decode(406955);
            // Any one of the four extended flags is enough to switch to the alternate file suffix
            // passed to Choose.
            bool useAlternate = ExtendedCheckOne || ExtendedCheckTwo || ExtendedCheckThree || ExtendedCheckFour;
            // The file path is base path, then decoded file name, then the suffix Choose returns.
            // If opening fails, none of the sheet checks run.
            if (OpenWorkbook(ref workbook, basePath + fileName + MaintenanceRunner.Choose(useAlternate, StringTable.Decode(2656), StringTable.Decode(87362))))
            {
                PrepareWorkbook(ref workbook);
                score = 0;
                ProcessTextReader.Content = StringTable.Decode(16172);
                ProcessTextReader.lastDetail = StringTable.Decode(16172);
                // The sheet is looked up in Application2's first workbook, not through the local
                // alias. The opened file is expected to be first in that collection.
                if (HasSheet(ExcelHost.Application2.Workbooks[1], StringTable.Decode(230406)))
                {
                    MaintenanceRunner.MarkPassed(2385, true, true);
                    sheet = (Worksheet)ExcelHost.Application2.Workbooks[1].Worksheets[StringTable.Decode(230406)];

                    // Each cell check has the same shape. The cell must hold a formula, and the
                    // formula text must contain an expected fragment; InStr from position 1
                    // returns a value above 0 when the fragment is found. Only then is the
                    // computed value compared.
                    if (Convert.ToBoolean(sheet.get_Range(StringTable.Decode(407401)).HasFormula.ToString()) &&
                        (MaintenanceRunner.InStr(1, sheet.get_Range(StringTable.Decode(407401)).Formula.ToString(), StringTable.Decode(407406)) > 0 || MaintenanceRunner.InStr(1, sheet.get_Range(StringTable.Decode(407401)).Formula.ToString(), StringTable.Decode(407415)) > 0))
                    {
                        MaintenanceRunner.MarkPassed(2370, true, true);
                        try
                        {
                            // An empty cell gives a null Value, so ToString throws. That lands in
                            // the catch, which adds a different message from a wrong value.
                            if (sheet.get_Range(StringTable.Decode(407401)).Value.ToString() == StringTable.Decode(407428))
                            {
                                MaintenanceRunner.MarkPassed(2369, true, false);
                                MaintenanceRunner.MarkPassed(2368, true, false);
                                score++;
                            }
                            else { failures += MaintenanceRunner.FailMessage(2369, false, false); }
                        }
                        catch
                        {
                            failures += MaintenanceRunner.FailMessage(2368, false, false);
                        }
                    }
                    else { failures += MaintenanceRunner.FailMessage(2370, false, false); MaintenanceRunner.MarkPassed(2368, true, true); MaintenanceRunner.MarkPassed(2369, true, true); }

                    // Same shape as the previous cell, with its own pair of accepted fragments and
                    // expected text.
                    if (Convert.ToBoolean(sheet.get_Range(StringTable.Decode(407437)).HasFormula.ToString()) &&
                        (MaintenanceRunner.InStr(1, sheet.get_Range(StringTable.Decode(407437)).Formula.ToString(), StringTable.Decode(407442)) > 0 || MaintenanceRunner.InStr(1, sheet.get_Range(StringTable.Decode(407437)).Formula.ToString(), StringTable.Decode(407455)) > 0))
                    {
                        try
                        {
                            if (sheet.get_Range(StringTable.Decode(407437)).Value.ToString() == StringTable.Decode(114291))
                            {
                                MaintenanceRunner.MarkPassed(2372, true, true);
                                MaintenanceRunner.MarkPassed(2371, true, false);
                                score++;
                            }
                            else { failures += MaintenanceRunner.FailMessage(2372, false, false); }
                        }
                        catch
                        {
                            failures += MaintenanceRunner.FailMessage(2371, false, false);
                        }
                    }
                    else { failures += MaintenanceRunner.FailMessage(2371, false, false); MaintenanceRunner.MarkPassed(2372, true, true); }

                    // Only one fragment is accepted here. The formula pass is recorded before the
                    // value is read.
                    if (Convert.ToBoolean(sheet.get_Range(StringTable.Decode(407472)).HasFormula.ToString()) &&
                        MaintenanceRunner.InStr(1, sheet.get_Range(StringTable.Decode(407472)).Formula.ToString(), StringTable.Decode(407477)) > 0)
                    {
                        MaintenanceRunner.MarkPassed(2376, true, false);
                        try
                        {
                            if (sheet.get_Range(StringTable.Decode(407472)).Value.ToString() == StringTable.Decode(407492))
                            {
                                MaintenanceRunner.MarkPassed(2375, true, false);
                                MaintenanceRunner.MarkPassed(2374, true, false);
                                score++;
                            }
                            else { failures += MaintenanceRunner.FailMessage(2375, false, false); }
                        }
                        catch
                        {
                            failures += MaintenanceRunner.FailMessage(2374, false, false);
                        }
                    }
                    else { failures += MaintenanceRunner.FailMessage(2376, false, false); }

                    // Either of two fragments already used by earlier checks is accepted. The
                    // value here is read without a try block.
                    if (Convert.ToBoolean(sheet.get_Range(StringTable.Decode(404593)).HasFormula.ToString()) &&
                        (MaintenanceRunner.InStr(1, sheet.get_Range(StringTable.Decode(404593)).Formula.ToString(), StringTable.Decode(407477)) > 0 || MaintenanceRunner.InStr(1, sheet.get_Range(StringTable.Decode(404593)).Formula.ToString(), StringTable.Decode(407455)) > 0))
                    {
                        MaintenanceRunner.MarkPassed(2378, true, false);
                        if (sheet.get_Range(StringTable.Decode(404593)).Value.ToString() == StringTable.Decode(350298))
                        {
                            MaintenanceRunner.MarkPassed(2377, true, false); score++;
                        }
                        else { failures += MaintenanceRunner.FailMessage(2377, false, false); }
                    }
                    else { failures += MaintenanceRunner.FailMessage(2378, false, false); }

                    if (Convert.ToBoolean(sheet.get_Range(StringTable.Decode(407499)).HasFormula.ToString()) &&
                        MaintenanceRunner.InStr(1, sheet.get_Range(StringTable.Decode(407499)).Formula.ToString(), StringTable.Decode(407504)) > 0)
                    {
                        MaintenanceRunner.MarkPassed(2381, true, false);
                        try
                        {
                            // For a date-formatted cell, Interop's Value returns a DateTime. A
                            // serial number or text stored instead compares unequal, and so does a
                            // time part other than midnight.
                            if (sheet.get_Range(StringTable.Decode(407499)).Value.Equals(new DateTime(2004, 7, 3)))
                            {
                                MaintenanceRunner.MarkPassed(2379, true, false);
                                score++;
                            }
                            else { failures += MaintenanceRunner.FailMessage(2379, false, false); }
                        }
                        catch
                        {
                            failures += MaintenanceRunner.FailMessage(2379, false, false);
                        }
                    }
                    else { failures += MaintenanceRunner.FailMessage(2381, false, false); }

                    if (Convert.ToBoolean(sheet.get_Range(StringTable.Decode(407513)).HasFormula.ToString()) &&
                        MaintenanceRunner.InStr(1, sheet.get_Range(StringTable.Decode(407513)).Formula.ToString(), StringTable.Decode(407518)) > 0)
                    {
                        MaintenanceRunner.MarkPassed(2384, true, false);
                        try
                        {
                            // Same date comparison as above, against a second fixed date.
                            if (sheet.get_Range(StringTable.Decode(407513)).Value.Equals(new DateTime(2004, 12, 13)))
                            {
                                MaintenanceRunner.MarkPassed(2382, true, false);
                                score++;
                            }
                            else { failures += MaintenanceRunner.FailMessage(2382, false, false); }
                        }
                        catch
                        {
                            failures += MaintenanceRunner.FailMessage(2382, false, false);
                        }
                    }
                    else { failures += MaintenanceRunner.FailMessage(2384, false, false); }

                    // columnsOk starts true, and any count mismatch clears it. All three loops
                    // still run either way.
                    columnsOk = true;
                    matchCount = 0;
                    // Rows 3 through 688 inclusive cover 686 cells. Convert.ToString turns an
                    // empty cell's null into an empty string, so blank rows simply fail to match.
                    // The comparison ignores case on both sides.
                    for (int row = 3; row <= 688; row++)
                    {
                        if (Convert.ToString((object)sheet.get_Range(StringTable.Decode(407527) + row).Value).ToLower() == StringTable.Decode(407530).ToLower())
                        {
                            matchCount++;
                        }
                    }
                    // The count must be exact: 342 or 344 both fail.
                    if (matchCount != 343) { columnsOk = false; }
                    matchCount = 0;
                    for (int row = 3; row <= 688; row++)
                    {
                        // A second column compared against the same target text must match in
                        // exactly 45 rows.
                        if (Convert.ToString((object)sheet.get_Range(StringTable.Decode(2038) + row).Value).ToLower() == StringTable.Decode(407530).ToLower())
                        {
                            matchCount++;
                        }
                    }
                    if (matchCount != 45) { columnsOk = false; }
                    matchCount = 0;
                    for (int row = 3; row <= 688; row++)
                    {
                        // The third column uses a different target and needs 665 of the 686 rows.
                        if (Convert.ToString((object)sheet.get_Range(StringTable.Decode(2127) + row).Value).ToLower() == StringTable.Decode(22598).ToLower())
                        {
                            matchCount++;
                        }
                    }
                    if (matchCount != 665) { columnsOk = false; }
                    // The three column counts together earn a single point, so the local score can
                    // reach 7.
                    if (columnsOk)
                    {
                        MaintenanceRunner.MarkPassed(2754, true, false);
                        score++;
                    }
                    else { failures += MaintenanceRunner.FailMessage(2754, false, false); }
                }
                else { failures += MaintenanceRunner.FailMessage(2385, false, false); }
            }
            else { failures = MaintenanceRunner.FinalizeErrors(failures, ref MaintenanceRunner.SharedFlags); }
            // Office sessions are closed whether or not the workbook opened, and only after every
            // cell read.
            MaintenanceRunner.CloseOfficeSessions();

            // Performance mode discards the counted score.
            if (ExcelHost.RunOptions.PerformanceMode) score = 0;
            // Outside this mode check the method returns 0 at the end, whatever the checks found.
            if (StateHolder.Kind2 == StringTable.Decode(175247) || StateHolder.IsBatch)
            {
                if (failures == "" && !ExcelHost.RunOptions.PerformanceMode)
                {
                    // On a clean run, the local count is replaced by the MaxScore of the entry at
                    // the current result index.
                    score = DynamicBinder.Entries[StateHolder.ResultIndex].MaxScore;
                    // score + failures is integer-plus-string concatenation. With failures empty,
                    // a MaxScore of 5 gives the detail text "5".
                    if (ResultReporter.Report(questionId, score, score + failures))
                    {
                        return score;
                    }
                    // A report that Report does not accept yields 0 rather than the score.
                    return 0;
                }
                else
                {
                    // With failures, the partial count score is returned without being reported.
                    failures = MaintenanceRunner.FinalizeErrors(failures, ref MaintenanceRunner.SharedFlags);
                    // In performance mode a clean run also lands here, because the first condition
                    // fails, and returns the zeroed score.
                    return score;
                }
            }
            // Reached only when neither the Kind2 match nor batch mode applies.
            return 0;
        }

        /// <summary>
        /// Reads the first sheet of ExcelHost.ActiveWorkbook, so a workbook must already be
        /// assigned there. The lowercased number format only has to contain one of two fragments,
        /// which means score ends as 0 or 1.
        /// </summary>
        public static int CheckNumberFormat(int questionId)
        {
            int score = 0;
            // The fragments are matched against the lowercased format with a case-sensitive
            // Contains, so a fragment holding uppercase letters could never match.
            if (((Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).get_Range(StringTable.Decode(323824)).NumberFormat.ToString().ToLower().Contains(StringTable.Decode(407539)))
            {
                score++;
            }
            else if (((Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).get_Range(StringTable.Decode(323824)).NumberFormat.ToString().ToLower().Contains(StringTable.Decode(407556)))
            {
                // The else-if runs only when the first fragment is absent, so finding both
                // fragments still adds a single point.
                score++;
            }
            // The detail text is score doubled, so it is "2" on a pass and "0" otherwise. The method
            // returns 1 whenever the report is accepted, even when the format check failed.
            if (ResultReporter.Report(questionId, score, (score + score).ToString().Trim())) { return 1; }
            return 0;
        }
    }
}
