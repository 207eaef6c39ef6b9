/*
 * Runs one check for a task against shared application state and reports a coded result to
 * ResultReporter. StateHolder.Mode picks the path. The Error path scans mail items in
 * StateHolder.Folders for one whose subject, body, recipient count and Bcc name match fixed
 * strings. The Warning path either inspects a record fetched through QueryState, FindRecord and
 * LoadRecord, or walks CommandDispatcher.PropertyTable for a row whose text holds a series of
 * strings in order. StateHolder.AccessVersion selects the strings each test uses, and both paths
 * leave a pass count in k and a text in v, which are packed into one string for
 * ResultReporter.Report.
 */
using System;
using System.Linq;
namespace Validation
{
    internal partial class CheckRunner
    {
        /// <summary>
        /// Returns 1 when ResultReporter.Report returns true and 0 otherwise. It also returns 0
        /// without reporting anything when the Warning path cannot find its folder. k never goes
        /// above 1, because each path raises it at most once and only one path runs.
        /// </summary>
        public static int CheckMail5(int taskId)
        {
            // Removing the handler before adding it keeps repeated calls from stacking OnPollTick
            // on pollTimer.Tick. With an ordinary event, removing a handler that is not attached
            // does nothing, so the first call is also fine.
            pollTimer.Tick -= new EventHandler(OnPollTick);
            pollTimer.Tick += new EventHandler(OnPollTick);
            // k counts passed checks. q holds the position each InStr search returns, and the code
            // treats 0 as not found. e flags a matching property row, s is a folder index, and c
            // and d are loop indexes.
            int c = 0, k = 0, d = 0, e = 0, q = 0, s = 0;
            // v starts empty and always ends up in the reported string, so its last assignment
            // matters even when k stays 0.
            string v = "";
            CommandDispatcher.ParseResult x = new CommandDispatcher.ParseResult();
            CommandDispatcher.RecordInfo record = new CommandDispatcher.RecordInfo();
            // Content is shared state, cleared here and set only in the Warning path, where it
            // becomes one of the strings searched for in record.Extra.
            ProcessTextReader.Content = "";
            // Error path: only folders whose lowercased Name equals one of two fixed strings are
            // scanned, and the first matching item ends the whole scan.
            if (StateHolder.Mode == Difficulty.ExcelKind.Error)
            {
                SearchLog.Clear();
                SearchLog.Add(StringTable.Decode(765667));
                for (c = 0; c <= StateHolder.Folders.Length - 1; c++)
                {
                    if (!(StateHolder.Folders[c].Name.ToLower() == StringTable.Decode(766183) | StateHolder.Folders[c].Name.ToLower() == StringTable.Decode(766196)))
                        continue;
                    // An item that throws, such as one with a null Subject or Body, is skipped and
                    // the scan goes on with the next item. k stays as it was.
                    try
                    {
                        // Items.Count() is evaluated again on every pass. An exception from this
                        // loop header goes to the outer catch, and the scan moves on to the next
                        // folder.
                        for (d = 0; d < StateHolder.Folders[c].Items.Count(); d++)
                        {
                            try
                            {
                            // AccessVersion selects one of three rule sets. A value that matches
                            // none of them tests nothing, so k stays 0 on this path.
                            if (StateHolder.AccessVersion == StringTable.Decode(17179))
                            {
                                // An item passes when its lowercased Subject starts with one
                                // string and its Body starts with another as stored, so case
                                // counts for the body. It must also have exactly one To recipient
                                // and a first Bcc entry whose DisplayName contains a third string.
                                // && stops at the first false test, so Bcc is read only for items
                                // that passed the other three.
                                if (!(StateHolder.Folders[c].Items[d].Subject.ToLower().StartsWith(StringTable.Decode(772722)) && StateHolder.Folders[c].Items[d].Body.StartsWith(StringTable.Decode(772733)) && StateHolder.Folders[c].Items[d].To.Count == 1 && StateHolder.Folders[c].Items[d].Bcc[0].DisplayName.Contains(StringTable.Decode(71349))))
                                    continue;
                                // A match sets k to 1 rather than adding to it, and break leaves
                                // the item loop. The k test after that loop then leaves the folder
                                // loop as well.
                                k = 1;
                                v = StringTable.Decode(394344);
                                break;
                            }
                            else if (StateHolder.AccessVersion == StringTable.Decode(36425))
                            {
                                // Same rule as the branch above, with a different Body prefix.
                                if (!(StateHolder.Folders[c].Items[d].Subject.ToLower().StartsWith(StringTable.Decode(772722)) && StateHolder.Folders[c].Items[d].Body.StartsWith(StringTable.Decode(655892)) && StateHolder.Folders[c].Items[d].To.Count == 1 && StateHolder.Folders[c].Items[d].Bcc[0].DisplayName.Contains(StringTable.Decode(71349))))
                                    continue;
                                k = 1;
                                v = StringTable.Decode(394344);
                                break;
                            }
                            else if (StateHolder.AccessVersion == StringTable.Decode(1986))
                            {
                                // These nested ifs apply the same four tests as the chained
                                // conditions above, each with its own Subject, Body and Bcc
                                // string.
                                if (StateHolder.Folders[c].Items[d].Subject.ToLower().StartsWith(StringTable.Decode(772756)) == true)
                                {
                                    if (StateHolder.Folders[c].Items[d].Body.StartsWith(StringTable.Decode(655604)) == true)
                                    {
                                        if (StateHolder.Folders[c].Items[d].To.Count == 1)
                                        {
                                            if (StateHolder.Folders[c].Items[d].Bcc[0].DisplayName.Contains(StringTable.Decode(71065)) == true)
                                            {
                                                k = 1;
                                                v = StringTable.Decode(394344);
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
                        // Without this break, later folders would still be scanned, though k could
                        // not rise above 1.
                        if (k == 1)
                            break;
                    }
                    catch
                    {
                    }
                }
            }
            else if (StateHolder.Mode == Difficulty.ExcelKind.Warning)
            {
                // Warning path: Content is chosen first because the record check below searches
                // record.Extra for it. Withdrawn picks a string by AccessVersion, Protected uses
                // one string for every version, and any other kind leaves Content empty.
                if (StateHolder.FolderKind == Difficulty.PrinterStates.Withdrawn)
                {
                    if (StateHolder.AccessVersion == StringTable.Decode(1986))
                        ProcessTextReader.Content = StringTable.Decode(771201);
                    else if (StateHolder.AccessVersion == StringTable.Decode(36425))
                        ProcessTextReader.Content = StringTable.Decode(667317);
                    else if (StateHolder.AccessVersion == StringTable.Decode(17179))
                        ProcessTextReader.Content = StringTable.Decode(771248);
                }
                else if (StateHolder.FolderKind == Difficulty.PrinterStates.Protected)
                    ProcessTextReader.Content = StringTable.Decode(771315);
                else
                    ProcessTextReader.Content = "";
                // The same AccessVersion values split the work again. Withdrawn and Protected
                // folders go through the record check, and any other FolderKind goes through the
                // property-table scan.
                if (StateHolder.AccessVersion == StringTable.Decode(1986))
                {
                    if (StateHolder.FolderKind == Difficulty.PrinterStates.Withdrawn | StateHolder.FolderKind == Difficulty.PrinterStates.Protected)
                    {
                        // The remaining record checks run only when QueryState returns Status 1.
                        x = QueryState(CommandDispatcher.WorkState.Running, "");
                        if (x.Status == 1)
                        {
                            // v becomes "39" (Status 1 times 39) as soon as the query succeeds,
                            // even if the record tests that follow fail.
                            v = (x.Status * 39).ToString();
                            // Only a record whose Size is 0 is loaded and examined. Any other Size
                            // skips every remaining test, and k is not raised.
                            record = FindRecord(CommandDispatcher.WorkState.Running, "", StringTable.Decode(772767), 1);
                            if (record.Size == 0)
                            {
                                // LoadRecord fills record through ref, so Url, Category and Extra
                                // are read from the loaded record.
                                CommandDispatcher.LoadRecord(ref record);
                                // Url must equal the expected text after lowercasing and trimming.
                                // Category must then contain two strings, the second searched in
                                // lowercased, trimmed text.
                                if (record.Url.ToLower().Trim() == StringTable.Decode(771486))
                                {
                                    if (MaintenanceRunner.InStr(1, record.Category, StringTable.Decode(317869), 1) > 0)
                                    {
                                        if (MaintenanceRunner.InStr(1, record.Category.ToLower().Trim(), StringTable.Decode(765901), 1) > 0)
                                        {
                                            // Each InStr call starts at the position the previous
                                            // one returned, so the strings must appear in this
                                            // order, and a search can match at that same position.
                                            // For example, if the first string is found at 10, the
                                            // Content search begins at 10. A 0 at any step makes
                                            // every later step skip, leaving q at 0.
                                            q = MaintenanceRunner.InStr(1, record.Extra, StringTable.Decode(655604), 1);
                                            if (q > 0)
                                                q = MaintenanceRunner.InStr(q, record.Extra, ProcessTextReader.Content, 1);
                                            // The lowercase search starts at q in the lowercased,
                                            // trimmed Extra. If it finds nothing, the fallback
                                            // searches from position 1, so that string need not
                                            // follow the earlier ones, and the searches after it
                                            // continue from wherever it was found.
                                            if (q > 0)
                                            {
                                                q = MaintenanceRunner.InStr(q, record.Extra.ToLower().Trim(), StringTable.Decode(765985), 1);
                                                if (q == 0)
                                                    q = MaintenanceRunner.InStr(1, record.Extra, StringTable.Decode(651369), 1);
                                            }
                                            if (q > 0)
                                                q = MaintenanceRunner.InStr(q, record.Extra, StringTable.Decode(772856), 1);
                                            if (q > 0)
                                                q = MaintenanceRunner.InStr(q, record.Extra, StringTable.Decode(772955), 1);
                                            if (q > 0)
                                                q = MaintenanceRunner.InStr(q, record.Extra, StringTable.Decode(772986), 1);
                                            // Only when every string was found is the folder
                                            // released, memory refreshed and k raised here. The
                                            // release at the end of the Warning path runs again
                                            // for these folder kinds either way.
                                            if (q > 0)
                                            {
                                                CommandDispatcher.ReleaseFolder();
                                                MemoryCleaner.Refresh();
                                                k = k + 1;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // The release, refresh and cursor reset come before FindFolder, so the
                        // lookup runs after the current folder is let go.
                        CommandDispatcher.ReleaseFolder();
                        MemoryCleaner.Refresh();
                        CommandDispatcher.ResetCursor();
                        s = CommandDispatcher.FindFolder(StringTable.Decode(645326));
                        // A missing folder returns 0 at once, so ResultReporter.Report is not
                        // called for this task.
                        if (s == -1)
                            return 0;
                        e = 0;
                        CommandDispatcher.SelectFolder(CommandDispatcher.FolderList[s].Id);
                        // The scan starts at index 1, so entry 0 is never examined, and it runs
                        // through GetUpperBound(0) inclusive. e is not reset per row, so one
                        // matching row is enough, and the loop keeps reading the rows after it.
                        for (d = 1; d <= CommandDispatcher.PropertyTable.GetUpperBound(0); d++)
                        {
                            if (CommandDispatcher.PropertyTable[d].Info.Flag == StringTable.Decode(766140))
                            {
                                if (CommandDispatcher.PropertyTable[d].Info.Folder.ToLower().Trim() == StringTable.Decode(668817))
                                {
                                    if (CommandDispatcher.PropertyTable[d].Info.MailId == StringTable.Decode(772767))
                                    {
                                        if (CommandDispatcher.PropertyTable[d].Info.Kind.ToLower().Trim() == StringTable.Decode(178644))
                                        {
                                            // v takes the text of each row that passes the four
                                            // field tests. When no row passes the search chain, v
                                            // keeps the text of the last such row, and that text
                                            // goes into the reported string.
                                            v = CommandDispatcher.GetPropertyText(d);
                                            // Ten strings must appear in this order, each search
                                            // starting where the previous one matched. A 0 at any
                                            // step skips the rest, and e stays unchanged for this
                                            // row.
                                            q = MaintenanceRunner.InStr(1, v, StringTable.Decode(773001), 1);
                                            if (q > 0)
                                                q = MaintenanceRunner.InStr(q, v, StringTable.Decode(773048), 1);
                                            if (q > 0)
                                                q = MaintenanceRunner.InStr(q, v, StringTable.Decode(773163), 1);
                                            if (q > 0)
                                                q = MaintenanceRunner.InStr(q, v, StringTable.Decode(655604), 1);
                                            if (q > 0)
                                                q = MaintenanceRunner.InStr(q, v, StringTable.Decode(771665), 1);
                                            if (q > 0)
                                                q = MaintenanceRunner.InStr(q, v, StringTable.Decode(773303), 1);
                                            if (q > 0)
                                                q = MaintenanceRunner.InStr(q, v, StringTable.Decode(772430), 1);
                                            if (q > 0)
                                                q = MaintenanceRunner.InStr(q, v, StringTable.Decode(772856), 1);
                                            if (q > 0)
                                                q = MaintenanceRunner.InStr(q, v, StringTable.Decode(773418), 1);
                                            if (q > 0)
                                                q = MaintenanceRunner.InStr(q, v, StringTable.Decode(773453), 1);
                                            if (q > 0)
                                                e = 1;
                                        }
                                    }
                                }
                            }
                        }
                        // A passing row turns v into "39" (1 times 39) and adds one to k.
                        if (e == 1)
                        {
                            v = (e * 39).ToString();
                            k = k + 1;
                        }
                    }
                }
                else if (StateHolder.AccessVersion == StringTable.Decode(36425))
                {
                    // Same flow as the previous AccessVersion, with its own MailId and its own
                    // search strings.
                    if (StateHolder.FolderKind == Difficulty.PrinterStates.Protected | StateHolder.FolderKind == Difficulty.PrinterStates.Withdrawn)
                    {
                        x = QueryState(CommandDispatcher.WorkState.Running, "");
                        if (x.Status == 1)
                        {
                            v = (x.Status * 39).ToString();
                            record = FindRecord(CommandDispatcher.WorkState.Running, "", StringTable.Decode(773605), 1);
                            if (record.Size == 0)
                            {
                                CommandDispatcher.LoadRecord(ref record);
                                if (record.Url.ToLower().Trim() == StringTable.Decode(771486))
                                {
                                    if (MaintenanceRunner.InStr(1, record.Category, StringTable.Decode(651629), 1) > 0)
                                    {
                                        if (MaintenanceRunner.InStr(1, record.Category.ToLower().Trim(), StringTable.Decode(765901), 1) > 0)
                                        {
                                            q = MaintenanceRunner.InStr(1, record.Extra, StringTable.Decode(656139), 1);
                                            if (q > 0)
                                                q = MaintenanceRunner.InStr(q, record.Extra, ProcessTextReader.Content, 1);
                                            if (q > 0)
                                            {
                                                q = MaintenanceRunner.InStr(q, record.Extra.ToLower().Trim(), StringTable.Decode(765985), 1);
                                                if (q == 0)
                                                    q = MaintenanceRunner.InStr(1, record.Extra, StringTable.Decode(651369), 1);
                                            }
                                            if (q > 0)
                                                q = MaintenanceRunner.InStr(q, record.Extra, StringTable.Decode(773672), 1);
                                            if (q > 0)
                                                q = MaintenanceRunner.InStr(q, record.Extra, StringTable.Decode(773749), 1);
                                            if (q > 0)
                                                q = MaintenanceRunner.InStr(q, record.Extra, StringTable.Decode(656027), 1);
                                            if (q > 0)
                                            {
                                                CommandDispatcher.ReleaseFolder();
                                                MemoryCleaner.Refresh();
                                                k = k + 1;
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
                        s = CommandDispatcher.FindFolder(StringTable.Decode(645347));
                        if (s == -1)
                            return 0;
                        e = 0;
                        CommandDispatcher.SelectFolder(CommandDispatcher.FolderList[s].Id);
                        d = 1;
                        // The while loop walks the same range as the for loops in the other
                        // branches, 1 through GetUpperBound(0). d is advanced at the foot of the
                        // loop.
                        while (d <= CommandDispatcher.PropertyTable.GetUpperBound(0))
                        {
                            if (CommandDispatcher.PropertyTable[d].Info.Flag == StringTable.Decode(766140))
                            {
                                if (CommandDispatcher.PropertyTable[d].Info.Folder.ToLower().Trim() == StringTable.Decode(668817))
                                {
                                    // MailId and Kind are tested together here, and Kind is
                                    // compared after lowercasing and trimming.
                                    if (CommandDispatcher.PropertyTable[d].Info.MailId == StringTable.Decode(773605) && CommandDispatcher.PropertyTable[d].Info.Kind.ToLower().Trim() == StringTable.Decode(178644))
                                    {
                                        v = CommandDispatcher.GetPropertyText(d);
                                        q = MaintenanceRunner.InStr(1, v, StringTable.Decode(773001), 1);
                                        if (q > 0)
                                            q = MaintenanceRunner.InStr(q, v, StringTable.Decode(773776), 1);
                                        if (q > 0)
                                            q = MaintenanceRunner.InStr(q, v, StringTable.Decode(773889), 1);
                                        if (q > 0)
                                            q = MaintenanceRunner.InStr(q, v, StringTable.Decode(656139), 1);
                                        if (q > 0)
                                            q = MaintenanceRunner.InStr(q, v, StringTable.Decode(771665), 1);
                                        if (q > 0)
                                            q = MaintenanceRunner.InStr(q, v, StringTable.Decode(772430), 1);
                                        if (q > 0)
                                            q = MaintenanceRunner.InStr(q, v, StringTable.Decode(773672), 1);
                                        if (q > 0)
                                            q = MaintenanceRunner.InStr(q, v, StringTable.Decode(773912), 1);
                                        if (q > 0)
                                            q = MaintenanceRunner.InStr(q, v, StringTable.Decode(656027), 1);
                                        if (q > 0)
                                            e = 1;
                                    }
                                }
                            }
                            d += 1;
                        }
                        if (e == 1)
                        {
                            v = (e * 39).ToString();
                            k = k + 1;
                        }
                    }
                }
                else if (StateHolder.AccessVersion == StringTable.Decode(17179))
                {
                    // Same flow again, but the Url test below uses Contains instead of equality,
                    // and the Extra chain ends after three more strings.
                    if (StateHolder.FolderKind == Difficulty.PrinterStates.Protected | StateHolder.FolderKind == Difficulty.PrinterStates.Withdrawn)
                    {
                        x = QueryState(CommandDispatcher.WorkState.Running, "");
                        if (x.Status == 1)
                        {
                            v = (x.Status * 39).ToString();
                            record = FindRecord(CommandDispatcher.WorkState.Running, "", StringTable.Decode(773965), 1);
                            if (record.Size == 0)
                            {
                                CommandDispatcher.LoadRecord(ref record);
                                // Url passes when its lowercased, trimmed text contains the
                                // string, not only when it equals it.
                                if (record.Url.ToLower().Trim().Contains(StringTable.Decode(765985)))
                                {
                                    if (MaintenanceRunner.InStr(1, record.Category, StringTable.Decode(651629), 1) > 0)
                                    {
                                        if (MaintenanceRunner.InStr(1, record.Category.ToLower().Trim(), StringTable.Decode(765901), 1) > 0)
                                        {
                                            q = MaintenanceRunner.InStr(1, record.Extra, StringTable.Decode(646292), 1);
                                            if (q > 0)
                                                q = MaintenanceRunner.InStr(q, record.Extra, ProcessTextReader.Content, 1);
                                            if (q > 0)
                                            {
                                                q = MaintenanceRunner.InStr(q, record.Extra.ToLower().Trim(), StringTable.Decode(765985), 1);
                                                if (q == 0)
                                                    q = MaintenanceRunner.InStr(1, record.Extra, StringTable.Decode(651369), 1);
                                            }
                                            if (q > 0)
                                                q = MaintenanceRunner.InStr(q, record.Extra, StringTable.Decode(774034), 1);
                                            if (q > 0)
                                                q = MaintenanceRunner.InStr(q, record.Extra, StringTable.Decode(774113), 1);
                                            if (q > 0)
                                                q = MaintenanceRunner.InStr(q, record.Extra, StringTable.Decode(774140), 1);
                                            if (q > 0)
                                            {
                                                CommandDispatcher.ReleaseFolder();
                                                MemoryCleaner.Refresh();
                                                k = k + 1;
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
                        s = CommandDispatcher.FindFolder(StringTable.Decode(645360));
                        if (s == -1)
                            return 0;
                        e = 0;
                        CommandDispatcher.SelectFolder(CommandDispatcher.FolderList[s].Id);
                        for (d = 1; d <= CommandDispatcher.PropertyTable.GetUpperBound(0); d++)
                        {
                            if (CommandDispatcher.PropertyTable[d].Info.Flag == StringTable.Decode(766140))
                            {
                                if (CommandDispatcher.PropertyTable[d].Info.Folder.ToLower().Trim() == StringTable.Decode(668817))
                                {
                                    // Kind is compared exactly as stored, with no lowercasing or
                                    // trimming. The property text then needs only three strings in
                                    // order.
                                    if (CommandDispatcher.PropertyTable[d].Info.MailId == StringTable.Decode(773965) && CommandDispatcher.PropertyTable[d].Info.Kind == StringTable.Decode(651369))
                                    {
                                        v = CommandDispatcher.GetPropertyText(d);
                                        q = MaintenanceRunner.InStr(1, v, StringTable.Decode(772733), 1);
                                        if (q > 0)
                                            q = MaintenanceRunner.InStr(q, v, StringTable.Decode(771665), 1);
                                        if (q > 0)
                                            q = MaintenanceRunner.InStr(q, v, StringTable.Decode(774140), 1);
                                        if (q > 0)
                                            e = 1;
                                    }
                                }
                            }
                        }
                        if (e == 1)
                        {
                            v = (e * 39).ToString();
                            k = k + 1;
                        }
                    }
                }
                // Withdrawn and Protected folders are released and memory refreshed again whether
                // or not the record check passed, including after the check has already released
                // them.
                if (StateHolder.FolderKind == Difficulty.PrinterStates.Withdrawn || StateHolder.FolderKind == Difficulty.PrinterStates.Protected)
                {
                    CommandDispatcher.ReleaseFolder();
                    MemoryCleaner.Refresh();
                }
            }
            // The first four k terms are added as integers before v turns the rest into string
            // concatenation. The text is therefore 4k, then v followed by k twice, five times
            // over, then v followed by k three times. With k = 1 and v = "39" it reads
            // 43911391139113911391139111. With k = 0 and v empty it is fourteen zeros.
            if (ResultReporter.Report(taskId, k, (k + k + k + k
                + v + k + k
                + v + k + k
                + v + k + k
                + v + k + k
                + v + k + k
                + v + k + k + k).Trim()))
            {
                return 1;
            }
            // default is 0 for int, so a report that returns false gives 0.
            return default;
        }
    }
}
