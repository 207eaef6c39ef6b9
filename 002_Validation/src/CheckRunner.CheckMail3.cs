/*
 * Decides whether one mail exercise was completed, then reports the score under a task id. The
 * check is chosen first by StateHolder.Mode, then by StateHolder.AccessVersion, and in Warning
 * mode also by StateHolder.FolderKind. Error mode scans the items of matching mail folders.
 * Warning mode either loads one record through QueryState, FindRecord and
 * CommandDispatcher.LoadRecord, or scans CommandDispatcher.PropertyTable after a folder is
 * selected. All paths share the static state in StateHolder and CommandDispatcher, and every path
 * that reaches the end passes score and a text built from score and resultText to
 * ResultReporter.Report.
 */
using System;
using System.Linq;
using System.Web;
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.Net.Http;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Forms;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using Application = System.Windows.Application;
using Clipboard = System.Windows.Clipboard;
using DataObject = System.Windows.DataObject;
using Form = System.Windows.Forms.Form;
using Forms = System.Windows.Forms;
using FormWindowState = System.Windows.Forms.FormWindowState;
using KeyEventArgs = System.Windows.Input.KeyEventArgs;
using TextBox = System.Windows.Controls.TextBox;
using Keyboard = System.Windows.Input.Keyboard;
using MessageBox = System.Windows.MessageBox;
using System.Management;
using DataTable = System.Data.DataTable;
using Point = System.Drawing.Point;
using Exception = System.Exception;

using Window = System.Windows.Window;
using TextBlock = System.Windows.Controls.TextBlock;
using Button = System.Windows.Controls.Button;
using Outlook = Microsoft.Office.Interop.Outlook;
using Microsoft.Win32;


namespace Validation
{
    partial class CheckRunner
    {
        /// <summary>
        /// Scores one e-mail task and reports it under taskId. Returns 1 only when
        /// ResultReporter.Report returns true, and 0 otherwise. Every path through the method
        /// leaves score at 0 or 1, because the branches that raise it never both run.
        /// </summary>
        public static int CheckMail3(int taskId)
        {
            // Removing the handler before adding it keeps repeated calls from attaching OnPollTick
            // more than once, because removing a handler that is not attached does nothing.
            pollTimer.Tick -= new EventHandler(OnPollTick);
            pollTimer.Tick += new EventHandler(OnPollTick);

            // score is what gets reported. In the folder-scan branches, e marks whether a
            // matching entry was found. resultText is folded into the reported text.
            int d, e = 0, score = 0, folderIndex;
            String resultText = "";
            // These defaults are used only by the Warning-mode record checks. Each of those
            // replaces them with the result of QueryState or FindRecord before reading them.
            CommandDispatcher.ParseResult folderState = new CommandDispatcher.ParseResult();
            CommandDispatcher.RecordInfo record = new CommandDispatcher.RecordInfo();

            // Error mode looks at sent or received items. Warning mode looks at a stored rule or
            // at entries in a folder table. Any other mode skips both and reports score = 0.
            if (StateHolder.Mode == Difficulty.ExcelKind.Error)
            {
                // SearchLog is cleared and then given a single entry before the folder scan
                // starts.
                SearchLog.Clear();
                SearchLog.Add(StringTable.Decode(765667));
                // Each folder in StateHolder.Folders is tested by name. Only the folders whose
                // lower-cased name equals one of two table strings are scanned.
                for (d = 0; d < StateHolder.Folders.Length; d++)
                {
                    // Only the folder name is lower-cased here, so the table strings it is
                    // compared with must match after ToLower.
                    if ((StateHolder.Folders[d].Name.ToLower() == StringTable.Decode(766183)) || (StateHolder.Folders[d].Name.ToLower() == StringTable.Decode(766196)))
                    {
                        // An exception thrown while counting or walking this folder's items ends
                        // the scan of that folder only. The outer loop then moves on to the next
                        // folder.
                        try
                        {
                            // The item count is read again on every pass. A match breaks out of
                            // this loop with score = 1.
                            for (e = 0; e < Enumerable.Count(StateHolder.Folders[d].Items); e++)
                            {
                                // The per-item try means an exception on one item, for example
                                // while reading its first To or CC entry, skips that item and the
                                // loop goes on with e + 1.
                                try
                                {
                                // The expected subject and body depend on AccessVersion, while the
                                // To and CC checks are the same for every version. A version that
                                // matches none of the three leaves score at 0.
                                if (StateHolder.AccessVersion == StringTable.Decode(17179))
                                {
                                    // An item passes only if all four tests hold. The subject and
                                    // body are searched case-sensitively with Contains, while the
                                    // first To and first CC addresses are lower-cased and trimmed
                                    // before the search.
                                    if ((!StateHolder.Folders[d].Items[e].Subject.Contains(StringTable.Decode(768307))) || (!(StateHolder.Folders[d].Items[e].To[0]).Address.ToLower().Trim().Contains(StringTable.Decode(652972))) || (!(StateHolder.Folders[d].Items[e].CC[0]).Address.ToLower().Trim().Contains(StringTable.Decode(653005))) || (!StateHolder.Folders[d].Items[e].Body.Contains(StringTable.Decode(768330))))
                                    {
                                        continue;
                                    }
                                    score = 1;
                                    resultText = StringTable.Decode(38577);
                                    break;
                                }
                                else
                                {
                                    // For this version the subject and body keys are the same ones
                                    // the Warning-mode record check uses for this version, in its
                                    // FindRecord call and its Extra test.
                                    if (StateHolder.AccessVersion == StringTable.Decode(36425))
                                    {
                                        if ((!StateHolder.Folders[d].Items[e].Subject.Contains(StringTable.Decode(653268))) || (!(StateHolder.Folders[d].Items[e].To[0]).Address.ToLower().Trim().Contains(StringTable.Decode(652972))) || (!(StateHolder.Folders[d].Items[e].CC[0]).Address.ToLower().Trim().Contains(StringTable.Decode(653005))) || (!StateHolder.Folders[d].Items[e].Body.Contains(StringTable.Decode(768403))))
                                        {
                                            continue;
                                        }
                                        score = 1;
                                        resultText = StringTable.Decode(38577);
                                        break;
                                    }
                                    else
                                    {
                                        if (StateHolder.AccessVersion == StringTable.Decode(1986))
                                        {
                                            // These nested ifs apply the same all-four rule as the
                                            // negated OR tests in the two branches above. Only an
                                            // item that passes every test sets score and breaks.
                                            if (StateHolder.Folders[d].Items[e].Subject.Contains(StringTable.Decode(768462)))
                                            {
                                                if ((StateHolder.Folders[d].Items[e].To[0]).Address.ToLower().Trim().Contains(StringTable.Decode(652972)))
                                                {
                                                    if ((StateHolder.Folders[d].Items[e].CC[0]).Address.ToLower().Trim().Contains(StringTable.Decode(653005)))
                                                    {
                                                        if (StateHolder.Folders[d].Items[e].Body.Contains(StringTable.Decode(768487)))
                                                        {
                                                            score = 1;
                                                            resultText = StringTable.Decode(38577);
                                                            break;
                                                        }
                                                    }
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
                            // Once an item has matched, the folder loop also stops, so later
                            // folders are not scanned and score cannot be set twice.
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
                // The version tests here run in a different order from the Error branch, but each
                // version still picks exactly one branch. A version that matches none of them
                // leaves both score and e at 0.
                if (StateHolder.AccessVersion == StringTable.Decode(1986))
                {
                    // Withdrawn or Protected folder kinds use the single-record path. Every other
                    // kind scans the folder property table in the else branch.
                    if ((StateHolder.FolderKind == Difficulty.PrinterStates.Withdrawn) || (StateHolder.FolderKind == Difficulty.PrinterStates.Protected))
                    {
                        // Status is checked against 1 before any record is fetched. With any other
                        // value the record steps are skipped and resultText stays empty.
                        folderState = QueryState(CommandDispatcher.WorkState.Running, "");
                        // The check continues only when QueryState returns exactly one entry. resultText
                        // then becomes "4", which is 1 * 4.
                        if (folderState.Status == 1)
                        {
                            resultText = (folderState.Status * 4).ToString();
                            // Three names are tried in turn. The second and third are tried only
                            // while Size is -1, so the first name that does not return -1 decides
                            // which record is used.
                            record = FindRecord(CommandDispatcher.WorkState.Running, "", StringTable.Decode(768540), 1);
                            if (record.Size == -1)
                            {
                                record = FindRecord(CommandDispatcher.WorkState.Running, "", StringTable.Decode(653221), 1);
                            }
                            if (record.Size == -1)
                            {
                                record = FindRecord(CommandDispatcher.WorkState.Running, "", StringTable.Decode(768589), 1);
                            }
                            // Only a Size of exactly 0 goes on. Any other value, including -1
                            // after all three tries, leaves score at 0 while resultText stays "4".
                            if (record.Size == 0)
                            {
                                // LoadRecord fills the record passed by ref. Url, Token, Extra and
                                // Category are read only after this call.
                                CommandDispatcher.LoadRecord(ref record);
                                // The URL passes in either of two forms, raw or after
                                // MaintenanceRunner.DecodeUrl. Both are lower-cased and trimmed
                                // before the comparison.
                                if ((record.Url.ToLower().Trim() == StringTable.Decode(768001)) || (MaintenanceRunner.DecodeUrl(record.Url, false).ToLower().Trim() == StringTable.Decode(768001)))
                                {
                                    if (record.Token.ToLower().Trim() == StringTable.Decode(768038))
                                    {
                                        // Extra counts as containing the key when
                                        // MaintenanceRunner.InStr returns a value greater than 0.
                                        if (MaintenanceRunner.InStr(1, record.Extra, StringTable.Decode(653368), 1) > 0)
                                        {
                                            // Category must be exactly the empty string. A record
                                            // with any category text, even whitespace, does not
                                            // score.
                                            if (record.Category == "")
                                            {
                                                // On success the folder is released and memory
                                                // refreshed before score rises. The common
                                                // Withdrawn/Protected step after the branches then
                                                // calls both a second time.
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
                        // Before the folder lookup, any held folder is released, memory is
                        // refreshed and the cursor is reset.
                        CommandDispatcher.ReleaseFolder();
                        MemoryCleaner.Refresh();
                        CommandDispatcher.ResetCursor();
                        // Each version looks up a different folder name in this branch.
                        folderIndex = CommandDispatcher.FindFolder(StringTable.Decode(645326));
                        // Returning here ends the method without calling ResultReporter.Report, so
                        // nothing is reported for this task.
                        if (folderIndex == -1)
                        {
                            return 0;
                        }
                        // The initializer resets e, selects the found folder by its Id and starts
                        // d at 1. SelectFolder therefore runs once, before PropertyTable's bound
                        // is first read. Index 0 is never examined, and the upper bound is
                        // included.
                        for (e = 0, CommandDispatcher.SelectFolder(CommandDispatcher.FolderList[folderIndex].Id), d = 1; d <= CommandDispatcher.PropertyTable.GetUpperBound(0); d++)
                        {
                            // An entry is a candidate only if it passes every nested test: kind,
                            // lower-cased owner, exact subject and lower-cased recipient. Subject
                            // is compared with == and no case change.
                            if (CommandDispatcher.PropertyTable[d].Info.Kind == StringTable.Decode(766140))
                            {
                                if (CommandDispatcher.PropertyTable[d].Info.Owner.ToLower().Trim() == StringTable.Decode(668817))
                                {
                                    // Any of the three names that FindRecord tries in the record
                                    // path is accepted as the subject here.
                                    if ((CommandDispatcher.PropertyTable[d].Info.Subject == StringTable.Decode(768540)) || (CommandDispatcher.PropertyTable[d].Info.Subject == StringTable.Decode(653221)) || (CommandDispatcher.PropertyTable[d].Info.Subject == StringTable.Decode(768589)))
                                    {
                                        if (CommandDispatcher.PropertyTable[d].Info.Recipient.ToLower().Trim() == StringTable.Decode(652972))
                                        {
                                            // resultText is overwritten with each candidate's
                                            // lower-cased text. Without a match, the last
                                            // candidate's text is what reaches the report. With a
                                            // match it becomes "4" after the loop.
                                            resultText = CommandDispatcher.GetPropertyText(d).ToLower().Trim();
                                            // The text must contain the first key and the third
                                            // key, and must not contain the second key right after
                                            // a line break. Environment.NewLine is "\r\n" on
                                            // Windows, so a second key directly after a bare "\n"
                                            // is not caught by this test.
                                            if (MaintenanceRunner.InStr(1, resultText, StringTable.Decode(768081), 1) > 0)
                                            {
                                                // A result of 0 from InStr is taken to mean the
                                                // string was not found.
                                                if (MaintenanceRunner.InStr(1, resultText, Environment.NewLine + StringTable.Decode(768132), 1) == 0)
                                                {
                                                    if (MaintenanceRunner.InStr(1, resultText, StringTable.Decode(653368), 1) > 0)
                                                    {
                                                        e = 1;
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
                    // This branch and the one below repeat the 1986 structure, each with one
                    // subject name and its own Extra key in place of three names.
                    if (StateHolder.AccessVersion == StringTable.Decode(36425))
                    {
                        if ((StateHolder.FolderKind == Difficulty.PrinterStates.Protected) || (StateHolder.FolderKind == Difficulty.PrinterStates.Withdrawn))
                        {
                            folderState = QueryState(CommandDispatcher.WorkState.Running, "");
                            if (folderState.Status == 1)
                            {
                                resultText = (folderState.Status * 4).ToString();
                                // There is no -1 fallback here, so only this one name is tried.
                                record = FindRecord(CommandDispatcher.WorkState.Running, "", StringTable.Decode(653268), 1);
                                if (record.Size == 0)
                                {
                                    CommandDispatcher.LoadRecord(ref record);
                                    if ((record.Url.ToLower().Trim() == StringTable.Decode(768001)) || (MaintenanceRunner.DecodeUrl(record.Url, false).ToLower().Trim() == StringTable.Decode(768001)))
                                    {
                                        if (record.Token.ToLower().Trim() == StringTable.Decode(768038))
                                        {
                                            // Both conditions sit in one test here, where the 1986
                                            // branch nests them. The result is the same: both must
                                            // hold.
                                            if ((MaintenanceRunner.InStr(1, record.Extra, StringTable.Decode(768403), 1) > 0) && (record.Category == ""))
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
                        else
                        {
                            // Same preparation as the 1986 table branch, but with this version's
                            // own folder name.
                            CommandDispatcher.ReleaseFolder();
                            MemoryCleaner.Refresh();
                            CommandDispatcher.ResetCursor();
                            folderIndex = CommandDispatcher.FindFolder(StringTable.Decode(645347));
                            if (folderIndex == -1)
                            {
                                return 0;
                            }
                            // The loop does not break on a match. Later entries are still checked,
                            // and e stays 1 because nothing resets it inside the loop.
                            for (e = 0, CommandDispatcher.SelectFolder(CommandDispatcher.FolderList[folderIndex].Id), d = 1; d <= CommandDispatcher.PropertyTable.GetUpperBound(0); d++)
                            {
                                if (CommandDispatcher.PropertyTable[d].Info.Kind == StringTable.Decode(766140))
                                {
                                    if (CommandDispatcher.PropertyTable[d].Info.Owner.ToLower().Trim() == StringTable.Decode(668817))
                                    {
                                        if (CommandDispatcher.PropertyTable[d].Info.Subject == StringTable.Decode(653268))
                                        {
                                            if (CommandDispatcher.PropertyTable[d].Info.Recipient.ToLower().Trim() == StringTable.Decode(652972))
                                            {
                                                resultText = CommandDispatcher.GetPropertyText(d).ToLower().Trim();
                                                if (MaintenanceRunner.InStr(1, resultText, StringTable.Decode(768081), 1) > 0)
                                                {
                                                    if (MaintenanceRunner.InStr(1, resultText, Environment.NewLine + StringTable.Decode(768132), 1) == 0)
                                                    {
                                                        if (MaintenanceRunner.InStr(1, resultText, StringTable.Decode(768403), 1) > 0)
                                                        {
                                                            e = 1;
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
                        // The last version branch. If AccessVersion is not this value either,
                        // Warning mode scores nothing.
                        if (StateHolder.AccessVersion == StringTable.Decode(17179))
                        {
                            if ((StateHolder.FolderKind == Difficulty.PrinterStates.Protected) || (StateHolder.FolderKind == Difficulty.PrinterStates.Withdrawn))
                            {
                                folderState = QueryState(CommandDispatcher.WorkState.Running, "");
                                if (folderState.Status == 1)
                                {
                                    resultText = (folderState.Status * 4).ToString();
                                    // The subject key here differs from the one the Error branch
                                    // uses for this version.
                                    record = FindRecord(CommandDispatcher.WorkState.Running, "", StringTable.Decode(653305), 1);
                                    if (record.Size == 0)
                                    {
                                        CommandDispatcher.LoadRecord(ref record);
                                        if ((record.Url.ToLower().Trim() == StringTable.Decode(768001)) || (MaintenanceRunner.DecodeUrl(record.Url, false).ToLower().Trim() == StringTable.Decode(768001)))
                                        {
                                            if (record.Token.ToLower().Trim() == StringTable.Decode(768038))
                                            {
                                                // Extra must contain this version's key and Category
                                                // must be empty for score to rise.
                                                if ((MaintenanceRunner.InStr(1, record.Extra, StringTable.Decode(768638), 1) > 0) && (record.Category == ""))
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
                            else
                            {
                                // Same folder preparation as the two branches above, with this
                                // version's folder name.
                                CommandDispatcher.ReleaseFolder();
                                MemoryCleaner.Refresh();
                                CommandDispatcher.ResetCursor();
                                folderIndex = CommandDispatcher.FindFolder(StringTable.Decode(645360));
                                if (folderIndex == -1)
                                {
                                    return 0;
                                }
                                for (e = 0, CommandDispatcher.SelectFolder(CommandDispatcher.FolderList[folderIndex].Id), d = 1; d <= CommandDispatcher.PropertyTable.GetUpperBound(0); d++)
                                {
                                    if (CommandDispatcher.PropertyTable[d].Info.Kind == StringTable.Decode(766140))
                                    {
                                        if (CommandDispatcher.PropertyTable[d].Info.Owner.ToLower().Trim() == StringTable.Decode(668817))
                                        {
                                            if (CommandDispatcher.PropertyTable[d].Info.Subject == StringTable.Decode(653305))
                                            {
                                                if (CommandDispatcher.PropertyTable[d].Info.Recipient.ToLower().Trim() == StringTable.Decode(652972))
                                                {
                                                    resultText = CommandDispatcher.GetPropertyText(d).ToLower().Trim();
                                                    if (MaintenanceRunner.InStr(1, resultText, StringTable.Decode(768081), 1) > 0)
                                                    {
                                                        if (MaintenanceRunner.InStr(1, resultText, Environment.NewLine + StringTable.Decode(768132), 1) == 0)
                                                        {
                                                            if (MaintenanceRunner.InStr(1, resultText, StringTable.Decode(768638), 1) > 0)
                                                            {
                                                                e = 1;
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
                // A folder-table match adds 1 to score and sets resultText to "4", which is 1 * 4. The record
                // branch has already set both before it gets here.
                if (e == 1)
                {
                    score++;
                    resultText = (e * 4).ToString();
                }
                // The record path releases and refreshes here whatever the outcome, including when
                // the record did not score.
                if ((StateHolder.FolderKind == Difficulty.PrinterStates.Withdrawn) || (StateHolder.FolderKind == Difficulty.PrinterStates.Protected))
                {
                    CommandDispatcher.ReleaseFolder();
                    MemoryCleaner.Refresh();
                }
            }
            // The reported text is score * 4 followed by an interleaving of score and resultText. For example, with
            // score = 1 and resultText = "4" it is "441414141114414111". With score = 0 and resultText empty it is eleven
            // zeros.
            if (ResultReporter.Report(taskId, score, ((score + score + score + score).ToString() + resultText + score.ToString() + resultText + score.ToString() + resultText.ToString() + score.ToString() + resultText + score.ToString() + score.ToString() + score.ToString() + resultText + resultText + score.ToString() + resultText + score.ToString() + score.ToString() + score.ToString()).ToString().Trim()))
            {
                // The return value follows only Report's result. A score of 1 that Report rejects
                // still returns 0.
                return 1;
            }
            // This is also reached when Mode is neither Error nor Warning, after Report has been
            // called with score 0.
            return 0;
        }
    }
}
