/*
 * Prepares the workbooks of an exam set so that one task, or every task, can be worked on and
 * graded in Excel. It first attaches to a running Excel or starts one, then closes, without
 * saving, any open workbook that belongs to a project of the current result entry. With a task
 * number of 0 every project is reset: its scores and flags are cleared, its folder is deleted and
 * recreated, and its template is copied in, after which project 1 is opened. Any other task number
 * resets only that project, and only when asked to or when its folder or file is missing, and then
 * opens it. The shared state is DynamicBinder.Entries[StateHolder.ResultIndex],
 * StateHolder.DatabasePath and the two Excel fields, which AttachExcel fills by reference.
 */
using System;
using System.IO;
using System.Windows.Controls;
using System.Diagnostics;
using System.Windows;
using Microsoft.Office.Interop.Excel;

using MySql.Data.MySqlClient;

namespace Validation
{
    internal partial class ExcelGrader
    {
        /// <summary>
        /// Holds the Excel instance across calls; AttachExcel sets it, and it is created here only
        /// when AttachExcel leaves it null.
        /// </summary>
        private Microsoft.Office.Interop.Excel.Application excelApplication;
        /// <summary>
        /// Workbook collection of the attached instance; it can stay null, so the closing loop
        /// checks it before use.
        /// </summary>
        private Microsoft.Office.Interop.Excel.Workbooks workbooks;
        /// <summary>
        /// All three arguments arrive as objects and are read through ToString, so strings such as
        /// "3" or "True" work as well as boxed values.
        /// </summary>
        public void PrepareExam16510(object setId, object taskNumberValue, object forceResetValue)
        {
            int setNumber = 0;
            int taskNumber = 0;
            Boolean resetRequired = false;
            // A task value that does not parse leaves taskNumber at 0; "abc", for example, leads
            // to the full reset of every project.
            Boolean setParsed = int.TryParse(setId.ToString(), out setNumber);
            Boolean taskParsed = int.TryParse(taskNumberValue.ToString(), out taskNumber);
            // Only text that parses as a boolean can force a reset; anything else leaves
            // resetRequired false, so the reset then depends on missing files.
            Boolean.TryParse(forceResetValue.ToString(), out resetRequired);
            AttachExcel(ref workbooks, ref excelApplication);
            if (excelApplication == null)
            {
                // Starts a new Excel from a ProgID held in the string table; the true argument
                // makes GetTypeFromProgID throw if it is not registered.
                excelApplication = (Microsoft.Office.Interop.Excel.Application)Activator.CreateInstance(Type.GetTypeFromProgID(StringTable.Decode(276145), true));
            }
            // For project k, counted from 1, any open workbook whose full name contains the marker
            // followed by k is closed, so with 3 projects the markers end in 1, 2 and 3.
            for (int workbookIndex = 0; workbookIndex < DynamicBinder.Entries[StateHolder.ResultIndex].Projects.Count; workbookIndex++)
            {
                if (workbooks != null)
                {
                    if (workbooks.Count > 0)
                    {
                        foreach (Microsoft.Office.Interop.Excel.Workbook excelBook in workbooks)
                        {
                            if (excelBook.FullName.Contains(StringTable.Decode(714074) + (workbookIndex + 1).ToString()))
                            {
                                // Passing false discards unsaved changes, and the 300 ms wait
                                // gives Excel time to release the file before its folder is
                                // deleted.
                                excelBook.Close(false, Type.Missing, Type.Missing);
                                MaintenanceRunner.Wait(300);
                            }
                        }
                    }
                }
            }
            if (taskNumber == 0 && DynamicBinder.Entries[StateHolder.ResultIndex].Projects != null)
            {
                // Inside this branch taskNumber is 0, so the shared file is always prepared before
                // the per-project loop.
                if (taskNumber == 5 || taskNumber == 0)
                {
                    DynamicBinder.PrepareFile(StringTable.Decode(754886), StateHolder.DatabasePath + StringTable.Decode(754915), false, false, false, false);
                }
                for (int projectIndex = 0; projectIndex < DynamicBinder.Entries[StateHolder.ResultIndex].Projects.Count; projectIndex++)
                {
                    // Clears the project's grade and its answer, attempt and graded flags before
                    // each subtask is cleared.
                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectIndex].Grade = 0;
                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectIndex].UserAnswer = false;
                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectIndex].Attempted = false;
                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectIndex].Graded = false;
                    for (int subtaskIndex = 0; subtaskIndex < DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectIndex].Tasks.Count; subtaskIndex++)
                    {
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectIndex].Tasks[subtaskIndex].Grade = 0;
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectIndex].Tasks[subtaskIndex].Viewed = false;
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectIndex].Tasks[subtaskIndex].Completed = false;
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectIndex].Tasks[subtaskIndex].Review = false;
                    }
                    // Tries the recursive delete again until the folder is gone or 4000 ms have
                    // passed; errors such as a file still locked are swallowed, and each try waits
                    // 300 ms.
                    Stopwatch deleteTimer = new Stopwatch();
                    deleteTimer.Start();
                    while (System.IO.Directory.Exists(StateHolder.DatabasePath + StringTable.Decode(714103) + (projectIndex + 1).ToString()) && deleteTimer.ElapsedMilliseconds < 4000)
                    {
                        try
                        {
                            System.IO.Directory.Delete(StateHolder.DatabasePath + StringTable.Decode(714103) + (projectIndex + 1).ToString(), true);
                            MaintenanceRunner.Wait(300);
                        }
                        catch
                        {

                        }
                    }
                    deleteTimer.Stop();
                    // If the folder is still there after the retries, it names the path in an
                    // error box, using text 428 and title text 1, and carries on.
                    if (System.IO.Directory.Exists(StateHolder.DatabasePath + StringTable.Decode(714103) + (projectIndex + 1).ToString()))
                    {
                        MessageBox.Show(StateHolder.Texts[428] + StateHolder.DatabasePath + StringTable.Decode(714103) + (projectIndex + 1).ToString(), StateHolder.Texts[1], MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                    try
                    {
                        // Creation errors are ignored; PrepareFile below then writes into whatever
                        // folder exists.
                        System.IO.Directory.CreateDirectory(StateHolder.DatabasePath + StringTable.Decode(714103) + (projectIndex + 1).ToString());
                    }
                    catch
                    {

                    }
                    // Builds the path folder + separator + name + extension, where name is the
                    // project's Filename or, when that is empty, a default name followed by the
                    // project number, such as default plus "2" for project 2.
                    string templatePath = StateHolder.DatabasePath + StringTable.Decode(714103) + (projectIndex + 1).ToString() + StringTable.Decode(33990);
                    if (DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectIndex].Filename != "")
                    {
                        templatePath = templatePath + DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectIndex].Filename + StringTable.Decode(80728);
                    }
                    else
                    {
                        templatePath = templatePath + StringTable.Decode(36430) + (projectIndex + 1).ToString() + StringTable.Decode(80728);
                    }
                    // The source name splices in setId and the project number, so for set 7 and
                    // project 2 it holds "7" and "2" between its fixed pieces.
                    DynamicBinder.PrepareFile(StringTable.Decode(752109) + setId?.ToString() + StringTable.Decode(752290) + (projectIndex + 1).ToString() + StringTable.Decode(80728), templatePath, false, false, false, false);
                }
                // After the loop, project 1 is marked attempted and opened; with no projects,
                // Projects[0] throws and the catch swallows it.
                try
                {
                    taskNumber = 1;
                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[taskNumber - 1].Attempted = true;
                    string firstTemplatePath = StateHolder.DatabasePath + StringTable.Decode(714103) + taskNumber.ToString() + StringTable.Decode(33990);
                    if (DynamicBinder.Entries[StateHolder.ResultIndex].Projects[taskNumber - 1].Filename != "")
                    {
                        firstTemplatePath = firstTemplatePath + DynamicBinder.Entries[StateHolder.ResultIndex].Projects[taskNumber - 1].Filename + StringTable.Decode(80728);
                    }
                    else
                    {
                        firstTemplatePath = firstTemplatePath + StringTable.Decode(36430) + taskNumber.ToString() + StringTable.Decode(80728);
                    }
                    OpenWorkbook(firstTemplatePath);
                }
                catch
                {

                }
            }
            else
            {
                // From here taskNumber must lie between 1 and the project count, because
                // Projects[taskNumber - 1] below is outside any try.
                resetRequired |= !System.IO.Directory.Exists(StateHolder.DatabasePath + StringTable.Decode(714103) + taskNumber.ToString());
                string taskTemplatePath = StateHolder.DatabasePath + StringTable.Decode(714103) + taskNumber.ToString() + StringTable.Decode(33990);
                if (DynamicBinder.Entries[StateHolder.ResultIndex].Projects[taskNumber - 1].Filename != "")
                {
                    taskTemplatePath = taskTemplatePath + DynamicBinder.Entries[StateHolder.ResultIndex].Projects[taskNumber - 1].Filename + StringTable.Decode(80728);
                }
                else
                {
                    taskTemplatePath = taskTemplatePath + StringTable.Decode(36430) + taskNumber.ToString() + StringTable.Decode(80728);
                }
                // A reset is forced when either the task folder or its workbook file is missing,
                // even if no reset was asked for.
                resetRequired |= !System.IO.File.Exists(taskTemplatePath);
                // The task is marked attempted whether or not it is reset, so opening an existing
                // copy still counts as an attempt.
                DynamicBinder.Entries[StateHolder.ResultIndex].Projects[taskNumber - 1].Attempted = true;
                if (resetRequired)
                {

                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[taskNumber - 1].UserAnswer = false;
                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[taskNumber - 1].Grade = 0;
                    // This clears Graded, as the full reset does, and it leaves Attempted as just
                    // set.
                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[taskNumber - 1].Graded = false;
                    // Zeroes the subtask grades; the next loop clears their viewed, completed and
                    // review flags.
                    for (int subtaskIndex = 0; subtaskIndex < DynamicBinder.Entries[StateHolder.ResultIndex].Projects[taskNumber - 1].Tasks.Count; subtaskIndex++)
                    {
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[taskNumber - 1].Tasks[subtaskIndex].Grade = 0;
                    }
                    for (int subtaskIndex = 0; subtaskIndex < DynamicBinder.Entries[StateHolder.ResultIndex].Projects[taskNumber - 1].Tasks.Count; subtaskIndex++)
                    {
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[taskNumber - 1].Tasks[subtaskIndex].Viewed = false;
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[taskNumber - 1].Tasks[subtaskIndex].Completed = false;
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[taskNumber - 1].Tasks[subtaskIndex].Review = false;
                    }
                    Stopwatch deleteTimer = new Stopwatch();
                    deleteTimer.Start();
                    while (System.IO.Directory.Exists(StateHolder.DatabasePath + StringTable.Decode(714103) + taskNumber.ToString()) && deleteTimer.ElapsedMilliseconds < 4000)
                    {
                        try
                        {
                            // Same delete and retry pattern as the full reset, limited to this
                            // task's folder.
                            System.IO.Directory.Delete(StateHolder.DatabasePath + StringTable.Decode(714103) + taskNumber.ToString(), true);
                            MaintenanceRunner.Wait(300);
                        }
                        catch
                        {

                        }
                    }

                    // This check runs after the retry loop, so one error box is shown when the
                    // folder is still there after the 4000 ms.
                    if (System.IO.Directory.Exists(StateHolder.DatabasePath + StringTable.Decode(714103) + taskNumber.ToString()))
                    {
                        MessageBox.Show(StateHolder.Texts[428] + StateHolder.DatabasePath + StringTable.Decode(714103) + taskNumber.ToString(), StateHolder.Texts[1], MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                    deleteTimer.Stop();

                    try
                    {
                        // Recreates the now empty folder; a failure here is ignored, as in the
                        // full reset.
                        System.IO.Directory.CreateDirectory(StateHolder.DatabasePath + StringTable.Decode(714103) + taskNumber.ToString());
                    }
                    catch
                    {

                    }
                }

                if (resetRequired)
                {
                    // Task 3 also deletes two extra files under DatabasePath, each only if it
                    // exists.
                    if (taskNumber == 3 || taskNumber == 0)
                    {
                        if (System.IO.File.Exists(StateHolder.DatabasePath + StringTable.Decode(754960)))
                        {
                            System.IO.File.Delete(StateHolder.DatabasePath + StringTable.Decode(754960));
                        }

                        if (System.IO.File.Exists(StateHolder.DatabasePath + StringTable.Decode(755023)))
                        {
                            System.IO.File.Delete(StateHolder.DatabasePath + StringTable.Decode(755023));
                        }
                    }
                    if (taskNumber == 5 || taskNumber == 0)
                    {

                        // Task 5 also prepares the shared file again, as the full reset does.
                        DynamicBinder.PrepareFile(StringTable.Decode(754886), StateHolder.DatabasePath + StringTable.Decode(754915), false, false, false, false);
                    }

                    // Copies a fresh template for this set and task into the path built above,
                    // replacing the one that was deleted with the folder.
                    DynamicBinder.PrepareFile(StringTable.Decode(752109) + setId?.ToString() + StringTable.Decode(752290) + taskNumber.ToString() + StringTable.Decode(80728), taskTemplatePath, false, false, false, false);
                }

                try
                {
                    // Opens the task workbook, whether it is the existing copy or the one just
                    // prepared; errors from opening are swallowed.
                    OpenWorkbook(taskTemplatePath);
                }
                catch
                {

                }
            }

        }
    }
}
