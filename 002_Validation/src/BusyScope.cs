using System;
using System.Collections.Generic;

namespace Validation
{
    /// <summary>
    /// The records an exam session is built from and reported with: the sections and items picked
    /// for a test, the saved points of earlier runs, the result upload, and the answer of an update
    /// check.
    /// </summary>
    public static class BusyScope
    {
        /// <summary>
        /// How a product's required version is compared with the running one (Update).
        /// </summary>
        public enum VersionPolicy
        {
            Latest = 0,
            Default = 1,
            Fixed = 2,
            Minimum = 3
        }

        /// <summary>
        /// A section or answer of a test: its id, whether it is a project, the chosen text and
        /// state, and the version and language it runs in.
        /// </summary>
        public struct AnswerItem
        {
            public int Id;
            public bool IsProject;
            public bool Selected;
            public string Text;
            public bool IsDone;
            public string Language;
            public bool Repeated;
            public string Version;
        }

        /// <summary>
        /// The answer of an update check: whether the server has a newer version, and which.
        /// </summary>
        public struct BusyToken
        {
            public bool UpdateAvailable;
            public string Version;
        }

        public struct SavedFile
        {
            public string Kind;
            public string Name;
        }

        public struct SavedTag
        {
        }

        /// <summary>
        /// A question in session order, with its saved files and the test it came from.
        /// </summary>
        public struct SavedItem
        {
            public int Id;
            public int QuestionId;
            public int QuestionCount;
            public int ParentId;
            public int Category;
            public int Origin;
            public bool RequiresPayment;
            public bool Repeated;
            public string Version;
            public string Language;
            public SavedFile[] Files;
            public SavedTag[] Tags;
            public bool IsLoaded;
            public bool IsVisible;
            public bool IsRemote;
            public string Answer;
            public string Note;
        }

        /// <summary>
        /// A saved test (or a project saved with its options): the options it runs with and the
        /// items it holds.
        /// </summary>
        public struct SavedPoint
        {
            public int Id;
            public int QuestionId;
            public string Title;
            public int Score;
            public int Elapsed;
            public double Duration;
            public bool IsNew;
            public bool IsCustom;
            public string Language;
            public bool Shuffle;
            public bool ShuffleQuestions;
            public bool ShowAnswers;
            public bool AllowBack;
            public bool ShowScore;
            public bool AllowReview;
            public bool ExamMode;
            public bool ImmediateFeedback;
            public bool ReviewMode;
            public Difficulty.QuizLevel Level;
            public int TimeLimit;
            public SavedItem[] Items;
            public SavedPoint[] Blocks;
        }

        /// <summary>
        /// The general data of a test set-up read by LoadQuiz.
        /// </summary>
        public struct QuizSession
        {
            public string Message;
            public bool Repeated;
            public int Deleted;
            public bool Validated;
            public bool Printable;
            public bool ShowTotalQuestions;
            public string Module;
            public string Version;
            public int RandomMode;
            public int FirstQuestion;
            public int PermittedTime;
            public int PermittedAttempts;
            public bool WrongMode;
            public bool RandomSequence;
            public int CurrentAttempt;
            public int TestListId;
            public DateTime CreationTime;
            public string TestName;
            public string Creator;
            public int TestId;
            public int WeekId;
            public int MetricId;
            public int RoleColumn;
            public int SubscriptionId;
            public AnswerItem[] Sections;
            public DynamicBinder.Answer[] Questions;
            public SavedItem[] QuestionOrder;
        }

        /// <summary>
        /// One question's result as sent to the server.
        /// </summary>
        public struct ResultsQuestion
        {
            public int id;
            public int result;
            public int time;
            public int bathmoi;
            public int user_bathmoi;
            public bool edumode;
            public int category_id;
            public string mos_data;
            public TypingResults TypingResults;
        }

        public struct TypingResults
        {
        }

        public struct Subcategory
        {
            public int Id;
            public int ParentId;
            public string Name;
        }

        public struct ResultsCategory
        {
            public Subcategory subcategory_id;
            public ResultsQuestion[] q;
        }

        /// <summary>
        /// A finished exam's results by category.
        /// </summary>
        public struct ResultsUpload
        {
            public ResultsCategory[] subcats;
            public bool isWrongTest;
        }
    }
}
