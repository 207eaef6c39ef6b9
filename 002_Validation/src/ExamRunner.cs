/*
 * Moves the exam window to the page at pageIndex in DynamicBinder.Entries, with all state shared
 * through the static StateHolder, DynamicBinder.Entries and TestHost.Instance. It first adjusts
 * view mode and layout from the Format of the entry that is still current, then sets ResultIndex
 * to the new page. Next it tallies completed entries into a status summary and waits until the
 * target entry is loaded. It then shows either the intro or the page instructions, updates labels,
 * records the current page to a file and restarts the timers. Exceptions are reported rather than
 * rethrown, and the navigation controls are always re-enabled at the end.
 */
using System;

namespace Validation {
    internal partial class ExamRunner {
        /// <summary>
        /// pageIndex is an index into DynamicBinder.Entries; closeSessions asks
        /// MaintenanceRunner.CloseOfficeSessions to act on the new index before the document is
        /// reset.
        /// </summary>
        public static void RunSession(int pageIndex, bool closeSessions) {
            // Navigation stays disabled until the end of the method, so another page change cannot
            // start while this one is being built.
            TestHost.Instance.PreviousButton.IsEnabled = false;
            TestHost.Instance.PageNavigator.IsEnabled = false;
            TestHost.Instance.NextButton.IsEnabled = false;
            try {
                // Review and Preview modes skip all layout handling. Every Format read in this
                // block comes from the entry at the old ResultIndex, because ResultIndex is only
                // set to pageIndex further down.
                if (Difficulty.RunMode != Difficulty.RunModeKind.Review && Difficulty.RunMode != Difficulty.RunModeKind.Preview) {
                    if (DynamicBinder.Entries[StateHolder.ResultIndex].Format == 2) {
                        // Docked view mode later decides whether a Diagnostics2 recorder is
                        // created and loaded with the page's checks.
                        StateHolder.ViewMode = Difficulty.ViewModeKind.Docked;
                    } else if (DynamicBinder.Entries[StateHolder.ResultIndex].Format == 3) {
                        // A type 3 page hands over entirely to RunTest, which leaves the
                        // navigation usable as the end of this method does.
                        RunTest(pageIndex);
                        return;
                    }

                    if (ProgressWindow.Instance != null) {
                        ProgressWindow.Instance = null;
                    }

                    // Layout is rebuilt only when a positive Format differs from LastPageType. For
                    // example, with LastPageType 1 and Format 2, ViewState takes the ViewMode
                    // value and LastPageType becomes 2, and the next Format 2 page skips the
                    // rebuild. Format 0 always resets, and its ViewState of 1 later selects the
                    // instructions display.
                    if (DynamicBinder.Entries[StateHolder.ResultIndex].Format > 0 && StateHolder.LastPageType != DynamicBinder.Entries[StateHolder.ResultIndex].Format) {
                        StateHolder.ViewState = (int) StateHolder.ViewMode;
                        TestHost.Instance.SetExpanded(false);
                        TestHost.Instance.UpdateLayoutState();
                        StateHolder.LastPageType = DynamicBinder.Entries[StateHolder.ResultIndex].Format;
                    } else if (DynamicBinder.Entries[StateHolder.ResultIndex].Format == 0) {
                        StateHolder.ViewState = 1;
                        TestHost.Instance.SetExpanded(false);
                        TestHost.Instance.UpdateLayoutState();
                        TestHost.Instance.Visibility = System.Windows.Visibility.Visible;
                        StateHolder.LastPageType = 0;
                    }
                }

                // From here on ResultIndex names the new page; the error report in the catch block
                // also reads this index.
                StateHolder.ResultIndex = pageIndex;
                TestHost.Instance.BlinkTimer.Stop();
                // The stopwatch exists only in Debug host mode; each numbered checkpoint prints
                // the milliseconds since the previous one and restarts, giving per-step timings.
                System.Diagnostics.Stopwatch debugWatch = null;
                if (Difficulty.CurrentHostMode == Difficulty.HostModeKind.Debug) {
                    debugWatch = new System.Diagnostics.Stopwatch();
                    debugWatch.Start();
                }

                if (debugWatch != null) {
                    System.Console.WriteLine("Z1: " + debugWatch.ElapsedMilliseconds.ToString());
                    debugWatch.Restart();
                }

                if (closeSessions) {
                    MaintenanceRunner.CloseOfficeSessions(StateHolder.ResultIndex);
                }

                if (debugWatch != null) {
                    System.Console.WriteLine("Z2: " + debugWatch.ElapsedMilliseconds.ToString());
                    debugWatch.Restart();
                }

                PrintJob.ResetDocument();
                if (debugWatch != null) {
                    System.Console.WriteLine("Z3: " + debugWatch.ElapsedMilliseconds.ToString());
                    debugWatch.Restart();
                }

                // When MainWindowAccess.Instance is set, every entry is marked loaded here, so the
                // wait loop below finds the target already loaded.
                int answered = 0;
                int totalPoints = 0;
                int earnedPoints = 0;
                for (int i = 0; i < DynamicBinder.Entries.Length; i++) {
                    if (MainWindowAccess.Instance != null) {
                        DynamicBinder.Entries[i].IsLoaded = true;
                    }

                    if (DynamicBinder.Entries[i].IsCompleted) {
                        answered++;
                        totalPoints += DynamicBinder.Entries[i].MaxScore;
                        earnedPoints += DynamicBinder.Entries[i].Score;
                    }
                }

                string summary = "";
                if (StateHolder.LevelIndex >= 0) {
                    summary += StateHolder.Texts[718] + " " + StateHolder.Levels[StateHolder.LevelIndex].Name + " ";
                }

                // For example, 3 completed entries of 10 with 15 of 20 points gives "3  /  10
                // 75.0" plus the decoded suffix. Zero total points gives " -", which avoids
                // dividing by zero; "n1" formats one decimal with current-culture separators.
                summary += StateHolder.Texts[383] + " " + answered.ToString() + "  /  " + DynamicBinder.Entries.Length.ToString();
                if (totalPoints > 0) {
                    summary += string.Format(" {0}{1}", (earnedPoints * 100.0 / totalPoints).ToString("n1"), StringTable.Decode(26328));
                } else {
                    summary += " -";
                }

                // The time part and StatusSummary are skipped only when the host is in Debug mode
                // and embedded. Elapsed time adds truncated SessionWatch seconds to
                // ElapsedSecondsBefore, so 120 plus 45.9 shows 165 seconds.
                if (Difficulty.CurrentHostMode != Difficulty.HostModeKind.Debug || !StateHolder.IsEmbedded) {
                    summary += " " + MaintenanceRunner.FormatTime(StateHolder.ElapsedSecondsBefore + (int) StateHolder.SessionWatch.Elapsed.TotalSeconds, true) + "  /  " + MaintenanceRunner.FormatTime(StateHolder.TimeLimitSeconds, true);
                    StateHolder.StatusSummary = summary;
                    // Benchmark tests mark the summary with " g" and pass false instead of true as
                    // the first argument to CheckForUpdates.
                    if (StateHolder.TestType == Difficulty.TEST_TYPES.BENCHMARK) {
                        StateHolder.StatusSummary += " g";
                        BusyScope.BusyToken token = BillingService.CheckForUpdates(false, true);
                    } else {
                        BillingService.CheckForUpdates(true, true);
                    }
                }

                if (debugWatch != null) {
                    System.Console.WriteLine("Z4: " + debugWatch.ElapsedMilliseconds.ToString());
                    debugWatch.Restart();
                }

                // For a page that is not yet loaded or ready, sequential mode only flags
                // SkippedAhead when the page lies beyond MaxVisitedIndex; non-sequential mode
                // records the page through MarkVisited.
                if (!DynamicBinder.Entries[StateHolder.ResultIndex].IsLoaded || !DynamicBinder.Entries[StateHolder.ResultIndex].IsReady) {
                    if (StateHolder.IsSequential) {
                        if (StateHolder.MaxVisitedIndex < StateHolder.ResultIndex) {
                            StateHolder.SkippedAhead = true;
                        }
                    } else {
                        MaintenanceRunner.MarkVisited(ref StateHolder.VisitedPages, StateHolder.ResultIndex);
                    }

                    if (!DynamicBinder.Entries[StateHolder.ResultIndex].IsLoaded) {
                        MaintenanceRunner.ShowProgress(StateHolder.Texts[100], false, -1.0);
                        // Polls every 10 ms and calls MemoryCleaner.Refresh on each pass; the loop
                        // ends only once IsLoaded is set elsewhere, after which the progress
                        // window is closed.
                        while (!DynamicBinder.Entries[StateHolder.ResultIndex].IsLoaded) {
                            MemoryCleaner.Refresh();
                            System.Threading.Thread.Sleep(10);
                        }

                        MaintenanceRunner.CloseWaitWindow(true);
                    }
                }

                if (debugWatch != null) {
                    System.Console.WriteLine("Z5: " + debugWatch.ElapsedMilliseconds.ToString());
                    debugWatch.Restart();
                }

                if (StateHolder.QuietMode == 0 && StateHolder.IsEmbedded && TestHost.Instance != null) {
                    TestHost.Instance.SetExpanded(false);
                    TestHost.Instance.UpdateLayoutState();
                }

                if (debugWatch != null) {
                    System.Console.WriteLine("Z6: " + debugWatch.ElapsedMilliseconds.ToString());
                    debugWatch.Restart();
                }

                // IsLoadingPage stays true while the page content is built and is cleared after
                // the instructions are handled.
                TestHost.Instance.IsLoadingPage = true;
                // close stays empty for benchmark, assessment and invitation tests, at Exam level,
                // or when links are disabled. An empty link hides the link button and selects the
                // plain intro.
                string close = "";
                if (StateHolder.TestType != Difficulty.TEST_TYPES.BENCHMARK && StateHolder.TestType != Difficulty.TEST_TYPES.ASSESSMENT && StateHolder.TestType != Difficulty.TEST_TYPES.INVITATION) {
                    if (RequestOptions.QuizOptions.Level != Difficulty.QuizLevel.Exam && !StateHolder.LinksDisabled) {
                        close = GetPageLink(DynamicBinder.Entries[StateHolder.ResultIndex].Id);
                    }

                    if (debugWatch != null) {
                        System.Console.WriteLine("Z7: " + debugWatch.ElapsedMilliseconds.ToString());
                        debugWatch.Restart();
                    }
                }

                // The link, possibly empty, is stored on the button's Tag.
                TestHost.Instance.LinkButton.Tag = close;
                // Format 0 on the new page closes and drops any existing recorder before showing
                // one of the two intro variants.
                if (DynamicBinder.Entries[StateHolder.ResultIndex].Format == 0) {
                    if (Diagnostics2.FindingRecorder != null) {
                        Diagnostics2.FindingRecorder.Close();
                        Diagnostics2.FindingRecorder = null;
                    }

                    if (close == "") {
                        TestHost.Instance.ShowIntro();
                    } else {
                        TestHost.Instance.ShowIntroWithLink();
                    }
                } else {
                    // In docked view an existing recorder is reused, and only its checks are
                    // reloaded from the entry's CheckList.
                    if (StateHolder.ViewMode == Difficulty.ViewModeKind.Docked) {
                        if (Diagnostics2.FindingRecorder == null) {
                            Diagnostics2.FindingRecorder = new Diagnostics2();
                            Diagnostics2.FindingRecorder.LoadChecks(DynamicBinder.Entries[StateHolder.ResultIndex].CheckList);
                        } else {
                            Diagnostics2.FindingRecorder.LoadChecks(DynamicBinder.Entries[StateHolder.ResultIndex].CheckList);
                        }
                    }

                    bool arranged = false;
                    TestHost.Instance.ArrangeWindows(ref arranged);
                    TestHost.Instance.PositionTimer.Start();
                    TestHost.Instance.Content.Visibility = System.Windows.Visibility.Collapsed;
                    if (close == "") {
                        TestHost.Instance.LinkButton.Visibility = System.Windows.Visibility.Collapsed;
                    } else {
                        TestHost.Instance.LinkButton.Visibility = System.Windows.Visibility.Visible;
                    }
                }

                if (debugWatch != null) {
                    System.Console.WriteLine("Z8: " + debugWatch.ElapsedMilliseconds.ToString());
                    debugWatch.Restart();
                }

                // Exam level hides the link and help buttons regardless of the visibility set by
                // the branches above.
                if (RequestOptions.QuizOptions.Level == Difficulty.QuizLevel.Exam) {
                    TestHost.Instance.LinkButton.Visibility = System.Windows.Visibility.Collapsed;
                    TestHost.Instance.HelpButton.Visibility = System.Windows.Visibility.Collapsed;
                }

                // ViewState 1 shows the page instructions; any other value collapses the content
                // area.
                if (StateHolder.ViewState == 1) {
                    string instructions = DynamicBinder.Entries[StateHolder.ResultIndex].Instructions;
                    // The instructions come from the page XML instead of the entry only when an
                    // installed version is recorded that differs from AccessVersion and starts
                    // with it, and ContentVersion differs from AccessVersion. If LoadPageXml
                    // returns null, the entry's text is kept.
                    if (StateHolder.InstalledVersion != "" && StateHolder.InstalledVersion != StateHolder.AccessVersion) {
                        if (StateHolder.ContentVersion != StateHolder.AccessVersion && StateHolder.InstalledVersion.StartsWith(StateHolder.AccessVersion)) {
                            StateHolder.PageXml = MaintenanceRunner.LoadPageXml(-1);
                            if (StateHolder.PageXml != null) {
                                instructions = StateHolder.PageXml.SelectSingleNode(StringTable.Decode(1321813)).InnerText;
                            }
                        }
                    }

                    MaintenanceRunner.SetRTF(TestHost.Instance.Content, instructions);
                    // OriginalRtf is captured before font sizes change, so it holds the RTF as
                    // loaded.
                    StateHolder.OriginalRtf = MaintenanceRunner.GetRtf(TestHost.Instance.Content);
                    // Any exception while sizing individual blocks is ignored, and the
                    // control-level font size below is still applied.
                    try {
                        using (System.Collections.Generic.IEnumerator<System.Windows.Documents.Block> blocks = TestHost.Instance.Content.Document.Blocks.GetEnumerator()) {
                            while (blocks.MoveNext()) {
                                blocks.Current.FontSize = StateHolder.ContentFontSize;
                            }
                        }
                    } catch {
                    }

                    TestHost.Instance.Content.FontSize = StateHolder.ContentFontSize;
                    if (!RequestOptions.QuizOptions.HidePoints) {
                        string notice = "";
                        // One point uses text 469 on its own. Other scores put the number before
                        // text 470, so MaxScore 3 gives "3 " followed by that text, wrapped in the
                        // warn div markup.
                        if (DynamicBinder.Entries[StateHolder.ResultIndex].MaxScore == 1) {
                            notice = "<div class=\"user-content\"><div class=\"warn\">" + StateHolder.Texts[469] + "</div></div>";
                        } else {
                            notice = "<div class=\"user-content\"><div class=\"warn\">" + DynamicBinder.Entries[StateHolder.ResultIndex].MaxScore.ToString() + " " + StateHolder.Texts[470] + "</div></div>";
                        }

                        TestHost.Instance.ShowNotice(notice);
                    }

                    TestHost.Instance.Content.Visibility = System.Windows.Visibility.Visible;
                    // The hint is refreshed only when its window exists and is visible.
                    if (HintWindow.Instance != null && HintWindow.Instance.Visibility == System.Windows.Visibility.Visible) {
                        HintWindow.Instance.UpdateHint();
                    }
                } else {
                    TestHost.Instance.Content.Visibility = System.Windows.Visibility.Collapsed;
                }

                if (debugWatch != null) {
                    System.Console.WriteLine("Z9: " + debugWatch.ElapsedMilliseconds.ToString());
                    debugWatch.Restart();
                }

                TestHost.Instance.IsLoadingPage = false;
                // The label is 1-based: ResultIndex 4 with 10 entries shows "5  /  10". The
                // navigator copy is updated only while the navigator is visible.
                TestHost.Instance.PageLabel.Text = (StateHolder.ResultIndex + 1).ToString() + "  /  " + DynamicBinder.Entries.Length.ToString();
                if (TestHost.Instance.PageNavigator.Visibility == System.Windows.Visibility.Visible) {
                    TestHost.Instance.NavigatorPageLabel.Text = TestHost.Instance.PageLabel.Text;
                }

                TestHost.Instance.PageIdLabel.Text = DynamicBinder.Entries[StateHolder.ResultIndex].Id.ToString();
                if (debugWatch != null) {
                    System.Console.WriteLine("Z10: " + debugWatch.ElapsedMilliseconds.ToString());
                    debugWatch.Restart();
                }

                if (TestHost.Instance != null) {
                    StateHolder.CurrentPageId = DynamicBinder.Entries[StateHolder.ResultIndex].Id;
                    int progress = ProgressCalculator.Calculate(StateHolder.ResultIndex);
                }

                if (debugWatch != null) {
                    System.Console.WriteLine("Z11: " + debugWatch.ElapsedMilliseconds.ToString());
                    debugWatch.Restart();
                }

                try {
                    // CurPage.txt under LocalRootPath gets three lines: the page Id, AccessVersion
                    // and the numeric AttemptState. Write failures are ignored.
                    string text = DynamicBinder.Entries[StateHolder.ResultIndex].Id.ToString() + "\r\n";
                    text = text + StateHolder.AccessVersion + "\r\n";
                    text += ((int) StateHolder.AttemptState).ToString();
                    System.IO.File.WriteAllText(StateHolder.LocalRootPath + "\\CurPage.txt", text);
                } catch {
                }

                if (Diagnostics2.FindingRecorder != null) {
                    Diagnostics2.FindingRecorder.Update();
                }

                // The warning box appears only when the entry needs a connection, none is
                // available and QuietMode is 0.
                if (DynamicBinder.Entries[StateHolder.ResultIndex].NeedsConnection) {
                    if (!MaintenanceRunner.HasConnection() && StateHolder.QuietMode == 0) {
                        System.Windows.MessageBoxResult messageBoxResult = System.Windows.MessageBox.Show(StateHolder.Texts[569], StateHolder.Texts[1], System.Windows.MessageBoxButton.OK);
                    }
                }

                // WasCompleted keeps the completion state the page had when it was opened.
                if (DynamicBinder.Entries[StateHolder.ResultIndex].IsCompleted) {
                    DynamicBinder.Entries[StateHolder.ResultIndex].WasCompleted = true;
                } else {
                    DynamicBinder.Entries[StateHolder.ResultIndex].WasCompleted = false;
                }

                // Only the first page shown in the Ready state moves the session to Running and
                // calls OnSessionStarted; later calls find Running and skip it.
                if (StateHolder.SessionState == Difficulty.SessionStateKind.Ready) {
                    StateHolder.SessionState = Difficulty.SessionStateKind.Running;
                    OnSessionStarted();
                }

                // Each page gets a reset idle monitor and a new TaskStopwatch. SessionWatch
                // resumes except for an invitation test that is paused.
                StateHolder.IdleMonitor.Reset();
                StateHolder.TaskStopwatch = System.Diagnostics.Stopwatch.StartNew();
                if (StateHolder.TestType != Difficulty.TEST_TYPES.INVITATION || !StateHolder.IsPaused) {
                    StateHolder.SessionWatch.Start();
                }

                if (HintWindow.Instance != null) {
                    // If showing the hint window throws, the instance is cleared so later pages no
                    // longer try to show it.
                    try {
                        HintWindow.Instance.Show();
                    } catch {
                        HintWindow.Instance = null;
                    }
                }

                if (debugWatch != null) {
                    System.Console.WriteLine("Z12: " + debugWatch.ElapsedMilliseconds.ToString());
                    debugWatch.Restart();
                }
            } catch (System.Exception ex) {
                // Errors are reported with the message, the page Id at ResultIndex and a test
                // description, and are not rethrown, so the re-enabling steps below still run.
                BillingService.Report("ERROR_END:context.Cursor.IdSalle", "ERR=" + ex.Message + "\r\nPage: idSalle:" + DynamicBinder.Entries[StateHolder.ResultIndex].Id.ToString() + "\r\ncurrentTest=" + MaintenanceRunner.DescribeCurrentTest(true), false);
            }

            // Runs after the try block, so navigation is refreshed and re-enabled even after a
            // logged error; on the type 3 early return RunTest does this.
            RefreshNavigation(true, true);
            if (TestHost.Instance != null) {
                TestHost.Instance.PreviousButton.IsEnabled = true;
                TestHost.Instance.PageNavigator.IsEnabled = true;
                TestHost.Instance.NextButton.IsEnabled = true;
            }
        }
    }
}
