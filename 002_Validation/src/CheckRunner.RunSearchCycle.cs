/*
 * Runs one pass/fail check for checkId by searching mail, then reports a score and a digit string
 * built from it. In the Error mode it walks the items of every StateHolder.Folders entry whose
 * lowercased name matches one of two names, and tests each item's subject, first recipient and
 * body against texts chosen by StateHolder.AccessVersion. In the Warning mode it takes one of two
 * routes by StateHolder.FolderKind: for Withdrawn or Protected it gets a record from QueryState
 * and FindRecord and tests its Url and Extra; otherwise it selects a folder through
 * CommandDispatcher and scans the PropertyTable entries. score and resultText then go to
 * ResultReporter.Report, and the result of that call decides the return value. Along the way the
 * method changes shared static state: pollTimer's Tick handler, SearchLog and CommandDispatcher's
 * selected folder.
 */
using System;
using System.Linq;
using System.Windows;
using System.Data.SqlClient;
using System.Windows.Controls;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace Validation
{
    partial class CheckRunner
    {
        /// <summary>
        /// Returns 1 only when ResultReporter.Report returns true, and 0 otherwise. The three early
        /// returns of 0 happen when FindFolder finds no folder, and in that case Report is never
        /// called for this checkId. If Mode is neither Error nor Warning, no search runs, and a
        /// zero score is reported.
        /// </summary>
        public  static int RunSearchCycle(int checkId)
        {
            // The handler is removed before it is added so that OnPollTick stays attached once, no
            // matter how often this method runs. Removing a handler that is not attached does
            // nothing for a standard .NET event.
            pollTimer.Tick -= new System.EventHandler(OnPollTick);
            pollTimer.Tick += new System.EventHandler(OnPollTick);
            // score is the pass flag and only ever ends as 0 or 1, because each mode sets or
            // increments it at most once from 0. resultText is the text joined into the report. d and e are
            // reused: as loop indexes, and later e is the found flag.
            int d = 0; int e = 0; int score = 0; int folderIndex = 0; string resultText = "";
            // folderState and record are read only on the Withdrawn/Protected route of the Warning
            // mode. Elsewhere they keep these new, default-constructed values.
            CommandDispatcher.ParseResult folderState = new CommandDispatcher.ParseResult();
            CommandDispatcher.RecordInfo record = new CommandDispatcher.RecordInfo();

            //Test4U이메일
            if (StateHolder.Mode == Difficulty.ExcelKind.Error)
            {
                // The log is emptied first, so after this call it holds only this one entry from
                // the Error-mode search.
                SearchLog.Clear();
                SearchLog.Add(StringTable.Decode(765667));
                //------------------------------------------------
                //카테고리
                //폴더 -> 우편함

                //최근받은메일로 폴더 변경
                //------------------------------------------------
                for (d = 0; d < StateHolder.Folders.Length; d++)
                {
                    //받은메일, 보낸메일을 제외한 편지함은 건너뜀
                    if (StateHolder.Folders[d].Name.ToLower() != StringTable.Decode(766183) && StateHolder.Folders[d].Name.ToLower() != StringTable.Decode(766196))
                    {
                        // Only folders whose lowercased name equals one of the two decoded names
                        // are searched. Any other folder is skipped without touching its items.
                        continue;
                    }

                    // An exception on any item, such as a message with no recipient when To[0] is
                    // read, skips that item only. The scan moves on to the next item, and score keeps
                    // its value.
                    try
                    {
                        // Count() is evaluated again on every pass, and items are read by index e.
                        // If AccessVersion matches none of the three texts below, the loop visits
                        // every item and changes nothing.
                        for (e = 0; e < StateHolder.Folders[d].Items.Count(); e++)
                        {
                            // This inner try holds the per-item checks. A throw inside it is
                            // swallowed here, so the outer catch only sees failures from Items or
                            // Count() themselves.
                            try
                            {
                            //------------------------------------------------
                            //수신확인보냄
                            //------------------------------------------------
                            if (StateHolder.AccessVersion == StringTable.Decode(17179))
                            {
                                //제목, 받는사람, 내용으로 판단
                                if (StateHolder.Folders[d].Items[e].Subject.Contains(StringTable.Decode(36447)) && StateHolder.Folders[d].Items[e].To[0].DisplayName.Contains(StringTable.Decode(178411)) && StateHolder.Folders[d].Items[e].Body.Contains(StringTable.Decode(769341)))
                                {
                                    score = 1;
                                    resultText = StringTable.Decode(274340);
                                    // This break leaves only the item loop. The score == 1 check below
                                    // is what stops the folder loop.
                                    break;
                                }
                            }
                            //------------------------------------------------
                            //수신확인받음
                            //------------------------------------------------
                            else if (StateHolder.AccessVersion == StringTable.Decode(36425))
                            {
                                //제목, 받는사람, 내용으로 판단
                                if (StateHolder.Folders[d].Items[e].Subject.Contains(StringTable.Decode(36447)) && StateHolder.Folders[d].Items[e].To[0].DisplayName.Contains(StringTable.Decode(178411)) && StateHolder.Folders[d].Items[e].Body.Contains(StringTable.Decode(786206)))
                                {
                                    // Matches on the same subject and recipient texts as the
                                    // branch above. Only the body text checked is different.
                                    score = 1;
                                    resultText = StringTable.Decode(274340);
                                    break;
                                }
                            }
                            //------------------------------------------------
                            //전송오류
                            //------------------------------------------------
                            else if (StateHolder.AccessVersion == StringTable.Decode(1986))
                            {
                                //제목, 받는사람, 내용으로 판단
                                if (StateHolder.Folders[d].Items[e].Subject.ToLower().Contains(StringTable.Decode(313353)))
                                {
                                    // Unlike the two branches above, this branch lowercases the
                                    // subject before the Contains test. The recipient and body
                                    // tests remain case-sensitive.
                                    if (StateHolder.Folders[d].Items[e].To[0].DisplayName.Contains(StringTable.Decode(178466)))
                                    {
                                        if (StateHolder.Folders[d].Items[e].Body.Contains(StringTable.Decode(665305)))
                                        {
                                            score = 1;
                                            resultText = StringTable.Decode(274340);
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
                        // Once any item matches, no later folder is scanned. score and resultText
                        // keep the values from that first match.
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

            //이메일
            if (StateHolder.Mode != Difficulty.ExcelKind.Error)
            {
                //수신확인요청
                if (StateHolder.Mode == Difficulty.ExcelKind.Warning)
                {
                    //------------------------------------------------
                    //전송오류
                    //------------------------------------------------
                    if (StateHolder.AccessVersion == StringTable.Decode(1986))
                    {
                        // Withdrawn or Protected take the record route. Every other FolderKind
                        // value takes the folder-and-PropertyTable route in the else block.
                        if (StateHolder.FolderKind == Difficulty.PrinterStates.Withdrawn || StateHolder.FolderKind == Difficulty.PrinterStates.Protected)
                        {
                            // Only a Status of 1 goes on to the record search. Any other status
                            // leaves score at 0, and resultText stays empty.
                            folderState = QueryState(CommandDispatcher.WorkState.Running, "");
                            if (folderState.Status == 1)
                            {
                                // Result is 1 here, so resultText is always "59".
                                resultText = (folderState.Status * 59).ToString();
                                // FindRecord is given the same subject text that the Error-mode
                                // search uses for this AccessVersion. The code goes on only when
                                // the returned record's Size is 0.
                                record = FindRecord(CommandDispatcher.WorkState.Running, "", StringTable.Decode(313353), 1);
                                if (record.Size == 0)
                                {
                                    // The record is passed by ref, so LoadRecord can fill in the
                                    // Url and Extra fields that the three tests below read.
                                    CommandDispatcher.LoadRecord(ref record);

                                    // Each InStr test here counts as a match when its result is
                                    // above 0. The first Url test uses Url as it is, but the
                                    // second one lowercases and trims it.
                                    if (MaintenanceRunner.InStr(1, record.Url, StringTable.Decode(665264), 1) > 0)
                                    {
                                        if (MaintenanceRunner.InStr(1, record.Url.ToLower().Trim(), StringTable.Decode(765985), 1) > 0)
                                        {
                                            if (MaintenanceRunner.InStr(1, record.Extra, StringTable.Decode(665305), 1) > 0)
                                            {
                                                // On success the folder is released and memory
                                                // refreshed here. The block after this if/else chain
                                                // does the same again for Withdrawn/Protected, so
                                                // both calls run twice when the check passes.
                                                CommandDispatcher.ReleaseFolder();
                                                MemoryCleaner.Refresh();
                                                score = score + 1;
                                            }
                                        }
                                    }
                                }
                            }

                        }
                        else
                        {
                            // This route releases and refreshes before the search, so it starts
                            // from no selected folder. ResetCursor then runs before FindFolder
                            // looks the folder up by name.
                            CommandDispatcher.ReleaseFolder();
                            MemoryCleaner.Refresh();

                            CommandDispatcher.ResetCursor();
                            folderIndex = CommandDispatcher.FindFolder(StringTable.Decode(645326));
                            if (folderIndex == -1)
                            {
                                // Returning here skips the report. The caller gets 0 with nothing
                                // sent to ResultReporter.
                                return 0;
                            }
                            // From here e is the found flag, so it is set to 0 before the scan.
                            e = 0;
                            // The PropertyTable scan below reads entries right after this call.
                            // The folder must therefore be selected first, by the Id found at
                            // folderIndex.
                            CommandDispatcher.SelectFolder(CommandDispatcher.FolderList[folderIndex].Id);

                            // The scan starts at 1 and uses <= on GetUpperBound(0). Index 0 is
                            // skipped and the last index is included: with a table of length 5, d
                            // runs 1 to 4.
                            for (d = 1; d <= CommandDispatcher.PropertyTable.GetUpperBound(0); d++)
                            {
                                // Kind, Subject and Recipient must be exactly equal to their
                                // texts, while Name is lowercased and trimmed before it is
                                // compared.
                                if (CommandDispatcher.PropertyTable[d].Info.Kind == StringTable.Decode(766140))
                                {
                                    if (CommandDispatcher.PropertyTable[d].Info.Name.ToLower().Trim() == StringTable.Decode(668817))
                                    {
                                        if (CommandDispatcher.PropertyTable[d].Info.Subject == StringTable.Decode(313353))
                                        {
                                            if (CommandDispatcher.PropertyTable[d].Info.Recipient == StringTable.Decode(665264))
                                            {
                                                // The loop does not break, so resultText ends as the text of
                                                // the last header that matched on all four fields.
                                                // Once e is 1 it stays 1.
                                                resultText = CommandDispatcher.GetPropertyText(d);
                                                // The body text is found inside the property text
                                                // from GetPropertyText. Any positive InStr result
                                                // sets the flag.
                                                if (MaintenanceRunner.InStr(1, resultText, StringTable.Decode(665305), 1) > 0)
                                                {
                                                    e = 1;
                                                }
                                            }
                                        }
                                    }
                                }
                            }

                            if (e == 1)
                            {
                                // On a match resultText becomes "59". With no match, resultText keeps the last text
                                // read above, and that text goes into the report.
                                resultText = (e * 59).ToString();
                                // score goes from 0 to 1 here. This is the only place on this
                                // route where it changes.
                                score = score + 1;
                            }
                        }
                    }
                    //------------------------------------------------
                    //수신확인받음
                    //------------------------------------------------
                    else if (StateHolder.AccessVersion == StringTable.Decode(36425))
                    {
                        // Same two routes as the branch above. Here the record search and the
                        // header scan use a different subject, recipient, folder name and body
                        // text.
                        if (StateHolder.FolderKind == Difficulty.PrinterStates.Withdrawn || StateHolder.FolderKind == Difficulty.PrinterStates.Protected)
                        {
                            folderState = QueryState(CommandDispatcher.WorkState.Running, "");
                            if (folderState.Status == 1)
                            {
                                // Status is 1 inside this if, so resultText becomes "59" even when
                                // the checks below fail and score stays 0.
                                resultText = (folderState.Status * 59).ToString();
                                record = FindRecord(CommandDispatcher.WorkState.Running, "", StringTable.Decode(36447), 1);
                                if (record.Size == 0)
                                {
                                    CommandDispatcher.LoadRecord(ref record);

                                    // The recipient text is tested against Url, and the body text
                                    // against Extra, just as in the branch above.
                                    if (MaintenanceRunner.InStr(1, record.Url, StringTable.Decode(651369), 1) > 0)
                                    {
                                        if (MaintenanceRunner.InStr(1, record.Url.ToLower().Trim(), StringTable.Decode(765985), 1) > 0)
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
                        else
                        {
                            CommandDispatcher.ReleaseFolder();
                            MemoryCleaner.Refresh();

                            CommandDispatcher.ResetCursor();
                            // A different folder name from the other branches. A missing folder
                            // again ends the method with 0 and no report.
                            folderIndex = CommandDispatcher.FindFolder(StringTable.Decode(645347));
                            if (folderIndex == -1)
                            {
                                return 0;
                            }
                            e = 0;
                            CommandDispatcher.SelectFolder(CommandDispatcher.FolderList[folderIndex].Id);

                            for (d = 1; d <= CommandDispatcher.PropertyTable.GetUpperBound(0); d++)
                            {
                                if (CommandDispatcher.PropertyTable[d].Info.Kind == StringTable.Decode(766140))
                                {
                                    if (CommandDispatcher.PropertyTable[d].Info.Name.ToLower().Trim() == StringTable.Decode(668817))
                                    {
                                        if (CommandDispatcher.PropertyTable[d].Info.Subject == StringTable.Decode(36447))
                                        {
                                            if (CommandDispatcher.PropertyTable[d].Info.Recipient == StringTable.Decode(651369))
                                            {
                                                // As in the branch above, the loop does not break,
                                                // so the last matching entry decides resultText. e
                                                // stays 1 once it is set.
                                                resultText = CommandDispatcher.GetPropertyText(d);
                                                if (MaintenanceRunner.InStr(1, resultText, StringTable.Decode(786225), 1) > 0)
                                                {
                                                    e = 1;
                                                }
                                            }
                                        }
                                    }
                                }
                            }

                            if (e == 1)
                            {
                                resultText = (e * 59).ToString();
                                score = score + 1;
                            }
                        }
                    }
                    //------------------------------------------------
                    //수신확인보냄
                    //------------------------------------------------
                    else if (StateHolder.AccessVersion == StringTable.Decode(17179))
                    {
                        // This branch is the same as the one above, apart from the folder name and
                        // the body text looked for in Url/Extra or the property text.
                        if (StateHolder.FolderKind == Difficulty.PrinterStates.Withdrawn || StateHolder.FolderKind == Difficulty.PrinterStates.Protected)
                        {
                            folderState = QueryState(CommandDispatcher.WorkState.Running, "");
                            if (folderState.Status == 1)
                            {
                                resultText = (folderState.Status * 59).ToString();
                                record = FindRecord(CommandDispatcher.WorkState.Running, "", StringTable.Decode(36447), 1);
                                if (record.Size == 0)
                                {
                                    CommandDispatcher.LoadRecord(ref record);

                                    if (MaintenanceRunner.InStr(1, record.Url, StringTable.Decode(651369), 1) > 0)
                                    {
                                        if (MaintenanceRunner.InStr(1, record.Url.ToLower().Trim(), StringTable.Decode(765985), 1) > 0)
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
                        else
                        {
                            CommandDispatcher.ReleaseFolder();
                            MemoryCleaner.Refresh();

                            CommandDispatcher.ResetCursor();
                            // If the folder is not found, the method returns 0 here without
                            // calling Report.
                            folderIndex = CommandDispatcher.FindFolder(StringTable.Decode(645360));
                            if (folderIndex == -1)
                            {
                                return 0;
                            }
                            e = 0;
                            CommandDispatcher.SelectFolder(CommandDispatcher.FolderList[folderIndex].Id);

                            for (d = 1; d <= CommandDispatcher.PropertyTable.GetUpperBound(0); d++)
                            {
                                if (CommandDispatcher.PropertyTable[d].Info.Kind == StringTable.Decode(766140))
                                {
                                    if (CommandDispatcher.PropertyTable[d].Info.Name.ToLower().Trim() == StringTable.Decode(668817))
                                    {
                                        if (CommandDispatcher.PropertyTable[d].Info.Subject == StringTable.Decode(36447))
                                        {
                                            if (CommandDispatcher.PropertyTable[d].Info.Recipient == StringTable.Decode(651369))
                                            {
                                                resultText = CommandDispatcher.GetPropertyText(d);
                                                if (MaintenanceRunner.InStr(1, resultText, StringTable.Decode(769341), 1) > 0)
                                                {
                                                    e = 1;
                                                }
                                            }
                                        }
                                    }
                                }
                            }

                            // With no match, resultText keeps whatever the scan last read, and
                            // score stays 0.
                            if (e == 1)
                            {
                                resultText = (e * 59).ToString();
                                score = score + 1;
                            }
                        }
                    }
                    // This release runs for Withdrawn/Protected whether or not a match was found,
                    // and also when AccessVersion matched none of the three texts. On the else
                    // route the release already ran before the scan.
                    if (StateHolder.FolderKind == Difficulty.PrinterStates.Withdrawn || StateHolder.FolderKind == Difficulty.PrinterStates.Protected)
                    {
                        CommandDispatcher.ReleaseFolder();
                        MemoryCleaner.Refresh();
                    }
                }
            }
          
            // The report joins "score+score", score eleven times and resultText eight times. With score = 1 and resultText = "59"
            // this gives "2595911591115911595959115911", 28 characters. With score = 0 and resultText = "" it
            // gives twelve zeros.
            if (ResultReporter.Report(checkId, score, ((score+score).ToString() + resultText + resultText + score.ToString() + score.ToString() + resultText + score.ToString() + score.ToString() + score.ToString() + resultText.ToString() + score.ToString() + score.ToString() + resultText + resultText + resultText + score.ToString() + score.ToString() + resultText + score.ToString() + score.ToString()).ToString().Trim()))
            {
                // Returns 1 only when Report returns true. A false result from Report returns 0,
                // whatever score was.
                return 1;
            }
            return 0;
        }
    }
}
