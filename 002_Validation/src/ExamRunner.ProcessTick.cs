/*
 * Finishes one task attempt when a check is requested, working on the entry at
 * StateHolder.ResultIndex. It pauses timers, saves the elapsed time and scores the entry: Format 3
 * entries sum their project grades, and other formats go through Grader.Evaluate. Unless the
 * result is -1 or -2, the score is stored, feedback or a recheck is shown, and the task's windows
 * and documents are closed. Exam-level results then go to ResultView, and timers and auto-run are
 * restarted. All steps share static state in StateHolder, DynamicBinder.Entries and the window
 * singletons, so their order matters.
 */
using System;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using Outlook = Microsoft.Office.Interop.Outlook;
using Microsoft.Office.Interop.Word;
using System.Net.NetworkInformation;
using System.Threading;
using System.Management;
using System.IO.Compression;
using Microsoft.Win32;
using Microsoft.Office.Interop.PowerPoint;
using System.Diagnostics;
using Microsoft.Office.Interop.MSProject;
using System.Xml.Serialization;
using System.Data.OleDb;
using System.Web;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Xml.XPath;
using System.Xml.Xsl;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography;

namespace Validation
{
    internal partial class ExamRunner
    {
        #region    Mehods:Public
        public static void ProcessTick(bool forceCheck)
        {

            // The status timer stays stopped during the check and is restarted at the end only for
            // levels other than Exam and Practice.
            MainWindowAccess.Instance.StatusTimer.Stop();

            StateHolder.CheckStopwatch = Stopwatch.StartNew();
            StateHolder.StatusText = StringTable.Decode(175247);
            // The elapsed seconds must be read before the next line replaces TaskStopwatch;
            // reversing the two would record a fresh stopwatch's time.
            DynamicBinder.Entries[StateHolder.ResultIndex].elapseSec = (int)StateHolder.TaskStopwatch.Elapsed.TotalSeconds;

            // StartNew followed by Stop leaves a zeroed, stopped stopwatch, so no task time is
            // counted while results are shown.
            StateHolder.TaskStopwatch = Stopwatch.StartNew();
            StateHolder.TaskStopwatch.Stop();
            StateHolder.SessionTimer.Stop();

            // Called with false before scoring; the call with true comes near the end for levels
            // other than Practice and formats other than 3.
            DisablePrintScreen(false, true);

            // Holds the score. The values -1 and -2 skip the recording block below, and -2 also
            // skips the Exam-level result view.
            int btnCheckReturnCode = 0;
            if (DynamicBinder.Entries[StateHolder.ResultIndex].Format == 3)
            {
                ProgressCalculator.ProcessEntry(StateHolder.ResultIndex);
                // The grades read here are the ones present after ProcessEntry has run on this
                // entry.
                for (int i = 0; i < DynamicBinder.Entries[StateHolder.ResultIndex].Projects.Count; i++)
                {
                    btnCheckReturnCode += DynamicBinder.Entries[StateHolder.ResultIndex].Projects[i].Grade;
                }
                // Example: projects graded 2, 3 and 5 sum to 10; with MaxScore 10 the report is
                // attempted, and with MaxScore 12 it is not.
                if (btnCheckReturnCode == DynamicBinder.Entries[StateHolder.ResultIndex].MaxScore)
                {
                    // The third argument is Id times score as text: Id 7 and score 10 give "70".
                    // If Report returns false the score drops to 0, so a full score only stands
                    // after a successful report.
                    if (!ResultReporter.Report(DynamicBinder.Entries[StateHolder.ResultIndex].Id, btnCheckReturnCode, (DynamicBinder.Entries[StateHolder.ResultIndex].Id * btnCheckReturnCode).ToString()))
                        btnCheckReturnCode = 0;
                }

            }
            else
                btnCheckReturnCode = Grader.Evaluate(StateHolder.ResultIndex, forceCheck);


            // A positive AutoFailRate replaces the real result. The elapsed time becomes a random
            // value from 15 to 99, because the upper bound of Next is exclusive.
            if (StateHolder.AutoFailRate > 0)
            {
                DynamicBinder.Entries[StateHolder.ResultIndex].elapseSec = new Random().Next(15, 100);
                if (DynamicBinder.Entries[StateHolder.ResultIndex].Format == 2)
                {
                    // Records 49 findings, numbered 1 to 49. Each passes when a draw in [0,1)
                    // exceeds AutoFailRate; a rate of 0.3 passes about 70% of them. Exceptions
                    // from the recorder, including when it is null, are swallowed per finding.
                    for (int i = 1; i < 50; i++)
                    {
                        bool passed = new Random().NextDouble() > StateHolder.AutoFailRate;
                        try
                        {
                            Diagnostics2.FindingRecorder.Record(DynamicBinder.Entries[StateHolder.ResultIndex].Id, i, passed);
                        }
                        catch
                        {
                        }
                    }
                }
                else
                {
                    // Switching AutoRunMode on here makes the block near the end start the
                    // AutoRunTimer for the next task.
                    StateHolder.AutoRunMode = 1;
                }
                // The score is all-or-nothing: MaxScore when the draw exceeds AutoFailRate,
                // otherwise 0.
                btnCheckReturnCode = (new Random().NextDouble() > StateHolder.AutoFailRate) ? DynamicBinder.Entries[StateHolder.ResultIndex].MaxScore : 0;
            }

            if (btnCheckReturnCode != -1 && btnCheckReturnCode != -2)
            {
                // The previous attempt is kept so a reviewed entry can get it back after the new
                // score has been written.
                int iPreAttmpt = DynamicBinder.Entries[StateHolder.ResultIndex].attmpt;
                DynamicBinder.Entries[StateHolder.ResultIndex].attmpt = btnCheckReturnCode;
                DynamicBinder.Entries[StateHolder.ResultIndex].touch = true;
                if (RequestOptions.QuizOptions.Level == Difficulty.QuizLevel.Exam)
                {
                    // At Exam level the selected entry mirrors the checked entry's score and
                    // touched flag.
                    DynamicBinder.Entries[StateHolder.SelectedIndex].touch = true;
                    DynamicBinder.Entries[StateHolder.SelectedIndex].attmpt = btnCheckReturnCode;
                }

                // Invitation, benchmark and assessment tests get no feedback, recheck or hint
                // handling.
                if (StateHolder.TestType != Difficulty.TEST_TYPES.INVITATION && StateHolder.TestType != Difficulty.TEST_TYPES.BENCHMARK && StateHolder.TestType != Difficulty.TEST_TYPES.ASSESSMENT)
                {
                    // Interactive feedback appears only when auto-run is off.
                    if (StateHolder.AutoRunMode == 0)
                    {
                        if (RequestOptions.QuizOptions.ImmediateFeedback || RequestOptions.QuizOptions.Level == Difficulty.QuizLevel.Exam)
                        {
                            if (HintWindow.Instance != null)
                            {
                                // If Hide throws, the window is treated as gone and its reference
                                // is cleared.
                                try
                                {
                                    HintWindow.Instance.Hide();
                                }
                                catch
                                {
                                    HintWindow.Instance = null;
                                }
                            }
                            if (DynamicBinder.Entries[StateHolder.ResultIndex].Format == 3)
                            {
                                // Defaults to 14 when no progress window exists. Otherwise the
                                // script result is parsed as a double in the current culture and
                                // truncated, so "12.7" gives 12.
                                int delay = 14;
                                if (ProgressWindow.Instance != null)
                                {
                                    delay = (int)Convert.ToDouble(ProgressWindow.Instance.CallScript(new object[] { StringTable.Decode(1322243) }).ToString());
                                    try
                                    {
                                        ProgressWindow.Instance.Close();
                                        ProgressWindow.Instance = null;
                                    }
                                    catch
                                    {
                                    }
                                }
                                // For every task of every project, each tree node whose id equals
                                // the task's Tree value gets totalTasks + 1, plus correctSolved +
                                // 1 when Grade is 1. Example: two tasks on node 5, one with grade
                                // 1, add 2 and 1. Counts add onto the values already stored.
                                foreach (DynamicBinder.MOS2016_PROJECT odict in DynamicBinder.Entries[StateHolder.ResultIndex].Projects)
                                {
                                    foreach (DynamicBinder.MOS2016_TASK task in odict.Tasks)
                                    {
                                        for (int i = 0; i < DynamicBinder.Entries[StateHolder.ResultIndex].Tree.Count; i++)
                                        {
                                            DynamicBinder.TREE_CHILD_PARENT cur = DynamicBinder.Entries[StateHolder.ResultIndex].Tree[i];
                                            if (cur.id == task.Tree)
                                            {
                                                DynamicBinder.TREE_CHILD_PARENT newC = new DynamicBinder.TREE_CHILD_PARENT();
                                                newC = DynamicBinder.Entries[StateHolder.ResultIndex].Tree[i];
                                                newC.totalTasks++;
                                                if (task.Grade == 1)
                                                    newC.correctSolved++;
                                                // Writing the modified copy back at index i is what
                                                // stores the change in the list if the node type is
                                                // a value type.
                                                DynamicBinder.Entries[StateHolder.ResultIndex].Tree[i] = newC;
                                            }
                                        }
                                    }
                                }
                                ResultDialog.Instance = new ResultDialog();
                                ResultDialog.Instance.SetDelay(delay);
                                // ShowDialog blocks until the result dialog is closed.
                                ResultDialog.Instance.ShowDialog();
                            }
                            else
                            {
                                // Polls every 100 ms, calling MemoryCleaner.Refresh each pass,
                                // until the recorder is null or collapsed. The calling thread is
                                // blocked meanwhile.
                                if (Diagnostics2.FindingRecorder != null)
                                    while (Diagnostics2.FindingRecorder != null && Diagnostics2.FindingRecorder.Visibility != System.Windows.Visibility.Collapsed)
                                    {
                                        MemoryCleaner.Refresh();
                                        System.Threading.Thread.Sleep(100);
                                    }
                                // attmpt here is the score just stored from this check.
                                MaintenanceRunner.ShowSummary(DynamicBinder.Entries[StateHolder.ResultIndex].attmpt, DynamicBinder.Entries[StateHolder.ResultIndex].MaxScore, DynamicBinder.Entries[StateHolder.ResultIndex].Id, DynamicBinder.Entries[StateHolder.ResultIndex].eventCount, DynamicBinder.Entries[StateHolder.ResultIndex].screenVideo);
                            }


                            if (DynamicBinder.Entries[StateHolder.ResultIndex].Format == 2)
                            {
                                try
                                {
                                    // The recorder is taken out of topmost, then the same 100 ms
                                    // wait runs until it is null or collapsed, and it is closed
                                    // and cleared. Any exception ends the whole step silently.
                                    Diagnostics2.FindingRecorder.Topmost = false;
                                    while (true)
                                    {
                                        MemoryCleaner.Refresh();
                                        if (Diagnostics2.FindingRecorder == null || Diagnostics2.FindingRecorder.Visibility == System.Windows.Visibility.Collapsed)
                                            break;
                                        System.Threading.Thread.Sleep(100);
                                    }

                                    if (Diagnostics2.FindingRecorder != null)
                                    {
                                        Diagnostics2.FindingRecorder.Close();
                                        Diagnostics2.FindingRecorder = null;
                                    }
                                }
                                catch
                                {

                                }
                            }

                            // In Standalone host mode the recorder is closed for every format, not
                            // just Format 2.
                            if (Difficulty.CurrentHostMode == Difficulty.HostModeKind.Standalone)
                            {
                                if (Diagnostics2.FindingRecorder != null)
                                {
                                    Diagnostics2.FindingRecorder.Close();
                                    Diagnostics2.FindingRecorder = null;
                                }
                            }

                            if (Difficulty.CurrentHostMode == Difficulty.HostModeKind.Standalone)
                            {
                                if (ProgressWindow.Instance != null)
                                {
                                    ProgressWindow.Instance.Close();
                                    ProgressWindow.Instance = null;
                                }
                            }
                        }


                    }


                    // A recheck runs only when reQuery is 0, ipstatus is non-empty, the format is
                    // not 3 and the score is below MaxScore. Example: 6 of 10 triggers it; 10 of
                    // 10 does not.
                    if (DynamicBinder.Entries[StateHolder.ResultIndex].reQuery == 0 && DynamicBinder.Entries[StateHolder.ResultIndex].ipstatus.Length > 0 && DynamicBinder.Entries[StateHolder.ResultIndex].Format != 3 && btnCheckReturnCode < DynamicBinder.Entries[StateHolder.ResultIndex].MaxScore && StateHolder.TestType != Difficulty.TEST_TYPES.ASSESSMENT && StateHolder.TestType != Difficulty.TEST_TYPES.BENCHMARK && StateHolder.TestType != Difficulty.TEST_TYPES.INVITATION) // no need recheck in these cases
                    {
                        if (HintWindow.Instance != null)
                        {
                            try
                            {
                                HintWindow.Instance.Hide();
                            }
                            catch
                            {
                                HintWindow.Instance = null;
                            }
                        }
                        MaintenanceRunner.Recheck();
                    }
                    // The hint window comes back after feedback; a failing Show clears the
                    // reference.
                    if (HintWindow.Instance != null)
                    {
                        try
                        {
                            HintWindow.Instance.Show();
                        }
                        catch
                        {
                            HintWindow.Instance = null;
                        }
                    }

                }

                // A reviewed entry keeps its earlier score, so checking it again does not change
                // attmpt, although touch stays true.
                if (DynamicBinder.Entries[StateHolder.ResultIndex].reviewed)
                {
                    DynamicBinder.Entries[StateHolder.ResultIndex].attmpt = iPreAttmpt;
                }


                // Each window or document is closed inside its own try, and its reference is
                // cleared whether or not the close failed. The next task therefore starts with
                // none open.
                if (ProgressCalculator.ReportWindow != null)
                {
                    try
                    {
                        ProgressCalculator.ReportWindow.Close();
                    }
                    catch
                    {
                    }
                }
                ProgressCalculator.ReportWindow = null;

                if (ProgressCalculator.PrimaryDocument != null)
                {
                    try
                    {
                        TestHost.Instance.CloseDocument(ProgressCalculator.PrimaryDocument);
                    }
                    catch
                    {
                    }
                }
                ProgressCalculator.PrimaryDocument = null;

                if (ProgressCalculator.ScoreWindow != null)
                {
                    try
                    {
                        ProgressCalculator.ScoreWindow.Close();
                    }
                    catch
                    {
                    }
                }
                ProgressCalculator.ScoreWindow = null;

                if (ProgressCalculator.SecondaryDocument != null)
                {
                    try
                    {
                        TestHost.Instance.CloseDocument(ProgressCalculator.SecondaryDocument);
                    }
                    catch
                    {
                    }
                }
                ProgressCalculator.SecondaryDocument = null;

                // Runs only after all four windows and documents have been released.
                Cleanup.AfterCheck();
                if (StateHolder.TestType == Difficulty.TEST_TYPES.INVITATION)
                {
                    try
                    {
                        // Submission errors are swallowed, so the rest of the teardown still runs.
                        BillingService.SubmitInvitation(StateHolder.InvitationCode, DynamicBinder.Entries[StateHolder.ResultIndex]);
                    }
                    catch
                    { }
                }
                // The session ends in Standalone mode or when there is no main window to return
                // to.
                if (Difficulty.CurrentHostMode == Difficulty.HostModeKind.Standalone || MainWindowAccess.Instance == null)
                {
                    FinishSession();
                }
            }

            // PendingUpdate is used once: it is cleared, the entry is marked reviewed and the
            // update check runs.
            if (StateHolder.PendingUpdate)
            {
                StateHolder.PendingUpdate = false;
                DynamicBinder.Entries[StateHolder.ResultIndex].reviewed = true;
                BillingService.CheckForUpdates(true, false);
            }

            // For an untouched entry hires is -1. For a touched entry it is 2 on a full score, 1
            // on any other non-zero score, and left unchanged on 0. Example with MaxScore 10: 10
            // gives 2, 4 gives 1.
            if (RequestOptions.QuizOptions.Level == Difficulty.QuizLevel.Exam && btnCheckReturnCode != -2)
            {
                DynamicBinder.Entries[StateHolder.ResultIndex].reviewed = true;
                if (DynamicBinder.Entries[StateHolder.ResultIndex].touch)
                {
                    if (DynamicBinder.Entries[StateHolder.ResultIndex].attmpt == DynamicBinder.Entries[StateHolder.ResultIndex].MaxScore)
                    {
                        DynamicBinder.Entries[StateHolder.ResultIndex].hires = 2;
                    }
                    else if (DynamicBinder.Entries[StateHolder.ResultIndex].attmpt != 0)
                    {
                        DynamicBinder.Entries[StateHolder.ResultIndex].hires = 1;
                    }
                }
                else
                {
                    DynamicBinder.Entries[StateHolder.ResultIndex].hires = -1;
                }

                // The task host is hidden and the main window and result view are shown.
                TestHost.Instance.Visibility = System.Windows.Visibility.Collapsed;
                MainWindowAccess.Instance.Visibility = System.Windows.Visibility.Visible;
                ResultView.Instance.Visibility = System.Windows.Visibility.Visible;

                // Restores the window area from the screen bounds kept in StateHolder.
                new MachineInfo(StateHolder.ScreenBounds.Left,
                                StateHolder.ScreenBounds.Right, StateHolder.ScreenBounds.Top, StateHolder.ScreenBounds.Bottom).ApplyBounds();

                // This local value uses "> 0", so zero and negative scores give 0. It is shown
                // with the selected entry's Id, which is not necessarily the checked entry's Id.
                int hires = 0;
                if (DynamicBinder.Entries[StateHolder.ResultIndex].attmpt == DynamicBinder.Entries[StateHolder.ResultIndex].MaxScore)
                {
                    hires = 2;
                }
                else if (DynamicBinder.Entries[StateHolder.ResultIndex].attmpt > 0)
                {
                    hires = 1;
                }
                ResultView.Instance.ShowResult(DynamicBinder.Entries[StateHolder.SelectedIndex].Id, hires);
                if (ProgressWindow.Instance != null)
                {
                    ProgressWindow.Instance.Close();
                    ProgressWindow.Instance = null;
                }
            }

            // This is the true call matching the false call made before scoring; Practice level
            // and Format 3 are excluded.
            if (RequestOptions.QuizOptions.Level != Difficulty.QuizLevel.Practice && DynamicBinder.Entries[StateHolder.ResultIndex].Format != 3)
                DisablePrintScreen(true, true);


            if (RequestOptions.QuizOptions.Level != Difficulty.QuizLevel.Exam && RequestOptions.QuizOptions.Level != Difficulty.QuizLevel.Practice)
                MainWindowAccess.Instance.StatusTimer.Start();

            if (StateHolder.AutoRunMode > 0)
            {
                // Auto-run continues while ResultIndex is below AutoRunLimit. With AutoRunMaxDelay
                // 5 the interval is 1 to 4 seconds; with 0 the previous interval is kept.
                if (StateHolder.ResultIndex < StateHolder.AutoRunLimit)
                {
                   if(StateHolder.AutoRunMaxDelay > 0){
                        TestHost.Instance.AutoRunTimer.Interval = new TimeSpan(0, 0, new Random().Next(1, StateHolder.AutoRunMaxDelay));
                   }
                    TestHost.Instance.AutoRunTimer.Start();
                }
                else
                {
                    // Reaching the limit turns auto-run off, so the timer is not started again.
                    StateHolder.AutoRunMode = 0;
                }

            }

            // The session timer restarts unless this is an invitation test whose invitation is
            // closed.
            if (StateHolder.TestType != Difficulty.TEST_TYPES.INVITATION || !StateHolder.InvitationClosed)
                StateHolder.SessionTimer.Start();
        }
        #endregion
    }
}
