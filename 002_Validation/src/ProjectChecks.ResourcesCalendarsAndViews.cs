using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Microsoft.Office.Interop.MSProject;
using Microsoft.Win32;

namespace Validation
{
    partial class ProjectChecks
    {
        /// <summary>
        /// Each check scores 0 or 1 and passes it to ResultReporter.Report with a code of the score
        /// plus a fixed offset. Here 0 gives "61" and 1 gives "62". The method returns 1 only when
        /// Report returns true.
        /// </summary>
        public static int ValidateResourceTypeOfFirstResource(int checkId)
        {
            // The key is StateHolder.AccessVersion. A value not listed here makes the indexer
            // throw KeyNotFoundException before anything is scored. Every entry maps to the same
            // resource name.
            Dictionary<String, String> func = new System.Collections.Generic.Dictionary<string, string>();
            func.Add(/*Start of TRANSLATE*/(String)"Contoso 36 months" /*End of TRANSLATE*/, /*Start of TRANSLATE*/(String)"Lab resource" /*End of TRANSLATE*/);
            func.Add(/*Start of TRANSLATE*/(String)"Contoso 6 months" /*End of TRANSLATE*/, /*Start of TRANSLATE*/(String)"Lab resource" /*End of TRANSLATE*/);
            func.Add(/*Start of TRANSLATE*/(String)"NewSchedule" /*End of TRANSLATE*/, /*Start of TRANSLATE*/(String)"Lab resource" /*End of TRANSLATE*/);
            func.Add(/*Start of TRANSLATE*/(String)"sales-dev" /*End of TRANSLATE*/, /*Start of TRANSLATE*/(String)"Lab resource" /*End of TRANSLATE*/);
            func.Add(/*Start of TRANSLATE*/(String)"Target Launch" /*End of TRANSLATE*/, /*Start of TRANSLATE*/(String)"Lab resource" /*End of TRANSLATE*/);
            func.Add(/*Start of TRANSLATE*/(String)"Updated Contoso Schedule" /*End of TRANSLATE*/, /*Start of TRANSLATE*/(String)"Lab resource" /*End of TRANSLATE*/);

            int eventResult = 0;

            Microsoft.Office.Interop.MSProject.Project project = ((_MSProject)ProjectApplicationHost.Application).ActiveProject;
            Tasks tasks = project.Tasks;
            // Resources indexed by name must find that resource in the active project, or the
            // lookup fails.
            if (project.Resources[func[StateHolder.AccessVersion]].Type == PjResourceTypes.pjResourceTypeMaterial)
                eventResult++;

            if (ResultReporter.Report(checkId, eventResult, (eventResult + 61).ToString()))
                return 1;

            return 0;
        }

        public static int ValidateTask11ResourceType(int checkId)
        {
            Dictionary<String, String> func = new System.Collections.Generic.Dictionary<string, string>();
            func.Add(/*Start of TRANSLATE*/(String)"Contoso 36 months" /*End of TRANSLATE*/, /*Start of TRANSLATE*/(String)"LabResource" /*End of TRANSLATE*/);
            func.Add(/*Start of TRANSLATE*/(String)"Contoso 6 months" /*End of TRANSLATE*/, /*Start of TRANSLATE*/(String)"LabResource" /*End of TRANSLATE*/);
            func.Add(/*Start of TRANSLATE*/(String)"NewSchedule" /*End of TRANSLATE*/, /*Start of TRANSLATE*/(String)"LabResource" /*End of TRANSLATE*/);
            func.Add(/*Start of TRANSLATE*/(String)"sales-dev" /*End of TRANSLATE*/, /*Start of TRANSLATE*/(String)"LabResource" /*End of TRANSLATE*/);
            func.Add(/*Start of TRANSLATE*/(String)"Target Launch" /*End of TRANSLATE*/, /*Start of TRANSLATE*/(String)"LabResource" /*End of TRANSLATE*/);
            func.Add(/*Start of TRANSLATE*/(String)"Updated Contoso Schedule" /*End of TRANSLATE*/, /*Start of TRANSLATE*/(String)"LabResource" /*End of TRANSLATE*/);

            int eventResult = 0;

            Microsoft.Office.Interop.MSProject.Project project = ((_MSProject)ProjectApplicationHost.Application).ActiveProject;

            // ResourceNames is compared as an exact string. A task with a second resource, or with
            // units shown next to the name, does not match. Tasks are indexed by ID, so this is
            // the task with ID 11.
            if (project.Tasks[11].ResourceNames == func[StateHolder.AccessVersion])
                if (project.Resources[func[StateHolder.AccessVersion]].Type == PjResourceTypes.pjResourceTypeMaterial)
                    eventResult++;

            // The offset is 27, so the reported code is "27" or "28".
            if (ResultReporter.Report(checkId, eventResult, (eventResult + 27).ToString()))
                return 1;

            return 0;
        }

        public static int ValidateTask11ResourceAssignment(int checkId)
        {
            Dictionary<String, String> func = new System.Collections.Generic.Dictionary<string, string>();
            func.Add(/*Start of TRANSLATE*/(String)"Contoso 36 months" /*End of TRANSLATE*/, /*Start of TRANSLATE*/(String)"Material Labor" /*End of TRANSLATE*/);
            func.Add(/*Start of TRANSLATE*/(String)"Contoso 6 months" /*End of TRANSLATE*/, /*Start of TRANSLATE*/(String)"Material Labor" /*End of TRANSLATE*/);
            func.Add(/*Start of TRANSLATE*/(String)"NewSchedule" /*End of TRANSLATE*/, /*Start of TRANSLATE*/(String)"Material Labor" /*End of TRANSLATE*/);
            func.Add(/*Start of TRANSLATE*/(String)"sales-dev" /*End of TRANSLATE*/, /*Start of TRANSLATE*/(String)"Material Labor" /*End of TRANSLATE*/);
            func.Add(/*Start of TRANSLATE*/(String)"Target Launch" /*End of TRANSLATE*/, /*Start of TRANSLATE*/(String)"Material Labor" /*End of TRANSLATE*/);
            func.Add(/*Start of TRANSLATE*/(String)"Updated Contoso Schedule" /*End of TRANSLATE*/, /*Start of TRANSLATE*/(String)"Material Labor" /*End of TRANSLATE*/);

            int eventResult = 0;

            Microsoft.Office.Interop.MSProject.Project project = ((_MSProject)ProjectApplicationHost.Application).ActiveProject;

            // The assignment must equal the resource name exactly, and that resource must also be
            // of material type.
            if (project.Tasks[11].ResourceNames == func[StateHolder.AccessVersion])
                if (project.Resources[func[StateHolder.AccessVersion]].Type == PjResourceTypes.pjResourceTypeMaterial)
                    eventResult++;

            // The offset is 35, so the reported code is "35" or "36".
            if (ResultReporter.Report(checkId, eventResult, (eventResult + 35).ToString()))
                return 1;

            return 0;
        }

        public static int CheckApril13StartWithoutOverallocation(int checkId)
        {
            int eventResult = 0;

            Microsoft.Office.Interop.MSProject.Project project = ((_MSProject)ProjectApplicationHost.Application).ActiveProject;

            // Only the day and month of task 10's start are checked. The year and time can be
            // anything.
            DateTime dateTime = Convert.ToDateTime(project.Tasks[10].Start);
            if (dateTime.Day == 13 && dateTime.Month == 4)
                eventResult += 1;
            else { return 0; }

            // A single over-allocated resource anywhere in the project fails the check. As above,
            // it returns without reporting.
            foreach (Microsoft.Office.Interop.MSProject.Resource resource in project.Resources)
            {
                if ((bool)resource.Overallocated == true)
                    return 0;
            }

            if (ResultReporter.Report(checkId, eventResult, (eventResult + 26).ToString()))
                return 1;

            return 0;
        }

        public static int CheckScheduleConstraints(int checkId)
        {
            int eventResult = 0;

            Microsoft.Office.Interop.MSProject.Project project = ((_MSProject)ProjectApplicationHost.Application).ActiveProject;
            Tasks tasks = project.Tasks;

            // Tasks are enumerated in ID order. The loop stops at the first ID above 5, so only
            // tasks 1 to 5 must be auto-scheduled. A manual task among them returns 0 without
            // reporting.
            foreach (Microsoft.Office.Interop.MSProject.Task task in tasks)
            {
                if (task.ID > 5)
                    break;
                if ((bool)task.Manual)
                    return 0;
            }

            // Both the scheduling rule and the over-allocation rule must hold before the link is
            // even looked at. Either failure skips Report.
            foreach (Microsoft.Office.Interop.MSProject.Resource resource in project.Resources)
            {
                if ((bool)resource.Overallocated == true)
                    return 0;
            }

            // Successors must be exactly "4". Task 3 linked to any other task as well, or with a
            // lag or a link type shown in the text, does not match.
            if (tasks[3].Successors == /*Start of TRANSLATE*/(String)"4"/*End of TRANSLATE*/)
            {
                DateTime dateTime = Convert.ToDateTime(tasks[4].Start);
                // Task 4 must start on 12 April at 16:00, in any year. Minutes are not checked.
                if (dateTime.Day == 12)
                    if (dateTime.Month == 4)
                        if (dateTime.Hour == 16)
                            eventResult++;
            }

            // The offset is 3, so the reported code is "3" or "4".
            if (ResultReporter.Report(checkId, eventResult, (eventResult + 3).ToString()))
                return 1;

            return 0;
        }

        public static int CheckAllTasksHaveSameResource(int checkId)
        {
            Dictionary<String, String> func = new System.Collections.Generic.Dictionary<string, string>();
            func.Add(/*Start of TRANSLATE*/(String)"Contoso 36 months" /*End of TRANSLATE*/, /*Start of TRANSLATE*/(String)"LabResource" /*End of TRANSLATE*/);
            func.Add(/*Start of TRANSLATE*/(String)"Contoso 6 months" /*End of TRANSLATE*/, /*Start of TRANSLATE*/(String)"LabResource" /*End of TRANSLATE*/);
            func.Add(/*Start of TRANSLATE*/(String)"NewSchedule" /*End of TRANSLATE*/, /*Start of TRANSLATE*/(String)"LabResource" /*End of TRANSLATE*/);
            func.Add(/*Start of TRANSLATE*/(String)"sales-dev" /*End of TRANSLATE*/, /*Start of TRANSLATE*/(String)"LabResource" /*End of TRANSLATE*/);
            func.Add(/*Start of TRANSLATE*/(String)"Target Launch" /*End of TRANSLATE*/, /*Start of TRANSLATE*/(String)"LabResource" /*End of TRANSLATE*/);
            func.Add(/*Start of TRANSLATE*/(String)"Updated Contoso Schedule" /*End of TRANSLATE*/, /*Start of TRANSLATE*/(String)"LabResource" /*End of TRANSLATE*/);

            int eventResult = 0;

            Microsoft.Office.Interop.MSProject.Project project = ((_MSProject)ProjectApplicationHost.Application).ActiveProject;
            // Every task, including ID 1, must name exactly this one resource. An empty
            // ResourceNames on any task returns 0 without reporting.
            foreach (Microsoft.Office.Interop.MSProject.Task task in project.Tasks)
            {
                if (task.ResourceNames != func[StateHolder.AccessVersion])
                    return 0;
            }
            // This is reached only when no task differs, so a pass always reports 1.
            eventResult++;

            if (ResultReporter.Report(checkId, eventResult, (eventResult + 89).ToString()))
                return 1;

            return 0;
        }

        public static int CompareTaskNamesToFile(int checkId)
        {
            int eventResult = 0;

            Microsoft.Office.Interop.MSProject.Project project = ((_MSProject)ProjectApplicationHost.Application).ActiveProject;
            Tasks tasks = project.Tasks;

            // The reference file is read from under StateHolder.DatabasePath. It is trimmed and
            // every newline is removed, so its lines join with no separator. For example, the
            // lines "Plan" and "Build" become "PlanBuild". A missing file throws before any result
            // is recorded.
            String xmlTasks = File.ReadAllText(StateHolder.DatabasePath + /*Start of TRANSLATE*/@"FilesToUse\76-point outline.txt"/*End of TRANSLATE*/).Trim().Replace(Environment.NewLine, "");
            String nativeTasks = "";

            foreach (Microsoft.Office.Interop.MSProject.Task task in tasks)
            {
                // Task ID 1 is left out of the comparison. The remaining names are joined in ID
                // order with no separator to match the file. So "Plan"+"Build" and "PlanB"+"uild"
                // compare equal.
                if (task.ID != 1)
                    nativeTasks += task.Name;
            }

            // The comparison is ordinal and case-sensitive, so a difference in spacing inside a
            // name fails it.
            if (xmlTasks == nativeTasks)
                eventResult++;

            if (ResultReporter.Report(checkId, eventResult, (eventResult + 90).ToString()))
                return 1;

            return 0;
        }

        public static int CheckProjectCalendarName(int checkId)
        {
            Dictionary<String, String> func = new System.Collections.Generic.Dictionary<string, string>();
            func.Add(/*Start of TRANSLATE*/(String)"Contoso 36 months" /*End of TRANSLATE*/, /*Start of TRANSLATE*/(String)"Lab calendar" /*End of TRANSLATE*/);
            func.Add(/*Start of TRANSLATE*/(String)"Contoso 6 months" /*End of TRANSLATE*/, /*Start of TRANSLATE*/(String)"Lab calendar" /*End of TRANSLATE*/);
            func.Add(/*Start of TRANSLATE*/(String)"NewSchedule" /*End of TRANSLATE*/, /*Start of TRANSLATE*/(String)"Lab calendar" /*End of TRANSLATE*/);
            func.Add(/*Start of TRANSLATE*/(String)"sales-dev" /*End of TRANSLATE*/, /*Start of TRANSLATE*/(String)"Lab calendar" /*End of TRANSLATE*/);
            func.Add(/*Start of TRANSLATE*/(String)"Target Launch" /*End of TRANSLATE*/, /*Start of TRANSLATE*/(String)"Lab calendar" /*End of TRANSLATE*/);
            func.Add(/*Start of TRANSLATE*/(String)"Updated Contoso Schedule" /*End of TRANSLATE*/, /*Start of TRANSLATE*/(String)"Lab calendar" /*End of TRANSLATE*/);

            int eventResult = 0;

            // The project's own calendar is compared by name, exactly and case-sensitively.
            if (((_MSProject)ProjectApplicationHost.Application).ActiveProject.Calendar.Name == func[StateHolder.AccessVersion])
                eventResult++;

            if (ResultReporter.Report(checkId, eventResult, (eventResult + 66).ToString()))
                return 1;

            return 0;
        }

        public static int CheckFinishDateIsToday(int checkId)
        {
            int eventResult = 0;

            Microsoft.Office.Interop.MSProject.Project project = ((_MSProject)ProjectApplicationHost.Application).ActiveProject;
            // Only a project scheduled from its finish date can score. A project scheduled from
            // its start date always reports 0.
            if (!project.ScheduleFromStart)
            {
                // The finish date must fall on the local machine's date at the time of the check.
                // The time of day is ignored.
                DateTime dateTime = Convert.ToDateTime(project.ProjectFinish);
                if (dateTime.Year == DateTime.Now.Year)
                    if (dateTime.Month == DateTime.Now.Month)
                        if (dateTime.Day == DateTime.Now.Day)
                            eventResult += 1;
            }

            if (ResultReporter.Report(checkId, eventResult, (eventResult + 98).ToString()))
                return 1;

            return 0;
        }

        public static int CheckCurrentView(int checkId)
        {
            Dictionary<String, String> func = new System.Collections.Generic.Dictionary<string, string>();
            func.Add(/*Start of TRANSLATE*/(String)"Contoso 36 months" /*End of TRANSLATE*/, /*Start of TRANSLATE*/(String)"Tracking" /*End of TRANSLATE*/);
            func.Add(/*Start of TRANSLATE*/(String)"Contoso 6 months" /*End of TRANSLATE*/, /*Start of TRANSLATE*/(String)"Tracking" /*End of TRANSLATE*/);
            func.Add(/*Start of TRANSLATE*/(String)"NewSchedule" /*End of TRANSLATE*/, /*Start of TRANSLATE*/(String)"Tracking" /*End of TRANSLATE*/);
            func.Add(/*Start of TRANSLATE*/(String)"sales-dev" /*End of TRANSLATE*/, /*Start of TRANSLATE*/(String)"Tracking" /*End of TRANSLATE*/);
            func.Add(/*Start of TRANSLATE*/(String)"Target Launch" /*End of TRANSLATE*/, /*Start of TRANSLATE*/(String)"Tracking" /*End of TRANSLATE*/);
            func.Add(/*Start of TRANSLATE*/(String)"Updated Contoso Schedule" /*End of TRANSLATE*/, /*Start of TRANSLATE*/(String)"Tracking" /*End of TRANSLATE*/);

            int eventResult = 0;

            // CurrentView is the name of the view showing in the active project window, compared
            // exactly.
            if (((_MSProject)ProjectApplicationHost.Application).ActiveProject.CurrentView == func[StateHolder.AccessVersion])
                eventResult++;

            if (ResultReporter.Report(checkId, eventResult, (eventResult + 80).ToString()))
                return 1;

            return 0;
        }

        public static int CheckAndRestoreDefaultView(int checkId)
        {
            Dictionary<String, String> func = new System.Collections.Generic.Dictionary<string, string>();
            func.Add(/*Start of TRANSLATE*/(String)"Contoso 36 months" /*End of TRANSLATE*/, /*Start of TRANSLATE*/(String)"Tracking" /*End of TRANSLATE*/);
            func.Add(/*Start of TRANSLATE*/(String)"Contoso 6 months" /*End of TRANSLATE*/, /*Start of TRANSLATE*/(String)"Tracking" /*End of TRANSLATE*/);
            func.Add(/*Start of TRANSLATE*/(String)"NewSchedule" /*End of TRANSLATE*/, /*Start of TRANSLATE*/(String)"Tracking" /*End of TRANSLATE*/);
            func.Add(/*Start of TRANSLATE*/(String)"sales-dev" /*End of TRANSLATE*/, /*Start of TRANSLATE*/(String)"Tracking" /*End of TRANSLATE*/);
            func.Add(/*Start of TRANSLATE*/(String)"Target Launch" /*End of TRANSLATE*/, /*Start of TRANSLATE*/(String)"Tracking" /*End of TRANSLATE*/);
            func.Add(/*Start of TRANSLATE*/(String)"Updated Contoso Schedule" /*End of TRANSLATE*/, /*Start of TRANSLATE*/(String)"Tracking" /*End of TRANSLATE*/);

            int eventResult = 0;

            // The default view is set back to ProcessTextReader.Content whether or not the
            // comparison succeeds. If the comparison throws, the catch restores the view and the
            // score stays 0. If the restore in the catch also throws, that exception escapes and
            // nothing is reported.
            try
            {
                // DefaultView is read from the application, not the project, so it reflects the
                // application setting.
                if (((Microsoft.Office.Interop.MSProject._MSProject)ProjectApplicationHost.Application).DefaultView == func[StateHolder.AccessVersion])
                    eventResult += 1;

                ((Microsoft.Office.Interop.MSProject._MSProject)ProjectApplicationHost.Application).DefaultView = ProcessTextReader.Content;
            } catch
            {
                ((Microsoft.Office.Interop.MSProject._MSProject)ProjectApplicationHost.Application).DefaultView = ProcessTextReader.Content;
            }

            if (ResultReporter.Report(checkId, eventResult, (eventResult + 17).ToString()))
                return 1;

            return 0;
        }

        public static int CheckResourceBaseCalendar2(int checkId)
        {
            // Each entry holds the resource name at index 0 and the expected base calendar name at
            // index 1.
            Dictionary<String, Object[]> func = new System.Collections.Generic.Dictionary<string, Object[]>();
            func.Add(/*Start of TRANSLATE*/(String)"NewSchedule" /*End of TRANSLATE*/, new Object[] { /*Start of TRANSLATE*/(String)"LabResource" /*End of TRANSLATE*/, /*Start of TRANSLATE*/(String)"Lab calendar" /*End of TRANSLATE*/ });
            func.Add(/*Start of TRANSLATE*/(String)"Contoso 36 months" /*End of TRANSLATE*/, new Object[] { /*Start of TRANSLATE*/(String)"LabResource" /*End of TRANSLATE*/, /*Start of TRANSLATE*/(String)"Lab calendar" /*End of TRANSLATE*/ });
            func.Add(/*Start of TRANSLATE*/(String)"Target Launch" /*End of TRANSLATE*/, new Object[] { /*Start of TRANSLATE*/(String)"LabResource" /*End of TRANSLATE*/, /*Start of TRANSLATE*/(String)"Lab calendar" /*End of TRANSLATE*/ });
            func.Add(/*Start of TRANSLATE*/(String)"Contoso 6 months" /*End of TRANSLATE*/, new Object[] { /*Start of TRANSLATE*/(String)"LabResource" /*End of TRANSLATE*/, /*Start of TRANSLATE*/(String)"Lab calendar" /*End of TRANSLATE*/ });
            func.Add(/*Start of TRANSLATE*/(String)"sales-dev" /*End of TRANSLATE*/, new Object[] { /*Start of TRANSLATE*/(String)"LabResource" /*End of TRANSLATE*/, /*Start of TRANSLATE*/(String)"Lab calendar" /*End of TRANSLATE*/ });
            func.Add(/*Start of TRANSLATE*/(String)"Updated Contoso Schedule" /*End of TRANSLATE*/, new Object[] { /*Start of TRANSLATE*/(String)"LabResource" /*End of TRANSLATE*/, /*Start of TRANSLATE*/(String)"Lab calendar" /*End of TRANSLATE*/ });

            int eventResult = 0;
            // The check follows the resource's calendar to its base calendar and compares that
            // name. A resource calendar with no base calendar fails the check by exception, not by
            // scoring 0.
            if (((_MSProject)ProjectApplicationHost.Application).ActiveProject.Resources[func[StateHolder.AccessVersion][0]].Calendar.BaseCalendar.Name == func[StateHolder.AccessVersion][1].ToString())
                eventResult++;

            if (ResultReporter.Report(checkId, eventResult, (eventResult + 39).ToString()))
                return 1;

            return 0;
        }

        public static int CheckProjectCalendarMatch(int checkId)
        {
            Dictionary<String, String> func = new System.Collections.Generic.Dictionary<string, string>();
            // The expected name is compared exactly as written here, against the project
            // calendar's name.
            func.Add(/*Start of TRANSLATE*/(String)"Contoso 36 months" /*End of TRANSLATE*/, /*Start of TRANSLATE*/(String)"Updat Contoso" /*End of TRANSLATE*/);
            func.Add(/*Start of TRANSLATE*/(String)"Contoso 6 months" /*End of TRANSLATE*/, /*Start of TRANSLATE*/(String)"Updat Contoso" /*End of TRANSLATE*/);
            func.Add(/*Start of TRANSLATE*/(String)"NewSchedule" /*End of TRANSLATE*/, /*Start of TRANSLATE*/(String)"Updat Contoso" /*End of TRANSLATE*/);
            func.Add(/*Start of TRANSLATE*/(String)"sales-dev" /*End of TRANSLATE*/, /*Start of TRANSLATE*/(String)"Updat Contoso" /*End of TRANSLATE*/);
            func.Add(/*Start of TRANSLATE*/(String)"Target Launch" /*End of TRANSLATE*/, /*Start of TRANSLATE*/(String)"Updat Contoso" /*End of TRANSLATE*/);
            func.Add(/*Start of TRANSLATE*/(String)"Updated Contoso Schedule" /*End of TRANSLATE*/, /*Start of TRANSLATE*/(String)"Updat Contoso" /*End of TRANSLATE*/);

            int eventResult = 0;

            // This check and CheckProjectCalendarName read the same property. They differ only in
            // the name they expect and in their report offset.
            if (((_MSProject)ProjectApplicationHost.Application).ActiveProject.Calendar.Name == func[StateHolder.AccessVersion])
                eventResult++;

            if (ResultReporter.Report(checkId, eventResult, (eventResult + 12).ToString()))
                return 1;

            return 0;
        }

    }
}
