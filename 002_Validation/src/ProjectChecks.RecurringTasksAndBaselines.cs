/*
 * Grades numbered questions by reading the project that ProjectApplicationHost.Application exposes
 * as its active project: task durations, priorities, outline levels, recurring-task details, table
 * fields, filters, calendars and baseline dates. Every method follows the same shape. A score
 * starts at 0 and is raised to 1 only if a nested chain of conditions all hold. The score is then
 * passed to ResultReporter.Report together with the question number and a string formed by adding
 * a method-specific offset to the score. The method returns 1 when Report returns true and 0
 * otherwise, so the caller sees only Report's verdict. The methods keep no fields of their own;
 * each one reads whatever the active project, StateHolder.AccessVersion or PrintJob hold at the
 * moment of the call.
 */
using System;
using System.Collections.Generic;

namespace Validation {
    partial class ProjectChecks {
        // check the duration of task 4 is 32 and the priority is the default value = 500
        public static int VerifyTaskPriority(int question) {
            int score = 0;
            Microsoft.Office.Interop.MSProject.Tasks tasks = ProjectApplicationHost.Application.ActiveProject.Tasks;

            // Project durations are in minutes, so 1920 here is the 32 hours the method's comment
            // asks for; the priority is tested only when this matches.
            if ((int)tasks[4].Duration == 1920) {
                // Priority is compared through its string form, so only a value whose text is
                // exactly 500 passes.
                if (tasks[4].Priority.ToString() == "500") {
                    score++;
                }
            }

            // The third argument is the score shifted by a per-question offset, so here it is "10"
            // on failure and "11" on success.
            if (ResultReporter.Report(question, score, (score + 10).ToString())) {
                return 1;
            }
            return 0;
        }

        // check that CPI is not in the task table
        public static int VerifyTaskTableFields(int question) {
            int score = 0;
            Microsoft.Office.Interop.MSProject.Project project = ProjectApplicationHost.Application.ActiveProject;

            // the table contains 10 fields, none of them CPI
            if (project.TaskTables[1].TableFields.Count == 10) {
                // TaskTables and TableFields are Project collections indexed from 1, so
                // TaskTables[1] is the first task table, and the loop visits every field of it.
                foreach (Microsoft.Office.Interop.MSProject.TableField field in project.TaskTables[1].TableFields) {
                    Microsoft.Office.Interop.MSProject.PjField name = field.Field;

                    // PjField is an enumeration, so ToString yields the member name, and the match
                    // is against the name pjTaskCPI exactly.
                    if (name.ToString() == "pjTaskCPI") {
                        // CPI present fails the question at once, and the fail is reported.
                        return ResultReporter.Report(question, score, (score + 80).ToString()) ? 1 : 0;
                    }
                }
                // The score is raised only when the table has exactly 10 fields and none of them is
                // CPI; any other count leaves it at 0.
                score++;
            }

            // Reached with score 1 when the table had 10 fields and no CPI, giving the third
            // argument 81, or with score 0 when the field count differed, giving 80.
            if (ResultReporter.Report(question, score, (score + 80).ToString())) {
                return 1;
            }
            return 0;
        }

        // check that the recurring task uses the "24 Hours" calendar and that its occurrences are set up
        // the dictionary supports variables that may differ in each task
        public static int VerifyRecurringTaskMay25 (int question) {
            int score = 0;
            // Each of the six keys maps to the same expected task name, so the result does not
            // depend on which of these keys StateHolder.AccessVersion holds.
            Dictionary<string, string> dict = new Dictionary<string, string>();
            dict.Add("game night 10", "24 hours");
            dict.Add("game night 8", "24 hours");
            dict.Add("game night 15", "24 hours");
            dict.Add("game night 27", "24 hours");
            dict.Add("game night 13", "24 hours");
            dict.Add("game night 3", "24 hours");
            Microsoft.Office.Interop.MSProject.Tasks tasks = ProjectApplicationHost.Application.ActiveProject.Tasks;

            // Each check runs only after the previous one passed, so the score is raised only when
            // all of them hold; a short task list makes the index lookups themselves fail.
            if ((bool)tasks[87].Recurring) {
                // The calendar name is compared case-sensitively, unlike the task name on the next
                // check.
                if (tasks[87].Calendar == "24 Hours") {
                    // The task name is lowercased before comparing, so any casing of the expected
                    // name matches; if StateHolder.AccessVersion is none of the six keys, the
                    // indexer throws KeyNotFoundException instead of leaving the score at 0.
                    if (tasks[87].Name.ToLower() == dict[StateHolder.AccessVersion]) {
                        // The exact count of 97 rejects a project with extra or missing rows, even
                        // though reading task 95 alone would need only 95 tasks.
                        if (tasks.Count == 97) {
                            if (tasks[95].OutlineLevel == 3) {
                                if (tasks[95].ResourceNames == "") {
                                    // Durations are in minutes: task 95 must last 60, one hour,
                                    // and the recurring task 87 must total 13020.
                                    if ((int)tasks[95].Duration == 60) {
                                        if ((int)tasks[87].Duration == 13020) {
                                            // Only the calendar day of task 95's start is
                                            // compared, so any start time on 25 May 2021 passes.
                                            if (Convert.ToDateTime(tasks[95].Start).Date == new System.DateTime(2021, 5, 25)) {
                                                score++;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

                // The third argument is 5 when the chain failed and 6 when every check held.
                if (ResultReporter.Report(question, score, (score + 5).ToString()))
            {
                return 1;
            }
            return 0;
        }

        // check that a task is subtask of the recurring one
        public static int VerifyRecurringTaskJune17(int question) {
            int score = 0;
            // Same lookup pattern as VerifyRecurringTaskMay25, but every key expects the recurring
            // task 87 to be named game night 3, compared in lower case.
            Dictionary<string, string> dict = new Dictionary<string, string>();
            dict.Add("game night 10", "game night 3");
            dict.Add("game night 8", "game night 3");
            dict.Add("game night 15", "game night 3");
            dict.Add("game night 27", "game night 3");
            dict.Add("game night 13", "game night 3");
            dict.Add("game night 3", "game night 3");
            Microsoft.Office.Interop.MSProject.Tasks tasks = ProjectApplicationHost.Application.ActiveProject.Tasks;

            if ((bool)tasks[87].Recurring) {
                if (tasks[87].Name.ToLower() == dict[StateHolder.AccessVersion]) {
                    // Here 98 tasks are required, one more than for the 25 May question, while
                    // task 95 is still the one checked as the subtask.
                    if (tasks.Count == 98) {
                        if (tasks[95].OutlineLevel == 3) {
                            if (tasks[95].ResourceNames == "") {
                                // Task 95 must now last 120 minutes, two hours, and the recurring
                                // task must total 100920 minutes.
                                if ((int)tasks[95].Duration == 120) {
                                    if ((int)tasks[87].Duration == 100920) {
                                        // The start is converted once and reused for both the date
                                        // check and the weekday check below.
                                        System.DateTime dateTime = Convert.ToDateTime(tasks[95].Start);
                                        if (dateTime.Date == new System.DateTime(2021, 6, 17)) {
                                            if (dateTime.DayOfWeek == DayOfWeek.Thursday) {
                                                score++;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

                // The third argument is 30 on failure and 31 on success.
                if (ResultReporter.Report(question, score, (score + 30).ToString()))
            {
                return 1;
            }
            return 0;
        }

        // check that a task is subtask of the recurring one
        public static int VerifyRecurringTaskJuly1(int question) {
            int score = 0;
            // All six keys expect tennis as the lowercased name of recurring task 87.
            Dictionary<string, string> dict = new Dictionary<string, string>();
            dict.Add("game night 10", "tennis");
            dict.Add("game night 8", "tennis");
            dict.Add("game night 15", "tennis");
            dict.Add("game night 27", "tennis");
            dict.Add("game night 13", "tennis");
            dict.Add("game night 3", "tennis");
            Microsoft.Office.Interop.MSProject.Tasks tasks = ProjectApplicationHost.Application.ActiveProject.Tasks;

            if ((bool)tasks[87].Recurring) {
                if (tasks[87].Name.ToLower() == dict[StateHolder.AccessVersion]) {
                    // With exactly 90 tasks, tasks[90] is the last task in the list, and it is the
                    // one checked as the subtask.
                    if (tasks.Count == 90) {
                        if (tasks[90].OutlineLevel == 3) {
                            if (tasks[90].ResourceNames == "") {
                                if ((int)tasks[90].Duration == 120) {
                                    if ((int)tasks[87].Duration == 19320) {
                                        System.DateTime dateTime = Convert.ToDateTime(tasks[90].Start);
                                        // Date and weekday are tested in one condition here, both
                                        // on the same converted start value.
                                        if (dateTime.Date == new System.DateTime(2021, 7, 1) && dateTime.DayOfWeek == DayOfWeek.Thursday) {
                                            score++;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

                // The third argument is 56 on failure and 57 on success.
                if (ResultReporter.Report(question, score, (score + 56).ToString()))
            {
                return 1;
            }
            return 0;
        }

        // check that a task is subtask of the recurring one
        public static int VerifyRecurringTaskJune27(int question) {
            int score = 0;
            // Expects tennis like VerifyRecurringTaskJuly1, but with 89 tasks, so tasks[89], the
            // last one, is the subtask checked.
            Dictionary<string, string> dict = new Dictionary<string, string>();
            dict.Add("game night 10", "tennis");
            dict.Add("game night 8", "tennis");
            dict.Add("game night 15", "tennis");
            dict.Add("game night 27", "tennis");
            dict.Add("game night 13", "tennis");
            dict.Add("game night 3", "tennis");
            Microsoft.Office.Interop.MSProject.Tasks tasks = ProjectApplicationHost.Application.ActiveProject.Tasks;

            if ((bool)tasks[87].Recurring) {
                if (tasks[87].Name.ToLower() == dict[StateHolder.AccessVersion]) {
                    if (tasks.Count == 89) {
                        if (tasks[89].OutlineLevel == 3) {
                            if (tasks[89].ResourceNames == "") {
                                if ((int)tasks[89].Duration == 120) {
                                    // The recurring task must total 87960 minutes, while the
                                    // subtask stays at 120 minutes.
                                    if ((int)tasks[87].Duration == 87960) {
                                        // Only the calendar day of the start is compared here,
                                        // with no weekday test.
                                        if (Convert.ToDateTime(tasks[89].Start).Date == new System.DateTime(2021, 6, 27)) {
                                            score++;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

                // The third argument is 13 on failure and 14 on success.
                if (ResultReporter.Report(question, score, (score + 13).ToString()))
            {
                return 1;
            }
            return 0;
        }

            // check that a task is subtask of the recurring one
            public static int VerifyRecurringTaskJune10(int question) {
                int score = 0;
            // All six keys expect girls night out as the lowercased name of recurring task 87.
            Dictionary<string, string> dict = new Dictionary<string, string>();
            dict.Add("game night 10", "girls night out");
            dict.Add("game night 8", "girls night out");
            dict.Add("game night 15", "girls night out");
            dict.Add("game night 27", "girls night out");
            dict.Add("game night 13", "girls night out");
            dict.Add("game night 3", "girls night out");
            Microsoft.Office.Interop.MSProject.Tasks tasks = ProjectApplicationHost.Application.ActiveProject.Tasks;
            
            if ((bool)tasks[87].Recurring) {
                if (tasks[87].Name.ToLower() == dict[StateHolder.AccessVersion]) {
                    // With exactly 88 tasks, tasks[88] is the last task and the one checked as the
                    // subtask.
                    if (tasks.Count == 88) {
                        if (tasks[88].OutlineLevel == 3) {
                            if (tasks[88].ResourceNames == "") {
                                // Both the subtask and the recurring task 87 must be 360 minutes,
                                // six hours.
                                if ((int)tasks[88].Duration == 360) {
                                    if ((int)tasks[87].Duration == 360) {
                                        System.DateTime dateTime = Convert.ToDateTime(tasks[88].Start);
                                        if (dateTime.Date == new System.DateTime(2021, 6, 10)) {
                                            if (dateTime.DayOfWeek == DayOfWeek.Thursday) {
                                                score++;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    
                }
            }

            // The third argument is 82 on failure and 83 on success.
            if (ResultReporter.Report(question, score, (score + 82).ToString())) {
                return 1;
            }
                return 0;
            }

        // Check that the first resource uses the Effectived_June_16_2021_-_notworking base calendar
        // and that task 86 finishes on June 14.
        public static int VerifyResourceCalendarFinish(int question) {
            int score = 0;
            // improve-readability
            Microsoft.Office.Interop.MSProject.Project project = ProjectApplicationHost.Application.ActiveProject;
            // Resources and Tasks come from the same active project, and Resources[1] is the first
            // resource because these collections start at 1.
            Microsoft.Office.Interop.MSProject.Tasks tasks = project.Tasks;
            
            // check that the Effectived_June_16_2021_-_notworking calendar is the base calendar of the first resource
            if (project.Resources[1].BaseCalendar == "Effectived_June_16_2021_-_notworking") {
                // lastly, check that task 86 finishes on June 14
                if (Convert.ToDateTime(tasks[86].Finish).Date == new DateTime(2021, 6, 14)) {
                    score++;
                }
            }

            // The third argument is 43 on failure and 44 on success; the finish date is read only
            // when the base calendar name matched exactly, casing included.
            if (ResultReporter.Report(question, score, (score + 43).ToString())) {
                return 1;
            }
            return 0;
        }

        // check the outline level, names and predecessors of tasks 67 and 85
        public static int VerifyTaskPredecessors(int question) {
            int score = 0;
            Microsoft.Office.Interop.MSProject.Tasks tasks = ProjectApplicationHost.Application.ActiveProject.Tasks;
            // Both tasks are fetched before any condition is tested, so a project with fewer than
            // 85 tasks fails at these lookups rather than scoring 0.
            Microsoft.Office.Interop.MSProject.Task first = tasks[67];
            Microsoft.Office.Interop.MSProject.Task second = tasks[85];
            
            if (first.OutlineLevel == 2) {
                if (second.OutlineLevel == 2) {
                    // String.Contains matches case-sensitively, so wait and Exclusive must appear
                    // with this exact casing somewhere in the names.
                    if (first.Name.Contains("wait")) {
                        if (second.Name.Contains("Exclusive")) {
                            // Predecessors is compared as text: task 67 must list exactly 80 and
                            // nothing else, and task 85 must list no predecessor at all.
                            if (first.Predecessors == "80") {
                                if (second.Predecessors == "") {
                                    // The task count is checked last, after every read of tasks 67
                                    // and 85, and must be exactly 86.
                                    if (tasks.Count == 86) {
                                        score++;    
                                    }
                                }
                            }
                        }
                    }
                }
            }
            
            // The third argument is 15 on failure and 16 on success.
            if (ResultReporter.Report(question, score, (score + 15).ToString())) {
                return 1;
            }
            return 0;
        }
        
        /// <summary>
        /// Runs the same checks as VerifyTaskPredecessors in the same order and differs only in its
        /// offset, which sends 22 on failure and 23 on success to ResultReporter.Report.
        /// </summary>
        public static int VerifyTaskPredecessorPair(int question) {
            int score = 0;
            Microsoft.Office.Interop.MSProject.Tasks tasks = ProjectApplicationHost.Application.ActiveProject.Tasks;
            Microsoft.Office.Interop.MSProject.Task first = tasks[67];
            Microsoft.Office.Interop.MSProject.Task second = tasks[85];
            
            if (first.OutlineLevel == 2) {
                if (second.OutlineLevel == 2) {
                    if (first.Name.Contains("wait")) {
                        if (second.Name.Contains("Exclusive")) {
                            if (first.Predecessors == "80") {
                                if (second.Predecessors == "") {
                                    if (tasks.Count == 86) {
                                        score++;    
                                    }
                                }
                            }
                        }
                    }
                }
            }
            
            if (ResultReporter.Report(question, score, (score + 22).ToString())) {
                return 1;
            }
            return 0;
        }

        // check that the Recurring filter is applied to the view
        public static int VerifyCommandExecuted(int question) {
            int score = 0;
            // PrintJob.ResetState runs before Find, and Config.Status is read only after Find
            // returns true; the Critical and Summary checks keep this same order.
            PrintJob.ResetState();
            // Only the first argument, the filter name, differs among the three filter checks; the
            // other five are passed as empty strings.
            if (PrintJob.Find("Recurring", "", "", "", "", "")) {
                // The filter counts as applied only when Find matches and the resulting
                // status is exactly 1.
                if (PrintJob.Config.Status == 1) {
                    score++;
                }
            }

                // The third argument is 90 on failure and 91 on success.
                if (ResultReporter.Report(question, score, (score + 90).ToString()))
            {
                return 1;
            }
            return 0;
        }

        // check that the Critical filter is applied to the view
        public static int VerifyAltCommandExecuted(int question) {
            int score = 0;
            PrintJob.ResetState();
            // Same reset, Find and status sequence as VerifyCommandExecuted, with Critical as the
            // name searched for.
            if (PrintJob.Find("Critical", "", "", "", "", "")) {
                if (PrintJob.Config.Status == 1) {
                    score++;
                }
            }

                // The third argument is 62 on failure and 63 on success.
                if (ResultReporter.Report(question, score, (score + 62).ToString()))
            {
                return 1;
            }
            return 0;
        }

        // check that the Summary filter is applied to the view
        public static int VerifyCommandWithReset(int question) {
            int score = 0;
            // Unlike the Recurring and Critical checks, ResetState is called here with true.
            PrintJob.ResetState(true);
            if (PrintJob.Find("Summary", "", "", "", "", "")) {
                if (PrintJob.Config.Status == 1) {
                    score++;
                }
            }

                // The third argument is 44 on failure and 45 on success.
                if (ResultReporter.Report(question, score, (score + 44).ToString()))
            {
                return 1;
            }
            return 0;
        }

        // check that the project start matches the baseline start date
        public static int VerifyBaselineStartMatchesStart(int question) {
            int score = 0;
            Microsoft.Office.Interop.MSProject.Project project = ProjectApplicationHost.Application.ActiveProject;

            // Both properties are cast to DateTime, so each must hold a date when read, and the
            // full values, times included, must be equal.
            if ((DateTime)project.BaselineStart == (DateTime)project.Start) {
                score++;
            }
            
                // The third argument is 28 on failure and 29 on success.
                if (ResultReporter.Report(question, score, (score + 28).ToString()))
            {
                return 1;
            }
            return 0;
        }
        
        // check that the baseline 2 table was created
        public static int VerifySecondTaskTableName(int question) {
            int score = 0;
            Microsoft.Office.Interop.MSProject.Project project = ProjectApplicationHost.Application.ActiveProject;

            // The count guard keeps TaskTables[2] from being read when the project has only one
            // task table.
            if (project.TaskTables.Count > 1) {
                // there is a second table; check that it is Baseline 2
                if (project.TaskTables[2].Name == "Baseline 2") {
                    score++;    
                }
            }

                // The third argument is 7 on failure and 8 on success; the table name must match
                // Baseline 2 exactly.
                if (ResultReporter.Report(question, score, (score + 7).ToString()))
            {
                return 1;
            }
            return 0;
        }
    
        // check that no baseline start is set
        public static int VerifyBaselineStartUnset(int question) {
            int score = 0;
            Microsoft.Office.Interop.MSProject.Project project = ProjectApplicationHost.Application.ActiveProject;

            // The check compares the string form with NA, the text this code treats as an unset
            // baseline date, instead of casting to DateTime.
            if (project.BaselineStart.ToString() == "NA") {
                score++;
            }

                // The third argument is 83 on failure and 84 on success.
                if (ResultReporter.Report(question, score, (score + 83).ToString()))
            {
                return 1;
            }
            return 0;
        }

        // check that the baseline 2 start of the first task is set
        public static int VerifyBaseline2StartSet(int question) {
            int score = 0;
            Microsoft.Office.Interop.MSProject.Project project = ProjectApplicationHost.Application.ActiveProject;
            
            // the baseline was saved, therefore it is not NA anymore
            if (project.Tasks[1].Baseline2Start.ToString() != "NA") {
                score++;
            }

                // The third argument is 61 on failure and 62 on success; only task 1 is examined,
                // so other tasks may have any baseline 2 state.
                if (ResultReporter.Report(question, score, (score + 61).ToString()))
            {
                return 1;
            }
            return 0;
        }

        // check that the baseline 2 start is set for seven tasks
        public static int VerifyBaseline2StartCount(int question) {
            int score = 0;
            Microsoft.Office.Interop.MSProject.Project project = ProjectApplicationHost.Application.ActiveProject;
            
            // the baseline was saved, therefore it is not NA anymore
            foreach (Microsoft.Office.Interop.MSProject.Task task in project.Tasks) {
                // Counts every task whose Baseline2Start text is anything other than NA; at this
                // point score is a tally, not yet the final 0 or 1.
                if (task.Baseline2Start.ToString() != "NA") {
                    score++;
                }
            }

            // Exactly seven set tasks are required; six or eight both reset the score to 0.
            if (score == 7) {
                // The score is reset and reused as the result: with 7 set tasks and task 8 still
                // NA it becomes 1, and with 7 set tasks but task 8 set it stays 0.
                score = 0;
                // the milestone cell still appears empty
                if (project.Tasks[8].Baseline2Start.ToString() == "NA") {
                    score = 1;
                }
            } else {
                score = 0;
            }

                // The third argument is 68 on failure and 69 on success.
                if (ResultReporter.Report(question, score, (score + 68).ToString()))
            {
                return 1;
            }
            return 0;
        }
        
        // check that the Start2 date of the project is April 26, 2021
        public static int VerifyStart2Date(int question) {
            int score = 0;
            Microsoft.Office.Interop.MSProject.Project project = ProjectApplicationHost.Application.ActiveProject;

            // Start2 is cast to DateTime and reduced to its date, so any time of day on 26 April
            // 2021 passes.
            if (((DateTime)project.Start2).Date == new System.DateTime(2021, 4, 26)) {
                score++;
            }

                // The third argument is 81 on failure and 82 on success.
                if (ResultReporter.Report(question, score, (score + 81).ToString()))
            {
                return 1;
            }
            return 0;
        }

    }
}
