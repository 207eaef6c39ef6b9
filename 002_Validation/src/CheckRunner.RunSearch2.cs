/*
 * Checks one task by searching for an item or record that matches strings from StringTable, then
 * hands a score and a packed result string to ResultReporter.Report. In Error mode it scans the
 * items of folders whose lowercased name matches either of two table strings. It compares each
 * item's subject, first To and CC display names and body against strings chosen by
 * StateHolder.AccessVersion. In Warning mode it either loads a record through QueryState,
 * FindRecord and CommandDispatcher.LoadRecord for the Withdrawn and Protected folder kinds, or
 * selects a named folder and scans CommandDispatcher.PropertyTable. A full match sets i to 1, and
 * that counter and result feed the string passed to Report.
 */
using System;
using System.Linq;

namespace Validation
{
    partial class CheckRunner
    {
        /// <summary>
        /// Returns 1 only when ResultReporter.Report returns true, and 0 otherwise. It also returns
        /// 0 early, without calling Report, when FindFolder cannot find the named folder. Any other
        /// Mode, or an AccessVersion that matches no branch, skips every check, but Report is still
        /// called with i at 0 and result empty.
        /// </summary>
        public static int RunSearch2(int taskId)
        {

            // Removing the handler before adding it keeps at most one OnPollTick subscription on
            // pollTimer however often this method runs. Without the removal, each call would add
            // another copy, and one tick would run the handler several times. Removing a handler
            // that is not subscribed does nothing.
            pollTimer.Tick -= OnPollTick;
            pollTimer.Tick += OnPollTick;

            // i is the pass counter that gets reported, and it only ever ends at 0 or 1 here.
            // check flags a property-table match. count and j are loop indices reused by several
            // branches. result starts empty and is reported as is if no branch assigns it.
            int count = 0, j, check = 0, i = 0;
            string result = "";


            CommandDispatcher.ParseResult folderState;
            folderState = default(CommandDispatcher.ParseResult);

            // record is replaced by each FindRecord call and then filled in place by
            // CommandDispatcher.LoadRecord through its ref parameter.
            CommandDispatcher.RecordInfo record;
            record = default(CommandDispatcher.RecordInfo);



            if (StateHolder.Mode == Difficulty.ExcelKind.Error)
            {
                // The search log is reset and given a single entry before the scan. Nothing else
                // in this method writes to it.
                SearchLog.Clear();
                SearchLog.Add(StringTable.Decode(765667));
                // Every folder is visited in order. Folder names are lowercased before they are
                // compared with the two table strings, so only folders with those names have their
                // items examined.
                for (count = 0; count < StateHolder.Folders.Length; count++)
                {
                    if (StateHolder.Folders[count].Name.ToLower() == StringTable.Decode(766183) || StateHolder.Folders[count].Name.ToLower() == StringTable.Decode(766196))
                    {
                        // An exception on any item, such as an item with no To or CC entry,
                        // skips that item. The scan then moves on to the next item, and i keeps
                        // whatever value it had.
                        try
                        {
                            // Items.Count() is the LINQ extension and is evaluated again on every
                            // pass of the loop.
                            for (j = 0; j < StateHolder.Folders[count].Items.Count(); j++)
                            {
                                try
                                {
                                // All three version branches test the same four fields: the
                                // lowercased subject, To[0], CC[0] and the body. The first two
                                // versions expect the same To and CC text and differ only in the
                                // expected body. The third version expects different To, CC and
                                // body text. An AccessVersion matching none of them leaves every
                                // item unmatched.
                                if (StateHolder.AccessVersion == StringTable.Decode(17179))
                                {
                                    // The && chain stops at the first failing test, so later
                                    // fields are not read once one fails. Only the subject is
                                    // lowercased. The To, CC and body checks are case-sensitive
                                    // Contains calls.
                                    if (StateHolder.Folders[count].Items[j].Subject.ToLower().Contains(StringTable.Decode(313353)) && StateHolder.Folders[count].Items[j].To[0].DisplayName.Contains(StringTable.Decode(178411)) && StateHolder.Folders[count].Items[j].CC[0].DisplayName.Contains(StringTable.Decode(141869)) && StateHolder.Folders[count].Items[j].Body.Contains(StringTable.Decode(768866)))
                                    {
                                        // A match sets i and result. This break leaves only the
                                        // item loop, and the check on i below is what stops the
                                        // folder loop.
                                        i = 1;
                                        result = StringTable.Decode(359756);
                                        break;
                                    }
                                }
                                else if (StateHolder.AccessVersion == StringTable.Decode(36425))
                                {
                                    if (StateHolder.Folders[count].Items[j].Subject.ToLower().Contains(StringTable.Decode(313353)) && StateHolder.Folders[count].Items[j].To[0].DisplayName.Contains(StringTable.Decode(178411)) && StateHolder.Folders[count].Items[j].CC[0].DisplayName.Contains(StringTable.Decode(141869)) && StateHolder.Folders[count].Items[j].Body.Contains(StringTable.Decode(768887)))
                                    {
                                        i = 1;
                                        result = StringTable.Decode(359756);
                                        break;
                                    }
                                }
                                else if (StateHolder.AccessVersion == StringTable.Decode(1986))
                                {
                                    // These nested ifs behave like the && chains above, checking
                                    // subject, To, CC and body in that order.
                                    if (StateHolder.Folders[count].Items[j].Subject.ToLower().Contains(StringTable.Decode(313353)))
                                    {
                                        if (StateHolder.Folders[count].Items[j].To[0].DisplayName.Contains(StringTable.Decode(178466)))
                                        {
                                            if (StateHolder.Folders[count].Items[j].CC[0].DisplayName.Contains(StringTable.Decode(206738)))
                                            {
                                                if (StateHolder.Folders[count].Items[j].Body.Contains(StringTable.Decode(768908)))
                                                {
                                                    i = 1;
                                                    result = StringTable.Decode(359756);
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                }

                                }
                                catch
                                {
                                }
                            }

                            // Once a match is found, later folders are not scanned, so the first
                            // matching item decides the result.
                            if (i == 1)
                            {
                                break;
                            }
                        }
                        catch (Exception e)
                        {

                        }
                    }
                }


            }
            else if (StateHolder.Mode == Difficulty.ExcelKind.Warning)
            {

                // Each AccessVersion branch below has the same shape: a record path for the
                // Withdrawn and Protected kinds and a property-table path for every other kind.
                // The branches differ only in the expected strings and in the folder name looked
                // up.
                if (StateHolder.AccessVersion == StringTable.Decode(1986))
                {
                    // Withdrawn and Protected go through QueryState and FindRecord. Every other
                    // folder kind is checked through the property table of a named folder instead.
                    if (StateHolder.FolderKind == Difficulty.PrinterStates.Withdrawn || StateHolder.FolderKind == Difficulty.PrinterStates.Protected)
                    {
                        // Only a Status of exactly 1 continues the record checks. Any other status
                        // leaves i at 0 and result empty.
                        folderState = QueryState(CommandDispatcher.WorkState.Running, StringTable.Decode(255681));
                        if (folderState.Status == 1)
                        {
                            // With Status 1, result becomes "27", which is 1 * 27, before any
                            // record field is checked. A later field mismatch therefore still
                            // reports "27" with i at 0.
                            result = (folderState.Status * 27).ToString();
                            // The first lookup uses one key. If its Size is nonzero, a second
                            // lookup with another key replaces record. The field checks run only
                            // when the record left at the end has Size 0.
                            record = FindRecord(CommandDispatcher.WorkState.Running, StringTable.Decode(255681), StringTable.Decode(313353), 1);
                            if (record.Size != 0)
                            {
                                record = FindRecord(CommandDispatcher.WorkState.Running, StringTable.Decode(255681), StringTable.Decode(36447), 1);
                            }
                            if (record.Size == 0)
                            {
                                CommandDispatcher.LoadRecord(ref record);
                                // Each test requires MaintenanceRunner.InStr, called with start 1
                                // and mode 1, to return a positive position. Url and Token are
                                // each checked twice: once as stored and once lowercased and
                                // trimmed. Category must then equal the same string passed to
                                // QueryState.
                                if (MaintenanceRunner.InStr(1, record.Extra, StringTable.Decode(665305), 1) > 0)
                                {
                                    if (MaintenanceRunner.InStr(1, record.Url, StringTable.Decode(665264), 1) > 0)
                                    {
                                        if (MaintenanceRunner.InStr(1, record.Url.ToLower().Trim(), StringTable.Decode(765985), 1) > 0)
                                        {
                                            if (MaintenanceRunner.InStr(1, record.Token, StringTable.Decode(665437), 1) > 0)
                                            {
                                                if (MaintenanceRunner.InStr(1, record.Token.ToLower().Trim(), StringTable.Decode(765850), 1) > 0)
                                                {
                                                    if (record.Category == StringTable.Decode(255681))
                                                    {
                                                        // On a full match the folder is released and
                                                        // MemoryCleaner refreshed before i is counted. The
                                                        // release after the mode checks then runs a second
                                                        // time for these kinds.
                                                        CommandDispatcher.ReleaseFolder();
                                                        MemoryCleaner.Refresh();
                                                        i++;
                                                    }

                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // For every other folder kind, the folder is released, memory refreshed
                        // and the cursor reset before the lookup by name. FindFolder returning -1
                        // makes the method return 0 at once, with no report.
                        CommandDispatcher.ReleaseFolder();
                        MemoryCleaner.Refresh();
                        CommandDispatcher.ResetCursor();
                        int folderIndex = CommandDispatcher.FindFolder(StringTable.Decode(645326));
                        if (folderIndex == -1)
                        {
                            return 0;
                        }
                        // The folder is selected by the Id stored at the found index in
                        // FolderList, and PropertyTable is read straight after.
                        CommandDispatcher.SelectFolder(CommandDispatcher.FolderList[folderIndex].Id);
                        // The loop starts at 1 and runs to GetUpperBound(0) inclusive, so the
                        // entry at index 0 is never examined.
                        for (j = 1; j <= CommandDispatcher.PropertyTable.GetUpperBound(0); j++)
                        {
                            if (CommandDispatcher.PropertyTable[j].Info.Kind == StringTable.Decode(766140))
                            {
                                if (CommandDispatcher.PropertyTable[j].Info.Name.ToLower().Trim() == StringTable.Decode(668817))
                                {
                                    if (CommandDispatcher.PropertyTable[j].Info.Value == StringTable.Decode(313353))
                                    {
                                        if (CommandDispatcher.PropertyTable[j].Info.Target == StringTable.Decode(665264))
                                        {
                                            // result is overwritten by each row that passes the
                                            // four field tests, even if its text then fails the
                                            // InStr checks. Without a match, the last such text is
                                            // what gets reported.
                                            result = CommandDispatcher.GetPropertyText(j);
                                            if (MaintenanceRunner.InStr(1, result, StringTable.Decode(768925), 1) > 0)
                                            {
                                                if (MaintenanceRunner.InStr(1, result, StringTable.Decode(769036), 1) > 0)
                                                {
                                                    if (MaintenanceRunner.InStr(1, result, StringTable.Decode(665305), 1) > 0)
                                                    {
                                                        // Once set, check is never cleared, but later
                                                        // passing rows can still overwrite result. The block
                                                        // after the loop then replaces result with "27".
                                                        check = 1;
                                                    }
                                                }
                                            }

                                        }
                                    }
                                }
                            }


                        }

                        // check is 0 or 1, so a match gives result "27" and i equal to 1.
                        if (check == 1)
                        {
                            result = (check * 27).ToString();
                            i++;
                        }
                    }
                }
                else if (StateHolder.AccessVersion == StringTable.Decode(36425))
                {

                    // This branch has the same flow as the one above. Its Extra, Url and Token
                    // strings differ, while the Url and Token lowercase tests and the Category
                    // test are the same.
                    if (StateHolder.FolderKind == Difficulty.PrinterStates.Protected || StateHolder.FolderKind == Difficulty.PrinterStates.Withdrawn)
                    {
                        folderState = QueryState(CommandDispatcher.WorkState.Running, StringTable.Decode(255681));
                        if (folderState.Status == 1)
                        {
                            result = (folderState.Status * 27).ToString();
                            record = FindRecord(CommandDispatcher.WorkState.Running, StringTable.Decode(255681), StringTable.Decode(313353), 1);
                            if (record.Size != 0)
                            {
                                record = FindRecord(CommandDispatcher.WorkState.Running, StringTable.Decode(255681), StringTable.Decode(36447), 1);
                            }
                            if (record.Size == 0)
                            {
                                CommandDispatcher.LoadRecord(ref record);
                                if (MaintenanceRunner.InStr(1, record.Extra, StringTable.Decode(665400), 1) > 0)
                                {
                                    if (MaintenanceRunner.InStr(1, record.Url, StringTable.Decode(651369), 1) > 0)
                                    {
                                        if (MaintenanceRunner.InStr(1, record.Url.ToLower().Trim(), StringTable.Decode(765985), 1) > 0)
                                        {
                                            if (MaintenanceRunner.InStr(1, record.Token, StringTable.Decode(441051), 1) > 0)
                                            {
                                                if (MaintenanceRunner.InStr(1, record.Token.ToLower().Trim(), StringTable.Decode(765850), 1) > 0)
                                                {
                                                    if (record.Category == StringTable.Decode(255681))
                                                    {
                                                        CommandDispatcher.ReleaseFolder();
                                                        MemoryCleaner.Refresh();
                                                        i++;
                                                    }
                                                }
                                            }
                                        }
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
                        // This branch looks up a different folder name than the other two
                        // property-table paths.
                        int folderIndex = CommandDispatcher.FindFolder(StringTable.Decode(645347));
                        if (folderIndex == -1)
                        {
                            return 0;
                        }
                        CommandDispatcher.SelectFolder(CommandDispatcher.FolderList[folderIndex].Id);
                        for (j = 1; j <= CommandDispatcher.PropertyTable.GetUpperBound(0); j++)
                        {
                            if (CommandDispatcher.PropertyTable[j].Info.Kind == StringTable.Decode(766140))
                            {
                                if (CommandDispatcher.PropertyTable[j].Info.Name.ToLower().Trim() == StringTable.Decode(668817))
                                {
                                    // This branch expects the property Value to equal the second
                                    // FindRecord key, where the other two branches expect the
                                    // first key.
                                    if (CommandDispatcher.PropertyTable[j].Info.Value == StringTable.Decode(36447))
                                    {
                                        if (CommandDispatcher.PropertyTable[j].Info.Target == StringTable.Decode(651369))
                                        {
                                            result = CommandDispatcher.GetPropertyText(j);
                                            if (MaintenanceRunner.InStr(1, result, StringTable.Decode(769133), 1) > 0)
                                            {
                                                if (MaintenanceRunner.InStr(1, result, StringTable.Decode(769244), 1) > 0)
                                                {
                                                    if (MaintenanceRunner.InStr(1, result, StringTable.Decode(665400), 1) > 0)
                                                    {
                                                        check = 1;
                                                    }
                                                }
                                            }

                                        }
                                    }
                                }
                            }


                        }

                        if (check == 1)
                        {
                            result = (check * 27).ToString();
                            i++;
                        }
                    }
                }
                else if (StateHolder.AccessVersion == StringTable.Decode(17179))
                {
                    // In this branch the Extra string checked on the record is also the third
                    // string required in the property text.
                    if (StateHolder.FolderKind == Difficulty.PrinterStates.Protected || StateHolder.FolderKind == Difficulty.PrinterStates.Withdrawn)
                    {
                        folderState = QueryState(CommandDispatcher.WorkState.Running, StringTable.Decode(255681));
                        if (folderState.Status == 1)
                        {
                            result = (folderState.Status * 27).ToString();
                            record = FindRecord(CommandDispatcher.WorkState.Running, StringTable.Decode(255681), StringTable.Decode(313353), 1);
                            if (record.Size != 0)
                            {
                                record = FindRecord(CommandDispatcher.WorkState.Running, StringTable.Decode(255681), StringTable.Decode(36447), 1);
                            }
                            if (record.Size == 0)
                            {
                                CommandDispatcher.LoadRecord(ref record);
                                if (MaintenanceRunner.InStr(1, record.Extra, StringTable.Decode(769341), 1) > 0)
                                {
                                    if (MaintenanceRunner.InStr(1, record.Url, StringTable.Decode(651369), 1) > 0)
                                    {
                                        if (MaintenanceRunner.InStr(1, record.Url.ToLower().Trim(), StringTable.Decode(765985), 1) > 0)
                                        {
                                            if (MaintenanceRunner.InStr(1, record.Token, StringTable.Decode(441051), 1) > 0)
                                            {
                                                if (MaintenanceRunner.InStr(1, record.Token.ToLower().Trim(), StringTable.Decode(765850), 1) > 0)
                                                {
                                                    if (record.Category == StringTable.Decode(255681))
                                                    {
                                                        CommandDispatcher.ReleaseFolder();
                                                        MemoryCleaner.Refresh();
                                                        i++;
                                                    }
                                                }
                                            }
                                        }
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
                        int folderIndex = CommandDispatcher.FindFolder(StringTable.Decode(645360));
                        if (folderIndex == -1)
                        {
                            return 0;
                        }
                        CommandDispatcher.SelectFolder(CommandDispatcher.FolderList[folderIndex].Id);
                        for (j = 1; j <= CommandDispatcher.PropertyTable.GetUpperBound(0); j++)
                        {
                            if (CommandDispatcher.PropertyTable[j].Info.Kind == StringTable.Decode(766140))
                            {
                                if (CommandDispatcher.PropertyTable[j].Info.Name.ToLower().Trim() == StringTable.Decode(668817))
                                {
                                    // Only this branch lowercases Value before comparing it, so a
                                    // difference in case alone does not fail the row here.
                                    if (CommandDispatcher.PropertyTable[j].Info.Value.ToLower() == StringTable.Decode(313353))
                                    {
                                        if (CommandDispatcher.PropertyTable[j].Info.Target == StringTable.Decode(651369))
                                        {
                                            result = CommandDispatcher.GetPropertyText(j);
                                            if (MaintenanceRunner.InStr(1, result, StringTable.Decode(769133), 1) > 0)
                                            {
                                                if (MaintenanceRunner.InStr(1, result, StringTable.Decode(769244), 1) > 0)
                                                {
                                                    if (MaintenanceRunner.InStr(1, result, StringTable.Decode(769341), 1) > 0)
                                                    {
                                                        check = 1;
                                                    }
                                                }
                                            }

                                        }
                                    }
                                }
                            }


                        }

                        if (check == 1)
                        {
                            result = (check * 27).ToString();
                            i++;
                        }
                    }
                }

            }


            // This runs after every mode and whatever the outcome. The Withdrawn and Protected
            // kinds get their folder released and memory refreshed even when no check ran or
            // nothing matched.
            if (StateHolder.FolderKind == Difficulty.PrinterStates.Withdrawn || StateHolder.FolderKind == Difficulty.PrinterStates.Protected)
            {
                CommandDispatcher.ReleaseFolder();
                MemoryCleaner.Refresh();
            }




            // The report string is 4 * i, followed by result and i in a fixed pattern, then
            // trimmed. For example, i = 1 and result "27" give "427127127112711127111271". With i
            // = 0 and result empty, it is twelve zeros. Trim removes only leading and trailing
            // whitespace, which could come from property text left in result.
            if (ResultReporter.Report(taskId, i, ((i + i + i + i).ToString() + result + i.ToString() + result + i.ToString() + result + i.ToString() + i.ToString() + result + i.ToString() + i.ToString() + i.ToString() + result + i.ToString() + i.ToString() + i.ToString() + result + i.ToString()).ToString().Trim()))
            {
                // The method's return value depends only on whether Report returns true, not on i
                // directly.
                return 1;
            }
            return 0;



        }





    }

}
