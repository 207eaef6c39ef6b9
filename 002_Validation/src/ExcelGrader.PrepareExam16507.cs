/*
 * Prepares a lesson's practice attempts in PowerPoint, either resetting every project or
 * rebuilding one. It attaches to PowerPoint or starts it, then closes presentations left open from
 * earlier attempts, saving any unsaved changes first. Project and task progress is read from and
 * written to DynamicBinder.Entries at StateHolder.ResultIndex. Each project n has a folder
 * "Attempt" + n under StateHolder.DatabasePath that holds its presentation. A rebuild deletes that
 * folder with retries, recreates it, copies in the lesson's presentation and any workbook or
 * document that project needs, and opens the presentation. Alerts are switched off while
 * presentations close and back on before any file is copied.
 */
namespace Validation
{
    using System;
    using System.Diagnostics;
    using System.IO;
    using System.Windows;
    using Microsoft.Office.Core;
    using Office = Microsoft.Office.Core;
    using Microsoft.Office.Interop.PowerPoint;
    using PowerPointApplication = Microsoft.Office.Interop.PowerPoint.Application;
    using PowerPointPresentation = Microsoft.Office.Interop.PowerPoint.Presentation;
    
    
    internal partial class ExcelGrader
    {
        
        /// <summary>
        /// Each argument is read through ToString and parsed. A value that fails to parse stays 0
        /// or false, so an unreadable attempt value takes the full-reset path. lessonFolder is also
        /// inserted unchanged into the lesson source paths.
        /// </summary>
        public void PrepareExam16507(object lessonFolder, object attemptValue, object restartValue)
        {
            int lessonNumber = 0;
            int attemptNumber = 0; // attempt to prepare, 0 prepares all of them
            bool recreate = false;
            bool lessonParsed = int.TryParse(lessonFolder.ToString(), out lessonNumber);
            int.TryParse(attemptValue.ToString(), out attemptNumber);
            bool.TryParse(restartValue.ToString(), out recreate);

            // Find the open presentations
            ConnectPowerPoint(ref presentations, ref powerPointApp);

            // ConnectPowerPoint fills the shared presentations and powerPointApp fields by ref. A
            // new PowerPoint instance is started only when it leaves powerPointApp null.
            if (powerPointApp == null)
            {
                powerPointApp = new PowerPointApplication();
            }
            
            // Alerts are switched off so that the Save and Close calls below do not stop on
            // PowerPoint prompts.
            powerPointApp.DisplayAlerts = PpAlertLevel.ppAlertsNone;

            // Runs one pass per project. For project n, it checks every open presentation whose
            // full name contains a decoded fragment followed by n. With three projects, the passes
            // look for the fragment followed by 1, then 2, then 3.
            int index = 0;
            while (index < DynamicBinder.Entries[StateHolder.ResultIndex].Projects.Count)
            {
                if (presentations != null)
                {
                    // Close the attempt presentations that are still open
                    if (presentations.Count > 0)
                    {
                        // The open presentations are taken by index from the last one, so
                        // closing one does not move those still to be checked.
                        for (int k = presentations.Count; k >= 1; k--)
                        {
                            PowerPointPresentation pres = presentations[k];
                            if (pres.FullName.Contains(StringTable.Decode(753550) + (index + 1).ToString()))
                            {
                                // Only a presentation with unsaved changes is saved before it is
                                // closed, so work in progress is kept.
                                if (pres.Saved == MsoTriState.msoFalse)
                                {
                                    pres.Save();
                                }
                                pres.Close();
                                // Each close is followed by a 300 ms wait before the next
                                // presentation is examined.
                                MaintenanceRunner.Wait(300);
                            }
                        }
                    }
                }
                index++;
            }

            // Close presentations
            try
            {
                if (presentations != null)
                {
                    if (presentations.Count > 0)
                    {
                        // Only the first presentation whose name contains a second decoded
                        // fragment is closed, and it is not saved. The break ends the enumeration
                        // right after the collection shrinks. Any failure in this block is
                        // ignored.
                        foreach (PowerPointPresentation pres in presentations)
                        {
                            if (pres.FullName.Contains(StringTable.Decode(730562)))
                            {
                                pres.Close();
                                break;
                            }
                        }
                    }
                }
            }
            catch
            {
            } 

            try
            {
                // Alerts are restored here, so the later OpenPresentation calls run with
                // PowerPoint's normal prompts. A failure to restore them is ignored.
                powerPointApp.DisplayAlerts = PpAlertLevel.ppAlertsAll;
            }
            catch
            {
            }

            // Create a new version from the training file
            if (attemptNumber == 0 && DynamicBinder.Entries[StateHolder.ResultIndex].Projects != null)
            {
                // For project index 0, the folder is "Attempt1" and the presentation is Filename +
                // ".ppt", or "PEG1.ppt" when Filename is empty. Every project is rebuilt this way,
                // but only the first is opened afterwards.
                for (int projectIndex = 0; projectIndex < DynamicBinder.Entries[StateHolder.ResultIndex].Projects.Count; projectIndex++)
                {
                    // The full reset clears Grade, UserAnswer, Attempted and Graded on the
                    // project and Grade, Viewed, Completed and Review on each task.
                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectIndex].Grade = 0;
                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectIndex].UserAnswer = false;
                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectIndex].Attempted = false;
                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectIndex].Graded = false;
                    for (int taskIndex = 0; taskIndex < DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectIndex].Tasks.Count; taskIndex++)
                    {
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectIndex].Tasks[taskIndex].Grade = 0;
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectIndex].Tasks[taskIndex].Viewed = false;
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectIndex].Tasks[taskIndex].Completed = false;
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectIndex].Tasks[taskIndex].Review = false;
                    }

                    Stopwatch deleteTimer = new Stopwatch();
                    deleteTimer.Start();

                    // Deletion is retried until the folder is gone or 4000 ms have passed. A
                    // delete that throws, for example on a file that is still locked, is swallowed
                    // and tried again on the next pass.
                    while (Directory.Exists(StateHolder.DatabasePath + "Attempt" + (projectIndex + 1).ToString()) && deleteTimer.ElapsedMilliseconds < 4000)
                    {
                        try
                        {
                            Directory.Delete(StateHolder.DatabasePath + "Attempt" + (projectIndex + 1).ToString(), true);
                            MaintenanceRunner.Wait(300);
                        }
                        catch
                        {
                        }
                    }

                    deleteTimer.Stop();

                    if (Directory.Exists(StateHolder.DatabasePath + "Attempt" + (projectIndex + 1).ToString()))
                    {
                        // The warning joins text 428 with the folder path under the title text 1.
                        // Preparation then carries on with the folder that is still there.
                        MessageBox.Show(StateHolder.Texts[428] + StateHolder.DatabasePath + "Attempt" + (projectIndex + 1).ToString(), StateHolder.Texts[1], MessageBoxButton.OK, MessageBoxImage.Hand);
                    }

                    // Create the attempt folder
                    try
                    {
                        // CreateDirectory does nothing when the folder already exists, so this
                        // step also succeeds after a deletion that timed out.
                        Directory.CreateDirectory(StateHolder.DatabasePath + "Attempt" + (projectIndex + 1).ToString());
                    }
                    catch
                    {
                    }

                    string presentationFile = StateHolder.DatabasePath + "Attempt" + (projectIndex + 1).ToString() + "\\";
                    // An empty Filename falls back to the lesson's own name, PEG plus the project
                    // number.
                    if (DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectIndex].Filename != "")
                    {
                        presentationFile = presentationFile + DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectIndex].Filename + ".ppt";
                    }
                    else
                    {
                        presentationFile = presentationFile + "PEG" + (projectIndex + 1).ToString() + ".ppt";
                    }

                    // The project's presentation is copied from the lesson folder under the same
                    // PEG number into the attempt folder. This happens before the project-specific
                    // extras.
                    DynamicBinder.PrepareFile("<location>\\Content\\Lessons\\" + lessonFolder + "\\PEG" + (projectIndex + 1).ToString() + ".ppt", presentationFile, false, false, false, false);

                    // Project 2 also receives a workbook in Question Bank. Its name depends on
                    // StateHolder.AccessVersion: "One Point.xlsx" for "Proficiency", otherwise
                    // "One Mark.xlsx". A second file follows, with both its source and target
                    // chosen the same way.
                    if ((projectIndex + 1) == 2)
                    {
                        string target = "";

                        if (StateHolder.AccessVersion.Equals("Proficiency"))
                        {
                            target = StateHolder.DatabasePath + "Question Bank\\One Point.xlsx";
                        }
                        else
                        {
                            target = StateHolder.DatabasePath + "Question Bank\\One Mark.xlsx";
                        }

                        DynamicBinder.PrepareFile("<location>\\Content\\Lessons\\" + lessonFolder + "\\PEG" + (projectIndex + 1).ToString() + ".xlsx", target, false, false, false, false);

                        if (StateHolder.AccessVersion.Equals("Proficiency"))
                        {
                            target = StateHolder.DatabasePath + StringTable.Decode(753791);
                        }
                        else
                        {
                            target = StateHolder.DatabasePath + StringTable.Decode(753850);
                        }

                        DynamicBinder.PrepareFile(StringTable.Decode(753905), target, false, false, false, false);
                    }

                    // Project 3 receives Execution\Attempt1.xlsx, built from the lesson's PEG3
                    // source. It then gets a version-dependent file and one further file whose
                    // target does not depend on the version.
                    if ((projectIndex + 1) == 3) // Wizards require an input file to be present
                    {
                        string target = StateHolder.DatabasePath + @"Execution\Attempt1.xlsx";

                        DynamicBinder.PrepareFile(@"<location>\Content\Lessons\" + lessonFolder + @"\PEG" + (projectIndex + 1).ToString() + StringTable.Decode(754015), target, false, false, false, false);

                        if (StateHolder.AccessVersion.Equals("Proficiency"))
                        {
                            target = StateHolder.DatabasePath + StringTable.Decode(754030);
                        }
                        else
                        {
                            target = StateHolder.DatabasePath + StringTable.Decode(754093);
                        }

                        DynamicBinder.PrepareFile(StringTable.Decode(754152), target, false, false, false, false);

                        target = StateHolder.DatabasePath + StringTable.Decode(754209);
                        DynamicBinder.PrepareFile(StringTable.Decode(754264), target, false, false, false, false);
                    }

                    // Project 4 receives Execution\Attempt2.docx and a Question Bank workbook,
                    // "Two Point.xlsx" or "Two Mark.xlsx" depending on the access version.
                    if ((projectIndex + 1) == 4) // Wizards require an input file to be present
                    {
                        string target = StateHolder.DatabasePath + @"Execution\Attempt2.docx";

                        DynamicBinder.PrepareFile(StringTable.Decode(754362), target, false, false, false, false);

                        if (StateHolder.AccessVersion.Equals("Proficiency"))
                        {
                            target = StateHolder.DatabasePath + @"Question Bank\Two Point.xlsx";
                        }
                        else
                        {
                            target = StateHolder.DatabasePath + @"Question Bank\Two Mark.xlsx";
                        }

                        DynamicBinder.PrepareFile(StringTable.Decode(754503), target, false, false, false, false);
                    }

                    // Project 5 only needs its Execution\Attempt3.docx input; it has no Question
                    // Bank file.
                    if ((projectIndex + 1) == 5)
                    {
                        // Wizards require an input file to be present
                        string target = StateHolder.DatabasePath + @"Execution\Attempt3.docx";

                        DynamicBinder.PrepareFile(StringTable.Decode(754599), target, false, false, false, false);
                    }
                }

                try
                {
                    // After a full reset, attemptNumber is forced to 1 and project 1 is marked
                    // Attempted and opened. The catch also absorbs a project list that is empty.
                    attemptNumber = 1;
                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[attemptNumber - 1].Attempted = true;

                    string firstFile = StateHolder.DatabasePath + "Attempt" + attemptNumber.ToString() + "\\";
                    if (DynamicBinder.Entries[StateHolder.ResultIndex].Projects[attemptNumber - 1].Filename != "")
                    {
                        firstFile = firstFile + DynamicBinder.Entries[StateHolder.ResultIndex].Projects[attemptNumber - 1].Filename + ".ppt";
                    }
                    else
                    {
                        firstFile = firstFile + "PEG" + attemptNumber.ToString() + ".ppt";
                    }

                    // The presentation is opened only if the copy actually produced the file.
                    if (File.Exists(firstFile))
                    {
                        // Open the first presentation
                        OpenPresentation(firstFile);
                    }
                }
                catch
                {
                }
            }
            else
            {
                // A rebuild happens when a restart was requested or the attempt folder is missing.
                // For example, with attemptNumber 3, restart false and "Attempt3" present,
                // recreate stays false until the file check below.
                recreate = recreate || !Directory.Exists(StateHolder.DatabasePath + "Attempt" + attemptNumber.ToString());

                string presentationFile = StateHolder.DatabasePath + "Attempt" + attemptNumber.ToString() + "\\";
                if (DynamicBinder.Entries[StateHolder.ResultIndex].Projects[attemptNumber - 1].Filename != "")
                {
                    presentationFile = presentationFile + DynamicBinder.Entries[StateHolder.ResultIndex].Projects[attemptNumber - 1].Filename + ".ppt";
                }
                else
                {
                    presentationFile = presentationFile + "PEG" + attemptNumber.ToString() + ".ppt";
                }

                // A missing presentation also forces a rebuild. Otherwise the existing folder is
                // kept and reopened as it is, with earlier answers intact.
                recreate = recreate || !File.Exists(presentationFile);
                // Attempted is set whether or not the attempt is rebuilt.
                DynamicBinder.Entries[StateHolder.ResultIndex].Projects[attemptNumber - 1].Attempted = true;

                if (recreate)
                {
                    // attempt folder or presentation file (PEG) is missing or a restart was asked for: recreate and restart
                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[attemptNumber - 1].UserAnswer = false;
                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[attemptNumber - 1].Grade = 0;
                    // Like the full reset, this one clears Graded. It leaves UserAnswer on
                    // the tasks untouched and resets only Grade, Viewed, Completed and Review.
                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[attemptNumber - 1].Graded = false;

                    // Task grades are cleared in a separate pass before the Viewed, Completed and
                    // Review flags.
                    for (int taskIndex = 0; taskIndex < DynamicBinder.Entries[StateHolder.ResultIndex].Projects[attemptNumber - 1].Tasks.Count; taskIndex++)
                    {
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[attemptNumber - 1].Tasks[taskIndex].Grade = 0;
                    }

                    for (int taskIndex = 0; taskIndex < DynamicBinder.Entries[StateHolder.ResultIndex].Projects[attemptNumber - 1].Tasks.Count; taskIndex++)
                    {
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[attemptNumber - 1].Tasks[taskIndex].Viewed = false;
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[attemptNumber - 1].Tasks[taskIndex].Completed = false;
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[attemptNumber - 1].Tasks[taskIndex].Review = false;
                    }

                    Stopwatch deleteTimer = new Stopwatch();
                    deleteTimer.Start();

                    // Uses the same 4000 ms retry loop as the full reset, pausing 300 ms after
                    // each delete that does not throw.
                    while (Directory.Exists(StateHolder.DatabasePath + "Attempt" + attemptNumber.ToString()) && deleteTimer.ElapsedMilliseconds < 4000)
                    {
                        try
                        {
                            Directory.Delete(StateHolder.DatabasePath + "Attempt" + attemptNumber.ToString(), true);
                            MaintenanceRunner.Wait(300);
                        }
                        catch
                        {
                        }
                    }

                    // This warning is shown once, when the folder is still present after the 4
                    // seconds have run out.
                    if (Directory.Exists(StateHolder.DatabasePath + "Attempt" + attemptNumber.ToString()))
                    {
                        MessageBox.Show(StateHolder.Texts[428] + StateHolder.DatabasePath + "Attempt" + attemptNumber.ToString(), StateHolder.Texts[1], MessageBoxButton.OK, MessageBoxImage.Hand);
                    }

                    deleteTimer.Stop();

                    // Create the attempt folder
                    try
                    {
                        Directory.CreateDirectory(StateHolder.DatabasePath + "Attempt" + attemptNumber.ToString());
                    }
                    catch
                    {
                    }

                    // The extra files for attempts 2 to 5 mirror those in the full reset. Each
                    // block also runs when attemptNumber is 0.
                    if (attemptNumber == 2 || attemptNumber == 0)
                    {
                        string target = "";

                        if (StateHolder.AccessVersion.Equals("Proficiency"))
                        {
                            target = StateHolder.DatabasePath + "Question Bank\\One Point.xlsx";
                        }
                        else
                        {
                            target = StateHolder.DatabasePath + "Question Bank\\One Mark.xlsx";
                        }

                        DynamicBinder.PrepareFile(@"<location>\Content\Lessons\" + lessonFolder + @"\PEG" + attemptNumber.ToString() + ".xlsx", target, false, false, false, false);

                        if (StateHolder.AccessVersion.Equals("Proficiency"))
                        {
                            target = StateHolder.DatabasePath + StringTable.Decode(753791);
                        }
                        else
                        {
                            target = StateHolder.DatabasePath + StringTable.Decode(753850);
                        }

                        DynamicBinder.PrepareFile(StringTable.Decode(753905), target, false, false, false, false);
                    }

                    if (attemptNumber == 3 || attemptNumber == 0)
                    {
                        string target = StateHolder.DatabasePath + @"Execution\Attempt1.xlsx";

                        DynamicBinder.PrepareFile(@"<location>\Content\Lessons\" + lessonFolder + @"\PEG" + attemptNumber.ToString() + StringTable.Decode(754015), target, false, false, false, false);

                        if (StateHolder.AccessVersion.Equals("Proficiency"))
                        {
                            target = StateHolder.DatabasePath + StringTable.Decode(754030);
                        }
                        else
                        {
                            target = StateHolder.DatabasePath + StringTable.Decode(754093);
                        }

                        DynamicBinder.PrepareFile(StringTable.Decode(754152), target, false, false, false, false);

                        target = StateHolder.DatabasePath + StringTable.Decode(754209);

                        DynamicBinder.PrepareFile(StringTable.Decode(754264), target, false, false, false, false);
                    }

                    if (attemptNumber == 4 || attemptNumber == 0)
                    {
                        string target = StateHolder.DatabasePath + @"Execution\Attempt2.docx";
                        DynamicBinder.PrepareFile(StringTable.Decode(754362), target, false, false, false, false);

                        if (StateHolder.AccessVersion.Equals("Proficiency"))
                        {
                            target = StateHolder.DatabasePath + @"Question Bank\Two Point.xlsx";
                        }
                        else
                        {
                            target = StateHolder.DatabasePath + @"Question Bank\Two Mark.xlsx";
                        }

                        DynamicBinder.PrepareFile(StringTable.Decode(754503), target, false, false, false, false);
                    }


                    if (attemptNumber == 5 || attemptNumber == 0)
                    {
                        string target = StateHolder.DatabasePath + @"Execution\Attempt3.docx";
                        DynamicBinder.PrepareFile(StringTable.Decode(754599), target, false, false, false, false);
                    }

                    // The presentation is copied last, after the extra files. Its source path
                    // starts with a decoded prefix, followed by the lesson folder and PEG plus the
                    // attempt number.
                    DynamicBinder.PrepareFile(StringTable.Decode(754642) + lessonFolder + @"\PEG" + attemptNumber.ToString() + ".ppt", presentationFile, false, false, false, false);
                }

                try
                {
                    // The presentation is opened whether it was just rebuilt or kept from before,
                    // provided the file exists. Failures while opening are ignored.
                    if (File.Exists(presentationFile))
                    {
                        // Open the presentation PEG
                        OpenPresentation(presentationFile);
                    }
                }
                catch
                {
                }
            }
        }
    }
}
