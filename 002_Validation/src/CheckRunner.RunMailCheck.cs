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
        /// Returns 1 only when ResultReporter.Report accepts the result; k is the score passed to
        /// it, either 0 or 1.
        /// </summary>
        public static int RunMailCheck(int taskId)
        {
            pollTimer.Tick -= OnPollTick;
            pollTimer.Tick += OnPollTick;
            int d = 0;
            int e = 0;
            int k = 0;
            int q = 0;
            string s = "";
            CommandDispatcher.ParseResult v = default(CommandDispatcher.ParseResult);
            CommandDispatcher.RecordInfo x = default(CommandDispatcher.RecordInfo);
            // Any other Mode skips both checks, so k = 0 and s = "" are still reported.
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
                                        k = 1;
                                        // On a match, s holds the number of messages in that
                                        // folder.
                                        s = StateHolder.Folders[d].Items.Length.ToString();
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
                    v = QueryState(CommandDispatcher.WorkState.Completed, "");
                    if (v.Status == 3)
                    {
                        s = v.Status.ToString();
                        x = FindRecord(CommandDispatcher.WorkState.Completed, "", StringTable.Decode(653770), 1);
                        if (x.Size == 0)
                        {
                            CommandDispatcher.LoadRecord(ref x);
                            // The recipient matches either as the raw Url or as the cleaned Url
                            // wrapped in double quotes, compared case-insensitively.
                            if (x.Url.ToLower().Trim() == StringTable.Decode(767883) || MaintenanceRunner.CleanText(x.Url, false).ToLower().ToLower().Trim() == (MaintenanceRunner.Chr(34) + StringTable.Decode(652897) + '"'.ToString()).ToLower())
                            {
                                if (MaintenanceRunner.InStr(1, x.Extra, StringTable.Decode(183960), 1) > 0)
                                {
                                    CommandDispatcher.ReleaseFolder();
                                    MemoryCleaner.Refresh();
                                    k++;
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
                    // When AccessVersion matches none of these, q stays 0 and the folder at index
                    // 0 is used.
                    if (StateHolder.AccessVersion == StringTable.Decode(1986))
                    {
                        q = CommandDispatcher.FindFolder(StringTable.Decode(766123));
                    }
                    else if (StateHolder.AccessVersion == StringTable.Decode(36425))
                    {
                        q = CommandDispatcher.FindFolder(StringTable.Decode(766153));
                    }
                    else if (StateHolder.AccessVersion == StringTable.Decode(17179))
                    {
                        q = CommandDispatcher.FindFolder(StringTable.Decode(766166));
                    }
                    // -1 means the folder was not found, and the method returns without reporting
                    // anything.
                    if (q == -1) return 0;
                    e = 0;
                    CommandDispatcher.SelectFolder(CommandDispatcher.FolderList[q].Id);
                    // Index 0 of PropertyTable is skipped, and the upper bound is included.
                    for (d = 1; d <= CommandDispatcher.PropertyTable.GetUpperBound(0); d++)
                    {
                        if (CommandDispatcher.PropertyTable[d].Info.Kind == StringTable.Decode(766140))
                        {
                            if (CommandDispatcher.PropertyTable[d].Info.Name.ToLower().Trim() == StringTable.Decode(668817) && CommandDispatcher.PropertyTable[d].Info.Caption == StringTable.Decode(653770))
                            {
                                if (CommandDispatcher.PropertyTable[d].Info.Value.ToLower().Trim() == StringTable.Decode(652897))
                                {
                                    // s is overwritten for every property that matches. If none
                                    // contains the body text, the last one still goes into the
                                    // report string.
                                    s = CommandDispatcher.GetPropertyText(d);
                                    if (MaintenanceRunner.InStr(1, s, StringTable.Decode(183960), 1) > 0)
                                    {
                                        e = 1;
                                    }
                                }
                            }
                        }
                    }
                    if (e == 1)
                    {
                        s = (e * 3).ToString();
                        k++;
                    }
                }
                if (StateHolder.FolderKind == Difficulty.PrinterStates.Withdrawn ||
                StateHolder.FolderKind == Difficulty.PrinterStates.Protected)
                {
                    CommandDispatcher.ReleaseFolder();
                    MemoryCleaner.Refresh();
                }
            }
            // For k = 1 and s = "3" this gives "23111313113111313111". For k = 0 and s = "" it
            // gives fourteen zeros.
            if (ResultReporter.Report(taskId, k, ((k + k).ToString() + s + k.ToString() + k.ToString() + k.ToString() + s + k.ToString() + s.ToString() + k.ToString() + k.ToString() + s + k.ToString() + k.ToString() + k.ToString() + s + k.ToString() + s + k.ToString() + k.ToString() + k.ToString()).ToString().Trim()))
            {
                return 1;
            }
            return 0;
        }
    }
}
