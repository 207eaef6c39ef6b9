using System;
using System.IO;
using System.Linq;
using Stubs;
using Xunit;

namespace Validation.Tests
{
    /// <summary>The set-up of a test (LoadQuiz, ActivateSubscription, PrepareTestSession) below its WPF steps.</summary>
    public class TestSetUpTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "setup-" + Guid.NewGuid().ToString("N"));

        public TestSetUpTests()
        {
            Directory.CreateDirectory(this.folder);
            Environment.SetEnvironmentVariable("LOCALAPPDATA", this.folder);
            Environment.SetEnvironmentVariable("TEMP", this.folder);
        }

        public void Dispose()
        {
            try { Directory.Delete(this.folder, true); } catch { }
        }

        [Fact]
        public void PaidEntriesAndCodesAreAskedWithTheUsersListsEmptyWhenNoReplyGaveThem()
        {
            using (ExamServer server = new ExamServer())
            {
                StateHolder.ServerUrl = server.BaseUrl;
                StateHolder.Texts = new IndexedStrings();
                BenchmarkResults.ResultItem[] entries = null;
                BillingService.LoadEntries(new[] { 5 }, StateHolder.AccountKeys, ref entries);
                Assert.Equal("", server.Requests.Last().Params[StringTable.Decode(1353653)]);
                Assert.Equal(5, entries.Single().Uid);

                BillingService.GetCodes();
                Assert.Equal("", server.Requests.Last().Params[StringTable.Decode(1353653)]);
            }
        }

        [Fact]
        public void TestModeOrdersByTheSectionsShufflingOnlyARandomTestsNonRepeatedSectionsAndDropsNothing()
        {
            BusyScope.AnswerItem[] sections = { new BusyScope.AnswerItem { Id = 2 }, new BusyScope.AnswerItem { Id = 1, Repeated = true } };
            Func<BusyScope.SavedItem[]> setUp = () => Enumerable.Range(1, 40).Select(id => new BusyScope.SavedItem
            {
                QuestionId = id, ParentId = id <= 20 ? 1 : 2, Repeated = id <= 20, Files = new BusyScope.SavedFile[0]
            }).ToArray();

            StateHolder.TestType = Difficulty.TEST_TYPES.RANDOM;
            BusyScope.SavedItem[] order = setUp();
            Assert.True(MaintenanceRunner.ApplyTestMode(sections, ref order, false));
            Assert.Equal(Enumerable.Range(21, 20), order.Take(20).Select(item => item.QuestionId).OrderBy(id => id));
            Assert.NotEqual(Enumerable.Range(21, 20), order.Take(20).Select(item => item.QuestionId));
            Assert.Equal(Enumerable.Range(1, 20), order.Skip(20).Select(item => item.QuestionId));

            // A wrong-answers test and a normal one keep the set-up's order within each section.
            foreach (bool wrongMode in new[] { true, false })
            {
                StateHolder.TestType = wrongMode ? Difficulty.TEST_TYPES.WRONG : Difficulty.TEST_TYPES.NORMAL;
                order = setUp();
                Assert.True(MaintenanceRunner.ApplyTestMode(sections, ref order, wrongMode));
                Assert.Equal(Enumerable.Range(21, 20).Concat(Enumerable.Range(1, 20)), order.Select(item => item.QuestionId));
            }

            order = new BusyScope.SavedItem[0];
            Assert.False(MaintenanceRunner.ApplyTestMode(sections, ref order, false));
        }

        [Fact]
        public void SetUpPutsTheQuestionsFilesFromTheInstalledContentIntoTheWorkFolder()
        {
            StateHolder.DataFolder = Path.Combine(this.folder, "content");
            StateHolder.LocalRootPath = Path.Combine(this.folder, "work");
            StateHolder.AccessVersion = "v";
            Directory.CreateDirectory(Path.Combine(StateHolder.DataFolder, "v"));
            File.WriteAllText(Path.Combine(StateHolder.DataFolder, StringTable.Decode(1150005)), "common");
            File.WriteAllText(Path.Combine(StateHolder.DataFolder, "v", StringTable.Decode(1150095)), "of the version");
            DynamicBinder.Entries = new[] { new DynamicBinder.Answer { ResourceFiles = new[] { StringTable.Decode(1150005), StringTable.Decode(1150095) } } };
            Assert.True(DynamicBinder.RunSetup(false));
            Assert.Equal("common", File.ReadAllText(Path.Combine(StateHolder.LocalRootPath, "v", StringTable.Decode(1150005))));
            Assert.Equal("of the version", File.ReadAllText(Path.Combine(StateHolder.LocalRootPath, "v", StringTable.Decode(1150095))));

            // A file the content does not hold ends the set-up.
            DynamicBinder.Entries[0].ResourceFiles = new[] { StringTable.Decode(1150006) };
            Assert.False(DynamicBinder.RunSetup(false));
        }
    }
}
