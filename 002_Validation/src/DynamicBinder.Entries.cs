using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Validation
{
    public partial class DynamicBinder
    {
        /// <summary>
        /// The questions of the test being run, in the order they are shown. The entry at
        /// StateHolder.ResultIndex is the one being graded: ResultReporter records its outcome there.
        /// </summary>
        public static Answer[] Entries;
        /// <summary>The largest size a placed object may take, in points, for the check that set it.</summary>
        public static double MaxWidth;
        public static double MaxHeight;

        /// <summary>
        /// One question of a test: what the content files say of it, and the outcome of its grading.
        /// </summary>
        public class Answer
        {
            public int Id;
            public int TaskNumber;
            public string Title;
            public string Instructions;
            public string Prompt;
            public string Hint;
            public string Solution;
            public string Reference;
            public string Notes;
            public string Objective;
            public string Skill;
            public string Chapter;
            public string Tag;
            public string Footer;
            public string Description;
            public string Comment;
            public string Extra1;
            public string Extra2;
            public string Extra3;
            public string StartFile;
            public string MediaPath;
            public string MediaType;
            public string ImagePath;
            public string ImageType;
            public string[] ResourceFiles;
            public string[] Files;
            public string[] TaskNames;
            public string FilePath;
            public string FolderPath;
            public string ResultPath;
            public string UserId;
            public int ExamId;
            public string ExamTitle;
            public string ExamCode;
            public string Language;
            public string Version;
            public string SessionId;
            public DateTime StartTime;
            public int Duration;
            public int Level;
            public int Mode;
            public int Category;
            public int AppType;
            public int ApplicationType;
            public int Format;
            public int Complexity;
            public int DisplayMode;
            public int Speed;
            public int Variant;
            public int ScoreMode;
            public int PassScore;
            public int AttemptNumber;
            public int ShowHints;
            public int ShuffleTasks;
            public int TrainingMode;
            public int[] Counters;
            /// <summary>The points of each variant of the question, by variant number.</summary>
            public int[] Points;
            public int TimeLimit;
            public int TimeRemaining;
            public int SecondTimeLimit;
            public int DefaultTime;
            public int PreferredTime;
            public int elapseSec;
            public int hires;
            public int StepCount;
            /// <summary>The steps of a practical question, one for each of StepCount, numbered from 1.</summary>
            public ScanState[] Steps;
            public int Kind;
            public int Weight;
            public int Position;
            public int SectionId;
            public bool IsRequired;
            public bool ShuffleOptions;
            public bool AllowSkip;
            public bool MarkedForReview;
            public bool Repeated;
            public int ResultCount;
            public int TotalScore;
            public int reQuery;
            public int attmpt;
            public int eventCount;
            public int screenVideo;
            public string ipstatus = "";
            /// <summary>The demonstration file of the question; "" when it has none (no demo button).</summary>
            public string DemoFile = "";
            public int c12261eb8368d20fc719564f4c50911c5;
            public double SortKey;
            public int Origin;
            public int State;
            public bool IsActive;
            public bool IsNew;
            public bool IsLoaded;
            public bool IsReady;
            public bool IsPractical;
            public bool IsInUserList;
            public bool IncludeHidden;
            public bool NeedsConnection;
            public bool NeedsLicenseCheck;
            public bool RequiresPayment;
            public bool ShowWarning;
            public bool ShowModeWarning;
            public bool UsesDefaultFiles;
            public bool Attempted;
            public bool Marked;
            public bool reviewed;
            public bool touch;
            public bool board;
            public bool WasCompleted;
            public string CheckList;
            public ItemOptions[] Options;
            public RecordGroup[] Groups;
            public string ProjectData;
            public string ProjectJson;
            public List<MOS2016_PROJECT> Projects;
            public List<TREE_CHILD_PARENT> Tree;
            /// <summary>The score recorded by the last grading of this question.</summary>
            public int Score;
            /// <summary>The detail text recorded with the score.</summary>
            public string Result;
            /// <summary>Set once a grading has recorded a score.</summary>
            public bool IsCompleted;

            /// <summary>The full points of the question: the points of its variant, 0 when none are given.</summary>
            public int MaxScore
            {
                get { return Points != null && Variant >= 0 && Variant < Points.Length ? Points[Variant] : 0; }
            }
        }

        /// <summary>A project of a project-planning question: its tasks and the grade of the file handed in.</summary>
        public class MOS2016_PROJECT
        {
            public string Filename = "";
            public int Grade;
            public bool Attempted;
            public bool Graded;
            public bool UserAnswer;
            public List<MOS2016_TASK> Tasks = new List<MOS2016_TASK>();

            /// <summary>A copy of the projects and their tasks that shares nothing with the original list.</summary>
            public static List<MOS2016_PROJECT> CloneList(List<MOS2016_PROJECT> projects)
            {
                if (projects == null)
                    return null;
                List<MOS2016_PROJECT> copy = new List<MOS2016_PROJECT>();
                foreach (MOS2016_PROJECT project in projects)
                {
                    MOS2016_PROJECT clone = (MOS2016_PROJECT)project.MemberwiseClone();
                    clone.Tasks = new List<MOS2016_TASK>();
                    if (project.Tasks != null)
                        foreach (MOS2016_TASK task in project.Tasks)
                            clone.Tasks.Add(new MOS2016_TASK { Tree = task.Tree, Grade = task.Grade, Completed = task.Completed, Viewed = task.Viewed, Review = task.Review });
                    copy.Add(clone);
                }
                return copy;
            }
        }

        /// <summary>A task of a project: its grade and how the user left it; Tree is the id of the skill tree it belongs to.</summary>
        public class MOS2016_TASK
        {
            public int Tree;
            public int Grade;
            public bool Completed;
            public bool Viewed;
            public bool Review;
        }

        /// <summary>A skill tree of a project-planning test, with the count of its tasks and of those solved.</summary>
        public struct TREE_CHILD_PARENT
        {
            public int id;
            public int totalTasks;
            public int correctSolved;
        }

        /// <summary>
        /// Writes the resource for a host version: the one kept for that version (in the version's
        /// folder of the resources) when there is one, otherwise the common one.
        /// </summary>
        public static bool FetchFile(string resourceName, string path, string version)
        {
            return PrepareFile(Path.Combine(version ?? "", resourceName), path, false, false, false, false)
                || PrepareFile(resourceName, path, false, false, false, false);
        }

        /// <summary>
        /// Writes the program resource named resourceName to path, creating its folder and replacing
        /// a file already there, then sets the attributes asked for. The resources are the files of
        /// the program's installed content (StateHolder.DataFolder). Returns false when there is no
        /// such resource or the file cannot be written.
        /// </summary>
        public static bool PrepareFile(string resourceName, string path, bool readOnly, bool hidden, bool system, bool archive)
        {
            try
            {
                string source = Path.Combine(StateHolder.DataFolder ?? "", resourceName);
                if (!File.Exists(source))
                    return false;
                string folder = Path.GetDirectoryName(path);
                if (!string.IsNullOrEmpty(folder))
                    Directory.CreateDirectory(folder);
                if (File.Exists(path))
                    File.SetAttributes(path, FileAttributes.Normal);
                File.Copy(source, path, true);
                FileAttributes attributes = FileAttributes.Normal;
                if (readOnly) attributes |= FileAttributes.ReadOnly;
                if (hidden) attributes |= FileAttributes.Hidden;
                if (system) attributes |= FileAttributes.System;
                if (archive) attributes |= FileAttributes.Archive;
                File.SetAttributes(path, attributes);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>Whether a question of the session runs in the application of that code (its AppType).</summary>
        public static bool IsAppAvailable(OfficeAppFlags application)
        {
            return Entries != null && Entries.Any(entry => entry != null && entry.AppType == (int)application);
        }

        /// <summary>
        /// Puts the files the session's questions name (ResourceFiles) into LocalRootPath\AccessVersion
        /// from the program's resources; overwrite replaces files already there. False when one cannot
        /// be written.
        /// </summary>
        public static bool RunSetup(bool overwrite)
        {
            string folder = Path.Combine(StateHolder.LocalRootPath ?? "", StateHolder.AccessVersion ?? "");
            // The session's work folder is the one its checks read and write.
            StateHolder.DatabasePath = StateHolder.OutputFolder = StateHolder.BasePath = StateHolder.BasePath2 = folder + Path.DirectorySeparatorChar;
            foreach (Answer entry in Entries ?? new Answer[0])
            {
                foreach (string name in entry.ResourceFiles ?? new string[0])
                {
                    string target = Path.Combine(folder, name);
                    if (!overwrite && File.Exists(target))
                        continue;
                    if (!FetchFile(name, target, StateHolder.AccessVersion))
                        return false;
                }
            }
            return true;
        }
    }
}
