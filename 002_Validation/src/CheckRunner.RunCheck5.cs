/*
 * Scores one task from application state in one of two modes, then passes the score and a numeric
 * check code to ResultReporter.Report and returns 1 only when Report accepts them. Both methods
 * first rewire OnPollTick on the shared pollTimer and then branch on StateHolder.Mode. Error mode
 * scans the items of Folders[1]. Warning mode does one of two things. For Withdrawn or Protected
 * folders it queries state through QueryState, and in the detailed method also through FindRecord.
 * For other folders it finds a folder by name through CommandDispatcher and inspects its
 * PropertyTable, which is read only after ReleaseFolder, ResetCursor, FindFolder and SelectFolder
 * have run in that order. RunCheck5 gives credit for an absence, such as no marked item or no
 * visible property, while RunCheckWithDetails gives credit for one specific marked item, record or
 * matching property. A return of 0 means either that Report declined or that a folder lookup
 * failed, and in the second case Report is never called.
 */
using System;
using System.Linq;
using System.Windows.Threading;
using System.Windows;

namespace Validation
{
    partial class CheckRunner
    {
        /// <summary>
        /// Shared by both methods in this partial class. Each method rewires its Tick handler, but
        /// neither method here assigns, starts or stops the timer.
        /// </summary>
        private static DispatcherTimer pollTimer;
        /// <summary>
        /// Scores one task from the state left behind. Error mode inspects the marked items in
        /// Folders[1]; Warning mode inspects a folder's properties. Any other Mode reports score=0.
        /// </summary>
        public static int RunCheck5(int taskId)
        {
            // pollTimer must already be assigned before this runs, or this line throws. The
            // handler is taken off first, so it stays attached once.
            pollTimer.Tick -= new EventHandler(OnPollTick);
            pollTimer.Tick += new EventHandler(OnPollTick);
            // d is the loop index and e counts visible properties. score ends at 0 or 1, because
            // each path increments it at most once.
            int d = 0;
            int e = 0;
            int score = 0;
            int folderIndex = 0;
            CommandDispatcher.ParseResult folderState = default(CommandDispatcher.ParseResult);
            if (StateHolder.Mode == Difficulty.ExcelKind.Error)
            {
                // The log is emptied and given one decoded entry before the scan, so each
                // Error-mode run starts the log fresh.
                SearchLog.Clear();
                SearchLog.Add(StringTable.Decode(765667));
                bool markedFound = false;
                // Folders must have at least two entries because index 1 is read. An empty Items
                // array skips the loop, counts as having no marked item, and earns credit.
                for (d = 0; d <= (StateHolder.Folders[1].Items.Length - 1); d++)
                {
                    if (StateHolder.Folders[1].Items[d].Marked)
                    {
                        markedFound = true;
                        // One marked item is enough to deny credit, so the scan stops at the first
                        // one.
                        break;
                    }
                }
                if (markedFound == false)
                {
                    score++;
                }
            }
            else if (StateHolder.Mode == Difficulty.ExcelKind.Warning)
            {
                // Withdrawn and Protected folders are scored from QueryState rather than from a
                // property table.
                if ((StateHolder.FolderKind == Difficulty.PrinterStates.Withdrawn)
                    || (StateHolder.FolderKind == Difficulty.PrinterStates.Protected))
                {
                    folderState = QueryState(CommandDispatcher.WorkState.Started, "");
                    // Credit requires both a zero Size and zero Errors from QueryState. Only then
                    // is the folder released here.
                    if (folderState.Size == 0 && folderState.Errors == 0)
                    {
                        CommandDispatcher.ReleaseFolder();
                        MemoryCleaner.Refresh();
                        score++;
                    }
                }
                else
                {
                    // The folder is released and memory refreshed before the cursor reset and the
                    // lookup. RunCheckWithDetails uses the same order.
                    CommandDispatcher.ReleaseFolder();
                    MemoryCleaner.Refresh();

                    CommandDispatcher.ResetCursor();

                    // If AccessVersion matches none of the three strings, folderIndex stays 0 and folder
                    // entry 0 is selected.
                    if (StateHolder.AccessVersion == StringTable.Decode(1986))
                    {
                        folderIndex = CommandDispatcher.FindFolder(StringTable.Decode(765766));
                    }
                    else if (StateHolder.AccessVersion == StringTable.Decode(36425))
                    {
                        folderIndex = CommandDispatcher.FindFolder(StringTable.Decode(765789));
                    }
                    else if (StateHolder.AccessVersion == StringTable.Decode(17179))
                    {
                        folderIndex = CommandDispatcher.FindFolder(StringTable.Decode(765800));
                    }

                    if (folderIndex == -1)
                    {
                        // A failed lookup returns here, before ResultReporter.Report, so nothing
                        // is reported for this task.
                        return 0;
                    }
                    e = 0;
                    score = 0;
                    // folderIndex must be a valid index into FolderList. PropertyTable is read
                    // only after this selection.
                    CommandDispatcher.SelectFolder(CommandDispatcher.FolderList[folderIndex].Id);
                    // The scan runs from index 1 to GetUpperBound(0) inclusive, so entry 0 is
                    // never examined. A table holding only entry 0 leaves e = 0 and earns credit.
                    for (d = 1; d <= CommandDispatcher.PropertyTable.GetUpperBound(0); d++)
                    {
                        if (CommandDispatcher.PropertyTable[d].Hidden == false)
                        {
                            e++;
                        }
                    }
                    // Credit needs every examined property to be hidden. A single visible property
                    // makes e = 1 and leaves score at 0.
                    if (e == 0)
                    {
                        score++;
                    }
                }
                // This second release runs for Withdrawn and Protected folders whether or not the
                // credit branch above has already released. It never runs for the other kinds,
                // which released before their lookup.
                if ((StateHolder.FolderKind == Difficulty.PrinterStates.Withdrawn)
                    || (StateHolder.FolderKind == Difficulty.PrinterStates.Protected))
                {
                    CommandDispatcher.ReleaseFolder();
                    MemoryCleaner.Refresh();
                }
            }
            // The check code is 8 * score as text, so it is "0" with no credit and "8" with credit. The
            // method returns 1 only when Report returns true.
            if (ResultReporter.Report(taskId, score, (score + score + score + score + score + score + score + score).ToString().Trim()) == true)
            {
                return 1;
            }
            return 0;
        }

        /// <summary>
        /// Scores the same modes as RunCheck5 but rewards a specific match. It keeps two values: k,
        /// which is 0 or 1, is the credit passed to Report, and e feeds the check code. On credit e
        /// always ends at 2. On the property path without credit, e keeps the match count.
        /// </summary>
        public static int RunCheckWithDetails(int taskId)
        {
            pollTimer.Tick -= new EventHandler(OnPollTick);
            pollTimer.Tick += new EventHandler(OnPollTick);
            // d indexes the loops, q holds the found folder index, and s holds the record returned
            // by FindRecord.
            int d = 0;
            int e = 0;
            int k = 0;
            int q = 0;
            CommandDispatcher.RecordInfo s = default(CommandDispatcher.RecordInfo);
            if (StateHolder.Mode == Difficulty.ExcelKind.Error)
            {
                SearchLog.Clear();
                SearchLog.Add(StringTable.Decode(765667));
                // An item earns credit only if it is marked and its Subject contains a decoded
                // string. The first such item sets k = 1 and e = 2 and stops the scan.
                for (d = 0; d <= (StateHolder.Folders[1].Items.Length - 1); d++)
                {
                    // Any exception while checking one item, such as from a null Subject, is
                    // swallowed, and the scan moves on to the next item.
                    try
                    {
                    if (StateHolder.Folders[1].Items[d].Marked)
                    {
                        if (StateHolder.Folders[1].Items[d].Subject.Contains(StringTable.Decode(231191)))
                        {
                            k++;
                            e = 2;
                            break;
                        }
                    }
                    }
                    catch
                    {
                    }
                }
            }
            else if (StateHolder.Mode == Difficulty.ExcelKind.Warning)
            {
                // The three AccessVersion branches have the same shape. They differ only in the
                // decoded strings, the expected Width and how Format is compared. A version that
                // matches none of them leaves k and e at 0.
                if (StateHolder.AccessVersion == StringTable.Decode(1986))
                {
                    if ((StateHolder.FolderKind == Difficulty.PrinterStates.Withdrawn)
                        || (StateHolder.FolderKind == Difficulty.PrinterStates.Protected))
                    {
                        // Unlike RunCheck5, only Size is checked here, not Errors. After that,
                        // FindRecord must also return Size 0, and the loaded record must have Id
                        // 1.
                        if (QueryState(CommandDispatcher.WorkState.Started, "").Size == 0)
                        {
                            s = FindRecord(CommandDispatcher.WorkState.Started, "", StringTable.Decode(645125), 1);
                            if (s.Size == 0)
                            {
                                // s is passed by ref so LoadRecord can update it, and the Id test
                                // reads the updated value.
                                CommandDispatcher.LoadRecord(ref s);
                                if (s.Id == 1)
                                {
                                    CommandDispatcher.ReleaseFolder();
                                    MemoryCleaner.Refresh();
                                    k++;
                                    e++;
                                    // The two increments take e from 0 to 2, the same value Error
                                    // mode sets on credit.
                                    e++;
                                }
                            }
                        }
                    }
                    else
                    {
                        CommandDispatcher.ReleaseFolder();
                        MemoryCleaner.Refresh();

                        CommandDispatcher.ResetCursor();
                        // The folder name matches RunCheck5's branch for the same version. If the
                        // lookup fails, the method returns 0 without calling Report.
                        q = CommandDispatcher.FindFolder(StringTable.Decode(765766));
                        if (q == -1)
                        {
                            return 0;
                        }
                        e = 0;
                        CommandDispatcher.SelectFolder(CommandDispatcher.FolderList[q].Id);
                        // A property counts only when all six tests pass: TypeCode, the lowercased
                        // and trimmed Name, the exact Value, the lowercased and trimmed Format,
                        // Width 1070, and not Hidden. Index 0 is skipped, as in RunCheck5.
                        for (d = 1; d <= CommandDispatcher.PropertyTable.GetUpperBound(0); d++)
                        {
                            if (CommandDispatcher.PropertyTable[d].Info.TypeCode == StringTable.Decode(651369))
                            {
                                if (CommandDispatcher.PropertyTable[d].Info.Name.ToLower().Trim() == StringTable.Decode(645517))
                                {
                                    if (CommandDispatcher.PropertyTable[d].Info.Value == StringTable.Decode(645125))
                                    {
                                        if (CommandDispatcher.PropertyTable[d].Info.Format.ToLower().Trim() == StringTable.Decode(651102))
                                        {
                                            if (CommandDispatcher.PropertyTable[d].Info.Width == 1070)
                                            {
                                                if (CommandDispatcher.PropertyTable[d].Hidden == false)
                                                {
                                                    e++;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        // Exactly one matching property is required. With none, or with two or
                        // more, k stays 0 and e keeps its count, which still appears in the check
                        // code.
                        if (e == 1)
                        {
                            k++;
                            // This step takes e from 1 to 2, so a credited run always reports e =
                            // 2.
                            e++;
                        }
                    }
                }
                else if (StateHolder.AccessVersion == StringTable.Decode(36425))
                {
                    if ((StateHolder.FolderKind == Difficulty.PrinterStates.Withdrawn)
                        || (StateHolder.FolderKind == Difficulty.PrinterStates.Protected))
                    {
                        if (QueryState(CommandDispatcher.WorkState.Started, "").Size == 0)
                        {
                            s = FindRecord(CommandDispatcher.WorkState.Started, "", StringTable.Decode(645206), 1);
                            if (s.Size == 0)
                            {
                                CommandDispatcher.LoadRecord(ref s);
                                if (s.Id == 1)
                                {
                                    CommandDispatcher.ReleaseFolder();
                                    MemoryCleaner.Refresh();
                                    k++;
                                    e++;
                                    e++;
                                }
                            }
                        }
                    }
                    else
                    {
                        CommandDispatcher.ReleaseFolder();
                        MemoryCleaner.Refresh();

                        CommandDispatcher.ResetCursor();
                        q = CommandDispatcher.FindFolder(StringTable.Decode(765789));
                        if (q == -1)
                        {
                            return 0;
                        }
                        e = 0;
                        CommandDispatcher.SelectFolder(CommandDispatcher.FolderList[q].Id);
                        for (d = 1; d <= CommandDispatcher.PropertyTable.GetUpperBound(0); d++)
                        {
                            if (CommandDispatcher.PropertyTable[d].Info.TypeCode == StringTable.Decode(651369))
                            {
                                if (CommandDispatcher.PropertyTable[d].Info.Name.ToLower().Trim() == StringTable.Decode(645517))
                                {
                                    if (CommandDispatcher.PropertyTable[d].Info.Value == StringTable.Decode(645206))
                                    {
                                        if (CommandDispatcher.PropertyTable[d].Info.Format.ToLower().Trim() == StringTable.Decode(651102))
                                        {
                                            // Same tests as the first branch, but with this
                                            // branch's decoded value and Width 936.
                                            if (CommandDispatcher.PropertyTable[d].Info.Width == 936)
                                            {
                                                if (CommandDispatcher.PropertyTable[d].Hidden == false)
                                                {
                                                    e++;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        if (e == 1)
                        {
                            k++;
                            e++;
                        }
                    }

                }
                else if (StateHolder.AccessVersion == StringTable.Decode(17179))
                {
                    if ((StateHolder.FolderKind == Difficulty.PrinterStates.Withdrawn)
                        || (StateHolder.FolderKind == Difficulty.PrinterStates.Protected))
                    {
                        if (QueryState(CommandDispatcher.WorkState.Started, "").Size == 0)
                        {
                            s = FindRecord(CommandDispatcher.WorkState.Started, "", StringTable.Decode(645265), 1);
                            if (s.Size == 0)
                            {
                                CommandDispatcher.LoadRecord(ref s);
                                if (s.Id == 1)
                                {
                                    CommandDispatcher.ReleaseFolder();
                                    MemoryCleaner.Refresh();
                                    k++;
                                    e++;
                                    e++;
                                }
                            }
                        }
                    }
                    else
                    {
                        CommandDispatcher.ReleaseFolder();
                        MemoryCleaner.Refresh();

                        CommandDispatcher.ResetCursor();
                        q = CommandDispatcher.FindFolder(StringTable.Decode(765800));
                        if (q == -1)
                        {
                            return 0;
                        }
                        e = 0;
                        CommandDispatcher.SelectFolder(CommandDispatcher.FolderList[q].Id);
                        for (d = 1; d <= CommandDispatcher.PropertyTable.GetUpperBound(0); d++)
                        {
                            if (CommandDispatcher.PropertyTable[d].Info.TypeCode == StringTable.Decode(651369))
                            {
                                if (CommandDispatcher.PropertyTable[d].Info.Name.ToLower().Trim() == StringTable.Decode(645517))
                                {
                                    if (CommandDispatcher.PropertyTable[d].Info.Value == StringTable.Decode(645265))
                                    {
                                        // This branch compares Format exactly, without ToLower or
                                        // Trim, so any difference in case or surrounding spaces
                                        // makes the match fail. The expected Width here is 607.
                                        if (CommandDispatcher.PropertyTable[d].Info.Format == StringTable.Decode(680721))
                                        {
                                            if (CommandDispatcher.PropertyTable[d].Info.Width == 607)
                                            {
                                                if (CommandDispatcher.PropertyTable[d].Hidden == false)
                                                {
                                                    e++;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        if (e == 1)
                        {
                            k++;
                            e++;
                        }
                    }
                }
                // As in RunCheck5, Withdrawn and Protected folders are released once more at the
                // end, whether or not credit was given.
                if ((StateHolder.FolderKind == Difficulty.PrinterStates.Withdrawn)
                    || (StateHolder.FolderKind == Difficulty.PrinterStates.Protected))
                {
                    CommandDispatcher.ReleaseFolder();
                    MemoryCleaner.Refresh();
                }
            }
            // The code is the text of 10k + 4e, followed by k, then e four times, then k twice,
            // then e. With credit (k = 1, e = 2) it is "18" + "1" + "2222" + "11" + "2" =
            // "1812222112". With k = 0 and e = 0 it is nine zeros. With two matching properties (k
            // = 0, e = 2) it is "802222002".
            if (ResultReporter.Report(taskId, k, ((k + k + k + k + k + k + k + k + e + e + e + e + k + k).ToString() + k.ToString() + e.ToString() + e.ToString() + e.ToString() + e.ToString() + k.ToString() + k.ToString() + e.ToString()).ToString().Trim()) == true)
            {
                // Report's result alone decides the return value; k and e only shape what is sent
                // to it.
                return 1;
            }
            return 0;
        }
    }
}
