/*
 * Launch puts the test screen into its running state and brings every window the current question
 * uses to the front. It starts the main clock and sets the navigation state, then decides which
 * buttons to show from StateHolder, RequestOptions and the DynamicBinder entry at
 * StateHolder.ResultIndex. Next it makes the progress panels and status controls visible and
 * restarts their timers. It then branches on the entry's ApplicationType: type 0 shows and
 * maximizes each open Office instance and any recorded external window, and other types show a
 * task or viewer panel. The question and elapsed timers start last, after all windows are back.
 */
using System;
using System.Data.OleDb;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Threading;
using winForms = System.Windows.Forms;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Word;
using Microsoft.Office.Interop.Excel;
using Microsoft.Office.Interop.PowerPoint;
using Microsoft.Office.Interop.Access;

namespace Validation
{
    partial class ExamRunner
    {
        public static void Launch()
        {
            // i stores ShowWindow return values and is reused as the 1-based editor index further
            // down.
            int i = 0;
            MainWindowAccess.Instance.ClockTimer.Start();
            SetNavigationState(true, false);
            TestHost.Instance.StartOverlay.Visibility = Visibility.Collapsed;
            // Invitation tests never get the report button; every other test type shows it.
            if (StateHolder.TestType != Difficulty.TEST_TYPES.INVITATION)
            {
                TestHost.Instance.ReportButton.Visibility = Visibility.Visible;
            }
            // The feedback button appears only outside review mode, when the current question has
            // feedback and the test is not an invitation.
            if (!StateHolder.ReviewMode)
            {
                if (StateHolder.Questions[StateHolder.QuestionIndex].HasFeedback && StateHolder.TestType != Difficulty.TEST_TYPES.INVITATION)
                {
                    TestHost.Instance.FeedbackButton.Visibility = Visibility.Visible;
                }
            }
            // Test mode 3 hides both the content area and the Next button; any other mode shows
            // them.
            if (StateHolder.TestMode != 3)
            {
                TestHost.Instance.Content.Visibility = Visibility.Visible;
                TestHost.Instance.NextButton.Visibility = Visibility.Visible;
            }
            else
            {
                TestHost.Instance.Content.Visibility = Visibility.Collapsed;
                TestHost.Instance.NextButton.Visibility = Visibility.Collapsed;
            }
            // The demo button is shown only when all five conditions allow it: ApplicationType is
            // 0, no answer is selected (SelectedAnswer is -1), ShowDemos is on, DemoFile is
            // non-empty, and the level is not Exam. For example, ApplicationType 0 with
            // SelectedAnswer 2 already hides it.
            if (DynamicBinder.Entries[StateHolder.ResultIndex].ApplicationType != 0 ||
               StateHolder.SelectedAnswer != -1 || !RequestOptions.QuizOptions.ShowDemos ||
               DynamicBinder.Entries[StateHolder.ResultIndex].DemoFile.Length == 0
                || RequestOptions.QuizOptions.Level == Difficulty.QuizLevel.Exam)
            {
                TestHost.Instance.DemoButton.Visibility = Visibility.Collapsed;
            }
            else
            {
                TestHost.Instance.DemoButton.Visibility = Visibility.Visible;
            }
            // The hint window is shown again only if it was visible before, so a hint the user had
            // closed stays closed.
            if (HintWindow.Instance != null && HintWindow.Instance.WasVisible)
            {
                HintWindow.Instance.Show();
            }
            // Each panel is set visible in its own try, so a failure on one panel is swallowed and
            // the others still appear.
            if (ProgressCalculator.SummaryPanel != null)
            {
                try { ProgressCalculator.SummaryPanel.Visibility = Visibility.Visible; } catch { }
            }
            if (ProgressCalculator.TimerPanel != null)
            {
                try { ProgressCalculator.TimerPanel.Visibility = Visibility.Visible; } catch { }
            }
            if (ProgressCalculator.TaskPanel != null)
            {
                try { ProgressCalculator.TaskPanel.Visibility = Visibility.Visible; } catch { }
            }
            if (ProgressCalculator.ViewerPanel != null)
            {
                try { ProgressCalculator.ViewerPanel.Visibility = Visibility.Visible; } catch { }
            }
            // Each status control restarts all of its own timers before it becomes visible, and
            // any control that is null is skipped.
            if (Models.ClockControl != null)
            {
                Models.ClockControl.BlinkTimer.Start();
                Models.ClockControl.RefreshTimer.Start();
                Models.ClockControl.Visibility = Visibility.Visible;
            }
            if (Models.CounterControl != null)
            {
                Models.CounterControl.UpdateTimer.Start();
                Models.CounterControl.RefreshTimer.Start();
                Models.CounterControl.Visibility = Visibility.Visible;
            }
            if (Models.ProgressControl != null)
            {
                Models.ProgressControl.UpdateTimer.Start();
                Models.ProgressControl.RefreshTimer.Start();
                Models.ProgressControl.Visibility = Visibility.Visible;
            }
            if (Models.StatusControl != null)
            {
                Models.StatusControl.AnimationTimer.Start();
                Models.StatusControl.UpdateTimer.Start();
                Models.StatusControl.RefreshTimer.Start();
                Models.StatusControl.Visibility = Visibility.Visible;
            }
            // ApplicationType selects which windows come back. Type 0 covers the Office instances
            // and external handles. Types 1, 2, 4 and 5 show TaskPanel, type 3 shows ViewerPanel,
            // and type 6 and unknown values show nothing extra.
            switch (DynamicBinder.Entries[StateHolder.ResultIndex].ApplicationType)
            {
                case 0:
                    // Every Office instance is checked for null and wrapped in try, so one closed
                    // or missing application does not stop the others from being shown.
                    if (MissingArgs.WordApplication != null)
                    {
                        try
                        {
                            MissingArgs.WordApplication.Visible = true;
                        }
                        catch
                        {
                        }

                    }
                    if (ExcelHost.Application2 != null)
                    {
                        try
                        {
                            // In the Excel object model, UserControl is set before Visible so the
                            // instance counts as under user control.
                            ExcelHost.Application2.UserControl = true;
                            ExcelHost.Application2.Visible = true;
                        }
                        catch
                        {
                        }
                    }
                    if (SlideColorizer.PowerPointApp != null)
                    {
                        try
                        {
                            // PowerPoint takes an MsoTriState rather than a bool, and its window
                            // is then shown through its HWND with command 5 and maximized.
                            SlideColorizer.PowerPointApp.Visible = MsoTriState.msoTrue;
                            i = NativeMethods.ShowWindow((SlideColorizer.PowerPointApp.HWND), 5);
                            SlideColorizer.PowerPointApp.WindowState = PpWindowState.ppWindowMaximized;
                        }
                        catch
                        {
                            // If setting Visible throws, the window is still shown and maximized
                            // through its handle. If the instance is gone these calls fail too,
                            // and that is ignored as for the other applications.
                            try
                            {
                                i = NativeMethods.ShowWindow((SlideColorizer.PowerPointApp.HWND), 5);
                                SlideColorizer.PowerPointApp.WindowState = PpWindowState.ppWindowMaximized;
                            }
                            catch
                            {
                            }
                        }
                    }
                    // Access gets the same UserControl and Visible pair as Excel.
                    if (DynamicCallSites3.Application2 != null)
                    {
                        try
                        {
                            DynamicCallSites3.Application2.UserControl = true;
                            DynamicCallSites3.Application2.Visible = true;
                        }
                        catch
                        {
                        }
                        // The Access frame is maximized directly with ShowWindow 3. This runs
                        // outside the try, so it happens even when UserControl or Visible could
                        // not be set. A closed instance's failure here is ignored.
                        try
                        {
                            i = NativeMethods.ShowWindow(DynamicCallSites3.Application2.hWndAccessApp(), 3);
                        }
                        catch
                        {
                        }
                    }
                    // Handles recorded as positive values are shown with Win32 command 5 and then
                    // maximized with command 3. Unlike the COM calls above, these calls are not
                    // wrapped in try.
                    if (CommandDispatcher.TargetWindowHandle > 0)
                    {
                        i = NativeMethods.ShowWindow(CommandDispatcher.TargetWindowHandle, 5);
                        i = NativeMethods.ShowWindow(CommandDispatcher.TargetWindowHandle, 3);
                    }
                    // Each ScriptHost window that is not null is made visible through SetVisible.
                    if (ScriptHost.Document2 != null)
                    {
                        ScriptHost.SetVisible(ScriptHost.Document2, true);
                    }
                    if (ScriptHost.Primary != null)
                    {
                        ScriptHost.SetVisible(ScriptHost.Primary, true);
                    }
                    if (ScriptHost.Secondary != null)
                    {
                        ScriptHost.SetVisible(ScriptHost.Secondary, true);
                    }
                    if (ScriptHost.Tertiary != null)
                    {
                        ScriptHost.SetVisible(ScriptHost.Tertiary, true);
                    }
                    if (StateHolder.ExternalWindowHandle > 0)
                    {
                        NativeMethods.ShowWindow(StateHolder.ExternalWindowHandle, 5);
                        NativeMethods.ShowWindow(StateHolder.ExternalWindowHandle, 3);
                    }
                    if (StateHolder.SecondWindowHandle > 0)
                    {
                        i = NativeMethods.ShowWindow(StateHolder.SecondWindowHandle, 5);
                        i = NativeMethods.ShowWindow(StateHolder.SecondWindowHandle, 3);
                    }
                    // The loop walks Item(1) through Item(Count) inclusive: with a Count of 2 it
                    // shows Item(1) and Item(2), and with a Count of 0 it shows nothing. A failure
                    // on one editor is caught so the loop moves on to the next.
                    if (TestHost.Instance.Editors != null)
                    {
                        i = 1;
                        while (i <= TestHost.Instance.Editors.Count)
                        {
                            try
                            {
                                NativeMethods.ShowWindow(TestHost.Instance.Editors.Item(i).Hwnd, 5);
                                NativeMethods.ShowWindow(TestHost.Instance.Editors.Item(i).Hwnd, 3);
                            }
                            catch
                            {

                            }
                            i += 1;
                        }
                    }
                    // The finding recorder is shown after the application windows, and a failure
                    // to show it is ignored.
                    if (Diagnostics2.FindingRecorder != null)
                    {
                        try
                        {
                            Diagnostics2.FindingRecorder.Show();
                        }
                        catch
                        {
                        }
                    }
                    break;
                // Without a null check, setting TaskPanel visible here would throw when no panel
                // exists.
                case 1:
                    if (ProgressCalculator.TaskPanel != null)
                    {
                        ProgressCalculator.TaskPanel.Visibility = Visibility.Visible;
                    }
                    break;
                case 2:
                    if (ProgressCalculator.TaskPanel != null)
                    {
                        ProgressCalculator.TaskPanel.Visibility = Visibility.Visible;
                    }
                    break;
                case 3:
                    // Type 3 uses the viewer panel instead of the task panel.
                    if (ProgressCalculator.ViewerPanel != null)
                    {
                        ProgressCalculator.ViewerPanel.Visibility = Visibility.Visible;
                    }
                    break;
                case 4:
                    if (ProgressCalculator.TaskPanel != null)
                    {
                        ProgressCalculator.TaskPanel.Visibility = Visibility.Visible;
                    }
                    break;
                case 5:
                    if (ProgressCalculator.TaskPanel != null)
                    {
                        ProgressCalculator.TaskPanel.Visibility = Visibility.Visible;
                    }
                    break;
                // Type 6 needs no extra window, so it falls through with no action, the same as
                // unknown types.
                case 6:
                    break;
                default:
                    break;
            }
            // EventTimeMark is set from a StringTable entry before the update check and the timers
            // run.
            StateHolder.EventTimeMark = StringTable.Decode(1323419);
            BillingService.CheckForUpdates(false, true);
            // The question and elapsed timers start only after every window has been restored, so
            // timing for this question counts from this point.
            StateHolder.QuestionTimer.Start();
            StateHolder.ElapsedTimer.Start();
        }
    }
}
