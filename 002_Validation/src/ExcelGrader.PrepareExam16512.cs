/*
 * Shuts down any attached Access instance and starts a fresh one, then resets the exam's tasks and
 * opens a task file. State for projects and their tasks lives in DynamicBinder.Entries at
 * StateHolder.ResultIndex. Each task has a folder under StateHolder.DatabasePath, numbered from 1.
 * A full reset clears every project, rebuilds every folder and then opens task 1. Otherwise one
 * task is handled, and it is rebuilt only when forced or when its folder or file is missing. Each
 * rebuilt folder gets its task file through DynamicBinder.PrepareFile, and tasks 2 and 3 also get
 * an extra file.
 */
using System;
using System.Linq;
using System.Web;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Office.Interop.PowerPoint;
using Microsoft.Office;
using Microsoft.Office.Interop.Word;
using System.Diagnostics;
using System.Drawing.Imaging;
using Microsoft.Office.Interop.Excel;
using System.Windows.Threading;

namespace Validation
{
    partial class ExcelGrader
    {
        /// <summary>
        /// Prepares the exam's work folders and opens a task file. examId picks the resource set,
        /// taskValue picks the task (0 means reset every task), and forceValue forces a reset of
        /// the chosen task. Text that fails to parse falls back to 0 or false, so a bad taskValue
        /// behaves like a full reset.
        /// </summary>
        public void PrepareExam16512(Object examId, Object taskValue, Object forceValue)
        {
            int examNumber = 0;
            int task = 0;
            Boolean force = false;

            // ToString is called on each argument directly, so a null argument throws
            // NullReferenceException here before anything else runs.
            Int32.TryParse(examId.ToString(), out examNumber);
            Int32.TryParse(taskValue.ToString(), out task);
            Boolean.TryParse(forceValue.ToString(), out force);

            // AccessApplication is passed by ref, so AttachAccess can set the field that the
            // shutdown loop below tests.
            AttachAccess(ref AccessApplication);

            Stopwatch stopWatch = new Stopwatch();
            stopWatch.Start();
            // The loop ends once AttachAccess leaves the field null, or after 5 seconds. A Quit
            // that throws is swallowed and tried again on the next pass.
            while (AccessApplication != null && stopWatch.ElapsedMilliseconds < 5000)
            {
                try
                {
                    // After each quit the code attaches again, so any further instance that is
                    // found is quit as well.
                    AccessApplication.Quit(Microsoft.Office.Interop.Access.AcQuitOption.acQuitSaveAll);
                    AccessApplication = null;
                    AttachAccess(ref AccessApplication);
                }
                catch { }
            }

            // The process is closed only after the quit loop, and a new instance is created after
            // that. The method therefore always ends up working with a freshly started
            // application.
            MaintenanceRunner.CloseProcess(StringTable.Decode(114134));
            AccessApplication = (Microsoft.Office.Interop.Access.Application)Activator.CreateInstance(Type.GetTypeFromProgID(StringTable.Decode(227817), true));

            // A full reset is skipped when the entry has no project list. The else branch then
            // indexes Projects[task - 1], and with task at 0 that is index -1.
            if (task == 0 && DynamicBinder.Entries[StateHolder.ResultIndex].Projects != null)
            {
                int i = 0;
                // Every task is cleared and its folder rebuilt. Folder numbers are one-based, so
                // index i maps to folder i + 1.
                while (i < DynamicBinder.Entries[StateHolder.ResultIndex].Projects.Count)
                {
                    // In a full reset Attempted is cleared along with the grade flags. Task 1 gets
                    // it back after the loop.
                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[i].Grade = 0;
                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[i].UserAnswer = false;
                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[i].Attempted = false;
                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[i].Graded = false;
                    int j = 0;
                    while (j < DynamicBinder.Entries[StateHolder.ResultIndex].Projects[i].Tasks.Count)
                    {
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[i].Tasks[j].Grade = 0;
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[i].Tasks[j].Viewed = false;
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[i].Tasks[j].Completed = false;
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[i].Tasks[j].Review = false;
                        j = j + 1;
                    }

                    Stopwatch stopWatch2 = new Stopwatch();
                    stopWatch2.Start();
                    // A failed Delete is swallowed and retried until the folder is gone or 4
                    // seconds pass. On success there is a 300 ms pause before the folder is
                    // checked again.
                    while (Directory.Exists(StateHolder.DatabasePath + StringTable.Decode(732088) + (i + 1)) && stopWatch2.ElapsedMilliseconds < 4000)
                    {
                        try
                        {
                            Directory.Delete(StateHolder.DatabasePath + StringTable.Decode(732088) + (i + 1), true);
                            MaintenanceRunner.Wait(300);
                        }
                        catch { }
                    }
                    stopWatch2.Stop();
                    // A folder that could not be removed is only reported. Texts[428] plus the
                    // path is the message and Texts[1] is the title, and the loop goes on to
                    // recreate the folder and copy into it anyway.
                    if (Directory.Exists(StateHolder.DatabasePath + StringTable.Decode(732088) + (i + 1)))
                    {
                        MessageBox.Show(StateHolder.Texts[428] + StateHolder.DatabasePath + StringTable.Decode(732088) + (i + 1), StateHolder.Texts[1], MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                    // Errors from CreateDirectory are swallowed. A failure then shows up only when
                    // PrepareFile writes into the missing folder.
                    try
                    {
                        Directory.CreateDirectory(StateHolder.DatabasePath + StringTable.Decode(732088) + (i + 1));
                    } catch { }

                    // The file path is the folder path plus a separator piece, then either the
                    // project's Filename or a default name built from the task number. For
                    // example, with i = 0 and an empty Filename, it is folder 1 + Decode(33990) +
                    // Decode(36430) + 1 + Decode(115531).
                    string filePath = StateHolder.DatabasePath + StringTable.Decode(732088) + (i + 1) + StringTable.Decode(33990);
                    if (DynamicBinder.Entries[StateHolder.ResultIndex].Projects[i].Filename != "")
                    {
                        filePath = filePath + DynamicBinder.Entries[StateHolder.ResultIndex].Projects[i].Filename + StringTable.Decode(115531);
                    }
                    else
                    {
                        filePath = filePath + StringTable.Decode(36430) + (i + 1) + StringTable.Decode(115531);
                    }

                    // The source name combines examId and the one-based task number. The same
                    // pattern is used again in the single-task branch, so both branches copy the
                    // same file for a given task.
                    DynamicBinder.PrepareFile(StringTable.Decode(754671) + examId.ToString() + StringTable.Decode(752290) + (i + 1) + StringTable.Decode(115531), filePath, false, false, false, false);

                    // Task 3's extra file depends on StateHolder.AccessVersion. If the version
                    // matches neither of the two strings, no extra file is placed.
                    if (i + 1 == 3)
                    {
                        if (StateHolder.AccessVersion == StringTable.Decode(36425))
                        {
                            DynamicBinder.PrepareFile(StringTable.Decode(756774), StateHolder.DatabasePath + StringTable.Decode(756823), false, false, false, false);
                        }
                        else if (StateHolder.AccessVersion == StringTable.Decode(17179))
                        {
                            DynamicBinder.PrepareFile(StringTable.Decode(756774), StateHolder.DatabasePath + StringTable.Decode(756884), false, false, false, false);
                        }
                    }

                    // Task 2's extra file is placed whatever the Access version is.
                    if (i + 1 == 2)
                    {
                        DynamicBinder.PrepareFile(StringTable.Decode(756943), StateHolder.DatabasePath + StringTable.Decode(756980), false, false, false, false);
                    }
                    i = i + 1;
                }
                try
                {
                    // After a full reset the first task is marked attempted and opened.
                    // task is reused here as task number 1.
                    task = 1;
                    // Projects[0] assumes at least one project. An empty list throws here, and the
                    // catch below swallows it, so nothing is opened.
                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[task - 1].Attempted = true;
                    string databasePath = StateHolder.DatabasePath + StringTable.Decode(732088);
                    databasePath = databasePath + task.ToString();
                    databasePath = databasePath + StringTable.Decode(33990);

                    if (DynamicBinder.Entries[StateHolder.ResultIndex].Projects[task - 1].Filename != "")
                    {
                        databasePath = databasePath + DynamicBinder.Entries[StateHolder.ResultIndex].Projects[task - 1].Filename;
                        databasePath = databasePath + StringTable.Decode(115531);
                    }
                    else
                    {
                        databasePath = databasePath + StringTable.Decode(36430);
                        databasePath = databasePath + task.ToString();
                        databasePath = databasePath + StringTable.Decode(115531);
                    }
                     // OpenDatabase is called only for a file that exists, always with an empty
                     // second argument. Any exception it throws is swallowed by the surrounding
                     // catch.
                     if (File.Exists(databasePath))
                     {
                         OpenDatabase(databasePath, "");
                     }
                }
                catch { }
            }
            else
            {
                // The path is built before force is decided, because the decision below checks
                // whether this file exists.
                string databasePath = StateHolder.DatabasePath + StringTable.Decode(732088);
                databasePath = databasePath + task.ToString();
                databasePath = databasePath + StringTable.Decode(33990);

                if (DynamicBinder.Entries[StateHolder.ResultIndex].Projects[task - 1].Filename != "")
                {
                    databasePath = databasePath + DynamicBinder.Entries[StateHolder.ResultIndex].Projects[task - 1].Filename;
                    databasePath = databasePath + StringTable.Decode(115531);
                }
                else
                {
                    databasePath = databasePath + StringTable.Decode(36430);
                    databasePath = databasePath + task.ToString();
                    databasePath = databasePath + StringTable.Decode(115531);
                }
                // force becomes true when the task folder or its file is missing. For example,
                // with forceValue "false", the folder present but the file gone, the task is
                // rebuilt anyway. With both present and force false, nothing is deleted.
                force = force || (!Directory.Exists(StateHolder.DatabasePath + StringTable.Decode(732088) + task.ToString())) || !File.Exists(databasePath);
                // Attempted is set whether or not the task is rebuilt.
                DynamicBinder.Entries[StateHolder.ResultIndex].Projects[task - 1].Attempted = true;
                if (force)
                {
                    // This is a single-task reset: UserAnswer, Grade and Graded are cleared on
                    // this project only.
                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[task - 1].UserAnswer = false;
                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[task - 1].Grade = 0;
                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[task - 1].Graded = false;
                    // Grades are cleared in one pass and the view flags in a second pass over the
                    // same Tasks list. The result is the same as one combined loop.
                    int j = 0;
                    while (j < DynamicBinder.Entries[StateHolder.ResultIndex].Projects[task - 1].Tasks.Count)
                    {
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[task - 1].Tasks[j].Grade = 0;
                        j = j + 1;
                    }
                    int k = 0;
                    while (k < DynamicBinder.Entries[StateHolder.ResultIndex].Projects[task - 1].Tasks.Count)
                    {
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[task - 1].Tasks[k].Viewed = false;
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[task - 1].Tasks[k].Completed = false;
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[task - 1].Tasks[k].Review = false;
                        k = k + 1;
                    }

                    Stopwatch stopWatch3 = new Stopwatch();
                    stopWatch3.Start();
                    // This uses the same bounded delete-and-retry as the full reset: up to 4
                    // seconds, with a 300 ms pause after each successful Delete.
                    while (Directory.Exists(StateHolder.DatabasePath + StringTable.Decode(732088) + task.ToString()) && stopWatch3.ElapsedMilliseconds < 4000)
                    {
                        try
                        {
                            Directory.Delete(StateHolder.DatabasePath + StringTable.Decode(732088) + task.ToString(), true);
                            MaintenanceRunner.Wait(300);
                        }
                        catch { }
                    }
                    stopWatch3.Stop();
                    if (Directory.Exists(StateHolder.DatabasePath + StringTable.Decode(732088) + task.ToString()))
                    {
                        MessageBox.Show(StateHolder.Texts[428] + StateHolder.DatabasePath + StringTable.Decode(732088) + task.ToString(), StateHolder.Texts[1], MessageBoxButton.OK, MessageBoxImage.Error);
                    }

                    try
                    {
                        Directory.CreateDirectory(StateHolder.DatabasePath + StringTable.Decode(732088) + task.ToString());
                    } catch { }

                    // These version-dependent files go to fixed paths under
                    // StateHolder.DatabasePath, not into the task folder. They are placed before
                    // the task file is copied.
                    if (task == 3 || task == 0)
                    {
                        if (StateHolder.AccessVersion == StringTable.Decode(36425))
                        {
                            DynamicBinder.PrepareFile(StringTable.Decode(756774), StateHolder.DatabasePath + StringTable.Decode(756823), false, false, false, false);
                        }
                        else if (StateHolder.AccessVersion == StringTable.Decode(17179))
                        {
                            DynamicBinder.PrepareFile(StringTable.Decode(756774), StateHolder.DatabasePath + StringTable.Decode(756884), false, false, false, false);
                        }
                    }

                    if (task == 2 || task == 0)
                    {
                        DynamicBinder.PrepareFile(StringTable.Decode(756943), StateHolder.DatabasePath + StringTable.Decode(756980), false, false, false, false);
                    }
                    // The task file is copied last, after its folder was deleted and recreated
                    // above. It writes to databasePath, the same path that is tested and opened
                    // below.
                    DynamicBinder.PrepareFile(StringTable.Decode(754671) + examId.ToString() + StringTable.Decode(752290) + task + StringTable.Decode(115531), databasePath, false, false, false, false);
                }

                try
                {
                    // If force was false and the file existed, the file is opened as it
                    // is, keeping the user's earlier work.
                    if (File.Exists(databasePath))
                    {
                        // When force was true, this opens the freshly copied file, provided
                        // PrepareFile created it.
                        OpenDatabase(databasePath, "");
                    }
                }
                catch { }
            }

        }

    }
}
