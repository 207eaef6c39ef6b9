/*
 * Grades one exam task across Excel, Word and Outlook by inspecting the live Office objects held
 * in ExcelHost, MissingArgs and OutlookConfigurator. ValidateDocuments first resets a work folder,
 * then runs its checks in a fixed order: workbook location and name, two sheet cells, the font of
 * the document's second paragraph, and a mail carrying the workbook. The workbook step sets
 * workbookPrefix and can open the workbook itself, so the cell and mail checks rely on it running
 * first. Each check has its own try/catch, so an exception fails only that check's codes while
 * passes go to MaintenanceRunner.MarkPassed and failure messages accumulate in one string.
 */
using Microsoft.Office.Interop.Word;
using Microsoft.Office.Interop.Excel;
using System;
using System.IO;
using Microsoft.Office.Interop.Outlook;

namespace Validation
{
    internal partial class DocumentValidator
    {
        /// <summary>
        /// Runs the exam checks for one task and returns the points earned. Each passed check
        /// records its result code and adds one to score. Each failed check appends its message to errors.
        /// In batch mode, or for the matching Kind2, a run with no failures returns the entry's
        /// MaxScore if the report succeeds, and 0 otherwise.
        /// </summary>
        public static int ValidateDocuments(int taskNumber)
        {
            var workFolder = "";
            workFolder = StateHolder.OutputFolder + StringTable.Decode(258113);
            MaintenanceRunner.PrepareFolder(workFolder);
            try
            {
                MaintenanceRunner.DeleteFolder(workFolder, false);
            }
            catch
            {
                // A failed delete is retried once; if the retry also throws, the error is
                // swallowed and CreateDirectory still runs.
                try
                {
                    MaintenanceRunner.DeleteFolder(workFolder, false);
                }
                catch
                {
                }
            }

            Directory.CreateDirectory(workFolder);
            var score = 0;
            var index = 0;
            var mailCount = 0;
            var errors = "";
            var isAlternate = false;
            isAlternate = (StateHolder.State == Difficulty.PrinterStates.Alternate);
            new AuditSession();
            errors = "";
            var workbookPrefix = "";
            score = 0;
            try
            {
                // If AccessVersion matches none of the three values, workbookPrefix stays empty,
                // and StartsWith("") is true for any name, so only the path decides this check.
                if (StateHolder.AccessVersion == StringTable.Decode(1986))
                    workbookPrefix = StringTable.Decode(271381);
                else if (StateHolder.AccessVersion == StringTable.Decode(36425))
                    workbookPrefix = StringTable.Decode(271400);
                else if (StateHolder.AccessVersion == StringTable.Decode(17179))
                    workbookPrefix = StringTable.Decode(271421);
                // One point covers both 4907 and 4908 when the open workbook sits in the expected
                // folder under the expected name.
                if (ExcelHost.ActiveWorkbook.Path ==
                    StateHolder.DatabasePath + StringTable.Decode(269696) &&
                    ExcelHost.ActiveWorkbook.Name.StartsWith(workbookPrefix))
                {
                    MaintenanceRunner.MarkPassed(4907, true);
                    MaintenanceRunner.MarkPassed(4908, true);
                    score++;
                }
                else
                {
                    errors += MaintenanceRunner.FailMessage(4907);
                    // A workbook open elsewhere still earns 4908 (marked, no point) as long as the
                    // Excel application exists.
                    if (ExcelHost.Application2 != null)
                        MaintenanceRunner.MarkPassed(4908, true);
                }
            }
            catch
            {
                // Reached when ActiveWorkbook cannot be read. The file is looked for on disk under
                // two alternative suffixes, tried in that order; the first found is opened so the
                // cell checks below have a workbook. In this path 4908 is neither marked nor
                // failed.
                if (File.Exists(StateHolder.DatabasePath
                                + StringTable.Decode(80699) + workbookPrefix +
                                StringTable.Decode(80728)))
                {
                    MaintenanceRunner.MarkPassed(4907, true);
                    score++;
                    ExcelHost.StartApplication();
                    ExcelHost.ActiveWorkbook =
                        ExcelHost.Application2.Workbooks.Open(
                            StateHolder.DatabasePath +
                            StringTable.Decode(80699) + workbookPrefix +
                            StringTable.Decode(80728));
                }
                else if (File.Exists(StateHolder.DatabasePath
                                + StringTable.Decode(80699) + workbookPrefix +
                                StringTable.Decode(80739)))
                {
                    MaintenanceRunner.MarkPassed(4907, true);
                    score++;
                    ExcelHost.StartApplication();
                    ExcelHost.ActiveWorkbook =
                        ExcelHost.Application2.Workbooks.Open(
                            StateHolder.DatabasePath +
                            StringTable.Decode(80699) + workbookPrefix +
                            StringTable.Decode(80739));
                }
                else
                {
                    // Neither file exists, so both codes fail.
                    errors += MaintenanceRunner.FailMessage(4907);
                    errors += MaintenanceRunner.FailMessage(4908);
                }
            }

            try
            {
                if (ExcelHost.Application2 != null)
                {
                    // Cells[row, column] is 1-based: I2 must hold the expected text and I3 must be
                    // empty. If I2 is blank, Value.ToString() throws and the outer catch fails
                    // 4905 and 4906 together, skipping the D3 check.
                    if (((Microsoft.Office.Interop.Excel.Range)ExcelHost.ActiveWorkbook.ActiveSheet
                            .Cells[2, 9]).Value.ToString() ==
                        StringTable.Decode(271440) &&
                        ((Microsoft.Office.Interop.Excel.Range)ExcelHost.ActiveWorkbook.ActiveSheet
                            .Cells[3, 9]).Value == null)
                    {
                        MaintenanceRunner.MarkPassed(4905, true);
                        score++;
                    }
                    else
                    {
                        errors += MaintenanceRunner.FailMessage(4905);
                    }

                    // If D3 cannot be read (a blank D3 makes Value null), the catch fails 4906.
                    try
                    {
                        if (((Microsoft.Office.Interop.Excel.Range)ExcelHost.ActiveWorkbook.ActiveSheet
                                .Cells[3, 4]).Value.ToString() ==
                            StringTable.Decode(271445))
                        {
                            score++;
                            MaintenanceRunner.MarkPassed(4906, true);
                        }
                        else
                        {
                            errors += MaintenanceRunner.FailMessage(4906);
                        }
                    }
                    catch
                    {
                        errors += MaintenanceRunner.FailMessage(4906);
                    }
                }
                else
                {
                    // Without a running Excel application neither cell can be read.
                    errors += MaintenanceRunner.FailMessage(4905);
                    errors += MaintenanceRunner.FailMessage(4906);
                }
            }
            catch
            {
                errors += MaintenanceRunner.FailMessage(4905);
                errors += MaintenanceRunner.FailMessage(4906);
            }

            try
            {
                // A document being open is enough for 4910; it earns no point.
                if (MissingArgs.ActiveDocument != null)
                {
                    MaintenanceRunner.MarkPassed(4910, true);
                    try
                    {
                        // The non-short-circuit | evaluates both sides but gives the same result
                        // as ||. The matching Office version or the alternate state checks the
                        // palette ColorIndex; otherwise the RGB value 255 is checked, which in
                        // Word's byte order is pure red.
                        if (StateHolder.OfficeVersion ==
                            StringTable.Decode(231070) | isAlternate)
                        {
                            // Paragraphs is 1-based, so this is the second paragraph; a document
                            // with fewer paragraphs throws and lands in the catch below.
                            if (MissingArgs.ActiveDocument.Paragraphs[2]
                                .Range.Font.ColorIndex == WdColorIndex.wdRed &&
                                MissingArgs.ActiveDocument.Paragraphs[2]
                                .Range.Font.Name.ToLower() ==
                                StringTable.Decode(184384))
                            {
                                MaintenanceRunner.MarkPassed(4909, true);
                                score++;
                            }
                            else
                            {
                                errors += MaintenanceRunner.FailMessage(4909);
                            }
                        }
                        else
                        {
                            if (MissingArgs.ActiveDocument.Paragraphs[2].Range
                                    .Font.TextColor.RGB == 255 &&
                                MissingArgs.ActiveDocument.Paragraphs[2]
                                .Range.Font.Name.ToLower() ==
                                StringTable.Decode(184384))
                            {
                                MaintenanceRunner.MarkPassed(4909, true);
                                score++;
                            }
                            else
                            {
                                errors += MaintenanceRunner.FailMessage(4909);
                            }
                        }
                    }
                    catch
                    {
                        // Any exception here appends 4910's message as well, even though
                        // MarkPassed(4910) has already run.
                        errors += MaintenanceRunner.FailMessage(4909);
                        errors += MaintenanceRunner.FailMessage(4910);
                    }
                }
                else
                {
                    errors += MaintenanceRunner.FailMessage(4909);
                    errors += MaintenanceRunner.FailMessage(4910);
                }
            }
            catch
            {
                errors += MaintenanceRunner.FailMessage(4909);
                errors += MaintenanceRunner.FailMessage(4910);
            }

            try
            {
                var attachmentFound = false;
                // Looks only at the tenth subfolder of the first store; if either index is out of
                // range the catch fails 4912 and 4911.
                OutlookConfigurator.CurrentFolder =
                    OutlookConfigurator.NameSpace.Folders[1].Folders[10];
                mailCount = OutlookConfigurator.CurrentFolder.Items.Count;
                index = 1;
                // Outlook Items are 1-based, hence the loop from 1 to Count inclusive.
                for (; index <= mailCount; index++)
                {
                    // A non-mail item yields null, so reading Subject throws and the whole mail
                    // check fails through the catch.
                    OutlookConfigurator.CurrentMailItem =
                        OutlookConfigurator.CurrentFolder.Items[index] as MailItem;
                    // Items whose subject matches neither expected subject are skipped.
                    if (!(OutlookConfigurator.CurrentMailItem.Subject ==
                          StringTable.Decode(271450)) &&
                        !(OutlookConfigurator.CurrentMailItem.Subject ==
                          StringTable.Decode(271479))) continue;
                    // Only the first mail with a matching subject is judged, because every branch
                    // after this point breaks out of the loop. A mail that has no attachments
                    // throws here.
                    if (OutlookConfigurator.CurrentMailItem.Attachments[1].FileName
                        .Contains(workbookPrefix + StringTable.Decode(80739)))
                    {
                        attachmentFound = true;
                        // Saved decides 4912; either way the attachment was found, so 4911 passes
                        // below.
                        if (OutlookConfigurator.CurrentMailItem.Saved)
                        {
                            MaintenanceRunner.MarkPassed(4912, true);
                            score++;
                            break;
                        }

                        errors += MaintenanceRunner.FailMessage(4912);
                        break;
                    }

                    // Only for the second AccessVersion value is a second attachment examined; for
                    // the others the first matching mail ends the search.
                    if (StateHolder.AccessVersion !=
                        StringTable.Decode(36425)) break;
                    if (!OutlookConfigurator.CurrentMailItem.Attachments[2].FileName
                        .Contains(workbookPrefix + StringTable.Decode(80739)))
                        break;
                    attachmentFound = true;
                    if (OutlookConfigurator.CurrentMailItem.Saved)
                    {
                        MaintenanceRunner.MarkPassed(4912, true);
                        score++;
                        break;
                    }

                    errors += MaintenanceRunner.FailMessage(4912);
                    break;
                }

                // 4911 depends only on the attachment being found, not on whether the mail was
                // saved.
                if (attachmentFound)
                {
                    MaintenanceRunner.MarkPassed(4911, true);
                    score++;
                }
                else
                {
                    errors += MaintenanceRunner.FailMessage(4911);
                }
            }
            catch
            {
                errors += MaintenanceRunner.FailMessage(4912);
                errors += MaintenanceRunner.FailMessage(4911);
            }

            if (StateHolder.Kind2 ==
                StringTable.Decode(175247) ||
                StateHolder.IsBatch)
            {
                // With no failure messages, the raw count, at most six (one point each for 4907,
                // 4905, 4906, 4909, 4912 and 4911), is replaced by the entry's MaxScore.
                if (errors == "")
                {
                    MaintenanceRunner.CloseOfficeSessions();
                    score = DynamicBinder.Entries[
                            StateHolder.ResultIndex].MaxScore;
                    // errors is empty here, so the third argument is just the score as text, e.g.
                    // MaxScore 10 gives "10". A failed report turns the result into 0.
                    return ResultReporter.Report(taskNumber,
                        score, score + errors)
                        ? score
                        : 0;
                }

                // With failures the raw count is returned after the errors are finalized and the
                // sessions closed.
                errors = MaintenanceRunner.FinalizeErrors(errors,
                    ref MaintenanceRunner.SharedFlags);
                MaintenanceRunner.CloseOfficeSessions();
                return score;
            }

            return score;
        }
    }
}
