/*
 * Grades an Access database opened from a path that depends on the Access version and mode flags,
 * scoring the tables in it that were created on the current calendar day. The method builds and
 * opens that path, and it grades tables only when the visible application's current project is the
 * same file. Each qualifying table is checked in turn for its field count, a primary key, a second
 * field of type code 4, a field of type code 10, an index on that second field, and exactly two
 * matching rows. Each outcome is recorded through MaintenanceRunner.MarkPassed or FailMessage.
 * Failure texts collect in messages, and in batch mode that text decides whether the entry's full
 * score is reported through ResultReporter.
 */
using System;
using ADODB;

namespace Validation
{
    internal partial class DynamicCallSites2
    {
        /// <summary>
        /// Returns the accumulated score, or the entry's MaxScore when the batch branch reports
        /// success; it returns 0 when the application is not visible, when the batch test fails, or
        /// when ResultReporter.Report returns false.
        /// </summary>
        public static int ValidateTableCreatedToday(int checkId)
        {
            Recordset recordset = null;
            // messages collects every failure text appended through FailMessage; an empty value at
            // the end is what allows the full score in batch mode.
            string messages = "";
            int tableIndex = 0;
            // matchCount does double duty: during the field scan it picks fallback names (0, 1 or
            // 2), and afterwards it is overwritten with each graded table's row-match count, so
            // the fallbacks for a later table are driven by the previous table's count.
            int matchCount = 0;
            int indexPosition = 0;
            // score rises by one for each check a table passes and accumulates across all graded
            // tables; for example, one fully correct 3-field table gives 6 points, plus 1 once any
            // qualifying table has been found, for 7.
            int score = 0;
            string primaryKeyName = "";
            string tableName = "";
            string keyFieldName = "";
            string guidFieldName = "";
            string valueFieldName = "";
            bool hasNonUniqueIndex = default;
            bool foundPrimary = default;
            int primaryFlag = 0;
            int guidFlag = 0;
            int valueFlag = 0;
            bool foundTable = default;
            object recordsAffected = null;
            // hasErrors is set by any failed field check and never cleared inside the loop, so it
            // covers all graded tables together.
            bool hasErrors = default;
            string odbsPath = "";
            string odbsTableName = "";
            // AccessVersion selects both the file-name suffix appended to DatabasePath and the
            // table name excluded from grading; when it matches none of the three constants, both
            // stay empty and only the mode suffix below is added.
            if (StateHolder.AccessVersion == StringTable.Decode(1986))
            {
                odbsPath = StateHolder.DatabasePath + StringTable.Decode(175252);
                odbsTableName = StringTable.Decode(172857);
            }
            else if (StateHolder.AccessVersion == StringTable.Decode(36425))
            {
                odbsPath = StateHolder.DatabasePath + StringTable.Decode(175295);
                odbsTableName = StringTable.Decode(175342);
            }
            else if (StateHolder.AccessVersion == StringTable.Decode(17179))
            {
                odbsPath = StateHolder.DatabasePath + StringTable.Decode(175359);
                odbsTableName = StringTable.Decode(175398);
            }
            // Any one of the four mode flags selects the first suffix; otherwise the second is
            // appended.
            if (IsCompactMode || IsRepairMode || IsLegacyFormat || IsAuditMode)
            {
                odbsPath = odbsPath + StringTable.Decode(115531);
            }
            else
            {
                odbsPath = odbsPath + StringTable.Decode(150668);
            }
            // Lower-casing the path lets it be compared with the lower-cased FullName of the open
            // project, so that match ignores case.
            odbsPath = odbsPath.ToLower();
            // The database is opened at the built path before the running application is
            // inspected.
            bool databaseReady = OpenDatabase(odbsPath);
            MemoryCleaner.Refresh();
            // Everything below needs a visible application instance; otherwise the else branch
            // closes the Office sessions and returns 0.
            if (DynamicCallSites3.Application2.Visible)
            {
                // Grading happens only when the project open in the application is the file just
                // built; a different file skips straight to finalizing messages.
                if (DynamicCallSites3.Application2.CurrentProject.FullName.ToLower() == odbsPath)
                {
                    score = 0;
                    tableIndex = 0;
                    indexPosition = 0;
                    messages = "";
                    // tableCount holds the number of tables for this loop.
                    int tableCount = DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs.Count;
                    tableIndex = 0;
                    for (; tableIndex < tableCount; tableIndex++)
                    {
                        tableName = DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableIndex].Name;
                        // Tables whose lower-cased name contains the string from
                        // StringTable.Decode(175415) are skipped entirely and never count toward
                        // foundTable.
                        if (!tableName.ToLower().Contains(StringTable.Decode(175415)))
                        {
                            // Year, month and day of DateCreated are compared one by one with
                            // CurrentDate, each taken by MaintenanceRunner from the ToString text
                            // of both dates, so only tables created on the current calendar day go
                            // on; the time of day is not compared.
                            if (MaintenanceRunner.GetYear(DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableIndex].DateCreated.ToString()) == MaintenanceRunner.GetYear(MaintenanceRunner.CurrentDate().ToString()))
                            {
                                if (MaintenanceRunner.GetMonth(DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableIndex].DateCreated.ToString()) == MaintenanceRunner.GetMonth(MaintenanceRunner.CurrentDate().ToString()))
                                {
                                    if (MaintenanceRunner.GetDay(DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableIndex].DateCreated.ToString()) == MaintenanceRunner.GetDay(MaintenanceRunner.CurrentDate().ToString()))
                                    {
                                        // The version-specific table name chosen above is excluded
                                        // by an exact, case-sensitive name comparison.
                                        if (DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableIndex].Name != odbsTableName)
                                        {
                                            // foundTable is set for any table passing the date and
                                            // name tests, even if its field count is then
                                            // rejected.
                                            foundTable = true;
                                            // Accepted shapes are 3 or 2 fields always, or 5
                                            // fields only when IsLegacyFormat or IsAuditMode is
                                            // set; a 5-field table in any other mode falls to the
                                            // else-if at the end of this block.
                                            if (DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableIndex].Fields.Count == 3 || (DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableIndex].Fields.Count == 2 || (DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableIndex].Fields.Count == 5 && (IsLegacyFormat || IsAuditMode))))
                                            {
                                                // Passing the shape test marks code 661 and earns
                                                // this table's first point before any field is
                                                // examined.
                                                MaintenanceRunner.MarkPassed(661, true, false);
                                                score++;
                                                // Each graded table starts with none of the field
                                                // names, flags or the index found, so a later
                                                // table is judged by its own fields only.
                                                primaryKeyName = keyFieldName = guidFieldName = valueFieldName = "";
                                                primaryFlag = guidFlag = valueFlag = 0;
                                                hasNonUniqueIndex = false;
                                                // fieldCount is read once before the loop; every
                                                // field is visited in collection order, and one
                                                // field can feed several of the tests below.
                                                for (int fieldCount = DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableIndex].Fields.Count, fieldIndex = 0; fieldIndex < fieldCount; fieldIndex++)
                                                {
                                                    // For a field of type code 4, every index is
                                                    // checked: when the name GetIndexFieldName gives for
                                                    // position 0 equals this field's name and the index
                                                    // is primary, this field becomes the key and the
                                                    // search stops.
                                                    if (DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableIndex].Fields[fieldIndex].Type == 4)
                                                    {
                                                        if (DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableIndex].Indexes.Count > 0)
                                                        {
                                                            int indexCount = DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableIndex].Indexes.Count;
                                                            // foundPrimary is reset for each field, but
                                                            // primaryFlag stays 1 once any field has matched, so
                                                            // one primary key field anywhere in the table is
                                                            // enough.
                                                            foundPrimary = false;
                                                            indexPosition = 0;
                                                            for (; indexPosition < indexCount; indexPosition++)
                                                            {
                                                                if (DynamicCallSites.GetIndexFieldName(DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableIndex].Indexes[indexPosition], 0).ToString() == DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableIndex].Fields[fieldIndex].Name.ToString())
                                                                {
                                                                    if (DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableIndex].Indexes[indexPosition].Primary)
                                                                    {
                                                                        // The key name is taken from the index and the field
                                                                        // name from the field; primaryKeyName then keeps
                                                                        // this field from also counting as the second type-4
                                                                        // field.
                                                                        primaryKeyName = DynamicCallSites.GetIndexFieldName(DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableIndex].Indexes[indexPosition], 0);
                                                                        keyFieldName = DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableIndex].Fields[fieldIndex].Name;
                                                                        foundPrimary = true;
                                                                        break;
                                                                    }
                                                                }
                                                            }
                                                            if (foundPrimary)
                                                            {
                                                                primaryFlag = 1;
                                                            }
                                                        }
                                                    }
                                                    // A type-4 field counts as the second field when its
                                                    // name differs from the primary key name found so
                                                    // far; because fields are visited in order, a type-4
                                                    // field that comes before the key field also
                                                    // qualifies, and the last qualifying field wins.
                                                    if (DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableIndex].Fields[fieldIndex].Type == 4)
                                                    {
                                                        if (DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableIndex].Fields[fieldIndex].Name != primaryKeyName)
                                                        {
                                                            guidFieldName = DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableIndex].Fields[fieldIndex].Name;
                                                            guidFlag = 1;
                                                        }
                                                    }
                                                    // The last field of type code 10 becomes the value
                                                    // field.
                                                    if (DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableIndex].Fields[fieldIndex].Type == 10)
                                                    {
                                                        valueFieldName = DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableIndex].Fields[fieldIndex].Name;
                                                        valueFlag = 1;
                                                    }
                                                    // These fallbacks only fill names that are still
                                                    // empty; with matchCount 0 (always so for the first
                                                    // table), the key name falls back to the first field
                                                    // visited, and a later primary key field then
                                                    // overwrites it.
                                                    if (matchCount == 0 && keyFieldName == "")
                                                    {
                                                        keyFieldName = DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableIndex].Fields[fieldIndex].Name;
                                                    }
                                                    if (matchCount == 1)
                                                    {
                                                        if (guidFieldName == "")
                                                        {
                                                            guidFieldName = DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableIndex].Fields[fieldIndex].Name;
                                                        }
                                                    }
                                                    if (matchCount == 2)
                                                    {
                                                        if (valueFieldName == "")
                                                        {
                                                            valueFieldName = DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableIndex].Fields[fieldIndex].Name;
                                                        }
                                                    }
                                                }
                                                // Each of the three field checks below either adds a
                                                // point or logs field and table details, sets
                                                // hasErrors and appends the failure text for code
                                                // 656.
                                                if (primaryFlag == 1)
                                                {
                                                    score++;
                                                }
                                                else
                                                {
                                                    MaintenanceRunner.AddDetail(true, StringTable.Decode(175424), keyFieldName);
                                                    MaintenanceRunner.AddDetail(false, StringTable.Decode(175447), tableName);
                                                    hasErrors = true;
                                                    messages +=  MaintenanceRunner.FailMessage(656, true, false, -1);
                                                }
                                                // The second type-4 field is needed only for tables
                                                // of 3 or more fields; a 2-field table earns this
                                                // point without one, while a 3-field table lacking
                                                // it fails.
                                                if (guidFlag == 1 && DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableIndex].Fields.Count >= 3)
                                                {
                                                    score++;
                                                }
                                                else if (DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableIndex].Fields.Count == 2)
                                                {
                                                    score++;
                                                }
                                                else
                                                {
                                                    MaintenanceRunner.AddDetail(true, StringTable.Decode(175424), guidFieldName);
                                                    MaintenanceRunner.AddDetail(false, StringTable.Decode(175447), tableName);
                                                    hasErrors = true;
                                                    messages +=  MaintenanceRunner.FailMessage(656, true, false, -1);
                                                }
                                                if (valueFlag == 1)
                                                {
                                                    score++;
                                                }
                                                else
                                                {
                                                    MaintenanceRunner.AddDetail(true, StringTable.Decode(175424), valueFieldName);
                                                    MaintenanceRunner.AddDetail(false, StringTable.Decode(175447), tableName);
                                                    hasErrors = true;
                                                    messages +=  MaintenanceRunner.FailMessage(656, true, false, -1);
                                                }
                                                // Indexes are looked up by table name here instead
                                                // of by position.
                                                int tableIndexCount = DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableName].Indexes.Count;
                                                indexPosition = 0;
                                                for (; indexPosition < tableIndexCount; indexPosition++)
                                                {
                                                    // Only indexes whose Fields member, read by name
                                                    // through GetMemberValue, renders as the string from
                                                    // StringTable.Decode(16461) are examined; the first
                                                    // such index on guidFieldName that is not unique
                                                    // ends the search.
                                                    if (GetMemberValue(DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableName].Indexes[indexPosition].Fields, StringTable.Decode(93794)).ToString() == StringTable.Decode(16461))
                                                    {
                                                        if (DynamicCallSites.GetIndexFieldName(DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableName].Indexes[indexPosition], 0) == guidFieldName)
                                                        {
                                                            if (!DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableName].Indexes[indexPosition].Unique)
                                                            {
                                                                hasNonUniqueIndex = true;
                                                                break;
                                                            }
                                                        }
                                                    }
                                                }
                                                // A table of 3 or more fields needs a non-unique
                                                // index on the GUID field; a 2-field table passes
                                                // without one.
                                                if (hasNonUniqueIndex && DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableIndex].Fields.Count >= 3)
                                                {
                                                    MaintenanceRunner.AddDetail(true, StringTable.Decode(175424), guidFieldName);
                                                    MaintenanceRunner.AddDetail(false, StringTable.Decode(175447), tableName);
                                                    MaintenanceRunner.MarkPassed(659, true, false);
                                                    score++;
                                                }
                                                else if (!hasNonUniqueIndex && DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableIndex].Fields.Count == 2)
                                                {
                                                    MaintenanceRunner.AddDetail(true, StringTable.Decode(175424), guidFieldName);
                                                    MaintenanceRunner.AddDetail(false, StringTable.Decode(175447), tableName);
                                                    MaintenanceRunner.MarkPassed(659, true, false);
                                                    score++;
                                                }
                                                else
                                                {
                                                    // This branch covers a table of 3 or more fields
                                                    // with no such index and a 2-field table that has
                                                    // one; the failure adds no point and leaves
                                                    // hasErrors untouched, so it does not block code
                                                    // 656.
                                                    MaintenanceRunner.AddDetail(true, StringTable.Decode(175424), guidFieldName);
                                                    MaintenanceRunner.AddDetail(false, StringTable.Decode(175447), tableName);
                                                    messages +=  MaintenanceRunner.FailMessage(659, true, false, -1);
                                                }
                                                // Code 656 is marked passed for this table only
                                                // while no field check in this table or any earlier
                                                // graded table has failed.
                                                if (!hasErrors)
                                                {
                                                    MaintenanceRunner.MarkPassed(656, true, true);
                                                }
                                                recordset = null;
                                                // The command text is built from two StringTable
                                                // strings around the table name and run on the
                                                // project's ADO connection; every returned row is
                                                // then scanned once until EOF.
                                                recordset = DynamicCallSites3.Application2.CurrentProject.Connection.Execute(StringTable.Decode(175470) + tableName + StringTable.Decode(38086), out recordsAffected, -1);
                                                // matchCount restarts here, so only this table's
                                                // rows count toward code 660.
                                                matchCount = 0;
                                                while (!recordset.EOF)
                                                {
                                                    // Rows are counted only when both guidFieldName and
                                                    // valueFieldName are known; with either name empty,
                                                    // no row can match and the table fails code 660.
                                                    if (guidFieldName != "")
                                                    {
                                                        if (valueFieldName != "")
                                                        {
                                                            if (DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableIndex].Fields.Count >= 3)
                                                            {
                                                                // For 3 or more fields, a row matches when the
                                                                // second field equals the Decode(16461) string and
                                                                // the value field equals ExpectedValue, or when the
                                                                // second field equals the Decode(38012) string and
                                                                // the value equals AlternateValue; && binds before
                                                                // ||, and every side compares ToString text.
                                                                if (recordset.Fields[guidFieldName].Value.ToString() == StringTable.Decode(16461) && recordset.Fields[valueFieldName].Value.ToString() == DynamicCallSites3.ConfigConstants.ExpectedValue || recordset.Fields[guidFieldName].Value.ToString() == StringTable.Decode(38012) && recordset.Fields[valueFieldName].Value.ToString() == DynamicCallSites3.ConfigConstants.AlternateValue)
                                                                {
                                                                    matchCount++;
                                                                }
                                                            }
                                                            else if (DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableIndex].Fields.Count == 2)
                                                            {
                                                                // A 2-field table has no second field to test, so
                                                                // any row whose value equals either constant
                                                                // matches.
                                                                if (recordset.Fields[valueFieldName].Value.ToString() == DynamicCallSites3.ConfigConstants.ExpectedValue || recordset.Fields[valueFieldName].Value.ToString() == DynamicCallSites3.ConfigConstants.AlternateValue)
                                                                {
                                                                    matchCount++;
                                                                }
                                                            }
                                                        }
                                                    }
                                                    recordset.MoveNext();
                                                }
                                                // Exactly two matching rows pass; one match or three
                                                // both fail, and a failure here costs only this
                                                // point.
                                                if (matchCount == 2)
                                                {
                                                    MaintenanceRunner.MarkPassed(660, true, false);
                                                    score++;
                                                }
                                                else
                                                {
                                                    messages +=  MaintenanceRunner.FailMessage(660, false, false, -1);
                                                }
                                            }
                                            else if (!DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableIndex].Name.ToString().StartsWith(StringTable.Decode(175501)))
                                            {
                                                messages +=  MaintenanceRunner.FailMessage(661, false, false, -1);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // When no table passed the date and name tests, score is zeroed and code 662
                    // fails; otherwise one more point is added.
                    if (!foundTable)
                    {
                        messages +=  MaintenanceRunner.FailMessage(662, false, false, -1);
                        score = 0;
                    }
                    else
                    {
                        MaintenanceRunner.MarkPassed(662, true, false);
                        score++;
                    }
                }
                else
                {
                        // When the open project is another file, no table is graded and the empty
                        // messages are passed to FinalizeErrors with the shared flags.
                        messages = MaintenanceRunner.FinalizeErrors(messages, ref MaintenanceRunner.SharedFlags);
                }
                // Office sessions are closed on both outcomes of the project check, before any
                // result is reported.
                MaintenanceRunner.CloseOfficeSessions();
                // A score is returned from here only when Kind2 equals the StringTable constant or
                // IsBatch is set; otherwise control reaches the final return of 0.
                if (StateHolder.Kind2 == StringTable.Decode(175247) || StateHolder.IsBatch)
                {
                    // With no failure text and ResetCountOnFail off, the accumulated score is
                    // replaced by this entry's MaxScore and the fixed count 6 is reported for
                    // checkId; a false result from Report returns 0 instead.
                    if (messages == "" && !DynamicCallSites3.ConfigConstants.ResetCountOnFail)
                    {
                        score = DynamicBinder.Entries[StateHolder.ResultIndex].MaxScore;
                        matchCount = 6;
                        if (ResultReporter.Report(checkId, matchCount, matchCount.ToString()))
                        {
                            return score;
                        }
                        else
                        {
                            return 0;
                        }
                    }
                    // Any failure text is finalized and the partial score is returned;
                    // CloseOfficeSessions runs a second time on this path.
                    messages = MaintenanceRunner.FinalizeErrors(messages, ref MaintenanceRunner.SharedFlags);
                    MaintenanceRunner.CloseOfficeSessions();
                    return score;
                }
            }
            else
            {
                // Without a visible application no table is checked, and the call ends with score
                // 0.
                MaintenanceRunner.CloseOfficeSessions();
                score = 0;
                messages = MaintenanceRunner.FinalizeErrors(messages, ref MaintenanceRunner.SharedFlags);
                return score;
            }
            // Reached when the application is visible but neither the Kind2 test nor IsBatch
            // holds.
            return 0;
        }
    }
}
