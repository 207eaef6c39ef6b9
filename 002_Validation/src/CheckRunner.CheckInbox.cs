/*
 * Decides whether an inbox task was done and reports the outcome through ResultReporter, returning
 * 1 when the report call returns true and 0 otherwise. StateHolder.Mode picks the path. In Error
 * mode it scans StateHolder.Folders for a folder with a given name and looks for a read item whose
 * subject holds a version-specific token. In Warning mode it either looks up a record through
 * QueryState and FindRecord, or selects a folder through CommandDispatcher and counts matching
 * PropertyTable entries. StateHolder.AccessVersion picks the decoded token and folder name each
 * path uses, and every ReleaseFolder call is followed by MemoryCleaner.Refresh.
 */
using System;
using System.Windows;
using Application = System.Windows.Application;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Linq;

namespace Validation
{
    partial class CheckRunner
    {
        public static int CheckInbox(int taskId)
        {
            // Removing the handler before adding it keeps OnPollTick attached once however often
            // this method runs, since removing a handler that is not attached does nothing.
            pollTimer.Tick -= new EventHandler(OnPollTick);
            pollTimer.Tick += new EventHandler(OnPollTick);
            int i;
            int j;
            // Stays 0 for any Mode other than the two handled below, so such calls report a count
            // of 0.
            int count = 0;
            int slot;
            CommandDispatcher.RecordInfo record = new CommandDispatcher.RecordInfo();
            if (StateHolder.Mode == Difficulty.ExcelKind.Error)
            {
                // The log is cleared first so it holds only this run's entries, starting with the
                // decoded entry added next.
                SearchLog.Clear();
                SearchLog.Add(StringTable.Decode(765667));
                for (i = 0; i < StateHolder.Folders.Length; i++)
                {
                    // Only the stored folder name is lowercased before the comparison, so case
                    // differences in it do not matter; the decoded value is compared as it is.
                    if (StateHolder.Folders[i].Name.ToLower() == StringTable.Decode(766362))
                    {
                        // An exception while reading this folder's items is swallowed; the count
                        // keeps whatever it had and the next item is tried.
                        try
                        {
                            j = 0;
                            // Items.Count() is evaluated again on every pass, so the bound follows
                            // the current number of items.
                            while (j < StateHolder.Folders[i].Items.Count())
                            {
                                try
                                {
                                // Each version branch needs both a subject containing its token
                                // and IsRead true; the first such item sets count to 1 and stops
                                // the scan. If AccessVersion matches none of the three, nothing is
                                // tested and the loop just moves on.
                                if (StateHolder.AccessVersion == StringTable.Decode(17179))
                                {
                                    // A non-matching item increments j itself and continues,
                                    // skipping the increment at the bottom, so each item is still
                                    // visited once.
                                    if (!StateHolder.Folders[i].Items[j].Subject.Contains(StringTable.Decode(765958)) || !StateHolder.Folders[i].Items[j].IsRead) { j++; continue; }
                                    count = 1;
                                    break;
                                }
                                else if (StateHolder.AccessVersion == StringTable.Decode(36425))
                                {
                                    if (!StateHolder.Folders[i].Items[j].Subject.Contains(StringTable.Decode(271280)) || !StateHolder.Folders[i].Items[j].IsRead) { j++; continue; }
                                    count = 1;
                                    break;
                                }
                                else if (StateHolder.AccessVersion == StringTable.Decode(1986))
                                {
                                    if (StateHolder.Folders[i].Items[j].Subject.Contains(StringTable.Decode(271239)) && StateHolder.Folders[i].Items[j].IsRead)
                                    {
                                        count = 1;
                                        break;
                                    }
                                    else { j++; continue; }
                                }
                                }
                                catch
                                {
                                }
                                // Reached only when the try body threw or no version branch
                                // matched; it moves past a failing item instead of retrying it
                                // endlessly.
                                j++;
                            }
                            // A hit in one folder ends the folder loop; without one, any later
                            // folder with the same name is scanned too.
                            if (count == 1) { break; }
                        }
                        catch { }
                    }
                }
            }
            else if (StateHolder.Mode == Difficulty.ExcelKind.Warning)
            {
                if (StateHolder.AccessVersion == StringTable.Decode(1986))
                {
                    // Withdrawn and Protected folder kinds are checked through a work-state record
                    // instead of the property table.
                    if (StateHolder.FolderKind == Difficulty.PrinterStates.Withdrawn || StateHolder.FolderKind == Difficulty.PrinterStates.Protected)
                    {
                        // The record lookup runs only when QueryState for Started reports Size 0.
                        if (QueryState(CommandDispatcher.WorkState.Started, "").Size == 0)
                        {
                            record = FindRecord(CommandDispatcher.WorkState.Started, "", StringTable.Decode(271239), 1);
                            // Success needs both Size 0 and Id 1 on the record found for this
                            // version's token; count then becomes 1 and the folder state is
                            // released.
                            if (record.Size == 0 && record.Id == 1)
                            {
                                CommandDispatcher.ReleaseFolder();
                                MemoryCleaner.Refresh();
                                count = count + 1;
                            }
                        }
                    }
                    else
                    {

                        //Mail 제어 변수 리셋
                        CommandDispatcher.ReleaseFolder();
                        MemoryCleaner.Refresh();
                        // These calls run before FindFolder, so the search starts after the folder
                        // state was dropped and the cursor reset.
                        CommandDispatcher.ResetCursor();

                        slot = CommandDispatcher.FindFolder(StringTable.Decode(765766));

                        // A missing folder returns 0 at once without calling
                        // ResultReporter.Report, so nothing is reported on this path.
                        if (slot == -1)
                        {
                            return 0;
                        }
                        j = 0;

                        // The loop below reads PropertyTable right after this selection.
                        CommandDispatcher.SelectFolder(CommandDispatcher.FolderList[slot].Id);

                        // Starts at index 1 and runs through GetUpperBound(0) inclusive, so
                        // element 0 is never examined; a table of length 1 gives no passes.
                        for (i = 1; i <= CommandDispatcher.PropertyTable.GetUpperBound(0); i++)
                        {
                            if (CommandDispatcher.PropertyTable[i].Info.Kind == StringTable.Decode(651369))
                            {
                                if (CommandDispatcher.PropertyTable[i].Info.Name.ToLower().Trim() == StringTable.Decode(645517))
                                {
                                    if (CommandDispatcher.PropertyTable[i].Info.Target == StringTable.Decode(271239))
                                    {
                                        // Name is lowercased and trimmed before its comparison and
                                        // Value likewise before the substring test, with a
                                        // positive InStr result taken as found. Entries already
                                        // marked Handled are skipped, and each match adds one, so
                                        // several entries can push the count above 1.
                                        if (MaintenanceRunner.InStr(1, CommandDispatcher.PropertyTable[i].Info.Value.ToLower().Trim(), StringTable.Decode(651102), 1) > 0
                                            && !CommandDispatcher.PropertyTable[i].Handled)
                                        {
                                            count = count + 1;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                else if (StateHolder.AccessVersion == StringTable.Decode(36425))
                {
                    if (StateHolder.FolderKind == Difficulty.PrinterStates.Withdrawn || StateHolder.FolderKind == Difficulty.PrinterStates.Protected)
                    {
                        if (QueryState(CommandDispatcher.WorkState.Started, "").Size == 0)
                        {
                            record = FindRecord(CommandDispatcher.WorkState.Started, "", StringTable.Decode(271280), 1);
                            if (record.Size == 0 && record.Id == 1)
                            {
                                CommandDispatcher.ReleaseFolder();
                                MemoryCleaner.Refresh();
                                count = count + 1;
                            }
                        }
                    }
                    else
                    {

                        //Mail 제어 변수 리셋
                        CommandDispatcher.ReleaseFolder();
                        MemoryCleaner.Refresh();
                        CommandDispatcher.ResetCursor();

                        slot = CommandDispatcher.FindFolder(StringTable.Decode(765789));

                        if (slot == -1)
                        {
                            return 0;
                        }
                        j = 0;

                        CommandDispatcher.SelectFolder(CommandDispatcher.FolderList[slot].Id);

                        i = 1;
                        // Same filter as the first version branch, using this version's folder
                        // name and target token.
                        while(i <= CommandDispatcher.PropertyTable.GetUpperBound(0))
                        {
                            if(CommandDispatcher.PropertyTable[i].Info.Kind == StringTable.Decode(651369))
                            {
                                if(CommandDispatcher.PropertyTable[i].Info.Name.ToLower().Trim() == StringTable.Decode(645517))
                                {
                                    if(CommandDispatcher.PropertyTable[i].Info.Target == StringTable.Decode(271280))
                                    {
                                        if(MaintenanceRunner.InStr(1, CommandDispatcher.PropertyTable[i].Info.Value.ToLower().Trim(), StringTable.Decode(651102), 1) > 0
                                            && !CommandDispatcher.PropertyTable[i].Handled)
                                        {
                                           count = count + 1;
                                        }
                                    }
                                }
                            }
                            i++;
                        }
                    }
                }
                else if (StateHolder.AccessVersion == StringTable.Decode(17179))
                {
                    if (StateHolder.FolderKind == Difficulty.PrinterStates.Withdrawn || StateHolder.FolderKind == Difficulty.PrinterStates.Protected)
                    {
                        if (QueryState(CommandDispatcher.WorkState.Started, "").Size == 0)
                        {
                            record = FindRecord(CommandDispatcher.WorkState.Started, "", StringTable.Decode(765958), 1);
                            if (record.Size == 0 && record.Id == 1)
                            {
                                CommandDispatcher.ReleaseFolder();
                                MemoryCleaner.Refresh();
                                count = count + 1;
                            }
                        }
                    }
                    else
                    {

                        //Mail 제어 변수 리셋
                        CommandDispatcher.ReleaseFolder();
                        MemoryCleaner.Refresh();
                        CommandDispatcher.ResetCursor();

                        slot = CommandDispatcher.FindFolder(StringTable.Decode(765800));

                        if (slot == -1)
                        {
                            return 0;
                        }
                        j = 0;

                        CommandDispatcher.SelectFolder(CommandDispatcher.FolderList[slot].Id);

                        i = 1;
                        while(i <= CommandDispatcher.PropertyTable.GetUpperBound(0))
                        {
                            if(CommandDispatcher.PropertyTable[i].Info.Kind == StringTable.Decode(651369))
                            {
                                if(CommandDispatcher.PropertyTable[i].Info.Name.ToLower().Trim() == StringTable.Decode(645517))
                                {
                                    if(CommandDispatcher.PropertyTable[i].Info.Target == StringTable.Decode(765958))
                                    {
                                        // Unlike the other two branches, Value is passed without
                                        // ToLower or Trim and searched for a different token, so
                                        // whether case matters here rests on InStr's last
                                        // argument.
                                        if(MaintenanceRunner.InStr(1, CommandDispatcher.PropertyTable[i].Info.Value, StringTable.Decode(680721), 1) > 0
                                            && !CommandDispatcher.PropertyTable[i].Handled)
                                        {
                                            count = count + 1;
                                        }
                                    }
                                }
                            }
                            i++;
                        }
                    }
                }
                // Runs after every Warning-mode version branch, including when AccessVersion
                // matched none of them. A Protected folder kind therefore always ends with a
                // release and refresh, even right after the one in the record branch.
                if (StateHolder.FolderKind == Difficulty.PrinterStates.Protected)
                {
                    CommandDispatcher.ReleaseFolder();
                    MemoryCleaner.Refresh();
                }
            }

            // The second argument is the count and the third is ten times the count as text, so a
            // count of 2 sends "20". Report's boolean result becomes the return value 1 or 0.
            if (ResultReporter.Report(taskId, count, (count + count + count + count + count + count + count + count + count + count).ToString().Trim())) { return 1; }
            else { return 0; }
        }
    }
}
