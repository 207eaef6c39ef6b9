using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Stubs;
using Xunit;

namespace Validation.Tests
{
    public class MainWindowTests : IDisposable
    {
        private readonly string root = Path.Combine(Path.GetTempPath(), "source-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            try { Directory.Delete(this.root, true); } catch { }
        }

        [Fact]
        public void ExerciseListIsTheFilesOfTheFirstSectionsModelFolders()
        {
            string model = Path.Combine(this.root, "a", "2016");
            Directory.CreateDirectory(model);
            Directory.CreateDirectory(Path.Combine(this.root, "b"));
            string exercise = Path.Combine(model, "task.docx");
            string answer = Path.Combine(model, "1" + StringTable.Decode(1322288));
            string hidden = Path.Combine(model, ".task.xlsx");
            foreach (string file in new[] { exercise, answer, hidden })
                File.WriteAllText(file, "");
            File.SetAttributes(hidden, File.GetAttributes(hidden) | FileAttributes.Hidden);

            string[][] sections = ExerciseFolder.Sections(this.root);
            Assert.Equal(new[] { "a", "b" }, sections.Select(section => section[0]));
            var items = ExerciseFolder.Exercises(this.root + Path.DirectorySeparatorChar + sections[0][0]);
            Assert.Equal(new[] { hidden, answer, exercise }, items.Select(item => item.Path));
            // Only the answer handed in carries a time; an exercise has the list's mark for none.
            Assert.Equal(File.GetLastWriteTime(answer).ToString(), items[1].Time);
            Assert.Equal(StringTable.Decode(1620863), items[2].Time);
            Assert.NotEqual(0, (int)(File.GetAttributes(items[0].Path) & FileAttributes.Hidden));

            // No source folder: one empty section title and no exercises.
            string missing = Path.Combine(this.root, "none");
            Assert.Equal(new[] { "" }, ExerciseFolder.Sections(missing).Single());
            Assert.Empty(ExerciseFolder.Exercises(missing));
        }

        [Fact]
        public void ClockEndsTheTestOnceItsTimeLimitHasPassedOrTheQuestionWindowClosesAndTheStatusLineShowsTheSummaryOrTheCheck()
        {
            using (ExamServer server = new ExamServer())
            {
                StateHolder.ServerUrl = server.BaseUrl;
                StateHolder.Texts = new IndexedStrings();
                StateHolder.SelectedProfileIndex = -1;
                StateHolder.CurrentExam = null;
                StateHolder.CurrentState = Difficulty.SessionState.WithFeedback;
                StateHolder.SessionWatch = new Stopwatch();
                StateHolder.TimeLimitSeconds = 60;
                StateHolder.ElapsedSecondsBefore = 59;
                DynamicBinder.Entries = new[] { new DynamicBinder.Answer { Id = 3, Points = new[] { 2 }, Score = 2, IsCompleted = true } };
                server.Answer(StringTable.Decode(1354159), "<root/>");

                Assert.False(SessionClock.Tick());
                StateHolder.TimeLimitSeconds = 0;
                StateHolder.ElapsedSecondsBefore = 600;
                Assert.False(SessionClock.Tick());
                Assert.Empty(server.Requests);

                StateHolder.TimeLimitSeconds = 60;
                StateHolder.ElapsedSecondsBefore = 60;
                Assert.True(SessionClock.Tick());
                Assert.Equal(Difficulty.RunState.Finished, StateHolder.CurrentState);
                Assert.True(SessionClock.Tick());
                // Closing the question window then sends nothing more; it ends a test still running.
                SessionClock.End();
                Assert.Single(server.Requests, request => request.Method == StringTable.Decode(1354159));
                StateHolder.CurrentState = Difficulty.SessionState.WithFeedback;
                SessionClock.End();
                Assert.Equal(2, server.Requests.Count(request => request.Method == StringTable.Decode(1354159)));
            }

            StateHolder.StatusSummary = "7 / 9";
            SessionClock.ShowStatus();
            Assert.Equal("7 / 9", StateHolder.StatusText);
            StateHolder.CheckStopwatch = new Stopwatch();
            SessionClock.ShowProgress();
            Assert.Equal(StringTable.Decode(175247) + " 00:00", StateHolder.StatusText);
        }
    }
}
