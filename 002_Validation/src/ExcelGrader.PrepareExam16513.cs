/*
 * Resets the question workspaces of the current exam entry,
 * DynamicBinder.Entries[StateHolder.ResultIndex]. It closes matching open presentations, deletes
 * and recreates each question's folder under StateHolder.DatabasePath, and copies fresh files into
 * it through DynamicBinder.PrepareFile. It then opens the question's starting presentation. A
 * question number of 0 resets every project and then opens question 1; any other number handles
 * only that question, and rebuilds it only when forced or when its folder or starting document is
 * missing. Grades and progress flags on the shared project and task objects are cleared together
 * with the files on disk.
 */
namespace Validation
{
    internal partial class ExcelGrader
    {
        /// <summary>
        /// All three arguments are read through ToString, so none may be null. Unparsable text
        /// leaves TestNum and QuestNum at 0 and force at false, and a question number of 0 selects
        /// the full reset. force matters only for a single question, where it makes the rebuild
        /// happen even when the files are already in place.
        /// </summary>
        public void PrepareExam16513(object testArg, object questionArg, object forceArg)
        {
            // This method closes the open presentations of the question folders
            // Then it deletes the directory and files for the designated question/course
            // Next it tries to "rebuild" the directory

            int TestNum = 0;
            int QuestNum = 0;
            bool force = false;

            // TryParse writes 0 on failure, so a question argument of "abc" behaves exactly like
            // "0" and resets every question.
            int.TryParse(testArg.ToString(), out TestNum);
            int.TryParse(questionArg.ToString(), out QuestNum);
            // bool.TryParse accepts only "True" or "False", in any letter case; "1" or "yes" give
            // false.
            bool.TryParse(forceArg.ToString(), out force);

            // ConnectPowerPoint fills the shared presentations and powerPointApp fields. When it
            // leaves the application null, a new instance is created from its registered ProgID,
            // and GetTypeFromProgID with true throws if that ProgID is not registered.
            ConnectPowerPoint(ref presentations, ref powerPointApp);
            if (powerPointApp == null)
                powerPointApp = (Microsoft.Office.Interop.PowerPoint.Application)System.Activator.CreateInstance(System.Type.GetTypeFromProgID(StringTable.Decode(753505), true));
            // Alerts are switched off for the two closing passes below and switched back on once
            // they are done, so the Save and Close calls run without dialogs.
            powerPointApp.DisplayAlerts = Microsoft.Office.Interop.PowerPoint.PpAlertLevel.ppAlertsNone;

            int i;
            // Iterate through powerpoint quesiton folders to close
            for (i = 0; i < DynamicBinder.Entries[StateHolder.ResultIndex].Projects.Count; i++)
            {
                // The loop index i maps to question i + 1. With three projects, each open
                // presentation is checked for the decoded marker followed by 1, then 2, then 3.
                // When the project list is empty, nothing is closed in this pass.
                if (presentations != null)
                {
                    if (presentations.Count > 0)
                    {
                        foreach (Microsoft.Office.Interop.PowerPoint.Presentation Pres in presentations)
                        {
                            // Make sure this presentation belongs to this course
                            if (Pres.FullName.Contains(StringTable.Decode(753550) + (i + 1).ToString()))
                            {
                                // Unsaved changes are written back before Close, so the student's
                                // work in that question file is kept rather than discarded.
                                if (Pres.Saved == Microsoft.Office.Core.MsoTriState.msoFalse)
                                    Pres.Save();
                                Pres.Close();
                                // MaintenanceRunner.Wait(300) is called after every presentation
                                // closed in this loop.
                                MaintenanceRunner.Wait(300);
                            }
                        }
                    }
                }
            }
            try
            {
                // This second pass closes at most one presentation: the first whose full name
                // contains a different decoded marker. Any COM error here is swallowed so that the
                // reset carries on.
                if (presentations != null)
                {
                    if (presentations.Count > 0)
                    {
                        foreach (Microsoft.Office.Interop.PowerPoint.Presentation Pres in presentations)
                        {
                            if (Pres.FullName.Contains(StringTable.Decode(730562)))
                            {
                                Pres.Close();
                                // break ends the enumeration right after that one Close.
                                break;
                            }
                        }
                    }
                }
            }
            catch
            {
                // do nothing
            }

            try
            {
                // Restoring the alert level is best effort; if it throws, the rest of the reset
                // still runs.
                powerPointApp.DisplayAlerts = Microsoft.Office.Interop.PowerPoint.PpAlertLevel.ppAlertsAll;
            }
            catch
            {
                // do nothing
            }

            // Full reset, taken when the parsed question number is 0 and the entry has a project
            // list. Every project is rebuilt in index order, and afterwards question 1 is opened.
            if (QuestNum == 0 && DynamicBinder.Entries[StateHolder.ResultIndex].Projects != null)
            {
                for (i = 0; i < DynamicBinder.Entries[StateHolder.ResultIndex].Projects.Count; i++)
                {
                    // reset question info
                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[i].Grade = 0;
                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[i].UserAnswer = false;
                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[i].Attempted = false;
                    // Unlike the single-question path, Attempted is cleared here; question 1 gets
                    // it back as true after the loop.
                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[i].Graded = false;
                    for (int j = 0; j < DynamicBinder.Entries[StateHolder.ResultIndex].Projects[i].Tasks.Count; j++)
                    {
                        // reset question info
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[i].Tasks[j].Grade = 0;
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[i].Tasks[j].Viewed = false;
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[i].Tasks[j].Completed = false;
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[i].Tasks[j].Review = false;
                    }

                    // If one fails to delete, keep trying to delete it for 4 seconds
                    System.Diagnostics.Stopwatch spw = new System.Diagnostics.Stopwatch();
                    spw.Start();
                    // The loop ends when the folder is gone or 4000 ms have passed. A Delete that
                    // throws skips the wait and is retried at once, so a locked file gets many
                    // attempts. A Delete that returns is followed by Wait(300) before the next
                    // check.
                    while (System.IO.Directory.Exists(StateHolder.DatabasePath + StringTable.Decode(753589) + (i + 1)) && spw.ElapsedMilliseconds < 4000)
                    {
                        try
                        {
                            System.IO.Directory.Delete(StateHolder.DatabasePath + StringTable.Decode(753589) + (i + 1), true);
                            MaintenanceRunner.Wait(300); // sleep for 300 milliseconds
                        }
                        catch
                        {
                            // do nothing
                        }
                    }
                    spw.Stop();

                    // If one fails to delete, notify the user
                    if (System.IO.Directory.Exists(StateHolder.DatabasePath + StringTable.Decode(753589) + (i + 1)))
                    {
                        // The message appears at most once per question, after the retry window.
                        // Its text is Texts[428] followed by the folder path, with Texts[1] as the
                        // caption.
                        System.Windows.MessageBox.Show(StateHolder.Texts[428] + StateHolder.DatabasePath + StringTable.Decode(753589) + (i + 1),
                            StateHolder.Texts[1], System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
                    }

                    // Remake the question's directory
                    try
                    { System.IO.DirectoryInfo di = System.IO.Directory.CreateDirectory(StateHolder.DatabasePath + StringTable.Decode(753589) + (i + 1)); }
                    catch
                    {
                        // do nothing
                    }

                    // CreateDirectory above does not throw when the folder still exists, and its
                    // errors are ignored, so PrepareFile may run against a folder that could not
                    // be made. The document path is the folder, a decoded part, and then either
                    // the project's Filename or, when that is empty, a decoded default name plus
                    // the question number, followed by a decoded suffix. For index 2 with an empty
                    // Filename, the number appended is 3.
                    string fileName = StateHolder.DatabasePath + StringTable.Decode(753589) + (i + 1) + StringTable.Decode(33990);
                    if (DynamicBinder.Entries[StateHolder.ResultIndex].Projects[i].Filename != "")
                        fileName += DynamicBinder.Entries[StateHolder.ResultIndex].Projects[i].Filename + StringTable.Decode(260433);
                    else
                        fileName += StringTable.Decode(36430) + (i + 1) + StringTable.Decode(260433);
                    // The source name is built from testArg as passed (its ToString text, not the
                    // parsed TestNum) and the question number. This main document is prepared
                    // before any extra files for the question.
                    DynamicBinder.PrepareFile(StringTable.Decode(753644) + testArg + StringTable.Decode(752290) + (i + 1) + StringTable.Decode(260433),
                        fileName,
                        false, false, false, false);

                    // Question 2 gets two extra files in the database folder. Each target name is
                    // chosen by comparing StateHolder.AccessVersion with one decoded value, and
                    // the second source name does not depend on the test.
                    if (i + 1 == 2)
                    {
                        string fileName2 = "";
                        if (StateHolder.AccessVersion.Equals(StringTable.Decode(17179)))
                            fileName2 = StateHolder.DatabasePath + StringTable.Decode(753673);
                        else
                            fileName2 = StateHolder.DatabasePath + StringTable.Decode(753734);
                        DynamicBinder.PrepareFile(StringTable.Decode(753644) + testArg + StringTable.Decode(752290) + (i + 1) + StringTable.Decode(178284), fileName2, false, false, false, false);
                        if (StateHolder.AccessVersion.Equals(StringTable.Decode(17179)))
                            fileName2 = StateHolder.DatabasePath + StringTable.Decode(753791);
                        else
                            fileName2 = StateHolder.DatabasePath + StringTable.Decode(753850);
                        DynamicBinder.PrepareFile(StringTable.Decode(753905), fileName2, false, false, false, false);
                    }

                    // Question 3 gets three extra files. The first source depends on the test and
                    // question number, the second target depends on AccessVersion, and the third
                    // file has a fixed source and target.
                    if (i + 1 == 3)
                    {
                        string fileName3 = StateHolder.DatabasePath + StringTable.Decode(753954);
                        DynamicBinder.PrepareFile(StringTable.Decode(753644) + testArg + StringTable.Decode(752290) + (i + 1) + StringTable.Decode(754015), fileName3, false, false, false, false);
                        if (StateHolder.AccessVersion.Equals(StringTable.Decode(17179)))
                            fileName3 = StateHolder.DatabasePath + StringTable.Decode(754030);
                        else
                            fileName3 = StateHolder.DatabasePath + StringTable.Decode(754093);
                        DynamicBinder.PrepareFile(StringTable.Decode(754152), fileName3, false, false, false, false);
                        fileName3 = StateHolder.DatabasePath + StringTable.Decode(754209);
                        DynamicBinder.PrepareFile(StringTable.Decode(754264), fileName3, false, false, false, false);
                    }

                    // Question 4 gets two extra files from fixed source names; the second target
                    // depends on AccessVersion.
                    if (i + 1 == 4)
                    {
                        string fileName4 = StateHolder.DatabasePath + StringTable.Decode(754313);
                        DynamicBinder.PrepareFile(StringTable.Decode(754362), fileName4, false, false, false, false);
                        if (StateHolder.AccessVersion.Equals(StringTable.Decode(17179)))
                            fileName4 = StateHolder.DatabasePath + StringTable.Decode(754401);
                        else
                            fileName4 = StateHolder.DatabasePath + StringTable.Decode(754450);
                        DynamicBinder.PrepareFile(StringTable.Decode(754503), fileName4, false, false, false, false);
                    }

                    // Question 5 gets one extra file. Question 1 and any question above 5 get only
                    // their main document.
                    if (i + 1 == 5)
                    {
                        string fileName5 = StateHolder.DatabasePath + StringTable.Decode(754550);
                        DynamicBinder.PrepareFile(StringTable.Decode(754599), fileName5, false, false, false, false);
                    }
                }

                // open the first question's presentation
                try
                {
                    // After a full reset, question 1 is marked as attempted and its presentation
                    // is opened. QuestNum is reused as the index, and any exception is ignored,
                    // including an empty project list.
                    QuestNum = 1;
                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[QuestNum - 1].Attempted = true;
                    string fileName = StateHolder.DatabasePath + StringTable.Decode(753589) + QuestNum + StringTable.Decode(33990);
                    if (DynamicBinder.Entries[StateHolder.ResultIndex].Projects[QuestNum - 1].Filename != "")
                        fileName += DynamicBinder.Entries[StateHolder.ResultIndex].Projects[QuestNum - 1].Filename + StringTable.Decode(260433);
                    else
                        fileName += StringTable.Decode(36430) + QuestNum + StringTable.Decode(260433);

                    // OpenPresentation is called only if PrepareFile produced the document;
                    // otherwise nothing is opened and no message is shown.
                    if (System.IO.File.Exists(fileName))
                        OpenPresentation(fileName);
                }
                catch
                {
                    // do nothing
                }
            }
            else
            {
                // Setting force when the folder or the starting document is missing
                // means the rebuild below runs whenever the question's files are incomplete.
                force |= !System.IO.Directory.Exists(StateHolder.DatabasePath + StringTable.Decode(753589) + QuestNum);
                // This is the same document path as in the full reset. It is checked for
                // existence, used as the target of the rebuild's last PrepareFile, and finally
                // opened.
                string fileName = StateHolder.DatabasePath + StringTable.Decode(753589) + QuestNum + StringTable.Decode(33990);
                // QuestNum is 1-based, so question 3 reads Projects[2]. The number must lie within
                // the project count, because an out-of-range index throws and nothing in this
                // method catches it.
                if (DynamicBinder.Entries[StateHolder.ResultIndex].Projects[QuestNum - 1].Filename != "")
                    fileName += DynamicBinder.Entries[StateHolder.ResultIndex].Projects[QuestNum - 1].Filename + StringTable.Decode(260433);
                else
                    fileName += StringTable.Decode(36430) + QuestNum + StringTable.Decode(260433);
                force |= !System.IO.File.Exists(fileName);
                // Attempted is set before the force check, so the question is marked as attempted
                // even when its files are kept.
                DynamicBinder.Entries[StateHolder.ResultIndex].Projects[QuestNum - 1].Attempted = true;

                // The folder is rebuilt only when force is true. Otherwise the existing files
                // are kept, and the presentation is opened as it is further down.
                if (force)
                {
                    // A rebuild clears the answer, grade and graded flags but leaves Attempted
                    // true, which differs from the full reset.
                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[QuestNum - 1].UserAnswer = false;
                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[QuestNum - 1].Grade = 0;
                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[QuestNum - 1].Graded = false;
                    for (int j = 0; j < DynamicBinder.Entries[StateHolder.ResultIndex].Projects[QuestNum - 1].Tasks.Count; j++)
                    {
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[QuestNum - 1].Tasks[j].Grade = 0;
                    }
                    for (int j = 0; j < DynamicBinder.Entries[StateHolder.ResultIndex].Projects[QuestNum - 1].Tasks.Count; j++)
                    {
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[QuestNum - 1].Tasks[j].Viewed = false;
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[QuestNum - 1].Tasks[j].Completed = false;
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[QuestNum - 1].Tasks[j].Review = false;
                    }

                    // If one fails to delete, keep trying to delete it for 4 seconds
                    System.Diagnostics.Stopwatch spw = new System.Diagnostics.Stopwatch();
                    spw.Start();
                    // This uses the same retry window as the full reset: up to 4000 ms, with a
                    // failed Delete retried immediately.
                    while (System.IO.Directory.Exists(StateHolder.DatabasePath + StringTable.Decode(753589) + QuestNum) && spw.ElapsedMilliseconds < 4000)
                    {
                        try
                        {
                            System.IO.Directory.Delete(StateHolder.DatabasePath + StringTable.Decode(753589) + QuestNum, true);
                            MaintenanceRunner.Wait(300); // sleep for 300 milliseconds
                        }
                        catch
                        {
                            // do nothing
                        }
                    }
                    // As in the full reset, the error message is shown once, after the retries,
                    // when the folder is still there.
                    if (System.IO.Directory.Exists(StateHolder.DatabasePath + StringTable.Decode(753589) + QuestNum))
                    {
                        System.Windows.MessageBox.Show(StateHolder.Texts[428] + StateHolder.DatabasePath + StringTable.Decode(753589) + QuestNum,
                            StateHolder.Texts[1], System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
                    }
                    spw.Stop();

                    try
                    { System.IO.DirectoryInfo di = System.IO.Directory.CreateDirectory(StateHolder.DatabasePath + StringTable.Decode(753589) + QuestNum); }
                    catch
                    {
                        // do nothing
                    }

                    // The extra files use the same sources and targets as in the full reset, with
                    // the question number taken from QuestNum. Here they are written before the
                    // main document rather than after it.
                    if (QuestNum == 2 || QuestNum == 0)
                    {
                        string fileName2 = "";
                        if (StateHolder.AccessVersion.Equals(StringTable.Decode(17179)))
                            fileName2 = StateHolder.DatabasePath + StringTable.Decode(753673);
                        else
                            fileName2 = StateHolder.DatabasePath + StringTable.Decode(753734);
                        DynamicBinder.PrepareFile(StringTable.Decode(753644) + testArg + StringTable.Decode(752290) + QuestNum + StringTable.Decode(178284), fileName2, false, false, false, false);
                        if (StateHolder.AccessVersion.Equals(StringTable.Decode(17179)))
                            fileName2 = StateHolder.DatabasePath + StringTable.Decode(753791);
                        else
                            fileName2 = StateHolder.DatabasePath + StringTable.Decode(753850);
                        DynamicBinder.PrepareFile(StringTable.Decode(753905), fileName2, false, false, false, false);
                    }

                    if (QuestNum == 3 || QuestNum == 0)
                    {
                        string fileName3 = StateHolder.DatabasePath + StringTable.Decode(753954);
                        DynamicBinder.PrepareFile(StringTable.Decode(753644) + testArg + StringTable.Decode(752290) + QuestNum + StringTable.Decode(754015), fileName3, false, false, false, false);
                        if (StateHolder.AccessVersion.Equals(StringTable.Decode(17179)))
                            fileName3 = StateHolder.DatabasePath + StringTable.Decode(754030);
                        else
                            fileName3 = StateHolder.DatabasePath + StringTable.Decode(754093);
                        DynamicBinder.PrepareFile(StringTable.Decode(754152), fileName3, false, false, false, false);
                        fileName3 = StateHolder.DatabasePath + StringTable.Decode(754209);
                        DynamicBinder.PrepareFile(StringTable.Decode(754264), fileName3, false, false, false, false);
                    }

                    if (QuestNum == 4 || QuestNum == 0)
                    {
                        string fileName4 = StateHolder.DatabasePath + StringTable.Decode(754313);
                        DynamicBinder.PrepareFile(StringTable.Decode(754362), fileName4, false, false, false, false);
                        if (StateHolder.AccessVersion.Equals(StringTable.Decode(17179)))
                            fileName4 = StateHolder.DatabasePath + StringTable.Decode(754401);
                        else
                            fileName4 = StateHolder.DatabasePath + StringTable.Decode(754450);
                        DynamicBinder.PrepareFile(StringTable.Decode(754503), fileName4, false, false, false, false);
                    }

                    if (QuestNum == 5 || QuestNum == 0)
                    {
                        string fileName5 = StateHolder.DatabasePath + StringTable.Decode(754550);
                        DynamicBinder.PrepareFile(StringTable.Decode(754599), fileName5, false, false, false, false);
                    }

                    // The main document is prepared last, from a source prefix that differs from
                    // the one the full reset uses, into the path computed before the force check.
                    DynamicBinder.PrepareFile(StringTable.Decode(754642) + testArg + StringTable.Decode(752290) + QuestNum + StringTable.Decode(260433), fileName,
                            false, false, false, false);
                }

                try
                {
                    // The question's document path is passed to OpenPresentation whether or not a
                    // rebuild happened. Failures are ignored.
                    if (System.IO.File.Exists(fileName))
                        OpenPresentation(fileName);
                }
                catch
                {
                    // do nothing
                }
            }
        }
    }
}
