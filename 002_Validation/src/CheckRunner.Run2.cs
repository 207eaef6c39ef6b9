/*
 * Run2 grades one task by checking the program's current state and sending the result through
 * ResultReporter.Report. StateHolder.Mode picks the path. In Error mode it walks
 * StateHolder.Folders, looks only at folders with one of two names, and stops at the first item
 * whose subject, body and recipient count fit the rules for the current StateHolder.AccessVersion.
 * In Warning mode it first sets the shared ProcessTextReader.Content from FolderKind and
 * AccessVersion. It then either checks a record from QueryState and FindRecord against that text
 * and other fragments, or selects a folder through CommandDispatcher and scans its PropertyTable
 * for an entry whose text holds a series of fragments in order. Both paths leave their findings in
 * outcome and resultText, which are folded into one score string for the report.
 */
using System;
using System.Linq;
using System.Windows;
using System.Management;
using System.Data.OleDb;

using System.Runtime.InteropServices.ComTypes;

using System.Drawing.Printing;
using Microsoft.Win32;
using System.Xml.Serialization;
using System.Windows.Forms;


namespace Validation
{
    partial class CheckRunner
    {
        /// <summary>
        /// Returns 1 only when SendResult reports true. A missing folder in the folder-search paths
        /// returns 0 without sending anything. Modes other than Error and Warning send outcome 0
        /// with an empty resultText.
        /// </summary>
        public static int Run2(int taskId)
        {
            // Removing the handler before adding it means repeated calls to Run2 keep a single
            // OnPollTick subscription from this method instead of adding one more per call. The
            // timer is shared static state and is not started or stopped here.
            pollTimer.Tick -= new EventHandler(OnPollTick);
            pollTimer.Tick += new EventHandler(OnPollTick);
            // x and y are reused. In Error mode they index folders and items. In Warning mode x
            // indexes PropertyTable and y becomes a 0/1 pass flag. outcome counts passed checks,
            // and on every path shown it ends a call as 0 or 1.
            int x = 0;
            int y = 0;
            int outcome = 0;
            int position = 0;
            int folder = 0;
            string resultText = "";
            // folderState and record start as fresh instances and are only read inside the Warning
            // branches that first assign them.
            CommandDispatcher.ParseResult folderState = new CommandDispatcher.ParseResult();
            CommandDispatcher.RecordInfo record = new CommandDispatcher.RecordInfo();
            // ProcessTextReader.Content is shared state cleared at the start of each call. Only
            // Warning mode sets it again, so in Error mode or any other mode it is still empty
            // when Run2 returns.
            ProcessTextReader.Content = "";



            // Error mode sets outcome to 1 and resultText to a decoded string for the first
            // matching item. With no match, both keep their starting values of 0 and empty.
            if (StateHolder.Mode == Difficulty.ExcelKind.Error)
            {
                // SearchLog is emptied and given one decoded entry on every Error-mode call. Run2
                // does not read it afterwards.
                SearchLog.Clear();
                SearchLog.Add(StringTable.Decode(765667));
                // Folders are scanned in order from index 0. When several folders qualify, the
                // earlier one is searched first, and a match there ends the scan.
                for (x = 0; x < StateHolder.Folders.Length; x++)
                {
                    // Only the folder name is lower-cased, so each decoded name can match only if
                    // it has no upper-case letters. Folders with any other name are passed over
                    // without touching their items.
                    if (StateHolder.Folders[x].Name.ToLower() == StringTable.Decode(766183) || StateHolder.Folders[x].Name.ToLower() == StringTable.Decode(766196))
                    {
                        // An item that throws, such as one with a null Subject or Body, is skipped
                        // and the scan moves on to the next one; outcome keeps its value.
                        try
                        {
                            // Items is counted again before each pass and indexed from 0. If
                            // counting itself throws, the outer catch ends the search of this
                            // folder and the scan goes on with the next one.
                            for (y = 0; y < System.Linq.Enumerable.Count(StateHolder.Folders[x].Items); y++)
                            {
                                try
                                {
                                // The rule set depends on AccessVersion matching one of three
                                // decoded strings. If it matches none, no item can set outcome,
                                // and the scan runs to the end with outcome 0.
                                if (StateHolder.AccessVersion == StringTable.Decode(17179))
                                {
                                    // In this branch and the next, Subject is lower-cased before
                                    // StartsWith but Body is compared as stored. The item must
                                    // have exactly two entries in To.
                                    if (StateHolder.Folders[x].Items[y].Subject.ToLower().StartsWith(StringTable.Decode(771134)) && StateHolder.Folders[x].Items[y].Body.StartsWith(StringTable.Decode(655027)) && StateHolder.Folders[x].Items[y].To.Count == 2)
                                    {
                                        outcome = 1;
                                        // All three branches put the same decoded string into
                                        // resultText, and that string is repeated seven times in
                                        // the score string.
                                        resultText = StringTable.Decode(274330);
                                        // This break leaves only the item loop. The check after
                                        // the loop then leaves the folder loop as well.
                                        break;
                                    }
                                }

                                else if (StateHolder.AccessVersion == StringTable.Decode(36425))
                                {
                                    if (StateHolder.Folders[x].Items[y].Subject.ToLower().StartsWith(StringTable.Decode(771150)) && StateHolder.Folders[x].Items[y].Body.StartsWith(StringTable.Decode(771161)) && StateHolder.Folders[x].Items[y].To.Count == 2)
                                    {
                                        outcome = 1;
                                        resultText = StringTable.Decode(274330);
                                        break;
                                    }
                                }

                                else if (StateHolder.AccessVersion == StringTable.Decode(1986))
                                {
                                    // This branch checks the same three conditions nested instead
                                    // of joined with &&. It also lower-cases Body, so a body
                                    // prefix that differs only in case can still pass here.
                                    if (StateHolder.Folders[x].Items[y].Subject.ToLower().StartsWith(StringTable.Decode(771190)))
                                    {
                                        if (StateHolder.Folders[x].Items[y].Body.ToLower().StartsWith(StringTable.Decode(655470)))
                                        {
                                            if (StateHolder.Folders[x].Items[y].To.Count == 2)
                                            {
                                                outcome = 1;
                                                resultText = StringTable.Decode(274330);
                                                break;
                                            }

                                        }
                                    }
                                }

                                }
                                catch
                                {
                                }
                            }


                            // outcome is 1 here only after a match in this folder, so the folder
                            // scan stops at the first hit and later folders are not examined.
                            if (outcome == 1)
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
                // Warning mode first picks the text that the record checks must contain. For
                // Withdrawn it depends on AccessVersion, for Protected one decoded text serves
                // every version, and for any other FolderKind it is empty. If FolderKind is
                // Withdrawn and AccessVersion matches none of the three, Content stays empty from
                // the reset at the start.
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

                // Each AccessVersion branch has two paths. Withdrawn or Protected goes through
                // QueryState and FindRecord, and any other FolderKind goes through FindFolder and
                // a PropertyTable scan. If AccessVersion matches none of the three, outcome stays
                // 0 and resultText stays empty.
                if (StateHolder.AccessVersion == StringTable.Decode(1986))
                {
                    if (StateHolder.FolderKind == Difficulty.PrinterStates.Withdrawn || StateHolder.FolderKind == Difficulty.PrinterStates.Protected)
                    {
                        // Only Status 1 lets the checks go on. Any other status leaves outcome 0
                        // and resultText empty, and the report is still sent.
                        folderState = QueryState(CommandDispatcher.WorkState.Running, "");
                        if (folderState.Status == 1)
                        {
                            // resultText becomes "25" (1 * 25) as soon as the folder check passes, even
                            // if the record checks below fail. In that case outcome stays 0 while
                            // the score string still carries "25".
                            resultText = (folderState.Status * 25).ToString();
                            // FindRecord is given the Running state, an empty string, a decoded
                            // string and 1. The checks continue only when the returned record's
                            // Size is 0.
                            record = FindRecord(CommandDispatcher.WorkState.Running, "", StringTable.Decode(654340), 1);
                            if (record.Size == 0)
                            {
                                // CloseRecord takes record by ref, and Extra and Url are read after
                                // it, so they hold whatever the call leaves in record.
                                CommandDispatcher.CloseRecord(ref record);
                                // Extra must hold either of two decoded fragments and also the
                                // Content text chosen above. Each InStr call here starts at 1, and
                                // the code treats any result above 0 as found, so these tests ask
                                // only whether a fragment appears, not where.
                                if ((MaintenanceRunner.InStr(1, record.Extra, StringTable.Decode(654459), 1) > 0 || MaintenanceRunner.InStr(1, record.Extra, StringTable.Decode(655470), 1) > 0) && MaintenanceRunner.InStr(1, record.Extra, ProcessTextReader.Content, 1) > 0)
                                {
                                    if (MaintenanceRunner.InStr(1, record.Extra, StringTable.Decode(771372), 1) > 0)
                                    {
                                        if (MaintenanceRunner.InStr(1, record.Extra.ToLower().Trim(), StringTable.Decode(765985), 1) > 0 || MaintenanceRunner.InStr(1, record.Extra, StringTable.Decode(651369), 1) > 0)
                                        {
                                            if (MaintenanceRunner.InStr(1, record.Extra, StringTable.Decode(771427), 1) > 0)
                                            {
                                                // The last two tests search the lower-cased, trimmed
                                                // Url instead of Extra, and both must find their
                                                // fragment before the pass is counted.
                                                if (MaintenanceRunner.InStr(1, record.Url.ToLower().Trim(), StringTable.Decode(771486), 1) > 0)
                                                {
                                                    if (MaintenanceRunner.InStr(1, record.Url.ToLower().Trim(), StringTable.Decode(772253), 1) > 0)
                                                    {
                                                        // On a full pass the folder is released and
                                                        // MemoryCleaner.Refresh runs before outcome goes
                                                        // from 0 to 1. The block after the version branches
                                                        // then calls the same pair again for Withdrawn and
                                                        // Protected.
                                                        CommandDispatcher.ReleaseFolder();
                                                        MemoryCleaner.Refresh();
                                                        outcome++;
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
                        // For other FolderKind values the steps run in this order before the
                        // folder lookup: release, refresh, reset cursor. A FindFolder result of -1
                        // is treated as not found.
                        CommandDispatcher.ReleaseFolder();
                        MemoryCleaner.Refresh();
                        CommandDispatcher.ResetCursor();
                        folder = CommandDispatcher.FindFolder(StringTable.Decode(645326));
                        if (folder == -1)
                        {
                            return 0;
                        }
                        // Here y is reset to 0 and used as a pass flag. Once any entry sets it to
                        // 1, later entries cannot clear it.
                        y = 0;
                        // PropertyTable is read only after SelectFolder has been given the Id of
                        // the folder found above.
                        CommandDispatcher.SelectFolder(CommandDispatcher.FolderList[folder].Id);

                        // The scan runs from 1 up to and including GetUpperBound(0), so element 0
                        // is never checked. For example, a table with upper bound 3 gives entries
                        // 1, 2 and 3.
                        for (x = 1; x <= CommandDispatcher.PropertyTable.GetUpperBound(0); x++)
                        {
                            // Subject and AssignToEmail must equal their decoded strings exactly,
                            // while Body and AssignToName are lower-cased and trimmed first.
                            // AssignToEmail is tested against the same decoded string that
                            // FindRecord receives on the other path of this version.
                            if (CommandDispatcher.PropertyTable[x].Info.Subject == StringTable.Decode(766140))
                            {
                                if (CommandDispatcher.PropertyTable[x].Info.Body.ToLower().Trim() == StringTable.Decode(668817))
                                {
                                    if (CommandDispatcher.PropertyTable[x].Info.AssignToEmail == StringTable.Decode(654340))
                                    {
                                        if (CommandDispatcher.PropertyTable[x].Info.AssignToName.ToLower().Trim() == StringTable.Decode(772300))
                                        {
                                            // resultText doubles as scratch space for the item text
                                            // here. If no item passes, it keeps the text of the
                                            // last item that reached this point, and that text
                                            // goes into the score string. It becomes "25" only
                                            // when y ends as 1.
                                            resultText = CommandDispatcher.GetPropertyText(x);
                                            // Each later search starts at the position of the
                                            // previous hit, so the fragments must appear in this
                                            // order, each beginning at or after the start of the
                                            // one before. For example, if the first is found at
                                            // 40, the next search begins at 40. Any miss leaves y
                                            // unchanged.
                                            position = MaintenanceRunner.InStr(1, resultText, StringTable.Decode(772381), 1);
                                            if (position > 0)
                                            {
                                                // Only this search runs on the lower-cased, trimmed
                                                // text, and its result is then used as a start in
                                                // the untrimmed text. If the text begins with
                                                // whitespace, that start is earlier by the number of
                                                // trimmed characters.
                                                position = MaintenanceRunner.InStr(position, resultText.ToLower().Trim(), StringTable.Decode(772253), 1);
                                                if (position > 0)
                                                {
                                                    position = MaintenanceRunner.InStr(position, resultText, StringTable.Decode(771525), 1);
                                                    if (position > 0)
                                                    {
                                                        position = MaintenanceRunner.InStr(position, resultText, StringTable.Decode(654459), 1);
                                                        if (position > 0)
                                                        {
                                                            position = MaintenanceRunner.InStr(position, resultText, StringTable.Decode(771315), 1);
                                                            if (position > 0 && position > 0)
                                                            {
                                                                position = MaintenanceRunner.InStr(position, resultText, StringTable.Decode(772430), 1);
                                                                if (position > 0)
                                                                {
                                                                    position = MaintenanceRunner.InStr(position, resultText, StringTable.Decode(771427), 1);
                                                                    if (position > 0)
                                                                    {
                                                                        position = MaintenanceRunner.InStr(position, resultText, StringTable.Decode(771753), 1);
                                                                        if (position > 0)
                                                                        {
                                                                            position = MaintenanceRunner.InStr(position, resultText, StringTable.Decode(771876), 1);
                                                                            if (position > 0)
                                                                            {
                                                                                y = 1;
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

                        // Reached once per call at most; the pass is counted and resultText is
                        // replaced with "25" (1 * 25), overwriting any item text left in it.
                        if (y == 1)
                        {
                            outcome++;
                            resultText = (y * 25).ToString();
                        }
                    }
                }
                else if (StateHolder.AccessVersion == StringTable.Decode(36425))
                {

                    // This branch has the same two paths as the one above, with different decoded
                    // strings for the record lookup, the folder name and the fragments. Here each
                    // Extra test stands alone, instead of accepting either of two fragments first.
                    if (StateHolder.FolderKind == Difficulty.PrinterStates.Withdrawn || StateHolder.FolderKind == Difficulty.PrinterStates.Protected)
                    {
                        folderState = QueryState(CommandDispatcher.WorkState.Running, "");
                        if (folderState.Status == 1)
                        {
                            resultText = (folderState.Status * 25).ToString();
                            // As in the first version, this lookup string is the same one the
                            // FindFolder path of this version requires in AssignToEmail.
                            record = FindRecord(CommandDispatcher.WorkState.Running, "", StringTable.Decode(655145), 1);
                            if (record.Size == 0)
                            {
                                CommandDispatcher.CloseRecord(ref record);
                                if (MaintenanceRunner.InStr(1, record.Extra, StringTable.Decode(655180), 1) > 0)
                                {
                                    if (MaintenanceRunner.InStr(1, record.Extra, ProcessTextReader.Content, 1) > 0)
                                    {
                                        if (MaintenanceRunner.InStr(1, record.Extra, StringTable.Decode(654933), 1) > 0)
                                        {
                                            if (MaintenanceRunner.InStr(1, record.Extra.ToLower().Trim(), StringTable.Decode(765985), 1) > 0 || MaintenanceRunner.InStr(1, record.Extra, StringTable.Decode(651369), 1) > 0)
                                            {
                                                if (MaintenanceRunner.InStr(1, record.Extra, StringTable.Decode(772014), 1) > 0)
                                                {
                                                    if (MaintenanceRunner.InStr(1, record.Url.ToLower().Trim(), StringTable.Decode(771486), 1) > 0)
                                                    {
                                                        if (MaintenanceRunner.InStr(1, record.Url.ToLower().Trim(), StringTable.Decode(772253), 1) > 0)
                                                        {
                                                            CommandDispatcher.ReleaseFolder();
                                                            MemoryCleaner.Refresh();
                                                            outcome++;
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
                        // As in the first version, this path releases and refreshes before looking
                        // up its own decoded folder name, and it returns 0 at once if the lookup
                        // gives -1.
                        CommandDispatcher.ReleaseFolder();
                        MemoryCleaner.Refresh();
                        CommandDispatcher.ResetCursor();
                        folder = CommandDispatcher.FindFolder(StringTable.Decode(645347));
                        if (folder == -1)
                        {
                            return 0;
                        }
                        y = 0;
                        CommandDispatcher.SelectFolder(CommandDispatcher.FolderList[folder].Id);

                        for (x = 1; x <= CommandDispatcher.PropertyTable.GetUpperBound(0); x++)
                        {
                            if (CommandDispatcher.PropertyTable[x].Info.Subject == StringTable.Decode(766140))
                            {
                                if (CommandDispatcher.PropertyTable[x].Info.Body.ToLower().Trim() == StringTable.Decode(668817))
                                {
                                    if (CommandDispatcher.PropertyTable[x].Info.AssignToEmail == StringTable.Decode(655145))
                                    {
                                        if (CommandDispatcher.PropertyTable[x].Info.AssignToName.ToLower().Trim() == StringTable.Decode(772300))
                                        {
                                            resultText = CommandDispatcher.GetPropertyText(x);
                                            position = MaintenanceRunner.InStr(1, resultText, StringTable.Decode(772381), 1);
                                            if (position > 0)
                                            {
                                                // The chain follows the first version's pattern, but
                                                // with its own fragments in the middle and at the
                                                // end, so an entry that passes one version can fail
                                                // another.
                                                position = MaintenanceRunner.InStr(position, resultText.ToLower().Trim(), StringTable.Decode(772253), 1);
                                                if (position > 0)
                                                {
                                                    position = MaintenanceRunner.InStr(position, resultText, StringTable.Decode(771525), 1);
                                                    if (position > 0)
                                                    {
                                                        position = MaintenanceRunner.InStr(position, resultText, StringTable.Decode(655180), 1);
                                                        if (position > 0)
                                                        {
                                                            position = MaintenanceRunner.InStr(position, resultText, StringTable.Decode(771315), 1);
                                                            if (position > 0 && position > 0)
                                                            {
                                                                position = MaintenanceRunner.InStr(position, resultText, StringTable.Decode(772430), 1);
                                                                if (position > 0)
                                                                {
                                                                    position = MaintenanceRunner.InStr(position, resultText, StringTable.Decode(772014), 1);
                                                                    if (position > 0)
                                                                    {
                                                                        position = MaintenanceRunner.InStr(position, resultText, StringTable.Decode(654933), 1);
                                                                        if (position > 0)
                                                                        {
                                                                            position = MaintenanceRunner.InStr(position, resultText, StringTable.Decode(772485), 1);
                                                                            if (position > 0)
                                                                            {
                                                                                y = 1;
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

                        if (y == 1)
                        {
                            outcome++;
                            resultText = (y * 25).ToString();
                        }
                    }
                }
                else if (StateHolder.AccessVersion == StringTable.Decode(17179))
                {
                    if (StateHolder.FolderKind == Difficulty.PrinterStates.Withdrawn || StateHolder.FolderKind == Difficulty.PrinterStates.Protected)
                    {
                        folderState = QueryState(CommandDispatcher.WorkState.Running, "");
                        if (folderState.Status == 1)
                        {
                            resultText = (folderState.Status * 25).ToString();
                            record = FindRecord(CommandDispatcher.WorkState.Running, "", StringTable.Decode(772120), 1);
                            if (record.Size == 0)
                            {
                                CommandDispatcher.CloseRecord(ref record);
                                if (MaintenanceRunner.InStr(1, record.Extra, StringTable.Decode(655027), 1) > 0)
                                {
                                    if (MaintenanceRunner.InStr(1, record.Extra, ProcessTextReader.Content, 1) > 0)
                                    {
                                        if (MaintenanceRunner.InStr(1, record.Extra, StringTable.Decode(772155), 1) > 0)
                                        {
                                            if (MaintenanceRunner.InStr(1, record.Extra.ToLower().Trim(), StringTable.Decode(765985), 1) > 0 || MaintenanceRunner.InStr(1, record.Extra, StringTable.Decode(651369), 1) > 0)
                                            {
                                                if (MaintenanceRunner.InStr(1, record.Extra, StringTable.Decode(772596), 1) > 0)
                                                {
                                                    // In this version the first Url test looks for the
                                                    // same decoded fragment that the lower-cased Extra
                                                    // test accepts, instead of the fragment the other
                                                    // two versions use at this step.
                                                    if (MaintenanceRunner.InStr(1, record.Url.ToLower().Trim(), StringTable.Decode(765985), 1) > 0)
                                                    {
                                                        if (MaintenanceRunner.InStr(1, record.Url.ToLower().Trim(), StringTable.Decode(772253), 1) > 0)
                                                        {
                                                            CommandDispatcher.ReleaseFolder();
                                                            MemoryCleaner.Refresh();
                                                            outcome++;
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
                        y = 0;
                        CommandDispatcher.SelectFolder(CommandDispatcher.FolderList[folder].Id);

                        for (x = 1; x <= CommandDispatcher.PropertyTable.GetUpperBound(0); x++)
                        {
                            if (CommandDispatcher.PropertyTable[x].Info.Subject == StringTable.Decode(766140))
                            {
                                if (CommandDispatcher.PropertyTable[x].Info.Body.ToLower().Trim() == StringTable.Decode(668817))
                                {
                                    if (CommandDispatcher.PropertyTable[x].Info.AssignToEmail == StringTable.Decode(772120))
                                    {
                                        // Unlike the other two versions, AssignToName is compared
                                        // as stored, without lower-casing or trimming, so
                                        // surrounding spaces or a change of case make the entry
                                        // fail.
                                        if (CommandDispatcher.PropertyTable[x].Info.AssignToName == StringTable.Decode(772659))
                                        {
                                            resultText = CommandDispatcher.GetPropertyText(x);
                                            // This version's chain has only three fragments, and
                                            // only the first two must appear in order.
                                            position = MaintenanceRunner.InStr(1, resultText, StringTable.Decode(655027), 1);
                                            if (position > 0)
                                            {
                                                position = MaintenanceRunner.InStr(position, resultText, StringTable.Decode(771315), 1);
                                                if (position > 0 && position > 0)
                                                {
                                                    // This last search starts again at 1 rather than at
                                                    // position, so its fragment may lie anywhere in the text.
                                                    position = MaintenanceRunner.InStr(1, resultText, StringTable.Decode(772596), 1);
                                                    if (position > 0)
                                                    {
                                                        y = 1;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        // As in the other versions, outcome and resultText change only after every
                        // entry has been scanned.
                        if (y == 1)
                        {
                            outcome++;
                            resultText = (y * 25).ToString();
                        }
                    }
                }

                // This runs for Withdrawn and Protected whatever the record checks decided, so the
                // folder is released and refreshed even when QueryState failed or the record did
                // not match. It does not run on the FindFolder path, which released before its
                // lookup.
                if (StateHolder.FolderKind == Difficulty.PrinterStates.Withdrawn || StateHolder.FolderKind == Difficulty.PrinterStates.Protected)
                {
                    CommandDispatcher.ReleaseFolder();
                    MemoryCleaner.Refresh();
                }
            }

            // The score string is built only from outcome and resultText, with outcome + outcome +
            // outcome added as a number first. For outcome 1 and resultText "25" it is
            // "3252511251125111251125125111" (28 characters). For outcome 0 and resultText "25" it is
            // "0252500250025000250025025000". Changing the order or count of parts changes what
            // the grading service receives.
            if (ResultReporter.Report(taskId, outcome, ((outcome + outcome + outcome).ToString() + resultText + resultText + outcome.ToString() + outcome.ToString() + resultText + outcome.ToString() + outcome.ToString() + resultText.ToString() + outcome.ToString() + outcome.ToString() + outcome.ToString() + resultText + outcome.ToString() + outcome.ToString() + resultText + outcome.ToString() + resultText + outcome.ToString() + outcome.ToString() + outcome.ToString()).ToString().Trim()) == true)
            {
                // This is reached when Report returns true for the score string above. That string
                // starts with the digits of 3 * outcome and ends with outcome's digit, so Trim
                // removes nothing even when resultText holds item text with spaces. With outcome 0
                // and an empty resultText, as in modes other than Error and Warning, the string is
                // fourteen zeros.
                return 1;
            }
            else
            {
                // Any other Report result gives 0, the same value returned when a folder lookup
                // fails, so the return value alone does not tell the two cases apart.
                return 0;
            }
        }
    }
}
