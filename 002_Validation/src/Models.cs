/*
 * Opens one of several windows for a numeric screen code after loading that screen's data from the
 * database. Navigate stops the main window timer, stores the code in StateHolder and picks a
 * branch by range or exact value: 24600–24650 use LoadLocation and a PopupWindow, 23001/23002 and
 * 23020–23025 use LoadPageRows and a MessageWindow, 23003–23011 use LoadReport and a NoticeWindow,
 * and 23030–24028 use LoadItem and a ChartWindow. Any other code shows a message box. Each loader
 * runs MySQL queries through QueryRunner when Difficulty.SelectedVisibility is Restricted, and
 * otherwise hands the same work to BillingService. The loaders write into the static fields
 * Location, PageStateCache, ReportState and ItemState, which Navigate reads straight afterwards,
 * so a load has to finish before its window is built.
 */
using System;
using System.Data;
using System.Windows;
using MySql.Data.MySqlClient;

namespace Validation
{
    partial class Models
    {
        /// <summary>
        /// One section of a report, sized by LoadReport. A section has one more segment than the
        /// pieces its name yields when split on spaces, plus one segment more when the name is
        /// short.
        /// </summary>
        public struct SeriesGroup
        {
            /// <summary>
            /// Every segment starts with a single empty Words slot at index 0. LoadReport appends
            /// the values parsed from the header's merged string after that slot.
            /// </summary>
            public SeriesItem[] Segments;
        }

        /// <summary>
        /// Chart state that the 23030–24028 branch of Navigate rebuilds on each call, fills through
        /// LoadItem and then reads into the new ChartWindow.
        /// </summary>
        public static ItemRecord ItemState;
        /// <summary>
        /// One item row as LoadItem reads it in Restricted mode. Numeric columns that are NULL
        /// become 0 and text columns that are NULL become empty strings.
        /// </summary>
        public struct ItemRecord
        {
            public int Code;
            public int Flag;
            /// <summary>
            /// LoadItem fills this from the database, but Navigate then overwrites it with the
            /// entry's TimeLimit and uses 180 when that value is 0.
            /// </summary>
            public int Duration;
            public string Label;
            /// <summary>
            /// Stored trimmed and passed to ChartWindow.TitleText. Label is stored untrimmed.
            /// </summary>
            public string Title;
            /// <summary>
            /// Width and Height are handed to ChartWindow.WidthSetting and HeightSetting without
            /// change.
            /// </summary>
            public int Width;
            public int Height;
        }

        /// <summary>
        /// Report state for codes 23003–23011. Navigate builds a fresh value before each
        /// LoadReport, so no arrays from an earlier report carry over.
        /// </summary>
        public static SeriesData ReportState;
        /// <summary>
        /// Holds a report as parallel arrays. Index 0 of Totals, Amounts, Names, Counts and Flags
        /// is a default placeholder, and the n-th row from the database sits at index n in each of
        /// them.
        /// </summary>
        public struct SeriesData
        {
            /// <summary>
            /// LoadReport reads this from the header row, and Navigate then replaces it with the
            /// time limit it uses for the window.
            /// </summary>
            public int Value;
            public int Kind;
            public double[] Amounts;
            public double[] Totals;
            public string[] Names;
            public int[] Counts;
            public bool[] Flags;
            /// <summary>
            /// Sum of the character lengths of all loaded Names. For code 23011 Navigate adds the
            /// Totals of further reports to it, and it is copied into ActionRecord.Total.
            /// </summary>
            public int Total;
            /// <summary>
            /// Read from the header row and copied into ActionRecord.Owner.
            /// </summary>
            public int Owner;
            /// <summary>
            /// Has one element per index of Amounts, placeholder included, so Sections[n] belongs
            /// to row n.
            /// </summary>
            public SeriesGroup[] Sections;
        }


        /// <summary>
        /// Message-page state, rebuilt by each MessageWindow branch of Navigate before LoadPageRows
        /// fills it.
        /// </summary>
        public static PageState PageStateCache;
        public struct PageState
        {
            /// <summary>
            /// LoadPageRows writes a header column here, and Navigate overwrites it at once with
            /// the entry's TimeLimit.
            /// </summary>
            public int Value;
            public int Kind;
            /// <summary>
            /// In Restricted mode index 0 is an empty placeholder and each fetched row is appended
            /// after it. With two rows the array holds three elements.
            /// </summary>
            public string[] Entries;
        }

        public struct SeriesItem
        {
            /// <summary>
            /// Index 0 is the placeholder slot created when LoadReport sizes the segment. Parsed
            /// values follow in the order they appear in the merged string.
            /// </summary>
            public string[] Words;
        }

        /// <summary>
        /// Popup data that LoadLocation replaces with a new value on every call, so a failed load
        /// leaves the zero and empty defaults in place.
        /// </summary>
        public static LocationInfo Location;
        public struct LocationInfo
        {
            public int Code;
            public string Message;
            /// <summary>
            /// Becomes the popup's time limit and the ActionRecord limit in Navigate.
            /// </summary>
            public int Value;
            /// <summary>
            /// The Restricted path always sets this to 0. Navigate passes it to Popup.Counter.
            /// </summary>
            public int Status;
        }

        /// <summary>
        /// Each of these four fields holds the last window opened for its kind, so the next
        /// navigation of the same kind can close it before creating a replacement.
        /// </summary>
        public static PopupWindow Popup;
        public static MessageWindow MessageView;
        public static NoticeWindow NoticeView;
        public static ChartWindow ChartView;
        public Models() { }

        /// <summary>
        /// Returns 0 on every path. Progress is reported only through the windows, message boxes
        /// and static state it changes.
        /// </summary>
        public static int Navigate(int code, int option = 0)
        {
            // Each branch sets this from the loaded data or the DynamicBinder entry. It is then
            // used for both the ActionRecord and the window.
            int timeLimit = 0;

            // The timer stays stopped while windows are closed, data is loaded and new windows are
            // opened. It starts again just before the method returns, including after a branch
            // breaks out early.
            MainWindowAccess.Instance.Timer.Stop();

            // Stored before any branch runs, so even a code that ends in the error message box
            // becomes the current code.
            StateHolder.CurrentCode = code;

            // An inclusive range of 51 codes, all handled the same way by the popup path and
            // tested before the exact-value switch.
            if (code >= 24600 && code <= 24650)
            {
                if (Popup != null)
                {
                    TestHost.Instance.CloseWindow(Popup);
                }
                // The boolean result is not checked. If the load fails, Location keeps the
                // defaults set at the start of LoadLocation, so Value and therefore timeLimit are
                // 0.
                LoadLocation(code);
                timeLimit = Location.Value;
                // LoadRoute fills Route and Status by reference. When it returns false, no record
                // is saved and no popup opens, although the old popup was already closed above.
                if (MaintenanceRunner.LoadRoute(StringTable.Decode(1340051), ref StateHolder.Route, ref StateHolder.Status))
                {
                    ActionRecord record = new ActionRecord();
                    // Two replacements run one after the other on Route, each replacing a
                    // different decoded string with the same replacement string. The second one
                    // works on the output of the first.
                    StateHolder.Route = MaintenanceRunner.Replace(StateHolder.Route, StringTable.Decode(1340064), StringTable.Decode(1005), 1, -1, 1);
                    StateHolder.Route = MaintenanceRunner.Replace(StateHolder.Route, StringTable.Decode(1340165), StringTable.Decode(1005), 1, -1, 1);

                    record.Counter = 0;
                    // The record kind is fixed at 23001 here and in every MessageWindow branch,
                    // whatever code was requested.
                    record.Kind = 23001;
                    record.Limit = timeLimit;

                    record.Route = StateHolder.Route;
                    record.Save();

                    Popup = new PopupWindow();

                    // Copies Location into the new popup. Location.Status is passed through as the
                    // popup counter.
                    Popup.Code = Location.Code;
                    Popup.Counter = Location.Status;
                    Popup.TimeLimit = timeLimit;
                    Popup.Message = Location.Message;

                    Popup.Open();
                }

            }
            else
                switch (code)
                {
                    // 23001 and 23002 share one body. They differ only in the code passed to
                    // LoadPageRows and to the window.
                    case 23001:
                    case 23002:
                    {
                        // The previous message window is closed before its page state is replaced,
                        // so the old window never sees the new page data.
                        if (MessageView != null) MessageView.Close();
                        PageStateCache = new PageState();
                        PageStateCache.Kind = code;
                        // The result of LoadPageRows is not checked. An empty result still leads
                        // to a window whose Entries holds only the placeholder slot.
                        LoadPageRows(code, ref PageStateCache.Entries, ref PageStateCache.Value);
                        // The time limit comes from the DynamicBinder entry at
                        // StateHolder.ResultIndex, not from the value the page query returned.
                        // Every branch except 23011 follows this pattern.
                        PageStateCache.Value = DynamicBinder.Entries[StateHolder.ResultIndex].TimeLimit;
                        timeLimit = PageStateCache.Value;

                        // Breaking here skips the record and the window. The timer still restarts
                        // after the switch.
                        if (!MaintenanceRunner.LoadRoute(StringTable.Decode(1340230), ref StateHolder.Route, ref StateHolder.Status)) break;
                        ActionRecord record = new ActionRecord();
                        record.Counter = 0;
                        record.Kind = 23001;
                        record.Limit = timeLimit;
                        record.Route = StateHolder.Route;
                        record.Save();

                        MessageView = new MessageWindow();
                        MessageView.Code = code;
                        MessageView.TimeLimit = timeLimit;
                        MessageView.Show();
                        break;
                    }

                    // Same sequence as 23001, plus two files prepared under DatabasePath before
                    // the window opens.
                    case 23020:
                    {
                        if (MessageView != null) MessageView.Close();
                        PageStateCache = new PageState();

                        PageStateCache.Kind = code;

                        LoadPageRows(code, ref PageStateCache.Entries, ref PageStateCache.Value);
                        PageStateCache.Value = DynamicBinder.Entries[StateHolder.ResultIndex].TimeLimit;
                        timeLimit = PageStateCache.Value;

                        if (!MaintenanceRunner.LoadRoute(StringTable.Decode(1340230), ref StateHolder.Route, ref StateHolder.Status)) break;
                        ActionRecord record = new ActionRecord();
                        record.Counter = 0;
                        record.Kind = 23001;
                        record.Limit = timeLimit;
                        record.Route = StateHolder.Route;
                        record.Save();

                        // PrepareFile takes a source name and a destination path built from
                        // StateHolder.DatabasePath. The four trailing flags are all passed as
                        // false, as in every other call in this method.
                        DynamicBinder.PrepareFile(StringTable.Decode(1340253), StateHolder.DatabasePath + StringTable.Decode(1340284), false, false, false, false);
                        DynamicBinder.PrepareFile(StringTable.Decode(1340331), StateHolder.DatabasePath + StringTable.Decode(1340362), false, false, false, false);
                        MessageView = new MessageWindow();

                        MessageView.Code = code;
                        // Joins two paths under DatabasePath with a decoded string between them.
                        // The second path is the destination of the second PrepareFile call above.
                        MessageView.FilePath = (StateHolder.DatabasePath + StringTable.Decode(1340409) +
                            StateHolder.DatabasePath + StringTable.Decode(1340362));
                        MessageView.TimeLimit = timeLimit;
                        MessageView.Show();

                        break;
                    }

                    // Like 23020, except that the files prepared depend on
                    // StateHolder.AccessVersion.
                    case 23021:
                    {
                        if (MessageView != null) MessageView.Close();
                        PageStateCache = new PageState();

                        PageStateCache.Kind = code;

                        LoadPageRows(code, ref PageStateCache.Entries, ref PageStateCache.Value);
                        PageStateCache.Value = DynamicBinder.Entries[StateHolder.ResultIndex].TimeLimit;
                        timeLimit = PageStateCache.Value;

                        if (!MaintenanceRunner.LoadRoute(StringTable.Decode(1340230), ref StateHolder.Route, ref StateHolder.Status)) break;
                        ActionRecord record = new ActionRecord();
                        record.Counter = 0;
                        record.Kind = 23001;
                        record.Limit = timeLimit;
                        record.Route = StateHolder.Route;
                        record.Save();

                        // When AccessVersion equals the decoded string, one file goes under
                        // DatabasePath. Otherwise three files are prepared under LocalRootPath.
                        if (StateHolder.AccessVersion == StringTable.Decode(1986))
                        {
                            DynamicBinder.PrepareFile(StringTable.Decode(1340458), StateHolder.DatabasePath + StringTable.Decode(1340493), false, false, false, false);
                        }
                        else
                        {
                            DynamicBinder.PrepareFile(StringTable.Decode(1340544), StateHolder.LocalRootPath + StringTable.Decode(1340583), false, false, false, false);
                            DynamicBinder.PrepareFile(StringTable.Decode(1340622), StateHolder.LocalRootPath + StringTable.Decode(1340661), false, false, false, false);
                            DynamicBinder.PrepareFile(StringTable.Decode(1340700), StateHolder.LocalRootPath + StringTable.Decode(1340739), false, false, false, false);
                        }
                        MessageView = new MessageWindow();

                        MessageView.Code = code;
                        // The window always points at the DatabasePath file from the first branch,
                        // including when the else branch ran.
                        MessageView.FilePath = StateHolder.DatabasePath + StringTable.Decode(1340493);
                        MessageView.TimeLimit = timeLimit;
                        MessageView.Show();

                        break;
                    }

                    // Same pattern as 23021 with a different DatabasePath file. Its else branch
                    // prepares the last two of the LocalRootPath files that 23021 uses.
                    case 23022:
                    {
                        if (MessageView != null) MessageView.Close();
                        PageStateCache = new PageState();

                        PageStateCache.Kind = code;

                        LoadPageRows(code, ref PageStateCache.Entries, ref PageStateCache.Value);
                        PageStateCache.Value = DynamicBinder.Entries[StateHolder.ResultIndex].TimeLimit;
                        timeLimit = PageStateCache.Value;

                        if (!MaintenanceRunner.LoadRoute(StringTable.Decode(1340230), ref StateHolder.Route, ref StateHolder.Status)) break;
                        ActionRecord record = new ActionRecord();
                        record.Counter = 0;
                        record.Kind = 23001;
                        record.Limit = timeLimit;
                        record.Route = StateHolder.Route;
                        record.Save();

                        if (StateHolder.AccessVersion == StringTable.Decode(1986))
                        {
                            DynamicBinder.PrepareFile(StringTable.Decode(1340778), StateHolder.DatabasePath + StringTable.Decode(1340815), false, false, false, false);
                        }
                        else
                        {
                            DynamicBinder.PrepareFile(StringTable.Decode(1340622), StateHolder.LocalRootPath + StringTable.Decode(1340661), false, false, false, false);
                            DynamicBinder.PrepareFile(StringTable.Decode(1340700), StateHolder.LocalRootPath + StringTable.Decode(1340739), false, false, false, false);
                        }
                        MessageView = new MessageWindow();

                        MessageView.Code = code;
                        MessageView.FilePath = StateHolder.DatabasePath + StringTable.Decode(1340815);
                        MessageView.TimeLimit = timeLimit;
                        MessageView.Show();
                        break;
                    }

                    // 23023, 23024 and 23025 have identical bodies apart from the code value, and
                    // all three prepare the same files.
                    case 23023:
                    {
                        if (MessageView != null) MessageView.Close();
                        PageStateCache = new PageState();

                        PageStateCache.Kind = code;

                        LoadPageRows(code, ref PageStateCache.Entries, ref PageStateCache.Value);
                        PageStateCache.Value = DynamicBinder.Entries[StateHolder.ResultIndex].TimeLimit;
                        timeLimit = PageStateCache.Value;

                        if (!MaintenanceRunner.LoadRoute(StringTable.Decode(1340230), ref StateHolder.Route, ref StateHolder.Status)) break;
                        ActionRecord record = new ActionRecord();
                        record.Counter = 0;
                        record.Kind = 23001;
                        record.Limit = timeLimit;
                        record.Route = StateHolder.Route;
                        record.Save();

                        if (StateHolder.AccessVersion == StringTable.Decode(1986))
                        {
                            DynamicBinder.PrepareFile(StringTable.Decode(1340868), StateHolder.DatabasePath + StringTable.Decode(1340895), false, false, false, false);
                        }
                        else
                        {
                            DynamicBinder.PrepareFile(StringTable.Decode(1340544), StateHolder.LocalRootPath + StringTable.Decode(1340583), false, false, false, false);
                        }
                        MessageView = new MessageWindow();
                        MessageView.Code = code;
                        MessageView.FilePath = StateHolder.DatabasePath + StringTable.Decode(1340895);
                        MessageView.TimeLimit = timeLimit;
                        MessageView.Show();
                        break;
                    }

                    // Same steps and files as 23023.
                    case 23024:
                    {
                        if (MessageView != null) MessageView.Close();
                        PageStateCache = new PageState();

                        PageStateCache.Kind = code;

                        LoadPageRows(code, ref PageStateCache.Entries, ref PageStateCache.Value);
                        PageStateCache.Value = DynamicBinder.Entries[StateHolder.ResultIndex].TimeLimit;
                        timeLimit = PageStateCache.Value;

                        if (!MaintenanceRunner.LoadRoute(StringTable.Decode(1340230), ref StateHolder.Route, ref StateHolder.Status)) break;
                        ActionRecord record = new ActionRecord();
                        record.Counter = 0;
                        record.Kind = 23001;
                        record.Limit = timeLimit;
                        record.Route = StateHolder.Route;
                        record.Save();

                        if (StateHolder.AccessVersion == StringTable.Decode(1986))
                        {
                            DynamicBinder.PrepareFile(StringTable.Decode(1340868), StateHolder.DatabasePath + StringTable.Decode(1340895), false, false, false, false);
                        }
                        else
                        {
                            DynamicBinder.PrepareFile(StringTable.Decode(1340544), StateHolder.LocalRootPath + StringTable.Decode(1340583), false, false, false, false);
                        }
                        MessageView = new MessageWindow();
                        MessageView.Code = code;
                        MessageView.FilePath = StateHolder.DatabasePath + StringTable.Decode(1340895);
                        MessageView.TimeLimit = timeLimit;
                        MessageView.Show();
                        break;
                    }

                    // Same steps and files as 23023.
                    case 23025:
                    {
                        if (MessageView != null) MessageView.Close();
                        PageStateCache = new PageState();

                        PageStateCache.Kind = code;

                        LoadPageRows(code, ref PageStateCache.Entries, ref PageStateCache.Value);
                        PageStateCache.Value = DynamicBinder.Entries[StateHolder.ResultIndex].TimeLimit;
                        timeLimit = PageStateCache.Value;

                        if (!MaintenanceRunner.LoadRoute(StringTable.Decode(1340230), ref StateHolder.Route, ref StateHolder.Status)) break;
                        ActionRecord record = new ActionRecord();
                        record.Counter = 0;
                        record.Kind = 23001;
                        record.Limit = timeLimit;
                        record.Route = StateHolder.Route;
                        record.Save();

                        if (StateHolder.AccessVersion == StringTable.Decode(1986))
                        {
                            DynamicBinder.PrepareFile(StringTable.Decode(1340868), StateHolder.DatabasePath + StringTable.Decode(1340895), false, false, false, false);
                        }
                        else
                        {
                            DynamicBinder.PrepareFile(StringTable.Decode(1340544), StateHolder.LocalRootPath + StringTable.Decode(1340583), false, false, false, false);
                        }
                        MessageView = new MessageWindow();
                        MessageView.Code = code;
                        MessageView.FilePath = StateHolder.DatabasePath + StringTable.Decode(1340895);
                        MessageView.TimeLimit = timeLimit;
                        MessageView.Show();
                        break;
                    }

                    // The NoticeWindow branches close the previous notice, prepare the document
                    // file, load the report into a fresh ReportState, save an ActionRecord that
                    // carries Owner and Total, and open the document.
                    case 23003:
                    {
                        if (NoticeView != null) TestHost.Instance.CloseWindow(NoticeView);

                        // The file is prepared before LoadReport runs, so it is already in place
                        // even when the route lookup below fails.
                        DynamicBinder.PrepareFile(StringTable.Decode(1340938), StateHolder.DatabasePath + StringTable.Decode(1340985), false, false, false, false);
                        ReportState = new SeriesData();

                        LoadReport(code, ref ReportState);

                        ReportState.Value = DynamicBinder.Entries[StateHolder.ResultIndex].TimeLimit;
                        timeLimit = ReportState.Value;
                        if (!MaintenanceRunner.LoadRoute(StringTable.Decode(1341048), ref StateHolder.Route, ref StateHolder.Status)) break;
                        ActionRecord record = new ActionRecord();
                        record.Counter = 0;
                        // Owner and Total come from LoadReport. Total is the sum of the lengths of
                        // the loaded names.
                        record.Owner = ReportState.Owner;
                        record.Total = ReportState.Total;
                        // Equal to 23003 because this case only handles that code. The cases that
                        // follow use the literal 23003.
                        record.Kind = code;
                        record.Limit = timeLimit;
                        record.Route = StateHolder.Route;
                        record.Save();

                        NoticeView = new NoticeWindow();
                        NoticeView.Code = code;
                        NoticeView.TimeLimit = timeLimit;
                        NoticeView.DocumentPath = StateHolder.DatabasePath + StringTable.Decode(1340985);
                        // Visibility is set explicitly before Open is called on the new notice
                        // window.
                        NoticeView.Visibility = Visibility.Visible;
                        NoticeView.Open();
                        break;
                    }

                    // 23004 through 23010 repeat the 23003 steps with their own source and
                    // destination pair. The record kind stays 23003.
                    case 23004:
                    {
                        if (NoticeView != null) TestHost.Instance.CloseWindow(NoticeView);

                        DynamicBinder.PrepareFile(StringTable.Decode(1341073), StateHolder.DatabasePath + StringTable.Decode(1341124), false, false, false, false);
                        ReportState = new SeriesData();

                        LoadReport(code, ref ReportState);

                        ReportState.Value = DynamicBinder.Entries[StateHolder.ResultIndex].TimeLimit;
                        timeLimit = ReportState.Value;
                        if (!MaintenanceRunner.LoadRoute(StringTable.Decode(1341048), ref StateHolder.Route, ref StateHolder.Status)) break;
                        ActionRecord record = new ActionRecord();
                        record.Counter = 0;
                        record.Owner = ReportState.Owner;
                        record.Total = ReportState.Total;
                        record.Kind = 23003;
                        record.Limit = timeLimit;
                        record.Route = StateHolder.Route;
                        record.Save();

                        NoticeView = new NoticeWindow();
                        NoticeView.Code = code;
                        NoticeView.TimeLimit = timeLimit;
                        NoticeView.DocumentPath = StateHolder.DatabasePath + StringTable.Decode(1341124);
                        NoticeView.Visibility = Visibility.Visible;
                        NoticeView.Open();
                        break;
                    }

                    case 23005:
                    {
                        if (NoticeView != null) TestHost.Instance.CloseWindow(NoticeView);
                        DynamicBinder.PrepareFile(StringTable.Decode(1341187), StateHolder.DatabasePath + StringTable.Decode(1341234), false, false, false, false);
                        ReportState = new SeriesData();

                        LoadReport(code, ref ReportState);

                        ReportState.Value = DynamicBinder.Entries[StateHolder.ResultIndex].TimeLimit;
                        timeLimit = ReportState.Value;
                        if (!MaintenanceRunner.LoadRoute(StringTable.Decode(1341048), ref StateHolder.Route, ref StateHolder.Status)) break;
                        ActionRecord record = new ActionRecord();
                        record.Counter = 0;
                        record.Owner = ReportState.Owner;
                        record.Total = ReportState.Total;
                        record.Kind = 23003;
                        record.Limit = timeLimit;
                        record.Route = StateHolder.Route;
                        record.Save();

                        NoticeView = new NoticeWindow();
                        NoticeView.Code = code;
                        NoticeView.TimeLimit = timeLimit;
                        NoticeView.DocumentPath = StateHolder.DatabasePath + StringTable.Decode(1341234);
                        NoticeView.Visibility = Visibility.Visible;
                        NoticeView.Open();
                        break;
                    }

                    case 23006:
                    {
                        if (NoticeView != null) TestHost.Instance.CloseWindow(NoticeView);
                        DynamicBinder.PrepareFile(StringTable.Decode(1341297), StateHolder.DatabasePath + StringTable.Decode(1341344), false, false, false, false);
                        ReportState = new SeriesData();

                        LoadReport(code, ref ReportState);

                        ReportState.Value = DynamicBinder.Entries[StateHolder.ResultIndex].TimeLimit;
                        timeLimit = ReportState.Value;
                        if (!MaintenanceRunner.LoadRoute(StringTable.Decode(1341048), ref StateHolder.Route, ref StateHolder.Status)) break;
                        ActionRecord record = new ActionRecord();
                        record.Counter = 0;
                        record.Owner = ReportState.Owner;
                        record.Total = ReportState.Total;
                        record.Kind = 23003;
                        record.Limit = timeLimit;
                        record.Route = StateHolder.Route;
                        record.Save();

                        NoticeView = new NoticeWindow();
                        NoticeView.Code = code;
                        NoticeView.TimeLimit = timeLimit;
                        NoticeView.DocumentPath = StateHolder.DatabasePath + StringTable.Decode(1341344);
                        NoticeView.Visibility = Visibility.Visible;
                        NoticeView.Open();
                        break;
                    }

                    // Unlike its neighbours, this case prepares its file only after the record is
                    // saved and the window is created. When LoadRoute fails, the file is not
                    // prepared at all.
                    case 23007:
                    {
                        if (NoticeView != null) TestHost.Instance.CloseWindow(NoticeView);
                        ReportState = new SeriesData();
                        LoadReport(code, ref ReportState);
                        ReportState.Value = DynamicBinder.Entries[StateHolder.ResultIndex].TimeLimit;
                        timeLimit = ReportState.Value;
                        if (!MaintenanceRunner.LoadRoute(StringTable.Decode(1341048), ref StateHolder.Route, ref StateHolder.Status)) break;
                        ActionRecord record = new ActionRecord();
                        record.Counter = 0;
                        record.Owner = ReportState.Owner;
                        record.Total = ReportState.Total;
                        record.Kind = 23003;
                        record.Limit = timeLimit;
                        record.Route = StateHolder.Route;
                        record.Save();

                        NoticeView = new NoticeWindow();
                        DynamicBinder.PrepareFile(StringTable.Decode(1341407), StateHolder.DatabasePath + StringTable.Decode(1341454), false, false, false, false);
                        NoticeView.Code = code;
                        NoticeView.TimeLimit = timeLimit;
                        NoticeView.DocumentPath = StateHolder.DatabasePath + StringTable.Decode(1341454);
                        NoticeView.Visibility = Visibility.Visible;
                        NoticeView.Open();
                        break;
                    }

                    case 23008:
                    {
                        if (NoticeView != null) TestHost.Instance.CloseWindow(NoticeView);
                        DynamicBinder.PrepareFile(StringTable.Decode(1341517), StateHolder.DatabasePath + StringTable.Decode(1341564), false, false, false, false);
                        ReportState = new SeriesData();

                        LoadReport(code, ref ReportState);

                        ReportState.Value = DynamicBinder.Entries[StateHolder.ResultIndex].TimeLimit;
                        timeLimit = ReportState.Value;
                        if (!MaintenanceRunner.LoadRoute(StringTable.Decode(1341048), ref StateHolder.Route, ref StateHolder.Status)) break;
                        ActionRecord record = new ActionRecord();
                        record.Counter = 0;
                        record.Owner = ReportState.Owner;
                        record.Total = ReportState.Total;
                        record.Kind = 23003;
                        record.Limit = timeLimit;
                        record.Route = StateHolder.Route;
                        record.Save();

                        NoticeView = new NoticeWindow();
                        NoticeView.Code = code;
                        NoticeView.TimeLimit = timeLimit;
                        NoticeView.DocumentPath = StateHolder.DatabasePath + StringTable.Decode(1341564);
                        NoticeView.Visibility = Visibility.Visible;
                        NoticeView.Open();
                        break;
                    }

                    case 23009:
                    {
                        if (NoticeView != null) TestHost.Instance.CloseWindow(NoticeView);
                        DynamicBinder.PrepareFile(StringTable.Decode(1341627), StateHolder.DatabasePath + StringTable.Decode(1341674), false, false, false, false);
                        ReportState = new SeriesData();

                        LoadReport(code, ref ReportState);

                        ReportState.Value = DynamicBinder.Entries[StateHolder.ResultIndex].TimeLimit;
                        timeLimit = ReportState.Value;
                        if (!MaintenanceRunner.LoadRoute(StringTable.Decode(1341048), ref StateHolder.Route, ref StateHolder.Status)) break;
                        ActionRecord record = new ActionRecord();
                        record.Counter = 0;
                        record.Owner = ReportState.Owner;
                        record.Total = ReportState.Total;
                        record.Kind = 23003;
                        record.Limit = timeLimit;
                        record.Route = StateHolder.Route;
                        record.Save();

                        NoticeView = new NoticeWindow();
                        NoticeView.Code = code;
                        NoticeView.TimeLimit = timeLimit;
                        NoticeView.DocumentPath = StateHolder.DatabasePath + StringTable.Decode(1341674);
                        NoticeView.Visibility = Visibility.Visible;
                        NoticeView.Open();
                        break;
                    }

                    case 23010:
                    {
                        if (NoticeView != null) TestHost.Instance.CloseWindow(NoticeView);
                        DynamicBinder.PrepareFile(StringTable.Decode(1341737), StateHolder.DatabasePath + StringTable.Decode(1341784), false, false, false, false);
                        ReportState = new SeriesData();

                        LoadReport(code, ref ReportState);

                        ReportState.Value = DynamicBinder.Entries[StateHolder.ResultIndex].TimeLimit;
                        timeLimit = ReportState.Value;
                        if (!MaintenanceRunner.LoadRoute(StringTable.Decode(1341048), ref StateHolder.Route, ref StateHolder.Status)) break;
                        ActionRecord record = new ActionRecord();
                        record.Counter = 0;
                        record.Owner = ReportState.Owner;
                        record.Total = ReportState.Total;
                        record.Kind = 23003;
                        record.Limit = timeLimit;
                        record.Route = StateHolder.Route;
                        record.Save();

                        NoticeView = new NoticeWindow();
                        NoticeView.Code = code;
                        NoticeView.TimeLimit = timeLimit;
                        NoticeView.DocumentPath = StateHolder.DatabasePath + StringTable.Decode(1341784);
                        NoticeView.Visibility = Visibility.Visible;
                        NoticeView.Open();
                        break;
                    }

                    // Builds one combined report. The 23009 data goes into ReportState, then the
                    // Total of the 23010 report is added, and the Total of 23007 is added too when
                    // AccessVersion matches. For example, Totals of 40, 25 and 10 give a record
                    // Total of 75.
                    case 23011:
                    {
                        if (NoticeView != null) TestHost.Instance.CloseWindow(NoticeView);
                        // The 23009 and 23010 sources are copied to names of their own, separate
                        // from the files those codes prepare when they are opened directly.
                        DynamicBinder.PrepareFile(StringTable.Decode(1341627), StateHolder.DatabasePath + StringTable.Decode(1341847), false, false, false, false);
                        DynamicBinder.PrepareFile(StringTable.Decode(1341737), StateHolder.DatabasePath + StringTable.Decode(1341912), false, false, false, false);
                        ReportState = new SeriesData();

                        // LoadReport sets ReportState.Kind to 23009, while NoticeView.Code below
                        // is still 23011.
                        LoadReport(23009, ref ReportState);
                        // This case alone uses SecondTimeLimit from the entry. It becomes both
                        // ReportState.Value and the window's limit.
                        timeLimit = DynamicBinder.Entries[StateHolder.ResultIndex].SecondTimeLimit;
                        ReportState.Value = timeLimit;

                        SeriesData extra = new SeriesData();

                        // Only the Total of this second report is used. Its arrays and sections
                        // are dropped when the case ends.
                        LoadReport(23010, ref extra);

                        ReportState.Total += extra.Total;
                        // Uses the same AccessVersion test as the MessageWindow cases. When it
                        // matches, the 23007 source is prepared under its own name and its Total
                        // is added.
                        if (StateHolder.AccessVersion == StringTable.Decode(1986))
                        {
                            DynamicBinder.PrepareFile(StringTable.Decode(1341407), StateHolder.DatabasePath + StringTable.Decode(1341977), false, false, false, false);
                            SeriesData optional = new SeriesData();

                            LoadReport(23007, ref optional);
                            ReportState.Total += optional.Total;
                        }
                        if (!MaintenanceRunner.LoadRoute(StringTable.Decode(1341048), ref StateHolder.Route, ref StateHolder.Status)) break;
                        ActionRecord record = new ActionRecord();
                        record.Counter = 0;
                        record.Owner = ReportState.Owner;
                        record.Total = ReportState.Total;
                        record.Kind = 23003;
                        record.Limit = timeLimit;
                        record.Route = StateHolder.Route;
                        record.Save();

                        NoticeView = new NoticeWindow();
                        NoticeView.Code = code;
                        NoticeView.TimeLimit = timeLimit;
                        // The notice shows the 23009-based file prepared at the start of this
                        // case.
                        NoticeView.DocumentPath = StateHolder.DatabasePath + StringTable.Decode(1341847);
                        NoticeView.Visibility = Visibility.Visible;
                        NoticeView.Open();
                        break;
                    }

                    default:
                        // An inclusive chart range. Codes such as 23012–23019, 23026–23029,
                        // 24029–24599 and anything below 23001 fall through to the message box.
                        if (code >= 23030 && code <= 24028)
                        {
                            // The result of LoadRoute is ignored, and this branch saves no
                            // ActionRecord.
                            MaintenanceRunner.LoadRoute(StringTable.Decode(1340051), ref StateHolder.Route, ref StateHolder.Status);
                            if (ChartView != null) ChartView.Close();
                            ItemState = new ItemRecord();
                            // LoadItem also sets StateHolder.CurrentName in Restricted mode, and
                            // the PrepareFile call below depends on that, so the order of these
                            // calls matters.
                            LoadItem(code, ref ItemState);
                            ItemState.Duration = DynamicBinder.Entries[StateHolder.ResultIndex].TimeLimit;
                            // A zero time limit from the entry falls back to 180. For example, an
                            // entry with TimeLimit 0 gives a chart with limit 180, and 240 stays
                            // 240.
                            if (ItemState.Duration == 0) ItemState.Duration = 180;
                            // The source name is a decoded prefix followed by the CurrentName from
                            // the last row LoadItem read. The file is written under LocalRootPath.
                            DynamicBinder.PrepareFile(StringTable.Decode(1342042) + StateHolder.CurrentName, StateHolder.LocalRootPath + StringTable.Decode(1342077), false, false, false, false);

                            timeLimit = ItemState.Duration;

                            ChartView = new ChartWindow();
                            ChartView.Code = code;
                            ChartView.WidthSetting = ItemState.Width;
                            ChartView.TitleText = ItemState.Title;
                            ChartView.TimeLimit = timeLimit;
                            ChartView.HeightSetting = ItemState.Height;
                            ChartView.Show();
                        }
                        else
                        {
                            // Shown for every code that no branch handles. The text is
                            // StateHolder.Texts[344] with the Hand icon.
                            MessageBox.Show(StateHolder.Texts[344], "", MessageBoxButton.OK, MessageBoxImage.Hand);
                        }
                        break;
                }
            MainWindowAccess.Instance.Timer.Start();
            // The caller always receives 0, whatever branch ran or failed.
            return 0;
        }

        /// <summary>
        /// Loads one item. In Restricted mode the first query fills the item and StateHolder.Level,
        /// and the second query, keyed by that level, rebuilds StateHolder.Records. Returns true
        /// only when the first query found a row. The empty-result path and the BillingService path
        /// both end by returning false.
        /// </summary>
        public static bool LoadItem(int code, ref Models.ItemRecord item)
        {
            if (Difficulty.SelectedVisibility == Difficulty.HostModeKind.Restricted)
            {
                MySqlDataReader reader = null;
                string title = "";
                // The query text is the decoded pieces joined with AccessVersion and the code.
                // QueryRunner hands back the reader through the ref argument.
                QueryRunner.Execute(StringTable.Decode(1342116) + StateHolder.AccessVersion + StringTable.Decode(1342179) + code.ToString(), ref reader);

                // Only the first row is read. Any further rows that match are ignored.
                if (reader.HasRows)
                {
                    reader.Read();
                    // Each column is checked for DBNull first. A NULL becomes 0 for numbers and ""
                    // for text before any typed getter is called.
                    item.Flag = reader[StringTable.Decode(1342208)] == DBNull.Value ? 0 : reader.GetInt32(StringTable.Decode(1342208));
                    item.Height = reader[StringTable.Decode(1342217)] == DBNull.Value ? 0 : reader.GetInt32(StringTable.Decode(1342217));
                    title = reader[StringTable.Decode(1342244)] == DBNull.Value ? "" : reader.GetString(StringTable.Decode(1342244));
                    item.Title = title.Trim();
                    item.Duration = reader[StringTable.Decode(1342257)] == DBNull.Value ? 0 : reader.GetInt32(StringTable.Decode(1342257));
                    item.Label = reader[StringTable.Decode(1342270)] == DBNull.Value ? "" : reader.GetString(StringTable.Decode(1342270));
                    item.Width = reader[StringTable.Decode(1342285)] == DBNull.Value ? 0 : reader.GetInt32(StringTable.Decode(1342285));

                    // Uses the column value when it is non-NULL and above 0, otherwise 3. For
                    // example, NULL gives 3, 0 gives 3, -2 gives 3 and 5 gives 5.
                    StateHolder.Level = (reader[StringTable.Decode(1342298)] != DBNull.Value) && reader.GetInt32(StringTable.Decode(1342298)) > 0 ? reader.GetInt32(StringTable.Decode(1342298)) : 3;

                    // The first reader has to be closed before the same variable and connection
                    // are used for the second query, because MySql.Data allows only one open
                    // reader per connection.
                    reader.Close();

                    QueryRunner.Execute(StringTable.Decode(1342313) + StateHolder.Level.ToString() + StringTable.Decode(1343045), ref reader);

                    int index = 0;
                    StateHolder.Description = "";
                    // Description is cleared and Records starts empty, so no entries from a
                    // previous item remain.
                    StateHolder.Records = new StateHolder.RecordEntry[] { };
                    while (reader.Read())
                    {
                        // Overwritten on every row, so it ends as the last row's value. When there
                        // are no rows it keeps whatever value it had before.
                        StateHolder.CurrentName = reader[StringTable.Decode(1179404)] == DBNull.Value ? "" : reader.GetString(StringTable.Decode(1179404));
                        // Grows by one element per row, so each record's Index equals its
                        // position. Three rows give Length 3 with indexes 0, 1 and 2.
                        Array.Resize<StateHolder.RecordEntry>(ref StateHolder.Records, (StateHolder.Records.Length + 1));
                        StateHolder.Records[index].Index = index;
                        StateHolder.Records[index].Caption = reader[StringTable.Decode(1343140)] == DBNull.Value ? "" : reader.GetString(StringTable.Decode(1343140));
                        StateHolder.Records[index].Detail = reader[StringTable.Decode(812932)] == DBNull.Value ? "" : reader.GetString(StringTable.Decode(812932));
                        // Keeps the caption as first loaded next to Caption.
                        StateHolder.Records[index].OriginalCaption = StateHolder.Records[index].Caption;
                        string value1 = reader[StringTable.Decode(1343153)] == DBNull.Value ? "" : reader.GetString(StringTable.Decode(1343153));
                        string value2 = reader[StringTable.Decode(1343174)] == DBNull.Value ? "" : reader.GetString(StringTable.Decode(1343174));
                        string value3 = reader[StringTable.Decode(1343195)] == DBNull.Value ? "" : reader.GetString(StringTable.Decode(1343195));
                        string value4 = reader[StringTable.Decode(1343210)] == DBNull.Value ? "" : reader.GetString(StringTable.Decode(1343210));
                        // The four extra text columns for this record, with NULLs turned into
                        // empty strings, are handed to MaintenanceRunner by index.
                        MaintenanceRunner.SetRecordTexts(index, value1, value2, value3, value4);
                        index++;
                    }
                    reader.Close();
                    return true;
                }
                else
                {
                    // Any exception from Close is swallowed, so an empty result never raises an
                    // error.
                    try { reader.Close(); } catch { }
                }
            }
            else if (!BillingService.LoadItem(code, ref item))
            {
                // Shown only when BillingService reports failure. The same text is then sent on
                // through SendReport with a decoded prefix.
                MessageBox.Show(StateHolder.Texts[498], StateHolder.Texts[1], MessageBoxButton.OK, MessageBoxImage.Hand);
                MaintenanceRunner.SendReport(StringTable.Decode(1343231) + StateHolder.Texts[498], StringTable.Decode(1343308));
            }
            return false;
        }

        /// <summary>
        /// Loads a report. In Restricted mode a header query gives Value, Owner, a merged layout
        /// string and the key for a row query. The rows fill the parallel arrays and Sections, and
        /// the merged string fills the segment Words. Returns true on success and false when the
        /// header is missing or any step throws. In other modes the BillingService result is
        /// returned.
        /// </summary>
        public static bool LoadReport(int code, ref Models.SeriesData report)
        {
            if (Difficulty.SelectedVisibility == Difficulty.HostModeKind.Restricted)
            {
                MySqlDataReader headerReader = null;
                MySqlDataReader rowReader = null;

                // Counts the characters of every loaded name. It becomes report.Total.
                int total = 0;
                int section = 0;
                int i = 0;
                string[] words, groups, values;
                string merged = "";
                int targetSection = 0;
                int targetSegment = 0;
                int part = 0;
                try
                {
                    // Resizing to 1 creates a one-element array from null, or cuts an existing
                    // array down to its first element. Slot 0 of every parallel array is therefore
                    // a placeholder, and rows start at index 1.
                    Array.Resize<double>(ref report.Totals, 1);
                    Array.Resize<double>(ref report.Amounts, 1);
                    Array.Resize<string>(ref report.Names, 1);
                    Array.Resize<int>(ref report.Counts, 1);
                    Array.Resize<bool>(ref report.Flags, 1);

                    report.Kind = code;
                    report.Total = 0;
                    QueryRunner.Execute(StringTable.Decode(1343359) + code.ToString() + StringTable.Decode(1343448) + StateHolder.AccessVersion + StringTable.Decode(32127), ref headerReader);

                    if (headerReader.HasRows)
                    {
                        headerReader.Read();
                        report.Value = headerReader[StringTable.Decode(1342257)] == DBNull.Value ? 0 : headerReader.GetInt32(StringTable.Decode(1342257));
                        report.Owner = headerReader[StringTable.Decode(1343471)] == DBNull.Value ? 0 : headerReader.GetInt32(StringTable.Decode(1343471));
                        merged = headerReader[StringTable.Decode(1343484)] == DBNull.Value ? "" : headerReader.GetString(StringTable.Decode(1343484));

                        // Built before the header reader is closed, because it reads a column from
                        // the current header row.
                        string query = StringTable.Decode(1343511) + StateHolder.AccessVersion + StringTable.Decode(1342179) + headerReader.GetInt32(StringTable.Decode(1342208)).ToString() + StringTable.Decode(1343582);

                        headerReader.Close();

                        QueryRunner.Execute(query, ref rowReader);
                        // Each row grows every parallel array by one and writes at its new last
                        // index. GetUpperBound(0) + 2 equals Length + 1, so two rows give arrays
                        // of length 3 with the data at indexes 1 and 2.
                        while (rowReader.Read())
                        {
                            Array.Resize<double>(ref report.Totals, report.Totals.GetUpperBound(0) + 2);
                            report.Totals[report.Totals.GetUpperBound(0)] = rowReader[StringTable.Decode(1343623)] == DBNull.Value ? 0 : rowReader.GetDouble(StringTable.Decode(1343623));

                            Array.Resize<double>(ref report.Amounts, report.Amounts.GetUpperBound(0) + 2);
                            report.Amounts[report.Amounts.GetUpperBound(0)] = rowReader[StringTable.Decode(1343636)] == DBNull.Value ? 0 : rowReader.GetDouble(StringTable.Decode(1343636));

                            Array.Resize<string>(ref report.Names, report.Names.GetUpperBound(0) + 2);
                            report.Names[report.Names.GetUpperBound(0)] = rowReader[StringTable.Decode(4375)] == DBNull.Value ? "" : rowReader.GetString(StringTable.Decode(4375));
                            // For example, names "ab" and "cde" add up to a total of 5.
                            total += report.Names[report.Names.GetUpperBound(0)].Length;

                            Array.Resize<int>(ref report.Counts, report.Counts.GetUpperBound(0) + 2);
                            report.Counts[report.Counts.GetUpperBound(0)] = rowReader[StringTable.Decode(1343653)] == DBNull.Value ? 0 : rowReader.GetInt32(StringTable.Decode(1343653));

                            Array.Resize<bool>(ref report.Flags, report.Flags.GetUpperBound(0) + 2);
                            // The flag column is read as a byte. NULL and 0 map to false, and any
                            // other value maps to true.
                            if ((rowReader[StringTable.Decode(1343674)] != DBNull.Value ? rowReader.GetByte(StringTable.Decode(1343674)) : 0) != 0)
                            {
                                report.Flags[report.Flags.GetUpperBound(0)] = true;
                            }
                            else
                            {
                                report.Flags[report.Flags.GetUpperBound(0)] = false;
                            }
                        }
                        report.Total = total;


                        // One section per Amounts index, so Sections[n] matches row n and
                        // Sections[0] matches the placeholder.
                        Array.Resize<Models.SeriesGroup>(ref report.Sections, (report.Amounts.GetUpperBound(0) + 1));
                        for (section = 0; section <= report.Sections.GetUpperBound(0); section++)
                        {
                            Array.Resize<SeriesItem>(ref report.Sections[section].Segments, 1);
                            Array.Resize<string>(ref report.Sections[section].Segments[0].Words, 1);
                            // Names[0] is null after the initial resize, so it is replaced with ""
                            // before its Length is read.
                            if (report.Names[section] == null) report.Names[section] = "";
                            // For names longer than one character, MaintenanceRunner.Mid extracts
                            // a substring, which is split on spaces, and the section gets one more
                            // segment than the number of pieces. Three pieces give four segments.
                            if (report.Names[section].Length > 1)
                            {
                                words = (MaintenanceRunner.Mid(report.Names[section], 1, (report.Names[section].Length - 1))).Split(' ');
                                Array.Resize<SeriesItem>(ref report.Sections[section].Segments, words.GetUpperBound(0) + 2);

                            }
                            else
                            {
                                // Names of length 0 or 1 get a single segment.
                                Array.Resize<SeriesItem>(ref report.Sections[section].Segments, 1);
                            }
                            // Every segment starts with a one-slot Words array. Index 0 is left
                            // empty so parsed values are appended after it.
                            for (i = 0; i <= report.Sections[section].Segments.GetUpperBound(0); i++)
                            {
                                Array.Resize<string>(ref report.Sections[section].Segments[i].Words, 1);
                            }
                        }

                        groups = null;
                        words = null;

                        // Parsing starts only for a non-empty merged string. Otherwise every
                        // segment keeps just its placeholder slot.
                        if (merged != null)
                            if (merged != "")
                            {


                                // Groups are separated by '|'. Each group holds a section index, a
                                // decoded separator and a list of parts. Each part holds a segment
                                // index and a list of values. The indexes are used directly, so an
                                // out-of-range index, a non-numeric index or a missing separator
                                // throws and ends in the outer catch with a false result.
                                groups = merged.Split(Convert.ToChar("|"));
                                for (section = 0; section <= groups.GetUpperBound(0); section++)
                                {
                                    string[] sectionParts = groups[section].Split(new string[] { StringTable.Decode(1343703) }, StringSplitOptions.None);
                                    targetSection = Convert.ToInt32(sectionParts[0]);
                                    words = sectionParts[1].Split(new string[] { StringTable.Decode(1332179) }, StringSplitOptions.None);
                                    for (part = 0; part <= words.GetUpperBound(0); part++)
                                    {
                                        string[] segmentParts = words[part].Split(new string[] { StringTable.Decode(686873) }, StringSplitOptions.None);
                                        targetSegment = Convert.ToInt32(segmentParts[0]);
                                        values = segmentParts[1].Split(new string[] { StringTable.Decode(1343708) }, StringSplitOptions.None);
                                        for (i = 0; i <= values.GetUpperBound(0); i++)
                                        {
                                            // Each value grows the target Words by one and is
                                            // written at the end. Two values "x" and "y" added to
                                            // a fresh segment give Words of null, "x" and "y".
                                            Array.Resize<string>(ref report.Sections[targetSection].Segments[targetSegment].Words, report.Sections[targetSection].Segments[targetSegment].Words.GetUpperBound(0) + 2);
                                            report.Sections[targetSection].Segments[targetSegment].Words[report.Sections[targetSection].Segments[targetSegment].Words.GetUpperBound(0)] = values[i];
                                        }
                                    }
                                }
                            }

                        // Both readers are closed before returning true. The header reader was
                        // already closed earlier, so each Close is wrapped to ignore errors.
                        try { headerReader.Close(); } catch { }
                        try { rowReader.Close(); } catch { }
                        return true;

                    }
                }
                catch
                {
                }
                // Reached after an exception or when the header query found no rows. Both readers
                // are closed with errors ignored, and the method returns false below.
                try { headerReader.Close(); } catch { }
                try { rowReader.Close(); } catch { }
            }
            else
            {
                // Outside Restricted mode the whole report, including its success flag, comes from
                // BillingService.LoadSeries.
                return BillingService.LoadSeries(code, ref report);
            }
            return false;
        }

        /// <summary>
        /// Loads page rows for a code. In Restricted mode a header query gives value and the key
        /// for a second query, whose rows are appended to rows after a placeholder at index 0.
        /// Returns true when the header row existed, even if the second query returned nothing. In
        /// other modes the result comes from BillingService.LoadNodeNames.
        /// </summary>
        public static bool LoadPageRows(int code, ref string[] rows, ref int value)
        {
            bool result = false;

            if (Difficulty.SelectedVisibility == Difficulty.HostModeKind.Restricted)
            {
                // Keeps or creates exactly one element at index 0. Navigate passes a fresh null
                // array, so that slot is null.
                Array.Resize<string>(ref rows, 1);
                string text = "";

                MySqlDataReader reader = null;
                MySqlDataReader rowReader = null;
                QueryRunner.Execute(StringTable.Decode(1343713) + code.ToString(), ref reader);
                if (reader.HasRows)
                {
                    reader.Read();
                    value = reader[StringTable.Decode(1342257)] == DBNull.Value ? 0 : reader.GetInt32(StringTable.Decode(1342257));
                    // Built from the open header row before that reader is closed, because it
                    // needs one of its columns.
                    string query = StringTable.Decode(1343802) + StateHolder.AccessVersion + StringTable.Decode(1343877) + reader.GetInt32(StringTable.Decode(1342208)).ToString() + StringTable.Decode(1343920);
                    reader.Close();
                    QueryRunner.Execute(query, ref rowReader);
                    while (rowReader.Read())
                    {
                        text = rowReader[StringTable.Decode(1343957)] == DBNull.Value ? "" : rowReader.GetString(StringTable.Decode(1343957));
                        // Grows the array by one per row and writes the text at the new last
                        // index. A NULL column is stored as "".
                        Array.Resize<string>(ref rows, rows.GetUpperBound(0) + 2);
                        rows[rows.GetUpperBound(0)] = text;
                    }
                    rowReader.Close();
                    result = true;

                }
                else
                {
                    result = false;
                }
                // The readers may already be closed or may still be null when the header had no
                // rows, so both closes ignore any exception.
                try { reader.Close(); } catch { }
                try { rowReader.Close(); } catch { }
            }
            else
            {
                result = BillingService.LoadNodeNames(code, ref rows, ref value);
            }
            return result;

        }

        /// <summary>
        /// Replaces Location with a new value, then fills it from one database row in Restricted
        /// mode or through BillingService.LoadConfig otherwise. Returns true only when a row was
        /// read or the config load succeeded.
        /// </summary>
        public static bool LoadLocation(int code)
        {
            Location = new LocationInfo();

            if (Difficulty.SelectedVisibility == Difficulty.HostModeKind.Restricted)
            {
                string query = "";

                // AccessVersion is inserted between several decoded fragments, and the code is
                // placed near the end, before the last pair.
                query = StringTable.Decode(1343976) + StateHolder.AccessVersion + StringTable.Decode(1344025)
                 + StateHolder.AccessVersion + StringTable.Decode(1344082)
                 + StateHolder.AccessVersion + StringTable.Decode(1344179)
                 + StateHolder.AccessVersion + StringTable.Decode(1344280)
                 + StateHolder.AccessVersion + StringTable.Decode(1344367)
                 + StateHolder.AccessVersion + StringTable.Decode(1344501)
                  + code.ToString()
               + StringTable.Decode(1344516) + StateHolder.AccessVersion + StringTable.Decode(1344567);

                MySqlDataReader reader = null;
                try
                {
                    // This runs the command directly on QueryRunner.Connection instead of through
                    // QueryRunner.Execute. Any error it raises is caught below and shown in a
                    // message box.
                    reader = new MySqlCommand(query, QueryRunner.Connection).ExecuteReader();


                    if (reader.HasRows)
                    {
                        reader.Read();
                        // Read without a DBNull check. A NULL here throws and is handled by the
                        // catch below, which leaves Location only partly filled.
                        Location.Code = reader.GetInt32(StringTable.Decode(26957));
                        Location.Value = 0;
                        // A NULL value leaves 0, which Navigate then uses as the popup time limit.
                        if (reader[StringTable.Decode(1344612)] != DBNull.Value)
                        {
                            Location.Value = reader.GetInt32(StringTable.Decode(1344612));
                        }
                        Location.Message = "";
                        if (reader[StringTable.Decode(1344637)] != DBNull.Value)
                        {
                            Location.Message = reader.GetString(StringTable.Decode(1344637));
                        }
                        // Always 0 on this path. Navigate passes it to the popup counter.
                        Location.Status = 0;
                        reader.Close();
                        return true;
                    }
                    else
                    {
                        reader.Close();
                        // When no row matches, Texts[345] is shown followed by a decoded separator
                        // and the code, and the method returns false.
                        MessageBox.Show(StateHolder.Texts[345] + StringTable.Decode(20656) + code.ToString());
                    }

                }
                catch (Exception ex)
                {
                    // The reader may be null if the command failed to run, so Close is wrapped.
                    // The exception message is then shown with the Hand icon, and the method
                    // returns false.
                    try { reader.Close(); } catch { }
                    MessageBox.Show(ex.Message, "", MessageBoxButton.OK, MessageBoxImage.Hand);
                }

            }
            else
            {
                // Outside Restricted mode, BillingService.LoadConfig decides the result. Location
                // stays at the defaults set above unless that call changes it.
                return BillingService.LoadConfig(code);
            }
            return false;
        }


    }

}
