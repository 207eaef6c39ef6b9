using System;
using System.Linq;

namespace Validation
{
    internal partial class CheckRunner
    {

        /// <summary>
        /// Scores one e-mail task and hands the result to ResultReporter.Report. The return is 1
        /// only when Report returns true, and 0 otherwise. Every path that finds no folder in the
        /// else branches returns 0 early and never calls Report. Score ends as 0 or 1 in every
        /// mode. If Mode matches neither branch, Report still runs with score 0 and an empty
        /// resultText.
        /// </summary>
        public static int Evaluate(int taskNumber)
        {
            // pollTimer must already be assigned, because a null timer throws here before any
            // check runs. The handler is taken off first, so the shared timer keeps one
            // subscription.
            pollTimer.Tick -= new System.EventHandler(OnPollTick);
            pollTimer.Tick += new System.EventHandler(OnPollTick);

            int index;
            int hits;
            int score;
            int position;
            string resultText;
            CommandDispatcher.ParseResult parseResult = default;
            CommandDispatcher.RecordInfo record = default;

            index = 0;
            hits = 0;
            score = 0;
            position = 0;
            resultText = "";


            // Callers break out of the item loop right after this, so only the first matching item
            // sets resultText.
            void MarkFound()
            {
                score = 1;
                resultText = StringTable.Decode(339799);
            }


            // Outlook and the named process are closed before StateHolder.Folders is read. The
            // scan below relies on folder data already held in StateHolder, not on a live session.
            if (StateHolder.Mode == Difficulty.ExcelKind.Error)
            {
                SearchLog.Clear();
                SearchLog.Add(StringTable.Decode(765667));
                for (index = 0; index < StateHolder.Folders.Length; index++)
                {
                    // The account name is lowercased before comparison, so it can only match a
                    // decoded value with no upper-case letters.
                    if (StateHolder.Folders[index].AccountName.ToLower() == StringTable.Decode(766082))
                    {
                        // An item that throws while it is read is skipped. Score keeps its value
                        // and the scan moves on to the next item.
                        try
                        {
                            // Count() is re-evaluated on every pass. All the Contains checks are
                            // ordinal and case-sensitive, and every listed term must be present in
                            // the same body.
                            for (hits = 0; hits < StateHolder.Folders[index].Items.Count(); hits++)
                            {
                                try
                                {
                                // Each AccessVersion value has its own set of required terms. If
                                // AccessVersion matches none of the three, no item can match and
                                // score stays 0.
                                if (StateHolder.AccessVersion == StringTable.Decode(17179))
                                {
                                    if (StateHolder.Folders[index].Items[hits].Body.Contains(StringTable.Decode(785767)) != true)
                                    {
                                        continue;
                                    }
                                    MarkFound();
                                    break;
                                }
                                if (StateHolder.AccessVersion == StringTable.Decode(36425))
                                {
                                    if (StateHolder.Folders[index].Items[hits].Body.Contains(StringTable.Decode(665742)) != true)
                                    {
                                        continue;
                                    }
                                    if (StateHolder.Folders[index].Items[hits].Body.Contains(StringTable.Decode(665600)) != true)
                                    {
                                        continue;
                                    }
                                    if (StateHolder.Folders[index].Items[hits].Body.Contains(StringTable.Decode(665671)) != true)
                                    {
                                        continue;
                                    }
                                    if (StateHolder.Folders[index].Items[hits].Body.Contains(StringTable.Decode(441051)) != true)
                                    {
                                        continue;
                                    }
                                    MarkFound();
                                    break;
                                }
                                if (StateHolder.AccessVersion == StringTable.Decode(1986))
                                {
                                    // These nested checks have the same all-terms-required meaning
                                    // as the continue chains above.
                                    if (StateHolder.Folders[index].Items[hits].Body.Contains(StringTable.Decode(785858)))
                                    {
                                        if (StateHolder.Folders[index].Items[hits].Body.Contains(StringTable.Decode(665600)))
                                        {
                                            if (StateHolder.Folders[index].Items[hits].Body.Contains(StringTable.Decode(665671)))
                                            {
                                                if (StateHolder.Folders[index].Items[hits].Body.Contains(StringTable.Decode(206738)))
                                                {
                                                    MarkFound();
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
                            // Once a match is found, further folders of the same account are not
                            // scanned.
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
                if (StateHolder.AccessVersion == StringTable.Decode(1986))
                {
                    if (StateHolder.FolderKind == Difficulty.PrinterStates.Withdrawn || StateHolder.FolderKind == Difficulty.PrinterStates.Protected)
                    {//this is intended for Outlook Email Application
                        parseResult = QueryState(CommandDispatcher.WorkState.Completed, "");
                        MemoryCleaner.Refresh();
                        // Both conditions must hold: Size 0 and exactly three matches. Any other
                        // match count skips the whole check.
                        if (parseResult.Size == 0 && parseResult.Status == 3)
                        {
                            // With MatchCount 3 this sets resultText to "9". That value stays even
                            // if the text checks below fail, so Report can receive "9" with score
                            // 0.
                            resultText = (parseResult.Status * 3).ToString();
                            record = FindRecord(CommandDispatcher.WorkState.Completed, "", "", 1);
                            MemoryCleaner.Refresh();
                            if (record.Size == 0)
                            {
                                CommandDispatcher.LoadRecord(ref record);
                                MemoryCleaner.Refresh();
                                // Each following search starts at the position where the previous
                                // term was found, so the terms must appear in this order in
                                // record.Extra. A result of 0 means not found.
                                position = MaintenanceRunner.InStr(1, record.Extra, StringTable.Decode(665470), 1);
                                if (position > 0)
                                {
                                    position = MaintenanceRunner.InStr(position, record.Extra, StringTable.Decode(665503), 1);
                                    if (position > 0)
                                    {
                                        position = MaintenanceRunner.InStr(position, record.Extra, StringTable.Decode(665600), 1);
                                        if (position > 0)
                                        {
                                            position = MaintenanceRunner.InStr(position, record.Extra, StringTable.Decode(652380), 1);
                                            if (position > 0)
                                            {
                                                position = MaintenanceRunner.InStr(position, record.Extra, StringTable.Decode(665437), 1);
                                                if (position > 0)
                                                {
                                                    // The folder is released before score is raised. The
                                                    // common Withdrawn/Protected block at the end
                                                    // releases it again.
                                                    CommandDispatcher.ReleaseFolder();
                                                    MemoryCleaner.Refresh();
                                                    score = score + 1;
                                                }
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // This second term sequence is tried only when the first term
                                    // of the sequence above is absent.
                                    position = MaintenanceRunner.InStr(1, record.Extra, StringTable.Decode(785871), 1);
                                    if (position > 0)
                                    {
                                        position = MaintenanceRunner.InStr(position, record.Extra, StringTable.Decode(785906), 1);
                                        if (position > 0)
                                        {
                                            position = MaintenanceRunner.InStr(position, record.Extra, StringTable.Decode(774845), 1);
                                            if (position > 0)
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
                    else
                    {
                        // The folder is released and the cursor reset before FindFolder, so the
                        // lookup starts fresh.
                        CommandDispatcher.ReleaseFolder();
                        MemoryCleaner.Refresh();
                        CommandDispatcher.ResetCursor();
                        position = CommandDispatcher.FindFolder(StringTable.Decode(766123));
                        // If the folder is not found, the method returns 0 without reporting any
                        // score for the task.
                        if ((position) == (-1))
                        {
                            return 0;
                        }
                        hits = 0;
                        CommandDispatcher.SelectFolder(CommandDispatcher.FolderList[position].Id);
                        // Element 0 is skipped, and the upper bound is inclusive.
                        for (index = 1; index <= (CommandDispatcher.PropertyTable.GetUpperBound(0)); index++)
                        {
                            if (CommandDispatcher.PropertyTable[index].Info.Category == StringTable.Decode(766140))
                            {
                                if (CommandDispatcher.PropertyTable[index].Info.Name.ToLower().Trim() == StringTable.Decode(668817))
                                {
                                    // Only entries of the given category and name with an empty
                                    // Value are read.
                                    if (CommandDispatcher.PropertyTable[index].Info.Value == "")
                                    {
                                        // resultText is overwritten for every qualifying entry. If
                                        // hits does not reach 3, the last entry's text goes into
                                        // the report string.
                                        resultText = CommandDispatcher.GetPropertyText(index);
                                        // Terms are counted per qualifying entry, not once
                                        // overall. Two qualifying entries that each hold all three
                                        // terms give hits = 6, which fails the test below.
                                        if (MaintenanceRunner.InStr(1, resultText, StringTable.Decode(665470), 1) > 0)
                                        {
                                            hits = hits + 1;
                                        }
                                        if (MaintenanceRunner.InStr(1, resultText, StringTable.Decode(785959), 1) > 0)
                                        {
                                            hits = hits + 1;
                                        }
                                        if (MaintenanceRunner.InStr(1, resultText, StringTable.Decode(652380), 1) > 0)
                                        {
                                            hits = hits + 1;
                                        }
                                    }
                                }
                            }
                        }
                        // The count must be exactly 3. resultText then becomes "9" (3 * 3).
                        if (hits == 3)
                        {
                            resultText = (hits * 3).ToString();
                            score = score + 1;
                        }
                    }
                }
                else if (StateHolder.AccessVersion == StringTable.Decode(36425))
                {
                    if (StateHolder.FolderKind == Difficulty.PrinterStates.Protected || StateHolder.FolderKind == Difficulty.PrinterStates.Withdrawn)
                    {//this is intended for Outlook Email Application
                        parseResult = QueryState(CommandDispatcher.WorkState.Completed, "");
                        MemoryCleaner.Refresh();
                        if (parseResult.Size == 0 && parseResult.Status == 3)
                        {
                            resultText = (parseResult.Status * 3).ToString();
                            record = FindRecord(CommandDispatcher.WorkState.Completed, "", "", 1);
                            MemoryCleaner.Refresh();
                            if (record.Size == 0)
                            {
                                CommandDispatcher.LoadRecord(ref record);
                                MemoryCleaner.Refresh();
                                // Same ordered search as in the first version branch, with this
                                // version's terms.
                                position = MaintenanceRunner.InStr(1, record.Extra, StringTable.Decode(665742), 1);
                                if (position > 0)
                                {
                                    position = MaintenanceRunner.InStr(position, record.Extra, StringTable.Decode(785982), 1);
                                    if (position > 0)
                                    {
                                        position = MaintenanceRunner.InStr(position, record.Extra, StringTable.Decode(665600), 1);
                                        if (position > 0)
                                        {
                                            position = MaintenanceRunner.InStr(position, record.Extra, StringTable.Decode(652557), 1);
                                            if (position > 0)
                                            {
                                                position = MaintenanceRunner.InStr(position, record.Extra, StringTable.Decode(441051), 1);
                                                if (position > 0)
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
                        position = CommandDispatcher.FindFolder(StringTable.Decode(766153));
                        if ((position) == (-1))
                        {
                            return 0;
                        }
                        hits = 0;
                        CommandDispatcher.SelectFolder(CommandDispatcher.FolderList[position].Id);
                        for (index = 1; index <= (CommandDispatcher.PropertyTable.GetUpperBound(0)); index++)
                        {
                            if (CommandDispatcher.PropertyTable[index].Info.Category == StringTable.Decode(766140))
                            {
                                if (CommandDispatcher.PropertyTable[index].Info.Name.ToLower().Trim() == StringTable.Decode(668817))
                                {
                                    if (CommandDispatcher.PropertyTable[index].Info.Value == "")
                                    {
                                        resultText = CommandDispatcher.GetPropertyText(index);
                                        if (MaintenanceRunner.InStr(1, resultText, StringTable.Decode(665742), 1) > 0)
                                        {
                                            hits = hits + 1;
                                        }
                                        if (MaintenanceRunner.InStr(1, resultText, StringTable.Decode(785959), 1) > 0)
                                        {
                                            hits = hits + 1;
                                        }
                                        if (MaintenanceRunner.InStr(1, resultText, StringTable.Decode(441051), 1) > 0)
                                        {
                                            hits = hits + 1;
                                        }
                                    }
                                }
                            }
                        }
                        if (hits == 3)
                        {
                            resultText = (hits * 3).ToString();
                            score = score + 1;
                        }
                    }
                }
                else if (StateHolder.AccessVersion == StringTable.Decode(17179))
                {
                    if (StateHolder.FolderKind == Difficulty.PrinterStates.Protected || StateHolder.FolderKind == Difficulty.PrinterStates.Withdrawn)
                    {//this is intended for Outlook Email Application
                        parseResult = QueryState(CommandDispatcher.WorkState.Completed, "");
                        MemoryCleaner.Refresh();
                        if (parseResult.Size == 0 && parseResult.Status == 3)
                        {
                            resultText = (parseResult.Status * 3).ToString();
                            // Unlike the other two versions, this branch passes a decoded third
                            // argument to FindRecord instead of "".
                            record = FindRecord(CommandDispatcher.WorkState.Completed, "", StringTable.Decode(786041), 1);
                            MemoryCleaner.Refresh();
                            if (record.Size == 0)
                            {
                                CommandDispatcher.LoadRecord(ref record);
                                MemoryCleaner.Refresh();
                                position = MaintenanceRunner.InStr(1, record.Extra, StringTable.Decode(786054), 1);
                                if (position > 0)
                                {
                                    position = MaintenanceRunner.InStr(position, record.Extra, StringTable.Decode(786093), 1);
                                    if (position > 0)
                                    {
                                        position = MaintenanceRunner.InStr(position, record.Extra, StringTable.Decode(665600), 1);
                                        if (position > 0)
                                        {
                                            position = MaintenanceRunner.InStr(position, record.Extra, StringTable.Decode(774140), 1);
                                            if (position > 0)
                                            {
                                                position = MaintenanceRunner.InStr(position, record.Extra, StringTable.Decode(441051), 1);
                                                if (position > 0)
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
                        position = CommandDispatcher.FindFolder(StringTable.Decode(766166));
                        if ((position) == (-1))
                        {
                            return 0;
                        }
                        hits = 0;
                        CommandDispatcher.SelectFolder(CommandDispatcher.FolderList[position].Id);
                        for (index = 1; index <= (CommandDispatcher.PropertyTable.GetUpperBound(0)); index++)
                        {
                            if (CommandDispatcher.PropertyTable[index].Info.Category == StringTable.Decode(766140))
                            {
                                if (CommandDispatcher.PropertyTable[index].Info.Name.ToLower().Trim() == StringTable.Decode(668817))
                                {
                                    if (CommandDispatcher.PropertyTable[index].Info.Value == "")
                                    {
                                        resultText = CommandDispatcher.GetPropertyText(index);
                                        if (MaintenanceRunner.InStr(1, resultText, StringTable.Decode(786054), 1) > 0)
                                        {
                                            hits = hits + 1;
                                        }
                                        if (MaintenanceRunner.InStr(1, resultText, StringTable.Decode(785959), 1) > 0)
                                        {
                                            hits = hits + 1;
                                        }
                                        if (MaintenanceRunner.InStr(1, resultText, StringTable.Decode(441051), 1) > 0)
                                        {
                                            hits = hits + 1;
                                        }
                                    }
                                }
                            }
                        }
                        if (hits == 3)
                        {
                            resultText = (hits * 3).ToString();
                            score = score + 1;
                        }
                    }
                }
                // This runs for every AccessVersion branch, including after a successful check
                // that already released the folder, so ReleaseFolder can run twice.
                if (StateHolder.FolderKind == Difficulty.PrinterStates.Withdrawn || StateHolder.FolderKind == Difficulty.PrinterStates.Protected)
                {
                    CommandDispatcher.ReleaseFolder();
                    MemoryCleaner.Refresh();
                }
            }
            // The detail string mixes score and resultText in a fixed pattern. With score 0 and
            // empty resultText it is thirteen zeros, "0000000000000". With score 1 and resultText
            // "9" it is "3911191191191911119", 19 characters. Trim only affects spaces at the ends
            // of resultText.
            if (ResultReporter.Report(taskNumber, score, ((score + score + score).ToString() + resultText + score.ToString() + score.ToString() + score.ToString() + resultText + score.ToString() + score.ToString() + resultText.ToString() + score.ToString() + score.ToString() + resultText + score.ToString() + resultText + score.ToString() + score.ToString() + score.ToString() + score.ToString() + resultText).ToString().Trim()))
            {
                return 1;
            }
            return 0;
        }
    }
}
