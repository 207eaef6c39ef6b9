/*
 * Runs one selected entry from start to finish and records its outcome, with static fields as
 * state shared with the handlers and the window. ProcessEntry first clears the previous run: it
 * resets the fields below and the shared record, deletes leftover files, closes applications and
 * removes earlier result views from the host. It then dispatches on the entry's Category and, for
 * category 0, on its id range or AppType to a handler. An exception during dispatch either
 * restarts the whole entry or is reported. Otherwise the method ends by restoring the window,
 * stopping the progress timer, clearing the busy state and saving the result.
 */
namespace Validation {
    internal partial class ProgressCalculator {
        /// <summary>
        /// Static run state shared across calls. ProcessEntry resets the values from StatusText
        /// down to EndOffset at the start of each entry, so nothing from a previous entry carries
        /// over.
        /// </summary>
        public static CacheFiles Cache;
        public static PrimaryResult Primary;
        public static MainWindow Timeline;
        public static SecondaryResult Secondary;
        public static string StatusText;
        public static string ErrorText;
        public static string LastText;
        public static int RetryCount;
        public static int AttemptCount;
        public static bool IsCancelled;
        public static bool IsPaused;
        public static double StartOffset;
        public static double EndOffset;
        /// <summary>
        /// Blocks the exception handler from starting a second restart while a restarted
        /// ProcessEntry is still on the stack, which keeps the recursion at one level.
        /// </summary>
        private static bool retryInProgress;
        /// <summary>
        /// Runs the entry at position index in DynamicBinder.Entries. Every return gives 0, so
        /// callers learn the outcome only through StateHolder.LastState and the saved result. An
        /// index outside Entries throws before the guarded block and is not caught here.
        /// </summary>
        public static int ProcessEntry(int index) {
            StateHolder.Variables = new System.Collections.Generic.Dictionary<string, string>();
            // The host window stays topmost while the cleanup runs and is released again once the
            // print job files are gone.
            TestHost.Instance.Topmost = true;
            MemoryCleaner.Refresh();
            StatusText = "";
            ErrorText = "";
            LastText = "";
            RetryCount = 0;
            AttemptCount = 0;
            IsCancelled = false;
            IsPaused = false;
            StartOffset = 0;
            EndOffset = 0;
            // Removes four leftover files under the database path. Their names come from the
            // string table.
            MaintenanceRunner.DeleteFile(StateHolder.DatabasePath + StringTable.Decode(450329), true);
            MaintenanceRunner.DeleteFile(StateHolder.DatabasePath + StringTable.Decode(752057), true);
            MaintenanceRunner.DeleteFile(StateHolder.DatabasePath + StringTable.Decode(513652), true);
            MaintenanceRunner.DeleteFile(StateHolder.DatabasePath + StringTable.Decode(1325604), true);
            // Closes running applications before the entry starts, so the handlers begin from a
            // fresh process state.
            MaintenanceRunner.CloseApplications();
            // Result views created by an earlier category 1 to 5 or 7 entry are detached from the
            // host here. Each field is only replaced, never cleared, so the null checks matter
            // only before the first such entry.
            if (Primary != null) {
                TestHost.Instance.RemoveResult(Primary);
            }
            if (Secondary != null) {
                TestHost.Instance.RemoveResult(Secondary);
            }
            MaintenanceRunner.Records = new MaintenanceRunner.RecordSettings[1];
            StateHolder.IsCompleted = false;
            int entryId = DynamicBinder.Entries[index].Id;
            StateHolder.SelectedIndex = index;
            // A one-element array is created first, then handed by ref so LoadFlags can fill it
            // for this entry's id or replace it.
            MaintenanceRunner.SharedFlags = new int[1];
            MaintenanceRunner.LoadFlags(DynamicBinder.Entries[index].Id, ref MaintenanceRunner.SharedFlags);
            // Clears the shared record so that a handler starts with no active item, zero counts
            // and empty text.
            StateHolder.Record.IsActive = false;
            StateHolder.Record.Count = 0;
            StateHolder.Record.Total = 0;
            StateHolder.Record.Text = "";
            StateHolder.Record.Index = 0;
            StateHolder.Record.IsDone = false;
            // Output and temporary files from a previous print job are deleted when their paths
            // are set and exist. Errors such as a locked file are swallowed, so a failed delete
            // never stops the entry from running.
            if (PrintJob.Config.FilePath != null) {
                if (PrintJob.Config.FilePath != "") {
                    if (System.IO.File.Exists(PrintJob.Config.FilePath)) {
                        try {
                            System.IO.File.Delete(PrintJob.Config.FilePath);
                        } catch {
                        }
                    }
                }
            }
            if (PrintJob.Config.TempPath != null) {
                if (PrintJob.Config.TempPath != "") {
                    if (System.IO.File.Exists(PrintJob.Config.TempPath)) {
                        try {
                            System.IO.File.Delete(PrintJob.Config.TempPath);
                        } catch {
                        }
                    }
                }
            }
            if (PrintJob.PendingContext.FilePath != null) {
                if (PrintJob.PendingContext.FilePath != "") {
                    if (System.IO.File.Exists(PrintJob.PendingContext.FilePath)) {
                        try {
                            System.IO.File.Delete(PrintJob.PendingContext.FilePath);
                        } catch {
                        }
                    }
                }
            }
            if (PrintJob.PendingContext.TempPath != null) {
                if (PrintJob.PendingContext.TempPath != "") {
                    if (System.IO.File.Exists(PrintJob.PendingContext.TempPath)) {
                        try {
                            System.IO.File.Delete(PrintJob.PendingContext.TempPath);
                        } catch {
                        }
                    }
                }
            }
            // LastState starts as Ok. It is the value the exception handler checks for a restart
            // and the value SaveResult stores, so an entry whose handler never sets it is saved as
            // Ok.
            StateHolder.ErrorCount = 0;
            StateHolder.LastState = Difficulty.PrinterStates.Ok;
            TestHost.Instance.Topmost = false;
            MemoryCleaner.Refresh();
            try {
                switch (DynamicBinder.Entries[index].Category) {
                case 0:
                    // The progress timer runs only when the main window exists and the public host
                    // mode is selected. It ticks every 2000 ms, or every 500 ms when the entry's
                    // Speed is 2. It is stopped after dispatch, whatever the outcome.
                    if (MainWindowAccess.Instance != null && Difficulty.SelectedVisibility == Difficulty.HostModeKind.Public) {
                        MainWindowAccess.Instance.ProgressTimer.Interval = new System.TimeSpan(0, 0, 0, 0, 2000);
                        if (DynamicBinder.Entries[index].Speed == 2) {
                            MainWindowAccess.Instance.ProgressTimer.Interval = new System.TimeSpan(0, 0, 0, 0, 500);
                        }
                        MainWindowAccess.Instance.ProgressTimer.Start();
                    }
                    // Ids 16500 to 17000 inclusive are graded by ExcelGrader instead of the
                    // AppType handlers. Only 16500 to 16505 first close a process, and only in
                    // public mode with a reset requested or forced. The other ids in the range go
                    // straight to grading.
                    if (entryId >= 16500 && entryId <= 17000) {
                        switch (entryId) {
                        case 16500:
                        case 16501:
                            if (Difficulty.SelectedVisibility == Difficulty.HostModeKind.Public) {
                                if (StateHolder.ResetRequested || StateHolder.ResetForced) {
                                    MaintenanceRunner.CloseProcess(StringTable.Decode(1325621));
                                }
                            }
                            break;
                        case 16502:
                        case 16503:
                            if (Difficulty.SelectedVisibility == Difficulty.HostModeKind.Public) {
                                if (StateHolder.ResetRequested || StateHolder.ResetForced) {
                                    bool closed = MaintenanceRunner.CloseProcess(StringTable.Decode(1325640));
                                }
                            }
                            break;
                        case 16504:
                            if (Difficulty.SelectedVisibility == Difficulty.HostModeKind.Public) {
                                if (StateHolder.ResetRequested || StateHolder.ResetForced) {
                                    bool closedFirst = MaintenanceRunner.CloseProcess(StringTable.Decode(1325663));
                                    bool closedSecond = MaintenanceRunner.CloseProcess(StringTable.Decode(1325663));
                                }
                            }
                            break;
                        case 16505:
                            if (Difficulty.SelectedVisibility == Difficulty.HostModeKind.Public) {
                                if (StateHolder.ResetRequested || StateHolder.ResetForced) {
                                    bool closedLast = MaintenanceRunner.CloseProcess(StringTable.Decode(1325688));
                                }
                            }
                            break;
                        }
                        // The grader receives the reset state before ResetRequested is cleared, so
                        // a request applies to this one grading only. ResetForced is left as it
                        // is.
                        ExcelGrader grader = new ExcelGrader(StateHolder.ResetRequested || StateHolder.ResetForced);
                        StateHolder.ResetRequested = false;
                        // The first pass uses variant 0. A second pass runs only when NeedsRetry
                        // reports it, and uses the Variant of the entry at
                        // StateHolder.ResultIndex.
                        grader.Evaluate(entryId, 0, false);
                        if (grader.NeedsRetry()) {
                            grader.Evaluate(entryId, DynamicBinder.Entries[StateHolder.ResultIndex].Variant, false);
                        }
                    } else {
                        // When an override is active, LimitValue becomes both the time limit and
                        // the remaining time of the entry at ResultIndex before its handler
                        // starts.
                        if (StateHolder.OverrideLimit) {
                            DynamicBinder.Entries[StateHolder.ResultIndex].TimeLimit = StateHolder.LimitValue;
                            DynamicBinder.Entries[StateHolder.ResultIndex].TimeRemaining = StateHolder.LimitValue;
                        }
                        // Each AppType has its own handler, and the handlers' return values are
                        // not used. An AppType with no case runs nothing, and the method goes
                        // straight on to cleanup and saving.
                        switch (DynamicBinder.Entries[index].AppType) {
                        case 2:
                            int textResult = ProcessTextReader.Run(entryId);
                            break;
                        case 3:
                            int wordResult = MissingArgs.Run(entryId);
                            break;
                        case 4:
                            int excelResult = ExcelHost.Run(entryId);
                            break;
                        case 5:
                            int dynamicResult = DynamicCallSites3.Run(entryId);
                            break;
                        case 6:
                            int slideResult = SlideColorizer.Run(entryId);
                            break;
                        case 7:
                            int handlerSevenResult = HandlerSeven.Run(entryId);
                            break;
                        case 8:
                            int outlookResult = OutlookConfigurator.Run(entryId);
                            break;
                        case 9:
                            CommandDispatcher.Dispatch(entryId);
                            break;
                        case 16:
                            int pruneResult = EntryPruner.RunCommand(entryId);
                            break;
                        case 17:
                        case 19:
                            int probeResult = SessionProbe.Run(entryId);
                            break;
                        case 18:
                            int handledResult = ResultHandler.HandleResult(entryId);
                            break;
                        case 20:
                            ProjectApplicationHost.Run(entryId);
                            break;
                        case 53:
                            PathParts.Run(entryId);
                            break;
                        case 54:
                            int commandResult = CommandRunner.Dispatch(entryId);
                            break;
                        case 55:
                            HandlerFiftyFive.Run(entryId);
                            break;
                        case 56:
                            int handlerFiftySixResult = HandlerFiftySix.Run(entryId);
                            break;
                        case 92:
                            int handlerNinetyTwoResult = HandlerNinetyTwo.Run(entryId);
                            break;
                        case 94:
                            int navigateResult = Models.Navigate(entryId, 0);
                            break;
                        }
                    }
                    break;
                case 1:
                case 2:
                case 4:
                case 5:
                case 7:
                    // Categories 1, 2, 4, 5 and 7 share PrimaryResult, and category 3 uses
                    // SecondaryResult. No handler runs for them here. Each new object only records
                    // the entry index and is removed from the host at the start of the next entry.
                    // Any other category does nothing.
                    Primary = new PrimaryResult();
                    Primary.EntryIndex = index;
                    break;
                case 3:
                    Secondary = new SecondaryResult();
                    Secondary.EntryIndex = index;
                    break;
                }
            } catch (System.Exception ex) {
                // A restart needs both conditions: the message must contain a marker from the
                // string table, and LastState must be one of the fourteen record states in the
                // list. The 100 ms pause after closing a process comes before the rerun.
                if (ex.Message.Contains(StringTable.Decode(1143733))) {
                    bool shouldRetry = new System.Collections.Generic.List<Difficulty.PrinterStates>(){Difficulty.PrinterStates.RecordNotFound, Difficulty.PrinterStates.RecordLocked, Difficulty.PrinterStates.RecordConflict, Difficulty.PrinterStates.RecordStale, Difficulty.PrinterStates.RecordTooLarge, Difficulty.PrinterStates.RecordTooSmall, Difficulty.PrinterStates.RecordInvalid, Difficulty.PrinterStates.RecordDeleted, Difficulty.PrinterStates.RecordArchived, Difficulty.PrinterStates.RecordHidden, Difficulty.PrinterStates.RecordDuplicate, Difficulty.PrinterStates.RecordMissingField, Difficulty.PrinterStates.RecordTypeMismatch, Difficulty.PrinterStates.RecordVersionMismatch}.Contains(StateHolder.LastState);
                    if (shouldRetry && !retryInProgress) {
                        MaintenanceRunner.CloseProcess(StringTable.Decode(1143706));
                        System.Threading.Thread.Sleep(100);
                        // The retry re-runs the whole entry from the top, including every reset
                        // and delete. It happens once, and the retried run reports and saves the
                        // result itself.
                        retryInProgress = true;
                        try {
                            ProcessEntry(index);
                        } finally {
                            retryInProgress = false;
                        }
                        return 0;
                    }
                }
                // Every failure while building or sending the report is swallowed, so an error in
                // reporting cannot skip the window restore and the SaveResult call below.
                try {
                    // Looks for a Win32Exception as the exception itself, then as its inner
                    // exception, then one level deeper. The level is written into the report only
                    // when one is found: 1 for the exception itself, 3 for its inner exception, 4
                    // for the one below that.
                    var win32Error = ex as System.ComponentModel.Win32Exception;
                    int level = 1;
                    if (win32Error == null) {
                        win32Error = ex as System.ComponentModel.Win32Exception;
                        level = 2;
                    }
                    if (win32Error == null) {
                        win32Error = ex.InnerException as System.ComponentModel.Win32Exception;
                        level = 3;
                    }
                    if (win32Error == null && ex.InnerException != null) {
                        win32Error = ex.InnerException.InnerException as System.ComponentModel.Win32Exception;
                        level = 4;
                    }
                    string firstPattern = StringTable.Decode(1325713);
                    string secondPattern = StringTable.Decode(1325762);
                    string thirdPattern = StringTable.Decode(1325801);
                    // Each pattern is tested against the lowercased, trimmed message. A match
                    // shows a warning box built from StateHolder.Texts entries, and it is shown
                    // once however many patterns match.
                    if (ex.Message.ToLower().Trim().Contains(firstPattern) || (ex.Message.ToLower().Trim().Contains(secondPattern) || ex.Message.ToLower().Trim().Contains(thirdPattern))) {
                        System.Windows.MessageBoxResult answer = System.Windows.MessageBox.Show(StateHolder.Texts[177] + StringTable.Decode(19126) + ex.Message + System.Environment.NewLine + StateHolder.Texts[229], StateHolder.Texts[1], System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Exclamation);
                    }
                    string report = StringTable.Decode(1325848) + ex.Message;
                    if (win32Error != null) {
                        report = report + StringTable.Decode(1325901) + level.ToString() + StringTable.Decode(1325944) + win32Error.Message;
                    }
                    // With Tier 0 the wrapped report is sent through BillingService under a
                    // subject that contains the entry id. Any other tier appends the report to a
                    // local file whose name contains the entry id.
                    if (StateHolder.Tier == 0) {
                        report = StringTable.Decode(1325977) + report + StringTable.Decode(1326030);
                        BillingService.Report(StringTable.Decode(1326059) + entryId.ToString() + StringTable.Decode(16030), report, false);
                    } else {
                        System.IO.File.AppendAllText(StringTable.Decode(1326112) + entryId.ToString() + StringTable.Decode(1326159), report + StringTable.Decode(1326254));
                    }
                } catch {
                }
            }
            StateHolder.PendingText = "";
            // Only when the window is not already topmost is it briefly made topmost and laid out,
            // then released. The second null check guards against the instance being gone after
            // the first refresh.
            if (TestHost.Instance != null) {
                if (!TestHost.Instance.Topmost) {
                    TestHost.Instance.Topmost = true;
                    TestHost.Instance.UpdateLayout();
                    MemoryCleaner.Refresh();
                    if (TestHost.Instance != null) {
                        TestHost.Instance.Topmost = false;
                        TestHost.Instance.UpdateLayout();
                        MemoryCleaner.Refresh();
                    }
                }
            }
            if (MainWindowAccess.Instance != null) {
                MainWindowAccess.Instance.ProgressTimer.Stop();
            }
            MaintenanceRunner.SetBusy(false);
            // The result is saved under the entry's Id with the current LastState. This runs after
            // a normal run and after a reported exception. After a restart it runs inside the
            // nested call, not again in the outer one.
            MaintenanceRunner.SaveResult(DynamicBinder.Entries[index].Id, StateHolder.AccessVersion, StateHolder.LastState, StateHolder.SessionId);
            return 0;
        }
    }
}
