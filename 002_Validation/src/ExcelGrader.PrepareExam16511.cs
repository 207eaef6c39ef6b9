/*
 * Resets and prepares the working files for a PowerPoint exam before a candidate starts a project.
 * PrepareExam16511 first closes, through a shared PowerPoint instance, any open presentations that
 * belong to the exam's project folders. It then either rebuilds every project folder (project
 * number 0) or rebuilds only the requested project, when a reset is forced or its folder or file
 * is missing. Project and task flags in DynamicBinder.Entries at StateHolder.ResultIndex are
 * cleared together with the files. DynamicBinder.PrepareFile is called with a source name and a
 * target path for each file, and OpenPresentation then opens the first or the requested project
 * file.
 */
using System;
using System.Windows;
using System.Diagnostics;
using System.Windows.Controls;
using System.Runtime.CompilerServices;
using Forms = System.Windows.Forms;
using System.Data.OleDb;
using Microsoft.Office.Interop.Access;
using Word = Microsoft.Office.Interop.Word;
using Microsoft.Office.Interop.Excel;
using Excel = Microsoft.Office.Interop.Excel;
using Microsoft.Office.Interop.PowerPoint;
using PowerPoint = Microsoft.Office.Interop.PowerPoint;
using Microsoft.Office.Interop.Outlook;
using Outlook = Microsoft.Office.Interop.Outlook;
using System.Collections.Generic;
using System.IO;
using System.Windows.Automation;
namespace Validation
{
    internal partial class ExcelGrader
    {
        /// <summary>
        /// The three arguments arrive as objects and are read through ToString, so a null argument
        /// throws a NullReferenceException. A value that fails to parse leaves 0 or false. An
        /// unparsable projectId therefore gives projectNumber 0 and selects the full reset. The raw
        /// examId text, not the parsed number, is what goes into the source names passed to
        /// PrepareFile.
        /// </summary>
        public void PrepareExam16511(object examId, object projectId, object forceResetValue)
        {
            int examNumber = 0;
            int projectNumber = 0;
            bool forceReset = false;
            bool examParsed = int.TryParse(examId.ToString(), out examNumber);
            bool projectParsed = int.TryParse(projectId.ToString(), out projectNumber);
            bool.TryParse(forceResetValue.ToString(), out forceReset);
            // Maps each StateHolder.AccessVersion key to the names used to build version-specific
            // file paths. Entry 0 is also used to find an open presentation to close. The first
            // and fourth keys hold the same two names; the other two keys hold three.
            Dictionary<string, string[]> resourceMap = new Dictionary<string, string[]>();
            resourceMap.Add(StringTable.Decode(1986), new string[]
            {
                StringTable.Decode(273608),
                StringTable.Decode(38243)
            });
            resourceMap.Add(StringTable.Decode(36425), new string[]
            {
                StringTable.Decode(756256),
                StringTable.Decode(756273),
                StringTable.Decode(756288)
            });
            resourceMap.Add(StringTable.Decode(17179), new string[]
            {
                StringTable.Decode(756307),
                StringTable.Decode(756324),
                StringTable.Decode(756347)
            });
            resourceMap.Add(StringTable.Decode(720324), new string[]
            {
                StringTable.Decode(273608),
                StringTable.Decode(38243)
            });
            // ConnectPowerPoint fills the shared presentations and powerPointApp fields by
            // reference. When no running application was found, a new one is created from its
            // ProgID. The true argument makes GetTypeFromProgID throw rather than return null if
            // the ProgID is not registered.
            ConnectPowerPoint(ref presentations, ref powerPointApp);
            if (powerPointApp == null)
            {
                powerPointApp = (Microsoft.Office.Interop.PowerPoint.Application)Activator.CreateInstance(Type.GetTypeFromProgID(StringTable.Decode(753505), true));
            }
            // Alerts are turned off so that the Save and Close calls below run without dialogs.
            // They are turned back on after both closing passes.
            powerPointApp.DisplayAlerts = PpAlertLevel.ppAlertsNone;
            // For each project index i, any open presentation whose full name contains the project
            // marker followed by i + 1 is closed. Closing these first keeps PowerPoint from
            // holding files in the folders that are deleted later.
            for (int i = 0; i < DynamicBinder.Entries[StateHolder.ResultIndex].Projects.Count; i++)
            {
                if (presentations != null)
                {
                    if (presentations.Count > 0)
                    {
                        foreach (Microsoft.Office.Interop.PowerPoint.Presentation presentation in presentations)
                        {
                            if (presentation.FullName.Contains(StringTable.Decode(753550) + (i + 1).ToString()))
                            {
                                // Unsaved changes are saved before closing, so a candidate's edits
                                // are written to disk rather than discarded. The 300 ms wait gives
                                // PowerPoint time to release the file before the next one is
                                // handled.
                                if (presentation.Saved == Microsoft.Office.Core.MsoTriState.msoFalse)
                                {
                                    presentation.Save();
                                }
                                presentation.Close();
                                MaintenanceRunner.Wait(300);
                            }
                        }
                    }
                }
            }
            // Closes only the first open presentation whose name contains entry 0 for the current
            // Access version. Any failure, including a version key missing from resourceMap, is
            // swallowed so that preparation continues.
            try
            {
                if (presentations != null)
                {
                    if (presentations.Count > 0)
                    {
                        foreach (Microsoft.Office.Interop.PowerPoint.Presentation presentation2 in presentations)
                        {
                            if (presentation2.FullName.Contains(resourceMap[(StateHolder.AccessVersion)][0]))
                            {
                                presentation2.Close();
                                break;
                            }
                        }
                    }
                }
            } catch { }
            try
            {
                powerPointApp.DisplayAlerts = PpAlertLevel.ppAlertsAll;
            } catch { }
            // Project number 0 means the whole exam is reset. Every project is cleared and
            // rebuilt, and project 1 is then opened.
            if (projectNumber == 0 && DynamicBinder.Entries[StateHolder.ResultIndex].Projects != null)
            {
                for (int i = 0; i < DynamicBinder.Entries[StateHolder.ResultIndex].Projects.Count; i++)
                {
                    // Clears the project's score and progress flags, then each task's grade and
                    // view, completion and review flags. Together these return the entry to an
                    // unstarted state.
                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[i].Grade = 0;
                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[i].UserAnswer = false;
                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[i].Attempted = false;
                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[i].Graded = false;
                    for (int j = 0; j < DynamicBinder.Entries[StateHolder.ResultIndex].Projects[i].Tasks.Count; j++)
                    {
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[i].Tasks[j].Grade = 0;
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[i].Tasks[j].Viewed = false;
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[i].Tasks[j].Completed = false;
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[i].Tasks[j].Review = false;
                    }
                    // Retries deleting the project folder for up to 4 seconds. A locked file makes
                    // Directory.Delete throw, and the swallowed exception lets the loop try again.
                    // After a delete call returns, the loop waits 300 ms before checking again
                    // whether the folder still exists.
                    Stopwatch stopwatch = new Stopwatch();
                    stopwatch.Start();
                    while (Directory.Exists(StateHolder.DatabasePath + StringTable.Decode(753589) + (i + 1).ToString()) && stopwatch.ElapsedMilliseconds < 4 * 1000)
                    {
                        try { Directory.Delete(StateHolder.DatabasePath + StringTable.Decode(753589) + (i + 1).ToString(), true); MaintenanceRunner.Wait(300); }
                        catch { }
                    }
                    stopwatch.Stop();
                    // When the folder still exists after the retries, the user sees text 428
                    // followed by the folder path, with text 1 as the caption. Preparation still
                    // continues afterwards.
                    if (Directory.Exists(StateHolder.DatabasePath + StringTable.Decode(753589) + (i + 1).ToString()))
                    {
                        System.Windows.MessageBox.Show(StateHolder.Texts[428] + StateHolder.DatabasePath + StringTable.Decode(753589) + (i + 1).ToString(), StateHolder.Texts[1], System.Windows.MessageBoxButton.OK, MessageBoxImage.Hand);
                    }
                    // The folder is recreated empty. Any failure here is ignored, and the later
                    // PrepareFile call then has to deal with a missing folder.
                    try
                    {
                        Directory.CreateDirectory(StateHolder.DatabasePath + StringTable.Decode(753589) + (i + 1).ToString());
                    } catch { }
                    // Builds the target path from the project folder, a separator, and either the
                    // project's Filename or a default name numbered i + 1, plus the extension. For
                    // example, with i = 1 and an empty Filename, both the folder marker and the
                    // default name end in 2.
                    string pathfile = StateHolder.DatabasePath + StringTable.Decode(753589) + (i + 1).ToString() + StringTable.Decode(33990);
                    if (DynamicBinder.Entries[StateHolder.ResultIndex].Projects[i].Filename != "") { pathfile += DynamicBinder.Entries[StateHolder.ResultIndex].Projects[i].Filename + StringTable.Decode(260433); } else { pathfile += StringTable.Decode(36430) + (i + 1).ToString() + StringTable.Decode(260433); }
                    // The source name is composed from examId and the one-based project number, so
                    // exam and project pick distinct resources.
                    DynamicBinder.PrepareFile(StringTable.Decode(753644) + examId + StringTable.Decode(752290) + (i + 1) + StringTable.Decode(260433), pathfile, false, false, false, false);
                    // Projects 5, 6, 1 and 3 each need extra files placed directly under
                    // StateHolder.DatabasePath. Project 6 gets three files whose names depend on
                    // StateHolder.AccessVersion through resourceMap.
                    if (i + 1 == 5)
                    {
                        string pathfiledoc = "";
                        pathfiledoc += StateHolder.DatabasePath + StringTable.Decode(756380);
                        DynamicBinder.PrepareFile(StringTable.Decode(753644) + examId + StringTable.Decode(752290) + (i + 1) + StringTable.Decode(178284), pathfiledoc, false, false, false, false);
                    }
                    if (i + 1 == 6)
                    {
                        string pathfile2 = StateHolder.DatabasePath + StringTable.Decode(756431) + resourceMap[(StateHolder.AccessVersion)][0] + StringTable.Decode(260433);
                        DynamicBinder.PrepareFile(StringTable.Decode(753644) + examId + StringTable.Decode(752290) + (i + 1) + StringTable.Decode(756470), pathfile2, false, false, false, false);
                        pathfile2 = StateHolder.DatabasePath + StringTable.Decode(145648) + resourceMap[(StateHolder.AccessVersion)][1] + StringTable.Decode(756483);
                        DynamicBinder.PrepareFile(StringTable.Decode(756492), pathfile2, false, false, false, false);
                        pathfile2 = StateHolder.DatabasePath + StringTable.Decode(145648) + resourceMap[(StateHolder.AccessVersion)][2] + StringTable.Decode(229462);
                        DynamicBinder.PrepareFile(StringTable.Decode(756537), pathfile2, false, false, false, false);
                    }
                    if (i + 1 == 1)
                    {
                        string pathfilelnk = StateHolder.DatabasePath + StringTable.Decode(756586);
                        DynamicBinder.PrepareFile(StringTable.Decode(756641), pathfilelnk, false, false, false, false);
                    }
                    if (i + 1 == 3)
                    {
                        string pathfileurl = StateHolder.DatabasePath + StringTable.Decode(756690);
                        DynamicBinder.PrepareFile(StringTable.Decode(756735), pathfileurl, false, false, false, false);
                    }
                }
                // After all folders are rebuilt, projectNumber is set to 1 so that project 1 is
                // marked attempted and its file is opened if it exists. The catch covers failures
                // such as an empty Projects list, where index 0 does not exist.
                try
                {
                    projectNumber = 1;
                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Attempted = true;
                    string path = StateHolder.DatabasePath + StringTable.Decode(753589) + projectNumber.ToString() + StringTable.Decode(33990);
                    if (DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Filename != "") { path += DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Filename + StringTable.Decode(260433); } else { path += StringTable.Decode(36430) + projectNumber.ToString() + StringTable.Decode(260433); }
                    if (File.Exists(path))
                    {
                        OpenPresentation(path);
                    }
                }
                catch { }
            }
            else
            {
                // A reset also happens when it was not requested but the project folder is
                // missing. For example, forceReset false with no folder for project 4 becomes true
                // here.
                forceReset |= !Directory.Exists(StateHolder.DatabasePath + StringTable.Decode(753589) + projectNumber.ToString());
                string projectPath = StateHolder.DatabasePath + StringTable.Decode(753589) + projectNumber.ToString() + StringTable.Decode(33990);
                if (DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Filename != "") { projectPath += DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Filename + StringTable.Decode(260433); } else { projectPath += StringTable.Decode(36430) + projectNumber.ToString() + StringTable.Decode(260433); }
                // A missing project file forces a reset as well, even if the folder exists.
                // Without a reset, the existing file is kept and reopened with the candidate's
                // earlier work.
                forceReset |= !File.Exists(projectPath);
                // Attempted is set before the reset check, so it is true on both paths. The reset
                // below never clears it, unlike the full reset.
                DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Attempted = true;
                if (forceReset)
                {
                    // The project's answer, grade and graded flag are cleared. Task grades and
                    // task flags are then cleared in two separate loops, with the same result as
                    // the single loop in the full reset.
                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].UserAnswer = false;
                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Grade = 0;
                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Graded = false;
                    for (int j = 0; j < DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks.Count; j++)
                    {
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[j].Grade = 0;
                    }
                    for (int j = 0; j < DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks.Count; j++)
                    {
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[j].Viewed = false;
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[j].Completed = false;
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[j].Review = false;
                    }
                    // Same 4-second delete retry as in the full reset, using the one-based project
                    // number directly.
                    Stopwatch stopwatch = new Stopwatch();
                    stopwatch.Start();
                    while (Directory.Exists(StateHolder.DatabasePath + StringTable.Decode(753589) + projectNumber.ToString()) && stopwatch.ElapsedMilliseconds < 4 * 1000)
                    {
                        try { Directory.Delete(StateHolder.DatabasePath + StringTable.Decode(753589) + projectNumber.ToString(), true); MaintenanceRunner.Wait(300); }
                        catch { }
                    }
                    // As in the full reset, the warning is shown once after the retries, when the
                    // folder is still locked after 4 seconds.
                    if (Directory.Exists(StateHolder.DatabasePath + StringTable.Decode(753589) + projectNumber.ToString()))
                    {
                        System.Windows.MessageBox.Show(StateHolder.Texts[428] + StateHolder.DatabasePath + StringTable.Decode(753589) + projectNumber.ToString(), StateHolder.Texts[1], System.Windows.MessageBoxButton.OK, MessageBoxImage.Hand);
                    }
                    stopwatch.Stop();
                    try
                    {
                        Directory.CreateDirectory(StateHolder.DatabasePath + StringTable.Decode(753589) + projectNumber.ToString());
                    }
                    catch { }
                    // Places the same extra files as the full reset, chosen by the requested
                    // project number.
                    if (projectNumber == 5 || projectNumber == 0)
                    {
                        string pathfiledoc = "";
                        pathfiledoc += StateHolder.DatabasePath + StringTable.Decode(756380);
                        DynamicBinder.PrepareFile(StringTable.Decode(753644) + examId + StringTable.Decode(752290) + projectNumber + StringTable.Decode(178284), pathfiledoc, false, false, false, false);
                    }
                    if (projectNumber == 6 || projectNumber == 0)
                    {
                        string pathfile2 = StateHolder.DatabasePath + StringTable.Decode(756431) + resourceMap[(StateHolder.AccessVersion)][0] + StringTable.Decode(260433);
                        DynamicBinder.PrepareFile(StringTable.Decode(753644) + examId + StringTable.Decode(752290) + projectNumber + StringTable.Decode(756470), pathfile2, false, false, false, false);
                        pathfile2 = StateHolder.DatabasePath + StringTable.Decode(145648) + resourceMap[(StateHolder.AccessVersion)][1] + StringTable.Decode(756483);
                        DynamicBinder.PrepareFile(StringTable.Decode(756492), pathfile2, false, false, false, false);
                        pathfile2 = StateHolder.DatabasePath + StringTable.Decode(145648) + resourceMap[(StateHolder.AccessVersion)][2] + StringTable.Decode(229462);
                        DynamicBinder.PrepareFile(StringTable.Decode(756537), pathfile2, false, false, false, false);
                    }
                    if (projectNumber == 1 || projectNumber == 0)
                    {
                        string pathfilelnk = StateHolder.DatabasePath + StringTable.Decode(756586);
                        DynamicBinder.PrepareFile(StringTable.Decode(756641), pathfilelnk, false, false, false, false);
                    }
                    if (projectNumber == 3 || projectNumber == 0)
                    {
                        string pathfileurl = StateHolder.DatabasePath + StringTable.Decode(756690);
                        DynamicBinder.PrepareFile(StringTable.Decode(756735), pathfileurl, false, false, false, false);
                    }
                    // The main project file is placed last, after its folder is recreated. Its
                    // source name starts from a different string table entry than the one used in
                    // the full reset.
                    DynamicBinder.PrepareFile(StringTable.Decode(754642) + examId + StringTable.Decode(752290) + projectNumber + StringTable.Decode(260433), projectPath, false, false, false, false);
                }
                // Opens the project file whether it was just rebuilt or kept from before. Errors
                // from opening are swallowed, so a missing or unreadable file leaves PowerPoint
                // without an open project.
                try
                {
                    if (File.Exists(projectPath))
                    {
                        OpenPresentation(projectPath);
                    }
                } catch { }
            }
        }
    }
}
