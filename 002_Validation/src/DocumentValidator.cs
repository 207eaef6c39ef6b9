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
        /// records its result code and adds one to e. Each failed check appends its message to s.
        /// In batch mode, or for the matching Kind2, a run with no failures returns the entry's
        /// MaxScore if the report succeeds, and 0 otherwise.
        /// </summary>
        public static int ValidateDocuments(int taskNumber)
        {
            var d = "";
            d = StateHolder.OutputFolder + StringTable.Decode(258113);
            MaintenanceRunner.PrepareFolder(d);
            // If the delete fails it is tried once more, and a second failure is ignored.
            // CreateDirectory below then works whether or not the folder still exists.
            try
            {
                var eb = MaintenanceRunner.DeleteFolder(d, false);
            }
            catch
            {
                try
                {
                    var ed = MaintenanceRunner.DeleteFolder(d, false);
                }
                catch
                {
                }
            }

            var ef = Directory.CreateDirectory(d);
            var e = 0;
            var k = 0;
            var q = 0;
            var s = "";
            var v = false;
            v = (StateHolder.State == Difficulty.PrinterStates.Alternate);
            new AuditSession();
            s = "";
            var x = "";
            e = 0;
            try
            {
                // The workbook name prefix depends on AccessVersion and is reused for the disk
                // fallback and the attachment match.
                if (StateHolder.AccessVersion == StringTable.Decode(1986))
                    x = StringTable.Decode(271381);
                else if (StateHolder.AccessVersion == StringTable.Decode(36425))
                    x = StringTable.Decode(271400);
                else if (StateHolder.AccessVersion == StringTable.Decode(17179))
                    x = StringTable.Decode(271421);
                if (ExcelHost.ActiveWorkbook.Path ==
                    StateHolder.DatabasePath + StringTable.Decode(269696) &&
                    ExcelHost.ActiveWorkbook.Name.StartsWith(x))
                {
                    MaintenanceRunner.MarkPassed(4907, true);
                    MaintenanceRunner.MarkPassed(4908, true);
                    e++;
                }
                else
                {
                    s += MaintenanceRunner.FailMessage(4907);
                    // 4908 is credited whenever an Excel instance exists, even when the wrong
                    // workbook is open.
                    if (ExcelHost.Application2 != null)
                        MaintenanceRunner.MarkPassed(4908, true);
                }
            }
            catch
            {
                if (File.Exists(StateHolder.DatabasePath
                                + StringTable.Decode(80699) + x +
                                StringTable.Decode(80728)))
                {
                    MaintenanceRunner.MarkPassed(4907, true);
                    e++;
                    ExcelHost.StartApplication();
                    ExcelHost.ActiveWorkbook =
                        ExcelHost.Application2.Workbooks.Open(
                            StateHolder.DatabasePath +
                            StringTable.Decode(80699) + x +
                            StringTable.Decode(80728));
                }
                else if (File.Exists(StateHolder.DatabasePath
                                + StringTable.Decode(80699) + x +
                                StringTable.Decode(80739)))
                {
                    MaintenanceRunner.MarkPassed(4907, true);
                    e++;
                    ExcelHost.StartApplication();
                    ExcelHost.ActiveWorkbook =
                        ExcelHost.Application2.Workbooks.Open(
                            StateHolder.DatabasePath +
                            StringTable.Decode(80699) + x +
                            StringTable.Decode(80739));
                }
                else
                {
                    s += MaintenanceRunner.FailMessage(4907);
                    s += MaintenanceRunner.FailMessage(4908);
                }
            }

            try
            {
                if (ExcelHost.Application2 != null)
                {
                    // A blank I2 makes Value null, so ToString throws. The outer catch then
                    // appends both the 4905 and 4906 messages. I3 must be empty for 4905 to pass.
                    if (((Microsoft.Office.Interop.Excel.Range)ExcelHost.ActiveWorkbook.ActiveSheet
                            .Cells[2, 9]).Value.ToString() ==
                        StringTable.Decode(271440) &&
                        ((Microsoft.Office.Interop.Excel.Range)ExcelHost.ActiveWorkbook.ActiveSheet
                            .Cells[3, 9]).Value == null)
                    {
                        MaintenanceRunner.MarkPassed(4905, true);
                        e++;
                    }
                    else
                    {
                        s += MaintenanceRunner.FailMessage(4905);
                    }

                    // This try has an empty catch. If D3 cannot be read, 4906 gets no message and
                    // no point.
                    try
                    {
                        if (((Microsoft.Office.Interop.Excel.Range)ExcelHost.ActiveWorkbook.ActiveSheet
                                .Cells[3, 4]).Value.ToString() ==
                            StringTable.Decode(271445))
                        {
                            e++;
                            MaintenanceRunner.MarkPassed(4906, true);
                        }
                        else
                        {
                            s += MaintenanceRunner.FailMessage(4906);
                        }
                    }
                    catch
                    {
                    }
                }
                else
                {
                    s += MaintenanceRunner.FailMessage(4905);
                    s += MaintenanceRunner.FailMessage(4906);
                }
            }
            catch
            {
                s += MaintenanceRunner.FailMessage(4905);
                s += MaintenanceRunner.FailMessage(4906);
            }

            try
            {
                if (MissingArgs.ActiveDocument != null)
                {
                    MaintenanceRunner.MarkPassed(4910, true);
                    try
                    {
                        // The single | evaluates both sides. On a matching Office version, or at
                        // the Alternate level, the colour is read through ColorIndex. Otherwise it
                        // is read through TextColor.RGB.
                        if (StateHolder.OfficeVersion ==
                            StringTable.Decode(231070) | v)
                        {
                            // Paragraphs is 1-based. A document with fewer than two paragraphs
                            // throws here. The catch then appends the 4910 message even though
                            // 4910 was already recorded as passed.
                            if (MissingArgs.ActiveDocument.Paragraphs[2]
                                .Range.Font.ColorIndex == WdColorIndex.wdRed &&
                                MissingArgs.ActiveDocument.Paragraphs[2]
                                .Range.Font.Name.ToLower() ==
                                StringTable.Decode(184384))
                            {
                                MaintenanceRunner.MarkPassed(4909, true);
                                e++;
                            }
                            else
                            {
                                s += MaintenanceRunner.FailMessage(4909);
                            }
                        }
                        else
                        {
                            // RGB stores red in the low byte, so 255 is pure red.
                            if (MissingArgs.ActiveDocument.Paragraphs[2].Range
                                    .Font.TextColor.RGB == 255 &&
                                MissingArgs.ActiveDocument.Paragraphs[2]
                                .Range.Font.Name.ToLower() ==
                                StringTable.Decode(184384))
                            {
                                MaintenanceRunner.MarkPassed(4909, true);
                                e++;
                            }
                            else
                            {
                                s += MaintenanceRunner.FailMessage(4909);
                            }
                        }
                    }
                    catch
                    {
                        s += MaintenanceRunner.FailMessage(4909);
                        s += MaintenanceRunner.FailMessage(4910);
                    }
                }
                else
                {
                    s += MaintenanceRunner.FailMessage(4909);
                    s += MaintenanceRunner.FailMessage(4910);
                }
            }
            catch
            {
                s += MaintenanceRunner.FailMessage(4909);
                s += MaintenanceRunner.FailMessage(4910);
            }

            try
            {
                var @as = false;
                // The folder is picked by fixed 1-based positions. If the store has fewer folders,
                // this throws and both mail checks fail.
                OutlookConfigurator.CurrentFolder =
                    OutlookConfigurator.NameSpace.Folders[1].Folders[10];
                q = OutlookConfigurator.CurrentFolder.Items.Count;
                k = 1;
                for (; k <= q; k++)
                {
                    OutlookConfigurator.CurrentMailItem =
                        OutlookConfigurator.CurrentFolder.Items[k] as MailItem;
                    // Mails with other subjects are skipped. The first mail with a matching
                    // subject always ends the loop, whichever branch it takes.
                    if (!(OutlookConfigurator.CurrentMailItem.Subject ==
                          StringTable.Decode(271450)) &&
                        !(OutlookConfigurator.CurrentMailItem.Subject ==
                          StringTable.Decode(271479))) continue;
                    // A matching mail with no attachment throws here.
                    if (OutlookConfigurator.CurrentMailItem.Attachments[1].FileName
                        .Contains(x + StringTable.Decode(80739)))
                    {
                        @as = true;
                        if (OutlookConfigurator.CurrentMailItem.Saved)
                        {
                            MaintenanceRunner.MarkPassed(4912, true);
                            e++;
                            break;
                        }

                        s += MaintenanceRunner.FailMessage(4912);
                        break;
                    }

                    // The second attachment is checked only for this AccessVersion.
                    if (StateHolder.AccessVersion !=
                        StringTable.Decode(36425)) break;
                    if (!OutlookConfigurator.CurrentMailItem.Attachments[2].FileName
                        .Contains(x + StringTable.Decode(80739)))
                        break;
                    @as = true;
                    if (OutlookConfigurator.CurrentMailItem.Saved)
                    {
                        MaintenanceRunner.MarkPassed(4912, true);
                        e++;
                        break;
                    }

                    s += MaintenanceRunner.FailMessage(4912);
                    break;
                }

                // 4911 credits finding the attachment, whether or not the mail was saved.
                if (@as)
                {
                    MaintenanceRunner.MarkPassed(4911, true);
                    e++;
                }
                else
                {
                    s += MaintenanceRunner.FailMessage(4911);
                }
            }
            catch
            {
                s += MaintenanceRunner.FailMessage(4912);
                s += MaintenanceRunner.FailMessage(4911);
            }

            // Outside this mode the score is returned and the Office sessions are left open.
            if (StateHolder.Kind2 ==
                StringTable.Decode(175247) ||
                StateHolder.IsBatch)
            {
                if (s == "")
                {
                    MaintenanceRunner.CloseOfficeSessions();
                    e = DynamicBinder.Entries[
                            StateHolder.ResultIndex].MaxScore;
                    return ResultReporter.Report(taskNumber,
                        e, e + s)
                        ? e
                        : 0;
                }

                s = MaintenanceRunner.FinalizeErrors(s,
                    ref MaintenanceRunner.SharedFlags);
                MaintenanceRunner.CloseOfficeSessions();
                return e;
            }

            return e;
        }
    }
}
