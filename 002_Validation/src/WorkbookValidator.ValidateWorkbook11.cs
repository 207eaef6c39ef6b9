/*
 * Two grading routines open a solution workbook through Excel interop, inspect named sheets, and
 * count one point per satisfied check. Each routine first empties a report folder under the
 * roaming application-data directory. It then opens a workbook whose path is StateHolder.BasePath2
 * plus a decoded folder, plus a decoded suffix when any of the four ExtendedCheck flags is set.
 * Every check either calls MaintenanceRunner.MarkPassed with an item number or appends
 * MaintenanceRunner.FailMessage text to a failures string, and that string alone decides between
 * full and partial credit. After Office sessions are closed, a score is returned only when
 * StateHolder.Kind2 equals a decoded value or IsBatch is set, and performance mode forces 0.
 */
namespace Validation
{
    using System;
    using System.IO;

    using Excel = Microsoft.Office.Interop.Excel;

    partial class WorkbookValidator
    {
        //========================================================================
        // Проверка листов решения: заголовки, сводная таблица, сценарии
        //========================================================================
        public static int ValidateWorkbook11(int questionId)
        {
            // Running point count, at most 11: two for the first sheet (existence and cells), two
            // for the pivot sheet, and seven for the scenario sheet (count, plus two per name
            // loop). It is replaced by MaxScore when nothing fails.
            int retval = 0;

            // The decoded suffix is appended by plain concatenation rather than Path.Combine, so
            // any separator between the two parts has to come from the suffix itself.
            string reportFolder = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);
            reportFolder += StringTable.Decode(339851);
            MaintenanceRunner.PrepareFolder(reportFolder);

            // After PrepareFolder, the folder is deleted recursively and then recreated, which
            // leaves it empty. Both steps swallow every exception, so a locked file or a missing
            // folder does not stop the grading.
            try { System.IO.Directory.Delete(reportFolder, true); } catch { }
            try { DirectoryInfo di = Directory.CreateDirectory(reportFolder); } catch { }

            // oSheet is reused for each of the three sheets in turn, and i is the 1-based index
            // shared by all three scenario loops.
            Excel._Worksheet oSheet;
            int i = 0;
            String failures = "";
            bool matched = false;

            // ActiveWorkbook is cleared and then passed by ref to OpenWorkbook, so no workbook
            // object from an earlier run is handed in.
            ExcelHost.ActiveWorkbook = null;
            string basePath = StateHolder.BasePath2;
            string folder = StringTable.Decode(406955);
            // Choose gets the decoded suffix or an empty string depending on extended, so with
            // none of the four flags set the path is just the base path plus the folder.
            bool extended = ExtendedCheckOne || ExtendedCheckTwo || ExtendedCheckThree || ExtendedCheckFour;

            // Every check lives inside this branch. If the workbook cannot be opened, failures is
            // set to a decoded message, retval stays 0, and the method goes straight to cleanup.
            if (OpenWorkbook(ref ExcelHost.ActiveWorkbook, string.Concat(basePath, folder, MaintenanceRunner.Choose(extended, StringTable.Decode(2656), ""))))
            {
                PrepareWorkbook(ref ExcelHost.ActiveWorkbook);
                retval = 0;
                // Content and lastDetail are reset to the same decoded value and failures is
                // cleared again before any check, so detail text from an earlier question does not
                // carry over.
                ProcessTextReader.Content = StringTable.Decode(16172);
                failures = "";
                ProcessTextReader.lastDetail = StringTable.Decode(16172);
                // Sheets are looked up in Workbooks[1] of Application2, the first workbook in that
                // application's collection (COM collections start at 1), not through
                // ActiveWorkbook.
                if (HasSheet(((Excel._Application)ExcelHost.Application2).Workbooks[1], StringTable.Decode(379407)))
                {
                    // Existence of this sheet is item 2334 and earns one point. The contents of
                    // its cells are a separate item, 2333, checked below.
                    MaintenanceRunner.MarkPassed(2334, true, false);
                    retval++;
                    // HasSheet guards this lookup because indexing Worksheets with a name that is
                    // not present throws a COM exception.
                    oSheet = (Excel._Worksheet)((Excel._Application)ExcelHost.Application2).Workbooks[1].Worksheets[StringTable.Decode(379407)];
                    matched = false;
                    // Nested comparisons: the first mismatch ends the chain and leaves matched false.
                    // A blank cell reads as empty text and counts as a mismatch. These comparisons
                    // are case-sensitive, unlike the ones in ValidateSheetHeaders.
                    if (Convert.ToString((object)oSheet.get_Range(StringTable.Decode(406161), Type.Missing).get_Value(Type.Missing)) == StringTable.Decode(406166))
                    {
                        if (Convert.ToString((object)oSheet.get_Range(StringTable.Decode(406199), Type.Missing).get_Value(Type.Missing)) == StringTable.Decode(406204))
                        {
                            if (Convert.ToString((object)oSheet.get_Range(StringTable.Decode(406237), Type.Missing).get_Value(Type.Missing)) == StringTable.Decode(406242))
                            {
                                if (Convert.ToString((object)oSheet.get_Range(StringTable.Decode(406175), Type.Missing).get_Value(Type.Missing)) == StringTable.Decode(407275))
                                {
                                    if (Convert.ToString((object)oSheet.get_Range(StringTable.Decode(407288), Type.Missing).get_Value(Type.Missing)) == StringTable.Decode(406180))
                                    {
                                        if (Convert.ToString((object)oSheet.get_Range(StringTable.Decode(406251), Type.Missing).get_Value(Type.Missing)) == StringTable.Decode(407275))
                                        {
                                            if (Convert.ToString((object)oSheet.get_Range(StringTable.Decode(407293), Type.Missing).get_Value(Type.Missing)) == StringTable.Decode(406256))
                                            {
                                                matched = true;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // Item 2333 passes only when all seven cells matched. Any mismatch appends the
                    // failure text once, not once per cell.
                    if (matched)
                    {
                        MaintenanceRunner.MarkPassed(2333, true, false);
                        retval++;
                    }
                    else
                    {
                        failures += MaintenanceRunner.FailMessage(2333, false, false, -1);
                    }
                }
                else
                {
                    failures += MaintenanceRunner.FailMessage(2334, false, false, -1);
                }

                // The pivot sheet's existence adds a point here but marks no item. Item 2336 is
                // marked only after the pivot table count is confirmed.
                if (HasSheet(((Excel._Application)ExcelHost.Application2).Workbooks[1], StringTable.Decode(406332)))
                {
                    retval++;
                    oSheet = null;
                    oSheet = (Excel._Worksheet)((Excel._Application)ExcelHost.Application2).Workbooks[1].Worksheets[StringTable.Decode(406332)];
                    // Exactly one pivot table is required. With zero or two, 2336 fails and the
                    // field checks are skipped, so 2335 is neither marked nor reported as failed.
                    if (((Excel.PivotTables)oSheet.PivotTables(Type.Missing)).Count == 1)
                    {
                        MaintenanceRunner.MarkPassed(2336, true, false);
                        // PivotTables(1) is the only pivot table at this point. It must have
                        // exactly one row field and exactly one column field. If either count is
                        // off, the same 2335 failure is appended, and a point is added only when
                        // both counts hold.
                        if (((Excel.PivotFields)((Excel.PivotTable)oSheet.PivotTables(1)).get_RowFields(Type.Missing)).Count == 1)
                        {
                            if (((Excel.PivotFields)((Excel.PivotTable)oSheet.PivotTables(1)).get_ColumnFields(Type.Missing)).Count == 1)
                            {
                                MaintenanceRunner.MarkPassed(2335, true, false);
                                retval++;
                            }
                            else
                            {
                                failures += MaintenanceRunner.FailMessage(2335, false, false, -1);
                            }
                        }
                        else
                        {
                            failures += MaintenanceRunner.FailMessage(2335, false, false, -1);
                        }
                    }
                    else
                    {
                        failures += MaintenanceRunner.FailMessage(2336, false, false, -1);
                    }
                }
                else
                {
                    failures += MaintenanceRunner.FailMessage(2336, false, false, -1);
                }

                // Existence of the scenario sheet marks 2343 with a third argument of true, unlike
                // most MarkPassed calls here, and adds no point by itself.
                if (HasSheet(((Excel._Application)ExcelHost.Application2).Workbooks[1], StringTable.Decode(404727)))
                {
                    MaintenanceRunner.MarkPassed(2343, true, true);
                    oSheet = null;
                    oSheet = (Excel._Worksheet)((Excel._Application)ExcelHost.Application2).Workbooks[1].Worksheets[StringTable.Decode(404727)];

                    // Exactly three scenarios earn item 2338. The name checks below still run for
                    // any count. With zero scenarios each loop body never runs, so 2340, 2341 and
                    // 2342 all fail.
                    if (((Excel.Scenarios)oSheet.Scenarios(Type.Missing)).Count == 3)
                    {
                        MaintenanceRunner.MarkPassed(2338, true, false);
                        retval++;
                    }
                    else
                    {
                        failures += MaintenanceRunner.FailMessage(2338, false, false, -1);
                    }

                    matched = false;
                    // Count is re-read on every pass, and scenarios are indexed from 1. Both
                    // branches of a name hit end in break, so only the first scenario whose name
                    // contains the decoded text is judged, even if a later one has the right
                    // changing cells.
                    for (i = 1; i <= ((Excel.Scenarios)oSheet.Scenarios(Type.Missing)).Count; i++)
                    {
                        if (MaintenanceRunner.InStr(1, ((Excel.Scenario)oSheet.Scenarios(i)).Name.ToString(), StringTable.Decode(406056), 1) > 0)
                        {
                            matched = true;
                            // In this first loop a correct ChangingCells formula only adds a
                            // point. It writes no detail and marks no item, unlike the two loops
                            // that follow.
                            if (((Excel.Scenario)oSheet.Scenarios(i)).ChangingCells.Formula.ToString() == StringTable.Decode(406082))
                            {
                                retval++;
                                break;
                            }
                            // The mismatch text is built with the pass flag set to true, yet it is
                            // still appended to failures, so the whole run counts as failed.
                            MaintenanceRunner.AddDetail(true, StringTable.Decode(175424), ((Excel.Scenario)oSheet.Scenarios(i)).Name.ToString());
                            failures += MaintenanceRunner.FailMessage(2339, true, false, -1);
                            break;
                        }
                    }
                    // matched means a scenario with a matching name exists, regardless of its changing
                    // cells. One scenario can therefore earn up to two points: one in the loop above and
                    // one just below.
                    if (matched)
                    {
                        MaintenanceRunner.MarkPassed(2340, true, false);
                        retval++;
                    }
                    else
                    {
                        failures += MaintenanceRunner.FailMessage(2340, false, false, -1);
                    }

                    // The second name check follows the same pattern, with a different decoded
                    // substring but the same expected changing-cells formula. A correct formula
                    // marks 2339 and adds a point, and a wrong one appends a 2339 failure. If the
                    // first loop already appended a 2339 failure, a pass here does not remove it,
                    // and failures stays non-empty.
                    matched = false;
                    for (i = 1; i <= ((Excel.Scenarios)oSheet.Scenarios(Type.Missing)).Count; i++)
                    {
                        if (MaintenanceRunner.InStr(1, ((Excel.Scenario)oSheet.Scenarios(i)).Name.ToString(), StringTable.Decode(406091), 1) > 0)
                        {
                            matched = true;
                            if (((Excel.Scenario)oSheet.Scenarios(i)).ChangingCells.Formula.ToString() == StringTable.Decode(406082))
                            {
                                MaintenanceRunner.AddDetail(true, StringTable.Decode(175424), ((Excel.Scenario)oSheet.Scenarios(i)).Name.ToString());
                                MaintenanceRunner.MarkPassed(2339, true, false);
                                retval++;
                                break;
                            }
                            // The detail line naming the examined scenario is written on both
                            // outcomes, each time before the pass or fail call.
                            MaintenanceRunner.AddDetail(true, StringTable.Decode(175424), ((Excel.Scenario)oSheet.Scenarios(i)).Name.ToString());
                            failures += MaintenanceRunner.FailMessage(2339, true, false, -1);
                            break;
                        }
                    }
                    if (matched)
                    {
                        MaintenanceRunner.MarkPassed(2341, true, false);
                        retval++;
                    }
                    else
                    {
                        failures += MaintenanceRunner.FailMessage(2341, false, false, -1);
                    }

                    // The third name check has the same shape as the second. These three loops
                    // test names independently, so a scenario whose name contains more than one
                    // decoded substring can satisfy several of them.
                    matched = false;
                    for (i = 1; i <= ((Excel.Scenarios)oSheet.Scenarios(Type.Missing)).Count; i++)
                    {
                        if (MaintenanceRunner.InStr(1, ((Excel.Scenario)oSheet.Scenarios(i)).Name.ToString(), StringTable.Decode(406126), 1) > 0)
                        {
                            matched = true;
                            if (((Excel.Scenario)oSheet.Scenarios(i)).ChangingCells.Formula.ToString() == StringTable.Decode(406082))
                            {
                                MaintenanceRunner.AddDetail(true, StringTable.Decode(175424), ((Excel.Scenario)oSheet.Scenarios(i)).Name.ToString());
                                MaintenanceRunner.MarkPassed(2339, true, false);
                                retval++;
                                break;
                            }
                            MaintenanceRunner.AddDetail(true, StringTable.Decode(175424), ((Excel.Scenario)oSheet.Scenarios(i)).Name.ToString());
                            failures += MaintenanceRunner.FailMessage(2339, true, false, -1);
                            break;
                        }
                    }
                    if (matched)
                    {
                        MaintenanceRunner.MarkPassed(2342, true, false);
                        retval++;
                    }
                    else
                    {
                        failures += MaintenanceRunner.FailMessage(2342, false, false, -1);
                    }
                }
                else
                {
                    failures += MaintenanceRunner.FailMessage(2343, false, false, -1);
                }
            }
            else
            {
                failures = StringTable.Decode(32127);
            }
            // Performance mode zeroes the count here. The full-credit test below also requires it
            // to be off, so the method returns 0 on every path while it is set.
            if (ExcelHost.RunOptions.PerformanceMode)
            {
                retval = 0;
            }
            // Office sessions are closed on every path, including a failed open, before any result
            // is returned.
            MaintenanceRunner.CloseOfficeSessions();
            // FinalizeErrors takes the shared flags by ref and its result replaces failures, so
            // the empty test below sees the finalized text.
            failures = MaintenanceRunner.FinalizeErrors(failures, ref MaintenanceRunner.SharedFlags);

            // Outside this branch the method returns 0 whatever was checked. Scores are returned
            // only when Kind2 equals the decoded value or the run is a batch.
            if (StateHolder.Kind2 == StringTable.Decode(175247) || StateHolder.IsBatch)
            {
                // Every failed item appends its text to failures, so an empty failures means no item failed.
                // Performance mode blocks saving even then.
                if (failures == "" && !ExcelHost.RunOptions.PerformanceMode)
                {
                    // Вызов для  подготовки результата записи в БД
                    retval = DynamicBinder.Entries[StateHolder.ResultIndex].MaxScore;
                    // Only reached when failures is still empty, so the concatenation stores just the
                    // point count as text. If SaveResult returns false, the method returns 0 even
                    // though the points were read.
                    if (ResultReporter.Report(questionId, retval, string.Concat(retval.ToString(), failures)))
                    {
                        return retval;
                    }
                    return 0;
                }
                // This is the partial-credit path: failures is non-empty or performance mode is
                // on, and the raw count is returned without calling Report. For example, a
                // workbook missing only the pivot sheet loses that sheet's existence and pivot
                // points, so it returns 11 - 2 = 9.
                failures = MaintenanceRunner.FinalizeErrors(failures, ref MaintenanceRunner.SharedFlags);
                return retval;
            }
            return 0;
        }

        //========================================================================
        // Проверка заголовков листа и формата числа
        //========================================================================
        public static int ValidateSheetHeaders(int questionId)
        {
            // At most three points: the three-cell header, the six-cell block and the number
            // format.
            int retval = 0;

            string reportFolder = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);
            reportFolder += StringTable.Decode(339851);
            MaintenanceRunner.PrepareFolder(reportFolder);

            // The folder is reset the same way as in ValidateWorkbook11, with the same decoded
            // suffix and with exceptions swallowed.
            try { System.IO.Directory.Delete(reportFolder, true); } catch { }
            try { DirectoryInfo di = Directory.CreateDirectory(reportFolder); } catch { }

            String failures = "";
            string numberFormat = "";
            Excel._Worksheet oSheet = null;
            bool matched = false;

            ExcelHost.ActiveWorkbook = null;
            string basePath = StateHolder.BasePath2;
            string folder = StringTable.Decode(406955);
            bool extended = ExtendedCheckOne || ExtendedCheckTwo || ExtendedCheckThree || ExtendedCheckFour;

            // The workbook path is built the same way as in ValidateWorkbook11. Here a failed open
            // appends a 2358 failure instead of a fixed message, and retval stays 0.
            if (OpenWorkbook(ref ExcelHost.ActiveWorkbook, string.Concat(basePath, folder, MaintenanceRunner.Choose(extended, StringTable.Decode(2656), ""))))
            {
                PrepareWorkbook(ref ExcelHost.ActiveWorkbook);
                retval = 0;
                ProcessTextReader.Content = StringTable.Decode(16172);
                failures = "";
                numberFormat = "";
                ProcessTextReader.lastDetail = StringTable.Decode(16172);
                // Item 2358 is marked passed before any check and is marked again, or failed,
                // after the six-cell block. If the sheet is missing, this early mark is the only
                // 2358 call.
                MaintenanceRunner.MarkPassed(2358, true, true);
                // The sheet name is the same decoded name used for the scenario sheet in
                // ValidateWorkbook11.
                if (HasSheet(((Excel._Application)ExcelHost.Application2).Workbooks[1], StringTable.Decode(404727)))
                {
                    MaintenanceRunner.MarkPassed(2360, true, true);
                    oSheet = (Excel._Worksheet)((Excel._Application)ExcelHost.Application2).Workbooks[1].Worksheets[StringTable.Decode(404727)];
                    // Both sides are lower-cased, so letter case in the cells does not matter. A
                    // blank cell becomes an empty string through Convert.ToString, so ToLower does
                    // not throw on it.
                    if (Convert.ToString((object)oSheet.get_Range(StringTable.Decode(40136), Type.Missing).get_Value(Type.Missing)).ToLower() == StringTable.Decode(405948).ToLower())
                    {
                        if (Convert.ToString((object)oSheet.get_Range(StringTable.Decode(192143), Type.Missing).get_Value(Type.Missing)).ToLower() == StringTable.Decode(407298).ToLower())
                        {
                            if (Convert.ToString((object)oSheet.get_Range(StringTable.Decode(327494), Type.Missing).get_Value(Type.Missing)).ToLower() == StringTable.Decode(407311).ToLower())
                            {
                                matched = true;
                            }
                        }
                    }
                    if (matched)
                    {
                        MaintenanceRunner.MarkPassed(2356, true, false);
                        retval++;
                    }
                    else
                    {
                        failures += MaintenanceRunner.FailMessage(2356, false, false, -1);
                    }

                    // matched is reset so the header result cannot leak into the six-cell test.
                    matched = false;
                    // The first two cells of this block are compared against the same decoded
                    // value.
                    if (Convert.ToString((object)oSheet.get_Range(StringTable.Decode(324217), Type.Missing).get_Value(Type.Missing)).ToLower() == StringTable.Decode(406440).ToLower())
                    {
                        if (Convert.ToString((object)oSheet.get_Range(StringTable.Decode(406459), Type.Missing).get_Value(Type.Missing)).ToLower() == StringTable.Decode(406440).ToLower())
                        {
                            if (Convert.ToString((object)oSheet.get_Range(StringTable.Decode(324227), Type.Missing).get_Value(Type.Missing)).ToLower() == StringTable.Decode(37978).ToLower())
                            {
                                if (Convert.ToString((object)oSheet.get_Range(StringTable.Decode(407340), Type.Missing).get_Value(Type.Missing)).ToLower() == StringTable.Decode(70787).ToLower())
                                {
                                    if (Convert.ToString((object)oSheet.get_Range(StringTable.Decode(327499), Type.Missing).get_Value(Type.Missing)).ToLower() == StringTable.Decode(407347).ToLower())
                                    {
                                        if (Convert.ToString((object)oSheet.get_Range(StringTable.Decode(407356), Type.Missing).get_Value(Type.Missing)).ToLower() == StringTable.Decode(407363).ToLower())
                                        {
                                            matched = true;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // One outcome covers two items. A full match marks both 2357 and 2358 but adds
                    // a single point, and any mismatch appends both failures.
                    if (matched)
                    {
                        MaintenanceRunner.MarkPassed(2357, true, false);
                        MaintenanceRunner.MarkPassed(2358, true, false);
                        retval++;
                    }
                    else
                    {
                        failures += MaintenanceRunner.FailMessage(2357, false, false, -1);
                        failures += MaintenanceRunner.FailMessage(2358, false, false, -1);
                    }

                    // The number format of one decoded range is read as text and passed through
                    // CleanText. It is then passed to Replace with Chr(32), the space character,
                    // as the text to find and an empty replacement, before the contains-tests
                    // below.
                    numberFormat = MaintenanceRunner.Replace(MaintenanceRunner.CleanText(oSheet.get_Range(StringTable.Decode(407372), Type.Missing).NumberFormat.ToString(), false), MaintenanceRunner.Chr(32), "", 1, -1, 1);
                    // Either of two decoded substrings anywhere in the format passes 2359. An
                    // InStr position above 0 counts as found.
                    if (MaintenanceRunner.InStr(1, numberFormat, StringTable.Decode(407385), 1) > 0 || MaintenanceRunner.InStr(1, numberFormat, StringTable.Decode(407396), 1) > 0)
                    {
                        MaintenanceRunner.MarkPassed(2359, true, false);
                        retval++;
                    }
                    else
                    {
                        failures += MaintenanceRunner.FailMessage(2359, false, false, -1);
                    }
                }
                else
                {
                    failures += MaintenanceRunner.FailMessage(2360, false, false, -1);
                }
            }
            else
            {
                failures += MaintenanceRunner.FailMessage(2358, false, false, -1);
            }
            // Unlike ValidateWorkbook11, failures is not passed through FinalizeErrors before the
            // empty test, so the raw concatenated text decides full credit.
            MaintenanceRunner.CloseOfficeSessions();
            // Performance mode forces a 0 return here too, through the same pair of checks as in
            // ValidateWorkbook11.
            if (ExcelHost.RunOptions.PerformanceMode)
            {
                retval = 0;
            }

            if (StateHolder.Kind2 == StringTable.Decode(175247) || StateHolder.IsBatch)
            {
                if (failures == "" && !ExcelHost.RunOptions.PerformanceMode)
                {
                    // Вызов для  подготовки результата записи в БД
                    retval = DynamicBinder.Entries[StateHolder.ResultIndex].MaxScore;
                    // Full credit is the MaxScore of the entry at StateHolder.ResultIndex, not the
                    // local count of at most 3. If Report returns false, the method returns 0.
                    if (ResultReporter.Report(questionId, retval, string.Concat(retval.ToString(), failures)))
                    {
                        return retval;
                    }
                    return 0;
                }
                // With failures non-empty, the local count (0 to 3) is returned unreported. For
                // example, correct headers and block with a wrong number format return 2.
                failures = MaintenanceRunner.FinalizeErrors(failures, ref MaintenanceRunner.SharedFlags);
                return retval;
            }
            // Not a scoring run, so 0 is returned regardless of the checks.
            return 0;
        }
    }
}
