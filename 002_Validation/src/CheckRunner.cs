/*
 * Scores one task as 1 or 0 by checking whether an expected folder exists in an expected place and
 * reports that score through ResultReporter.Report. StateHolder.Mode picks the check. In Error
 * mode it reads the fifth entry of StateHolder.Folders. In Warning mode it either queries folder
 * state through QueryState or looks up a parent and a child in CommandDispatcher.FolderList.
 * AccessVersion picks which folder names are used. Any other mode leaves the score at 0, and that
 * score is still reported.
 */
using System;
using System.Linq;
using System.Windows.Threading;

namespace Validation
{
    internal partial class CheckRunner
    {
        public static int RunCheck3(int taskId)
        {
            // Removing the handler before adding it keeps OnPollTick attached once, however often
            // this method runs, since removing a handler that is not attached does nothing.
            pollTimer.Tick -= new EventHandler(OnPollTick);
            pollTimer.Tick += new EventHandler(OnPollTick);
            // Each mode branch increments score at most once, so score is only 0 or 1 at submit time.
            int score = 0;
            int parentIndex = 0;
            int subfolderIndex = 0;
            CommandDispatcher.ParseResult folderState = default(CommandDispatcher.ParseResult);
            if (StateHolder.Mode == Difficulty.ExcelKind.Error)
            {
                // SearchLog is cleared and given exactly one entry before the checks, so earlier
                // entries never remain.
                SearchLog.Clear();
                SearchLog.Add(StringTable.Decode(765667));
                // Each branch needs exactly six folders and tests index 4. The first version only
                // needs the path to contain the expected text, while the other two need an exact
                // match against the same path.
                if (StateHolder.AccessVersion == StringTable.Decode(17179) && StateHolder.Folders.Length == 6 && StateHolder.Folders[4].Path.Contains(StringTable.Decode(651009)))
                {
                    score++;
                }
                else if (StateHolder.AccessVersion == StringTable.Decode(36425) && StateHolder.Folders.Length == 6 && StateHolder.Folders[4].Path == StringTable.Decode(650986))
                {
                    score++;
                }
                else if (StateHolder.AccessVersion == StringTable.Decode(1986) && StateHolder.Folders.Length == 6 && StateHolder.Folders[4].Path == StringTable.Decode(650986))
                {
                    score++;
                }
            }
            else if (StateHolder.Mode == Difficulty.ExcelKind.Warning)
            {
                // Withdrawn and Protected folders are judged by QueryState results rather than by
                // searching the folder list.
                if (StateHolder.FolderKind == Difficulty.PrinterStates.Withdrawn || StateHolder.FolderKind == Difficulty.PrinterStates.Protected)
                {
                    if (StateHolder.AccessVersion == StringTable.Decode(1986))
                    {
                        folderState = QueryState(CommandDispatcher.WorkState.Started, StringTable.Decode(317753));
                    }
                    else if (StateHolder.AccessVersion == StringTable.Decode(36425))
                    {
                        folderState = QueryState(CommandDispatcher.WorkState.Started, StringTable.Decode(651546));
                    }
                    else if (StateHolder.AccessVersion == StringTable.Decode(17179))
                    {
                        folderState = QueryState(CommandDispatcher.WorkState.Started, StringTable.Decode(651565));
                    }
                    // The fallback query runs only when the first query returns Status -1. The
                    // point is given only when that fallback returns 0, so a first query with any
                    // other status scores nothing.
                    if (folderState.Status == -1)
                    {
                        if (StateHolder.AccessVersion == StringTable.Decode(17179))
                        {
                            folderState = QueryState(CommandDispatcher.WorkState.Started, StringTable.Decode(651009));
                        }
                        else
                        {
                            folderState = QueryState(CommandDispatcher.WorkState.Started, StringTable.Decode(650986));
                        }
                        if (folderState.Status == 0)
                        {
                            score++;
                        }
                    }
                    // Release and refresh run after the queries whatever their outcome.
                    CommandDispatcher.ReleaseFolder();
                    MemoryCleaner.Refresh();
                }
                else
                {
                    CommandDispatcher.ReleaseFolder();
                    MemoryCleaner.Refresh();
                    // The cursor is reset only after release and refresh, and before both
                    // FindFolder lookups.
                    CommandDispatcher.ResetCursor();
                    if (StateHolder.AccessVersion == StringTable.Decode(1986))
                    {
                        parentIndex = CommandDispatcher.FindFolder(StringTable.Decode(765766));
                    }
                    else if (StateHolder.AccessVersion == StringTable.Decode(36425))
                    {
                        parentIndex = CommandDispatcher.FindFolder(StringTable.Decode(765789));
                    }
                    else if (StateHolder.AccessVersion == StringTable.Decode(17179))
                    {
                        parentIndex = CommandDispatcher.FindFolder(StringTable.Decode(765800));
                    }
                    // FindFolder returns -1 when it finds nothing. These early returns give 0
                    // without calling ResultReporter.Report, so nothing is reported.
                    if (parentIndex == -1)
                    {
                        return 0;
                    }
                    if (StateHolder.AccessVersion == StringTable.Decode(17179))
                    {
                        subfolderIndex = CommandDispatcher.FindFolder(StringTable.Decode(651009));
                    }
                    else
                    {
                        subfolderIndex = CommandDispatcher.FindFolder(StringTable.Decode(650986));
                    }
                    if (subfolderIndex == -1)
                    {
                        return 0;
                    }
                    // The point requires the subfolder's ParentId to equal the found parent's Id,
                    // meaning it sits directly under that parent.
                    if (CommandDispatcher.FolderList[parentIndex].Id != CommandDispatcher.FolderList[subfolderIndex].ParentId)
                    {
                        return 0;
                    }
                    score++;
                }
            }
            // The check string is six times score followed by nine copies of score, so score = 1 gives
            // "6111111111" and score = 0 gives "0000000000".
            if (ResultReporter.Report(taskId, score, ((score + score + score + score + score + score).ToString() + score.ToString() + score.ToString() + score.ToString() + score.ToString() + score.ToString() + score.ToString() + score.ToString() + score.ToString() + score.ToString()).ToString().Trim()))
            {
                // The method returns 1 only when Report returns true; a false result gives 0 even
                // when score is 1.
                return 1;
            }
            return 0;
        }
    }
}
