/*
 * Gets a list of files ready for display and opens the first one. When the host is waiting, it
 * first blocks until the chosen entry is ready. It then makes sure a per-version local folder
 * exists. Each file is either copied from the source root, passed on unchanged, or extracted from
 * a pair of archive files into that folder. The resulting paths, gathered in controlFiles, decide
 * whether a chart or browser window, an external process, a result window or a server address is
 * opened. Document2's navigation buttons stay disabled until one of the branches gives them back.
 */
using System;
using System.Linq;
using System.IO;
using System.Diagnostics;
using System.Windows.Automation;
using System.Windows;
namespace Validation
{
    partial class ExamRunner
    {
        /// <summary>
        /// entryIndex selects the DynamicBinder entry whose IsReady flag is polled. startValue and
        /// endValue are used only when a ResultWindow is opened.
        /// </summary>
        public static void CopyFiles(string[] files, int entryIndex, double startValue=0, double endValue = -1, bool quiet=false)
        {
            // This early return comes before any button change, so a null or empty list, or a
            // finished run, leaves navigation exactly as it was.
            if (files == null || files.Length == 0 || StateHolder.CurrentState == Difficulty.RunState.Finished)
            {
                return;
            }
            // Navigation stays disabled while files are prepared; only the failure and fallback
            // paths below, and a list of which no file was prepared, enable it again.
            AppWindows.Document2.NextButton.IsEnabled = false;
            AppWindows.Document2.PreviousButton.IsEnabled = false;
            AppWindows.Document2.UpdateLayout();
            ProcessHelper.Initialize();
            // In waiting mode the loop polls every 50 ms. The wait ends only when the entry's
            // IsReady turns true, and the wait window is then closed.
            if (Difficulty.Current2 == Difficulty.HostModeKind.Waiting && !DynamicBinder.Entries[entryIndex].IsReady)
            {
                MaintenanceRunner.ShowProgress(StateHolder.Texts[101], false, -1);
                while (!DynamicBinder.Entries[entryIndex].IsReady)
                {
                    ProcessHelper.Initialize();
                    MaintenanceRunner.Wait(50);
                }
                MaintenanceRunner.CloseWaitWindow(true);
            }
            // The folder path ends with a separator so file names can be appended directly. For
            // example, root R and version V give "R\V\".
            string targetDir = StateHolder.LocalRootPath + Path.DirectorySeparatorChar + StateHolder.AccessVersion + Path.DirectorySeparatorChar;
            if (!Directory.Exists(targetDir))
            {
                try
                {
                    Directory.CreateDirectory(targetDir);
                }
                catch
                {
                    // If the folder cannot be created, navigation is restored and the warning
                    // names the folder. Nothing is copied or opened.
                    AppWindows.Document2.NextButton.IsEnabled = true;
                    AppWindows.Document2.PreviousButton.IsEnabled = true;
                    AppWindows.Document2.UpdateLayout();
                    MessageBoxResult result = MessageBox.Show(StateHolder.Texts[102] + " " + targetDir, StateHolder.Texts[103], MessageBoxButton.OK, MessageBoxImage.Warning);
                    return;
                }
            }
            int fileIndex = 0;
            // Each kept file grows this array by one. Its order follows files, and only element 0
            // decides how the result is shown below.
            string[] controlFiles = new string[] { };
            for (fileIndex=0;fileIndex<files.Length; fileIndex++)
            {
                // In Open2 mode each file is copied from SourceRootPath with overwrite. A failed
                // copy is swallowed, and the target path is recorded either way.
                if(Difficulty.Current2 == Difficulty.HostModeKind.Open2)
                {
                    try
                    {
                        File.Copy(StateHolder.SourceRootPath + Path.DirectorySeparatorChar + files[fileIndex], targetDir + Path.GetFileName(files[fileIndex]), true);
                    }
                    catch
                    {
                    }
                    string coppiedFileName = Path.GetFileName(files[fileIndex]);
                    string targetPath = targetDir + coppiedFileName;
                    Array.Resize(ref controlFiles, controlFiles.Length + 1);
                    controlFiles[controlFiles.Length - 1] = targetPath;
                }
                else
                {
                    // Files without this marker string are passed through under their original
                    // path when either open option is set, so no extraction happens for them.
                    if (!files[fileIndex].Contains(StringTable.Decode(1322288)))
                    {
                        if (RequestOptions.QuizOptions.OpenInApp || RequestOptions.QuizOptions.OpenExternally)
                        {
                            Array.Resize(ref controlFiles, controlFiles.Length + 1);
                            controlFiles[controlFiles.Length - 1] = files[fileIndex];
                            continue;
                        }
                    }
                    // The archive folder is the lower-cased first path segment, and the entry name
                    // puts it in front of the full path. For example, "Unit\a.txt" gives "unit"
                    // and "unit\Unit\a.txt".
                    string tempDir = files[fileIndex].Split(new char[] { Path.DirectorySeparatorChar })[0].ToLower();
                    string entryName = tempDir + Path.DirectorySeparatorChar + files[fileIndex];
                    // Both archive paths are built from the same folder and version. The reader is
                    // disposed at the end of each pass, including passes left with continue.
                    using (ArchiveReader reader = new ArchiveReader(
                        StateHolder.ArchiveRootPath + Path.DirectorySeparatorChar + tempDir + StringTable.Decode(16487) + StateHolder.AccessVersion + StringTable.Decode(315961),
                        StateHolder.ArchiveRootPath + Path.DirectorySeparatorChar + tempDir + StringTable.Decode(16487) + StateHolder.AccessVersion + StringTable.Decode(315968)))
                    {
                        Guid entryId = Guid.Empty;
                        // A file missing from its archive is reported and skipped, so it never
                        // reaches controlFiles.
                        if (!reader.TryFindEntry(entryName, ref entryId))
                        {
                            MessageBox.Show(StateHolder.Texts[186] + files[fileIndex], StateHolder.Texts[105], MessageBoxButton.OK, MessageBoxImage.Warning);
                            continue;
                        }
                        string fileName = Path.GetFileName(files[fileIndex]);
                        string targetPath = targetDir + fileName;
                        // For files containing the second marker, the first marker in the target
                        // name is replaced by ".gif".
                        if (files[fileIndex].Contains(StringTable.Decode(1322297)))
                        {
                            targetPath = targetDir + fileName.Replace(StringTable.Decode(1322288), ".gif");
                        }
                        int index;
                        // Under the Primary strategy, if any file in the list contains the second
                        // marker, every file without it is skipped. Only the marked files are then
                        // extracted. The scan repeats over the whole list for each file.
                        if (StateHolder.SyncStrategy == Difficulty.ActionCodes.Primary)
                        {
                            if (!files[fileIndex].Contains(StringTable.Decode(1322297))) {

                                bool isSharedLibraryExisted = false;
                                for (int i = 0; i < files.Length; i++)
                                {
                                    if (files[i].Contains(StringTable.Decode(1322297)))
                                    {
                                        isSharedLibraryExisted = true;
                                        break;
                                    }
                                }
                                if (isSharedLibraryExisted)
                                {
                                    continue;
                                }
                            }
                        }
                        // An existing target is deleted first and delete errors are ignored. The
                        // lock check below then decides whether extraction is attempted.
                        if (File.Exists(targetPath))
                        {
                            try
                            {
                                System.IO.File.Delete(targetPath);
                            }
                            catch
                            {
                            }
                        }
                        // Extraction runs only when the target is absent or not locked. A failed
                        // extraction shows a warning but does not stop the loop.
                        if (!File.Exists(targetPath) || !MaintenanceRunner.IsFileLocked(new System.IO.FileInfo(targetPath)))
                        {
                            if (!reader.ExtractEntry(entryName, entryId, targetPath))
                            {
                                MessageBox.Show(StateHolder.Texts[104] + files[fileIndex], StateHolder.Texts[105], MessageBoxButton.OK, MessageBoxImage.Warning);
                            }
                        }
                        // The target path is appended even when extraction was skipped or failed.
                        index = controlFiles.Length;
                        Array.Resize(ref controlFiles, index + 1);
                        controlFiles[index] = targetPath;
                    }
                }
            }



            if (controlFiles.Length != 0)
            {
                // When the first path has neither marker and OpenInApp is set, Chart mode opens a
                // ChartWindow and any other mode a BrowserWindow. The method then returns with the
                // buttons still disabled.
                if (!controlFiles[0].Contains(StringTable.Decode(1322288)) && !controlFiles[0].Contains(StringTable.Decode(316016)) && RequestOptions.QuizOptions.OpenInApp)
                {
                    if (StateHolder.CurrentMode == Difficulty.ActionCodes.Chart)
                    {
                        new ChartWindow(controlFiles[0], true)
                        {
                            Visibility = Visibility.Visible
                        }.Show();
                    }
                    else
                    {
                        new BrowserWindow(controlFiles[0], true)
                        {
                            Visibility = Visibility.Visible
                        }.Show();
                    }
                    AppWindows.Document2.Visibility = Visibility.Visible;
                    return;
                }
                else if (!controlFiles[0].Contains(StringTable.Decode(1322288)) && !controlFiles[0].Contains(StringTable.Decode(316016)) && RequestOptions.QuizOptions.OpenExternally)
                {

                    // The process is started from a string wrapped around the first path.
                    // Document2's Topmost is cleared so the information box is not hidden, then
                    // put back.
                    Process p = Process.Start(new ProcessStartInfo(StringTable.Decode(1322325) + controlFiles[0] + StringTable.Decode(1322390)));
                    bool wasTopmost = AppWindows.Document2.Topmost;
                    AppWindows.Document2.Topmost = false;
                    System.Windows.MessageBoxResult result = System.Windows.MessageBox.Show(AppWindows.Document2, StateHolder.Texts[964], StateHolder.Texts[1], System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Information);
                    AppWindows.Document2.Topmost = wasTopmost;
                    return;
                }
                else if ((StateHolder.ShowInlineViewer && controlFiles[0].Contains(StringTable.Decode(1322288))) || (StateHolder.ShowExternalViewer && controlFiles[0].Contains(StringTable.Decode(316016))))
                {
                    // The result window gets every collected path, not just the first, plus the
                    // caller's start and end values. Navigation stays disabled in this branch.
                    ResultWindow resultWindow = new ResultWindow(controlFiles, true);
                    resultWindow.StartValue = startValue;
                    resultWindow.EndValue = endValue;
                }
                else
                {
                    if (controlFiles[0].Contains(StringTable.Decode(316016)))
                    {

                        // The first file of the entry at ResultIndex, not entryIndex, is split on
                        // backslashes. Its first three segments are reversed and the version is
                        // appended. For example, "a\b\cM" with marker M becomes "c\b\a\V", which
                        // is then encoded, URI-escaped and opened at the server address.
                        string[] args = DynamicBinder.Entries[StateHolder.ResultIndex].Files[0].Split(new char[] { '\\' });

                        PathEncoder encoder = new PathEncoder(null);

                        string relativePath = args[2].Replace(StringTable.Decode(316016), "") + "\\" + args[1] + "\\" + args[0] + "\\" + StateHolder.AccessVersion;
                        string encodedPath = encoder.Encode(relativePath);

                        Process p = System.Diagnostics.Process.Start(new System.Uri(MaintenanceRunner.GetServerAddress(StringTable.Decode(1322413) + Uri.EscapeUriString(encodedPath))).ToString());
                    }
                    // In this fallback branch navigation is restored whether or not a server
                    // address was opened.
                    AppWindows.Document2.NextButton.IsEnabled = true;
                    AppWindows.Document2.PreviousButton.IsEnabled = true;
                    AppWindows.Document2.UpdateLayout();
                }
                // Document2 is made visible for every display mode except 3.
                if (DynamicBinder.Entries[StateHolder.ResultIndex].DisplayMode != 3)
                {
                    AppWindows.Document2.Visibility = Visibility.Visible;
                }
            }
            else
            {
                // Every file was skipped (e.g. missing from its archive): nothing will open, so
                // the navigation is given back here.
                AppWindows.Document2.NextButton.IsEnabled = true;
                AppWindows.Document2.PreviousButton.IsEnabled = true;
                AppWindows.Document2.UpdateLayout();
            }
        }
    }
}
