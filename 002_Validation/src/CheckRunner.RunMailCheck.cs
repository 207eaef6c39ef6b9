using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
namespace Validation
{
    internal partial class CheckRunner
    {
        /// <summary>
        /// Returns 1 only when ResultReporter.Report accepts the result; score is what is passed to
        /// it, either 0 or 1.
        /// </summary>
        public static int RunMailCheck(int taskId)
        {
            pollTimer.Tick -= OnPollTick;
            pollTimer.Tick += OnPollTick;
            int d = 0;
            int e = 0;
            int score = 0;
            int folderIndex = 0;
            string resultText = "";
            CommandDispatcher.ParseResult folderState = default(CommandDispatcher.ParseResult);
            CommandDispatcher.RecordInfo record = default(CommandDispatcher.RecordInfo);
            // Any other Mode skips both checks, so score = 0 and resultText = "" are still reported.
            if (StateHolder.Mode == Difficulty.ExcelKind.Error)
            {
                SearchLog.Add(StringTable.Decode(765667));
                d = 0;
                for (; d < StateHolder.Folders.Length; d++)
                {
                    if (StateHolder.Folders[d].Name.ToLower() == StringTable.Decode(766082))
                    {
                        e = 0;
                        for (; e < StateHolder.Folders[d].Items.Length; e++)
                        {
                            try
                            {
                            if (StateHolder.Folders[d].Items[e].Subject.Contains(StringTable.Decode(653770)))
                            {
                                // Only the first recipient is compared. A message with no entry in
                                // To throws here and is skipped.
                                if (StateHolder.Folders[d].Items[e].To[0].Address.ToLower().Trim() == StringTable.Decode(652897))
                                {
                                    if (StateHolder.Folders[d].Items[e].Body.Contains(StringTable.Decode(183960)))
                                    {
                                        score = 1;
                                        // On a match, resultText holds the number of messages in that
                                        // folder.
                                        resultText = StateHolder.Folders[d].Items.Length.ToString();
                                        // This leaves only the message loop; the break below then
                                        // ends the folder loop, so only the first folder whose
                                        // name matches is searched.
                                        break;
                                    }
                                }
                            }
                            }
                            catch
                            {
                            }
                        }
                        break;
                    }
                }
                SearchLog.Clear();
            }
            else if (StateHolder.Mode == Difficulty.ExcelKind.Warning)
            {
                if (StateHolder.FolderKind == Difficulty.PrinterStates.Withdrawn || StateHolder.FolderKind == Difficulty.PrinterStates.Protected)
                {
                    folderState = QueryState(CommandDispatcher.WorkState.Completed, "");
                    if (folderState.Status == 3)
                    {
                        resultText = folderState.Status.ToString();
                        record = FindRecord(CommandDispatcher.WorkState.Completed, "", StringTable.Decode(653770), 1);
                        if (record.Size == 0)
                        {
                            CommandDispatcher.LoadRecord(ref record);
                            // The recipient matches either as the raw Url or as the cleaned Url
                            // wrapped in double quotes, compared case-insensitively.
                            if (record.Url.ToLower().Trim() == StringTable.Decode(767883) || MaintenanceRunner.CleanText(record.Url, false).ToLower().ToLower().Trim() == (MaintenanceRunner.Chr(34) + StringTable.Decode(652897) + '"'.ToString()).ToLower())
                            {
                                if (MaintenanceRunner.InStr(1, record.Extra, StringTable.Decode(183960), 1) > 0)
                                {
                                    CommandDispatcher.ReleaseFolder();
                                    MemoryCleaner.Refresh();
                                    score++;
                                }
                            }
                        }
                    }
                }
                else
                {
                    CommandDispatcher.ReleaseFolder();
                    MemoryCleaner.Refresh();
                    CommandDispatcher.ResetCursor();
                    // When AccessVersion matches none of these, folderIndex stays 0 and the folder at index
                    // 0 is used.
                    if (StateHolder.AccessVersion == StringTable.Decode(1986))
                    {
                        folderIndex = CommandDispatcher.FindFolder(StringTable.Decode(766123));
                    }
                    else if (StateHolder.AccessVersion == StringTable.Decode(36425))
                    {
                        folderIndex = CommandDispatcher.FindFolder(StringTable.Decode(766153));
                    }
                    else if (StateHolder.AccessVersion == StringTable.Decode(17179))
                    {
                        folderIndex = CommandDispatcher.FindFolder(StringTable.Decode(766166));
                    }
                    // -1 means the folder was not found, and the method returns without reporting
                    // anything.
                    if (folderIndex == -1) return 0;
                    e = 0;
                    CommandDispatcher.SelectFolder(CommandDispatcher.FolderList[folderIndex].Id);
                    // Index 0 of PropertyTable is skipped, and the upper bound is included.
                    for (d = 1; d <= CommandDispatcher.PropertyTable.GetUpperBound(0); d++)
                    {
                        if (CommandDispatcher.PropertyTable[d].Info.Kind == StringTable.Decode(766140))
                        {
                            if (CommandDispatcher.PropertyTable[d].Info.Name.ToLower().Trim() == StringTable.Decode(668817) && CommandDispatcher.PropertyTable[d].Info.Caption == StringTable.Decode(653770))
                            {
                                if (CommandDispatcher.PropertyTable[d].Info.Value.ToLower().Trim() == StringTable.Decode(652897))
                                {
                                    // resultText is overwritten for every property that matches. If none
                                    // contains the body text, the last one still goes into the
                                    // report string.
                                    resultText = CommandDispatcher.GetPropertyText(d);
                                    if (MaintenanceRunner.InStr(1, resultText, StringTable.Decode(183960), 1) > 0)
                                    {
                                        e = 1;
                                    }
                                }
                            }
                        }
                    }
                    if (e == 1)
                    {
                        resultText = (e * 3).ToString();
                        score++;
                    }
                }
                if (StateHolder.FolderKind == Difficulty.PrinterStates.Withdrawn ||
                StateHolder.FolderKind == Difficulty.PrinterStates.Protected)
                {
                    CommandDispatcher.ReleaseFolder();
                    MemoryCleaner.Refresh();
                }
            }
            // For score = 1 and resultText = "3" this gives "23111313113111313111". For score = 0 and resultText = "" it
            // gives fourteen zeros.
            if (ResultReporter.Report(taskId, score, ((score + score).ToString() + resultText + score.ToString() + score.ToString() + score.ToString() + resultText + score.ToString() + resultText.ToString() + score.ToString() + score.ToString() + resultText + score.ToString() + score.ToString() + score.ToString() + resultText + score.ToString() + resultText + score.ToString() + score.ToString() + score.ToString()).ToString().Trim()))
            {
                return 1;
            }
            return 0;
        }
    }
}
