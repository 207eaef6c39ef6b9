/*
 * Static grading checks that inspect the active Microsoft Project document, or in two cases a
 * registry value, through the shared ProjectApplicationHost.Application object, and score one item
 * each. Every method sets a score of 0 and raises it to 1 only when all of its nested conditions
 * hold. It then passes the item number, the score and the score plus a fixed per-method offset, as
 * a string, to ResultReporter.Report, and returns 1 when Report returns true and 0 otherwise.
 * Version-keyed expectations are looked up with StateHolder.AccessVersion, and the registry checks
 * also use StateHolder.OfficeVersion and StateHolder.RegistryView. Task, table and field positions
 * are 1-based indexes into Project's COM collections.
 */
using System;
using System.Collections.Generic;
using Microsoft.Office.Interop.MSProject;

namespace Validation
{
    internal partial class ProjectChecks
    {
        ///<summary> Please check rubric to use this function with proper argument. </summary>
        public static int CheckLastTaskManual(int itemNumber)
        {
            // The score only ever ends as 0 or 1, and the third Report argument is derived from
            // it, so here a failed check sends "29" and a passing one sends "30".
            int score = 0;
            // Every version key maps to the same expected name, so the outcome does not depend on
            // the version. An AccessVersion outside these six keys makes the later indexer lookup
            // throw KeyNotFoundException.
            Dictionary<string, string> expectedByVersion = new Dictionary<string, string>()
            {
                { StringTable.Decode(36425), StringTable.Decode(757647) },
                { StringTable.Decode(1986), StringTable.Decode(757647) },
                { StringTable.Decode(17179), StringTable.Decode(757647) },
                { StringTable.Decode(2012), StringTable.Decode(757647) },
                { StringTable.Decode(2416), StringTable.Decode(757647) },
                { StringTable.Decode(720324), StringTable.Decode(757647) },
            };

            // Tasks is 1-based, so the index taskCount used below addresses the last task in the
            // collection.
            Tasks tasks = ((_MSProject)ProjectApplicationHost.Application).ActiveProject.Tasks;
            int taskCount = tasks.Count;
            // Manual comes back as an object and is cast to bool. The name is compared only when
            // the last task is manually scheduled.
            if ((bool)tasks[taskCount].Manual)
            {
                // The task name is lower-cased before the exact comparison, so the decoded
                // expected value can match only if it is itself all lower-case.
                if (tasks[taskCount].Name.ToLower() == expectedByVersion[StateHolder.AccessVersion])
                { score++; }
            }
            if (ResultReporter.Report(itemNumber, score, (score + 29).ToString()))
            { return 1; }
            return 0;
        }

        ///<summary> Please check rubric to use this function with proper arguments. </summary>
        public static int CheckTableFieldIds(int itemNumber)
        {
            int score = 0;
            Project project = ((_MSProject)ProjectApplicationHost.Application).ActiveProject;
            // Both conditions must hold: column 5 of the first task table must hold the first
            // numeric field identifier and column 6 the second, each compared after casting Field
            // to int.
            if ((int)project.TaskTables[1].TableFields[5].Field == 188744967
                && (int)project.TaskTables[1].TableFields[6].Field == 188743680)
            { score++; }
            // The offset is 98, so Report receives "98" on failure and "99" on success.
            if (ResultReporter.Report(itemNumber, score, (score + 98).ToString()))
            { return 1; }
            return 0;
        }

        ///<summary> Please check rubric to use this function with proper arguments. </summary>
        public static int CheckFieldTitle(int itemNumber)
        {
            int score = 0;
            // The same expected title is used for every version key. The lookup happens only after
            // the field-identifier test below passes.
            Dictionary<string, string> expectedByVersion = new Dictionary<string, string>()
            {
                { StringTable.Decode(36425), StringTable.Decode(757674) },
                { StringTable.Decode(1986), StringTable.Decode(757674) },
                { StringTable.Decode(17179), StringTable.Decode(757674) },
                { StringTable.Decode(2012), StringTable.Decode(757674) },
                { StringTable.Decode(2416), StringTable.Decode(757674) },
                { StringTable.Decode(720324), StringTable.Decode(757674) },
            };
            Project project = ((_MSProject)ProjectApplicationHost.Application).ActiveProject;
            // The title is read only when column 5 holds the same field identifier that
            // CheckTableFieldIds expects there. Otherwise the score stays 0.
            if ((int)project.TaskTables[1].TableFields[5].Field == 188744967)
            {
                // Title is lower-cased before the comparison, so case differences in the column
                // title are ignored.
                if (project.TaskTables[1].TableFields[5].Title.ToLower() == expectedByVersion[StateHolder.AccessVersion])
                { score++; }
            }
            if (ResultReporter.Report(itemNumber, score, (score + 17).ToString()))
            { return 1; }
            return 0;
        }

        ///<summary> Please check rubric to use this function with proper arguments. </summary>
        public static int CheckFirstTableFieldType(int itemNumber)
        {
            int score = 0;
            // Column 5 is compared with the identifier that CheckTableFieldIds requires in column
            // 6, so this check and that one cannot both pass on the same table.
            if ((int)((_MSProject)ProjectApplicationHost.Application).ActiveProject.TaskTables[1].TableFields[5].Field == 188743680)
            { score++; }
            if (ResultReporter.Report(itemNumber, score, (score + 86).ToString()))
            { return 1; }
            return 0;
        }

        ///<summary> Please check rubric to use this function with proper arguments. </summary>
        public static int CheckCurrentTable(int itemNumber)
        {
            int score = 0;
            // CurrentTable is compared as it stands, with no lower-casing, so this match is
            // case-sensitive, unlike the name and title checks.
            if (((_MSProject)ProjectApplicationHost.Application).ActiveProject.CurrentTable == StringTable.Decode(317087))
            { score++; }
            if (ResultReporter.Report(itemNumber, score, (score + 25).ToString()))
            { return 1; }
            return 0;
        }

        ///<summary> Please check rubric to use this function with proper arguments. </summary>
        public static int CheckTaskSuccessorsAndStartDate(int itemNumber)
        {
            int score = 0;
            Project project = ((_MSProject)ProjectApplicationHost.Application).ActiveProject;
            Tasks tasks = project.Tasks;
            // The Successors text is compared as a whole string, so a different order or separator
            // fails. Only after that passes is task 3's start examined: it is converted to
            // DateTime, truncated to midnight and formatted in the current culture's default
            // format, then searched for a decoded fragment, so the result depends on the machine's
            // date format.
            if (tasks[2].Successors == StringTable.Decode(757697))
            { if (Convert.ToDateTime(tasks[3].Start).Date.ToString().Contains(StringTable.Decode(757704))) { score++; } }
            if (ResultReporter.Report(itemNumber, score, (score + 20).ToString()))
            { return 1; }
            return 0;
        }

        ///<summary> Please check rubric to use this function with proper arguments. </summary>
        public static int CheckTask8Successors(int itemNumber)
        {
            int score = 0;
            // Task 8's Successors text must equal the decoded string exactly; an extra or
            // reordered successor fails.
            if (((_MSProject)ProjectApplicationHost.Application).ActiveProject.Tasks[8].Successors == StringTable.Decode(757723))
            { score++; }
            if (ResultReporter.Report(itemNumber, score, (score + 10).ToString()))
            { return 1; }
            return 0;
        }

        ///<summary> Please check rubric to use this function with proper arguments. </summary>
        public static int CheckTask10Successors(int itemNumber)
        {
            int score = 0;
            // This is the same exact comparison as the task 8 check, made against task 10 and a
            // different expected string; offset 41 sends "41" or "42".
            if (((_MSProject)ProjectApplicationHost.Application).ActiveProject.Tasks[10].Successors == StringTable.Decode(757730))
            { score++; }
            if (ResultReporter.Report(itemNumber, score, (score + 41).ToString()))
            { return 1; }
            return 0;
        }

        ///<summary> Please check rubric to use this function with proper arguments. </summary>
        public static int CheckBottomPaneView(int itemNumber)
        {
            int score = 0;
            // BottomPane is tested for null first because calling View() on a missing bottom pane
            // would throw. With no split window the score stays 0.
            if (((_MSProject)ProjectApplicationHost.Application).ActiveWindow.BottomPane != null)
            {
                // The view name is compared exactly, without lower-casing.
                if (((_MSProject)ProjectApplicationHost.Application).ActiveWindow.BottomPane.View().Name == StringTable.Decode(757739)) { score = (score + 1); }
            }
            if (ResultReporter.Report(itemNumber, score, (score + 70).ToString()))
            { return 1; }
            return 0;
        }

        ///<summary> Please check rubric to use this function with proper arguments. </summary>
        public static int CheckBottomPaneHidden(int itemNumber)
        {
            int score = 0;
            // This scores only when the active window has no bottom pane, the opposite of the
            // condition in CheckBottomPaneView, so the two cannot both pass against the same
            // window state.
            if (((_MSProject)ProjectApplicationHost.Application).ActiveWindow.BottomPane == null)
            { score = (score + 1); }
            if (ResultReporter.Report(itemNumber, score, (score + 24).ToString()))
            { return 1; }
            return 0;
        }

        ///<summary> Please check rubric to use this function with proper arguments. </summary>
        public static int CheckTask11ResourcesNotOverallocated(int itemNumber)
        {
            int score = 0;
            Project project = ((_MSProject)ProjectApplicationHost.Application).ActiveProject;
            Tasks tasks = project.Tasks;
            // There are three conditions in order: task 11's Predecessors text must match exactly,
            // its start-date text must contain the decoded fragment, and no resource may be
            // overallocated.
            if (tasks[11].Predecessors == StringTable.Decode(16461))
            {
                // As in CheckTaskSuccessorsAndStartDate, the date text comes from the current
                // culture's default format.
                if (Convert.ToDateTime(tasks[11].Start).Date.ToString().Contains(StringTable.Decode(757758)))
                {
                    // Any overallocated resource returns 0 straight away, so Report is not called
                    // for this item in that case. A project with no resources passes this step.
                    foreach (Resource resource in project.Resources)
                    { if ((bool)resource.Overallocated) { return 0; } }
                    score++;
                }
            }
            if (ResultReporter.Report(itemNumber, score, (score + 49).ToString()))
            { return 1; }
            return 0;
        }

        ///<summary> Please check rubric to use this function with proper arguments. </summary>
        public static int CheckRegistryValueA(int itemNumber)
        {
            int score = 0;
            // The initial -1 is overwritten by the read before it is ever tested.
            int registryValue = -1;

            // The key path is built from a decoded prefix, the Office version and a decoded
            // suffix. The value name and registry view are the same ones CheckRegistryValueB uses.
            registryValue = RegistryHelper.ReadValue(StringTable.Decode(202406) + StateHolder.OfficeVersion + StringTable.Decode(757777), StringTable.Decode(119239), StateHolder.RegistryView);
            // Either of the two accepted values scores; for example, a stored 1297 scores while 20
            // does not.
            if (registryValue == 16 || registryValue == 1297)
            { score++; }
            // The value 16 is written only after the read, so the score reflects the value stored
            // before this call.
            RegistryHelper.WriteValue(StringTable.Decode(202406) + StateHolder.OfficeVersion + StringTable.Decode(757777), StringTable.Decode(119239), 16, StateHolder.RegistryView);

            if (ResultReporter.Report(itemNumber, score, (score + 25).ToString()))
            { return 1; }
            return 0;
        }

        ///<summary> Please check rubric to use this function with proper arguments. </summary>
        public static int CheckRegistryValueB(int itemNumber)
        {
            int score = 0;
            int registryValue = -1;

            registryValue = RegistryHelper.ReadValue(StringTable.Decode(202406) + StateHolder.OfficeVersion + StringTable.Decode(757777), StringTable.Decode(119239), StateHolder.RegistryView);
            // This accepts 20 or 1301 instead of CheckRegistryValueA's 16 or 1297, and afterwards
            // writes the same 16 that method writes.
            if (registryValue == 20 || registryValue == 1301)
            { score++; }
            RegistryHelper.WriteValue(StringTable.Decode(202406) + StateHolder.OfficeVersion + StringTable.Decode(757777), StringTable.Decode(119239), 16, StateHolder.RegistryView);

            if (ResultReporter.Report(itemNumber, score, (score + 59).ToString()))
            { return 1; }
            return 0;
        }

        ///<summary> Please check rubric to use this function with proper arguments. </summary>
        public static int CheckResourceAndFieldCounts(int itemNumber)
        {
            int score = 0;
            // This table has an entry for the key Decode(720324), as the other tables do.
            // The lists are built fresh on each call because items are removed from them below.
            Dictionary<string, List<string>> expectedByVersion = new Dictionary<string, List<string>>()
            {
                { StringTable.Decode(36425), new List<string>() { StringTable.Decode(757826), StringTable.Decode(757845), StringTable.Decode(757866), StringTable.Decode(757903) } },
                { StringTable.Decode(1986), new List<string>() { StringTable.Decode(757826), StringTable.Decode(757845), StringTable.Decode(757866), StringTable.Decode(757903) } },
                { StringTable.Decode(2416), new List<string>() { StringTable.Decode(757826), StringTable.Decode(757845), StringTable.Decode(757866), StringTable.Decode(757903) } },
                { StringTable.Decode(17179), new List<string>() { StringTable.Decode(757826), StringTable.Decode(757845), StringTable.Decode(757866), StringTable.Decode(757903) } },
                { StringTable.Decode(2012), new List<string>() { StringTable.Decode(757826), StringTable.Decode(757845), StringTable.Decode(757866), StringTable.Decode(757903) } },
                { StringTable.Decode(720324), new List<string>() { StringTable.Decode(757826), StringTable.Decode(757845), StringTable.Decode(757866), StringTable.Decode(757903) } },
            };
            Project project = ((_MSProject)ProjectApplicationHost.Application).ActiveProject;
            Tasks tasks = project.Tasks;
            // The field scan runs only when the project has exactly 14 resources and exactly 86
            // tasks.
            if (project.ResourceCount == 14)
            {
                if (tasks.Count == 86)
                {
                    // The loop walks the first task table's columns in order and removes each
                    // field whose text form is still in the version's list. When the list becomes
                    // empty, all four expected fields have been found, so the score is set and the
                    // loop stops.
                    foreach (TableField tableField in project.TaskTables[1].TableFields)
                    {
                        // The text form of the field value must equal one of the decoded entries,
                        // and Remove drops only the first matching entry.
                        if (expectedByVersion[StateHolder.AccessVersion].Contains(tableField.Field.ToString()))
                        { expectedByVersion[StateHolder.AccessVersion].Remove(tableField.Field.ToString()); }
                        // For example, if the expected fields sit in columns 2, 3, 5 and 7, the
                        // count falls to 0 at column 7 and later columns are not read. If any one
                        // of them is absent, the loop ends with the score still 0.
                        if (expectedByVersion[StateHolder.AccessVersion].Count == 0)
                        {
                            score++;
                            break;
                        }
                        else { continue; }
                    }
                }
            }

            if (ResultReporter.Report(itemNumber, score, (score + 29).ToString()))
            { return 1; }
            return 0;
        }

        ///<summary> Please check rubric to use this function with proper arguments. </summary>
        public static int CheckAllResourcesWithinCapacity(int itemNumber)
        {
            int score = 0;
            // Any overallocated resource returns 0 at once, without calling Report.
            foreach (Resource resource in ((_MSProject)ProjectApplicationHost.Application).ActiveProject.Resources)
            {
                if ((bool)resource.Overallocated) { return 0; }
                else { continue; }
            }

            // This is reached only when no resource is overallocated, including a project with no
            // resources at all.
            score++;

            if (ResultReporter.Report(itemNumber, score, (score + 39).ToString()))
            { return 1; }
            return 0;
        }

        ///<summary> Please check rubric to use this function with proper arguments. </summary>
        public static int CheckProjectTitle(int itemNumber)
        {
            int score = 0;
            Dictionary<string, string> expectedByVersion = new Dictionary<string, string>()
            {
                { StringTable.Decode(36425), StringTable.Decode(757942) },
                { StringTable.Decode(1986), StringTable.Decode(757942) },
                { StringTable.Decode(17179), StringTable.Decode(757942) },
                { StringTable.Decode(2012), StringTable.Decode(757942) },
                { StringTable.Decode(2416), StringTable.Decode(757942) },
                { StringTable.Decode(720324), StringTable.Decode(757942) },
            };
            // The project Title is converted to text and lower-cased before the exact comparison,
            // so the decoded expected value must be lower-case to match.
            if (((_MSProject)ProjectApplicationHost.Application).ActiveProject.Title.ToString().ToLower() == expectedByVersion[StateHolder.AccessVersion])
            { score = score + 1; }
            if (ResultReporter.Report(itemNumber, score, (score + 94).ToString()))
            { return 1; }
            return 0;
        }

        ///<summary> Please check rubric to use this function with proper arguments. </summary>
        public static int CheckTask79Predecessors(int itemNumber)
        {
            int score = 0;
            // The expected Predecessors text is decoded once and compared exactly with task 79's
            // value.
            string expectedPredecessors = StringTable.Decode(195619);
            var tasks = ((_MSProject)ProjectApplicationHost.Application).ActiveProject.Tasks;
            if (tasks[79].Predecessors == expectedPredecessors)
            { score++; }
            if (ResultReporter.Report(itemNumber, score, (score + 5).ToString()))
            { return 1; }
            return 0;
        }

        ///<summary> Please check rubric to use this function with proper arguments. </summary>
        public static int CheckRecurringTaskSchedule(int itemNumber)
        {
            int score = 0;
            Dictionary<string, string> expectedByVersion = new Dictionary<string, string>()
            {
                { StringTable.Decode(36425), StringTable.Decode(758029) },
                { StringTable.Decode(1986), StringTable.Decode(758029) },
                { StringTable.Decode(17179), StringTable.Decode(758029) },
                { StringTable.Decode(2012), StringTable.Decode(758029) },
                { StringTable.Decode(2416), StringTable.Decode(758029) },
                { StringTable.Decode(720324), StringTable.Decode(758029) },
            };
            Tasks tasks = ((_MSProject)ProjectApplicationHost.Application).ActiveProject.Tasks;
            // Each condition in this chain is checked only if the previous one held: task 87 is
            // recurring, its lower-cased name matches, the project has exactly 165 tasks, and task
            // 150 sits at outline level 3 with no resource names and zero duration, while task 87
            // has a duration of exactly 26400 and task 150 starts on one fixed day.
            if ((bool)tasks[87].Recurring)
            {
                if (tasks[87].Name.ToLower() == expectedByVersion[StateHolder.AccessVersion])
                {
                    if (tasks.Count == 165)
                    {
                        if (tasks[150].OutlineLevel == 3)
                        {
                            // ResourceNames must be the empty string, so any assigned resource
                            // fails the check.
                            if (tasks[150].ResourceNames == "")
                            {
                                // Duration values are cast to int and compared exactly.
                                if ((int)tasks[150].Duration == 0)
                                {
                                    if ((int)tasks[87].Duration == 26400)
                                    {
                                        // Only the date part of task 150's start is compared, so
                                        // any time on that day passes. Because this compares
                                        // DateTime values, it does not depend on culture
                                        // formatting, unlike the other date checks.
                                        if (Convert.ToDateTime(tasks[150].Start).Date == new DateTime(2021, 06, 27)) { score++; }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Offset 65 sends "65" on failure and "66" on success.
            if (ResultReporter.Report(itemNumber, score, (score + 65).ToString()))
            { return 1; }
            return 0;
        }
    }
}
