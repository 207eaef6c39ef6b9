/*
 * Scores one mail check and passes the outcome to ResultReporter, returning 1 or 0. The evidence
 * it reads depends on shared state in StateHolder. In Error mode it walks StateHolder.Folders and
 * their Items. In Warning mode it goes through CommandDispatcher, either by querying and loading
 * one record or by selecting a folder and scanning PropertyTable. StateHolder.AccessVersion picks
 * which StringTable entries are expected. Every path leaves score at 0 or 1 and text holding a
 * marker, and both are folded into the string Report receives; any other Mode reports score 0 with
 * empty text.
 */
namespace Validation
{
    using System;
    using System.Linq;
    using System.Windows;
    using System.Windows.Interop;
    using System.Windows.Controls;
    
    
    internal partial class CheckRunner
    {
        
        
        /// <summary>
        /// Returns 1 only when ResultReporter.Report returns true for the computed score and
        /// string. Every other outcome returns 0, including the early exits when FindFolder fails.
        /// </summary>
        public static int CheckMail2(int questionNumber)
        {
            // pollTimer must be assigned before this runs, or this line throws
            // NullReferenceException. The handler is taken off before it is added, so it stays
            // attached once.
            pollTimer.Tick -= new System.EventHandler(OnPollTick);
            pollTimer.Tick += new System.EventHandler(OnPollTick);
            // index and inner are reused. In Error mode they are the folder and item counters. In
            // the folder-scan paths index walks PropertyTable and inner becomes a match flag.
            int index = 0;
            int inner = 0;
            int score = 0;
            int position = 0;
            // text starts empty, so a run where no branch assigns it reports only the score
            // digits.
            string text = "";
            CommandDispatcher.ParseResult result;
            // result and record keep these default values unless a Withdrawn or Protected path
            // fills them through QueryState, FindRecord and LoadRecord.
            result = default(CommandDispatcher.ParseResult);
            CommandDispatcher.RecordInfo record;
            record = default(CommandDispatcher.RecordInfo);
            if ((StateHolder.Mode == Difficulty.ExcelKind.Error))
            {
                // In Error mode SearchLog is reset to a single StringTable entry before the
                // folders are scanned.
                SearchLog.Clear();
                SearchLog.Add(StringTable.Decode(765667));
                index = 0;
                while ((index < StateHolder.Folders.Length))
                {
                    // Only folders whose lowercased name equals one of two StringTable entries are
                    // searched; every other folder is skipped.
                    if (!(StateHolder.Folders[index].Name.ToLower() == StringTable.Decode(766183)))
                    {
                        if (!(StateHolder.Folders[index].Name.ToLower() == StringTable.Decode(766196)))
                        {
                            // index is advanced here because continue skips the increment at the
                            // end of the loop; without it the loop would test the same folder
                            // forever.
                            index = (index + 1);
                            continue;
                        }
                    }
                    // Any exception from an item, such as an item with an empty To list, skips
                    // that item and moves on to the next one with score unchanged.
                    try
                    {
                        // Items are checked in order, and the first one that meets all four
                        // conditions for the current AccessVersion ends the search. Subject must
                        // contain an entry, the first To address (lowercased and trimmed) must
                        // contain the shared recipient entry, Body must contain an entry, and
                        // Priority's text must contain a shared entry. Only the Subject and Body
                        // entries differ between the versions.
                        inner = 0;
                        while ((inner < StateHolder.Folders[index].Items.Count()))
                        {
                            try
                            {
                            // If AccessVersion equals none of the three entries tested here, no
                            // item can match and score stays 0.
                            if ((StateHolder.AccessVersion == StringTable.Decode(17179)))
                            {
                                if ((StateHolder.Folders[index].Items[inner].Subject.Contains(StringTable.Decode(768733)) 
                                            && (StateHolder.Folders[index].Items[inner].To[0].Address.ToLower().Trim().Contains(StringTable.Decode(652972)) 
                                            && (StateHolder.Folders[index].Items[inner].Body.Contains(StringTable.Decode(653724)) 
                                            && StateHolder.Folders[index].Items[inner].Priority.ToString().Contains(StringTable.Decode(745504))))))
                                {
                                    // break leaves only the item loop; the score test after that
                                    // loop stops the folder loop as well.
                                    score = 1;
                                    text = StringTable.Decode(195619);
                                    break;
                                }
                            }
                            else
                            {
                                if ((StateHolder.AccessVersion == StringTable.Decode(36425)))
                                {
                                    if ((StateHolder.Folders[index].Items[inner].Subject.Contains(StringTable.Decode(678778)) 
                                                && (StateHolder.Folders[index].Items[inner].To[0].Address.ToLower().Trim().Contains(StringTable.Decode(652972)) 
                                                && (StateHolder.Folders[index].Items[inner].Body.Contains(StringTable.Decode(653610)) 
                                                && StateHolder.Folders[index].Items[inner].Priority.ToString().Contains(StringTable.Decode(745504))))))
                                    {
                                        score = 1;
                                        text = StringTable.Decode(195619);
                                        break;
                                    }
                                }
                                else
                                {
                                    if ((StateHolder.AccessVersion == StringTable.Decode(1986)))
                                    {
                                        if ((StateHolder.Folders[index].Items[inner].Subject.Contains(StringTable.Decode(768750)) 
                                                    && (StateHolder.Folders[index].Items[inner].To[0].Address.ToLower().Trim().Contains(StringTable.Decode(652972)) 
                                                    && (StateHolder.Folders[index].Items[inner].Body.Contains(StringTable.Decode(653660)) 
                                                    && StateHolder.Folders[index].Items[inner].Priority.ToString().Contains(StringTable.Decode(745504))))))
                                        {
                                            score = 1;
                                            text = StringTable.Decode(195619);
                                            break;
                                        }
                                    }
                                }
                            }
                            }
                            catch
                            {
                            }
                            inner = (inner + 1);
                        }
                        // The scan stops at the first folder with a match, so later folders are
                        // never read.
                        if ((score == 1))
                        {
                            break;
                        }
                    }
                    catch
                    {
                    }
                    // This is also reached after the outer catch, so a folder whose Items cannot
                    // be read does not stop the scan of the remaining folders.
                    index = (index + 1);
                }
            }
            else
            {
                // In Warning mode the AccessVersion entry picks which subject and body entries are
                // looked for. The three version blocks below have the same shape and differ only
                // in those entries and in the folder name given to FindFolder.
                if ((StateHolder.Mode == Difficulty.ExcelKind.Warning))
                {
                    if ((StateHolder.AccessVersion == StringTable.Decode(1986)))
                    {
                        // With FolderKind Withdrawn or Protected, a single record is looked up
                        // instead of a folder being scanned. QueryState must report Status 1,
                        // FindRecord must return a record with Size 0, and the loaded record's Url
                        // and Length must match before Extra is searched.
                        if (((StateHolder.FolderKind == Difficulty.PrinterStates.Withdrawn) 
                                    || (StateHolder.FolderKind == Difficulty.PrinterStates.Protected)))
                        {
                            result = QueryState(CommandDispatcher.WorkState.Running, "");
                            if ((result.Status == 1))
                            {
                                // Status is 1 here, so text becomes "7", and it keeps that value
                                // whether or not the record checks below pass.
                                text = (result.Status * 7).ToString();
                                record = FindRecord(CommandDispatcher.WorkState.Running, "", StringTable.Decode(653639), 1);
                                // Only a record with Size 0 is loaded and checked; any other Size
                                // leaves score at 0.
                                if ((record.Size == 0))
                                {
                                    CommandDispatcher.LoadRecord(ref record);
                                    // Url is compared after lowercasing and trimming, and Length
                                    // must be exactly 1.
                                    if (((record.Url.ToLower().Trim() == StringTable.Decode(768001)) 
                                                && (record.Length == 1)))
                                    {
                                        // An InStr result above 0 is taken as the entry occurring
                                        // in Extra.
                                        if ((MaintenanceRunner.InStr(1, record.Extra, StringTable.Decode(653660), 1) > 0))
                                        {
                                            // On a match the folder is released and MemoryCleaner
                                            // refreshed here. The block after the version checks
                                            // repeats both calls for the same FolderKind values,
                                            // so on success they run twice.
                                            CommandDispatcher.ReleaseFolder();
                                            MemoryCleaner.Refresh();
                                            score = (score + 1);
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            // For any other FolderKind, a held folder is released and the cursor
                            // reset before FindFolder looks up this version's folder by name.
                            CommandDispatcher.ReleaseFolder();
                            MemoryCleaner.Refresh();
                            CommandDispatcher.ResetCursor();
                            position = CommandDispatcher.FindFolder(StringTable.Decode(645326));
                            // A missing folder returns 0 at once, so ResultReporter.Report is
                            // never called for this question on that path.
                            if ((position == -1))
                            {
                                return 0;
                            }
                            inner = 0;
                            // The position from FindFolder indexes FolderList, and that entry's Id
                            // is what SelectFolder receives.
                            CommandDispatcher.SelectFolder(CommandDispatcher.FolderList[position].Id);
                            // PropertyTable is read from index 1 up to its upper bound inclusive,
                            // so element 0 is never examined.
                            index = 1;
                            while ((index <= CommandDispatcher.PropertyTable.GetUpperBound(0)))
                            {
                                // A row counts when its Kind, its lowercased and trimmed Owner,
                                // its exact Subject and its lowercased and trimmed Recipient equal
                                // their entries, and its property text contains two further
                                // entries.
                                if ((CommandDispatcher.PropertyTable[index].Info.Kind == StringTable.Decode(766140)))
                                {
                                    if ((CommandDispatcher.PropertyTable[index].Info.Owner.ToLower().Trim() == StringTable.Decode(668817)))
                                    {
                                        if ((CommandDispatcher.PropertyTable[index].Info.Subject == StringTable.Decode(653639)))
                                        {
                                            if ((CommandDispatcher.PropertyTable[index].Info.Recipient.ToLower().Trim() == StringTable.Decode(652972)))
                                            {
                                                // text is overwritten for every row that reaches
                                                // this point. With no match it ends up holding the
                                                // last such row's text, and that text is what gets
                                                // reported.
                                                text = CommandDispatcher.GetPropertyText(index);
                                                if (((MaintenanceRunner.InStr(1, text, StringTable.Decode(766055), 1) > 0) 
                                                            && (MaintenanceRunner.InStr(1, text, StringTable.Decode(653660), 1) > 0)))
                                                {
                                                    // inner is a flag, not a count: several matching
                                                    // rows still add only 1 to score.
                                                    inner = 1;
                                                }
                                            }
                                        }
                                    }
                                }
                                index = (index + 1);
                            }
                            if ((inner == 1))
                            {
                                score = (score + 1);
                                // inner is 1 here, so text becomes "7", the same marker the record
                                // path sets.
                                text = (inner * 7).ToString();
                            }
                        }
                    }
                    else
                    {
                        // This block has the same shape as the one above, with its own record key,
                        // body entry and folder name; here the Owner and Subject tests share one
                        // condition.
                        if ((StateHolder.AccessVersion == StringTable.Decode(36425)))
                        {
                            if (((StateHolder.FolderKind == Difficulty.PrinterStates.Withdrawn) 
                                        || (StateHolder.FolderKind == Difficulty.PrinterStates.Protected)))
                            {
                                result = QueryState(CommandDispatcher.WorkState.Running, "");
                                if ((result.Status == 1))
                                {
                                    text = (result.Status * 7).ToString();
                                    // The FindRecord key and the Extra search entry are this
                                    // version's own; the Url entry and Length 1 requirement are
                                    // shared by all three versions.
                                    record = FindRecord(CommandDispatcher.WorkState.Running, "", StringTable.Decode(653591), 1);
                                    if ((record.Size == 0))
                                    {
                                        CommandDispatcher.LoadRecord(ref record);
                                        if (((record.Url.ToLower().Trim() == StringTable.Decode(768001)) 
                                                    && (record.Length == 1)))
                                        {
                                            if ((MaintenanceRunner.InStr(1, record.Extra, StringTable.Decode(653610), 1) > 0))
                                            {
                                                CommandDispatcher.ReleaseFolder();
                                                MemoryCleaner.Refresh();
                                                score = (score + 1);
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
                                position = CommandDispatcher.FindFolder(StringTable.Decode(645347));
                                if ((position == -1))
                                {
                                    return 0;
                                }
                                inner = 0;
                                CommandDispatcher.SelectFolder(CommandDispatcher.FolderList[position].Id);
                                index = 1;
                                while ((index <= CommandDispatcher.PropertyTable.GetUpperBound(0)))
                                {
                                    if ((CommandDispatcher.PropertyTable[index].Info.Kind == StringTable.Decode(766140)))
                                    {
                                        if (((CommandDispatcher.PropertyTable[index].Info.Owner.ToLower().Trim() == StringTable.Decode(668817)) 
                                                    && (CommandDispatcher.PropertyTable[index].Info.Subject == StringTable.Decode(653591))))
                                        {
                                            if ((CommandDispatcher.PropertyTable[index].Info.Recipient.ToLower().Trim() == StringTable.Decode(652972)))
                                            {
                                                text = CommandDispatcher.GetPropertyText(index);
                                                if (((MaintenanceRunner.InStr(1, text, StringTable.Decode(766055), 1) > 0) 
                                                            && (MaintenanceRunner.InStr(1, text, StringTable.Decode(653610), 1) > 0)))
                                                {
                                                    inner = 1;
                                                }
                                            }
                                        }
                                    }
                                    index = (index + 1);
                                }
                                if ((inner == 1))
                                {
                                    score = (score + 1);
                                    text = (inner * 7).ToString();
                                }
                            }
                        }
                        else
                        {
                            // These are the same checks again for the third AccessVersion entry.
                            // The two text tests are nested rather than joined, with the same
                            // effect.
                            if ((StateHolder.AccessVersion == StringTable.Decode(17179)))
                            {
                                if (((StateHolder.FolderKind == Difficulty.PrinterStates.Withdrawn) 
                                            || (StateHolder.FolderKind == Difficulty.PrinterStates.Protected)))
                                {
                                    result = QueryState(CommandDispatcher.WorkState.Running, "");
                                    if ((result.Status == 1))
                                    {
                                        text = (result.Status * 7).ToString();
                                        record = FindRecord(CommandDispatcher.WorkState.Running, "", StringTable.Decode(653701), 1);
                                        if ((record.Size == 0))
                                        {
                                            CommandDispatcher.LoadRecord(ref record);
                                            if (((record.Url.ToLower().Trim() == StringTable.Decode(768001)) 
                                                        && (record.Length == 1)))
                                            {
                                                if ((MaintenanceRunner.InStr(1, record.Extra, StringTable.Decode(653724), 1) > 0))
                                                {
                                                    CommandDispatcher.ReleaseFolder();
                                                    MemoryCleaner.Refresh();
                                                    score = (score + 1);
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
                                    // Each version looks up a different folder name, so a folder
                                    // present for one version can still be missing for another,
                                    // which leads to the early return below.
                                    position = CommandDispatcher.FindFolder(StringTable.Decode(645360));
                                    if ((position == -1))
                                    {
                                        return 0;
                                    }
                                    inner = 0;
                                    CommandDispatcher.SelectFolder(CommandDispatcher.FolderList[position].Id);
                                    index = 1;
                                    while ((index <= CommandDispatcher.PropertyTable.GetUpperBound(0)))
                                    {
                                        if ((CommandDispatcher.PropertyTable[index].Info.Kind == StringTable.Decode(766140)))
                                        {
                                            if (((CommandDispatcher.PropertyTable[index].Info.Owner.ToLower().Trim() == StringTable.Decode(668817)) 
                                                        && (CommandDispatcher.PropertyTable[index].Info.Subject == StringTable.Decode(653701))))
                                            {
                                                if ((CommandDispatcher.PropertyTable[index].Info.Recipient.ToLower().Trim() == StringTable.Decode(652972)))
                                                {
                                                    text = CommandDispatcher.GetPropertyText(index);
                                                    if ((MaintenanceRunner.InStr(1, text, StringTable.Decode(766055), 1) > 0))
                                                    {
                                                        if ((MaintenanceRunner.InStr(1, text, StringTable.Decode(653724), 1) > 0))
                                                        {
                                                            inner = 1;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        index = (index + 1);
                                    }
                                    if ((inner == 1))
                                    {
                                        score = (score + 1);
                                        text = (inner * 7).ToString();
                                    }
                                }
                            }
                        }
                    }
                    // This runs after every Warning-mode branch that did not return early. A
                    // Withdrawn or Protected run therefore always ends with the folder released
                    // and MemoryCleaner refreshed, whether or not the record matched.
                    if (((StateHolder.FolderKind == Difficulty.PrinterStates.Withdrawn) 
                                || (StateHolder.FolderKind == Difficulty.PrinterStates.Protected)))
                    {
                        CommandDispatcher.ReleaseFolder();
                        MemoryCleaner.Refresh();
                    }
                }
            }
            // The string passed to Report is built only from score and text. For score 1 and text
            // "7" it is "2"+"7", then "1"+"7", then the nested run "11171171717171", then "1"
            // twice, giving "27171117117171717111". For score 0 and empty text it is thirteen "0"
            // characters. Trim only removes whitespace that text brings at the ends.
            if ((ResultReporter.Report(questionNumber, score, ((((((score + score).ToString() + text) 
                            + (score.ToString() + text)) 
                            + (score.ToString() 
                            + (score.ToString() 
                            + (score.ToString() 
                            + (text.ToString() 
                            + (score.ToString() 
                            + (score.ToString() 
                            + (text 
                            + (score.ToString() 
                            + (text 
                            + (score.ToString() 
                            + (text 
                            + (score.ToString() 
                            + (text + score.ToString())))))))))))))) + score.ToString()) + score.ToString()).ToString().Trim()) == true))
            {
                // Report's true result is the only way this method returns 1; a false result falls
                // through to 0 with the same score already reported.
                return 1;
            }
            return 0;
        }
    }
}
