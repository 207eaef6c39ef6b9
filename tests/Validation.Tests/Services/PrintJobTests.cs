using System;
using System.IO;
using Xunit;

namespace Validation.Tests
{
    public class PrintJobTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "printjobs-" + Guid.NewGuid().ToString("N"));

        public PrintJobTests()
        {
            Directory.CreateDirectory(this.folder);
        }

        public void Dispose()
        {
            try { Directory.Delete(this.folder, true); } catch { }
        }

        private static string S(int id)
        {
            return StringTable.Decode(id);
        }

        [Fact]
        public void PrintJobsAreTakenFromTheCaptureFolderOldestFirst()
        {
            StateHolder.TempPath = this.folder;
            Directory.CreateDirectory(PrintJob.CaptureFolder);
            string first = Path.Combine(PrintJob.CaptureFolder, "1.prn");
            string second = Path.Combine(PrintJob.CaptureFolder, "2.prn");
            File.WriteAllText(first, "P1\nold");
            File.SetLastWriteTimeUtc(first, DateTime.UtcNow.AddMinutes(-5));
            File.WriteAllText(second, "P2\r\npage one\fpage two\f");
            bool failed = false;
            PrintJob.RunPrintJobs(ref failed);
            Assert.False(failed);
            Assert.Equal("P2", PrintJob.Config.PrinterName);
            Assert.Equal(2, PrintJob.Config.PageCount);
            Assert.Equal(1, PrintJob.Config.Status);
            Assert.Empty(Directory.GetFiles(PrintJob.CaptureFolder));

            // Nothing captured since: the last job stays.
            PrintJob.RunPrintJobs(ref failed);
            Assert.False(failed);
            Assert.Equal("P2", PrintJob.Config.PrinterName);
        }

        [Fact]
        public void PrintJobSearchFindsTheTextsInOrderAndTellsWhereTheFirstWasFound()
        {
            StateHolder.TempPath = this.folder;
            Directory.CreateDirectory(PrintJob.CaptureFolder);
            PrintJob.ResetState(true);
            string job = S(92486) + "\n" + S(201) + "\t" + S(302) + "\t" + S(403) + "\t" + S(504) + "\n" + S(605) + "\f" + S(706) + " " + S(605) + "\f";
            File.WriteAllText(Path.Combine(PrintJob.CaptureFolder, "1.prn"), job);

            // The job is taken by the search itself; the printer line is searched too.
            Assert.True(PrintJob.Find(S(92486), "", S(302), "", "", ""));
            Assert.True(PrintJob.Find(S(302), "", "", "", "", ""));
            Assert.Equal(1, PrintJob.Config.Status);
            Assert.Equal(4, PrintJob.Config.ColumnCount);
            Assert.Equal(1, PrintJob.Config.Level);
            Assert.Equal(1, PrintJob.Config.MatchCount);
            // FindNext goes on after the last match: the second S(605) is on page 2.
            Assert.True(PrintJob.FindNext(S(605), "", "", "", "", ""));
            Assert.Equal(1, PrintJob.Config.Level);
            Assert.True(PrintJob.FindNext(S(605), "", "", "", "", ""));
            Assert.Equal(2, PrintJob.Config.Level);
            Assert.Equal(2, PrintJob.Config.MatchCount);
            Assert.False(PrintJob.FindNext(S(302), "", "", "", "", ""));

            // Texts in the wrong order are not found, nor is a text the job lacks.
            Assert.False(PrintJob.Find(S(605), S(302), "", "", "", ""));
            Assert.False(PrintJob.Find(S(807), "", "", "", "", ""));

            // The page's print ends with the last job: its printer and pages.
            PrintJob.FinishPrint(true);
            Assert.Equal(S(92486), PrintJob.PendingContext.PrinterName);
            Assert.Equal(2, PrintJob.PendingContext.PageCount);

            // Once the job is forgotten, only a job printed after that is found.
            PrintJob.ResetState(true);
            Assert.False(PrintJob.Find(S(302), "", "", "", "", ""));
            File.WriteAllText(Path.Combine(PrintJob.CaptureFolder, "2.prn"), S(92486) + "\n" + S(302));
            Assert.True(PrintJob.Find(S(302), "", "", "", "", ""));
            Assert.Equal(1, PrintJob.Config.ColumnCount);
        }

        // Runs a Project entry on a fresh entry and returns what was recorded on it.
        private static DynamicBinder.Answer RunProject(int entryId)
        {
            DynamicBinder.Entries = new[] { new DynamicBinder.Answer { Id = entryId } };
            ProjectApplicationHost.Run(entryId);
            return DynamicBinder.Entries[0];
        }

        [Fact]
        public void AJobWhoseFilesAreGoneIsNotFoundByALaterQuestion()
        {
            StateHolder.TempPath = this.folder;
            StateHolder.ResultIndex = 0;
            ProjectApplicationHost.Application = new Microsoft.Office.Interop.MSProject.Application();
            Directory.CreateDirectory(PrintJob.CaptureFolder);
            File.WriteAllText(Path.Combine(PrintJob.CaptureFolder, "view.prn"), S(92486) + "\nRecurring\tCritical");
            Assert.Equal(1, RunProject(15563).Score);

            // The next entry: ProcessEntry deletes the job's files, and nothing is printed since.
            File.Delete(PrintJob.Config.TempPath);
            DynamicBinder.Answer entry = RunProject(15564);
            Assert.True(entry.IsCompleted);
            Assert.Equal(0, entry.Score);
        }
    }
}
