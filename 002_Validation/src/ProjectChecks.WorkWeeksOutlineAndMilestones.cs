/*
 * Grading checks for an exercise in Microsoft Project. Each public method reads the active project
 * from ProjectApplicationHost.Application, inspects its calendar, a work week or its tasks against
 * fixed expectations, and sets a score of 0 or 1. Expected names come from a local dictionary
 * keyed by StateHolder.AccessVersion; its six entries hold the same text, so any key outside them
 * throws KeyNotFoundException. The score goes to ResultReporter.Report with a string code equal to
 * the score plus a method-specific offset, and the method returns 1 only when Report returns true.
 * ValidateWorkweekShiftStarts and CheckWeekdayExceptionsAndWorkingCount can return 0 before
 * anything is reported.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.Office.Interop.MSProject;
using System;

namespace Validation
{
    internal partial class ProjectChecks
   {
       public static int ValidateWorkweekShiftStarts(int questionId)
        {
            int score = 0;
            Project activeProject = ProjectApplicationHost.Application.ActiveProject;

            Calendar calendar = activeProject.Calendar;
            int workWeekCount = 0;
            // Walks the project calendar's weekdays. A working day whose first shift does not
            // start at 8:00 ends the method at once with 0, and nothing is reported.
            foreach (WeekDay item in calendar.WeekDays)
            {
                if (item.Working)
                {
                    // This is a prefix test on the shift start's text. A start rendered as "8:00
                    // AM" passes, while "9:00 AM" or "08:00" fails.
                    if (!item.Shift1.Start.ToString().StartsWith("8:00"))
                    {
                        return 0;
                    }
                }
                if (item.Working)
                {
                    workWeekCount++;
                }
            }
            // The point needs exactly five working days. Seven working days that all start at 8:00
            // still score 0, and the code "8" is reported.
            if (workWeekCount == 5)
            {
                score++;
            }
            // A pass reports "9" and a fail reports "8".
            if (ResultReporter.Report(questionId, score, (score + 8).ToString()))
            {
                return 1;
            }
            return 0;
        }

        public static int CheckExceptionScheduledTomorrow(int questionId)
        {
            Dictionary<string, string> calendarTestNames = new Dictionary<string, string>();
#region Create test predetermined values - namesDictionary
            // Create test predetermined values - namesDictionary
            calendarTestNames.Add("en", "Vendor Close");
            calendarTestNames.Add("ja", "Vendor Close");
            calendarTestNames.Add("ko", "Vendor Close");
            calendarTestNames.Add("de", "Vendor Close");
            calendarTestNames.Add("fr", "Vendor Close");
            calendarTestNames.Add("zh-CN", "Vendor Close");
#endregion
            int score = 0;
            Project activeProject = ProjectApplicationHost.Application.ActiveProject;

            Calendar calendar = activeProject.Calendar;
            
            // Only the first entry of the 1-based Exceptions collection is examined. A matching
            // exception stored at a later position is not found.
            if (calendar.Exceptions[1].Name == calendarTestNames[StateHolder.AccessVersion])
            {
                // Start and Finish come back as object and are unboxed to DateTime. Only their
                // calendar dates are compared, so the times of day have no effect.
                DateTime startDate = (DateTime)calendar.Exceptions[1].Start;
                DateTime endDate = (DateTime)calendar.Exceptions[1].Finish;
                // The exception passes only when it begins and ends on the day after today by the
                // local clock. A check run at 23:59 and one run a minute later expect different
                // dates.
                if (startDate.Date == DateTime.Now.AddDays(1).Date && endDate.Date == DateTime.Now.AddDays(1).Date)
                {
                    score++;
                }
            }
            // A pass reports "18" and a fail reports "17".
            if (ResultReporter.Report(questionId, score, (score + 17).ToString()))
            {
                return 1;
            }
            return 0;
        }

        /// <summary>
        /// Needs exactly four working weekdays, otherwise it returns 0 without reporting anything.
        /// A calendar exception with the expected name gives one point, so the reported code is
        /// 84 on a pass and 83 on a fail.
        /// </summary>
        public static int CheckWeekdayExceptionsAndWorkingCount(int questionId)
        {
            Dictionary<string, string> calendarTestNames = new Dictionary<string, string>();
#region Create test predetermined values - namesDictionary
            // Create test predetermined values - namesDictionary
            calendarTestNames.Add("en","Vendor Holiday");
            calendarTestNames.Add("ja","Vendor Holiday");
            calendarTestNames.Add("ko", "Vendor Holiday");
            calendarTestNames.Add("de","Vendor Holiday");
            calendarTestNames.Add("fr","Vendor Holiday");
            calendarTestNames.Add("zh-CN", "Vendor Holiday");
#endregion
            int score = 0;
            Project activeProject = ProjectApplicationHost.Application.ActiveProject;

            Calendar calendar = activeProject.Calendar;
            int workWeekCount = 0;
            // In any calendar that reaches the count check, four days are working, so at least one
            // non-working day is visited. The point then depends only on whether some exception
            // carries the expected name.
            foreach (WeekDay item in calendar.WeekDays)
            {
                if (!item.Working)
                {
                    // A weekday's own Name is the day's name, so the expected text is looked for
                    // among the calendar's exceptions; it gives the point once.
                    if (score == 0 && calendar.Exceptions.Cast<Microsoft.Office.Interop.MSProject.Exception>().Any(exception => exception.Name == calendarTestNames[StateHolder.AccessVersion]))
                    {
                        score++;
                    }
                }
                if (item.Working)
                {
                    workWeekCount++;
                }
            }
            // Because this check runs after the loop, a calendar with three or five working days
            // discards any point it earned.
            if (workWeekCount != 4)
            {
                return 0;
            }
            if (ResultReporter.Report(questionId, score, (score + 83).ToString()))
            {
                return 1;
            }
            return 0;
        }

        public static int CheckWorkWeekShiftTimes(int questionId)
        {
            Dictionary<string, string> calendarTestNames = new Dictionary<string, string>();
#region Create test predetermined values - namesDictionary
            // Create test predetermined values - namesDictionary
            calendarTestNames.Add("en","Weekday Work Week");
            calendarTestNames.Add("ja","Weekday Work Week");
            calendarTestNames.Add("ko", "Weekday Work Week");
            calendarTestNames.Add("de","Weekday Work Week");
            calendarTestNames.Add("fr","Weekday Work Week");
            calendarTestNames.Add("zh-CN", "Weekday Work Week");
#endregion
            int score = 0;
            Project activeProject = ProjectApplicationHost.Application.ActiveProject;

            Calendar calendar = activeProject.Calendar;
            int workWeekCount = 0;
            // The work week is looked up by its name in the WorkWeeks collection. Only the days of
            // that work week are counted; the base calendar's weekdays are ignored.
            foreach (WorkWeekDay item in calendar.WorkWeeks[calendarTestNames[StateHolder.AccessVersion]].WeekDays)
            {
                // The comparisons use exact string equality, so a second shift rendered as "12:00
                // PM" does not count. A day counts when its second shift starts at "12:00" and its
                // first shift does not.
                if (item.Shift2.Start.ToString() == "12:00")
                {
                    if (item.Shift1.Start.ToString() != "12:00")
                    {
                        workWeekCount++;
                    }
                }
            }
            // The point needs exactly five qualifying days. The code is "87" on a pass and "86" on
            // a fail.
            if (workWeekCount == 5)
            {
                score++;
            }
            if (ResultReporter.Report(questionId, score, (score + 86).ToString()))
            {
                return 1;
            }
            return 0;
        }

        public static int CheckTaskEighteenName(int questionId)
        {
            Dictionary<string, string> taskTestNames = new Dictionary<string, string>();
#region Create test predetermined values - namesDictionary
            // Create test predetermined values - namesDictionary
            taskTestNames.Add("en","Reaction");
            taskTestNames.Add("ja","Reaction");
            taskTestNames.Add("ko", "Reaction");
            taskTestNames.Add("de","Reaction");
            taskTestNames.Add("fr","Reaction");
            taskTestNames.Add("zh-CN", "Reaction");
#endregion
            int score = 0;
            Project activeProject = ProjectApplicationHost.Application.ActiveProject;

            Tasks taskCollection = activeProject.Tasks;
            // The name is checked only when the project holds exactly 61 tasks. The comparison
            // with task 18's name is case-sensitive, so "reaction" fails. The code is "27" on a
            // pass and "26" on a fail.
            if (taskCollection.Count == 61)
            {
                if (taskCollection[18].Name == taskTestNames[StateHolder.AccessVersion])
                {
                    score++;
                }
            }
            if (ResultReporter.Report(questionId, score, (score + 26).ToString()))
            {
                return 1;
            }
            return 0;
        }

        public static int CheckProjectSummaryTaskDisplayed(int questionId)
        {
            int score = 0;
            // This reads only the project's setting for showing its summary task. The code is "59"
            // when the setting is on and "58" when it is off.
            if(ProjectApplicationHost.Application.ActiveProject.DisplayProjectSummaryTask)
            {
                score++;
            }
            if (ResultReporter.Report(questionId, score, (score + 58).ToString()))
            {
                return 1;
            }
            return 0;
        }

        public static int CheckOutlineStructure(int questionId)
        {
            int score = 0;
            Project activeProject = ProjectApplicationHost.Application.ActiveProject;

            Tasks taskCollection = activeProject.Tasks;
            // OutlineChildren here counts the project's top-level tasks. The task positions are
            // checked only when that count is exactly 10.
            if (activeProject.OutlineChildren.Count == 10)
            {
                // Task 19 must be at outline level 1 and task 43 at level 2. The code is "95" on a
                // pass and "94" on a fail.
                if(taskCollection[19].OutlineLevel == 1)
                {
                    if(taskCollection[43].OutlineLevel == 2)
                    {
                        score++;
                    }
                }
            }
            if (ResultReporter.Report(questionId, score, (score + 94).ToString()))
            {
                return 1;
            }
            return 0;
        }

        public static int CheckTaskNameNotContaining(int questionId)
        {
            Dictionary<string, string> taskTestNames = new Dictionary<string, string>();
#region Create test predetermined values - namesDictionary
            // Create test predetermined values - namesDictionary
            taskTestNames.Add("en", "response");
            taskTestNames.Add("ja", "response");
            taskTestNames.Add("ko", "response");
            taskTestNames.Add("de", "response");
            taskTestNames.Add("fr", "response");
            taskTestNames.Add("zh-CN", "response");
#endregion
            int score = 0;
            Project activeProject = ProjectApplicationHost.Application.ActiveProject;

            Tasks taskCollection = activeProject.Tasks;
            // This check expects 60 tasks, while its neighbours expect 61 or 62, because each one
            // matches the project state of its own question.
            if (taskCollection.Count == 60)
            {
                if(taskCollection[41].OutlineLevel == 1)
                {
                    // Task 42's name is lowercased before the substring test. "Response Plan"
                    // contains "response" and scores 0, while "Follow-up" scores the point.
                    if(!taskCollection[42].Name.ToLower().Contains(taskTestNames[StateHolder.AccessVersion]))
                    {
                        score++;
                    }
                }
            }
            // A pass reports "56" and a fail reports "55".
            if (ResultReporter.Report(questionId, score, (score + 55).ToString()))
            {
                return 1;
            }
            return 0;
        }

        public static int CheckInactiveSubtask(int questionId)
        {
            int score = 0;
            Project activeProject = ProjectApplicationHost.Application.ActiveProject;

            Tasks taskCollection = activeProject.Tasks;
            if (taskCollection.Count == 61)
            {
                if (taskCollection[42].OutlineLevel == 2)
                {
                    // Active comes back as object and is unboxed to bool. The point needs task 42
                    // to be inactive, to sit at outline level 2, and the project to hold 61 tasks.
                    if (!(bool)taskCollection[42].Active)
                    {
                        score++;
                    }
                }
            }
            // A pass reports "72" and a fail reports "71".
            if (ResultReporter.Report(questionId, score, (score + 71).ToString()))
            {
                return 1;
            }
            return 0;
        }

        public static int CheckSubtaskHierarchy(int questionId)
        {
            Dictionary<string, string> taskTestNames = new Dictionary<string, string>();
#region Create test predetermined values - namesDictionary
            // Create test predetermined values - namesDictionary
            taskTestNames.Add("en", "Task 1");
            taskTestNames.Add("ja", "Task 1");
            taskTestNames.Add("ko", "Task 1");
            taskTestNames.Add("de", "Task 1");
            taskTestNames.Add("fr", "Task 1");
            taskTestNames.Add("zh-CN", "Task 1");
#endregion
            int score = 0;
            Project activeProject = ProjectApplicationHost.Application.ActiveProject;

            Tasks taskCollection = activeProject.Tasks;
            // The project must hold 62 tasks. Task 42 must be at level 2, with tasks 43 through 46
            // directly beneath it at level 3.
            if (taskCollection.Count == 62)
            {
                if (taskCollection[42].OutlineLevel == 2)
                {
                    if (taskCollection[43].OutlineLevel == 3)
                    {
                        if (taskCollection[44].OutlineLevel == 3)
                        {
                            if (taskCollection[45].OutlineLevel == 3)
                            {
                                if (taskCollection[46].OutlineLevel == 3)
                                {
                                    // Both sides are lowercased, so "TASK 1" and "task 1" both
                                    // match, but "Task 1a" does not.
                                    if (taskCollection[42].Name.ToLower() == taskTestNames[StateHolder.AccessVersion].ToLower())
                                    {
                                        score++;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // A pass reports "66" and a fail reports "65".
            if (ResultReporter.Report(questionId, score, (score + 65).ToString()))
            {
                return 1;
            }
            return 0;
        }

        public static int CheckTaskDurationAndChildren(int questionId)
        {
            int score = 0;
            Project activeProject = ProjectApplicationHost.Application.ActiveProject;

            Tasks taskCollection = activeProject.Tasks;
            // No task-count guard comes before this check. The string forms of task 5's duration
            // and scheduled duration must match exactly, and the task must have exactly four
            // outline children.
            if(taskCollection[5].Duration.ToString() == "50 wks")
            {
                if(taskCollection[5].ScheduledDuration.ToString()=="10 days?")
                {
                    if(taskCollection[5].OutlineChildren.Count==4)
                    {
                        score++;
                    }
                }
            }
            // A pass reports "91" and a fail reports "90".
            if (ResultReporter.Report(questionId, score, (score + 90).ToString()))
            {
                return 1;
            }
            return 0;
        }

        public static int CheckAlternateTaskDuration(int questionId)
        {
            int score = 0;
            Project activeProject = ProjectApplicationHost.Application.ActiveProject;


            Tasks taskCollection = activeProject.Tasks;
            // This repeats the previous check on task 5 with "10 wks" as the expected duration. A
            // pass reports "99" and a fail reports "98".
            if (taskCollection[5].Duration.ToString() == "10 wks")
            {
                if (taskCollection[5].ScheduledDuration.ToString() == "10 days?")
                {
                    if (taskCollection[5].OutlineChildren.Count == 4)
                    {
                        score++;
                    }
                }
            }
            if (ResultReporter.Report(questionId, score, (score + 98).ToString()))
            {
                return 1;
            }
            return 0;
        }

        public static int CheckMilestoneTaskName(int questionId)
        {
            Dictionary<string, string> taskTestNames = new Dictionary<string, string>();
#region Create test predetermined values - namesDictionary
            // Create test predetermined values - namesDictionary
            taskTestNames.Add("en", "action");
            taskTestNames.Add("ja", "action");
            taskTestNames.Add("ko", "action");
            taskTestNames.Add("de", "action");
            taskTestNames.Add("fr", "action");
            taskTestNames.Add("zh-CN", "action");
#endregion
            int score = 0;
            Project activeProject = ProjectApplicationHost.Application.ActiveProject;

            Tasks taskCollection = activeProject.Tasks;
            // Milestone comes back as object and goes through Convert.ToBoolean. Only the task
            // name is lowercased, so the dictionary values must stay lowercase or no name can ever
            // match.
            if(Convert.ToBoolean(taskCollection[62].Milestone))
            {
                // This is an exact match after lowercasing. "Action" passes, while "Take action"
                // fails.
                if(taskCollection[62].Name.ToLower() == taskTestNames[StateHolder.AccessVersion])
                {
                    score++;
                }
            }
            // A pass reports "97" and a fail reports "96".
            if (ResultReporter.Report(questionId, score, (score + 96).ToString()))
            {
                return 1;
            }
            return 0;
        }

        public static int CheckFinalMilestoneName(int questionId)
        {
            Dictionary<string, string> taskTestNames = new Dictionary<string, string>();
#region Create test predetermined values - namesDictionary
            // Create test predetermined values - namesDictionary
            taskTestNames.Add("en", "action");
            taskTestNames.Add("ja", "action");
            taskTestNames.Add("ko", "action");
            taskTestNames.Add("de", "action");
            taskTestNames.Add("fr", "action");
            taskTestNames.Add("zh-CN", "action");
#endregion
            int score = 0;
            Project activeProject = ProjectApplicationHost.Application.ActiveProject;

            Tasks taskCollection = activeProject.Tasks;
            // This applies the same milestone and name test to task 61 instead of task 62.
            if (Convert.ToBoolean(taskCollection[61].Milestone))
            {
                if (taskCollection[61].Name.ToLower() == taskTestNames[StateHolder.AccessVersion])
                {
                    score++;
                }
            }
            // A pass reports "8" and a fail reports "7".
            if (ResultReporter.Report(questionId, score, (score + 7).ToString()))
            {
                return 1;
            }
            return 0;
        }
    }
}
