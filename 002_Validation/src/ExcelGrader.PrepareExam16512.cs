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
        /// Prepares the exam's work folders and opens a task file. _Project picks the resource set,
        /// _Versions picks the task (0 means reset every task), and _DatabaseOn forces a reset of
        /// the chosen task. Text that fails to parse falls back to 0 or false, so a bad _Versions
        /// behaves like a full reset.
        /// </summary>
        public void PrepareExam16512(Object _Project, Object _Versions, Object _DatabaseOn)
        {
            int _ProjectInt = 0;
            int _VersionsInt = 0;
            Boolean _DatabaseOpen = false;

            Int32.TryParse(_Project.ToString(), out _ProjectInt);
            Int32.TryParse(_Versions.ToString(), out _VersionsInt);
            Boolean.TryParse(_DatabaseOn.ToString(), out _DatabaseOpen);

            AttachAccess(ref AccessApplication);

            Stopwatch stopWatch = new Stopwatch();
            stopWatch.Start();
            // Each pass quits the attached Access, saving all, then attaches again so a second
            // running instance is closed too. Quit failures are swallowed and retried until five
            // seconds pass, so this never blocks longer than that.
            while (AccessApplication != null && stopWatch.ElapsedMilliseconds < 5000)
            {
                try
                {
                    AccessApplication.Quit(Microsoft.Office.Interop.Access.AcQuitOption.acQuitSaveAll);
                    AccessApplication = null;
                    AttachAccess(ref AccessApplication);
                }
                catch { }
            }

            // Any instance still alive after the quit loop is ended at process level, so a fresh
            // instance starts with no leftover locks on the work folders.
            bool ba = MaintenanceRunner.CloseProcess(StringTable.Decode(114134));
            AccessApplication = (Microsoft.Office.Interop.Access.Application)Activator.CreateInstance(Type.GetTypeFromProgID(StringTable.Decode(227817), true));

            // A full reset is skipped when the entry has no project list. The else branch then
            // indexes Projects[_VersionsInt - 1], and with _VersionsInt at 0 that is index -1.
            if (_VersionsInt == 0 && DynamicBinder.Entries[StateHolder.ResultIndex].Projects != null)
            {
                int ai = 0;
                // Every task is cleared and its folder rebuilt. Folder numbers are one-based, so
                // index ai maps to folder ai + 1.
                while (ai < DynamicBinder.Entries[StateHolder.ResultIndex].Projects.Count)
                {
                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[ai].Grade = 0;
                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[ai].UserAnswer = false;
                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[ai].Attempted = false;
                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[ai].Graded = false;
                    int aj = 0;
                    while (aj < DynamicBinder.Entries[StateHolder.ResultIndex].Projects[ai].Tasks.Count)
                    {
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[ai].Tasks[aj].Grade = 0;
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[ai].Tasks[aj].Viewed = false;
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[ai].Tasks[aj].Completed = false;
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[ai].Tasks[aj].Review = false;
                        aj = aj + 1;
                    }

                    Stopwatch stopWatch2 = new Stopwatch();
                    stopWatch2.Start();
                    // Deletion is retried because files can stay locked for a moment after Access
                    // exits. The loop stops once the folder is gone or four seconds pass, with a
                    // 300 ms pause after each delete.
                    while (Directory.Exists(StateHolder.DatabasePath + StringTable.Decode(732088) + (ai + 1)) && stopWatch2.ElapsedMilliseconds < 4000)
                    {
                        try
                        {
                            Directory.Delete(StateHolder.DatabasePath + StringTable.Decode(732088) + (ai + 1), true);
                            MaintenanceRunner.Wait(300);
                        }
                        catch { }
                    }
                    stopWatch2.Stop();
                    // The folder is still there after the retries. The user is told which path
                    // failed, and preparation carries on over the old contents.
                    if (Directory.Exists(StateHolder.DatabasePath + StringTable.Decode(732088) + (ai + 1)))
                    {
                        MessageBoxResult result = MessageBox.Show(StateHolder.Texts[428] + StateHolder.DatabasePath + StringTable.Decode(732088) + (ai + 1), StateHolder.Texts[1], MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                    try
                    {
                        // This runs even when the delete failed. CreateDirectory does nothing for
                        // an existing folder, and any exception is swallowed.
                        DirectoryInfo di = Directory.CreateDirectory(StateHolder.DatabasePath + StringTable.Decode(732088) + (ai + 1));
                    } catch { }

                    string pp = StateHolder.DatabasePath + StringTable.Decode(732088) + (ai + 1) + StringTable.Decode(33990);
                    // An empty Filename falls back to a generated name that ends in the task
                    // number, such as the name for task 3 when Filename is blank.
                    if (DynamicBinder.Entries[StateHolder.ResultIndex].Projects[ai].Filename != "")
                    {
                        pp = pp + DynamicBinder.Entries[StateHolder.ResultIndex].Projects[ai].Filename + StringTable.Decode(115531);
                    }
                    else
                    {
                        pp = pp + StringTable.Decode(36430) + (ai + 1) + StringTable.Decode(115531);
                    }

                    // Resource names combine the project value and the one-based task number, so
                    // the extracted file matches the chosen project.
                    DynamicBinder.PrepareFile(StringTable.Decode(754671) + _Project.ToString() + StringTable.Decode(752290) + (ai + 1) + StringTable.Decode(115531), pp, false, false, false, false);

                    // Only task 3 gets the Access database. Which copy is extracted depends on
                    // StateHolder.AccessVersion, and a version matching neither value gets no
                    // database.
                    if (ai + 1 == 3)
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

                    // Task 2 needs an extra resource extracted beside the task folders.
                    if (ai + 1 == 2)
                    {
                        bool aq = DynamicBinder.PrepareFile(StringTable.Decode(756943), StateHolder.DatabasePath + StringTable.Decode(756980), false, false, false, false);
                    }
                    ai = ai + 1;
                }
                try
                {
                    // After a full reset the first task is marked attempted and opened.
                    // _VersionsInt is reused here as task number 1.
                    _VersionsInt = 1;
                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[_VersionsInt - 1].Attempted = true;
                    string an = StateHolder.DatabasePath + StringTable.Decode(732088);
                    an = an + _VersionsInt.ToString();
                    an = an + StringTable.Decode(33990);

                    if (DynamicBinder.Entries[StateHolder.ResultIndex].Projects[_VersionsInt - 1].Filename != "")
                    {
                        an = an + DynamicBinder.Entries[StateHolder.ResultIndex].Projects[_VersionsInt - 1].Filename;
                        an = an + StringTable.Decode(115531);
                    }
                    else
                    {
                        an = an + StringTable.Decode(36430);
                        an = an + _VersionsInt.ToString();
                        an = an + StringTable.Decode(115531);
                    }
                     // The file is only launched if extraction produced it. Launch errors are
                     // swallowed.
                     if (File.Exists(an))
                     {
                         OpenDatabase(an, "");
                     }
                }
                catch { }
            }
            else
            {
                string ao = StateHolder.DatabasePath + StringTable.Decode(732088);
                ao = ao + _VersionsInt.ToString();
                ao = ao + StringTable.Decode(33990);

                if (DynamicBinder.Entries[StateHolder.ResultIndex].Projects[_VersionsInt - 1].Filename != "")
                {
                    ao = ao + DynamicBinder.Entries[StateHolder.ResultIndex].Projects[_VersionsInt - 1].Filename;
                    ao = ao + StringTable.Decode(115531);
                }
                else
                {
                    ao = ao + StringTable.Decode(36430);
                    ao = ao + _VersionsInt.ToString();
                    ao = ao + StringTable.Decode(115531);
                }
                // A reset is forced when the task's folder or file is missing, so the file always
                // exists before launch unless extraction fails.
                _DatabaseOpen = _DatabaseOpen || (!Directory.Exists(StateHolder.DatabasePath + StringTable.Decode(732088) + _VersionsInt.ToString())) || !File.Exists(ao);
                // The chosen task is marked attempted whether or not it is reset.
                DynamicBinder.Entries[StateHolder.ResultIndex].Projects[_VersionsInt - 1].Attempted = true;
                if (_DatabaseOpen)
                {
                    // This is a single-task reset: UserAnswer, Grade and Graded are cleared on
                    // this project only.
                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[_VersionsInt - 1].UserAnswer = false;
                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[_VersionsInt - 1].Grade = 0;
                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[_VersionsInt - 1].Graded = false;
                    int ap = 0;
                    while (ap < DynamicBinder.Entries[StateHolder.ResultIndex].Projects[_VersionsInt - 1].Tasks.Count)
                    {
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[_VersionsInt - 1].Tasks[ap].Grade = 0;
                        ap = ap + 1;
                    }
                    int aq = 0;
                    while (aq < DynamicBinder.Entries[StateHolder.ResultIndex].Projects[_VersionsInt - 1].Tasks.Count)
                    {
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[_VersionsInt - 1].Tasks[aq].Viewed = false;
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[_VersionsInt - 1].Tasks[aq].Completed = false;
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[_VersionsInt - 1].Tasks[aq].Review = false;
                        aq = aq + 1;
                    }

                    // This uses the same bounded retry as the full reset: four seconds, with a 300
                    // ms pause after each delete.
                    Stopwatch stopWatch3 = new Stopwatch();
                    stopWatch3.Start();
                    while (Directory.Exists(StateHolder.DatabasePath + StringTable.Decode(732088) + _VersionsInt.ToString()) && stopWatch3.ElapsedMilliseconds < 4000)
                    {
                        try
                        {
                            Directory.Delete(StateHolder.DatabasePath + StringTable.Decode(732088) + _VersionsInt.ToString(), true);
                            MaintenanceRunner.Wait(300);
                        }
                        catch { }
                    }
                    stopWatch3.Stop();
                    if (Directory.Exists(StateHolder.DatabasePath + StringTable.Decode(732088) + _VersionsInt.ToString()))
                    {
                        MessageBoxResult result = MessageBox.Show(StateHolder.Texts[428] + StateHolder.DatabasePath + StringTable.Decode(732088) + _VersionsInt.ToString(), StateHolder.Texts[1], MessageBoxButton.OK, MessageBoxImage.Error);
                    }

                    try
                    {
                        DirectoryInfo di = Directory.CreateDirectory(StateHolder.DatabasePath + StringTable.Decode(732088) + _VersionsInt.ToString());
                    } catch { }

                    // The == 0 checks cannot match here, since 0 only reaches this branch when
                    // Projects is null and the earlier index has already failed. In practice only
                    // task 3 gets the database.
                    if (_VersionsInt == 3 || _VersionsInt == 0)
                    {
                        if (StateHolder.AccessVersion == StringTable.Decode(36425))
                        {
                            bool ar = DynamicBinder.PrepareFile(StringTable.Decode(756774), StateHolder.DatabasePath + StringTable.Decode(756823), false, false, false, false);
                        }
                        else if (StateHolder.AccessVersion == StringTable.Decode(17179))
                        {
                            bool at = DynamicBinder.PrepareFile(StringTable.Decode(756774), StateHolder.DatabasePath + StringTable.Decode(756884), false, false, false, false);
                        }
                    }

                    // Same as above: in practice only task 2 gets its extra resource.
                    if (_VersionsInt == 2 || _VersionsInt == 0)
                    {
                        bool au = DynamicBinder.PrepareFile(StringTable.Decode(756943), StateHolder.DatabasePath + StringTable.Decode(756980), false, false, false, false);
                    }
                    // The task file is extracted last, after its folder and its extra resources
                    // are in place.
                    bool av = DynamicBinder.PrepareFile(StringTable.Decode(754671) + _Project.ToString() + StringTable.Decode(752290) + _VersionsInt + StringTable.Decode(115531), ao, false, false, false, false);
                }

                try
                {
                    // If _DatabaseOpen was false and the file existed, the file is opened as it
                    // is, keeping the user's earlier work.
                    if (File.Exists(ao))
                    {
                        OpenDatabase(ao, "");
                    }
                }
                catch { }
            }

        }

    }
}
