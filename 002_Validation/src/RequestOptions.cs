namespace Validation
{
    /// <summary>
    /// The options the program runs with: who the client and user are, which server and version,
    /// the options of the quiz being prepared, and the crash and sharing settings.
    /// </summary>
    public static class RequestOptions
    {
        /// <summary>
        /// The options of the quiz being prepared or run.
        /// </summary>
        public class QuizSettings
        {
            public int TimeLimit;
            public bool ShuffleQuestions;
            public bool ExamMode;
            public bool ImmediateFeedback;
            public bool ReviewMode;
            public Difficulty.QuizLevel Level;
            public Difficulty.QuizLevel TestType;
            public Difficulty.PrinterStates TargetCode;
            public bool ShowDemos;
            public bool HidePoints;
            public bool Printable;
            public bool ShowTotalQuestions;
            public bool Modified;
            public bool OpenInApp;
            public bool OpenExternally;
            public int QuestionCount;
            public string Title;
        }

        /// <summary>
        /// The sharing setting and the crash-report state.
        /// </summary>
        public class ClientSettings
        {
            public bool Enabled;
            public bool ForceEnabled;
            public bool IsSetUp;
            public bool ContinuedCrash;
        }

        public static QuizSettings QuizOptions = new QuizSettings();
        public static ClientSettings Settings = new ClientSettings();

        public static string ClientName;
        public static string ClientCode;
        public static string Language;
        public static string Region;
        public static string ServerName;
        public static string ServerVersion;
        public static bool LoggedIn;
        public static string Target;
        public static string loadProfile;
        public static string uniqueUserName;
        // The store links' referral code and FirstDS, as the exam server's reply to the points
        // account gives them (RewardsAccount.LoadEarned); empty where it gives none.
        public static string FirstDS = "";
        public static string StoreReferralCode = "";
        public static BusyScope.VersionPolicy XorVersion;
        public static string XorVersion1;
    }
}
