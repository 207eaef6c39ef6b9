/*
 * Grades one Access database project for the current result entry by scoring each task 0 or 1 and
 * storing the count of passed tasks as the project grade. It first spends up to five seconds
 * searching the databases open in an attached Access instance for one whose lowercased name
 * contains an expected prefix plus the project number. Instances that hold no match are quit and
 * replaced. If nothing matches, it starts a fresh Access instance and opens the project file from
 * the shared database folder, if that file exists. Version-specific settings then drive each
 * task's inspection of tables, queries, forms, reports and files.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Microsoft.Office.Interop.Access;

namespace Validation
{
    internal partial class ExcelGrader
    {
        /// <summary>
        /// projectNumber is one-based: project 1 maps to switch case 0 and to Projects[0] of the
        /// result entry at StateHolder.ResultIndex. A number outside 1 to 6 matches no case, so no
        /// grade is written. The method always returns 0. Its outcome lives only in the grades it
        /// sets on the shared entry and in the AccessApplication field, which it may replace.
        /// </summary>
        private int GradeExam16512(int mode, int projectNumber)
        {
            // Both variables are declared outside the loop so that a match found inside it
            // survives the loop. If database is still null at the end, no usable database was
            // found, and every task check below is skipped.
            Microsoft.Office.Interop.Access.Dao.Databases databases = null;
            Microsoft.Office.Interop.Access.Dao.Database database = null;
            // Passing the field by ref lets AttachAccess set AccessApplication itself. The search
            // loop runs only while that field is non-null.
            AttachAccess(ref AccessApplication);

            // The stopwatch caps the search at 5000 ms in total. Exceptions inside a pass are
            // swallowed, so a failing instance is retried until the time runs out instead of
            // ending the method.
            var stopwatch = new Stopwatch();
            stopwatch.Start();
            while (AccessApplication != null && stopwatch.ElapsedMilliseconds < 5000)
            {
                try
                {
                    // Only workspace 0 of the engine is searched, so databases opened in any other
                    // workspace are never considered.
                    var workspaces = AccessApplication.DBEngine.Workspaces;
                    Microsoft.Office.Interop.Access.Dao.Workspace workspace = workspaces[0];
                    databases = workspace.Databases;
                    // database is reset at the start of each pass so that a match from an earlier
                    // instance, since quit, is not carried forward.
                    database = null;
                    if (databases != null)
                    {
                        if (databases.Count > 0)
                        {
                            // The enumerator yields plain objects, so each one is cast with as. A
                            // null cast result throws on Name, the outer catch swallows it, and
                            // the whole pass is retried with the same instance.
                            var enumerator = databases.GetEnumerator();
                            while (enumerator.MoveNext())
                            {
                                // The candidate name is lowercased before the Contains test, while
                                // the expected text is used exactly as decoded.
                                var candidate = enumerator.Current as Microsoft.Office.Interop.Access.Dao.Database;
                                var candidateName = candidate.Name.ToLower();
                                // For project 3 the wanted text is the decoded prefix followed by
                                // "3". A match anywhere in the full database name is enough.
                                var wantedName = StringTable.Decode(732057) + projectNumber.ToString();
                                if (candidateName.Contains(wantedName))
                                {
                                    database = candidate;
                                    break;
                                }
                            }
                            // Leaving the while loop here keeps the matching instance attached.
                            // Without this break, the code below would quit the instance that
                            // holds the wanted database.
                            if (database != null)
                                break;
                        }
                    }
                    if (database == null)
                    {
                        // No match in this instance. Quitting with acQuitSaveAll saves open
                        // objects before closing, and the field is cleared so
                        // AttachAccess starts from null on the next pass.
                        AccessApplication.Quit(AcQuitOption.acQuitSaveAll);
                        AccessApplication = null;
                        // After the field is cleared, AttachAccess may supply a different instance
                        // for the next pass. If it leaves the field null, the while condition
                        // fails and the fallback below runs.
                        AttachAccess(ref AccessApplication);
                    }
                }
                catch
                {
                }
            }

            // This fallback runs when the search found nothing. A maintenance command runs first,
            // then a new Access application is created from its ProgID. Type.GetTypeFromProgID
            // with throwOnError set to true throws for an unknown ProgID, and these lines are
            // outside any try.
            if (database == null)
            {
                MaintenanceRunner.RunCommand(StringTable.Decode(114134));
                var applicationType = Type.GetTypeFromProgID(StringTable.Decode(227817), true);
                var applicationInstance = Activator.CreateInstance(applicationType);
                // The new instance replaces the shared AccessApplication field, so every later
                // check in this method uses it.
                AccessApplication = (Microsoft.Office.Interop.Access.Application)applicationInstance;

                try
                {
                    // The path is built from the shared database folder, a decoded segment, the
                    // project number and a second decoded segment. The file name is appended next.
                    var databasePath = StateHolder.DatabasePath + StringTable.Decode(732088) + projectNumber.ToString() + StringTable.Decode(33990);

                    // A non-empty file name stored on the result entry wins. An empty one falls
                    // back to a default name made of a decoded stem and the project number. Both
                    // forms end with the same decoded extension.
                    if (DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Filename != "")
                    {
                        databasePath = databasePath
                            + DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Filename
                            + StringTable.Decode(115531);
                    }
                    else
                        databasePath = databasePath
                            + StringTable.Decode(36430)
                            + projectNumber.ToString()
                            + StringTable.Decode(115531);

                    // A missing file leaves database null. Every case then skips its task checks,
                    // and case 0 also leaves the project grade untouched.
                    if (File.Exists(databasePath))
                    {
                        OpenDatabase(databasePath, "");
                        // CurrentDb is read after OpenDatabase so that database refers to the file
                        // just opened in this instance. Any exception while opening is swallowed
                        // and leaves database null.
                        database = AccessApplication.CurrentDb();
                    }
                }
                catch
                {
                }
            }

            // settings maps an Access version key to an object array of object names and expected
            // values. Each case builds its own dictionary and indexes it with
            // StateHolder.AccessVersion, so the same checks run against version-specific names.
            Dictionary<string, object[]> settings = null;

            // Cases 0 to 5 grade projects 1 to 6. Each task is set to 0 before its check and
            // raised to 1 only when every condition holds, so an exception caught inside a task's
            // try leaves that task at 0.
            switch (projectNumber - 1)
            {
                case 0:
                {
                    settings = new Dictionary<string, object[]>();
                    // This version key maps to a one-element array holding an empty string, so any
                    // index above 0 throws for it. Checks that sit in a try then end at 0.
                    settings.Add(StringTable.Decode(1986), new object[] { "" });
                    // Entries are read by position: index 0 is the table name used by tasks 2 and
                    // 3, and index 5 is the query name for task 4. Reordering an array changes
                    // which check reads which value.
                    settings.Add(StringTable.Decode(36425), new object[] { StringTable.Decode(732135), StringTable.Decode(732148), StringTable.Decode(47747), StringTable.Decode(747776), StringTable.Decode(140199), StringTable.Decode(747797), StringTable.Decode(747824), StringTable.Decode(747845), StringTable.Decode(747878), StringTable.Decode(747909) });
                    settings.Add(StringTable.Decode(17179), new object[] { StringTable.Decode(115459), StringTable.Decode(732285), StringTable.Decode(47747), StringTable.Decode(747936), StringTable.Decode(140246), StringTable.Decode(747959), StringTable.Decode(747984), StringTable.Decode(748015), StringTable.Decode(748046), StringTable.Decode(748079) });

                    if (database != null)
                    {
                        // In this case the project entry is fetched only when a database was
                        // found. Without one, neither the task grades nor the project grade are
                        // touched.
                        var project = DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1];

                        // Task 1
                        project.Tasks[0].Grade = 0;
                        // Task 1 passes only when the project has no reports at all. A single
                        // report leaves it at 0.
                        int reportCount = AccessApplication.CurrentProject.AllReports.Count;
                        if (reportCount == 0)
                        {
                            project.Tasks[0].Grade = 1;
                        }

                        // Task 2
                        Microsoft.Office.Interop.Access.Dao.TableDef table = null;
                        project.Tasks[1].Grade = 0;
                        try
                        {
                            var tableDefs = AccessApplication.CurrentDb().TableDefs;
                            // Kept inside try so a missing table, field or property leaves task 2
                            // at 0 instead of throwing.
                            table = tableDefs[settings[StateHolder.AccessVersion][0]];

                            if (table != null)
                            {
                                var fields = table.Fields;
                                var field = fields[settings[StateHolder.AccessVersion][1]];
                                // The field must be Required, and the named property must equal the
                                // version's settings entry 3.
                                if (field.Required)
                                {
                                    var property = field.Properties[settings[StateHolder.AccessVersion][2]];
                                    // The property value is compared by its ToString text, so a
                                    // non-string value passes when its text form equals entry 3. A
                                    // null Value throws here and the catch turns it into 0.
                                    var propertyValue = property.Value.ToString();
                                    if (propertyValue == settings[StateHolder.AccessVersion][3].ToString())
                                    {
                                        project.Tasks[1].Grade = 1;
                                    }
                                }
                            }
                        }
                        catch
                        {
                        }

                        // Task 3
                        project.Tasks[2].Grade = 0;
                        try
                        {
                            var doCmd = AccessApplication.DoCmd;
                            // Task 3 opens the table from entry 0 in datasheet view so that
                            // Screen.ActiveDatasheet refers to it. The control named by entry 4 is
                            // then looked up on that datasheet.
                            doCmd.OpenTable(settings[StateHolder.AccessVersion][0], AcView.acViewNormal, AcOpenDataMode.acEdit);
                            var datasheet = AccessApplication.Screen.ActiveDatasheet;
                            // The as cast yields null for anything that is not a Control. Reading
                            // Properties on null throws into the catch, so that case also scores
                            // 0.
                            var control = datasheet.Controls[settings[StateHolder.AccessVersion][4]] as Microsoft.Office.Interop.Access.Control;
                            var properties = control.Properties;
                            // The property is read through DynamicCallSites.GetPropertyValue, and
                            // its text must equal a decoded value exactly.
                            if (DynamicCallSites.GetPropertyValue(properties, StringTable.Decode(115890)).ToString() == StringTable.Decode(16461))
                            {
                                project.Tasks[2].Grade = 1;
                            }
                        }
                        catch
                        {
                        }

                        // Task 4
                        project.Tasks[3].Grade = 0;
                        try
                        {
                            // Task 4 takes the trimmed SQL of the query named by entry 5. It
                            // splits that SQL on five decoded separators and drops empty pieces,
                            // so the parts are whatever lies between separators, in the order the
                            // separators occur.
                            var sql = AccessApplication.CurrentDb().QueryDefs[settings[StateHolder.AccessVersion][5]].SQL.Trim();
                            var separators = new string[] { StringTable.Decode(176602), StringTable.Decode(732437), StringTable.Decode(748108), StringTable.Decode(121138), StringTable.Decode(748121) };
                            var parts = sql.Split(separators, StringSplitOptions.RemoveEmptyEntries);

                            // parts[0] must contain entries 6, 7 and 8. parts[2], with two decoded
                            // substrings removed and then trimmed, must equal entry 9 exactly.
                            // parts[3] must again contain entry 6. Fewer than four parts throws on
                            // indexing and scores 0.
                            if (
                                parts[0].Contains(settings[StateHolder.AccessVersion][6].ToString())
                                &&
                                parts[0].Contains(settings[StateHolder.AccessVersion][7].ToString())
                                &&
                                parts[0].Contains(settings[StateHolder.AccessVersion][8].ToString())
                                &&
                                parts[2].Replace(StringTable.Decode(16022), "").Replace(StringTable.Decode(16030), "").Trim().Equals(settings[StateHolder.AccessVersion][9].ToString())
                                &&
                                parts[3].Contains(settings[StateHolder.AccessVersion][6].ToString())
                            )
                            {
                                project.Tasks[3].Grade = 1;
                            }
                        }
                        catch
                        {
                        }

                        // Task 5
                        project.Tasks[4].Grade = 0;
                        try
                        {
                            // Task 5 looks for a copy of the opened database whose name embeds the
                            // current time, formatted with a decoded pattern, just before the
                            // decoded extension.
                            var timestamp = DateTime.Now.ToString(StringTable.Decode(132996));
                            // The expected path comes from database.Name. The extension text is
                            // replaced by a decoded marker, the timestamp and the extension again,
                            // and then a second decoded substring is swapped for another. Replace
                            // acts on every occurrence, so the extension text appearing elsewhere
                            // in the path would also gain the timestamp.
                            var backupPath = database.Name
                                .Replace(StringTable.Decode(115531), StringTable.Decode(133017) + timestamp + StringTable.Decode(115531))
                                .Replace(StringTable.Decode(748138), StringTable.Decode(33990));

                            // The name is rebuilt from DateTime.Now rather than searched for on
                            // disk, so the result depends on the clock at grading time.
                            if (File.Exists(backupPath))
                            {
                                project.Tasks[4].Grade = 1;
                            }
                        }
                        catch
                        {
                        }

                        // Final grade
                        project.Grade = 0;
                        // Every entry of Tasks with a positive grade counts, including entries
                        // this case never reset. Task grades 1, 0, 1, 1, 0 give a project grade of
                        // 3.
                        foreach (var task in project.Tasks)
                        {
                            if (task.Grade > 0)
                            {
                                project.Grade = project.Grade + 1;
                            }
                        }
                    }
                    break;
                }

                case 1:
                {
                    settings = new Dictionary<string, object[]>();
                    settings.Add(StringTable.Decode(1986), new object[] { "" });
                    // These arrays mix strings with a boxed int at index 1, which task 1 unboxes
                    // with an int cast. Index 0 names the report, index 11 the form, and index 6,
                    // once a decoded substring is removed, gives the table name for task 5.
                    settings.Add(StringTable.Decode(36425), new object[] { StringTable.Decode(748175), 1440, StringTable.Decode(748202), StringTable.Decode(748231), StringTable.Decode(748260), StringTable.Decode(748273), StringTable.Decode(748288), StringTable.Decode(748309), StringTable.Decode(748469), StringTable.Decode(748629), StringTable.Decode(748662), StringTable.Decode(748175), StringTable.Decode(38015) });
                    settings.Add(StringTable.Decode(17179), new object[] { StringTable.Decode(748701), 1440, StringTable.Decode(748728), StringTable.Decode(748751), StringTable.Decode(748780), StringTable.Decode(748799), StringTable.Decode(748812), StringTable.Decode(748827), StringTable.Decode(749007), StringTable.Decode(749187), StringTable.Decode(749230), StringTable.Decode(748701), StringTable.Decode(38026) });

                    // Unlike case 0, the project is fetched outside the database check. The final
                    // count below therefore runs even when no database was opened, using whatever
                    // task grades were already stored.
                    var project = DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1];

                    if (database != null)
                    {
                        // Task 1
                        project.Tasks[0].Grade = 0;
                        try
                        {
                            var doCmd = AccessApplication.DoCmd;
                            // Task 1 opens the report named by entry 0 in design view. Task 2
                            // reads that same report from the open Reports collection and closes
                            // it, so task 2 depends on this open succeeding.
                            doCmd.OpenReport(settings[StateHolder.AccessVersion][0], AcView.acViewDesign);
                            var report = AccessApplication.Reports[settings[StateHolder.AccessVersion][0]];
                            // Section 1 is scanned for the first Image whose name contains a
                            // decoded fragment and whose Picture equals a decoded value. The loop
                            // stops at that image whether or not it passes.
                            var controls = report.Section[1].Controls;
                            foreach (var item in controls)
                            {
                                var image = item as Microsoft.Office.Interop.Access.Image;
                                if (image != null)
                                {
                                    if (image.Name.Contains(StringTable.Decode(134627)))
                                    {
                                        if (image.Picture == StringTable.Decode(749279))
                                        {
                                            // The image must sit at the top-left corner, be
                                            // square, and have a height within 50 of entry 1. With
                                            // entry 1 at 1440, a height of 1420 passes (difference
                                            // 20) and 1500 fails (difference 60).
                                            if (image.Left == 0 && image.Top == 0 && image.Width == image.Height && Math.Abs(image.Height - (int)settings[StateHolder.AccessVersion][1]) < 50)
                                            {
                                                project.Tasks[0].Grade = 1;
                                            }

                                            break;
                                        }
                                    }
                                }
                            }
                        }
                        catch
                        {
                        }

                        // Task 2
                        project.Tasks[1].Grade = 0;
                        try
                        {
                            var report = AccessApplication.Reports[settings[StateHolder.AccessVersion][0]];
                            // Only the first TextBox in section 6 is judged, because the break
                            // follows the first successful cast regardless of the result.
                            var controls = report.Section[6].Controls;
                            foreach (var item in controls)
                            {
                                var textBox = item as Microsoft.Office.Interop.Access.TextBox;
                                if (textBox != null)
                                {
                                    // The ControlSource is lowercased and two decoded substrings
                                    // are removed before it is compared with entry 2. The expected
                                    // value must therefore be stored in that normalised form.
                                    if (textBox.ControlSource.ToLower().Replace(StringTable.Decode(38083), "").Replace(StringTable.Decode(38086), "") == settings[StateHolder.AccessVersion][2].ToString())
                                    {
                                        project.Tasks[1].Grade = 1;
                                    }
                                    break;
                                }
                            }
                            // Close report
                            AccessApplication.DoCmd.Close(AcObjectType.acReport, settings[StateHolder.AccessVersion][0], AcCloseSave.acSavePrompt);
                        }
                        catch
                        {
                        }

                        // Task 3
                        project.Tasks[2].Grade = 0;
                        try
                        {
                            // Task 3 strips five decoded substrings and entries 4, 5 and 6 from
                            // the query SQL before splitting it into lines. The comparisons below
                            // see the text without those parts.
                            var sql = AccessApplication.CurrentDb().QueryDefs[settings[StateHolder.AccessVersion][3]].SQL;
                            sql = sql.Replace(StringTable.Decode(20656), "");
                            sql = sql.Replace(StringTable.Decode(38083), "");
                            sql = sql.Replace(StringTable.Decode(38086), "");
                            sql = sql.Replace(StringTable.Decode(16022), "");
                            sql = sql.Replace(StringTable.Decode(16030), "");
                            sql = sql.Replace(settings[StateHolder.AccessVersion][4].ToString(), "");
                            sql = sql.Replace(settings[StateHolder.AccessVersion][5].ToString(), "");
                            sql = sql.Replace(settings[StateHolder.AccessVersion][6].ToString(), "");
                            var lineSeparators = new string[] { Environment.NewLine };
                            var lines = sql.Split(lineSeparators, StringSplitOptions.RemoveEmptyEntries);
                            if (lines[0].Trim().Equals(settings[StateHolder.AccessVersion][7].ToString()) || lines[0].Trim().Equals(settings[StateHolder.AccessVersion][8].ToString()))
                            {
                                if (lines[2].Trim().Equals(settings[StateHolder.AccessVersion][9].ToString()) || lines[2].Trim().Equals(settings[StateHolder.AccessVersion][10].ToString()))
                                {
                                    project.Tasks[2].Grade = 1;
                                }
                            }
                        }
                        catch
                        {
                        }

                        // Task 4
                        project.Tasks[3].Grade = 0;
                        try
                        {
                            var doCmd = AccessApplication.DoCmd;
                            // Task 4 opens the form named by entry 11 in design view, then reads
                            // Forms[0]. That is this form only when no other form is already open.
                            doCmd.OpenForm(settings[StateHolder.AccessVersion][11], AcFormView.acDesign);
                            var form = AccessApplication.Forms[0];
                            // A rowTop of -1 means no TextBox has been seen yet, and the first
                            // TextBox sets it. The scan stops at the first TextBox whose Top
                            // differs, so only the leading run of text boxes sharing one Top is
                            // measured, in the order the collection yields them.
                            int rowTop = -1;
                            int rowBottom = 0;
                            foreach (var item in form.Section[0].Controls)
                            {
                                var textBox = item as Microsoft.Office.Interop.Access.TextBox;
                                if (textBox != null)
                                {
                                    if (rowTop == -1)
                                        rowTop = textBox.Top;
                                    if (textBox.Top != rowTop)
                                        break;
                                    // rowBottom keeps the lowest bottom edge in that row. With Top
                                    // 100 and heights 300 and 350, it ends at 450.
                                    if (rowBottom < rowTop + textBox.Height)
                                        rowBottom = rowTop + textBox.Height;
                                }
                            }
                            if (rowBottom > 0)
                            {
                                // The section height must be within 5 of that edge: with rowBottom
                                // 450, heights 446 to 454 pass. If no text box was found,
                                // rowBottom stays 0 and the task scores 0.
                                if (Math.Abs(form.Section[0].Height - rowBottom) < 5)
                                {
                                    project.Tasks[3].Grade = 1;
                                }
                            }
                            AccessApplication.DoCmd.Close(AcObjectType.acForm, settings[StateHolder.AccessVersion][11], AcCloseSave.acSavePrompt);
                        }
                        catch
                        {
                        }

                        // Task 5
                        project.Tasks[4].Grade = 0;
                        try
                        {
                            // Task 5 derives the table name from entry 6 by removing a decoded
                            // substring. It then reads the field named by entry 12 from that
                            // table, and the task passes only when the field's Type equals 12.
                            var tableName = settings[StateHolder.AccessVersion][6].ToString().Replace(StringTable.Decode(1005), "");
                            var field = AccessApplication.CurrentDb().TableDefs[tableName].Fields[settings[StateHolder.AccessVersion][12]];
                            if (field.Type == 12)
                            {
                                project.Tasks[4].Grade = 1;
                            }
                        }
                        catch
                        {
                        }
                    }

                    // Final grade
                    project.Grade = 0;
                    foreach (var task in project.Tasks)
                    {
                        if (task.Grade > 0)
                        {
                            project.Grade = project.Grade + 1;
                        }
                    }
                    break;
                }

                case 2:
                {
                    settings = new Dictionary<string, object[]>();
                    settings.Add(StringTable.Decode(1986), new object[] { "" });
                    // Index 0 names the table whose definition tasks 1 and 2 share. Index 1 is a
                    // boxed int used as the minimum record count.
                    settings.Add(StringTable.Decode(36425), new object[] { StringTable.Decode(733649), 6132, StringTable.Decode(749302), StringTable.Decode(733636), StringTable.Decode(749333), StringTable.Decode(423101), StringTable.Decode(749356), StringTable.Decode(749486), StringTable.Decode(749616), StringTable.Decode(749302), StringTable.Decode(749655) });
                    settings.Add(StringTable.Decode(17179), new object[] { StringTable.Decode(141882), 6132, StringTable.Decode(141905), StringTable.Decode(145635), StringTable.Decode(733674), StringTable.Decode(749674), StringTable.Decode(749697), StringTable.Decode(749810), StringTable.Decode(749917), StringTable.Decode(141905), StringTable.Decode(733724) });

                    // As in the other cases after the first, the project is fetched outside the
                    // database check, so the project grade is recounted even without a database.
                    var project = DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1];

                    if (database != null)
                    {
                        Microsoft.Office.Interop.Access.Dao.TableDef table = null;
                        // The table lookup has its own try so that tasks 1 and 2 can test for null
                        // instead. Those two checks themselves run outside any try.
                        try
                        {
                            table = AccessApplication.CurrentDb().TableDefs[settings[StateHolder.AccessVersion][0]];
                        }
                        catch
                        {
                        }

                        // Task 1
                        project.Tasks[0].Grade = 0;
                        if (table != null)
                        {
                            // RecordCount must be at least entry 1, that is 6132 rows or more. The
                            // int cast requires that entry to be a boxed int.
                            if (table.RecordCount >= (int)settings[StateHolder.AccessVersion][1])
                            {
                                project.Tasks[0].Grade = 1;
                            }
                        }

                        // Task 2
                        project.Tasks[1].Grade = 0;
                        if (table != null)
                        {
                            var doCmd = AccessApplication.DoCmd;
                            var tableName = table.Name;
                            // Opening the table in datasheet view makes it the active datasheet,
                            // whose saved sort is read next.
                            doCmd.OpenTable(tableName, AcView.acViewNormal, AcOpenDataMode.acEdit);
                            var orderBy = AccessApplication.Screen.ActiveDatasheet.OrderBy;
                            orderBy = orderBy.Replace(StringTable.Decode(38083), "");
                            orderBy = orderBy.Replace(StringTable.Decode(38086), "");

                            // The expected sort text is entry 0, a decoded separator and entry 2.
                            // It is compared with OrderBy after two decoded substrings are removed
                            // from OrderBy, and OrderByOnLoad must also be set.
                            var expectedOrder = settings[StateHolder.AccessVersion][0].ToString() + StringTable.Decode(1005) + settings[StateHolder.AccessVersion][2].ToString();
                            if (orderBy == expectedOrder)
                            {
                                if (AccessApplication.Screen.ActiveDatasheet.OrderByOnLoad)
                                {
                                    project.Tasks[1].Grade = 1;
                                }
                            }

                            // The datasheet is closed with acSaveNo, so this check writes nothing
                            // back to the file.
                            AccessApplication.DoCmd.Close(AcObjectType.acTable, table.Name, AcCloseSave.acSaveNo);
                        }

                        // Task 3
                        project.Tasks[2].Grade = 0;
                        // Task 3 stops at the first relation where table entry 3 links to foreign
                        // table entry 0 on field entry 4 at both ends and Attributes equals
                        // 33554432. Only the first field pair of each relation is compared.
                        var relations = AccessApplication.CurrentDb().Relations;
                        foreach (var item in relations)
                        {
                            var relation = (Microsoft.Office.Interop.Access.Dao.Relation)item;
                            // The try is per relation, so a relation that throws, for example one
                            // with no fields, is skipped and the scan continues.
                            try
                            {
                                if (
                                    relation.ForeignTable == settings[StateHolder.AccessVersion][0].ToString()
                                    &&
                                    relation.Table == settings[StateHolder.AccessVersion][3].ToString()
                                    &&
                                    relation.Fields[0].Name == settings[StateHolder.AccessVersion][4].ToString()
                                    &&
                                    relation.Fields[0].ForeignName == settings[StateHolder.AccessVersion][4].ToString()
                                    &&
                                    relation.Attributes == 33554432
                                )
                                {
                                    project.Tasks[2].Grade = 1;
                                    break;
                                }
                            }
                            catch
                            {
                            }
                        }

                        // Task 4
                        project.Tasks[3].Grade = 0;
                        try
                        {
                            var sql = AccessApplication.CurrentDb().QueryDefs[settings[StateHolder.AccessVersion][5]].SQL;
                            sql = sql.Replace(StringTable.Decode(38083), "");
                            sql = sql.Replace(StringTable.Decode(38086), "");
                            sql = sql.Replace(settings[StateHolder.AccessVersion][0].ToString() + StringTable.Decode(1005), "");
                            sql = sql.Replace(settings[StateHolder.AccessVersion][3].ToString() + StringTable.Decode(1005), "");
                            var lineSeparators = new string[] { Environment.NewLine };
                            var lines = sql.Split(lineSeparators, StringSplitOptions.RemoveEmptyEntries);
                            if (lines[1].Trim().Equals(settings[StateHolder.AccessVersion][7].ToString()))
                            {
                                if (lines[2].Trim().Equals(settings[StateHolder.AccessVersion][8].ToString()))
                                {
                                    if (lines[0].Trim().Equals(settings[StateHolder.AccessVersion][6].ToString()))
                                    {
                                        project.Tasks[3].Grade = 1;
                                    }
                                }
                            }
                        }
                        catch
                        {
                        }

                        // Task 5
                        project.Tasks[4].Grade = 0;
                        try
                        {
                            var doCmd = AccessApplication.DoCmd;
                            doCmd.OpenForm(settings[StateHolder.AccessVersion][0], AcFormView.acDesign);
                            var form = AccessApplication.Forms[0];
                            // Task 5 first requires the text box named by entry 9 to have a
                            // decoded default value. A missing control or one that is not a
                            // TextBox makes the cast null, the access throws, and the task scores
                            // 0.
                            var defaultValue = (form.Controls[settings[StateHolder.AccessVersion][9]] as Microsoft.Office.Interop.Access.TextBox).DefaultValue;

                            if (defaultValue == StringTable.Decode(206959))
                            {
                                // Only the first ComboBox in section 0 is examined. The break
                                // after its checks ends the scan whatever the outcome.
                                foreach (var item in form.Section[0].Controls)
                                {
                                    var comboBox = item as Microsoft.Office.Interop.Access.ComboBox;
                                    if (comboBox != null)
                                    {
                                        if (comboBox.ControlSource == settings[StateHolder.AccessVersion][4].ToString())
                                        {
                                            if (comboBox.LimitToList)
                                            {
                                                if (comboBox.ColumnCount == 2)
                                                {
                                                    // The combo box must meet all of these: bound to
                                                    // entry 4, LimitToList set, two columns, and column
                                                    // widths that start or end with one of two decoded
                                                    // values. Its row source must also end with a
                                                    // decoded prefix, entry 3 and a decoded suffix.
                                                    if (comboBox.ColumnWidths.StartsWith(StringTable.Decode(45145)) || comboBox.ColumnWidths.EndsWith(StringTable.Decode(45173)))
                                                    {
                                                        if (comboBox.RowSource.Trim().EndsWith(StringTable.Decode(732437) + settings[StateHolder.AccessVersion][3].ToString() + StringTable.Decode(20218)))
                                                        {
                                                            project.Tasks[4].Grade = 1;
                                                        }
                                                    }
                                                }
                                            }
                                        }

                                        break;
                                    }
                                }
                            }

                            AccessApplication.DoCmd.Close(AcObjectType.acForm, settings[StateHolder.AccessVersion][0], AcCloseSave.acSavePrompt);
                        }
                        catch
                        {
                        }

                        // Task 6
                        project.Tasks[5].Grade = 0;
                        try
                        {
                            var doCmd = AccessApplication.DoCmd;
                            // Task 6 uses whichever report is first in AllReports rather than a
                            // named one. It opens that report in design view and reads it back as
                            // Reports[0].
                            var firstReport = AccessApplication.CurrentProject.AllReports[0];

                            doCmd.OpenReport(firstReport.Name, AcView.acViewDesign);
                            var report = AccessApplication.Reports[0];
                            // The report must have exactly 11 controls, OrderByOnLoad set, and no
                            // controls in section 5. A report with 10 or 12 controls scores 0.
                            if (report.Controls.Count == 11)
                            {
                                if (report.OrderByOnLoad)
                                {
                                    var sectionControls = report.Section[5].Controls;
                                    if (sectionControls.Count == 0)
                                    {
                                        project.Tasks[5].Grade = 1;
                                    }
                                }
                            }

                            // The close looks up AllReports[0] again, the same report that was
                            // opened above.
                            AccessApplication.DoCmd.Close(AcObjectType.acReport, AccessApplication.CurrentProject.AllReports[0].Name, AcCloseSave.acSavePrompt);
                        }
                        catch
                        {
                        }
                    }

                    // Final grade
                    project.Grade = 0;
                    // The project grade is recounted from all stored task grades. Task grades 1,
                    // 1, 0, 1, 1, 0 give 4.
                    foreach (var task in project.Tasks)
                    {
                        if (task.Grade > 0)
                        {
                            project.Grade = project.Grade + 1;
                        }
                    }
                    break;
                }

                case 3:
                {
                    settings = new Dictionary<string, object[]>();
                    settings.Add(StringTable.Decode(1986), new object[] { "" });
                    // Entries in use: 0 is a table, 1 and 2 are field names read from result
                    // records, 3 is the text to consume, 4 a query, 5 its expected line, 6 a form,
                    // 7 a report, 8 a control source or caption, and 9 a linked file name. Task 5
                    // tests table names against the whole array, so any entry can count there.
                    settings.Add(StringTable.Decode(36425), new object[] { StringTable.Decode(38319), StringTable.Decode(116109), StringTable.Decode(71182), StringTable.Decode(749948), StringTable.Decode(749995), StringTable.Decode(750022), StringTable.Decode(733875), StringTable.Decode(750083), StringTable.Decode(118354), StringTable.Decode(750118), StringTable.Decode(37875), StringTable.Decode(38243) });
                    settings.Add(StringTable.Decode(17179), new object[] { StringTable.Decode(38407), StringTable.Decode(201006), StringTable.Decode(71334), StringTable.Decode(749948), StringTable.Decode(750137), StringTable.Decode(750162), StringTable.Decode(38277), StringTable.Decode(750235), StringTable.Decode(750272), StringTable.Decode(750299), StringTable.Decode(714692), StringTable.Decode(38277) });

                    var project = DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1];

                    if (database != null)
                    {
                        // This connection serves task 1. matches is shared by tasks 4 and 5, and
                        // each resets it before counting.
                        var connection = AccessApplication.CurrentProject.Connection;
                        int matches = 0;

                        // Task 1
                        project.Tasks[0].Grade = 0;
                        try
                        {
                            bool keyFieldMissing = false;
                            object recordsAffected;
                            // Task 1 runs a command made of a decoded prefix and the table named
                            // by entry 0, then walks the resulting records.
                            var records = connection.Execute(
                                StringTable.Decode(100697) + settings[StateHolder.AccessVersion][0].ToString()
                                , out recordsAffected
                                , -1
                            );

                            // remaining starts as entry 3. For each four-field record whose first
                            // value is one of five decoded kinds, the value of field entry 2 is
                            // removed when remaining starts with it. Replace drops every
                            // occurrence, so remaining "ABAB" with part "AB" becomes empty at
                            // once.
                            string remaining = settings[StateHolder.AccessVersion][3].ToString();
                            while (!records.EOF)
                            {
                                if (records.Fields.Count == 4)
                                {
                                    var kind = records.Fields[0].Value.ToString();
                                    if (kind == StringTable.Decode(38012)
                                        || kind == StringTable.Decode(37978)
                                        || kind == StringTable.Decode(38577)
                                        || kind == StringTable.Decode(70787)
                                        || kind == StringTable.Decode(192754))
                                    {
                                        var part = records.Fields[settings[StateHolder.AccessVersion][2]].Value.ToString();
                                        if (remaining.StartsWith(part))
                                        {
                                            remaining = remaining.Replace(part, "");
                                        }
                                    }
                                }

                                // Each record is first stripped, then the field named by entry 1
                                // is read. If the read succeeds, its text replaces remaining and
                                // the loop ends, so the task then passes only when that text
                                // equals "". The first failed read sets keyFieldMissing, and later
                                // records skip the attempt.
                                if (!keyFieldMissing)
                                {
                                    try
                                    {
                                        string keyValue = records.Fields[settings[StateHolder.AccessVersion][1]].Value.ToString();
                                        remaining = keyValue;
                                        break;
                                    }
                                    catch
                                    {
                                        keyFieldMissing = true;
                                    }
                                }

                                records.MoveNext();
                            }
                            // remaining equals "" when every part was consumed, for example "ABC"
                            // with parts "A", "B" and "C" on successive qualifying records.
                            if (remaining == "")
                            {
                                project.Tasks[0].Grade = 1;
                            }
                        }
                        catch
                        {
                        }

                        // Task 2
                        project.Tasks[1].Grade = 0;
                        try
                        {
                            // Task 2 judges only the fourth non-empty line of the query SQL (index
                            // 3), using DynamicCallSites2.SqlMatches against entry 5. Fewer than
                            // four lines throws and scores 0.
                            var sql = AccessApplication.CurrentDb().QueryDefs[settings[StateHolder.AccessVersion][4]].SQL;
                            var lineSeparators = new string[] { Environment.NewLine };
                            var lines = sql.Split(lineSeparators, StringSplitOptions.RemoveEmptyEntries);
                            if (DynamicCallSites2.SqlMatches(lines[3], settings[StateHolder.AccessVersion][5].ToString()))
                            {
                                project.Tasks[1].Grade = 1;
                            }
                        }
                        catch
                        {
                        }

                        // Task 3
                        project.Tasks[2].Grade = 0;
                        try
                        {
                            var doCmd = AccessApplication.DoCmd;
                            doCmd.OpenForm(settings[StateHolder.AccessVersion][6], AcFormView.acDesign);
                            var form = AccessApplication.Forms[0];
                            // Task 3 requires section 1 of the form named by entry 6 to have zero
                            // height and no controls.
                            if (form.Section[1].Height == 0)
                            {
                                if (form.Section[1].Controls.Count == 0)
                                {
                                    project.Tasks[2].Grade = 1;
                                }
                            }

                            AccessApplication.DoCmd.Close(AcObjectType.acForm, settings[StateHolder.AccessVersion][6], AcCloseSave.acSavePrompt);
                        }
                        catch
                        {
                        }

                        // Task 4
                        project.Tasks[3].Grade = 0;
                        try
                        {
                            matches = 0;
                            var doCmd = AccessApplication.DoCmd;
                            // The AllReports lookup by entry 7 throws when no such report exists,
                            // which ends task 4 at 0 before anything is opened.
                            var reportName = AccessApplication.CurrentProject.AllReports[settings[StateHolder.AccessVersion][7]].Name;
                            doCmd.OpenReport(reportName, AcView.acViewDesign);

                            var report = AccessApplication.Reports[settings[StateHolder.AccessVersion][7]];
                            // matches gains one for each page break placed in section 6. It loses
                            // one for each text box whose ControlSource, or label whose Caption,
                            // equals entry 8. A net total of exactly 1 passes: one page break and
                            // no such control, or two page breaks and one matching label.
                            foreach (Microsoft.Office.Interop.Access.Control control in report.Controls)
                            {
                                var pageBreak = control as Microsoft.Office.Interop.Access.PageBreak;
                                if (pageBreak != null)
                                {
                                    if (pageBreak.Section == 6)
                                        matches++;
                                }

                                var textBox = control as Microsoft.Office.Interop.Access.TextBox;
                                if (textBox != null)
                                {
                                    if (textBox.ControlSource == settings[StateHolder.AccessVersion][8].ToString())
                                        matches--;
                                }

                                var label = control as Microsoft.Office.Interop.Access.Label;
                                if (label != null)
                                {
                                    if (label.Caption == settings[StateHolder.AccessVersion][8].ToString())
                                        matches--;
                                }
                            }

                            if (matches == 1)
                            {
                                project.Tasks[3].Grade = 1;
                            }

                            AccessApplication.DoCmd.Close(AcObjectType.acReport, settings[StateHolder.AccessVersion][7], AcCloseSave.acSavePrompt);
                        }
                        catch
                        {
                        }

                        // Task 5
                        project.Tasks[4].Grade = 0;
                        matches = 0;
                        try
                        {
                            // Task 5 requires the linked source file to exist on disk. Its path is
                            // the database folder, a decoded segment, entry 9 and the decoded
                            // extension.
                            var linkedPath = StateHolder.DatabasePath
                                + StringTable.Decode(145648)
                                + settings[StateHolder.AccessVersion][9].ToString()
                                + StringTable.Decode(115531);

                            if (File.Exists(linkedPath))
                            {
                                // Each table whose name equals any entry of the settings array has
                                // its Connect string checked for that same path. Exactly three
                                // such tables must point at it, so two or four score 0.
                                for (int index = 0; index <= AccessApplication.CurrentDb().TableDefs.Count - 1; index++)
                                {
                                    var tableName = AccessApplication.CurrentDb().TableDefs[index].Name;
                                    if (settings[StateHolder.AccessVersion].Contains(tableName))
                                    {
                                        var connect = AccessApplication.CurrentDb().TableDefs[index].Connect.ToString();
                                        var expectedLink = StateHolder.DatabasePath
                                            + StringTable.Decode(145648)
                                            + settings[StateHolder.AccessVersion][9]?.ToString()
                                            + StringTable.Decode(115531);
                                        if (connect.Contains(expectedLink))
                                        {
                                            matches++;
                                        }
                                    }
                                }
                            }

                            if (matches == 3)
                            {
                                project.Tasks[4].Grade = 1;
                            }
                        }
                        catch
                        {
                        }
                    }

                    // Final grade
                    project.Grade = 0;
                    // The project grade is rebuilt from every stored task grade, whether or not a
                    // database was found.
                    foreach (var task in project.Tasks)
                    {
                        if (task.Grade > 0)
                        {
                            project.Grade = project.Grade + 1;
                        }
                    }
                    break;
                }

                case 4:
                {
                    settings = new Dictionary<string, object[]>();
                    settings.Add(StringTable.Decode(1986), new object[] { "" });
                    // Entries 0 and 1 feed task 1's queries. Entries 2 and 3 are the expected
                    // values in task 1 and the name prefixes in task 2, and 4 and 5 are SQL
                    // fragments. Entry 6 is the report and export name, 7 and 8 are forms, and 9
                    // is a query.
                    settings.Add(StringTable.Decode(36425), new object[] { StringTable.Decode(750334), StringTable.Decode(321273), StringTable.Decode(734496), StringTable.Decode(438754), StringTable.Decode(750365), StringTable.Decode(750418), StringTable.Decode(750461), StringTable.Decode(438754), StringTable.Decode(750504), StringTable.Decode(750533) });
                    settings.Add(StringTable.Decode(17179), new object[] { StringTable.Decode(750334), StringTable.Decode(321273), StringTable.Decode(138032), StringTable.Decode(735254), StringTable.Decode(750566), StringTable.Decode(750629), StringTable.Decode(750682), StringTable.Decode(735254), StringTable.Decode(750703), StringTable.Decode(750742) });

                    var project = DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1];

                    if (database != null)
                    {
                        // Task 1
                        project.Tasks[0].Grade = 0;
                        try
                        {
                            object recordsAffected = null;
                            // Task 1 uses AccessConnection and chains three queries, each built
                            // from decoded text and a value read from the previous result.
                            var connection = AccessApplication.CurrentProject.AccessConnection;

                            var records = connection.Execute(
                                StringTable.Decode(114301) + settings[StateHolder.AccessVersion][0]?.ToString() + StringTable.Decode(114455)
                                , out recordsAffected
                                , -1
                            );

                            // The first result's count field must be exactly 1. Only then is a
                            // second query built from entry 1 and a field of that first result.
                            int count = Convert.ToInt32(records.Fields[StringTable.Decode(114482)].Value);

                            if (count == 1)
                            {
                                records = connection.Execute(
                                    string.Concat(
                                        StringTable.Decode(114497)
                                        , settings[StateHolder.AccessVersion][1]?.ToString()
                                        , StringTable.Decode(114633)
                                        , records.Fields[StringTable.Decode(26957)].Value.ToString()
                                        , StringTable.Decode(114678)
                                    )
                                    , out recordsAffected
                                    , -1
                                );

                                // The second result must also report a count of 1. The third query
                                // is then built from a field of this second result, not the first.
                                int relatedCount = Convert.ToInt32(records.Fields[StringTable.Decode(114482)].Value);

                                if (relatedCount == 1)
                                {
                                    records = connection.Execute(
                                        StringTable.Decode(114703)
                                        + records.Fields[StringTable.Decode(26957)].Value.ToString()
                                        + StringTable.Decode(202239)
                                        , out recordsAffected
                                        , -1
                                    );

                                    var firstValue = records.Fields[StringTable.Decode(134116)].Value.ToString();
                                    records.MoveNext();
                                    // The second row is read before the row check. A single-row
                                    // result throws here, is caught, and the task scores 0.
                                    var secondValue = records.Fields[StringTable.Decode(134116)].Value.ToString();
                                    records.MoveNext();
                                    // After two rows are read, EOF must be reached, so the third
                                    // result must hold exactly two rows. Their values must be
                                    // entries 2 and 3, in either order.
                                    if (records.EOF)
                                    {
                                        if ((firstValue == settings[StateHolder.AccessVersion][3].ToString() && secondValue == settings[StateHolder.AccessVersion][2].ToString()) || (firstValue == settings[StateHolder.AccessVersion][2].ToString() && secondValue == settings[StateHolder.AccessVersion][3].ToString()))
                                        {
                                            project.Tasks[0].Grade = 1;
                                        }
                                    }
                                }
                            }
                        }
                        catch
                        {
                        }

                        // Task 2
                        project.Tasks[1].Grade = 0;
                        try
                        {
                            // Task 2 flattens the query SQL into one line after removing two
                            // decoded substrings and the prefixes made from entries 2 and 3. It
                            // then splits on six decoded separators, and parts[0] must contain
                            // entry 4 and parts[3] entry 5.
                            var sql = AccessApplication.CurrentDb().QueryDefs[settings[StateHolder.AccessVersion][9].ToString()].SQL;
                            sql = sql.Trim();
                            sql = sql.Replace(StringTable.Decode(38083), "");
                            sql = sql.Replace(StringTable.Decode(38086), "");
                            sql = sql.Replace(settings[StateHolder.AccessVersion][2].ToString() + StringTable.Decode(1005), "");
                            sql = sql.Replace(settings[StateHolder.AccessVersion][3].ToString() + StringTable.Decode(1005), "");
                            sql = sql.Replace(Environment.NewLine, "");
                            var separators = new string[] { StringTable.Decode(176602), StringTable.Decode(732437), StringTable.Decode(748108), StringTable.Decode(121138), StringTable.Decode(748121), StringTable.Decode(750763) };
                            var parts = sql.Split(separators, StringSplitOptions.RemoveEmptyEntries);

                            if (parts[0].Contains(settings[StateHolder.AccessVersion][4].ToString()) && parts[3].Contains(settings[StateHolder.AccessVersion][5].ToString()))
                            {
                                project.Tasks[1].Grade = 1;
                            }
                        }
                        catch
                        {
                        }

                        // Task 3
                        project.Tasks[2].Grade = 0;

                        // Task 3 looks in the database folder for an export file named from entry
                        // 6 with a decoded extension.
                        if (
                            File.Exists(StateHolder.DatabasePath + StringTable.Decode(80699) + settings[StateHolder.AccessVersion][6].ToString() + StringTable.Decode(315968))
                        )
                        {
                            var exportPath = StateHolder.DatabasePath
                                + StringTable.Decode(80699)
                                + settings[StateHolder.AccessVersion][6].ToString()
                                + StringTable.Decode(315968);
                            var exportText = File.ReadAllText(exportPath);

                            // The text is split on a decoded marker that embeds entry 6, and empty
                            // pieces are dropped. 51 non-empty pieces are required: "x M y M z"
                            // gives 3 pieces for 2 markers, while a marker at the very start or
                            // end adds no piece.
                            if (exportText.Split(new string[] { StringTable.Decode(30171) + settings[StateHolder.AccessVersion][6].ToString() + StringTable.Decode(182540) }, StringSplitOptions.RemoveEmptyEntries).Length == 51)
                            {
                                project.Tasks[2].Grade = 1;
                            }
                        }

                        // Task 4
                        project.Tasks[3].Grade = 0;
                        try
                        {
                            var doCmd = AccessApplication.DoCmd;

                            // The report named by entry 6 is opened in design view. Its section 1
                            // must have back color 15064278, and its first control must be a Label
                            // with a decoded font name.
                            var reportName = AccessApplication.CurrentProject.AllReports[settings[StateHolder.AccessVersion][6]].Name;
                            doCmd.OpenReport(reportName, AcView.acViewDesign);

                            var report = AccessApplication.Reports[settings[StateHolder.AccessVersion][6]];
                            var headerSection = report.Section[1];
                            if (headerSection.BackColor == 15064278)
                            {
                                var firstControl = report.Section[1].Controls[0];
                                // If the first control is not a Label, the as cast yields null and
                                // reading FontName throws, so the task scores 0.
                                if ((firstControl as Microsoft.Office.Interop.Access.Label).FontName == StringTable.Decode(745263))
                                {
                                    project.Tasks[3].Grade = 1;
                                }
                            }

                            AccessApplication.DoCmd.Close(AcObjectType.acReport, settings[StateHolder.AccessVersion][6], AcCloseSave.acSavePrompt);
                        }
                        catch
                        {
                        }

                        // Task 5
                        project.Tasks[4].Grade = 0;
                        try
                        {
                            var doCmd = AccessApplication.DoCmd;
                            doCmd.OpenForm(settings[StateHolder.AccessVersion][7], AcFormView.acDesign);
                            var form = AccessApplication.Forms[0];
                            // Task 5 reads Forms[0] after opening the form named by entry 7. It
                            // needs DefaultView 2 and DatasheetAlternateBackColor 967423.
                            if (form.DefaultView == 2)
                            {
                                if (form.DatasheetAlternateBackColor == 967423)
                                {
                                    project.Tasks[4].Grade = 1;
                                }
                            }
                            AccessApplication.DoCmd.Close(AcObjectType.acForm, settings[StateHolder.AccessVersion][7], AcCloseSave.acSavePrompt);
                        }
                        catch
                        {
                        }

                        // Task 6
                        project.Tasks[5].Grade = 0;
                        try
                        {
                            var doCmd = AccessApplication.DoCmd;
                            doCmd.OpenForm(settings[StateHolder.AccessVersion][8], AcFormView.acDesign);
                            var form = AccessApplication.Forms[0];

                            // The form must have 14 controls in total and 12 of them in section 0,
                            // which leaves 2 in other sections. DefaultView must also be 5.
                            if (form.Controls.Count == 14)
                            {
                                if (form.Section[0].Controls.Count == 12)
                                {
                                    if (form.DefaultView == 5)
                                    {
                                        project.Tasks[5].Grade = 1;
                                    }
                                }
                            }

                            AccessApplication.DoCmd.Close(AcObjectType.acForm, settings[StateHolder.AccessVersion][8], AcCloseSave.acSavePrompt);
                        }
                        catch
                        {
                        }
                    }

                    // Final grade
                    project.Grade = 0;
                    foreach (var task in project.Tasks)
                    {
                        if (task.Grade > 0)
                        {
                            project.Grade = project.Grade + 1;
                        }
                    }
                    break;
                }

                case 5:
                {
                    settings = new Dictionary<string, object[]>();
                    settings.Add(StringTable.Decode(1986), new object[] { "" });
                    // Entries 0 and 1 are the key table and its field. Entries 2 to 5 are the
                    // detail table, two of its fields and an expected value. Entries 6 to 8 are a
                    // query and its two accepted SQL forms, 9 to 12 another query and its
                    // fragments, and 13 the link table and form.
                    settings.Add(StringTable.Decode(36425), new object[] { StringTable.Decode(230423), StringTable.Decode(750776), StringTable.Decode(155593), StringTable.Decode(141556), StringTable.Decode(750789), StringTable.Decode(750806), StringTable.Decode(734615), StringTable.Decode(750827), StringTable.Decode(750916), StringTable.Decode(750987), StringTable.Decode(47460), StringTable.Decode(751020), StringTable.Decode(751073), StringTable.Decode(47443) });
                    settings.Add(StringTable.Decode(17179), new object[] { StringTable.Decode(151609), StringTable.Decode(48231), StringTable.Decode(155635), StringTable.Decode(141577), StringTable.Decode(751126), StringTable.Decode(751145), StringTable.Decode(735275), StringTable.Decode(751168), StringTable.Decode(751259), StringTable.Decode(751332), StringTable.Decode(47536), StringTable.Decode(751365), StringTable.Decode(751428), StringTable.Decode(47519) });

                    var project = DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1];

                    if (database != null)
                    {
                        // Task 1
                        project.Tasks[0].Grade = 0;
                        try
                        {
                            var keyTable = AccessApplication.CurrentDb().TableDefs[settings[StateHolder.AccessVersion][0]];
                            // Task 1 needs the field named by entry 1, in the table named by entry
                            // 0, to have Type 4 and Attributes exactly 17. The attribute check
                            // repeats the lookup through a fresh CurrentDb call.
                            if (keyTable.Fields[settings[StateHolder.AccessVersion][1]].Type == 4)
                            {
                                if (AccessApplication.CurrentDb().TableDefs[settings[StateHolder.AccessVersion][0]].Fields[settings[StateHolder.AccessVersion][1]].Attributes == 17)
                                {
                                    project.Tasks[0].Grade = 1;
                                }
                            }
                        }
                        catch
                        {
                        }

                        // Task 2
                        project.Tasks[1].Grade = 0;
                        try
                        {
                            var detailTable = AccessApplication.CurrentDb().TableDefs[settings[StateHolder.AccessVersion][2]];
                            if (detailTable.Fields[settings[StateHolder.AccessVersion][3]].Type == 4)
                            {
                                if (AccessApplication.CurrentDb().TableDefs[settings[StateHolder.AccessVersion][2]].Fields[settings[StateHolder.AccessVersion][3]].Attributes == 17)
                                {
                                    // Task 2 applies the same Type and Attributes test to field
                                    // entry 3 of table entry 2. It also requires field entry 4 to
                                    // have Type 10.
                                    if (AccessApplication.CurrentDb().TableDefs[settings[StateHolder.AccessVersion][2]].Fields[settings[StateHolder.AccessVersion][4]].Type == 10)
                                    {
                                        object recordsAffected = null;
                                        int matches = 0;
                                        var records = AccessApplication.CurrentProject.Connection.Execute(
                                            StringTable.Decode(100697) + settings[StateHolder.AccessVersion][2].ToString()
                                            , out recordsAffected
                                            , -1
                                        );
                                        // A row counts only when the result has exactly two
                                        // fields, field entry 3 reads as a decoded value, and
                                        // field entry 4 equals entry 5. Exactly one such row
                                        // passes; zero or two score 0.
                                        while (!records.EOF)
                                        {
                                            if (records.Fields.Count == 2)
                                            {
                                                if (records.Fields[settings[StateHolder.AccessVersion][3]].Value.ToString() == StringTable.Decode(16461))
                                                {
                                                    if (records.Fields[settings[StateHolder.AccessVersion][4]].Value.ToString() == settings[StateHolder.AccessVersion][5].ToString())
                                                    {
                                                        matches++;
                                                    }
                                                }
                                            }
                                            records.MoveNext();
                                        }
                                        if (matches == 1)
                                        {
                                            project.Tasks[1].Grade = 1;
                                        }
                                    }
                                }
                            }
                        }
                        catch
                        {
                        }

                        // Task 3
                        project.Tasks[2].Grade = 0;
                        try
                        {
                            // Task 3 passes when field entry 3 of the table named by entry 13 has
                            // Type 4. No attribute is checked here.
                            var linkTable = AccessApplication.CurrentDb().TableDefs[settings[StateHolder.AccessVersion][13]];
                            if (linkTable.Fields[settings[StateHolder.AccessVersion][3]].Type == 4)
                            {
                                project.Tasks[2].Grade = 1;
                            }
                        }
                        catch
                        {
                        }

                        // Task 4
                        project.Tasks[3].Grade = 0;
                        try
                        {
                            var sql = AccessApplication.CurrentDb().QueryDefs[settings[StateHolder.AccessVersion][6]].SQL;
                            // Task 4 accepts the query SQL when DynamicCallSites2.SqlMatches holds
                            // for entry 7 or for entry 8. It then runs a query built around table
                            // entry 13 and field entry 3.
                            if (
                                DynamicCallSites2.SqlMatches(sql, settings[StateHolder.AccessVersion][7].ToString())
                                ||
                                DynamicCallSites2.SqlMatches(sql, settings[StateHolder.AccessVersion][8].ToString())
                            )
                            {
                                object recordsAffected = null;
                                var records = AccessApplication.CurrentProject.Connection.Execute(
                                    StringTable.Decode(751491)
                                    +
                                    settings[StateHolder.AccessVersion][13].ToString()
                                    +
                                    StringTable.Decode(100910)
                                    +
                                    settings[StateHolder.AccessVersion][3].ToString()
                                    +
                                    StringTable.Decode(445767)
                                    , out recordsAffected
                                    , -1
                                );
                                // The single returned field must read as the same text as that
                                // table's RecordCount, for example "25" against a RecordCount of
                                // 25.
                                if (records.Fields.Count == 1)
                                {
                                    if (records.Fields[StringTable.Decode(751548)].Value.ToString() == AccessApplication.CurrentDb().TableDefs[settings[StateHolder.AccessVersion][13]].RecordCount.ToString())
                                    {
                                        project.Tasks[3].Grade = 1;
                                    }
                                }
                            }
                        }
                        catch
                        {
                        }

                        // Task 5
                        project.Tasks[4].Grade = 0;
                        try
                        {
                            var sql = AccessApplication.CurrentDb().QueryDefs[settings[StateHolder.AccessVersion][9]].SQL;
                            sql = sql.Trim();
                            sql = sql.Replace(StringTable.Decode(38083), "");
                            sql = sql.Replace(StringTable.Decode(38086), "");
                            // Task 5 flattens the SQL after removing two decoded substrings and
                            // the table prefixes from entries 0 and 13, then splits it on six
                            // decoded separators.
                            sql = sql.Replace(settings[StateHolder.AccessVersion][0].ToString() + StringTable.Decode(1005), "");
                            sql = sql.Replace(settings[StateHolder.AccessVersion][13].ToString() + StringTable.Decode(1005), "");
                            sql = sql.Replace(Environment.NewLine, "");
                            var separators = new string[] { StringTable.Decode(176602), StringTable.Decode(732437), StringTable.Decode(748108), StringTable.Decode(121138), StringTable.Decode(748121), StringTable.Decode(750763) };
                            var parts = sql.Split(separators, StringSplitOptions.RemoveEmptyEntries);
                            // parts[0] must contain entry 10 and either entry 11 or entry 12.
                            // parts[2] must equal entry 10 plus a decoded suffix, compared exactly
                            // with no trimming.
                            if (parts[0].Contains(settings[StateHolder.AccessVersion][10].ToString()))
                            {
                                if (parts[0].Contains(settings[StateHolder.AccessVersion][11].ToString()) || parts[0].Contains(settings[StateHolder.AccessVersion][12].ToString()))
                                {
                                    if (parts[2].Equals(settings[StateHolder.AccessVersion][10].ToString() + StringTable.Decode(20218)))
                                    {
                                        project.Tasks[4].Grade = 1;
                                    }
                                }
                            }
                        }
                        catch
                        {
                        }

                        // Task 6
                        project.Tasks[5].Grade = 0;
                        try
                        {
                            var doCmd = AccessApplication.DoCmd;
                            doCmd.OpenForm(settings[StateHolder.AccessVersion][13], AcFormView.acDesign);

                            var form = AccessApplication.Forms[0];

                            // Task 6 needs 8 controls in section 0, exactly 1 in section 1, and a
                            // RecordSource equal to entry 13, which is also the name the form was
                            // opened by.
                            if (form.Section[0].Controls.Count == 8)
                            {
                                if (form.Section[1].Controls.Count == 1)
                                {
                                    if (form.RecordSource == settings[StateHolder.AccessVersion][13].ToString())
                                    {
                                        project.Tasks[5].Grade = 1;
                                    }
                                }
                            }

                            AccessApplication.DoCmd.Close(AcObjectType.acForm, settings[StateHolder.AccessVersion][13], AcCloseSave.acSavePrompt);
                        }
                        catch
                        {
                        }
                    }

                    // Final grade
                    project.Grade = 0;
                    // The project grade is the count of tasks with a positive grade. Grades 1, 0,
                    // 0, 1, 1, 1 give 4.
                    foreach (var task in project.Tasks)
                    {
                        if (task.Grade > 0)
                        {
                            project.Grade = project.Grade + 1;
                        }
                    }
                    break;
                }
            }
            // The return value is constant. Results are read from the grades stored on the result
            // entry.
            return 0;
        }
    }
}
