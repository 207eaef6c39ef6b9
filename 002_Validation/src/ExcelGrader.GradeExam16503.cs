/*
 * Grades one Access exam project by inspecting a student database through Access automation. It
 * writes a 0 or 1 grade for each task, and a project total, into
 * DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1]. It first looks for
 * an already open database whose name holds a project marker, relaunching Access between passes;
 * if none is found it closes matching processes, creates a fresh instance and opens the project
 * file under StateHolder.DatabasePath. A switch on projectNumber - 1 then builds a table of
 * expected names and values keyed by StateHolder.AccessVersion and runs that project's checks,
 * most in their own try/catch, reading Databases[0] or CurrentProject rather than the located
 * database. A branch then sets the project grade to its count of passed tasks.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Access = Microsoft.Office.Interop.Access;
using Dao = Microsoft.Office.Interop.Access.Dao;

namespace Validation
{
    internal partial class ExcelGrader
    {
        /// <summary>
        /// Grades project projectNumber, which is 1-based: case 0 of the switch below is project 1,
        /// and Projects is indexed with projectNumber - 1 throughout. The return value is 0 on
        /// every path, so callers read the grades from DynamicBinder.Entries rather than from the
        /// result. A projectNumber outside 1 to 6 matches no case, so after the Access setup
        /// nothing is graded.
        /// </summary>
        private int GradeExam16503(int reserved, int projectNumber)
        {
            // Both are declared outside the polling loop because database carries its result out:
            // after the loop it decides whether the fallback launch runs, and later whether each
            // project's checks run at all.
            Dao.Databases databases = null;
            Dao.Database database = null;
            // AttachAccess fills AccessApplication through the ref argument. When it leaves the
            // field null, the polling loop is skipped entirely and the fallback below creates a
            // new instance straight away.
            AttachAccess(ref AccessApplication);
            // The stopwatch starts here, so the time limit includes every Quit and AttachAccess
            // call made inside the loop, not just the time spent scanning databases.
            Stopwatch stopwatch = new Stopwatch();
            stopwatch.Start();
            // Polls for up to 5 seconds for an open database whose lower-cased name contains the
            // project marker. Every exception is swallowed, so a failing COM call just repeats the
            // loop until time runs out or AccessApplication becomes null.
            while (AccessApplication != null && stopwatch.ElapsedMilliseconds < 5000L)
            {
                try
                {
                    // Only the first workspace's Databases collection is searched. It is read
                    // again on every pass because the previous pass may have replaced
                    // AccessApplication with a new instance.
                    databases = AccessApplication.DBEngine.Workspaces[0].Databases;
                    database = null;
                    if (databases != null)
                    {
                        // The count is only tested against zero. With an empty collection the scan
                        // is skipped and control goes straight to the quit-and-reattach step
                        // below.
                        short count = (short)databases.Count;
                        if (count > 0)
                        {
                            // The first database whose lower-cased name contains the marker wins;
                            // any later databases in the collection are not looked at.
                            foreach (object item in databases)
                            {
                                Dao.Database candidate = item as Dao.Database;
                                string name = candidate.Name.ToLower();
                                // The marker is a StringTable string followed by the decimal
                                // project number. Contains also accepts longer numbers: for
                                // projectNumber 1, a name holding that string followed by 12
                                // matches as well, since it contains the string plus 1.
                                if (name.Contains(StringTable.Decode(732057) + projectNumber.ToString()))
                                {
                                    database = candidate;
                                    break;
                                }
                            }
                            // The inner break only leaves the foreach; this second test leaves the
                            // polling loop while keeping the match in database.
                            if (database != null)
                            {
                                break;
                            }
                        }
                    }
                    // No match in this instance: Access is quit with acQuitSaveAll, which saves
                    // its open objects, the field is cleared, and AttachAccess is asked for an
                    // instance again before the next pass. If AttachAccess yields null, the while
                    // condition ends the loop and the fallback runs.
                    if (database == null)
                    {
                        AccessApplication.Quit(Access.AcQuitOption.acQuitSaveAll);
                        AccessApplication = null;
                        AttachAccess(ref AccessApplication);
                    }
                }
                catch
                {
                }
            }
            // Fallback when polling found nothing: matching processes are closed, and a new
            // instance is created from the ProgID. This replaces AccessApplication, so any instance
            // attached above is no longer used.
            if (database == null)
            {
                // Processes matching a StringTable name are closed through MaintenanceRunner
                // before the new instance is created. The true argument makes GetTypeFromProgID
                // throw when the ProgID is not registered, and that line is outside any try, so
                // the exception leaves this method.
                MaintenanceRunner.CloseProcess(StringTable.Decode(114134));
                this.AccessApplication = (Access.Application)Activator.CreateInstance(Type.GetTypeFromProgID(StringTable.Decode(227817), true));
                try
                {
                    // The path is built from DatabasePath, a StringTable segment, the project
                    // number and a second segment, with the file name appended next. For
                    // projectNumber 2 it reads DatabasePath + segment + "2" + segment + name +
                    // suffix.
                    string path = StateHolder.DatabasePath + StringTable.Decode(732088) + projectNumber.ToString() + StringTable.Decode(33990);
                    // The entry's Filename decides the last part of the path: a non-empty Filename
                    // is used as is, while an empty one falls back to a StringTable stem followed
                    // by the project number.
                    bool hasFilename = DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Filename != "";
                    if (hasFilename)
                    {
                        // Example: a Filename of exam gives path + "exam" + the StringTable suffix
                        // 115531. The same suffix ends the alternative name below, and it
                        // reappears in the backup and link checks of later projects.
                        path = path + DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Filename + StringTable.Decode(115531);
                    }
                    else
                    {
                        path = path + StringTable.Decode(36430) + projectNumber.ToString() + StringTable.Decode(115531);
                    }
                    // If the file is absent, database stays null and every branch skips its
                    // checks. Only the project totals are then recounted from task grades already
                    // stored, and for project 1 not even those.
                    if (File.Exists(path))
                    {
                        // OpenDatabase gets an empty second argument, and CurrentDb then takes the
                        // handle from the newly created instance. Any failure in this block is
                        // swallowed and leaves database null.
                        OpenDatabase(path, "");
                        database = this.AccessApplication.CurrentDb();
                    }
                }
                catch
                {
                }
            }
            // Each case fills the dictionary with three rows keyed by StringTable strings, and
            // StateHolder.AccessVersion picks the row of expected values. An AccessVersion
            // matching no key makes each lookup throw KeyNotFoundException: inside a try that only
            // zeroes the task, but lookups outside a try leave the method.
            Dictionary<string, object[]> dictionary = null;
            // Case k grades project k + 1; each case has its own row layout, so the same index
            // means different things in different cases.
            switch (projectNumber - 1)
            {
                case 0:
                    dictionary = new Dictionary<string, object[]>();
                    // This row holds a single empty string, so under its key every read of index 1
                    // or higher is out of range and those checks fail.
                    dictionary.Add(StringTable.Decode(1986), new object[] { "" });
                    // Row layout in this branch: [0] is the table, form and query-suffix name, [1]
                    // the expected record count, [2] the sort field and text-box name, [3] the
                    // related table and query prefix, [4] and [5] the relation field names, and
                    // [6] and [7] the expected start and end of the query SQL.
                    dictionary.Add(StringTable.Decode(36425), new object[]
                    {
                        StringTable.Decode(732135),
                        5900,
                        StringTable.Decode(732148),
                        StringTable.Decode(732167),
                        StringTable.Decode(732178),
                        StringTable.Decode(732178),
                        StringTable.Decode(732191),
                        StringTable.Decode(732256),
                        StringTable.Decode(173601)
                    });
                    // Same layout as the previous row, with its own names and SQL fragments; the
                    // expected record count is again 5900.
                    dictionary.Add(StringTable.Decode(17179), new object[]
                    {
                        StringTable.Decode(115459),
                        5900,
                        StringTable.Decode(732285),
                        StringTable.Decode(115444),
                        StringTable.Decode(732306),
                        StringTable.Decode(732306),
                        StringTable.Decode(732325),
                        StringTable.Decode(732398),
                        StringTable.Decode(115444)
                    });
                    if (database != null)
                    {
                        // tableDef starts null, so a failed lookup inside the try stays visible to
                        // the two checks that follow, which both test it for null.
                        Dao.TableDef tableDef = null;
                        try
                        {
                            // The table is taken from Databases[0] of the first workspace, not
                            // through the database variable. A missing table leaves tableDef null,
                            // which fails tasks 0 and 1 without throwing.
                            tableDef = this.AccessApplication.DBEngine.Workspaces[0].Databases[0].TableDefs[dictionary[StateHolder.AccessVersion][0]];
                        }
                        catch
                        {
                        }
                        // Each task grade is set to 0 before its check, so a check that throws or
                        // does not match leaves 0 rather than a 1 stored by an earlier run.
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[0].Grade = 0;
                        if (tableDef != null)
                        {
                            // Task 0 needs an exact record count: with 5900 expected, 5899 or 5901
                            // both fail. This lookup sits outside any try, and the (int) unbox
                            // works because 5900 is boxed as an int.
                            if (tableDef.RecordCount == (int)dictionary[StateHolder.AccessVersion][1])
                            {
                                DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[0].Grade = 1;
                            }
                        }
                        // From OpenTable through Close, task 1's datasheet steps are outside any
                        // try, so an exception there leaves the method with tasks 2 to 5 not yet
                        // set.
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[1].Grade = 0;
                        if (tableDef != null)
                        {
                            // The table is opened in datasheet view so its saved sort can be read
                            // from Screen.ActiveDatasheet, which is taken to be the datasheet just
                            // opened.
                            this.AccessApplication.DoCmd.OpenTable(tableDef.Name, Access.AcView.acViewNormal, Access.AcOpenDataMode.acEdit);
                            Access.Form datasheet = this.AccessApplication.Screen.ActiveDatasheet;
                            // Two StringTable substrings are stripped from OrderBy before it is
                            // compared with [0], a StringTable joining string and [2]. An OrderBy
                            // holding any further sort text fails the comparison.
                            string orderBy = datasheet.OrderBy.Replace(StringTable.Decode(38083), "").Replace(StringTable.Decode(38086), "");
                            if (orderBy == dictionary[StateHolder.AccessVersion][0].ToString() + StringTable.Decode(1005) + dictionary[StateHolder.AccessVersion][2].ToString())
                            {
                                // The sort must also be applied on load; a matching OrderBy alone
                                // leaves task 1 at 0.
                                if (this.AccessApplication.Screen.ActiveDatasheet.OrderByOnLoad)
                                {
                                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[1].Grade = 1;
                                }
                            }
                            // acSaveNo closes the datasheet without saving changes made to it.
                            this.AccessApplication.DoCmd.Close(Access.AcObjectType.acTable, tableDef.Name, Access.AcCloseSave.acSaveNo);
                        }
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[2].Grade = 0;
                        // Each relation is tested in its own try, so a relation whose Fields[0]
                        // cannot be read is skipped instead of ending the scan. The first relation
                        // matching both tables, both field names and the attribute value sets task
                        // 2 and stops the loop.
                        foreach (Dao.Relation relation in this.AccessApplication.DBEngine.Workspaces[0].Databases[0].Relations)
                        {
                            try
                            {
                                // ForeignTable must be [0] and Table must be [3]; a relation
                                // declared in the opposite direction does not match.
                                if (relation.ForeignTable == dictionary[StateHolder.AccessVersion][0].ToString())
                                {
                                    if (relation.Table == dictionary[StateHolder.AccessVersion][3].ToString())
                                    {
                                        // Only Fields[0] of the relation is compared, so for a
                                        // relation over several fields the remaining field pairs
                                        // are not checked.
                                        if (relation.Fields[0].Name == dictionary[StateHolder.AccessVersion][4].ToString())
                                        {
                                            if (relation.Fields[0].ForeignName == dictionary[StateHolder.AccessVersion][5].ToString())
                                            {
                                                // Attributes must equal 16777216 exactly, so a
                                                // relation with any further attribute bit set fails.
                                                if (relation.Attributes == 16777216)
                                                {
                                                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[2].Grade = 1;
                                                    break;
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
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[3].Grade = 0;
                        try
                        {
                            // The query name is [3] followed directly by [0] with no separator:
                            // names A and B give a query named AB.
                            Dao.QueryDef queryDef = this.AccessApplication.DBEngine.Workspaces[0].Databases[0].QueryDefs[dictionary[StateHolder.AccessVersion][3].ToString() + dictionary[StateHolder.AccessVersion][0].ToString()];
                            string sqlText = queryDef.SQL.Trim();
                            // Only the start and end of the trimmed SQL are compared, against [6]
                            // and [7]; the text between them is not checked.
                            if (sqlText.StartsWith(dictionary[StateHolder.AccessVersion][6].ToString()))
                            {
                                if (sqlText.EndsWith(dictionary[StateHolder.AccessVersion][7].ToString()))
                                {
                                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[3].Grade = 1;
                                }
                            }
                        }
                        catch
                        {
                        }
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[4].Grade = 0;
                        try
                        {
                            // The form named [0] is opened in design view. Forms[0] then refers to
                            // the first open form, which is this one only while no other form is
                            // open.
                            this.AccessApplication.DoCmd.OpenForm(dictionary[StateHolder.AccessVersion][0], Access.AcFormView.acDesign, Type.Missing, Type.Missing, Access.AcFormOpenDataMode.acFormPropertySettings, Access.AcWindowMode.acWindowNormal, Type.Missing);
                            Access.Form form = this.AccessApplication.Forms[0];
                            // Control [2] must be a text box: for another control type the as-cast
                            // gives null, reading DefaultValue throws, and the catch leaves task 4
                            // at 0.
                            string defaultValue = (form.Controls[dictionary[StateHolder.AccessVersion][2]] as Access.TextBoxClass).DefaultValue;
                            if (defaultValue == StringTable.Decode(206959))
                            {
                                // Only the first combo box in section 0 is examined, because the
                                // break below runs whether or not that combo box matched.
                                foreach (Access.Control control in form.get_Section(0).Controls)
                                {
                                    Access.ComboBoxClass comboBox = control as Access.ComboBoxClass;
                                    if (comboBox != null)
                                    {
                                        // ControlSource must equal [5], the same name the relation
                                        // check expects as the foreign field name.
                                        if (comboBox.ControlSource == dictionary[StateHolder.AccessVersion][5].ToString())
                                        {
                                            if (comboBox.LimitToList)
                                            {
                                                // ColumnCount must be exactly 2; a combo box with 3
                                                // columns fails even if every other property
                                                // matches.
                                                if (comboBox.ColumnCount == 2)
                                                {
                                                    // Either condition is enough: ColumnWidths may start
                                                    // with one StringTable value or end with the other.
                                                    if (comboBox.ColumnWidths.StartsWith(StringTable.Decode(45145)) || comboBox.ColumnWidths.EndsWith(StringTable.Decode(45173)))
                                                    {
                                                        string rowSource = comboBox.RowSource.Trim();
                                                        // The row source must end with a StringTable string,
                                                        // the related table name [3] and a second
                                                        // StringTable string; any leading text of the row
                                                        // source is not compared.
                                                        string expectedEnd = StringTable.Decode(732437) + dictionary[StateHolder.AccessVersion][3].ToString() + StringTable.Decode(20218);
                                                        if (rowSource.EndsWith(expectedEnd))
                                                        {
                                                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[4].Grade = 1;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        break;
                                    }
                                }
                            }
                            // The close is inside the same try, so it is skipped whenever an
                            // earlier line throws, and the form then stays open in design view.
                            this.AccessApplication.DoCmd.Close(Access.AcObjectType.acForm, dictionary[StateHolder.AccessVersion][0], Access.AcCloseSave.acSavePrompt);
                        }
                        catch
                        {
                        }
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[5].Grade = 0;
                        try
                        {
                            // Only the first report in AllReports is graded, whatever its name.
                            // With no reports the index throws and task 5 stays 0.
                            string reportName = this.AccessApplication.CurrentProject.AllReports[0].Name;
                            this.AccessApplication.DoCmd.OpenReport(reportName, Access.AcView.acViewDesign, Type.Missing, Type.Missing, Access.AcWindowMode.acWindowNormal, Type.Missing);
                            Access.Report report = this.AccessApplication.Reports[0];
                            // The report must have exactly 11 controls across all sections, sort
                            // on load, and have no controls in section 5.
                            if (report.Controls.Count == 11)
                            {
                                if (report.OrderByOnLoad)
                                {
                                    Access._Section section = report.get_Section(5);
                                    if (section.Controls.Count == 0)
                                    {
                                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[5].Grade = 1;
                                    }
                                }
                            }
                            // The report is closed by looking up the name of AllReports[0] again.
                            this.AccessApplication.DoCmd.Close(Access.AcObjectType.acReport, this.AccessApplication.CurrentProject.AllReports[0].Name, Access.AcCloseSave.acSavePrompt);
                        }
                        catch
                        {
                        }
                        // The project grade is rebuilt from zero by counting every task in Tasks
                        // whose Grade is above 0: task grades 1,0,1,1,0,1 give 4. Unlike the other
                        // branches, this recount sits inside the database check, so with no
                        // database the total is left as it was.
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Grade = 0;
                        foreach (DynamicBinder.MOS2016_TASK task in DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks)
                        {
                            if (task.Grade > 0)
                            {
                                DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Grade++;
                            }
                        }
                    }
                    break;
                case 1:
                    {
                        dictionary = new Dictionary<string, object[]>();
                        dictionary.Add(StringTable.Decode(1986), new object[] { "" });
                        // Row layout in this branch: [0] and [1] are names spliced into the SQL
                        // commands, [2] and [3] are name prefixes, [6] a shared suffix, [7] and
                        // [8] the two expected values 64 and 86, [9] and [10] the accepted query
                        // texts, [11] the expected piece count 856, and [12] and [13] the link
                        // field names.
                        dictionary.Add(StringTable.Decode(36425), new object[]
                        {
                            StringTable.Decode(732448),
                            StringTable.Decode(732463),
                            StringTable.Decode(732478),
                            StringTable.Decode(38319),
                            StringTable.Decode(71521),
                            StringTable.Decode(732491),
                            StringTable.Decode(230423),
                            64,
                            86,
                            StringTable.Decode(732506),
                            StringTable.Decode(732774),
                            856,
                            StringTable.Decode(71182),
                            StringTable.Decode(733042)
                        });
                        // Same layout as the previous row; the numeric values 64, 86 and 856 are
                        // the same in both rows.
                        dictionary.Add(StringTable.Decode(17179), new object[]
                        {
                            StringTable.Decode(732448),
                            StringTable.Decode(733059),
                            StringTable.Decode(146953),
                            StringTable.Decode(38407),
                            StringTable.Decode(71521),
                            StringTable.Decode(71532),
                            StringTable.Decode(733076),
                            64,
                            86,
                            StringTable.Decode(733093),
                            StringTable.Decode(733357),
                            856,
                            StringTable.Decode(733621),
                            StringTable.Decode(73329)
                        });
                        if (database != null)
                        {
                            // objectName is [3] + [6]. It names the report, the datasheet form,
                            // the subform's source object and the exported file checked below.
                            string objectName = dictionary[StateHolder.AccessVersion][3].ToString() + dictionary[StateHolder.AccessVersion][6].ToString();
                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[0].Grade = 0;
                            try
                            {
                                ADODB.Recordset recordset = null;
                                object affected = null;
                                // Task 0 chains three ADO commands through AccessConnection. The
                                // first result's StringTable.Decode(114482) field must be 1; then
                                // a command built with [1] and the first row's
                                // StringTable.Decode(26957) value must also give 1. Finally a
                                // third command must return exactly two rows.
                                ADODB.Connection accessConnection = this.AccessApplication.CurrentProject.AccessConnection;
                                recordset = accessConnection.Execute(StringTable.Decode(114301) + dictionary[StateHolder.AccessVersion][0] + StringTable.Decode(114455), out affected, -1);
                                int firstValue = 0;
                                // Convert.ToInt32 of a DBNull value throws, which ends the check
                                // with task 0 at 0.
                                firstValue = Convert.ToInt32(recordset.Fields[StringTable.Decode(114482)].Value);
                                if (firstValue == 1)
                                {
                                    // The second command is built from the first recordset's
                                    // StringTable.Decode(26957) field, which is read before the
                                    // assignment replaces recordset.
                                    recordset = accessConnection.Execute(StringTable.Decode(114497) + dictionary[StateHolder.AccessVersion][1] + StringTable.Decode(114633) + recordset.Fields[StringTable.Decode(26957)].Value.ToString() + StringTable.Decode(114678), out affected, -1);
                                    firstValue = Convert.ToInt32(recordset.Fields[StringTable.Decode(114482)].Value);
                                    if (firstValue == 1)
                                    {
                                        // The third command uses the StringTable.Decode(26957)
                                        // value of the second recordset in the same way.
                                        recordset = accessConnection.Execute(StringTable.Decode(114703) + recordset.Fields[StringTable.Decode(26957)].Value.ToString() + StringTable.Decode(202239), out affected, -1);
                                        firstValue = Convert.ToInt32(recordset.Fields[StringTable.Decode(114812)].Value);
                                        // MoveNext runs before the row count is checked. With only
                                        // one row, reading the field after EOF throws, which the
                                        // catch turns into a grade of 0.
                                        recordset.MoveNext();
                                        int secondValue = Convert.ToInt32(recordset.Fields[StringTable.Decode(114812)].Value);
                                        recordset.MoveNext();
                                        // After two MoveNext calls EOF must be true, so a third
                                        // row fails the task. With [7] = 64 and [8] = 86, rows 86
                                        // then 64 pass, as do 64 then 86; 64 then 64 fails.
                                        if (recordset.EOF)
                                        {
                                            if ((firstValue == (int)dictionary[StateHolder.AccessVersion][7] && secondValue == (int)dictionary[StateHolder.AccessVersion][8])
                                                || (firstValue == (int)dictionary[StateHolder.AccessVersion][8] && secondValue == (int)dictionary[StateHolder.AccessVersion][7]))
                                            {
                                                DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[0].Grade = 1;
                                            }
                                        }
                                    }
                                }
                            }
                            catch
                            {
                            }
                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[1].Grade = 0;
                            try
                            {
                                // The query name is [2] + [6]. Its SQL is trimmed and passed
                                // through DynamicCallSites2.NormalizeSql, then four strings are
                                // removed from it: the lower-cased [2] or [6], each followed by
                                // one of two StringTable strings.
                                Dao.QueryDef queryDef = this.AccessApplication.DBEngine.Workspaces[0].Databases[0].QueryDefs[dictionary[StateHolder.AccessVersion][2].ToString() + dictionary[StateHolder.AccessVersion][6].ToString()];
                                string sqlText = queryDef.SQL.Trim();
                                sqlText = DynamicCallSites2.NormalizeSql(sqlText);
                                sqlText = sqlText.Replace(dictionary[StateHolder.AccessVersion][2].ToString().ToLower() + StringTable.Decode(1005), "").Replace(dictionary[StateHolder.AccessVersion][6].ToString().ToLower() + StringTable.Decode(172967), "").Replace(dictionary[StateHolder.AccessVersion][2].ToString().ToLower() + StringTable.Decode(172967), "").Replace(dictionary[StateHolder.AccessVersion][6].ToString().ToLower() + StringTable.Decode(1005), "");
                                // The remaining text must equal [9] or [10] exactly, so either of
                                // the two stored forms passes.
                                if (sqlText == dictionary[StateHolder.AccessVersion][9].ToString() || sqlText == dictionary[StateHolder.AccessVersion][10].ToString())
                                {
                                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[1].Grade = 1;
                                }
                            }
                            catch
                            {
                            }
                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[2].Grade = 0;
                            // The exported file sits at DatabasePath, a StringTable segment, [3] +
                            // [6] and a StringTable suffix. This check has no try, so an exception
                            // while reading the file leaves the method.
                            string exportPath = StateHolder.DatabasePath + StringTable.Decode(80699) + dictionary[StateHolder.AccessVersion][3].ToString() + dictionary[StateHolder.AccessVersion][6].ToString() + StringTable.Decode(315968);
                            if (File.Exists(exportPath))
                            {
                                // The file is read through a path built with objectName, which is
                                // the same [3] + [6] text used for exportPath.
                                string content = File.ReadAllText(StateHolder.DatabasePath + StringTable.Decode(80699) + objectName + StringTable.Decode(315968));
                                string[] separators = new string[1];
                                // The text is split on one separator built around objectName, with
                                // empty pieces dropped, and task 2 needs exactly [11] pieces, 856
                                // in both rows. Content shaped X, separator, Y, separator gives 2
                                // pieces.
                                separators[0] = StringTable.Decode(30171) + objectName + StringTable.Decode(182540);
                                string[] parts = content.Split(separators, StringSplitOptions.RemoveEmptyEntries);
                                if (parts.Length == (int)dictionary[StateHolder.AccessVersion][11])
                                {
                                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[2].Grade = 1;
                                }
                            }
                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[3].Grade = 0;
                            try
                            {
                                // AllReports[objectName] throws when no such report exists,
                                // leaving task 3 at 0; the name read back is the one passed to
                                // OpenReport.
                                string reportName = this.AccessApplication.CurrentProject.AllReports[objectName].Name;
                                this.AccessApplication.DoCmd.OpenReport(reportName, Access.AcView.acViewDesign, Type.Missing, Type.Missing, Access.AcWindowMode.acWindowNormal, Type.Missing);
                                Access.Report report = this.AccessApplication.Reports[objectName];
                                // Section 1 must have the back colour 14410725, and its first
                                // control must be a label whose FontName equals a StringTable
                                // value. A first control of another type makes the cast throw and
                                // leaves task 3 at 0.
                                if (report.get_Section(1).BackColor == 14410725)
                                {
                                    object label = report.get_Section(1).Controls[0];
                                    if (((Access.LabelClass)label).FontName == StringTable.Decode(116541))
                                    {
                                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[3].Grade = 1;
                                    }
                                }
                                this.AccessApplication.DoCmd.Close(Access.AcObjectType.acReport, objectName, Access.AcCloseSave.acSavePrompt);
                            }
                            catch
                            {
                            }
                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[4].Grade = 0;
                            try
                            {
                                // The datasheet form is opened in design view, and Forms[0] is
                                // taken as that form.
                                this.AccessApplication.DoCmd.OpenForm(objectName, Access.AcFormView.acDesign, Type.Missing, Type.Missing, Access.AcFormOpenDataMode.acFormPropertySettings, Access.AcWindowMode.acWindowNormal, Type.Missing);
                                Access.Form form = this.AccessApplication.Forms[0];
                                // DefaultView must be 2 and DatasheetAlternateBackColor 967423;
                                // both are compared as raw numbers.
                                if (form.DefaultView == 2)
                                {
                                    if (form.DatasheetAlternateBackColor == 967423)
                                    {
                                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[4].Grade = 1;
                                    }
                                }
                                this.AccessApplication.DoCmd.Close(Access.AcObjectType.acForm, objectName, Access.AcCloseSave.acSavePrompt);
                            }
                            catch
                            {
                            }
                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[5].Grade = 0;
                            try
                            {
                                // The form named [3] must hold exactly 9 controls, 8 of them in
                                // section 0, and the first subform found in section 0 decides task
                                // 5.
                                this.AccessApplication.DoCmd.OpenForm(dictionary[StateHolder.AccessVersion][3], Access.AcFormView.acDesign, Type.Missing, Type.Missing, Access.AcFormOpenDataMode.acFormPropertySettings, Access.AcWindowMode.acWindowNormal, Type.Missing);
                                Access.Form form = this.AccessApplication.Forms[0];
                                if (form.Controls.Count == 9)
                                {
                                    if (form.get_Section(0).Controls.Count == 8)
                                    {
                                        foreach (Access.Control control in form.get_Section(0).Controls)
                                        {
                                            Access.SubFormClass subForm = control as Access.SubFormClass;
                                            if (subForm != null)
                                            {
                                                if (subForm.SourceObject == objectName)
                                                {
                                                    // With one StringTable character removed,
                                                    // LinkChildFields must equal [13] + [12] or [12] +
                                                    // [13], so the two link fields may appear in either
                                                    // order. LinkMasterFields must then be the same raw
                                                    // string as LinkChildFields.
                                                    if (subForm.LinkChildFields.Replace(StringTable.Decode(20218), "") == dictionary[StateHolder.AccessVersion][13].ToString() + dictionary[StateHolder.AccessVersion][12].ToString()
                                                        || subForm.LinkChildFields.Replace(StringTable.Decode(20218), "") == dictionary[StateHolder.AccessVersion][12].ToString() + dictionary[StateHolder.AccessVersion][13].ToString())
                                                    {
                                                        if (subForm.LinkMasterFields == subForm.LinkChildFields)
                                                        {
                                                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[5].Grade = 1;
                                                        }
                                                    }
                                                }
                                                // The scan stops at the first subform, whether or
                                                // not it matched.
                                                break;
                                            }
                                        }
                                    }
                                }
                                this.AccessApplication.DoCmd.Close(Access.AcObjectType.acForm, dictionary[StateHolder.AccessVersion][3], Access.AcCloseSave.acSavePrompt);
                            }
                            catch
                            {
                            }
                        }
                        // This recount runs even when database is null, in which case it counts
                        // whatever task grades were already stored.
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Grade = 0;
                        foreach (DynamicBinder.MOS2016_TASK task in DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks)
                        {
                            if (task.Grade > 0)
                            {
                                DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Grade++;
                            }
                        }
                        break;
                    }
                case 2:
                    {
                        dictionary = new Dictionary<string, object[]>();
                        dictionary.Add(StringTable.Decode(1986), new object[] { "" });
                        // Row layout in this branch: [0] is a table, [1] the table opened as a
                        // datasheet, [2] a query name, [3] a field of table [0], [4] a datasheet
                        // control name, and [5] a further value for the expected SQL.
                        dictionary.Add(StringTable.Decode(36425), new object[]
                        {
                            StringTable.Decode(733636),
                            StringTable.Decode(733649),
                            StringTable.Decode(114267),
                            StringTable.Decode(733674),
                            StringTable.Decode(733687),
                            StringTable.Decode(733698)
                        });
                        dictionary.Add(StringTable.Decode(17179), new object[]
                        {
                            StringTable.Decode(145635),
                            StringTable.Decode(141882),
                            StringTable.Decode(114267),
                            StringTable.Decode(733674),
                            StringTable.Decode(733709),
                            StringTable.Decode(733724)
                        });
                        if (database != null)
                        {
                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[0].Grade = 0;
                            // Task 0 passes only when the database contains no reports at all;
                            // this count is not inside a try.
                            int reportCount = this.AccessApplication.CurrentProject.AllReports.Count;
                            if (reportCount == 0)
                            {
                                DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[0].Grade = 1;
                            }
                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[1].Grade = 0;
                            try
                            {
                                Dao.Field field = this.AccessApplication.DBEngine.Workspaces[0].Databases[0].TableDefs[dictionary[StateHolder.AccessVersion][0]].Fields[dictionary[StateHolder.AccessVersion][3]];
                                // Field [3] of table [0] must have Size 6 and be Required; the
                                // same field is fetched a second time for the Required test.
                                if (field.Size == 6)
                                {
                                    Dao.Field requiredField = this.AccessApplication.DBEngine.Workspaces[0].Databases[0].TableDefs[dictionary[StateHolder.AccessVersion][0]].Fields[dictionary[StateHolder.AccessVersion][3]];
                                    if (requiredField.Required)
                                    {
                                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[1].Grade = 1;
                                    }
                                }
                            }
                            catch
                            {
                            }
                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[2].Grade = 0;
                            try
                            {
                                // Table [1] is opened in datasheet view so that its column control
                                // [4] can be found through Screen.ActiveDatasheet.Controls.
                                this.AccessApplication.DoCmd.OpenTable(dictionary[StateHolder.AccessVersion][1], Access.AcView.acViewNormal, Access.AcOpenDataMode.acEdit);
                                object control = this.AccessApplication.Screen.ActiveDatasheet.Controls[dictionary[StateHolder.AccessVersion][4]];
                                var properties = ((Access.Control)control).Properties;
                                // A property named by a StringTable string is read through
                                // DynamicCallSites.GetPropertyValue and must equal
                                // StringTable.Decode(16461). A null value makes ToString throw and
                                // leaves task 2 at 0.
                                string propertyValue = (string)DynamicCallSites.GetPropertyValue(properties, StringTable.Decode(115890));
                                if (propertyValue.ToString() == StringTable.Decode(16461))
                                {
                                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[2].Grade = 1;
                                }
                                this.AccessApplication.DoCmd.Close(Access.AcObjectType.acTable, dictionary[StateHolder.AccessVersion][1], Access.AcCloseSave.acSavePrompt);
                            }
                            catch
                            {
                            }
                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[3].Grade = 0;
                            try
                            {
                                // A missing query [2] throws here and leaves task 3 at 0.
                                Dao.QueryDef queryDef = this.AccessApplication.DBEngine.Workspaces[0].Databases[0].QueryDefs[dictionary[StateHolder.AccessVersion][2]];
                                string sqlText = queryDef.SQL.Replace(StringTable.Decode(16022), "").Replace(StringTable.Decode(16030), "");
                                string[] lines = sqlText.Split(new string[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
                                if (lines.Length == 4)
                                {
                                    // The format string receives five arguments filled from [0],
                                    // [1], [2], [4] and [5] in that order; [3] is not among them.
                                    string expected = string.Format(StringTable.Decode(733735), new object[]
                                    {
                                        dictionary[StateHolder.AccessVersion][0],
                                        dictionary[StateHolder.AccessVersion][1],
                                        dictionary[StateHolder.AccessVersion][2],
                                        dictionary[StateHolder.AccessVersion][4],
                                        dictionary[StateHolder.AccessVersion][5]
                                    });
                                    if (expected == lines[2] + lines[3])
                                    {
                                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[3].Grade = 1;
                                    }
                                }
                            }
                            catch
                            {
                            }
                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[4].Grade = 0;
                            try
                            {
                                // The expected backup name is rebuilt from database.Name: the
                                // StringTable suffix is replaced by a StringTable infix, the
                                // current time in a StringTable pattern and the suffix again, and
                                // another substring is then swapped. A file is found only if its
                                // name carries the current time as that pattern renders it.
                                string timestamp = DateTime.Now.ToString(StringTable.Decode(132996));
                                string backupPath = database.Name.Replace(StringTable.Decode(115531), StringTable.Decode(133017) + timestamp + StringTable.Decode(115531)).Replace(StringTable.Decode(733838), StringTable.Decode(33990));
                                if (File.Exists(backupPath))
                                {
                                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[4].Grade = 1;
                                }
                            }
                            catch
                            {
                            }
                        }
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Grade = 0;
                        foreach (DynamicBinder.MOS2016_TASK task in DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks)
                        {
                            if (task.Grade > 0)
                            {
                                DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Grade++;
                            }
                        }
                        break;
                    }
                case 3:
                    dictionary = new Dictionary<string, object[]>();
                    dictionary.Add(StringTable.Decode(1986), new object[] { "" });
                    // Row layout in this branch: [0] is a report, [1] a query, [2] its expected
                    // SQL, [3] a form, [4] a label, [5] a combo box, [6] and [8] the position
                    // limits, [9] a table and [10] one of its fields. The limits are 65 and 65 in
                    // one row and 10 and 10 in the other.
                    dictionary.Add(StringTable.Decode(36425), new object[]
                    {
                        StringTable.Decode(38319),
                        StringTable.Decode(733875),
                        StringTable.Decode(733892),
                        StringTable.Decode(38243),
                        2,
                        3,
                        65,
                        1560,
                        65,
                        StringTable.Decode(37875),
                        StringTable.Decode(38015)
                    });
                    dictionary.Add(StringTable.Decode(17179), new object[]
                    {
                        StringTable.Decode(38407),
                        StringTable.Decode(734136),
                        StringTable.Decode(734169),
                        StringTable.Decode(183222),
                        2,
                        1,
                        10,
                        1560,
                        10,
                        StringTable.Decode(714692),
                        StringTable.Decode(38026)
                    });
                    if (database != null)
                    {
                        // Tasks 0 and 1 share one try, so an exception partway through the control
                        // scan keeps whichever of the two was already set to 1.
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[0].Grade = 0;
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[1].Grade = 0;
                        try
                        {
                            // AllReports[[0]] throws when the report is missing, and both tasks
                            // then stay 0.
                            string reportName = this.AccessApplication.CurrentProject.AllReports[dictionary[StateHolder.AccessVersion][0]].Name;
                            this.AccessApplication.DoCmd.OpenReport(reportName, Access.AcView.acViewDesign, Type.Missing, Type.Missing, Access.AcWindowMode.acWindowNormal, Type.Missing);
                            Access.Report report = this.AccessApplication.Reports[dictionary[StateHolder.AccessVersion][0]];
                            // Every control in section 1 is scanned. Task 0 needs an image whose
                            // name contains a StringTable fragment and whose Picture equals a
                            // StringTable value, and task 1 a text box whose ControlSource starts
                            // with a StringTable prefix; one matching control is enough for each.
                            foreach (Access.Control control in report.get_Section(1).Controls)
                            {
                                Access.ImageClass image = control as Access.ImageClass;
                                if (image != null)
                                {
                                    if (image.Name.Contains(StringTable.Decode(134627)))
                                    {
                                        if (image.Picture == StringTable.Decode(734475))
                                        {
                                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[0].Grade = 1;
                                        }
                                    }
                                }
                                Access.TextBoxClass textBox = control as Access.TextBoxClass;
                                if (textBox != null)
                                {
                                    if (textBox.ControlSource.StartsWith(StringTable.Decode(751555)))
                                    {
                                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[1].Grade = 1;
                                    }
                                }
                            }
                            this.AccessApplication.DoCmd.Close(Access.AcObjectType.acReport, dictionary[StateHolder.AccessVersion][0], Access.AcCloseSave.acSavePrompt);
                        }
                        catch
                        {
                        }
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[2].Grade = 0;
                        try
                        {
                            Dao.QueryDef queryDef = this.AccessApplication.DBEngine.Workspaces[0].Databases[0].QueryDefs[dictionary[StateHolder.AccessVersion][1]];
                            string[] lines = queryDef.SQL.Split(new string[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
                            string sqlText = lines[0].Replace(StringTable.Decode(38083) + dictionary[StateHolder.AccessVersion][0] + StringTable.Decode(751570), "") + lines[2];
                            if (DynamicCallSites2.SqlMatches(sqlText, dictionary[StateHolder.AccessVersion][2].ToString()))
                            {
                                DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[2].Grade = 1;
                            }
                        }
                        catch
                        {
                        }
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[3].Grade = 0;
                        try
                        {
                            // Form [3] is opened in design view so the positions of its label and
                            // combo box can be read.
                            this.AccessApplication.DoCmd.OpenForm(dictionary[StateHolder.AccessVersion][3], Access.AcFormView.acDesign, Type.Missing, Type.Missing, Access.AcFormOpenDataMode.acFormPropertySettings, Access.AcWindowMode.acWindowNormal, Type.Missing);
                            Access.Form form = this.AccessApplication.Forms[0];
                            object label = form.Controls[dictionary[StateHolder.AccessVersion][4]];
                            // The label [4] must start left of [6], and the gap between the combo
                            // box's Left and the label's Width must be under [8]. With both limits
                            // 65: label Left 0, Width 1440 and combo Left 1500 give 60 and pass,
                            // while combo Left 1510 gives 70 and fails.
                            if (((Access.LabelClass)label).Left < (int)dictionary[StateHolder.AccessVersion][6])
                            {
                                short comboLeft = ((Access.ComboBoxClass)form.Controls[dictionary[StateHolder.AccessVersion][5]]).Left;
                                short labelWidth = ((Access.LabelClass)form.Controls[dictionary[StateHolder.AccessVersion][4]]).Width;
                                // Math.Abs makes the test symmetric, so a combo box Left 60 below
                                // the label's Width passes just as one 60 above it does.
                                int distance = Math.Abs(comboLeft - labelWidth);
                                if (distance < (int)dictionary[StateHolder.AccessVersion][8])
                                {
                                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[3].Grade = 1;
                                }
                            }
                            this.AccessApplication.DoCmd.Close(Access.AcObjectType.acForm, dictionary[StateHolder.AccessVersion][3], Access.AcCloseSave.acSavePrompt);
                        }
                        catch
                        {
                        }
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[4].Grade = 0;
                        try
                        {
                            Dao.TableDef tableDef = this.AccessApplication.DBEngine.Workspaces[0].Databases[0].TableDefs[dictionary[StateHolder.AccessVersion][9]];
                            // Field [10] of table [9] must have Type 12, compared as a raw number.
                            if (tableDef.Fields[dictionary[StateHolder.AccessVersion][10]].Type == 12)
                            {
                                DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[4].Grade = 1;
                            }
                        }
                        catch
                        {
                        }
                    }
                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Grade = 0;
                    foreach (DynamicBinder.MOS2016_TASK task in DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks)
                    {
                        if (task.Grade > 0)
                        {
                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Grade++;
                        }
                    }
                    break;
                case 4:
                    dictionary = new Dictionary<string, object[]>();
                    dictionary.Add(StringTable.Decode(1986), new object[] { "" });
                    // Row layout in this branch: [0] is a table with fields [1], [2] and [3]; [4]
                    // a table with fields [5] and [6]; [7] a table and form with fields [8] and
                    // [9]; [10] and [13] are queries, [11] and [14] their expected SQL; [12] is a
                    // control name. The multi-line values end each line with Environment.NewLine.
                    dictionary.Add(StringTable.Decode(36425), new object[]
                    {
                        StringTable.Decode(734496),
                        StringTable.Decode(734509),
                        StringTable.Decode(734522),
                        StringTable.Decode(734541),
                        StringTable.Decode(734558),
                        StringTable.Decode(734579),
                        StringTable.Decode(734602),
                        StringTable.Decode(438754),
                        StringTable.Decode(734579),
                        StringTable.Decode(734602),
                        StringTable.Decode(734615),
                        StringTable.Decode(734628) + Environment.NewLine + StringTable.Decode(734743) + Environment.NewLine,
                        StringTable.Decode(116109),
                        StringTable.Decode(734830),
                        StringTable.Decode(734843) + Environment.NewLine + StringTable.Decode(735071) + Environment.NewLine + StringTable.Decode(735100) + Environment.NewLine
                    });
                    dictionary.Add(StringTable.Decode(17179), new object[]
                    {
                        StringTable.Decode(138032),
                        StringTable.Decode(735149),
                        StringTable.Decode(735164),
                        StringTable.Decode(735185),
                        StringTable.Decode(735208),
                        StringTable.Decode(735231),
                        StringTable.Decode(735149),
                        StringTable.Decode(735254),
                        StringTable.Decode(735231),
                        StringTable.Decode(735149),
                        StringTable.Decode(735275),
                        StringTable.Decode(735302) + Environment.NewLine + StringTable.Decode(735425) + Environment.NewLine,
                        StringTable.Decode(201006),
                        StringTable.Decode(734830),
                        StringTable.Decode(735518) + Environment.NewLine + StringTable.Decode(735782) + Environment.NewLine + StringTable.Decode(735813) + Environment.NewLine
                    });
                    if (database != null)
                    {
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[0].Grade = 0;
                        try
                        {
                            // Task 0 needs field [1] of table [0] to have Type 4 and Attributes
                            // 17, and fields [2] and [3] to have Type 7 and Size 8 each. Each
                            // field is fetched anew for every test, and any missing field throws
                            // into the catch.
                            Dao.Field field = this.AccessApplication.DBEngine.Workspaces[0].Databases[0].TableDefs[dictionary[StateHolder.AccessVersion][0]].Fields[dictionary[StateHolder.AccessVersion][1]];
                            if (field.Type == 4)
                            {
                                Dao.Field keyField = this.AccessApplication.DBEngine.Workspaces[0].Databases[0].TableDefs[dictionary[StateHolder.AccessVersion][0]].Fields[dictionary[StateHolder.AccessVersion][1]];
                                if (keyField.Attributes == 17)
                                {
                                    Dao.Field secondField = this.AccessApplication.DBEngine.Workspaces[0].Databases[0].TableDefs[dictionary[StateHolder.AccessVersion][0]].Fields[dictionary[StateHolder.AccessVersion][2]];
                                    if (secondField.Type == 7)
                                    {
                                        Dao.Field thirdField = this.AccessApplication.DBEngine.Workspaces[0].Databases[0].TableDefs[dictionary[StateHolder.AccessVersion][0]].Fields[dictionary[StateHolder.AccessVersion][3]];
                                        if (thirdField.Type == 7)
                                        {
                                            Dao.Field secondFieldSize = this.AccessApplication.DBEngine.Workspaces[0].Databases[0].TableDefs[dictionary[StateHolder.AccessVersion][0]].Fields[dictionary[StateHolder.AccessVersion][2]];
                                            if (secondFieldSize.Size == 8)
                                            {
                                                Dao.Field thirdFieldSize = this.AccessApplication.DBEngine.Workspaces[0].Databases[0].TableDefs[dictionary[StateHolder.AccessVersion][0]].Fields[dictionary[StateHolder.AccessVersion][3]];
                                                if (thirdFieldSize.Size == 8)
                                                {
                                                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[0].Grade = 1;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        catch
                        {
                        }
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[1].Grade = 0;
                        try
                        {
                            // Task 1 applies the same Type 4 and Attributes 17 test to field [5]
                            // of table [4], and needs Type 4 for field [6] as well.
                            Dao.Field field = this.AccessApplication.DBEngine.Workspaces[0].Databases[0].TableDefs[dictionary[StateHolder.AccessVersion][4]].Fields[dictionary[StateHolder.AccessVersion][5]];
                            if (field.Type == 4)
                            {
                                Dao.Field keyField = this.AccessApplication.DBEngine.Workspaces[0].Databases[0].TableDefs[dictionary[StateHolder.AccessVersion][4]].Fields[dictionary[StateHolder.AccessVersion][5]];
                                if (keyField.Attributes == 17)
                                {
                                    Dao.Field otherField = this.AccessApplication.DBEngine.Workspaces[0].Databases[0].TableDefs[dictionary[StateHolder.AccessVersion][4]].Fields[dictionary[StateHolder.AccessVersion][6]];
                                    if (otherField.Type == 4)
                                    {
                                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[1].Grade = 1;
                                    }
                                }
                            }
                        }
                        catch
                        {
                        }
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[2].Grade = 0;
                        try
                        {
                            // Task 2 only checks that fields [8] and [9] of table [7] both have
                            // Type 4.
                            Dao.Field field = this.AccessApplication.DBEngine.Workspaces[0].Databases[0].TableDefs[dictionary[StateHolder.AccessVersion][7]].Fields[dictionary[StateHolder.AccessVersion][8]];
                            if (field.Type == 4)
                            {
                                Dao.Field otherField = this.AccessApplication.DBEngine.Workspaces[0].Databases[0].TableDefs[dictionary[StateHolder.AccessVersion][7]].Fields[dictionary[StateHolder.AccessVersion][9]];
                                if (otherField.Type == 4)
                                {
                                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[2].Grade = 1;
                                }
                            }
                        }
                        catch
                        {
                        }
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[3].Grade = 0;
                        try
                        {
                            Dao.QueryDef queryDef = this.AccessApplication.DBEngine.Workspaces[0].Databases[0].QueryDefs[dictionary[StateHolder.AccessVersion][10]];
                            // Occurrences of [0] next to a StringTable string, on either side of
                            // it, are removed from the SQL before it is compared with [11].
                            string sqlText = queryDef.SQL.Replace(dictionary[StateHolder.AccessVersion][0].ToString() + StringTable.Decode(176617), "").Replace(StringTable.Decode(176617) + dictionary[StateHolder.AccessVersion][0].ToString(), "");
                            string expected = dictionary[StateHolder.AccessVersion][11].ToString();
                            if (DynamicCallSites2.SqlMatches(sqlText, expected))
                            {
                                DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[3].Grade = 1;
                            }
                            else
                            {
                                // When the full comparison fails, both texts are split on two
                                // StringTable strings and only their second pieces are compared.
                                // If either split yields fewer than two pieces, index 1 throws and
                                // task 3 stays 0.
                                string[] parts = sqlText.Split(new string[]
                                {
                                    StringTable.Decode(751575),
                                    StringTable.Decode(751582)
                                }, StringSplitOptions.RemoveEmptyEntries);
                                string[] expectedParts = dictionary[StateHolder.AccessVersion][11].ToString().Split(new string[]
                                {
                                    StringTable.Decode(751575),
                                    StringTable.Decode(751582)
                                }, StringSplitOptions.RemoveEmptyEntries);
                                if (DynamicCallSites2.SqlMatches(parts[1], expectedParts[1]))
                                {
                                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[3].Grade = 1;
                                }
                            }
                        }
                        catch
                        {
                        }
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[4].Grade = 0;
                        try
                        {
                            // Form [7] has the same name as the table whose fields task 2 checked,
                            // and its RecordSource must equal that name.
                            this.AccessApplication.DoCmd.OpenForm(dictionary[StateHolder.AccessVersion][7], Access.AcFormView.acDesign, Type.Missing, Type.Missing, Access.AcFormOpenDataMode.acFormPropertySettings, Access.AcWindowMode.acWindowNormal, Type.Missing);
                            Access.Form form = this.AccessApplication.Forms[0];
                            // Task 4 passes when the form has exactly 15 controls, RecordSource is
                            // [7], and looking up control [12] throws. The inner catch is what
                            // sets the grade, so the task passes only when that control is absent.
                            if (form.Controls.Count == 15)
                            {
                                if (form.RecordSource == dictionary[StateHolder.AccessVersion][7].ToString())
                                {
                                    try
                                    {
                                        // Only the lookup matters here: if control [12] exists,
                                        // nothing throws and task 4 stays 0.
                                        object control = form.Controls[dictionary[StateHolder.AccessVersion][12]];
                                        var properties = ((Access.Control)control).Properties;
                                    }
                                    catch
                                    {
                                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[4].Grade = 1;
                                    }
                                }
                            }
                            this.AccessApplication.DoCmd.Close(Access.AcObjectType.acForm, dictionary[StateHolder.AccessVersion][7], Access.AcCloseSave.acSavePrompt);
                        }
                        catch
                        {
                        }
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[5].Grade = 0;
                        try
                        {
                            Dao.QueryDef queryDef = this.AccessApplication.DBEngine.Workspaces[0].Databases[0].QueryDefs[dictionary[StateHolder.AccessVersion][13]];
                            // Two StringTable replacements rewrite the SQL of query [13] before
                            // SqlMatches compares it with [14].
                            string sqlText = queryDef.SQL.Replace(StringTable.Decode(751593), StringTable.Decode(751620)).Replace(StringTable.Decode(751661), StringTable.Decode(751698));
                            if (DynamicCallSites2.SqlMatches(sqlText, dictionary[StateHolder.AccessVersion][14].ToString()))
                            {
                                DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[5].Grade = 1;
                            }
                        }
                        catch
                        {
                        }
                    }
                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Grade = 0;
                    foreach (DynamicBinder.MOS2016_TASK task in DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks)
                    {
                        if (task.Grade > 0)
                        {
                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Grade++;
                        }
                    }
                    break;
                case 5:
                    dictionary = new Dictionary<string, object[]>();
                    dictionary.Add(StringTable.Decode(1986), new object[] { "" });
                    // Row layout in this branch: [0] is a form, [1] a table, [2] a linked source
                    // file name, [3] text added to the first command, [5], [6] and [7] field
                    // names, [8] to [10] expected values, [11] a property value, [12] a query and
                    // report name, [13] its SQL and [14] a control source. The link check also
                    // searches the whole row for table names.
                    dictionary.Add(StringTable.Decode(36425), new object[]
                    {
                        StringTable.Decode(47443),
                        StringTable.Decode(230423),
                        StringTable.Decode(145579),
                        StringTable.Decode(735866),
                        StringTable.Decode(141556),
                        StringTable.Decode(48231),
                        StringTable.Decode(71182),
                        StringTable.Decode(733042),
                        StringTable.Decode(457714),
                        StringTable.Decode(735889),
                        StringTable.Decode(735898),
                        StringTable.Decode(735907),
                        StringTable.Decode(735934),
                        StringTable.Decode(735951) + Environment.NewLine + StringTable.Decode(736161) + Environment.NewLine + StringTable.Decode(736417) + Environment.NewLine + StringTable.Decode(736472) + Environment.NewLine,
                        StringTable.Decode(222427),
                        StringTable.Decode(736521)
                    });
                    dictionary.Add(StringTable.Decode(17179), new object[]
                    {
                        StringTable.Decode(47519),
                        StringTable.Decode(151609),
                        StringTable.Decode(151609),
                        StringTable.Decode(151622),
                        StringTable.Decode(141577),
                        StringTable.Decode(48231),
                        StringTable.Decode(71334),
                        StringTable.Decode(73329),
                        StringTable.Decode(457714),
                        StringTable.Decode(735889),
                        StringTable.Decode(735898),
                        StringTable.Decode(736540),
                        StringTable.Decode(736567),
                        StringTable.Decode(736588) + Environment.NewLine + StringTable.Decode(736818) + Environment.NewLine + StringTable.Decode(737068) + Environment.NewLine + StringTable.Decode(737129) + Environment.NewLine,
                        StringTable.Decode(737190),
                        StringTable.Decode(737217)
                    });
                    if (database != null)
                    {
                        ADODB.Connection connection = null;
                        ADODB.Recordset recordset = null;
                        object affected = null;
                        // Commands here run through CurrentProject.Connection, where project 2
                        // used AccessConnection.
                        connection = this.AccessApplication.CurrentProject.Connection;
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[0].Grade = 0;
                        int count = 0;
                        try
                        {
                            // A StringTable command text plus [3] is executed and every row is
                            // walked. A row counts when it has exactly 3 fields, one of three
                            // (field [5], field [6]) pairs matches, and field [7] is not empty;
                            // task 0 needs exactly 3 counted rows, so a fourth matching row fails
                            // it.
                            recordset = connection.Execute(StringTable.Decode(100697) + dictionary[StateHolder.AccessVersion][3].ToString(), out affected, -1);
                            while (!recordset.EOF)
                            {
                                if (recordset.Fields.Count == 3)
                                {
                                    // Each of three StringTable values for field [5] is paired
                                    // with one of [8], [9] or [10] for field [6]. A DBNull field
                                    // turns into an empty string through ToString, so an empty
                                    // field [7] fails its pair.
                                    if (recordset.Fields[dictionary[StateHolder.AccessVersion][5]].Value.ToString() == StringTable.Decode(16461)
                                        && recordset.Fields[dictionary[StateHolder.AccessVersion][6]].Value.ToString() == dictionary[StateHolder.AccessVersion][8].ToString()
                                        && recordset.Fields[dictionary[StateHolder.AccessVersion][7]].Value.ToString() != "")
                                    {
                                        count++;
                                    }
                                    else if (recordset.Fields[dictionary[StateHolder.AccessVersion][5]].Value.ToString() == StringTable.Decode(38012)
                                        && recordset.Fields[dictionary[StateHolder.AccessVersion][6]].Value.ToString() == dictionary[StateHolder.AccessVersion][9].ToString()
                                        && recordset.Fields[dictionary[StateHolder.AccessVersion][7]].Value.ToString() != "")
                                    {
                                        count++;
                                    }
                                    else if (recordset.Fields[dictionary[StateHolder.AccessVersion][5]].Value.ToString() == StringTable.Decode(37978)
                                        && recordset.Fields[dictionary[StateHolder.AccessVersion][6]].Value.ToString() == dictionary[StateHolder.AccessVersion][10].ToString()
                                        && recordset.Fields[dictionary[StateHolder.AccessVersion][7]].Value.ToString() != "")
                                    {
                                        count++;
                                    }
                                }
                                // MoveNext runs for every row, counted or not, so rows with a
                                // field count other than 3 are skipped without error.
                                recordset.MoveNext();
                            }
                            if (count == 3)
                            {
                                DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[0].Grade = 1;
                            }
                        }
                        catch
                        {
                        }
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[1].Grade = 0;
                        try
                        {
                            Dao.TableDef tableDef = this.AccessApplication.DBEngine.Workspaces[0].Databases[0].TableDefs[dictionary[StateHolder.AccessVersion][1]];
                            // The table property named by a StringTable string is read, trimmed
                            // and compared with [11]; a missing property throws and leaves task 1
                            // at 0.
                            object propertyValue = tableDef.Properties[StringTable.Decode(47460)].Value;
                            string text = propertyValue.ToString().Trim();
                            if (text == dictionary[StateHolder.AccessVersion][11].ToString())
                            {
                                DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[1].Grade = 1;
                            }
                        }
                        catch
                        {
                        }
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[2].Grade = 0;
                        try
                        {
                            Dao.QueryDef queryDef = this.AccessApplication.DBEngine.Workspaces[0].Databases[0].QueryDefs[dictionary[StateHolder.AccessVersion][12]];
                            string sql = queryDef.SQL;
                            // Task 2 passes the query's SQL unchanged to SqlMatches along with the
                            // expected text [13].
                            if (DynamicCallSites2.SqlMatches(sql, dictionary[StateHolder.AccessVersion][13].ToString()))
                            {
                                DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[2].Grade = 1;
                            }
                        }
                        catch
                        {
                        }
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[3].Grade = 0;
                        try
                        {
                            this.AccessApplication.DoCmd.OpenForm(dictionary[StateHolder.AccessVersion][0], Access.AcFormView.acDesign, Type.Missing, Type.Missing, Access.AcFormOpenDataMode.acFormPropertySettings, Access.AcWindowMode.acWindowNormal, Type.Missing);
                            Access.Form form = this.AccessApplication.Forms[0];
                            // Form [0] must have exactly 3 controls, and its section 1 must have
                            // height 0 and no controls.
                            if (form.Controls.Count == 3)
                            {
                                Access._Section section = form.get_Section(1);
                                if (section.Height == 0)
                                {
                                    if (form.get_Section(1).Controls.Count == 0)
                                    {
                                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[3].Grade = 1;
                                    }
                                }
                            }
                            this.AccessApplication.DoCmd.Close(Access.AcObjectType.acForm, dictionary[StateHolder.AccessVersion][0], Access.AcCloseSave.acSavePrompt);
                        }
                        catch
                        {
                        }
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[4].Grade = 0;
                        try
                        {
                            // count starts at 3: each page break in section 6 adds 1, and each
                            // text box with ControlSource [14] or label with Caption [14]
                            // subtracts 1. Two such page breaks and one matching text box give 3 +
                            // 2 - 1 = 4, which passes.
                            count = 3;
                            // Report [12] has the same name as the query checked in task 2.
                            string reportName = this.AccessApplication.CurrentProject.AllReports[dictionary[StateHolder.AccessVersion][12]].Name;
                            this.AccessApplication.DoCmd.OpenReport(reportName, Access.AcView.acViewDesign, Type.Missing, Type.Missing, Access.AcWindowMode.acWindowNormal, Type.Missing);
                            Access.Report report = this.AccessApplication.Reports[dictionary[StateHolder.AccessVersion][12]];
                            foreach (Access.Control control in report.Controls)
                            {
                                Access.PageBreakClass pageBreak = control as Access.PageBreakClass;
                                if (pageBreak != null)
                                {
                                    if (pageBreak.Section == 6)
                                    {
                                        count++;
                                    }
                                }
                                Access.TextBoxClass textBox = control as Access.TextBoxClass;
                                if (textBox != null)
                                {
                                    if (textBox.ControlSource == dictionary[StateHolder.AccessVersion][14].ToString())
                                    {
                                        count--;
                                    }
                                }
                                Access.LabelClass label = control as Access.LabelClass;
                                if (label != null)
                                {
                                    if (label.Caption == dictionary[StateHolder.AccessVersion][14].ToString())
                                    {
                                        count--;
                                    }
                                }
                            }
                            if (count == 4)
                            {
                                DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[4].Grade = 1;
                            }
                            else
                            {
                                Access._Section section = report.get_Section(5);
                                // When count is not 4, task 4 still passes if section 5 has
                                // ForceNewPage equal to 1.
                                if (section.ForceNewPage == 1)
                                {
                                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[4].Grade = 1;
                                }
                            }
                            this.AccessApplication.DoCmd.Close(Access.AcObjectType.acReport, dictionary[StateHolder.AccessVersion][12], Access.AcCloseSave.acSavePrompt);
                        }
                        catch
                        {
                        }
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[5].Grade = 0;
                        // count is reset to 0 before the link check reuses it.
                        count = 0;
                        try
                        {
                            // The source path is DatabasePath, a StringTable segment, [2] and the
                            // StringTable suffix. When that file does not exist the scan is
                            // skipped, count stays 0 and task 5 fails.
                            string linkedPath = StateHolder.DatabasePath + StringTable.Decode(145648) + dictionary[StateHolder.AccessVersion][2].ToString() + StringTable.Decode(115531);
                            if (File.Exists(linkedPath))
                            {
                                // Every TableDef in Databases[0] is scanned. A table counts when
                                // its name equals an entry of the active row and its Connect
                                // string contains the expected source path, and exactly 3 counted
                                // tables pass task 5.
                                for (int i = 0; i <= this.AccessApplication.DBEngine.Workspaces[0].Databases[0].TableDefs.Count - 1; i++)
                                {
                                    string tableName = this.AccessApplication.DBEngine.Workspaces[0].Databases[0].TableDefs[i].Name;
                                    // Contains on the object array compares with Equals, so a
                                    // table name matches only an entry with exactly the same text
                                    // and case.
                                    if (dictionary[StateHolder.AccessVersion].Contains(tableName))
                                    {
                                        string connect = this.AccessApplication.DBEngine.Workspaces[0].Databases[0].TableDefs[i].Connect.ToString();
                                        // The expected source is rebuilt on each pass from the
                                        // same parts as linkedPath, so the two always agree.
                                        string expectedSource = StateHolder.DatabasePath + StringTable.Decode(145648) + dictionary[StateHolder.AccessVersion][2] + StringTable.Decode(115531);
                                        if (connect.Contains(expectedSource))
                                        {
                                            count++;
                                        }
                                    }
                                }
                            }
                            if (count == 3)
                            {
                                DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[5].Grade = 1;
                            }
                        }
                        catch
                        {
                        }
                    }
                    // As in every branch except project 1, this recount runs outside the database
                    // check.
                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Grade = 0;
                    foreach (DynamicBinder.MOS2016_TASK task in DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks)
                    {
                        if (task.Grade > 0)
                        {
                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Grade++;
                        }
                    }
                    break;
            }
            // Every path that reaches here returns 0; the grades live only in
            // DynamicBinder.Entries.
            return 0;
        }
    }
}
