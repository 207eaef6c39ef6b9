/*
 * Checks an Access database, reached through the shared COM object DynamicCallSites3.Application2,
 * for a saved query's SQL and for a table's indexes, then passes a pass count to
 * ResultReporter.Report. Each method compares StateHolder.AccessVersion against decoded table
 * entries to choose the object names and expected values for that version. It then closes the
 * target object if it is open, saving pending edits, and reads its stored definition through DAO
 * via DBEngine.Workspaces[0].Databases[0]. Both methods read the same two shared values, so the
 * application object and the version must be set before either method is called.
 */
using System;


namespace Validation
{
    internal partial class DynamicCallSites2
    {
        /// <summary>
        /// Returns 1 as soon as the second accepted form matches, before Report runs; otherwise
        /// returns whatever Report decides, or 0 when no Access application is attached.
        /// </summary>
        public static int ValidateQuery(int questionId)
        {
            // Counts matched SQL forms. Each version branch increments it at most once, so Report
            // only ever receives 0 or 1.
            int num = 0;
            // Holds the expected SQL text passed to SqlMatches. It is rebuilt from scratch before
            // each comparison.
            string desc = "";
            // Without an attached application, no checks run and Report is never called, so the
            // method returns 0.
            if ((object)DynamicCallSites3.Application2 != null)
            {
                // Each branch uses its own query name and expected text for the detected Access
                // version; an unmatched version skips all checks, so Report sees a count of 0.
                if (StateHolder.AccessVersion == StringTable.Decode(1986))
                {
                    // Closes the query with acSaveYes when it is open, so that unsaved edits are
                    // written before the QueryDefs entry is read below.
                    if (((Microsoft.Office.Interop.Access._Application)(DynamicCallSites3.Application2)).CurrentData.AllQueries[StringTable.Decode(178725).ToString()].IsLoaded)
                    {
                        ((Microsoft.Office.Interop.Access._Application)(DynamicCallSites3.Application2)).DoCmd.Close(Microsoft.Office.Interop.Access.AcObjectType.acQuery, StringTable.Decode(178725).ToString(), Microsoft.Office.Interop.Access.AcCloseSave.acSaveYes);
                    }
                    // Builds the first accepted form as three decoded lines, each ending in
                    // Environment.NewLine. The second form further down reuses the same first two
                    // entries and differs only in the third.
                    desc = "";
                    desc = desc + StringTable.Decode(178752).ToString() + Environment.NewLine;
                    desc = desc + StringTable.Decode(178968).ToString() + Environment.NewLine;
                    desc = desc + StringTable.Decode(179138).ToString() + Environment.NewLine;
                    // Compares the query's stored SQL, read from the first database of the default
                    // DAO workspace, against the expected text. Matching the first form leaves num
                    // at 1, and control then continues to Report.
                    if (SqlMatches(((Microsoft.Office.Interop.Access.Dao._QueryDef)((Microsoft.Office.Interop.Access._Application)(DynamicCallSites3.Application2)).DBEngine.Workspaces[0].Databases[0].QueryDefs[StringTable.Decode(178725).ToString()]).SQL, desc))
                    {
                        num++;
                    }
                    // Runs only when the first form did not match. A second chance is tried before
                    // falling through to Report with a count of 0.
                    if (num <= 0)
                    {
                        // Resets desc rather than appending to it. The text for the second
                        // comparison therefore holds exactly three lines, not six.
                        desc = "";
                        desc = desc + StringTable.Decode(178752).ToString() + Environment.NewLine;
                        desc = desc + StringTable.Decode(178968).ToString() + Environment.NewLine;
                        desc = desc + StringTable.Decode(179308).ToString() + Environment.NewLine;
                        // Reads QueryDefs again with the same name, so the SQL compared here is
                        // the same stored text as in the first check.
                        if (SqlMatches(((Microsoft.Office.Interop.Access.Dao._QueryDef)((Microsoft.Office.Interop.Access._Application)(DynamicCallSites3.Application2)).DBEngine.Workspaces[0].Databases[0].QueryDefs[StringTable.Decode(178725).ToString()]).SQL, desc))
                        {
                            // This early return bypasses Report, so the scorer is not called for
                            // a second-form match.
                            return 1;
                        }
                    }
                }
                else if (StateHolder.AccessVersion == StringTable.Decode(36425))
                {
                    // Same close-and-save step as the first branch, using this version's own query
                    // name.
                    if (((Microsoft.Office.Interop.Access._Application)(DynamicCallSites3.Application2)).CurrentData.AllQueries[StringTable.Decode(179476).ToString()].IsLoaded)
                    {
                        ((Microsoft.Office.Interop.Access._Application)(DynamicCallSites3.Application2)).DoCmd.Close(Microsoft.Office.Interop.Access.AcObjectType.acQuery, StringTable.Decode(179476).ToString(), Microsoft.Office.Interop.Access.AcCloseSave.acSaveYes);
                    }
                    // Expected text for this version. Its two forms differ only in the third
                    // decoded line.
                    desc = "";
                    desc = desc + StringTable.Decode(179493).ToString() + Environment.NewLine;
                    desc = desc + StringTable.Decode(179653).ToString() + Environment.NewLine;
                    desc = desc + StringTable.Decode(179785).ToString() + Environment.NewLine;
                    if (SqlMatches(((Microsoft.Office.Interop.Access.Dao._QueryDef)((Microsoft.Office.Interop.Access._Application)(DynamicCallSites3.Application2)).DBEngine.Workspaces[0].Databases[0].QueryDefs[StringTable.Decode(179476).ToString()]).SQL, desc))
                    {
                        num++;
                    }
                    // The fallback form is tried only after the first form has failed.
                    if (num <= 0)
                    {
                        desc = "";
                        desc = desc + StringTable.Decode(179493).ToString() + Environment.NewLine;
                        desc = desc + StringTable.Decode(179653).ToString() + Environment.NewLine;
                        desc = desc + StringTable.Decode(179927).ToString() + Environment.NewLine;
                        if (SqlMatches(((Microsoft.Office.Interop.Access.Dao._QueryDef)((Microsoft.Office.Interop.Access._Application)(DynamicCallSites3.Application2)).DBEngine.Workspaces[0].Databases[0].QueryDefs[StringTable.Decode(179476).ToString()]).SQL, desc))
                        {
                            // A match on this version's second form returns at once, without
                            // calling Report.
                            return 1;
                        }
                    }
                }
                else if (StateHolder.AccessVersion == StringTable.Decode(17179))
                {
                    // The query for this version is closed and saved in the same way before its
                    // SQL is read.
                    if (((Microsoft.Office.Interop.Access._Application)(DynamicCallSites3.Application2)).CurrentData.AllQueries[StringTable.Decode(180067).ToString()].IsLoaded)
                    {
                        ((Microsoft.Office.Interop.Access._Application)(DynamicCallSites3.Application2)).DoCmd.Close(Microsoft.Office.Interop.Access.AcObjectType.acQuery, StringTable.Decode(180067).ToString(), Microsoft.Office.Interop.Access.AcCloseSave.acSaveYes);
                    }
                    desc = "";
                    desc = desc + StringTable.Decode(180096).ToString() + Environment.NewLine;
                    desc = desc + StringTable.Decode(180302).ToString() + Environment.NewLine;
                    desc = desc + StringTable.Decode(180458).ToString() + Environment.NewLine;
                    if (SqlMatches(((Microsoft.Office.Interop.Access.Dao._QueryDef)((Microsoft.Office.Interop.Access._Application)(DynamicCallSites3.Application2)).DBEngine.Workspaces[0].Databases[0].QueryDefs[StringTable.Decode(180067).ToString()]).SQL, desc))
                    {
                        num++;
                    }
                    // Fallback comparison for this version. As in the other branches, it is
                    // reached only when num is still 0.
                    if (num <= 0)
                    {
                        desc = "";
                        desc = desc + StringTable.Decode(180096).ToString() + Environment.NewLine;
                        desc = desc + StringTable.Decode(180302).ToString() + Environment.NewLine;
                        desc = desc + StringTable.Decode(180622).ToString() + Environment.NewLine;
                        if (SqlMatches(((Microsoft.Office.Interop.Access.Dao._QueryDef)((Microsoft.Office.Interop.Access._Application)(DynamicCallSites3.Application2)).DBEngine.Workspaces[0].Databases[0].QueryDefs[StringTable.Decode(180067).ToString()]).SQL, desc))
                        {
                            // Early return on a second-form match. Report is skipped here as well.
                            return 1;
                        }
                    }
                }
                // Report receives the count and a text made of the application's Name twice,
                // followed by the count, then trimmed. For example, with num = 1 the text is Name
                // + Name + "1". The method returns 1 only if Report returns true.
                if (ResultReporter.Report(questionId, num, (((Microsoft.Office.Interop.Access._Application)((Microsoft.Office.Interop.Access._Application)(DynamicCallSites3.Application2))).Name + ((Microsoft.Office.Interop.Access._Application)((Microsoft.Office.Interop.Access._Application)(DynamicCallSites3.Application2))).Name + num.ToString()).ToString().Trim()))
                {
                    return 1;
                }
            }
            // Reached when no application is attached or when Report returns false.
            return 0;
        }

        /// <summary>
        /// Passes a count of 1 to Report only when the table has exactly two indexes and the
        /// named one is unique; otherwise the count stays 0.
        /// </summary>
        public static int ValidateTableIndexes(int questionId)
        {
            // Stays empty unless the index check passes. In that case it is fed three times into
            // the text given to Report.
            string desc = "";
            int num = 0;
            // With no application attached, nothing is checked and the method returns 0 without
            // reporting.
            if ((object)DynamicCallSites3.Application2 != null)
            {
                if (StateHolder.AccessVersion == StringTable.Decode(1986))
                {
                    // Closes the table with acSaveYes when it is open, so that design changes are
                    // saved before its TableDef is read.
                    if (((Microsoft.Office.Interop.Access._Application)(DynamicCallSites3.Application2)).CurrentData.AllTables[StringTable.Decode(47483).ToString()].IsLoaded)
                    {
                        ((Microsoft.Office.Interop.Access._Application)(DynamicCallSites3.Application2)).DoCmd.Close(Microsoft.Office.Interop.Access.AcObjectType.acTable, StringTable.Decode(47483).ToString(), Microsoft.Office.Interop.Access.AcCloseSave.acSaveYes);
                    }
                    // Requires exactly two indexes on the table. A table with one or three indexes
                    // fails here, whatever the named index looks like.
                    if (((Microsoft.Office.Interop.Access.Dao._TableDef)((Microsoft.Office.Interop.Access._Application)(DynamicCallSites3.Application2)).DBEngine.Workspaces[0].Databases[0].TableDefs[StringTable.Decode(47483).ToString()]).Indexes.Count == 2)
                    {
                        // Looks up one index by its decoded name and requires its Unique flag to
                        // be true.
                        if (((Microsoft.Office.Interop.Access.Dao._Index)((Microsoft.Office.Interop.Access.Dao._TableDef)((Microsoft.Office.Interop.Access._Application)(DynamicCallSites3.Application2)).DBEngine.Workspaces[0].Databases[0].TableDefs[StringTable.Decode(47483).ToString()]).Indexes[StringTable.Decode(47500).ToString()]).Unique)
                        {
                            // Since this line runs only when Unique is true, desc always becomes
                            // Boolean.ToString of true, which is "True".
                            desc = ((Microsoft.Office.Interop.Access.Dao._Index)((Microsoft.Office.Interop.Access.Dao._TableDef)((Microsoft.Office.Interop.Access._Application)(DynamicCallSites3.Application2)).DBEngine.Workspaces[0].Databases[0].TableDefs[StringTable.Decode(47483).ToString()]).Indexes[StringTable.Decode(47500).ToString()]).Unique.ToString();
                            // The count becomes 1, the only nonzero value this method can pass to
                            // Report.
                            num++;
                        }
                    }
                }
                else if (StateHolder.AccessVersion == StringTable.Decode(36425))
                {
                    // Close-and-save step for this version's table name.
                    if (((Microsoft.Office.Interop.Access._Application)(DynamicCallSites3.Application2)).CurrentData.AllTables[StringTable.Decode(47443).ToString()].IsLoaded)
                    {
                        ((Microsoft.Office.Interop.Access._Application)(DynamicCallSites3.Application2)).DoCmd.Close(Microsoft.Office.Interop.Access.AcObjectType.acTable, StringTable.Decode(47443).ToString(), Microsoft.Office.Interop.Access.AcCloseSave.acSaveYes);
                    }
                    // This branch applies the same two-index rule to its own table.
                    if (((Microsoft.Office.Interop.Access.Dao._TableDef)((Microsoft.Office.Interop.Access._Application)(DynamicCallSites3.Application2)).DBEngine.Workspaces[0].Databases[0].TableDefs[StringTable.Decode(47443).ToString()]).Indexes.Count == 2)
                    {
                        // The named index for this version must be unique for the check to pass.
                        if (((Microsoft.Office.Interop.Access.Dao._Index)((Microsoft.Office.Interop.Access.Dao._TableDef)((Microsoft.Office.Interop.Access._Application)(DynamicCallSites3.Application2)).DBEngine.Workspaces[0].Databases[0].TableDefs[StringTable.Decode(47443).ToString()]).Indexes[StringTable.Decode(47460).ToString()]).Unique)
                        {
                            desc = ((Microsoft.Office.Interop.Access.Dao._Index)((Microsoft.Office.Interop.Access.Dao._TableDef)((Microsoft.Office.Interop.Access._Application)(DynamicCallSites3.Application2)).DBEngine.Workspaces[0].Databases[0].TableDefs[StringTable.Decode(47443).ToString()]).Indexes[StringTable.Decode(47460).ToString()]).Unique.ToString();
                            num++;
                        }
                    }
                }
                else if (StateHolder.AccessVersion == StringTable.Decode(17179))
                {
                    // This version's table is closed and saved in the same way before inspection.
                    if (((Microsoft.Office.Interop.Access._Application)(DynamicCallSites3.Application2)).CurrentData.AllTables[StringTable.Decode(47519).ToString()].IsLoaded)
                    {
                        ((Microsoft.Office.Interop.Access._Application)(DynamicCallSites3.Application2)).DoCmd.Close(Microsoft.Office.Interop.Access.AcObjectType.acTable, StringTable.Decode(47519).ToString(), Microsoft.Office.Interop.Access.AcCloseSave.acSaveYes);
                    }
                    // The exact-count rule applies here too, so any extra index makes the check
                    // fail.
                    if (((Microsoft.Office.Interop.Access.Dao._TableDef)((Microsoft.Office.Interop.Access._Application)(DynamicCallSites3.Application2)).DBEngine.Workspaces[0].Databases[0].TableDefs[StringTable.Decode(47519).ToString()]).Indexes.Count == 2)
                    {
                        // Last version branch. An AccessVersion that matches none of the three
                        // branches leaves num at 0 and desc empty.
                        if (((Microsoft.Office.Interop.Access.Dao._Index)((Microsoft.Office.Interop.Access.Dao._TableDef)((Microsoft.Office.Interop.Access._Application)(DynamicCallSites3.Application2)).DBEngine.Workspaces[0].Databases[0].TableDefs[StringTable.Decode(47519).ToString()]).Indexes[StringTable.Decode(47536).ToString()]).Unique)
                        {
                            desc = ((Microsoft.Office.Interop.Access.Dao._Index)((Microsoft.Office.Interop.Access.Dao._TableDef)((Microsoft.Office.Interop.Access._Application)(DynamicCallSites3.Application2)).DBEngine.Workspaces[0].Databases[0].TableDefs[StringTable.Decode(47519).ToString()]).Indexes[StringTable.Decode(47536).ToString()]).Unique.ToString();
                            num++;
                        }
                    }
                }
                // The text is the count tripled, then desc twice, the count, and desc once more.
                // For num = 1 this gives "3" + "True" + "True" + "1" + "True" = "3TrueTrue1True".
                // For num = 0 it is "0" + "0" = "00". Trim changes neither value.
                if (ResultReporter.Report(questionId, num, ((num + num + num).ToString() + desc + desc + num.ToString() + desc).ToString().Trim()))
                {
                    // Returns 1 only when Report accepts the result, whatever the count.
                    return 1;
                }
            }
            // Reached when no application is attached or when Report returns false.
            return 0;
        }

    }
}
