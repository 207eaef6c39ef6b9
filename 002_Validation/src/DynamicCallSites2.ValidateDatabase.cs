/*
 * Scores work done in an Access database by running a series of independent checks. Each passing
 * check adds one point to a running score and records its finding number with
 * Diagnostics2.FindingRecorder. The checks look at a registry value, the SQL and results of saved
 * queries, table fields and links, a form button, the print queue, an exported file, code modules,
 * a dated backup copy and a database property. Every check runs against whatever database the
 * shared Access instance in DynamicCallSites3.Application2 holds at that moment, and later blocks
 * quit and reopen that instance on other files, so the order of the blocks matters. Each check has
 * its own empty catch, so a failing or throwing check only costs its point. The total goes to
 * ResultReporter.Report, and a document is printed when that report returns false and no print job
 * was found.
 */
namespace Validation
{
    internal partial class DynamicCallSites2
    {
        /// <summary>
        /// Returns the number of passed checks, unless ResultReporter.Report returns true, in which
        /// case it returns the stored TotalScore instead. taskIndex is passed unchanged to every
        /// Record call and to Report. Finding numbers are recorded in the order the blocks run, not
        /// in numeric order.
        /// </summary>
        public static int ValidateDatabase(int taskIndex)
        {
            // Becomes true only when the print-queue check finds a job. At the end it decides
            // whether PrintDocument still has to run.
            bool windowFound = false;
            // Shared scratch integer with three uses in turn: the registry value read for finding
            // 26, the control index in the form loops, and the parsed recordset field for finding
            // 27.
            int value = 0;
            // Set to 1 when the query loop meets a query with a certain name, which fails finding
            // 23. Later it is reused to hold the current database's relation count before the
            // backup copy is opened.
            int counter = 0;
            // Running total that is passed to ResultReporter.Report and returned. Each passing
            // check adds exactly one point.
            int score = 0;
            // Path of the database that is opened for most checks. It is also the base from which
            // the backup file name is derived.
            var databasePath = "";
            // Holds the SQL text of the query currently being examined. Each name block overwrites
            // it, so it never carries text from one query to the next.
            var sql = "";
            // Quitting with acQuitSaveNone closes any Access instance already held without saving
            // its pending changes. The empty catch covers the case where no instance exists or the
            // cast fails, so the run continues either way.
            try
            {
                ((Microsoft.Office.Interop.Access.Application)DynamicCallSites3.Application2).Quit(
                    (Microsoft.Office.Interop.Access.AcQuitOption)
                    (Microsoft.Office.Interop.Access.AcQuitOption.acQuitSaveNone));
            }
            catch
            {
            }

            // Ends a process whose name comes from the string table, so no leftover instance is
            // running when Access is started again further down. The returned value is kept in
            // killed.
            var killed = MaintenanceRunner.CloseProcess(StringTable.Decode(114134));
            // The file suffix depends on StateHolder.AccessVersion. One exact value selects the
            // first suffix and every other value, including an unexpected one, selects the second,
            // so a path is always produced.
            if (StateHolder.AccessVersion == StringTable.Decode(1986))
            {
                databasePath = StateHolder.DatabasePath + StringTable.Decode(118969);
            }
            else
            {
                databasePath = StateHolder.DatabasePath + StringTable.Decode(119034);
            }

            try
            {
                // 50 is the fallback when none of the four mode flags is set. It matches none of
                // the passing values 4, 20 and 1301, so in that case finding 26 is never recorded.
                value = 50;
                // The flags are tested in order and only the first true one runs. Every branch
                // reads the value before overwriting it, so the learner's setting is scored rather
                // than the reset value. The first two branches write 0 and the last two write 16.
                if (IsCompactMode)
                {
                    // Compact mode always passes false as the last argument, while the other three
                    // branches pass StateHolder.Is64BitView for both the read and the write.
                    value = RegistryHelper.ReadValue(
                        StringTable.Decode(119095),
                        StringTable.Decode(119239), false);
                    RegistryHelper.WriteValue(
                        StringTable.Decode(119095),
                        StringTable.Decode(119239), 0, false);
                }
                else if (IsRepairMode)
                {
                    // Same read-then-reset pattern as compact mode, but under a different key and
                    // using the registry view chosen by StateHolder.Is64BitView.
                    value = RegistryHelper.ReadValue(
                        StringTable.Decode(119286),
                        StringTable.Decode(119239),
                        StateHolder.Is64BitView);
                    RegistryHelper.WriteValue(
                        StringTable.Decode(119286),
                        StringTable.Decode(119239), 0,
                        StateHolder.Is64BitView);
                }
                else if (IsLegacyFormat)
                {
                    // In legacy format the value written back afterwards is 16 rather than 0.
                    value = RegistryHelper.ReadValue(
                        StringTable.Decode(119430),
                        StringTable.Decode(119239),
                        StateHolder.Is64BitView);
                    RegistryHelper.WriteValue(
                        StringTable.Decode(119430),
                        StringTable.Decode(119239), 16,
                        StateHolder.Is64BitView);
                }
                else if (IsAuditMode)
                {
                    // Audit mode reads its own key and, like legacy format, writes 16 back.
                    value = RegistryHelper.ReadValue(
                        StringTable.Decode(119574),
                        StringTable.Decode(119239),
                        StateHolder.Is64BitView);
                    RegistryHelper.WriteValue(
                        StringTable.Decode(119574),
                        StringTable.Decode(119239), 16,
                        StateHolder.Is64BitView);
                }

                // Value 4 passes in any mode, while 20 and 1301 pass only in legacy format or
                // audit mode. For example, 20 read in compact mode fails, but 20 read in audit
                // mode passes.
                if (value == 4 ||
                    ((IsLegacyFormat || IsAuditMode) & (value == 20 || (value == 1301)))
                   )
                {
                    score = score + 1;
                    Diagnostics2.FindingRecorder.Record(taskIndex, 26, true);
                }
            }
            catch
            {
            }

            try
            {
                // Access is started again after the quit and process close above. Every later cast
                // goes through DynamicCallSites3.Application2.
                DynamicCallSites3.StartApplication();
            }
            catch
            {
            }

            // Opens databasePath with false as the exclusive flag and an empty password. A failure
            // is swallowed, so the DAO reads below then throw and lose their points.
            try
            {
                ((Microsoft.Office.Interop.Access.Application)DynamicCallSites3.Application2).OpenCurrentDatabase(databasePath, false, "");
            }
            catch
            {
            }

            // Refresh and a 1500 wait run after the open and before the first DAO access to the
            // opened database's query definitions.
            MemoryCleaner.Refresh();
            MaintenanceRunner.Wait(1500);
            // This outer try wraps the whole query loop and finding 23. An exception that escapes
            // the inner tries ends the loop and also skips finding 23.
            try
            {
                // Visits every saved query of the first database in the first workspace. Each name
                // test is a separate if, so a query only runs the block whose name it matches.
                foreach (
                    Microsoft.Office.Interop.Access.Dao.QueryDef query in
                    ((Microsoft.Office.Interop.Access.Application)DynamicCallSites3.Application2)
                    .DBEngine.Workspaces[0].Databases[0].QueryDefs)
                {
                    // The version is tested again for each query. The two branches use different
                    // query names and expected strings but share the finding numbers 1 to 19 and
                    // 22.
                    if (StateHolder.AccessVersion == StringTable.Decode(1986))
                    {
                        // Either of two query names leads into the same checks for findings 1 to
                        // 3.
                        if (query.Name == StringTable.Decode(119718) ||
                            query.Name == StringTable.Decode(119759))
                        {
                            try
                            {
                                sql = query.SQL;
                                // Takes the text before the first occurrence of keyword 119800.
                                // That keyword is located in a lowercased copy, but the Contains
                                // tests on part stay case-sensitive. If the keyword is missing,
                                // IndexOf returns -1, Substring throws, and findings 1 to 3 are
                                // skipped for this query.
                                var part = sql.Substring(0, sql.ToLower().IndexOf(StringTable.Decode(119800)));
                                // Finding 1 needs all ten fragments somewhere in that leading
                                // text, in any order. Each nested if adds one more required
                                // fragment.
                                if (part.Contains(StringTable.Decode(119809)))
                                {
                                    if (part.Contains(StringTable.Decode(119852)))
                                    {
                                        if (part.Contains(StringTable.Decode(119887)))
                                        {
                                            if (part.Contains(StringTable.Decode(38089)))
                                            {
                                                if (part.Contains(StringTable.Decode(119916)))
                                                {
                                                    if (part.Contains(StringTable.Decode(119981)))
                                                    {
                                                        if (part.Contains(StringTable.Decode(120018)))
                                                        {
                                                            if (part.Contains(StringTable.Decode(120083)))
                                                            {
                                                                if (part.Contains(StringTable.Decode(120120)))
                                                                {
                                                                    if (part.Contains(StringTable.Decode(120167)))
                                                                    {
                                                                        score = score + 1;
                                                                        Diagnostics2.FindingRecorder.Record(
                                                                            taskIndex, 1, true);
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

                                try
                                {
                                    // Cuts the text between keyword 119800 and keyword 120204,
                                    // starting 5 characters past the first. With the first keyword
                                    // at 40 and the second at 70, the cut starts at 45 with length
                                    // 25 and ends at 70. A missing second keyword gives a negative
                                    // length, which throws.
                                    part = sql.Substring(
                                            sql.ToLower().IndexOf(StringTable.Decode(119800)) + 5,
                                            sql.ToLower().IndexOf(StringTable.Decode(120204)) -
                                            sql.ToLower().IndexOf(StringTable.Decode(119800)) - 5)
                                        .Replace(StringTable.Decode(16022), "")
                                        .Replace(StringTable.Decode(16030), "")
                                        .Replace(StringTable.Decode(38083), "")
                                        .Replace(StringTable.Decode(38086), "").Trim();
                                    // After four kinds of text are removed and the result is
                                    // trimmed, finding 2 requires an exact, case-sensitive match
                                    // with the expected string.
                                    if (part == StringTable.Decode(120215))
                                    {
                                        score = score + 1;
                                        Diagnostics2.FindingRecorder.Record(taskIndex, 2, true);
                                    }
                                }
                                catch
                                {
                                }

                                try
                                {
                                    // Same cut as above, but between keyword 120204 plus 6 and
                                    // keyword 120489. For example, keywords at 70 and 100 give a
                                    // start of 76 and a length of 24.
                                    part = sql.Substring(
                                            sql.ToLower().IndexOf(StringTable.Decode(120204)) + 6,
                                            sql.ToLower().IndexOf(StringTable.Decode(120489)) -
                                            sql.ToLower().IndexOf(StringTable.Decode(120204)) - 6)
                                        .Replace(StringTable.Decode(16022), "")
                                        .Replace(StringTable.Decode(16030), "")
                                        .Replace(StringTable.Decode(38083), "")
                                        .Replace(StringTable.Decode(38086), "").Trim();
                                    // Finding 3 needs both conditions: the middle section must
                                    // equal the expected text exactly, and the trimmed tail
                                    // starting 9 characters past keyword 120489 must contain the
                                    // given fragment.
                                    if (part == StringTable.Decode(120500))
                                    {
                                        if (sql.Substring(sql.ToLower().IndexOf(StringTable.Decode(120489)) + 9).Trim()
                                             .Contains(StringTable.Decode(120589)))
                                        {
                                            score = score + 1;
                                            Diagnostics2.FindingRecorder.Record(taskIndex, 3, true);
                                        }
                                    }
                                }
                                catch
                                {
                                }
                            }
                            catch
                            {
                            }
                        }

                        // Block for findings 4 to 6. Finding 4 only requires the first two
                        // fragments that finding 1 also requires.
                        if (query.Name == StringTable.Decode(120673))
                        {
                            try
                            {
                                sql = query.SQL;
                                var part = sql.Substring(0, sql.ToLower().IndexOf(StringTable.Decode(119800)));
                                if (part.Contains(StringTable.Decode(119809)))
                                {
                                    if (part.Contains(StringTable.Decode(119852)))
                                    {
                                        score = score + 1;
                                        Diagnostics2.FindingRecorder.Record(taskIndex, 4, true);
                                    }
                                }

                                try
                                {
                                    // Finding 5 uses keyword 120706 as the end of the section
                                    // instead of 120204. A missing 120706 makes the length
                                    // negative and throws inside this try only.
                                    part = sql.Substring(
                                            sql.ToLower().IndexOf(StringTable.Decode(119800)) + 5,
                                            sql.ToLower().IndexOf(StringTable.Decode(120706)) -
                                            sql.ToLower().IndexOf(StringTable.Decode(119800)) - 5)
                                        .Replace(StringTable.Decode(16022), "")
                                        .Replace(StringTable.Decode(16030), "")
                                        .Replace(StringTable.Decode(38083), "")
                                        .Replace(StringTable.Decode(38086), "").Trim();
                                    if (part == StringTable.Decode(120717))
                                    {
                                        score = score + 1;
                                        Diagnostics2.FindingRecorder.Record(taskIndex, 5, true);
                                    }
                                }
                                catch
                                {
                                }

                                try
                                {
                                    // Keeps the text before keyword 119800 with two kinds of text
                                    // removed. The comparison stays case-sensitive in this
                                    // version's branch.
                                    part = sql.Substring(0, sql.ToLower().IndexOf(StringTable.Decode(119800)))
                                        .Replace(StringTable.Decode(38083), "")
                                        .Replace(StringTable.Decode(38086), "").Trim();
                                    // Finding 6 needs three fragments before the keyword. It also
                                    // needs the text from keyword 120706 onward, with 121138
                                    // removed, to contain the two fragments tested for finding 4.
                                    if (part.Contains(StringTable.Decode(120873)))
                                    {
                                        if (part.Contains(StringTable.Decode(120968)))
                                        {
                                            if (part.Contains(StringTable.Decode(121053)))
                                            {
                                                // Substring from the keyword's own position keeps
                                                // the keyword in the tail. A missing keyword gives
                                                // -1, which throws and costs finding 6.
                                                if (sql.Substring(sql.ToLower().IndexOf(StringTable.Decode(120706)))
                                                        .Replace(StringTable.Decode(121138), "")
                                                        .Contains(StringTable.Decode(119809)))
                                                {
                                                    if (sql.Substring(sql.ToLower().IndexOf(StringTable.Decode(120706)))
                                                         .Replace(StringTable.Decode(121138), "")
                                                         .Contains(StringTable.Decode(119852)))
                                                    {
                                                        score = score + 1;
                                                        Diagnostics2.FindingRecorder.Record(taskIndex, 6, true);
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
                            catch
                            {
                            }
                        }

                        // Block for findings 7 and 8. The SqlMatches alternatives form an else-if
                        // chain, so at most one point is added for finding 7 however many
                        // alternatives match. The expected text is passed first here.
                        if (query.Name == StringTable.Decode(121157))
                        {
                            try
                            {
                                if (SqlMatches(StringTable.Decode(121194), query.SQL))
                                {
                                    score = score + 1;
                                    Diagnostics2.FindingRecorder.Record(taskIndex, 7, true);
                                }
                                else if (SqlMatches(StringTable.Decode(121194), query.SQL))
                                {
                                    score = score + 1;
                                    Diagnostics2.FindingRecorder.Record(taskIndex, 7, true);
                                }
                                else if (SqlMatches(StringTable.Decode(121366), query.SQL))
                                {
                                    score = score + 1;
                                    Diagnostics2.FindingRecorder.Record(taskIndex, 7, true);
                                }
                                else if (SqlMatches(StringTable.Decode(121564), query.SQL))
                                {
                                    score = score + 1;
                                    Diagnostics2.FindingRecorder.Record(taskIndex, 7, true);
                                }
                            }
                            catch
                            {
                            }

                            try
                            {
                                // Finding 8 opens a recordset from a stored source string and
                                // passes when DAO reports a RecordCount of 0, which means the
                                // recordset has no rows. Any nonzero count fails.
                                if (((Microsoft.Office.Interop.Access.Application)DynamicCallSites3.Application2)
                                    .DBEngine.Workspaces[0].Databases[0]
                                    .OpenRecordset(
                                        StringTable.Decode(121762),
                                        System.Type.Missing, System.Type.Missing, System.Type.Missing).RecordCount == 0)
                                {
                                    score = score + 1;
                                    Diagnostics2.FindingRecorder.Record(taskIndex, 8, true);
                                }
                            }
                            catch
                            {
                            }
                        }

                        // Block for findings 9 and 10. Two alternative expected texts give at most
                        // one point for finding 9.
                        if (query.Name == StringTable.Decode(121894))
                        {
                            try
                            {
                                if (SqlMatches(StringTable.Decode(121927), query.SQL))
                                {
                                    score = score + 1;
                                    Diagnostics2.FindingRecorder.Record(taskIndex, 9, true);
                                }
                                else if (SqlMatches(StringTable.Decode(122229), query.SQL))
                                {
                                    score = score + 1;
                                    Diagnostics2.FindingRecorder.Record(taskIndex, 9, true);
                                }
                            }
                            catch
                            {
                            }

                            try
                            {
                                // Finding 10 reads a named field of the first record as text and
                                // compares it exactly. On an empty recordset, DAO raises an error
                                // when the field value is read, the catch takes it, and no point
                                // is added.
                                if ((((Microsoft.Office.Interop.Access.Application)DynamicCallSites3.Application2)
                                     .DBEngine.Workspaces[0].Databases[0].OpenRecordset(
                                         StringTable.Decode(122529),
                                         System.Type.Missing, System.Type.Missing, System.Type.Missing)
                                     .Fields[StringTable.Decode(118375)].Value).ToString() ==
                                    StringTable.Decode(122642))
                                {
                                    score = score + 1;
                                    Diagnostics2.FindingRecorder.Record(taskIndex, 10, true);
                                }
                            }
                            catch
                            {
                            }
                        }

                        // Block for findings 11 to 13. StartsWith uses culture-sensitive,
                        // case-sensitive comparison, so the SQL has to begin with exactly that
                        // text.
                        if (query.Name == StringTable.Decode(122647))
                        {
                            try
                            {
                                sql = query.SQL;
                                if (sql.StartsWith(StringTable.Decode(122670)))
                                {
                                    score = score + 1;
                                    Diagnostics2.FindingRecorder.Record(taskIndex, 11, true);
                                }

                                // The text given by 20656 is removed before searching for either
                                // of two fragments. The next two Contains tests then run on the
                                // unmodified SQL, and all of them must succeed for finding 12.
                                if (sql.Replace(StringTable.Decode(20656), "").Contains(StringTable.Decode(122709)) ||
                                    sql.Replace(StringTable.Decode(20656), "").Contains(StringTable.Decode(122782)))
                                {
                                    if (sql.Contains(StringTable.Decode(122855)))
                                    {
                                        if (sql.Contains(StringTable.Decode(122946)))
                                        {
                                            score = score + 1;
                                            Diagnostics2.FindingRecorder.Record(taskIndex, 12, true);
                                        }
                                    }
                                }

                                try
                                {
                                    // Finding 13 uses the same first-record field pattern as
                                    // finding 10, but with another source, field and expected
                                    // value.
                                    if ((((Microsoft.Office.Interop.Access.Application)DynamicCallSites3.Application2)
                                         .DBEngine.Workspaces[0].Databases[0].OpenRecordset(
                                             StringTable.Decode(123021),
                                             System.Type.Missing, System.Type.Missing, System.Type.Missing)
                                         .Fields[StringTable.Decode(117127)].Value).ToString() ==
                                        StringTable.Decode(123193))
                                    {
                                        score = score + 1;
                                        Diagnostics2.FindingRecorder.Record(taskIndex, 13, true);
                                    }
                                }
                                catch
                                {
                                }
                            }
                            catch
                            {
                            }
                        }

                        // Block for findings 14 to 17. The same query name is also tested in the
                        // other version's branch.
                        if (query.Name == StringTable.Decode(123234))
                        {
                            try
                            {
                                sql = query.SQL;
                                var part = sql.Substring(0, sql.ToLower().IndexOf(StringTable.Decode(119800)));
                                // Either all nine fragments are present or fragment 123469 alone
                                // is. In both cases, fragment 123488 is then also required for
                                // finding 14.
                                if (part.Contains(StringTable.Decode(123255)) &&
                                    (part.Contains(StringTable.Decode(119887)) &&
                                     (part.Contains(StringTable.Decode(38089)) &&
                                      (part.Contains(StringTable.Decode(123286)) &&
                                       (part.Contains(StringTable.Decode(123331)) &&
                                        (part.Contains(StringTable.Decode(119981)) &&
                                         (part.Contains(StringTable.Decode(123360)) &&
                                          (part.Contains(StringTable.Decode(123409)) &&
                                           part.Contains(StringTable.Decode(123434))))))))) ||
                                    part.Contains(StringTable.Decode(123469)))
                                {
                                    if (part.Contains(StringTable.Decode(123488)))
                                    {
                                        score = score + 1;
                                        Diagnostics2.FindingRecorder.Record(taskIndex, 14, true);
                                    }
                                }

                                try
                                {
                                    // Finding 15 accepts either of two section texts, but the tail
                                    // after keyword 120489 must still contain the given fragment.
                                    part = sql.Substring(
                                            sql.ToLower().IndexOf(StringTable.Decode(120204)) + 6,
                                            sql.ToLower().IndexOf(StringTable.Decode(120489)) -
                                            sql.ToLower().IndexOf(StringTable.Decode(120204)) - 6)
                                        .Replace(StringTable.Decode(16022), "")
                                        .Replace(StringTable.Decode(16030), "")
                                        .Replace(StringTable.Decode(38083), "")
                                        .Replace(StringTable.Decode(38086), "").Trim();
                                    if (part == StringTable.Decode(123511) ||
                                        part == StringTable.Decode(123568))
                                    {
                                        if (sql.Substring(sql.ToLower().IndexOf(StringTable.Decode(120489)) + 9).Trim()
                                             .Contains(StringTable.Decode(123625)))
                                        {
                                            score = score + 1;
                                            Diagnostics2.FindingRecorder.Record(taskIndex, 15, true);
                                        }
                                    }
                                }
                                catch
                                {
                                }

                                try
                                {
                                    // Finding 16 only tests how the full, unmodified SQL begins.
                                    if (sql.StartsWith(StringTable.Decode(123682)))
                                    {
                                        score = score + 1;
                                        Diagnostics2.FindingRecorder.Record(taskIndex, 16, true);
                                    }
                                }
                                catch
                                {
                                }

                                try
                                {
                                    // Finding 17 requires the named table to have exactly 9
                                    // fields; 8 or 10 both fail. A missing table makes the
                                    // TableDefs indexer throw, which is caught.
                                    if (((Microsoft.Office.Interop.Access.Dao.TableDef)
                                         ((Microsoft.Office.Interop.Access.Application)DynamicCallSites3.Application2)
                                         .DBEngine.Workspaces[0].Databases[0]
                                         .TableDefs[StringTable.Decode(123709)]).Fields.Count == 9)
                                    {
                                        score = score + 1;
                                        Diagnostics2.FindingRecorder.Record(taskIndex, 17, true);
                                    }
                                }
                                catch
                                {
                                }
                            }
                            catch
                            {
                            }
                        }

                        // Finding 18 passes when any of three SqlMatches calls returns true. Here
                        // the query's SQL is passed as the first argument.
                        if (query.Name == StringTable.Decode(123722))
                        {
                            try
                            {
                                if (SqlMatches(query.SQL, StringTable.Decode(123753)) ||
                                    (SqlMatches(query.SQL, StringTable.Decode(124323)) ||
                                     SqlMatches(query.SQL, StringTable.Decode(124851))))
                                {
                                    score = score + 1;
                                    Diagnostics2.FindingRecorder.Record(taskIndex, 18, true);
                                }
                            }
                            catch
                            {
                            }
                        }

                        if (query.Name == StringTable.Decode(125421))
                        {
                            try
                            {
                                // Finding 19 requires plain string equality with no trimming or
                                // case folding, so any difference in whitespace or case fails.
                                if (query.SQL == StringTable.Decode(125452))
                                {
                                    score = score + 1;
                                    Diagnostics2.FindingRecorder.Record(taskIndex, 19, true);
                                }
                            }
                            catch
                            {
                            }
                        }

                        if (query.Name == StringTable.Decode(126126))
                        {
                            try
                            {
                                // Finding 22 uses the same exact comparison as finding 19, under
                                // another query name.
                                if (query.SQL == StringTable.Decode(126161))
                                {
                                    score = score + 1;
                                    Diagnostics2.FindingRecorder.Record(taskIndex, 22, true);
                                }
                            }
                            catch
                            {
                            }
                        }

                        // Finding 23 passes only if no query with this name exists. Meeting one
                        // sets counter to 1, and later queries never reset it.
                        if (query.Name == StringTable.Decode(126629))
                        {
                            try
                            {
                                counter = 1;
                            }
                            catch
                            {
                            }
                        }
                    }
                    else if (StateHolder.AccessVersion == StringTable.Decode(36425))
                    {
                        // Second version branch. It mirrors the checks above with its own query
                        // names and expected strings, under the same finding numbers.
                        if (query.Name == StringTable.Decode(126642))
                        {
                            try
                            {
                                sql = query.SQL;
                                // Same leading-text cut as in the first branch. The keyword is
                                // found in a lowercased copy and the fragments are tested
                                // case-sensitively.
                                var part = sql.Substring(0, sql.ToLower().IndexOf(StringTable.Decode(119800)));
                                // Finding 1 for this version needs ten fragments, nested one per
                                // if.
                                if (part.Contains(StringTable.Decode(126675)))
                                {
                                    if (part.Contains(StringTable.Decode(126712)))
                                    {
                                        if (part.Contains(StringTable.Decode(126747)))
                                        {
                                            if (part.Contains(StringTable.Decode(126772)))
                                            {
                                                if (part.Contains(StringTable.Decode(126809)))
                                                {
                                                    if (part.Contains(StringTable.Decode(126842)))
                                                    {
                                                        if (part.Contains(StringTable.Decode(126875)))
                                                        {
                                                            if (part.Contains(StringTable.Decode(126908)))
                                                            {
                                                                if (part.Contains(StringTable.Decode(126933)))
                                                                {
                                                                    if (part.Contains(StringTable.Decode(126970)))
                                                                    {
                                                                        score = score + 1;
                                                                        Diagnostics2.FindingRecorder.Record(
                                                                            taskIndex, 1, true);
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

                                try
                                {
                                    // Finding 2 for this version uses the same cut between
                                    // keywords 119800 and 120204 as the first branch, with this
                                    // version's expected text.
                                    part = sql.Substring(
                                            sql.ToLower().IndexOf(StringTable.Decode(119800)) + 5,
                                            sql.ToLower().IndexOf(StringTable.Decode(120204)) -
                                            sql.ToLower().IndexOf(StringTable.Decode(119800)) - 5)
                                        .Replace(StringTable.Decode(16022), "")
                                        .Replace(StringTable.Decode(16030), "")
                                        .Replace(StringTable.Decode(38083), "")
                                        .Replace(StringTable.Decode(38086), "").Trim();
                                    if (part == StringTable.Decode(126999))
                                    {
                                        score = score + 1;
                                        Diagnostics2.FindingRecorder.Record(taskIndex, 2, true);
                                    }
                                }
                                catch
                                {
                                }

                                try
                                {
                                    // Finding 3 for this version uses the section between keywords
                                    // 120204 and 120489 and a tail test, as in the first branch.
                                    part = sql.Substring(
                                            sql.ToLower().IndexOf(StringTable.Decode(120204)) + 6,
                                            sql.ToLower().IndexOf(StringTable.Decode(120489)) -
                                            sql.ToLower().IndexOf(StringTable.Decode(120204)) - 6)
                                        .Replace(StringTable.Decode(16022), "")
                                        .Replace(StringTable.Decode(16030), "")
                                        .Replace(StringTable.Decode(38083), "")
                                        .Replace(StringTable.Decode(38086), "").Trim();
                                    if (part == StringTable.Decode(127235))
                                    {
                                        if (sql.Substring(sql.ToLower().IndexOf(StringTable.Decode(120489)) + 9).Trim()
                                             .Contains(StringTable.Decode(127292)))
                                        {
                                            score = score + 1;
                                            Diagnostics2.FindingRecorder.Record(taskIndex, 3, true);
                                        }
                                    }
                                }
                                catch
                                {
                                }
                            }
                            catch
                            {
                            }
                        }

                        if (query.Name == StringTable.Decode(127339))
                        {
                            try
                            {
                                sql = query.SQL;
                                // Finding 4 for this version needs the first two fragments from
                                // finding 1.
                                var part = sql.Substring(0, sql.ToLower().IndexOf(StringTable.Decode(119800)));
                                if (part.Contains(StringTable.Decode(126675)))
                                {
                                    if (part.Contains(StringTable.Decode(126712)))
                                    {
                                        score = score + 1;
                                        Diagnostics2.FindingRecorder.Record(taskIndex, 4, true);
                                    }
                                }

                                try
                                {
                                    // Finding 5 for this version ends its section at keyword
                                    // 120706.
                                    part = sql.Substring(
                                            sql.ToLower().IndexOf(StringTable.Decode(119800)) + 5,
                                            sql.ToLower().IndexOf(StringTable.Decode(120706)) -
                                            sql.ToLower().IndexOf(StringTable.Decode(119800)) - 5)
                                        .Replace(StringTable.Decode(16022), "")
                                        .Replace(StringTable.Decode(16030), "")
                                        .Replace(StringTable.Decode(38083), "")
                                        .Replace(StringTable.Decode(38086), "").Trim();
                                    if (part == StringTable.Decode(127366))
                                    {
                                        score = score + 1;
                                        Diagnostics2.FindingRecorder.Record(taskIndex, 5, true);
                                    }
                                }
                                catch
                                {
                                }

                                try
                                {
                                    // Unlike the first branch, this part and the tail tested below
                                    // are lowercased before the Contains tests, so the fragments
                                    // are matched against lowercase text.
                                    part = sql.Substring(0, sql.ToLower().IndexOf(StringTable.Decode(119800)))
                                        .Replace(StringTable.Decode(38083), "")
                                        .Replace(StringTable.Decode(38086), "").Trim().ToLower();
                                    if (part.Contains(StringTable.Decode(127502)))
                                    {
                                        if (part.Contains(StringTable.Decode(127575)))
                                        {
                                            if (part.Contains(StringTable.Decode(127638)))
                                            {
                                                // The tail starts at keyword 120706 and is
                                                // lowercased before text 127709 is removed. It must
                                                // contain both fragments for finding 6.
                                                if (sql.Substring(sql.ToLower().IndexOf(StringTable.Decode(120706)))
                                                     .ToLower().Replace(StringTable.Decode(127709), "")
                                                     .Contains(StringTable.Decode(127728)))
                                                {
                                                    if (sql.Substring(sql.ToLower().IndexOf(StringTable.Decode(120706)))
                                                        .ToLower().Replace(StringTable.Decode(127709), "")
                                                        .Contains(StringTable.Decode(127765)))
                                                    {
                                                        score = score + 1;
                                                        Diagnostics2.FindingRecorder.Record(taskIndex, 6, true);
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
                            catch
                            {
                            }
                        }

                        if (query.Name == StringTable.Decode(127800))
                        {
                            try
                            {
                                // Three alternative expected texts for finding 7, chained with
                                // else-if so at most one point is added.
                                if (SqlMatches(StringTable.Decode(127825), query.SQL))
                                {
                                    score = score + 1;
                                    Diagnostics2.FindingRecorder.Record(taskIndex, 7, true);
                                }
                                else if (SqlMatches(StringTable.Decode(127961), query.SQL))
                                {
                                    score = score + 1;
                                    Diagnostics2.FindingRecorder.Record(taskIndex, 7, true);
                                }
                                else if (SqlMatches(StringTable.Decode(128115), query.SQL))
                                {
                                    score = score + 1;
                                    Diagnostics2.FindingRecorder.Record(taskIndex, 7, true);
                                }
                            }
                            catch
                            {
                            }

                            try
                            {
                                // Finding 8 for this version: the recordset from this stored
                                // source must have no rows.
                                if (((Microsoft.Office.Interop.Access.Application)DynamicCallSites3.Application2)
                                    .DBEngine.Workspaces[0].Databases[0]
                                    .OpenRecordset(
                                        StringTable.Decode(128269),
                                        System.Type.Missing, System.Type.Missing, System.Type.Missing).RecordCount == 0)
                                {
                                    score = score + 1;
                                    Diagnostics2.FindingRecorder.Record(taskIndex, 8, true);
                                }
                            }
                            catch
                            {
                            }
                        }

                        if (query.Name == StringTable.Decode(128411))
                        {
                            try
                            {
                                // Two alternatives for finding 9, at most one point.
                                if (SqlMatches(StringTable.Decode(128438), query.SQL))
                                {
                                    score = score + 1;
                                    Diagnostics2.FindingRecorder.Record(taskIndex, 9, true);
                                }
                                else if (SqlMatches(StringTable.Decode(128682), query.SQL))
                                {
                                    score = score + 1;
                                    Diagnostics2.FindingRecorder.Record(taskIndex, 9, true);
                                }
                            }
                            catch
                            {
                            }

                            try
                            {
                                // Finding 10 reads another field name but compares it with the
                                // same expected string that the first branch uses.
                                if ((((Microsoft.Office.Interop.Access.Application)DynamicCallSites3.Application2)
                                     .DBEngine.Workspaces[0].Databases[0].OpenRecordset(
                                         StringTable.Decode(128926),
                                         System.Type.Missing, System.Type.Missing, System.Type.Missing)
                                     .Fields[StringTable.Decode(118388)].Value).ToString() ==
                                    StringTable.Decode(122642))
                                {
                                    score = score + 1;
                                    Diagnostics2.FindingRecorder.Record(taskIndex, 10, true);
                                }
                            }
                            catch
                            {
                            }
                        }

                        if (query.Name == StringTable.Decode(129013))
                        {
                            try
                            {
                                sql = query.SQL;
                                // Finding 11 requires the SQL to begin with this version's prefix.
                                if (sql.StartsWith(StringTable.Decode(129036)))
                                {
                                    score = score + 1;
                                    Diagnostics2.FindingRecorder.Record(taskIndex, 11, true);
                                }

                                // Finding 12 here adds a fourth condition: after the three
                                // presence tests, the SQL must not contain fragment 129277.
                                if (sql.Replace(StringTable.Decode(20656), "").Contains(StringTable.Decode(129079)) ||
                                    sql.Replace(StringTable.Decode(20656), "").Contains(StringTable.Decode(129108)))
                                {
                                    if (sql.Contains(StringTable.Decode(129137)))
                                    {
                                        if (sql.Contains(StringTable.Decode(129210)))
                                        {
                                            if (!sql.Contains(StringTable.Decode(129277)))
                                            {
                                                score = score + 1;
                                                Diagnostics2.FindingRecorder.Record(taskIndex, 12, true);
                                            }
                                        }
                                    }
                                }

                                try
                                {
                                    // Finding 13 compares the first record's named field with the
                                    // expected text.
                                    if ((((Microsoft.Office.Interop.Access.Application)DynamicCallSites3.Application2)
                                         .DBEngine.Workspaces[0].Databases[0].OpenRecordset(
                                             StringTable.Decode(129286),
                                             System.Type.Missing, System.Type.Missing, System.Type.Missing)
                                         .Fields[StringTable.Decode(129409)].Value).ToString() ==
                                        StringTable.Decode(129426))
                                    {
                                        score = score + 1;
                                        Diagnostics2.FindingRecorder.Record(taskIndex, 13, true);
                                    }
                                }
                                catch
                                {
                                }
                            }
                            catch
                            {
                            }
                        }

                        // Same query name as in the first branch, with this version's fragment set
                        // for findings 14 to 17.
                        if (query.Name == StringTable.Decode(123234))
                        {
                            try
                            {
                                sql = query.SQL;
                                var part = sql.Substring(0, sql.ToLower().IndexOf(StringTable.Decode(119800)));
                                // Because && binds tighter than ||, this reads as (the
                                // nine-fragment chain) or (fragment 129645 present and fragment
                                // 129662 absent). Fragment 123488 is then required for finding 14
                                // either way.
                                if (part.Contains(StringTable.Decode(129461)) &&
                                    (part.Contains(StringTable.Decode(126747)) &&
                                     (part.Contains(StringTable.Decode(126772)) &&
                                      (part.Contains(StringTable.Decode(129490)) &&
                                       (part.Contains(StringTable.Decode(129527)) &&
                                        part.Contains(StringTable.Decode(126842)) &&
                                        (part.Contains(StringTable.Decode(129558)) &&
                                         (part.Contains(StringTable.Decode(129587)) &&
                                          part.Contains(StringTable.Decode(129612)))))))) ||
                                    part.Contains(StringTable.Decode(129645)) &&
                                    !part.Contains(StringTable.Decode(129662)))
                                {
                                    if (part.Contains(StringTable.Decode(123488)))
                                    {
                                        score = score + 1;
                                        Diagnostics2.FindingRecorder.Record(taskIndex, 14, true);
                                    }
                                }

                                try
                                {
                                    // Finding 15 accepts either of two section texts and requires
                                    // the tail fragment, as in the first branch.
                                    part = sql.Substring(
                                            sql.ToLower().IndexOf(StringTable.Decode(120204)) + 6,
                                            sql.ToLower().IndexOf(StringTable.Decode(120489)) -
                                            sql.ToLower().IndexOf(StringTable.Decode(120204)) - 6)
                                        .Replace(StringTable.Decode(16022), "")
                                        .Replace(StringTable.Decode(16030), "")
                                        .Replace(StringTable.Decode(38083), "")
                                        .Replace(StringTable.Decode(38086), "").Trim();
                                    if (part == StringTable.Decode(129681) ||
                                        part == StringTable.Decode(129734))
                                    {
                                        if (sql.Substring(sql.ToLower().IndexOf(StringTable.Decode(120489)) + 9).Trim()
                                             .Contains(StringTable.Decode(129787)))
                                        {
                                            score = score + 1;
                                            Diagnostics2.FindingRecorder.Record(taskIndex, 15, true);
                                        }
                                    }
                                }
                                catch
                                {
                                }

                                try
                                {
                                    // Finding 16 uses the same prefix as in the first branch.
                                    if (sql.StartsWith(StringTable.Decode(123682)))
                                    {
                                        score = score + 1;
                                        Diagnostics2.FindingRecorder.Record(taskIndex, 16, true);
                                    }
                                }
                                catch
                                {
                                }

                                try
                                {
                                    // Finding 17 uses the same table and the same count of exactly
                                    // 9 fields as in the first branch.
                                    if (((Microsoft.Office.Interop.Access.Dao.TableDef)
                                         ((Microsoft.Office.Interop.Access.Application)DynamicCallSites3.Application2)
                                         .DBEngine.Workspaces[0].Databases[0]
                                         .TableDefs[StringTable.Decode(123709)]).Fields.Count == 9)
                                    {
                                        score = score + 1;
                                        Diagnostics2.FindingRecorder.Record(taskIndex, 17, true);
                                    }
                                }
                                catch
                                {
                                }
                            }
                            catch
                            {
                            }
                        }

                        if (query.Name == StringTable.Decode(129834))
                        {
                            try
                            {
                                // Finding 18 passes on any matching alternative, with the query's
                                // SQL passed first.
                                if (SqlMatches(query.SQL, StringTable.Decode(129869)) ||
                                    (SqlMatches(query.SQL, StringTable.Decode(130341)) ||
                                     SqlMatches(query.SQL, StringTable.Decode(130341))))
                                {
                                    score = score + 1;
                                    Diagnostics2.FindingRecorder.Record(taskIndex, 18, true);
                                }
                            }
                            catch
                            {
                            }
                        }

                        if (query.Name == StringTable.Decode(130799))
                        {
                            try
                            {
                                // Finding 19 accepts exact equality first, and otherwise a
                                // SqlMatches comparison with a second expected text.
                                if (query.SQL == StringTable.Decode(130820))
                                {
                                    score = score + 1;
                                    Diagnostics2.FindingRecorder.Record(taskIndex, 19, true);
                                }
                                else if (SqlMatches(query.SQL, StringTable.Decode(131428)))
                                {
                                    score = score + 1;
                                    Diagnostics2.FindingRecorder.Record(taskIndex, 19, true);
                                }
                            }
                            catch
                            {
                            }
                        }

                        if (query.Name == StringTable.Decode(131996))
                        {
                            try
                            {
                                // Finding 22 requires exact equality.
                                if (query.SQL == StringTable.Decode(132027))
                                {
                                    score = score + 1;
                                    Diagnostics2.FindingRecorder.Record(taskIndex, 22, true);
                                }
                            }
                            catch
                            {
                            }
                        }

                        if (query.Name == StringTable.Decode(132415))
                        {
                            try
                            {
                                // As in the first branch, meeting a query with this name sets
                                // counter to 1 and fails finding 23.
                                counter = 1;
                            }
                            catch
                            {
                            }
                        }
                    }
                }

                // Tested once after the loop. If the version matched neither branch, counter is
                // still 0 here, so the point is given.
                if (counter == 0)
                {
                    score = score + 1;
                    Diagnostics2.FindingRecorder.Record(taskIndex, 23, true);
                }
            }
            catch
            {
            }

            try
            {
                // The print queue is refreshed before Find is called, so a job queued by the
                // learner is visible.
                PrintJob.Refresh();
                // The first argument to Find is one of the two query names used for finding 18,
                // and the other five arguments are empty strings. Either name is enough for
                // finding 20, and windowFound later suppresses PrintDocument.
                if (PrintJob.Find(StringTable.Decode(129834), "", "", "", "", "") ||
                    PrintJob.Find(StringTable.Decode(123722), "", "", "", "", ""))
                {
                    score = score + 1;
                    Diagnostics2.FindingRecorder.Record(taskIndex, 20, true);
                    windowFound = true;
                }
            }
            catch
            {
            }

            try
            {
                // The file is read only if it exists, so a missing file simply earns no point for
                // finding 21. The text is read as UTF-8.
                if (System.IO.File.Exists(StateHolder.DatabasePath + StringTable.Decode(132428)))
                {
                    var content = System.IO.File.ReadAllText(
                        StateHolder.DatabasePath + StringTable.Decode(132428),
                        System.Text.Encoding.UTF8);
                    // Either of two fragments anywhere in the file is enough for finding 21.
                    if (content.Contains(StringTable.Decode(132471)) ||
                        content.Contains(StringTable.Decode(132556)))
                    {
                        score = score + 1;
                        Diagnostics2.FindingRecorder.Record(taskIndex, 21, true);
                    }
                }
            }
            catch
            {
            }

            try
            {
                // Finding 25 passes with no modules at all, or with exactly one module whose name
                // differs from the given one. Two or more modules fail regardless of their names.
                if (((Microsoft.Office.Interop.Access.Application)DynamicCallSites3.Application2)
                    .CurrentProject.AllModules.Count == 0 ||
                    ((((Microsoft.Office.Interop.Access.Application)DynamicCallSites3.Application2)
                      .CurrentProject.AllModules.Count == 1) &&
                     (((Microsoft.Office.Interop.Access.Application)DynamicCallSites3.Application2)
                      .CurrentProject.AllModules[0].Name.ToString() !=
                      StringTable.Decode(132635))))
                {
                    score = score + 1;
                    Diagnostics2.FindingRecorder.Record(taskIndex, 25, true);
                }
            }
            catch
            {
            }

            // The form is chosen by version and opened in design view, so its controls and their
            // properties can be read.
            if (StateHolder.AccessVersion == StringTable.Decode(36425))
            {
                try
                {
                    ((Microsoft.Office.Interop.Access.Application)DynamicCallSites3.Application2)
                        .DoCmd.OpenForm(
                            StringTable.Decode(38319),
                            Microsoft.Office.Interop.Access.AcFormView.acDesign,
                            System.Type.Missing, System.Type.Missing,
                            Microsoft.Office.Interop.Access.AcFormOpenDataMode.acFormPropertySettings,
                            Microsoft.Office.Interop.Access.AcWindowMode.acWindowNormal, System.Type.Missing);
                    // The index starts at 0 and the loop condition reads Controls.Count again on
                    // every pass, so the index runs up to Count minus 1.
                    value = 0;
                    while (value <= ((Microsoft.Office.Interop.Access.Form)
                            ((Microsoft.Office.Interop.Access.Application)DynamicCallSites3.Application2)
                            .Forms[StringTable.Decode(38319)]).Controls.Count - 1)
                    {
                        try
                        {
                            // The cast throws for any control that is not a command button. The
                            // catch moves on to the next index. The first command button with the
                            // expected caption ends the loop through the break below.
                            var button = ((Microsoft.Office.Interop.Access.CommandButtonClass)
                                (((Microsoft.Office.Interop.Access.Form)
                                  ((Microsoft.Office.Interop.Access.Application)DynamicCallSites3.Application2)
                                  .Forms[StringTable.Decode(38319)]).Controls[value]));
                            // The caption must match exactly, including case.
                            if (button.Caption == StringTable.Decode(132654))
                            {
                                // parts is passed to ParseAction by reference, so ParseAction can
                                // replace it. The test below reads parts[1], and if that element
                                // is missing the read throws and the per-control catch takes it.
                                string[] parts = new string[1];
                                // The property's value is converted to text and parsed. Finding 24
                                // requires the parsed result to equal a given value and parts[1]
                                // to name the query that selects findings 11 to 13 for this
                                // version.
                                if (ParseAction(
                                        ((Microsoft.Office.Interop.Access.Dao.Property)(object)button
                                            .Properties[StringTable.Decode(132679)]).Value.ToString(), ref parts) ==
                                    StringTable.Decode(132708))
                                {
                                    if (parts[1] == StringTable.Decode(129013))
                                    {
                                        score = score + 1;
                                        Diagnostics2.FindingRecorder.Record(taskIndex, 24, true);
                                    }
                                }

                                // Only the first command button with that caption is examined. Any
                                // later buttons are never checked.
                                break;
                            }
                        }
                        catch
                        {
                        }

                        value = value + 1;
                    }
                }
                catch
                {
                }
            }
            else
            {
                // Every version other than the one above uses the other form, whose name matches
                // the table tested for finding 29 in the first version.
                try
                {
                    ((Microsoft.Office.Interop.Access.Application)DynamicCallSites3.Application2)
                        .DoCmd.OpenForm(
                            StringTable.Decode(38365),
                            Microsoft.Office.Interop.Access.AcFormView.acDesign,
                            System.Type.Missing, System.Type.Missing,
                            Microsoft.Office.Interop.Access.AcFormOpenDataMode.acFormPropertySettings,
                            Microsoft.Office.Interop.Access.AcWindowMode.acWindowNormal, System.Type.Missing);
                    value = 0;
                    while (value <= ((Microsoft.Office.Interop.Access.Form)
                            ((Microsoft.Office.Interop.Access.Application)DynamicCallSites3.Application2)
                            .Forms[StringTable.Decode(38365)]).Controls.Count - 1)
                    {
                        try
                        {
                            // As in the branch above, the cast throws for controls that are not
                            // command buttons, and the catch moves on to the next index.
                            var button = ((Microsoft.Office.Interop.Access.CommandButtonClass)
                                (((Microsoft.Office.Interop.Access.Form)
                                  ((Microsoft.Office.Interop.Access.Application)DynamicCallSites3.Application2)
                                  .Forms[StringTable.Decode(38365)]).Controls[value]));
                            if (button.Caption == StringTable.Decode(132727))
                            {
                                string[] parts = new string[1];
                                // With && here, parts[1] is read only after the parsed result
                                // matches. This version expects the query name that selects
                                // findings 11 to 13 in the first branch.
                                if (ParseAction(
                                        ((Microsoft.Office.Interop.Access.Dao.Property)(object)button
                                            .Properties[StringTable.Decode(132679)]).Value.ToString(), ref parts) ==
                                    StringTable.Decode(132708) &&
                                    (parts[1] == StringTable.Decode(122647)))
                                {
                                    score = score + 1;
                                    Diagnostics2.FindingRecorder.Record(taskIndex, 24, true);
                                }

                                break;
                            }
                        }
                        catch
                        {
                        }

                        value = value + 1;
                    }
                }
                catch
                {
                }
            }

            try
            {
                // Finding 29 checks whether the named table's Connect string, lowercased, contains
                // a given fragment. Two candidate source files are tried in order.
                if (StateHolder.AccessVersion == StringTable.Decode(1986))
                {
                    var linked = false;
                    // The first candidate is tested only when its file exists beside the database.
                    if (System.IO.File.Exists(StateHolder.DatabasePath + StringTable.Decode(132752)))
                    {
                        if (((Microsoft.Office.Interop.Access.Dao.TableDef)
                                ((Microsoft.Office.Interop.Access.Application)DynamicCallSites3.Application2)
                                .DBEngine.Workspaces[0].Databases[0]
                                .TableDefs[StringTable.Decode(38365)])
                            .Connect.ToLower().Contains(StringTable.Decode(132813)))
                        {
                            score = score + 1;
                            Diagnostics2.FindingRecorder.Record(taskIndex, 29, true);
                            // Setting linked skips the second candidate, so finding 29 adds at
                            // most one point.
                            linked = true;
                        }
                    }

                    // The second candidate is tried only if the first did not already give the
                    // point and its file exists.
                    if (!linked && System.IO.File.Exists(StateHolder.DatabasePath + StringTable.Decode(132874)))
                    {
                        if (((Microsoft.Office.Interop.Access.Dao.TableDef)
                                ((Microsoft.Office.Interop.Access.Application)DynamicCallSites3.Application2)
                                .DBEngine.Workspaces[0].Databases[0]
                                .TableDefs[StringTable.Decode(38365)])
                            .Connect.ToLower().Contains(StringTable.Decode(132935)))
                        {
                            score = score + 1;
                            Diagnostics2.FindingRecorder.Record(taskIndex, 29, true);
                        }
                    }
                }
                else if (StateHolder.AccessVersion == StringTable.Decode(36425))
                {
                    // Same two-step test for the other version, against the table named like that
                    // version's form.
                    var linked = false;
                    if (System.IO.File.Exists(StateHolder.DatabasePath + StringTable.Decode(132752)))
                    {
                        if (((Microsoft.Office.Interop.Access.Dao.TableDef)
                                ((Microsoft.Office.Interop.Access.Application)DynamicCallSites3.Application2)
                                .DBEngine.Workspaces[0].Databases[0]
                                .TableDefs[StringTable.Decode(38319)])
                            .Connect.ToLower().Contains(StringTable.Decode(132813)))
                        {
                            score = score + 1;
                            Diagnostics2.FindingRecorder.Record(taskIndex, 29, true);
                            linked = true;
                        }
                    }

                    if (!linked && System.IO.File.Exists(StateHolder.DatabasePath + StringTable.Decode(132874)))
                    {
                        if (((Microsoft.Office.Interop.Access.Dao.TableDef)
                                ((Microsoft.Office.Interop.Access.Application)DynamicCallSites3.Application2)
                                .DBEngine.Workspaces[0].Databases[0]
                                .TableDefs[StringTable.Decode(38319)])
                            .Connect.ToLower().Contains(StringTable.Decode(132935)))
                        {
                            score = score + 1;
                            Diagnostics2.FindingRecorder.Record(taskIndex, 29, true);
                        }
                    }
                }
            }
            catch
            {
            }

            try
            {
                if (StateHolder.AccessVersion == StringTable.Decode(1986))
                {
                    // The backup name embeds DateTime.Now formatted with a pattern from the string
                    // table, so which file is looked for depends on when this runs. The prefix and
                    // date are inserted before each occurrence of 115531 in databasePath, and text
                    // 133020 is then removed.
                    var backupPath = System.DateTime.Now.ToString(StringTable.Decode(132996));
                    backupPath = databasePath.Replace(StringTable.Decode(115531),
                            StringTable.Decode(133017) + backupPath + StringTable.Decode(115531))
                        .Replace(StringTable.Decode(133020), "");

                    // Counts start at 0 and are filled only when the backup exists. Otherwise
                    // finding 28 is never recorded.
                    var tableCount = 0;
                    if (System.IO.File.Exists(backupPath))
                    {
                        // The table count, and the relation count stored in counter, are read from
                        // the database still open before Access is quit. After the quit they can
                        // no longer be read.
                        tableCount = ((Microsoft.Office.Interop.Access.Application)DynamicCallSites3.Application2)
                            .DBEngine.Workspaces[0].Databases[0].TableDefs.Count;
                        counter = ((Microsoft.Office.Interop.Access.Application)DynamicCallSites3.Application2)
                            .DBEngine.Workspaces[0].Databases[0].Relations.Count;
                        ((Microsoft.Office.Interop.Access.Application)DynamicCallSites3.Application2)
                            .Quit((Microsoft.Office.Interop.Access.AcQuitOption)
                                  (Microsoft.Office.Interop.Access.AcQuitOption.acQuitSaveNone));
                        // The reference is cleared before Access is started again so that the
                        // backup can be opened in the new instance.
                        DynamicCallSites3.Application2 = null;
                        DynamicCallSites3.StartApplication();
                        try
                        {
                            ((Microsoft.Office.Interop.Access.Application)DynamicCallSites3.Application2)
                                .OpenCurrentDatabase(backupPath, false, "");
                        }
                        catch
                        {
                        }

                        // Finding 28 needs the backup to have at least tableCount minus 2 tables
                        // and at most counter plus 2 relations. With 10 tables and 3 relations, a
                        // backup with 8 tables and 5 relations passes, while 7 tables or 6
                        // relations fails.
                        if (((Microsoft.Office.Interop.Access.Application)DynamicCallSites3.Application2)
                            .DBEngine.Workspaces[0].Databases[0].TableDefs.Count >= tableCount - 2)
                        {
                            if (((Microsoft.Office.Interop.Access.Application)DynamicCallSites3.Application2)
                                .DBEngine.Workspaces[0].Databases[0].Relations.Count <= counter + 2)
                            {
                                score = score + 1;
                                Diagnostics2.FindingRecorder.Record(taskIndex, 28, true);
                            }
                        }
                    }
                }
                else if (StateHolder.AccessVersion == StringTable.Decode(36425))
                {
                    // This version inserts the date the same way but removes no extra text from
                    // the path.
                    var backupPath = System.DateTime.Now.ToString(StringTable.Decode(132996));
                    backupPath = databasePath.Replace(StringTable.Decode(115531),
                        StringTable.Decode(133017) + backupPath + StringTable.Decode(115531));

                    var tableCount = 0;
                    if (System.IO.File.Exists(backupPath))
                    {
                        // Counts are taken from the current database before it is closed, as in
                        // the branch above.
                        tableCount = ((Microsoft.Office.Interop.Access.Application)DynamicCallSites3.Application2)
                            .DBEngine.Workspaces[0].Databases[0].TableDefs.Count;
                        counter = ((Microsoft.Office.Interop.Access.Application)DynamicCallSites3.Application2)
                            .DBEngine.Workspaces[0].Databases[0].Relations.Count;
                        ((Microsoft.Office.Interop.Access.Application)DynamicCallSites3.Application2)
                            .Quit((Microsoft.Office.Interop.Access.AcQuitOption)
                                  (Microsoft.Office.Interop.Access.AcQuitOption.acQuitSaveNone));
                        // After this block, Application2 holds the backup copy whenever that copy
                        // existed, so the connection read below belongs to the backup.
                        DynamicCallSites3.Application2 = null;
                        DynamicCallSites3.StartApplication();
                        try
                        {
                            ((Microsoft.Office.Interop.Access.Application)DynamicCallSites3.Application2)
                                .OpenCurrentDatabase(backupPath, false, "");
                        }
                        catch
                        {
                        }

                        // Same tolerances for finding 28 as in the other version.
                        if (((Microsoft.Office.Interop.Access.Application)DynamicCallSites3.Application2)
                            .DBEngine.Workspaces[0].Databases[0].TableDefs.Count >= tableCount - 2)
                        {
                            if (((Microsoft.Office.Interop.Access.Application)DynamicCallSites3.Application2)
                                .DBEngine.Workspaces[0].Databases[0].Relations.Count <= counter + 2)
                            {
                                score = score + 1;
                                Diagnostics2.FindingRecorder.Record(taskIndex, 28, true);
                            }
                        }
                    }
                }
            }
            catch
            {
            }

            try
            {
                // The as cast yields null if AccessConnection is not an ADODB.Connection. Execute
                // then throws inside the inner try, recordset stays null, and finding 27 is lost.
                var connection =
                    ((Microsoft.Office.Interop.Access.Application)DynamicCallSites3.Application2)
                    .CurrentProject.AccessConnection as ADODB.Connection;
                var recordset = default(ADODB.Recordset);
                var affected = default(object);
                try
                {
                    // Each version runs its own statement from the string table, with -1 as the
                    // options argument.
                    if (StateHolder.AccessVersion == StringTable.Decode(1986))
                    {
                        recordset = connection.Execute(StringTable.Decode(133035), out affected, -1);
                    }
                    else if (StateHolder.AccessVersion == StringTable.Decode(36425))
                    {
                        recordset = connection.Execute(StringTable.Decode(133114), out affected, -1);
                    }
                }
                catch
                {
                }

                // recordset is null when neither version matched or Execute failed. Reading Fields
                // then throws, and the outer catch skips finding 27.
                value = MaintenanceRunner.ToInt(
                    recordset.Fields[StringTable.Decode(114482)].Value.ToString());
                // Only a parsed value of exactly 7 leads to the finding 27 test. Any other value
                // skips it.
                if (value == 7)
                {
                    // Both references are cleared before Access is quit, followed by a 1500
                    // millisecond sleep and a process close before the next start.
                    recordset = null;
                    connection = null;
                    ((Microsoft.Office.Interop.Access.Application)DynamicCallSites3.Application2)
                        .Quit((Microsoft.Office.Interop.Access.AcQuitOption)
                              (Microsoft.Office.Interop.Access.AcQuitOption.acQuitSaveNone));
                    DynamicCallSites3.Application2 = null;
                    System.Threading.Thread.Sleep(1500);
                    MaintenanceRunner.CloseProcess(StringTable.Decode(114134));
                    DynamicCallSites3.StartApplication();
                    ((Microsoft.Office.Interop.Access.Application)DynamicCallSites3.Application2).OpenCurrentDatabase(
                        StateHolder.DatabasePath + StringTable.Decode(115819), false, "");
                    // Finding 27 passes only when CreateForm throws in the reopened database. A
                    // form that is created successfully earns no point.
                    try
                    {
                        ((Microsoft.Office.Interop.Access.Application)DynamicCallSites3.Application2)
                            .CreateForm(System.Type.Missing, System.Type.Missing);
                    }
                    catch
                    {
                        score = score + 1;
                        Diagnostics2.FindingRecorder.Record(taskIndex, 27, true);
                    }
                }

                try
                {
                    // Clearing the references again covers the path where value was not 7 and
                    // Access was left running.
                    recordset = null;
                    connection = null;
                }
                catch
                {
                }
            }
            catch
            {
            }

            // Report receives the score both as a number and as text. When it returns true, the
            // stored total for StateHolder.ResultIndex is returned instead of this run's score,
            // and the printing step is skipped.
            if (ResultReporter.Report(taskIndex, score, score.ToString()))
            {
                score = DynamicBinder.Entries[StateHolder.ResultIndex].TotalScore;
                return score;
            }

            // Printing happens only when Report returned false and the print-queue check found no
            // job.
            if (!windowFound)
            {
                // Both values come from MissingArgs because PrintDocument takes these two
                // arguments by reference.
                object first = MissingArgs.First,
                    second = MissingArgs.Second;

                MaintenanceRunner.PrintDocument(ref first, ref second, "", 0, false, false);
            }

            // Without a true result from Report, this run's own score is returned, between 0 and
            // the number of checks that passed.
            return score;
        }
    }
}
