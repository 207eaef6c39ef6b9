using System;
using System.Linq;
using System.Runtime.Remoting.Channels;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Security.Policy;
using System.Windows.Threading;
using System.Runtime.ConstrainedExecution;
using System.Net.Configuration;
using System.DirectoryServices;
using System.Runtime.CompilerServices;
using System.Windows.Media.Media3D;
using System.Windows.Automation;
using System.Windows.Controls.Primitives;
using System.Timers;
using System.Runtime.Remoting.Contexts;
using System.Dynamic;
using System.Windows.Ink;
using System.ComponentModel;
using System.Windows.Media.TextFormatting;
using System.Runtime.Remoting.Messaging;
using System.Data.Common;
using System.Runtime;
using System.Windows.Documents.DocumentStructures;

namespace Validation
{
    internal partial class CheckRunner
    {
        /// <summary>
        /// Returns 1 only when ResultReporter.Report accepts the outcome, and 0 otherwise. That
        /// includes the early returns where the folder lookup fails, which skip reporting
        /// altogether. When Mode is neither Error nor Warning, nothing is searched and the report
        /// is sent with a count of 0 and an empty resultText.
        /// </summary>
        public static int CheckMail(int taskId)
        {
            
            pollTimer.Tick -= new EventHandler(OnPollTick);
            pollTimer.Tick += new EventHandler(OnPollTick);
            int i = 0;
            int position = 0;
            int j = 0;
            int score = 0;
            int counter = 0;
            string resultText = "";
            CommandDispatcher.ParseResult result;
            CommandDispatcher.RecordInfo message;
            // Error mode searches the mail folders directly. Warning mode checks a stored record,
            // with the path depending on AccessVersion and FolderKind.
            if (StateHolder.Mode == Difficulty.ExcelKind.Error)
            {
                SearchLog.Clear();
                SearchLog.Add(StringTable.Decode(765667));

                for (i = 0; i < StateHolder.Folders.Length; i++)
                {
                    // Folder names are lowered before comparison, so only folders with either of
                    // these two names are searched.
                    if (StateHolder.Folders[i].Name.ToLower() == StringTable.Decode(766183) || StateHolder.Folders[i].Name.ToLower() == StringTable.Decode(766196))
                    {
                        // An exception while reading an item skips that item, and the search
                        // continues with the next one. One cause is an item with no recipients,
                        // since To[0] is read unguarded.
                        try
                        {
                            for (j = 0; j < StateHolder.Folders[i].Items.Count(); j++)
                            {
                                try
                                {
                                // AccessVersion is tested again for every item. If it matches none
                                // of the three values, no item can match and score stays 0.
                                if (StateHolder.AccessVersion == StringTable.Decode(17179))
                                {
                                    // In this version the subject test is case-sensitive. Only the
                                    // first recipient's display name is tested, and the body test
                                    // is case-sensitive in all three versions.
                                    if (StateHolder.Folders[i].Items[j].Subject.Contains(StringTable.Decode(780527)) && StateHolder.Folders[i].Items[j].To[0].DisplayName.Contains(StringTable.Decode(178411)) && StateHolder.Folders[i].Items[j].Body.Contains(StringTable.Decode(780542)))
                                    {
                                        score = 1;
                                        resultText = StringTable.Decode(394344);
                                        // This break only leaves the item loop. The folder loop
                                        // stops through the check after the try.
                                        break;
                                    }
                                }
                                else if (StateHolder.AccessVersion == StringTable.Decode(36425))
                                {
                                    // These versions lower the subject, so the text compared
                                    // against must be lower case to ever match.
                                    if (StateHolder.Folders[i].Items[j].Subject.ToLower().Contains(StringTable.Decode(660478)) && StateHolder.Folders[i].Items[j].To[0].DisplayName.Contains(StringTable.Decode(178411)) && StateHolder.Folders[i].Items[j].Body.Contains(StringTable.Decode(780577)))
                                    {
                                        score = 1;
                                        resultText = StringTable.Decode(394344);
                                        break;
                                    }
                                }
                                else if (StateHolder.AccessVersion == StringTable.Decode(1986))
                                {
                                    if (StateHolder.Folders[i].Items[j].Subject.ToLower().Contains(StringTable.Decode(660478)) && StateHolder.Folders[i].Items[j].To[0].DisplayName.Contains(StringTable.Decode(178466)) && StateHolder.Folders[i].Items[j].Body.Contains(StringTable.Decode(780577)))
                                    {
                                        score = 1;
                                        resultText = StringTable.Decode(394344);
                                        break;
                                    }
                                }
                                }
                                catch { }
                            }
                            // The first matching item ends the whole search, so score is
                            // never more than 1.
                            if (score == 1) break;
                        }
                        catch { }
                    }
                }
            }
            else if (StateHolder.Mode == Difficulty.ExcelKind.Warning)
            {
                if (StateHolder.AccessVersion == StringTable.Decode(1986))
                {
                    // With FolderKind Withdrawn or Protected, the check reads a single message.
                    // Any other FolderKind scans the property table of a named folder instead.
                    if (StateHolder.FolderKind == Difficulty.PrinterStates.Withdrawn || StateHolder.FolderKind == Difficulty.PrinterStates.Protected)
                    {
                        result = QueryState(CommandDispatcher.WorkState.Running, "");
                        if (result.Status == 1)
                        {
                            // result.Status is 1 here, so resultText becomes "39" before the message itself
                            // has been checked.
                            resultText = (result.Status * 39).ToString();
                            message = FindRecord(CommandDispatcher.WorkState.Running, "", StringTable.Decode(660478), 1);
                            // Only a result whose Size is zero goes on to LoadRecord and the
                            // content checks.
                            if (message.Size == 0)
                            {
                                CommandDispatcher.LoadRecord(ref message);
                                if (MaintenanceRunner.InStr(1, message.Url, StringTable.Decode(665264), 1) > 0)
                                {
                                    // The lowered and trimmed Url must contain this piece, and
                                    // Offset must be zero or less. Failing either leaves
                                    // score at 0, but resultText has already been set to "39".
                                    if (MaintenanceRunner.InStr(1, message.Url.ToLower().Trim(), StringTable.Decode(765985), 1) > 0 && message.Offset <= 0)
                                    {
                                        // Each CountMatches result is passed as the first argument
                                        // of the next call. Any result of zero or less stops the
                                        // chain, so all pieces must match before the attempt
                                        // counts.
                                        position = MaintenanceRunner.InStr(1, message.Extra, StringTable.Decode(685917), 1);
                                        if (position > 0)
                                        {
                                            position = MaintenanceRunner.InStr(position, message.Extra, StringTable.Decode(685950), 1);
                                            if (position > 0)
                                            {
                                                position = MaintenanceRunner.InStr(position, message.Extra, StringTable.Decode(686007), 1);
                                                if (position > 0)
                                                {
                                                    // The folder is released as soon as the match is
                                                    // confirmed. The block after the version branches
                                                    // releases it again for the same FolderKind values.
                                                    CommandDispatcher.ReleaseFolder();
                                                    MemoryCleaner.Refresh();
                                                    score++;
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
                        // The held folder is released and the cursor reset before FindFolder runs,
                        // so the lookup and SelectFolder start from a fresh state.
                        CommandDispatcher.ReleaseFolder();
                        MemoryCleaner.Refresh();
                        CommandDispatcher.ResetCursor();
                        counter = CommandDispatcher.FindFolder(StringTable.Decode(645326));
                        // A missing folder returns 0 at once, without calling
                        // ResultReporter.Report.
                        if (counter == -1)
                        {
                            return 0;
                        }
                        j = 0;
                        // counter is the index FindFolder returned, and SelectFolder takes the Id
                        // stored at that index.
                        CommandDispatcher.SelectFolder(CommandDispatcher.FolderList[counter].Id);
                        // Index 0 is skipped and GetUpperBound(0) is inclusive, so rows 1 to the
                        // upper bound are scanned. The loop does not stop at a match, and j stays
                        // 1 once set.
                        for (i = 1; i <= CommandDispatcher.PropertyTable.GetUpperBound(0); i++)
                        {
                            if (CommandDispatcher.PropertyTable[i].Info.Category == StringTable.Decode(766140))
                            {
                                // TableName is lowered and trimmed before comparison. Category,
                                // FolderName and FieldName are compared exactly, and archived rows
                                // never count.
                                if (CommandDispatcher.PropertyTable[i].Info.TableName.ToLower().Trim() == StringTable.Decode(668817))
                                {
                                    if (CommandDispatcher.PropertyTable[i].Info.FolderName == StringTable.Decode(660478))
                                    {
                                        if (CommandDispatcher.PropertyTable[i].Info.FieldName == StringTable.Decode(665264) && !CommandDispatcher.PropertyTable[i].Archived)
                                        {
                                            // resultText is reused to hold the record key being
                                            // tested. If no row completes the chain, it keeps the
                                            // key of the last row that reached this point, and
                                            // that text goes into the report.
                                            resultText = CommandDispatcher.GetPropertyText(i);
                                            position = MaintenanceRunner.InStr(1, resultText, StringTable.Decode(768925), 1);
                                            if (position > 0)
                                            {
                                                position = MaintenanceRunner.InStr(position, resultText, StringTable.Decode(685917), 1);
                                                if (position > 0)
                                                {
                                                    position = MaintenanceRunner.InStr(position, resultText, StringTable.Decode(685950), 1);
                                                    if (position > 0)
                                                    {
                                                        position = MaintenanceRunner.InStr(position, resultText, StringTable.Decode(686007), 1);
                                                        if (position > 0)
                                                        {
                                                            j = 1;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        if (j == 1)
                        {
                            // j is 1 here, so resultText becomes "39" and replaces the record key.
                            resultText = (j * 39).ToString();
                            score++;
                        }
                    }
                }
                else if (StateHolder.AccessVersion == StringTable.Decode(36425))
                {
                    if (StateHolder.FolderKind == Difficulty.PrinterStates.Protected || StateHolder.FolderKind == Difficulty.PrinterStates.Withdrawn)
                    {
                        result = QueryState(CommandDispatcher.WorkState.Running, "");
                        if (result.Status == 1)
                        {
                            resultText = (result.Status * 39).ToString();
                            message = FindRecord(CommandDispatcher.WorkState.Running, "", StringTable.Decode(660478), 1);
                            if (message.Size == 0)
                            {
                                CommandDispatcher.LoadRecord(ref message);
                                if (MaintenanceRunner.InStr(1, message.Url, StringTable.Decode(651369), 1) > 0)
                                {
                                    if (MaintenanceRunner.InStr(1, message.Url.ToLower().Trim(), StringTable.Decode(765985), 1) > 0 && message.Offset <= 0)
                                    {
                                        position = MaintenanceRunner.InStr(1, message.Extra, StringTable.Decode(685917), 1);
                                        if (position > 0)
                                        {
                                            position = MaintenanceRunner.InStr(position, message.Extra, StringTable.Decode(685950), 1);
                                            if (position > 0)
                                            {
                                                position = MaintenanceRunner.InStr(position, message.Extra, StringTable.Decode(686007), 1);
                                                if (position > 0)
                                                {
                                                    CommandDispatcher.ReleaseFolder();
                                                    MemoryCleaner.Refresh();
                                                    score++;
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
                        counter = CommandDispatcher.FindFolder(StringTable.Decode(645347));
                        if (counter == -1)
                        {
                            return 0;
                        }
                        j = 0;
                        CommandDispatcher.SelectFolder(CommandDispatcher.FolderList[counter].Id);
                        for (i = 1; i <= CommandDispatcher.PropertyTable.GetUpperBound(0); i++)
                        {
                            if (CommandDispatcher.PropertyTable[i].Info.Category == StringTable.Decode(766140))
                            {
                                if (CommandDispatcher.PropertyTable[i].Info.TableName.ToLower().Trim() == StringTable.Decode(668817))
                                {
                                    if (CommandDispatcher.PropertyTable[i].Info.FolderName == StringTable.Decode(660478))
                                    {
                                        if (CommandDispatcher.PropertyTable[i].Info.FieldName == StringTable.Decode(651369) && !CommandDispatcher.PropertyTable[i].Archived)
                                        {
                                            resultText = CommandDispatcher.GetPropertyText(i);
                                            position = MaintenanceRunner.InStr(1, resultText, StringTable.Decode(769133), 1);
                                            if (position > 0)
                                            {
                                                position = MaintenanceRunner.InStr(position, resultText, StringTable.Decode(685917), 1);
                                                if (position > 0)
                                                {
                                                    position = MaintenanceRunner.InStr(position, resultText, StringTable.Decode(685950), 1);
                                                    if (position > 0)
                                                    {
                                                        position = MaintenanceRunner.InStr(position, resultText, StringTable.Decode(686007), 1);
                                                        if (position > 0)
                                                        {
                                                            j = 1;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        if (j == 1)
                        {
                            resultText = (j * 39).ToString();
                            score++;
                        }
                    }
                }
                else if (StateHolder.AccessVersion == StringTable.Decode(17179))
                {
                    if (StateHolder.FolderKind == Difficulty.PrinterStates.Protected || StateHolder.FolderKind == Difficulty.PrinterStates.Withdrawn)
                    {
                        result = QueryState(CommandDispatcher.WorkState.Running, "");
                        if (result.Status == 1)
                        {
                            resultText = (result.Status * 39).ToString();
                            // This version reads from a different folder name than the other two
                            // versions, and its content chain below checks two pieces instead of
                            // three.
                            message = FindRecord(CommandDispatcher.WorkState.Running, "", StringTable.Decode(780594), 1);
                            if (message.Size == 0)
                            {
                                CommandDispatcher.LoadRecord(ref message);
                                if (MaintenanceRunner.InStr(1, message.Url, StringTable.Decode(651369), 1) > 0)
                                {
                                    if (MaintenanceRunner.InStr(1, message.Url.ToLower().Trim(), StringTable.Decode(765985), 1) > 0 && message.Offset <= 0)
                                    {
                                        position = MaintenanceRunner.InStr(1, message.Extra, StringTable.Decode(780542), 1);
                                        if (position > 0)
                                        {
                                            position = MaintenanceRunner.InStr(position, message.Extra, StringTable.Decode(780623), 1);
                                            if (position > 0)
                                            {
                                                CommandDispatcher.ReleaseFolder();
                                                MemoryCleaner.Refresh();
                                                score++;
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
                        counter = CommandDispatcher.FindFolder(StringTable.Decode(645360));
                        if (counter == -1)
                        {
                            return 0;
                        }
                        j = 0;
                        CommandDispatcher.SelectFolder(CommandDispatcher.FolderList[counter].Id);
                        for (i = 1; i <= CommandDispatcher.PropertyTable.GetUpperBound(0); i++)
                        {
                            if (CommandDispatcher.PropertyTable[i].Info.Category == StringTable.Decode(766140))
                            {
                                if (CommandDispatcher.PropertyTable[i].Info.TableName.ToLower().Trim() == StringTable.Decode(668817))
                                {
                                    // The FolderName must match the folder that FindRecord uses
                                    // in this version's single-message path.
                                    if (CommandDispatcher.PropertyTable[i].Info.FolderName == StringTable.Decode(780594))
                                    {
                                        if (CommandDispatcher.PropertyTable[i].Info.FieldName == StringTable.Decode(651369) && !CommandDispatcher.PropertyTable[i].Archived)
                                        {
                                            resultText = CommandDispatcher.GetPropertyText(i);
                                            position = MaintenanceRunner.InStr(1, resultText, StringTable.Decode(769133), 1);
                                            if (position > 0)
                                            {
                                                position = MaintenanceRunner.InStr(position, resultText, StringTable.Decode(780542), 1);
                                                if (position > 0)
                                                {
                                                    position = MaintenanceRunner.InStr(position, resultText, StringTable.Decode(780623), 1);
                                                    if (position > 0)
                                                    {
                                                        j = 1;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        if (j == 1)
                        {
                            resultText = (j * 39).ToString();
                            score++;
                        }
                    }
                }
                // This runs whether or not a match was found, so the single-message path always
                // ends with the folder released.
                if (StateHolder.FolderKind == Difficulty.PrinterStates.Withdrawn || StateHolder.FolderKind == Difficulty.PrinterStates.Protected)
                {
                    CommandDispatcher.ReleaseFolder();
                    MemoryCleaner.Refresh();
                }
            }
            // The string is built from score (0 or 1) and resultText. For example, with
            // score = 1 and resultText = "39" it is "4393911139391139391139113911". With
            // score = 0 and resultText empty it is twelve zeros. If resultText is not empty while
            // score is 0, its text still appears in every resultText slot.
            if (ResultReporter.Report(taskId, score, 
                ((score + score + score + score).ToString() + resultText + resultText + score.ToString() + score.ToString() +
                score.ToString() + resultText + resultText.ToString() + score.ToString() + score.ToString() + 
                resultText + resultText + score.ToString() + score.ToString() + resultText + score.ToString() + score.ToString() + 
                resultText + score.ToString() + score.ToString()).ToString().Trim()))
            {
                // A successful report is signalled with 1, whatever score was.
                return 1;
            }
            return 0;
        }
    }
}
