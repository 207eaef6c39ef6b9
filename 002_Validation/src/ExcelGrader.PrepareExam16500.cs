/*
 * Prepares the working files for an exam's questions and opens one question in PowerPoint. It
 * reads the lecture, question and reset arguments, attaches to or starts PowerPoint, and closes
 * presentations left open from earlier questions. It then either rebuilds every question folder
 * (question 0) or checks the chosen question and rebuilds it when needed. Rebuilding clears the
 * grading flags of the project and its tasks in DynamicBinder.Entries at StateHolder.ResultIndex,
 * deletes and recreates the question folder under StateHolder.DatabasePath, and has
 * DynamicBinder.PrepareFile write the question file plus any extra files that question needs.
 * ConnectPowerPoint fills the shared presentations and powerPointApp fields before any window is
 * touched.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace Validation
{
    partial class ExcelGrader
    {
        /// <summary>
        /// The three arguments arrive as objects and are parsed from their ToString text. A null
        /// argument throws before any work is done. A question argument that does not parse becomes
        /// 0 and so selects the full rebuild.
        /// </summary>
        public void PrepareExam16500(object lectureId, object questionArg, object resetArg)
        {
            // Quiz state
            int lectureNumber = 0;
            int questionNumber = 0;
            bool reset = false;
            // TryParse writes 0 or false to its out value when parsing fails, so the initial
            // values above never survive a failed parse.
            int.TryParse(lectureId.ToString(), out lectureNumber);
            int.TryParse(questionArg.ToString(), out questionNumber);
            bool.TryParse(resetArg.ToString(), out reset);

            // Maps each StateHolder.AccessVersion key to a list of file names. Index 0 names the
            // presentation closed below and question 6's first extra file; indexes 1 and 2 name
            // its other extra files. The first and fourth entries hold two names, the others
            // three.
            Dictionary<string, string[]> questionFiles = new Dictionary<string, string[]>();
            questionFiles.Add(StringTable.Decode(1986), new string[] { StringTable.Decode(273608), StringTable.Decode(38243) });
            questionFiles.Add(StringTable.Decode(36425), new string[] { StringTable.Decode(756256), StringTable.Decode(756273), StringTable.Decode(756288) });
            questionFiles.Add(StringTable.Decode(17179), new string[] { StringTable.Decode(756307), StringTable.Decode(756324), StringTable.Decode(756347) });
            questionFiles.Add(StringTable.Decode(720324), new string[] { StringTable.Decode(273608), StringTable.Decode(38243) });

            // ConnectPowerPoint fills both shared fields by reference. When it leaves the
            // application null, a new instance is created so later calls have an application
            // object.
            ConnectPowerPoint(ref presentations, ref powerPointApp);
            if (powerPointApp == null)
            {
                // Passing true makes GetTypeFromProgID throw when the ProgID is not registered,
                // instead of returning null.
                powerPointApp = (Microsoft.Office.Interop.PowerPoint.Application)Activator.CreateInstance(Type.GetTypeFromProgID(StringTable.Decode(753505), true));
            }


            // Alerts are off while presentations are saved and closed, so no dialog blocks the
            // loops; they are switched back on after the default close.
            powerPointApp.DisplayAlerts = Microsoft.Office.Interop.PowerPoint.PpAlertLevel.ppAlertsNone;

            //Close previous presentation windows
            for (int projectIndex = 0; projectIndex < DynamicBinder.Entries[StateHolder.ResultIndex].Projects.Count; projectIndex++)
            {
                // For project index i, any open presentation whose full name contains the fixed
                // fragment followed by i+1 is closed. With three projects, for example, the
                // fragment plus 1, 2 and 3 are tried in turn.
                if (presentations != null)
                {
                    if (presentations.Count > 0)
                    {
                        foreach (Microsoft.Office.Interop.PowerPoint.Presentation presentation in presentations)
                        {
                            if (presentation.FullName.Contains(StringTable.Decode(753550) + (projectIndex + 1).ToString()))
                            {
                                // Unsaved changes are saved first so Close does not discard them,
                                // and a 300 ms wait follows each close.
                                if (presentation.Saved == Microsoft.Office.Core.MsoTriState.msoFalse) presentation.Save();
                                presentation.Close();
                                MaintenanceRunner.Wait(300);
                            }
                        }
                    }
                }
            }

            // default close
            try
            {
                // Only the first presentation whose name contains the AccessVersion's first file
                // name is closed, then the search stops. Any exception here is swallowed,
                // including one from an AccessVersion with no entry in questionFiles, and
                // preparation continues.
                if (presentations != null)
                {
                    if (presentations.Count > 0)
                    {
                        foreach (Microsoft.Office.Interop.PowerPoint.Presentation presentation in presentations)
                        {
                            if (presentation.FullName.Contains(questionFiles[StateHolder.AccessVersion][0]))
                            {
                                presentation.Close();
                                break;
                            }
                        }
                    }
                }
            }
            catch { }
            try
            {
                // Restoring alerts has its own try so a failure here does not stop the question
                // files from being built.
                powerPointApp.DisplayAlerts = Microsoft.Office.Interop.PowerPoint.PpAlertLevel.ppAlertsAll;
            }
            catch
            { }
            // load questions
            if (questionNumber == 0 && DynamicBinder.Entries[StateHolder.ResultIndex].Projects != null)
            {
                // Each project at index i owns folder number i+1, which is cleared and refilled in
                // this loop.
                for (int questionIdx = 0; questionIdx < DynamicBinder.Entries[StateHolder.ResultIndex].Projects.Count; questionIdx++)
                {
                    // Project-level grading state is cleared before the folder goes, so a rebuilt
                    // question starts ungraded and unattempted.
                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[questionIdx].Grade = 0;
                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[questionIdx].UserAnswer = false;
                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[questionIdx].Attempted = false;
                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[questionIdx].Graded = false;
                    // Delete previous contents

                    for (int taskIdx = 0; taskIdx < DynamicBinder.Entries[StateHolder.ResultIndex].Projects[questionIdx].Tasks.Count; taskIdx++)
                    {
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[questionIdx].Tasks[taskIdx].Grade = 0;
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[questionIdx].Tasks[taskIdx].Viewed = false;
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[questionIdx].Tasks[taskIdx].Completed = false;
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[questionIdx].Tasks[taskIdx].Review = false;
                    }
                    // The recursive delete repeats until the folder is gone or the stopwatch
                    // passes 4000 ms. A failed delete is swallowed and retried at once; a
                    // successful call is followed by a 300 ms pause before the existence check. A
                    // folder that stays locked costs about four seconds before the loop gives up.
                    Stopwatch deleteTimer = new Stopwatch();
                    deleteTimer.Start();
                    while (System.IO.Directory.Exists(StateHolder.DatabasePath + StringTable.Decode(753589) + (questionIdx + 1).ToString()) && deleteTimer.ElapsedMilliseconds < 4000)
                    {
                        try
                        {
                            System.IO.Directory.Delete(StateHolder.DatabasePath + StringTable.Decode(753589) + (questionIdx + 1).ToString(), true);
                            MaintenanceRunner.Wait(300);
                        }
                        catch { }
                    }
                    deleteTimer.Stop();

                    // Alert about unsuccessful delete
                    if (System.IO.Directory.Exists(StateHolder.DatabasePath + StringTable.Decode(753589) + (questionIdx + 1).ToString()))
                    {
                        // When the folder outlives the time limit, the message joins text 428 with
                        // the folder path under caption text 1. The rebuild then carries on
                        // anyway.
                        System.Windows.MessageBox.Show(StateHolder.Texts[428] + StateHolder.DatabasePath + StringTable.Decode(753589) + (questionIdx + 1).ToString(), StateHolder.Texts[1], System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
                    }
                    // CreateDirectory does nothing for an existing folder, and any failure is
                    // ignored; PrepareFile below works with whatever folder is present.
                    try
                    {
                        System.IO.Directory.CreateDirectory(StateHolder.DatabasePath + StringTable.Decode(753589) + (questionIdx + 1).ToString());
                    }
                    catch { }
                    // The target path is the question folder, a separator fragment, then the
                    // project's Filename or, when Filename is empty, a default name plus the
                    // question number, and finally an extension. For index 1 with an empty
                    // Filename, the name ends in the default fragment, 2 and the extension.
                    string questionFile = StateHolder.DatabasePath + StringTable.Decode(753589) + (questionIdx + 1).ToString() + StringTable.Decode(33990);
                    if (DynamicBinder.Entries[StateHolder.ResultIndex].Projects[questionIdx].Filename != "")
                        questionFile = questionFile + DynamicBinder.Entries[StateHolder.ResultIndex].Projects[questionIdx].Filename + StringTable.Decode(260433);
                    else
                        questionFile = questionFile + StringTable.Decode(36430) + (questionIdx + 1).ToString() + StringTable.Decode(260433);

                    // Create a regular quiz

                    DynamicBinder.PrepareFile(StringTable.Decode(753644) + lectureId + StringTable.Decode(752290) + (questionIdx + 1).ToString() + StringTable.Decode(260433), questionFile, false, false, false, false);


                    // Extra files depend on the one-based question number. Question 5 gets one,
                    // question 6 three, and questions 1 and 3 one each; other numbers get only the
                    // main file. Question 5's source name is built from lectureId and the number
                    // like the main file's.
                    if (questionIdx + 1 == 5)
                    {
                        string extraFile = "";
                        extraFile = StateHolder.DatabasePath + StringTable.Decode(756380);
                        DynamicBinder.PrepareFile(StringTable.Decode(753644) + lectureId + StringTable.Decode(752290) + (questionIdx + 1).ToString() + StringTable.Decode(178284), extraFile, false, false, false, false);
                    }

                    if (questionIdx + 1 == 6)
                    {
                        // Question 6's first extra file is named by the AccessVersion's entry 0
                        // and the next two by entries 1 and 2, each with its own fixed prefix and
                        // extension. The sources of the last two are fixed names.
                        string extraFile = StateHolder.DatabasePath + StringTable.Decode(756431) + questionFiles[StateHolder.AccessVersion][0] + StringTable.Decode(260433);
                        DynamicBinder.PrepareFile(StringTable.Decode(753644) + lectureId + StringTable.Decode(752290) + (questionIdx + 1).ToString() + StringTable.Decode(756470), extraFile, false, false, false, false);
                        extraFile = StateHolder.DatabasePath + StringTable.Decode(145648) + questionFiles[StateHolder.AccessVersion][1] + StringTable.Decode(756483);
                        DynamicBinder.PrepareFile(StringTable.Decode(756492), extraFile, false, false, false, false);
                        extraFile = StateHolder.DatabasePath + StringTable.Decode(145648) + questionFiles[StateHolder.AccessVersion][2] + StringTable.Decode(229462);
                        DynamicBinder.PrepareFile(StringTable.Decode(756537), extraFile, false, false, false, false);
                    }



                    if (questionIdx + 1 == 1)
                    {
                        string extraFile = StateHolder.DatabasePath + StringTable.Decode(756586);
                        DynamicBinder.PrepareFile(StringTable.Decode(756641), extraFile, false, false, false, false);

                    }

                    if (questionIdx + 1 == 3)
                    {
                        string extraFile = StateHolder.DatabasePath + StringTable.Decode(756690);
                        DynamicBinder.PrepareFile(StringTable.Decode(756735), extraFile, false, false, false, false);
                    }
                }
                // After all folders are rebuilt, question 1 becomes the current one. Its project
                // is marked attempted and its presentation opens if the file was written. With an
                // empty project list, index 0 throws and the catch absorbs it, so nothing opens.
                try
                {
                    questionNumber = 1; //First question
                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[questionNumber - 1].Attempted = true; //Question Attempted
                    // This path is built the same way as in the loop, so it matches the file
                    // PrepareFile produced for question 1.
                    string currentFile = StateHolder.DatabasePath + StringTable.Decode(753589) + questionNumber.ToString() + StringTable.Decode(33990);
                    if (DynamicBinder.Entries[StateHolder.ResultIndex].Projects[questionNumber - 1].Filename != "")
                        currentFile = currentFile + DynamicBinder.Entries[StateHolder.ResultIndex].Projects[questionNumber - 1].Filename + StringTable.Decode(260433);
                    else
                        currentFile = currentFile + StringTable.Decode(36430) + questionNumber.ToString() + StringTable.Decode(260433);
                    if (System.IO.File.Exists(currentFile))
                    {
                        OpenPresentation(currentFile);
                    }
                }
                catch
                {
                }
            }
            else
            {
                // Reset is forced on when the question's folder or its file is missing, so the
                // question is rebuilt even if the caller passed false. For example, question 4
                // with its folder present but its file deleted turns reset on at the file check.
                reset |= !System.IO.Directory.Exists(StateHolder.DatabasePath + StringTable.Decode(753589) + questionNumber.ToString());
                string currentFile = StateHolder.DatabasePath + StringTable.Decode(753589) + questionNumber.ToString() + StringTable.Decode(33990);
                if (DynamicBinder.Entries[StateHolder.ResultIndex].Projects[questionNumber - 1].Filename != "")
                    currentFile = currentFile + DynamicBinder.Entries[StateHolder.ResultIndex].Projects[questionNumber - 1].Filename + StringTable.Decode(260433);
                else
                    currentFile = currentFile + StringTable.Decode(36430) + questionNumber.ToString() + StringTable.Decode(260433);
                reset |= !System.IO.File.Exists(currentFile);
                // Attempted is set before the reset check and whatever its outcome, so opening a
                // question counts as attempting it.
                DynamicBinder.Entries[StateHolder.ResultIndex].Projects[questionNumber - 1].Attempted = true;

                // Double check and delete
                if (reset)
                {
                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[questionNumber - 1].UserAnswer = false;
                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[questionNumber - 1].Grade = 0;
                    // As the full reset does, this path clears Graded, and it leaves Attempted
                    // set to true.
                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[questionNumber - 1].Graded = false;
                    // Task grades are cleared in one pass over Tasks and the Viewed, Completed and
                    // Review flags in a second pass over the same list.
                    for (int taskIdx = 0; taskIdx < DynamicBinder.Entries[StateHolder.ResultIndex].Projects[questionNumber - 1].Tasks.Count; taskIdx++)
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[questionNumber - 1].Tasks[taskIdx].Grade = 0;
                    for (int taskIdx = 0; taskIdx < DynamicBinder.Entries[StateHolder.ResultIndex].Projects[questionNumber - 1].Tasks.Count; taskIdx++)
                    {
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[questionNumber - 1].Tasks[taskIdx].Viewed = false;
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[questionNumber - 1].Tasks[taskIdx].Completed = false;
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[questionNumber - 1].Tasks[taskIdx].Review = false;
                    }
                    // This is the same bounded delete-and-wait loop as the full rebuild, limited
                    // to this one question folder.
                    Stopwatch deleteTimer = new Stopwatch();
                    deleteTimer.Start();
                    while (System.IO.Directory.Exists(StateHolder.DatabasePath + StringTable.Decode(753589) + questionNumber.ToString()) && deleteTimer.ElapsedMilliseconds < 4000)
                    {
                        try
                        {
                            System.IO.Directory.Delete(StateHolder.DatabasePath + StringTable.Decode(753589) + questionNumber.ToString(), true);
                            MaintenanceRunner.Wait(300);
                        }
                        catch { }
                    }
                    deleteTimer.Stop();
                    if (System.IO.Directory.Exists(StateHolder.DatabasePath + StringTable.Decode(753589) + questionNumber.ToString()))
                    {
                        System.Windows.MessageBox.Show(StateHolder.Texts[428] + StateHolder.DatabasePath + StringTable.Decode(753589) + questionNumber.ToString(), StateHolder.Texts[1], System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);

                    }
                    try
                    {
                        System.IO.Directory.CreateDirectory(StateHolder.DatabasePath + StringTable.Decode(753589) + questionNumber.ToString());
                    }
                    catch { }
                    // Quiz create

                    if (questionNumber == 5 || questionNumber == 0)
                    {
                        string extraFile = "";
                        extraFile = StateHolder.DatabasePath + StringTable.Decode(756380);
                        DynamicBinder.PrepareFile(StringTable.Decode(753644) + lectureId + StringTable.Decode(752290) + questionNumber.ToString() + StringTable.Decode(178284), extraFile, false, false, false, false);


                    }
                    if (questionNumber == 6 || questionNumber == 0)
                    {
                        string extraFile = StateHolder.DatabasePath + StringTable.Decode(756431) + questionFiles[StateHolder.AccessVersion][0] + StringTable.Decode(260433);
                        DynamicBinder.PrepareFile(StringTable.Decode(753644) + lectureId + StringTable.Decode(752290) + questionNumber.ToString() + StringTable.Decode(756470), extraFile, false, false, false, false);
                        extraFile = StateHolder.DatabasePath + StringTable.Decode(145648) + questionFiles[StateHolder.AccessVersion][1] + StringTable.Decode(756483);
                        DynamicBinder.PrepareFile(StringTable.Decode(756492), extraFile, false, false, false, false);
                        extraFile = StateHolder.DatabasePath + StringTable.Decode(145648) + questionFiles[StateHolder.AccessVersion][2] + StringTable.Decode(229462);
                        DynamicBinder.PrepareFile(StringTable.Decode(756537), extraFile, false, false, false, false);
                    }

                    if (questionNumber == 1 || questionNumber == 0)
                    {
                        string extraFile = StateHolder.DatabasePath + StringTable.Decode(756586);
                        DynamicBinder.PrepareFile(StringTable.Decode(756641), extraFile, false, false, false, false);

                    }
                    if (questionNumber == 3 || questionNumber == 0)
                    {
                        string extraFile = StateHolder.DatabasePath + StringTable.Decode(756690);
                        DynamicBinder.PrepareFile(StringTable.Decode(756735), extraFile, false, false, false, false);
                    }
                    // The main file is written last, after the extras. Its source name starts with
                    // a different fixed fragment than the one the full rebuild uses, while
                    // lectureId, the question number and the extension follow the same pattern.
                    DynamicBinder.PrepareFile(StringTable.Decode(754642) + lectureId + StringTable.Decode(752290) + questionNumber.ToString() + StringTable.Decode(260433), currentFile, false, false, false, false);
                }
                // The presentation opens whether or not a reset happened. If the file is still
                // missing nothing opens, and errors from opening are swallowed.
                try
                {
                    if (System.IO.File.Exists(currentFile))
                    {
                        OpenPresentation(currentFile);
                    }
                }
                catch
                {
                }
            }

        }
    }
}
