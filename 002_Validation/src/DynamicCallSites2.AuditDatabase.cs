/*
 * Grades one task by reopening a saved Access database in a fresh Access instance and inspecting
 * it through Access interop, DAO and ADO: tables, fields, relations, one query's SQL text,
 * modules, a table's record count, forms and the first report. Each passed check adds one to a
 * running score and records a numbered finding through
 * Diagnostics2.FindingRecorder.Record(taskIndex, n, true). Expected names and values come from a
 * positional array chosen by StateHolder.AccessVersion, and the same index means the same item in
 * every check. Nearly every check sits in an empty catch, so a failure only withholds that point.
 * The counters matchCount and otherCount are reset and reused between sections, so their order
 * matters.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Validation
{
    internal partial class DynamicCallSites2
    {
        /// <summary>
        /// Returns the earned score, 0 if the database cannot be opened, or the stored entry score
        /// when ResultReporter.Report returns true. StateHolder.AccessVersion must be one of the
        /// three keys added below. Lookups that run outside a try, such as in the form loop, would
        /// otherwise throw out of the method.
        /// </summary>
        public static int AuditDatabase(int taskIndex)
        {
            // Incremented once per passed check. A few checks can pass more than once, such as the
            // validation check that runs per table and the picture check that runs per header
            // image.
            int score = 0;
            // General-purpose counter reused by the field, relation, query, styling and report
            // sections. Each section resets it before use.
            int matchCount = 0;
            int otherCount = 0; string databasePath = "";
            // The file path is the shared database folder from StateHolder plus a decoded file
            // name.
            databasePath = StateHolder.DatabasePath + StringTable.Decode(119034);
            // Any running Access instance is quit without saving before a new one is started.
            // Errors are swallowed so the rest of the sequence still runs.
            try { DynamicCallSites3.Application2.Quit(Microsoft.Office.Interop.Access.AcQuitOption.acQuitSaveNone); } catch { }
            // Closes a process found by a decoded name, so the instance started next is the only
            // one the checks talk to.
            bool processClosed = MaintenanceRunner.CloseProcess(StringTable.Decode(114134));
            try { DynamicCallSites3.StartApplication(); } catch { }
            // The second argument opens the database exclusively. A failure here is swallowed and
            // caught by the CurrentProject test below.
            try { DynamicCallSites3.Application2.OpenCurrentDatabase(databasePath, true, ""); } catch { }
            MemoryCleaner.Refresh();
            // Pause after opening, before any object is read.
            MaintenanceRunner.Wait(1500);
            // A null project or an empty FullName means no database is loaded. The method then
            // returns 0 after a longer wait and skips ResultReporter.Report entirely.
            if (DynamicCallSites3.Application2.CurrentProject == null || DynamicCallSites3.Application2.CurrentProject.FullName == "")
            {
                MaintenanceRunner.Wait(2500); return 0;
            }
            // Three version keys map to positional arrays. The first two arrays hold 20 entries
            // (indices 0–19). The third holds 35, with the integers 267 and 310 at indices 30 and
            // 31. Under the two shorter arrays, every check that reads index 20 or higher throws
            // inside its try, so those points stay at zero.
            Dictionary<string, object[]> expected = new Dictionary<string, object[]>();
            expected.Add(StringTable.Decode(1986), new object[] { StringTable.Decode(201017), StringTable.Decode(117044), StringTable.Decode(117071), StringTable.Decode(117127), StringTable.Decode(45596), StringTable.Decode(117334), StringTable.Decode(117437), StringTable.Decode(36886), StringTable.Decode(201050), StringTable.Decode(201069), StringTable.Decode(117018), StringTable.Decode(116984), StringTable.Decode(115917), StringTable.Decode(115936), StringTable.Decode(115945), StringTable.Decode(115972), StringTable.Decode(115991), StringTable.Decode(117293), StringTable.Decode(38159), StringTable.Decode(38144) });
            expected.Add(StringTable.Decode(36425), new object[] { StringTable.Decode(201094), StringTable.Decode(73295), StringTable.Decode(117116), StringTable.Decode(117154), StringTable.Decode(45583), StringTable.Decode(27643), StringTable.Decode(117466), StringTable.Decode(117347), StringTable.Decode(201050), StringTable.Decode(201069), StringTable.Decode(201127), StringTable.Decode(38319), StringTable.Decode(116094), StringTable.Decode(116109), StringTable.Decode(115945), StringTable.Decode(115972), StringTable.Decode(115991), StringTable.Decode(117308), StringTable.Decode(38181), StringTable.Decode(38166) });
            expected.Add(StringTable.Decode(17179), new object[] { StringTable.Decode(201138), StringTable.Decode(48231), StringTable.Decode(201171), StringTable.Decode(201182), StringTable.Decode(201217), StringTable.Decode(201228), StringTable.Decode(45304), StringTable.Decode(201237), StringTable.Decode(201270), StringTable.Decode(201297), StringTable.Decode(201328), StringTable.Decode(38407), StringTable.Decode(116018), StringTable.Decode(116033), StringTable.Decode(116040), StringTable.Decode(100148), StringTable.Decode(116073), StringTable.Decode(201345), StringTable.Decode(116018), StringTable.Decode(38277), StringTable.Decode(48231), StringTable.Decode(201364), StringTable.Decode(38420), StringTable.Decode(201377), StringTable.Decode(201418), StringTable.Decode(201692), StringTable.Decode(201904), StringTable.Decode(201993), StringTable.Decode(202058), StringTable.Decode(202079), 267, 310, StringTable.Decode(135339), StringTable.Decode(202106), StringTable.Decode(202123) });
            // Set only when a listed table has fields [1], [2] and [3] at ordinal positions 0, 1
            // and 2. Combined with formFound near the end to award finding 3.
            bool keyFieldsOk = false;
            try
            {
                // Adds 10 when a table named [10] is seen and 1 when one named [11] is seen. It
                // equals 1 only when [11] exists and [10] does not: both give 11, only [10] gives
                // 10, and neither gives 0.
                byte tableFlags = 0;
                // Starts true and is cleared by any field named [17] in any listed table. It is
                // not reset per table, so once cleared it stays false for every later listed
                // table.
                bool missingField = true;
                // Walks every TableDef of the first database in the first workspace, including
                // system tables. Those are filtered out of the validation check by a name prefix.
                for (int tableIndex = 0; tableIndex <= DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs.Count - 1; tableIndex++)
                {
                    Microsoft.Office.Interop.Access.Dao.TableDef table = DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableIndex];
                    // Each table is opened in datasheet edit mode and closed again at the end of
                    // the loop body. Open errors are ignored.
                    try { DynamicCallSites3.Application2.DoCmd.OpenTable(table.Name, Microsoft.Office.Interop.Access.AcView.acViewNormal, Microsoft.Office.Interop.Access.AcOpenDataMode.acEdit); } catch { }
                    if (string.Compare(table.Name, expected[StateHolder.AccessVersion][10].ToString()) == 0) { tableFlags = (byte)(tableFlags + 10); }
                    if (string.Compare(table.Name, expected[StateHolder.AccessVersion][11].ToString()) == 0) { tableFlags = (byte)(tableFlags + 1); }
                    try
                    {
                        // Awards finding 7 for each table with an empty validation rule and empty
                        // validation text. Tables excluded are [4] (compared in lower case), [19]
                        // (case-sensitive) and names with the decoded prefix. A database with
                        // three such tables earns three points here.
                        if (table.ValidationRule == "")
                            if (table.ValidationText == "")

                                if (table.Name.ToLower() != expected[StateHolder.AccessVersion][4].ToString())
                                    if (table.Name != expected[StateHolder.AccessVersion][19].ToString())
                                        if (!table.Name.StartsWith(StringTable.Decode(175501)))
                                        {
                                            score = score + 1; Diagnostics2.FindingRecorder.Record(taskIndex, 7, true);
                                        }
                    }
                    catch { }

                    // Index [0] is a list of lower-case table names, each followed by a decoded
                    // separator. Appending that separator to the lower-cased name avoids matching
                    // a name that is only the start of a longer listed name.
                    if (expected[StateHolder.AccessVersion][0].ToString().Contains(table.Name.ToLower() + StringTable.Decode(202138)))
                    {
                        // Both counters restart for each listed table, so the field checks below
                        // grade that table alone.
                        matchCount = 0; otherCount = 0;
                        foreach (Microsoft.Office.Interop.Access.Dao.Field field in table.Fields)
                        {
                            try
                            {
                                // The first three ordinal positions must carry exactly [1], [2]
                                // and [3], case-sensitive. All three give matchCount 3 and finding
                                // 1.
                                if (field.OrdinalPosition == 0 && expected[StateHolder.AccessVersion][1].ToString().Equals(field.Name))
                                {
                                    matchCount = matchCount + 1;
                                }
                                else if (field.OrdinalPosition == 1 && expected[StateHolder.AccessVersion][2].ToString().Equals(field.Name))
                                {
                                    matchCount = matchCount + 1;
                                }
                                else if (field.OrdinalPosition == 2 && expected[StateHolder.AccessVersion][3].ToString().Equals(field.Name))
                                {
                                    matchCount = matchCount + 1;
                                }
                                else if (field.OrdinalPosition >= 3 && expected[StateHolder.AccessVersion][12].ToString().Equals(field.Name))
                                {
                                    otherCount++;
                                }
                                else if (field.OrdinalPosition >= 4 && expected[StateHolder.AccessVersion][13].ToString().Equals(field.Name))
                                {
                                    otherCount++;
                                }
                                else if (field.OrdinalPosition >= 5 && expected[StateHolder.AccessVersion][14].ToString().Equals(field.Name))
                                {
                                    otherCount++;
                                }
                                else if (field.OrdinalPosition >= 6 && expected[StateHolder.AccessVersion][15].ToString().Equals(field.Name))
                                {
                                    otherCount++;
                                }
                                else if (field.OrdinalPosition >= 7 && expected[StateHolder.AccessVersion][16].ToString().Equals(field.Name)) { otherCount++; }

                                // Runs for every field regardless of the chain above. Finding 6 is
                                // awarded when no field named [17] was found.
                                if (string.Compare(expected[StateHolder.AccessVersion][17].ToString(), field.Name) == 0) { missingField = false; }
                            }
                            catch { }
                        }

                        if (matchCount == 3) { score = score + 1; keyFieldsOk = true; Diagnostics2.FindingRecorder.Record(taskIndex, 1, true); }
                        if (otherCount == 5) { score = score + 1; Diagnostics2.FindingRecorder.Record(taskIndex, 5, true); }
                        if (missingField) { score = score + 1; Diagnostics2.FindingRecorder.Record(taskIndex, 6, true); }
                    }
                    else if (expected[StateHolder.AccessVersion][4].ToString().Equals(table.Name.ToLower()))
                    {
                        matchCount = 0;
                        foreach (Microsoft.Office.Interop.Access.Dao.Field tableField in table.Fields)
                        {
                            try
                            {
                                if (string.Compare(tableField.Name.ToLower(), expected[StateHolder.AccessVersion][5].ToString()) == 0)
                                {
                                    // Field [5] passes only on an exact property value. Field [6]
                                    // passes when the value contains either of two decoded
                                    // fragments.
                                    if (tableField.Properties[StringTable.Decode(47747)].Value.ToString() == StringTable.Decode(30171)) { matchCount = matchCount + 1; }
                                }
                                else if (string.Compare(tableField.Name.ToLower(), expected[StateHolder.AccessVersion][6].ToString()) == 0)
                                {
                                    if (tableField.Properties[StringTable.Decode(47747)].Value.ToString().Contains(StringTable.Decode(117660)) || tableField.Properties[StringTable.Decode(47747)].Value.ToString().Contains(StringTable.Decode(202141))) { matchCount = matchCount + 1; }
                                }
                            }
                            catch { }
                            // Tested after each field, so finding 2 is recorded once and the loop
                            // breaks as soon as both fields have passed.
                            if (matchCount == 2) { score = score + 1; Diagnostics2.FindingRecorder.Record(taskIndex, 2, true); break; }
                        }
                    }
                    // Closes the datasheet opened at the top of the loop so the next OpenTable and
                    // the later DoCmd calls do not work against leftover open tables.
                    try { DynamicCallSites3.Application2.DoCmd.Close(Microsoft.Office.Interop.Access.AcObjectType.acTable, table.Name, Microsoft.Office.Interop.Access.AcCloseSave.acSavePrompt); } catch { }
                }
                // Tested once, after all tables were seen, because tableFlags depends on the full
                // set of names.
                if (tableFlags == 1) { score = score + 1; Diagnostics2.FindingRecorder.Record(taskIndex, 4, true); }
            }
            catch { }

            // Relation grading counts relations into foreign table [19] that join field [20] to
            // the expected foreign field.
            matchCount = 0;
            foreach (Microsoft.Office.Interop.Access.Dao.Relation relation in DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].Relations)
            {
                try
                {
                    // One branch accepts a relation from table [4] (lower-cased) joined to [21].
                    // The other accepts one from any table listed in [0] joined to [22]. Exactly
                    // two hits in total, in any mix of branches, give finding 9.
                    if (relation.ForeignTable == expected[StateHolder.AccessVersion][19].ToString()
                        && relation.Table.ToLower() == expected[StateHolder.AccessVersion][4].ToString()
                        && relation.Fields[0].Name == expected[StateHolder.AccessVersion][20].ToString()
                        && relation.Fields[0].ForeignName == expected[StateHolder.AccessVersion][21].ToString())
                    {
                        matchCount = matchCount + 1;
                    }
                    else if (relation.ForeignTable == expected[StateHolder.AccessVersion][19].ToString()
                        && expected[StateHolder.AccessVersion][0].ToString().Contains(relation.Table.ToLower() + StringTable.Decode(202138))
                        && relation.Fields[0].Name == expected[StateHolder.AccessVersion][20].ToString()
                        && relation.Fields[0].ForeignName == expected[StateHolder.AccessVersion][22].ToString())
                    {
                        matchCount = matchCount + 1;
                    }
                }
                catch { }
            }
            if (matchCount == 2) { matchCount = 0; score = score + 1; Diagnostics2.FindingRecorder.Record(taskIndex, 9, true); }

            try
            {
                // The query named by [23] is split into lines on Environment.NewLine, with empty
                // lines dropped. Fewer than four lines throws on a later index. Checks already
                // evaluated keep their points: with only two lines, findings 10 and 11 can still
                // be recorded before the throw.
                string[] sqlLines = DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].QueryDefs[expected[StateHolder.AccessVersion][23]].SQL.Split(new string[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);

                // The first SQL line is normalised by removing decoded fragments and table-name
                // qualifiers ([10] or [11] followed by a decoded separator), then trimmed. It must
                // then equal [24] exactly for finding 10.
                if (sqlLines[0].Replace(StringTable.Decode(202144), "").Replace(StringTable.Decode(202183), "").Replace(StringTable.Decode(176602), "").Replace(expected[StateHolder.AccessVersion][10].ToString() + StringTable.Decode(1005), "").Replace(expected[StateHolder.AccessVersion][11].ToString() + StringTable.Decode(1005), "").Replace(StringTable.Decode(38083), "").Replace(StringTable.Decode(38086), "").Replace(StringTable.Decode(16022), "").Replace(StringTable.Decode(16030), "").Trim() == expected[StateHolder.AccessVersion][24].ToString()) { score = score + 1; Diagnostics2.FindingRecorder.Record(taskIndex, 10, true); }
                // The second line drops the bare table names [10] and [11] instead of the
                // qualified forms before being compared with [25] for finding 11.
                if (sqlLines[1].Replace(expected[StateHolder.AccessVersion][10].ToString(), "").Replace(expected[StateHolder.AccessVersion][11].ToString(), "").Replace(StringTable.Decode(38083), "").Replace(StringTable.Decode(38086), "").Replace(StringTable.Decode(16022), "").Replace(StringTable.Decode(16030), "").Trim() == expected[StateHolder.AccessVersion][25].ToString()) { score = score + 1; Diagnostics2.FindingRecorder.Record(taskIndex, 11, true); }

                string thirdLine = sqlLines[2].Replace(expected[StateHolder.AccessVersion][10].ToString() + StringTable.Decode(1005), "").Replace(expected[StateHolder.AccessVersion][11].ToString() + StringTable.Decode(1005), "").Replace(StringTable.Decode(38083), "").Replace(StringTable.Decode(38086), "").Replace(StringTable.Decode(16022), "").Replace(StringTable.Decode(16030), "").Trim();
                string fourthLine = sqlLines[3].Replace(expected[StateHolder.AccessVersion][10].ToString() + StringTable.Decode(1005), "").Replace(expected[StateHolder.AccessVersion][11].ToString() + StringTable.Decode(1005), "").Replace(StringTable.Decode(38083), "").Replace(StringTable.Decode(38086), "").Replace(StringTable.Decode(16022), "").Replace(StringTable.Decode(16030), "").Trim();
                // Finding 12 needs the normalised third and fourth lines to equal [26] and [27],
                // and the raw first line to contain a decoded fragment.
                if (thirdLine == expected[StateHolder.AccessVersion][26].ToString()) { if (fourthLine == expected[StateHolder.AccessVersion][27].ToString()) { if (sqlLines[0].Contains(StringTable.Decode(202216))) { score = score + 1; Diagnostics2.FindingRecorder.Record(taskIndex, 12, true); } } }
            }
            catch { }
            try
            {
                // Finding 13 is awarded only when the project contains no modules at all.
                if (DynamicCallSites3.Application2.CurrentProject.AllModules.Count == 0) { score = score + 1; Diagnostics2.FindingRecorder.Record(taskIndex, 13, true); }
            }
            catch { }
            try
            {
                ADODB.Recordset recordset = null; object recordsAffected = null;
                // ADO queries run through the project's own AccessConnection. The -1 option passed
                // to Execute leaves the command type unspecified.
                ADODB.Connection connection = DynamicCallSites3.Application2.CurrentProject.AccessConnection;
                // The first statement embeds [28]. Its decoded count column must be exactly 1
                // before anything else runs.
                recordset = connection.Execute(StringTable.Decode(114301) + expected[StateHolder.AccessVersion][28]?.ToString() + StringTable.Decode(114455), out recordsAffected, -1); matchCount = 0; matchCount = Convert.ToInt32(recordset.Fields[StringTable.Decode(114482)].Value);
                // Each later statement is built from the current recordset's decoded key column
                // before the recordset is replaced, so the key is read first. The last query must
                // return exactly two rows, which EOF after two MoveNext calls confirms. Finding 22
                // needs one value ≥ [30] and the other equal to [31], in either order. With 267
                // and 310: (300, 310) and (310, 267) pass, and (250, 310) fails.
                if (matchCount == 1) { recordset = connection.Execute(StringTable.Decode(114497) + expected[StateHolder.AccessVersion][29]?.ToString() + StringTable.Decode(114633) + recordset.Fields[StringTable.Decode(26957)].Value.ToString() + StringTable.Decode(114678), out recordsAffected, -1); matchCount = Convert.ToInt32(recordset.Fields[StringTable.Decode(114482)].Value); if (matchCount == 1) { recordset = connection.Execute(StringTable.Decode(114703) + recordset.Fields[StringTable.Decode(26957)].Value.ToString() + StringTable.Decode(202239), out recordsAffected, -1); matchCount = Convert.ToInt32(recordset.Fields[StringTable.Decode(114812)].Value); recordset.MoveNext(); int secondValue = Convert.ToInt32(recordset.Fields[StringTable.Decode(114812)].Value); recordset.MoveNext(); if (recordset.EOF) { if (matchCount >= (int)expected[StateHolder.AccessVersion][30] && secondValue == (int)expected[StateHolder.AccessVersion][31] || matchCount == (int)expected[StateHolder.AccessVersion][31] && secondValue >= (int)expected[StateHolder.AccessVersion][30]) { score = score + 1; Diagnostics2.FindingRecorder.Record(taskIndex, 22, true); } } } }

            }
            catch { }
            try
            {
                // Reopens table [11] in datasheet view and clears any saved filter before
                // counting. Finding 8 needs exactly five records, read from the datasheet's DAO
                // recordset after a short wait.
                DynamicCallSites3.Application2.DoCmd.OpenTable(expected[StateHolder.AccessVersion][11].ToString(), Microsoft.Office.Interop.Access.AcView.acViewNormal, Microsoft.Office.Interop.Access.AcOpenDataMode.acEdit);
                DynamicCallSites3.Application2.Screen.ActiveDatasheet.FilterOn = false; MaintenanceRunner.Wait(500); MemoryCleaner.Refresh();
                if (((Microsoft.Office.Interop.Access.Dao.Recordset)DynamicCallSites3.Application2.Screen.ActiveDatasheet.Recordset).RecordCount == 5) { score = score + 1; Diagnostics2.FindingRecorder.Record(taskIndex, 8, true); }
                DynamicCallSites3.Application2.DoCmd.Close(Microsoft.Office.Interop.Access.AcObjectType.acTable, expected[StateHolder.AccessVersion][11].ToString(), Microsoft.Office.Interop.Access.AcCloseSave.acSavePrompt);
            }
            catch { }
            // Set when a form named [8] or [9] exists. Such forms are skipped without inspection,
            // and their presence withholds finding 3.
            bool formFound = false;
            for (int formIndex = 0; formIndex <= DynamicCallSites3.Application2.CurrentProject.AllForms.Count - 1; formIndex++)
            {
                Microsoft.Office.Interop.Access.AccessObject formObject = DynamicCallSites3.Application2.CurrentProject.AllForms[formIndex];
                if (formObject != null)
                    if (string.Compare(formObject.Name, expected[StateHolder.AccessVersion][8].ToString()) == 0)
                    {
                        formFound = true; continue;
                    }
                if (formObject != null)
                    if (string.Compare(formObject.Name, expected[StateHolder.AccessVersion][9].ToString()) == 0)
                    {
                        formFound = true; continue;
                    }
                if (formObject != null)
                {
                    try
                    {
                        // Every other form opens in design view. Because each one is closed at the
                        // end of its iteration, Forms[0] refers to the form just opened.
                        DynamicCallSites3.Application2.DoCmd.OpenForm(formObject.Name, Microsoft.Office.Interop.Access.AcFormView.acDesign, Type.Missing, Type.Missing, Microsoft.Office.Interop.Access.AcFormOpenDataMode.acFormPropertySettings, Microsoft.Office.Interop.Access.AcWindowMode.acWindowNormal);
                        Microsoft.Office.Interop.Access.Form form = DynamicCallSites3.Application2.Forms[0];
                        // Control index 3 being a navigation button marks a navigation form.
                        // Without one, or with fewer than four controls, the form is graded as
                        // the data form.
                        Microsoft.Office.Interop.Access.NavigationButtonClass navButton = form.Controls.Count > 3 ? form.Controls[3] as Microsoft.Office.Interop.Access.NavigationButtonClass : null;
                        // A navigation form named [32] gives finding 28.
                        if (navButton != null) if (string.Compare(formObject.Name, expected[StateHolder.AccessVersion][32].ToString()) == 0) { score = score + 1; Diagnostics2.FindingRecorder.Record(taskIndex, 28, true); }
                        // The button at index 3 must target [33] plus a decoded separator plus
                        // [11]. When it does, the button at index 4 must target [34] the same way
                        // for finding 29. A navigation form whose first button does not match
                        // enters neither branch.
                        if (navButton != null && navButton.NavigationTargetName == expected[StateHolder.AccessVersion][33].ToString() + StringTable.Decode(1005) + expected[StateHolder.AccessVersion][11].ToString())
                        {
                            navButton = form.Controls.Count > 4 ? form.Controls[4] as Microsoft.Office.Interop.Access.NavigationButtonClass : null; if (navButton != null) if (navButton.NavigationTargetName == expected[StateHolder.AccessVersion][34].ToString() + StringTable.Decode(1005) + expected[StateHolder.AccessVersion][11].ToString()) { score = score + 1; Diagnostics2.FindingRecorder.Record(taskIndex, 29, true); }
                        }
                        else if (navButton == null)
                        {
                            // otherCount is restarted here. It counts the form name matching [11],
                            // plus each detail text box bound to one of the eight sources [1],
                            // [2], [3] and [12]–[16]. Nine is the target for finding 14, and
                            // duplicate bindings also add to it.
                            otherCount = 0;
                            if (string.Compare(form.Name, expected[StateHolder.AccessVersion][11].ToString()) == 0) { otherCount++; }
                            // The filter is read from Screen.ActiveForm and normalised by removing
                            // the table name [11] and decoded fragments. Finding 21 needs
                            // FilterOnLoad and a match with [15] wrapped in decoded text.
                            string filter = DynamicCallSites.GetFormFilter(DynamicCallSites3.Application2.Screen.ActiveForm).Replace(expected[StateHolder.AccessVersion][11].ToString(), "").Replace(StringTable.Decode(38083), "").Replace(StringTable.Decode(38086), "").Replace(StringTable.Decode(22459), "").Replace(StringTable.Decode(16022), "").Replace(StringTable.Decode(16030), "").Trim();
                            if (form.FilterOnLoad) { if (filter == StringTable.Decode(1005) + expected[StateHolder.AccessVersion][15].ToString() + StringTable.Decode(202268)) { score = score + 1; Diagnostics2.FindingRecorder.Record(taskIndex, 21, true); } }
                            // OrderBy is normalised the same way. With OrderByOnLoad set, it must
                            // equal a decoded prefix plus [3] for finding 20.
                            string orderBy = form.OrderBy.Replace(expected[StateHolder.AccessVersion][11].ToString(), "").Replace(StringTable.Decode(38083), "").Replace(StringTable.Decode(38086), "").Replace(StringTable.Decode(22459), "").Replace(StringTable.Decode(16022), "").Replace(StringTable.Decode(16030), "").Trim();
                            if (form.OrderByOnLoad) { if (orderBy == StringTable.Decode(1005) + expected[StateHolder.AccessVersion][3].ToString()) { score = score + 1; Diagnostics2.FindingRecorder.Record(taskIndex, 20, true); } }
                            try
                            {
                                // matchCount collects styled controls from both the header and
                                // detail sections; 17 is the target for finding 19. For example,
                                // one qualifying header label plus sixteen qualifying detail
                                // labels and text boxes reach it.
                                matchCount = 0;
                                // Section 1 is the form header. A header image whose name contains
                                // a decoded fragment and whose picture equals a decoded value
                                // gives finding 15.
                                foreach (Microsoft.Office.Interop.Access.Control headerControl in form.get_Section(1).Controls)
                                {
                                    Microsoft.Office.Interop.Access.ImageClass image = headerControl as Microsoft.Office.Interop.Access.ImageClass;
                                    if (image != null)
                                    {
                                        if (image.Name.Contains(StringTable.Decode(134627))) { if (image.Picture == StringTable.Decode(133631)) { score = score + 1; Diagnostics2.FindingRecorder.Record(taskIndex, 15, true); } }
                                    }
                                    Microsoft.Office.Interop.Access.LabelClass label = headerControl as Microsoft.Office.Interop.Access.LabelClass;
                                    if (label != null)
                                    {
                                        if (label.Caption == expected[StateHolder.AccessVersion][11].ToString())
                                        {
                                            // The header label captioned [11] counts toward
                                            // styling only if it is bold, italic and uses one of
                                            // two accepted colour values.
                                            if (label.FontBold >= 1 && label.FontItalic) { if (label.ForeColor == 255 || label.ForeColor == 2366701) { matchCount = matchCount + 1; } }
                                            // Finding 17 is nested under the caption test. It
                                            // needs the header's back colour and the label's
                                            // decoded font together.
                                            if (form.get_Section(1).BackColor == 14410725) { if (label.FontName == StringTable.Decode(116541)) { score = score + 1; Diagnostics2.FindingRecorder.Record(taskIndex, 17, true); } }
                                        }
                                    }
                                }
                            }
                            catch { }
                            // Counts bound text boxes whose TabIndex matches its expected slot:
                            // [3]→0, [12]→1, [2]→2, [13]→3, [14]→4, [15]→5, [16]→6, [1]→7. All
                            // eight give finding 18.
                            int tabOrderCount = 0;
                            // Section 0 is the detail section. Its labels and text boxes add to
                            // the styling count when they have the decoded font, size 12 and an
                            // accepted colour.
                            foreach (Microsoft.Office.Interop.Access.Control detailControl in form.get_Section(0).Controls)
                            {
                                Microsoft.Office.Interop.Access.LabelClass detailLabel = detailControl as Microsoft.Office.Interop.Access.LabelClass;
                                if (detailLabel != null) if (detailLabel.FontName == StringTable.Decode(133709)) if (detailLabel.FontSize == 12) if (detailLabel.ForeColor == 255 || detailLabel.ForeColor == 2366701) { matchCount = matchCount + 1; }
                                Microsoft.Office.Interop.Access.TextBoxClass textBox = detailControl as Microsoft.Office.Interop.Access.TextBoxClass;
                                if (textBox != null)
                                {
                                    if (textBox.FontName == StringTable.Decode(133709)) if (textBox.FontSize == 12) if (textBox.ForeColor == 255 || textBox.ForeColor == 2366701) { matchCount = matchCount + 1; }
                                    // The else-if chain matches each text box to at most one
                                    // source, so it adds at most one to otherCount and one to
                                    // tabOrderCount.
                                    if (textBox.ControlSource == expected[StateHolder.AccessVersion][1].ToString()) { otherCount++; if (textBox.TabIndex == 7) { tabOrderCount = tabOrderCount + 1; } }
                                    else if (textBox.ControlSource == expected[StateHolder.AccessVersion][2].ToString()) { otherCount++; if (textBox.TabIndex == 2) { tabOrderCount = tabOrderCount + 1; } }
                                    else if (textBox.ControlSource == expected[StateHolder.AccessVersion][3].ToString()) { otherCount++; if (textBox.TabIndex == 0) { tabOrderCount = tabOrderCount + 1; } }
                                    else if (textBox.ControlSource == expected[StateHolder.AccessVersion][12].ToString()) { otherCount++; if (textBox.TabIndex == 1) { tabOrderCount = tabOrderCount + 1; } }
                                    else if (textBox.ControlSource == expected[StateHolder.AccessVersion][13].ToString()) { otherCount++; if (textBox.TabIndex == 3) { tabOrderCount = tabOrderCount + 1; } }
                                    else if (textBox.ControlSource == expected[StateHolder.AccessVersion][14].ToString()) { otherCount++; if (textBox.TabIndex == 4) { tabOrderCount = tabOrderCount + 1; } }
                                    else if (textBox.ControlSource == expected[StateHolder.AccessVersion][15].ToString()) { otherCount++; if (textBox.TabIndex == 5) { tabOrderCount = tabOrderCount + 1; } }
                                    else if (textBox.ControlSource == expected[StateHolder.AccessVersion][16].ToString()) { otherCount++; if (textBox.TabIndex == 6) { tabOrderCount = tabOrderCount + 1; } }
                                }
                            }
                            try
                            {
                                // The form's background picture is checked in its own try, so a
                                // missing property costs only finding 16.
                                if (form.Picture == StringTable.Decode(133720)) { score = score + 1; Diagnostics2.FindingRecorder.Record(taskIndex, 16, true); }
                            }
                            catch { }
                            if (matchCount == 17) { score = score + 1; Diagnostics2.FindingRecorder.Record(taskIndex, 19, true); }

                            if (otherCount == 9) { score = score + 1; Diagnostics2.FindingRecorder.Record(taskIndex, 14, true); }
                            if (tabOrderCount == 8) { score = score + 1; Diagnostics2.FindingRecorder.Record(taskIndex, 18, true); }
                        }
                        // Closing here keeps exactly one form open at a time, which the Forms[0]
                        // lookup relies on.
                        DynamicCallSites3.Application2.DoCmd.Close(Microsoft.Office.Interop.Access.AcObjectType.acForm, formObject.Name, Microsoft.Office.Interop.Access.AcCloseSave.acSavePrompt);
                    }
                    catch { }
                }
            }
            // Both operands are plain bools, so the non-short-circuit & gives the same result as
            // &&.
            if (!formFound & keyFieldsOk) { score = score + 1; Diagnostics2.FindingRecorder.Record(taskIndex, 3, true); }

            matchCount = 0; otherCount = 0;
            // Only the first report in AllReports is graded, and a project without reports skips
            // the whole section.
            Microsoft.Office.Interop.Access.AccessObject reportObject = DynamicCallSites3.Application2.CurrentProject.AllReports.Count > 0 ? DynamicCallSites3.Application2.CurrentProject.AllReports[0] : null;
            if (reportObject != null)
            {
                DynamicCallSites3.Application2.DoCmd.OpenReport(reportObject.Name, Microsoft.Office.Interop.Access.AcView.acViewDesign, Type.Missing, Type.Missing, Microsoft.Office.Interop.Access.AcWindowMode.acWindowNormal);
                Microsoft.Office.Interop.Access.Report report = DynamicCallSites3.Application2.Reports[0];
                // A report bound to [11] with DefaultView 1 and Orientation 0 adds one toward
                // finding 23.
                try { if (report.RecordSource == expected[StateHolder.AccessVersion][11].ToString()) if (report.DefaultView == 1) if (report.Orientation == 0) { matchCount = matchCount + 1; } }
                catch { }
                // Finding 24 needs the first group level sorted on [1], with sections 5 and 6
                // (group header and footer) both visible.
                try { if (report.GroupLevel[0].ControlSource == expected[StateHolder.AccessVersion][1].ToString()) if (report.get_Section(5).Visible) if (report.get_Section(6).Visible) { score = score + 1; Diagnostics2.FindingRecorder.Record(taskIndex, 24, true); } }
                catch { }
                // The first control in report section 1 is cast directly to a label. If it is
                // anything else the cast throws and finding 26 is lost.
                try { if (report.get_Section(1).BackColor == 14410725) { if (((Microsoft.Office.Interop.Access.LabelClass)report.get_Section(1).Controls[0]).FontName == StringTable.Decode(116541)) { score = score + 1; Diagnostics2.FindingRecorder.Record(taskIndex, 26, true); } } }
                catch { }
                try
                {
                    // In the detail section, text boxes [2], [3] and [12]–[16] add to matchCount.
                    // Text boxes named [3] or [1], and labels captioned [3] or [1], each subtract
                    // one from otherCount.
                    foreach (Microsoft.Office.Interop.Access.Control reportControl in report.get_Section(0).Controls)
                    {
                        Microsoft.Office.Interop.Access.TextBoxClass reportTextBox = reportControl as Microsoft.Office.Interop.Access.TextBoxClass;
                        if (reportTextBox != null)
                        {
                            if (reportTextBox.Name == expected[StateHolder.AccessVersion][3].ToString()) { matchCount = matchCount + 1; otherCount = otherCount - 1; }
                            else if (reportTextBox.Name == expected[StateHolder.AccessVersion][1].ToString()) { otherCount = otherCount - 1; }
                            else if (reportTextBox.Name == expected[StateHolder.AccessVersion][2].ToString()) { matchCount = matchCount + 1; }
                            else if (reportTextBox.Name == expected[StateHolder.AccessVersion][12].ToString()) { matchCount = matchCount + 1; }
                            else if (reportTextBox.Name == expected[StateHolder.AccessVersion][13].ToString()) { matchCount = matchCount + 1; }
                            else if (reportTextBox.Name == expected[StateHolder.AccessVersion][14].ToString()) { matchCount = matchCount + 1; }
                            else if (reportTextBox.Name == expected[StateHolder.AccessVersion][15].ToString()) { matchCount = matchCount + 1; }
                            else if (reportTextBox.Name == expected[StateHolder.AccessVersion][16].ToString()) { matchCount = matchCount + 1; }
                        }
                        else
                        {
                            Microsoft.Office.Interop.Access.LabelClass reportLabel = reportControl as Microsoft.Office.Interop.Access.LabelClass;
                            if (reportLabel != null)
                            {
                                if (reportLabel.Caption == expected[StateHolder.AccessVersion][3].ToString()) { otherCount = otherCount - 1; }
                                else if (reportLabel.Caption == expected[StateHolder.AccessVersion][1].ToString()) { otherCount = otherCount - 1; }
                            }
                        }
                    }
                }
                catch { }
                try
                {
                    // The first group-header control must be text box [3] at the origin, within
                    // 100 units of 8600 wide and 1200 high, with font size 26. Passing raises both
                    // counters.
                    Microsoft.Office.Interop.Access.TextBoxClass headerTextBox = (Microsoft.Office.Interop.Access.TextBoxClass)report.get_Section(5).Controls[0];
                    if (headerTextBox.Name == expected[StateHolder.AccessVersion][3].ToString())
                        if (headerTextBox.Left == 0 && headerTextBox.Top == 0)
                            if (Math.Abs(headerTextBox.Width - 8600) < 100)
                                if (headerTextBox.FontSize == 26)
                                    if (Math.Abs(headerTextBox.Height - 1200) < 100) { otherCount++; matchCount++; }
                }
                catch { }
                // otherCount rises only through the header check, so it reaches 1 only when the
                // header check passed and the detail section holds none of the [3] or [1]
                // controls. A single leftover [1] label gives 0.
                if (otherCount == 1) { score = score + 1; Diagnostics2.FindingRecorder.Record(taskIndex, 25, true); }
                // The most the counters allow is 9: one for the report properties, seven detail
                // text boxes and one header box. Eight therefore tolerates one miss.
                if (matchCount >= 8) { score = score + 1; Diagnostics2.FindingRecorder.Record(taskIndex, 23, true); }
                try
                {
                    // The report picture is compared with a decoded value for finding 27.
                    if (report.Picture == StringTable.Decode(115618)) { score = score + 1; Diagnostics2.FindingRecorder.Record(taskIndex, 27, true); }
                }
                catch { }
            }
            // Report gets the score and its text form. When it returns true, the method returns
            // the score stored in DynamicBinder.Entries at StateHolder.ResultIndex instead of the
            // local total.
            if (ResultReporter.Report(taskIndex, score, score.ToString())) { score = DynamicBinder.Entries[StateHolder.ResultIndex].Score; return score; }
            return score;
        }
    }
}
