/*
 * Scores three exercises against the Access database open in DynamicCallSites3.Application2. Each
 * method reads table field definitions and saved query SQL through DAO, and runs scalar queries
 * through the project's ADO connection. The table, field and query names depend on
 * StateHolder.AccessVersion: the first two methods look them up in per-method dictionaries, and
 * the cleanup method picks them in explicit branches. Each method counts the checks that pass,
 * turns a full count into a score of 1, and passes the score and a digit string built from the
 * counts to ResultReporter.Report, returning 1 only when Report accepts. The cleanup method also
 * ends running processes of one name and deletes a file beside the database path.
 */
namespace Validation
{
    using Microsoft.Office.Interop.Access;
    using Microsoft.Office.Interop.Access.Dao;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;

    internal partial class DynamicCallSites2
    {
        /// <summary>
        /// Scores one exercise against the database open in DynamicCallSites3.Application2 and
        /// returns 1 only when that application exists and ResultReporter.Report
        /// reports success. Otherwise it returns 0, including after every check has been run.
        /// </summary>
        public static int RunPrimaryValidation(int questionId)
        {
            // Score passed to Report. It stays 0 unless every check below passes, then becomes 1.
            int num = 0;
            ADODB.Connection connection = null;

            // Count of passed checks; this method has six.
            int num2 = 0;
            string str3 = "";
            // Maps each supported AccessVersion key to {table name, field name, saved query name}.
            // If the version is not in the map, the first lookup inside the null check throws
            // KeyNotFoundException, so nothing is reported.
            Dictionary<string, string[]> dictionary = new Dictionary<string, string[]>();
            dictionary.Add(StringTable.Decode(1986), new string[] {StringTable.Decode(47483), StringTable.Decode(101500), StringTable.Decode(101507)});
            dictionary.Add(StringTable.Decode(36425), new string[] {StringTable.Decode(47443), StringTable.Decode(101522), StringTable.Decode(101507)});
            dictionary.Add(StringTable.Decode(17179), new string[] {StringTable.Decode(47519), StringTable.Decode(101529), StringTable.Decode(101538)});
            // With no application open, nothing is checked or reported and 0 is returned.
            if (DynamicCallSites3.Application2 != null)
            {
                // The expected SQL fills in the table and field names for this version. The
                // trailing newline is part of the text handed to SqlMatches.
                str3 = string.Format(StringTable.Decode(101553) + Environment.NewLine, dictionary[StateHolder.AccessVersion][0], dictionary[StateHolder.AccessVersion][1]);
                // The first three checks read the Type, Size and Attributes of one field of one
                // table in the first database of the default workspace. Each adds one on its own,
                // so a field can pass some checks and fail others.
                if (DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[dictionary[StateHolder.AccessVersion][0]].Fields[dictionary[StateHolder.AccessVersion][1]].Type == 7)
                {
                    num2++;
                }
                if (DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[dictionary[StateHolder.AccessVersion][0]].Fields[dictionary[StateHolder.AccessVersion][1]].Size == 8)
                {
                    num2++;
                }
                if (DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[dictionary[StateHolder.AccessVersion][0]].Fields[dictionary[StateHolder.AccessVersion][1]].Attributes == 1)
                {
                    num2++;
                }
                // Compares the stored SQL of the version's saved query with the expected text
                // through SqlMatches, which decides how exact the match must be.
                if (SqlMatches(DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].QueryDefs[dictionary[StateHolder.AccessVersion][2]].SQL, str3))
                {
                    num2++;
                }

                object recordsAffected = null;
              
                // The project's ADO connection serves both scalar queries below. It is closed only
                // after both recordsets are closed.
                connection = DynamicCallSites3.Application2.CurrentProject.Connection;
                // The statement joins decoded fragments with the version's field and table names.
                // Only the current first row of its result is read.
                ADODB.Recordset recordset = connection.Execute(StringTable.Decode(101419) + dictionary[StateHolder.AccessVersion][1] + StringTable.Decode(101442) + dictionary[StateHolder.AccessVersion][0], out recordsAffected);
                
                // The value is read as text and parsed as a double in the current culture, then
                // accepted within 0.001 of 19: 19.0005 passes and 19.002 fails. A non-numeric
                // value makes double.Parse throw.
                if (Math.Abs((double.Parse(recordset.Fields[StringTable.Decode(100989)].Value.ToString()) - 19))<0.001)
                {
                    num2++;
                }
                recordset.Close();
                

                ADODB.Recordset recordset2 = connection.Execute(StringTable.Decode(100925) + dictionary[StateHolder.AccessVersion][0] + StringTable.Decode(100910) + dictionary[StateHolder.AccessVersion][1] + StringTable.Decode(101608) + dictionary[StateHolder.AccessVersion][1] + StringTable.Decode(101625), out recordsAffected);
               
                // This result is compared as exact text with a decoded value, with no numeric
                // tolerance.
                if (((object)recordset2.Fields[StringTable.Decode(100989)].Value).ToString()==StringTable.Decode(16172))
                {
                    num2++;
                }
                recordset2.Close();
               
                connection.Close(); 
                connection = null;
                // All or nothing: five passed checks out of six still leave the score at 0.
                if (num2 == 6)
                {
                    num++;
                }
                // The third argument is built from the counts. With num2 = 6 and num = 1, the sum
                // 7*6 + 4*1 = 46 is followed by three sixes, giving "46666". With num2 = 4 and num
                // = 0 it is "28444". Report is called even when the score is 0.
                if (ResultReporter.Report(questionId, num, ((num2 + num2 + num2 + num2 + num + num + num + num + num2 + num2 + num2).ToString() + num2.ToString() + num2.ToString() + num2.ToString()).Trim()))
                {
                    return 1;
                }
            }
            return 0;
        }

        public static int RunSecondaryValidation(int questionId)
        {
            int num = 0;
            int num3 = 0;
            string str3 = "";
            // Entries hold {table name, field name, an extra name used only as a format argument,
            // saved query name}. The query is looked up at index 3 here, not index 2 as in
            // RunPrimaryValidation.
            Dictionary<string, string[]> dictionary = new Dictionary<string, string[]>();
            dictionary.Add(StringTable.Decode(1986), new string[] { StringTable.Decode(47483), StringTable.Decode(101642), StringTable.Decode(48222), StringTable.Decode(101657) });
            dictionary.Add(StringTable.Decode(36425), new string[] { StringTable.Decode(47443), StringTable.Decode(101672), StringTable.Decode(48196), StringTable.Decode(101657) });
            dictionary.Add(StringTable.Decode(17179), new string[] { StringTable.Decode(47519), StringTable.Decode(101529), StringTable.Decode(48236), StringTable.Decode(101689) });
            if (DynamicCallSites3.Application2 != null)
            {
                // The expected SQL takes the table, the field and the extra name as format
                // arguments 0 to 2, plus a trailing newline.
                str3 = string.Format(StringTable.Decode(101704) + Environment.NewLine, dictionary[StateHolder.AccessVersion][0], dictionary[StateHolder.AccessVersion][1], dictionary[StateHolder.AccessVersion][2]);
                if (DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[dictionary[StateHolder.AccessVersion][0]].Fields[dictionary[StateHolder.AccessVersion][1]].Type == 7)
                {
                    num3++;
                }
                if (DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[dictionary[StateHolder.AccessVersion][0]].Fields[dictionary[StateHolder.AccessVersion][1]].Size == 8)
                {
                    num3++;
                }
                if (DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[dictionary[StateHolder.AccessVersion][0]].Fields[dictionary[StateHolder.AccessVersion][1]].Attributes == 1)
                {
                    num3++;
                }
                // Two different expected texts are compared with the same saved query at index 3,
                // and each match adds one.
                if (SqlMatches(DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].QueryDefs[dictionary[StateHolder.AccessVersion][3]].SQL, str3))
                {
                    num3++;
                }
                str3 = string.Format(StringTable.Decode(101797) + Environment.NewLine, dictionary[StateHolder.AccessVersion][0], dictionary[StateHolder.AccessVersion][1], dictionary[StateHolder.AccessVersion][2]);
                if (SqlMatches(DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].QueryDefs[dictionary[StateHolder.AccessVersion][3]].SQL, str3))
                {
                    num3++;
                }
                object recordsAffected = null;
                ADODB.Connection connection2 = DynamicCallSites3.Application2.CurrentProject.Connection;
                ADODB.Recordset recordset2 = connection2.Execute(StringTable.Decode(101419) + dictionary[StateHolder.AccessVersion][1] + StringTable.Decode(101442) + dictionary[StateHolder.AccessVersion][0], out recordsAffected);
                // Same field-over-table statement shape as RunPrimaryValidation, but the parsed
                // result must be within 0.0001 of 39.18640, a tighter tolerance than the 0.001
                // used there.
                if (Math.Abs(double.Parse(recordset2.Fields[StringTable.Decode(100989)].Value.ToString()) - 39.18640) < 0.0001)
                {
                    num3++;
                }
                recordset2.Close();
                // The connection variable is local to this block, so unlike RunPrimaryValidation
                // it is not reset to null.
                connection2.Close();
                // The point needs num3 to equal exactly 5 out of the six possible increments
                // above.
                if (num3 == 5)
                {
                    num++;
                }

                // With num3 = 5 and num = 1, the argument is "15" (5*1 + 2*5), then "5", then
                // "1111", then "55555", giving "155111155555".
                if (ResultReporter.Report(questionId, num, ((num + num + num + num + num + num3 + num3).ToString() + num3.ToString() + num.ToString() + num.ToString() + num.ToString() + num.ToString() + num3.ToString() + num3.ToString() + num3.ToString() + num3.ToString() + num3.ToString()).Trim()))
                {
                    return 1;
                }
            }
            return 0;
        }

        public static int RunCleanupValidation(int questionId)
        {
            int num = 0;
            int num3 = 0;
            string str3 = "";
            // Both version branches check the same saved query names and the same field name. They
            // differ only in the table and in the decoded SQL and statement texts. Their table
            // keys match the first two dictionary entries in the other methods.
            if (DynamicCallSites3.Application2 != null)
            {
                // A version matching neither branch runs no checks, so num3 and num stay 0, but
                // the process and file steps below still run.
                if (StateHolder.AccessVersion == StringTable.Decode(1986))
                {
                    num3 = 0;
                    str3 = "";
                    // This expected query text is one line. The next one is two lines, each ending
                    // with Environment.NewLine.
                    str3 = str3 + StringTable.Decode(101902) + Environment.NewLine;
                    if (SqlMatches(DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].QueryDefs[StringTable.Decode(101979)].SQL, str3))
                    {
                        num3++;
                    }
                    str3 = "";
                    str3 = str3 + StringTable.Decode(101994) + Environment.NewLine;
                    str3 = str3 + StringTable.Decode(102208) + Environment.NewLine;
                    if (SqlMatches(DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].QueryDefs[StringTable.Decode(101001)].SQL, str3))
                    {
                        num3++;
                    }
                    // These field checks expect different Type and Size values than the other two
                    // methods do; each still adds one on its own.
                    if (DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[StringTable.Decode(47483)].Fields[StringTable.Decode(102299)].Type == 1)
                    {
                        num3++;
                    }
                    if (DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[StringTable.Decode(47483)].Fields[StringTable.Decode(102299)].Size == 1)
                    {
                        num3++;
                    }
                    if (DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[StringTable.Decode(47483)].Fields[StringTable.Decode(102299)].Attributes == 1)
                    {
                        num3++;
                    }

                    object recordsAffected = null;
                    ADODB.Connection connection = DynamicCallSites3.Application2.CurrentProject.Connection;
                    // Fixed decoded statements, not built from names, run on the project
                    // connection. Each first-row value is compared as exact text.
                    ADODB.Recordset recordset = connection.Execute(StringTable.Decode(102316), out recordsAffected);
                    if (((object)recordset.Fields[StringTable.Decode(100989)].Value).ToString() == StringTable.Decode(102423))
                    {
                        num3++;
                    }
                    recordset.Close();
                    ADODB.Recordset recordset2 = connection.Execute(StringTable.Decode(102428), out recordsAffected);
                    if (((object)recordset2.Fields[StringTable.Decode(100989)].Value).ToString() == StringTable.Decode(102574))
                    {
                        num3++;
                    }
                    recordset2.Close();
                    connection.Close();
                    // Each branch has seven checks, and all of them must pass.
                    if (num3 == 7)
                    {
                        num++;
                    }
                }
                else if (StateHolder.AccessVersion == StringTable.Decode(36425))
                {
                    num3 = 0;
                    // Same seven checks as the first branch, using this version's own SQL texts,
                    // statements and table. The two recordset results are compared with the same
                    // decoded values.
                    str3 = StringTable.Decode(102581) + Environment.NewLine;
                    if (SqlMatches(DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].QueryDefs[StringTable.Decode(101979)].SQL, str3))
                    {
                        num3++;
                    }
                    str3 = StringTable.Decode(102658) + Environment.NewLine;
                    str3 = str3 + StringTable.Decode(102864) + Environment.NewLine;
                    if (SqlMatches(DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].QueryDefs[StringTable.Decode(101001)].SQL, str3))
                    {
                        num3++;
                    }
                    if (DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[StringTable.Decode(47443)].Fields[StringTable.Decode(102299)].Type == 1)
                    {
                        num3++;
                    }
                    if (DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[StringTable.Decode(47443)].Fields[StringTable.Decode(102299)].Size == 1)
                    {
                        num3++;
                    }
                    if (DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[StringTable.Decode(47443)].Fields[StringTable.Decode(102299)].Attributes == 1)
                    {
                        num3++;
                    }
                    object recordsAffected = null;
                    ADODB.Connection connection = DynamicCallSites3.Application2.CurrentProject.Connection;
                    ADODB.Recordset recordset = connection.Execute(StringTable.Decode(102951), out recordsAffected);
                    if (((object)recordset.Fields[StringTable.Decode(100989)].Value).ToString() == StringTable.Decode(102423))
                    {
                        num3++;
                    }
                    recordset.Close();
                    ADODB.Recordset recordset2 = connection.Execute(StringTable.Decode(103058), out recordsAffected);
                    if (((object)recordset2.Fields[StringTable.Decode(100989)].Value).ToString() == StringTable.Decode(102574))
                    {
                        num3++;
                    }
                    recordset2.Close();
                    connection.Close();
                    if (num3 == 7)
                    {
                        num++;
                    }
                }

                // This runs before the delete, waiting for each process to exit. A file still held
                // open is left in place. Kill throws if a process has already exited or
                // access is denied.
                Process[] processesByName = Process.GetProcessesByName(StringTable.Decode(103204));
                // Each matching process is killed and then waited on in turn, whatever score was
                // computed above.
                foreach (Process process in processesByName)
                {
                    process.Kill();
                    process.WaitForExit();
                }
                // The path is the database path with a decoded suffix appended. Only IOException
                // from the delete is ignored; any other exception leaves the method before Report.
                if (File.Exists(StateHolder.DatabasePath + StringTable.Decode(103219)))
                {
                    try
                    {
                        File.Delete(StateHolder.DatabasePath + StringTable.Decode(103219));
                    }
                    catch (IOException)
                    {
                    }
                }
                // With every check passing the argument is "777111"; if no branch ran it is
                // "000000".
                if (ResultReporter.Report(questionId, num, (num3.ToString() + num3.ToString() + num3.ToString() + num.ToString() + num.ToString() + num.ToString()).Trim()))
                {
                    return 1;
                }
            }
            return 0;
        }
    }
}
