/*
 * Checks an open Microsoft Project plan against expected answers, with one static method per
 * question. Each method reads resources, tasks or grid cells of the active project through
 * ProjectApplicationHost, compares them with strings from StringTable.Decode, and passes a 0 or 1
 * match count to ResultReporter.Report. A method returns 1 when Report returns true and 0
 * otherwise. The cell checks move the application's shared active cell with SelectCell. Some apply
 * a view first and others read whatever view is active at the time, so their results depend on the
 * order in which they run.
 */
using System;

namespace Validation
{
    partial class ProjectChecks
    {

        /// <summary>
        /// Scans every project resource for a work resource whose lowercased name equals the
        /// decoded name and whose standard rate text contains the decoded fragment. The break stops
        /// at the first hit, so matched never exceeds 1.
        /// </summary>
        public static int CheckWorkResourceStandardRate(int questionNumber)
        {
            int matched = 0;
            foreach (Microsoft.Office.Interop.MSProject.Resource resource in ProjectApplicationHost.Application.ActiveProject.Resources)
            {
                // Only the resource name is lowercased; the decoded name is compared exactly as
                // returned.
                if (resource.Name.ToLower() == StringTable.Decode(758668))
                {
                    if (resource.Type == Microsoft.Office.Interop.MSProject.PjResourceTypes.pjResourceTypeWork)
                    {
                        // Contains tests for a substring of the rate's string form, so extra text
                        // around the fragment still matches.
                        if (resource.StandardRate.ToString().Contains(StringTable.Decode(37284)))
                        {
                            matched++;
                            break;
                        }
                    }
                }
            }
            // The third argument is matched plus a fixed per-check offset, as text: a match gives
            // "34", no match gives "33".
            if (ResultReporter.Report(questionNumber, matched, (matched + 33).ToString()))
                return 1;
            return 0;
        }

        /// <summary>
        /// Same pattern as the standard rate check, but it needs a material resource and looks in
        /// the string form of its cost per use.
        /// </summary>
        public static int CheckMaterialResourceCostPerUse(int questionNumber)
        {
            int matched = 0;
            foreach (Microsoft.Office.Interop.MSProject.Resource resource in ProjectApplicationHost.Application.ActiveProject.Resources)
            {
                if (resource.Name.ToLower() == StringTable.Decode(758482))
                {
                    if (resource.Type == Microsoft.Office.Interop.MSProject.PjResourceTypes.pjResourceTypeMaterial)
                    {
                        if (resource.CostPerUse.ToString().Contains(StringTable.Decode(122642)))
                        {
                            matched++;
                            break;
                        }
                    }
                }
            }
            // Sends "59" on a match and "58" otherwise.
            if (ResultReporter.Report(questionNumber, matched, (matched + 58).ToString()))
                return 1;
            return 0;
        }

        /// <summary>
        /// Looks only at resources assigned to the task at index 21, not at the whole resource
        /// pool.
        /// </summary>
        public static int CheckTask21CostResourceCost(int questionNumber)
        {
            int matched = 0;
            foreach (Microsoft.Office.Interop.MSProject.Resource resource in ProjectApplicationHost.Application.ActiveProject.Tasks[21].Resources)
            {
                if (resource.Name.ToLower() == StringTable.Decode(758699))
                {
                    if (resource.Type == Microsoft.Office.Interop.MSProject.PjResourceTypes.pjResourceTypeCost)
                    {
                        // Exact string equality, unlike the Contains tests above, so any
                        // formatting difference in the cost's string form fails the match.
                        if (resource.Cost.ToString() == StringTable.Decode(330892))
                        {
                            matched++;
                            break;
                        }
                    }
                }
            }
            // Sends "80" on a match and "79" otherwise.
            if (ResultReporter.Report(questionNumber, matched, (matched + 79).ToString()))
                return 1;
            return 0;
        }

        /// <summary>
        /// Passes only when the named cost resource is found on both task 21 and task 81, each with
        /// its expected assignment cost.
        /// </summary>
        public static int CheckCostResourcesAcrossTasks(int questionNumber)
        {
            int matched = 0;
            Microsoft.Office.Interop.MSProject.Project project = ProjectApplicationHost.Application.ActiveProject;
            Microsoft.Office.Interop.MSProject.Resources projectResources = project.Resources;
            Microsoft.Office.Interop.MSProject.Tasks tasks = project.Tasks;
            Microsoft.Office.Interop.MSProject.Resources task21Resources = tasks[21].Resources;
            Microsoft.Office.Interop.MSProject.Resources task81Resources = tasks[81].Resources;
            foreach (Microsoft.Office.Interop.MSProject.Resource resource in task21Resources)
            {
                if (resource.Name.ToLower() == StringTable.Decode(758699))
                {
                    if (resource.Type == Microsoft.Office.Interop.MSProject.PjResourceTypes.pjResourceTypeCost)
                    {
                        // Assignments belongs to the resource, so index 1 is that resource's first
                        // assignment in the whole project, not necessarily the one on task 21.
                        if (resource.Assignments[1].Cost.ToString() == StringTable.Decode(330892))
                        {
                            matched++;
                            break;
                        }
                    }
                }
            }
            foreach (Microsoft.Office.Interop.MSProject.Resource resource in task81Resources)
            {
                if (resource.Name.ToLower() == StringTable.Decode(758699) && resource.Type == Microsoft.Office.Interop.MSProject.PjResourceTypes.pjResourceTypeCost)
                {
                    // On task 81 the resource's second assignment is compared, against a different
                    // decoded value.
                    if (resource.Assignments[2].Cost.ToString() == StringTable.Decode(26146))
                    {
                        matched++;
                        break;
                    }
                }
            }
            // Each loop adds at most 1, so only 2 means both passed. If only the task 21 check
            // matches, matched is 1 here and becomes 0.
            if (matched == 2)
            {
                matched = 1;
            }
            else
            {
                matched = (0);
            }
            // Sends "94" when both checks pass and "93" otherwise.
            if (ResultReporter.Report(questionNumber, matched, (matched + 93).ToString()))
                return 1;
            return 0;
        }

        /// <summary>
        /// Finds the named work resource with half units. It counts only if the schedule also shows
        /// the expected duration on task 4 and the expected finish year for the project.
        /// </summary>
        public static int CheckHalfUnitResourceSchedule(int questionNumber)
        {
            int matched = 0;
            Microsoft.Office.Interop.MSProject.Project project = ProjectApplicationHost.Application.ActiveProject;
            Microsoft.Office.Interop.MSProject.Resources projectResources = project.Resources;
            Microsoft.Office.Interop.MSProject.Tasks tasks = project.Tasks;
            foreach (Microsoft.Office.Interop.MSProject.Resource resource in projectResources)
            {
                if (resource.Name.ToLower() == StringTable.Decode(758726) && resource.Type == Microsoft.Office.Interop.MSProject.PjResourceTypes.pjResourceTypeWork)
                {
                    // MaxUnits is cast to double and compared exactly with 0.5.
                    if ((double)resource.MaxUnits == 0.5)
                    {
                        // If either schedule condition fails, the break ends the search with
                        // matched still 0, so a later resource with the same name is never
                        // inspected.
                        if ((int)tasks[4].Duration != 3840 || ((DateTime)project.Finish).Year != 2023)
                        {
                            break;
                        }
                        matched++;
                        break;
                    }
                }
            }
            if (ResultReporter.Report(questionNumber, matched, (matched + 14).ToString()))
                return 1;
            return 0;
        }

        /// <summary>
        /// Compares only the first resource in the project's collection, with exact case-sensitive
        /// equality on its base calendar name.
        /// </summary>
        public static int CheckResourceBaseCalendar(int questionNumber)
        {
            int matched = 0;
            if (ProjectApplicationHost.Application.ActiveProject.Resources[1].BaseCalendar == StringTable.Decode(758204))
            {
                matched++;
            }
            // Sends "5" on a match and "4" otherwise.
            if (ResultReporter.Report(questionNumber, matched, (matched + 4).ToString()))
                return 1;
            return 0;
        }

        /// <summary>
        /// Reads the resource at index 22 and compares the string form of its AccrueAt value
        /// exactly.
        /// </summary>
        public static int CheckResourceAccrualMethod(int questionNumber)
        {
            int matched = 0;
            if (ProjectApplicationHost.Application.ActiveProject.Resources[22].AccrueAt.ToString() == StringTable.Decode(16461))
            {
                matched++;
            }
            // Sends "88" on a match and "87" otherwise.
            if (ResultReporter.Report(questionNumber, matched, (matched + 87).ToString()))
                return 1;
            return 0;
        }

        /// <summary>
        /// Switches to a table view type, then reads row 1, column 4 of that grid.
        /// </summary>
        public static int CheckActiveCellAfterTableView(int questionNumber)
        {
            int matched = 0;
            // The four Type.Missing arguments leave the other ViewApplyEx options unset, so only
            // the view type is passed.
            bool viewApplied = ProjectApplicationHost.Application.ViewApplyEx(Type.Missing, Type.Missing, Type.Missing, Type.Missing, Microsoft.Office.Interop.MSProject.PjViewType.pjTable);
            // SelectCell makes row 1, column 4 the active cell, and the next line reads
            // ActiveCell.
            ProjectApplicationHost.Application.SelectCell(1, 4, 0);
            if (ProjectApplicationHost.Application.ActiveCell.Text.Contains(StringTable.Decode(758761)))
            {
                matched++;
            }
            if (ResultReporter.Report(questionNumber, matched, (matched + 15).ToString()))
                return 1;
            return 0;
        }

        /// <summary>
        /// Applies the resource usage view and tests row 1, column 3 for the decoded text.
        /// </summary>
        public static int CheckCellTextAfterSelectInView(int questionNumber)
        {
            int matched = 0;
            bool viewApplied = ProjectApplicationHost.Application.ViewApplyEx(Type.Missing, Type.Missing, Type.Missing, Type.Missing, Microsoft.Office.Interop.MSProject.PjViewType.pjResourceUsage);
            bool cellSelected = ProjectApplicationHost.Application.SelectCell(1, 3, 0);
            if (ProjectApplicationHost.Application.ActiveCell.Text.Contains(StringTable.Decode(166570)))
            {
                matched++;
            }
            if (ResultReporter.Report(questionNumber, matched, (matched + 93).ToString()))
                return 1;
            return 0;
        }

        /// <summary>
        /// In the resource usage view, row 17, column 3 must contain one string, and row 15 must
        /// not contain the string that CheckCellTextAfterSelectInView looks for.
        /// </summary>
        public static int CheckAdjacentCellNotContained(int questionNumber)
        {
            int matched = 0;
            bool viewApplied = ProjectApplicationHost.Application.ViewApplyEx(Type.Missing, Type.Missing, Type.Missing, Type.Missing, Microsoft.Office.Interop.MSProject.PjViewType.pjResourceUsage);
            bool cellSelected = ProjectApplicationHost.Application.SelectCell(17, 3, 0);
            if (ProjectApplicationHost.Application.ActiveCell.Text.Contains(StringTable.Decode(758778)))
            {
                // This line is reached only when row 17 matched. The new selection replaces the
                // active cell, so the next read is of row 15.
                ProjectApplicationHost.Application.SelectCell(15, 3, 0);
                if (ProjectApplicationHost.Application.ActiveCell.Text.Contains(StringTable.Decode(166570)) == false)
                {
                    matched++;
                }
            }
            if (ResultReporter.Report(questionNumber, matched, (matched + 8).ToString()))
                return 1;
            return 0;
        }

        /// <summary>
        /// Applies a table view type and checks row 22, column 4.
        /// </summary>
        public static int CheckCellTextInTableView(int questionNumber)
        {
            int matched = 0;
            bool viewApplied = ProjectApplicationHost.Application.ViewApplyEx(Type.Missing, Type.Missing, Type.Missing, Type.Missing, Microsoft.Office.Interop.MSProject.PjViewType.pjTable);
            ProjectApplicationHost.Application.SelectCell(22, 4, 0);
            if (ProjectApplicationHost.Application.ActiveCell.Text.Contains(StringTable.Decode(758809)))
            {
                matched++;
            }
            if (ResultReporter.Report(questionNumber, matched, (matched + 39).ToString()))
                return 1;
            return 0;
        }

        /// <summary>
        /// No view is applied here, so the rows are read in whichever view is active when this
        /// runs. The three cells are checked in order, and a failing step skips every later
        /// selection.
        /// </summary>
        public static int CheckNestedCellChain(int questionNumber)
        {
            int matched = 0;
            ProjectApplicationHost.Application.SelectCell(1, 4, 0);
            if (ProjectApplicationHost.Application.ActiveCell.Text.Contains(StringTable.Decode(758838)))
            {
                bool secondCellSelected = ProjectApplicationHost.Application.SelectCell(25, 4, 0);
                if (ProjectApplicationHost.Application.ActiveCell.Text.Contains(StringTable.Decode(758847)))
                {
                    bool thirdCellSelected = ProjectApplicationHost.Application.SelectCell(26, 4, 0);
                    // The final step passes only when the cell's Text is null, rather than when it
                    // contains a decoded string.
                    if (ProjectApplicationHost.Application.ActiveCell.Text == null)
                    {
                        matched++;
                    }
                }
            }
            // Sends "73" on a match and "72" otherwise.
            if (ResultReporter.Report(questionNumber, matched, (matched + 72).ToString()))
                return 1;
            return 0;
        }

        /// <summary>
        /// Reads rows 19 and then 20 in column 4 of the current view. Both must contain their
        /// decoded strings.
        /// </summary>
        public static int CheckTwoCellSelectionChain(int questionNumber)
        {
            int matched = 0;
            bool firstCellSelected = ProjectApplicationHost.Application.SelectCell(19, 4, 0);
            if (ProjectApplicationHost.Application.ActiveCell.Text.Contains(StringTable.Decode(758864)))
            {
                bool secondCellSelected = ProjectApplicationHost.Application.SelectCell(20, 4, 0);
                if (ProjectApplicationHost.Application.ActiveCell.Text.Contains(StringTable.Decode(758875)))
                {
                    matched++;
                }
            }
            if (ResultReporter.Report(questionNumber, matched, (matched + 58).ToString()))
                return 1;
            return 0;
        }

        /// <summary>
        /// Checks rows 1, 21 and 26 in column 4 of the current view, each against its own decoded
        /// string. All three must match in order.
        /// </summary>
        public static int CheckThreeCellSelectionChain(int questionNumber)
        {
            int matched = 0;
            ProjectApplicationHost.Application.SelectCell(1, 4, 0);
            if (ProjectApplicationHost.Application.ActiveCell.Text.Contains(StringTable.Decode(758896)))
            {
                ProjectApplicationHost.Application.SelectCell(21, 4, 0);
                if (ProjectApplicationHost.Application.ActiveCell.Text.Contains(StringTable.Decode(758917)))
                {
                    bool thirdCellSelected = ProjectApplicationHost.Application.SelectCell(26, 4, 0);
                    if (ProjectApplicationHost.Application.ActiveCell.Text.Contains(StringTable.Decode(758930)))
                    {
                        matched++;
                    }
                }
            }
            // Sends "14" on a match and "13" otherwise.
            if (ResultReporter.Report(questionNumber, matched, (matched + 13).ToString()))
                return 1;
            return 0;
        }
    }
}
