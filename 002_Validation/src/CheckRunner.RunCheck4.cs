using System;
using System.Linq;

namespace Validation
{
    internal partial class CheckRunner
    {
        /// <summary>
        /// Scores one practice task and hands the score to ResultReporter.Report. It returns 1 only
        /// when Report returns true and 0 otherwise. Score is never above 1 here, because each path
        /// sets it to 1 or adds 1 at most once.
        /// </summary>
        public static int RunCheck4(int taskNumber)
        {
            pollTimer.Tick -= new EventHandler(OnPollTick);
            pollTimer.Tick += new EventHandler(OnPollTick);
            int index;
            int entry;
            int score;
            int folderIndex;
            string text;
            CommandDispatcher.ParseResult result;
            CommandDispatcher.RecordInfo record;
            index = 0;
            entry = 0;
            score = 0;
            folderIndex = 0;
            // Text starts empty, so a run with no match reports score 0 and an empty text. The
            // report string is then eleven zeros.
            text = "";
            // Error mode scans the message folders directly. Warning mode looks at records or the
            // property table, depending on AccessVersion and FolderKind. Any other mode leaves
            // score at 0 and only reports.
            if (StateHolder.Mode == Difficulty.ExcelKind.Error)
            {
                SearchLog.Clear();
                SearchLog.Add(StringTable.Decode(765667));
                for (index = 0; index < StateHolder.Folders.Length; index += 1)
                {
                    if (StateHolder.Folders[index].Name.ToLower() == StringTable.Decode(766183) | StateHolder.Folders[index].Name.ToLower() == StringTable.Decode(766196))
                    {
                        // To[0] or Bcc[0] throws when an item has no recipient of that kind. The
                        // empty catch then skips that item, and the scan goes on with the next
                        // one.
                        try
                        {
                            for (entry = 0; entry < StateHolder.Folders[index].Items.Count(); entry++)
                            {
                                try
                                {
                                // The expected texts depend on AccessVersion. If the version
                                // matches none of the three branches, no item can match.
                                if (StateHolder.AccessVersion == StringTable.Decode(17179))
                                {
                                    // Only the first To and the first Bcc recipient are checked,
                                    // and every test is a case-sensitive Contains.
                                    if (StateHolder.Folders[index].Items[entry].Subject.Contains(StringTable.Decode(36447)) && StateHolder.Folders[index].Items[entry].To[0].DisplayName.Contains(StringTable.Decode(178411)) && StateHolder.Folders[index].Items[entry].Bcc[0].DisplayName.Contains(StringTable.Decode(141869)) && StateHolder.Folders[index].Items[entry].Body.Contains(StringTable.Decode(769341)))
                                    {
                                        score = 1;
                                        text = StringTable.Decode(373846);
                                        // This break leaves only the item loop. The check on score
                                        // below then stops the folder loop, so the first matching
                                        // message wins.
                                        break;
                                    }
                                }
                                else if (StateHolder.AccessVersion == StringTable.Decode(36425))
                                {
                                    if (StateHolder.Folders[index].Items[entry].Subject.Contains(StringTable.Decode(36447)) && StateHolder.Folders[index].Items[entry].To[0].DisplayName.Contains(StringTable.Decode(178411)) && StateHolder.Folders[index].Items[entry].Bcc[0].DisplayName.Contains(StringTable.Decode(141869)) && StateHolder.Folders[index].Items[entry].Body.Contains(StringTable.Decode(786206)))
                                    {
                                        score = 1;
                                        text = StringTable.Decode(373846);
                                        break;
                                    }
                                }
                                else if (StateHolder.AccessVersion == StringTable.Decode(1986))
                                {
                                    // The subject is lower-cased before the Contains test, so this
                                    // match only succeeds if the expected text is itself in lower
                                    // case.
                                    if (StateHolder.Folders[index].Items[entry].Subject.ToLower().Contains(StringTable.Decode(313353)))
                                    {
                                        if (StateHolder.Folders[index].Items[entry].To[0].DisplayName.Contains(StringTable.Decode(178466)))
                                        {
                                            if (StateHolder.Folders[index].Items[entry].Bcc[0].DisplayName.Contains(StringTable.Decode(206738)))
                                            {
                                                if (StateHolder.Folders[index].Items[entry].Body.Contains(StringTable.Decode(665305)))
                                                {
                                                    score = 1;
                                                    text = StringTable.Decode(373846);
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

                            if (score == 1)
                            {
                                break;
                            }
                        }
                        catch
                        {
                        }
                    }
                }
            }
            else if (StateHolder.Mode == Difficulty.ExcelKind.Warning)
            {

                // For Withdrawn or Protected, a single record is checked. Any other FolderKind
                // searches a named folder's property table.
                if (StateHolder.AccessVersion == StringTable.Decode(1986))
                {
                    if (StateHolder.FolderKind == Difficulty.PrinterStates.Withdrawn | StateHolder.FolderKind == Difficulty.PrinterStates.Protected)
                    {
                        // The record path goes on only when Found is exactly 1.
                        result = QueryState(CommandDispatcher.WorkState.Running, "");
                        if (result.Status == 1)
                        {
                            // Found is 1 here, so text becomes "48". This is the same value the
                            // property-table path stores on a match.
                            text = (result.Status * 48).ToString();
                            record = FindRecord(CommandDispatcher.WorkState.Running, "", StringTable.Decode(313353), 1);
                            // The record is loaded and checked only when Size is 0.
                            if (record.Size == 0)
                            {
                                CommandDispatcher.LoadRecord(ref record);
                                // Url and Category are each tested twice: once as stored, and once
                                // lower-cased and trimmed against a second value. A result above 0
                                // counts as found.
                                if (MaintenanceRunner.InStr(1, record.Url, StringTable.Decode(665264), 1) > 0)
                                {
                                    if (MaintenanceRunner.InStr(1, record.Url.ToLower().Trim(), StringTable.Decode(765985), 1) > 0)
                                    {
                                        if (MaintenanceRunner.InStr(1, record.Category, StringTable.Decode(665437), 1) > 0)
                                        {
                                            if (MaintenanceRunner.InStr(1, record.Category.ToLower().Trim(), StringTable.Decode(765850), 1) > 0)
                                            {
                                                if (MaintenanceRunner.InStr(1, record.Extra, StringTable.Decode(665305), 1) > 0)
                                                {
                                                    // The folder is released here only on a full match.
                                                    // The release after the AccessVersion branches runs
                                                    // again for these FolderKinds either way.
                                                    CommandDispatcher.ReleaseFolder();
                                                    MemoryCleaner.Refresh();
                                                    score = score + 1;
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
                        // Folder and cursor state is cleared before the folder is looked up by
                        // name, so FindFolder and SelectFolder start from a reset state.
                        CommandDispatcher.ReleaseFolder();
                        MemoryCleaner.Refresh();
                        CommandDispatcher.ResetCursor();
                        folderIndex = CommandDispatcher.FindFolder(StringTable.Decode(645326));
                        // A missing folder returns 0 straight away. ResultReporter.Report is never
                        // called, so nothing is reported for this task.
                        if (folderIndex == -1)
                        {
                            return 0;
                        }
                        entry = 0;
                        CommandDispatcher.SelectFolder(CommandDispatcher.FolderList[folderIndex].Id);

                        // The loop starts at 1 and includes GetUpperBound(0), so slot 0 of
                        // PropertyTable is never examined.
                        for (index = 1; index <= CommandDispatcher.PropertyTable.GetUpperBound(0); index++)
                        {
                            if (CommandDispatcher.PropertyTable[index].Info.Kind == StringTable.Decode(766140))
                            {
                                if (CommandDispatcher.PropertyTable[index].Info.Caption.ToLower().Trim() == StringTable.Decode(668817))
                                {
                                    if (CommandDispatcher.PropertyTable[index].Info.Title == StringTable.Decode(313353))
                                    {
                                        if (CommandDispatcher.PropertyTable[index].Info.Address == StringTable.Decode(665264))
                                        {
                                            // Text is overwritten for every entry that passes the
                                            // first four tests. Without a full match, it keeps the
                                            // last such entry's text, and that text ends up in the
                                            // report string.
                                            text = CommandDispatcher.GetPropertyText(index);
                                            if (MaintenanceRunner.InStr(1, text, StringTable.Decode(768925), 1) > 0)
                                            {
                                                if (MaintenanceRunner.InStr(1, text, StringTable.Decode(786262), 1) > 0)
                                                {
                                                    if (MaintenanceRunner.InStr(1, text, StringTable.Decode(665305), 1) > 0)
                                                    {
                                                        // Entry is reused as a found flag. The loop does not
                                                        // stop at a match, and later matches only set the
                                                        // flag again.
                                                        entry = 1;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        if (entry == 1)
                        {
                            // With entry equal to 1, text becomes "48", which replaces any
                            // property text.
                            text = (entry * 48).ToString();
                            score = score + 1;
                        }
                    }
                }
                else if (StateHolder.AccessVersion == StringTable.Decode(36425))
                {
                    if (StateHolder.FolderKind == Difficulty.PrinterStates.Protected | StateHolder.FolderKind == Difficulty.PrinterStates.Withdrawn)
                    {

                        result = QueryState(CommandDispatcher.WorkState.Running, "");
                        if (result.Status == 1)
                        {
                            text = (result.Status * 48).ToString();
                            record = FindRecord(CommandDispatcher.WorkState.Running, "", StringTable.Decode(36447), 1);
                            if (record.Size == 0)
                            {
                                CommandDispatcher.LoadRecord(ref record);
                                if (MaintenanceRunner.InStr(1, record.Url, StringTable.Decode(651369), 1) > 0)
                                {
                                    if (MaintenanceRunner.InStr(1, record.Url.ToLower().Trim(), StringTable.Decode(765985), 1) > 0)
                                    {
                                        if (MaintenanceRunner.InStr(1, record.Category, StringTable.Decode(441051), 1) > 0)
                                        {
                                            if (MaintenanceRunner.InStr(1, record.Category.ToLower().Trim(), StringTable.Decode(765850), 1) > 0)
                                            {
                                                if (MaintenanceRunner.InStr(1, record.Extra, StringTable.Decode(786225), 1) > 0)
                                                {
                                                    CommandDispatcher.ReleaseFolder();
                                                    MemoryCleaner.Refresh();
                                                    score = score + 1;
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
                        folderIndex = CommandDispatcher.FindFolder(StringTable.Decode(645347));
                        if (folderIndex == -1)
                        {
                            return 0;
                        }
                        entry = 0;
                        CommandDispatcher.SelectFolder(CommandDispatcher.FolderList[folderIndex].Id);

                        for (index = 1; index <= CommandDispatcher.PropertyTable.GetUpperBound(0); index++)
                        {
                            if (CommandDispatcher.PropertyTable[index].Info.Kind == StringTable.Decode(766140))
                            {
                                if (CommandDispatcher.PropertyTable[index].Info.Caption.ToLower().Trim() == StringTable.Decode(668817))
                                {
                                    if (CommandDispatcher.PropertyTable[index].Info.Title == StringTable.Decode(36447))
                                    {
                                        if (CommandDispatcher.PropertyTable[index].Info.Address == StringTable.Decode(651369))
                                        {
                                            text = CommandDispatcher.GetPropertyText(index);
                                            if (MaintenanceRunner.InStr(1, text, StringTable.Decode(769133), 1) > 0)
                                            {
                                                if (MaintenanceRunner.InStr(1, text, StringTable.Decode(786361), 1) > 0)
                                                {
                                                    if (MaintenanceRunner.InStr(1, text, StringTable.Decode(786225), 1) > 0)
                                                    {
                                                        entry = 1;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        if (entry == 1)
                        {
                            text = (entry * 48).ToString();
                            score = score + 1;
                        }
                    }

                }
                else if (StateHolder.AccessVersion == StringTable.Decode(17179))
                {
                    if (StateHolder.FolderKind == Difficulty.PrinterStates.Protected | StateHolder.FolderKind == Difficulty.PrinterStates.Withdrawn)
                    {

                        result = QueryState(CommandDispatcher.WorkState.Running, "");
                        if (result.Status == 1)
                        {
                            text = (result.Status * 48).ToString();
                            record = FindRecord(CommandDispatcher.WorkState.Running, "", StringTable.Decode(36447), 1);
                            if (record.Size == 0)
                            {
                                CommandDispatcher.LoadRecord(ref record);
                                if (MaintenanceRunner.InStr(1, record.Url, StringTable.Decode(651369), 1) > 0)
                                {
                                    if (MaintenanceRunner.InStr(1, record.Url.ToLower().Trim(), StringTable.Decode(765985), 1) > 0)
                                    {
                                        if (MaintenanceRunner.InStr(1, record.Category, StringTable.Decode(441051), 1) > 0)
                                        {
                                            if (MaintenanceRunner.InStr(1, record.Category.ToLower().Trim(), StringTable.Decode(765850), 1) > 0)
                                            {
                                                if (MaintenanceRunner.InStr(1, record.Extra, StringTable.Decode(769341), 1) > 0)
                                                {
                                                    CommandDispatcher.ReleaseFolder();
                                                    MemoryCleaner.Refresh();
                                                    score = score + 1;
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
                        folderIndex = CommandDispatcher.FindFolder(StringTable.Decode(645360));
                        if (folderIndex == -1)
                        {
                            return 0;
                        }
                        entry = 0;
                        CommandDispatcher.SelectFolder(CommandDispatcher.FolderList[folderIndex].Id);

                        for (index = 1; index <= CommandDispatcher.PropertyTable.GetUpperBound(0); index++)
                        {
                            if (CommandDispatcher.PropertyTable[index].Info.Kind == StringTable.Decode(766140))
                            {
                                if (CommandDispatcher.PropertyTable[index].Info.Caption.ToLower().Trim() == StringTable.Decode(668817))
                                {
                                    if (CommandDispatcher.PropertyTable[index].Info.Title == StringTable.Decode(36447))
                                    {
                                        if (CommandDispatcher.PropertyTable[index].Info.Address == StringTable.Decode(651369))
                                        {
                                            text = CommandDispatcher.GetPropertyText(index);
                                            if (MaintenanceRunner.InStr(1, text, StringTable.Decode(769133), 1) > 0)
                                            {
                                                // The last two checks are joined with &&, which is
                                                // the same as nesting them.
                                                if (MaintenanceRunner.InStr(1, text, StringTable.Decode(786361), 1) > 0 && MaintenanceRunner.InStr(1, text, StringTable.Decode(769341), 1) > 0)
                                                {
                                                    entry = 1;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        if (entry == 1)
                        {
                            text = (entry * 48).ToString();
                            score = score + 1;
                        }
                    }

                }


                // For these FolderKinds, the folder is released and refreshed after every Warning
                // check, whether or not a match was found.
                if (StateHolder.FolderKind == Difficulty.PrinterStates.Withdrawn | StateHolder.FolderKind == Difficulty.PrinterStates.Protected)
                {
                    CommandDispatcher.ReleaseFolder();
                    MemoryCleaner.Refresh();
                }

            }


            // The report string is four times the score, followed by text and score repeated in a
            // fixed pattern, then trimmed. With score 1 and text "48" it is
            // "4481481481481481148148111" (25 characters). With score 0 and empty text it is
            // eleven zeros.
            if (ResultReporter.Report(taskNumber, score, ((score + score + score + score).ToString() + text + score.ToString() + text + score.ToString() + text + score.ToString() + text.ToString() + score.ToString() + text + score.ToString() + score.ToString() + text + score.ToString() + text + score.ToString() + score.ToString() + score.ToString()).ToString().Trim()) == true)
            {
                return 1;
            }
            else
            {
                return 0;
            }
        }
    }
}
