/*
 * Grades an exercise that spans an Excel workbook and a Word mail-merge document, and returns an
 * integer score. It first resets a result folder under StateHolder.OutputFolder. It then runs
 * checks 5093 to 5098 in a fixed order, reading the open Office objects held by ExcelHost and
 * MissingArgs, and StateHolder for the current state and paths. Each passed check adds one to
 * score and calls MarkPassed, and each failed check appends its FailMessage text to failures. The
 * final branch decides whether that accumulated text is reported, finalized or simply ignored in
 * favour of returning the score.
 */
using System;
using System.IO;

namespace Validation
{
    internal partial class DocumentValidator
    {
        public static int ValidateOfficeDocument(int taskId)
        {
            string resultFolder = "";
            // The result folder path is StateHolder.OutputFolder with a decoded segment appended,
            // so OutputFolder must already carry any separator the segment needs.
            resultFolder = StateHolder.OutputFolder + StringTable.Decode(258113);
            // The folder is prepared and then deleted, and a failed delete is retried once with
            // any second exception swallowed. CreateDirectory then makes sure the folder exists
            // whatever the delete calls did.
            MaintenanceRunner.PrepareFolder(resultFolder);
            try { var deleted = MaintenanceRunner.DeleteFolder(resultFolder, false); }
            catch
            {
                try { var deleted = MaintenanceRunner.DeleteFolder(resultFolder, false); }
                catch { }
            }
            Directory.CreateDirectory(resultFolder);
            int score = 0;
            string failures = "";
            bool isFirstState = false;
            // Exactly one of these flags can be true, and isOtherState groups Fourth, Fifth and
            // Sixth. Together they only choose which data-source suffix the Word check expects:
            // any of the six states uses one suffix, and every other state uses another.
            isFirstState = StateHolder.CurrentState == Difficulty.PrinterStates.First;
            bool isSecondState = false;
            isSecondState = StateHolder.CurrentState == Difficulty.PrinterStates.Second;
            bool isThirdState = false;
            isThirdState = StateHolder.CurrentState == Difficulty.PrinterStates.Third;
            bool isOtherState = false;
            isOtherState = StateHolder.CurrentState == Difficulty.PrinterStates.Fourth || StateHolder.CurrentState == Difficulty.PrinterStates.Fifth || StateHolder.CurrentState == Difficulty.PrinterStates.Sixth;
            bool passed = false;
            new AuditSession();
            string firstParagraph = "";
            failures = "";
            score = 0;
            passed = false;
            // The chart stays null unless the shape checks below reach the selection step, and the
            // title check relies on that.
            Microsoft.Office.Interop.Excel.Chart chart = null;
            // Without an Excel application object, all four Excel checks (5093 to 5096) fail at
            // once through the outer else.
            if (ExcelHost.Application2 != null)
            {
                if (ExcelHost.ActiveWorkbook != null)
                {
                    try
                    {
                        // The two branches differ only in which pair of sheet names they read,
                        // chosen by AccessVersion. In each, the first named sheet must have no
                        // shapes and the second exactly one. If AccessVersion matches neither
                        // value, passed stays false and chart stays null, so both 5093 and 5094
                        // fail.
                        if (StateHolder.AccessVersion == StringTable.Decode(1986))
                        {
                            if (((Microsoft.Office.Interop.Excel._Worksheet)((Microsoft.Office.Interop.Excel._Workbook)ExcelHost.ActiveWorkbook).Worksheets[StringTable.Decode(273559)]).Shapes.Count == 0)
                            {
                                if (((Microsoft.Office.Interop.Excel._Worksheet)((Microsoft.Office.Interop.Excel._Workbook)ExcelHost.ActiveWorkbook).Worksheets[StringTable.Decode(273574)]).Shapes.Count == 1)
                                {
                                    // Select is tried first and Activate is the fallback, because
                                    // either one makes that sheet the ActiveSheet read on the next
                                    // line.
                                    try { ((Microsoft.Office.Interop.Excel._Worksheet)((Microsoft.Office.Interop.Excel._Workbook)ExcelHost.ActiveWorkbook).Worksheets[StringTable.Decode(273574)]).Select(Type.Missing); }
                                    catch { ((Microsoft.Office.Interop.Excel._Worksheet)((Microsoft.Office.Interop.Excel._Workbook)ExcelHost.ActiveWorkbook).Worksheets[StringTable.Decode(273574)]).Activate(); }
                                    Microsoft.Office.Interop.Excel.Shape chartShape = ((Microsoft.Office.Interop.Excel._Worksheet)((Microsoft.Office.Interop.Excel._Workbook)ExcelHost.ActiveWorkbook).ActiveSheet).Shapes.Item(1);
                                    // Selecting the shape is what makes Windows[1].ActiveChart
                                    // return its chart, so this call must come before the next
                                    // line.
                                    chartShape.Select(Type.Missing);
                                    chart = ((Microsoft.Office.Interop.Excel._Application)ExcelHost.Application2).Windows[1].ActiveChart;
                                    // Width and height are truncated to int before comparing, so a
                                    // width of 368.7 passes while 367.9 becomes 367 and fails.
                                    if ((int)chartShape.Width == 368 && (int)chartShape.Height == 207) { passed = true; }
                                }
                            }
                        }
                        else if (StateHolder.AccessVersion == StringTable.Decode(36425))
                        {
                            if (((Microsoft.Office.Interop.Excel._Worksheet)((Microsoft.Office.Interop.Excel._Workbook)ExcelHost.ActiveWorkbook).Worksheets[StringTable.Decode(273591)]).Shapes.Count == 0)
                            {
                                if (((Microsoft.Office.Interop.Excel._Worksheet)((Microsoft.Office.Interop.Excel._Workbook)ExcelHost.ActiveWorkbook).Worksheets[StringTable.Decode(273608)]).Shapes.Count == 1)
                                {
                                    try { ((Microsoft.Office.Interop.Excel._Worksheet)((Microsoft.Office.Interop.Excel._Workbook)ExcelHost.ActiveWorkbook).Worksheets[StringTable.Decode(273608)]).Select(Type.Missing); }
                                    catch { ((Microsoft.Office.Interop.Excel._Worksheet)((Microsoft.Office.Interop.Excel._Workbook)ExcelHost.ActiveWorkbook).Worksheets[StringTable.Decode(273608)]).Activate(); }
                                    Microsoft.Office.Interop.Excel.Shape chartShape = ((Microsoft.Office.Interop.Excel._Worksheet)((Microsoft.Office.Interop.Excel._Workbook)ExcelHost.ActiveWorkbook).ActiveSheet).Shapes.Item(1);
                                    chartShape.Select(Type.Missing);
                                    chart = ((Microsoft.Office.Interop.Excel._Application)ExcelHost.Application2).Windows[1].ActiveChart;
                                    if ((int)chartShape.Width == 368 && (int)chartShape.Height == 207) { passed = true; }
                                }
                            }
                        }
                    }
                    catch { }
                    // Any exception in the shape checks has already been swallowed, leaving passed
                    // false, so check 5093 then fails here.
                    if (passed)
                    {
                        score++;
                        MaintenanceRunner.MarkPassed(5093, true, false);
                    }
                    else { failures += MaintenanceRunner.FailMessage(5093, false, false, -1); }
                    // When chart is still null, reading HasTitle throws, and the catch records
                    // 5094 as failed.
                    try
                    {
                        // Either of two decoded titles is accepted, and the comparison is exact
                        // and case-sensitive, unlike the Word checks.
                        if ((((Microsoft.Office.Interop.Excel._Chart)chart).HasTitle && ((Microsoft.Office.Interop.Excel._Chart)chart).ChartTitle.Text == StringTable.Decode(273619)) || (((Microsoft.Office.Interop.Excel._Chart)chart).HasTitle && ((Microsoft.Office.Interop.Excel._Chart)chart).ChartTitle.Text == StringTable.Decode(103674)))
                        {
                            score++;
                            MaintenanceRunner.MarkPassed(5094, true, false);
                        }
                        else { failures += MaintenanceRunner.FailMessage(5094, false, false, -1); }
                    }
                    catch { failures += MaintenanceRunner.FailMessage(5094, false, false, -1); }
                }
                else { failures += MaintenanceRunner.FailMessage(5093, false, false, -1); failures += MaintenanceRunner.FailMessage(5094, false, false, -1); }
                // The checks on the result workbook run even when there is no active workbook.
                // When ResultWorkbook is null, only a 5095 message is added.
                try
                {
                    if (ExcelHost.ResultWorkbook != null)
                    {
                        // Saved is true when the workbook has no changes since its last save.
                        if (((Microsoft.Office.Interop.Excel._Workbook)ExcelHost.ResultWorkbook).Saved)
                        {
                            score++;
                            MaintenanceRunner.MarkPassed(5095, true, false);
                        }
                        else { failures += MaintenanceRunner.FailMessage(5095, false, false, -1); }
                        try
                        {
                            // Cells A3 to A6 of the result workbook's active sheet must match four
                            // decoded values in order. An empty cell makes get_Value return null,
                            // so ToString throws and the inner catch fails 5096.
                            if (((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel._Worksheet)((Microsoft.Office.Interop.Excel._Workbook)ExcelHost.ResultWorkbook).ActiveSheet).Cells[3, 1]).get_Value(Type.Missing).ToString() == StringTable.Decode(273638))
                            {
                                if (((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel._Worksheet)((Microsoft.Office.Interop.Excel._Workbook)ExcelHost.ResultWorkbook).ActiveSheet).Cells[4, 1]).get_Value(Type.Missing).ToString() == StringTable.Decode(273647))
                                {
                                    if (((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel._Worksheet)((Microsoft.Office.Interop.Excel._Workbook)ExcelHost.ResultWorkbook).ActiveSheet).Cells[5, 1]).get_Value(Type.Missing).ToString() == StringTable.Decode(273658))
                                    {
                                        if (((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel._Worksheet)((Microsoft.Office.Interop.Excel._Workbook)ExcelHost.ResultWorkbook).ActiveSheet).Cells[6, 1]).get_Value(Type.Missing).ToString() == StringTable.Decode(273669))
                                        {
                                            score++;
                                            MaintenanceRunner.MarkPassed(5096, true, false);
                                        }
                                        else { failures += MaintenanceRunner.FailMessage(5096, false, false, -1); }
                                    }
                                    else { failures += MaintenanceRunner.FailMessage(5096, false, false, -1); }
                                }
                                else { failures += MaintenanceRunner.FailMessage(5096, false, false, -1); }
                            }
                            else { failures += MaintenanceRunner.FailMessage(5096, false, false, -1); }
                        }
                        catch { failures += MaintenanceRunner.FailMessage(5096, false, false, -1); }
                    }
                    else { failures += MaintenanceRunner.FailMessage(5095, false, false, -1); }
                }
                catch { failures += MaintenanceRunner.FailMessage(5093, false, false, -1); failures += MaintenanceRunner.FailMessage(5094, false, false, -1); failures += MaintenanceRunner.FailMessage(5095, false, false, -1); failures += MaintenanceRunner.FailMessage(5096, false, false, -1); }
            }
            else { failures += MaintenanceRunner.FailMessage(5093, false, false, -1); failures += MaintenanceRunner.FailMessage(5094, false, false, -1); failures += MaintenanceRunner.FailMessage(5095, false, false, -1); failures += MaintenanceRunner.FailMessage(5096, false, false, -1); }
            // passed is reused and reset here, so from now on it tracks only check 5098.
            try
            {
                passed = false;
                // When there is no active Word document, passed stays false and both 5097 and 5098
                // fail at the end.
                if (MissingArgs.ActiveDocument != null)
                {
                    if (isFirstState || isSecondState || isThirdState || isOtherState)
                    {
                        // The expected data source is DatabasePath plus a state-specific suffix,
                        // and both sides are lowercased, so a difference only in letter case still
                        // matches.
                        if (((Microsoft.Office.Interop.Word._Document)MissingArgs.ActiveDocument).MailMerge.DataSource.Name.ToLower() == (StateHolder.DatabasePath + StringTable.Decode(273680)).ToLower())
                        {
                            // Check 5097 is scored and marked passed as soon as the data source
                            // matches, before the field and text checks. If those later checks
                            // leave passed false, the final else still appends fail messages for
                            // both 5097 and 5098.
                            score++;
                            MaintenanceRunner.MarkPassed(5097, true, false);
                            // The document must hold exactly one field, and that field must be a
                            // merge field.
                            if (((Microsoft.Office.Interop.Word._Document)MissingArgs.ActiveDocument).MailMerge.Fields.Count == 1)
                            {
                                if (((Microsoft.Office.Interop.Word._Document)MissingArgs.ActiveDocument).MailMerge.Fields[1].Type == Microsoft.Office.Interop.Word.WdFieldType.wdFieldMergeField)
                                {
                                    // The field code has its double quotes (Chr(34)) removed and
                                    // is then lowercased and trimmed. It matches if it equals
                                    // either of two decoded names, so quoted and unquoted forms
                                    // both pass.
                                    if (((Microsoft.Office.Interop.Word._Document)MissingArgs.ActiveDocument).MailMerge.Fields[1].Code.Text.ToString().Replace(MaintenanceRunner.Chr(34), "").ToLower().Trim() == StringTable.Decode(273727).ToLower() || ((Microsoft.Office.Interop.Word._Document)MissingArgs.ActiveDocument).MailMerge.Fields[1].Code.Text.ToString().Replace(MaintenanceRunner.Chr(34), "").ToLower().Trim() == StringTable.Decode(273764).ToLower())
                                    {
                                        // The first paragraph is trimmed and lowercased, then
                                        // compared with a list of accepted wordings, some of which
                                        // have one decoded suffix appended.
                                        firstParagraph = ((Microsoft.Office.Interop.Word._Document)MissingArgs.ActiveDocument).Paragraphs[1].Range.Text.Trim().ToLower();
                                        if (firstParagraph == StringTable.Decode(273801).ToLower() || firstParagraph == StringTable.Decode(273848).ToLower() || firstParagraph == StringTable.Decode(273848).ToLower() + StringTable.Decode(204112) || firstParagraph == StringTable.Decode(273801).ToLower() + StringTable.Decode(204112) || firstParagraph == StringTable.Decode(273893).ToLower() + StringTable.Decode(204112) || firstParagraph == StringTable.Decode(273942).ToLower() + StringTable.Decode(204112) || firstParagraph == StringTable.Decode(273942).ToLower() || firstParagraph == StringTable.Decode(273985).ToLower() || firstParagraph == StringTable.Decode(274026).ToLower() || firstParagraph == StringTable.Decode(274065).ToLower() || firstParagraph == StringTable.Decode(274065).ToLower() + StringTable.Decode(204112) || firstParagraph == StringTable.Decode(274026).ToLower() + StringTable.Decode(204112) || firstParagraph == StringTable.Decode(274102).ToLower() + StringTable.Decode(204112) || firstParagraph == StringTable.Decode(274143).ToLower() + StringTable.Decode(204112) || firstParagraph == StringTable.Decode(274143).ToLower() || firstParagraph == StringTable.Decode(274178).ToLower())
                                        {
                                            ((Microsoft.Office.Interop.Word._Document)MissingArgs.ActiveDocument).MailMerge.Fields[1].Select();
                                            // In the Word object model, unit 5 is wdLine and
                                            // extend 1 is wdExtend. HomeKey therefore extends the
                                            // selection from the merge field back to the start of
                                            // its line, and the check passes if that text contains
                                            // either decoded phrase.
                                            object unit = 5, extend = 1;
                                            ((Microsoft.Office.Interop.Word._Application)MissingArgs.WordApplication).Selection.HomeKey(ref unit, ref extend);
                                            if (((Microsoft.Office.Interop.Word._Application)MissingArgs.WordApplication).Selection.Range.Text.Contains(StringTable.Decode(274211)) || ((Microsoft.Office.Interop.Word._Application)MissingArgs.WordApplication).Selection.Range.Text.Contains(StringTable.Decode(274238))) { passed = true; }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else if (((Microsoft.Office.Interop.Word._Document)MissingArgs.ActiveDocument).MailMerge.DataSource.Name.ToLower() == (StateHolder.DatabasePath + StringTable.Decode(274257)).ToLower())
                    {
                        score++;
                        MaintenanceRunner.MarkPassed(5097, true, false);
                        if (((Microsoft.Office.Interop.Word._Document)MissingArgs.ActiveDocument).MailMerge.Fields.Count == 1)
                        {
                            if (((Microsoft.Office.Interop.Word._Document)MissingArgs.ActiveDocument).MailMerge.Fields[1].Type == Microsoft.Office.Interop.Word.WdFieldType.wdFieldMergeField)
                            {
                                if (((Microsoft.Office.Interop.Word._Document)MissingArgs.ActiveDocument).MailMerge.Fields[1].Code.Text.ToString().Replace(MaintenanceRunner.Chr(34), "").ToLower().Trim() == StringTable.Decode(273727).ToLower() || ((Microsoft.Office.Interop.Word._Document)MissingArgs.ActiveDocument).MailMerge.Fields[1].Code.Text.ToString().Replace(MaintenanceRunner.Chr(34), "").ToLower().Trim() == StringTable.Decode(273764).ToLower())
                                {
                                    // This else-if branch repeats the field, paragraph and
                                    // line-text checks above, for states outside the six listed
                                    // ones.
                                    firstParagraph = ((Microsoft.Office.Interop.Word._Document)MissingArgs.ActiveDocument).Paragraphs[1].Range.Text.Trim().ToLower();
                                    if (firstParagraph == StringTable.Decode(273801).ToLower() || firstParagraph == StringTable.Decode(273848).ToLower() || firstParagraph == StringTable.Decode(273848).ToLower() + StringTable.Decode(204112) || firstParagraph == StringTable.Decode(273801).ToLower() + StringTable.Decode(204112) || firstParagraph == StringTable.Decode(273893).ToLower() + StringTable.Decode(204112) || firstParagraph == StringTable.Decode(273942).ToLower() + StringTable.Decode(204112) || firstParagraph == StringTable.Decode(273942).ToLower() || firstParagraph == StringTable.Decode(273985).ToLower() || firstParagraph == StringTable.Decode(274026).ToLower() || firstParagraph == StringTable.Decode(274065).ToLower() || firstParagraph == StringTable.Decode(274065).ToLower() + StringTable.Decode(204112) || firstParagraph == StringTable.Decode(274026).ToLower() + StringTable.Decode(204112) || firstParagraph == StringTable.Decode(274102).ToLower() + StringTable.Decode(204112) || firstParagraph == StringTable.Decode(274143).ToLower() + StringTable.Decode(204112) || firstParagraph == StringTable.Decode(274143).ToLower() || firstParagraph == StringTable.Decode(274178).ToLower())
                                    {
                                        ((Microsoft.Office.Interop.Word._Document)MissingArgs.ActiveDocument).MailMerge.Fields[1].Select();
                                        object unit = 5, extend = 1;
                                        // The value HomeKey returns is stored but does not affect
                                        // the result; only the extended selection matters.
                                        int moved = ((Microsoft.Office.Interop.Word._Application)MissingArgs.WordApplication).Selection.HomeKey(ref unit, ref extend);
                                        if (((Microsoft.Office.Interop.Word._Application)MissingArgs.WordApplication).Selection.Range.Text.Contains(StringTable.Decode(274211)) || ((Microsoft.Office.Interop.Word._Application)MissingArgs.WordApplication).Selection.Range.Text.Contains(StringTable.Decode(274238))) { passed = true; }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch { }
            // With every check passing, score reaches 6; for example, a document where only the A3
            // to A6 cells differ scores 5.
            if (passed) { score++; MaintenanceRunner.MarkPassed(5098, true, false); }
            else { failures += MaintenanceRunner.FailMessage(5097, false, false, -1); failures += MaintenanceRunner.FailMessage(5098, false, false, -1); }
            // Reporting happens only when Kind2 equals a decoded value or the run is a batch.
            // Otherwise the raw count is returned and the collected failure text is dropped.
            if (StateHolder.Kind2 == StringTable.Decode(175247) || StateHolder.IsBatch)
            {
                // An empty failures string means every check passed, and only in that case is a
                // result reported.
                if (failures == "")
                {
                    MaintenanceRunner.CloseOfficeSessions();
                    // The count is replaced by the MaxScore of the DynamicBinder entry at
                    // StateHolder.ResultIndex, so a full pass reports the entry's maximum rather
                    // than 6.
                    score = DynamicBinder.Entries[StateHolder.ResultIndex].MaxScore;
                    // Since failures is empty here, the reported text is just the score digits.
                    // The method returns 0 if Report returns false.
                    if (ResultReporter.Report(taskId, score, score.ToString() + failures)) { return score; }
                    return 0;
                }
                // FinalizeErrors rewrites the failure text using SharedFlags, which it takes by
                // ref. The method then returns the accumulated count without calling Report.
                failures = MaintenanceRunner.FinalizeErrors(failures, ref MaintenanceRunner.SharedFlags);
                MaintenanceRunner.CloseOfficeSessions();
                return score;
            }
            else { return score; }
        }
    }
}
