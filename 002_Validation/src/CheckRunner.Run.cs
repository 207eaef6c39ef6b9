using System;
using System.Linq;
using System.Data.SqlClient;
using System.Windows;

namespace Validation
{
    internal partial class CheckRunner
    {
        /// <summary>
        /// Grades one question and hands the result to ResultReporter.Report. score only ever ends
        /// at 0 or 1, because each path adds at most one point. The method returns 1 only when
        /// Report returns true. It returns 0 when Report returns false, or when the folder a
        /// Warning-mode check needs is not found; in that case nothing is reported at all.
        /// </summary>
        public static System.Int32 Run(System.Int32 questionId)
        {
            // OnPollTick is taken off pollTimer.Tick before it is attached, so it is attached once.
            pollTimer.Tick -= new System.EventHandler(OnPollTick);
            pollTimer.Tick += new System.EventHandler(OnPollTick);
            System.Int32 index = 0;
            // step is the item counter in the Error-mode scan. In the Warning-mode property scans
            // it is reused as a 0/1 flag meaning the value matched.
            System.Int32 step = 0;
            System.Int32 score = 0;
            System.Int32 pos = 0;
            System.Int32 folder = 0;
            // text feeds the control code built at the end, so every path that scores also sets
            // it. If Mode is neither Error nor Warning, both score and text keep their initial
            // values when reported.
            System.String text = "";
            CommandDispatcher.ParseResult state = default(CommandDispatcher.ParseResult);
            CommandDispatcher.RecordInfo record = default(CommandDispatcher.RecordInfo);
            // Error mode scans the items of the mail folders. Warning mode inspects a stored
            // record or the property table instead.
            if (StateHolder.Mode == Difficulty.ExcelKind.Error)
            {
                SearchLog.Clear();
                SearchLog.Add(StringTable.Decode(765667));
                for (index = 0; index < StateHolder.Folders.Length; index++)
                {
                    // The folder name is lowered before the comparison, so only folders whose
                    // lowered name equals one of these two strings are scanned.
                    if (StateHolder.Folders[index].Name.ToLower() == StringTable.Decode(766183) || StateHolder.Folders[index].Name.ToLower() == StringTable.Decode(766196))
                    {
                        try
                        {
                            // Items.Count() and ElementAt run again on every pass. The item's
                            // fields are read through ElementAt(step) each time they are tested.
                            for (step = 0; step < StateHolder.Folders[index].Items.Count(); step++)
                            {
                                try
                                {
                                // The expected subject, recipient and body depend on
                                // AccessVersion. If AccessVersion matches none of the three
                                // strings, no item can match and score stays 0.
                                if (StateHolder.AccessVersion == StringTable.Decode(17179))
                                {
                                    // An item counts only when every test holds at once. The
                                    // subject and the first recipient's display name must contain
                                    // the expected pieces, there must be exactly one recipient and
                                    // no attachments, and the body must contain the expected
                                    // piece.
                                    if (StateHolder.Folders[index].Items.ElementAt(step).Subject.Contains(StringTable.Decode(774660)) && StateHolder.Folders[index].Items.ElementAt(step).To[0].DisplayName.Contains(StringTable.Decode(141869)) && StateHolder.Folders[index].Items.ElementAt(step).To.Count == 1 && StateHolder.Folders[index].Items.ElementAt(step).Attachments.Count == 0 && StateHolder.Folders[index].Items.ElementAt(step).Body.Contains(StringTable.Decode(657071)))
                                    {
                                        score = 1;
                                        text = StringTable.Decode(359681);
                                        // This only leaves the item loop. The check below then
                                        // leaves the folder loop, so the first matching item wins.
                                        break;
                                    }
                                }
                                else if (StateHolder.AccessVersion == StringTable.Decode(36425))
                                {
                                    // This uses the same subject and recipient as the branch
                                    // above. Only the body piece differs.
                                    if (StateHolder.Folders[index].Items.ElementAt(step).Subject.Contains(StringTable.Decode(774660)) && StateHolder.Folders[index].Items.ElementAt(step).To[0].DisplayName.Contains(StringTable.Decode(141869)) && StateHolder.Folders[index].Items.ElementAt(step).To.Count == 1 && StateHolder.Folders[index].Items.ElementAt(step).Attachments.Count == 0 && StateHolder.Folders[index].Items.ElementAt(step).Body.Contains(StringTable.Decode(775863)))
                                    {
                                        score = 1;
                                        text = StringTable.Decode(359681);
                                        break;
                                    }
                                }
                                else
                                {
                                    if (StateHolder.AccessVersion == StringTable.Decode(1986))
                                    {
                                        // These body pieces are the same ones that the
                                        // Warning-mode record checks look for first for the same
                                        // version. Change them together.
                                        if (StateHolder.Folders[index].Items.ElementAt(step).Subject.Contains(StringTable.Decode(774673)) && StateHolder.Folders[index].Items.ElementAt(step).To[0].DisplayName.Contains(StringTable.Decode(206738))
                                            && StateHolder.Folders[index].Items.ElementAt(step).To.Count == 1 && StateHolder.Folders[index].Items.ElementAt(step).Attachments.Count == 0 && StateHolder.Folders[index].Items.ElementAt(step).Body.Contains(StringTable.Decode(657136)))
                                        {
                                            score = 1;
                                            text = StringTable.Decode(359681);
                                            break;
                                        }
                                    }
                                }
                                }
                                catch
                                {
                                }
                            }
                            // This stops the scan of further folders once a match is found.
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
                // Content must be set before the version branches below, because the record checks
                // search record.Extra for it. It is read only on the Withdrawn and Protected
                // paths. For Protected it is the same for every version.
                if (StateHolder.FolderKind == Difficulty.PrinterStates.Withdrawn)
                {
                    if (StateHolder.AccessVersion == StringTable.Decode(1986))
                    {
                        ProcessTextReader.Content = StringTable.Decode(771201);
                    }
                    else if (StateHolder.AccessVersion == StringTable.Decode(36425))
                    {
                        ProcessTextReader.Content = StringTable.Decode(667317);
                    }
                    else if (StateHolder.AccessVersion == StringTable.Decode(17179))
                    {
                        ProcessTextReader.Content = StringTable.Decode(771248);
                    }
                }
                else if (StateHolder.FolderKind == Difficulty.PrinterStates.Protected)
                {
                    ProcessTextReader.Content = StringTable.Decode(771315);
                }
                else
                {
                    ProcessTextReader.Content = "";
                }
                // For each version, Withdrawn and Protected read a stored record. Every other
                // FolderKind reads the property table of a named folder.
                if (StateHolder.AccessVersion == StringTable.Decode(1986))
                {
                    if (StateHolder.FolderKind == Difficulty.PrinterStates.Withdrawn || StateHolder.FolderKind == Difficulty.PrinterStates.Protected)
                    {
                        state = QueryState(CommandDispatcher.WorkState.Running, "");
                        // The record is examined only when Status is exactly 1.
                        if (state.Status == 1)
                        {
                            // 1 * 53 gives "53". text is set here before the record is checked, so
                            // a failed record check reports score 0 with text "53".
                            text = (state.Status * 53).ToString();
                            record = FindRecord(CommandDispatcher.WorkState.Running, "", StringTable.Decode(774686), 1);
                            // Only a record whose Size is 0 is loaded and examined.
                            if (record.Size == 0)
                            {
                                CommandDispatcher.LoadRecord(ref record);
                                // The section passed to FindRecord and the Url piece here match
                                // the Section and Key filters in this version's property-table
                                // path.
                                if (MaintenanceRunner.InStr(1, record.Url, StringTable.Decode(665437), 1) > 0)
                                {
                                    // The Url is lowered and trimmed only for this second test,
                                    // and the record also needs an Offset of 0 or less.
                                    if (MaintenanceRunner.InStr(1, record.Url.ToLower().Trim(), StringTable.Decode(765850), 1) > 0 && record.Offset <= 0)
                                    {
                                        // Each search starts at the position of the previous hit,
                                        // so the pieces must appear in this order. A result of 0
                                        // ends the chain with no point.
                                        pos = MaintenanceRunner.InStr(1, record.Extra, StringTable.Decode(657136), 1);
                                        if (pos > 0)
                                        {
                                            pos = MaintenanceRunner.InStr(pos, record.Extra, ProcessTextReader.Content, 1);
                                            if (pos > 0)
                                            {
                                                pos = MaintenanceRunner.InStr(pos, record.Extra, StringTable.Decode(774735), 1);
                                                if (pos > 0)
                                                {
                                                    pos = MaintenanceRunner.InStr(pos, record.Extra, StringTable.Decode(774794), 1);
                                                    // If this piece is not found after the previous hit,
                                                    // the alternative piece is searched from the start
                                                    // of Extra. The alternative may therefore appear
                                                    // anywhere, even before the earlier pieces.
                                                    if (pos == 0)
                                                    {
                                                        pos = MaintenanceRunner.InStr(1, record.Extra, StringTable.Decode(774811), 1);
                                                    }
                                                    if (pos > 0)
                                                    {
                                                        pos = MaintenanceRunner.InStr(pos, record.Extra, StringTable.Decode(774824), 1);
                                                        // This is the same fallback for the final pair: the
                                                        // alternative piece is again searched from position
                                                        // 1.
                                                        if (pos == 0)
                                                        {
                                                            pos = MaintenanceRunner.InStr(1, record.Extra, StringTable.Decode(774845), 1);
                                                        }
                                                        if (pos > 0)
                                                        {
                                                            // The release and refresh happen before the point is
                                                            // added. The same two calls also run after this
                                                            // branch for Withdrawn and Protected, so on a match
                                                            // they run twice.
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
                        }
                    }
                    else
                    {
                        // The folder is released and the cursor reset before the lookup, so
                        // FolderList and PropertyTable are read only after SelectFolder below.
                        CommandDispatcher.ReleaseFolder();
                        MemoryCleaner.Refresh();
                        CommandDispatcher.ResetCursor();

                        folder = CommandDispatcher.FindFolder(StringTable.Decode(645326));
                        // If the folder is missing, the method returns 0 without calling Report,
                        // so no result is sent for this question.
                        if (folder == -1)
                        {
                            return 0;
                        }
                        // The found flag is cleared before the scan. Only an entry that completes
                        // the whole chain sets it.
                        step = 0;
                        CommandDispatcher.SelectFolder(CommandDispatcher.FolderList[folder].Id);
                        // The loop starts at 1 and includes GetUpperBound(0), so element 0 is
                        // never examined.
                        for (index = 1; index <= CommandDispatcher.PropertyTable.GetUpperBound(0); index++)
                        {
                            // An entry is read only when it passes all four filters: Kind, lowered
                            // and trimmed Name, Section, and Key, and it must not be marked
                            // Deleted.
                            if (CommandDispatcher.PropertyTable[index].Info.Kind == StringTable.Decode(766140))
                            {
                                if (CommandDispatcher.PropertyTable[index].Info.Name.ToLower().Trim() == StringTable.Decode(668817))
                                {
                                   if (CommandDispatcher.PropertyTable[index].Info.Section == StringTable.Decode(774686))
                                    {
                                        if (CommandDispatcher.PropertyTable[index].Info.Key == StringTable.Decode(665437) && CommandDispatcher.PropertyTable[index].Deleted == false)
                                        {
                                            // text holds the raw value while it is searched. It is
                                            // replaced by "53" below once step is 1.
                                            text = CommandDispatcher.GetPropertyText(index);
                                            // There are eleven pieces in a fixed order, and each
                                            // search starts where the previous one was found. A
                                            // single miss leaves step unchanged, and there is no
                                            // fallback here.
                                            pos = MaintenanceRunner.InStr(1, text, StringTable.Decode(774862), 1);
                                            if (pos > 0)
                                            {
                                                pos = MaintenanceRunner.InStr(pos, text, StringTable.Decode(774959), 1);
                                                if (pos > 0)
                                                {
                                                    pos = MaintenanceRunner.InStr(pos, text, StringTable.Decode(657136), 1);
                                                    if (pos > 0)
                                                    {
                                                        pos = MaintenanceRunner.InStr(pos, text, StringTable.Decode(771315), 1);
                                                        if (pos > 0)
                                                        {
                                                            pos = MaintenanceRunner.InStr(pos, text, StringTable.Decode(775026), 1);
                                                            if (pos > 0)
                                                            {
                                                                pos = MaintenanceRunner.InStr(pos, text, StringTable.Decode(772430), 1);
                                                                if (pos > 0)
                                                                {
                                                                    pos = MaintenanceRunner.InStr(pos, text, StringTable.Decode(774735), 1);
                                                                    if (pos > 0)
                                                                    {
                                                                        pos = MaintenanceRunner.InStr(pos, text, StringTable.Decode(774794), 1);
                                                                        if (pos > 0)
                                                                        {
                                                                            pos = MaintenanceRunner.InStr(pos, text, StringTable.Decode(775143), 1);
                                                                            if (pos > 0)
                                                                            {
                                                                                pos = MaintenanceRunner.InStr(pos, text, StringTable.Decode(774824), 1);
                                                                                if (pos > 0)
                                                                                {
                                                                                    pos = MaintenanceRunner.InStr(pos, text, StringTable.Decode(775246), 1);
                                                                                    if (pos > 0)
                                                                                    {
                                                                                        // The loop does not stop here. Later entries can set
                                                                                        // the flag again but never clear it, so one matching
                                                                                        // entry is enough.
                                                                                        step = 1;
                                                                                    }
                                                                                }
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        if (step == 1)
                        {
                            // Only step 1 reaches this line, so text becomes "53" and score
                            // becomes 1.
                            text = (step * 53).ToString();
                            score = score + 1;
                        }
                    }
                }
                else if (StateHolder.AccessVersion == StringTable.Decode(36425))
                {
                    if (StateHolder.FolderKind == Difficulty.PrinterStates.Withdrawn || StateHolder.FolderKind == Difficulty.PrinterStates.Protected)
                    {
                        // This follows the same pattern as the version above, but with this
                        // version's section, Url piece and body pieces, and without the two
                        // fallbacks.
                        state = QueryState(CommandDispatcher.WorkState.Running, "");
                        if (state.Status == 1)
                        {
                            text = (state.Status * 53).ToString();
                            record = FindRecord(CommandDispatcher.WorkState.Running, "", StringTable.Decode(775353), 1);
                            if (record.Size == 0)
                            {
                                CommandDispatcher.LoadRecord(ref record);
                                if (MaintenanceRunner.InStr(1, record.Url, StringTable.Decode(441051), 1) > 0)
                                {
                                    if (MaintenanceRunner.InStr(1, record.Url.ToLower().Trim(), StringTable.Decode(765850), 1) > 0 && record.Offset <= 0)
                                    {
                                        // This body piece matches the one the Error-mode body test
                                        // uses for this version.
                                        pos = MaintenanceRunner.InStr(1, record.Extra, StringTable.Decode(775863), 1);
                                        if (pos > 0)
                                        {
                                            pos = MaintenanceRunner.InStr(pos, record.Extra, ProcessTextReader.Content, 1);
                                            if (pos > 0)
                                            {
                                                pos = MaintenanceRunner.InStr(pos, record.Extra, StringTable.Decode(775400), 1);
                                                if (pos > 0)
                                                {
                                                    pos = MaintenanceRunner.InStr(pos, record.Extra, StringTable.Decode(775457), 1);
                                                    if (pos > 0)
                                                    {
                                                        pos = MaintenanceRunner.InStr(pos, record.Extra, StringTable.Decode(656747), 1);
                                                        if (pos > 0)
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
                        }
                    }
                    else
                    {
                        CommandDispatcher.ReleaseFolder();
                        MemoryCleaner.Refresh();
                        CommandDispatcher.ResetCursor();
                        folder = CommandDispatcher.FindFolder(StringTable.Decode(645347));
                        if (folder == -1)
                        {
                            return 0;
                        }
                        step = 0;
                        CommandDispatcher.SelectFolder(CommandDispatcher.FolderList[folder].Id);
                        for (index = 1; index <= CommandDispatcher.PropertyTable.GetUpperBound(0); index++)
                        {
                            if (CommandDispatcher.PropertyTable[index].Info.Kind == StringTable.Decode(766140))
                            {
                                if (CommandDispatcher.PropertyTable[index].Info.Name.ToLower().Trim() == StringTable.Decode(668817))
                                {
                                    if (CommandDispatcher.PropertyTable[index].Info.Section == StringTable.Decode(775353))
                                    {
                                        if (CommandDispatcher.PropertyTable[index].Info.Key == StringTable.Decode(441051) && CommandDispatcher.PropertyTable[index].Deleted == false)
                                        {
                                            text = CommandDispatcher.GetPropertyText(index);
                                            // Here twelve pieces must appear in order. A single
                                            // miss leaves step at 0.
                                            pos = MaintenanceRunner.InStr(1, text, StringTable.Decode(775472), 1);
                                            if (pos > 0)
                                            {
                                                pos = MaintenanceRunner.InStr(pos, text, StringTable.Decode(775902), 1);
                                                if (pos > 0)
                                                {
                                                    pos = MaintenanceRunner.InStr(pos, text, StringTable.Decode(775863), 1);
                                                    if (pos > 0)
                                                    {
                                                        pos = MaintenanceRunner.InStr(pos, text, StringTable.Decode(771315), 1);
                                                        if (pos > 0)
                                                        {
                                                            pos = MaintenanceRunner.InStr(pos, text, StringTable.Decode(775569), 1);
                                                            if (pos > 0)
                                                            {
                                                                pos = MaintenanceRunner.InStr(pos, text, StringTable.Decode(772430), 1);
                                                                if (pos > 0)
                                                                {
                                                                    pos = MaintenanceRunner.InStr(pos, text, StringTable.Decode(775400), 1);
                                                                    if (pos > 0)
                                                                    {
                                                                        pos = MaintenanceRunner.InStr(pos, text, StringTable.Decode(775457), 1);
                                                                        if (pos > 0)
                                                                        {
                                                                            pos = MaintenanceRunner.InStr(pos, text, StringTable.Decode(775967), 1);
                                                                            if (pos > 0)
                                                                            {
                                                                                pos = MaintenanceRunner.InStr(pos, text, StringTable.Decode(656747), 1);
                                                                                if (pos > 0)
                                                                                {
                                                                                    pos = MaintenanceRunner.InStr(pos, text, StringTable.Decode(71349), 1);
                                                                                    if (pos > 0)
                                                                                    {
                                                                                        step = 1;
                                                                                    }
                                                                                }
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        if (step == 1)
                        {
                            text = (step * 53).ToString();
                            score = score + 1;
                        }
                    }
                }
                else if (StateHolder.AccessVersion == StringTable.Decode(17179))
                {
                    if (StateHolder.FolderKind == Difficulty.PrinterStates.Withdrawn || StateHolder.FolderKind == Difficulty.PrinterStates.Protected)
                    {
                        // This follows the same record pattern, using this version's own section
                        // and pieces.
                        state = QueryState(CommandDispatcher.WorkState.Running, "");
                        if (state.Status == 1)
                        {
                            text = (state.Status * 53).ToString();
                            record = FindRecord(CommandDispatcher.WorkState.Running, "", StringTable.Decode(775721), 1);
                            if (record.Size == 0)
                            {
                                CommandDispatcher.LoadRecord(ref record);
                                if (MaintenanceRunner.InStr(1, record.Url, StringTable.Decode(441051), 1) > 0)
                                {
                                    if (MaintenanceRunner.InStr(1, record.Url.ToLower().Trim(), StringTable.Decode(765850), 1) > 0 && record.Offset <= 0)
                                    {
                                        // This body piece matches the one the Error-mode body test
                                        // uses for this version.
                                        pos = MaintenanceRunner.InStr(1, record.Extra, StringTable.Decode(657071), 1);
                                        if (pos > 0)
                                        {
                                            pos = MaintenanceRunner.InStr(pos, record.Extra, ProcessTextReader.Content, 1);
                                            if (pos > 0)
                                            {
                                                pos = MaintenanceRunner.InStr(pos, record.Extra, StringTable.Decode(775795), 1);
                                                if (pos > 0)
                                                {
                                                    pos = MaintenanceRunner.InStr(pos, record.Extra, StringTable.Decode(775457), 1);
                                                    if (pos > 0)
                                                    {
                                                        pos = MaintenanceRunner.InStr(pos, record.Extra, StringTable.Decode(775856), 1);
                                                        if (pos > 0)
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
                        }
                    }
                    else
                    {
                        CommandDispatcher.ReleaseFolder();
                        MemoryCleaner.Refresh();
                        CommandDispatcher.ResetCursor();
                        folder = CommandDispatcher.FindFolder(StringTable.Decode(645360));
                        if (folder == -1)
                        {
                            return 0;
                        }
                        step = 0;
                        CommandDispatcher.SelectFolder(CommandDispatcher.FolderList[folder].Id);
                        for (index = 1; index <= CommandDispatcher.PropertyTable.GetUpperBound(0); index++)
                        {
                            if (CommandDispatcher.PropertyTable[index].Info.Kind == StringTable.Decode(766140))
                            {
                                if (CommandDispatcher.PropertyTable[index].Info.Name.ToLower().Trim() == StringTable.Decode(668817))
                                {
                                   if (CommandDispatcher.PropertyTable[index].Info.Section == StringTable.Decode(775721))
                                    {
                                        if (CommandDispatcher.PropertyTable[index].Info.Key == StringTable.Decode(441051) && CommandDispatcher.PropertyTable[index].Deleted == false)
                                        {
                                            text = CommandDispatcher.GetPropertyText(index);
                                            // This chain is shorter than the others: four pieces
                                            // in order, with no fallback.
                                            pos = MaintenanceRunner.InStr(1, text, StringTable.Decode(657071), 1);
                                            if (pos > 0)
                                            {
                                                pos = MaintenanceRunner.InStr(pos, text, StringTable.Decode(771315), 1);
                                                if (pos > 0)
                                                {
                                                    pos = MaintenanceRunner.InStr(pos, text, StringTable.Decode(775457), 1);
                                                    if (pos > 0)
                                                    {
                                                        pos = MaintenanceRunner.InStr(pos, text, StringTable.Decode(775856), 1);
                                                        if (pos > 0)
                                                        {
                                                            step = 1;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        if (step == 1)
                        {
                            text = (step * 53).ToString();
                            score = score + 1;
                        }
                    }
                }
                // This runs for Withdrawn and Protected whether or not the record matched. It also
                // runs when Status was not 1 or Size was not 0.
                if (StateHolder.FolderKind == Difficulty.PrinterStates.Withdrawn || StateHolder.FolderKind == Difficulty.PrinterStates.Protected)
                {
                    CommandDispatcher.ReleaseFolder();
                    MemoryCleaner.Refresh();
                }
            }
            // The control code puts (score + score) first, then text seven times, with one, two or
            // three score digits after each copy. With score 1 and text "53" it is
            // "25311531153153115315311153111". With score 0 and text "53" it is
            // "05300530053053005305300053000". Trim only strips whitespace at the two ends of the
            // assembled string.
            if (ResultReporter.Report(questionId, score, ((score + score).ToString() + text + score.ToString() + score.ToString() + text + score.ToString() + score.ToString() + text + score.ToString() + text.ToString() + score.ToString() + score.ToString() + text + score.ToString() + text + score.ToString() + score.ToString() + score.ToString() + text + score.ToString() + score.ToString() + score.ToString()).Trim()))
            {
                return 1;
            }
            return 0;
        }
    }
}
