/*
 * Grades the schema of one table in a database file that is built from the state holder's path and
 * opened here. The application must be visible and have that same file open as its current
 * project. The code then looks for one named table and checks two of its fields: one for type code
 * 3 or 4, and one for type code 8. Each passing check is recorded with
 * MaintenanceRunner.MarkPassed and adds a point to k, while each failure appends a message to d.
 * At the end, CloseOfficeSessions runs and the result is reported only in the configured kind or
 * in batch mode.
 */
using System;

namespace Validation
{
    internal partial class DynamicCallSites2
    {
        /// <summary>
        /// Returns zero if the application is not visible. Outside the configured kind and batch
        /// mode it also returns zero, even when checks passed, because k is only returned inside
        /// that mode.
        /// </summary>
        public static int UpgradeTableSchema(int questionId)
        {
            string d = "";
            int e = 0;
            int k = 0;
            bool q = false;
            bool s = false;
            string v = "";
            // The file suffix is one of two decoded strings, picked by Choose from whether any of
            // the four mode flags is set. The current project is later compared against the same
            // base path with two other suffixes.
            string x = StateHolder.DatabasePath + StringTable.Decode(115500) + databaseFileName +
                       StringTable.Decode(1005) +
                       MaintenanceRunner.Choose(
                           IsCompactMode || IsRepairMode ||
                           IsLegacyFormat || IsAuditMode, StringTable.Decode(172839),
                           StringTable.Decode(172850));
            OpenDatabase(x);
            MemoryCleaner.Refresh();

            // This if has no braces, so the else near the end belongs to this Visible test and not
            // to the project-name test below it.
            if (DynamicCallSites3.Application2.Visible)
                if ((DynamicCallSites3.Application2.CurrentProject.FullName.ToLower() ==
                     (StateHolder.DatabasePath + StringTable.Decode(115500) + databaseFileName + StringTable.Decode(150668)).ToLower()) ||
                    (DynamicCallSites3.Application2.CurrentProject.FullName.ToLower() ==
                     (StateHolder.DatabasePath + StringTable.Decode(115500) + databaseFileName + StringTable.Decode(115531)).ToLower()))
                {
                    var prepared =
                        AttachApplication(ref DynamicCallSites3.Application2);
                    // Resets the counters after AttachApplication so that only checks from this pass
                    // are counted.
                    k = 0;
                    e = 0;
                    d = "";
                    s = false;
                    q = false;
                    v = "";
                    e = 0;
                    // Matches table names case-insensitively. If no name matches, the loop ends
                    // with v still empty, and the 2410 failure branch below runs.
                    while (e <= DynamicCallSites3.Application2.CurrentDb().TableDefs.Count - 1)
                    {
                        if (DynamicCallSites3.Application2.CurrentDb()
                                .TableDefs[e].Name.ToString().ToLower() == StringTable.Decode(175621).ToLower())
                        {
                            // Keeps the table name exactly as the database spells it, because v is
                            // used later as the TableDefs key for every field lookup.
                            v = DynamicCallSites3.Application2.CurrentDb().TableDefs[e]
                                .Name.ToString();
                            break;
                        }

                        e += 1;
                    }

                    if (v.ToLower() == StringTable.Decode(175621).ToLower())
                    {
                        MaintenanceRunner.MarkPassed(2410, true, false);
                        s = true;
                        MaintenanceRunner.MarkPassed(2407, true, true);
                        e = 0;
                        // Goes through every field of the table. Each field whose name matches and
                        // whose type code is 3 or 4 adds one point to k.
                        while (e <= DynamicCallSites3.Application2.DBEngine.Workspaces[0]
                                   .Databases[0]
                                   .TableDefs[v].Fields.Count - 1)
                        {
                            if (DynamicCallSites3.Application2.DBEngine.Workspaces[0]
                                    .Databases[0].TableDefs[v].Fields[e].Name.ToString().ToLower() == StringTable.Decode(175634).ToLower())
                            {
                                s = true;
                                if (DynamicCallSites3.Application2.DBEngine.Workspaces[0]
                                        .Databases[0]
                                        .TableDefs[v].Fields[e].Type == 3 ||
                                    DynamicCallSites3.Application2.DBEngine.Workspaces[0]
                                        .Databases[0]
                                        .TableDefs[v].Fields[e].Type == 4)
                                {
                                    q = true;
                                    MaintenanceRunner.MarkPassed(2406, true, false);
                                    k += 1;
                                }
                            }

                            e += 1;
                        }

                        if (!s) d += MaintenanceRunner.FailMessage(2406, false, false, -1);
                        if (!q) d += MaintenanceRunner.FailMessage(2407, false, false, -1);
                        s = true;
                        q = true;
                        try
                        {
                            // Indexing Fields by a name the table lacks throws. The catch below
                            // turns that into the 2409 failure, and the type check is skipped.
                            var field = DynamicCallSites3.Application2.DBEngine
                                .Workspaces[0]
                                .Databases[0].TableDefs[v].Fields[StringTable.Decode(175661)];
                            MaintenanceRunner.MarkPassed(2409, true, true);
                            // A type code of 8 earns a point. With the earlier field, a fully
                            // passing table gives k = 2.
                            if (DynamicCallSites3.Application2.DBEngine.Workspaces[0]
                                    .Databases[0].TableDefs[v].Fields[StringTable.Decode(175661)].Type ==
                                8)
                            {
                                MaintenanceRunner.MarkPassed(2408, true, false);
                                k += 1;
                            }
                            else
                            {
                                d += MaintenanceRunner.FailMessage(2408, false, false, -1);
                            }
                        }
                        catch
                        {
                            d += MaintenanceRunner.FailMessage(2409, false, false, -1);
                        }
                    }
                    else
                    {
                        d += MaintenanceRunner.FailMessage(2410, false, false, -1);
                    }
                }
                else
                {
                    d = MaintenanceRunner.FinalizeErrors(d,
                        ref MaintenanceRunner.SharedFlags);
                }
            else
            {
                MaintenanceRunner.CloseOfficeSessions();
                k = 0;
                d = MaintenanceRunner.FinalizeErrors(d,
                    ref MaintenanceRunner.SharedFlags);
                return k;
            }

            // When ResetCountOnFail is set, any points counted so far are dropped before the
            // result is reported, so the count stays at zero.
            if (k > 0 && DynamicCallSites3.ConfigConstants.ResetCountOnFail) k = 0;
            MaintenanceRunner.CloseOfficeSessions();
            if (StateHolder.Kind2 ==
                StringTable.Decode(175247) ||
                StateHolder.IsBatch)
            {
                // A clean run replaces k with the entry's MaxScore. For example, if k is 2 and
                // MaxScore is 5, the value 5 is reported with the text "5" and returned. If Report
                // returns false, the result is 0.
                if (d == "" && !DynamicCallSites3.ConfigConstants.ResetCountOnFail)
                {
                    k = DynamicBinder.Entries[StateHolder.ResultIndex].MaxScore;
                    if (ResultReporter.Report(questionId, k, k.ToString() + d))
                        return k;
                    return 0;
                }

                // When failures were collected, the count from this pass (possibly zeroed above)
                // is returned instead of the maximum score.
                d = MaintenanceRunner.FinalizeErrors(d,
                    ref MaintenanceRunner.SharedFlags);
                MaintenanceRunner.CloseOfficeSessions();
                return k;
            }

            // Outside reporting mode, the result is always 0.
            return 0;
        }
    }
}
