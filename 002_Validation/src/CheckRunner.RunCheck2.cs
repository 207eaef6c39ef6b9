/*
 * Scores one check for a task and reports it through ResultReporter.Report. In Error mode it scans
 * StateHolder.Folders for a mail with a given subject sent to exactly two expected addresses. In
 * Warning mode it asks CommandDispatcher either for a loaded record or for a PropertyTable entry
 * and looks for a decoded marker in its text. Either path leaves score at 0 or 1 and may set
 * resultText, and both are folded into the string passed to Report. The method returns 1 only when
 * Report returns true.
 */
using System;
using System.Linq;

namespace Validation
{
    internal partial class CheckRunner

    {
        public static int RunCheck2(int taskId)
        {
            // Removing the handler before adding it keeps OnPollTick subscribed once, however
            // often RunCheck2 is called; adding alone would stack duplicate handlers.
            pollTimer.Tick -= OnPollTick;
            pollTimer.Tick += OnPollTick;

            // d and e are reused across branches; in the Warning property scan e becomes a 0/1
            // found flag rather than an item index.
            int d = 0, e = 0, recipientIndex = 0, score = 0, folderIndex = 0;
            string resultText = "";

            // result and record are only filled in on the Warning path when FolderKind is
            // Withdrawn or Protected.
            CommandDispatcher.ParseResult result = new CommandDispatcher.ParseResult(); CommandDispatcher.RecordInfo record = new CommandDispatcher.RecordInfo();

            // In any mode other than Error or Warning, neither branch runs, so score stays 0 and a
            // score of 0 is reported.
            if (StateHolder.Mode == Difficulty.ExcelKind.Error)
            {
                score = 0;
                // SearchLog is emptied before one decoded entry is added, so that entry is all it
                // holds afterwards.
                SearchLog.Clear();
                SearchLog.Add(StringTable.Decode(765667));

                for (d = 0; d <= StateHolder.Folders.Length - 1; d++)
                {
                    // Only folders whose lowercased name equals one of two decoded names are
                    // searched; every other folder is skipped.
                    if (!(StateHolder.Folders[d].Name.ToLower() == StringTable.Decode(766183)
                        || StateHolder.Folders[d].Name.ToLower() == StringTable.Decode(766196))) continue;
                    try
                    {
                        // The outer try guards the whole item loop, so a failure there abandons
                        // this folder and moves on to the next one.
                        for (e = 0; e <= StateHolder.Folders[d].Items.Count() - 1; e++)
                        {
                            try
                            {
                            if (StateHolder.Folders[d].Items[e].Subject.Contains(StringTable.Decode(653770)))
                            {
                                // Requiring exactly two recipients lets the loop below index To[0]
                                // and To[1] without a bounds check.
                                if (StateHolder.Folders[d].Items[e].To.Count == 2)
                                {
                                    for (recipientIndex = 0; recipientIndex <= 2 - 1; recipientIndex++)
                                    {
                                        // Each recipient matching either address adds one, so a
                                        // mail whose two recipients both match brings score to 2.
                                        if (!(StateHolder.Folders[d].Items[e].To[recipientIndex].Address.ToLower().Trim() == StringTable.Decode(652897)
                        || StateHolder.Folders[d].Items[e].To[recipientIndex].Address.ToLower().Trim() == StringTable.Decode(665229))) continue;

                                        score += 1;
                                    }
                                    // The break leaves the item loop at the first two-recipient
                                    // mail with the subject, even if neither of its recipients
                                    // matched.
                                    resultText = StringTable.Decode(786162); break;
                                }
                            }
                            }
                            catch
                            {
                            }
                        }
                        // Scores collapse to pass or fail. Both recipients matching gives 2, which
                        // becomes 1. One match gives 1, which becomes 0. Either way the folder
                        // loop stops. With 0, the next folder is searched.
                        if (score > 0)
                        {
                            if (score == 2) score = 1; else score = 0;
                            break;
                        }
                    }
                    catch { }
                }
            }
                else

            if (StateHolder.Mode == Difficulty.ExcelKind.Warning)
            {
                if (StateHolder.FolderKind == Difficulty.PrinterStates.Withdrawn
                    || StateHolder.FolderKind == Difficulty.PrinterStates.Protected)
                {
                    // A Status other than 1 skips the record lookup, leaving score at 0 and
                    // resultText empty.
                    result = QueryState(CommandDispatcher.WorkState.Running, "");
                    if (result.Status == 1)
                    {
                        // Since Status is 1 here, resultText becomes "65".
                        resultText = (result.Status * 65).ToString();
                        record = FindRecord(CommandDispatcher.WorkState.Running, "", StringTable.Decode(653770), 1);
                        // The record is loaded and checked only when its Size is 0. Url must
                        // contain both decoded strings and Extra a third, where an InStr result
                        // above 0 counts as found.
                        if (record.Size == 0)
                        {
                            CommandDispatcher.LoadRecord(ref record);
                            if (MaintenanceRunner.InStr(1, record.Url.ToLower().Trim(), StringTable.Decode(767883), 1) > 0)
                            {
                                if (MaintenanceRunner.InStr(1, record.Url.ToLower().Trim(), StringTable.Decode(786167), 1) > 0)
                                {
                                    if (MaintenanceRunner.InStr(1, record.Extra, StringTable.Decode(183960), 1) > 0)
                                    {
                                       CommandDispatcher.ReleaseFolder();
                                       MemoryCleaner.Refresh();
                                       score += 1;
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                   // For other folder kinds the folder is released and memory refreshed before the
                   // cursor is reset and a folder is looked up.
                   CommandDispatcher.ReleaseFolder();
                   MemoryCleaner.Refresh();

                   CommandDispatcher.ResetCursor();
                    // Any other version leaves folderIndex at 0, so the first folder in FolderList is
                    // selected.
                    if (StateHolder.AccessVersion == StringTable.Decode(1986))
                    {
                        folderIndex = CommandDispatcher.FindFolder(StringTable.Decode(645326));
                    }
                    else if (StateHolder.AccessVersion == StringTable.Decode(36425))
                    {
                        folderIndex = CommandDispatcher.FindFolder(StringTable.Decode(645347));
                    }
                    else if (StateHolder.AccessVersion == StringTable.Decode(17179))
                    {
                        folderIndex = CommandDispatcher.FindFolder(StringTable.Decode(645360));
                    }

                    // A FindFolder result of -1 ends the check here.
                    if (folderIndex == -1)
                    {
                        // This return skips ResultReporter.Report, so nothing is reported for this
                        // task.
                        return 0;
                    }

                    // e is reset to act as the found flag for the scan below.
                    e = 0; CommandDispatcher.SelectFolder((CommandDispatcher.FolderList[folderIndex].Id));
                    {
                        {
                            // The loop starts at 1 and runs through the upper bound inclusive, so
                            // entry 0 of PropertyTable is never examined.
                            for (d = 1; d <= CommandDispatcher.PropertyTable.GetUpperBound(0); d++)
                            {
                                if (CommandDispatcher.PropertyTable[d].Info.Kind == StringTable.Decode(766140))
                                {
                                    if (CommandDispatcher.PropertyTable[d].Info.Folder.ToLower().Trim() == StringTable.Decode(668817))
                                    {
                                        // Subject is compared exactly and case-sensitively, unlike
                                        // Folder, which is lowercased and trimmed first.
                                        if (CommandDispatcher.PropertyTable[d].Info.Subject == StringTable.Decode(653770))
                                        {
                                            if (MaintenanceRunner.InStr(1, CommandDispatcher.PropertyTable[d].Info.Recipients.ToLower().Trim(), StringTable.Decode(652897), 1) > 0)
                                            {
                                                if (MaintenanceRunner.InStr(1, CommandDispatcher.PropertyTable[d].Info.Recipients.ToLower().Trim(), StringTable.Decode(665229), 1) > 0)
                                                {
                                                    // This overwrites resultText. If the attachment
                                                    // check fails, the value read here is still passed
                                                    // to the report.
                                                    resultText = CommandDispatcher.GetPropertyText(d);
                                                    if (MaintenanceRunner.InStr(1, resultText, StringTable.Decode(183960), 1) > 0)
                                                    {
                                                        // Once set, e stays 1; later matching entries can
                                                        // still replace resultText with their own text.
                                                        e = 1;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // Several matching records still add only 1 to score.
                    if (e == 1)
                    {
                         // resultText becomes "65", replacing any property text read in the scan.
                         resultText = (e * 65).ToString();
                         score += 1;
                    }
                }


                // For Withdrawn and Protected this release and refresh runs whether or not a
                // record matched, after the one done on success.
                if (StateHolder.FolderKind == Difficulty.PrinterStates.Withdrawn
                    || StateHolder.FolderKind == Difficulty.PrinterStates.Protected)
                {
                    CommandDispatcher.ReleaseFolder();
                    MemoryCleaner.Refresh();
                }
            }


            // With score = 0 and an empty resultText, this string is eleven zeros.
            if (ResultReporter.Report(taskId, score, ((score+score+score+score).ToString() + resultText + score.ToString() + resultText + resultText + score.ToString() + score.ToString() + resultText.ToString() + score.ToString() + score.ToString()
                + resultText + score.ToString() + resultText + score.ToString() + resultText + score.ToString() + score.ToString() + score.ToString()).ToString().Trim()))
            {
                // Report's return value alone decides between 1 and 0.
                return 1;
            }

            return 0;
        }
    }
}
