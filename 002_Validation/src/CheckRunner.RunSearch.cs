/*
 * Scores one task by checking mail folders or folder property tables, then passes that score to
 * ResultReporter.Report. StateHolder.Channel chooses the path. The Web path scans mail items for a
 * matching subject and first recipient. The Desktop path runs one of three near-identical branches
 * picked by StateHolder.AccessVersion, and StateHolder.PrinterState decides whether the branch
 * reads work state through QueryState and FindRecord or scans CommandDispatcher.PropertyTable in
 * two located folders. Folder selection, the cursor and the property table are shared
 * CommandDispatcher state, so ReleaseFolder, ResetCursor, FindFolder and SelectFolder must run in
 * the order shown before a table scan.
 */
using System;
using System.Linq;
using System.Media;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace Validation
{
    partial class CheckRunner
    {
        /// <summary>
        /// Returns 1 when ResultReporter.Report accepts the score and 0 otherwise. It also returns
        /// 0 early, without calling Report, when either folder lookup on the Desktop property-table
        /// path fails. The score k ends between 0 and 2.
        /// </summary>
        public static int RunSearch(int taskId)
        {
            // Removing the handler before adding it keeps a single OnPollTick subscription however
            // often RunSearch is called. Removing a handler that is not attached does nothing.
            pollTimer.Tick -= new EventHandler(OnPollTick);
            pollTimer.Tick += new EventHandler(OnPollTick);

            // k accumulates the score; i and j are loop indexes; l and m hold folder positions
            // from FindFolder; s holds property text for substring tests.
            int i = 0;
            int j = 0;
            int k = 0;
            int l = 0;
            int m = 0;
            string s = "";
            CommandDispatcher.ParseResult runningResult = default(CommandDispatcher.ParseResult);
            CommandDispatcher.RecordInfo record = default(CommandDispatcher.RecordInfo);

            // Only the Web and Desktop channels can raise k; any other channel falls through with
            // k at 0 and still reports that score.
            if (StateHolder.Channel == Difficulty.ExcelKind.Web)
            {
                // The log is cleared first so it holds only the entry written by this search.
                SearchLog.Clear();
                SearchLog.Add(StringTable.Decode(765667));
                for (i = 0; i < StateHolder.Folders.Length; i++)
                {
                    // The folder name is lowercased before comparison, so either of the two
                    // accepted names matches regardless of case; other folders are skipped
                    // entirely.
                    if (StateHolder.Folders[i].Name.ToLower() == StringTable.Decode(766183) || StateHolder.Folders[i].Name.ToLower() == StringTable.Decode(766196))
                    {
                        // Any exception while reading an item, such as an item with no
                        // recipients at To[0], is swallowed. That item then counts as no match
                        // and the search moves on to the next item.
                        try
                        {
                            // Items.Count() is re-evaluated on every pass, so the bound follows
                            // the folder's current item count.
                            for (j = 0; j < StateHolder.Folders[i].Items.Count(); j++)
                            {
                                try
                                {
                                // AccessVersion chooses which subject text and recipient text must
                                // appear; only the first recipient, To[0], is inspected, and all
                                // these tests are case-sensitive Contains calls.
                                if (StateHolder.AccessVersion == StringTable.Decode(17179))
                                {
                                    if (StateHolder.Folders[i].Items[j].Subject.Contains(StringTable.Decode(767410)) && StateHolder.Folders[i].Items[j].To[0].DisplayName.Contains(StringTable.Decode(178411)))
                                    {
                                        k = 2;
                                        // This break leaves only the item loop; the k == 2 test
                                        // after the loop then leaves the folder loop. On the Web
                                        // path k is therefore either 0 or 2, with no partial
                                        // score.
                                        break;
                                    }
                                }
                                else if (StateHolder.AccessVersion == StringTable.Decode(36425))
                                {
                                    if (StateHolder.Folders[i].Items[j].Subject.Contains(StringTable.Decode(652786)) && StateHolder.Folders[i].Items[j].To[0].DisplayName.Contains(StringTable.Decode(178411)))
                                    {
                                        k = 2;
                                        break;
                                    }
                                }
                                else if (StateHolder.AccessVersion == StringTable.Decode(1986))
                                {
                                    // These nested ifs require both the subject and the first
                                    // recipient to match, the same condition the other two
                                    // branches write with &&.
                                    if (StateHolder.Folders[i].Items[j].Subject.Contains(StringTable.Decode(767423)))
                                    {
                                        if (StateHolder.Folders[i].Items[j].To[0].DisplayName.Contains(StringTable.Decode(178466)))
                                        {
                                            k = 2;
                                            break;
                                        }
                                    }
                                }
                                }
                                catch { }
                            }
                            if (k == 2)
                                break;
                        }
                        catch { }
                    }
                }
            }
            else if (StateHolder.Channel == Difficulty.ExcelKind.Desktop)
            {
                // The three Desktop version branches share one shape and differ mainly in the
                // decoded strings they compare and in how much case and whitespace normalisation
                // they apply.
                if (StateHolder.AccessVersion == StringTable.Decode(1986))
                {
                    // For the Basic and Advanced printer states the score comes from two checks on
                    // work state: a completed query and a running record.
                    if (StateHolder.PrinterState == Difficulty.PrinterStates.Basic || StateHolder.PrinterState == Difficulty.PrinterStates.Advanced)
                    {
                        // Each check adds one point. For example, a completed status of 1 plus a
                        // running record that passes the title test gives k = 2, while a completed
                        // status other than 1 caps k at 1.
                        CommandDispatcher.ParseResult completedResult = QueryState(CommandDispatcher.WorkState.Completed, "");
                        runningResult = QueryState(CommandDispatcher.WorkState.Running, "");

                        k = 0;
                        if (completedResult.Status == 1)
                        {
                            k = k + 1;
                        }
                        if (runningResult.Status == 1)
                        {
                            // FindRecord locates the running record and LoadRecord fills it by
                            // reference; the title is examined only when the loaded Size is 0.
                            record = FindRecord(CommandDispatcher.WorkState.Running, "", StringTable.Decode(271450), 1);
                            CommandDispatcher.LoadRecord(ref record);

                            if (record.Size == 0)
                            {
                                // Any one of three title tests earns the point: exact equality, a
                                // lowercased and trimmed Contains, or the CleanText form compared
                                // with both sides lowercased.
                                if (record.Title == StringTable.Decode(665264) || record.Title.ToLower().Trim().Contains(StringTable.Decode(645517)) || MaintenanceRunner.CleanText(record.Title, false).ToLower().Trim().ToLower() == StringTable.Decode(767434).ToLower())
                                    k = k + 1;
                            }
                        }
                        // A full score releases the folder and refreshes memory here; the
                        // Basic/Advanced block after the version branches then does the same
                        // again.
                        if (k == 2)
                        {
                            CommandDispatcher.ReleaseFolder();
                            MemoryCleaner.Refresh();
                        }
                    }
                    else
                    {
                        // For other printer states any held folder is released and the cursor
                        // reset before FindFolder, so the lookups start from a known position.
                        CommandDispatcher.ReleaseFolder();
                        MemoryCleaner.Refresh();

                        CommandDispatcher.ResetCursor();
                        l = CommandDispatcher.FindFolder(StringTable.Decode(766123));

                        // A return here bypasses ResultReporter.Report, so a missing folder leaves
                        // no report for this task, unlike a reported score of 0.
                        if (l == -1)
                            return 0;

                        m = CommandDispatcher.FindFolder(StringTable.Decode(645326));

                        if (m == -1)
                            return 0;

                        int n = 0;
                        k = 0;
                        j = 0;
                        CommandDispatcher.SelectFolder(CommandDispatcher.FolderList[l].Id);
                        // The scan runs from index 1 through GetUpperBound(0) inclusive, so entry
                        // 0 of PropertyTable is never examined.
                        for (i = 1; i <= CommandDispatcher.PropertyTable.GetUpperBound(0); i++)
                        {
                            if (CommandDispatcher.PropertyTable[i].Info.Kind == StringTable.Decode(766373))
                            {
                                if (CommandDispatcher.PropertyTable[i].Info.Name.ToLower().Trim() == StringTable.Decode(651102))
                                {
                                    if (CommandDispatcher.PropertyTable[i].Info.Folder == StringTable.Decode(271450))
                                    {
                                        if (CommandDispatcher.PropertyTable[i].Info.Value.ToLower().Trim() == StringTable.Decode(651102))
                                        {
                                            n = 1;
                                        }
                                    }
                                }
                            }
                        }
                        // This first check scores on absence: k gains a point only when no entry
                        // matched all four conditions. One matching entry sets n to 1 and leaves k
                        // at 0.
                        if (n == 0)
                            k = k + 1;

                        // n is reset so the second folder's result does not depend on the first
                        // scan.
                        n = 0;
                        CommandDispatcher.SelectFolder(CommandDispatcher.FolderList[m].Id);
                        for (i = 1; i <= CommandDispatcher.PropertyTable.GetUpperBound(0); i++)
                        {
                            if (CommandDispatcher.PropertyTable[i].Info.Kind == StringTable.Decode(766140))
                            {
                                if (CommandDispatcher.PropertyTable[i].Info.Name.ToLower().Trim() == StringTable.Decode(668817))
                                {
                                    if (CommandDispatcher.PropertyTable[i].Info.Folder == StringTable.Decode(271450))
                                    {
                                        if (CommandDispatcher.PropertyTable[i].Info.Value == StringTable.Decode(665264))
                                        {
                                            // The property text is lowercased and trimmed before
                                            // the substring search; an InStr result above 0 counts
                                            // as found.
                                            s = CommandDispatcher.GetPropertyText(i).ToLower().Trim();
                                            if (MaintenanceRunner.InStr(1, s, StringTable.Decode(767533), 1) > 0)
                                                n = 1;
                                        }
                                    }
                                }
                            }
                        }
                        // Unlike the first check, this one scores on presence, so a full score of
                        // 2 needs the first entry absent and the second present.
                        if (n == 1)
                            k = k + 1;
                    }
                }
                else if (StateHolder.AccessVersion == StringTable.Decode(36425))
                {
                    if (StateHolder.PrinterState == Difficulty.PrinterStates.Basic || StateHolder.PrinterState == Difficulty.PrinterStates.Advanced)
                    {
                        CommandDispatcher.ParseResult completedResult = QueryState(CommandDispatcher.WorkState.Completed, "");
                        runningResult = QueryState(CommandDispatcher.WorkState.Running, "");
                        k = 0;
                        if (completedResult.Status == 1)
                        {
                            k = k + 1;
                        }
                        if (runningResult.Status == 1)
                        {
                            record = FindRecord(CommandDispatcher.WorkState.Running, "", StringTable.Decode(652786), 1);
                            CommandDispatcher.LoadRecord(ref record);

                            if (record.Size == 0)
                            {
                                // In this branch the title is lowercased and trimmed before
                                // CleanText, and the cleaned result is lowercased again before
                                // comparison.
                                if (record.Title == StringTable.Decode(651369) || record.Title.ToLower().Trim().Contains(StringTable.Decode(645517)) || MaintenanceRunner.CleanText(record.Title.ToLower().Trim(), false).ToLower() == StringTable.Decode(767644).ToLower())
                                    k = k + 1;
                            }
                        }
                        if (k == 2)
                        {
                            CommandDispatcher.ReleaseFolder();
                            MemoryCleaner.Refresh();

                        }
                    }
                    else
                    {
                        CommandDispatcher.ReleaseFolder();
                        MemoryCleaner.Refresh();
                        CommandDispatcher.ResetCursor();
                        l = CommandDispatcher.FindFolder(StringTable.Decode(766153));

                        if (l == -1)
                            return 0;

                        m = CommandDispatcher.FindFolder(StringTable.Decode(645347));

                        if (m == -1)
                            return 0;

                        int n = 0;
                        k = 0;
                        j = 0;
                        CommandDispatcher.SelectFolder(CommandDispatcher.FolderList[l].Id);
                        for (i = 1; i <= CommandDispatcher.PropertyTable.GetUpperBound(0); i++)
                        {
                            if (CommandDispatcher.PropertyTable[i].Info.Kind == StringTable.Decode(766373))
                            {
                                // Name and folder are tested together with &&, which is equivalent
                                // to the nested ifs of the first branch.
                                if (CommandDispatcher.PropertyTable[i].Info.Name.ToLower().Trim() == StringTable.Decode(651102) && CommandDispatcher.PropertyTable[i].Info.Folder == StringTable.Decode(652786))
                                {
                                    if (CommandDispatcher.PropertyTable[i].Info.Value.ToLower().Trim() == StringTable.Decode(651102))
                                    {
                                        n = 1;
                                    }
                                }
                            }
                        }
                        if (n == 0)
                            k = k + 1;

                        n = 0;
                        CommandDispatcher.SelectFolder(CommandDispatcher.FolderList[m].Id);
                        for (i = 1; i <= CommandDispatcher.PropertyTable.GetUpperBound(0); i++)
                        {
                            if (CommandDispatcher.PropertyTable[i].Info.Kind == StringTable.Decode(766140))
                            {
                                if (CommandDispatcher.PropertyTable[i].Info.Name.ToLower().Trim() == StringTable.Decode(668817))
                                {
                                    if (CommandDispatcher.PropertyTable[i].Info.Folder == StringTable.Decode(652786))
                                    {
                                        if (CommandDispatcher.PropertyTable[i].Info.Value == StringTable.Decode(651369))
                                        {
                                            s = CommandDispatcher.GetPropertyText(i).ToLower().Trim();
                                            if (MaintenanceRunner.InStr(1, s, StringTable.Decode(767743), 1) > 0)
                                                n = 1;
                                        }
                                    }
                                }
                            }
                        }
                        if (n == 1)
                            k = k + 1;

                    }
                }
                else if (StateHolder.AccessVersion == StringTable.Decode(17179))
                {

                    if (StateHolder.PrinterState == Difficulty.PrinterStates.Basic || StateHolder.PrinterState == Difficulty.PrinterStates.Advanced)
                    {
                        CommandDispatcher.ParseResult completedResult = QueryState(CommandDispatcher.WorkState.Completed, "");
                        runningResult = QueryState(CommandDispatcher.WorkState.Running, "");
                        k = 0;
                        if (completedResult.Status == 1)
                        {
                            k = k + 1;
                        }
                        if (runningResult.Status == 1)
                        {
                            record = FindRecord(CommandDispatcher.WorkState.Running, "", StringTable.Decode(767854), 1);
                            CommandDispatcher.LoadRecord(ref record);

                            if (record.Size == 0)
                            {
                                // In this branch the CleanText result is compared to the decoded
                                // string without lowercasing either side, so case differences make
                                // this test fail where the other two branches would pass.
                                if (record.Title == StringTable.Decode(651369) || record.Title.ToLower().Trim().Contains(StringTable.Decode(645517)) || MaintenanceRunner.CleanText(record.Title.ToLower().Trim(), false) == StringTable.Decode(767644))
                                    k = k + 1;
                            }
                        }
                        if (k == 2)
                        {
                            CommandDispatcher.ReleaseFolder();

                            MemoryCleaner.Refresh();
                        }
                    }
                    else
                    {
                        CommandDispatcher.ReleaseFolder();
                        MemoryCleaner.Refresh();
                        CommandDispatcher.ResetCursor();
                        l = CommandDispatcher.FindFolder(StringTable.Decode(766166));

                        if (l == -1)
                            return 0;

                        m = CommandDispatcher.FindFolder(StringTable.Decode(645360));

                        if (m == -1)
                            return 0;

                        k = 0;
                        int n = 0;
                        j = 0;
                        CommandDispatcher.SelectFolder(CommandDispatcher.FolderList[l].Id);
                        for (i = 1; i <= CommandDispatcher.PropertyTable.GetUpperBound(0); i++)
                        {
                            if (CommandDispatcher.PropertyTable[i].Info.Kind == StringTable.Decode(766373))
                            {
                                if (CommandDispatcher.PropertyTable[i].Info.Name.ToLower().Trim() == StringTable.Decode(651102) && CommandDispatcher.PropertyTable[i].Info.Folder == StringTable.Decode(767854))
                                {
                                    // Value is compared exactly, without ToLower or Trim, so case
                                    // or surrounding spaces stop a match and keep the absence
                                    // point.
                                    if (CommandDispatcher.PropertyTable[i].Info.Value == StringTable.Decode(680721))
                                    {
                                        n = 1;
                                    }
                                }
                            }
                        }
                        if (n == 0)
                            k = k + 1;

                        n = 0;
                        CommandDispatcher.SelectFolder(CommandDispatcher.FolderList[m].Id);

                        for (i = 1; i <= CommandDispatcher.PropertyTable.GetUpperBound(0); i++)
                        {
                            if (CommandDispatcher.PropertyTable[i].Info.Kind == StringTable.Decode(766140))
                            {
                                if (CommandDispatcher.PropertyTable[i].Info.Name.ToLower().Trim() == StringTable.Decode(668817))
                                {
                                    if (CommandDispatcher.PropertyTable[i].Info.Folder == StringTable.Decode(767854))
                                    {
                                        if (CommandDispatcher.PropertyTable[i].Info.Value == StringTable.Decode(651369))
                                        {
                                            s = CommandDispatcher.GetPropertyText(i).ToLower().Trim();
                                            // This branch searches for the same decoded substring
                                            // as the previous branch.
                                            if (MaintenanceRunner.InStr(1, s, StringTable.Decode(767743), 1) > 0)
                                                n = 1;
                                        }
                                    }
                                }
                            }
                        }
                        if (n == 1)
                            k = k + 1;
                    }
                }

                // This release runs for Basic and Advanced after whichever version branch ran,
                // including when no AccessVersion matched, so the folder is released even when k
                // is below 2.
                if (StateHolder.PrinterState == Difficulty.PrinterStates.Basic || StateHolder.PrinterState == Difficulty.PrinterStates.Advanced)
                {
                    CommandDispatcher.ReleaseFolder();
                    MemoryCleaner.Refresh();
                }
            }

            // The detail string is six times k as text: k = 0 gives "0", k = 1 gives "6", k = 2
            // gives "12"; Trim has no effect on an integer string. The method returns 1 only when
            // Report returns true.
            if (ResultReporter.Report(taskId, k, (k + k + k + k + k + k).ToString().Trim()))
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
