/*
 * Builds and starts a test session. It keeps the main window on a progress page while it gates the
 * session on activation, prerequisites and payment. It then reads one question XML per saved item
 * from an archive and fills DynamicBinder.Entries with the variant, files, groups and timing that
 * fit the mode settings in StateHolder. Afterwards it sets license and access state, restores
 * earlier answers, orders the items, shows warnings and hands control to ExamRunner. State flows
 * through static holders, so later steps depend on the order of earlier ones.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Web.Script.Serialization;
using System.Windows;
using System.Xml;

namespace Validation {
    public static partial class MaintenanceRunner {
        /// <summary>
        /// Returns true once the session has been handed to ExamRunner and false on any early exit.
        /// answers must hold at least one element, because answers[0] is read without a length
        /// check. savedItems is passed by ref because ApplySavedOrder and ExamRunner.PrepareOrder
        /// receive it by ref near the end. previousAnswers is by ref because the resume branch
        /// writes restored Projects, Tree and State into its elements before they are merged into
        /// the entries. level and software are passed on to SetLevelAndSoftware.
        /// </summary>
        public static bool PrepareTestSession(BusyScope.AnswerItem[] answers, ref BusyScope.SavedItem[] savedItems, ref DynamicBinder.Answer[] previousAnswers, int level, int software, int unit, int foreas, string language) {
            // Started first so the wait loop near the end can keep the progress page on screen for
            // at least four seconds counted from this point, however fast the loading was.
            Stopwatch stopwatch = new Stopwatch();
            stopwatch.Start();
            double step;
            int i, j;
            Random random;
            List<int> paidIds;
            bool needsLicenseCheck, showWarning, showModeWarning;
            // Only the window setup is guarded here; an exception shows its message and returns
            // false before any session state has been touched. Exceptions thrown later in the
            // method are not caught by this block.
            try {
                MainWindowHost.Reset(true);
                MainWindowHost.Instance.SetStatus("");
                // The progress page counts eleven steps; each ShowProgress call below passes the step
                // value and then increments it, so adding or removing a status line changes the
                // shown progress.
                MainWindowHost.Instance.SetStepCount(11d);
                // Navigating, showing the window and forcing a layout pass makes the progress page
                // visible before the long load below starts.
                MainWindowAccess.Instance.ContentFrame.Navigate(MainWindowHost.Instance);
                MainWindowAccess.Instance.Visibility = Visibility.Visible;
                MainWindowAccess.Instance.ContentFrame.UpdateLayout();
                MemoryCleaner.Refresh();
                // The main window stays disabled until the end of the method; each early return
                // below re-enables it, either directly or through ShowQuestionLoadError.
                MainWindowAccess.Instance.SetEnabled(false);
            } catch (Exception ex) {
                MessageBox.Show(ex.Message);
                return false;
            }
            // The resume branch adds a twelfth ShowProgress call, so a resumed session passes the
            // values 0 through 11 while a fresh one passes 0 through 10.
            step = 0d;
            // After VersionsPrepared is set, later calls skip this block. Each raw value has a
            // decoded marker removed, goes through NormalizeVersion with 1, and is round-tripped
            // through System.Version so the stored text is in Version.ToString form. A string the
            // Version constructor cannot parse throws here, outside any try block.
            if (!VersionsPrepared) {
                StateHolder.ProductVersion1 = new Version(NormalizeVersion(StateHolder.RawVersion1.Replace(StringTable.Decode(22459), ""), 1)).ToString();
                StateHolder.ProductVersion2 = new Version(NormalizeVersion(StateHolder.RawVersion2.Replace(StringTable.Decode(22459), ""), 1)).ToString();
                StateHolder.ProductVersion3 = new Version(NormalizeVersion(StateHolder.RawVersion3.Replace(StringTable.Decode(22459), ""), 1)).ToString();
                StateHolder.ProductVersion4 = new Version(NormalizeVersion(StateHolder.RawVersion4.Replace(StringTable.Decode(22459), ""), 1)).ToString();
                // Unlike the other five, RawVersion5 is normalised without removing the decoded
                // marker first.
                StateHolder.ProductVersion5 = new Version(NormalizeVersion(StateHolder.RawVersion5, 1)).ToString();
                StateHolder.ProductVersion6 = new Version(NormalizeVersion(StateHolder.RawVersion6.Replace(StringTable.Decode(22459), ""), 1)).ToString();
                VersionsPrepared = true;
            }
            StateHolder.IsPaused = false;
            ClearTemporaryState();
            BillingService.CheckSubscription();
            // The activation check applies only when RequestOptions.ServerName differs from a
            // decoded value and the host mode is Active; review sessions pass even without
            // activation.
            if (RequestOptions.ServerName != StringTable.Decode(1668033) && Difficulty.Current2 == Difficulty.HostModeKind.Active) {
                if (!IsActivated() && !StateHolder.IsReview) {
                    // Early exit: go back to the calling page, clear MainWindowHost.Instance and
                    // re-enable the main window before returning false.
                    ReturnToPreviousPage();
                    MainWindowHost.Instance = null;
                    MainWindowAccess.Instance.SetEnabled(true);
                    return false;
                }
            }
            OutlookConfigurator.IsConfigured = false;
            OutlookConfigurator.Status = OutlookConfigurator.ConfigStatus.Pending;
            SetLevelAndSoftware(level, software);
            BillingService.ResetCounters();
            // Test types without a case here, such as ASSESSMENT and BENCHMARK, keep whatever
            // TestTitle was set before; WRONG and MYLIST share the same text.
            switch (StateHolder.TestType) {
            case Difficulty.TEST_TYPES.NORMAL:
                StateHolder.TestTitle = StateHolder.Texts[708];
                break;
            case Difficulty.TEST_TYPES.WRONG:
            case Difficulty.TEST_TYPES.MYLIST:
                StateHolder.TestTitle = StateHolder.Texts[707];
                break;
            case Difficulty.TEST_TYPES.RANDOM:
                StateHolder.TestTitle = StateHolder.Texts[706];
                break;
            case Difficulty.TEST_TYPES.IDS:
                StateHolder.TestTitle = StateHolder.Texts[705];
                break;
            }
            // The stage is reset before the prerequisite check. i and j are reused as loop
            // counters throughout the method.
            Difficulty.CurrentStage = Difficulty.Stage.Initial;
            i = 0;
            j = 0;
            // When prerequisites fail and the preferences were changed but not saved, they are
            // restored before leaving, so the failed attempt does not leave edited settings in
            // effect.
            if (!CheckPrerequisites()) {
                if (StateHolder.Preferences.Dirty && !StateHolder.Preferences.Saved) {
                    RestoreSettings(true);
                }
                ReturnToPreviousPage();
                MainWindowHost.Instance = null;
                MainWindowAccess.Instance.SetEnabled(true);
                return false;
            }
            // A single project answer takes its quiz options from the matching custom entry in
            // StateHolder.TestProjects. The loop has no break, so if several custom entries share
            // the id, the last one wins. If none match, the options stay as they were.
            if (answers[0].IsProject && answers.Count() == 1) {
                foreach (BusyScope.SavedPoint savedProject in StateHolder.TestProjects) {
                    if (savedProject.QuestionId == answers[0].Id && savedProject.IsCustom) {
                        // The current ExamMode and ImmediateFeedback are stored at index 0 and 1
                        // of PreviousOptions before the project overwrites them; any exception
                        // while doing so is ignored.
                        try {
                            StateHolder.PreviousOptions = null;
                            StateHolder.PreviousOptions = new List<bool>();
                            StateHolder.PreviousOptions.Add(RequestOptions.QuizOptions.ExamMode);
                            StateHolder.PreviousOptions.Add(RequestOptions.QuizOptions.ImmediateFeedback);
                        } catch {
                        }
                        RequestOptions.QuizOptions.ShuffleQuestions = savedProject.ShuffleQuestions;
                        RequestOptions.QuizOptions.Level = savedProject.Level;
                        RequestOptions.QuizOptions.ImmediateFeedback = savedProject.ImmediateFeedback;
                        // Derived after ImmediateFeedback has been replaced, so the session state
                        // follows the project's setting rather than the previous one.
                        StateHolder.CurrentState = RequestOptions.QuizOptions.ImmediateFeedback ? Difficulty.SessionState.WithFeedback : Difficulty.SessionState.WithoutFeedback;
                        RequestOptions.QuizOptions.ExamMode = savedProject.ExamMode;
                        RequestOptions.QuizOptions.ReviewMode = savedProject.ReviewMode;
                        // A zero or negative project time limit leaves the current RequestOptions
                        // time limit in place.
                        if (savedProject.TimeLimit > 0) {
                            RequestOptions.QuizOptions.TimeLimit = savedProject.TimeLimit;
                        }
                    }
                }
            } else {
                // For ordinary selections, shuffling and review mode are always turned off, so the
                // SortKey below falls back to question ids or positions.
                RequestOptions.QuizOptions.ShuffleQuestions = false;
                RequestOptions.QuizOptions.ReviewMode = false;
                StateHolder.CurrentState = RequestOptions.QuizOptions.ImmediateFeedback ? Difficulty.SessionState.WithFeedback : Difficulty.SessionState.WithoutFeedback;
                // Assessment and benchmark tests are forced to the Exam level even with ExamMode
                // off. In Practice the time limit is cleared to zero, which later lets the
                // per-question times add up inside the loading loop.
                if (RequestOptions.QuizOptions.ExamMode || StateHolder.TestType == Difficulty.TEST_TYPES.ASSESSMENT || StateHolder.TestType == Difficulty.TEST_TYPES.BENCHMARK) {
                    RequestOptions.QuizOptions.Level = Difficulty.QuizLevel.Exam;
                } else {
                    RequestOptions.QuizOptions.Level = Difficulty.QuizLevel.Practice;
                    RequestOptions.QuizOptions.TimeLimit = 0;
                }
            }
            ShowProgress(StateHolder.Texts[499], false, step++);
            CloseOfficeSessions();
            ShowProgress(StateHolder.Texts[500], false, step++);
            CloseOpenDocuments();
            ShowProgress(StateHolder.Texts[501], false, step++);
            ShowProgress(StateHolder.Texts[502], false, step++);
            // Review and resumed sessions keep their existing TimeLimitSeconds. A fresh session
            // starts from zero and takes the configured limit only in exam mode with a positive
            // value. Otherwise the per-question accumulation in the loop decides it, but only when
            // the configured limit is zero.
            if (!StateHolder.IsReview && !StateHolder.IsResumed) {
                StateHolder.TimeLimitSeconds = 0;
                if (RequestOptions.QuizOptions.ExamMode && RequestOptions.QuizOptions.TimeLimit > 0) {
                    StateHolder.TimeLimitSeconds = RequestOptions.QuizOptions.TimeLimit;
                }
            }
            ShowProgress(StateHolder.Texts[174], false, step++);
            // One entry per saved item, in the same order, so Entries[i] corresponds to
            // savedItems[i] throughout the loop below.
            DynamicBinder.Entries = new DynamicBinder.Answer[savedItems.Length];
            // The questions as the question window reads them when the test begins (ExamRunner.Launch).
            StateHolder.Questions = savedItems.Select(item => new StateHolder.QUESTION()).ToArray();
            // Seeded from the millisecond part of the clock, a value from 0 to 999, so the shuffle
            // keys come from one of at most 1000 sequences.
            random = new Random(DateTime.Now.Millisecond);
            // Ids of items flagged as paid; when none are flagged, the billing lookup is skipped
            // entirely.
            paidIds = new List<int>();
            for (i = 0; i < savedItems.Length; i++) {
                if (savedItems[i].RequiresPayment) {
                    paidIds.Add(savedItems[i].QuestionId);
                }
            }
            if (paidIds.Count > 0) {
                BenchmarkResults.ResultItem[] results = new BenchmarkResults.ResultItem[0];
                // LoadEntries fills results by ref, and every returned item is then checked. The
                // first one that fails VerifyPayment shows the reason it returned and aborts the
                // whole session, even if the other items were fine.
                BillingService.LoadEntries(paidIds.ToArray(), StateHolder.AccountKeys, ref results);
                foreach (BenchmarkResults.ResultItem result in results) {
                    string reason = "";
                    if (!VerifyPayment(result.Uid, ref reason)) {
                        MessageBox.Show(MainWindowAccess.Instance, StateHolder.Texts[891] + Environment.NewLine + Environment.NewLine + reason, StateHolder.Texts[1], MessageBoxButton.OK, MessageBoxImage.Exclamation);
                        ReturnToPreviousPage();
                        MainWindowHost.Instance = null;
                        MainWindowAccess.Instance.SetEnabled(true);
                        return false;
                    }
                }
            }
            ShowProgress(StateHolder.Texts[173], false, step++);
            // Main loading loop: builds Entries[i] from savedItems[i] and the question XML,
            // returning false on the first question that cannot be read.
            for (i = 0; i < savedItems.Length; i++) {
                DynamicBinder.Entries[i] = new DynamicBinder.Answer();
                // An item whose saved file list is empty is marked new.
                DynamicBinder.Entries[i].IsNew = savedItems[i].Files.Length == 0;
                DynamicBinder.Entries[i].Id = savedItems[i].QuestionId;
                DynamicBinder.Entries[i].Origin = savedItems[i].Origin;
                DynamicBinder.Entries[i].RequiresPayment = savedItems[i].RequiresPayment;
                DynamicBinder.Entries[i].Category = savedItems[i].Category;
                // Keeps the original position as the sort key when resume data exists and the
                // order must stay stable (no shuffle, or a review or resumed session). Otherwise a
                // shuffled test gets a random key in [0, 1) and an unshuffled one uses the
                // question id. For saved ids 42, 7 and 19 with no shuffle and no resume data, the
                // keys are 42, 7 and 19.
                if (StateHolder.ResumeData.Length > 0 && (!RequestOptions.QuizOptions.ShuffleQuestions || StateHolder.IsReview || StateHolder.IsResumed)) {
                    DynamicBinder.Entries[i].SortKey = i;
                } else {
                    DynamicBinder.Entries[i].SortKey = RequestOptions.QuizOptions.ShuffleQuestions ? random.NextDouble() : savedItems[i].QuestionId;
                }
                // A non-negative StartIndex without shuffling overrides the choice above with the
                // position; in the id example the keys become 0, 1 and 2.
                if (StateHolder.StartIndex >= 0 && !RequestOptions.QuizOptions.ShuffleQuestions) {
                    DynamicBinder.Entries[i].SortKey = i;
                }
                // Both archive paths share this prefix, and the second path's decoded suffix is
                // also the suffix of each entry name below. The using block disposes the reader on
                // every exit, including the early returns inside it.
                string dataPrefix = StateHolder.DataFolder + StringTable.Decode(1668044) + StateHolder.AccessVersion;
                using (ArchiveReader archive = new ArchiveReader(dataPrefix + StringTable.Decode(315961), dataPrefix + StringTable.Decode(315968), StringTable.Decode(1668057), StringTable.Decode(1668146))) {
                    // TryFindEntry fills entryId, which ReadEntry then needs to locate the entry.
                    Guid entryId = default(Guid);
                    string entryName = StringTable.Decode(1668235) + savedItems[i].QuestionId.ToString() + StringTable.Decode(315968);
                    // Each load failure below shows a specific message text index with a caption
                    // index and the question id, then returns false. The entries already built
                    // stay in DynamicBinder.Entries.
                    if (!archive.TryFindEntry(entryName, ref entryId)) {
                        ShowQuestionLoadError(172, 171, savedItems[i].QuestionId);
                        return false;
                    }
                    byte[] content = archive.ReadEntry(entryName, entryId, true);
                    if (content.Length == 0) {
                        ShowQuestionLoadError(170, 171, savedItems[i].QuestionId);
                        return false;
                    }
                    // Entry bytes are read as UTF-8. With XmlResolver cleared, LoadXml does not
                    // fetch external resources referenced by the document.
                    string xml = Encoding.UTF8.GetString(content);
                    XmlDocument document = new XmlDocument();
                    document.XmlResolver = null;
                    // A document that is not well-formed XML ends the session with message 169.
                    try {
                        document.LoadXml(xml);
                    } catch {
                        ShowQuestionLoadError(169, 164, savedItems[i].QuestionId);
                        return false;
                    }
                    // All other lookups for this question are relative to this root node; without
                    // it, the question is rejected with message 168.
                    XmlNode root = document.SelectSingleNode(StringTable.Decode(1668252));
                    if (root == null) {
                        ShowQuestionLoadError(168, 164, savedItems[i].QuestionId);
                        return false;
                    }
                    // Times are zeroed first and set only from the chosen variant further down.
                    DynamicBinder.Entries[i].DefaultTime = 0;
                    DynamicBinder.Entries[i].PreferredTime = 0;
                    // These fields are required. A missing node throws NullReferenceException and
                    // a non-numeric value throws FormatException, and neither is caught in this
                    // method. ShowWarning is set false here and later replaced by the variant's
                    // optional flag.
                    DynamicBinder.Entries[i].Complexity = Convert.ToInt32(root.SelectSingleNode(StringTable.Decode(321478)).InnerText);
                    DynamicBinder.Entries[i].StepCount = Convert.ToInt32(root.SelectSingleNode(StringTable.Decode(307900)).InnerText);
                    DynamicBinder.Entries[i].IsPractical = ParseFlag(root.SelectSingleNode(StringTable.Decode(1617996)).InnerText);
                    DynamicBinder.Entries[i].ShowWarning = false;
                    DynamicBinder.Entries[i].ShowModeWarning = ParseFlag(root.SelectSingleNode(StringTable.Decode(1618090)).InnerText);
                    DynamicBinder.Entries[i].AppType = Convert.ToInt32(root.SelectSingleNode(StringTable.Decode(1668273)).InnerText);
                    DynamicBinder.Entries[i].NeedsLicenseCheck = ParseFlag(root.SelectSingleNode(StringTable.Decode(1617979)).InnerText);
                    DynamicBinder.Entries[i].Format = Convert.ToInt32(root.SelectSingleNode(StringTable.Decode(1618019)).InnerText);
                    // One step per StepCount, with 1-based positions: a StepCount of 3 gives
                    // positions 1, 2 and 3. A negative count makes the array allocation throw.
                    DynamicBinder.Entries[i].Steps = new DynamicBinder.ScanState[DynamicBinder.Entries[i].StepCount];
                    for (int n = 0; n < DynamicBinder.Entries[i].Steps.Length; n++) {
                        DynamicBinder.Entries[i].Steps[n].Position = n + 1;
                        DynamicBinder.Entries[i].Steps[n].IsActive = false;
                    }
                    // Each child of the options node becomes one ItemOptions in document order.
                    // The five flags are stored as integers in the XML, and any nonzero value
                    // counts as true.
                    XmlNode optionsNode = root.SelectSingleNode(StringTable.Decode(671445));
                    DynamicBinder.Entries[i].Options = new DynamicBinder.ItemOptions[optionsNode.ChildNodes.Count];
                    for (j = 0; j < optionsNode.ChildNodes.Count; j++) {
                        XmlNode option = optionsNode.ChildNodes[j];
                        DynamicBinder.Entries[i].Options[j].Name = option.SelectSingleNode(StringTable.Decode(1348575)).InnerText;
                        DynamicBinder.Entries[i].Options[j].IsEnabled = Convert.ToInt32(option.SelectSingleNode(StringTable.Decode(1668290)).InnerText) != 0;
                        DynamicBinder.Entries[i].Options[j].IsVisible = Convert.ToInt32(option.SelectSingleNode(StringTable.Decode(1668311)).InnerText) != 0;
                        DynamicBinder.Entries[i].Options[j].IsReadOnly = Convert.ToInt32(option.SelectSingleNode(StringTable.Decode(1668338)).InnerText) != 0;
                        DynamicBinder.Entries[i].Options[j].IsRequired = Convert.ToInt32(option.SelectSingleNode(StringTable.Decode(1668359)).InnerText) != 0;
                        DynamicBinder.Entries[i].Options[j].IsHidden = Convert.ToInt32(option.SelectSingleNode(StringTable.Decode(1668384)).InnerText) != 0;
                        DynamicBinder.Entries[i].Options[j].Description = option.SelectSingleNode(StringTable.Decode(1668411)).InnerText;
                    }
                    // Picks the variant list from a fixed priority chain of mode settings. The
                    // first setting that is nonzero, whose extra condition holds and for which
                    // SelectVariantNode finds a node wins; otherwise the root's default list is
                    // used. Each branch queries twice, once to test and once to assign. A nonzero
                    // SyncStrategy with a matching node wins over CurrentMode even when both
                    // exist.
                    XmlNode variantList;
                    if (SelectVariantNode(root, (int)StateHolder.SyncStrategy, 1668449) != null && StateHolder.SyncStrategy != 0) {
                        variantList = SelectVariantNode(root, (int)StateHolder.SyncStrategy, 1668449);
                    } else if (SelectVariantNode(root, (int)StateHolder.CurrentMode, 1668449) != null && StateHolder.CurrentMode != 0) {
                        variantList = SelectVariantNode(root, (int)StateHolder.CurrentMode, 1668449);
                    } else if (SelectVariantNode(root, (int)StateHolder.ModeForType7, 1668449) != null && (StateHolder.Elevation == Difficulty.ElevationLevel.Primary || StateHolder.ForceElevated) && StateHolder.ModeForType7 != 0) {
                        variantList = SelectVariantNode(root, (int)StateHolder.ModeForType7, 1668449);
                    } else if (SelectVariantNode(root, (int)StateHolder.AltModeForType7, 1668449) != null && StateHolder.Elevation == Difficulty.ElevationLevel.Alternate && StateHolder.AltModeForType7 != 0) {
                        variantList = SelectVariantNode(root, (int)StateHolder.AltModeForType7, 1668449);
                    } else if (SelectVariantNode(root, (int)StateHolder.ModeForType17, 1668449) != null && StateHolder.ModeForType17 != 0) {
                        variantList = SelectVariantNode(root, (int)StateHolder.ModeForType17, 1668449);
                    } else if (SelectVariantNode(root, (int)StateHolder.ModeForType18, 1668449) != null && StateHolder.ModeForType18 != 0) {
                        variantList = SelectVariantNode(root, (int)StateHolder.ModeForType18, 1668449);
                    } else if (SelectVariantNode(root, (int)StateHolder.ModeForType16, 1668449) != null && StateHolder.ModeForType16 != 0) {
                        variantList = SelectVariantNode(root, (int)StateHolder.ModeForType16, 1668449);
                    } else if (SelectVariantNode(root, (int)StateHolder.Kind, 1668449) != null && ScriptHost.Mode == ScriptHost.HostKind.Basic && StateHolder.Kind != 0) {
                        variantList = SelectVariantNode(root, (int)StateHolder.Kind, 1668449);
                    } else if (SelectVariantNode(root, (int)StateHolder.Action2, 1668449) != null && ScriptHost.Mode == ScriptHost.HostKind.Ready && StateHolder.Action2 != 0) {
                        variantList = SelectVariantNode(root, (int)StateHolder.Action2, 1668449);
                    } else if (SelectVariantNode(root, StateHolder.ExtraMode1, 1668449) != null && StateHolder.ExtraMode1 != 0) {
                        variantList = SelectVariantNode(root, StateHolder.ExtraMode1, 1668449);
                    } else if (SelectVariantNode(root, StateHolder.ExtraMode2, 1668449) != null && StateHolder.ExtraMode2 != 0) {
                        variantList = SelectVariantNode(root, StateHolder.ExtraMode2, 1668449);
                    } else if (SelectVariantNode(root, StateHolder.ExtraMode3, 1668449) != null && StateHolder.ExtraMode3 != 0) {
                        variantList = SelectVariantNode(root, StateHolder.ExtraMode3, 1668449);
                    } else if (SelectVariantNode(root, StateHolder.ExtraMode4, 1668449) != null && StateHolder.ExtraMode4 != 0) {
                        variantList = SelectVariantNode(root, StateHolder.ExtraMode4, 1668449);
                    } else if (SelectVariantNode(root, (int)StateHolder.ModeForType26, 1668449) != null && StateHolder.ModeForType26 != 0) {
                        variantList = SelectVariantNode(root, (int)StateHolder.ModeForType26, 1668449);
                    } else if (SelectVariantNode(root, (int)StateHolder.ModeForType9, 1668449) != null && StateHolder.ExcelMode == Difficulty.ExcelKind.Primary && StateHolder.ModeForType9 != 0) {
                        variantList = SelectVariantNode(root, (int)StateHolder.ModeForType9, 1668449);
                    } else if (SelectVariantNode(root, (int)StateHolder.AltModeForType9, 1668449) != null && StateHolder.ExcelMode == Difficulty.ExcelKind.Secondary && StateHolder.AltModeForType9 != 0) {
                        variantList = SelectVariantNode(root, (int)StateHolder.AltModeForType9, 1668449);
                    } else {
                        variantList = root.SelectSingleNode(StringTable.Decode(1668468));
                    }
                    // Message 167 is shown when neither a mode-specific nor a default variant list
                    // exists.
                    if (variantList == null) {
                        ShowQuestionLoadError(167, 164, savedItems[i].QuestionId);
                        return false;
                    }
                    // defaultIndex ends as the last child whose code is 0, because later ones
                    // overwrite it. selected keeps the first child that matches the current
                    // settings. Null children are skipped.
                    int defaultIndex = -1;
                    int selected = -1;
                    int code = 0;
                    XmlNode variant;
                    for (j = 0; j < variantList.ChildNodes.Count; j++) {
                        variant = variantList.ChildNodes[j];
                        if (variant == null) {
                            continue;
                        }
                        // Every child must carry a numeric code node; otherwise the conversion
                        // throws and the exception leaves the method.
                        code = Convert.ToInt32(variant.SelectSingleNode(StringTable.Decode(310119)).InnerText);
                        if (code == 0) {
                            defaultIndex = j;
                        }
                        bool matched = false;
                        // Matching depends on the entry's AppType. An AppType without a case
                        // leaves matched false, so the fallback after the loop decides.
                        switch (DynamicBinder.Entries[i].AppType) {
                        // Type 1 delegates entirely to IsSupportedVariant.
                        case 1:
                            matched = IsSupportedVariant(code);
                            break;
                        case 2:
                            // Type 2 matches a variant whose code equals the CurrentMode state,
                            // but only for the seven codes listed; any other CurrentMode matches
                            // nothing.
                            matched = (StateHolder.CurrentMode == Difficulty.PrinterStates.Code5 && code == 5)
                                || (StateHolder.CurrentMode == Difficulty.PrinterStates.Code6 && code == 6)
                                || (StateHolder.CurrentMode == Difficulty.PrinterStates.Code11 && code == 11)
                                || (StateHolder.CurrentMode == Difficulty.PrinterStates.Code12 && code == 12)
                                || (StateHolder.CurrentMode == Difficulty.PrinterStates.Code13 && code == 13)
                                || (StateHolder.CurrentMode == Difficulty.PrinterStates.Code14 && code == 14)
                                || (StateHolder.CurrentMode == Difficulty.PrinterStates.Code15 && code == 15);
                            break;
                        case 3:
                        case 4:
                        case 5:
                        case 6:
                        case 8:
                        case 92:
                            // Types 3, 4, 5, 6, 8 and 92 share one code list and differ only in
                            // which mode setting is read. Type 92 reads ModeForType3, the same
                            // setting as type 3.
                            Difficulty.PrinterStates documentMode = Difficulty.PrinterStates.None;
                            if (DynamicBinder.Entries[i].AppType == 3) {
                                documentMode = StateHolder.ModeForType3;
                            }
                            if (DynamicBinder.Entries[i].AppType == 4) {
                                documentMode = StateHolder.ModeForType4;
                            }
                            if (DynamicBinder.Entries[i].AppType == 5) {
                                documentMode = StateHolder.ModeForType5;
                            }
                            if (DynamicBinder.Entries[i].AppType == 6) {
                                documentMode = StateHolder.ModeForType6;
                            }
                            if (DynamicBinder.Entries[i].AppType == 8) {
                                documentMode = StateHolder.ModeForType8;
                            }
                            if (DynamicBinder.Entries[i].AppType == 92) {
                                documentMode = StateHolder.ModeForType3;
                            }
                            // For example, ModeForType5 set to Code1016 matches a type 5 variant
                            // with code 1016 and no other.
                            matched = (documentMode == Difficulty.PrinterStates.Code1011 && code == 1011)
                                || (documentMode == Difficulty.PrinterStates.Code1012 && code == 1012)
                                || (documentMode == Difficulty.PrinterStates.Code1014 && code == 1014)
                                || (documentMode == Difficulty.PrinterStates.Code1015 && code == 1015)
                                || (documentMode == Difficulty.PrinterStates.Code1016 && code == 1016)
                                || (documentMode == Difficulty.PrinterStates.Code1019 && code == 1019)
                                || (documentMode == Difficulty.PrinterStates.Code1021 && code == 1021)
                                || (documentMode == Difficulty.PrinterStates.Code1365 && code == 1365);
                            break;
                        case 7:
                            // Type 7 reads a different setting per elevation. Primary uses
                            // ModeForType7 with codes 501 to 505, Secondary accepts only 520 and
                            // Tertiary only 521. Alternate uses AltModeForType7 with codes 28 to
                            // 31 or 33, and two different states both map to 33.
                            matched = (StateHolder.Elevation == Difficulty.ElevationLevel.Primary
                                    && ((StateHolder.ModeForType7 == Difficulty.PrinterStates.Code501 && code == 501)
                                        || (StateHolder.ModeForType7 == Difficulty.PrinterStates.Code502 && code == 502)
                                        || (StateHolder.ModeForType7 == Difficulty.PrinterStates.Code503 && code == 503)
                                        || (StateHolder.ModeForType7 == Difficulty.PrinterStates.Code504 && code == 504)
                                        || (StateHolder.ModeForType7 == Difficulty.PrinterStates.Code505 && code == 505)))
                                || (StateHolder.Elevation == Difficulty.ElevationLevel.Secondary && StateHolder.ModeForType7 == Difficulty.PrinterStates.Code520 && code == 520)
                                || (StateHolder.Elevation == Difficulty.ElevationLevel.Tertiary && StateHolder.ModeForType7 == Difficulty.PrinterStates.Code521 && code == 521)
                                || (StateHolder.Elevation == Difficulty.ElevationLevel.Alternate
                                    && ((StateHolder.AltModeForType7 == Difficulty.PrinterStates.Code28 && code == 28)
                                        || (StateHolder.AltModeForType7 == Difficulty.PrinterStates.Code29 && code == 29)
                                        || (StateHolder.AltModeForType7 == Difficulty.PrinterStates.Code30 && code == 30)
                                        || (StateHolder.AltModeForType7 == Difficulty.PrinterStates.Code31 && code == 31)
                                        || (StateHolder.AltModeForType7 == Difficulty.PrinterStates.Code33Alt && code == 33)
                                        || (StateHolder.AltModeForType7 == Difficulty.PrinterStates.Code33 && code == 33)));
                            break;
                        case 9:
                            // Type 9 under the Primary kind accepts ModeForType9 codes 800 to 804
                            // and also the CurrentMode codes used by type 2. Under the Secondary
                            // kind it accepts AltModeForType9 code 124, or 131 from either of two
                            // states.
                            matched = (StateHolder.ExcelMode == Difficulty.ExcelKind.Primary
                                    && ((StateHolder.ModeForType9 == Difficulty.PrinterStates.Code800 && code == 800)
                                        || (StateHolder.ModeForType9 == Difficulty.PrinterStates.Code801 && code == 801)
                                        || (StateHolder.ModeForType9 == Difficulty.PrinterStates.Code802 && code == 802)
                                        || (StateHolder.ModeForType9 == Difficulty.PrinterStates.Code803 && code == 803)
                                        || (StateHolder.ModeForType9 == Difficulty.PrinterStates.Code804 && code == 804)
                                        || (StateHolder.CurrentMode == Difficulty.PrinterStates.Code5 && code == 5)
                                        || (StateHolder.CurrentMode == Difficulty.PrinterStates.Code6 && code == 6)
                                        || (StateHolder.CurrentMode == Difficulty.PrinterStates.Code11 && code == 11)
                                        || (StateHolder.CurrentMode == Difficulty.PrinterStates.Code12 && code == 12)
                                        || (StateHolder.CurrentMode == Difficulty.PrinterStates.Code13 && code == 13)
                                        || (StateHolder.CurrentMode == Difficulty.PrinterStates.Code14 && code == 14)
                                        || (StateHolder.CurrentMode == Difficulty.PrinterStates.Code15 && code == 15)))
                                || (StateHolder.ExcelMode == Difficulty.ExcelKind.Secondary
                                    && ((StateHolder.AltModeForType9 == Difficulty.PrinterStates.Code124 && code == 124)
                                        || (StateHolder.AltModeForType9 == Difficulty.PrinterStates.Code131 && code == 131)
                                        || (StateHolder.AltModeForType9 == Difficulty.PrinterStates.Code131Alt && code == 131)));
                            break;
                        case 16:
                            // Type 16 accepts ModeForType16 codes 3008 to 3021, each only when the
                            // setting names that same code.
                            matched = (StateHolder.ModeForType16 == Difficulty.PrinterStates.Code3008 && code == 3008)
                                || (StateHolder.ModeForType16 == Difficulty.PrinterStates.Code3009 && code == 3009)
                                || (StateHolder.ModeForType16 == Difficulty.PrinterStates.Code3010 && code == 3010)
                                || (StateHolder.ModeForType16 == Difficulty.PrinterStates.Code3011 && code == 3011)
                                || (StateHolder.ModeForType16 == Difficulty.PrinterStates.Code3012 && code == 3012)
                                || (StateHolder.ModeForType16 == Difficulty.PrinterStates.Code3013 && code == 3013)
                                || (StateHolder.ModeForType16 == Difficulty.PrinterStates.Code3014 && code == 3014)
                                || (StateHolder.ModeForType16 == Difficulty.PrinterStates.Code3015 && code == 3015)
                                || (StateHolder.ModeForType16 == Difficulty.PrinterStates.Code3016 && code == 3016)
                                || (StateHolder.ModeForType16 == Difficulty.PrinterStates.Code3017 && code == 3017)
                                || (StateHolder.ModeForType16 == Difficulty.PrinterStates.Code3018 && code == 3018)
                                || (StateHolder.ModeForType16 == Difficulty.PrinterStates.Code3019 && code == 3019)
                                || (StateHolder.ModeForType16 == Difficulty.PrinterStates.Code3020 && code == 3020)
                                || (StateHolder.ModeForType16 == Difficulty.PrinterStates.Code3021 && code == 3021);
                            break;
                        case 17:
                        case 19:
                            // Types 17 and 19 share ModeForType17 and accept codes 2004 to 2021 in
                            // the same one-to-one way.
                            matched = (StateHolder.ModeForType17 == Difficulty.PrinterStates.Code2004 && code == 2004)
                                || (StateHolder.ModeForType17 == Difficulty.PrinterStates.Code2005 && code == 2005)
                                || (StateHolder.ModeForType17 == Difficulty.PrinterStates.Code2006 && code == 2006)
                                || (StateHolder.ModeForType17 == Difficulty.PrinterStates.Code2007 && code == 2007)
                                || (StateHolder.ModeForType17 == Difficulty.PrinterStates.Code2008 && code == 2008)
                                || (StateHolder.ModeForType17 == Difficulty.PrinterStates.Code2009 && code == 2009)
                                || (StateHolder.ModeForType17 == Difficulty.PrinterStates.Code2010 && code == 2010)
                                || (StateHolder.ModeForType17 == Difficulty.PrinterStates.Code2011 && code == 2011)
                                || (StateHolder.ModeForType17 == Difficulty.PrinterStates.Code2012 && code == 2012)
                                || (StateHolder.ModeForType17 == Difficulty.PrinterStates.Code2013 && code == 2013)
                                || (StateHolder.ModeForType17 == Difficulty.PrinterStates.Code2014 && code == 2014)
                                || (StateHolder.ModeForType17 == Difficulty.PrinterStates.Code2015 && code == 2015)
                                || (StateHolder.ModeForType17 == Difficulty.PrinterStates.Code2016 && code == 2016)
                                || (StateHolder.ModeForType17 == Difficulty.PrinterStates.Code2017 && code == 2017)
                                || (StateHolder.ModeForType17 == Difficulty.PrinterStates.Code2018 && code == 2018)
                                || (StateHolder.ModeForType17 == Difficulty.PrinterStates.Code2019 && code == 2019)
                                || (StateHolder.ModeForType17 == Difficulty.PrinterStates.Code2020 && code == 2020)
                                || (StateHolder.ModeForType17 == Difficulty.PrinterStates.Code2021 && code == 2021);
                            break;
                        case 18:
                            // Type 18 has a single accepted code, 300.
                            matched = StateHolder.ModeForType18 == Difficulty.PrinterStates.Code300 && code == 300;
                            break;
                        case 20:
                            // Type 20 reads its own setting, ModeForType20, but accepts only five
                            // of the codes that types 3 to 8 accept: 1011, 1012 and 1014 to 1016.
                            matched = (StateHolder.ModeForType20 == Difficulty.PrinterStates.Code1011 && code == 1011)
                                || (StateHolder.ModeForType20 == Difficulty.PrinterStates.Code1012 && code == 1012)
                                || (StateHolder.ModeForType20 == Difficulty.PrinterStates.Code1014 && code == 1014)
                                || (StateHolder.ModeForType20 == Difficulty.PrinterStates.Code1015 && code == 1015)
                                || (StateHolder.ModeForType20 == Difficulty.PrinterStates.Code1016 && code == 1016);
                            break;
                        case 26:
                            // Type 26 accepts 8001 or 8002, each only when ModeForType26 names
                            // that code.
                            matched = (StateHolder.ModeForType26 == Difficulty.PrinterStates.Code8001 && code == 8001)
                                || (StateHolder.ModeForType26 == Difficulty.PrinterStates.Code8002 && code == 8002);
                            break;
                        case 53:
                        case 54:
                        case 55:
                        case 56:
                            // Types 53 to 56 ignore the StateHolder settings and depend only on
                            // ScriptHost.Mode: Basic accepts code 6000, and Ready accepts 6010,
                            // 6012, 6013 or 6015.
                            matched = (ScriptHost.Mode == ScriptHost.HostKind.Basic && code == 6000)
                                || (ScriptHost.Mode == ScriptHost.HostKind.Ready && (code == 6010 || code == 6012 || code == 6013 || code == 6015));
                            break;
                        }
                        // Only the first match is kept, so document order decides between several
                        // matching variants.
                        if (matched && selected == -1) {
                            selected = j;
                        }
                    }
                    // Without a match, the code-0 variant is used, and without one, the first
                    // child. For children with codes 1011, 0 and 1012 and type 3 set to Code1012,
                    // selected is 2. With type 3 set to None it is 1, and with codes 1011 and 1012
                    // only it is 0.
                    if (selected == -1) {
                        if (defaultIndex == -1) {
                            selected = 0;
                        } else {
                            selected = defaultIndex;
                        }
                    }
                    // An empty list leaves selected at 0, and XmlNodeList returns null for an
                    // index past its end, which leads to message 166.
                    variant = variantList.ChildNodes[selected];
                    if (variant == null) {
                        ShowQuestionLoadError(166, 164, savedItems[i].QuestionId);
                        return false;
                    }
                    code = Convert.ToInt32(variant.SelectSingleNode(StringTable.Decode(310119)).InnerText);
                    // Required text fields of the chosen variant; a missing node throws
                    // NullReferenceException from InnerText.
                    string title = variant.SelectSingleNode(StringTable.Decode(1321813)).InnerText;
                    string instructions = variant.SelectSingleNode(StringTable.Decode(1644928)).InnerText;
                    string startFile = variant.SelectSingleNode(StringTable.Decode(1668501)).InnerText;
                    bool showWarningFlag = false;
                    // The warning flag is optional: a missing node or an unreadable value is
                    // swallowed and the flag stays false.
                    try {
                        showWarningFlag = ParseFlag(variant.SelectSingleNode(StringTable.Decode(1668520)).InnerText);
                    } catch {
                    }
                    string prompt = variant.SelectSingleNode(StringTable.Decode(40136)).InnerText;
                    string hint = variant.SelectSingleNode(StringTable.Decode(324217)).InnerText;
                    string solution = variant.SelectSingleNode(StringTable.Decode(327427)).InnerText;
                    string reference = variant.SelectSingleNode(StringTable.Decode(416956)).InnerText;
                    string notes = variant.SelectSingleNode(StringTable.Decode(406449)).InnerText;
                    // Optional fields: when the node is absent, the value becomes an empty string
                    // instead of throwing.
                    string extra1 = variant.SelectSingleNode(StringTable.Decode(1173721)) != null ? variant.SelectSingleNode(StringTable.Decode(1173721)).InnerText : "";
                    string extra2 = variant.SelectSingleNode(StringTable.Decode(1173726)) != null ? variant.SelectSingleNode(StringTable.Decode(1173726)).InnerText : "";
                    string extra3 = variant.SelectSingleNode(StringTable.Decode(1173731)) != null ? variant.SelectSingleNode(StringTable.Decode(1173731)).InnerText : "";
                    string mediaPath = variant.SelectSingleNode(StringTable.Decode(1611837)).InnerText;
                    string mediaType = variant.SelectSingleNode(StringTable.Decode(1611848)).InnerText;
                    string imagePath = variant.SelectSingleNode(StringTable.Decode(1611815)).InnerText;
                    string imageType = variant.SelectSingleNode(StringTable.Decode(1611826)).InnerText;
                    string tag = variant.SelectSingleNode(StringTable.Decode(1619687)) != null ? variant.SelectSingleNode(StringTable.Decode(1619687)).InnerText : "";
                    string objective = variant.SelectSingleNode(StringTable.Decode(1619489)).InnerText;
                    string skill = variant.SelectSingleNode(StringTable.Decode(1619508)).InnerText;
                    string chapter = variant.SelectSingleNode(StringTable.Decode(1619618)).InnerText;
                    string projectData = variant.SelectSingleNode(StringTable.Decode(1619654)).InnerText;
                    // The first two point values are required. The other three default to 0 when
                    // absent, and all five go into a fixed array of five.
                    int points0 = Convert.ToInt32(variant.SelectSingleNode(StringTable.Decode(1619523)).InnerText);
                    int points1 = Convert.ToInt32(variant.SelectSingleNode(StringTable.Decode(1619542)).InnerText);
                    int points2 = variant.SelectSingleNode(StringTable.Decode(1619561)) != null ? Convert.ToInt32(variant.SelectSingleNode(StringTable.Decode(1619561)).InnerText) : 0;
                    int points3 = variant.SelectSingleNode(StringTable.Decode(1619580)) != null ? Convert.ToInt32(variant.SelectSingleNode(StringTable.Decode(1619580)).InnerText) : 0;
                    int points4 = variant.SelectSingleNode(StringTable.Decode(1619599)) != null ? Convert.ToInt32(variant.SelectSingleNode(StringTable.Decode(1619599)).InnerText) : 0;
                    // Both times are required; they drive the time-limit accumulation below.
                    int preferredTime = Convert.ToInt32(variant.SelectSingleNode(StringTable.Decode(1344612)).InnerText);
                    int defaultTime = Convert.ToInt32(variant.SelectSingleNode(StringTable.Decode(1619623)).InnerText);
                    DynamicBinder.Entries[i].Title = title;
                    DynamicBinder.Entries[i].Instructions = instructions;
                    DynamicBinder.Entries[i].StartFile = startFile;
                    DynamicBinder.Entries[i].ShowWarning = showWarningFlag;
                    DynamicBinder.Entries[i].Prompt = prompt;
                    DynamicBinder.Entries[i].Hint = hint;
                    DynamicBinder.Entries[i].Solution = solution;
                    DynamicBinder.Entries[i].Reference = reference;
                    DynamicBinder.Entries[i].Notes = notes;
                    DynamicBinder.Entries[i].Extra1 = extra1;
                    DynamicBinder.Entries[i].Extra2 = extra2;
                    DynamicBinder.Entries[i].Extra3 = extra3;
                    DynamicBinder.Entries[i].MediaPath = mediaPath;
                    DynamicBinder.Entries[i].MediaType = mediaType;
                    DynamicBinder.Entries[i].ImagePath = imagePath;
                    DynamicBinder.Entries[i].ImageType = imageType;
                    DynamicBinder.Entries[i].Objective = objective;
                    DynamicBinder.Entries[i].Skill = skill;
                    DynamicBinder.Entries[i].Chapter = chapter;
                    DynamicBinder.Entries[i].Points = new int[5];
                    DynamicBinder.Entries[i].Points[0] = points0;
                    DynamicBinder.Entries[i].Points[1] = points1;
                    DynamicBinder.Entries[i].Points[2] = points2;
                    DynamicBinder.Entries[i].Points[3] = points3;
                    DynamicBinder.Entries[i].Points[4] = points4;
                    DynamicBinder.Entries[i].Tag = tag;
                    DynamicBinder.Entries[i].DefaultTime = defaultTime;
                    DynamicBinder.Entries[i].PreferredTime = preferredTime;
                    DynamicBinder.Entries[i].ProjectData = projectData;
                    // Format 3 entries carry project data as JSON. Two decoded text substitutions
                    // are applied before deserializing, the same pair used for the tree JSON and
                    // the saved state below. Any exception ends the block silently, so Projects or
                    // Tree may stay unset while the question still loads.
                    if (DynamicBinder.Entries[i].Format == 3) {
                        try {
                            DynamicBinder.Entries[i].Projects = new JavaScriptSerializer().Deserialize<List<DynamicBinder.MOS2016_PROJECT>>(DynamicBinder.Entries[i].ProjectData.Replace(StringTable.Decode(30171), StringTable.Decode(308017)).Replace(StringTable.Decode(182540), StringTable.Decode(308030)));
                            string trees = "";
                            string treeJson;
                            // Collects each task's Tree text once, each followed by a decoded
                            // separator. The check is a substring test: with trees "12" then "1",
                            // the "1" is already contained in the string and is not added again.
                            foreach (DynamicBinder.MOS2016_PROJECT project in DynamicBinder.Entries[i].Projects) {
                                foreach (DynamicBinder.MOS2016_TASK task in project.Tasks) {
                                    if (!trees.Contains(task.Tree.ToString())) {
                                        trees = trees + task.Tree.ToString() + StringTable.Decode(202138);
                                    }
                                }
                            }
                            // The joined tree text goes through BillingService.Encode, and the
                            // result is deserialized into the entry's Tree list. A failure here
                            // leaves Tree unset but keeps Projects.
                            treeJson = BillingService.Encode(trees);
                            try {
                                DynamicBinder.Entries[i].Tree = new JavaScriptSerializer().Deserialize<List<DynamicBinder.TREE_CHILD_PARENT>>(treeJson.Replace(StringTable.Decode(30171), StringTable.Decode(308017)).Replace(StringTable.Decode(182540), StringTable.Decode(308030)));
                            } catch {
                            }
                        } catch {
                        }
                    }
                    // Per-question times add up only for a fresh session whose configured limit is
                    // zero. The preferred time wins, then the default time, then the TimeLevel
                    // value for Complexity 1 to 4, with TimeLevel0 for any other complexity. Three
                    // questions with preferred 120; preferred 0 and default 90; and both 0 with
                    // Complexity 2 add 120 + 90 + TimeLevel2 seconds.
                    if (!StateHolder.IsReview && !StateHolder.IsResumed && RequestOptions.QuizOptions.TimeLimit == 0) {
                        if (DynamicBinder.Entries[i].PreferredTime > 0) {
                            StateHolder.TimeLimitSeconds += DynamicBinder.Entries[i].PreferredTime;
                        } else if (DynamicBinder.Entries[i].DefaultTime > 0) {
                            StateHolder.TimeLimitSeconds += DynamicBinder.Entries[i].DefaultTime;
                        } else {
                            switch (DynamicBinder.Entries[i].Complexity) {
                            case 1:
                                StateHolder.TimeLimitSeconds += StateHolder.TimeLevel1;
                                break;
                            case 2:
                                StateHolder.TimeLimitSeconds += StateHolder.TimeLevel2;
                                break;
                            case 3:
                                StateHolder.TimeLimitSeconds += StateHolder.TimeLevel3;
                                break;
                            case 4:
                                StateHolder.TimeLimitSeconds += StateHolder.TimeLevel4;
                                break;
                            default:
                                StateHolder.TimeLimitSeconds += StateHolder.TimeLevel0;
                                break;
                            }
                        }
                    }
                    // The file list uses a chain like the variant list's, but not the same one.
                    // ModeForType18 comes near the end here instead of after ModeForType17, and it
                    // and ModeForType20, which appears only in this chain, are checked without a
                    // nonzero test just before the default list. Changing one chain does not
                    // change the other.
                    XmlNode fileList;
                    if (SelectVariantNode(root, (int)StateHolder.SyncStrategy, 1668557) != null && StateHolder.SyncStrategy != 0) {
                        fileList = SelectVariantNode(root, (int)StateHolder.SyncStrategy, 1668557);
                    } else if (SelectVariantNode(root, (int)StateHolder.CurrentMode, 1668557) != null && StateHolder.CurrentMode != 0) {
                        fileList = SelectVariantNode(root, (int)StateHolder.CurrentMode, 1668557);
                    } else if (SelectVariantNode(root, (int)StateHolder.ModeForType7, 1668557) != null && StateHolder.ModeForType7 != 0 && (StateHolder.Elevation == Difficulty.ElevationLevel.Primary || StateHolder.ForceElevated)) {
                        fileList = SelectVariantNode(root, (int)StateHolder.ModeForType7, 1668557);
                    } else if (SelectVariantNode(root, (int)StateHolder.AltModeForType7, 1668557) != null && StateHolder.AltModeForType7 != 0 && StateHolder.Elevation == Difficulty.ElevationLevel.Alternate) {
                        fileList = SelectVariantNode(root, (int)StateHolder.AltModeForType7, 1668557);
                    } else if (SelectVariantNode(root, (int)StateHolder.ModeForType17, 1668557) != null && StateHolder.ModeForType17 != 0) {
                        fileList = SelectVariantNode(root, (int)StateHolder.ModeForType17, 1668557);
                    } else if (SelectVariantNode(root, (int)StateHolder.ModeForType16, 1668557) != null && StateHolder.ModeForType16 != 0) {
                        fileList = SelectVariantNode(root, (int)StateHolder.ModeForType16, 1668557);
                    } else if (SelectVariantNode(root, (int)StateHolder.Kind, 1668557) != null && StateHolder.Kind != 0 && ScriptHost.Mode == ScriptHost.HostKind.Basic) {
                        fileList = SelectVariantNode(root, (int)StateHolder.Kind, 1668557);
                    } else if (SelectVariantNode(root, (int)StateHolder.Action2, 1668557) != null && StateHolder.Action2 != 0 && ScriptHost.Mode == ScriptHost.HostKind.Ready) {
                        fileList = SelectVariantNode(root, (int)StateHolder.Action2, 1668557);
                    } else if (SelectVariantNode(root, StateHolder.ExtraMode1, 1668557) != null && StateHolder.ExtraMode1 != 0) {
                        fileList = SelectVariantNode(root, StateHolder.ExtraMode1, 1668557);
                    } else if (SelectVariantNode(root, StateHolder.ExtraMode2, 1668557) != null && StateHolder.ExtraMode2 != 0) {
                        fileList = SelectVariantNode(root, StateHolder.ExtraMode2, 1668557);
                    } else if (SelectVariantNode(root, StateHolder.ExtraMode3, 1668557) != null && StateHolder.ExtraMode3 != 0) {
                        fileList = SelectVariantNode(root, StateHolder.ExtraMode3, 1668557);
                    } else if (SelectVariantNode(root, StateHolder.ExtraMode4, 1668557) != null && StateHolder.ExtraMode4 != 0) {
                        fileList = SelectVariantNode(root, StateHolder.ExtraMode4, 1668557);
                    } else if (SelectVariantNode(root, (int)StateHolder.ModeForType26, 1668557) != null && StateHolder.ModeForType26 != 0) {
                        fileList = SelectVariantNode(root, (int)StateHolder.ModeForType26, 1668557);
                    } else if (SelectVariantNode(root, (int)StateHolder.ModeForType9, 1668557) != null && StateHolder.ModeForType9 != 0 && StateHolder.ExcelMode == Difficulty.ExcelKind.Primary) {
                        fileList = SelectVariantNode(root, (int)StateHolder.ModeForType9, 1668557);
                    } else if (SelectVariantNode(root, (int)StateHolder.AltModeForType9, 1668557) != null && StateHolder.AltModeForType9 != 0 && StateHolder.ExcelMode == Difficulty.ExcelKind.Secondary) {
                        fileList = SelectVariantNode(root, (int)StateHolder.AltModeForType9, 1668557);
                    } else if (SelectVariantNode(root, (int)StateHolder.ModeForType18, 1668557) != null) {
                        fileList = SelectVariantNode(root, (int)StateHolder.ModeForType18, 1668557);
                    } else if (SelectVariantNode(root, (int)StateHolder.ModeForType20, 1668557) != null) {
                        fileList = SelectVariantNode(root, (int)StateHolder.ModeForType20, 1668557);
                    } else {
                        fileList = root.SelectSingleNode(StringTable.Decode(1668570));
                    }
                    // Message 165 means no branch found a file list.
                    if (fileList == null) {
                        ShowQuestionLoadError(165, 164, savedItems[i].QuestionId);
                        return false;
                    }
                    // The footer is optional and defaults to an empty string.
                    if (root.SelectSingleNode(StringTable.Decode(1668597)) != null) {
                        DynamicBinder.Entries[i].Footer = root.SelectSingleNode(StringTable.Decode(1668597)).InnerText;
                    } else {
                        DynamicBinder.Entries[i].Footer = "";
                    }
                    // Collects resource file names from the file list. One kind takes the name
                    // child, another takes the text of a different child, and any other kind is
                    // ignored. The array grows by one per added name, so the result keeps document
                    // order.
                    string[] resourceFiles = new string[0];
                    int resourceIndex = 0;
                    for (j = 0; j < fileList.ChildNodes.Count; j++) {
                        string kind = fileList.ChildNodes[j].SelectSingleNode(StringTable.Decode(321478)).InnerText;
                        string name = fileList.ChildNodes[j].SelectSingleNode(StringTable.Decode(1197516)).InnerText;
                        if (kind == StringTable.Decode(315941)) {
                            resourceIndex = resourceFiles.Length;
                            Array.Resize<string>(ref resourceFiles, resourceIndex + 1);
                            resourceFiles[resourceIndex] = name;
                        } else if (kind == StringTable.Decode(1668624)) {
                            name = fileList.ChildNodes[j].SelectSingleNode(StringTable.Decode(1668651)).InnerText;
                            resourceIndex = resourceFiles.Length;
                            Array.Resize<string>(ref resourceFiles, resourceIndex + 1);
                            resourceFiles[resourceIndex] = name;
                        }
                    }
                    // Groups look only for SyncStrategy and CurrentMode lists, without a nonzero
                    // test, and otherwise use the default group list; message 163 is shown when
                    // none exists.
                    XmlNode groupList;
                    if (SelectVariantNode(root, (int)StateHolder.SyncStrategy, 1668670) != null) {
                        groupList = SelectVariantNode(root, (int)StateHolder.SyncStrategy, 1668670);
                    } else if (SelectVariantNode(root, (int)StateHolder.CurrentMode, 1668670) != null) {
                        groupList = SelectVariantNode(root, (int)StateHolder.CurrentMode, 1668670);
                    } else {
                        groupList = root.SelectSingleNode(StringTable.Decode(1668689));
                    }
                    if (groupList == null) {
                        ShowQuestionLoadError(163, 164, savedItems[i].QuestionId);
                        return false;
                    }
                    // Each group keeps its name and an empty sample array unless a samples node is
                    // present. Every sample needs all seven values. Mode and Access are cast from
                    // integers, and Weight is parsed with the invariant culture, so "0.5" reads
                    // the same on any system locale. Rank always starts at zero.
                    DynamicBinder.Entries[i].Groups = new DynamicBinder.RecordGroup[groupList.ChildNodes.Count];
                    for (j = 0; j < groupList.ChildNodes.Count; j++) {
                        DynamicBinder.Entries[i].Groups[j].GroupName = groupList.ChildNodes[j].SelectSingleNode(StringTable.Decode(315941)).InnerText;
                        DynamicBinder.Entries[i].Groups[j].Samples = new DynamicBinder.SampleRecord[0];
                        XmlNode samples = groupList.ChildNodes[j].SelectSingleNode(StringTable.Decode(1668722));
                        if (samples != null) {
                            DynamicBinder.Entries[i].Groups[j].Samples = new DynamicBinder.SampleRecord[samples.ChildNodes.Count];
                            for (int m = 0; m < samples.ChildNodes.Count; m++) {
                                XmlNode sample = samples.ChildNodes[m];
                                DynamicBinder.Entries[i].Groups[j].Samples[m].Mode = (DynamicBinder.ItemMode)Convert.ToInt32(sample.SelectSingleNode(StringTable.Decode(1668733)).InnerText);
                                DynamicBinder.Entries[i].Groups[j].Samples[m].Access = (DynamicBinder.AccessFlags)Convert.ToInt32(sample.SelectSingleNode(StringTable.Decode(1668744)).InnerText);
                                DynamicBinder.Entries[i].Groups[j].Samples[m].Weight = Convert.ToDouble(sample.SelectSingleNode(StringTable.Decode(1668755)).InnerText, NumberFormatInfo.InvariantInfo);
                                DynamicBinder.Entries[i].Groups[j].Samples[m].FirstValue = Convert.ToInt32(sample.SelectSingleNode(StringTable.Decode(1668762)).InnerText);
                                DynamicBinder.Entries[i].Groups[j].Samples[m].SecondValue = Convert.ToInt32(sample.SelectSingleNode(StringTable.Decode(1668767)).InnerText);
                                DynamicBinder.Entries[i].Groups[j].Samples[m].ThirdValue = Convert.ToInt32(sample.SelectSingleNode(StringTable.Decode(1668772)).InnerText);
                                DynamicBinder.Entries[i].Groups[j].Samples[m].FourthValue = Convert.ToInt32(sample.SelectSingleNode(StringTable.Decode(1668777)).InnerText);
                                DynamicBinder.Entries[i].Groups[j].Samples[m].Rank = 0;
                            }
                        }
                    }
                    // Copies saved file names in order until the first file whose Kind equals the
                    // decoded resource kind; that file and everything after it are not copied.
                    // Kinds x, x, resource, x give two names.
                    DynamicBinder.Entries[i].Files = new string[0];
                    DynamicBinder.Entries[i].UsesDefaultFiles = true;
                    for (j = 0; j < savedItems[i].Files.Length; j++) {
                        if (savedItems[i].Files[j].Kind == StringTable.Decode(315941)) {
                            DynamicBinder.Entries[i].UsesDefaultFiles = false;
                            break;
                        }
                        Array.Resize<string>(ref DynamicBinder.Entries[i].Files, DynamicBinder.Entries[i].Files.Length + 1);
                        DynamicBinder.Entries[i].Files[DynamicBinder.Entries[i].Files.Length - 1] = savedItems[i].Files[j].Name;
                    }
                    if (resourceFiles != null) {
                        DynamicBinder.Entries[i].UsesDefaultFiles = false;
                        string[] keptFiles;
                        // Names that end with the decoded suffix, ignoring case, are blanked, and
                        // the next loop drops blank and null names. For a, b ending in the suffix,
                        // and c, the kept list is a and c.
                        for (int n = 0; n <= resourceFiles.GetUpperBound(0); n++) {
                            if (resourceFiles[n].ToLower().EndsWith(StringTable.Decode(1668782).ToLower())) {
                                resourceFiles[n] = "";
                            }
                        }
                        keptFiles = new string[0];
                        for (int n = 0; n <= resourceFiles.GetUpperBound(0); n++) {
                            if (resourceFiles[n] != null) {
                                if (resourceFiles[n] != "") {
                                    // For an empty array GetUpperBound(0) is -1, so the first
                                    // resize is to length 1 and each later one grows by one; the
                                    // new name goes into the last slot.
                                    Array.Resize<string>(ref keptFiles, keptFiles.GetUpperBound(0) + 2);
                                    keptFiles[keptFiles.GetUpperBound(0)] = resourceFiles[n];
                                }
                            }
                        }
                        resourceFiles = keptFiles;
                    }
                    DynamicBinder.Entries[i].ResourceFiles = resourceFiles;
                }
                // An entry is marked when its id is in the user's list; a missing profile or list
                // counts as not in it.
                if (StateHolder.UserProfile != null && StateHolder.UserProfile.UserList != null && StateHolder.UserProfile.UserList.Contains(DynamicBinder.Entries[i].Id)) {
                    DynamicBinder.Entries[i].IsInUserList = true;
                } else {
                    DynamicBinder.Entries[i].IsInUserList = false;
                }
            }
            // A nonzero UnlimitedTime replaces any accumulated or configured total with 86400
            // seconds, which is 24 hours.
            if (StateHolder.UnlimitedTime != 0) {
                StateHolder.TimeLimitSeconds = 86400;
            }
            // Benchmark tests get 90 seconds per question whatever was set above, also in review
            // and resumed sessions: 20 questions give 1800 seconds. This runs after the unlimited
            // override, so it wins when both apply.
            if (StateHolder.TestType == Difficulty.TEST_TYPES.BENCHMARK) {
                StateHolder.TimeLimitSeconds = 90 * DynamicBinder.Entries.Length;
            }
            ShowProgress(StateHolder.Texts[159], false, step++);
            // Print jobs run only when printing is not skipped and the session is not embedded;
            // the printed result is not used here.
            if (!StateHolder.SkipPrinting && !StateHolder.IsEmbedded) {
                bool printed = false;
                PrintJob.RunPrintJobs(ref printed);
            }
            ShowProgress(StateHolder.Texts[162], false, step++);
            // A license check is needed when any entry asks for one. Elevation is then reset to
            // Primary, or to Secondary or Tertiary for target codes 520 and 521. This happens
            // after every variant and file list has been chosen, so the new elevation does not
            // affect those choices.
            needsLicenseCheck = false;
            LicenseChecker.IsRequired = false;
            for (int n = 0; n < DynamicBinder.Entries.Length; n++) {
                if (DynamicBinder.Entries[n].NeedsLicenseCheck) {
                    LicenseChecker.IsRequired = true;
                    needsLicenseCheck = true;
                    break;
                }
            }
            if (needsLicenseCheck) {
                StateHolder.Elevation = Difficulty.ElevationLevel.Primary;
                if (RequestOptions.QuizOptions.TargetCode == Difficulty.PrinterStates.Code520) {
                    StateHolder.Elevation = Difficulty.ElevationLevel.Secondary;
                }
                if (RequestOptions.QuizOptions.TargetCode == Difficulty.PrinterStates.Code521) {
                    StateHolder.Elevation = Difficulty.ElevationLevel.Tertiary;
                }
                LicenseChecker.IsChecked = false;
                LicenseChecker.Validate(true);
            }
            // If setup fails, the session is abandoned the same way as the earlier exits.
            if (!DynamicBinder.RunSetup(false)) {
                ReturnToPreviousPage();
                MainWindowHost.Instance = null;
                MainWindowAccess.Instance.SetEnabled(true);
                return false;
            }
            // Errors from starting the progress reporter are ignored, so they cannot stop the
            // session.
            if (StateHolder.ReportProgress) {
                try {
                    ProgressReporter.Start();
                } catch {
                }
            }
            if (StateHolder.PruneEntries) {
                EntryPruner.PruneUnusedEntries();
            }
            // Runs only when VersionRequirements is non-empty and RequirementLevel is below 2.
            // Requirements are split on the same decoded separator used to join tree texts. Each
            // one holds a key, a version and an optional force flag, and entries with fewer than
            // two parts are skipped. A parameter is added when the version equals the matching
            // prepared version and the app is available or force is set.
            if (StateHolder.VersionRequirements != "" && StateHolder.RequirementLevel < 2) {
                ELBERA.JSON_REQUEST request = new ELBERA.JSON_REQUEST(StringTable.Decode(1149197), StringTable.Decode(1149197));
                foreach (string requirement in StateHolder.VersionRequirements.Split(new string[] { StringTable.Decode(202138) }, StringSplitOptions.None)) {
                    try {
                        string[] parts = requirement.Split(new string[] { StringTable.Decode(314427) }, StringSplitOptions.None);
                        if (parts.Length < 2) {
                            continue;
                        }
                        // Keys are compared lowercased and trimmed; versions are compared exactly,
                        // without trimming.
                        parts[0] = parts[0].ToLower().Trim();
                        bool force = false;
                        if (parts.Length == 3) {
                            // Convert.ToBoolean accepts "true" or "false" in any case. Other text
                            // throws, and the catch below skips only this requirement.
                            force = Convert.ToBoolean(parts[2]);
                        }
                        string key = parts[0];
                        if (key == StringTable.Decode(290451)) {
                            // Only the part of PlatformVersion before the first decoded separator
                            // is compared, but the full PlatformVersion is added. The
                            // non-short-circuit | means IsAppAvailable is called even when force
                            // is already true.
                            if (StateHolder.PlatformVersion.Split(new string[] { StringTable.Decode(20656) }, StringSplitOptions.None)[0].Equals(parts[1]) && (DynamicBinder.IsAppAvailable(DynamicBinder.OfficeAppFlags.Code2) | force)) {
                                request.AddParameter(StringTable.Decode(290451), StateHolder.PlatformVersion);
                            }
                        } else if (key == StringTable.Decode(4375)) {
                            if (parts[1].Equals(StateHolder.ProductVersion1) && (DynamicBinder.IsAppAvailable(DynamicBinder.OfficeAppFlags.Code3) | force)) {
                                request.AddParameter(StringTable.Decode(4375), StateHolder.ProductVersion1);
                            }
                        } else if (key == StringTable.Decode(425711)) {
                            if (parts[1].Equals(StateHolder.ProductVersion2) && (DynamicBinder.IsAppAvailable(DynamicBinder.OfficeAppFlags.Code4) | force)) {
                                request.AddParameter(StringTable.Decode(425711), StateHolder.ProductVersion2);
                            }
                        } else if (key == StringTable.Decode(1354616)) {
                            if (parts[1].Equals(StateHolder.ProductVersion3) && (DynamicBinder.IsAppAvailable(DynamicBinder.OfficeAppFlags.Code5) | force)) {
                                request.AddParameter(StringTable.Decode(1354616), StateHolder.ProductVersion3);
                            }
                        } else if (key == StringTable.Decode(324466)) {
                            if (parts[1].Equals(StateHolder.ProductVersion4) && (DynamicBinder.IsAppAvailable(DynamicBinder.OfficeAppFlags.Code6) | force)) {
                                request.AddParameter(StringTable.Decode(324466), StateHolder.ProductVersion4);
                            }
                        } else if (key == StringTable.Decode(694960)) {
                            if (parts[1].Equals(StateHolder.ProductVersion5) && (DynamicBinder.IsAppAvailable(DynamicBinder.OfficeAppFlags.Code9) | force)) {
                                request.AddParameter(StringTable.Decode(694960), StateHolder.ProductVersion5);
                            }
                        } else if (key == StringTable.Decode(1668791)) {
                            if (parts[1].Equals(StateHolder.ProductVersion6) && (DynamicBinder.IsAppAvailable(DynamicBinder.OfficeAppFlags.Code20) | force)) {
                                request.AddParameter(StringTable.Decode(1668791), StateHolder.ProductVersion6);
                            }
                        }
                    } catch {
                    }
                }
            }
            // Runs after the license block, which may have just set Elevation to Primary.
            if (StateHolder.Elevation == Difficulty.ElevationLevel.Primary) {
                PrepareAccess(false);
            }
            ShowProgress(StateHolder.Texts[161], false, step++);
            MemoryCleaner.Refresh();
            // On resume, Format 3 entries try to recover their project state from an encrypted
            // state file for each matching earlier answer. The outer loop runs over entries with j
            // and the inner one over earlier answers with i, the reverse of the merge loop below.
            if (StateHolder.IsResumed) {
                ShowProgress(StringTable.Decode(1668806), false, step++);
                MemoryCleaner.Refresh();
                for (j = 0; j < DynamicBinder.Entries.Length; j++) {
                    if (DynamicBinder.Entries[j].Format == 3) {
                        for (i = 0; i < previousAnswers.Length; i++) {
                            if (DynamicBinder.Entries[j].Id == previousAnswers[i].Id) {
                                string folder = StateHolder.OutputFolder + StringTable.Decode(751976);
                                // File names embed AccountId, GroupId plus 895 and the entry id
                                // plus 1252, around decoded separators: account 10, group 5 and id
                                // 3 give "10", "900" and "1255". The data and state files share
                                // this suffix and differ only in their decoded prefixes.
                                string nameSuffix = StateHolder.AccountId.ToString() + StringTable.Decode(133017) + (StateHolder.GroupId + 895).ToString() + StringTable.Decode(133017) + (DynamicBinder.Entries[j].Id + 1252).ToString() + StringTable.Decode(752045);
                                string dataFile = StringTable.Decode(172457) + nameSuffix;
                                string stateFile = StringTable.Decode(751967) + nameSuffix;
                                try {
                                    // Any failure, such as a missing file, a decrypt error or bad
                                    // JSON, is swallowed, and the earlier answer stays as it was.
                                    string encrypted = File.ReadAllText(Path.Combine(folder, stateFile));
                                    string json = Encoding.UTF8.GetString(RijndaelHelper.DecryptToBytes(encrypted, StringTable.Decode(311796), StringTable.Decode(311707)));
                                    SavedTestState savedState = new JavaScriptSerializer().Deserialize<SavedTestState>(json.Replace(StringTable.Decode(30171), StringTable.Decode(308017)).Replace(StringTable.Decode(182540), StringTable.Decode(308030)));
                                    // Each listed file entry is checked against the same data
                                    // file. Its length must equal FileSize and FileHash of it must
                                    // equal FilePath before the saved Projects, Tree and State are
                                    // copied into the earlier answer.
                                    foreach (FileEntry fileEntry in savedState.Files) {
                                        string dataPath = Path.Combine(folder, dataFile);
                                        if (File.Exists(dataPath)) {
                                            FileInfo info = new FileInfo(dataPath);
                                            if (info.Length == fileEntry.FileSize) {
                                                if (fileEntry.FilePath == FileHash(dataPath)) {
                                                    previousAnswers[i].Projects = DynamicBinder.MOS2016_PROJECT.CloneList(savedState.Projects);
                                                    previousAnswers[i].Tree = savedState.Tree;
                                                    previousAnswers[i].State = savedState.State;
                                                }
                                            }
                                        }
                                    }
                                } catch {
                                }
                            }
                        }
                    }
                }
            }
            // Earlier answers are copied onto the first entry with the same id; answers whose id
            // matches no entry are ignored here. Projects are copied through CloneList, while Tree
            // and State are assigned as they are. Only non-null Projects and Tree replace what the
            // entry loaded from its XML. Synchronizer.Merge then runs on both arrays.
            ShowProgress(StringTable.Decode(1668849), false, step++);
            if (previousAnswers.Length != 0) {
                for (i = 0; i < previousAnswers.Length; i++) {
                    for (j = 0; j < DynamicBinder.Entries.Length; j++) {
                        if (DynamicBinder.Entries[j].Id == previousAnswers[i].Id) {
                            DynamicBinder.Entries[j].Result = previousAnswers[i].Result;
                            DynamicBinder.Entries[j].Score = previousAnswers[i].Score;
                            DynamicBinder.Entries[j].Duration = previousAnswers[i].Duration;
                            DynamicBinder.Entries[j].Attempted = previousAnswers[i].Attempted;
                            DynamicBinder.Entries[j].Marked = previousAnswers[i].Marked;
                            DynamicBinder.Entries[j].Comment = previousAnswers[i].Comment;
                            DynamicBinder.Entries[j].Duration = previousAnswers[i].Duration;
                            DynamicBinder.Entries[j].State = previousAnswers[i].State;
                            if (previousAnswers[i].Projects != null) {
                                DynamicBinder.Entries[j].Projects = DynamicBinder.MOS2016_PROJECT.CloneList(previousAnswers[i].Projects);
                            }
                            if (previousAnswers[i].Tree != null) {
                                DynamicBinder.Entries[j].Tree = previousAnswers[i].Tree;
                            }
                            break;
                        }
                    }
                }
                StateHolder.Synchronizer.Merge(ref DynamicBinder.Entries, ref previousAnswers);
            }
            // Runs after the entries are final. Both calls receive savedItems by ref, so the
            // caller sees whatever array they leave behind.
            ApplySavedOrder(ref savedItems);
            ExamRunner.PrepareOrder(ref savedItems);
            ShowProgress(StateHolder.Texts[160], false, step++);
            showWarning = false;
            // The warning shows only when some entry asks for it, no display override is active
            // and time is not unlimited. Embedded or non-printing sessions get a different text.
            if (!HasDisplayOverride()) {
                for (int n = 0; n < DynamicBinder.Entries.Length; n++) {
                    if (DynamicBinder.Entries[n].ShowWarning) {
                        showWarning = true;
                        break;
                    }
                }
            }
            if (showWarning && StateHolder.UnlimitedTime == 0) {
                if (StateHolder.SkipPrinting || StateHolder.IsEmbedded) {
                    MessageBox.Show(MainWindowAccess.Instance, StateHolder.Texts[909], StateHolder.Texts[1], MessageBoxButton.OK, MessageBoxImage.Exclamation);
                } else {
                    // A decoded marker inside the message text is replaced with line breaks before
                    // the text is shown.
                    MessageBox.Show(MainWindowAccess.Instance, StateHolder.Texts[568].Replace(StringTable.Decode(1358857), Environment.NewLine), StateHolder.Texts[1], MessageBoxButton.OK, MessageBoxImage.Exclamation);
                }
            }
            showModeWarning = false;
            for (int n = 0; n < DynamicBinder.Entries.Length; n++) {
                if (DynamicBinder.Entries[n].ShowModeWarning) {
                    showModeWarning = true;
                    break;
                }
            }
            // The mode warning is suppressed under unlimited time and when CurrentMode is Code12
            // to Code15.
            if (showModeWarning && StateHolder.UnlimitedTime == 0 && StateHolder.CurrentMode != Difficulty.PrinterStates.Code12 && StateHolder.CurrentMode != Difficulty.PrinterStates.Code13 && StateHolder.CurrentMode != Difficulty.PrinterStates.Code14 && StateHolder.CurrentMode != Difficulty.PrinterStates.Code15) {
                MessageBox.Show(MainWindowAccess.Instance, StateHolder.Texts[634], StateHolder.Texts[1], MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
            // TestHost is created before the timers are initialized and the start is logged.
            TestHost.Instance = new TestHost();
            InitializeTimers();
            WriteLog(StringTable.Decode(1325663));
            // Counters start fresh only for a new session. Review and resumed sessions keep
            // ResultIndex, so the run below starts at the stored question.
            if (!StateHolder.IsReview && !StateHolder.IsResumed) {
                StateHolder.ResultIndex = 0;
                StateHolder.AnsweredCount = 0;
                StateHolder.CorrectCount = 0;
                StateHolder.TotalCount = DynamicBinder.Entries.Length;
            }
            // Keeps the progress page up until four seconds have passed since the method began. If
            // loading took 1500 ms, this polls every 10 ms for about 2500 ms more; if it already
            // took longer, the loop does not run.
            while (stopwatch.ElapsedMilliseconds < 4000L) {
                Thread.Sleep(10);
                MemoryCleaner.Refresh();
            }
            // The main window is hidden and re-enabled before the test window takes over.
            MainWindowAccess.Instance.Visibility = Visibility.Collapsed;
            MainWindowAccess.Instance.SetEnabled(true);
            MainWindowAccess.Instance.UpdateLayout();
            MemoryCleaner.Refresh();
            // The question at ResultIndex decides how the run starts. Format 3 goes to RunTest
            // after closing any open progress window, and anything else goes to RunSession. The
            // length check keeps an empty session from indexing Entries and sends it to
            // RunSession.
            if (DynamicBinder.Entries.Length != 0 && DynamicBinder.Entries[StateHolder.ResultIndex].Format == 3) {
                TestHost.Instance.Show();
                StateHolder.TotalCount = DynamicBinder.Entries.Length;
                if (ProgressWindow.Instance != null) {
                    ProgressWindow.CloseWindow();
                }
                ExamRunner.RunTest(StateHolder.ResultIndex);
            } else {
                TestHost.Instance.Show();
                ExamRunner.RunSession(StateHolder.ResultIndex, true);
            }
            // Both stopwatches start after the run call returns, so time spent inside that call is
            // not counted.
            StateHolder.TestTimer = Stopwatch.StartNew();
            StateHolder.QuestionTimer = Stopwatch.StartNew();
            // The clock timer starts only when TestHost.Instance is non-null at this point.
            if (TestHost.Instance != null) {
                MainWindowAccess.Instance.ClockTimer.Start();
            }
            return true;
        }

        /// <summary>
        /// Goes back only when the frame has history. When RemoveBackEntryPending is set, it also
        /// removes the latest back entry. An exception from that removal is ignored and the flag is
        /// cleared either way, so the removal is tried at most once.
        /// </summary>
        private static void ReturnToPreviousPage() {
            if (MainWindowAccess.Instance.ContentFrame.CanGoBack) {
                MainWindowAccess.Instance.ContentFrame.GoBack();
                if (StateHolder.RemoveBackEntryPending) {
                    try {
                        MainWindowAccess.Instance.ContentFrame.RemoveBackEntry();
                    } catch {
                    }
                    StateHolder.RemoveBackEntryPending = false;
                }
            }
        }

        /// <summary>
        /// Shows the message text, a decoded separator and the question id under the given caption
        /// with an error icon, then re-enables the main window. It does not navigate back or clear
        /// MainWindowHost.Instance; callers return false right after.
        /// </summary>
        private static void ShowQuestionLoadError(int messageIndex, int captionIndex, int questionId) {
            MessageBox.Show(MainWindowAccess.Instance, StateHolder.Texts[messageIndex] + StringTable.Decode(20656) + questionId.ToString(), StateHolder.Texts[captionIndex], MessageBoxButton.OK, MessageBoxImage.Hand);
            MainWindowAccess.Instance.SetEnabled(true);
        }

        /// <summary>
        /// Builds an XPath from a decoded prefix, the mode code as a number and the decoded suffix
        /// chosen by suffixKey, then returns the first match under root, or null. Callers pass one
        /// suffix key for variant lists, one for file lists and one for group lists; a code of 1012
        /// yields prefix + "1012" + suffix. A code of 0 still builds a path, so callers that need a
        /// nonzero code test for it themselves.
        /// </summary>
        private static XmlNode SelectVariantNode(XmlNode root, int code, int suffixKey) {
            return root.SelectSingleNode(StringTable.Decode(1668436) + code.ToString() + StringTable.Decode(suffixKey));
        }
    }
}
