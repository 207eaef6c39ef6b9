/*
 * Grades one Access exam project for the current result entry by inspecting a live Access instance
 * through COM interop. GradeTask4 first looks for an already open database whose name matches the
 * project number. It retries for up to five seconds and restarts Access between tries. If that
 * fails, it starts a fresh Access and opens the answer file under StateHolder.DatabasePath. It
 * then builds a per-project answers table keyed by StateHolder.AccessVersion and runs a fixed
 * series of checks, each writing 0 or 1 into a task Grade of Entries[StateHolder.ResultIndex]. The
 * project grade is then set to the number of tasks graded above 0.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using static Validation.DynamicBinder;

namespace Validation
{
    internal partial class TaskGrader
    {
        /// <summary>
        /// Returns 0 on every path, so grading results reach callers only through
        /// Entries[StateHolder.ResultIndex]. projectNumber is 1-based: it selects
        /// Projects[projectNumber - 1] and the switch case, so only 1 to 6 have checks and any
        /// other value matches no case. The method reads and replaces the shared accessApp field.
        /// StateHolder.ResultIndex, AccessVersion and DatabasePath must be set before the call.
        /// </summary>
        private int GradeTask4(int option, int projectNumber)
        {
            // Both stay null until a matching open database is found. A database still null after
            // the search and the file fallback makes every case skip its task checks.
            Microsoft.Office.Interop.Access.Dao.Databases databases = null;
            Microsoft.Office.Interop.Access.Dao.Database database = null;
            // accessApp is the shared Access instance. The search loop only runs while it is
            // non-null, so a failed attach goes straight to the fresh-start fallback below.
            AttachAccess(ref accessApp);
            // The stopwatch caps the search at 5000 ms. Each failed pass quits and reattaches
            // Access, so several restarts can happen within that window.
            Stopwatch watch = new Stopwatch();
            watch.Start();
            while (accessApp != null && watch.ElapsedMilliseconds < 5000)
            {
                // Any exception from the COM calls is swallowed, and the loop tries again until
                // the time limit or a null accessApp ends it.
                try
                {
                    // The Databases collection of the first DAO workspace is re-read on each pass
                    // because the previous pass may have replaced accessApp with a new instance.
                    databases = accessApp.DBEngine.Workspaces[0].Databases;
                    database = null;
                    if (databases != null && databases.Count > 0)
                    {
                        // A database matches when its lowercased Name contains the decoded text
                        // followed by the project number, for example that text plus "4" when
                        // projectNumber is 4. The first match wins and ends both the foreach and
                        // the while loop.
                        foreach (Microsoft.Office.Interop.Access.Dao.Database candidate in databases)
                            if (candidate.Name.ToLower().Contains(StringTable.Decode(732057) + projectNumber.ToString()))
                            {
                                database = candidate;
                                break;
                            }
                        if (database != null)
                            break;
                    }
                    // When no open database matches, Access is quit with all changes saved, the
                    // field is cleared and a new attach is tried. If AttachAccess leaves accessApp
                    // null, the while condition ends the search.
                    if (database == null)
                    {
                        accessApp.Quit(Microsoft.Office.Interop.Access.AcQuitOption.acQuitSaveAll);
                        accessApp = null;
                        AttachAccess(ref accessApp);
                    }
                }
                catch
                {
                }
            }
            // This is the fallback when the search found nothing: a process with a decoded name is
            // closed and a new Access instance is created from a decoded ProgID. CreateInstance is
            // called outside the try with throwOnError set, so a ProgID that cannot be resolved
            // throws out of the method.
            if (database == null)
            {
                MaintenanceRunner.CloseProcess(StringTable.Decode(114134));
                accessApp = (Microsoft.Office.Interop.Access.Application)Activator.CreateInstance(Type.GetTypeFromProgID(StringTable.Decode(227817), true));
                try
                {
                    // The path is built from DatabasePath, a decoded part, the project number and
                    // another decoded part. Next comes either the entry's stored Filename or, when
                    // that is empty, a decoded default name plus the project number. A decoded
                    // suffix ends it.
                    string answerPath = StateHolder.DatabasePath + StringTable.Decode(732088) + projectNumber.ToString() + StringTable.Decode(33990);
                    if (Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Filename != "")
                        answerPath = answerPath + Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Filename + StringTable.Decode(115531);
                    else
                        answerPath = answerPath + StringTable.Decode(36430) + projectNumber.ToString() + StringTable.Decode(115531);
                    // If the file is absent, database stays null and the selected case performs
                    // none of its task checks.
                    if (System.IO.File.Exists(answerPath))
                    {
                        OpenAccessDatabase(answerPath, "");
                        database = accessApp.CurrentDb();
                    }
                }
                catch
                {
                }
            }
            // answers maps a version key to an object array of expected names and values. Every
            // check indexes it with StateHolder.AccessVersion, so the row roles described per case
            // apply to both versioned rows alike.
            Dictionary<string, object[]> answers = null;
            // The switch index is projectNumber - 1, so case 0 grades project 1 and case 5 grades
            // project 6.
            switch (projectNumber - 1)
            {
                case 0:
                    answers = new Dictionary<string, object[]>();
                    // This key's row holds only an empty string. For that version, any check
                    // reading past index 0 throws IndexOutOfRangeException and its task stays at
                    // 0.
                    answers.Add(StringTable.Decode(1986), new object[] { "" });
                    // Row roles for project 1: [0] table name, [1] field name, [2] property name,
                    // [3] expected property value, [4] datasheet control name, [5] query name, [6]
                    // to [8] texts expected in the first SQL part, and [9] the expected third SQL
                    // part.
                    answers.Add(StringTable.Decode(36425), new object[] { StringTable.Decode(732135), StringTable.Decode(732148), StringTable.Decode(47747), StringTable.Decode(747776), StringTable.Decode(140199), StringTable.Decode(747797), StringTable.Decode(747824), StringTable.Decode(747845), StringTable.Decode(747878), StringTable.Decode(747909) });
                    answers.Add(StringTable.Decode(17179), new object[] { StringTable.Decode(115459), StringTable.Decode(732285), StringTable.Decode(47747), StringTable.Decode(747936), StringTable.Decode(140246), StringTable.Decode(747959), StringTable.Decode(747984), StringTable.Decode(748015), StringTable.Decode(748046), StringTable.Decode(748079) });
                    // In this case task grades and the project grade are written only when a
                    // database was found; otherwise they keep their earlier values.
                    if (database != null)
                    {
                        Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[0].Grade = 0;
                        // Task 0 passes only when the project contains no reports at all.
                        if (accessApp.CurrentProject.AllReports.Count == 0)
                            Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[0].Grade = 1;
                        Microsoft.Office.Interop.Access.Dao.TableDef table = null;
                        Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[1].Grade = 0;
                        try
                        {
                            // A missing table, field or property is caught here and leaves the
                            // task at 0. The field lookup on the next line is only reached when
                            // the table exists.
                            table = accessApp.CurrentDb().TableDefs[answers[StateHolder.AccessVersion][0]];
                            Microsoft.Office.Interop.Access.Dao.Field field = table != null ? table.Fields[answers[StateHolder.AccessVersion][1]] : null;
                            if (table != null && field.Required)
                            {
                                // The field must be Required and must also carry the version's
                                // expected value in the named property. Both conditions are needed
                                // for the task to pass.
                                if (field.Properties[answers[StateHolder.AccessVersion][2]].Value.ToString() == answers[StateHolder.AccessVersion][3].ToString())
                                    Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[1].Grade = 1;
                            }
                        }
                        catch { }
                        Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[2].Grade = 0;
                        try
                        {
                            // Task 2 opens table [0] as a datasheet in edit mode and takes control
                            // [4] from the active datasheet. A decoded property is read through
                            // DynamicCallSites.GetPropertyValue, and its string form must equal a
                            // decoded value.
                            accessApp.DoCmd.OpenTable(answers[StateHolder.AccessVersion][0], Microsoft.Office.Interop.Access.AcView.acViewNormal, Microsoft.Office.Interop.Access.AcOpenDataMode.acEdit);
                            Microsoft.Office.Interop.Access.Form sheet = accessApp.Screen.ActiveDatasheet;
                            Microsoft.Office.Interop.Access.Control control = (Microsoft.Office.Interop.Access.Control)sheet.Controls[answers[StateHolder.AccessVersion][4]];
                            if (DynamicCallSites.GetPropertyValue(control.Properties, StringTable.Decode(115890)).ToString() == StringTable.Decode(16461))
                                Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[2].Grade = 1;
                        }
                        catch { }
                        Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[3].Grade = 0;
                        try
                        {
                            Microsoft.Office.Interop.Access.Dao.QueryDef query = accessApp.CurrentDb().QueryDefs[answers[StateHolder.AccessVersion][5]];
                            // Task 3 trims the query SQL and splits it on five decoded separators,
                            // dropping empty pieces. The checks below read parts 0, 2 and 3, so
                            // SQL yielding fewer than four parts throws IndexOutOfRangeException
                            // and the task stays at 0.
                            string[] sqlParts = query.SQL.Trim().Split(new string[] { StringTable.Decode(176602), StringTable.Decode(732437), StringTable.Decode(748108), StringTable.Decode(121138), StringTable.Decode(748121) }, StringSplitOptions.RemoveEmptyEntries);
                            // All five conditions must hold. Part 0 must contain [6], [7] and [8].
                            // Part 2, with two decoded strings stripped and then trimmed, must
                            // equal [9] exactly. Part 3 must contain [6] again.
                            if (sqlParts[0].Contains(answers[StateHolder.AccessVersion][6].ToString()))
                                if (sqlParts[0].Contains(answers[StateHolder.AccessVersion][7].ToString()))
                                    if (sqlParts[0].Contains(answers[StateHolder.AccessVersion][8].ToString()))
                                        if (sqlParts[2].Replace(StringTable.Decode(16022), "").Replace(StringTable.Decode(16030), "").Trim().Equals(answers[StateHolder.AccessVersion][9].ToString()))
                                            if (sqlParts[3].Contains(answers[StateHolder.AccessVersion][6].ToString()))
                                                Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[3].Grade = 1;
                        }
                        catch { }
                        Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[4].Grade = 0;
                        try
                        {
                            // Task 4 looks for a copy of the database file whose name carries the
                            // grading day's date. The stamp is DateTime.Now formatted with a
                            // decoded pattern, so a copy stamped on any other day is not found.
                            DateTime now = DateTime.Now;
                            string stamp = now.ToString(StringTable.Decode(132996));
                            // The name is derived by inserting a decoded separator and the stamp
                            // before each occurrence of the decoded suffix, then swapping a second
                            // decoded string. The result is tested as a file path, and Replace
                            // acts on every occurrence in the full name.
                            string datedName = database.Name.Replace(StringTable.Decode(115531), StringTable.Decode(133017) + stamp + StringTable.Decode(115531)).Replace(StringTable.Decode(748138), StringTable.Decode(33990));
                            if (System.IO.File.Exists(datedName))
                                Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[4].Grade = 1;
                        }
                        catch { }
                        // The project grade is recounted from zero as the number of tasks with
                        // Grade above 0; for example, task grades 1, 0, 1, 1, 0 give 3. It walks
                        // the whole Tasks collection, not only the tasks set above.
                        Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Grade = 0;
                        foreach (MOS2016_TASK task in Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks)
                            if (task.Grade > 0)
                                Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Grade++;
                    }
                    break;
                case 1:
                    answers = new Dictionary<string, object[]>();
                    answers.Add(StringTable.Decode(1986), new object[] { "" });
                    // Row roles for project 2: [0] report name, [1] target image size 1440, [2]
                    // expected footer ControlSource, [3] query name, and [4] to [6] texts removed
                    // from the SQL, with [6] also giving the table name. Then [7] or [8] is the
                    // accepted first SQL line, [9] or [10] the accepted third, [11] the form name
                    // and [12] a field name.
                    answers.Add(StringTable.Decode(36425), new object[] { StringTable.Decode(748175), 1440, StringTable.Decode(748202), StringTable.Decode(748231), StringTable.Decode(748260), StringTable.Decode(748273), StringTable.Decode(748288), StringTable.Decode(748309), StringTable.Decode(748469), StringTable.Decode(748629), StringTable.Decode(748662), StringTable.Decode(748175), StringTable.Decode(38015) });
                    answers.Add(StringTable.Decode(17179), new object[] { StringTable.Decode(748701), 1440, StringTable.Decode(748728), StringTable.Decode(748751), StringTable.Decode(748780), StringTable.Decode(748799), StringTable.Decode(748812), StringTable.Decode(748827), StringTable.Decode(749007), StringTable.Decode(749187), StringTable.Decode(749230), StringTable.Decode(748701), StringTable.Decode(38026) });
                    if (database != null)
                    {
                        Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[0].Grade = 0;
                        try
                        {
                            // Task 0 opens report [0] in design view and scans header controls for
                            // the first image whose name contains a decoded text and whose Picture
                            // equals a decoded value. The report stays open after this block
                            // because task 1 reads accessApp.Reports[[0]] without opening it
                            // again.
                            accessApp.DoCmd.OpenReport(answers[StateHolder.AccessVersion][0], Microsoft.Office.Interop.Access.AcView.acViewDesign, Type.Missing, Type.Missing, Microsoft.Office.Interop.Access.AcWindowMode.acWindowNormal, Type.Missing);
                            Microsoft.Office.Interop.Access.Report report = accessApp.Reports[answers[StateHolder.AccessVersion][0]];
                            foreach (Microsoft.Office.Interop.Access.Control control in report.Section[Microsoft.Office.Interop.Access.AcSection.acHeader].Controls)
                            {
                                Microsoft.Office.Interop.Access.ImageClass image = control as Microsoft.Office.Interop.Access.ImageClass;
                                if (image != null)
                                    if (image.Name.Contains(StringTable.Decode(134627)))
                                        if (image.Picture == StringTable.Decode(749279))
                                        {
                                            // Only that first matching image is tested, and the
                                            // loop breaks after it whether or not it passes. It
                                            // must sit at Left 0 and Top 0, be square, and have a
                                            // Height within 50 of [1]. For example, a Height of
                                            // 1420 passes with a difference of 20, while 1500
                                            // fails with 60.
                                            if (image.Left == 0)
                                                if (image.Top == 0)
                                                    if (image.Width == image.Height)
                                                        if (Math.Abs(image.Height - (int)answers[StateHolder.AccessVersion][1]) < 50)
                                                            Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[0].Grade = 1;
                                            break;
                                        }
                            }
                        }
                        catch { }
                        // Task 1 depends on the report opened by task 0. If task 0 threw before
                        // OpenReport completed, the Reports lookup throws here and this task stays
                        // at 0.
                        Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[1].Grade = 0;
                        try
                        {
                            foreach (Microsoft.Office.Interop.Access.Control control in accessApp.Reports[answers[StateHolder.AccessVersion][0]].Section[Microsoft.Office.Interop.Access.AcSection.acGroupLevel1Footer].Controls)
                            {
                                // Only the first text box in the group level 1 footer is judged.
                                // Its ControlSource, lowercased with two decoded strings removed,
                                // must equal [2], and the loop stops at that text box either way.
                                Microsoft.Office.Interop.Access.TextBoxClass textBox = control as Microsoft.Office.Interop.Access.TextBoxClass;
                                if (textBox != null)
                                {
                                    if (textBox.ControlSource.ToLower().Replace(StringTable.Decode(38083), "").Replace(StringTable.Decode(38086), "") != answers[StateHolder.AccessVersion][2].ToString())
                                        break;
                                    Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[1].Grade = 1;
                                    break;
                                }
                            }
                            // The report opened in task 0 is closed here, at the end of task 1's
                            // try. If the footer scan throws, this close is skipped.
                            accessApp.DoCmd.Close(Microsoft.Office.Interop.Access.AcObjectType.acReport, answers[StateHolder.AccessVersion][0], Microsoft.Office.Interop.Access.AcCloseSave.acSavePrompt);
                        }
                        catch { }
                        Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[2].Grade = 0;
                        try
                        {
                            Microsoft.Office.Interop.Access.Dao.QueryDef query = accessApp.CurrentDb().QueryDefs[answers[StateHolder.AccessVersion][3]];
                            // Task 2 normalises the query SQL by removing five decoded strings and
                            // the texts [4], [5] and [6], then splits it into non-empty lines.
                            // After trimming, lines[0] must equal [7] or [8] and lines[2] must
                            // equal [9] or [10]. Fewer than three lines throws and leaves the task
                            // at 0.
                            string rowSource = query.SQL.Replace(StringTable.Decode(20656), "").Replace(StringTable.Decode(38083), "").Replace(StringTable.Decode(38086), "").Replace(StringTable.Decode(16022), "").Replace(StringTable.Decode(16030), "").Replace(answers[StateHolder.AccessVersion][4].ToString(), "").Replace(answers[StateHolder.AccessVersion][5].ToString(), "").Replace(answers[StateHolder.AccessVersion][6].ToString(), "");
                            string[] lines = rowSource.Split(new string[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
                            if (lines[0].Trim().Equals(answers[StateHolder.AccessVersion][7].ToString()) || lines[0].Trim().Equals(answers[StateHolder.AccessVersion][8].ToString()))
                                if (lines[2].Trim().Equals(answers[StateHolder.AccessVersion][9].ToString()) || lines[2].Trim().Equals(answers[StateHolder.AccessVersion][10].ToString()))
                                    Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[2].Grade = 1;
                        }
                        catch { }
                        Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[3].Grade = 0;
                        try
                        {
                            // Task 3 opens form [11] in design view, and Forms[0] is read as that
                            // form. This holds only while no other form is open, which is why each
                            // form check closes its form at the end of its try.
                            accessApp.DoCmd.OpenForm(answers[StateHolder.AccessVersion][11], Microsoft.Office.Interop.Access.AcFormView.acDesign, Type.Missing, Type.Missing, Microsoft.Office.Interop.Access.AcFormOpenDataMode.acFormPropertySettings, Microsoft.Office.Interop.Access.AcWindowMode.acWindowNormal, Type.Missing);
                            Microsoft.Office.Interop.Access.Form form = accessApp.Forms[0];
                            // top starts at -1 as an unset marker and takes the Top of the first
                            // text box in the detail section. bottom tracks top plus the tallest
                            // text box height seen, and a text box with a different Top resets top
                            // and ends the scan.
                            int top = -1;
                            int bottom = 0;
                            foreach (Microsoft.Office.Interop.Access.Control control in form.Section[Microsoft.Office.Interop.Access.AcSection.acDetail].Controls)
                            {
                                Microsoft.Office.Interop.Access.TextBox textBox = control as Microsoft.Office.Interop.Access.TextBox;
                                if (textBox != null)
                                {
                                    if (top == -1)
                                        top = textBox.Top;
                                    if (textBox.Top != top)
                                    {
                                        top = -1;
                                        break;
                                    }
                                    if (bottom < top + textBox.Height)
                                        bottom = top + textBox.Height;
                                }
                            }
                            // The detail section height must be within 5 of bottom. For example,
                            // text boxes at Top 100 with heights 300 and 360 give bottom 460, so a
                            // section height of 463 passes and 470 fails. A bottom of 0, meaning
                            // no text box was seen, fails.
                            if (bottom > 0)
                                if (Math.Abs(form.Section[Microsoft.Office.Interop.Access.AcSection.acDetail].Height - bottom) < 5)
                                    Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[3].Grade = 1;
                            accessApp.DoCmd.Close(Microsoft.Office.Interop.Access.AcObjectType.acForm, answers[StateHolder.AccessVersion][11], Microsoft.Office.Interop.Access.AcCloseSave.acSavePrompt);
                        }
                        catch { }
                        Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[4].Grade = 0;
                        try
                        {
                            // Task 4 derives the table name by deleting a decoded string from [6],
                            // then requires field [12] of that table to have DAO Type code 12.
                            Microsoft.Office.Interop.Access.Dao.TableDef table = accessApp.CurrentDb().TableDefs[answers[StateHolder.AccessVersion][6].ToString().Replace(StringTable.Decode(1005), "")];
                            Microsoft.Office.Interop.Access.Dao.Field field = table.Fields[answers[StateHolder.AccessVersion][12]];
                            if (field.Type == 12)
                                Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[4].Grade = 1;
                        }
                        catch { }
                    }
                    // Unlike project 1, this tally runs even when no database was found, so the
                    // project grade is recounted from whatever task grades are already stored.
                    Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Grade = 0;
                    foreach (MOS2016_TASK task in Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks)
                        if (task.Grade > 0)
                            Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Grade++;
                    break;
                case 2:
                    answers = new Dictionary<string, object[]>();
                    answers.Add(StringTable.Decode(1986), new object[] { "" });
                    // Row roles for project 3: [0] is the table name, also the form name, the
                    // relation's foreign table and a SQL qualifier. [1] is the minimum record
                    // count 6132, [2] the sort field and [3] the related table. [4] is the join
                    // field and combo box source, [5] the query name, [6] to [8] the expected SQL
                    // lines, and [9] a text box name.
                    answers.Add(StringTable.Decode(36425), new object[] { StringTable.Decode(733649), 6132, StringTable.Decode(749302), StringTable.Decode(733636), StringTable.Decode(749333), StringTable.Decode(423101), StringTable.Decode(749356), StringTable.Decode(749486), StringTable.Decode(749616), StringTable.Decode(749302), StringTable.Decode(749655) });
                    answers.Add(StringTable.Decode(17179), new object[] { StringTable.Decode(141882), 6132, StringTable.Decode(141905), StringTable.Decode(145635), StringTable.Decode(733674), StringTable.Decode(749674), StringTable.Decode(749697), StringTable.Decode(749810), StringTable.Decode(749917), StringTable.Decode(141905), StringTable.Decode(733724) });
                    if (database != null)
                    {
                        // Table [0] is looked up once and shared by tasks 0 and 1. A failed lookup
                        // leaves it null, so both tasks stay at 0.
                        Microsoft.Office.Interop.Access.Dao.TableDef table = null;
                        try
                        {
                            table = accessApp.CurrentDb().TableDefs[answers[StateHolder.AccessVersion][0]];
                        }
                        catch { }
                        Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[0].Grade = 0;
                        // Task 0 needs at least [1] records, so a table with 6131 records fails
                        // and one with 6132 passes.
                        if (table != null)
                            if (table.RecordCount >= (int)answers[StateHolder.AccessVersion][1])
                                Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[0].Grade = 1;
                        Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[1].Grade = 0;
                        if (table != null)
                        {
                            // Task 1 is not inside a try, so an exception from opening or reading
                            // the datasheet leaves the method. OrderBy with two decoded strings
                            // removed must equal [0], a decoded separator and [2], and
                            // OrderByOnLoad must be set. The table is then closed without saving.
                            accessApp.DoCmd.OpenTable(table.Name, Microsoft.Office.Interop.Access.AcView.acViewNormal, Microsoft.Office.Interop.Access.AcOpenDataMode.acEdit);
                            if (accessApp.Screen.ActiveDatasheet.OrderBy.Replace(StringTable.Decode(38083), "").Replace(StringTable.Decode(38086), "") == answers[StateHolder.AccessVersion][0].ToString() + StringTable.Decode(1005) + answers[StateHolder.AccessVersion][2].ToString())
                                if (accessApp.Screen.ActiveDatasheet.OrderByOnLoad)
                                    Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[1].Grade = 1;
                            accessApp.DoCmd.Close(Microsoft.Office.Interop.Access.AcObjectType.acTable, table.Name, Microsoft.Office.Interop.Access.AcCloseSave.acSaveNo);
                        }
                        Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[2].Grade = 0;
                        // Task 2 scans all relations for one with foreign table [0] and primary
                        // table [3], whose first field is [4] on both sides. Its Attributes must
                        // equal dbRelationRight with no other flag set. The try is per relation,
                        // so a relation that throws is skipped and the scan continues.
                        foreach (Microsoft.Office.Interop.Access.Dao.Relation relation in accessApp.CurrentDb().Relations)
                            try
                            {
                                if (relation.ForeignTable == answers[StateHolder.AccessVersion][0].ToString())
                                    if (relation.Table == answers[StateHolder.AccessVersion][3].ToString())
                                        if (relation.Fields[0].Name == answers[StateHolder.AccessVersion][4].ToString())
                                            if (relation.Fields[0].ForeignName == answers[StateHolder.AccessVersion][4].ToString() && relation.Attributes == (int)Microsoft.Office.Interop.Access.Dao.RelationAttributeEnum.dbRelationRight)
                                            {
                                                Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[2].Grade = 1;
                                                break;
                                            }
                            }
                            catch
                            {
                            }
                        Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[3].Grade = 0;
                        try
                        {
                            Microsoft.Office.Interop.Access.Dao.QueryDef query = accessApp.CurrentDb().QueryDefs[answers[StateHolder.AccessVersion][5]];
                            // Task 3 strips two decoded strings and the qualifiers [0] and [3],
                            // each followed by a decoded separator, from the query SQL, then
                            // splits it into non-empty lines. After trimming, lines[0], lines[1]
                            // and lines[2] must equal [6], [7] and [8].
                            string recordSource = query.SQL.Replace(StringTable.Decode(38083), "").Replace(StringTable.Decode(38086), "").Replace(answers[StateHolder.AccessVersion][0].ToString() + StringTable.Decode(1005), "").Replace(answers[StateHolder.AccessVersion][3].ToString() + StringTable.Decode(1005), "");
                            string[] lines = recordSource.Split(new string[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
                            if (lines[1].Trim().Equals(answers[StateHolder.AccessVersion][7].ToString()))
                                if (lines[2].Trim().Equals(answers[StateHolder.AccessVersion][8].ToString()))
                                    if (lines[0].Trim().Equals(answers[StateHolder.AccessVersion][6].ToString()))
                                        Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[3].Grade = 1;
                        }
                        catch { }
                        Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[4].Grade = 0;
                        try
                        {
                            // Task 4 opens form [0] in design view. Text box [9] must carry a
                            // decoded DefaultValue before any combo box is examined. If [9] is not
                            // a text box, the as cast yields null and the property read throws,
                            // leaving the task at 0.
                            accessApp.DoCmd.OpenForm(answers[StateHolder.AccessVersion][0], Microsoft.Office.Interop.Access.AcFormView.acDesign, Type.Missing, Type.Missing, Microsoft.Office.Interop.Access.AcFormOpenDataMode.acFormPropertySettings, Microsoft.Office.Interop.Access.AcWindowMode.acWindowNormal, Type.Missing);
                            Microsoft.Office.Interop.Access.Form form = accessApp.Forms[0];
                            if ((form.Controls[answers[StateHolder.AccessVersion][9]] as Microsoft.Office.Interop.Access.TextBoxClass).DefaultValue == StringTable.Decode(206959))
                                foreach (Microsoft.Office.Interop.Access.Control control in form.Section[Microsoft.Office.Interop.Access.AcSection.acDetail].Controls)
                                {
                                    // Only the first combo box in the detail section is judged,
                                    // and the loop ends there either way. It must be bound to [4],
                                    // limited to its list and have two columns. Its column widths
                                    // must start or end with decoded texts, and its row source
                                    // must end with a decoded text, [3] and another decoded text.
                                    Microsoft.Office.Interop.Access.ComboBoxClass comboBox = control as Microsoft.Office.Interop.Access.ComboBoxClass;
                                    if (comboBox != null)
                                    {
                                        if (comboBox.ControlSource != answers[StateHolder.AccessVersion][4].ToString())
                                            break;
                                        if (!comboBox.LimitToList)
                                            break;
                                        if (comboBox.ColumnCount != 2)
                                            break;
                                        if (!(comboBox.ColumnWidths.StartsWith(StringTable.Decode(45145)) || comboBox.ColumnWidths.EndsWith(StringTable.Decode(45173))))
                                            break;
                                        if (!comboBox.RowSource.Trim().EndsWith(StringTable.Decode(732437) + answers[StateHolder.AccessVersion][3].ToString() + StringTable.Decode(20218)))
                                            break;
                                        Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[4].Grade = 1;
                                        break;
                                    }
                                }
                            accessApp.DoCmd.Close(Microsoft.Office.Interop.Access.AcObjectType.acForm, answers[StateHolder.AccessVersion][0], Microsoft.Office.Interop.Access.AcCloseSave.acSavePrompt);
                        }
                        catch { }
                        Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[5].Grade = 0;
                        try
                        {
                            // Task 5 opens whichever report is first in AllReports and reads
                            // Reports[0] as that report. It needs exactly 11 controls in total,
                            // OrderByOnLoad set, and no controls in the group level 1 header.
                            accessApp.DoCmd.OpenReport(accessApp.CurrentProject.AllReports[0].Name, Microsoft.Office.Interop.Access.AcView.acViewDesign, Type.Missing, Type.Missing, Microsoft.Office.Interop.Access.AcWindowMode.acWindowNormal, Type.Missing);
                            Microsoft.Office.Interop.Access.Report report = accessApp.Reports[0];
                            if (report.Controls.Count == 11 && report.OrderByOnLoad)
                                if (report.Section[Microsoft.Office.Interop.Access.AcSection.acGroupLevel1Header].Controls.Count == 0)
                                    Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[5].Grade = 1;
                            accessApp.DoCmd.Close(Microsoft.Office.Interop.Access.AcObjectType.acReport, accessApp.CurrentProject.AllReports[0].Name, Microsoft.Office.Interop.Access.AcCloseSave.acSavePrompt);
                        }
                        catch { }
                    }
                    // The tally again runs outside the database check and counts tasks graded
                    // above 0.
                    Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Grade = 0;
                    foreach (MOS2016_TASK task in Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks)
                        if (task.Grade > 0)
                            Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Grade++;
                    break;
                case 3:
                    answers = new Dictionary<string, object[]>();
                    answers.Add(StringTable.Decode(1986), new object[] { "" });
                    // Row roles for project 4: [0] is appended to the task 0 command, [1] is a
                    // probed column, [2] a column whose values are consumed, and [3] the expected
                    // text. [4] and [5] are a query name and its expected text, [6] a form name,
                    // [7] a report name, [8] a bound source and caption, and [9] part of a linked
                    // file name.
                    answers.Add(StringTable.Decode(36425), new object[] { StringTable.Decode(38319), StringTable.Decode(116109), StringTable.Decode(71182), StringTable.Decode(749948), StringTable.Decode(749995), StringTable.Decode(750022), StringTable.Decode(733875), StringTable.Decode(750083), StringTable.Decode(118354), StringTable.Decode(750118), StringTable.Decode(37875), StringTable.Decode(38243) });
                    answers.Add(StringTable.Decode(17179), new object[] { StringTable.Decode(38407), StringTable.Decode(201006), StringTable.Decode(71334), StringTable.Decode(749948), StringTable.Decode(750137), StringTable.Decode(750162), StringTable.Decode(38277), StringTable.Decode(750235), StringTable.Decode(750272), StringTable.Decode(750299), StringTable.Decode(714692), StringTable.Decode(38277) });
                    if (database != null)
                    {
                        // The ADO connection comes from CurrentProject.Connection. count is shared
                        // by tasks 0, 3 and 4 and is set back to 0 before tasks 3 and 4 use it.
                        ADODB.Connection connection = null;
                        ADODB.Recordset records = null;
                        object affected = null;
                        connection = accessApp.CurrentProject.Connection;
                        int count = 0;
                        Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[0].Grade = 0;
                        try
                        {
                            bool noSummary = false;
                            // Task 0 executes a decoded command with [0] appended and consumes the
                            // expected text [3] row by row. A four-column row whose first column
                            // is one of five decoded kinds, and whose column [2] value starts the
                            // remainder, removes that value. Replace removes every occurrence, not
                            // just the leading one.
                            records = connection.Execute(StringTable.Decode(100697) + answers[StateHolder.AccessVersion][0].ToString(), out affected, -1);
                            string formulaText = answers[StateHolder.AccessVersion][3].ToString();
                            while (!records.EOF)
                            {
                                if (records.Fields.Count == 4)
                                {
                                    string kind = records.Fields[0].Value.ToString();
                                    if (kind == StringTable.Decode(38012) && formulaText.StartsWith(records.Fields[answers[StateHolder.AccessVersion][2]].Value.ToString()))
                                        formulaText = formulaText.Replace(records.Fields[answers[StateHolder.AccessVersion][2]].Value.ToString(), "");
                                    else if (kind == StringTable.Decode(37978) && formulaText.StartsWith(records.Fields[answers[StateHolder.AccessVersion][2]].Value.ToString()))
                                        formulaText = formulaText.Replace(records.Fields[answers[StateHolder.AccessVersion][2]].Value.ToString(), "");
                                    else if (kind == StringTable.Decode(38577) && formulaText.StartsWith(records.Fields[answers[StateHolder.AccessVersion][2]].Value.ToString()))
                                    {
                                        formulaText = formulaText.Replace(records.Fields[answers[StateHolder.AccessVersion][2]].Value.ToString(), "");
                                        count++;
                                    }
                                    else if (kind == StringTable.Decode(70787) && formulaText.StartsWith(records.Fields[answers[StateHolder.AccessVersion][2]].Value.ToString()))
                                        formulaText = formulaText.Replace(records.Fields[answers[StateHolder.AccessVersion][2]].Value.ToString(), "");
                                    else if (kind == StringTable.Decode(192754) && formulaText.StartsWith(records.Fields[answers[StateHolder.AccessVersion][2]].Value.ToString()))
                                        formulaText = formulaText.Replace(records.Fields[answers[StateHolder.AccessVersion][2]].Value.ToString(), "");
                                }
                                // noSummary guards a one-time probe for column [1] on the first
                                // row. If that column exists, its value replaces the remainder and
                                // the loop stops, so the task then passes only when that value is
                                // empty. If reading it throws, noSummary is set and later rows
                                // keep consuming the text.
                                if (!noSummary)
                                {
                                    try
                                    {
                                        formulaText = records.Fields[answers[StateHolder.AccessVersion][1]].Value.ToString();
                                        break;
                                    }
                                    catch
                                    {
                                        noSummary = true;
                                    }
                                }
                                records.MoveNext();
                            }
                            // The task passes when nothing of [3] remains; for example, [3] equal
                            // to "AB" with rows giving "A" and then "B" ends with an empty string.
                            if (formulaText == "")
                                Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[0].Grade = 1;
                        }
                        catch
                        {
                        }
                        Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[1].Grade = 0;
                        try
                        {
                            Microsoft.Office.Interop.Access.Dao.QueryDef query = accessApp.CurrentDb().QueryDefs[answers[StateHolder.AccessVersion][4]];
                            // Task 1 splits the query SQL into non-empty lines and passes lines[3]
                            // and [5] to DynamicCallSites2.ContainsText. Fewer than four lines
                            // throws and leaves the task at 0.
                            string[] lines = query.SQL.Split(new string[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
                            if (DynamicCallSites2.ContainsText(lines[3], answers[StateHolder.AccessVersion][5].ToString()))
                                Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[1].Grade = 1;
                        }
                        catch { }
                        Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[2].Grade = 0;
                        try
                        {
                            // Task 2 requires the header section of form [6] to have zero height
                            // and no controls.
                            accessApp.DoCmd.OpenForm(answers[StateHolder.AccessVersion][6], Microsoft.Office.Interop.Access.AcFormView.acDesign, Type.Missing, Type.Missing, Microsoft.Office.Interop.Access.AcFormOpenDataMode.acFormPropertySettings, Microsoft.Office.Interop.Access.AcWindowMode.acWindowNormal, Type.Missing);
                            Microsoft.Office.Interop.Access.Form form = accessApp.Forms[0];
                            if (form.Section[Microsoft.Office.Interop.Access.AcSection.acHeader].Height == 0)
                                if (form.Section[Microsoft.Office.Interop.Access.AcSection.acHeader].Controls.Count == 0)
                                    Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[2].Grade = 1;
                            accessApp.DoCmd.Close(Microsoft.Office.Interop.Access.AcObjectType.acForm, answers[StateHolder.AccessVersion][6], Microsoft.Office.Interop.Access.AcCloseSave.acSavePrompt);
                        }
                        catch { }
                        Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[3].Grade = 0;
                        try
                        {
                            // Each page break whose Section is 6 adds one, and each text box bound
                            // to [8] or label captioned [8] subtracts one; the net must be exactly
                            // 1. For example, one such page break alone gives 1 and passes, while
                            // adding a matching label gives 0 and fails.
                            count = 0;
                            accessApp.DoCmd.OpenReport(accessApp.CurrentProject.AllReports[answers[StateHolder.AccessVersion][7]].Name, Microsoft.Office.Interop.Access.AcView.acViewDesign, Type.Missing, Type.Missing, Microsoft.Office.Interop.Access.AcWindowMode.acWindowNormal, Type.Missing);
                            Microsoft.Office.Interop.Access.Report report = accessApp.Reports[answers[StateHolder.AccessVersion][7]];
                            foreach (Microsoft.Office.Interop.Access.Control control in report.Controls)
                            {
                                Microsoft.Office.Interop.Access.PageBreakClass pageBreak = control as Microsoft.Office.Interop.Access.PageBreakClass;
                                if (pageBreak != null)
                                    if (pageBreak.Section == 6)
                                        count++;
                                Microsoft.Office.Interop.Access.TextBoxClass textBox = control as Microsoft.Office.Interop.Access.TextBoxClass;
                                if (textBox != null)
                                    if (textBox.ControlSource == answers[StateHolder.AccessVersion][8].ToString())
                                        count--;
                                Microsoft.Office.Interop.Access.LabelClass label = control as Microsoft.Office.Interop.Access.LabelClass;
                                if (label != null)
                                    if (label.Caption == answers[StateHolder.AccessVersion][8].ToString())
                                        count--;
                            }
                            if (count == 1)
                                Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[3].Grade = 1;
                            accessApp.DoCmd.Close(Microsoft.Office.Interop.Access.AcObjectType.acReport, answers[StateHolder.AccessVersion][7], Microsoft.Office.Interop.Access.AcCloseSave.acSavePrompt);
                        }
                        catch { }
                        Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[4].Grade = 0;
                        count = 0;
                        try
                        {
                            // Task 4 first requires the file built from DatabasePath, a decoded
                            // part, [9] and a decoded suffix to exist. It then counts table
                            // definitions whose Name equals any element of the whole answers row
                            // and whose Connect string contains that same path. Exactly 3 such
                            // tables pass, so 2 or 4 fail.
                            if (System.IO.File.Exists(StateHolder.DatabasePath + StringTable.Decode(145648) + answers[StateHolder.AccessVersion][9].ToString() + StringTable.Decode(115531)))
                            {
                                for (int i = 0; i <= accessApp.CurrentDb().TableDefs.Count - 1; i++)
                                    if (answers[StateHolder.AccessVersion].Contains<object>(accessApp.CurrentDb().TableDefs[i].Name))
                                        if (accessApp.CurrentDb().TableDefs[i].Connect.ToString().Contains(StateHolder.DatabasePath + StringTable.Decode(145648) + answers[StateHolder.AccessVersion][9]?.ToString() + StringTable.Decode(115531)))
                                            count++;
                            }
                            if (count == 3)
                                Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[4].Grade = 1;
                        }
                        catch { }
                    }
                    // The tally again runs outside the database check and counts tasks graded
                    // above 0.
                    Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Grade = 0;
                    foreach (MOS2016_TASK task in Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks)
                        if (task.Grade > 0)
                            Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Grade++;
                    break;
                case 4:
                    answers = new Dictionary<string, object[]>();
                    answers.Add(StringTable.Decode(1986), new object[] { "" });
                    // Row roles for project 5: [0] and [1] feed the lookup commands, and [2] and
                    // [3] are the expected value pair and the SQL table qualifiers. [4] and [5]
                    // are expected SQL fragments, [6] is a report name and file name part, [7] and
                    // [8] are form names, and [9] is a query name.
                    answers.Add(StringTable.Decode(36425), new object[] { StringTable.Decode(750334), StringTable.Decode(321273), StringTable.Decode(734496), StringTable.Decode(438754), StringTable.Decode(750365), StringTable.Decode(750418), StringTable.Decode(750461), StringTable.Decode(438754), StringTable.Decode(750504), StringTable.Decode(750533) });
                    answers.Add(StringTable.Decode(17179), new object[] { StringTable.Decode(750334), StringTable.Decode(321273), StringTable.Decode(138032), StringTable.Decode(735254), StringTable.Decode(750566), StringTable.Decode(750629), StringTable.Decode(750682), StringTable.Decode(735254), StringTable.Decode(750703), StringTable.Decode(750742) });
                    if (database != null)
                    {
                        Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[0].Grade = 0;
                        try
                        {
                            ADODB.Recordset records = null;
                            object affected = null;
                            // Task 0 chains three decoded commands over AccessConnection. The
                            // first, built around [0], must return a decoded column equal to 1.
                            // The second combines [1] with a decoded column value from the first
                            // result and must also return 1. The third uses a decoded column of
                            // the second result.
                            ADODB.Connection connection = accessApp.CurrentProject.AccessConnection;
                            records = connection.Execute(StringTable.Decode(114301) + answers[StateHolder.AccessVersion][0]?.ToString() + StringTable.Decode(114455), out affected, -1);
                            if (Convert.ToInt32(records.Fields[StringTable.Decode(114482)].Value) == 1)
                            {
                                records = connection.Execute(string.Concat(StringTable.Decode(114497), answers[StateHolder.AccessVersion][1]?.ToString(), StringTable.Decode(114633), records.Fields[StringTable.Decode(26957)].Value.ToString(), StringTable.Decode(114678)), out affected, -1);
                                if (Convert.ToInt32(records.Fields[StringTable.Decode(114482)].Value) == 1)
                                {
                                    records = connection.Execute(StringTable.Decode(114703) + records.Fields[StringTable.Decode(26957)].Value.ToString() + StringTable.Decode(202239), out affected, -1);
                                    string firstValue = records.Fields[StringTable.Decode(134116)].Value.ToString();
                                    records.MoveNext();
                                    string secondValue = records.Fields[StringTable.Decode(134116)].Value.ToString();
                                    // Exactly two values are expected, in either order. The second
                                    // value is read before the row check, so with one row
                                    // MoveNext reaches EOF and the read throws, which fails the
                                    // task.
                                    records.MoveNext();
                                    if (records.EOF)
                                        if ((firstValue == answers[StateHolder.AccessVersion][3].ToString() && secondValue == answers[StateHolder.AccessVersion][2].ToString()) || (firstValue == answers[StateHolder.AccessVersion][2].ToString() && secondValue == answers[StateHolder.AccessVersion][3].ToString()))
                                            Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[0].Grade = 1;
                                }
                            }
                        }
                        catch { }
                        Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[1].Grade = 0;
                        try
                        {
                            Microsoft.Office.Interop.Access.Dao.QueryDef query = accessApp.CurrentDb().QueryDefs[answers[StateHolder.AccessVersion][9].ToString()];
                            // Task 1 strips two decoded strings, the qualifiers [2] and [3] with a
                            // decoded separator, and all line breaks from the query SQL, then
                            // splits it on six decoded separators. Part 0 must contain [4] and
                            // part 3 must contain [5]; fewer than four parts throws and leaves the
                            // task at 0.
                            string sql = query.SQL.Trim().Replace(StringTable.Decode(38083), "").Replace(StringTable.Decode(38086), "").Replace(answers[StateHolder.AccessVersion][2].ToString() + StringTable.Decode(1005), "").Replace(answers[StateHolder.AccessVersion][3].ToString() + StringTable.Decode(1005), "").Replace(Environment.NewLine, "");
                            string[] sqlParts = sql.Split(new string[] { StringTable.Decode(176602), StringTable.Decode(732437), StringTable.Decode(748108), StringTable.Decode(121138), StringTable.Decode(748121), StringTable.Decode(750763) }, StringSplitOptions.RemoveEmptyEntries);
                            if (sqlParts[0].Contains(answers[StateHolder.AccessVersion][4].ToString()))
                                if (sqlParts[3].Contains(answers[StateHolder.AccessVersion][5].ToString()))
                                    Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[1].Grade = 1;
                        }
                        catch { }
                        Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[2].Grade = 0;
                        // Task 2 is outside any try, so an I/O error here leaves the method. The
                        // file named from DatabasePath and decoded parts around [6] must exist,
                        // and its text is split on a decoded string wrapped around [6]. With empty
                        // pieces dropped, exactly 51 must remain, for example 50 separators
                        // between non-empty text.
                        if (System.IO.File.Exists(StateHolder.DatabasePath + StringTable.Decode(80699) + answers[StateHolder.AccessVersion][6].ToString() + StringTable.Decode(315968)))
                        {
                            string commandLine = System.IO.File.ReadAllText(StateHolder.DatabasePath + StringTable.Decode(80699) + answers[StateHolder.AccessVersion][6].ToString() + StringTable.Decode(315968));
                            string[] splitArgs = new string[] { StringTable.Decode(30171) + answers[StateHolder.AccessVersion][6].ToString() + StringTable.Decode(182540) };
                            string[] split = commandLine.Split(splitArgs, StringSplitOptions.RemoveEmptyEntries);
                            if (split.Length == 51)
                                Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[2].Grade = 1;
                        }
                        Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[3].Grade = 0;
                        try
                        {
                            // Task 3 opens report [6] in design view. Its header BackColor must
                            // equal 15064278, and its first header control, cast to a label, must
                            // use a decoded font name. A first control that is not a label throws
                            // InvalidCastException and leaves the task at 0.
                            accessApp.DoCmd.OpenReport(accessApp.CurrentProject.AllReports[answers[StateHolder.AccessVersion][6]].Name, Microsoft.Office.Interop.Access.AcView.acViewDesign, Type.Missing, Type.Missing, Microsoft.Office.Interop.Access.AcWindowMode.acWindowNormal, Type.Missing);
                            Microsoft.Office.Interop.Access.Report report = accessApp.Reports[answers[StateHolder.AccessVersion][6]];
                            if (report.Section[Microsoft.Office.Interop.Access.AcSection.acHeader].BackColor == 15064278)
                                if (((Microsoft.Office.Interop.Access.LabelClass)report.Section[Microsoft.Office.Interop.Access.AcSection.acHeader].Controls[0]).FontName == StringTable.Decode(745263))
                                    Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[3].Grade = 1;
                            accessApp.DoCmd.Close(Microsoft.Office.Interop.Access.AcObjectType.acReport, answers[StateHolder.AccessVersion][6], Microsoft.Office.Interop.Access.AcCloseSave.acSavePrompt);
                        }
                        catch
                        {
                        }
                        Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[4].Grade = 0;
                        try
                        {
                            accessApp.DoCmd.OpenForm(answers[StateHolder.AccessVersion][7], Microsoft.Office.Interop.Access.AcFormView.acDesign, Type.Missing, Type.Missing, Microsoft.Office.Interop.Access.AcFormOpenDataMode.acFormPropertySettings, Microsoft.Office.Interop.Access.AcWindowMode.acWindowNormal, Type.Missing);
                            Microsoft.Office.Interop.Access.Form form = accessApp.Forms[0];
                            // Task 4 requires form [7] to have DefaultView 2 and
                            // DatasheetAlternateBackColor 967423.
                            if (form.DefaultView == 2)
                                if (form.DatasheetAlternateBackColor == 967423)
                                    Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[4].Grade = 1;
                            accessApp.DoCmd.Close(Microsoft.Office.Interop.Access.AcObjectType.acForm, answers[StateHolder.AccessVersion][7], Microsoft.Office.Interop.Access.AcCloseSave.acSavePrompt);
                        }
                        catch { }
                        Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[5].Grade = 0;
                        try
                        {
                            accessApp.DoCmd.OpenForm(answers[StateHolder.AccessVersion][8], Microsoft.Office.Interop.Access.AcFormView.acDesign, Type.Missing, Type.Missing, Microsoft.Office.Interop.Access.AcFormOpenDataMode.acFormPropertySettings, Microsoft.Office.Interop.Access.AcWindowMode.acWindowNormal, Type.Missing);
                            Microsoft.Office.Interop.Access.Form form = accessApp.Forms[0];
                            // Task 5 needs form [8] to hold 14 controls in total, 12 of them in
                            // the detail section, and to have DefaultView 5.
                            if (form.Controls.Count == 14 && form.Section[Microsoft.Office.Interop.Access.AcSection.acDetail].Controls.Count == 12)
                                if (form.DefaultView == 5)
                                    Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[5].Grade = 1;
                            accessApp.DoCmd.Close(Microsoft.Office.Interop.Access.AcObjectType.acForm, answers[StateHolder.AccessVersion][8], Microsoft.Office.Interop.Access.AcCloseSave.acSavePrompt);
                        }
                        catch { }
                    }
                    // The tally again runs outside the database check and counts tasks graded
                    // above 0.
                    Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Grade = 0;
                    foreach (MOS2016_TASK task in Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks)
                        if (task.Grade > 0)
                            Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Grade++;
                    break;
                case 5:
                    answers = new Dictionary<string, object[]>();
                    answers.Add(StringTable.Decode(1986), new object[] { "" });
                    // Row roles for project 6: [0] and [2] are table names, [1] a field, and [3] a
                    // field name used in several tables. [4] and [5] are a field and its expected
                    // value, [6] and [9] query names, and [7], [8], [10], [11] and [12] expected
                    // SQL fragments. [13] names a table, a form and its record source.
                    answers.Add(StringTable.Decode(36425), new object[] { StringTable.Decode(230423), StringTable.Decode(750776), StringTable.Decode(155593), StringTable.Decode(141556), StringTable.Decode(750789), StringTable.Decode(750806), StringTable.Decode(734615), StringTable.Decode(750827), StringTable.Decode(750916), StringTable.Decode(750987), StringTable.Decode(47460), StringTable.Decode(751020), StringTable.Decode(751073), StringTable.Decode(47443) });
                    answers.Add(StringTable.Decode(17179), new object[] { StringTable.Decode(151609), StringTable.Decode(48231), StringTable.Decode(155635), StringTable.Decode(141577), StringTable.Decode(751126), StringTable.Decode(751145), StringTable.Decode(735275), StringTable.Decode(751168), StringTable.Decode(751259), StringTable.Decode(751332), StringTable.Decode(47536), StringTable.Decode(751365), StringTable.Decode(751428), StringTable.Decode(47519) });
                    if (database != null)
                    {
                        Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[0].Grade = 0;
                        try
                        {
                            // Task 0 requires field [1] of table [0] to have DAO Type code 4 and
                            // Attributes exactly 17, so any extra attribute flag changes the sum
                            // and fails.
                            if (accessApp.CurrentDb().TableDefs[answers[StateHolder.AccessVersion][0]].Fields[answers[StateHolder.AccessVersion][1]].Type == 4)
                                if (accessApp.CurrentDb().TableDefs[answers[StateHolder.AccessVersion][0]].Fields[answers[StateHolder.AccessVersion][1]].Attributes == 17)
                                    Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[0].Grade = 1;
                        }
                        catch { }
                        Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[1].Grade = 0;
                        try
                        {
                            // Task 1 applies the same type and attribute test to field [3] of
                            // table [2] and requires field [4] to have Type code 10. Among the
                            // table's rows, exactly one two-column row must have [3] equal to a
                            // decoded value and [4] equal to [5]. Zero or two such rows fail, and
                            // rows with another column count are ignored.
                            if (accessApp.CurrentDb().TableDefs[answers[StateHolder.AccessVersion][2]].Fields[answers[StateHolder.AccessVersion][3]].Type == 4)
                                if (accessApp.CurrentDb().TableDefs[answers[StateHolder.AccessVersion][2]].Fields[answers[StateHolder.AccessVersion][3]].Attributes == 17)
                                    if (accessApp.CurrentDb().TableDefs[answers[StateHolder.AccessVersion][2]].Fields[answers[StateHolder.AccessVersion][4]].Type == 10)
                                    {
                                        ADODB.Recordset records = null;
                                        object affected = null;
                                        int matches = 0;
                                        records = accessApp.CurrentProject.Connection.Execute(StringTable.Decode(100697) + answers[StateHolder.AccessVersion][2].ToString(), out affected, -1);
                                        while (!records.EOF)
                                        {
                                            if (records.Fields.Count == 2)
                                                if (records.Fields[answers[StateHolder.AccessVersion][3]].Value.ToString() == StringTable.Decode(16461))
                                                    if (records.Fields[answers[StateHolder.AccessVersion][4]].Value.ToString() == answers[StateHolder.AccessVersion][5].ToString())
                                                        matches++;
                                            records.MoveNext();
                                        }
                                        if (matches == 1)
                                            Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[1].Grade = 1;
                                    }
                        }
                        catch { }
                        Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[2].Grade = 0;
                        try
                        {
                            // Task 2 needs field [3] of table [13] to have Type code 4.
                            if (accessApp.CurrentDb().TableDefs[answers[StateHolder.AccessVersion][13]].Fields[answers[StateHolder.AccessVersion][3]].Type == 4)
                                Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[2].Grade = 1;
                        }
                        catch { }
                        Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[3].Grade = 0;
                        try
                        {
                            string sql = accessApp.CurrentDb().QueryDefs[answers[StateHolder.AccessVersion][6]].SQL;
                            // Task 3 first needs DynamicCallSites2.ContainsText to accept the
                            // query SQL with [7] or [8]. It then executes a decoded command built
                            // from [13] and [3]. The result must have one column, named by a
                            // decoded string, whose value as text equals the RecordCount of table
                            // [13] as text.
                            if (DynamicCallSites2.ContainsText(sql, answers[StateHolder.AccessVersion][7].ToString()) || DynamicCallSites2.ContainsText(sql, answers[StateHolder.AccessVersion][8].ToString()))
                            {
                                ADODB.Recordset records = null;
                                object affected = null;
                                ADODB.Connection connection = accessApp.CurrentProject.Connection;
                                records = connection.Execute(string.Concat(StringTable.Decode(751491), answers[StateHolder.AccessVersion][13].ToString(), StringTable.Decode(100910), answers[StateHolder.AccessVersion][3].ToString(), StringTable.Decode(445767)), out affected, -1);
                                if (records.Fields.Count == 1)
                                    if (records.Fields[StringTable.Decode(751548)].Value.ToString() == accessApp.CurrentDb().TableDefs[answers[StateHolder.AccessVersion][13]].RecordCount.ToString())
                                        Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[3].Grade = 1;
                            }
                        }
                        catch { }
                        Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[4].Grade = 0;
                        try
                        {
                            // Task 4 normalises the query SQL as the previous case does, with [0]
                            // and [13] as qualifiers, and splits it on the same six separators.
                            // Part 0 must contain [10] and either [11] or [12]. Part 2 must equal
                            // [10] plus a decoded suffix without trimming, so surrounding spaces
                            // make it fail.
                            string sql = accessApp.CurrentDb().QueryDefs[answers[StateHolder.AccessVersion][9]].SQL.Trim().Replace(StringTable.Decode(38083), "").Replace(StringTable.Decode(38086), "").Replace(answers[StateHolder.AccessVersion][0].ToString() + StringTable.Decode(1005), "").Replace(answers[StateHolder.AccessVersion][13].ToString() + StringTable.Decode(1005), "").Replace(Environment.NewLine, "");
                            string[] sqlParts = sql.Split(new string[] { StringTable.Decode(176602), StringTable.Decode(732437), StringTable.Decode(748108), StringTable.Decode(121138), StringTable.Decode(748121), StringTable.Decode(750763) }, StringSplitOptions.RemoveEmptyEntries);
                            if (sqlParts[0].Contains(answers[StateHolder.AccessVersion][10].ToString()))
                                if (sqlParts[0].Contains(answers[StateHolder.AccessVersion][11].ToString()) || sqlParts[0].Contains(answers[StateHolder.AccessVersion][12].ToString()))
                                    if (sqlParts[2].Equals(answers[StateHolder.AccessVersion][10].ToString() + StringTable.Decode(20218)))
                                        Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[4].Grade = 1;
                        }
                        catch { }
                        Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[5].Grade = 0;
                        try
                        {
                            accessApp.DoCmd.OpenForm(answers[StateHolder.AccessVersion][13], Microsoft.Office.Interop.Access.AcFormView.acDesign, Type.Missing, Type.Missing, Microsoft.Office.Interop.Access.AcFormOpenDataMode.acFormPropertySettings, Microsoft.Office.Interop.Access.AcWindowMode.acWindowNormal, Type.Missing);
                            Microsoft.Office.Interop.Access.Form form = accessApp.Forms[0];
                            // Task 5 requires form [13] to hold 8 detail controls and 1 header
                            // control and to use [13] itself as its RecordSource.
                            if (form.Section[Microsoft.Office.Interop.Access.AcSection.acDetail].Controls.Count == 8)
                                if (form.Section[Microsoft.Office.Interop.Access.AcSection.acHeader].Controls.Count == 1)
                                    if (form.RecordSource == answers[StateHolder.AccessVersion][13].ToString())
                                        Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[5].Grade = 1;
                            accessApp.DoCmd.Close(Microsoft.Office.Interop.Access.AcObjectType.acForm, answers[StateHolder.AccessVersion][13], Microsoft.Office.Interop.Access.AcCloseSave.acSavePrompt);
                        }
                        catch { }
                    }
                    // The tally again runs outside the database check and counts tasks graded
                    // above 0.
                    Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Grade = 0;
                    foreach (MOS2016_TASK task in Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks)
                        if (task.Grade > 0)
                            Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Grade++;
                    break;
            }
            // The return value carries no grading information; the results live in the task and
            // project Grade fields set above.
            return 0;
        }
    }
}
