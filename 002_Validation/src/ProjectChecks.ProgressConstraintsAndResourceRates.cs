/*
 * Grades settings in the Microsoft Project document open in the host application. Each method
 * takes a question index and reads state through ProjectApplicationHost.Application.ActiveProject:
 * dates, name, template, task and table fields, pane views, cell colors or resources. It compares
 * that state with StringTable.Decode strings or fixed dates and sets a score of 0 or 1. The
 * question index, the score and a code string equal to the score plus a per-method offset then go
 * to ResultReporter.Report, and the method returns 1 when Report returns true, otherwise 0.
 * CheckCellColorSelection also moves the active cell, and CheckMaterialResourcesLabel can return 0
 * without reporting.
 */
using System;
using Microsoft.Office.Interop.MSProject;

namespace Validation
{
    internal partial class ProjectChecks
    {
        /// <summary>
        /// Compares the text form of the project's Start5 field, not Start, with the expected
        /// string, so the result depends on how ToString formats that value.
        /// </summary>
        public static int CheckProjectStartDate(int questionIndex)
        {
            int score = 0;
            if (ProjectApplicationHost.Application.ActiveProject.Start5.ToString() == StringTable.Decode(757239))
            {
                score++;
            }
            // The code is the score plus 93, so a fail sends "93" and a pass sends "94"; every
            // other check builds its code the same way with its own offset.
            int code = score + 93;
            // The return value follows Report's boolean result, not the score, so a passing score
            // can still return 0 when Report returns false.
            if (ResultReporter.Report(questionIndex, score, code.ToString()))
            {
                return (1);
            }
            return (0);
        }
        public static int CheckProjectNameSuffix(int questionIndex)
        {
            int score = 0;
            // EndsWith(string) is case-sensitive and uses the current culture, so a name whose
            // suffix differs only in letter case fails.
            if (ProjectApplicationHost.Application.ActiveProject.Name.EndsWith(StringTable.Decode(2927)))
            {
                score++;
            }
            if (ResultReporter.Report(questionIndex, score, (score + 91).ToString()))
            {
                return (1);
            }
            return (0);
        }
        public static int CheckBaselineAndResourceCost(int questionIndex)
        {
            int score = 0;
            Project activeProject = ProjectApplicationHost.Application.ActiveProject;
            // The three conditions are nested, so all of them must hold: the same name suffix as
            // CheckProjectNameSuffix, the same start text as CheckProjectStartDate, and a zero
            // cost on one resource.
            if (activeProject.Name.EndsWith(StringTable.Decode(2927)))
            {
                // The check passes only when the baseline start text equals the expected
                // start text, so a baseline saved at that date passes.
                if (activeProject.BaselineStart.ToString() == StringTable.Decode(757239))
                {
                    // The resource is taken by position 3 in the Resources collection, so adding
                    // or reordering resources changes whose cost is tested. Cost is cast to double
                    // before the comparison with 0.
                    if ((double)activeProject.Resources[3].Cost == 0)
                    {
                        score++;
                    }
                }
            }
            if (ResultReporter.Report(questionIndex, score, (score + 20).ToString()))
            {
                return (1);
            }
            return (0);
        }
        public static int CheckTemplateSummaryName(int questionIndex)
        {
            int score = 0;
            Project activeProject = ProjectApplicationHost.Application.ActiveProject;
            // Two template forms are accepted: a template starting with one string, or a template
            // equal to a second string after lowercasing. That second string is also the required
            // summary task name.
            if (activeProject.Template.StartsWith(StringTable.Decode(711532)) || (activeProject.Template.ToLower() == StringTable.Decode(758304)))
            {
                // The summary name is lowercased before comparing, so the name passes in any
                // letter case but can only match if the expected string has no uppercase letters.
                if (activeProject.ProjectSummaryTask.Name.ToLower() == StringTable.Decode(758304))
                {
                    score++;
                }
            }
            if (ResultReporter.Report(questionIndex, score, (score + 2).ToString()))
            {
                return (1);
            }
            return (0);
        }
        public static int CheckTemplateSummaryContains(int questionIndex)
        {
            int score = 0;
            Project activeProject = ProjectApplicationHost.Application.ActiveProject;
            // Here the template must match exactly, with case, while the summary task name only
            // needs to contain the expected text after lowercasing.
            if (activeProject.Template == StringTable.Decode(36430))
            {
                if (activeProject.ProjectSummaryTask.Name.ToLower().Contains(StringTable.Decode(758335)))
                {
                    score++;
                }
            }
            if (ResultReporter.Report(questionIndex, score, (score + 67).ToString()))
            {
                return (1);
            }
            return (0);
        }
        public static int CheckStatusDateIsToday(int questionIndex)
        {
            int score = 0;
            // Only the calendar day is compared against the local clock, so the time of day is
            // ignored. A status date set on an earlier day fails when the check runs later. The
            // direct cast requires StatusDate to hold a DateTime.
            if (((DateTime)ProjectApplicationHost.Application.ActiveProject.StatusDate).Date == DateTime.Now.Date)
            {
                score++;
            }
            if (ResultReporter.Report(questionIndex, score, (score + 47).ToString()))
            {
                return (1);
            }
            return (0);
        }
        public static int CheckTask4PredecessorsFirst(int questionIndex)
        {
            int score = 0;
            // Predecessors is compared as whole text, so the order of entries and the separators
            // in the list must match exactly. Tasks[4] is read by position, so inserting tasks
            // above it changes which task is checked.
            if (ProjectApplicationHost.Application.ActiveProject.Tasks[4].Predecessors == StringTable.Decode(758352))
            {
                score++;
            }
            int code = score + 59;
            if (ResultReporter.Report(questionIndex, score, code.ToString()))
            {
                return (1);
            }
            return (0);
        }
        public static int CheckTask4PredecessorsSecond(int questionIndex)
        {
            int score = 0;
            // Reads the same task 4 Predecessors text as the check above and compares it with a
            // different expected string.
            if (ProjectApplicationHost.Application.ActiveProject.Tasks[4].Predecessors == StringTable.Decode(758371))
            {
                score++;
            }
            int code = score + 38;
            if (ResultReporter.Report(questionIndex, score, code.ToString()))
            {
                return (1);
            }
            return (0);
        }
        public static int CheckTask4PredecessorsThird(int questionIndex)
        {
            int score = 0;
            // A third expected string for the same task 4 Predecessors field; the pass code here
            // is 3.
            if (ProjectApplicationHost.Application.ActiveProject.Tasks[4].Predecessors == StringTable.Decode(758390))
            {
                score++;
            }
            int code = score + 2;
            if (ResultReporter.Report(questionIndex, score, code.ToString()))
            {
                return (1);
            }
            return (0);
        }
        public static int CheckTask1Notes(int questionIndex)
        {
            int score = 0;
            // The whole note is lowercased and compared for equality, so extra text or trailing
            // line breaks in the note make it fail.
            if (ProjectApplicationHost.Application.ActiveProject.Tasks[1].Notes.ToLower() == StringTable.Decode(758405))
            {
                score++;
            }
            int code = score + 98;
            if (ResultReporter.Report(questionIndex, score, code.ToString()))
            {
                return (1);
            }
            return (0);
        }
        public static int CheckCellColorSelection(int questionIndex)
        {
            int score = 0;
            // Each ActiveCell read reflects the most recent SelectCell, so a select must come
            // before each color test. The selection stays moved after this method returns.
            ProjectApplicationHost.Application.SelectCell(24, 6, 0);
            // Passes only in one pattern: the cell at (24, 6) is not yellow, (25, 6) is yellow and
            // (26, 6) is not. Any other combination leaves the score at 0.
            if (ProjectApplicationHost.Application.ActiveCell.CellColor != PjColor.pjYellow)
            {
                ProjectApplicationHost.Application.SelectCell(25, 6, 0);
                if (ProjectApplicationHost.Application.ActiveCell.CellColor == PjColor.pjYellow)
                {
                    ProjectApplicationHost.Application.SelectCell(26, 6, 0);
                    if (ProjectApplicationHost.Application.ActiveCell.CellColor != PjColor.pjYellow)
                    {
                        score++;
                    }
                }
            }
            if (ResultReporter.Report(questionIndex, score, (score + 66).ToString()))
            {
                return (1);
            }
            return (0);
        }
        public static int CheckDefaultEffortDriven(int questionIndex)
        {
            int score = 0;
            // Reads the project-wide default for new tasks; existing tasks' own EffortDriven flags
            // are not examined.
            if (ProjectApplicationHost.Application.ActiveProject.DefaultEffortDriven == true)
            {
                score++;
            }
            if (ResultReporter.Report(questionIndex, score, (score + 16).ToString()))
            {
                return (1);
            }
            return (0);
        }
        public static int CheckTask17NotEffortDriven(int questionIndex)
        {
            int score = 0;
            // EffortDriven is cast to bool, so the task at position 17 must yield a boolean value
            // for the cast to succeed.
            if ((bool)ProjectApplicationHost.Application.ActiveProject.Tasks[17].EffortDriven == false)
            {
                score++;
            }
            if (ResultReporter.Report(questionIndex, score, (score + 76).ToString()))
            {
                return (1);
            }
            return (0);
        }
        public static int CheckBottomPaneScreen(int questionIndex)
        {
            int score = 0;
            // View() is called on the bottom pane of the project's active window, and its Screen
            // must be the task details form. Other detail forms fail.
            if (ProjectApplicationHost.Application.ActiveProject.Windows.ActiveWindow.BottomPane.View().Screen == PjViewScreen.pjTaskDetailsForm)
            {
                score++;
            }
            if (ResultReporter.Report(questionIndex, score, (score + 60).ToString()))
            {
                return (1);
            }
            return (0);
        }
        public static int CheckTask2PercentComplete(int questionIndex)
        {
            int score = 0;
            // Percent complete is compared as text, so the expected string must match the exact
            // number formatting of the task at position 2.
            if (ProjectApplicationHost.Application.ActiveProject.Tasks[2].PercentComplete.ToString() == StringTable.Decode(26118))
            {
                score++;
            }
            if (ResultReporter.Report(questionIndex, score, (score + 25).ToString()))
            {
                return (1);
            }
            return (0);
        }
        public static int CheckTask3PercentComplete(int questionIndex)
        {
            int score = 0;
            // Tests the task at position 3 against one expected percentage. The check below tests
            // the same field against a different string.
            if (ProjectApplicationHost.Application.ActiveProject.Tasks[3].PercentComplete.ToString() == StringTable.Decode(122642))
            {
                score++;
            }
            int code = score + 88;
            if (ResultReporter.Report(questionIndex, score, code.ToString()))
            {
                return (1);
            }
            return (0);
        }
        public static int CheckTask3PercentCompleteValue(int questionIndex)
        {
            int score = 0;
            // The same task 3 field as the check above, compared with another expected string and
            // reported with offset 17.
            if (ProjectApplicationHost.Application.ActiveProject.Tasks[3].PercentComplete.ToString() == StringTable.Decode(291204))
            {
                score++;
            }
            if (ResultReporter.Report(questionIndex, score, (score + 17).ToString()))
            {
                return (1);
            }
            return (0);
        }
        public static int CheckTasks3And10Progress(int questionIndex)
        {
            int score = 0;
            Project activeProject = ProjectApplicationHost.Application.ActiveProject;
            Tasks tasks = activeProject.Tasks;
            // All three nested conditions must hold. Task 3 uses the same expected text as
            // CheckTask2PercentComplete, task 10 uses its own, and the status date must be today,
            // as in CheckStatusDateIsToday.
            if (tasks[3].PercentComplete.ToString() == StringTable.Decode(26118))
            {
                if (tasks[10].PercentComplete.ToString() == StringTable.Decode(16172))
                {
                    if (((DateTime)activeProject.StatusDate).Date == DateTime.Now.Date)
                    {
                        score++;
                    }
                }
            }
            if (ResultReporter.Report(questionIndex, score, (score + 3).ToString()))
            {
                return (1);
            }
            return (0);
        }
        public static int CheckAutoAddResourcesDisabled(int questionIndex)
        {
            int score = 0;
            // Passes when the option is turned off, so the score is 1 exactly when
            // AutoAddResources is false.
            if (!ProjectApplicationHost.Application.ActiveProject.AutoAddResources)
            {
                score++;
            }
            if (ResultReporter.Report(questionIndex, score, (score + 99).ToString()))
            {
                return (1);
            }
            return (0);
        }
        public static int CheckTopPaneViewName(int questionIndex)
        {
            int score = 0;
            // The top pane view name must equal the expected string exactly, including case.
            if (ProjectApplicationHost.Application.ActiveProject.Windows.ActiveWindow.TopPane.View().Name == StringTable.Decode(758430))
            {
                score++;
            }
            if (ResultReporter.Report(questionIndex, score, (score + 42).ToString()))
            {
                return (1);
            }
            return (0);
        }
        public static int CheckTableFieldAlignment(int questionIndex)
        {
            int score = 0;
            Project activeProject = ProjectApplicationHost.Application.ActiveProject;
            // The nesting needs three things on field 9 of task table 1: the expected title, a
            // centered title and left-aligned data. A matching title with other alignments fails.
            if (activeProject.TaskTables[1].TableFields[9].Title == StringTable.Decode(758463))
            {
                if (activeProject.TaskTables[1].TableFields[9].AlignTitle == PjAlignment.pjCenter)
                {
                    if (activeProject.TaskTables[1].TableFields[9].AlignData == PjAlignment.pjLeft)
                    {
                        score++;
                    }
                }
            }
            if (ResultReporter.Report(questionIndex, score, (score + 5).ToString()))
            {
                return (1);
            }
            return (0);
        }
        public static int CheckTask86ConstraintDate(int questionIndex)
        {
            int score = 0;
            Tasks tasks = ProjectApplicationHost.Application.ActiveProject.Tasks;
            // The constraint type is compared as text before the date is checked. A correct date
            // under a different constraint type still fails.
            if (tasks[86].ConstraintType.ToString() == StringTable.Decode(38012))
            {
                if (((DateTime)tasks[86].ConstraintDate).Date == new DateTime(2021, 06, 25).Date) // 25/6/2021
                {
                    score++;
                }
            }
            // Offset 5 is also used by CheckTableFieldAlignment and CheckTask18Deadline, so the
            // codes "5" and "6" alone do not show which of these checks produced them.
            if (ResultReporter.Report(questionIndex, score, (score + 5).ToString()))
            {
                return (1);
            }
            return (0);
        }
        public static int CheckTask4ConstraintDate(int questionIndex)
        {
            int score = 0;
            Tasks tasks = ProjectApplicationHost.Application.ActiveProject.Tasks;
            if (tasks[4].ConstraintType.ToString() == StringTable.Decode(192754))
            {
                if (((DateTime)tasks[4].ConstraintDate).Date == new DateTime(2021, 05, 05).Date) // 5/5/2021
                {
                    score++;
                }
            }
            int code = score + 81;
            if (ResultReporter.Report(questionIndex, score, code.ToString()))
            {
                return (1);
            }
            return (0);
        }
        public static int CheckTask18Deadline(int questionIndex)
        {
            int score = 0;
            // The deadline is cast to DateTime and compared by calendar day only, so any time of
            // day on that date passes.
            if (((DateTime)ProjectApplicationHost.Application.ActiveProject.Tasks[18].Deadline).Date == new DateTime(2021, 05, 25).Date) // 25/5/2021
            {
                score++;
            }
            if (ResultReporter.Report(questionIndex, score, (score + 5).ToString()))
            {
                return (1);
            }
            return (0);
        }
        public static int CheckNamedWorkResourceRate(int questionIndex)
        {
            int score = 0;
            // Scans every resource and stops at the first one that meets all conditions. An
            // earlier resource with the same name that fails a condition does not block a later
            // one from passing.
            foreach (Resource resource in ProjectApplicationHost.Application.ActiveProject.Resources)
            {
                if (resource.Name.ToLower() == StringTable.Decode(758482))
                {
                    if (resource.Type == PjResourceTypes.pjResourceTypeMaterial)
                    {
                        // The standard rate only has to contain the expected text, so surrounding
                        // text in its formatted value, such as a unit suffix, does not stop a
                        // match.
                        if (resource.StandardRate.ToString().Contains(StringTable.Decode(26146)))
                        {
                            score++;
                            break;
                        }
                    }
                }
            }
            int code = score + 88;
            if (ResultReporter.Report(questionIndex, score, code.ToString()))
            {
                return (1);
            }
            return (0);
        }
        public static int CheckMaterialResourcesLabel(int questionIndex)
        {
            int score = 0;
            // Every material resource must carry the expected label after lowercasing. Work and
            // cost resources are skipped.
            foreach (Resource resource in ProjectApplicationHost.Application.ActiveProject.Resources)
            {
                if (resource.Type == PjResourceTypes.pjResourceTypeMaterial)
                {
                    if (resource.MaterialLabel.ToLower() != StringTable.Decode(758513))
                    {
                        // A mismatch returns 0 at once, so Report is never called for this
                        // question in that case.
                        return (0);
                    }
                }
            }
            // Reaching this line means no material resource failed, which includes a project with
            // no material resources. The score is therefore always 1 here and the code is always
            // "51".
            score++;
            int code = score + 50;
            if (ResultReporter.Report(questionIndex, score, code.ToString()))
            {
                return (1);
            }
            return (0);
        }
        public static int CheckNamedCostResourceAccrual(int questionIndex)
        {
            int score = 0;
            foreach (Resource resource in ProjectApplicationHost.Application.ActiveProject.Resources)
            {
                if (resource.Name.ToLower() == StringTable.Decode(758554))
                {
                    if (resource.Type == PjResourceTypes.pjResourceTypeCost)
                    {
                        // Accrual is compared as the text form of AccrueAt, and only for a
                        // cost-type resource with the expected name.
                        if (resource.AccrueAt.ToString() == StringTable.Decode(16461))
                        {
                            score++;
                            break;
                        }
                    }
                }
            }
            int code = score + 9;
            if (ResultReporter.Report(questionIndex, score, code.ToString()))
            {
                return (1);
            }
            return (0);
        }
        public static int CheckNamedResourceRates(int questionIndex)
        {
            int score = 0;
            foreach (Resource resource in ProjectApplicationHost.Application.ActiveProject.Resources)
            {
                if (resource.Name.ToLower() == StringTable.Decode(758565))
                {
                    // The resource needs the expected name, the work type and an exact base
                    // calendar name before its rates are examined.
                    if (resource.Type == PjResourceTypes.pjResourceTypeWork && resource.BaseCalendar == StringTable.Decode(758204))
                    {
                        // The standard rate and the overtime rate must both contain the same
                        // expected text; either one failing leaves the score at 0.
                        if (resource.StandardRate.ToString().Contains(StringTable.Decode(37978)))
                        {
                            if (resource.OvertimeRate.ToString().Contains(StringTable.Decode(37978)))
                            {
                                score++;
                                break;
                            }
                        }
                    }
                }
            }
            int code = score + 79;
            if (ResultReporter.Report(questionIndex, score, code.ToString()))
            {
                return (1);
            }
            return (0);
        }
        public static int CheckResourceGroup(int questionIndex)
        {
            int score = 0;
            foreach (Resource resource in ProjectApplicationHost.Application.ActiveProject.Resources)
            {
                if (resource.Name.ToLower() == StringTable.Decode(758588))
                {
                    if (resource.Type == PjResourceTypes.pjResourceTypeWork)
                    {
                        // The group name is compared exactly, with case, unlike the resource name,
                        // which is lowercased first.
                        if (resource.Group == StringTable.Decode(758639))
                        {
                            score++;
                            break;
                        }
                    }
                }
            }
            if (ResultReporter.Report(questionIndex, score, (score + 21).ToString()))
            {
                return (1);
            }
            return (0);
        }
    }
}
