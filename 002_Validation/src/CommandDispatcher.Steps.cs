using System;

namespace Validation
{
    /// <summary>The steps Dispatch runs to set a task up and to grade it.</summary>
    internal partial class CommandDispatcher
    {
        /// <summary>The grading steps run in this call of Dispatch.</summary>
        public static int StepCount;
        /// <summary>The process of the client the last grading step opened; 0 when none was started.</summary>
        public static int ProcessId;
        /// <summary>The start and end of the calendar entry a Prepare step sets up.</summary>
        public static DateTime StartTime;
        public static DateTime EndTime;
        /// <summary>The three settings of the suite being graded (see ApplySettings).</summary>
        public static string PrimarySetting;
        public static string SecondarySetting;
        public static string TertiarySetting;

        /// <summary>
        /// Applies the suite's settings to what the checks read: the first is the folder the
        /// desktop client keeps its store and saved files in, the second and third the folder and
        /// name of the learner's document.
        /// </summary>
        public static void ApplySettings()
        {
            WorkFolder = PrimarySetting ?? "";
            StateHolder.DocumentFolder = SecondarySetting;
            StateHolder.DocumentName = TertiarySetting;
        }

        /// <summary>
        /// The grading step of the Primary and Secondary suites, whose client keeps a store on this
        /// machine: the store is read afresh, the entry being graded is scored by its check, and
        /// the client is opened again on task view view.
        /// </summary>
        public static void RunPatchStep(int view)
        {
            ReleaseFolder();
            Grade(view);
        }

        /// <summary>
        /// The grading step of the other suites, whose client is the web client: its data is read
        /// afresh, the entry being graded is scored by its check, and the client is opened again on
        /// task view view.
        /// </summary>
        public static void RunFallbackStep(int view)
        {
            SearchLog.Clear();
            Grade(view);
        }

        private static void Grade(int view)
        {
            StepCount++;
            if (DynamicBinder.Entries != null && StateHolder.ResultIndex >= 0 && StateHolder.ResultIndex < DynamicBinder.Entries.Length && DynamicBinder.Entries[StateHolder.ResultIndex] != null)
            {
                CheckRunner.Dispatch(DynamicBinder.Entries[StateHolder.ResultIndex].Id);
            }
            SearchLog.OpenTask(view, true, false);
        }

        /// <summary>Ends the grading pass: the store, the web data and any document read are let go of.</summary>
        public static void FinishStep()
        {
            ReleaseFolder();
            SearchLog.Clear();
            if (StateHolder.Document != null)
            {
                StateHolder.Document.Close();
                StateHolder.Document = null;
            }
            MemoryCleaner.Refresh();
        }

        /// <summary>Opens the file at path with the program it belongs to, so the running client takes it in.</summary>
        public static void ProcessFile(string path)
        {
            System.Diagnostics.Process.Start(path);
        }

        /// <summary>
        /// Grades a contact check for a document state RunCheck has no reader for (an Office state
        /// other than the ones its version handles): no file of the learner's is known for it, so
        /// any document left open is let go of and the check counts no hit.
        /// </summary>
        public static int RunDefault(int checkId)
        {
            if (StateHolder.Document != null)
            {
                StateHolder.Document.Close();
                StateHolder.Document = null;
            }
            return 0;
        }
    }
}
