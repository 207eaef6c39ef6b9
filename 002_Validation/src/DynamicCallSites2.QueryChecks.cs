/*
 * Grades finished database tasks in a running Access application reached through
 * DynamicCallSites3.Application2, and returns 1 when ResultReporter.Report accepts the result and
 * 0 otherwise. Each method builds a table of object names keyed by StateHolder.AccessVersion. It
 * checks a saved query's SQL against one or more expected texts through SqlMatches, then runs ADO
 * queries on CurrentProject.Connection to check the data. It counts the matches and sets passed
 * only when that count equals a fixed number. The counts are reported with a digit string made
 * from them.
 */
using System;
using System.Collections.Generic;
using Environments = System.Environment;

namespace Validation
{
    partial class DynamicCallSites2
    {
        /// <summary>
        /// Scores up to three checks: two candidate SQL texts for one saved query and one data
        /// query that must return no rows. Passed is set only when exactly two of them succeed.
        /// </summary>
        public static int CheckQueryDefinitions(int taskNumber)
        {
            int matchCount = 0;
            int passed = 0;
            string expectedSql = "";
            // Each key is a version string from StringTable. Its array holds names in a fixed
            // order, with index 0 used in the data query and index 1 as the saved query's name. A
            // StateHolder.AccessVersion outside the three keys makes every lookup below throw
            // KeyNotFoundException.
            Dictionary<string, string[]> objectNames = new Dictionary<string, string[]>();
            objectNames.Add(StringTable.Decode(1986), new string[] { StringTable.Decode(47483), StringTable.Decode(100637) });
            objectNames.Add(StringTable.Decode(36425), new string[] { StringTable.Decode(47443), StringTable.Decode(100637) });
            objectNames.Add(StringTable.Decode(17179), new string[] { StringTable.Decode(47519), StringTable.Decode(100646) });
            // With no application object, nothing is checked or reported and the method returns 0.
            if (DynamicCallSites3.Application2 != null)
            {
                // The template ends with a NewLine after each part, so a stored SQL text with the
                // same line layout is needed for SqlMatches to succeed.
                expectedSql = string.Format(StringTable.Decode(100655) + Environments.NewLine + StringTable.Decode(85123) + Environments.NewLine, objectNames[StateHolder.AccessVersion][0], objectNames[StateHolder.AccessVersion][1]);
                // The saved query is looked up by name in the first database of the first
                // workspace. A missing query name makes the QueryDefs indexer fail instead of
                // counting a miss.
                if (SqlMatches(DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].QueryDefs[objectNames[StateHolder.AccessVersion][1]].SQL, expectedSql))
                {
                    matchCount++;
                }

                // A second template is checked independently of the first. If both match, both add
                // to matchCount.
                expectedSql = string.Format(StringTable.Decode(100680) + Environments.NewLine + StringTable.Decode(85123) + Environments.NewLine, objectNames[StateHolder.AccessVersion][0], objectNames[StateHolder.AccessVersion][1]);
                if (SqlMatches(DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].QueryDefs[objectNames[StateHolder.AccessVersion][1]].SQL, expectedSql))
                {
                    matchCount++;
                }

                object recordsAffected = null;
                ADODB.Connection connection = DynamicCallSites3.Application2.CurrentProject.Connection;
                // The result set being at EOF means the query returned no rows. That counts as a
                // match.
                ADODB.Recordset emptyResult = connection.Execute(StringTable.Decode(100697) + objectNames[StateHolder.AccessVersion][0], out recordsAffected);
                if (emptyResult.EOF)
                {
                    matchCount++;
                }

                // The recordset is closed before its connection, and both are closed before the
                // counts are judged.
                emptyResult.Close();
                connection.Close();
                // The test is equality, not at least. With a matchCount of 3, passed stays 0.
                if (matchCount == 2)
                {
                    passed++;
                }

                // The digit string is 3*matchCount+passed written in decimal. For example,
                // matchCount 2 and passed 1 give "7", and matchCount 3 and passed 0 give "9". The
                // method returns 1 only when Report returns true.
                if (ResultReporter.Report(taskNumber, passed, Convert.ToString($"{matchCount + matchCount + passed + matchCount}").Trim()))
                {
                    return 1;
                }
            }

            return 0;
        }

        /// <summary>
        /// Scores one saved query against up to four SQL templates. It then scores two data queries
        /// on the objects named at indexes 0 and 1: one that must return no rows and one whose
        /// field must equal a stored value.
        /// </summary>
        public static int CheckQueryRows(int taskNumber)
        {
            ADODB.Connection connection = null;
            int matchCount = 0;
            int passed = 0;
            string expectedSql = "";
            Dictionary<string, string[]> objectNames = new Dictionary<string, string[]>();
            // Index 2 holds the saved query's name. Indexes 0 and 1 are passed to the templates
            // and to the data queries.
            objectNames.Add(StringTable.Decode(1986), new string[] { StringTable.Decode(47483), StringTable.Decode(48222), StringTable.Decode(100726) });
            objectNames.Add(StringTable.Decode(36425), new string[] { StringTable.Decode(47443), StringTable.Decode(48196), StringTable.Decode(100726) });
            objectNames.Add(StringTable.Decode(17179), new string[] { StringTable.Decode(47519), StringTable.Decode(48236), StringTable.Decode(100735) });
            if (DynamicCallSites3.Application2 != null)
            {
                expectedSql = string.Format(StringTable.Decode(100744) + Environments.NewLine + StringTable.Decode(85123) + Environments.NewLine + StringTable.Decode(100787) + Environments.NewLine, objectNames[StateHolder.AccessVersion][0], objectNames[StateHolder.AccessVersion][1]);
                if (SqlMatches(DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].QueryDefs[objectNames[StateHolder.AccessVersion][2]].SQL, expectedSql))
                {
                    matchCount++;
                }

                // Each later template is tried only while nothing has matched yet, so the SQL part
                // adds at most 1 to matchCount.
                if (matchCount == 0)
                {
                    expectedSql = string.Format(StringTable.Decode(100838) + Environments.NewLine + StringTable.Decode(85123) + Environments.NewLine + StringTable.Decode(100787) + Environments.NewLine, objectNames[StateHolder.AccessVersion][0], objectNames[StateHolder.AccessVersion][1]);
                    if (SqlMatches(DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].QueryDefs[objectNames[StateHolder.AccessVersion][2]].SQL, expectedSql))
                    {
                        matchCount++;
                    }
                }

                // Third alternative, reached only when neither of the first two templates matched.
                if (matchCount == 0)
                {
                    expectedSql = string.Format(StringTable.Decode(100881) + Environments.NewLine + StringTable.Decode(85123) + Environments.NewLine + StringTable.Decode(100787) + Environments.NewLine, objectNames[StateHolder.AccessVersion][0], objectNames[StateHolder.AccessVersion][1]);
                    if (SqlMatches(DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].QueryDefs[objectNames[StateHolder.AccessVersion][2]].SQL, expectedSql))
                    {
                        matchCount++;
                    }
                }

                // The last alternative reuses the template decoded from entry 100680 in
                // CheckQueryDefinitions, with one more line appended.
                if (matchCount == 0)
                {
                    expectedSql = string.Format(StringTable.Decode(100680) + Environments.NewLine + StringTable.Decode(85123) + Environments.NewLine + StringTable.Decode(100787) + Environments.NewLine, objectNames[StateHolder.AccessVersion][0], objectNames[StateHolder.AccessVersion][1]);
                    if (SqlMatches(DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].QueryDefs[objectNames[StateHolder.AccessVersion][2]].SQL, expectedSql))
                    {
                        matchCount++;
                    }
                }

                object recordsAffected = null;
                connection = DynamicCallSites3.Application2.CurrentProject.Connection;
                // Both object names are spliced into the statement text, with decoded fragments
                // between and after them.
                ADODB.Recordset emptyResult = connection.Execute(StringTable.Decode(100697) + objectNames[StateHolder.AccessVersion][0] + StringTable.Decode(100910) + objectNames[StateHolder.AccessVersion][1] + StringTable.Decode(45253), out recordsAffected);
                if (emptyResult.EOF)
                {
                    matchCount++;
                }

                emptyResult.Close();
                // The same connection runs a second statement. Its result is read from a single
                // named field, which the next line compares as text.
                ADODB.Recordset countResult = connection.Execute(StringTable.Decode(100925) + objectNames[StateHolder.AccessVersion][0] + StringTable.Decode(100910) + objectNames[StateHolder.AccessVersion][1] + StringTable.Decode(100980), out recordsAffected);
                // The field value is turned into a string and compared with ordinal string
                // equality, so formatting of the number matters.
                if (countResult.Fields[StringTable.Decode(100989)].Value.ToString() == StringTable.Decode(100994))
                {
                    matchCount++;
                }

                countResult.Close();
                connection.Close();
                // Clearing the local after Close leaves no reference to the closed connection.
                connection = null;
                // Three is the highest reachable count: one SQL match plus the two data checks.
                if (matchCount == 3)
                {
                    passed++;
                }

                // The string is 5*matchCount followed by matchCount three times and passed four
                // times. For example, matchCount 3 and passed 1 give "15", "333" and "1111", which
                // is "153331111".
                if (ResultReporter.Report(taskNumber, passed, Convert.ToString($"{matchCount + matchCount + matchCount + matchCount + matchCount}{matchCount}{matchCount}{matchCount}{passed}{passed}{passed}{passed}").Trim()))
                {
                    return 1;
                }
            }

            return 0;
        }

        /// <summary>
        /// Scores one saved query against a single SQL template, then two counting queries whose
        /// results must equal stored values. All three must succeed to pass.
        /// </summary>
        public static int CheckTableValues(int taskNumber)
        {
            ADODB.Connection connection = null;
            int matchCount = 0;
            int passed = 0;
            string expectedSql = "";
            Dictionary<string, string[]> objectNames = new Dictionary<string, string[]>();
            objectNames.Add(StringTable.Decode(1986), new string[] { StringTable.Decode(47483), StringTable.Decode(48222), StringTable.Decode(101001) });
            objectNames.Add(StringTable.Decode(36425), new string[] { StringTable.Decode(47443), StringTable.Decode(48196), StringTable.Decode(101001) });
            objectNames.Add(StringTable.Decode(17179), new string[] { StringTable.Decode(47519), StringTable.Decode(48236), StringTable.Decode(101016) });
            if (DynamicCallSites3.Application2 != null)
            {
                // This template has two decoded lines, each followed by NewLine, and takes the
                // names at indexes 0 and 1.
                expectedSql = string.Format(StringTable.Decode(101031) + Environments.NewLine + StringTable.Decode(101084) + Environments.NewLine
                                                                                                                                           , objectNames[StateHolder.AccessVersion][0], objectNames[StateHolder.AccessVersion][1]);
                if (SqlMatches(DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].QueryDefs[objectNames[StateHolder.AccessVersion][2]].SQL, expectedSql))
                {
                    matchCount++;
                }

                object recordsAffected = null;
                connection = DynamicCallSites3.Application2.CurrentProject.Connection;
                // Both counting statements share the same fragments, with the name at index 0, a
                // decoded fragment and the name at index 1. They differ only in the final
                // fragment.
                ADODB.Recordset firstResult = connection.Execute(StringTable.Decode(100925) + objectNames[StateHolder.AccessVersion][0] + StringTable.Decode(101133) + objectNames[StateHolder.AccessVersion][1] + StringTable.Decode(101150), out recordsAffected);
                // The expected value here differs from the one in the second check, which reuses
                // the value from CheckQueryRows.
                if (firstResult.Fields[StringTable.Decode(100989)].Value.ToString() == StringTable.Decode(101157))
                {
                    matchCount++;
                }

                firstResult.Close();
                ADODB.Recordset secondResult = connection.Execute(StringTable.Decode(100925) + objectNames[StateHolder.AccessVersion][0] + StringTable.Decode(101133) + objectNames[StateHolder.AccessVersion][1] + StringTable.Decode(101164), out recordsAffected);
                if (secondResult.Fields[StringTable.Decode(100989)].Value.ToString() == StringTable.Decode(100994))
                {
                    matchCount++;
                }

                secondResult.Close();
                connection.Close();
                connection = null;
                // With one SQL check and two data checks, passing needs every check to succeed.
                if (matchCount == 3)
                {
                    passed++;
                }

                // The string is 4*matchCount followed by matchCount three times and passed six
                // times. For example, matchCount 3 and passed 1 give "12333111111".
                if (ResultReporter.Report(taskNumber, passed, Convert.ToString($"{matchCount + matchCount + matchCount + matchCount}{matchCount}{matchCount}{matchCount}{passed}{passed}{passed}{passed}{passed}{passed}").Trim()))
                {
                    return 1;
                }
            }

            return 0;
        }

        /// <summary>
        /// Scores a saved query against two templates, then checks two numeric totals from the
        /// table data, each within 1 of a fixed value.
        /// </summary>
        public static int CheckNumericTotals(int taskNumber)
        {
            ADODB.Connection connection = null;
            int matchCount = 0;
            int passed = 0;
            string expectedSql = "";
            Dictionary<string, string[]> objectNames = new Dictionary<string, string[]>();
            // Index 3 names the saved query. Indexes 0, 1 and 2 are the three format arguments,
            // and indexes 0 to 2 also appear in the total queries.
            objectNames.Add(StringTable.Decode(1986), new string[] { StringTable.Decode(47483), StringTable.Decode(48222), StringTable.Decode(47500), StringTable.Decode(101177) });
            objectNames.Add(StringTable.Decode(36425), new string[] { StringTable.Decode(47443), StringTable.Decode(48196), StringTable.Decode(47460), StringTable.Decode(101177) });
            objectNames.Add(StringTable.Decode(17179), new string[] { StringTable.Decode(47519), StringTable.Decode(48236), StringTable.Decode(47536), StringTable.Decode(101192) });
            if (DynamicCallSites3.Application2 != null)
            {
                string sqlTemplate = StringTable.Decode(101207) + Environments.NewLine;
                // The second line wraps a decoded piece in double-quote characters ('\x22'), so
                // the expected SQL contains a quoted literal.
                sqlTemplate = sqlTemplate + (StringTable.Decode(101276) + '\x22' + StringTable.Decode(101323) + '\x22' + StringTable.Decode(41953)) + Environments.NewLine;
                expectedSql = string.Format(sqlTemplate
                                                  , objectNames[StateHolder.AccessVersion][0], objectNames[StateHolder.AccessVersion][1], objectNames[StateHolder.AccessVersion][2]);
                if (SqlMatches(DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].QueryDefs[objectNames[StateHolder.AccessVersion][3]].SQL, expectedSql))
                {
                    matchCount++;
                }

                // The alternate template is tried only when the first one failed, so the SQL part
                // adds at most 1.
                if (matchCount == 0)
                {
                    string alternateTemplate = StringTable.Decode(101338) + Environments.NewLine;
                    alternateTemplate = alternateTemplate + (StringTable.Decode(101276) + '\x22' + StringTable.Decode(101323) + '\x22' + StringTable.Decode(41953)) + Environments.NewLine;
                    expectedSql = string.Format(alternateTemplate, objectNames[StateHolder.AccessVersion][0], objectNames[StateHolder.AccessVersion][1], objectNames[StateHolder.AccessVersion][2]);
                    if (SqlMatches(DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].QueryDefs[objectNames[StateHolder.AccessVersion][3]].SQL, expectedSql))
                    {
                        matchCount++;
                    }
                }

                object recordsAffected = null;
                connection = DynamicCallSites3.Application2.CurrentProject.Connection;
                // The name at index 1 comes before the one at index 0 in this statement. The name
                // at index 2 and a final fragment follow, which is how this total differs from the
                // overall total below.
                ADODB.Recordset filteredTotal = connection.Execute(StringTable.Decode(101419) + objectNames[StateHolder.AccessVersion][1] + StringTable.Decode(101442) + objectNames[StateHolder.AccessVersion][0] + StringTable.Decode(100910) + objectNames[StateHolder.AccessVersion][2] + StringTable.Decode(101469), out recordsAffected);
                // Double.Parse uses the current culture and throws on a null or non-numeric field.
                // The value passes when it lies strictly between 139.05 and 141.05.
                if (Math.Abs(Double.Parse(filteredTotal.Fields[StringTable.Decode(100989)].Value.ToString()) - 140.05) < 1)
                {
                    matchCount++;
                }

                filteredTotal.Close();
                // The same statement without the trailing part gives the overall total.
                ADODB.Recordset overallTotal = connection.Execute(StringTable.Decode(101419) + objectNames[StateHolder.AccessVersion][1] + StringTable.Decode(101442) + objectNames[StateHolder.AccessVersion][0], out recordsAffected);
                // The window here is strictly between 206.6 and 208.6.
                if (Math.Abs(Double.Parse(overallTotal.Fields[StringTable.Decode(100989)].Value.ToString()) - 207.6) < 1)
                {
                    matchCount++;
                }

                overallTotal.Close();
                connection.Close();
                connection = null;
                if (matchCount == 3)
                {
                    passed++;
                }

                // The leading number is 3*passed+6*matchCount, followed by matchCount three times
                // and passed once. For example, matchCount 3 and passed 1 give 21, then "333" and
                // "1", which is "213331".
                if (ResultReporter.Report(taskNumber, passed, Convert.ToString($"{passed + passed + passed + matchCount + matchCount + matchCount + matchCount + matchCount + matchCount}{matchCount}{matchCount}{matchCount}{passed}").Trim()))
                {
                    return 1;
                }
            }

            return 0;
        }
    }
}
