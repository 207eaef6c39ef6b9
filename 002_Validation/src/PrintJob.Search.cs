using System;

namespace Validation
{
    public partial class PrintJob
    {
        /// <summary>Where the last search stopped in the job (its printer line and text); FindNext goes on from there.</summary>
        private static int searchPosition;

        /// <summary>Takes the jobs printed since the last look from the capture folder; the last one is Config.</summary>
        public static void Refresh()
        {
            bool failed = false;
            RunPrintJobs(ref failed);
        }

        /// <summary>Takes the jobs printed since the last look; fromTop makes the next FindNext start at the job's top.</summary>
        public static void Capture(bool fromTop)
        {
            Refresh();
            if (fromTop)
            {
                searchPosition = 0;
            }
        }

        /// <summary>
        /// Starts a new search: what an earlier search found no longer counts. With clearJob the job
        /// taken before is forgotten too, so that only a job printed from now on can be found.
        /// </summary>
        public static void ResetState(bool clearJob = false)
        {
            if (clearJob)
            {
                Config = new JobState();
            }
            searchPosition = 0;
            Config.MatchCount = 0;
            Config.ColumnCount = 0;
            Config.Level = 0;
        }

        /// <summary>
        /// Takes the jobs printed since the last look, then looks for the texts in the last job
        /// (its printer line, then its text) from its top, unless its files are gone (ProcessEntry
        /// deletes them for the next entry): true when each non-empty text is found,
        /// each after the one before, case not counting. The search facts (Level, ColumnCount,
        /// MatchCount) describe where the first text was found.
        /// </summary>
        public static bool Find(string text, string second, string third, string fourth, string fifth, string sixth)
        {
            Refresh();
            searchPosition = 0;
            return Search(new string[] { text, second, third, fourth, fifth, sixth });
        }

        /// <summary>Looks for the texts as Find does, from where the last search stopped, in the same job.</summary>
        public static bool FindNext(string text, string second, string third, string fourth, string fifth, string sixth)
        {
            return Search(new string[] { text, second, third, fourth, fifth, sixth });
        }

        /// <summary>
        /// Takes the jobs printed since the last look; true when the last one went to a printer
        /// whose name holds name.
        /// </summary>
        public static bool MatchPrinter(string name)
        {
            Refresh();
            return Config.Status == 1 && Config.PrinterName.IndexOf(name ?? "", StringComparison.OrdinalIgnoreCase) >= 0;
        }

        /// <summary>
        /// Ends the page's printing: its job (PendingContext) becomes the last job printed; with
        /// takeJobs the jobs printed since the last look are taken first.
        /// </summary>
        public static void FinishPrint(bool takeJobs)
        {
            if (takeJobs)
            {
                Refresh();
            }
            if (Config.Status == 1)
            {
                PendingContext = Config;
            }
        }

        private static bool Search(string[] texts)
        {
            Config.MatchCount = 0;
            Config.ColumnCount = 0;
            Config.Level = 0;
            if (Config.Status != 1 || !System.IO.File.Exists(Config.TempPath))
            {
                return false;
            }
            string job = Config.PrinterName + "\n" + Config.Text;
            int position = Math.Min(searchPosition, job.Length);
            bool first = true;
            foreach (string text in texts)
            {
                if (string.IsNullOrEmpty(text))
                {
                    continue;
                }
                int found = job.IndexOf(text, position, StringComparison.OrdinalIgnoreCase);
                if (found < 0)
                {
                    return false;
                }
                if (first)
                {
                    Describe(job, text, found);
                    first = false;
                }
                position = found + text.Length;
            }
            searchPosition = position;
            return true;
        }

        /// <summary>Fills the search facts for text found at index in the job.</summary>
        private static void Describe(string job, string text, int index)
        {
            int lineStart = job.LastIndexOfAny(new char[] { '\n', '\f' }, index) + 1;
            int lineEnd = job.IndexOfAny(new char[] { '\r', '\n', '\f' }, index);
            string line = job.Substring(lineStart, (lineEnd < 0 ? job.Length : lineEnd) - lineStart);
            Config.ColumnCount = line.Split('\t').Length;
            Config.Level = job.Substring(0, index).Split('\f').Length;
            for (int at = job.IndexOf(text, StringComparison.OrdinalIgnoreCase); at >= 0; at = job.IndexOf(text, at + text.Length, StringComparison.OrdinalIgnoreCase))
            {
                Config.MatchCount++;
            }
        }
    }
}
