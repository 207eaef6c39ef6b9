/*
 * Runs numbered checks against the active Microsoft Project document and reports each result.
 * RunCheck turns an id into an offset from its first id and dispatches to one check method,
 * passing the same id on. Each check shown here reads the project through
 * ProjectApplicationHost.Application and computes a score of 0 or 1. It hands the id, score and a
 * result string to ResultReporter.Report and returns 1 only when Report returns true. Several
 * checks take their expected values from small tables keyed by StateHolder.AccessVersion.
 * GetProjects attaches to a running instance through COM, and the two chain helpers follow
 * single-number successor or predecessor links.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Microsoft.Office.Interop.MSProject;
using Application = Microsoft.Office.Interop.MSProject.Application;

namespace Validation
{
    internal partial class ProjectChecks
    {
        /// <summary>
        /// Returns the chosen check's 0 or 1, or 0 for an id outside the 115 ids the switch covers.
        /// For example, 15507 gives offset 7 and runs CheckResourceType(15507). Any exception
        /// thrown inside a check, such as a missing table key or a failed COM read, is swallowed
        /// here and treated as a failed check.
        /// </summary>
        public static int RunCheck(int checkId)
        {
            try
            {
                // The checked subtraction throws on overflow for ids near int.MinValue; that
                // exception lands in the empty catch like any other failure.
                switch (checked(checkId - 15500))
                {
                    // Each case passes its own id (the case number plus the first id) so the check
                    // reports under the id that was asked for.
                    case 0:
                        return ProjectChecks.CheckStartDate(15500);
                    case 1:
                        return ProjectChecks.CheckNewTasksManual(15501);
                    case 2:
                        return ProjectChecks.CheckAllTasksAutoScheduled(15502);
                    case 3:
                        return ProjectChecks.CheckChainResourceNames(15503);
                    case 4:
                        return ProjectChecks.CheckConstraintDates(15504);
                    case 5:
                        return ProjectChecks.CheckTaskThreeValues(15505);
                    case 6:
                        return ProjectChecks.CheckTaskElevenStartDate(15506);
                    case 7:
                        return ProjectChecks.CheckResourceType(15507);
                    case 8:
                        return ProjectChecks.ValidateResourceTypeOfFirstResource(15508);
                    case 9:
                        return ProjectChecks.ValidateTask11ResourceType(15509);
                    case 10:
                        return ProjectChecks.ValidateTask11ResourceAssignment(15510);
                    case 11:
                        return ProjectChecks.CheckApril13StartWithoutOverallocation(15511);
                    case 12:
                        return ProjectChecks.CheckScheduleConstraints(15512);
                    case 13:
                        return ProjectChecks.CheckAllTasksHaveSameResource(15513);
                    case 14:
                        return ProjectChecks.CompareTaskNamesToFile(15514);
                    case 15:
                        return ProjectChecks.CheckProjectCalendarName(15515);
                    case 16:
                        return ProjectChecks.CheckFinishDateIsToday(15516);
                    case 17:
                        return ProjectChecks.CheckCurrentView(15517);
                    case 18:
                        return ProjectChecks.CheckAndRestoreDefaultView(15518);
                    case 19:
                        return ProjectChecks.CheckResourceBaseCalendar2(15519);
                    case 20:
                        return ProjectChecks.CheckProjectCalendarMatch(15520);
                    case 21:
                        return ProjectChecks.ValidateWorkweekShiftStarts(15521);
                    case 22:
                        return ProjectChecks.CheckExceptionScheduledTomorrow(15522);
                    case 23:
                        return ProjectChecks.CheckWeekdayExceptionsAndWorkingCount(15523);
                    case 24:
                        return ProjectChecks.CheckWorkWeekShiftTimes(15524);
                    case 25:
                        return ProjectChecks.CheckTaskEighteenName(15525);
                    case 26:
                        return ProjectChecks.CheckProjectSummaryTaskDisplayed(15526);
                    case 27:
                        return ProjectChecks.CheckOutlineStructure(15527);
                    case 28:
                        return ProjectChecks.CheckTaskNameNotContaining(15528);
                    case 29:
                        return ProjectChecks.CheckInactiveSubtask(15529);
                    case 30:
                        return ProjectChecks.CheckSubtaskHierarchy(15530);
                    case 31:
                        return ProjectChecks.CheckTaskDurationAndChildren(15531);
                    case 32:
                        return ProjectChecks.CheckAlternateTaskDuration(15532);
                    case 33:
                        return ProjectChecks.CheckMilestoneTaskName(15533);
                    case 34:
                        return ProjectChecks.CheckFinalMilestoneName(15534);
                    case 35:
                        return ProjectChecks.CheckLastTaskManual(15535);
                    case 36:
                        return ProjectChecks.CheckTableFieldIds(15536);
                    case 37:
                        return ProjectChecks.CheckFieldTitle(15537);
                    case 38:
                        return ProjectChecks.CheckFirstTableFieldType(15538);
                    case 39:
                        return ProjectChecks.CheckCurrentTable(15539);
                    case 40:
                        return ProjectChecks.CheckTaskSuccessorsAndStartDate(15540);
                    case 41:
                        return ProjectChecks.CheckTask8Successors(15541);
                    case 42:
                        return ProjectChecks.CheckTask10Successors(15542);
                    case 43:
                        return ProjectChecks.CheckBottomPaneView(15543);
                    case 44:
                        return ProjectChecks.CheckBottomPaneHidden(15544);
                    case 45:
                        return ProjectChecks.CheckTask11ResourcesNotOverallocated(15545);
                    case 46:
                        return ProjectChecks.CheckRegistryValueA(15546);
                    case 47:
                        return ProjectChecks.CheckRegistryValueB(15547);
                    case 48:
                        return ProjectChecks.CheckResourceAndFieldCounts(15548);
                    case 49:
                        return ProjectChecks.CheckAllResourcesWithinCapacity(15549);
                    case 50:
                        return ProjectChecks.CheckProjectTitle(15550);
                    case 51:
                        return ProjectChecks.CheckTask79Predecessors(15551);
                    case 52:
                        return ProjectChecks.CheckRecurringTaskSchedule(15552);
                    case 53:
                        return ProjectChecks.VerifyTaskPriority(15553);
                    case 54:
                        return ProjectChecks.VerifyTaskTableFields(15554);
                    case 55:
                        return ProjectChecks.VerifyRecurringTaskMay25(15555);
                    case 56:
                        return ProjectChecks.VerifyRecurringTaskJune17(15556);
                    case 57:
                        return ProjectChecks.VerifyRecurringTaskJuly1(15557);
                    case 58:
                        return ProjectChecks.VerifyRecurringTaskJune27(15558);
                    case 59:
                        return ProjectChecks.VerifyRecurringTaskJune10(15559);
                    case 60:
                        return ProjectChecks.VerifyResourceCalendarFinish(15560);
                    case 61:
                        return ProjectChecks.VerifyTaskPredecessors(15561);
                    case 62:
                        return ProjectChecks.VerifyTaskPredecessorPair(15562);
                    case 63:
                        return ProjectChecks.VerifyCommandExecuted(15563);
                    case 64:
                        return ProjectChecks.VerifyAltCommandExecuted(15564);
                    case 65:
                        return ProjectChecks.VerifyCommandWithReset(15565);
                    case 66:
                        return ProjectChecks.VerifyBaselineStartMatchesStart(15566);
                    case 67:
                        return ProjectChecks.VerifySecondTaskTableName(15567);
                    case 68:
                        return ProjectChecks.VerifyBaselineStartUnset(15568);
                    case 69:
                        return ProjectChecks.VerifyBaseline2StartSet(15569);
                    case 70:
                        return ProjectChecks.VerifyBaseline2StartCount(15570);
                    case 71:
                        return ProjectChecks.VerifyStart2Date(15571);
                    case 72:
                        return ProjectChecks.CheckProjectStartDate(15572);
                    case 73:
                        return ProjectChecks.CheckProjectNameSuffix(15573);
                    case 74:
                        return ProjectChecks.CheckBaselineAndResourceCost(15574);
                    case 75:
                        return ProjectChecks.CheckTemplateSummaryName(15575);
                    case 76:
                        return ProjectChecks.CheckTemplateSummaryContains(15576);
                    case 77:
                        return ProjectChecks.CheckStatusDateIsToday(15577);
                    case 78:
                        return ProjectChecks.CheckTask4PredecessorsFirst(15578);
                    case 79:
                        return ProjectChecks.CheckTask4PredecessorsSecond(15579);
                    case 80:
                        return ProjectChecks.CheckTask4PredecessorsThird(15580);
                    case 81:
                        return ProjectChecks.CheckTask1Notes(15581);
                    case 82:
                        return ProjectChecks.CheckCellColorSelection(15582);
                    case 83:
                        return ProjectChecks.CheckDefaultEffortDriven(15583);
                    case 84:
                        return ProjectChecks.CheckTask17NotEffortDriven(15584);
                    case 85:
                        return ProjectChecks.CheckBottomPaneScreen(15585);
                    case 86:
                        return ProjectChecks.CheckTask2PercentComplete(15586);
                    case 87:
                        return ProjectChecks.CheckTask3PercentComplete(15587);
                    case 88:
                        return ProjectChecks.CheckTask3PercentCompleteValue(15588);
                    case 89:
                        return ProjectChecks.CheckTasks3And10Progress(15589);
                    case 90:
                        return ProjectChecks.CheckAutoAddResourcesDisabled(15590);
                    case 91:
                        return ProjectChecks.CheckTopPaneViewName(15591);
                    case 92:
                        return ProjectChecks.CheckTableFieldAlignment(15592);
                    case 93:
                        return ProjectChecks.CheckTask86ConstraintDate(15593);
                    case 94:
                        return ProjectChecks.CheckTask4ConstraintDate(15594);
                    case 95:
                        return ProjectChecks.CheckTask18Deadline(15595);
                    case 96:
                        return ProjectChecks.CheckNamedWorkResourceRate(15596);
                    case 97:
                        return ProjectChecks.CheckMaterialResourcesLabel(15597);
                    case 98:
                        return ProjectChecks.CheckNamedCostResourceAccrual(15598);
                    case 99:
                        return ProjectChecks.CheckNamedResourceRates(15599);
                    case 100:
                        return ProjectChecks.CheckResourceGroup(15600);
                    case 101:
                        return ProjectChecks.CheckWorkResourceStandardRate(15601);
                    case 102:
                        return ProjectChecks.CheckMaterialResourceCostPerUse(15602);
                    case 103:
                        return ProjectChecks.CheckTask21CostResourceCost(15603);
                    case 104:
                        return ProjectChecks.CheckCostResourcesAcrossTasks(15604);
                    case 105:
                        return ProjectChecks.CheckHalfUnitResourceSchedule(15605);
                    case 106:
                        return ProjectChecks.CheckResourceBaseCalendar(15606);
                    case 107:
                        return ProjectChecks.CheckResourceAccrualMethod(15607);
                    case 108:
                        return ProjectChecks.CheckActiveCellAfterTableView(15608);
                    case 109:
                        return ProjectChecks.CheckCellTextAfterSelectInView(15609);
                    case 110:
                        return ProjectChecks.CheckAdjacentCellNotContained(15610);
                    case 111:
                        return ProjectChecks.CheckCellTextInTableView(15611);
                    case 112:
                        return ProjectChecks.CheckNestedCellChain(15612);
                    case 113:
                        return ProjectChecks.CheckTwoCellSelectionChain(15613);
                    case 114:
                        return ProjectChecks.CheckThreeCellSelectionChain(15614);
                }
            }
            catch
            {
            }
            // Reached only when no case matched or a check threw. A check that runs to the end and
            // returns 0 returns directly and skips this handler.
            ProjectApplicationHost.HandleCheckFailure();
            return 0;
        }

        /// <summary>
        /// Leaves projects null when no running instance can be reached or its Projects collection
        /// cannot be read. The caller has to test for null rather than catch.
        /// </summary>
        public static void GetProjects(ref Projects projects)
        {
            // Cleared first so that a failure in either step below leaves null and never a value
            // the caller passed in.
            projects = null;
            try
            {
                // Marshal.GetActiveObject looks up an already running COM server by its registered
                // name. It does not start one, so this throws when no instance is running.
                Application application = (Application)Marshal.GetActiveObject(StringTable.Decode(757189));
                try
                {
                    projects = application.Projects;
                }
                catch
                {
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Same lookup as the one-argument overload, but also hands back the application object so
        /// the caller can work with more than its projects.
        /// </summary>
        public static void GetProjects(ref Projects projects, ref Application application)
        {
            projects = null;
            try
            {
                // If GetActiveObject throws, the assignment never happens, so application keeps
                // whatever the caller passed in while projects is still null.
                application = (Application)Marshal.GetActiveObject(StringTable.Decode(757189));
                try
                {
                    projects = application.Projects;
                }
                catch
                {
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Builds the list of tasks reached by following each task's Successors field, starting
        /// with task itself. For example, if task 1 has successor "2", task 2 has "3" and task 3
        /// has "", the result is [1, 2, 3].
        /// </summary>
        public static List<Task> GetSuccessorChain(Tasks tasks, Task task, List<Task> chain = null)
        {
            checked
            {
                List<Task> result;
                try
                {
                    // The same list object is passed down through every recursive call, so each
                    // level appends to one shared chain.
                    if (chain == null)
                    {
                        chain = new List<Task>();
                    }
                    chain.Add(task);
                    // An empty Successors string ends the walk, and the chain built so far is the
                    // result.
                    if (task.Successors == "")
                    {
                        result = chain;
                    }
                    else
                    {
                        // int.Parse accepts only a single bare number. A field that lists several
                        // successors, or one with link text around the number, throws and ends in
                        // the catch below. The parsed number is used as the index into tasks.
                        result = ProjectChecks.GetSuccessorChain(tasks, tasks[int.Parse(task.Successors)], chain);
                    }
                }
                catch
                {
                    // On any failure the whole result is an empty list, not the part of the chain
                    // already collected. Callers therefore see either a complete chain or nothing.
                    result = new List<Task>();
                }
                return result;
            }
        }

        /// <summary>
        /// Mirror of GetSuccessorChain that walks the Predecessors field instead. It has the same
        /// single-number rule and the same empty-list result on failure.
        /// </summary>
        public static List<Task> GetPredecessorChain(Tasks tasks, Task task, List<Task> chain = null)
        {
            checked
            {
                List<Task> result;
                try
                {
                    if (chain == null)
                    {
                        chain = new List<Task>();
                    }
                    chain.Add(task);
                    if (task.Predecessors == "")
                    {
                        result = chain;
                    }
                    else
                    {
                        result = ProjectChecks.GetPredecessorChain(tasks, tasks[int.Parse(task.Predecessors)], chain);
                    }
                }
                catch
                {
                    result = new List<Task>();
                }
                return result;
            }
        }

        /// <summary>
        /// Scores 1 when the project's start falls on the fixed date in the code. Only the calendar
        /// day is compared, so any time of day passes.
        /// </summary>
        public static int CheckStartDate(int checkId)
        {
            int score = 0;
            // Taking .Date drops the time part of the start value before the comparison.
            if (((DateTime)((_IProjectDoc)((_MSProject)ProjectApplicationHost.Application).ActiveProject).Start).Date == new DateTime(2021, 4, 22))
            {
                score = checked(score + 1);
            }
            // The reported text wraps four times the score, so a pass embeds "4" and a failure
            // embeds "0" between the two decoded strings.
            if (ResultReporter.Report(checkId, score, StringTable.Decode(2955) + checked(score + score + score + score).ToString().Trim() + StringTable.Decode(757232)))
            {
                return 1;
            }
            return 0;
        }

        /// <summary>
        /// Scores 1 when the project's NewTasksCreatedAsManual setting is off, so that new tasks
        /// are created auto-scheduled.
        /// </summary>
        public static int CheckNewTasksManual(int checkId)
        {
            int score = 0;
            if (!((_IProjectDoc)((_MSProject)ProjectApplicationHost.Application).ActiveProject).NewTasksCreatedAsManual)
            {
                score = checked(score + 1);
            }
            // Reports "48" on a pass and "47" on a failure.
            if (ResultReporter.Report(checkId, score, checked(score + 47).ToString()))
            {
                return 1;
            }
            return 0;
        }

        /// <summary>
        /// Scores 1 only when every task in the project is auto-scheduled. A project with no tasks
        /// also passes, because both counts stay 0.
        /// </summary>
        public static int CheckAllTasksAutoScheduled(int checkId)
        {
            checked
            {
                int score = 0;
                Tasks tasks = ((_IProjectDoc)((_MSProject)ProjectApplicationHost.Application).ActiveProject).Tasks;
                int autoCount = 0;
                int taskCount = 0;
                // The enumerator is driven by hand, and the finally block disposes it if it
                // supports IDisposable, matching what foreach would do.
                IEnumerator enumerator = tasks.GetEnumerator();
                try
                {
                    while (enumerator.MoveNext())
                    {
                        // Manual comes back as an object and is unboxed to bool. Any exception
                        // from reading a task propagates out to RunCheck.
                        if (!(bool)((Task)enumerator.Current).Manual)
                        {
                            autoCount++;
                        }
                        taskCount++;
                    }
                }
                finally
                {
                    IDisposable disposable = enumerator as IDisposable;
                    if (disposable != null)
                    {
                        disposable.Dispose();
                    }
                }
                // The two counts are equal only when no task was counted as manual.
                if (autoCount == taskCount)
                {
                    score++;
                }
                // Reports "40" on a pass and "39" on a failure.
                if (ResultReporter.Report(checkId, score, (score + 39).ToString()))
                {
                    return 1;
                }
                return 0;
            }
        }

        /// <summary>
        /// Walks the successor chain from task 1. It scores 1 only if every task on the chain has
        /// the expected resource names and the task IDs strictly increase along the way.
        /// </summary>
        public static int CheckChainResourceNames(int checkId)
        {
            checked
            {
                // Every key maps to the same expected value, so the result does not depend on
                // which known key is current. A StateHolder.AccessVersion value that is not a key
                // makes the indexer throw, and RunCheck then counts the check as failed.
                Dictionary<string, string> dictionary = new Dictionary<string, string>();
                dictionary.Add(StringTable.Decode(36425), StringTable.Decode(735889));
                dictionary.Add(StringTable.Decode(1986), StringTable.Decode(735889));
                dictionary.Add(StringTable.Decode(17179), StringTable.Decode(735889));
                dictionary.Add(StringTable.Decode(2012), StringTable.Decode(735889));
                dictionary.Add(StringTable.Decode(2416), StringTable.Decode(735889));
                dictionary.Add(StringTable.Decode(720324), StringTable.Decode(735889));
                // Starts at 1 and is cleared by the first task that fails, so a single bad task
                // fails the whole check.
                int score = 1;
                Tasks tasks = ((_IProjectDoc)((_MSProject)ProjectApplicationHost.Application).ActiveProject).Tasks;
                int maxId = 0;
                // tasks[1] is the starting point. An exception while reading it is not caught here
                // and reaches RunCheck.
                using (List<Task>.Enumerator enumerator = ProjectChecks.GetSuccessorChain(tasks, tasks[1], null).GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        Task current = enumerator.Current;
                        // maxId < current.ID enforces increasing IDs. For example, a chain with
                        // IDs 1, 3, 5 passes, but 1, 3, 2 fails at the task with ID 2 because 3 is
                        // not less than 2.
                        if (current.ResourceNames == dictionary[StateHolder.AccessVersion] && maxId < current.ID)
                        {
                            maxId = current.ID;
                        }
                        else
                        {
                            // Stops at the first mismatch. Tasks later in the chain are not
                            // examined.
                            score = 0;
                            break;
                        }
                    }
                }
                // An empty chain (a link with several or unparsable successors) checked no task.
                if (maxId == 0)
                {
                    score = 0;
                }
                // Reports "100" on a pass and "99" on a failure.
                if (ResultReporter.Report(checkId, score, (score + 99).ToString()))
                {
                    return 1;
                }
                return 0;
            }
        }

        /// <summary>
        /// Scores 1 only when every task is auto-scheduled and each has a constraint date whose
        /// text equals the expected value for the current StateHolder.AccessVersion key.
        /// </summary>
        public static int CheckConstraintDates(int checkId)
        {
            checked
            {
                Dictionary<string, string> dictionary = new Dictionary<string, string>();
                dictionary.Add(StringTable.Decode(36425), StringTable.Decode(757239));
                dictionary.Add(StringTable.Decode(1986), StringTable.Decode(757239));
                dictionary.Add(StringTable.Decode(17179), StringTable.Decode(757239));
                dictionary.Add(StringTable.Decode(2012), StringTable.Decode(757239));
                dictionary.Add(StringTable.Decode(2416), StringTable.Decode(757239));
                dictionary.Add(StringTable.Decode(720324), StringTable.Decode(757239));
                int score = 0;
                Tasks tasks = ((_IProjectDoc)((_MSProject)ProjectApplicationHost.Application).ActiveProject).Tasks;
                // matchCount counts only auto-scheduled tasks with a matching date, while
                // taskCount counts every task.
                int matchCount = 0;
                int taskCount = 0;
                IEnumerator enumerator = tasks.GetEnumerator();
                try
                {
                    while (enumerator.MoveNext())
                    {
                        Task task = (Task)enumerator.Current;
                        // Manual tasks are counted in taskCount but can never add to matchCount,
                        // so any manual task makes the counts differ and fails the check.
                        if (!(bool)task.Manual)
                        {
                            // The comparison is on the text form of the value, so the date has to
                            // format exactly as the stored string does.
                            if (task.ConstraintDate.ToString() == dictionary[StateHolder.AccessVersion])
                            {
                                matchCount++;
                            }
                        }
                        taskCount++;
                    }
                }
                finally
                {
                    IDisposable disposable = enumerator as IDisposable;
                    if (disposable != null)
                    {
                        disposable.Dispose();
                    }
                }
                // An empty project passes here, since both counts stay 0.
                if (matchCount == taskCount)
                {
                    score++;
                }
                // Reports "9" on a pass and "8" on a failure.
                if (ResultReporter.Report(checkId, score, (score + 8).ToString()))
                {
                    return 1;
                }
                return 0;
            }
        }

        /// <summary>
        /// Scores 1 when the task at index 3 matches all three stored values for the current key:
        /// its resource names, its duration as an int, and the text of its work variance.
        /// </summary>
        public static int CheckTaskThreeValues(int checkId)
        {
            // This table has an entry for the key Decode(720324), as the other tables do.
            Dictionary<string, object[]> dictionary = new Dictionary<string, object[]>();
            string key = StringTable.Decode(1986);
            // Each entry holds three items in a fixed order: resource names at [0], duration at
            // [1] and work variance at [2]. The comparison below reads them by those positions.
            object[] value = new object[]
            {
                StringTable.Decode(757244),
                480,
                StringTable.Decode(757263)
            };
            dictionary.Add(key, value);
            dictionary.Add(StringTable.Decode(36425), new object[]
            {
                StringTable.Decode(757244),
                480,
                StringTable.Decode(757263)
            });
            dictionary.Add(StringTable.Decode(2416), new object[]
            {
                StringTable.Decode(757244),
                480,
                StringTable.Decode(757263)
            });
            dictionary.Add(StringTable.Decode(17179), new object[]
            {
                StringTable.Decode(757244),
                480,
                StringTable.Decode(757263)
            });
            dictionary.Add(StringTable.Decode(2012), new object[]
            {
                StringTable.Decode(757244),
                480,
                StringTable.Decode(757263)
            });
            dictionary.Add(StringTable.Decode(720324), new object[]
            {
                StringTable.Decode(757244),
                480,
                StringTable.Decode(757263)
            });
            int score = 0;
            checked
            {
                // Index 3 is used directly. A read that fails throws out to RunCheck.
                Task task = ((_IProjectDoc)((_MSProject)ProjectApplicationHost.Application).ActiveProject).Tasks[3];
                // All three conditions must hold. The duration is compared as a number, while the
                // resource names and the work variance are compared as text.
                if (task.ResourceNames == dictionary[StateHolder.AccessVersion][0].ToString() && (int)task.Duration == (int)dictionary[StateHolder.AccessVersion][1] && task.WorkVariance.ToString() == dictionary[StateHolder.AccessVersion][2].ToString())
                {
                    score++;
                }
                // Reports "3" on a pass and "2" on a failure.
                if (ResultReporter.Report(checkId, score, (score + 2).ToString()))
                {
                    return 1;
                }
                return 0;
            }
        }

        /// <summary>
        /// Scores 1 when the task at index 11 starts in the month and on the day of the month set
        /// in the code. The year and the time of day are not checked.
        /// </summary>
        public static int CheckTaskElevenStartDate(int checkId)
        {
            checked
            {
                int score = 0;
                // Convert.ToDateTime turns the object returned by Start into a DateTime. If that
                // conversion throws, RunCheck counts the check as failed.
                DateTime startDate = Convert.ToDateTime(((_IProjectDoc)((_MSProject)ProjectApplicationHost.Application).ActiveProject).Tasks[11].Start);
                // The month and the day are tested separately, and both must match for the score
                // to rise.
                if (startDate.Date.Month == 4)
                {
                    if (startDate.Date.Day == 13)
                    {
                        score++;
                    }
                }
                // Reports "11" on a pass and "10" on a failure.
                if (ResultReporter.Report(checkId, score, (score + 10).ToString()))
                {
                    return 1;
                }
                return 0;
            }
        }

        /// <summary>
        /// Looks up one resource by the name stored for the current key and scores 1 when it is a
        /// material resource.
        /// </summary>
        public static int CheckResourceType(int checkId)
        {
            checked
            {
                // As in the other tables, every key maps to the same resource name, and an unknown
                // key throws out to RunCheck.
                Dictionary<string, string> dictionary = new Dictionary<string, string>();
                dictionary.Add(StringTable.Decode(36425), StringTable.Decode(178411));
                dictionary.Add(StringTable.Decode(1986), StringTable.Decode(178411));
                dictionary.Add(StringTable.Decode(17179), StringTable.Decode(178411));
                dictionary.Add(StringTable.Decode(2012), StringTable.Decode(178411));
                dictionary.Add(StringTable.Decode(2416), StringTable.Decode(178411));
                dictionary.Add(StringTable.Decode(720324), StringTable.Decode(178411));
                int score = 0;
                Project project = ((_MSProject)ProjectApplicationHost.Application).ActiveProject;
                Tasks tasks = ((_IProjectDoc)project).Tasks;
                // The Resources collection is indexed by name. The check passes only for
                // PjResourceTypes.pjResourceTypeMaterial, so work and cost resources fail it.
                if (((_IProjectDoc)project).Resources[dictionary[StateHolder.AccessVersion]].Type == PjResourceTypes.pjResourceTypeMaterial)
                {
                    score++;
                }
                // Reports "77" on a pass and "76" on a failure.
                if (ResultReporter.Report(checkId, score, (score + 76).ToString()))
                {
                    return 1;
                }
                return 0;
            }
        }
    }
}
