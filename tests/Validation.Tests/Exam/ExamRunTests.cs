using System;
using System.IO;
using System.Linq;
using Microsoft.Office.Interop.Word;
using Stubs;
using Xunit;
using WordApp = Microsoft.Office.Interop.Word.Application;

namespace Validation.Tests
{
    // The question window's chain below WPF: the session's work folder (DynamicBinder.RunSetup), a
    // check of the question being answered through its dispatcher, the cleanup after the check
    // (ExamRunner.ProcessTick) and the results the finished session sends (ExamRunner.FinishSession).
    public class ExamRunTests : IDisposable
    {
        private readonly string root = Path.Combine(Path.GetTempPath(), "exam-" + Guid.NewGuid().ToString("N"));

        public ExamRunTests()
        {
            StateHolder.LocalRootPath = this.root;
            StateHolder.AccessVersion = S(1986);
            Directory.CreateDirectory(Path.Combine(this.root, S(1986)));
        }

        public void Dispose()
        {
            try { Directory.Delete(this.root, true); } catch { }
        }

        private static string S(int id) { return StringTable.Decode(id); }

        [Fact]
        public void CheckReadsTheDocumentSavedInTheSessionsWorkFolderAndScoresTheQuestionAnswered()
        {
            // The second question is being answered; the session is set up, and the candidate saves
            // the page layout document (1013) in the session's work folder.
            DynamicBinder.Entries = new[] { new DynamicBinder.Answer { Id = 1000, Points = new[] { 9 } }, new DynamicBinder.Answer { Id = 1013, Points = new[] { 4 } } };
            StateHolder.ResultIndex = 1;
            Assert.True(DynamicBinder.RunSetup(false));
            // The Word the candidate saved with; the check takes Word afresh (MaintenanceRunner.CloseApplications below).
            Document document = new WordApp().Documents.Add();
            document.Range().Text = S(9) + "\r";
            document.Range().Font.Size = 72;
            document.Range().ParagraphFormat.Alignment = WdParagraphAlignment.wdAlignParagraphCenter;
            document.PageSetup.Orientation = WdOrientation.wdOrientLandscape;
            document.PageSetup.VerticalAlignment = WdVerticalAlignment.wdAlignVerticalCenter;
            document.SaveAs(Path.Combine(this.root, S(1986), S(172243) + S(260467)));
            StateHolder.Kind2 = "";
            StateHolder.ChartType = 0;
            StateHolder.IsBatch = true;
            MissingArgs.Overrides.Locked = false;
            try
            {
                // As ProgressCalculator.ProcessEntry runs an AppType 3 entry.
                MaintenanceRunner.CloseApplications();
                MaintenanceRunner.Records = new MaintenanceRunner.RecordSettings[1];
                MaintenanceRunner.SharedFlags = new int[1];
                MaintenanceRunner.LoadFlags(1013, ref MaintenanceRunner.SharedFlags);
                Assert.Equal(4, MissingArgs.Run(1013));
                Assert.Equal(4, DynamicBinder.Entries[1].Score);
                Assert.False(DynamicBinder.Entries[0].IsCompleted);
            }
            finally
            {
                StateHolder.IsBatch = false;
            }
        }

        [Fact]
        public void AfterACheckOnlyTheFilesOfTheQuestionCheckedLeaveTheWorkFolder()
        {
            string folder = Path.Combine(this.root, S(1986));
            foreach (string name in new[] { "a.docx", "b.xlsx", "c.pptx", "d.txt" })
            {
                File.WriteAllText(Path.Combine(folder, name), "");
            }
            DynamicBinder.Entries = new[]
            {
                new DynamicBinder.Answer { ResourceFiles = new[] { "a.docx", "c.pptx" }, Files = new[] { "x" + Path.DirectorySeparatorChar + "b.xlsx" } },
                new DynamicBinder.Answer { ResourceFiles = new[] { "c.pptx" } }
            };
            StateHolder.ResultIndex = 0;
            Cleanup.AfterCheck();
            // The next question's file and what no question named stay.
            Assert.Equal(new[] { "c.pptx", "d.txt" }, Directory.GetFiles(folder).Select(Path.GetFileName).OrderBy(n => n));
        }

        [Fact]
        public void ResultsGoWithTheSessionTheServerOpenedWhenNoProfileIsChosen()
        {
            using (ExamServer server = new ExamServer())
            {
                StateHolder.ServerUrl = server.BaseUrl;
                StateHolder.Texts = new IndexedStrings();
                server.Answer("subscription", "<root><trial>0</trial><session>s-7</session></root>");
                BillingService.CheckSubscription();
                StateHolder.CurrentExam = new StateHolder.EXAM { ExamId = 4 };
                StateHolder.SessionTimer = new System.Diagnostics.Stopwatch();
                StateHolder.ElapsedTimer = new System.Diagnostics.Stopwatch();
                DynamicBinder.Entries = new[] { new DynamicBinder.Answer { Id = 11, Points = new[] { 3 }, Score = 3, IsCompleted = true } };
                server.Answer(S(1354191), "<root/>");
                ExamRunner.FinishSession();
                ExamServer.Received sent = server.Requests.Last(r => r.Method == S(1354191));
                Assert.Equal("s-7", sent.Params[S(1344859)]);
                Assert.False(sent.Params.ContainsKey(S(1348584)));
            }
        }

        [Fact]
        public void ProjectTreesAreReadFromTheirTasksTreeIdsWithNoTaskCountedYet()
        {
            // As PrepareTestSession builds a project question's trees, which the result step counts.
            string sep = S(202138);
            var trees = new System.Web.Script.Serialization.JavaScriptSerializer().Deserialize<System.Collections.Generic.List<DynamicBinder.TREE_CHILD_PARENT>>(BillingService.Encode("5" + sep + "7" + sep));
            Assert.Equal(new[] { 5, 7 }, trees.Select(tree => tree.id));
            Assert.All(trees, tree => Assert.Equal(0, tree.totalTasks + tree.correctSolved));
        }
    }
}
