/*
 * Resets grading state and rebuilds Access exercise folders, then opens one exercise database in a
 * new Access instance. The method first shuts down any Access instance it can attach to, ends a
 * named process, and creates a fresh instance. It then works on the shared entry
 * DynamicBinder.Entries[StateHolder.ResultIndex]. For each exercise it handles, it clears grades
 * and task flags, deletes and recreates the exercise folder under StateHolder.DatabasePath, and
 * copies files in with DynamicBinder.PrepareFile. It finishes by opening the exercise's database
 * through OpenDatabase if the file exists.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Media.Media3D;
using Microsoft.Office.Interop.Access.Dao;
using Microsoft.Office.Interop.PowerPoint;
using Window = System.Windows.Window;
using Paragraph = Microsoft.Office.Interop.Word.Paragraph;
using Table = Microsoft.Office.Interop.Word.Table;
using Word = Microsoft.Office.Interop.Word;
using Outlook = Microsoft.Office.Interop.Outlook;
using Excel = Microsoft.Office.Interop.Excel;
using MySql.Data.MySqlClient;
using System.Windows.Shell;
using System.Windows.Threading;
using Microsoft.Office.Interop.Access;
using Microsoft.Office.Interop.Excel;
using Path = System.IO.Path;
using Microsoft.Office.Core;
using Application = Microsoft.Office.Interop.Access.Application;
using ComboBox = System.Windows.Controls.ComboBox;
using Shell32;
using System.Diagnostics;

namespace Validation {
    internal partial class ExcelGrader {
        /// <summary>
        /// Resets and reopens Access exercises. examId parses into examNumber, which is never read
        /// here; its raw text is still spliced into the source file path. moduleNumber is the
        /// exercise number: 0 rebuilds every exercise, any other value handles only that one.
        /// </summary>
        public void PrepareExam16503(object examId, object moduleNumber, object forceValue) {
            int examNumber = 0;
            int exNo = 0;
            bool force = false;
            Int32.TryParse(examId.ToString(), out examNumber);
            Int32.TryParse(moduleNumber.ToString(), out exNo);
            // A value that fails to parse leaves force false, so an existing work folder is
            // kept rather than rebuilt.
            Boolean.TryParse(forceValue.ToString(), out force);

            // Fills the AccessApplication member with a running Access instance, if there is one,
            // so that the loop below can shut it down.
            AttachAccess(ref AccessApplication);

            Stopwatch stopWatch = new Stopwatch();
            stopWatch.Start();

            // Each pass quits the attached instance and saves all objects, then attaches again.
            // The loop ends when AttachAccess leaves the member null or after 5 seconds. If Quit
            // throws, the member stays set and the exception is swallowed, so the same instance is
            // tried again.
            while (AccessApplication != null && stopWatch.ElapsedMilliseconds < 5000)
            {
                try
                {
                    AccessApplication.Quit(AcQuitOption.acQuitSaveAll);
                    AccessApplication = null;
                    AttachAccess(ref AccessApplication);
                }
                catch { }
            }

            // Ends any process left under the decoded name before a new instance is created.
            MaintenanceRunner.CloseProcess(StringTable.Decode(114134));

            // Passing true makes GetTypeFromProgID throw if the ProgID is not registered. Nothing
            // here catches that, so the method would stop before any grading state is reset.
            AccessApplication = (Application)Activator.CreateInstance(Type.GetTypeFromProgID(StringTable.Decode(227817), true));

            // Full reset across every project of the current result entry. This path is taken only
            // when the project list exists.
            if (exNo == 0 && DynamicBinder.Entries[StateHolder.ResultIndex].Projects != null)
            {
                for (int i = 0; i < DynamicBinder.Entries[StateHolder.ResultIndex].Projects.Count; i++)
                {
                    // Clears grade, graded, answer and attempted flags, then the per-task flags,
                    // before the project's files are rebuilt.
                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[i].Grade = 0;
                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[i].Graded = false;
                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[i].UserAnswer = false;
                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[i].Attempted = false;

                    for (int j = 0; j < DynamicBinder.Entries[StateHolder.ResultIndex].Projects[i].Tasks.Count; j++)
                    {
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[i].Tasks[j].Grade = 0;
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[i].Tasks[j].Viewed = false;
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[i].Tasks[j].Completed = false;
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[i].Tasks[j].Review = false;
                    }

                    Stopwatch myStopwatch = new Stopwatch();
                    myStopwatch.Start();

                    //Wait for the directory to be deleted before we try to recreate it
                    while (Directory.Exists(StateHolder.DatabasePath + StringTable.Decode(732088) + (i + 1)) && myStopwatch.ElapsedMilliseconds < 4000)
                    {
                        try
                        {
                            // The delete is recursive. If it throws, the exception is swallowed
                            // and the loop retries at once. The 300 ms pause only follows a delete
                            // that did not throw. The loop stops when the folder is gone or 4
                            // seconds pass.
                            Directory.Delete(StateHolder.DatabasePath + StringTable.Decode(732088) + (i + 1), true);
                            MaintenanceRunner.Wait(300);
                        }
                        catch { }
                    }
                    myStopwatch.Stop();

                    // The folder survived the time limit. The message joins Texts[428] with the
                    // folder path, uses Texts[1] as the title, and the reset carries on
                    // regardless.
                    if (Directory.Exists(StateHolder.DatabasePath + StringTable.Decode(732088) + (i + 1)))
                    {
                        System.Windows.MessageBox.Show(StateHolder.Texts[428] + StateHolder.DatabasePath + StringTable.Decode(732088) + (i + 1),
                        StateHolder.Texts[1], MessageBoxButton.OK, MessageBoxImage.Hand);
                    }

                    try
                    {
                        // CreateDirectory succeeds quietly if the folder still exists, and any
                        // other failure is swallowed.
                        Directory.CreateDirectory(StateHolder.DatabasePath + StringTable.Decode(732088) + (i + 1));
                    }
                    catch { }

                    // Folder numbers are 1-based: with i = 2 the path ends in the folder for
                    // exercise 3. The project's own Filename is used when it is not empty;
                    // otherwise a default name carrying the exercise number is used.
                    string filePath = StateHolder.DatabasePath + StringTable.Decode(732088) + (i + 1) + StringTable.Decode(33990);

                    if (DynamicBinder.Entries[StateHolder.ResultIndex].Projects[i].Filename != "")
                        filePath = filePath + DynamicBinder.Entries[StateHolder.ResultIndex].Projects[i].Filename + StringTable.Decode(115531);
                    else
                        filePath = filePath + StringTable.Decode(36430) + (i + 1) + StringTable.Decode(115531);

                    // The source file name is built from the examId text and the exercise number.
                    // Its result is not checked, so a failed copy only shows up later as a missing
                    // database.
                    DynamicBinder.PrepareFile(StringTable.Decode(754671) + examId?.ToString() + StringTable.Decode(752290) + (i + 1) + StringTable.Decode(115531), filePath, false, false, false, false);

                    // Exercise 1 also gets a shared file copied into the database root, so it is
                    // copied once per full reset.
                    if ((i + 1) == 1)
                        DynamicBinder.PrepareFile(StringTable.Decode(754692), StateHolder.DatabasePath + StringTable.Decode(754741), false, false, false, false);

                    // Exercise 4 likewise brings a second shared file into the database root.
                    if ((i + 1) == 4)
                    {
                        DynamicBinder.PrepareFile(StringTable.Decode(245042), StateHolder.DatabasePath + StringTable.Decode(245077), false, false, false, false);
                    }
                }

                try
                {
                    // After the full reset, exercise 1 is the one marked attempted and opened. Any
                    // failure, such as an empty project list, is swallowed and nothing is opened.
                    exNo = 1;
                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[exNo - 1].Attempted = true;

                    string DBPath = StateHolder.DatabasePath + StringTable.Decode(732088) + exNo + StringTable.Decode(33990);

                    if (DynamicBinder.Entries[StateHolder.ResultIndex].Projects[exNo - 1].Filename != "")
                        DBPath = DBPath + DynamicBinder.Entries[StateHolder.ResultIndex].Projects[exNo - 1].Filename + StringTable.Decode(115531);
                    else
                        DBPath = DBPath + StringTable.Decode(36430) + exNo + StringTable.Decode(115531);

                    if (File.Exists(DBPath))
                    {
                        // The empty second argument is passed as-is to OpenDatabase.
                        OpenDatabase(DBPath, "");
                    }
                }
                catch { }
            }
            else
            {
                // A missing folder or database forces a rebuild even when forceValue was false, so a
                // first run always gets fresh files.
                if (!Directory.Exists(StateHolder.DatabasePath + StringTable.Decode(732088) + exNo))
                    force = true;

                // Single-exercise path. exNo indexes Projects as exNo - 1, so it must lie between
                // 1 and the project count.
                string accessPath = StateHolder.DatabasePath + StringTable.Decode(732088) + exNo + StringTable.Decode(33990);

                if (DynamicBinder.Entries[StateHolder.ResultIndex].Projects[exNo - 1].Filename != "")
                    accessPath = accessPath + DynamicBinder.Entries[StateHolder.ResultIndex].Projects[exNo - 1].Filename + StringTable.Decode(115531);
                else
                    accessPath = accessPath + StringTable.Decode(36430) + exNo + StringTable.Decode(115531);

                // This is the same file name rule as the full reset: the project Filename, or else
                // the default name with the exercise number.
                if (!System.IO.File.Exists(accessPath))
                    force = true;

                // Attempted is set whether or not a rebuild happens, so even reopening an existing
                // file counts as an attempt.
                DynamicBinder.Entries[StateHolder.ResultIndex].Projects[exNo - 1].Attempted = true;

                if (force)
                {
                    // Unlike the full reset, Attempted is not cleared here, because it was just
                    // set true.
                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[exNo - 1].UserAnswer = false;

                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[exNo - 1].Grade = 0;
                    // Graded is cleared here, as it is in the full reset.
                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[exNo - 1].Graded = false;

                    // Task grades are cleared in their own pass; the flag reset follows in the
                    // next loop over the same tasks.
                    for (int j = 0; j < DynamicBinder.Entries[StateHolder.ResultIndex].Projects[exNo - 1].Tasks.Count; j++)
                    {
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[exNo - 1].Tasks[j].Grade = 0;
                    }

                    for (int j = 0; j < DynamicBinder.Entries[StateHolder.ResultIndex].Projects[exNo - 1].Tasks.Count; j++)
                    {
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[exNo - 1].Tasks[j].Viewed = false;
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[exNo - 1].Tasks[j].Completed = false;
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[exNo - 1].Tasks[j].Review = false;
                    }

                    Stopwatch myStopwatch = new Stopwatch();
                    myStopwatch.Start();

                    //Wait for the directory to be deleted before we try to recreate it
                    while (Directory.Exists(StateHolder.DatabasePath + StringTable.Decode(732088) + exNo) && myStopwatch.ElapsedMilliseconds < 4000)
                    {
                        try
                        {
                            // The retry behaves as in the full reset: the exception is swallowed,
                            // with a 300 ms pause only after a delete that does not throw, for at
                            // most 4 seconds.
                            Directory.Delete(StateHolder.DatabasePath + StringTable.Decode(732088) + exNo, true);
                            MaintenanceRunner.Wait(300);
                        }
                        catch { }
                    }

                    // As in the full reset, a folder still there after the 4-second limit raises
                    // the message once.
                    if (Directory.Exists(StateHolder.DatabasePath + StringTable.Decode(732088) + exNo))
                    {
                        System.Windows.MessageBox.Show(StateHolder.Texts[428] + StateHolder.DatabasePath + StringTable.Decode(732088) + exNo,
                                                StateHolder.Texts[1], MessageBoxButton.OK, MessageBoxImage.Hand);
                    }
                    myStopwatch.Stop();

                    try
                    {
                        // This recreates the exercise folder before the copies. A failure is
                        // swallowed and only shows up when the copy or the existence check below
                        // finds no file.
                        Directory.CreateDirectory(StateHolder.DatabasePath + StringTable.Decode(732088) + exNo);
                    }
                    catch { }

                    // Exercise 1 receives the same shared root file as in the full reset.
                    if (exNo == 1 || exNo == 0)
                    {
                        DynamicBinder.PrepareFile(StringTable.Decode(754692), StateHolder.DatabasePath + StringTable.Decode(754741), false, false, false, false);
                    }

                    // Exercise 4 receives its shared root file as in the full reset.
                    if (exNo == 4 || exNo == 0)
                    {
                        DynamicBinder.PrepareFile(StringTable.Decode(245042), StateHolder.DatabasePath + StringTable.Decode(245077), false, false, false, false);
                    }

                    // The copy goes to accessPath, the same path that is checked and opened below.
                    DynamicBinder.PrepareFile(StringTable.Decode(754671) + examId?.ToString() + StringTable.Decode(752290) + exNo + StringTable.Decode(115531), accessPath, false, false, false, false);
                }
                
                try
                {
                    // When force stayed false and the file already existed, this simply reopens
                    // the student's existing database with no copy. Open errors are swallowed.
                    if (System.IO.File.Exists(accessPath))
                    {
                        OpenDatabase(accessPath, "");
                    }
                }
                catch { }
            }
        }
    }
}
