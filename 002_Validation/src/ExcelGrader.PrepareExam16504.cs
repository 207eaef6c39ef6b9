/*
 * Resets and opens exam workbooks in Excel for a grading session, either for every project at once
 * or for a single one. The method turns its three loosely typed arguments into an exam number, a
 * task number and a force flag. It then clears a registry value and Excel settings, attaches to or
 * starts Excel, and closes workbooks that belong to the exam. Task 0 wipes the saved state and
 * working folder of every project in the current result entry, prepares fresh files and opens the
 * first workbook. Any other task rebuilds one project's folder only when forced or when its files
 * are missing, then opens that workbook. Project state lives in DynamicBinder.Entries at
 * StateHolder.ResultIndex, which this method both reads and resets.
 */
using Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Windows;

namespace Validation
{
    internal partial class ExcelGrader
    {
        /// <summary>
        /// The arguments are read through ToString and TryParse, so strings, numbers and booleans
        /// are all accepted, but a null argument throws before any work is done.
        /// </summary>
        public void PrepareExam16504(object value, object taskNumber, object forceReset)
        {
            int examNumber = 0;
            int task = 0;
            bool force = false;

            // Each AccessVersion value maps to file name parts: parts 0 and 1 build the two
            // per-task files deleted below, and part 2 builds the shared file that is closed and
            // prepared.
            Dictionary<string, string[]> fileCounts = new Dictionary<string, string[]>
            {
                { StringTable.Decode(1986), new string[] { StringTable.Decode(273608), StringTable.Decode(38243), StringTable.Decode(222125) } },
                { StringTable.Decode(36425), new string[] { StringTable.Decode(273608), StringTable.Decode(38243), StringTable.Decode(738419) } },
                { StringTable.Decode(17179), new string[] { StringTable.Decode(323641), StringTable.Decode(38277), StringTable.Decode(716027) } },
                { StringTable.Decode(720324), new string[] { StringTable.Decode(273608), StringTable.Decode(38243) } }
            };

            // When parsing fails, TryParse leaves 0 or false, so an unparsable taskNumber is
            // treated as task 0, the full reset of every project.
            int.TryParse(value.ToString(), out examNumber);
            int.TryParse(taskNumber.ToString(), out task);
            bool.TryParse(forceReset.ToString(), out force);

            // A full reset and task 2 remove a registry value under the current Office version.
            // Which value name is removed depends on whether AccessVersion equals the same decoded
            // key used as the third entry of fileCounts.
            if (task == 0 || task == 2)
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
            // Excel's settings for the current Office version are reset only for a full reset and
            // for task 4.
            if (task == 0 || task == 4)
            {
                ExcelHost.ResetSettings(StateHolder.OfficeVersion);
            }

            // AttachExcel fills the workbooks and excelApplication fields by reference. When it
            // leaves the application null, a new Excel instance is created from its ProgID, and
            // throwOnError makes a missing registration throw instead of yielding null.
            AttachExcel(ref workbooks, ref excelApplication);

            if (excelApplication == null)
            {
                excelApplication = (Microsoft.Office.Interop.Excel.Application)Activator.CreateInstance(Type.GetTypeFromProgID(StringTable.Decode(276145), throwOnError: true));
            }

            // For each one-based project number, every open workbook is checked. One whose full
            // path contains the numbered prefix for that project, or the shared file part for the
            // current AccessVersion, is closed without saving, followed by a 300 ms pause.
            for (int i = 0; i < DynamicBinder.Entries[StateHolder.ResultIndex].Projects.Count; i++)
            {
                if (workbooks != null && workbooks.Count > 0)
                {
                    foreach (Workbook item in workbooks)
                    {
                        if (((_Workbook)item).FullName.Contains(StringTable.Decode(714074) + (i + 1)))
                        {
                            ((_Workbook)item).Close(SaveChanges: false);
                            MaintenanceRunner.Wait(300);
                        }
                        else if (((_Workbook)item).FullName.Contains(fileCounts[StateHolder.AccessVersion][2]))
                        {
                            ((_Workbook)item).Close(SaveChanges: false);
                            MaintenanceRunner.Wait(300);
                        }
                    }
                }
            }

            // Full reset: the shared file is prepared first, then the two per-task files built
            // from name parts 0 and 1 are deleted if present.
            if (task == 0 && DynamicBinder.Entries[StateHolder.ResultIndex].Projects != null)
            {
                DynamicBinder.PrepareFile(StringTable.Decode(754796), StateHolder.DatabasePath + StringTable.Decode(145648) + fileCounts[StateHolder.AccessVersion][2] + StringTable.Decode(375711), false, false, false, false);
                if (File.Exists(StateHolder.DatabasePath + StringTable.Decode(145648) + fileCounts[StateHolder.AccessVersion][0] + StringTable.Decode(737344)))
                {
                    File.Delete(StateHolder.DatabasePath + StringTable.Decode(145648) + fileCounts[StateHolder.AccessVersion][0] + StringTable.Decode(737344));
                }
                if (File.Exists(StateHolder.DatabasePath + StringTable.Decode(145648) + fileCounts[StateHolder.AccessVersion][1] + StringTable.Decode(737727)))
                {
                    File.Delete(StateHolder.DatabasePath + StringTable.Decode(145648) + fileCounts[StateHolder.AccessVersion][1] + StringTable.Decode(737727));
                }

                // Every project, and each of its tasks, goes back to ungraded, unviewed, not
                // completed and not under review, with a grade of 0.
                for (int j = 0; j < DynamicBinder.Entries[StateHolder.ResultIndex].Projects.Count; j++)
                {
                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[j].Grade = 0;
                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[j].UserAnswer = false;
                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[j].Attempted = false;
                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[j].Graded = false;
                    for (int k = 0; k < DynamicBinder.Entries[StateHolder.ResultIndex].Projects[j].Tasks.Count; k++)
                    {
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[j].Tasks[k].Grade = 0;
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[j].Tasks[k].Viewed = false;
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[j].Tasks[k].Completed = false;
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[j].Tasks[k].Review = false;
                    }

                    // The project folder is named by a prefix plus the one-based project number.
                    // It is deleted repeatedly for up to 4000 ms, pausing 300 ms after each
                    // successful call, and any exception is swallowed so the loop simply tries
                    // again until the time runs out.
                    Stopwatch stopwatch = new Stopwatch();
                    stopwatch.Start();
                    while (Directory.Exists(StateHolder.DatabasePath + StringTable.Decode(714103) + (j + 1)) && stopwatch.ElapsedMilliseconds < 4000)
                    {
                        try
                        {
                            Directory.Delete(StateHolder.DatabasePath + StringTable.Decode(714103) + (j + 1), recursive: true);
                            MaintenanceRunner.Wait(300);
                        }
                        catch
                        {
                        }
                    }
                    stopwatch.Stop();
                    // If the folder survived the timeout, an error box built from
                    // StateHolder.Texts warns the user, but the method carries on with that
                    // folder.
                    if (Directory.Exists(StateHolder.DatabasePath + StringTable.Decode(714103) + (j + 1)))
                    {
                        MessageBox.Show(StateHolder.Texts[428] + StateHolder.DatabasePath + StringTable.Decode(714103) + (j + 1), StateHolder.Texts[1], MessageBoxButton.OK, MessageBoxImage.Hand);
                    }
                    try
                    {
                        // Creation failures are ignored, and CreateDirectory does nothing when the
                        // folder still exists.
                        Directory.CreateDirectory(StateHolder.DatabasePath + StringTable.Decode(714103) + (j + 1));
                    }
                    catch
                    {
                    }

                    // The workbook path is the folder, a separator part, then either the project's
                    // Filename or a fallback name plus the project number, then a fixed suffix.
                    // For example, j = 1 with an empty Filename gives folder 2 and fallback name
                    // 2.
                    string text = StateHolder.DatabasePath + StringTable.Decode(714103) + (j + 1) + StringTable.Decode(33990);
                    if (DynamicBinder.Entries[StateHolder.ResultIndex].Projects[j].Filename != "")
                    {
                        text += DynamicBinder.Entries[StateHolder.ResultIndex].Projects[j].Filename + StringTable.Decode(80728);
                    }
                    else
                    {
                        text = text + StringTable.Decode(36430) + (j + 1) + StringTable.Decode(80728);
                    }

                    // The numbered source name for this project is passed to PrepareFile together
                    // with the path just built, so each project folder gets its own workbook.
                    DynamicBinder.PrepareFile(StringTable.Decode(754849) + (j + 1) + StringTable.Decode(80728), text, false, false, false, false);
                }
                try
                {
                    // After a full reset, task 1 is always the one opened. task is reused as a
                    // one-based task number, so index task-1 points at project 0.
                    task = 1;
                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[task - 1].Attempted = true;
                    string configFilename = StateHolder.DatabasePath + StringTable.Decode(714103) + task + StringTable.Decode(33990);
                    if (DynamicBinder.Entries[StateHolder.ResultIndex].Projects[task - 1].Filename != "")
                    {
                        configFilename += DynamicBinder.Entries[StateHolder.ResultIndex].Projects[task - 1].Filename + StringTable.Decode(80728);
                    }
                    else
                    {
                        configFilename = configFilename + StringTable.Decode(36430) + task + StringTable.Decode(80728);
                    }
                    OpenWorkbook(configFilename);
                }
                catch
                {
                    // Any failure while opening, including an empty Projects list where index 0
                    // does not exist, ends the method silently without opening a workbook.
                    return;
                }
            }
            else
            {
                // force becomes true when the project's folder is missing, even if forceReset
                // parsed as false.
                force |= !Directory.Exists(StateHolder.DatabasePath + StringTable.Decode(714103) + task);
                string bookPath = StateHolder.DatabasePath + StringTable.Decode(714103) + task + StringTable.Decode(33990);
                // task is used here as a one-based index into Projects. A taskNumber that is
                // negative or larger than the project count throws at this line.
                if (DynamicBinder.Entries[StateHolder.ResultIndex].Projects[task - 1].Filename != "")
                {
                    bookPath += DynamicBinder.Entries[StateHolder.ResultIndex].Projects[task - 1].Filename + StringTable.Decode(80728);
                }
                else
                {
                    bookPath = bookPath + StringTable.Decode(36430) + task + StringTable.Decode(80728);
                }

                // A missing workbook file also forces a rebuild. With taskNumber 3, forceReset
                // false and both folder and workbook present, force stays false: nothing is reset
                // and the existing workbook reopens with its progress intact.
                force |= !File.Exists(bookPath);
                // The project is marked attempted whether or not it is rebuilt.
                DynamicBinder.Entries[StateHolder.ResultIndex].Projects[task - 1].Attempted = true;
                if (force)
                {
                    // Only this project's grade and task flags are reset, and other projects keep
                    // their state.
                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[task - 1].Graded = false;
                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[task - 1].UserAnswer = false;
                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[task - 1].Grade = 0;
                    Stopwatch stopwatch2;
                    for (int k = 0; k < DynamicBinder.Entries[StateHolder.ResultIndex].Projects[task - 1].Tasks.Count; k++)
                    {
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[task - 1].Tasks[k].Grade = 0;
                    }
                    for (int k = 0; k < DynamicBinder.Entries[StateHolder.ResultIndex].Projects[task - 1].Tasks.Count; k++)
                    {
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[task - 1].Tasks[k].Viewed = false;
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[task - 1].Tasks[k].Completed = false;
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[task - 1].Tasks[k].Review = false;
                    }
                    stopwatch2 = new Stopwatch();
                    stopwatch2.Start();
                    // Same 4-second delete retry and warning as the full reset.
                    while (Directory.Exists(StateHolder.DatabasePath + StringTable.Decode(714103) + task) && stopwatch2.ElapsedMilliseconds < 4000)
                    {
                        try
                        {
                            Directory.Delete(StateHolder.DatabasePath + StringTable.Decode(714103) + task, recursive: true);
                            MaintenanceRunner.Wait(300);
                        }
                        catch
                        {
                        }
                    }

                    if (Directory.Exists(StateHolder.DatabasePath + StringTable.Decode(714103) + task))
                    {
                        MessageBox.Show(StateHolder.Texts[428] + StateHolder.DatabasePath + StringTable.Decode(714103) + task, StateHolder.Texts[1], MessageBoxButton.OK, MessageBoxImage.Hand);
                    }
                    stopwatch2.Stop();
                    try
                    {
                        Directory.CreateDirectory(StateHolder.DatabasePath + StringTable.Decode(714103) + task);
                    }
                    catch
                    {
                    }

                    // Of the two per-task files deleted in a full reset, only the one tied to this
                    // task is removed: task 1 removes the file from name part 0, task 2 the one
                    // from name part 1.
                    if (task == 1 && File.Exists(StateHolder.DatabasePath + StringTable.Decode(145648) + fileCounts[StateHolder.AccessVersion][0] + StringTable.Decode(737344)))
                    {
                        File.Delete(StateHolder.DatabasePath + StringTable.Decode(145648) + fileCounts[StateHolder.AccessVersion][0] + StringTable.Decode(737344));
                    }
                    if (task == 2 && File.Exists(StateHolder.DatabasePath + StringTable.Decode(145648) + fileCounts[StateHolder.AccessVersion][1] + StringTable.Decode(737727)))
                    {
                        File.Delete(StateHolder.DatabasePath + StringTable.Decode(145648) + fileCounts[StateHolder.AccessVersion][1] + StringTable.Decode(737727));
                    }
                    // Task 4 has the shared file prepared again, as a full reset does.
                    if (task == 4)
                    {
                        DynamicBinder.PrepareFile(StringTable.Decode(754796), StateHolder.DatabasePath + StringTable.Decode(145648) + fileCounts[StateHolder.AccessVersion][2] + StringTable.Decode(375711), false, false, false, false);
                    }
                    // The project's workbook is prepared last, after its folder has been
                    // recreated, so PrepareFile writes into an existing directory.
                    DynamicBinder.PrepareFile(StringTable.Decode(754849) + task + StringTable.Decode(80728), bookPath, false, false, false, false);
                }
                // Unlike the full reset, where opening is wrapped in a catch, a failure to open
                // here propagates to the caller.
                OpenWorkbook(bookPath);
            }
        }
    }
}
