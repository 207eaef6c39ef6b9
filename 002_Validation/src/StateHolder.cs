using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Configuration;
using System.Diagnostics;
using System.IO;

namespace Validation
{
    /// <summary>
    /// The program's shared state: the settings read at start, the paths it works in, the exam and task
    /// being run, the current modes and codes, and the texts of the user interface (Texts, by number).
    /// Every part reads and sets these fields directly.
    /// </summary>
    public static partial class StateHolder
    {
        public static string AccessPath;
        public static string AccessVersion;
        public static int AccountId;
        public static string[] AccountKeys = new string[0];
        public static Difficulty.PrinterStates Action2;
        public static Difficulty.PrinterStates ActionCode;
        public static string[] ActiveModules = new string[0];
        public static Difficulty.PrinterStates ActiveSuite;
        public static string AllowReview;
        public static Difficulty.PrinterStates AlternateState;
        public static Difficulty.PrinterStates AltModeForType7;
        public static Difficulty.PrinterStates AltModeForType9;
        public static int AnsweredCount;
        public static DynamicBinder.Answer[] Answers;
        public static string app_path;
        public static string AppVersion;
        public static string ArchiveRootPath;
        public static int AttemptState;
        public static int AutoFailRate;
        public static int AutoRunLimit;
        public static int AutoRunMaxDelay;
        public static int AutoRunMode;
        public static string AutoSave;
        public static string BackupPath;
        public static string BasePath;
        public static string BasePath2;
        public static string BrowserInfo;
        public static string BrowserPath;
        public static bool bUseZip;
        public static bool bXDenabled;
        public static string c1ca22fcd5d38ed0c9dda2edd447c92ad;
        public static string c59930ebae47cf94c8c32b16fe5c2733e;
        public static string CachePath;
        public static string CatalogTitle;
        public static string CenterId;
        public static string CenterName;
        public static bool cf5b2ea958f344663805a4357ae3e8d45;
        public static Difficulty.ExcelKind Channel;
        public static int ChartType;
        public static bool CheckParagraphCode;
        public static bool CheckReferenceParagraph;
        public static Stopwatch CheckStopwatch;
        public static string ClientToken;
        public static string[] Components;
        public static string ConfigPath;
        public static double ContentFontSize = 14;
        public static string ContentVersion;
        public static int CorrectCount;
        public static string CourseId;
        public static string Culture;
        public static string CurrentAction;
        public static int CurrentCode;
        public static Difficulty.Level CurrentDifficulty;
        public static string CurrentDirName;
        public static Difficulty.PrinterStates CurrentMode;
        public static string CurrentName;
        public static int CurrentPageId;
        public static int CurrentSlot;
        public static Difficulty.PrinterStates CurrentState;
        public static string currentTenant;
        public static Difficulty.TEST_TYPES CurrentTestType;
        public static int CurrentUserIndex;
        public static string CustomRootPath;
        public static string DatabasePath;
        public static string DataFolder;
        public static string DefaultAccessVersion;
        public static Difficulty.PrinterStates DefaultSuite;
        public static string Description;
        public static string DocumentFolder;
        public static string DocumentName;
        public static string DocumentTitle;
        public static string DomainName;
        public static string DownloadPath;
        public static string DpiScaleX;
        public static string DpiScaleY;
        public static int EditorWindowHandle;
        public static int ElapsedSecondsBefore;
        public static string ElapsedTime;
        public static Stopwatch ElapsedTimer;
        public static Difficulty.ElevationLevel Elevation;
        public static string env_ELBERA_SYS;
        public static int ErrorCount;
        public static List<string> ErrorMessages;
        public static string EventTimeMark;
        public static string ExamCode;
        public static string ExamFolder;
        public static int ExamId;
        public static Difficulty.ExcelKind ExcelMode;
        public static string ExcelPath;
        public static string ExecutablePath;
        public static int ExternalWindowHandle;
        public static int ExtraMode1;
        public static int ExtraMode2;
        public static int ExtraMode3;
        public static int ExtraMode4;
        public static string FifthModuleSuffix;
        public static string files_path;
        public static string FirstModuleSuffix;
        public static Difficulty.PrinterStates FolderKind;
        public static bool ForceElevated;
        public static int FoundWindowHandle;
        public static string FourthModuleSuffix;
        public static bool FromPendingList;
        public static string FullScreen;
        public static int GroupId;
        public static string HasNetwork;
        public static Difficulty.PrinterStates HostVersion;
        public static string ImagePath;
        public static string[] InstalledPrograms;
        public static string InstalledVersion = "";
        public static bool InvitationClosed;
        public static string InvitationCode;
        public static bool Is64BitView;
        public static string IsAdmin;
        public static bool IsBatch;
        /// <summary>What the CAD checks read: Input is the running CAD program (SessionProbe.Run takes it), ItemValue its drawing, read from it.</summary>
        public static Record Keys = new Record();
        public static bool IsCompleted;
        public static bool IsDemo;
        public static bool IsEmbedded;
        public static bool IsFinished;
        public static bool IsHostReady;
        public static bool IsLtiLaunch;
        public static bool IsNewTest;
        public static bool IsOffline;
        public static bool IsPaused;
        public static string IsPractice;
        public static bool IsPromptMode;
        public static bool IsResumed;
        public static bool IsReview;
        public static bool IsReviewing;
        public static bool IsSequential;
        public static bool IsSubscriptionMode;
        public static string IsTrial;
        public static Difficulty.ExcelKind Kind;
        public static string Kind2;
        public static string Language;
        public static string LanguageCode;
        public static int LanguageIndex;
        public static string[] LanguageNames;
        public static int LastCreatedUid;
        public static int LastEidos;
        public static int LastKostos;
        public static int LastOrkwtikotita;
        public static int LastPageType;
        public static Difficulty.PrinterStates LastState;
        public static string LauncherPath;
        public static string LessonId;
        public static int LevelIndex = -1;
        public static int LimitValue;
        public static bool LinksDisabled;
        public static string livePayment;
        public static string LocalRootPath;
        public static string LockKeyboard;
        public static string LogPath;
        public static int LtiLaunchIndex;
        public static string MachineName;
        public static int MaxScore;
        public static int MaxVisitedIndex;
        public static int MetricId;
        public static Difficulty.ExcelKind Mode;
        public static Difficulty.PrinterStates ModeForType16;
        public static Difficulty.PrinterStates ModeForType17;
        public static Difficulty.PrinterStates ModeForType18;
        public static Difficulty.PrinterStates ModeForType20;
        public static Difficulty.PrinterStates ModeForType26;
        public static Difficulty.PrinterStates ModeForType3;
        public static Difficulty.PrinterStates ModeForType4;
        public static Difficulty.PrinterStates ModeForType5;
        public static Difficulty.PrinterStates ModeForType6;
        public static Difficulty.PrinterStates ModeForType7;
        public static Difficulty.PrinterStates ModeForType8;
        public static Difficulty.PrinterStates ModeForType9;
        public static int ModeIndex;
        public static string[] ModeNames;
        public static string OfficePath;
        public static string OfficeVersion;
        public static string OriginalRtf;
        public static string OsVersion;
        public static string OutlookPath;
        public static string OutputFolder;
        public static bool OverrideLimit;
        public static System.Xml.XmlNode PageXml;
        public static string PaymentId;
        public static string PendingText;
        public static bool PendingUpdate;
        public static Difficulty.ExcelKind Phase;
        public static bool PlatformFlag;
        public static string PlatformVersion = "";
        public static string PowerPointPath;
        public static List<bool> PreviousOptions;
        public static Difficulty.PrinterStates PrinterState;
        public static int productIndex;
        public static string ProductVersion1;
        public static string ProductVersion2;
        public static string ProductVersion3;
        public static string ProductVersion4;
        public static string ProductVersion5;
        public static string ProductVersion6;
        public static int ProfileIndex;
        public static string ProxyAddress;
        public static string ProxyPort;
        public static bool PruneEntries;
        public static int QuestionIndex;
        public static string QuestionList;
        public static Stopwatch QuestionStopwatch;
        public static Stopwatch QuestionTimer;
        public static int QuietMode;
        public static string RatingPath;
        public static string RawVersion1;
        public static string RawVersion2;
        public static string RawVersion3;
        public static string RawVersion4;
        public static string RawVersion5;
        public static string RawVersion6;
        public static string Recipient;
        public static string RegistryKeyName;
        public static bool RegistryRoot;
        public static string RegistrySubKey;
        public static bool RegistryView;
        public static bool RemoveBackEntryPending;
        public static bool ReportProgress;
        public static int RequirementLevel;
        public static bool ResetForced;
        public static bool ResetRequested;
        public static int ResultIndex;
        public static string ResultsFolder;
        public static string ResumeData = "";
        public static string RetryCount;
        public static bool ReviewMode;
        public static int RoleColumn;
        public static string root_path;
        public static string Route;
        public static string[] RunningProcesses;
        public static Difficulty.PrinterStates SavedHostVersion;
        public static System.Drawing.Rectangle ScreenBounds;
        public static string ScreenResolution;
        public static string SecondModuleSuffix;
        public static int SecondWindowHandle;
        public static int SelectedAnswer;
        public static int SelectedIndex;
        public static string[] SelectedModules;
        public static int SelectedProfileIndex = -1;
        public static string ServerUrl;
        public static string SessionId;
        public static string SessionKind;
        public static string SessionName;
        public static string SessionNumber;
        public static Difficulty.SessionStateKind SessionState;
        public static Stopwatch SessionTimer;
        public static Stopwatch SessionWatch;
        public static string SettingsFolder;
        public static bool ShowExternalViewer;
        public static bool ShowInlineViewer;
        public static string ShowTimer;
        public static bool SkippedAhead;
        public static bool SkipPrinting;
        public static string SourceRootPath;
        public static string StartCount;
        public static int StartIndex = -1;
        public static string StartTime;
        public static Difficulty.PrinterStates State;
        public static string Status;
        public static string StatusSummary;
        public static string StatusText;
        public static int SubscriptionId;
        public static string Suffix;
        public static Difficulty.PrinterStates Suite;
        public static Difficulty.PrinterStates SyncStrategy;
        public static string TaskCount;
        public static int TaskIndex;
        public static int TaskMode;
        public static Stopwatch TaskStopwatch;
        public static int TaskType;
        public static string TemplateFolder;
        public static string TempPath;
        public static int TestId;
        public static int TestMode;
        public static string TestName;
        public static string TestNumber;
        public static Stopwatch TestStopwatch;
        public static Stopwatch TestTimer;
        public static string TestTitle;
        public static Difficulty.TEST_TYPES TestType;
        public static IndexedStrings Texts;
        public static string ThirdModuleSuffix;
        public static int Tier;
        public static int TimeLevel0;
        public static int TimeLevel1;
        public static int TimeLevel2;
        public static int TimeLevel3;
        public static int TimeLevel4;
        public static int TimeLimitSeconds;
        public static string TimeOffset;
        public static string ToolPath;
        public static int ToolWindowHandle;
        public static int TotalCount;
        public static int TotalScore;
        public static int UnlimitedTime;
        public static bool UseCustomRoot;
        public static string UseProxy;
        public static string UserFolder;
        public static string UserId;
        public static string UserName;
        public static string UserUid;
        public static bool UseSecureMode;
        public static bool UseSharedRoot;
        public static Dictionary<string, string> Variables;
        public static Difficulty.PrinterStates Variant;
        public static string version;
        public static string VersionRequirements = "";
        public static string VersionString;
        public static string VersionText;
        public static Difficulty.ViewModeKind ViewMode;
        public static int ViewState;
        public static int VoucherIndex;
        public static string WarningCount;
        public static string[] Warnings;
        public static string WebBaseUrl;
        public static int WeekId;
        public static string WordPath;
        public static string WorkFolder;


        /// <summary>A product the user holds a subscription for.</summary>
        public class PRODUCT
        {
            public int ProductID;
            public int SubscriptionID;
            public string ProductTitle;
            public string Language;
            public int DefaultForeas;
            public string RunsOn;
            public List<PRODUCT_ITEMS> SubscriptionItems = new List<PRODUCT_ITEMS>();
            public List<int> UserList = new List<int>();
            public List<int> Questions = new List<int>();
        }

        /// <summary>One level, software and unit (enotita) a subscription covers, under a foreas.</summary>
        public class PRODUCT_ITEMS
        {
            public int Level;
            public int Software;
            public int Enotita;
            public string EnotitaDescription;
            public int Foreas;
        }

        public class USER
        {
            public string Uid;
            public string UserName;
            public string FullName;
            public int ContactNotifications;
            public List<PRODUCT> UserProducts = new List<PRODUCT>();

            public override string ToString()
            {
                return this.UserName;
            }
        }

        public struct RecordEntry
        {
            public int Index;
            public string Caption;
            public string Detail;
            public string OriginalCaption;
            public string[] Values;
        }

        public class EXAM { public int ExamId; }
        public class SESSION { public string State; }
        public class LEVEL { public string Name; }
        public class QUESTION { public bool HasFeedback; }
        public class PROFILE { public int Id; public int ProfileId; public string ProfileKey; }
        public class VOUCHER { public int Id; public string Code; }
        public class SLOT { public int Id; public int Revision; public bool UseCache; }
        public class SETTINGS { public bool IsEnabled; }
        public class PREFERENCES { public bool Dirty; public bool Saved; }
        public class STATUS_TEXTS { public string ClosingMessage; }
        public class TEXT_REPLACEMENT { public bool Enabled; public string Value; }
        public class LOCAL_STATE { public bool IsChangedFromTestToProd; public int LocalFileSize; }
        public class USER_PROFILE { public List<int> UserList = new List<int>(); }

        /// <summary>The product build the program runs as, and its update policy.</summary>
        public class PROD
        {
            public bool IsSSL;
            public string Protocol;
            public BusyScope.VersionPolicy XorVersion;
            public string XorVersion1;
        }

        public class LTI_LAUNCH
        {
            public string custom_tree;
            public string resource_link_id;
            public string context_id;
            public string lis_outcome_service_url;
            public string lis_result_sourcedid;
            public string oauth_consumer_key;
            public string max_grade;
        }

        public enum TASK_STATUS { Pending, Running, Done, Failed }
        public class TASK { public TASK_STATUS Status; }

        /// <summary>Time since the user's last action in the exam window.</summary>
        public class IDLE_MONITOR
        {
            public DateTime LastActivity = DateTime.Now;

            public void Reset()
            {
                this.LastActivity = DateTime.Now;
            }

            public double IdleSeconds
            {
                get { return (DateTime.Now - this.LastActivity).TotalSeconds; }
            }
        }

        /// <summary>Carries the state of answers restored from an earlier run into a new session.</summary>
        public class SYNCHRONIZER
        {
            /// <summary>
            /// Counts the entries that have a restored answer with the same id into
            /// StateHolder.AnsweredCount and marks them completed when the restored answer was.
            /// </summary>
            public void Merge(ref DynamicBinder.Answer[] entries, ref DynamicBinder.Answer[] previous)
            {
                int answered = 0;
                foreach (DynamicBinder.Answer entry in entries)
                {
                    foreach (DynamicBinder.Answer earlier in previous)
                    {
                        if (earlier.Id == entry.Id)
                        {
                            if (earlier.IsCompleted)
                            {
                                entry.IsCompleted = true;
                                answered++;
                            }
                            break;
                        }
                    }
                }
                StateHolder.AnsweredCount = answered;
            }
        }

        public static RewardsAccount ApiClient;
        public static FileLogger Checks;
        public static BusyScope.SavedPoint CurrentEntry;
        public static EXAM CurrentExam = new EXAM();
        public static string CurrentModule;
        public static PRODUCT CurrentProduct;
        public static BusyScope.AnswerItem[] CurrentSections;
        public static SESSION CurrentSession = new SESSION();
        public static USER CurrentUser;
        public static int Deleted;
        public static int FirstQuestion;
        public static int Foreas;
        public static IDLE_MONITOR IdleMonitor = new IDLE_MONITOR();
        public static int Level;
        public static LEVEL[] Levels = new LEVEL[0];
        public static PRODUCT License;
        public static LOCAL_STATE localState = new LOCAL_STATE();
        public static LTI_LAUNCH[] LtiLaunches = new LTI_LAUNCH[0];
        public static int PermittedAttempts;
        public static int PermittedTime;
        public static PREFERENCES Preferences = new PREFERENCES();
        public static string PrimarySetting;
        public static string SecondarySetting;
        public static string TertiarySetting;
        public static PROD prod = new PROD();
        public static PROD[] products = new PROD[0];
        public static PROFILE[] Profiles = new PROFILE[0];
        public static QUESTION[] Questions = new QUESTION[0];
        public static RecordEntry[] Records = new RecordEntry[0];
        public static SETTINGS Settings = new SETTINGS();
        public static SLOT[] Slots = new SLOT[0];
        public static int Software;
        public static STATUS_TEXTS StatusTexts = new STATUS_TEXTS();
        public static SYNCHRONIZER Synchronizer = new SYNCHRONIZER();
        public static TASK[] Tasks = new TASK[0];
        public static BusyScope.AnswerItem[] TestItems;
        public static List<BusyScope.SavedPoint> TestProjects = new List<BusyScope.SavedPoint>();
        public static TEXT_REPLACEMENT TextReplacement = new TEXT_REPLACEMENT();
        public static int Unit;
        public static USER_PROFILE UserProfile;
        public static USER[] Users = new USER[0];
        public static int[] VisitedPages = new int[0];
        public static VOUCHER[] Vouchers = new VOUCHER[0];

        /// <summary>The mail folders of the web mail client, as the mail checks read them.</summary>
        public static MailFolder[] Folders;
        /// <summary>The browser history the browsing checks read.</summary>
        public static BrowserHistory History;
        /// <summary>The document whose properties the Office-channel checks read.</summary>
        public static PropertyDocument Document;

        public class MailFolder
        {
            public string Name;
            public string Path;
            public string AccountName;
            public Message[] Items;

            public class Message
            {
                public string Subject;
                public string Body;
                public string Priority;
                public bool IsRead;
                public bool Marked;
                public List<Recipient> To;
                public List<Recipient> CC;
                public List<Recipient> Bcc;
                public List<Attachment> Attachments;
            }

            public class Recipient
            {
                public string DisplayName;
                public string Address;
            }

            public class Attachment
            {
                public string Name;
            }
        }

        /// <summary>The progress through the record a task works on; every entry starts it cleared.</summary>
        public struct RecordState
        {
            public bool IsActive;
            public int Count;
            public int Total;
            public string Text;
            public int Index;
            public bool IsDone;
        }

        public static RecordState Record;

        /// <summary>
        /// The start: the settings read before a job, from the application's configuration
        /// (appSettings; paths may name environment variables; a setting that is absent keeps its
        /// value), then the texts of the user interface: from the database in the Open2 host mode,
        /// otherwise the catalogue of the language (Culture) from the exam server, or the cached copy
        /// it confirms. Returns whether the texts were loaded.
        /// </summary>
        public static bool LoadSettings()
        {
            NameValueCollection settings = ConfigurationManager.AppSettings;
            Func<string, string, string> read = (name, current) => settings[name] == null ? current : Environment.ExpandEnvironmentVariables(settings[name]);
            ServerUrl = read("ServerUrl", ServerUrl);
            WebBaseUrl = read("WebBaseUrl", WebBaseUrl);
            UserId = read("UserId", UserId);
            UserName = read("UserName", UserName);
            Culture = read("Culture", Culture);
            LocalRootPath = read("LocalRootPath", LocalRootPath);
            SourceRootPath = read("SourceRootPath", SourceRootPath);
            TempPath = read("TempPath", TempPath);
            DataFolder = read("DataFolder", DataFolder);
            currentTenant = read("Tenant", currentTenant);
            livePayment = read("LivePayment", livePayment);
            SessionProbe.ProgId = read("CadProgId", SessionProbe.ProgId);
            ScriptHost.ProgId = read("ScriptHostProgId", ScriptHost.ProgId);
            ArchiveRootPath = read("ArchiveRootPath", ArchiveRootPath);
            ContentFontSize = Convert.ToDouble(read("ContentFontSize", ContentFontSize.ToString(System.Globalization.CultureInfo.InvariantCulture)), System.Globalization.CultureInfo.InvariantCulture);
            // The installed versions of the applications the sessions' questions run in (AppTypes 3
            // Word, 4 Excel, 5 Access, 6 PowerPoint, 9 the browser, 20 Project), "" where one is not installed.
            RawVersion1 = ProgramVersion("winword.exe");
            RawVersion2 = ProgramVersion("excel.exe");
            RawVersion3 = ProgramVersion("msaccess.exe");
            RawVersion4 = ProgramVersion("powerpnt.exe");
            RawVersion5 = ProgramVersion("iexplore.exe");
            RawVersion6 = ProgramVersion("winproj.exe");
            // The machine's name, sent with the activation and licence requests and in the diagnostics report.
            MachineName = Environment.MachineName;
            foreach (string folder in new[] { LocalRootPath, TempPath })
                if (!string.IsNullOrEmpty(folder))
                    Directory.CreateDirectory(folder);
            if (Difficulty.Current2 == Difficulty.HostModeKind.Open2)
            {
                new PageLoader().LoadPages(Culture);
                return Texts != null;
            }
            return MaintenanceRunner.RefreshCatalog(Culture);
        }

        /// <summary>The product version of a program registered on the machine (App Paths), "" when it is not installed.</summary>
        private static string ProgramVersion(string executable)
        {
            try
            {
                using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths\" + executable))
                {
                    string path = key == null ? null : key.GetValue("") as string;
                    return path != null && File.Exists(path) ? FileVersionInfo.GetVersionInfo(path).ProductVersion ?? "" : "";
                }
            }
            catch (Exception)
            {
                return "";
            }
        }
    }
}
