/*
 * Grades one exercise in two stages and returns 1 when ResultReporter.Report accepts a result,
 * otherwise 0. The first stage reads the open Word session and shared StateHolder values, picks a
 * branch from the Access version and document name, and builds a score of up to 2 from a
 * file-existence test and a DynamicCallSites.IsMatch check. If that stage does not return, the
 * second stage opens an Access database through the Interop application, runs a query over its
 * ADODB connection and counts the returned rows. Only a count of exactly three rows leads to a
 * second report.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using ADODB;
using Microsoft.Office.Interop.Access;

namespace Validation
{
    public partial class DocumentFormatChecker
    {
        /// <summary>
        /// questionNumber is only passed on to ResultReporter.Report; the method returns 1 as soon
        /// as any Report call returns true, and 0 when every path fails or Report returns false.
        /// </summary>
        public static int ValidateInstallation(int questionNumber)
        {
            // score counts passed checks: 1 once the required file exists, 2 once the expected
            // document is open, and only a count of 2 is ever reported.
            var score = 0;
            // The Word checks need at least one open document and an active one; if either test
            // fails, control skips to the database stage rather than returning.
            if (MissingArgs.WordApplication.Documents.Count > 0)
            {
                if (MissingArgs.ActiveDocument != null)
                {
                    // Each Access version comparison selects which table entry names the file that
                    // must exist under StateHolder.DatabasePath; the two version branches share
                    // the same shape.
                    if (StateHolder.AccessVersion == StringTable.Decode(1986))
                    {
                        // A document name starting with either decoded prefix takes the file-based
                        // path; any other name falls to the flag branch below, which grants the
                        // first point without checking a file.
                        if (StateHolder.DocumentName.StartsWith(StringTable.Decode(282810)) || StateHolder.DocumentName.StartsWith(StringTable.Decode(324894)))
                        {
                            // Unlike the database path built later, no extra table entry is placed
                            // between DatabasePath and the file name here.
                            if (File.Exists(StateHolder.DatabasePath + StringTable.Decode(324932)))
                            {
                                score++;
                                if (DynamicCallSites.IsMatch(StringTable.Decode(282810)))
                                {
                                    score++;
                                    // At this point Report always receives a score of 2, plus the
                                    // Boolean.ToString result of the file test, "True" or "False",
                                    // which Trim leaves unchanged. A false result falls through to
                                    // the database stage, where the score reset discards the 2.
                                    if (ResultReporter.Report(questionNumber, score,
                                        File.Exists(StateHolder.DatabasePath + StringTable.Decode(324932))
                                            .ToString().Trim()) == true)
                                    {
                                        return 1;
                                    }
                                }
                            }
                        }
                        else if (UseAlternateWorkbookA == true || HideComments == true ||
                                 IncludeNotes == true || CompactOutput == true)
                        {
                            // Here a set flag replaces the file test, so the first point is
                            // granted at once, and IsMatch is then tried with a different table
                            // entry.
                            score++;
                            if (DynamicCallSites.IsMatch(StringTable.Decode(326905)))
                            {
                                score++;
                                if (ResultReporter.Report(questionNumber, score,
                                    File.Exists(StateHolder.DatabasePath + StringTable.Decode(324932))
                                        .ToString().Trim()) == true)
                                {
                                    return 1;
                                }
                            }
                        }
                    }
                    else if (StateHolder.AccessVersion ==
                             StringTable.Decode(17179))
                    {
                        if (StateHolder.DocumentName.StartsWith(StringTable.Decode(282810)) || StateHolder.DocumentName.StartsWith(StringTable.Decode(324894)))
                        {
                            // This branch follows the same flow as the first version branch but
                            // uses its own file entry, while the path handed to Report is built
                            // from entry 1426102.
                            if (File.Exists(StateHolder.DatabasePath + StringTable.Decode(324987)))
                            {
                                score++;
                                if (DynamicCallSites.IsMatch(StringTable.Decode(282810)))
                                {
                                    score++;
                                    if (ResultReporter.Report(questionNumber, score,
                                        File.Exists(StateHolder.DatabasePath + StringTable.Decode(1426102))
                                            .ToString().Trim()) == true)
                                    {
                                        return 1;
                                    }
                                }
                            }
                        }
                        else if (UseAlternateWorkbookA == true || HideComments == true ||
                                 IncludeNotes == true || CompactOutput == true)
                        {
                            score++;
                            if (DynamicCallSites.IsMatch(StringTable.Decode(326905)))
                            {
                                score++;
                                if (ResultReporter.Report(questionNumber, score,
                                    File.Exists(StateHolder.DatabasePath + StringTable.Decode(1426102))
                                        .ToString().Trim()) == true)
                                {
                                    return 1;
                                }
                            }
                        }
                    }
                    else if (StateHolder.DocumentName.StartsWith(StringTable.Decode(282810)) || StateHolder.DocumentName.StartsWith(StringTable.Decode(324894)))
                    {
                        // Reached only when the Access version matches neither value above, and it
                        // uses a third file entry.
                        if (File.Exists(StateHolder.DatabasePath + StringTable.Decode(325038)))
                        {
                            score++;
                            if (DynamicCallSites.IsMatch(StringTable.Decode(282810)))
                            {
                                score++;
                                if (ResultReporter.Report(questionNumber, score,
                                    File.Exists(StateHolder.DatabasePath + StringTable.Decode(325038)).ToString()
                                        .Trim()) == true)
                                {
                                    return 1;
                                }
                            }
                        }
                    }
                    else if (UseAlternateWorkbookA == true || HideComments == true ||
                             IncludeNotes == true || CompactOutput == true)
                    {
                        score++;
                        if (DynamicCallSites.IsMatch(StringTable.Decode(326905)))
                        {
                            score++;
                            // Report's third argument comes from MaintenanceRunner.Choose, which
                            // is given the version comparison and the existence strings for two
                            // different files.
                            if (ResultReporter.Report(questionNumber, score,
                                MaintenanceRunner.Choose(StateHolder.AccessVersion == StringTable.Decode(1986),
                                    File.Exists(StateHolder.DatabasePath + StringTable.Decode(324932)).ToString().Trim(),
                                    File.Exists(StateHolder.DatabasePath + StringTable.Decode(325038)).ToString().Trim())) == true)
                            {
                                return 1;
                            }
                        }
                    }
                }
            }

            // databaseName keeps this default unless the version matches one of the two values
            // below. It is declared outside the try so that the final report can rebuild the same
            // path after the catch.
            var databaseName =
                StringTable.Decode(1426153);
            // Any failure while opening or querying the database is swallowed, leaving score at
            // whatever rows were counted, so an exception can only lead to a score of 0 unless
            // exactly three rows were already seen.
            try
            {
                // Resets the counter so the Word checks above never add to the row count; from
                // here score counts rows only.
                score = 0;
                if (StateHolder.AccessVersion ==
                    StringTable.Decode(17179))
                {
                    databaseName =
                        StringTable.Decode(1426174);
                }
                else if (StateHolder.AccessVersion ==
                         StringTable.Decode(1986))
                {
                    databaseName =
                        StringTable.Decode(323213);
                }


                // The Access application is started before Application2 is used. The database path
                // is DatabasePath, then a table entry, databaseName and another table entry, and
                // it is opened non-exclusively with an empty password.
                DynamicCallSites3.StartApplication();
                DynamicCallSites3.Application2.OpenCurrentDatabase(
                    StateHolder.DatabasePath + StringTable.Decode(172243) +
                    databaseName + StringTable.Decode(150668), false, "");
                object RecordsAffected;
                Recordset rs = null;
                // Execute runs the decoded command text on the project's ADODB connection; the
                // affected-row count it outputs is not read afterwards.
                rs = DynamicCallSites3.Application2.CurrentProject.Connection.Execute(
                    StringTable.Decode(1426191)
                    , RecordsAffected: out RecordsAffected);
                while (!rs.EOF)
                {
                    // Fields.Count belongs to the whole recordset, so this test gives the same
                    // answer on every row. score ends equal to the row count when the result has
                    // two or three columns, and 0 otherwise: three rows of two columns give 3,
                    // while three rows of four columns give 0.
                    if (rs.Fields.Count == 3 || rs.Fields.Count == 2)
                    {
                        score++;
                    }

                    rs.MoveNext();
                }

                // acQuitSaveAll saves open objects before Access exits; this call is skipped if
                // anything above throws, because the catch does not quit.
                DynamicCallSites3.Application2.Quit(Microsoft.Office.Interop.Access.AcQuitOption.acQuitSaveAll);
            }
            catch
            {
            }

            // Only exactly three counted rows pass; two or four rows return 0 without any report.
            if (score == 3)
            {
                // The report gets 2, the same value the Word stage reports, not the row count.
                score = 2;
                // The third argument rechecks the same path that was opened above, so a database
                // that opened successfully normally reports "True".
                if (ResultReporter.Report(questionNumber, score,
                    File.Exists(StateHolder.DatabasePath + StringTable.Decode(172243) +
                                databaseName + StringTable.Decode(150668)).ToString().Trim()) == true)
                {
                    return 1;
                }
            }

            // Reached when no Report call returned true, including when the query threw.
            return 0;
        }
    }
}
