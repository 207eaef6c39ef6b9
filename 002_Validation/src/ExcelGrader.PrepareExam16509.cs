/*
 * Rebuilds the working files for an Excel exam, either for every project or for one, then opens
 * the matching workbook in Excel. The method first clears a registry value and Excel settings for
 * the selected task and attaches to or starts Excel. It then closes open workbooks that sit on
 * files it is about to replace. It relies on shared state in StateHolder (paths, course key,
 * Office version, result index) and on the project list in DynamicBinder.Entries, whose grades and
 * flags it clears in place before PrepareFile writes fresh copies. Each branch ends by handing a
 * workbook path to OpenWorkbook.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using Excel = Microsoft.Office.Interop.Excel;


namespace Validation
{
    internal partial class ExcelGrader
    {
        //Resets one task (taskValue = its number) or all tasks (taskValue = 0) and opens the task page
        public void PrepareExam16509(object courseValue, object taskValue, object resetValue)
        {
            // Parsed values start at their defaults, so a failed parse leaves taskNo at 0 and
            // forceReset at false.
            int courseNo = 0;
            int taskNo = 0;
            bool forceReset = false;

            //this dictionary maps each course with its list of task files
            Dictionary<string, string[]> QuestionFileandAnswerFileDictionary = new Dictionary<string, string[]>();
            // Each key is a course value compared later with StateHolder.AccessVersion; position
            // 0, 1 and 2 of each array name the course files handled for tasks 1, 2 and 4 and by
            // the full reset.
            QuestionFileandAnswerFileDictionary.Add(StringTable.Decode(1986), new string[] { StringTable.Decode(273608), StringTable.Decode(38243), StringTable.Decode(222125) });
            QuestionFileandAnswerFileDictionary.Add(StringTable.Decode(36425), new string[] { StringTable.Decode(273608), StringTable.Decode(38243), StringTable.Decode(738419) });
            QuestionFileandAnswerFileDictionary.Add(StringTable.Decode(17179), new string[] { StringTable.Decode(323641), StringTable.Decode(38277), StringTable.Decode(716027) });
            QuestionFileandAnswerFileDictionary.Add(StringTable.Decode(720324), new string[] { StringTable.Decode(273608), StringTable.Decode(38243) });

            // Any argument that is not a plain integer or boolean falls back silently, so an
            // unreadable taskValue becomes 0 and triggers the full reset below.
            int.TryParse(courseValue.ToString(), out courseNo);
            int.TryParse(taskValue.ToString(), out taskNo);
            bool.TryParse(resetValue.ToString(), out forceReset);

            // Task 2 and the full reset clear a registry value under a key built from the Office
            // version; which value name is removed depends on whether the current course matches
            // one specific dictionary key.
            if (taskNo == 0 || taskNo == 2)
            {
                if (StateHolder.AccessVersion == StringTable.Decode(17179))
                {
                    RegistryHelper.DeleteValue(StringTable.Decode(202406) + StateHolder.OfficeVersion + StringTable.Decode(390059), StringTable.Decode(390169), StateHolder.UseSecureMode);
                }
                else
                {
                    RegistryHelper.DeleteValue(StringTable.Decode(202406) + StateHolder.OfficeVersion + StringTable.Decode(390059), StringTable.Decode(390158), StateHolder.UseSecureMode);
                }
            }

            // Excel settings are reset only for task 4 or the full reset, and this happens before
            // Excel is attached so the reset does not act on a running session.
            if (taskNo == 0 || taskNo == 4)
            {
                ExcelHost.ResetSettings(StateHolder.OfficeVersion);
            }

            // AttachExcel fills the shared workbooks and excelApplication fields by reference;
            // when no running Excel is found, a new instance is created from its ProgID, and the
            // true argument makes a missing ProgID throw instead of returning null.
            AttachExcel(ref workbooks, ref excelApplication);

            if (excelApplication == null)
            {
                excelApplication = (Excel.Application)Activator.CreateInstance(Type.GetTypeFromProgID(StringTable.Decode(276145), true));
            }

            #region Cleanup
            int i = 0;
            // The outer loop runs once per project, so with three projects every open workbook is
            // checked against the numbers 1, 2 and 3 in turn; with no projects nothing is closed.
            while (i < DynamicBinder.Entries[StateHolder.ResultIndex].Projects.Count)
            {
                if (workbooks != null)
                {
                    if (workbooks.Count > 0)
                    {
                        foreach (Excel.Workbook theWorkbook in workbooks)
                        {
                            // For each project number i + 1, any open workbook whose path contains
                            // that number or the third file of the current course is closed
                            // without saving. This keeps the files free so they can be deleted or
                            // overwritten below.
                            if (theWorkbook.FullName.Contains(StringTable.Decode(714074) + (i + 1).ToString()) || theWorkbook.FullName.Contains(QuestionFileandAnswerFileDictionary[StateHolder.AccessVersion][2]))
                            {
                                ((Excel._Workbook)theWorkbook).Close(false);
                                // The short pause after each close gives Excel time to release the
                                // file before the deletes below.
                                MaintenanceRunner.Wait(300);
                            }
                        }
                    }
                }
                i++;

            }
            #endregion cleanup

            // Full reset path: the course's third file is prepared again and the first two are
            // removed, so every project starts without earlier course output.
            if (taskNo == 0 && DynamicBinder.Entries[StateHolder.ResultIndex].Projects != null)
            {
                DynamicBinder.PrepareFile(StringTable.Decode(754796), StateHolder.DatabasePath + StringTable.Decode(145648) + QuestionFileandAnswerFileDictionary[StateHolder.AccessVersion][2] + StringTable.Decode(375711), false, false, false, false);
                if (File.Exists(StateHolder.DatabasePath + StringTable.Decode(145648) + QuestionFileandAnswerFileDictionary[StateHolder.AccessVersion][0] + StringTable.Decode(737344)))
                {
                    File.Delete(StateHolder.DatabasePath + StringTable.Decode(145648) + QuestionFileandAnswerFileDictionary[StateHolder.AccessVersion][0] + StringTable.Decode(737344));
                }
                if (File.Exists(StateHolder.DatabasePath + StringTable.Decode(145648) + QuestionFileandAnswerFileDictionary[StateHolder.AccessVersion][1] + StringTable.Decode(737727)))
                {
                    File.Delete(StateHolder.DatabasePath + StringTable.Decode(145648) + QuestionFileandAnswerFileDictionary[StateHolder.AccessVersion][1] + StringTable.Decode(737727));
                }

                // Each project's scores and flags are cleared, as well as those of all its tasks,
                // before its folder is rebuilt; a later grading pass sees every project as
                // untouched.
                int objnum = 0;
                while (objnum < DynamicBinder.Entries[StateHolder.ResultIndex].Projects.Count)
                {
                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[objnum].Grade = 0;
                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[objnum].UserAnswer = false;
                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[objnum].Attempted = false;
                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[objnum].Graded = false;
                    int j = 0;
                    while (j < DynamicBinder.Entries[StateHolder.ResultIndex].Projects[objnum].Tasks.Count)
                    {
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[objnum].Tasks[j].Grade = 0;
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[objnum].Tasks[j].Viewed = false;
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[objnum].Tasks[j].Completed = false;
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[objnum].Tasks[j].Review = false;
                        j++;
                    }
                    // The folder delete is retried for up to 4000 ms, pausing 300 ms after each
                    // delete call that returns normally; exceptions such as a locked file are
                    // swallowed so the loop can try again.
                    System.Diagnostics.Stopwatch timer = new System.Diagnostics.Stopwatch();
                    timer.Start();

                    while (Directory.Exists(StateHolder.DatabasePath + StringTable.Decode(714103) + (objnum + 1).ToString()) && timer.ElapsedMilliseconds < 4000)
                    {
                        try
                        {
                            Directory.Delete(StateHolder.DatabasePath + StringTable.Decode(714103) + (objnum + 1).ToString(), true);
                            MaintenanceRunner.Wait(300);
                        }
                        catch
                        {

                        }
                    }

                    timer.Stop();

                    // If the folder is still present after the time limit, the user is shown a
                    // message with its full path and the method goes on anyway.
                    if (Directory.Exists(StateHolder.DatabasePath + StringTable.Decode(714103) + (objnum + 1).ToString()))
                    {
                        MessageBox.Show(StateHolder.Texts[428] + StateHolder.DatabasePath + StringTable.Decode(714103) + (objnum + 1).ToString(), StateHolder.Texts[1], MessageBoxButton.OK, MessageBoxImage.Hand);

                    }

                    // Creation errors are ignored; if the folder cannot be made, the PrepareFile
                    // call below receives a path in a missing folder.
                    try
                    {
                        Directory.CreateDirectory(StateHolder.DatabasePath + StringTable.Decode(714103) + (objnum + 1).ToString());
                    }
                    catch
                    {

                    }
                    // The workbook path is the project folder plus the project's Filename, or,
                    // when Filename is empty, a fixed name with the project number; for example
                    // project 2 with no Filename gets the fixed name followed by 2.
                    string FileLocationnew = StateHolder.DatabasePath + StringTable.Decode(714103) + (objnum + 1).ToString() + StringTable.Decode(33990);
                    if (DynamicBinder.Entries[StateHolder.ResultIndex].Projects[objnum].Filename != "")
                    {
                        FileLocationnew += DynamicBinder.Entries[StateHolder.ResultIndex].Projects[objnum].Filename + StringTable.Decode(80728);
                    }
                    else
                    {
                        FileLocationnew += StringTable.Decode(36430) + (objnum + 1).ToString() + StringTable.Decode(80728);
                    }
                    // The source name carries the same project number, so project 2's file is
                    // prepared from the source numbered 2 into the path just built.
                    DynamicBinder.PrepareFile(StringTable.Decode(754849) + (objnum + 1).ToString() + StringTable.Decode(80728), FileLocationnew, false, false, false, false);


                    objnum += 1;

                }

                // After the full reset the first project is opened; any exception, such as an
                // empty project list making index 0 invalid, is swallowed and no workbook opens.
                try
                {
                    taskNo = 1;

                    // Marking the project Attempted happens before opening, so the flag is set
                    // even if OpenWorkbook fails.
                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[taskNo - 1].Attempted = true;

                    string bookPath = StateHolder.DatabasePath + StringTable.Decode(714103) + taskNo.ToString() + StringTable.Decode(33990);
                    if (DynamicBinder.Entries[StateHolder.ResultIndex].Projects[taskNo - 1].Filename != "")
                    {
                        bookPath += DynamicBinder.Entries[StateHolder.ResultIndex].Projects[taskNo - 1].Filename + StringTable.Decode(80728);
                    }
                    else
                    {
                        bookPath += StringTable.Decode(36430) + taskNo.ToString() + StringTable.Decode(80728);
                    }

                    OpenWorkbook(bookPath);

                }
                catch
                {

                }
            }
            else
            {
                // Single task path: taskNo must lie between 1 and the project count, because it is
                // used as taskNo - 1 into Projects. A reset is forced whenever the task folder is
                // missing, even if resetValue was false.
                forceReset |= !Directory.Exists(StateHolder.DatabasePath + StringTable.Decode(714103) + taskNo.ToString());
                // The path is built the same way as in the full reset, so both branches agree on
                // where a task's workbook lives.
                string taskPage = StateHolder.DatabasePath + StringTable.Decode(714103) + taskNo.ToString() + StringTable.Decode(33990);
                if (DynamicBinder.Entries[StateHolder.ResultIndex].Projects[taskNo - 1].Filename != "")
                {
                    taskPage += DynamicBinder.Entries[StateHolder.ResultIndex].Projects[taskNo - 1].Filename + StringTable.Decode(80728);
                }
                else
                {
                    taskPage += StringTable.Decode(36430) + taskNo.ToString() + StringTable.Decode(80728);
                }
                // A missing workbook also forces a reset; with an existing folder and workbook and
                // resetValue false, the saved work is simply reopened.
                forceReset |= !File.Exists(taskPage);
                DynamicBinder.Entries[StateHolder.ResultIndex].Projects[taskNo - 1].Attempted = true;

                // Only this project is cleared: its grade and flags, then every task's grade, then
                // every task's Viewed, Completed and Review flags.
                if (forceReset)
                {
                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[taskNo - 1].Graded = false;
                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[taskNo - 1].UserAnswer = false;
                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[taskNo - 1].Grade = 0;
                    int j = 0;
                    while (j < DynamicBinder.Entries[StateHolder.ResultIndex].Projects[taskNo - 1].Tasks.Count)
                    {
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[taskNo - 1].Tasks[j].Grade = 0;
                        j++;
                    }
                    int k = 0;
                    while (k < DynamicBinder.Entries[StateHolder.ResultIndex].Projects[taskNo - 1].Tasks.Count)
                    {
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[taskNo - 1].Tasks[k].Viewed = false;
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[taskNo - 1].Tasks[k].Completed = false;
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[taskNo - 1].Tasks[k].Review = false;
                        k++;
                    }

                    // Same bounded retry and swallowed exceptions as in the full reset, limited to
                    // this task's folder.
                    System.Diagnostics.Stopwatch timer = new System.Diagnostics.Stopwatch();
                    timer.Start();

                    // Same bounded retry and message as the full reset.
                    while (Directory.Exists(StateHolder.DatabasePath + StringTable.Decode(714103) + taskNo.ToString()) && timer.ElapsedMilliseconds < 4000)
                    {
                        try
                        {
                            Directory.Delete(StateHolder.DatabasePath + StringTable.Decode(714103) + taskNo.ToString(), true);
                            MaintenanceRunner.Wait(300);
                        }
                        catch
                        {

                        }
                    }
                    if (Directory.Exists(StateHolder.DatabasePath + StringTable.Decode(714103) + taskNo.ToString()))
                    {
                        MessageBox.Show(StateHolder.Texts[428] + StateHolder.DatabasePath + StringTable.Decode(714103) + taskNo.ToString(), StateHolder.Texts[1], MessageBoxButton.OK, MessageBoxImage.Hand);
                    }

                    timer.Stop();

                    // As in the full reset, a failure here is ignored and shows up later when the
                    // workbook is prepared or opened.
                    try
                    {
                        Directory.CreateDirectory(StateHolder.DatabasePath + StringTable.Decode(714103) + taskNo.ToString());
                    }
                    catch
                    {

                    }

                    // Tasks 1 and 2 each remove the course file at their own dictionary position,
                    // matching what the full reset removes for all tasks at once.
                    if (taskNo == 1)
                    {
                        if (File.Exists(StateHolder.DatabasePath + StringTable.Decode(145648) + QuestionFileandAnswerFileDictionary[StateHolder.AccessVersion][0] + StringTable.Decode(737344)))
                        {
                            File.Delete(StateHolder.DatabasePath + StringTable.Decode(145648) + QuestionFileandAnswerFileDictionary[StateHolder.AccessVersion][0] + StringTable.Decode(737344));
                        }
                    }
                    if (taskNo == 2)
                    {
                        if (File.Exists(StateHolder.DatabasePath + StringTable.Decode(145648) + QuestionFileandAnswerFileDictionary[StateHolder.AccessVersion][1] + StringTable.Decode(737727)))
                        {
                            File.Delete(StateHolder.DatabasePath + StringTable.Decode(145648) + QuestionFileandAnswerFileDictionary[StateHolder.AccessVersion][1] + StringTable.Decode(737727));
                        }
                    }
                    // Task 4 prepares the course's third file again, the same call the full reset
                    // makes.
                    if (taskNo == 4)
                    {
                        DynamicBinder.PrepareFile(StringTable.Decode(754796), StateHolder.DatabasePath + StringTable.Decode(145648) + QuestionFileandAnswerFileDictionary[StateHolder.AccessVersion][2] + StringTable.Decode(375711), false, false, false, false);
                    }
                    // The task workbook is prepared into taskPage only when a reset happened;
                    // otherwise the existing file is left untouched.
                    DynamicBinder.PrepareFile(StringTable.Decode(754849) + taskNo.ToString() + StringTable.Decode(80728), taskPage, false, false, false, false);
                }

                // The workbook is opened in both cases, so the user lands on the task page whether
                // it was rebuilt or kept.
                OpenWorkbook(taskPage);
            }
        }
    }
}
