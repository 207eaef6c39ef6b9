/*
 * Sets up an exam's working files in Excel and clears the stored progress for its projects. It
 * attaches to a running Excel instance or starts a new one. It then closes any open workbook whose
 * path matches one of the current entry's projects, and takes one of two paths. With project
 * number 0, it wipes and rebuilds every project folder and opens the first project's workbook.
 * With a specific project, it rebuilds only that project when a reset is asked for or its files
 * are missing, and then opens it.
 */
using Microsoft.Office.Interop.Excel;
using System;
using System.Diagnostics;
using System.IO;
using System.Windows;
using Excel = Microsoft.Office.Interop.Excel;
namespace Validation
{
    internal partial class ExcelGrader
    {
        /// <summary>
        /// Each argument is parsed from its ToString form. A test or project id that does not parse
        /// becomes 0, and a reset flag that does not parse becomes false. testId also goes into the
        /// source file names as raw text, so it is used even when it is not numeric.
        /// </summary>
        public void PrepareExam16506(Object testId, Object projectArg, Object resetArg)
        {
            int testNumber = 0, projectNumber = 0;
            bool reset = false;
            bool testParsed = Int32.TryParse(testId.ToString(), out testNumber);
            Int32.TryParse(projectArg.ToString(), out projectNumber);
            Boolean.TryParse(resetArg.ToString(), out reset);
            // AttachExcel fills both fields by reference. A null application after this call means
            // no instance was found, so a new one is created from a ProgID held in the string
            // table. GetTypeFromProgID with true throws if that ProgID is not registered.
            AttachExcel(ref workbooks, ref excelApplication);
            if (excelApplication == null)
            {
                excelApplication = (Excel.Application)System.Activator.CreateInstance(System.Type.GetTypeFromProgID(StringTable.Decode(276145), true));
            }
            // Workbooks are matched by project number, not by index. For index 0, any open
            // workbook whose full path contains the decoded text followed by "1" is closed, so its
            // file is released before its folder is deleted below.
            for (int index = 0; index < DynamicBinder.Entries[StateHolder.ResultIndex].Projects.Count; index++)
            {
                if (workbooks != null)
                {
                    if (workbooks.Count > 0)
                    {
                        foreach (Workbook workbook in workbooks)
                        {
                            if (workbook.FullName.Contains(StringTable.Decode(714074) + (index + 1)))
                            {
                                // Passing false closes the workbook without saving it, so unsaved
                                // edits in Excel are thrown away. The short wait after each close
                                // gives Excel time before the next step.
                                workbook.Close(false);
                                MaintenanceRunner.Wait(300);
                            }
                        }
                    }
                }
            }
            // Project 0 means the whole exam is prepared from scratch. Any other number, or a
            // missing project list, goes to the single-project path in the else branch.
            if (projectNumber == 0 && DynamicBinder.Entries[StateHolder.ResultIndex].Projects != null)
            {
                // In this branch projectNumber is 0, so both shared PrepareFile calls below run.
                // The same conditions are used again in the else branch, where they pick which
                // shared files go with projects 1 and 4.
                if (projectNumber == 1 || projectNumber == 0)
                {
                    DynamicBinder.PrepareFile(StringTable.Decode(752109) + testId?.ToString() + StringTable.Decode(752128), StateHolder.DatabasePath + StringTable.Decode(752147), false, false, false, false);
                }
                if (projectNumber == 4 || projectNumber == 0)
                {
                    DynamicBinder.PrepareFile(StringTable.Decode(752192), StateHolder.DatabasePath + StringTable.Decode(752235), false, false, false, false);
                }
                for (int projectIndex = 0; projectIndex < DynamicBinder.Entries[StateHolder.ResultIndex].Projects.Count; projectIndex++)
                {
                    // Every project and every task in the entry is returned to the not-attempted,
                    // ungraded state before its folder is rebuilt.
                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectIndex].Grade = 0;
                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectIndex].Graded = false;
                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectIndex].UserAnswer = false;
                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectIndex].Attempted = false;
                    for (int taskIndex = 0; taskIndex < DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectIndex].Tasks.Count; taskIndex++)
                    {
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectIndex].Tasks[taskIndex].Grade = 0;
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectIndex].Tasks[taskIndex].Viewed = false;
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectIndex].Tasks[taskIndex].Completed = false;
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectIndex].Tasks[taskIndex].Review = false;
                    }
                    // The folder delete is retried for up to about 4 seconds. After a successful
                    // Delete call there is a 300 ms pause. If Delete throws, the pause is skipped
                    // and the loop tries again at once.
                    Stopwatch timer = new Stopwatch();
                    timer.Start();
                    while (Directory.Exists(StateHolder.DatabasePath + StringTable.Decode(714103) + ((projectIndex + 1)).ToString()) && timer.ElapsedMilliseconds < 4000)
                    {
                        try
                        {
                            Directory.Delete(StateHolder.DatabasePath + StringTable.Decode(714103) + ((projectIndex + 1)).ToString(), true);
                            MaintenanceRunner.Wait(300);
                        }
                        catch
                        {
                        }
                    }
                    timer.Stop();
                    // If the folder still exists after the timeout, the user sees an error message
                    // that includes the folder path. Preparation then goes on anyway.
                    if (Directory.Exists(StateHolder.DatabasePath + StringTable.Decode(714103) + ((projectIndex + 1)).ToString()))
                    {
                        System.Windows.MessageBox.Show(StateHolder.Texts[428] + StateHolder.DatabasePath + StringTable.Decode(714103) + ((projectIndex + 1)).ToString(), StateHolder.Texts[1], MessageBoxButton.OK, MessageBoxImage.Hand);
                    }
                    try
                    {
                        System.IO.Directory.CreateDirectory(StateHolder.DatabasePath + StringTable.Decode(714103) + ((projectIndex + 1)).ToString());
                    }
                    catch
                    {
                    }
                    // The target path is the project folder plus a separator text, then either the
                    // project's own Filename or a default name built from its number, and then the
                    // extension text. For example, projectIndex 0 with an empty Filename gives
                    // folder "…1" and a default name ending in "1".
                    string projectFile = StateHolder.DatabasePath + StringTable.Decode(714103) + ((projectIndex + 1)).ToString() + StringTable.Decode(33990);
                    if (DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectIndex].Filename != "")
                    {
                        projectFile = projectFile + DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectIndex].Filename + StringTable.Decode(80728);
                    }
                    else
                    {
                        projectFile = projectFile + StringTable.Decode(36430) + ((projectIndex + 1)).ToString() + StringTable.Decode(80728);
                    }
                    // The source name joins the decoded prefix, testId, a middle text, the 1-based
                    // project number and the extension. So each project gets its own prepared copy
                    // for this test.
                    DynamicBinder.PrepareFile(StringTable.Decode(752109) + testId?.ToString() + StringTable.Decode(752290) + ((projectIndex + 1)).ToString() + StringTable.Decode(80728), projectFile, false, false, false, false);
                }
                try
                {
                    // After a full rebuild, project 1 is marked as attempted and opened first.
                    // This relies on at least one project existing; otherwise the indexing throws
                    // and the catch below swallows it.
                    projectNumber = 1;
                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Attempted = true;
                    string firstProjectFile = StateHolder.DatabasePath + StringTable.Decode(714103) + projectNumber + StringTable.Decode(33990);
                    if (DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Filename != "")
                    {
                        firstProjectFile = firstProjectFile + DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Filename + StringTable.Decode(80728);
                    }
                    else
                    {
                        firstProjectFile = firstProjectFile + StringTable.Decode(36430) + projectNumber + StringTable.Decode(80728);
                    }
                    OpenWorkbook(firstProjectFile);
                }
                catch
                {
                }
            }
            else
            {
                // The |= keeps a reset the caller asked for. It also forces a reset when the
                // project folder is missing.
                reset |= !Directory.Exists(StateHolder.DatabasePath + StringTable.Decode(714103) + projectNumber);
                string projectFile = StateHolder.DatabasePath + StringTable.Decode(714103) + projectNumber + StringTable.Decode(33990);
                // Here projectNumber is 1-based, so project 3 reads Projects[2]. The file path is
                // built the same way as in the full rebuild.
                if (DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Filename != "")
                {
                    projectFile = projectFile + DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Filename + StringTable.Decode(80728);
                }
                else
                {
                    projectFile = projectFile + StringTable.Decode(36430) + projectNumber + StringTable.Decode(80728);
                }
                // A missing workbook file also forces a reset, even when the folder exists.
                reset |= !File.Exists(projectFile);
                // The project is marked as attempted whether or not it is reset. Grades and task
                // flags are cleared only when reset is true.
                DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Attempted = true;
                if (reset)
                {
                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].UserAnswer = false;
                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Grade = 0;
                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Graded = false;
                    for (int taskIndex = 0; taskIndex < DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks.Count; taskIndex++)
                    {
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[taskIndex].Grade = 0;
                    }
                    for (int taskIndex = 0; taskIndex < DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks.Count; taskIndex++)
                    {
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[taskIndex].Viewed = false;
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[taskIndex].Completed = false;
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[taskIndex].Review = false;
                    }
                    // This uses the same timed delete-and-retry as the full rebuild, but only for
                    // this project's folder.
                    Stopwatch timer = new Stopwatch();
                    timer.Start();
                    while (Directory.Exists(StateHolder.DatabasePath + StringTable.Decode(714103) + projectNumber) && timer.ElapsedMilliseconds < 4000)
                    {
                        try
                        {
                            Directory.Delete(StateHolder.DatabasePath + StringTable.Decode(714103) + projectNumber, true);
                            MaintenanceRunner.Wait(300);
                        }
                        catch
                        {
                        }
                    }
                    timer.Stop();
                    if (Directory.Exists(StateHolder.DatabasePath + StringTable.Decode(714103) + projectNumber))
                    {
                        System.Windows.MessageBox.Show(StateHolder.Texts[428] + StateHolder.DatabasePath + StringTable.Decode(714103) + projectNumber, StateHolder.Texts[1], MessageBoxButton.OK, MessageBoxImage.Hand);
                    }
                    try
                    {
                        System.IO.Directory.CreateDirectory(StateHolder.DatabasePath + StringTable.Decode(714103) + projectNumber);
                    }
                    catch
                    {
                    }
                }
                // Shared files are copied along with the project's own file only when the project
                // needs them. Project 1 gets the first shared file, and project 4 gets the second.
                if (reset)
                {
                    if (projectNumber == 1 || projectNumber == 0)
                    {
                        DynamicBinder.PrepareFile(StringTable.Decode(752109) + testId?.ToString() + StringTable.Decode(752128), StateHolder.DatabasePath + StringTable.Decode(752147), false, false, false, false);
                    }
                    if (projectNumber == 4 || projectNumber == 0)
                    {
                        DynamicBinder.PrepareFile(StringTable.Decode(752192), StateHolder.DatabasePath + StringTable.Decode(752235), false, false, false, false);
                    }
                    DynamicBinder.PrepareFile(StringTable.Decode(752109) + testId?.ToString() + StringTable.Decode(752290) + projectNumber + StringTable.Decode(80728), projectFile, false, false, false, false);
                }
                try
                {
                    // The workbook is opened whether or not it was rebuilt. Any failure to open it
                    // is swallowed.
                    OpenWorkbook(projectFile);
                }
                catch
                {
                }
            }
        }
    }
}
