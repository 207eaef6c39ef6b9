/*
 * Grades one task by opening a database, confirming that the Office application in
 * DynamicCallSites3.Application2 is visible and shows the expected project, and then checking one
 * table in it. The table must have five fields. Each field not on a four-name skip list gets five
 * property checks and its own CandidateResult item. Each item's Codes starts as a copy of
 * MaintenanceRunner.SharedFlags. After the loop the items are merged, and their zero codes are
 * copied back into SharedFlags. Failure text builds up in errors, and each passed check adds a
 * point to score. AddDetail calls always come just before the MarkPassed or FailMessage call that
 * uses them, and Office sessions are closed before the result leaves the method.
 */
using System;
using System.Windows;
using Microsoft.Win32;
using Microsoft.Office.Interop;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Media.Animation;
using System.Windows.Controls.Primitives;
using Microsoft.VisualBasic;
using Microsoft.Win32.SafeHandles;
using System.Security.Principal;
using System.Xml.XPath;
using System.Xml.Xsl;
using System.Runtime.InteropServices.ComTypes;
using Point = System.Windows.Point;
using System.Diagnostics.CodeAnalysis;

namespace Validation
{
    partial class DynamicCallSites2
    {
        /// <summary>
        /// Returns a score for taskNumber. A score reaches the caller only through the Kind2 or
        /// batch branch near the end; every other path returns 0.
        /// </summary>
        public static Int32 ValidateTableFields(int taskNumber) {
            string errors = "";
            Int32 score = 0;
            int fieldIndex = 0;
            int itemIndex = 0;
            int boundColumn = 0;
            string[] columnParts = null;
            bool columnMatch = false;
            string tableName = "";
            // Starts with one slot so items[0] exists before any field qualifies; the field loop
            // grows the array with Array.Resize.
            DynamicCallSites2.CandidateResult[] items = new DynamicCallSites2.CandidateResult[1];
            // The last part of the path depends on four mode flags: if any of them is true the
            // first decoded suffix is used, otherwise the second.
            string databasePath = StateHolder.DatabasePath + StringTable.Decode(115500) + databaseFileName + StringTable.Decode(1005) + (IsAuditMode == true || IsCompactMode == true || IsRepairMode == true || IsLegacyFormat == true ? StringTable.Decode(172839) : StringTable.Decode(172850));
            OpenDatabase(databasePath);
            MemoryCleaner.Refresh();
            // If the application is not visible nothing is graded, and the final else branch
            // closes sessions and returns 0.
            if (DynamicCallSites3.Application2.Visible)
            {
                // Compares the open project's full name, in lower case, with two candidate paths
                // that share folder and file name but end in different decoded suffixes. A match
                // with either one lets grading proceed; otherwise errors is finalized without
                // running any check.
                if (DynamicCallSites3.Application2.CurrentProject.FullName.ToLower() == (StateHolder.DatabasePath + StringTable.Decode(115500) + databaseFileName + StringTable.Decode(150668)).ToLower() || DynamicCallSites3.Application2.CurrentProject.FullName.ToLower() == (StateHolder.DatabasePath + StringTable.Decode(115500) + databaseFileName + StringTable.Decode(115531)).ToLower())
                {
                    AttachApplication(ref DynamicCallSites3.Application2);
                    score = 0;
                    fieldIndex = 0;
                    boundColumn = 0;
                    errors = "";
                    columnMatch = false;
                    tableName = "";
                    tableName = StringTable.Decode(175621);
                    bool tableMissing = false;
                    try
                    {
                        // The field count is read first only to prove the table exists; if the
                        // first name fails, the second decoded name is tried, and if both fail
                        // tableMissing makes the whole field check fail.
                        fieldIndex = DynamicCallSites3.Application2.CurrentDb().TableDefs[tableName].Fields.Count;
                    }
                    catch
                    {
                        try
                        {
                            // This second name is tried only when the first lookup throws, and
                            // tableName keeps whichever name worked for every later lookup.
                            tableName = StringTable.Decode(175704);
                            fieldIndex = DynamicCallSites3.Application2.CurrentDb().TableDefs[tableName].Fields.Count;
                        }
                        catch
                        {
                            tableMissing = true;
                        }
                    }
                    if (tableMissing == false)
                    {
                        // Recorded as soon as either table name opens, before any field is looked
                        // at.
                        MaintenanceRunner.MarkPassed(2445, true, true);

                        // fieldIndex still holds the field count read above. Exactly five fields
                        // earns one point; any other count adds the 2418 failure text to errors.
                        // AddDetail runs on both branches so the table name is set before either
                        // result is recorded.
                        if (fieldIndex == 5)
                        {
                            MaintenanceRunner.AddDetail(true, StringTable.Decode(175424), tableName);
                            MaintenanceRunner.MarkPassed(2418, true, false);
                            score++;
                        }
                        else
                        {
                            MaintenanceRunner.AddDetail(true, StringTable.Decode(175424), tableName);
                            errors = errors + MaintenanceRunner.FailMessage(2418, true, false, -1);
                        }
                        // Starting at -1 makes the first qualifying field take slot 0; it is still
                        // -1 after the loop only if every field was skipped.
                        itemIndex = -1;
                        // fieldIndex is reused here as a zero-based loop counter, and Fields.Count
                        // is read again on every pass.
                        for (fieldIndex = 0; fieldIndex <= DynamicCallSites3.Application2.CurrentDb().TableDefs[tableName].Fields.Count - 1; fieldIndex++)
                        {
                            // Fields whose names equal any of four decoded names are skipped;
                            // every other field gets five checks and one result item.
                            if (DynamicCallSites3.Application2.CurrentDb().TableDefs[tableName].Fields[fieldIndex].Name.ToString() != StringTable.Decode(175717))
                            {
                                if (DynamicCallSites3.Application2.CurrentDb().TableDefs[tableName].Fields[fieldIndex].Name.ToString() != StringTable.Decode(118606))
                                {
                                    if (DynamicCallSites3.Application2.CurrentDb().TableDefs[tableName].Fields[fieldIndex].Name.ToString() != StringTable.Decode(175746))
                                    {
                                        if (DynamicCallSites3.Application2.CurrentDb().TableDefs[tableName].Fields[fieldIndex].Name.ToString() != StringTable.Decode(175767))
                                        {
                                            MaintenanceRunner.MarkPassed(2425, true, false);

                                            itemIndex++;
                                            // Growing to itemIndex + 1 keeps the array as long as
                                            // the number of checked fields; for example, the third
                                            // checked field has itemIndex 2 and leaves the array
                                            // at length 3. Tags is then sized to one entry before
                                            // any message is appended to it.
                                            Array.Resize(ref items, itemIndex + 1);
                                            Array.Resize(ref items[itemIndex].Tags, 1);
                                            // Each item gets its own copy of SharedFlags, so
                                            // MarkPassed with ref Codes records passes for this
                                            // field alone; the copies are handed to MergeResults
                                            // after the loop.
                                            items[itemIndex].Codes = (int[])MaintenanceRunner.SharedFlags.Clone();
                                            items[itemIndex].Level = itemIndex;

                                            // currentItem keeps the item number handed to
                                            // FailMessage, so each failure message names the
                                            // field it belongs to.
                                            int currentItem = itemIndex;
                                            // First check: a decoded property of the field must
                                            // equal a decoded value, compared in lower case so
                                            // letter case does not matter. Every passed check adds
                                            // 1 to the item's Rating, so one field can add at most
                                            // 5.
                                            if (DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableName].Fields[fieldIndex].Properties[StringTable.Decode(96972)].Value.ToString().ToLower() == StringTable.Decode(155889).ToLower())
                                            {
                                                items[itemIndex].Rating = items[itemIndex].Rating + 1;
                                                // The first AddDetail call sets the field name and
                                                // the second the table name; this order repeats
                                                // before every check so the message built next
                                                // refers to the right field.
                                                MaintenanceRunner.AddDetail(true, StringTable.Decode(175424), DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableName].Fields[fieldIndex].Name.ToString());
                                                MaintenanceRunner.AddDetail(false, StringTable.Decode(175447), tableName);
                                                MaintenanceRunner.MarkPassed(2419, ref items[itemIndex].Codes, true);
                                            }
                                            else
                                            {
                                                // On failure the message goes into Tags and also
                                                // onto Title with a line break, so Title gathers one
                                                // line per failed check of this field.
                                                string message = "";
                                                MaintenanceRunner.AddDetail(true, StringTable.Decode(175424), DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableName].Fields[fieldIndex].Name.ToString());
                                                MaintenanceRunner.AddDetail(false, StringTable.Decode(175447), tableName);
                                                message = MaintenanceRunner.FailMessage(2419, true, true, currentItem);
                                                AppendMessage(ref items[itemIndex].Tags, message);
                                                items[itemIndex].Title = items[itemIndex].Title + message + System.Environment.NewLine;
                                            }
                                            // Second check compares another property's text
                                            // exactly, so unlike the first check it is
                                            // case-sensitive.
                                            if (DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableName].Fields[fieldIndex].Properties[StringTable.Decode(45178)].Value.ToString() == StringTable.Decode(38012))
                                            {
                                                MaintenanceRunner.AddDetail(true, StringTable.Decode(175424), DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableName].Fields[fieldIndex].Name.ToString());
                                                MaintenanceRunner.AddDetail(false, StringTable.Decode(175447), tableName);
                                                MaintenanceRunner.MarkPassed(2420, ref items[itemIndex].Codes, true);
                                                items[itemIndex].Rating = items[itemIndex].Rating + 1;
                                            }
                                            else
                                            {
                                                string message = "";
                                                MaintenanceRunner.AddDetail(true, StringTable.Decode(175424), DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableName].Fields[fieldIndex].Name.ToString());
                                                MaintenanceRunner.AddDetail(false, StringTable.Decode(175447), tableName);
                                                message = MaintenanceRunner.FailMessage(2420, true, true, currentItem);
                                                AppendMessage(ref items[itemIndex].Tags, message);
                                                items[itemIndex].Title = items[itemIndex].Title + message + System.Environment.NewLine;
                                            }
                                            // Third check reads one property three times and
                                            // passes only if InStr returns above zero for each of
                                            // three decoded substrings; a result of zero for any
                                            // one fails the check.
                                            if (MaintenanceRunner.InStr(1, DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableName].Fields[fieldIndex].Properties[StringTable.Decode(44327)].Value.ToString(), StringTable.Decode(175776), 1) > 0
                                                && MaintenanceRunner.InStr(1, DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableName].Fields[fieldIndex].Properties[StringTable.Decode(44327)].Value.ToString(), StringTable.Decode(175799), 1) > 0
                                                && MaintenanceRunner.InStr(1, DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableName].Fields[fieldIndex].Properties[StringTable.Decode(44327)].Value.ToString(), StringTable.Decode(175814), 1) > 0)
                                            {
                                                MaintenanceRunner.AddDetail(true, StringTable.Decode(175424), DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableName].Fields[fieldIndex].Name.ToString());
                                                MaintenanceRunner.AddDetail(false, StringTable.Decode(175447), tableName);
                                                MaintenanceRunner.MarkPassed(2421, ref items[itemIndex].Codes, true);
                                                items[itemIndex].Rating = items[itemIndex].Rating + 1;
                                            }
                                            else
                                            {
                                                string message = "";
                                                MaintenanceRunner.AddDetail(true, StringTable.Decode(175424), DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableName].Fields[fieldIndex].Name.ToString());
                                                MaintenanceRunner.AddDetail(false, StringTable.Decode(175447), tableName);
                                                message = MaintenanceRunner.FailMessage(2421, true, true, currentItem);
                                                AppendMessage(ref items[itemIndex].Tags, message);
                                                items[itemIndex].Title = items[itemIndex].Title + message + System.Environment.NewLine;
                                            }
                                            // Fourth check: the bound column and the column list
                                            // come from field properties. If any read or the parse
                                            // throws, the catch sets hasLookupError and the check
                                            // cannot pass.
                                            bool hasLookupError = false;
                                            try
                                            {
                                                // int.Parse throws on text that is not a whole
                                                // number, which sends control to the catch below.
                                                boundColumn = int.Parse(DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableName].Fields[fieldIndex].Properties[StringTable.Decode(45150)].Value.ToString());
                                                columnMatch = false;
                                                string firstRowSourcePart = DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableName].Fields[fieldIndex].Properties[StringTable.Decode(44327)].Value.ToString().Split(';')[0];
                                                // columnParts holds the ';'-separated entries of one
                                                // property; entry 0 pairs with bound column 1 and
                                                // entry 1 with bound column 2.
                                                columnParts = DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableName].Fields[fieldIndex].Properties[StringTable.Decode(45120)].Value.ToString().Split(';');
                                            }
                                            catch
                                            {
                                                hasLookupError = true;
                                            }
                                            if (hasLookupError == false)
                                            {
                                                // Only bound columns 1 and 2 can match. With 1,
                                                // entry 0 must equal the decoded text; with 2, entry
                                                // 1 must, and the Length test stops a one-entry list
                                                // from throwing. For example, bound column 2 with a
                                                // single entry fails, and any other bound column
                                                // leaves columnMatch false.
                                                if (boundColumn == 1)
                                                {
                                                    if (columnParts[0] == StringTable.Decode(16172))
                                                    {
                                                        columnMatch = true;
                                                    }
                                                }
                                                else if (boundColumn == 2 && columnParts.Length > 1 && columnParts[1] == StringTable.Decode(16172))
                                                {
                                                    columnMatch = true;
                                                }
                                            }
                                            if (columnMatch)
                                            {
                                                // columnMatch is shared across fields and is not
                                                // reset when the parse above throws, so clearing it
                                                // here stops a failed read on the next field from
                                                // inheriting this field's pass.
                                                columnMatch = false;
                                                MaintenanceRunner.AddDetail(true, StringTable.Decode(175424), DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableName].Fields[fieldIndex].Name.ToString());
                                                MaintenanceRunner.AddDetail(false, StringTable.Decode(175447), tableName);
                                                MaintenanceRunner.MarkPassed(2422, ref items[itemIndex].Codes, true);
                                                items[itemIndex].Rating = items[itemIndex].Rating + 1;
                                            }
                                            else
                                            {
                                                string message = "";
                                                MaintenanceRunner.AddDetail(true, StringTable.Decode(175424), DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableName].Fields[fieldIndex].Name.ToString());
                                                MaintenanceRunner.AddDetail(false, StringTable.Decode(175447), tableName);
                                                message = MaintenanceRunner.FailMessage(2422, true, true, currentItem);
                                                AppendMessage(ref items[itemIndex].Tags, message);
                                                items[itemIndex].Title = items[itemIndex].Title + message + System.Environment.NewLine;
                                            }
                                            // Fifth check passes when the field's Type code is 2
                                            // or 10; any other code fails.
                                            if (DynamicCallSites3.Application2.CurrentDb().TableDefs[tableName].Fields[fieldIndex].Type == 2 || DynamicCallSites3.Application2.CurrentDb().TableDefs[tableName].Fields[fieldIndex].Type == 10)
                                            {
                                                MaintenanceRunner.AddDetail(true, StringTable.Decode(175424), DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableName].Fields[fieldIndex].Name.ToString());
                                                MaintenanceRunner.AddDetail(false, StringTable.Decode(175447), tableName);
                                                MaintenanceRunner.MarkPassed(2423, ref items[itemIndex].Codes, true);
                                                items[itemIndex].Rating = items[itemIndex].Rating + 1;
                                            }
                                            else
                                            {
                                                string message = "";
                                                MaintenanceRunner.AddDetail(true, StringTable.Decode(175424), DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableName].Fields[fieldIndex].Name.ToString());
                                                MaintenanceRunner.AddDetail(false, StringTable.Decode(175447), tableName);
                                                message = MaintenanceRunner.FailMessage(2423, true, true, currentItem);
                                                AppendMessage(ref items[itemIndex].Tags, message);
                                                items[itemIndex].Title = items[itemIndex].Title + message + System.Environment.NewLine;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        // At least one field was checked. After MergeResults, only items[0] is
                        // read to carry the result forward.
                        if (itemIndex >= 0)
                        {
                            MaintenanceRunner.MarkPassed(2425, true, true);
                            MergeResults(ref items, StringTable.Decode(175829), true);
                            // From index 1 upward, each code that is zero in items[0] clears the
                            // same slot in SharedFlags. Nonzero codes leave SharedFlags unchanged,
                            // and slot 0 is never touched. Example: Codes {5, 1, 0} sets only
                            // SharedFlags[2] to 0.
                            for (fieldIndex = 1; fieldIndex <= items[0].Codes.GetUpperBound(0); fieldIndex++)
                            {
                                if (items[0].Codes[fieldIndex] == 0)
                                {
                                    MaintenanceRunner.SharedFlags[fieldIndex] = 0;
                                }
                            }
                            // The Title lines of failed checks join errors, and items[0].Rating,
                            // cast to int, is added to score.
                            errors = errors + items[0].Title;
                            score = score + (int)items[0].Rating;
                            MaintenanceRunner.CommitResult(items[0].Level);
                            // Called without keeping its returned text, so nothing is added to
                            // errors here; the else branch adds the same message when no field was
                            // checked.
                            MaintenanceRunner.FailMessage(2424, false, false, -1);
                        }
                        else
                        {
                            MaintenanceRunner.MarkPassed(2425, true, true);
                            errors = errors + MaintenanceRunner.FailMessage(2424, false, false, -1);
                        }
                    }
                    else
                    {
                        // Neither table name could be opened, so only the 2425 failure text is
                        // recorded and score stays 0.
                        errors = errors + MaintenanceRunner.FailMessage(2425, false, false, -1);
                    }
                }
                else
                {
                    // The open project is not the expected file, so errors is finalized against
                    // SharedFlags and no check runs.
                    errors = MaintenanceRunner.FinalizeErrors(errors, ref MaintenanceRunner.SharedFlags);
                }
                if (score > 0)
                {
                    // When ResetCountOnFail is true, a positive score becomes 0 here, whether or
                    // not errors is empty.
                    if (DynamicCallSites3.ConfigConstants.ResetCountOnFail == true)
                    {
                        score = 0;
                    }
                }
                // Office sessions are closed before the score is reported or returned.
                MaintenanceRunner.CloseOfficeSessions();
                // A score comes back only when Kind2 equals the decoded value or batch mode is on;
                // otherwise control leaves this block and the method returns 0.
                if (StateHolder.Kind2 == StringTable.Decode(175247) || StateHolder.IsBatch)
                {
                    // A run with no errors replaces the counted points with the task's MaxScore.
                    // That score is returned only if Report succeeds, otherwise 0.
                    if (errors == "" && DynamicCallSites3.ConfigConstants.ResetCountOnFail == false)
                    {
                        score = DynamicBinder.Entries[StateHolder.ResultIndex].MaxScore;
                        // The report text is the score followed by errors, which is empty on this
                        // path.
                        if (ResultReporter.Report(taskNumber, score, score.ToString() + errors))
                        {
                            return score;
                        }
                        return 0;
                    }
                    else
                    {
                        // With errors present, or with ResetCountOnFail true, errors is finalized
                        // and the counted score is returned without calling Report. That score may
                        // have been reset to 0 above.
                        errors = MaintenanceRunner.FinalizeErrors(errors, ref MaintenanceRunner.SharedFlags);
                        MaintenanceRunner.CloseOfficeSessions();
                        return score;
                    }
                }
            }
            else
            {
                // Application not visible: sessions are closed, errors is finalized, and 0 is
                // returned.
                MaintenanceRunner.CloseOfficeSessions();
                score = 0;
                errors = MaintenanceRunner.FinalizeErrors(errors, ref MaintenanceRunner.SharedFlags);
                return score;
            }
            // Reached when the project check ran but neither the Kind2 value nor batch mode
            // applies, so the counted score is dropped.
            return 0;
        }
    }
}
