/*
 * Runs the start action: a fixed sequence of confirmation prompts, cache and COM cleanup, file
 * checks and set-up steps, then it opens the test host and brings the application that matches the
 * model text to the front. Any prompt answered No, or an unparsable delay, ends the handler early,
 * and each of these early exits turns ActionButton back on. Progress across runs is kept in fields
 * such as savedRevision, openedRevision, printJobsRun and licenseChecked, and in static holders
 * like StateHolder, ProgressCalculator and TestHost.Instance, which this handler resets or
 * creates. A local stopwatch times each phase and writes the result to the console.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
namespace Validation
{
	public partial class MainWindow
	{
		public void cmdCodeBefore_Click(object sender, RoutedEventArgs e)
        {            
            // The difficulty is set before any prompt, so it changes even when the start is
            // cancelled right after.
            StateHolder.CurrentDifficulty = Difficulty.Level.Normal;

            // The first confirmation appears only in mode 0 with ModeCheckBox checked,
            // SecondaryCheckBox not checked and a positive savedRevision. ActionButton is not
            // disabled yet here, so setting it to enabled only keeps it on.
            if (currentProject.Mode == 0 && ModeCheckBox.IsChecked==true && SecondaryCheckBox.IsChecked != true && savedRevision>0)
            {
                if (MessageBox.Show(StringTable.Decode(1619771), StringTable.Decode(1619816), MessageBoxButton.YesNo, MessageBoxImage.Exclamation, MessageBoxResult.No) == MessageBoxResult.No)
                {
                    ActionButton.IsEnabled = true;
                    return;
                }
            }

            // The stopwatch is restarted after each logged phase, so each console line shows the
            // milliseconds of that phase alone, not a running total.
            System.Diagnostics.Stopwatch watch = new System.Diagnostics.Stopwatch();
            watch.Start();

            // Both cache folders under LocalRootPath are deleted recursively. A failure such as a
            // locked file is swallowed, so it never stops the start.
            string[] cache_folders = { StateHolder.LocalRootPath+StringTable.Decode(1333595), StateHolder.LocalRootPath + StringTable.Decode(255883) };
            foreach (string folder in cache_folders)
            {
                if (Directory.Exists(folder))
                {
                    try
                    {
                        Directory.Delete(folder, true);
                    }
                    catch { }
                }
            }

            // The tracker is queried only when a revision was opened by an earlier run, because
            // openedRevision is set further down.
            if (openedRevision != 0)
            {
                int GetTimeElapsed2 = TimeTracker.GetTimeElapsed(0, true);
            }

            bool csap_or_pcb_done = false;
            // From here the button stays disabled until one of the early returns or the final line
            // turns it back on.
            ActionButton.IsEnabled = false;
            int iFileType = GetFileType();

            Console.WriteLine(StringTable.Decode(1619857) + watch.ElapsedMilliseconds.ToString());
            watch.Restart();

            // This block runs under the same mode and checkbox conditions as the first prompt,
            // except that it does not depend on savedRevision.
            if (ModeCheckBox.IsChecked == true && currentProject.Mode == 0 && SecondaryCheckBox.IsChecked != true)
            {
                bool error_in_this_step = MaintenanceRunner.CloseProcess(StringTable.Decode(713874));
                bool no_folder = MaintenanceRunner.CloseProcess(StringTable.Decode(1619912));
                // A path that does not exist is replaced by a fixed text, and all the file checks
                // in the else branch are skipped.
                if (!Directory.Exists(PathTextBox.Text))
                {
                    PathTextBox.Text = StringTable.Decode(1619931);
                }
                else
                {
                    // The file name is built as path, separator text, revision number and suffix.
                    // The same pattern is used for savedRevision below and for the move target.
                    if (File.Exists(PathTextBox.Text + StringTable.Decode(33990) + RevisionCode.ToString() + StringTable.Decode(1322288)))
                    {
                        if (MessageBox.Show(StringTable.Decode(1619972) + RevisionCode.ToString() + StringTable.Decode(1620069), StringTable.Decode(1619816), MessageBoxButton.YesNo, MessageBoxImage.Exclamation, MessageBoxResult.No) == MessageBoxResult.No)
                        {
                            ActionButton.IsEnabled = true;
                            return;
                        }
                    }

                    // Recovery is considered only when an earlier revision was saved, it differs
                    // from the current one, and the first binder entry has Variant 0.
                    if ((savedRevision > 0) && (savedRevision != RevisionCode) && DynamicBinder.Entries[0].Variant == 0)
                    {
                        if (!File.Exists(PathTextBox.Text + StringTable.Decode(33990) + savedRevision.ToString() + StringTable.Decode(1322288)))
                        {
                            string[] xml_files = Directory.GetFiles(PathTextBox.Text);
                            // The start value acts as a lower bound. Only files created after it,
                            // whose path contains the marker text, can be picked, and the loop
                            // keeps the one with the latest creation time. If nothing matches,
                            // newestXmlFile stays empty and no prompt is shown.
                            DateTime newest = new DateTime(2000, 1, 1, 1, 1, 1);
                            string newestXmlFile = "";
                            for (int index = 0; index < xml_files.Length; index++) { if (File.GetCreationTime(xml_files[index]) > newest) { if (xml_files[index].Contains(StringTable.Decode(1620116))) { newest = File.GetCreationTime(xml_files[index]); newestXmlFile = xml_files[index]; } } }

                            if (newestXmlFile != "")
                            { 
                                // The size is divided by 1024 once, and again if the result is
                                // 1024 or more, with a different suffix for each case. For
                                // example, 3145728 becomes 3072 after the first division, is 1024
                                // or more, and becomes 3 after the second.
                                float file_size = MaintenanceRunner.GetFileSize(newestXmlFile) / 1024.0f;
                                string reformatted_file_size = "";
                                if (file_size >= 1024.0d)
                                {
                                    file_size = file_size / 1024.0f;
                                    reformatted_file_size = String.Format(StringTable.Decode(1354212), file_size) + StringTable.Decode(1620125);
                                }
                                else
                                {
                                    reformatted_file_size = String.Format(StringTable.Decode(1354212), file_size) + StringTable.Decode(1620130);
                                }

                                if (MessageBox.Show(StringTable.Decode(1620135) + savedRevision.ToString() + StringTable.Decode(1620256) + newestXmlFile + StringTable.Decode(1620283) + savedRevision.ToString() + StringTable.Decode(1620449) + reformatted_file_size + StringTable.Decode(16030), StringTable.Decode(1619816), MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                                {
                                    // The newest matching file is renamed to the expected name for
                                    // savedRevision only if the user answers Yes.
                                    File.Move(newestXmlFile, PathTextBox.Text + StringTable.Decode(33990) + savedRevision.ToString() + StringTable.Decode(1322288));
                                }
                            }

                            // savedRevision is cleared whenever its file was missing, whether or
                            // not a file was moved, so the recovery offer is not repeated on the
                            // next start.
                            savedRevision = 0;
                        }
                    }
                }

                Console.WriteLine(StringTable.Decode(1620500) + watch.ElapsedMilliseconds.ToString());
                watch.Restart();
            }

            // The three COM references are dropped in this order: the object, then the document,
            // then the application. Each field is set to null even if its release or close throws,
            // so later code sees null either way.
            try
            {
                if (ProgressCalculator.ComObject != null)
                    TestHost.Instance.ReleaseObject(ProgressCalculator.ComObject);
            }
            catch { }
            ProgressCalculator.ComObject = null;
           
            try
            { 
                if (ProgressCalculator.OpenDocument != null)
                    ProgressCalculator.OpenDocument.Close();
            }
            catch { }
            ProgressCalculator.OpenDocument = null;
            
            try
            { 
                if (ProgressCalculator.ComApplication != null)
                    TestHost.Instance.ReleaseObject(ProgressCalculator.ComApplication);
            }
            catch { }
            ProgressCalculator.ComApplication = null;

            Console.WriteLine(StringTable.Decode(1620553) + watch.ElapsedMilliseconds.ToString());
            watch.Restart();

            // openedRevision is updated before the remaining early returns, so a start cancelled
            // after this point still counts as opened on the next run.
            openedRevision = RevisionCode;
            if (InteractionCheckBox.IsChecked == true)
            {
                if (!csap_or_pcb_done)
                {
                    // With InteractionCheckBox on, file type 0 is used and the delay is parsed
                    // from text; non-numeric text ends the start with the button enabled again.
                    // Otherwise an interaction opens only for a positive file type.
                    int delay;
                    if (!int.TryParse(DelayTextBox.Text, out delay))
                    {
                        ActionButton.IsEnabled = true;
                        return;
                    }
                    Open_in_CSAP_Interaction(0, delay);
                    csap_or_pcb_done = true;
                }
            }
            else
            {
                // The file type is read again here, and the host opens only for a positive value.
                iFileType = GetFileType();
                if (iFileType > 0)
                {
                    Open_in_CSAP_Interaction(iFileType, (int)DelayNumeric.Value);
                    csap_or_pcb_done = true;
                }
            }

            Console.WriteLine(StringTable.Decode(1620588) + watch.ElapsedMilliseconds.ToString());
            watch.Restart();

            // This prompt is skipped once sessionConfirmed is true. Answering No ends the start
            // after the COM cleanup has already run.
            if (sessionConfirmed != true)
            {
                if (MessageBox.Show(StringTable.Decode(1620625), StringTable.Decode(92486), MessageBoxButton.YesNo) == MessageBoxResult.No)
                {
                    ActionButton.IsEnabled = true;
                    return;
                }
            }

            // The model checks run for mode 0 with ModeCheckBox checked and a non-empty file list.
            // SecondaryCheckBox is not considered here.
            if (ModeCheckBox.IsChecked == true && currentProject.Mode == 0)
            {
                if (FileListBox.Items.Count > 0)
                {
                    // An empty or non-numeric ModelTextBox is handled like a non-positive model.
                    int model;
                    if (int.TryParse(ModelTextBox.Text.Trim(), out model) && model > 0)
                    {
                        // done_dir records that the source-folder file for this model and revision
                        // exists and the user chose to continue. In that case the list scan below
                        // is skipped.
                        bool done_dir = false;
                        if (sourceFolder != "")
                        {
                            if (Directory.Exists(StateHolder.SourceRootPath + sourceFolder))
                            {
                                if (File.Exists(StateHolder.SourceRootPath + sourceFolder + StringTable.Decode(33990) + ModelTextBox.Text.Trim() + StringTable.Decode(33990) + RevisionCode.ToString() + StringTable.Decode(1322288)))
                                {
                                    if (MessageBox.Show(StringTable.Decode(1620692), StringTable.Decode(1620842), MessageBoxButton.YesNo) == MessageBoxResult.No)
                                    {
                                        ActionButton.IsEnabled = true;
                                        return;
                                    }
                                    done_dir = true;
                                }
                            }
                        }

                        if (!done_dir)
                        {
                            // The scan looks for the first listed item whose path contains the
                            // model wrapped in separators and whose Time differs from the fixed
                            // text. It prompts once and stops at that item, so later matches are
                            // not checked.
                            for (int i = 0; i < FileListBox.Items.Count; i++)
                            {
                                if (((FileItem)FileListBox.Items[i]).Path.Contains(StringTable.Decode(33990) + ModelTextBox.Text.Trim() + StringTable.Decode(33990)))
                                {
                                    if (((FileItem)FileListBox.Items[i]).Time != StringTable.Decode(1620863))
                                    {
                                        if (MessageBox.Show(StringTable.Decode(1620884), StringTable.Decode(1620842), MessageBoxButton.YesNo) == MessageBoxResult.No)
                                        {
                                            ActionButton.IsEnabled = true;
                                            return;
                                        }
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // This prompt is shown for a model that is zero, negative, empty or not a
                        // number.
                        if (MessageBox.Show(StringTable.Decode(1621078), StringTable.Decode(1620842), MessageBoxButton.YesNo) == MessageBoxResult.No)
                        {
                            ActionButton.IsEnabled = true;
                            return;
                        }
                    }
                }

                Console.WriteLine(StringTable.Decode(1621222)+ watch.ElapsedMilliseconds.ToString());
                watch.Restart();
            }

            // savedRevision is set only after all the prompts have passed. The next start compares
            // it against RevisionCode in the recovery check above.
            savedRevision = RevisionCode;

            // A null Entries array short-circuits the test, and the sessions are closed. They are
            // also closed when the first entry's Category is anything other than 17.
            if (DynamicBinder.Entries == null || DynamicBinder.Entries[0].Category != 17)
            {
                MaintenanceRunner.CloseOfficeSessions();
            }

            Console.WriteLine(StringTable.Decode(1621275) + watch.ElapsedMilliseconds.ToString());
            watch.Restart();

            // ExportTaskRows writes the task rows for the current revision, and its result is kept
            // in CurrentFileExists.
            bool CurrentFileExists = ExportTaskRows(RevisionCode);

            Console.WriteLine(StringTable.Decode(1621316) + watch.ElapsedMilliseconds.ToString());
            watch.Restart();

            // The print jobs are offered only while printJobsRun is false. An exception leaves it
            // false, so the offer comes back on the next start. The error flag passed by reference
            // is local and is not read afterwards.
            if (includeHiddenTasks && printJobsRun==false)
            {
                if (MessageBox.Show(StringTable.Decode(1621369), StringTable.Decode(1621438), MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                {
                    try 
                    {
                        bool error_in_this_step = false;
                        PrintJob.RunPrintJobs(ref error_in_this_step);
                        printJobsRun = true;
                    }
                    catch 
                    {
                        printJobsRun = false;
                    }
                }

                Console.WriteLine(StringTable.Decode(1621453) + watch.ElapsedMilliseconds.ToString());
                watch.Restart();
            }
            
            // The test host is created once and reused on later starts. It is shown right away
            // only when the first entry's Level is below 3.
            if (TestHost.Instance == null)
            {
                TestHost.Instance = new TestHost();
                if (DynamicBinder.Entries[0].Level < 3)
                    TestHost.Instance.Show();
            }

            if (TestHost.Instance != null)
            {
                // The sidebar is collapsed and its width set to zero on every start, including
                // when the host already existed.
                TestHost.Instance.Sidebar.Visibility = Visibility.Collapsed;
                TestHost.Instance.SidebarWidth = 0.0f;
            }

            // The workspace is prepared here with a 100 ms wait, and again further down with a 50
            // ms wait, under the same conditions.
            if (ModeCheckBox.IsChecked == true && DynamicBinder.Entries[0].Variant == 0)
            {
                PrepareWorkspace();
                MaintenanceRunner.Wait(100);
            }

            Console.WriteLine(StringTable.Decode(1621506) + watch.ElapsedMilliseconds.ToString());
            watch.Restart();

            // The check (ExamRunner.ProcessTick) reads the task's time and stops the session's
            // stopwatch: the task's time starts here as RunTest starts it, and the session's
            // stopwatch is made when no test's set-up has made it.
            if (StateHolder.SessionTimer == null)
                StateHolder.SessionTimer = new System.Diagnostics.Stopwatch();
            StateHolder.TaskStopwatch = System.Diagnostics.Stopwatch.StartNew();
            testStarted = true;
            // testStarted and the task stopwatch are set before the host opens its interaction, so
            // the stopwatch also covers the time the host takes to open.
            TestHost.Instance.Open_in_CSAP_Interaction(0);

            Console.WriteLine(StringTable.Decode(1621569) + watch.ElapsedMilliseconds.ToString());
            watch.Restart();

            if (SecondaryCheckBox.IsChecked == true && !testStarted)
            {
                cmdNextQ_Click(null, null);
                cmdCodeBefore_Click(null, null);
                return;
            }

            // The title is copied from this window. The alternate title mirrors it only while its
            // panel is visible, and it is not updated otherwise.
            TestHost.Instance.TitleBox.Text = TitleTextBox.Text;

            {
                if (TestHost.Instance.AltTitlePanel.Visibility == Visibility.Visible)
                    TestHost.Instance.AltTitleBox.Text = TestHost.Instance.TitleBox.Text;
            }

            // The window to bring forward depends on which fixed list contains ModelTextBox.Text.
            // If none contains it, the first non-null application holder is used, in this order:
            // Word, Excel, PowerPoint, Outlook, the holder read through hWndAccessApp, then
            // Project. Each branch minimizes and then restores or maximizes its window, and any
            // COM exception is swallowed.
            if (ModeCheckBox.IsChecked == true && DynamicBinder.Entries[0].Variant == 0)
            {
                PrepareWorkspace();
                MaintenanceRunner.Wait(50);
               if (new string[] { StringTable.Decode(1621638), StringTable.Decode(1313225), StringTable.Decode(1621647), StringTable.Decode(1621656), StringTable.Decode(1621665) }.Contains(ModelTextBox.Text))
                {
                   // The host's document is taken from the running host as the checks take it;
                   // with no host running there is no window to bring forward.
                   ScriptHost.TakeRunning();
                   if (ScriptHost.Document2 != null)
                   {
                   ScriptHost.Minimize(ScriptHost.Document2);
                    MaintenanceRunner.Wait(50);
                   ScriptHost.Restore(ScriptHost.Document2);
                   }
                }
                else if (ModelTextBox.Text == StringTable.Decode(290446))
                {
                   NativeMethods.ShowWindow(StateHolder.ToolWindowHandle, 1);
                    MaintenanceRunner.Wait(50);
                   NativeMethods.ShowWindow(StateHolder.ToolWindowHandle, 3);
                }
                else if (new string[] { StringTable.Decode(102423), StringTable.Decode(394577), StringTable.Decode(283486), StringTable.Decode(359614), StringTable.Decode(359686), StringTable.Decode(359761), StringTable.Decode(353629), StringTable.Decode(394502), StringTable.Decode(352714) }.Contains(ModelTextBox.Text))
                {
                    NativeMethods.ShowWindow(StateHolder.EditorWindowHandle, 1);
                    MaintenanceRunner.Wait(50);
                    NativeMethods.ShowWindow(StateHolder.EditorWindowHandle, 3);
                }
                else if (new string[] { StringTable.Decode(1621674), StringTable.Decode(1621683), StringTable.Decode(1621692), StringTable.Decode(1621701), StringTable.Decode(1621710), StringTable.Decode(1621719), StringTable.Decode(1621728), StringTable.Decode(1621737), StringTable.Decode(1621746), StringTable.Decode(1621755), StringTable.Decode(1621764), StringTable.Decode(1621773), StringTable.Decode(1621782), StringTable.Decode(1621791) }.Contains(ModelTextBox.Text))
                {
                    // Only the first process found with that name is used, and nothing happens if
                    // none is running.
                    System.Diagnostics.Process[] matlabprocs = System.Diagnostics.Process.GetProcessesByName(StringTable.Decode(1143658));
                    if (matlabprocs.Length > 0)
                    {
                        NativeMethods.ShowWindow((int)matlabprocs[0].MainWindowHandle, 6);
                        MemoryCleaner.Refresh();
                        NativeMethods.ShowWindow((int)matlabprocs[0].MainWindowHandle, 3);
                    }
                }
                else if (MissingArgs.WordApplication != null)
                {
                    try
                    {
                        // Setting the state to minimized and then maximized within one statement
                        // makes the window come back maximized in front.
                        MissingArgs.WordApplication.WindowState = Microsoft.Office.Interop.Word.WdWindowState.wdWindowStateMinimize; MissingArgs.WordApplication.WindowState = Microsoft.Office.Interop.Word.WdWindowState.wdWindowStateMaximize;
                    }
                    catch { }
                }
                else if (ExcelHost.Application2 != null)
                {
                    try
                    {
                        ExcelHost.Application2.WindowState = Microsoft.Office.Interop.Excel.XlWindowState.xlMinimized; ExcelHost.Application2.WindowState =  Microsoft.Office.Interop.Excel.XlWindowState.xlMaximized;
                    }
                    catch { }
                }
                else if (SlideColorizer.PowerPointApp != null)
                {
                    try
                    {
                        SlideColorizer.PowerPointApp.WindowState = Microsoft.Office.Interop.PowerPoint.PpWindowState.ppWindowMinimized; SlideColorizer.PowerPointApp.WindowState = Microsoft.Office.Interop.PowerPoint.PpWindowState.ppWindowMaximized;
                    }
                    catch { }
                }
                else if (OutlookConfigurator.Application2 != null)
                {
                    try
                    {
                        ((Microsoft.Office.Interop.Outlook.Explorer)OutlookConfigurator.Application2.ActiveWindow()).WindowState = Microsoft.Office.Interop.Outlook.OlWindowState.olMinimized; ((Microsoft.Office.Interop.Outlook.Explorer)OutlookConfigurator.Application2.ActiveWindow()).WindowState = Microsoft.Office.Interop.Outlook.OlWindowState.olMaximized;
                    }
                    catch { }
                }
                else if (DynamicCallSites3.Application2 != null)
                {
                    try
                    {
                        // This holder exposes a raw window handle instead of a WindowState
                        // property, so it is toggled through ShowWindow with a 200 ms pause in
                        // between.
                        int accessHwnd = DynamicCallSites3.Application2.hWndAccessApp();
                        NativeMethods.ShowWindow(accessHwnd, 6);
                        MaintenanceRunner.Wait(200);
                        NativeMethods.ShowWindow(accessHwnd, 3);
                    }
                    catch { }
                }
                else if (ProjectApplicationHost.Application != null)
                {
                    try
                    {
                        // Project is put back to normal rather than maximized after it is
                        // minimized.
                        ProjectApplicationHost.Application.WindowState = Microsoft.Office.Interop.MSProject.PjWindowState.pjMinimized; ProjectApplicationHost.Application.WindowState = Microsoft.Office.Interop.MSProject.PjWindowState.pjNormal;
                    }
                    catch { }
                }
            }

            if (HintWindow.Instance != null)
            {
                // If a hint window exists, it is resized to fit every time a start reaches this
                // point.
                HintWindow.Instance.FitToWindow();
            }

            // The license is validated on the first start that reaches here, then skipped for the
            // rest of this window's life.
            if (!licenseChecked)
            {
                LicenseChecker.Validate(true);
                licenseChecked = true;
            }

            // The host is hidden or shown according to HideCheckBox, and the button is turned back
            // on only after all set-up has finished.
            TestHost.Instance.Visibility = HideCheckBox.IsChecked == true ? Visibility.Collapsed : Visibility.Visible;
            ActionButton.IsEnabled = true;
        }
	}
}
