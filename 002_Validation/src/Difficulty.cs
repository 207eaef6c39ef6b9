namespace Validation
{
    /// <summary>
    /// The program's shared codes (the kinds of run, host, session and task) and the current
    /// choice of each. PrinterStates is the general code list: a CodeNNNN member has the value NNNN
    /// (the number the content files use for a variant), Ok (0) means no state was set, and every
    /// other member has a value of its own above those codes.
    /// </summary>
    public static partial class Difficulty
    {
        public enum PrinterStates
        {
            Ok = 0,
            None = 100000,
            Advanced = 100001,
            Alternate = 100002,
            Archived = 100003,
            Attached = 100004,
            Basic = 100005,
            Cancelled = 100006,
            Classic = 100007,
            Exhausted = 100008,
            Express = 100009,
            Extended = 100010,
            Fallback = 100011,
            Open = 100012,
            Primary = 100013,
            Protected = 100014,
            Remote = 100015,
            Secondary = 100016,
            Silent = 100017,
            Stored = 100018,
            Unattended = 100019,
            Chart = 100090,
            Head = 100091,
            Compact = 100092,
            Delete2 = 100093,
            WithFeedback = 100094,
            WithoutFeedback = 100095,
            Finished = 100096,
            Withdrawn = 100020,
            First = 100021,
            Second = 100022,
            Third = 100023,
            Fourth = 100024,
            Fifth = 100025,
            Sixth = 100026,
            RecordArchived = 100027,
            RecordConflict = 100028,
            RecordDeleted = 100029,
            RecordDuplicate = 100030,
            RecordHidden = 100031,
            RecordInvalid = 100032,
            RecordLocked = 100033,
            RecordMissingField = 100034,
            RecordNotFound = 100035,
            RecordStale = 100036,
            RecordTooLarge = 100037,
            RecordTooSmall = 100038,
            RecordTypeMismatch = 100039,
            RecordVersionMismatch = 100040,
            Version1 = 110001,
            Version2 = 110002,
            Version3 = 110003,
            Version4 = 110004,
            Version5 = 110005,
            Version6 = 110006,
            Version7 = 110007,
            Version8 = 110008,
            Version9 = 110009,
            Version10 = 110010,
            Version11 = 110011,
            Version12 = 110012,
            Version13 = 110013,
            Version14 = 110014,
            Code5 = 5,
            Code6 = 6,
            Code11 = 11,
            Code12 = 12,
            Code13 = 13,
            Code14 = 14,
            Code15 = 15,
            Code28 = 28,
            Code29 = 29,
            Code30 = 30,
            Code31 = 31,
            Code33 = 33,
            Code124 = 124,
            Code131 = 131,
            Code300 = 300,
            Code501 = 501,
            Code502 = 502,
            Code503 = 503,
            Code504 = 504,
            Code505 = 505,
            Code520 = 520,
            Code521 = 521,
            Code800 = 800,
            Code801 = 801,
            Code802 = 802,
            Code803 = 803,
            Code804 = 804,
            Code1011 = 1011,
            Code1012 = 1012,
            Code1014 = 1014,
            Code1015 = 1015,
            Code1016 = 1016,
            Code1019 = 1019,
            Code1021 = 1021,
            Code1365 = 1365,
            Code2004 = 2004,
            Code2005 = 2005,
            Code2006 = 2006,
            Code2007 = 2007,
            Code2008 = 2008,
            Code2009 = 2009,
            Code2010 = 2010,
            Code2011 = 2011,
            Code2012 = 2012,
            Code2013 = 2013,
            Code2014 = 2014,
            Code2015 = 2015,
            Code2016 = 2016,
            Code2017 = 2017,
            Code2018 = 2018,
            Code2019 = 2019,
            Code2020 = 2020,
            Code2021 = 2021,
            Code3008 = 3008,
            Code3009 = 3009,
            Code3010 = 3010,
            Code3011 = 3011,
            Code3012 = 3012,
            Code3013 = 3013,
            Code3014 = 3014,
            Code3015 = 3015,
            Code3016 = 3016,
            Code3017 = 3017,
            Code3018 = 3018,
            Code3019 = 3019,
            Code3020 = 3020,
            Code3021 = 3021,
            Code8001 = 8001,
            Code8002 = 8002,
            Code131Alt = 131,
            Code33Alt = 33
        }

        public enum Level { Normal }
        public enum HostModeKind { Public, Restricted, Standalone, Debug, Open, Open2, Active, Waiting }
        public enum ExcelKind { Prepare, Evaluate, Error, Warning, Web, Desktop, Browser, Office, Mail, Document, Primary, Secondary }
        public enum ElevationLevel { Primary, Secondary, Tertiary, Alternate }
        public enum FileKinds { Word, Excel, PowerPoint, Text, Outlook }
        public enum RunModeKind { Normal, Review, Preview }
        public enum SessionStateKind { Ready, Running }
        public enum Stage { Initial }
        public enum ViewModeKind { Normal, Docked }
        public enum QuizLevel { Practice, Exam, DYNAMIC }
        public enum TEST_TYPES { NORMAL, RANDOM, WRONG, MYLIST, IDS, ASSESSMENT, BENCHMARK, INVITATION }

        // The action, session and run codes are members of the general code list under names of their own,
        // so the fields that hold them (CurrentMode, CurrentState, Action2, ...) compare with any of them.
        public static class ActionCodes
        {
            public const PrinterStates Primary = PrinterStates.Primary;
            public const PrinterStates Secondary = PrinterStates.Secondary;
            public const PrinterStates Extended = PrinterStates.Extended;
            public const PrinterStates Chart = PrinterStates.Chart;
            public const PrinterStates Head = PrinterStates.Head;
            public const PrinterStates Compact = PrinterStates.Compact;
            public const PrinterStates Delete2 = PrinterStates.Delete2;
        }
        public static class SessionState
        {
            public const PrinterStates WithFeedback = PrinterStates.WithFeedback;
            public const PrinterStates WithoutFeedback = PrinterStates.WithoutFeedback;
        }
        public static class RunState
        {
            public const PrinterStates Finished = PrinterStates.Finished;
        }

        /// <summary>How the program is hosted; Public runs the progress timer during a task.</summary>
        public static HostModeKind SelectedVisibility;
        public static HostModeKind CurrentHostMode;
        /// <summary>
        /// The state of the connection to the content server (Waiting, Open2, Active). Nothing in
        /// the program sets another, so it starts Active: a session asks the exam server whether
        /// this installation is activated (PrepareTestSession).
        /// </summary>
        public static HostModeKind Current2 = HostModeKind.Active;
        public static RunModeKind RunMode;
        public static Stage CurrentStage;
    }
}
