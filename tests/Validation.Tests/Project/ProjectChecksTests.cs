using System;
using Microsoft.Office.Interop.MSProject;
using Xunit;
using ProjectApp = Microsoft.Office.Interop.MSProject.Application;

namespace Validation.Tests
{
    // Each test fills a Project stand-in, runs an entry through ProjectApplicationHost.Run and reads what was
    // recorded on the entry being graded.
    public class ProjectChecksTests
    {
        private static Project NewProject()
        {
            ProjectApp app = new ProjectApp();
            ProjectApplicationHost.Application = app;
            StateHolder.ResultIndex = 0;
            StateHolder.AccessVersion = StringTable.Decode(1986);
            return app.Projects.Add();
        }

        // Runs the entry on a fresh entry and returns it; returned is what Run gave back.
        private static DynamicBinder.Answer Run(int entryId, int returned)
        {
            DynamicBinder.Entries = new[] { new DynamicBinder.Answer { Id = entryId } };
            Assert.Equal(returned, ProjectApplicationHost.Run(entryId));
            return DynamicBinder.Entries[0];
        }

        private static void AssertRecorded(DynamicBinder.Answer entry, int score, string result)
        {
            Assert.True(entry.IsCompleted);
            Assert.Equal(score, entry.Score);
            Assert.Equal(result, entry.Result);
        }

        private static Task[] AddTasks(Project project, int count)
        {
            Task[] tasks = new Task[count + 1];
            for (int i = 1; i <= count; i++)
            {
                tasks[i] = project.Tasks.Add(StringTable.Decode(i));
            }
            return tasks;
        }

        [Fact]
        public void ProjectStartDate()
        {
            Project project = NewProject();
            project.Start = new DateTime(2021, 4, 22, 8, 0, 0);
            AssertRecorded(Run(15500, 1), 1, StringTable.Decode(2955) + "4" + StringTable.Decode(757232));

            project.Start = new DateTime(2021, 4, 23);
            AssertRecorded(Run(15500, 1), 0, StringTable.Decode(2955) + "0" + StringTable.Decode(757232));
        }

        [Fact]
        public void ProjectOptionNewTasksManual()
        {
            // A new plan creates manual tasks, as the host does.
            Project project = NewProject();
            AssertRecorded(Run(15501, 1), 0, "47");

            project.NewTasksCreatedAsManual = false;
            AssertRecorded(Run(15501, 1), 1, "48");
        }

        [Fact]
        public void CalendarWorkWeekShifts()
        {
            Project project = NewProject();
            for (int day = 2; day <= 6; day++)
            {
                project.Calendar.WeekDays[day].Working = true;
                project.Calendar.WeekDays[day].Shift1.Start = "8:00 AM";
            }
            AssertRecorded(Run(15521, 1), 1, "9");

            // A working day starting at another time ends the check without a record.
            project.Calendar.WeekDays[4].Shift1.Start = "9:00 AM";
            Assert.False(Run(15521, 0).IsCompleted);
        }

        [Fact]
        public void FourDayWeekWithNamedException()
        {
            Project project = NewProject();
            StateHolder.AccessVersion = "en";
            for (int day = 2; day <= 5; day++)
            {
                project.Calendar.WeekDays[day].Working = true;
            }
            project.Calendar.Exceptions.Add(new DateTime(2021, 5, 7), new DateTime(2021, 5, 7), "Vendor Holiday");
            AssertRecorded(Run(15523, 1), 1, "84");

            project.Calendar.Exceptions[1].Name = StringTable.Decode(1);
            AssertRecorded(Run(15523, 1), 0, "83");
        }

        [Fact]
        public void TasksAllAutoScheduled()
        {
            Project project = NewProject();
            project.NewTasksCreatedAsManual = false;
            Task[] tasks = AddTasks(project, 3);
            AssertRecorded(Run(15502, 1), 1, "40");

            tasks[2].Manual = true;
            AssertRecorded(Run(15502, 1), 0, "39");
        }

        [Fact]
        public void OutlineTopLevelAndLevels()
        {
            Project project = NewProject();
            Task[] tasks = AddTasks(project, 43);
            int[] topLevel = { 1, 5, 10, 15, 19, 25, 30, 35, 40, 42 };
            for (int i = 1; i <= 43; i++)
            {
                tasks[i].OutlineLevel = (short)(Array.IndexOf(topLevel, i) >= 0 ? 1 : 2);
            }
            AssertRecorded(Run(15527, 1), 1, "95");

            // An eleventh top-level task.
            tasks[20].OutlineLevel = 1;
            AssertRecorded(Run(15527, 1), 0, "94");
        }

        [Fact]
        public void DurationAndOutlineChildren()
        {
            Project project = NewProject();
            Task[] tasks = AddTasks(project, 10);
            tasks[5].Duration = "50 wks";
            tasks[5].ScheduledDuration = "10 days?";
            for (int i = 6; i <= 9; i++)
            {
                tasks[i].OutlineLevel = 2;
            }
            AssertRecorded(Run(15531, 1), 1, "91");

            // Task 8 moved one level deeper is a grandchild, so task 5 has three children.
            tasks[8].OutlineLevel = 3;
            AssertRecorded(Run(15531, 1), 0, "90");
        }

        [Fact]
        public void LastTaskManualMilestoneName()
        {
            Project project = NewProject();
            Task[] tasks = AddTasks(project, 4);
            tasks[4].Name = StringTable.Decode(757647);
            AssertRecorded(Run(15535, 1), 1, "30");

            tasks[4].Manual = false;
            AssertRecorded(Run(15535, 1), 0, "29");
        }

        [Fact]
        public void RecurringTaskOccurrence()
        {
            Project project = NewProject();
            Task[] tasks = AddTasks(project, 165);
            tasks[87].Recurring = true;
            tasks[87].Name = StringTable.Decode(758029);
            tasks[87].Duration = 26400;
            tasks[150].OutlineLevel = 3;
            tasks[150].Duration = 0;
            tasks[150].Start = new DateTime(2021, 6, 27, 8, 0, 0);
            AssertRecorded(Run(15552, 1), 1, "66");

            // A resource on the occurrence fails it.
            project.Resources.Add(StringTable.Decode(1));
            tasks[150].Assignments.Add(1);
            AssertRecorded(Run(15552, 1), 0, "65");
        }

        [Fact]
        public void SuccessorChainResourceNames()
        {
            Project project = NewProject();
            Task[] tasks = AddTasks(project, 3);
            project.Resources.Add(StringTable.Decode(735889));
            tasks[1].Successors = "2";
            tasks[2].Successors = "3";
            for (int i = 1; i <= 3; i++)
            {
                tasks[i].Assignments.Add(StringTable.Decode(735889));
            }
            AssertRecorded(Run(15503, 1), 1, "100");

            // A second resource on a task of the chain.
            project.Resources.Add(StringTable.Decode(2));
            tasks[3].Assignments.Add(2);
            AssertRecorded(Run(15503, 1), 0, "99");
        }

        [Fact]
        public void SuccessorChainThatCannotBeFollowedFails()
        {
            Project project = NewProject();
            Task[] tasks = AddTasks(project, 3);
            project.Resources.Add(StringTable.Decode(735889));
            for (int i = 1; i <= 3; i++)
            {
                tasks[i].Assignments.Add(StringTable.Decode(735889));
            }
            // Task 1 with two successors gives no chain to check.
            tasks[1].Successors = "2,3";
            AssertRecorded(Run(15503, 1), 0, "99");
        }

        [Fact]
        public void BaselineSavedAtStartDateAndThirdResourceCost()
        {
            Project project = NewProject();
            project.Name = StringTable.Decode(1) + StringTable.Decode(2927);
            for (int i = 1; i <= 3; i++)
            {
                project.Resources.Add(StringTable.Decode(i)).Cost = 0.0;
            }
            project.BaselineStart = StringTable.Decode(757239);
            AssertRecorded(Run(15574, 1), 1, "21");

            // No baseline saved.
            project.BaselineStart = "NA";
            AssertRecorded(Run(15574, 1), 0, "20");
        }

        [Fact]
        public void ConstraintTypeAndDate()
        {
            Project project = NewProject();
            Task[] tasks = AddTasks(project, 4);
            tasks[4].ConstraintType = StringTable.Decode(192754);
            tasks[4].ConstraintDate = new DateTime(2021, 5, 5, 17, 0, 0);
            AssertRecorded(Run(15594, 1), 1, "82");

            tasks[4].ConstraintDate = new DateTime(2021, 5, 6);
            AssertRecorded(Run(15594, 1), 0, "81");
        }

        [Fact]
        public void BaselineTwoSetOnSevenTasks()
        {
            Project project = NewProject();
            Task[] tasks = AddTasks(project, 9);
            foreach (int i in new[] { 1, 2, 3, 4, 5, 6, 7 })
            {
                tasks[i].Baseline2Start = new DateTime(2021, 4, 26);
            }
            AssertRecorded(Run(15570, 1), 1, "69");

            // Seven set, but one of them is the milestone in row 8.
            tasks[7].Baseline2Start = "NA";
            tasks[8].Baseline2Start = new DateTime(2021, 4, 26);
            AssertRecorded(Run(15570, 1), 0, "68");
        }

        [Fact]
        public void NamedMaterialResourceRate()
        {
            Project project = NewProject();
            project.Resources.Add(StringTable.Decode(1));
            Resource resource = project.Resources.Add(StringTable.Decode(758482));
            resource.Type = PjResourceTypes.pjResourceTypeMaterial;
            resource.StandardRate = "$" + StringTable.Decode(26146);
            AssertRecorded(Run(15596, 1), 1, "89");

            resource.Type = PjResourceTypes.pjResourceTypeWork;
            AssertRecorded(Run(15596, 1), 0, "88");
        }

        [Fact]
        public void OverallocatedResourceEndsWithoutRecord()
        {
            Project project = NewProject();
            Resource resource = project.Resources.Add(StringTable.Decode(1));
            AssertRecorded(Run(15549, 1), 1, "40");

            resource.Overallocated = true;
            Assert.False(Run(15549, 0).IsCompleted);
        }

        [Fact]
        public void CostResourceAssignmentsAcrossTasks()
        {
            Project project = NewProject();
            Task[] tasks = AddTasks(project, 81);
            Resource resource = project.Resources.Add(StringTable.Decode(758699));
            resource.Type = PjResourceTypes.pjResourceTypeCost;
            tasks[81].Assignments.Add(1).Cost = StringTable.Decode(26146);
            tasks[21].Assignments.Add(1).Cost = StringTable.Decode(330892);
            AssertRecorded(Run(15604, 1), 1, "94");

            tasks[81].Assignments[1].Cost = StringTable.Decode(330892);
            AssertRecorded(Run(15604, 1), 0, "93");
        }

        [Fact]
        public void TaskTableFieldNumbers()
        {
            Project project = NewProject();
            TableFields fields = project.TaskTables.Add(StringTable.Decode(1)).TableFields;
            for (int i = 1; i <= 4; i++)
            {
                fields.Add((PjField)i);
            }
            fields.Add((PjField)188744967);
            fields.Add((PjField)188743680);
            AssertRecorded(Run(15536, 1), 1, "99");

            fields[6].Field = (PjField)188744967;
            AssertRecorded(Run(15536, 1), 0, "98");
        }

        [Fact]
        public void TaskTableWithoutCpiColumn()
        {
            Project project = NewProject();
            TableFields fields = project.TaskTables.Add(StringTable.Decode(1)).TableFields;
            for (int i = 1; i <= 10; i++)
            {
                fields.Add((PjField)i);
            }
            AssertRecorded(Run(15554, 1), 1, "81");

            // The CPI column fails the question, and the fail is recorded.
            fields[10].Field = PjField.pjTaskCPI;
            AssertRecorded(Run(15554, 1), 0, "80");
        }

        [Fact]
        public void BottomPaneView()
        {
            Project project = NewProject();
            AssertRecorded(Run(15543, 1), 0, "70");

            project.Windows.ActiveWindow.BottomPane = new Pane(new View { Name = StringTable.Decode(757739) });
            AssertRecorded(Run(15543, 1), 1, "71");
        }

        [Fact]
        public void CellTextAfterApplyingTableView()
        {
            Project project = NewProject();
            View usage = project.Views.Add(new View { Name = StringTable.Decode(1), Type = PjViewType.pjResourceUsage });
            View table = project.Views.Add(new View { Name = StringTable.Decode(2), Type = PjViewType.pjTable });
            usage[1, 4].Text = StringTable.Decode(758761);
            table[1, 4].Text = StringTable.Decode(3);
            project.Windows.ActiveWindow.TopPane = new Pane(usage);
            AssertRecorded(Run(15608, 1), 0, "15");
            Assert.Equal(StringTable.Decode(2), project.CurrentView);

            table[1, 4].Text = "(" + StringTable.Decode(758761) + ")";
            AssertRecorded(Run(15608, 1), 1, "16");
        }

        [Fact]
        public void CellColorSelection()
        {
            Project project = NewProject();
            View view = project.Views.Add(new View { Name = StringTable.Decode(1) });
            project.Windows.ActiveWindow.TopPane = new Pane(view);
            view[25, 6].CellColor = PjColor.pjYellow;
            AssertRecorded(Run(15582, 1), 1, "67");

            view[26, 6].CellColor = PjColor.pjYellow;
            AssertRecorded(Run(15582, 1), 0, "66");
        }

        [Fact]
        public void DefaultViewIsRestored()
        {
            StateHolder.AccessVersion = null;
            NewProject();
            StateHolder.AccessVersion = "NewSchedule";
            ProcessTextReader.Content = StringTable.Decode(1);
            ProjectApplicationHost.Application.DefaultView = "Tracking";
            AssertRecorded(Run(15518, 1), 1, "18");
            Assert.Equal(StringTable.Decode(1), ProjectApplicationHost.Application.DefaultView);

            AssertRecorded(Run(15518, 1), 0, "17");
        }

        [Fact]
        public void VersionsTheOtherTablesHave()
        {
            // The schedule the other checks of its file grade.
            Project project = NewProject();
            StateHolder.AccessVersion = "Updated Contoso Schedule";
            project.Calendar.Name = "Lab calendar";
            project.Resources.Add("LabResource");
            AssertRecorded(Run(15519, 1), 1, "40");

            // The version key the other tables of its file hold.
            project = NewProject();
            StateHolder.AccessVersion = StringTable.Decode(720324);
            Task[] tasks = AddTasks(project, 3);
            project.Resources.Add(StringTable.Decode(757244));
            tasks[3].Assignments.Add(StringTable.Decode(757244));
            tasks[3].Duration = 480;
            tasks[3].WorkVariance = StringTable.Decode(757263);
            AssertRecorded(Run(15505, 1), 1, "3");
        }

        [Fact]
        public void RegistryOptionIsReadAndReset()
        {
            NewProject();
            StateHolder.OfficeVersion = StringTable.Decode(1);
            string key = StringTable.Decode(202406) + StateHolder.OfficeVersion + StringTable.Decode(757777);
            RegistryHelper.WriteValue(key, StringTable.Decode(119239), 1297, StateHolder.RegistryView);
            AssertRecorded(Run(15546, 1), 1, "26");
            Assert.Equal(16, RegistryHelper.ReadValue(key, StringTable.Decode(119239), StateHolder.RegistryView));

            // The value written back fails the other option's check.
            AssertRecorded(Run(15547, 1), 0, "59");
        }

        [Fact]
        public void SubtaskHierarchyNameIgnoresCase()
        {
            Project project = NewProject();
            StateHolder.AccessVersion = "en";
            Task[] tasks = AddTasks(project, 62);
            tasks[42].OutlineLevel = 2;
            tasks[42].Name = "Task 1";
            for (int i = 43; i <= 46; i++)
            {
                tasks[i].OutlineLevel = 3;
            }
            AssertRecorded(Run(15530, 1), 1, "66");

            tasks[42].Name = StringTable.Decode(1);
            AssertRecorded(Run(15530, 1), 0, "65");
        }

        [Fact]
        public void FailuresRecordZero()
        {
            Project project = NewProject();
            // An id with no check.
            AssertRecorded(Run(15615, 0), 0, "0");

            // A language the check's table lacks.
            project.Resources.Add(StringTable.Decode(178411)).Type = PjResourceTypes.pjResourceTypeMaterial;
            AssertRecorded(Run(15507, 1), 1, "77");
            StateHolder.AccessVersion = StringTable.Decode(1);
            AssertRecorded(Run(15507, 0), 0, "0");

            // No Project running to attach to.
            ProjectApplicationHost.Application = null;
            AssertRecorded(Run(15501, 0), 0, "0");
        }
    }
}
