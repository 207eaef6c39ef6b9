using System;
using System.IO;
using System.Linq;

namespace Validation
{
    public partial class PrintJob
    {
        /// <summary>
        /// A print job as the print capture wrote it: the printer name on the first line, then the
        /// printed text, pages split by form feeds.
        /// </summary>
        public class JobState
        {
            public string FilePath;
            public string TempPath;
            public string PrinterName = "";
            public string Text = "";
            public int PageCount;
            public int Status;
            /// <summary>After a search: the page (from 1) its first text was found on.</summary>
            public int Level;
            /// <summary>After a search: the cells, split by tabs, of the line its first text was found on.</summary>
            public int ColumnCount;
            /// <summary>After a search: how often its first text occurs in the job.</summary>
            public int MatchCount;
        }

        /// <summary>The last job taken from the capture folder (Status 1 once one was read).</summary>
        public static JobState Config = new JobState();

        /// <summary>The job of the page being shown; cleared when a page is shown.</summary>
        public static JobState PendingContext = new JobState();

        /// <summary>The folder the print capture writes its job files (*.prn) to.</summary>
        public static string CaptureFolder
        {
            get { return Path.Combine(StateHolder.TempPath ?? "", "print"); }
        }

        public static void ResetDocument()
        {
            PendingContext = new JobState();
        }

        /// <summary>
        /// Takes every captured job out of the capture folder, oldest first, so that jobs printed
        /// before now never count for a later check; the last one is kept in Config (and its copy
        /// in TempPath). failed is set when a job file could not be read or removed.
        /// </summary>
        public static void RunPrintJobs(ref bool failed)
        {
            if (!Directory.Exists(CaptureFolder))
            {
                return;
            }
            string[] jobs = Directory.GetFiles(CaptureFolder, "*.prn").OrderBy(File.GetLastWriteTimeUtc).ToArray();
            foreach (string job in jobs)
            {
                try
                {
                    string content = File.ReadAllText(job);
                    int lineEnd = content.IndexOf('\n');
                    JobState state = new JobState();
                    state.FilePath = job;
                    state.PrinterName = (lineEnd < 0 ? content : content.Substring(0, lineEnd)).TrimEnd('\r');
                    state.Text = lineEnd < 0 ? "" : content.Substring(lineEnd + 1);
                    state.PageCount = state.Text.Length == 0 ? 0 : state.Text.TrimEnd('\f').Split('\f').Length;
                    state.Status = 1;
                    state.TempPath = Path.Combine(Path.GetTempPath(), Path.GetFileName(job));
                    File.Copy(job, state.TempPath, true);
                    File.Delete(job);
                    Config = state;
                }
                catch (IOException)
                {
                    failed = true;
                }
                catch (UnauthorizedAccessException)
                {
                    failed = true;
                }
            }
        }
    }
}
